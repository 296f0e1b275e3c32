// Stand-in for a TRH1000 logger of the JR/TRH/Nautilus family (a device): two channels
// (temperature and humidity) that log one byte each per sample into a 32 KB memory chip,
// answering the commands that the JR_TRH_NautilusLogger driver sends.
//   status F0 80 cs, block F0 81 chip addr cs, setup F0 82, realtime F0 84, name F0 86,
//   EEPROM write F0 88; cs = -(sum of the bytes after F0); answers sum to 0 mod 256.
using System;
using System.Collections.Generic;

namespace LoggerDevice
{
	public class JtnDevice : Device
	{
		private const int ChipSize = 32768;
		private const int ReservedOffset = 256;	// chip 0 below this holds the settings (product 5)
		private const int MinimumRate = 8;		// seconds per rate unit (product 5)

		private readonly byte[] m_Chip = new byte[ChipSize];
		private readonly int m_Serial;
		private byte m_Rate = 2;				// 16 s
		private byte m_Flags = 0x02;			// continuous logging
		private byte m_Mode = 0x07;				// uncompressed, keep last RAM reading, two channels
		private int m_Delay;					// rate units still to wait before logging starts
		private readonly byte[] m_Description = new byte[16];
		private int m_Samples;
		private DateTime m_LastSample;

		public JtnDevice(int serial)
		{
			m_Serial = serial;
			// Settings block in chip 0: per channel equation, 4 calibration bytes, 4-char text,
			// high and low alarm, 16-char description, 4 unused, channel type (34 bytes each).
			for (int ch = 0; ch < 2; ch++)
			{
				int p = ch * 34;
				for (int i = 1; i <= 4; i++)
				{
					m_Chip[p + i] = 128;	// calibration 0
				}
				Put(p + 13, ch == 0 ? "Temperature" : "Humidity", 16);
				m_Chip[p + 33] = (byte)(ch + 1);	// channel types 1 and 2
			}
			m_Chip[119] = 0;
			m_Chip[120] = 5;					// product id 5: TRH1000
			Put(0, "Store room", 16, m_Description);
			// Memory holds the last hour of readings.
			m_LastSample = DateTime.UtcNow.AddSeconds(-3600);
			Log();
		}

		private void Put(int at, string text, int length, byte[] to = null)
		{
			to = to ?? m_Chip;
			for (int i = 0; i < length; i++)
			{
				to[at + i] = (byte)(i < text.Length ? text[i] : 0);
			}
		}

		private int Channels
		{
			get { return (m_Mode & 0x04) != 0 ? 2 : 1; }
		}

		/// <summary>The raw value of a channel now: temperature and humidity drifting over the day.</summary>
		private byte Raw(int channel, DateTime time)
		{
			double phase = time.TimeOfDay.TotalHours / 24 * 2 * Math.PI;
			return (byte)(channel == 0 ? 120 + 30 * Math.Sin(phase) : 140 - 40 * Math.Sin(phase));
		}

		private bool Full
		{
			get { return (m_Samples + 1) * Channels > ChipSize - ReservedOffset; }
		}

