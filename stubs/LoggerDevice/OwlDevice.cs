// Stand-in for an OWL data logger on its Lite-Link cable (the OWL driver, OwlLogger.cs): one
// channel, a 60-byte setup block, and the readings it takes at its interval, kept as memory.
// Commands (the cable echoes each): 'S' FF AC cs -> 105-byte status; 'X' FF + 61 setup bytes, each
// followed by FF FF (184 bytes) -> nothing but the echo; 'A' n (FF-n) -> block n of the memory,
// 258 bytes.
using System;
using System.Collections.Generic;

namespace LoggerDevice
{
	public class OwlDevice : Device
	{
		private const int StatusLength = 105;
		private const int SetupCommandLength = 184;
		private const int PageLength = 256;
		private const byte ModeRaw = 255;

		private readonly int serial;
		/// <summary>What the driver writes with 'X' (interval, delay, alarms, ..., title, file name); status bytes 9..68.</summary>
		private readonly byte[] setup = new byte[60];
		/// <summary>Readings since the last setup, oldest first (the oldest drop out once memory is full).</summary>
		private readonly List<byte> readings = new List<byte>();
		private long taken;
		private DateTime start;
		private DateTime stopped = DateTime.MaxValue;
		private int setups, shows;
		/// <summary>The memory as the last status showed it, newest first; the blocks are read from it.</summary>
		private byte[] snapshot = new byte[0];

		public OwlDevice(int serial)
		{
			this.serial = serial & 0xFFFF;
			SetWord(0, 15);        // interval: 15 × 4 s
			setup[4] = 200;        // high alarm, raw
			setup[5] = 50;         // low alarm, raw
			SetWord(8, 32000);     // memory size in readings
			setup[10] = setup[11] = setup[12] = 128; // calibration 0
			setup[15] = setup[16] = 1; // range mask and configuration: the 10K range
			Text(17, 35, "OWL stand-in");
			Text(52, 8, "OWLDATA");
			// Logging since 300 intervals ago.
			start = DateTime.UtcNow.AddSeconds(-300 * Period());
		}

		public override int CommandLength(List<byte> received)
		{
			switch (received[0])
			{
				case (byte)'S':
					return received.Count >= 4 ? 4 : 0;
				case (byte)'A':
					return received.Count >= 3 ? 3 : 0;
				case (byte)'X':
					return received.Count >= SetupCommandLength ? SetupCommandLength : 0;
				default:
					return -1;
			}
		}

		public override byte[] Answer(byte[] command)
		{
			Advance(DateTime.UtcNow);
			switch ((char)command[0])
			{
				case 'S':
					if ((byte)(command[1] + command[2] + command[3]) != 0xFF)
						return null;
					return Status();
				case 'A':
					if (command[1] + command[2] != 0xFF)
						return null;
					return Block(command[1]);
				case 'X':
					Setup(command);
					return null;
			}
			return null;
		}

		private double Period()
		{
			int interval = Word(0);
			return setup[7] == 255 ? interval * 0.1 : interval * 4.0;
		}

		/// <summary>Takes the readings due up to now: one per interval from the start, until memory is full.</summary>
		private void Advance(DateTime now)
		{
			double period = Period();
			if (period <= 0 || now < start || stopped != DateTime.MaxValue)
				return;
			long due = (long)((now - start).TotalSeconds / period) + 1;
			int size = Math.Max(1, Word(8));
			bool stopWhenFull = setup[6] == 1 || setup[7] == 255;
			for (; taken < due; taken++)
			{
				if (readings.Count >= size)
				{
					if (stopWhenFull)
					{
						stopped = start.AddSeconds(taken * period);
						return;
					}
					readings.RemoveAt(0);
				}
				readings.Add(Value(start.AddSeconds(taken * period)));
			}
		}

		/// <summary>The sensor: a slow swing over the hour, raw 0..248 (above 248 the memory marks a mode).</summary>
		private static byte Value(DateTime at)
		{
			double hour = at.TimeOfDay.TotalSeconds / 3600.0;
			return (byte)(124 + 100 * Math.Sin(hour * 2 * Math.PI));
		}

