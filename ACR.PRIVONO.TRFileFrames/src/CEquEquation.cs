/*
 * Compiles each equation a logger defines into a loaded object and uses those objects to turn raw
 * channel readings into engineering values. SetLogger binds a logger, clears earlier state and
 * this instance's temporary assemblies, then calls AddEquation for every equation, keeping the
 * compiled objects in EquObjList. CalculateEquation finds an object by its Equ-prefixed GUID
 * string and invokes its Calculate through reflection. It reads the result from the channel whose
 * index is in CurrentChannelIndex, so callers set that field first and restore it afterwards.
 * Calculate, ChannelBlockCalculate and ChannelBangCalculate build on it, and Eng2Raw inverts
 * Calculate by bisection. CEquationInfo carries one equation's GUID, source and metadata.
 */
using System;
using System.Collections;
using System.Reflection;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Text;
using System.Resources;
using System.Threading;
using ACR.PRIVONO.TRPublic;
using System.IO;
using System.Windows.Forms;
using Microsoft.CSharp;
namespace ACR.PRIVONO.TRFileFrames
{	
	/// <summary>
	/// Equation is a class that associates an equation to a class object.
	/// </summary>
	/// 
	public class Equation
	{
        public static string ExecutingAssemblyLocation
        {
            get
            {
                string location = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase).Trim();
                // CodeBase is a URI, so its directory can start with file:\ and those six
                // characters are cut off, e.g. file:\C:\Tools becomes C:\Tools; any other path is
                // returned as is.
                if (location.IndexOf(@"file:\", 0) == 0)
                {
                    location = location.Substring(6, location.Length - 6);
                }
                return location;
            }        
        }
        public static bool IsLoaded = false;
		/// <summary>
		/// GUIDs of the equations already added; AddEquation uses it to reject repeats, and
		/// SetLogger clears it together with EquObjList.
		/// </summary>
		private ArrayList EquGUIDList = new ArrayList();
		/// <summary>
		/// Compiled equation objects, searched one by one by their ToString value on every
		/// evaluation.
		/// </summary>
		private ArrayList EquObjList = new ArrayList();
		/// <summary>
		/// Source of localized strings; AddEquation takes the EquCompileFail text from it in
		/// culture m_ci.
		/// </summary>
		internal System.Resources.ResourceManager m_Resource = new System.Resources.ResourceManager("ACR.PRIVONO.TRFileFrames.LocString", System.Reflection.Assembly.GetExecutingAssembly());
        /// <summary>
        /// Culture of the thread that created the instance, fixed when the field initializers run.
        /// </summary>
        internal System.Globalization.CultureInfo m_ci = System.Threading.Thread.CurrentThread.CurrentCulture;
		/// <summary>
		/// Per-instance prefix in temporary assembly file names, so each Equation deletes only its
		/// own files from the shared folder.
		/// </summary>
		String m_GUID;
        /// <summary>
        /// One double[10] per channel index, passed to that channel's equation on every evaluation.
        /// </summary>
        private ArrayList AnswerValue = new ArrayList();
        /// <summary>
        /// Index of the channel being evaluated; CalculateEquation reads it, so every caller sets
        /// it before the call and puts the old value back after.
        /// </summary>
        public int CurrentChannelIndex = 0;
        private CLogger Logger;
		/// <summary>
		/// Creates the instance GUID and makes sure the shared Temporary equation files folder
		/// exists under the preferences path.
		/// </summary>
		public Equation()
		{
			m_GUID = Guid.NewGuid().ToString();
            if (!System.IO.Directory.Exists(Preferences.PreferencesPath() + @"\Temporary equation files"))
            {
                System.IO.Directory.CreateDirectory(Preferences.PreferencesPath() + @"\Temporary equation files");            
            }
		}
		/// <summary>
		/// Deletes the .dll and .pdb named m_GUID plus each compiled object's string, i.e. m_GUID
		/// followed by Equ and the equation GUID; any exception is caught and ignored.
		/// </summary>
		~Equation()
		{
            try
            {
                //delete temporary dll
                {
                    foreach (object ofEquObj in EquObjList)
                    {
                        string stringGUID = ofEquObj.ToString();
                        string searchDll = Preferences.PreferencesPath() + @"\Temporary equation files\" + m_GUID + stringGUID + ".dll";
                        string searchPdb = Preferences.PreferencesPath() + @"\Temporary equation files\" + m_GUID + stringGUID + ".pdb";

                        if (System.IO.File.Exists(searchDll))
                        {
                            System.IO.File.Delete(searchDll);
                        }

                        if (System.IO.File.Exists(searchPdb))
                        {
                            System.IO.File.Delete(searchPdb);
                        }
                    }
                }
                Logger = null;
            }
            catch (System.Exception ex)
            {
            }
		}
		/// <summary>
		/// Binds the logger and rebuilds everything derived from it: clears GUIDs, answer arrays
		/// and compiled objects, deletes this instance's old assemblies, allocates one answer array
		/// per channel, compiles every equation and, for logger types 701 to 705, recomputes
		/// RangeSize. Must run before any calculation method, since they all use Logger and
		/// EquObjList.
		/// </summary>
		public bool SetLogger(CLogger logger)
		{        
            Logger = logger;
            EquGUIDList.Clear();
            AnswerValue.Clear();
            for (int i = 0; i < EquObjList.Count; i++)
            {
                EquObjList[i] = null;
            }
            EquObjList.Clear();

            bool retValue = false;

            String EquationPath = Preferences.PreferencesPath() + @"\Temporary equation files";
            // Only files starting with this instance's m_GUID followed by Equ match, so other
            // instances' assemblies in the shared folder are left alone.
            string[] files = System.IO.Directory.GetFiles(EquationPath, m_GUID + "Equ*.dll");
            string filename;
            try
            {
                //remove all file already in this path
                foreach (string file in files)
                {
                    filename = file;
                    filename = System.IO.Path.GetFileName(filename);

                    System.IO.File.Delete(file);
                }


                // One array of 10 zeros per channel; CalculateEquation indexes this list by
                // CurrentChannelIndex, so its length must match NumberOfChannels.
                for (int count = 0; count < Logger.NumberOfChannels; count++)
                {
                    double[] answer = new double[10];
                    for (int i = 0; i < 10; i++) answer[i] = 0;
                    AnswerValue.Add(answer);
                }

                CEquationInfo equinfo = new CEquationInfo();
                // Returns false at the first equation that cannot be read or added; since
                // AddEquation rejects a GUID it already holds, a logger listing the same GUID
                // twice also ends here with false.
                for (int count = 0; count < Logger.NumberOfEquations; count++)
                {
                    if (!Logger.GetEquation(count, ref equinfo))
                        return false;

                    if (!AddEquation(equinfo))
                        return false;
                }

                // For logger types 701 to 705, RangeSize is derived from channel 0's equation
                // evaluated at raw 0 and raw 0xF8 and set to one hundredth of the gap; e.g.
                // results 10 and 60 give RangeSize 0.5.
                if ((Logger.LoggerType >= 701) && (Logger.LoggerType <= 705))
                {
                    double lg = Logger.RangeSize;
                    ushort saveraw = Logger.Channel[0].RawReading;
                    double savemid = Logger.Channel[0].MidCalibration;

                    double v1 = 0;
                    double v2 = 0;

                    // RangeSize and MidCalibration are zeroed first so neither evaluation sees
                    // their current values; afterwards the raw reading and MidCalibration are put
                    // back, while RangeSize takes the new value.
                    Logger.RangeSize = 0;
                    Logger.Channel[0].MidCalibration = 0;
                    Logger.Channel[0].RawReading = (ushort)0;
                    retValue = CalculateEquation(Logger.Channel[0].EquationGUID, ref v1);

                    Logger.Channel[0].RawReading = (ushort)0xF8;
                    retValue = CalculateEquation(Logger.Channel[0].EquationGUID, ref v2);

                    Logger.Channel[0].MidCalibration = savemid;
                    Logger.Channel[0].RawReading = saveraw;
                    Logger.RangeSize = System.Math.Abs(v1 - v2) / 100.0;

                }                

                retValue = true;

                return retValue;
            }
            catch (System.IO.IOException io_ex)
            {
                return retValue;
            }
            catch (System.UnauthorizedAccessException une_ex)
            {
                // Reached when, for example, deleting an old assembly is denied: setup is repeated
                // without the deletion step. Here a failed GetEquation does not stop the loop, and
                // the method returns false unless the 701 to 705 block runs, in which case it
                // returns that block's last CalculateEquation result.
                for (int count = 0; count < Logger.NumberOfChannels; count++)
                {
                    double[] answer = new double[10];
                    for (int i = 0; i < 10; i++) answer[i] = 0;
                    AnswerValue.Add(answer);
                }

                CEquationInfo equinfo = new CEquationInfo();
                for (int count = 0; count < Logger.NumberOfEquations; count++)
                {
                    Logger.GetEquation(count, ref equinfo);

                    if (!AddEquation(equinfo))
                        return retValue;
                }

                if ((Logger.LoggerType >= 701) && (Logger.LoggerType <= 705))
                {
                    double lg = Logger.RangeSize;
                    ushort saveraw = Logger.Channel[0].RawReading;
                    double savemid = Logger.Channel[0].MidCalibration;

                    double v1 = 0;
                    double v2 = 0;

                    Logger.RangeSize = 0;
                    Logger.Channel[0].MidCalibration = 0;
                    Logger.Channel[0].RawReading = (ushort)0;
                    retValue = CalculateEquation(Logger.Channel[0].EquationGUID, ref v1);

                    Logger.Channel[0].RawReading = (ushort)0xF8;
                    retValue = CalculateEquation(Logger.Channel[0].EquationGUID, ref v2);

                    Logger.Channel[0].MidCalibration = savemid;
                    Logger.Channel[0].RawReading = saveraw;
                    Logger.RangeSize = System.Math.Abs(v1 - v2) / 100.0;

                }
                
                return retValue;
            }
            catch (System.Exception ex)
            {
                retValue = false;
                throw ex;
            }
		}

        /// <summary>
        /// Zeroes every channel's answer array in place, keeping the per-channel count SetLogger
        /// allocated.
        /// </summary>
        public void InitializeAnswer()
        {
            for (int i = 0; i < AnswerValue.Count; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    ((double[])AnswerValue[i])[j] = 0;
                }
            }
        }

