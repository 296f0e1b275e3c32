using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Reflection;
using System.Collections.Generic;

using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;

using C1.Win.C1FlexGrid;

namespace ACR.SRPLogger
{
	//SRP Protocol Parser

	#region Class CSRPProtocol
	internal class CSRPProtocol
	{
		#region Methods

		/*
			*\brief:       Add check sum to the command buffer
			*\properties:  [inOut]buffer  command buffer
			*              [in]    length  command length WITHOUT BBB checksum
			*\return:      void
		*/
		public void AddCheckSum(ref char[] buffer, int length)
		{
			// The sum is kept in a byte, so it wraps modulo 256 as it goes; index 0, the 0xF0 lead
			// byte, is left out of the sum.
			byte chkSum = 0;
			for (int jj = 1; jj < length; jj++)
			{
				chkSum += (byte)buffer[jj];
			}
			// The checksum is the one's complement of the wrapped sum. Example: 'S' (0x53) gives
			// ~0x53 = 0xAC. A complement of zero is still written as a zero character.
			chkSum = (byte)(~chkSum);
			if (chkSum == 0) 
			{
				// buffer must hold at least length + 1 characters, because the checksum goes right
				// after the command bytes.
				buffer[length] = (char)0;
			} 
			else 
			{
				buffer[length] = (char)chkSum;
			}
		}

		/*
				*\brief:       Check sum for 'B' that defense in USB64 manual
				*\properties:  [inOut]buffer  command buffer
				*              [in]    length  buffers length
				*\return:      bool            true if the checksum matches
		*/
		public bool CheckCheckSum(ref char[] buffer, long length)
		{
			long i;
			ushort chkSum = 0;
			ushort realChkSum;

			// Unlike the command checksums, the sum starts at index 0 and adds the whole reply
			// except the last two characters, wrapping modulo 65536 in a ushort.
			for (i = 0; i < length-2; i++)
			{
				chkSum += (char)buffer[i];
			}
			// The last two characters hold the expected sum, high byte first. Example: 0x01 then
			// 0x2C gives 0x012C = 300. A length below 2 makes these indexes invalid.
			realChkSum = (char)buffer[i];
			realChkSum *= 256;
			realChkSum += (char)buffer[i+1];

			if (chkSum == realChkSum)
				return true;

			return false;
		}

		/*
			*\brief:       Creates the GET_STATUS command (Page 3 in SRP command protocol)
			*              and pushes it back to the buffer
			*\properties:  [inOut]buffer     command buffer
			*              [in]    cmdLength  length of the command that sent to logger
			*\return:      int                length of the command that back from logger
		*/
		public int GetStatusCmd(ref char[] buffer, ref int cmdLength)
		{
			// The lead byte and letter take two characters, and one checksum character follows, so
			// the frame is 3 characters long.
			buffer[0] = (char)0xf0;
			buffer[1] = 'S';
			AddCheckSum(ref buffer, 2); // after this function, cmd = f0 53 bbb

			//} Setting Data Length
			cmdLength = 0x03;

			// This is the reply length the caller should expect for this command.
			return 186;
		}

		/*
			*\brief:       Creates the SETUP command (Page 8 in SRP command protocol)
			*              and pushes it back to the buffer
			*\properties:  [inOut]buffer     command buffer
			*              [in]    cmdLength  length of the command that sent to logger
			*\return:      int                length of the command that back from logger
		*/
		public int GetSetupCmd(ref char[] buffer, ref int cmdLength)
		{
			// The frame is 0xF0, 'C', 0xBC, 127 payload characters, then a two-character sum: 132
			// in all.
			char[] cmd = new char[132];
			char chkSum = (char)0x00;
			int jj;

			//} Create SETUP command
			cmd[0x00] = (char)0xf0;
			cmd[0x01] = 'C';
			cmd[0x02] = (char)0xbc;

			// The first 127 characters of buffer are the setup payload; buffer must hold at least
			// 132 characters because the whole frame is copied back into it.
			Array.Copy(buffer, 0x00, cmd, 0x03, 127);

			// The sum covers indexes 1 to 129 and leaves out the lead byte. It wraps modulo 65536
			// because a char is 16 bits, and it is stored big-endian at 0x82 and 0x83.
			for (jj = 1; jj < 130; jj++)
			{
				chkSum += cmd[jj];
			}
			cmd[0x82] = (char)(byte)(chkSum >> 8);
			cmd[0x83] = (char)(byte)chkSum;

			Array.Copy(cmd, 0x00, buffer, 0x00, 132);

			//}Setting Data Length of SETUP:
			cmdLength = 132;

			// The logger acknowledges with a 5-character reply.
			return 0x05;
		}

