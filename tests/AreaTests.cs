/*
 * Round-trip tests of several record classes, each on a database from TestDb.Open: a test stores a
 * record, reads it back through the class or with TestDb.Scalar, changes and stores it again, and
 * deletes it. They also cover ReportControl keeping one row, fuel weight worked from a fuel type's
 * factor, scenario totals from Arm.cals_arms_total and reminder counting by date.
 */
using System;
using System.Collections;
using Xunit;

namespace brabefen.Tests
{
	public class AreaTests
	{
		[Fact]
		public void MaintenanceRecordIsStoredReloadedAndDeleted()
		{
			dbconnection db = TestDb.Open();
			ProjectInfo kit = TestDb.Kit(db, "N1");
			Maintenance m = new Maintenance(db);
			m.plane_number_id = kit.plane_number_id;
			m.maintenance_description = "Oil change";
			m.maintenance_notes = "8 quarts";
			m.maintenance_date = new DateTime(2026, 12, 10);
			m.time_in_service = 25;
			m.tach_time = 1234.5;
			m.meter_time = 1230;
			// Mode 0 inserts a new row; its id is read straight from the table, where it is the
			// only row.
			m.storeRecord(0);
			int id = Convert.ToInt32(TestDb.Scalar("SELECT maintenance_id FROM maintenance"));

			Maintenance loaded = new Maintenance(db);
			loaded.loadRecord(id);
			Assert.Equal("Oil change", loaded.maintenance_description);
			Assert.Equal(new DateTime(2026, 12, 10), loaded.maintenance_date);
			Assert.Equal(1234.5, loaded.tach_time);
			Assert.Equal(1230, loaded.meter_time);
			loaded.time_since_new = 30;
			// Mode 1 writes the loaded record back over its own row.
			loaded.storeRecord(1);
			Assert.Equal(30.0, TestDb.Scalar("SELECT time_since_new FROM maintenance"));

			loaded.deleteRecord(id);
			Assert.Equal(0L, TestDb.Scalar("SELECT COUNT(*) FROM maintenance"));
		}

		[Fact]
		public void ReportControlKeepsOneRow()
		{
			dbconnection db = TestDb.Open();
			ReportControl rc = new ReportControl(db);
			rc.setReportControl(3, 0);
			// This second call, plane 5 with aux 2, must replace the first rather than add a row.
			rc.setReportControl(5, 2);
			Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM report_control"));
			Assert.Equal(5L, TestDb.Scalar("SELECT plane_number_id FROM report_control WHERE aux_id = 2"));
			Assert.NotNull(new CachedMaintReport().CreateReport());
		}

		[Fact]
		public void ReadingIsInsertedThenUpdated()
		{
			dbconnection db = TestDb.Open();
			AltReading r = new AltReading(db);
			r.test_flight_id = 4;
			r.altitude = 5500;
			r.rpm = 2500;
			r.degree_1 = "F";
			r.cht1 = "350";
			r.egt6 = "1320";
			r.storeRecord(0);
			int id = Convert.ToInt32(TestDb.Scalar("SELECT flight_data_id FROM flight_data"));

			AltReading loaded = new AltReading(db);
			Assert.True(loaded.loadRecord(id));
			Assert.Equal(4, loaded.test_flight_id);
			Assert.Equal(5500, loaded.altitude);
			Assert.Equal("350", loaded.cht1);
			Assert.Equal("1320", loaded.egt6);
			loaded.altitude = 7500;
			loaded.cht2 = "360";
			// Mode 1 updates: the reload below sees the new values while the table still holds one
			// row.
			loaded.storeRecord(1);

			AltReading again = new AltReading(db);
			again.loadRecord(id);
			Assert.Equal(7500, again.altitude);
			Assert.Equal("360", again.cht2);
			Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM flight_data"));
			AltReading.deleteRecord(ref db, id);
			// loadRecord gives false for an id with no row, which is how the deletion is
			// confirmed.
			Assert.False(new AltReading(db).loadRecord(id));
		}

