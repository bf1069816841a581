/*
 * Manages weight-and-arm entries in scenario_arms for one scenario, using a connection passed to
 * the constructor. loadArm fills the public fields and the private arms_scenario_id. An update
 * through storeArm is keyed on that id, so a row should be loaded before it is updated. calcFuel
 * derives weight and moment from fuel units. deleteArm and cals_arms_total are static and work
 * with any connection and id.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;

namespace brabefen
{
	/// <summary>
	///  The Arm class handles load and unload (balance) Entries and calculations 
	/// </summary>
	public class Arm
	{
		private dbconnection dbcon;
		/// <summary>
		/// Set only by loadArm, so before any load it is 0 and an update targets id 0.
		/// </summary>
		private int arms_scenario_id;
		public int scenario_id;
		public string arm_desc;
		public int fuel_type_id;
		public double fuel_units;
		public double weight;
		public double arm;
		/// <summary>
		/// Set only by calcFuel; storeArm does not write it and loadArm does not read it.
		/// </summary>
		public double moment;
			
		public Arm(dbconnection con,int scenario_id)
		{
			dbcon = con;
			this.scenario_id = scenario_id;
		}

		/// <summary>
		/// If no row matches, the fields stay unchanged and nothing tells the caller.
		/// </summary>
		public void loadArm(int s_a_id)
		{
			string str = "SELECT arms_scenario_id,scenario_id,arm_desc,fuel_type_id,fuel_units,weight,arm" +
				" FROM scenario_arms WHERE arms_scenario_id=?";
			dbcon.set_non_qry(str);
			dbcon.add_param("@arms_scenario_id",OleDbType.Integer,s_a_id);
			try
			{
				OleDbDataReader dr = dbcon.execute_reader();
				if(dr.Read())
				{
					arms_scenario_id = dbcon.setReaderInt(ref dr,0);
					scenario_id = dbcon.setReaderInt(ref dr,1);
					arm_desc = dbcon.setReaderString(ref dr,2);
					fuel_type_id = dbcon.setReaderInt(ref dr,3);
					fuel_units = dbcon.setReaderDouble(ref dr,4);
					weight = dbcon.setReaderDouble(ref dr,5);
					arm = dbcon.setReaderDouble(ref dr,6);
				}
				if (!dr.IsClosed)
					dr.Close();
			}
			catch(Exception e)
			{
				dbcon.close_db();
				throw e;
			}

		}	

		/// <summary>
		/// Mode 0 inserts with scenario_id; any other value updates by arms_scenario_id and leaves
		/// scenario_id unchanged.
		/// </summary>
		public void storeArm(int mode)
		{
			string str = "";
			if(mode == 0)
			{
				str = "INSERT INTO scenario_arms (scenario_id, "+
					"arm_desc,fuel_type_id, fuel_units, weight, "+
					"arm ) "+
					" VALUES(?,?,?,?,?,?)";
			
				dbcon.set_non_qry(str);
				dbcon.add_param("@scenario_id",OleDbType.Integer,scenario_id);
				dbcon.add_param("@arm_desc",OleDbType.VarChar,50,arm_desc);
				dbcon.add_param("@fuel_type_id",OleDbType.Integer,fuel_type_id);
				dbcon.add_param("@fuel_units",OleDbType.Double,fuel_units);
				dbcon.add_param("@weight",OleDbType.Double,weight);
				dbcon.add_param("@arm",OleDbType.Double,arm);
						}
			else
			{
				str = "UPDATE scenario_arms SET arm_desc=?,fuel_type_id=?,fuel_units=?,weight=?,arm=? WHERE arms_scenario_id=?";
				dbcon.set_non_qry(str);
				dbcon.add_param("@arm_desc",OleDbType.VarChar,50,arm_desc);
				dbcon.add_param("@fuel_type_id",OleDbType.Integer,fuel_type_id);
				dbcon.add_param("@fuel_units",OleDbType.Double,fuel_units);
				dbcon.add_param("@weight",OleDbType.Double,weight);
				dbcon.add_param("@arm",OleDbType.Double,arm);
				dbcon.add_param("@arms_scenario_id",OleDbType.Integer,arms_scenario_id);

			}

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
		/// Returns what execute_non_qry reports; exceptions go straight to the caller.
		/// </summary>
		static public bool deleteArm(ref dbconnection con,int a_s_id)
		{
			string str = "DELETE FROM scenario_arms WHERE arms_scenario_id = ?";
			con.set_non_qry(str);
			con.add_param("@arms_scenario_id",OleDbType.Integer,a_s_id);
			bool ret = con.execute_non_qry();
			return ret;

		}

		/// <summary>
		/// Weight is derived from fuel units times the conversion factor, e.g. 20 units at 6.0
		/// gives 120, whatever the arm.
		/// </summary>
		public void calcFuel(double conv_f)
		{
			// For example, arm 30 with 20 units at 6.0 gives a moment of 3600, which is 30 times
			// the weight of 120.
			moment = arm * fuel_units * conv_f;
			weight = fuel_units * conv_f;
		}

		public static Hashtable cals_arms_total(ref dbconnection con,int s_id)
		{
			// The database computes the moment row by row from the stored weight and arm, not from
			// the moment field. For example, rows (100, 40) and (120, 30) give tw 220, ta 70 and
			// tm 7600. Returns null only if the reader yields no row.
			string str = "SELECT SUM(weight) AS tw, SUM(arm) AS ta,"+
				" SUM(weight*arm) AS tm FROM scenario_arms WHERE scenario_id = ?";
			con.set_non_qry(str);
			con.add_param("@scenario_id",OleDbType.Integer,s_id);
			try
			{
				OleDbDataReader dr = con.execute_reader();
				if(dr.Read())
				{
					double tw = con.setReaderDouble(ref dr,0);
					double ta = con.setReaderDouble(ref dr,1);
					double m = con.setReaderDouble(ref dr,2);
					dr.Close();
					Hashtable ht = new Hashtable(3);
					ht.Add("tot_weight",tw);
					ht.Add("tot_arm",ta);
					ht.Add("tot_moment",m);
					return ht;
				}
				else
				{
					if(!dr.IsClosed)
						dr.Close();
					return null;
				}
			}
			catch(Exception e)
			{
				con.close_db();
				throw e;
			}
		}


	}
}
