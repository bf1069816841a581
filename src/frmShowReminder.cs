/*
 * Shows upcoming reminders in a detail list. Show adds one row for each entry returned by
 * DisplayReminder.checkReminder and then opens the form modally. OK, which is also the form's
 * accept button for the Enter key, closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;

namespace brabefen
{
	/// <summary>
	/// Lists the reminders due in the next five days, with their kit, date and note.
	/// </summary>
	public class frmShowReminder : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView lvReminders;
		private System.Windows.Forms.Button btnOk;
		private System.ComponentModel.Container components = null;

		public frmShowReminder()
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
			this.lvReminders = new System.Windows.Forms.ListView();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(496, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Reminders due in the next five days:";
			// 
			// lvReminders
			// 
			this.lvReminders.Location = new System.Drawing.Point(12, 32);
			this.lvReminders.Name = "lvReminders";
			this.lvReminders.Size = new System.Drawing.Size(496, 184);
			this.lvReminders.TabIndex = 1;
			this.lvReminders.View = System.Windows.Forms.View.Details;
			this.lvReminders.FullRowSelect = true;
			this.lvReminders.Columns.Add("Kit", 100, System.Windows.Forms.HorizontalAlignment.Left);
			this.lvReminders.Columns.Add("Date", 90, System.Windows.Forms.HorizontalAlignment.Left);
			this.lvReminders.Columns.Add("Note", 300, System.Windows.Forms.HorizontalAlignment.Left);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(428, 224);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 24);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// frmShowReminder
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(520, 260);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.label1,
					this.lvReminders,
					this.btnOk});
			this.Name = "frmShowReminder";
			this.Text = "Reminders";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.AcceptButton = this.btnOk;
			this.ResumeLayout(false);

		}
		#endregion

		public void Show(int mode)
		{
			// Rows are filled before ShowDialog, so the list is complete when the form appears; an
			// empty result shows an empty list.
			ArrayList reminders = DisplayReminder.checkReminder();
			foreach (DisplayReminder rem in reminders)
			{
				ListViewItem item = new ListViewItem(rem.kit_reg_num);
				// ToShortDateString formats by the current culture, so the Date column follows the
				// user's regional settings.
				item.SubItems.Add(rem.reminder_date.ToShortDateString());
				item.SubItems.Add(rem.reminder_note);
				lvReminders.Items.Add(item);
			}
			this.ShowDialog();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
