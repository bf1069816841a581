/*
 * Checks a server for updates when the dialog loads, lists what it finds, and on request downloads
 * and installs them. Load asks the shared OnlineUpdate whether updates exist. It shows a message
 * and closes when there are none or the check throws; otherwise it lists each entry. The install
 * button passes the status box and progress bar by reference to the download, then turns the
 * install result code into closing the dialog, quitting the application or allowing a retry.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace brabefen
{
	/// <summary>
	/// Checks for online updates, lists them, downloads and installs them.
	/// </summary>
	public class frmUpdates : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox lstUpdates;
		private System.Windows.Forms.TextBox txtStatus;
		private System.Windows.Forms.ProgressBar pbDownload;
		private System.Windows.Forms.Button btnInstall;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Load and the install button use this one instance, so the object that answered the
		/// update check is the one asked to download and install.
		/// </summary>
		private OnlineUpdate update = new OnlineUpdate(new dbconnection());

		public frmUpdates()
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
			this.lstUpdates = new System.Windows.Forms.ListBox();
			this.txtStatus = new System.Windows.Forms.TextBox();
			this.pbDownload = new System.Windows.Forms.ProgressBar();
			this.btnInstall = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(456, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "These updates are available for download:";
			// 
			// lstUpdates
			// 
			this.lstUpdates.Location = new System.Drawing.Point(12, 28);
			this.lstUpdates.Name = "lstUpdates";
			this.lstUpdates.Size = new System.Drawing.Size(456, 95);
			this.lstUpdates.TabIndex = 1;
			// 
			// txtStatus
			// 
			this.txtStatus.Location = new System.Drawing.Point(12, 132);
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.Size = new System.Drawing.Size(456, 120);
			this.txtStatus.TabIndex = 2;
			this.txtStatus.Text = "";
			this.txtStatus.Multiline = true;
			this.txtStatus.ReadOnly = true;
			this.txtStatus.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// pbDownload
			// 
			this.pbDownload.Location = new System.Drawing.Point(12, 260);
			this.pbDownload.Name = "pbDownload";
			this.pbDownload.Size = new System.Drawing.Size(456, 20);
			this.pbDownload.TabIndex = 3;
			// 
			// btnInstall
			// 
			this.btnInstall.Location = new System.Drawing.Point(268, 294);
			this.btnInstall.Name = "btnInstall";
			this.btnInstall.Size = new System.Drawing.Size(112, 24);
			this.btnInstall.TabIndex = 4;
			this.btnInstall.Text = "Download && Install";
			this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(388, 294);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 24);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmUpdates
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(480, 330);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.label1,
					this.lstUpdates,
					this.txtStatus,
					this.pbDownload,
					this.btnInstall,
					this.btnClose});
			this.Name = "frmUpdates";
			this.Text = "Online Updates";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Load += new System.EventHandler(this.frmUpdates_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// With no update to offer, the server's answer is shown and the dialog closes.
		/// </summary>
		private void frmUpdates_Load(object sender, System.EventArgs e)
		{
			try
			{
				if (!update.updates_available())
				{
					MessageBox.Show(update.serverResponse, "Online Updates", MessageBoxButtons.OK, MessageBoxIcon.Information);
					this.Close();
					return;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unable to check for updates: " + ex.Message, "Online Updates", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Close();
				return;
			}
			foreach (UpdateEntry upd in update.updateList)
			{
				// Each line joins description and byte size, so an entry "Patch" of 2048 bytes
				// shows as "Patch (2048 bytes)".
				lstUpdates.Items.Add(upd.description + " (" + upd.size.ToString() + " bytes)");
			}
		}

		private void btnInstall_Click(object sender, System.EventArgs e)
		{
			// Disabled so the download cannot be started twice; only the failure branch below
			// turns it back on.
			btnInstall.Enabled = false;
			int result;
			try
			{
				update.download_updates(ref txtStatus, ref pbDownload);
				result = update.install_updates();
			}
			catch (Exception ex)
			{
				// A throw from either download or install counts as INSTALL_FAIL, and its message
				// is appended to the status log.
				result = OnlineUpdate.INSTALL_FAIL;
				txtStatus.Text += ex.Message + "\r\n";
			}
			switch (result)
			{
				case OnlineUpdate.INSTALL_OK:
					MessageBox.Show("The updates were installed.", "Online Updates", MessageBoxButtons.OK, MessageBoxIcon.Information);
					this.Close();
					break;
				case OnlineUpdate.INSTALL_RESTART:
					MessageBox.Show("The updates were installed.  " + ConfigInfo.AppName + " will now close; please start it again.",
						"Online Updates", MessageBoxButtons.OK, MessageBoxIcon.Information);
					// After the restart notice the whole application exits, not just this dialog.
					Application.Exit();
					break;
				case OnlineUpdate.INSTALL_TERMINATE:
					Application.Exit();
					break;
				// Any code not matched above shows the failure message and leaves the dialog open
				// with the button enabled for another try.
				default:
					MessageBox.Show("The updates could not be installed.", "Online Updates", MessageBoxButtons.OK, MessageBoxIcon.Error);
					btnInstall.Enabled = true;
					break;
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
