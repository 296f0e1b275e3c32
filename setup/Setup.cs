using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.Win32;

namespace ACR.PRIVONO.Setup
{
	/// <summary>
	/// Does what the installer did, and may run any number of times: points the configuration path
	/// at the program folder, registers each plug-in found there, records the install date and the
	/// version shown when none is recorded, and creates the shipped databases that are missing. No
	/// serial number is written.
	/// </summary>
	public static class Setup
	{
		private const string TrendReaderBaseTree = @"Software\ACR Systems\TrendReader";
		private const string DriversBaseTree = @"Software\ACR Systems\Drivers";

		// Subkey (type name; loggers end in "Logger", connections in "Connection"), file, namespace,
		// and the name shown for the plug-in.
		private static readonly string[][] PlugIns = new string[][]
		{
			new string[] { "EthernetConnection", "ACR.EthernetConnection.dll", "ACR.EthernetConnection", "Ethernet" },
			new string[] { "IC102Connection", "ACR.IC102Connection.dll", "ACR.IC102Connection", "IC-102" },
			new string[] { "LIC102Connection", "ACR.LIC102Connection.dll", "ACR.LIC102Connection", "LIC-102" },
			new string[] { "SerialConnection", "ACR.SerialConnection.dll", "ACR.SerialConnection", "Serial" },
			new string[] { "JR_TRH_NautilusLogger", "ACR.JR_TRH_NautilusLogger.dll", "ACR.JR_TRH_NautilusLogger", "JR/TRH Nautilus" },
			new string[] { "OwlLogger", "ACR.OwlLogger.dll", "ACR.OwlLogger", "OWL" },
			new string[] { "SR_SRPLogger", "ACR.SR_SRPLogger.dll", "ACR.SR_SRPLogger", "SR/SRP" },
			new string[] { "SRPLogger", "ACR.SRPLogger.dll", "ACR.SRPLogger", "SRP" },
			new string[] { "IRLogger", "ACR.IRLogger.dll", "ACR.IRLogger", "IR" },
		};

		// Shipped database file and the SQL text it is made from.
		public static readonly string[] Databases = new string[] { "PRIVONO.config", "TR2UUDB.config", "srp7.config" };

		private static int Main()
		{
			string folder = ProgramFolder();
			WriteRegistry(folder);
			foreach (string database in Databases)
			{
				string path = Path.Combine(folder, database);
				if (!File.Exists(path))
				{
					CreateDatabase(Path.Combine(folder, database + ".sql"), path);
					Console.WriteLine("Created " + path);
				}
			}
			Console.WriteLine("Setup done: " + folder);
			return 0;
		}

		// The folder the program runs from (bin/), also under a test runner that shadow-copies assemblies.
		public static string ProgramFolder()
		{
			return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
		}

		private static void WriteRegistry(string folder)
		{
			string folderPath = folder + "/";
			using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(TrendReaderBaseTree))
			{
				key.SetValue("TRPublicPath", folderPath);
				// The version the About box shows; written once, as the install date.
				if (key.GetValue("VersionDisplayed") == null)
				{
					key.SetValue("VersionDisplayed", AssemblyName.GetAssemblyName(Path.Combine(folder, "ACR.PRIVONO.TrendReader.exe")).Version.ToString());
				}
			}
			// Read by RegistryUtility as month-day-year with dashes; written once, never replaced.
			using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(TrendReaderBaseTree + @"\ProgID"))
			{
				if (key.GetValue("InDate") == null)
				{
					key.SetValue("InDate", DateTime.Today.ToString("M-d-yyyy", CultureInfo.InvariantCulture));
				}
			}
			WritePlugIns(folder);
		}

		public static void WritePlugIns(string folder)
		{
			string folderPath = folder + "/";
			foreach (string[] plugIn in PlugIns)
			{
				string file = Path.Combine(folder, plugIn[1]);
				if (!File.Exists(file))
				{
					continue;
				}
				using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(DriversBaseTree + @"\" + plugIn[0]))
				{
					key.SetValue("Description", plugIn[3]);
					key.SetValue("Type", plugIn[0]);
					key.SetValue("Filename", plugIn[1]);
					key.SetValue("Namespace", plugIn[2]);
					key.SetValue("Path", folderPath);
					key.SetValue("WorkingNames", plugIn[3]);
					key.SetValue("Version", AssemblyName.GetAssemblyName(file).Version.ToString());
				}
			}
		}

		/// <summary>
		/// Makes the database file through the catalog and runs the SQL text in it, one statement at
		/// a time. A statement ends on a line ending in ";"; lines starting with "--" are comments.
		/// </summary>
		public static void CreateDatabase(string sqlPath, string databasePath)
		{
			string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databasePath;
			new ADOX.Catalog().Create(connectionString);
			try
			{
				RunSql(sqlPath, connectionString);
			}
			catch
			{
				// A file left half made would be skipped by the next run.
				File.Delete(databasePath);
				throw;
			}
		}

		private static void RunSql(string sqlPath, string connectionString)
		{
			using (Jet.OleDbConnection connection = new Jet.OleDbConnection(connectionString))
			{
				connection.Open();
				StringBuilder statement = new StringBuilder();
				foreach (string line in File.ReadAllLines(sqlPath))
				{
					if (line.TrimStart().StartsWith("--"))
					{
						continue;
					}
					statement.AppendLine(line);
					if (line.TrimEnd().EndsWith(";"))
					{
						using (Jet.OleDbCommand command = new Jet.OleDbCommand(statement.ToString(), connection))
						{
							command.ExecuteNonQuery();
						}
						statement.Length = 0;
					}
				}
			}
		}
	}
}
