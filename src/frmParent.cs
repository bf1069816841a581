/*
 * Runs the application's main MDI window: it builds the menu bar, and on Load it reads the stored
 * configuration, opens the stored database or asks for another one, checks registration and the
 * trial period, then shows reminders, the kit form and the update check. The document menus share
 * one pattern: each handler casts the sender to a MenuItem, maps its Index to a PDF file name and
 * passes that name to PDFShow. The f_kitmain field and the database path kept in ConfigInfo are
 * shared by Load, the Project menu and openDb, which replace or refresh the kit form.
 * Configuration is written back through ConfigInfo.storeConfig on Exit and when the window closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using brabefen.Upgrade;

namespace brabefen
{
	/// <summary>
	/// Summary description for frmParent.
	/// </summary>
	public class frmParent : System.Windows.Forms.Form
	{
		/// <summary>
		/// Menu fields are created and linked into the menu tree in InitializeComponent; their
		/// numbers carry no meaning, only their Index and Text do.
		/// </summary>
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem menuOpenDb;
		private System.Windows.Forms.MenuItem menuItem27;
		private System.Windows.Forms.MenuItem menuItem28;
		private System.Windows.Forms.MenuItem menuItem29;
		private System.Windows.Forms.MenuItem menuItem30;
		private System.Windows.Forms.MenuItem menuItem31;
		private System.Windows.Forms.MenuItem menuItem32;
		private System.Windows.Forms.MenuItem menuItem33;
		private System.Windows.Forms.MenuItem menuItem34;
		private System.Windows.Forms.MenuItem menuItem35;
		private System.Windows.Forms.MenuItem menuItem36;
		private System.Windows.Forms.MenuItem menuItem37;
		private System.Windows.Forms.MenuItem menuItem38;
		private System.Windows.Forms.MenuItem menuItem39;
		private System.Windows.Forms.MenuItem menuItem42;
		private System.Windows.Forms.MenuItem menuItem43;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
	
		private System.ComponentModel.Container components = null;
		public dbconnection global_con = null;
		public bool autoUpdate = false;
		
		/// <summary>
		/// The kit form shown inside this window; menuItem10_Click and openDb replace it with a new
		/// one, or openDb refreshes it through updateKits.
		/// </summary>
		private frmKitInfo f_kitmain = null;
		
		//Form		mdi form container for all other child forms..buttons dont provide
		//			it by default so we use an empty form like this.
		Form mdiChildForm = new Form();

		/// <summary>
		/// Only the controls and menu are built here; all startup work waits for the Load event.
		/// </summary>
		public frmParent()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Each submenu item's Index is the value the click handlers switch on, so reordering or
		/// inserting items changes which document a click opens.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmParent));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuOpenDb = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem27 = new System.Windows.Forms.MenuItem();
			this.menuItem28 = new System.Windows.Forms.MenuItem();
			this.menuItem29 = new System.Windows.Forms.MenuItem();
			this.menuItem30 = new System.Windows.Forms.MenuItem();
			this.menuItem31 = new System.Windows.Forms.MenuItem();
			this.menuItem32 = new System.Windows.Forms.MenuItem();
			this.menuItem33 = new System.Windows.Forms.MenuItem();
			this.menuItem34 = new System.Windows.Forms.MenuItem();
			this.menuItem35 = new System.Windows.Forms.MenuItem();
			this.menuItem36 = new System.Windows.Forms.MenuItem();
			this.menuItem37 = new System.Windows.Forms.MenuItem();
			this.menuItem38 = new System.Windows.Forms.MenuItem();
			this.menuItem39 = new System.Windows.Forms.MenuItem();
			this.menuItem42 = new System.Windows.Forms.MenuItem();
			this.menuItem43 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem9,
																					  this.menuItem11,
																					  this.menuItem12});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuOpenDb,
																					   this.menuItem3,
																					   this.menuItem5,
																					   this.menuItem4});
			this.menuItem1.Text = "File";
			// 
			// menuOpenDb
			// 
			this.menuOpenDb.Index = 0;
			this.menuOpenDb.Text = "Open Database";
			this.menuOpenDb.Click += new System.EventHandler(this.openDb);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "Backup Database";
			this.menuItem3.Click += new System.EventHandler(this.saveCurDBAs);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 2;
			this.menuItem5.Text = "Check For Updates";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 3;
			this.menuItem4.Text = "Exit";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 1;
			this.menuItem9.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem10});
			this.menuItem9.Text = "Project";
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 0;
			this.menuItem10.Text = "Aircraft Summary";
			this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 2;
			this.menuItem11.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem27,
																					   this.menuItem35,
																					   this.menuItem37});
			this.menuItem11.Text = "Resources";
			// 
			// menuItem27
			// 
			this.menuItem27.Index = 0;
			this.menuItem27.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem28,
																					   this.menuItem29,
																					   this.menuItem30,
																					   this.menuItem31,
																					   this.menuItem32,
																					   this.menuItem33,
																					   this.menuItem34});
			this.menuItem27.Text = "Certification";
			// 
			// menuItem28
			// 
			this.menuItem28.Index = 0;
			this.menuItem28.Text = "Inspection Guide";
			this.menuItem28.Click += new System.EventHandler(this.cert_click);
			// 
			// menuItem29
			// 
			this.menuItem29.Index = 1;
			this.menuItem29.Text = "Affidavit of Ownership";
			this.menuItem29.Click += new System.EventHandler(this.cert_click);
			// 
			// menuItem30
			// 
			this.menuItem30.Index = 2;
			this.menuItem30.Text = "Airworthiness Application";
			this.menuItem30.Click += new System.EventHandler(this.cert_click);
			// 
			// menuItem31
			// 
			this.menuItem31.Index = 3;
			this.menuItem31.Text = "Repairman Application";
			this.menuItem31.Click += new System.EventHandler(this.cert_click);
			// 
			// menuItem32
			// 
			this.menuItem32.Index = 4;
			this.menuItem32.Text = "Inspection Letter";
			this.menuItem32.Click += new System.EventHandler(this.cert_click);
			// 
			// menuItem33
			// 
			this.menuItem33.Index = 5;
			this.menuItem33.Text = "Eligibility Statement";
			this.menuItem33.Click += new System.EventHandler(this.cert_click);
			// 
			// menuItem34
			// 
			this.menuItem34.Index = 6;
			this.menuItem34.Text = "Airworthiness Certification";
			this.menuItem34.Click += new System.EventHandler(this.cert_click);
			// 
			// menuItem35
			// 
			this.menuItem35.Index = 1;
			this.menuItem35.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem36});
			this.menuItem35.Text = "Federal Aviation Regulations";
			// 
			// menuItem36
			// 
			this.menuItem36.Index = 0;
			this.menuItem36.Text = "FAA Regulations";
			this.menuItem36.Click += new System.EventHandler(this.faa_reg_click);
			// 
			// menuItem37
			// 
			this.menuItem37.Index = 2;
			this.menuItem37.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem38,
																					   this.menuItem39,
																					   this.menuItem42,
																					   this.menuItem43,
																					   this.menuItem7,
																					   this.menuItem8});
			this.menuItem37.Text = "Advisory Circulars";
			// 
			// menuItem38
			// 
			this.menuItem38.Index = 0;
			this.menuItem38.Text = "Current Listings of Kit Aircraft";
			this.menuItem38.Click += new System.EventHandler(this.advise_circ_click);
			// 
			// menuItem39
			// 
			this.menuItem39.Index = 1;
			this.menuItem39.Text = "AC20-27F Certification and Operation";
			this.menuItem39.Click += new System.EventHandler(this.advise_circ_click);
			// 
			// menuItem42
			// 
			this.menuItem42.Index = 2;
			this.menuItem42.Text = "AC65-23A Certification of Repairmen";
			this.menuItem42.Click += new System.EventHandler(this.advise_circ_click);
			// 
			// menuItem43
			// 
			this.menuItem43.Index = 3;
			this.menuItem43.Text = "AC43.13B Acceptable Methods";
			this.menuItem43.Click += new System.EventHandler(this.advise_circ_click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 4;
			this.menuItem7.Text = "AC90-89A Flight Testing Handbook";
			this.menuItem7.Click += new System.EventHandler(this.advise_circ_click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 5;
			this.menuItem8.Text = "AC20-139 Commercial Assistance During Construction";
			this.menuItem8.Click += new System.EventHandler(this.advise_circ_click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 3;
			this.menuItem12.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem13,
																					   this.menuItem14,
																					   this.menuItem2});
			this.menuItem12.Text = "Help";
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 0;
			this.menuItem13.Text = "Contents";
			this.menuItem13.Click += new System.EventHandler(this.menuItem13_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 1;
			this.menuItem14.Text = "About";
			this.menuItem14.Click += new System.EventHandler(this.menuItem14_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.Text = "Register";
			this.menuItem2.Click += new System.EventHandler(this.showUnlockForm);
			// 
			// frmParent
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(1080, 694);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu1;
			this.Name = "frmParent";
			this.Text = "KitLog  Pro v2.0";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmParent_Closing);
			this.Load += new System.EventHandler(this.frmParent_Load);

		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// The form is created before the try so that the exception filter can check whether it
			// has already been disposed.
			frmParent parent = new frmParent();
			try
			{
				Application.Run(parent);
			}
			catch (NullReferenceException) when (parent.IsDisposed)
			{
				// Mono goes on showing the window after its Load has ended the program (an expired
				// trial, a cancelled registration, a database upgrade); the program is over then.
			}
		}

		/// <summary>
		/// Order matters: configuration must load before getDB is read, and the kit form needs its
		/// MdiParent before it is shown at the end.
		/// </summary>
		private void frmParent_Load(object sender, System.EventArgs e)
		{
			ConfigInfo.startupConfig();

			//create the child form..needed to ensure kitinfo form is
			//an mdi form so dbtabs stay within it
			f_kitmain = new frmKitInfo();
			// Setting MdiParent here keeps the form and its tabs inside this window instead of
			// opening a separate top-level window.
			f_kitmain.MdiParent = this;
	
			//open database...if it doesnt exist prompt user to open an existing database
			dbconnection con1 = new dbconnection(ConfigInfo.getDB());
			// When the stored database cannot be opened, the open dialog runs from this form. The
			// chosen path is stored in ConfigInfo, which is why the title below reads getDB again.
			bool rt1 = con1.connect();
			// If the dialog is cancelled, the stored path is left unchanged and startup continues.
			if (!rt1)		//database doesnt exist, prompt user to open an existing database
			{ 
				openDb(sender, e);
			}

			// This title survives only for a registered copy; the other branches replace it with a
			// fixed title.
			this.Text = ConfigInfo.AppName + " - " + ConfigInfo.getDB();
			//check registration data..if unregistered and 30 days gone..lock user out
			//of application.
			Registration reg = new Registration(con1);
			// A successful load means the copy is registered, so all trial and upgrade checks are
			// skipped.
			if (reg.load())
			{
				this.Text = "KitLog Pro v2.0";
			} //if (reg.load()){
			else	//unregistered..doesnt exist..install?
			{
				// For an upgrade the registration form appears before the time check; a
				// registrationOK value of 2 ends the program.
				if (ConfigInfo.is_upgrade)		//above and beyond 30 day trial
				{
					frmRegistration fr = new frmRegistration();
					fr.Show(1);
					if (fr.registrationOK == 2)
					{
						Application.Exit();
						this.Close();
						return;
					}
				}//if is_upgrade
					
				int time_left = reg.check_time_left();
				// A time_left of 0 means the trial is over; every path through this block returns,
				// so reminders, the background colour and the update check are skipped.
				if (time_left == 0) //lock user out or prompt for registration
				{
					string s = "You're trial period has expired.  Do you wish to register " +
						       "and continue using your copy of BrabeFen?";
					DialogResult dr =  MessageBox.Show(s, "Trial Period Expired", 
						MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dr == DialogResult.Yes)
					{
						frmRegistration fr = new frmRegistration();
						fr.Show(1);
						if (fr.registrationOK == 2)
						{
							Application.Exit();
							this.Close();
							return;
						}
							
						// After a registration that does not return 2, the kit form is shown but
						// both windows are minimized and Load ends here.
						this.Text = "KitLog Pro v2.0";
						f_kitmain.Show();
						f_kitmain.ParentForm.WindowState = FormWindowState.Minimized;
						this.WindowState = FormWindowState.Minimized;
						return;
						}
					else
					{
						Application.Exit();
						this.Close();
						return;
					}
				} //if time left == 0
						
				// Outside an upgrade, a time_left of 1 or any other nonzero value fixes the title
				// and shows the about form as a dialog.
				if (!ConfigInfo.is_upgrade)
				{
					if (time_left == 1)
					{
						this.Text = "KitLog Pro v2.0";
						frmAbout ab = new frmAbout();
						ab.ShowDialog(1);
					} //if time_left == 1
					else
					{
						this.Text = "KitLog Pro v2.0";
						var ac = new frmAbout();
						ac.ShowDialog(1);
					} //else
				} //if !is_upgrade
		
			} //else .. unregistered user..doesnt exist in registry yet
		
			// Reached by registered copies and by trials with time left.
			this.WindowState = FormWindowState.Maximized;
	
			//Display reminders if any exist
			try
			{
				// A failure while counting or showing reminders is reported and then closes the
				// whole application.
				if (DisplayReminder.countReminders() > 0)
				{
					var rem_form = new frmShowReminder();
					rem_form.Show(4);
				} //if count > 0
			}
			catch(Exception er)
			{
				string err_msg = "Unable to display reminders: " + er.Message;
				MessageBox.Show(err_msg, "Application Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Close();
				Application.Exit();
			}
	
			//the child form is a needed for mdi to stay intact
			//put it in the background where you can't see it
			mdiChildForm.MdiParent = this;
		
			try
			{
				// Any exception from the colour change is ignored so that startup still reaches
				// the kit form and the update check.
				SetBackGroundColorOfMDIForm();
			}
			catch(System.Exception )
			{ }
	
			//display main from
			f_kitmain.Show();
	
			CheckForUpdate();
		
		}//frmparent_load

		/// <summary>
		/// The MDI client area is the MdiClient control in Controls, and only its BackColor is
		/// changed, to RGB 223, 190, 46.
		/// </summary>
		private void SetBackGroundColorOfMDIForm()
		{
			try
			{
				foreach (Control c in Controls)
				{
					if(c is MdiClient)
					{

						c.BackColor= Color.FromArgb(223, 190, 46);
					}
				}
			}
			catch(System.Exception ee) 
			{
				String err_msg = "Unable to display color: " + ee.Message;
				MessageBox.Show(err_msg, "Application Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		/// <summary>
		/// startUpgrade runs on every start; the automatic update dialog appears only when an
		/// unlock key is set.
		/// </summary>
		private void CheckForUpdate()
		{
			Upgrade.Upgrade.startUpgrade();
			if (Registration.unlock_key == null ||
				Registration.unlock_key == string.Empty)
			{
				return;
			}

			var auto_updt = new frmAutoUpdates();
			auto_updt.ShowDialog();
		}

		/// <summary>
		/// OK opens the registration form as a dialog; any other answer closes the window and
		/// exits.
		/// </summary>
		public void upgrade_or_die()
		{
			string s = "This is an upgraded version of KitLog Pro.  You must register this software if you wish to continue using it.";
			s += "If you with to register now, press \"OK\".";
			DialogResult dr =  MessageBox.Show(s, "Trial Period Expired", 
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
			if (dr == DialogResult.OK)
			{
				var freg = new frmRegistration();
				freg.ShowDialog();
			}
			else
			{		
				this.Close();
				Application.Exit();
			}

		}
		/// <summary>
		/// Configuration is stored before exiting so that a changed database path is kept.
		/// </summary>
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			ConfigInfo.storeConfig();
			Application.Exit();
		}

		private void menuItem10_Click(object sender, System.EventArgs e)
		{
			// A new kit form is built and shown only when the static isShowing flag is false.
			if (!frmKitInfo.isShowing)
			{
				f_kitmain = new frmKitInfo();
				f_kitmain.MdiParent = this;
				f_kitmain.Show();
			}
		}

		private void menuItem14_Click(object sender, System.EventArgs e)
		{
			var ab = new frmAbout();
			ab.ShowDialog(1);
		}

		private void menuItem13_Click(object sender, System.EventArgs e)
		{
			AppHelp.showHelp();  // opens help
		}

		#region Needed?
		/// <summary>
		/// The index picks the file name; an index without a case leaves the name empty when
		/// PDFShow is built.
		/// </summary>
		private void menuItem15_Click(object sender, System.EventArgs e)
		{
			var mnu = (MenuItem) sender;
			
			string doc = "";

			switch (mnu.Index)
			{
				case 0:		//inspection guide
					doc = "inspcheck.pdf";
					break;
				case 1:		//AMA-KIT guide
					doc = "ama-kit.pdf";
					break;
			} //switch
			
			var pdf = new PDFShow(doc);
		} //menuitem_15_click

		private void faa_doc_click(object sender, System.EventArgs e)
		{
			var mnu_select = (MenuItem) sender;

			string faadoc = "";

			switch (mnu_select.Index)
			{
				case 0:		//AC20-27E
					faadoc = "ac20-27e.pdf";
					break;
				case 1:		//AC90-89A
					faadoc = "ac90-89a.pdf";
					break;
				case 2:		//AC20-139
					faadoc = "ac20-139.pdf";
					break;
			} //switch
			var pdf = new PDFShow(faadoc);
		} //ref_doc_click
		#endregion Needed?

		 //*******************Advisory Circulars
		private void advise_circ_click(object sender, System.EventArgs e)
		{
			// Cases follow the order of the Advisory Circulars submenu, so index 0 is its first
			// item.
			var mnu_select = (MenuItem) sender;

			string faadoc = "";

			switch (mnu_select.Index)
			{
				case 0:		//ama-kit
					faadoc = "ama-kit.pdf";
					break;
				case 1:		//AC20-27
					faadoc = "certification_operation.pdf";
					break;
				case 2:		//AC65
					faadoc = "certification_repairmen.pdf";
					break;
				case 3:		//AC43	
					// This entry opens a web address through the shell and returns, so PDFShow is
					// not used for it.
					System.Diagnostics.Process.Start("http://www.aviation-docs.example/PDF/AC43.13-1b.pdf");
					return;
				case 4:		//AC90
					faadoc = "ac90-89a.pdf";
					break;
				case 5:		//AC20-139
					faadoc = "ac20-139.pdf";
					break;
			} //switch
			var pdf = new PDFShow(faadoc);
		} //ref_doc_click

		private void faa_reg_click(object sender, System.EventArgs e)
		{
			var mnu_select = (MenuItem) sender;

			string faadoc = "";

			// Only the first item has a document; any other index returns without opening
			// anything.
			switch (mnu_select.Index)
			{
				case 0:		//FAA REGS
					faadoc = "faa.pdf";
					break;
				default:
					return;
			} //switch
			
			var pdf = new PDFShow(faadoc);
		} //faa_reg_click
//Certification Click on Kit Log pro main menu
		private void cert_click(object sender, System.EventArgs e)
		{
			var mnu_select = (MenuItem) sender;

			string faadoc = "";

			// Indexes 0 to 6 match the seven Certification submenu items in order.
			switch (mnu_select.Index)
			{
				case 0:		//inspection guide
					faadoc = "inspection_guide.pdf";
					break;
				case 1:		//affidavit of ownership
					faadoc = "affidavit_ownership.pdf";
					break;
			    case 2:		//airworthiness application
					faadoc = "airworthiness.pdf";
					break;
				case 3:		//repairman application
					faadoc = "faa8610-2.pdf";
					break;
				case 4:		//inspection letter
					faadoc = "inspection_letter.pdf";
					break;
				case 5:		//eligibility statement
					faadoc = "Eligbility_Statement.pdf";
					break;
				case 6:		//airworthiness certification
					faadoc = "airworthines_certification.pdf";
					break;
			}
			
			var pdf = new PDFShow(faadoc);
		} //ref_doc_click
//saveCurDbAs under File MainMenu in kitLog
		private void saveCurDBAs(object sender, System.EventArgs e)
		{
			// The default constructor is used to close the current database and to reconnect it
			// after the copy.
			var con1 = new dbconnection();

			// Create a new dialog for selecting the folder
			var fbd = new System.Windows.Forms.FolderBrowserDialog();


			// Allow user to select a directory for saving the backup File
			if (fbd.ShowDialog() == DialogResult.OK)
			{
				
				
				
//the backup file name is built from the current date and time so that
//each backup is saved to a new file.
				string suggestion = fbd.SelectedPath + "/Kitlog_backup" +
										DateTime.Now.Year +
										DateTime.Now.Month +
										DateTime.Now.Day +
										DateTime.Now.Hour +
										DateTime.Now.Minute +
										DateTime.Now.Second + ".mdb";
				if(System.IO.File.Exists(suggestion))
				{
					var dialog = MessageBox.Show
						("Are you sure you want to overwrite the existing database?",
						"Confirm Overwrite", MessageBoxButtons.YesNo);

					// Choosing No returns before close_db, so the open connection is left as it
					// was.
					if(dialog == DialogResult.No)
					{
						return;
					}
				}

				// The connection is closed before the file is copied, and connect runs afterwards
				// even when no folder was picked or the copy failed.
				con1.close_db();

				//Copy the current database to the backup file
				try
				{
					// The third argument lets Copy replace a file the user agreed to overwrite.
					System.IO.File.Copy(ConfigInfo.getDB(), suggestion, true);
				}
				catch (Exception ex)
				{
					MessageBox.Show("Unable to back up the database: " + ex.Message, "Backup Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			
			// Reconnecting here reopens the database in every case except the No answer above.
			con1.connect();
		}

		/// <summary>
		/// The dialog starts in the folder of the stored path, split on backslashes:
		/// "C:\data\kit.mdb" gives directory "C:\data" and file name "kit.mdb".
		/// </summary>
		private void openDb(object sender, System.EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "kitlog database files (*.mdb)|*.mdb";
			string fn = ConfigInfo.getDB();

			//create a directory seperator
			char[] ds = {'\\'};
			string[] strArr = fn.Split(ds);
			// With no backslash in the path, the array has one element, the join count is 0 and
			// the directory is empty.
			string db_dir = String.Join("\\" ,strArr, 0, strArr.Length -1);
			ofd.InitialDirectory=db_dir;
			ofd.FileName = strArr[strArr.Length -1];

			if (ofd.ShowDialog() == DialogResult.OK)
			{
				dbconnection con_curdb = new dbconnection();
				string local_db = ofd.FileName;
				// The current database is closed before the new one is tried, which is why the old
				// path fn is reconnected if the new one fails.
				con_curdb.close_db();
				dbconnection con1 = new dbconnection(local_db);
				if (!con1.connect())
				{
					// the earlier database is opened again and stays the current one
					MessageBox.Show("Unable to open the database " + local_db, "Application Error", MessageBoxButtons.OK);
					new dbconnection(fn).connect();
					return;
				}
				// The path is stored only after a successful connect, so ConfigInfo keeps naming a
				// database that opened.
				ConfigInfo.setDB(local_db);
				//reopen the main kit form with new data
				if (!frmKitInfo.isShowing)
				{
					f_kitmain = new frmKitInfo();
					f_kitmain.MdiParent = this;
					f_kitmain.Show();
				}
				else
					f_kitmain.updateKits();
			}
		}

		/// <summary>
		/// Runs on every close, including the Close calls made during Load, so configuration is
		/// stored then as well.
		/// </summary>
		private void frmParent_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//store config data to registry..
			ConfigInfo.storeConfig();
		}

		private void showRegInstruct(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The registration form opens modeless, so the main window stays usable while it is open.
		/// </summary>
		private void showUnlockForm(object sender, System.EventArgs e)
		{
			var fr = new frmRegistration();
			fr.Show(1);
		}

		private void menuItem39_Click(object sender, EventArgs e)
		{

		}

		private void menuItem5_Click(object sender, EventArgs e)
		{
			// Unlike CheckForUpdate, which returns silently without a key, this menu tells the
			// user to register first.
			if (Registration.unlock_key == null || Registration.unlock_key == string.Empty)
			{
				string msg = "You must have a registered copy of KitLog Pro to use the online update feature.";
				System.Windows.Forms.MessageBox.Show(msg, "Please Register", 
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			var upg = new frmUpdates();
			upg.ShowDialog();
		}

	} //public class frmParent
} //namespace brabefen
