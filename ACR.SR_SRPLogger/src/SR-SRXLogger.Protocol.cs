/*
 * Builds and checks byte frames for SRX loggers, with each byte held in one char of a
 * caller-supplied buffer. Every builder writes 0xF0 at index 0, a command letter at 1, a code byte
 * at 2 and the frame length minus one at 3. Most builders then place three serial-number chars
 * from SR_SRPLogger.SNInt2Char at indexes 4 to 6. The last two chars hold a 16-bit sum of chars 1
 * up to the checksum, high byte first. Each builder sets cmdLength to the frame size and returns a
 * per-command constant.
 */
using System;
using System.Text;
using System.Reflection;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRFileFrames;


namespace ACR.SR_SRPLogger
{
    class CSRXProtocol
    {
        #region Functions
        #region Conversion functions
        /// <summary>
        /// Packs channel state into a 16-bit flag word and returns it as two bytes in BitConverter
        /// order, which is low byte first on little-endian machines. On an exception, the two zero
        /// bytes allocated first are returned.
        /// </summary>
        public byte[] ConvertChannelFlag(CSRXChannel channel)
        {
            byte[] ret = new byte[2];
            try
            {
                ushort ChFlag = 0x0000;
                if (channel.IsActive)
                    ChFlag |= (ushort)ChannelFlag1.IsActive;
                if (channel.IsSpotRead)
                    ChFlag |= (ushort)ChannelFlag1.ReadMaxMin;
                if (channel.ChannelAlarm.IsLowAlarmEnabled)
                    ChFlag |= (ushort)ChannelFlag1.EnableLowAlarm;
                if (channel.ChannelAlarm.IsHighAlarmEnabled)
                    ChFlag |= (ushort)ChannelFlag1.EnableHighAlarm;
                // The custom-equation bit is set whenever the equation is not the factory one.
                if (!channel.EquInfoSys.EqnFactory)
                    ChFlag |= (ushort)ChannelFlag1.IsCustomEquation;

                // Range, gain, pull-up and shunt bits are encoded only for configurable channel
                // types.
                if (CFileFrame.GetIsChannelConfigurable(channel.ChannelType) == true)
                {
                    // The mapping index is shifted into the top four bits and then masked; for
                    // example, Mapping 3 gives 0x3000 before GainMask is applied.
                    ushort tmp = (ushort)((ushort)(channel.RangeGainMapping.Mapping << 12) & (ushort)ChannelFlag1.GainMask);
                    if (channel.RangeGainMapping.IsRange)
                        tmp |= (ushort)ChannelFlag1.RangeMask;
                    ChFlag |= tmp;
                    // PullUp takes precedence, and Shunt is set only when PullUp is false.
                    if (channel.RangeGainMapping.IsPullUp)
                        ChFlag |= (ushort)ChannelFlag1.PullUp;
                    else if (channel.RangeGainMapping.IsShunt)
                        ChFlag |= (ushort)ChannelFlag1.Shunt;
                }

                ret = BitConverter.GetBytes(ChFlag);
                return ret;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex,
                    MethodInfo.GetCurrentMethod().Name + channel.BLogger.ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Code, true, false);
                return ret;
            }
        }