		[Fact]
		public void FuelArmWeightAndScenarioTotals()
		{
			dbconnection db = TestDb.Open();
			ScenarioArms s = new ScenarioArms(db, 1);
			s.newScenario();
			FuelTypes fuel = new FuelTypes(db);
			fuel.loadTypes();
			int avgas = Convert.ToInt32(TestDb.Scalar("SELECT fuel_type_id FROM fuel_types WHERE fuel_type_description = '100LL Avgas'"));
			Assert.Equal(6.0, fuel.getFactor(avgas));

			Arm tank = new Arm(db, s.getScenarioId());
			tank.arm_desc = "Main tank";
			tank.fuel_type_id = avgas;
			tank.fuel_units = 20;
			tank.arm = 80;
			tank.calcFuel(fuel.getFactor(avgas));
			// 20 units at a factor of 6.0 gives 120.
			Assert.Equal(120, tank.weight);
			// a tank ahead of the datum weighs the same
			Arm header = new Arm(db, s.getScenarioId());
			header.fuel_units = 5;
			header.arm = -10;
			header.calcFuel(fuel.getFactor(avgas));
			Assert.Equal(30, header.weight);
			// The moment is weight times arm: 30 × -10 = -300.
			Assert.Equal(-300, header.moment);
			tank.storeArm(0);
			Arm pilot = new Arm(db, s.getScenarioId());
			pilot.arm_desc = "Pilot";
			pilot.weight = 170;
			pilot.arm = 95;
			// Only the tank and the pilot are stored, never the header arm, so the totals leave it
			// out.
			pilot.storeArm(0);

			Hashtable t = Arm.cals_arms_total(ref db, s.getScenarioId());
			s.scenario_desc = "Solo";
			s.total_arm_weight = (double)t["tot_weight"];
			s.total_arm_arm = (double)t["tot_arm"];
			s.total_arm_moment = (double)t["tot_moment"];
			s.store();
			ScenarioArms loaded = new ScenarioArms(db, 1);
			loaded.load(s.getScenarioId());
			Assert.Equal("Solo", loaded.scenario_desc);
			// Expected totals: weight 120 + 170 = 290, arm 80 + 95 = 175, moment 9600 + 16150 =
			// 25750.
			Assert.Equal(290, loaded.total_arm_weight);
			Assert.Equal(175, loaded.total_arm_arm);
			Assert.Equal(120 * 80 + 170 * 95, loaded.total_arm_moment);
		}

		[Fact]
		public void ReminderMovedLaterIsNoLongerCountedAndIsDeleted()
		{
			dbconnection db = TestDb.Open();
			ProjectInfo kit = TestDb.Kit(db, "N1");
			Reminder r = new Reminder(db, kit.plane_number_id);
			r.reminder_date = DateTime.Today.AddDays(2);
			r.reminder_note = "Annual";
			r.store();
			Assert.Equal(1, DisplayReminder.countReminders());

			Reminder loaded = new Reminder(db, kit.plane_number_id);
			loaded.load(Convert.ToInt32(TestDb.Scalar("SELECT reminder_id FROM reminders")));
			Assert.Equal("Annual", loaded.reminder_note);
			// with the database closed, its own error reaches the caller
			db.close_db();
			// The OleDb command throws InvalidOperationException when its connection is not open,
			// and load passes it on; connect then reopens the database.
			Assert.Throws<InvalidOperationException>(() => loaded.load(loaded.reminder_id));
			db.connect();
			loaded.reminder_date = DateTime.Today.AddDays(6);
			loaded.store();
			// Moved six days ahead, the reminder is no longer counted, though its row remains.
			Assert.Equal(0, DisplayReminder.countReminders());
			Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM reminders"));
			Reminder.delete(loaded.reminder_id);
			Assert.Equal(0L, TestDb.Scalar("SELECT COUNT(*) FROM reminders"));
		}
	}
}