		/*
			*\brief:       Creates the GET_REALTIME command (Page 11 in SRP command protocol)
			*              and pushes it back to the buffer
			*\properties:  [inOut]buffer     command buffer
			*              [in]    cmdLength  length of the command that sent to logger
			*\return:      int                length of the command that back from logger
		*/
		public int GetRealtimeCmd(ref char[] buffer, ref int cmdLength)
		{
			buffer[0] = (char)0xf0;
			buffer[1] = 'R';
			AddCheckSum(ref buffer, 2); // after this function, cmd = f0 52 bbb

			//} Setting Data Length
			cmdLength = 0x03;

			return 18;
		}

		/*
			*\brief:       Creates the GET_PHONE command (Page 12 in SRP command protocol)
			*              and pushes it back to the buffer
			*\properties:  [inOut]buffer     command buffer
			*              [in]    cmdLength  length of the command that sent to logger
			*\return:      int                length of the command that back from logger
		*/
		public int GetPhoneCmd(ref char[] buffer, ref int cmdLength)
		{
			buffer[0] = (char)0xf0;
			buffer[1] = 'Q';
			AddCheckSum(ref buffer, 2); // after this function, cmd = f0 51 bbb

			//} Setting Data Length
			cmdLength = 0x03;

			return 86;
		}

		/*
			*\brief:       Creates the WAKE UP command
			*              and pushes it back to the buffer
			*\properties:  [inOut]buffer     command buffer
			*              [in]    cmdLength  length of the command that sent to logger
			*\return:      int                length of the command that back from logger
		*/
		public int GetWakeupCmd(ref char[] buffer, ref int cmdLength)
		{
			//} WAKE_UP has just one response => returns 5

			const ushort CMD_LEN = 132;
			// Only the first 8 of the 132 characters are used: header, 3 payload characters, and a
			// 2-character sum.
			char[] cmd = new char[CMD_LEN];
			char chkSum = (char)0x00;
			int jj;

			//} Create WAKE_UP command
			cmd[0x00] = (char)0xf0;
			cmd[0x01] = 'Z';
			cmd[0x02] = (char)0xA5;

			// buffer supplies the 3 wake-up payload characters and must hold at least 8 characters
			// for the copy back.
			Array.Copy(buffer, 0x00, cmd, 0x03, 3);

			// The sum covers indexes 1 to 5: the letter, the control byte and the payload.
			for (jj = 1; jj < 6; jj++)
			{
				chkSum += cmd[jj];
			}
			cmd[6] = (char)(byte)(chkSum >> 8);
			cmd[7] = (char)(byte)chkSum;

			Array.Copy(cmd, 0x00, buffer, 0x00, 8);

			//}Setting Data Length of WAKE_UP:
			cmdLength = 8;

			return 0x05;
		}

		/*
			*\brief:       Create a SETUP PHONE command (SRP command protocol)
			*              and pushes it back to the buffer
			*\properties:  [inOut]buffer     command buffer
			*              [in]    cmdLength  length of the command that sent to logger
			*\return:      int                length of the command that back from logger
		*/
		public int GetSetupPhoneCmd(ref char[] buffer, ref int cmdLength)
		{
			// The frame is header, 78 payload characters, and a 2-character sum at indexes 81 and
			// 82, so 83 characters are sent.
			char[] cmd = new char[132];
			char chkSum = (char)0x00;
			int jj;

			//} Create SETUP PHONE command
			cmd[0x00] = (char)0xf0;
			cmd[0x01] = 'P';
			cmd[0x02] = (char)0xaf;	// CNTR_SETUP_PHONE

			Array.Copy(buffer, 0x00, cmd, 0x03, 78);

			// The sum covers indexes 1 to 80 and leaves out the lead byte.
			for (jj = 1; jj < 81; jj++)
			{
				chkSum += cmd[jj];
			}
			cmd[81] = (char)(byte)(chkSum >> 8);
			cmd[82] = (char)(byte)chkSum;

			Array.Copy(cmd, 0x00, buffer, 0x00, 83);

			//}Setting Data Length of SETUP PHONE:
			cmdLength = 83;

			return 0x05;
		}

