/*
 * Holds an SRX channel's high and low alarm limits in engineering and raw units. When the logger
 * alarm's IsEngRawInversedSet and this alarm's IsEngRawInversed are both true, every getter and
 * setter exchanges the high and low fields. A value written through one property still reads back
 * through that same property. Raw setters ignore any value above the channel's ResolutionMask.
 */
using System;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;

namespace ACR.SR_SRPLogger
{
    class CSRXChannelAlarm : BaseChannelAlarm
    {
        #region initialization
        public CSRXChannelAlarm()
            : base()
        { }

        /// <summary>
        /// Stores the owning channel. Every property reaches the logger through it, so the channel
        /// must have a logger before these properties are used.
        /// </summary>
        public CSRXChannelAlarm(CSRXChannel argCSRXChannel)
            : this()
        {
            m_BChannel = argCSRXChannel;
        }
        #endregion

         #region meta functions
        public override double HighAlarmEng
        {
            get
            {
                // Uses & on two bools, which evaluates both operands. When both are true,
                // HighAlarmEng returns the stored low field.
                return ((BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet &
                    IsEngRawInversed) ? m_LowAlarmEng : m_HighAlarmEng);
            }
            set
            {
                if (!(BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet &
                    IsEngRawInversed))
                    m_HighAlarmEng = value;
                else
                    m_LowAlarmEng = value;
            }
        }
        public override ushort HighAlarmRaw
        {
            get
            {
                return ((BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet & 
                    IsEngRawInversed) ? m_LowAlarmRaw : m_HighAlarmRaw);
            }
            set
            {
                // A value above the mask is dropped without error and the previous limit stays;
                // for example, 5000 against a mask of 0xFFF is ignored.
                if (value <= m_BChannel.ResolutionMask &&
                    value >= 0)
                {
                    if (!(BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet &
                        IsEngRawInversed))
                        m_HighAlarmRaw = value;
                    else
                        m_LowAlarmRaw = value;
                }
            }
        }
        public override double LowAlarmEng
        {
            get
            {
                return (BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet &
                    IsEngRawInversed) ? m_HighAlarmEng : m_LowAlarmEng;
            }
            set
            {
                if (!(BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet &
                    IsEngRawInversed))
                    m_LowAlarmEng = value;
                else
                    m_HighAlarmEng = value;
            }
        }
        public override UInt16 LowAlarmRaw
        {
            get
            {
                return (BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet &
                    IsEngRawInversed) ? m_HighAlarmRaw : m_LowAlarmRaw;
            }
            set
            {
                if (value <= m_BChannel.ResolutionMask &&
                    value >= 0)
                {
                    if (!(BChannel.BLogger.LoggerAlarm.IsEngRawInversedSet &
                        IsEngRawInversed))
                        m_LowAlarmRaw = value;
                    else
                        m_HighAlarmRaw = value;
                }
            }
        }
        #endregion
    }
}
