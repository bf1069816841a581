// Part of the Jet OLE DB stand-in (see OleDb.cs): turns the Jet SQL forms the program relies on into
// SQLite's, and its parameter values into the ones SQLite stores. Dates are written in one text form,
// so NOW() and DATEADD compare right against stored dates.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
	internal static class JetSql
	{
		internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";
		private const string Now = "datetime('now','localtime')";

		internal static object ToSqlite(object v)
		{
			if (v == null)
				return DBNull.Value;
			if (v is DateTime)
				return ((DateTime)v).ToString(DateFormat, CultureInfo.InvariantCulture);
			if (v is bool)
				return (bool)v ? 1 : 0;
			return v;
		}

		/// <summary>
		/// Rewrites one statement; markers gets the number of "?" and "@name" parameter markers,
		/// which are renumbered @p1..@pn in order, since Jet binds parameters by position.
		/// </summary>
		internal static string Translate(string sql, out int markers)
		{
			// #MM/dd/yyyy# date literals
			sql = Regex.Replace(sql, @"#(\d{1,2}/\d{1,2}/\d{4}[^#]*)#", m =>
				"'" + DateTime.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture).ToString(DateFormat, CultureInfo.InvariantCulture) + "'");
			// DATEADD('d', n, date)
			sql = Regex.Replace(sql, @"dateadd\(\s*'d'\s*,\s*([^,]+?)\s*,\s*(now\(\)|[^()]+?)\s*\)", m =>
				"datetime(" + m.Groups[2].Value + ", (" + m.Groups[1].Value + ") || ' days')", RegexOptions.IgnoreCase);

			// SELECT TOP n ... becomes SELECT ... LIMIT n
			string limit = "";
			Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
			if (top.Success)
			{
				limit = " LIMIT " + top.Groups[1].Value;
				sql = "SELECT " + sql.Substring(top.Length);
			}

			// UPDATE t SET t.c = ...: SQLite takes no table name before a column here
			Match upd = Regex.Match(sql, @"^\s*UPDATE\s+\[?(\w+)\]?\s", RegexOptions.IgnoreCase);
			string updTable = upd.Success ? upd.Groups[1].Value : null;

			StringBuilder sb = new StringBuilder();
			int n = 0;
			// Only text outside string literals is rewritten.
			string[] parts = Regex.Split(sql, @"('(?:[^']|'')*')");
			foreach (string part in parts)
			{
				if (part.StartsWith("'"))
				{
					sb.Append(part);
					continue;
				}
				string s = part.Replace("@@IDENTITY", "last_insert_rowid()").Replace("@@identity", "last_insert_rowid()");
				s = Regex.Replace(s, @"\[(\w+)\]!\[(\w+)\]", "$1.$2");
				s = Regex.Replace(s, @"\[(\w+)\.(\w+)\]", "$1.$2");
				s = Regex.Replace(s, @"\bnow\(\)", Now, RegexOptions.IgnoreCase);
				if (updTable != null)
					s = Regex.Replace(s, @"(\[?\b" + updTable + @"\]?)\.", "", RegexOptions.IgnoreCase);
				s = Regex.Replace(s, @"\?|(?<![@\w])@\w+", m => "@p" + (++n));
				sb.Append(s);
			}
			markers = n;
			return sb.ToString() + limit;
		}
	}
}