        /// <summary>
        /// Stores an 8-bit one's-complement sum of buffer[1] through buffer[length-1] at
        /// buffer[length], so the buffer needs length + 1 elements. Only the low byte of each char
        /// is added. For example, 0x10 and 0x20 sum to 0x30, and 0xCF is stored.
        /// </summary>
        [CLSCompliant(false)]
        public void AddCheckSum(ref char[] buffer, int length)
        {
            int iSub;
            byte checkSum = 0;
            for (iSub = 1; iSub < length; ++iSub)
                checkSum += (byte)(buffer[iSub]);

            checkSum = (byte)(~checkSum);

            if (checkSum == 0)
                buffer[length] = '\x0000';
            else
                buffer[length] = (char)checkSum;
            return;
        }
        #endregion
        #region protocol functions
        /// <summary>
        /// Sums buffer[0] through buffer[length-3] into a 16-bit total that wraps at 65536, then
        /// compares it with the last two chars read high byte first. For length 5, it sums indexes
        /// 0 to 2 and compares with buffer[3]*256 + buffer[4]. Unlike the builders, this sum starts
        /// at index 0.
        /// </summary>
        [CLSCompliant(false)]
        public bool CheckCheckSum(ref char[] buffer, long length)
        {
            long iLength;
            ushort checkSum;
            ushort frameChecksum;

            checkSum = 0;
            for (iLength = 0; iLength < length - 2; iLength++)
                checkSum += buffer[iLength];
            frameChecksum = (ushort)(buffer[iLength]);
            frameChecksum = (ushort)(frameChecksum * 256);
            frameChecksum = (ushort)(frameChecksum + buffer[iLength + 1]);

            if (checkSum == frameChecksum)
                return (true);
            else
                return (false);
        }
        #region sendCmd
        /// <summary>
        /// Builds an 18-char frame: header, serial at 4 to 6, nine zero chars at 7 to 15 and the
        /// checksum at 16 and 17. The length byte 0x11 equals 18 - 1.
        /// </summary>
        public int GetHibernationCmd(ref char[] buffer, ref int cmdLength,
            int SerialNumber)
        {
            int index = 0;
            int idxSub;
            char checkSum = '\x0000';
            char[] tch = new char[3];
            cmdLength = 18;

            buffer[index++] = '\x00F0';
            buffer[index++] = 'H';
            buffer[index++] = '\x00B7';
            buffer[index++] = '\x0011';
            tch = SR_SRPLogger.SNInt2Char((uint)SerialNumber);
            for (int j = 0; j < 3; j++)
                buffer[index++] = tch[j];

            for (idxSub = 0; idxSub < 9; idxSub++)
                buffer[index++] = '\x00';

            // The sum is kept in a char, so it wraps at 65536 before being split into its high and
            // low bytes.
            for (index = 1; index < cmdLength - 2; index++)
                checkSum += buffer[index];

            // For example, a sum of 0x0215 is stored as 0x02 followed by 0x15.
            buffer[cmdLength - 2] = (char)(byte)(checkSum >> 8);
            buffer[cmdLength - 1] = (char)(byte)(checkSum);
            return 5;
        }
        /// <summary>
        /// Builds a 9-char frame with nothing after the serial; the checksum over indexes 1 to 6
        /// goes to 7 and 8.
        /// </summary>
        public int GetStatusCmd(ref char[] buffer, ref int cmdLength,
            int SerialNumber)
        {
            int index;
            int datalength = 8;
            char checkSum = '\x0000';
            char[] tch = new char[3];
            cmdLength = datalength + 1;
            buffer[0] = '\x00F0';
            buffer[1] = 'S';
            buffer[2] = '\x00AC';
            buffer[3] = (char)(datalength);
            tch = SR_SRPLogger.SNInt2Char((uint)SerialNumber);
            for (index = 0; index < 3; index++)
                buffer[4 + index] = tch[index];
            for (index = 1; index < cmdLength - 2; index++)
                checkSum += buffer[index];

            buffer[7] = (char)(byte)(checkSum >> 8);
            buffer[8] = (char)(byte)(checkSum);
            return 103;
        }
        /// <summary>
        /// Builds a 6-char frame without a serial number, with the checksum over indexes 1 to 3 at
        /// 4 and 5.
        /// </summary>
        public int GetSendIDCmd(ref char[] buffer, ref int cmdLength)
        {
            char checkSum = '\x0000';
            cmdLength = 6;
            buffer[0] = '\x00F0';
            buffer[1] = '9';
            buffer[2] = '\x00C6';
            buffer[3] = (char)(cmdLength - 1);
            for (int i = 1; i < cmdLength - 2; i++)
                checkSum += buffer[i];
            buffer[4] = (char)(byte)(checkSum >> 8);
            buffer[5] = (char)(byte)(checkSum);
            return 8;
        }

