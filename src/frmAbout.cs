/*
 * A fixed dialog whose ShowDialog(int) overload fills both labels and then shows the form modally;
 * OK closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace brabefen
{
	/// <summary>
	/// The About box: the program's name and whom the copy is registered to, or that it runs on trial.
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblAppName;
		private System.Windows.Forms.Label lblRegistered;
		private System.Windows.Forms.Button btnOk;
		private System.ComponentModel.Container components = null;

		public frmAbout()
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
			this.lblAppName = new System.Windows.Forms.Label();
			this.lblRegistered = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblAppName
			// 
			this.lblAppName.Location = new System.Drawing.Point(12, 12);
			this.lblAppName.Name = "lblAppName";
			this.lblAppName.Size = new System.Drawing.Size(336, 24);
			this.lblAppName.TabIndex = 0;
			this.lblAppName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			// 
			// lblRegistered
			// 
			this.lblRegistered.Location = new System.Drawing.Point(12, 48);
			this.lblRegistered.Name = "lblRegistered";
			this.lblRegistered.Size = new System.Drawing.Size(336, 48);
			this.lblRegistered.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(268, 112);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 24);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// frmAbout
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 150);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.lblAppName,
					this.lblRegistered,
					this.btnOk});
			this.Name = "frmAbout";
			this.Text = "About";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.AcceptButton = this.btnOk;
			this.ResumeLayout(false);

		}
		#endregion

		public DialogResult ShowDialog(int mode)
		{
			lblAppName.Text = ConfigInfo.AppName;
			// A null or empty unlock key counts as an unregistered copy, and only then are the
			// trial's remaining days read, from a new Registration over a fresh dbconnection.
			if (Registration.unlock_key == null || Registration.unlock_key == string.Empty)
			{
				int days = new Registration(new dbconnection()).check_time_left();
				lblRegistered.Text = "Unregistered trial copy: " + days.ToString() + " days of the trial period left.";
			}
			else
			{
				// A registered copy shows the registrant's first and last names from
				// Registration's static fields.
				lblRegistered.Text = "Registered to: " + Registration.first_name + " " + Registration.last_name;
			}
			// The labels are set before the base ShowDialog call, so they are already filled when
			// the dialog appears.
			return this.ShowDialog();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
