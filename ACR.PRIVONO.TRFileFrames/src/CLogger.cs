using System;
using System.Data;
using System.Threading;
using System.Globalization;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

using ACR.PRIVONO.TRPublic;


namespace ACR.PRIVONO.TRFileFrames
{
    /// <summary>
    /// Collection of CChannel objects that represent our logger.
    /// </summary>
	public class CLogger : ICloneable
	{
		#region Declarations
        private bool m_IsContiguous = false;
        private long m_SerialNumber = 0;
        private string m_LoggerName = "";
        private int m_LoggerType = 0;
        private string m_LoggerLocation = "";
        private int m_NumberOfChannels = 0;
		private double m_SampleRate;
        public Equation OlympiaEqn;
        private DateTime m_StartTime = DateTime.UtcNow;
        private DateTime m_EndTime = DateTime.UtcNow;
        private DateTime m_BackupTime = DateTime.UtcNow;
        private string m_XmlStatus = "";

        private System.Collections.ArrayList m_CompoundLineSources = new System.Collections.ArrayList();
        private System.Collections.ArrayList m_LoggerEquations = new System.Collections.ArrayList();

        private double m_RangeSize = 0;
        private double m_RangeResistor = 0;
        private double m_RangeGain = 0;
        private double m_RangeOffset = 0;

		public CLogger.CChannel[] Channel = null;
        private System.Collections.ArrayList m_RawDataSet = new System.Collections.ArrayList();
        internal bool UseStartTime = true;
        private LoggingMethodKey m_LoggingMethod = LoggingMethodKey.Trend;

   
        private System.Collections.ArrayList m_ExtraProperties = new System.Collections.ArrayList();
        private CultureInfo MyCI = Thread.CurrentThread.CurrentCulture;
        private ResourceManager MyResource = new ResourceManager("ACR.PRIVONO.TRFileFrames.LocString", Assembly.GetExecutingAssembly());

		#endregion

		#region Constructor
        public CLogger()
        {
            try
            {
                OlympiaEqn = new Equation();
                
                //anything less and bad things will happen...
                m_RawDataSet.Capacity = 132000;

                // Extra properties and compound sources start with room for one entry and are
                // grown one entry at a time as they are added.
                m_ExtraProperties.Capacity = 1;
                m_CompoundLineSources.Capacity = 1;
                m_LoggerEquations.Capacity = 8;
            }
            catch (Exception ex)
            {
                throw ex;
            }
		}
		#endregion
		#region Accessors

        public bool IsContiguous
        {
            get { return m_IsContiguous; }
            set { m_IsContiguous = value; }
        }
        public long SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        public string LoggerName
        {
            get { return m_LoggerName; }
            // A '|' becomes a space, and the result is trimmed and cut to 32 characters. A
            // 40-character name keeps its first 32 characters, trimmed again, so it can end up
            // shorter than 32. A null value throws.
            set { m_LoggerName = value.Replace("|", " ").Trim();
            if (m_LoggerName.Length > 32)
            {
                m_LoggerName = m_LoggerName.Substring(0, 32).Trim();
            }
                 }
        }

        public int LoggerType
        {
            get { return m_LoggerType;}
            set { m_LoggerType = value;}
        }

        
        public string LoggerLocation
        {
            get { return m_LoggerLocation; }
            set { 
                  // Same rules as LoggerName: '|' becomes a space, the text is trimmed, and it is
                  // cut to 32 characters and trimmed again.
                  m_LoggerLocation = value.Replace("|"," ").Trim();
                  if (m_LoggerLocation.Length > 32)
                  {
                      m_LoggerLocation = m_LoggerLocation.Substring(0, 32).Trim();
                  }
            }
        }
        
        public double SampleRate
        {
            get {
                return m_SampleRate;
            }
            set {
                m_SampleRate = value;
            }
        }

        public int NumberOfChannels
        {
            get { return m_NumberOfChannels;}
            set {m_NumberOfChannels = value;}
        }

        public int NumberOfSamples
        {
            get {
                // This takes the count from channel 0's engineering data, so at least one channel
                // must exist.
                return Channel[0].engDataSet.Count;
            }
        }

        public DateTime BackupTime
        {
            get { return m_BackupTime; }
            set { m_BackupTime = value; }
        }

        public string XMLStatus
        {
            // Whitespace is trimmed on set. An empty status makes ParseXML return immediately.
            set { m_XmlStatus = value.Trim(); }
            get { return m_XmlStatus; }
        }

        public int NumberOfCompoundLineSources
        {
            get { return m_CompoundLineSources.Count; }
        }

        public int NumberOfEquations
        {
            get { return m_LoggerEquations.Count;}
        }

        public double RangeSize
        {
            get { return m_RangeSize; }
            set { m_RangeSize = value; }
        }

        public double RangeResistor
        {
            get { return m_RangeResistor; }
            set { m_RangeResistor = value; }
        }

        public double RangeGain
        {
            get { return m_RangeGain; }
            set { m_RangeGain = value; }
        }

        public double RangeOffset
        {
            get { return m_RangeOffset; }
            set { m_RangeOffset = value; }
        }

        public System.Collections.ArrayList RawDataSet
        {
            get { return m_RawDataSet; }
            set { m_RawDataSet = value;}
        }

        public int RawDataSize
        {
            get { return m_RawDataSet.Count; }
        }

        public LoggingMethodKey LoggingMethod
        {
            get { return m_LoggingMethod; }
            set { m_LoggingMethod = value; }
        }
        public System.Collections.ArrayList recursiveEquCalls = new System.Collections.ArrayList();      
		#endregion
		#region Methods
        public void SetStartTime(DateTime val)
        {
            m_StartTime = val;
        }

        public DateTime GetStartTime()
        {
            return m_StartTime;
        }

        public void SetEndTime(DateTime val)
        {
            m_EndTime = val;
        }

        public DateTime GetEndTime()
        {
            return m_EndTime;
        }
        /// <summary>
        /// Creates an additional logger property.
        /// </summary>
        /// <param name="Name">Property name.</param>
        /// <param name="Value">Property value.</param>
        /// <remarks>Sets the extra logger property.
        /// On the first call to SetExtraProperty, property list is expanded by one.
        /// Call SetExtraProperty again with the same name to set the new value.</remarks>
        public void SetExtraProperty(string Name, string Value)
        {
            for (int i = 0; i < m_ExtraProperties.Count; i++)
            {
                if (((struExtraProperties)m_ExtraProperties[i]).name == Name)
                {
                    ((struExtraProperties)m_ExtraProperties[i]).Value = Value;
                    return;
                }
            }

            struExtraProperties Extra = new struExtraProperties(Name, Value);

            // Growing capacity to exactly Count+1 and trimming afterwards keeps the list's
            // capacity equal to its count.
            m_ExtraProperties.Capacity = m_ExtraProperties.Count + 1;
            m_ExtraProperties.Add(Extra);
            m_ExtraProperties.TrimToSize();
        }

