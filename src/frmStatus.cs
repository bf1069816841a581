using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace brabefen
{
	/// <summary>
	/// Shows what a long-running task is doing.
	/// </summary>
	public class frmStatus : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Label lblMessage;
		private System.ComponentModel.Container components = null;

		public frmStatus()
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
			this.lblMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(12, 20);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(336, 20);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "";
			// 
			// frmStatus
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 60);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.lblMessage});
			this.Name = "frmStatus";
			this.Text = "Status";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
