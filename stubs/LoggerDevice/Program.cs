// Stand-in for a data logger behind an Ethernet connection (a device): a TCP server on 127.0.0.1
// that answers as one logger of the family named on its command line.
//   mono bin/LoggerDevice.exe FAMILY [PORT] [SERIAL] [noecho]
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace LoggerDevice
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: LoggerDevice FAMILY [PORT] [SERIAL] [noecho]");
				return 2;
			}
			int port = args.Length > 1 ? int.Parse(args[1]) : 4001;
			int serial = args.Length > 2 ? int.Parse(args[2]) : 12345;
			Device device = Create(args[0].ToLowerInvariant(), serial);
			if (device == null)
			{
				Console.Error.WriteLine("unknown family: " + args[0]);
				return 2;
			}
			device.Echo = Array.IndexOf(args, "noecho") < 0;
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("LoggerDevice " + args[0] + " serial " + serial + " on 127.0.0.1:" + port);
			while (true)
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					Serve(device, client.GetStream());
				}
			}
		}

		public static Device Create(string family, int serial)
		{
			switch (family)
			{
				case "owl": return new OwlDevice(serial);
				case "srx": return new SrxDevice(serial, new byte[] { 0x20, 0x00, 0x00 }, "SRX stand-in");
				case "ir": return new SrxDevice(serial, new byte[] { 0x20, 0x01, 0x00 }, "IRDL stand-in");
				case "jtn": return new JtnDevice(serial);
				case "srp": return new SrpDevice(serial);
				default: return null;
			}
		}

		/// <summary>Answers each whole command received until the client closes.</summary>
		public static void Serve(Device device, System.IO.Stream stream)
		{
			List<byte> received = new List<byte>();
			byte[] buffer = new byte[4096];
			int count;
			try
			{
				while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					for (int i = 0; i < count; i++)
					{
						received.Add(buffer[i]);
					}
					int length;
					while (received.Count > 0 && (length = device.CommandLength(received)) != 0)
					{
						if (length < 0)
						{
							received.RemoveAt(0);
							continue;
						}
						byte[] command = received.GetRange(0, length).ToArray();
						received.RemoveRange(0, length);
						byte[] answer = device.Answer(command);
						if (device.Echo)
						{
							stream.Write(command, 0, command.Length);
						}
						if (answer != null)
						{
							stream.Write(answer, 0, answer.Length);
						}
					}
				}
			}
			catch (System.IO.IOException)
			{
				// The client went away.
			}
		}
	}
}
