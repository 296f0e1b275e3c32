using System.IO;
using System.Reflection;
using ACR.PRIVONO.UpdateUtility;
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
	}
}
