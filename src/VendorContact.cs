/*
 * Maps one row of vendor_phones to public fields and stores, loads or deletes it through a shared
 * dbconnection. Each method passes its SQL to set_non_qry, adds parameters in the order of the ?
 * placeholders, and then runs the statement. If the run fails, it calls close_db and rethrows.
 * storeRecord chooses UPDATE or INSERT from vendor_phone_id, so a fresh object inserts and one
 * filled by loadRecord updates.
 */
using System;
using System.Data.OleDb;

namespace brabefen
{
	/// <summary>
	/// Summary description for VendorContact.
	/// </summary>
	public class VendorContact
	{
		dbconnection con;

		/// <summary>
		/// Only the INSERT uses this value; an UPDATE leaves the row's vendor_id as it was.
		/// </summary>
		public int vendor_id = -1;

		/// <summary>
		/// -1 marks a contact that has not been stored yet; storeRecord inserts while this is 0 or
		/// below.
		/// </summary>
		public int vendor_phone_id = -1;
		public string vendor_contact_email = "";
		public string phone_description = "";
		public string phone_number = "";
		public string phone_extension = "";
		public string vendor_contact_name = "";
		public VendorContact(dbconnection dbcon)
		{
			con = dbcon;
		}

		
		public bool storeRecord() 
		{

			string sql;

			// For example, after loadRecord(7) sets this to 7, the UPDATE path runs; at -1 or 0 an
			// INSERT runs instead. The new key is never read back into this field, so storing the
			// same object again inserts another row.
			if (vendor_phone_id > 0) 
			{
				
				sql = "UPDATE vendor_phones SET vendor_contact_name = ?, vendor_contact_email = ?, phone_description = ?, phone_number = ?, phone_extension = ? WHERE vendor_phone_id = ?";
				
				this.con.set_non_qry(sql);
				this.con.add_param("@vendor_contact_name", OleDbType.VarChar, 50, vendor_contact_name);
				this.con.add_param("@vendor_contact_email", OleDbType.VarChar, 128, vendor_contact_email);
				this.con.add_param("@vendor_description", OleDbType.VarChar, 1, phone_description);
				this.con.add_param("@phone_number", OleDbType.VarChar, 50, phone_number);
				this.con.add_param("@phone_extension", OleDbType.VarChar, 50, phone_extension);
				// The key goes last to match the WHERE placeholder that follows the five SET
				// values.
				this.con.add_param("@vendor_phone_id", OleDbType.Integer, vendor_phone_id);
			
			} else {


				sql = "INSERT INTO vendor_phones (vendor_contact_name, vendor_contact_email, phone_description, phone_number, phone_extension, vendor_id) VALUES (?,?,?,?,?,?)";
				
				this.con.set_non_qry(sql);
				this.con.add_param("@vendor_contact_name", OleDbType.VarChar, 50, vendor_contact_name);
				this.con.add_param("@vendor_contact_email", OleDbType.VarChar, 128, vendor_contact_email);
				this.con.add_param("@phone_description", OleDbType.VarChar, 1, phone_description);
				this.con.add_param("@phone_number", OleDbType.VarChar, 50, phone_number);
				this.con.add_param("@phone_extension", OleDbType.VarChar, 50, phone_extension);
				this.con.add_param("@vendor_id", OleDbType.Integer, vendor_id);	
			}

			try {
				this.con.execute_non_qry();
			}
			catch (Exception ex) 
			{
				this.con.close_db();
				throw ex;
			}
			// Every path that does not throw returns true, so callers only learn of failures
			// through exceptions.
			return true;
		}



		public bool loadRecord(int vendor_phone_id) 
		{

			string sql = "SELECT vendor_contact_name, vendor_contact_email, phone_description, phone_number, phone_extension, vendor_id, vendor_phone_id FROM vendor_phones  WHERE vendor_phone_id = ?";
				
			this.con.set_non_qry(sql);
			this.con.add_param("@vendor_phone_id", OleDbType.Integer, vendor_phone_id);

			OleDbDataReader dr = null;
				
			try 
			{
			  dr = this.con.execute_reader();
			  // When no row matches, Read returns false, every field keeps its earlier value, and
			  // the method still returns true.
			  if (dr.Read()) 
			  {
				// Fields are read by column position, so these indexes must stay in step with the
				// SELECT column order.
				this.vendor_contact_name = this.con.setReaderString(ref dr, 0);
				this.vendor_contact_email = this.con.setReaderString(ref dr, 1);
				this.phone_description = this.con.setReaderString(ref dr, 2);
				this.phone_number = this.con.setReaderString(ref dr, 3);
				this.phone_extension = this.con.setReaderString(ref dr, 4);
				this.vendor_id = this.con.setReaderInt(ref dr, 5);
				this.vendor_phone_id = this.con.setReaderInt(ref dr, 6);
			  }
			}
			catch (Exception ex) 
			{
				this.con.close_db();
				throw ex;
			}
			finally 
			{
				// dr is still null if execute_reader throws, so it is checked before being closed.
				if (dr != null)
					dr.Close();
			}
			return true;
		}


		public bool deleteRecord(int vendor_phone_id) {

			string sql;

				sql = "DELETE FROM vendor_phones WHERE vendor_phone_id = ?";
				
				this.con.set_non_qry(sql);
				this.con.add_param("@vendor_phone_id", OleDbType.Integer, vendor_phone_id);
			
			try 
			{
				this.con.execute_non_qry();
			}
			catch (Exception ex) 
			{
				this.con.close_db();
				throw ex;
			}
			return true;
		}

	}
}
