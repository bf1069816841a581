/*
 * Collects an optional date range, expense category and vendor, and turns them into SQL condition
 * text in the public exp_filter field. Show sets up an Expenses object for the project, fills both
 * combo boxes from the database, then blocks in ShowDialog until OK or Cancel closes the form. The
 * two small date buttons fill the From and To boxes from a date picker. The Vendors button reopens
 * the vendor editor and reloads the vendor list with the newest vendor selected. The caller reads
 * exp_filter once Show returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace brabefen
{
	/// <summary>
	/// Dialog for filtering the expense log.
	/// </summary>
	public class frmExpFilter : System.Windows.Forms.Form
	{
		/// <summary>
		/// Values for Show's mode argument; only EDIT_MODE changes behaviour, by storing sel_index
		/// in row_ptr and pushing the expense's vendor id into the vendor combo.
		/// </summary>
		public const int ADD_MODE = 0;
		public const int EDIT_MODE = 1;
		private DataSet dsVend;
		private DataSet dsExpCat;
		public DataColumn expense_category_id;
		public DataColumn expense_category_name;
		private DataTable vendorids;
		private DataColumn vendor_id;
		private DataColumn vendor_name;
		private DataTable expense_categories;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private DataSet dsLineItems;
		private DataTable tblLineItem;
		private DataColumn exp_line_item_id;
		private DataColumn expense_id;
		private DataColumn item_quantity;
		private DataColumn item_cost;
		private DataColumn item_tax;
		private DataColumn item_name;
		private DataColumn item_total;
		private Button btnHelp;

		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Created in Show; both dropdown builders compare list ids against its category and vendor
		/// ids, so Show must run before they are called.
		/// </summary>
		private Expenses expense = null;
		private ProjectInfo projectInfo = null;
		private int call_mode = ADD_MODE;
		private int row_ptr = -1;
		private System.Windows.Forms.ComboBox cboExpCat;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox cboVendorID;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
		private bool lineItemSelected = false;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Public so the caller can read it after the modal Show returns; Show never assigns it, so
		/// any text already in it is kept and extended by OK.
		/// </summary>
		public string exp_filter = "";
		private System.Windows.Forms.GroupBox groupBox1;
		private int selected_line_item;
		private System.Windows.Forms.TextBox txtDate;
		private System.Windows.Forms.TextBox txtEndDate;

		private System.Windows.Forms.Button btnPickDate;
		private System.Windows.Forms.Button button8;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmExpFilter()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmExpFilter));
            this.dsLineItems = new System.Data.DataSet();
            this.button8 = new System.Windows.Forms.Button();
            this.tblLineItem = new System.Data.DataTable();
            this.exp_line_item_id = new System.Data.DataColumn();
            this.expense_id = new System.Data.DataColumn();
            this.item_quantity = new System.Data.DataColumn();
            this.item_cost = new System.Data.DataColumn();
            this.item_tax = new System.Data.DataColumn();
            this.item_name = new System.Data.DataColumn();
            this.item_total = new System.Data.DataColumn();
            this.dsExpCat = new System.Data.DataSet();
            this.expense_categories = new System.Data.DataTable();
            this.expense_category_id = new System.Data.DataColumn();
            this.expense_category_name = new System.Data.DataColumn();
            this.dsVend = new System.Data.DataSet();
            this.vendorids = new System.Data.DataTable();
            this.vendor_id = new System.Data.DataColumn();
            this.vendor_name = new System.Data.DataColumn();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cboExpCat = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cboVendorID = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtDate = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.txtEndDate = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnPickDate = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dsLineItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblLineItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsExpCat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expense_categories)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsVend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vendorids)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dsLineItems
            // 
            this.dsLineItems.DataSetName = "NewDataSet";
            this.dsLineItems.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsLineItems.Tables.AddRange(new System.Data.DataTable[] {
                                                                             this.tblLineItem});
            // 
            // tblLineItem
            // 
            this.tblLineItem.Columns.AddRange(new System.Data.DataColumn[] {
                                                                               this.exp_line_item_id,
                                                                               this.expense_id,
                                                                               this.item_quantity,
                                                                               this.item_cost,
                                                                               this.item_tax,
                                                                               this.item_name,
                                                                               this.item_total});
            this.tblLineItem.Constraints.AddRange(new System.Data.Constraint[] {
                                                                                   new System.Data.UniqueConstraint("Constraint1", new string[] {
                                                                                                                                                    "exp_line_item_id"}, false)});
            this.tblLineItem.TableName = "tblLineItem";
            // 
            // exp_line_item_id
            // 
            this.exp_line_item_id.AllowDBNull = false;
            this.exp_line_item_id.AutoIncrement = true;
            this.exp_line_item_id.ColumnMapping = System.Data.MappingType.Hidden;
            this.exp_line_item_id.ColumnName = "exp_line_item_id";
            this.exp_line_item_id.DataType = typeof(int);
            // 
            // expense_id
            // 
            this.expense_id.AllowDBNull = false;
            this.expense_id.ColumnMapping = System.Data.MappingType.Hidden;
            this.expense_id.ColumnName = "expense_id";
            this.expense_id.DataType = typeof(int);
            // 
            // item_quantity
            // 
            this.item_quantity.ColumnName = "item_quantity";
            this.item_quantity.DataType = typeof(double);
            this.item_quantity.DefaultValue = 0;
            // 
            // item_cost
            // 
            this.item_cost.AllowDBNull = false;
            this.item_cost.ColumnName = "item_cost";
            this.item_cost.DataType = typeof(double);
            this.item_cost.DefaultValue = 0;
            // 
            // item_tax
            // 
            this.item_tax.ColumnName = "item_tax";
            this.item_tax.DataType = typeof(double);
            this.item_tax.DefaultValue = 0;
            // 
            // item_name
            // 
            this.item_name.ColumnName = "item_name";
            // 
            // item_total
            // 
            this.item_total.ColumnName = "item_total";
            this.item_total.DataType = typeof(double);
            // 
            // dsExpCat
            // 
            this.dsExpCat.DataSetName = "NewDataSet";
            this.dsExpCat.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsExpCat.Tables.AddRange(new System.Data.DataTable[] {
                                                                          this.expense_categories});
            // 
            // expense_categories
            // 
            this.expense_categories.Columns.AddRange(new System.Data.DataColumn[] {
                                                                                      this.expense_category_id,
                                                                                      this.expense_category_name});
            this.expense_categories.TableName = "expense_categories";
            // 
            // expense_category_id
            // 
            this.expense_category_id.ColumnName = "expense_category_id";
            // 
            // expense_category_name
            // 
            this.expense_category_name.ColumnName = "expense_category_name";
            // 
            // dsVend
            // 
            this.dsVend.DataSetName = "NewDataSet";
            this.dsVend.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsVend.Tables.AddRange(new System.Data.DataTable[] {
                                                                        this.vendorids});
            // 
            // vendorids
            // 
            this.vendorids.Columns.AddRange(new System.Data.DataColumn[] {
                                                                             this.vendor_id,
                                                                             this.vendor_name});
            this.vendorids.TableName = "vendorids";
            // 
            // vendor_id
            // 
            this.vendor_id.ColumnName = "vendor_id";
            this.vendor_id.DataType = typeof(int);
            // 
            // vendor_name
            // 
            this.vendor_name.ColumnName = "vendor_name";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(240, 232);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(64, 23);
            this.btnOk.TabIndex = 32;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(320, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(64, 23);
            this.btnCancel.TabIndex = 34;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(400, 232);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(64, 23);
            this.btnHelp.TabIndex = 36;
            this.btnHelp.Text = "Help";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(416, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(56, 56);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 171;
            this.pictureBox1.TabStop = false;
            // 
            // cboExpCat
            // 
            this.cboExpCat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cboExpCat.ItemHeight = 13;
            this.cboExpCat.Location = new System.Drawing.Point(80, 61);
            this.cboExpCat.Name = "cboExpCat";
            this.cboExpCat.Size = new System.Drawing.Size(152, 21);
            this.cboExpCat.TabIndex = 5;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label9.Location = new System.Drawing.Point(16, 62);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 16);
            this.label9.TabIndex = 16;
            this.label9.Text = "Category";
            this.label9.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.label9.Click += new System.EventHandler(this.label9_Click);
            // 
            // cboVendorID
            // 
            this.cboVendorID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cboVendorID.ItemHeight = 13;
            this.cboVendorID.Location = new System.Drawing.Point(80, 91);
            this.cboVendorID.Name = "cboVendorID";
            this.cboVendorID.Size = new System.Drawing.Size(152, 21);
            this.cboVendorID.TabIndex = 6;
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(240, 89);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(72, 24);
            this.button8.TabIndex = 7;
            this.button8.Text = "Vendors...";
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label3.Location = new System.Drawing.Point(24, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 16);
            this.label3.TabIndex = 4;
            this.label3.Text = "Vendor";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtDate
            // 
            this.txtDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtDate.Location = new System.Drawing.Point(80, 32);
            this.txtDate.Name = "txtDate";
            this.txtDate.Size = new System.Drawing.Size(120, 20);
            this.txtDate.TabIndex = 1;
            this.txtDate.Text = "";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label2.Location = new System.Drawing.Point(16, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "From";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn1.Format = "F";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            this.dataGridTextBoxColumn1.HeaderText = "Quantity";
            this.dataGridTextBoxColumn1.MappingName = "item_quantity";
            this.dataGridTextBoxColumn1.NullText = "0";
            this.dataGridTextBoxColumn1.ReadOnly = true;
            this.dataGridTextBoxColumn1.Width = 50;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.FormatInfo = null;
            this.dataGridTextBoxColumn2.HeaderText = "Item Name";
            this.dataGridTextBoxColumn2.MappingName = "item_name";
            this.dataGridTextBoxColumn2.ReadOnly = true;
            this.dataGridTextBoxColumn2.Width = 220;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn3.Format = "F";
            this.dataGridTextBoxColumn3.FormatInfo = null;
            this.dataGridTextBoxColumn3.HeaderText = "Cost";
            this.dataGridTextBoxColumn3.MappingName = "item_cost";
            this.dataGridTextBoxColumn3.NullText = "0.00";
            this.dataGridTextBoxColumn3.ReadOnly = true;
            this.dataGridTextBoxColumn3.Width = 120;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn4.Format = "F";
            this.dataGridTextBoxColumn4.FormatInfo = null;
            this.dataGridTextBoxColumn4.HeaderText = "Tax";
            this.dataGridTextBoxColumn4.MappingName = "item_tax";
            this.dataGridTextBoxColumn4.NullText = "0.00";
            this.dataGridTextBoxColumn4.ReadOnly = true;
            this.dataGridTextBoxColumn4.Width = 120;
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn5.Format = "F";
            this.dataGridTextBoxColumn5.FormatInfo = null;
            this.dataGridTextBoxColumn5.HeaderText = "Total";
            this.dataGridTextBoxColumn5.MappingName = "item_total";
            this.dataGridTextBoxColumn5.NullText = "0.00";
            this.dataGridTextBoxColumn5.Width = 123;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(240, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 16);
            this.label1.TabIndex = 172;
            this.label1.Text = "To";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // button1
            // 
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.Location = new System.Drawing.Point(400, 32);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(18, 17);
            this.button1.TabIndex = 4;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // txtEndDate
            // 
            this.txtEndDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtEndDate.Location = new System.Drawing.Point(272, 32);
            this.txtEndDate.Name = "txtEndDate";
            this.txtEndDate.Size = new System.Drawing.Size(120, 20);
            this.txtEndDate.TabIndex = 2;
            this.txtEndDate.Text = "";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnPickDate);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cboVendorID);
            this.groupBox1.Controls.Add(this.button8);
            this.groupBox1.Controls.Add(this.cboExpCat);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtDate);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.txtEndDate);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(16, 64);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(432, 144);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Filter";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // btnPickDate
            // 
            this.btnPickDate.Image = ((System.Drawing.Image)(resources.GetObject("btnPickDate.Image")));
            this.btnPickDate.Location = new System.Drawing.Point(208, 32);
            this.btnPickDate.Name = "btnPickDate";
            this.btnPickDate.Size = new System.Drawing.Size(18, 17);
            this.btnPickDate.TabIndex = 2;
            this.btnPickDate.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // frmExpFilter
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(490, 272);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExpFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Filter Expense Log";
            this.Load += new System.EventHandler(this.frmExpEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dsLineItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblLineItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsExpCat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expense_categories)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsVend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vendorids)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void monthCalendar1_DateChanged(object sender, System.Windows.Forms.DateRangeEventArgs e)
		{
		}

		/// <summary>
		/// Sets up state, fills the dropdowns and then blocks in ShowDialog, so exp_filter holds
		/// its final text when this method returns.
		/// </summary>
		public void Show(ref ProjectInfo project, int mode, int expense_id, int sel_index, string _exp_filter)
		{
			this.call_mode = mode;
			this.projectInfo = project;
			dbconnection dbc = new dbconnection();			
			expense = new Expenses(dbc);
			// Only the plane number is set on the new Expenses; its category and vendor ids stay
			// at whatever it holds after construction, and the dropdowns preselect the entry whose
			// id text matches them.
			expense.plane_number_id = project.plane_number_id;

			// set the title			
			if(mode == EDIT_MODE)
			{
				this.Text = "Filter Expense Log";
				row_ptr = sel_index;
			}
			else
			{
				this.Text = "Filter Expense Log";
			}	


			// set the values in the combo boxes

			this.updateExpCatDropDown();
			this.updateVendorDropDown();					

			if(mode == EDIT_MODE)
			{
				this.cboVendorID.SelectedValue = this.expense.vendor_id;
			}	
			
			// Blocks until btnOk_Click or btnCancel_Click closes the form.
			this.ShowDialog();
		}

        /// <summary>
        /// Clears the combo and the DataSet first so repeated calls don't duplicate entries. Rows
        /// and combo items are added in the same order, so table row i is combo index i, which lets
        /// SelectedIndex = i select the match. Ids are compared as text: a category id of 7 matches
        /// when expense_category_id.ToString() is "7". With no match the list has no selection and
        /// OK adds no category clause.
        /// </summary>
        private void updateExpCatDropDown()
        {
            this.cboExpCat.Items.Clear();
            this.dsExpCat.Clear();
            dbconnection dbc = new dbconnection();
            OleDbConnection myConnection = dbc.get_connection();
             
            OleDbDataAdapter dadpt = new OleDbDataAdapter("SELECT expense_category_id, expense_category_name FROM expense_categories ORDER BY expense_category_name", myConnection);
            dadpt.TableMappings.Add("Table", "expense_categories");
            dadpt.Fill(dsExpCat, "expense_categories");	

            for(int i=0; i<dsExpCat.Tables[0].Rows.Count; i++)
            {
                string id = dsExpCat.Tables[0].Rows[i][0].ToString();
                string name = dsExpCat.Tables[0].Rows[i][1].ToString();
                ComboItems items = new ComboItems(id, name);
                this.cboExpCat.Items.Add(items);

                if(id == this.expense.expense_category_id.ToString())
                {
                    this.cboExpCat.SelectedIndex = i;
                }
            }					
        }	
		
		/// <summary>
		/// Same load as the parameterless overload, but preselects the category whose id equals
		/// newid instead of the expense's category.
		/// </summary>
		private void updateExpCatDropDown(int newid)
		{
            this.cboExpCat.Items.Clear();
            this.dsExpCat.Clear();
            dbconnection dbc = new dbconnection();
            OleDbConnection myConnection = dbc.get_connection();            
            OleDbDataAdapter dadpt = new OleDbDataAdapter("SELECT expense_category_id, expense_category_name FROM expense_categories ORDER BY expense_category_name", myConnection);
            dadpt.TableMappings.Add("Table", "expense_categories");
            dadpt.Fill(dsExpCat, "expense_categories");
			for(int i=0; i<dsExpCat.Tables[0].Rows.Count; i++)
			{
				string id = dsExpCat.Tables[0].Rows[i][0].ToString();
				string name = dsExpCat.Tables[0].Rows[i][1].ToString();
				ComboItems items = new ComboItems(id, name);
				this.cboExpCat.Items.Add(items);
                if (id == newid.ToString())
				{
					this.cboExpCat.SelectedIndex = i;
				}
			}					
		}

		

		/// <summary>
		/// Loads only vendors whose plane_number_id equals the project's; there is no ORDER BY, so
		/// the combo keeps whatever order the database returns. Tables[0] is vendorids because
		/// dsVend holds only that table.
		/// </summary>
		private void updateVendorDropDown()
		{
			this.dsVend.Clear();
			this.cboVendorID.Items.Clear();
            dbconnection dbc = new dbconnection();
            OleDbConnection myConnection = dbc.get_connection();
            
            string sqlstr = "SELECT vendor_id, vendor_name FROM vendors WHERE plane_number_id = " + this.projectInfo.plane_number_id.ToString();
            OleDbDataAdapter dadpt = new OleDbDataAdapter(sqlstr, myConnection);
			dadpt.Fill(dsVend, "vendorids");

			for(int i=0; i<dsVend.Tables[0].Rows.Count; i++)
			{
				string id = dsVend.Tables[0].Rows[i][0].ToString();
				string name = dsVend.Tables[0].Rows[i][1].ToString();
				ComboItems items = new ComboItems(id, name);
				this.cboVendorID.Items.Add(items);

				// check the selected value
				if(id == this.expense.vendor_id.ToString())
				{
					this.cboVendorID.SelectedIndex = i;
				}
			}		
		}

		/// <summary>
		/// Leaves exp_filter untouched; the button also carries DialogResult.Cancel.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmExpEdit_Load(object sender, System.EventArgs e)
		{				
		}

		/// <summary>
		/// Builds exp_filter as a chain of " and (...)" clauses for the caller to append to its own
		/// WHERE text. Each clause is added only when its input is filled in or selected, so an
		/// empty dialog leaves exp_filter unchanged. The field is never reset here, so clauses from
		/// a second OK click pile onto the first; an input error takes back the clauses of its click.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string filter_before = exp_filter;
			try
			{
				
				// DateTime.Parse uses the current culture and throws on unreadable text, which the
				// catch below turns into an Input Error message. The date is then written month
				// first with the invariant culture inside # marks, the Access date literal form,
				// whatever the user's locale.
				if (txtDate.Text != "")
				{
					string startDate = DateTime.Parse(txtDate.Text).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
					// Appending to an empty string gives the same text, so both branches produce
					// the same result.
					if (exp_filter == "")
					{
						exp_filter = " and ( [expenses.expense_date] >= #" + startDate + "#) ";
					}
					else
					{
						exp_filter = exp_filter + " and ( [expenses.expense_date] >= #" + startDate + "#) ";
					}
							
				}
				
				// The end bound uses <=, so expenses dated on the end date itself are included. No
				// check compares it with the start date; a reversed range just matches no rows.
				if (txtEndDate.Text != "")
				{
					string endDate = DateTime.Parse(txtEndDate.Text).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
					if (exp_filter == "")
					{
						exp_filter = " and ( [expenses.expense_date] <= #" + endDate + "#) ";
					}
					else
					{
						exp_filter = exp_filter + " and ( [expenses.expense_date] <= #" + endDate + "#) ";
					}										
				}

				// check for selected expense item
				ComboItems expenseItem = (ComboItems) cboExpCat.SelectedItem;

				// Null when no list entry is selected, in which case no category clause is added.
				if (expenseItem != null)
				{
					if (exp_filter == "")
					{
						// Data holds the id as text; Convert.ToInt32 throws if it is not a number,
						// else e.g. "12" gives " and ( [expenses.expense_category_id] = 12) ".
						exp_filter = " and ( [expenses.expense_category_id] = " + Convert.ToInt32(expenseItem.Data).ToString() + ") ";
					}
					else
					{
						exp_filter = exp_filter + " and ( [expenses.expense_category_id] = " + Convert.ToInt32(expenseItem.Data).ToString() + ") ";
					}
				}

				// check for selected vendor item				
				ComboItems vendorItem = (ComboItems) this.cboVendorID.SelectedItem;

				if (vendorItem != null)
				{
					if (exp_filter == "")
					{
						exp_filter = " and ( [expenses.vendor_id] = " + Convert.ToInt32(vendorItem.Data).ToString() + ") ";
					}
					else
					{
						exp_filter = exp_filter + " and ( [expenses.vendor_id] = " + Convert.ToInt32(vendorItem.Data).ToString() + ") ";
					}
				}
			}
			catch(Exception er)
			{
				// Restores the text from before this click so a failed parse leaves no partial
				// clauses behind.
				exp_filter = filter_before;
				MessageBox.Show(er.Message, "Input Error", MessageBoxButtons.OK);
				return;
			}			
			// Reached only when every input parsed; on error the dialog stays open for correction.
			this.Close();
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{						
			AppHelp.showHelp();
		}



		/// <summary>
		/// A negative newid falls back to the parameterless overload, which preselects the
		/// expense's vendor instead.
		/// </summary>
		private void updateVendorDropDown(int newid)
		{	
			if(newid < 0)
			{
				this.updateVendorDropDown();
				return;
			}

			this.dsVend.Clear();			
			this.cboVendorID.Items.Clear();
            dbconnection dbc = new dbconnection();
            OleDbConnection myConnection = dbc.get_connection();

            string sqlstr = "SELECT vendor_id, vendor_name FROM vendors WHERE plane_number_id = " + this.projectInfo.plane_number_id.ToString();
            OleDbDataAdapter dadpt = new OleDbDataAdapter(sqlstr, myConnection);
			dadpt.Fill(dsVend, "vendorids");

			for(int i=0; i<dsVend.Tables[0].Rows.Count; i++)
			{
				string id = dsVend.Tables[0].Rows[i][0].ToString();
				string name = dsVend.Tables[0].Rows[i][1].ToString();
				ComboItems items = new ComboItems(id, name);
				this.cboVendorID.Items.Add(items);

				// check the selected value
				if(id == newid.ToString())
				{
					this.cboVendorID.SelectedIndex = i;
				}
			}	
		}

		/// <summary>
		/// After the vendor editor's Show returns, the list is reloaded and the vendor id that
		/// Vendor.getLastVendor returns for this project is selected.
		/// </summary>
		private void button8_Click(object sender, System.EventArgs e)
		{					
			frmVendors edit = new frmVendors();
			edit.Show(this.projectInfo.kit_reg_num);
            dbconnection dbc = new dbconnection();
            int sel_row = Vendor.getLastVendor(ref dbc, this.projectInfo.plane_number_id);
			
			this.updateVendorDropDown(sel_row);
		}

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// The picker's position adds btnPickDate's offset to the form's screen position, but that
		/// offset is relative to groupBox1, not to the form. The chosen date is written as a
		/// current-culture short date, which DateTime.Parse in btnOk_Click reads back with the same
		/// culture.
		/// </summary>
		private void button2_Click_1(object sender, System.EventArgs e)
		{			
			frmDatePick frmtemp = new frmDatePick();
			int frm_top = this.Top + btnPickDate.Top;
			int frm_left = this.Left + btnPickDate.Left;
			System.DateTime dt = frmtemp.Show(frm_top, frm_left);
			this.txtDate.Text = dt.ToShortDateString();		
		}

		/// <summary>
		/// Mirrors the start-date picker, placing the picker from button1's offset and filling
		/// txtEndDate.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{			
			frmDatePick frmtemp = new frmDatePick();
			int frm_top = this.Top + button1.Top;
			int frm_left = this.Left + button1.Left;
			System.DateTime dt = frmtemp.Show(frm_top, frm_left);
			this.txtEndDate.Text = dt.ToShortDateString();		
		}

		private void label9_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
