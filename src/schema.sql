-- The database schema: every table and column the program's SQL names. The installer creates a new
-- database from it. Keys autonumber; YESNO and OLEOBJECT are Jet's column types.
CREATE TABLE projects (plane_number_id INTEGER PRIMARY KEY AUTOINCREMENT, kit_reg_num VARCHAR(50),
	kit_manufacturer VARCHAR(50), kit_model VARCHAR(50), kit_serial_number VARCHAR(50), owner_name VARCHAR(50),
	owner_address VARCHAR(50), owner_city VARCHAR(50), owner_state VARCHAR(50), country VARCHAR(50),
	owner_zip VARCHAR(50), engine_type VARCHAR(50), engine_model VARCHAR(50), horse_power VARCHAR(50),
	engine_serial_number VARCHAR(50), prop_manufacturer VARCHAR(50), prop_model_number VARCHAR(50),
	prop_serial_number VARCHAR(50), prop_type VARCHAR(50), isUpdated YESNO DEFAULT 0);
CREATE TABLE registration (reg_id INTEGER PRIMARY KEY AUTOINCREMENT, first_name VARCHAR(50), last_name VARCHAR(50),
	unlock_key VARCHAR(128));
CREATE TABLE frd (idate DATETIME);
CREATE TABLE reminders (reminder_id INTEGER PRIMARY KEY AUTOINCREMENT, reminder_date DATETIME,
	reminder_note VARCHAR(1024), plane_number_id INTEGER);
CREATE TABLE expense_categories (expense_category_id INTEGER PRIMARY KEY AUTOINCREMENT,
	expense_category_name VARCHAR(50));
CREATE TABLE partners (partner_id INTEGER PRIMARY KEY AUTOINCREMENT, partner_name VARCHAR(50),
	partner_active INTEGER DEFAULT 1);
CREATE TABLE work_logs (work_log_id INTEGER PRIMARY KEY AUTOINCREMENT, plane_number_id INTEGER,
	comments VARCHAR(2048), manual_ref_number VARCHAR(50), partner_id INTEGER, picture_status VARCHAR(10),
	pic_view VARCHAR(10), expense_category_id INTEGER, date_of_work DATETIME, number_of_hours DOUBLE,
	short_description VARCHAR(50), entry_order VARCHAR(50), caption_1 VARCHAR(255), caption_2 VARCHAR(255),
	caption_3 VARCHAR(255), photo_1 OLEOBJECT, photo_2 OLEOBJECT, photo_3 OLEOBJECT, photo_1Report OLEOBJECT,
	photo_2Report OLEOBJECT, photo_3Report OLEOBJECT, isUpdated YESNO DEFAULT 0);
CREATE TABLE images (image_id INTEGER PRIMARY KEY AUTOINCREMENT, image_data OLEOBJECT, image_type VARCHAR(50));
CREATE TABLE vendors (vendor_id INTEGER PRIMARY KEY AUTOINCREMENT, plane_number_id INTEGER, vendor_name VARCHAR(50),
	vendor_addr1 VARCHAR(50), vendor_addr2 VARCHAR(50), vendor_city VARCHAR(50), vendor_state VARCHAR(50),
	vendor_zip VARCHAR(20), vendor_url VARCHAR(255), vendor_country VARCHAR(50));
CREATE TABLE vendor_phones (vendor_phone_id INTEGER PRIMARY KEY AUTOINCREMENT, vendor_id INTEGER,
	vendor_contact_name VARCHAR(50), vendor_contact_email VARCHAR(128), phone_description VARCHAR(1),
	phone_number VARCHAR(50), phone_extension VARCHAR(50));
CREATE TABLE vendor_items (vendor_item_id INTEGER PRIMARY KEY AUTOINCREMENT, vendor_id INTEGER,
	item_number VARCHAR(50), item_description VARCHAR(50), vendor_item_notes VARCHAR(1024));
CREATE TABLE expenses (expense_id INTEGER PRIMARY KEY AUTOINCREMENT, plane_number_id INTEGER, expense_date DATETIME,
	vendor_id INTEGER, expense_category_id INTEGER, expense_notes VARCHAR(1024), expense_description VARCHAR(30),
	expense_shipping DOUBLE, expense_total_cost DOUBLE, expense_total_tax DOUBLE);
CREATE TABLE expense_line_item (exp_line_item_id INTEGER PRIMARY KEY AUTOINCREMENT, expense_id INTEGER,
	item_quantity DOUBLE, item_name VARCHAR(50), item_cost DOUBLE, item_tax DOUBLE);
CREATE TABLE maintenance (maintenance_id INTEGER PRIMARY KEY AUTOINCREMENT, plane_number_id INTEGER,
	maintenance_description VARCHAR(50), maintenance_notes VARCHAR(1024), maintenance_date DATETIME,
	time_in_service DOUBLE, time_since_new DOUBLE, meter_time DOUBLE, tach_time DOUBLE);
CREATE TABLE report_control (plane_number_id INTEGER, aux_id INTEGER);
CREATE TABLE test_flights (test_flight_id INTEGER PRIMARY KEY AUTOINCREMENT, plane_number_id INTEGER,
	test_area VARCHAR(50), description VARCHAR(255), flight_number INTEGER, flight_date DATETIME,
	flight_time DOUBLE, temperature DOUBLE);
CREATE TABLE flight_data (flight_data_id INTEGER PRIMARY KEY AUTOINCREMENT, test_flight_id INTEGER,
	altitude DOUBLE, climb_rate DOUBLE, manifold_pressure DOUBLE, rpm DOUBLE, fuel_flow DOUBLE, degree_1 VARCHAR(4),
	cht1 VARCHAR(20), cht2 VARCHAR(20), cht3 VARCHAR(20), cht4 VARCHAR(20), cht5 VARCHAR(20), cht6 VARCHAR(20),
	egt1 VARCHAR(20), egt2 VARCHAR(20), egt3 VARCHAR(20), egt4 VARCHAR(20), egt5 VARCHAR(20), egt6 VARCHAR(20));
CREATE TABLE scenarios (scenario_id INTEGER PRIMARY KEY AUTOINCREMENT, datum_id INTEGER, scenario_desc VARCHAR(50),
	total_arm_weight DOUBLE, total_arm_arm DOUBLE, total_arm_moment DOUBLE);
CREATE TABLE scenario_arms (arms_scenario_id INTEGER PRIMARY KEY AUTOINCREMENT, scenario_id INTEGER,
	arm_desc VARCHAR(50), fuel_type_id INTEGER, fuel_units DOUBLE, weight DOUBLE, arm DOUBLE);
-- Fuel types and their weight in pounds per unit (US gallon; oil by the quart).
CREATE TABLE fuel_types (fuel_type_id INTEGER PRIMARY KEY AUTOINCREMENT, fuel_type_description VARCHAR(50),
	fuel_type_con_factor DOUBLE);
INSERT INTO fuel_types (fuel_type_description, fuel_type_con_factor) VALUES ('100LL Avgas', 6.0);
INSERT INTO fuel_types (fuel_type_description, fuel_type_con_factor) VALUES ('Auto Fuel', 6.0);
INSERT INTO fuel_types (fuel_type_description, fuel_type_con_factor) VALUES ('Jet A', 6.7);
INSERT INTO fuel_types (fuel_type_description, fuel_type_con_factor) VALUES ('Oil (quarts)', 1.875);
