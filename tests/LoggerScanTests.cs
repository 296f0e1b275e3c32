/*
 * Scans for loggers over the Ethernet connection against a logger device served on the loopback
 * interface, then checks the SRP status panel and the preferred-logger defaults. StartEthernet
 * replaces the TRDriver, Site and Communication singletons, picks the Ethernet connection from the
 * defaults and gives it and each default logger their icon indices. Each test calls KeepMessages
 * before that setup so reported messages are captured, and calls StopKeepingMessages in a finally,
 * which also clears the registered plug-ins.
 */
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using C1.Win.C1FlexGrid;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// Scan For Loggers over the Ethernet connection, as the program runs it (AppMain.GuiPrep makes the
	/// connections and their loggers, Communication.ScanConn scans), with the logger device
	/// stand-in answering on 127.0.0.1.
	/// </summary>
	[Collection("TRPublic")]
	public class LoggerScanTests : LoggerPlugInTest
	{
		// AppMain.PrepDriverBases and PrepDriverDefaults: the Ethernet connection and its loggers.
		private static BaseConnection StartEthernet(params string[] loggerTypes)
		{
			// RegisteredLoggers asserts these exact types in ordinal order, so callers list them
			// that way, e.g. "SRPLogger" before "SR_SRPLogger" because 'P' sorts before '_'.
			RegisteredLoggers(loggerTypes);
			Assert.True(new PlugInUtility().SetConnectionDriverList(true));
			// New singletons keep connections and loggers from an earlier test in the collection
			// from carrying over.
			TRDriver.TRDriverSingleton = new TRDriver();
			Site.SiteSingleton = new Site();
			Communication.CommsSingleton = new Communication(true);
			TRDriver.TRDriverSingleton.SetDefaultConnections();
			// Single throws unless exactly one default connection has the Ethernet type string.
			BaseConnection bc = TRDriver.TRDriverSingleton.DefaultConnections.Cast<BaseConnection>().Single(c => c.PlugInInfo.TypeString == "EthernetConnection");
			bc.SetIconIndices();
			bc.SetImageIndices();
			TRDriver.TRDriverSingleton.SetDefaultLoggers(bc);
			foreach (BaseLogger bl in TRDriver.TRDriverSingleton.DefaultLoggers)
			{
				bl.SetIconIndices();
				bl.SetImageIndices();
			}
			return bc;
		}

		[Theory]
		[InlineData("jtn", "JR_TRH_NautilusLogger", "12345 TRH1000 - Store room")]
		[InlineData("srp", "SRPLogger", "12345 SRP")]
		public void AScanOverTheEthernetConnectionFindsTheLoggerOfTheDevice(string family, string loggerType, string found)
		{
			// Port 0 lets the system choose a free port, which is read back from LocalEndpoint
			// when the connection is pointed at the device.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			LoggerDevice.Device device = LoggerDevice.Program.Create(family, 12345);
			// Accepts one client only and serves it until Serve returns; as a background thread it
			// can't keep the test process alive if the device never finishes.
			Thread serving = new Thread(() =>
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					LoggerDevice.Program.Serve(device, client.GetStream());
				}
			});
			serving.IsBackground = true;
			serving.Start();
			KeepMessages();
			try
			{
				BaseConnection bc = StartEthernet(loggerType);
				// The connection's settings point it at the device.
				XmlDocument info = new XmlDocument();
				info.LoadXml(bc.GetDeviceInfo());
				info.SelectSingleNode("//IPDomain").InnerText = "127.0.0.1";
				info.SelectSingleNode("//TCPPort").InnerText = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
				bc.SetDeviceInfo(info.OuterXml);

				// The scan gets the connection through the node's Tag, as the program's connection
				// tree holds it.
				TreeNode connNode = new TreeNode(bc.ConnectionName) { Tag = new MainConnection { XDriver = bc } };
				TreeNode scanned = null;
				// Keeps the node the scan reports at its end; the assertions below read its child
				// nodes.
				Communication.ScanConnEndHandler end = (node, loggers, isNew, isChanged) => scanned = node;
				// AppMain.OnLoggerIconifyHandler: each logger the scan makes gets its icons.
				Communication.IconifyLoggerEventHandler iconify = (sender, e) =>
				{
					((BaseLogger)sender).SetIconIndices();
					((BaseLogger)sender).SetImageIndices();
				};
				Communication.CommsSingleton.ScanConnEnd += end;
				Communication.CommsSingleton.IconifyLoggerEvent += iconify;
				try
				{
					Communication.CommsSingleton.ScanConn(ref connNode, new ArrayList { loggerType });
					// Join returns false after 60 s, so a stuck scan fails the test instead of
					// hanging it.
					Assert.True(((MainConnection)connNode.Tag).XWorkThread.Join(60000));
				}
				finally
				{
					// The handlers are removed and the connection closed even when the scan fails,
					// because the Communication singleton outlives this test.
					Communication.CommsSingleton.ScanConnEnd -= end;
					Communication.CommsSingleton.IconifyLoggerEvent -= iconify;
					bc.CloseConnection();
				}
				Assert.True(scanned.Nodes.Count == 1, string.Join("\n", m_Messages));
				TreeNode logger = scanned.Nodes[0];
				Assert.Equal(found, logger.Text);
				Assert.True(!m_Messages.Any(m => m.Contains("Exception")), string.Join("\n", m_Messages));
				// ToUpper makes the family's case irrelevant: "jtn" expects "TRH1000 12345", any
				// other family "SRP 12345".
				Assert.Equal(family.ToUpper() == "JTN" ? "TRH1000 12345" : "SRP 12345", ((MainLogger)logger.Tag).XDriver.LoggerName);
			}
			finally
			{
				StopKeepingMessages();
				listener.Stop();
			}
		}

		[Fact]
		public void TheSrpStatusPanelShowsItsSummaryOnTheStatusLine()
		{
			KeepMessages();
			Form form = new Form();
			try
			{
				StartEthernet("SRPLogger");
				BaseLogger bl = TRDriver.TRDriverSingleton.DefaultLoggers.Cast<BaseLogger>().Single(l => l.PlugInInfo.TypeString == "SRPLogger");
				// Communication.DrawLoggerStatusGUI: the status panel on a canvas of the window.
				bl.SetNewLoggerDisplay(true);
				Panel canvas = new Panel();
				form.Controls.Add(canvas);
				form.Show();
				Assert.True(bl.ShowStatusGUI(canvas, bl.StatusGUICoordinate), string.Join("\n", m_Messages));
				C1FlexGrid grid = bl.LoggerDisplay.StatusControl.Controls.OfType<C1FlexGrid>().Single();
				// Row 1, collapsed, sums up the status beside its caption, and shows it.
				Assert.Equal("Empty Logger  ( 0.00% Full )", grid.GetDataDisplay(1, 2));
				Assert.NotEqual(DisplayEnum.None, grid.GetCellStyle(1, 2).Display);
			}
			finally
			{
				form.Dispose();
				StopKeepingMessages();
			}
		}

		[Fact]
		public void EachLoggerOfTheConnectionIsAddedToItsPreferredLoggersByItsWholeName()
		{
			KeepMessages();
			try
			{
				StartEthernet("SRPLogger", "SR_SRPLogger");
				// AppMain.PrepDriverDefaults, for each logger of the connection.
				Site.SiteSingleton.SetPreferredLoggerDefaults("SR_SRPLogger", "EthernetConnection");
				Site.SiteSingleton.SetPreferredLoggerDefaults("SRPLogger", "EthernetConnection");
				XmlDocument app = new XmlDocument();
				// The first string of the first entry is the connection's application info XML.
				app.LoadXml(((string[])Site.SiteSingleton.InfoDefaultAppAndDeviceList("EthernetConnection")[0])[0]);
				// Trimming each comma-separated entry lets whole-name matching work;
				// Assert.Contains compares elements, so "SRPLogger" inside "SR_SRPLogger" wouldn't
				// count.
				string[] preferred = app.SelectSingleNode("//PreferredLoggers").InnerText.Split(',').Select(n => n.Trim()).ToArray();
				Assert.Contains("SR_SRPLogger", preferred);
				Assert.Contains("SRPLogger", preferred);
			}
			finally
			{
				StopKeepingMessages();
			}
		}
	}
}
