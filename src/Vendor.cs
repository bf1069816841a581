using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace brabefen
{
	/// <summary>
	/// Summary description for Vendor.
	/// </summary>
	public class Vendor
	{

		private dbconnection con;
		/// <summary>
		/// -1 means no row is held. newVendor() or setVendorID() set it; cancelVendor() resets it.
		/// </summary>
		private int vendor_id = -1;

		public int plane_number_id = -1;    // int
		public string vendor_name = "";     // varchar 50
		public string vendor_addr1 = "";    // varchar 50
		public string vendor_addr2 = "";    // varchar 50
		public string vendor_city = "";     // varchar 50
		public string vendor_state = "";    // varchar 50
		public string vendor_zip = "";      // varchar 20
		public string vendor_url = "";      // varchar 255
		public string vendor_country = "";  // varchar 50

		public Vendor(dbconnection dbcon)
		{
			//
			// Calling methods should call storeVendor() to completely 
			// store the Vendor object into the database.
			//
			con = dbcon;
		}
    	public int getVendorID()
		{
			return vendor_id;
		}

		public bool newVendor(int plane_number_id)
		{
			// create an empty record with the plane number id as the link
			// add the new row and keep the new id for the vendor row 
			string s="INSERT INTO vendors (plane_number_id) VALUES (?)";
			con.set_non_qry(s);
			con.add_param("@plane_number_id", OleDbType.Integer, plane_number_id);
			OleDbDataReader dr = null;
			try
			{
				con.execute_non_qry();
				con.set_non_qry("SELECT @@IDENTITY AS vid");
				dr = con.execute_reader();
				dr.Read();
				vendor_id = dr.GetInt32(0);
			}
			catch(Exception e)
			{
				con.close_db();
				throw e;
			}
			finally
			{
				if(dr != null)
					dr.Close();
			}
			return true;
		}

		/// <summary>
		/// Writes all eight text fields but never plane_number_id. Returns true whenever no
		/// exception is thrown, even if no row matched vendor_id.
		/// </summary>
		public bool storeVendor()
		{
			// storeVendor() updates the vendor record identified by vendor_id,
			// usually one created with newVendor()

			string s = "UPDATE vendors SET vendor_name = ?, vendor_addr1 = ?, vendor_addr2 = ?, " + 
				" vendor_city = ?,  vendor_state = ?, vendor_zip=?, vendor_url = ?, " +
				"vendor_country=? WHERE vendor_id = ?";

			con.set_non_qry(s);
			// Parameters bind by position, so this order must follow the ? marks, with vendor_id
			// last.
			con.add_param("@vendor_name", OleDbType.VarChar, 50, vendor_name);
			con.add_param("@vendor_addr1", OleDbType.VarChar, 50, vendor_addr1);
			con.add_param("@vendor_addr2", OleDbType.VarChar, 50, vendor_addr2);
			con.add_param("@vendor_city", OleDbType.VarChar, 50, vendor_city);
			con.add_param("@vendor_state", OleDbType.VarChar, 50, vendor_state);
			con.add_param("@vendor_zip", OleDbType.VarChar, 20, vendor_zip);
			con.add_param("@vendor_url", OleDbType.VarChar, 255, vendor_url);
			con.add_param("@vendor_country", OleDbType.VarChar, 50, vendor_country);
			con.add_param("@vendor_id", OleDbType.Integer, vendor_id);
		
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


		public void setVendorID(int v_id)
		{
			vendor_id = v_id;
		}

		/// <summary>
		/// Returns true even when no row matches; the fields then keep their earlier values.
		/// </summary>
		public bool loadVendor()
		{
			// use the vendor_id attribute  which must have been set before
			// this method is called to load a Vendor record completely into
			// a Vendor object
			string s = "SELECT vendor_name, vendor_addr1, vendor_addr2, " +
						"vendor_city, vendor_state, "+ 
						" vendor_zip, vendor_url, vendor_country, " + 
						" plane_number_id FROM vendors WHERE vendor_id = ?";

			con.set_non_qry(s);
			con.add_param("@vendor_id", OleDbType.Integer, vendor_id);
			OleDbDataReader dr = null;
			try
			{
				dr = con.execute_reader();
				if(dr.Read())
				{
					vendor_name = con.setReaderString(ref dr, 0);
					vendor_addr1 = con.setReaderString(ref dr, 1);
					vendor_addr2 = con.setReaderString(ref dr, 2);
					vendor_city = con.setReaderString(ref dr, 3);
					vendor_state = con.setReaderString(ref dr, 4);
					vendor_zip = con.setReaderString(ref dr, 5);
					vendor_url = con.setReaderString(ref dr, 6);
					vendor_country = con.setReaderString(ref dr, 7);
					plane_number_id = con.setReaderInt(ref dr, 8);
				}
			}
			catch(Exception e)
			{
				con.close_db();
				throw e;
			}
			finally
			{
				if(dr != null)
					dr.Close();
			}
			return true;
		}


		/// <summary>
		/// Deletes only when a row id is held and edit_mode is not 1, so edits of existing vendors
		/// are never removed. The finally clause sets vendor_id to -1 even when the delete throws,
		/// so a second call does nothing.
		/// </summary>
		public void cancelVendor(int edit_mode)
		{
			// the vendor form must call this method when the user has cancelled the 
			// transaction to remove any record in the vendors table that may 
			// have been created with newVendor() that was later cancelled
			if(vendor_id > 0 && edit_mode != 1)
			{
				con.set_non_qry("DELETE FROM vendors WHERE vendor_id = ?");
				con.add_param("@vendor_id", OleDbType.Integer, vendor_id);
				try
				{
					con.execute_non_qry();
				}
				catch(Exception e)
				{
					con.close_db();
					throw e;
				}
				finally
				{
					vendor_id = -1;
				}
			}
		}

		public void close()
		{
			con.close_db();
		}

		/// <summary>
		/// Does not touch vendor_id, and errors propagate without closing the connection.
		/// </summary>
		public bool deleteVendor(int vend_id)
		{
			string s = "DELETE FROM vendors WHERE vendor_id = ?";
			con.set_non_qry(s);
			con.add_param("@vendor_id", OleDbType.Integer, vend_id);
			con.execute_non_qry();
			return true;
		}

		/// <summary>
		/// Returns the vendor with the highest id for the plane, taken as the newest; -1 when the
		/// plane has none.
		/// </summary>
		public static int getLastVendor(ref dbconnection con, int pn_id)
		{
			string q = "SELECT TOP 1 vendor_id FROM vendors WHERE plane_number_id = ?" +
				" ORDER BY vendor_id DESC";

			con.set_non_qry(q);
			con.add_param("@plane_number_id", OleDbType.Integer, pn_id);

			try
			{
				OleDbDataReader dr = con.execute_reader();
				if(dr.Read()) 
				{
					int retVal = con.setReaderInt(ref dr, 0);
					dr.Close();
					return retVal;
				}
				else
				{
					if(!dr.IsClosed)
						dr.Close();
					return -1;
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
