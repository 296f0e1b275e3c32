/*
 * Represents one logger channel that starts active with a compensation value of 1 and an alarm
 * object bound to it. It stores low, mid and high calibration points after snapping them to a
 * signed 8-bit step grid. Calibration failures are reported through the shared preferences error
 * prompt instead of being propagated.
 */
using System;
using System.Linq;
using System.Reflection;
using ACR.PRIVONO.TRPublic;
using static ACR.PRIVONO.TRPublic.Preferences;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRDrivers;

namespace ACR.OwlLogger
{
    class COwlChannel : BaseChannel
    {
        #region constructor

        // default constructor
        public COwlChannel()
        {
            Initialize();
        }

        public COwlChannel(OwlLogger argOwlLogger)
        {
            Initialize();
            m_BLogger = argOwlLogger;
            // Runs after Initialize, so the alarm built there is replaced by a new one created
            // after the logger is set.
            this.ChannelAlarm = new COwlChannelAlarm(this);
        }
        #endregion

        #region private method
        private void Initialize()
        {
            m_CompensateChannel = 1;
            m_IsActive = true;

            this.ChannelAlarm = new COwlChannelAlarm(this);
        }
        #endregion

        public override void SetCalibrationValue(double argValue, ChannelCalibrationKey argCalibrationType)
        {
            try
            {
                // Shifts by 128 and scales by 25.6, truncates, caps at 255, then reverses the
                // shift and scale. For example, 1.0 gives 153.6, truncated to 153, and comes back
                // as 25/25.6 = 0.9765625. The largest result is 127/25.6 = 4.9609375. A negative
                // shifted value makes Convert.ToChar throw, so nothing is stored.
                double convertedCalibrationVoltage = (Math.Min((int)Convert.ToChar((int)((argValue * 25.6) + 128)), 255) - 128) / 25.6;
                // Keys other than Low, Mid and High fall through and leave every calibration field
                // unchanged.
                switch (argCalibrationType)
                {
                    case ChannelCalibrationKey.Low:
                        {
                            m_CalibrationLow = convertedCalibrationVoltage;
                            break;
                        }
                    case ChannelCalibrationKey.Mid:
                        {
                            m_CalibrationMid = convertedCalibrationVoltage;
                            break;
                        }
                    case ChannelCalibrationKey.High:
                        {
                            m_CalibrationHigh = convertedCalibrationVoltage;
                            break;
                        }
                }
            }
            catch (Exception exp)
            {
                PrefsSingleton.PromptErrorMsg(exp, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true, false);
            }
        }
    }
}
