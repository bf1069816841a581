/*
 * Keeps the product registration (id, names, unlock key) in static fields that the whole program
 * shares. It loads them from the registration table and writes them back only when the key passes
 * valid_code. It also runs a trial clock based on the first-run date in the frd table. Each query
 * sets its SQL on the shared dbconnection and binds values in the order of the ? marks; on failure
 * most methods close the connection and rethrow.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Text;

namespace brabefen
{
	/// <summary>
	/// Summary description for Registration.
	/// </summary>
	public class Registration
	{
		/// <summary>
		/// this class handles only those functions relating to 
		/// product registration
		/// </summary>
		///
		public static int reg_id;
		public static string first_name;
		public static string last_name;
		public static string unlock_key;
		private dbconnection dbcon;

		public Registration(dbconnection c)
		{
			dbcon = c;
		}

		public bool load()
		{
			OleDbDataReader dr = null;
			string s = "SELECT reg_id, first_name, last_name, unlock_key FROM registration";
			try
			{
				dbcon.set_non_qry(s);
				dr = dbcon.execute_reader();
				// Only the first row is read; with an empty table the static fields keep their old
				// values and false is returned.
				if(dr.Read())
				{
					reg_id = dbcon.setReaderInt(ref dr, 0);
					first_name = dbcon.setReaderString(ref dr, 1);
					last_name = dbcon.setReaderString(ref dr, 2);
					unlock_key = dbcon.setReaderString(ref dr, 3);
					dr.Close();
					return true;
				}
                else
				{
					dr.Close();
					return false;
				}
            
			}
			catch(Exception e)
			{
				dbcon.close_db();
				throw e;
			}
		}

		// use mode 0 for store or 1 for update
		public bool store(int mode)
		{
			string s = "";

			// An invalid key returns false before any SQL is set, so nothing reaches the database.
			bool v = valid_code();
			if(!v)
				return false;

			if(mode == 0)
			{
				s = "INSERT into registration (first_name, last_name,unlock_key) " + 
					"VALUES (?,?,?)";
				dbcon.set_non_qry(s);
				dbcon.add_param("@first_name", OleDbType.VarChar, 50, first_name);
				dbcon.add_param("@last_name", OleDbType.VarChar, 50, last_name);
				dbcon.add_param("@unlock_key", OleDbType.VarChar, 128, unlock_key);
			}
			try
			{
				bool ret = dbcon.execute_non_qry();
				return ret;
			}
			catch(Exception e)
			{
				dbcon.close_db();
				throw e;
			}
		}

		public bool valid_code()
		{
			string firstname = first_name;
			string lastname = last_name;

			string validate = unlock_key;
			if(validate == null || validate == String.Empty)
				return false;

			if(validate.Length != 14)
				return false;

			// Both names need at least one character or Substring throws; their uppercased first
			// letters must match the key's first two characters.
			string first_chars = firstname.Substring(0, 1).ToUpper();
			first_chars += lastname.Substring(0, 1).ToUpper();
			// characters 3 - 6
			string mid_chars = validate.Substring(2, 4);
			// characters 7 - 10
			string right_chars = validate.Substring(6, 4);
			// characters 11 - 14

			string front_chars = validate.Substring(10, 4);
			string from_user = validate;

			string postfix = "";
			
			MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();

			//convert the input string to a string and get bytes of equivalent ASCII values
			ASCIIEncoding encoder = new ASCIIEncoding();
			// The eight characters at zero-based positions 2 to 9 are hashed with MD5 as ASCII,
			// and the key's last four characters must match the hash's last four hex digits.
			byte[] originalBytes = encoder.GetBytes(mid_chars + right_chars);
			
			//Compute the hash value from the source
			byte[] hashedBytes = md5Hasher.ComputeHash(originalBytes);
			
			string final = "";

			foreach (byte b in hashedBytes)
			{
				final += string.Format("{0:x2}", b);
			}

			int len = final.Length;
			postfix = final.Substring(len - 4, 4);

			
			string s = first_chars + mid_chars + right_chars + postfix;
			s = s.ToUpper();
			// from_user is not uppercased, so a key typed in lowercase fails even when its letters
			// are right.
			if(s != from_user)
				return false;
			else
				return true;
			
		}

		public int check_time_left()
		{
			string s = "SELECT idate AS d FROM frd";
			dbcon.set_non_qry(s);
			OleDbDataReader dr;
			try
			{
				dr = dbcon.execute_reader();
				if(dr.Read())
				{
					DateTime installdate = dbcon.setReaderDate(ref dr, 0);
					dr.Close();
					TimeSpan ts = System.DateTime.Now.Subtract(installdate);
					// Whole days since the first run are subtracted from a 15-day trial and
					// clamped at zero: 3 days gives 12, 20 days gives 0 rather than -5.
					return 15 - ts.Days < 0 ? 0: 15 - ts.Days;
				}
				else
				{
					if(!dr.IsClosed)
						dr.Close();
					set_first_run_date();
					return 15;
				}
            
			}
			catch(Exception)
			{
				// Any database error counts as an expired trial: the connection is closed and 0 is
				// returned instead of rethrowing.
				dbcon.close_db();
				return 0;
			}
		}

		private bool set_first_run_date()
		{
			string s = "INSERT INTO frd (idate) VALUES (?)";
			dbcon.set_non_qry(s);
			dbcon.add_param("@idate", OleDbType.Date, System.DateTime.Now);
			return dbcon.execute_non_qry();
		}
	}
}
