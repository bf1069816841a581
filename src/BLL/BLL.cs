/*
 * Sends locally changed project and work log records from an Access database, opened through the
 * Jet OLE DB provider, to a remote HTTP endpoint as XML. sendMessage drives the work: it selects
 * rows flagged isUpdated, resets the shared builder, fills it through BuildProjectMessage or
 * BuildWorklogMessage, posts the XML with transmit, and clears the flag only when the server
 * replies "SUCCESS". SyncMessageBuilder wraps a typed SyncMessage DataSet holding one
 * authentication row plus project and worklog rows keyed by their ids. A row must be added with
 * addProject or addWorklog before its values or photos can be set. All flagged projects are sent
 * before any work logs.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using brabefen.Schemas;
using System.Text;
using System.Net;
using System.IO;
using OLEDBHelper;


namespace brabefen.BLL
{
	/// <summary>
	/// Sends one record per HTTP request, reusing a single builder that is reset before each
	/// record.
	/// </summary>
	public class Sync
	{
        /// <summary>
        /// Shared by the Build methods, which add rows to it, and by sendMessage, which
        /// re-initializes it before each record so that each POST carries only that record.
        /// </summary>
        private SyncMessageBuilder sm;
        private string url = "https://www.sync-host.example/sync/sync.php";
        /// <summary>
        /// Built once in the constructor from ConfigInfo.currentDB and passed to every query and
        /// update.
        /// </summary>
        private StringBuilder ConnectionString = new StringBuilder();
        private string response = string.Empty;
        private string username = string.Empty;
        private string password = string.Empty;

		
		/// <summary>
		/// The credentials are kept so that sendMessage can re-initialize the builder for each
		/// record; the builder's constructor already adds a first authentication row with the
		/// hashed password.
		/// </summary>
		public Sync( string user, string pass)
		{
            ConnectionString.Append("Provider=Microsoft.Jet.OLEDB.4.0;");
            ConnectionString.Append("Data Source=");
            ConnectionString.Append(ConfigInfo.currentDB.ToString());

            username = user;
            password = pass;

            sm = new SyncMessageBuilder(username, password);
		}

        /// <summary>
        /// Ids arrive here as strings read back from other readers, so a value that parses as an
        /// int is bound as an int to match numeric key columns. For example "42" is bound as 42,
        /// while "A7" stays a string.
        /// </summary>
        private OleDbParameter IdParameter(string name, string id)
        {
            int numericId;
            OleDbParameter parm = new OleDbParameter();
            parm.ParameterName = name;
            if (int.TryParse(id, out numericId))
            {
                parm.Value = numericId;
            }
            else
            {
                parm.Value = id;
            }
            return parm;
        }

        #region Builders

        /// <summary>
        /// Reads the project whose plane_number_id matches and copies its columns into the
        /// builder's project row under the builder's own column names. If no row matches, nothing
        /// is added. A second matching row would hit the projectid primary key in addProject and
        /// throw.
        /// </summary>
        public void BuildProjectMessage(string projectid)
        {
            try
            {
                
                System.Text.StringBuilder sqlString = new StringBuilder();

                sqlString.Append("SELECT * FROM PROJECTS WHERE plane_number_id = @P1");

                OleDbDataReader drProject = OLEDBHelper.OleDBHelper.ExecuteReader(ConnectionString.ToString(), CommandType.Text, sqlString.ToString(), IdParameter("@P1", projectid));
                while (drProject.Read())
                {
                    // The row must exist first, because ProjectValue finds it by key. ToString
                    // turns DBNull fields into empty strings.
                    sm.addProject(projectid);
                    sm.ProjectValue(projectid, "country", drProject["country"].ToString());
                    sm.ProjectValue(projectid, "ownername", drProject["owner_name"].ToString());
                    sm.ProjectValue(projectid, "owneraddress", drProject["owner_address"].ToString());
                    sm.ProjectValue(projectid, "ownercity", drProject["owner_city"].ToString());
                    sm.ProjectValue(projectid, "ownerstate", drProject["owner_state"].ToString());
                    sm.ProjectValue(projectid, "ownerzip", drProject["owner_zip"].ToString());
                    sm.ProjectValue(projectid, "kitmanufacturer", drProject["kit_manufacturer"].ToString());
                    sm.ProjectValue(projectid, "kitmodel", drProject["kit_model"].ToString());
                    sm.ProjectValue(projectid, "kitserialnumber", drProject["kit_serial_number"].ToString());
                    sm.ProjectValue(projectid, "enginetype", drProject["engine_type"].ToString());
                    sm.ProjectValue(projectid, "enginemodel", drProject["engine_model"].ToString());
                    sm.ProjectValue(projectid, "horsepower", drProject["horse_power"].ToString());
                    sm.ProjectValue(projectid, "engineserialnumber", drProject["engine_serial_number"].ToString());
                    sm.ProjectValue(projectid, "propmanufacturer", drProject["prop_manufacturer"].ToString());
                    sm.ProjectValue(projectid, "propmodelnumber", drProject["prop_model_number"].ToString());
                    sm.ProjectValue(projectid, "propserialnumber", drProject["prop_serial_number"].ToString());
                    sm.ProjectValue(projectid, "proptype", drProject["prop_type"].ToString());
                    sm.ProjectValue(projectid, "kitregistrationnumber", drProject["kit_reg_num"].ToString());

                    // Commits the edits so the row is unchanged before the XML is produced.
                    sm.save();
                }
                drProject.Close();
                drProject = null;
                    
                }
            catch
            {
                // Rethrows the exception unchanged, so the failure reaches the caller's handler
                // with its stack trace intact.
                throw;

            }
            
                
        }


        /// <summary>
        /// The inner join means a work log whose EXPENSE_CATEGORY_ID has no matching category
        /// returns no row, and nothing is added for it. The parent project id is taken from the
        /// work log row itself.
        /// </summary>
        public void BuildWorklogMessage(string worklogid)
        {
            try
            {
                StringBuilder sqlString = new StringBuilder();
                sqlString.Append("SELECT WL.*,EC.EXPENSE_CATEGORY_NAME FROM WORK_LOGS WL INNER JOIN EXPENSE_CATEGORIES EC ON WL.EXPENSE_CATEGORY_ID=EC.EXPENSE_CATEGORY_ID WHERE WL.work_log_id = @P1");
                OleDbDataReader drWorklog = OLEDBHelper.OleDBHelper.ExecuteReader(ConnectionString.ToString(), CommandType.Text, sqlString.ToString(), IdParameter("@P1", worklogid));

                //begin build sync message
            
                while(drWorklog.Read())
                {
                    string projectid = drWorklog["plane_number_id"].ToString();
                    sm.addWorklog(projectid, worklogid); 
                    // Each key must name a column of the builder's worklog table exactly, or the
                    // DataRow indexer throws.
                    sm.WorklogValue(worklogid, "comments", drWorklog["comments"].ToString());
                    sm.WorklogValue(worklogid, "manualrefnumber", drWorklog["manual_ref_number"].ToString());
                    sm.WorklogValue(worklogid, "expensecategoyname", drWorklog["EXPENSE_CATEGORY_NAME"].ToString());
                    sm.WorklogValue(worklogid, "expcatid", drWorklog["EXPENSE_CATEGORY_ID"].ToString());
                    sm.WorklogValue(worklogid, "dateofwork", drWorklog["date_of_work"].ToString());
                    sm.WorklogValue(worklogid, "numberofhours", drWorklog["number_of_hours"].ToString());
                    sm.WorklogValue(worklogid, "shortdescription", drWorklog["short_description"].ToString());
                    sm.WorklogValue(worklogid, "caption1", drWorklog["caption_1"].ToString());
                    sm.WorklogValue(worklogid, "caption2", drWorklog["caption_2"].ToString());
                    sm.WorklogValue(worklogid, "caption3", drWorklog["caption_3"].ToString());
                    // Names are derived from the ids, so project 12 with work log 305 gives
                    // "wlPic1-12-305.jpg". They are set whether or not the matching photo column
                    // holds data.
                    sm.WorklogValue(worklogid, "filename1", ("wlPic1-" + projectid + "-" + worklogid + ".jpg"));
                    sm.WorklogValue(worklogid, "filename2", ("wlPic2-" + projectid + "-" + worklogid + ".jpg"));
                    sm.WorklogValue(worklogid, "filename3", ("wlPic3-" + projectid + "-" + worklogid + ".jpg"));
                    // Runs after addWorklog, because addPhoto finds the row by worklog id. It
                    // opens its own reader while this one is still open.
                    AddWorklogPhotos(worklogid);

                    sm.save();
                }//end while
                drWorklog.Close();
                drWorklog = null;

            }
            catch
            {
                throw;
            }
           
        }
        
    
        /// <summary>
        /// Fetches the three blob columns in a separate query and stores each non-null one in the
        /// builder's photo1, photo2 or photo3 column. The IsDBNull ordinals 0 to 2 follow the
        /// SELECT list order.
        /// </summary>
        private void AddWorklogPhotos(string worklogid)
        {
            Byte[] photo1 = null;
            Byte[] photo2 = null;
            Byte[] photo3 = null;
                StringBuilder sqlString = new StringBuilder();
                sqlString.Append("SELECT PHOTO_1,PHOTO_2,PHOTO_3 FROM WORK_LOGS WHERE WORK_LOG_ID = @P1");
                OleDbDataReader drPhotos = OLEDBHelper.OleDBHelper.ExecuteReader(ConnectionString.ToString(), CommandType.Text, sqlString.ToString(), IdParameter("@P1", worklogid));
                while(drPhotos.Read())
                {
                    if (!drPhotos.IsDBNull(0))
                    {
                        photo1 = (byte[])drPhotos["PHOTO_1"];
                        sm.addPhoto(worklogid, 1, photo1);
                    }
                    if (!drPhotos.IsDBNull(1))
                    {
                        photo2 = (byte[])drPhotos["PHOTO_2"];
                        sm.addPhoto(worklogid, 2, photo2);
                    }
                    if (!drPhotos.IsDBNull(2))
                    {
                        photo3 = (byte[])drPhotos["PHOTO_3"];
                        sm.addPhoto(worklogid, 3, photo3);
                    }
                }
            drPhotos.Close();
                drPhotos = null; 
            
        }
        #endregion
       
        /// <summary>
        /// Runs two phases, projects and then work logs, each in its own try block, so a failure in
        /// the project phase shows a message and the work log phase still runs. The returned value
        /// is the reply to the last transmitted work log. It is empty when the work log query
        /// returns no rows.
        /// </summary>
        public string sendMessage()
        {
            string mySQL = "SELECT plane_number_id FROM projects where isUpdated = @P1";
            string myresponse = string.Empty;
            try
            {
                OleDbParameter parmIsUpdated = new OleDbParameter();
                parmIsUpdated.DbType = DbType.Boolean;
                parmIsUpdated.ParameterName = "@P1";
                parmIsUpdated.Value = true;
                frmStatus statusForm = new frmStatus();
                int count = 1;
                OleDbDataReader dr = OLEDBHelper.OleDBHelper.ExecuteReader(ConnectionString.ToString(), CommandType.Text, mySQL, parmIsUpdated);
                myresponse = string.Empty;
                while (dr.Read())
                {
                    statusForm.lblMessage.Text = "Sending Project Records " + count.ToString() + " of " + dr.RecordsAffected.ToString();
                    // Clears the previous record's rows and re-adds the authentication row, so the
                    // message holds exactly one project.
                    sm.initialize(username, password);
                    BuildProjectMessage(dr["plane_number_id"].ToString());
                    myresponse = transmit(sm.GetXML());
                    // Only the exact reply "SUCCESS" clears the flag. Any other reply, including
                    // the empty string transmit returns after an error, leaves isUpdated true, so
                    // the record is picked up again on the next call.
                    if (myresponse == "SUCCESS")
                    {
                        mySQL = "UPDATE PROJECTS SET ISUPDATED= @P3 WHERE plane_number_id = @P4";
                        OleDbParameter parmUpdated = new OleDbParameter();
                        parmUpdated.DbType = DbType.Boolean;
                        parmUpdated.ParameterName = "@P3";
                        parmUpdated.Value = false;
                        OleDbParameter parmProjectID = new OleDbParameter();
                        parmProjectID.ParameterName = "@P4";
                        // Takes the raw reader value rather than a string, so the parameter keeps
                        // the key column's own type.
                        parmProjectID.Value = dr["plane_number_id"];
                        OLEDBHelper.OleDBHelper.ExecuteNonQuery(ConnectionString.ToString(), CommandType.Text, mySQL, parmUpdated, parmProjectID);
                    }
                    // Yields the rest of the current time slice to other ready threads between
                    // records.
                    System.Threading.Thread.Sleep(0);

                }
                dr.Close();
                dr = null;
            }
            catch (OleDbException)
            {
                MessageBox.Show("An Error has occured while trying to build the Project Sync Message.", "QuaviFen Pro Error");

                response = "ERROR";
            }
            
            //now the worklogs where updated is true message;

            mySQL = "SELECT work_log_id from work_logs where isUpdated=@P2";
            // Work log phase, which follows the same per-record reset, build, send and flag-clear
            // cycle as the project phase.
            try
            {
                OleDbParameter parmIsUpdated = new OleDbParameter();
                parmIsUpdated.DbType = DbType.Boolean;
                parmIsUpdated.ParameterName = "@P2";
                parmIsUpdated.Value = true;

                OleDbDataReader dr = OLEDBHelper.OleDBHelper.ExecuteReader(ConnectionString.ToString(), CommandType.Text, mySQL, parmIsUpdated);
                myresponse = string.Empty;
                while (dr.Read())
                {
                    // Each work log goes out alone. No project row is added to its message, only
                    // the parent id stored in the worklog row.
                    sm.initialize(username, password);
                    BuildWorklogMessage(dr["work_log_id"].ToString());
                    myresponse = transmit(sm.GetXML());
                    if (myresponse == "SUCCESS")
                    {
                        mySQL = "UPDATE WORK_LOGS SET ISUPDATED= @P3 WHERE WORK_LOG_ID = @P4";
                        OleDbParameter parmUpdated = new OleDbParameter();
                        parmUpdated.DbType = DbType.Boolean;
                        parmUpdated.ParameterName = "@P3";
                        parmUpdated.Value = false;
                        OleDbParameter parmWorklogID = new OleDbParameter();
                        parmWorklogID.ParameterName = "@P4";
                        parmWorklogID.Value = dr["work_log_id"];
                        OLEDBHelper.OleDBHelper.ExecuteNonQuery(ConnectionString.ToString(), CommandType.Text, mySQL, parmUpdated, parmWorklogID);
                    }
                    System.Threading.Thread.Sleep(0);

                }
                dr.Close();
                dr = null;
            }
            catch
            {
                MessageBox.Show("An Error has occured while trying to build the Worklog Sync Message.", "QuaviFen Pro Error");
                response = "ERROR";
            }
            return myresponse;
            
        }
        
        #region transmit
        /// <summary>
        /// POSTs the XML as text/xml and returns the whole response body. On any exception it shows
        /// the exception text and returns an empty string, which sendMessage treats as a failure.
        /// The timeout of 1000000 ms is about 16.7 minutes, and WriteLine appends a newline after
        /// the message.
        /// </summary>
        private string transmit(string msg)
        {
                WebRequest req = null;
                WebResponse rsp = null;
                StringBuilder fdata = new StringBuilder();
               
                string respMsg = string.Empty;


                try
                {
                    req = WebRequest.Create(url);
                    req.Timeout = 1000000;
                    req.Method = "POST";
                    req.ContentType = "text/xml";
                    StreamWriter streamWriter = new StreamWriter(req.GetRequestStream());
                    streamWriter.WriteLine(msg);
                    streamWriter.Close();

                    rsp = req.GetResponse();

                    StreamReader streamReader = new StreamReader(rsp.GetResponseStream());
                    respMsg = streamReader.ReadToEnd();
                }
                catch (WebException e)
                {
                    MessageBox.Show(e.ToString());
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
                finally
                {

                    // Only a request that got a response has a stream to close; if the failure
                    // happened before GetResponse, rsp is still null.
                    if (rsp != null)
                    {
                        rsp.GetResponseStream().Close();
                    }
                }
                return respMsg;            
        }
        #endregion

	}

    /// <summary>
    /// Wraps the typed SyncMessage DataSet. Setting primary keys on projectid and worklogid lets
    /// Rows.Find locate a row by id and makes duplicate ids throw on add.
    /// </summary>
    public class SyncMessageBuilder
    {
        private SyncMessage mySyncMessage = new SyncMessage();
        /// <summary>
        /// Single-column key arrays, reassigned whenever the keys are set.
        /// </summary>
        private DataColumn[] pkProjectID = new DataColumn[1];
        private DataColumn[] pkWorklogID = new DataColumn[1];

        /// <summary>
        /// Stores the username together with the hashed password, never the plain password.
        /// </summary>
        public SyncMessageBuilder(string username, string password)
        {

            SyncMessage.authenticationRow authRow = mySyncMessage.authentication.NewauthenticationRow();
            authRow["username"] = username;
            authRow["password"] = encryptPW(password);            
            pkProjectID[0] = mySyncMessage.Project.projectidColumn;
            pkWorklogID[0] = mySyncMessage.worklog.worklogidColumn;
            mySyncMessage.Project.PrimaryKey = pkProjectID;
            mySyncMessage.worklog.PrimaryKey = pkWorklogID;
            mySyncMessage.authentication.AddauthenticationRow(authRow);
        }

        /// <summary>
        /// Clear empties every table but keeps the schema and keys, so re-adding the row leaves
        /// exactly one authentication row. If the authentication table is already empty, the other
        /// tables are not cleared either.
        /// </summary>
        public void initialize(string username, string password)
        {
            if (mySyncMessage.authentication.Count > 0)
            {
                mySyncMessage.Clear();
            }
            SyncMessage.authenticationRow authRow = mySyncMessage.authentication.NewauthenticationRow();
            authRow["username"] = username;
            authRow["password"] = encryptPW(password);
            pkProjectID[0] = mySyncMessage.Project.projectidColumn;
            pkWorklogID[0] = mySyncMessage.worklog.worklogidColumn;
            mySyncMessage.Project.PrimaryKey = pkProjectID;
            mySyncMessage.worklog.PrimaryKey = pkWorklogID;
            mySyncMessage.authentication.AddauthenticationRow(authRow);
        }

        /// <summary>
        /// Hashes the UTF-8 bytes with MD5 and writes each byte as two lowercase hex digits, so
        /// byte 0x0A becomes "0a". Sixteen hash bytes give 32 characters, which makes the final
        /// PadLeft leave the string as it is.
        /// </summary>
        private string encryptPW(string myvalue)
        {

            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            byte[] encoded = encoding.GetBytes(myvalue);
            // Create a new instance of the MD5CryptoServiceProvider object.
            System.Security.Cryptography.MD5 md5Hasher = new System.Security.Cryptography.MD5CryptoServiceProvider();


            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hasher.ComputeHash(encoded);

            string md5String = "";

            for (int i = 0; i < data.Length; i++)
            {
                md5String += Convert.ToString(data[i], 16).PadLeft(2, '0');
            }

            md5String = md5String.PadLeft(32, '0');

            return md5String;
        }

        #region AddUpdateRows
        /// <summary>
        /// Adding an id that is already in the table violates the projectid key and throws a
        /// ConstraintException.
        /// </summary>
        public void addProject(string projectid)
        {
            
            DataRow projectRow = mySyncMessage.Project.NewProjectRow();
            projectRow["projectid"] = projectid;
            mySyncMessage.Project.Rows.Add(projectRow);
        }

        /// <summary>
        /// Find returns null when no project has this id, in which case BeginEdit throws.
        /// AcceptChanges ends the edit and marks the row unchanged.
        /// </summary>
        public void ProjectValue(string projectid, string columnname, object columnvalue)
        {
            SyncMessage.ProjectRow updateProject = (SyncMessage.ProjectRow)mySyncMessage.Project.Rows.Find(new object[] { projectid });
            updateProject.BeginEdit();
            updateProject[columnname] = columnvalue;
            updateProject.AcceptChanges();

        }

        /// <summary>
        /// Stores the parent project id only as a value; the worklog phase of sendMessage adds no
        /// project row to the same message.
        /// </summary>
        public void addWorklog(string projectid, string worklogid)
        {

            DataRow worklogRow = mySyncMessage.worklog.NewworklogRow();
            worklogRow["projectid"] = projectid;
            worklogRow["worklogid"] = worklogid;
            mySyncMessage.worklog.Rows.Add(worklogRow);
        }

        /// <summary>
        /// Looks the row up by its single-column key, with the same null and commit behaviour as
        /// ProjectValue.
        /// </summary>
        public void WorklogValue(string worklogid, string columnname, string columnvalue)
        {
            SyncMessage.worklogRow updateWorklog = (SyncMessage.worklogRow)mySyncMessage.worklog.Rows.Find(worklogid);
            updateWorklog.BeginEdit();
            updateWorklog[columnname] = columnvalue;
            updateWorklog.AcceptChanges();
            
        }

        /// <summary>
        /// Commits every pending change in all tables at once.
        /// </summary>
        public void save()
        {
            mySyncMessage.AcceptChanges();
        }
       

        /// <summary>
        /// The column name is built from the position, so position 2 writes "photo2". A position
        /// without a matching column makes the indexer throw.
        /// </summary>
        public void addPhoto(string worklogid, int photoposition, Byte[] photo)
        {
            
            StringBuilder photonamebuilder = new StringBuilder("photo");
            photonamebuilder.Append(photoposition.ToString());
            DataRow updateWorklog = mySyncMessage.worklog.Rows.Find(worklogid);
            updateWorklog.BeginEdit();
            updateWorklog[photonamebuilder.ToString()] = photo;
            updateWorklog.AcceptChanges();
            
        }
        #endregion
        
        /// <summary>
        /// Returns the DataSet's rows as XML without the schema. Byte-array photo columns are
        /// written as base64 text.
        /// </summary>
        public string GetXML()
        {
            return mySyncMessage.GetXml();
        }
        /// <summary>
        /// Removes all rows, including the authentication row, without re-adding one, unlike
        /// initialize.
        /// </summary>
        public void Clear()
        {
            mySyncMessage.Clear();
        }
    }
}
