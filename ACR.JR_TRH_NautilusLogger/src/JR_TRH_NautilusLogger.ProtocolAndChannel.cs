/*
 * Builds the byte frames sent to a logger and holds its per-channel calibration settings.
 * CJTNProtocol writes each command into a caller-supplied char array, with one char per byte: a
 * 0xF0 header, an opcode, any payload and a trailing checksum byte. It reports the frame size
 * through cmdLength and returns a fixed number that differs per command. CJTNChannel passes
 * calibration values through its owning logger before storing them, and CJTNBackUpData pairs a
 * chip with an address range.
 */
using System;
using System.Reflection;
using System.Resources;

using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;

namespace ACR.JR_TRH_NautilusLogger
{
    class CJTNProtocol
    {
        /// <summary>
        /// Worked checksum: the sum of index 1 alone is 0x80, its two's complement is 0x80, so
        /// buffer[2] becomes 0x80.
        /// </summary>
        public int GetStatusCmd(ref char[] buffer, ref int cmdLength)
        {
            buffer[0] = (char)0xF0;
            buffer[1] = (char)0x80;
            AddCheckSum(ref buffer, 2);
            cmdLength = 3;
            return 50; 
        }
        public int GetBackupCmd(ref char[] buffer, int chip, long start, ref int cmdLength)
        {
            int pos = 0;

            buffer[pos++] = (char)0xF0;
            buffer[pos++] = (char)0x81;
            buffer[pos++] = (char)(byte)chip;
            // Only the low 16 bits of start are sent, high byte first, so start 0x1234 becomes
            // 0x12 then 0x34.
            buffer[pos++] = (char)(byte)(start >> 8);
            buffer[pos++] = (char)(byte)(start);

            AddCheckSum(ref buffer, 5);
            cmdLength = 6;
            return 256 + 3;
 
        }
        public int GetSetupCmd(ref char[] buffer, ref int cmdLength)
        {
            // A scratch array is needed because the 8 payload chars shift two places right;
            // writing in place would overwrite them before they are copied. The caller's buffer
            // must hold at least 11 chars.
            char[] outCmd = new char[100];

            outCmd[0] = (char)0xF0;
            outCmd[1] = (char)0x82;
            System.Array.Copy(buffer, 0, outCmd, 2, 8);
            AddCheckSum(ref outCmd, 10);
            cmdLength = 11;
            
            System.Array.Copy(outCmd, 0, buffer, 0, 11);

            return 2;
        }
        public int GetRealtimeCmd(ref char[] buffer, int channel, ref int cmdLength)
        {
            buffer[0] = (char)0xF0;
            buffer[1] = (char)0x84;
            buffer[2] = (char)(byte)channel;
            AddCheckSum(ref buffer, 3);
            
            cmdLength = 4;

            return 3;
        }
        public int GetWriteNameCmd(ref char[] buffer, ref int cmdLength)
        {
           // The frame is laid out as header, opcode, name length, 16 name chars, then the
           // checksum at index 19, giving 20 chars in all.
           int nameLength = 16; // 16 name length is 16 chars
           char[] outCmd = new char[100];

           System.Array.Copy(buffer, 0, outCmd, 3, nameLength );
            
           outCmd[0] = (char)0xF0;
           outCmd[1] = (char)0x86;
           outCmd[2] = (char)nameLength;
           AddCheckSum(ref outCmd, 3 + nameLength);

           cmdLength = 4 + nameLength;
           System.Array.Copy(outCmd, 0, buffer, 0, cmdLength);

           return 2;
        }
        public int GetWriteEPROMCmd(ref char[] buffer, int chip, int start, int length, ref int cmdLength)
        {
          
            // The data shifts to offset 6 and the checksum goes at 6 + length, so length must be
            // at most 93 to fit the 100-char scratch array.
            char[] outCmd = new char[100];

            System.Array.Copy(buffer, 0, outCmd, 6, length);
            outCmd[0] = (char)0xF0;
            outCmd[1] = (char)0x88;
            outCmd[2] = (char)(byte)length;
            outCmd[3] = (char)(byte)chip;
            outCmd[4] = (char)(byte)(start >> 8);
            outCmd[5] = (char)(byte)(start);

            AddCheckSum(ref outCmd, 6 + length);

            cmdLength = 7 + length;
            
            System.Array.Copy(outCmd, 0, buffer, 0, cmdLength);
            return 2;  

        }



        
        #region Private Methods
        /// <summary>
        /// The sum runs from index 0 up to the byte before the last, and the last byte must equal
        /// the two's complement of that sum. The byte sum wraps modulo 256.
        /// </summary>
        public bool CheckCheckSum(ref char[] buffer, long length)
        {
            byte sum= 0 ;
            for (int i = 0; i < length - 1; i ++)
            {
                sum += (byte)buffer[i];
            }
            sum = (byte)~sum;
            sum = (byte)(sum + 1);

            return (sum == buffer[length - 1]);

        }
        /// <summary>
        /// Writes at buffer[length] the two's complement of the byte sum of indexes 1 to length-1,
        /// so the 0xF0 header is left out. The buffer must have room for one element past length.
        /// </summary>
        private void AddCheckSum(ref char[] buffer, int length)
        {
            byte sum = 0;
            for (int i = 1; i < length; i++)
            {
                sum += (byte)buffer[i];
            }
            sum = (byte)~sum;
            sum = (byte)(sum + 1);
            if (sum == 0)
                buffer[length] = (char)0x00;
            else
                buffer[length] = (char)sum;
        }
        #endregion

    }

