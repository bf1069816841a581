/*
 * Sends a project's records from a local OleDb database to a web sync service, one row per HTTP
 * GET, and uploads work-log photos as multipart POSTs. Each table method counts its rows, sizes
 * the shared progress bar, reads rows with a data reader, loads each row into the shared row_data
 * map and passes it to xmitRow. xmitRow builds the query string, sends it and advances the bar for
 * each acknowledged row. Parent rows go first: the maintenance, test-flight, expense and work-log
 * methods send the project row, and child tables (line items, flight data, photos) follow their
 * parent table. A transaction id returned by the server is kept and attached to every later row
 * sent by the same instance.
 */
namespace brabefen {

    using System;
    using System.Data;
    using System.Collections;
    using System.Windows.Forms;
    using System.Net;
    using System.IO;
    using System.Text;
    using System.Security;

    /// <summary>
    /// One instance holds the connection wrapper, the progress bar and the server transaction id
    /// across calls, so methods called one after another on the same instance share that
    /// transaction.
    /// </summary>
    public class WebSync {

        public const int TBL_PROJECT = 1;
        public const int TBL_EXPENSE = 2;
        public const int TBL_CONSTRUCTION = 3;
        public const int TBL_MAINTENANCE = 4;
        public const int TBL_TESTFLIGHT = 5;
        public const int TBL_CONLOG = 6;
        public const int TBL_PARTNERS = 10;
        public const int TBL_EXPENSE_CATS = 11;
        public const int TBL_FLIGHTDATA = 12;

        /// <summary>
        /// Created once in the constructor and reused for every query; each method loads new SQL
        /// into it before reading.
        /// </summary>
        dbconnection		dbcon = null;
        /// <summary>
        /// Null until a reply of the form msg=xactid:... arrives in xmitRow; from then on it is
        /// added as xact_id to every row this instance sends.
        /// </summary>
        string				transact_id = null;
        ProjectInfo			proj;
        /// <summary>
        /// The one map every sender clears and refills per row before calling xmitRow or
        /// UploadFileEx, so two sends must not overlap on one instance.
        /// </summary>
        Hashtable			row_data;
        /// <summary>
        /// Reset by each sender to its own row count or byte count; xmitRow and UploadFileEx
        /// advance it.
        /// </summary>
        ProgressBar			progBar;
        /// <summary>
        /// Set to "OK" by xmitMaintenance after all its rows are sent.
        /// </summary>
        string				syncStatus = "";

        /// <summary>
        /// Keeps the project and progress bar handed in and starts the bar at its minimum; no query
        /// runs until an xmit method is called.
        /// </summary>
        public WebSync(ref ProjectInfo p, ref ProgressBar pbar) {
            dbcon = new dbconnection();
            proj = p;
            row_data = new Hashtable();
            progBar = pbar;
            progBar.Minimum = 0;
            progBar.Value = progBar.Minimum;
        }

        /// <summary>
        /// Sends the single project row keyed by plane_number_id, so totalrows and currow are fixed
        /// at 1. The bar is sized to 1 so xmitRow's increment on an acknowledged reply lands
        /// exactly on Maximum, and the set to 1 afterwards fills the bar even when the reply
        /// carried neither msg nor status.
        /// </summary>
        public bool xmitProject() {
            // Cleared first because Hashtable.Add throws on a key that is already present, and the
            // map still holds the previous row.
            row_data.Clear();
            row_data.Add("table", "projects");
            row_data.Add("totalrows", "1");
            row_data.Add("currow", "1");
            row_data.Add("plane_number_id", proj.plane_number_id);
            row_data.Add("country", proj.country);
            row_data.Add("owner_name", proj.owner_name);
            row_data.Add("owner_address", proj.owner_address);
            row_data.Add("owner_city", proj.owner_city);
            row_data.Add("owner_state", proj.owner_state);
            row_data.Add("owner_zip", proj.owner_zip);
            row_data.Add("kit_manufacturer", proj.kit_manufacturer);
            row_data.Add("kit_serial_number", proj.kit_serial_number);
            row_data.Add("kit_model", proj.kit_model);
            row_data.Add("engine_type", proj.engine_type);
            row_data.Add("engine_model", proj.engine_model);
            row_data.Add("horse_power", proj.horse_power);
            row_data.Add("engine_serial_number", proj.engine_serial_number);
            row_data.Add("prop_manufacturer", proj.prop_manufacturer);
            row_data.Add("prop_model_number", proj.prop_model_number);
            row_data.Add("prop_serial_number", proj.prop_serial_number);
            row_data.Add("prop_type", proj.prop_type);
            row_data.Add("kit_reg_num", proj.kit_reg_num);
            progBar.Maximum = 1;
            progBar.Minimum = 0;
            progBar.Value = 0;
            xmitRow("plane_number_id");
            progBar.Value = 1;
            return true;
        }

