/*
 * Keeps SRX-specific logger alarm settings on top of BaseLoggerAlarm. The delay and phone-number
 * setters store the incoming value and then clamp it to a fixed limit. The baud rate is held as an
 * SRXBaudRate enum value. GetAvailableBaudRates, GetBaudRate and SetBaudRate convert between enum
 * member names and numbers using the text after the last "Baud" in a name. SetBaudRate reads its
 * result back through GetBaudRate, so the caller gets the rate actually held, or 0 if that cannot
 * be parsed. Each conversion method reports exceptions through the preferences singleton and
 * returns a fallback value.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRDrivers;

namespace ACR.SR_SRPLogger
{
    class CSRXLoggerAlarm : BaseLoggerAlarm
    {
        #region fields
        protected SRXBaudRate m_BaudRateSRX;
        #endregion

        #region initialization
        public CSRXLoggerAlarm()
            : base()
        {
            // Starts with the inversion flag cleared. CSRXChannelAlarm swaps high and low limits
            // only while its logger's alarm reports IsEngRawInversedSet.
            m_IsEngRawInversedSet = false;
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the flag default is in place before the
        /// owning logger is stored.
        /// </summary>
        public CSRXLoggerAlarm(SR_SRPLogger argSRXLogger)
            : this()
        {
            m_BLogger = argSRXLogger;
        }
        #endregion

        #region meta functions
        public override uint DelayAfterBackup
        {
            get { return m_DelayAfterBackup; }
            set
            {
                // Stores first and then clamps, so any value above 65535 is held as 65535.
                m_DelayAfterBackup = value;
                if (m_DelayAfterBackup > 65535)
                    m_DelayAfterBackup = 65535;
            }
        }
        public override uint DelayBeforeFirstCalls
        {
            get { return m_DelayBeforeFirstCalls; }
            set
            {
                // Values above 524288 are replaced by 524280, while 524288 itself passes
                // unchanged.
                m_DelayBeforeFirstCalls = value;
                if (m_DelayBeforeFirstCalls > 524288)
                    m_DelayBeforeFirstCalls = 524280;
            }
        }
        public override uint DelayBetweenCalls
        {
            get { return m_DelayBetweenCalls; }
            set
            {
                // Caps the value at 2040; for example, 3000 is stored as 2040.
                m_DelayBetweenCalls = value;
                if (m_DelayBetweenCalls > 2040)
                    m_DelayBetweenCalls = 2040;
            }
        }
        /// <summary>
        /// LOGGERSTRING[80]
        /// </summary>
        public override string PhoneNumber
        {
            get
            {
                return (m_PhoneNumber);
            }
            set
            {
                // Values longer than 80 characters are cut to 80 by Remove(79, Length - 80). For
                // 85 characters, 5 are removed from index 79, which leaves the first 79 characters
                // and the original last one. A null value throws on Length.
                m_PhoneNumber = value;
                if (m_PhoneNumber.Length > 80)
                    m_PhoneNumber = m_PhoneNumber.Remove(
                        80 - 1, m_PhoneNumber.Length -
                        80);
            }
        }
        [CLSCompliant(false)]
        public virtual SRXBaudRate BaudRateSRX
        {
            get { return m_BaudRateSRX; }
            set { m_BaudRateSRX = value; }
        }
        #endregion

        #region functions
        public override ListDictionary GetAvailableBaudRates()
        {
            ListDictionary ret = new ListDictionary();
            SRXBaudRate baudratesrx;
            try
            {
                // Each enum name is read as "Baud" followed by digits. The text after the last
                // "Baud" becomes the listed value, so a name such as Baud9600 maps its value to
                // "9600".
                string delim = "Baud";
                int iskip = delim.Length;
                foreach (string str in Enum.GetNames(typeof(SRXBaudRate)))
                {
                    //delim + number
                    baudratesrx = (SRXBaudRate)Enum.Parse(
                        typeof(SRXBaudRate), str);
                    // ListDictionary.Add throws on a duplicate key; the catch then returns the
                    // entries added so far.
                    ret.Add(baudratesrx,
                        str.Substring(str.LastIndexOf(delim) + iskip));
                }
                return ret;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex,
                    MethodInfo.GetCurrentMethod().Name + BLogger.ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Code, true, false);
                return ret;
            }
        }
        public override int GetBaudRate()
        {
            int ret = 0;
            try
            {
                string curname, delim = "Baud";
                int iskip = delim.Length;
                // Enum.GetName returns null for a value with no named member, which makes the next
                // line throw; the catch then returns 0.
                curname = Enum.GetName(typeof(SRXBaudRate), BaudRateSRX);

                // If the name has no "Baud", LastIndexOf gives -1 and the substring starts at
                // index 3, so int.Parse throws unless the rest happens to be digits.
                ret = int.Parse(curname.Substring(curname.LastIndexOf(delim) +
                    iskip));
                return ret;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex,
                    MethodInfo.GetCurrentMethod().Name + BLogger.ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Code, true, false);
                return ret;
            }
        }
        public override int SetBaudRate(int argBaudRate)
        {
            string delim, baudvalue;
            try
            {
                // Zero or a negative input leaves the rate unchanged and only reads it back.
                if (argBaudRate > 0)
                {
                    //setting baudrate is required
                    delim = "Baud";
                    baudvalue = argBaudRate.ToString();
                    foreach (string str in Enum.GetNames(typeof(SRXBaudRate)))
                    {
                        // Builds the expected member name; for example, 19200 gives "Baud19200". A
                        // rate with no such member leaves BaudRateSRX as it was.
                        if (str == delim + baudvalue)
                        {
                            BaudRateSRX = (SRXBaudRate)Enum.Parse(typeof(SRXBaudRate), str);
                            break;
                        }
                    }
                }
                // Returns the rate now held, so a caller can compare it with the request to see
                // whether the request was accepted.
                return (GetBaudRate());
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex,
                               MethodInfo.GetCurrentMethod().Name + BLogger.ExcptInfo,
                               MethodInfo.GetCurrentMethod().DeclaringType.Name,
                               OutputKey.Code, true, false);
                return GetBaudRate();
            }
        }
        #endregion
    }
}