    class CJTNChannel : BaseChannel
    {
    #region Construction

        public CJTNChannel()
            : base()
        {
            // The defaults make the unit and name conversions identity maps (span 1, zero 0), so
            // raw values pass through unchanged until they are configured.
            this.m_ChannelAlarm = new BaseChannelAlarm(this);
            this.m_CalibrationLow = this.m_CalibrationHigh = this.m_CalibrationMid = m_CalibrationExt = 0;
            this.m_IsActive = true;
             
            // Initialize name conversion for this channel.
            // 
            // f(x) = ax + b 
            this.m_FactZero = 0.0; // b
            this.m_FactSpan = 1.0; // a
            
            // Initialize unit conversion for this channel.
            // 
            // y = a16x + b16
            this.m_EquationDescription = "";
            this.m_Equation = 0;
            this.m_ChannelNumber = 0;
            this.m_CompensateChannel = -1;
            this.m_Description = "";
            this.m_RawValue = 0;
            this.m_EngValue = 0.0;
            this.m_UnitSpan = 1.0;	// a16
            this.m_UnitZero = 0.0;
            this.m_CalibrationText = "";
        }

        /// <summary>
        /// Chains to the default constructor first, so every default is in place before the owning
        /// logger is attached.
        /// </summary>
        public CJTNChannel(JR_TRH_NautilusLogger argJTNLogger)
            : this()
        {
            this.m_BLogger = argJTNLogger;
        }
    #endregion

        public override void SetCalibrationValue(double argValue, ChannelCalibrationKey argCalibrationType)
        {
            try
            {
                // If BLogger is not a JR_TRH_NautilusLogger, or is null, the cast or call throws
                // and the catch below reports the error, leaving every calibration field
                // unchanged. Keys other than the four handled are ignored.
                double calValue = ((JR_TRH_NautilusLogger)BLogger).AdjustCaliValue(argValue);
                switch (argCalibrationType)
                {
                    case ChannelCalibrationKey.Zero:
                        this.m_CalibrationLow =calValue;
                        break;
                    case ChannelCalibrationKey.Mid:
                        this.m_CalibrationMid =calValue;
                        break;
                    case ChannelCalibrationKey.Span:
                        this.m_CalibrationHigh =calValue;
                        break;
                    case ChannelCalibrationKey.UnitZero:
                        this.m_CalibrationExt =calValue;
                        break;
                }
            }
            catch(Exception e) {
                Preferences.PrefsSingleton.PromptErrorMsg(e, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.All, true, false);
            }

        }

    }

    /// <summary>
    /// Pairs a chip with a start and end address. The backup command itself takes only a chip and a
    /// start address.
    /// </summary>
    class CJTNBackUpData
    {
        public int Chip;
        public int StartAddress;
        public int EndAddress;
    }
}