		private byte[] Status()
		{
			DateTime now = DateTime.UtcNow;
			byte[] s = new byte[StatusLength];
			s[0] = (byte)(serial >> 8);
			s[1] = (byte)serial;
			s[2] = 128;                 // sponge offset
			s[3] = 128;                 // sponge gain
			s[4] = 1;                   // hardware: Micro (701)
			s[5] = 32;                  // memory, K
			long dormant = stopped == DateTime.MaxValue ? 0 : (long)((now - stopped).TotalSeconds / 8);
			s[6] = (byte)(dormant >> 16);
			s[7] = (byte)(dormant >> 8);
			s[8] = (byte)dormant;
			Array.Copy(setup, 0, s, 9, setup.Length);
			// The delay counts down until the first reading.
			int delay = now < start ? (int)Math.Ceiling((start - now).TotalSeconds / 8) : 0;
			s[11] = (byte)(delay >> 8);
			s[12] = (byte)delay;
			// Ticks of 4 s to the next reading.
			int counter = 0;
			if (setup[7] != 255 && Period() > 0 && now >= start && stopped == DateTime.MaxValue)
				counter = (int)Math.Ceiling((start.AddSeconds(taken * Period()) - now).TotalSeconds / 4);
			s[69] = (byte)(counter >> 8);
			s[70] = (byte)counter;
			s[71] = (byte)(readings.Count >> 8);
			s[72] = (byte)readings.Count;
			// The FIFO holds the readings not yet written to a page: the memory is written 7 at a time.
			int fifo = (int)(taken % 7);
			if (fifo > readings.Count)
				fifo = readings.Count;
			for (int i = 0; i < fifo; i++)
			{
				long n = taken - 1 - i;
				s[73 + (int)(n % 7)] = readings[readings.Count - 1 - i];
			}
			s[80] = (byte)fifo;
			s[81] = (byte)(taken > 0 ? (taken - 1) % 7 : 0);
			s[82] = ModeRaw;
			s[83] = Value(now);
			Long(s, 84, (readings.Count - fifo + PageLength - 2) / (PageLength - 1));
			Long(s, 88, taken / 7);
			Long(s, 92, (long)(now - start).TotalSeconds / 3600);
			Long(s, 96, ++shows);
			Long(s, 100, setups);
			int sum = 0;
			for (int i = 0; i < StatusLength - 1; i++)
				sum += s[i];
			s[StatusLength - 1] = (byte)(0xFF - sum);
			// The blocks that follow read the memory as this status shows it, newest first, one
			// mode byte at the head of each page.
			int flash = readings.Count - fifo;
			List<byte> pages = new List<byte>();
			for (int i = flash - 1; i >= 0; i--)
			{
				if (pages.Count % PageLength == 0)
					pages.Add(ModeRaw);
				pages.Add(readings[i]);
			}
			snapshot = pages.ToArray();
			return s;
		}

		/// <summary>Block n (from 1): n−1, a page of the memory (erased bytes FF), checksum.</summary>
		private byte[] Block(int n)
		{
			byte[] a = new byte[2 + PageLength];
			a[0] = (byte)(n - 1);
			int from = (n - 1) * PageLength;
			int sum = a[0];
			for (int i = 0; i < PageLength; i++)
			{
				a[1 + i] = from + i < snapshot.Length ? snapshot[from + i] : (byte)0xFF;
				sum += a[1 + i];
			}
			a[a.Length - 1] = (byte)(0xFF - sum);
			return a;
		}

		/// <summary>'X' FF, then each of the 61 setup bytes followed by FF FF; the last, the checksum, without.</summary>
		private void Setup(byte[] command)
		{
			byte[] block = new byte[61];
			int sum = 0;
			for (int i = 0; i < block.Length; i++)
			{
				block[i] = command[2 + 3 * i];
				sum += block[i];
			}
			if (command[1] != 0xFF || (sum & 0xFF) != 0xFF)
				return;
			Array.Copy(block, setup, setup.Length);
			readings.Clear();
			taken = 0;
			stopped = DateTime.MaxValue;
			start = DateTime.UtcNow.AddSeconds(Word(2) * 8);
			setups++;
		}

		private int Word(int at)
		{
			return setup[at] << 8 | setup[at + 1];
		}

		private void SetWord(int at, int value)
		{
			setup[at] = (byte)(value >> 8);
			setup[at + 1] = (byte)value;
		}

		private void Text(int at, int length, string text)
		{
			for (int i = 0; i < length; i++)
				setup[at + i] = i < text.Length ? (byte)text[i] : (byte)' ';
		}

		private static void Long(byte[] s, int at, long value)
		{
			s[at] = (byte)(value >> 24);
			s[at + 1] = (byte)(value >> 16);
			s[at + 2] = (byte)(value >> 8);
			s[at + 3] = (byte)value;
		}
	}
}
