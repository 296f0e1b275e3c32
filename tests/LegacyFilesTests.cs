using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ACR.PRIVONO.LegacyFiles;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using C1.Win.C1FlexGrid;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// Legacy files imported into a file frame, as the main program opens them (AppMain.GraphLoad):
	/// TRW/DTR, GPW, SMT and DTA files that the tests write in the layout the importers read. The
	/// equations come from the configuration database made by the setup step, and the equation
	/// dialog is answered as a user would.
	/// </summary>
	[Collection("TRPublic")]
	public class LegacyFilesTests : ProgramTest
	{
		private StatusBar m_Status = new StatusBar();
		private static readonly ResourceManager RM = new ResourceManager("ACR.PRIVONO.LegacyFiles.LocString", typeof(ImportTRW).Assembly);
		private static readonly HashSet<int> Added = new HashSet<int>();

		public LegacyFilesTests(TRPublicFixture fixture) : base(fixture)
		{
		}


		// A user equation of this number for one channel type, at the resolution of the shipped
		// logger types.
		private static int Equation(int number, int channelType, int unit, string source)
		{
			if (Added.Add(number))
			{
				Assert.True(Prefs.AddEquationToDB(new StruEquationInfo
				{
					EqnGUID = Guid.NewGuid().ToString("N"), EqnDescription = "Legacy " + number, EqnSource = source,
					EqnUnitNumber = unit, LoggerResolution = 0, EqnChannelType = channelType, EqnNumber = number
				}));
			}
			return number;
		}

		private const int RH = 2, RHUnit = 5;

		private int RhTenths
		{
			get { return Equation(61, RH, RHUnit, "ANSWER0 = SOURCE0 / 10"); }
		}

		/// <summary>
		/// A channel record of a TRW file; 65535 as an alarm means none.
		/// </summary>
		private sealed class TrwChannel
		{
			public byte Number;
			public ushort Equation;
			public string Description = "Channel";
			public double LowAlarm = 65535, HighAlarm = 65535, Low, Mid, High, Span;
			public short TComp;
			public ushort[] Readings;
		}

		// A TRW file as ImportTRW reads it: the header, one record per channel, the title and the
		// descriptions each ended by a zero at their offsets, then each channel's readings as one
		// block. Format 2 keeps the OWL range in the last 12 bytes of a channel record.
		private string Trw(string name, byte format, short logger, int serial, DateTime last, int interval, double period, string title, params TrwChannel[] channels)
		{
			string path = m_Fixture.Folder + name;
			int readings = channels[0].Readings.Length;
			long text = 96 + 100 * channels.Length;
			byte[] titleBytes = Encoding.GetEncoding("iso-8859-1").GetBytes(title + "\0\0");
			long offset = text + titleBytes.Length;
			long[] descriptions = new long[channels.Length];
			for (int i = 0; i < channels.Length; i++)
			{
				descriptions[i] = offset;
				offset += channels[i].Description.Length + 1;
			}
			using (BinaryWriter w = new BinaryWriter(File.Create(path), Encoding.ASCII))
			{
				w.Write((short)3);
				w.Write("secret    ".ToCharArray());
				w.Write((byte)0);
				w.Write(format);
				w.Write(logger);
				w.Write(serial);
				w.Write(last.ToOADate());
				w.Write(last.ToOADate());
				w.Write(last.ToOADate());
				w.Write((uint)readings);
				w.Write((uint)text);
				w.Write(interval);
				w.Write(period);
				w.Write((ushort)channels.Length);
				w.Write(new char[30]);
				for (int i = 0; i < channels.Length; i++)
				{
					TrwChannel c = channels[i];
					w.Write(c.Number);
					w.Write((byte)0);
					w.Write((ushort)0);
					w.Write((uint)(offset + i * readings * 2));
					w.Write(c.LowAlarm);
					w.Write(c.HighAlarm);
					w.Write((uint)descriptions[i]);
					w.Write(0.0);
					w.Write(100.0);
					w.Write(c.Equation);
					w.Write("EQU.EQN ".ToCharArray());
					w.Write(c.Low);
					w.Write(c.Mid);
					w.Write(c.High);
					w.Write(c.Span);
					w.Write(c.TComp);
					w.Write(1000f);
					w.Write(2f);
					w.Write(0.5f);
				}
				w.Write(titleBytes);
				foreach (TrwChannel c in channels)
				{
					w.Write(Encoding.GetEncoding("iso-8859-1").GetBytes(c.Description + "\0"));
				}
				foreach (TrwChannel c in channels)
				{
					foreach (ushort reading in c.Readings)
					{
						w.Write(reading);
					}
				}
			}
			return path;
		}

		private static readonly DateTime Last = new DateTime(2026, 3, 1, 8, 4, 0);

		private static ushort[] Raw(CLogger logger)
		{
			return logger.RawDataSet.Cast<ushort>().ToArray();
		}

		private static float[] Eng(CLogger logger, int channel)
		{
			return logger.Channel[channel].engDataSet.Cast<float>().ToArray();
		}

		/// <summary>
		/// Answers the dialogs the import opens: the equation dialog by choosing, in each row
		/// shown, the entry of its list given (-1: none) and pressing OK or Cancel; a message box by
		/// closing it. Keeps each row shown ("description|reason") and each message.
		/// </summary>
		private sealed class User : IDisposable
		{
			public readonly List<string> Shown = new List<string>();
			private readonly int[] m_Choices;
			private readonly bool m_Ok;
			private readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer { Interval = 50 };

			public User(bool ok, params int[] choices)
			{
				m_Ok = ok;
				m_Choices = choices;
				m_Timer.Tick += Answer;
				m_Timer.Start();
			}

			private void Answer(object sender, EventArgs e)
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (!form.Visible)
					{
						continue;
					}
					if (form is frmDuplicateEqn)
					{
						C1FlexGrid grid = form.Controls.OfType<C1FlexGrid>().Single();
						for (int row = 1; row < grid.Rows.Count; row++)
						{
							Shown.Add(grid[row, 1] + "|" + grid[row, 3]);
							int choice = row - 1 < m_Choices.Length ? m_Choices[row - 1] : -1;
							if (choice >= 0)
							{
								// what the row's equation list stores when an entry is picked
								grid[row, 2] = choice;
							}
						}
						form.Controls.OfType<Button>().Single(b => b.DialogResult == (m_Ok ? DialogResult.OK : DialogResult.Cancel)).PerformClick();
						return;
					}
					FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					if (text != null)
					{
						Shown.Add((string)text.GetValue(form));
						form.Close();
						return;
					}
				}
			}

			public void Dispose()
			{
				m_Timer.Dispose();
			}
		}

		[Fact]
		public void ATrwFileOpensAsTheMainProgramOpensIt()
		{
			int equation = RhTenths;
			string path = Trw("boiler.trw", 2, 240, 4711, Last, 2, 30, "Boiler",
				new TrwChannel { Number = 0, Equation = (ushort)equation, Description = "Supply", Readings = new ushort[] { 100, 200, 300 } },
				new TrwChannel { Number = 1, Equation = (ushort)equation, Description = "Return", Readings = new ushort[] { 400, 500, 600 } });

			// AppMain.GraphLoad, TRW files
			CFileFrame frame = new CFileFrame();
			Assert.True(new ImportTRW().LoadTRW(new string[] { path }, ref frame, ref m_Status), string.Join("\n", m_Errors.ToArray()));
			Assert.True(frame.InitializeFileFrameGraph());
			Assert.Empty(m_Errors);
			Assert.Equal(RM.GetString("Done"), m_Status.Text);

			Assert.Equal(1, frame.NumberOfLoggers);
			CLogger logger = frame.Logger[0];
			Assert.Equal(701, logger.LoggerType);
			Assert.Equal(4711, logger.SerialNumber);
			Assert.Equal("4711", logger.LoggerName);
			// period times interval; the start is worked back from the last reading
			Assert.Equal(60, logger.SampleRate);
			Assert.Equal(Last.ToUniversalTime(), logger.GetEndTime());
			Assert.Equal(Last.AddMinutes(-2).ToUniversalTime(), logger.GetStartTime());
			Assert.Equal(new ushort[] { 100, 400, 200, 500, 300, 600 }, Raw(logger));
			Assert.Equal(2, logger.NumberOfChannels);
			Assert.Equal("Return", logger.Channel[1].ChannelDescription);
			Assert.Equal(1, logger.Channel[1].ChannelNumber);
			Assert.Equal(RH, logger.Channel[0].ChannelType);
			Assert.Equal(equation, logger.Channel[0].Equation);
			Assert.True(logger.Channel[0].Show && logger.Channel[1].Show);
			Assert.Equal(new float[] { 10, 20, 30 }, Eng(logger, 0));
			Assert.Equal(new float[] { 40, 50, 60 }, Eng(logger, 1));
			Assert.Equal("Boiler", frame.Graph.MainTitle);
		}

		[Theory]
		[InlineData(2, 240, 2, 8, 701)]
		[InlineData(2, 242, 2, 8, 704)]
		[InlineData(2, 250, 2, 8, 10)]
		[InlineData(12, 240, 2, 8, 2)]
		[InlineData(0, 1042, 2, 8, 805)]
		[InlineData(0, 1042, 2, 4, 806)]
		[InlineData(0, 1042, 1, 8, 1)]
		[InlineData(0, 7, 2, 8, 201)]
		[InlineData(5, 1042, 2, 8, 2)]
		public void TheLoggerTypeComesFromTheFormatAndLoggerCode(byte format, short code, int channels, double period, int type)
		{
			TrwChannel[] records = Enumerable.Range(0, channels).Select(i => new TrwChannel { Number = (byte)i, Equation = 99, Readings = new ushort[] { 1, 2 } }).ToArray();
			string path = Trw("type.trw", format, code, 1, Last, 1, period, "T", records);
			CFileFrame frame = new CFileFrame();
			using (new User(true))
			{
				Assert.True(new ImportTRW().LoadTRW(new string[] { path }, ref frame, ref m_Status));
			}
			Assert.Equal(type, frame.Logger[0].LoggerType);
		}

		[Fact]
		public void AnEquationNumberedFrom100To199OrNotFoundIsChosenInTheDialog()
		{
			int numbered150 = Equation(150, 3, 4, "ANSWER0 = SOURCE0");
			// an equation only for an internal channel type does not count for a TRW channel
			int internalOnly = Equation(62, 330, 12, "ANSWER0 = SOURCE0");
			int found = RhTenths;
			string path = Trw("choose.trw", 2, 240, 7, Last, 1, 60, "Choose",
				new TrwChannel { Number = 0, Equation = (ushort)numbered150, Description = "Current", Readings = new ushort[] { 1, 2 } },
				new TrwChannel { Number = 1, Equation = (ushort)internalOnly, Description = "Board", Readings = new ushort[] { 3, 4 } },
				new TrwChannel { Number = 2, Equation = (ushort)found, Description = "Humidity", Readings = new ushort[] { 50, 60 } });
			CFileFrame frame = new CFileFrame();
			User user = new User(true, 0, -1);
			using (user)
			{
				Assert.True(new ImportTRW().LoadTRW(new string[] { path }, ref frame, ref m_Status));
			}
			// one dialog for the file, listing only the channels in question
			Assert.Equal(new[] { "Current|" + RM.GetString("Duplicated"), "Board|" + RM.GetString("Missing") }, user.Shown);
			CLogger logger = frame.Logger[0];
			Assert.Equal(3, logger.Channel[0].ChannelType);
			Assert.Equal(numbered150, logger.Channel[0].Equation);
			Assert.True(logger.Channel[0].Show);
			// no equation chosen: the channel is kept hidden, of no type, with its file's number
			Assert.False(logger.Channel[1].Show);
			Assert.Equal(0, logger.Channel[1].ChannelType);
			Assert.Equal(internalOnly, logger.Channel[1].Equation);
			Assert.Equal(RH, logger.Channel[2].ChannelType);
			Assert.Equal(new float[] { 5, 6 }, Eng(logger, 2));
		}

		[Fact]
		public void CancellingTheDialogStopsTheImport()
		{
			string first = Trw("cancel1.trw", 2, 240, 8, Last, 1, 60, "One", new TrwChannel { Equation = 99, Readings = new ushort[] { 1, 2 } });
			string second = Trw("cancel2.trw", 2, 240, 9, Last, 1, 60, "Two", new TrwChannel { Equation = (ushort)RhTenths, Readings = new ushort[] { 1, 2 } });
			CFileFrame frame = new CFileFrame();
			using (new User(false))
			{
				Assert.False(new ImportTRW().LoadTRW(new string[] { first, second }, ref frame, ref m_Status));
			}
			// the logger of the first file was added before the dialog and stays, without channels
			Assert.Equal(1, frame.NumberOfLoggers);
			Assert.Equal(0, frame.Logger[0].NumberOfChannels);
		}

		[Fact]
		public void AChannelTakesItsAlarmsCalibrationAndRangeFromItsRecord()
		{
			int flash = Equation(63, (int)ChannelTypeKey.srpFlash, 1, "ANSWER0 = SOURCE0");
			string path = Trw("alarms.trw", 2, 240, 10, Last, 1, 60, "Alarms",
				new TrwChannel { Number = 3, Equation = (ushort)flash, LowAlarm = 65535, HighAlarm = 30, Low = 2, Mid = 3, High = 4, Span = 5, TComp = 1, Readings = new ushort[] { 1 } },
				new TrwChannel { Number = 4, Equation = (ushort)RhTenths, Low = 2, Readings = new ushort[] { 1 } });
			CFileFrame frame = new CFileFrame();
			Assert.True(new ImportTRW().LoadTRW(new string[] { path }, ref frame, ref m_Status));
			CLogger logger = frame.Logger[0];
			CLogger.CChannel flashChannel = logger.Channel[0];
			Assert.Equal(3, flashChannel.ChannelNumber);
			Assert.False(flashChannel.AlarmLowEnabled);
			Assert.Equal(0f, flashChannel.AlarmLow);
			Assert.True(flashChannel.AlarmHighEnabled);
			Assert.Equal(30f, flashChannel.AlarmHigh);
			Assert.True(flashChannel.AlarmPlotLine);
			Assert.False(logger.Channel[1].AlarmPlotLine);
			// the raw voltage input keeps its low calibration times 6.4, other types as stored
			Assert.Equal(12.8, flashChannel.LowCalibration, 6);
			Assert.Equal(2, logger.Channel[1].LowCalibration);
			Assert.Equal(3, flashChannel.MidCalibration);
			Assert.Equal(4, flashChannel.HighCalibration);
			Assert.Equal(5, flashChannel.ExtCalibration);
			Assert.Equal(1, flashChannel.GetCompensationChannel());
			// format 2 files carry the OWL range of the first channel for the whole logger
			Assert.Equal(1000, logger.RangeResistor);
			Assert.Equal(2, logger.RangeGain);
			Assert.Equal(0.5, logger.RangeOffset);
		}

		[Fact]
		public void TheTitlesOfSeveralFilesAreJoinedAndAFileWithoutOneGivesItsSerialNumber()
		{
			string first = Trw("first.trw", 2, 240, 11, Last, 1, 60, "Boiler", new TrwChannel { Equation = (ushort)RhTenths, Readings = new ushort[] { 1, 2 } });
			string second = Trw("second.dtr", 2, 240, 4712, Last, 1, 60, "", new TrwChannel { Equation = (ushort)RhTenths, Readings = new ushort[] { 3, 4 } });
			CFileFrame frame = new CFileFrame();
			Assert.True(new ImportTRW().LoadTRW(new string[] { first, second }, ref frame, ref m_Status));
			Assert.Equal(2, frame.NumberOfLoggers);
			Assert.Equal("Boiler - 4712", frame.Graph.MainTitle);
			Assert.Equal(new float[] { 0.3f, 0.4f }, Eng(frame.Logger[1], 0));
		}

		[Fact]
		public void AccentedTitlesAndDescriptionsAreReadOneByteAChar()
		{
			string path = Trw("cafe.trw", 2, 240, 4713, Last, 1, 60, "Café", new TrwChannel { Equation = (ushort)RhTenths, Description = "Entrée", Readings = new ushort[] { 1, 2 } });
			CFileFrame frame = new CFileFrame();
			Assert.True(new ImportTRW().LoadTRW(new string[] { path }, ref frame, ref m_Status));
			Assert.Equal("Café", frame.Graph.MainTitle);
			Assert.Equal("Entrée", frame.Logger[0].Channel[0].ChannelDescription);
			// the data folder lists it by the same title
			Preferences.StruDLFTRWInfo info;
			Assert.True(Prefs.GetDataFileInfo(path, out info));
			Assert.Equal("Café", info.GraphTitle);
		}

		// A GPW file as ImportGPW reads it: the header with its font and window, the data folder
		// and TRW file names (each followed by the digits of the channels to show), the records,
		// a zero, and the trailer of titles with its length last.
		private string Gpw(short version, DateTime zoomStart, DateTime zoomEnd, string files, Action<BinaryWriter> records = null, string trailer = "-1\0Boiler room\0")
		{
			string path = m_Fixture.Folder + "view.gpw";
			using (BinaryWriter w = new BinaryWriter(File.Create(path), Encoding.ASCII))
			{
				w.Write(version);
				w.Write(zoomStart.ToOADate());
				w.Write(zoomEnd.ToOADate());
				Font(w, 10, "Arial", 0);
				w.Write((byte)1);
				w.Write((short)0);
				w.Write(new float[] { 0, 0, 8000, 6000 }.SelectMany(BitConverter.GetBytes).ToArray());
				w.Write((byte)0);
				w.Write(Encoding.ASCII.GetBytes(m_Fixture.Folder + "\r" + files + "\0"));
				// a title record: the first one sets the title font, size 9 read as 14
				w.Write((byte)84);
				w.Write((short)9);
				w.Write(0f);
				w.Write(0f);
				Font(w, 9, "Arial", 1 | 2);
				if (records != null)
				{
					records(w);
				}
				w.Write((byte)0);
				byte[] trailerBytes = Encoding.GetEncoding("iso-8859-1").GetBytes(trailer);
				w.Write(trailerBytes);
				w.Write((short)trailerBytes.Length);
			}
			return path;
		}

		private static void Font(BinaryWriter w, float size, string name, short style)
		{
			w.Write(size);
			w.Write((short)name.Length);
			w.Write(name.ToCharArray());
			w.Write(style);
			w.Write(0);
		}

		[Fact]
		public void AGpwFileOpensItsTrwFilesWithTheChannelsZoomAndTitlesItSaved()
		{
			Trw("Boiler.trw", 2, 240, 12, Last, 1, 60, "Boiler",
				new TrwChannel { Number = 0, Equation = (ushort)RhTenths, Readings = new ushort[] { 1, 2, 3, 4, 5 } },
				new TrwChannel { Number = 1, Equation = (ushort)RhTenths, Readings = new ushort[] { 6, 7, 8, 9, 10 } });
			// the readings run from 8:00 to 8:04; the saved view from 8:01 to 8:03
			string path = Gpw(102, Last.AddMinutes(-3), Last.AddMinutes(-1), "Boiler.trw1");
			CFileFrame frame = new CFileFrame();
			// AppMain.GraphLoad, GPW files
			Assert.True(new ImportGPW().LoadGPW(path, ref frame, ref m_Status), string.Join("\n", m_Errors.ToArray()));
			Assert.Empty(m_Errors);
			CLogger logger = frame.Logger[0];
			Assert.False(logger.Channel[0].Show);
			Assert.True(logger.Channel[1].Show);
			Assert.Equal(new float[] { 0.6f, 0.7f, 0.8f, 0.9f, 1 }, Eng(logger, 1));
			Assert.False(frame.NewGraph);
			Assert.Equal(1, frame.Graph.ZoomStyle);
			// the graph's scroll position is 1-based: the second sample, 8:01
			Assert.Equal(2, frame.Graph.ZoomHorScrollPos);
			Assert.Equal(3, frame.Graph.ZoomPointsToGraph);
			Assert.Equal(14, frame.Graph.FontMainTitle.Size);
			Assert.Equal(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, frame.Graph.FontMainTitle.Style);
			Assert.Equal("Boiler room", frame.Graph.MainTitle);
		}

		[Fact]
		public void ALineStyleRecordNumbersTheShownLinesEvenAfterOneIsHidden()
		{
			Trw("Boiler.trw", 2, 240, 12, Last, 1, 60, "Boiler",
				new TrwChannel { Number = 0, Equation = (ushort)RhTenths, Readings = new ushort[] { 1, 2 } },
				new TrwChannel { Number = 1, Equation = (ushort)RhTenths, Readings = new ushort[] { 3, 4 } },
				new TrwChannel { Number = 2, Equation = (ushort)RhTenths, Readings = new ushort[] { 5, 6 } });
			// the default record, then line 1 hidden, line 2 in style 2 and line 3 in style 3
			string path = Gpw(102, Last, Last, "Boiler.trw", w =>
			{
				foreach (short[] line in new[] { new short[] { 0, 1 }, new short[] { 1, 0 }, new short[] { 2, 2 }, new short[] { 3, 3 } })
				{
					w.Write((byte)108);
					w.Write(line[0]);
					w.Write(line[1]);
					w.Write((short)0);
				}
			});
			CFileFrame frame = new CFileFrame();
			Assert.True(new ImportGPW().LoadGPW(path, ref frame, ref m_Status));
			CLogger logger = frame.Logger[0];
			Assert.False(logger.Channel[0].Show);
			Assert.Equal(1, logger.Channel[1].LineStyle);
			Assert.Equal(2, logger.Channel[2].LineStyle);
		}

		[Fact]
		public void AnAccentedGpwTitleIsReadOneByteAChar()
		{
			Trw("Boiler.trw", 2, 240, 12, Last, 1, 60, "Boiler", new TrwChannel { Equation = (ushort)RhTenths, Readings = new ushort[] { 1, 2 } });
			string path = Gpw(102, Last, Last, "Boiler.trw", null, "-1\0Kälte\0");
			CFileFrame frame = new CFileFrame();
			Assert.True(new ImportGPW().LoadGPW(path, ref frame, ref m_Status), string.Join("\n", m_Errors.ToArray()));
			Assert.Equal("Kälte", frame.Graph.MainTitle);
		}

		[Fact]
		public void AGpwCommentIsPlacedAtItsLocalTimeInTheReadings()
		{
			Trw("Boiler.trw", 2, 240, 12, Last, 1, 60, "Boiler", new TrwChannel { Equation = (ushort)RhTenths, Readings = new ushort[] { 1, 2, 3, 4, 5 } });
			// a pointer on axis 0 at 8:02 local time, the middle of the readings from 8:00 to 8:04
			string path = Gpw(102, Last, Last, "Boiler.trw", w =>
			{
				w.Write((byte)67);
				Font(w, 9, "Arial", 0);
				w.Write(0f);
				w.Write(0f);
				w.Write((short)0);
				w.Write((short)0);
				w.Write(100f);
				w.Write(0f);
				w.Write(Last.AddMinutes(-2).ToOADate());
				w.Write(Encoding.ASCII.GetBytes("Check\0"));
			});
			CFileFrame frame = new CFileFrame();
			Assert.True(new ImportGPW().LoadGPW(path, ref frame, ref m_Status));
			CGraph.CComments comment = new CGraph.CComments();
			Assert.True(frame.Graph.GetComment(0, ref comment));
			Assert.Equal(2, comment.X);
			Assert.Equal("|H2.5|100|Check", comment.Text);
		}

		[Fact]
		public void AGpwFileOlderThanVersion102IsRefused()
		{
			string path = Gpw(101, Last, Last, "boiler.trw");
			CFileFrame frame = new CFileFrame();
			User user = new User(true);
			using (user)
			{
				Assert.False(new ImportGPW().LoadGPW(path, ref frame, ref m_Status));
			}
			Assert.Equal(new[] { RM.GetString("GPWVersion") }, user.Shown);
			Assert.Equal(0, frame.NumberOfLoggers);
		}

		// An SMT file as ImportSMT reads it: title, ID, times, rate, count, scale, data start and
		// alarms, description, each at its fixed offset, then the readings as floats.
		private string Smt(string name, string title, string id, DateTime start, byte scale, float high, float low, string description, params float[] readings)
		{
			string path = m_Fixture.Folder + name;
			byte[] file = new byte[432 + 4 * readings.Length];
			Encoding.ASCII.GetBytes(title).CopyTo(file, 6);
			Encoding.ASCII.GetBytes(id).CopyTo(file, 297);
			BitConverter.GetBytes(start.ToOADate()).CopyTo(file, 345);
			BitConverter.GetBytes(start.AddMinutes(readings.Length - 1).ToOADate()).CopyTo(file, 353);
			BitConverter.GetBytes(1.0 / 1440).CopyTo(file, 361);
			BitConverter.GetBytes(readings.Length).CopyTo(file, 369);
			file[377] = scale;
			BitConverter.GetBytes(433).CopyTo(file, 378);
			BitConverter.GetBytes(high).CopyTo(file, 382);
			BitConverter.GetBytes(low).CopyTo(file, 386);
			Encoding.ASCII.GetBytes(description).CopyTo(file, 416);
			for (int i = 0; i < readings.Length; i++)
			{
				BitConverter.GetBytes(readings[i]).CopyTo(file, 432 + 4 * i);
			}
			File.WriteAllBytes(path, file);
			return path;
		}

		[Fact]
		public void AnSmtFileGivesOneLoggerOfItsReadingsInHalfDegreesFromMinus40()
		{
			DateTime start = new DateTime(2026, 3, 1, 8, 0, 0);
			string fahrenheit = Smt("freezer.smt", "Freezer", "00FF", start, 1, 85, 0, "Probe", 77, 212, 32);
			string kelvin = Smt("oven.smt", "Oven", "0100", start, 2, 30, -40, "Air", 298.15f);
			CFileFrame frame = new CFileFrame();
			using (new User(true))
			{
				Assert.True(new ImportSMT().LoadSMT(new string[] { fahrenheit, kelvin }, ref frame, ref m_Status));
			}
			Assert.Equal(2, frame.NumberOfLoggers);
			CLogger logger = frame.Logger[0];
			Assert.Equal(101, logger.LoggerType);
			Assert.Equal(255, logger.SerialNumber);
			Assert.Equal("00FF", logger.LoggerName);
			Assert.Equal(60, logger.SampleRate, 3);
			Assert.Equal(start.ToUniversalTime(), logger.GetStartTime());
			Assert.Equal(start.AddMinutes(2).ToUniversalTime(), logger.GetEndTime());
			Assert.Equal("Probe", logger.Channel[0].ChannelDescription);
			// 25 C is code 130; above 85 C is 64000; 0 C is code 80
			Assert.Equal(new ushort[] { 130 * 256, 64000, 80 * 256 }, Raw(logger));
			Assert.Equal(new ushort[] { 130 * 256 }, Raw(frame.Logger[1]));
			// an alarm at the limits of the sensor, 85 C or -40 C, is off
			Assert.False(logger.Channel[0].AlarmHighEnabled);
			Assert.True(logger.Channel[0].AlarmLowEnabled);
			Assert.True(frame.Logger[1].Channel[0].AlarmHighEnabled);
			Assert.False(frame.Logger[1].Channel[0].AlarmLowEnabled);
			Assert.Equal("Freezer - Oven", frame.Graph.MainTitle);
		}

		private string Dta(string name, params string[] lines)
		{
			string path = m_Fixture.Folder + name;
			File.WriteAllLines(path, lines);
			return path;
		}

		private static readonly string[] DtaHeader = { "SMT", "1A2B", "MIN", "5", "4", "3", "1", "2026", "8", "00", "00", "-", "-", "-", "-", "-", "-" };

		[Fact]
		public void ADtaFileIsReadLineByLineWithEachReadingUnderItsNumber()
		{
			string path = Dta("probe.dta", DtaHeader.Concat(new[] { "1\t25.3", "2 -40", "3\t90", "5\t10" }).ToArray());
			CFileFrame frame = new CFileFrame();
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
			try
			{
				using (new User(true))
				{
					Assert.True(new ImportDTA().LoadDTA(new string[] { path }, ref frame, ref m_Status));
				}
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
			CLogger logger = frame.Logger[0];
			Assert.Equal(101, logger.LoggerType);
			Assert.Equal(0x1A2B, logger.SerialNumber);
			Assert.Equal("1A2B", logger.LoggerName);
			// 5 minutes; the date parts joined month/day/year, read so on a day-first machine too
			Assert.Equal(300, logger.SampleRate);
			DateTime start = new DateTime(2026, 3, 1, 8, 0, 0).ToUniversalTime();
			Assert.Equal(start, logger.GetStartTime());
			Assert.Equal(start.AddMinutes(15), logger.GetEndTime());
			Assert.Equal("Temperature", logger.Channel[0].ChannelDescription);
			// 25.3 C is code 130; -40 C is 0; above 85 C is 64000; a reading under another number
			// counts as 0 C
			Assert.Equal(new ushort[] { 130 * 256, 0, 64000, 80 * 256 }, Raw(logger));
			Assert.Equal(new float[] { 25, -40, 85, 0 }, Eng(logger, 0));
			Assert.Equal("1A2B", frame.Graph.MainTitle);
		}

		[Fact]
		public void SmtAndTrwFilesOfTheImportersLoggerTypesShowTheirReadings()
		{
			string smt = Smt("fridge.smt", "Fridge", "01", Last, 0, 85, -40, "Air", 25, 90, -40);
			string trw = Trw("types.trw", 0, 7, 14, Last, 1, 60, "T", new TrwChannel { Equation = (ushort)RhTenths, Readings = new ushort[] { 10 } });
			CFileFrame frame = new CFileFrame();
			// no equation dialog: it would be cancelled
			using (new User(false))
			{
				Assert.True(new ImportSMT().LoadSMT(new string[] { smt }, ref frame, ref m_Status));
				Assert.True(new ImportTRW().LoadTRW(new string[] { trw }, ref frame, ref m_Status));
			}
			Assert.Empty(m_Errors);
			// degrees C in half degrees from -40, 85 C the top of the scale
			Assert.True(frame.Logger[0].Channel[0].Show);
			Assert.Equal(new float[] { 25, 85, -40 }, Eng(frame.Logger[0], 0));
			Assert.Equal(201, frame.Logger[1].LoggerType);
			Assert.Equal(new float[] { 1 }, Eng(frame.Logger[1], 0));
		}

		[Fact]
		public void TheDataFolderReadsAFileUnderItsNameAsGiven()
		{
			string smt = Smt("Cellar.smt", "Cellar", "02", Last, 0, 85, -40, "Air", 20);
			// AppMain.DisplayDataFiles, a file chosen in the data folder
			Preferences.StruDLFTRWInfo info;
			Assert.True(Prefs.GetDataFileInfo(smt, out info));
			Assert.Equal("Cellar", info.GraphTitle);
			// a .gpw lists the loggers of the .trw files it names, found under their names as given
			Trw("Boiler.trw", 2, 240, 12, Last, 1, 60, "Boiler", new TrwChannel { Equation = (ushort)RhTenths, Readings = new ushort[] { 1 } });
			Assert.True(Prefs.GetDataFileInfo(Gpw(102, Last, Last, "Boiler.trw1"), out info));
			Assert.Single(info.Loggers);
		}

		[Fact]
		public void AFileShorterThanItsHeaderSaysIsRefused()
		{
			string trw = Trw("short.trw", 2, 240, 13, Last, 1, 60, "Short", new TrwChannel { Equation = (ushort)RhTenths, Readings = new ushort[] { 1 } });
			byte[] header = File.ReadAllBytes(trw);
			BitConverter.GetBytes(100000u).CopyTo(header, 44);
			File.WriteAllBytes(trw, header);
			string smt = Smt("short.smt", "Short", "01", Last, 0, 85, -40, "Air", 20);
			byte[] smtBytes = File.ReadAllBytes(smt);
			BitConverter.GetBytes(1000).CopyTo(smtBytes, 369);
			File.WriteAllBytes(smt, smtBytes);
			string dta = Dta("long.dta", DtaHeader.Select((line, i) => i == 4 ? "2049" : line).ToArray());

			CFileFrame frame = new CFileFrame();
			m_Status.Text = "Loading";
			Assert.False(new ImportTRW().LoadTRW(new string[] { trw }, ref frame, ref m_Status));
			Assert.Equal("", m_Status.Text);
			Assert.False(new ImportSMT().LoadSMT(new string[] { smt }, ref frame, ref m_Status));
			Assert.False(new ImportDTA().LoadDTA(new string[] { dta }, ref frame, ref m_Status));
			Assert.Equal(3, m_Errors.Count);
			Assert.All(m_Errors.Cast<string>(), error => Assert.Contains("InvalidDataException", error));
			Assert.Equal(0, frame.NumberOfLoggers);
		}
	}
}
