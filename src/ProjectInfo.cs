/*
 * Holds one row of the projects table as public fields and moves it to and from the database
 * through the dbconnection given to the constructor. Every method uses the same pattern on that
 * connection: set_non_qry with a query holding positional ? markers, add_param calls in marker
 * order, then execute_reader or execute_non_qry. LoadPlane and getPlane fill the fields from one
 * row found by registration number or by id. storePlane writes the fields back, and deletePlane
 * removes rows by registration number.
 */
using System;
using System.Data.OleDb;

namespace brabefen
{
    public class ProjectInfo
    {
        /// <summary>
        /// The connection belongs to the caller, and each method loads its own query and parameters
        /// onto it before running.
        /// </summary>
        private dbconnection dcon;
        /// <summary>
        /// -1 marks a plane that has not been stored yet. storePlane inserts while this is negative
        /// and updates by this id once it is zero or more.
        /// </summary>
        public int plane_number_id = -1;
        public string kit_reg_num = "";
        public string kit_manufacturer = "";
        public string kit_model = "";
        public string kit_serial_number = "";
        public string owner_name = "";
        public string owner_address = "";
        public string owner_city = "";
        public string owner_state = "";
        public string country = "";
        public string owner_zip = "";
        public string engine_type = "";
        public string engine_model = "";
        public string horse_power = "";
        public string engine_serial_number = "";
        public string prop_manufacturer = "";
        public string prop_model_number = "";
        public string prop_serial_number = "";
        public string prop_type = "";

        public ProjectInfo(dbconnection con)
        {
            this.dcon = con;
        }

        /// <summary>
        /// Gets all plane information given the registration number of the plane.
        /// </summary>
        /// <param name="kit_reg">Registration number of plane.</param>
        /// <returns>Whether the plane was found and loaded</returns>
        public bool LoadPlane(string kit_reg)
        {

            // Columns are read back by position, so this select order fixes the indices 0 to 18
            // used below, and plane_number_id must stay last at index 18.
            string query = "SELECT kit_reg_num, kit_manufacturer, kit_model, kit_serial_number, owner_name, owner_address," +
                   "owner_city, owner_state, country, owner_zip, engine_type, engine_model, horse_power, engine_serial_number" +
                   " ,prop_manufacturer, prop_model_number, prop_serial_number, prop_type, plane_number_id FROM projects WHERE kit_reg_num = ?";


            this.dcon.set_non_qry(query);
            // OleDb binds parameters by position, not by name, so this single call fills the one ?
            // marker.
            this.dcon.add_param("@kit_reg_num", OleDbType.VarChar, kit_reg);
            OleDbDataReader reader = null;
            bool loaded = false;
            try
            {
                reader = this.dcon.execute_reader();
                // Only the first matching row is read. When nothing matches, loaded stays false
                // and every field keeps its previous value.
                loaded = reader.Read();
                if (loaded)
                {
                    this.kit_reg_num = dcon.setReaderString(ref reader, 0);
                    this.kit_manufacturer =  dcon.setReaderString(ref reader, 1);                    
                    this.kit_model = dcon.setReaderString(ref reader, 2);
                    this.kit_serial_number = dcon.setReaderString(ref reader, 3);
                    this.owner_name = dcon.setReaderString(ref reader, 4);
                    this.owner_address = dcon.setReaderString(ref reader, 5);
                    this.owner_city = dcon.setReaderString(ref reader, 6);
                    this.owner_state = dcon.setReaderString(ref reader, 7);
                    this.country = dcon.setReaderString(ref reader, 8);
                    this.owner_zip = dcon.setReaderString(ref reader, 9);
                    this.engine_type = dcon.setReaderString(ref reader, 10);
                    this.engine_model = dcon.setReaderString(ref reader, 11);
                    this.horse_power = dcon.setReaderString(ref reader, 12);
                    this.engine_serial_number = dcon.setReaderString(ref reader, 13);
                    this.prop_manufacturer = dcon.setReaderString(ref reader, 14);
                    this.prop_model_number = dcon.setReaderString(ref reader, 15);                   
                    this.prop_serial_number = dcon.setReaderString(ref reader, 16);
                    this.prop_type = dcon.setReaderString(ref reader, 17);
                    this.plane_number_id = dcon.setReaderInt(ref reader, 18);  
                }

                // The reader is closed whether or not a row was found, before the connection is
                // used again.
                reader.Close();

            }
            catch (Exception e)
            {
                throw e;
            }

            return loaded;
        }

