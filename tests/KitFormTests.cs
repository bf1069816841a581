/*
 * Drives the kit form through reflection: grid and click reach its private grids and button
 * handlers, and removeFirstAndSave drops a grid's first row and presses the matching Save. The
 * test seeds two records for each area and shows the form so its grids fill. It then checks that
 * each Save deleted exactly the removed record from the database.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace brabefen.Tests
{
	public class KitFormTests
	{
		private const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;

		private static DataGridView grid(frmKitInfo f, string name)
		{
			return (DataGridView)typeof(frmKitInfo).GetField(name, flags).GetValue(f);
		}

		private static void click(frmKitInfo f, string handler)
		{
			typeof(frmKitInfo).GetMethod(handler, flags).Invoke(f, new object[] { null, EventArgs.Empty });
		}

		/// <summary>
		/// Removes the grid's first row as the user's Delete does (Mono's grid raises no
		/// UserDeletingRow), presses the area's Save and returns the rows the grid holds after.
		/// </summary>
		private static int removeFirstAndSave(frmKitInfo f, string name, string save)
		{
			// The three rows are the two seeded records plus the grid's extra row, which the
			// return value leaves out.
			DataGridView g = grid(f, name);
			Assert.True(g.Rows.Count == 3, name + " holds " + g.Rows.Count);
			g.Rows.RemoveAt(0);
			click(f, save);
			return g.Rows.Count - 1;
		}

		[Fact]
		public void SaveDeletesTheRecordsWhoseRowsWereRemoved()
		{
			dbconnection db = TestDb.Open();
			int kit = TestDb.Kit(db, "N1").plane_number_id;
			// Oil has the later date and comes first in the maintenance grid, so it is the row
			// removed. The reminders go the other way: the earlier Annual comes first and is
			// removed.
			TestDb.Scalar("INSERT INTO maintenance (plane_number_id, maintenance_date, maintenance_description) VALUES " +
				"(" + kit + ", '2026-12-01 00:00:00', 'Oil'), (" + kit + ", '2026-11-01 00:00:00', 'Tires')");
			TestDb.Scalar("INSERT INTO reminders (plane_number_id, reminder_date, reminder_note) VALUES " +
				"(" + kit + ", '2026-12-01 00:00:00', 'Annual'), (" + kit + ", '2026-12-02 00:00:00', 'Transponder')");
			TestDb.Scalar("INSERT INTO test_flights (plane_number_id, flight_number, flight_date) VALUES (" + kit + ", 1, '2026-12-01 00:00:00')");
			// On a new database the flight above gets id 1, so both readings belong to it, and
			// removing the first leaves id 2.
			TestDb.Scalar("INSERT INTO flight_data (test_flight_id, altitude) VALUES (1, 3000), (1, 5000)");
			Expenses e = new Expenses(db);
			e.plane_number_id = kit;
			e.expense_date = DateTime.Today;
			e.storeExpense(0);
			e.storeLineItem(-1, 1, "Rivets", 10, 0);
			e.storeLineItem(-1, 1, "Primer", 5, 0);

			frmKitInfo f = new frmKitInfo();
			// Showing the form fills its grids, and the finally block closes it even when an
			// assertion fails.
			f.Show();
			try
			{
				// Selecting the first expense and the first flight makes the line item and reading
				// grids hold their rows, which the three-row check relies on.
				grid(f, "dgExpenses").CurrentCell = grid(f, "dgExpenses").Rows[0].Cells[1];
				grid(f, "dgFlights").CurrentCell = grid(f, "dgFlights").Rows[0].Cells[1];
				Assert.Equal(1, removeFirstAndSave(f, "dgMaint", "btnSaveMaint_Click"));
				Assert.Equal(1, removeFirstAndSave(f, "dgReadings", "btnSaveReadings_Click"));
				Assert.Equal(1, removeFirstAndSave(f, "dgReminders", "btnSaveReminders_Click"));
				Assert.Equal(1, removeFirstAndSave(f, "dgLineItems", "btnSaveExpense_Click"));
			}
			finally
			{
				f.Close();
			}
			Assert.Equal("Tires", TestDb.Scalar("SELECT group_concat(maintenance_description) FROM maintenance"));
			Assert.Equal("2", TestDb.Scalar("SELECT group_concat(flight_data_id) FROM flight_data"));
			Assert.Equal("Transponder", TestDb.Scalar("SELECT group_concat(reminder_note) FROM reminders"));
			Assert.Equal("Primer", TestDb.Scalar("SELECT group_concat(item_name) FROM expense_line_item"));
			// Saving the expense after the 10 line is removed recounts the total to the 5 that
			// remains.
			Assert.Equal(5.0, TestDb.Scalar("SELECT expense_total_cost FROM expenses"));
		}
	}
}
