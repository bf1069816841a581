/*
 * Writes a one-day builder's log report as HTML. dumpReport loads the work-log entry, then copies
 * the template rptoneday.html line by line into single.html. Along the way it replaces each
 * {{name}} placeholder with a project value, or failing that a work-log value. Photo placeholders
 * pull the entry's stored images from the database and save them as JPEG files in a photos folder
 * beside the page. mk_dir_structure creates that folder and copies in the logo.
 */
using System;
using brabefen;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Data.OleDb;

namespace brabefen
{
	/// <summary>
	/// Summary description for SingleDayReport.
	/// </summary>
	public class SingleDayReport
	{
		private dbconnection dbcon;
		private ProjectInfo proj;
		private String outDir;
		private ConLogEntry worklog;

		public SingleDayReport(ref dbconnection con, ref ProjectInfo project)
		{
			dbcon = con;
			proj = project;
		}

		/// <summary>
		/// Needs outDir set first; the logo copy overwrites, so repeated runs replace it.
		/// </summary>
		private void mk_dir_structure()
		{
			if(!Directory.Exists(outDir))
			{
				Directory.CreateDirectory(outDir);
			}
			if(!Directory.Exists(outDir + "\\photos"))
			{
				Directory.CreateDirectory(outDir + "\\photos");
			}
			File.Copy(ConfigInfo.installDir + "\\sm_logo.jpg", 
				outDir + "\\photos\\sm_logo.jpg", true);
		}

		public void dumpReport(int work_log_id)
		{
			// should be called with a valid record from the worklog
			// table and loaded into the ConLogEntry object 'worklog'
			outDir = "\\Quavifen Internet Files";
			// outDir is a rooted path with no drive letter, so the folder is made at the root of
			// the current drive.
			mk_dir_structure();
			StreamReader sr;
			StreamWriter sw;
			string strLine;
			// \S+ allows no whitespace inside the braces, so text such as {{owner name}} is not
			// treated as a placeholder.
			Regex strRegEx = new Regex(@"{{(?<fld>\S+)}}");
			MatchCollection mc;

			worklog = new ConLogEntry(dbcon);
			// The entry must be loaded before the loop, since worklog_fld and writePhoto read
			// worklog.
			worklog.loadRecord(work_log_id);
			sw = new StreamWriter(outDir + "\\single.html", false);
			sr = new StreamReader(ConfigInfo.homeDir + "\\rptoneday.html");

			try
			{
				while((strLine = sr.ReadLine()) != null)
				{
					// look for the regular expression {{fld}} in each line read
					mc = strRegEx.Matches(strLine);
					if(mc.Count > 0)
					{
						// there is a match in the line
						// look each name up in the project info fields
						foreach(Match m in mc)
						{
							string s = project_field(m.Value);
							// An empty project value falls through to worklog_fld, whose default
							// is &nbsp;, so unknown placeholders become a non-breaking space; a
							// null project value passes this test, and String.Replace with null
							// removes the placeholder.
							if(s != String.Empty)
							{
								strLine = strLine.Replace(m.Value, s);
							}
							else
							{
								s = worklog_fld(m.Value);
								if(s != String.Empty)
									strLine = strLine.Replace(m.Value, s);
							}
						}
						sw.WriteLine(strLine);
					}
					else
					{
						sw.WriteLine(strLine);
					}
				}
			}
			catch(Exception e)
			{
				sr.Close();
				sw.Close();
				throw e;
			}
			sr.Close();
			sw.Close();
		}

