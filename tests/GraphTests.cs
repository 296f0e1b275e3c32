/*
 * Tests the graph window on data files made in the test, checking what reaches the chart, the data
 * table and the statistics table. DataFile writes a two-channel logger to a .dlf file and returns
 * a frame freshly loaded from that file, and Showing opens a GraphForm on it, runs the check, then
 * disposes it. Many tests reach the form's private command handlers and fields by reflection.
 * Modal dialogs are answered by a WinForms timer, whose ticks run inside the dialog's message
 * loop. Errors land in the shared m_Errors list, which most tests expect to stay empty.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using C1.Win.C1FlexGrid;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// The graph window as the main program opens it on a data file (AppMain.GraphLoad, then
	/// FormMain.GraphShowHandler): the readings reach the chart, the data table and the
	/// statistics table.
	/// </summary>
	[Collection("TRPublic")]
	public class GraphTests : ProgramTest
	{
		public GraphTests(TRPublicFixture fixture) : base(fixture)
		{
		}


		// A downloaded two-channel logger saved as a .dlf file (as FileFramesTests makes one),
		// then loaded as AppMain.GraphLoad does.
		private CFileFrame DataFile(string name, ushort[] raw)
		{
			// Logger header with both channels enabled, a 60 s sample rate and a start of 8:00
			// stored as an OLE Automation date. Raw readings are interleaved one value per channel
			// per sample, so { 100, 5, 300, 9 } means Flow 100, 300 and Return 5, 9.
			string status = "<Logger>\r\n<SN>4711</SN>\r\n<Name>Boiler</Name>\r\n<Type>801</Type>\r\n<SampleRate>60</SampleRate>\r\n"
				+ "<StartTime>" + new DateTime(2026, 3, 1, 8, 0, 0).ToOADate() + "</StartTime>\r\n<RangeSize>0</RangeSize>\r\n"
				+ "<Channel Number=\"0\">\r\n<Enabled>True</Enabled>\r\n<Description>Flow</Description>\r\n<ChType>1</ChType>\r\n<Equation>0</Equation>\r\n</Channel>\r\n"
				+ "<Channel Number=\"1\">\r\n<Enabled>True</Enabled>\r\n<Description>Return</Description>\r\n<ChType>1</ChType>\r\n<Equation>0</Equation>\r\n</Channel>\r\n</Logger>";
			CFileFrame frame = new CFileFrame();
			frame.SetNumberOfLoggers(1);
			frame.Logger[0].XMLStatus = status;
			// Steps run in this order: status parsed, equations set up, raw data added, graph
			// built, then saved.
			Assert.True(frame.Logger[0].ParseXML(ParseOptionsKey.LoadAll));
			Assert.True(frame.InitializeEquations(0));
			frame.Logger[0].AddRawData(raw);
			frame.BuildGraphInternally = true;
			Assert.True(frame.InitializeFileFrameGraph());
			string path = m_Fixture.Folder + name;
			// On failure the message lists the errors collected so far.
			Assert.True(frame.Save(path), string.Join("\n", m_Errors.ToArray()));

			// The frame handed back is the one read back from disk, so each test checks what
			// survives Save and Load; the graph is built again after loading.
			CFileFrame read = new CFileFrame();
			Assert.True(read.Load(new string[] { path }, false), string.Join("\n", m_Errors.ToArray()));
			Assert.True(read.InitializeFileFrameGraph());
			return read;
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all nested controls; First throws if no control has the name, and the cast
			// throws if it has another type.
			return (T)parent.Controls.Find(name, true).First();
		}

		// The graph window of the frame, shown as GraphShowHandler shows it, for the test; then closed.
		private static void Showing(CFileFrame frame, Action<GraphForm> test)
		{
			GraphForm graph = new GraphForm(ref frame);
			try
			{
				graph.Show();
				// Lets the messages queued by Show (load, layout, paint) run before the check.
				Application.DoEvents();
				test(graph);
			}
			finally
			{
				// A test may already have closed and disposed the window, as the File > Close test
				// does.
				if (!graph.IsDisposed)
					graph.Dispose();
			}
		}

		[Fact]
		public void AGraphWindowShowsTheFilesReadingsInItsTables()
		{
			CFileFrame frame = DataFile("graph.dlf", new ushort[] { 100, 5, 300, 9, 200, 7 });
			Showing(frame, graph =>
			{
				Assert.Empty(m_Errors);
				Assert.Equal(frame.FileName, graph.Text);

				C1FlexGrid data = Find<C1FlexGrid>(graph, "fgData");
				// A header row plus one row per sample: three samples from six interleaved values.
				Assert.Equal(4, data.Rows.Count);
				Assert.Equal("Time", data[0, 1]);
				Assert.StartsWith("Flow", (string)data[0, 2]);
				// Row 2 is the second sample, one 60 s step after the start, shown in local time.
				Assert.Equal(frame.GetTimeStamp(frame.Logger[0].GetStartTime().AddMinutes(1).ToLocalTime(), " "), data[2, 1]);
				Assert.Equal(300, Convert.ToDouble(data[2, 2]), 3);
				Assert.Equal(9, Convert.ToDouble(data[2, 3]), 3);

				// one logger: its title, details and channel header rows, then one row a channel
				C1FlexGrid stats = Find<C1FlexGrid>(graph, "fgStats");
				// Rows 4 and 5 are the Flow and Return channels; in columns 4 to 6 they show 100,
				// 300, 200 and 5, 9, 7 for those readings.
				Assert.EndsWith("4711 - Boiler", (string)stats[0, 0]);
				Assert.Equal("60", stats[2, 2]);
				Assert.Equal("Flow", stats[4, 2]);
				Assert.Equal(new double[] { 100, 300, 200 }, new[] { 4, 5, 6 }.Select(c => Convert.ToDouble(stats[4, c])).ToArray());
				Assert.Equal(new double[] { 5, 9, 7 }, new[] { 4, 5, 6 }.Select(c => Convert.ToDouble(stats[5, c])).ToArray());
			});
		}
		[Fact]
		public void TheStatisticsPageStillShowsAfterTheTableIsMaximized()
		{
			CFileFrame frame = DataFile("table.dlf", new ushort[] { 100, 5, 300, 9 });
			Showing(frame, graph =>
			{
				// View > Table maximized
				typeof(GraphForm).GetMethod("c1Command68_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(graph, new object[] { null, null });
				Application.DoEvents();
				Assert.True(Find<C1FlexGrid>(graph, "fgStats").Visible);
				Assert.Empty(m_Errors);
			});
		}
		[Fact]
		public void EditingACommentChangesItsTextAndKeepsItsPosition()
		{
			CFileFrame frame = DataFile("comment.dlf", new ushort[] { 100, 5, 300, 9 });
			// Comment text is kept as bar-separated fields; the dialog shows only the last field,
			// and editing replaces only that field.
			frame.Graph.AddComment(0, 0, "|H3.00|192.88|Valve opened", 2, CommentTypeKey.SubString, 305);
			GraphForm graph = new GraphForm(ref frame);
			string shown = null;
			// The Edit command opens CommentsForm modally, so Invoke below returns only after the
			// dialog closes; this timer ticks inside that modal loop, types the new text and
			// presses the first button.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				CommentsForm form = Application.OpenForms.OfType<CommentsForm>().FirstOrDefault();
				// Ticks that come before the dialog opens do nothing.
				if (form == null) return;
				// Stopped first so a later tick cannot answer a second time.
				timer.Stop();
				TextBox text = form.Controls.OfType<TextBox>().First();
				shown = text.Text;
				text.Text = "Valve shut";
				form.Controls.OfType<Button>().First().PerformClick();
			};
			try
			{
				graph.Show();
				Application.DoEvents();
				// as the right-click menu sets it on the comment, then its Edit command
				GraphForm.CCommentInfoClass info = (GraphForm.CCommentInfoClass)typeof(GraphForm).GetField("CommentInfo", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(graph);
				info.myAddingComment = false;
				info.myCommentIndex = 0;
				info.myCommentText = "|H3.00|192.88|Valve opened";
				// Started just before the command so it only answers this dialog.
				timer.Start();
				typeof(GraphForm).GetMethod("c1Command38_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(graph, new object[] { null, null });
				Assert.Equal("Valve opened", shown);
				CGraph.CComments comment = new CGraph.CComments();
				Assert.True(frame.Graph.GetComment(0, ref comment));
				Assert.Equal("|H3.00|192.88|Valve shut", comment.Text);
				Assert.Empty(m_Errors);
			}
			finally
			{
				timer.Dispose();
				graph.Dispose();
			}
		}
		[Fact]
		public void SavingKeepsTheTextOfACommentOnAHiddenChannel()
		{
			CFileFrame frame = DataFile("hidden.dlf", new ushort[] { 100, 5, 300, 9 });
			// The comment sits on channel 1, which is hidden before the window opens.
			frame.Logger[0].Channel[1].Show = false;
			frame.Graph.AddComment(0, 1, "|H3.00|192.88|Valve opened", 2, CommentTypeKey.SubString, 305);
			Showing(frame, graph =>
			{
				// the graph's File > Save command
				typeof(GraphForm).GetMethod("c1Command53_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(graph, new object[] { null, null });
				CGraph.CComments comment = new CGraph.CComments();
				Assert.True(frame.Graph.GetComment(0, ref comment));
				Assert.Equal("|H3.00|192.88|Valve opened", comment.Text);
			});
		}
		[Fact]
		public void APrintedPageCarriesTheGraph()
		{
			CFileFrame frame = DataFile("print.dlf", new ushort[] { 100, 5, 300, 9, 200, 7 });
			Showing(frame, graph =>
			{
				// the page the printer asks for once the Print command's dialog is closed with OK,
				// drawn on a bitmap in place of a printer
				PrintDocument document = (PrintDocument)typeof(GraphForm).GetField("printDocument1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(graph);
				// The page is drawn on a white bitmap; the margin rectangle lies inside the page
				// bounds.
				Bitmap page = new Bitmap(850, 1100);
				using (Graphics g = Graphics.FromImage(page))
				{
					g.Clear(Color.White);
					PrintPageEventArgs args = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null);
					// OnPrintPage is protected; it raises PrintPage, whose handler in the form
					// draws the page.
					typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(document, new object[] { args });
				}
				Assert.Empty(m_Errors);
				Color line = frame.Logger[0].Channel[0].LineColor;
				bool drawn = false;
				// The search steps two pixels at a time and stops at the first pixel in channel
				// 0's line colour.
				for (int x = 0; x < page.Width && !drawn; x += 2)
					for (int y = 0; y < page.Height && !drawn; y += 2)
						drawn = page.GetPixel(x, y).ToArgb() == line.ToArgb();
				Assert.True(drawn);
			});
		}
		[Fact]
		public void AFileWithoutABuiltGraphGetsNoWindow()
		{
			CFileFrame frame = new CFileFrame();
			frame.SetNumberOfLoggers(1);
			// With one logger but no graph built, the constructor throws a plain Exception whose
			// message is the GraphFo1 resource string.
			Exception refused = Assert.Throws<Exception>(() => new GraphForm(ref frame));
			Assert.Equal(new System.Resources.ResourceManager("ACR.PRIVONO.Graph.LocString", typeof(GraphForm).Assembly).GetString("GraphFo1"), refused.Message);
		}
		[Fact]
		public void TheGraphPreferencesApplyANewTitleToTheDocument()
		{
			CFileFrame frame = DataFile("prefs.dlf", new ushort[] { 100, 5, 300, 9 });
			// as the graph's Preferences command opens it (GraphForm c1Command36_Click)
			GraphPreferences prefs = new GraphPreferences(ref frame);
			bool uiChanged = false;
			// Set only if applying the preferences raises UIChanges_Required.
			prefs.UIChanges_Required += (s, e) => uiChanged = true;
			try
			{
				prefs.Show();
				Application.DoEvents();
				ACR.PRIVONO.TRPublic.GraphSettingsControl.GraphSettingsUC settings = prefs.Controls.Find("GUC", true).OfType<ACR.PRIVONO.TRPublic.GraphSettingsControl.GraphSettingsUC>().First();
				Assert.Equal(frame.Graph.MainTitle, settings.GetMainTitle());
				// The surrounding spaces are trimmed before the title reaches the graph.
				settings.SetMainTitle("  Boiler room  ");
				Find<Button>(prefs, "button2").PerformClick();
				Assert.Equal("Boiler room", frame.Graph.MainTitle);
				Assert.True(uiChanged);
				Assert.Empty(m_Errors);
			}
			finally
			{
				prefs.Dispose();
			}
		}

		// Answers each message box shown while the action runs by pressing the button named.
		private static void Answering(string button, Action action)
		{
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += (s, e) =>
				{
					// The matches are copied with ToArray first, because pressing a button closes
					// its box and changes OpenForms. Message boxes are recognised by their private
					// msgbox_text field; Single throws unless exactly one button has the given
					// text.
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic) != null).ToArray())
						box.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
				};
				timer.Start();
				action();
			}
		}

		[Fact]
		public void FileCloseStillClosesAGraphWhoseCloseWasCancelled()
		{
			CFileFrame frame = DataFile("close.dlf", new ushort[] { 100, 5, 300, 9 });
			Showing(frame, graph =>
			{
				// Marks unsaved changes, so File > Close prompts first.
				graph.DirtyFlag = true;
				// File > Close: the unsaved-changes prompt answered Cancel, then No
				C1.Win.C1Command.C1CommandLink link = (C1.Win.C1Command.C1CommandLink)typeof(GraphForm).GetField("c1CommandLink64", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(graph);
				// Gets the menu item for the command link from its private Items list.
				ToolStripItem close = ((System.Collections.Generic.List<ToolStripItem>)link.GetType().GetField("Items", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(link)).OfType<ToolStripMenuItem>().First();
				// Cancel leaves the window open and undisposed.
				Answering("Cancel", () => close.PerformClick());
				Assert.False(graph.IsDisposed);
				// No closes it without saving and disposes it, so Showing skips its own Dispose.
				Answering("No", () => close.PerformClick());
				Assert.True(graph.IsDisposed);
			});
		}

		[Fact]
		public void AGraphWindowOpensAtTheSavedSize()
		{
			CFileFrame frame = DataFile("size.dlf", new ushort[] { 100, 5, 300, 9 });
			// The preferences singleton is shared across tests, so its window state is put back
			// afterwards.
			FormWindowState state = Preferences.PrefsSingleton.GraphWindowState;
			// Normal state, so the saved width is what sizes the window.
			Preferences.PrefsSingleton.GraphWindowState = FormWindowState.Normal;
			Preferences.PrefsSingleton.GraphWindowWidth = 700;
			try
			{
				// saved at every close, so a size that grew at each opening would grow without end
				Showing(frame, graph => Assert.Equal(700, graph.Width));
			}
			finally
			{
				Preferences.PrefsSingleton.GraphWindowState = state;
			}
		}

		[Fact]
		public void AZoomedGraphScalesItsYAxisToThePointsShown()
		{
			// Four samples: Flow 100, 300, 200, 50 and Return 5, 9, 7, 1. The zoom keeps Flow 300,
			// 200 and Return 9, 7, so the axis should top out near 300 and bottom out near 7.
			CFileFrame frame = DataFile("zoom.dlf", new ushort[] { 100, 5, 300, 9, 200, 7, 50, 1 });
			// the zoom a .gpw file leaves (ImportGPW.LoadGPW): the second and third samples
			frame.Graph.ZoomHorScrollPos = 2;
			frame.Graph.ZoomPointsToGraph = 2;
			frame.Graph.ZoomStyle = 1;
			// Tells the window the graph is not new, so the zoom set here is used.
			frame.NewGraph = false;
			Showing(frame, graph =>
			{
				Gigasoft.ProEssentials.Pego chart = Find<Gigasoft.ProEssentials.Pego>(graph, "peGraph");
				// Selects axis 0, whose manual limits are read below.
				chart.PeGrid.WorkingAxis = 0;
				Assert.InRange(chart.PeGrid.Configure.ManualMaxY, 300, 330);
				Assert.InRange(chart.PeGrid.Configure.ManualMinY, -30, 7);
			});
		}

		[Fact]
		public void AGraphOfTwoLoggersDrawsTheSlowerLoggersLine()
		{
			// Only written to disk; the test loads it again later through frame.Load.
			DataFile("slow.dlf", new ushort[] { 100, 5, 300, 9, 200, 7 });
			// a second logger sampling every 30 s: the 60 s logger has a value at every other graph point
			CFileFrame fast = DataFile("fast.dlf", new ushort[] { 10, 1, 20, 2, 30, 3, 40, 4, 50, 5 });
			// The file made at 60 s is changed to 30 s with another serial number and saved again
			// under the same name.
			fast.Logger[0].SampleRate = 30;
			fast.Logger[0].SerialNumber = 4712;
			Assert.True(fast.Save(m_Fixture.Folder + "fast.dlf"), string.Join("\n", m_Errors.ToArray()));
			CFileFrame frame = new CFileFrame();
			// Both files are loaded into one frame as two loggers.
			Assert.True(frame.Load(new string[] { m_Fixture.Folder + "slow.dlf", m_Fixture.Folder + "fast.dlf" }, false), string.Join("\n", m_Errors.ToArray()));
			Assert.True(frame.InitializeFileFrameGraph());
			Showing(frame, graph =>
			{
				Gigasoft.ProEssentials.Pego chart = Find<Gigasoft.ProEssentials.Pego>(graph, "peGraph");
				Bitmap picture = new Bitmap(chart.Width, chart.Height);
				chart.DrawToBitmap(picture, new Rectangle(0, 0, chart.Width, chart.Height));
				// the plot area: its right and bottom edges are given as width and height
				Rectangle plot = chart.PeFunction.GetRectGraph();
				// Single throws unless exactly one logger samples at 60 s.
				Color line = frame.Logger.Single(l => l.SampleRate == 60).Channel[0].LineColor;
				bool drawn = false;
				// The scan keeps one pixel inside the plot edges, so the frame border is not
				// counted.
				for (int x = plot.Left + 1; x < plot.Width - 1 && !drawn; x++)
					for (int y = plot.Top + 1; y < plot.Height - 1 && !drawn; y++)
						drawn = picture.GetPixel(x, y).ToArgb() == line.ToArgb();
				Assert.True(drawn);
			});
		}
	}
}
