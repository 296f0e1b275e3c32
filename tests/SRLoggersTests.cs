using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// The SR/SRP, SRP and IR logger plug-ins as the program loads them at start: the setup step
	/// writes their Drivers entries, PlugInUtility reads them and TRDriver makes each logger on a
	/// connection (AppMain.PrepDriverDefaults).
	/// </summary>
	[Collection("TRPublic")]
	public class SRLoggersTests : LoggerPlugInTest
	{
		private static readonly string[] LoggerTypes = { "IRLogger", "SRPLogger", "SR_SRPLogger" };

		[Fact]
		public void TheProgramLoadsEachSRLoggerPlugInFromItsDriversEntryAndShowsItsForms()
		{
			RegisterLoggersOnABaseConnection(LoggerTypes);

			KeepMessages();
			List<Form> forms = new List<Form>();
			try
			{
				TRDriver.TRDriverSingleton = new TRDriver();
				TRDriver drivers = TRDriver.TRDriverSingleton;
				drivers.SetDefaultConnections();
				BaseConnection bc = Assert.Single(drivers.DefaultConnections.Cast<BaseConnection>());
				bc.SetIconIndices();
				bc.SetImageIndices();
				drivers.SetDefaultLoggers(bc);
				Assert.Equal(LoggerTypes.Length, drivers.DefaultLoggers.Count);
				foreach (BaseLogger bl in drivers.DefaultLoggers)
				{
					Assert.Same(bc, bl.BConnection);
					Assert.Equal(bl.PlugInInfo.Namespace + "." + bl.PlugInInfo.TypeString, bl.GetType().FullName);
					bl.SetIconIndices();
					bl.SetImageIndices();
					Assert.True(bl.GetIconIndex(BaseLoggerIconIndexKey.LargeIcon) >= 0);
					// A scan offers realtime for the logger (Communication.LoggerScan).
					Assert.True(bl.IsRealtimeCapable);

					// The setup panel opens in a window and the status panel on a canvas in it, sized
					// by the logger (Communication.DrawLoggerStatusGUI), for a logger whose
					// description has been read (the status reply sets it).
					bl.LoggerDescription = "Tank 1";
					bl.StatusGUICoordinate = new Rectangle(0, 0, 688, 300);
					bl.SetNewLoggerDisplay(true);
					Form form = new Form();
					forms.Add(form);
					Panel canvas = new Panel();
					form.Controls.Add(canvas);
					form.Show();
					Assert.True(bl.ShowSetupGUI(form, new Rectangle(0, 0, 600, 400)));
					// The setup dialog (CommunicationDisplay) sizes itself from what the panel sets.
					Assert.True(bl.SetupGUICoordinate.Height > 0, bl.PlugInInfo.TypeString);
					Assert.True(bl.ShowStatusGUI(canvas, bl.StatusGUICoordinate));
					Application.DoEvents();
					// An error while painting would have closed the window.
					Assert.False(form.IsDisposed);
				}
				// The IR logger is an SR/SRP logger with its own type and family.
				BaseLogger ir = drivers.DefaultLoggers.Cast<BaseLogger>().Single(l => l.PlugInInfo.TypeString == "IRLogger");
				Assert.IsAssignableFrom<ACR.SR_SRPLogger.SR_SRPLogger>(ir);
				Assert.Equal(2001, ir.LoggerType);
				Assert.Equal("IRDL", ir.LoggerName);
				Assert.Empty(m_Messages);
			}
			finally
			{
				forms.ForEach(f => f.Dispose());
				StopKeepingMessages();
			}
		}

		private static BaseLogger CreateLogger(string typeString)
		{
			PlugIn plugIn = RegisteredLoggers(LoggerTypes).Single(p => p.TypeString == typeString);
			PlugIn connection = BaseConnectionPlugIn();
			Prefs.PlugIns.Clear();
			TRDriver drivers = new TRDriver();
			BaseConnection bc = drivers.CreateBaseConnection(connection, new BaseConnectionIDInfo());
			return drivers.CreateBaseLogger(bc, plugIn);
		}

		private static string Setting(BaseLogger logger, string name)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(logger.GetLoggerInfo());
			return doc.DocumentElement[name].InnerText;
		}

		/// <summary>
		/// Stands in for an SR logger, serial 12345, on an RFA cable (no echo): each command letter is
		/// answered with the serial number, the bytes kept for that letter and their 16-bit sum; the
		/// wake-up of all loggers gets no answer.
		/// </summary>
		private class SRDevice : BaseConnection
		{
			public readonly Dictionary<char, char[]> Answers = new Dictionary<char, char[]>
			{
				{ '9', new char[3] }, { 'N', new char[102] }, { 'S', new char[98] }, { 's', new char[129] }, { 'Q', new char[91] }, { 'R', new char[16] }
			};

			public override bool Contact(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen)
			{
				char[] answer;
				if (!Answers.TryGetValue(sendstr[1], out answer))
				{
					recvlen = 0;
					return true;
				}
				char[] reply = ("\x39\x30\0" + new string(answer) + "\0\0").ToCharArray();
				int sum = reply.Take(reply.Length - 2).Sum(c => (int)c);
				reply[reply.Length - 2] = (char)((sum >> 8) & 0xFF);
				reply[reply.Length - 1] = (char)(sum & 0xFF);
				reply.CopyTo(recvstr, 0);
				recvlen = reply.Length;
				return true;
			}
		}

		// An SR logger on the device, with one installed channel whose readings are kept raw.
		private static BaseLogger SRLoggerOn(SRDevice device)
		{
			device.Answers['S'][26 - 3] = (char)1;			// channel 0 installed
			device.Answers['S'][74 - 3] = (char)16;			// memory blocks
			device.Answers['S'][76 - 3] = (char)8;
			device.Answers['s'][4 - 3] = (char)1;			// channel 0 active
			device.Answers['s'][10 - 3] = (char)1;			// channel type 1
			device.Answers['s'][109 - 3] = device.Answers['s'][110 - 3] = (char)0xFF;	// resolution mask: raw
			PlugIn plugIn = RegisteredLoggers(LoggerTypes).Single(p => p.TypeString == "SR_SRPLogger");
			device.PlugInInfo = new PlugIn(PlugInKey.ConnectionDriver);
			TRDriver.TRDriverSingleton = new TRDriver();
			BaseLogger logger = TRDriver.TRDriverSingleton.CreateBaseLogger(device, plugIn);
			logger.SetLoggerInfo("<LoggerInfo><CableType>RFA</CableType></LoggerInfo>");
			return logger;
		}

		[Fact]
		public void AnSRLoggerIsIdentifiedFromItsStatusAndChannels()
		{
			BaseLogger logger = SRLoggerOn(new SRDevice());
			KeepMessages();
			try
			{
				string xml = "";
				Assert.True(BaseContactResultKey.ResponseSuccess == logger.GetStatusXML(ref xml), string.Join("\n", m_Messages));
				Assert.Equal("SRX 12345", logger.LoggerName);
				Assert.Single(logger.Channels);
			}
			finally
			{
				StopKeepingMessages();
			}
		}

		// The SR device whose status read, once AnotherLogger is set, is answered by another logger,
		// serial 54321.
		private class SRDeviceWithAnotherLoggersStatus : SRDevice
		{
			public bool AnotherLogger;

			public override bool Contact(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen)
			{
				bool answered = base.Contact(ref sendstr, sendlen, ref recvstr, ref recvlen);
				if (AnotherLogger && sendstr[1] == 'S')
				{
					recvstr[0] = (char)0x31;
					recvstr[1] = (char)0xD4;
					int sum = recvstr.Take(recvlen - 2).Sum(c => (int)c);
					recvstr[recvlen - 2] = (char)((sum >> 8) & 0xFF);
					recvstr[recvlen - 1] = (char)(sum & 0xFF);
				}
				return answered;
			}
		}

		[Fact]
		public void AnSRLoggersStatusAnsweredByAnotherLoggerIsAMismatch()
		{
			SRDeviceWithAnotherLoggersStatus device = new SRDeviceWithAnotherLoggersStatus();
			BaseLogger logger = SRLoggerOn(device);
			// The first read stops at the phone number, which gets no answer; the next status read
			// is answered by another logger.
			char[] phone = device.Answers['Q'];
			device.Answers.Remove('Q');
			string xml = "";
			Assert.False(BaseContactResultKey.ResponseSuccess == logger.GetStatusXML(ref xml));
			device.Answers['Q'] = phone;
			device.AnotherLogger = true;
			Assert.Equal(BaseContactResultKey.ResponseMismatch, logger.GetStatusXML(ref xml));
		}

		[Fact]
		public void TheEndTimeDialogOpensOnADelayedStartPastFullMemoryAndRoundsAChosenEndUpToWholeBlocks()
		{
			ACR.SR_SRPLogger.SR_SRPLogger logger = (ACR.SR_SRPLogger.SR_SRPLogger)SRLoggerOn(new SRDevice());
			string xml = "";
			Assert.True(BaseContactResultKey.ResponseSuccess == logger.GetStatusXML(ref xml));
			logger.SampleRate = 1;
			logger.TimeDelayStart = DateTime.Now.AddYears(5);
			using (ACR.SR_SRPLogger.frmEndTime endTime = new ACR.SR_SRPLogger.frmEndTime(logger, "Logger End"))
			{
				endTime.Show();
				// 3000 readings of the one channel need two blocks of 2048.
				DateTimePicker picker = (DateTimePicker)endTime.Controls.Find("dateTimePickerTime", true).Single();
				picker.Value = picker.MinDate.AddSeconds(3000);
				Assert.Equal(2u, endTime.GetNumBlocks());
			}
		}

		[Fact]
		public void ClosingTheEndTimeDurationDialogByItsCloseBoxKeepsTheLoggersMemory()
		{
			ACR.SR_SRPLogger.SR_SRPLogger logger = (ACR.SR_SRPLogger.SR_SRPLogger)SRLoggerOn(new SRDevice());
			string xml = "";
			Assert.True(BaseContactResultKey.ResponseSuccess == logger.GetStatusXML(ref xml));
			logger.IsStopWhenFullMode = false;
			logger.SampleRate = 60;
			logger.UserCapacity = 4 * 2048;
			DateTime end = new ACR.SR_SRPLogger.DTPK(logger, "Logger End", true).GetTime();
			using (ACR.SR_SRPLogger.DTPK endTime = new ACR.SR_SRPLogger.DTPK(logger, "Logger End", true))
			{
				endTime.Show();
				((ComboBox)endTime.Controls.Find("comboHour", true).Single()).SelectedIndex = 0;
				endTime.Close();
			}
			Assert.Equal(end, new ACR.SR_SRPLogger.DTPK(logger, "Logger End", true).GetTime());
		}

		[Fact]
		public void AnSRLoggersRealtimeReadsEachChannelsCurrentValue()
		{
			SRDevice device = new SRDevice();
			BaseLogger logger = SRLoggerOn(device);
			string xml = "";
			Assert.True(BaseContactResultKey.ResponseSuccess == logger.GetStatusXML(ref xml));
			device.Answers['R'][0] = (char)0x12;			// channel 0 reads 0x1234
			device.Answers['R'][1] = (char)0x34;
			Assert.Equal(new ushort[] { 0x1234 }, logger.GetRawValueAllChannels());
		}

		[Fact]
		public void TheSrpSetupPanelFindsTheFactoryEquationOfEachChannelTypeOfTheDevice()
		{
			PlugIn srp = RegisteredLoggers(LoggerTypes).Single(p => p.TypeString == "SRPLogger");
			KeepMessages();
			Form form = new Form();
			try
			{
				BaseLogger bl = LoggerOnTheDevice("srp", 23456, srp);
				ShowSetup(bl, form);
				// Channel 2 reports the SRP voltage type; its equations build its rows as the others'.
				Assert.Equal(ACR.PRIVONO.TRFileFrames.ChannelTypeKey.srpVoltage, bl.Channels[2].ChannelType);
				Assert.All(bl.Channels.Cast<BaseChannel>(), c => Assert.True(c.AvailableEquationList.Contains((ushort)0)));
				Assert.Empty(m_Messages);
			}
			finally
			{
				form.Dispose();
				StopKeepingMessages();
			}
		}

		/// <summary>
		/// Stands in for an IC-101 cable (echo) to an SRP device stand-in whose status gives every
		/// channel the zero-factor word 32700, a zero of -68.
		/// </summary>
		private class SRPCable : BaseConnection
		{
			private readonly LoggerDevice.Device m_Device = LoggerDevice.Program.Create("srp", 23456);

			public override bool Contact(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen)
			{
				byte[] answer = m_Device.Answer(sendstr.Take(sendlen).Select(c => (byte)c).ToArray());
				if (sendstr[1] == 'S')
				{
					for (int ch = 0; ch < 8; ch++)
					{
						answer[146 + ch * 2] = 0x7F;
						answer[147 + ch * 2] = 0xBC;
					}
					int sum = answer.Take(answer.Length - 2).Sum(b => (int)b);
					answer[answer.Length - 2] = (byte)(sum >> 8);
					answer[answer.Length - 1] = (byte)sum;
				}
				Array.Copy(sendstr, recvstr, sendlen);
				Array.Copy(answer.Select(b => (char)b).ToArray(), 0, recvstr, sendlen, answer.Length);
				recvlen = sendlen + answer.Length;
				return true;
			}
		}

		[Fact]
		public void AnSRPLoggersZeroFactorBelowTheOffsetIsANegativeZero()
		{
			SRPCable device = new SRPCable();
			device.PlugInInfo = new PlugIn(PlugInKey.ConnectionDriver);
			TRDriver.TRDriverSingleton = new TRDriver();
			BaseLogger bl = TRDriver.TRDriverSingleton.CreateBaseLogger(device, RegisteredLoggers(LoggerTypes).Single(p => p.TypeString == "SRPLogger"));
			bl.ConnInfo = "<ConnectionInfo></ConnectionInfo>";
			bl.SetLoggerInfo("<LoggerInfo></LoggerInfo>");
			string xml = "";
			Assert.True(BaseContactResultKey.Success == bl.GetStatusXML(ref xml));
			Assert.Equal(-68, bl.Channels[0].FactZero);
		}

		[Theory]
		[InlineData("SRPLogger", "srp", BaseLoggerFileFrameKey.SRP, ACR.PRIVONO.TRFileFrames.ParseOptionsKey.ParseAll)]
		[InlineData("SR_SRPLogger", "srx", BaseLoggerFileFrameKey.SRXFile, ACR.PRIVONO.TRFileFrames.ParseOptionsKey.ParseCurrentUnreadXML)]
		public void AContactGivesEachAlarmLimitReadFromTheLoggerInEngineeringUnits(string typeString, string family, BaseLoggerFileFrameKey frame, ACR.PRIVONO.TRFileFrames.ParseOptionsKey parse)
		{
			BaseLogger bl = LoggerOnTheDevice(family, 23456, RegisteredLoggers(LoggerTypes).Single(p => p.TypeString == typeString));
			// The first status builds the logger's equations (the driver's StatusUpdated); a Contact
			// then reads the status again.
			string xml = "";
			Assert.True(BaseContactResultKey.Success == bl.GetStatusXML(ref xml));
			Assert.Equal(BaseContactResultKey.ContactSuccess, bl.InitializeFrameLogger(frame, parse, xml, true));
			Assert.True(BaseContactResultKey.Success == bl.GetStatusXML(ref xml));

			// The status panel, Setup and GetAlarmCondition use the limit in engineering units.
			ACR.PRIVONO.TRFileFrames.LoggerEngRawArgs high = new ACR.PRIVONO.TRFileFrames.LoggerEngRawArgs();
			high.Channel = 0;
			high.Raw = bl.Channels[0].ChannelAlarm.HighAlarmRaw;
			high.TempComp = 25;
			Assert.True(bl.RealtimeFrameLogger.ConvertRaw2Eng(high));
			Assert.NotEqual(0, high.Eng);
			Assert.Equal(high.Eng, bl.Channels[0].ChannelAlarm.HighAlarmEng);
			string unit = bl.Channels[0].UnitStr;
			Assert.NotEmpty(unit);

			// Cancelling Setup without applying puts back the channels as the logger gave them.
			bl.CancelSetup();
			Assert.Equal(high.Eng, bl.Channels[0].ChannelAlarm.HighAlarmEng);
			Assert.Equal(unit, bl.Channels[0].UnitStr);
		}

		[Fact]
		public void TheSRLoggerConnectionSettingsFallBackToTheirDefaultsAndAnUnknownCableIsTheIC101()
		{
			BaseLogger logger = CreateLogger("SR_SRPLogger");

			logger.SetLoggerInfo("<LoggerInfo><CableType>RFA</CableType><BlockSize>1024</BlockSize><InterCharSpacing>1</InterCharSpacing><Retries>7</Retries></LoggerInfo>");
			Assert.Equal("RFA", Setting(logger, "CableType"));
			Assert.Equal("1024", Setting(logger, "BlockSize"));
			Assert.Equal("1", Setting(logger, "InterCharSpacing"));
			Assert.Equal("7", Setting(logger, "Retries"));

			// Settings missing from the stored text take their defaults again.
			logger.SetLoggerInfo("<LoggerInfo><CableType>USB</CableType></LoggerInfo>");
			Assert.Equal("IC-101", Setting(logger, "CableType"));
			Assert.Equal("3000", Setting(logger, "BlockSize"));
			Assert.Equal("0", Setting(logger, "InterCharSpacing"));
			Assert.Equal("5", Setting(logger, "Retries"));
		}

		[Fact]
		public void TheStartTimeDialogStartsAtTheDelayedStartAndTheEndTimeDialogAtTheEndOfTheChosenMemory()
		{
			ACR.SR_SRPLogger.SR_SRPLogger logger = (ACR.SR_SRPLogger.SR_SRPLogger)CreateLogger("SR_SRPLogger");
			for (int i = 0; i < 4; i++)
			{
				logger.Channels[logger.AddNewChannel()].IsActive = true;
			}
			logger.AddNewChannel();
			logger.SampleRate = 60;
			logger.UserCapacity = 10 * 2048;
			DateTime start = new DateTime(2026, 3, 1, 8, 0, 0);
			logger.TimeDelayStart = start;

			using (ACR.SR_SRPLogger.DTPK startTime = new ACR.SR_SRPLogger.DTPK(logger, "Logger Start", false))
			{
				Assert.Equal(start, startTime.GetTime());
			}
			// Ten blocks of 2048 readings shared by four active channels, one reading a minute.
			using (ACR.SR_SRPLogger.DTPK endTime = new ACR.SR_SRPLogger.DTPK(logger, "Logger End", true))
			{
				Assert.Equal(start.AddSeconds(10 * 2048 * 60 / 4), endTime.GetTime());
			}
		}
	}
}
