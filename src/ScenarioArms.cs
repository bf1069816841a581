/*
 * Manages one scenarios row tied to a datum. newScenario inserts a blank row and captures its
 * generated id. load fills the public totals from a row, and store writes the description and
 * totals back by that id. The static delete removes a row through a connection the caller
 * supplies.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace brabefen
{
	///<summary>
	///Summary description for ScenarioArms.
	///</summary>
	public class ScenarioArms
	{
		private dbconnection dbcon;
		private int scenario_id;
		private int datum_id;

		public string scenario_desc ;    // VARCHAR 50
		public double total_arm_weight;
		public double total_arm_arm;
		public double total_arm_moment;

		public ScenarioArms(dbconnection con, int dat_id)
		{
			dbcon = con;
			datum_id = dat_id;
		}

		public int getScenarioId()
		{
			return scenario_id;
		}

		public void newScenario()
		{
			string s = "INSERT INTO scenarios (datum_id) VALUES (?)";
			dbcon.set_non_qry(s);
			dbcon.add_param("@datum_id", OleDbType.Integer, datum_id);
			try
			{
				dbcon.execute_non_qry();
				// @@IDENTITY gives the last id generated on this connection, so it must run on the
				// same connection straight after the insert.
				dbcon.set_non_qry("SELECT @@IDENTITY AS sid");
				OleDbDataReader dr = dbcon.execute_reader();
				if(dr.Read())
				{
					scenario_id = dbcon.setReaderInt(ref dr, 0);
					dr.Close();
				}
                else
				{
					// Without a row the new id is unknown; the catch below closes the connection
					// and rethrows this.
					throw new Exception("Unable to read IDENTITY field " +
						"for new scenario");
				}
			}
			catch(Exception e)
			{
				dbcon.close_db();
				throw e;
			}
		}

		/// <summary>
		/// The parameter hides the field, hence this.scenario_id; when no row matches, every field
		/// keeps its value.
		/// </summary>
		public void load(int scenario_id)
		{
			string s = "SELECT scenario_id, datum_id, scenario_desc, total_arm_weight, " +
				"total_arm_arm, total_arm_moment FROM scenarios WHERE scenario_id = ?";
			dbcon.set_non_qry(s);
			dbcon.add_param("@scenario_id", OleDbType.Integer, scenario_id);
			
			try
			{
				OleDbDataReader dr = dbcon.execute_reader();
				if(dr.Read())
				{
					this.scenario_id = dbcon.setReaderInt(ref dr, 0);
					datum_id = dbcon.setReaderInt(ref dr, 1);
					scenario_desc = dbcon.setReaderString(ref dr, 2);
 					total_arm_weight = dbcon.setReaderDouble(ref dr, 3);
 					total_arm_arm = dbcon.setReaderDouble(ref dr, 4);
					total_arm_moment = dbcon.setReaderDouble(ref dr, 5);
				}
				dr.Close();
			}
			catch(Exception e)
			{
				dbcon.close_db();
				throw e;
			}		
		}
		/// <summary>
		/// Updates by scenario_id, so newScenario or load must run first; datum_id is not written
		/// here.
		/// </summary>
		public void store()
		{
			string s = "UPDATE scenarios SET scenario_desc = ?," +
				"total_arm_weight=?,total_arm_arm=?,total_arm_moment=? WHERE scenario_id = ?";
			dbcon.set_non_qry(s);
			dbcon.add_param("@scenario_desc", OleDbType.VarChar, 50, scenario_desc);
			dbcon.add_param("@total_arm_weight", OleDbType.Double, total_arm_weight);
			dbcon.add_param("@total_arm_arm", OleDbType.Double, total_arm_arm);
			dbcon.add_param("@total_arm_moment", OleDbType.Double, total_arm_moment);
			dbcon.add_param("@scenario_id", OleDbType.Integer, scenario_id);
			try
			{
				dbcon.execute_non_qry();
			}			
			catch(Exception e)
			{
				dbcon.close_db();
				throw e;
			}	
		}
		/// <summary>
		/// There is no catch here, so a failure reaches the caller with the connection left as it
		/// is.
		/// </summary>
		public static bool delete(ref dbconnection con, int scenario_id)
		{
			string s = "DELETE FROM scenarios WHERE scenario_id = ?";
			con.set_non_qry(s);
			con.add_param("@scenario_id", OleDbType.Integer, scenario_id);
			bool ok = con.execute_non_qry();
			return ok;
		}
	}
}
