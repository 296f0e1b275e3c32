using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ACR.PRIVONO.Setup;
using ACR.PRIVONO.UpdateUtility;
using Microsoft.Win32;
using Xunit;

namespace PRIVONO.Tests
{
	// The Updater's own rules, reached through its private members as its Load handler reaches them.
	public class UpdaterTests
	{
		private static object Call(Updater updater, string method, params object[] args)
		{
			MethodInfo mi = typeof(Updater).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
			mi.Invoke(updater, args);
			return args;
		}

		[Fact]
		public void LogNameRollsOverToTheNextFileOnlyWhenTheCurrentOneIsFull()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			using (Updater updater = new Updater())
			{
				typeof(Updater).GetProperty("MessageLogPath", BindingFlags.Instance | BindingFlags.NonPublic)
					.SetValue(updater, dir + @"\");

				object[] args = (object[])Call(updater, "GetLogName", "", false);
				Assert.Equal(dir + @"\L0000000.log", args[0]);
				Assert.True((bool)args[1]);

				File.WriteAllText(Path.Combine(dir, "L0000000.log"), new string('x', 10));
				args = (object[])Call(updater, "GetLogName", "", false);
				Assert.Equal(dir + @"\L0000000.log", args[0]);
				Assert.False((bool)args[1]);

				File.WriteAllText(Path.Combine(dir, "L0000000.log"), new string('x', 1000001));
				args = (object[])Call(updater, "GetLogName", "", false);
				Assert.Equal(dir + @"\L0000001.log", args[0]);
				Assert.True((bool)args[1]);
			}
			Directory.Delete(dir, true);
		}

		private static object Count(string database, string sql)
		{
			using (OleDbConnection connection = new OleDbConnection("Data Source=" + database))
			{
				connection.Open();
				return new OleDbCommand(sql, connection).ExecuteScalar();
			}
		}

		// The setup SQL makes the target and the update file; the Updater, pointed at the target
		// through its registry key, applies revision 1 once and records it for the update file.
		[Fact]
		public void RevisionIsAppliedOnceAndRecordedThenNotAppliedAgain()
		{
			string bin = Path.GetDirectoryName(typeof(Updater).Assembly.Location);
			string sqlFolder = AppDomain.CurrentDomain.BaseDirectory;
			// The Updater opens the update file by name beside itself (a shadow copy under the test
			// runner), as the setup step leaves it.
			if (!File.Exists(Path.Combine(bin, "TR2UUDB.config")))
			{
				Setup.CreateDatabase(Path.Combine(sqlFolder, "TR2UUDB.config.sql"), Path.Combine(bin, "TR2UUDB.config"));
			}
			string targetDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			string listDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(targetDir);
			Directory.CreateDirectory(listDir);
			string target = Path.Combine(targetDir, "PRIVONO.config");
			Setup.CreateDatabase(Path.Combine(sqlFolder, "PRIVONO.config.sql"), target);
			Setup.CreateDatabase(Path.Combine(sqlFolder, "TR2UUDB.config.sql"), Path.Combine(listDir, "TR2UUDB.config"));
			string tree = @"Software\ACR Systems\TrendReaderTest" + Path.GetFileNameWithoutExtension(targetDir);
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(tree))
			{
				key.SetValue("TRPublicPath", targetDir);
			}
			try
			{
				using (Updater updater = new Updater())
				{
					typeof(Updater).GetProperty("TrendReaderBaseTree", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(updater, tree);
					typeof(Updater).GetProperty("MessageLogPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(updater, targetDir + @"\");
					for (int run = 0; run < 2; run++)
					{
						Call(updater, "UpdateContinue", false, listDir + @"\");
						Assert.Equal(0, Convert.ToInt32(Count(target, "SELECT COUNT(UNI_FACTORY) FROM tbl_uni")));
						Assert.Equal(1, Convert.ToInt32(Count(target, "SELECT COUNT(*) FROM tbl_sun WHERE SUN_DESCRIPTION='Rankine'")));
						Assert.Equal(1, Convert.ToInt32(Count(target, "SELECT MAX(fldRevision) FROM tbl_revisions WHERE fldFile='TR2UUDB.config'")));
						Assert.Equal(2, Convert.ToInt32(Count(target, "SELECT COUNT(*) FROM tbl_revisions")));
					}
				}
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(tree);
				// Shown, the Updater ran its Load, which ends in Application.Exit: the quit message
				// it left on this thread is taken here, so that it does not end a later test's dialog.
				Application.DoEvents();
			}
		}

		// On the first run (no tbl_revisions in the target) passes 0 and 1 run; a revision 1 row that
		// shifts a value runs in pass 1 only.
		[Fact]
		public void ARowRunsOnceWhenSeveralRevisionPassesRun()
		{
			string bin = Path.GetDirectoryName(typeof(Updater).Assembly.Location);
			string sqlFolder = AppDomain.CurrentDomain.BaseDirectory;
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			string name = "TR2UU" + Path.GetFileNameWithoutExtension(dir) + ".config";
			string sql = Path.Combine(dir, "updates.sql");
			File.WriteAllText(sql, File.ReadAllText(Path.Combine(sqlFolder, "TR2UUDB.config.sql"))
				+ "INSERT INTO tbl_Updates (fldCount, fldRevision, fldDescription, fldNumber, fldConditional, fldSQL, fldTable, fldColumn) VALUES (3, 1, 'Shift Rankine', 9, NULL, 'UPDATE tbl_sun SET SUN_OFFSET = SUN_OFFSET + 1 WHERE SUN_DESCRIPTION=''Rankine''', 'tbl_sun', NULL);\n");
			// The Updater lists the update files in a folder and opens each by name beside itself.
			Setup.CreateDatabase(sql, Path.Combine(bin, name));
			string listDir = Directory.CreateDirectory(Path.Combine(dir, "list")).FullName;
			File.WriteAllText(Path.Combine(listDir, name), "");
			string target = Path.Combine(dir, "PRIVONO.config");
			Setup.CreateDatabase(Path.Combine(sqlFolder, "PRIVONO.config.sql"), target);
			string tree = @"Software\ACR Systems\TrendReaderTest" + Path.GetFileNameWithoutExtension(dir);
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(tree))
			{
				key.SetValue("TRPublicPath", dir);
			}
			try
			{
				using (Updater updater = new Updater())
				{
					typeof(Updater).GetProperty("TrendReaderBaseTree", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(updater, tree);
					typeof(Updater).GetProperty("MessageLogPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(updater, dir + @"\");
					// Already shown, so that its Load (a run of its own over bin) does not start.
					typeof(Updater).GetProperty("IsShown", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(updater, true);
					Call(updater, "UpdateContinue", false, listDir + @"\");
					Assert.Equal(492.67, Convert.ToDouble(Count(target, "SELECT SUN_OFFSET FROM tbl_sun WHERE SUN_DESCRIPTION='Rankine'")), 6);
					Assert.Equal(1, Convert.ToInt32(Count(target, "SELECT MAX(fldRevision) FROM tbl_revisions")));
				}
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(tree);
				File.Delete(Path.Combine(bin, name));
			}
		}
	}
}
