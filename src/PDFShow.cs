/*
 * Looks up the program registered in the registry to open PDF documents, then starts that program
 * on a file from the misc folder under the home directory. Any failure to start it is shown in a
 * message box instead of being thrown.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;

namespace brabefen
{
	public class PDFShow
	{
		public string acroPath;
		
		private void open_registry_key()
		{
			RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"AcroExch.Document\shell\Open\command");
            string fullCommand = key.GetValue("").ToString();
            key.Close();
            // For a command such as "C:\A\r.exe" "%1", the last % is at index 14, so pos is 10 and
            // Substring(1, 10) gives C:\A\r.exe, skipping the opening quote.
            int pos = fullCommand.LastIndexOf("%")-4;
            string acroPath = fullCommand.Substring(1, pos);
            acroPath = acroPath.Replace("\"", "");
			this.acroPath = acroPath;
		}
		
		public PDFShow()
		{
			open_registry_key();
		}

		public PDFShow(string doc_file)
		{
            open_registry_key();
			this.showDoc(doc_file);
		}

		/// <summary>
		/// Shows a pdf document.
		/// </summary>
		/// <param name="doc_file">Name of the file to show</param>
		public void showDoc(string doc_file)
		{
			Process plog = new Process();
			try
			{
				// The path is wrapped in quotes as a single argument so that spaces in it stay
				// part of the file name.
				string progName = ConfigInfo.homeDir + "misc\\"+doc_file;
				// The document opens in the viewer registered for PDF files.
				plog.StartInfo.FileName = acroPath;
				plog.StartInfo.Arguments = "\"" + progName + "\"";
				plog.StartInfo.CreateNoWindow = false;
				plog.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
				plog.Start();
			}
			catch (Exception e)
			{
				MessageBox.Show("Unable to open " + doc_file + ": " + e.Message, "Application Error", MessageBoxButtons.OK);
			}
		}
	}
}
