/*
 * Drives the realtime display window through its real WinForms controls. Each test builds loggers
 * and their channels, opens the window on them, and reads back rows, labels, alarm pictures,
 * tooltips and the context menu by control name. Readings go through the window's SetRealtime,
 * which finishes on the window's thread, so the helper pumps messages until the row texts change.
 * All tests share one preferences object and change its alarm and skin settings, so the collection
 * runs them one at a time and some tests put those settings back.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.TRPublic;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// The windows report their errors and read their settings through the preferences, which
	/// the main window makes first.
	/// </summary>
	public class PreferencesFixture
	{
		/// <summary>
		/// Runs once for the whole Realtime collection, and keeps an existing singleton so that
		/// settings made elsewhere are not replaced.
		/// </summary>
		public PreferencesFixture()
		{
			if (Preferences.PrefsSingleton == null)
			{
				Preferences.PrefsSingleton = new Preferences();
			}
		}
	}

	/// <summary>
	/// Parallel runs are off because every test here shows forms and writes the same static
	/// preferences.
	/// </summary>
	[CollectionDefinition("Realtime", DisableParallelization = true)]
	public class RealtimeCollection : ICollectionFixture<PreferencesFixture>
	{
	}

	[Collection("Realtime")]
	public class RealtimeTests
	{
		private static Preferences Prefs
		{
			get { return Preferences.PrefsSingleton; }
		}

		// As AppMain.RealtimeLoad makes one from a logger's driver: ids, local names, channels.
		private static RealtimeLogger Logger(string name, params string[] channels)
		{
			// The connection, port and id come from the name, so "Freezer" gets "Freezer-conn",
			// "Freezer port" and "Freezer-id". The last argument is the channel count.
			RealtimeLogger logger = new RealtimeLogger(name + "-conn", name + " port", name + "-id", name, channels.Length);
			for (int i = 0; i < channels.Length; i++)
			{
				// Channel numbers start at 1. A name starting with "hidden" makes the channel not
				// shown, so "hidden Door" counts toward the total in "Number of Channels: 2 / 3"
				// but gets no row.
				logger.SetChannel(i, i + 1, channels[i], !channels[i].StartsWith("hidden"));
			}
			return logger;
		}

		private static RealtimeLoggerList List(params RealtimeLogger[] loggers)
		{
			RealtimeLoggerList list = new RealtimeLoggerList();
			foreach (RealtimeLogger logger in loggers)
			{
				list.Add(logger);
			}
			return list;
		}

		// What a driver's SetRealtimeStrings hands over: "value unit" and the alarm settings.
		private static SRealtimeChannel Ch(string value, bool high, bool low, AlarmConditionKey condition, bool enabled = true)
		{
			return new SRealtimeChannel { FormattedValue = value, AlarmHighEnabled = high, AlarmLowEnabled = low, AlarmCondition = condition, ChannelEnabled = enabled };
		}

		private static RealtimeDisplay Open(RealtimeLoggerList loggers)
		{
			// The list is passed by ref, so removing a logger from the menu removes it from this
			// same list object, as the menu test checks.
			RealtimeDisplay form = new RealtimeDisplay(ref loggers, null);
			form.Show();
			// Lets the window handle its show messages before the tests read its controls.
			Application.DoEvents();
			return form;
		}

		private static Control[] Rows(RealtimeDisplay form)
		{
			// Rows come in display order: a header row for each logger, then one row for each of
			// its shown channels. The first logger's first channel is therefore at index 1.
			return form.Controls["panelMiddle"].Controls.Cast<Control>().ToArray();
		}

		private static string Title(Control row)
		{
			return row.Controls["DisplayTitle"].Text;
		}

		private static Label Reading(Control row)
		{
			return (Label)row.Controls["DisplayReading"];
		}

		private static PictureBox Alarm(Control row)
		{
			return (PictureBox)row.Controls["DisplayAlarm"];
		}

		private static Image Skin(RealtimeDisplay form, string picture)
		{
			// Alarm pictures are compared with these skin images by reference, so Assert.Same
			// tells which state a row shows.
			return ((PictureBox)form.Controls[picture]).Image;
		}

		// SetRealtime works on a thread and posts the results back to the window's thread.
		private static void SetRealtime(RealtimeDisplay form, RealtimeLogger logger, DateTime at, params SRealtimeChannel[] channels)
		{
			SRealtimeLogger info = new SRealtimeLogger { Channels = channels, FormattedValues = channels.Select(c => c.FormattedValue).ToArray() };
			Control[] rows = Rows(form);
			// The header row is found by its title, because a logger's position depends on the
			// loggers and shown channels before it.
			int row = Array.FindIndex(rows, r => Title(r) == "Logger: " + logger.LoggerName);
			// The header row's reading shows the update time in local long-time format.
			string lastTime = "Last Realtime: " + at.ToLocalTime().ToLongTimeString();
			form.SetRealtime(logger, info, at, false);
			Stopwatch watch = Stopwatch.StartNew();
			// Polls for up to 10 s, pumping messages so the posted results can be applied.
			// rows[row + channels.Length] is the logger's last channel row only when all its
			// channels are shown.
			while (watch.ElapsedMilliseconds < 10000
				&& !(Reading(rows[row]).Text == lastTime && Reading(rows[row + channels.Length]).Text == channels[channels.Length - 1].FormattedValue))
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			// If the wait ran out, this assertion reports it.
			Assert.Equal(lastTime, Reading(rows[row]).Text);
		}

		[Fact]
		public void TwoLoggersShowEachChannelsValueUnitAndAlarmAndSetRealtimeUpdatesThem()
		{
			Prefs.ShowRealtimeAlarms = true;
			Prefs.SkinSetting = SkinKey.Dark_RT_White_Caption;
			RealtimeLogger freezer = Logger("Freezer", "Temperature", "Humidity");
			RealtimeLogger oven = Logger("Oven", "Temperature");
			using (RealtimeDisplay form = Open(List(freezer, oven)))
			{
				Control[] rows = Rows(form);
				Assert.Equal(new[] { "Logger: Freezer", "Channel 1: Temperature", "Channel 2: Humidity", "Logger: Oven", "Channel 1: Temperature" }, rows.Select(Title));
				// Before any realtime reading, each channel row shows "-".
				Assert.All(rows.Skip(1).Take(2), row => Assert.Equal("-", Reading(row).Text));
				Assert.Equal("Number of Loggers: 2", form.Controls["labelTop"].Text);
				// Shown channels over all channels.
				Assert.Equal("Number of Channels: 3 / 3", form.Controls["labelBottom"].Text);

				DateTime at = DateTime.UtcNow;
				SetRealtime(form, freezer, at, Ch("-18.5 °C", true, false, AlarmConditionKey.High), Ch("40.2 %RH", false, false, AlarmConditionKey.Nothing));
				SetRealtime(form, oven, at, Ch("180.0 °C", true, true, AlarmConditionKey.Nothing));
				Assert.Equal("-18.5 °C", Reading(rows[1]).Text);
				Assert.Equal("40.2 %RH", Reading(rows[2]).Text);
				Assert.Equal("180.0 °C", Reading(rows[4]).Text);
				// The header's alarm follows its channels: one channel in high alarm makes the
				// header high.
				Assert.True(Alarm(rows[0]).Visible);
				Assert.Same(Skin(form, "pictureSkinAlarmHigh"), Alarm(rows[0]).Image);
				Assert.Same(Skin(form, "pictureSkinAlarmHigh"), Alarm(rows[1]).Image);
				Assert.True(Alarm(rows[1]).Visible);
				// A channel with neither alarm enabled has no visible alarm icon.
				Assert.False(Alarm(rows[2]).Visible);
				// Oven's channel has both alarms enabled but no condition, so it and its header
				// show the off picture.
				Assert.Same(Skin(form, "pictureSkinAlarmOff"), Alarm(rows[3]).Image);
				Assert.Same(Skin(form, "pictureSkinAlarmOff"), Alarm(rows[4]).Image);
				Assert.True(Alarm(rows[4]).Visible);

				SetRealtime(form, freezer, at.AddSeconds(2.5), Ch("-17.9 °C", true, false, AlarmConditionKey.Nothing), Ch("41.0 %RH", false, false, AlarmConditionKey.Nothing));
				Assert.Equal("-17.9 °C", Reading(rows[1]).Text);
				Assert.Equal("41.0 %RH", Reading(rows[2]).Text);
				Assert.Same(Skin(form, "pictureSkinAlarmOff"), Alarm(rows[1]).Image);
				Assert.Same(Skin(form, "pictureSkinAlarmOff"), Alarm(rows[0]).Image);
				// The tooltip component is a private field, reached by reflection.
				ToolTip tips = (ToolTip)typeof(RealtimeDisplay).GetField("toolTip1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				// The interval is the gap between this update and the previous one, 2.5 s here,
				// formatted with one decimal in the current culture.
				Assert.Equal("Last Realtime: " + at.AddSeconds(2.5).ToLocalTime().ToLongTimeString() + " (" + 2.5.ToString("N1") + " s/rt)", tips.GetToolTip(Reading(rows[0])));
				// A channel row's tooltip repeats its reading.
				Assert.Equal("-17.9 °C", tips.GetToolTip(Reading(rows[1])));
			}
		}

		[Fact]
		public void ChannelAlarmStatesFollowTheirEnabledAlarmsAndTheLoggerCombinesThem()
		{
			Prefs.ShowRealtimeAlarms = true;
			Prefs.SkinSetting = SkinKey.Dark_RT_White_Caption;
			RealtimeLogger tank = Logger("Tank", "Top", "Middle", "Bottom");
			using (RealtimeDisplay form = Open(List(tank)))
			{
				Control[] rows = Rows(form);
				DateTime at = DateTime.UtcNow;
				// high over the high alarm, low under the low alarm, a channel that is not logging
				SetRealtime(form, tank, at, Ch("1", true, true, AlarmConditionKey.High), Ch("2", false, true, AlarmConditionKey.Low), Ch("3", true, true, AlarmConditionKey.High, false));
				Assert.Same(Skin(form, "pictureSkinAlarmHigh"), Alarm(rows[1]).Image);
				Assert.Same(Skin(form, "pictureSkinAlarmLow"), Alarm(rows[2]).Image);
				// The non-logging channel shows the off picture despite its high condition. It
				// stays visible because its alarms are enabled.
				Assert.Same(Skin(form, "pictureSkinAlarmOff"), Alarm(rows[3]).Image);
				Assert.True(Alarm(rows[3]).Visible);
				// One high channel and one low channel combine into the high-and-low picture on
				// the header.
				Assert.Same(Skin(form, "pictureSkinAlarmHighAndLow"), Alarm(rows[0]).Image);

				// a low condition on a channel whose low alarm is off raises nothing
				SetRealtime(form, tank, at.AddSeconds(1), Ch("4", true, false, AlarmConditionKey.Low), Ch("5", false, true, AlarmConditionKey.Low), Ch("6", false, false, AlarmConditionKey.High));
				// Top is off despite the Low condition because only its high alarm is enabled.
				Assert.Same(Skin(form, "pictureSkinAlarmOff"), Alarm(rows[1]).Image);
				Assert.Same(Skin(form, "pictureSkinAlarmLow"), Alarm(rows[2]).Image);
				// Bottom has no alarm enabled, so its icon is hidden.
				Assert.False(Alarm(rows[3]).Visible);
				Assert.Same(Skin(form, "pictureSkinAlarmLow"), Alarm(rows[0]).Image);

				// with realtime alarms turned off in the preferences no icon shows
				Prefs.ShowRealtimeAlarms = false;
				SetRealtime(form, tank, at.AddSeconds(2), Ch("7", true, false, AlarmConditionKey.High), Ch("8", false, true, AlarmConditionKey.Low), Ch("9", false, false, AlarmConditionKey.Nothing));
				Assert.Equal(new[] { false, false, false, false }, rows.Select(row => Alarm(row).Visible));
				// The states are still worked out: the header picture becomes high-and-low while
				// every icon stays hidden.
				Assert.Same(Skin(form, "pictureSkinAlarmHighAndLow"), Alarm(rows[0]).Image);
				// Put back because the preferences are shared with the collection's other tests.
				Prefs.ShowRealtimeAlarms = true;
			}
		}

		[Fact]
		public void TheMenuShowsAndHidesChannelsAndRemovesAllButTheLastLogger()
		{
			Prefs.SkinSetting = SkinKey.Dark_RT_White_Caption;
			RealtimeLogger freezer = Logger("Freezer", "Temperature", "hidden Door");
			RealtimeLogger oven = Logger("Oven", "Temperature");
			RealtimeLoggerList loggers = List(freezer, oven);
			using (RealtimeDisplay form = Open(loggers))
			{
				Assert.Equal("Number of Channels: 2 / 3", form.Controls["labelBottom"].Text);
				// With more than one logger, the first menu item lists the loggers. Each logger's
				// submenu holds its channels, a separator and a remove item.
				MenuItem menu = form.ContextMenu.MenuItems[0];
				Assert.Equal("&Loggers", menu.Text);
				Assert.Equal(new[] { "Freezer", "Oven" }, menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
				MenuItem freezerMenu = menu.MenuItems[0];
				Assert.Equal(new[] { "1 Temperature", "2 hidden Door", "-", "&Remove Logger" }, freezerMenu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
				Assert.False(freezerMenu.MenuItems[1].Checked);

				// Clicking an unchecked channel shows it and adds its row.
				freezerMenu.MenuItems[1].PerformClick();
				Assert.Equal("Number of Channels: 3 / 3", form.Controls["labelBottom"].Text);
				Assert.Contains("Channel 2: hidden Door", Rows(form).Select(Title));
				Assert.True(form.ContextMenu.MenuItems[0].MenuItems[0].MenuItems[1].Checked);

				// Oven's channel 1 is checked, so clicking it hides it, while its header row
				// stays.
				form.ContextMenu.MenuItems[0].MenuItems[1].MenuItems[0].PerformClick();
				Assert.Equal("Number of Channels: 2 / 3", form.Controls["labelBottom"].Text);
				Assert.Equal(new[] { "Logger: Freezer", "Channel 1: Temperature", "Channel 2: hidden Door", "Logger: Oven" }, Rows(form).Select(Title));

				// Oven's remove item is at index 2, after its one channel and the separator.
				form.ContextMenu.MenuItems[0].MenuItems[1].MenuItems[2].PerformClick();
				// The removal reaches the list passed in by ref.
				Assert.Same(freezer, Assert.Single(loggers));
				Assert.Equal("Number of Loggers: 1", form.Controls["labelTop"].Text);
				menu = form.ContextMenu.MenuItems[0];
				// With one logger left, the first item lists that logger's channels directly.
				Assert.Equal("&Channels", menu.Text);
				Assert.Equal(new[] { "1 Temperature", "2 hidden Door" }, menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
			}
		}

		[Fact]
		public void ASkinOutsideTheRealtimeSkinsFallsBackToTheDarkOneWithOrangeReadings()
		{
			Prefs.SkinSetting = SkinKey.Skinned;
			using (RealtimeDisplay form = Open(List(Logger("Freezer", "Temperature"))))
			{
				// A skin not meant for the realtime window is replaced in the preferences when the
				// window opens.
				Assert.Equal(SkinKey.Dark_RT_White_Caption, Prefs.SkinSetting);
				Assert.Equal(Color.OrangeRed, Reading(Rows(form)[1]).ForeColor);
				Assert.Equal(Color.White, form.Controls["labelTop"].ForeColor);
				Assert.NotNull(Skin(form, "pictureTop"));

				Prefs.SkinSetting = SkinKey.White_RT_Red;
				// The new skin takes effect on refresh, which recolours the readings and labels.
				form.RefreshRealtimeDisplay();
				Assert.Equal(Color.Red, Reading(Rows(form)[1]).ForeColor);
				Assert.Equal(Color.Black, form.Controls["labelTop"].ForeColor);
			}
			// Restores the skin for the collection's other tests.
			Prefs.SkinSetting = SkinKey.Dark_RT_White_Caption;
		}
	}
}
