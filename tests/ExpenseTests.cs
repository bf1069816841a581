/*
 * Checks expense storage against a new database for each test. The expense helper stores a record
 * with a chosen kit, date, category, vendor and shipping, and listed reads back the ids that
 * listExpenses returns for a filter clause. The tests cover totals from line items plus shipping,
 * vendor ids that end up as NULL, the clause the filter dialog builds, and deleting an expense
 * together with its line items.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace brabefen.Tests
{
	public class ExpenseTests
	{
		/// <summary>
		/// Stores through storeExpense(0), which fills expense_id, so callers can add line items or
		/// compare ids right away.
		/// </summary>
		private static Expenses expense(dbconnection db, ProjectInfo kit, DateTime date, int category, int vendor, double shipping)
		{
			Expenses e = new Expenses(db);
			e.plane_number_id = kit.plane_number_id;
			e.expense_date = date;
			e.expense_category_id = category;
			e.vendor_id = vendor;
			e.expense_description = "Parts";
			e.expense_notes = "";
			e.expense_shipping = shipping;
			e.storeExpense(0);
			return e;
		}

		/// <summary>
		/// Takes column 0 of every row in the order listExpenses returns them, then closes the
		/// reader.
		/// </summary>
		private static List<int> listed(dbconnection db, ProjectInfo kit, string filter)
		{
			List<int> ids = new List<int>();
			var r = Expenses.listExpenses(ref db, kit.plane_number_id, filter);
			while (r.Read())
				ids.Add(r.GetInt32(0));
			r.Close();
			return ids;
		}

		[Fact]
		public void LineItemsAndShippingGiveTheTotals()
		{
			dbconnection db = TestDb.Open();
			ProjectInfo kit = TestDb.Kit(db, "N1");
			Expenses e = expense(db, kit, new DateTime(2026, 12, 1), 1, -1, 3);
			Assert.True(e.expense_id > 0);
			// The total is 2 × 10 + 1 × 5 = 25, plus shipping 3, which gives 28. Tax is added once
			// per line, 1.5 + 0.25 = 1.75, and is not multiplied by quantity.
			e.storeLineItem(-1, 2, "AN470 rivets", 10, 1.5);
			e.storeLineItem(-1, 1, "Primer", 5, 0.25);
			e.updateExpenseTotals();
			Assert.Equal(28.0, TestDb.Scalar("SELECT expense_total_cost FROM expenses"));
			Assert.Equal(1.75, TestDb.Scalar("SELECT expense_total_tax FROM expenses"));

			// The smallest line-item id is the rivets line, and passing it to storeLineItem
			// updates that line to quantity 3. On a new database the two inserts are numbered one
			// after the other, so first + 1 is the primer line.
			int first = Convert.ToInt32(TestDb.Scalar("SELECT MIN(exp_line_item_id) FROM expense_line_item"));
			e.storeLineItem(first, 3, "AN470 rivets", 10, 1.5);
			e.deleteLineItem(first + 1);
			e.updateExpenseTotals();
			// With the primer line gone, the recount gives 3 × 10 + shipping 3 = 33.
			Assert.Equal(33.0, TestDb.Scalar("SELECT expense_total_cost FROM expenses"));

			// A second instance loads the stored row, so shipping and date are read from the
			// database and not from memory.
			Expenses loaded = new Expenses(db);
			Assert.True(loaded.loadExpense(e.expense_id));
			Assert.Equal(3.0, loaded.expense_shipping);
			Assert.Equal(new DateTime(2026, 12, 1), loaded.expense_date);
		}

		[Fact]
		public void NoVendorIsStoredAsNullAndModeZeroReadsBackTheNewId()
		{
			dbconnection db = TestDb.Open();
			ProjectInfo kit = TestDb.Kit(db, "N1");
			// A vendor of -1 and a vendor of 0 both end up as NULL in the table, and the two
			// inserts get consecutive ids.
			Expenses a = expense(db, kit, DateTime.Today, 1, -1, 0);
			Expenses b = expense(db, kit, DateTime.Today, 1, 0, 0);
			Assert.Equal(a.expense_id + 1, b.expense_id);
			// stored again in mode 0, the expense keeps its own id
			int first = a.expense_id;
			a.storeExpense(0);
			Assert.Equal(first, a.expense_id);
			// Both expenses are counted here, so storing a again in mode 0 added no row.
			Assert.Equal(2L, TestDb.Scalar("SELECT COUNT(*) FROM expenses WHERE vendor_id IS NULL"));
			Expenses loaded = new Expenses(db);
			loaded.loadExpense(b.expense_id);
			// A NULL vendor is read back as 0.
			Assert.Equal(0, loaded.vendor_id);
			b.vendor_id = 7;
			// Mode 1 writes the change to the existing row.
			b.storeExpense(1);
			Assert.Equal(7L, TestDb.Scalar("SELECT vendor_id FROM expenses WHERE expense_id = " + b.expense_id));
		}

		/// <summary>
		/// Fills the filter dialog's fields and presses its OK button, returning the clause it builds.
		/// </summary>
		private static string filterClause(string from, string to, string category, string vendor)
		{
			// The dialog's text boxes, combo boxes and OK handler are private, so they are reached
			// by reflection.
			frmExpFilter f = new frmExpFilter();
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
			((TextBox)typeof(frmExpFilter).GetField("txtDate", flags).GetValue(f)).Text = from;
			((TextBox)typeof(frmExpFilter).GetField("txtEndDate", flags).GetValue(f)).Text = to;
			// Each pair names a combo box and the value to select. A null value leaves that box
			// with nothing selected, and the built clause then ignores that field.
			foreach (string[] pick in new string[][] { new string[] { "cboExpCat", category }, new string[] { "cboVendorID", vendor } })
			{
				if (pick[1] == null)
					continue;
				ComboBox cbo = (ComboBox)typeof(frmExpFilter).GetField(pick[0], flags).GetValue(f);
				// One item carrying the wanted value is added and selected, so the box needs no
				// rows from the database.
				cbo.Items.Add(new ComboItems(pick[1], "picked"));
				cbo.SelectedIndex = 0;
			}
			// The OK handler builds exp_filter. It is invoked with a null sender because no button
			// is clicked.
			typeof(frmExpFilter).GetMethod("btnOk_Click", flags).Invoke(f, new object[] { null, EventArgs.Empty });
			return f.exp_filter;
		}

		[Fact]
		public void FilterClauseKeepsOnlyTheChosenExpenses()
		{
			dbconnection db = TestDb.Open();
			ProjectInfo kit = TestDb.Kit(db, "N1");
			ProjectInfo other = TestDb.Kit(db, "N2");
			// Five expenses for one kit lie around a one-month range, one of them in category 2
			// and one from vendor 6, plus one expense for a second kit that no listing may show.
			int early = expense(db, kit, new DateTime(2026, 11, 30), 1, 5, 0).expense_id;
			int start = expense(db, kit, new DateTime(2026, 12, 1), 1, 5, 0).expense_id;
			int end = expense(db, kit, new DateTime(2026, 12, 31), 2, 5, 0).expense_id;
			int otherVendor = expense(db, kit, new DateTime(2026, 12, 15), 1, 6, 0).expense_id;
			int late = expense(db, kit, new DateTime(2027, 1, 1), 1, 5, 0).expense_id;
			expense(db, other, new DateTime(2026, 12, 10), 1, 5, 0);

			// Without a clause, the kit's expenses come newest first and the other kit's expense
			// is left out.
			Assert.Equal(new List<int> { late, end, otherVendor, start, early }, listed(db, kit, ""));
			// The range includes both ends: the expenses on its first and last day are kept, and
			// the ones a day outside are dropped.
			Assert.Equal(new List<int> { end, otherVendor, start }, listed(db, kit, filterClause("12/01/2026", "12/31/2026", null, null)));
			// Category 1 then also drops the category 2 expense.
			Assert.Equal(new List<int> { otherVendor, start }, listed(db, kit, filterClause("12/01/2026", "12/31/2026", "1", null)));
			// An empty end date sets no upper bound, so the latest expense comes back, while
			// vendor 5 drops the vendor 6 expense.
			Assert.Equal(new List<int> { late, start }, listed(db, kit, filterClause("12/01/2026", "", "1", "5")));
		}

		[Fact]
		public void DeletingAnExpenseRemovesItsLineItems()
		{
			dbconnection db = TestDb.Open();
			ProjectInfo kit = TestDb.Kit(db, "N1");
			Expenses keep = expense(db, kit, DateTime.Today, 1, -1, 0);
			keep.storeLineItem(-1, 1, "Keep", 1, 0);
			Expenses gone = expense(db, kit, DateTime.Today, 1, -1, 0);
			gone.storeLineItem(-1, 1, "Gone", 1, 0);
			gone.storeLineItem(-1, 1, "Gone too", 1, 0);
			// Together these two calls remove the expense and both of its line items, while the
			// other expense and its line item stay.
			gone.deleteExpense(gone.expense_id);
			gone.deleteLineItem(-1);
			Assert.Equal(new List<int> { keep.expense_id }, listed(db, kit, ""));
			Assert.Equal("Keep", TestDb.Scalar("SELECT group_concat(item_name) FROM expense_line_item"));
		}
	}
}
