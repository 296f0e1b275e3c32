/*
 * Drives the equation utility's wizards and unit dialogs through their own controls, then checks
 * what they stored in the configuration or wrote to an exported .eqn file. Drive starts a wizard
 * through the program's entry call, and a 100 ms timer runs the test's steps on the wizard form
 * once it is open. A 500 ms watchdog closes any other modal form and records the first one, and a
 * 60-second deadline closes every open form. AddEquation seeds rows through the shared Preferences
 * singleton, Export writes them to a file, and Saved and Stored read results back. Tests share the
 * "TRPublic" collection fixture, whose Folder receives the files.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.TRPublic;
using C1.Win.C1FlexGrid;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// The equation utility as the main program calls it (AppMain.GoToolsEquationsMenus, AppMain.SiteInfoAndDataFiles): its wizards are
	/// driven through their own controls, as a user would, from a timer while they are open.
	/// </summary>
	[Collection("TRPublic")]
	public class EquationUtilityTests
	{
		/// <summary>
		/// Kept for its Folder, where exported .eqn files and hand-written .equ files are placed.
		/// </summary>
		private readonly TRPublicFixture m_Fixture;

		public EquationUtilityTests(TRPublicFixture fixture)
		{
			// xUnit constructs the class anew for each test, so each test also gets a fresh
			// EquationUtility singleton below.
			m_Fixture = fixture;
			// AppMain.GuiPrep PrepEquationUtility
			EquationUtility.EqnUtilitySingleton = new EquationUtility();
		}

		/// <summary>
		/// The Preferences singleton outlives each test, and few tests delete what they add, so
		/// rows are found again by random GUID-based descriptions or numbers.
		/// </summary>
		private static Preferences Prefs
		{
			get { return Preferences.PrefsSingleton; }
		}

		/// <summary>
		/// Searches nested controls too; Single throws when the name is missing or appears twice,
		/// and that exception fails the step that called it.
		/// </summary>
		private static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// Starts a wizard through the program's call and drives it once it is open. Any other
		/// modal window that opens meanwhile (a message box) is closed and fails the test, unless the
		/// steps expect a message, when one must open; the wizard is closed at the end whatever
		/// happens, so no modal loop is left running.
		/// </summary>
		private static void Drive<TForm>(Action start, Action<TForm> steps, bool message = false) where TForm : Form
		{
			// An exception thrown by the steps is stored here, because it is raised inside a timer
			// tick, and is rethrown on the test's own flow after the wizard ends.
			Exception failure = null;
			// Text of the first modal form other than the wizard, so a failing assertion shows
			// what that form said.
			string stray = null;
			// Set once the steps have begun; it stops the timer from running them a second time
			// and ends the wait loop.
			bool driven = false;
			DateTime until = DateTime.Now.AddSeconds(60);
			Timer timer = new Timer { Interval = 100 };
			// Slower than the step timer, so a form that opens while the wizard loads can be
			// closed before the steps run.
			Timer watchdog = new Timer { Interval = 500 };
			watchdog.Tick += delegate
			{
				// ToList copies the open forms first, because closing a form changes
				// Application.OpenForms while it is being enumerated.
				foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is TForm)).ToList())
				{
					// The ?? operator keeps only the first stray form: its type name followed by
					// the texts of its direct child controls.
					stray = stray ?? other.GetType().Name + ": " + string.Join(" ", other.Controls.Cast<Control>().Select(c => c.Text));
					other.Close();
				}
				// Past the deadline every form is closed, so a blocking ShowDialog returns and the
				// test can fail on driven instead of hanging.
				if (DateTime.Now > until)
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
				}
			};
			timer.Tick += delegate
			{
				// The steps wait while a message is open, such as one the wizard shows as it loads.
				TForm form = Application.OpenForms.OfType<TForm>().FirstOrDefault();
				// Steps wait until the wizard form exists and no other modal form is open, and
				// they run at most once.
				if (form == null || driven || Application.OpenForms.Cast<Form>().Any(f => f.Modal && !(f is TForm))) return;
				// Set before the steps run, because Click pumps messages with DoEvents, which
				// could fire this tick again during the steps.
				driven = true;
				timer.Stop();
				// The form is closed in finally, whether the steps pass or throw, so a modal loop
				// opened by ShowDialog always ends.
				try { steps(form); }
				catch (Exception e) { failure = e; }
				finally { if (!form.IsDisposed) form.Close(); }
			};
			timer.Start();
			watchdog.Start();
			try
			{
				// A wizard shown with ShowDialog blocks here, and both timers tick inside its
				// modal loop.
				start();
				// A wizard shown without blocking is driven once its form is open.
				while (!driven && DateTime.Now < until) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
			}
			finally { timer.Stop(); watchdog.Stop(); }
			// When message is true, at least one other modal form must have appeared, such as a
			// validation message; otherwise none may appear.
			if (message) Assert.NotNull(stray); else Assert.Null(stray);
			// False here means the wizard never opened, or another modal form kept blocking it,
			// until the deadline passed.
			Assert.True(driven);
			// The step's exception is kept as the inner exception, so its assertion message and
			// stack trace survive.
			if (failure != null) throw new Exception("wizard step failed", failure);
		}

		private static void Click(Form form, string button)
		{
			// DoEvents after PerformClick lets the button handler finish and any queued messages
			// run before the next step reads the page.
			Find<Button>(form, button).PerformClick();
			Application.DoEvents();
		}

		// Equations > New: JR1000's channel [1], the first base equation and the system unit, then
		// the equation type.
		private static void ChooseChannelUnitAndType(Form form, string type)
		{
			Select(form, "comboLogger", "JR1000");
			Select(form, "comboChannel", "[1]");
			Find<ComboBox>(form, "comboBoxBaseEqu").SelectedIndex = 0;
			// Each cmdNext click moves one page, from logger and channel to unit and then to
			// equation type, so the clicks must come in this order.
			Click(form, "cmdNext");
			Find<RadioButton>(form, "radioNewEquSysUnit").Checked = true;
			Select(form, "comboBoxNewEquSysUnit", "");
			Find<ComboBox>(form, "comboBoxNewEquSysSubunit").SelectedIndex = 0;
			Click(form, "cmdNext");
			Find<RadioButton>(form, type).Checked = true;
			Click(form, "cmdNext");
		}

		// The wizard's number page: the first number not reserved, and the description.
		private static void NumberAndDescribe(Form form, string description)
		{
			// The reserved list holds the numbers already used on this channel.
			ListBox reserved = Find<ListBox>(form, "listBoxReservedEqu");
			// Items are compared as objects, so only int items equal to n count as taken; First
			// throws when all of 1 to 255 are reserved.
			int number = Enumerable.Range(1, 255).First(n => !reserved.Items.Cast<object>().Contains(n));
			Find<TextBox>(form, "textBoxEquNumber").Text = number.ToString();
			Find<TextBox>(form, "textEquDesc").Text = description;
		}

		private static void Select(Form form, string combo, string text)
		{
			ComboBox box = Find<ComboBox>(form, combo);
			// Picks the first item whose text contains the given text, so "[1]" matches an entry
			// that includes it rather than equal to it.
			int index = box.Items.Cast<object>().Select(o => o.ToString()).ToList().FindIndex(s => s.Contains(text));
			Assert.True(index >= 0, combo + " has no " + text);
			// DoEvents lets any handler that the selection change triggers run before the next
			// combo is read.
			box.SelectedIndex = index;
			Application.DoEvents();
		}

		// Drives the wizard while the JR/TRH/Nautilus driver is listed as TRDriver lists a loaded
		// plug-in, so its loggers are offered.
		private static void DriveWithDriver<TForm>(Action start, Action<TForm> steps, bool message = false) where TForm : Form
		{
			// The driver entry is added only for the wizard's lifetime; finally removes it even
			// when Drive fails, so other tests see the plug-in list unchanged.
			PlugIn driver = new PlugIn(PlugInKey.LoggerDriver) { TypeString = "JR_TRH_NautilusLogger", IsDriverInDefaultsList = true };
			Prefs.PlugIns.Add(driver);
			try
			{
				Drive(start, steps, message);
			}
			finally { Prefs.PlugIns.Remove(driver); }
		}

		// A user equation for channel type 1 at resolution 0, which the JR1000 logger lists.
		private static StruEquationInfo AddEquation(string source, int unit = 12, int number = 0)
		{
			// Format "N" gives 32 hex digits without hyphens, and its first six digits make the
			// description unique enough to look up later.
			string guid = Guid.NewGuid().ToString("N");
			// Random.Next excludes its upper bound, so a number not passed in is 100 to 29999;
			// unit 12 is the default that the first test reads back.
			StruEquationInfo equ = new StruEquationInfo
			{
				EqnGUID = guid, EqnDescription = "Export " + guid.Substring(0, 6), EqnSource = source,
				EqnFactory = false, EqnUnitNumber = unit, LoggerResolution = 0, EqnChannelType = 1, EqnNumber = number > 0 ? number : new Random().Next(100, 30000)
			};
			// The insert must succeed, or the test fails before any wizard is opened.
			Assert.True(Prefs.AddEquationToDB(equ));
			return equ;
		}

		// Exports the equation through the export wizard, as AppMain.GoToolsEquationsMenus's menu command does, to an
		// .eqn file of its description in the configuration folder; returns that file.
		private string Export(StruEquationInfo equ)
		{
			// The file is named after the description, so each export writes a new file in the
			// fixture folder.
			string file = Path.Combine(m_Fixture.Folder, equ.EqnDescription + ".eqn");
			// ExportEquation must report success; the steps pick the equation, give the file name,
			// check the summary, and finish.
			DriveWithDriver<ExportEquWizard>(() => Assert.True(EquationUtility.EqnUtilitySingleton.ExportEquation()), form =>
			{
				Select(form, "comboLogger", "JR1000");
				Select(form, "comboChannel", "[1]");
				Select(form, "comboEquationNumber", equ.EqnDescription);
				Click(form, "cmdNext");
				Find<TextBox>(form, "textFilename").Text = file;
				Click(form, "cmdNext");
				// The summary page must echo the full path typed on the previous page.
				Assert.Equal(file, Find<Label>(form, "lblSummaryFilename").Text);
				Click(form, "cmdNext");
			});
			return file;
		}

		// The equation saved for this logger type and channel, listed as "description  [number]".
		private static StruShortEquationInfo Saved(int loggerType, int channel, string description)
		{
			ArrayList list = new ArrayList();
			// The list holds every equation applicable to this logger type and channel.
			Assert.True(Prefs.GetApplicableEquations(loggerType, channel, ref list));
			// A trailing space is matched so "Test ab" does not also match "Test abc"; Single
			// fails on zero or several matches.
			return list.Cast<StruShortEquationInfo>().Single(e => e.EqnDescription.StartsWith(description + " "));
		}

		// The stored equation of this GUID, which is there.
		private static StruEquationInfo Stored(string guid)
		{
			StruEquationInfo read = new StruEquationInfo();
			// The assertion makes a missing GUID fail the test here, rather than return an empty
			// structure.
			Assert.True(Prefs.GetEquationSource(guid, ref read));
			return read;
		}

		[Fact]
		public void AnEquationIsExportedToAnEqnFileAndItsInformationReadBack()
		{
			StruEquationInfo equ = AddEquation("ANSWER0 = SOURCE0 * 2");
			string file = Export(equ);

			// AppMain.SiteInfoAndDataFiles shows an equation file's information from GetEquationInfo.
			StruEquationInfo read = new StruEquationInfo();
			// GetEquationInfo reads straight from the .eqn file, with no wizard, and each field
			// must match what was stored.
			Assert.True(EquationUtility.EqnUtilitySingleton.GetEquationInfo(file, ref read));
			Assert.Equal(equ.EqnGUID, read.EqnGUID);
			Assert.Equal(equ.EqnSource, read.EqnSource);
			Assert.Equal(equ.EqnDescription, read.EqnDescription);
			Assert.Equal(1, read.EqnChannelType);
			Assert.Equal(equ.EqnNumber, read.EqnNumber);
			Assert.Equal(12, read.EqnUnitNumber);
			// The exported file reports the legacy logger type, whatever channel the equation was
			// listed under.
			Assert.Equal((int)EnumEqnLoggerType.LOGGER_LEGACY, read.EqnLoggerType);
		}

		[Fact]
		public void AnExportedEquationTakesAnUpperCaseDependentAndItsTextAsWritten()
		{
			StruEquationInfo upper = AddEquation("ANSWER0 = SOURCE0 * 3");
			StruEquationInfo mixed = AddEquation("ANSWER0 = SOURCE0 * 4");
			// The source starts with a comment line holding an apostrophe and calls the two
			// equations as EQN and as Eqn, so both spellings must be recognised as calls.
			StruEquationInfo equ = AddEquation("' it's the sum\r\nEQN(\"" + upper.EqnGUID + "\", X)\r\nEqn(\"" + mixed.EqnGUID + "\", Y)\r\nANSWER0 = X + Y");
			string file = Export(equ);

			StruEquationInfo read = new StruEquationInfo();
			Assert.True(EquationUtility.EqnUtilitySingleton.GetEquationInfo(file, ref read));
			// The file keeps the source exactly as written, comment line included.
			Assert.Equal(equ.EqnSource, read.EqnSource);
			ArrayList ids = new ArrayList();
			// The .eqn file is opened as an OLE DB data source, and its tbl_equlist rows list the
			// GUIDs of called equations.
			using (OleDbConnection connection = new OleDbConnection("Data Source=" + file))
			{
				connection.Open();
				OleDbDataReader rows = new OleDbCommand("SELECT EQULIST_ID FROM tbl_equlist", connection).ExecuteReader();
				while (rows.Read()) ids.Add(rows.GetString(0));
			}
			Assert.Contains(upper.EqnGUID, ids.Cast<string>());
			Assert.Contains(mixed.EqnGUID, ids.Cast<string>());
		}

		[Fact]
		public void AnExportedEquationFileIsImportedBackIntoTheConfiguration()
		{
			StruEquationInfo equ = AddEquation("ANSWER0 = SOURCE0 + 5");
			string file = Export(equ);
			// The delete is given logger type 801 before it runs, as the other deletes in these
			// tests are.
			equ.EqnLoggerType = 801;
			Assert.True(Prefs.DeleteEquation(equ));
			StruEquationInfo gone = new StruEquationInfo();
			// The row is confirmed gone, so the import below has to recreate it from the file
			// alone.
			Assert.False(Prefs.GetEquationSource(equ.EqnGUID, ref gone));

			// A file opened from the data folder tree (FormMain.Custom, AppMain.DataTreeRefresh).
			Drive<NewImportEquWizard>(() => Assert.True(EquationUtility.EqnUtilitySingleton.ImportEquation(file, null)), form =>
			{
				Assert.True(Find<Button>(form, "cmdNext").Enabled);
				Click(form, "cmdNext");
				Click(form, "cmdNext");
				Click(form, "cmdNext");
				// Compilation is checked on the third page, before Finish saves the row.
				Assert.True(form.IsCompilationPassed());
				Click(form, "cmdNext");
			});

			StruEquationInfo read = Stored(equ.EqnGUID);
			Assert.Equal(equ.EqnSource, read.EqnSource);
			Assert.Equal(equ.EqnDescription, read.EqnDescription);
		}

		[Fact]
		public void TheCompoundLineWizardSavesANewCompoundLineEquation()
		{
			string description = "Compound " + Guid.NewGuid().ToString("N").Substring(0, 6);
			// The call returns with the wizard still open, so this test drives it directly instead
			// of through Drive.
			Assert.True(EquationUtility.EqnUtilitySingleton.CompoundLineWizard(null));
			NewCompoundLineWizard form = Application.OpenForms.OfType<NewCompoundLineWizard>().Single();
			try
			{
				// DoEvents lets the form finish loading before its controls are set.
				Application.DoEvents();
				Find<RadioButton>(form, "radioButtonNew").Checked = true;
				Click(form, "cmdNext");
				Find<RadioButton>(form, "radioSysUnit").Checked = true;
				Find<ComboBox>(form, "comboBoxSysUnit").SelectedIndex = 0;
				Find<ComboBox>(form, "comboBoxSysSubunit").SelectedIndex = 0;
				Click(form, "cmdNext");
				Find<TextBox>(form, "textBoxDescription").Text = description;
				Control editor = form.Controls.Find("syntaxEditor", true).Single();
				editor.Text = "ANSWER0 = SOURCE0 + SOURCE1";
				Click(form, "cmdNext");
				Assert.Equal(description, Find<TextBox>(form, "textBoxDescOut").Text);
				Click(form, "cmdNext");
				Click(form, "cmdNext");
				// The last Next saves and disposes the wizard; finally closes it only when a step
				// failed first.
				Assert.True(form.IsDisposed);
			}
			finally { if (!form.IsDisposed) form.Close(); }

			// Compound line equations are stored for logger type 0 on channel 0, listed as "description  [number]".
			StruEquationInfo read = Stored(Saved(0, 0, description).EqnGUID);
			Assert.Contains("ANSWER0 = SOURCE0 + SOURCE1", read.EqnSource);
			// An equation made in the wizard is stored as a user equation, not a factory one.
			Assert.False(read.EqnFactory);
		}

		[Fact]
		public void TheDeleteWizardRemovesTheChosenEquation()
		{
			StruEquationInfo equ = AddEquation("ANSWER0 = SOURCE0 - 1");
			DriveWithDriver<DeleteEquWizard>(() => Assert.True(EquationUtility.EqnUtilitySingleton.DeleteEquation()), form =>
			{
				Select(form, "comboLogger", "JR1000");
				Select(form, "comboChannel", "[1]");
				Select(form, "comboEquationNumber", equ.EqnDescription);
				Click(form, "cmdNext");
				// After the equation is chosen, two more pages confirm the deletion.
				Click(form, "cmdNext");
				Click(form, "cmdNext");
			});

			StruEquationInfo read = new StruEquationInfo();
			Assert.False(Prefs.GetEquationSource(equ.EqnGUID, ref read));
		}

		[Fact]
		public void ANewEmptyEquationIsSavedAndOpenedInTheEditWizard()
		{
			string description = "New " + Guid.NewGuid().ToString("N").Substring(0, 6);
			DriveWithDriver<NewEquWizard>(() => Assert.True(EquationUtility.EqnUtilitySingleton.AddNewEquation(null)), form =>
			{
				ChooseChannelUnitAndType(form, "radioEquTypeEmpty");
				NumberAndDescribe(form, description);
				Click(form, "cmdNext");
				Click(form, "cmdNext");
				// The empty type is still reported on the last page before Finish.
				Assert.True(form.IsEmptyEquation());
				Click(form, "cmdNext");
			});

			// An empty equation goes on to the edit wizard, located on the new equation, where its
			// source is written and saved.
			NewEditEquWizard edit = Application.OpenForms.OfType<NewEditEquWizard>().Single();
			// The edit wizard is still open after Drive returned, and the watchdog did not close
			// it, so it is shown without blocking and has to be closed here.
			try
			{
				Assert.Equal(description, Find<TextBox>(edit, "textBoxChangeDesc").Text);
				edit.Controls.Find("syntaxEditor", true).Single().Text = "ANSWER0 = SOURCE0 * 3";
				Click(edit, "cmdNext");
				Click(edit, "cmdNext");
				Click(edit, "cmdNext");
				Assert.True(edit.IsDisposed);
			}
			finally { if (!edit.IsDisposed) edit.Close(); }

			// JR1000 channel [1] lists equations under logger type 801 and channel 1.
			StruEquationInfo read = Stored(Saved(801, 1, description).EqnGUID);
			Assert.Contains("ANSWER0 = SOURCE0 * 3", read.EqnSource);
		}

		[Fact]
		public void AnImportedEquationWhoseGuidExistsOverwritesTheStoredOne()
		{
			StruEquationInfo equ = AddEquation("ANSWER0 = SOURCE0 / 4");
			string file = Export(equ);
			// The row is then changed under the same GUID after the export, so the import must
			// replace the stored text with the file's text.
			StruEquationInfo changed = equ;
			changed.EqnSource = "ANSWER0 = SOURCE0 / 8";
			Assert.True(Prefs.AddEquationToDB(changed));

			Drive<NewImportEquWizard>(() => Assert.True(EquationUtility.EqnUtilitySingleton.ImportEquation(file, null)), form =>
			{
				Click(form, "cmdNext");
				Click(form, "cmdNext");
				Click(form, "cmdNext");
				Click(form, "cmdNext");
			});

			StruEquationInfo read = Stored(equ.EqnGUID);
			Assert.Equal(equ.EqnSource, read.EqnSource);
		}

		[Fact]
		public void AUserUnitTravelsWithTheExportedEquationAndItsLowestSubUnitIsTheDefault()
		{
			// A fresh unit number keeps this unit apart from any unit added by earlier tests.
			int unit = Prefs.GetNextAvailableUnitNumber();
			StruUnitInfo info = new StruUnitInfo { Unit = unit, UnitDescription = "Flow", Dirty = DirtyFlags.ADDED };
			ArrayList subunits = new ArrayList();
			// Sub-unit 2 is added first, so the default must come from the lower sub-unit number,
			// not from the order of entry.
			subunits.Add(new StruSubUnitInfo { Unit = unit, SubUnit = 2, SubUnitDescription = "Litres", SubUnitSymbol = "l/s", SubUnitScale = 1000, SubUnitOffset = 0 });
			subunits.Add(new StruSubUnitInfo { Unit = unit, SubUnit = 1, SubUnitDescription = "Cubic metres", SubUnitSymbol = "m3/s", SubUnitScale = 1, SubUnitOffset = 0.5 });
			Assert.True(Prefs.AddUnitToDB(ref info, ref subunits));
			StruEquationInfo equ = AddEquation("ANSWER0 = SOURCE0", unit);
			string file = Export(equ);

			StruEquationInfo read = new StruEquationInfo();
			Assert.True(EquationUtility.EqnUtilitySingleton.GetEquationInfo(file, ref read));
			Assert.Equal(unit, read.EqnUnitNumber);
			Assert.Equal("Flow", read.EqnUnitDescription);
			// Sub-unit 1 is the default, and its symbol and its 0.5 offset travel in the file too.
			Assert.Equal(1, read.DefSubUnit);
			Assert.Equal("m3/s", read.DefSubUnitSymbol);
			Assert.Equal(0.5, read.DefSubUnitOffset);
		}

		[Fact]
		public void AnOldEquFileIsConvertedToTheNewEquationForm()
		{
			string name = "OLD " + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
			// 31000 to 31999 is kept apart from the 100 to 29999 range used by AddEquation.
			int number = new Random().Next(31000, 32000);
			string file = Path.Combine(m_Fixture.Folder, name + ".equ");
			// The old .equ format has an [INIT] header with NAME, UNIT, EQN and AUTOSCALE lines,
			// followed by the body lines.
			File.WriteAllText(file, "[INIT]\r\nNAME=" + name + "\r\nUNIT=V\r\nEQN=7\r\nAUTOSCALE=1\r\nTEMP = ABS(SOURCE0)\r\nANSWER0 = TEMP * 2\r\n");
			DriveWithDriver<NewImportEquWizard>(() => Assert.True(EquationUtility.EqnUtilitySingleton.ImportEquation(file, null)), form =>
			{
				// The first page shows the header's EQN value before a logger and number are
				// chosen.
				Assert.Equal("7", Find<TextBox>(form, "textEqu").Text);
				Click(form, "cmdNext");
				Select(form, "comboLogger", "JR1000");
				Select(form, "comboChannel", "[1]");
				Find<TextBox>(form, "textEqu").Text = number.ToString();
				Click(form, "cmdNext");
				Click(form, "cmdNext");
				Click(form, "cmdNext");
				Click(form, "cmdNext");
				Click(form, "cmdNext");
			});

			// The old header names the equation; ABS becomes Math.Abs and TEMP is declared.
			StruShortEquationInfo saved = Saved(801, 1, name);
			Assert.Equal(number, saved.EqnNumber);
			StruEquationInfo read = Stored(saved.EqnGUID);
			Assert.Contains("DIM TEMP", read.EqnSource.ToUpper());
			Assert.Contains("TEMP = MATH.ABS(SOURCE0)", read.EqnSource);
			// The header's UNIT=V line is stored as unit number 1.
			Assert.Equal(1, read.EqnUnitNumber);
		}

		[Fact]
		public void AnOldEquFileCallingOneEquationTwiceAndAnotherKeepsEveryCallAndOperator()
		{
			// b is 50 above a, so the two numbers never collide within the 200 to 249 range.
			int a = new Random().Next(200, 250), b = a + 50;
			AddEquation("ANSWER0 = SOURCE0 * 3", 12, a);
			AddEquation("ANSWER0 = SOURCE0 * 4", 12, b);
			string name = "OLD " + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
			string file = Path.Combine(m_Fixture.Folder, name + ".equ");
			// Equation a is called twice, once as EQN<a> with no parentheses and once as EQN(a),
			// and equation b once.
			File.WriteAllText(file, "[INIT]\r\nNAME=" + name + "\r\nUNIT=V\r\nEQN=7\r\nAUTOSCALE=1\r\nANSWER0 = EQN" + a + "*2 + EQN(" + a + ") + EQN(" + b + ")\r\n");
			DriveWithDriver<NewImportEquWizard>(() => Assert.True(EquationUtility.EqnUtilitySingleton.ImportEquation(file, null)), form =>
			{
				Click(form, "cmdNext");
				Select(form, "comboLogger", "JR1000");
				Select(form, "comboChannel", "[1]");
				Find<TextBox>(form, "textEqu").Text = new Random().Next(31000, 32000).ToString();
				Click(form, "cmdNext");
				Click(form, "cmdNext");
				Click(form, "cmdNext");
				Click(form, "cmdNext");
				Click(form, "cmdNext");
			});

			// Both calls to a become EQUVARIABLE0 and the call to b becomes EQUVARIABLE2, while
			// the *2 and + operators stay in place.
			Assert.Contains("ANSWER0 = EQUVARIABLE0*2 + EQUVARIABLE0 + EQUVARIABLE2", Stored(Saved(801, 1, name).EqnGUID).EqnSource);
		}

		[Fact]
		public void AnImportedLoggerEquationThatFailsToCompileOpensInTheEditWizard()
		{
			// The "+*" makes the equation fail to compile.
			StruEquationInfo equ = AddEquation("ANSWER0 = SOURCE0 +* 2");
			string file = Export(equ);

			// The failure is reported, and Finish opens the repair window for it.
			DriveWithDriver<NewImportEquWizard>(() => Assert.True(EquationUtility.EqnUtilitySingleton.ImportEquation(file, null)), form =>
			{
				Click(form, "cmdNext");
				Click(form, "cmdNext");
				Click(form, "cmdNext");
				Assert.False(form.IsCompilationPassed());
				Click(form, "cmdNext");
			}, true);

			try
			{
				// The repair window is the equation edit wizard, not the compound line wizard.
				Assert.Empty(Application.OpenForms.OfType<NewCompoundLineWizard>());
				NewEditEquWizard edit = Application.OpenForms.OfType<NewEditEquWizard>().Single();
				Assert.Equal(equ.EqnDescription, Find<TextBox>(edit, "textBoxChangeDesc").Text);
			}
			finally
			{
				// Both kinds of wizard are shown without blocking, so they are closed here, or
				// they would stay open for later tests.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is NewEditEquWizard || f is NewCompoundLineWizard).ToList()) f.Close();
			}
		}

		[Fact]
		public void TheUnitDialogsStayOpenOnABlankUnitOrAZeroScaleAndTakeTheCorrectedEntry()
		{
			// OlympiaPreferencesForm.UnitsAndFolders shows both dialogs and adds the entry when they return OK.
			AddNewUnit unit = new AddNewUnit();
			// result is set when ShowDialog returns inside the start action, and it is checked
			// after Drive.
			DialogResult result = DialogResult.None;
			Drive<AddNewUnit>(() => result = unit.ShowDialog(), form =>
			{
				Find<TextBox>(form, "textBoxUnit").Text = "";
				Click(form, "btnAdd");
				// A blank unit leaves DialogResult at None, so the dialog stays open; the true
				// argument requires a message to have appeared.
				Assert.Equal(DialogResult.None, form.DialogResult);
				Find<TextBox>(form, "textBoxUnit").Text = "Flow";
				Find<TextBox>(form, "textBoxSubunitDesc").Text = "Litres per second";
				Click(form, "btnAdd");
			}, true);
			Assert.Equal(DialogResult.OK, result);
			// The dialog reports the corrected unit name after it closes.
			Assert.Equal("Flow", unit.GetUnitCategory());

			InputSubUnit subunit = new InputSubUnit();
			Drive<InputSubUnit>(() => result = subunit.ShowDialog(), form =>
			{
				Find<TextBox>(form, "txtDesc").Text = "Litres";
				// The symbol combo is set through the form's field instead of through Find.
				form.cmbSymbols.Text = "l/s";
				Find<TextBox>(form, "txtScale").Text = "0";
				Find<TextBox>(form, "txtOffset").Text = "0";
				Click(form, "btnOK");
				// A zero scale is refused in the same way, and a scale of 1000 is then accepted.
				Assert.Equal(DialogResult.None, form.DialogResult);
				Find<TextBox>(form, "txtScale").Text = "1000";
				Click(form, "btnOK");
			}, true);
			Assert.Equal(DialogResult.OK, result);
		}

		[Fact]
		public void ALinearEquationIsGeneratedFromTwoPointsAndSavedWithNoMessage()
		{
			string description = "Linear " + Guid.NewGuid().ToString("N").Substring(0, 6);
			DriveWithDriver<NewEquWizard>(() => Assert.True(EquationUtility.EqnUtilitySingleton.AddNewEquation(null)), form =>
			{
				ChooseChannelUnitAndType(form, "radioEquTypeLinear");
				// Rows 1 and 2 hold the two points, with the input value in column 1 and the
				// output value in column 2.
				C1FlexGrid points = Find<C1FlexGrid>(form, "paralist");
				points[1, 1] = 0.0;
				points[1, 2] = 0.0;
				points[2, 1] = 100.0;
				points[2, 2] = 50.0;
				// The grid is tested before Next moves on to the number page.
				Click(form, "buttonTest");
				Click(form, "cmdNext");
				NumberAndDescribe(form, description);
				Click(form, "cmdNext");
				Click(form, "cmdNext");
				Click(form, "cmdNext");
			});

			// Points (0,0) and (100,50) give slope 50/100 = 0.5 and intercept 0, so the generated
			// line reads ANSWER0= 0.5*X.
			Assert.Contains("ANSWER0= 0.5*X", Stored(Saved(801, 1, description).EqnGUID).EqnSource);
		}
	}
}
