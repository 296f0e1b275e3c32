using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.Setup;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TrendReader;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// The main program as Main starts it: the startup component check, then the main window,
	/// whose Load passes the trial check and loads the preferences and the driver plug-ins.
	/// </summary>
	[Collection("TRPublic")]
	public class TrendReaderTests
	{
		[Fact]
		public void TheMainWindowOpensBehindTheTrialCheckWithItsPreferencesAndDrivers()
		{
			Setup.WritePlugIns(Setup.ProgramFolder());
			double now = 0, expiry = 0;
			Assert.True(!RegistryUtility.GetIsDemo(true) || RegistryUtility.GetTrialDaysLeft(true, ref now, ref expiry) > 0, "the trial has expired");

			Preferences oldPrefs = Preferences.PrefsSingleton;
			MethodInfo launchCheck = typeof(AppMain).GetMethod("StartupLaunchCheck", BindingFlags.NonPublic | BindingFlags.Static);
			Assert.True((bool)launchCheck.Invoke(null, null));
			AppMain main = new AppMain();
			try
			{
				main.Show();
				Application.DoEvents();

				Assert.True(main.Visible);
				Assert.NotSame(oldPrefs, Preferences.PrefsSingleton);
				Assert.Same(main, Preferences.PrefsSingleton.FormMain);
				Assert.True(Preferences.IsPreferencesLoaded);
				PlugIn[] plugIns = Preferences.PrefsSingleton.PlugIns.Cast<PlugIn>().ToArray();
				Assert.Contains(plugIns, p => p.PlugInType == PlugInKey.Connection);
				Assert.Contains(plugIns, p => p.PlugInType == PlugInKey.Logger);
				Assert.NotEmpty(TRDriver.TRDriverSingleton.LoggerDriversHash);
			}
			finally
			{
				main.Close();
				main.Dispose();
				Splash.CloseSplashScreen();
				Preferences.PrefsSingleton = oldPrefs;
			}
		}
	}
}
