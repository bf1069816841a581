using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;

namespace brabefen
{
	/// <summary>
	/// Checks the update server for the unlock key, downloads the listed files into the downloads
	/// folder and installs them.
	/// </summary>
	public class OnlineUpdate
	{
		public const string REG_URL = "http://updates.example/check_updates.php?code=";
		public const string UPD_COMP_URL = "http://updates.example/reg_updates.php";
		public ArrayList updateList;
		public string serverResponse = "";
		private int numUpdates = 0;

        /// <summary>
		/// Installation results.  Indicates that the installation needs to be restarted.
		/// </summary>
        public const int INSTALL_RESTART = 1;

        /// <summary>
        /// Installation results.  Indicate that the installation has failed.
        /// </summary>
        public const int INSTALL_FAIL = 2;

        /// <summary>
        /// Installtion results.  Indicates that the installation was sucessful.
        /// </summary>
        public const int INSTALL_OK = 3;


        /// <summary>
        /// /Installation results.  Indictates that the update had to exit because it is performing an update to the core quavifen system.
        /// </summary>
        public const int INSTALL_TERMINATE = 4;

        private dbconnection dbcon;

		public OnlineUpdate(dbconnection c)
		{
			dbcon = c;
		}

		/// <summary>
		/// The server answers with newline-separated key=value lines. An error line stops with
		/// false and puts its text in serverResponse. update_count must come before any update
		/// line, because it creates updateList.
		/// </summary>
		public bool updates_available()
		{
			char[] split = new char[1] {'\n'};
			char[] split_eq = new char[1] {'='};
			char[] split_amp = new char[1] {'&'};
			
			try
			{
				string reqStr = REG_URL + Registration.unlock_key;
				WebRequest req = WebRequest.Create(reqStr);
				WebResponse res = req.GetResponse();
				Stream stream = res.GetResponseStream();
				StreamReader reader = new StreamReader(stream);
				string response = reader.ReadToEnd();
				reader.Close();

				string response_lower;
				// The whole response is lowercased, so keys, URLs, descriptions and checksums all
				// arrive in lower case.
				response_lower = response.ToLower();
				string[] responses = response_lower.Split(split);
				string[] tokens;

				int index;
        
				for (index = 0; index < responses.Length; index ++)
				{
					
					// Blank lines, such as one after a trailing newline, are skipped. Each line
					// splits at its first '=' only, so values may contain '='.
					if (responses[index].Length > 0)
					{
						// Split response
						tokens = responses[index].Split(split_eq, 2);
						
						if (tokens[0] == "error")
						{
							
							serverResponse = tokens[1];
							return false;
						}
						else if (tokens[0] == "update_count")
						{
							numUpdates = Convert.ToInt32(tokens[1]);
							if (numUpdates == 0)
							{
								serverResponse = "There are currently no updates available for download.";
								return false;
							}

							updateList = new ArrayList();
						}
						else if (tokens[0] == "update")
						{
							// Fields are id&url&description&size&md5. The limit of 5 keeps any
							// further '&' inside the checksum field.
							string[] updateTok = tokens[1].Split(split_amp, 5);
							UpdateEntry updEntry = new UpdateEntry();
							updEntry.update_id = Convert.ToInt32(updateTok[0]);
							updEntry.url = updateTok[1];
							updEntry.description = updateTok[2];
							char firstChar = updEntry.description[0];
							// Restores the capital lost by lowercasing. An empty description
							// throws here.
							updEntry.description = char.ToUpper(firstChar) + updEntry.description.Substring(1);
							updEntry.size = Convert.ToInt32(updateTok[3]);
							updEntry.md5_sum = updateTok[4];

							updateList.Add(updEntry);
						}
					
					}
				}
			}
			catch (WebException e)
			{
				throw e;
			}
			catch (Exception exc)
			{
				throw exc;
			}

			// Also covers a response that has no update_count line at all.
			if (numUpdates == 0)
			{
				serverResponse = "There are no updates available for download.";
				return false;
			}
		
			return true;
		}

		public bool download_updates(ref TextBox msg_box, ref ProgressBar pbar)
		{
			string updatePath = ConfigInfo.getHome();
			updatePath += @"downloads\";
			if (!Directory.Exists(updatePath))
			{
				Directory.CreateDirectory(updatePath);
			}

			// The bar's maximum is the summed sizes and each read adds its byte count, so size is
			// taken to be in bytes.
			int total_size = total_dl_size();
			pbar.Maximum = total_size;

			int i;
			for (i=0;i<updateList.Count;i++)
			{
				WebResponse res = null;
				Stream wrFile = null;
				try
				{
					UpdateEntry upd = (UpdateEntry) updateList[i];
					WebRequest req = WebRequest.Create(upd.url);
					res = req.GetResponse();
					Stream stream = res.GetResponseStream();
					string fileName = upd.getUpdateFileName();
				
					// The name comes from the last URL segment, and an existing file of that name
					// is overwritten.
					wrFile = File.Create(updatePath + fileName);

					bool finished = false;

					msg_box.Text += "Starting download: "+upd.description + " filename: " + fileName + " size: " + upd.size + "\r\n";
					// A read of 0 bytes marks the end. Writing that empty chunk changes nothing.
					while (!finished)
					{
						byte[] buffer = new byte[1024];
						int len = stream.Read(buffer, 0, 1024);
						pbar.Value += len;

						if (len == 0)
						{
							finished = true;
						}

						wrFile.Write(buffer, 0, len);
					}

					wrFile.Close();
					stream.Close();
					// the file is installed only as the update list describes it
					using (Stream check = File.OpenRead(updatePath + fileName))
					{
						// Lowercase hex, so it compares with the checksum, which was lowercased
						// along with the whole server response.
						string md5_sum = BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(check)).Replace("-", "").ToLower();
						if (md5_sum != upd.md5_sum)
							throw new Exception("The download " + fileName + " does not match its checksum.");
					}
					msg_box.Text += "Finished download: "+upd.description + " filename: " + fileName + " size: " + upd.size + "\r\n";
				}
				catch (Exception e)
				{
					// Releases the partial file and the connection before the rethrow. Later
					// updates in the list are not downloaded.
					if (wrFile != null) wrFile.Close();
					if (res != null) res.Close();
					throw e;
				}
			}

