/*
 * A modal Windows Forms dialog adds or edits one construction log entry for the current project's
 * plane, and in edit mode lets the user step through that plane's other entries. Show stores the
 * mode, project and starting row and lets scroll_record set up the navigation bar. It then loads
 * the entry into the ConLogEntry held in conlog, fills the category and partner lists and blocks
 * in ShowDialog. The navigation buttons call scroll_record, which re-queries the entry list and
 * hands the chosen row to show_record; that replaces conlog and refills every field. Up to three
 * photos are held in three sets of picture boxes (display, web and report): Select and Delete
 * change only these boxes, and Save passes them to ConLogEntry.storeRecord together with the
 * captions and the checked fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.IO;
using System.Drawing.Imaging;

namespace brabefen
{
	/// <summary>
	/// Each query runs through its own new dbconnection. Apart from the schema update in
	/// showImages, entry data reaches the database only through conlog.storeRecord in btnOk_Click.
	/// </summary>
	public class frmConlogedit : System.Windows.Forms.Form
	{
        /// <summary>
        /// Values for call_mode. Show receives one of them, and btnOk_Click passes it unchanged to
        /// storeRecord.
        /// </summary>
        public const int ADD_MODE = 0;
        public const int EDIT_MODE = 1;

		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox chkImg2;
		private System.Windows.Forms.GroupBox groupbox1;
		private System.Windows.Forms.CheckBox chkImg1;
        private System.Windows.Forms.CheckBox chkImg3;
		private System.Windows.Forms.TextBox txtCaption2;
		private System.Windows.Forms.TextBox txtCaption1;
        private System.Windows.Forms.TextBox txtCaption3;
		private System.Windows.Forms.PictureBox picbox2;
		private System.Windows.Forms.PictureBox picbox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtDate;
		private System.Windows.Forms.Button btnPickDate;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cboPartner;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cboCategory;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtHours;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtManRef;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtBriefDesc;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Data.DataSet dsExpCat;
		private System.Data.DataTable expensecategories;
		private System.Data.DataColumn expense_category_id;
		private System.Data.DataColumn expense_category_name;
		private System.Data.DataSet dsPartner;
		private System.Data.DataTable partnerlist;
		private System.Data.DataColumn partner_id;
		private System.Data.DataColumn partner_name;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox cboImageNum;
		private System.Windows.Forms.Button btnImgChange;
		private System.Windows.Forms.Button btnImgDelete;
		private System.Windows.Forms.PictureBox picbox3;
		private System.Windows.Forms.Button btnAddCat;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.GroupBox WebPicGroup;
		private System.Windows.Forms.PictureBox picbox1Web;
		private System.Windows.Forms.PictureBox picbox2Web;
		private System.Windows.Forms.PictureBox picbox3Web;
		private System.Windows.Forms.GroupBox ReportGroup;
		private System.Windows.Forms.PictureBox picbox1Report;
		private System.Windows.Forms.PictureBox picbox2Report;
		private System.Windows.Forms.PictureBox picbox3Report;
		private System.Windows.Forms.Label labRowCount;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// The entry on screen. Show creates it, and show_record replaces it on every navigation
        /// step, so the drop-down refreshes and Save always act on the record currently shown.
        /// </summary>
        private ConLogEntry conlog = null;
        /// <summary>
        /// Holds the same ProjectInfo reference as project; Show and show_record read
        /// plane_number_id from it.
        /// </summary>
        private ProjectInfo projectInfo = null;
        /// <summary>
        /// Stays as set by Show; navigating with show_record does not change it.
        /// </summary>
        private int call_mode = frmConlogedit.ADD_MODE;
        /// <summary>
        /// Zero-based index of the shown entry within the plane's list as sorted by dvSort.
        /// scroll_record keeps it between 0 and the last row.
        /// </summary>
        private int row_ptr = -1;
        /// <summary>
        /// ORDER BY text for the list query; scroll_record replaces empty or unexpected text with
        /// date_of_work newest first.
        /// </summary>
        private string dvSort = "";

		/// <summary>
		/// Only builds the controls; no data is loaded until Show is called.
		/// </summary>
		public frmConlogedit()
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
			// components holds designer-created components, which are disposed only on the
			// explicit dispose path and not from a finalizer.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmConlogedit));
			this.groupbox1 = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.btnAddCat = new System.Windows.Forms.Button();
			this.btnImgDelete = new System.Windows.Forms.Button();
			this.btnImgChange = new System.Windows.Forms.Button();
			this.cboImageNum = new System.Windows.Forms.ComboBox();
			this.label10 = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.txtBriefDesc = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtManRef = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtHours = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.cboCategory = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cboPartner = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnPickDate = new System.Windows.Forms.Button();
			this.txtDate = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.dsExpCat = new System.Data.DataSet();
			this.expensecategories = new System.Data.DataTable();
			this.expense_category_id = new System.Data.DataColumn();
			this.expense_category_name = new System.Data.DataColumn();
			this.dsPartner = new System.Data.DataSet();
			this.partnerlist = new System.Data.DataTable();
			this.partner_id = new System.Data.DataColumn();
			this.partner_name = new System.Data.DataColumn();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.picbox1 = new System.Windows.Forms.PictureBox();
			this.txtCaption1 = new System.Windows.Forms.TextBox();
			this.chkImg1 = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.picbox2 = new System.Windows.Forms.PictureBox();
			this.txtCaption2 = new System.Windows.Forms.TextBox();
			this.chkImg2 = new System.Windows.Forms.CheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.picbox3 = new System.Windows.Forms.PictureBox();
			this.txtCaption3 = new System.Windows.Forms.TextBox();
			this.chkImg3 = new System.Windows.Forms.CheckBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.btnHelp = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.button6 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button7 = new System.Windows.Forms.Button();
			this.WebPicGroup = new System.Windows.Forms.GroupBox();
			this.picbox3Web = new System.Windows.Forms.PictureBox();
			this.picbox2Web = new System.Windows.Forms.PictureBox();
			this.picbox1Web = new System.Windows.Forms.PictureBox();
			this.ReportGroup = new System.Windows.Forms.GroupBox();
			this.picbox3Report = new System.Windows.Forms.PictureBox();
			this.picbox2Report = new System.Windows.Forms.PictureBox();
			this.picbox1Report = new System.Windows.Forms.PictureBox();
			this.labRowCount = new System.Windows.Forms.Label();
			this.groupbox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dsExpCat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.expensecategories)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsPartner)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.partnerlist)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.WebPicGroup.SuspendLayout();
			this.ReportGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupbox1
			// 
			this.groupbox1.Controls.Add(this.button1);
			this.groupbox1.Controls.Add(this.btnAddCat);
			this.groupbox1.Controls.Add(this.btnImgDelete);
			this.groupbox1.Controls.Add(this.btnImgChange);
			this.groupbox1.Controls.Add(this.cboImageNum);
			this.groupbox1.Controls.Add(this.label10);
			this.groupbox1.Controls.Add(this.txtDescription);
			this.groupbox1.Controls.Add(this.txtBriefDesc);
			this.groupbox1.Controls.Add(this.label7);
			this.groupbox1.Controls.Add(this.txtManRef);
			this.groupbox1.Controls.Add(this.label6);
			this.groupbox1.Controls.Add(this.txtHours);
			this.groupbox1.Controls.Add(this.label5);
			this.groupbox1.Controls.Add(this.label4);
			this.groupbox1.Controls.Add(this.cboCategory);
			this.groupbox1.Controls.Add(this.label3);
			this.groupbox1.Controls.Add(this.cboPartner);
			this.groupbox1.Controls.Add(this.label2);
			this.groupbox1.Controls.Add(this.btnPickDate);
			this.groupbox1.Controls.Add(this.txtDate);
			this.groupbox1.Controls.Add(this.label1);
			this.groupbox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupbox1.Location = new System.Drawing.Point(24, 64);
			this.groupbox1.Name = "groupbox1";
			this.groupbox1.Size = new System.Drawing.Size(864, 304);
			this.groupbox1.TabIndex = 0;
			this.groupbox1.TabStop = false;
			this.groupbox1.Text = "Details";
			// 
			// button1
			// 
			this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button1.Location = new System.Drawing.Point(208, 120);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(40, 21);
			this.button1.TabIndex = 8;
			this.button1.Text = "Add";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// btnAddCat
			// 
			this.btnAddCat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAddCat.Location = new System.Drawing.Point(208, 56);
			this.btnAddCat.Name = "btnAddCat";
			this.btnAddCat.Size = new System.Drawing.Size(40, 21);
			this.btnAddCat.TabIndex = 5;
			this.btnAddCat.Text = "Add";
			this.btnAddCat.Click += new System.EventHandler(this.btnAddCat_Click);
			// 
			// btnImgDelete
			// 
			this.btnImgDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnImgDelete.Location = new System.Drawing.Point(280, 200);
			this.btnImgDelete.Name = "btnImgDelete";
			this.btnImgDelete.Size = new System.Drawing.Size(48, 23);
			this.btnImgDelete.TabIndex = 12;
			this.btnImgDelete.Text = "Delete";
			this.btnImgDelete.Click += new System.EventHandler(this.btnImgDelete_Click);
			// 
			// btnImgChange
			// 
			this.btnImgChange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnImgChange.Location = new System.Drawing.Point(224, 200);
			this.btnImgChange.Name = "btnImgChange";
			this.btnImgChange.Size = new System.Drawing.Size(48, 23);
			this.btnImgChange.TabIndex = 11;
			this.btnImgChange.Text = "Select";
			this.btnImgChange.Click += new System.EventHandler(this.btnImgChange_Click);
			// 
			// cboImageNum
			// 
			this.cboImageNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboImageNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cboImageNum.Items.AddRange(new object[] {
															 "1",
															 "2",
															 "3"});
			this.cboImageNum.Location = new System.Drawing.Point(144, 200);
			this.cboImageNum.Name = "cboImageNum";
			this.cboImageNum.Size = new System.Drawing.Size(72, 21);
			this.cboImageNum.TabIndex = 10;
			this.cboImageNum.SelectedIndexChanged += new System.EventHandler(this.cboImageNum_SelectedIndexChanged);
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label10.Location = new System.Drawing.Point(16, 200);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(120, 16);
			this.label10.TabIndex = 17;
			this.label10.Text = "Select Image Number";
			this.label10.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// txtDescription
			// 
			this.txtDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtDescription.Location = new System.Drawing.Point(360, 48);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDescription.Size = new System.Drawing.Size(488, 248);
			this.txtDescription.TabIndex = 13;
			this.txtDescription.Text = "";
			// 
			// txtBriefDesc
			// 
			this.txtBriefDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtBriefDesc.Location = new System.Drawing.Point(80, 160);
			this.txtBriefDesc.MaxLength = 500;
			this.txtBriefDesc.Name = "txtBriefDesc";
			this.txtBriefDesc.Size = new System.Drawing.Size(248, 20);
			this.txtBriefDesc.TabIndex = 9;
			this.txtBriefDesc.Text = "";
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(8, 160);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 24);
			this.label7.TabIndex = 12;
			this.label7.Text = "Brief Description";
			this.label7.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// txtManRef
			// 
			this.txtManRef.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtManRef.Location = new System.Drawing.Point(80, 88);
			this.txtManRef.MaxLength = 18;
			this.txtManRef.Name = "txtManRef";
			this.txtManRef.Size = new System.Drawing.Size(120, 20);
			this.txtManRef.TabIndex = 6;
			this.txtManRef.Text = "";
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(8, 88);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "Manual Ref";
			this.label6.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// txtHours
			// 
			this.txtHours.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtHours.Location = new System.Drawing.Point(256, 24);
			this.txtHours.Name = "txtHours";
			this.txtHours.Size = new System.Drawing.Size(72, 20);
			this.txtHours.TabIndex = 3;
			this.txtHours.Text = "";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(345, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "Detailed Description";
			this.label5.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(200, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 16);
			this.label4.TabIndex = 7;
			this.label4.Text = "Hours";
			this.label4.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// cboCategory
			// 
			this.cboCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cboCategory.Location = new System.Drawing.Point(80, 56);
			this.cboCategory.Name = "cboCategory";
			this.cboCategory.Size = new System.Drawing.Size(120, 21);
			this.cboCategory.TabIndex = 4;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(16, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "Category";
			this.label3.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// cboPartner
			// 
			this.cboPartner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPartner.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cboPartner.Location = new System.Drawing.Point(80, 120);
			this.cboPartner.Name = "cboPartner";
			this.cboPartner.Size = new System.Drawing.Size(120, 21);
			this.cboPartner.TabIndex = 7;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(24, 120);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Partner";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// btnPickDate
			// 
			this.btnPickDate.Image = ((System.Drawing.Image)(resources.GetObject("btnPickDate.Image")));
			this.btnPickDate.Location = new System.Drawing.Point(176, 24);
			this.btnPickDate.Name = "btnPickDate";
			this.btnPickDate.Size = new System.Drawing.Size(18, 17);
			this.btnPickDate.TabIndex = 2;
			this.btnPickDate.Text = "...";
			this.btnPickDate.Click += new System.EventHandler(this.btnPickDate_Click);
			// 
			// txtDate
			// 
			this.txtDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtDate.Location = new System.Drawing.Point(80, 24);
			this.txtDate.Name = "txtDate";
			this.txtDate.Size = new System.Drawing.Size(88, 20);
			this.txtDate.TabIndex = 1;
			this.txtDate.Text = "";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(40, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Date";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// dsExpCat
			// 
			this.dsExpCat.DataSetName = "NewDataSet";
			this.dsExpCat.Locale = new System.Globalization.CultureInfo("en-US");
			this.dsExpCat.Tables.AddRange(new System.Data.DataTable[] {
																		  this.expensecategories});
			// 
			// expensecategories
			// 
			this.expensecategories.Columns.AddRange(new System.Data.DataColumn[] {
																					 this.expense_category_id,
																					 this.expense_category_name});
			this.expensecategories.TableName = "expensecategories";
			// 
			// expense_category_id
			// 
			this.expense_category_id.ColumnName = "expense_category_id";
			this.expense_category_id.DataType = typeof(System.Int32);
			// 
			// expense_category_name
			// 
			this.expense_category_name.ColumnName = "expense_category_name";
			// 
			// dsPartner
			// 
			this.dsPartner.DataSetName = "NewDataSet";
			this.dsPartner.Locale = new System.Globalization.CultureInfo("en-US");
			this.dsPartner.Tables.AddRange(new System.Data.DataTable[] {
																		   this.partnerlist});
			// 
			// partnerlist
			// 
			this.partnerlist.Columns.AddRange(new System.Data.DataColumn[] {
																			   this.partner_id,
																			   this.partner_name});
			this.partnerlist.TableName = "partnerlist";
			// 
			// partner_id
			// 
			this.partner_id.ColumnName = "partner_id";
			// 
			// partner_name
			// 
			this.partner_name.ColumnName = "partner_name";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.picbox1);
			this.groupBox2.Controls.Add(this.txtCaption1);
			this.groupBox2.Controls.Add(this.chkImg1);
			this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox2.Location = new System.Drawing.Point(24, 376);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(280, 240);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Image 1";
			// 
			// picbox1
			// 
			this.picbox1.Location = new System.Drawing.Point(8, 16);
			this.picbox1.Name = "picbox1";
			this.picbox1.Size = new System.Drawing.Size(264, 184);
			this.picbox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picbox1.TabIndex = 3;
			this.picbox1.TabStop = false;
			// 
			// txtCaption1
			// 
			this.txtCaption1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCaption1.Location = new System.Drawing.Point(72, 208);
			this.txtCaption1.MaxLength = 102;
			this.txtCaption1.Name = "txtCaption1";
			this.txtCaption1.ReadOnly = true;
			this.txtCaption1.Size = new System.Drawing.Size(152, 20);
			this.txtCaption1.TabIndex = 15;
			this.txtCaption1.Text = "";
			// 
			// chkImg1
			// 
			this.chkImg1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkImg1.Location = new System.Drawing.Point(8, 208);
			this.chkImg1.Name = "chkImg1";
			this.chkImg1.Size = new System.Drawing.Size(64, 16);
			this.chkImg1.TabIndex = 14;
			this.chkImg1.Text = "Caption:";
			this.chkImg1.CheckedChanged += new System.EventHandler(this.chkImg1_CheckedChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.picbox2);
			this.groupBox3.Controls.Add(this.txtCaption2);
			this.groupBox3.Controls.Add(this.chkImg2);
			this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox3.Location = new System.Drawing.Point(316, 376);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(280, 240);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Image 2";
			// 
			// picbox2
			// 
			this.picbox2.Location = new System.Drawing.Point(8, 16);
			this.picbox2.Name = "picbox2";
			this.picbox2.Size = new System.Drawing.Size(264, 184);
			this.picbox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picbox2.TabIndex = 2;
			this.picbox2.TabStop = false;
			// 
			// txtCaption2
			// 
			this.txtCaption2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCaption2.Location = new System.Drawing.Point(72, 208);
			this.txtCaption2.MaxLength = 102;
			this.txtCaption2.Name = "txtCaption2";
			this.txtCaption2.ReadOnly = true;
			this.txtCaption2.Size = new System.Drawing.Size(152, 20);
			this.txtCaption2.TabIndex = 17;
			this.txtCaption2.Text = "";
			// 
			// chkImg2
			// 
			this.chkImg2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkImg2.Location = new System.Drawing.Point(8, 208);
			this.chkImg2.Name = "chkImg2";
			this.chkImg2.Size = new System.Drawing.Size(64, 16);
			this.chkImg2.TabIndex = 16;
			this.chkImg2.Text = "Caption:";
			this.chkImg2.CheckedChanged += new System.EventHandler(this.chkImg2_CheckedChanged);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.picbox3);
			this.groupBox4.Controls.Add(this.txtCaption3);
			this.groupBox4.Controls.Add(this.chkImg3);
			this.groupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox4.Location = new System.Drawing.Point(608, 376);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(280, 240);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Image 3";
			// 
			// picbox3
			// 
			this.picbox3.Location = new System.Drawing.Point(8, 16);
			this.picbox3.Name = "picbox3";
			this.picbox3.Size = new System.Drawing.Size(264, 184);
			this.picbox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picbox3.TabIndex = 3;
			this.picbox3.TabStop = false;
			// 
			// txtCaption3
			// 
			this.txtCaption3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCaption3.Location = new System.Drawing.Point(72, 208);
			this.txtCaption3.MaxLength = 102;
			this.txtCaption3.Name = "txtCaption3";
			this.txtCaption3.ReadOnly = true;
			this.txtCaption3.Size = new System.Drawing.Size(152, 20);
			this.txtCaption3.TabIndex = 19;
			this.txtCaption3.Text = "";
			// 
			// chkImg3
			// 
			this.chkImg3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkImg3.Location = new System.Drawing.Point(8, 208);
			this.chkImg3.Name = "chkImg3";
			this.chkImg3.Size = new System.Drawing.Size(64, 16);
			this.chkImg3.TabIndex = 18;
			this.chkImg3.Text = "Caption:";
			this.chkImg3.CheckedChanged += new System.EventHandler(this.chkImg3_CheckedChanged);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(832, 8);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(56, 56);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox2.TabIndex = 8;
			this.pictureBox2.TabStop = false;
			// 
			// btnHelp
			// 
			this.btnHelp.Location = new System.Drawing.Point(824, 624);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(64, 23);
			this.btnHelp.TabIndex = 28;
			this.btnHelp.Text = "Help";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(744, 624);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 23);
			this.btnCancel.TabIndex = 27;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(664, 624);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(64, 23);
			this.btnOk.TabIndex = 26;
			this.btnOk.Text = "Save";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.Location = new System.Drawing.Point(303, 632);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(100, 16);
			this.label8.TabIndex = 206;
			this.label8.Text = "View Records";
			// 
			// button6
			// 
			this.button6.Image = ((System.Drawing.Image)(resources.GetObject("button6.Image")));
			this.button6.Location = new System.Drawing.Point(271, 624);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(24, 24);
			this.button6.TabIndex = 25;
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// button5
			// 
			this.button5.Image = ((System.Drawing.Image)(resources.GetObject("button5.Image")));
			this.button5.Location = new System.Drawing.Point(239, 624);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(24, 24);
			this.button5.TabIndex = 24;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button4
			// 
			this.button4.Image = ((System.Drawing.Image)(resources.GetObject("button4.Image")));
			this.button4.Location = new System.Drawing.Point(207, 624);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(24, 24);
			this.button4.TabIndex = 23;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// button3
			// 
			this.button3.Image = ((System.Drawing.Image)(resources.GetObject("button3.Image")));
			this.button3.Location = new System.Drawing.Point(88, 624);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(24, 24);
			this.button3.TabIndex = 22;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// button2
			// 
			this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
			this.button2.Location = new System.Drawing.Point(56, 624);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(24, 24);
			this.button2.TabIndex = 21;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button7
			// 
			this.button7.Image = ((System.Drawing.Image)(resources.GetObject("button7.Image")));
			this.button7.Location = new System.Drawing.Point(24, 624);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(24, 24);
			this.button7.TabIndex = 20;
			this.button7.Click += new System.EventHandler(this.button7_Click);
			// 
			// WebPicGroup
			// 
			this.WebPicGroup.Controls.Add(this.picbox3Web);
			this.WebPicGroup.Controls.Add(this.picbox2Web);
			this.WebPicGroup.Controls.Add(this.picbox1Web);
			this.WebPicGroup.Enabled = false;
			this.WebPicGroup.Location = new System.Drawing.Point(336, 8);
			this.WebPicGroup.Name = "WebPicGroup";
			this.WebPicGroup.Size = new System.Drawing.Size(344, 48);
			this.WebPicGroup.TabIndex = 213;
			this.WebPicGroup.TabStop = false;
			this.WebPicGroup.Text = "WebGroup";
			this.WebPicGroup.Visible = false;
			// 
			// picbox3Web
			// 
			this.picbox3Web.Location = new System.Drawing.Point(256, 24);
			this.picbox3Web.Name = "picbox3Web";
			this.picbox3Web.Size = new System.Drawing.Size(72, 32);
			this.picbox3Web.TabIndex = 2;
			this.picbox3Web.TabStop = false;
			// 
			// picbox2Web
			// 
			this.picbox2Web.Location = new System.Drawing.Point(136, 16);
			this.picbox2Web.Name = "picbox2Web";
			this.picbox2Web.TabIndex = 1;
			this.picbox2Web.TabStop = false;
			// 
			// picbox1Web
			// 
			this.picbox1Web.Location = new System.Drawing.Point(16, 24);
			this.picbox1Web.Name = "picbox1Web";
			this.picbox1Web.Size = new System.Drawing.Size(96, 24);
			this.picbox1Web.TabIndex = 0;
			this.picbox1Web.TabStop = false;
			// 
			// ReportGroup
			// 
			this.ReportGroup.Controls.Add(this.picbox3Report);
			this.ReportGroup.Controls.Add(this.picbox2Report);
			this.ReportGroup.Controls.Add(this.picbox1Report);
			this.ReportGroup.Location = new System.Drawing.Point(72, -16);
			this.ReportGroup.Name = "ReportGroup";
			this.ReportGroup.Size = new System.Drawing.Size(248, 80);
			this.ReportGroup.TabIndex = 214;
			this.ReportGroup.TabStop = false;
			this.ReportGroup.Text = "ReportGroup";
			this.ReportGroup.Visible = false;
			// 
			// picbox3Report
			// 
			this.picbox3Report.Location = new System.Drawing.Point(96, 24);
			this.picbox3Report.Name = "picbox3Report";
			this.picbox3Report.Size = new System.Drawing.Size(40, 24);
			this.picbox3Report.TabIndex = 2;
			this.picbox3Report.TabStop = false;
			// 
			// picbox2Report
			// 
			this.picbox2Report.Location = new System.Drawing.Point(160, 24);
			this.picbox2Report.Name = "picbox2Report";
			this.picbox2Report.Size = new System.Drawing.Size(24, 24);
			this.picbox2Report.TabIndex = 1;
			this.picbox2Report.TabStop = false;
			// 
			// picbox1Report
			// 
			this.picbox1Report.Location = new System.Drawing.Point(24, 16);
			this.picbox1Report.Name = "picbox1Report";
			this.picbox1Report.Size = new System.Drawing.Size(48, 40);
			this.picbox1Report.TabIndex = 0;
			this.picbox1Report.TabStop = false;
			// 
			// labRowCount
			// 
			this.labRowCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.labRowCount.Location = new System.Drawing.Point(120, 624);
			this.labRowCount.Name = "labRowCount";
			this.labRowCount.Size = new System.Drawing.Size(80, 24);
			this.labRowCount.TabIndex = 215;
			this.labRowCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// frmConlogedit
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(914, 656);
			this.Controls.Add(this.labRowCount);
			this.Controls.Add(this.ReportGroup);
			this.Controls.Add(this.WebPicGroup);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.button6);
			this.Controls.Add(this.button5);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button7);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupbox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConlogedit";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Edit Construction Log";
			this.groupbox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dsExpCat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.expensecategories)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsPartner)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.partnerlist)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.WebPicGroup.ResumeLayout(false);
			this.ReportGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Flips ReadOnly on each Checked change instead of copying Checked, so the caption is
        /// editable only while ticked. This holds only because the box starts unticked and the
        /// caption starts read-only, as the designer sets them. Programmatic Checked changes in
        /// Show, show_record and btnImgDelete_Click also pass through here.
        /// </summary>
        private void chkImg1_CheckedChanged(object sender, System.EventArgs e)
        {
            if (txtCaption1.ReadOnly == true)
            {
                txtCaption1.ReadOnly = false;
            }
            else
            {
                txtCaption1.ReadOnly = true;
            }
        }

        /// <summary>
        /// Same toggle as chkImg1_CheckedChanged, for caption 2.
        /// </summary>
        private void chkImg2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (txtCaption2.ReadOnly == true)
            {
                txtCaption2.ReadOnly = false;
            }
            else
            {
                txtCaption2.ReadOnly = true;
            }
        }

        /// <summary>
        /// Same toggle as chkImg1_CheckedChanged, for caption 3.
        /// </summary>
        private void chkImg3_CheckedChanged(object sender, System.EventArgs e)
        {
            if (txtCaption3.ReadOnly == true)
            {
                txtCaption3.ReadOnly = false;
            }
            else
            {
                txtCaption3.ReadOnly = true;
            }
        }

        /// <summary>
        /// scroll_record filters its queries on Project.plane_number_id, so Show assigns this
        /// before its first scroll_record call.
        /// </summary>
        public ProjectInfo Project
        {
            get { return project; }
            set { project = value; }
        }


		private ProjectInfo project;

        /// <summary>
        /// Blocking entry point. mode picks add or edit, log_id is the entry to load in edit mode,
        /// and row_id is that entry's position in the list sorted by _dvSort, so the counter and
        /// navigation buttons start at the right place. project is passed by ref but only read.
        /// </summary>
        public void Show(ref ProjectInfo project, int mode, int log_id, int row_id, string _dvSort)
        {
            call_mode = mode;
            projectInfo = project;
            // Must precede scroll_record, which reads Project for the plane filter.
            Project = project;
            this.row_ptr = row_id;
            this.dvSort = _dvSort;


            // In add mode the navigation bar is hidden. In either mode this call only sets
            // row_ptr, the counter and the buttons, because "int" and "Add" skip show_record.
            if (mode == frmConlogedit.ADD_MODE)
            {
                scroll_record("Add", log_id, dvSort);

            }
            else
            {
                scroll_record("int", log_id, dvSort);

            }

            // conlog is created only after the scroll_record call, which does not read it on the
            // "int" and "Add" paths.
            dbconnection con = new dbconnection();
            conlog = new ConLogEntry(con);

            projectInfo = project;

            // A new entry takes the project's plane id; in edit mode loadRecord then fills the
            // rest.
            conlog.plane_number_id = projectInfo.plane_number_id;

            if (call_mode == frmConlogedit.EDIT_MODE)
            {
                this.Text = "Edit Construction Log";
                try
                {
                    conlog.loadRecord(log_id);
                    txtBriefDesc.Text = conlog.short_description;
                    txtDate.Text = conlog.date_of_work.ToShortDateString();
                    txtDescription.Text = conlog.comments;
                    txtHours.Text = conlog.number_of_hours.ToString("F");
                    txtManRef.Text = conlog.manual_ref_number;
                    // The actual list selections are made after this block by updateExpCatDropDown
                    // and updatePartnerDropDown, which match each list row's id against conlog.
                    cboCategory.SelectedItem = conlog.expense_category_id;
                    cboCategory.Select();
                    cboPartner.SelectedValue = conlog.partner_id;
                    // A caption that is neither null nor empty ticks its box; through the
                    // CheckedChanged toggle this also makes the caption editable.
                    if (conlog.caption1 != "" && conlog.caption1 != null)
                    {
                        chkImg1.Checked = true;
                        txtCaption1.Text = conlog.caption1;
                    }
                    if (conlog.caption2 != "" && conlog.caption2 != null)
                    {
                        chkImg2.Checked = true;
                        txtCaption2.Text = conlog.caption2;
                    }
                    if (conlog.caption3 != "" && conlog.caption3 != null)
                    {
                        chkImg3.Checked = true;
                        txtCaption3.Text = conlog.caption3;
                    }
                    // Fills all nine picture boxes from the stored photos, and may first add the
                    // report columns to work_logs.
                    showImages(ref con);
                }
                catch (Exception ex)
                {
                    // Any load error, including one from showImages, is shown and then the
                    // application is asked to exit.
                    String msg = "Unable to load construction log entry: " + ex.Message;
                    MessageBox.Show(msg, "Application Error", MessageBoxButtons.OK);
                    System.Windows.Forms.Application.Exit();
                }

            }
            else
            {
                this.Text = "Add Construction Log";
            }
            // The lists are filled here, after conlog exists, because both read its category and
            // partner ids to choose a selection.
            updateExpCatDropDown();
            updatePartnerDropDown();
            // Returns when Save or Cancel closes the form.
            this.ShowDialog();
        }

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Nothing has been written yet, so edits and image changes made in the boxes are
			// dropped along with the form.
			this.Close();		
		}
		/// <summary>
		/// Rebuilds the category list from expense_categories in name order and selects the row
		/// whose id text equals conlog.expense_category_id. With no match nothing is selected, and
		/// Save then refuses with "You must select a category". conlog must be set before this is
		/// called.
		/// </summary>
		private void updateExpCatDropDown()
		{

			cboCategory.Items.Clear();
			// Both the combo items and the DataSet table are emptied first; the table has no
			// primary key, so Fill would otherwise append a second copy of every row.
			dsExpCat.Clear();	
			dbconnection connection = new dbconnection();
			OleDbDataAdapter da = new OleDbDataAdapter("SELECT expense_category_id, expense_category_name FROM expense_categories ORDER BY expense_category_name",connection.get_connection());
			da.Fill(dsExpCat,"expensecategories");
			for (int i = 0;i < dsExpCat.Tables[0].Rows.Count ; i++)
			{
				string id = dsExpCat.Tables[0].Rows[i][0].ToString();
				string name = dsExpCat.Tables[0].Rows[i][1].ToString();
				ComboItems ci = new ComboItems(id,name);
				cboCategory.Items.Add(ci);
				if (id == conlog.expense_category_id.ToString())
				{
					cboCategory.SelectedIndex = i;
				}
			}
        
		}
		/// <summary>
		/// Same rebuild, but selects newid, the id that frmCategories reports after the user adds a
		/// category, instead of the record's own category.
		/// </summary>
		private void updateExpCatDropDown( int newid)
		{

			cboCategory.Items.Clear();
			dsExpCat.Clear();	
			dbconnection connection = new dbconnection();
			OleDbDataAdapter da = new OleDbDataAdapter("SELECT expense_category_id, expense_category_name FROM expense_categories ORDER BY expense_category_name",connection.get_connection());
			da.Fill(dsExpCat,"expensecategories");
			for (int i = 0;i < dsExpCat.Tables[0].Rows.Count ; i++)
			{
				string id = dsExpCat.Tables[0].Rows[i][0].ToString();
				string name = dsExpCat.Tables[0].Rows[i][1].ToString();
				ComboItems ci = new ComboItems(id,name);
				cboCategory.Items.Add(ci);
				if (id == newid.ToString())
				{
					cboCategory.SelectedIndex = i;
				}
			}
        
		}
		/// <summary>
		/// Lists only partners with partner_active = 1. If the entry's partner is inactive, nothing
		/// is selected, and Save leaves conlog.partner_id unchanged because it writes the partner
		/// only when one is selected.
		/// </summary>
		private void updatePartnerDropDown()
		{
			cboPartner.Items.Clear();

			// Emptied for the same reason as in updateExpCatDropDown: each Fill appends rows.
			dsPartner.Clear();	
			dbconnection connection = new dbconnection();
			OleDbDataAdapter da = new OleDbDataAdapter("SELECT partner_id, partner_name FROM partners WHERE partner_active = 1 ORDER BY partner_name",connection.get_connection());
			da.Fill(dsPartner,"partnerlist");
			for (int i = 0;i < dsPartner.Tables[0].Rows.Count ; i++)
			{
				string id = dsPartner.Tables[0].Rows[i][0].ToString();
				string name = dsPartner.Tables[0].Rows[i][1].ToString();
				ComboItems ci = new ComboItems(id,name);
				cboPartner.Items.Add(ci);
				if (id == conlog.partner_id.ToString())
				{
					cboPartner.SelectedIndex = i;
				}
			}
        
		}
		/// <summary>
		/// Copies the form into conlog in a fixed order and stops at the first bad field: the date
		/// must parse, a category must be chosen and the hours must be numeric, while the partner
		/// is optional. An input error shows its message and returns with the dialog still open.
		/// Fields copied before the error stay in conlog until the next Save overwrites them.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// quick validate
			try
			{
                conlog.comments = txtDescription.Text.Trim();
                if(!MiscUtils.isDate(txtDate.Text.Trim()))
                {
                    throw new Exception("The date you entered is not a valid date representation.");
                }
                conlog.date_of_work= MiscUtils.StringToDate(txtDate.Text.Trim());
                // Cleared on every save; the form has no field for it.
                conlog.entry_order= "";
                conlog.manual_ref_number = txtManRef.Text.Trim();
                ComboItems ci;
                ci = (ComboItems)cboPartner.SelectedItem;
                if (ci != null)
                {
                    // Data holds the id text that updatePartnerDropDown put into the item, so "12"
                    // becomes 12.
                    conlog.partner_id = Convert.ToInt32(ci.Data);
                }
                ci = (ComboItems)cboCategory.SelectedItem;
                if (ci == null)
                {
                    throw new Exception("You must select a category");
                }
                conlog.expense_category_id = Convert.ToInt32(ci.Data);  
                if(!MiscUtils.isFloat(txtHours.Text.Trim()))
                {
                    throw new Exception("The number of hours field must be numeric.");
                }
                conlog.number_of_hours = MiscUtils.StringToDouble(txtHours.Text.Trim());   
   
			} 
			catch(Exception ex)
			{
				String msg = ex.Message;
                MessageBox.Show(msg, "Input Error", MessageBoxButtons.OK);
				return;
			} 
            // Copied without any check; the text box's MaxLength of 500 is the only limit.
            conlog.short_description = txtBriefDesc.Text.Trim();

            try
            {
                // Only a ticked caption is kept. An unticked one is stored as an empty string,
                // which Show and show_record later read as no caption.
                if (chkImg1.Checked == true)
                {
                   conlog.caption1= txtCaption1.Text.Trim();
                }
                else 
                {
                    conlog.caption1="";
                }
                if (chkImg2.Checked== true)
                {
                    conlog.caption2= txtCaption2.Text.Trim();
                }
                else 
                {
                    conlog.caption2="";
                }
                if (chkImg3.Checked == true)
                {
                    conlog.caption3 = txtCaption3.Text.Trim();
                }
                else 
                {
                    conlog.caption3="";
                }

                // storeRecord receives the mode and the six web and report picture boxes by ref.
                // Whatever those boxes hold at this point, including changes made by Select and
                // Delete, is what it gets to store.
                conlog.storeRecord(call_mode,ref picbox1Web,ref picbox2Web,ref picbox3Web,ref picbox1Report,ref picbox2Report,ref picbox3Report);
            }
            catch(Exception ex)
            {
                // A store failure is shown and then the application is asked to exit.
                String msg = "Unable to store construction log entry record: "+ex.Message;
                MessageBox.Show(msg, "Application Error", MessageBoxButtons.OK);
                System.Windows.Forms.Application.Exit();
            }

            // Reached both after a successful store and after the failure message.
            this.Close();
        }

        /// <summary>
        /// Reads the whole work_logs row for conlog.work_log_id, so conlog must be loaded first.
        /// Display boxes get each original photo fitted to the box size and web boxes a 700 by 525
        /// copy. Report boxes get the stored report photo, or the original if there is none, at 236
        /// by 178 (472/2 by 356/2). A missing photo clears its boxes; if no row is found, every box
        /// keeps its previous image.
        /// </summary>
        private void showImages(ref dbconnection con)
        {

            // call to work_logs to obtain image data
            String sSQL = "SELECT * FROM work_logs WHERE work_log_id = " + conlog.work_log_id.ToString();

            OleDbDataAdapter da = new OleDbDataAdapter(sSQL, con.get_connection());

            System.Data.DataTable dt = new DataTable();

            da.Fill(dt);

            try
            {
                // Databases without the report columns get them on first view. The steps are: add
                // three OLE object columns, copy each original photo into them, then re-read the
                // row so dt holds the new columns. An error in this block goes to the caller, as
                // Save would otherwise store the empty boxes over the photos.
                if (!dt.Columns.Contains("photo_1Report"))
                {

                    // First extend the work_logs table with the report image columns

                    String sSQL3 = "alter table [work_logs] add column [photo_1Report] OLEOBJECT,  [photo_2Report] OLEOBJECT,  [photo_3Report] OLEOBJECT";

                    // Fill executes the ALTER and UPDATE text as the select command; dt only
                    // receives the empty result.
                    OleDbDataAdapter c3 = new OleDbDataAdapter(sSQL3, con.get_connection());

                    dt = new DataTable();

                    c3.Fill(dt);

                    da = null;
                    dt = null;

                    // Copies photo_N into photo_NReport for every row of the table, not only for
                    // this entry.
                    sSQL3 = "UPDATE work_logs SET work_logs.photo_1Report = [work_logs]![photo_1], work_logs.photo_2Report = [work_logs]![photo_2], work_logs.photo_3Report = [work_logs]![photo_3]";

                    c3 = new OleDbDataAdapter(sSQL3, con.get_connection());

                    dt = new DataTable();

                    c3.Fill(dt);

                    da = null;
                    dt = null;

                    sSQL3 = "UPDATE work_logs SET work_logs.picture_status = Null WHERE (((work_logs.picture_status) Is Null))";

                    c3 = new OleDbDataAdapter(sSQL3, con.get_connection());

                    dt = new DataTable();

                    c3.Fill(dt);

                    // Re-reads the row so the code below can index the new report columns in dt.
                    sSQL = "SELECT * FROM work_logs WHERE work_log_id = " + conlog.work_log_id.ToString();

                    da = null;
                    dt = null;

                    da = new OleDbDataAdapter(sSQL, con.get_connection());

                    dt = new DataTable();

                    da.Fill(dt);

                }
            }
            catch
            {
                throw;
            }

            // Only the first row is used; work_log_id selects at most one entry here.
            if (dt.Rows.Count > 0)
            {
                MemoryStream data = null;
                if (dt.Rows[0]["photo_1"] != System.DBNull.Value)
                {
                    data = new MemoryStream((byte[])dt.Rows[0]["photo_1"]);
                    picbox1.Image = ImageTools.imageResize(data, picbox1.Width, picbox1.Height);
                    picbox1Web.Image = ImageTools.imageResize(data, 700, 525);
                }
                else
                {
                    picbox1.Image = null;
                    picbox1Web.Image = null;
                }
                if (dt.Rows[0]["photo_2"] != System.DBNull.Value)
                {
                    data = new MemoryStream((byte[])dt.Rows[0]["photo_2"]);
                    // Boxes 2 and 3 are sized from picbox1, which matches them because the
                    // designer gives all three display boxes 264 by 184.
                    picbox2.Image = ImageTools.imageResize(data, picbox1.Width, picbox1.Height);
                    picbox2Web.Image = ImageTools.imageResize(data, 700, 525);
                }
                else
                {
                    picbox2.Image = null;
                    picbox2Web.Image = null;
                }
                if (dt.Rows[0]["photo_3"] != System.DBNull.Value)
                {
                    data = new MemoryStream((byte[])dt.Rows[0]["photo_3"]);
                    picbox3.Image = ImageTools.imageResize(data, picbox1.Width, picbox1.Height);
                    picbox3Web.Image = ImageTools.imageResize(data, 700, 525);
                }
                else
                {
                    picbox3.Image = null;
                    picbox3Web.Image = null;
                }

                //Use the Report Image if it exists - else use the Original Image

                if (dt.Rows[0]["photo_1Report"] != System.DBNull.Value)
                {
                    // The report copy takes precedence over the original; the original is used
                    // only when the report column is null.
                    data = new MemoryStream((byte[])dt.Rows[0]["photo_1Report"]);
                    picbox1Report.Image = ImageTools.imageResize_Reports(data, 472 / 2, 356 / 2);
                }
                else
                {
                    if (dt.Rows[0]["photo_1"] != System.DBNull.Value)
                    {
                        data = new MemoryStream((byte[])dt.Rows[0]["photo_1"]);
                        picbox1Report.Image = ImageTools.imageResize_Reports(data, 472 / 2, 356 / 2);
                    }
                    else
                    {
                        picbox1Report.Image = null;
                    }
                }

                if (dt.Rows[0]["photo_2Report"] != System.DBNull.Value)
                {
                    data = new MemoryStream((byte[])dt.Rows[0]["photo_2Report"]);
                    picbox2Report.Image = ImageTools.imageResize_Reports(data, 472 / 2, 356 / 2);
                }
                else
                {
                    if (dt.Rows[0]["photo_2"] != System.DBNull.Value)
                    {
                        data = new MemoryStream((byte[])dt.Rows[0]["photo_2"]);
                        picbox2Report.Image = ImageTools.imageResize_Reports(data, 472 / 2, 356 / 2);
                    }
                    else
                    {
                        picbox2Report.Image = null;
                    }

                }

                if (dt.Rows[0]["photo_3Report"] != System.DBNull.Value)
                {
                    data = new MemoryStream((byte[])dt.Rows[0]["photo_3Report"]);
                    picbox3Report.Image = ImageTools.imageResize_Reports(data, 472 / 2, 356 / 2);
                }
                else
                {
                    if (dt.Rows[0]["photo_3"] != System.DBNull.Value)
                    {
                        data = new MemoryStream((byte[])dt.Rows[0]["photo_3"]);
                        picbox3Report.Image = ImageTools.imageResize_Reports(data, 472 / 2, 356 / 2);
                    }
                    else
                    {
                        picbox3Report.Image = null;
                    }

                }

                // Drops the rows so the photo byte arrays are no longer referenced by the table.
                dt.Clear();

            }
        }

        /// <summary>
        /// Opens the date picker near the button and writes the chosen date back as a short date.
        /// The button's Top and Left are relative to groupbox1, so a form at top 100, left 200 with
        /// the button at 24, 176 gives 124, 376.
        /// </summary>
        private void btnPickDate_Click(object sender, System.EventArgs e)
        {
            frmDatePick frmDate = new frmDatePick();
            int mf_top = this.Top;
            int mf_left = this.Left;
            int lc_top = btnPickDate.Top;
            int lc_left = btnPickDate.Left; 
            int _top = mf_top + lc_top;
            int _left = mf_left + lc_left; 
            DateTime dt = frmDate.Show(_top,_left);
            txtDate.Text = dt.ToShortDateString();
        }

        private void btnImgChange_Click(object sender, System.EventArgs e)
        {
            int imgNum=-1;
            // The image number must be chosen first, because it decides which of the three slots
            // receives the file.
            if (cboImageNum.SelectedIndex < 0)
            {
                MessageBox.Show("You must select an image number to edit from the \"Select Image Number\" drop down list", "Select Image", MessageBoxButtons.OK);
                return;
            }
            
            // The items are the strings "1" to "3", so imgNum is 1, 2 or 3.
            imgNum = Convert.ToInt32(cboImageNum.SelectedItem);

            OpenFileDialog open = new OpenFileDialog();
            open.InitialDirectory = ConfigInfo.getPhotoPath();
            open.Filter = "jpg files (*.jpg)|*.jpg";

            if (open.ShowDialog() == DialogResult.OK)
            {
                // The test is case-sensitive: "a.jpg" and "A.JPG" pass, but "a.Jpg" is refused.
                // The filter alone does not stop a name typed into the dialog.
                if (open.FileName.EndsWith("jpg") == false && open.FileName.EndsWith("JPG") == false)
                {
                    MessageBox.Show(this, "Images must be formatted in JPEG - \"jpg\".");
                    return;
                }
                string fileName = open.FileName;
                // Remembers the folder so the next dialog opens there.
                set_def_img_dir(fileName);
                Image theImage;
                MemoryStream mem;
                switch (imgNum)
                {
                        
                    case 1:
                        // The file is decoded, re-encoded as JPEG into memory and disposed at
                        // once, so the file is not left locked and all three sizes come from the
                        // same in-memory JPEG.
                        theImage = Image.FromFile(fileName);
                        mem = new MemoryStream();
                        theImage.Save(mem, ImageFormat.Jpeg);
                        theImage.Dispose();
                        // Three sizes are made: display 264 by 198, web 700 by 525 and report 236
                        // by 178. Nothing reaches the database until Save.
                        picbox1.Image = ImageTools.imageResize(mem, 264, 198);
                        picbox1Web.Image = ImageTools.imageResize(mem, 700, 525);
                        picbox1Report.Image = ImageTools.imageResize_Reports(mem, 472 / 2, 356 / 2);
                        break;
                    case 2:
                        theImage = Image.FromFile(fileName);
                        mem = new MemoryStream();
                        theImage.Save(mem, ImageFormat.Jpeg);
                        theImage.Dispose();
                        picbox2.Image = ImageTools.imageResize(mem, 264, 198);
                        picbox2Web.Image = ImageTools.imageResize(mem, 700, 525);
                        picbox2Report.Image = ImageTools.imageResize_Reports(mem, 472 / 2, 356 / 2);
                        break;
                    case 3:
                        theImage = Image.FromFile(fileName);
                        mem = new MemoryStream();
                        theImage.Save(mem, ImageFormat.Jpeg);
                        theImage.Dispose();
                        picbox3.Image = ImageTools.imageResize(mem, 264, 198);
                        picbox3Web.Image = ImageTools.imageResize(mem, 700, 525);
                        picbox3Report.Image = ImageTools.imageResize_Reports(mem, 472 / 2, 356 / 2);
                        break;
                }
            }

        }

        /// <summary>
        /// Draws a border around the chosen slot's display box and removes it from the other two.
        /// </summary>
        private void cboImageNum_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            switch (Convert.ToInt32(cboImageNum.SelectedItem))
            {
                case 1:
                    { 
                        picbox1.BorderStyle = BorderStyle.FixedSingle;
                        picbox2.BorderStyle = BorderStyle.None;
                        picbox3.BorderStyle = BorderStyle.None;
                        break;
                    }
                case 2:
                    {
                        picbox1.BorderStyle = BorderStyle.None;
                        picbox2.BorderStyle = BorderStyle.FixedSingle;
                        picbox3.BorderStyle = BorderStyle.None;
                        break;
                    }
                case 3:
                    {
                        picbox1.BorderStyle = BorderStyle.None;
                        picbox2.BorderStyle = BorderStyle.None;
                        picbox3.BorderStyle = BorderStyle.FixedSingle;
                        break;
                    }

            }
        }

        /// <summary>
        /// Asks for confirmation, then clears the slot's three boxes, its border, tick and caption,
        /// and conlog's caption. The stored photo changes only when Save passes the emptied boxes
        /// to storeRecord. With no number chosen, Convert.ToInt32 of the null item gives 0, so the
        /// prompt names image 0 and no case matches.
        /// </summary>
        private void btnImgDelete_Click(object sender, System.EventArgs e)
        {
            int imgNum = -1;
            string msg = "Are you sure you want to permanently remove image number ";
            imgNum = Convert.ToInt32(cboImageNum.SelectedItem);
            msg = msg + imgNum.ToString() + " from the current log entry?";
            DialogResult result = MessageBox.Show(msg,"Confirm Delete",MessageBoxButtons.YesNo);
            if(result == DialogResult.Yes)
            {
                switch (imgNum)
                {
                    case 1:
                        {
                            picbox1.Image = null;
                            picbox1Web.Image = null;
                            picbox1Report.Image = null;
                            picbox1.BorderStyle = BorderStyle.None;
                            conlog.caption1 = "";
                            chkImg1.Checked = false;
                            txtCaption1.Text = "";
                            break;
                        }
                    case 2:
                        {
                            picbox2.Image = null;
                            picbox2Web.Image = null;
                            picbox2Report.Image = null;
                            picbox2.BorderStyle = BorderStyle.None;
                            conlog.caption2 = "";
                            chkImg2.Checked = false;
                            txtCaption2.Text = "";
                            break;
                        }
                    case 3:
                        {
                            picbox3.Image = null;
                            picbox3Web.Image = null;
                            picbox3Report.Image = null;
                            picbox3.BorderStyle = BorderStyle.None;
                            conlog.caption3 = "";
                            chkImg3.Checked = false;
                            txtCaption3.Text = "";
                            break;
                        }

                }
            }
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            AppHelp.showHelp();
        }
        /// <summary>
        /// Cuts the file name off the path and stores the folder, trailing backslash kept, as the
        /// photo path. For example, "D:\pics\img.jpg" splits into "D:", "pics" and "img.jpg"; the
        /// last part is blanked and the join gives "D:\pics\".
        /// </summary>
        private void set_def_img_dir(string img_file)
        {
            char[] delimeters = { '\\' };
            string[] file_path = img_file.Split(delimeters);
            int idx = file_path.Length - 1;
            file_path[idx] = "";
            string m_path = string.Join("\\", file_path);
            ConfigInfo.setPhotoPath(m_path);

        }

        /// <summary>
        /// After the category dialog closes, reloads the list and selects the id that frmCategories
        /// reports in newExpCatId.
        /// </summary>
        private void btnAddCat_Click(object sender, System.EventArgs e)
        {
            frmCategories form = new frmCategories();
            form.MdiParent = this.ParentForm;
            form.ShowDialog(); // let them fill in data
            updateExpCatDropDown(form.newExpCatId);
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            // After the partner dialog closes, reloads the list; the reload reselects the entry's
            // own partner, not one just added.
            frmPartners form = new frmPartners();
            form.MdiParent = this.ParentForm;
            form.ShowDialog(); // let them fill in data
            updatePartnerDropDown();
        }

        /// <summary>
        /// Re-runs the plane's entry list query, moves row_ptr according to where, updates the
        /// counter and the navigation buttons, and for the movement words loads the new row through
        /// show_record. The log_id argument is not read here.
        /// </summary>
        private void scroll_record(string where, int log_id, string dvSort)
        {
            dbconnection dbcon = new dbconnection();

            DataTable dTable;

            // The dvSort parameter shadows the field, so any replacement below applies only to
            // this call.
            if (dvSort == "")
            {
                dvSort = "work_logs.date_of_work DESC";
            }
            else if (dvSort != null && !System.Text.RegularExpressions.Regex.IsMatch(dvSort, @"^[\w\.\[\]\s,]+$"))
            {
                // Sort text containing anything other than letters, digits, underscores, dots,
                // brackets, spaces and commas is replaced before being pasted into ORDER BY; a
                // null value skips both tests.
                dvSort = "work_logs.date_of_work DESC";
            }
            String sSQL;

            // Only "add" gets a fixed date order. Show passes "Add", which matches no label, so it
            // and the movement words take the default branch, whose text is the same as the "int"
            // one.
            switch (where)
            {
                case "int":
                    sSQL = "SELECT work_logs.work_log_id, work_logs.date_of_work, work_logs.picture_status, work_logs.short_description, expense_categories.expense_category_name, work_logs.manual_ref_number,  partners.partner_name, work_logs.number_of_hours FROM (work_logs INNER JOIN expense_categories ON work_logs.expense_category_id=expense_categories.expense_category_id)  LEFT JOIN partners ON work_logs.partner_id=partners.partner_id WHERE work_logs.plane_number_id=" + Project.plane_number_id.ToString() + " ORDER BY " + dvSort.ToString();
                    break;
                case "add":
                    sSQL = "SELECT work_logs.work_log_id, work_logs.date_of_work, work_logs.picture_status, work_logs.short_description, expense_categories.expense_category_name, work_logs.manual_ref_number,  partners.partner_name, work_logs.number_of_hours FROM (work_logs INNER JOIN expense_categories ON work_logs.expense_category_id=expense_categories.expense_category_id)  LEFT JOIN partners ON work_logs.partner_id=partners.partner_id WHERE work_logs.plane_number_id=" + Project.plane_number_id.ToString() + " ORDER BY work_logs.date_of_work DESC";
                    break;
                default:
                    sSQL = "SELECT work_logs.work_log_id, work_logs.date_of_work, work_logs.picture_status, work_logs.short_description, expense_categories.expense_category_name, work_logs.manual_ref_number,  partners.partner_name, work_logs.number_of_hours FROM (work_logs INNER JOIN expense_categories ON work_logs.expense_category_id=expense_categories.expense_category_id)  LEFT JOIN partners ON work_logs.partner_id=partners.partner_id WHERE work_logs.plane_number_id=" + Project.plane_number_id.ToString() + " ORDER BY " + dvSort.ToString();
                    break;
            }

            OleDbDataAdapter da = new OleDbDataAdapter(sSQL, dbcon.get_connection());

            dTable = new DataTable();

            da.Fill(dTable);

            try
            {
                // "int" and "Add" have no case here, so they keep the row_ptr that Show passed in.
                switch (where)
                {
                    case "end":
                        {
                            // On an empty list this gives -1, which the check below raises to 0.
                            row_ptr = dTable.Rows.Count - 1;
                            break;
                        }
                    case "begin":
                        {
                            row_ptr = 0;
                            break;
                        }
                    case "next":
                        {
                            if (row_ptr < dTable.Rows.Count - 1)
                                row_ptr++;
                            break;
                        }
                    case "prev":
                        {
                            if (row_ptr != 0)
                                row_ptr--;
                            else
                                row_ptr = 0;
                            break;
                        }
                    case "p10":
                        {
                            // From row 15 this moves to row 5; from row 7 it stops at row 0.
                            if (row_ptr >= 10)	// drop down 10
                                row_ptr -= 10;
                            else
                                row_ptr = 0;
                            break;
                        }
                    case "n10":
                        {
                            // With 25 rows, row 12 moves to 22, while row 20 stops at 24, the last
                            // row.
                            if (row_ptr + 10 <= dTable.Rows.Count - 1)
                                row_ptr += 10;	// jump up 10
                            else
                                row_ptr = dTable.Rows.Count - 1;	// or stay at end
                            break;
                        }

                }

            }
            catch
            {

                // Any error during the move falls back to the first row.
                row_ptr = 0;
            }

            if (row_ptr < 0)
            {
                row_ptr = 0;
            }
            //set button status
            if (row_ptr == 0)
            {
                // button2 (ten back) and button3 (one back) are disabled on the first row, and
                // button4 (one ahead) and button5 (ten ahead) on the last. The first and last
                // buttons stay enabled; with a single row both pairs are disabled.
                button2.Enabled = false;
                button3.Enabled = false;
            }
            else
            {
                button2.Enabled = true;
                button3.Enabled = true;
            }
            if (row_ptr == dTable.Rows.Count - 1)
            {
                button4.Enabled = false;
                button5.Enabled = false;
            }
            else
            {
                button4.Enabled = true;
                button5.Enabled = true;
            }
            //update row and number of rows display
            int s_row = row_ptr + 1;
            // The counter is one-based: row_ptr 2 of 25 rows shows "3  OF  25".
            int r_count = dTable.Rows.Count;

            if (where == "int")
            {
                labRowCount.Text = s_row.ToString() + "  OF  " + r_count.ToString();
            }
            else
            {
                labRowCount.Text = s_row.ToString() + "  OF  " + r_count.ToString();
            }

            // do not show records when add is committed
            if ((where != "int") & (where != "Add"))
            {
                // show_record reads the field row_ptr, which has just been clamped.
                show_record(ref dTable, row_ptr);
            }
            // The whole navigation bar is hidden only when Show opens in add mode.
            if (where != "Add")
            {
                button2.Visible = true;
                button3.Visible = true;
                button4.Visible = true;
                button5.Visible = true;
                button6.Visible = true;
                button7.Visible = true;
                labRowCount.Visible = true;
                label8.Visible = true;
            }
            else
            {
                button2.Visible = false;
                button3.Visible = false;
                button4.Visible = false;
                button5.Visible = false;
                button6.Visible = false;
                button7.Visible = false;
                labRowCount.Visible = false;
                label8.Visible = false;

            }
        }
        /// <summary>
        /// Replaces conlog with a fresh ConLogEntry loaded from the given row's work_log_id and
        /// refills every field and image. call_mode is left unchanged, so a later Save uses the
        /// mode Show received.
        /// </summary>
        private void show_record(ref DataTable dTable, int row_ptr)
        {
            dbconnection con = new dbconnection();
            conlog = new ConLogEntry(con);

            projectInfo = project;

            conlog.plane_number_id = projectInfo.plane_number_id;
            try
            {
                // Indexes the table with the field this.row_ptr; when called from scroll_record,
                // the parameter holds the same value.
                conlog.loadRecord(Convert.ToInt32(dTable.Rows[this.row_ptr]["work_log_id"].ToString()));
                txtBriefDesc.Text = conlog.short_description;
                txtDate.Text = conlog.date_of_work.ToShortDateString();
                txtDescription.Text = conlog.comments;
                txtHours.Text = conlog.number_of_hours.ToString("F");
                txtManRef.Text = conlog.manual_ref_number;
                cboCategory.SelectedItem = conlog.expense_category_id;
                // The lists are rebuilt after loadRecord because they select by conlog's new
                // category and partner ids.
                updateExpCatDropDown();
                updatePartnerDropDown();

                txtCaption1.Capture = false;
                txtCaption2.Capture = false;
                txtCaption3.Capture = false;
                // Captions and ticks are reset before the new record is applied, so a caption from
                // the previous entry does not carry over. Unticking fires the toggle, which makes
                // ticked captions read-only again.
                txtCaption1.Text = null;
                txtCaption2.Text = null;
                txtCaption3.Text = null;
                chkImg1.Checked = false;
                chkImg2.Checked = false;
                chkImg3.Checked = false;
                if (conlog.caption1 != "" && conlog.caption1 != null)
                {
                    chkImg1.Checked = true;
                    txtCaption1.Text = conlog.caption1;
                }
                if (conlog.caption2 != "" && conlog.caption2 != null)
                {
                    chkImg2.Checked = true;
                    txtCaption2.Text = conlog.caption2;
                }
                if (conlog.caption3 != "" && conlog.caption3 != null)
                {
                    chkImg3.Checked = true;
                    txtCaption3.Text = conlog.caption3;
                }
                // If the new row has no photo data row, the boxes keep the previous entry's
                // images.
                showImages(ref con);
            }
            catch (Exception ex)
            {
                String msg = "Unable to load construction log entry: " + ex.Message;
                MessageBox.Show(msg, "Application Error", MessageBoxButtons.OK);
                System.Windows.Forms.Application.Exit();

                return;
            }
        }

        /// <summary>
        /// Jumps to the first entry in the current sort order.
        /// </summary>
        private void button7_Click(object sender, System.EventArgs e)//First
        {
            scroll_record("begin", -1, dvSort);
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            // Moves back ten entries, or to the first.
            scroll_record("p10", -1, dvSort);
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            // Moves back one entry.
            scroll_record("prev", -1, dvSort);
        }

        private void button4_Click(object sender, System.EventArgs e)
        {
            // Moves ahead one entry, staying on the last.
            scroll_record("next", -1, dvSort);
        }

        private void button5_Click(object sender, System.EventArgs e)
        {
            // Moves ahead ten entries, or to the last.
            scroll_record("n10", -1, dvSort);
        }

        private void button6_Click(object sender, System.EventArgs e)
        {
            // Jumps to the last entry in the current sort order.
            scroll_record("end", -1, dvSort);
        }

	}
}
