/*
 * Reads and writes single rows of the flight_data table through a dbconnection held by the
 * instance, and maps each column to a public field. loadRecord fills the fields from one row.
 * storeRecord writes the fields back, either as a new row or as an update keyed by flight_data_id.
 * The static deleteRecord removes a row by id. Each query is set on the connection first, then its
 * parameters are added in the order of the ? placeholders, because OleDb binds ? by position and
 * the names are only labels. On an exception, close_db is called and the exception is rethrown.
 */
using System;
using System.Data.OleDb;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Windows.Forms;

namespace brabefen
	{
	/// <summary>
	/// AltReading handles reading and storing of flight data
	/// </summary>
	public class AltReading
		{
		/// <summary>
		/// Key of the row. The update's WHERE clause uses it, but the insert never sets it, so
		/// after an insert it keeps its previous value.
		/// </summary>
		public int flight_data_id;
		public int test_flight_id;
		public double altitude;
		public double climb_rate;
		public double manifold_pressure;
		public double rpm;
		public double fuel_flow;
		/// <summary>
		/// The degree and cylinder readings are held as text; storeRecord binds degree_1 as VarChar
		/// of size 4 and each cht and egt value as VarChar of size 20.
		/// </summary>
		public string degree_1;
		public string cht1,cht2,cht3,cht4,cht5,cht6;
		public string egt1,egt2,egt3,egt4,egt5,egt6;
		private dbconnection con;


		public AltReading(dbconnection dbcon)
			{
			con = dbcon;
			}

		/// <summary>
		/// Returns true after copying reader ordinals 0 to 19 into the fields. The ordinals must
		/// stay in the same order as the SELECT list.
		/// </summary>
		public bool loadRecord(int flight_data_id)
			{
			string str = "SELECT flight_data_id, test_flight_id, altitude, "
				+"climb_rate, manifold_pressure, rpm, fuel_flow, " +
				" degree_1, cht1, cht2, cht3, cht4, cht5, cht6, " +
				"egt1, egt2, egt3, egt4, egt5, egt6 " +
				" FROM flight_data WHERE flight_data_id = ?";
			con.set_non_qry(str);
			con.add_param("@flight_data_id",
				OleDbType.Integer,flight_data_id);
			OleDbDataReader dr=null;
			try
				{
				dr = con.execute_reader();
				// When no row matches, the method returns false with the fields unchanged.
				if(dr.Read())
					{
					// The parameter shadows the field, so this. is needed here to assign the
					// field.
					this.flight_data_id = con.setReaderInt(ref dr,0);
					test_flight_id = con.setReaderInt(ref dr,1);
					altitude = con.setReaderDouble(ref dr,2);
					climb_rate = con.setReaderDouble(ref dr,3);
					manifold_pressure = con.setReaderDouble(ref dr,4);
					rpm = con.setReaderDouble(ref dr,5);
					fuel_flow = con.setReaderDouble(ref dr,6);
					degree_1 =  con.setReaderString(ref dr,7);
					cht1 = con.setReaderString(ref dr,8);
					cht2 = con.setReaderString(ref dr,9);
					cht3 = con.setReaderString(ref dr,10);
					cht4 = con.setReaderString(ref dr,11);
					cht5 = con.setReaderString(ref dr,12);
					cht6 = con.setReaderString(ref dr,13);
					egt1 = con.setReaderString(ref dr,14);
					egt2 = con.setReaderString(ref dr,15);
					egt3 = con.setReaderString(ref dr,16);
					egt4 = con.setReaderString(ref dr,17);
					egt5 = con.setReaderString(ref dr,18);
					egt6 = con.setReaderString(ref dr,19);
					dr.Close();
					return true;
					}
				dr.Close();
				}
			catch(Exception e)
				{
				// Closes the connection before rethrowing, so a later call on the same
				// dbconnection finds it closed.
				con.close_db();
				throw e;
				}
			return false;
			}

		/// <summary>
		/// A mode of 0 inserts; any other value updates. Returns true whenever execute_non_qry does
		/// not throw.
		/// </summary>
		public bool storeRecord(int mode)
			{
			string str = "";
			if(mode == 0)
				{
				// flight_data_id is not in the column list. The 19 placeholders match the 19
				// add_param calls that follow, in the same order.
				str = "INSERT INTO flight_data (test_flight_id, altitude, climb_rate, "
					+"manifold_pressure, rpm, fuel_flow, "+
					" degree_1, cht1, cht2, cht3, cht4, cht5, cht6, egt1, egt2, egt3, "+
					"egt4, egt5, egt6) "+
					" VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
				con.set_non_qry(str);
				con.add_param("@test_flight_id",OleDbType.Integer,test_flight_id);
				con.add_param("@altitude",OleDbType.Double,altitude);
				con.add_param("@climb_rate",OleDbType.Double,climb_rate);
				con.add_param("@manifold_pressure",OleDbType.Double,manifold_pressure);
				con.add_param("@rpm",OleDbType.Double,rpm);
				con.add_param("@fuel_flow",OleDbType.Double,fuel_flow);
				con.add_param("@degree_1",OleDbType.VarChar,4,degree_1);
				con.add_param("@cht1",OleDbType.VarChar,20,cht1);
				con.add_param("@cht2",OleDbType.VarChar,20,cht2);
				con.add_param("@cht3",OleDbType.VarChar,20,cht3);
				con.add_param("@cht4",OleDbType.VarChar,20,cht4);
				con.add_param("@cht5",OleDbType.VarChar,20,cht5);
				con.add_param("@cht6",OleDbType.VarChar,20,cht6);
				con.add_param("@egt1",OleDbType.VarChar,20,egt1);
				con.add_param("@egt2",OleDbType.VarChar,20,egt2);
				con.add_param("@egt3",OleDbType.VarChar,20,egt3);
				con.add_param("@egt4",OleDbType.VarChar,20,egt4);
				con.add_param("@egt5",OleDbType.VarChar,20,egt5);
				con.add_param("@egt6",OleDbType.VarChar,20,egt6);
				}
			else // update mode
				{
				// test_flight_id is not updated, so a row keeps its flight. The 18 SET
				// placeholders come first and the key comes last.
				str = "UPDATE flight_data set altitude=?, climb_rate=?, "+
					"manifold_pressure=?,rpm=?,fuel_flow=?,degree_1=?, "+
					" cht1=?, cht2=?, cht3=?, cht4=?, cht5=?, cht6=?, "+
					"egt1=?, egt2=?, egt3=?, egt4=?, egt5=?, egt6=? "+
					" WHERE flight_data_id=?";
				con.set_non_qry(str);
				con.add_param("@altitude",OleDbType.Double,altitude);
				con.add_param("@climb_rate",OleDbType.Double,climb_rate);
				con.add_param("@manifold_pressure",OleDbType.Double,manifold_pressure);
				con.add_param("@rpm",OleDbType.Double,rpm);
				con.add_param("@fuel_flow",OleDbType.Double,fuel_flow);
				con.add_param("@degree_1",OleDbType.VarChar,4,degree_1);
				con.add_param("@cht1",OleDbType.VarChar,20,cht1);
				con.add_param("@cht2",OleDbType.VarChar,20,cht2);
				con.add_param("@cht3",OleDbType.VarChar,20,cht3);
				con.add_param("@cht4",OleDbType.VarChar,20,cht4);
				con.add_param("@cht5",OleDbType.VarChar,20,cht5);
				con.add_param("@cht6",OleDbType.VarChar,20,cht6);
				con.add_param("@egt1",OleDbType.VarChar,20,egt1);
				con.add_param("@egt2",OleDbType.VarChar,20,egt2);
				con.add_param("@egt3",OleDbType.VarChar,20,egt3);
				con.add_param("@egt4",OleDbType.VarChar,20,egt4);
				con.add_param("@egt5",OleDbType.VarChar,20,egt5);
				con.add_param("@egt6",OleDbType.VarChar,20,egt6);
				// Added last because it fills the final placeholder, in the WHERE clause.
				con.add_param("@flight_data_id",OleDbType.Integer,flight_data_id);	
				}
			try
				{
				con.execute_non_qry();
				}
			catch(Exception e)
				{
				con.close_db();
				throw e;
				}
			return true;
			}

		/// <summary>
		/// Static, so a row can be deleted without loading it. Returns true unless execute_non_qry
		/// throws; its return value is ignored.
		/// </summary>
		public static bool deleteRecord(ref dbconnection dbcon ,int flight_data_id)
			{
			string str = "DELETE FROM flight_data WHERE flight_data_id = ?";
			dbcon.set_non_qry(str);
			dbcon.add_param("@flight_data_id",OleDbType.Integer,flight_data_id);
			try
				{
				dbcon.execute_non_qry();
				}
			catch(Exception e)
				{
				dbcon.close_db();
				throw e;
				}
			return true;
			}
		}
	}
