/*
 * Exercises what the File, Resources and Help menus do, with the program's settings taken from
 * registry keys that the tests write. runMain starts the program's Main and answers its windows
 * from a timer, which lets two tests act inside the running program. The other tests call
 * settings, the connection and menu handlers directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace brabefen.Tests
{
	/// <summary>
	/// The File, Resources and Help menus' jobs; the registry is the tests' own (tests/run.sh).
	/// </summary>
	public class MenuTests
	{
		[Fact]
		public void BackupCopiesTheDatabaseAndAnotherDatabaseOpens()
		{
			dbconnection db = TestDb.Open();
			TestDb.Kit(db, "N1");
			string backup = Path.Combine(Path.GetTempPath(), "kit-test-backup-" + Guid.NewGuid().ToString("N") + ".mdb");
			// Backup Database: close, copy, connect again
			db.close_db();
			File.Copy(ConfigInfo.getDB(), backup, true);
			Assert.True(db.connect());
			// The second kit is stored only after the copy, which is what tells the backup and the
			// live file apart.
			TestDb.Kit(db, "N2");

			// Open Database: the next connection reads the other file
			db.close_db();
			dbconnection other = new dbconnection(backup);
			Assert.True(other.connect());
			ProjectInfo p = new ProjectInfo(other);
			p.LoadPlane("N1");
			Assert.True(p.plane_number_id > 0);
			// the kit stored after the backup is not in it
			ProjectInfo later = new ProjectInfo(other);
			later.LoadPlane("N2");
			// LoadPlane leaves plane_number_id at -1 when no kit has the registration.
			Assert.Equal(-1, later.plane_number_id);
		}

		private static void installKeys(bool upgrade)
		{
			// Each entry gives a subkey under the program's key, the value name and the value. The
			// DistribType key gets no value, and startupConfig reports that as "download".
			string[][] values = {
				new string[] { "InstallDir", "InstallDir", "/opt/kit/" }, new string[] { "HomeDir", "path", "/home/kit/" },
				new string[] { "CurrentDB", "path", "/home/kit/kits.mdb" }, new string[] { "PhotoDir", "path", "/home/kit/photos/" } };
			foreach (string[] v in values)
				Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DorvoRio\" + v[0]).SetValue(v[1], v[2]);
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DorvoRio\DistribType");
			// The upgrade case marks the program as both upgraded and converted. Otherwise the
			// Upgrade key is removed, with false so that a missing key raises nothing.
			if (upgrade)
			{
				Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DorvoRio\Upgrade").SetValue("upgrade", "Y");
				Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DorvoRio\Upgrade").SetValue("converted", "Y");
			}
			else
				Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\DorvoRio\Upgrade", false);
		}

		[Fact]
		public void SettingsAreStoredAndReadBack()
		{
			installKeys(false);
			ConfigInfo.startupConfig();
			Assert.Equal("/home/kit/kits.mdb", ConfigInfo.getDB());
			Assert.Equal("/opt/kit/", ConfigInfo.installDir);
			Assert.Equal("download", ConfigInfo.getDistType());
			Assert.False(ConfigInfo.is_upgrade);

			// storeConfig writes the new database and photo paths. Both are then blanked in
			// memory, so the values read below can only come from the registry.
			ConfigInfo.setDB("/home/kit/second.mdb");
			ConfigInfo.setPhotoPath("/home/kit/pictures/");
			ConfigInfo.storeConfig();
			ConfigInfo.setDB("");
			ConfigInfo.setPhotoPath("");
			// installKeys writes its own database and photo paths again. The database path is
			// therefore set back to the stored one, and the photo path read back is the one
			// installKeys wrote.
			installKeys(true);
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DorvoRio\CurrentDB").SetValue("path", "/home/kit/second.mdb");
			ConfigInfo.startupConfig();
			Assert.Equal("/home/kit/second.mdb", ConfigInfo.getDB());
			Assert.Equal("/home/kit/photos/", ConfigInfo.getPhotoPath());
			Assert.True(ConfigInfo.is_upgrade);
			Assert.True(ConfigInfo.is_converted);
			// is_upgrade is static, so it is reset for the tests that follow.
			ConfigInfo.is_upgrade = false;
		}

		[Fact]
		public void ResourcesItemsOpenTheirDocuments()
		{
			string log = Path.Combine(Path.GetTempPath(), "viewer-" + Guid.NewGuid().ToString("N") + ".log");
			// VIEWER_LOG names the file read back below, with one line per opened document. The
			// open command registered for the document class starts viewer.sh with the path as %1.
			Environment.SetEnvironmentVariable("VIEWER_LOG", log);
			Registry.ClassesRoot.CreateSubKey(@"AcroExch.Document\shell\Open\command")
				.SetValue("", "\"" + Path.GetFullPath("viewer.sh") + "\" \"%1\"");
			ConfigInfo.setHome("/home/kit/");

			frmParent parent = new frmParent();
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
			List<string> expected = new List<string>();
			// Each row names a top menu field, its click handler and, in order, the documents its
			// subitems open; entry i + 2 belongs to subitem i.
			string[][] menus = {
				new string[] { "menuItem27", "cert_click", "inspection_guide.pdf", "affidavit_ownership.pdf", "airworthiness.pdf",
					"faa8610-2.pdf", "inspection_letter.pdf", "Eligbility_Statement.pdf", "airworthines_certification.pdf" },
				new string[] { "menuItem35", "faa_reg_click", "faa.pdf" },
				// item 3 opens a web page rather than a document
				new string[] { "menuItem37", "advise_circ_click", "ama-kit.pdf", "certification_operation.pdf",
					"certification_repairmen.pdf", null, "ac90-89a.pdf", "ac20-139.pdf" } };
			foreach (string[] menu in menus)
			{
				MenuItem top = (MenuItem)typeof(frmParent).GetField(menu[0], flags).GetValue(parent);
				MethodInfo click = typeof(frmParent).GetMethod(menu[1], flags);
				for (int i = 0; i < top.MenuItems.Count; i++)
				{
					if (menu[i + 2] == null)
						continue;
					click.Invoke(parent, new object[] { top.MenuItems[i], EventArgs.Empty });
					// Home and the misc folder are joined with a backslash, for example
					// /home/kit/misc\faa.pdf for the single regulations item.
					expected.Add("/home/kit/misc\\" + menu[i + 2]);
					// The viewer runs apart from the test, so each click waits up to 50 × 100 ms
					// for its line to reach the log.
					for (int wait = 0; wait < 50 && (!File.Exists(log) || File.ReadAllLines(log).Length < expected.Count); wait++)
						Thread.Sleep(100);
				}
			}
			Assert.Equal(expected.ToArray(), File.ReadAllLines(log));
			foreach (string doc in expected)
				Assert.True(File.Exists("home/misc/" + Path.GetFileName(doc.Replace('\\', '/'))), doc);
		}

		/// <summary>
		/// Runs the program's Main as the start does: the dialogs it shows are answered by closing
		/// them, and each other open form is handed to act.
		/// </summary>
		private static void runMain(Action<Form> act)
		{
			// A Windows Forms timer ticks every 200 ms on the thread that runs Main's message
			// loop, so the handler can act on the forms while Main blocks.
			System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
			answer.Interval = 200;
			answer.Tick += delegate
			{
				// OpenForms is copied first, because closing a form changes that collection during
				// the loop.
				foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
				{
					if (f.Modal)
						f.Close();
					else
						act(f);
				}
			};
			answer.Start();
			// Main is private and static, so it is called through reflection. It returns only once
			// the program ends, which either the act delegate or the program itself has to bring
			// about.
			typeof(frmParent).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			answer.Stop();
		}

		/// <summary>
		/// Aircraft Summary clicked while the kit form shows; the form Open Database then refreshes
		/// is the one on the screen.
		/// </summary>
		[Fact]
		public void AircraftSummaryWhileTheKitFormShowsKeepsThatForm()
		{
			// Open creates the database and records its path, and closing it lets Main open that
			// file through the CurrentDB key.
			TestDb.Open().close_db();
			installKeys(false);
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DorvoRio\CurrentDB").SetValue("path", ConfigInfo.getDB());
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
			object shown = null, after = null;
			runMain(delegate(Form f)
			{
				// Only the first pass acts. Once the kit form is up, the field holding it is read
				// before and after the Aircraft Summary handler runs, and closing the main window
				// then ends Main.
				if (f is frmParent && frmKitInfo.isShowing && shown == null)
				{
					FieldInfo kitForm = typeof(frmParent).GetField("f_kitmain", flags);
					shown = kitForm.GetValue(f);
					typeof(frmParent).GetMethod("menuItem10_Click", flags).Invoke(f, new object[] { null, EventArgs.Empty });
					after = kitForm.GetValue(f);
					f.Close();
				}
			});
			Assert.NotNull(shown);
			Assert.Same(shown, after);
		}

		/// <summary>
		/// With the upgrade flagged, the upgrade ends the program from the main window's Load.
		/// </summary>
		[Fact]
		public void FlaggedUpgradeRunsAndEndsTheProgramFromItsStart()
		{
			dbconnection db = TestDb.Open();
			TestDb.Kit(db, "N1");
			TestDb.Scalar("UPDATE projects SET isUpdated = 0");
			db.close_db();
			installKeys(false);
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DorvoRio\CurrentDB").SetValue("path", ConfigInfo.getDB());
			// With upgradedb set to Y, Main runs the upgrade, which sets the flag to N and ends
			// the program, so act needs to do nothing.
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DorvoRio\Upgrade").SetValue("upgradedb", "Y");
			runMain(delegate(Form f) { });
			Assert.Equal("N", Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DorvoRio\Upgrade").GetValue("upgradedb"));
			// The upgrade marked the kit as changed again.
			Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM projects WHERE isUpdated = 1"));
			// Removing the Upgrade key keeps later starts from upgrading.
			Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\DorvoRio\Upgrade");
		}
	}
}
