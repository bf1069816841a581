/*
 * A yes/no dialog whose answer is left in performConversion when it closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace brabefen
{
	/// <summary>
	/// Asks whether the previous version's data is to be converted; read by UpgradeConversion.performUpgrade.
	/// </summary>
	public class frmConvert : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnYes;
		private System.Windows.Forms.Button btnNo;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Stays false unless Yes is clicked, so closing the window any other way counts as No.
		/// </summary>
		public bool performConversion = false;

		public frmConvert()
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
			this.btnYes = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(376, 48);
			this.label1.TabIndex = 0;
			this.label1.Text = "Data from a previous version was found. Do you want to convert it to the new format?";
			// 
			// btnYes
			// 
			this.btnYes.Location = new System.Drawing.Point(220, 72);
			this.btnYes.Name = "btnYes";
			this.btnYes.Size = new System.Drawing.Size(80, 24);
			this.btnYes.TabIndex = 1;
			this.btnYes.Text = "Yes";
			this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
			// 
			// btnNo
			// 
			this.btnNo.Location = new System.Drawing.Point(308, 72);
			this.btnNo.Name = "btnNo";
			this.btnNo.Size = new System.Drawing.Size(80, 24);
			this.btnNo.TabIndex = 2;
			this.btnNo.Text = "No";
			this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
			// 
			// frmConvert
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 110);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.label1,
					this.btnYes,
					this.btnNo});
			this.Name = "frmConvert";
			this.Text = "Convert Previous Version";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}
		#endregion

		private void btnYes_Click(object sender, System.EventArgs e)
		{
			// The flag is set before Close so that it is in place when the caller reads it after
			// the dialog returns.
			performConversion = true;
			this.Close();
		}

		private void btnNo_Click(object sender, System.EventArgs e)
		{
			// No sets the flag explicitly, which also covers a dialog shown again after an earlier
			// Yes.
			performConversion = false;
			this.Close();
		}
	}
}
