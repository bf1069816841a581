using System;
using System.IO;
using brabefen;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace brabefen.Tests
{
	/// <summary>
	/// A new database made from the schema, opened as the program's one shared connection.
	/// </summary>
	public static class TestDb
	{
		public static dbconnection Open()
		{
			string file = Path.Combine(Path.GetTempPath(), "kit-test-" + Guid.NewGuid().ToString("N") + ".mdb");
			using (SqliteConnection c = new SqliteConnection("Data Source=" + file + ";Version=3"))
			{
				c.Open();
				using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText("schema.sql"), c))
					cmd.ExecuteNonQuery();
			}
			return Reopen(file);
		}

		public static dbconnection Reopen(string file)
		{
			dbconnection db = new dbconnection(file);
			if (db.get_command() != null)
				db.close_db();
			db.connect();
			ConfigInfo.setDB(file);
			return db;
		}

		/// <summary>
		/// Runs SQL straight on the file, beside the program's connection, and returns the first
		/// column of the first row.
		/// </summary>
		public static object Scalar(string sql)
		{
			using (SqliteConnection c = new SqliteConnection("Data Source=" + ConfigInfo.getDB() + ";Version=3"))
			{
				c.Open();
				using (SqliteCommand cmd = new SqliteCommand(sql, c))
					return cmd.ExecuteScalar();
			}
		}

		public static ProjectInfo Kit(dbconnection db, string reg)
		{
			ProjectInfo p = new ProjectInfo(db);
			p.kit_reg_num = reg;
			p.storePlane();
			return p;
		}
	}
}
