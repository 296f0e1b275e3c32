/*
 * Tests that walk saved sites through the steps the main program uses. StartSites rebuilds the
 * plug-in list and the driver, site and communication singletons in start-up order, then returns
 * the default connection of the requested class. Most tests first empty the site store with
 * DeleteSavedSites. Sites are added either through Communication, with User supplying the prompted
 * answers, or directly with Site.SiteAdd, and are read back through GetSites. Tests that leave
 * sites behind remove them in finally blocks. Every test ends by asserting that m_Errors,
 * inherited from MainWindowTest, collected nothing.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.Setup;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// Sites, the saved connections, as the main program joins them: the connection plug-ins and
	/// their site defaults are loaded at start (AppMain.PrepSites, PrepCommunications and
	/// PrepDriverDefaults), and the user adds, renames and deletes a site through Communication.
	/// </summary>
	[Collection("TRPublic")]
	public class SitesTests : MainWindowTest
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so the window is shown and activated again
		/// before every test.
		/// </summary>
		public SitesTests()
		{
			// The main window owns the dialogs the tests answer.
			m_Main.Show();
			m_Main.Activate();
			// DoEvents lets the show and activate messages be handled before the test opens its
			// first dialog.
			Application.DoEvents();
		}

		// AppMain.PrepDriverBases, PrepSites, PrepCommunications and PrepDriverDefaults.
		internal static BaseConnection StartSites(string connectionType)
		{
			// Prefs.PlugIns is emptied before SetConnectionDriverList fills it, so entries left by
			// an earlier test in the shared collection do not carry over.
			Setup.WritePlugIns(Setup.ProgramFolder());
			Prefs.PlugIns.Clear();
			TRDriver.TRDriverSingleton = new TRDriver();
			Assert.True(new PlugInUtility().SetConnectionDriverList(true));
			Site.SiteSingleton = new Site();
			Communication.CommsSingleton = new Communication(true);
			// Icons, image indices and site defaults can only be set once SetDefaultConnections
			// has built the connections. Those defaults are keyed by each plug-in's TypeString.
			TRDriver.TRDriverSingleton.SetDefaultConnections();
			foreach (BaseConnection bc in TRDriver.TRDriverSingleton.DefaultConnections)
			{
				bc.SetIconIndices();
				bc.SetImageIndices();
				Site.SiteSingleton.SetExclusiveListDefaults(bc.PlugInInfo.TypeString);
				Site.SiteSingleton.SetScanOptionsSettingDefaults(bc.PlugInInfo.TypeString);
			}
			Site.SiteSingleton.SetAppInfoDefaults();
			// Single fails the setup when no default connection, or more than one, has the
			// requested class name.
			return TRDriver.TRDriverSingleton.DefaultConnections.Cast<BaseConnection>().Single(bc => bc.GetType().Name == connectionType);
		}

		/// <summary>
		/// Each entry is cast to SConnection, so a listed item of any other type throws here.
		/// </summary>
		private static SConnection[] SavedSites()
		{
			return Site.SiteSingleton.GetSites(false).Cast<SConnection>().ToArray();
		}

		// A test starts with no site saved.
		internal static void DeleteSavedSites()
		{
			// SavedSites returns a new array, so deleting a site inside the loop does not change
			// the sequence being walked. Sites are deleted by their user-given name.
			foreach (SConnection old in SavedSites())
			{
				Site.SiteSingleton.SiteDelete(old.NameFromUser);
			}
		}

		[Fact]
		public void AConnectionIsSavedAsASiteWithItsSettingsRenamedAndDeleted()
		{
			BaseConnection ethernet = StartSites("EthernetConnection");
			DeleteSavedSites();
			// The application and device info are set before AddSite. The assertion on
			// site.AppInfo below shows that the application info set here is what gets saved.
			ethernet.XAppInfo = Site.SiteSingleton.AppXmlInfo;
			ethernet.XDeviceInfo = ethernet.GetDeviceInfo();
			TreeNode connNode = new TreeNode(ethernet.ConnectionName);
			// AddSite reads the connection from the node's Tag, which wraps it in a
			// MainConnection.
			connNode.Tag = new MainConnection { XDriver = ethernet };

			// id is passed by reference through AddSite and reused later for DeleteSite.
			string id = "";
			// The site is named in the input box; it is not made a system connection.
			using (User user = new User("North field", "No"))
			{
				Assert.True(Communication.CommsSingleton.AddSite(connNode, ref id));
			}
			// Assert.Single returns the only saved site and fails if the add saved none or more
			// than one.
			SConnection site = Assert.Single(SavedSites());
			Assert.Equal("North field", site.NameFromUser);
			Assert.Equal(ethernet.ConnectionName, site.NameFromDriver);
			Assert.Equal("EthernetConnection", site.DriverType);
			Assert.False(site.IsFlagged);
			Assert.Equal(Site.SiteSingleton.AppXmlInfo, site.AppInfo);
			// A scan of the site reads its saved settings back.
			SConnection scanned = new SConnection { NameFromUser = "North field" };
			Communication.CommsSingleton.SetSiteAppAndDevice(ref scanned);
			Assert.Equal(Site.SiteSingleton.AppXmlInfo, scanned.AppInfo);

			TreeNode siteNode = new TreeNode(site.NameFromUser);
			siteNode.Tag = site;
			using (User user = new User("South field"))
			{
				// The old name is passed in and the new name comes from the prompt. Both the node
				// text and the stored row change, as the two assertions below check.
				Assert.True(Communication.CommsSingleton.RenameSite(ref siteNode, "North field"));
			}
			Assert.Equal("South field", siteNode.Text);
			Assert.Equal("South field", Assert.Single(SavedSites()).NameFromUser);

			// The confirmation is answered OK; the site is then gone from the store.
			using (User user = new User("OK"))
			{
				Assert.True(Communication.CommsSingleton.DeleteSite(siteNode, ref id));
			}
			Assert.Empty(SavedSites());
			// Joining the collected errors into the message shows them all when this assertion
			// fails.
			Assert.True(m_Errors.Count == 0, string.Join("\n", m_Errors.Cast<string>()));
		}
		[Fact]
		public void TheSettingsDialogOfASavedSiteOpensAndASecondSiteOfTheSameNameIsRefused()
		{
			BaseConnection ethernet = StartSites("EthernetConnection");
			DeleteSavedSites();
			string[] info = { Site.SiteSingleton.AppXmlInfo, ethernet.GetDeviceInfo(), ethernet.ConnectionName };
			Assert.True(Site.SiteSingleton.SiteAdd("North field", "EthernetConnection", info));
			// Site names are unique: a second add under the same name is refused even with another
			// driver type. The first row is left as it was, as the next assertion confirms.
			Assert.False(Site.SiteSingleton.SiteAdd("North field", "SerialConnection", info));
			Assert.Equal("EthernetConnection", Assert.Single(SavedSites()).DriverType);

			// AppMain.SettingsAndExplorerTree EditConnSiteSettings
			TreeNode settingsNode = new TreeNode("North field");
			// The node is passed by reference, with the site name and driver type the settings are
			// read from.
			SiteDisplay settings = new SiteDisplay(ref settingsNode, "North field", "EthernetConnection", false);
			try
			{
				settings.Show();
				Application.DoEvents();
				Assert.Equal("Connection Settings North field", settings.Text);
				// Closing the dialog without accepting it leaves Proceed false.
				settings.Close();
				Assert.False(settings.Proceed);
			}
			finally
			{
				// The finally block disposes the dialog and removes the site even when an
				// assertion above fails.
				settings.Dispose();
				Site.SiteSingleton.SiteDelete("North field");
			}
			Assert.True(m_Errors.Count == 0, string.Join("\n", m_Errors.Cast<string>()));
		}
		[Fact]
		public void AfterDoNotShowIsTickedTheNextScanOfTheSiteSkipsTheDriverSelector()
		{
			BaseConnection ethernet = StartSites("EthernetConnection");
			// AppMain.PrepDriverBases and PrepDriverDefaults: a logger of the connection, offered by the selector.
			Assert.True(new PlugInUtility().SetLoggerDriverList(true));
			TRDriver.TRDriverSingleton.SetLoggersHash();
			TRDriver.TRDriverSingleton.SetDefaultLoggers(ethernet);
			foreach (BaseLogger bl in TRDriver.TRDriverSingleton.DefaultLoggers) { bl.SetIconIndices(); bl.SetImageIndices(); }
			// The Nautilus logger is set as the preferred default for Ethernet connections, which
			// is why the selector offers it below.
			Site.SiteSingleton.SetPreferredLoggerDefaults("JR_TRH_NautilusLogger", "EthernetConnection");
			DeleteSavedSites();
			string[] info = { Site.SiteSingleton.AppXmlInfo, ethernet.GetDeviceInfo(), ethernet.ConnectionName };
			Assert.True(Site.SiteSingleton.SiteAdd("North field", "EthernetConnection", info));
			// LocalName ties the connection to the saved site's settings row, which ConfigureInfo
			// reads below.
			ethernet.LocalName = "North field";
			try
			{
				// AppMain.ScanningAndWatchers SelectLoggerDrivers: the user ticks "Do not show this form again" and presses OK.
				using (SiteDriverSelector selector = new SiteDriverSelector { ConnType = "EthernetConnection", SiteName = "North field" })
				{
					selector.Show();
					Application.DoEvents();
					// the preferred logger type is offered
					Assert.Contains("JR_TRH_NautilusLogger", selector.LoggerDriverHolders.Select(h => h.DriverHolder.Name));
					((CheckBox)selector.Controls.Find("checkDoNotShow", true).Single()).Checked = true;
					((Button)selector.Controls.Find("buttonOK", true).Single()).PerformClick();
					// IsAppliedDefaults is checked after OK to confirm the ticked box was taken.
					Assert.True(selector.IsAppliedDefaults);
				}
				// AppMain SiteRefreshSwitch reads the site's settings back; ScanPortForLoggers skips the selector in DefaultMode.
				ethernet.XAppInfo = Assert.Single(SavedSites()).AppInfo;
				// The AppInfo read back is the one the selector saved, so DefaultMode below shows
				// that the tick was stored with the site.
				ethernet.ConfigureInfo(false, false);
				Assert.Equal(SiteScanOptionsKey.DefaultMode, ethernet.XScanOptionsSetting);
			}
			finally
			{
				Site.SiteSingleton.SiteDelete("North field");
			}
			Assert.True(m_Errors.Count == 0, string.Join("\n", m_Errors.Cast<string>()));
		}
		[Fact]
		public void APreferredLoggerMovedDownInTheSiteSettingsStaysPreferred()
		{
			BaseConnection ethernet = StartSites("EthernetConnection");
			// AppMain.PrepDriverBases and PrepDriverDefaults: the loggers of the connection.
			Assert.True(new PlugInUtility().SetLoggerDriverList(true));
			TRDriver.TRDriverSingleton.SetDefaultLoggers(ethernet);
			// SiteSettingsUC opens the preferred loggers row of a connection's settings in SiteInput.
			ACR.PRIVONO.Sites.EntryInfo preferred = new ACR.PRIVONO.Sites.EntryInfo { TagName = "PreferredLoggers", Header = "Preferred loggers", Prompt = "", Control = (int)SiteControl.CheckDriversList,
				Options = "JR_TRH_NautilusLogger, SRPLogger, OwlLogger", Value = "JR_TRH_NautilusLogger, SRPLogger" };
			using (SiteInput input = new SiteInput(new ArrayList { preferred }, ""))
			{
				input.Show();
				Application.DoEvents();
				// The first entry is selected; the down arrow is clicked.
				typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(input.Controls.Find("pictureDown", true).Single(), new object[] { EventArgs.Empty });
				// ProcessInputs writes the control's state back into the entries of EntryList.
				input.ProcessInputs(false);
				// Moving the first of "JR_TRH_NautilusLogger, SRPLogger" down gives "SRPLogger,
				// JR_TRH_NautilusLogger"; both stay ticked.
				Assert.Equal("SRPLogger, JR_TRH_NautilusLogger", ((ACR.PRIVONO.Sites.EntryInfo)Assert.Single(input.EntryList)).Value);
			}
			Assert.True(m_Errors.Count == 0, string.Join("\n", m_Errors.Cast<string>()));
		}
		[Fact]
		public void UnselectedSitesAreListedByNameEvenWithAnEmptyDeviceColumn()
		{
			BaseConnection ethernet = StartSites("EthernetConnection");
			DeleteSavedSites();
			string[] info = { Site.SiteSingleton.AppXmlInfo, ethernet.GetDeviceInfo(), ethernet.ConnectionName };
			try
			{
				Assert.True(Site.SiteSingleton.SiteAdd("South field", "EthernetConnection", info));
				// South field is added first, yet the listing below gives North field first, so
				// sites are listed by name.
				Assert.True(Site.SiteSingleton.SiteAdd("North field", "EthernetConnection", info));
				// a site saved before the device column was filled
				Jet.OleDbConnection connection = new Jet.OleDbConnection();
				Assert.True(Prefs.OpenDbConnection(ref connection));
				// OleDb parameters are positional, so the single value added below binds to the
				// one placeholder.
				Jet.OleDbCommand command = new Jet.OleDbCommand("UPDATE tbl_conn_settings SET INFO_DEVICE = NULL WHERE SITE_NAME = ?", connection);
				command.Parameters.AddWithValue("?", "South field");
				// Exactly one affected row confirms that South field exists before the column is
				// cleared.
				Assert.Equal(1, command.ExecuteNonQuery());
				connection.Close();
				SConnection[] sites = SavedSites();
				Assert.Equal(new[] { "North field", "South field" }, sites.Select(s => s.NameFromUser).ToArray());
				// sites[1] is South field, and its cleared device column reads back as an empty
				// string.
				Assert.Equal("", sites[1].DeviceInfo);
			}
			finally
			{
				DeleteSavedSites();
			}
			Assert.True(m_Errors.Count == 0, string.Join("\n", m_Errors.Cast<string>()));
		}
		[Fact]
		public void EditingTheMissingPreferredLoggersOfASiteLeavesTheDefaultsAlone()
		{
			BaseConnection ethernet = StartSites("EthernetConnection");
			DeleteSavedSites();
			// This application info has a network list but no PreferredLoggers element.
			string app = "<AppInfo Header=\"Application\" Prompt=\"\" Control=\"4\">"
				+ "<NetworkListJR Header=\"JR network\" Prompt=\"\" Control=\"7\" Options=\"100\">North</NetworkListJR></AppInfo>";
			string[] info = { app, ethernet.GetDeviceInfo(), ethernet.ConnectionName };
			// The Ethernet defaults are captured before the edit so the assertion below can show
			// that they did not change.
			string defaults = ((string[])Site.SiteSingleton.InfoDefaultAppAndDeviceList("EthernetConnection")[0])[0];
			try
			{
				Assert.True(Site.SiteSingleton.SiteAdd("North field", "EthernetConnection", info));
				// SiteDriverSelector.SetAsPreferredDefaults
				Site.SiteSingleton.SetPreferredLoggersEdit("SRPLogger", app, "EthernetConnection", "North field");
				Assert.Equal(defaults, ((string[])Site.SiteSingleton.InfoDefaultAppAndDeviceList("EthernetConnection")[0])[0]);
				string saved = Assert.Single(SavedSites()).AppInfo;
				// The edit adds a PreferredLoggers element holding SRPLogger to the site's saved
				// info, ahead of the existing NetworkListJR element.
				Assert.Contains(">SRPLogger</PreferredLoggers><NetworkListJR", saved);
			}
			finally
			{
				DeleteSavedSites();
			}
			Assert.True(m_Errors.Count == 0, string.Join("\n", m_Errors.Cast<string>()));
		}
		[Fact]
		public void OnlyNamedNonEmptyNetworkListsAreReadFromASitesSettings()
		{
			// Only a fresh Site is needed, because GetNetworkLists works on the string it is
			// given.
			Site.SiteSingleton = new Site();
			string app = "<AppInfo Header=\"Application\" Prompt=\"\" Control=\"4\">"
				+ "<NetworkListJR Header=\"JR network\" Prompt=\"\" Control=\"7\" Options=\"100\">North|South</NetworkListJR>"
				+ "<NetworkListOwl Header=\"Owl network\" Prompt=\"\" Control=\"7\" Options=\"100\"></NetworkListOwl>"
				+ "<NetworkList Header=\"network\" Prompt=\"\" Control=\"7\" Options=\"100\">East</NetworkList>"
				+ "<PreferredLoggers Header=\"Preferred loggers\" Prompt=\"\" Control=\"8\" Options=\"\">NetworkListJR</PreferredLoggers>"
				+ "</AppInfo>";
			string[] network = Assert.IsType<string[]>(Assert.Single(Site.SiteSingleton.GetNetworkLists(app)));
			// Only NetworkListJR qualifies. NetworkListOwl is empty, the bare NetworkList has no
			// suffix, and PreferredLoggers is not a network list even though its text is
			// "NetworkListJR". The result pairs the suffix "JR" with the text.
			Assert.Equal(new[] { "JR", "North|South" }, network);
			Assert.True(m_Errors.Count == 0, string.Join("\n", m_Errors.Cast<string>()));
		}
	}
}
