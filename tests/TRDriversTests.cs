/*
 * Tests that build the driver singleton from plug-in records pointing at base classes in the
 * TRDrivers assembly and check what loading gives: default connections and loggers, icon and image
 * indices, the logger hash, reports for types that cannot be loaded, site settings read from the
 * database, the logger tool bar, realtime frame parsing and channel alarms. LoadDrivers keeps the
 * start-up order: replace the plug-in list, make a new singleton, build default connections, then
 * each connection's icons and default loggers, and finally the logger hash. Execute runs one
 * parameterized statement against the program database and requires exactly one affected row.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// The drivers as the main program loads them at start (AppMain.PrepDriverDefaults). The plug-in
	/// DLLs are not built here, so the registered plug-ins name the base classes in the TRDrivers
	/// assembly itself, the way PlugInUtility records a Drivers registry entry.
	/// </summary>
	[Collection("TRPublic")]
	public class TRDriversTests
	{
		/// <summary>
		/// Shortcut to the shared preferences singleton, whose plug-in list, image lists and error
		/// event all tests use.
		/// </summary>
		private static Preferences Prefs
		{
			get { return Preferences.PrefsSingleton; }
		}

		/// <summary>
		/// The record's Path is the assembly's folder with a trailing separator and Filename is its
		/// file name. TypeString names the class in that assembly, and workingNames becomes the
		/// logger hash value.
		/// </summary>
		internal static PlugIn DriverPlugIn(PlugInKey type, string typeString, string workingNames)
		{
			string file = typeof(TRDriver).Assembly.Location;
			PlugIn plugIn = new PlugIn(type);
			plugIn.Path = Path.GetDirectoryName(file) + Path.DirectorySeparatorChar;
			plugIn.Filename = Path.GetFileName(file);
			plugIn.Namespace = "ACR.PRIVONO.TRDrivers";
			plugIn.TypeString = typeString;
			plugIn.WorkingNames = workingNames;
			return plugIn;
		}

		private static TRDriver LoadDrivers(params PlugIn[] plugIns)
		{
			// The plug-in list is replaced, not added to, so only the given plug-ins are loaded.
			Prefs.PlugIns.Clear();
			foreach (PlugIn plugIn in plugIns)
			{
				Prefs.PlugIns.Add(plugIn);
			}
			TRDriver.TRDriverSingleton = new TRDriver();
			TRDriver drivers = TRDriver.TRDriverSingleton;
			drivers.SetDefaultConnections();
			foreach (BaseConnection bc in drivers.DefaultConnections)
			{
				bc.SetIconIndices();
				bc.SetImageIndices();
				// Default loggers are set per connection, and the inner loop gives icons to the
				// loggers just made for it.
				drivers.SetDefaultLoggers(bc);
				foreach (BaseLogger bl in drivers.DefaultLoggers)
				{
					bl.SetIconIndices();
					bl.SetImageIndices();
				}
			}
			// The logger hash is built last, once every default logger exists.
			drivers.SetLoggersHash();
			return drivers;
		}

		private static void Execute(string sql, params string[] values)
		{
			OleDbConnection connection = new OleDbConnection();
			Assert.True(Prefs.OpenDbConnection(ref connection));
			try
			{
				OleDbCommand command = new OleDbCommand(sql, connection);
				// OleDb binds parameters by position, so the values must come in the order of the
				// question marks in sql.
				foreach (string value in values)
				{
					command.Parameters.AddWithValue("?", value);
				}
				Assert.Equal(1, command.ExecuteNonQuery());
			}
			finally
			{
				// The connection is closed even when the row-count assertion fails.
				connection.Close();
			}
		}

		[Fact]
		public void TheProgramLoadsTheRegisteredDriversWithTheirIcons()
		{
			PlugIn connection = DriverPlugIn(PlugInKey.ConnectionDriver, "BaseConnection", "");
			PlugIn logger = DriverPlugIn(PlugInKey.LoggerDriver, "BaseLogger", "Base logger");
			// The image lists are shared and already hold images, so counts are taken before
			// loading and the assertions below compare against them.
			int small = Prefs.ImageListIcons.Images.Count;
			int large = Prefs.ImageListIconsLarge.Images.Count;
			int logos = Prefs.ImageListDriverLogos.Images.Count;

			TRDriver drivers = LoadDrivers(connection, logger);

			BaseConnection bc = Assert.Single(drivers.DefaultConnections.Cast<BaseConnection>());
			Assert.Same(connection, bc.PlugInInfo);
			BaseLogger bl = Assert.Single(drivers.DefaultLoggers.Cast<BaseLogger>());
			Assert.Same(logger, bl.PlugInInfo);
			Assert.Same(bc, bl.BConnection);
			// The lookup is made with the lower-case type name.
			Assert.True(Prefs.GetIsDriverInDefaultsList("baselogger"));
			Assert.Equal("Base logger", drivers.LoggerDriversHash["BaseLogger"]);
			// Only logger plug-ins go into the logger hash.
			Assert.False(drivers.LoggerDriversHash.ContainsKey("BaseConnection"));

			// A connection has a connection and a device icon of each kind, a logger one; small
			// icons go to the small list and large ones to the large list.
			Assert.Equal(small + 9, Prefs.ImageListIcons.Images.Count);
			Assert.Equal(large + 9, Prefs.ImageListIconsLarge.Images.Count);
			Assert.Equal(large + 6, bl.GetIconIndex(BaseLoggerIconIndexKey.LargeIcon));
			// For a loaded type the lookup gives the connection's Setting icon index.
			Assert.Equal(bc.GetIconIndex(BaseConnectionIconIndexKey.Setting), drivers.GetDefaultConnectionsIconIndex(BaseConnectionIconIndexKey.PageIdle, 15, "BaseConnection"));
			// For a type with no default connection the lookup falls back to the 15 passed in.
			Assert.Equal(15, drivers.GetDefaultConnectionsIconIndex(BaseConnectionIconIndexKey.PageIdle, 15, "SerialConnection"));
			Assert.Equal(logos + 2, bl.GetImageIndex(BaseLoggerImageIndexKey.BottomLogo));

			// A connection found by a scan, and a logger on it, are made from the same plug-ins.
			BaseConnectionIDInfo port = new BaseConnectionIDInfo();
			// CreateBaseConnection makes a new instance from the plug-in, leaving the default
			// connection alone.
			BaseConnection found = drivers.CreateBaseConnection(connection, port);
			Assert.NotSame(bc, found);
			Assert.Same(connection, found.PlugInInfo);
			Assert.Same(found, drivers.CreateBaseLogger(found, logger).BConnection);
			// Creating connections and loggers does not add to the default list, which still holds
			// one connection.
			Assert.Single(drivers.DefaultConnections);
		}

		[Fact]
		public void ADriverThatCannotBeLoadedIsReportedAndTheOthersStillLoad()
		{
			// No class by this name exists in the assembly, so this plug-in cannot be loaded.
			PlugIn missing = DriverPlugIn(PlugInKey.ConnectionDriver, "NoSuchConnection", "");
			PlugIn connection = DriverPlugIn(PlugInKey.ConnectionDriver, "BaseConnection", "");
			ArrayList errors = new ArrayList();
			EventHandler handler = (sender, e) => errors.Add(((MessageLogErrorArgs)e).ErrorMessageHeader);
			Prefs.OutputErrorMsg += handler;
			try
			{
				TRDriver drivers = LoadDrivers(missing, connection);

				Assert.Same(connection, Assert.Single(drivers.DefaultConnections.Cast<BaseConnection>()).PlugInInfo);
				Assert.False(missing.IsDriverInDefaultsList);
				// Both records point at the same assembly file, so this header matches the failed
				// load of NoSuchConnection.
				Assert.Contains("CreateAndAddDefaultConnection (" + connection.Filename + ")", errors.Cast<string>());
				// An unknown logger type gives null instead of a logger.
				Assert.Null(drivers.CreateBaseLogger(drivers.DefaultConnections[0], DriverPlugIn(PlugInKey.LoggerDriver, "NoSuchLogger", "")));
				// Two reports are expected: one for the failed connection and one for the failed
				// logger.
				Assert.Equal(2, errors.Count);
			}
			finally
			{
				Prefs.OutputErrorMsg -= handler;
			}
		}

		[Fact]
		public void AConnectionTakesItsSiteSettingsFromTheConfigurationAndKeepsTheDefaultsForANewSite()
		{
			TRDriver drivers = LoadDrivers(DriverPlugIn(PlugInKey.ConnectionDriver, "BaseConnection", ""), DriverPlugIn(PlugInKey.LoggerDriver, "BaseLogger", ""));
			// Builds application info in which only the autoscan value varies.
			Func<string, string> app = autoscan => "<AppInfo Header=\"Application\" Prompt=\"\" Control=\"4\">"
				+ "<AutoscanSetting Header=\"Autoscan\" Prompt=\"\" Control=\"3\" Options=\"Off|Dawn|Dusk|Dawn and dusk\">" + autoscan + "</AutoscanSetting>"
				+ "<ExclusiveList Header=\"Exclusive list\" Prompt=\"\" Control=\"3\" Options=\"No|Yes\">1</ExclusiveList>"
				+ "<ScanOptionsSetting Header=\"Scan options\" Prompt=\"\" Control=\"3\" Options=\"All|Own|None\">2</ScanOptionsSetting>"
				+ "<NetworkListBaseLogger Header=\"BaseLogger network\" Prompt=\"\" Control=\"7\" Options=\"\">North|South</NetworkListBaseLogger>"
				+ "<PreferredLoggers Header=\"Preferred loggers\" Prompt=\"\" Control=\"8\" Options=\"\">BaseLogger, GoneLogger</PreferredLoggers>"
				+ "</AppInfo>";
			// Inserts the defaults row for BaseConnection, which the connection falls back to
			// while it has no site row of its own.
			Execute("INSERT INTO tbl_conn_defaults (CONN_TYPE, INFO_APP, INFO_DEVICE) VALUES (?, ?, ?)", "BaseConnection", app("2"),
				"<DeviceInfo><Port Header=\"Port\" Prompt=\"\" Control=\"4\"><Baud Header=\"Baud\" Prompt=\"\" Control=\"3\" Options=\"9600|19200\">1</Baud></Port></DeviceInfo>");
			BaseConnection bc = drivers.DefaultConnections[0];
			bc.SetConnection(new BaseConnectionIDInfo());
			bc.ConnectionName = "COM7";
			bc.LocalName = "Pump house";

			// Each option index picks from its Options list: autoscan 2 is Dusk, exclusive 1 is
			// Yes and scan options 2 is the third value.
			bc.ConfigureInfo(false, true);

			Assert.Equal(AutoscanKey.Dusk, bc.XAutoscanSetting);
			Assert.True(bc.XIsExclusiveList);
			Assert.Equal(SiteScanOptionsKey.NoConnDevices, bc.XScanOptionsSetting);
			// The text after the NetworkList prefix becomes the driver type of each networked
			// logger, and each name separated by a bar becomes one logger.
			Assert.Equal(new[] { "North", "South" }, bc.XNetworkedList.Cast<SLogger>().Select(l => l.NameFromDriver));
			Assert.All(bc.XNetworkedList.Cast<SLogger>(), l => Assert.Equal("BaseLogger", l.DriverType));
			// GoneLogger, which no loaded plug-in names, is dropped from the preferred list.
			Assert.Equal(new object[] { "BaseLogger" }, bc.XPreferredList.ToArray());
			Assert.Contains(">1</Baud>", bc.XDeviceInfo);

			// The site now has its own settings row, and what is stored there wins.
			Execute("UPDATE tbl_conn_settings SET INFO_APP = ? WHERE SITE_NAME = ?", app("1"), "Pump house");
			bc.ConfigureInfo(false, true);
			// Autoscan index 1 from the site's own row gives Dawn, taking priority over the
			// defaults row's Dusk.
			Assert.Equal(AutoscanKey.Dawn, bc.XAutoscanSetting);
		}

		[Fact]
		public void TheLoggerToolBarFollowsTheRealtimeStateAndItsButtonsRaiseTheLoggersEvents()
		{
			PlugIn connection = DriverPlugIn(PlugInKey.ConnectionDriver, "BaseConnection", "");
			PlugIn logger = DriverPlugIn(PlugInKey.LoggerDriver, "BaseLogger", "");
			TRDriver drivers = LoadDrivers(connection, logger);
			BaseConnection bc = drivers.CreateBaseConnection(connection, new BaseConnectionIDInfo());
			bc.SetConnection(new BaseConnectionIDInfo());
			bc.ConnectionName = "COM7";
			BaseLogger bl = drivers.CreateBaseLogger(bc, logger);
			bl.LoggerName = "North";
			bl.SetNewLoggerDisplay(true);
			ToolStrip bar = bl.LoggerDisplay.ToolBarControl.Controls.OfType<ToolStrip>().Single();
			// Lists the text of each tool bar item that is available and is not a separator.
			Func<string[]> shown = () => bar.Items.Cast<ToolStripItem>().Where(i => i.Available && !(i is ToolStripSeparator)).Select(i => i.Text).ToArray();

			// Before any realtime state is set, neither realtime button is shown.
			Assert.Equal(new[] { "&Contact", "&Backup", "Logger Set&up", "Clear &Data", "Close &Logger", "Logger &Help" }, shown());
			// Enabled shows the stop button and Disabled the start button; the two are never shown
			// together.
			bl.LoggerDisplay.UpdateDisplayControls(BaseLoggerRealtimeKey.Enabled);
			Assert.Contains("St&op Realtime", shown());
			Assert.DoesNotContain("St&art Realtime", shown());
			bl.LoggerDisplay.UpdateDisplayControls(BaseLoggerRealtimeKey.Disabled);
			Assert.Contains("St&art Realtime", shown());
			Assert.DoesNotContain("St&op Realtime", shown());

			ArrayList events = new ArrayList();
			bl.ClickEvent += (sender, e) => events.Add("Click");
			bl.ContactEvent += (sender, e) => events.Add(e.ConnectionName + ": " + e.LoggerName);
			bar.Items.Cast<ToolStripItem>().First(i => i.Text == "&Contact").PerformClick();
			// One click on Contact raises ClickEvent first and then ContactEvent, which carries
			// the connection and logger names.
			Assert.Equal(new object[] { "Click", "COM7: North" }, events.ToArray());
		}

		[Fact]
		public void AStatusFromTheLoggerFillsItsRealtimeFrameWhileRealtimePauses()
		{
			BaseLogger logger = new BaseLogger(new BaseConnection());
			logger.RealtimeCapabilityStatus = BaseLoggerRealtimeKey.Enabled;

			// An empty status gives NoLengthResult, and a non-numeric serial number gives
			// UnparsedResult.
			Assert.Equal(BaseContactResultKey.NoLengthResult, logger.InitializeFrameLogger(BaseLoggerFileFrameKey.NewLogger, ParseOptionsKey.XML, "", true));
			Assert.Equal(BaseContactResultKey.UnparsedResult, logger.InitializeFrameLogger(BaseLoggerFileFrameKey.NewLogger, ParseOptionsKey.XML, "<Logger><SN>twelve</SN></Logger>", true));
			// The failed parse has already turned realtime from Enabled to On.
			Assert.Equal(BaseLoggerRealtimeKey.On, logger.RealtimeCapabilityStatus);

			string status = "<Logger><SN>1234</SN><Name>North</Name><SampleRate>60</SampleRate></Logger>";
			// A complete status is parsed into the realtime frame, and realtime stays On.
			Assert.Equal(BaseContactResultKey.ContactSuccess, logger.InitializeFrameLogger(BaseLoggerFileFrameKey.NewLogger, ParseOptionsKey.XML, status, true));
			Assert.Equal(1234, logger.RealtimeFrameLogger.SerialNumber);
			Assert.Equal("North", logger.RealtimeFrameLogger.LoggerName);
			Assert.Equal(BaseLoggerRealtimeKey.On, logger.RealtimeCapabilityStatus);
		}

		[Fact]
		public void OnlyActiveChannelsBeyondAnEnabledLimitAreInAlarm()
		{
			BaseLogger logger = new BaseLogger(new BaseConnection());
			// Traced per channel with high 30 and low 10: 35 is high, 5 is low, and 30 is normal
			// because it is not beyond the limit. 35 on the inactive channel 3 is normal, and 5 on
			// channel 4, whose low alarm is off, is normal.
			double[] values = { 35, 5, 30, 35, 5 };
			for (int i = 0; i < values.Length; i++)
			{
				BaseChannel channel = logger.Channels[logger.AddNewChannel()];
				channel.IsActive = i != 3;
				channel.EngValue = values[i];
				channel.ChannelAlarm = new BaseChannelAlarm(channel);
				channel.ChannelAlarm.IsHighAlarmEnabled = true;
				channel.ChannelAlarm.HighAlarmEng = 30;
				channel.ChannelAlarm.IsLowAlarmEnabled = i != 4;
				channel.ChannelAlarm.LowAlarmEng = 10;
			}
			SRealtimeLogger info = new SRealtimeLogger();
			// The array is sized to match the channels so the call can write one condition per
			// channel into it.
			info.Channels = new SRealtimeChannel[values.Length];

			logger.SetRealtimeAlarmConditions(ref info);

			Assert.Equal(new[] { AlarmConditionKey.HighAlarmCondition, AlarmConditionKey.LowAlarmCondition, AlarmConditionKey.NormalCondition,
				AlarmConditionKey.NormalCondition, AlarmConditionKey.NormalCondition }, info.Channels.Select(c => c.AlarmCondition).ToArray());
		}
	}
}
