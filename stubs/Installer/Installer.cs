// Stand-in for the setup program: leaves on the machine what the installer would have before the
// first start. It writes the registry values ConfigInfo.startupConfig reads, creates an empty
// database from src/schema.sql, copies the home folder's files from src/home (report templates,
// blank placeholder art, help file and reference PDFs) and registers a PDF viewer. A registry value,
// a database or a file that is already there is left alone, so what the program stored survives.
// Usage: mono Installer.exe HOME_DIR SRC_DIR PDF_VIEWER
using System;
using System.IO;
using Microsoft.Win32;
using Mono.Data.Sqlite;

class Installer
{
	static string home;

	// Sets HKLM\SOFTWARE\DorvoRio\<key> <name>=<value> unless it is set; true when it was written.
	static bool setValue(string key, string name, string value)
	{
		using (RegistryKey k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DorvoRio\" + key))
		{
			if (k.GetValue(name) != null)
				return false;
			k.SetValue(name, value);
			return true;
		}
	}

	static void copyTree(string from, string to)
	{
		Directory.CreateDirectory(to);
		foreach (string f in Directory.GetFiles(from))
		{
			string dest = Path.Combine(to, Path.GetFileName(f));
			if (!File.Exists(dest))
				File.Copy(f, dest);
		}
		foreach (string d in Directory.GetDirectories(from))
			copyTree(d, Path.Combine(to, Path.GetFileName(d)));
	}

	static int Main(string[] args)
	{
		home = Path.GetFullPath(args[0]).TrimEnd('/') + "/";
		string src = args[1];
		string db = home + "kits.mdb";

		setValue("InstallDir", "InstallDir", home);
		setValue("HomeDir", "path", home);
		setValue("PhotoDir", "path", home + "photos/");
		setValue("DistribType", "disttype", "download");
		bool newDb = setValue("CurrentDB", "path", db);

		// the PDF viewer's registration that PDFShow reads (stubs/pdfview.sh stands in for it)
		using (RegistryKey k = Registry.ClassesRoot.CreateSubKey(@"AcroExch.Document\shell\Open\command"))
		{
			if (k.GetValue("") == null)
				k.SetValue("", "\"" + Path.GetFullPath(args[2]) + "\" \"%1\"");
		}

		Directory.CreateDirectory(home + "photos");
		if (Directory.Exists(Path.Combine(src, "home")))
			copyTree(Path.Combine(src, "home"), home);

		if (newDb && !File.Exists(db))
		{
			SqliteConnection.CreateFile(db);
			using (SqliteConnection con = new SqliteConnection("Data Source=" + db + ";Version=3"))
			{
				con.Open();
				using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(Path.Combine(src, "schema.sql")), con))
					cmd.ExecuteNonQuery();
			}
		}
		Console.WriteLine("Installed in " + home + "; database " + Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DorvoRio\CurrentDB").GetValue("path"));
		return 0;
	}
}
