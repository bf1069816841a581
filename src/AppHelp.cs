/*
 * Starts a process on brabefen.hlp in ConfigInfo.homeDir and silently ignores any failure to start
 * it.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace brabefen
{
	public class AppHelp
	{
		public AppHelp()
		{
		}
		public static void showHelp()
		{
			string fname;
			Process chlp = new Process();
			try{
				fname = ConfigInfo.homeDir+"brabefen.hlp";
				chlp.StartInfo.FileName = fname;
				chlp.StartInfo.CreateNoWindow = false;
				chlp.Start();

			}
			catch (Exception)
			{
			}
		}
	

	}
}
