/*
 * Drives the shared Communication singleton the way the main window does and checks what it hands
 * back. Loading the sites runs on the communications thread and returns the tree through
 * LoadSitesEnd. Backups show progress windows that report their end through BackupLoggerEnd. Setup
 * and backup jobs run on the connection's work thread, each marked with its process key. USB
 * insert events are paired with the bus event that follows them. The setup dialog clears a logger
 * and applies its setup on OK. Handlers are removed in finally blocks so that later tests sharing
 * the singleton do not receive them.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// Communication as the main program drives it: the sites tree is loaded on the
	/// communications thread and handed back through LoadSitesEnd (AppMain.SettingsAndExplorerTree and LoadedSites).
	/// </summary>
	[Collection("TRPublic")]
	public class CommunicationsTests : MainWindowTest
	{
		[Fact]
		public void TheSitesTreeIsLoadedOnTheCommunicationsThreadWithTheSavedSites()
		{
			// StartSites gives back the Ethernet connection, whose device info and name describe
			// the one site saved below. The saved sites are deleted first, so that site is the
			// only one loaded.
			BaseConnection ethernet = SitesTests.StartSites("EthernetConnection");
			SitesTests.DeleteSavedSites();
			string[] info = { Site.SiteSingleton.AppXmlInfo, ethernet.GetDeviceInfo(), ethernet.ConnectionName };
			Assert.True(Site.SiteSingleton.SiteAdd("North field", "EthernetConnection", info));

			// The tree still shows a site that is no longer saved.
			TreeNode sitesNode = new TreeNode("Sites");
			sitesNode.Nodes.Add(new TreeNode("Gone") { Tag = new SConnection { NameFromUser = "Gone" } });
			TreeNode loaded = null;
			// The handler only captures the node it is passed. Join below is what makes the
			// captured value visible to this thread.
			Communication.LoadSitesEndHandler handler = node => loaded = node;
			Communication.CommsSingleton.LoadSitesEnd += handler;
			try
			{
				// LoadSites starts SitesThread and returns at once. The 10 s Join makes a hung
				// load fail the test instead of blocking it.
				Communication.CommsSingleton.LoadSites(sitesNode);
				Assert.True(Communication.CommsSingleton.SitesThread.Join(10000));
			}
			finally
			{
				Communication.CommsSingleton.LoadSitesEnd -= handler;
				// The site is deleted even when an assert fails, so other tests that read the
				// saved sites do not find it.
				Site.SiteSingleton.SiteDelete("North field");
			}

			Assert.NotNull(loaded);
			// Exactly one child is expected: the saved site is there and the unsaved "Gone" node
			// is not carried into the new tree.
			TreeNode site = Assert.Single(loaded.Nodes.Cast<TreeNode>());
			Assert.Equal("North field", site.Text);
			Assert.Equal("EthernetConnection", ((SConnection)site.Tag).DriverType);
			// A non-negative index means the loaded site node was given an icon from the image
			// list.
			Assert.True(site.ImageIndex >= 0);
			// the tree the program showed is left for it to replace
			Assert.Equal("Gone", Assert.Single(sitesNode.Nodes.Cast<TreeNode>()).Text);
			// m_Errors collects the errors reported during the test; joining them makes the
			// failure message list each one.
			Assert.True(m_Errors.Count == 0, string.Join("\n", m_Errors.Cast<string>()));
		}
		[Fact]
		public void ABackupShowsItsProgressAndClosingItBeforeTheEndCancelsTheBackup()
		{
			// A fresh Communication replaces the shared singleton, so nothing left by earlier
			// tests is in it.
			Communication.CommsSingleton = new Communication(true);
			Communication.CommsSingleton.ConnectionsNode = new TreeNode("Connections");
			ArrayList ends = new ArrayList();
			// Each end is recorded as "status loggerName", so one string checks both the reason
			// and the logger.
			Communication.BackupLoggerEndHandler handler = (status, args) => ends.Add(status + " " + args.LoggerName);
			Communication.CommsSingleton.BackupLoggerEnd += handler;
			try
			{
				// AppMain.LoggerEventHandlers opens the progress window as the download starts.
				Communication.CommsSingleton.DisplayLoggerBackupProgress(1000, "COM1", "Logger 1", "L1");
				// ProgressDisplays is a static list; the window is found by the logger ID given
				// when it was opened.
				ProgressDisplay progress = Communication.ProgressDisplays.Cast<ProgressDisplay>().Single(pd => pd.LoggerID == "L1");
				Assert.True(progress.Visible);
				// 250 of 1000 moves the bar to 250, and the caption starts with the percentage,
				// 250 / 1000 = 25.
				progress.ProgressPoll(250, 1000);
				Assert.Equal(250, progress.Position);
				Assert.StartsWith("25", progress.Text);
				// the user closes it before the end
				progress.Close();
				// Closing early raises BackupLoggerEnd exactly once, with ProgressCancelled for
				// L1.
				Assert.Equal(new[] { BackupKey.ProgressCancelled + " L1" }, ends.Cast<string>());

				// a finished download closes its window without a cancel
				Communication.CommsSingleton.DisplayLoggerBackupProgress(10, "COM1", "Logger 2", "L2");
				progress = Communication.ProgressDisplays.Cast<ProgressDisplay>().Single(pd => pd.LoggerID == "L2");
				progress.ProgressComplete(true);
				// A finished download hides its window, and ends still holds only L1's cancel.
				Assert.False(progress.Visible);
				Assert.Single(ends);
			}
			finally
			{
				Communication.CommsSingleton.BackupLoggerEnd -= handler;
			}
			Assert.True(m_Errors.Count == 0, string.Join("\n", m_Errors.Cast<string>()));
		}

		[Fact]
		public void ASetupAndABackupAreHandedBackToTheProgramMarkedForTheirJob()
		{
			Communication.CommsSingleton = new Communication(true);
			TreeNode loggerNode = new TreeNode("Logger 1");
			// Each end handler reads XCommsProcessStatus from this connection's driver, so the
			// list records which job each end belonged to.
			TreeNode connNode = new TreeNode("COM1") { Tag = new MainConnection { XDriver = new BaseConnection() } };
			ArrayList ends = new ArrayList();
			Communication.EditLoggerSetupEndHandler setupEnd = (ref TreeNode l, ref TreeNode c, bool isClear) => ends.Add(((MainConnection)c.Tag).XDriver.XCommsProcessStatus);
			Communication.EditLoggerBackupEndHandler backupEnd = (ref TreeNode l, ref TreeNode c) => ends.Add(((MainConnection)c.Tag).XDriver.XCommsProcessStatus);
			Communication.CommsSingleton.EditLoggerSetupEnd += setupEnd;
			Communication.CommsSingleton.EditLoggerBackupEnd += backupEnd;
			// AppMain.LoggerEventHandlers opens the setup dialog only for Setup, and starts a download only for Backup.
			Communication.CommsSingleton.EditLoggerSetup(ref loggerNode, ref connNode, true);
			// The setup runs on the connection's work thread; waiting for it before starting the
			// backup keeps the two ends in order.
			Assert.True(((MainConnection)connNode.Tag).XWorkThread.Join(10000));
			Communication.CommsSingleton.EditLoggerBackup(ref loggerNode, ref connNode);
			Assert.True(((MainConnection)connNode.Tag).XWorkThread.Join(10000));
			// Setup must end before Backup, each marked with its own process key.
			Assert.Equal(new object[] { CommsProcessKey.Setup, CommsProcessKey.Backup }, ends.Cast<object>());
		}

		[Fact]
		public void AnInsertOfTheSecondCableModelIsLinkedToItsFtdiBusEvent()
		{
			Communication.CommsSingleton = new Communication(true);
			string alternate = "";
			string insert = "Win32_PnPEntity.DeviceID=\"USB\\\\VID_0403&PID_E541\\\\AC123\"";
			// The first call reports the insert as a USB event.
			Assert.True(Communication.CommsSingleton.GetIsUSBEvent(insert, ref alternate));
			// AppMain.ScanningAndWatchers: the FTDI bus event that follows some seconds later names the same cable
			Thread.Sleep(2100);
			// The later bus event for the same cable is not reported as a new event; instead,
			// alternate is set to the first event's string in capitals.
			Assert.False(Communication.CommsSingleton.GetIsUSBEvent("Win32_PnPEntity.DeviceID=\"FTDIBUS\\\\VID_0403+PID_E541+AC123A\\\\0000\"", ref alternate));
			Assert.Equal(insert.ToUpper(), alternate);
		}

		/// <summary>A logger whose setup, which clears its readings, is counted.</summary>
		private class ClearedLogger : BaseLogger
		{
			/// <summary>
			/// Counts the calls to SetupLogger, which the tests expect exactly once.
			/// </summary>
			public int Setups;
			/// <summary>
			/// Gives the display a frame logger with no channels.
			/// </summary>
			public override ACR.PRIVONO.TRFileFrames.CLogger RealtimeFrameLogger { get; set; } = new ACR.PRIVONO.TRFileFrames.CLogger { Channel = new ACR.PRIVONO.TRFileFrames.CLogger.CChannel[0] };

			public override bool SetupLogger()
			{
				Setups++;
				return true;
			}
		}

		[Fact]
		public void ClearDataSetsUpTheLoggerWithoutShowingTheSetupDialog()
		{
			SitesTests.StartSites("EthernetConnection");
			ClearedLogger logger = new ClearedLogger { LoggerName = "SRX 12345" };
			TreeNode loggerNode = new TreeNode("Logger 1") { Tag = new MainLogger { XDriver = logger } };
			TreeNode connNode = new TreeNode("COM1") { Tag = new MainConnection { XDriver = new BaseConnection() } };
			// As AppMain.DisplayLoggerSetup clears a logger once the user has agreed.
			using (CommunicationDisplay display = new CommunicationDisplay(ref loggerNode, ref connNode))
			{
				// Clearing with true runs the logger's setup directly. The count below shows it
				// ran once.
				display.ProcessClearLogger(true);
			}
			Assert.Equal(1, logger.Setups);
			Assert.True(m_Errors.Count == 0, string.Join("\n", m_Errors.Cast<string>()));
		}

		[Fact]
		public void OkAppliesTheChangedSetupAndClosesWithoutAskingAgain()
		{
			SitesTests.StartSites("EthernetConnection");
			ClearedLogger logger = new ClearedLogger { LoggerName = "SRX 12345" };
			TreeNode loggerNode = new TreeNode("Logger 1") { Tag = new MainLogger { XDriver = logger } };
			TreeNode connNode = new TreeNode("COM1") { Tag = new MainConnection { XDriver = new BaseConnection() } };
			using (CommunicationDisplay display = new CommunicationDisplay(ref loggerNode, ref connNode))
			{
				display.Show();
				// A dirty logger makes OK apply the setup, which brings up the data-loss warning
				// that the user answers.
				logger.IsDirty = true;
				// the user agrees to the data-loss warning; no question about unapplied changes follows
				using (User user = new User("OK"))
				{
					display.OnSetupOK();
					// User closes any dialog it has no answer for and records that dialog's
					// caption. A single caption therefore proves that no second question was
					// asked.
					Assert.Single(user.Captions);
				}
				Assert.Equal(1, logger.Setups);
				// After OK is applied, the display is no longer shown.
				Assert.False(display.Visible);
			}
			Assert.True(m_Errors.Count == 0, string.Join("\n", m_Errors.Cast<string>()));
		}
	}
}
