/*
 * Checks how logger frames turn status XML, raw readings and configured equations into engineering
 * values, and how frames are saved to and loaded from .dlf files. Status and Channel build the
 * XML, and AddUnit and AddEquation register units and equations in the shared Preferences. Frame
 * runs ParseXML before InitializeEquations, because the channels' equation numbers come from the
 * XML. A raw reading goes through the equation first, and the result is then scaled and offset by
 * the sub-unit. SaveDataFile adds data and builds the graph before Save, and tests report the base
 * class's m_Errors list in their assertions.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// Data files, equations and logger status as the drivers and the main program join them: a
	/// logger frame is filled from the logger's status XML, its equations come from the
	/// configuration database made by the setup step, and the frame is saved to and opened from a
	/// .dlf file. Equations are compiled by VBCodeProvider, so stubs/vbnc must be on PATH.
	/// </summary>
	[Collection("TRPublic")]
	public class FileFramesTests : ProgramTest
	{
		/// <summary>
		/// The fixture goes to the base class, which supplies Prefs, m_Fixture and m_Errors.
		/// </summary>
		public FileFramesTests(TRPublicFixture fixture) : base(fixture)
		{
		}


		/// <summary>
		/// Logger type of the JR1000, used both in the status XML and in the lookups after a file
		/// is loaded.
		/// </summary>
		private const int JR1000 = 801;

		// A user unit whose only sub-unit has this scale and offset; every template's axis row
		// names sub-unit 1 as its default.
		private static int AddUnit(string symbol, double scale, double offset)
		{
			// A fresh number each call keeps units from different tests apart.
			int unit = Prefs.GetNextAvailableUnitNumber();
			StruUnitInfo info = new StruUnitInfo { Unit = unit, UnitDescription = "Unit " + symbol, Dirty = DirtyFlags.ADDED };
			ArrayList subunits = new ArrayList();
			// The engineering value is the equation's result times the scale, plus the offset.
			subunits.Add(new StruSubUnitInfo { Unit = unit, SubUnit = 1, SubUnitDescription = symbol, SubUnitSymbol = symbol, SubUnitScale = scale, SubUnitOffset = offset });
			Assert.True(Prefs.AddUnitToDB(ref info, ref subunits));
			return unit;
		}

		// A user equation for every channel type, as the equation utility stores it; returns the
		// number that a channel selects it by.
		private static int AddEquation(string guid, string source, int unit)
		{
			StruEquationInfo equ = new StruEquationInfo
			{
				EqnGUID = guid, EqnDescription = "Test " + guid.Substring(0, 6), EqnSource = source,
				EqnFactory = false, EqnUnitNumber = unit, LoggerResolution = 0, EqnChannelType = 0, EqnNumber = 0
			};
			// Number 0 is passed in, so the number that a channel selects the equation by is read
			// back from the stored row.
			Assert.True(Prefs.AddEquationToDB(equ));
			StruEquationInfo read = new StruEquationInfo();
			Assert.True(Prefs.GetEquationSource(guid, ref read));
			return read.EqnNumber;
		}

		private static string NewGuid()
		{
			// 32 hex digits with no hyphens; the first six digits name the equation.
			return Guid.NewGuid().ToString("N");
		}

		// Status XML as the drivers write it (JR_TRH_NautilusLogger.MakeXML).
		private static string Status(int type, params string[] channels)
		{
			// The pipe in the name is loaded back as a space, and the start time is written as an
			// OLE Automation date.
			return "<Logger>\r\n<SN>4711</SN>\r\n<Name>Boiler|room</Name>\r\n<Type>" + type + "</Type>\r\n<SampleRate>60</SampleRate>\r\n"
				+ "<StartTime>" + new DateTime(2026, 3, 1, 8, 0, 0).ToOADate() + "</StartTime>\r\n<RangeSize>0</RangeSize>\r\n"
				+ string.Concat(channels) + "</Logger>";
		}

		private static string Channel(int number, bool enabled, int type, int equation, string extra = "")
		{
			// Concatenating the bool writes "True" or "False"; every channel gets alarm high 90.5
			// and calibrations 1 to 4, and extra is inserted just before </Channel>.
			return "<Channel Number=\"" + number + "\">\r\n<Enabled>" + enabled + "</Enabled>\r\n<Description>Channel " + number + "</Description>\r\n"
				+ "<ChType>" + type + "</ChType>\r\n<Equation>" + equation + "</Equation>\r\n<AlarmHighEnabled>True</AlarmHighEnabled>\r\n<AlarmHigh>90.5</AlarmHigh>\r\n"
				+ "<Low>1</Low>\r\n<Mid>2</Mid>\r\n<High>3</High>\r\n<Ext>4</Ext>\r\n" + extra + "</Channel>\r\n";
		}

		// One logger frame filled from status XML with its equations loaded, as a driver does
		// (BaseLogger.InitializeFrameLogger).
		private static CFileFrame Frame(string status, ParseOptionsKey option)
		{
			CFileFrame frame = new CFileFrame();
			// The logger count must be set before Logger[0] can be reached.
			frame.SetNumberOfLoggers(1);
			frame.Logger[0].XMLStatus = status;
			Assert.True(frame.Logger[0].ParseXML(option));
			// Equations are loaded after parsing, because each channel's equation number comes
			// from the XML.
			Assert.True(frame.InitializeEquations(0));
			return frame;
		}

		private static float[] Eng(CLogger logger, int channel)
		{
			// engDataSet holds floats, one per sample, after the graph or the load has computed
			// them.
			return logger.Channel[channel].engDataSet.Cast<float>().ToArray();
		}

		// A downloaded logger saved as a .dlf file, as a backup ends (Communication.BackupLoggerFinished):
		// its frame is filled from the status XML, the interleaved raw readings are added, and the
		// graph is built before the save.
		private CFileFrame SaveDataFile(string path, int equation)
		{
			// Channel 0 uses the given equation and channel 1 uses equation 0, which passes the
			// raw value through.
			CFileFrame frame = Frame(Status(JR1000, Channel(0, true, 1, equation), Channel(1, true, 1, 0)), ParseOptionsKey.LoadAll);
			CLogger logger = frame.Logger[0];
			// Readings are interleaved by channel: 100, 200, 300 belong to channel 0 and 5, 6, 7
			// to channel 1, giving three samples.
			logger.AddRawData(new ushort[] { 100, 5, 200, 6, 300, 7 });
			logger.SetExtraProperty("Site", "North");
			logger.Channel[1].SetExtraProperty("Probe", "P2");
			frame.BuildGraphInternally = true;
			frame.Graph.MainTitle = "Boiler";
			frame.Graph.SubTitleTop = "March";
			// The graph must be built before Save, because an unbuilt frame is not written.
			Assert.True(frame.InitializeFileFrameGraph());
			Assert.True(frame.Save(path), string.Join("\n", m_Errors.ToArray()));
			return frame;
		}

		[Fact]
		public void ADataFileSavedThroughAdoxIsLoadedBackTheSame()
		{
			int unit = AddUnit("dF", 1.8, 32);
			string guid = NewGuid();
			int number = AddEquation(guid, "ANSWER0 = SOURCE0 / 10", unit);
			// The folder is joined by concatenation, so it must end with a path separator.
			string path = m_Fixture.Folder + "boiler.dlf";
			CFileFrame frame = SaveDataFile(path, number);

			// as the main program opens a .dlf file (AppMain.GraphLoad)
			CFileFrame read = new CFileFrame();
			Assert.True(read.Load(new string[] { path }, false), string.Join("\n", m_Errors.ToArray()));
			Assert.True(read.InitializeFileFrameGraph());
			Assert.Empty(m_Errors);
			Assert.Equal(path, read.FileName);
			Assert.Equal(1, read.NumberOfLoggers);
			CLogger back = read.Logger[0];
			Assert.Equal(4711, back.SerialNumber);
			Assert.Equal("Boiler room", back.LoggerName);
			Assert.Equal(JR1000, back.LoggerType);
			Assert.Equal(60, back.SampleRate);
			Assert.Equal(new DateTime(2026, 3, 1, 8, 0, 0), back.GetStartTime());
			// Three samples at a 60-second rate put the last sample 120 seconds after the start.
			Assert.Equal(new DateTime(2026, 3, 1, 8, 2, 0), back.GetEndTime());
			Assert.Equal(frame.Logger[0].XMLStatus, back.XMLStatus);
			Assert.Equal(new ushort[] { 100, 5, 200, 6, 300, 7 }, back.RawDataSet.Cast<ushort>().ToArray());
			string value = "";
			Assert.True(back.GetExtraProperty("Site", ref value));
			Assert.Equal("North", value);
			Assert.True(back.Channel[1].GetExtraProperty("Probe", ref value));
			Assert.Equal("P2", value);

			Assert.Equal(2, back.NumberOfChannels);
			Assert.Equal("Channel 1", back.Channel[1].ChannelDescription);
			Assert.Equal(number, back.Channel[0].Equation);
			Assert.Equal(90.5f, back.Channel[0].AlarmHigh);
			Assert.Equal(4, back.Channel[0].ExtCalibration);
			Assert.Equal("dF", back.Channel[0].SubUnitSymbol);
			// the user equation travels in the file; the factory one comes from the configuration
			CEquationInfo equation = new CEquationInfo();
			Assert.True(back.GetEquation(guid, ref equation));
			Assert.Equal("ANSWER0 = SOURCE0 / 10", equation.EquationSource);
			Assert.Equal(unit, equation.EquationUnit);
			// Channel 0: 100/10 = 10, and 10*1.8+32 = 50; likewise 200 gives 68 and 300 gives 86.
			// Channel 1 keeps 5, 6 and 7.
			Assert.Equal(new float[] { 50, 68, 86 }, Eng(back, 0));
			Assert.Equal(new float[] { 5, 6, 7 }, Eng(back, 1));

			Assert.Equal("Boiler", read.Graph.MainTitle);
			Assert.Equal("March", read.Graph.SubTitleTop);
			Assert.Equal(frame.Graph.GetNumberOfAxes(), read.Graph.GetNumberOfAxes());
			Assert.Equal(frame.Graph.GraphAxis[0].AxisUnitNumber, read.Graph.GraphAxis[0].AxisUnitNumber);
			Assert.Equal(frame.Graph.GraphAxis[0].AxisSubUnitSymbol, read.Graph.GraphAxis[0].AxisSubUnitSymbol);
			Assert.Equal(frame.Graph.FontMainTitle.Name, read.Graph.FontMainTitle.Name);
			Assert.Equal(frame.Graph.ColorGraphBackground.ToArgb(), read.Graph.ColorGraphBackground.ToArgb());
			// PointsX is the sample count, three.
			Assert.Equal(3, read.Graph.PointsX);
		}

		[Fact]
		public void AnEquationTurnsRawReadingsIntoTheSubUnitsValues()
		{
			int unit = AddUnit("kF", 2, 5);
			int number = AddEquation(NewGuid(), "ANSWER1 = ANSWER1 + 1\r\nANSWER0 = SOURCE0 / 4 + ANSWER1", unit);
			// a realtime frame, as BaseLogger feeds it each reading (SetLoggerRealtimeRawData)
			CFileFrame frame = Frame(Status(JR1000, Channel(0, true, 1, number), Channel(1, false, 1, 0)), ParseOptionsKey.LoadForRealtime);
			CLogger logger = frame.Logger[0];
			Assert.True(logger.SetLoggerRealtimeRawData(new ushort[] { 40, 9 }));
			// (40 / 4 + 1) * 2 + 5; ANSWER1 is kept for the next reading
			Assert.Equal(27, logger.GetLoggerRealtimeDoubles()[0], 6);
			Assert.True(logger.SetLoggerRealtimeRawData(new ushort[] { 40, 9 }));
			// ANSWER1 is now 2, so (40/4+2)*2+5 = 29.
			Assert.Equal(29, logger.GetLoggerRealtimeDoubles()[0], 6);
			string[] shown = logger.GetLoggerRealtimeStrings();
			Assert.Equal(29.ToString("F" + logger.Channel[0].Precision) + " kF", shown[0]);
			// Channel 1 is disabled, so its text is "Inactive" instead of a value.
			Assert.Equal("Inactive", shown[1]);
		}

		[Fact]
		public void ACompoundLinesEquationComputesFromItsSourceLines()
		{
			int unit = AddUnit("cF", 10, 1);
			int number = AddEquation(NewGuid(), "ANSWER0 = SOURCE0 * SOURCE1 - SOURCE2", unit);
			// the compound line logger as the graph adds it (GraphForm c1Command33_Click)
			CFileFrame frame = new CFileFrame();
			// AddLogger returns the index of the new logger; its channel gets type 0 and the
			// equation's number.
			int index = frame.AddLogger();
			frame.Logger[index].LoggerType = (int)LoggerTypeKey.CompoundLineLogger;
			frame.SetNumberOfChannelsPerLogger(index, 1);
			frame.Logger[index].Channel[0].ChannelType = 0;
			frame.Logger[index].Channel[0].Equation = number;
			Assert.True(frame.InitializeEquations(index));
			double[] sources = new double[10];
			sources[0] = 3;
			sources[1] = 4;
			sources[2] = 2;
			double[] answers = new double[10];
			// (3 * 4 - 2) * 10 + 1
			Assert.Equal(101, frame.Logger[index].OlympiaEqn.CalculateCompoundLineEquation(sources, ref answers), 6);
			// answers[0] holds the equation's result before the sub-unit scale and offset are
			// applied.
			Assert.Equal(10, answers[0], 6);
		}

		[Fact]
		public void TheLoggerConvertsBetweenRawAndEngineeringValuesAndReadsItsStatus()
		{
			int unit = AddUnit("mF", 1.8, 32);
			int number = AddEquation(NewGuid(), "ANSWER0 = SOURCE0 / 10", unit);
			string extra = "<ChExtra><Range>High</Range></ChExtra>\r\n";
			// The logger-level <Extra> element is added before </Logger>, and channel 0 carries
			// its own <ChExtra>.
			string status = Status(JR1000, Channel(0, true, 1, number, extra), Channel(1, true, 1, 0)).Replace("</Logger>", "<Extra><Site>North</Site></Extra>\r\n</Logger>");
			// the realtime frame of a driver: its status XML, then its equations
			CFileFrame frame = Frame(status, ParseOptionsKey.LoadForRealtime);
			CLogger logger = frame.Logger[0];
			Assert.Equal(4711, logger.SerialNumber);
			Assert.Equal("Boiler room", logger.LoggerName);
			Assert.Equal(JR1000, logger.LoggerType);
			Assert.Equal(60, logger.SampleRate);
			Assert.Equal(new DateTime(2026, 3, 1, 8, 0, 0), logger.GetStartTime());
			Assert.Equal(2, logger.NumberOfChannels);
			Assert.Equal(1, logger.Channel[1].ChannelNumber);
			Assert.Equal("Channel 0", logger.Channel[0].ChannelDescription);
			Assert.Equal(1, logger.Channel[0].ChannelType);
			Assert.True(logger.Channel[0].AlarmHighEnabled);
			Assert.Equal(90.5f, logger.Channel[0].AlarmHigh);
			Assert.Equal(new double[] { 1, 2, 3, 4 }, new double[] { logger.Channel[0].LowCalibration, logger.Channel[0].MidCalibration, logger.Channel[0].HighCalibration, logger.Channel[0].ExtCalibration });
			string value = "";
			Assert.True(logger.GetExtraProperty("Site", ref value));
			Assert.Equal("North", value);
			Assert.True(logger.Channel[0].GetExtraProperty("Range", ref value));
			Assert.Equal("High", value);

			// as a driver's setup grid converts an alarm limit (BaseLogger.ConvertEng2Raw)
			LoggerEngRawArgs args = new LoggerEngRawArgs();
			args.LoggerName = logger.LoggerName;
			args.Channel = 0;
			args.ChannelType = (ChannelTypeKey)logger.Channel[0].ChannelType;
			args.Raw = 250;
			Assert.True(logger.ConvertRaw2Eng(args));
			// 250/10 = 25, and 25*1.8+32 = 77.
			Assert.Equal(77, args.Eng, 6);
			args.Raw = 0;
			args.Eng = 59;
			Assert.True(logger.ConvertEng2Raw(args));
			// The reverse path: (59-32)/1.8 = 15, and 15*10 = 150.
			Assert.Equal(150, args.Raw);
			Assert.Empty(m_Errors);
		}

		[Fact]
		public void AFileKeepsItsUserEquationWhenTheConfigurationNoLongerHasIt()
		{
			string guid = NewGuid();
			int number = AddEquation(guid, "ANSWER0 = SOURCE0 * 3", 1);
			string path = m_Fixture.Folder + "moved.dlf";
			SaveDataFile(path, number);
			StruEquationInfo equ = new StruEquationInfo();
			Assert.True(Prefs.GetEquationSource(guid, ref equ));
			equ.EqnLoggerType = JR1000;
			// The equation is deleted from the configuration after the save, so the load below can
			// only take it from the file.
			Assert.True(Prefs.DeleteEquation(equ));

			CFileFrame read = new CFileFrame();
			Assert.True(read.Load(new string[] { path }, false), string.Join("\n", m_Errors.ToArray()));
			// The raw 100, 200 and 300 each times three give 300, 600 and 900.
			Assert.Equal(new float[] { 300, 600, 900 }, Eng(read.Logger[0], 0));
		}

		[Fact]
		public void OpeningTwoFilesMergesTheirLoggersUnderANewName()
		{
			int number = AddEquation(NewGuid(), "ANSWER0 = SOURCE0 + 1", 1);
			string first = m_Fixture.Folder + "first.dlf";
			string second = m_Fixture.Folder + "second.dlf";
			SaveDataFile(first, number);
			SaveDataFile(second, number);

			CFileFrame read = new CFileFrame();
			Assert.True(read.Load(new string[] { first, second }, false), string.Join("\n", m_Errors.ToArray()));
			Assert.Equal(2, read.NumberOfLoggers);
			// a merge is saved under a name the user gives, and the titles are joined
			Assert.Equal("", read.FileName);
			Assert.Equal("Boiler - Boiler", read.Graph.MainTitle);
			// The second logger's channel 0 adds 1 to the raw 100, 200 and 300.
			Assert.Equal(new float[] { 101, 201, 301 }, Eng(read.Logger[1], 0));
			Assert.True(read.InitializeFileFrameGraph());
			// Two loggers with two channels each give four subsets.
			Assert.Equal(4, read.Graph.GetNumberOfSubsets());
			Assert.Empty(m_Errors);
		}

		[Fact]
		public void AFrameRefusesBadSizesUnbuiltSavesAndMissingFiles()
		{
			CFileFrame frame = new CFileFrame();
			Assert.Equal("The logger number is out of range.", Assert.Throws<Exception>(() => frame.SetNumberOfLoggers(0)).Message);
			frame.SetNumberOfLoggers(1);
			frame.SetNumberOfChannelsPerLogger(0, 2);
			// A logger's channel count can be set only once; the first count of 2 stays.
			Assert.Equal("The channels of this logger are already set.", Assert.Throws<Exception>(() => frame.SetNumberOfChannelsPerLogger(0, 3)).Message);
			Assert.Equal(2, frame.Logger[0].NumberOfChannels);

			// no graph built yet, so nothing is written
			string path = m_Fixture.Folder + "unbuilt.dlf";
			Assert.False(frame.Save(path));
			Assert.False(File.Exists(path));

			Assert.False(new CFileFrame().Load(new string[] { m_Fixture.Folder + "missing.dlf" }, false));
			// A missing file fails the load and reports exactly one error.
			Assert.Single(m_Errors);
		}

		[Fact]
		public void AFullLoadGivesOnlyEnabledChannelsAFrameChannel()
		{
			string status = Status(JR1000, Channel(0, true, 1, 0), Channel(1, false, 1, 0), Channel(2, true, 1, 0));
			CLogger logger = Frame(status, ParseOptionsKey.LoadAll).Logger[0];
			Assert.Equal(2, logger.NumberOfChannels);
			// Disabled channel 1 is skipped, so frame channel 1 holds logger channel 2.
			Assert.Equal(new int[] { 0, 2 }, new int[] { logger.Channel[0].ChannelNumber, logger.Channel[1].ChannelNumber });
			Assert.True(logger.Channel[1].ChannelEnabled && logger.Channel[1].Show);
		}

		[Fact]
		public void ALoggerTimedFromItsEndGetsItsStartAndOldestFirstData()
		{
			DateTime end = new DateTime(2026, 3, 2, 12, 0, 0);
			// UseStartTime 0 and an EndTime element are inserted ahead of <RangeSize>, so the
			// start is worked back from the end.
			string status = Status(JR1000, Channel(0, true, 1, 0)).Replace("<RangeSize>", "<UseStartTime>0</UseStartTime>\r\n<EndTime>" + end.ToOADate() + "</EndTime>\r\n<RangeSize>");
			CFileFrame frame = Frame(status, ParseOptionsKey.LoadAll);
			frame.Logger[0].AddRawData(new ushort[] { 9, 8, 7 });
			frame.BuildGraphInternally = true;
			Assert.True(frame.InitializeFileFrameGraph());
			Assert.Equal(end.AddMinutes(-2), frame.Logger[0].GetStartTime());
			// Building the graph reverses the readings 9, 8, 7 to oldest first, and equation 0
			// leaves the engineering values equal to them.
			Assert.Equal(new ushort[] { 7, 8, 9 }, frame.Logger[0].RawDataSet.Cast<ushort>().ToArray());
			Assert.Equal(new float[] { 7, 8, 9 }, Eng(frame.Logger[0], 0));
		}

		[Fact]
		public void Eng2RawKeepsToTheRawLimitsAndFollowsAFallingEquation()
		{
			int falling = AddEquation(NewGuid(), "ANSWER0 = 1000 - SOURCE0", 1);
			CFileFrame frame = Frame(Status(JR1000, Channel(0, true, 1, falling)), ParseOptionsKey.LoadForRealtime);
			CLogger logger = frame.Logger[0];
			LoggerEngRawArgs args = new LoggerEngRawArgs();
			args.UseArgsMaxMinLimits = true;
			args.RawMin = 100;
			args.RawMax = 200;
			args.Eng = 850;
			// Eng 850 gives raw 1000-850 = 150, which lies inside the 100 to 200 limits.
			Assert.True(logger.ConvertEng2Raw(args));
			Assert.Equal(150, args.Raw);
			args.Eng = 10;
			Assert.True(logger.ConvertEng2Raw(args));
			// Eng 10 would need raw 990, above the maximum, so the result is clamped to 200.
			Assert.Equal(200, args.Raw);
			args.Eng = 5000;
			Assert.True(logger.ConvertEng2Raw(args));
			// Eng 5000 would need raw -4000, below the minimum, so the result is clamped to 100.
			Assert.Equal(100, args.Raw);
		}

		[Fact]
		public void Eng2RawKeepsTheConfigurationBitsOfAConfigurableChannel()
		{
			int same = AddEquation(NewGuid(), "ANSWER0 = SOURCE0", 1);
			CFileFrame frame = Frame(Status(JR1000, Channel(0, true, (int)ChannelTypeKey.Configurable_0_10_Vdc, same)), ParseOptionsKey.LoadForRealtime);
			LoggerEngRawArgs args = new LoggerEngRawArgs();
			args.ChannelType = ChannelTypeKey.Configurable_0_10_Vdc;
			args.Raw = 0x3000;
			args.Eng = 1e9;
			Assert.True(frame.Logger[0].ConvertEng2Raw(args));
			// The incoming bits 0x3000 must stay set, while the huge engineering value fills every
			// lower bit, giving 0x3FFF.
			Assert.Equal(0x3FFF, args.Raw);
		}

		[Fact]
		public void AStatusParsedAgainReplacesTheChannelsAndPartialLoadsReachEachChannel()
		{
			CFileFrame frame = Frame(Status(JR1000, Channel(0, true, 1, 0), Channel(1, true, 1, 0)), ParseOptionsKey.LoadForRealtime);
			CLogger logger = frame.Logger[0];
			// the driver reads the status again; an empty extra element is stored as <Extra />
			logger.XMLStatus = Status(JR1000, Channel(0, true, 1, 0, "<ChExtra><Probe>A</Probe></ChExtra>\r\n"),
				Channel(1, true, 1, 0, "<ChExtra><Probe>B</Probe></ChExtra>\r\n").Replace("<Low>1</Low>", "<Low>9</Low>")).Replace("</Logger>", "<Extra />\r\n</Logger>");
			// A second parse replaces the channels instead of adding to them, so the count stays
			// at 2.
			Assert.True(logger.ParseXML(ParseOptionsKey.LoadForRealtime));
			Assert.Equal(2, logger.NumberOfChannels);
			Assert.Equal(1, logger.Channel[1].ChannelNumber);

			logger.Channel[0].LowCalibration = logger.Channel[1].LowCalibration = 0;
			// LoadCalibration reloads only the calibrations, restoring 1 and the new 9 after they
			// were cleared.
			Assert.True(logger.ParseXML(ParseOptionsKey.LoadCalibration));
			Assert.Equal(new double[] { 1, 9 }, new double[] { logger.Channel[0].LowCalibration, logger.Channel[1].LowCalibration });
			// LoadExtra reloads each channel's own <ChExtra> values.
			Assert.True(logger.ParseXML(ParseOptionsKey.LoadExtra));
			string value = "";
			Assert.True(logger.Channel[0].GetExtraProperty("Probe", ref value));
			Assert.Equal("A", value);
			Assert.True(logger.Channel[1].GetExtraProperty("Probe", ref value));
			Assert.Equal("B", value);
			Assert.Empty(m_Errors);
		}

		[Fact]
		public void MergedFilesKeepEachLoggersExtraProperties()
		{
			string path = m_Fixture.Folder + "merged.dlf";
			SaveDataFile(path, 0);
			CFileFrame read = new CFileFrame();
			// The same file is loaded twice, so the second logger must carry its own copy of the
			// extra properties.
			Assert.True(read.Load(new string[] { path, path }, false), string.Join("\n", m_Errors.ToArray()));
			Assert.Equal(2, read.NumberOfLoggers);
			string value = "";
			Assert.True(read.Logger[1].GetExtraProperty("Site", ref value));
			Assert.Equal("North", value);
			Assert.True(read.Logger[1].Channel[1].GetExtraProperty("Probe", ref value));
			Assert.Equal("P2", value);
		}

		[Fact]
		public void AChannelReadsThroughItsCompensationChannelAndRefusesLoops()
		{
			int compensated = AddEquation(NewGuid(), "ANSWER0 = SOURCE0 + Logger.Channel(1).Reading", 1);
			string status = Status(JR1000, Channel(0, true, 1, compensated, "<Compensation>1</Compensation>\r\n"), Channel(1, true, 1, 0));
			CFileFrame frame = Frame(status, ParseOptionsKey.LoadForRealtime);
			CLogger logger = frame.Logger[0];
			logger.Channel[0].RawReading = 10;
			logger.Channel[1].RawReading = 7;
			// Channel 0's reading is its raw 10 plus channel 1's reading of 7.
			Assert.Equal(17, logger.GetChannelReading(0), 6);

			// a conversion takes the compensation value from its arguments and puts the channel back
			LoggerEngRawArgs args = new LoggerEngRawArgs();
			args.Raw = 10;
			args.TempComp = 25;
			Assert.True(logger.ConvertRaw2Eng(args));
			// The conversion uses TempComp 25 in place of channel 1, so 10+25 = 35, and channel
			// 1's reading is back at 7 afterwards.
			Assert.Equal(35, args.Eng, 6);
			Assert.Equal(7, logger.Channel[1].Reading, 6);

			// Channel 1 now compensates from channel 0, which closes a loop.
			logger.Channel[1].SetCompensationChannel(0);
			logger.Channel[0].RawReading = 10;
			// The call list is cleared first, so only the new loop is detected.
			logger.recursiveEquCalls.Clear();
			Assert.StartsWith("Recursive call", Assert.Throws<Exception>(() => logger.GetChannelReading(0)).Message);
			logger.Channel[0].ChannelEnabled = false;
			// A disabled channel is refused with its own message.
			Assert.StartsWith("Channel disabled", Assert.Throws<Exception>(() => logger.GetChannelReading(0)).Message);
		}

		[Fact]
		public void AnEquationMayCallAnotherButNotItself()
		{
			string called = NewGuid();
			AddEquation(called, "ANSWER0 = SOURCE0 + 1", 1);
			int calling = AddEquation(NewGuid(), "Eqn(\"" + called + "\", ANSWER1)\r\nANSWER0 = ANSWER1 * 2", 1);
			CFileFrame frame = Frame(Status(JR1000, Channel(0, true, 1, calling)), ParseOptionsKey.LoadForRealtime);
			CLogger logger = frame.Logger[0];
			// the called equation is loaded with the one that calls it
			Assert.True(logger.CheckEquation(called));
			Assert.True(logger.SetLoggerRealtimeRawData(new ushort[] { 5 }));
			// Raw 5 plus 1 gives 6, and 6*2 = 12.
			Assert.Equal(12, logger.GetLoggerRealtimeDoubles()[0], 6);

			string self = NewGuid();
			int recursive = AddEquation(self, "Eqn(\"" + self + "\", ANSWER1)\r\nANSWER0 = ANSWER1", 1);
			logger.Channel[0].Equation = recursive;
			// An equation that calls itself is refused when the equations are loaded, not when a
			// reading is calculated.
			Exception refused = Assert.Throws<Exception>(() => frame.InitializeEquations(0));
			Assert.Equal("The equation " + self + " calls itself.", refused.Message);
		}
	}
}