        /// <summary>
        /// Compiles one equation through EquationTemplate.InstanceEquation and appends the object
        /// to EquObjList. Returns false without compiling when the GUID is already present, true
        /// after adding; exceptions go to the caller.
        /// </summary>
        public bool AddEquation(CEquationInfo equinfo)
		{
            bool retValue = false;

            try
            {
                if (EquGUIDList.Contains(equinfo.EquationGUID))
                {
                    //it's already in
                    return retValue;
                }

                EquGUIDList.Add(equinfo.EquationGUID);


                object EquObj;

                // Compound-line loggers pass true as the boolean argument and all other logger
                // types pass false; the localized EquCompileFail text and the assembly folder are
                // handed over with the source.
                if (Logger.LoggerType != (int)LoggerTypeKey.CompoundLineLogger)
                {
                    EquObj = EquationTemplate.InstanceEquation(m_GUID, equinfo.EquationGUID, equinfo.EquationSource, m_Resource.GetString("EquCompileFail", m_ci), false, CFileFrame.ExecutingAssemblyLocation);
                    EquObjList.Add(EquObj);
                }
                else
                {
                    EquObj = EquationTemplate.InstanceEquation(m_GUID, equinfo.EquationGUID, equinfo.EquationSource, m_Resource.GetString("EquCompileFail", m_ci), true, CFileFrame.ExecutingAssemblyLocation);
                    EquObjList.Add(EquObj);
                }

                retValue = true;

                return (retValue);
            }
            catch (System.Exception ex)
            {
                throw ex;			
            }
        }
        /// <summary>
        /// Finds the raw value whose engineering value, as Calculate gives it for lgargs.Channel at
        /// lgargs.TempComp, is nearest lgargs.Eng. Both ends of the raw range are evaluated to
        /// learn whether the equation rises or falls. Targets beyond either end are clamped to that
        /// end; otherwise the range is halved until two adjacent raw values remain. raw_value is
        /// input and output: on configurable channels its high four bits are kept in every
        /// candidate and in the result.
        /// </summary>
        public bool Eng2Raw(LoggerEngRawArgs lgargs, ref ushort raw_value)
        {
            bool retValue = false;
            
            try
            {
                int ch_index = lgargs.Channel;
                bool IsConfigChannel = CFileFrame.GetIsChannelConfigurable(lgargs.ChannelType);
                bool finished = false;

                bool bmin;
                double vmin = 0;
                double vmax = 0;
                double tempComp = lgargs.TempComp;
                double in_val = lgargs.Eng;
                double eng_value = 0;

                ushort newraw;
                ushort highadr;
                ushort lowadr;

                // Without explicit limits the search covers 0 to 0xFFF, i.e. 0 to 4095.
                if (lgargs.UseArgsMaxMinLimits)
                {
                    lowadr = lgargs.RawMin;
                    highadr = lgargs.RawMax;
                }
                else
                {
                    lowadr = 0;
                    highadr = (ushort)0xFFF;
                }

                ushort mask2 = (ushort)(raw_value & 0xF000); //save the high four bits

                if (IsConfigChannel)
                {
                    // On configurable channels only the low 12 bits are searched: e.g. incoming
                    // raw 0x3ABC gives mask2 0x3000, so the default limits become 0x3000 and
                    // 0x3FFF.
                    lowadr = (ushort)((lowadr & 0x0FFF) | mask2);
                    highadr = (ushort)((highadr & 0x0FFF) | mask2);
                }

                // recursiveEquCalls is cleared before every top-level evaluation so entries from
                // the previous evaluation do not carry into the next.
                Logger.recursiveEquCalls.Clear();
                Calculate(ch_index, lowadr, tempComp, ref vmin);

                Logger.recursiveEquCalls.Clear();
                // Only this high-end result decides whether the search goes on; false here sets
                // raw_value to 0 and returns false.
                retValue = Calculate(ch_index, highadr, tempComp, ref vmax);

                if (retValue == true)
                {
                    // bmin records the direction, true when the equation rises with raw and false
                    // when it falls; it decides which bound a too-low or too-high midpoint
                    // replaces.
                    if (vmax > vmin)  //monotonically increasing
                    {
                        bmin = true;

                        if (in_val > vmax)
                        {
                            raw_value = highadr;
                            return true;
                        }
                        else if (in_val < vmin)
                        {
                            raw_value = lowadr;
                            return true;
                        }
                    }
                    else if (vmax == vmin)
                    {
                        // A flat equation gives no usable mapping, so the result is raw 0, or only
                        // the kept high bits on configurable channels.
                        raw_value = IsConfigChannel ? mask2 : (ushort)0;
                        return true;
                    }
                    else
                    {
                        bmin = false;

                        if (in_val > vmin)
                        {
                            raw_value = lowadr;
                            return true;
                        }
                        else if (in_val < vmax)
                        {
                            raw_value = highadr;
                            return true;
                        }
                    }

                    do
                    {
                        if (IsConfigChannel)
                        {
                            // Midpoint of the low 12 bits with the high bits put back: for bounds
                            // 0x3000 and 0x3FFF, (0 + 0xFFF) / 2 = 0x7FF, giving 0x37FF. Integer
                            // division rounds down, so while the bounds are two or more apart the
                            // midpoint lies strictly between them.
                            uint ratio = (uint)((highadr & 0x0FFF) + (lowadr & 0x0FFF)) / 2;
                            newraw = (ushort)ratio;
                            newraw = (ushort)(newraw | mask2);
                        }
                        else
                        {
                            // Plain midpoint, e.g. bounds 0 and 4095 give 2047.
                            newraw = (ushort)((highadr + lowadr) / 2); //value for calculation
                        }
                        Logger.recursiveEquCalls.Clear();
                        Calculate(ch_index, newraw, tempComp, ref eng_value);
                        // A midpoint below the target replaces the lower bound on rising equations
                        // and the upper bound on falling ones, and the reverse when above, so the
                        // target stays between the two stored values; vmin always belongs to
                        // lowadr and vmax to highadr.
                        if (eng_value < in_val)
                        {
                            if (bmin)
                            {
                                lowadr = newraw;
                                vmin = eng_value;
                            }
                            else
                            {
                                highadr = newraw;
                                vmax = eng_value;
                            }
                        }
                        else if (eng_value > in_val)
                        {
                            if (bmin)
                            {
                                highadr = newraw;
                                vmax = eng_value;
                            }
                            else
                            {
                                lowadr = newraw;
                                vmin = eng_value;
                            }
                        }
                        else
                        {
                            // An exact hit ends the search at once with that raw value.
                            raw_value = newraw;
                            return true;
                        }

                        // The loop ends when the bounds are adjacent; with the default range 0 to
                        // 4095 that takes about 12 halvings.
                        if (IsConfigChannel)
                        {
                            uint ratio = ((uint)highadr & (uint)0x0FFF) - ((uint)lowadr & (uint)0x0FFF);

                            if (ratio == 1)
                            {
                                finished = true;
                            }
                        }
                        else
                        {
                            if (highadr - lowadr == 1)
                            {
                                finished = true;
                            }
                        }
                    }
                    while (finished != true);


                    // Picks the adjacent bound whose engineering value is nearer the target, the
                    // upper one on a tie: e.g. target 5.0 with 4.8 at lowadr and 5.1 at highadr
                    // gives highadr.
                    if (Math.Abs(in_val - vmin) < Math.Abs(vmax - in_val))
                    {
                        raw_value = lowadr;
                    }
                    else
                    {
                        raw_value = highadr;
                    }

                    return true;
                }
                else
                {
                    raw_value = 0;
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                // Errors are shown through Preferences.PrefsSingleton when it exists and false is
                // returned; without it the exception goes to the caller.
                if (Preferences.PrefsSingleton != null)
                {
                    Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Normal, true, false);                     
                }
                else
                {
                    throw ex;
                }

                return false;    
            }
        }
        /// <summary>
        /// Evaluates a channel's equation for a given raw value and compensation value without
        /// leaving either in place. It writes raw_value into the channel and temp_comp into its
        /// compensation channel, evaluates, and applies SubUnitScale and SubUnitOffset. It then
        /// restores the saved raw reading, compensation reading and CurrentChannelIndex, which lets
        /// Eng2Raw probe many raw values on a live channel.
        /// </summary>
        public bool Calculate(int ch_index, ushort raw_value, double temp_comp, ref double eng_value)
        {
       	    bool retValue = false;

			try
			{
                double oldvalue = 0;
                
                // GetCompensationChannel gives a channel number, not an index; a negative value
                // means no compensation, and the loop below turns the number into an index.
                int compchannel = Logger.Channel[ch_index].GetCompensationChannel();
                int compindex = -1;

                ushort save = Logger.Channel[ch_index].RawReading;

                Logger.Channel[ch_index].RawReading = raw_value;

                if ( compchannel >= 0 )
                {
                    int i;
                    for (i = 0; i < Logger.NumberOfChannels; i++)
                    {
                        if (compchannel == Logger.GetChannelNumberByIndex(i))
                        {
                            break;
                        }
                    }


                    // If no channel has that number, or it is the channel being calculated, no
                    // compensation reading is written and compindex stays -1, so nothing is
                    // restored later.
                    if ((i < Logger.NumberOfChannels) && (i != ch_index))
                    {
                        compindex = i;

                        oldvalue = Logger.Channel[i].Reading;

                        // When SubUnitNumber is above 1 the compensation value is first converted
                        // with that channel's scale and offset: e.g. temp_comp 25, scale 1.8 and
                        // offset 32 write 77.
                        if (Logger.Channel[i].SubUnitNumber > 1)
                        {
                            Logger.Channel[i].SetEngReading(temp_comp * Logger.Channel[i].SubUnitScale + Logger.Channel[i].SubUnitOffset );
                        }
                        else
                        {
                            Logger.Channel[i].SetEngReading( temp_comp);
                        }
                    }
                }



                int oldChIndex = CurrentChannelIndex;

                CurrentChannelIndex = ch_index;

                // A channel without an equation GUID returns the raw value unchanged, with no
                // scale or offset.
                if (Logger.Channel[ch_index].EquationGUID.Length != 0)
                {
                    //equation
                    retValue = CalculateEquation(Logger.Channel[ch_index].EquationGUID, ref eng_value);

                    if (retValue)
                    {
                        // Scale and offset apply only on success; on failure eng_value holds the
                        // raw reading CalculateEquation fell back to.
                        eng_value = eng_value * Logger.Channel[ch_index].SubUnitScale;
                        eng_value = eng_value + Logger.Channel[ch_index].SubUnitOffset;
                    }
                }
                else
                {
                    //raw
                    eng_value = raw_value;
                }

                CurrentChannelIndex = oldChIndex;

                Logger.Channel[ch_index].RawReading = save;

                if (compindex != -1)
                {
                    Logger.Channel[compindex].SetEngReading(oldvalue);
                }
			}
			catch (System.Exception ex)
			{
			    // Errors are shown through PrefsSingleton when it exists; either way false is
			    // returned and, unlike the other calculation methods, nothing is rethrown.
			    retValue = false;
				if (Preferences.PrefsSingleton != null)
				{
                    Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Normal, true, false);
				} 			    
			}

