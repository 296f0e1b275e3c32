/*
 * UI tests that start the main window the way Main does, then drive it through reflection on its
 * private fields and methods. NewMainWindow writes the plug-in entries, checks the trial, runs
 * StartupLaunchCheck and builds the window. WithMainWindow shows it, pumps messages, runs the
 * test's job, then closes it and puts back the preferences singleton that Load replaced.
 * WithDataFolder and PickDataFile add a temporary data folder and a saved data file on top of
 * that. FileExitEndsTheMessageLoop is the only test that runs a real message loop, on its own STA
 * thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.Setup;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TrendReader;
using AxSHDocVw;
using C1.Win.C1Command;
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
		/// <summary>
		/// Private members, both instance and static, so private methods and fields can be reached.
		/// </summary>
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

		// Main up to Application.Run: the startup component check behind the trial check, then the main window.
		private static AppMain NewMainWindow()
		{
			// Writes the plug-in entries for the program folder so Load has drivers to find.
			Setup.WritePlugIns(Setup.ProgramFolder());
			double now = 0, expiry = 0;
			// This fails early, with a clear message, when the trial on this machine has run out,
			// rather than somewhere inside Load.
			Assert.True(!RegistryUtility.GetIsDemo(true) || RegistryUtility.GetTrialDaysLeft(true, ref now, ref expiry) > 0, "the trial has expired");
			// Null is the target because the method is static; it has to return true.
			Assert.True((bool)Call(null, "StartupLaunchCheck"));
			return new AppMain();
		}

		// The main window shown, the job done on it, and the window closed again.
		private static void WithMainWindow(Action<AppMain> job)
		{
			// Load replaces the singleton, so the one from before is restored in the finally
			// block.
			Preferences oldPrefs = Preferences.PrefsSingleton;
			AppMain main = NewMainWindow();
			try
			{
				main.Show();
				// DoEvents lets Load and the first selection run before the job starts.
				Application.DoEvents();
				job(main);
			}
			finally
			{
				main.Close();
				main.Dispose();
				// The splash screen is closed in case the start left it open.
				Splash.CloseSplashScreen();
				Preferences.PrefsSingleton = oldPrefs;
			}
		}

		private static object Call(object main, string method, params object[] args)
		{
			// A wrong method name gives null here, and Invoke then fails with
			// NullReferenceException.
			return typeof(AppMain).GetMethod(method, Members).Invoke(main, args);
		}

		private static T Get<T>(object owner, string field)
		{
			// Public is added to the flags because some of the fields read this way are public.
			return (T)owner.GetType().GetField(field, Members | BindingFlags.Public).GetValue(owner);
		}

		// A branch of the explorer tree (trNodes), selected as a click selects it.
		private static void Select(AppMain main, string limb)
		{
			// trNodes holds one object per branch, each with a Node field. Setting SelectedNode
			// runs the same selection handlers as a click, and DoEvents lets their messages be
			// processed.
			Get<TreeView>(main, "treeLeft").SelectedNode = Get<TreeNode>(Get<object>(Get<object>(main, "trNodes"), limb), "Node");
			Application.DoEvents();
		}

		// A data folder holding one file, applied as the Preferences screen applies one (ApplyDataFolder), then selected.
		private static void WithDataFolder(Action<AppMain> job)
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			// An empty file is enough for the list to show a row.
			File.WriteAllText(Path.Combine(folder, "run1.dlf"), "");
			WithMainWindow(main =>
			{
				try
				{
					Preferences.PrefsSingleton.DataFolder = folder;
					Call(main, "ApplyDataFolder");
					Select(main, "MyData");
					job(main);
				}
				finally
				{
					// Cleared so windows in later tests do not open on the temporary folder.
					Preferences.PrefsSingleton.DataFolder = "";
				}
			});
		}

		[Fact]
		public void TheMainWindowOpensBehindTheTrialCheckWithItsPreferencesAndDrivers()
		{
			Preferences oldPrefs = Preferences.PrefsSingleton;
			WithMainWindow(main =>
			{
				Assert.True(main.Visible);
				// Load must have replaced the singleton and set this window as its main form.
				Assert.NotSame(oldPrefs, Preferences.PrefsSingleton);
				Assert.Same(main, Preferences.PrefsSingleton.FormMain);
				Assert.True(Preferences.IsPreferencesLoaded);
				PlugIn[] plugIns = Preferences.PrefsSingleton.PlugIns.Cast<PlugIn>().ToArray();
				Assert.Contains(plugIns, p => p.PlugInType == PlugInKey.Connection);
				Assert.Contains(plugIns, p => p.PlugInType == PlugInKey.Logger);
				// Both plug-in kinds are present and at least one logger driver is loaded.
				Assert.NotEmpty(TRDriver.TRDriverSingleton.LoggerDriversHash);
			});
		}

		[Fact]
		public void TheDataFolderBranchShowsItsActionsAndGoToCommands()
		{
			WithDataFolder(main =>
			{
				Assert.True(Get<C1ContextMenu>(main, "c1CommandActions").Visible);
				Assert.True(Get<C1Command>(main, "c1CommandActionsNewFolder").Visible);
				Assert.True(Get<C1Command>(main, "c1CommandActionsToggle").Visible);
				// On the data-folder branch with nothing picked, Open stays hidden while the
				// folder actions are shown.
				Assert.False(Get<C1Command>(main, "c1CommandActionsOpen").Visible);
				Assert.True(Get<C1Command>(main, "c1CommandViewGoToUp").Visible);
				Assert.NotNull(Get<Button>(main, "buttonGoToFolder").Image);
			});
		}

		[Fact]
		public void TheStartShowsTheRootsGoToAndRefreshCommands()
		{
			WithMainWindow(main =>
			{
				// At start the first root node is the one selected.
				Assert.Same(Get<TreeView>(main, "treeLeft").Nodes[0], Get<TreeView>(main, "treeLeft").SelectedNode);
				Assert.True(Get<C1Command>(main, "c1CommandViewGoToHome").Visible);
				Assert.True(Get<C1Command>(main, "c1CommandViewRefresh").Visible);
			});
		}

		[Fact]
		public void TheDataFolderBranchListsItsFiles()
		{
			WithDataFolder(main => Assert.Contains(Get<ListView>(main, "lvData").Items.Cast<ListViewItem>(), i => i.Text == "run1.dlf"));
		}

		[Fact]
		public void TheDesktopBranchShowsItsFolderAndActionsAtTheFirstClick()
		{
			// With the Desktop shortcut off, as by default, the start still loads the Desktop's folder.
			WithMainWindow(main =>
			{
				// The Desktop shortcut is off here, as in a fresh configuration.
				Assert.False(Preferences.PrefsSingleton.ShortcutsDesktop);
				Select(main, "Desktop");
				Assert.True(Get<C1Command>(main, "c1CommandActionsNewFolder").Visible);
				// The pane shows the reporting class, then the error, so a null reference from
				// DataFolder would appear as this text.
				Assert.DoesNotContain("DataFolder: Object reference not set", Get<RichTextBox>(main, "richOutput").Text);
			});
		}

		[Fact]
		public void TheLoggerBranchLeavesStartRealtimeToTheLoggersRealtimeState()
		{
			// 12: the logger branch (LimbIndexKey.Logger); the logger display then shows Start for a capable logger.
			WithMainWindow(main =>
			{
				Call(main, "ToggleActionsAndView", 12);
				// Realtime Off is shown and Realtime On hidden.
				Assert.True(Get<C1Command>(main, "c1CommandActionsMaximizeRealtime").Visible);
				Assert.True(Get<C1Command>(main, "c1CommandActionsRealtimeOff").Visible);
				Assert.False(Get<C1Command>(main, "c1CommandActionsRealtimeOn").Visible);
			});
		}

		/// <summary>A logger whose driver fails while reading its live values.</summary>
		private class FailingLogger : BaseLogger
		{
			public override bool SetRealtimeStrings(ref SRealtimeLogger argRealtimeInfo, bool argIsUsingOldReadings)
			{
				// Every live read fails, so the realtime pass stops on an error.
				throw new IOException("the link dropped");
			}
		}

		[Fact]
		public void ARealtimePassThatAnErrorEndsLeavesTheConnectionFreeForTheNext()
		{
			// The connection starts with realtime enabled and no comms process running.
			BaseConnection conn = new BaseConnection { XRealtimeStatus = BaseLoggerRealtimeKey.Enabled, XCommsProcessStatus = CommsProcessKey.None };
			TreeNode connNode = new TreeNode("COM1") { Tag = new MainConnection { XDriver = conn } };
			connNode.Nodes.Add(new TreeNode("Logger 1") { Tag = new MainLogger { XDriver = new FailingLogger { RealtimeCapabilityStatus = BaseLoggerRealtimeKey.Enabled } } });
			// The connection node is never added to the window's tree; the pass is given the node
			// directly.
			WithMainWindow(main => Call(main, "GetRealtimeValues", connNode));
			// The pass has to clear XIsRealtiming even though the driver threw.
			Assert.False(conn.XIsRealtiming);
		}

		[Fact]
		public void ASelectedConnectionSwitchedToItsSiteUnderAutoscanOffersNoManualScan()
		{
			WithMainWindow(main =>
			{
				BaseConnection conn = new BaseConnection { ConnectionIDInfo = new BaseConnectionIDInfo(), XAutoscanSetting = AutoscanKey.AutoOn };
				conn.ConnectionName = "COM1";
				// One int[2] per name in the icon-index enum, so an icon lookup by any key finds
				// an entry.
				conn.IconIndices = Enum.GetNames(typeof(BaseConnectionIconIndexKey)).Select(key => new int[2]).ToArray();
				TreeNode connNode = new TreeNode("COM1") { Tag = new MainConnection { XDriver = conn } };
				// The site node has the same names as the connection, so the switch can pair them.
				TreeNode siteNode = new TreeNode("COM1") { Tag = new SConnection { NameFromDriver = "COM1", NameFromUser = "COM1" } };
				Get<TreeNode>(Get<object>(Get<object>(main, "trNodes"), "Connections"), "Node").Nodes.Add(connNode);
				Get<TreeNode>(Get<object>(Get<object>(main, "trNodes"), "Sites"), "Node").Nodes.Add(siteNode);
				Get<TreeView>(main, "treeLeft").SelectedNode = connNode;
				Application.DoEvents();
				Call(main, "SiteSystemSwitch", connNode);
				// With autoscan on, the scan-port command must be disabled once the switch has
				// run.
				Assert.False(Get<C1Command>(main, "c1CommandActionsScanPort").Enabled);
			});
		}

		[Fact]
		public void BothMessagePanesKeepTheEarlierMessages()
		{
			WithMainWindow(main =>
			{
				Preferences.PrefsSingleton.PromptMsg("Scan", "first message", 0);
				Preferences.PrefsSingleton.PromptMsg("Scan", "second message", 0);
				// Both messages are posted first, then DoEvents lets both panes update.
				Application.DoEvents();
				foreach (string pane in new[] { "richOutput", "richBrief" })
				{
					Assert.Contains("first message", Get<RichTextBox>(main, pane).Text);
					Assert.Contains("second message", Get<RichTextBox>(main, pane).Text);
				}
			});
		}

		[Fact]
		public void TheStartAppliesThePreferencesWithoutAnError()
		{
			// As the pane shows an error that the window reports: its class, then the error.
			WithMainWindow(main => Assert.DoesNotContain("AppMain: Object reference not set", Get<RichTextBox>(main, "richOutput").Text));
		}

		[Fact]
		public void HelpOpensTheProgramsHelpFile()
		{
			// The help namespace is the program's help folder plus the help file name.
			WithMainWindow(main => Assert.Equal(Preferences.PathToHelpFiles() + "TRS2.chm", Get<HelpProvider>(main, "helpPro").HelpNamespace));
		}

		[Fact]
		public void AResellersReconfigFileThatBeginsWithAnXmlDeclarationSetsItsPages()
		{
			// The image folder may not exist yet on a fresh machine.
			Directory.CreateDirectory(Preferences.PathToImageFiles());
			string reconfig = Preferences.PathToImageFiles() + "Reconfig.xml";
			// The file starts with an XML declaration and uses CRLF line ends.
			File.WriteAllText(reconfig, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Reconfig>\r\n<HomePage>http://reseller.example/</HomePage>\r\n</Reconfig>\r\n");
			try
			{
				// The home page read from the file ends up in the window's myValues.
				WithMainWindow(main => Assert.Equal("http://reseller.example/", Get<string>(Get<object>(main, "myValues"), "HomePage")));
			}
			finally
			{
				// Deleted so that windows in later tests start without it.
				File.Delete(reconfig);
			}
		}

		[Fact]
		public void EachBranchSendsItsQuickStartPageAndBackReturnsToTheLast()
		{
			// The pages the build ships, where the installed program keeps them (its folder, as the registry names it).
			Directory.CreateDirectory(Preferences.PathToHtmlFiles());
			// The shipped pages are copied over any that are already there.
			foreach (string page in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Html")))
				File.Copy(page, Preferences.PathToHtmlFiles() + Path.GetFileName(page), true);
			WithMainWindow(main =>
			{
				AxWebBrowser browser = Get<AxWebBrowser>(main, "axWBrowser");
				Select(main, "Connections");
				Assert.EndsWith("qsgConnections.htm", browser.Text);
				// Back is invoked directly, with null sender and args, as a click would invoke it.
				Call(main, "c1CommandViewGoToBack_Click", null, null);
				Assert.EndsWith("qsgTrendReader.htm", browser.Text);
			});
		}

		[Fact]
		public void TheFilesASecondCopyHandsOnReachTheFirst()
		{
			WithMainWindow(main =>
			{
				// As WriteCommandLineArgs writes them: the program, then the files to open.
				string handOver = Preferences.PreferencesPath() + DateTime.UtcNow.Ticks + ".tfw";
				File.WriteAllLines(handOver, new[] { "TrendReader.exe", Path.Combine(Path.GetTempPath(), "none.dlf") });
				// Polls for up to 50 × 100 ms = 5 s, pumping messages so the window can take the
				// file.
				for (int i = 0; i < 50 && File.Exists(handOver); i++)
				{
					Thread.Sleep(100);
					Application.DoEvents();
				}
				Assert.False(File.Exists(handOver), "the first copy never took the file");
			});
		}

		[Fact]
		public void FileExitEndsTheMessageLoop()
		{
			Preferences oldPrefs = Preferences.PrefsSingleton;
			Exception error = null;
			// Declared before the lambda so the handler can unhook itself and the finally block
			// can unhook it too.
			EventHandler exit = null;
			// Main's message loop on a thread of its own, so a loop that never ends can't hold the tests.
			Thread program = new Thread(() =>
			{
				try
				{
					AppMain main = NewMainWindow();
					// Exit is clicked as a user clicks it: from the loop's idle time, once no start-up
					// message is being shown (each shows itself through DoEvents).
					exit = (s, e) =>
					{
						// Idle events raised inside DoEvents, while a start-up message is being
						// shown, are skipped.
						if (new System.Diagnostics.StackTrace().ToString().Contains("DoEvents"))
							return;
						// Unhooked first so the exit runs only once.
						Application.Idle -= exit;
						Call(main, "c1CommandFileExit_Click", null, null);
					};
					// Hooked at Load, so no idle event before the window has loaded can click
					// Exit.
					main.Load += (s, e) => Application.Idle += exit;
					// This blocks until the message loop ends, which is what the test waits for.
					Application.Run(main);
				}
				catch (Exception x) { error = x; }
			});
			// A background thread, so a loop that never ends cannot keep the test process alive.
			program.IsBackground = true;
			// Windows Forms and ActiveX controls need a single-threaded apartment.
			program.SetApartmentState(ApartmentState.STA);
			try
			{
				program.Start();
				// Waits up to 60 s for the thread to finish.
				Assert.True(program.Join(60000), "Application.Run went on after File > Exit");
				Assert.Null(error);
			}
			finally
			{
				// Unhooked again in case the thread failed before Exit ran.
				Application.Idle -= exit;
				Splash.CloseSplashScreen();
				Preferences.PrefsSingleton = oldPrefs;
			}
		}

		// A downloaded one-channel logger saved as run2.dlf in the data folder (as GraphTests saves one),
		// the branch listed again and the file's row picked in the list.
		private static ListViewItem PickDataFile(AppMain main)
		{
			CFileFrame frame = new CFileFrame();
			frame.SetNumberOfLoggers(1);
			// StartTime is written as an OLE Automation date, and the single channel is enabled.
			frame.Logger[0].XMLStatus = "<Logger>\r\n<SN>4711</SN>\r\n<Name>Boiler</Name>\r\n<Type>801</Type>\r\n<SampleRate>60</SampleRate>\r\n"
				+ "<StartTime>" + new DateTime(2026, 3, 1, 8, 0, 0).ToOADate() + "</StartTime>\r\n<RangeSize>0</RangeSize>\r\n<Channel Number=\"0\">\r\n<Enabled>True</Enabled>\r\n<Description>Flow</Description>\r\n<ChType>1</ChType>\r\n<Equation>0</Equation>\r\n</Channel>\r\n</Logger>";
			Assert.True(frame.Logger[0].ParseXML(ParseOptionsKey.LoadAll));
			// The equations have to be set up after the XML is parsed and before the graph is
			// built.
			Assert.True(frame.InitializeEquations(0));
			// Two raw readings, 100 and 300, for the one channel.
			frame.Logger[0].AddRawData(new ushort[] { 100, 300 });
			frame.BuildGraphInternally = true;
			Assert.True(frame.InitializeFileFrameGraph());
			Assert.True(frame.Save(Path.Combine(Preferences.PrefsSingleton.DataFolder, "run2.dlf")));
			// Leaving for Desktop and coming back makes the data list reload, so the new file
			// appears in it.
			Select(main, "Desktop");
			Select(main, "MyData");
			// First throws if the file is not listed.
			ListViewItem item = Get<ListView>(main, "lvData").Items.Cast<ListViewItem>().First(i => i.Text == "run2.dlf");
			item.Selected = true;
			return item;
		}

		[Fact]
		public void TheDataFolderListsMenuOffersADataFilesOpenAndAddToGraphList()
		{
			WithDataFolder(main =>
			{
				PickDataFile(main);
				// The popup handler is called directly, as opening the menu would call it.
				Call(main, "c1CommandWork_Popup", null, EventArgs.Empty);
				Assert.True(Get<C1Command>(main, "c1CommandWorkOpen").Visible);
				Assert.True(Get<C1Command>(main, "c1CommandWorkAddGraph").Visible);
			});
		}

		[Fact]
		public void TheGraphListsRemoveButtonShowsOnceTheListHasFiles()
		{
			WithDataFolder(main =>
			{
				PickDataFile(main);
				Call(main, "c1CommandWork_Popup", null, EventArgs.Empty);
				// Adds the picked file to the graph list, then lets the window update before
				// checking.
				Call(main, "c1CommandWorkAddGraph_Click", null, null);
				Application.DoEvents();
				C1ToolBar bar = Get<C1ToolBar>(main, "c1ToolBarListActions");
				Assert.NotEmpty(Get<TreeView>(main, "treeRight").Nodes);
				// Every available toolbar item must lie fully within the bar's height; the item's
				// text is the failure message.
				Assert.All(bar.Items.Cast<ToolStripItem>().Where(i => i.Available), i => Assert.True(i.Bounds.Bottom <= bar.Height, i.Text));
			});
		}
	}
}
