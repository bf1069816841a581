/*
 * Checks what the program handles at start: the trial period, refused unlock keys, reminders due
 * soon and a database file that does not exist, each against a new database.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;

namespace brabefen.Tests
{
	public class StartTests
	{
		[Fact]
		public void TrialStartsWithFifteenDaysAndExpires()
		{
			dbconnection db = TestDb.Open();
			Registration reg = new Registration(db);
			Assert.False(reg.load());
			// With nothing registered, the first check writes the trial start to frd and reports
			// 15 days.
			Assert.Equal(15, reg.check_time_left());
			Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM frd"));

			// Moving the start back 10 days leaves 5. Moving it back 20 days gives 0, not -5.
			TestDb.Scalar("UPDATE frd SET idate = datetime('now','localtime','-10 days')");
			Assert.Equal(5, reg.check_time_left());
			TestDb.Scalar("UPDATE frd SET idate = datetime('now','localtime','-20 days')");
			Assert.Equal(0, reg.check_time_left());
		}

		[Fact]
		public void RefusedUnlockKeyIsNotStored()
		{
			dbconnection db = TestDb.Open();
			Registration.first_name = "Ann";
			Registration.last_name = "Builder";
			// An empty key, a short one and a long one are all refused by store(0).
			foreach (string key in new string[] { "", "AB12", "AB1234567890FF" })
			{
				Registration.unlock_key = key;
				Assert.False(new Registration(db).store(0));
			}
			// The registration fields are static, so the key is cleared for the tests that follow.
			Registration.unlock_key = null;
			Assert.Equal(0L, TestDb.Scalar("SELECT COUNT(*) FROM registration"));
			Assert.False(new Registration(db).load());
		}

		[Fact]
		public void RemindersDueWithinFiveDaysAreCountedAndListed()
		{
			dbconnection db = TestDb.Open();
			ProjectInfo kit = TestDb.Kit(db, "N42RV");
			// The reminders fall due in 1 day, in 10 days and one day ago; only the first lies
			// within the five days.
			foreach (int days in new int[] { 1, 10, -1 })
			{
				Reminder r = new Reminder(db, kit.plane_number_id);
				r.reminder_date = DateTime.Now.AddDays(days);
				r.reminder_note = "due in " + days;
				r.store();
			}
			Assert.Equal(1, DisplayReminder.countReminders());
			ArrayList list = DisplayReminder.checkReminder();
			DisplayReminder due = (DisplayReminder)Assert.Single(list);
			Assert.Equal("N42RV", due.kit_reg_num);
			Assert.Equal("due in 1", due.reminder_note);
			Assert.Equal(DateTime.Now.AddDays(1).Date, due.reminder_date.Date);
		}

		[Fact]
		public void MissingDatabaseFileDoesNotOpen()
		{
			dbconnection db = TestDb.Open();
			new Registration(db).load();
			db.close_db();
			dbconnection missing = new dbconnection(Path.Combine(Path.GetTempPath(), "kit-test-missing.mdb"));
			Assert.False(missing.connect());
		}
	}
}