        /// <summary>
        /// Sends every partner row, not only this plane's, since neither the count nor the SELECT
        /// filters by plane. With zero rows the bar Maximum becomes 0 and the loop sends nothing.
        /// </summary>
        public bool xmitPartners() {
            int rowcount = tableRowCount("partners", false);
            string sql = "SELECT partner_id, partner_name, " +
            "partner_active FROM partners";
            dbcon.set_non_qry(sql);
            progBar.Maximum = rowcount;
            progBar.Value = 0;
            System.Data.OleDb.OleDbDataReader r = null;
            try {
                r = dbcon.execute_reader();
                int rcount = 0;
                // rcount numbers rows from 1, so currow and totalrows tell the server, for
                // example, row 3 of 5.
                while(r.Read()) {
                    rcount++;
                    row_data.Clear();
                    row_data.Add("totalrows", rowcount);
                    row_data.Add("table", "partners");
                    row_data.Add("partner_id", dbcon.setReaderInt(ref r,0));
                    row_data.Add("partner_name", dbcon.setReaderString(ref r,1));
                    row_data.Add("partner_active", dbcon.setReaderInt(ref r,2));
                    row_data.Add("currow", rcount);
                    xmitRow("partner_id");
                }
            } catch (Exception ex) {
                // The reader is closed before rethrowing so the connection is not left holding an
                // open reader; r is still null if execute_reader itself threw.
                if (r != null && !r.IsClosed) r.Close();
                throw ex;
            }
            // Closing on the normal path as well, since the next query on dbcon follows right
            // after this method returns.
            if (!r.IsClosed) r.Close();
            return true;
        }

