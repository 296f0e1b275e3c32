using System;
using System.Linq;
using System.Windows.Forms;
using ACR.PRIVONO.Communications;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// The IC-102 and LIC-102 USB cables, reached through the D2XX library (stubs/ftd2xx), as the
	/// main program scans its connections (AppMain.ScanningAndWatchers ScanConnections, ScannedConnections).
	/// </summary>
	[Collection("TRPublic")]
	public class UsbCablesTests : MainWindowTest
	{
		[Fact]
		public void ScanConnectionsFindsTheIC102AndLIC102Cables()
		{
			SitesTests.StartSites("IC102Connection");
			// The window exists, as at start-up: the scan thread's icons are added on its thread,
			// after the scan has asked for them (AppMain.HandlersAndChildForms only posts them).
			IntPtr handle = m_Main.Handle;
			TreeNode scanned = null;
			Communication.ScanConnectionsEndHandler handler = (node, connections) => scanned = node;
			Communication.CommsSingleton.ScanConnectionsEnd += handler;
			// AppMain.GuiPrep gives each connection found its icons; here the scan alone asks for them.
			Communication.CommsSingleton.IconifyConnectionEvent += (sender, e) => { };
			try
			{
				TreeNode connections = new TreeNode("Connections");
				Communication.CommsSingleton.ScanConnections(ref connections);
				DateTime until = DateTime.Now.AddSeconds(30);
				while (Communication.CommsSingleton.ConnectionsThread.IsAlive && DateTime.Now < until) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
			}
			finally
			{
				Communication.CommsSingleton.ScanConnectionsEnd -= handler;
			}

			string[] names = scanned.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
			Assert.Contains("IC102 FT102A01", names);
			Assert.Contains("LIC102 FT102B01", names);
			Assert.True(m_Errors.Count == 0, string.Join("\n", m_Errors.Cast<string>()));
		}
	}
}
