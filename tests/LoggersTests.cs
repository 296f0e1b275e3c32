using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ACR.PRIVONO.Setup;
using C1.Win.C1FlexGrid;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// A test of logger plug-ins: the messages and errors the program reports are kept.
	/// </summary>
	public abstract class LoggerPlugInTest
	{
		protected static Preferences Prefs
		{
			get { return Preferences.PrefsSingleton; }
		}

		protected readonly List<string> m_Messages = new List<string>();

		private void OnError(object sender, EventArgs e)
		{
			m_Messages.Add(((MessageLogErrorArgs)e).ErrorException.ToString());
		}

		private void OnMessage(object sender, EventArgs e)
		{
			MessageLogArgs args = e as MessageLogArgs;
			m_Messages.Add(args == null ? e.GetType().Name : args.MessageHeader + ": " + args.Message);
		}

		// Keeps the messages and errors the program reports.
		protected void KeepMessages()
		{
			Prefs.OutputErrorMsg += OnError;
			Prefs.OutputMsg += OnMessage;
		}

		// Stops keeping the messages and drops the plug-ins the test registered.
		protected void StopKeepingMessages()
		{
			Prefs.OutputErrorMsg -= OnError;
			Prefs.OutputMsg -= OnMessage;
			Prefs.PlugIns.Clear();
		}

		// The Drivers entries as setup writes them, read back by PlugInUtility: the loggers of these
		// types, in ordinal order of their type names.
		protected static List<PlugIn> RegisteredLoggers(params string[] loggerTypes)
		{
			Setup.WritePlugIns(Setup.ProgramFolder());
			Prefs.PlugIns.Clear();
			Assert.True(new PlugInUtility().SetLoggerDriverList(true));
			List<PlugIn> loggers = Prefs.PlugIns.Cast<PlugIn>().Where(p => loggerTypes.Contains(p.TypeString)).OrderBy(p => p.TypeString, StringComparer.Ordinal).ToList();
			Assert.Equal(loggerTypes, loggers.Select(p => p.TypeString));
			return loggers;
		}

		// The BaseConnection of the TRDrivers assembly, as a connection plug-in.
		protected static PlugIn BaseConnectionPlugIn()
		{
			return TRDriversTests.DriverPlugIn(PlugInKey.ConnectionDriver, "BaseConnection", "");
		}

		// Prefs.PlugIns as TRDriver reads them at start: the BaseConnection plug-in and the
		// registered loggers of these types.
		protected static void RegisterLoggersOnABaseConnection(params string[] loggerTypes)
		{
			List<PlugIn> loggers = RegisteredLoggers(loggerTypes);
			PlugIn connection = BaseConnectionPlugIn();
			Prefs.PlugIns.Clear();
			Prefs.PlugIns.Add(connection);
			foreach (PlugIn logger in loggers)
			{
				Prefs.PlugIns.Add(logger);
			}
		}

		/// <summary>
		/// Stands in for a cable to a logger device stand-in: echoes the command (IC-101) ahead of
		/// the device's answer.
		/// </summary>
		private class DeviceCable : BaseConnection
		{
			private readonly LoggerDevice.Device m_Device;

			public DeviceCable(string family, int serial)
			{
				m_Device = LoggerDevice.Program.Create(family, serial);
			}

			public override bool Contact(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen)
			{
				byte[] answer = m_Device.Answer(sendstr.Take(sendlen).Select(c => (byte)c).ToArray());
				if (answer == null)
				{
					return false;
				}
				Array.Copy(sendstr, recvstr, sendlen);
				Array.Copy(answer.Select(b => (char)b).ToArray(), 0, recvstr, sendlen, answer.Length);
				recvlen = sendlen + answer.Length;
				return true;
			}
		}

		// The logger of this plug-in on a cable to the device of this family and serial number, its
		// status read as a new logger's.
		protected BaseLogger LoggerOnTheDevice(string family, int serial, PlugIn logger)
		{
			DeviceCable device = new DeviceCable(family, serial);
			device.PlugInInfo = new PlugIn(PlugInKey.ConnectionDriver);
			TRDriver.TRDriverSingleton = new TRDriver();
			BaseLogger bl = TRDriver.TRDriverSingleton.CreateBaseLogger(device, logger);
			bl.ConnInfo = "<ConnectionInfo></ConnectionInfo>";
			bl.SetLoggerInfo("<LoggerInfo></LoggerInfo>");
			string xml = "";
			Assert.True(BaseContactResultKey.Success == bl.GetStatusXML(ref xml), string.Join("\n", m_Messages));
			bl.SetNewLoggerDisplay(true);
			return bl;
		}

		// The logger's setup panel, shown on the form.
		protected static Panel ShowSetup(BaseLogger bl, Form form)
		{
			Panel setup = new Panel();
			form.Controls.Add(setup);
			form.Show();
			Assert.True(bl.ShowSetupGUI(setup, bl.SetupGUICoordinate));
			return setup;
		}
	}

	/// <summary>
	/// The logger plug-ins as the program loads them at start: the setup step writes their Drivers
	/// entries, PlugInUtility reads them (AppMain) and TRDriver makes each logger on a connection
	/// (AppMain.PrepDriverDefaults).
	/// </summary>
	[Collection("TRPublic")]
	public class LoggersTests : LoggerPlugInTest
	{
		private static readonly string[] LoggerTypes = { "JR_TRH_NautilusLogger", "OwlLogger" };

		[Fact]
		public void TheProgramLoadsEachLoggerPlugInFromItsDriversEntry()
		{
			RegisterLoggersOnABaseConnection(LoggerTypes);

			KeepMessages();
			try
			{
				TRDriver.TRDriverSingleton = new TRDriver();
				TRDriver drivers = TRDriver.TRDriverSingleton;
				drivers.SetDefaultConnections();
				BaseConnection bc = Assert.Single(drivers.DefaultConnections.Cast<BaseConnection>());
				bc.SetIconIndices();
				bc.SetImageIndices();
				drivers.SetDefaultLoggers(bc);
				Assert.Equal(2, drivers.DefaultLoggers.Count);
				foreach (BaseLogger bl in drivers.DefaultLoggers)
				{
					Assert.Same(bc, bl.BConnection);
					Assert.Equal(bl.PlugInInfo.Namespace + "." + bl.PlugInInfo.TypeString, bl.GetType().FullName);
					// Each kind of device the driver knows gets its icons (blank placeholders).
					int large = Prefs.ImageListIconsLarge.Images.Count;
					bl.SetIconIndices();
					bl.SetImageIndices();
					Assert.InRange(bl.GetIconIndex(BaseLoggerIconIndexKey.LargeIcon), large, Prefs.ImageListIconsLarge.Images.Count - 1);
					// A scan offers realtime for the loggers whose driver reads live values (not the OWL).
					Assert.Equal(bl.PlugInInfo.TypeString != "OwlLogger", bl.IsRealtimeCapable);
				}
				Assert.Empty(m_Messages);
			}
			finally
			{
				StopKeepingMessages();
			}
		}

		/// <summary>
		/// Stands in for an OWL logger on a Lite-Link cable: echoes the command and answers the
		/// status command 'S' with the 105-byte status frame and the block command 'A' n with the
		/// 258-byte block n (its number less one, then one reading a byte after the mode byte 255),
		/// each summing to 0xFF; the setup frame 'X' gets its echo alone.
		/// </summary>
		private class OwlDevice : BaseConnection
		{
			public readonly char[] Status = new char[105];

			public override bool Contact(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen)
			{
				if (sendstr[0] == 'X')
				{
					Array.Copy(sendstr, recvstr, sendlen);
					recvlen = sendlen;
					return true;
				}
				char[] answer = Status;
				if (sendstr[0] == 'A')
				{
					answer = new char[258];
					answer[0] = (char)(sendstr[1] - 1);
					answer[1] = (char)255;
					for (int i = 2; i < 257; i++)
					{
						answer[i] = (char)(20 + i % 5);
					}
				}
				else if (sendstr[0] != 'S')
				{
					return false;
				}
				int sum = 0;
				for (int i = 0; i < answer.Length - 1; i++)
				{
					sum += answer[i];
				}
				answer[answer.Length - 1] = (char)((0xFF - sum) & 0xFF);
				Array.Copy(sendstr, recvstr, sendlen);
				Array.Copy(answer, 0, recvstr, sendlen, answer.Length);
				recvlen = sendlen + answer.Length;
				return true;
			}
		}

		// An OWL logger on the device: serial 12345, one reading every minute, 10 readings.
		private BaseLogger OwlLoggerOn(OwlDevice device)
		{
			PlugIn owl = RegisteredLoggers(LoggerTypes).Single(p => p.TypeString == "OwlLogger");
			device.PlugInInfo = new PlugIn(PlugInKey.ConnectionDriver);
			char[] status = device.Status;
			status[0] = (char)0x30; status[1] = (char)0x39;		// serial number 12345
			status[4] = (char)1;								// hardware code 1: logger type 701
			status[10] = (char)15;								// interval 15 ticks of 4 s
			status[13] = (char)200;								// high alarm, raw
			status[14] = (char)50;								// low alarm, raw
			status[18] = (char)32;								// memory size
			status[19] = status[20] = status[21] = (char)128;	// calibration 0
			status[24] = status[25] = (char)1;					// range mask and configuration
			"Boiler room".PadRight(43).CopyTo(0, status, 26, 43);	// title and file name
			status[72] = (char)10;								// 10 readings
			TRDriver.TRDriverSingleton = new TRDriver();
			BaseLogger bl = TRDriver.TRDriverSingleton.CreateBaseLogger(device, owl);
			bl.ConnInfo = "<ConnectionInfo></ConnectionInfo>";
			bl.SetLoggerInfo("<LoggerInfo><CableType>LITE-LINK</CableType><BlockSize>64</BlockSize><Retries>1</Retries></LoggerInfo>");
			return bl;
		}

		[Fact]
		public void AnOwlStatusIsReadAndItsSetupAndStatusPanelsOpen()
		{
			BaseLogger bl = OwlLoggerOn(new OwlDevice());
			KeepMessages();
			Form form = new Form();
			try
			{
				string xml = "";
				Assert.True(BaseContactResultKey.Success == bl.GetStatusXML(ref xml), string.Join("\n", m_Messages));
				Assert.True(xml.Length > 0, string.Join("\n", m_Messages));
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);
				Assert.Equal("12345", doc.SelectSingleNode("/Logger/SN").InnerText);
				Assert.Equal("701", doc.SelectSingleNode("/Logger/Type").InnerText);
				Assert.Equal("60", doc.SelectSingleNode("/Logger/SampleRate").InnerText);
				Assert.Equal("Boiler room", doc.SelectSingleNode("/Logger/Channel/Description").InnerText.Trim());
				Assert.Equal("1", doc.SelectSingleNode("/Logger/Channel/ChType").InnerText);
				Assert.Equal("OWL 701", bl.LoggerDescription);
				Assert.Equal(10u, bl.NumberOfReadings);

				// Each panel opens on a panel of a window, at the size the logger gives, as the
				// setup dialog (CommunicationDisplay) and the status canvas (Communication) open them.
				bl.SetNewLoggerDisplay(true);
				Panel setup = new Panel();
				Panel canvas = new Panel();
				form.Controls.Add(setup);
				form.Controls.Add(canvas);
				form.Show();
				Assert.True(bl.ShowSetupGUI(setup, bl.SetupGUICoordinate), string.Join("\n", m_Messages));
				Assert.True(bl.ShowStatusGUI(canvas, bl.StatusGUICoordinate), string.Join("\n", m_Messages));
				Application.DoEvents();
				// The panel takes the height its grid's rows give it (Communication sizes the canvas
				// from it).
				Assert.True(bl.StatusGUICoordinate.Height > 0);
				// An error while painting would have closed the window.
				Assert.False(form.IsDisposed);
				// Working out the range's ends for the panels (OwlLogger.CalculateRaw) keeps the
				// logger's alarm limits.
				Assert.Equal(200, bl.Channels[0].ChannelAlarm.HighAlarmRaw);
				Assert.Equal(50, bl.Channels[0].ChannelAlarm.LowAlarmRaw);
				// Reading the status initializes the channel's equation, which is reported.
				Assert.All(m_Messages, e => Assert.EndsWith(": Equations Initialized", e));
			}
			finally
			{
				form.Dispose();
				StopKeepingMessages();
			}
		}

		[Fact]
		public void AJtnDescriptionTypedInItsSetupPanelIsWrittenToTheLogger()
		{
			BaseLogger bl = LoggerOnTheDevice("jtn", 12345, RegisteredLoggers(LoggerTypes).Single(p => p.TypeString == "JR_TRH_NautilusLogger"));
			Form form = new Form();
			try
			{
				Panel setup = ShowSetup(bl, form);
				// The user types a new description into the row labelled Description.
				C1FlexGrid grid = (C1FlexGrid)setup.Controls.Find("LoggerStatus", true).Single();
				int row = Enumerable.Range(0, grid.Rows.Count).Single(r => Equals("Description", grid[r, 0]));
				grid.Select(row, 2);
				typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { new KeyPressEventArgs('P') });
				grid.Editor.Text = "Pump house";
				grid.FinishEditing(false);
				// Apply writes the setup to the logger; the next Contact reads the new description.
				Assert.True(bl.SetupLogger());
				string xml = "";
				Assert.True(BaseContactResultKey.Success == bl.GetStatusXML(ref xml));
				Assert.EndsWith(" - Pump house", bl.LoggerDescription);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void AnOwlDownloadReportsItsProgressAndEndUnderTheLoggersName()
		{
			BaseLogger bl = OwlLoggerOn(new OwlDevice());
			// As Communication.BackupLoggerNode starts a download: a new graph frame, the status read
			// into it, then the download.
			bl.GraphFrame = new CFileFrame();
			Assert.True(BaseContactResultKey.Success == bl.GetLoggerStatus(BaseLoggerFileFrameKey.Backup, ParseOptionsKey.NoSave, false));
			// Communication matches the download's progress window and its end to the logger by name.
			List<string> names = new List<string>();
			System.Threading.ManualResetEvent finished = new System.Threading.ManualResetEvent(false);
			bl.LoggerBackingUp += (sender, e) => names.Add(e.LoggerName);
			bl.BackupFinished += (sender, e) => { names.Add(e.LoggerName + (e.Success ? "" : " failed")); finished.Set(); };
			Assert.True(bl.StartBackupData());
			Assert.True(finished.WaitOne(20000));
			Assert.NotEmpty(names);
			Assert.All(names, name => Assert.Equal(bl.LoggerName, name));
		}

		[Fact]
		public void AfterACancelledOwlDownloadTheLoggerIsSetUpAndARangeDownloadRunsToItsEnd()
		{
			BaseLogger bl = OwlLoggerOn(new OwlDevice());
			bl.GraphFrame = new CFileFrame();
			Assert.True(BaseContactResultKey.Success == bl.GetLoggerStatus(BaseLoggerFileFrameKey.Backup, ParseOptionsKey.NoSave, false));
			System.Threading.ManualResetEvent finished = new System.Threading.ManualResetEvent(false);
			bl.BackupFinished += (sender, e) => finished.Set();
			Action cancelledDownload = () =>
			{
				// The user cancels a download as it ends (its thread gone, so the cancel doesn't wait on it).
				finished.Reset();
				Assert.True(bl.StartBackupData());
				Assert.True(finished.WaitOne(20000));
				System.Threading.Thread.Sleep(500);
				bl.CancelBackupData();
				finished.Reset();
			};
			cancelledDownload();
			Assert.True(bl.SetupLogger());
			cancelledDownload();
			Assert.True(bl.StartBackupData(bl.TimeStart, bl.TimeEnd));
			Assert.True(finished.WaitOne(20000));
		}
	}
}
