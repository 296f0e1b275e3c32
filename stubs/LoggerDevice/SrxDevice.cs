// Stand-in for an SR/SRX data logger (the SR_SRPLogger driver, SR-SRXLogger.Protocol.cs; the
// IR driver talks to the same logger, which then reports the IR product): 8 in-situ channel
// slots with 4 sensors installed, the setup the driver writes, and the readings it logs into its
// memory ring, 2 bytes a reading. Its product id ('9') is 20-0000, or 20-0100 for the IR logger: a
// scan lists the logger where tbl_srx pairs that id with the driver's logger type (2000, 2001).
// Frames: F0 letter ~letter len [serial LE24] args s16 (len = frame length − 1, s16 = 16-bit sum of
// bytes 1..n−3, high byte first). Answers: serial LE24, data, s16 of the answer before it.
// '9' id, 'N' description, 'S' status, 's' channel status, 'Q' phone, 'G' block of memory,
// 'R' realtime values; 'c' channel, 'P' phone, 'n' description, 'C' digital setup (restarts
// logging), 'X' stop, 'H' hibernate, 'W' network wait (no answer to '9' until 'w'); 'w' wake-up
// all (no answer).
using System;
using System.Collections.Generic;
using System.Text;

namespace LoggerDevice
{
	public class SrxDevice : Device
	{
		private const int Slots = 8;
		private const int BytesPerBlock = 4096;
		private const int PhysicalBlocks = 16;
		private const int ProductBlocks = 16;
		private const double PeriodSlow = 1.0 / 4096;
		private const double PeriodFast = 1.0 / 3686400;

		private class Channel
		{
			public ushort Flags;        // b0 active, b1 spot, b2 low alarm, b3 high alarm, b4 custom equation
			public ushort HighAlarm, LowAlarm;
			public ushort Type;
			public byte Equation;
			public float[] Calibration = new float[4];
			public string Description;
			public float FactoryZero, FactorySpan = 1;
			public ushort ResolutionMask = 0x0FFF;
			public uint LowAlarms, HighAlarms;
		}

		private readonly int serial;
		private readonly byte[] product;
		private readonly Channel[] channels = new Channel[Slots];
		private string description;
		private byte baud = 2;          // 9600
		private ushort delayAfterBackup, delayBeforeFirstCall, delayBetweenCalls, maxCalls, afterBackupCounter;
		private string phone = "";
		/// <summary>Told to wait by 'W' during a scan of the bus: answers no '9' until 'w'.</summary>
		private bool waiting;

		// Digital setup ('C').
		private uint interval;          // timer periods between saves
		private int readsBeforeSave = 1;
		private ushort flags;           // b0 stop when full, b1 fast, b2 alarm, b3 wrapped, b4 battery switch
		private ushort startDelay, startDelayFraction; // 10 s units, 1/4096 s
		private ushort batterySwitchCount = 2048;
		private byte rxIdle = 8;
		private DateTime setupTime;
		private ushort userBlocks = ProductBlocks - 1;

		// Logging.
		private byte state;             // 0 stopped, 1 delayed, 3 logging, 4 dormant (full), 5 hibernating
		private DateTime stoppedAt;
		private readonly byte[] memory = new byte[PhysicalBlocks * BytesPerBlock];
		private ushort logged;          // the channels logged since the setup (active then)
		private long scans, dropped;

		public SrxDevice(int serial, byte[] product, string description)
		{
			this.serial = serial & 0xFFFFFF;
			this.product = product;
			this.description = description;
			string[] names = { "Temperature", "Humidity", "Voltage 5 V", "Voltage 10 V" };
			ushort[] types = { 1, 2, 11, 10 };
			for (int i = 0; i < names.Length; i++)
			{
				channels[i] = new Channel();
				channels[i].Flags = 0x0001;
				channels[i].Type = types[i];
				channels[i].HighAlarm = 3500;
				channels[i].LowAlarm = 500;
				channels[i].Description = names[i];
			}
			// Logging every 60 s since 200 readings ago.
			interval = (uint)(60 / PeriodSlow);
			Restart(DateTime.UtcNow.AddSeconds(-200 * 60.0 - 30));
		}

		public override int CommandLength(List<byte> received)
		{
			if (received[0] != 0xF0)
				return -1;
			if (received.Count < 4)
				return 0;
			if ((byte)(received[1] + received[2]) != 0xFF || received[3] < 5)
				return -1;
			return received.Count > received[3] ? received[3] + 1 : 0;
		}