		private string writePhoto(string photo_fld)
		{
			OleDbDataReader dr = null;
			string qry;
			// The column name is spliced into the SQL because only values can be bound as
			// parameters; worklog_fld passes only photo_1, photo_2 or photo_3.
			qry = "SELECT " + photo_fld + " FROM work_logs WHERE work_log_id = ?";
			dbcon.set_non_qry(qry);
			dbcon.add_param("@work_log_id", OleDbType.Integer, worklog.work_log_id);
			try
			{
				dr = dbcon.execute_reader();
				dr.Read();
			}
			catch(Exception e)
			{
				dbcon.close_db();
				throw e;
			}
			
			if(!dr.IsDBNull(0))
			{
				try
				{
					String fileName = photo_fld + ".jpg";
					System.Int64 len;
					byte[] bData;
					MemoryStream ms;
					// GetBytes with a null buffer returns the field's full length, which sizes the
					// array for the second call.
					len = dr.GetBytes(0, 0, null, 0, int.MaxValue);
					bData = new Byte[len];
					dr.GetBytes(0, 0, bData, 0, System.Convert.ToInt32(len));
					ms = new System.IO.MemoryStream(bData);
					// The image goes to ImageTools.imageResize with 320 by 200, the same size the
					// img tag built in worklog_fld declares.
					Bitmap bmp = ImageTools.imageResize(ms, 320, 200);
					Stream OutStream = File.Open(outDir + "\\photos\\" + fileName, 
						FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
					bmp.Save(OutStream, ImageFormat.Jpeg);
					bmp.Dispose();
					OutStream.Close();
					dr.Close();
					return fileName;
				}
				catch(Exception e)
				{
					if(!dr.IsClosed) 
						dr.Close(); 
					throw e;
				}
			}
			else
			{
				if(!dr.IsClosed) 
					dr.Close(); 
				// An empty string tells worklog_fld there is no photo, so no img tag is written
				// for it.
				return String.Empty;
			}
		}

		private string project_field(string match)
		{
			string s = match;
			switch(s)
			{
				case "{{DOC_TITLE}}":
				{
					DateTime dt1 = DateTime.Now;
					string rptDate = dt1.ToShortDateString();
					return string.Concat("Single day builders log log for aircraft: ",
						proj.kit_reg_num, " generated on ", rptDate, " -- report created by QuaviFen Pro v2.0");
				}
				case "{{kit_serial_number}}":
					return proj.kit_serial_number;
				case "{{kit_reg_num}}":
					return proj.kit_reg_num;
				case "{{kit_manufacturer}}":
					return proj.kit_manufacturer;
				case "{{kit_model}}":
					return proj.kit_model;
				case "{{owner_name}}":
					return proj.owner_name;
				case "{{owner_address}}":
					return proj.owner_address;
				case "{{owner_city}}":
					return proj.owner_city;
				case "{{owner_state}}":
					return proj.owner_state;
				case "{{registration}}":
					return "Registered to:" + Registration.first_name + " " +
						Registration.last_name;
				case "{{owner_zip}}":
					return proj.owner_zip;
				case "{{report_date}}":
					DateTime dt2 = DateTime.Now;
					return dt2.ToShortDateString();
				case "{{country}}":
					return proj.country;
				case "{{copyright}}":
					return "This report was created by <a href=\"http://" +
						"www.buildlog-vendor.example\">QuaviFen Pro</a>";
				default:
					break;
			}
			return string.Empty;
		}

		private string worklog_fld(string match)
		{
			string retval = string.Empty;
			string s = match;
			switch(s)
			{
				case "{{DOC_TITLE}}":
					return "Single Builders Log for Aircraft: " + proj.kit_reg_num;
				case "{{date_of_work}}":
					retval = worklog.date_of_work.ToShortDateString();
					break;
				case "{{expense_category_name}}":
					retval = MiscUtils.getExpenseCatName(ref dbcon,
						worklog.expense_category_id);
					break;
				case "{{partner_name}}":
					retval = MiscUtils.getPartnerName(ref dbcon, worklog.partner_id);
					if(retval == string.Empty)
						retval = "&nbsp;";
					break;
				case "{{manual_ref_number}}":
					retval = worklog.manual_ref_number;
					break;
				case "{{total_all_hours}}":
					// F without a precision uses the culture's default decimal digits; under
					// en-US, 3.5 hours gives 3.50.
					retval = worklog.number_of_hours.ToString("F");
					break;
				case "{{comments}}":
					retval = worklog.comments;
					break;
				case "{{photo_1}}":
				case "{{photo_2}}":
				case "{{photo_3}}":
					// Strips every brace: {{photo_2}} becomes photo_2, used both as the column
					// name and as the file name stem.
					string field = Regex.Replace(match, @"{|}", "");
					string fileName = writePhoto(field);
					if(fileName != string.Empty)
						retval = string.Concat("<img src=photos/", fileName, " width=320 height=200>");
					break;
				case "{{caption_1}}":
					retval = worklog.caption1;
					break;
				case "{{short_description}}":
					retval = worklog.short_description;
					break;
				case "{{caption_2}}":
					retval = worklog.caption2;
					break;
				case "{{caption_3}}":
					retval = worklog.caption3;
					break;

				default:
					break;
			}

			// Null or empty values become &nbsp;, so this method never returns an empty string and
			// dumpReport always replaces the placeholder.
			return (retval == null || retval == string.Empty)
				? "&nbsp;" 
				: retval;
		}

        
	}
}
