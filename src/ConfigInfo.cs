using System;
using Microsoft.Win32;
using System.Windows.Forms;
namespace brabefen
{
	
	public class ConfigInfo
		{
		public static string AppName = "BrabeFen v2.0";
		public static string photoPath;
		public static string currentDB;
		public static string homeDir;
		public static string distType;
		public static string installDir;

		public static bool is_upgrade;
		public static bool is_converted;


		/// <summary>
		/// Deals with various Application parameters such as : Paths to databases
		/// Distribution type (CD or download)
		/// Sales and Upgrade registration URLs
		/// </summary>
		public ConfigInfo()
			{
			}

		public static void setPhotoPath(string path)
			{
			photoPath = path;
			}

		public static string getPhotoPath()
			{
			return photoPath;
			}

		public static void setDB(string path)
			{
			currentDB = path;
			}

		public static string getDB()
			{
			return currentDB;
			}

		public static void setHome(string path)
			{
			homeDir = path;
			}

		public static string getHome()
			{
			return homeDir;
			}
		public static void setDistType(string disttype)
			{
			distType = disttype;
			}
		public static string getDistType()
			{
			return distType;
			}

		/// <summary>
		/// At Start up, read the paths, distribution type and upgrade state from the registry.
		/// </summary>
		public static bool startupConfig()

			{
			// Opened read-only, as any user may; root is not read afterwards.
			RegistryKey root = Registry.LocalMachine.OpenSubKey("SOFTWARE\\DorvoRio");
			RegistryKey istRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\DorvoRio\\InstallDir");
			// A missing key or value here throws out of startupConfig, because only the upgrade
			// and disttype reads are guarded.
			installDir =  istRegKey.GetValue("InstallDir").ToString();
			
			RegistryKey hmRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\DorvoRio\\HomeDir");
			RegistryKey dbRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\DorvoRio\\CurrentDB");
			RegistryKey ptRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\DorvoRio\\PhotoDir");
			RegistryKey tpRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\DorvoRio\\DistribType");
			// If the Upgrade key or its value is missing, the catch treats the install as a fresh
			// one.
			try{
				RegistryKey upgrKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\DorvoRio\\Upgrade");
				string upgrade = upgrKey.GetValue("upgrade").ToString();
				
				if (upgrade=="Y"){
					is_upgrade= true;
					try {
						// Only the presence of "converted" is tested.
						upgrKey.GetValue("converted").ToString();
						is_converted=true;
					}
						catch {
						is_converted=false;}
					
				}
				upgrKey.Close();
			}
				catch
				{
				is_upgrade = false;}

			setHome(hmRegKey.GetValue("path").ToString());
			setDB(dbRegKey.GetValue("path").ToString());
			
			setPhotoPath(ptRegKey.GetValue("path").ToString());
			root.Close();
			istRegKey.Close();
			hmRegKey.Close();
			dbRegKey.Close();
			ptRegKey.Close();
			try
			{
				setDistType(tpRegKey.GetValue("disttype").ToString());
				tpRegKey.Close();
			}
			catch(Exception )
			{
				// A missing DistribType falls back to "download".
				distType = "download";
			}
			
			return(true);
			}

		/// <summary>
		/// this stores the configuration information back in the registry.
		/// </summary>
		public static void storeConfig()
			{
			RegistryKey dbRegKey = 
				Registry.LocalMachine.OpenSubKey(
				"SOFTWARE\\DorvoRio\\CurrentDB",true);
			RegistryKey ptRegKey = 
				Registry.LocalMachine.OpenSubKey(
				"SOFTWARE\\DorvoRio\\PhotoDir",true);
			string pth = getDB();
			dbRegKey.SetValue("path",pth);

			pth = getPhotoPath();
			ptRegKey.SetValue("path",pth);
			
			dbRegKey.Close();
			ptRegKey.Close();
			}
		/// <summary>
		/// Marks in the registry that an upgrade has been converted
		/// </summary>
		public static void setConverted()
			{
			// Throws if the Upgrade key does not exist.
			RegistryKey upgKey = 
				Registry.LocalMachine.OpenSubKey(
				"SOFTWARE\\DorvoRio\\Upgrade",true);
			
			upgKey.SetValue("converted","Y");
			
			}	
		public const string CD_REG_URL =  "http://www.registration.example/cd_register.php";
		public const string DL_REG_URL = "http://www.registration.example/simregister.php";
		public const string UPG_REG_URL = "http://www.registration.example/upgrade/simregister.php";
		public const string SERVER_URL = "http://www.registration.example/";
		public const string HTML_RPT_DIR = "\\Kitlog Internet Files";
		}	
}
