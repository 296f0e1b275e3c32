/*
 * Declares document, logger and channel types whose methods do no real lookup. Getters return zero
 * or one shared channel, setters discard their input, and the Get methods report success without
 * changing their ref argument. The public fields are plain data with no checks.
 */
using System;

namespace ACR.PRIVONO.EquationUtility
{
    public class CDocument
    {
        /// <summary>
        /// Ignores GUID, always writes 0 into Val and returns true.
        /// </summary>
        public bool Eqn(string GUID, ref double Val)
        {
            Val = 0;
            return true;
        }
    }

    public class CLogger 
    {
        public string LoggerName;
        public int LoggerType;
        public int NumberOfChannels;
        public double RangeGain;
        public double RangeOffset;
        public double RangeResistor;
        public double RangeSize;
        public double SampleRate;

        private CChannel m_Channel = new CChannel();
        /// <summary>
        /// Every index, valid or not, gets the same CChannel instance, so a change made through one
        /// index shows through all of them.
        /// </summary>
        public CChannel Channel(int i) { return m_Channel; }
        public int GetChannelIndexByNumber(int chNumber) { return 0; }
        public int GetChannelNumberByIndex(int chIndex) { return 0; }
        public double GetChannelReading(int chIndex) { return 0; }

        public void SetExtraProperty(string Name, string Value)
        {
        }
        /// <summary>
        /// Leaves Value unchanged and returns true for any Name.
        /// </summary>
        public bool GetExtraProperty(string Name, ref string Value)
        {
            return true;
        }
    }

    public class CChannel 
    {
        public float AlarmHigh;
        public float AlarmLow;
        public bool AlarmHighEnabled;
        public bool AlarmLowEnabled;
        public string ChannelDescription;
        public bool ChannelEnabled;
        public int ChannelNumber;
        public int ChannelType;
        public int Equation;
        public double ExtCalibration;
        public double FactZero;    
        public double FactSpan;    
        public double HighCalibration;
        public double LowCalibration;
        public double MidCalibration;
        public UInt16 RawReading;
        public double Reading;

        public int GetCompensationChannel() { return 0; }
        public void SetCompensationChannel(int val) { }
        public void SetEngReading(double val) { }

        public void SetExtraProperty(string Name, string Value)
        {
        }
        public bool GetExtraProperty(string Name, ref string Value)
        {
            return true;
        }
    }
}