		public override byte[] Answer(byte[] c)
		{
			int n = c.Length;
			ushort sum = 0;
			for (int i = 1; i < n - 2; i++)
				sum += c[i];
			if (sum != (c[n - 2] << 8 | c[n - 1]))
				return null;
			char letter = (char)c[1];
			if (letter == '9')
				return waiting ? null : Frame(product);
			if (letter == 'w')
			{
				waiting = false;
				return null;
			}
			if (n < 9 || (c[4] | c[5] << 8 | c[6] << 16) != serial)
				return null; // another logger on the bus
			DateTime now = DateTime.UtcNow;
			Advance(now);
			switch (letter)
			{
				case 'N':
					byte[] text = new byte[102];
					Encoding.ASCII.GetBytes(description, 0, Math.Min(description.Length, 100), text, 0);
					return Frame(text);
				case 'S':
					return Frame(Status(now));
				case 's':
					return c[7] < Slots && channels[c[7]] != null ? Frame(ChannelStatus(c[7])) : null;
				case 'Q':
					return Frame(Phone());
				case 'G':
					return Frame(Block(c[7] | c[8] << 8 | c[9] << 16, c[10] | c[11] << 8 | c[12] << 16));
				case 'R':
					return Frame(Realtime(now));
				case 'c':
					if (c[7] >= Slots || channels[c[7]] == null)
						return null;
					SetupChannel(channels[c[7]], c);
					return Frame(new byte[0]);
				case 'P':
					baud = c[7];
					delayAfterBackup = Word(c, 8);
					delayBeforeFirstCall = Word(c, 10);
					delayBetweenCalls = Word(c, 12);
					maxCalls = Word(c, 14);
					phone = Text(c, 16, 80);
					return Frame(new byte[0]);
				case 'n':
					description = Text(c, 7, 100);
					return Frame(new byte[0]);
				case 'C':
					interval = (uint)(c[7] | c[8] << 8 | c[9] << 16 | c[10] << 24);
					readsBeforeSave = c[11] + 1;
					flags = (ushort)(Word(c, 12) & ~0x0008);
					startDelay = Word(c, 14);
					startDelayFraction = Word(c, 16);
					batterySwitchCount = Word(c, 18);
					rxIdle = c[20];
					userBlocks = Word(c, 29);
					Restart(DateTime.FromOADate(BitConverter.ToDouble(c, 21)));
					return Frame(new byte[0]);
				case 'X':
					Stop(0, now);
					return Frame(new byte[0]);
				case 'H':
					Stop(5, now);
					return Frame(new byte[0]);
				case 'W':
					waiting = true;
					return Frame(new byte[0]);
			}
			return null;
		}

		/// <summary>The answer: serial LE24, data, then the 16-bit sum of all before it, high byte first.</summary>
		private byte[] Frame(byte[] data)
		{
			byte[] a = new byte[3 + data.Length + 2];
			a[0] = (byte)serial;
			a[1] = (byte)(serial >> 8);
			a[2] = (byte)(serial >> 16);
			Array.Copy(data, 0, a, 3, data.Length);
			ushort sum = 0;
			for (int i = 0; i < a.Length - 2; i++)
				sum += a[i];
			a[a.Length - 2] = (byte)(sum >> 8);
			a[a.Length - 1] = (byte)sum;
			return a;
		}

		private double SampleSeconds()
		{
			return interval * (double)readsBeforeSave * ((flags & 0x0002) != 0 ? PeriodFast : PeriodSlow);
		}

		private DateTime FirstScan()
		{
			return setupTime.AddSeconds(startDelay * 10.0 + startDelayFraction * PeriodSlow + SampleSeconds());
		}

		private int Active()
		{
			int count = 0;
			for (int i = 0; i < Slots; i++)
				if ((logged >> i & 1) != 0)
					count++;
			return count;
		}

		private int ScanBytes()
		{
			return 2 * Active();
		}

		/// <summary>The bytes of the ring the readings may fill, whole scans only.</summary>
		private long Capacity()
		{
			long bytes = (long)userBlocks * BytesPerBlock;
			return ScanBytes() == 0 ? 0 : bytes - bytes % ScanBytes();
		}