        /// <summary>
        /// Returns an extra logger property.
        /// </summary>
        /// <param name="Name">Name of the property to return.</param>
        /// <param name="Value">Returned value of the property or empty if property is not found.</param>
        /// <returns></returns>
        public bool GetExtraProperty(string Name, ref string Value)
        {
            bool ret = false;

            // Value is reset to empty first, so it is "" whenever false is returned.
            Value = "";

            // There is no break, so if duplicate names were present, the last match would win.
            // SetExtraProperty itself never adds a duplicate name.
            for (int i = 0; i < m_ExtraProperties.Count; i++)
            {
                if (((struExtraProperties)m_ExtraProperties[i]).name == Name)
                {
                    ret = true;
                    Value = ((struExtraProperties)m_ExtraProperties[i]).val;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns an extra logger property by its index.
        /// </summary>
        /// <param name="Index">0 based index of the property.</param>
        /// <param name="Name">Name of the propert to return.</param>
        /// <param name="Value">Returned value of the property or empty if index is out of range.</param>
        /// <returns></returns>
        public bool GetExtraProperty(int Index, ref string Name, ref string Value)
        {
            // Index is 0-based. Name and Value are left unchanged when false is returned.
            if (Index < m_ExtraProperties.Count)
            {
                Value = ((struExtraProperties)m_ExtraProperties[Index]).val;
                Name = ((struExtraProperties)m_ExtraProperties[Index]).name;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the number of extra logger properties.
        /// </summary>
        /// <returns></returns>
        public int GetExtraPropertyCount()
        {
            return m_ExtraProperties.Count;
        }

        /// <summary>
        /// Clears out the ExtraProperties array
        /// </summary>
        public void ClearExtraProperties()
        {
            m_ExtraProperties.Clear();
        }
        /// <summary>
        /// Sets the current reading for the logger.
        /// </summary>
        /// <param name="arrayVal">A ushort array of which each element in the array is the equivalent reading of that channel about the logger.</param>
        /// <returns></returns>
        public bool SetLoggerRealtimeRawData(ushort[] arrayVal)
        {
            bool ret = false;

            try
            {
                // The array must hold exactly one value per channel, in channel-index order.
                // Otherwise nothing is changed and false is returned.
                if( arrayVal.Length != m_NumberOfChannels)
                {
                    return ret;
                }
                
                for (int i = 0; i < m_NumberOfChannels; i++)
                {
                    // Setting RawReading marks each channel as updated, so the next
                    // GetChannelReading recalculates it.
                    Channel[i].RawReading = arrayVal[i];
                }

                // The result of the equation handler becomes the return value. Any exception is
                // turned into false.
                ret = OlympiaEqn.ChannelBangCalculate();
            }
            catch (Exception )
            {
                ret = false;
            }
            return ret;
        }


        /// <summary>
        /// Returns the current engineering reading of this logger in double values.
        /// </summary>
        /// <returns>double array.</returns>
        public double[] GetLoggerRealtimeDoubles()
        {
            double[] val = new double[m_NumberOfChannels];

            for (int i = 0; i < m_NumberOfChannels; i++)
            {
                val[i] = Channel[i].Reading;
            }
            return val;
        }

        /// <summary>
        /// Returns the current state of the logger in string format including channel's units.
        /// </summary>
        /// <returns>String array.</returns>
        public string[] GetLoggerRealtimeStrings()
        {
            string[] val = new string[m_NumberOfChannels];
            for (int i = 0; i < m_NumberOfChannels; i++)
            {
                if( ! Channel[i].Show)
                {
                    // Hidden channels show the localized "Inactive" text instead of a value.
                    val[i] = MyResource.GetString("Inactive", MyCI);
                }
                else if (Channel[i].EquationGUID.Length > 0)
                {
                    // "F" plus Precision gives fixed decimals. With a reading of 23.456 and
                    // Precision 2, the output is "23.46" followed by a space and the unit symbol.
                    val[i] = (Channel[i].Reading).ToString("F" + Channel[i].Precision.ToString()) + " " + Channel[i].SubUnitSymbol;
                }
                else
                {//no equation found !?
                    // Without an equation GUID, the reading is shown with no decimals inside the
                    // localized "EqnNotFound" text.
                    val[i] = string.Format(MyResource.GetString("EqnNotFound", MyCI), Channel[i].Reading.ToString("F0"));
                }
            }
            return val;
        }

        /// <summary>
        /// Fill a structure of type StruRealtimeLogger with this Logger's realtime data
        /// </summary>
        /// <param name="realtimeInfo"></param>
        /// <returns></returns>
        public bool SetRealtimeInfo(ref SRealtimeLogger realtimeInfo)
        {
            bool ret = false;
            try
            {
                realtimeInfo.Channels = new SRealtimeChannel[m_NumberOfChannels];
                realtimeInfo.FormattedValues = new string[m_NumberOfChannels];
                for (int i = 0; i < m_NumberOfChannels; i++)
                {
                    //Get formatted strings for the channels
                    if (!Channel[i].Show)
                    {
                        realtimeInfo.FormattedValues[i] = MyResource.GetString("Inactive", MyCI);
                    }
                    else if (Channel[i].EquationGUID.Length > 0)
                    {
                        realtimeInfo.FormattedValues[i] = (Channel[i].Reading).ToString("F" + Channel[i].Precision.ToString()) + " " + Channel[i].SubUnitSymbol;
                    }
                    else
                    {//no equation found !?
                        // This formats like GetLoggerRealtimeStrings but also passes the equation
                        // number as a second argument to the resource text.
                        realtimeInfo.FormattedValues[i] = string.Format(MyResource.GetString("EqnNotFound", MyCI), Channel[i].Reading.ToString("F0"), Channel[i].Equation);
                    }

                    realtimeInfo.Channels[i].FormattedValue = realtimeInfo.FormattedValues[i];
                    realtimeInfo.Channels[i].Reading = Channel[i].Reading;
                    realtimeInfo.Channels[i].AlarmHighEnabled = Channel[i].AlarmHighEnabled;
                    realtimeInfo.Channels[i].AlarmLowEnabled = Channel[i].AlarmLowEnabled;
                    realtimeInfo.Channels[i].AlarmHigh = Channel[i].AlarmHigh;
                    realtimeInfo.Channels[i].AlarmLow = Channel[i].AlarmLow;
                    realtimeInfo.Channels[i].ChannelEnabled = Channel[i].ChannelEnabled;
                    // The alarm condition is always reset to clear here. Alarm evaluation is not
                    // done by this method.
                    realtimeInfo.Channels[i].AlarmCondition = AlarmConditionKey.AlarmClear;
                }
                // True only when at least one channel was filled. Any exception leaves it false.
                if (m_NumberOfChannels > 0)
                {
                    ret = true;
                }
            }
            catch (Exception )
            {
            }
            return ret;
        }

        /// <summary>
        /// Sets the alarm value for the logger channel referred to by ChannelNumber.
        /// </summary>
        /// <param name="aa_ChNumber">Number of the logger channel.</param>
        /// <param name="aa_IsLowAlarm">Indicates of value should be applied to the channels LOW alarm, if false then value is sets the channels HIGH alarm.</param>
        /// <param name="aa_AlarmValue">The value that the alarm should be set at.</param>
        /// <returns></returns>
        public bool SetAlarmInfo(int aa_ChNumber, bool aa_IsLowAlarm, float aa_AlarmValue)
        {
            bool ret = false;

            try
            {
                for (int i = 0; i < m_NumberOfChannels; i++)
                {
                    // Only the first channel whose number matches is changed. It returns false
                    // when no channel has that number.
                    if (Channel[i].ChannelNumber == aa_ChNumber)
                    {
                        if (aa_IsLowAlarm == true)
                        {
                            Channel[i].AlarmLow = aa_AlarmValue;
                            ret = true;
                            break;
                        }
                        else
                        {
                            Channel[i].AlarmHigh = aa_AlarmValue;
                            ret = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return ret;
        }
        public void AddRawUShorts(UInt16 val)
        {
            m_RawDataSet.Add(val);
        }

        /// <summary>
        /// Raw and engineering data are cleared, but channels, equations and properties are kept.
        /// </summary>
        public void ClearData()
        {
            m_RawDataSet.Clear();

            for (int i = 0; i < m_NumberOfChannels; i++)
            {
                Channel[i].engDataSet.Clear();
            }
        }

        /// <summary>
        /// Trims our dataset
        /// not for call on live loggers only saved/restored datasets
        /// </summary>
        public void TrimData()
        {
            m_RawDataSet.TrimToSize();

            for (int i = 0; i < m_NumberOfChannels; i++)
            {
                Channel[i].engDataSet.TrimToSize();
            }
        }

        /// <summary>
        /// Add a new data element to the queue for the logger. Once a full set of
        /// channel readings has been added, the data is immediately calculated.
        /// </summary>
        /// <param name="val"></param>
        /// <remarks>
        /// 
        /// WARNING - this routine will only work if the data is passed in the correct 
        /// order
        /// 
        /// That is
        ///    Do while we are still reading
        ///        For i as integer = 0 to NumberOfChannels
        ///            logger.AddRawData(RawData)
        ///        Next
        ///     Loop
        ///     
        ///     NOT
        ///     Do while we are still reading
        ///        AddRawData(RawData)
        ///     Loop
        ///     
        /// </remarks>        
        public void AddRawData(UInt16 val)
        {
            m_RawDataSet.Add(val);

            //we need to scale and calc our data
            if ((m_RawDataSet.Count % m_NumberOfChannels) == 0)
            {
                CalculateEngArrayList();
            }
        }

        /// <summary>
        /// Add new interleaved data to the queue for the logger. After adding the data
        /// the data is immediately calculated.
        /// </summary>
        /// <param name="arrayVal"></param>
        public void AddRawData(UInt16[] arrayVal)
        {
            for (int i = 0; i < arrayVal.Length; i++)
            {
                m_RawDataSet.Add(arrayVal[i]);
            }
            // This calculates once after the whole array is appended. The array is expected to
            // hold whole interleaved rows.
            CalculateEngArrayList();
        }

        public bool GetRawData(Int32 Index, ref UInt16 Val)
        {
            bool ret = false;
            if ((Index >= 0) && (Index < m_RawDataSet.Count))
            {
                ret = true;
                Val = (UInt16)m_RawDataSet[Index];
            }
            return ret;

        }        


        private void CalculateEngArrayList()
        {
            OlympiaEqn.ChannelBlockCalculate();
        }

        /// <summary>
        /// Returns the current engineering reading for the specified channel.
        /// </summary>
        /// <param name="chIndex">Channel's index starting from 0.</param>
        /// <returns>Reading for the channel as a double value. If the channel is disabled an exception is thrown.</returns>
        /// <remarks>When the channel's raw reading has been updated a calculation is done and returned back,
        /// otherwise the last engineering reading is returned.</remarks>
        public double GetChannelReading(int chIndex)
        {
            int tempChannel, tempChIndex;
            double tempValue, engVal = 0;
            bool ret;
            string sMsg;
            Exception eMsg;

            string sAss;
            int j;
            Exception e;
            int tempReturnChannel;
            string sCompMsg;
            Exception eComp;
            string sCalcMsg;
            Exception eCalc;
            double readingVal;

            try
            {
                engVal = 0f;

                // A disabled channel always throws after tracing the message. Callers must check
                // ChannelEnabled or catch the exception; no zero is returned.
                if (Channel[chIndex].ChannelEnabled == false)
                {
                    string str = "{0} : {1}{2}: {3}";
                    object[] args = new object[] { MyResource.GetString("ChannelDisabled", MyCI), MyResource.GetString("Channel", MyCI), chIndex, MyResource.GetString("ZeroValueReturn", MyCI) };
                    sMsg = string.Format( str, args);
                    eMsg = new Exception(sMsg);
                    Preferences.PrefsSingleton.PromptMsg(base.GetType().Name, sMsg, OutputKey.TraceError);
                    throw eMsg;
                }

                // When the raw value has not changed since SetEngReading, the cached engineering
                // value is returned without recalculating.
                if (Channel[chIndex].rawUpdated == false)
                {
                    readingVal = Channel[chIndex].Reading;
                }
                else
                {
                    for (int k = 0; k < this.recursiveEquCalls.Count && this.recursiveEquCalls.Count > 1; k++)
                    {
                        if (chIndex == ((int)this.recursiveEquCalls[k]))
                        {
                            sAss = string.Format("{0}", MyResource.GetString("RecursiveCall", MyCI));
                            sAss = sAss + string.Format(": {0}:", MyResource.GetString("EquCallSequence", MyCI));
                            for (j = 0; j < this.recursiveEquCalls.Count; j++)
                            {
                                sAss = sAss + string.Format("{0}{1}->", MyResource.GetString("Channel", MyCI), (int)this.recursiveEquCalls[j]);
                            }
                            sAss = sAss + string.Format("{0}{1}", MyResource.GetString("Channel", MyCI), chIndex);
                            e = new Exception(sAss);
                            Preferences.PrefsSingleton.PromptMsg(base.GetType().Name, sAss, OutputKey.TraceError);
                            throw e;
                        }
                    }
                    this.recursiveEquCalls.Add(chIndex);

                    tempChannel = Channel[chIndex].GetCompensationChannel();
                    tempChIndex = GetChannelIndexByNumber(tempChannel);
                    if ((((tempChIndex < 0) || (tempChIndex >= this.NumberOfChannels)) || (tempChIndex == chIndex)))
                    {
                        tempValue = 25f;
                    }
                    else
                    {
                        tempReturnChannel = Channel[tempChIndex].GetCompensationChannel();
                        if (tempReturnChannel == Channel[chIndex].ChannelNumber)
                        {
                            sCompMsg = string.Format("{0}", MyResource.GetString("RecursiveCall", MyCI));
                            sCompMsg = sCompMsg + string.Format(": {0}:", MyResource.GetString("EquCallSequence", MyCI));
                            sCompMsg = sCompMsg + string.Format("{0}{1}->", MyResource.GetString("Channel", MyCI), chIndex);
                            sCompMsg = sCompMsg + string.Format("{0}{1}->", MyResource.GetString("Channel", MyCI), tempChIndex);
                            sCompMsg = sCompMsg + string.Format("{0}{1}", MyResource.GetString("Channel", MyCI), chIndex);

                            eComp = new Exception(sCompMsg);
                            Preferences.PrefsSingleton.PromptMsg(base.GetType().Name, sCompMsg, OutputKey.TraceError);
                            throw eComp;
                        }
                        tempValue = this.GetChannelReading(tempChIndex);
                    }

                    ret = OlympiaEqn.Calculate(chIndex, Channel[chIndex].RawReading, tempValue, ref engVal);
                    if (!ret)
                    {
                        sCalcMsg = string.Format("{0}", MyResource.GetString("EquCalculateFailure"));
                        Preferences.PrefsSingleton.PromptMsg(base.GetType().Name, sCalcMsg, OutputKey.TraceError);
                        eCalc = new Exception(sCalcMsg);
                        throw eCalc;
                    }
                    else
                    {
                        readingVal = engVal;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return readingVal;
        }

        /// <summary>
        /// Returns our actual (as seen by the logger) channel number
        /// From the channel index.
        /// </summary>
        /// <param name="chIndex">0-based channel index.</param>
        /// <returns>Channel number.</returns>
        public int GetChannelNumberByIndex(int chIndex)
        {
            int Val = 0;

            try
            {
                Val = Channel[chIndex].ChannelNumber;
            }
            catch (Exception e)
            {
                Val = 0;
                Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TraceError, true, false);
            }

            return Val;
        }
        /// <summary>
        /// Gets the index of a channel from it's number. Each channel has an index number from 0 to n and also has an actual number. (Channel "2" is sitting at an index of "1")
        /// </summary>
        /// <param name="chNumber"></param>
        /// <returns></returns>
        public int GetChannelIndexByNumber(int chNumber)
        {
            int Idx = -1;

            for (int i = 0; i < m_NumberOfChannels; i++)
            {
                if (Channel[i].ChannelNumber == chNumber)
                {
                    Idx = i;
                    break;
                }
            }
            return Idx;
        }

        /// <summary>
        /// Recalculates the engineering data by emptying all the engineering data arrays
        /// then reparsing the raw data to emit eng data anew
        /// </summary>
        /// <returns>success or failure</returns>
        public bool RecalculateEngineeringData()
        {
            bool Ret = true;

            try
            {
                for (int i = 0; i < m_NumberOfChannels; i++)
                {
                    Channel[i].engDataSet.Clear();
                }

                if (m_LoggerType != 0)
                {
                    CalculateEngArrayList();
                }
            }
            catch (Exception err)
            {
                Ret = false;
                throw new Exception(MyResource.GetString("EqnFail", MyCI));
            }

            return Ret;
        }

        /// <summary>
        /// Sets our current logger in the equation handler
        /// </summary>
        /// <returns>success or failure</returns>
        /// 
        public bool SetCurrentEquationLogger()
        {
            bool Ret = true;

            try
            {
                Ret = OlympiaEqn.SetLogger(this);
            }
            catch (Exception err)
            {
                Ret = false;
                throw new Exception(MyResource.GetString("EqnFail", MyCI));
            }

            return Ret;
        }

        /// <summary>
        /// Creates an additional logger channel.
        /// </summary>
        /// <returns></returns>
        /// <remarks>On call to AddChannel, channel list is expanded by one.</remarks>
        public int AddChannel()
        {
            CChannel[] temp = new CChannel[m_NumberOfChannels + 1];
            if(Channel!=null)
            {
                Channel.CopyTo(temp, 0);
            }
            Channel = temp;
            Channel[m_NumberOfChannels] = new CChannel();
            return m_NumberOfChannels++;
        }

        internal void TrimArrayLists()
        {
            m_LoggerEquations.TrimToSize();
            m_ExtraProperties.TrimToSize();
            m_RawDataSet.TrimToSize();
        }


        /// <summary>
        /// Removes a list of all the compound lines in the project
        /// </summary>
        public void ClearCompoundInformation()
        {
            m_CompoundLineSources.Clear();
        }

        /// <summary>
        /// Add a line source count to our list of compound line sources
        /// </summary>
        /// <param name="CompoundLineInfo">a structure containing the information</param>
        public void AddCompoundLineInfo(CCompoundLineInfo CompoundLineInfo)
        {
            // Contains uses the type's Equals, so an entry equal to one already stored is not
            // added twice.
            if (!m_CompoundLineSources.Contains(CompoundLineInfo))
            {
                m_CompoundLineSources.Add(CompoundLineInfo);
                m_CompoundLineSources.TrimToSize();
            }
        }

        /// <summary>
        /// Checks to see if an object accepting a line source exists in our compund information and indicates how many lines are attached if found
        /// </summary>
        /// <param name="SourceNumber">the object which accepts a line source</param>
        /// <param name="CompoundLineInfo">the structure containing the line source information</param>
        /// <returns>pass or fail</returns>
        public bool GetCompoundLineInfo(int SourceNumber, ref CCompoundLineInfo CompoundLineInfo)
        {
            bool Ret = false;

            for (int i = 0; i < m_CompoundLineSources.Count; i++)
            {
                if (((CCompoundLineInfo)m_CompoundLineSources[i]).SourceNumber == SourceNumber)
                {
                    Ret = true;
                    CompoundLineInfo = ((CCompoundLineInfo)m_CompoundLineSources[i]);
                    break;
                }
            }

            return Ret;
        }

        /// <summary>
        /// Checks to see if an object accepting a line source exists in our compund information based on an index number and indicates how many lines are attached if found
        /// </summary>
        /// <param name="Index">index of the line source information</param>
        /// <param name="CompoundLineInfo">the structure containing the line source information</param>
        /// <returns>pass or fail</returns>
        public bool GetCompoundLineInfoByIndex(int Index, ref CCompoundLineInfo CompoundLineInfo)
        {
            // Index is 0-based. The reference is left unchanged when false is returned.
            bool Ret = false;

            if ((Index >= 0) && (Index <= m_CompoundLineSources.Count - 1))
            {
                Ret = true;
                CompoundLineInfo = ((CCompoundLineInfo)m_CompoundLineSources[Index]);
            }

            return Ret;
        }

        /// <summary>
        /// Removes a logger's equations and reinitializes the object
        /// </summary>
        public void ClearEquations()
        {
            m_LoggerEquations.Clear();
        }

        /// <summary>
        /// Add an equation to a logger
        /// </summary>
        /// <param name="EquationInfo">Structure containing the equation description</param>
        /// <returns>Always Success</returns>
        public bool AddEquation(CEquationInfo EquationInfo)
        {
            bool Ret = true;
            //Extend the method to make sure it doesn't already exist!
            CEquationInfo TmpEquationInfo = new CEquationInfo();
            bool Exists = GetEquation(EquationInfo.EquationGUID, ref TmpEquationInfo);
            if (Exists == false)
            {
                TmpEquationInfo = EquationInfo;
            }
            else
            {
                //equation already exists... check the source
                //only check non-factory/non-embedded equations
                if (EquationInfo.EquationFactory == false)
                {
                    if (EquationInfo.EquationSource != TmpEquationInfo.EquationSource)
                    {
                        string sMsg = String.Format(MyResource.GetString("eqnSource", MyCI), "\n\n", '\n', '\n');
                        DialogResult YesNoRes = MessageBox.Show(sMsg, Preferences.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        // Pending window messages are pumped after the dialog closes.
                        Application.DoEvents();

                        if (YesNoRes == DialogResult.Yes)
                        {
                            Exists = true;
                        }
                        else
                        {
                            //Replace the stored equation with the new one
                            RemoveEquation(EquationInfo.EquationGUID);
                            Exists = false;
                            TmpEquationInfo = EquationInfo;
                        }
                    }
                }
            }

            if (Exists == false)
            {
                m_LoggerEquations.Add(TmpEquationInfo);
                m_LoggerEquations.TrimToSize();
            }
            return Ret;
        }

        /// <summary>
        /// Removes an equation from our list of equations in a logger
        /// </summary>
        /// <param name="GUID">InternalName of the object we want to remove</param>
        /// <returns>pass or fail</returns>
        public bool RemoveEquation(string GUID)
        {
            bool Ret = false;

            for (int i = 0; i < m_LoggerEquations.Count; i++)
            {
                if (((CEquationInfo)m_LoggerEquations[i]).EquationGUID == GUID)
                {
                    m_LoggerEquations.RemoveAt(i);
                    Ret = true;
                    break;
                }
            }
            return Ret;
        }

        /// <summary>
        /// Return a structure of an equation based on it's index #
        /// </summary>
        /// <param name="Index">Index count of the equation wanted</param>
        /// <param name="EquationInfo">Strucuture containing the equation</param>
        /// <returns>pass or fail</returns>
        public bool GetEquation(int Index, ref CEquationInfo EquationInfo)
        {
            bool Ret = false;

            if ((Index >= 0) && (Index <= m_LoggerEquations.Count - 1))
            {
                Ret = true;
                EquationInfo = ((CEquationInfo)m_LoggerEquations[Index]);
            }

            return Ret;
        }

        /// <summary>
        /// Return a structure of an equation based on it's internal GUID
        /// </summary>
        /// <param name="GUID">InternalName of the equation we want to retrieve</param>
        /// <param name="EquationInfo">Structure containing the equation</param>
        /// <returns>pass or fail</returns>
        public bool GetEquation(string GUID, ref CEquationInfo EquationInfo)
        {
            bool Ret = false;

            for (int i = 0; i < m_LoggerEquations.Count; i++)
            {
                if (((CEquationInfo)m_LoggerEquations[i]).EquationGUID == GUID)
                {
                    EquationInfo = ((CEquationInfo)(m_LoggerEquations[i]));
                    Ret = true;
                    break;
                }
            }
            return Ret;
        }

        /// <summary>
        /// Checks to see if an equation by a specified GUID is already in use in the logger
        /// </summary>
        /// <param name="GUID">Equation GUID to search for</param>
        /// <returns>pass or fail</returns>
        public bool CheckEquation(string GUID)
        {
            return CheckEquation(false,GUID, "");
        }

        public bool CheckEquation(string GUID, string Source)
        {
            return CheckEquation(true, GUID, Source);

        }

        /// <summary>
        /// Checks whether an equation GUID is stored. When CompareSource is set, a non-factory
        /// equation must also have the same source. A factory equation matches on GUID alone.
        /// </summary>
        private bool CheckEquation(bool CompareSource, string GUID, string Source)
        {
            bool Ret = false;

            for (int i = 0; i < m_LoggerEquations.Count; i++)
            {
                if (GUID == ((CEquationInfo)m_LoggerEquations[i]).EquationGUID)
                {
                    if (CompareSource == true)
                    {
                        if (((CEquationInfo)m_LoggerEquations[i]).EquationFactory == false)
                        {
                            Ret = ((CEquationInfo)m_LoggerEquations[i]).EquationSource == Source;
                        }
                        else
                        {
                            Ret = true;
                        }
                    }
                    else
                    {
                        Ret = true;
                    }
                    break;

                }
            }
            return Ret;
        }
        /// <summary>
        /// Parses the XML of a file.
        /// </summary>
        /// <param name="Method">ParseOptionsKey enumerator that determines what parts of the XML should be parsed.</param>
        /// <returns>True if XML was parsed successfully, false otherwise.</returns>
        public bool ParseXML(ParseOptionsKey Method)
        {
            bool ret = true;
            struParse StrucParse = new struParse();

            System.Xml.XmlNode XmlNode;

			XmlDocument XMLDoc = new XmlDocument();

			if(XMLStatus.Length == 0)
			{
                return ret;
			}

			try
			{
                if ((Method == ParseOptionsKey.LoadAll) || (Method == ParseOptionsKey.LoadForRealtime))
                {
                    // When Channel is still null, there is nothing to clear. AddChannel then
                    // starts from NumberOfChannels as it stands.
                    if (Channel != null)
                    {
                        ClearEquations();
                        ClearExtraProperties();
                        ClearData();
                        Channel = null;
                        m_NumberOfChannels = 0;
                    }
                }
                else if (Method == ParseOptionsKey.LoadExtra)
                {
                    ClearExtraProperties();
                    for (int j2 = 0; j2 < m_NumberOfChannels; j2++)
                    {
                        Channel[j2].ClearExtraProperties();
                    }
                }

			    // Only the children of the document's first node are traversed. Traversal stops at
			    // the first child that fails.
			    XMLDoc.LoadXml(XMLStatus);
			    XmlNode = XMLDoc.FirstChild;

                if (XmlNode.HasChildNodes)
                {
                    for (int k2 = 0; k2 < XmlNode.ChildNodes.Count; k2++)
                    {
                        ret = TraverseXML(XmlNode.ChildNodes[k2], Method, ref StrucParse);
                        if (!ret)
                        {
                            break;
                        }
                    }
                }

			}
			catch(Exception e)
			{
                ret = false;
                Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TraceError, true, false);

            }
            return ret;
        }

		/// <summary>
		/// Walks one XML node and its descendants. The per-channel fields rely on document order. A
		/// "Channel" element must set the number first. Its "Enabled" element then creates the
		/// channel and records its index in StrucParse. Only after that do the later fields
		/// (Description, alarms, calibration and so on) land on that channel. When pChannelEnabled
		/// is false, those later fields are skipped.
		/// </summary>
		private bool TraverseXML(System.Xml.XmlNode myNode, ParseOptionsKey Method, ref struParse StrucParse)
        {
            bool ret = true;
            bool DoContinue = ((Method == ParseOptionsKey.LoadAll) || (Method == ParseOptionsKey.LoadForRealtime));

            try
			{
                if (myNode.NodeType == XmlNodeType.Element)
                {

                    if (myNode.Name == "SN")
                    {
                        // Numbers and OLE-automation dates here are parsed with the current thread
                        // culture, so decimal separators in the stored XML must match it. A parse
                        // failure is caught below and makes the whole parse return false.
                        if (DoContinue == true) {SerialNumber = Int64.Parse(myNode.InnerText);}
                    }
                    else if (myNode.Name == "Name")
                    {
                        if (DoContinue == true) {LoggerName = myNode.InnerText;}
                    }
                    else if (myNode.Name == "Type")
                    {
                        if (DoContinue == true) {LoggerType = Int32.Parse(myNode.InnerText);}
                    }
                    else if (myNode.Name == "SampleRate")
                    {
                        if (DoContinue == true) {SampleRate= double.Parse(myNode.InnerText);}
                    }
                    else if (myNode.Name == "StartTime")
                    {
                        if (DoContinue == true) {SetStartTime(DateTime.FromOADate(double.Parse(myNode.InnerText)));}
                    }
                    else if (myNode.Name == "EndTime")
                    {
                        if (DoContinue == true) {SetEndTime(DateTime.FromOADate(double.Parse(myNode.InnerText)));}
                    }
                    else if (myNode.Name == "UseStartTime")
                    {
                        // Only the exact text "1", after trimming, means true; anything else is
                        // false.
                        if (DoContinue == true) { UseStartTime = ((myNode.InnerText.Trim()=="1")?       true:  false);}
                    }
                    else if (myNode.Name == "BackupTime")
                    {
                        if (DoContinue == true) {BackupTime = DateTime.FromOADate(Double.Parse(myNode.InnerText));}
                    }
                    else if (myNode.Name == "RangeSize")
                    {
                        if (DoContinue == true) {RangeSize=Double.Parse(myNode.InnerText);}
                    }
                    else if (myNode.Name == "RangeResistor")
                    {
                        if (DoContinue == true) {RangeResistor=Double.Parse(myNode.InnerText);}
                    }
                    else if (myNode.Name == "RangeGain")
                    {
                        if (DoContinue == true) {RangeGain=Double.Parse(myNode.InnerText);}
                    }
                    else if (myNode.Name == "RangeOffset")
                    {
                        if (DoContinue == true) {RangeOffset=Double.Parse(myNode.InnerText);}
                    }
                    else if (myNode.Name == "EnabledChannels")
                    {
                        //Obsolete element, ignored
                    }
                    else if (myNode.Name == "Extra")
                    {
                        if ((DoContinue == true) || (Method == ParseOptionsKey.LoadExtra))
                        {
                            for (int m = 0; m < myNode.ChildNodes.Count; m++)
                            {
                                SetExtraProperty(myNode.ChildNodes[m].Name, myNode.ChildNodes[m].InnerXml);
                            }
                        }
                        // Moving to the last child means the generic recursion below descends only
                        // into that child's children. The property elements themselves are not
                        // read again as logger or channel fields.
                        myNode = myNode.LastChild;
                    }
#region ChannelInfo
                    else if (myNode.Name == "Channel")
                    {
                        StrucParse.pChannelNumber = Int32.Parse(myNode.Attributes["Number"].Value);
                    }
                    else if (myNode.Name == "Enabled")
                    {
                        StrucParse.pChannelEnabled = Boolean.Parse(myNode.InnerText);

                        if (DoContinue == true)
                        {
                            // In a full load, only enabled channels get a CChannel, so indexes are
                            // dense and need not match channel numbers. In a realtime load, every
                            // channel is created.
                            if ((Method == ParseOptionsKey.LoadForRealtime) || (StrucParse.pChannelEnabled == true))
                            {
                                StrucParse.pChannelIndex = AddChannel();
                                Channel[StrucParse.pChannelIndex].ChannelNumber = StrucParse.pChannelNumber;

                                // For realtime, the stored enabled flag moves into Show.
                                // pChannelEnabled is then forced true so that a hidden channel's
                                // remaining fields still load.
                                if (Method == ParseOptionsKey.LoadForRealtime)
                                {
                                    Channel[StrucParse.pChannelIndex].Show = StrucParse.pChannelEnabled;
                                    StrucParse.pChannelEnabled = true;
                                }

                                // ChannelEnabled follows Show. In a full load, Show keeps its
                                // default of true, so every created channel is enabled.
                                Channel[StrucParse.pChannelIndex].ChannelEnabled = Channel[StrucParse.pChannelIndex].Show;
                            }
                        }
                        else
                        {
                            StrucParse.pChannelIndex = GetChannelIndexByNumber(StrucParse.pChannelNumber);
                            if (StrucParse.pChannelIndex < 0)
                            {
                                StrucParse.pChannelEnabled = false;
                            }
                        }
                    }
                    else if (myNode.Name == "Description")
                    {
                        if ((DoContinue == true) && (StrucParse.pChannelEnabled == true))
                        {
                            Channel[StrucParse.pChannelIndex].ChannelDescription = myNode.InnerText.Trim();
                        }
                    }
                    else if (myNode.Name == "ChType")
                    {
                        if ((DoContinue == true) && (StrucParse.pChannelEnabled == true))
                        {
                            Channel[StrucParse.pChannelIndex].ChannelType = Int32.Parse(myNode.InnerText);
                        }
                    }
                    else if (myNode.Name == "Equation")
                    {
                        if ((DoContinue == true) && (StrucParse.pChannelEnabled == true))
                        {
                            Channel[StrucParse.pChannelIndex].Equation = Int32.Parse(myNode.InnerText);
                        }
                    }
                    else if (myNode.Name == "AlarmLowEnabled")
                    {
                        if ((DoContinue == true) && (StrucParse.pChannelEnabled == true))
                        {
                            Channel[StrucParse.pChannelIndex].AlarmLowEnabled = Boolean.Parse(myNode.InnerText);
                        }
                    }
                    else if (myNode.Name == "AlarmLow")
                    {
                        
                        if ((DoContinue == true) && (StrucParse.pChannelEnabled == true))
                        {
                            Channel[StrucParse.pChannelIndex].AlarmLow=Single.Parse(myNode.InnerText);
                        }
                    }
                    else if (myNode.Name == "AlarmHighEnabled")
                    {
                        
                        if ((DoContinue == true) && (StrucParse.pChannelEnabled == true))
                        {
                            Channel[StrucParse.pChannelIndex].AlarmHighEnabled = Boolean.Parse(myNode.InnerText);
                        }
                    }
                    else if (myNode.Name == "AlarmHigh")
                    {
                        if ((DoContinue == true) && (StrucParse.pChannelEnabled == true))
                        {
                            Channel[StrucParse.pChannelIndex].AlarmHigh = Single.Parse(myNode.InnerText);
                        }
                    }
                    else if (myNode.Name == "Low")
                    {
                        // Calibration values are also read in LoadCalibration mode. In that mode
                        // no channels are created, so values go to existing channels.
                        if (((DoContinue == true)||(Method==ParseOptionsKey.LoadCalibration)) && (StrucParse.pChannelEnabled == true))
                        {
                            Channel[StrucParse.pChannelIndex].LowCalibration=Double.Parse(myNode.InnerText);
                        }
                    }
                    else if (myNode.Name == "Mid")
                    {
                        if (((DoContinue == true) || (Method == ParseOptionsKey.LoadCalibration)) && (StrucParse.pChannelEnabled == true))
                        {
                            Channel[StrucParse.pChannelIndex].MidCalibration = Double.Parse(myNode.InnerText);
                        }
                    }
                    else if (myNode.Name == "High")
                    {
                        if (((DoContinue == true) || (Method == ParseOptionsKey.LoadCalibration)) && (StrucParse.pChannelEnabled == true))
                        {
                            Channel[StrucParse.pChannelIndex].HighCalibration = Double.Parse(myNode.InnerText);
                        }
                    }
                    else if (myNode.Name == "Ext")
                    {
                        if (((DoContinue == true) || (Method == ParseOptionsKey.LoadCalibration)) && (StrucParse.pChannelEnabled == true))
                        {
                            Channel[StrucParse.pChannelIndex].ExtCalibration = Double.Parse(myNode.InnerText);
                        }
                    }
                    else if (myNode.Name == "FactoryZero")
                    {
                        if (((DoContinue == true) || (Method == ParseOptionsKey.LoadCalibration)) && (StrucParse.pChannelEnabled == true))
                        {
                            Channel[StrucParse.pChannelIndex].FactZero = Double.Parse(myNode.InnerText);
                        }
                    }
                    else if (myNode.Name == "FactorySpan")
                    {
                        if (((DoContinue == true) || (Method == ParseOptionsKey.LoadCalibration)) && (StrucParse.pChannelEnabled == true))
                        {
                            Channel[StrucParse.pChannelIndex].FactSpan = Double.Parse(myNode.InnerText);
                        }
                    }
                    else if (myNode.Name == "Compensation")
                    {
                        if ((DoContinue == true) && (StrucParse.pChannelEnabled == true))
                        {
                            Channel[StrucParse.pChannelIndex].SetCompensationChannel(Int32.Parse(myNode.InnerText));
                        }
                    }
                    else if (myNode.Name == "ChExtra")
                    {
                        if ((DoContinue == true) || (Method == ParseOptionsKey.LoadExtra))
                        {
                            if (StrucParse.pChannelEnabled == true)
                            {
                                for (int n = 0; n < myNode.ChildNodes.Count; n++)
                                {
                                    Channel[StrucParse.pChannelIndex].SetExtraProperty(myNode.ChildNodes[n].Name, myNode.ChildNodes[n].InnerXml);
                                }
                            }
                        }

                        // Same as for "Extra": this stops the generic recursion from treating the
                        // channel's extra elements as channel fields.
                        myNode = myNode.LastChild;
                    }
#endregion

                    // This recursion continues the same depth-first walk. The first child that
                    // fails stops its siblings and propagates false.
                    if (myNode != null && myNode.HasChildNodes)
                    {
                        for (int l = 0; l < myNode.ChildNodes.Count; l++)
                        {
                            ret = TraverseXML(myNode.ChildNodes[l], Method, ref StrucParse);

                            if (!ret)
                            {
                                break;
                            }
                        }
                    }
                }
			}
			catch(Exception e)
			{
                ret = false;
                Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TraceError, true, false);

            }
            return ret;
        }

        /// <summary>
        /// Convert an engineering value to a raw value for a specified channel
        /// </summary>
        /// <param name="args">Structure containing information to assist in conversion</param>
        /// <returns>pass or fail</returns>
        public bool ConvertEng2Raw(LoggerEngRawArgs args)
        {
            bool ret = false;
            try
            {
                // The incoming Raw is used as the starting value. args.Raw is overwritten only
                // when the conversion succeeds.
                UInt16 u16RawResult = args.Raw;

                if(OlympiaEqn.Eng2Raw(args, ref u16RawResult))
                {
                    ret = true;
                    args.Raw = u16RawResult;
                }

            }
            catch (Exception e)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TraceError, true, false);
            }
            return ret;
        }

        /// <summary>
        /// Convert a raw value to an engineering value for a specified channel
        /// </summary>
        /// <param name="args">Structure containing information to assist in conversion</param>
        /// <returns>pass or fail</returns>
        public bool ConvertRaw2Eng(LoggerEngRawArgs args)
        {
            bool ret = false;
            try
            {
                double dEngResult = 0;

                // The recursion-tracking list is emptied before each standalone conversion so that
                // earlier chains cannot trigger a false loop error.
                recursiveEquCalls.Clear();
                // TempComp from args is used directly as the compensation input. No compensation
                // channel is looked up here.
                if (OlympiaEqn.Calculate(args.Channel, args.Raw, args.TempComp, ref dEngResult))
                {
                    ret = true;
                    args.Eng = dEngResult;
                }
            }
            catch (Exception e)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TraceError, true, false);
            }
            return ret;
        }

        #region logger clone support

        /// <summary>
        /// Clones a logger for keeping states of one object
        /// and modifying states in another 
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            CLogger newLogger;
            
            newLogger = (CLogger)this.MemberwiseClone();
                       
            // The array clone copies only references, so each element is replaced by a cloned
            // channel below.
            newLogger.Channel = (CChannel[])this.Channel.Clone();

            for (int i = 0; i <= newLogger.Channel.GetUpperBound(0); i++)
            {
                newLogger.Channel[i] = (CChannel)this.Channel[i].Clone();
            }

            newLogger.m_CompoundLineSources = (System.Collections.ArrayList)this.m_CompoundLineSources.Clone();
            newLogger.m_ExtraProperties = (System.Collections.ArrayList)this.m_ExtraProperties.Clone();
            newLogger.m_LoggerEquations = (System.Collections.ArrayList)this.m_LoggerEquations.Clone();
            newLogger.m_RawDataSet = (System.Collections.ArrayList)this.m_RawDataSet.Clone();

            return newLogger;
        }
        #endregion
        #endregion
        #region CChannel Class
        /// <summary>
        /// A name/value pair for extra properties. It is a class, so entries fetched from an
        /// ArrayList are live references.
        /// </summary>
        public class struExtraProperties
        {
            public string name;
            public string val;
            public struExtraProperties(string Name, string Value)
            {
                name = Name;
                val = Value;
            }

            public string Value
            {
                get { return val; }
                set { val = value; }
            }

        }
        /// <summary>
        /// Our channel class holds the channel's properties, its readings and its engineering data
        /// </summary>
        /// <remarks>
        /// rawUpdated is:
        /// true -when the channel is created or its raw reading is updated (RawReading)
        /// false -when the engineering reading is set (SetEngReading)
        /// </remarks>
        public class CChannel : ICloneable
        {
            private int channelNumber = -1;
            private string channelDescription = "";
            private bool m_IsChannelDescriptionMismatched = false;
            private Int32 channelType = 0;
            private Int32 equation = 0;
            private string equationGUID = "";
            private bool channelEnabled;
            private bool alarmLowEnabled = false;
            private bool alarmHighEnabled = false;
            private bool alarmPlotLine = false;
            private float alarmHigh = 0;
            private float alarmLow = 0;
            private double highCalibration = 0;
            private double midCalibration = 0;
            private double lowCalibration = 0;
            private double extCalibration = 0;
            private double factZero = 0;
            private double factSpan = 0;
            private int compensationChannel = -1;
            private bool show = true;
            private Color lineColor = Color.Aquamarine;
            private int lineStyle = 9;
            private int lineSymbol = 0;
            private System.Collections.ArrayList extraProperties = new System.Collections.ArrayList();
            private int unitNumber = -1;
            private int subUnitNumber = 1;
            private double subUnitScale = 1;
            private string subUnitName = "";
            private double subUnitOffset = 0;
            private string subUnitSymbol = "";
            private byte precision = 2;
            private int axisNumber;
            private int subsetNumber;
            private ushort rawReading;
            /// <summary>
            /// This variable holds the engineering reading converted from its raw counterpart.
            /// </summary>
            /// <remarks></remarks>
            private double engReading;
            public bool errorEquation;
            public bool rawUpdated;
            private bool eqnDirty;
            private bool calDirty;

            public bool ChannelEnabled
			{
				get
				{
					return channelEnabled;
				}
				set
				{
					channelEnabled = value;
				}
			}
			public int	ChannelNumber
			{
				get
				{
					return channelNumber;
				}
				set
				{
					channelNumber=value;
				}
			}
			public string	ChannelDescription
			{
				get
                {
                    return channelDescription;
                }
				set
				{
                    // Same sanitising as the logger name: '|' becomes a space, and the text is
                    // trimmed and cut to 32 characters.
                    channelDescription = value.Replace("|", " ").Trim();
                    if (channelDescription.Length > 32)
                    {
                        channelDescription = channelDescription.Substring(0, 32).Trim();
                    }
				}
			}
            public bool IsChannelDescriptionMismatched
            {
                get { return m_IsChannelDescriptionMismatched; }
                set { m_IsChannelDescriptionMismatched = value; }
            }
			public Int32	ChannelType
			{
				get
				{
					return channelType;
				}
				set
				{
					channelType = value;
				}
			}
			public Int32	Equation
			{
				get
				{
					return equation;
				}
				set
				{
					equation = value;
				}
			}

            public String EquationGUID
            {
                get { return equationGUID; }
                set { equationGUID = value; }
            }

            public bool AlarmLowEnabled
			{
				get
				{
					return alarmLowEnabled;
				}
				set
				{
					alarmLowEnabled = value;
				}
			}

			public bool AlarmHighEnabled
			{
				get
				{
					return alarmHighEnabled;
				}
				set
				{
					alarmHighEnabled = value;
				}
			}

            /// <summary>
            /// Set this value to true if you want to plot thealarm value if the alarm is not already set
            /// </summary>
            public bool AlarmPlotLine
            {
                get
                {
                    return alarmPlotLine;
                }
                set
                {
                    alarmPlotLine = value;
                }
            }


			public float AlarmHigh
			{
				get
				{
					return alarmHigh;
				}
				set
				{
					alarmHigh = value;
				}
			}

			public float AlarmLow
			{
				get
				{
					return alarmLow;
				}
				set
				{
					alarmLow=value;
				}
			}

			public double  HighCalibration
			{
				get
				{
					return highCalibration;
				}
				set
				{
					highCalibration=value;
				}
			}

			public double MidCalibration
			{
				get
				{
					return midCalibration;
				}
				set
				{
					midCalibration=value;
				}
			}

			public double LowCalibration
			{
				get
				{
					return lowCalibration;
				}
				set
				{
					// This recurses, so the compensation channel's own compensation is resolved
					// first. A chain of any length is walked until an unresolved channel gives 25
					// or the loop check throws.
					lowCalibration=value;
				}
			}

			public double ExtCalibration
			{
				get
				{
					return extCalibration;
				}
				set
				{
					extCalibration = value;
				}
			}

			public double FactZero
			{
				get
				{
					return factZero;
				}
				set
				{
					factZero = value;
				}
			}

			public double FactSpan
			{
				get
				{
					return factSpan;
				}
				set
				{
					factSpan = value;
				}
			}

			public bool Show
			{
				get
				{
					return show;
				}
				set
				{
					show = value;
				}
			}

			public System.Drawing.Color LineColor 
			{
				get
				{
					return lineColor;
				}
				set
				{
					lineColor = value;
				}
			}

			public Int32 LineStyle 
			{
				get
				{
					return lineStyle;
				}
				set
				{
					lineStyle=value;
				}
			}

			public Int32 LineSymbol 
			{
				get
				{
					return lineSymbol;
				}
                set
                {
                    int sValue = value;
                    // Values wrap into 12 symbols: 14 becomes 2. A negative value stays negative
                    // under C# remainder, so -1 stays -1.
                    sValue = sValue % 12;
                    lineSymbol = sValue; 
                }
			}

			public Int32 UnitNumber
			{
				get
				{
					return unitNumber;
				}
				set
				{
					unitNumber = value;
				}
			}

			public Int32 SubUnitNumber
			{
				get
				{
					return subUnitNumber;
				}
				set
				{
					subUnitNumber = value;
				}
			}

			public double SubUnitScale
			{
				get
				{
					return subUnitScale;
				}
				set
				{
					subUnitScale = value;
				}
			}

			public String SubUnitName
			{
				get
				{
					return subUnitName;
				}
				set
				{
					subUnitName = value;
				}
			}

			public double SubUnitOffset
			{
				get
				{
					return subUnitOffset;
				}
				set
				{
					subUnitOffset = value;
				}
			}

			public String SubUnitSymbol
			{
				get
				{
					return subUnitSymbol;
				}
				set
				{
					subUnitSymbol = value;
				}
			}

			public byte Precision
			{
				get
				{
					return precision;
				}
				set
				{
					precision = value;
				}
			}

            public ushort RawReading
            {
                get
                {
                    return rawReading;
                }
                set
                {
                    rawReading = value;
                    rawUpdated = true;
                }
            }

            public double Reading
            {
				get
				{
					return engReading;
				}
            }

            /// <summary>
            /// Our dirty equation member variable
            /// used to indicate that an equation has been changed (edited)
            /// and needs to be recalculated
            /// </summary>
            public bool DirtyEquation
            {
                get
                {
                    return eqnDirty;
                }
                set
                {
                    eqnDirty = value;
                }
            }

            /// <summary>
            /// Our dirty calibration member variable
            /// used to indicate that am equation's calibration constants 
            /// has been changed (edited)
            /// and needs to be recalculated
            /// </summary>
            public bool DirtyCalibration
            {
                get
                {
                    return calDirty;
                }
                set
                {
                    calDirty = value;
                }
            }


            public System.Collections.ArrayList engDataSet = new System.Collections.ArrayList();

            public CChannel()
            {
                // Reserves room for engineering values appended per sample.
                engDataSet.Capacity = 16384;
                extraProperties.Capacity = 1;
                errorEquation = false;
                // A new channel counts as updated, so its first reading is always calculated.
                rawUpdated = true;
            }
            internal void SetSubsetNumber(Int32 val)
            {
                subsetNumber = val;
				// The subset number is also used as the line symbol, so subset 13 gets symbol 1.
				LineSymbol = val;
            }

            public Int32 GetSubsetNumber()
            {
                return subsetNumber;
            }

            public void SetCompensationChannel(Int32 val)
            {
                compensationChannel = val;
            }

            public Int32 GetCompensationChannel()
            {
                return compensationChannel;
            }

            internal void SetAxisNumber(Int32 val)
            {
                axisNumber = val;
            }

            public Int32 GetAxisNumber()
            {
                return axisNumber;
            }

            /// <summary>
            /// Sets the engineering reading of the channel
            /// and marks the raw reading as no longer updated
            /// </summary>
            /// <param name="val"></param>
            public void SetEngReading(double val)
            {
                // After this, GetChannelReading returns val directly until RawReading is set
                // again.
                engReading = val;
                rawUpdated = false;
            }

            /// <summary>
            /// Creates an additional logger channel property.
            /// </summary>
            /// <param name="Name">Property name.</param>
            /// <param name="Value">Property value.</param>
            /// <remarks>Sets the extra logger channel property.
            /// On the first call to SetExtraProperty, property list is expanded by one.
            /// Call SetExtraProperty again with the same name to set the new value.</remarks>
            public void SetExtraProperty(string Name, string Value)
            {
                for (int i = 0; i < extraProperties.Count; i++)
                {
                    if (((struExtraProperties)extraProperties[i]).name == Name)
                    {
                        ((struExtraProperties)extraProperties[i]).Value = Value;
                        return;
                    }
                }
            
                struExtraProperties Extra = new struExtraProperties(Name, Value);

                extraProperties.Capacity = extraProperties.Count + 1;
                extraProperties.Add(Extra);
                extraProperties.TrimToSize();
            }

            /// <summary>
            /// Returns an extra logger channel property.
            /// </summary>
            /// <param name="Name">Name of the property to return.</param>
            /// <param name="Value">Returned value of the property or empty if property is not found.</param>
            /// <returns></returns>
            public bool GetExtraProperty(string Name, ref string Value)
            {
                bool ret = false;

                Value = "";

                for (int i = 0; i < extraProperties.Count; i++)
                {
                    if (((struExtraProperties)extraProperties[i]).name == Name)
                    {
                        ret = true;
                        Value = ((struExtraProperties)extraProperties[i]).val;
                    }
                }

                return ret;
            }

            /// <summary>
            /// Returns an extra logger channel property by its index.
            /// </summary>
            /// <param name="Index">0 based index of the property.</param>
            /// <param name="Name">Name of the property to return.</param>
            /// <param name="Value">Returned value of the property or empty if index is out of range.</param>
            /// <returns>Property name and property value at the given index.</returns>
            public bool GetExtraProperty(int Index, ref string Name, ref string Value)
            {
                if (Index < extraProperties.Count)
                {
                    Value = ((struExtraProperties)extraProperties[Index]).val;
                    Name = ((struExtraProperties)extraProperties[Index]).name;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Returns the number of extra logger channel properties
            /// </summary>
            /// <returns></returns>
            public int GetExtraPropertyCount()
            {
                return extraProperties.Count;
            }

            /// <summary>
            /// Clears the extra logger channel properties
            /// </summary>
            public void ClearExtraProperties()
            {
                extraProperties.Clear();
            }

            /// <summary>
            ///  A simple routine for getting our highest
            ///  data point in our data set so we can scale our plot's Y axis
            /// </summary>
            /// <returns>float of max value</returns>
            internal float GetHighestDataPoint()
            {
                float fRet = System.Single.MinValue;

                for (int i = 0; i < engDataSet.Count; i++)
                {
                    // Single.MinValue marks a point with no value and is skipped. Every element
                    // must be a boxed float, or the cast throws InvalidCastException. With no
                    // data, MinValue is returned.
                    if ((float)engDataSet[i] != System.Single.MinValue)
                    {
                        if ((float)engDataSet[i] > fRet)
                        {
                            fRet = (float)engDataSet[i];
                        }
                    }
                }
                
                return fRet;
            }


            /// <summary>
            /// A simple routine to get the lowest data point 
            /// in our data set
            /// </summary>
            /// <returns>float of min value</returns>
            internal float GetLowestDataPoint()
            {
                float fRet = System.Single.MaxValue;

                for (int i = 0; i < engDataSet.Count; i++)
                {
                    // Marker points are skipped as in GetHighestDataPoint. With no data,
                    // Single.MaxValue is returned.
                    if ((float)engDataSet[i] != System.Single.MinValue)
                    {
                        if ((float)engDataSet[i] < fRet)
                        {
                            fRet = (float)engDataSet[i];
                        }
                    }
                }

                return fRet;
            }


            #region channel clone support
            public object Clone()
            {
                CChannel newChannel;
                // Engineering data and extra properties get their own list copies. The float
                // values are copied; the property entries themselves are shared.
                newChannel = (CChannel)this.MemberwiseClone();
                newChannel.engDataSet = (System.Collections.ArrayList)this.engDataSet.Clone();
                newChannel.extraProperties = (System.Collections.ArrayList)this.extraProperties.Clone();

                return newChannel;

            }
            #endregion

        }
        #endregion
        
		#region data types

        /// <summary>
        /// Carries parse state between sibling elements: the last channel number read, the index of
        /// the channel created for it, and whether its fields should be loaded.
        /// </summary>
        private struct struParse
        {
            public int pChannelNumber;
            public int pChannelIndex;
            public bool pChannelEnabled;
        }
        #endregion
    }
}
