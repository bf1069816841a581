/*
 * Manages the partners table from a checked list in which each item's check mark is that partner's
 * active flag. loadPartners refills the list from the database when the form loads and after each
 * add. Ticking or unticking an item writes the new flag straight back with an UPDATE, and Add
 * inserts the trimmed name as an active partner. The loading flag, shared by loadPartners and the
 * ItemCheck handler, keeps a refill from being saved as if the user had made the changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace brabefen
{
	/// <summary>
	/// Lists the partners, adds new ones and sets which are active; only active partners are offered on a log entry.
	/// </summary>
	public class frmPartners : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckedListBox lstPartners;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtPartner;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// True only while loadPartners refills the list; lstPartners_ItemCheck returns at once
		/// while it is set.
		/// </summary>
		private bool loading = false;

		public frmPartners()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Load += new System.EventHandler(this.frmPartners_Load);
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
			this.label2 = new System.Windows.Forms.Label();
			this.lstPartners = new System.Windows.Forms.CheckedListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtPartner = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(276, 20);
			this.label2.TabIndex = 0;
			this.label2.Text = "Checked partners are active.";
			// 
			// lstPartners
			// 
			this.lstPartners.Location = new System.Drawing.Point(12, 28);
			this.lstPartners.Name = "lstPartners";
			this.lstPartners.Size = new System.Drawing.Size(276, 170);
			this.lstPartners.TabIndex = 1;
			this.lstPartners.CheckOnClick = true;
			this.lstPartners.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstPartners_ItemCheck);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 212);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 20);
			this.label1.TabIndex = 2;
			this.label1.Text = "New Partner";
			// 
			// txtPartner
			// 
			this.txtPartner.Location = new System.Drawing.Point(104, 208);
			this.txtPartner.Name = "txtPartner";
			this.txtPartner.Size = new System.Drawing.Size(184, 20);
			this.txtPartner.TabIndex = 3;
			this.txtPartner.Text = "";
			this.txtPartner.MaxLength = 50;
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(120, 240);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(80, 24);
			this.btnAdd.TabIndex = 4;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(208, 240);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 24);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmPartners
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(300, 300);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.label2,
					this.lstPartners,
					this.label1,
					this.txtPartner,
					this.btnAdd,
					this.btnClose});
			this.Name = "frmPartners";
			this.Text = "Partners";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ResumeLayout(false);

		}
		#endregion

		private void frmPartners_Load(object sender, System.EventArgs e)
		{
			loadPartners();
		}

		private void loadPartners()
		{
			// Set before Clear and the Adds so that no check change raised during the refill is
			// written to the database; it is cleared again at the end.
			loading = true;
			lstPartners.BeginUpdate();
			lstPartners.Items.Clear();
			dbconnection dbcon = new dbconnection();
			dbcon.set_non_qry("SELECT partner_id, partner_name, partner_active FROM partners ORDER BY partner_name");
			OleDbDataReader reader = dbcon.execute_reader();
			while (reader.Read())
			{
				ComboItems ci = new ComboItems(dbcon.setReaderInt(ref reader, 0).ToString(), dbcon.setReaderString(ref reader, 1));
				// An item is checked only when partner_active equals 1; any other value shows as
				// unchecked.
				lstPartners.Items.Add(ci, dbcon.setReaderInt(ref reader, 2) == 1);
			}
			reader.Close();
			lstPartners.EndUpdate();
			loading = false;
		}

		private void lstPartners_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (loading)
				return;
			ComboItems ci = (ComboItems)lstPartners.Items[e.Index];
			dbconnection dbcon = new dbconnection();
			// OleDb matches parameters by position, so the add_param calls must follow the order
			// of the ? marks.
			dbcon.set_non_qry("UPDATE partners SET partner_active = ? WHERE partner_id = ?");
			// ItemCheck fires before the check state changes, so the new flag is taken from
			// e.NewValue rather than from the list.
			dbcon.add_param("@partner_active", OleDbType.Integer, e.NewValue == CheckState.Checked ? 1 : 0);
			dbcon.add_param("@partner_id", OleDbType.Integer, Convert.ToInt32(ci.Data));
			dbcon.execute_non_qry();
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// A name that is empty or only spaces is ignored without a message.
			if (txtPartner.Text.Trim() == "")
				return;
			dbconnection dbcon = new dbconnection();
			try
			{
				dbcon.set_non_qry("INSERT INTO partners (partner_name, partner_active) VALUES (?,?)");
				dbcon.add_param("@partner_name", OleDbType.VarChar, 50, txtPartner.Text.Trim());
				dbcon.add_param("@partner_active", OleDbType.Integer, 1);
				dbcon.execute_non_qry();
			}
			catch (Exception ex)
			{
				// On failure the typed name stays in the box and the list is not reloaded.
				MessageBox.Show("Unable to add the partner: " + ex.Message, "Application Error", MessageBoxButtons.OK);
				return;
			}
			txtPartner.Text = "";
			loadPartners();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
