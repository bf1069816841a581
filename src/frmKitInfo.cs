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
		private System.Windows.Forms.TabPage tabConLog;
		private System.Windows.Forms.DataGridView dgConLog;
		private System.Windows.Forms.Button btnAddLog;
		private System.Windows.Forms.Button btnEditLog;
		private System.Windows.Forms.Button btnDeleteLog;
		private System.Windows.Forms.Button btnWebReport;
		private System.Windows.Forms.Button btnDayReport;
		private System.Windows.Forms.Label lblTotalHours;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// True while a kit form is open; frmParent opens no second one.
		/// </summary>
		public static bool isShowing = false;
		private dbconnection dbcon = new dbconnection();
		private ProjectInfo project;
		private bool loading = false;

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
			this.tabConLog = new System.Windows.Forms.TabPage();
			this.dgConLog = new System.Windows.Forms.DataGridView();
			this.btnAddLog = new System.Windows.Forms.Button();
			this.btnEditLog = new System.Windows.Forms.Button();
			this.btnDeleteLog = new System.Windows.Forms.Button();
			this.btnWebReport = new System.Windows.Forms.Button();
			this.btnDayReport = new System.Windows.Forms.Button();
			this.lblTotalHours = new System.Windows.Forms.Label();
			this.tabKit.SuspendLayout();
			this.tabSummary.SuspendLayout();
			this.tabConLog.SuspendLayout();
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
			// tabKit
			// 
			this.tabKit.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.tabSummary,
					this.tabConLog});
			this.tabKit.Location = new System.Drawing.Point(12, 40);
			this.tabKit.Name = "tabKit";
			this.tabKit.Size = new System.Drawing.Size(836, 548);
			this.tabKit.TabIndex = 2;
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
					this.btnDelete});
			this.tabSummary.Name = "tabSummary";
			this.tabSummary.Size = new System.Drawing.Size(828, 522);
			this.tabSummary.TabIndex = 3;
			this.tabSummary.Text = "Summary";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 20);
			this.label2.TabIndex = 4;
			this.label2.Text = "Registration #";
			// 
			// txtKitRegNum
			// 
			this.txtKitRegNum.Location = new System.Drawing.Point(140, 16);
			this.txtKitRegNum.Name = "txtKitRegNum";
			this.txtKitRegNum.Size = new System.Drawing.Size(240, 20);
			this.txtKitRegNum.TabIndex = 5;
			this.txtKitRegNum.Text = "";
			this.txtKitRegNum.MaxLength = 50;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 50);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 20);
			this.label3.TabIndex = 6;
			this.label3.Text = "Kit Manufacturer";
			// 
			// txtKitManufacturer
			// 
			this.txtKitManufacturer.Location = new System.Drawing.Point(140, 46);
			this.txtKitManufacturer.Name = "txtKitManufacturer";
			this.txtKitManufacturer.Size = new System.Drawing.Size(240, 20);
			this.txtKitManufacturer.TabIndex = 7;
			this.txtKitManufacturer.Text = "";
			this.txtKitManufacturer.MaxLength = 50;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 20);
			this.label4.TabIndex = 8;
			this.label4.Text = "Kit Model";
			// 
			// txtKitModel
			// 
			this.txtKitModel.Location = new System.Drawing.Point(140, 76);
			this.txtKitModel.Name = "txtKitModel";
			this.txtKitModel.Size = new System.Drawing.Size(240, 20);
			this.txtKitModel.TabIndex = 9;
			this.txtKitModel.Text = "";
			this.txtKitModel.MaxLength = 50;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 110);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(120, 20);
			this.label5.TabIndex = 10;
			this.label5.Text = "Kit Serial #";
			// 
			// txtKitSerialNumber
			// 
			this.txtKitSerialNumber.Location = new System.Drawing.Point(140, 106);
			this.txtKitSerialNumber.Name = "txtKitSerialNumber";
			this.txtKitSerialNumber.Size = new System.Drawing.Size(240, 20);
			this.txtKitSerialNumber.TabIndex = 11;
			this.txtKitSerialNumber.Text = "";
			this.txtKitSerialNumber.MaxLength = 50;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 140);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(120, 20);
			this.label6.TabIndex = 12;
			this.label6.Text = "Owner Name";
			// 
			// txtOwnerName
			// 
			this.txtOwnerName.Location = new System.Drawing.Point(140, 136);
			this.txtOwnerName.Name = "txtOwnerName";
			this.txtOwnerName.Size = new System.Drawing.Size(240, 20);
			this.txtOwnerName.TabIndex = 13;
			this.txtOwnerName.Text = "";
			this.txtOwnerName.MaxLength = 50;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 170);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(120, 20);
			this.label7.TabIndex = 14;
			this.label7.Text = "Owner Address";
			// 
			// txtOwnerAddress
			// 
			this.txtOwnerAddress.Location = new System.Drawing.Point(140, 166);
			this.txtOwnerAddress.Name = "txtOwnerAddress";
			this.txtOwnerAddress.Size = new System.Drawing.Size(240, 20);
			this.txtOwnerAddress.TabIndex = 15;
			this.txtOwnerAddress.Text = "";
			this.txtOwnerAddress.MaxLength = 50;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 200);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(120, 20);
			this.label8.TabIndex = 16;
			this.label8.Text = "City";
			// 
			// txtOwnerCity
			// 
			this.txtOwnerCity.Location = new System.Drawing.Point(140, 196);
			this.txtOwnerCity.Name = "txtOwnerCity";
			this.txtOwnerCity.Size = new System.Drawing.Size(240, 20);
			this.txtOwnerCity.TabIndex = 17;
			this.txtOwnerCity.Text = "";
			this.txtOwnerCity.MaxLength = 50;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 230);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(120, 20);
			this.label9.TabIndex = 18;
			this.label9.Text = "State";
			// 
			// txtOwnerState
			// 
			this.txtOwnerState.Location = new System.Drawing.Point(140, 226);
			this.txtOwnerState.Name = "txtOwnerState";
			this.txtOwnerState.Size = new System.Drawing.Size(240, 20);
			this.txtOwnerState.TabIndex = 19;
			this.txtOwnerState.Text = "";
			this.txtOwnerState.MaxLength = 50;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(16, 260);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(120, 20);
			this.label10.TabIndex = 20;
			this.label10.Text = "Country";
			// 
			// txtCountry
			// 
			this.txtCountry.Location = new System.Drawing.Point(140, 256);
			this.txtCountry.Name = "txtCountry";
			this.txtCountry.Size = new System.Drawing.Size(240, 20);
			this.txtCountry.TabIndex = 21;
			this.txtCountry.Text = "";
			this.txtCountry.MaxLength = 50;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(16, 290);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(120, 20);
			this.label11.TabIndex = 22;
			this.label11.Text = "Zip";
			// 
			// txtOwnerZip
			// 
			this.txtOwnerZip.Location = new System.Drawing.Point(140, 286);
			this.txtOwnerZip.Name = "txtOwnerZip";
			this.txtOwnerZip.Size = new System.Drawing.Size(240, 20);
			this.txtOwnerZip.TabIndex = 23;
			this.txtOwnerZip.Text = "";
			this.txtOwnerZip.MaxLength = 50;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(416, 20);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(120, 20);
			this.label12.TabIndex = 24;
			this.label12.Text = "Engine Type";
			// 
			// txtEngineType
			// 
			this.txtEngineType.Location = new System.Drawing.Point(540, 16);
			this.txtEngineType.Name = "txtEngineType";
			this.txtEngineType.Size = new System.Drawing.Size(240, 20);
			this.txtEngineType.TabIndex = 25;
			this.txtEngineType.Text = "";
			this.txtEngineType.MaxLength = 50;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(416, 50);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(120, 20);
			this.label13.TabIndex = 26;
			this.label13.Text = "Engine Model";
			// 
			// txtEngineModel
			// 
			this.txtEngineModel.Location = new System.Drawing.Point(540, 46);
			this.txtEngineModel.Name = "txtEngineModel";
			this.txtEngineModel.Size = new System.Drawing.Size(240, 20);
			this.txtEngineModel.TabIndex = 27;
			this.txtEngineModel.Text = "";
			this.txtEngineModel.MaxLength = 50;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(416, 80);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(120, 20);
			this.label14.TabIndex = 28;
			this.label14.Text = "Horse Power";
			// 
			// txtHorsePower
			// 
			this.txtHorsePower.Location = new System.Drawing.Point(540, 76);
			this.txtHorsePower.Name = "txtHorsePower";
			this.txtHorsePower.Size = new System.Drawing.Size(240, 20);
			this.txtHorsePower.TabIndex = 29;
			this.txtHorsePower.Text = "";
			this.txtHorsePower.MaxLength = 50;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(416, 110);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(120, 20);
			this.label15.TabIndex = 30;
			this.label15.Text = "Engine Serial #";
			// 
			// txtEngineSerialNumber
			// 
			this.txtEngineSerialNumber.Location = new System.Drawing.Point(540, 106);
			this.txtEngineSerialNumber.Name = "txtEngineSerialNumber";
			this.txtEngineSerialNumber.Size = new System.Drawing.Size(240, 20);
			this.txtEngineSerialNumber.TabIndex = 31;
			this.txtEngineSerialNumber.Text = "";
			this.txtEngineSerialNumber.MaxLength = 50;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(416, 140);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(120, 20);
			this.label16.TabIndex = 32;
			this.label16.Text = "Prop Manufacturer";
			// 
			// txtPropManufacturer
			// 
			this.txtPropManufacturer.Location = new System.Drawing.Point(540, 136);
			this.txtPropManufacturer.Name = "txtPropManufacturer";
			this.txtPropManufacturer.Size = new System.Drawing.Size(240, 20);
			this.txtPropManufacturer.TabIndex = 33;
			this.txtPropManufacturer.Text = "";
			this.txtPropManufacturer.MaxLength = 50;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(416, 170);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(120, 20);
			this.label17.TabIndex = 34;
			this.label17.Text = "Prop Model #";
			// 
			// txtPropModelNumber
			// 
			this.txtPropModelNumber.Location = new System.Drawing.Point(540, 166);
			this.txtPropModelNumber.Name = "txtPropModelNumber";
			this.txtPropModelNumber.Size = new System.Drawing.Size(240, 20);
			this.txtPropModelNumber.TabIndex = 35;
			this.txtPropModelNumber.Text = "";
			this.txtPropModelNumber.MaxLength = 50;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(416, 200);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(120, 20);
			this.label18.TabIndex = 36;
			this.label18.Text = "Prop Serial #";
			// 
			// txtPropSerialNumber
			// 
			this.txtPropSerialNumber.Location = new System.Drawing.Point(540, 196);
			this.txtPropSerialNumber.Name = "txtPropSerialNumber";
			this.txtPropSerialNumber.Size = new System.Drawing.Size(240, 20);
			this.txtPropSerialNumber.TabIndex = 37;
			this.txtPropSerialNumber.Text = "";
			this.txtPropSerialNumber.MaxLength = 50;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(416, 230);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(120, 20);
			this.label19.TabIndex = 38;
			this.label19.Text = "Prop Type";
			// 
			// txtPropType
			// 
			this.txtPropType.Location = new System.Drawing.Point(540, 226);
			this.txtPropType.Name = "txtPropType";
			this.txtPropType.Size = new System.Drawing.Size(240, 20);
			this.txtPropType.TabIndex = 39;
			this.txtPropType.Text = "";
			this.txtPropType.MaxLength = 50;
			// 
			// btnNew
			// 
			this.btnNew.Location = new System.Drawing.Point(16, 320);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(80, 24);
			this.btnNew.TabIndex = 40;
			this.btnNew.Text = "New";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(104, 320);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(80, 24);
			this.btnSave.TabIndex = 41;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(192, 320);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(80, 24);
			this.btnDelete.TabIndex = 42;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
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
					this.lblTotalHours});
			this.tabConLog.Name = "tabConLog";
			this.tabConLog.Size = new System.Drawing.Size(828, 522);
			this.tabConLog.TabIndex = 43;
			this.tabConLog.Text = "Construction Log";
			// 
			// dgConLog
			// 
			this.dgConLog.Location = new System.Drawing.Point(8, 8);
			this.dgConLog.Name = "dgConLog";
			this.dgConLog.Size = new System.Drawing.Size(812, 440);
			this.dgConLog.TabIndex = 44;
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
			this.btnAddLog.TabIndex = 45;
			this.btnAddLog.Text = "Add";
			this.btnAddLog.Click += new System.EventHandler(this.btnAddLog_Click);
			// 
			// btnEditLog
			// 
			this.btnEditLog.Location = new System.Drawing.Point(96, 456);
			this.btnEditLog.Name = "btnEditLog";
			this.btnEditLog.Size = new System.Drawing.Size(80, 24);
			this.btnEditLog.TabIndex = 46;
			this.btnEditLog.Text = "Edit";
			this.btnEditLog.Click += new System.EventHandler(this.btnEditLog_Click);
			// 
			// btnDeleteLog
			// 
			this.btnDeleteLog.Location = new System.Drawing.Point(184, 456);
			this.btnDeleteLog.Name = "btnDeleteLog";
			this.btnDeleteLog.Size = new System.Drawing.Size(80, 24);
			this.btnDeleteLog.TabIndex = 47;
			this.btnDeleteLog.Text = "Delete";
			this.btnDeleteLog.Click += new System.EventHandler(this.btnDeleteLog_Click);
			// 
			// btnWebReport
			// 
			this.btnWebReport.Location = new System.Drawing.Point(8, 488);
			this.btnWebReport.Name = "btnWebReport";
			this.btnWebReport.Size = new System.Drawing.Size(96, 24);
			this.btnWebReport.TabIndex = 48;
			this.btnWebReport.Text = "Web Report";
			this.btnWebReport.Click += new System.EventHandler(this.btnWebReport_Click);
			// 
			// btnDayReport
			// 
			this.btnDayReport.Location = new System.Drawing.Point(112, 488);
			this.btnDayReport.Name = "btnDayReport";
			this.btnDayReport.Size = new System.Drawing.Size(96, 24);
			this.btnDayReport.TabIndex = 49;
			this.btnDayReport.Text = "Day Report";
			this.btnDayReport.Click += new System.EventHandler(this.btnDayReport_Click);
			// 
			// lblTotalHours
			// 
			this.lblTotalHours.Location = new System.Drawing.Point(560, 460);
			this.lblTotalHours.Name = "lblTotalHours";
			this.lblTotalHours.Size = new System.Drawing.Size(260, 20);
			this.lblTotalHours.TabIndex = 50;
			this.lblTotalHours.Text = "";
			this.lblTotalHours.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// frmKitInfo
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(860, 600);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.label1,
					this.cboKits,
					this.tabKit});
			this.Name = "frmKitInfo";
			this.Text = "Aircraft Summary";
			this.Load += new System.EventHandler(this.frmKitInfo_Load);
			this.Closed += new System.EventHandler(this.frmKitInfo_Closed);
			this.tabKit.ResumeLayout(false);
			this.tabSummary.ResumeLayout(false);
			this.tabConLog.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmKitInfo_Load(object sender, System.EventArgs e)
		{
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
			loadKits("");
		}

		private void loadKits(string select_kit)
		{
			loading = true;
			cboKits.Items.Clear();
			dbcon.set_non_qry("SELECT kit_reg_num FROM projects ORDER BY kit_reg_num");
			OleDbDataReader reader = dbcon.execute_reader();
			while (reader.Read())
			{
				cboKits.Items.Add(dbcon.setReaderString(ref reader, 0));
			}
			reader.Close();
			loading = false;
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
			project = new ProjectInfo(dbcon);
			project.LoadPlane((string)cboKits.SelectedItem);
			showProject();
		}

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
		}

		private void newKit()
		{
			project = new ProjectInfo(dbcon);
			loading = true;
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
				project.storePlane();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unable to store the kit: " + ex.Message, "Application Error", MessageBoxButtons.OK);
				dbcon.connect();
				return;
			}
			loadKits(project.kit_reg_num);
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (project.plane_number_id < 0)
				return;
			string msg = "Are you sure you want to delete the kit " + project.kit_reg_num + "?";
			if (MessageBox.Show(msg, "Confirm Delete", MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;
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
			dgConLog.Rows.Clear();
			dbcon.set_non_qry("SELECT work_logs.work_log_id, work_logs.date_of_work, work_logs.picture_status, work_logs.short_description, " +
				"expense_categories.expense_category_name, work_logs.manual_ref_number, partners.partner_name, work_logs.number_of_hours " +
				"FROM (work_logs INNER JOIN expense_categories ON work_logs.expense_category_id=expense_categories.expense_category_id) " +
				"LEFT JOIN partners ON work_logs.partner_id=partners.partner_id WHERE work_logs.plane_number_id=? ORDER BY " + LOG_ORDER);
			dbcon.add_param("@plane_number_id", OleDbType.Integer, project.plane_number_id);
			OleDbDataReader reader = dbcon.execute_reader();
			while (reader.Read())
			{
				dgConLog.Rows.Add(new object[] { dbcon.setReaderInt(ref reader, 0), dbcon.setReaderDate(ref reader, 1).ToShortDateString(),
					dbcon.setReaderString(ref reader, 2), dbcon.setReaderString(ref reader, 3), dbcon.setReaderString(ref reader, 4),
					dbcon.setReaderString(ref reader, 5), dbcon.setReaderString(ref reader, 6), dbcon.setReaderDouble(ref reader, 7).ToString("F") });
			}
			reader.Close();
			lblTotalHours.Text = "Total Hours: " + ConLogEntry.totalHours(ref dbcon, project.plane_number_id, "").ToString("F");
		}

		/// <summary>
		/// The work_log_id of the entry selected, or -1 with a message when none is.
		/// </summary>
		private int selectedLogId()
		{
			if (dgConLog.CurrentRow == null)
			{
				MessageBox.Show("Select a construction log entry first.", "Construction Log", MessageBoxButtons.OK);
				return -1;
			}
			return Convert.ToInt32(dgConLog.CurrentRow.Cells[0].Value);
		}

		private void btnAddLog_Click(object sender, System.EventArgs e)
		{
			if (project.plane_number_id < 0)
				return;
			frmConlogedit edit = new frmConlogedit();
			edit.Show(ref project, frmConlogedit.ADD_MODE, -1, -1, LOG_ORDER);
			loadConLog();
		}

		private void btnEditLog_Click(object sender, System.EventArgs e)
		{
			int id = selectedLogId();
			if (id < 0)
				return;
			frmConlogedit edit = new frmConlogedit();
			edit.Show(ref project, frmConlogedit.EDIT_MODE, id, dgConLog.CurrentRow.Index, LOG_ORDER);
			loadConLog();
		}

		private void dgConLog_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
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
			ConLogEntry.deleteRecord(ref dbcon, id);
			loadConLog();
		}

		/// <summary>
		/// Opens a report page the way the shell opens a document.
		/// </summary>
		private void openPage(string page)
		{
			page = page.Replace('\\', System.IO.Path.DirectorySeparatorChar);
			try
			{
				System.Diagnostics.Process.Start(page);
			}
			catch (Exception)
			{
				MessageBox.Show("The report was written to " + page, "Report", MessageBoxButtons.OK);
			}
		}

		private void btnWebReport_Click(object sender, System.EventArgs e)
		{
			if (project.plane_number_id < 0)
				return;
			try
			{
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
				report.dumpReport(id);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unable to write the report: " + ex.Message, "Application Error", MessageBoxButtons.OK);
				return;
			}
			openPage("\\Quavifen Internet Files\\single.html");
		}
	}
}