		/// <summary>A new setup: memory from the start of the ring, logging after the start delay.</summary>
		private void Restart(DateTime at)
		{
			setupTime = at;
			scans = 0;
			dropped = 0;
			logged = 0;
			for (int i = 0; i < Slots; i++)
				if (channels[i] != null && (channels[i].Flags & 0x0001) != 0)
					logged |= (ushort)(1 << i);
			state = (byte)(startDelay > 0 || startDelayFraction > 0 ? 1 : 3);
		}

		private void Stop(byte newState, DateTime now)
		{
			if (state == 1 || state == 3)
				stoppedAt = now;
			state = newState;
		}

		/// <summary>Logs the scans due up to now into the memory ring.</summary>
		private void Advance(DateTime now)
		{
			if (state != 1 && state != 3)
				return;
			double rate = SampleSeconds();
			DateTime first = FirstScan();
			if (now < first || rate <= 0 || ScanBytes() == 0)
			{
				if (now >= first && state == 1)
					state = 3;
				return;
			}
			state = 3;
			long due = (long)((now - first).TotalSeconds / rate) + 1;
			long capacity = Capacity();
			for (; scans < due; scans++)
			{
				if ((scans + 1) * ScanBytes() - dropped > capacity)
				{
					if ((flags & 0x0001) != 0)
					{
						stoppedAt = first.AddSeconds(scans * rate);
						state = 4;
						return;
					}
					dropped += ScanBytes();
					flags |= 0x0008;
				}
				DateTime at = first.AddSeconds(scans * rate);
				long address = scans * ScanBytes();
				for (int i = 0; i < Slots; i++)
				{
					if ((logged >> i & 1) == 0)
						continue;
					ushort value = Value(i, at);
					memory[address++ % memory.Length] = (byte)(value >> 8);
					memory[address++ % memory.Length] = (byte)value;
				}
			}
		}

		/// <summary>The sensor of a channel: a slow swing over the hour, 12 bits.</summary>
		private ushort Value(int channel, DateTime at)
		{
			double hour = at.TimeOfDay.TotalSeconds / 3600.0 + channel / 8.0;
			return (ushort)(2048 + 1500 * Math.Sin(hour * 2 * Math.PI));
		}

		private byte[] Status(DateTime now)
		{
			byte[] s = new byte[103 - 5];
			// The answer data start after the serial: offset o of the status is s[o − 3].
			Action<int, long, int> put = (at, value, size) =>
			{
				for (int i = 0; i < size; i++)
					s[at - 3 + i] = (byte)(value >> 8 * i);
			};
			put(3, state, 1);
			put(4, 0, 1);
			put(5, interval, 4);
			put(17, readsBeforeSave - 1, 1);
			put(18, readsBeforeSave - 1, 1);
			put(19, flags, 2);
			ushort installed = 0;
			for (int i = 0; i < Slots; i++)
				if (channels[i] != null)
					installed |= (ushort)(1 << i);
			put(26, installed, 2);
			put(28, logged, 2);
			ushort alarming = 0;
			if (state == 1)
			{
				// Before the first reading: whole 10 s units left − 1, the rest in the timer.
				double left = (FirstScan().AddSeconds(-SampleSeconds()) - now).TotalSeconds;
				int units = Math.Max(0, (int)Math.Ceiling(left / 10) - 1);
				put(21, units, 2);
				put(72, 65536 - (int)((left - units * 10) * 4096), 2);
			}
			else
			{
				put(21, startDelay, 2);
				double next = SampleSeconds() > 0 ? SampleSeconds() - ((now - FirstScan()).TotalSeconds % SampleSeconds()) : 0;
				put(72, 65536 - (int)(Math.Min(next, 15) * 4096), 2);
			}
			put(23, startDelayFraction, 2);
			put(25, rxIdle, 1);
			for (int i = 0; i < Slots; i++)
				if (channels[i] != null && (channels[i].HighAlarms > 0 || channels[i].LowAlarms > 0))
					alarming |= (ushort)(1 << i);
			put(30, alarming, 2);
			if (state == 4)
				put(34, (long)((now - stoppedAt).TotalSeconds / 16), 3);
			long end = scans * ScanBytes();
			put(38, dropped % memory.Length, 4);
			put(42, end % memory.Length, 4);
			put(46, 1000, 2);           // battery, 0.1 %
			put(48, end / BytesPerBlock, 4);
			put(56, dropped / memory.Length, 4);
			put(60, dropped / memory.Length, 2);
			put(62, 0, 4);              // start marker: the ring starts at 0 at each setup
			put(66, batterySwitchCount, 2);
			put(68, startDelay, 4);
			put(74, ProductBlocks, 2);
			put(76, userBlocks, 2);
			put(78, PhysicalBlocks, 2);
			Encoding.ASCII.GetBytes("1.00.0", 0, 6, s, 80 - 3);
			put(91, BitConverter.DoubleToInt64Bits(setupTime.ToOADate()), 8);
			put(99, 0x03, 1);           // alarm dial-out, fast sampling
			put(100, 0x04, 1);          // battery switch
			return s;
		}

