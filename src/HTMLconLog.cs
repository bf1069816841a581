/*
 * Builds an HTML construction log for one plane, writing detail.html and resized JPEG copies of
 * each work-log photo under images and images\large. dumpReport writes a fixed layout in three
 * steps: dump_header loads the plane's ProjectInfo and opens the page, then the log rows are
 * written, then dump_footer closes the table. report2 instead copies the conheader.html template
 * line by line. It expands {{name}} markers from ProjectInfo through project_field and replaces
 * whole marker lines with generated rows or date options. Both paths call mk_dir_structure first
 * and share write_thumb.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Text.RegularExpressions;
namespace brabefen
{
	/// <summary>
	/// Summary description for HTMLconLog.
	/// </summary>
	public class HtmlConLog
	{
		private dbconnection dbcon;
		/// <summary>
		/// All output goes beneath this folder; the leading backslash makes it relative to the root
		/// of the current drive.
		/// </summary>
		private string outDir;
		private int plane_number_id;
		/// <summary>
		/// Set by dump_header or report2; project_field reads it, so it must be loaded before any
		/// marker is expanded.
		/// </summary>
		private ProjectInfo projInfo;

		public HtmlConLog(ref dbconnection con, string output_dir, int project_id)
		{
			this.dbcon = con;
			this.outDir = "\\Kitlog Internet Files";
			this.plane_number_id = project_id;
		}
		/// <summary>
		/// Overwrites detail.html (append is false) with the newest log first; the header, the log
		/// table and dump_footer must be written in this order for the page's tags to nest.
		/// </summary>
		public void dumpReport()
		{
			this.mk_dir_structure();
			StreamWriter writer = new StreamWriter(this.outDir+"\\detail.html",false);
			this.dump_header(ref writer);

			// now dump all the records 
			string qry = "SELECT work_logs.work_log_id, work_logs.comments, work_logs.manual_ref_number, ";
			// The reads below index columns by number: 0 id, 1 comments, 2 manual ref, 3 date, 4
			// hours, 5-7 captions, 8-10 photos, 11 partner, 12 category. Reordering the select
			// list means changing every index, and the inner joins drop logs whose partner or
			// category is missing.
			qry = qry + " work_logs.date_of_work, work_logs.number_of_hours, work_logs.caption_1, work_logs.caption_2, ";
			qry = qry + " work_logs.caption_3, work_logs.photo_1, work_logs.photo_2, work_logs.photo_3, partners.partner_name, ";
			qry = qry + " expense_categories.expense_category_name ";
			qry = qry + " FROM expense_categories ";
			qry = qry + " INNER JOIN (partners INNER JOIN work_logs ON partners.partner_id = work_logs.partner_id) ";
			qry = qry + " ON expense_categories.expense_category_id = work_logs.expense_category_id ";
			qry = qry + " WHERE work_logs.plane_number_id = ? ORDER BY work_logs.date_of_work DESC";
			this.dbcon.set_non_qry(qry);
			// OleDb binds ? placeholders by position, so this single parameter fills the one ?
			// whatever its name.
			this.dbcon.add_param("@work_logs.plane_number_id",OleDbType.Integer,this.plane_number_id);
			OleDbDataReader reader = this.dbcon.execute_reader();
			writer.WriteLine("<table border=0 cellpadding=4 cellspacing=0 style=\"border: 1px solid black\">");
			writer.WriteLine("<tr><th>Date</th><th>Category</th><th>Partner</th><th>Manual Ref #</th><th>Hours</th></tr>\n");
			// Each record uses three sequence numbers for its photos plus one more at the end of
			// the loop: the first record gets img_0 to img_2, the second img_4 to img_6, even when
			// a photo is null.
			int count = 0;
			while(reader.Read()==true) {
				string row = "<tr>\n";
				row = row+"<td>" +this.dbcon.setReaderDate(ref reader,3)+"</td>\n";
				row = row+"<td>"+this.dbcon.setReaderString(ref reader,12)+"</td>\n";  
				row = row+"<td>"+this.dbcon.setReaderString(ref reader,11)+"</td>\n";  
				row = row+"<td>"+this.dbcon.setReaderString(ref reader,2)+"</td>\n";  
				row = row+"<td>"+this.dbcon.setReaderDouble(ref reader,4).ToString("F")+"</td>\n";  
				row = row+"</tr>\n";
				
				// description row 
				row = row+ "<tr><td colspan=4>" + this.dbcon.setReaderString(ref reader,1) +"</td></tr>\n";
				// images and captions
				row = row+ "<tr>\n";
					// A photo cell holds what write_thumb returns: a linked thumbnail, &nbsp; for
					// a null photo, or an empty string if extraction or saving failed.
					row = row+ "<td>";
					row = row + this.write_thumb(ref reader,8,this.dbcon.setReaderString(ref reader,5),count++);
					row = row+ "</td>";
					row = row+ "<td>";
					row = row + this.write_thumb(ref reader,9,this.dbcon.setReaderString(ref reader,6),count++);
					row = row+ "</td>";
					row = row+ "<td>";
					row = row + this.write_thumb(ref reader,10,this.dbcon.setReaderString(ref reader,7),count++);
					row = row+ "</td>";
				row = row+ "</tr>\n";
			
				writer.WriteLine(row);
				count ++;
			}
			reader.Close();
			this.dump_footer(ref writer);
			writer.Close();
		}
		/// <summary>
		/// Loads ProjectInfo for the plane before anything is written, since the title and the kit
		/// table read it. The page gets a show_large script that opens images/large/&lt;name&gt; in
		/// a popup, and the kit table is closed here, before the caller opens the log table.
		/// </summary>
		public void dump_header(ref StreamWriter fs)
		{
			projInfo = new ProjectInfo(this.dbcon);
			projInfo.getPlane(this.plane_number_id);
			fs.WriteLine("<html><head><title>");
			DateTime dt = DateTime.Now;
			fs.WriteLine("Construction log for plane "+projInfo.kit_serial_number+" - generated on "+dt.ToShortDateString()+" by BrabeFen");
			fs.WriteLine("</title>");
			fs.WriteLine("<script type=\"text/javascript\">function show_large(image_name) { window.open(\"images/large/\" + image_name, \"large\", \"width=680,height=440,resizable=yes\"); return false; }</script>");
			fs.WriteLine("</head>");
			fs.WriteLine("<body bgcolor=\"white\"><center>\n");
			fs.WriteLine("<b>Construction log for plane" +projInfo.kit_serial_number+"</b><br>");
			fs.WriteLine("<table border=0 cellpadding=4 cellspacing=0 style=\"border: 1px solid black\">");
			fs.WriteLine("<tr><td width=30% align=right>Kit Model</td><td width=70%>"+projInfo.kit_model+"</td>");
			fs.WriteLine("<tr><td align=right>Kit Manufacturer</td><td>"+projInfo.kit_manufacturer+"</td>");
			fs.WriteLine("<tr><td  align=right>Kit Registration</td><td>"+projInfo.kit_reg_num+"</td>");
			fs.WriteLine("<tr><td  align=right>Kit Serial Number</td><td>"+projInfo.kit_serial_number+"</td>");
			fs.WriteLine("</tr></table><br><br>");
		}	
		public void dump_footer(ref StreamWriter fs)
		{
			fs.WriteLine("</table>");
			fs.WriteLine("This report was created by <a href=http://www.buildlog.example>KitLog Pro</a>");
			fs.WriteLine("</body></html>");
		}
		/// <summary>
		/// Each image name depends only on img_sequence: sequence 4 writes images\img_4.jpg and
		/// images\large\img_4.jpg. FileMode.Create replaces any files from an earlier run.
		/// </summary>
		public string write_thumb(ref OleDbDataReader r, int img_index, string caption, int img_sequence)
		{
			string image_name;
			string content;
			if(!r.IsDBNull(img_index)){
				try {
					image_name = "img_"+img_sequence.ToString()+".jpg";
					// A null buffer makes GetBytes report the field's full length without copying,
					// which sizes the buffer for the read that follows.
					long img_length = r.GetBytes(img_index,0,null,0,Int32.MaxValue);
					byte[] img_buffer = new byte[img_length];
					r.GetBytes(img_index,0,img_buffer,0,Convert.ToInt32(img_length));
					MemoryStream mStream = new MemoryStream(img_buffer);
					System.Drawing.Bitmap bitmap_thumb = ImageTools.imageResize(mStream,128,128);
					System.Drawing.Bitmap bitmap_full = ImageTools.imageResize(mStream,640,400);
					// now open a file pointer and save the image there 
					Stream fs_thumb = File.Open(this.outDir+"\\images\\"+image_name,System.IO.FileMode.Create,System.IO.FileAccess.ReadWrite,System.IO.FileShare.ReadWrite);
					bitmap_thumb.Save(fs_thumb,System.Drawing.Imaging.ImageFormat.Jpeg);
					bitmap_thumb.Dispose();
					fs_thumb.Close();
					

					Stream fs_large = File.Open(this.outDir+"\\images\\large\\"+image_name,FileMode.Create,System.IO.FileAccess.ReadWrite,System.IO.FileShare.ReadWrite);
					bitmap_full.Save(fs_large,System.Drawing.Imaging.ImageFormat.Jpeg);
					bitmap_full.Dispose();
					fs_large.Close();
	
	
					// show_large is defined by the page template, or by dump_header.
					string jsImage = "onClick=\"return show_large('"+image_name+"');\"";
					content = "<a href=# "+jsImage+" ><img src=images/"+image_name+" border=0></a><br>";
				} catch (Exception e ){
					// Any failure, such as undecodable image data or a file error, yields an empty
					// cell instead of stopping the report.
					return "";
				}
								
			}
			else 
			{
				return  "&nbsp;";
			}
			return content;

		}
		/// <summary>
		/// images\large is created only in the same step as images. The logo copy overwrites an
		/// existing file, and File.Copy throws if the source is absent.
		/// </summary>
		private void mk_dir_structure()
		{
			if(!Directory.Exists(this.outDir)) 
			{
				Directory.CreateDirectory(this.outDir);
			}
			if(!Directory.Exists(this.outDir+"\\images")) 
			{
				Directory.CreateDirectory(this.outDir+"\\images");
				Directory.CreateDirectory(this.outDir+"\\images\\large");
			}
			File.Copy(ConfigInfo.installDir+"\\sm_logo.jpg",this.outDir+"\\images\\sm_logo.jpg",true);
		}
		/// <summary>
		/// projInfo is loaded before the template is read because marker expansion uses it. The
		/// template comes from ConfigInfo.getHome, while the logo copied by mk_dir_structure comes
		/// from installDir.
		/// </summary>
		public void report2()
		{
			this.mk_dir_structure();
			
			string homedir = ConfigInfo.getHome();
			projInfo = new ProjectInfo(this.dbcon);
			projInfo.getPlane(this.plane_number_id);
			StreamWriter writer = new StreamWriter(this.outDir+"\\detail.html",false);

			StreamReader ifl = new StreamReader(homedir+"\\conheader.html");
			// \S+ is greedy, so two markers with no space between them, such as {{a}}{{b}}, match
			// as a single text that no case knows; it becomes &nbsp;.
			Regex lineregex = new Regex(@"{{(?<fld>\S+)}}");
			string fullline;
			while((fullline = ifl.ReadLine()) != null)
			{
				MatchCollection mc = lineregex.Matches(fullline);
				if (mc.Count > 0)
				{
					// Only the line's first marker is tested for the two block markers; when one
					// matches, the whole line, with any text around it, is replaced by generated
					// output.
					if(mc[0].Value == "{{log_records}}")
					{
						this.dump_log_records(ref writer) ;
					} else if (mc[0].Value == "{{options_dropdown}}"){
						this.options_dropdown(ref writer) ;
					} else {
						// Every marker on the line is replaced with its own value.
						foreach (Match m in mc)
						{
							// Replace swaps every copy of the marker text, so a marker repeated on
							// a line is fully expanded on its first pass.
							string val = project_field(ref writer,m.Value);
							fullline = fullline.Replace(m.Value,val);
						}
						writer.WriteLine(fullline);
					}
				}
				else // not a special field, just output the line as is.
				{
					writer.WriteLine(fullline);
				}
			} // end while
			ifl.Close();
			writer.Close();
		}
		/// <summary>
		/// The option text is the same short date string that dump_log_records uses for each row's
		/// anchor name. Two logs on one day give two identical options.
		/// </summary>
		private void options_dropdown(ref StreamWriter ofh)
		{
			string qry = "SELECT work_logs.date_of_work ";
			qry = qry + "FROM work_logs ";
			qry = qry + "WHERE plane_number_id = ? ORDER BY work_logs.date_of_work DESC";
		
			this.dbcon.set_non_qry(qry);
			this.dbcon.add_param("@plane_number_id",OleDbType.Integer,this.plane_number_id);
			OleDbDataReader reader = this.dbcon.execute_reader();
			while(reader.Read()==true) {
				DateTime dtval =this.dbcon.setReaderDate(ref reader,0);
				string dt = dtval.ToShortDateString();
				string row;
				row = "<OPTION VALUE=\""+dt+"\">"+dt+"</OPTION>";
				ofh.WriteLine(row);
			}
			if(!(reader.IsClosed))  {reader.Close(); }
		}
		/// <summary>
		/// Uses the same column indexes as dumpReport, but lists the oldest log first, and its left
		/// join keeps logs that have no partner. Each log writes a detail row, a description row, a
		/// photo row and a caption row. The total-hours row is added only when at least one log was
		/// read; e.g. logs of 1.5 and 2.25 hours give 3.75.
		/// </summary>
		private void dump_log_records(ref StreamWriter ofh)
		{

			//
			// now dump all the records 
			//
			string qry = "SELECT work_logs.work_log_id, work_logs.comments, work_logs.manual_ref_number, ";
			qry = qry + " work_logs.date_of_work, work_logs.number_of_hours, work_logs.caption_1, work_logs.caption_2, ";
			qry = qry + " work_logs.caption_3, work_logs.photo_1, work_logs.photo_2, work_logs.photo_3, partners.partner_name, ";
			qry = qry + " expense_categories.expense_category_name ";
			qry = qry + " FROM expense_categories ";
			qry = qry + " INNER JOIN (work_logs LEFT OUTER JOIN ";
			qry = qry + " partners ON partners.partner_id = work_logs.partner_id) ";
			qry = qry + " ON expense_categories.expense_category_id = work_logs.expense_category_id ";
			qry = qry + " WHERE work_logs.plane_number_id = ? ORDER BY work_logs.date_of_work ASC";
			this.dbcon.set_non_qry(qry);
			this.dbcon.add_param("@plane_number_id",OleDbType.Integer,this.plane_number_id);
			OleDbDataReader reader = this.dbcon.execute_reader();
			int count = 0;
			bool foundrec = false;
			double totalHours = 0.0;
			while(reader.Read()==true) {
				foundrec = true;
				string row;
				row = "<tr bgcolor=\"#f0f0f0\">\n";
				DateTime rowdt =  this.dbcon.setReaderDate(ref reader,3);
				string dt = rowdt.ToShortDateString();
				totalHours = totalHours + this.dbcon.setReaderDouble(ref reader,4);
				row = row+"<td><p style=\"margin-left: 4; margin-right: 4\" align=left >";
				row = row+"<a name=\""+dt+"\">"+dt+"</a></td>\n";
				row = row+"<td><p style=\"margin-left: 4; margin-right: 4\" align=left >"+this.dbcon.setReaderString(ref reader,12)+"</p></td>\n";  
				row = row+"<td><p style=\"margin-left: 4; margin-right: 4\" align=left >"+this.dbcon.setReaderString(ref reader,11)+"</p></td>\n";  
				row = row+"<td><p style=\"margin-left: 4; margin-right: 4\" align=left >"+this.dbcon.setReaderString(ref reader,2)+"</p></td>\n";  
				row = row+"<td><p style=\"margin-left: 4; margin-right: 4\" align=left >"+this.dbcon.setReaderDouble(ref reader,4).ToString("F")+"</p></td>\n";  
				row = row+"</tr>\n";
				
				// description row 
				row = row+ "<tr><td colspan=4><p style=\"margin: 4;\" align=left >" + this.dbcon.setReaderString(ref reader,1) +"</p></td></tr>\n";
				// images and captions
				row = row+ "<tr>\n";
				row = row+ "<td  valign=top><p style=\"margin: 4;\" align=left >";
				row = row + this.write_thumb(ref reader,8,this.dbcon.setReaderString(ref reader,5),count++);
				row = row+ "</p></td>";
				row = row+ "<td valign=top><p style=\"margin: 4;\" align=left >";
				row = row + this.write_thumb(ref reader,9,this.dbcon.setReaderString(ref reader,6),count++);
				
				row = row+ "</p></td>";
				row = row+ "<td valign=top><p style=\"margin: 4;\" align=left >";
				row = row + this.write_thumb(ref reader,10,this.dbcon.setReaderString(ref reader,7),count++);
				row = row+ "</p></td>";
				row = row+ "</tr>\n";
				row = row+ "<tr>\n";
				
				// An empty caption becomes &nbsp; so the cell still has content.
				string tmpstr = this.dbcon.setReaderString(ref reader,5);
				if(tmpstr == "") tmpstr = "&nbsp;";
				row = row+"<td><p style=\"margin: 4;\" align=left >"+tmpstr+"</p></td>\n";
				
				tmpstr = this.dbcon.setReaderString(ref reader,6);
				if(tmpstr == "") tmpstr = "&nbsp;";
				row = row+"<td><p style=\"margin: 4;\" align=left >"+tmpstr+"</p></td>\n";
				tmpstr = this.dbcon.setReaderString(ref reader,7);
				if(tmpstr == "") tmpstr = "&nbsp;";
				row = row+"<td><p style=\"margin: 4;\" align=left >"+tmpstr+"</p></td>\n";
				ofh.WriteLine(row);
				count ++;
			} // end while 
			// When rows were found the reader is closed here and the IsClosed test below skips it;
			// with no rows, that test closes it instead.
			if (foundrec == true) {
				string str = "<tr><td colspan=4 align=right><p style=\"margin-right:4\"><b>Total Hours</b></p></td>";
				str = str+"<td>"+totalHours.ToString("F")+"</td></tr>\n";
				ofh.Write(str);
				reader.Close();
			}
			if(!(reader.IsClosed))  {reader.Close(); }
		}
		/// <summary>
		/// Maps one marker to a ProjectInfo field, the current date or fixed text. Unknown markers
		/// and null or empty values return &amp;nbsp;.
		/// </summary>
		private string project_field (ref StreamWriter ofh, string match)
		{

			string smatch;		// string equiv of match
			string ret_str="";	// return this string of the call 

			DateTime dt;
			smatch = match;
			switch(smatch) {
				case "{{DOC_TITLE}}" : {
					DateTime n = DateTime.Now;
					string sdt;
					sdt = n.ToShortDateString();
					ret_str = "Construction log for plane: "+this.projInfo.kit_reg_num+" generated on "+sdt+" -- report created by kitlog pro";
					break;
				}
				case "{{kit_serial_number}}"  : 
					ret_str = this.projInfo.kit_serial_number;
					break;
					
				case "{{kit_reg_num}}" : 
					ret_str = this.projInfo.kit_reg_num;
					break;
				
				case "{{kit_manufacturer}}": 
					ret_str = this.projInfo.kit_manufacturer;
					break;
				
				case "{{kit_model}}": 
					ret_str = this.projInfo.kit_model;
					break;
				
				case "{{owner_name}}": 
					ret_str = this.projInfo.owner_name;
					break;
				
				case "{{owner_address}}": 
					ret_str = this.projInfo.owner_address;
					break;
				
				case "{{owner_city}}": 
					ret_str = this.projInfo.owner_city;
					break;
				
				case "{{owner_state}}": 
					ret_str = this.projInfo.owner_state;
					break;
				
				case "{{owner_zip}}": 
					ret_str = this.projInfo.owner_zip;
					break;
				
				case "{{country}}": 
					ret_str = this.projInfo.country;
					break;
				
				case "{{engine_type}}" : 
					ret_str = this.projInfo.engine_type;
					break;
				
				case "{{engine_model}}" : 
					ret_str = this.projInfo.engine_model;
					break;
				
				case "{{engine_serial_number}}" : 
					ret_str = this.projInfo.engine_serial_number;
					break;
				
				case "{{horse_power}}" :
					ret_str = this.projInfo.horse_power;
					break;
				
				case "{{prop_type}}" : 
					ret_str = this.projInfo.prop_type;
					break;
				
				case "{{prop_model_number}}" : 
					ret_str = this.projInfo.prop_model_number;
					break;
				
				case "{{prop_serial_number}}" : 
					ret_str = this.projInfo.prop_serial_number;
					break;
				
				case "{{prop_manufacturer}}" : 
					ret_str = this.projInfo.prop_manufacturer;
					break;
					
				case "{{report_date}}": 
					dt = DateTime.Now;
					ret_str = dt.ToShortDateString();
					break;
				case "{{copyright}}" : 
					ret_str = "This report was created by <a href=\"http://www.buildlog.example\">KitLog Pro</a>";
					break;
			}
			
			if (ret_str == null || ret_str == System.String.Empty) {
				return "&nbsp;";
			}

			return ret_str;
		}
	}
}