			return true;
		}

		/// <summary>
		/// Returns INSTALL_OK when no executable was handled, INSTALL_RESTART after an executable
		/// was handled, and INSTALL_TERMINATE once klsetup has been started.
		/// </summary>
		public int install_updates()
		{
		
			int ret_val = OnlineUpdate.INSTALL_OK;

			// We need to close the database connection while the executable(s) run.  
			dbconnection dbcon2 = new dbconnection();

            //Save away the current db filename...
            string dbfilename = dbcon2.getDBFile();
			dbcon2.close_db();

			string updatePath = ConfigInfo.getHome();
			updatePath += @"downloads\";

			int i;
			for (i=0;i<updateList.Count;i++)
			{
				UpdateEntry upd = (UpdateEntry) updateList[i];
				string fileName = upd.getUpdateFileName();
				char[] fileSplit = new char[1] {'.'};
				// Splits at the first dot, so "setup.exe" gives "setup" and "exe", while "a.b.exe"
				// gives the extension "b.exe" and is not run.
				string[] file = fileName.Split(fileSplit, 2);
				// Every file, executable or not, is moved from downloads into the home folder,
				// overwriting any older copy.
				File.Copy(updatePath + fileName, ConfigInfo.getHome() + fileName, true);
				File.Delete(updatePath + fileName);

				if (file[1].ToLower() == "exe")
				{
					try
					{
						// An .exe whose base name is neither setup nor klsetup is not started, but
						// it is still deleted and still yields INSTALL_RESTART.
						Process p = new Process();
						p.StartInfo.FileName = ConfigInfo.getHome() + "\\" + fileName;
						p.StartInfo.CreateNoWindow = false;
						
						// Execute Setup.exe
						if (file[0].ToLower() == "setup")
						{
							p.StartInfo.CreateNoWindow = true;
							p.Start();
							p.WaitForExit();
						}

						// Execute KLSetup.exe
						if (file[0].ToLower() == "klsetup")
						{
							// Updates are registered before launch because this path returns at
							// once, so the closing register_updates call is never reached.
							register_updates();
							p.StartInfo.UseShellExecute = true;
							MessageBox.Show("QuaviFen Pro must exit for setup to continue.", "Install Updates", MessageBoxButtons.OK);
							p.Start();
							ret_val = OnlineUpdate.INSTALL_TERMINATE;
							return ret_val;
						}
						
						// Delete the executable once it has been handled.
						File.Delete(p.StartInfo.FileName);

						// We need to restart the quavifen application after the setup program has run.						
						ret_val = INSTALL_RESTART;
						
					}
					catch (Exception e)
					{
						throw e;
					}
				}			
			}

			register_updates();
        
			// On INSTALL_RESTART the connection closed above is not reopened.
			if (ret_val != INSTALL_RESTART)
			{
				// We have to reconnect to the database in case the online update
				// process failed or aborted.
				dbcon2 = new dbconnection(dbfilename);
				dbcon2.connect();
			}

			return ret_val;
		}

		/// <summary>
		/// Calculates the total downlaod size from the array list of downloads.
		/// </summary>
		/// <returns>the total download size.</returns>
		private int total_dl_size()
		{
			int total_dl_size = 0;
			
			int i;
			for (i=0; i<updateList.Count; i++)
			{
				UpdateEntry upd = (UpdateEntry) updateList[i];
				total_dl_size += upd.size;
			}

			return total_dl_size;
		}
		
		/// <summary>
		/// Registers all the updates that have been installed with the backend update server.
		/// </summary>
		/// <returns>If the process was sucessful</returns>
		private bool register_updates()
		{
			// With update ids 4, 7 and 9 the query ends "&uids=4,7,9". The comma is left off after
			// the last id.
			string reqStr = UPD_COMP_URL + "?code=" + Registration.unlock_key;
			string uids = "&uids=";
			int i;
			for (i = 0; i < updateList.Count; i++)
			{
				UpdateEntry upd = (UpdateEntry) updateList[i];
				uids += upd.update_id.ToString();

				if (i+1 < updateList.Count)
				{
					uids += ",";
				}
			}

			reqStr += uids;
			WebRequest req = WebRequest.Create(reqStr);
			// The response body is closed unread, and success is reported whenever no exception is
			// raised.
			req.GetResponse().Close();

			return true;
		}
	}

	/// <summary>
	/// Describes a single update.
	/// </summary>
	public class UpdateEntry
	{
		public int update_id;
		public string url;
		public string description;
		public int size;
		public string md5_sum;

		public UpdateEntry()
		{

		}

		/// <summary>
		/// Gets the file name of this update.
		/// </summary>
		/// <returns>File name</returns>
		public string getUpdateFileName()
		{
			// For "a/b/setup.exe" this returns "setup.exe". A URL without '/' is returned whole.
			char[] fileSplit = new char[1] {'/'};
			string[] file = url.Split(fileSplit);
			return file[file.Length-1];
		}
	}
}