        /// <summary>
        /// Builds an 11-char frame with a channel number at 7 and the high byte of that channel's
        /// flags at 8. The checksum over 1 to 8 goes to 9 and 10.
        /// </summary>
        [CLSCompliant(false)]
        public int GetChannelStatusCmd(ref char[] buffer, ref int cmdLength,
            byte ChannelNumber, byte argChannelFlagsHiByte, int SerialNumber)
        {
            int index;
            char checkSum = '\x0000';
            char[] tch = new char[3];
            cmdLength = 11;
            buffer[0] = '\x00F0';
            buffer[1] = 's';
            buffer[2] = '\x008C';
            buffer[3] = (char)(cmdLength - 1);
            tch = SR_SRPLogger.SNInt2Char((uint)SerialNumber);
            for (int j = 0; j < 3; j++)
                buffer[4 + j] = tch[j];
            buffer[7] = (char)ChannelNumber;
            buffer[8] = (char)argChannelFlagsHiByte;
            for (index = 1; index < 9; index++)
                checkSum += buffer[index];

            buffer[9] = (char)(byte)(checkSum >> 8);
            buffer[10] = (char)(byte)(checkSum);
            return 134;
        }
        /// <summary>
        /// Builds a 42-char frame but does not write indexes 4 to 39. The caller must fill them
        /// before the call, because they enter the checksum at 40 and 41.
        /// </summary>
        public int GetDigitalSetupCmd(ref char[] buffer, ref int cmdLength)
        {
            cmdLength = 42;
            buffer[0] = '\x00F0';
            buffer[1] = 'C';
            buffer[2] = '\x00BC';
            buffer[3] = (char)(cmdLength - 1);
            char checkSum = '\x0000';
            for (int index = 1; index < cmdLength - 2; ++index)
                checkSum += buffer[index];

            buffer[cmdLength - 2] = (char)(byte)(checkSum >> 8);
            buffer[cmdLength - 1] = (char)(byte)(checkSum);
            return 5;
        }

