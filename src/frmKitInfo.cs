/*
 * Edits one kit at a time. The selector lists kits by registration number, and picking one loads a
 * ProjectInfo and refills every tab through the single dbconnection the form holds. Grids are
 * filled by fillGrid, which keeps each grid's ids in filledIds; the Save handlers delete the ids
 * that removed() finds missing, then store each remaining row, adding those whose id cell is empty
 * and updating the rest. The loading flag is raised while lists are refilled so that their
 * selection events do not load records partway through. A failed store shows a message and
 * reconnects through storeFailed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace brabefen
{
	/// <summary>
	/// The kit form: a kit selector over a tab per area, the first, Summary, holding the kit's own fields.
	/// </summary>
	public class frmKitInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cboKits;
		private System.Windows.Forms.Label lblSync;
		private System.Windows.Forms.ProgressBar pbSync;
		private System.Windows.Forms.TabControl tabKit;
		private System.Windows.Forms.TabPage tabSummary;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtKitRegNum;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtKitManufacturer;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtKitModel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtKitSerialNumber;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtOwnerName;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtOwnerAddress;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtOwnerCity;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox txtOwnerState;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtCountry;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox txtOwnerZip;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox txtEngineType;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox txtEngineModel;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox txtHorsePower;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox txtEngineSerialNumber;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox txtPropManufacturer;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox txtPropModelNumber;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox txtPropSerialNumber;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox txtPropType;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.GroupBox grpSync;
		private System.Windows.Forms.Label label90;
		private System.Windows.Forms.TextBox txtSyncUser;
		private System.Windows.Forms.Label label91;
		private System.Windows.Forms.TextBox txtSyncPassword;
		private System.Windows.Forms.Button btnSync;
		private System.Windows.Forms.TabPage tabConLog;
		private System.Windows.Forms.DataGridView dgConLog;
		private System.Windows.Forms.Button btnAddLog;
		private System.Windows.Forms.Button btnEditLog;
		private System.Windows.Forms.Button btnDeleteLog;
		private System.Windows.Forms.Button btnWebReport;
		private System.Windows.Forms.Button btnDayReport;
		private System.Windows.Forms.Button btnPublishLog;
		private System.Windows.Forms.Label lblTotalHours;
		private System.Windows.Forms.TabPage tabExpenses;
		private System.Windows.Forms.DataGridView dgExpenses;
		private System.Windows.Forms.Button btnFilter;
		private System.Windows.Forms.Button btnClearFilter;
		private System.Windows.Forms.Button btnVendors;
		private System.Windows.Forms.Button btnPublishExp;
		private System.Windows.Forms.Label lblFilter;
		private System.Windows.Forms.GroupBox grpExpense;
		private System.Windows.Forms.Label label100;
		private System.Windows.Forms.TextBox txtExpDate;
		private System.Windows.Forms.Label label101;
		private System.Windows.Forms.ComboBox cboExpVendor;
		private System.Windows.Forms.Label label102;
		private System.Windows.Forms.ComboBox cboExpCategory;
		private System.Windows.Forms.Label label103;
		private System.Windows.Forms.TextBox txtExpDescription;
		private System.Windows.Forms.Label label104;
		private System.Windows.Forms.TextBox txtExpShipping;
		private System.Windows.Forms.Label label105;
		private System.Windows.Forms.TextBox txtExpNotes;
		private System.Windows.Forms.Label label106;
		private System.Windows.Forms.DataGridView dgLineItems;
		private System.Windows.Forms.Button btnNewExpense;
		private System.Windows.Forms.Button btnSaveExpense;
		private System.Windows.Forms.Button btnDeleteExpense;
		private System.Windows.Forms.TabPage tabMaint;
		private System.Windows.Forms.DataGridView dgMaint;
		private System.Windows.Forms.Button btnSaveMaint;
		private System.Windows.Forms.Button btnMaintReport;
		private System.Windows.Forms.Label lblMaintReport;
		private System.Windows.Forms.Button btnPublishMaint;
		private System.Windows.Forms.TabPage tabFlights;
		private System.Windows.Forms.DataGridView dgFlights;
		private System.Windows.Forms.Button btnSaveFlights;
		private System.Windows.Forms.Button btnPublishFlights;
		private System.Windows.Forms.Label lblReadings;
		private System.Windows.Forms.DataGridView dgReadings;
		private System.Windows.Forms.Button btnSaveReadings;
		private System.Windows.Forms.TabPage tabBalance;
		private System.Windows.Forms.Label label200;
		private System.Windows.Forms.ListBox lstScenarios;
		private System.Windows.Forms.TextBox txtScenarioDesc;
		private System.Windows.Forms.Button btnNewScenario;
		private System.Windows.Forms.Button btnSaveScenario;
		private System.Windows.Forms.Button btnDeleteScenario;
		private System.Windows.Forms.DataGridView dgArms;
		private System.Windows.Forms.GroupBox grpArm;
		private System.Windows.Forms.Label label210;
		private System.Windows.Forms.TextBox txtArmDesc;
		private System.Windows.Forms.Label label211;
		private System.Windows.Forms.ComboBox cboFuelType;
		private System.Windows.Forms.Label label212;
		private System.Windows.Forms.TextBox txtFuelUnits;
		private System.Windows.Forms.Label label213;
		private System.Windows.Forms.TextBox txtArmWeight;
		private System.Windows.Forms.Label label214;
		private System.Windows.Forms.TextBox txtArm;
		private System.Windows.Forms.Button btnNewArm;
		private System.Windows.Forms.Button btnSaveArm;
		private System.Windows.Forms.Button btnDeleteArm;
		private System.Windows.Forms.Label lblTotals;
		private System.Windows.Forms.TabPage tabReminders;
		private System.Windows.Forms.DataGridView dgReminders;
		private System.Windows.Forms.Button btnSaveReminders;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// True while a kit form is open; frmParent opens no second one.
		/// </summary>
		public static bool isShowing = false;
		/// <summary>
		/// One connection object shared by the form and every record class it creates; each reader
		/// taken from it here is closed before the next statement is set.
		/// </summary>
		private dbconnection dbcon = new dbconnection();
		/// <summary>
		/// The kit being shown; a plane_number_id below zero marks a kit not stored yet, and most
		/// handlers return early on it.
		/// </summary>
		private ProjectInfo project;
		/// <summary>
		/// Raised while the kit, expense, scenario or arm lists are refilled, so that their change
		/// events return without loading anything.
		/// </summary>
		private bool loading = false;
		/// <summary>
		/// Rebuilt by showExpense for every expense shown; an expense_id of -1 means the fields
		/// describe a new expense.
		/// </summary>
		private Expenses expense;
		/// <summary>
		/// SQL clause from the filter dialog, passed to Expenses.listExpenses; empty means the
		/// whole list.
		/// </summary>
		private string expFilter = "";
		/// <summary>
		/// The ids (first column) each grid was last filled with; those no longer in it at Save
		/// are the rows the user removed.
		/// </summary>
		private System.Collections.Hashtable filledIds = new System.Collections.Hashtable();
		/// <summary>
		/// Null when no scenario is shown, which the scenario Save and Delete and the arm Save and
		/// Delete handlers test.
		/// </summary>
		private ScenarioArms scenario;
		/// <summary>
		/// Id of the arm shown in the fields below the arm grid, -1 for a new arm not stored yet.
		/// </summary>
		private int armId = -1;

		public frmKitInfo()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cboKits = new System.Windows.Forms.ComboBox();
			this.lblSync = new System.Windows.Forms.Label();
			this.pbSync = new System.Windows.Forms.ProgressBar();
			this.tabKit = new System.Windows.Forms.TabControl();
			this.tabSummary = new System.Windows.Forms.TabPage();
			this.label2 = new System.Windows.Forms.Label();
			this.txtKitRegNum = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtKitManufacturer = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtKitModel = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtKitSerialNumber = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtOwnerName = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtOwnerAddress = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txtOwnerCity = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.txtOwnerState = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.txtCountry = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.txtOwnerZip = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.txtEngineType = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.txtEngineModel = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.txtHorsePower = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.txtEngineSerialNumber = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.txtPropManufacturer = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.txtPropModelNumber = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.txtPropSerialNumber = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.txtPropType = new System.Windows.Forms.TextBox();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.grpSync = new System.Windows.Forms.GroupBox();
			this.label90 = new System.Windows.Forms.Label();
			this.txtSyncUser = new System.Windows.Forms.TextBox();
			this.label91 = new System.Windows.Forms.Label();
			this.txtSyncPassword = new System.Windows.Forms.TextBox();
			this.btnSync = new System.Windows.Forms.Button();
			this.tabConLog = new System.Windows.Forms.TabPage();
			this.dgConLog = new System.Windows.Forms.DataGridView();
			this.btnAddLog = new System.Windows.Forms.Button();
			this.btnEditLog = new System.Windows.Forms.Button();
			this.btnDeleteLog = new System.Windows.Forms.Button();
			this.btnWebReport = new System.Windows.Forms.Button();
			this.btnDayReport = new System.Windows.Forms.Button();
			this.btnPublishLog = new System.Windows.Forms.Button();
			this.lblTotalHours = new System.Windows.Forms.Label();
			this.tabExpenses = new System.Windows.Forms.TabPage();
			this.dgExpenses = new System.Windows.Forms.DataGridView();
			this.btnFilter = new System.Windows.Forms.Button();
			this.btnClearFilter = new System.Windows.Forms.Button();
			this.btnVendors = new System.Windows.Forms.Button();
			this.btnPublishExp = new System.Windows.Forms.Button();
			this.lblFilter = new System.Windows.Forms.Label();
			this.grpExpense = new System.Windows.Forms.GroupBox();
			this.label100 = new System.Windows.Forms.Label();
			this.txtExpDate = new System.Windows.Forms.TextBox();
			this.label101 = new System.Windows.Forms.Label();
			this.cboExpVendor = new System.Windows.Forms.ComboBox();
			this.label102 = new System.Windows.Forms.Label();
			this.cboExpCategory = new System.Windows.Forms.ComboBox();
			this.label103 = new System.Windows.Forms.Label();
			this.txtExpDescription = new System.Windows.Forms.TextBox();
			this.label104 = new System.Windows.Forms.Label();
			this.txtExpShipping = new System.Windows.Forms.TextBox();
			this.label105 = new System.Windows.Forms.Label();
			this.txtExpNotes = new System.Windows.Forms.TextBox();
			this.label106 = new System.Windows.Forms.Label();
			this.dgLineItems = new System.Windows.Forms.DataGridView();
			this.btnNewExpense = new System.Windows.Forms.Button();
			this.btnSaveExpense = new System.Windows.Forms.Button();
			this.btnDeleteExpense = new System.Windows.Forms.Button();
			this.tabMaint = new System.Windows.Forms.TabPage();
			this.dgMaint = new System.Windows.Forms.DataGridView();
			this.btnSaveMaint = new System.Windows.Forms.Button();
			this.btnMaintReport = new System.Windows.Forms.Button();
			this.lblMaintReport = new System.Windows.Forms.Label();
			this.btnPublishMaint = new System.Windows.Forms.Button();
			this.tabFlights = new System.Windows.Forms.TabPage();
			this.dgFlights = new System.Windows.Forms.DataGridView();
			this.btnSaveFlights = new System.Windows.Forms.Button();
			this.btnPublishFlights = new System.Windows.Forms.Button();
			this.lblReadings = new System.Windows.Forms.Label();
			this.dgReadings = new System.Windows.Forms.DataGridView();
			this.btnSaveReadings = new System.Windows.Forms.Button();
			this.tabBalance = new System.Windows.Forms.TabPage();
			this.label200 = new System.Windows.Forms.Label();
			this.lstScenarios = new System.Windows.Forms.ListBox();
			this.txtScenarioDesc = new System.Windows.Forms.TextBox();
			this.btnNewScenario = new System.Windows.Forms.Button();
			this.btnSaveScenario = new System.Windows.Forms.Button();
			this.btnDeleteScenario = new System.Windows.Forms.Button();
			this.dgArms = new System.Windows.Forms.DataGridView();
			this.grpArm = new System.Windows.Forms.GroupBox();
			this.label210 = new System.Windows.Forms.Label();
			this.txtArmDesc = new System.Windows.Forms.TextBox();
			this.label211 = new System.Windows.Forms.Label();
			this.cboFuelType = new System.Windows.Forms.ComboBox();
			this.label212 = new System.Windows.Forms.Label();
			this.txtFuelUnits = new System.Windows.Forms.TextBox();
			this.label213 = new System.Windows.Forms.Label();
			this.txtArmWeight = new System.Windows.Forms.TextBox();
			this.label214 = new System.Windows.Forms.Label();
			this.txtArm = new System.Windows.Forms.TextBox();
			this.btnNewArm = new System.Windows.Forms.Button();
			this.btnSaveArm = new System.Windows.Forms.Button();
			this.btnDeleteArm = new System.Windows.Forms.Button();
			this.lblTotals = new System.Windows.Forms.Label();
			this.tabReminders = new System.Windows.Forms.TabPage();
			this.dgReminders = new System.Windows.Forms.DataGridView();
			this.btnSaveReminders = new System.Windows.Forms.Button();
			this.tabKit.SuspendLayout();
			this.tabSummary.SuspendLayout();
			this.grpSync.SuspendLayout();
			this.tabConLog.SuspendLayout();
			this.tabExpenses.SuspendLayout();
			this.grpExpense.SuspendLayout();
			this.tabMaint.SuspendLayout();
			this.tabFlights.SuspendLayout();
			this.tabBalance.SuspendLayout();
			this.grpArm.SuspendLayout();
			this.tabReminders.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Kit";
			// 
			// cboKits
			// 
			this.cboKits.Location = new System.Drawing.Point(56, 10);
			this.cboKits.Name = "cboKits";
			this.cboKits.Size = new System.Drawing.Size(200, 21);
			this.cboKits.TabIndex = 1;
			this.cboKits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboKits.SelectedIndexChanged += new System.EventHandler(this.cboKits_SelectedIndexChanged);
			// 
			// lblSync
			// 
			this.lblSync.Location = new System.Drawing.Point(440, 14);
			this.lblSync.Name = "lblSync";
			this.lblSync.Size = new System.Drawing.Size(120, 20);
			this.lblSync.TabIndex = 2;
			this.lblSync.Text = "Web log";
			this.lblSync.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// pbSync
			// 
			this.pbSync.Location = new System.Drawing.Point(564, 12);
			this.pbSync.Name = "pbSync";
			this.pbSync.Size = new System.Drawing.Size(284, 20);
			this.pbSync.TabIndex = 3;
			// 
			// tabKit
			// 
			this.tabKit.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.tabSummary,
					this.tabConLog,
					this.tabExpenses,
					this.tabMaint,
					this.tabFlights,
					this.tabBalance,
					this.tabReminders});
			this.tabKit.Location = new System.Drawing.Point(12, 40);
			this.tabKit.Name = "tabKit";
			this.tabKit.Size = new System.Drawing.Size(836, 548);
			this.tabKit.TabIndex = 4;
			// 
			// tabSummary
			// 
			this.tabSummary.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.label2,
					this.txtKitRegNum,
					this.label3,
					this.txtKitManufacturer,
					this.label4,
					this.txtKitModel,
					this.label5,
					this.txtKitSerialNumber,
					this.label6,
					this.txtOwnerName,
					this.label7,
					this.txtOwnerAddress,
					this.label8,
					this.txtOwnerCity,
					this.label9,
					this.txtOwnerState,
					this.label10,
					this.txtCountry,
					this.label11,
					this.txtOwnerZip,
					this.label12,
					this.txtEngineType,
					this.label13,
					this.txtEngineModel,
					this.label14,
					this.txtHorsePower,
					this.label15,
					this.txtEngineSerialNumber,
					this.label16,
					this.txtPropManufacturer,
					this.label17,
					this.txtPropModelNumber,
					this.label18,
					this.txtPropSerialNumber,
					this.label19,
					this.txtPropType,
					this.btnNew,
					this.btnSave,
					this.btnDelete,
					this.grpSync});
			this.tabSummary.Name = "tabSummary";
			this.tabSummary.Size = new System.Drawing.Size(828, 522);
			this.tabSummary.TabIndex = 5;
			this.tabSummary.Text = "Summary";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 20);
			this.label2.TabIndex = 6;
			this.label2.Text = "Registration #";
			// 
			// txtKitRegNum
			// 
			this.txtKitRegNum.Location = new System.Drawing.Point(140, 16);
			this.txtKitRegNum.Name = "txtKitRegNum";
			this.txtKitRegNum.Size = new System.Drawing.Size(240, 20);
			this.txtKitRegNum.TabIndex = 7;
			this.txtKitRegNum.Text = "";
			this.txtKitRegNum.MaxLength = 50;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 50);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 20);
			this.label3.TabIndex = 8;
			this.label3.Text = "Kit Manufacturer";
			// 
			// txtKitManufacturer
			// 
			this.txtKitManufacturer.Location = new System.Drawing.Point(140, 46);
			this.txtKitManufacturer.Name = "txtKitManufacturer";
			this.txtKitManufacturer.Size = new System.Drawing.Size(240, 20);
			this.txtKitManufacturer.TabIndex = 9;
			this.txtKitManufacturer.Text = "";
			this.txtKitManufacturer.MaxLength = 50;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 20);
			this.label4.TabIndex = 10;
			this.label4.Text = "Kit Model";
			// 
			// txtKitModel
			// 
			this.txtKitModel.Location = new System.Drawing.Point(140, 76);
			this.txtKitModel.Name = "txtKitModel";
			this.txtKitModel.Size = new System.Drawing.Size(240, 20);
			this.txtKitModel.TabIndex = 11;
			this.txtKitModel.Text = "";
			this.txtKitModel.MaxLength = 50;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 110);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(120, 20);
			this.label5.TabIndex = 12;
			this.label5.Text = "Kit Serial #";
			// 
			// txtKitSerialNumber
			// 
			this.txtKitSerialNumber.Location = new System.Drawing.Point(140, 106);
			this.txtKitSerialNumber.Name = "txtKitSerialNumber";
			this.txtKitSerialNumber.Size = new System.Drawing.Size(240, 20);
			this.txtKitSerialNumber.TabIndex = 13;
			this.txtKitSerialNumber.Text = "";
			this.txtKitSerialNumber.MaxLength = 50;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 140);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(120, 20);
			this.label6.TabIndex = 14;
			this.label6.Text = "Owner Name";
			// 
			// txtOwnerName
			// 
			this.txtOwnerName.Location = new System.Drawing.Point(140, 136);
			this.txtOwnerName.Name = "txtOwnerName";
			this.txtOwnerName.Size = new System.Drawing.Size(240, 20);
			this.txtOwnerName.TabIndex = 15;
			this.txtOwnerName.Text = "";
			this.txtOwnerName.MaxLength = 50;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 170);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(120, 20);
			this.label7.TabIndex = 16;
			this.label7.Text = "Owner Address";
			// 
			// txtOwnerAddress
			// 
			this.txtOwnerAddress.Location = new System.Drawing.Point(140, 166);
			this.txtOwnerAddress.Name = "txtOwnerAddress";
			this.txtOwnerAddress.Size = new System.Drawing.Size(240, 20);
			this.txtOwnerAddress.TabIndex = 17;
			this.txtOwnerAddress.Text = "";
			this.txtOwnerAddress.MaxLength = 50;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 200);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(120, 20);
			this.label8.TabIndex = 18;
			this.label8.Text = "City";
			// 
			// txtOwnerCity
			// 
			this.txtOwnerCity.Location = new System.Drawing.Point(140, 196);
			this.txtOwnerCity.Name = "txtOwnerCity";
			this.txtOwnerCity.Size = new System.Drawing.Size(240, 20);
			this.txtOwnerCity.TabIndex = 19;
			this.txtOwnerCity.Text = "";
			this.txtOwnerCity.MaxLength = 50;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 230);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(120, 20);
			this.label9.TabIndex = 20;
			this.label9.Text = "State";
			// 
			// txtOwnerState
			// 
			this.txtOwnerState.Location = new System.Drawing.Point(140, 226);
			this.txtOwnerState.Name = "txtOwnerState";
			this.txtOwnerState.Size = new System.Drawing.Size(240, 20);
			this.txtOwnerState.TabIndex = 21;
			this.txtOwnerState.Text = "";
			this.txtOwnerState.MaxLength = 50;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(16, 260);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(120, 20);
			this.label10.TabIndex = 22;
			this.label10.Text = "Country";
			// 
			// txtCountry
			// 
			this.txtCountry.Location = new System.Drawing.Point(140, 256);
			this.txtCountry.Name = "txtCountry";
			this.txtCountry.Size = new System.Drawing.Size(240, 20);
			this.txtCountry.TabIndex = 23;
			this.txtCountry.Text = "";
			this.txtCountry.MaxLength = 50;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(16, 290);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(120, 20);
			this.label11.TabIndex = 24;
			this.label11.Text = "Zip";
			// 
			// txtOwnerZip
			// 
			this.txtOwnerZip.Location = new System.Drawing.Point(140, 286);
			this.txtOwnerZip.Name = "txtOwnerZip";
			this.txtOwnerZip.Size = new System.Drawing.Size(240, 20);
			this.txtOwnerZip.TabIndex = 25;
			this.txtOwnerZip.Text = "";
			this.txtOwnerZip.MaxLength = 50;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(416, 20);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(120, 20);
			this.label12.TabIndex = 26;
			this.label12.Text = "Engine Type";
			// 
			// txtEngineType
			// 
			this.txtEngineType.Location = new System.Drawing.Point(540, 16);
			this.txtEngineType.Name = "txtEngineType";
			this.txtEngineType.Size = new System.Drawing.Size(240, 20);
			this.txtEngineType.TabIndex = 27;
			this.txtEngineType.Text = "";
			this.txtEngineType.MaxLength = 50;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(416, 50);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(120, 20);
			this.label13.TabIndex = 28;
			this.label13.Text = "Engine Model";
			// 
			// txtEngineModel
			// 
			this.txtEngineModel.Location = new System.Drawing.Point(540, 46);
			this.txtEngineModel.Name = "txtEngineModel";
			this.txtEngineModel.Size = new System.Drawing.Size(240, 20);
			this.txtEngineModel.TabIndex = 29;
			this.txtEngineModel.Text = "";
			this.txtEngineModel.MaxLength = 50;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(416, 80);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(120, 20);
			this.label14.TabIndex = 30;
			this.label14.Text = "Horse Power";
			// 
			// txtHorsePower
			// 
			this.txtHorsePower.Location = new System.Drawing.Point(540, 76);
			this.txtHorsePower.Name = "txtHorsePower";
			this.txtHorsePower.Size = new System.Drawing.Size(240, 20);
			this.txtHorsePower.TabIndex = 31;
			this.txtHorsePower.Text = "";
			this.txtHorsePower.MaxLength = 50;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(416, 110);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(120, 20);
			this.label15.TabIndex = 32;
			this.label15.Text = "Engine Serial #";
			// 
			// txtEngineSerialNumber
			// 
			this.txtEngineSerialNumber.Location = new System.Drawing.Point(540, 106);
			this.txtEngineSerialNumber.Name = "txtEngineSerialNumber";
			this.txtEngineSerialNumber.Size = new System.Drawing.Size(240, 20);
			this.txtEngineSerialNumber.TabIndex = 33;
			this.txtEngineSerialNumber.Text = "";
			this.txtEngineSerialNumber.MaxLength = 50;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(416, 140);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(120, 20);
			this.label16.TabIndex = 34;
			this.label16.Text = "Prop Manufacturer";
			// 
			// txtPropManufacturer
			// 
			this.txtPropManufacturer.Location = new System.Drawing.Point(540, 136);
			this.txtPropManufacturer.Name = "txtPropManufacturer";
			this.txtPropManufacturer.Size = new System.Drawing.Size(240, 20);
			this.txtPropManufacturer.TabIndex = 35;
			this.txtPropManufacturer.Text = "";
			this.txtPropManufacturer.MaxLength = 50;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(416, 170);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(120, 20);
			this.label17.TabIndex = 36;
			this.label17.Text = "Prop Model #";
			// 
			// txtPropModelNumber
			// 
			this.txtPropModelNumber.Location = new System.Drawing.Point(540, 166);
			this.txtPropModelNumber.Name = "txtPropModelNumber";
			this.txtPropModelNumber.Size = new System.Drawing.Size(240, 20);
			this.txtPropModelNumber.TabIndex = 37;
			this.txtPropModelNumber.Text = "";
			this.txtPropModelNumber.MaxLength = 50;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(416, 200);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(120, 20);
			this.label18.TabIndex = 38;
			this.label18.Text = "Prop Serial #";
			// 
			// txtPropSerialNumber
			// 
			this.txtPropSerialNumber.Location = new System.Drawing.Point(540, 196);
			this.txtPropSerialNumber.Name = "txtPropSerialNumber";
			this.txtPropSerialNumber.Size = new System.Drawing.Size(240, 20);
			this.txtPropSerialNumber.TabIndex = 39;
			this.txtPropSerialNumber.Text = "";
			this.txtPropSerialNumber.MaxLength = 50;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(416, 230);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(120, 20);
			this.label19.TabIndex = 40;
			this.label19.Text = "Prop Type";
			// 
			// txtPropType
			// 
			this.txtPropType.Location = new System.Drawing.Point(540, 226);
			this.txtPropType.Name = "txtPropType";
			this.txtPropType.Size = new System.Drawing.Size(240, 20);
			this.txtPropType.TabIndex = 41;
			this.txtPropType.Text = "";
			this.txtPropType.MaxLength = 50;
			// 
			// btnNew
			// 
			this.btnNew.Location = new System.Drawing.Point(16, 320);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(80, 24);
			this.btnNew.TabIndex = 42;
			this.btnNew.Text = "New";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(104, 320);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(80, 24);
			this.btnSave.TabIndex = 43;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(192, 320);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(80, 24);
			this.btnDelete.TabIndex = 44;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// grpSync
			// 
			this.grpSync.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.label90,
					this.txtSyncUser,
					this.label91,
					this.txtSyncPassword,
					this.btnSync});
			this.grpSync.Location = new System.Drawing.Point(16, 368);
			this.grpSync.Name = "grpSync";
			this.grpSync.Size = new System.Drawing.Size(384, 112);
			this.grpSync.TabIndex = 45;
			this.grpSync.Text = "Sync with the web log";
			// 
			// label90
			// 
			this.label90.Location = new System.Drawing.Point(8, 24);
			this.label90.Name = "label90";
			this.label90.Size = new System.Drawing.Size(100, 20);
			this.label90.TabIndex = 46;
			this.label90.Text = "User name";
			// 
			// txtSyncUser
			// 
			this.txtSyncUser.Location = new System.Drawing.Point(112, 20);
			this.txtSyncUser.Name = "txtSyncUser";
			this.txtSyncUser.Size = new System.Drawing.Size(200, 20);
			this.txtSyncUser.TabIndex = 47;
			this.txtSyncUser.Text = "";
			// 
			// label91
			// 
			this.label91.Location = new System.Drawing.Point(8, 50);
			this.label91.Name = "label91";
			this.label91.Size = new System.Drawing.Size(100, 20);
			this.label91.TabIndex = 48;
			this.label91.Text = "Password";
			// 
			// txtSyncPassword
			// 
			this.txtSyncPassword.Location = new System.Drawing.Point(112, 46);
			this.txtSyncPassword.Name = "txtSyncPassword";
			this.txtSyncPassword.Size = new System.Drawing.Size(200, 20);
			this.txtSyncPassword.TabIndex = 49;
			this.txtSyncPassword.Text = "";
			this.txtSyncPassword.PasswordChar = '*';
			// 
			// btnSync
			// 
			this.btnSync.Location = new System.Drawing.Point(112, 76);
			this.btnSync.Name = "btnSync";
			this.btnSync.Size = new System.Drawing.Size(80, 24);
			this.btnSync.TabIndex = 50;
			this.btnSync.Text = "Sync";
			this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
			// 
			// tabConLog
			// 
			this.tabConLog.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.dgConLog,
					this.btnAddLog,
					this.btnEditLog,
					this.btnDeleteLog,
					this.btnWebReport,
					this.btnDayReport,
					this.btnPublishLog,
					this.lblTotalHours});
			this.tabConLog.Name = "tabConLog";
			this.tabConLog.Size = new System.Drawing.Size(828, 522);
			this.tabConLog.TabIndex = 51;
			this.tabConLog.Text = "Construction Log";
			// 
			// dgConLog
			// 
			this.dgConLog.Location = new System.Drawing.Point(8, 8);
			this.dgConLog.Name = "dgConLog";
			this.dgConLog.Size = new System.Drawing.Size(812, 440);
			this.dgConLog.TabIndex = 52;
			this.dgConLog.AllowUserToAddRows = false;
			this.dgConLog.AllowUserToDeleteRows = false;
			this.dgConLog.ReadOnly = true;
			this.dgConLog.MultiSelect = false;
			this.dgConLog.RowHeadersVisible = false;
			this.dgConLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgConLog.Columns.Add("work_log_id", "Id");
			this.dgConLog.Columns.Add("date_of_work", "Date");
			this.dgConLog.Columns.Add("picture_status", "Pictures");
			this.dgConLog.Columns.Add("short_description", "Brief Description");
			this.dgConLog.Columns.Add("expense_category_name", "Category");
			this.dgConLog.Columns.Add("manual_ref_number", "Manual Ref #");
			this.dgConLog.Columns.Add("partner_name", "Partner");
			this.dgConLog.Columns.Add("number_of_hours", "Hours");
			this.dgConLog.Columns[0].Visible = false;
			this.dgConLog.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgConLog_CellDoubleClick);
			// 
			// btnAddLog
			// 
			this.btnAddLog.Location = new System.Drawing.Point(8, 456);
			this.btnAddLog.Name = "btnAddLog";
			this.btnAddLog.Size = new System.Drawing.Size(80, 24);
			this.btnAddLog.TabIndex = 53;
			this.btnAddLog.Text = "Add";
			this.btnAddLog.Click += new System.EventHandler(this.btnAddLog_Click);
			// 
			// btnEditLog
			// 
			this.btnEditLog.Location = new System.Drawing.Point(96, 456);
			this.btnEditLog.Name = "btnEditLog";
			this.btnEditLog.Size = new System.Drawing.Size(80, 24);
			this.btnEditLog.TabIndex = 54;
			this.btnEditLog.Text = "Edit";
			this.btnEditLog.Click += new System.EventHandler(this.btnEditLog_Click);
			// 
			// btnDeleteLog
			// 
			this.btnDeleteLog.Location = new System.Drawing.Point(184, 456);
			this.btnDeleteLog.Name = "btnDeleteLog";
			this.btnDeleteLog.Size = new System.Drawing.Size(80, 24);
			this.btnDeleteLog.TabIndex = 55;
			this.btnDeleteLog.Text = "Delete";
			this.btnDeleteLog.Click += new System.EventHandler(this.btnDeleteLog_Click);
			// 
			// btnWebReport
			// 
			this.btnWebReport.Location = new System.Drawing.Point(8, 488);
			this.btnWebReport.Name = "btnWebReport";
			this.btnWebReport.Size = new System.Drawing.Size(96, 24);
			this.btnWebReport.TabIndex = 56;
			this.btnWebReport.Text = "Web Report";
			this.btnWebReport.Click += new System.EventHandler(this.btnWebReport_Click);
			// 
			// btnDayReport
			// 
			this.btnDayReport.Location = new System.Drawing.Point(112, 488);
			this.btnDayReport.Name = "btnDayReport";
			this.btnDayReport.Size = new System.Drawing.Size(96, 24);
			this.btnDayReport.TabIndex = 57;
			this.btnDayReport.Text = "Day Report";
			this.btnDayReport.Click += new System.EventHandler(this.btnDayReport_Click);
			// 
			// btnPublishLog
			// 
			this.btnPublishLog.Location = new System.Drawing.Point(216, 488);
			this.btnPublishLog.Name = "btnPublishLog";
			this.btnPublishLog.Size = new System.Drawing.Size(96, 24);
			this.btnPublishLog.TabIndex = 58;
			this.btnPublishLog.Text = "Publish";
			this.btnPublishLog.Tag = WebSync.TBL_CONLOG;
			this.btnPublishLog.Click += new System.EventHandler(this.btnPublish_Click);
			// 
			// lblTotalHours
			// 
			this.lblTotalHours.Location = new System.Drawing.Point(560, 460);
			this.lblTotalHours.Name = "lblTotalHours";
			this.lblTotalHours.Size = new System.Drawing.Size(260, 20);
			this.lblTotalHours.TabIndex = 59;
			this.lblTotalHours.Text = "";
			this.lblTotalHours.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tabExpenses
			// 
			this.tabExpenses.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.dgExpenses,
					this.btnFilter,
					this.btnClearFilter,
					this.btnVendors,
					this.btnPublishExp,
					this.lblFilter,
					this.grpExpense});
			this.tabExpenses.Name = "tabExpenses";
			this.tabExpenses.Size = new System.Drawing.Size(828, 522);
			this.tabExpenses.TabIndex = 60;
			this.tabExpenses.Text = "Expenses";
			// 
			// dgExpenses
			// 
			this.dgExpenses.Location = new System.Drawing.Point(8, 8);
			this.dgExpenses.Name = "dgExpenses";
			this.dgExpenses.Size = new System.Drawing.Size(812, 196);
			this.dgExpenses.TabIndex = 61;
			this.dgExpenses.AllowUserToAddRows = false;
			this.dgExpenses.AllowUserToDeleteRows = false;
			this.dgExpenses.ReadOnly = true;
			this.dgExpenses.MultiSelect = false;
			this.dgExpenses.RowHeadersVisible = false;
			this.dgExpenses.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgExpenses.Columns.Add("expense_id", "Id");
			this.dgExpenses.Columns.Add("expense_date", "Date");
			this.dgExpenses.Columns.Add("expense_category_name", "Category");
			this.dgExpenses.Columns.Add("vendor_name", "Vendor");
			this.dgExpenses.Columns.Add("expense_description", "Description");
			this.dgExpenses.Columns.Add("expense_shipping", "Shipping");
			this.dgExpenses.Columns.Add("expense_total_cost", "Total Cost");
			this.dgExpenses.Columns.Add("expense_total_tax", "Total Tax");
			this.dgExpenses.Columns[0].Visible = false;
			this.dgExpenses.SelectionChanged += new System.EventHandler(this.dgExpenses_SelectionChanged);
			// 
			// btnFilter
			// 
			this.btnFilter.Location = new System.Drawing.Point(8, 212);
			this.btnFilter.Name = "btnFilter";
			this.btnFilter.Size = new System.Drawing.Size(80, 24);
			this.btnFilter.TabIndex = 62;
			this.btnFilter.Text = "Filter...";
			this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
			// 
			// btnClearFilter
			// 
			this.btnClearFilter.Location = new System.Drawing.Point(96, 212);
			this.btnClearFilter.Name = "btnClearFilter";
			this.btnClearFilter.Size = new System.Drawing.Size(80, 24);
			this.btnClearFilter.TabIndex = 63;
			this.btnClearFilter.Text = "Clear";
			this.btnClearFilter.Click += new System.EventHandler(this.btnClearFilter_Click);
			// 
			// btnVendors
			// 
			this.btnVendors.Location = new System.Drawing.Point(184, 212);
			this.btnVendors.Name = "btnVendors";
			this.btnVendors.Size = new System.Drawing.Size(80, 24);
			this.btnVendors.TabIndex = 64;
			this.btnVendors.Text = "Vendors...";
			this.btnVendors.Click += new System.EventHandler(this.btnVendors_Click);
			// 
			// btnPublishExp
			// 
			this.btnPublishExp.Location = new System.Drawing.Point(740, 212);
			this.btnPublishExp.Name = "btnPublishExp";
			this.btnPublishExp.Size = new System.Drawing.Size(80, 24);
			this.btnPublishExp.TabIndex = 65;
			this.btnPublishExp.Text = "Publish";
			this.btnPublishExp.Tag = WebSync.TBL_EXPENSE;
			this.btnPublishExp.Click += new System.EventHandler(this.btnPublish_Click);
			// 
			// lblFilter
			// 
			this.lblFilter.Location = new System.Drawing.Point(272, 216);
			this.lblFilter.Name = "lblFilter";
			this.lblFilter.Size = new System.Drawing.Size(300, 20);
			this.lblFilter.TabIndex = 66;
			this.lblFilter.Text = "";
			// 
			// grpExpense
			// 
			this.grpExpense.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.label100,
					this.txtExpDate,
					this.label101,
					this.cboExpVendor,
					this.label102,
					this.cboExpCategory,
					this.label103,
					this.txtExpDescription,
					this.label104,
					this.txtExpShipping,
					this.label105,
					this.txtExpNotes,
					this.label106,
					this.dgLineItems,
					this.btnNewExpense,
					this.btnSaveExpense,
					this.btnDeleteExpense});
			this.grpExpense.Location = new System.Drawing.Point(8, 242);
			this.grpExpense.Name = "grpExpense";
			this.grpExpense.Size = new System.Drawing.Size(812, 272);
			this.grpExpense.TabIndex = 67;
			this.grpExpense.Text = "Expense";
			// 
			// label100
			// 
			this.label100.Location = new System.Drawing.Point(8, 24);
			this.label100.Name = "label100";
			this.label100.Size = new System.Drawing.Size(72, 20);
			this.label100.TabIndex = 68;
			this.label100.Text = "Date";
			// 
			// txtExpDate
			// 
			this.txtExpDate.Location = new System.Drawing.Point(84, 20);
			this.txtExpDate.Name = "txtExpDate";
			this.txtExpDate.Size = new System.Drawing.Size(220, 20);
			this.txtExpDate.TabIndex = 69;
			this.txtExpDate.Text = "";
			this.txtExpDate.MaxLength = 30;
			// 
			// label101
			// 
			this.label101.Location = new System.Drawing.Point(8, 50);
			this.label101.Name = "label101";
			this.label101.Size = new System.Drawing.Size(72, 20);
			this.label101.TabIndex = 70;
			this.label101.Text = "Vendor";
			// 
			// cboExpVendor
			// 
			this.cboExpVendor.Location = new System.Drawing.Point(84, 46);
			this.cboExpVendor.Name = "cboExpVendor";
			this.cboExpVendor.Size = new System.Drawing.Size(220, 21);
			this.cboExpVendor.TabIndex = 71;
			this.cboExpVendor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// label102
			// 
			this.label102.Location = new System.Drawing.Point(8, 76);
			this.label102.Name = "label102";
			this.label102.Size = new System.Drawing.Size(72, 20);
			this.label102.TabIndex = 72;
			this.label102.Text = "Category";
			// 
			// cboExpCategory
			// 
			this.cboExpCategory.Location = new System.Drawing.Point(84, 72);
			this.cboExpCategory.Name = "cboExpCategory";
			this.cboExpCategory.Size = new System.Drawing.Size(220, 21);
			this.cboExpCategory.TabIndex = 73;
			this.cboExpCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// label103
			// 
			this.label103.Location = new System.Drawing.Point(8, 102);
			this.label103.Name = "label103";
			this.label103.Size = new System.Drawing.Size(72, 20);
			this.label103.TabIndex = 74;
			this.label103.Text = "Description";
			// 
			// txtExpDescription
			// 
			this.txtExpDescription.Location = new System.Drawing.Point(84, 98);
			this.txtExpDescription.Name = "txtExpDescription";
			this.txtExpDescription.Size = new System.Drawing.Size(220, 20);
			this.txtExpDescription.TabIndex = 75;
			this.txtExpDescription.Text = "";
			this.txtExpDescription.MaxLength = 30;
			// 
			// label104
			// 
			this.label104.Location = new System.Drawing.Point(8, 128);
			this.label104.Name = "label104";
			this.label104.Size = new System.Drawing.Size(72, 20);
			this.label104.TabIndex = 76;
			this.label104.Text = "Shipping";
			// 
			// txtExpShipping
			// 
			this.txtExpShipping.Location = new System.Drawing.Point(84, 124);
			this.txtExpShipping.Name = "txtExpShipping";
			this.txtExpShipping.Size = new System.Drawing.Size(220, 20);
			this.txtExpShipping.TabIndex = 77;
			this.txtExpShipping.Text = "";
			this.txtExpShipping.MaxLength = 30;
			// 
			// label105
			// 
			this.label105.Location = new System.Drawing.Point(8, 154);
			this.label105.Name = "label105";
			this.label105.Size = new System.Drawing.Size(72, 20);
			this.label105.TabIndex = 78;
			this.label105.Text = "Notes";
			// 
			// txtExpNotes
			// 
			this.txtExpNotes.Location = new System.Drawing.Point(84, 150);
			this.txtExpNotes.Name = "txtExpNotes";
			this.txtExpNotes.Size = new System.Drawing.Size(220, 80);
			this.txtExpNotes.TabIndex = 79;
			this.txtExpNotes.Text = "";
			this.txtExpNotes.Multiline = true;
			this.txtExpNotes.MaxLength = 1024;
			// 
			// label106
			// 
			this.label106.Location = new System.Drawing.Point(320, 20);
			this.label106.Name = "label106";
			this.label106.Size = new System.Drawing.Size(300, 16);
			this.label106.TabIndex = 80;
			this.label106.Text = "Line items";
			// 
			// dgLineItems
			// 
			this.dgLineItems.Location = new System.Drawing.Point(320, 38);
			this.dgLineItems.Name = "dgLineItems";
			this.dgLineItems.Size = new System.Drawing.Size(484, 192);
			this.dgLineItems.TabIndex = 81;
			this.dgLineItems.RowHeadersVisible = true;
			this.dgLineItems.Columns.Add("exp_line_item_id", "Id");
			this.dgLineItems.Columns.Add("item_quantity", "Quantity");
			this.dgLineItems.Columns.Add("item_name", "Item");
			this.dgLineItems.Columns.Add("item_cost", "Cost");
			this.dgLineItems.Columns.Add("item_tax", "Tax");
			this.dgLineItems.Columns[0].Visible = false;
			// 
			// btnNewExpense
			// 
			this.btnNewExpense.Location = new System.Drawing.Point(320, 240);
			this.btnNewExpense.Name = "btnNewExpense";
			this.btnNewExpense.Size = new System.Drawing.Size(80, 24);
			this.btnNewExpense.TabIndex = 82;
			this.btnNewExpense.Text = "New";
			this.btnNewExpense.Click += new System.EventHandler(this.btnNewExpense_Click);
			// 
			// btnSaveExpense
			// 
			this.btnSaveExpense.Location = new System.Drawing.Point(408, 240);
			this.btnSaveExpense.Name = "btnSaveExpense";
			this.btnSaveExpense.Size = new System.Drawing.Size(80, 24);
			this.btnSaveExpense.TabIndex = 83;
			this.btnSaveExpense.Text = "Save";
			this.btnSaveExpense.Click += new System.EventHandler(this.btnSaveExpense_Click);
			// 
			// btnDeleteExpense
			// 
			this.btnDeleteExpense.Location = new System.Drawing.Point(496, 240);
			this.btnDeleteExpense.Name = "btnDeleteExpense";
			this.btnDeleteExpense.Size = new System.Drawing.Size(80, 24);
			this.btnDeleteExpense.TabIndex = 84;
			this.btnDeleteExpense.Text = "Delete";
			this.btnDeleteExpense.Click += new System.EventHandler(this.btnDeleteExpense_Click);
			// 
			// tabMaint
			// 
			this.tabMaint.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.dgMaint,
					this.btnSaveMaint,
					this.btnMaintReport,
					this.lblMaintReport,
					this.btnPublishMaint});
			this.tabMaint.Name = "tabMaint";
			this.tabMaint.Size = new System.Drawing.Size(828, 522);
			this.tabMaint.TabIndex = 85;
			this.tabMaint.Text = "Maintenance";
			// 
			// dgMaint
			// 
			this.dgMaint.Location = new System.Drawing.Point(8, 8);
			this.dgMaint.Name = "dgMaint";
			this.dgMaint.Size = new System.Drawing.Size(812, 470);
			this.dgMaint.TabIndex = 86;
			this.dgMaint.AllowUserToAddRows = true;
			this.dgMaint.AllowUserToDeleteRows = true;
			this.dgMaint.RowHeadersVisible = true;
			this.dgMaint.Columns.Add("maintenance_id", "Id");
			this.dgMaint.Columns.Add("maintenance_date", "Date");
			this.dgMaint.Columns.Add("maintenance_description", "Description");
			this.dgMaint.Columns.Add("maintenance_notes", "Notes");
			this.dgMaint.Columns.Add("time_in_service", "Time in Service");
			this.dgMaint.Columns.Add("time_since_new", "Time since New");
			this.dgMaint.Columns.Add("tach_time", "Tach Time");
			this.dgMaint.Columns.Add("meter_time", "Meter Time");
			this.dgMaint.Columns[0].Visible = false;
			// 
			// btnSaveMaint
			// 
			this.btnSaveMaint.Location = new System.Drawing.Point(8, 486);
			this.btnSaveMaint.Name = "btnSaveMaint";
			this.btnSaveMaint.Size = new System.Drawing.Size(80, 24);
			this.btnSaveMaint.TabIndex = 87;
			this.btnSaveMaint.Text = "Save";
			this.btnSaveMaint.Click += new System.EventHandler(this.btnSaveMaint_Click);
			// 
			// btnMaintReport
			// 
			this.btnMaintReport.Location = new System.Drawing.Point(96, 486);
			this.btnMaintReport.Name = "btnMaintReport";
			this.btnMaintReport.Size = new System.Drawing.Size(80, 24);
			this.btnMaintReport.TabIndex = 88;
			this.btnMaintReport.Text = "Report";
			this.btnMaintReport.Click += new System.EventHandler(this.btnMaintReport_Click);
			// 
			// lblMaintReport
			// 
			this.lblMaintReport.Location = new System.Drawing.Point(184, 490);
			this.lblMaintReport.Name = "lblMaintReport";
			this.lblMaintReport.Size = new System.Drawing.Size(400, 20);
			this.lblMaintReport.TabIndex = 89;
			this.lblMaintReport.Text = "";
			// 
			// btnPublishMaint
			// 
			this.btnPublishMaint.Location = new System.Drawing.Point(740, 486);
			this.btnPublishMaint.Name = "btnPublishMaint";
			this.btnPublishMaint.Size = new System.Drawing.Size(80, 24);
			this.btnPublishMaint.TabIndex = 90;
			this.btnPublishMaint.Text = "Publish";
			this.btnPublishMaint.Tag = WebSync.TBL_MAINTENANCE;
			this.btnPublishMaint.Click += new System.EventHandler(this.btnPublish_Click);
			// 
			// tabFlights
			// 
			this.tabFlights.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.dgFlights,
					this.btnSaveFlights,
					this.btnPublishFlights,
					this.lblReadings,
					this.dgReadings,
					this.btnSaveReadings});
			this.tabFlights.Name = "tabFlights";
			this.tabFlights.Size = new System.Drawing.Size(828, 522);
			this.tabFlights.TabIndex = 91;
			this.tabFlights.Text = "Test Flights";
			// 
			// dgFlights
			// 
			this.dgFlights.Location = new System.Drawing.Point(8, 8);
			this.dgFlights.Name = "dgFlights";
			this.dgFlights.Size = new System.Drawing.Size(812, 180);
			this.dgFlights.TabIndex = 92;
			this.dgFlights.AllowUserToAddRows = true;
			this.dgFlights.AllowUserToDeleteRows = false;
			this.dgFlights.MultiSelect = false;
			this.dgFlights.Columns.Add("test_flight_id", "Id");
			this.dgFlights.Columns.Add("flight_number", "Flight #");
			this.dgFlights.Columns.Add("flight_date", "Date");
			this.dgFlights.Columns.Add("test_area", "Test Area");
			this.dgFlights.Columns.Add("description", "Description");
			this.dgFlights.Columns.Add("flight_time", "Flight Time");
			this.dgFlights.Columns.Add("temperature", "Temperature");
			this.dgFlights.Columns[0].Visible = false;
			this.dgFlights.SelectionChanged += new System.EventHandler(this.dgFlights_SelectionChanged);
			// 
			// btnSaveFlights
			// 
			this.btnSaveFlights.Location = new System.Drawing.Point(8, 194);
			this.btnSaveFlights.Name = "btnSaveFlights";
			this.btnSaveFlights.Size = new System.Drawing.Size(96, 24);
			this.btnSaveFlights.TabIndex = 93;
			this.btnSaveFlights.Text = "Add Flights";
			this.btnSaveFlights.Click += new System.EventHandler(this.btnSaveFlights_Click);
			// 
			// btnPublishFlights
			// 
			this.btnPublishFlights.Location = new System.Drawing.Point(740, 194);
			this.btnPublishFlights.Name = "btnPublishFlights";
			this.btnPublishFlights.Size = new System.Drawing.Size(80, 24);
			this.btnPublishFlights.TabIndex = 94;
			this.btnPublishFlights.Text = "Publish";
			this.btnPublishFlights.Tag = WebSync.TBL_TESTFLIGHT;
			this.btnPublishFlights.Click += new System.EventHandler(this.btnPublish_Click);
			// 
			// lblReadings
			// 
			this.lblReadings.Location = new System.Drawing.Point(8, 228);
			this.lblReadings.Name = "lblReadings";
			this.lblReadings.Size = new System.Drawing.Size(400, 16);
			this.lblReadings.TabIndex = 95;
			this.lblReadings.Text = "Readings of the flight selected";
			// 
			// dgReadings
			// 
			this.dgReadings.Location = new System.Drawing.Point(8, 248);
			this.dgReadings.Name = "dgReadings";
			this.dgReadings.Size = new System.Drawing.Size(812, 230);
			this.dgReadings.TabIndex = 96;
			this.dgReadings.AllowUserToAddRows = true;
			this.dgReadings.AllowUserToDeleteRows = true;
			this.dgReadings.RowHeadersVisible = true;
			this.dgReadings.Columns.Add("flight_data_id", "Id");
			this.dgReadings.Columns.Add("altitude", "Altitude");
			this.dgReadings.Columns.Add("climb_rate", "Climb Rate");
			this.dgReadings.Columns.Add("manifold_pressure", "MP");
			this.dgReadings.Columns.Add("rpm", "RPM");
			this.dgReadings.Columns.Add("fuel_flow", "Fuel Flow");
			this.dgReadings.Columns.Add("degree_1", "Deg");
			this.dgReadings.Columns.Add("cht1", "CHT 1");
			this.dgReadings.Columns.Add("cht2", "CHT 2");
			this.dgReadings.Columns.Add("cht3", "CHT 3");
			this.dgReadings.Columns.Add("cht4", "CHT 4");
			this.dgReadings.Columns.Add("cht5", "CHT 5");
			this.dgReadings.Columns.Add("cht6", "CHT 6");
			this.dgReadings.Columns.Add("egt1", "EGT 1");
			this.dgReadings.Columns.Add("egt2", "EGT 2");
			this.dgReadings.Columns.Add("egt3", "EGT 3");
			this.dgReadings.Columns.Add("egt4", "EGT 4");
			this.dgReadings.Columns.Add("egt5", "EGT 5");
			this.dgReadings.Columns.Add("egt6", "EGT 6");
			this.dgReadings.Columns[0].Visible = false;
			// 
			// btnSaveReadings
			// 
			this.btnSaveReadings.Location = new System.Drawing.Point(8, 486);
			this.btnSaveReadings.Name = "btnSaveReadings";
			this.btnSaveReadings.Size = new System.Drawing.Size(96, 24);
			this.btnSaveReadings.TabIndex = 97;
			this.btnSaveReadings.Text = "Save Readings";
			this.btnSaveReadings.Click += new System.EventHandler(this.btnSaveReadings_Click);
			// 
			// tabBalance
			// 
			this.tabBalance.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.label200,
					this.lstScenarios,
					this.txtScenarioDesc,
					this.btnNewScenario,
					this.btnSaveScenario,
					this.btnDeleteScenario,
					this.dgArms,
					this.grpArm,
					this.lblTotals});
			this.tabBalance.Name = "tabBalance";
			this.tabBalance.Size = new System.Drawing.Size(828, 522);
			this.tabBalance.TabIndex = 98;
			this.tabBalance.Text = "Weight and Balance";
			// 
			// label200
			// 
			this.label200.Location = new System.Drawing.Point(8, 8);
			this.label200.Name = "label200";
			this.label200.Size = new System.Drawing.Size(200, 16);
			this.label200.TabIndex = 99;
			this.label200.Text = "Scenarios";
			// 
			// lstScenarios
			// 
			this.lstScenarios.Location = new System.Drawing.Point(8, 28);
			this.lstScenarios.Name = "lstScenarios";
			this.lstScenarios.Size = new System.Drawing.Size(200, 160);
			this.lstScenarios.TabIndex = 100;
			this.lstScenarios.SelectedIndexChanged += new System.EventHandler(this.lstScenarios_SelectedIndexChanged);
			// 
			// txtScenarioDesc
			// 
			this.txtScenarioDesc.Location = new System.Drawing.Point(8, 196);
			this.txtScenarioDesc.Name = "txtScenarioDesc";
			this.txtScenarioDesc.Size = new System.Drawing.Size(200, 20);
			this.txtScenarioDesc.TabIndex = 101;
			this.txtScenarioDesc.Text = "";
			this.txtScenarioDesc.MaxLength = 50;
			// 
			// btnNewScenario
			// 
			this.btnNewScenario.Location = new System.Drawing.Point(8, 224);
			this.btnNewScenario.Name = "btnNewScenario";
			this.btnNewScenario.Size = new System.Drawing.Size(64, 24);
			this.btnNewScenario.TabIndex = 102;
			this.btnNewScenario.Text = "New";
			this.btnNewScenario.Click += new System.EventHandler(this.btnNewScenario_Click);
			// 
			// btnSaveScenario
			// 
			this.btnSaveScenario.Location = new System.Drawing.Point(76, 224);
			this.btnSaveScenario.Name = "btnSaveScenario";
			this.btnSaveScenario.Size = new System.Drawing.Size(64, 24);
			this.btnSaveScenario.TabIndex = 103;
			this.btnSaveScenario.Text = "Save";
			this.btnSaveScenario.Click += new System.EventHandler(this.btnSaveScenario_Click);
			// 
			// btnDeleteScenario
			// 
			this.btnDeleteScenario.Location = new System.Drawing.Point(144, 224);
			this.btnDeleteScenario.Name = "btnDeleteScenario";
			this.btnDeleteScenario.Size = new System.Drawing.Size(64, 24);
			this.btnDeleteScenario.TabIndex = 104;
			this.btnDeleteScenario.Text = "Delete";
			this.btnDeleteScenario.Click += new System.EventHandler(this.btnDeleteScenario_Click);
			// 
			// dgArms
			// 
			this.dgArms.Location = new System.Drawing.Point(220, 8);
			this.dgArms.Name = "dgArms";
			this.dgArms.Size = new System.Drawing.Size(600, 220);
			this.dgArms.TabIndex = 105;
			this.dgArms.AllowUserToAddRows = false;
			this.dgArms.AllowUserToDeleteRows = false;
			this.dgArms.ReadOnly = true;
			this.dgArms.MultiSelect = false;
			this.dgArms.RowHeadersVisible = false;
			this.dgArms.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgArms.Columns.Add("arms_scenario_id", "Id");
			this.dgArms.Columns.Add("arm_desc", "Description");
			this.dgArms.Columns.Add("fuel_type_description", "Fuel");
			this.dgArms.Columns.Add("fuel_units", "Fuel Units");
			this.dgArms.Columns.Add("weight", "Weight");
			this.dgArms.Columns.Add("arm", "Arm");
			this.dgArms.Columns.Add("moment", "Moment");
			this.dgArms.Columns[0].Visible = false;
			this.dgArms.SelectionChanged += new System.EventHandler(this.dgArms_SelectionChanged);
			// 
			// grpArm
			// 
			this.grpArm.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.label210,
					this.txtArmDesc,
					this.label211,
					this.cboFuelType,
					this.label212,
					this.txtFuelUnits,
					this.label213,
					this.txtArmWeight,
					this.label214,
					this.txtArm,
					this.btnNewArm,
					this.btnSaveArm,
					this.btnDeleteArm});
			this.grpArm.Location = new System.Drawing.Point(220, 236);
			this.grpArm.Name = "grpArm";
			this.grpArm.Size = new System.Drawing.Size(600, 120);
			this.grpArm.TabIndex = 106;
			this.grpArm.Text = "Arm";
			// 
			// label210
			// 
			this.label210.Location = new System.Drawing.Point(8, 24);
			this.label210.Name = "label210";
			this.label210.Size = new System.Drawing.Size(80, 20);
			this.label210.TabIndex = 107;
			this.label210.Text = "Description";
			// 
			// txtArmDesc
			// 
			this.txtArmDesc.Location = new System.Drawing.Point(92, 20);
			this.txtArmDesc.Name = "txtArmDesc";
			this.txtArmDesc.Size = new System.Drawing.Size(180, 20);
			this.txtArmDesc.TabIndex = 108;
			this.txtArmDesc.Text = "";
			this.txtArmDesc.MaxLength = 50;
			// 
			// label211
			// 
			this.label211.Location = new System.Drawing.Point(8, 50);
			this.label211.Name = "label211";
			this.label211.Size = new System.Drawing.Size(80, 20);
			this.label211.TabIndex = 109;
			this.label211.Text = "Fuel Type";
			// 
			// cboFuelType
			// 
			this.cboFuelType.Location = new System.Drawing.Point(92, 46);
			this.cboFuelType.Name = "cboFuelType";
			this.cboFuelType.Size = new System.Drawing.Size(180, 21);
			this.cboFuelType.TabIndex = 110;
			this.cboFuelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// label212
			// 
			this.label212.Location = new System.Drawing.Point(8, 76);
			this.label212.Name = "label212";
			this.label212.Size = new System.Drawing.Size(80, 20);
			this.label212.TabIndex = 111;
			this.label212.Text = "Fuel Units";
			// 
			// txtFuelUnits
			// 
			this.txtFuelUnits.Location = new System.Drawing.Point(92, 72);
			this.txtFuelUnits.Name = "txtFuelUnits";
			this.txtFuelUnits.Size = new System.Drawing.Size(180, 20);
			this.txtFuelUnits.TabIndex = 112;
			this.txtFuelUnits.Text = "";
			this.txtFuelUnits.MaxLength = 50;
			// 
			// label213
			// 
			this.label213.Location = new System.Drawing.Point(300, 24);
			this.label213.Name = "label213";
			this.label213.Size = new System.Drawing.Size(80, 20);
			this.label213.TabIndex = 113;
			this.label213.Text = "Weight";
			// 
			// txtArmWeight
			// 
			this.txtArmWeight.Location = new System.Drawing.Point(384, 20);
			this.txtArmWeight.Name = "txtArmWeight";
			this.txtArmWeight.Size = new System.Drawing.Size(180, 20);
			this.txtArmWeight.TabIndex = 114;
			this.txtArmWeight.Text = "";
			this.txtArmWeight.MaxLength = 50;
			// 
			// label214
			// 
			this.label214.Location = new System.Drawing.Point(300, 50);
			this.label214.Name = "label214";
			this.label214.Size = new System.Drawing.Size(80, 20);
			this.label214.TabIndex = 115;
			this.label214.Text = "Arm";
			// 
			// txtArm
			// 
			this.txtArm.Location = new System.Drawing.Point(384, 46);
			this.txtArm.Name = "txtArm";
			this.txtArm.Size = new System.Drawing.Size(180, 20);
			this.txtArm.TabIndex = 116;
			this.txtArm.Text = "";
			this.txtArm.MaxLength = 50;
			// 
			// btnNewArm
			// 
			this.btnNewArm.Location = new System.Drawing.Point(300, 88);
			this.btnNewArm.Name = "btnNewArm";
			this.btnNewArm.Size = new System.Drawing.Size(64, 24);
			this.btnNewArm.TabIndex = 117;
			this.btnNewArm.Text = "New";
			this.btnNewArm.Click += new System.EventHandler(this.btnNewArm_Click);
			// 
			// btnSaveArm
			// 
			this.btnSaveArm.Location = new System.Drawing.Point(372, 88);
			this.btnSaveArm.Name = "btnSaveArm";
			this.btnSaveArm.Size = new System.Drawing.Size(64, 24);
			this.btnSaveArm.TabIndex = 118;
			this.btnSaveArm.Text = "Save";
			this.btnSaveArm.Click += new System.EventHandler(this.btnSaveArm_Click);
			// 
			// btnDeleteArm
			// 
			this.btnDeleteArm.Location = new System.Drawing.Point(444, 88);
			this.btnDeleteArm.Name = "btnDeleteArm";
			this.btnDeleteArm.Size = new System.Drawing.Size(64, 24);
			this.btnDeleteArm.TabIndex = 119;
			this.btnDeleteArm.Text = "Delete";
			this.btnDeleteArm.Click += new System.EventHandler(this.btnDeleteArm_Click);
			// 
			// lblTotals
			// 
			this.lblTotals.Location = new System.Drawing.Point(220, 368);
			this.lblTotals.Name = "lblTotals";
			this.lblTotals.Size = new System.Drawing.Size(600, 20);
			this.lblTotals.TabIndex = 120;
			this.lblTotals.Text = "";
			// 
			// tabReminders
			// 
			this.tabReminders.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.dgReminders,
					this.btnSaveReminders});
			this.tabReminders.Name = "tabReminders";
			this.tabReminders.Size = new System.Drawing.Size(828, 522);
			this.tabReminders.TabIndex = 121;
			this.tabReminders.Text = "Reminders";
			// 
			// dgReminders
			// 
			this.dgReminders.Location = new System.Drawing.Point(8, 8);
			this.dgReminders.Name = "dgReminders";
			this.dgReminders.Size = new System.Drawing.Size(812, 470);
			this.dgReminders.TabIndex = 122;
			this.dgReminders.AllowUserToAddRows = true;
			this.dgReminders.AllowUserToDeleteRows = true;
			this.dgReminders.RowHeadersVisible = true;
			this.dgReminders.Columns.Add("reminder_id", "Id");
			this.dgReminders.Columns.Add("reminder_date", "Date");
			this.dgReminders.Columns.Add("reminder_note", "Note");
			this.dgReminders.Columns[0].Visible = false;
			// 
			// btnSaveReminders
			// 
			this.btnSaveReminders.Location = new System.Drawing.Point(8, 486);
			this.btnSaveReminders.Name = "btnSaveReminders";
			this.btnSaveReminders.Size = new System.Drawing.Size(80, 24);
			this.btnSaveReminders.TabIndex = 123;
			this.btnSaveReminders.Text = "Save";
			this.btnSaveReminders.Click += new System.EventHandler(this.btnSaveReminders_Click);
			// 
			// frmKitInfo
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(860, 600);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.label1,
					this.cboKits,
					this.lblSync,
					this.pbSync,
					this.tabKit});
			this.Name = "frmKitInfo";
			this.Text = "Aircraft Summary";
			this.Load += new System.EventHandler(this.frmKitInfo_Load);
			this.Closed += new System.EventHandler(this.frmKitInfo_Closed);
			this.tabKit.ResumeLayout(false);
			this.tabSummary.ResumeLayout(false);
			this.grpSync.ResumeLayout(false);
			this.tabConLog.ResumeLayout(false);
			this.tabExpenses.ResumeLayout(false);
			this.grpExpense.ResumeLayout(false);
			this.tabMaint.ResumeLayout(false);
			this.tabFlights.ResumeLayout(false);
			this.tabBalance.ResumeLayout(false);
			this.grpArm.ResumeLayout(false);
			this.tabReminders.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmKitInfo_Load(object sender, System.EventArgs e)
		{
			// isShowing is set on Load and cleared on Closed, so it is true from loading until
			// closing.
			isShowing = true;
			updateKits();
		}

		private void frmKitInfo_Closed(object sender, System.EventArgs e)
		{
			isShowing = false;
		}

		/// <summary>
		/// Reloads the kit selector from the current database and shows the first kit.
		/// </summary>
		public void updateKits()
		{
			// An empty name normally matches no kit, since Save refuses a blank registration
			// number, so loadKits falls through to the first kit, or to a blank new kit when there
			// are none.
			loadKits("");
		}

		private void loadKits(string select_kit)
		{
			// Clearing and refilling the items can raise SelectedIndexChanged; the flag makes the
			// handler ignore it.
			loading = true;
			cboKits.Items.Clear();
			dbcon.set_non_qry("SELECT kit_reg_num FROM projects ORDER BY kit_reg_num");
			OleDbDataReader reader = dbcon.execute_reader();
			while (reader.Read())
			{
				cboKits.Items.Add(dbcon.setReaderString(ref reader, 0));
			}
			reader.Close();
			// The flag is lowered before the selection is set, so that this selection does load
			// the kit.
			loading = false;
			// After saving kit N123 the list is rebuilt and N123 is selected again; with no match
			// the first kit is shown, and with no kits a blank one.
			if (cboKits.Items.Contains(select_kit))
				cboKits.SelectedItem = select_kit;
			else if (cboKits.Items.Count > 0)
				cboKits.SelectedIndex = 0;
			else
				newKit();
		}

		private void cboKits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (loading || cboKits.SelectedIndex < 0)
				return;
			// A fresh ProjectInfo is made for each selection so that no field of the previous kit
			// is carried over.
			project = new ProjectInfo(dbcon);
			project.LoadPlane((string)cboKits.SelectedItem);
			showProject();
		}

		/// <summary>
		/// Copies every kit field to the Summary tab, then reloads each other tab for this kit,
		/// dropping any expense filter.
		/// </summary>
		private void showProject()
		{
			txtKitRegNum.Text = project.kit_reg_num;
			txtKitManufacturer.Text = project.kit_manufacturer;
			txtKitModel.Text = project.kit_model;
			txtKitSerialNumber.Text = project.kit_serial_number;
			txtOwnerName.Text = project.owner_name;
			txtOwnerAddress.Text = project.owner_address;
			txtOwnerCity.Text = project.owner_city;
			txtOwnerState.Text = project.owner_state;
			txtCountry.Text = project.country;
			txtOwnerZip.Text = project.owner_zip;
			txtEngineType.Text = project.engine_type;
			txtEngineModel.Text = project.engine_model;
			txtHorsePower.Text = project.horse_power;
			txtEngineSerialNumber.Text = project.engine_serial_number;
			txtPropManufacturer.Text = project.prop_manufacturer;
			txtPropModelNumber.Text = project.prop_model_number;
			txtPropSerialNumber.Text = project.prop_serial_number;
			txtPropType.Text = project.prop_type;
			loadConLog();
			expFilter = "";
			loadExpenses(-1);
			loadMaint();
			loadFlights();
			loadScenarios(-1);
			loadReminders();
		}

		/// <summary>
		/// A ProjectInfo not loaded from the database backs the blank form, and the tabs are
		/// refilled with its id.
		/// </summary>
		private void newKit()
		{
			project = new ProjectInfo(dbcon);
			loading = true;
			// The selector is emptied with the flag raised, so the change event does not load a
			// kit over the blank one.
			cboKits.SelectedIndex = -1;
			loading = false;
			showProject();
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			newKit();
			txtKitRegNum.Focus();
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// The registration number is the only required field, since the selector lists kits by
			// it.
			if (txtKitRegNum.Text.Trim() == "")
			{
				MessageBox.Show("Enter the kit's registration number.", "Input Error", MessageBoxButtons.OK);
				return;
			}
			project.kit_reg_num = txtKitRegNum.Text.Trim();
			project.kit_manufacturer = txtKitManufacturer.Text.Trim();
			project.kit_model = txtKitModel.Text.Trim();
			project.kit_serial_number = txtKitSerialNumber.Text.Trim();
			project.owner_name = txtOwnerName.Text.Trim();
			project.owner_address = txtOwnerAddress.Text.Trim();
			project.owner_city = txtOwnerCity.Text.Trim();
			project.owner_state = txtOwnerState.Text.Trim();
			project.country = txtCountry.Text.Trim();
			project.owner_zip = txtOwnerZip.Text.Trim();
			project.engine_type = txtEngineType.Text.Trim();
			project.engine_model = txtEngineModel.Text.Trim();
			project.horse_power = txtHorsePower.Text.Trim();
			project.engine_serial_number = txtEngineSerialNumber.Text.Trim();
			project.prop_manufacturer = txtPropManufacturer.Text.Trim();
			project.prop_model_number = txtPropModelNumber.Text.Trim();
			project.prop_serial_number = txtPropSerialNumber.Text.Trim();
			project.prop_type = txtPropType.Text.Trim();
			try
			{
				// storePlane writes the trimmed values just copied into project; on failure the
				// form keeps the typed text and reconnects.
				project.storePlane();
			}
			catch (Exception ex)
			{
				storeFailed(ex);
				return;
			}
			// Reloading by the saved registration number puts the kit back in the selector and
			// shows it again, even when the number was changed.
			loadKits(project.kit_reg_num);
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// A kit that was never stored has nothing to delete.
			if (project.plane_number_id < 0)
				return;
			string msg = "Are you sure you want to delete the kit " + project.kit_reg_num + "?";
			if (MessageBox.Show(msg, "Confirm Delete", MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;
			// The kit is deleted by its registration number; then the first remaining kit, or a
			// blank one, is shown.
			project.deletePlane(project.kit_reg_num);
			updateKits();
		}

		/// <summary>
		/// The log is listed in the order frmConlogedit walks it, so a row's index in the grid is
		/// its place there.
		/// </summary>
		private const string LOG_ORDER = "work_logs.date_of_work DESC, work_logs.work_log_id DESC";

		private void loadConLog()
		{
			// The kinds string idsssssn maps the eight selected columns: the id as a whole number,
			// the work date, five text columns, and the hours with two decimals. The INNER JOIN
			// lists only entries whose category exists in expense_categories, while the LEFT JOIN
			// keeps entries that have no partner.
			fillGrid(dgConLog, query("SELECT work_logs.work_log_id, work_logs.date_of_work, work_logs.picture_status, work_logs.short_description, " +
				"expense_categories.expense_category_name, work_logs.manual_ref_number, partners.partner_name, work_logs.number_of_hours " +
				"FROM (work_logs INNER JOIN expense_categories ON work_logs.expense_category_id=expense_categories.expense_category_id) " +
				"LEFT JOIN partners ON work_logs.partner_id=partners.partner_id WHERE work_logs.plane_number_id=? ORDER BY " + LOG_ORDER,
				project.plane_number_id), "idsssssn");
			// F formats with two decimals, so 12.5 hours shows as 12.50.
			lblTotalHours.Text = "Total Hours: " + ConLogEntry.totalHours(ref dbcon, project.plane_number_id, "").ToString("F");
		}

		/// <summary>
		/// The work_log_id of the entry selected, or -1 with a message when none is.
		/// </summary>
		private int selectedLogId()
		{
			// CurrentRow is null when the grid is empty.
			if (dgConLog.CurrentRow == null)
			{
				MessageBox.Show("Select a construction log entry first.", "Construction Log", MessageBoxButtons.OK);
				return -1;
			}
			// The id sits in the hidden first column.
			return Convert.ToInt32(dgConLog.CurrentRow.Cells[0].Value);
		}

		private void btnAddLog_Click(object sender, System.EventArgs e)
		{
			if (project.plane_number_id < 0)
				return;
			frmConlogedit edit = new frmConlogedit();
			// In add mode there is no entry id and no row index, hence the two -1 values;
			// LOG_ORDER lets the editor walk the entries in the grid's order.
			edit.Show(ref project, frmConlogedit.ADD_MODE, -1, -1, LOG_ORDER);
			// After the editor returns, every tab is reloaded as showProject does it, and the
			// expense filter is dropped.
			loadConLog();
			expFilter = "";
			loadExpenses(-1);
			loadMaint();
			loadFlights();
			loadScenarios(-1);
			loadReminders();
		}

		private void btnEditLog_Click(object sender, System.EventArgs e)
		{
			int id = selectedLogId();
			if (id < 0)
				return;
			frmConlogedit edit = new frmConlogedit();
			// The row index is passed along with the id; together with LOG_ORDER it places the
			// entry among its neighbours in the editor.
			edit.Show(ref project, frmConlogedit.EDIT_MODE, id, dgConLog.CurrentRow.Index, LOG_ORDER);
			loadConLog();
			expFilter = "";
			loadExpenses(-1);
			loadMaint();
			loadFlights();
			loadScenarios(-1);
			loadReminders();
		}

		private void dgConLog_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			// A double click on the header row has RowIndex -1 and opens nothing.
			if (e.RowIndex >= 0)
				btnEditLog_Click(sender, e);
		}

		private void btnDeleteLog_Click(object sender, System.EventArgs e)
		{
			int id = selectedLogId();
			if (id < 0)
				return;
			if (MessageBox.Show("Are you sure you want to delete this construction log entry?", "Confirm Delete", MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;
			// The entry is deleted by id on the shared connection, and then every tab reloads.
			ConLogEntry.deleteRecord(ref dbcon, id);
			loadConLog();
			expFilter = "";
			loadExpenses(-1);
			loadMaint();
			loadFlights();
			loadScenarios(-1);
			loadReminders();
		}

		/// <summary>
		/// Opens a report page the way the shell opens a document.
		/// </summary>
		private void openPage(string page)
		{
			// Backslashes become the platform's separator, a change that does nothing where that
			// separator is already a backslash.
			page = page.Replace('\\', System.IO.Path.DirectorySeparatorChar);
			try
			{
				// Process.Start, given a file path, opens the file with the program that the shell
				// associates with its type.
				System.Diagnostics.Process.Start(page);
			}
			catch (Exception)
			{
				// When nothing can open the page, the user is told where it is.
				MessageBox.Show("The report was written to " + page, "Report", MessageBoxButtons.OK);
			}
		}

		private void btnWebReport_Click(object sender, System.EventArgs e)
		{
			if (project.plane_number_id < 0)
				return;
			try
			{
				// The report is built for this kit with HTML_RPT_DIR, and only when that succeeds
				// is detail.html in that folder opened.
				HtmlConLog report = new HtmlConLog(ref dbcon, ConfigInfo.HTML_RPT_DIR, project.plane_number_id);
				report.report2();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unable to write the report: " + ex.Message, "Application Error", MessageBoxButtons.OK);
				return;
			}
			openPage(ConfigInfo.HTML_RPT_DIR + "\\detail.html");
		}

		private void btnDayReport_Click(object sender, System.EventArgs e)
		{
			int id = selectedLogId();
			if (id < 0)
				return;
			try
			{
				SingleDayReport report = new SingleDayReport(ref dbcon, ref project);
				// The day report is built for the id of the selected log entry.
				report.dumpReport(id);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unable to write the report: " + ex.Message, "Application Error", MessageBoxButtons.OK);
				return;
			}
			// The page opened is a fixed path, not one taken from the report object.
			openPage("\\Quavifen Internet Files\\single.html");
		}

		/// <summary>
		/// Fills a drop-down from a reader of id and name, after the item first if one is given,
		/// selecting the row whose id is select_id.
		/// </summary>
		private void fillCombo(ComboBox cbo, OleDbDataReader reader, int select_id, ComboItems first = null)
		{
			// The optional first item goes in ahead of the rows, as (none) does for the fuel type.
			cbo.Items.Clear();
			if (first != null)
				cbo.Items.Add(first);
			while (reader.Read())
				cbo.Items.Add(new ComboItems(dbcon.setReaderInt(ref reader, 0).ToString(), dbcon.setReaderString(ref reader, 1)));
			reader.Close();
			// Selection matches by id text: vendor_id 7 selects the item whose Data is 7, and with
			// no match nothing is selected, so comboId later yields -1.
			foreach (ComboItems ci in cbo.Items)
			{
				if (ci.Data == select_id.ToString())
					cbo.SelectedItem = ci;
			}
		}

		private static int comboId(ComboBox cbo)
		{
			ComboItems ci = (ComboItems)cbo.SelectedItem;
			// No selection gives -1; the (none) fuel item gives 0.
			return ci == null ? -1 : Convert.ToInt32(ci.Data);
		}

		private void loadExpenseCombos()
		{
			// Vendors are listed per kit and categories for all kits; both drop-downs select by
			// the ids held in expense, so expense must be set first.
			dbcon.set_non_qry("SELECT vendor_id, vendor_name FROM vendors WHERE plane_number_id = ? ORDER BY vendor_name");
			dbcon.add_param("@plane_number_id", OleDbType.Integer, project.plane_number_id);
			fillCombo(cboExpVendor, dbcon.execute_reader(), expense.vendor_id);
			dbcon.set_non_qry("SELECT expense_category_id, expense_category_name FROM expense_categories ORDER BY expense_category_name");
			fillCombo(cboExpCategory, dbcon.execute_reader(), expense.expense_category_id);
		}

		/// <summary>
		/// Lists the kit's expenses that the filter keeps and shows the one whose id is select_id,
		/// or a new one.
		/// </summary>
		private void loadExpenses(int select_id)
		{
			// Rows.Clear and setting CurrentCell raise SelectionChanged; the flag stops that from
			// loading an expense for each row.
			loading = true;
			dgExpenses.Rows.Clear();
			OleDbDataReader reader = Expenses.listExpenses(ref dbcon, project.plane_number_id, expFilter);
			while (reader.Read())
			{
				int id = dbcon.setReaderInt(ref reader, 0);
				int row = dgExpenses.Rows.Add(new object[] { id, dbcon.setReaderDate(ref reader, 1).ToShortDateString(),
					dbcon.setReaderString(ref reader, 2), dbcon.setReaderString(ref reader, 3), dbcon.setReaderString(ref reader, 4),
					dbcon.setReaderDouble(ref reader, 5).ToString("F"), dbcon.setReaderDouble(ref reader, 6).ToString("F"),
					dbcon.setReaderDouble(ref reader, 7).ToString("F") });
				if (id == select_id)
					dgExpenses.CurrentCell = dgExpenses.Rows[row].Cells[1];
			}
			reader.Close();
			// With no id asked for, the first row, which the grid highlights by itself, is
			// unselected so that no expense looks picked.
			if (select_id < 0)
				dgExpenses.ClearSelection();
			lblFilter.Text = expFilter == "" ? "" : "The list is filtered.";
			loading = false;
			// The flag is lowered first; select_id is shown even when the filter keeps it out of
			// the list.
			showExpense(select_id);
		}

		private void showExpense(int id)
		{
			expense = new Expenses(dbcon);
			expense.plane_number_id = project.plane_number_id;
			expense.expense_date = DateTime.Today;
			// An id of -1, or one that loadExpense cannot find, leaves a new expense dated today
			// with id -1.
			if (id < 0 || !expense.loadExpense(id))
				expense.expense_id = -1;
			txtExpDate.Text = expense.expense_date.ToShortDateString();
			txtExpDescription.Text = expense.expense_description;
			txtExpShipping.Text = expense.expense_shipping.ToString("F");
			txtExpNotes.Text = expense.expense_notes;
			loadExpenseCombos();
			// insnn gives the id, then the quantity, cost and tax with two decimals and the item
			// name as text; the fill also records the line item ids for removed().
			fillGrid(dgLineItems, query("SELECT exp_line_item_id, item_quantity, item_name, item_cost, item_tax FROM expense_line_item " +
				"WHERE expense_id = ? ORDER BY exp_line_item_id", expense.expense_id), "insnn");
		}

		private void dgExpenses_SelectionChanged(object sender, System.EventArgs e)
		{
			// Refills raise this event too; the flag, or an empty grid, makes it do nothing.
			if (loading || dgExpenses.CurrentRow == null)
				return;
			showExpense(Convert.ToInt32(dgExpenses.CurrentRow.Cells[0].Value));
		}

		private void btnNewExpense_Click(object sender, System.EventArgs e)
		{
			loading = true;
			// The highlight is cleared with the flag up, so showExpense runs once, for a new
			// expense.
			dgExpenses.ClearSelection();
			loading = false;
			showExpense(-1);
			txtExpDate.Focus();
		}

		private void btnSaveExpense_Click(object sender, System.EventArgs e)
		{
			if (project.plane_number_id < 0)
				return;
			// The checks run before any field is copied, so an error leaves expense untouched.
			if (!MiscUtils.isDate(txtExpDate.Text.Trim()))
			{
				MessageBox.Show("The date you entered is not a valid date representation.", "Input Error", MessageBoxButtons.OK);
				return;
			}
			if (txtExpShipping.Text.Trim() != "" && !MiscUtils.isFloat(txtExpShipping.Text.Trim()))
			{
				MessageBox.Show("The shipping field must be numeric.", "Input Error", MessageBoxButtons.OK);
				return;
			}
			// Line items have no date column (0) and must be numeric, or blank, in quantity, cost
			// and tax.
			if (!checkGrid(dgLineItems, 0, 1, 3, 4))
				return;
			expense.expense_date = MiscUtils.StringToDate(txtExpDate.Text.Trim());
			expense.vendor_id = comboId(cboExpVendor);
			expense.expense_category_id = comboId(cboExpCategory);
			expense.expense_description = txtExpDescription.Text.Trim();
			expense.expense_notes = txtExpNotes.Text.Trim();
			expense.expense_shipping = MiscUtils.StringToDouble(txtExpShipping.Text.Trim());
			try
			{
				// The flag is 0 for a new expense and 1 for a stored one; the line items follow,
				// each stored with its own row id, -1 for a row typed in and not yet saved.
				expense.storeExpense(expense.expense_id < 0 ? 0 : 1);
				// Rows the user removed are deleted before the remaining rows are stored.
				foreach (int id in removed(dgLineItems))
					expense.deleteLineItem(id);
				foreach (DataGridViewRow row in dgLineItems.Rows)
				{
					if (!row.IsNewRow)
						expense.storeLineItem(rowId(row), num(row, 1), cell(row, 2), num(row, 3), num(row, 4));
				}
				// Totals are summed after all line items are stored, so they include this save's
				// changes.
				expense.updateExpenseTotals();
			}
			catch (Exception ex)
			{
				// A failure stops the save partway; steps already done stay stored, and the grid
				// is not reloaded.
				storeFailed(ex);
				return;
			}
			// The reload selects by expense.expense_id, so a new expense comes back selected only
			// if storing set its id.
			loadExpenses(expense.expense_id);
		}

		private void btnDeleteExpense_Click(object sender, System.EventArgs e)
		{
			if (expense.expense_id < 0)
				return;
			if (MessageBox.Show("Are you sure you want to delete this expense and its line items?", "Confirm Delete", MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;
			expense.deleteExpense(expense.expense_id);
			expense.deleteLineItem(-1);
			// The emptied fields describe a new expense, and no row is selected afterward.
			loadExpenses(-1);
		}

		/// <summary>
		/// The filter dialog builds a clause that is appended to the list's own SQL; leaving it
		/// with nothing chosen keeps the list as it is.
		/// </summary>
		private void btnFilter_Click(object sender, System.EventArgs e)
		{
			if (project.plane_number_id < 0)
				return;
			frmExpFilter filter = new frmExpFilter();
			// The current filter goes to the dialog, and its exp_filter is read once the dialog
			// returns.
			filter.Show(ref project, frmExpFilter.ADD_MODE, -1, -1, expFilter);
			if (filter.exp_filter == "")
				return;
			expFilter = filter.exp_filter;
			loadExpenses(-1);
		}

		private void btnClearFilter_Click(object sender, System.EventArgs e)
		{
			// Clearing the filter reloads the expenses and the tabs after them, but not the
			// construction log.
			expFilter = "";
			loadExpenses(-1);
			loadMaint();
			loadFlights();
			loadScenarios(-1);
			loadReminders();
		}

		private void btnVendors_Click(object sender, System.EventArgs e)
		{
			if (project.plane_number_id < 0)
				return;
			frmVendors vendors = new frmVendors();
			vendors.Show(project.kit_reg_num);
			// The choices now on screen are copied into expense first, because the refill
			// reselects by its ids; without this a choice made but not saved would revert.
			expense.vendor_id = comboId(cboExpVendor);
			expense.expense_category_id = comboId(cboExpCategory);
			loadExpenseCombos();
		}
		/// <summary>
		/// Runs a query with one integer parameter.
		/// </summary>
		private OleDbDataReader query(string sql, int id)
		{
			// The single ? is bound by position to id.
			dbcon.set_non_qry(sql);
			dbcon.add_param("@id", OleDbType.Integer, id);
			return dbcon.execute_reader();
		}

		/// <summary>
		/// Fills a grid from a reader, one letter of kinds a column: i an id or whole number, d a
		/// date, n a number shown with two decimals, s text.
		/// </summary>
		private void fillGrid(DataGridView grid, OleDbDataReader reader, string kinds)
		{
			grid.Rows.Clear();
			System.Collections.ArrayList ids = new System.Collections.ArrayList();
			// Each fill replaces the grid's id list, so removed() compares against the latest
			// fill.
			filledIds[grid] = ids;
			while (reader.Read())
			{
				// kinds must name one kind per column, in the reader's column order; a shorter
				// string leaves the later columns out.
				object[] values = new object[kinds.Length];
				for (int c = 0; c < kinds.Length; c++)
				{
					switch (kinds[c])
					{
						case 'i': values[c] = dbcon.setReaderInt(ref reader, c); break;
						case 'd': values[c] = dbcon.setReaderDate(ref reader, c).ToShortDateString(); break;
						case 'n': values[c] = dbcon.setReaderDouble(ref reader, c).ToString("F"); break;
						default: values[c] = dbcon.setReaderString(ref reader, c); break;
					}
				}
				// The id is read back from the added row's first cell, so the ids are recorded as
				// the grid holds them.
				ids.Add(rowId(grid.Rows[grid.Rows.Add(values)]));
			}
			reader.Close();
		}

		private System.Collections.ArrayList removed(DataGridView grid)
		{
			// A copy of the recorded ids is reduced by every id still in the grid, and what is
			// left was deleted by the user. If the grid was filled with 4, 7 and 9 and row 7 was
			// then deleted, the result is [7]. New rows have id -1, which is not in the list, so
			// Remove ignores them.
			System.Collections.ArrayList ids = new System.Collections.ArrayList((System.Collections.ArrayList)filledIds[grid]);
			foreach (DataGridViewRow row in grid.Rows)
				ids.Remove(rowId(row));
			return ids;
		}

		private static string cell(DataGridViewRow row, int c)
		{
			// A null cell, as in a new row, becomes an empty string rather than throwing.
			return Convert.ToString(row.Cells[c].Value).Trim();
		}

		private static double num(DataGridViewRow row, int c)
		{
			return MiscUtils.StringToDouble(cell(row, c));
		}

		/// <summary>
		/// The row's id, or -1 for a row added in the grid and not stored yet.
		/// </summary>
		private static int rowId(DataGridViewRow row)
		{
			return row.Cells[0].Value == null ? -1 : Convert.ToInt32(row.Cells[0].Value);
		}

		/// <summary>
		/// Checks that every row holds a date in column dateCol (0 for none) and a number, or
		/// nothing, in each of numberCols; says which field is wrong and returns false otherwise.
		/// </summary>
		private static bool checkGrid(DataGridView grid, int dateCol, params int[] numberCols)
		{
			foreach (DataGridViewRow row in grid.Rows)
			{
				// The grid's blank new row is skipped.
				if (row.IsNewRow)
					continue;
				// Column 0 holds the id, so 0 can stand for no date column; a blank date fails,
				// while a blank number passes.
				if (dateCol > 0 && !MiscUtils.isDate(cell(row, dateCol)))
				{
					MessageBox.Show("The date you entered is not a valid date representation.", "Input Error", MessageBoxButtons.OK);
					return false;
				}
				foreach (int c in numberCols)
				{
					if (cell(row, c) != "" && !MiscUtils.isFloat(cell(row, c)))
					{
						// The message names the column by its header, for example Tach Time.
						MessageBox.Show("The " + grid.Columns[c].HeaderText + " field must be numeric.", "Input Error", MessageBoxButtons.OK);
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// The classes close the connection when a statement fails; it is opened again here.
		/// </summary>
		private void storeFailed(Exception ex)
		{
			MessageBox.Show("Unable to store the record: " + ex.Message, "Application Error", MessageBoxButtons.OK);
			dbcon.connect();
		}

		private void loadMaint()
		{
			// idssnnnn: the id, the date, the description and notes as text, and the four times
			// with two decimals.
			fillGrid(dgMaint, query("SELECT maintenance_id, maintenance_date, maintenance_description, maintenance_notes, time_in_service, " +
				"time_since_new, tach_time, meter_time FROM maintenance WHERE plane_number_id = ? ORDER BY maintenance_date DESC",
				project.plane_number_id), "idssnnnn");
		}

		private void btnSaveMaint_Click(object sender, System.EventArgs e)
		{
			// A date in column 1 is required, and the four time columns must be numeric or blank.
			if (project.plane_number_id < 0 || !checkGrid(dgMaint, 1, 4, 5, 6, 7))
				return;
			try
			{
				foreach (int id in removed(dgMaint))
					new Maintenance(dbcon).deleteRecord(id);
				foreach (DataGridViewRow row in dgMaint.Rows)
				{
					if (row.IsNewRow)
						continue;
					Maintenance m = new Maintenance(dbcon);
					// A stored row is loaded first so that fields not shown in the grid keep their
					// values.
					if (rowId(row) > 0)
						m.loadRecord(rowId(row));
					m.plane_number_id = project.plane_number_id;
					m.maintenance_date = MiscUtils.StringToDate(cell(row, 1));
					m.maintenance_description = cell(row, 2);
					m.maintenance_notes = cell(row, 3);
					m.time_in_service = num(row, 4);
					m.time_since_new = num(row, 5);
					m.tach_time = num(row, 6);
					m.meter_time = num(row, 7);
					// 1 updates a stored row and 0 adds a new one. A failure stops the loop, but
					// the rows already stored stay; the grid is reloaded from the database either
					// way, which drops unsaved edits.
					m.storeRecord(rowId(row) > 0 ? 1 : 0);
				}
			}
			catch (Exception ex)
			{
				storeFailed(ex);
			}
			loadMaint();
		}

		/// <summary>
		/// The report reads its kit from report_control. The report engine is not part of this
		/// machine's build (see stubs/Crystal), so the report renders nothing here.
		/// </summary>
		private void btnMaintReport_Click(object sender, System.EventArgs e)
		{
			if (project.plane_number_id < 0)
				return;
			// Written first, so that the report created next reads this kit.
			new ReportControl(dbcon).setReportControl(project.plane_number_id, 0);
			new CachedMaintReport().CreateReport();
			lblMaintReport.Text = "The maintenance report of " + project.kit_reg_num + " went to the report engine.";
		}

		private void loadFlights()
		{
			// iidssnn: the flight number is a whole number, and the time and temperature get two
			// decimals.
			fillGrid(dgFlights, query("SELECT test_flight_id, flight_number, flight_date, test_area, description, flight_time, temperature " +
				"FROM test_flights WHERE plane_number_id = ? ORDER BY flight_date, flight_number", project.plane_number_id), "iidssnn");
			// stored flights are only listed; new ones are added in the grid's last row
			foreach (DataGridViewRow row in dgFlights.Rows)
				row.ReadOnly = !row.IsNewRow;
			// Readings follow the current flight, which refilling the grid may change.
			loadReadings();
		}

		private int flightId()
		{
			// -1 both when no row is current and when the current row is the new, unsaved flight.
			return dgFlights.CurrentRow == null ? -1 : rowId(dgFlights.CurrentRow);
		}

		private void dgFlights_SelectionChanged(object sender, System.EventArgs e)
		{
			// This can fire before any kit is loaded, while project is still null.
			if (project != null)
				loadReadings();
		}

		private void loadReadings()
		{
			fillGrid(dgReadings, query("SELECT flight_data_id, altitude, climb_rate, manifold_pressure, rpm, fuel_flow, degree_1, " +
				"cht1, cht2, cht3, cht4, cht5, cht6, egt1, egt2, egt3, egt4, egt5, egt6 FROM flight_data WHERE test_flight_id = ? " +
				"ORDER BY flight_data_id", flightId()), "innnnnsssssssssssss");
			// Readings can be edited only while a stored flight is current.
			dgReadings.Enabled = flightId() > 0;
		}

		private void btnSaveFlights_Click(object sender, System.EventArgs e)
		{
			// A flight date in column 2 is required; the flight number, time and temperature must
			// be numeric or blank.
			if (project.plane_number_id < 0 || !checkGrid(dgFlights, 2, 1, 5, 6))
				return;
			try
			{
				foreach (DataGridViewRow row in dgFlights.Rows)
				{
					// Only rows without an id are inserted; stored flights are read-only and are
					// never updated or deleted here.
					if (row.IsNewRow || rowId(row) > 0)
						continue;
					dbcon.set_non_qry("INSERT INTO test_flights (plane_number_id, flight_number, flight_date, test_area, description, " +
						"flight_time, temperature) VALUES (?,?,?,?,?,?,?)");
					dbcon.add_param("@plane_number_id", OleDbType.Integer, project.plane_number_id);
					// The cast drops the fraction, so 3.7 is stored as flight 3.
					dbcon.add_param("@flight_number", OleDbType.Integer, (int)num(row, 1));
					dbcon.add_param("@flight_date", OleDbType.Date, MiscUtils.StringToDate(cell(row, 2)));
					dbcon.add_param("@test_area", OleDbType.VarChar, 50, cell(row, 3));
					dbcon.add_param("@description", OleDbType.VarChar, 255, cell(row, 4));
					dbcon.add_param("@flight_time", OleDbType.Double, num(row, 5));
					dbcon.add_param("@temperature", OleDbType.Double, num(row, 6));
					// Each new flight is inserted as its own statement, so a failure leaves the
					// earlier ones stored.
					dbcon.execute_non_qry();
				}
			}
			catch (Exception ex)
			{
				storeFailed(ex);
			}
			loadFlights();
		}

		private void btnSaveReadings_Click(object sender, System.EventArgs e)
		{
			int flight = flightId();
			// Only columns 1 to 5 are checked as numbers; columns 6 to 18 are kept as text.
			if (flight < 0 || !checkGrid(dgReadings, 0, 1, 2, 3, 4, 5))
				return;
			try
			{
				foreach (int id in removed(dgReadings))
					AltReading.deleteRecord(ref dbcon, id);
				foreach (DataGridViewRow row in dgReadings.Rows)
				{
					if (row.IsNewRow)
						continue;
					AltReading r = new AltReading(dbcon);
					// rowId gives -1 here for a reading not stored yet, and such a reading goes to
					// storeRecord with flag 0.
					r.flight_data_id = rowId(row);
					r.test_flight_id = flight;
					r.altitude = num(row, 1);
					r.climb_rate = num(row, 2);
					r.manifold_pressure = num(row, 3);
					r.rpm = num(row, 4);
					r.fuel_flow = num(row, 5);
					r.degree_1 = cell(row, 6);
					r.cht1 = cell(row, 7);
					r.cht2 = cell(row, 8);
					r.cht3 = cell(row, 9);
					r.cht4 = cell(row, 10);
					r.cht5 = cell(row, 11);
					r.cht6 = cell(row, 12);
					r.egt1 = cell(row, 13);
					r.egt2 = cell(row, 14);
					r.egt3 = cell(row, 15);
					r.egt4 = cell(row, 16);
					r.egt5 = cell(row, 17);
					r.egt6 = cell(row, 18);
					r.storeRecord(rowId(row) > 0 ? 1 : 0);
				}
			}
			catch (Exception ex)
			{
				storeFailed(ex);
			}
			loadReadings();
		}

		/// <summary>
		/// Lists the kit's weight and balance scenarios (their datum is the kit) and shows the one
		/// whose id is select_id.
		/// </summary>
		private void loadScenarios(int select_id)
		{
			loading = true;
			lstScenarios.Items.Clear();
			// Scenarios are tied to the kit through datum_id, which holds the plane_number_id.
			OleDbDataReader reader = query("SELECT scenario_id, scenario_desc FROM scenarios WHERE datum_id = ? ORDER BY scenario_id", project.plane_number_id);
			while (reader.Read())
			{
				ComboItems ci = new ComboItems(dbcon.setReaderInt(ref reader, 0).ToString(), dbcon.setReaderString(ref reader, 1));
				lstScenarios.Items.Add(ci);
				if (ci.Data == select_id.ToString())
					lstScenarios.SelectedItem = ci;
			}
			reader.Close();
			loading = false;
			// With -1 the scenario fields and the arm grid are emptied.
			showScenario(select_id);
		}

		private void showScenario(int id)
		{
			scenario = null;
			txtScenarioDesc.Text = "";
			lblTotals.Text = "";
			// Only a positive id loads a scenario; otherwise scenario stays null and the totals
			// label stays blank.
			if (id > 0)
			{
				scenario = new ScenarioArms(dbcon, project.plane_number_id);
				scenario.load(id);
				txtScenarioDesc.Text = scenario.scenario_desc;
				lblTotals.Text = "Total weight: " + scenario.total_arm_weight.ToString("F") + "    Total arm: " +
					scenario.total_arm_arm.ToString("F") + "    Total moment: " + scenario.total_arm_moment.ToString("F");
			}
			loading = true;
			// The moment is computed in the query as weight times arm, so 150 at arm 40 gives
			// 6000.00; issnnnn shows the four numbers with two decimals.
			fillGrid(dgArms, query("SELECT scenario_arms.arms_scenario_id, scenario_arms.arm_desc, fuel_types.fuel_type_description, " +
				"scenario_arms.fuel_units, scenario_arms.weight, scenario_arms.arm, scenario_arms.weight * scenario_arms.arm FROM scenario_arms " +
				"LEFT JOIN fuel_types ON scenario_arms.fuel_type_id = fuel_types.fuel_type_id WHERE scenario_arms.scenario_id = ? " +
				"ORDER BY scenario_arms.arms_scenario_id", id), "issnnnn");
			// The first arm row is unselected with the flag up, so the arm fields open empty.
			dgArms.ClearSelection();
			loading = false;
			showArm(-1);
		}

		private void lstScenarios_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboItems ci = (ComboItems)lstScenarios.SelectedItem;
			// Ignored during loadScenarios, which selects through SelectedItem and then calls
			// showScenario itself.
			if (!loading && ci != null)
				showScenario(Convert.ToInt32(ci.Data));
		}

		private void btnNewScenario_Click(object sender, System.EventArgs e)
		{
			if (project.plane_number_id < 0)
				return;
			scenario = new ScenarioArms(dbcon, project.plane_number_id);
			// The new scenario is stored at once, under the typed description or New scenario, so
			// that it appears in the list.
			scenario.newScenario();
			scenario.scenario_desc = txtScenarioDesc.Text.Trim() == "" ? "New scenario" : txtScenarioDesc.Text.Trim();
			scenario.store();
			// The list is rebuilt, and the new scenario is selected by the id it got when stored.
			loadScenarios(scenario.getScenarioId());
		}

		private void btnSaveScenario_Click(object sender, System.EventArgs e)
		{
			if (scenario == null)
				return;
			scenario.scenario_desc = txtScenarioDesc.Text.Trim();
			scenario.store();
			loadScenarios(scenario.getScenarioId());
		}

		private void btnDeleteScenario_Click(object sender, System.EventArgs e)
		{
			if (scenario == null)
				return;
			if (MessageBox.Show("Delete the scenario " + scenario.scenario_desc + " and its arms?", "Confirm Delete", MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;
			// Its arms are deleted one by one, using the ids in the arm grid, and then the
			// scenario itself is deleted.
			foreach (DataGridViewRow row in dgArms.Rows)
				Arm.deleteArm(ref dbcon, rowId(row));
			ScenarioArms.delete(ref dbcon, scenario.getScenarioId());
			loadScenarios(-1);
		}

		/// <summary>
		/// Shows the arm whose id is id in the fields below the grid, or empty fields for a new one.
		/// </summary>
		private void showArm(int id)
		{
			// An Arm with scenario -1 only carries the values to show; it is never stored.
			Arm arm = new Arm(dbcon, -1);
			armId = id;
			if (id > 0)
				arm.loadArm(id);
			txtArmDesc.Text = arm.arm_desc;
			txtFuelUnits.Text = arm.fuel_units.ToString("F");
			txtArmWeight.Text = arm.weight.ToString("F");
			txtArm.Text = arm.arm.ToString("F");
			dbcon.set_non_qry("SELECT fuel_type_id, fuel_type_description FROM fuel_types ORDER BY fuel_type_description");
			// (none) has id 0, so an arm with fuel_type_id 0 shows it, and saving with it picked
			// gives a fuel type that the save treats as none.
			fillCombo(cboFuelType, dbcon.execute_reader(), arm.fuel_type_id, new ComboItems("0", "(none)"));
		}

		private void dgArms_SelectionChanged(object sender, System.EventArgs e)
		{
			// Skipped while showScenario refills the grid.
			if (!loading && dgArms.CurrentRow != null)
				showArm(rowId(dgArms.CurrentRow));
		}

		private void btnNewArm_Click(object sender, System.EventArgs e)
		{
			dgArms.ClearSelection();
			// showArm(-1) also sets armId to -1, so the next Save adds an arm.
			showArm(-1);
		}

		/// <summary>
		/// Stores the arm; one with a fuel type gets its weight from its fuel units. The scenario's
		/// totals are then summed again and stored on it.
		/// </summary>
		private void btnSaveArm_Click(object sender, System.EventArgs e)
		{
			if (scenario == null)
				return;
			// Blank fields pass the check and are converted by StringToDouble.
			foreach (TextBox t in new TextBox[] { txtFuelUnits, txtArmWeight, txtArm })
			{
				if (t.Text.Trim() != "" && !MiscUtils.isFloat(t.Text.Trim()))
				{
					MessageBox.Show("The fuel units, weight and arm must be numeric.", "Input Error", MessageBoxButtons.OK);
					return;
				}
			}
			// The arm is bound to the scenario shown; a stored arm is loaded first so that fields
			// not on the form keep their values.
			Arm arm = new Arm(dbcon, scenario.getScenarioId());
			if (armId > 0)
				arm.loadArm(armId);
			arm.arm_desc = txtArmDesc.Text.Trim();
			arm.fuel_type_id = comboId(cboFuelType);
			arm.fuel_units = MiscUtils.StringToDouble(txtFuelUnits.Text.Trim());
			arm.weight = MiscUtils.StringToDouble(txtArmWeight.Text.Trim());
			arm.arm = MiscUtils.StringToDouble(txtArm.Text.Trim());
			try
			{
				// A fuel type of 0 or -1 means no fuel, so the weight stays as typed.
				if (arm.fuel_type_id > 0)
				{
					FuelTypes fuel = new FuelTypes(dbcon);
					fuel.loadTypes();
					arm.calcFuel(fuel.getFactor(arm.fuel_type_id));
				}
				arm.storeArm(armId > 0 ? 1 : 0);
				// Totals are summed only after the arm is stored, so they include it.
				updateTotals();
			}
			catch (Exception ex)
			{
				storeFailed(ex);
			}
			// The scenario is shown again whether or not the store worked, so the fields show what
			// is stored.
			showScenario(scenario.getScenarioId());
		}

		private void btnDeleteArm_Click(object sender, System.EventArgs e)
		{
			// Nothing is deleted without a scenario, or while the fields describe a new arm.
			if (scenario == null || armId < 0)
				return;
			Arm.deleteArm(ref dbcon, armId);
			updateTotals();
			showScenario(scenario.getScenarioId());
		}

		private void updateTotals()
		{
			// The casts unbox each total, so each value must be a boxed double or the cast throws.
			System.Collections.Hashtable totals = Arm.cals_arms_total(ref dbcon, scenario.getScenarioId());
			scenario.total_arm_weight = (double)totals["tot_weight"];
			scenario.total_arm_arm = (double)totals["tot_arm"];
			scenario.total_arm_moment = (double)totals["tot_moment"];
			// The new totals are written to the scenario record before showScenario reads them
			// back.
			scenario.store();
		}

		private void loadReminders()
		{
			// ids: the id, the date and the note as text.
			fillGrid(dgReminders, query("SELECT reminder_id, reminder_date, reminder_note FROM reminders WHERE plane_number_id = ? " +
				"ORDER BY reminder_date", project.plane_number_id), "ids");
		}

		private void btnSaveReminders_Click(object sender, System.EventArgs e)
		{
			// Only column 1, the date, is checked; the notes may be anything.
			if (project.plane_number_id < 0 || !checkGrid(dgReminders, 1))
				return;
			try
			{
				foreach (int id in removed(dgReminders))
					Reminder.delete(id);
				foreach (DataGridViewRow row in dgReminders.Rows)
				{
					if (row.IsNewRow)
						continue;
					Reminder r = new Reminder(dbcon, project.plane_number_id);
					// A stored reminder is loaded first, and then its date and note are replaced.
					if (rowId(row) > 0)
						r.load(rowId(row));
					r.reminder_date = MiscUtils.StringToDate(cell(row, 1));
					r.reminder_note = cell(row, 2);
					r.store();
				}
			}
			catch (Exception ex)
			{
				storeFailed(ex);
			}
			loadReminders();
		}

		/// <summary>
		/// Publishes one area of the kit, named by the WebSync table number in the button's Tag, to
		/// the web log; WebSync moves the progress bar and a row the host refuses ends it.
		/// </summary>
		private void btnPublish_Click(object sender, System.EventArgs e)
		{
			if (project.plane_number_id < 0)
				return;
			this.Cursor = Cursors.WaitCursor;
			try
			{
				WebSync sync = new WebSync(ref project, ref pbSync);
				// Tag holds the WebSync table constant set in InitializeComponent, and the cast
				// unboxes it; a tag matching no case sends nothing and still reaches the success
				// message.
				switch ((int)((Button)sender).Tag)
				{
					case WebSync.TBL_CONLOG: sync.xmitConlog(); break;
					case WebSync.TBL_EXPENSE: sync.xmitExpenses(); break;
					case WebSync.TBL_MAINTENANCE: sync.xmitMaintenance(); break;
					case WebSync.TBL_TESTFLIGHT: sync.xmitTestFlight(); break;
				}
				// Reached only when the transmit call did not throw.
				MessageBox.Show("The records were published to the web log.", "Publish", MessageBoxButtons.OK);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Web Sync Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// The cursor is restored in finally, so an error does not leave the wait cursor
				// showing.
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Sends every kit and log entry flagged as updated; the ones the host takes lose the flag.
		/// </summary>
		private void btnSync_Click(object sender, System.EventArgs e)
		{
			// Only the user name is required; the password is sent untrimmed and may be empty.
			if (txtSyncUser.Text.Trim() == "")
			{
				MessageBox.Show("Enter your web log user name and password.", "Sync", MessageBoxButtons.OK);
				return;
			}
			this.Cursor = Cursors.WaitCursor;
			// A BLL.Sync is built on each click from the typed credentials; an empty reply means
			// there is nothing to report.
			string reply = new BLL.Sync(txtSyncUser.Text.Trim(), txtSyncPassword.Text).sendMessage();
			this.Cursor = Cursors.Default;
			MessageBox.Show(reply == "" ? "The sync has finished." : "The sync has finished: " + reply, "Sync", MessageBoxButtons.OK);
		}
	}
}
