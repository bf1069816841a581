/*
 * Edits the vendors of one kit, along with each vendor's contacts and items, through one shared
 * dbconnection. Show loads the kit's project record, fills the vendor list and opens the form
 * modally. Picking a vendor loads it and refills the contact and item lists, and picking a contact
 * or item loads it into its fields. The vendor being edited lives in one field, with edit_mode
 * telling whether it is new and unsaved; selecting another vendor, starting a new one and closing
 * the form each call cancelVendor first. The loading flag keeps list events raised during a refill
 * from acting.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace brabefen
{
	/// <summary>
	/// A kit's vendors, each with its contacts and items.
	/// </summary>
	public class frmVendors : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox lstVendors;
		private System.Windows.Forms.Button btnNewVendor;
		private System.Windows.Forms.Button btnDeleteVendor;
		private System.Windows.Forms.GroupBox grpVendor;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtVendorName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtAddress;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtCity;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtUrl;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtState;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtZip;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtCountry;
		private System.Windows.Forms.Button btnSaveVendor;
		private System.Windows.Forms.Button btnCancelVendor;
		private System.Windows.Forms.GroupBox grpContacts;
		private System.Windows.Forms.ListBox lstContacts;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox txtContactName;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox txtPhone;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox txtExtension;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox txtPhoneType;
		private System.Windows.Forms.Button btnNewContact;
		private System.Windows.Forms.Button btnSaveContact;
		private System.Windows.Forms.Button btnDeleteContact;
		private System.Windows.Forms.GroupBox grpItems;
		private System.Windows.Forms.ListBox lstItems;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox txtItemNumber;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox txtItemDescription;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox txtItemNotes;
		private System.Windows.Forms.Button btnNewItem;
		private System.Windows.Forms.Button btnSaveItem;
		private System.Windows.Forms.Button btnDeleteItem;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.Container components = null;
		private dbconnection dbcon = new dbconnection();
		private ProjectInfo project;
		private Vendor vendor;
		private VendorContact contact;
		private VendorItems item;
		/// <summary>
		/// 0 while the vendor shown was made by newVendor and not yet saved, 1 otherwise.
		/// </summary>
		private int edit_mode = 1;
		/// <summary>
		/// True while fillList rebuilds a list. Clearing items and setting SelectedItem raise
		/// SelectedIndexChanged, and the handlers return early on this flag, so a refill never
		/// loads records by itself.
		/// </summary>
		private bool loading = false;

		public frmVendors()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Created up front so the handlers and the Closing event can call cancelVendor and
			// getVendorID before any vendor has been picked.
			vendor = new Vendor(dbcon);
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
			this.lstVendors = new System.Windows.Forms.ListBox();
			this.btnNewVendor = new System.Windows.Forms.Button();
			this.btnDeleteVendor = new System.Windows.Forms.Button();
			this.grpVendor = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtVendorName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtAddress = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtCity = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtUrl = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtState = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtZip = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txtCountry = new System.Windows.Forms.TextBox();
			this.btnSaveVendor = new System.Windows.Forms.Button();
			this.btnCancelVendor = new System.Windows.Forms.Button();
			this.grpContacts = new System.Windows.Forms.GroupBox();
			this.lstContacts = new System.Windows.Forms.ListBox();
			this.label9 = new System.Windows.Forms.Label();
			this.txtContactName = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.txtPhone = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.txtExtension = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.txtPhoneType = new System.Windows.Forms.TextBox();
			this.btnNewContact = new System.Windows.Forms.Button();
			this.btnSaveContact = new System.Windows.Forms.Button();
			this.btnDeleteContact = new System.Windows.Forms.Button();
			this.grpItems = new System.Windows.Forms.GroupBox();
			this.lstItems = new System.Windows.Forms.ListBox();
			this.label14 = new System.Windows.Forms.Label();
			this.txtItemNumber = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.txtItemDescription = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.txtItemNotes = new System.Windows.Forms.TextBox();
			this.btnNewItem = new System.Windows.Forms.Button();
			this.btnSaveItem = new System.Windows.Forms.Button();
			this.btnDeleteItem = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.grpVendor.SuspendLayout();
			this.grpContacts.SuspendLayout();
			this.grpItems.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(200, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Vendors";
			// 
			// lstVendors
			// 
			this.lstVendors.Location = new System.Drawing.Point(12, 28);
			this.lstVendors.Name = "lstVendors";
			this.lstVendors.Size = new System.Drawing.Size(200, 380);
			this.lstVendors.TabIndex = 1;
			this.lstVendors.SelectedIndexChanged += new System.EventHandler(this.lstVendors_SelectedIndexChanged);
			// 
			// btnNewVendor
			// 
			this.btnNewVendor.Location = new System.Drawing.Point(12, 416);
			this.btnNewVendor.Name = "btnNewVendor";
			this.btnNewVendor.Size = new System.Drawing.Size(96, 24);
			this.btnNewVendor.TabIndex = 2;
			this.btnNewVendor.Text = "New Vendor";
			this.btnNewVendor.Click += new System.EventHandler(this.btnNewVendor_Click);
			// 
			// btnDeleteVendor
			// 
			this.btnDeleteVendor.Location = new System.Drawing.Point(116, 416);
			this.btnDeleteVendor.Name = "btnDeleteVendor";
			this.btnDeleteVendor.Size = new System.Drawing.Size(96, 24);
			this.btnDeleteVendor.TabIndex = 3;
			this.btnDeleteVendor.Text = "Delete Vendor";
			this.btnDeleteVendor.Click += new System.EventHandler(this.btnDeleteVendor_Click);
			// 
			// grpVendor
			// 
			this.grpVendor.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.label2,
					this.txtVendorName,
					this.label3,
					this.txtAddress,
					this.label4,
					this.txtCity,
					this.label5,
					this.txtUrl,
					this.label6,
					this.txtState,
					this.label7,
					this.txtZip,
					this.label8,
					this.txtCountry,
					this.btnSaveVendor,
					this.btnCancelVendor});
			this.grpVendor.Location = new System.Drawing.Point(224, 8);
			this.grpVendor.Name = "grpVendor";
			this.grpVendor.Size = new System.Drawing.Size(520, 150);
			this.grpVendor.TabIndex = 4;
			this.grpVendor.Text = "Vendor";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 20);
			this.label2.TabIndex = 5;
			this.label2.Text = "Name";
			// 
			// txtVendorName
			// 
			this.txtVendorName.Location = new System.Drawing.Point(80, 20);
			this.txtVendorName.Name = "txtVendorName";
			this.txtVendorName.Size = new System.Drawing.Size(180, 20);
			this.txtVendorName.TabIndex = 6;
			this.txtVendorName.Text = "";
			this.txtVendorName.MaxLength = 50;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 50);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 20);
			this.label3.TabIndex = 7;
			this.label3.Text = "Address";
			// 
			// txtAddress
			// 
			this.txtAddress.Location = new System.Drawing.Point(80, 46);
			this.txtAddress.Name = "txtAddress";
			this.txtAddress.Size = new System.Drawing.Size(180, 20);
			this.txtAddress.TabIndex = 8;
			this.txtAddress.Text = "";
			this.txtAddress.MaxLength = 50;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(12, 76);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(64, 20);
			this.label4.TabIndex = 9;
			this.label4.Text = "City";
			// 
			// txtCity
			// 
			this.txtCity.Location = new System.Drawing.Point(80, 72);
			this.txtCity.Name = "txtCity";
			this.txtCity.Size = new System.Drawing.Size(180, 20);
			this.txtCity.TabIndex = 10;
			this.txtCity.Text = "";
			this.txtCity.MaxLength = 50;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(12, 102);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 20);
			this.label5.TabIndex = 11;
			this.label5.Text = "Web Site";
			// 
			// txtUrl
			// 
			this.txtUrl.Location = new System.Drawing.Point(80, 98);
			this.txtUrl.Name = "txtUrl";
			this.txtUrl.Size = new System.Drawing.Size(180, 20);
			this.txtUrl.TabIndex = 12;
			this.txtUrl.Text = "";
			this.txtUrl.MaxLength = 255;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(272, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 20);
			this.label6.TabIndex = 13;
			this.label6.Text = "State";
			// 
			// txtState
			// 
			this.txtState.Location = new System.Drawing.Point(340, 20);
			this.txtState.Name = "txtState";
			this.txtState.Size = new System.Drawing.Size(180, 20);
			this.txtState.TabIndex = 14;
			this.txtState.Text = "";
			this.txtState.MaxLength = 50;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(272, 50);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 20);
			this.label7.TabIndex = 15;
			this.label7.Text = "Zip";
			// 
			// txtZip
			// 
			this.txtZip.Location = new System.Drawing.Point(340, 46);
			this.txtZip.Name = "txtZip";
			this.txtZip.Size = new System.Drawing.Size(180, 20);
			this.txtZip.TabIndex = 16;
			this.txtZip.Text = "";
			this.txtZip.MaxLength = 20;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(272, 76);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(64, 20);
			this.label8.TabIndex = 17;
			this.label8.Text = "Country";
			// 
			// txtCountry
			// 
			this.txtCountry.Location = new System.Drawing.Point(340, 72);
			this.txtCountry.Name = "txtCountry";
			this.txtCountry.Size = new System.Drawing.Size(180, 20);
			this.txtCountry.TabIndex = 18;
			this.txtCountry.Text = "";
			this.txtCountry.MaxLength = 50;
			// 
			// btnSaveVendor
			// 
			this.btnSaveVendor.Location = new System.Drawing.Point(340, 116);
			this.btnSaveVendor.Name = "btnSaveVendor";
			this.btnSaveVendor.Size = new System.Drawing.Size(80, 24);
			this.btnSaveVendor.TabIndex = 19;
			this.btnSaveVendor.Text = "Save";
			this.btnSaveVendor.Click += new System.EventHandler(this.btnSaveVendor_Click);
			// 
			// btnCancelVendor
			// 
			this.btnCancelVendor.Location = new System.Drawing.Point(428, 116);
			this.btnCancelVendor.Name = "btnCancelVendor";
			this.btnCancelVendor.Size = new System.Drawing.Size(80, 24);
			this.btnCancelVendor.TabIndex = 20;
			this.btnCancelVendor.Text = "Cancel";
			this.btnCancelVendor.Click += new System.EventHandler(this.btnCancelVendor_Click);
			// 
			// grpContacts
			// 
			this.grpContacts.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.lstContacts,
					this.label9,
					this.txtContactName,
					this.label10,
					this.txtEmail,
					this.label11,
					this.txtPhone,
					this.label12,
					this.txtExtension,
					this.label13,
					this.txtPhoneType,
					this.btnNewContact,
					this.btnSaveContact,
					this.btnDeleteContact});
			this.grpContacts.Location = new System.Drawing.Point(224, 164);
			this.grpContacts.Name = "grpContacts";
			this.grpContacts.Size = new System.Drawing.Size(520, 140);
			this.grpContacts.TabIndex = 21;
			this.grpContacts.Text = "Contacts";
			// 
			// lstContacts
			// 
			this.lstContacts.Location = new System.Drawing.Point(12, 20);
			this.lstContacts.Name = "lstContacts";
			this.lstContacts.Size = new System.Drawing.Size(200, 82);
			this.lstContacts.TabIndex = 22;
			this.lstContacts.SelectedIndexChanged += new System.EventHandler(this.lstContacts_SelectedIndexChanged);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(224, 24);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(60, 20);
			this.label9.TabIndex = 23;
			this.label9.Text = "Name";
			// 
			// txtContactName
			// 
			this.txtContactName.Location = new System.Drawing.Point(288, 20);
			this.txtContactName.Name = "txtContactName";
			this.txtContactName.Size = new System.Drawing.Size(140, 20);
			this.txtContactName.TabIndex = 24;
			this.txtContactName.Text = "";
			this.txtContactName.MaxLength = 50;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(224, 50);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(60, 20);
			this.label10.TabIndex = 25;
			this.label10.Text = "E-mail";
			// 
			// txtEmail
			// 
			this.txtEmail.Location = new System.Drawing.Point(288, 46);
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new System.Drawing.Size(140, 20);
			this.txtEmail.TabIndex = 26;
			this.txtEmail.Text = "";
			this.txtEmail.MaxLength = 128;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(224, 76);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(60, 20);
			this.label11.TabIndex = 27;
			this.label11.Text = "Phone";
			// 
			// txtPhone
			// 
			this.txtPhone.Location = new System.Drawing.Point(288, 72);
			this.txtPhone.Name = "txtPhone";
			this.txtPhone.Size = new System.Drawing.Size(140, 20);
			this.txtPhone.TabIndex = 28;
			this.txtPhone.Text = "";
			this.txtPhone.MaxLength = 50;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(224, 102);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(60, 20);
			this.label12.TabIndex = 29;
			this.label12.Text = "Ext.";
			// 
			// txtExtension
			// 
			this.txtExtension.Location = new System.Drawing.Point(288, 98);
			this.txtExtension.Name = "txtExtension";
			this.txtExtension.Size = new System.Drawing.Size(140, 20);
			this.txtExtension.TabIndex = 30;
			this.txtExtension.Text = "";
			this.txtExtension.MaxLength = 50;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(436, 76);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(40, 20);
			this.label13.TabIndex = 31;
			this.label13.Text = "Type";
			// 
			// txtPhoneType
			// 
			this.txtPhoneType.Location = new System.Drawing.Point(476, 72);
			this.txtPhoneType.Name = "txtPhoneType";
			this.txtPhoneType.Size = new System.Drawing.Size(32, 20);
			this.txtPhoneType.TabIndex = 32;
			this.txtPhoneType.Text = "";
			this.txtPhoneType.MaxLength = 1;
			// 
			// btnNewContact
			// 
			this.btnNewContact.Location = new System.Drawing.Point(12, 108);
			this.btnNewContact.Name = "btnNewContact";
			this.btnNewContact.Size = new System.Drawing.Size(64, 24);
			this.btnNewContact.TabIndex = 33;
			this.btnNewContact.Text = "New";
			this.btnNewContact.Click += new System.EventHandler(this.btnNewContact_Click);
			// 
			// btnSaveContact
			// 
			this.btnSaveContact.Location = new System.Drawing.Point(80, 108);
			this.btnSaveContact.Name = "btnSaveContact";
			this.btnSaveContact.Size = new System.Drawing.Size(64, 24);
			this.btnSaveContact.TabIndex = 34;
			this.btnSaveContact.Text = "Save";
			this.btnSaveContact.Click += new System.EventHandler(this.btnSaveContact_Click);
			// 
			// btnDeleteContact
			// 
			this.btnDeleteContact.Location = new System.Drawing.Point(148, 108);
			this.btnDeleteContact.Name = "btnDeleteContact";
			this.btnDeleteContact.Size = new System.Drawing.Size(64, 24);
			this.btnDeleteContact.TabIndex = 35;
			this.btnDeleteContact.Text = "Delete";
			this.btnDeleteContact.Click += new System.EventHandler(this.btnDeleteContact_Click);
			// 
			// grpItems
			// 
			this.grpItems.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.lstItems,
					this.label14,
					this.txtItemNumber,
					this.label15,
					this.txtItemDescription,
					this.label16,
					this.txtItemNotes,
					this.btnNewItem,
					this.btnSaveItem,
					this.btnDeleteItem});
			this.grpItems.Location = new System.Drawing.Point(224, 310);
			this.grpItems.Name = "grpItems";
			this.grpItems.Size = new System.Drawing.Size(520, 130);
			this.grpItems.TabIndex = 36;
			this.grpItems.Text = "Items";
			// 
			// lstItems
			// 
			this.lstItems.Location = new System.Drawing.Point(12, 20);
			this.lstItems.Name = "lstItems";
			this.lstItems.Size = new System.Drawing.Size(200, 69);
			this.lstItems.TabIndex = 37;
			this.lstItems.SelectedIndexChanged += new System.EventHandler(this.lstItems_SelectedIndexChanged);
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(224, 24);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(68, 20);
			this.label14.TabIndex = 38;
			this.label14.Text = "Item #";
			// 
			// txtItemNumber
			// 
			this.txtItemNumber.Location = new System.Drawing.Point(296, 20);
			this.txtItemNumber.Name = "txtItemNumber";
			this.txtItemNumber.Size = new System.Drawing.Size(212, 20);
			this.txtItemNumber.TabIndex = 39;
			this.txtItemNumber.Text = "";
			this.txtItemNumber.MaxLength = 50;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(224, 50);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(68, 20);
			this.label15.TabIndex = 40;
			this.label15.Text = "Description";
			// 
			// txtItemDescription
			// 
			this.txtItemDescription.Location = new System.Drawing.Point(296, 46);
			this.txtItemDescription.Name = "txtItemDescription";
			this.txtItemDescription.Size = new System.Drawing.Size(212, 20);
			this.txtItemDescription.TabIndex = 41;
			this.txtItemDescription.Text = "";
			this.txtItemDescription.MaxLength = 50;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(224, 76);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(68, 20);
			this.label16.TabIndex = 42;
			this.label16.Text = "Notes";
			// 
			// txtItemNotes
			// 
			this.txtItemNotes.Location = new System.Drawing.Point(296, 72);
			this.txtItemNotes.Name = "txtItemNotes";
			this.txtItemNotes.Size = new System.Drawing.Size(212, 20);
			this.txtItemNotes.TabIndex = 43;
			this.txtItemNotes.Text = "";
			this.txtItemNotes.MaxLength = 1024;
			// 
			// btnNewItem
			// 
			this.btnNewItem.Location = new System.Drawing.Point(12, 96);
			this.btnNewItem.Name = "btnNewItem";
			this.btnNewItem.Size = new System.Drawing.Size(64, 24);
			this.btnNewItem.TabIndex = 44;
			this.btnNewItem.Text = "New";
			this.btnNewItem.Click += new System.EventHandler(this.btnNewItem_Click);
			// 
			// btnSaveItem
			// 
			this.btnSaveItem.Location = new System.Drawing.Point(80, 96);
			this.btnSaveItem.Name = "btnSaveItem";
			this.btnSaveItem.Size = new System.Drawing.Size(64, 24);
			this.btnSaveItem.TabIndex = 45;
			this.btnSaveItem.Text = "Save";
			this.btnSaveItem.Click += new System.EventHandler(this.btnSaveItem_Click);
			// 
			// btnDeleteItem
			// 
			this.btnDeleteItem.Location = new System.Drawing.Point(148, 96);
			this.btnDeleteItem.Name = "btnDeleteItem";
			this.btnDeleteItem.Size = new System.Drawing.Size(64, 24);
			this.btnDeleteItem.TabIndex = 46;
			this.btnDeleteItem.Text = "Delete";
			this.btnDeleteItem.Click += new System.EventHandler(this.btnDeleteItem_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(664, 448);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 24);
			this.btnClose.TabIndex = 47;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmVendors
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(756, 482);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.label1,
					this.lstVendors,
					this.btnNewVendor,
					this.btnDeleteVendor,
					this.grpVendor,
					this.grpContacts,
					this.grpItems,
					this.btnClose});
			this.Name = "frmVendors";
			this.Text = "Vendors";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmVendors_Closing);
			this.grpVendor.ResumeLayout(false);
			this.grpContacts.ResumeLayout(false);
			this.grpItems.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Shows the vendors of the kit with this registration number, modally.
		/// </summary>
		public void Show(string kit_reg_num)
		{
			// The project must be loaded first, since loadVendors filters on its plane_number_id;
			// ShowDialog then blocks until the form closes.
			project = new ProjectInfo(dbcon);
			project.LoadPlane(kit_reg_num);
			this.Text = "Vendors - " + kit_reg_num;
			loadVendors(-1);
			this.ShowDialog();
		}

		/// <summary>
		/// Fills a list from a query whose first column is the id and the rest make up the text,
		/// and selects the row whose id is select_id.
		/// </summary>
		private void fillList(ListBox list, string qry, int id, int select_id)
		{
			loading = true;
			list.Items.Clear();
			// Each query has one "?" placeholder; OleDb binds parameters by position, so the "@id"
			// name only labels the value that fills it.
			dbcon.set_non_qry(qry);
			dbcon.add_param("@id", OleDbType.Integer, id);
			OleDbDataReader reader = dbcon.execute_reader();
			while (reader.Read())
			{
				// Column 0 is the id and stays out of the text; columns 1 onward are joined with
				// single spaces, so an item row (12, "A-10", "Rivet") shows as "A-10 Rivet" with
				// Data "12".
				string text = dbcon.setReaderString(ref reader, 1);
				for (int i = 2; i < reader.FieldCount; i++)
					text += " " + dbcon.setReaderString(ref reader, i);
				ComboItems ci = new ComboItems(dbcon.setReaderInt(ref reader, 0).ToString(), text);
				list.Items.Add(ci);
				// Ids are compared as strings, so select_id 12 matches Data "12"; callers pass -1
				// when no row should be selected.
				if (ci.Data == select_id.ToString())
					list.SelectedItem = ci;
			}
			reader.Close();
			loading = false;
		}

		private void loadVendors(int select_id)
		{
			fillList(lstVendors, "SELECT vendor_id, vendor_name FROM vendors WHERE plane_number_id = ? ORDER BY vendor_name",
				project.plane_number_id, select_id);
		}

		private void loadContacts()
		{
			fillList(lstContacts, "SELECT vendor_phone_id, vendor_contact_name, phone_number FROM vendor_phones WHERE vendor_id = ?",
				vendor.getVendorID(), -1);
			// Clearing contact means the next Save makes a new contact rather than overwriting the
			// one that was shown.
			contact = null;
			txtContactName.Text = txtEmail.Text = txtPhoneType.Text = txtPhone.Text = txtExtension.Text = "";
		}

		private void loadItems()
		{
			fillList(lstItems, "SELECT vendor_item_id, item_number, item_description FROM vendor_items WHERE vendor_id = ?",
				vendor.getVendorID(), -1);
			item = null;
			txtItemNumber.Text = txtItemDescription.Text = txtItemNotes.Text = "";
		}

		private void showVendor()
		{
			txtVendorName.Text = vendor.vendor_name;
			txtAddress.Text = vendor.vendor_addr1;
			txtCity.Text = vendor.vendor_city;
			txtState.Text = vendor.vendor_state;
			txtZip.Text = vendor.vendor_zip;
			txtUrl.Text = vendor.vendor_url;
			txtCountry.Text = vendor.vendor_country;
			loadContacts();
			loadItems();
		}

		private void lstVendors_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboItems ci = (ComboItems)lstVendors.SelectedItem;
			// A null item comes from clearing the selection, as btnNewVendor does, so that event
			// does not replace the unsaved new vendor.
			if (loading || ci == null)
				return;
			// a new vendor left unsaved is dropped
			vendor.cancelVendor(edit_mode);
			// A fresh Vendor is loaded by id rather than reusing the old object, and edit_mode 1
			// marks it as stored.
			vendor = new Vendor(dbcon);
			vendor.setVendorID(Convert.ToInt32(ci.Data));
			vendor.loadVendor();
			edit_mode = 1;
			showVendor();
		}

		private void btnNewVendor_Click(object sender, System.EventArgs e)
		{
			// Any unsaved new vendor is dropped before its reference is replaced, as in the list
			// handler.
			vendor.cancelVendor(edit_mode);
			vendor = new Vendor(dbcon);
			vendor.newVendor(project.plane_number_id);
			// 0 marks this vendor as new and unsaved, so switching away, cancelling or closing
			// drops it through cancelVendor.
			edit_mode = 0;
			// With no row selected, the SelectedIndexChanged this raises sees a null item and
			// returns.
			lstVendors.ClearSelected();
			showVendor();
			txtVendorName.Focus();
		}

		private void btnSaveVendor_Click(object sender, System.EventArgs e)
		{
			// Nothing is stored while the vendor's id is negative.
			if (vendor.getVendorID() < 0)
				return;
			vendor.vendor_name = txtVendorName.Text.Trim();
			vendor.vendor_addr1 = txtAddress.Text.Trim();
			vendor.vendor_city = txtCity.Text.Trim();
			vendor.vendor_state = txtState.Text.Trim();
			vendor.vendor_zip = txtZip.Text.Trim();
			vendor.vendor_url = txtUrl.Text.Trim();
			vendor.vendor_country = txtCountry.Text.Trim();
			vendor.storeVendor();
			// Marked as saved so later cancelVendor calls keep it. The list is reloaded and
			// reselects it by id, and the loading flag stops that reselection from reloading the
			// vendor.
			edit_mode = 1;
			loadVendors(vendor.getVendorID());
		}

		/// <summary>
		/// Drops a new vendor not yet saved, or puts back the stored fields of an existing one.
		/// </summary>
		private void btnCancelVendor_Click(object sender, System.EventArgs e)
		{
			if (edit_mode == 0)
			{
				vendor.cancelVendor(edit_mode);
				edit_mode = 1;
			}
			else if (vendor.getVendorID() > 0)
			{
				vendor.loadVendor();
			}
			// When neither branch above ran, the fields already in memory are shown again;
			// contacts and items are refilled either way.
			showVendor();
		}

		private void btnDeleteVendor_Click(object sender, System.EventArgs e)
		{
			if (vendor.getVendorID() < 0)
				return;
			if (MessageBox.Show("Delete the vendor " + vendor.vendor_name + "?", "Confirm Delete", MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;
			// Afterwards the form holds a fresh Vendor with edit_mode 1, so it is not treated as
			// new and unsaved, and the vendor list is rebuilt with nothing selected.
			vendor.deleteVendor(vendor.getVendorID());
			vendor = new Vendor(dbcon);
			edit_mode = 1;
			showVendor();
			loadVendors(-1);
		}

		private void lstContacts_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboItems ci = (ComboItems)lstContacts.SelectedItem;
			if (loading || ci == null)
				return;
			contact = new VendorContact(dbcon);
			contact.loadRecord(Convert.ToInt32(ci.Data));
			txtContactName.Text = contact.vendor_contact_name;
			txtEmail.Text = contact.vendor_contact_email;
			txtPhoneType.Text = contact.phone_description;
			txtPhone.Text = contact.phone_number;
			txtExtension.Text = contact.phone_extension;
		}

		private void btnNewContact_Click(object sender, System.EventArgs e)
		{
			// Reloading clears contact and the fields, so the following Save creates a contact
			// instead of editing the last one shown.
			loadContacts();
			txtContactName.Focus();
		}

		/// <summary>
		/// Saves the contact selected, or a new one for the vendor when none is selected.
		/// </summary>
		private void btnSaveContact_Click(object sender, System.EventArgs e)
		{
			if (vendor.getVendorID() < 0)
				return;
			// No contact is selected after any list refill, so Save then builds a new contact tied
			// to the current vendor; otherwise it updates the loaded record.
			if (contact == null)
			{
				contact = new VendorContact(dbcon);
				contact.vendor_id = vendor.getVendorID();
			}
			contact.vendor_contact_name = txtContactName.Text.Trim();
			contact.vendor_contact_email = txtEmail.Text.Trim();
			contact.phone_description = txtPhoneType.Text.Trim();
			contact.phone_number = txtPhone.Text.Trim();
			contact.phone_extension = txtExtension.Text.Trim();
			contact.storeRecord();
			// Refilling drops the selection and sets contact to null, so saving twice without
			// picking a row makes two contacts.
			loadContacts();
		}

		private void btnDeleteContact_Click(object sender, System.EventArgs e)
		{
			// Only a contact picked from the list can be deleted; after any refill there is none
			// until one is picked again.
			if (contact == null)
				return;
			contact.deleteRecord(contact.vendor_phone_id);
			loadContacts();
		}

		private void lstItems_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboItems ci = (ComboItems)lstItems.SelectedItem;
			if (loading || ci == null)
				return;
			item = new VendorItems(dbcon);
			item.loadItem(Convert.ToInt32(ci.Data));
			txtItemNumber.Text = item.item_number;
			txtItemDescription.Text = item.item_description;
			txtItemNotes.Text = item.vendor_item_notes;
		}

		private void btnNewItem_Click(object sender, System.EventArgs e)
		{
			// As with contacts, clearing item makes the next Save create a new item.
			loadItems();
			txtItemNumber.Focus();
		}

		/// <summary>
		/// Saves the item selected, or a new one for the vendor when none is selected.
		/// </summary>
		private void btnSaveItem_Click(object sender, System.EventArgs e)
		{
			if (vendor.getVendorID() < 0)
				return;
			if (item == null)
			{
				item = new VendorItems(dbcon);
				item.vendor_id = vendor.getVendorID();
			}
			item.item_number = txtItemNumber.Text.Trim();
			item.item_description = txtItemDescription.Text.Trim();
			item.vendor_item_notes = txtItemNotes.Text.Trim();
			item.storeItem();
			// item is set to null here, so saving twice without picking a row creates two items.
			loadItems();
		}

		private void btnDeleteItem_Click(object sender, System.EventArgs e)
		{
			if (item == null)
				return;
			item.deleteItem(item.vendor_item_id);
			loadItems();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmVendors_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing fires however the form is closed, so an unsaved new vendor is also dropped
			// through cancelVendor here.
			vendor.cancelVendor(edit_mode);
		}
	}
}