		/*
			*\brief:       Create a GET_DATA_BLOCK command (SRP command protocol)
			*              and pushes it back to the buffer
			*\properties:  [inOut]buffer      command buffer
			*              [in]    BackLength return length without command characters
			*              [in]    cmdLength  length of the command that sent to logger
			*\return:      uint               length of the command that back from logger
		*/
		public uint GetBlockDataCmd(ref char[] buffer, uint BackLength, ref uint cmdLength)
		{
			// The array is fixed at 132 characters, so cmdLength must not exceed 127 or the writes
			// at cmdLength + 4 go out of range.
			char[] cmd = new char[132];
			char chkSum = (char)0x00;

			//} Create GET_DATA_BLOCK command
			cmd[0] = (char)0xf0;
			cmd[1] = 'G';
			// This writes the one-byte header checksum at index 2, and that value is then included
			// in the two-character sum.
			AddCheckSum(ref cmd, 2);

			// On entry cmdLength is the payload length; on return it is the full frame length.
			Array.Copy(buffer, 0x00, cmd, 0x03, cmdLength);

			for (int i = 1; i < cmdLength + 3; i++)
			{
				chkSum += cmd[i];
			}
			cmd[cmdLength + 3] = (char)(chkSum >> 8);
			cmd[cmdLength + 4] = (char)(byte)chkSum;

			Array.Copy(cmd, 0x00, buffer, 0x00, cmdLength + 5);

			//}Setting Data Length of GET_DATA_BLOCK:
			cmdLength = cmdLength + 5;
			// The 2 extra characters allow for the reply's trailing checksum.
			BackLength = BackLength + 2;

			return BackLength;
		}
		#endregion
	}
	#endregion

	#region Class CSRPLoggerAlarm
	internal class CSRPLoggerAlarm : BaseLoggerAlarm
	{
		#region Private constants, Readonly statics and Statics
		// None
		#endregion

		#region Private data Members
		protected SRPBaudRate m_BaudRateSRP;
		#endregion

		#region Constructors/Destructors
		public CSRPLoggerAlarm()
		{
			// Inverted engineering/raw alarm limits start switched off for this logger.
			m_IsEngRawInversedSet = false;
		}

		public CSRPLoggerAlarm(SRPLogger argSRPLogger)
			: this()
		{
			this.m_BLogger = argSRPLogger;
		}
		#endregion

		#region Properties
		public override UInt32 DelayAfterBackup
		{
			get
			{
				return m_DelayAfterBackup;
			}
			set
			{
				m_DelayAfterBackup = value;
				// Values above 524288 are set to 524280, and every value is rounded down to a
				// multiple of 8. Example: 1000 stays 1000, and 1005 becomes 1000.
				if (m_DelayAfterBackup > 524288)
				{
					m_DelayAfterBackup = 524280;
				}
				m_DelayAfterBackup = (m_DelayAfterBackup / 8) * 8;
			}
		} // end DelayAfterBackup - (property)


		public override UInt32 DelayBeforeFirstCalls
		{
			get
			{
				return m_DelayBeforeFirstCalls;
			}
			set
			{
				m_DelayBeforeFirstCalls = value;
				if (m_DelayBeforeFirstCalls > 524288)
				{
					m_DelayBeforeFirstCalls = 524280;
				}
				m_DelayBeforeFirstCalls = (m_DelayBeforeFirstCalls / 8) * 8;
			}
		} // end DelayBeforeFirstCalls - (property)


		public override UInt32 DelayBetweenCalls
		{
			get
			{
				return m_DelayBetweenCalls;
			}
			set
			{
				m_DelayBetweenCalls = value;
				// The delay between calls is capped at 2040 and rounded down to a multiple of 8.
				// Example: 2047 becomes 2040, and 13 becomes 8.
				if (m_DelayBetweenCalls > 2040)
				{
					m_DelayBetweenCalls = 2040;
				}
				m_DelayBetweenCalls = (m_DelayBetweenCalls / 8) * 8;
			}
		} // end DelayBetweenCalls - (property)


		public override String PhoneNumber
		{
			get
			{
				// Logger REALLY wants to have something in it !!
				if (m_PhoneNumber == "")
				{ return " "; }
				return m_PhoneNumber;
			}
			set
			{
				m_PhoneNumber = value;
				if (m_PhoneNumber.Length > 40)
				{
					// Remove(39, Length - 40) keeps the first 39 characters plus the last one, so
					// 40 characters remain.
					m_PhoneNumber = m_PhoneNumber.Remove(39, m_PhoneNumber.Length - 40);
				}
			}
		}

		public virtual SRPBaudRate BaudRateSRP
		{
			get
			{
				return m_BaudRateSRP;
			}
			set
			{
				m_BaudRateSRP = value;
			}
		}
		#endregion Properties