		private byte[] ChannelStatus(int number)
		{
			Channel ch = channels[number];
			byte[] s = new byte[134 - 5];
			Action<int, long, int> put = (at, value, size) =>
			{
				for (int i = 0; i < size; i++)
					s[at - 3 + i] = (byte)(value >> 8 * i);
			};
			put(3, number, 1);
			put(4, ch.Flags, 2);
			put(6, ch.HighAlarm, 2);
			put(8, ch.LowAlarm, 2);
			put(10, ch.Type, 2);
			put(12, 1, 1);
			put(13, ch.LowAlarms, 4);
			put(17, ch.HighAlarms, 4);
			put(21, ch.Equation, 1);
			for (int i = 0; i < 4; i++)
				put(22 + 4 * i, BitConverter.ToInt32(BitConverter.GetBytes(ch.Calibration[i]), 0), 4);
			Encoding.ASCII.GetBytes(ch.Description, 0, Math.Min(ch.Description.Length, 62), s, 38 - 3);
			put(101, BitConverter.ToInt32(BitConverter.GetBytes(ch.FactoryZero), 0), 4);
			put(105, BitConverter.ToInt32(BitConverter.GetBytes(ch.FactorySpan), 0), 4);
			put(109, ch.ResolutionMask, 2);
			put(113, ch.Equation, 1);
			// Custom equation length (130-131, big-endian): none.
			return s;
		}

		private void SetupChannel(Channel ch, byte[] c)
		{
			ch.Flags = Word(c, 8);
			ch.HighAlarm = Word(c, 10);
			ch.LowAlarm = Word(c, 12);
			ch.Equation = c[14];
			for (int i = 0; i < 4; i++)
				ch.Calibration[i] = BitConverter.ToSingle(c, 15 + 4 * i);
			ch.Description = Text(c, 31, 62).TrimEnd(' ');
			ch.LowAlarms = ch.HighAlarms = 0;
		}

		private byte[] Phone()
		{
			byte[] s = new byte[96 - 5];
			s[0] = baud;
			ushort[] words = { delayAfterBackup, delayBeforeFirstCall, delayBetweenCalls, maxCalls, afterBackupCounter };
			for (int i = 0; i < words.Length; i++)
			{
				s[1 + 2 * i] = (byte)words[i];
				s[2 + 2 * i] = (byte)(words[i] >> 8);
			}
			Encoding.ASCII.GetBytes(phone, 0, Math.Min(phone.Length, 80), s, 14 - 3);
			return s;
		}

		/// <summary>The memory from start to end (wrapping at the end of the ring).</summary>
		private byte[] Block(int start, int end)
		{
			int length = end >= start ? end - start : memory.Length - start + end;
			byte[] data = new byte[length];
			for (int i = 0; i < length; i++)
				data[i] = memory[(start + i) % memory.Length];
			return data;
		}

		/// <summary>The present value of each of the 8 channels, big-endian (0 where none is installed).</summary>
		private byte[] Realtime(DateTime now)
		{
			byte[] data = new byte[2 * Slots];
			for (int i = 0; i < Slots; i++)
			{
				ushort value = channels[i] != null ? Value(i, now) : (ushort)0;
				data[2 * i] = (byte)(value >> 8);
				data[2 * i + 1] = (byte)value;
			}
			return data;
		}

		private static ushort Word(byte[] c, int at)
		{
			return (ushort)(c[at] | c[at + 1] << 8);
		}

		/// <summary>Text of a frame, up to its first NUL or CR.</summary>
		private static string Text(byte[] c, int at, int length)
		{
			StringBuilder text = new StringBuilder();
			for (int i = at; i < at + length && c[i] != 0 && c[i] != 0x0D; i++)
				text.Append((char)c[i]);
			return text.ToString();
		}
	}
}
