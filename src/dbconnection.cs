/*
 * Wraps a single Jet OLE DB connection and a single current command, both held in static fields so
 * every dbconnection instance shares them. Callers run connect once. For each statement they then
 * call set_non_qry, add_param in placeholder order, and one execute method. The helpers at the end
 * read nullable columns and return fallback values. Any execution failure closes the connection
 * and clears the connected flag before rethrowing.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace brabefen
{
	public class dbconnection
	{
		private static string connect_string = "Provider=Microsoft.Jet.OLEDB.4.0;";
		private static OleDbConnection con = null;
		private static OleDbCommand cmd = null;
		private static bool connected = false;
		private static string database_file;

		public dbconnection()
		{
		}

		public dbconnection(string db_file)
		{
			database_file = db_file;
			// Appends the data source to the static connection string, so this constructor sets it
			// for every instance.
			connect_string += "Data Source=" + db_file+";";
		}

		public string getDBFile()
		{
			return database_file;
		}

		public OleDbConnection get_connection()
		{
			return(con);
		}

		public OleDbCommand get_command()
		{
			return(cmd);
		}

		public bool connect()
		{
			// Opens only once; later calls return true without reopening. A failed Open returns
			// false and leaves connected false.
			if (connected == false)
			{
				con = new OleDbConnection(connect_string);
				try
				{
					con.Open();
					connected = true;
				}
				catch 
				{
					return(false);
				}
			}

			return(true);
		}

		public bool set_non_qry(string qry)
		{
			// Replaces the shared command, dropping any parameters added to the previous one.
			cmd = new OleDbCommand(qry,con);
			return(true);
		}

		public bool add_param(string fld_name, OleDbType fld_type,
			int size, object fld_value)
		{
			cmd.Parameters.Add(fld_name,fld_type,size).Value = fld_value;
			return(true);
		}

		public bool add_param(string fld_name, OleDbType fld_type,
			object fld_value)
		{
			cmd.Parameters.Add(fld_name,fld_type).Value = fld_value;
			return(true);
		}

		public bool execute_non_qry()
		{
			try
			{
				cmd.ExecuteNonQuery();
				// Only execute methods clear parameters. execute_reader leaves them in place, but
				// the next set_non_qry discards them anyway.
				cmd.Parameters.Clear();
				return(true);
			}
			catch (Exception e)
			{
				con.Close();
				connected = false;
				cmd.Parameters.Clear();
				throw e;
			}
		}

		public bool execute_transaction()
		{
			try
			{
				// Runs the current command inside a transaction that is committed right after the
				// command succeeds.
				cmd.Transaction = con.BeginTransaction();
				cmd.ExecuteNonQuery();
				cmd.Parameters.Clear();
				cmd.Transaction.Commit();
				return(true);
			}
			catch (Exception e)
			{
				con.Close();
				connected = false;
				throw e;
			}
		}

		public OleDbDataReader execute_reader()
		{
			try
			{
				OleDbDataReader reader = cmd.ExecuteReader();
				return(reader);
			}
			catch (Exception e)
			{
				con.Close();
				connected = false;
				cmd.Parameters.Clear();
				throw e;
			}

		}

		public int getRowID()
		{	
			int rv = -1;

 			string qry = "SELECT @@IDENTITY AS rowid";
			set_non_qry(qry);
			try
			{
				OleDbDataReader reader = execute_reader();
				if (reader.Read())
				{
					rv = setReaderInt(ref reader,0);
				}
				reader.Close();
				return(rv);
			}
			catch (Exception e)
			{
				throw e;
			}
		}
		public bool close_db()
		{
			if (connected == true)
			{
				con.Close();
				connected = false;
			}

			return(true);
		}

		public string setReaderString(ref OleDbDataReader r, int index)
		{
			// NULL becomes an empty string; other values are trimmed.
			string s = "";
			if (!r.IsDBNull(index))
			{
				s = r.GetString(index).Trim();
			}

			return(s);
		}

		public int setReaderInt(ref OleDbDataReader r, int index)
		{
			int i = 0;
			if (!r.IsDBNull(index))
			{
				i = r.GetInt32(index);
			}

			return(i);
		}

		public DateTime setReaderDate(ref OleDbDataReader r, int index)
		{
			// A NULL date yields the current time, not a fixed value.
			DateTime d = DateTime.Now;
			if (!r.IsDBNull(index))
			{
				d = r.GetDateTime(index);
			}

			return(d);
		}

		public double setReaderDouble(ref OleDbDataReader r, int index)
		{
			double d = 0;
			if (!r.IsDBNull(index))
			{
				d = r.GetDouble(index);
			}

			return(d);
		}
	}//End of Class
}
