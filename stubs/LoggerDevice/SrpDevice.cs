// Stand-in for an SRP logger (a device), firmware version 2: three channels (temperature, humidity,
// voltage) that log 12-bit readings, two to three bytes, into memory from address 570, answering
// the commands that the SRPLogger driver sends.
//   status F0 53 AC, phone F0 51 AE, realtime F0 52 AD: one's complement of the letter;
//   setup F0 43 BC + 127, setup phone F0 50 AF + 78, wake-up F0 5A A5 + serial, block F0 47 B8 +
//   start and end (BE24): 16-bit sum of the bytes after F0. Answers end in the 16-bit sum of the
//   bytes before it.
using System;
using System.Collections.Generic;

namespace LoggerDevice
{
	public class SrpDevice : Device
	{
		private const int DataOffset = 570;
		private const double Tick = 4.0;		// seconds per interval unit (normal sampling)

		private readonly int m_Serial;
		private readonly byte[] m_Setup = new byte[127];	// status 0-126, as the last setup wrote them
		private readonly byte[] m_Phone = new byte[78];		// phone status 6-83, as the last phone setup wrote them
		private readonly byte[] m_Types = { 1, 2, 52, 0, 0, 0, 0, 0 };
		private readonly List<ushort> m_Readings = new List<ushort>();
		private DateTime m_LastSample;
		private int m_Delay;					// 8-second units before logging starts

		public SrpDevice(int serial)
		{
			m_Serial = serial;
			for (int ch = 0; ch < 8; ch++)
			{
				for (int i = 0; i < 4; i++)
				{
					m_Setup[8 + i * 8 + ch] = 128;	// calibration 0
				}
			}
			string[] names = { "Air temp", "Humidity", "Supply" };
			for (int ch = 0; ch < names.Length; ch++)
			{
				for (int i = 0; i < 10; i++)
				{
					m_Setup[40 + ch * 10 + i] = (byte)(i < names[ch].Length ? names[ch][i] : ' ');
				}
			}
			m_Setup[121] = 15;						// interval 15 ticks: 60 s
			m_Setup[122] = 0x07;					// channels 0-2 active
			m_Setup[123] = 10;						// 10 blocks of 500 readings
			m_Setup[124] = 0x0C;
			for (int ch = 0; ch < 8; ch++)
			{
				m_Phone[46 + ch * 2] = 0xFF;		// high alarms 4095
				m_Phone[47 + ch * 2] = 0xF0;
			}
			// Memory holds the last two hours of readings.
			m_LastSample = DateTime.UtcNow.AddHours(-2);
			Log();
		}

		private int Interval
		{
			get { return (m_Setup[120] << 8) | m_Setup[121]; }
		}

		private int Active
		{
			get
			{
				int n = 0;
				for (int ch = 0; ch < 8; ch++)
				{
					n += (m_Setup[122] >> ch) & 1;
				}
				return n;
			}
		}

		/// <summary>The 12-bit raw value of a channel at a time: readings drifting over the day.</summary>
		private ushort Raw(int channel, DateTime time)
		{
			double phase = time.TimeOfDay.TotalHours / 24 * 2 * Math.PI;
			return (ushort)(2048 + (channel + 1) * 300 * Math.Sin(phase + channel));
		}

		/// <summary>Logs a reading of each active channel for every interval passed since the last.</summary>
		private void Log()
		{
			double seconds = Interval * Tick;
			DateTime now = DateTime.UtcNow;
			if (seconds <= 0)
			{
				return;
			}
			while (m_LastSample.AddSeconds(seconds) <= now)
			{
				m_LastSample = m_LastSample.AddSeconds(seconds);
				if (m_Delay > 0)
				{
					m_Delay = Math.Max(0, m_Delay - (int)Math.Ceiling(seconds / 8));
					continue;
				}
				if (m_Readings.Count + Active > m_Setup[123] * 500)
				{
					continue;						// memory full: logging stops
				}
				for (int ch = 0; ch < 8; ch++)
				{
					if (((m_Setup[122] >> ch) & 1) != 0)
					{
						m_Readings.Add(Raw(ch, m_LastSample));
					}
				}
			}
		}

		/// <summary>Memory byte at an address: two readings in three bytes from DataOffset.</summary>
		private byte Memory(int address)
		{
			int pair = (address - DataOffset) / 3;
			int at = (address - DataOffset) % 3;
			ushort first = pair * 2 < m_Readings.Count ? m_Readings[pair * 2] : (ushort)0;
			ushort second = pair * 2 + 1 < m_Readings.Count ? m_Readings[pair * 2 + 1] : (ushort)0;
			switch (at)
			{
				case 0: return (byte)first;
				case 1: return (byte)(((first >> 8) & 0x0F) | ((second >> 8) << 4));
				default: return (byte)second;
			}
		}

