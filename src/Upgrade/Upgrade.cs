/*
 * Applies a one-time schema upgrade to the Access database at ConfigInfo.currentDB when the
 * LocalMachine registry value upgradedb reads "Y". startUpgrade builds a Jet connection string,
 * adds a flag column and three report photo columns, copies the photo data into them, flags
 * existing rows, then sets the registry value to "N" and exits the application. SharedTables holds
 * three static hashtables.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using Microsoft.Win32;
using OLEDBHelper;
using CrystalDecisions.CrystalReports.Engine;

namespace brabefen.Upgrade
{
	/// <summary>
	/// Summary description for Upgrade.
	/// </summary>
	[Serializable]
	public class Upgrade
	{			
		public Upgrade()
		{
		}

		private static StringBuilder ConnectionString = new StringBuilder();
		
		public static void startUpgrade()
		{
			ConnectionString.Append("Provider=Microsoft.Jet.OLEDB.4.0;");
			   ConnectionString.Append("Data Source=");  
			   ConnectionString.Append(ConfigInfo.currentDB.ToString());

			string sqlString = String.Empty;

			RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DorvoRio\Upgrade");
			
			bool UpgradeNeeded;

			// Any failure reading the value, such as a missing key that leaves rk null or a
			// missing value, counts as no upgrade needed.
			try
			{
				UpgradeNeeded = rk.GetValue("upgradedb").ToString() == "Y";
			}
			catch
			{
				UpgradeNeeded = false;
			}

			
			if (UpgradeNeeded == true)
			{
				try
				{	
					// Each ALTER has its own try with the error discarded, so a column left from
					// an earlier partial run does not stop the later steps.
					sqlString = "ALTER TABLE [PROJECTS] ADD COLUMN [ISUPDATED] YESNO";
					OleDBHelper.ExecuteNonQuery(ConnectionString.ToString(), CommandType.Text, sqlString);
				}
				catch
				{}

				try
				{	
					
					// Only OleDbException is caught here, so any other exception leaves
					// startUpgrade.
					sqlString = "ALTER TABLE WORK_LOGS ADD COLUMN ISUPDATED YESNO";
					OleDBHelper.ExecuteNonQuery(ConnectionString.ToString(), CommandType.Text, sqlString);
				}
				catch (OleDbException)
				{}
				
				try
				{	
					sqlString = "alter table [work_logs] add column [photo_1Report] OLEOBJECT";
					OleDBHelper.ExecuteNonQuery(ConnectionString.ToString(), CommandType.Text, sqlString);
				}
				catch
				{}

				try
				{	
					sqlString = "alter table [work_logs] add column [photo_2Report] OLEOBJECT";
					OleDBHelper.ExecuteNonQuery(ConnectionString.ToString(), CommandType.Text, sqlString);
				}
				catch
				{}

				try
				{	
					sqlString = "alter table [work_logs] add column [photo_3Report] OLEOBJECT";
					OleDBHelper.ExecuteNonQuery(ConnectionString.ToString(), CommandType.Text, sqlString);
				}
				catch
				{}

				try
				{	
					// Unlike the column additions, a failure in this copy step ends the upgrade.
					sqlString = "UPDATE work_logs SET work_logs.photo_1Report = [work_logs]![photo_1], work_logs.photo_2Report = [work_logs]![photo_2], work_logs.photo_3Report = [work_logs]![photo_3]";
					OleDBHelper.ExecuteNonQuery(ConnectionString.ToString(), CommandType.Text, sqlString);
				}
				catch (Exception e)
				{
					// The setting stays "Y", so the next start tries the upgrade again.
					MessageBox.Show(null, "Your database could not be updated: " + e.Message, "KitLog Pro Update");
					return;
				}

				//UPDATE CURRENT WORKLOGS TO HAVE FLAG
				try
				{
					try
					{	
						sqlString = "UPDATE work_logs SET isUpdated=true";
						OleDBHelper.ExecuteNonQuery(ConnectionString.ToString(), CommandType.Text, sqlString);
					}
					catch
					{}
				}
				finally
				{
					// These run in finally blocks, so the projects flag and the registry reset
					// happen even if the work_logs flag update throws.
					try
					{
						sqlString = "UPDATE projects SET isUpdated=true";
						OleDBHelper.ExecuteNonQuery(ConnectionString.ToString(), CommandType.Text, sqlString);
					}
					catch
					{}
					finally
					{
						// The key is opened writable here, unlike the read-only handle used for
						// the check.
						RegistryKey rk2 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DorvoRio\Upgrade", true);
						rk2.SetValue("upgradedb","N"); 

						MessageBox.Show(null, "Your database has been updated.  KitLog Pro will now close.", "KitLog Pro Update");
						Application.Exit();
					}
				}
			}
		}
	}
}

/// <summary>
/// The three tables start as null until something assigns them.
/// </summary>
internal class SharedTables
{
	internal static Hashtable FirstTable;
	internal static Hashtable SecondTable;
	internal static Hashtable ThirdTable;
}
