/*
 * Collects a first name, last name and unlock key, copies the trimmed values into Registration's
 * static fields and asks Registration to store them. The public registrationOK field reports the
 * result after ShowDialog returns: 0 while the dialog is open, 1 after a successful store, and 2
 * when it is closed any other way.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace brabefen
{
	/// <summary>
	/// Takes the owner's name and unlock key and stores the registration.
	/// </summary>
	public class frmRegistration : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtFirstName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtLastName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtUnlockKey;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;
		public int registrationOK = 0;

		public frmRegistration()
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
			this.txtFirstName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtLastName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtUnlockKey = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "First Name";
			// 
			// txtFirstName
			// 
			this.txtFirstName.Location = new System.Drawing.Point(108, 12);
			this.txtFirstName.Name = "txtFirstName";
			this.txtFirstName.Size = new System.Drawing.Size(240, 20);
			this.txtFirstName.TabIndex = 1;
			this.txtFirstName.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 20);
			this.label2.TabIndex = 2;
			this.label2.Text = "Last Name";
			// 
			// txtLastName
			// 
			this.txtLastName.Location = new System.Drawing.Point(108, 40);
			this.txtLastName.Name = "txtLastName";
			this.txtLastName.Size = new System.Drawing.Size(240, 20);
			this.txtLastName.TabIndex = 3;
			this.txtLastName.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(90, 20);
			this.label3.TabIndex = 4;
			this.label3.Text = "Unlock Key";
			// 
			// txtUnlockKey
			// 
			this.txtUnlockKey.Location = new System.Drawing.Point(108, 68);
			this.txtUnlockKey.Name = "txtUnlockKey";
			this.txtUnlockKey.Size = new System.Drawing.Size(240, 20);
			this.txtUnlockKey.TabIndex = 5;
			this.txtUnlockKey.Text = "";
			this.txtUnlockKey.MaxLength = 14;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(180, 112);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 24);
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(268, 112);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmRegistration
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 150);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.label1,
					this.txtFirstName,
					this.label2,
					this.txtLastName,
					this.label3,
					this.txtUnlockKey,
					this.btnOk,
					this.btnCancel});
			this.Name = "frmRegistration";
			this.Text = "Register " + ConfigInfo.AppName;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRegistration_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Shows the form modally; the call returns only after the form closes, when registrationOK
		/// holds the outcome.
		/// </summary>
		public void Show(int mode)
		{
			this.ShowDialog();
		}

		/// <summary>
		/// A key that valid_code refuses is reported and the dialog stays open.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			Registration.first_name = txtFirstName.Text.Trim();
			Registration.last_name = txtLastName.Text.Trim();
			Registration.unlock_key = txtUnlockKey.Text.Trim();
			bool stored = false;
			try
			{
				// An exception from store is treated the same as a false result.
				stored = new Registration(new dbconnection()).store(0);
			}
			catch (Exception)
			{
			}
			if (!stored)
			{
				// Only the key is cleared; the trimmed names stay in Registration's fields.
				Registration.unlock_key = null;
				MessageBox.Show("The name and unlock key you entered do not match.  Please check them and try again.",
					"Invalid Unlock Key", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			registrationOK = 1;
			// Close raises Closing, which leaves registrationOK at 1 because it was set first.
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Closing the dialog without registering counts as Cancel.
		/// </summary>
		private void frmRegistration_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancel, the title-bar close and any other way out arrive here with registrationOK
			// still 0, so it becomes 2.
			if (registrationOK != 1)
				registrationOK = 2;
		}
	}
}
