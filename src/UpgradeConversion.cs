using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace brabefen
{
	/// <summary>
	/// Summary description for UpgradeConversion.
	/// </summary>
	public class UpgradeConversion
	{
		private string OldQuavifenPath;
		private string OldProjects; 
		private string OldExpenses; 
		private string OldWorklog; 

		public UpgradeConversion()
		{
			string drive = getAppDrive();
			OldQuavifenPath = drive + "\\Program Files\\BrabeFen\\";
			OldProjects = OldQuavifenPath + "project.tps";
			OldExpenses = OldQuavifenPath + "expenses.tps";
			OldWorklog = OldQuavifenPath + "worklog.tps";
		}

		/// <summary>
		/// Takes the first segment of the executable path, e.g. "C:\Apps\x.exe" gives "C:". A UNC
		/// path gives an empty string, so the old folder is then rooted at the current drive.
		/// </summary>
		private string getAppDrive()
		{
			char[] dlim = new char[]{'\\'};
			string[] parts;
			string s;
			s = System.Windows.Forms.Application.ExecutablePath;
			parts = s.Split(dlim);
			// the first part of the parsed string will be the drive
			return parts[0];
		}

		/// <summary>
		/// True only when all three old data files are in the folder. An empty path means the
		/// default folder on the application's drive; a trailing backslash is added when missing.
		/// </summary>
		public bool upgradeCheck(string path)
		{
			string drive = getAppDrive();
			if(path == string.Empty)
			{
				path = drive + "\\Program Files\\BrabeFen\\";
			}
			else
			{
				// path was passed in -- ensure trailing slash
				if(!path.EndsWith("\\"))
					path += "\\";
			}
			if(File.Exists(path + "project.tps") 
				&& File.Exists(path + "expenses.tps") 
				&& File.Exists(path + "worklog.tps"))
			{
				// previous version found
				return true;
			}
			else
			{
				return false;
			}
		}
        
		/// <summary>
		/// Always returns true, whether the user declined or the conversion failed; the outcome is
		/// reported only through message boxes.
		/// </summary>
		public bool performUpgrade(string kl173dir)
		{
			// NOTE:  if kl173dir is string.Empty then the QuavifenPath
			// set in the constructor is used
			if(kl173dir != string.Empty)
			{
				if(!kl173dir.EndsWith("\\"))
					kl173dir += "\\";
				OldQuavifenPath = kl173dir;
				OldProjects = OldQuavifenPath + "project.tps";
				OldExpenses = OldQuavifenPath + "expenses.tps";
				OldWorklog = OldQuavifenPath + "worklog.tps";
			}
			else
			{
				OldProjects = OldQuavifenPath + "project.tps";
				OldExpenses = OldQuavifenPath + "expenses.tps";
				OldWorklog = OldQuavifenPath + "worklog.tps";
			}
			frmConvert fConvert = new frmConvert();
			fConvert.ShowDialog();
			if(fConvert.performConversion)
			{
				try
				{
					// close the connection as the import process will need it
					dbconnection d = new dbconnection();
					d.close_db();      // close the current database
					// Runs the export tool before the import; both wait for their process to exit,
					// so the import never reads a half-written export.
					copyAndExecute();  // run aeroexport.exe to export the old data
					bool retVal = Import();
					if(retVal)
					{
						MessageBox.Show("The data was converted to the new format.", "Conversion Successful",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						string errString = "The data conversion process was not completely successful.\n"  +
							"  For details, please read the log file in " +
							ConfigInfo.installDir + "klconvert.log.";
						MessageBox.Show(errString, "Unable to Convert",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					// Reconnects on both the success and the error path, so the main database is
					// open again after any outcome.
					d.connect();  // reconnect the new database
				}
				catch(Exception e)
				{
					string s = "The conversion process could not finish: " + e.Message;
					MessageBox.Show(s , "Unable to Convert",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					new dbconnection().connect();  // reconnect the database
				}
			}
			return true;
		}

		private bool copyAndExecute()
		{
			// The export tool is copied into the old data folder and run there, with that folder
			// as its working directory. An existing copy is overwritten.
			File.Copy(ConfigInfo.installDir  + "aeroexport.exe",
				OldQuavifenPath + "aeroexport.exe", true);
			Process proc = new Process();
			proc.StartInfo.CreateNoWindow = true;
			proc.StartInfo.FileName = OldQuavifenPath + "aeroexport.exe";
			proc.StartInfo.WorkingDirectory = OldQuavifenPath;
			proc.Start();
			proc.WaitForExit();
			return true;
		}
		private bool Import()
		{
			Process proc = new Process();
			proc.StartInfo.CreateNoWindow = true;
			proc.StartInfo.FileName = ConfigInfo.installDir  + "klconvert.exe";
			// quoted, as the folder name may hold spaces; the trailing backslash is doubled so
			// that it does not escape the closing quote
			proc.StartInfo.Arguments = "\"" + OldQuavifenPath + "\\\"";
			proc.StartInfo.WorkingDirectory = ConfigInfo.installDir;
			proc.Start();
			proc.WaitForExit();
			// Only exit code 1 counts as failure; every other code, including other nonzero ones,
			// counts as success.
			if(proc.ExitCode == 1)
				return false;
			else
				return true;
		}
	}
}
