using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ACR.PRIVONO.Setup;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using Microsoft.Win32;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// The connection plug-ins as the main program loads them at start: setup registers each DLL
	/// in bin/, PlugInUtility reads the Drivers entries and TRDriver makes the connections from them
	/// (AppMain.PrepDriverBases and PrepDriverDefaults).
	/// </summary>
	[Collection("TRPublic")]
	public class ConnectionsTests : MainWindowTest
	{
		private static TRDriver LoadConnections()
		{
			Setup.WritePlugIns(Setup.ProgramFolder());
			Prefs.PlugIns.Clear();
			TRDriver.TRDriverSingleton = new TRDriver();
			Assert.True(new PlugInUtility().SetConnectionDriverList(true));
			TRDriver drivers = TRDriver.TRDriverSingleton;
			drivers.SetDefaultConnections();
			foreach (BaseConnection bc in drivers.DefaultConnections)
			{
				bc.SetIconIndices();
				bc.SetImageIndices();
			}
			return drivers;
		}

		[Fact]
		public void TheProgramLoadsEachConnectionPlugInFromItsRegistryEntry()
		{
			int small = Prefs.ImageListIcons.Images.Count;
			TRDriver drivers = LoadConnections();

			string[] types = { "EthernetConnection", "IC102Connection", "LIC102Connection", "SerialConnection" };
			Assert.Equal(types, drivers.DefaultConnections.Cast<BaseConnection>().Select(bc => bc.GetType().Name).OrderBy(n => n));
			Assert.Empty(m_Errors);
			// Each connection adds its three small icons for each of its two device kinds.
			Assert.Equal(small + 4 * 2 * 3, Prefs.ImageListIcons.Images.Count);

			foreach (BaseConnection bc in drivers.DefaultConnections)
			{
				Assert.Equal(bc.GetType().FullName, bc.PlugInInfo.Namespace + "." + bc.PlugInInfo.TypeString);
				Assert.Equal(PlugInKey.ConnectionDriver, bc.PlugInInfo.PlugInType);
				// A connection for a port found by a scan is made from the same plug-in.
				BaseConnection found = drivers.CreateBaseConnection(bc.PlugInInfo, bc.ConnectionIDInfo);
				Assert.IsType(bc.GetType(), found);
				Assert.Same(bc.ConnectionIDInfo, found.ConnectionIDInfo);
			}
			Assert.Empty(m_Errors);
		}

		[Fact]
		public void TheSerialConnectionKeepsItsModemStringsWhenTheSettingsAreShown()
		{
			BaseConnection bc = LoadConnections().DefaultConnections.Cast<BaseConnection>().Single(c => c.PlugInInfo.TypeString == "SerialConnection");
			XmlDocument info = new XmlDocument();
			// Showing the settings twice gives the stored init string both times.
			info.LoadXml(bc.GetDeviceInfo());
			Assert.Equal("&F1 V0 X0", info.SelectSingleNode("//InitString").InnerText);
			info.LoadXml(bc.GetDeviceInfo());
			Assert.Equal("&F1 V0 X0", info.SelectSingleNode("//InitString").InnerText);
			Assert.Empty(m_Errors);
		}

		[Fact]
		public void TheSerialConnectionOffersItsComPortsBesideAPortOfAnotherName()
		{
			BaseConnection bc = LoadConnections().DefaultConnections.Cast<BaseConnection>().Single(c => c.PlugInInfo.TypeString == "SerialConnection");
			const string tree = @"HARDWARE\DEVICEMAP\SERIALCOMM";
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(tree))
			{
				key.SetValue(@"\Device\VirtualSerial0", "CNCA0");
				key.SetValue(@"\Device\Serial0", "COM3");
			}
			try
			{
				Assert.Equal(new[] { "COM3" }, bc.GetAvailable().Cast<BaseConnectionIDInfo>().Select(id => id.ConnectionName));
			}
			finally
			{
				Registry.LocalMachine.DeleteSubKeyTree(tree);
			}
		}

		/// <summary>
		/// A plain device on TCP 127.0.0.1 that sends back each byte it is sent, until the link
		/// closes.
		/// </summary>
		private static void EchoDevice(TcpListener listener)
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				NetworkStream stream = client.GetStream();
				byte[] buffer = new byte[256];
				int count;
				while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					stream.Write(buffer, 0, count);
				}
			}
		}

		[Fact]
		public void TheEthernetConnectionTalksToTheDeviceAtTheAddressOfItsSetting()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Thread device = new Thread(() => EchoDevice(listener));
			device.IsBackground = true;
			device.Start();
			try
			{
				BaseConnection bc = LoadConnections().DefaultConnections.Cast<BaseConnection>().Single(c => c.PlugInInfo.TypeString == "EthernetConnection");
				XmlDocument info = new XmlDocument();
				info.LoadXml(bc.GetDeviceInfo());
				info.SelectSingleNode("//IPDomain").InnerText = ((IPEndPoint)listener.LocalEndpoint).Address.ToString();
				info.SelectSingleNode("//TCPPort").InnerText = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
				bc.SetDeviceInfo(info.OuterXml);

				char[] send = "ABC".ToCharArray();
				char[] reply = new char[3];
				int length = 3;
				Assert.True(bc.Contact(ref send, 3, ref reply, ref length));
				Assert.Equal("ABC", new string(reply));
				Assert.Equal(3, length);

				// A reply longer than expected fails, and the length received is reported.
				length = 2;
				Assert.False(bc.Contact(ref send, 3, ref reply, ref length));
				Assert.Equal(3, length);
				bc.CloseConnection();
				Assert.True(device.Join(5000));
				Assert.Empty(m_Errors);
			}
			finally
			{
				listener.Stop();
			}
		}
	}
}