        /// <summary>
        /// Builds a 104-char frame: channel number at 7, flag word at 8 and 9, high and low raw
        /// alarms at 10–11 and 12–13, and equation at 14. Four float calibration points fill 15 to
        /// 30, a 62-char description fills 31 to 92, and the digits '0' to '7' fill 93 to 100. A
        /// zero goes at 101 and the checksum over 1 to 101 at 102 and 103.
        /// </summary>
        [CLSCompliant(false)]
        public int GetChannelSetupCmd(ref char[] buffer, ref int cmdLength,
            CSRXChannel channel, int SerialNumber)
        {
            ushort hHigh, hLow;
            byte[] array;
            int idxSub;
            char[] tch = new char[3];
            cmdLength = 104;
            char checkSum = '\x0000';
            buffer[0] = '\x00F0';
            buffer[1] = 'c';
            buffer[2] = '\x009C';
            buffer[3] = (char)(cmdLength - 1);
            tch = SR_SRPLogger.SNInt2Char((uint)SerialNumber);
            for (int j = 0; j < 3; j++)
                buffer[4 + j] = tch[j];
            // Convert.ToChar throws OverflowException for a negative channel number, and nothing
            // here catches it.
            buffer[7] = Convert.ToChar(channel.ChannelNumber);
            array = this.ConvertChannelFlag(channel);
            for (idxSub = 0; idxSub < 2; ++idxSub)
            {
                buffer[8 + idxSub] =
                    Convert.ToChar(array[idxSub]);
            }
            // When the alarm's IsEngRawInversed is set, the values read through LowAlarmRaw and
            // HighAlarmRaw are exchanged before sending.
            if (channel.ChannelAlarm.IsEngRawInversed)
            {
                hLow = channel.ChannelAlarm.HighAlarmRaw;
                hHigh = channel.ChannelAlarm.LowAlarmRaw;
            }
            else
            {
                hLow = channel.ChannelAlarm.LowAlarmRaw;
                hHigh = channel.ChannelAlarm.HighAlarmRaw;
            }
            // Both limits are clamped to the channel's ResolutionMask; for example, 5000 becomes
            // 0xFFF under a mask of 0xFFF.
            if (hHigh > channel.ResolutionMask) hHigh = channel.ResolutionMask;
            if (hLow > channel.ResolutionMask) hLow = channel.ResolutionMask;
            // Multi-byte fields use BitConverter order, low byte first on little-endian machines,
            // whereas the checksum is written high byte first.
            array = BitConverter.GetBytes(hHigh);
            for (idxSub = 0; idxSub < 2; ++idxSub)
            {
                buffer[(10 + idxSub)] =
                    Convert.ToChar(array[idxSub]);
            }
            array = BitConverter.GetBytes(hLow);
            for (idxSub = 0; idxSub < 2; ++idxSub)
            {
                buffer[(12 + idxSub)] =
                    Convert.ToChar(array[idxSub]);
            }
            buffer[14] = Convert.ToChar(channel.Equation);
            // Each calibration point is narrowed from double to float and sent as four bytes.
            array = BitConverter.GetBytes(
                (float)channel.CalibrationLow);
            for (idxSub = 0; idxSub < 4; ++idxSub)
            {
                buffer[(15 + idxSub)] =
                    Convert.ToChar(array[idxSub]);
            }
            array = BitConverter.GetBytes(
                (float)channel.CalibrationMid);
            for (idxSub = 0; idxSub < 4; ++idxSub)
            {
                buffer[(19 + idxSub)] =
                    Convert.ToChar(array[idxSub]);
            }
            array = BitConverter.GetBytes(
                (float)channel.CalibrationHigh);
            for (idxSub = 0; idxSub < 4; ++idxSub)
            {
                buffer[(23 + idxSub)] =
                    Convert.ToChar(array[idxSub]);
            }
            array = BitConverter.GetBytes((float)channel.CalibrationExt);
            for (idxSub = 0; idxSub < 4; ++idxSub)
            {
                buffer[(27 + idxSub)] =
                    Convert.ToChar(array[idxSub]);
            }
            for (idxSub = 0; idxSub < 62; ++idxSub)
            {
                // Longer descriptions are cut to 62 chars, and shorter ones are padded with
                // spaces.
                if (idxSub < channel.Description.Length)
                    buffer[(31 + idxSub)] = channel.Description[idxSub];
                else
                    buffer[(31 + idxSub)] = ' ';
            }
            for (idxSub = 0; idxSub < 8; ++idxSub)
            {
                buffer[93 + idxSub] =
                    (char)(0x30 + idxSub);
            }
            // idxSub is 8 after the loop, so this line writes index 101.
            buffer[93 + idxSub] = '\x0000';
            for (idxSub = 1; idxSub < 102; ++idxSub)
                checkSum += buffer[idxSub];
            buffer[102] = (char)(byte)(checkSum >> 8);
            buffer[103] = (char)(byte)(checkSum);
            return 5;
        }
        /// <summary>
        /// Builds an 11-char request with a channel at 7 and a block number at 8; the checksum over
        /// 1 to 8 goes to 9 and 10.
        /// </summary>
        public int GetChannelCustEquCmd(ref char[] buffer, ref int cmdLength,
            byte ChannelNumber, byte blockNumber, int SerialNumber)
        {
            int index;
            char checkSum = '\x0000';
            char[] tch = new char[3];
            cmdLength = 11;
            buffer[0] = '\x00F0';
            buffer[1] = 'U';
            buffer[2] = '\x00AA';
            buffer[3] = (char)(cmdLength - 1);
            tch = SR_SRPLogger.SNInt2Char((uint)SerialNumber);
            for (index = 0; index < 3; index++)
                buffer[4 + index] = tch[index];
            buffer[7] = (char)ChannelNumber;
            buffer[8] = (char)blockNumber;
            for (index = 1; index < 9; index++)
                checkSum += buffer[index];
            buffer[9] = (char)(byte)(checkSum >> 8);
            buffer[10] = (char)(byte)(checkSum);
            return 103;
        }
        /// <summary>
        /// The frame length is datalen + 21. The caller fills indexes 4 to 9+datalen, and this
        /// method appends nine zeros and the checksum. For example, datalen 64 gives 85 chars, with
        /// zeros at 74 to 82 and the checksum at 83 and 84.
        /// </summary>
        public int GetChannelCustEquSetupCmd(ref char[] buffer, int datalen,
            ref int cmdLength)
        {
            int idxSub;
            cmdLength = datalen + 2 + 9 + 10;
            buffer[0] = '\x00F0';
            buffer[1] = 'u';
            buffer[2] = '\x008A';
            buffer[3] = (char)(cmdLength - 1);
            for (idxSub = 0; idxSub < 9; ++idxSub)
            {
                buffer[10 + datalen + idxSub] = '\x0000';
            }
            char checkSum = '\x0000';
            for (int i = 1; i < cmdLength - 2; i++)
                checkSum += buffer[i];
            buffer[cmdLength - 2] = (char)(byte)(checkSum >> 8);
            buffer[cmdLength - 1] = (char)(byte)(checkSum);
            return 5;
        }