		public override int CommandLength(List<byte> received)
		{
			if (received[0] != 0xF0)
			{
				return -1;
			}
			if (received.Count < 2)
			{
				return 0;
			}
			int length;
			switch ((char)received[1])
			{
				case 'S':
				case 'Q':
				case 'R': length = 3; break;
				case 'C': length = 132; break;
				case 'P': length = 83; break;
				case 'Z': length = 8; break;
				case 'G': length = 11; break;
				default: return -1;
			}
			return received.Count >= length ? length : 0;
		}

		/// <summary>Ends the answer with the 16-bit sum (big-endian) of the bytes before it.</summary>
		private static byte[] Sealed(byte[] answer)
		{
			ushort sum = 0;
			for (int i = 0; i < answer.Length - 2; i++)
			{
				sum += answer[i];
			}
			answer[answer.Length - 2] = (byte)(sum >> 8);
			answer[answer.Length - 1] = (byte)sum;
			return answer;
		}

		public override byte[] Answer(byte[] command)
		{
			if (command.Length == 3)
			{
				if (command[2] != (byte)~command[1])
				{
					return null;
				}
			}
			else
			{
				ushort sum = 0;
				for (int i = 1; i < command.Length - 2; i++)
				{
					sum += command[i];
				}
				if (command[command.Length - 2] != (byte)(sum >> 8) || command[command.Length - 1] != (byte)sum)
				{
					return null;
				}
			}
			Log();
			switch ((char)command[1])
			{
				case 'S':
					return Status();
				case 'Q':
				{
					byte[] answer = new byte[86];
					Array.Copy(m_Phone, 0, answer, 6, 78);
					return Sealed(answer);
				}
				case 'R':
				{
					byte[] answer = new byte[18];
					for (int ch = 0; ch < 8; ch++)
					{
						if (m_Types[ch] != 0)
						{
							ushort raw = Raw(ch, DateTime.UtcNow);
							answer[ch * 2] = (byte)(raw >> 4);
							answer[ch * 2 + 1] = (byte)(raw << 4);
						}
					}
					return Sealed(answer);
				}
				case 'C':
					// Setup: a new logging run with these settings.
					Array.Copy(command, 3, m_Setup, 0, 127);
					m_Readings.Clear();
					m_LastSample = DateTime.UtcNow;
					m_Delay = (m_Setup[125] << 8) | m_Setup[126];
					return Sealed(new byte[] { command[1], 0, 0, 0, 0 });
				case 'P':
					Array.Copy(command, 3, m_Phone, 0, 78);
					return Sealed(new byte[] { command[1], 0, 0, 0, 0 });
				case 'Z':
					if (((command[3] << 16) | (command[4] << 8) | command[5]) != m_Serial)
					{
						return null;
					}
					return Sealed(new byte[] { command[1], 0, 0, 0, 0 });
				case 'G':
				{
					int start = (command[3] << 16) | (command[4] << 8) | command[5];
					int end = (command[6] << 16) | (command[7] << 8) | command[8];
					if (start < DataOffset || end < start)
					{
						return null;
					}
					byte[] answer = new byte[end - start + 2];
					for (int i = 0; i < end - start; i++)
					{
						answer[i] = Memory(start + i);
					}
					return Sealed(answer);
				}
			}
			return null;
		}

		/// <summary>The 186-byte status: the setup, counters, data pointer, serial, channel types.</summary>
		private byte[] Status()
		{
			byte[] s = new byte[186];
			Array.Copy(m_Setup, s, 127);
			s[125] = (byte)(m_Delay >> 8);
			s[126] = (byte)m_Delay;
			// Ticks left to the next reading.
			int left = Math.Max(0, Interval - (int)((DateTime.UtcNow - m_LastSample).TotalSeconds / Tick));
			s[130] = (byte)(left >> 8);
			s[131] = (byte)left;
			int pointer = DataOffset + (m_Readings.Count * 3 + 1) / 2;
			s[132] = (byte)(pointer >> 16);
			s[133] = (byte)(pointer >> 8);
			s[134] = (byte)pointer;
			s[135] = (byte)(m_Serial >> 16);
			s[136] = (byte)(m_Serial >> 8);
			s[137] = (byte)m_Serial;
			Array.Copy(m_Types, 0, s, 138, 8);
			for (int ch = 0; ch < 8; ch++)
			{
				s[146 + ch * 2] = 0x80;				// zero factor 0
				s[162 + ch * 2] = 0x80;				// span factor 1
			}
			s[181] = 2;								// version 2.0
			return Sealed(s);
		}
	}
}