			return retValue;
        }
        /// <summary>
        /// For compound-line loggers: invokes Calculate on the object compiled from channel 0's
        /// equation with the logger and the Source and Answer arrays, and returns its double result
        /// after channel 0's SubUnitScale and SubUnitOffset. Returns 0 when no object matches. It
        /// passes three arguments where CalculateEquation passes four, so the matched object's
        /// Calculate must take that shape.
        /// </summary>
        public double CalculateCompoundLineEquation(double[] Source, ref double[] Answer)
        {
            double results = 0;

            for (int i = 0; i < EquObjList.Count; i++)
            {
                object Obj = EquObjList[i];
                string str = Obj.ToString();
                if (str == "Equ" + Logger.Channel[0].EquationGUID)
                {
                    object[] param = { Logger, Source, Answer };
                    System.Reflection.MethodInfo methodInfo = Obj.GetType().GetMethod("Calculate");

                    results = (double)methodInfo.Invoke(Obj, param);
                    results = results * Logger.Channel[0].SubUnitScale;
                    results = results + Logger.Channel[0].SubUnitOffset;
                }
            }

            return results;
        }
        /// <summary>
        /// Looks up the compiled object whose ToString is Equ followed by GUID and invokes its
        /// Calculate with the logger, CurrentChannelIndex, that channel's answer array and this
        /// instance. The result is read back from the channel's Reading on success, and from its
        /// RawReading on failure or when no object matches. Exceptions, including those raised
        /// inside the invoked equation, reach the caller.
        /// </summary>
        public bool CalculateEquation(string GUID, ref double retvalue)
        {
            bool retValue = false;

            try
            {
                for (int i = 0; i < EquObjList.Count; i++)
                {
                    object Obj = EquObjList[i];
                    string str = Obj.ToString();
                    if (str == "Equ" + GUID)
                    {
                        object[] param = { Logger, CurrentChannelIndex, (double[])AnswerValue[CurrentChannelIndex], this };
                        System.Reflection.MethodInfo methodInfo = Obj.GetType().GetMethod("Calculate");

                        retValue = (bool)methodInfo.Invoke(Obj, param);
                        if (retValue == true)
                        {
                            retvalue = Logger.Channel[CurrentChannelIndex].Reading;
                        }
                        else
                        {
                            retvalue = Logger.Channel[CurrentChannelIndex].RawReading;
                        }
                        return retValue;
                    }
                }

                retvalue = Logger.Channel[CurrentChannelIndex].RawReading;
                retValue = false;
            }
            catch (System.Exception ex)
            {
                throw ex;

            }

            return retValue;
        }
        /// <summary>
        /// Converts raw samples buffered in the logger into engineering samples one whole frame of
        /// NumberOfChannels samples at a time, appending to each channel's engDataSet and updating
        /// its reading. Only frames not yet converted are processed, so repeated calls resume where
        /// the last one stopped. Returns true, or false after a reported error.
        /// </summary>
        public bool ChannelBlockCalculate()
        {
            bool retVal = false;
            ushort data = 0;
            try
            {
                int ch;

                int raw_datacount = Logger.RawDataSize;

                int eng_datacount = 0;

               
                // The total of stored engineering samples is also the raw index of the next
                // unconverted sample, because raw data is read channel by channel in frames; this
                // holds while every channel has the same count, which adding a full frame at a
                // time keeps.
                for (ch = 0; ch < Logger.NumberOfChannels; ch++)
                {
                    eng_datacount += Logger.Channel[ch].engDataSet.Count;
                }

                // E.g. 3 channels holding 2 values each give index 6; with RawDataSize 10, raw 6,
                // 7 and 8 form one frame, the index becomes 9, and since 10 < 12 sample 9 waits
                // for a later call.
                while (raw_datacount >= (eng_datacount + Logger.NumberOfChannels))
                {
                    for (ch = 0; ch < Logger.NumberOfChannels; ch++)
                    {
                        Logger.GetRawData(eng_datacount++, ref data);
                        Logger.Channel[ch].RawReading = data;
                    }
                                        
                    for (ch = 0; ch < Logger.NumberOfChannels; ch++)
                    {
                        double eng = 0;

                        int OldCurrentChannelIndex = CurrentChannelIndex;

                        CurrentChannelIndex = ch;

                        // Once a channel's equation has failed, errorEquation stays set and later
                        // frames store its raw reading without calling the equation.
                        if (Logger.Channel[ch].errorEquation == false)
                        {
                            Logger.recursiveEquCalls.Clear();
                            retVal = CalculateEquation(Logger.Channel[ch].EquationGUID, ref eng);
                            if (retVal)
                            {
                                eng *= Logger.Channel[ch].SubUnitScale;
                                eng += Logger.Channel[ch].SubUnitOffset;
                                Logger.Channel[ch].engDataSet.Add((float)eng);
                                Logger.Channel[ch].SetEngReading((float)eng);

                            }
                            else
                            {
                                // On failure eng already holds the raw reading CalculateEquation
                                // fell back to, so the raw value is stored unscaled and the
                                // channel is flagged; a channel with no matching equation, such as
                                // one with an empty GUID, takes this path too.
                                Logger.Channel[ch].errorEquation = true;

                                Logger.Channel[ch].engDataSet.Add((float)eng);
                                Logger.Channel[ch].SetEngReading((float)eng);
                            }
                        }
                        else
                        {
                            eng = Logger.Channel[ch].RawReading;
                            Logger.Channel[ch].engDataSet.Add((float)eng);
                            Logger.Channel[ch].SetEngReading((float)eng);
                        }

                        CurrentChannelIndex = OldCurrentChannelIndex;
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (Preferences.PrefsSingleton != null)
                {
                    Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Normal, true, false);
                }
                else
                {
                    throw ex;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Recomputes every channel's current engineering reading from its current RawReading
        /// without touching engDataSet. Enabled channels with an equation GUID go through
        /// CalculateEquation plus scale and offset, falling back to the unscaled raw reading on
        /// failure; all others get the raw reading.
        /// </summary>
        public bool ChannelBangCalculate()
        {
            bool retvalue = false;
            
            try
            {
                for (int ch = 0; ch < Logger.NumberOfChannels; ch++)
                {

                    double eng = 0;

                    int OldCurrentChannelIndex = CurrentChannelIndex;

                    CurrentChannelIndex = ch;

                    if (Logger.Channel[ch].EquationGUID.Length != 0 && Logger.Channel[ch].ChannelEnabled )
                    {
                        Logger.recursiveEquCalls.Clear();

                        retvalue = CalculateEquation(Logger.Channel[ch].EquationGUID, ref eng);
                        if (retvalue)
                        {
                            eng *= Logger.Channel[ch].SubUnitScale;
                            eng += Logger.Channel[ch].SubUnitOffset;
                        }
                        else
                        {
                            eng = Logger.Channel[ch].RawReading;
                        }
                        Logger.Channel[ch].SetEngReading((float)(eng));
                    }
                    else
                    {
                        //raw
                        Logger.Channel[ch].SetEngReading(Logger.Channel[ch].RawReading);
                    }
                    
                    CurrentChannelIndex = OldCurrentChannelIndex;
                }

                retvalue = true;
            }
            catch (System.Exception ex)
            {
                retvalue = false;
                if (Preferences.PrefsSingleton != null)
                {
                    Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Normal, true, false);                
                } 
                else
                {
                    throw ex;
                }
                
                return retvalue;
            }

            return retvalue;
        }
	}	


    /// <summary>
    /// One equation as Logger.GetEquation fills it and AddEquation compiles it: EquationGUID names
    /// the compiled object and EquationSource is the text compiled.
    /// </summary>
    public class CEquationInfo
    {
        private string equationGUID = "";
        public string EquationGUID
        {
            get { return equationGUID; }
            set { equationGUID = value; }
        }

        private int resolution = 12;
        public int EquationResolution
        {
            get { return resolution; }
            set { resolution = value; }
        }

        private int unit = 1;
        public int EquationUnit
        {
            get { return unit; }
            set { unit = value; }
        }

        private string equationDescription = "";
        public string EquationDescription
        {
            get { return equationDescription; }
            set
            {
                // Trimmed, cut to 50 characters, then trimmed again so no space is left at the
                // cut; e.g. a 60-character text keeps its first 50 minus trailing spaces. A null
                // value throws when Trim is called.
                equationDescription = value.Trim();
                if (equationDescription.Length > 50)
                {
                    equationDescription = equationDescription.Substring(0, 50).Trim();
                }
            }
        }

        private string equationSource = "";
        public string EquationSource
        {
            get { return equationSource; }
            // Stored trimmed; a null value throws when Trim is called.
            set { equationSource = value.Trim(); }
        }

        private bool equationFactory = true;
        public bool EquationFactory
        {
            get { return equationFactory; }
            set { equationFactory = value; }
        }
    }
}
