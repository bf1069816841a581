/*
 * Reads upcoming reminders joined to their projects, either as a count or as a list of
 * DisplayReminder objects holding the project's kit_reg_num, date and note.
 */
using System;
using System.Data.OleDb;
using System.Collections;

namespace brabefen
{
	public class DisplayReminder
	{
		public string kit_reg_num;
		public DateTime reminder_date;
		public string reminder_note;

		public DisplayReminder()
		{
		}

		// Check to see how many reminders in the next 5 days
		public static int countReminders()
		{
			int rv = 0;

			// The parameterless constructor adds no connection string. Because dbconnection's
			// connection is static, this works only after another instance has connected.
			dbconnection dbcon = new dbconnection();

			// Jet evaluates the window, which covers reminders strictly after now and before now
			// plus 5 days. The inner join excludes reminders whose plane_number_id has no projects
			// row.
			string qry = "SELECT COUNT(*) AS n FROM reminders INNER JOIN projects ON (reminders.plane_number_id = projects.plane_number_id) "+
				" WHERE reminders.reminder_date<dateAdd('d',5,now()) AND reminders.reminder_date > NOW()";
			dbcon.set_non_qry(qry);

			OleDbDataReader reader = null;

			try
			{
				reader = dbcon.execute_reader();
				if (reader.Read())
				{
					rv = dbcon.setReaderInt(ref reader, 0);
				}
				if (reader.IsClosed == false)
					reader.Close();
				
				return rv;
			}
			catch (Exception e)
			{
				dbcon.close_db();
				throw e;
			}
		}

		// Return an array list of all reminders for next 5 days
		public static ArrayList checkReminder()
		{
			dbconnection dbcon = new dbconnection();

			string qry = "SELECT projects.kit_reg_num, reminders.reminder_date, reminders.reminder_note " + 
				" FROM reminders INNER JOIN projects ON (reminders.plane_number_id = projects.plane_number_id) "+
				" WHERE reminders.reminder_date<dateAdd('d',5,now()) "+
				" AND reminders.reminder_date > NOW()";
			dbcon.set_non_qry(qry);

			OleDbDataReader reader = null;

			try
			{
				ArrayList arrRem = new ArrayList();
				reader = dbcon.execute_reader();
				// Rows come back in no specified order, since the query has no ORDER BY.
				while (reader.Read())
				{
					DisplayReminder rem = new DisplayReminder();
					rem.kit_reg_num = dbcon.setReaderString(ref reader, 0);
					rem.reminder_date = dbcon.setReaderDate(ref reader, 1);
					rem.reminder_note = dbcon.setReaderString(ref reader, 2);
					arrRem.Add(rem);
				}
				reader.Close();
				return arrRem;
			}
			catch (Exception e)
			{
				dbcon.close_db();
				throw e;
			}
		}
	}
}
