using System;
using System.Data.OleDb;

namespace brabefen
{
	/// <summary>
	/// Holds one row of expenses. expense_id and vendor_id start at -1 to mean "not yet stored" and
	/// "no vendor".
	/// </summary>
	public class Expenses
	{
		private dbconnection con;
		public int expense_id = -1;
		public DateTime expense_date;
		public int vendor_id = -1;
		public int expense_category_id = -1;
		public string expense_notes;
		public string expense_description;
		public double expense_shipping;
		public int plane_number_id;
	
		public Expenses(dbconnection dbcon)
		{
			con = dbcon;
		}

		/// <summary>
		/// Returns false when no row matches. The reader is closed in finally, which assumes
		/// execute_reader returned one.
		/// </summary>
		public bool loadExpense(int exp_id)
		{
			bool rv = true;

			string qry = "SELECT expense_id, expense_date, vendor_id, expense_category_id, "+
				" expense_notes, plane_number_id, expense_description,expense_shipping FROM expenses WHERE expense_id = ?";
			con.set_non_qry(qry);
			con.add_param("@expense_id",OleDbType.Integer,exp_id);

			OleDbDataReader reader = null;
			try
			{
				reader = con.execute_reader();
				if (reader.Read())
				{
					expense_id = con.setReaderInt(ref reader, 0);
					expense_date = con.setReaderDate(ref reader, 1);
					vendor_id = con.setReaderInt(ref reader, 2);
					expense_category_id = con.setReaderInt(ref reader, 3);
					expense_notes = con.setReaderString(ref reader, 4);
					plane_number_id = con.setReaderInt(ref reader, 5);
					expense_description = con.setReaderString(ref reader,6);
					expense_shipping = con.setReaderDouble(ref reader,7);
					rv = true;
				}
				else
					rv = false;
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				reader.Close();
			}

			return(rv);
		}

		public bool storeExpense(int call_mode)
		{
			string q;

			// Inserts only when call_mode is 0 and the object has no id yet; every other case
			// updates by expense_id, so an existing expense is never duplicated.
			if (call_mode == 0 && expense_id < 0)
			{
				q = "INSERT INTO expenses (expense_date, vendor_id, expense_category_id, "+
					" expense_notes, plane_number_id, expense_description,expense_shipping) VALUES (?,?,?,?,?,?,?)";
				con.set_non_qry(q);
				con.add_param("@expense_date",OleDbType.DBDate, expense_date);
				// A vendor_id of 0 or below is stored as NULL so an expense can have no vendor.
				if (vendor_id > 0)
					con.add_param("@vendor_id",OleDbType.Integer, vendor_id);
				else
					con.add_param("@vendor_id",OleDbType.Integer, System.DBNull.Value);
				con.add_param("@expense_category_id",OleDbType.Integer, expense_category_id);
				con.add_param("@expense_notes",OleDbType.VarChar,1024, expense_notes);
				con.add_param("@plane_number_id",OleDbType.Integer, plane_number_id);
				con.add_param("@expense_description",OleDbType.VarChar,30, expense_description);
				con.add_param("@expense_shipping",OleDbType.Double, expense_shipping);
			}
			else
			{
				// plane_number_id is not in the update, so an expense cannot move to another plane
				// here.
				q = "UPDATE expenses SET expense_date=?, vendor_id=?, expense_category_id=?,"+
					"expense_notes=?,expense_description=?,expense_shipping=? WHERE expense_id=?";
				con.set_non_qry(q);
				con.add_param("@expense_date",OleDbType.DBDate, expense_date);
				if (vendor_id > 0)
					con.add_param("@vendor_id",OleDbType.Integer, vendor_id);
				else
					con.add_param("@vendor_id",OleDbType.Integer, System.DBNull.Value);
				con.add_param("@expense_category_id",OleDbType.Integer, expense_category_id);
				con.add_param("@expense_notes",OleDbType.VarChar,1024, expense_notes);
				con.add_param("@expense_description",OleDbType.VarChar,30, expense_description);
				con.add_param("@expense_shipping",OleDbType.Double, expense_shipping);

				con.add_param("@expense_id",OleDbType.Integer, expense_id);
			}
			try
			{
				bool rv = con.execute_non_qry();
				// Reads the new key only in mode 0. If mode 0 ran the update branch because
				// expense_id was already set, this overwrites expense_id with the connection's
				// last identity value.
				if (call_mode == 0)
				{
					q = "SELECT @@IDENTITY as eid";
					con.set_non_qry(q);
					OleDbDataReader reader = con.execute_reader();
					if (reader.Read())
					{
						expense_id = con.setReaderInt(ref reader, 0);
					}

					if (reader.IsClosed == false)
						reader.Close();
				}

				return(rv);
			}
			catch (Exception e)
			{
				con.close_db();
				throw e;
			}
		}

		/// <summary>
		/// Recomputes stored totals from the line items: cost is the sum of quantity times cost
		/// plus the expense's shipping, tax is the sum of item tax. Example: items 2×10.00 and
		/// 1×5.00 with shipping 3.00 give expense_total_cost 28.00.
		/// </summary>
		public void updateExpenseTotals()
		{
			//first calculate the expense totals
			string qry = "SELECT sum(item_quantity*item_cost)AS tcost, sum(item_tax) AS ttax "+
				"FROM expense_line_item WHERE expense_id = ?";
			
			con.set_non_qry(qry);
			con.add_param("@expense_id",OleDbType.Integer,expense_id);
			OleDbDataReader reader = null;
			try
			{
				double total_cost = 0;
				double total_tax = 0;

   				reader = con.execute_reader();
				if (reader.Read())
				{
					// An expense with no line items sums to NULL, read as 0, so its total becomes
					// just the shipping.
					total_cost = con.setReaderDouble(ref reader, 0);
					total_tax = con.setReaderDouble(ref reader, 1);
				}
				if (reader.IsClosed == false)
					reader.Close();

				qry = "UPDATE expenses SET expense_total_cost = ? + expenses.expense_shipping, expense_total_tax = ? WHERE expense_id=?";
				con.set_non_qry(qry);
				con.add_param("@expense_total_cost",OleDbType.Double, total_cost);
				con.add_param("@expense_total_tax",OleDbType.Double, total_tax);
				con.add_param("@expense_id",OleDbType.Integer,expense_id);
				
				con.execute_non_qry();
			}
			catch (Exception e)
			{
				con.close_db();
				throw e;
			}

		}

		/// <summary>
		/// Deletes only the expenses row; nothing here removes its expense_line_item rows.
		/// </summary>
		public bool deleteExpense(int exp_id)
		{
			string qry = "DELETE FROM expenses WHERE expense_id = ?";
			con.set_non_qry(qry);
			con.add_param("@expense_id",OleDbType.Integer,exp_id);

			bool rv = con.execute_non_qry();
			return(rv);
		}
	}
}