        /// <summary>
        /// Uses the same column mapping as LoadPlane but looks the row up by id. On a match,
        /// plane_number_id is set again from column 18, which holds the same id that was searched
        /// for.
        /// </summary>
        public bool getPlane(int plane_number_id)
        { 
            
            string query = "SELECT kit_reg_num, kit_manufacturer, kit_model, kit_serial_number, owner_name, owner_address," +
                "owner_city, owner_state, country, owner_zip, engine_type, engine_model, horse_power, engine_serial_number" +
                " ,prop_manufacturer, prop_model_number, prop_serial_number, prop_type, plane_number_id FROM projects WHERE plane_number_id = ?";          


            this.dcon.set_non_qry(query);

            this.dcon.add_param("@plane_number_id", OleDbType.VarChar, plane_number_id);

            OleDbDataReader reader = null;
            bool loaded = false;

            try
            {
                reader = this.dcon.execute_reader();

                loaded = reader.Read();
                if (loaded)
                {

                    this.kit_reg_num = dcon.setReaderString(ref reader, 0);
                    this.kit_manufacturer = dcon.setReaderString(ref reader, 1);                    
                    this.kit_model = dcon.setReaderString(ref reader, 2);
                    this.kit_serial_number = dcon.setReaderString(ref reader, 3);
                    this.owner_name = dcon.setReaderString(ref reader, 4);
                    this.owner_address = dcon.setReaderString(ref reader, 5);
                    this.owner_city = dcon.setReaderString(ref reader, 6);
                    this.owner_state = dcon.setReaderString(ref reader, 7);
                    this.country = dcon.setReaderString(ref reader, 8);
                    this.owner_zip = dcon.setReaderString(ref reader, 9);
                    this.engine_type = dcon.setReaderString(ref reader, 10);
                    this.engine_model = dcon.setReaderString(ref reader, 11);
                    this.horse_power = dcon.setReaderString(ref reader, 12);
                    this.engine_serial_number = dcon.setReaderString(ref reader, 13);
                    this.prop_manufacturer = dcon.setReaderString(ref reader, 14);
                    this.prop_model_number = dcon.setReaderString(ref reader, 15);                   
                    this.prop_serial_number = dcon.setReaderString(ref reader, 16);
                    this.prop_type = dcon.setReaderString(ref reader, 17);
                    this.plane_number_id = dcon.setReaderInt(ref reader, 18);
                }
                reader.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
            return loaded;
        }

        /// <summary>
        /// Inserts the plane when it has no plane_number_id yet, reading the new id back, and
        /// updates it otherwise. Either way the row is flagged isUpdated for the web-log sync.
        /// </summary>
        public bool storePlane()
        {
            string[] columns = { "kit_reg_num", "kit_manufacturer", "kit_model", "kit_serial_number", "owner_name",
                "owner_address", "owner_city", "owner_state", "country", "owner_zip", "engine_type", "engine_model",
                "horse_power", "engine_serial_number", "prop_manufacturer", "prop_model_number", "prop_serial_number", "prop_type" };
            string[] values = { kit_reg_num, kit_manufacturer, kit_model, kit_serial_number, owner_name,
                owner_address, owner_city, owner_state, country, owner_zip, engine_type, engine_model,
                horse_power, engine_serial_number, prop_manufacturer, prop_model_number, prop_serial_number, prop_type };

            string query;
            string markers = "";
            // Builds one ? for each column. With the 18 columns listed, the INSERT gets 18 markers
            // from this string plus a final ? for isUpdated, 19 in all.
            foreach (string column in columns)
                markers += "?,";
            if (plane_number_id < 0)
                query = "INSERT INTO projects (" + string.Join(", ", columns) + ", isUpdated) VALUES (" + markers + "?)";
            else
                query = "UPDATE projects SET " + string.Join("=?, ", columns) + "=?, isUpdated=? WHERE plane_number_id=?";

            dcon.set_non_qry(query);
            // Parameters follow the marker order: the 18 column values as VarChar of size 50, then
            // isUpdated, then the id only for an UPDATE, where it fills the WHERE marker last.
            for (int i = 0; i < columns.Length; i++)
                dcon.add_param("@" + columns[i], OleDbType.VarChar, 50, values[i]);
            dcon.add_param("@isUpdated", OleDbType.Boolean, true);
            if (plane_number_id >= 0)
                dcon.add_param("@plane_number_id", OleDbType.Integer, plane_number_id);

            try
            {
                dcon.execute_non_qry();
                // After an INSERT the new id is kept here, so a second storePlane call on the same
                // object updates that row instead of inserting another.
                if (plane_number_id < 0)
                    plane_number_id = dcon.getRowID();
            }
            catch (Exception e)
            {
                // The shared connection is closed before the exception is passed back to the
                // caller.
                dcon.close_db();
                throw e;
            }
            return true;
        }

        /// <summary>
        /// Removes every row whose kit_reg_num matches, not only one, and returns what
        /// execute_non_qry reports. The object's own fields, including plane_number_id, are left
        /// unchanged.
        /// </summary>
        public bool deletePlane(string kit_reg_num)
        {
            //delete from database
            string query = "DELETE FROM projects WHERE kit_reg_num = ?";

            dcon.set_non_qry(query);
            dcon.add_param("@kit_reg_num", OleDbType.VarChar, 50, kit_reg_num);
            bool ret = false;
            
            try
            {
                ret = dcon.execute_non_qry();
            }
            catch (Exception e)
            {
                dcon.close_db();
                throw e;
            }

            return ret;
        }
        
    }
}
