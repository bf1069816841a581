/*
 * Holds the sync message as a DataSet of three named tables, each building its columns in its
 * constructor, all of them strings except three byte-array photo columns in worklog. The tables
 * are created as field initializers and joined to the set in the constructor. Each table overrides
 * the row factory so that its New...Row method returns its own row class.
 */
using System;
using System.Data;

namespace brabefen.Schemas
{
	/// <summary>
	/// Typed DataSet of the web-log sync message: the authentication row, then the project and
	/// work log records it carries. Its XML (GetXml) is what BLL.Sync posts.
	/// </summary>
	public class SyncMessage : DataSet
	{
		public authenticationDataTable authentication = new authenticationDataTable();
		public ProjectDataTable Project = new ProjectDataTable();
		public worklogDataTable worklog = new worklogDataTable();

		public SyncMessage()
		{
			// DataSetName becomes the root element of GetXml, and each table's name becomes the
			// element of each of its rows.
			DataSetName = "SyncMessage";
			// Only tables added to Tables are written by GetXml; the public fields alone would not
			// put them in the message.
			Tables.Add(authentication);
			Tables.Add(Project);
			Tables.Add(worklog);
		}

		public class authenticationDataTable : DataTable
		{
			public authenticationDataTable() : base("authentication")
			{
				Columns.Add("username");
				Columns.Add("password");
			}
			/// <summary>
			/// Count is the table's row count, so a caller can test whether the authentication row
			/// was added.
			/// </summary>
			public int Count { get { return Rows.Count; } }
			public authenticationRow NewauthenticationRow() { return (authenticationRow)NewRow(); }
			public void AddauthenticationRow(authenticationRow row) { Rows.Add(row); }
			/// <summary>
			/// These two overrides make NewRow build an authenticationRow, which is what lets the
			/// cast in NewauthenticationRow succeed; the other two tables repeat the pattern.
			/// </summary>
			protected override Type GetRowType() { return typeof(authenticationRow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new authenticationRow(builder); }
		}

		public class ProjectDataTable : DataTable
		{
			public ProjectDataTable() : base("Project")
			{
				// A column added by name alone is of type string, so every project value travels
				// as text.
				foreach (string c in new string[] { "projectid", "country", "ownername", "owneraddress",
					"ownercity", "ownerstate", "ownerzip", "kitmanufacturer", "kitmodel", "kitserialnumber",
					"enginetype", "enginemodel", "horsepower", "engineserialnumber", "propmanufacturer",
					"propmodelnumber", "propserialnumber", "proptype", "kitregistrationnumber" })
					Columns.Add(c);
			}
			public DataColumn projectidColumn { get { return Columns["projectid"]; } }
			public ProjectRow NewProjectRow() { return (ProjectRow)NewRow(); }
			protected override Type GetRowType() { return typeof(ProjectRow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ProjectRow(builder); }
		}

		public class worklogDataTable : DataTable
		{
			public worklogDataTable() : base("worklog")
			{
				foreach (string c in new string[] { "projectid", "worklogid", "comments", "manualrefnumber",
					"expensecategoyname", "expcatid", "dateofwork", "numberofhours", "shortdescription",
					"caption1", "caption2", "caption3", "filename1", "filename2", "filename3" })
					Columns.Add(c);
				// The photo columns hold raw bytes, which a DataSet writes in its XML as base64
				// text.
				for (int i = 1; i <= 3; i++)
					Columns.Add("photo" + i, typeof(byte[]));
			}
			public DataColumn worklogidColumn { get { return Columns["worklogid"]; } }
			public worklogRow NewworklogRow() { return (worklogRow)NewRow(); }
			protected override Type GetRowType() { return typeof(worklogRow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new worklogRow(builder); }
		}

		/// <summary>
		/// The internal constructor leaves the table's row builder as the only way to create these
		/// rows.
		/// </summary>
		public class authenticationRow : DataRow
		{
			internal authenticationRow(DataRowBuilder builder) : base(builder) {}
		}

		public class ProjectRow : DataRow
		{
			internal ProjectRow(DataRowBuilder builder) : base(builder) {}
		}

		public class worklogRow : DataRow
		{
			internal worklogRow(DataRowBuilder builder) : base(builder) {}
		}
	}
}
