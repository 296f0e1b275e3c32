/*
 * Keeps a set of data loggers and one graph description together, turns them into a drawable
 * layout, and stores or restores the set as a Jet database file. Callers fill Logger through
 * SetNumberOfLoggers, AddLogger or Load, then InitializeFileFrameGraph builds axes, subset
 * numbers, the x step, the point count and gaps, and loads display settings from the preferences
 * database. RefreshAfterDataPreferencesChanges re-syncs units, equations and axes after user
 * edits, while LoadDirtyEquations gathers each equation a channel needs and the equations it
 * calls. Save runs CreateDB then SaveDB, and the version field decides which tables and columns
 * both sides and Load use.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ADOX;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TRFileFrames
{
    /// <summary>
    /// Most loops over loggers use numberOfLoggers as their bound rather than Logger.Length, so any
    /// code that replaces the Logger array must update that count too, as AddLogger, RemoveLogger
    /// and SetNumberOfLoggers do.
    /// </summary>
    public class CFileFrame
    {
        public static bool IsLoaded = false;
        //--------------------
        //Variables and Flags
        //--------------------
        private string fileName = "";
        /// <summary>
        /// Set to true by CalculateGraphXAxisElements when the x step is not a whole number of
        /// seconds, so that GetTimeStamp adds milliseconds. Within this class only the
        /// FastTimeStamp setter can clear it again.
        /// </summary>
        public bool fastTimeStamp = false;
		/// <summary>
		/// File format level. CreateDB and SaveDB add extra tables and columns above 1, 1.1 and
		/// 1.2, so both must see the same value. Load overwrites it with each file's INF_Version so
		/// older layouts can be read, and puts it back to 1.4 only when every file loaded without
		/// an exception.
		/// </summary>
		private float version = 1.4f;
        /// <summary>
        /// Written to INF_Validation by SaveDB; Load does not read that column back.
        /// </summary>
        private float validation = 0;
        /// <summary>
        /// Null until SetNumberOfLoggers or AddLogger runs. Its length is kept equal to
        /// numberOfLoggers, which the loops use as their bound.
        /// </summary>
        public CLogger[] Logger = null;
        public CGraph Graph;
        /// <summary>
        /// Becomes true only when InitializeFileFrameGraph succeeds, and nothing in this class sets
        /// it back; every Save overload that writes a file returns false without doing anything
        /// while it is false.
        /// </summary>
        private bool isReadyToGraph = false;
        /// <summary>
        /// Chooses between CreateGraphFromScratch (true) and CreateGraphFromFile (false) in
        /// InitializeFileFrameGraph. Load sets it false only when a single file is opened into an
        /// empty frame, so that file's saved axes and subsets are kept.
        /// </summary>
        private bool newGraph = true;
        private int numberOfLoggers = 0;
        /// <summary>
        /// Taken once, from the thread that constructs the frame; every resource lookup below uses
        /// it, so a later change of that thread's culture does not change the language of messages.
        /// </summary>
        private CultureInfo MyCI = Thread.CurrentThread.CurrentCulture;
        /// <summary>
        /// Localized message strings, looked up by key together with MyCI.
        /// </summary>
        private ResourceManager MyResource = new ResourceManager("ACR.PRIVONO.TRFileFrames.LocString", Assembly.GetExecutingAssembly());
        /// <summary>
        /// Holds boxed ZoomStruct values, one per zoom level. UpdateZoomInformation rewrites their
        /// y ranges when an axis changes sub-unit and keeps their stack order intact.
        /// </summary>
        public Stack ZoomLevels = new Stack();
        /// <summary>
        /// Boxed StruEquationInfo rows gathered by Load, one per equation GUID once duplicates are
        /// dropped. SaveDB falls back on them when the preferences database cannot supply an
        /// equation's details, so rows read from an opened file can still be written back.
        /// </summary>
        private ArrayList EqnTableList = new ArrayList();

        public CFileFrame()
        {
            // The graph exists from construction on, while Logger stays null until loggers are
            // allocated.
            Graph = new CGraph();
        }

        /// <summary>
        /// Snapshot of one zoom level: an x point count, an x position and a list of ZoomAxesStruct
        /// ranges that are matched to axes by unit number.
        /// </summary>
        public struct ZoomStruct
        {
            public int pointsX;
            public int positionX;
            /// <summary>
            /// The list holds boxed ZoomAxesStruct values, so changing an entry means replacing it,
            /// as UpdateZoomInformation does with RemoveAt and Insert at the same index.
            /// </summary>
            public ArrayList zoomAxes;

            /// <summary>
            /// The bool parameter only gives the struct a constructor that can create zoomAxes; its
            /// value is not used. A ZoomStruct made with default construction instead has a null
            /// zoomAxes list.
            /// </summary>
            public ZoomStruct(bool i)
            {
                i = true;
                pointsX = 0;
                positionX = 0;
                zoomAxes = new ArrayList();
            }

        }
        //--------------------------
        //Property for see fileName
        //--------------------------
        public string FileName
        {
            // Returns what was last stored. Save and Load write the field directly, so names set
            // on those paths skip the Trim in the setter.
            get { return fileName; }
            // Trim removes white space at both ends; assigning null throws here because Trim is
            // called on the value.
            set { fileName = value.Trim(); }//Trim for be sure
        }
        //-------------------------------------------------
        //Property for Graph have compabilitte
        //-------------------------------------------------
        public bool FastTimeStamp
        {
            get { return fastTimeStamp; }
            set { fastTimeStamp = value; }
        }
        //--------------------------
        //Property for see version
        //--------------------------
        public float Version
        {
            // Read-only to callers; only Load changes the field, first to each file's level and
            // then back to 1.4.
            get { return version; }
        }
        //----------------------------
        //Property for see Validation
        //-----------------------------
        public float Validation
        {
            get { return validation; }
            set { validation = value; }
        }
        //-----------------------------
        //Property for see NumberOfLoggers
        //-----------------------------
        public int NumberOfLoggers
        {
            get { return numberOfLoggers; }
        }
        //-----------------------------
        //Property for see IsReadyToGraph
        //-----------------------------
        public bool GraphReady
        {
            get { return isReadyToGraph; }
        }
        //-----------------------------
        //Property for see IsNewGraph
        //-----------------------------
        public bool NewGraph
        {
            // Same flag as BuildGraphInternally, readable here; see newGraph for how Load sets it.
            get { return newGraph; }
            set { newGraph = value; }
        }
        //-------------------------------------------
        //Propertie to set that i building my graph
        //-------------------------------------------
        public bool BuildGraphInternally
        {
            // Write-only twin of NewGraph: assigning true asks InitializeFileFrameGraph to build
            // axes and subsets from scratch, false to keep those read from a file.
            set { newGraph = value; }
        }
        //-------------------------------------
        //Property to check if there is a single logger
        //-------------------------------------
        public bool IsSingleLoggerFileFrame
        {
            // True for exactly one logger; CalculateGraphXAxisElements then uses that logger's
            // sample rate and sample count directly instead of merging several timelines.
            get { return numberOfLoggers == 1; }
        }
        //-------------------------------------------------
        //Property to calculate longest Sample Rate
        //-------------------------------------------------
        public double LongestSampleRate
        {
            get
            {
                // With no loggers the loop never runs and double.MinValue is returned. Rates of 1,
                // 60 and 0.5 seconds give 60.
                double longestSampleRate = double.MinValue;
                double temporarySampleRate;
                for (int i = 0; i < numberOfLoggers; i++)
                {
                    temporarySampleRate = Logger[i].SampleRate;

                    if (temporarySampleRate > longestSampleRate)
                        longestSampleRate = temporarySampleRate;
                }
                return longestSampleRate;
            }
        }
        //-------------------------------------------------
        //Property to calculate Shortest Sample Rate
        //-------------------------------------------------
        public double ShortestSampleRate
        {
            get
            {
                // With no loggers this returns double.MaxValue. CalculateGraphXAxisElements uses
                // the value as the first candidate x step, so a frame with rates 60 and 90 starts
                // its search at 60.
                double shortestSampleRate = double.MaxValue;
                double temporarySampleRate;
                for (int i = 0; i < numberOfLoggers; i++)
                {
                    temporarySampleRate = Logger[i].SampleRate;

                    if (temporarySampleRate < shortestSampleRate)
                        shortestSampleRate = temporarySampleRate;
                }
                return shortestSampleRate;
            }

        }
        //-------------------------------------------------
        //Property to get compounded line logger index
        //-------------------------------------------------
        public int HasCompoundLine
        {
            get
            {
                // Scans in array order and stops at the first compound line logger, returning its
                // index; -1 means there is none, and later compound loggers are not reported.
                int lineIndex = -1;
                for (int i = 0; i < numberOfLoggers; i++)
                {
                    if (Logger[i].LoggerType == (int)(LoggerTypeKey.CompoundLineLogger))
                    {
                        lineIndex = i;
                        break;
                    }
                }
                return lineIndex;
            }

        }
        //-------------------------------------------------
        //Property to get number of compounded lines
        //-------------------------------------------------
        public int NumberOfCompoudLineLoggers
        {
            get
            {
                // Counts every logger whose type is the compound line type; 0 when there is none.
                int numberOfLines = 0;
                for (int i = 0; i < numberOfLoggers; i++)
                {
                    if (Logger[i].LoggerType == (int)(LoggerTypeKey.CompoundLineLogger))
                    {
                        numberOfLines++;
                    }
                }
                return numberOfLines;
            }
        }

        /// <summary>
        /// Describes one file to open and, for a partial load, which of its loggers and channels to
        /// take. LoggerNumber -1 matches every logger in the file, and -1 inside Channels selects
        /// every channel; other numbers are row positions inside that file, counted from 0.
        /// Load(string[]) leaves LoggerToOpen null because it loads everything and never reads it.
        /// </summary>
        public struct StruFileOpen
        {
            public string FileName;
            public StruLoggerFileOpen[] LoggerToOpen;

            public struct StruLoggerFileOpen
            {
                /// <summary>
                /// Row position of a logger in the file, or -1 to match any logger; the first entry
                /// that matches a row is the one used.
                /// </summary>
                public int LoggerNumber;
                /// <summary>
                /// Channel positions within that logger, -1 meaning all. An empty array selects
                /// none, so every channel of that logger is loaded but hidden.
                /// </summary>
                public int[] Channels;
            }
        }

        /// <summary>
        /// Pairs a logger's row position in the file being loaded with the index AddLogger gave it
        /// in Logger. Comments, compound sources and extra properties store file positions and are
        /// translated through these pairs. Example: loading a file into a frame that already has 3
        /// loggers maps its row 0 to index 3.
        /// </summary>
        private struct struRemaped
        {
            public int original;
            public int remaped;
        }

        /// <summary>
        /// One axis's y range inside a zoom level, keyed by unit number rather than axis index,
        /// which is how UpdateZoomInformation finds the ranges to convert.
        /// </summary>
        public struct ZoomAxesStruct
        {
            public int axisUnit;
            public double yMin;
            public double yMax;
        }

        /// <summary>
        /// Relies on enum order: every ChannelTypeKey whose underlying value is at or above
        /// Configurable_0_10_Vdc counts as configurable, so such types must stay at the end of the
        /// enum. Any error is reported through PromptErrorMsg and then treated as not configurable.
        /// </summary>
        public static bool GetIsChannelConfigurable(ChannelTypeKey argChannelType)
        {   // Returns an indication of if the channel is configurable.
            try
            {
                if (argChannelType.CompareTo(ChannelTypeKey.Configurable_0_10_Vdc) >= 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.InternalError, true, false);
                return false;
            }
        }

        public static bool GetIsChannelConfigurable(int argChannelTypeNumber)
        {   // Returns an indication of if the channel is configurable.
            try
            {
                // The cast accepts any int without checking that a named member exists, so any
                // number at or above the configurable threshold returns true.
                return GetIsChannelConfigurable((ChannelTypeKey)(argChannelTypeNumber));
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.InternalError, true, false);
                return false;
            }
        }

        public static string ExecutingAssemblyLocation
        {   // Returns the executing assemblys location.
            get
            {
                string execAssemblyLocation;
                // Directory part of the running assembly's path, with surrounding white space
                // removed.
                execAssemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).Trim();
                // If the path begins with the six characters file:\ they are cut off, so
                // file:\C:\Tools becomes C:\Tools; any other path is returned unchanged.
                if (execAssemblyLocation.IndexOf("file:\\", 0) == 0)
                {
                    execAssemblyLocation = execAssemblyLocation.Substring(6, (execAssemblyLocation.Length - 6));
                } // end of if
                // Set the return value.
                return execAssemblyLocation;
            } // End of get.
        }
        //----------------------------------------
        //Propertying to create Logger Structures
        //----------------------------------------
        public void SetNumberOfLoggers(int totalNumberOfLoggers)
        {
            //Error Message
            if (totalNumberOfLoggers < 1)
            {
                // Fewer than one logger is refused before anything changes, so the loggers already
                // held stay in place.
                throw new Exception(MyResource.GetString("SetNumb1",MyCI));
            }
            // A valid count replaces the whole array, dropping every logger and channel held
            // before; each new CLogger starts without channels and needs
            // SetNumberOfChannelsPerLogger.
            numberOfLoggers = totalNumberOfLoggers;
            Logger = new CLogger[totalNumberOfLoggers];
            for (int i = 0; i < totalNumberOfLoggers; i++)
            {
                Logger[i] = new CLogger();
            }
        }
        //-------------------------------------------------
        //Property to create Channel Structures in a Logger
        //-------------------------------------------------
        public void SetNumberOfChannelsPerLogger(int loggerNumber, int numberOfChannels)
        {
            //Error Messages
           if (loggerNumber >= numberOfLoggers)
           {
                // An index at or past the logger count is refused, with the same message text that
                // SetNumberOfLoggers uses.
                throw new Exception(MyResource.GetString("SetNumb1",MyCI));
           }
            // Channels can be allocated once per logger: a logger whose NumberOfChannels is
            // already non-zero is refused, so existing channel objects are never replaced by this
            // method.
            if (Logger[loggerNumber].NumberOfChannels != 0)
            {
                throw new Exception(MyResource.GetString("SetNumb2",MyCI));
            }
            //set code
            Logger[loggerNumber].NumberOfChannels = numberOfChannels;
            // Creates numberOfChannels fresh CChannel objects. A count of 0 leaves an empty array
            // and NumberOfChannels at 0, which lets a later call allocate again.
            Logger[loggerNumber].Channel = new CLogger.CChannel[numberOfChannels];
            for (int i = 0; i < numberOfChannels; i++)
            {
                Logger[loggerNumber].Channel[i] = new CLogger.CChannel();
            }
        }
        //-------------------------------------------------
        //Property to Construct the Graph from a properly
        //allocated FileFrame
        //-------------------------------------------------
        public bool InitializeFileFrameGraph()
        {
            // Returns true only when loggers exist and the built graph has at least two x points;
            // otherwise it shows one error box and returns false. Success also sets
            // isReadyToGraph, which every writing Save overload requires.
            bool res = false;
            string Msg = "";
            if (numberOfLoggers == 0)
            {//error 
                Msg = MyResource.GetString("NoLogger",MyCI);
            }
            else
            {
                if (newGraph)
                {//Create Graph only when is new
                    // Full build: axes, subsets and default preferences are all derived from the
                    // channels themselves.
                    CreateGraphFromScratch();
                }
                else
                {
                    // Keeps the axes, subsets and line settings restored by Load and only
                    // recomputes the subset count and the x axis.
                    CreateGraphFromFile();
                }
                // PointsX comes from CalculateGraphXAxisElements. Fewer than two points counts as
                // failure even though the build has already changed logger data and graph
                // settings.
                if (Graph.PointsX < 2)
                {//error
                    Msg = MyResource.GetString("NotEnough",MyCI);
                }
                else
                {
                    res = isReadyToGraph = true;
                }
            }
            if (!res)
            {
                // Msg is always set on this path, because both failure branches assign it before
                // res can stay false.
                MessageBox.Show(Msg, Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return res;
        }
        //-------------------------------------------------
        //Construct the INFO FOR THE  Graph
        //-------------------------------------------------
        private void CreateGraphFromScratch()
        {
            // The order matters. Time and length checks come first because the x step uses the
            // corrected start and end times; axes must exist before channels are distributed, and
            // distribution must come before propagation, which skips channels with no axis.
            // Preferences load last because default line colours are chosen by subset number.
            int tmpSubSet = 0;

            // Recomputes each normal logger's start or end time, trims its raw data and may
            // reverse its lists; see that method for why running the build twice is not neutral.
            CheckLoggerTimesAndPoints();
            // Hidden channels still take part in axis creation below, because InitializeAxes does
            // not look at Show.
            DisableUnknownEquations();
            InitializeAxes();
            DistributeChannelsInAxes();
            PropagateSubUnitsFromChannelsToAxes();
            //Set NumberofSubSets in a Graph
            tmpSubSet = CalculateNumberOfSubsets();
            // The subset count covers every channel, shown or hidden, with or without an axis.
            Graph.SetNumberOfSubsets(tmpSubSet);

            //Set Graph.ZoomWidth
            CalculateGraphXAxisElements();

            // Only releases spare list capacity, so it can run at any point after the lists are
            // complete.
            TrimMe();//Shrink All Collection Classes

            // The first view shows every x point, so the zoom width starts equal to PointsX.
            Graph.ZoomPointsToGraph = Graph.PointsX;

            // Loads the default template's graph look, then line colours and the settings of every
            // axis that InitializeAxes marked dirty.
            LoadDefaultGraphPreferences();
        }
        //--------------------------------------
        //Hide channels without a known equation and warn
        //--------------------------------------
        private void DisableUnknownEquations()
        {
            // Any channel whose EquationGUID is empty is hidden and listed. After the scan a
            // single warning box shows every listed channel, however many fail; a frame with no
            // such channels shows nothing.
            try
            {
                ArrayList invalidEquations = new ArrayList();
                int j;
                int k;
                string wrn;
                int ii;

                for (j = 0; j < numberOfLoggers; j++)
                {
                    for (k = 0; k < Logger[j].NumberOfChannels; k++)
                    {
                        if (Logger[j].Channel[k].EquationGUID.Length == 0)
                        {
                            // Each entry names logger, channel and equation with their indices,
                            // for example Logger(North)#:0 -> Channel(Temp)#:2 , Equation#:7 using
                            // the localized words.
                            wrn = string.Format("{0}({1})#:{2} -> {3}({4})#:{5} , {6}#:{7}", new object[] { MyResource.GetString("Logger", MyCI), Logger[j].LoggerName, j, MyResource.GetString("Channel", MyCI), Logger[j].Channel[k].ChannelDescription, k, MyResource.GetString("Equation", MyCI), Logger[j].Channel[k].Equation });
                            invalidEquations.Add(wrn);
                            // Only Show changes; the channel keeps its axis and subset and still
                            // counts in CalculateNumberOfSubsets.
                            Logger[j].Channel[k].Show = false;
                        }
                    }
                }

                if (invalidEquations.Count > 0)
                {
                    wrn = MyResource.GetString("InvalidEqnWarning", MyCI) + "\r\n";
                    for (ii = 0; ii < invalidEquations.Count; ii++)
                    {
                        wrn += (string)invalidEquations[ii] + "\r\n";
                    }
                    MessageBox.Show(null, wrn, MyResource.GetString("Warning", MyCI));
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        //--------------------------------------
        //Check and Correct Logger Start/End Times and PointsX
        //--------------------------------------
        private void CheckLoggerTimesAndPoints()
        {
            // Compound line loggers are skipped. For the others the span is SampleRate ×
            // (NumberOfSamples − 1) seconds, e.g. 60 × (100 − 1) = 5940 s. With UseStartTime the
            // end time becomes start + 5940 s; otherwise the start time becomes end − 5940 s,
            // overwriting whatever was stored for it.
            for (int loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
            {
                if (Logger[loggerIndex].LoggerType != (int)LoggerTypeKey.CompoundLineLogger)
                {   //Only normal Loggers
                    double calculatedRange = Logger[loggerIndex].SampleRate * (Logger[loggerIndex].NumberOfSamples - 1);
                    DateTime startTime = (Logger[loggerIndex].GetStartTime());
                    DateTime endTime = (Logger[loggerIndex].GetEndTime());
                    // Raw data holds every channel of every sample, so 100 samples on 4 channels
                    // need 400 entries.
                    int neededArraySize = Logger[loggerIndex].NumberOfSamples * Logger[loggerIndex].NumberOfChannels;
                    int currentArraySize = Logger[loggerIndex].RawDataSet.Count;

                    if (Logger[loggerIndex].UseStartTime)
                    {
                        DateTime tmpCalDateTime = startTime.AddSeconds(calculatedRange);
                        Logger[loggerIndex].SetEndTime(tmpCalDateTime);
                    }
                    else
                    {
                        DateTime tmpCalDateTime = endTime.AddSeconds(-calculatedRange);
                        Logger[loggerIndex].SetStartTime(tmpCalDateTime);
                    }
                    ///
                    ///Correct Data Lengths
                    ///
                    if (currentArraySize > neededArraySize)
                    {	//Erase Excess Data at the end
                        // Entries past that size are cut from the end; a shorter list is left as
                        // it is, with no padding.
                        Logger[loggerIndex].RawDataSet.RemoveRange(neededArraySize, (currentArraySize - neededArraySize));
                    }
                    // For loggers anchored on their end time, the raw list and every channel's
                    // engineering list are reversed in place. Nothing records that this was done,
                    // so running CheckLoggerTimesAndPoints again on the same loggers reverses them
                    // once more.
                    if (!Logger[loggerIndex].UseStartTime)
                    {
                        //Inverts All Data Pointers
                        Logger[loggerIndex].RawDataSet.Reverse();

                        for (int chanIndex = 0; chanIndex < Logger[loggerIndex].NumberOfChannels; chanIndex++)
                        {
                            Logger[loggerIndex].Channel[chanIndex].engDataSet.Reverse();
                        }
                    }
                }
            }
        }
        //-------------------------------------------------------
        //Initialize Axes Information Given a Initialized FrameFile
        //-------------------------------------------------------
        private void InitializeAxes()
        {
            // Collects distinct unit numbers in the order channels are met, at most six, and
            // creates one axis per unit in that same order. The first unit met becomes axis 0.
            ArrayList unitArray = new ArrayList();
            int currentUnit = 0;
            //----------------------------------
            //Get All Units
            //----------------------------------
            for (int loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
            {
                for (int channelIndex = 0; channelIndex < Logger[loggerIndex].NumberOfChannels; channelIndex++)
                {
                    currentUnit = Logger[loggerIndex].Channel[channelIndex].UnitNumber;
                    if (!unitArray.Contains(currentUnit))
                    {
                        // A seventh distinct unit shows the warning; the break leaves only this
                        // logger's channel loop, so the next logger is still scanned and a new
                        // unit there warns again. Channels whose unit got no axis end with axis -1
                        // after DistributeChannelsInAxes.
                        if (unitArray.Count < 6)
                        {
                            unitArray.Add(currentUnit);
                        }
                        else
                        {
                            MessageBox.Show(null, MyResource.GetString("AxisOverSix",MyCI), MyResource.GetString("Warning",MyCI), MessageBoxButtons.OK);
                            break;
                        }
                    }
                }
            }
            //-----------------------------------
            //Initalize Axes
            //-----------------------------------
            Graph.SetNumberOfAxes(unitArray.Count);
            for (int axesIndex = 0; axesIndex < Graph.GetNumberOfAxes(); axesIndex++)
            {
                Graph.GraphAxis[axesIndex].AxisUnitNumber = (int)unitArray[axesIndex];
                // Dirty axes are the ones LoadLinesAndAxesPreferences reads from the database; it
                // clears the flag as it does so.
                Graph.GraphAxis[axesIndex].DirtyAxis = true;
            }
            unitArray.Clear();
        }
        //------------------------------------
        //Populate Axes with boundaries
        //------------------------------------
        private void PropagateSubUnitsFromChannelsToAxes()
        {
            // Copies sub-unit, precision and scaling from channels onto their axes. When several
            // channels share an axis, the last one in logger-then-channel order wins, so the axis
            // ends up with that channel's values.
            for (int loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
            {
                for (int channelIndex = 0; channelIndex < Logger[loggerIndex].NumberOfChannels; channelIndex++)
                {
                    // Requires DistributeChannelsInAxes to have run first. An unassigned channel
                    // (-1) is skipped.
                    int cAxis = Logger[loggerIndex].Channel[channelIndex].GetAxisNumber();
                    // A number at or past the axis count is skipped as well, so an axis number
                    // read from a file that no longer matches an axis cannot index past GraphAxis.
                    if (cAxis < 0 || cAxis >= Graph.GetNumberOfAxes())
                    {
                        continue;
                    }
                    Graph.GraphAxis[cAxis].AxisSubUnitNumber = Logger[loggerIndex].Channel[channelIndex].SubUnitNumber;
                    Graph.GraphAxis[cAxis].AxisPrecision = Logger[loggerIndex].Channel[channelIndex].Precision;
                    Graph.GraphAxis[cAxis].AxisSubUnitSymbol = Logger[loggerIndex].Channel[channelIndex].SubUnitSymbol;
                    Graph.GraphAxis[cAxis].AxisSubUnitScale = Logger[loggerIndex].Channel[channelIndex].SubUnitScale;
                    Graph.GraphAxis[cAxis].AxisSubUnitOffset = Logger[loggerIndex].Channel[channelIndex].SubUnitOffset;
                    Graph.GraphAxis[cAxis].AxisSubUnitName = Logger[loggerIndex].Channel[channelIndex].SubUnitName;
                }
            }
        }
        //--------------------------------------------
        //Classify Channels using Axes v.s. Unit Number
        //--------------------------------------------
        private void DistributeChannelsInAxes()
        {
            //Distribute Channels per Unit
            int subset = 0;
            // Every axis number is reset to -1 first; then, axis by axis, every channel with that
            // axis's unit gets the axis and the next subset number. Subsets are therefore grouped
            // by axis: with axes °C then %RH and channels L0C0 °C, L0C1 %RH, L1C0 °C, the subsets
            // become 0, 2 and 1.
            for (int loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
            {
                for (int channelIndex = 0; channelIndex < Logger[loggerIndex].NumberOfChannels; channelIndex++)
                {
                    // Only the axis is reset here; a channel that matches no axis keeps whatever
                    // subset number it had before.
                    Logger[loggerIndex].Channel[channelIndex].SetAxisNumber(-1);
                }
            }
            for (int axisIndex = 0; axisIndex < Graph.GetNumberOfAxes(); axisIndex++)
            {
                for (int loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
                {
                    for (int channelIndex = 0; channelIndex < Logger[loggerIndex].NumberOfChannels; channelIndex++)
                    {
                        if ((Logger[loggerIndex].Channel[channelIndex].UnitNumber) == (Graph.GraphAxis[axisIndex].AxisUnitNumber))
                        {
                            // Stores AxisNumber rather than the loop index. Callers index
                            // GraphAxis with this number, so AxisNumber must equal the axis's
                            // position, which ReSortAxes sets when it reorders.
                            Logger[loggerIndex].Channel[channelIndex].SetAxisNumber(Graph.GraphAxis[axisIndex].AxisNumber);
                            Logger[loggerIndex].Channel[channelIndex].SetSubsetNumber(subset++);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sum of channels over all loggers, hidden and axis-less ones included. Channels without
        /// an axis get no subset number from DistributeChannelsInAxes, so this can exceed the
        /// highest subset handed out plus one.
        /// </summary>
        public int CalculateNumberOfSubsets()
        {
            int subset = 0;
            for (int loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
            {
                subset += Logger[loggerIndex].NumberOfChannels;
            }
            return subset;
        }

        /// <summary>
        /// Fills per-channel line settings and dirty axis settings from the preferences database
        /// for one template. One command and connection serve every query, so each reader is closed
        /// before the next query runs. An exception is shown through PromptErrorMsg and skips the
        /// rest, but the finally block always closes the connection and disposes the command.
        /// </summary>
        public void LoadLinesAndAxesPreferences(int currentTemplate, bool loadLines, bool loadAxes)
        {
            //**************************************************
            //Access to Preferences DATA
            //**************************************************
            OleDbCommand myCMD = new OleDbCommand();
            myCMD.Connection = Preferences.PrefsSingleton.OpenConnection();
            try
            {
                OleDbDataReader myReader;//Read

                if (loadLines)
                {
                    int ChannelOrdinal = 0;
                    int Line = 0;
                    for (int j = 0; j < numberOfLoggers; j++)
                    {
                        for (int k = 0; k < Logger[j].NumberOfChannels; k++)
                        {
                            // With UseChannelNums the row is keyed by the channel's own number;
                            // otherwise, or when that number is negative, by a running ordinal
                            // over all loggers. Two loggers with 3 and 2 channels use ordinals 0
                            // to 4.
                            Line = Logger[j].GetChannelNumberByIndex(k);
                            if (!(Preferences.PrefsSingleton.UseChannelNums) || Line < 0)
                            {
                                Line = ChannelOrdinal;
                            }
                            // Both values are ints, so the concatenated query only ever carries
                            // digits and an optional minus sign.
                            myCMD.CommandText = ("SELECT * FROM TBL_LIN WHERE LIN_NUMBER=" + Line + " AND LIN_TEMPLATE=" + currentTemplate);
                            myReader = myCMD.ExecuteReader();
                            if (myReader.Read())
                            {//Valid Data
                                // A matching row sets both style and colour; the colour is stored
                                // as one 32-bit ARGB integer.
                                Logger[j].Channel[k].LineStyle = myReader.GetInt32(myReader.GetOrdinal("LIN_PLOTSTYLE"));
                                Logger[j].Channel[k].LineColor = Color.FromArgb(myReader.GetInt32(myReader.GetOrdinal("LIN_COLOR")));
                            }
                            else
                            {//Default
                                // Without a row only the colour changes, taken from the default
                                // palette by subset number, so subsets must already be assigned;
                                // LineStyle keeps its previous value.
                                Logger[j].Channel[k].LineColor = Preferences.PrefsSingleton.DefaultLineColor(Logger[j].Channel[k].GetSubsetNumber());
                            }
                            myReader.Close();
                            // The ordinal advances for every channel, whether or not a row was
                            // found.
                            ChannelOrdinal++;
                        }
                    }
                }
                //Axes
                if (loadAxes)
                {
                    for (int axisIndex = 0; axisIndex < Graph.GetNumberOfAxes(); axisIndex++)
                    {
                        if (Graph.GraphAxis[axisIndex].DirtyAxis)
                        {
                            // The flag is cleared before the queries run, so an axis whose query
                            // fails is not retried on the next call.
                            Graph.GraphAxis[axisIndex].DirtyAxis = false;
                            int currentAxis = Graph.GraphAxis[axisIndex].AxisUnitNumber;
                            //Get Unit Descption
                            myCMD.CommandText = ("SELECT * FROM TBL_UNI WHERE UNI_UNIT=" + currentAxis);
                            myReader = myCMD.ExecuteReader();
                            if (myReader.HasRows)
                            {
                                myReader.Read();
                                // The unit name is passed through TranslateFactoryInformation;
                                // with no TBL_UNI row the axis keeps its previous name.
                                Graph.GraphAxis[axisIndex].AxisUnitName = Preferences.PrefsSingleton.TranslateFactoryInformation( myReader.GetString(myReader.GetOrdinal("UNI_DESCRIPTION")));
                            }
                            myReader.Close();
                            myCMD.CommandText = ("SELECT * FROM TBL_AXS WHERE AXS_UNIT=" + currentAxis + " AND AXS_TEMPLATE=" + currentTemplate);
                            myReader = myCMD.ExecuteReader();
                            if (myReader.HasRows)
                            {
                                myReader.Read();
                                // With no row for this unit and template, the axis keeps its
                                // current scale, range, plot style and precision.
                                Graph.GraphAxis[axisIndex].AxisScale = (AxisScaleKey)(myReader.GetInt32(myReader.GetOrdinal("AXS_SCALE")));
                                Graph.GraphAxis[axisIndex].AxisMinY = myReader.GetDouble(myReader.GetOrdinal("AXS_MIN"));
                                Graph.GraphAxis[axisIndex].AxisMaxY = myReader.GetDouble(myReader.GetOrdinal("AXS_MAX"));
                                Graph.GraphAxis[axisIndex].AxisPlotStyle = myReader.GetInt32(myReader.GetOrdinal("AXS_PLOTSTYLE"));
                                // The int is narrowed to byte without a range check, so a stored
                                // 300 would become 44.
                                Graph.GraphAxis[axisIndex].AxisPrecision = (byte)(myReader.GetInt32(myReader.GetOrdinal("AXS_PRECISION")));
                            }
                            myReader.Close();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.InternalError, true, false);
            }
            finally
            {
                myCMD.Connection.Close();
                myCMD.Dispose();
            }
        }
        //---------------------------
        //Access to Core Information
        //---------------------------
        public void LoadGraphCorePreferences(int currentTemplate)
        {
            //Set DataReader Access
            OleDbCommand myCMD = new OleDbCommand();
            // Reads the single TBL_GRP row for the template and copies look-and-feel settings into
            // Graph; with no row Graph is left unchanged. Errors go to PromptErrorMsg, and the
            // connection is closed and the command disposed after the catch.
            myCMD.Connection = Preferences.PrefsSingleton.OpenConnection();
            myCMD.CommandText = "SELECT * FROM TBL_GRP WHERE GRP_TEMPLATE=" + currentTemplate;
            try
            {
                OleDbDataReader myReader = myCMD.ExecuteReader();
                if (myReader.Read())
                {
                    // One converter serves all three fonts; every one of its fields is set again
                    // before each ConvertDBFieldsToFont call, so values never carry over from one
                    // font to the next.
                    CFontConverter fcon = new CFontConverter();
                    //---------------------------------
                    //Load Core INFO
                    //---------------------------------
                    Graph.BorderStyle = myReader.GetInt32(myReader.GetOrdinal("GRP_BORDERSTYLE"));
                    Graph.ViewingStyle = myReader.GetInt32(myReader.GetOrdinal("GRP_VIEWINGSTYLE"));
                    Graph.GridLineStyle = myReader.GetInt32(myReader.GetOrdinal("GRP_GRIDLINESTYLE"));
                    Graph.GridLineControl = myReader.GetInt32(myReader.GetOrdinal("GRP_GRIDLINETYPE"));
                    // The Int16 value is reinterpreted as ushort, so a stored -1 would become
                    // 65535.
                    Graph.GridLinesX = (ushort)myReader.GetInt16(myReader.GetOrdinal("GRP_GRIDLINESX"));
                    Graph.GridLinesY = (ushort)myReader.GetInt16(myReader.GetOrdinal("GRP_GRIDLINESY"));
                    Graph.DataShadows = myReader.GetInt32(myReader.GetOrdinal("GRP_DATASHADOWS"));
                    Graph.ZoomStyle = myReader.GetInt32(myReader.GetOrdinal("GRP_ZOOMINGSTYLE"));
                    Graph.GridInFront = myReader.GetBoolean(myReader.GetOrdinal("GRP_GRIDINFRONT"));
                    Graph.MarkDataPoints = myReader.GetBoolean(myReader.GetOrdinal("GRP_MARKDATAPOINTS"));
                    Graph.HideYAxis = myReader.GetBoolean(myReader.GetOrdinal("GRP_HIDEYAXIS"));
                    Graph.HideComments = myReader.GetBoolean(myReader.GetOrdinal("GRP_HIDECOMMENTS"));
                    int legendLoc = myReader.GetInt32(myReader.GetOrdinal("GRP_LEGENDSTYLE"));
                    // Legend style 4 means no legend: ShowLegend turns false and LegendLocation is
                    // forced to 0. Any other value is used as the location itself.
                    Graph.ShowLegend = (legendLoc == 4) ? false : true;
                    if (Graph.ShowLegend)
                    {
                        Graph.LegendLocation = legendLoc;
                    }
                    else
                    {
                        Graph.LegendLocation = 0;
                    }
                    //---------------------------------
                    //Load Color Scheme
                    //---------------------------------
                    Graph.ColorGraphBackground =  Color.FromArgb(myReader.GetInt32(myReader.GetOrdinal("GRP_COLORGRAPHBACK")));
                    Graph.ColorDeskBackground = Color.FromArgb(myReader.GetInt32(myReader.GetOrdinal("GRP_COLORDESKBACK")));
                    // Two colour columns map to differently named properties: the axes and
                    // gridline colour goes to ColorGraphForeground and the graph text colour to
                    // ColorDeskForeground.
                    Graph.ColorGraphForeground = Color.FromArgb(myReader.GetInt32(myReader.GetOrdinal("GRP_COLORAXESGRIDLINE")));
                    Graph.ColorDeskForeground = Color.FromArgb(myReader.GetInt32(myReader.GetOrdinal("GRP_COLORGRAPHTEXT")));
                    Graph.ColorGraphShadow = Color.FromArgb(myReader.GetInt32(myReader.GetOrdinal("GRP_COLORGRAPHSHADOW")));
                    Graph.ColorTableBackground = Color.FromArgb(myReader.GetInt32(myReader.GetOrdinal("GRP_COLORDTBACK")));
                    Graph.ColorTableForeground = Color.FromArgb(myReader.GetInt32(myReader.GetOrdinal("GRP_COLORDTFORE")));

                    //---------------------------------
                    //Load Graph Fonts
                    //---------------------------------
                    //Main Title
                    fcon.FontName = myReader.GetString(myReader.GetOrdinal("GRP_MAINTITLEFONTNAME"));
                    fcon.FontSize = myReader.GetFloat(myReader.GetOrdinal("GRP_MAINTITLEFONTSIZE"));
                    fcon.FontBold = myReader.GetBoolean(myReader.GetOrdinal("GRP_MAINTITLEFONTBOLD"));
                    fcon.FontItalic = myReader.GetBoolean(myReader.GetOrdinal("GRP_MAINTITLEFONTITALIC"));
                    fcon.FontUnderline = myReader.GetBoolean(myReader.GetOrdinal("GRP_MAINTITLEFONTUNDERLINE"));
                    Graph.FontMainTitle = fcon.ConvertDBFieldsToFont();
                    //SubTitle
                    fcon.FontName = myReader.GetString(myReader.GetOrdinal("GRP_SUBTITLEFONTNAME"));
                    fcon.FontSize = myReader.GetFloat(myReader.GetOrdinal("GRP_SUBTITLEFONTSIZE"));
                    fcon.FontBold = myReader.GetBoolean(myReader.GetOrdinal("GRP_SUBTITLEFONTBOLD"));
                    fcon.FontItalic = myReader.GetBoolean(myReader.GetOrdinal("GRP_SUBTITLEFONTITALIC"));
                    fcon.FontUnderline = myReader.GetBoolean(myReader.GetOrdinal("GRP_SUBTITLEFONTUNDERLINE"));
                    Graph.FontSubTitles = fcon.ConvertDBFieldsToFont();
                    //Axis and Legend
                    fcon.FontName = myReader.GetString(myReader.GetOrdinal("GRP_LEGENDAXISFONTNAME"));
                    fcon.FontSize = myReader.GetFloat(myReader.GetOrdinal("GRP_LEGENDAXISFONTSIZE"));
                    fcon.FontBold = myReader.GetBoolean(myReader.GetOrdinal("GRP_LEGENDAXISFONTBOLD"));
                    fcon.FontItalic = myReader.GetBoolean(myReader.GetOrdinal("GRP_LEGENDAXISFONTITALIC"));
                    fcon.FontUnderline = myReader.GetBoolean(myReader.GetOrdinal("GRP_LEGENDAXISFONTUNDERLINE"));
                    Graph.FontLegendAxes = fcon.ConvertDBFieldsToFont();
                    //---------------------------------
                    //Show Logo
                    //---------------------------------
                    object tmpChLogo = myReader.GetValue(myReader.GetOrdinal("GRP_SHOWLOGO"));
                    // These three columns may hold NULL, so each is first read with GetValue and
                    // checked for DBNull; NULL gives false or an empty name.
                    if (tmpChLogo != null && tmpChLogo.GetType() != typeof(System.DBNull))
                    {
                        Graph.ShowLogo = myReader.GetBoolean(myReader.GetOrdinal("GRP_SHOWLOGO"));
                    }
                    else
                    {
                        Graph.ShowLogo = false;// set default value
                    }
                    //---------------------------
                    //Logo File
                    //---------------------------
                    tmpChLogo = myReader.GetValue(myReader.GetOrdinal("GRP_LOGOFILE"));
                    if (tmpChLogo != null && tmpChLogo.GetType() != typeof(System.DBNull))
                    {
                        Graph.LogoFilename = myReader.GetString(myReader.GetOrdinal("GRP_LOGOFILE"));
                    }
                    else
                    {
                        Graph.LogoFilename = "";// set default value
                    }
                    //---------------------------------
                    //XDIVAUTO
                    //---------------------------------
                    tmpChLogo = myReader.GetValue(myReader.GetOrdinal("GRP_XDIVAUTO"));
                    if (tmpChLogo != null && tmpChLogo.GetType() != typeof(System.DBNull))
                    {
                        // The boxed value is unboxed directly, so the column must hold a boolean.
                        Graph.XDivAuto = (bool)tmpChLogo;
                    }
                    else
                    {
                        Graph.XDivAuto = false;// set default value
                    }
                }
                myReader.Close();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.InternalError, true, false);
            }
            myCMD.Connection.Close();
            myCMD.Dispose();
        }
        //----------------------------------------------------
        //Method to Load Default Graph Preferences 
        //------------------------------------------------------
        private void LoadDefaultGraphPreferences()
        {
            // Starts from template 1, which GetDefaultPreferencesTemplate may replace through the
            // ref argument. Core settings load before lines and axes, and both lines and every
            // dirty axis are loaded.
            int currentTemplate = 1;
            Preferences.PrefsSingleton.GetDefaultPreferencesTemplate(ref currentTemplate);
            LoadGraphCorePreferences(currentTemplate);
            LoadLinesAndAxesPreferences(currentTemplate, true, true);
        }

        //--------------------------------------------------------
        //Graph From File
        //--------------------------------------------------------
        private void CreateGraphFromFile()
        {
            // Used when the layout came from the file: equations are still checked and channels
            // without one hidden, but axes, subsets and line settings keep their loaded values.
            // Time correction and default preferences are not applied on this path.
            int tmpSubSet = 0;
            //*************************************************
            //Some equations are prototypes we need to disable
            //Unrecognized equations
            //*************************************************
            DisableUnknownEquations();

            //*************************************************
            //Reduce Memory garbage
            //*************************************************
            TrimMe();

            //Set NumberofSubSets in a Graph
            tmpSubSet = CalculateNumberOfSubsets();
            Graph.SetNumberOfSubsets(tmpSubSet);

            //Set Graph.ZoomWidth
            CalculateGraphXAxisElements();

        }

        /// <summary>
        /// Shrinks list capacities to their counts to free memory; no element changes.
        /// </summary>
        private void TrimMe()
        {
            Graph.Comments.TrimToSize();
            Graph.GraphGaps.TrimToSize();
            for (int loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
            {
                Logger[loggerIndex].TrimArrayLists();
                for (int chanIndex = 0; chanIndex < Logger[loggerIndex].NumberOfChannels; chanIndex++)
                {
                    Logger[loggerIndex].Channel[chanIndex].engDataSet.TrimToSize();
                }
            }
        }

        /// <summary>
        /// Passing -1 rescales every axis; any other value rescales only the axis at that index.
        /// Each chosen axis starts from an inverted range and widens for every shown channel on it:
        /// channels spanning 2 to 10 and −5 to 4 give −5 to 10. Hidden channels are ignored, and an
        /// axis with no shown channel gets 0 to 0.
        /// </summary>
        public void PrepareAxisAutoScale(int axisNumber)
        {
            for (int axisIndex = 0; axisIndex < Graph.GetNumberOfAxes(); axisIndex++)
            {
                if (axisIndex == axisNumber || axisNumber == -1)
                {
                    bool nulls = true;
                    Graph.GraphAxis[axisIndex].AxisMaxY = double.MinValue;
                    Graph.GraphAxis[axisIndex].AxisMinY = double.MaxValue;
                    double tmp;
                    double tmp1;
                    for (int loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
                    {
                        for (int chanIndex = 0; chanIndex < Logger[loggerIndex].NumberOfChannels; chanIndex++)
                        {
                            // The channel's axis number is compared with the array index, which
                            // again requires AxisNumber to match position.
                            if (Logger[loggerIndex].Channel[chanIndex].GetAxisNumber() == axisIndex && Logger[loggerIndex].Channel[chanIndex].Show)
                            {
                                nulls = false;
                                tmp = Logger[loggerIndex].Channel[chanIndex].GetHighestDataPoint();
                                tmp1 = Logger[loggerIndex].Channel[chanIndex].GetLowestDataPoint();
                                if (Graph.GraphAxis[axisIndex].AxisMaxY < tmp)
                                {
                                    Graph.GraphAxis[axisIndex].AxisMaxY = tmp;
                                }
                                if (Graph.GraphAxis[axisIndex].AxisMinY > tmp1)
                                {
                                    Graph.GraphAxis[axisIndex].AxisMinY = tmp1;
                                }
                            }
                        }
                    }
                    if (nulls)
                    {
                        Graph.GraphAxis[axisIndex].AxisMaxY = 0;
                        Graph.GraphAxis[axisIndex].AxisMinY = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first channel, in logger-then-channel order, whose subset equals searchSubset
        /// and returns its indices through the ref arguments. When nothing matches it returns false
        /// and leaves both arguments as passed in.
        /// </summary>
        public bool LocateSubSetInfo(int searchSubset, ref int loggerNumber, ref int channelNumber)
        {
            bool res = false;
            for (int loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
            {
                for (int chanIndex = 0; chanIndex < Logger[loggerIndex].NumberOfChannels; chanIndex++)
                {
                    if (Logger[loggerIndex].Channel[chanIndex].GetSubsetNumber() == searchSubset)
                    {
                        loggerNumber = loggerIndex;
                        channelNumber = chanIndex;
                        res = true;
                        break;
                    }
                }
                // The break above only leaves the channel loop; this check stops the logger loop
                // as well.
                if (res)
                {
                    break;
                }
            }
            return res;
        }
        //-------------------------------------------------------
        //Calculate points based on inCommon Properties
        //-------------------------------------------------------
        public void CalculateGraphXAxisElements()
        {
            //*************************************
            //Corrects any inconsistency on dateTime
            //************************************
            DateTime dt1, dt2;
            int i;
            // The graph's start and end are only widened here to cover each logger, never
            // narrowed, so times already held by Graph stay in force when they are wider.
            for (i = 0; i < numberOfLoggers; i++)
            {
                dt1 = (Logger[i].GetStartTime());
                if (dt1 < Graph.GetGraphStartTime())
                {
                    Graph.SetGraphStartTime(Logger[i].GetStartTime());
                }
                dt2 = (Logger[i].GetEndTime());
                if (dt2 > Graph.GetGraphEndTime())
                {
                    Graph.SetGraphEndTime(Logger[i].GetEndTime());
                }
            }
            //---------------------------------
            //Assign Graph DeltaX
            //---------------------------------
            if (IsSingleLoggerFileFrame)
            {//Single Logger Delta x Is Sample Rate
                // With one logger the step is simply its sample rate.
                Graph.SetDeltaX(Logger[0].SampleRate);
            }
            else
            {
                DateTime tStamp1 = new DateTime(0);
                TimeSpan tStamp2 = new TimeSpan(0);

                int maxBit = 10;
                int tmp = 10;
                int remainder;

                decimal[] sampleRate = new decimal[numberOfLoggers];

                // The search starts at the shortest sample rate, held as decimal so the remainder
                // tests below are exact for rates such as 0.5.
                decimal deltaX = (decimal)ShortestSampleRate;
                decimal precision = new decimal(1);

                // tmp is the first candidate divisor for the start-time offsets. A shortest rate
                // under one second truncates to 0 and is raised to 1, so the modulo below never
                // divides by zero.
                tmp = (int)(deltaX);
                if (tmp == 0) tmp = 1;
                for (i = 0; i < numberOfLoggers; i++)
                {
                    sampleRate[i] = (decimal)Logger[i].SampleRate;

                    // One non-whole rate makes the step search below move in hundredths of a
                    // second instead of whole seconds; new decimal(1, 0, 0, false, 2) is 1 scaled
                    // by 10^-2, i.e. 0.01.
                    if (sampleRate[i] != Math.Round(sampleRate[i]))
                    {
                        //we have to lower the precision
                        precision = new decimal(1, 0, 0, false, 2);
                    }

                    tStamp1 = Logger[i].GetStartTime();

                    // This logger's start is compared with every later non-compound logger's
                    // start; the first logger of each pair may be of any type.
                    for (int j = i + 1; j < NumberOfLoggers; j++)
                    {
                        if (Logger[j].LoggerType != (int)(LoggerTypeKey.CompoundLineLogger))
                        {
                            tStamp2 = tStamp1.Subtract(Logger[j].GetStartTime());
                            if (tStamp2.TotalSeconds != 0)
                            {
                                // tmp falls one at a time until it divides the whole-second
                                // offset, and it never rises again, so later pairs keep shrinking
                                // the same value. Example: tmp 60 with an offset of 90 s stops at
                                // 45, since 90 % 45 = 0. Zero offsets are skipped, and fractional
                                // seconds are cut off by the int cast.
                                do
                                {
                                    remainder = (int)Math.Abs(tStamp2.TotalSeconds) % tmp;
                                    if (remainder == 0)
                                    {
                                        break;
                                    }
                                    tmp--;
                                }
                                while (tmp != 0);
                                // If tmp reached 0 it is reset to 1 and the remaining pairs for
                                // this logger are skipped; 1 divides any offset anyway.
                                if (tmp == 0)
                                {
                                    tmp = 1;
                                    break;
                                }
                            }
                        }
                    }
                }
                //corrects the sampleping time to be an integer
                bool evenDivison = false;
                // deltaX falls by precision until every sample rate is an exact multiple of it.
                // Rates 60 and 90 start at 60, fail on 90 % 60 = 30, and stop at 30. With
                // precision 0.01, rates 0.5 and 1.5 stop at once on 0.5.
                while (!evenDivison && deltaX >= precision)
                {
                    evenDivison = true;
                    for (int l = 0; l < sampleRate.Length; l++)
                    {
                        if ((sampleRate[l] % deltaX) != 0)
                        {
                            evenDivison = false;
                            deltaX -= precision;
                            break;
                        }
                    }
                }
                // Falling below precision without finding a common divisor aborts the whole
                // calculation with an ArgumentException, which reaches the caller of
                // InitializeFileFrameGraph.
                if (!evenDivison)//if this happens the file is corrupt
                {
                    throw new ArgumentException(MyResource.GetString("Calcula1",MyCI));
                }


                // maxBit starts at the smaller of the offset divisor tmp and the whole-second part
                // of the step.
                maxBit = (tmp > (int)deltaX) ?
                    (int)deltaX : tmp;


                // A step under one second truncates to 0, so maxBit stays 0 and the adjustment
                // below is skipped.
                if (maxBit == 0)
                {
                    maxBit = (int)deltaX;
                }
                else
                {
                    // Otherwise maxBit falls until it divides both tmp and the step. Continuing
                    // the example, tmp 45 and step 30 give maxBit 15; if nothing above 0 works,
                    // maxBit falls back to the whole step.
                    do
                    {
                        if ((tmp % maxBit) != 0)
                        {
                            maxBit--;
                            continue;
                        }

                        if ((deltaX % maxBit) != 0)
                        {
                            maxBit--;
                            continue;
                        }
                        break;
                    }
                    while (maxBit != 0);
                    if (maxBit == 0)
                    {
                        maxBit = (int)deltaX;
                    }
                }
                // Applied only for steps of at least one second. maxBit is raised to a tenth of
                // the step if lower: with step 100 and a 7 s offset, maxBit falls to 1 and is
                // raised to 10. The new step is maxBit plus the integer share of any remainder; in
                // the 45/30 example it is 15 + 0 / 2 = 15.
                if ((maxBit) <= deltaX && maxBit >= 1 && deltaX >= 1)
                {
                    double tenthOfDeltaX = (double)(deltaX / new decimal(10));
                    if (maxBit < (int)(tenthOfDeltaX))
                    {
                        maxBit = (int)(deltaX / new decimal(10));
                    }
                    tmp = (int)(deltaX) / maxBit;
                    int lowDeltaRest = (int)(deltaX) % maxBit;
                    if (tmp < 1)
                    {
                        tmp = 1;
                    }
                    deltaX = maxBit + (lowDeltaRest / tmp);
                }
                Graph.SetDeltaX((double)(deltaX));
            }
            // A step with a fractional part, such as 0.5 s, switches time stamps to the
            // millisecond format.
            if (Graph.GetDeltaX() != (int)Graph.GetDeltaX())
            {
                fastTimeStamp = true;
            }
            //---------------------------------------------------------
            //Corrects GraphWidth
            //---------------------------------------------------------
            TimeSpan zOffset;
            double tmpPoints = 0;
            if (IsSingleLoggerFileFrame)
            {
                // With one logger the point count is its sample count.
                tmpPoints = Logger[0].NumberOfSamples;
            }
            else
            {
                // With several loggers the count is span divided by step plus one, e.g. 3600 s at
                // a 15 s step gives 241 points before the gap adjustments below.
                zOffset = Graph.GetGraphEndTime().Subtract(Graph.GetGraphStartTime());
                tmpPoints = zOffset.TotalSeconds / Graph.GetDeltaX();
                tmpPoints = tmpPoints + 1;
            }

            //---------------------------------------------------------
            //Corrects GraphGaps
            //---------------------------------------------------------
            if (!IsSingleLoggerFileFrame)
            {
                // Gaps are rebuilt from scratch on each multi-logger call; a single-logger frame
                // keeps whatever gaps Graph already holds.
                Graph.ClearGraphGaps();
                DateTime[] sortedDeploy = new DateTime[numberOfLoggers];
                for (i = 0; i < numberOfLoggers; i++)
                {
                    sortedDeploy[i] = (Logger[i].GetStartTime());
                }
                // Loggers are walked in start-time order; firstStamp tracks the latest end time
                // reached so far and begins at the graph start.
                Array.Sort(sortedDeploy);
                DateTime firstStamp = Graph.GetGraphStartTime();
                for (i = 0; i < sortedDeploy.Length; i++)
                {
                    for (int j = 0; j < numberOfLoggers; j++)
                    {
                        // The first logger with this start time is used, so two loggers with
                        // identical starts both resolve to that same first logger.
                        if (Logger[j].GetStartTime() == sortedDeploy[i])
                        {
                            double tStampDeploy = 0, VisualPos = 0;
                            dt1 = sortedDeploy[i];
                            dt2 = (Logger[j].GetEndTime());

                            // A start more than MAXGRAPHGAPINDELTAS steps past firstStamp is a
                            // large gap: its length in steps minus that allowance is recorded with
                            // logger -1 at firstStamp's position and removed from the point count,
                            // so only the allowance stays. At a 15 s step, a start 3000 s late
                            // removes 200 − MAXGRAPHGAPINDELTAS points, provided that exceeds the
                            // limit.
                            if (firstStamp.AddSeconds(Graph.GetDeltaX() * Graph.MAXGRAPHGAPINDELTAS) < dt1)
                            {
                                zOffset = dt1.Subtract(firstStamp);
                                tStampDeploy = (double)((decimal)zOffset.TotalSeconds / (decimal)Graph.GetDeltaX());
                                tStampDeploy -= Graph.MAXGRAPHGAPINDELTAS;
                                zOffset = firstStamp.Subtract(Graph.GetGraphStartTime());
                                VisualPos = (double)((decimal)zOffset.TotalSeconds / (decimal)Graph.GetDeltaX());
                                Graph.AddGraphGap(VisualPos, tStampDeploy, -1, GapTypeKey.LargeDataGap);
                                tmpPoints -= tStampDeploy;
                            }
                            else
                            {
                                zOffset = dt1.Subtract(firstStamp);
                                // Otherwise the start's misalignment with the step grid is
                                // measured. Decimal % keeps the sign of the dividend, so a logger
                                // starting before firstStamp gives a negative remainder, which is
                                // shifted up by one step.
                                tStampDeploy = (double)((decimal)zOffset.TotalSeconds % (decimal)Graph.GetDeltaX());
                                if (tStampDeploy != 0)
                                {
                                    if (tStampDeploy < 0)
                                    {
                                        tStampDeploy = Graph.GetDeltaX() + tStampDeploy;
                                    }
                                    // The remainder becomes a fraction of a step toward the nearer
                                    // grid line: at a 15 s step, 12 s gives −3 / 15 = −0.2 and 4 s
                                    // gives 4 / 15 ≈ 0.267. It is recorded as a sample offset for
                                    // logger j and subtracted from the point count; exact
                                    // alignment records nothing.
                                    if (tStampDeploy >= Graph.GetDeltaX() / 2)
                                    {
                                        tStampDeploy = (-1 * (Graph.GetDeltaX() - tStampDeploy)) / Graph.GetDeltaX();
                                    }
                                    else
                                    {
                                        tStampDeploy = tStampDeploy / Graph.GetDeltaX();
                                    }
                                    zOffset = firstStamp.Subtract(Graph.GetGraphStartTime());
                                    VisualPos = (double)((decimal)zOffset.TotalSeconds / (decimal)Graph.GetDeltaX());
                                    Graph.AddGraphGap(VisualPos, tStampDeploy, j, GapTypeKey.SampleOffset);
                                    tmpPoints -= tStampDeploy;
                                }
                            }
                            // firstStamp only moves forward, so a logger ending inside an earlier
                            // one does not pull it back.
                            if (dt2 > firstStamp)
                            {
                                firstStamp = dt2;
                            }
                            break;
                        }
                    }

                }
            }
            // Math.Round uses banker's rounding by default, so 240.5 becomes 240 and 241.5 becomes
            // 242.
            Graph.PointsX = ((int)(Math.Round(tmpPoints)));
        }

        /// <summary>
        /// Applies user changes to units, calibrations and equations in five passes: convert dirty
        /// axes to their new sub-unit, re-resolve channels with changed equations, redistribute
        /// channels, optionally rebuild the axis set, then recalculate engineering data for
        /// affected loggers. An exception is reported through PromptErrorMsg and stops the
        /// remaining passes, while values already converted stay converted.
        /// </summary>
        public void RefreshAfterDataPreferencesChanges(bool ForceCheckOrphans)
        {
            // One flag per logger; a true entry triggers RecalculateEngineeringData in the last
            // pass.
            bool[] calculateData = new bool[numberOfLoggers];
            calculateData.Initialize();
            try
            {
                int axisIndex;
                StruSubUnitInfo qResult;
                double oldScale;
                double oldOffset;
                double newPoint;
                int loggerIndex, chanIndex, dtIndex;

                //***************************************
                //Loop for every Dirty Axis information
                //***************************************
                for (axisIndex = 0; axisIndex < Graph.GetNumberOfAxes(); axisIndex++)
                {
                    if (Graph.GraphAxis[axisIndex].DirtyAxis)
                    {
                        Graph.GraphAxis[axisIndex].DirtyAxis = false;
                        qResult = new StruSubUnitInfo();
                        // The axis's unit and selected sub-unit are looked up; if the preferences
                        // database has no match, the axis is left unconverted even though its
                        // dirty flag is already cleared.
                        if (Preferences.PrefsSingleton.GetSubUnitInfo(Graph.GraphAxis[axisIndex].AxisUnitNumber, Graph.GraphAxis[axisIndex].AxisSubUnitNumber, ref qResult))
                        {
                            // The old scale and offset are kept before being overwritten, because
                            // every conversion below goes back through base units with them.
                            oldScale = Graph.GraphAxis[axisIndex].AxisSubUnitScale;
                            oldOffset = Graph.GraphAxis[axisIndex].AxisSubUnitOffset;
                            Graph.GraphAxis[axisIndex].AxisSubUnitSymbol = qResult.SubUnitSymbol;
                            Graph.GraphAxis[axisIndex].AxisSubUnitScale = qResult.SubUnitScale;
                            Graph.GraphAxis[axisIndex].AxisSubUnitOffset = qResult.SubUnitOffset;


                            //********************************
                            //Correct Max Eng boundaries
                            //********************************
                            newPoint = Graph.GraphAxis[axisIndex].AxisZoomMaxY;
                            // Values convert as (value − oldOffset) / oldScale × newScale +
                            // newOffset. For °C to °F, with old 1 and 0 and new 1.8 and 32, a zoom
                            // top of 100 becomes 212. oldScale is a divisor, so it must not be 0.
                            newPoint -= oldOffset;//remove offset
                            newPoint /= oldScale;//remove factor
                            newPoint *= Graph.GraphAxis[axisIndex].AxisSubUnitScale;//Add new Factor
                            newPoint += Graph.GraphAxis[axisIndex].AxisSubUnitOffset;//Add new Offset
                            Graph.GraphAxis[axisIndex].AxisZoomMaxY = newPoint;//Set Changes

                            //********************************
                            //Correct Min Eng boundaries
                            //********************************
                            newPoint = Graph.GraphAxis[axisIndex].AxisZoomMinY;
                            newPoint -= oldOffset;//remove offset
                            newPoint /= oldScale;//remove factor
                            newPoint *= Graph.GraphAxis[axisIndex].AxisSubUnitScale;//Add new Factor
                            newPoint += Graph.GraphAxis[axisIndex].AxisSubUnitOffset;//Add new Offset
                            Graph.GraphAxis[axisIndex].AxisZoomMinY = newPoint;//Set Changes
                            ///
                            ///Sync Zoom Lenvels!!!!!
                            ///
                            UpdateZoomInformation(Graph.GraphAxis[axisIndex].AxisUnitNumber, oldScale, oldOffset, qResult.SubUnitScale, qResult.SubUnitOffset);


                            //************************************************
                            //Adjust Sub Unit and engineering Data
                            //************************************************
                            for (loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
                            {
                                // Every channel with the axis's unit takes the axis's sub-unit
                                // number, symbol, scaling and its current AxisSubUnitName.
                                for (chanIndex = 0; chanIndex < Logger[loggerIndex].NumberOfChannels; chanIndex++)
                                {
                                    if (Logger[loggerIndex].Channel[chanIndex].UnitNumber == Graph.GraphAxis[axisIndex].AxisUnitNumber)
                                    {
                                        Logger[loggerIndex].Channel[chanIndex].SubUnitNumber = Graph.GraphAxis[axisIndex].AxisSubUnitNumber;
                                        Logger[loggerIndex].Channel[chanIndex].SubUnitSymbol = Graph.GraphAxis[axisIndex].AxisSubUnitSymbol;
                                        Logger[loggerIndex].Channel[chanIndex].SubUnitOffset = Graph.GraphAxis[axisIndex].AxisSubUnitOffset;
                                        Logger[loggerIndex].Channel[chanIndex].SubUnitScale = Graph.GraphAxis[axisIndex].AxisSubUnitScale;
                                        Logger[loggerIndex].Channel[chanIndex].SubUnitName = Graph.GraphAxis[axisIndex].AxisSubUnitName;
                                        //**************************************
                                        //adjust eng units to Only for Dataloggers
                                        //**************************************
                                        if (Logger[loggerIndex].LoggerType != (int)LoggerTypeKey.CompoundLineLogger)
                                        {
                                            // Stored engineering values are converted in place,
                                            // point by point, with the same formula; compound line
                                            // loggers are skipped in this step.
                                            for (dtIndex = 0; dtIndex < Logger[loggerIndex].Channel[chanIndex].engDataSet.Count; dtIndex++)
                                            {
                                                newPoint = Convert.ToDouble(Logger[loggerIndex].Channel[chanIndex].engDataSet[dtIndex]);
                                                newPoint -= oldOffset;//add Offset
                                                newPoint /= oldScale;//add factor
                                                newPoint *= Graph.GraphAxis[axisIndex].AxisSubUnitScale;//Correct Engineering units
                                                newPoint += Graph.GraphAxis[axisIndex].AxisSubUnitOffset;//add Offset
                                                // Results are stored back as float, so each
                                                // conversion keeps only about seven significant
                                                // digits.
                                                Logger[loggerIndex].Channel[chanIndex].engDataSet[dtIndex] = (float)(newPoint);
                                            }
                                        }
                                        //**************************************
                                        //Correct comments engineering units
                                        //**************************************
                                        Graph.UpdateCommentYCoordinate(loggerIndex, chanIndex, oldScale, oldOffset, Graph.GraphAxis[axisIndex].AxisSubUnitScale, Graph.GraphAxis[axisIndex].AxisSubUnitOffset);
                                    }
                                }
                            }
                        }
                    }
                }
                //************************************
                //Correct Channels with Invalid Axes
                //************************************
                bool dataBaseCleanup = ForceCheckOrphans;
                // dataBaseCleanup starts from the caller's request and also turns on when a
                // changed equation moves a channel to another unit; it enables the axis rebuild
                // pass below.
                bool recalcSubUnits = false;
                for (loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
                {
                    for (chanIndex = 0; chanIndex < Logger[loggerIndex].NumberOfChannels; chanIndex++)
                    {//Correct otherwise invalid graph
                        // Every channel loses its axis and subset here, so
                        // DistributeChannelsInAxes below must run before anything uses them again.
                        Logger[loggerIndex].Channel[chanIndex].SetAxisNumber(-1);
                        Logger[loggerIndex].Channel[chanIndex].SetSubsetNumber(-1);
                        // A calibration change only requires the logger's data to be recalculated.
                        if (Logger[loggerIndex].Channel[chanIndex].DirtyCalibration)
                        {
                            Logger[loggerIndex].Channel[chanIndex].DirtyCalibration = false;
                            calculateData[loggerIndex] = true;
                        }
                        if (Logger[loggerIndex].Channel[chanIndex].DirtyEquation)
                        {
                            calculateData[loggerIndex] = true;
                            //*******************************************
                            //Adjust Equation Units If channels don't get new equations
                            //*******************************************
                            StruEquationInfo qEquationInfo = new StruEquationInfo();
                            // The new equation is looked up by logger type, channel type and
                            // equation number.
                            Preferences.PrefsSingleton.GetEquationInfo(Logger[loggerIndex].LoggerType, Logger[loggerIndex].Channel[chanIndex].ChannelType, Logger[loggerIndex].Channel[chanIndex].Equation, ref qEquationInfo);
                            if (Logger[loggerIndex].Channel[chanIndex].UnitNumber != qEquationInfo.EqnUnitNumber)
                            {
                                dataBaseCleanup = true;
                            }
                            //*******************************************

                            //Channels to adjust
                            for (int axIndex = 0; axIndex < Graph.GetNumberOfAxes(); axIndex++)
                            {
                                // If an axis already shows the new unit, the channel adopts that
                                // axis's sub-unit, precision and scaling instead of the equation's
                                // defaults, so it lines up with channels already plotted there.
                                if (Graph.GraphAxis[axIndex].AxisUnitNumber == qEquationInfo.EqnUnitNumber)
                                {
                                    qEquationInfo.DefSubUnit = Graph.GraphAxis[axIndex].AxisSubUnitNumber;
                                    qEquationInfo.DefSubUnitSymbol = Graph.GraphAxis[axIndex].AxisSubUnitSymbol;
                                    qEquationInfo.DefPrecision = Graph.GraphAxis[axIndex].AxisPrecision;
                                    //SubUnitScale and offset
                                    qEquationInfo.DefSubUnitOffset = Graph.GraphAxis[axIndex].AxisSubUnitOffset;
                                    qEquationInfo.DefSubUnitScale = Graph.GraphAxis[axIndex].AxisSubUnitScale;
                                    break;
                                }
                            }
                            // The channel takes the new unit and GUID plus either the matching
                            // axis's settings or the equation's defaults, and errorEquation is
                            // cleared.
                            Logger[loggerIndex].Channel[chanIndex].UnitNumber = qEquationInfo.EqnUnitNumber;
                            Logger[loggerIndex].Channel[chanIndex].EquationGUID = qEquationInfo.EqnGUID;
                            Logger[loggerIndex].Channel[chanIndex].SubUnitNumber = qEquationInfo.DefSubUnit;
                            Logger[loggerIndex].Channel[chanIndex].SubUnitSymbol = qEquationInfo.DefSubUnitSymbol;
                            Logger[loggerIndex].Channel[chanIndex].Precision = qEquationInfo.DefPrecision;
                            //SubUnitScale and offset
                            Logger[loggerIndex].Channel[chanIndex].SubUnitScale = qEquationInfo.DefSubUnitScale;
                            Logger[loggerIndex].Channel[chanIndex].SubUnitOffset = qEquationInfo.DefSubUnitOffset;
                            Logger[loggerIndex].Channel[chanIndex].SubUnitName = qEquationInfo.DefSubUnitDescription;
                            Logger[loggerIndex].Channel[chanIndex].errorEquation = false;
                            //*******************************************
                            Logger[loggerIndex].Channel[chanIndex].DirtyEquation = !Logger[loggerIndex].CheckEquation(Logger[loggerIndex].Channel[chanIndex].EquationGUID, qEquationInfo.EqnSource);
                            recalcSubUnits |= Logger[loggerIndex].Channel[chanIndex].DirtyEquation;
                        }
                    }
                }
                if (recalcSubUnits)
                {
                    // PopulateChannels false fetches equations only, leaving the unit settings
                    // just assigned to the channels untouched.
                    LoadDirtyEquations(false);
                }

                //************************************
                //Distribute Channel For Display
                //************************************
                DistributeChannelsInAxes();

                //*************************************
                //Remove Orphan Axes
                //*************************************
                if (dataBaseCleanup)
                {
                    // An axis is orphaned when no channel points at its index. Orphans are
                    // collected by unit number and removed in a second loop.
                    ArrayList removalArray = new ArrayList();
                    int ii;
                    bool ImOrphan;
                    int j, k;

                    for (ii = 0; ii < Graph.GetNumberOfAxes(); ii++)
                    {
                        ImOrphan = true;
                        // The ImOrphan condition stops scanning further loggers once a channel
                        // using the axis has been found.
                        for (j = 0; j < numberOfLoggers && ImOrphan; j++)
                        {
                            for (k = 0; k < Logger[j].NumberOfChannels; k++)
                            {
                                if (Logger[j].Channel[k].GetAxisNumber() == ii)
                                {
                                    ImOrphan = false;
                                    break;
                                }
                            }
                        }
                        if (ImOrphan)
                        {
                            removalArray.Add(Graph.GraphAxis[ii].AxisUnitNumber);
                        }
                    }
                    // Update the channel axis if there are other axis
                    int relocateCounter;
                    for (relocateCounter = 0; relocateCounter < removalArray.Count; relocateCounter++)
                    {
                        Graph.RemoveAxisByUnitNumber((int)removalArray[relocateCounter]);
                    }
                    // removalArray is reused, now to collect, once each, the units of channels
                    // left without an axis.
                    removalArray.Clear();
                    //***********************************************
                    //Add Missing Axes for the loaded Unit.....
                    //***********************************************
                    bool needsAdding = false;
                    for (j = 0; j < numberOfLoggers; j++)
                    {
                        for (k = 0; k < Logger[j].NumberOfChannels; k++)
                        {
                            if (Logger[j].Channel[k].GetAxisNumber() == -1)
                            {
                                needsAdding = true;
                                if (!removalArray.Contains(Logger[j].Channel[k].UnitNumber))
                                {
                                    removalArray.Add(Logger[j].Channel[k].UnitNumber);
                                }
                            }
                        }
                    }
                    // Added axes take their settings from the default template; line settings are
                    // not reloaded, so channel colours stay as they are.
                    if (needsAdding)
                    {
                        for (ii = 0; ii < removalArray.Count; ii++)
                        {
                            Graph.AddAxisByUnitNumber((int)removalArray[ii]);
                        }
                        removalArray.Clear();//clean for returning
                        int currentTemplate = 1;
                        Preferences.PrefsSingleton.GetDefaultPreferencesTemplate(ref currentTemplate);
                        LoadLinesAndAxesPreferences(currentTemplate, false, true);
                    }
                    // Axes are reordered to follow channel order, then channels are distributed
                    // again and sub-unit data propagated, so axis numbers, subsets and axis
                    // scaling agree with the new axis set.
                    ReSortAxes();
                    DistributeChannelsInAxes();
                    PropagateSubUnitsFromChannelsToAxes();
                }
                //***********************************************
                //Insert recalculate of data
                //***********************************************
                for (loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
                {
                    // Only loggers flagged in the equation and calibration pass are recalculated.
                    if (calculateData[loggerIndex])
                    {
                        Logger[loggerIndex].RecalculateEngineeringData();
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.InternalError, true, false);
            }
        }

        /// <summary>
        /// Reorders axes so they follow the first appearance of each unit in logger-then-channel
        /// order, and renumbers AxisNumber to the new position. If the count of distinct channel
        /// units differs from the axis count, the axes are left as they are.
        /// </summary>
        private void ReSortAxes()
        {
            CGraph.CGraphAxis[] sortedAxes = new CGraph.CGraphAxis[Graph.GetNumberOfAxes()];
            ArrayList spotKeeper = new ArrayList();//Keep record of what I have
            for (int loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
            {
                for (int chanIndex = 0; chanIndex < Logger[loggerIndex].NumberOfChannels; chanIndex++)
                {
                    if (!spotKeeper.Contains(Logger[loggerIndex].Channel[chanIndex].UnitNumber))
                    {
                        spotKeeper.Add(Logger[loggerIndex].Channel[chanIndex].UnitNumber);
                    }
                }
            }
            if (spotKeeper.Count == Graph.GetNumberOfAxes())
            {
                for (int position = 0; position < spotKeeper.Count; position++)
                {
                    for (int axisCounter = 0; axisCounter < Graph.GetNumberOfAxes(); axisCounter++)
                    {
                        if (Graph.GraphAxis[axisCounter].AxisUnitNumber == (int)spotKeeper[position])
                        {
                            sortedAxes[position] = Graph.GraphAxis[axisCounter];
                            // Setting AxisNumber to the position keeps the rule that channel axis
                            // numbers can index GraphAxis directly.
                            sortedAxes[position].AxisNumber = position;
                            break;
                        }
                    }
                }
                Graph.GraphAxis = sortedAxes;
            }
            spotKeeper.Clear();
            spotKeeper.TrimToSize();
        }

        /// <summary>
        /// Each zoom level is popped, its ranges for unitNumber converted with the same base-unit
        /// formula as the axis, and pushed onto a second stack; moving them back restores the
        /// original order. Levels A (bottom), B, C pop as C, B, A, sit in restoreZ with A on top,
        /// and return with C on top again.
        /// </summary>
        private void UpdateZoomInformation(int unitNumber, double oldScale, double oldOffset, double newScale, double newOffset)
        {
            Stack restoreZ = new Stack();
            while (ZoomLevels.Count > 0)
            {
                ZoomStruct tmpZ = (ZoomStruct)ZoomLevels.Pop();
                for (int i = 0; i < tmpZ.zoomAxes.Count; i++)
                {
                    // tmpA is a copy of a boxed struct, so the changed copy must be written back;
                    // RemoveAt then Insert at the same index keeps the level's axis order.
                    ZoomAxesStruct tmpA = (ZoomAxesStruct)tmpZ.zoomAxes[i];
                    if (tmpA.axisUnit == unitNumber)
                    {
                        tmpA.yMax = tmpA.yMax - oldOffset;
                        tmpA.yMax = tmpA.yMax / oldScale;
                        tmpA.yMin = tmpA.yMin - oldOffset;
                        tmpA.yMin = tmpA.yMin / oldScale;
                        tmpA.yMax = tmpA.yMax * newScale;
                        tmpA.yMax = tmpA.yMax + newOffset;
                        tmpA.yMin = tmpA.yMin * newScale;
                        tmpA.yMin = tmpA.yMin + newOffset;
                        tmpZ.zoomAxes.RemoveAt(i);
                        tmpZ.zoomAxes.Insert(i, tmpA);
                    }
                }
                restoreZ.Push(tmpZ);
            }
            ZoomLevels.Clear();
            while (restoreZ.Count > 0)
            {
                ZoomLevels.Push(restoreZ.Pop());
            }
            restoreZ.Clear();
        }





        ///
        /// Sets dirty flag for equations that are build in the standard file
        /// 
        public bool InitializeEquations()
        {
            for (int i = 0; i < numberOfLoggers; i++)
            {
                Logger[i].ClearEquations();
                for (int chanIndex = 0; chanIndex < Logger[i].NumberOfChannels; chanIndex++)
                {
                    Logger[i].Channel[chanIndex].DirtyEquation = true;
                }
            }
            return LoadDirtyEquations(true);
        }

        /// <summary>
        /// Clears and marks only this logger; the reload still walks every logger, but channels
        /// elsewhere that are not dirty only have their stored equations read back.
        /// </summary>
        public bool InitializeEquations(int argLoggerIndex)
        {
            Logger[argLoggerIndex].ClearEquations();
            for (int chanIndex = 0; chanIndex < Logger[argLoggerIndex].NumberOfChannels; chanIndex++)
            {
                Logger[argLoggerIndex].Channel[chanIndex].DirtyEquation = true;
            }
            return LoadDirtyEquations(true);
        }

        /// <summary>
        /// Marks one channel without clearing the logger's list, then loads only that channel's
        /// equation and the equations it calls.
        /// </summary>
        public bool InitializeEquations(int argLoggerIndex, int argChannelIndex)
        {   // Initializes equations for a specific channel.
            Logger[argLoggerIndex].Channel[argChannelIndex].DirtyEquation = true;
            return LoadDirtyEquations(true, argLoggerIndex, argChannelIndex);
        }

        /// <summary>
        /// Builds, per logger, the list of equations its channels need, adds the equations those
        /// call directly or indirectly, and stores the list on the logger. Dirty channels are
        /// looked up in the preferences database; a failed lookup leaves the channel dirty and
        /// skips it. Malformed calls and self-references throw and are not caught here; other
        /// failures only make the result false.
        /// </summary>
        public bool LoadDirtyEquations(bool PopulateChannels)
        {
            bool res = true;
            StruEquationInfo qResult;
            CEquationInfo tmp;
            // Holds one CEquationInfo per GUID for the current logger and is emptied at the start
            // of each logger.
            ArrayList requests = new ArrayList();//to stop querying for already done things
            //----------------------------
            //Add build in Equations
            //----------------------------
            for (int loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
            {
                requests.Clear();
                //---------------
                //for each channel
                //---------------
                for (int chanIndex = 0; chanIndex < Logger[loggerIndex].NumberOfChannels; chanIndex++)
                {
                    tmp = new CEquationInfo();
                    if (Logger[loggerIndex].Channel[chanIndex].DirtyEquation)
                    {
                        qResult = new StruEquationInfo();
                        if (Preferences.PrefsSingleton.GetEquationInfo(Logger[loggerIndex].LoggerType, Logger[loggerIndex].Channel[chanIndex].ChannelType, Logger[loggerIndex].Channel[chanIndex].Equation, ref qResult))
                        {
                            Logger[loggerIndex].Channel[chanIndex].DirtyEquation = false;
                            tmp.EquationGUID = (qResult.EqnGUID);
                            tmp.EquationDescription = (qResult.EqnDescription);
                            tmp.EquationSource = (qResult.EqnSource);
                            tmp.EquationFactory = (qResult.EqnFactory);
                            tmp.EquationResolution = (qResult.LoggerResolution);
                            tmp.EquationUnit = (qResult.EqnUnitNumber);
                            // PopulateChannels true also copies the equation's unit, sub-unit,
                            // precision and scaling defaults onto the channel.
                            if (PopulateChannels)
                            {
                                Logger[loggerIndex].Channel[chanIndex].EquationGUID = (qResult.EqnGUID);
                                Logger[loggerIndex].Channel[chanIndex].UnitNumber = (qResult.EqnUnitNumber);
                                Logger[loggerIndex].Channel[chanIndex].SubUnitNumber = (qResult.DefSubUnit);
                                Logger[loggerIndex].Channel[chanIndex].Precision = (qResult.DefPrecision);
                                Logger[loggerIndex].Channel[chanIndex].SubUnitSymbol = (qResult.DefSubUnitSymbol);
                                Logger[loggerIndex].Channel[chanIndex].SubUnitOffset = (qResult.DefSubUnitOffset);
                                Logger[loggerIndex].Channel[chanIndex].SubUnitScale = (qResult.DefSubUnitScale);
                                Logger[loggerIndex].Channel[chanIndex].SubUnitName = (qResult.DefSubUnitDescription);
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // A channel that is not dirty reuses the equation its logger already holds
                        // under the channel's GUID.
                        Logger[loggerIndex].GetEquation(Logger[loggerIndex].Channel[chanIndex].EquationGUID, ref tmp);
                    }
                    bool found = false;
                    // Deduplication is by GUID, so two channels using one equation add it once.
                    for (int ii = 0; ii < requests.Count; ii++)
                    {
                        found |= (((CEquationInfo)requests[ii]).EquationGUID == tmp.EquationGUID);
                    }
                    if (!found)
                    {
                        requests.Add(tmp);
                    }
                }
                //--------------------------------
                //have to go through all dependents
                //------------------------------
                for (int ii = 0; ii < requests.Count; ii++)
                {
                    // Factory equations are not parsed; only user equations are searched for calls
                    // to other equations.
                    if (!((CEquationInfo)requests[ii]).EquationFactory)
                    {
                        // eqnDependency starts with the root, and the loop below runs while the
                        // list grows, walking calls breadth first until no new GUID appears. Each
                        // GUID enters once, so cycles cannot loop forever, and a call back to the
                        // root throws.
                        ArrayList eqnDependency = new ArrayList();
                        eqnDependency.Add(requests[ii]);
                        for (int jj = 0; jj < eqnDependency.Count; jj++)
                        {
                            if (!((CEquationInfo)eqnDependency[jj]).EquationFactory)
                            {
                                string prototypeString;
                                string isolatedGUID;
                                int tmpCompare;
                                int startPoint;
                                int endPoint;
                                //------------------------------------------------------
                                //Recurrence for indirect Equation Call
                                //------------------------------------------------------
                                prototypeString = ((CEquationInfo)eqnDependency[jj]).EquationSource;
                                tmpCompare = -1;
                                // The source is upper-cased, so keyword matching ignores case and
                                // extracted GUIDs come out in upper case.
                                prototypeString = prototypeString.ToUpper();
                                while ((tmpCompare = (prototypeString.IndexOf("CALCULATEEQUATION"))) >= 0)
                                {
                                    //Get GUID
                                    startPoint = prototypeString.IndexOf("(\"", tmpCompare);
                                    // The GUID text begins two characters after the (" that
                                    // follows the keyword and runs up to the closing quote found
                                    // by the search below.
                                    endPoint = -1;
                                    if (startPoint != -1)
                                    {
                                        endPoint = prototypeString.IndexOf("\"", (startPoint + 12));//differentiate string and length Property call
                                    }
                                    // A keyword without a following (" or closing quote is a
                                    // malformed call; the exception aborts the whole operation,
                                    // not just this channel.
                                    if (startPoint == -1 || endPoint == -1)
                                    {//Invalid statement so dont add
                                        res = false;
                                        throw new Exception(string.Format(MyResource.GetString("Eqn1",MyCI), ((CEquationInfo)eqnDependency[jj]).EquationGUID));
                                    }
                                    // The keyword is 17 characters long, so a (" starting more
                                    // than two characters after it ends belongs to something else,
                                    // and the text up to that quote is skipped.
                                    if (startPoint > (tmpCompare + 19))
                                    {
                                        // Cutting the string at endPoint makes the next IndexOf
                                        // find the following keyword.
                                        prototypeString = prototypeString.Substring(endPoint);
                                        continue;
                                    }
                                    isolatedGUID = prototypeString.Substring(startPoint + 2, (endPoint - (startPoint + 2)));
                                    // A space in the quoted text means it is not a GUID argument,
                                    // so it is skipped.
                                    if (isolatedGUID.IndexOf(" ") >= 0)
                                    {/*Its not a Guid Method call*/
                                        prototypeString = prototypeString.Substring(endPoint);
                                        continue;
                                    }
                                    //Get Equation Source
                                    qResult = new StruEquationInfo();
                                    // A GUID unknown to the preferences database makes the result
                                    // false, but scanning continues.
                                    if (!Preferences.PrefsSingleton.GetEquationSourceShort(isolatedGUID, ref qResult))
                                    {
                                        res = false;
                                    }
                                    else
                                    {
                                        tmp = new CEquationInfo();
                                        tmp.EquationGUID = (qResult.EqnGUID);
                                        tmp.EquationDescription = (qResult.EqnDescription);
                                        tmp.EquationSource = (qResult.EqnSource);
                                        tmp.EquationFactory = (qResult.EqnFactory);
                                        // Comparing with entry 0, the root, catches an equation
                                        // that reaches itself through any chain of calls; entries
                                        // from index 1 on are checked for repeats below.
                                        if (tmp.EquationGUID == ((CEquationInfo)eqnDependency[0]).EquationGUID)
                                        {//We have a situation where a formula is referencing it self
                                            res = false;
                                            throw new Exception(string.Format(MyResource.GetString("Eqn2",MyCI), ((CEquationInfo)requests[ii]).EquationGUID));
                                        }
                                        bool alreadyListed = false;
                                        for (int kk = 1; kk < eqnDependency.Count; kk++)
                                        {
                                            if (tmp.EquationGUID == ((CEquationInfo)eqnDependency[kk]).EquationGUID)
                                            {
                                                alreadyListed = true;
                                                break;
                                            }
                                        }
                                        if (!alreadyListed)
                                        {
                                            eqnDependency.Add(tmp);
                                        }
                                    }
                                    prototypeString = prototypeString.Substring(endPoint);
                                }
                                //------------------------------------------------------
                                //Recurrence for indirect Equation call
                                //------------------------------------------------------
                                while ((tmpCompare = (prototypeString.IndexOf("EQN"))) >= 0)
                                {
                                    //Get GUID
                                    startPoint = prototypeString.IndexOf("(\"", tmpCompare);
                                    // Second pass over the remaining text for the short EQN(" call
                                    // form, parsed the same way.
                                    endPoint = -1;
                                    if (startPoint != -1)
                                    {
                                        endPoint = prototypeString.IndexOf("\"", (startPoint + 12));//differentiate string and length Property call
                                    }
                                    if (startPoint == -1 || endPoint == -1)
                                    {//Invalid statement so dont add
                                        res = false;
                                        throw new Exception(string.Format(MyResource.GetString("Eqn1",MyCI), ((CEquationInfo)eqnDependency[jj]).EquationGUID));
                                    }
                                    // Here the (" may start at most one character after the
                                    // three-letter keyword ends.
                                    if (startPoint > (tmpCompare + 4))
                                    {//Gets False postive from lenght
                                        prototypeString = prototypeString.Substring(endPoint);
                                        continue;
                                    }
                                    isolatedGUID = prototypeString.Substring(startPoint + 2, (endPoint - (startPoint + 2)));
                                    if (isolatedGUID.IndexOf(" ") >= 0)
                                    {/*its not a GUID Call*/
                                        prototypeString = prototypeString.Substring(endPoint);
                                        continue;
                                    }
                                    /*search for guid*/
                                    if (!Logger[loggerIndex].CheckEquation(isolatedGUID.ToLower()))
                                    {
                                        // Only GUIDs the logger does not already hold, compared in
                                        // lower case, are fetched and walked; an equation already
                                        // on the logger is not searched for its own calls here.
                                        qResult = new StruEquationInfo();
                                        if (!Preferences.PrefsSingleton.GetEquationSourceShort(isolatedGUID, ref qResult))
                                        {
                                            res = false;
                                        }
                                        else
                                        {
                                            tmp = new CEquationInfo();
                                            tmp.EquationGUID = (qResult.EqnGUID);
                                            tmp.EquationDescription = (qResult.EqnDescription);
                                            tmp.EquationSource = (qResult.EqnSource);
                                            tmp.EquationFactory = (qResult.EqnFactory);
                                            //*********************************
                                            //added units and log Resolution for indirect equation calls
                                            //*********************************
                                            tmp.EquationResolution = (qResult.LoggerResolution);
                                            tmp.EquationUnit = (qResult.EqnUnitNumber);
                                            //*********************************
                                            if (tmp.EquationGUID == ((CEquationInfo)eqnDependency[0]).EquationGUID)
                                            {//We have a situation where a formula is referencing it self
                                                res = false;
                                                throw new Exception(string.Format(MyResource.GetString("Eqn2",MyCI), ((CEquationInfo)requests[ii]).EquationGUID));
                                            }
                                            bool alreadyListed = false;
                                            for (int kk = 1; kk < eqnDependency.Count; kk++)
                                            {
                                                if (tmp.EquationGUID == ((CEquationInfo)eqnDependency[kk]).EquationGUID)
                                                {
                                                    alreadyListed = true;
                                                    break;
                                                }
                                            }
                                            if (!alreadyListed)
                                            {
                                                eqnDependency.Add(tmp);
                                            }
                                        }
                                    }
                                    prototypeString = prototypeString.Substring(endPoint);
                                }
                            }
                        }
                        //----------------------------------------------
                        //Add Equations (removes repeats)
                        //--------------------------------------------
                        for (int jj = 1; jj < eqnDependency.Count; jj++)
                        {
                            // Dependencies, root excluded, are appended to requests when absent;
                            // the outer loop re-reads its bound each pass, so it visits them as
                            // well.
                            bool found = false;
                            for (int kk = 0; kk < requests.Count; kk++)
                            {
                                if (((CEquationInfo)eqnDependency[jj]).EquationGUID == ((CEquationInfo)requests[kk]).EquationGUID)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                requests.Add((CEquationInfo)eqnDependency[jj]);
                            }
                        }
                        eqnDependency.Clear();
                    }
                }

                //---------------------------------------
                //Populate Logger with corrected EquationArray
                //------------------------------------
                for (int ii = 0; ii < requests.Count; ii++)
                {
                    // Every collected equation, factory ones included, is handed to the logger.
                    Logger[loggerIndex].AddEquation((CEquationInfo)requests[ii]);
                }
            }
            ///Clean Leaving
            requests.Clear();
            requests.TrimToSize();

            //-------------------------------
            //Load IL logger from DB
            //-------------------------------
            try
            {
                // Once every list is built, each logger reloads its current equation set; one
                // false result or an exception makes the whole result false.
                for (int loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
                {
                    res &= Logger[loggerIndex].SetCurrentEquationLogger();
                }
            }
            catch (Exception exc)
            {
                res = false;
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.InternalError, true, false);
            }

            return res;
        }

        /// <summary>
        /// Same walk as LoadDirtyEquations(bool), limited to one channel: its equation and
        /// everything it calls are added to that logger only. Unlike the full version, EQN calls
        /// are always looked up in the preferences database, even when the logger already holds
        /// them. The final reload still runs for every logger.
        /// </summary>
        public bool LoadDirtyEquations(bool PopulateChannels, int LoggerIndex, int ChannelIndex)
        {
            bool res = true;
            StruEquationInfo qResult;
            CEquationInfo tmp;
            ArrayList requests = new ArrayList();//to stop querying for already done things
            requests.Clear();
            //---------------
            //for each channel
            //---------------
            tmp = new CEquationInfo();
            // A dirty channel whose lookup fails stays dirty, and the walk continues with the
            // empty tmp object.
            if (Logger[LoggerIndex].Channel[ChannelIndex].DirtyEquation)
            {
                qResult = new StruEquationInfo();
                if (Preferences.PrefsSingleton.GetEquationInfo(Logger[LoggerIndex].LoggerType, Logger[LoggerIndex].Channel[ChannelIndex].ChannelType, Logger[LoggerIndex].Channel[ChannelIndex].Equation, ref qResult))
                {
                    Logger[LoggerIndex].Channel[ChannelIndex].DirtyEquation = false;
                    tmp.EquationGUID = (qResult.EqnGUID);
                    tmp.EquationDescription = (qResult.EqnDescription);
                    tmp.EquationSource = (qResult.EqnSource);
                    tmp.EquationFactory = (qResult.EqnFactory);
                    tmp.EquationResolution = (qResult.LoggerResolution);
                    tmp.EquationUnit = (qResult.EqnUnitNumber);
                    if (PopulateChannels)
                    {
                        Logger[LoggerIndex].Channel[ChannelIndex].EquationGUID = (qResult.EqnGUID);
                        Logger[LoggerIndex].Channel[ChannelIndex].UnitNumber = (qResult.EqnUnitNumber);
                        Logger[LoggerIndex].Channel[ChannelIndex].SubUnitNumber = (qResult.DefSubUnit);
                        Logger[LoggerIndex].Channel[ChannelIndex].Precision = (qResult.DefPrecision);
                        Logger[LoggerIndex].Channel[ChannelIndex].SubUnitSymbol = (qResult.DefSubUnitSymbol);
                        Logger[LoggerIndex].Channel[ChannelIndex].SubUnitOffset = (qResult.DefSubUnitOffset);
                        Logger[LoggerIndex].Channel[ChannelIndex].SubUnitScale = (qResult.DefSubUnitScale);
                        Logger[LoggerIndex].Channel[ChannelIndex].SubUnitName = (qResult.DefSubUnitDescription);
                    }
                }
            }
            else
            {
                Logger[LoggerIndex].GetEquation(Logger[LoggerIndex].Channel[ChannelIndex].EquationGUID, ref tmp);
            }
            // requests is new and empty here, so this check always ends by adding tmp.
            bool found = false;
            int ii = 0;
            for (ii = 0; ii < requests.Count; ii++)
            {
                found |= (((CEquationInfo)requests[ii]).EquationGUID == tmp.EquationGUID);
            }
            if (!found)
            {
                requests.Add(tmp);
            }
            //--------------------------------
            //have to go through all dependents
            //------------------------------
            for (ii = 0; ii < requests.Count; ii++)
            {
                if (!((CEquationInfo)requests[ii]).EquationFactory)
                {
                    ArrayList eqnDependency = new ArrayList();
                    eqnDependency.Add(requests[ii]);
                    for (int jj = 0; jj < eqnDependency.Count; jj++)
                    {
                        if (!((CEquationInfo)eqnDependency[jj]).EquationFactory)
                        {
                            string prototypeString;
                            string isolatedGUID;
                            int tmpCompare;
                            int startPoint;
                            int endPoint;
                            //------------------------------------------------------
                            //Recurrence for indirect Equation Call
                            //------------------------------------------------------
                            prototypeString = ((CEquationInfo)eqnDependency[jj]).EquationSource;
                            tmpCompare = -1;
                            prototypeString = prototypeString.ToUpper();
                            while ((tmpCompare = (prototypeString.IndexOf("CALCULATEEQUATION"))) >= 0)
                            {
                                //Get GUID
                                startPoint = prototypeString.IndexOf("(\"", tmpCompare);
                                endPoint = -1;
                                if (startPoint != -1)
                                {
                                    endPoint = prototypeString.IndexOf("\"", (startPoint + 12));//differentiate string and length Property call
                                }
                                if (startPoint == -1 || endPoint == -1)
                                {//Invalid statement so dont add
                                    res = false;
                                    throw new Exception(string.Format(MyResource.GetString("Eqn1",MyCI), ((CEquationInfo)eqnDependency[jj]).EquationGUID));
                                }
                                if (startPoint > (tmpCompare + 19))
                                {
                                    prototypeString = prototypeString.Substring(endPoint);
                                    continue;
                                }
                                isolatedGUID = prototypeString.Substring(startPoint + 2, (endPoint - (startPoint + 2)));
                                if (isolatedGUID.IndexOf(" ") >= 0)
                                {/*Its not a Guid Method call*/
                                    prototypeString = prototypeString.Substring(endPoint);
                                    continue;
                                }
                                //Get Equation Source
                                qResult = new StruEquationInfo();
                                if (!Preferences.PrefsSingleton.GetEquationSourceShort(isolatedGUID, ref qResult))
                                {
                                    res = false;
                                }
                                else
                                {
                                    tmp = new CEquationInfo();
                                    tmp.EquationGUID = (qResult.EqnGUID);
                                    tmp.EquationDescription = (qResult.EqnDescription);
                                    tmp.EquationSource = (qResult.EqnSource);
                                    tmp.EquationFactory = (qResult.EqnFactory);
                                    if (tmp.EquationGUID == ((CEquationInfo)eqnDependency[0]).EquationGUID)
                                    {//We have a situation where a formula is referencing it self
                                        res = false;
                                        throw new Exception(string.Format(MyResource.GetString("Eqn2",MyCI), ((CEquationInfo)requests[ii]).EquationGUID));
                                    }
                                    bool alreadyListed = false;
                                    for (int kk = 1; kk < eqnDependency.Count; kk++)
                                    {
                                        if (tmp.EquationGUID == ((CEquationInfo)eqnDependency[kk]).EquationGUID)
                                        {
                                            alreadyListed = true;
                                            break;
                                        }
                                    }
                                    if (!alreadyListed)
                                    {
                                        eqnDependency.Add(tmp);
                                    }
                                }
                                prototypeString = prototypeString.Substring(endPoint);
                            }
                            //------------------------------------------------------
                            //Recurrence for indirect Equation call
                            //------------------------------------------------------
                            while ((tmpCompare = (prototypeString.IndexOf("EQN"))) >= 0)
                            {
                                //Get GUID
                                startPoint = prototypeString.IndexOf("(\"", tmpCompare);
                                endPoint = -1;
                                if (startPoint != -1)
                                {
                                    endPoint = prototypeString.IndexOf("\"", (startPoint + 12));//differentiate string and length Property call
                                }
                                if (startPoint == -1 || endPoint == -1)
                                {//Invalid statement so dont add
                                    res = false;
                                    throw new Exception(string.Format(MyResource.GetString("Eqn1",MyCI), ((CEquationInfo)eqnDependency[jj]).EquationGUID));
                                }
                                if (startPoint > (tmpCompare + 4))
                                {//Gets False postive from lenght
                                    prototypeString = prototypeString.Substring(endPoint);
                                    continue;
                                }
                                isolatedGUID = prototypeString.Substring(startPoint + 2, (endPoint - (startPoint + 2)));
                                if (isolatedGUID.IndexOf(" ") >= 0)
                                {/*its not a GUID Call*/
                                    prototypeString = prototypeString.Substring(endPoint);
                                    continue;
                                }
                                qResult = new StruEquationInfo();
                                if (!Preferences.PrefsSingleton.GetEquationSourceShort(isolatedGUID, ref qResult))
                                {
                                    res = false;
                                }
                                else
                                {
                                    tmp = new CEquationInfo();
                                    tmp.EquationGUID = (qResult.EqnGUID);
                                    tmp.EquationDescription = (qResult.EqnDescription);
                                    tmp.EquationSource = (qResult.EqnSource);
                                    tmp.EquationFactory = (qResult.EqnFactory);
                                    //*********************************
                                    //added units and log Resolution for indirect equation calls
                                    //*********************************
                                    tmp.EquationResolution = (qResult.LoggerResolution);
                                    tmp.EquationUnit = (qResult.EqnUnitNumber);
                                    //*********************************
                                    if (tmp.EquationGUID == ((CEquationInfo)eqnDependency[0]).EquationGUID)
                                    {//We have a situation where a formula is referencing it self
                                        res = false;
                                        throw new Exception(string.Format(MyResource.GetString("Eqn2",MyCI), ((CEquationInfo)requests[ii]).EquationGUID));
                                    }
                                    bool alreadyListed = false;
                                    for (int kk = 1; kk < eqnDependency.Count; kk++)
                                    {
                                        if (tmp.EquationGUID == ((CEquationInfo)eqnDependency[kk]).EquationGUID)
                                        {
                                            alreadyListed = true;
                                            break;
                                        }
                                    }
                                    if (!alreadyListed)
                                    {
                                        eqnDependency.Add(tmp);
                                    }
                                }
                                prototypeString = prototypeString.Substring(endPoint);
                            }
                        }
                    }
                    // Dependencies found for this channel, root excluded, are added once each to
                    // the list handed to the logger.
                    for (int kk = 1; kk < eqnDependency.Count; kk++)
                    {
                        bool alreadyListed = false;
                        for (int jj = 0; jj < requests.Count; jj++)
                        {
                            if (((CEquationInfo)eqnDependency[kk]).EquationGUID == ((CEquationInfo)requests[jj]).EquationGUID)
                            {
                                alreadyListed = true;
                                break;
                            }
                        }
                        if (!alreadyListed)
                        {
                            requests.Add((CEquationInfo)eqnDependency[kk]);
                        }
                    }
                    eqnDependency.Clear();
                }
            }

            //---------------------------------------
            //Populate Logger with corrected EquationArray
            //------------------------------------
            for (ii = 0; ii < requests.Count; ii++)
            {
                Logger[LoggerIndex].AddEquation((CEquationInfo)requests[ii]);
            }

            ///Clean Leaving
            requests.Clear();
            requests.TrimToSize();

            //-------------------------------
            //Load IL logger from DB
            //-------------------------------
            try
            {
                for (int i = 0; i < numberOfLoggers; i++)
                {
                    res &= Logger[i].SetCurrentEquationLogger();
                }
            }
            catch (Exception exc)
            {
                res = false;
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.InternalError, true, false);
            }

            return res;
        }
        //---------------------------------------------------------
        //SaveFile
        //---------------------------------------------------------
        public bool Save(string FileName)
        {
            // Writes the frame to FileName and returns true only when the new file was fully
            // written. Nothing happens until InitializeFileFrameGraph has succeeded. An existing
            // file is deleted first when GetIsOpenWrite reports it writable; otherwise the save is
            // refused as access denied and the old file stays.
            bool res = false;
            try
            {
                if (isReadyToGraph)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    Preferences.PrefsSingleton.StatusBarDisplay.Text = (MyResource.GetString("SaveMsg",MyCI));
                    // The frame takes the new name before the write is tried, so a later Save()
                    // reuses it even if this one fails.
                    fileName = FileName;
                    bool saveRes = true;
                    bool accessConfig = false;
                    bool isPastCreate = false;
                    if (File.Exists(FileName))
                    {
                        if (ExtendedIOFunctionality.GetIsOpenWrite(FileName))
                        {
                            File.Delete(FileName);
                        }
                        else
                        {
                            accessConfig = true;
                        }
                    }
                    if (!accessConfig)
                    {
                        // Assignment inside the condition: saveRes holds CreateDB's result, and
                        // SaveDB runs only once the empty database exists.
                        if (saveRes = CreateDB(FileName, ref isPastCreate))
                        {
                            GC.Collect();
                            Preferences.PrefsSingleton.StatusBarDisplay.Text = (MyResource.GetString("CompressMsg",MyCI));
                            saveRes = SaveDB(FileName);
                        }
                        /// 
                        ///Remove If creation or actual save failed
                        /// 
                        if (!saveRes)
                        {
                            GC.Collect();
                            // isPastCreate is true once the catalog file exists, so a failure
                            // after that point deletes the partly written file; a failure before
                            // it leaves nothing to delete.
                            if (isPastCreate && File.Exists(FileName))
                            {
                                File.Delete(FileName);
                            }
                            Preferences.PrefsSingleton.StatusBarDisplay.Text = ("(failed) " + MyResource.GetString("FailedMsg",MyCI));
                        }
                        else
                        {
                            Preferences.PrefsSingleton.StatusBarDisplay.Text =  (MyResource.GetString("DoneMsg",MyCI));
                            res = true;
                        }
                    }
                    else
                    {
                        Preferences.PrefsSingleton.StatusBarDisplay.Text = ("(denied) " + MyResource.GetString("AccessWasDenied",MyCI));
                    }
                    Cursor.Current = Cursors.Default;
                    GC.Collect();
                }
                return res;
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.InternalError, true, false);
                return res;
            }
        }

        public bool Save()
        {   // Saves the file.
            bool res = false;
            // An empty name means the frame has no file yet, for example after merging several
            // files, so the user picks a path; otherwise the stored file is overwritten without
            // asking.
            if (fileName.Length == 0)
            {//new file
                // The realtime window's topmost state is turned off while the dialog is open and
                // turned back on afterwards.
                Preferences.PrefsSingleton.RealtimeTopMostOff();
                SaveFileDialog newFile = new SaveFileDialog();
                // Only a dialog opened while IsCurrentDirectoryUsed is false starts in DataFolder;
                // the flag is then set, so later dialogs open at the dialog's default folder.
                if (!Preferences.PrefsSingleton.IsCurrentDirectoryUsed)
                {
                    Preferences.PrefsSingleton.IsCurrentDirectoryUsed = true;
                    newFile.InitialDirectory = Preferences.PrefsSingleton.DataFolder;
                }
                newFile.FileName = "";
                newFile.Filter = MyResource.GetString("SaveExt",MyCI);
                newFile.FilterIndex = 1;
                newFile.RestoreDirectory = false;
                newFile.ValidateNames = true;
                newFile.AddExtension = true;
                // Cancelling returns false without writing anything.
                if (newFile.ShowDialog() == DialogResult.OK)
                {
                    Application.DoEvents();
                    res = Save(newFile.FileName);
                }
                newFile.Dispose();
                Preferences.PrefsSingleton.RealtimeTopMostOn();
            }
            else
            {//Old File
                res = Save(fileName);
            }
            GC.Collect();
            return res;
        }
        //----------------------------------------------------
        //SAVE-AS>> WITH STATUS BAR
        //----------------------------------------------------
        //---------------------------------------------------------
        //SaveFile
        //---------------------------------------------------------
        public bool Save(string FileName, ref StatusBar StatusBarForm)
        {
            // Same steps as Save(string), but progress goes to the given status bar; failure and
            // access-denied messages still go to the shared status bar.
            bool res = false;
            try
            {
                if (isReadyToGraph)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    StatusBarForm.Text = (MyResource.GetString("SaveMsg",MyCI));
                    fileName = FileName;
                    bool saveRes = true;
                    bool accessConfig = false;
                    bool isPastCreate = false;
                    if (File.Exists(FileName))
                    {
                        if (ExtendedIOFunctionality.GetIsOpenWrite(FileName))
                        {
                            File.Delete(FileName);
                        }
                        else
                        {
                            accessConfig = true;
                        }
                    }
                    if (!accessConfig)
                    {
                        if (saveRes = CreateDB(FileName, ref isPastCreate))
                        {
                            GC.Collect();
                            StatusBarForm.Text = (MyResource.GetString("CompressMsg",MyCI));
                            saveRes = SaveDB(FileName);
                        }
                        /// 
                        ///Remove If creation or actual save failed
                        /// 
                        if (!saveRes)
                        {
                            GC.Collect();
                            if (isPastCreate && File.Exists(FileName))
                            {
                                File.Delete(FileName);
                            }
                            Preferences.PrefsSingleton.StatusBarDisplay.Text = ("(failed) " + MyResource.GetString("FailedMsg",MyCI));
                        }
                        else
                        {
                            StatusBarForm.Text =  (MyResource.GetString("DoneMsg",MyCI));
                            res = true;
                        }
                    }
                    else
                    {
                        Preferences.PrefsSingleton.StatusBarDisplay.Text = ("(denied) " + MyResource.GetString("AccessWasDenied",MyCI));
                    }
                    Cursor.Current = Cursors.Default;
                    GC.Collect();
                }
                return res;
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.InternalError, true, false);
                return res;
            }
        }

        public bool Save(ref StatusBar StatusBarForm)
        {   // Saves the file.
            bool res = false;
            if (fileName.Length == 0)
            {//new file
                Preferences.PrefsSingleton.RealtimeTopMostOff();
                SaveFileDialog newFile = new SaveFileDialog();
                if (!Preferences.PrefsSingleton.IsCurrentDirectoryUsed)
                {
                    Preferences.PrefsSingleton.IsCurrentDirectoryUsed = true;
                    newFile.InitialDirectory = Preferences.PrefsSingleton.DataFolder;
                }
                newFile.FileName = "";
                newFile.Filter = MyResource.GetString("SaveExt",MyCI);
                newFile.FilterIndex = 1;
                newFile.RestoreDirectory = false;
                newFile.ValidateNames = true;
                newFile.AddExtension = true;
                if (newFile.ShowDialog() == DialogResult.OK)
                {
                    Application.DoEvents();
                    res = Save(newFile.FileName, ref StatusBarForm);
                }
                newFile.Dispose();
                Preferences.PrefsSingleton.RealtimeTopMostOn();
            }
            else
            {//Old File
                // For a frame that already has a name, this calls Save(fileName), which reports to
                // the shared status bar instead of the one passed in.
                res = Save(fileName);
            }
            GC.Collect();
            return res;
        }
        //---------------------------------------------------------
        //SaveDB
        //---------------------------------------------------------
        private bool SaveDB(string FileName)
        {
            // Fills the empty database made by CreateDB. Each table is read through an adapter
            // whose command builder supplies INSERT commands, new rows go into the in-memory
            // DataSet, and Update writes every table at the end. The version checks here must
            // match CreateDB's, or rows would name columns that do not exist.
            bool res = true;
            bool saveRes = true;
            OleDbConnection myConnection = new OleDbConnection();
            // Opens the new file through the Jet 4.0 OLE DB provider.
            myConnection.ConnectionString = ("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + FileName + ";Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER");
            try
            {//Open Database
                myConnection.Open();
                //Get Dataset Structure
                DataSet fileSet = new DataSet();
                //Get Information Table
                OleDbDataAdapter infoAdapter = new OleDbDataAdapter("Select * from TBL_Information;", myConnection);
                OleDbCommandBuilder infoBuilder = new OleDbCommandBuilder(infoAdapter);
                // The tables are new, so Fill only brings in their column layout and no rows.
                infoAdapter.Fill(fileSet, "TBL_Information");
                //Get Loggers Table
                OleDbDataAdapter loggerAdapter = new OleDbDataAdapter("Select * from TBL_Loggers;", myConnection);
                OleDbCommandBuilder loggerBuilder = new OleDbCommandBuilder(loggerAdapter);
                loggerAdapter.Fill(fileSet, "TBL_Loggers");
                //Get Channels Table
                OleDbDataAdapter chancelAdapter = new OleDbDataAdapter("Select * from TBL_Channels;", myConnection);
                OleDbCommandBuilder chanceBuilder = new OleDbCommandBuilder(chancelAdapter);
                chancelAdapter.Fill(fileSet, "TBL_Channels");
                //Get Graph Table
                OleDbDataAdapter graphAdapter = new OleDbDataAdapter("Select * from TBL_Graph;", myConnection);
                OleDbCommandBuilder graphBuilder = new OleDbCommandBuilder(graphAdapter);
                graphAdapter.Fill(fileSet, "TBL_Graph");
                //Get Axes Table
                OleDbDataAdapter axisAdapter = new OleDbDataAdapter("Select * from TBL_Axes;", myConnection);
                OleDbCommandBuilder axisBuilder = new OleDbCommandBuilder(axisAdapter);
                axisAdapter.Fill(fileSet, "TBL_Axes");
                //Get Comments Table
                OleDbDataAdapter commentsAdapter = new OleDbDataAdapter("Select * from TBL_Comments;", myConnection);
                OleDbCommandBuilder commentBuilder = new OleDbCommandBuilder(commentsAdapter);
                commentsAdapter.Fill(fileSet, "TBL_Comments");
                //Get Equations Table
                OleDbDataAdapter equationsAdapter = new OleDbDataAdapter("Select * from TBL_Equations;", myConnection);
                OleDbCommandBuilder equationBuilder = new OleDbCommandBuilder(equationsAdapter);
                equationsAdapter.Fill(fileSet, "TBL_Equations");
                //Get Compound Lines Table
                OleDbDataAdapter compoundAdapter = new OleDbDataAdapter("Select * from TBL_Compound;", myConnection);
                OleDbCommandBuilder compoundBuilder = new OleDbCommandBuilder(compoundAdapter);
                compoundAdapter.Fill(fileSet, "TBL_Compound");
                //Extra Object DataTable
                OleDbDataAdapter extraAdapter = new OleDbDataAdapter("Select * from tbl_extra;", myConnection);
                OleDbCommandBuilder extraBuilder = new OleDbCommandBuilder(extraAdapter);
                // tbl_extra is created for every version, so it is always prepared for writing.
                extraAdapter.Fill(fileSet, "tbl_extra");
                //
                OleDbDataAdapter eqTableAdapter = new OleDbDataAdapter("Select * from tbl_sun;", myConnection);
                // tbl_sun and tbl_equ exist only above version 1, so they are filled only then;
                // their adapters are created either way.
                if (version > 1f)
                {
                    OleDbCommandBuilder eqTableBuilder = new OleDbCommandBuilder(eqTableAdapter);
                    eqTableAdapter.Fill(fileSet, "tbl_sun");
                }
                //
                OleDbDataAdapter eqStringAdapter = new OleDbDataAdapter("Select * from tbl_equ;", myConnection);
                if (version > 1f)
                {
                    OleDbCommandBuilder eqStringBuilder = new OleDbCommandBuilder(eqStringAdapter);
                    eqStringAdapter.Fill(fileSet, "tbl_equ");
                }

                // The single information row records the format version and the validation value.
                DataRow tmpInfo = fileSet.Tables["TBL_Information"].NewRow();
                tmpInfo["INF_Version"] = (Version);
                tmpInfo["INF_Validation"] = (Validation);
                fileSet.Tables["TBL_Information"].Rows.Add(tmpInfo);

                for (int i = 0; i < numberOfLoggers; i++)
                {

                    //**********************************************
                    //Get Logger Info, Header and RawData
                    //**********************************************
                    MemoryStream memStream = new MemoryStream();
                    C1.C1Zip.C1ZStreamWriter myWriter;
                    myWriter = new C1.C1Zip.C1ZStreamWriter(memStream, C1.C1Zip.CompressionLevelEnum.BestCompression);
                    BinaryWriter bWrite = new BinaryWriter(myWriter);
                    //Logger Data in Raw
                    bWrite.Write(Logger[i].RawDataSet.Count);//The size is going to be variable based on Sample and Channel numbers
                    for (int j = 0; j < Logger[i].RawDataSet.Count; j++)
                    {
                        // Unboxing requires every element to be a boxed ushort, which is what Load
                        // adds; any other boxed type throws here.
                        bWrite.Write((ushort)(Logger[i].RawDataSet[j]));
                    }
                    bWrite.Flush();
                    //*********************************************
                    //Get XML Status Header
                    //*********************************************
                    MemoryStream memStream1 = new MemoryStream();
                    C1.C1Zip.C1ZStreamWriter myWriter1;

                    // The XML header uses the writer's default compression level, unlike the raw
                    // data.
                    myWriter1 = new C1.C1Zip.C1ZStreamWriter(memStream1);
                    StreamWriter sWrite = new StreamWriter(myWriter1);
                    sWrite.Write(Logger[i].XMLStatus);//Header in XML here
                    sWrite.Flush();
                    //**********************************************
                    //Write All Logger Table Information
                    //**********************************************
                    DataRow tmpLogger;
                    tmpLogger = fileSet.Tables["TBL_Loggers"].NewRow();
                    if (version > 1f)
                    {
                        // LOG_Number holds the logger's array index; Load does not read it and
                        // relies on row order instead.
                        tmpLogger["LOG_Number"] = (i);
                    }
                    tmpLogger["LOG_SerialNumber"] = Logger[i].SerialNumber;
                    tmpLogger["LOG_Name"] = Logger[i].LoggerName;
                    tmpLogger["LOG_Type"] = (Logger[i].LoggerType);
                    tmpLogger["LOG_Location"] = Logger[i].LoggerLocation;
                    tmpLogger["LOG_SampleRate"] = Logger[i].SampleRate;
                    tmpLogger["LOG_Channels"] = (Logger[i].NumberOfChannels);
                    tmpLogger["LOG_Samples"] = (Logger[i].NumberOfSamples);
                    tmpLogger["LOG_StartTime"] = (Logger[i].GetStartTime());
                    tmpLogger["LOG_EndTime"] = (Logger[i].GetEndTime());
                    tmpLogger["LOG_BackupTime"] = (Logger[i].BackupTime);
                    tmpLogger["LOG_RangeSize"] = (Logger[i].RangeSize);
                    tmpLogger["LOG_RangeResistor"] = (Logger[i].RangeResistor);
                    tmpLogger["LOG_RangeGain"] = (Logger[i].RangeGain);
                    tmpLogger["LOG_RangeOffset"] = (Logger[i].RangeOffset);
                    tmpLogger["LOG_LogMethod"] = ((int)Logger[i].LoggingMethod);
                    tmpLogger["LOG_RawData"] = (memStream.ToArray());
                    // Records the memory stream's length at this moment, alongside the bytes
                    // placed in LOG_RawData.
                    tmpLogger["LOG_RawDataSize"] = (memStream.Length);
                    tmpLogger["LOG_XML"] = (memStream1.ToArray());
                    fileSet.Tables["TBL_Loggers"].Rows.Add(tmpLogger);
                    //***********************
                    //Clean for New logger
                    //**********************
                    bWrite.Close();//get rid of binary writer
                    myWriter.Close();//free stream
                    memStream.Close();//free stream
                    sWrite.Close();//free stream
                    myWriter1.Close();
                    memStream1.Close();
                }
                //***********************
                //Get Channels Information
                //**********************
                DataRow tmpChannel;
                for (int i = 0; i < numberOfLoggers; i++)
                {
                    for (int j = 0; j < Logger[i].NumberOfChannels; j++)
                    {
                        tmpChannel = fileSet.Tables["TBL_Channels"].NewRow();
                        // Channels refer to their logger by array index, which Load compares with
                        // the logger's row position, so loggers and channels must be written in
                        // the same order.
                        tmpChannel["CHA_LoggerNumber"] = (i);
                        tmpChannel["CHA_Number"] = (Logger[i].Channel[j].ChannelNumber);
                        tmpChannel["CHA_Show"] = (Logger[i].Channel[j].Show);
                        tmpChannel["CHA_Description"] = (Logger[i].Channel[j].ChannelDescription);
                        tmpChannel["CHA_Type"] = (Logger[i].Channel[j].ChannelType);
                        tmpChannel["CHA_AlarmLowEnabled"] = (Logger[i].Channel[j].AlarmLowEnabled);
                        tmpChannel["CHA_AlarmHighEnabled"] = (Logger[i].Channel[j].AlarmHighEnabled);
                        tmpChannel["CHA_AlarmPlot"] = (Logger[i].Channel[j].AlarmPlotLine);
                        tmpChannel["CHA_AlarmHigh"] = (Logger[i].Channel[j].AlarmHigh);
                        tmpChannel["CHA_AlarmLow"] = (Logger[i].Channel[j].AlarmLow);
                        tmpChannel["CHA_Equation"] = (Logger[i].Channel[j].Equation);
                        tmpChannel["CHA_EquationGUID"] = (Logger[i].Channel[j].EquationGUID);
                        tmpChannel["CHA_Compensation"] = (Logger[i].Channel[j].GetCompensationChannel());
                        tmpChannel["CHA_HighCal"] = (Logger[i].Channel[j].HighCalibration);
                        tmpChannel["CHA_MidCal"] = (Logger[i].Channel[j].MidCalibration);
                        tmpChannel["CHA_LowCal"] = (Logger[i].Channel[j].LowCalibration);
                        tmpChannel["CHA_ExtCal"] = (Logger[i].Channel[j].ExtCalibration);
                        tmpChannel["CHA_FactZero"] = (Logger[i].Channel[j].FactZero);
                        tmpChannel["CHA_FactSpan"] = (Logger[i].Channel[j].FactSpan);
                        // Axis and subset numbers are saved as they stand, so a frame reopened
                        // alone reuses them through CreateGraphFromFile.
                        tmpChannel["CHA_Axis"] = (Logger[i].Channel[j].GetAxisNumber());
                        tmpChannel["CHA_Subset"] = (Logger[i].Channel[j].GetSubsetNumber());
                        //********************
                        //Line preferences
                        //********************
                        tmpChannel["CHA_LineColor"] = (Logger[i].Channel[j].LineColor.ToArgb());
                        tmpChannel["CHA_LineStyle"] = (Logger[i].Channel[j].LineStyle);
                        tmpChannel["CHA_LineSymbol"] = (Logger[i].Channel[j].LineSymbol);
                        fileSet.Tables["TBL_Channels"].Rows.Add(tmpChannel);
                    }
                }
                //*********************
                //Get Graph Information
                //*********************
                DataRow tmpGraph = fileSet.Tables["TBL_Graph"].NewRow();
                tmpGraph["GRA_MainTitle"] = Graph.MainTitle;
                // Fonts are stored as name, size and style flags, and rebuilt through
                // CFontConverter when loading.
                tmpGraph["GRA_MainTitleFont"] = Graph.FontMainTitle.Name;
                tmpGraph["GRA_MainTitleSize"] = Graph.FontMainTitle.Size;
                tmpGraph["GRA_MainTitleBold"] = Graph.FontMainTitle.Bold;
                tmpGraph["GRA_MainTitleItalic"] = Graph.FontMainTitle.Italic;
                tmpGraph["GRA_MainTitleUnderline"] = Graph.FontMainTitle.Underline;
                tmpGraph["GRA_SubTitleTop"] = Graph.SubTitleTop;
                tmpGraph["GRA_SubTitleBottom"] = Graph.SubTitleBottom;
                tmpGraph["GRA_SubTitleFont"] = Graph.FontSubTitles.Name;
                tmpGraph["GRA_SubTitleSize"] = Graph.FontSubTitles.Size;
                tmpGraph["GRA_SubTitleBold"] = Graph.FontSubTitles.Bold;
                tmpGraph["GRA_SubTitleItalic"] = Graph.FontSubTitles.Italic;
                tmpGraph["GRA_SubTitleUnderline"] = Graph.FontSubTitles.Underline;

                tmpGraph["GRA_LegendAxesFont"] = Graph.FontLegendAxes.Name;
                tmpGraph["GRA_LegendAxesSize"] = Graph.FontLegendAxes.Size;
                tmpGraph["GRA_LegendAxesBold"] = Graph.FontLegendAxes.Bold;
                tmpGraph["GRA_LegendAxesItalic"] = Graph.FontLegendAxes.Italic;
                tmpGraph["GRA_LegendAxesUnderline"] = Graph.FontLegendAxes.Underline;
                tmpGraph["GRA_ZoomHPos"] = (Graph.ZoomHorScrollPos);
                tmpGraph["GRA_ZoomPoints"] = (Graph.ZoomPointsToGraph);
                tmpGraph["GRA_ZoomStyle"] = (Graph.ZoomStyle);
                tmpGraph["GRA_GridLineControl"] = (Graph.GridLineControl);
                tmpGraph["GRA_GridLineStyle"] = (Graph.GridLineStyle);
                tmpGraph["GRA_GridInFront"] = (Graph.GridInFront);
                tmpGraph["GRA_GridLinesX"] = (Graph.GridLinesX);
                tmpGraph["GRA_GridLinesY"] = (Graph.GridLinesY);
                tmpGraph["GRA_GridLinesMinorY"] = (Graph.GridlinesMinorY);
                tmpGraph["GRA_LegendLocation"] = (Graph.LegendLocation);
                tmpGraph["GRA_DataShadows"] = (Graph.DataShadows);
                tmpGraph["GRA_BorderStyle"] = (Graph.BorderStyle);
                tmpGraph["GRA_ViewingStyle"] = (Graph.ViewingStyle);
                tmpGraph["GRA_QuickStyle"] = (Graph.QuickStyle);
                tmpGraph["GRA_HideYAxis"] = (Graph.HideYAxis);
                tmpGraph["GRA_ShowLegend"] = (Graph.ShowLegend);
                tmpGraph["GRA_MarkDataPoints"] = (Graph.MarkDataPoints);
                tmpGraph["GRA_HideComments"] = (Graph.HideComments);
                tmpGraph["GRA_YAxisOnRight"] = (Graph.YAxisOnRight);
                //--------------------
                //Load Color Scheme
                //-------------------
                tmpGraph["GRA_ClrDskFg"] = (Graph.ColorDeskForeground.ToArgb());
                tmpGraph["GRA_ClrDskBg"] = (Graph.ColorDeskBackground.ToArgb());
                tmpGraph["GRA_ClrGrpFg"] = (Graph.ColorGraphForeground.ToArgb());
                tmpGraph["GRA_ClrGrpBg"] = (Graph.ColorGraphBackground.ToArgb());
                tmpGraph["GRA_ClrGrpShadow"] = (Graph.ColorGraphShadow.ToArgb());
                tmpGraph["GRA_ClrTblFg"] = (Graph.ColorTableForeground.ToArgb());
                tmpGraph["GRA_ClrTblBg"] = (Graph.ColorTableBackground.ToArgb());
                //------------------
                //new file version
                //------------
                if (version > 1.1f)
                {
                    // The logo columns are written with fixed values, false and a single space,
                    // not with Graph's settings.
                    tmpGraph["GRA_ShowLogo"] = false;
                    tmpGraph["GRA_LogoFile"] = " ";
                }
                if (version > 1.2f)
                {
                    tmpGraph["GRA_XDIVAUTO"] = (Graph.XDivAuto);
                }
                fileSet.Tables["TBL_Graph"].Rows.Add(tmpGraph);
                //*********************
                //Get Axes Information
                //*********************
                DataRow tmpAxis;
                for (int i = 0; i < Graph.GetNumberOfAxes(); i++)
                {
                    tmpAxis = fileSet.Tables["TBL_Axes"].NewRow();
                    tmpAxis["AXS_Number"] = (Graph.GraphAxis[i].AxisNumber);
                    tmpAxis["AXS_UnitNumber"] = (Graph.GraphAxis[i].AxisUnitNumber);
                    tmpAxis["AXS_UnitName"] = Graph.GraphAxis[i].AxisUnitName;
                    tmpAxis["AXS_SubUnitNumber"] = (Graph.GraphAxis[i].AxisSubUnitNumber);
                    tmpAxis["AXS_SubUnitSymbol"] = Graph.GraphAxis[i].AxisSubUnitSymbol;
                    tmpAxis["AXS_SubUnitScale"] = (Graph.GraphAxis[i].AxisSubUnitScale);
                    tmpAxis["AXS_SubUnitOffset"] = (Graph.GraphAxis[i].AxisSubUnitOffset);
                    tmpAxis["AXS_Precision"] = (Graph.GraphAxis[i].AxisPrecision);
                    tmpAxis["AXS_PlotStyle"] = (Graph.GraphAxis[i].AxisPlotStyle);
                    tmpAxis["AXS_Scale"] = ((int)Graph.GraphAxis[i].AxisScale);
                    tmpAxis["AXS_ScaleDirty"] = (Graph.GraphAxis[i].AxisScaleDirty);
                    tmpAxis["AXS_MaxY"] = (Graph.GraphAxis[i].AxisMaxY);
                    tmpAxis["AXS_MinY"] = (Graph.GraphAxis[i].AxisMinY);
                    tmpAxis["AXS_ZoomMaxY"] = (Graph.GraphAxis[i].AxisZoomMaxY);
                    tmpAxis["AXS_ZoomMinY"] = (Graph.GraphAxis[i].AxisZoomMinY);
                    if (version > 1f)
                    {
                        tmpAxis["AXS_SubUnitName"] = Graph.GraphAxis[i].AxisSubUnitName;
                    }
                    fileSet.Tables["TBL_Axes"].Rows.Add(tmpAxis);
                }

                //*********************************
                //Get / Setup Skeleton Equations
                //***********************************
                ArrayList uniqueSubUnit;
                if (version > 1f)
                {
                    // For each user equation a tbl_equ row records channel type, equation number
                    // and GUID. Details come from the preferences database or, when it lacks the
                    // GUID, from EqnTableList; if neither has it, the struct's default values are
                    // written.
                    uniqueSubUnit = new ArrayList();
                    for (int loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
                    {
                        for (int eqIndex = 0; eqIndex < Logger[loggerIndex].NumberOfEquations; eqIndex++)
                        {
                            CEquationInfo tmpEquation = new CEquationInfo();
                            if (Logger[loggerIndex].GetEquation(eqIndex, ref tmpEquation))
                            {
                                string equChDesc = "";
                                int equChNbr = 0;
                                if (!(tmpEquation.EquationFactory))
                                {
                                    StruEquationInfo tmpEqList = new StruEquationInfo();
                                    // saveRes is reused for lookups here; these results do not
                                    // change the value SaveDB returns.
                                    saveRes = Preferences.PrefsSingleton.GetEquationSource(tmpEquation.EquationGUID, ref tmpEqList);
                                    if (!saveRes)
                                    {
                                        for (int equationIndex = 0; equationIndex < EqnTableList.Count; equationIndex++)
                                        {
                                            StruEquationInfo eTmp = (StruEquationInfo)EqnTableList[equationIndex];
                                            if (eTmp.EqnGUID == tmpEquation.EquationGUID)
                                            {
                                                tmpEqList = eTmp;
                                                break;
                                            }
                                        }
                                    }
                                    DataRow tmpEqu = fileSet.Tables["tbl_equ"].NewRow();
                                    tmpEqu["EQU_CHANNEL"] = (tmpEqList.EqnChannelType);
                                    tmpEqu["EQU_EQUATION"] = (tmpEqList.EqnNumber);
                                    tmpEqu["EQU_EQUID"] = (tmpEqList.EqnGUID);
                                    saveRes = Preferences.PrefsSingleton.GetChannelInfo(tmpEqList.EqnChannelType, ref equChDesc, ref equChNbr);
                                    tmpEqu["EQU_CHDESC"] = (equChDesc);
                                    fileSet.Tables["tbl_equ"].Rows.Add(tmpEqu);
                                    // For units numbered 1000 or higher, every sub-unit of that
                                    // unit is copied into tbl_sun; there is no check for a unit
                                    // already written for an earlier equation.
                                    if (tmpEqList.EqnUnitNumber >= 1000)
                                    {//Fill Unique Unit subunit Pairs
                                        Preferences.PrefsSingleton.GetSubUnitListFromDB(tmpEqList.EqnUnitNumber, ref uniqueSubUnit);
                                        for (int toDATATable = 0; toDATATable < uniqueSubUnit.Count; toDATATable++)
                                        {
                                            DataRow sun = fileSet.Tables["tbl_sun"].NewRow();
                                            StruSubUnitInfo sTmp = (StruSubUnitInfo)uniqueSubUnit[toDATATable];
                                            sun["SUN_UNIT"] = (sTmp.Unit);
                                            sun["SUN_SUBUNIT"] = (sTmp.SubUnit);
                                            sun["SUN_DESCRIPTION"] = (sTmp.SubUnitDescription);
                                            sun["SUN_SYMBOL"] = (sTmp.SubUnitSymbol);
                                            sun["SUN_SCALE"] = (sTmp.SubUnitScale);
                                            sun["SUN_OFFSET"] = (sTmp.SubUnitOffset);
                                            fileSet.Tables["tbl_sun"].Rows.Add(sun);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                //**********************
                //Set Comments
                //**********************
                CGraph.CComments tmpComment = new CGraph.CComments();
                // A single CComments object is reused; GetComment fills it for each index before
                // its row is built.
                for (int i = 0; i < Graph.NumberOfComments; i++)
                {
                    if (Graph.GetComment(i, ref tmpComment))
                    {
                        DataRow tmpCommentRow = fileSet.Tables["TBL_Comments"].NewRow();
                        tmpCommentRow["COM_LoggerNumber"] = (tmpComment.LoggerNumber);
                        tmpCommentRow["COM_ChannelNumber"] = (tmpComment.ChannelNumber);
                        tmpCommentRow["COM_Text"] = tmpComment.Text;
                        tmpCommentRow["COM_Type"] = (tmpComment.Type);
                        tmpCommentRow["COM_X"] = (tmpComment.X);
                        tmpCommentRow["COM_Y"] = (tmpComment.Y);
                        tmpCommentRow["COM_TextLocation"] = (tmpComment.TextLocation);
                        fileSet.Tables["TBL_Comments"].Rows.Add(tmpCommentRow);
                    }
                }
                //**********************
                //Set Equations
                //**********************
                for (int loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
                {
                    for (int eqIndex = 0; eqIndex < Logger[loggerIndex].NumberOfEquations; eqIndex++)
                    {
                        CEquationInfo tmpEquation = new CEquationInfo();
                        if (Logger[loggerIndex].GetEquation(eqIndex, ref tmpEquation))
                        {
                            // Factory equations are skipped; only user equation sources are
                            // stored, compressed.
                            if (!(tmpEquation.EquationFactory))
                            {
                                MemoryStream memStream = new MemoryStream();
                                C1.C1Zip.C1ZStreamWriter myWriter;

                                myWriter = new C1.C1Zip.C1ZStreamWriter(memStream);
                                StreamWriter sWrite = new StreamWriter(myWriter);
                                sWrite.Write(tmpEquation.EquationSource);
                                sWrite.Flush();
                                DataRow tmpEquationRow;
                                tmpEquationRow = fileSet.Tables["TBL_Equations"].NewRow();
                                tmpEquationRow["EQU_LoggerNumber"] = (loggerIndex);
                                tmpEquationRow["EQU_GUID"] = (tmpEquation.EquationGUID);
                                tmpEquationRow["EQU_Description"] = (tmpEquation.EquationDescription);
                                tmpEquationRow["EQU_Source"] = (memStream.ToArray());
                                if (version > 1f)
                                {//Added processing tables information
                                    tmpEquationRow["EQU_Resolution"] = (tmpEquation.EquationResolution);
                                    tmpEquationRow["EQU_Unit"] = (tmpEquation.EquationUnit);
                                }
                                fileSet.Tables["TBL_Equations"].Rows.Add(tmpEquationRow);
                                sWrite.Close();
                                myWriter.Close();
                                memStream.Close();
                            }
                        }
                    }
                }
                //**********************
                //Get IL logger sources
                //**********************
                for (int loggerIndex = 0; loggerIndex < numberOfLoggers; loggerIndex++)
                {
                    // Only compound line loggers have sources; each source row keeps its source
                    // logger and channel numbers as they are.
                    if (Logger[loggerIndex].LoggerType == (int)LoggerTypeKey.CompoundLineLogger)
                    {//Is IL logger
                        for (int ilIndex = 0; ilIndex < Logger[loggerIndex].NumberOfCompoundLineSources; ilIndex++)
                        {
                            CCompoundLineInfo tmpCompound = new CCompoundLineInfo();
                            if (Logger[loggerIndex].GetCompoundLineInfoByIndex(ilIndex, ref tmpCompound))
                            {
                                DataRow tmpCompoundRow;
                                tmpCompoundRow = fileSet.Tables["TBL_Compound"].NewRow();
                                tmpCompoundRow["CPL_LoggerNumber"] = (loggerIndex);
                                tmpCompoundRow["CPL_SourceNumber"] = (tmpCompound.SourceNumber);
                                tmpCompoundRow["CPL_SourceType"] = ((int)(tmpCompound.SourceType));
                                tmpCompoundRow["CPL_Value"] = (tmpCompound.ConstValue);
                                tmpCompoundRow["CPL_SourceLogger"] = (tmpCompound.SourceLogger);
                                tmpCompoundRow["CPL_SourceChannel"] = (tmpCompound.SourceChannel);
                                fileSet.Tables["TBL_Compound"].Rows.Add(tmpCompoundRow);
                            }
                        }
                    }
                }
                //***********************
                //Extra Dynamic
                //Writes out extra property fields that may be attached to various collections.  A graph changer for example.
                //********************
                string propertyName;
                string propertyValue;
                int loopCounter;
                int numberOfProperties;
                for (int loggerCounter = 0; loggerCounter < numberOfLoggers; loggerCounter++)
                {
                    propertyName = "";
                    propertyValue = "";
                    numberOfProperties = Logger[loggerCounter].GetExtraPropertyCount();
                    for (loopCounter = 0; loopCounter < numberOfProperties; loopCounter++)
                    {
                        saveRes = Logger[loggerCounter].GetExtraProperty(loopCounter, ref propertyName, ref propertyValue);
                        if (saveRes)
                        {
                            DataRow extraData = fileSet.Tables["tbl_extra"].NewRow();
                            extraData["EXTRA_LOGGER"] = (loggerCounter);
                            // Logger-level properties use channel -1, which is how Load tells them
                            // from channel properties.
                            extraData["EXTRA_CHANNEL"] = (-1);
                            extraData["EXTRA_NAME"] = (propertyName);
                            extraData["EXTRA_VALUE"] = (propertyValue);
                            fileSet.Tables["tbl_extra"].Rows.Add(extraData);
                        }
                    }
                    //********************
                    //Extra Dynamic Channel
                    //********************
                    for (int chanCount = 0; chanCount < Logger[loggerCounter].NumberOfChannels; chanCount++)
                    {
                        numberOfProperties = Logger[loggerCounter].Channel[chanCount].GetExtraPropertyCount();
                        for (loopCounter = 0; loopCounter < numberOfProperties; loopCounter++)
                        {
                            saveRes = Logger[loggerCounter].Channel[chanCount].GetExtraProperty(loopCounter, ref propertyName, ref propertyValue);
                            if (saveRes)
                            {
                                DataRow extraData = fileSet.Tables["tbl_extra"].NewRow();
                                extraData["EXTRA_LOGGER"] = (loggerCounter);
                                extraData["EXTRA_CHANNEL"] = (chanCount);
                                extraData["EXTRA_NAME"] = (propertyName);
                                extraData["EXTRA_VALUE"] = (propertyValue);
                                fileSet.Tables["tbl_extra"].Rows.Add(extraData);
                            }
                        }
                    }
                }
                //*********************
                //Do the update
                //*********************
                infoAdapter.Update(fileSet, "TBL_Information");
                loggerAdapter.Update(fileSet, "TBL_Loggers");
                chancelAdapter.Update(fileSet, "TBL_Channels");
                graphAdapter.Update(fileSet, "TBL_Graph");
                axisAdapter.Update(fileSet, "TBL_Axes");
                commentsAdapter.Update(fileSet, "TBL_Comments");
                equationsAdapter.Update(fileSet, "TBL_Equations");
                compoundAdapter.Update(fileSet, "TBL_Compound");
                extraAdapter.Update(fileSet, "tbl_extra");
                if (version > 1f)
                {
                    eqTableAdapter.Update(fileSet, "tbl_sun");
                    eqStringAdapter.Update(fileSet, "tbl_equ");
                }
                fileSet.Dispose();
                infoAdapter.Dispose();
                loggerAdapter.Dispose();
                chancelAdapter.Dispose();
                graphAdapter.Dispose();
                axisAdapter.Dispose();
                commentsAdapter.Dispose();
                equationsAdapter.Dispose();
                compoundAdapter.Dispose();
                extraAdapter.Dispose();
            }
            catch (Exception exc)
            {
                res = false;
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.InternalError, true, false);
            }
            finally
            {
                if (myConnection != null)
                {
                    // The connection is closed on every path, before Save may try to delete the
                    // file.
                    myConnection.Close();
                    myConnection = null;
                }
            }
            return res;
        }



        //------------------------------------
        //Create Empty DataBase
        //------------------------------------
        private bool CreateDB(string FileName, ref bool argIsPastCreate)
        {
            // Creates a new empty database at FileName with the table layout for the current
            // version, returning false after reporting any error. Engine Type 5 selects the Jet
            // 4.0 file format.
            bool res = true;
            try
            {
                Catalog myCatalog = new Catalog();
                string connection = "Provider=Microsoft.JET.OLEDB.4.0;Data Source = " + FileName + ";Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER;Jet OLEDB:Engine Type=5";
                myCatalog.Create(connection);
                // Set as soon as the file exists, so Save knows a partial file may need deleting
                // if a later step fails.
                argIsPastCreate = true;//we at least created the file
                Table myTable = new Table();
                myTable.Name = "TBL_Information";
                myTable.Columns.Append("INF_Version",ADOX.DataTypeEnum.adSingle, 4);                        //col 1
                myTable.Columns.Append("INF_Validation", ADOX.DataTypeEnum.adSingle, 4);                        //col 2

                Table loggerTable = new Table();
                loggerTable.Name = "TBL_Loggers";
                loggerTable.Columns.Append("LOG_SerialNumber", ADOX.DataTypeEnum.adInteger, 4);                 //col 1
                // Text columns have fixed maximum lengths: a logger name or location longer than
                // 32 characters cannot be stored.
                loggerTable.Columns.Append("LOG_Name", ADOX.DataTypeEnum.adVarWChar, 32);                       //col 2
                loggerTable.Columns.Append("LOG_Type", ADOX.DataTypeEnum.adInteger, 4);                         //col 3
                loggerTable.Columns.Append("LOG_Location", ADOX.DataTypeEnum.adVarWChar, 32);                   //col 4
                // Sample rate is stored in single precision, so rates keep only about seven
                // significant digits.
                loggerTable.Columns.Append("LOG_SampleRate", ADOX.DataTypeEnum.adSingle, 4);                    //col 5
				loggerTable.Columns.Append("LOG_Channels", ADOX.DataTypeEnum.adSmallInt, 2);                    //col 6
                loggerTable.Columns.Append("LOG_Samples", ADOX.DataTypeEnum.adInteger, 4);                      //col 7
                loggerTable.Columns.Append("LOG_StartTime", ADOX.DataTypeEnum.adDate, 8);                       //col 8
                loggerTable.Columns.Append("LOG_EndTime", ADOX.DataTypeEnum.adDate, 8);                         //col 9
                loggerTable.Columns.Append("LOG_BackupTime", ADOX.DataTypeEnum.adDate, 8);                      //col 10
                loggerTable.Columns.Append("LOG_RangeSize", ADOX.DataTypeEnum.adDouble, 8);                     //col 11
                loggerTable.Columns.Append("LOG_RangeResistor", ADOX.DataTypeEnum.adDouble, 8);                 //col 12
                loggerTable.Columns.Append("LOG_RangeGain", ADOX.DataTypeEnum.adDouble, 8);                     //col 13
                loggerTable.Columns.Append("LOG_RangeOffset", ADOX.DataTypeEnum.adDouble, 8);                   //col 14
                loggerTable.Columns.Append("LOG_RawData", ADOX.DataTypeEnum.adLongVarBinary, 1);                      //col 15
                loggerTable.Columns.Append("LOG_RawDataSize", ADOX.DataTypeEnum.adInteger, 4);                  //col 16
                loggerTable.Columns.Append("LOG_LogMethod", ADOX.DataTypeEnum.adInteger, 4);                    //col 17
                loggerTable.Columns.Append("LOG_XML", ADOX.DataTypeEnum.adLongVarBinary, 1);                          //col 18
                // The column set depends on version; SaveDB and Load check the same thresholds.
                if (version > 1f)
                {
                    loggerTable.Columns.Append("LOG_Number", ADOX.DataTypeEnum.adInteger, 4);                       //col 19
                }
                Table channelTable = new Table();
                channelTable.Name = "TBL_Channels";
                channelTable.Columns.Append("CHA_LoggerNumber", ADOX.DataTypeEnum.adInteger, 4);                 //col 1
                channelTable.Columns.Append("CHA_Number", ADOX.DataTypeEnum.adInteger, 4);                      //col 2
                channelTable.Columns.Append("CHA_Show", ADOX.DataTypeEnum.adBoolean, 1);                        //col 3
                channelTable.Columns.Append("CHA_Description", ADOX.DataTypeEnum.adVarWChar,32);                   //col 4
                channelTable.Columns.Append("CHA_Type", ADOX.DataTypeEnum.adInteger, 4);                        //col 5
                channelTable.Columns.Append("CHA_AlarmLowEnabled", ADOX.DataTypeEnum.adBoolean, 1);             //col 6
                channelTable.Columns.Append("CHA_AlarmHighEnabled", ADOX.DataTypeEnum.adBoolean, 1);            //col 7
                channelTable.Columns.Append("CHA_AlarmPlot", ADOX.DataTypeEnum.adBoolean, 1);                   //col 8
                channelTable.Columns.Append("CHA_AlarmHigh", ADOX.DataTypeEnum.adSingle, 4);                    //col 9
                channelTable.Columns.Append("CHA_AlarmLow", ADOX.DataTypeEnum.adSingle, 4);                     //col 10
                channelTable.Columns.Append("CHA_Equation", ADOX.DataTypeEnum.adInteger, 4);                    //col 11
                channelTable.Columns.Append("CHA_EquationGUID", ADOX.DataTypeEnum.adVarWChar,40);                  //col 12
                channelTable.Columns.Append("CHA_Compensation", ADOX.DataTypeEnum.adInteger, 4);                //col 13
                channelTable.Columns.Append("CHA_HighCal", ADOX.DataTypeEnum.adDouble, 8);                      //col 14
                channelTable.Columns.Append("CHA_MidCal", ADOX.DataTypeEnum.adDouble, 8);                       //col 15
                channelTable.Columns.Append("CHA_LowCal", ADOX.DataTypeEnum.adDouble, 8);                       //col 16
                channelTable.Columns.Append("CHA_ExtCal", ADOX.DataTypeEnum.adDouble, 8);                       //col 17
                channelTable.Columns.Append("CHA_FactZero", ADOX.DataTypeEnum.adDouble, 8);                     //col 18
                channelTable.Columns.Append("CHA_FactSpan", ADOX.DataTypeEnum.adDouble, 8);                     //col 19
                channelTable.Columns.Append("CHA_Axis", ADOX.DataTypeEnum.adSmallInt, 2);                       //col 20
                channelTable.Columns.Append("CHA_Subset", ADOX.DataTypeEnum.adSmallInt, 2);                     //col 21
                channelTable.Columns.Append("CHA_LineColor", ADOX.DataTypeEnum.adInteger, 4);                   //col 22
                channelTable.Columns.Append("CHA_LineStyle", ADOX.DataTypeEnum.adInteger, 4);                   //col 23
                channelTable.Columns.Append("CHA_LineSymbol", ADOX.DataTypeEnum.adInteger, 4);                   //col 24

                Table graphTable = new Table();
                graphTable.Name = "TBL_Graph";
                graphTable.Columns.Append("GRA_MainTitle", ADOX.DataTypeEnum.adVarWChar, 255);                       //col 1
                graphTable.Columns.Append("GRA_MainTitleFont", ADOX.DataTypeEnum.adVarWChar, 50);                    //col 2
                graphTable.Columns.Append("GRA_MainTitleSize", ADOX.DataTypeEnum.adSingle, 4);                  //col 3
                graphTable.Columns.Append("GRA_MainTitleBold", ADOX.DataTypeEnum.adBoolean, 1);                 //col 4
                graphTable.Columns.Append("GRA_MainTitleItalic", ADOX.DataTypeEnum.adBoolean, 1);               //col 5
                graphTable.Columns.Append("GRA_MainTitleUnderline", ADOX.DataTypeEnum.adBoolean, 1);            //col 6
                graphTable.Columns.Append("GRA_SubTitleTop", ADOX.DataTypeEnum.adVarWChar, 128);                    //col 7
                graphTable.Columns.Append("GRA_SubTitleBottom", ADOX.DataTypeEnum.adVarWChar, 255);                 //col 8
                ((Column)graphTable.Columns["GRA_SubTitleBottom"]).Attributes = ADOX.ColumnAttributesEnum.adColNullable;
                graphTable.Columns.Append("GRA_SubTitleFont", ADOX.DataTypeEnum.adVarWChar, 50);                     //col 9
                graphTable.Columns.Append("GRA_SubTitleSize", ADOX.DataTypeEnum.adSingle, 4);                   //col 10
                graphTable.Columns.Append("GRA_SubTitleBold", ADOX.DataTypeEnum.adBoolean, 1);                  //col 11
                graphTable.Columns.Append("GRA_SubTitleItalic", ADOX.DataTypeEnum.adBoolean, 1);                //col 12
                graphTable.Columns.Append("GRA_SubTitleUnderline", ADOX.DataTypeEnum.adBoolean, 1);             //col 13
                graphTable.Columns.Append("GRA_LegendAxesFont", ADOX.DataTypeEnum.adVarWChar, 50);                   //col 14
                graphTable.Columns.Append("GRA_LegendAxesSize", ADOX.DataTypeEnum.adSingle, 4);                 //col 15
                graphTable.Columns.Append("GRA_LegendAxesBold", ADOX.DataTypeEnum.adBoolean, 1);                //col 16
                graphTable.Columns.Append("GRA_LegendAxesItalic", ADOX.DataTypeEnum.adBoolean, 1);              //col 17
                graphTable.Columns.Append("GRA_LegendAxesUnderline", ADOX.DataTypeEnum.adBoolean, 1);           //col 18
                graphTable.Columns.Append("GRA_ZoomHPos", ADOX.DataTypeEnum.adInteger, 4);                      //col 19
                graphTable.Columns.Append("GRA_ZoomPoints", ADOX.DataTypeEnum.adInteger, 4);                    //col 20
                graphTable.Columns.Append("GRA_ZoomStyle", ADOX.DataTypeEnum.adInteger, 4);                     //col 21
                graphTable.Columns.Append("GRA_GridLineControl", ADOX.DataTypeEnum.adInteger, 4);               //col 22
                graphTable.Columns.Append("GRA_GridLineStyle", ADOX.DataTypeEnum.adInteger, 4);                 //col 23
                graphTable.Columns.Append("GRA_GridInFront", ADOX.DataTypeEnum.adBoolean, 1);                   //col 24
                graphTable.Columns.Append("GRA_GridLinesX", ADOX.DataTypeEnum.adSmallInt, 2);                   //col 25
                graphTable.Columns.Append("GRA_GridLinesY", ADOX.DataTypeEnum.adSmallInt, 2);                   //col 26
                graphTable.Columns.Append("GRA_GridLinesMinorY", ADOX.DataTypeEnum.adSmallInt, 2);              //col 27
                graphTable.Columns.Append("GRA_LegendLocation", ADOX.DataTypeEnum.adInteger, 4);                //col 28
                graphTable.Columns.Append("GRA_DataShadows", ADOX.DataTypeEnum.adInteger, 4);                   //col 29
                graphTable.Columns.Append("GRA_BorderStyle", ADOX.DataTypeEnum.adInteger, 4);                   //col 30
                graphTable.Columns.Append("GRA_ViewingStyle", ADOX.DataTypeEnum.adInteger, 4);                  //col 31
                graphTable.Columns.Append("GRA_QuickStyle", ADOX.DataTypeEnum.adInteger, 4);                    //col 32
                graphTable.Columns.Append("GRA_HideYAxis", ADOX.DataTypeEnum.adBoolean, 1);                     //col 33
                graphTable.Columns.Append("GRA_ShowLegend", ADOX.DataTypeEnum.adBoolean, 1);                    //col 34
                graphTable.Columns.Append("GRA_MarkDataPoints", ADOX.DataTypeEnum.adBoolean, 1);                //col 35
                graphTable.Columns.Append("GRA_HideComments", ADOX.DataTypeEnum.adBoolean, 1);                  //col 36
                graphTable.Columns.Append("GRA_YAxisOnRight", ADOX.DataTypeEnum.adBoolean, 1);                  //col 37
                graphTable.Columns.Append("GRA_ClrDskFg", ADOX.DataTypeEnum.adInteger, 4);                      //col 38
                graphTable.Columns.Append("GRA_ClrDskBg", ADOX.DataTypeEnum.adInteger, 4);                      //col 39
                graphTable.Columns.Append("GRA_ClrGrpFg", ADOX.DataTypeEnum.adInteger, 4);                      //col 40
                graphTable.Columns.Append("GRA_ClrGrpBg", ADOX.DataTypeEnum.adInteger, 4);                      //col 41
                graphTable.Columns.Append("GRA_ClrGrpShadow", ADOX.DataTypeEnum.adInteger, 4);                  //col 42
                graphTable.Columns.Append("GRA_ClrTblFg", ADOX.DataTypeEnum.adInteger, 4);                      //col 43
                graphTable.Columns.Append("GRA_ClrTblBg", ADOX.DataTypeEnum.adInteger, 4);                      //col 44
                if (version > 1.1f)
                {
                    graphTable.Columns.Append("GRA_ShowLogo", ADOX.DataTypeEnum.adBoolean, 1);                      //col 45
                    graphTable.Columns.Append("GRA_LogoFile", ADOX.DataTypeEnum.adVarWChar, 255);                    //col 46
                }
                if (version > 1.2f)
                {
                    graphTable.Columns.Append("GRA_XDIVAUTO", ADOX.DataTypeEnum.adBoolean, 1);                      //col 47
                }
                Table axisTable = new Table();
                axisTable.Name = "TBL_Axes";
                axisTable.Columns.Append("AXS_Number", ADOX.DataTypeEnum.adInteger, 4);                         //col 1
                axisTable.Columns.Append("AXS_UnitNumber", ADOX.DataTypeEnum.adInteger, 4);                     //col 2
                axisTable.Columns.Append("AXS_UnitName", ADOX.DataTypeEnum.adVarWChar, 100);                      //col 3
                axisTable.Columns.Append("AXS_SubUnitNumber", ADOX.DataTypeEnum.adInteger, 4);                  //col 4
                axisTable.Columns.Append("AXS_SubUnitSymbol", ADOX.DataTypeEnum.adVarWChar, 100);                 //col 5
                axisTable.Columns.Append("AXS_SubUnitScale", ADOX.DataTypeEnum.adDouble, 8);                    //col 6
                axisTable.Columns.Append("AXS_SubUnitOffset", ADOX.DataTypeEnum.adDouble, 8);                   //col 7
                if (version > 1f)
                {
                    axisTable.Columns.Append("AXS_SubUnitName", ADOX.DataTypeEnum.adVarWChar, 100);                 //col 8
                }
                // Precision is a small integer here; Load unboxes it as short and narrows it to
                // byte.
                axisTable.Columns.Append("AXS_Precision", ADOX.DataTypeEnum.adSmallInt, 2);                     //col 9
                axisTable.Columns.Append("AXS_PlotStyle", ADOX.DataTypeEnum.adInteger, 4);                      //col 10
                axisTable.Columns.Append("AXS_Scale", ADOX.DataTypeEnum.adInteger, 4);                          //col 11
                axisTable.Columns.Append("AXS_ScaleDirty", ADOX.DataTypeEnum.adBoolean, 1);                     //col 12
                axisTable.Columns.Append("AXS_MaxY", ADOX.DataTypeEnum.adDouble, 8);                            //col 13
                axisTable.Columns.Append("AXS_MinY", ADOX.DataTypeEnum.adDouble, 8);                            //col 14
                axisTable.Columns.Append("AXS_ZoomMaxY", ADOX.DataTypeEnum.adDouble, 8);                        //col 15
                axisTable.Columns.Append("AXS_ZoomMinY", ADOX.DataTypeEnum.adDouble, 8);                        //col 16

                Table commentTable = new Table();
                commentTable.Name = "TBL_Comments";
                commentTable.Columns.Append("COM_LoggerNumber", ADOX.DataTypeEnum.adInteger, 4);                //col 1
                commentTable.Columns.Append("COM_ChannelNumber", ADOX.DataTypeEnum.adInteger, 4);               //col 2
                commentTable.Columns.Append("COM_Text", ADOX.DataTypeEnum.adVarWChar, 128);                      //col 3
                commentTable.Columns.Append("COM_Type", ADOX.DataTypeEnum.adInteger, 4);                        //col 4
                commentTable.Columns.Append("COM_X", ADOX.DataTypeEnum.adDouble, 8);                            //col 5
                commentTable.Columns.Append("COM_Y", ADOX.DataTypeEnum.adDouble, 8);                            //col 6
                commentTable.Columns.Append("COM_TextLocation", ADOX.DataTypeEnum.adInteger, 4);                //col 7

                Table equationTable = new Table();
                equationTable.Name = "TBL_Equations";
                equationTable.Columns.Append("EQU_LoggerNumber", ADOX.DataTypeEnum.adInteger, 4);               //col 1
                equationTable.Columns.Append("EQU_GUID", ADOX.DataTypeEnum.adVarWChar, 40);                      //col 2
                equationTable.Columns.Append("EQU_Description", ADOX.DataTypeEnum.adVarWChar, 50);               //col 3
                equationTable.Columns.Append("EQU_Source", ADOX.DataTypeEnum.adLongVarBinary, 1);                     //col 4
                equationTable.Columns.Append("EQU_Resolution", ADOX.DataTypeEnum.adInteger, 4);                 //col 5
                equationTable.Columns.Append("EQU_Unit", ADOX.DataTypeEnum.adInteger, 4);                       //col 6

                Table compoundTable = new Table();
                compoundTable.Name = "TBL_Compound";
                compoundTable.Columns.Append("CPL_LoggerNumber", ADOX.DataTypeEnum.adInteger, 4);               //col 1
                compoundTable.Columns.Append("CPL_SourceNumber", ADOX.DataTypeEnum.adInteger, 4);               //col 2
                compoundTable.Columns.Append("CPL_SourceType", ADOX.DataTypeEnum.adInteger, 4);                 //col 3
                compoundTable.Columns.Append("CPL_Value", ADOX.DataTypeEnum.adDouble, 8);                       //col 4
                compoundTable.Columns.Append("CPL_SourceLogger", ADOX.DataTypeEnum.adInteger, 4);               //col 5
                compoundTable.Columns.Append("CPL_SourceChannel", ADOX.DataTypeEnum.adInteger, 4);              //col 6

                Table eqTable = new Table();
                // The two tables are built as objects for every version but appended to the
                // catalog only above version 1.
                if (version > 1f)
                {
                    eqTable.Name = "tbl_sun";
                    eqTable.Columns.Append("SUN_UNIT", ADOX.DataTypeEnum.adInteger, 4);                             //col 1
                    eqTable.Columns.Append("SUN_DESCRIPTION", ADOX.DataTypeEnum.adVarWChar, 50);                      //col 2
                    eqTable.Columns.Append("SUN_SUBUNIT", ADOX.DataTypeEnum.adInteger, 4);                          //col 3
                    eqTable.Columns.Append("SUN_SYMBOL", ADOX.DataTypeEnum.adVarWChar, 50);                           //col 4
                    eqTable.Columns.Append("SUN_SCALE", ADOX.DataTypeEnum.adDouble, 8);                             //col 5
                    eqTable.Columns.Append("SUN_OFFSET", ADOX.DataTypeEnum.adDouble, 8);                            //col 6
                }

                Table eqStringTable = new Table();
                if (version > 1f)
                {
                    eqStringTable.Name = "tbl_equ";
                    eqStringTable.Columns.Append("EQU_CHANNEL", ADOX.DataTypeEnum.adInteger, 4);                    //col 1
                    eqStringTable.Columns.Append("EQU_EQUATION", ADOX.DataTypeEnum.adInteger, 4);                   //col 2
                    eqStringTable.Columns.Append("EQU_EQUID", ADOX.DataTypeEnum.adVarWChar, 50);                      //col 3
                    eqStringTable.Columns.Append("EQU_CHDESC", ADOX.DataTypeEnum.adVarWChar, 50);                     //col 4
                }

                Table extraTable = new Table();
                extraTable.Name = "tbl_extra";
                extraTable.Columns.Append("EXTRA_LOGGER", ADOX.DataTypeEnum.adInteger, 4);                      //col 1
                extraTable.Columns.Append("EXTRA_CHANNEL", ADOX.DataTypeEnum.adInteger, 4);                     //col 2
                extraTable.Columns.Append("EXTRA_NAME", ADOX.DataTypeEnum.adVarWChar, 50);                        //col 3
                extraTable.Columns.Append("EXTRA_VALUE", ADOX.DataTypeEnum.adVarWChar, 255);                      //col 4
                // Appending a table to the catalog creates it in the file.
                myCatalog.Tables.Append(myTable);
                myCatalog.Tables.Append(loggerTable);
                myCatalog.Tables.Append(channelTable);
                myCatalog.Tables.Append(graphTable);
                myCatalog.Tables.Append(axisTable);
                myCatalog.Tables.Append(commentTable);
                myCatalog.Tables.Append(equationTable);
                myCatalog.Tables.Append(compoundTable);
                if (version > 1f)
                {
                    myCatalog.Tables.Append(eqTable);
                    myCatalog.Tables.Append(eqStringTable);
                }
                myCatalog.Tables.Append(extraTable);
                myTable = null;
                loggerTable = null;
                channelTable = null;
                graphTable = null;
                axisTable = null;
                commentTable = null;
                equationTable = null;
                compoundTable = null;
                extraTable = null;
                myCatalog = null;
            }
            catch (Exception exc)
            {
                res = false;
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.InternalError, true, false);
            }
            return res;
        }
        //---------------------------------------------------------
        //Load
        //---------------------------------------------------------
        public bool Load(string[] FileNames, bool isNoCalculate)
        {
            // Opens every logger and channel of each file: each name becomes a StruFileOpen with
            // no selection, and loadEverything is set so the selection is never read. Each Add
            // boxes a copy, so reusing tmp does not make entries share one name.
            StruFileOpen tmp = new StruFileOpen();
            tmp.LoggerToOpen = null;
            ArrayList conv = new ArrayList();
            conv.Capacity = FileNames.Length;
            for (int i = 0; i < FileNames.Length; i++)
            {
                tmp.FileName = FileNames[i];
                conv.Add(tmp);
            }

            bool res = Load(conv, isNoCalculate, true);
            conv.Clear();
            conv.TrimToSize();
            GC.Collect();
            return res;
        }
        ///
        /// Overloaded to act smart
        ///
        public bool Load(ArrayList FilesChannelsInStructure, bool isNoCalculate)
        {
            // Partial load: only the loggers named in each StruFileOpen are taken, and only their
            // selected channels are shown.
            return Load(FilesChannelsInStructure, isNoCalculate, false);
        }

        private bool Load(ArrayList FilesChannelsInStructure, bool isNoCalculate, bool loadEverything)
        {
            // Appends each requested file's loggers to this frame, merges titles, comments and
            // extras, then reloads equations and, unless isNoCalculate, recalculates engineering
            // data. An exception stops the load, is reported, and returns false; loggers added
            // before it stay in the frame.
            Cursor.Current = Cursors.WaitCursor;
            bool res = true;
            // Only a single file opened into an empty frame keeps its saved graph: its name is
            // remembered, its settings and axes are read, and NewGraph becomes false. Merging
            // files, or adding to existing loggers, clears the name and leaves the graph to be
            // built from scratch.
            bool buildGraph = (FilesChannelsInStructure.Count == 1 && NumberOfLoggers == 0);
            BuildGraphInternally = !buildGraph;

            ArrayList remapArray = new ArrayList();//ReAssociate IL with remapped
            ArrayList moveMe = new ArrayList();//ReAssociate IL with remapped
            OleDbConnection myConnection = new OleDbConnection();
            try
            {
                // Equation rows left from an earlier load are dropped first.
                EqnTableList.Clear();
                for (int fileIndex = 0; fileIndex < FilesChannelsInStructure.Count; fileIndex++)
                {
                    StruFileOpen fFrame = (StruFileOpen)FilesChannelsInStructure[fileIndex];

                    Preferences.PrefsSingleton.StatusBarDisplay.Text = String.Format(MyResource.GetString("OpenMsg", MyCI), fFrame.FileName);
                    if (buildGraph)
                    {
                        fileName = fFrame.FileName;
                    }
                    else
                    {
                        fileName = "";
                    }
                    remapArray.Clear();
                    // One connection object is reopened for each file and closed at the end of
                    // that file's pass.
                    myConnection.ConnectionString = ("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fFrame.FileName + ";Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER");
                    myConnection.Open();
                    DataSet myData = new DataSet();
                    //GET Versioning information
                    OleDbDataAdapter infoAdapter = new OleDbDataAdapter("Select * from TBL_Information;", myConnection);
                    infoAdapter.Fill(myData, "TBL_Information");
                    //GET Logger Table
                    OleDbDataAdapter loggerAdapter = new OleDbDataAdapter("Select * from TBL_Loggers;", myConnection);
                    loggerAdapter.Fill(myData, "TBL_Loggers");
                    //GET Channel Table
                    OleDbDataAdapter channelAdapter = new OleDbDataAdapter("Select * from TBL_Channels;", myConnection);
                    channelAdapter.Fill(myData, "TBL_Channels");
                    //GET Graph Table
                    OleDbDataAdapter graphAdapter = new OleDbDataAdapter("Select * from TBL_Graph;", myConnection);
                    graphAdapter.Fill(myData, "TBL_Graph");
                    //GET Axes Table
                    OleDbDataAdapter axisAdapter = new OleDbDataAdapter("Select * from TBL_Axes;", myConnection);
                    axisAdapter.Fill(myData, "TBL_Axes");
                    //GET Comments Table
                    OleDbDataAdapter commentAdapter = new OleDbDataAdapter("Select * from TBL_Comments;", myConnection);
                    commentAdapter.Fill(myData, "TBL_Comments");
                    //GET Equations
                    OleDbDataAdapter equationAdapter = new OleDbDataAdapter("Select * from TBL_Equations;", myConnection);
                    equationAdapter.Fill(myData, "TBL_Equations");
                    //GET Compound Line sources
                    OleDbDataAdapter compoundAdapter = new OleDbDataAdapter("Select * from TBL_Compound;", myConnection);
                    compoundAdapter.Fill(myData, "TBL_Compound");
                    //GET Extra table
                    OleDbDataAdapter extraAdapter = new OleDbDataAdapter("Select * from tbl_extra;", myConnection);
                    // A file without an information row keeps the version already held, which may
                    // be the previous file's.
                    if (myData.Tables["TBL_Information"].Rows.Count > 0)
                    {
                        DataRow infoRow = myData.Tables["TBL_Information"].Rows[0];
                        version = (float)infoRow["INF_Version"];
                    }
                    // tbl_extra exists only above 1.1 and tbl_equ only above 1, so older files
                    // skip those reads.
                    if (version > 1.1f)
                    {
                        extraAdapter.Fill(myData, "tbl_extra");
                    }
                    OleDbDataAdapter extraTableAdapter = null;
                    if (version > 1f)
                    {
                        extraTableAdapter = new OleDbDataAdapter("Select * from tbl_equ;", myConnection);
                        extraTableAdapter.Fill(myData, "tbl_equ");
                    }



                    int numRowsAllotted = myData.Tables["TBL_Loggers"].Rows.Count;
                    for (int i = 0; i < numRowsAllotted; i++)
                    {//Go Through every Logger
                        // For a partial load the first selection entry naming this row position,
                        // or -1, decides which channel positions to keep; a logger named by no
                        // entry is skipped entirely and gets no index.
                        if (!loadEverything)
                        {
                            bool findLogger = false;
                            moveMe.Clear();//Re-Arrange Channels depending on a stop gap
                            for (int loggerSearch = 0; loggerSearch < fFrame.LoggerToOpen.Length; loggerSearch++)
                            {
                                int searchLogger = fFrame.LoggerToOpen[loggerSearch].LoggerNumber;
                                if (searchLogger == -1 || searchLogger == i)
                                {//Add current File Directory
                                    findLogger = true;
                                    for (int channelRange = 0; channelRange < fFrame.LoggerToOpen[loggerSearch].Channels.Length; channelRange++)
                                    {
                                        moveMe.Add(fFrame.LoggerToOpen[loggerSearch].Channels[channelRange]);
                                    }
                                    break;
                                }
                            }
                            if (!findLogger)
                            {
                                continue;//this logger was not searched for!!
                            }
                        }
                        DataRow loggerRow = myData.Tables["TBL_Loggers"].Rows[i];
                        // Each logger taken is appended after the existing ones, and remapArray
                        // records its file position and new index.
                        int newLogger = AddLogger();//Add one to the end !!!
                        struRemaped tmpRemap = new struRemaped();
                        tmpRemap.original = i;
                        tmpRemap.remaped = newLogger;
                        remapArray.Add(tmpRemap);

                        Logger[newLogger].SerialNumber = (int)loggerRow["LOG_SerialNumber"];
                        Logger[newLogger].LoggerName = (string)loggerRow["LOG_Name"];
                        Logger[newLogger].LoggerType = ((int)loggerRow["LOG_Type"]);
                        Logger[newLogger].LoggerLocation = ((string)loggerRow["LOG_Location"]);
                        Logger[newLogger].SampleRate = double.Parse(loggerRow["LOG_SampleRate"].ToString());
                        // Times in files above 1.3 are used as stored; times in older files are
                        // passed through ToUniversalTime.
                        if (version > 1.3f)
                        {
                            Logger[newLogger].SetStartTime((DateTime)loggerRow["LOG_StartTime"]);
                            Logger[newLogger].SetEndTime((DateTime)loggerRow["LOG_EndTime"]);
                        }
                        else
                        {
                            Logger[newLogger].SetStartTime(((DateTime)loggerRow["LOG_StartTime"]).ToUniversalTime());
                            Logger[newLogger].SetEndTime(((DateTime)loggerRow["LOG_EndTime"]).ToUniversalTime());
                        }
                        Logger[newLogger].BackupTime = ((DateTime)loggerRow["LOG_BackupTime"]);
                        Logger[newLogger].RangeSize = double.Parse(loggerRow["LOG_RangeSize"].ToString());
                        Logger[newLogger].RangeResistor = double.Parse(loggerRow["LOG_RangeResistor"].ToString());
                        Logger[newLogger].RangeGain = double.Parse(loggerRow["LOG_RangeGain"].ToString());
                        Logger[newLogger].RangeOffset = double.Parse(loggerRow["LOG_RangeOffset"].ToString());
                        Logger[newLogger].LoggingMethod = (LoggingMethodKey)(int)loggerRow["LOG_LogMethod"];
                        //OpenUp Raw Data
                        MemoryStream memStream = new MemoryStream((byte[])loggerRow["LOG_RawData"]);
                        C1.C1Zip.C1ZStreamReader myReader;
                        myReader = new C1.C1Zip.C1ZStreamReader(memStream);
                        BinaryReader bRead = new BinaryReader(myReader);
                        // Reads the Int32 count and then that many UInt16 values, matching the
                        // layout SaveDB writes.
                        int numberOfSamples = bRead.ReadInt32();
                        // Capacity is set just above the count before reading, so the list does
                        // not grow during the loop.
                        Logger[newLogger].RawDataSet.Capacity = (numberOfSamples + 1);//arraypad
                        //Read in the rawdata array
                        for (int l = 0; l < numberOfSamples; l++)
                        {
                            Logger[newLogger].RawDataSet.Add(bRead.ReadUInt16());
                        }
                        bRead.Close();
                        myReader.Close();
                        memStream.Close();
                        //OpenUp XML
                        memStream = new MemoryStream((byte[])loggerRow["LOG_XML"]);
                        myReader = new C1.C1Zip.C1ZStreamReader(memStream);
                        StreamReader sReader = new StreamReader(myReader);
                        Logger[newLogger].XMLStatus = sReader.ReadToEnd();
                        sReader.Close();
                        myReader.Close();
                        memStream.Close();
                        //Set-Up Logger Channels
                        int channelIndex = -1;
                        // Channel rows match by CHA_LoggerNumber against the row position i, and
                        // channelIndex counts this logger's rows in table order, giving the
                        // positions the selection refers to.
                        for (int rowCounter = 0, numOfRows = (myData.Tables["TBL_Channels"].Rows.Count); rowCounter < numOfRows; rowCounter++)
                        {
                            DataRow chanRow = myData.Tables["TBL_Channels"].Rows[rowCounter];
                            if (((int)chanRow["CHA_LoggerNumber"]) == i)
                            {
                                channelIndex++;
                                bool useChannel = false;
                                if (loadEverything)
                                {
                                    useChannel = true;
                                }
                                else
                                {
                                    useChannel = (moveMe.Contains(channelIndex) || moveMe.Contains(-1));
                                }
                                // Unselected channels are still added, only with Show false, so
                                // channel indices match the file.
                                int newChannel = Logger[newLogger].AddChannel();
                                Logger[newLogger].Channel[newChannel].ChannelEnabled = true;
                                Logger[newLogger].Channel[newChannel].ChannelNumber = ((int)chanRow["CHA_Number"]);
                                if (loadEverything)
                                {
                                    Logger[newLogger].Channel[newChannel].Show = ((bool)chanRow["CHA_Show"]);
                                }
                                else
                                {
                                    Logger[newLogger].Channel[newChannel].Show = useChannel;
                                }
                                Logger[newLogger].Channel[newChannel].ChannelDescription = ((string)chanRow["CHA_Description"]);
                                Logger[newLogger].Channel[newChannel].ChannelType = ((int)chanRow["CHA_Type"]);
                                Logger[newLogger].Channel[newChannel].AlarmLowEnabled = ((bool)chanRow["CHA_AlarmLowEnabled"]);
                                Logger[newLogger].Channel[newChannel].AlarmHighEnabled = ((bool)chanRow["CHA_AlarmHighEnabled"]);
                                Logger[newLogger].Channel[newChannel].AlarmPlotLine = ((bool)chanRow["CHA_AlarmPlot"]);
                                Logger[newLogger].Channel[newChannel].AlarmHigh = float.Parse(chanRow["CHA_AlarmHigh"].ToString());
                                Logger[newLogger].Channel[newChannel].AlarmLow = float.Parse(chanRow["CHA_AlarmLow"].ToString());
                                // Equation number and GUID are restored as saved; whether the
                                // logger holds that equation is checked once all files are read.
                                Logger[newLogger].Channel[newChannel].Equation = ((int)chanRow["CHA_Equation"]);
                                Logger[newLogger].Channel[newChannel].EquationGUID = ((string)chanRow["CHA_EquationGUID"]);
                                Logger[newLogger].Channel[newChannel].SetCompensationChannel(((int)chanRow["CHA_Compensation"]));
                                Logger[newLogger].Channel[newChannel].HighCalibration = double.Parse(chanRow["CHA_HighCal"].ToString());
                                Logger[newLogger].Channel[newChannel].MidCalibration = double.Parse(chanRow["CHA_MidCal"].ToString());
                                Logger[newLogger].Channel[newChannel].LowCalibration = double.Parse(chanRow["CHA_LowCal"].ToString());
                                Logger[newLogger].Channel[newChannel].ExtCalibration = double.Parse(chanRow["CHA_ExtCal"].ToString());
                                Logger[newLogger].Channel[newChannel].FactZero = double.Parse(chanRow["CHA_FactZero"].ToString());
                                Logger[newLogger].Channel[newChannel].FactSpan = double.Parse(chanRow["CHA_FactSpan"].ToString());

                                // CHA_Axis and CHA_Subset are small integers in the file, so they
                                // are unboxed as short.
                                Logger[newLogger].Channel[newChannel].SetAxisNumber(((short)chanRow["CHA_Axis"]));
                                Logger[newLogger].Channel[newChannel].SetSubsetNumber(((short)chanRow["CHA_Subset"]));
                                //Line Preferences
                                Logger[newLogger].Channel[newChannel].LineColor = Color.FromArgb((int)chanRow["CHA_LineColor"]);
                                Logger[newLogger].Channel[newChannel].LineStyle = ((int)chanRow["CHA_LineStyle"]);
                                Logger[newLogger].Channel[newChannel].LineSymbol = ((int)chanRow["CHA_LineSymbol"]);
                            }
                        }
                        //----------------------------
                        //Add Compounded Line Stuff (sources)
                        //---------------------------------
                        if (Logger[newLogger].LoggerType == (int)LoggerTypeKey.CompoundLineLogger)
                        {//Only For Composites
                            for (int rowCounter = 0; rowCounter < (myData.Tables["TBL_Compound"].Rows.Count); rowCounter++)
                            {
                                DataRow compoundRow = myData.Tables["TBL_Compound"].Rows[rowCounter];
                                if (((int)compoundRow["CPL_LoggerNumber"]) == i)
                                {
                                    CCompoundLineInfo tmpCompound = new CCompoundLineInfo();
                                    tmpCompound.SourceNumber = ((int)compoundRow["CPL_SourceNumber"]);
                                    tmpCompound.SourceType = ((LineSourceTypeKey)(compoundRow["CPL_SourceType"]));
                                    tmpCompound.ConstValue = double.Parse(compoundRow["CPL_Value"].ToString());
                                    int remapLogger = ((int)compoundRow["CPL_SourceLogger"]);
                                    // When merging, data-line sources refer to file positions and
                                    // are translated through loggers of this file already added; a
                                    // position not yet added keeps its file number.
                                    if (!buildGraph)
                                    {//Only when we actually do IL for a single file
                                        if ((int)(tmpCompound.SourceType) == (int)LineSourceTypeKey.DatalogLineSource)
                                        {
                                            for (int search = 0; search < remapArray.Count; search++)
                                            {
                                                if (((struRemaped)remapArray[search]).original == remapLogger)
                                                {
                                                    remapLogger = ((struRemaped)remapArray[search]).remaped;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    tmpCompound.SourceLogger = (remapLogger);
                                    tmpCompound.SourceChannel = ((int)compoundRow["CPL_SourceChannel"]);
                                    Logger[newLogger].AddCompoundLineInfo(tmpCompound);
                                }
                            }
                        }
                        //**********************
                        //Add Equations (source)
                        //**********************
                        for (int rowCounter = 0; rowCounter < (myData.Tables["TBL_Equations"].Rows.Count); rowCounter++)
                        {
                            DataRow equationRow = myData.Tables["TBL_Equations"].Rows[rowCounter];
                            // Equations stored in a file are always user equations, so
                            // EquationFactory is false.
                            if (((int)equationRow["EQU_LoggerNumber"]) == i)
                            {
                                memStream = new MemoryStream((byte[])equationRow["EQU_Source"]);
                                myReader = new C1.C1Zip.C1ZStreamReader(memStream);
                                sReader = new StreamReader(myReader);
                                CEquationInfo tmpEquation = new CEquationInfo();
                                tmpEquation.EquationDescription = ((string)equationRow["EQU_Description"]);
                                tmpEquation.EquationFactory = (false);
                                tmpEquation.EquationGUID = ((string)equationRow["EQU_GUID"]);
                                tmpEquation.EquationSource = (sReader.ReadToEnd());
                                if (version > 1f)
                                {
                                    tmpEquation.EquationResolution = ((int)equationRow["EQU_Resolution"]);
                                    tmpEquation.EquationUnit = ((int)equationRow["EQU_Unit"]);
                                }
                                sReader.Close();
                                myReader.Close();
                                memStream.Close();
                                Logger[newLogger].AddEquation(tmpEquation);
                            }
                        }
                    }
                    ///
                    /// Set-Up Graph
                    ///
                    DataRow graphRow = myData.Tables["TBL_Graph"].Rows[0];
                    // Titles of several files are joined: starting from an empty title, files A
                    // and B give " A - B".
                    if (Graph.MainTitle.Length > 0)
                    {
                        Graph.MainTitle += " -";
                    }
                    Graph.MainTitle += " " + (string)graphRow["GRA_MainTitle"];
                    if (Graph.SubTitleTop.Length > 0)
                    {
                        Graph.SubTitleTop += " -";
                    }
                    Graph.SubTitleTop += " " + ((string)graphRow["GRA_SubTitleTop"]);
                    if (Graph.SubTitleBottom.Length > 0)
                    {
                        Graph.SubTitleBottom += " -";
                    }
                    Graph.SubTitleBottom += " " + ((string)graphRow["GRA_SubTitleBottom"]);
                    // Only for a single file opened into an empty frame are fonts, layout, colours
                    // and axes taken from the file.
                    if (buildGraph)
                    {
                        CFontConverter myConvert = new CFontConverter();
                        myConvert.FontName = ((string)graphRow["GRA_MainTitleFont"]);
                        myConvert.FontSize = ((float)graphRow["GRA_MainTitleSize"]);
                        myConvert.FontBold = ((bool)graphRow["GRA_MainTitleBold"]);
                        myConvert.FontItalic = ((bool)graphRow["GRA_MainTitleItalic"]);
                        myConvert.FontUnderline = ((bool)graphRow["GRA_MainTitleUnderline"]);
                        Graph.FontMainTitle = myConvert.ConvertDBFieldsToFont();

                        myConvert.FontName = ((string)graphRow["GRA_SubTitleFont"]);
                        myConvert.FontSize = ((float)graphRow["GRA_SubTitleSize"]);
                        myConvert.FontBold = ((bool)graphRow["GRA_SubTitleBold"]);
                        myConvert.FontItalic = ((bool)graphRow["GRA_SubTitleItalic"]);
                        myConvert.FontUnderline = ((bool)graphRow["GRA_SubTitleUnderline"]);
                        Graph.FontSubTitles = myConvert.ConvertDBFieldsToFont();

                        myConvert.FontName = ((string)graphRow["GRA_LegendAxesFont"]);
                        myConvert.FontSize = ((float)graphRow["GRA_LegendAxesSize"]);
                        myConvert.FontBold = ((bool)graphRow["GRA_LegendAxesBold"]);
                        myConvert.FontItalic = ((bool)graphRow["GRA_LegendAxesItalic"]);
                        myConvert.FontUnderline = ((bool)graphRow["GRA_LegendAxesUnderline"]);
                        Graph.FontLegendAxes = myConvert.ConvertDBFieldsToFont();
                        //----------------------
                        //Rest of Information
                        //----------------------
                        Graph.ZoomHorScrollPos = ((int)graphRow["GRA_ZoomHPos"]);
                        Graph.ZoomPointsToGraph = ((int)graphRow["GRA_ZoomPoints"]);
                        Graph.ZoomStyle = ((int)graphRow["GRA_ZoomStyle"]);
                        Graph.GridLineControl = ((int)graphRow["GRA_GridLineControl"]);
                        Graph.GridLineStyle = ((int)graphRow["GRA_GridLineStyle"]);
                        Graph.GridInFront = ((bool)graphRow["GRA_GridInFront"]);
                        Graph.GridLinesX = ((ushort)(short)graphRow["GRA_GridLinesX"]);
                        Graph.GridLinesY = ((ushort)(short)graphRow["GRA_GridLinesY"]);
                        Graph.GridlinesMinorY = ((ushort)(short)graphRow["GRA_GridLinesMinorY"]);
                        Graph.LegendLocation = ((int)graphRow["GRA_LegendLocation"]);
                        Graph.DataShadows = ((int)graphRow["GRA_DataShadows"]);
                        Graph.BorderStyle = ((int)graphRow["GRA_BorderStyle"]);
                        Graph.ViewingStyle = ((int)graphRow["GRA_ViewingStyle"]);
                        Graph.QuickStyle = ((int)graphRow["GRA_QuickStyle"]);
                        Graph.HideYAxis = ((bool)graphRow["GRA_HideYAxis"]);
                        Graph.ShowLegend = ((bool)graphRow["GRA_ShowLegend"]);
                        Graph.MarkDataPoints = ((bool)graphRow["GRA_MarkDataPoints"]);
                        Graph.HideComments = ((bool)graphRow["GRA_HideComments"]);
                        Graph.YAxisOnRight = ((bool)graphRow["GRA_YAxisOnRight"]);
                        //--------------------
                        //Load Color Scheme
                        //-------------------
                        Graph.ColorDeskForeground = Color.FromArgb((int)graphRow["GRA_ClrDskFg"]);
                        Graph.ColorDeskBackground = Color.FromArgb((int)graphRow["GRA_ClrDskBg"]);
                        Graph.ColorGraphForeground = Color.FromArgb((int)graphRow["GRA_ClrGrpFg"]);
                        Graph.ColorGraphBackground = Color.FromArgb((int)graphRow["GRA_ClrGrpBg"]);
                        Graph.ColorGraphShadow = Color.FromArgb((int)graphRow["GRA_ClrGrpShadow"]);
                        Graph.ColorTableForeground = Color.FromArgb((int)graphRow["GRA_ClrTblFg"]);
                        Graph.ColorTableBackground = Color.FromArgb((int)graphRow["GRA_ClrTblBg"]);
                        //------------------
                        //new file version
                        //------------
                        if (version > 1.1f)
                        {
                            Graph.ShowLogo = (bool)graphRow["GRA_ShowLogo"];
                            Graph.LogoFilename = (string)graphRow["GRA_LogoFile"];
                        }
                        if (version > 1.2f)
                        {
                            Graph.XDivAuto = (bool)graphRow["GRA_XDIVAUTO"];
                        }
                        //---------------
                        //Temporaries
                        //---------
                        Graph.ShowLogo = false;
                        Graph.LogoFilename = "";
                        if (buildGraph)
                        {//Populate axis Information Only once at start up
                            int numOfAxes = ((int)myData.Tables["TBL_Axes"].Rows.Count);
                            for (int axesSearch = 0; axesSearch < numOfAxes; axesSearch++)
                            {
                                DataRow axesRow = myData.Tables["TBL_Axes"].Rows[axesSearch];
                                int newAxes = Graph.AddAxis();//Create New axes
                                Graph.GraphAxis[newAxes].AxisNumber = ((int)axesRow["AXS_Number"]);
                                Graph.GraphAxis[newAxes].AxisUnitNumber = ((int)axesRow["AXS_UnitNumber"]);
                                Graph.GraphAxis[newAxes].AxisUnitName = ((string)axesRow["AXS_UnitName"]);
                                Graph.GraphAxis[newAxes].AxisSubUnitNumber = ((int)axesRow["AXS_SubUnitNumber"]);
                                Graph.GraphAxis[newAxes].AxisSubUnitSymbol = ((string)axesRow["AXS_SubUnitSymbol"]);
                                Graph.GraphAxis[newAxes].AxisSubUnitScale = ((double)axesRow["AXS_SubUnitScale"]);
                                Graph.GraphAxis[newAxes].AxisSubUnitOffset = ((double)axesRow["AXS_SubUnitOffset"]);
                                Graph.GraphAxis[newAxes].AxisPrecision = ((byte)(short)axesRow["AXS_Precision"]);
                                Graph.GraphAxis[newAxes].AxisPlotStyle = ((int)axesRow["AXS_PlotStyle"]);
                                Graph.GraphAxis[newAxes].AxisScale = ((AxisScaleKey)(int)axesRow["AXS_Scale"]);
                                Graph.GraphAxis[newAxes].AxisScaleDirty = ((bool)axesRow["AXS_ScaleDirty"]);
                                Graph.GraphAxis[newAxes].AxisMaxY = ((double)axesRow["AXS_MaxY"]);
                                Graph.GraphAxis[newAxes].AxisMinY = ((double)axesRow["AXS_MinY"]);
                                Graph.GraphAxis[newAxes].AxisZoomMaxY = ((double)axesRow["AXS_ZoomMaxY"]);
                                Graph.GraphAxis[newAxes].AxisZoomMinY = ((double)axesRow["AXS_ZoomMinY"]);
                                // A non-horizontal zoom style falls back to horizontal if any
                                // axis's saved zoom range is empty, with top equal to bottom.
                                if (Graph.ZoomStyle != (int)TRPublic.GraphSettingsControl.ZoomStyle.Horizontal)
                                {
                                    if (Graph.GraphAxis[newAxes].AxisZoomMaxY == Graph.GraphAxis[newAxes].AxisZoomMinY)
                                    {
                                        Graph.ZoomStyle = ((int)(TRPublic.GraphSettingsControl.ZoomStyle.Horizontal));
                                    }
                                }
                                if (version > 1f)
                                {
                                    Graph.GraphAxis[newAxes].AxisSubUnitName = ((string)axesRow["AXS_SubUnitName"]);
                                }
                            }
                        }
                    }
                    //**********************
                    //Get Comments Set-up
                    //**********************
                    struRemaped fTmp = new struRemaped();
                    CGraph.CComments tmpComment = new CGraph.CComments();
                    for (int rowCounter = 0, numOfRows = (myData.Tables["TBL_Comments"].Rows.Count); rowCounter < numOfRows; rowCounter++)
                    {
                        DataRow commentRow = myData.Tables["TBL_Comments"].Rows[rowCounter];
                        // Comments are kept only for loggers taken from this file, with their
                        // logger number translated; comments for skipped loggers are dropped.
                        tmpComment.LoggerNumber = ((int)commentRow["COM_LoggerNumber"]);
                        //For every loaded logger
                        for (int remapIndex = 0; remapIndex < remapArray.Count; remapIndex++)
                        {
                            fTmp = (struRemaped)remapArray[remapIndex];
                            if (tmpComment.LoggerNumber == fTmp.original)
                            {
                                tmpComment.LoggerNumber = (fTmp.remaped);
                                tmpComment.ChannelNumber = ((int)commentRow["COM_ChannelNumber"]);
                                tmpComment.Text = ((string)commentRow["COM_Text"]);
                                tmpComment.Type = (((CommentTypeKey)(int)commentRow["COM_Type"]));
                                tmpComment.X = ((double)commentRow["COM_X"]);
                                tmpComment.Y = ((double)commentRow["COM_Y"]);
                                tmpComment.TextLocation = ((int)commentRow["COM_TextLocation"]);
                                Graph.AddComment(tmpComment);
                                break;
                            }
                        }
                    }
                    //***********************
                    //Set Channels Accesors to uint axis and subunits
                    //**********************
                    for (int remapIndex = 0; remapIndex < remapArray.Count; remapIndex++)
                    {
                        fTmp = (struRemaped)remapArray[remapIndex];
                        for (int chanIndex = 0; chanIndex < Logger[fTmp.remaped].NumberOfChannels; chanIndex++)
                        {
                            // Each channel takes unit, sub-unit, scaling and precision from the
                            // file's axis row whose number equals its saved axis number; with no
                            // matching row these stay as they were.
                            int pointToAxes = Logger[fTmp.remaped].Channel[chanIndex].GetAxisNumber();
                            for (int axesIndex = 0, numOfRows = (myData.Tables["TBL_Axes"].Rows.Count); axesIndex < numOfRows; axesIndex++)
                            {
                                DataRow axesRow = myData.Tables["TBL_Axes"].Rows[axesIndex];
                                if (pointToAxes == ((int)axesRow["AXS_Number"]))
                                {
                                    Logger[fTmp.remaped].Channel[chanIndex].UnitNumber = ((int)axesRow["AXS_UnitNumber"]);
                                    Logger[fTmp.remaped].Channel[chanIndex].SubUnitNumber = ((int)axesRow["AXS_SubUnitNumber"]);
                                    Logger[fTmp.remaped].Channel[chanIndex].SubUnitSymbol = ((string)axesRow["AXS_SubUnitSymbol"]);
                                    Logger[fTmp.remaped].Channel[chanIndex].SubUnitScale = ((double)axesRow["AXS_SubUnitScale"]);
                                    Logger[fTmp.remaped].Channel[chanIndex].SubUnitOffset = ((double)axesRow["AXS_SubUnitOffset"]);

                                    Logger[fTmp.remaped].Channel[chanIndex].Precision = ((byte)(short)axesRow["AXS_Precision"]);
                                    if (version > 1f)
                                    {
                                        Logger[fTmp.remaped].Channel[chanIndex].SubUnitName = ((string)axesRow["AXS_SubUnitName"]);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    //*********************
                    //Load Extra Object Information
                    //*********************
                    if (version > 1.1f)
                    {
                        string pName = "";
                        string pValue = "";
                        int numOfRows = ((int)myData.Tables["tbl_extra"].Rows.Count);
                        for (int rowCounter = 0; rowCounter < numOfRows; rowCounter++)
                        {
                            DataRow extraRow = myData.Tables["tbl_extra"].Rows[rowCounter];
                            pName = ((string)extraRow["EXTRA_NAME"]);
                            pValue = ((string)extraRow["EXTRA_VALUE"]);
                            pValue = pValue.Trim();
                            int exLogger = ((int)extraRow["EXTRA_LOGGER"]);
                            int exChan = ((int)extraRow["EXTRA_CHANNEL"]);
                            // Extra properties for loggers not taken are dropped; channel -1 marks
                            // a logger-level property, and channel numbers outside the array are
                            // ignored.
                            int exMapped = -1;
                            for (int extraMap = 0; extraMap < remapArray.Count; extraMap++)
                            {
                                if (((struRemaped)remapArray[extraMap]).original == exLogger)
                                {
                                    exMapped = ((struRemaped)remapArray[extraMap]).remaped;
                                    break;
                                }
                            }
                            exLogger = exMapped;
                            // EXTRA_LOGGER is the logger's position in this file and is mapped
                            // to the logger's index in Logger.
                            if (exLogger >= 0)
                            {
                                if (exChan == -1)
                                {
                                    Logger[exLogger].SetExtraProperty(pName, pValue);
                                }
                                else
                                {
                                    if (exChan < Logger[exLogger].Channel.Length && exChan >= 0)
                                    {
                                        Logger[exLogger].Channel[exChan].SetExtraProperty(pName, pValue);
                                    }
                                }
                            }
                        }
                    }
                    if (version > 1f)
                    {
                        // tbl_equ rows go into EqnTableList; for version 1 files, which lack that
                        // table, rows are built from the channels of every logger in the frame,
                        // not only this file's.
                        for (int rowCounter = 0, numOfRows = (myData.Tables["tbl_equ"].Rows.Count); rowCounter < numOfRows; rowCounter++)
                        {
                            StruEquationInfo eTmp = new StruEquationInfo();
                            DataRow extraRow = myData.Tables["tbl_equ"].Rows[rowCounter];
                            eTmp.EqnChannelType = ((int)extraRow["EQU_CHANNEL"]);
                            eTmp.EqnNumber = ((int)extraRow["EQU_EQUATION"]);
                            eTmp.EqnGUID = ((string)extraRow["EQU_EQUID"]);
                            eTmp.EqnDescription = ((string)extraRow["EQU_CHDESC"]);
                            EqnTableList.Add(eTmp);
                        }
                    }
                    else
                    {
                        for (int loggerCounter = 0; loggerCounter < Logger.Length; loggerCounter++)
                        {
                            for (int chanCounter = 0; chanCounter < Logger[loggerCounter].Channel.Length; chanCounter++)
                            {
                                StruEquationInfo eTmp = new StruEquationInfo();
                                eTmp.EqnChannelType = Logger[loggerCounter].Channel[chanCounter].ChannelType;
                                eTmp.EqnNumber = Logger[loggerCounter].Channel[chanCounter].Equation;
                                eTmp.EqnGUID = Logger[loggerCounter].Channel[chanCounter].EquationGUID;
                                eTmp.EqnDescription = Logger[loggerCounter].Channel[chanCounter].ChannelDescription;
                                EqnTableList.Add(eTmp);
                            }
                        }
                    }

                    myConnection.Close();
                    infoAdapter.Dispose();
                    loggerAdapter.Dispose();
                    channelAdapter.Dispose();
                    graphAdapter.Dispose();
                    axisAdapter.Dispose();
                    commentAdapter.Dispose();
                    equationAdapter.Dispose();
                    if (version > 1f)
                    {
                        extraTableAdapter.Dispose();
                    }
                    compoundAdapter.Dispose();
                    extraAdapter.Dispose();
                    myData.Dispose();
                }
                // Entries with a GUID already seen are removed, leaving one row per equation for
                // SaveDB's lookups.
                for (int i = 0; i < EqnTableList.Count - 1; i++)
                {
                    StruEquationInfo eq = (StruEquationInfo)EqnTableList[i];
                    for (int j = i + 1; j < EqnTableList.Count; j++)
                    {
                        StruEquationInfo eq2 = (StruEquationInfo)EqnTableList[j];
                        if (eq.EqnGUID == eq2.EqnGUID)
                        {
                            EqnTableList.Remove(eq2);
                            j--;
                        }
                    }
                }
                //-----------------------
                //Rebalance Units for Channels
                //-----------------------
                if (!buildGraph)
                {
                    // When merging, each distinct unit in use is collected with only Unit set, so
                    // Contains compares by unit, and the current template's sub-unit choices are
                    // fetched.
                    ArrayList Resolution = new ArrayList();
                    StruSubUnitInfo tmpResolution;
                    for (int i = 0; i < numberOfLoggers; i++)
                    {
                        for (int j = 0; j < Logger[i].NumberOfChannels; j++)
                        {
                            tmpResolution = new StruSubUnitInfo();
                            tmpResolution.Unit = Logger[i].Channel[j].UnitNumber;
                            if (!(Resolution.Contains(tmpResolution)))
                            {
                                Resolution.Add(tmpResolution);
                            }
                        }
                    }
                    if (Preferences.PrefsSingleton.GetCurrentTemplateSubunitInfo(ref Resolution))
                    {
                        for (int i = 0; i < numberOfLoggers; i++)
                        {
                            for (int j = 0; j < Logger[i].NumberOfChannels; j++)
                            {
                                for (int k = 0; k < Resolution.Count; k++)
                                {
                                    StruSubUnitInfo temp = ((StruSubUnitInfo)Resolution[k]);
                                    // Channels whose unit the template marks as changed take the
                                    // template's symbol, scale and offset, and their comments' y
                                    // positions are converted to match.
                                    if (Logger[i].Channel[j].UnitNumber == temp.Unit && temp.Dirty != DirtyFlags.NotDirty && Logger[i].Channel[j].UnitNumber == temp.Unit)
                                    {
                                        double oldScale = Logger[i].Channel[j].SubUnitScale;
                                        double oldOffset = Logger[i].Channel[j].SubUnitOffset;
                                        Logger[i].Channel[j].SubUnitSymbol = (temp.SubUnitSymbol);
                                        Logger[i].Channel[j].SubUnitScale = (temp.SubUnitScale);
                                        Logger[i].Channel[j].SubUnitOffset = (temp.SubUnitOffset);
                                        Graph.UpdateCommentYCoordinate(i, j, oldScale, oldOffset, temp.SubUnitScale, temp.SubUnitOffset);
                                    }
                                }
                            }
                        }
                    }
                    Resolution.Clear();
                }
                //*************************
                //Load Equations for Calculations on I/O
                //*************************
                Preferences.PrefsSingleton.StatusBarDisplay.Text = (MyResource.GetString("LoadFact",MyCI));
                for (int i = 0; i < numberOfLoggers; i++)
                {
                    for (int j = 0; j < Logger[i].NumberOfChannels; j++)
                    {
                        // A channel counts as dirty when its logger lacks an equation for its
                        // GUID, so LoadDirtyEquations fetches only those.
                        Logger[i].Channel[j].DirtyEquation = !Logger[i].CheckEquation(Logger[i].Channel[j].EquationGUID);
                    }
                }
                // Engineering data is calculated only when equations loaded without error and the
                // caller did not ask to skip it.
                if ((res = LoadDirtyEquations(false)) && !isNoCalculate)
                {
                    LoadingCalculateAll();
                }
                version = 1.4f;//File was loaded set to this standard
            }
            catch (Exception exc)
            {
                res = false;
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.InternalError, true, false);
            }
            finally
            {
                // The connection is closed if an exception left it open, and disposed in every
                // case.
                if (myConnection.State == ConnectionState.Open)
                {
                    myConnection.Close();
                }
                myConnection.Dispose();
                Cursor.Current = Cursors.Default;
            }

            //********************
            //Clean UP
            //********************
            remapArray.Clear();
            remapArray.TrimToSize();
            moveMe.Clear();
            moveMe.TrimToSize();

            Preferences.PrefsSingleton.StatusBarDisplay.Text = "";
            return res;
        }

        /// <summary>
        /// Recalculates engineering data logger by logger in array order; an error is reported and
        /// the remaining loggers are skipped.
        /// </summary>
        public void LoadingCalculateAll()
        {
            try
            {
                Preferences.PrefsSingleton.StatusBarDisplay.Text = String.Format(MyResource.GetString("CalcMsg", MyCI));
                for (int i = 0; i < numberOfLoggers; i++)
                {
                    Logger[i].RecalculateEngineeringData();
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.InternalError, true, false);
            }
        }


        /// <summary>
        /// Grows the array by one, keeping references to the existing loggers, and returns the new
        /// logger's index; with 2 loggers it returns 2 and the count becomes 3. Each call copies
        /// the whole array.
        /// </summary>
        public int AddLogger()
        {
            CLogger[] tmp = new CLogger[numberOfLoggers + 1];
            if (Logger != null)
            {
                Logger.CopyTo(tmp, 0);
            }
            Logger = tmp;
            Logger[numberOfLoggers] = new CLogger();
            return numberOfLoggers++;
        }

        /// <summary>
        /// Builds an array one shorter without the logger at Index, removing that logger's comments
        /// and renumbering later ones, and returns true when Index was found.
        /// </summary>
        public bool RemoveLogger(int Index)
        {
            bool res = false;
            CLogger[] tmp = new CLogger[numberOfLoggers - 1];
            int j = 0;
            for (int i = 0; i < numberOfLoggers; i++)
            {
                if (i != Index)
                {
                    tmp[j] = Logger[i];
                    j++;
                }
                else
                {
                    res = true;
                    RemoveLoggerComments(Index);
                }
            }
            Logger = tmp;
            numberOfLoggers = tmp.Length;
            return res;
        }

        /// <summary>
        /// Comments for the logger are removed, stepping i back after each removal so the following
        /// comment is not skipped; comments of later loggers then move down by one. Removing logger
        /// 1 from comments on 0, 1 and 2 leaves comments on 0 and 1.
        /// </summary>
        public void RemoveLoggerComments(int loggerIndex)
        {
            try
            {
                for (int i = 0; i < Graph.NumberOfComments; i++)
                {
                    if (((CGraph.CComments)Graph.Comments[i]).LoggerNumber == loggerIndex)
                    {
                        Graph.RemoveComment(i);
                        i--;
                    }
                }
                for (int i = 0; i < Graph.NumberOfComments; i++)
                {
                    if (((CGraph.CComments)Graph.Comments[i]).LoggerNumber > loggerIndex)
                    {
                        ((CGraph.CComments)Graph.Comments[i]).LoggerNumber -= 1;
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.InternalError, true, false);
            }
        }


        /// <summary>
        /// With fastTimeStamp the time is written in 12-hour form with milliseconds after a colon,
        /// such as 3:04:05:123 PM in an English culture; otherwise the culture's long time format
        /// is used. The date always uses the short date format.
        /// </summary>
        public string GetTimeStamp(DateTime DteTime, string Separator)
        {
            if (fastTimeStamp)
            {
                return (DteTime.ToShortDateString() + Separator + DteTime.ToString("h:mm:ss:fff tt"));
            }
            return (DteTime.ToShortDateString() + Separator + DteTime.ToLongTimeString());
        }
    }
}
