using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace brabefen
{
	/// <summary>
	/// A calendar placed where the caller asks; returns the date picked.
	/// </summary>
	public class frmDatePick : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MonthCalendar monthCalendar1;
		private System.Windows.Forms.Button btnOk;
		private System.ComponentModel.Container components = null;

		public frmDatePick()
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
			this.monthCalendar1 = new System.Windows.Forms.MonthCalendar();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// monthCalendar1
			// 
			this.monthCalendar1.Location = new System.Drawing.Point(8, 8);
			this.monthCalendar1.Name = "monthCalendar1";
			this.monthCalendar1.Size = new System.Drawing.Size(228, 162);
			this.monthCalendar1.TabIndex = 0;
			this.monthCalendar1.MaxSelectionCount = 1;
			this.monthCalendar1.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar1_DateSelected);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(156, 180);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 24);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// frmDatePick
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(244, 212);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.monthCalendar1,
					this.btnOk});
			this.Name = "frmDatePick";
			this.Text = "Pick a Date";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Shows the calendar modally with its top left corner at the given screen position and
		/// returns the date selected when it closes.
		/// </summary>
		public DateTime Show(int top, int left)
		{
			this.Location = new Point(left, top);
			this.ShowDialog();
			return monthCalendar1.SelectionStart;
		}

		private void monthCalendar1_DateSelected(object sender, System.Windows.Forms.DateRangeEventArgs e)
		{
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
