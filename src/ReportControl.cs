/*
 * Keeps the single report_control row pointing at the plane and auxiliary id a report should use,
 * updating that row when one exists and inserting it otherwise.
 */
using System;
using System.Data.OleDb;
namespace brabefen
{
	/// <summary>
    /// Summary description for ReportControl.
	/// </summary>
	public class ReportControl
	{
		// there will always be only one row in this table
		private dbconnection dbcon;
		
		public ReportControl(dbconnection con)
		{
			dbcon = con;
		}

		public void setReportControl(int plane_number_id, int aux_id)
		{
			string q = "SELECT plane_number_id FROM report_control";
			try
			{
				dbcon.set_non_qry(q);
				OleDbDataReader dr = dbcon.execute_reader();
				if(dr.Read())
				{
					// The stored id is read first because the update finds the row by its old
					// plane_number_id; parameters bind in ? order, so the new id goes first and
					// the old one last.
					int stored_plane_id = dbcon.setReaderInt(ref dr, 0);
					dr.Close();
					q = "UPDATE report_control set plane_number_id=?, " +
						"aux_id=? WHERE plane_number_id=?";
					dbcon.set_non_qry(q);
					dbcon.add_param("@plane_number_id", OleDbType.Integer, 
						plane_number_id);
					dbcon.add_param("@aux_id", OleDbType.Integer, aux_id);
					dbcon.add_param("@plane_number_id", OleDbType.Integer, 
						stored_plane_id);
					dbcon.execute_transaction();
				}
                else
				{
					dr.Close();
					q = "INSERT INTO report_control (plane_number_id, aux_id) " +
						"VALUES (?,?)";
					dbcon.set_non_qry(q);
					dbcon.add_param("@plane_number_id", OleDbType.Integer, 
						plane_number_id);
					dbcon.add_param("@aux_id", OleDbType.Integer, aux_id);
					dbcon.execute_transaction();
				}
            
			}
			catch(Exception e)
			{
				dbcon.close_db();
				throw e;
			}

		}
	}
}