        /// <summary>
        /// Sends the whole expense category table. The zero-row return comes before the bar is
        /// touched, so an empty table leaves the bar as the caller left it.
        /// </summary>
        public bool xmitExpenseCategories() {
            string sql = "SELECT expense_category_id, " +
            "expense_category_name FROM expense_categories";
            int rowcount = tableRowCount("expense_categories", true);
            if (rowcount == 0) return true;

            progBar.Maximum = rowcount;
            progBar.Value = 0;
            dbcon.set_non_qry(sql);
            System.Data.OleDb.OleDbDataReader r = null;
            int rcount = 0;
            try {
                r = dbcon.execute_reader();
                while (r.Read()) {
                    row_data.Clear();
                    rcount++;
                    row_data.Add("totalrows", rowcount);
                    row_data.Add("currow", rcount);
                    row_data.Add("table", "expense_categories");
                    row_data.Add("expense_category_id", dbcon.setReaderInt(ref r,0));
                    row_data.Add("expense_category_name", dbcon.setReaderString(ref r,1));
                    xmitRow("expense_category_id");
                }

                // Closed inside the try here, so a failure during Close also goes through the
                // catch below.
                if (!r.IsClosed) r.Close();
            }
            catch(Exception ex) {
                if (r != null && !r.IsClosed) r.Close();
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// Unlike the other table methods it sends the project row before counting, so the project
        /// is sent even when this plane has no maintenance records.
        /// </summary>
        public bool xmitMaintenance() {
            xmitProject();
            int rows = tableRowCount("maintenance");
            if (rows == 0) return true;
            progBar.Maximum = rows;
            string sql = "SELECT maintenance_id, maintenance_description, " +
            "maintenance_notes, maintenance_date, time_in_service, " +
            "time_since_new, meter_time, tach_time " +
            "FROM maintenance WHERE plane_number_id=?";
            dbcon.set_non_qry(sql);
            // OleDb fills ? placeholders by position, so the @ name given here does not have to
            // match any name in the SQL.
            dbcon.add_param("@plane_number_id",
            System.Data.OleDb.OleDbType.Integer,
            proj.plane_number_id);
            System.Data.OleDb.OleDbDataReader r = null;

            try {
                r = dbcon.execute_reader();
                int rcount = 0;
                // Reset because xmitProject left the bar at its own Maximum of 1.
                progBar.Value = progBar.Minimum;
                while (r.Read()) {
                    row_data.Clear();
                    row_data.Add("totalrows", rows);
                    rcount++;
                    row_data.Add("table", "maintenance");
                    row_data.Add("maintenance_id",
                    dbcon.setReaderInt(ref r, 0));
                    row_data.Add("maintenance_description",
                    dbcon.setReaderString(ref r, 1));
                    row_data.Add("maintenance_notes",
                    dbcon.setReaderString(ref r, 2));
                    // The date is sent as the string MiscUtils.DateToMysqlDate returns, not as the
                    // DateTime's default text.
                    DateTime dt = dbcon.setReaderDate(ref r, 3);
                    string sqldate = MiscUtils.DateToMysqlDate(dt);
                    row_data.Add("maintenance_date", sqldate);
                    row_data.Add("time_in_service",
                    dbcon.setReaderDouble(ref r, 4));
                    row_data.Add("time_since_new",
                    dbcon.setReaderDouble(ref r, 5));
                    row_data.Add("meter_time",
                    dbcon.setReaderDouble(ref r, 6));
                    row_data.Add("tach_time",
                    dbcon.setReaderDouble(ref r, 7));
                    // The plane id comes from proj because the SELECT does not return it; the
                    // WHERE clause makes them equal anyway.
                    row_data.Add("plane_number_id", proj.plane_number_id);
                    row_data.Add("currow", rcount);
                    xmitRow("maintenance_id");
                }
            } catch (Exception ex) {
                if (r != null && !r.IsClosed) {
                    r.Close();
                }
                throw ex;
            }
            if (!r.IsClosed) r.Close();
            syncStatus = "OK";
            return true;
        }

        /// <summary>
        /// Counts first, so a plane with no test flights sends nothing, not even the project row.
        /// Flight data is sent at the end, only when test flights exist, and after their parent
        /// rows.
        /// </summary>
        public bool xmitTestFlight() {
            int rows = tableRowCount("test_flights");
            if (rows == 0) return true;
            xmitProject();
            progBar.Maximum = rows;
            string sql = "SELECT test_flight_id, test_area, description, " +
            "plane_number_id, flight_number, flight_date, flight_time, " +
            " temperature " +
            "FROM test_flights WHERE plane_number_id=?";
            dbcon.set_non_qry(sql);
            dbcon.add_param("@plane_number_id",
            System.Data.OleDb.OleDbType.Integer, proj.plane_number_id);
            System.Data.OleDb.OleDbDataReader r = null;

            try {
                r = dbcon.execute_reader();
                int rcount = 0;
                progBar.Value = progBar.Minimum;
                while (r.Read()) {
                    row_data.Clear();
                    rcount++;
                    row_data.Add("table", "test_flights");
                    row_data.Add("totalrows", rows);
                    row_data.Add("currow", rcount);
                    row_data.Add("test_flight_id",
                    dbcon.setReaderInt(ref r,0));
                    row_data.Add("test_area",
                    dbcon.setReaderString(ref r,1));
                    row_data.Add("description",
                    dbcon.setReaderString(ref r,2));
                    // Here the plane id is read from column 3 instead of proj; the WHERE filter
                    // makes it the same value.
                    row_data.Add("plane_number_id",
                    dbcon.setReaderInt(ref r,3));
                    row_data.Add("flight_number", dbcon.setReaderInt(ref r,4));
                    DateTime dt = dbcon.setReaderDate(ref r,5);
                    string sqldate = MiscUtils.DateToMysqlDate(dt);
                    row_data.Add("flight_date", sqldate);
                    row_data.Add("flight_time",
                    dbcon.setReaderDouble(ref r,6));
                    row_data.Add("temperature", dbcon.setReaderDouble(ref r,7));
                    xmitRow("test_flight_id");
                }
            } catch (Exception ex) {
                if (r != null && !r.IsClosed) {
                    r.Close();
                }
                throw ex;
            }

            if (!r.IsClosed) r.Close();
            // Flight data rows refer to test_flight_id, so they are sent only after every test
            // flight row has gone.
            xmitFlightData();
            return true;
        }

        /// <summary>
        /// The count covers the whole flight_data table, while the SELECT keeps only rows whose
        /// test flight belongs to this plane through the join, so the bar Maximum can be larger
        /// than the number of rows sent.
        /// </summary>
        public void xmitFlightData() {
            int rows = tableRowCount("flight_data", false);
            if (rows == 0) return;
            progBar.Maximum = rows;
            string sql = "SELECT flight_data.flight_data_id, " +
            "flight_data.test_flight_id, flight_data.altitude, " +
            " flight_data.climb_rate, flight_data.manifold_pressure, " +
            "flight_data.rpm, flight_data.fuel_flow, " +
            " flight_data.degree_1, flight_data.cht1, flight_data.cht2, " +
            "flight_data.cht3, " +
            " flight_data.cht4, flight_data.cht5, flight_data.cht6, " +
            "flight_data.egt1, flight_data.egt2, " +
            " flight_data.egt3, flight_data.egt4, flight_data.egt5, " +
            "flight_data.egt6 " +
            " FROM test_flights INNER JOIN flight_data ON " +
            " test_flights.test_flight_id = flight_data.test_flight_id " +
            " WHERE test_flights.plane_number_id = ?";

            dbcon.set_non_qry(sql);
            dbcon.add_param("@plane_number_id",
            System.Data.OleDb.OleDbType.Integer, proj.plane_number_id);

            System.Data.OleDb.OleDbDataReader r = null;
            try {
                r = dbcon.execute_reader();
                int rcount = 0;
                progBar.Value = progBar.Minimum;
                while (r.Read()) {
                    row_data.Clear();
                    row_data.Add("totalrows", rows);
                    rcount++;
                    row_data.Add("table", "flight_data");
                    row_data.Add("flight_data_id", dbcon.setReaderInt(ref r,0));
                    // key_fld is also put into the map, so the query string carries key_fld once
                    // from the map and once from xmitRow's final argument.
                    row_data.Add("key_fld", "flight_data_id");
                    row_data.Add("test_flight_id", dbcon.setReaderInt(ref r,1));
                    row_data.Add("altitude", dbcon.setReaderDouble(ref r,2));
                    row_data.Add("climb_rate", dbcon.setReaderDouble(ref r,3));
                    row_data.Add("manifold_pressure",
                                    dbcon.setReaderDouble(ref r,4));
                    row_data.Add("rpm", dbcon.setReaderDouble(ref r,5));
                    row_data.Add("fuel_flow", dbcon.setReaderDouble(ref r,6));
                    // degree_1 and the cht and egt columns are read as strings, unlike the double
                    // columns above, and are sent as that text.
                    row_data.Add("degree_1", dbcon.setReaderString(ref r,7));
                    row_data.Add("cht1", dbcon.setReaderString(ref r,8));
                    row_data.Add("cht2", dbcon.setReaderString(ref r,9));
                    row_data.Add("cht3", dbcon.setReaderString(ref r,10));
                    row_data.Add("cht4", dbcon.setReaderString(ref r,11));
                    row_data.Add("cht5", dbcon.setReaderString(ref r,12));
                    row_data.Add("cht6", dbcon.setReaderString(ref r,13));
                    row_data.Add("egt1", dbcon.setReaderString(ref r,14));
                    row_data.Add("egt2", dbcon.setReaderString(ref r,15));
                    row_data.Add("egt3", dbcon.setReaderString(ref r,16));
                    row_data.Add("egt4", dbcon.setReaderString(ref r,17));
                    row_data.Add("egt5", dbcon.setReaderString(ref r,18));
                    row_data.Add("egt6", dbcon.setReaderString(ref r,19));
                    row_data.Add("currow", rcount);
                    xmitRow("flight_data_id");
                }

            } catch (Exception ex) {
                if (r != null && !r.IsClosed) {
                    r.Close();
                }
                throw ex;
            }
            if (!r.IsClosed) r.Close();
        }

        /// <summary>
        /// Order matters: project, then expense categories that the expenses refer to by
        /// expense_category_id, then the expenses, then their line items.
        /// </summary>
        public void xmitExpenses() {
            int rows = tableRowCount("expenses");
            if (rows == 0) return;
            xmitProject();
            xmitExpenseCategories();
            // Reset because xmitExpenseCategories left the bar sized and filled for the category
            // rows.
            progBar.Value=0;
            progBar.Maximum = rows;

            // The LEFT JOIN keeps expenses with no vendor. The vendor's name is sent rather than
            // vendor_id.
            string sql = "SELECT expenses.expense_id, " +
            "expenses.expense_date, vendors.vendor_name, " +
            "expenses.expense_category_id,  " +
            "expenses.expense_notes,  expenses.expense_description, " +
            "expenses.expense_shipping,expenses.expense_total_cost, " +
            " expenses.expense_total_tax " +
            "FROM expenses LEFT JOIN vendors ON expenses.vendor_id = " +
            "vendors.vendor_id " +
            "WHERE expenses.plane_number_id = ?";

            dbcon.set_non_qry(sql);
            dbcon.add_param("@plane_number_id",
                System.Data.OleDb.OleDbType.Integer,
                proj.plane_number_id);

            System.Data.OleDb.OleDbDataReader r = null;

            try {
                r = dbcon.execute_reader();
                int rcount = 0;
                progBar.Value = progBar.Minimum;
                while (r.Read()) {
                    row_data.Clear();
                    row_data.Add("totalrows", rows);
                    row_data.Add("table","expenses");
                    row_data.Add("plane_number_id", proj.plane_number_id);
                    rcount++;
                    row_data.Add("currow", rcount);
                    row_data.Add("expense_id", dbcon.setReaderInt(ref r,0));
                    DateTime edate = dbcon.setReaderDate(ref r,1);
                    string tdate = MiscUtils.DateToMysqlDate(edate);
                    row_data.Add("expense_date", tdate);
                    row_data.Add("vendor_name", dbcon.setReaderString(ref r,2));
                    row_data.Add("expense_category_id",
                                dbcon.setReaderInt(ref r,3));
                    row_data.Add("expense_notes", dbcon.setReaderString(ref r,4));
                    row_data.Add("expense_description",
                                dbcon.setReaderString(ref r,5));
                    row_data.Add("expense_shipping",
                                dbcon.setReaderDouble(ref r,6));
                    row_data.Add("expense_total_cost",
                                dbcon.setReaderDouble(ref r,7));
                    row_data.Add("expense_total_tax",
                                dbcon.setReaderDouble(ref r,8));
                    xmitRow("expense_id");
                }
            } catch (Exception ex) {
                if (r != null && !r.IsClosed) {
                    r.Close();
                }
                throw ex;
            }

            if (!r.IsClosed) r.Close();
            // Line items refer to expense_id, so they go after every expense row of this plane has
            // been sent.
            xmitLineItem();
        }

        /// <summary>
        /// The project, categories and partners are sent first because each work log carries
        /// partner_id and expense_category_id. Photos follow as separate uploads once every log row
        /// is on the server.
        /// </summary>
        public void xmitConlog() {
            int rows = tableRowCount("work_logs");
            if (rows == 0) return;
            xmitProject();
            xmitExpenseCategories();
            xmitPartners();
            progBar.Value = 0;
            progBar.Maximum = rows;
            // Photo columns are not selected here; xmitPhotos reads them in its own query.
            string sql = "SELECT work_logs.work_log_id, " +
            "work_logs.comments, "+
            "work_logs.plane_number_id, work_logs.manual_ref_number, " +
            "work_logs.partner_id, " +
            " work_logs.expense_category_id, work_logs.date_of_work, " +
            " work_logs.number_of_hours, " +
            "work_logs.short_description, " +
            " caption_1,caption_2,caption_3 " +
            " FROM work_logs " +
            " WHERE plane_number_id = " +
            "? ";

            dbcon.set_non_qry(sql);
            dbcon.add_param("@plane_number_id",
                System.Data.OleDb.OleDbType.Integer,
                proj.plane_number_id);

            System.Data.OleDb.OleDbDataReader r = null;
            try {
                r = dbcon.execute_reader();
                int rcount = 0;
                progBar.Value = progBar.Minimum;
                while (r.Read()) {
                    row_data.Clear();
                    row_data.Add("totalrows", rows);
                    row_data.Add("table", "work_logs");
                    row_data.Add("plane_number_id", proj.plane_number_id);
                    rcount++;
                    row_data.Add("currow", rcount);
                    row_data.Add("work_log_id", dbcon.setReaderInt(ref r,0));
                    row_data.Add("comments", dbcon.setReaderString(ref r,1));
                    row_data.Add("manual_ref_number"
                        , dbcon.setReaderString(ref r,3));
                    row_data.Add("partner_id", dbcon.setReaderInt(ref r,4));
                    row_data.Add("expense_category_id",
                    dbcon.setReaderInt(ref r,5));
                    DateTime dow  = dbcon.setReaderDate(ref r,6);
                    string sqldate = MiscUtils.DateToMysqlDate(dow);
                    row_data.Add("date_of_work", sqldate);
                    row_data.Add("number_of_hours",
                                dbcon.setReaderDouble(ref r,7));
                    row_data.Add("short_description",
                                dbcon.setReaderString(ref r,8));
                    row_data.Add("caption_1",
                                dbcon.setReaderString(ref r,9));
                    row_data.Add("caption_2",
                                dbcon.setReaderString(ref r,10));
                    row_data.Add("caption_3",
                                dbcon.setReaderString(ref r,11));
                    xmitRow("work_log_id");
                }
            } catch (Exception ex) {
                if (r != null && !r.IsClosed) r.Close();
                throw ex;
            }
            if (!r.IsClosed) r.Close();
            xmitPhotos();
        }

        /// <summary>
        /// Loads all of this plane's work logs into a DataTable, then uploads each non-null photo
        /// column as its own POST, with field naming the column and work_log_id naming the log. For
        /// example, a log with photo_1 and photo_3 set and photo_2 null produces two uploads.
        /// </summary>
        void xmitPhotos() {
            // The plane id is an integer, converted with ToString and joined into the SQL text.
            string sql = "SELECT work_log_id, photo_1,photo_2,photo_3 " +
            "FROM work_logs WHERE plane_number_id = " +
            proj.plane_number_id.ToString();

            System.Data.OleDb.OleDbDataAdapter da = new
                System.Data.OleDb.OleDbDataAdapter(sql,
                dbcon.get_connection());
            DataTable dt = new DataTable();
            da.Fill(dt);
            for (int i = 0; i < dt.Rows.Count; i++) {
                System.IO.MemoryStream ms = null;
                // Checked before the byte[] cast, because casting DBNull.Value to byte[] throws
                // InvalidCastException.
                if (dt.Rows[i]["photo_1"] !=  System.DBNull.Value) {
                    // Cleared so UploadFileEx's query string holds only field and work_log_id,
                    // plus the user id and plane id it appends itself.
                    row_data.Clear();
                    ms = new System.IO.MemoryStream((byte[])dt.Rows[i]["photo_1"]);
                    row_data.Add("field", "photo_1");
                    row_data.Add("work_log_id", dt.Rows[i]["work_log_id"].ToString());
                    UploadFileEx(ms, "image/jpeg");
                    // A 2-second pause after each upload, so three photos on one log take at least
                    // 6 seconds on top of the upload time.
                    System.Threading.Thread.Sleep(2000);
                }

                if (dt.Rows[i]["photo_2"] != System.DBNull.Value) {
                    row_data.Clear();
                    ms = new System.IO.MemoryStream((byte[])dt.Rows[i]["photo_2"]);
                    row_data.Add("field", "photo_2");
                    row_data.Add("work_log_id", dt.Rows[i]["work_log_id"].ToString());
                    UploadFileEx(ms, "image/jpeg");
                    System.Threading.Thread.Sleep(2000);
                }
                if (dt.Rows[i]["photo_3"] != System.DBNull.Value) {
                    row_data.Clear();
                    ms = new System.IO.MemoryStream((byte[])dt.Rows[i]["photo_3"]);
                    row_data.Add("field", "photo_3");
                    row_data.Add("work_log_id", dt.Rows[i]["work_log_id"].ToString());
                    UploadFileEx(ms, "image/jpeg");
                    System.Threading.Thread.Sleep(2000);
                }
            }
            // Only the in-memory rows are dropped; the database is not changed.
            dt.Clear();
        }

        /// <summary>
        /// The join through expenses keeps only line items of this plane's expenses, while the
        /// count covers the whole expense_line_item table.
        /// </summary>
        void xmitLineItem() {
            int rows = tableRowCount("expense_line_item", false);
            if (rows == 0) return;
            progBar.Maximum = rows;
            string sql ="SELECT " +
            "expense_line_item.exp_line_item_id, " +
            "expense_line_item.expense_id,expense_line_item.item_quantity, " +
            " expense_line_item.item_name, expense_line_item.item_cost, " +
            "expense_line_item.item_tax FROM expenses " +
            " INNER JOIN expense_line_item ON " +
            "expense_line_item.expense_id = expenses.expense_id " +
            " WHERE expenses.plane_number_id = ?";

            dbcon.set_non_qry(sql);
            dbcon.add_param("@plane_number_id",
                                System.Data.OleDb.OleDbType.Integer, proj.plane_number_id);
            System.Data.OleDb.OleDbDataReader r = null;
            try {
                r = dbcon.execute_reader();
                int rcount = 0;
                progBar.Value = progBar.Minimum;
                while (r.Read()) {
                    row_data.Clear();
                    row_data.Add("totalrows", rows);
                    row_data.Add("table", "expense_line_item");
                    rcount++;
                    row_data.Add("currow", rcount);
                    row_data.Add("exp_line_item_id",
                                dbcon.setReaderInt(ref r,0));
                    row_data.Add("expense_id", dbcon.setReaderInt(ref r,1));
                    row_data.Add("item_quantity",
                                dbcon.setReaderDouble(ref r,2));
                    row_data.Add("item_name",
                                dbcon.setReaderString(ref r,3));
                    row_data.Add("item_cost",
                                dbcon.setReaderDouble(ref r,4));
                    row_data.Add("item_tax",
                                dbcon.setReaderDouble(ref r,5));
                    xmitRow("exp_line_item_id");
                }
            } catch (Exception ex) {
                if (r != null && !r.IsClosed) {
                    r.Close();
                }
                throw ex;
            }
            if (!r.IsClosed) r.Close();
        }

        void connectToServer() {
        }

        /// <summary>
        /// Counts every row of the named table with no plane filter. table_name is joined into the
        /// SQL text, so only literal table names belong here. Returns 0 when the reader yields no
        /// row.
        /// </summary>
        int tableRowCount(string table_name, bool nopni) {
            int rows = 0;
            string sql = "SELECT COUNT(*) AS n FROM " + table_name;
            dbcon.set_non_qry(sql);
            System.Data.OleDb.OleDbDataReader r = dbcon.execute_reader();
            if (r.Read())
                rows = dbcon.setReaderInt(ref r, 0);
            if (!r.IsClosed) r.Close();
            return rows;
        }

        /// <summary>
        /// Same count, limited to rows of this plane. The plane id is joined into the SQL as text,
        /// so the table must have a plane_number_id column or the query fails.
        /// </summary>
        int tableRowCount(string table_name) {
            int rows = 0;
            string sql = "SELECT COUNT(*) AS n FROM " + table_name +
                        " WHERE plane_number_id = " +
                        proj.plane_number_id.ToString();

            dbcon.set_non_qry(sql);
            System.Data.OleDb.OleDbDataReader r = dbcon.execute_reader();
            if (r.Read())
                rows = dbcon.setReaderInt(ref r, 0);
            if (!r.IsClosed) r.Close();
            return rows;
        }

        /// <summary>
        /// Sends the current contents of row_data as one GET and reads a one-line reply. The query
        /// is user_id, then each map entry as name=escaped value in Hashtable enumeration order,
        /// then key_fld naming the row's key column. A partner row therefore ends in something like
        /// partner_id=7&amp;...&amp;key_fld=partner_id.
        /// </summary>
        void xmitRow(string key_fld) {
            // Added to the map itself, so it is escaped and sent like any other field; each sender
            // clears the map per row, so Add never meets a key already present.
            if (transact_id != null)
                row_data.Add("xact_id", transact_id);

            string http_req = "https://sync.example/sync/sync.php?user_id=";
            // The unlock key is appended as it stands, without escaping.
            http_req = http_req + Registration.unlock_key + "&";
            string args = "";
            foreach (string k in row_data.Keys) {
                string arg_name = k;
                string arg_value = row_data[k].ToString();
                // reserved characters such as + and = are escaped too, wide ones as UTF-8
                string arg_encoded = Uri.EscapeDataString(arg_value);
                // Every pair ends in &, so key_fld closes the string with no trailing &.
                args += arg_name + "=" + arg_encoded + "&";
            }
            args += "key_fld=" + key_fld;

            http_req += args;
            Stream istrm = null;
            try {
                WebRequest wrq = WebRequest.Create(http_req);
                // A 5-second timeout. A WebException goes up to the calling xmit method, which
                // closes its reader and rethrows, so the sync stops at this row.
                wrq.Timeout = 5000;
                WebResponse wr = wrq.GetResponse();
                istrm = wr.GetResponseStream();
            } catch (WebException we) {
                throw we;
            }

            // istrm is reached only when GetResponse returned a response.
            StreamReader sr = new StreamReader(istrm);
            string resp = sr.ReadToEnd();
            sr.Close();
            // Lowercased before matching, so the prefixes match in any case; a transaction id
            // taken from the reply is stored lowercased too.
            string ires = resp.ToLower();
            string[] stat;
            char[] split_chars = new char[1];
            char[] split_chars1 = new char[1];
            split_chars[0] = '=';
            split_chars1[0] = ':';
            // Splits on '=': the reply "msg=xactid:AB12" becomes "msg=xactid:ab12" after
            // lowercasing, then ["msg","xactid:ab12"]; the second split on ':' gives
            // ["xactid","ab12"], and transact_id becomes "ab12".
            stat = ires.Split(split_chars);
            // An error reply throws with the text after the first '=', which ends the calling xmit
            // method after it closes its reader.
            if (stat[0] == "error") {
                throw new Exception("Web Sync Error: " + stat[1]);
            } else if (stat[0] == "msg") {
                string[] rc = stat[1].Split(split_chars1);
                if (rc[0] == "xactid") {
                    transact_id = rc[1].Trim();
                }
                // The bar advances only for msg or status replies. WinForms throws
                // ArgumentOutOfRangeException if Value passes Maximum, so callers size the bar to
                // at least the rows they send.
                progBar.Value += 1;
            } else if (stat[0] == "status") {
                progBar.Value += 1;
            }
            // A 1-second pause per row, so 50 rows take at least 50 seconds.
            System.Threading.Thread.Sleep(1000);
        }

        /// <summary>
        /// POSTs the stream as a single multipart/form-data file part named uploadfile, with the
        /// filename taken from row_data["field"]. Returns the reply body as text. row_data entries,
        /// the user id and the plane id travel in the URL query, not in the body.
        /// </summary>
        public string UploadFileEx(System.IO.MemoryStream ms, string contenttype) {
            string url = "https://sync.example/sync/fileup.php";
            string fileFieldName = "uploadfile";
            // A null or empty content type falls back to application/octet-stream.
            if (contenttype == null || contenttype.Length == 0) {
                contenttype = "application/octet-stream";
            }

            try {
                string http_req = "?";
                foreach (string k in row_data.Keys) {
                    http_req += k + "=" + row_data[k] + "&";
                }

                http_req += "user_id=" + Registration.unlock_key +
                        "&plane_number_id=" +
                        proj.plane_number_id.ToString() + "&";
                // For a photo the URL ends like
                // ?field=photo_1&work_log_id=12&user_id=...&plane_number_id=3&.
                Uri myUri = new Uri(url + http_req);

                // Built from the current tick count in hex, so each upload gets its own boundary
                // string.
                string boundary = "----------" +
                    DateTime.Now.Ticks.ToString("x");
                System.Net.HttpWebRequest webrequest =
                    (System.Net.HttpWebRequest)WebRequest.Create(myUri);

                System.Net.CookieContainer cookies =
                    new System.Net.CookieContainer();
                // A fresh container per request, so no cookies carry over from one upload to the
                // next.
                webrequest.CookieContainer = cookies;

                //set mimeboundary for message
                webrequest.ContentType =
                    "multipart/form-data; boundary=" + boundary;
                webrequest.Method = "POST";

                StringBuilder sb = new StringBuilder();
                sb.Append("--");
                sb.Append(boundary);
                sb.Append("\r\n");
                sb.Append("Content-Disposition: form-data; name=\"");
                sb.Append(fileFieldName);
                sb.Append("\"; filename=\"");
                sb.Append(row_data["field"]);
                sb.Append("\"");
                sb.Append("\r\n");
                sb.Append("Content-Type: ");
                sb.Append(contenttype);
                sb.Append("\r\n");
                sb.Append("\r\n");
                string postHeader = sb.ToString();
                byte[] postHeaderBytes =
                    System.Text.Encoding.UTF8.GetBytes(postHeader);

                // Build trailing boundary
                byte[] boundaryBytes =
                    System.Text.Encoding.ASCII.GetBytes("\r\n--" +
                    boundary + "\r\n");

                // ContentLength must equal the bytes actually written, header plus file plus
                // trailer, because HttpWebRequest rejects a body that differs from the declared
                // length.
                long length = postHeaderBytes.Length +
                    ms.Length + boundaryBytes.Length;
                webrequest.ContentLength = length;

                // The bar now counts bytes: a 10,000-byte photo with a 100-byte header and a
                // 44-byte trailer gives Maximum 10,144.
                progBar.Value = 0;
                progBar.Maximum = (int)length;

                webrequest.Timeout = 5000;
                Stream requestStream = webrequest.GetRequestStream();
                // Write out our post header
                requestStream.Write(postHeaderBytes, 0,
                    postHeaderBytes.Length);

                // Write out the file contents
                byte[] buffer =
                    new Byte[Math.Min(4096,
                        (int)ms.Length)];
                int bytesRead = 0;
                // A stream built from a byte array starts at position 0. A 10,000-byte photo uses
                // a 4096-byte buffer and is read in chunks of 4096, 4096 and 1808; an empty stream
                // gets a zero-length buffer, Read returns 0 at once and no file bytes are written.
                while ((bytesRead = ms.Read(buffer, 0, buffer.Length)) != 0) {
                    requestStream.Write(buffer, 0, bytesRead);
                    progBar.Value += bytesRead;
                }

                // Write out the trailing boundary
                requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);
                // With this step Value equals Maximum, since header bytes are not counted and the
                // trailer completes the total.
                progBar.Value += boundaryBytes.Length;
                // The response is requested only after the whole declared body has been written.
                System.Net.WebResponse response = webrequest.GetResponse();
                Stream s = response.GetResponseStream();
                StreamReader sr = new StreamReader(s);
                string upstatus = sr.ReadToEnd();
                sr.Close();
                requestStream.Close();
                // The server's reply text is returned as it stands; xmitPhotos does not look at
                // it.
                return upstatus;
            } catch (WebException we) {
                throw we;
            }
        }
    }
}
