/*
 * Lists the expense categories from expense_categories in name order and inserts new ones.
 * newExpCatId follows the list's selection and is set to the id of each inserted row, which
 * loadCategories then reselects.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace brabefen
{
	/// <summary>
	/// Lists the expense categories and adds new ones; newExpCatId is the one added or picked.
	/// </summary>
	public class frmCategories : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lstCategories;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtCategory;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// -1 until a category is selected or added.
		/// </summary>
		public int newExpCatId = -1;

		public frmCategories()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Load is wired here, after InitializeComponent, so the list fills when the form is
			// first shown.
			this.Load += new System.EventHandler(this.frmCategories_Load);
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
			this.lstCategories = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtCategory = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lstCategories
			// 
			this.lstCategories.Location = new System.Drawing.Point(12, 12);
			this.lstCategories.Name = "lstCategories";
			this.lstCategories.Size = new System.Drawing.Size(276, 186);
			this.lstCategories.TabIndex = 0;
			this.lstCategories.SelectedIndexChanged += new System.EventHandler(this.lstCategories_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 212);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "New Category";
			// 
			// txtCategory
			// 
			this.txtCategory.Location = new System.Drawing.Point(104, 208);
			this.txtCategory.Name = "txtCategory";
			this.txtCategory.Size = new System.Drawing.Size(184, 20);
			this.txtCategory.TabIndex = 2;
			this.txtCategory.Text = "";
			this.txtCategory.MaxLength = 50;
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(120, 240);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(80, 24);
			this.btnAdd.TabIndex = 3;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(208, 240);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 24);
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmCategories
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(300, 300);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.lstCategories,
					this.label1,
					this.txtCategory,
					this.btnAdd,
					this.btnClose});
			this.Name = "frmCategories";
			this.Text = "Expense Categories";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ResumeLayout(false);

		}
		#endregion

		private void frmCategories_Load(object sender, System.EventArgs e)
		{
			loadCategories();
		}

		private void loadCategories()
		{
			lstCategories.Items.Clear();
			dbconnection dbcon = new dbconnection();
			dbcon.set_non_qry("SELECT expense_category_id, expense_category_name FROM expense_categories ORDER BY expense_category_name");
			OleDbDataReader reader = dbcon.execute_reader();
			while (reader.Read())
			{
				ComboItems ci = new ComboItems(dbcon.setReaderInt(ref reader, 0).ToString(), dbcon.setReaderString(ref reader, 1));
				lstCategories.Items.Add(ci);
				// Ids are compared as text because ComboItems keeps the id in Data as a string; a
				// match reselects the category held in newExpCatId, such as the one just added.
				if (ci.Data == newExpCatId.ToString())
					lstCategories.SelectedItem = ci;
			}
			reader.Close();
		}

		private void lstCategories_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboItems ci = (ComboItems)lstCategories.SelectedItem;
			if (ci != null)
				newExpCatId = Convert.ToInt32(ci.Data);
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// A blank or all-space name is ignored without a message.
			if (txtCategory.Text.Trim() == "")
				return;
			dbconnection dbcon = new dbconnection();
			try
			{
				dbcon.set_non_qry("INSERT INTO expense_categories (expense_category_name) VALUES (?)");
				// The ? placeholder is bound by position, so the parameter's name does not matter
				// to OleDb.
				dbcon.add_param("@expense_category_name", OleDbType.VarChar, 50, txtCategory.Text.Trim());
				dbcon.execute_non_qry();
				// The new id is read right after the insert so that the reloaded list can select
				// the new category.
				newExpCatId = dbcon.getRowID();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unable to add the category: " + ex.Message, "Application Error", MessageBoxButtons.OK);
				// On failure the typed name stays in the box and the list is not reloaded.
				return;
			}
			txtCategory.Text = "";
			loadCategories();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