		#region SRP Xilog-only Properties
		/// <summary>
		/// These setters store the value as given, without the clamping and rounding above, so
		/// values parsed from the logger are kept exactly.
		/// </summary>
		public virtual UInt32 DelayAfterBackupParsePhone
		{
			get
			{
				return m_DelayAfterBackup;
			}
			set
			{
				m_DelayAfterBackup = value;
			}
		} // end DelayAfterBackupParsePhone - (property)

		public virtual UInt32 DelayBeforeFirstCallsParsePhone
		{
			get
			{
				return m_DelayBeforeFirstCalls;
			}
			set
			{
				m_DelayBeforeFirstCalls = value;
			}
		} // end DelayBeforeFirstCallsParsePhone - (property)

		public virtual UInt32 DelayBetweenCallsParsePhone
		{
			get
			{
				return m_DelayBetweenCalls;
			}
			set
			{
				m_DelayBetweenCalls = value;
			}
		} // end DelayBetweenCallsParsePhone - (property)
		#endregion  SRP Properties

		#region Methods
		public override ListDictionary GetAvailableBaudRates()
		{
			ListDictionary lDBaudRates = new ListDictionary();
			SRPBaudRate   baudRate;
			const string baudIndicator = "Baud";
			const int baudIndicatorLength = 4;
			try
			{
				foreach (string baudName in Enum.GetNames(typeof(SRPBaudRate)))
				{
					baudRate = (SRPBaudRate)(Enum.Parse(typeof(SRPBaudRate), baudName));
					if (baudRate != SRPBaudRate.NA)
					{
						// The key is the enum value and the text is the part after the last "Baud"
						// in its name. NA is left out of the list.
						lDBaudRates.Add(baudRate, baudName.Substring(baudName.LastIndexOf(baudIndicator) + baudIndicatorLength));
					}
				}
				return lDBaudRates;
			}
			catch (Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.PopupOnlyIfErrorLogging, true, false);
				return lDBaudRates;
			}
		}

