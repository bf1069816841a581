/*
 * Sends kit records to the web hosts that the test run starts, and reads what they received from
 * the folder named by WEBHOSTS_DATA. logWithPhoto stores a construction log with one photo, which
 * later tests publish through WebSync or Sync. The update test puts files in the WEBHOSTS_UPDATES
 * folder and takes them through listing, download, install and a checksum failure.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using brabefen.BLL;
using Xunit;

namespace brabefen.Tests
{
	/// <summary>
	/// Against the stand-in of the web hosts that tests/run.sh starts; what it received is read
	/// back from its data folder.
	/// </summary>
	public class WebTests
	{
		/// <summary>
		/// Both folders come from the environment that the test run sets up.
		/// </summary>
		private static string data = Environment.GetEnvironmentVariable("WEBHOSTS_DATA");
		private static string updates = Environment.GetEnvironmentVariable("WEBHOSTS_UPDATES");

		private static string state()
		{
			return File.ReadAllText(Path.Combine(data, "state.json"));
		}

		private static ConLogEntry logWithPhoto(dbconnection db, ProjectInfo kit, string caption)
		{
			// A new category is added because the log needs one, and its id is taken as the
			// largest in the table.
			TestDb.Scalar("INSERT INTO expense_categories (expense_category_name) VALUES ('Wings')");
			ConLogEntry log = new ConLogEntry(db);
			log.plane_number_id = kit.plane_number_id;
			log.date_of_work = new DateTime(2026, 12, 1);
			log.expense_category_id = Convert.ToInt32(TestDb.Scalar("SELECT MAX(expense_category_id) FROM expense_categories"));
			log.caption1 = caption;
			// One 40 × 30 bitmap fills the first photo slot, and the same empty PictureBox is
			// passed for the other five.
			PictureBox photo = new PictureBox();
			photo.Image = new Bitmap(40, 30);
			PictureBox none = new PictureBox();
			log.storeRecord(0, ref photo, ref none, ref none, ref none, ref none, ref none);
			// The stored id is read as the largest in work_logs and kept on log, where the photo
			// file name check needs it.
			log.work_log_id = Convert.ToInt32(TestDb.Scalar("SELECT MAX(work_log_id) FROM work_logs"));
			return log;
		}

		[Fact]
		public void ConstructionLogIsPublishedWithItsPhotos()
		{
			dbconnection db = TestDb.Open();
			// A random registration keeps this kit's entry apart from any other entries the hosts
			// hold.
			ProjectInfo kit = TestDb.Kit(db, "N" + Guid.NewGuid().ToString("N").Substring(0, 6));
			ConLogEntry log = logWithPhoto(db, kit, "Spar drilled");
			ProgressBar bar = new ProgressBar();
			new WebSync(ref kit, ref bar).xmitConlog();

			string received = state();
			Assert.Contains("\"kit_reg_num\": \"" + kit.kit_reg_num + "\"", received);
			Assert.Contains("\"caption_1\": \"Spar drilled\"", received);
			// The photo arrives named by kit id, log id and slot, and its 40-pixel width shows the
			// image came through whole.
			string photo = Path.Combine(data, "photos", kit.plane_number_id + "-" + log.work_log_id + "-photo_1.jpg");
			using (Image img = Image.FromFile(photo))
				Assert.Equal(40, img.Width);
		}

		/// <summary>
		/// Two rows each, so the progress bar has to reach past the project's one row; the host
		/// reads the values as a PHP host does.
		/// </summary>
		[Fact]
		public void MaintenanceAndTestFlightsArePublishedRowByRow()
		{
			dbconnection db = TestDb.Open();
			ProjectInfo kit = TestDb.Kit(db, "N" + Guid.NewGuid().ToString("N").Substring(0, 6));
			foreach (int year in new int[] { 1999, 2026 })
			{
				Maintenance m = new Maintenance(db);
				m.plane_number_id = kit.plane_number_id;
				// The plus, equals and euro signs check that the text arrives unchanged.
				m.maintenance_description = "Oil + filter = 5 \u20ac";
				m.maintenance_notes = "";
				m.maintenance_date = new DateTime(year, 12, 1);
				m.storeRecord(0);
				TestDb.Scalar("INSERT INTO test_flights (plane_number_id, flight_number, flight_date, test_area) VALUES (" +
					kit.plane_number_id + ", " + year + ", '" + year + "-12-02 00:00:00', 'Stalls')");
			}
			ProgressBar bar = new ProgressBar();
			WebSync sync = new WebSync(ref kit, ref bar);
			sync.xmitMaintenance();
			sync.xmitTestFlight();

			string received = state();
			Assert.Contains("\"maintenance_description\": \"Oil + filter = 5 \\u20ac\"", received);
			// Dates are sent without zero padding, so day 1 of month 12 comes through as -12-1.
			// The flight number is sent as text.
			Assert.Contains("\"maintenance_date\": \"1999-12-1\"", received);
			Assert.Contains("\"flight_date\": \"1999-12-2\"", received);
			Assert.Contains("\"flight_number\": \"2026\"", received);
		}

		[Fact]
		public void RowWithoutStoredKeyIsRefused()
		{
			TestDb.Open();
			// The kit is built over a new dbconnection and never stored, so it has no key to send.
			ProjectInfo unsaved = new ProjectInfo(new dbconnection());
			ProgressBar bar = new ProgressBar();
			// xmitProject refuses the row, and the message names the projects table.
			Exception e = Assert.ThrowsAny<Exception>(() => new WebSync(ref unsaved, ref bar).xmitProject());
			Assert.StartsWith("Web Sync Error: row of projects", e.Message);
		}

		[Fact]
		public void SyncSendsFlaggedRecordsAndClearsFlagsOnlyOnSuccess()
		{
			dbconnection db = TestDb.Open();
			ProjectInfo kit = TestDb.Kit(db, "N5");
			logWithPhoto(db, kit, "Tail cone");

			// An empty user fails sign-in, and the flags on the kit and its log stay set.
			Assert.Equal("ERROR: sign-in failed", new Sync("", "pw").sendMessage());
			Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM projects WHERE isUpdated = 1"));
			Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM work_logs WHERE isUpdated = 1"));

			// A new user is used each run. A successful send clears both flags, and the hosts file
			// the kit under user/kit id.
			string user = "u" + Guid.NewGuid().ToString("N");
			Assert.Equal("SUCCESS", new Sync(user, "secret").sendMessage());
			Assert.Equal(0L, TestDb.Scalar("SELECT COUNT(*) FROM projects WHERE isUpdated = 1"));
			Assert.Equal(0L, TestDb.Scalar("SELECT COUNT(*) FROM work_logs WHERE isUpdated = 1"));
			string received = state();
			Assert.Contains("\"" + user + "/" + kit.plane_number_id + "\"", received);
			Assert.Contains("\"caption1\": \"Tail cone\"", received);
			Assert.Contains("\"photo1\": ", received);
			// nothing is flagged any more, so nothing is sent
			Assert.Equal("", new Sync(user, "secret").sendMessage());
		}

		[Fact]
		public void UpdatesAreListedDownloadedInstalledAndRegistered()
		{
			dbconnection db = TestDb.Open();
			string home = Path.Combine(Path.GetTempPath(), "kit-test-home-" + Guid.NewGuid().ToString("N")) + "/";
			Directory.CreateDirectory(home);
			ConfigInfo.setHome(home);
			// 3000 bytes from a seeded generator give the same file on every run.
			byte[] content = new byte[3000];
			new Random(7).NextBytes(content);
			File.WriteAllBytes(Path.Combine(updates, "manual_v21.pdf"), content);

			OnlineUpdate update = new OnlineUpdate(db);
			Assert.True(update.updates_available());
			UpdateEntry entry = (UpdateEntry)Assert.Single(update.updateList);
			Assert.Equal("manual_v21.pdf", entry.getUpdateFileName());
			Assert.Equal(3000, entry.size);
			// The listed checksum is the MD5 of the bytes, in lower-case hex with no dashes.
			Assert.Equal(BitConverter.ToString(MD5.Create().ComputeHash(content)).Replace("-", "").ToLower(), entry.md5_sum);

			TextBox messages = new TextBox();
			ProgressBar bar = new ProgressBar();
			Assert.True(update.download_updates(ref messages, ref bar));
			// The bar counts bytes, so it ends at the file size.
			Assert.Equal(3000, bar.Value);
			Assert.Contains("Finished download", messages.Text);
			Assert.Equal(OnlineUpdate.INSTALL_OK, update.install_updates());
			Assert.Equal(content, File.ReadAllBytes(home + "manual_v21.pdf"));
			// Installing leaves the file in home and none in the downloads folder.
			Assert.False(File.Exists(home + "downloads/manual_v21.pdf"));

			// registered with the host, so it is offered no more
			OnlineUpdate again = new OnlineUpdate(new dbconnection());
			Assert.False(again.updates_available());
			Assert.Equal("There are currently no updates available for download.", again.serverResponse);

			// a file that changed on the host after it was listed is not taken
			File.WriteAllBytes(Path.Combine(updates, "notes_v22.pdf"), content);
			OnlineUpdate changed = new OnlineUpdate(db);
			Assert.True(changed.updates_available());
			// After listing, the file is replaced by 3000 zero bytes: the size is the same but the
			// checksum differs, so download_updates throws.
			File.WriteAllBytes(Path.Combine(updates, "notes_v22.pdf"), new byte[3000]);
			ProgressBar second = new ProgressBar();
			Exception e = Assert.ThrowsAny<Exception>(() => changed.download_updates(ref messages, ref second));
			Assert.Equal("The download notes_v22.pdf does not match its checksum.", e.Message);
		}
	}
}
