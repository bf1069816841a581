/*
 * Reads, inserts or updates one reminders row for a plane through a shared dbconnection, with
 * reminder_id telling a new reminder (-1) from a stored one.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace brabefen
{
	/// <summary>
	/// Summary description for Reminder.
	/// </summary>
	public class Reminder
	{
		private dbconnection dbcon;
		/// <summary>
		/// While this is negative, store() inserts a new row; otherwise it updates the row with
		/// this id.
		/// </summary>
		public int reminder_id = -1;
		public DateTime reminder_date;
		public string reminder_note ; // varchar 1024
		private int plane_number_id;

		public Reminder(dbconnection con, int plane_id)
		{
			dbcon = con;
			plane_number_id = plane_id;
		}

		public bool load(int rem_id)
		{
			string s = "SELECT reminder_id, reminder_date, reminder_note FROM reminders " +
				"WHERE reminder_id = ?";
			OleDbDataReader dr = null;

			dbcon.set_non_qry(s);
			dbcon.add_param("@reminder_id", OleDbType.Integer, rem_id);
			try
			{
				dr = dbcon.execute_reader();
				if(dr.Read())
				{
					reminder_id = dbcon.setReaderInt(ref dr, 0);
					reminder_date = dbcon.setReaderDate(ref dr, 1);
					reminder_note = dbcon.setReaderString(ref dr, 2);
				}
				if(!dr.IsClosed)
					dr.Close();

				// True is returned even when no row matched; the fields then keep their previous
				// values, so a new object's reminder_id stays -1.
				return true;
			}
			catch(Exception e)
			{
				if(dr != null && !dr.IsClosed)
					dr.Close();
				dbcon.close_db();
				throw e;
			}
		}

		public bool store()
		{
			string s = "";
			if(reminder_id < 0)
			{
				s = "INSERT INTO reminders (reminder_date, reminder_note, plane_number_id) " +
					"VALUES (?,?,?)";
				dbcon.set_non_qry(s);
				dbcon.add_param("@reminder_date", OleDbType.Date, reminder_date);
				dbcon.add_param("@reminder_note", OleDbType.VarChar, 1024, reminder_note);
				// plane_number_id is written only on insert; an update leaves the reminder's plane
				// link as it was stored.
				dbcon.add_param("@plane_number_id", OleDbType.Integer, plane_number_id);
			}
			else
			{
				s = "UPDATE reminders SET reminder_date = ?, reminder_note=? " +
					"WHERE reminder_id=?";
				dbcon.set_non_qry(s);
				dbcon.add_param("@reminder_date", OleDbType.Date, reminder_date);
				dbcon.add_param("@reminder_note", OleDbType.VarChar, 1024, reminder_note);
				dbcon.add_param("@reminder_id", OleDbType.Integer, reminder_id);
			}
			try
			{
				dbcon.execute_non_qry();
			}
			catch(Exception e)
			{
				dbcon.close_db();
				throw e;
			}

			return true;
		}

		public static bool delete(int rem_id)
		{
			string s = "DELETE FROM reminders WHERE reminder_id = ?";
			// Being static, it opens its own dbconnection instead of using an instance's.
			dbconnection dbcon = new dbconnection();
			dbcon.set_non_qry(s);
			dbcon.add_param("@reminder_id", OleDbType.Integer, rem_id);
			try
			{
				dbcon.execute_non_qry();
				return true;
			}
			catch(Exception e)
			{
				dbcon.close_db();
				throw e;
			}
		}
	}
}
