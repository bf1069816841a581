/*
 * Loads, saves and deletes one row of the expenses table and its expense_line_item rows through a
 * shared dbconnection. An expense_id of -1 marks an object not yet stored; storeExpense fills in
 * the real key after inserting, and the line item methods use that key. updateExpenseTotals
 * recomputes the stored totals from the line items and the stored shipping, so it belongs after
 * both the line items and the expense itself have been saved. listExpenses is static and hands the
 * caller an open reader.
 */
using System;
using System.Data.OleDb;

namespace brabefen
{
	public class Expenses
	{
		private dbconnection con;
		/// <summary>
		/// -1 means not yet stored; storeExpense inserts only while this is below 0.
		/// </summary>
		public int expense_id = -1;
		public DateTime expense_date;
		/// <summary>
		/// storeExpense writes values of 0 or below as NULL.
		/// </summary>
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
		/// Returns false when no row matches. The reader is closed in finally when execute_reader
		/// returned one.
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
				if (reader != null)
					reader.Close();
			}

			return(rv);
		}

		/// <summary>
		/// call_mode 0 with no key inserts, and the new key is read back into expense_id. Any other
		/// combination updates the row keyed by expense_id, including call_mode 0 on an expense
		/// that is already stored. plane_number_id is written only on insert.
		/// </summary>
		public bool storeExpense(int call_mode)
		{
			string q;

			if (call_mode == 0 && expense_id < 0)
			{
				q = "INSERT INTO expenses (expense_date, vendor_id, expense_category_id, "+
					" expense_notes, plane_number_id, expense_description,expense_shipping) VALUES (?,?,?,?,?,?,?)";
				con.set_non_qry(q);
				con.add_param("@expense_date",OleDbType.DBDate, expense_date);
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
				// Reads the new key only when the insert branch ran.
				if (call_mode == 0 && expense_id < 0)
				{
					// @@IDENTITY gives the last key generated on this connection, so it must
					// directly follow the insert.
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
		/// Recomputes expense_total_cost as the sum of quantity times cost plus the shipping
		/// already stored in the row, and expense_total_tax as the sum of item_tax. Example: items
		/// 2 × 10.00 and 1 × 5.00 with tax 1.50 and 0.50, plus shipping 4.00, give cost 29.00 and
		/// tax 2.00. With no line items SUM is NULL, which reads as 0, so cost equals the shipping.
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
					total_cost = con.setReaderDouble(ref reader, 0);
					total_tax = con.setReaderDouble(ref reader, 1);
				}
				if (reader.IsClosed == false)
					reader.Close();

				// Shipping comes from the row, not from the expense_shipping field, so a changed
				// shipping value must be stored with storeExpense first.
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
		/// Stores one line item of this expense: inserted when line_item_id is below 0, otherwise
		/// updated. updateExpenseTotals sums them.
		/// </summary>
		public void storeLineItem(int line_item_id, double quantity, string name, double cost, double tax)
		{
			string qry;
			if (line_item_id < 0)
				qry = "INSERT INTO expense_line_item (item_quantity, item_name, item_cost, item_tax, expense_id) VALUES (?,?,?,?,?)";
			else
				qry = "UPDATE expense_line_item SET item_quantity=?, item_name=?, item_cost=?, item_tax=? WHERE exp_line_item_id=?";
			con.set_non_qry(qry);
			con.add_param("@item_quantity",OleDbType.Double, quantity);
			con.add_param("@item_name",OleDbType.VarChar,50, name);
			con.add_param("@item_cost",OleDbType.Double, cost);
			con.add_param("@item_tax",OleDbType.Double, tax);
			// OleDb binds by position, so one parameter serves as the last placeholder of either
			// statement. It holds the owning expense_id for an insert and the line item's own key
			// for an update.
			con.add_param("@id",OleDbType.Integer, line_item_id < 0 ? expense_id : line_item_id);
			// Errors propagate from here after dbconnection.execute_non_qry has already closed the
			// connection.
			con.execute_non_qry();
		}

		/// <summary>
		/// Deletes one line item, or with a line_item_id below 0 every line item of this expense.
		/// </summary>
		public void deleteLineItem(int line_item_id)
		{
			if (line_item_id < 0)
			{
				con.set_non_qry("DELETE FROM expense_line_item WHERE expense_id = ?");
				con.add_param("@expense_id",OleDbType.Integer, expense_id);
			}
			else
			{
				con.set_non_qry("DELETE FROM expense_line_item WHERE exp_line_item_id = ?");
				con.add_param("@exp_line_item_id",OleDbType.Integer, line_item_id);
			}
			con.execute_non_qry();
		}

		/// <summary>
		/// Lists a plane's expenses, newest first: id, date, category, vendor, description,
		/// shipping, total cost and total tax. _exp_filter is appended to the WHERE text as
		/// frmExpFilter builds it, e.g. " and ( [expenses.vendor_id] = 3) "; "" lists them all.
		/// </summary>
		public static OleDbDataReader listExpenses(ref dbconnection dbcon, int plane_number_id, string _exp_filter)
		{
			// The left joins keep expenses whose category or vendor is missing; those name columns
			// come back NULL.
			string qry = "SELECT expenses.expense_id, expenses.expense_date, expense_categories.expense_category_name, " +
				"vendors.vendor_name, expenses.expense_description, expenses.expense_shipping, expenses.expense_total_cost, " +
				"expenses.expense_total_tax FROM (expenses LEFT JOIN expense_categories ON " +
				"expenses.expense_category_id = expense_categories.expense_category_id) LEFT JOIN vendors ON " +
				"expenses.vendor_id = vendors.vendor_id WHERE expenses.plane_number_id = ?" + _exp_filter +
				" ORDER BY expenses.expense_date DESC, expenses.expense_id DESC";
			dbcon.set_non_qry(qry);
			dbcon.add_param("@plane_number_id",OleDbType.Integer, plane_number_id);
			// The caller owns the returned reader and must close it.
			return dbcon.execute_reader();
		}

		/// <summary>
		/// Deletes only the expenses row; deleteLineItem(-1) removes the line items of this
		/// object's expense_id. Errors propagate after execute_non_qry has closed the connection.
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
