// Stand-in for the Jet OLE DB provider. Mono's own System.Data.OleDb throws NotImplementedException
// and there is no Jet engine off Windows, so these are the System.Data.OleDb types the program uses,
// with only the members it calls, compiled into the program in place of the framework's (CS0436).
// They hand the SQL, turned from Jet's dialect by JetSql, on to SQLite through Mono.Data.Sqlite.
// The database file keeps its .mdb name; it is a SQLite file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType { Binary, Boolean, Date, DBDate, Double, Integer, VarChar }

	public class OleDbException : DbException
	{
		public OleDbException(string message, Exception inner) : base(message, inner) {}
	}

	public class OleDbConnection
	{
		private string dataSource = "";
		internal SqliteConnection sqlite;

		public OleDbConnection(string connectionString)
		{
			// A connection string holding Data Source twice uses the last one.
			foreach (string part in connectionString.Split(';'))
			{
				int eq = part.IndexOf('=');
				if (eq > 0 && part.Substring(0, eq).Trim().ToLower() == "data source")
					dataSource = part.Substring(eq + 1).Trim();
			}
		}

		public void Open()
		{
			string path = Path.DirectorySeparatorChar == '/' ? dataSource.Replace('\\', '/') : dataSource;
			// As with Jet, a database file that does not exist fails to open.
			if (!File.Exists(path))
				throw new OleDbException("Could not find file '" + dataSource + "'.", null);
			sqlite = new SqliteConnection("Data Source=" + path + ";Version=3");
			sqlite.Open();
		}

		public void Close()
		{
			if (sqlite != null)
				sqlite.Close();
			sqlite = null;
		}

		public OleDbTransaction BeginTransaction()
		{
			return new OleDbTransaction(sqlite.BeginTransaction());
		}
	}

	public class OleDbTransaction
	{
		internal SqliteTransaction sqlite;
		internal OleDbTransaction(SqliteTransaction t) { sqlite = t; }
		public void Commit() { sqlite.Commit(); }
	}

	public class OleDbParameter
	{
		public string ParameterName;
		public object Value;
		public OleDbType OleDbType;
		public int Size;
		public DbType DbType;
	}

	public class OleDbParameterCollection
	{
		private List<OleDbParameter> items = new List<OleDbParameter>();
		public int Count { get { return items.Count; } }
		public OleDbParameter this[int index] { get { return items[index]; } }

		public OleDbParameter Add(OleDbParameter p) { items.Add(p); return p; }
		public OleDbParameter Add(string name, OleDbType type) { return Add(name, type, 0); }
		public OleDbParameter Add(string name, OleDbType type, int size)
		{
			OleDbParameter p = new OleDbParameter();
			p.ParameterName = name;
			p.OleDbType = type;
			p.Size = size;
			return Add(p);
		}
		public void Clear() { items.Clear(); }
	}

	public class OleDbCommand
	{
		public string CommandText;
		public CommandType CommandType = CommandType.Text;
		public OleDbConnection Connection;
		public OleDbTransaction Transaction;
		private OleDbParameterCollection parameters = new OleDbParameterCollection();
		public OleDbParameterCollection Parameters { get { return parameters; } }

		public OleDbCommand() {}
		public OleDbCommand(string text, OleDbConnection con)
		{
			CommandText = text;
			Connection = con;
		}

		private SqliteCommand build()
		{
			if (Connection == null || Connection.sqlite == null)
				throw new InvalidOperationException("The command needs an open and available Connection.");
			int markers;
			// Only each parameter's Value reaches SQLite; OleDbType, Size, DbType and the
			// command's CommandType are ignored here, unlike the framework's provider, which binds
			// and runs by them.
			SqliteCommand c = new SqliteCommand(JetSql.Translate(CommandText, out markers), Connection.sqlite);
			if (Transaction != null)
				c.Transaction = Transaction.sqlite;
			if (markers > parameters.Count)
				throw new OleDbException("No value given for one or more required parameters.", null);
			// Parameters bind by position, whatever their names.
			for (int i = 0; i < markers; i++)
				c.Parameters.Add(new SqliteParameter("@p" + (i + 1), JetSql.ToSqlite(parameters[i].Value)));
			return c;
		}

		public int ExecuteNonQuery()
		{
			try
			{
				using (SqliteCommand c = build())
					return c.ExecuteNonQuery();
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
		}

		public OleDbDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		/// <summary>
		/// The rows are read whole before returning, so an open reader holds no lock on the file.
		/// </summary>
		public OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			try
			{
				using (SqliteCommand c = build())
				using (SqliteDataReader r = c.ExecuteReader())
				{
					OleDbDataReader reader = new OleDbDataReader(r);
					if (behavior == CommandBehavior.CloseConnection)
						reader.owner = Connection;
					return reader;
				}
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
		}
	}

	public class OleDbDataReader
	{
		private string[] names;
		private List<object[]> rows = new List<object[]>();
		private int pos = -1;
		private bool closed;
		internal OleDbConnection owner;

		internal OleDbDataReader(SqliteDataReader r)
		{
			names = new string[r.FieldCount];
			for (int i = 0; i < names.Length; i++)
				names[i] = r.GetName(i);
			while (r.Read())
			{
				object[] row = new object[names.Length];
				r.GetValues(row);
				rows.Add(row);
			}
		}

		/// <summary>
		/// Read does not check whether Close was called, unlike the framework's reader, which
		/// throws InvalidOperationException once closed.
		/// </summary>
		public bool Read() { return ++pos < rows.Count; }
		public bool IsClosed { get { return closed; } }
		/// <summary>
		/// Fixed at -1 even after INSERT, UPDATE or DELETE, where the framework's reader gives the
		/// number of rows changed.
		/// </summary>
		public int RecordsAffected { get { return -1; } }
		public int FieldCount { get { return names.Length; } }
		public string GetName(int i) { return names[i]; }
		public object GetValue(int i) { object v = rows[pos][i]; return v ?? DBNull.Value; }
		public object this[int i] { get { return GetValue(i); } }
		public object this[string name] { get { return GetValue(GetOrdinal(name)); } }

		public int GetOrdinal(string name)
		{
			for (int i = 0; i < names.Length; i++)
				if (string.Compare(names[i], name, true, CultureInfo.InvariantCulture) == 0)
					return i;
			throw new IndexOutOfRangeException(name);
		}

		public bool IsDBNull(int i) { return GetValue(i) == DBNull.Value; }
		public string GetString(int i) { return Convert.ToString(GetValue(i)); }
		public int GetInt32(int i) { return Convert.ToInt32(GetValue(i)); }
		public double GetDouble(int i) { return Convert.ToDouble(GetValue(i)); }

		public DateTime GetDateTime(int i)
		{
			object v = GetValue(i);
			return v is DateTime ? (DateTime)v : DateTime.Parse(Convert.ToString(v), CultureInfo.InvariantCulture);
		}

		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferOffset, int length)
		{
			byte[] data = (byte[])GetValue(i);
			if (buffer == null)
				return data.Length;
			int n = (int)Math.Min(length, data.Length - fieldOffset);
			Array.Copy(data, fieldOffset, buffer, bufferOffset, n);
			return n;
		}

		public void Close()
		{
			closed = true;
			if (owner != null)
				owner.Close();
		}
	}

	public class OleDbDataAdapter
	{
		private OleDbCommand command;
		public DataTableMappingCollection TableMappings = new DataTableMappingCollection();

		public OleDbDataAdapter(string sql, OleDbConnection con)
		{
			command = new OleDbCommand(sql, con);
		}

		public int Fill(DataSet ds, string tableName)
		{
			DataTable t = ds.Tables.Contains(tableName) ? ds.Tables[tableName] : ds.Tables.Add(tableName);
			return Fill(t);
		}

		public int Fill(DataTable table)
		{
			OleDbDataReader r = command.ExecuteReader();
			int n = 0;
			// Every added column is typed object and TableMappings is never consulted, unlike the
			// framework's adapter, which types columns from the result's schema and maps names
			// through TableMappings.
			for (int i = 0; i < r.FieldCount; i++)
				if (!table.Columns.Contains(r.GetName(i)))
					table.Columns.Add(r.GetName(i), typeof(object));
			while (r.Read())
			{
				DataRow row = table.NewRow();
				for (int i = 0; i < r.FieldCount; i++)
					row[r.GetName(i)] = r.GetValue(i);
				table.Rows.Add(row);
				n++;
			}
			r.Close();
			return n;
		}
	}
}
