using System;
using System.Data.OleDb;

namespace brabefen
{
	/// <summary>
	/// Static helpers for converting form text and for looking up names by id. The constructor does
	/// nothing.
	/// </summary>
	public class MiscUtils
	{
		public MiscUtils()
		{

		}

		/// <summary>
		/// Converts a string to a double.
		/// </summary>
		/// <param name="str">Value to convert.</param>
		/// <returns>Double value.</returns>
		public static double StringToDouble(string str)
		{		
		
			double double_val = 0;
			// Empty input gives 0 instead of a FormatException. Other text is parsed with the
			// current culture and throws if it is not a number.
			if (str != string.Empty && str != "")
			{
				double_val = Convert.ToDouble(str);
			}
			return double_val;
		}

		
		/// <summary>
		/// Converts a string value to integer.
		/// </summary>
		/// <param name="str">String value to convert.</param>
		/// <returns>The converted integer.</returns>
		public static int StringToInt(string str)
		{
		
			int int_val = 0;
			// Same rule as StringToDouble: empty gives 0, and non-integer or out-of-range text
			// throws.
			if (str != string.Empty && str != "")
			{
				int_val = Convert.ToInt32(str);
			}
			return int_val;
		}

		/// <summary>
		/// Converts a string to Date.
		/// </summary>
		/// <param name="str">String date to convert.</param>
		/// <returns>Converted date.</returns>
		public static DateTime StringToDate(string str)
		{
			DateTime dt;
			// Empty input yields the current time rather than a fixed value, so two calls return
			// different results.
			if (str != string.Empty && str != "")
			{
				dt = DateTime.Parse(str);
			}
			else
			{
				return DateTime.Now;
			}		
			return dt;
		}

		/// <summary>
		/// Converts a DateTime object into a string that will work with mysqldb.
		/// </summary>
		/// <param name="dt">DateTime object to be converted.</param>
		/// <returns>Mysql String.</returns>
		public static string DateToMysqlDate(DateTime dt)
		{
			int year = dt.Year;
			// Years below 100 are taken as 2000-based, so year 5 becomes 2005. Month and day are
			// written without leading zeros, so month 3 gives "3".
			year += (year < 100) ? 2000 : 0;
			int month = dt.Month;
			int day = dt.Day;
			
			string mysqlDate = year.ToString() + "-" + month.ToString() + "-" + day.ToString();
			return mysqlDate;
		}

		/// <summary>
		/// Determines whether the string passed is float value or not.
		/// </summary>
		/// <param name="str">string to check.</param>
		/// <returns>If the string is an float value.</returns>
		public static bool isFloat(string str)
		{
			// Any conversion failure, including overflow, is reported as false rather than thrown.
			try
			{
				Convert.ToDouble(str);
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Determines whether the string passed is int value or not.
		/// </summary>
		/// <param name="str">string to check.</param>
		/// <returns>If the string is an int value.</returns>
		public static bool isInt(string str)
		{
			try
			{
				Convert.ToInt32(str);
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Determines whether the string passed is a valid date value or not.
		/// </summary>
		/// <param name="str">string to check.</param>
		/// <returns>If the string is an valid date.</returns>
		public static bool isDate(string str)
		{
			try
			{
				DateTime.Parse(str);
			}

			catch
			{
				return false;
			}

			return true;
		}

		public static string autoUpdate(bool auto)
		{
			if (!auto)
			{
				return "No";
			}
			else
			{
				return "Yes";
			}
		}


		public static string getExpenseCatName(ref dbconnection c, int exp_cat_id)
		{
			
			// OleDb binds parameters by position, so the name passed to add_param is not what ties
			// it to the ? marker.
			string query = "SELECT expense_category_name FROM expense_categories WHERE expense_category_id = ?";

			c.set_non_qry(query);
			c.add_param("@expense_category_id", OleDbType.Integer, exp_cat_id);

			// The connection is closed only on failure. On success it stays open for the caller.
			try
			{
				OleDbDataReader reader = c.execute_reader();

				if (reader.Read())
				{
					string str_name = c.setReaderString(ref reader, 0);
					reader.Close();
					return str_name;
				}

				if (!reader.IsClosed)
				{
					reader.Close();
				}
			}
			catch (Exception exc)
			{
				c.close_db();
				throw exc;
			}

			// Reached when no row matches the id, so callers get an empty name, not an exception.
			return string.Empty;
		}

		/// <summary>
		/// Same pattern as getExpenseCatName: an empty string when no partner matches, and on
		/// failure the connection is closed and the exception rethrown.
		/// </summary>
		public static string getPartnerName(ref dbconnection c, int partner_id)
		{
			
			string query = "SELECT partner_name FROM partners WHERE partner_id = ?";

			c.set_non_qry(query);
			c.add_param("@partner_id", OleDbType.Integer, partner_id);

			try
			{
				OleDbDataReader reader = c.execute_reader();

				if (reader.Read())
				{
					string str_name = c.setReaderString(ref reader, 0);
					reader.Close();
					return str_name;
				}

				if (!reader.IsClosed)
				{
					reader.Close();
				}
			}
			catch (Exception exc)
			{
				c.close_db();
				throw exc;
			}

			return string.Empty;
		}
	}
}
