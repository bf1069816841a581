/*
 * Tests of ConLogEntry and the HTML reports built from it, each on a database from TestDb.Open
 * with a kit and one expense category. Entries are stored the way the editor does, with
 * PictureBoxes that hold either a solid-colour bitmap or no image. They are then checked by
 * reloading, by direct SQL on work_logs, by total hours and by the pages HtmlConLog and
 * SingleDayReport write. useHome points ConfigInfo at a home folder under the working directory
 * before any report runs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace brabefen.Tests
{
	public class ConLogTests
	{
		/// <summary>
		/// Color.Empty gives a box with no Image, which storeRecord stores as an empty photo slot
		/// (NULL); any other colour fills a 64 by 48 bitmap.
		/// </summary>
		private static PictureBox box(Color c)
		{
			PictureBox p = new PictureBox();
			if (c != Color.Empty)
			{
				Bitmap b = new Bitmap(64, 48);
				using (Graphics g = Graphics.FromImage(b))
					g.Clear(c);
				p.Image = b;
			}
			return p;
		}

		/// <summary>
		/// Stores an entry the way the editor does, photos 1 and 3 set and photo 2 empty.
		/// </summary>
		private static ConLogEntry entry(dbconnection db, ProjectInfo kit, DateTime date, double hours)
		{
			ConLogEntry log = new ConLogEntry(db);
			log.plane_number_id = kit.plane_number_id;
			log.date_of_work = date;
			log.number_of_hours = hours;
			log.expense_category_id = 1;
			log.partner_id = 0;
			log.short_description = "Left wing spar";
			log.comments = "Drilled and deburred.";
			log.caption1 = "Spar drilled";
			PictureBox p1 = box(Color.Blue), p2 = box(Color.Empty), p3 = box(Color.Green);
			PictureBox r1 = box(Color.Blue), r2 = box(Color.Empty), r3 = box(Color.Empty);
			log.storeRecord(0, ref p1, ref p2, ref p3, ref r1, ref r2, ref r3);
			// Mode 0 inserts, and the new id is taken as the largest work_log_id, so with several
			// entries it is the one just stored.
			log.work_log_id = Convert.ToInt32(TestDb.Scalar("SELECT MAX(work_log_id) FROM work_logs"));
			return log;
		}

		private static ProjectInfo kitWithCategory(dbconnection db)
		{
			// The entries use expense_category_id 1, and the day report test expects this row's
			// name, Wings, in its page.
			TestDb.Scalar("INSERT INTO expense_categories (expense_category_name) VALUES ('Wings')");
			ProjectInfo kit = TestDb.Kit(db, "N7RV");
			kit.kit_model = "RV-7";
			kit.storePlane();
			return kit;
		}

		[Fact]
		public void EntryWithPhotosIsStoredReloadedAndDeleted()
		{
			dbconnection db = TestDb.Open();
			ProjectInfo kit = kitWithCategory(db);
			ConLogEntry log = entry(db, kit, new DateTime(2026, 12, 1), 3.5);

			ConLogEntry loaded = new ConLogEntry(db);
			Assert.True(loaded.loadRecord(log.work_log_id));
			Assert.Equal(new DateTime(2026, 12, 1), loaded.date_of_work);
			Assert.Equal(3.5, loaded.number_of_hours);
			Assert.Equal("Spar drilled", loaded.caption1);
			Assert.Equal("Left wing spar", loaded.short_description);
			// only the boxes holding an image get a column; report images leave picture_status alone
			Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM work_logs WHERE photo_1 IS NOT NULL AND photo_2 IS NULL " +
				"AND photo_3 IS NOT NULL AND photo_1Report IS NOT NULL AND photo_2Report IS NULL AND picture_status = 'Yes' AND isUpdated = 1"));
			// The stored photo decodes to an image 64 wide, the width box() draws.
			byte[] jpeg = (byte[])TestDb.Scalar("SELECT photo_3 FROM work_logs");
			using (Image img = Image.FromStream(new MemoryStream(jpeg)))
				Assert.Equal(64, img.Width);

			ConLogEntry.deleteRecord(ref db, log.work_log_id);
			Assert.False(new ConLogEntry(db).loadRecord(log.work_log_id));
		}

		[Fact]
		public void InsertWithoutPhotosLeavesStatusEmptyAndUpdateClearsRemovedPhoto()
		{
			dbconnection db = TestDb.Open();
			ProjectInfo kit = kitWithCategory(db);
			ConLogEntry log = new ConLogEntry(db);
			log.plane_number_id = kit.plane_number_id;
			log.date_of_work = DateTime.Today;
			PictureBox e1 = box(Color.Empty), e2 = box(Color.Empty), e3 = box(Color.Empty);
			log.storeRecord(0, ref e1, ref e2, ref e3, ref e1, ref e2, ref e3);
			// With no image in any box, the insert sets picture_status to an empty string rather
			// than 'Yes'.
			Assert.Equal("", TestDb.Scalar("SELECT picture_status FROM work_logs"));

			log = entry(db, kit, DateTime.Today, 1);
			PictureBox p1 = box(Color.Empty), p2 = box(Color.Red), p3 = box(Color.Empty);
			// The update empties photo 1, so photo_1 becomes NULL; every report box passed is
			// empty, so photo_1Report is NULL too, while photo 2 keeps picture_status at 'Yes'.
			log.storeRecord(1, ref p1, ref p2, ref p3, ref p1, ref p3, ref p3);
			Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM work_logs WHERE work_log_id = " + log.work_log_id +
				" AND photo_1 IS NULL AND photo_2 IS NOT NULL AND photo_3 IS NULL AND photo_1Report IS NULL AND picture_status = 'Yes'"));
		}

		[Fact]
		public void TotalHoursAddUpForTheKit()
		{
			dbconnection db = TestDb.Open();
			ProjectInfo kit = kitWithCategory(db);
			Assert.Equal(0, ConLogEntry.totalHours(ref db, kit.plane_number_id, ""));
			entry(db, kit, new DateTime(2026, 12, 1), 3.5);
			entry(db, kit, new DateTime(2026, 12, 5), 2.25);
			ProjectInfo other = TestDb.Kit(db, "N8");
			entry(db, other, new DateTime(2026, 12, 5), 10);
			// With no entries the total is 0; then 3.5 + 2.25 = 5.75, and the other kit's 10 hours
			// are left out.
			Assert.Equal(5.75, ConLogEntry.totalHours(ref db, kit.plane_number_id, ""));
		}

		private static string useHome()
		{
			// installDir is set to the same folder as the home.
			string home = Path.GetFullPath("home") + "/";
			ConfigInfo.setHome(home);
			ConfigInfo.installDir = home;
			return home;
		}

		[Fact]
		public void WebReportIsWrittenFromItsTemplate()
		{
			useHome();
			dbconnection db = TestDb.Open();
			ProjectInfo kit = kitWithCategory(db);
			entry(db, kit, new DateTime(2026, 12, 1), 3.5);
			entry(db, kit, new DateTime(2026, 12, 5), 2);

			new HtmlConLog(ref db, ConfigInfo.HTML_RPT_DIR, kit.plane_number_id).report2();
			string dir = ConfigInfo.HTML_RPT_DIR.Replace('\\', '/');
			string page = File.ReadAllText(dir + "/detail.html");
			Assert.DoesNotContain("{{", page);
			Assert.Contains("RV-7", page);
			Assert.Contains("<OPTION VALUE=\"" + new DateTime(2026, 12, 5).ToShortDateString() + "\">", page);
			Assert.Contains("Spar drilled", page);
			// The two entries add up to 3.5 + 2 = 5.5 hours, shown with two decimals.
			Assert.Contains("<td>5.50</td>", page);
			Assert.Contains("images/img_0.jpg", page);
			// entry one's photos are 0 and 1 (photo 2 is empty), entry two starts at 4
			foreach (string img in new string[] { "img_0.jpg", "img_2.jpg", "img_4.jpg", "large/img_6.jpg", "sm_logo.jpg" })
				Assert.True(File.Exists(dir + "/images/" + img), img);
		}

		/// <summary>
		/// Templates of a home folder of the test's own, with several markers on a line and a
		/// value holding a dollar sign.
		/// </summary>
		[Fact]
		public void TemplateLinesWithSeveralMarkersGetEachValue()
		{
			useHome();
			// A new folder for each run, under the temp directory, holding only the two templates
			// this test needs.
			string home = Path.Combine(Path.GetTempPath(), "kit-test-home-" + Guid.NewGuid().ToString("N")) + "/";
			Directory.CreateDirectory(home);
			File.WriteAllText(home + "conheader.html", "<p>{{owner_city}}, {{owner_state}}</p>\n");
			// Two markers on one line must each be replaced, and {{photo_1}} stands alone on the
			// next line.
			File.WriteAllText(home + "rptoneday.html", "<p>{{owner_city}}, {{owner_state}}: {{comments}}</p>\n{{photo_1}}\n");
			ConfigInfo.setHome(home);
			dbconnection db = TestDb.Open();
			ProjectInfo kit = kitWithCategory(db);
			kit.owner_city = "Oshkosh";
			kit.owner_state = "WI";
			kit.storePlane();
			ConLogEntry log = entry(db, kit, new DateTime(2026, 12, 1), 3.5);
			// In a Regex.Replace replacement, $0 stands for the whole match, so the exact text in
			// the assertion shows that the value is inserted as written.
			log.comments = "Rivets at $0.50 each";
			PictureBox p1 = box(Color.Blue), none = box(Color.Empty);
			log.storeRecord(1, ref p1, ref none, ref none, ref none, ref none, ref none);

			new HtmlConLog(ref db, ConfigInfo.HTML_RPT_DIR, kit.plane_number_id).report2();
			Assert.Contains("<p>Oshkosh, WI</p>", File.ReadAllText(ConfigInfo.HTML_RPT_DIR.Replace('\\', '/') + "/detail.html"));
			new SingleDayReport(ref db, ref kit).dumpReport(log.work_log_id);
			Assert.Contains("<p>Oshkosh, WI: Rivets at $0.50 each</p>", File.ReadAllText("/Quavifen Internet Files/single.html"));

			// a photo that cannot be read stops the report with its error
			TestDb.Scalar("UPDATE work_logs SET photo_1 = X'00'");
			Assert.ThrowsAny<ArgumentException>(() => new SingleDayReport(ref db, ref kit).dumpReport(log.work_log_id));
		}

		[Fact]
		public void PhotosAreShrunkToFitTheirBoxes()
		{
			MemoryStream tall = new MemoryStream();
			new Bitmap(300, 310).Save(tall, System.Drawing.Imaging.ImageFormat.Png);
			// 300×310 into 264×400: the width ratio 0.88 is the smaller, so the height 310 × 0.88
			// = 272.8 becomes 272.
			Assert.Equal(new Size(264, 272), ImageTools.imageResize(tall, 264, 400).Size);

			Bitmap blue = new Bitmap(472, 356);
			using (Graphics g = Graphics.FromImage(blue))
				g.Clear(Color.Blue);
			MemoryStream photo = new MemoryStream();
			blue.Save(photo, System.Drawing.Imaging.ImageFormat.Png);
			// 472×356 halves exactly to 236×178, and a blue pixel near the far corner shows the
			// image fills the whole box.
			Bitmap report = ImageTools.imageResize_Report(photo, 236, 178);
			Assert.Equal(new Size(236, 178), report.Size);
			Assert.Equal(Color.Blue.ToArgb(), report.GetPixel(200, 150).ToArgb());
		}

		[Fact]
		public void DayReportIsWrittenFromItsTemplate()
		{
			useHome();
			dbconnection db = TestDb.Open();
			ProjectInfo kit = kitWithCategory(db);
			ConLogEntry log = entry(db, kit, new DateTime(2026, 12, 1), 3.5);
			string dir = "/Quavifen Internet Files";
			// Removing the folder first means the file checks below see only what this run wrote.
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);

			new SingleDayReport(ref db, ref kit).dumpReport(log.work_log_id);
			string page = File.ReadAllText(dir + "/single.html");
			Assert.DoesNotContain("{{", page);
			Assert.Contains("N7RV", page);
			Assert.Contains("Wings", page);
			Assert.Contains("Drilled and deburred.", page);
			Assert.Contains("<img src=photos/photo_1.jpg width=320 height=200>", page);
			Assert.Contains("<img src=photos/photo_3.jpg", page);
			Assert.True(File.Exists(dir + "/photos/photo_3.jpg"));
			// Photo 2 was empty in the entry, so no file is written for it.
			Assert.False(File.Exists(dir + "/photos/photo_2.jpg"));
		}
	}
}
