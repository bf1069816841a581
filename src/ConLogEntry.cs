/*
 * Maps one row of the work_logs table to public fields and moves it between those fields, six
 * WinForms picture boxes and the database through a shared dbconnection. Each database method
 * follows the same sequence on the connection: set_non_qry builds a fresh command, add_param
 * appends values in the exact order of the ? placeholders, then execute_non_qry or execute_reader
 * runs it. Pictures are encoded as JPEG byte arrays on the way in, and loadRecord reads only the
 * text, number and date columns. Photos kept in the separate images table are written by
 * storePhoto, which returns the row key the caller must keep. On a database error most methods
 * close the connection and rethrow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Drawing.Imaging;

namespace brabefen
{
	public class ConLogEntry
	{
		public int work_log_id;
		public string comments;
		public int plane_number_id;
		public string manual_ref_number;
		public int partner_id;
		public string picture_status;
		public string pic_view;
		public int expense_category_id;
		public DateTime date_of_work;
		public double number_of_hours;
		public string short_description;
		public string entry_order;
		public string caption1 = "";
		public string caption2 = "";
		public string caption3 = "";
		/// <summary>
		/// Connection wrapper passed in by the caller. Every instance method sends its commands
		/// through it, and because dbconnection keeps its command and connection in static fields,
		/// every instance shares them.
		/// </summary>
		private dbconnection con = null;

		public ConLogEntry(dbconnection dbcon)
		{
			con = dbcon;
		}

		/// <summary>
		/// mode 0 inserts a new work_logs row, and any other value updates the row whose key is
		/// work_log_id. Returns true when the command ran; database errors close the connection and
		/// propagate. The three report picture boxes are stored alongside the others but do not
		/// affect picture_status.
		/// </summary>
		public bool storeRecord(int mode, ref PictureBox picbox1,
			ref PictureBox picbox2, ref PictureBox picbox3, ref PictureBox picbox1Report,
			ref PictureBox picbox2Report, ref PictureBox picbox3Report)
		{
			if (mode == 0) //INSERT
			{
				string qryInsert = "INSERT INTO work_logs (IsUpdated, comments, plane_number_id, manual_ref_number, picture_status, expense_category_id, date_of_work, number_of_hours, short_description, partner_id, caption_1, caption_2, caption_3";
				string qryValues = ") VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?";
				string pic_stat = "";
		
				// Optional photo columns are added only for boxes holding an image, and in the
				// same order the parameters are added below, because OleDb binds ? placeholders by
				// position, not by name. Example: images in only picbox2 and picbox1Report give
				// the 13 fixed columns plus photo_2 and photo_1Report, so 15 placeholders.
				if (picbox1.Image != null)
				{
					qryInsert += ", photo_1 ";
					qryValues += ",?";
					pic_stat = "Yes";
				}

				if (picbox2.Image != null)
				{
					qryInsert += ", photo_2 ";
					qryValues += ",?";
					pic_stat = "Yes";
				}

				if (picbox3.Image != null)
				{
					qryInsert += ", photo_3 ";
					qryValues += ",?";
					pic_stat = "Yes";
				}

				if (picbox1Report.Image != null)
				{
					qryInsert += ", photo_1Report ";
					qryValues += ",?";
				}

				if (picbox2Report.Image != null)
				{
					qryInsert += ", photo_2Report ";
					qryValues += ",?";
				}

				if (picbox3Report.Image != null)
				{
					qryInsert += ", photo_3Report ";
					qryValues += ",?";
				}
				qryValues += ")";
				qryInsert += qryValues;
				
				con.set_non_qry(qryInsert);		   

			    
				con.add_param("@IsUpdated",OleDbType.Boolean, true);
				con.add_param("@comments",OleDbType.VarChar,2048, comments);
				con.add_param("@plane_number_id",OleDbType.Integer, plane_number_id);
				con.add_param("@manual_ref_number",OleDbType.VarChar,50, manual_ref_number);
				// Holds "Yes" when any of the first three boxes had an image, otherwise an empty
				// string.
				con.add_param("@picture_status",OleDbType.VarChar,10, pic_stat);
				con.add_param("@expense_category_id",OleDbType.Integer, expense_category_id);
				con.add_param("@date_of_work",OleDbType.Date, date_of_work);
				con.add_param("@number_of_hours",OleDbType.Double, number_of_hours);
				con.add_param("@short_description",OleDbType.VarChar,50, short_description);
				con.add_param("@partner_id",OleDbType.Integer, partner_id);
				con.add_param("@caption_1",OleDbType.VarChar,255, caption1);
				con.add_param("@caption_2",OleDbType.VarChar,255, caption2);
				con.add_param("@caption_3",OleDbType.VarChar,255, caption3);
			
				// The first image is written into this fresh stream. Each later image gets a new
				// stream so its bytes do not follow the earlier ones.
				MemoryStream stream = new MemoryStream();
				if (picbox1.Image != null)
				{
					picbox1.Image.Save(stream, ImageFormat.Jpeg);
					byte[] buf_picbox1 = stream.ToArray();
					con.add_param("@photo_1",OleDbType.Binary,(int)stream.Length, buf_picbox1);
				}
				if (picbox2.Image != null)
				{
					stream = new MemoryStream();
					picbox2.Image.Save(stream, ImageFormat.Jpeg);
					byte[] buf_picbox2 = stream.ToArray();
					con.add_param("@photo_2",OleDbType.Binary,(int)stream.Length, buf_picbox2);
				}
				if (picbox3.Image != null)
				{
					stream = new MemoryStream();
					picbox3.Image.Save(stream, ImageFormat.Jpeg);
					byte[] buf_picbox3 = stream.ToArray();
					con.add_param("@photo_3",OleDbType.Binary,(int)stream.Length, buf_picbox3);
				}

				//report images
				if (picbox1Report.Image != null)
				{
					stream = new MemoryStream();
					picbox1Report.Image.Save(stream, ImageFormat.Jpeg);
					byte[] buf_picbox1 = stream.ToArray();
					con.add_param("@photo_1Report",OleDbType.Binary,(int)stream.Length, buf_picbox1);
				}
				if (picbox2Report.Image != null)
				{
					stream = new MemoryStream();
					picbox2Report.Image.Save(stream, ImageFormat.Jpeg);
					byte[] buf_picbox2 = stream.ToArray();
					con.add_param("@photo_2Report",OleDbType.Binary,(int)stream.Length, buf_picbox2);
				}
				if (picbox3Report.Image != null)
				{
					stream = new MemoryStream();
					picbox3Report.Image.Save(stream, ImageFormat.Jpeg);
					byte[] buf_picbox3 = stream.ToArray();
					con.add_param("@photo_3Report",OleDbType.Binary,(int)stream.Length, buf_picbox3);
				}
			}
			else
			{
				string pic_stat = string.Empty;
				// Unlike the insert, the update always sets all six photo columns. A box without
				// an image writes DBNull, so clearing a picture box removes the stored photo.
				// plane_number_id is never changed here.
				if (picbox1.Image != null || picbox2.Image != null || picbox3.Image != null)
				{
					pic_stat = "Yes";
				}

				string qryUpdate = "UPDATE work_logs SET IsUpdated=?,comments=?, manual_ref_number=?, picture_status=?, expense_category_id=?, date_of_work=?, " +
					"  number_of_hours=?, short_description=?, partner_id=?,  caption_1=?, caption_2=?, caption_3=?" +
					",photo_1=? ,photo_2=?, photo_3=? ,photo_1Report=? ,photo_2Report=? , photo_3Report=?  " +
					" WHERE work_log_id=?";
				con.set_non_qry(qryUpdate);
				con.add_param("@IsUpdated",OleDbType.Boolean, true);
				con.add_param("@comments",OleDbType.VarChar,2048, comments);
				con.add_param("@manual_ref_number",OleDbType.VarChar,50, manual_ref_number);
				con.add_param("@picture_status",OleDbType.VarChar,10, pic_stat);
				con.add_param("@expense_category_id",OleDbType.Integer, expense_category_id);
				con.add_param("@date_of_work",OleDbType.Date, date_of_work);
				con.add_param("@number_of_hours",OleDbType.Double, number_of_hours);
				con.add_param("@short_description",OleDbType.VarChar,50, short_description);
				con.add_param("@partner_id",OleDbType.Integer, partner_id);
				con.add_param("@caption_1",OleDbType.VarChar,255, caption1);
				con.add_param("@caption_2",OleDbType.VarChar,255, caption2);
				con.add_param("@caption_3",OleDbType.VarChar,255, caption3);
				
				MemoryStream stream = new MemoryStream();
				if (picbox1.Image != null)
				{
					picbox1.Image.Save(stream, ImageFormat.Jpeg);
					byte[] buf_picbox1 = stream.ToArray();
					con.add_param("@photo_1",OleDbType.Binary,(int)stream.Length, buf_picbox1);
				}
				else
				{
					con.add_param("@photo_1",OleDbType.Binary, 0, System.DBNull.Value);
				}

				if (picbox2.Image != null)
				{
					stream = new MemoryStream();
					picbox2.Image.Save(stream, ImageFormat.Jpeg);
					byte[] buf_picbox2 = stream.ToArray();
					con.add_param("@photo_2",OleDbType.Binary,(int)stream.Length, buf_picbox2);
				}
				else
				{
					con.add_param("@photo_2",OleDbType.Binary, 0, System.DBNull.Value);
				}
				if (picbox3.Image != null)
				{
					stream = new MemoryStream();
					picbox3.Image.Save(stream, ImageFormat.Jpeg);
					byte[] buf_picbox3 = stream.ToArray();
					con.add_param("@photo_3",OleDbType.Binary,(int)stream.Length, buf_picbox3);
				}
				else
				{
					con.add_param("@photo_3",OleDbType.Binary, 0, System.DBNull.Value);
				}

				//report pictures
				if (picbox1Report.Image != null)
				{
					stream = new MemoryStream();
					picbox1Report.Image.Save(stream, ImageFormat.Jpeg);
					byte[] buf_picbox1 = stream.ToArray();
					con.add_param("@photo_1Report",OleDbType.Binary,(int)stream.Length, buf_picbox1);
				}
				else
				{
					con.add_param("@photo_1Report",OleDbType.Binary, 0, System.DBNull.Value);
				}

				if (picbox2Report.Image != null)
				{
					stream = new MemoryStream();
					picbox2Report.Image.Save(stream, ImageFormat.Jpeg);
					byte[] buf_picbox2 = stream.ToArray();
					con.add_param("@photo_2Report",OleDbType.Binary,(int)stream.Length, buf_picbox2);
				}
				else
				{
					con.add_param("@photo_2Report",OleDbType.Binary, 0, System.DBNull.Value);
				}
				if (picbox3Report.Image != null)
				{
					stream = new MemoryStream();
					picbox3Report.Image.Save(stream, ImageFormat.Jpeg);
					byte[] buf_picbox3 = stream.ToArray();
					con.add_param("@photo_3Report",OleDbType.Binary,(int)stream.Length, buf_picbox3);
				}
				else
				{
					con.add_param("@photo_3Report",OleDbType.Binary, 0, System.DBNull.Value);
				}

				// The key parameter must be added last to match the WHERE placeholder at the end
				// of the statement.
				con.add_param("@work_log_id",OleDbType.Integer, work_log_id);
			}
			
			// Both branches leave a fully prepared command, so execution and error handling are
			// shared.
			try
			{
				bool rv = con.execute_non_qry();	
				return(rv);
			}
			catch (Exception e)
			{
				con.close_db();
				throw e;
			}
		}

		/// <summary>
		/// Fills the fields from the work_logs row with key log_id and returns true. When no row
		/// matches it returns false and leaves the fields unchanged. NULL columns come back as
		/// empty strings, 0, or the current time for date_of_work through the setReader helpers.
		/// picture_status and pic_view are not read.
		/// </summary>
		public bool loadRecord(int log_id)
		{
			string qry = "SELECT work_logs.work_log_id, work_logs.comments, work_logs.plane_number_id, work_logs.manual_ref_number, work_logs.partner_id, "+
						" work_logs.expense_category_id, work_logs.date_of_work, " +
						" work_logs.number_of_hours, work_logs.short_description, work_logs.entry_order, "+
						" caption_1,caption_2,caption_3 "+
						" FROM work_logs " +
						" WHERE work_log_id = ? ";
			con.set_non_qry(qry);
			con.add_param("@work_log_id", OleDbType.Integer, log_id);
			OleDbDataReader reader = null;
	
			try
			{
				reader = con.execute_reader();
				if (reader.Read())
				{
					// Column indexes follow the SELECT list order, so adding a column there shifts
					// every index after it.
					work_log_id = con.setReaderInt(ref reader, 0);
					comments = con.setReaderString(ref reader, 1);
					plane_number_id = con.setReaderInt(ref reader, 2);
					manual_ref_number = con.setReaderString(ref reader, 3);
					partner_id = con.setReaderInt(ref reader, 4);
					expense_category_id = con.setReaderInt(ref reader, 5);
					date_of_work = con.setReaderDate(ref reader, 6);
					number_of_hours = con.setReaderDouble(ref reader, 7);
					short_description = con.setReaderString(ref reader, 8);
					entry_order = con.setReaderString(ref reader, 9);
					caption1 = con.setReaderString(ref reader, 10);
					caption2 = con.setReaderString(ref reader, 11);
					caption3 = con.setReaderString(ref reader, 12);
		
					reader.Close();
					return true;
				}
				
				reader.Close();
				return false;
			}
			catch (Exception e)
			{
				con.close_db();
				throw e;
			}
		}

		/// <summary>
		/// Static so a row can be deleted without loading it first. Returns true when the command
		/// ran, even if no row had that key.
		/// </summary>
		public static bool deleteRecord(ref dbconnection dbcon, int work_log_id)
		{
			string qry = "DELETE FROM work_logs WHERE work_log_id = ?";
			dbcon.set_non_qry(qry);
			dbcon.add_param("@work_log_id",OleDbType.Integer,work_log_id);

			try
			{
				bool v = dbcon.execute_non_qry();	
				return(v);
			}
			catch (Exception e)
			{
				dbcon.close_db();
				throw e;
			}
		}

		/// <summary>
		/// Writes picbox's image as JPEG into the images table and returns its key. That key is
		/// image_id itself when it is above 0 (update), otherwise the key of the newly inserted
		/// row. Returns -1 after showing a message box when the database call fails. picbox.Image
		/// must be set, since it is encoded before the try block.
		/// </summary>
		public int storePhoto(ref PictureBox picbox, int image_id)
		{
			int v = -1;

			string qry = "";
			if (image_id > 0)
			{
				v = image_id;
				qry = "UPDATE images SET image_data=?, image_type=? WHERE image_id=?";
			}
			else
				qry = "INSERT INTO images (image_data, image_type) VALUES (?,?)";

			con.set_non_qry(qry);

			MemoryStream stream = new MemoryStream();
			picbox.Image.Save(stream, ImageFormat.Jpeg);
			byte[] buf_picbox = stream.ToArray();
			con.add_param("@image_data",OleDbType.Binary,(int)stream.Length, buf_picbox);
			con.add_param("@image_type",OleDbType.VarChar,"image/jpeg");

			if (image_id > 0)
				con.add_param("@image_id",OleDbType.Integer, image_id);

			try
			{
				con.execute_non_qry();	

				// Only the insert path needs the key. @@IDENTITY gives the last identity value
				// generated on this connection, so it must run right after the insert on the same
				// shared connection.
				if (v < 0)
				{
					qry = "SELECT @@IDENTITY";
					con.set_non_qry(qry);
					OleDbDataReader reader = con.execute_reader();
					if (reader.Read())
					{
						v = con.setReaderInt(ref reader, 0);
						reader.Close();
					}
				}
			}
			catch (Exception e)
			{
				con.close_db();
				v = -1;

				string msg = "Unable to store image: " +e.Message;
				MessageBox.Show(msg, "Application Error", MessageBoxButtons.OK);
			}

			return(v);
		}

		/// <summary>
		/// Removes one images row by key and leaves the photo columns of work_logs untouched.
		/// </summary>
		public static bool deletePhoto(ref dbconnection dbcon, int image_id)
		{
			string qry = "DELETE FROM images WHERE image_id = ?";
			dbcon.set_non_qry(qry);
			dbcon.add_param("@image_id",OleDbType.Integer,image_id);

			try
			{
				bool v = dbcon.execute_non_qry();	
				return(v);
			}
			catch (Exception e)
			{
				dbcon.close_db();
				throw e;
			}
		}

		/// <summary>
		/// Sums number_of_hours over one plane's work logs. _con_filter is appended directly after
		/// the plane condition, so it must begin with a space and a connector such as " and (...)";
		/// an empty string sums them all. With no matching rows SUM yields NULL, which
		/// setReaderDouble turns into 0.
		/// </summary>
		public static double totalHours(ref dbconnection dbcon, int plane_number_id, string _con_filter)
		{
			string qry = "SELECT SUM(number_of_hours) FROM work_logs WHERE plane_number_id = ?"+
				_con_filter.ToString();
			dbcon.set_non_qry(qry);
			dbcon.add_param("@plane_number_id",OleDbType.Integer,plane_number_id);

			OleDbDataReader reader = null;
			double hrs = 0;
			try
			{
				reader = dbcon.execute_reader();
				if (reader.Read())
				{
					hrs = dbcon.setReaderDouble(ref reader, 0);
				}
				reader.Close();
			}
			catch (Exception e)
			{
				// execute_reader may throw before reader is assigned, hence the null check.
				if (reader != null)
					reader.Close();
				throw e;
			}

			return(hrs);
		}
	}
}
