using System;
using System.Data;
using System.Data.OleDb;

namespace OLEDBHelper
{
	/// <summary>
	/// Runs one statement on a connection of its own, opened from the connection string given.
	/// Parameters bind in the order they are passed.
	/// </summary>
	public class OleDBHelper
	{
		private static OleDbCommand prepare(string connectionString, CommandType commandType,
			string commandText, OleDbParameter[] commandParameters)
		{
			OleDbConnection con = new OleDbConnection(connectionString);
			con.Open();
			OleDbCommand cmd = new OleDbCommand(commandText, con);
			cmd.CommandType = commandType;
			foreach (OleDbParameter p in commandParameters)
				cmd.Parameters.Add(p);
			return cmd;
		}

		/// <summary>
		/// The connection stays open until the reader returned is closed.
		/// </summary>
		public static OleDbDataReader ExecuteReader(string connectionString, CommandType commandType,
			string commandText, params OleDbParameter[] commandParameters)
		{
			OleDbCommand cmd = prepare(connectionString, commandType, commandText, commandParameters);
			try
			{
				return cmd.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				cmd.Connection.Close();
				throw;
			}
		}

		public static int ExecuteNonQuery(string connectionString, CommandType commandType,
			string commandText, params OleDbParameter[] commandParameters)
		{
			OleDbCommand cmd = prepare(connectionString, commandType, commandText, commandParameters);
			try
			{
				return cmd.ExecuteNonQuery();
			}
			finally
			{
				cmd.Connection.Close();
			}
		}
	}
}
