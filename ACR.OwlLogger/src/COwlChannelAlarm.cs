/*
 * Holds the alarm thresholds for a channel as engineering and raw high/low pairs whose roles swap
 * when the engineering-to-raw mapping is inverted. In that case each property reads and writes the
 * opposite backing field. Because getter and setter test the same flag, a value set through one
 * property reads back through that same property while the flag is unchanged. Raw thresholds
 * accept only values up to 255, and out-of-range writes are dropped silently.
 */
using System.Drawing.Design;
using System.Windows.Forms.Design;
using ACR.PRIVONO.TRDrivers;

namespace ACR.OwlLogger
{
    class COwlChannelAlarm : BaseChannelAlarm
    {
        #region constructor

        // default constructor
        public COwlChannelAlarm()
        {
            // nothing here
        }

        /// <summary>
        /// Chains to the empty default constructor, then keeps the owning channel as a
        /// back-reference in the base field.
        /// </summary>
        public COwlChannelAlarm(COwlChannel argCOWLChannel)
            : this()
        {
            m_BChannel = argCOWLChannel;
        }
        #endregion
        #region Properties
        public override double HighAlarmEng
        {
            get
            {
                // With the inverted mapping, the high engineering threshold lives in the low
                // engineering field.
                if (IsEngRawInversed == true)
                {
                    return (m_LowAlarmEng);
                }
                else
                {
                    return (m_HighAlarmEng);
                }
            }
            set
            {
                if (IsEngRawInversed == true)
                {
                    m_LowAlarmEng = value;
                }
                else
                {
                    m_HighAlarmEng = value;
                }
            }
        }

        public override ushort HighAlarmRaw
        {
            get
            {
                if (IsEngRawInversed == true)
                {
                    return (m_LowAlarmRaw);
                }
                else
                {
                    return (m_HighAlarmRaw);
                }
            }
            set
            {
                // The ushort type already rules out negatives, so only values above 255 fail this
                // test. For example, 300 leaves both raw fields unchanged, while 200 with
                // inversion on lands in m_LowAlarmRaw.
                if ((value <= 255) && (value >= 0))
                {
                    if (IsEngRawInversed == true)
                    {
                        m_LowAlarmRaw = value;
                    }
                    else
                    {
                        m_HighAlarmRaw = value;
                    }
                }
            }
        }

        public override double LowAlarmEng
        {
            get
            {
                if (IsEngRawInversed == true)
                {
                    return (m_HighAlarmEng);
                }
                else
                {
                    return (m_LowAlarmEng);
                }
            }
            set
            {
                if (IsEngRawInversed == true)
                {
                    m_HighAlarmEng = value;
                }
                else
                {
                    m_LowAlarmEng = value;
                }
            }
        }

        /// <summary>
        /// Mirror of HighAlarmRaw: with inversion on, it reads and writes m_HighAlarmRaw.
        /// </summary>
        public override ushort LowAlarmRaw
        {
            get
            {
                if (IsEngRawInversed == true)
                {
                    return (m_HighAlarmRaw);
                }
                else
                {
                    return (m_LowAlarmRaw);
                }
            }
            set
            {
                // Same 0 to 255 gate as HighAlarmRaw, and rejected values are ignored without any
                // error.
                if ((value <= 255) && (value >= 0))
                {
                    if (IsEngRawInversed == true)
                    {
                        m_HighAlarmRaw = value;
                    }
                    else
                    {
                        m_LowAlarmRaw = value;
                    }
                }
            }
        }

        #endregion
    }
}