		/// <summary>
		/// Logs the samples due since the last one: each sample writes its bytes downwards from the
		/// top of the chip, the higher address holding channel 1.
		/// </summary>
		private void Log()
		{
			int seconds = m_Rate * MinimumRate;
			DateTime now = DateTime.UtcNow;
			if (seconds == 0)
			{
				return;
			}
			while (m_LastSample.AddSeconds(seconds) <= now)
			{
				m_LastSample = m_LastSample.AddSeconds(seconds);
				if (m_Delay > 0)
				{
					m_Delay--;
					continue;
				}
				if ((m_Flags & 0x02) == 0 || Full)
				{
					continue;
				}
				for (int ch = Channels - 1; ch >= 0; ch--)
				{
					m_Chip[ChipSize - 1 - (m_Samples * Channels + (Channels - 1 - ch))] = Raw(ch, m_LastSample);
				}
				m_Samples++;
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
			switch (received[1])
			{
				case 0x80: length = 3; break;
				case 0x81: length = 6; break;
				case 0x82: length = 11; break;
				case 0x84: length = 4; break;
				case 0x86: length = 20; break;
				case 0x88:
					if (received.Count < 3)
					{
						return 0;
					}
					length = 7 + received[2];
					break;
				default: return -1;
			}
			return received.Count >= length ? length : 0;
		}

		/// <summary>Ends the answer with the byte that makes all its bytes sum to 0.</summary>
		private static byte[] Sealed(byte[] answer)
		{
			byte sum = 0;
			for (int i = 0; i < answer.Length - 1; i++)
			{
				sum += answer[i];
			}
			answer[answer.Length - 1] = (byte)-sum;
			return answer;
		}

		public override byte[] Answer(byte[] command)
		{
			byte sum = 0;
			for (int i = 1; i < command.Length; i++)
			{
				sum += command[i];
			}
			if (sum != 0)
			{
				return null;
			}
			Log();
			switch (command[1])
			{
				case 0x80:
					return Status();
				case 0x81:
				{
					byte[] answer = new byte[259];
					answer[0] = command[1];
					answer[1] = command[2];
					int address = (command[3] << 8) | command[4];
					if (command[2] == 0 && address < ChipSize)
					{
						Array.Copy(m_Chip, address, answer, 2, Math.Min(256, ChipSize - address));
					}
					return Sealed(answer);
				}
				case 0x82:
					// Setup: rate, flags, FF, 00, delay BE24, mode. It starts a new logging run.
					m_Rate = command[2];
					m_Flags = (byte)(command[3] & 0x07);
					m_Delay = (command[6] << 16) | (command[7] << 8) | command[8];
					m_Mode = (byte)((command[9] & 0x05) | 0x02);
					m_Samples = 0;
					m_LastSample = DateTime.UtcNow;
					return Sealed(new byte[2]);
				case 0x84:
				{
					byte[] answer = new byte[3];
					answer[0] = command[2];
					answer[1] = Raw(command[2], DateTime.UtcNow);
					return Sealed(answer);
				}
				case 0x86:
					Array.Copy(command, 3, m_Description, 0, 16);
					return Sealed(new byte[2]);
				case 0x88:
				{
					int address = (command[4] << 8) | command[5];
					if (command[3] == 0 && address + command[2] <= ReservedOffset)
					{
						Array.Copy(command, 6, m_Chip, address, command[2]);
					}
					return Sealed(new byte[2]);
				}
			}
			return null;
		}

		/// <summary>The 50-byte status: a lead byte, the 48 status fields and the checksum.</summary>
		private byte[] Status()
		{
			byte[] answer = new byte[50];
			byte[] s = new byte[48];
			s[0] = m_Rate;
			// Time left to the next sample.
			s[1] = (byte)Math.Max(0, (m_Rate * MinimumRate - (DateTime.UtcNow - m_LastSample).TotalSeconds) / MinimumRate);
			s[2] = (byte)(m_Flags | (m_Delay > 0 ? 0x08 : 0) | (Full ? 0x80 : 0));
			s[3] = Raw(0, DateTime.UtcNow);
			s[6] = (byte)(m_Samples >> 16);
			s[7] = (byte)(m_Samples >> 8);
			s[8] = (byte)m_Samples;
			s[9] = 0;								// one chip
			s[10] = 0;								// current chip
			int save = ChipSize - m_Samples * Channels;
			s[11] = (byte)(save >> 8);
			s[12] = (byte)save;
			s[13] = (byte)(m_Delay >> 16);
			s[14] = (byte)(m_Delay >> 8);
			s[15] = (byte)m_Delay;
			s[16] = 255;
			s[17] = 0;
			Array.Copy(m_Description, 0, s, 18, 16);
			s[34] = 0;								// nothing held in RAM
			s[43] = m_Mode;
			s[44] = (byte)(m_Serial >> 16);
			s[45] = (byte)(m_Serial >> 8);
			s[46] = (byte)m_Serial;
			s[47] = 1;								// version
			answer[0] = 0x80;
			Array.Copy(s, 0, answer, 1, 48);
			return Sealed(answer);
		}
	}
}