        /// <summary>
        /// Builds a 9-char frame with the same layout as the status request but different code
        /// bytes.
        /// </summary>
        [CLSCompliant(false)]
        public int GetRealtimeCmd(ref char[] buffer, ref int cmdLength,
            int SerialNumber)
        {
            int index;
            char checkSum = '\x0000';
            char[] tch = new char[3];
            cmdLength = 9;
            buffer[0] = '\x00F0';
            buffer[1] = 'R';
            buffer[2] = '\x00AD';
            buffer[3] = (char)(cmdLength - 1);
            tch = SR_SRPLogger.SNInt2Char((uint)SerialNumber);
            for (index = 0; index < 3; index++)
                buffer[4 + index] = tch[index];
            for (index = 1; index < 7; index++)
                checkSum += buffer[index];
            buffer[7] = (char)(byte)(checkSum >> 8);
            buffer[8] = (char)(byte)(checkSum);
            return 21;
        }
        /// <summary>
        /// Uses the same 18-char layout as the hibernation frame: serial, nine zeros, then the
        /// checksum at 16 and 17.
        /// </summary>
        public int GetStopLoggingCmd(ref char[] buffer, ref int cmdLength,
            int SerialNumber)
        {
            int index = 0;
            int idxSub;
            char checkSum = '\x0000';
            char[] tch = new char[3];
            cmdLength = 18;
            buffer[index++] = '\x00F0';
            buffer[index++] = 'X';
            buffer[index++] = '\x00A7';
            buffer[index++] = '\x0011';
            tch = SR_SRPLogger.SNInt2Char((uint)(SerialNumber));
            for (int j = 0; j < 3; j++)
                buffer[index++] = tch[j];
            for (idxSub = 0; idxSub < 9; ++idxSub)
                buffer[index++] = '\x0000';
            for (index = 1; index < cmdLength - 2; index++)
                checkSum += buffer[index];
            buffer[cmdLength - 2] = (char)(byte)(checkSum >> 8);
            buffer[cmdLength - 1] = (char)(byte)(checkSum);
            return 5;
        }
        /// <summary>
        /// Builds a 9-char frame holding only the header and serial.
        /// </summary>
        public int GetPhoneCmd(ref char[] buffer, ref int cmdLength,
            int SerialNumber)
        {
            int index;
            char checkSum = '\x0000';
            char[] tch = new char[3];
            cmdLength = 9;
            buffer[0] = '\x00F0';
            buffer[1] = 'Q';
            buffer[2] = '\x00AE';
            buffer[3] = (char)(cmdLength - 1);
            tch = SR_SRPLogger.SNInt2Char((uint)SerialNumber);
            for (index = 0; index < 3; index++)
                buffer[4 + index] = tch[index];
            for (index = 1; index < 7; index++)
                checkSum += buffer[index];
            buffer[7] = (char)(byte)(checkSum >> 8);
            buffer[8] = (char)(byte)(checkSum);
            return 96;
        }
        /// <summary>
        /// Assembles the 9-char frame in a local array and copies only those 9 chars into buffer;
        /// the checksum covers indexes 1 to 6.
        /// </summary>
        public int GetWakeupCmd(ref char[] buffer, ref int cmdLength,
            int SerialNumber)
        {
            char[] tchar = new char[132];
            char checkSum = '\x0000';
            char[] tch = new char[3];
            int iSub = 0;
            tchar[iSub++] = '\x00F0';
            tchar[iSub++] = 'Z';
            tchar[iSub++] = '\x00A5';
            tchar[iSub++] = '\x0008';
            tch = SR_SRPLogger.SNInt2Char((uint)SerialNumber);
            for (int j = 0; j < 3; j++)
                tchar[iSub++] = tch[j];
            for (iSub = 1; iSub <= 6;
                ++iSub)
                checkSum += tchar[iSub];
            tchar[7] = (char)(byte)(checkSum >> 8);
            tchar[8] = (char)(byte)(checkSum);
            System.Array.Copy((Array)(tchar), 0, buffer, 0, 9);
            cmdLength = 9;
            return 5;
        }
        /// <summary>
        /// Builds a 107-char frame whose indexes 7 to 104 stay as the caller filled them; they are
        /// included in the checksum at 105 and 106.
        /// </summary>
        public int GetSetupPhoneCmd(ref char[] buffer, ref int cmdLength,
            int SerialNumber)
        {
            char checkSum = '\x0000';
            char[] tch = new char[3];
            cmdLength = 107;
            buffer[0] = '\x00F0';
            buffer[1] = 'P';
            buffer[2] = '\x00AF';
            buffer[3] = (char)(cmdLength - 1);
            tch = SR_SRPLogger.SNInt2Char((uint)SerialNumber);
            for (int j = 0; j < 3; j++)
                buffer[4 + j] = tch[j];
            for (int index = 1; index <
                cmdLength - 2; index++)
                checkSum += buffer[index];
            buffer[cmdLength - 2] = (char)(byte)(checkSum >> 8);
            buffer[cmdLength - 1] = (char)(byte)(checkSum);
            return 5;
        }

