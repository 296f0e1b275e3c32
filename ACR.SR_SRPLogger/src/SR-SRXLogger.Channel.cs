/*
 * Models one SRX logger channel on top of BaseChannel. Each of the four calibration points is kept
 * both as the base class's double and as a float copy. The SRX float setters and
 * SetCalibrationValue write both copies, so values updated through them agree up to float
 * precision. The constructors give the channel its own CSRXChannelAlarm and a 12-bit raw range,
 * and the logger constructor also assigns a channel number. ReinitializeRangeGainMapping swaps in
 * a fresh CSRXRangeGainMapping bound to this channel.
 */
using System;
using System.Reflection;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;

namespace ACR.SR_SRPLogger
{
    class CSRXChannel : BaseChannel
    {       
        #region fields
        protected float m_CalibrationExtSRX = 0.0f;
        protected float m_CalibrationHighSRX = 0.0f;
        protected float m_CalibrationLowSRX = 0.0f;
        protected float m_CalibrationMidSRX = 0.0f;
        #endregion


        #region initialization
        public CSRXChannel()
            : base()
        {
            // The alarm receives a back-reference to this channel, which its high/low properties
            // use to reach the logger.
            m_ChannelAlarm = new CSRXChannelAlarm(this);
            m_CalibrationLow = m_CalibrationHigh = m_CalibrationMid = 
                m_CalibrationExt = 0.0;
            m_FactZero = 0.0;
            m_FactSpan = 1;
            m_EquationDescription = "";
            m_Equation = 0;
            // Both numbers start at -1; only the logger constructor replaces the channel number.
            m_ChannelNumber = -1;
            m_CompensateChannel = -1;
            // Raw values span 0 to 0xFFF, which is 0 to 4095.
            m_ValueMax = 0xFFF;
            m_ValueMin = 0;
        }

        public CSRXChannel(SR_SRPLogger argSRXLogger)
            : this()
        {
            m_BLogger = argSRXLogger;
            // The new channel takes the logger's MaximumNumberOfChannels value as its number.
            m_ChannelNumber = argSRXLogger.MaximumNumberOfChannels;
        }
        #endregion

        #region meta functions
        public virtual float CalibrationExtSRX
        {
            get { return m_CalibrationExtSRX; }
            set
            {
                m_CalibrationExtSRX = value;
                // Copies the value into the base double, so code working through BaseChannel sees
                // the same value.
                m_CalibrationExt = m_CalibrationExtSRX;
            }
        }
        public virtual float CalibrationHighSRX
        {
            get { return m_CalibrationHighSRX; }
            set
            {
                m_CalibrationHighSRX = value;
                m_CalibrationHigh = m_CalibrationHighSRX;
            }
        }
        public virtual float CalibrationLowSRX
        {
            get { return m_CalibrationLowSRX; }
            set
            {
                m_CalibrationLowSRX = value;
                m_CalibrationLow = m_CalibrationLowSRX;
            }
        }
        public virtual float CalibrationMidSRX
        {
            get { return m_CalibrationMidSRX; }
            set
            {
                m_CalibrationMidSRX = value;
                m_CalibrationMid = m_CalibrationMidSRX;
            }
        }
        #endregion

        #region functions
        public override void SetCalibrationValue(double argValue,
            ChannelCalibrationKey argCalibrationType)
        {
            try
            {
                // The double goes to the base field unchanged and a float-rounded copy goes to the
                // SRX field. For example, 0.1 is stored as 0.1 and as about 0.100000001f.
                float newValue = (float)argValue;
                ChannelCalibrationKey key = argCalibrationType;
                // A key outside the four calibration points matches no case and changes nothing.
                switch (key)
                {
                    case ChannelCalibrationKey.CalibrationLow:
                        m_CalibrationLow = argValue;
                        m_CalibrationLowSRX = newValue;
                        break;
                    case ChannelCalibrationKey.CalibrationMid:
                        m_CalibrationMid = argValue;
                        m_CalibrationMidSRX = newValue;
                        break;
                    case ChannelCalibrationKey.CalibrationHigh:
                        m_CalibrationHigh = argValue;
                        m_CalibrationHighSRX = newValue;
                        break;
                    case ChannelCalibrationKey.CalibrationExt:
                        m_CalibrationExt = argValue;
                        m_CalibrationExtSRX = newValue;
                        break;
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex,
                    MethodInfo.GetCurrentMethod().Name + BLogger.ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Code, true, false);
            }
        }
        public override void ReinitializeRangeGainMapping()
        {
            try
            {
                // Any previous mapping is discarded, so range and gain settings return to what a
                // new CSRXRangeGainMapping starts with.
                RangeGainMapping =
                    new CSRXRangeGainMapping(this);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex,
                    MethodInfo.GetCurrentMethod().Name + BLogger.ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Code, true, false);
            }
        }
        #endregion
    }
}
