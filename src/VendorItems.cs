/*
 * Maps one row of vendor_items to public fields and loads, stores or deletes it through a shared
 * dbconnection. Each call goes through set_non_qry, then add_param in placeholder order, then an
 * execute call. storeItem updates when vendor_item_id is above zero and inserts otherwise; the
 * UPDATE leaves vendor_id untouched. loadItem and storeItem call close_db before rethrowing a
 * failure, while deleteItem rethrows without calling it.
 */
using System;
using System.Data.OleDb;

namespace brabefen
{
	/// <summary>
	/// Summary description for VendorItems.
	/// </summary>
	public class VendorItems
	{
		dbconnection con = null;
		public int vendor_item_id = -1;

		public int vendor_id = -1;
		public string item_number = "";
		public string item_description = "";
		public string vendor_item_notes = "";

		public VendorItems(dbconnection dbcon)
		{
			con = dbcon;
		}


		public bool loadItem(int vendor_item_id) {

			// The reader indexes below follow this column order: id, vendor, number, description,
			// notes.
			string sql = "SELECT vendor_item_id, vendor_id, item_number, item_description, vendor_item_notes ";
		         sql = sql + " FROM vendor_items WHERE vendor_item_id = ?";

			con.set_non_qry(sql);
			con.add_param("@vendor_item_id", OleDbType.VarChar, vendor_item_id);

			OleDbDataReader dr = null;

			try 
			{
				dr = con.execute_reader();
				// With no matching row, the fields keep their earlier values and true is still
				// returned.
				if (dr.Read())
				{
					this.vendor_item_id =	con.setReaderInt(ref dr, 0);
					this.vendor_id = 		con.setReaderInt(ref dr, 1);
					this.item_number = 		con.setReaderString(ref dr,2);
					this.item_description =	con.setReaderString(ref dr, 3);
					this.vendor_item_notes =	con.setReaderString(ref dr, 4);
				}
				dr.Close();
			} 
			catch (Exception ex) 
			{
				// dr is null here if execute_reader itself threw.
				if (dr != null)
					dr.Close();
				con.close_db();	
				throw ex;
			}

			return true;
		}

		public bool storeItem() {

			string sql;

			// Zero or a negative id, such as the initial -1, takes the INSERT path.
			if (vendor_item_id > 0) 
			{
				sql = "UPDATE vendor_items SET item_number = ?, item_description = ?, vendor_item_notes = ? ";
				sql = sql + " WHERE vendor_item_id = ?";
				
				con.set_non_qry(sql);
				con.add_param("@item_number", OleDbType.VarChar, 50, item_number);
				con.add_param("@item_description", OleDbType.VarChar, 50, item_description);
				con.add_param("@vendor_item_notes", OleDbType.VarChar, 1024, vendor_item_notes);
				con.add_param("@vendor_item_id", OleDbType.Integer, vendor_item_id);
			
			} else {

				sql = "INSERT INTO vendor_items (vendor_id, item_number, item_description, vendor_item_notes) ";
				sql = sql + " VALUES (?,?,?,?)";
				con.set_non_qry(sql);
				// vendor_id comes first here to match the INSERT column list, while in the UPDATE
				// the key comes last.
				con.add_param("@vendor_id", OleDbType.Integer, vendor_id);
				con.add_param("@item_number", OleDbType.VarChar, 50, item_number);
				con.add_param("@item_description", OleDbType.VarChar, 50, item_description);
				con.add_param("@vendor_item_notes", OleDbType.VarChar, 1024, vendor_item_notes);
				
			}

			try 
			{
				con.execute_non_qry();
			}
			catch (Exception ex) 
			{
				con.close_db();
				throw ex;
			}

			// Every path that does not throw returns true.
			return true;
		}

		public bool deleteItem(int vendor_item_id) 
		{
			string sql;

			sql = "DELETE FROM vendor_items WHERE vendor_item_id = ?";
			con.set_non_qry(sql);
			con.add_param("@vendor_item_id", OleDbType.VarChar, vendor_item_id);

			try 
			{
				con.execute_non_qry();
			}
			catch (Exception ex) 
			{
				throw ex;
			}

			return true;
		}
	}
}
