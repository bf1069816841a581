/*
 * Covers the kit record, the shared connection and vendor records against a new database for each
 * test. Kits are stored, found by registration or id, flagged as changed and deleted. Each failing
 * statement is followed by connect, and vendors are stored with contacts and items and then
 * removed.
 */
using System;
using Xunit;

namespace brabefen.Tests
{
	public class KitTests
	{
		[Fact]
		public void KitIsStoredReloadedUpdatedAndDeleted()
		{
			dbconnection db = TestDb.Open();
			ProjectInfo kit = new ProjectInfo(db);
			kit.kit_reg_num = "N123AB";
			kit.kit_model = "RV-7";
			kit.owner_city = "Oshkosh";
			kit.prop_type = "fixed";
			kit.storePlane();
			Assert.True(kit.plane_number_id > 0);
			// A second kit lets the lookups by registration and the row counts below tell the two
			// kits apart.
			TestDb.Kit(db, "N999ZZ");

			ProjectInfo loaded = new ProjectInfo(db);
			loaded.LoadPlane("N123AB");
			Assert.Equal(kit.plane_number_id, loaded.plane_number_id);
			Assert.Equal("RV-7", loaded.kit_model);
			Assert.Equal("Oshkosh", loaded.owner_city);
			Assert.Equal("fixed", loaded.prop_type);

			// Clearing every flag first shows that storePlane on an existing kit sets isUpdated on
			// that one row only, 1 of the 2.
			TestDb.Scalar("UPDATE projects SET isUpdated = 0");
			loaded.kit_model = "RV-7A";
			loaded.storePlane();
			ProjectInfo byId = new ProjectInfo(db);
			byId.getPlane(kit.plane_number_id);
			Assert.Equal("RV-7A", byId.kit_model);
			Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM projects WHERE isUpdated = 1"));
			Assert.Equal(2L, TestDb.Scalar("SELECT COUNT(*) FROM projects"));

			// Deleting by registration leaves the other kit in place.
			loaded.deletePlane("N123AB");
			Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM projects"));
		}

		/// <summary>
		/// A statement that fails closes the shared connection; connect opens it again, as the
		/// kit form does after a failed save.
		/// </summary>
		[Fact]
		public void FailedStatementLeavesTheConnectionToBeOpenedAgain()
		{
			dbconnection db = TestDb.Open();
			// Each of the three ways to run a statement is tried in turn, with the reader call
			// wrapped to fit Func<bool>.
			foreach (Func<bool> run in new Func<bool>[] { db.execute_non_qry, db.execute_transaction, () => db.execute_reader() != null })
			{
				db.set_non_qry("UPDATE projects SET no_such_column = 1");
				Assert.ThrowsAny<System.Data.Common.DbException>(() => run());
				// After connect, storing a kit shows the connection works again. One kit per pass
				// gives the 3 counted below.
				Assert.True(db.connect());
				TestDb.Kit(db, "N1");
			}
			Assert.Equal(3L, TestDb.Scalar("SELECT COUNT(*) FROM projects"));
		}

		[Fact]
		public void VendorsWithContactsAndItems()
		{
			dbconnection db = TestDb.Open();
			ProjectInfo kit = TestDb.Kit(db, "N1");
			Vendor v = new Vendor(db);
			// newVendor already writes a row for the kit, so getLastVendor returns the second
			// vendor's id before anything is stored. cancelVendor(0) then removes that row, which
			// makes the first vendor the last one again.
			v.newVendor(kit.plane_number_id);
			v.vendor_name = "Aircraft Spruce";
			v.vendor_addr2 = "Suite 4";
			v.vendor_city = "Corona";
			v.storeVendor();
			Vendor second = new Vendor(db);
			second.newVendor(kit.plane_number_id);
			Assert.Equal(second.getVendorID(), Vendor.getLastVendor(ref db, kit.plane_number_id));
			second.cancelVendor(0);
			Assert.Equal(v.getVendorID(), Vendor.getLastVendor(ref db, kit.plane_number_id));

			Vendor loaded = new Vendor(db);
			loaded.setVendorID(v.getVendorID());
			loaded.loadVendor();
			Assert.Equal("Aircraft Spruce", loaded.vendor_name);
			Assert.Equal("Suite 4", loaded.vendor_addr2);
			Assert.Equal("Corona", loaded.vendor_city);
			Assert.Equal(kit.plane_number_id, loaded.plane_number_id);

			VendorContact c = new VendorContact(db);
			c.vendor_id = v.getVendorID();
			c.vendor_contact_name = "Sales";
			c.phone_number = "555-0100";
			c.storeRecord();
			int phoneId = Convert.ToInt32(TestDb.Scalar("SELECT MAX(vendor_phone_id) FROM vendor_phones"));
			VendorContact lc = new VendorContact(db);
			lc.loadRecord(phoneId);
			Assert.Equal("Sales", lc.vendor_contact_name);
			Assert.Equal(v.getVendorID(), lc.vendor_id);
			lc.phone_number = "555-0199";
			// The query reads the new number, so storing the loaded contact updated its row
			// instead of adding one.
			lc.storeRecord();
			Assert.Equal("555-0199", TestDb.Scalar("SELECT phone_number FROM vendor_phones"));

			VendorItems item = new VendorItems(db);
			item.vendor_id = v.getVendorID();
			item.item_number = "AN3-5A";
			item.item_description = "Bolt";
			item.storeItem();
			int itemId = Convert.ToInt32(TestDb.Scalar("SELECT MAX(vendor_item_id) FROM vendor_items"));
			VendorItems li = new VendorItems(db);
			li.loadItem(itemId);
			Assert.Equal("AN3-5A", li.item_number);
			// The item and the contact are deleted before the vendor, and the final sum checks
			// that no row is left in any of the three tables.
			li.deleteItem(itemId);
			lc.deleteRecord(phoneId);
			loaded.deleteVendor(v.getVendorID());
			Assert.Equal(0L, TestDb.Scalar("SELECT (SELECT COUNT(*) FROM vendors) + (SELECT COUNT(*) FROM vendor_phones) + (SELECT COUNT(*) FROM vendor_items)"));
		}
	}
}