		public override int GetBaudRate()
		{
			// NA, or a name that will not parse, gives 0.
			int baudRate = 0;
			string tempString;
			const string baudIndicator = "Baud";
			const int baudIndicatorLength = 4;
			try
			{
				if (BaudRateSRP != SRPBaudRate.NA)
				{
					tempString = Enum.GetName(typeof(SRPBaudRate), BaudRateSRP);
					baudRate = Int32.Parse(tempString.Substring(tempString.LastIndexOf(baudIndicator) + baudIndicatorLength));
				}
				return (int)baudRate;
			}
			catch (Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.PopupOnlyIfErrorLogging, true, false);
				return (int)baudRate;
			}
		}

		public override int SetBaudRate(int argBaudRate)
		{
			string teststr;
			const string baudIndicator = "Baud";
			string stringRawBaudRate;
			try
			{
				if (argBaudRate > 0)
				{
					stringRawBaudRate = (argBaudRate).ToString();
					// An exact name match on "Baud" + rate is needed. If nothing matches, the
					// previous rate is kept, and the result shows which rate is actually in
					// effect.
					foreach (string baudName in Enum.GetNames(typeof(SRPBaudRate)))
					{
						teststr = baudIndicator + stringRawBaudRate;
						if (baudName == teststr)
						{
							BaudRateSRP = (SRPBaudRate)(Enum.Parse(typeof(SRPBaudRate), baudName));
							break;
						}
					}
				}
				else
				{
					BaudRateSRP = SRPBaudRate.NA;
				}
				return (int)GetBaudRate();
			}
			catch (Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.PopupOnlyIfErrorLogging, true, false);
				return (int)GetBaudRate();  //note - this return value must be to the calling function for cleanup
			}
		}

		#endregion Methods
	}
	#endregion CSRPLoggerAlarm

	#region Class CSRPChannel
	internal class CSRPChannel : BaseChannel
	{
		#region Private constants, Readonly statics and Statics
		// None
		#endregion

		#region Private data Members
		// None
		#endregion

		#region Constructors/Destructors
		public CSRPChannel()
		{
			m_CalibrationLow =
						m_CalibrationHigh =
						m_CalibrationMid =
						m_CalibrationExt =
						(double)0;
			m_FactZero = 0;
			m_FactSpan = 1;
			m_EquationDescription = "";

			m_Equation = 0;
			m_ChannelNumber = 8;
			m_CompensateChannel = -1;
			m_ValueMax = 4095;
			m_ValueMin = 0;
			m_UnitSpan = 0;
			m_UnitZero = 0;
			this.ChannelAlarm = new CSRPChannelAlarm(this);
		}

		public CSRPChannel(SRPLogger argSRPLogger)
			: this()
		{
			m_BLogger = argSRPLogger;
		}
		#endregion

		#region Methods

		public override void SetCalibrationValue(double argValue, ACR.PRIVONO.TRFileFrames.ChannelCalibrationKey argCalibrationType)
		{
			try
			{
				double baseValue = ((SRPLogger)BLogger).GetAdjustedCalibration(argValue, Equation);
				switch (argCalibrationType)
				{
					case ChannelCalibrationKey.Low:
						// Battery values are divided by 6.4 before the adjustment. The remainder
						// after the low calibration byte, whose offset is (byte - 128) / 25.6, is
						// scaled by 256 and stored as the high calibration. Both values are worked
						// out together from the low setting.
						if (ChannelType == ChannelTypeKey.Battery)  //correct for SRP battery channel type
						{
							double tempArgValue;
							byte tempLowByte;
							double tempValue;
							tempArgValue = argValue / 6.4;
							tempLowByte = ((SRPLogger)BLogger).GetCalibration(((SRPLogger)BLogger).GetAdjustedCalibration(tempArgValue, Equation));
							tempValue = (tempArgValue - (((double)tempLowByte - 128) / 25.6)) * 256;
							m_CalibrationHigh = ((SRPLogger)BLogger).GetAdjustedCalibration(tempValue, Equation);
							m_CalibrationLow = ((((SRPLogger)BLogger).GetAdjustedCalibration(tempArgValue, Equation)) + (tempValue / 256)) * 6.4;
						}
						else
						{
							m_CalibrationLow = baseValue;
						}
						break;
					case ChannelCalibrationKey.Mid:
						m_CalibrationMid = baseValue;
						break;
					case ChannelCalibrationKey.High:
						if (ChannelType == ChannelTypeKey.Battery)  //correct for SRP battery channel type
						{
							// For a battery channel, the high value is set when the low value is
							// set, so a direct high value is stored without adjustment.
							m_CalibrationHigh = argValue;
						}
						else
						{
							m_CalibrationHigh = baseValue;
						}
						break;
					case ChannelCalibrationKey.Ext:
						m_CalibrationExt = baseValue;
						break;
				}
			}
			catch (Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.PopupOnlyIfErrorLogging, true, false);
			}
		}

		#endregion Methods
	}
	#endregion CSRPChannel

	#region Class CSRPChannelAlarm
	internal class CSRPChannelAlarm : BaseChannelAlarm
	{
		#region Private constants, Readonly statics and Statics
		// None
		#endregion

		#region Private data Members
		// None
		#endregion

		#region Constructors/Destructors
		public CSRPChannelAlarm()
		{

		}

		public CSRPChannelAlarm(CSRPChannel argCSRPChannel)
			: this()
		{
			this.m_BChannel = argCSRPChannel;
		}
		#endregion

		#region Properties
		public override double HighAlarmEng
		{
			get
			{
				// Low and high are swapped only when the logger allows inversion and this channel
				// is inverted; both setters and getters follow the same rule, so a set value reads
				// back through the same property.
				return (BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet & this.IsEngRawInversed) ? m_LowAlarmEng : m_HighAlarmEng;
			}
			set
			{
				if (BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet & this.IsEngRawInversed)
				{
					m_LowAlarmEng = value;
				}
				else
				{
					m_HighAlarmEng = value;
				}
			}
		}

		public override UInt16 HighAlarmRaw
		{
			get
			{
				return (BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet & this.IsEngRawInversed) ? m_LowAlarmRaw : m_HighAlarmRaw;
			}
			set
			{
				if (BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet & this.IsEngRawInversed)
				{
					m_LowAlarmRaw = value;
				}
				else
				{
					m_HighAlarmRaw = value;
				}
			}
		}

		public override double LowAlarmEng
		{
			get
			{
				return (BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet & this.IsEngRawInversed) ? m_HighAlarmEng : m_LowAlarmEng;
			}
			set
			{
				if (BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet & this.IsEngRawInversed)
				{
					m_HighAlarmEng = value;
				}
				else
				{
					m_LowAlarmEng = value;
				}
			}
		}

		public override UInt16 LowAlarmRaw
		{
			get
			{
				return (BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet & this.IsEngRawInversed) ? m_HighAlarmRaw : m_LowAlarmRaw;
			}
			set
			{
				if (BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet & this.IsEngRawInversed)
				{
					m_HighAlarmRaw = value;
				}
				else
				{
					m_LowAlarmRaw = value;
				}
			}
		}
		#endregion Properties
	}
	#endregion CSRPChannelAlarm
}
