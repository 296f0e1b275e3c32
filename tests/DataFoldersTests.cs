/*
 * Tests the data folders as the main window uses them: loading the tree and list, adding, copying,
 * moving and deleting files and folders, writing shortcuts, showing equation files with coloured
 * parts, and writing and viewing logs. A collection fixture prepares the program once for all
 * these tests. It runs setup and the trial check, points the preferences at icon lists and a
 * temporary configuration folder, and collects reported errors. User answers the dialogs these
 * calls open, driven by a WinForms timer, and keeps their captions so tests can check which
 * questions were asked. Each test builds its own temporary data folder and, on disposal, fails if
 * any error was reported.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRPublic.TRMessageBox.Controls;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// What the main window does before it prepares the data folders: the installer's setup step,
	/// the licence/trial check, the preferences with the window's icon lists, and a configuration
	/// folder of the test's own (the logs are written there).
	/// </summary>
	public class DataFoldersFixture : IDisposable
	{
		/// <summary>
		/// The configuration folder, ending in a separator, so file names such as L0000000.log can
		/// be appended to it directly.
		/// </summary>
		public readonly string Folder;
		/// <summary>
		/// Filled by OnError from the preferences' OutputErrorMsg event. Each test clears it first
		/// and asserts it empty at disposal.
		/// </summary>
		public readonly List<Exception> Errors = new List<Exception>();
		private readonly string m_OldPath;
		private readonly ImageList m_OldIcons;
		private readonly ImageList m_OldIconsLarge;

		public DataFoldersFixture()
		{
			RunSetupBehindTheTrialCheck();

			// The preferences singleton is created only if no earlier code made one; an existing
			// one is reused and restored in Dispose.
			if (Preferences.PrefsSingleton == null)
			{
				Preferences.PrefsSingleton = new Preferences();
			}
			Preferences prefs = Preferences.PrefsSingleton;
			prefs.OutputErrorMsg += OnError;
			m_OldIcons = prefs.ImageListIcons;
			m_OldIconsLarge = prefs.ImageListIconsLarge;
			// The old icon lists are kept in m_OldIcons and m_OldIconsLarge so Dispose can put
			// them back after all tests.
			prefs.ImageListIcons = WindowIcons(16);
			prefs.ImageListIconsLarge = WindowIcons(32);

			// The current configuration path is read and saved before CreatePreferencesPath moves
			// it to the temporary folder.
			m_OldPath = Preferences.PreferencesPath(true);
			Folder = NewFolder() + "\\";
			prefs.CreatePreferencesPath(Folder);
			// A new DataFolder is made after the path change, so the data-folder code starts under
			// the temporary configuration.
			DataFolder.DataFolderSingleton = new DataFolder();
		}

		// The installer's setup step, then the licence/trial check the main window starts with.
		public static void RunSetupBehindTheTrialCheck()
		{
			string setup = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ACR.PRIVONO.Setup.exe");
			// Setup is run as a separate process under mono; the test fails unless it exits with
			// code 0.
			using (Process process = Process.Start(new ProcessStartInfo("mono", "\"" + setup + "\"") { UseShellExecute = false }))
			{
				process.WaitForExit();
				Assert.Equal(0, process.ExitCode);
			}
			double now = 0, expiry = 0;
			// A demo install must still have trial days left, or the program would not get past
			// this check.
			Assert.True(!RegistryUtility.GetIsDemo(true) || RegistryUtility.GetTrialDaysLeft(true, ref now, ref expiry) > 0, "the trial has expired");
		}

		// The main window's icon lists hold the program's icons before any file icon is added.
		private static ImageList WindowIcons(int size)
		{
			ImageList list = new ImageList();
			list.ImageSize = new Size(size, size);
			// 27 blank bitmaps of the given size fill the places of the program's icons.
			for (int i = 0; i < 27; i++)
			{
				list.Images.Add(new Bitmap(size, size));
			}
			return list;
		}

		private void OnError(object sender, EventArgs e)
		{
			// The event arguments are cast to MessageLogErrorArgs, so the exception itself is
			// kept, not just its text.
			Errors.Add(((MessageLogErrorArgs)e).ErrorException);
		}

		public static string NewFolder()
		{
			// A random name under the temp path gives each call a new empty folder.
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			return folder;
		}

		public void Dispose()
		{
			Preferences.PrefsSingleton.OutputErrorMsg -= OnError;
			Preferences.PrefsSingleton.ImageListIcons = m_OldIcons;
			Preferences.PrefsSingleton.ImageListIconsLarge = m_OldIconsLarge;
			// The old configuration path is written back and read again before the temporary
			// folder is deleted.
			RegistryUtility.SetConfigPath(m_OldPath, true);
			Preferences.PreferencesPath(true);
			Directory.Delete(Folder, true);
		}
	}

	/// <summary>
	/// All tests in this collection share the fixture and the preference and data-folder
	/// singletons, so they must not run in parallel.
	/// </summary>
	[CollectionDefinition("DataFolders", DisableParallelization = true)]
	public class DataFoldersCollection : ICollectionFixture<DataFoldersFixture>
	{
	}

	/// <summary>
	/// Answers the dialogs the program opens, in order, as a user would: a message box by the
	/// button named, an input box by typing the text and pressing OK (or by Cancel). Keeps the
	/// captions shown.
	/// </summary>
	internal sealed class User : IDisposable
	{
		public readonly List<string> Captions = new List<string>();
		/// <summary>
		/// Answers are used in the order given. An input box takes the text to type, or "Cancel";
		/// any other form takes the caption of the button to press.
		/// </summary>
		private readonly Queue<string> m_Answers;
		/// <summary>
		/// Forms already answered, so that a dialog still open after its answer is not answered
		/// twice.
		/// </summary>
		private readonly List<Form> m_Answered = new List<Form>();
		private readonly Timer m_Timer = new Timer();

		public User(params string[] answers)
		{
			m_Answers = new Queue<string>(answers);
			// A WinForms timer ticks on the UI thread. It can run while the program sits in a
			// modal dialog's message loop, which is when answers are needed.
			m_Timer.Interval = 50;
			m_Timer.Tick += Answer;
			m_Timer.Start();
		}

		private void Answer(object sender, EventArgs e)
		{
			// a dialog shown again (an input box asking again) is answered again
			m_Answered.RemoveAll(form => !form.Visible);
			foreach (Form form in Application.OpenForms)
			{
				if (!form.Visible || m_Answered.Contains(form))
				{
					continue;
				}
				// a dialog nobody expected is closed, and its caption tells the test
				if (m_Answers.Count == 0)
				{
					// With no answers left, only modal dialogs are closed; other visible forms,
					// such as a window under test, are left alone.
					if (form.Modal)
					{
						Captions.Add(form.Text);
						form.Close();
						// Each tick acts on one form at most, so dialogs are answered in the order
						// they appear.
						return;
					}
					continue;
				}
				if (form is InputBox)
				{
					m_Answered.Add(form);
					Captions.Add(form.Text);
					string text = m_Answers.Dequeue();
					if (text == "Cancel")
					{
						form.CancelButton.PerformClick();
						return;
					}
					((InputBox)form).textBox1.Text = text;
					form.AcceptButton.PerformClick();
					return;
				}
				foreach (Control control in form.Controls)
				{
					// Ampersands are removed before comparing, so "&Yes" matches the answer "Yes".
					// A form with no matching button gets no answer, and the next form is tried.
					if (control is Button && control.Text.Replace("&", "") == m_Answers.Peek())
					{
						m_Answered.Add(form);
						Captions.Add(form.Text);
						m_Answers.Dequeue();
						((Button)control).PerformClick();
						return;
					}
				}
			}
		}

		public void Dispose()
		{
			m_Timer.Dispose();
			// Disposal fails the test if any answer was never used, which means an expected dialog
			// did not appear.
			Assert.Empty(m_Answers);
		}
	}

	[Collection("DataFolders")]
	public class DataFoldersTests : IDisposable
	{
		private readonly DataFoldersFixture m_Fixture;
		private readonly string m_Data;

		/// <summary>
		/// Each test gets a data folder: Site1 with a data file and a text file, an empty folder,
		/// an equation file and a text file.
		/// </summary>
		public DataFoldersTests(DataFoldersFixture fixture)
		{
			m_Fixture = fixture;
			// The fixture is shared, so errors left from an earlier test are cleared before this
			// one starts.
			m_Fixture.Errors.Clear();
			m_Data = DataFoldersFixture.NewFolder();
			Directory.CreateDirectory(Path.Combine(m_Data, "Site1"));
			Directory.CreateDirectory(Path.Combine(m_Data, "Empty"));
			// run.dlf is 3000 bytes of zeros, and the list shows it as 2 KB.
			File.WriteAllBytes(Path.Combine(m_Data, "Site1", "run.dlf"), new byte[3000]);
			File.WriteAllText(Path.Combine(m_Data, "Site1", "notes.txt"), "x");
			File.WriteAllText(Path.Combine(m_Data, "exhaust.equ"), "' exhaust\r\nIF SOURCE0 > 2 THEN ANSWER0 = LOG(SOURCE0)\r\n");
			File.WriteAllText(Path.Combine(m_Data, "readme.txt"), "x");
		}

		public void Dispose()
		{
			Directory.Delete(m_Data, true);
			// The data folder is deleted before the error check, so it is removed even when the
			// check fails.
			Assert.Empty(m_Fixture.Errors);
		}

		private static DataFolder Folders
		{
			get { return DataFolder.DataFolderSingleton; }
		}

		// The data folder as the main window loads it into its tree.
		private TreeNode LoadTree()
		{
			TreeNode node = new TreeNode("Data");
			// DataTreeLoad fills the node passed in with the folder's contents and returns whether
			// it succeeded.
			Assert.True(Folders.DataTreeLoad(ref node, m_Data));
			return node;
		}

		private static TreeNode Child(TreeNode node, string text)
		{
			foreach (TreeNode child in node.Nodes)
			{
				if (child.Text == text)
				{
					return child;
				}
			}
			return null;
		}

		private static int ColourOf(RichTextBox box, string text)
		{
			// The first occurrence of the text is selected, and the colour of that selection is
			// returned as ARGB, so named colours compare as numbers.
			int at = box.Text.IndexOf(text);
			Assert.True(at >= 0, text);
			box.Select(at, text.Length);
			return box.SelectionColor.ToArgb();
		}

		[Fact]
		public void TheTreeAndTheListShowTheSubfoldersAndDataFilesOfTheDataFolder()
		{
			TreeNode data = LoadTree();
			Assert.Equal(m_Data, Path.GetFullPath(Folders.GetPath(data)));
			List<string> names = new List<string>();
			foreach (TreeNode child in data.Nodes)
			{
				names.Add(child.Text);
			}
			// Ordinal order puts capitals first: "Empty", "Site1", then "exhaust.equ". The text
			// files are not shown in the tree.
			names.Sort(StringComparer.Ordinal);
			Assert.Equal(new[] { "Empty", "Site1", "exhaust.equ" }, names);
			// a folder holding data files can be opened; its files are read when it is
			TreeNode site = Child(data, "Site1");
			// Before expansion, Site1 has one child node. BeforeExpand replaces it with the
			// folder's data files, which here is only run.dlf.
			Assert.Single(site.Nodes);
			Assert.Empty(Child(data, "Empty").Nodes);
			Folders.BeforeExpand(ref site);
			Assert.Equal("run.dlf", ((TreeNode)Assert.Single(site.Nodes)).Text);

			ListView list = new ListView();
			Folders.DisplayFolder(ref list, data);
			// The list has five columns and three items, the same entries as the tree.
			Assert.Equal(5, list.Columns.Count);
			Assert.Equal(3, list.Items.Count);
			foreach (ListViewItem item in list.Items)
			{
				bool isFile = item.Text == "exhaust.equ";
				// The tag is 1 for a folder and 2 for a file. The folders show no size, and the
				// short equation file shows "0 KB".
				Assert.Equal(isFile ? 2 : 1, item.Tag);
				Assert.Equal(isFile ? "0 KB" : "", item.SubItems[1].Text);
			}

			Folders.DisplayFolder(ref list, site);
			ListViewItem run = Assert.Single(list.Items.Cast<ListViewItem>());
			Assert.Equal("run.dlf", run.Text);
			// 3000 bytes is 2.93 KB, shown as "2 KB", so sizes appear in whole kilobytes rounded
			// down.
			Assert.Equal("2 KB", run.SubItems[1].Text);
		}

		[Fact]
		public void AddDataFolderAsksAgainForANameInUseThenMakesTheFolder()
		{
			using (User user = new User("Site1", "OK", "Site2", "OK"))
			{
				Assert.True(Folders.AddDataFolder(m_Data, false));
				// "Site1" is already in use, so the "Add Folder" message is answered OK and the
				// name is asked for again. "Site2" is then accepted, followed by a second "Add
				// Folder" box.
				Assert.Equal(new[] { "New Site Name", "Add Folder", "New Site Name", "Add Folder" }, user.Captions);
			}
			Assert.True(Directory.Exists(Path.Combine(m_Data, "Site2")));

			using (new User("Cancel"))
			{
				// Cancelling the name box makes AddDataFolder return false.
				Assert.False(Folders.AddDataFolder(m_Data, false));
			}
		}

		[Fact]
		public void FilesAndFoldersAreCopiedAndMovedIntoAnotherFolder()
		{
			TreeNode data = LoadTree();
			TreeNode site = Child(data, "Site1");
			Folders.BeforeExpand(ref site);
			string run = Folders.GetPath(Child(site, "run.dlf"));
			string equ = Folders.GetPath(Child(data, "exhaust.equ"));
			string empty = Folders.GetPath(Child(data, "Empty"));
			string sitePath = Folders.GetPath(site);

			Assert.True(Folders.CopyDataFile(run, empty));
			Assert.True(File.Exists(Path.Combine(m_Data, "Empty", "run.dlf")));
			// A copy leaves the source file in place.
			Assert.True(File.Exists(run));
			// a file of that name is there: the user is asked, and No leaves it
			using (User user = new User("No"))
			{
				Assert.False(Folders.CopyDataFile(run, empty));
				Assert.Equal(new[] { "Copy File" }, user.Captions);
			}

			// Site1, with both its files, is copied into Empty, and the original folder stays.
			Assert.True(Folders.CopyDataFolder(sitePath, empty));
			Assert.True(File.Exists(Path.Combine(m_Data, "Empty", "Site1", "notes.txt")));
			Assert.True(Directory.Exists(sitePath));

			Assert.True(Folders.MoveDataFile(equ, sitePath, false));
			Assert.False(File.Exists(equ));
			Assert.True(File.Exists(Path.Combine(m_Data, "Site1", "exhaust.equ")));

			// Empty now holds the copy of Site1, and moving Empty into Site1 carries that copy
			// along. That is why run.dlf ends up under Site1\Empty\Site1.
			Assert.True(Folders.MoveDataFolder(empty, sitePath, false));
			Assert.False(Directory.Exists(empty));
			Assert.True(File.Exists(Path.Combine(m_Data, "Site1", "Empty", "Site1", "run.dlf")));
		}

		[Fact]
		public void DeleteRemovesAFileOrAFolderOnlyWhenTheUserSaysYes()
		{
			TreeNode data = LoadTree();
			TreeNode site = Child(data, "Site1");
			TreeNode equ = Child(data, "exhaust.equ");
			// The answers are taken in order: No to the first file delete, Yes to the second, and
			// Yes to the folder delete.
			using (User user = new User("No", "Yes", "Yes"))
			{
				Assert.False(Folders.DeleteDataFile(ref equ));
				Assert.True(File.Exists(Path.Combine(m_Data, "exhaust.equ")));
				Assert.True(Folders.DeleteDataFile(ref equ));
				Assert.False(File.Exists(Path.Combine(m_Data, "exhaust.equ")));
				Assert.True(Folders.DeleteDataFolder(ref site));
				Assert.False(Directory.Exists(Path.Combine(m_Data, "Site1")));
				// Each confirmation caption names the file or folder being deleted.
				Assert.Equal(new[] { "Delete File: exhaust.equ", "Delete File: exhaust.equ", "Delete Folder: Site1" }, user.Captions);
			}
		}

		[Fact]
		public void ShortcutsToAFileAndAFolderAreWrittenIntoTheTargetFolder()
		{
			TreeNode data = LoadTree();
			string equ = Folders.GetPath(Child(data, "exhaust.equ"));
			string site = Folders.GetPath(Child(data, "Site1"));
			string empty = Folders.GetPath(Child(data, "Empty"));

			Assert.True(Folders.CreateShortcutDataFile(equ, empty));
			// The file shortcut is written as the target folder's file name plus ".lnk", and its
			// text is expected to be just "TargetPath=" and the source path.
			Assert.Equal("TargetPath=" + equ, File.ReadAllText(Path.Combine(m_Data, "Empty", "exhaust.equ.lnk")).Trim());
			Assert.True(Folders.CreateShortcutDataFolder(site, empty));
			// For a folder shortcut only the start of the text is checked.
			Assert.StartsWith("TargetPath=" + site, File.ReadAllText(Path.Combine(m_Data, "Empty", "Site1.lnk")));
		}

		[Fact]
		public void EquationFilesAreRecognisedAndShownWithTheirPartsColoured()
		{
			string equ = Path.Combine(m_Data, "exhaust.equ");
			// The .equ file is recognised as EQU but not as EQN.
			Assert.True(Folders.IdentifyEQU(equ));
			Assert.False(Folders.IdentifyEQN(equ));
			// EQN is recognised from the name alone, in capitals; "BOOST.EQN" does not exist on
			// disk.
			Assert.True(Folders.IdentifyEQN("BOOST.EQN"));
			Assert.False(Folders.IdentifyGPW("boost.eqn"));
			Assert.Equal(AcrFileExtensions.EQU, Folders.GetAcrFileExtension(equ));
			// IsAcrFile gives the extension in capitals.
			Assert.Equal(".EQU", Folders.IsAcrFile(equ));

			// a comment is green, a keyword blue (Mono's box colours text from the start of a line on)
			RichTextBox box = new RichTextBox();
			Folders.ReadEQU(ref box, equ);
			Assert.Contains("IF SOURCE0 > 2 THEN ANSWER0 = LOG(SOURCE0)", box.Lines);
			Assert.Equal(Color.Green.ToArgb(), ColourOf(box, "' exhaust"));
			Assert.Equal(Color.Blue.ToArgb(), ColourOf(box, "IF"));

			StruEquationInfo eqn = new StruEquationInfo
			{
				EqnDescription = "Boost", EqnUnitDescription = "Pressure", DefSubUnitDescription = "Bar", DefSubUnitSymbol = "bar",
				EqnSource = "ANSWER0 = SOURCE0\r\nIf ANSWER0 < 0 Then ANSWER0 = 0"
			};
			// The same box is reused. ReadEQN writes the description fields as comment lines
			// starting with an apostrophe, then the equation source.
			Folders.ReadEQN(ref box, eqn);
			Assert.Contains("'Subunit Symbol: bar", box.Lines);
			Assert.Contains("If ANSWER0 < 0 Then ANSWER0 = 0", box.Lines);
			Assert.Equal(Color.Green.ToArgb(), ColourOf(box, "'Description: Boost"));
			Assert.Equal(Color.Blue.ToArgb(), ColourOf(box, "If"));
		}

		[Fact]
		public void MessagesGoToTheLogAndAFullLogGoesOnInANewOneEachShownOnItsOwnTab()
		{
			string full = m_Fixture.Folder + "L0000000.log";
			// A log just over 1,000,000 characters is full, so the messages below go into
			// L0000001.log.
			File.WriteAllText(full, new string('x', 1000001));
			// The "\r" in the details splits them into two log lines, "Site: North" and "Logger:
			// 7".
			Folders.AppendToLog("Connected", "Site: North\rLogger: 7");
			Folders.AppendToLog("Logger busy" + Preferences.ErrorSuffix, "Site: North");
			Folders.AppendToLog("Logger busy" + Preferences.ErrorSuffix + Preferences.DebugSuffix, "Site: North");
			Folders.AppendToLog("Reading 12" + Preferences.DiagnosticSuffix, "Site: North");
			string[] lines = File.ReadAllLines(m_Fixture.Folder + "L0000001.log");
			Assert.Equal("Site: North", lines[2]);
			Assert.Equal("Logger: 7", lines[3]);
			Assert.Equal("Connected", lines[5]);
			// The new log holds nine lines for these four messages.
			Assert.Equal(9, lines.Length);

			// the full log is cut short, so the viewer has little to read
			File.WriteAllText(full, "Started" + Preferences.DebugSuffix + "\n");

			using (LogViewer viewer = new LogViewer())
			{
				viewer.Show();
				Application.DoEvents();
				TabControl tabs = (TabControl)viewer.Controls.Find("tabLogViewer", true)[0];
				Assert.Equal(new[] { "L0000000.log", "L0000001.log" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text).OrderBy(t => t));
				foreach (TabPage page in tabs.TabPages)
				{
					// Each tab is selected once before the boxes are read.
					tabs.SelectedTab = page;
				}
				RichTextBox earlier = (RichTextBox)tabs.TabPages.Cast<TabPage>().Single(t => t.Text == "L0000000.log").Controls[0];
				// A line ending with the debug suffix is shown in dark green.
				Assert.Equal(Color.DarkGreen.ToArgb(), ColourOf(earlier, "Started"));
				RichTextBox box = (RichTextBox)tabs.TabPages.Cast<TabPage>().Single(t => t.Text == "L0000001.log").Controls[0];
				Assert.Equal(Color.Black.ToArgb(), ColourOf(box, "Connected"));
				Assert.Equal(Color.MediumVioletRed.ToArgb(), ColourOf(box, "Logger busy"));
				// Plain messages are black, errors medium violet red, and diagnostics navy.
				Assert.Equal(Color.Navy.ToArgb(), ColourOf(box, "Reading 12"));
				// the suffix is taken off the line shown
				Assert.Contains("Reading 12", box.Lines);
				// the debug copy of an error message
				box.Select(box.Text.LastIndexOf("Logger busy"), 4);
				// The last "Logger busy" carries both the error and debug suffixes and is shown in
				// red.
				Assert.Equal(Color.Red.ToArgb(), box.SelectionColor.ToArgb());
			}
			// Both logs are removed from the shared configuration folder so the next test starts
			// with no log.
			File.Delete(full);
			File.Delete(m_Fixture.Folder + "L0000001.log");
		}
	}
}
