/*
 * Loads a table of fuel type ids and their conversion factors into a hashtable with loadTypes,
 * then answers getFactor lookups from it. loadTypes must run before getFactor, or every lookup
 * throws "Unknown fuel type".
 */
using System;
using System.Collections;
using System.Data.OleDb;
namespace brabefen
{
	/// <summary>
	/// Summary description for FuelTypes.
	/// </summary>
	public class FuelTypes
	{
		private dbconnection dbcon;
		private Hashtable fuel_types;
		public FuelTypes(dbconnection  con)
		{
			this.dbcon=con;
			fuel_types = new Hashtable();
		}
		 public void loadTypes()
		{
			string qry = "SELECT fuel_type_id, fuel_type_description, fuel_type_con_factor FROM fuel_types ORDER BY fuel_type_description";
			this.dbcon.set_non_qry(qry);
			try {
				OleDbDataReader r = dbcon.execute_reader();
				while(r.Read()==true) {
					int ftypeid = this.dbcon.setReaderInt(ref r,0);
					
					double ftypeconfactor = this.dbcon.setReaderDouble(ref r,2);
					// Hashtable.Add throws on a repeated id, so running loadTypes twice on one
					// instance fails; the catch then closes the connection and rethrows.
					this.fuel_types.Add(ftypeid,ftypeconfactor);
				}
				r.Close();
			}
			catch (Exception e) 
			{ 
				this.dbcon.close_db();
				throw e;
			}
		}
		public double getFactor(int ftype)
		{
			double rc;
			if (!fuel_types.ContainsKey(ftype))
				throw new Exception("Unknown fuel type " + ftype);
			rc = Convert.ToDouble(fuel_types[ftype]);
			return rc;
		}
	}
}
