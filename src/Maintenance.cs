/*
 * Holds one maintenance record for a plane in public fields and moves it to and from the
 * maintenance table through a shared dbconnection. loadRecord fills the fields from a row, and
 * storeRecord writes them back as an insert or an update. deleteRecord removes a row by id. Each
 * method sets the query on dbcon, adds positional parameters in ? order, then executes; on failure
 * it closes the connection and rethrows.
 */
using System;
using System.Data.OleDb;

namespace brabefen
{
	/// <summary>
	/// Summary description for Maintenance.
	/// </summary>
	public class Maintenance
	{
		private dbconnection dbcon;
		public int maintenance_id;
		public string maintenance_description;
		public int plane_number_id;
		public string maintenance_notes;
		public System.DateTime maintenance_date;
		public double time_in_service;
		public double time_since_new;
		public double tach_time;
		public double meter_time;
		public Maintenance(dbconnection con)
		{
			this.dbcon = con;
		}
		/// <summary>
		/// Returns true whether or not a row matched; with no match the fields keep their previous
		/// values. The reader is closed in finally on both the success and the failure path.
		/// </summary>
		public bool loadRecord(int maint_id)
		{
			OleDbDataReader reader;
			string qry = "SELECT maintenance_id, maintenance_description, plane_number_id, maintenance_notes, ";
			qry = qry + " maintenance_date, time_in_service, time_since_new, meter_time, tach_time FROM maintenance WHERE maintenance_id = ?";
			
			this.dbcon.set_non_qry(qry);
			this.dbcon.add_param("@maintenance_id", OleDbType.Integer,maint_id);
			
			reader = null;
			try 
			{
				reader = this.dbcon.execute_reader();
				if(reader.Read() == true) 
				{
					this.maintenance_id = this.dbcon.setReaderInt(ref reader,0);
					this.maintenance_description = this.dbcon.setReaderString(ref reader,1);
					this.plane_number_id = this.dbcon.setReaderInt(ref reader,2);
					this.maintenance_notes = this.dbcon.setReaderString(ref reader,3);
					this.maintenance_date = this.dbcon.setReaderDate(ref reader,4);
					this.time_in_service  = this.dbcon.setReaderDouble(ref reader,5);
					this.time_since_new  = this.dbcon.setReaderDouble(ref reader,6);
					// Query columns 7 and 8 are meter_time then tach_time, the reverse of the
					// field declarations, so these indexes follow the select list.
					this.meter_time = this.dbcon.setReaderDouble(ref reader,7);
					this.tach_time  = this.dbcon.setReaderDouble(ref reader,8);
				}
				
			} 
			catch (Exception e) 
			{ 
				this.dbcon.close_db();
				throw e;
	
			}
			finally 
			{
				// If execute_reader throws, reader is still null here.
				if (reader != null)
					reader.Close();
			}
			return true;
		}
		/// <summary>
		/// call_mode 0 inserts a new row from the fields; any other value updates the row whose id
		/// is maintenance_id. plane_number_id is written only on insert. Parameters are added in
		/// the exact order of the ? marks, because OleDb binds by position.
		/// </summary>
		public bool storeRecord(int call_mode)
		{
			string qry = "";
			if(call_mode == 0) 
			{
				qry = "INSERT INTO maintenance (maintenance_description, plane_number_id, maintenance_notes, ";
				qry = qry + " maintenance_date, time_in_service, time_since_new, meter_time,tach_time) VALUES (?,?,?,?,?,?,?,?)";
	
				this.dbcon.set_non_qry(qry);
				this.dbcon.add_param("@maintenance_description",OleDbType.VarChar,50,this.maintenance_description);
				this.dbcon.add_param("@plane_number_id",OleDbType.Integer,this.plane_number_id);
				this.dbcon.add_param("@maintenance_notes",OleDbType.VarChar,1024,this.maintenance_notes);
				this.dbcon.add_param("@maintenance_date",OleDbType.Date,this.maintenance_date);
				this.dbcon.add_param("@time_in_service",OleDbType.Double,this.time_in_service);
				this.dbcon.add_param("@time_since_new",OleDbType.Double,this.time_since_new);
				this.dbcon.add_param("@meter_time",OleDbType.Double,this.meter_time);
				this.dbcon.add_param("@tach_time",OleDbType.Double,this.tach_time);
			} 
			else 
			{
				qry = "UPDATE maintenance SET maintenance_description=?, maintenance_notes=?, ";
				qry = qry + " maintenance_date=?,time_in_service=?, time_since_new=?,meter_time=?,tach_time=? WHERE maintenance_id = ?";
	
				this.dbcon.set_non_qry(qry);
				this.dbcon.add_param("@maintenance_description",OleDbType.VarChar,50,this.maintenance_description);
				this.dbcon.add_param("@maintenance_notes",OleDbType.VarChar,1024,this.maintenance_notes);
				this.dbcon.add_param("@maintenance_date",OleDbType.Date,this.maintenance_date);
				this.dbcon.add_param("@time_in_service",OleDbType.Double,this.time_in_service);
				this.dbcon.add_param("@time_since_new",OleDbType.Double,this.time_since_new);
				this.dbcon.add_param("@meter_time",OleDbType.Double,this.meter_time);
				this.dbcon.add_param("@tach_time",OleDbType.Double,this.tach_time);
				// The last ? is the WHERE id, so this parameter must stay after the seven SET
				// values.
				this.dbcon.add_param("maintenance_id",OleDbType.Integer,this.maintenance_id);
			}
			
			try 
			{
				bool retVal = this.dbcon.execute_non_qry();
				return retVal;
			} 
			catch (Exception e) 
			{ 
				this.dbcon.close_db();
				throw e;
			}
		}
		/// <summary>
		/// Returns whatever execute_non_qry reports; the id is bound as the single positional
		/// parameter.
		/// </summary>
		public bool deleteRecord(int maint_id)
		{
			
			string qry = "DELETE FROM maintenance WHERE maintenance_id = ?";
			this.dbcon.set_non_qry(qry);
			this.dbcon.add_param("@maintenance_id",OleDbType.Integer,maint_id);
			try 
			{
				bool retVal = this.dbcon.execute_non_qry();
				return retVal;
			} 
			catch (Exception e) 
			{ 
				this.dbcon.close_db();
				throw e;
			}
		}
	}
}
