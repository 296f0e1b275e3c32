/*
 * Tests for the splash and about form and for the calibration calculator form. Start-up splash
 * tests go through the static Splash helper and read its controls through Invoke. About and other
 * splash tests create the form directly, and UserSplash raises its protected click and deactivate
 * handlers to stand in for the user. Calibration tests feed combo lists from XML through
 * LoggerTypes, then set selections and text boxes to check what the form fills, clears and
 * enables. The collection definition runs these tests one at a time with a shared
 * PreferencesFixture.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.Calibration;
using ACR.PRIVONO.TRPublic;
using Xunit;

namespace PRIVONO.Tests
{
	// Both forms report their errors through the preferences, which the main window makes first.
	[CollectionDefinition("SplashCalibration", DisableParallelization = true)]
	public class SplashCalibrationCollection : ICollectionFixture<PreferencesFixture>
	{
	}

	/// <summary>
	/// Raises the clicks and focus changes that a user gives the splash.
	/// </summary>
	internal class UserSplash : AsplashScreen
	{
		/// <summary>
		/// Across the tests, a demo with days left shows the trial countdown, a demo with 0 days
		/// shows the expiry text, and a non-demo shows the serial number.
		/// </summary>
		public UserSplash(bool isDemo, int daysLeft) : base(isDemo, daysLeft)
		{
		}

		public void UserClick()
		{
			// Calling the protected OnClick raises Click as a mouse click would, without a real
			// mouse.
			OnClick(EventArgs.Empty);
		}

		public void UserLeaves()
		{
			// OnDeactivate stands in for the form losing focus to another window.
			OnDeactivate(EventArgs.Empty);
		}
	}

	[Collection("SplashCalibration")]
	public class SplashCalibrationTests
	{
		/// <summary>
		/// Returns the first open form that is an AsplashScreen, or null when none is open.
		/// </summary>
		private static Form FindSplash()
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form is AsplashScreen)
				{
					return form;
				}
			}
			return null;
		}

		/// <summary>
		/// Keeps the message loop running for at least the given time so the forms' timers fire.
		/// The 20 ms sleep keeps the loop from spinning.
		/// </summary>
		private static void Pump(int milliseconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		/// <summary>
		/// Returns the child nodes of the root element, which are the list elements LoadLoggerType
		/// reads.
		/// </summary>
		private static XmlNodeList LoggerTypes(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc.DocumentElement.ChildNodes;
		}

		/// <summary>
		/// Each list's control attribute names the combo box it fills, and its items are added in
		/// order: two logger types, one channel type, two equations and two units.
		/// </summary>
		private const string Types =
			"<calibration>" +
			"<list control='comboLoggerType'><item>SR-002</item><item>SRP-002</item></list>" +
			"<list control='comboChannelType'><item>Temperature</item></list>" +
			"<list control='comboEquation'><item>Celsius</item><item>Fahrenheit</item></list>" +
			"<list control='comboUnit'><item>°C</item><item>°F</item></list>" +
			"</calibration>";

		#region Splash

		[Fact]
		public void StartupSplashShowsProgressAndTrialDays()
		{
			Splash.ShowSplashScreen(false);
			Splash.SetSplashScreenProgress(10);
			// No keys are held down, so no engineering mode.
			Assert.False(Splash.GetIsEng());
			// The arguments give a 12-day trial, which the text and colour checks below rely on.
			Splash.SetSplashScreenText(true, false, 12, Preferences.PrefsSingleton.OemSuffix);
			Splash.SetSplashScreenProgress(20);

			Form splash = FindSplash();
			Assert.NotNull(splash);
			int progress = 0;
			string text = null;
			Color color = Color.Empty;
			// The splash's controls are read through Invoke so they are accessed on the form's own
			// thread.
			splash.Invoke((MethodInvoker)delegate
			{
				progress = splash.Controls.OfType<ProgressBar>().Single().Value;
				text = splash.Controls["richCopyright"].Text;
				color = splash.Controls["richCopyright"].ForeColor;
			});
			Assert.Equal(20, progress);
			Assert.StartsWith("Trial version expires in 12 days.\n", text);
			Assert.Equal(Color.Red, color);

			Splash.CloseSplashScreen();
			Stopwatch watch = Stopwatch.StartNew();
			// Polls for up to 3000 ms for the splash to be disposed after the close request.
			while (!splash.IsDisposed && watch.ElapsedMilliseconds < 3000)
			{
				System.Threading.Thread.Sleep(20);
			}
			Assert.True(splash.IsDisposed);
			// Progress after the splash has gone changes nothing.
			Splash.SetSplashScreenProgress(30);
		}

		[Fact]
		public void AboutBoxOpensWithTrialTextAndClosesOnClick()
		{
			UserSplash about = new UserSplash(true, 12);
			// IsAbout makes this form behave as the about box, which closes on a click.
			about.IsAbout = true;
			about.Show();
			Application.DoEvents();
			Assert.True(about.Visible);
			Assert.StartsWith("Trial version expires in 12 days.\n", about.Controls["richCopyright"].Text);

			about.UserClick();
			// One click on the about box disposes it.
			Assert.True(about.IsDisposed);
		}

		[Fact]
		public void ExpiredTrialShowsExpiry()
		{
			// 0 days left on a demo gives the expired text instead of a countdown.
			using (AsplashScreen splash = new AsplashScreen(true, 0))
			{
				Assert.StartsWith("This trial version has expired.\n", splash.GetFieldText());
			}
		}

		[Fact]
		public void RegisteredCopyShowsSerialNumber()
		{
			using (AsplashScreen splash = new AsplashScreen(false, 30))
			{
				// The serial number comes from RegistryUtility, so the expected text follows the
				// machine's registry.
				Assert.StartsWith("Serial number: " + RegistryUtility.GetSerialNumber(true) + "\n", splash.GetFieldText());
			}
		}

		[Fact]
		public void StartupSplashIgnoresClicksAndFocusLossButAboutClosesOnFocusLoss()
		{
			UserSplash startup = new UserSplash(true, 12);
			startup.Show();
			startup.UserClick();
			startup.UserLeaves();
			// The start-up splash stays open after both the click and the loss of focus.
			Assert.False(startup.IsDisposed);
			startup.Close();

			UserSplash about = new UserSplash(true, 12);
			about.IsAbout = true;
			about.Show();
			about.UserLeaves();
			// The about box is disposed as soon as it loses focus.
			Assert.True(about.IsDisposed);
		}

		[Fact]
		public void AfterTheCountdownStartupSplashClosesAndAboutScrolls()
		{
			AsplashScreen startup = new AsplashScreen(true, 12);
			startup.Show();
			AsplashScreen about = new AsplashScreen(true, 12);
			about.IsAbout = true;
			about.Show();
			Control text = about.Controls["richCopyright"];
			int top = text.Top;

			// Six seconds of pumped messages lets the start-up splash's timer close it and the
			// about box's text move.
			Pump(6000);

			Assert.True(startup.IsDisposed);
			Assert.False(about.IsDisposed);
			// A changed Top shows that the about text scrolled instead of the form closing.
			Assert.NotEqual(top, text.Top);
			about.Close();
		}

		#endregion

		#region Calibration

		[Fact]
		public void CalibrationFormOpensWithTheLoggerTypesGiven()
		{
			using (CalibrationCalculator calibration = new CalibrationCalculator())
			{
				calibration.Show();
				// The lists are loaded after Show, the order the form gets them in use.
				calibration.LoadLoggerType(LoggerTypes(Types));

				ComboBox loggers = (ComboBox)calibration.Controls["comboLoggerType"];
				Assert.True(calibration.Visible);
				// The logger combo holds exactly the two items of the first list, in order.
				Assert.Equal(new object[] { "SR-002", "SRP-002" }, loggers.Items.Cast<object>());
				Assert.Equal(2, ((ComboBox)calibration.Controls["comboEquation"]).Items.Count);
			}
		}

		[Fact]
		public void LoadingAgainReplacesTheListsAndUnknownControlsFillUnits()
		{
			using (CalibrationCalculator calibration = new CalibrationCalculator())
			{
				calibration.LoadLoggerType(LoggerTypes(Types));
				// The second load replaces the logger list. Its list for the unknown control
				// "other" goes to the unit combo. The equation combo is left empty because the new
				// XML has no list for it.
				calibration.LoadLoggerType(LoggerTypes("<c><list control='comboLoggerType'><item>OWL</item></list><list control='other'><item>V</item></list></c>"));

				Assert.Equal(new object[] { "OWL" }, ((ComboBox)calibration.Controls["comboLoggerType"]).Items.Cast<object>());
				Assert.Equal(new object[] { "V" }, ((ComboBox)calibration.Controls["comboUnit"]).Items.Cast<object>());
				Assert.Empty(((ComboBox)calibration.Controls["comboEquation"]).Items);
			}
		}

		[Fact]
		public void ListWithoutControlStopsLoadingAndIsReported()
		{
			// Each error report raised through the preferences adds one to this count.
			int reports = 0;
			EventHandler count = delegate { reports++; };
			Preferences.PrefsSingleton.OutputErrorMsg += count;
			try
			{
				using (CalibrationCalculator calibration = new CalibrationCalculator())
				{
					// The second list has no control attribute. Loading stops there, so the
					// equation list after it is never loaded, and one report is made.
					calibration.LoadLoggerType(LoggerTypes("<c><list control='comboLoggerType'><item>OWL</item></list><list><item>X</item></list><list control='comboEquation'><item>E</item></list></c>"));

					Assert.Equal(new object[] { "OWL" }, ((ComboBox)calibration.Controls["comboLoggerType"]).Items.Cast<object>());
					Assert.Empty(((ComboBox)calibration.Controls["comboEquation"]).Items);
					Assert.Equal(1, reports);
				}
			}
			finally
			{
				// The handler is removed in finally because the preferences singleton is shared
				// with the other tests.
				Preferences.PrefsSingleton.OutputErrorMsg -= count;
			}
		}

		[Fact]
		public void EquationPicksItsUnitAndCalculateWaitsForEveryReading()
		{
			using (CalibrationCalculator calibration = new CalibrationCalculator())
			{
				calibration.Show();
				calibration.LoadLoggerType(LoggerTypes(Types));
				((ComboBox)calibration.Controls["comboLoggerType"]).SelectedIndex = 0;
				((ComboBox)calibration.Controls["comboChannelType"]).SelectedIndex = 0;
				((ComboBox)calibration.Controls["comboEquation"]).SelectedIndex = 1;
				// Equation index 1 is Fahrenheit, and the unit label follows it to °F.
				Assert.Equal("°F", calibration.Controls["labelUnit"].Text);

				Button calculate = (Button)calibration.Controls["buttonCalculate"];
				string[] boxes = { "textReferenceLow", "textMeasuredLow", "textReferenceMid", "textMeasuredMid",
					"textReferenceHigh", "textMeasuredHigh", "textLow", "textMid", "textHigh" };
				foreach (string box in boxes)
				{
					calibration.Controls[box].Text = "1";
				}
				// With nine boxes filled, the button stays disabled until textExt is filled too.
				Assert.False(calculate.Enabled);
				calibration.Controls["textExt"].Text = "1";
				Assert.True(calculate.Enabled);

				calculate.PerformClick();
				// Calculate writes the placeholder "Under Development" into the low result label.
				Assert.Equal("Under Development", calibration.Controls["labelResultLow"].Text);

				// A new logger type clears the chain down to the unit, and with it the results.
				((ComboBox)calibration.Controls["comboLoggerType"]).SelectedIndex = 1;
				Assert.Equal(-1, ((ComboBox)calibration.Controls["comboUnit"]).SelectedIndex);
				Assert.False(calculate.Enabled);
				Assert.Equal("", calibration.Controls["labelResultLow"].Text);
			}
		}

		[Fact]
		public void TwoPointModeNeedsNoMidReadings()
		{
			using (CalibrationCalculator calibration = new CalibrationCalculator())
			{
				calibration.Show();
				calibration.LoadLoggerType(LoggerTypes(Types));
				// Fills every box except the two mid entries, which 3-point mode still requires.
				Action fillVisible = delegate
				{
					((ComboBox)calibration.Controls["comboLoggerType"]).SelectedIndex = 0;
					((ComboBox)calibration.Controls["comboChannelType"]).SelectedIndex = 0;
					((ComboBox)calibration.Controls["comboEquation"]).SelectedIndex = 0;
					foreach (string box in new string[] { "textReferenceLow", "textMeasuredLow", "textReferenceHigh", "textMeasuredHigh", "textLow", "textMid", "textHigh", "textExt" })
					{
						calibration.Controls[box].Text = "1";
					}
				};
				fillVisible();
				Button calculate = (Button)calibration.Controls["buttonCalculate"];
				// In the starting mode the empty mid entries keep Calculate disabled.
				Assert.False(calculate.Enabled);

				((RadioButton)calibration.Controls["radio2Point"]).Checked = true;
				// Switching to 2-point mode sets the hidden mid reference to "0", which is enough
				// to enable Calculate.
				Assert.Equal("0", calibration.Controls["textReferenceMid"].Text);
				Assert.True(calculate.Enabled);

				// Clear in 2-point mode keeps the hidden mid boxes at "0", so the visible entries
				// are enough again.
				((Button)calibration.Controls["buttonClear"]).PerformClick();
				// Clear empties the visible entries and disables Calculate, but the mid boxes keep
				// their "0".
				Assert.False(calculate.Enabled);
				fillVisible();
				Assert.True(calculate.Enabled);

				((RadioButton)calibration.Controls["radio3Point"]).Checked = true;
				// Back in 3-point mode the mid entries are emptied again, so Calculate is
				// disabled.
				Assert.Equal("", calibration.Controls["textMeasuredMid"].Text);
				Assert.False(calculate.Enabled);
			}
		}

		[Fact]
		public void ClearEmptiesEveryEntry()
		{
			using (CalibrationCalculator calibration = new CalibrationCalculator())
			{
				calibration.Show();
				calibration.LoadLoggerType(LoggerTypes(Types));
				((ComboBox)calibration.Controls["comboLoggerType"]).SelectedIndex = 1;
				calibration.Controls["textLow"].Text = "4";

				((Button)calibration.Controls["buttonClear"]).PerformClick();

				// Clear removes the selection and the typed entries.
				Assert.Equal(-1, ((ComboBox)calibration.Controls["comboLoggerType"]).SelectedIndex);
				Assert.Equal("", calibration.Controls["textLow"].Text);
				// The loaded items stay in the logger combo after Clear.
				Assert.Equal(2, ((ComboBox)calibration.Controls["comboLoggerType"]).Items.Count);
			}
		}

		#endregion
	}
}
