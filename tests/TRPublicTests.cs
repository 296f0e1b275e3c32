/*
 * Tests the shared preferences object and its helpers against a configuration database built fresh
 * in a temporary folder. The collection fixture runs the setup step and creates the database from
 * the SQL script beside the test assembly. It then moves the singleton to that folder, and on
 * disposal writes the earlier configuration path back to the registry. The base classes record
 * every error the program raises through OutputErrorMsg, and can put in their own main form or
 * status bar. Every test reads or writes Preferences.PrefsSingleton, and some write the current
 * user's registry, so nothing runs in parallel.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ACR.PRIVONO.Setup;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRPublic.GraphSettingsControl;
using Microsoft.Win32;
using Xunit;

// Every test shares Preferences.PrefsSingleton and answers its own message boxes: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PRIVONO.Tests
{
	/// <summary>
	/// A test of the program's own calls: the errors the program reports are kept.
	/// </summary>
	public abstract class ProgramErrorsTest : IDisposable
	{
		/// <summary>
		/// One string per OutputErrorMsg event: the header and the exception for
		/// MessageLogErrorArgs, or the args' own ToString for any other args.
		/// </summary>
		protected readonly ArrayList m_Errors = new ArrayList();

		protected ProgramErrorsTest()
		{
			// The handler is hooked in the base constructor, which runs before a derived
			// constructor's body, so errors raised there are caught as well.
			Prefs.OutputErrorMsg += OnError;
		}

		public virtual void Dispose()
		{
			// Unhooking stops the shared singleton from feeding this list, and from holding this
			// object alive, after the test ends.
			Prefs.OutputErrorMsg -= OnError;
		}

		private void OnError(object sender, EventArgs e)
		{
			MessageLogErrorArgs args = e as MessageLogErrorArgs;
			m_Errors.Add(args == null ? e.ToString() : args.ErrorMessageHeader + ": " + args.ErrorException);
		}

		/// <summary>
		/// This is read on every access rather than cached, because the fixture and several tests
		/// replace the singleton.
		/// </summary>
		protected static Preferences Prefs
		{
			get { return Preferences.PrefsSingleton; }
		}
	}

	/// <summary>
	/// A test that needs the main program's window (AppMain.OutbarPagesAndPrep), on whose thread the drivers add
	/// their icons. The errors the program reports are kept; the drivers loaded are dropped after.
	/// </summary>
	public abstract class MainWindowTest : ProgramErrorsTest
	{
		/// <summary>
		/// Field initializers run before the base constructor, so this holds whatever form the
		/// singleton had before this test; Dispose puts it back.
		/// </summary>
		private readonly Form m_OldMain = Prefs.FormMain;
		protected readonly Form m_Main = new Form();

		protected MainWindowTest()
		{
			Prefs.FormMain = m_Main;
		}

		public override void Dispose()
		{
			// Unhooking first means anything reported during the cleanup below is not added to
			// m_Errors.
			base.Dispose();
			Prefs.PlugIns.Clear();
			Prefs.FormMain = m_OldMain;
			m_Main.Dispose();
		}
	}

	/// <summary>
	/// A test of the program's own calls in the TRPublic collection: the parts get the status bar
	/// that the main program gives them (AppMain.OutbarPagesAndPrep), and the errors the program reports are kept.
	/// </summary>
	public abstract class ProgramTest : ProgramErrorsTest
	{
		protected readonly TRPublicFixture m_Fixture;

		protected ProgramTest(TRPublicFixture fixture)
		{
			m_Fixture = fixture;
			// xunit builds a new test object for each test, so each test gets its own status bar.
			Prefs.StatusBarDisplay = new StatusBar();
		}
	}

	/// <summary>
	/// Does what the installer did, then points the program, through its own "change configuration folder" call, at a fresh
	/// PRIVONO.config made by the setup step's SQL, and back at the end.
	/// </summary>
	public class TRPublicFixture : IDisposable
	{
		public readonly string Folder;
		private readonly string m_OldPath;

		public TRPublicFixture()
		{
			// This runs before anything else, so the entries the setup writes are there before the
			// configuration path is read.
			DataFoldersFixture.RunSetupBehindTheTrialCheck();
			// The trailing backslash matters because the program and these tests join file names
			// onto this folder by plain concatenation.
			Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "\\";
			Directory.CreateDirectory(Folder);
			Setup.CreateDatabase(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PRIVONO.config.sql"), Folder + Preferences.PreferencesDBName(true));
			// The path in use before the change is kept so Dispose can write it back.
			m_OldPath = Preferences.PreferencesPath(true);
			// A new singleton, so nothing loaded from the earlier configuration is used;
			// CreatePreferencesPath then moves it to the new folder.
			Preferences.PrefsSingleton = new Preferences();
			Preferences.PrefsSingleton.CreatePreferencesPath(Folder);
		}

		public void Dispose()
		{
			// This writes the path saved in the constructor back to the registry, undoing
			// CreatePreferencesPath for whatever runs after the collection.
			RegistryUtility.SetConfigPath(m_OldPath, true);
			Preferences.PreferencesPath(true);
		}
	}

	/// <summary>
	/// All classes marked [Collection("TRPublic")] share one fixture instance. It is built before
	/// the first of them runs and disposed after the last.
	/// </summary>
	[CollectionDefinition("TRPublic", DisableParallelization = true)]
	public class TRPublicCollection : ICollectionFixture<TRPublicFixture>
	{
	}

	[Collection("TRPublic")]
	public class TRPublicTests
	{
		private readonly TRPublicFixture m_Fixture;

		public TRPublicTests(TRPublicFixture fixture)
		{
			m_Fixture = fixture;
		}

		private static Preferences Prefs
		{
			get { return Preferences.PrefsSingleton; }
		}

		[Fact]
		public void PreferencesReadTheConfigurationFolderAndDatabaseChosen()
		{
			// The path must match the fixture folder exactly, trailing backslash included.
			Assert.Equal(m_Fixture.Folder, Preferences.PreferencesPath());
			Assert.True(File.Exists(Preferences.PreferencesPath() + Preferences.PreferencesDBName(true)));
			ArrayList units = new ArrayList();
			// The SQL script has to put at least one unit in the database; FirstUnit depends on
			// this as well.
			Assert.True(Prefs.GetUnitListFromDB(ref units));
			Assert.NotEmpty(units);
		}

		[Fact]
		public void AUnitWithSubUnitsIsAddedAndReadBack()
		{
			int unit = Prefs.GetNextAvailableUnitNumber();
			// The only thing checked about the next free unit number is that it is above 999.
			Assert.True(unit > 999);
			// Dirty = ADDED marks the record as new. The apostrophe in the description tests that
			// quoting survives both the write and the comparison made when reading back.
			StruUnitInfo info = new StruUnitInfo { Unit = unit, UnitDescription = "Flow's rate", Dirty = DirtyFlags.ADDED };
			ArrayList subunits = new ArrayList();
			subunits.Add(new StruSubUnitInfo { Unit = unit, SubUnit = 1, SubUnitDescription = "Litres per minute", SubUnitSymbol = "l/min", SubUnitScale = 1, SubUnitOffset = 0 });
			subunits.Add(new StruSubUnitInfo { Unit = unit, SubUnit = 2, SubUnitDescription = "Gallons per minute", SubUnitSymbol = "gpm", SubUnitScale = 0.264, SubUnitOffset = 0 });
			// The unit and both sub-units go in with one call; it has to return true.
			Assert.True(Prefs.AddUnitToDB(ref info, ref subunits));

			ArrayList units = new ArrayList();
			Prefs.GetUnitListFromDB(ref units);
			bool found = false;
			foreach (StruUnitInfo u in units)
			{
				// Using |= lets any matching row set found, and the loop always reads the whole
				// list.
				found |= u.Unit == unit && u.UnitDescription == "Flow's rate";
			}
			Assert.True(found);
			ArrayList read = new ArrayList();
			Assert.True(Prefs.GetSubUnitListFromDB(unit, ref read));
			// Exactly the two sub-units added are expected, and read[1] has to be sub-unit 2, so
			// the list comes back in sub-unit order.
			Assert.Equal(2, read.Count);
			StruSubUnitInfo second = (StruSubUnitInfo)read[1];
			Assert.Equal("gpm", second.SubUnitSymbol);
			// The scale is a floating-point value, so it is compared to 6 decimal places.
			Assert.Equal(0.264, second.SubUnitScale, 6);
			// the new unit has an axis row in every template, so the default template knows its default sub-unit
			ArrayList current = new ArrayList { new StruSubUnitInfo { Unit = unit } };
			Assert.True(Prefs.GetCurrentTemplateSubunitInfo(ref current));
			// "l/min" is the symbol of sub-unit 1, so the template's axis row points at the first
			// sub-unit added.
			Assert.Equal("l/min", ((StruSubUnitInfo)current[0]).SubUnitSymbol);

			StruSubUnitInfo first = new StruSubUnitInfo();
			Assert.True(Prefs.GetSubUnitInfo(unit, 1, ref first));
			Assert.Equal("Litres per minute", first.SubUnitDescription);
		}

		[Fact]
		public void AnEquationIsAddedItsSourceReadBackAndDeleted()
		{
			// The "N" format gives 32 hex digits with no hyphens.
			string guid = Guid.NewGuid().ToString("N");
			StruEquationInfo equ = new StruEquationInfo
			{
				EqnGUID = guid, EqnDescription = "Twice the reading", EqnSource = "ANSWER0 = SOURCE0 * 2 ' it's doubled",
				EqnFactory = false, EqnUnitNumber = FirstUnit(), LoggerResolution = 0, EqnChannelType = 0, EqnNumber = 0
			};
			// EqnNumber goes in as 0; the readback below expects a number above zero.
			Assert.True(Prefs.AddEquationToDB(equ));

			StruEquationInfo read = new StruEquationInfo();
			Assert.True(Prefs.GetEquationSource(guid, ref read));
			// Doubled apostrophes, as an SQL string literal writes them, are folded back before
			// the source is compared.
			Assert.Equal("ANSWER0 = SOURCE0 * 2 ' it's doubled", read.EqnSource.Replace("''", "'"));
			Assert.Equal("Twice the reading", read.EqnDescription);
			Assert.True(read.EqnNumber > 0);

			// a logger type with no resolution entry: nothing is written, and the save says so
			read.EqnLoggerType = -1;
			Assert.False(Prefs.UpdateEquation(read));

			read.EqnLoggerType = 0;
			// The logger type is reset to 0 before the delete, so the type that failed to save is
			// not what the delete is given.
			Assert.True(Prefs.DeleteEquation(read));
			// Once deleted, the short lookup by the same GUID has to fail.
			Assert.False(Prefs.GetEquationSourceShort(guid, ref read));
		}

		/// <summary>
		/// This returns the first unit listed, and throws if the list is empty.
		/// </summary>
		private static int FirstUnit()
		{
			ArrayList units = new ArrayList();
			Prefs.GetUnitListFromDB(ref units);
			return ((StruUnitInfo)units[0]).Unit;
		}

		[Fact]
		public void AGraphTemplateIsSavedAndLoadedAsTheDefault()
		{
			int oldDefault = 0;
			// The current default is kept so the finally block can make it the default again.
			Prefs.GetDefaultPreferencesTemplate(ref oldDefault);
			// Starting from 3, the next free number must not come back below 3.
			int number = 3;
			Prefs.GetNextTemplateNumber(ref number);
			Assert.True(number >= 3);

			GraphSettingsUC saved = new GraphSettingsUC();
			// Loading the current default first means the saved template differs only in the three
			// values set next.
			Prefs.LoadOlympiaTemplateIntoUC(ref saved);
			saved.SetMarkDataPoints(true);
			saved.SetLegendStyle(LegendStyle.Right);
			saved.SetColorGraphBackground(Color.FromArgb(255, 10, 20, 30));
			// With the default flag set to true, the default template number afterwards has to be
			// this one.
			Prefs.SaveOrUpdateOlympiaTemplate(number, "Mine", true, ref saved);
			try
			{
				int defaultTemplate = 0;
				Assert.True(Prefs.GetDefaultPreferencesTemplate(ref defaultTemplate));
				Assert.Equal(number, defaultTemplate);
				// Each entry in the template list has the form "number|name|isDefault".
				Assert.Contains(number + "|Mine|True", Prefs.GetAllPreferencesTemplates());

				GraphSettingsUC loaded = new GraphSettingsUC();
				// Called without a template number, this loads the default, which is the template
				// just saved.
				Prefs.LoadOlympiaTemplateIntoUC(ref loaded);
				Assert.True(loaded.GetMarkDataPoints());
				Assert.Equal(LegendStyle.Right, loaded.GetLegendStyle());
				// Colors are compared through ToArgb because Color equality also compares names,
				// not only the colour value.
				Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), loaded.GetColorGraphBackground().ToArgb());
			}
			finally
			{
				// This runs even when an assertion fails, so the test template never outlives the
				// test.
				Prefs.DeleteTemplate(number);
				Prefs.SetACRTemplateAsDefault(oldDefault);
			}
			// After the delete, no entry starts with this number and name.
			Assert.DoesNotContain(number + "|Mine|", Prefs.GetAllPreferencesTemplates());
		}

		[Fact]
		public void AGraphTemplateIsSavedWhereTheDecimalSeparatorIsAComma()
		{
			int number = 3;
			Prefs.GetNextTemplateNumber(ref number);
			GraphSettingsUC saved = new GraphSettingsUC();
			Prefs.LoadOlympiaTemplateIntoUC(ref saved);
			// 9.75 has a fractional part, so a save that formats numbers with the current culture
			// would write "9,75" under de-DE.
			saved.SetFontMainTitle(new Font("Arial", 9.75F));
			CultureInfo culture = CultureInfo.CurrentCulture;
			try
			{
				// Only the save runs under de-DE; the load runs in the original culture, so the
				// value must be stored in a form that does not depend on culture.
				System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				Prefs.SaveOrUpdateOlympiaTemplate(number, "Komma", false, ref saved);
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
				GraphSettingsUC loaded = new GraphSettingsUC();
				// The number is passed because this template is not the default.
				Prefs.LoadOlympiaTemplateIntoUC(ref loaded, number);
				Assert.Equal(9.75F, loaded.GetFontMainTitle().Size);
			}
			finally
			{
				// The culture is restored here as well, in case the save throws before the restore
				// in the try block.
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
				Prefs.DeleteTemplate(number);
			}
		}

		[Fact]
		public void ADtaFilesStartIsReadMonthFirstWhateverTheDateOrderOfTheMachine()
		{
			string path = m_Fixture.Folder + "order.dta";
			// The test expects these lines to be read with the month field before the day field.
			File.WriteAllLines(path, new[] { "SMT", "1A2B", "MIN", "5", "4", "3", "1", "2026", "8", "00", "00" });
			CultureInfo culture = CultureInfo.CurrentCulture;
			Preferences.StruDLFTRWInfo info;
			try
			{
				// en-GB puts the day before the month, so a parse that used the current culture
				// would swap them and fail the assertions.
				System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
				Assert.True(Prefs.GetDataFileInfo(path, out info));
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
			// Only the first logger in the file is checked.
			Preferences.StruDLFTRWInfo.StruDLFTRWLogger logger = (Preferences.StruDLFTRWInfo.StruDLFTRWLogger)info.Loggers[0];
			// the file's local time is kept in UTC, as for the other data files
			Assert.Equal(new DateTime(2026, 3, 1, 8, 0, 0).ToUniversalTime(), logger.StartTime);
			// The end is expected 15 minutes after the start, also converted to UTC.
			Assert.Equal(new DateTime(2026, 3, 1, 8, 15, 0).ToUniversalTime(), logger.EndTime);
		}

		[Fact]
		public void AnEmptyLegacyStringAndAnEmptyTemplateListAreReadAsEmpty()
		{
			// a legacy file's empty string is its terminator alone; the next field follows it
			BinaryReader reader = new BinaryReader(new MemoryStream(System.Text.Encoding.ASCII.GetBytes("\0Tag\0")));
			// Each call reads up to and including the terminator, so the second call starts at
			// "Tag".
			Assert.Equal("", Prefs.ReadStringFromLegacyFile(ref reader));
			Assert.Equal("Tag", Prefs.ReadStringFromLegacyFile(ref reader));
			// a configuration without templates offers no base template to copy
			using (new InputTemplate("", new char[] { '|' }, "Name", "Base"))
			{
			}
		}

		[Fact]
		public void AnErrorHandlerThatThrowsIsReportedToOnce()
		{
			int calls = 0;
			// The handler throws every time it is called.
			EventHandler handler = delegate { calls++; throw new InvalidOperationException(); };
			Prefs.OutputErrorMsg += handler;
			try
			{
				// This call has to return without throwing, even though the handler threw.
				Prefs.PromptErrorMsg(new IOException(), "Load", "Load", OutputKey.ErrorOutput, true, false);
			}
			finally
			{
				// Removed in finally so the throwing handler cannot affect later tests that share
				// the singleton.
				Prefs.OutputErrorMsg -= handler;
			}
			// Two calls: one for the error itself and one more, with no further call after the
			// handler's second throw.
			Assert.Equal(2, calls);
		}

		[Fact]
		public void GuiPreferencesAreSavedToConfigXmlAndReadBack()
		{
			string dataFolder = Path.Combine(m_Fixture.Folder, "Data");
			// Set with a trailing backslash; after reloading, the value is expected without it.
			Prefs.DataFolder = dataFolder + "\\";
			Prefs.ToolTips = false;
			Prefs.NumberOfRecentFiles = 3;
			Prefs.GraphWindowWidth = 640;
			Prefs.ShortcutsIndex = ShortcutsBarKey.Sites;
			// The file is written into the configuration folder, which is the fixture folder.
			Prefs.SaveGuiPreferences();
			Assert.True(File.Exists(m_Fixture.Folder + "Config.xml"));

			// Every value is changed before reloading, so values that match afterwards can only
			// have come from the file.
			Prefs.ToolTips = true;
			Prefs.NumberOfRecentFiles = 5;
			Prefs.GraphWindowWidth = 800;
			Prefs.DataFolder = "";
			// The new object is thrown away and the assertions read the singleton, so the
			// constructor's loading has to reach PrefsSingleton.
			new Preferences();

			Assert.Equal(dataFolder, Prefs.DataFolder);
			Assert.False(Prefs.ToolTips);
			Assert.Equal(3, Prefs.NumberOfRecentFiles);
			Assert.Equal(640, Prefs.GraphWindowWidth);
			Assert.Equal(ShortcutsBarKey.Sites, Prefs.ShortcutsIndex);
		}

		[Fact]
		public void PlugInUtilityFillsPlugInsFromTheDriversEntries()
		{
			// The drivers tree under the current user is deleted and rebuilt before the test, and
			// deleted again afterwards.
			string tree = RegistryUtility.GetDriversBaseTree();
			string path = Path.GetDirectoryName(typeof(TRPublicTests).Assembly.Location) + Path.DirectorySeparatorChar;
			string file = Path.GetFileName(typeof(TRPublicTests).Assembly.Location);
			// Three entries but only two plug-ins are expected, so the entry named Unrelated must
			// be skipped by both list calls.
			string[][] drivers = {
				new string[] { "TestConnection", typeof(TestConnection).Name },
				new string[] { "TestLogger", typeof(TestLogger).Name },
				new string[] { "Unrelated", typeof(TestLogger).Name } };
			// With false, no exception is thrown if the key is not there.
			Registry.CurrentUser.DeleteSubKeyTree(tree, false);
			foreach (string[] driver in drivers)
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(tree + "\\" + driver[0]))
				{
					key.SetValue("Description", driver[0]);
					key.SetValue("Type", driver[1]);
					key.SetValue("Filename", file);
					key.SetValue("Namespace", typeof(TestConnection).Namespace);
					key.SetValue("Path", path);
					key.SetValue("WorkingNames", driver[0]);
					key.SetValue("Version", "1.0");
				}
			}
			try
			{
				// Cleared so the count below reflects only these two calls.
				Prefs.PlugIns.Clear();
				PlugInUtility utility = new PlugInUtility();
				Assert.True(utility.SetConnectionDriverList(false));
				Assert.True(utility.SetLoggerDriverList(false));

				Assert.Equal(2, Prefs.PlugIns.Count);
				// The connection driver comes first because its list is filled first.
				Assert.Equal(PlugInKey.ConnectionDriver, Prefs.PlugIns[0].PlugInType);
				Assert.Equal(typeof(TestConnection), Prefs.PlugIns[0].AssemblyType);
				Assert.Equal(PlugInKey.LoggerDriver, Prefs.PlugIns[1].PlugInType);
				Assert.Equal(typeof(TestLogger), Prefs.PlugIns[1].AssemblyType);
				// Filename and Path point at this test assembly, so the file is there.
				Assert.True(Prefs.PlugIns[1].IsFileFound);
			}
			finally
			{
				Prefs.PlugIns.Clear();
				Registry.CurrentUser.DeleteSubKeyTree(tree, false);
			}
		}

		[Fact]
		public void AnUnregisteredCopyIsATrialUntilThirtyDaysAfterTheInstallDate()
		{
			string progId = RegistryUtility.GetTrendReaderBaseTree() + RegistryUtility.ProgIDKey;
			using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(progId))
			{
				// The existing value is kept so the finally block can restore it, or remove the
				// value if there was none.
				object oldDate = key.GetValue("InDate");
				try
				{
					// This expects a machine with no serial number registered, which makes the
					// copy a demo.
					Assert.Equal("", RegistryUtility.GetSerialNumber(true));
					Assert.True(RegistryUtility.GetIsDemo(true));

					double now = 0, expiry = 0;
					// Written as month-day-year in the invariant culture. An install date 10 days
					// back leaves 20 days, so the trial lasts 30 days.
					key.SetValue("InDate", DateTime.UtcNow.AddDays(-10).ToString("M-d-yyyy", CultureInfo.InvariantCulture));
					Assert.Equal(20, RegistryUtility.GetTrialDaysLeft(true, ref now, ref expiry));
					// now and expiry are OLE Automation dates counted in days, so their difference
					// is the number of days left.
					Assert.Equal(20, (int)(expiry - now));

					key.SetValue("InDate", "1-15-2001");
					// With an install date long past, the days left are zero or negative.
					Assert.True(RegistryUtility.GetTrialDaysLeft(true, ref now, ref expiry) <= 0);
					// Converted back, the expiry is 30 days after the install date written above.
					Assert.Equal(new DateTime(2001, 2, 14), DateTime.FromOADate(expiry));
				}
				finally
				{
					if (oldDate != null)
					{
						key.SetValue("InDate", oldDate);
					}
					else
					{
						key.DeleteValue("InDate", false);
					}
				}
			}
		}

		[Fact]
		public void TestEquationPassesAGoodEquationAndReportsTheErrorInABadOne()
		{
			StruEquationInfo equ = new StruEquationInfo { EqnGUID = Guid.NewGuid().ToString("N"), EqnDescription = "Test", EqnSource = "ANSWER0 = SOURCE0 * 2 + 1" };
			string shown = null;
			// A WinForms timer ticks on this thread's message loop. That loop keeps running while
			// a modal message box is open, so the timer can close a box the test would otherwise
			// wait on.
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					// The program's message box is found by its private msgbox_text field; its
					// text is kept, and the box is closed.
					FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					if (text != null)
					{
						shown = (string)text.GetValue(form);
						form.Close();
						break;
					}
				}
			};
			timer.Start();
			try
			{
				// If a box appeared anyway, its text becomes the failure message.
				Assert.True(EquationTemplate.TestEquation(equ, false), shown);
				Assert.Null(shown);
				// A sum with its right operand missing must fail to compile.
				equ.EqnSource = "ANSWER0 = SOURCE0 +";
				Assert.False(EquationTemplate.TestEquation(equ, false));
			}
			finally
			{
				timer.Dispose();
			}
			// The box text starts with the EquCompileFail resource string in the program's
			// culture, and the compiler error follows it with line and column.
			Assert.StartsWith(Preferences.RM.GetString("EquCompileFail", Preferences.CI), shown);
			Assert.Contains("Line 1, Col 0: Error BC", shown);
		}
	}

	/// <summary>
	/// This empty type and TestLogger are named in the registry entries' Type values, so the loader
	/// finds them in this assembly.
	/// </summary>
	public class TestConnection
	{
	}

	public class TestLogger
	{
	}
}