        /// <summary>
        /// Builds a 120-char frame: up to 100 description chars from index 7 followed directly by
        /// two zeros. Zeros also go at 107 and 108, the digits '0' to '7' at 109 to 116, a zero at
        /// 117, and the checksum over 1 to 117 at 118 and 119.
        /// </summary>
        [CLSCompliant(false)]
        public int GetSetupLoggerDescCmd(ref char[] buffer, ref int cmdLength,
            string Desc, int SerialNumber)
        {
            int idxDesc;
            int idxSub;
            char checkSum = '\x0000';
            char[] tch = new char[3];
            cmdLength = 120;
            buffer[0] = '\x00F0';
            buffer[1] = 'n';
            buffer[2] = '\x0091';
            buffer[3] = (char)(cmdLength - 1);
            tch = SR_SRPLogger.SNInt2Char((uint)SerialNumber);
            for (int j = 0; j < 3; j++)
                buffer[4 + j] = tch[j];
            // Only the first 100 chars are sent, and a null Desc throws. For example, "ABC" fills
            // 7 to 9 with zeros at 10 and 11, while 12 to 106 keep whatever the buffer already
            // held.
            idxDesc = Desc.Length;
            if (idxDesc > 100)
                idxDesc = 100;

            System.Array.Copy(Desc.ToCharArray(0, Desc.Length), 0, buffer, 7, idxDesc);
            buffer[idxDesc + 7] = '\x0000';
            buffer[idxDesc + 7 + 1] = '\x0000';
            buffer[107] = '\x0000';
            buffer[108] = '\x0000';
            for (idxSub = 0; idxSub < 8; idxSub++)
            {
                buffer[109 + idxSub] =
                    (char)(0x30 + idxSub);
            }
            // idxSub is 8 here, so this line zeroes index 117.
            buffer[109 + idxSub] = (char)0x00;
            for (int index = 1; index < cmdLength - 2; index++)
                checkSum += buffer[index];
            buffer[cmdLength - 2] = (char)(byte)(checkSum >> 8);
            buffer[cmdLength - 1] = (char)(byte)(checkSum);
            return 5;
        }
        /// <summary>
        /// Builds a 9-char request with header and serial only; the checksum goes at 7 and 8.
        /// </summary>
        public int GetLoadLoggerDescCmd(ref char[] buffer, ref int cmdLength,
            int SerialNumber)
        {
            int index;
            int datalen = 8;
            char checkSum = '\x0000';
            char[] tch = new char[3];
            cmdLength = datalen + 1;
            buffer[0] = '\x00F0';
            buffer[1] = 'N';
            buffer[2] = '\x00B1';
            buffer[3] = (char)datalen;
            tch = SR_SRPLogger.SNInt2Char((uint)SerialNumber);
            for (index = 0; index < 3; index++)
                buffer[4 + index] = tch[index];
            for (index = 1; index < cmdLength - 2; index++)
                checkSum += buffer[index];
            buffer[cmdLength - 2] = (char)(byte)(checkSum >> 8);
            buffer[cmdLength - 1] = (char)(byte)(checkSum);
            return 107;
        }
        #region fake TX
        /// <summary>
        /// Copies six parameter chars from the start of buffer into 7 to 12 of a 24-char frame,
        /// whose 13 to 21 stay zero. It then overwrites buffer with the finished frame, so buffer
        /// needs at least 24 elements. Returns BackLength + 5; for example, 256 gives 261.
        /// </summary>
        [CLSCompliant(false)]
        public uint GetBlockDataCmd(ref char[] buffer, uint BackLength,
            ref uint cmdLength, int SerialNumber)
        {
            char[] tch = new char[3];
            char[] tchar = new char[24];
            char checkSum = '\x0000';
            cmdLength = 24;
            tchar[0] = '\x00F0';
            tchar[1] = 'G';
            tchar[2] = '\x00B8';
            tchar[3] = (char)(cmdLength - 1);
            tch = SR_SRPLogger.SNInt2Char((uint)SerialNumber);
            for (int j = 0; j < 3; j++)
                tchar[4 + j] = tch[j];

            System.Array.Copy(buffer, 0, tchar, 7, 6);
            for (int idxSub = 1; idxSub < 22; idxSub++)
                checkSum += tchar[idxSub];

            // The sum's high part already lies in 0 to 255, so it fits in a char without the byte
            // cast used for the low byte.
            tchar[22] = (char)(checkSum >> 8);
            tchar[23] = (char)(byte)(checkSum);
            System.Array.Copy(tchar, 0, buffer, 0, cmdLength);
            return BackLength + 2 + 3;
        }
        /// <summary>
        /// Builds the 9-char header-and-serial frame in a local array and copies it into buffer.
        /// </summary>
        [CLSCompliant(false)]
        public uint GetNetworkWaitCmd(ref char[] buffer, ref int cmdLength,
            int SerialNumber)
        {
            char[] tchar = new char[9];
            char checkSum = '\x0000';
            char[] tch = new char[3];
            cmdLength = 9;
            tchar[0] = '\x00F0';
            tchar[1] = 'W';
            tchar[2] = '\x00A8';
            tchar[3] = (char)(cmdLength - 1);
            tch = SR_SRPLogger.SNInt2Char((uint)SerialNumber);
            for (int j = 0; j < 3; j++)
                tchar[4 + j] = tch[j];

            for (int idxSub = 1; idxSub < 7; idxSub++)
                checkSum += tchar[idxSub];
            tchar[7] = (char)(checkSum >> 8);
            tchar[8] = (char)(byte)(checkSum);
            System.Array.Copy(tchar, 0, buffer, 0, cmdLength);
            return 5;
        }
        /// <summary>
        /// Builds a 6-char frame without a serial number, with the checksum over 1 to 3 at 4 and 5;
        /// it returns 0.
        /// </summary>
        [CLSCompliant(false)]
        public uint GetNetworkWakupAllCmd(ref char[] buffer, ref int cmdLength)
        {
            char[] tchar = new char[6];
            char checkSum = '\x0000';
            cmdLength = 6;
            tchar[0] = '\x00F0';
            tchar[1] = 'w';
            tchar[2] = '\x0088';
            tchar[3] = (char)(cmdLength - 1);
            for (int idxSub = 1; idxSub < 4; idxSub++)
                checkSum += tchar[idxSub];
            tchar[4] = (char)(checkSum >> 8);
            tchar[5] = (char)(byte)(checkSum);
            System.Array.Copy(tchar, 0, buffer, 0, cmdLength);
            return 0;
        }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
