/*
 * Drives a single-channel data logger over a BaseConnection and turns what it reports into the XML
 * status, times, ranges and equation lists the rest of the program reads. GetStatusXML sends the
 * 'S' status request with retries and a checksum test, then ParseStatus decodes fixed byte offsets
 * into the owl fields and into the start and end times. After that, GetRangeValues and
 * ParseLoggerType look up range, description and channel type in the preferences database, and
 * MakeXML builds the XML. SetupLogger encodes those fields into a 61-byte frame, sends it, and
 * rereads the status. StartBackupData checks that the serial number still matches the one
 * ParseStatus recorded, then runs BackupTask on a background thread, which requests numbered
 * blocks and passes them to clsBackup. So a status read must come before setup or backup, and
 * SetLoggerInfo must set m_Retries first, because every exchange loop is bounded by it.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using System.Xml;


namespace ACR.OwlLogger
{
    /// <summary>
    /// Summary description for OwlLogger.
    /// </summary>
    public class OwlLogger: BaseLogger 
    {
        /// <summary>
        /// Logger type numbers as GetOWLType gives them from the hardware code.
        /// </summary>
        internal enum EnumOWLLoggerType { TT0701 = 701, TT0702 = 702, TT0705 = 705 }

        #region Variables Declaration


        /// <summary>
        /// Maps equation numbers to descriptions and is replaced as a whole by ResetEquationList.
        /// SetEquation and GetEquationNumberFromDesc copy it into an array on every call and cast
        /// its keys to ushort, so the keys must be boxed ushort values.
        /// </summary>
        internal ListDictionary m_EquationListDict;
        /// <summary>
        /// Set by SetLoggerInfo when the CableType element reads LITE-LINK, or by SetInterfaceType.
        /// GetStatusXML and CheckLoggerId test it to decide whether the echoed command must be
        /// stripped from the front of a reply.
        /// </summary>
        private enumInterfaceType m_InterfaceType;
        private OleDbConnection m_PreferencesDbConnection;
        private OWLSetupGUI objOWLSetupGUI;
        private frmCalibrate objfrmCalibrate;
        private clsBackup objclsBackup;


        private string strNull = null;
        /// <summary>
        /// A static initializer runs once, so this holds the culture of whichever thread first
        /// touched the class. Later changes to a thread's culture are not picked up by the
        /// localized lookups below.
        /// </summary>
        internal static CultureInfo CI = Thread.CurrentThread.CurrentCulture;
        /// <summary>
        /// Supplies the localized message texts, plural unit names and icons. Message calls ask it
        /// twice, once with InvariantCulture and once with CI, so that both a neutral text and a
        /// localized text are passed on.
        /// </summary>
        internal static ResourceManager RM = new ResourceManager("ACR.OwlLogger.LocString", System.Reflection.Assembly.GetExecutingAssembly());
        /// <summary>
        /// Holds the base name without the serial number. LoggerName adds owlSerialN when read and
        /// removes it when written.
        /// </summary>
        private string strLoggername = "OWL";

        /// <summary>
        /// ParseStatus fills both strings with the local start and end times, formatted by the
        /// current culture's default DateTime pattern.
        /// </summary>
        internal string EndTimeString 
        {
            get
            {
                return strEndTime;
            }
            set
            {
                strEndTime=value;
            }
        }
        internal string StartTimeString
        {
            get
            {
                return strStartTime;
            }
            set
            {
                strStartTime=value;
            }
        }

        /// <summary>
        /// Stays null until ParseLoggerType finds a row for the current logger type.
        /// GetWorkingDescription returns it unchanged.
        /// </summary>
        private string m_DescFromDB = null;
        /// <summary>
        /// ParseStatus sets this to "OWL" followed by the serial number. Before the first parse it
        /// is null, and concatenating null with a string in C# just yields the other string, so the
        /// message prefixes are then blank.
        /// </summary>
        internal string m_strLoggername;
        /// <summary>
        /// Only GetLoggerInfo and SetLoggerInfo read and write this value here, as part of the
        /// connection settings XML.
        /// </summary>
        private int m_BlockSize;

        private string strStartTime=null;
        private string strEndTime=null;
        /// <summary>
        /// m_uiReadings and m_uiCapacity are never assigned in this class.
        /// </summary>
        internal uint m_uiReadings;
        internal uint m_uiCapacity;
        /// <summary>
        /// The end time that ParseStatus converts to local time. The two-argument StartBackupData
        /// uses it as the backup end.
        /// </summary>
        internal DateTime m_dteEndTime;
        /// <summary>
        /// CalculateRaw fills the range size and the engineering value of the current raw reading.
        /// </summary>
        internal double m_dblRangeSize;
        internal double m_dblRealTime;
        private ArrayList arrGetEquation;
        internal ArrayList owlEquationList;
        private string m_ChannelDesc;
        internal int m_ChannelType;

        /// <summary>
        /// The 61-char setup frame body, created fresh by each SetupLogger call so that unwritten
        /// slots start at 0. UpdateBuff writes the title and file name straight into it.
        /// </summary>
        private char[] mCmdBuf;
        /// <summary>
        /// GetIntervalTime fills these as text. In some branches it leaves them unchanged, so they
        /// can still hold an earlier interval.
        /// </summary>
        internal string m_strHours;
        internal string m_strMinutes;
        internal string m_strSeconds;
        internal string m_strMilliSeconds;
        /// <summary>
        /// GetRangeValues fills these from tbl_owlrng, and MakeXML writes them out. The Set methods
        /// change only these fields, and no setup frame carries them.
        /// </summary>
        private double owlResistor;
        private double owlGain;
        private double owlOffset;
        /// <summary>
        /// Copies of owlMask and owlConfig taken just before the range lookup turns them into hex
        /// text.
        /// </summary>
        private int intMask;
        private int intConfig;
        /// <summary>
        /// The attempt count for the status, identity, setup and block exchanges. It defaults to 0
        /// until SetLoggerInfo reads a Retries element, and with 0 every one of those loops fails
        /// without contacting the device.
        /// </summary>
        private int m_Retries;

        /// <summary>
        /// CalculateRaw sets owlRange, and GetRangeValues sets intRangeIndex from its RNG_INDEX
        /// column.
        /// </summary>
        internal double owlRange;
        internal int intRangeIndex;
        internal ListDictionary owlAvailableEquationList;
        /// <summary>
        /// RetrieveAvailableEquationsFromDB fills this through GetEquationInfo for the equation
        /// number currently held in owlEquation.
        /// </summary>
        internal StruEquationInfo strctEquationInfo;
        /// <summary>
        /// Counts the readings decompressed so far. BackupTask resets it to 0, and BackupBlock
        /// loops until it reaches m_BackupReadings.
        /// </summary>
        private long m_BackupPosition;
        /// <summary>
        /// Passed by ref to clsBackup.BackupDecompress on every block, so any value it keeps
        /// carries over from block to block within one backup.
        /// </summary>
        private string data_str_CompressedData;
        /// <summary>
        /// A new thread is created for each StartBackupData call. CancelBackupData dereferences it
        /// without a null check, so it needs a backup to have been started at least once.
        /// </summary>
        private Thread m_backupthread;




        /// <summary>
        /// Set by CancelBackupData and cleared by both StartBackupData overloads and by
        /// SetupLogger. BackupTask, BackupBlock and SetupLogger's retry loop poll it between
        /// exchanges, and the catch blocks read it to stay silent after a cancel.
        /// </summary>
        private bool m_CancelBackupData = false;
        internal uint m_IdealReadings;
        /// <summary>
        /// Copied from owlReadings when a backup starts. It is both the loop target for
        /// m_BackupPosition and the length of the data array handed out at the end.
        /// </summary>
        internal uint m_BackupReadings;

        /// <summary>
        /// Recorded by both StartBackupData overloads: the start always comes from
        /// m_TimeDelayStart, while the end is either the current time or m_dteEndTime.
        /// </summary>
        private DateTime m_OwlBackupStartTime;
        private DateTime m_OwlBackupEndTime;
        /// <summary>
        /// The block number requested next. BackupBlock starts it at 1, BackupDecompress may change
        /// it by ref, and the loop then adds 1.
        /// </summary>
        private int block;
        internal HelpProvider m_HelpProvider;

        /// <summary>
        /// The last status reply that passed its checksum. CancelSetup reparses it to throw away
        /// edits made since that read.
        /// </summary>
        private char[] m_StatusBuff;
        /// <summary>
        /// When bStartTimeSet is true, SetupLogger passes dteDelayStartTime to the setup GUI's
        /// GetDelayTime before owlDelay is encoded. The setup GUI must exist at that point.
        /// </summary>
        internal DateTime dteDelayStartTime;
        internal bool bStartTimeSet=false;
        /// <summary>
        /// The owl fields below hold the values decoded from the status reply. ParseStatus
        /// overwrites them on every successful read, and SetupLogger encodes most of them back into
        /// the setup frame.
        /// </summary>
        internal int owlConfig;
        internal long owlCounter;
        internal long owlDelay;
        internal long owlDormant;
        internal int owlEquation;
        internal int owlFastRead;
        internal string owlFIFOBuffer;
        internal string owlFileName;
        internal int owlFlash;
        internal int owlHardware;
        internal long owlInterval;
        internal double owlRangeMid;
        internal int owlMask;
        internal int owlMaxRange;
        internal long owlMemorySize;
        internal int owlMode;
        /// <summary>
        /// Readings stored on the device. ParseStatus sets values above 32767 to 0, and
        /// NumberOfReadings and both StartBackupData overloads read this value.
        /// </summary>
        internal long owlReadings;
        internal int owlRealtimeValue;
        /// <summary>
        /// Serial number from reply bytes 0-1. CheckLoggerId compares each new reply against it,
        /// and LoggerName and SerialNumber display it.
        /// </summary>
        internal long owlSerialN;
        internal int owlStopWhenFull;
        internal string owlTitle;
        private double owlAge;
        private double owlBlocks;
        private int owlFIFO_Count;
        private int owlFIFO_Ptr;
        private double owlFlashes;
        private long owlMaxMemory;
        /// <summary>
        /// Stays 0 until ParseStatus runs. After that it is 1, or on hardware type 7 the fast-read
        /// byte, and StartBackupData refuses to run while it is 0.
        /// </summary>
        private int owlNOfChannels;
        private int owlRealtimeValue2;
        private int owlRealtimeValue3;
        private double owlSetups;
        private double owlShows;
        private double owlSpongeGain;
        private double owlSpongeOffset;

        #endregion

        /// <summary>
        /// The constructor the program calls with the connection the logger sits on (TRDriver).
        /// </summary>
        public OwlLogger(BaseConnection argBConnection)
            : base(argBConnection)
        {
            // The equation list is created here so that ResetEquationList, which clears it, can be
            // called from the first ParseStatus.
            owlEquationList = new ArrayList();
            m_HelpProvider = new HelpProvider();
            // ConfigureHelp reports any error itself, so the constructor still goes on to add the
            // channel.
            ConfigureHelp();
            // The OWL has its one channel from the start; ParseStatus fills Channels[0].
            AddNewChannel();
        }

        #region Properties

        public override uint Capacity
        {
            get
            {
                // The getter returns the memory size from the last status read. The setter stores
                // into m_Capacity instead, so a value that is set does not come back through this
                // getter.
                return (uint)owlMemorySize;
            }
            set
            {
                m_Capacity=value;
            }
        }

        public override string LoggerName
        {
            get
            {
                // The name is shown with the serial number appended, and the setter strips it off
                // again so that it is not doubled.
                return string.Format("{0} {1}",strLoggername,owlSerialN);
            }
            set
            {
                strLoggername=value;
                // Replace removes every occurrence of the serial digits, not only a trailing one.
                // For example, with serial 12 the text "OWL12 12" becomes "OWL " and then "OWL"
                // after Trim.
                strLoggername = strLoggername.Replace(owlSerialN.ToString(),"");
                strLoggername = strLoggername.Trim() ;
            }
        }

        /// <summary>
        /// Fixed at 1, without regard to owlNOfChannels, which can be larger on hardware type 7.
        /// </summary>
        public override ushort NumberOfActiveChannels
        {
            get
            {
                return 1;
            }
        }

        public override ushort NumberOfChannels
        {
            get
            {
                return 1;
            }
        }

        public override uint NumberOfReadings
        {
            get
            {
                return (uint)owlReadings;
            }
        }

        /// <summary>
        /// ParseStatus sets this in seconds from owlInterval, either as tenths in fast mode or in
        /// 4-second steps in normal mode.
        /// </summary>
        public override double SampleRate
        {
            get
            {
                return m_SampleRate;
            }
            set
            {
                m_SampleRate=value;
            }
        }

        public override string SerialNumber
        {
            get
            {
                return owlSerialN.ToString();
            }
        }

        public override System.Drawing.Rectangle StatusGUICoordinate 
        {
            get
            {
                return m_StatusGUICoordinate;
            }
            set
            {
                // The coordinate is always stored. The parent of the status control is resized
                // only when the display, the control and its parent all exist.
                m_StatusGUICoordinate=value;
                if(LoggerDisplay!=null)
                    if(((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC!=null)
                    {
                        if(((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC.Parent!=null)
                        {
                            ((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC.Parent.Height=value.Height;
                            ((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC.Parent.Width=value.Width;
                        }
                    }
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Each get casts the stored channel to COwlChannel, so an element of any other type throws
        /// InvalidCastException.
        /// </summary>
        internal COwlChannel this[int index]
        {
            get { return (COwlChannel)m_Channels[index]; }
            set { m_Channels[index] = value; }
        }

        /// <summary>
        /// Returns the index of the new channel. On failure it reports the error and returns the
        /// current count, which is the index the channel would have taken.
        /// </summary>
        public override int AddNewChannel()
        {
            try
            {
                COwlChannel objchannel=new COwlChannel(this); 
                return Channels.Add(objchannel);
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex,System.Reflection.MethodInfo.GetCurrentMethod().Name,System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
                // Channels.Count is read after the failed Add, so it equals the count from before
                // the call.
                return Channels.Count;
            }
        }

        /// <summary>
        /// The new channel is inserted at index, which must lie between 0 and Count. Any exception
        /// is reported rather than thrown.
        /// </summary>
        public override void InsertNewChannel(int index)
        {
            try
            {
                COwlChannel objchannel=new COwlChannel(this);
                Channels.Insert(index, objchannel);
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex,System.Reflection.MethodInfo.GetCurrentMethod().Name,System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// Sets the cancel flag, aborts the worker, then spins until the thread has ended. It
        /// assumes a backup thread has been started.
        /// </summary>
        public override void CancelBackupData()
        {
            #region CancelBackupData
            m_CancelBackupData = true; 

            // Wait the thread for the thread state to halt
            m_backupthread.Abort();

            // The empty loop spins on the caller's thread, using CPU until the thread reports
            // Stopped or Aborted.
            do
            {
            }while(m_backupthread.ThreadState != ThreadState.Stopped && m_backupthread.ThreadState != ThreadState.Aborted);
            #endregion
            return;
        }

        /// <summary>
        /// Reads the status block, checks its checksum, parses it, loads range values from the
        /// database, and returns the status as XML. When it does not return Success, the buffer is
        /// left empty.
        /// </summary>
        public override BaseContactResultKey GetStatusXML(ref string strXMLBuffer)
        {
            strXMLBuffer=string.Empty;
            try
            {
                // Fifty chars is room for the 3-char command plus the checksum that AddCheckSum
                // puts at index 3.
                char[] CmdBuf = new char[50];
                char[] RxBuff;
                int outlen = 0;
                int CmdBufLen, RxBufLen;
                bool funcRetVal = false;

                // Pushes the stored connection settings into the connection before any exchange,
                // so a change made through m_ConnInfo takes effect on this read.
                UpdateConnProperties();

                CmdBufLen = GetStatusCommand(ref CmdBuf, ref outlen);
                // With the Lite-Link cable the command is echoed back ahead of the reply, so the
                // receive length grows by the command length.
                if (m_InterfaceType == enumInterfaceType.Interface_Lite_Link)
                    CmdBufLen += outlen;

                // For a Lite-Link cable: 105+4+4 = 113 chars allocated, 109 expected.
                RxBuff = new char[CmdBufLen + outlen];
                // Clears any cancel left over from an earlier call, so that only a cancel made
                // during this call stops it.
                IsCancelRetries = false;
                int j = 0;
                for (; j < m_Retries; j++)
                {
                    if(IsCancelRetries)
                    {
                        // Tells the connection to abandon the exchange that is in progress, not
                        // just this loop.
                        BConnection.IsCancelContact = true;
                        return BaseContactResultKey.Cancelled;
                    }
                    // Contact takes the length by ref, and the following code reads it as the
                    // received length, so it is reset to the expected size before each attempt.
                    RxBufLen = CmdBufLen;
                    // Sends outlen chars from CmdBuf, which is 4 for the status command, and
                    // receives into RxBuff.
                    funcRetVal = BConnection.Contact(ref CmdBuf,outlen,ref RxBuff,ref RxBufLen);
                    if(IsCancelRetries)
                    {
                        return BaseContactResultKey.Cancelled;
                    }
                    if(funcRetVal)
                    {
                        // For example, with a 4-char echo and 109 chars received, chars 4..108
                        // move down to 0..104, and the checksum then covers 105 chars.
                        if (m_InterfaceType == enumInterfaceType.Interface_Lite_Link)
                            Array.Copy(RxBuff, outlen, RxBuff, 0, RxBufLen - outlen);
                        // A valid frame sums, together with its checksum byte, to 0xFF, so
                        // Check_Sum returns 0.
                        if(Check_Sum(RxBuff, RxBufLen - outlen) == 0)
                            break;
                    }
                    // The failure message shows the attempt number out of the total, such as 2/3.
                    // It is shown after every attempt that does not break out, including the last
                    // one.
                    Preferences.PrefsSingleton.PromptMsg(this.strLoggername +" GetStatusXML", 
                        string.Format("{0} {1}/{2}.",RM.GetString("ContactFailure",System.Globalization.CultureInfo.InvariantCulture),
                        (j + 1),m_Retries),string.Format("{0} {1}/{2}.",RM.GetString("ContactFailure",CI),(j + 1),m_Retries), 
                        OutputKey.Output_Prompt_NoAlert);
                }

                // When every attempt fails, the loop ends with j equal to m_Retries. A retry count
                // of 0 also fails straight away.
                if (j >= m_Retries)
                {
                    return BaseContactResultKey.Failed;
                }
                // Kept so that CancelSetup can restore the fields from the last status read,
                // undoing any edits.
                m_StatusBuff=RxBuff;
                // A serial-number mismatch returns before any field changes, and the caller gets
                // LoggerSNChanged with an empty buffer.
                BaseContactResultKey res= ParseStatus(ref RxBuff);
                if (res == BaseContactResultKey.Failed || res == BaseContactResultKey.LoggerSNChanged)
                    return res;
                // This must follow ParseStatus, because the lookup uses owlMask, owlConfig and
                // m_LoggerType, which the parse has just set.
                GetRangeValues();

                // MakeXML reports its own errors and leaves the buffer as the empty string set at
                // entry, yet Success is still returned. That is why SetupLogger also tests the
                // length.
                MakeXML(ref strXMLBuffer);
                return BaseContactResultKey.Success;
            }
            catch(Exception ex)
            {
                // A cancel can surface as an exception from the connection, and it is not reported
                // as an error.
                if(!IsCancelRetries)
                 Preferences.PrefsSingleton.PromptMsg(m_strLoggername +" GetStatusXML", ex.Message, OutputKey.Output_Prompt_NoAlert);
                strXMLBuffer=string.Empty;
                return BaseContactResultKey.CatchException;
            }
        }

        public override void ConvertEngRaw2Property(LoggerEngRawArgs args) 
        {
            // Routes a value the program has already converted into the matching channel property
            // by event id. Ids not listed here are ignored.
            switch (args.EventID)
            {
                case (int)enumEventID.ChannelEngAlarmHigh:
                    this.Channels[args.Channel].ChannelAlarm.HighAlarmEng = args.Eng;
                    break;

                case (int)enumEventID.ChannelEngAlarmLow:
                    this.Channels[args.Channel].ChannelAlarm.LowAlarmEng=args.Eng;
                    break;

                case (int)enumEventID.ChannelEngRealtime:
                    this.Channels[args.Channel].EngValue = args.Eng;
                    break;

                case (int)enumEventID.ChannelRawAlarmHigh:
                    this.Channels[args.Channel].ChannelAlarm.HighAlarmRaw=args.Raw;
                    break;

                case (int)enumEventID.ChannelRawAlarmLow:
                    this.Channels[args.Channel].ChannelAlarm.LowAlarmRaw=args.Raw;
                    break;

                case (int)enumEventID.ChannelRawRealtime:
                    this.Channels[args.Channel].RawValue=args.Raw;
                    break;

                case (int)enumEventID.ChannelEngMin:
                    this.Channels[args.Channel].ValueMin=args.Eng;
                    break;

                case (int)enumEventID.ChannelEngMax:
                    this.Channels[args.Channel].ValueMax=args.Eng;
                    break;
            }
        }

        /// <summary>
        /// Both overloads read the table that SetIconIndices fills. Before that runs, the inner
        /// array is null.
        /// </summary>
        public override int GetIconIndex(BaseLoggerIconIndexKey argIconIndexKey)
        {
            return IconIndices[(int)argIconIndexKey][ 0 ];
        }

        public override int GetIconIndex(BaseLoggerIconIndexKey argIconIndexKey, int argDeviceIndex)
        {
            return IconIndices[(int)argIconIndexKey][argDeviceIndex];
        }

        public override void SetIcon(BaseLoggerIconIndexKey argIconIndexKey, int argDeviceIndex, ref bool argIsLarge)
        {
            string exceptionHandlingParameter = "";
            try
            {
                exceptionHandlingParameter = " : " + this.LoggerName;
                // Every resource name is this prefix plus a size or state suffix, as in iconowl16
                // or iconowlbusy32.
                const string lstrNamePattern = "iconowl";

                // A key that no case handles adds nothing, and the caller still records Count-1,
                // which is the index of whatever icon was added last.
                switch (argIconIndexKey)
                {
                    case BaseLoggerIconIndexKey.LoggerSetup16:
                        Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)(RM.GetObject(lstrNamePattern + "16",CI)));
                        break;
                    case BaseLoggerIconIndexKey.LoggerBusy16:
                        Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)(RM.GetObject(lstrNamePattern + "busy16",CI)));
                        break;
                    case BaseLoggerIconIndexKey.LoggerSettings16:
                        Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)(RM.GetObject(lstrNamePattern + "setting16",CI)));
                        break;
                    case BaseLoggerIconIndexKey.LoggerSetup32:
                        Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)(RM.GetObject(lstrNamePattern + "32",CI)));
                        argIsLarge = true;
                        break;
                    case BaseLoggerIconIndexKey.LoggerBusy32:
                        Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)(RM.GetObject(lstrNamePattern + "busy32",CI)));
                        argIsLarge = true;
                        break;
                    case BaseLoggerIconIndexKey.LoggerSettings32:
                        Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)(RM.GetObject(lstrNamePattern + "setting32",CI)));
                        argIsLarge = true;
                        break;
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,System.Reflection.MethodBase.GetCurrentMethod().Name + exceptionHandlingParameter,System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }

        public override void SetIconIndices()
        {
            string exceptionHandlingParameter = "";
            try
            {
                exceptionHandlingParameter = " : " + this.LoggerName;
                bool IsLarge = false;
                int DeviceCount = 1;
                // Each key value from 0 up to IconIndices.Length-1 is cast to
                // BaseLoggerIconIndexKey and handled in order.
                for(int i = 0; i < IconIndices.Length; i++)
                {
                    // With one device per key, every row has a single slot, and the GetIconIndex
                    // overload without a device index reads slot 0.
                    IconIndices[i] = new int[DeviceCount];
                    for(int j=0;j < IconIndices[i].Length;j++)
                    {
                        IsLarge=false;
                        // SetIcon must add exactly one image, because the index stored next is the
                        // last position in whichever list IsLarge names.
                        SetIcon((BaseLoggerIconIndexKey)i, j, ref IsLarge);
                        if (IsLarge)
                            IconIndices[i][j] = Preferences.PrefsSingleton.ImageListIconsLarge.Images.Count - 1;
                        else
                            IconIndices[i][j] = Preferences.PrefsSingleton.ImageListIcons.Images.Count - 1;
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,System.Reflection.MethodBase.GetCurrentMethod().Name + exceptionHandlingParameter,System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }

        public override int GetImageIndex(BaseLoggerImageIndexKey argImageIndicesKey)
        {
            return ImageIndices[(int)argImageIndicesKey][ 0 ];
        }

        public override int GetImageIndex(BaseLoggerImageIndexKey argImageIndicesKey, int argDeviceIndex)
        {
            return ImageIndices[(int)argImageIndicesKey][argDeviceIndex];
        }

        public override void SetImageIndices()
        {
            try
            {
                bool IsLarge=false;
                int DeviceCount=1;
                // Follows the same pattern as SetIconIndices: large images go to the driver logo
                // list, and others go to the driver list.
                for(int i = 0; i < ImageIndices.Length; i++)
                {
                    ImageIndices[i] = new int[DeviceCount];

                    for(int j = 0; j < ImageIndices[i].Length; j++)
                    {
                        IsLarge=false;
                        // SetImage reports through IsLarge which list received the image, and that
                        // choice decides which list's Count-1 becomes the index.
                        SetImage((BaseLoggerImageIndexKey)i, j, ref IsLarge);
                        if (IsLarge)
                            ImageIndices[i][j] = Preferences.PrefsSingleton.ImageListDriverLogos.Images.Count - 1;
                        else
                            ImageIndices[i][j] = Preferences.PrefsSingleton.ImageListDrivers.Images.Count - 1;
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,System.Reflection.MethodBase.GetCurrentMethod().Name,System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }

        public override string GetLoggerInfo()
        {
            
            // The cable type is always LITE-LINK here, and the Options attribute offers only that
            // value.
            string buf=string.Empty;
            string cString = "LITE-LINK";
            buf="LITE-LINK";
            string xmlbuf="<LoggerInfo Header=\"" + RM.GetString("LoggerInfoHeader",CI) + "\" Prompt=\"" + RM.GetString("LoggerInfoPrompt",CI) + "\">" +
                "<CableType Header=\"" + RM.GetString("CableType",CI) +"\" Prompt=\"" + RM.GetString("CableTypePrompt",CI)+"\" Options=\"" + cString + "\">" + buf +"</CableType>\r\n" + 
                "<BlockSize Header=\"" + RM.GetString("BlockSize",CI) + "\" Prompt=\"" + RM.GetString("BlockSizePrompt",CI) +"\">" + m_BlockSize + "</BlockSize>\r\n" + 
                "<Retries Header=\"" + RM.GetString("Retries",CI) + "\" Prompt=\"" + RM.GetString("RetriesPrompt",CI) +"\">" + m_Retries + "</Retries>" +
                "</LoggerInfo>";

            // The text is loaded into an XmlDocument and taken back through OuterXml, so the
            // string returned is normalized by the XML parser.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlbuf);
            xmlbuf = xmlDoc.OuterXml;
            return xmlbuf;
        }

        /// <summary>
        /// Reads cable type, block size and retries from the XML built by GetLoggerInfo. A
        /// non-numeric value aborts the rest of the loop.
        /// </summary>
        public override void SetLoggerInfo(string newVal)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(newVal);
                if(xmlDoc.HasChildNodes)
                {
                    // Only the children of the first top-level node are read, which matches the
                    // single LoggerInfo element that GetLoggerInfo builds.
                    XmlNode ChildParent = xmlDoc.ChildNodes[0];
                    for(int i=0;i<ChildParent.ChildNodes.Count;i++)
                    {
                        XmlNode ChildNode = ChildParent.ChildNodes[i];
                        // Element names are compared case-sensitively, and unknown elements are
                        // skipped. A CableType other than LITE-LINK leaves m_InterfaceType
                        // unchanged.
                        if(ChildNode.Name == "CableType")
                        {
                            if(ChildNode.InnerText == "LITE-LINK")
                                m_InterfaceType = enumInterfaceType.Interface_Lite_Link;
                        }
                        else if (ChildNode.Name == "BlockSize")
                            m_BlockSize =int.Parse( ChildNode.InnerText);
                        else if (ChildNode.Name=="Retries")
                            m_Retries=int.Parse( ChildNode.InnerText);

                    }
                }
              
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(m_strLoggername +" SetLoggerInfo", 
                    ex.Message,OutputKey.Output_Prompt_NoAlert);
            }
        }

	    /// <summary>
	    /// Returns null until ParseLoggerType has found a row. The try block only guards the field
	    /// read.
	    /// </summary>
	    public override string GetWorkingDescription()
        {
            #region WorkingDescription

            try
            {
                return m_DescFromDB;
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex,System.Reflection.MethodInfo.GetCurrentMethod().Name + ExcptInfo,System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
                return "";
            }
            #endregion
        }

        /// <summary>
        /// Checks that the same logger is still attached, then builds the 61-byte setup frame. Each
        /// byte is padded with 0xFF filler bytes, and after sending, the status is read back again.
        /// </summary>
        public override bool SetupLogger()
        {
            bool functionReturnValue = false;
            try
            {
                int outlen;
                this.m_CancelBackupData = false;
                // CheckLoggerId makes two status exchanges of its own before any setup data is
                // sent.
                BaseContactResultKey rs = CheckLoggerId();
                if(rs==BaseContactResultKey.Failed||rs==BaseContactResultKey.LoggerSNChanged)
                {
                    Preferences.PrefsSingleton.PromptMsg(this.strLoggername + " SetupLogger", RM.GetString("SNUnmatch"), RM.GetString("SNUnmatch"), OutputKey.Output_Prompt_NoAlert);
                    return false;
                }
                // This runs before owlDelay is encoded into bytes 2-3, so anything GetDelayTime
                // changes is included in the frame.
                if (bStartTimeSet)
                    objOWLSetupGUI.GetDelayTime(this.dteDelayStartTime);
                // The setup frame uses these positions: 0-1 interval, 2-3 delay, 4-5 alarms, 6-7
                // stop and fast flags, 8-9 memory, 10-12 calibration, 13-16 equation, flash, mask
                // and config, 17 title, 52 file name, and 60 checksum.
                mCmdBuf = new char[61];
                char[] buf1;

                // Holds the padded frame that goes out, sized to the 184 chars the guard in the
                // loop below allows.
                buf1 = new char[184];


                // 16-bit values are sent high byte first. For example, 300 becomes 1 and 44.
                mCmdBuf[0] = First_Char(owlInterval);
                mCmdBuf[1] = Second_Char(owlInterval);
                mCmdBuf[2] = First_Char(owlDelay);
                mCmdBuf[3] = Second_Char(owlDelay);
                // When the engineering scale runs opposite to raw, the raw alarm limits are
                // swapped so that the device still gets them in its own order.
                if(!this.Channels[0].ChannelAlarm.IsEngRawInversed)
                {
                    mCmdBuf[4] = Convert.ToChar(this.Channels[0].ChannelAlarm.HighAlarmRaw);
                    mCmdBuf[5] = Convert.ToChar(this.Channels[0].ChannelAlarm.LowAlarmRaw);
                }
                else
                {
                    mCmdBuf[4] = Convert.ToChar(this.Channels[0].ChannelAlarm.LowAlarmRaw);
                    mCmdBuf[5] = Convert.ToChar(this.Channels[0].ChannelAlarm.HighAlarmRaw);
                }
                // These single-byte fields go through Convert.ToChar(int), which throws
                // OverflowException below 0 or above 65535.
                mCmdBuf[6] = Convert.ToChar(owlStopWhenFull);
                mCmdBuf[7] = Convert.ToChar(owlFastRead);
                // For example, a memory size of 2000 is sent as 7 and 208.
                mCmdBuf[8] = First_Char(owlMemorySize);
                mCmdBuf[9] = Second_Char(owlMemorySize);
                // Calibration is encoded as value*25.6+128, and the result must stay between 0 and
                // 255 to fit the device byte. For example, 1.0 becomes 153.
                mCmdBuf[10] = Convert.ToChar((int)((double)this.Channels[0].CalibrationLow * 25.6) + 128);
                mCmdBuf[11] = Convert.ToChar((int)((double)this.Channels[0].CalibrationMid * 25.6) + 128);
                mCmdBuf[12] = Convert.ToChar((int)((double)this.Channels[0].CalibrationHigh * 25.6) + 128);
                // owlFlash has already had bit 7 cleared by ParseStatus, so the byte sent carries
                // only the mode value.
                mCmdBuf[13] = Convert.ToChar(owlEquation);
                mCmdBuf[14] = Convert.ToChar(owlFlash);
                mCmdBuf[15] = Convert.ToChar(owlMask);
                mCmdBuf[16] = Convert.ToChar(owlConfig);
                // The title is written from byte 17 and the file name from 52. The title must be
                // no longer than 35 chars and the file name no longer than 8, or they overrun the
                // checksum or the buffer.
                UpdateBuff(owlTitle, 17,mCmdBuf);
                UpdateBuff(owlFileName, 52,mCmdBuf);
                // The checksum here covers all 61 bytes, including the final slot while it still
                // holds 0.
                mCmdBuf[mCmdBuf.Length -1] = (char)Check_Sum(mCmdBuf, 61);
                // i is the write position in buf1, and newindex is the read position in mCmdBuf.
                int i=0;
                int newindex;
                // The frame is 'X',0xFF followed by each byte and two 0xFF fillers: 2+61*3 = 185
                // chars. The guard at 182 writes the last byte there without its fillers, so the
                // frame fits the 184-char buffer.
                for(newindex=0;newindex<=mCmdBuf.Length -1; newindex++)
                {
                    if (i==182)
                    {
                        buf1[i] = mCmdBuf[newindex];
                        break;
                    }
                    // The 'X' command char and a 0xFF filler go in only once, ahead of the first
                    // data byte.
                    if(newindex==0)
                    {
                        buf1[i]='X';
                        i=i+1;
                        buf1[i]=(char)255;
                        i=i+1;
                    }
                    buf1[i] = mCmdBuf[newindex];
                    i=i+1;
                    buf1[i] = (char)255;
                    i=i+1;
                    buf1[i] = (char)255;
                    i=i+1;
                }
                // Receives whatever the device answers to the setup frame. Only the success flag
                // from Contact is used, not this content.
                char[] buf3;
                buf3 = new char[184];
                // Pushes the connection settings again, because CheckLoggerId may have run on the
                // settings as they stood when it was called.
                UpdateConnProperties();
                int j = 0;
                for (; j < m_Retries; j++)
                {
                    // The expected reply length is reset before each attempt, because Contact
                    // takes it by ref.
                    outlen = 184;
                    // This uses the backup cancel flag, so a cancel request also aborts a setup.
                    if(this.m_CancelBackupData)
                        return false;
                    // Sends all 184 chars of buf1, including the last slot the padding loop wrote.
                    functionReturnValue=this.BConnection.Contact(ref buf1,  buf1.Length, ref buf3,  ref outlen);
                    if(functionReturnValue)
                        break;
                }
                if(m_CancelBackupData)
                    return false;
                if (j >= m_Retries)
                {
                    return false;
                }

                BaseContactResultKey res;
                string strXMLBuf=string.Empty;
                // Marks the setup as applied before the reread. ParseStatus also clears this flag.
                this.IsDirty = false;
                // Gives the device a short pause after the write before the status is read back.
                Thread.Sleep(100);

                // The reread refreshes every field and m_StatusBuff, so a later CancelSetup
                // restores what was just written, not the values from before the setup.
                res=this.GetStatusXML(ref strXMLBuf);

                if(res!=BaseContactResultKey.Success)
                    return false;
                if(strXMLBuf.Length==0)
                    return false;

                // Refreshes the status control, when it exists, so that it shows the values just
                // read back.
                if(LoggerDisplay!=null)
                    if(((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC!=null)
                    {
                        ((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC.SetDefaults(this);
                        ((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC.UpdateControls(false);
                    }

                return functionReturnValue;
            }
            catch(Exception ex)
            {
                if(!m_CancelBackupData)
                 Preferences.PrefsSingleton.PromptMsg(this.strLoggername +" SetupLogger", ex.Message, OutputKey.Output_Prompt_NoAlert);
                return false;
            }
        }

        /// <summary>
        /// Restores every field from the saved status reply by parsing it again. ParseStatus
        /// catches its own errors and returns Failed, and that result is ignored here.
        /// </summary>
        public override void CancelSetup()
        {
            try
            {
                this.ParseStatus(ref m_StatusBuff);
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex,System.Reflection.MethodInfo.GetCurrentMethod().Name + " : " + this.LoggerName,System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }

        public override void ShowHelp()
        {
            try
            {
            if(LoggerDisplay!=null)
            {
                if(objOWLSetupGUI!=null)
                {
                    // The setup GUI's parent is used when that GUI exists. Otherwise the status
                    // control's parent is used, and with neither, nothing is shown.
                    Help.ShowHelp(objOWLSetupGUI.Parent, this.m_HelpProvider.HelpNamespace, "owlsoftwaredriver.htm");
                }
                else
                {
                    if(((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC!=null)
                        Help.ShowHelp(((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC.Parent, this.m_HelpProvider.HelpNamespace, "owlsoftwaredriver.htm");
                }
            }
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.m_strLoggername +" ShowHelp", ex.Message,OutputKey.Output_Prompt_NoAlert);
            }
        }

        public override bool ShowSetupGUI(Control parentfrm,Rectangle bound)
        {
            try
            {
                // The setup control is created once and reused until SetupGUIClosed clears the
                // reference.
                if(objOWLSetupGUI==null)
                    objOWLSetupGUI=new OWLSetupGUI(this);
                // It is kept hidden while the defaults and controls are filled, then shown.
                objOWLSetupGUI.Visible=false;
                objOWLSetupGUI.SetDefaults();
                objOWLSetupGUI.UpdateControls();
                objOWLSetupGUI.Bounds=bound;
                objOWLSetupGUI.Visible=true;
                objOWLSetupGUI.AutoScroll=true;
                objOWLSetupGUI.Parent=parentfrm;
                objOWLSetupGUI.Dock=DockStyle.Fill;
                // The parent is sized from m_SetupGUICoordinate, not from bound, which sets only
                // the control's own bounds.
                parentfrm.Height=m_SetupGUICoordinate.Height;
                parentfrm.Width=m_SetupGUICoordinate.Width;
                parentfrm.Refresh();
                return true;
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.m_strLoggername +" ShowSetupGUI", ex.Message,OutputKey.Output_Prompt_NoAlert);
                return false;
            }
        }

        public override bool ShowStatusGUI(Control parentfrm,Rectangle bound)
        {
            try
            {
                if (LoggerDisplay==null)
                    return false;
                // Only the first call builds and places the control. Later calls just refresh the
                // values of the existing one.
                if(((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC==null)
                {
                    ((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC=new OWLStatusGUI(this);
                    ((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC.Visible=false;
                    ((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC.Bounds=bound;
                    ((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC.SetDefaults(this);
                    ((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC.UpdateControls(true);
                    ((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC.AutoScroll=true;
                    ((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC.Visible=true;
                    ((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC.Parent=parentfrm;
                    parentfrm.Height=m_StatusGUICoordinate.Height;
                    parentfrm.Width=m_StatusGUICoordinate.Width;
                    parentfrm.Refresh();
                }else
                {
                    ((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC.SetDefaults(this);
                    ((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC.UpdateControls(false);
                    // The refresh path returns here without resizing the parent.
                    return true;
                }

                return true;
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.m_strLoggername +" ShowStatusGUI", ex.Message,OutputKey.Output_Prompt_NoAlert);
                return false;
            }
        }

        /// <summary>
        /// Checks the logger identity, then starts the block download on a background thread. It
        /// returns before the download finishes, and the result arrives through OnBackupFinished.
        /// </summary>
        public override bool StartBackupData()
        {
            string exceptionHandlingParameter = this.m_strLoggername +" StartBackupData";
            // The identity check runs outside a backup session. BackupBlock sets the flag to true
            // only once the block loop starts.
            BConnection.IsBackupSession = false ;
            BaseContactResultKey rs=CheckLoggerId();
            if(rs==BaseContactResultKey.Failed)
                return false;
            else if(rs==BaseContactResultKey.LoggerSNChanged)
            {
                Preferences.PrefsSingleton.PromptMsg(exceptionHandlingParameter , RM.GetString("SNUnmatch",System.Globalization.CultureInfo.InvariantCulture), RM.GetString("SNUnmatch",CI), OutputKey.Output_Prompt_NoAlert);
                return false;
            }

            this.m_CancelBackupData = false;
            // m_TimeDelayStart is the local start time from the last ParseStatus, and the end is
            // taken as the current local time.
            this.m_OwlBackupStartTime=this.m_TimeDelayStart;
            this.m_OwlBackupEndTime=DateTime.Now;
            this.TimeBackupStart=this.TimeStart;
            this.TimeBackupEnd=this.TimeEnd;



            m_CancelBackupData = false;

            if (this.owlNOfChannels == 0)
            {
                Preferences.PrefsSingleton.PromptMsg(exceptionHandlingParameter, RM.GetString("NoActive",System.Globalization.CultureInfo.InvariantCulture), RM.GetString("NoActive",CI), OutputKey.Output_Prompt_NoAlert);
                return false;
            }

            // Integer division: fewer readings than channels counts as nothing to download.
            if (this.owlReadings / this.owlNOfChannels == 0)
            {
                Preferences.PrefsSingleton.PromptMsg(exceptionHandlingParameter, RM.GetString("NoEnoughReadings",System.Globalization.CultureInfo.InvariantCulture), RM.GetString("NoEnoughReadings",CI), OutputKey.Output_Prompt_NoAlert);
                return false;
            }

            // The target is copied here, so a later status read that changes owlReadings does not
            // move the end of a running backup.
            this.m_BackupReadings = (uint)this.owlReadings;


            // start thread to do the downloading
            m_backupthread = new Thread(new ThreadStart(this.BackupTask));
            // As a background thread it does not keep the process alive if the application exits
            // during a download.
            m_backupthread.IsBackground = true;
            m_backupthread.Start();


            return true;
        }

        /// <summary>
        /// Same as the overload above, but the end time comes from the parsed end time, not from
        /// now. The parameters are not used.
        /// </summary>
        public override bool StartBackupData(DateTime starttime,DateTime endtime)
        {
            // Apart from the end time, this runs the same checks in the same order as the overload
            // without parameters.
            BConnection.IsBackupSession = false ;
            BaseContactResultKey rs=this.CheckLoggerId();
            if(rs==BaseContactResultKey.Failed)
                return false;
            else if(rs==BaseContactResultKey.LoggerSNChanged)
            {
                Preferences.PrefsSingleton.PromptMsg(m_strLoggername + " StartBackupData" , RM.GetString("SNUnmatch",System.Globalization.CultureInfo.InvariantCulture), RM.GetString("SNUnmatch",CI), OutputKey.Output_Prompt_NoAlert);
                return false;
            }

            this.m_CancelBackupData = false;
            this.m_OwlBackupStartTime=m_TimeDelayStart;
            this.TimeBackupStart=this.TimeStart;
            // The end time comes from m_dteEndTime, which ParseStatus has already converted to
            // local time.
            this.m_OwlBackupEndTime=this.m_dteEndTime;
            this.TimeBackupEnd=this.TimeEnd;

            if (this.owlNOfChannels == 0)
            {
                Preferences.PrefsSingleton.PromptMsg(m_strLoggername + " StartBackupData", RM.GetString("NoActive",System.Globalization.CultureInfo.InvariantCulture), RM.GetString("NoActive",CI), OutputKey.Output_Prompt_NoAlert);
                return false;
            }

            if (this.owlReadings / this.owlNOfChannels == 0)
            {
                Preferences.PrefsSingleton.PromptMsg(m_strLoggername + " StartBackupData", RM.GetString("NoEnoughReadings",System.Globalization.CultureInfo.InvariantCulture), RM.GetString("NoEnoughReadings",CI), OutputKey.Output_Prompt_NoAlert);
                return false;
            }

            this.m_BackupReadings = (uint)this.owlReadings;


            // start thread to do the downloading
            m_backupthread = new Thread(new ThreadStart(this.BackupTask));
            m_backupthread.IsBackground = true ;
            m_backupthread.Start();

            return true;
        }

        #endregion

        #region Functions


        public override void SetNewLoggerDisplay(bool isAllowingReplacement)
        {
            try
            {
                // An existing display is kept unless replacement is allowed, so any status control
                // it holds survives.
                if(m_LoggerDisplay==null || isAllowingReplacement)
                    m_LoggerDisplay=new OwlLoggerDisplay(this);
                                
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex,System.Reflection.MethodInfo.GetCurrentMethod().Name,System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }


        /// <summary>
        /// Replaces both the dictionary and the display list. The index order of the list follows
        /// the dictionary enumeration.
        /// </summary>
        internal void ResetEquationList(ListDictionary EquationList)
        {
            try
            {
                string strEquation=string.Empty;
                string str=string.Empty;
                // The same ListDictionary instance is stored in both m_EquationListDict and
                // owlAvailableEquationList, so later changes to the argument show through both
                // fields.
                m_EquationListDict=EquationList;
                DictionaryEntry[] entryArray = new DictionaryEntry[EquationList.Count];
                // CopyTo yields the entries in the dictionary's enumeration order. The display
                // list built below takes the same order, and SetEquation depends on it.
                EquationList.CopyTo(entryArray, 0);
                owlAvailableEquationList=EquationList;
                owlEquationList.Clear();
                for (int i = 0; i < entryArray.Length; i++)
                {
                    strEquation = entryArray[i].Value.ToString();
                    // Each description is stored as its ToString text, and the list is rebuilt
                    // from empty each time.
                    str = string.Format("{0}",strEquation);
                    owlEquationList.Add(str) ;
                }

            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(m_strLoggername + " ResetEquationList" , ex.Message , OutputKey.Output_Prompt_NoAlert);
            }
        }

        /// <summary>
        /// Relies on owlEquationList being in the same order as m_EquationListDict, as filled by
        /// ResetEquationList. Returns null when nothing matches.
        /// </summary>
        internal string SetEquation()
        {
            // The loop runs up to owlEquationList.Count, which matches the dictionary's count only
            // while both come from the same ResetEquationList call.
            DictionaryEntry[] entryArray = new DictionaryEntry[m_EquationListDict.Count];
            m_EquationListDict.CopyTo(entryArray, 0);

            int iEquation;
            iEquation = owlEquation;

            // For example, with keys 201 and 208 and owlEquation 208, it returns the second
            // description in the list.
            for (int i = 0; i < owlEquationList.Count; i++)
            {
                if (((ushort)entryArray[i].Key) == iEquation)
                {
                    return owlEquationList[i].ToString() ;
                }
            }
            return null;
        }


        /// <summary>
        /// Writes the ones' complement of the byte sum of CommandBuffer[1..Length-1] into
        /// CommandBuffer[Length]. The first char, the command letter, is left out. The buffer must
        /// have room at index Length.
        /// </summary>
        internal void AddCheckSum(ref char[] CommandBuffer, int Length)
        {
            // For example, with command bytes 'S', 0x10 and 0x20, only 0x10 and 0x20 are summed to
            // give 0x30, and the complement 0xCF goes into index 3.
            byte CkSum = 0;

            // Casting back to byte after each addition keeps the sum modulo 256.
            for (int i = 1; i < Length; i++)
                CkSum = (byte)(CkSum + (byte)CommandBuffer[i]);
            CkSum = (byte)(~CkSum);

            if (CkSum == 0)
                CommandBuffer[Length] = (char)0;
            else
                CommandBuffer[Length] = Convert.ToChar(CkSum);
        }


        internal int GetPreferedBaudRate()
        {
            // Always returns 1200, whatever the connection or cable settings are.
            return 1200;
        }

        /// <summary>
        /// Publishes the current status, then converts raw 0, raw 248, the realtime raw value and
        /// both raw alarm limits through ConvertRaw2Eng. It then sets the inversion flag and the
        /// range fields from the two ends of the scale.
        /// </summary>
        internal void CalculateRaw()
        {
            try
            {
                double dblMin = 0, dblMax = 0;
                double dblRealLow=0;
                double dblRealHigh=0;
                string argSatusXML=string.Empty;

                // The flag is cleared first so that only the comparison below can set it, and a
                // scale that was descending on an earlier call does not stay marked.
                Channels[0].ChannelAlarm.IsEngRawInversed = false;

                // StatusUpdated pushes the XML that MakeXML builds from the current fields into
                // the frame logger before any conversion runs.
                LoggerStatusUpdatedArgs largs3=new LoggerStatusUpdatedArgs() ;
                this.MakeXML(ref argSatusXML);
                largs3.LoggerName=this.LoggerName;
                largs3.StatusXML=argSatusXML;
                this.StatusUpdated(largs3);

                LoggerEngRawArgs largs=new LoggerEngRawArgs();
                
                largs.Channel=0;
                largs.ChannelType = this.Channels[0].ChannelType;
                largs.EventID=(int)enumEventID.ChannelEngMin;
                // Raw 0 is taken as the bottom of the scale, and its engineering value becomes
                // dblMin.
                largs.Raw=0;
                largs.LoggerName = this.LoggerName;
                this.ConvertRaw2Eng(largs);
                dblMin = largs.Eng;

                largs=new LoggerEngRawArgs();
                largs.Channel=0;
                largs.ChannelType = this.Channels[0].ChannelType;
                largs.EventID=(int)enumEventID.ChannelEngMax;
                // 248 is used as the top raw value when the full engineering span is worked out.
                largs.Raw=248;
                largs.LoggerName = this.LoggerName;
                this.ConvertRaw2Eng(largs);
                dblMax = largs.Eng;

                // A descending scale means the alarm raw limits must be swapped when they are
                // sent.
                if (dblMax < dblMin)
                {
                    
                    Channels[0].ChannelAlarm.IsEngRawInversed = true;

                }
                largs=new LoggerEngRawArgs();
                largs.Channel=0;
                largs.ChannelType = this.Channels[0].ChannelType;
                largs.EventID=(int)enumEventID.ChannelEngRealtime;
                // The converted realtime value is kept in m_dblRealTime. The alarm conversions
                // that follow give only locals.
                largs.Raw= (ushort)owlRealtimeValue;
                largs.LoggerName = this.LoggerName;
                this.ConvertRaw2Eng(largs);
                m_dblRealTime = largs.Eng;

                largs=new LoggerEngRawArgs();
                largs.Channel=0;
                largs.ChannelType = this.Channels[0].ChannelType;
                largs.EventID=(int)enumEventID.ChannelEngAlarmHigh;
                largs.Raw=Channels[0].ChannelAlarm.HighAlarmRaw;
                largs.LoggerName = this.LoggerName;
                this.ConvertRaw2Eng(largs);
                dblRealHigh = largs.Eng;

                largs=new LoggerEngRawArgs();
                largs.Channel=0;
                largs.ChannelType = this.Channels[0].ChannelType;
                largs.EventID=(int)enumEventID.ChannelEngAlarmLow;
                largs.Raw=Channels[0].ChannelAlarm.LowAlarmRaw;
                largs.LoggerName = this.LoggerName;
                this.ConvertRaw2Eng(largs);
                dblRealLow = largs.Eng;

                // Two-channel style types 701 and 702 store the midpoint and half the span, except
                // equation 208, which stores the full span. Other types store the minimum and
                // maximum.
                if (LoggerType == 701 || LoggerType == 702)
                {
                    // Taking the max and min makes the midpoint and span the same for ascending
                    // and descending scales. For example, ends of 0 and 100 give a midpoint of 50,
                    // a range of 50 (or 100 for equation 208), and a range size of 1.
                    double usedmax = Math.Max(dblMin, dblMax);
                    double usedmin = Math.Min(dblMin, dblMax);
                    this.owlRangeMid = (usedmax + usedmin) / 2;
                    if (owlEquation == 208)
                        owlRange = (usedmax - usedmin);
                    else
                        owlRange = (usedmax - usedmin) / 2;
                    m_dblRangeSize = (usedmax - usedmin) / (100);
                }
                else
                {
                    // Here the fields hold the lower end and the upper end. For example, ends of 0
                    // and 100 give owlRangeMid 0, owlRange 100, and m_dblRangeSize (0-100)/100 =
                    // -1.
                    owlRangeMid = Math.Min(dblMin, dblMax);
                    owlRange = Math.Max(dblMin, dblMax);
                    m_dblRangeSize = (owlRangeMid - owlRange) / (double)(100);
                }
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(m_strLoggername + " CalulateRaw" , ex.Message , OutputKey.Output_Prompt_NoAlert);
            }
        }

        /// <summary>
        /// Runs the high and low alarm raw limits through ConvertRaw2Eng with the alarm event ids.
        /// The converted values stay in locals, and any error is reported, not thrown.
        /// </summary>
        internal void CalculateTriggerRaw()
        {
            try
            {
                double dblLogMin=0;
                double dblLogMax=0;


                LoggerEngRawArgs largs=new LoggerEngRawArgs();
                largs.Channel=0;
                largs.ChannelType = this.Channels[0].ChannelType;
                largs.EventID=(int)enumEventID.ChannelEngAlarmHigh;
                largs.Raw=Channels[0].ChannelAlarm.HighAlarmRaw;
                largs.LoggerName = this.LoggerName;
                this.ConvertRaw2Eng(largs);
                dblLogMax = largs.Eng;

                largs=new LoggerEngRawArgs();
                largs.Channel=0;
                largs.ChannelType = this.Channels[0].ChannelType;
                largs.EventID=(int)enumEventID.ChannelEngAlarmLow;
                largs.Raw=Channels[0].ChannelAlarm.LowAlarmRaw;
                largs.LoggerName = this.LoggerName;
                this.ConvertRaw2Eng(largs);
                dblLogMin = largs.Eng;

            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(m_strLoggername + " CalculateTriggerRaw" , ex.Message , OutputKey.Output_Prompt_NoAlert);
            }
        }

        /// <summary>
        /// Adds the first len chars and returns 0xFF minus that sum. Because + binds tighter than
        /// &amp;, each step masks the running total to 8 bits. For example, bytes 0x10 and 0x20
        /// give 0xFF-0x30 = 0xCF.
        /// </summary>
        internal int Check_Sum(char[] buff, int len)
        {
            int Check_Sumn = 0;
            int i;

            // A length of 0 skips the loop and returns 0xFF.
            for (i = 0; i <= len - 1; i++)
            {


                Check_Sumn = Check_Sumn + buff[i] & 0xff;
            }

            return 0xFF - Check_Sumn;
        }

        internal void MakeXML(ref string strXMLBuffer)
        {
            try
            {
                string xmlbuf=string.Empty;
                XmlDocument objXMLDoc=new XmlDocument();;
                

                // The document is built as text, then loaded and read back through OuterXml, so a
                // malformed fragment throws here and is reported, leaving the caller's buffer
                // unchanged.
                xmlbuf = "<Logger>\r\n";
                xmlbuf += "<SN>"+SerialNumber +"</SN>\r\n";
                // The name passes through ReplaceXML and the title through
                // Preferences.ReplaceXmlInvalids. The other values are numbers or fixed text.
                xmlbuf += "<Name>"+ReplaceXML(LoggerName)+"</Name>\r\n";
                xmlbuf += "<Type>"+LoggerType+"</Type>\r\n";
                xmlbuf += "<SampleRate>"+SampleRate+"</SampleRate>\r\n";
                // The times are TimeStart and TimeEnd, which ParseStatus keeps in UTC, written as
                // OLE Automation dates.
                xmlbuf +=  "<StartTime>"+this.TimeStart.ToOADate()+"</StartTime>\r\n";
                xmlbuf +=  "<EndTime>"+this.TimeEnd.ToOADate()+"</EndTime>\r\n";;
                xmlbuf +=  "<RangeSize>0</RangeSize>\r\n";
                xmlbuf +=  "<RangeResistor>"+GetRangeResistor()+"</RangeResistor>\r\n";
                xmlbuf +=  "<RangeGain>"+this.GetRangeGain()+"</RangeGain>\r\n";
                xmlbuf +=  "<RangeOffset>"+this.GetRangeOffset()+"</RangeOffset>\r\n";
                xmlbuf +=  "<EnabledChannels>1</EnabledChannels>\r\n";
                xmlbuf +=  "<Channel Number=\"0\">\r\n";
                xmlbuf +=  "<Enabled>true</Enabled>\r\n";
                // Doubles here are concatenated with current-culture formatting, so a culture that
                // uses a decimal comma writes 0,5, not 0.5.
                xmlbuf +=  "<Description>"+Preferences.ReplaceXmlInvalids(true,this.owlTitle)+"</Description>\r\n";
                xmlbuf +=  "<ChType>"+this.m_ChannelType.ToString()+"</ChType>\r\n";
                xmlbuf +=  "<Equation>"+owlEquation.ToString()+"</Equation>\r\n";
                // The alarm elements are always written as disabled with a value of 0, whatever
                // the channel's alarm limits are.
                xmlbuf +=  "<AlarmLowEnabled>false</AlarmLowEnabled>\r\n";
                xmlbuf +=  "<AlarmLow>0</AlarmLow>\r\n";
                xmlbuf +=  "<AlarmHighEnabled>false</AlarmHighEnabled>\r\n";
                xmlbuf +=  "<AlarmHigh>0</AlarmHigh>\r\n";
                // The calibration values are the decoded doubles from ParseStatus, such as
                // 0.9765625 for a byte of 153.
                xmlbuf +=  "<Low>"+this.Channels[0].CalibrationLow+"</Low>\r\n";
                xmlbuf +=  "<Mid>"+this.Channels[0].CalibrationMid+"</Mid>\r\n";
                xmlbuf +=  "<High>"+this.Channels[0].CalibrationHigh+"</High>\r\n";
                xmlbuf +=  "<Ext>0</Ext>\r\n";
                xmlbuf +=  "<FactoryZero>0</FactoryZero>\r\n";
                xmlbuf +=  "<FactorySpan>1</FactorySpan>\r\n";
                xmlbuf +=  "<Ext>0</Ext>\r\n";
                xmlbuf +=  "<Compensation>0</Compensation>\r\n";
                xmlbuf +=  "</Channel>\r\n";
                xmlbuf += "</Logger>";
                // An invalid document throws from LoadXml, and the catch reports it without
                // setting strXMLBuffer.
                objXMLDoc.LoadXml(xmlbuf);
                strXMLBuffer= objXMLDoc.OuterXml;
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(m_strLoggername + " MakeXML" , ex.Message, OutputKey.Output_Prompt_NoAlert);
            }
        }
        /// <summary>
        /// Decodes the status frame returned by the 'S' command into fields. Offsets are fixed byte
        /// positions in the reply: the serial number is at 0-1, timing at 9-12, alarms at 13-14,
        /// the title at 26, the file name at 61, counters at 69-72, the FIFO at 73-81 and the
        /// lifetime counters at 84-103. The buffer must hold at least 104 chars. The status command
        /// sizes it at 105.
        /// </summary>
        internal BaseContactResultKey ParseStatus(ref char[] buff)
        {
            try
            {
                // Cleared before the serial check, so a reply from another logger still marks the
                // data as not dirty.
                this.IsDirty=false;
                ListDictionary EqList=new ListDictionary();
                long res;
                string buf="";
                // The serial number is compared as decimal text. For example, bytes 0x01 and 0x2C
                // give "300".
                res=GetWords(buff, 0);
                buf=string.Format("{0}",res);
                // The first successful parse records the serial number. Every later parse must
                // match it, or the method returns LoggerSNChanged before it touches any other
                // field.
                if(m_SerialNumber.Length>0)
                {
                    if(m_SerialNumber!=buf)
                    {
                        return BaseContactResultKey.LoggerSNChanged;
                    }
                }
                else m_SerialNumber=buf;
                owlSerialN=GetWords(buff, 0);
                // Stored as a signed offset around 128, so bytes 0-255 give -128 to 127.
                owlSpongeOffset=buff[2]-128;
                // (buff[3]-128)/1000 is integer division, so any byte from 0 to 255 gives 0 and
                // the gain is always 1.
                owlSpongeGain=1+(buff[3]-128)/1000;
                // The hardware code later decides the logger type, the channel count, and whether
                // bytes 100-103 hold a counter or realtime values.
                owlHardware=buff[4];
                // owlMaxMemory is a single byte, unlike owlMemorySize, which is read from two
                // bytes at 17.
                owlMaxMemory=buff[5];
                // This is a 24-bit big-endian count across three bytes. For example, bytes
                // 0x01,0x02,0x03 give 65536+512+3 = 66051.
                owlDormant=((256*256)*buff[6])+(buff[7]*256)+buff[8];
                // From byte 9 on, the reply offsets lie 9 above the setup frame's positions:
                // interval 0 to 9, delay 2 to 11, title 17 to 26 and file name 52 to 61.
                owlInterval=(int)GetWords(buff, 9);
                owlDelay=(int)GetWords(buff, 11);
                Channels[0].ChannelAlarm.IsEngRawInversed = false;
                Channels[0].ChannelAlarm.HighAlarmRaw=(ushort)buff[13];
                Channels[0].ChannelAlarm.LowAlarmRaw=(ushort)buff[14];
                owlStopWhenFull=buff[15];
                owlFastRead=buff[16];
                
                owlMemorySize=(int)GetWords(buff, 17);
                // This is the inverse of the encoding in SetupLogger: byte = value*25.6+128. A
                // byte of 128 gives 0, and 153 gives 25/25.6 = 0.977.
                Channels[0].CalibrationLow=(double)(buff[19] - 128) / 25.6;
                Channels[0].CalibrationMid=(double)(buff[20] - 128) / 25.6;
                Channels[0].CalibrationHigh=(double)(buff[21] - 128) / 25.6;
                // These bytes match setup frame slots 13 to 16, so a setup sent and read back
                // should return the same values, apart from bit 7 of the flash byte, which is
                // cleared below.
                owlEquation=buff[22];
                owlFlash=buff[23];
                owlMask=buff[24];
                owlConfig=buff[25];
                // GetString takes end+1 chars, so this reads 35 title chars at 26..60 and 8
                // file-name chars at 61..68. These match the limits that SetupLogger relies on.
                owlTitle=GetString(buff,26,34);
                owlFileName=GetString(buff,61,7);
                // owlCounter is the part of the current interval already counted. The start-time
                // and end-time formulas below subtract it from owlInterval.
                owlCounter=(int)GetWords(buff, 69);
                // The readings count is read from bytes 71-72 before the reset check below runs on
                // it.
                owlReadings=(int)GetWords(buff, 71);
                // The count and pointer sit right after the 7 ring slots at 73..79.
                owlFIFO_Count=(int)buff[80];
                owlFIFO_Ptr=(int)buff[81];
                owlFIFOBuffer=string.Empty;
                // owlMode is stored only for other code to read. Nothing in this method branches
                // on it.
                owlMode=buff[82];
                owlRealtimeValue=(int)buff[83];
                // These are 32-bit big-endian counters. The first byte is multiplied as int, so a
                // value of 128 or more overflows int before it is stored in the double.
                owlBlocks=((256 * 256 * 256) * buff[84]) + ((256 * 256) * buff[85]) + (buff[86] * 256) + buff[87];
                owlFlashes=((256 * 256 * 256) * buff[88]) + ((256 * 256) * buff[89]) + (buff[90] * 256) + buff[91];
                owlAge=((256 * 256 * 256) * buff[92]) + ((256 * 256) * buff[93]) + (buff[94] * 256) + buff[95];
                owlShows=((256 * 256 * 256) * buff[96]) + ((256 * 256) * buff[97]) + (buff[98] * 256) + buff[99];


                // Hardware type 7 uses bytes 101 and 103 as extra realtime values, so there is no
                // setups counter for it.
                if (this.owlHardware == 7)
                {
                    // On hardware type 7, bytes 100 and 102 are not read at all.
                    this.owlSetups = 0;
                    this.owlRealtimeValue2 = buff[101];
                    this.owlRealtimeValue3 = buff[103];
                 }
                 else
                 {
                    this.owlSetups = (buff[100] * 256 * 256 * 256) + (buff[101] * 256 * 256) + (buff[102] * 256) + buff[103];
                 }
                // The device reports a reset count as a value above 32767, and it is treated as no
                // readings.
                if(owlReadings>32767) // any value greater than 32767 is a reset value
                    owlReadings=0;
                // The FIFO is a ring of 7 slots starting at byte 73 and is read backwards from the
                // pointer. For example, with ptr=2 and count=4, the offsets are 2,1,0,6.
                for(int i=0;i<=owlFIFO_Count-1;i++)
                {
                    int offset=owlFIFO_Ptr - i;
                    if (offset < 0) 
                        offset = offset + 7;
                    this.owlFIFOBuffer = this.owlFIFOBuffer + buff[73 + offset];
                }
				// On hardware type 7 the fast-read byte holds the channel count. StartBackupData
				// refuses to run when this is 0.
				if (this.owlHardware == 7)
					this.owlNOfChannels = this.owlFastRead;
				else this.owlNOfChannels = 1;
				// The display name is rebuilt on every successful parse, so messages after this
				// point carry the serial number.
				this.m_strLoggername = string.Format("{0} {1}" , "OWL",owlSerialN);
                // A fast-read value of 255 means fast sampling, which also forces stop-when-full.
                if(owlFastRead==255)
                {
                    this.IsFastSampleMode=true;
                    this.IsStopWhenFullMode=true;
                }
                else if(owlStopWhenFull==1)
                {
                    this.IsFastSampleMode=false;
                    this.IsStopWhenFullMode=true;
                }
                else
                {
                    this.IsFastSampleMode=false;
                    this.IsStopWhenFullMode=false;
                }
                double deltatime;
                // All times are worked out in UTC and converted to local time only at the end.
                DateTime nowtime = DateTime.UtcNow;
                double durationTotal;
                double timeDuration;
                double durationdiff;
                double durationMax,durationMin;
				// In fast mode the interval counts tenths of a second. Otherwise it counts
				// 4-second ticks. For example, an interval of 15 gives 1.5 s in fast mode or 60 s
				// in normal mode.
				if (IsFastSampleMode)
				{
					deltatime = 1;
					// For example, an interval of 15 gives 1.5 s in fast mode, and 60 s when the
					// factor of 4 is used.
					this.SampleRate = owlInterval * 0.1;

				}
				else
				{
					deltatime = 40;
					this.SampleRate = owlInterval * 4;
				}

				// This takes the span between the first and last reading in interval/10 units. The
				// result is scaled by deltatime below, because 40 = 4*10 turns it into seconds in
				// normal mode. Zero readings would give a negative value, so it is clamped to 0.
				durationTotal = (owlReadings - 1) * (owlInterval / 10d) ;//in seconds
				if(durationTotal<0)
					durationTotal=(double)0;
                // Delay and dormant are counted in 8-second ticks. A pending delay means logging
                // starts in the future.
                if (this.owlDelay > 0)
                {
                    // For example, a delay of 10 puts the start 80 seconds after now.
                    m_TimeDelayStart = nowtime.AddSeconds(owlDelay  * 8);
                }
                else
                {
                    // With no delay, the start is worked back from now. It subtracts the dormant
                    // time since logging stopped, then the span of the readings, then the part of
                    // the current interval not yet elapsed.
                    m_TimeDelayStart = nowtime.AddSeconds(-owlDormant * 8);
                    m_TimeDelayStart = m_TimeDelayStart.AddSeconds(-durationTotal * deltatime);
                    // For example, an interval of 15 with a counter of 5 moves the start back
                    // another (15-5)*4 = 40 seconds.
                    m_TimeDelayStart = m_TimeDelayStart.AddSeconds(-(owlInterval - owlCounter) * 4);




                }


                // A dormant logger has stopped, and it stopped dormant*8 seconds ago.
                if (owlDormant > 0)
                {
                    // With no dormant time, the branch below estimates a future end instead.
                    m_dteEndTime = nowtime.AddSeconds(-owlDormant * 8);
                }
                else
                {
                    if (IsFastSampleMode)
                    {
                        // The second value is the time to fill the whole memory. For example, 1000
                        // slots at an interval of 15 in fast mode give 1000*15/10 = 1500 seconds.
                        durationMax = Math.Max(durationTotal * deltatime, (double)(owlMemorySize * owlInterval / 10d));
                        durationMin = Math.Min(durationTotal * deltatime,(double)(owlMemorySize * owlInterval / 10d));

                    }
                    else
                    {
                        // In normal mode the memory time is memory*interval*4. For example, 1000
                        // slots at an interval of 15 give 60000 seconds.
                        durationMax = Math.Max(durationTotal * deltatime, (owlMemorySize * owlInterval * 4));
                        durationMin=Math.Min(durationTotal*deltatime,(owlMemorySize*owlInterval*4));
                    }
					// The end is estimated as the absolute difference between elapsed time and
					// full-memory time, adjusted by the part of the current interval still to run.
					timeDuration=durationMax-durationMin;

					// For example, in normal mode with 101 readings, interval 15, counter 5 and
					// memory 1000, elapsed is 100*1.5*40 = 6000 s and full is 60000 s. That gives
					// 54000 s, and against the remaining 40 s it gives 53960 s.
					durationMax=Math.Max(timeDuration,(double)((owlInterval-owlCounter)*4));
					durationMin=Math.Min(timeDuration,(double)((owlInterval-owlCounter)*4));

					durationdiff=durationMax-durationMin;

                    // Continuing that example with no delay, the end is now plus 53960 seconds. A
                    // delay adds its 8-second ticks on top.
                    m_dteEndTime = nowtime.AddSeconds(owlDelay * 8 + durationdiff);





                }

                //UTC permanent
                TimeStart=m_TimeDelayStart;
                TimeEnd=m_dteEndTime;
                //end
                
                //convert to local for display to user
                m_TimeDelayStart=m_TimeDelayStart.ToLocalTime();
                m_dteEndTime=m_dteEndTime.ToLocalTime();
                // Both strings are formatted from the local times just converted, so they follow
                // the current culture's default date pattern.
                StartTimeString=m_TimeDelayStart.ToString();
                EndTimeString=m_dteEndTime.ToString();
                //end

                LoggerType = this.GetOWLType((ushort)owlHardware);
                // Clears bit 7 of the flash byte so that only the mode value 0-6 is left for
                // GetFlashType.
                if ((owlFlash & 128) > 0)
                    owlFlash &= 127;
                // This must run after LoggerType is set, because the database lookups filter on
                // the logger type.
                ParseLoggerType();

                // Refreshes the equation list for the channel type that ParseLoggerType just read
                // from the database.
                if (RetrieveAvailableEquationsFromDB(this.m_ChannelType,ref EqList))
                    ResetEquationList(EqList) ;
                // This is reached even when the database lookups found no rows, because those
                // methods report or ignore misses themselves.
                return BaseContactResultKey.Success;
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(m_strLoggername +" ParseStatus",ex.Message,OutputKey.Output_Prompt_NoAlert);
                return BaseContactResultKey.Failed;
            }
        }

        internal bool RetrieveAvailableEquationsFromDB(int channel,ref ListDictionary EquList)
        {
            try
            {
                // Returns whatever GetApplicableEquations reports. An exception from either lookup
                // is reported and gives false, which leaves the caller's list as it was.
                bool RetVal = false;
                // The equation details for the current owlEquation are loaded first, into
                // strctEquationInfo by ref, and the applicable-equations list follows.
                Preferences.PrefsSingleton.GetEquationInfo(this.m_LoggerType, channel, owlEquation, ref this.strctEquationInfo);
                RetVal=Preferences.PrefsSingleton.GetApplicableEquations(this.m_LoggerType, channel, ref EquList);
                return RetVal;
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(m_strLoggername + " RetrieveAvailableEquationFromDB",ex.Message,OutputKey.Output_Prompt_NoAlert);
                return false;
            }
        }

        /// <summary>
        /// Months count as 30 days and years as 360 days. For example, 90061 s becomes 1 Day, 1
        /// Hour, 1 Minute, 1 Second.
        /// </summary>
        internal string Second2DateTimeString(long second)
        {
            // The biggest constant, 31,104,000 seconds for a 360-day year, fits in an int. The
            // long input is divided by these with long arithmetic.
            int SecondsInHour = 3600, SecondsInDay = 3600 * 24 , SecondsInMonth = 3600 * 24 * 30,  SecondsInYear = 3600 * 24 * 30 * 12;
            string strFormat = "" ;
            int Years = 0;
            int Months = 0;
            int Days = 0;
            int Hours = 0;
            int Minutes = 0;
            int Seconds = 0;
            // Each branch takes the largest unit that fits and splits the remainder with
            // successive modulo steps. For example, 31,107,600 s gives 1 year and 1 hour.
            if(second >= SecondsInYear)
            {
                Years = (int)(second / SecondsInYear);
                Months = (int)((second % SecondsInYear) / SecondsInMonth);
                Days = (int)(((second % SecondsInYear) % SecondsInMonth) / SecondsInDay);
                Hours = (int)((((second % SecondsInYear) % SecondsInMonth) % SecondsInDay) / SecondsInHour);
                Minutes = (int)(((((second % SecondsInYear) % SecondsInMonth) % SecondsInDay) % SecondsInHour) / 60);
                Seconds = (int)(((((second % SecondsInYear) % SecondsInMonth) % SecondsInDay) % SecondsInHour)%60);
            }
            else if(second >= SecondsInMonth)
            {
                Months = (int)(second / SecondsInMonth);
                Days = (int)((second % SecondsInMonth) / SecondsInDay);
                Hours = (int)(((second % SecondsInMonth) % SecondsInDay) / SecondsInHour);
                Minutes = (int)((((second % SecondsInMonth) % SecondsInDay) % SecondsInHour) / 60);
                Seconds = (int)(((((second % SecondsInMonth) % SecondsInDay) % SecondsInHour)%60));
            }
            else if(second >= SecondsInDay)
            {
                Days = (int)(second / SecondsInDay);
                Hours = (int)((second % SecondsInDay) / SecondsInHour);
                Minutes = (int)(((second % SecondsInDay) % SecondsInHour) / 60);
                Seconds = (int)((((second % SecondsInDay) % SecondsInHour))%60);
            }
            else if(second >= SecondsInHour)
            {
                Hours = (int)(second / SecondsInHour);
                Minutes = (int)((second % SecondsInHour) / 60);
                Seconds = (int)(((second % SecondsInHour))%60);
            }
            else if(second >= 60)
            {
                Minutes = (int)(second / 60);
                Seconds = (int)(second %60);
            }
            else
            {
                Seconds = (int)second;
            }
            string l_Year;

            // The plural is used only above 1, so a count of 0 reads as singular.
            if (Years>1)
                l_Year = RM.GetString("Years",CI);
            else
                l_Year = RM.GetString("Year",CI);
            string l_Month;
            if (Months > 1)
                l_Month = RM.GetString("Months",CI);
            else
                l_Month = RM.GetString("Month",CI);
            string l_Day;
            if (Days > 1)
                l_Day = RM.GetString("Days",CI);
            else
                l_Day = RM.GetString("Day",CI);
            string l_Hour;
            if (Hours > 1)
                l_Hour = RM.GetString("Hours",CI);
            else
                l_Hour = RM.GetString("Hour",CI);
            string l_Minute;
            if (Minutes > 1)
                l_Minute = RM.GetString("Minutes",CI);
            else
                l_Minute = RM.GetString("Minute",CI);
            string l_Second;
            if (Seconds > 1)
                l_Second = RM.GetString("Seconds",CI);
            else
                l_Second = RM.GetString("Second",CI);
            // Once a top unit is non-zero, every smaller unit is printed, zeros included. For
            // example, 3600 s gives "1 Hour, 0 Minute, 0 Second".
            if(Years!=0)
            {
                strFormat = "{0} {1}, {2} {3}, {4} {5}, {6} {7}, {8} {9}, {10} {11}";
                strFormat = string.Format(strFormat, Years, l_Year, Months, l_Month, Days, l_Day, Hours, l_Hour, Minutes, l_Minute, Seconds, l_Second);
            }
            else if(Months!=0)
            {
                strFormat = "{0} {1}, {2} {3}, {4} {5}, {6} {7}, {8} {9}";
                strFormat = string.Format(strFormat, Months, l_Month, Days, l_Day, Hours, l_Hour, Minutes, l_Minute, Seconds, l_Second);
            }
            else if(Days!=0)
            {
                strFormat = "{0} {1}, {2} {3}, {4} {5}, {6} {7}";
                strFormat = string.Format(strFormat, Days, l_Day, Hours, l_Hour, Minutes, l_Minute, Seconds, l_Second);
            }
            else if(Hours!=0)
            {
                strFormat = "{0} {1}, {2} {3}, {4} {5}";
                strFormat = string.Format(strFormat, Hours, l_Hour, Minutes, l_Minute, Seconds, l_Second);
            }
            else if (Minutes != 0)
            {
                // Only the minutes case drops a zero seconds part. For example, 120 s gives "2
                // Minutes".
                if (Seconds != 0)
                {
                    strFormat = "{0} {1}, {2} {3}";
                    strFormat = string.Format(strFormat, Minutes, l_Minute, Seconds, l_Second);
                }
                else
                {
                    strFormat = string.Format("{0} {1}", Minutes, l_Minute);
                }
            }
            else strFormat = string.Format("{0} {1}", Seconds, l_Second);

            return strFormat;
        }

        internal void ShowCalibration()
        {
            // A new calibration form is created on each call and shown modally, so this blocks
            // until the form closes.
            objfrmCalibrate=new frmCalibrate(this);
            objfrmCalibrate.ShowDialog();
        }

        /// <summary>
        /// Clearing the reference makes the next ShowStatusGUI build a new status control.
        /// </summary>
        internal void StatusGUIClosed()
        {
            ((OwlLoggerDisplay)LoggerDisplay).LoggerStatusUC=null;
        }

        internal void SetupGUIClosed()
        {
            // Clearing the reference makes the next ShowSetupGUI build a new setup control.
            objOWLSetupGUI=null;
        }

        /// <summary>
        /// Builds the 4-char status request. It returns 105, the expected length of the status
        /// reply, and sets cmdLength to the length of the command.
        /// </summary>
        private int GetStatusCommand(ref char[] buffer, ref int cmdLength)
        {
            #region GetStatusCommand

            // Chars 0 to 2 form the request. AddCheckSum then writes the checksum of chars 1 and 2
            // at index 3, which is why cmdLength is 4.
            buffer[0] = 'S';
            buffer[1] = 'ÿ';
            buffer[2] = '¬';
            AddCheckSum(ref buffer, 3);
            cmdLength = 4;
            return 105;
            #endregion
        }

        /// <summary>
        /// These accessors only expose or replace the values that GetRangeValues loaded. Nothing
        /// here writes them to the device or the database.
        /// </summary>
        internal double GetRangeGain()
        {
            return owlGain;
        }
		
        internal void SetRangeGain(double dblNewGain)
        {

            owlGain = dblNewGain;
        }

        internal double GetRangeOffset()
        {	

            return owlOffset;
        }

        internal void SetRangeOffset(double dblNewOffset)
        {
            owlOffset = dblNewOffset;
        }

        internal double GetRangeResistor()
        {

            return owlResistor;
        }

        internal void SetRangeResistor(double dblNewResistor)
        {

            owlResistor = dblNewResistor;
        }

        /// <summary>
        /// Looks up the resistor, gain, offset and range index for this mask/config/logger type.
        /// Mask and config are passed as two-digit hex text such as 0x0A. When there is no row, the
        /// earlier values are kept.
        /// </summary>
        internal void GetRangeValues()
        {
            // connopen is set only after the connection has opened and the hex texts are built, so
            // the finally block does not close a connection that never opened.
            bool connopen=false;
            OleDbCommand cmd=new OleDbCommand() ;
            try
            {
                string strmask=string.Empty;
                string strconfig=string.Empty;

                // OpenConnection is expected to return an open connection, because ExecuteReader
                // is called on it without an Open call.
                cmd.Connection=Preferences.PrefsSingleton.OpenConnection();
                this.intMask = owlMask ;
                this.intConfig = owlConfig ;
                // ToString("X") gives upper-case hex. For example, a mask of 10 becomes "A", then
                // "0x0A", and 171 becomes "0xAB".
                strmask = this.intMask.ToString("X");
                strconfig = this.intConfig.ToString("X");
                // The hex length decides the padding, so a single hex digit such as A becomes
                // "0x0A".
                if (strmask.Length == 1)
                    strmask = "0x0" + this.intMask.ToString("X");
                else
                    strmask = "0x" + this.intMask.ToString("X");
                if (strconfig.Length == 1)
                    strconfig = "0x0" + this.intConfig.ToString("X");
                else
                    strconfig = "0x" + this.intConfig.ToString("X");

                connopen=true;
                // OleDb binds ? placeholders by position, not by name, so the three parameters
                // must be added in the same order as the placeholders.
                cmd.CommandText="SELECT RNG_RESISTOR,RNG_GAIN,RNG_OFFSET,RNG_INDEX FROM tbl_owlrng WHERE RNG_MASK = ? AND RNG_CONFIG = ? AND RNG_LOGGER = ?";
                cmd.Parameters.AddWithValue("@mask", strmask);
                cmd.Parameters.AddWithValue("@config", strconfig);
                cmd.Parameters.AddWithValue("@logger", this.m_LoggerType);
                // Only the first matching row is used. When there are no rows, the four fields
                // keep their earlier values.
                OleDbDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    owlResistor = reader.GetDouble(reader.GetOrdinal("RNG_RESISTOR"));
                    owlGain = reader.GetDouble(reader.GetOrdinal("RNG_GAIN"));
                    owlOffset = reader.GetDouble(reader.GetOrdinal("RNG_OFFSET"));
                    // RNG_INDEX is read as an Int32, and the column type must match or GetInt32
                    // throws, which the catch reports.
                    intRangeIndex = reader.GetInt32(reader.GetOrdinal("RNG_INDEX"));
                    reader.Close();
                }
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(m_strLoggername + " GetRangeValues", ex.Message, OutputKey.Output_Prompt_NoAlert);
            }
            finally
            {
                if(connopen)
                   cmd.Connection.Close();
                cmd.Dispose();
            }
        }

        internal object GetInterfaceType()
        {
            return m_InterfaceType;
        }

        internal void SetInterfaceType(object newVal)
        {
            // Either branch unboxes newVal as enumInterfaceType, so a value of any other type
            // throws InvalidCastException.
            if(newVal is enumInterfaceType)
                m_InterfaceType = (enumInterfaceType)newVal ;
            else
                m_InterfaceType = (enumInterfaceType)newVal;

        }
        /// <summary>
        /// Splits the interval into string fields. In fast mode the raw value is tenths of a
        /// second, capped at 10 s. In normal mode it is the count times 4 seconds, so 900 becomes 1
        /// h 0 m 0 s. Values of 86400 or more, and 0, leave the fields unchanged.
        /// </summary>
        internal void GetIntervalTime()
        {
            // The three cases cover 1..59, 60..3599 and 3600..86399 of the computed value. Outside
            // them, including 0, no field changes.
            double Interval;
            int intHour,intMin,intSec,intMilliSec;
            intHour = 0;
            intMin = 0 ;
            intSec = 0;
            // The fast-mode value is in tenths of a second. The normal-mode value is turned into
            // seconds by the factor of 4.
            if (IsFastSampleMode)
                Interval = owlInterval;
            else
                Interval = owlInterval * 4;
            if (Interval >= 1 && Interval <= 59)
            {
                if (IsFastSampleMode)
                {
                    // For example, a fast interval of 15 gives 1 second and (15%10)*100 = 500
                    // milliseconds.
                    intSec = (int)(Interval / (double)10);
                    intMilliSec = (int)(Interval % (double)10) * 100;
                    if (intSec > 10) intSec = 10;
                    this.m_strMilliSeconds = intMilliSec.ToString();
                    this.m_strSeconds = intSec.ToString();
                    this.m_strMinutes = "0";
                    this.m_strHours = "0";
                }
                else
                {
                    this.m_strSeconds = Interval.ToString();
                    this.m_strMinutes = "0";
                    this.m_strHours = "0";
                }
            }
            else if (Interval >= 60 && Interval < 3600)
            {
                // In fast mode the minutes and hours fields are not touched in this or the next
                // range, so they keep whatever they held before.
                if (IsFastSampleMode)
                {
                    intSec = (int)(Interval / (double)10);
                    intMilliSec = (int)(Interval % (double)10) * 100;
                    if (intSec > 10) intSec = 10;
                    this.m_strSeconds = intSec.ToString();
                    this.m_strMilliSeconds = intMilliSec.ToString();
                }
                else
                {
                    // For example, an interval of 75 becomes 300 seconds, which is 5 minutes and 0
                    // seconds.
                    intMin = (int)(Interval / (double)60);
                    intSec = (int)(Interval - intMin * 60);
                    if (intSec == 0) this.m_strSeconds = "0"; 
                    else
                        this.m_strSeconds = intSec.ToString() ;
                    this.m_strMinutes = intMin.ToString();
                    this.m_strHours = "0";
                }
                
            }
            else if (Interval >= 3600 && Interval < 86400)
            {
                if (IsFastSampleMode)
                {
                    intSec = (int)(Interval / (double)10);
                    intMilliSec = (int)(Interval % (double)10) * 100;
                    if (intSec > 10) intSec = 10;
                    this.m_strSeconds = intSec.ToString();
                    this.m_strMilliSeconds = intMilliSec.ToString();
                }
                else
                {
                    // For example, an interval of 950 becomes 3800 seconds, which is 1 hour, 3
                    // minutes and 20 seconds.
                    intHour = (int)(Interval / (double)3600);
                    intMin = (int)((Interval - intHour * 3600)/60);
                    intSec = (int)(Interval - intHour * 3600 - intMin * 60);
                    if (intMin == 0) this.m_strMinutes = "0";
                    else
                        this.m_strMinutes = intMin.ToString();
                    if (intSec == 0) this.m_strSeconds = "0";
                    else
                        this.m_strSeconds = intSec.ToString();
                    if (intHour == 0) this.m_strHours = "0";
                    else
                        this.m_strHours = intHour.ToString();
                }
            }
        }

        internal HelpProvider GetHelpProvider()
        {
            try
            {
                // The keyword is attached to the setup GUI only when it exists. The same provider
                // is returned either way.
                if(this.objOWLSetupGUI!=null)
                    m_HelpProvider.SetHelpKeyword(objOWLSetupGUI, "owlsoftwaredriver.htm");

                return m_HelpProvider;
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.m_strLoggername +" GetHelpProvider", ex.Message, OutputKey.Output_Prompt_NoAlert);
                return m_HelpProvider;
            }
        }

        internal string GetFlashType(int intFlashType)
        {
            string retVal=string.Empty;

            // Values outside 0 to 6 return the empty string. ParseStatus clears bit 7 first, so
            // that values from 128 up fall into this range.
            switch(intFlashType)
            {
                case 0:
                    retVal=RM.GetString("OFF",CI);
                    break;
                case 1:
                    retVal=RM.GetString("UntilTripped",CI);
                    break;
                case 2:
                    retVal=RM.GetString("UntilFull",CI);
                    break;
                case 3:
                    retVal=RM.GetString("WhileLogging",CI);
                    break;
                case 4:
                    retVal=RM.GetString("Always",CI);
                    break;
                case 5:
                    retVal=RM.GetString("Alarm",CI);
                    break;
                case 6:
                    retVal=RM.GetString("FailsafeAlarm",CI);
                    break;
            }
            return retVal;
        }

        internal void UpdateConnProperties()
        {
            // An empty m_ConnInfo leaves the connection with its existing settings.
            if(this.m_ConnInfo.Length!=0)
                this.BConnection.SetConnInfo(this.m_ConnInfo);
        }

        private void ConfigureHelp()
        {
            try
            {
                // The help file path is the preferences help folder joined with a localized file
                // name, and ShowHelp and GetHelpProvider both rely on it.
                this.m_HelpProvider.HelpNamespace = Preferences.PathToHelpFiles() + RM.GetString("HelpFile",CI);
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(m_strLoggername +" ConfigureHelp", ex.Message, OutputKey.Output_Prompt_NoAlert);
            }
        }
        internal void GetEquationDetailsFromDB()
        {
            // This runs the same refresh that ends ParseStatus, using m_ChannelType from the last
            // ParseLoggerType. When the lookup fails, the current lists are kept.
            ListDictionary EqList=new ListDictionary();

            if(this.RetrieveAvailableEquationsFromDB(this.m_ChannelType,ref EqList))
                this.ResetEquationList(EqList);
        }
        /// <summary>
        /// Returns -1 when no equation has this description.
        /// </summary>
        internal int GetEquationNumberFromDesc(string str)
        {
            DictionaryEntry[] entryArray = new DictionaryEntry[m_EquationListDict.Count];
            m_EquationListDict.CopyTo(entryArray, 0);
            // The first entry whose description matches exactly and case-sensitively wins. The key
            // is returned through a ushort cast.
            for (int i = 0; i < entryArray.Length; i++)
            {
                if (str == (string)entryArray[i].Value)
                {
                    return ((ushort)entryArray[i].Key);
                }
            }
            return -1;
        }

        

        #region Helpers


        /// <summary>
        /// Takes end+1 chars starting at start, so the bound is inclusive.
        /// </summary>
        private string GetString(char[] buff,int start, int end)
        {
            string retVal=string.Empty;
            // For example, start 61 and end 7 read chars 61 through 68, so any filler chars in the
            // reply become part of the string.
            for (int i = start; i <= start + end; i++)
            {
                retVal = retVal + buff[i];
            }
            return retVal;
        }

        /// <summary>
        /// Returns the high byte of a 16-bit value. Values of 65536 or more give a char above 255.
        /// </summary>
        private char First_Char(object i)
        {
            // For example, 300 gives 300/256 = 1. A negative value makes Convert.ToChar throw
            // OverflowException.
            int j = Convert.ToInt32(i);
            return Convert.ToChar(j / 256);
        }

        private char Second_Char(object i)
        {
            // For example, 300 gives 300%256 = 44, so First_Char and Second_Char together send 1
            // and 44, which GetWords reads back as 300.
            int j = Convert.ToInt32(i);
            return Convert.ToChar(j % 256);
        }

        /// <summary>
        /// Writes into mCmdBuf, not into buff. A null string throws.
        /// </summary>
        private void UpdateBuff(string str,int index,char[] buff)
        {

            // The chars are copied with no length byte or terminator. Slots past the end of the
            // text keep the 0 of the new frame.
            for (int i = 0; i < str.Length; i++)
            {
                char ch = str[i];
                mCmdBuf[index] = ch;
                index++;
            }
        }


        #region General Functions
        /// <summary>
        /// Escapes &amp; first, so the entities added after it are not escaped twice.
        /// </summary>
        private string ReplaceXML(string str)
        {
            if(str==null)
                return str;
            if (str.Length == 0) 
                return str;
            // The replacements are applied in array order. Because & comes first, an input "<"
            // ends up as "&lt;" and not "&amp;lt;".
            string[] rFind = {"&", "<", ">", "\"", "'"};
            string[] rReplace = {"&amp;", "&lt;", "&gt;", "&quot;", "&apos;"};

            int i;
            for (i=0;i<rFind.Length;i++)
            {
                str = str.Replace(rFind[i], rReplace[i]);
            }
            return str;
        }


        #endregion


        /// <summary>
        /// Reads a 16-bit big-endian value from positions i and i+1.
        /// </summary>
        private long GetWords(char[] InBuffer, int i)
        {
            long tmp=0;
            // For example, chars 0x01 and 0x2C give 256+44 = 300.
            tmp += ((InBuffer[i] * 256) + InBuffer[i + 1]);
            return tmp;
        }

        #endregion

        /// <summary>
        /// Maps the hardware code to a logger type number. Unknown codes default to 701.
        /// </summary>
        private int GetOWLType(ushort usOWLType)
        {
            int functionReturnValue = 701;
            // The input is owlHardware, the status byte at offset 4.
            switch (usOWLType)
            {
                case (ushort)OWLHardwareType.Micro:
                    functionReturnValue = 701;
                    break;
                case (ushort)OWLHardwareType.Micro2Ch:
                    functionReturnValue = 702;
                    break;
                case (ushort)OWLHardwareType.Temperature:
                    functionReturnValue = 704;
                    break;
                case (ushort)OWLHardwareType.MetalTip:
                    functionReturnValue = 705;
                    break;
                case (ushort)OWLHardwareType.Current:
                    functionReturnValue = 703;
                    break;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Loads the logger description and channel type for this logger type, with memory fixed at
        /// 32, and then the channel description. When there is no row, the earlier values are kept.
        /// </summary>
        private void ParseLoggerType()
        {
            try
            {
                string strMem = "";
                // The memory value is fixed at 32, so the lookup always matches the tbl_owl row
                // for 32, whatever the device's memory size is.
                int intMem = 32;
                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = Preferences.PrefsSingleton.OpenConnection();
                // The query is assembled from fixed text with ? placeholders, and each parameter
                // is added as its placeholder is appended, so the positional order holds.
                cmd.CommandText = "SELECT tbl_logger.LOGGER_DESC, tbl_owl.OWL_CHTYPE FROM tbl_logger INNER JOIN tbl_owl ON tbl_logger.LOGGER_ID = tbl_owl.OWL_LOGGER WHERE ";
                strMem = "tbl_owl.OWL_LOGGER = ? ";
                cmd.Parameters.AddWithValue("@logger", m_LoggerType);


                cmd.CommandText += strMem;

                cmd.CommandText += "AND tbl_owl.OWL_MEMORY = ?";
                cmd.Parameters.AddWithValue("@memory", intMem);
                OleDbDataReader objReader = cmd.ExecuteReader();
                if (objReader.HasRows)
                {
                    objReader.Read();
                    // The description goes into both LoggerDescription and m_DescFromDB. When
                    // there is no row, both keep their previous values, along with m_ChannelType.
                    LoggerDescription = m_DescFromDB = objReader.GetString(objReader.GetOrdinal("LOGGER_DESC"));
                    m_ChannelType = objReader.GetInt32(objReader.GetOrdinal("OWL_CHTYPE"));
                    objReader.Close();
                }

                // The command object is reused, so the old parameters are cleared before the
                // single channel-type parameter is bound.
                cmd.Parameters.Clear();
                // This looks up the channel description for m_ChannelType, which either came from
                // the first query or was left over from an earlier call.
                cmd.CommandText = "SELECT tbl_channel.CH_DESC FROM tbl_channel INNER JOIN tbl_owl ON tbl_channel.CH_ID = tbl_owl.OWL_CHTYPE WHERE tbl_owl.OWL_CHTYPE = ?";
                cmd.Parameters.AddWithValue("@chtype", m_ChannelType);
                objReader = cmd.ExecuteReader();
                if (objReader.HasRows)
                {
                    objReader.Read();
                    m_ChannelDesc = objReader.GetString(objReader.GetOrdinal("CH_DESC"));
                    objReader.Close();
                }
                cmd.Connection.Close();
                cmd.Dispose();
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(m_strLoggername +" ParseLggerType", ex.Message, OutputKey.Output_Prompt_NoAlert);
            }
        }

        /// <summary>
        /// Reads the status twice and compares the serial number in bytes 0-1 with the one parsed
        /// last time. The first read is a wake-up, and only the second reply is checksum-checked.
        /// </summary>
        private BaseContactResultKey CheckLoggerId()
        {
            // Builds the same status request and buffer sizes as GetStatusXML, but does not check
            // IsCancelRetries.
            char[] CmdBuf = new char[50];
            char[] RxBuff;
            int outlen = 0;
            int CmdBufLen, RxBufLen;
            bool funcRetVal=false;

            UpdateConnProperties();

            CmdBufLen = GetStatusCommand(ref CmdBuf, ref outlen);
            if (m_InterfaceType == enumInterfaceType.Interface_Lite_Link)
                CmdBufLen += outlen;

            RxBuff = new char[CmdBufLen + outlen];
            RxBufLen = CmdBufLen;
            int j = 0;
            for (; j < m_Retries; j++)
            {
                // Contact takes the length by ref, so the length from the failed pair is used as
                // the starting value of the next attempt.
                funcRetVal=BConnection.Contact(ref CmdBuf, outlen,ref RxBuff, ref RxBufLen);
                if(funcRetVal)
                {
                    // The first exchange may have shrunk RxBufLen, so it is reset before the
                    // second exchange.
                    RxBufLen = CmdBufLen;
                    funcRetVal=BConnection.Contact(ref CmdBuf, outlen,ref RxBuff, ref RxBufLen);
                    if(funcRetVal)
                    {
                        if (m_InterfaceType == enumInterfaceType.Interface_Lite_Link)
                            Array.Copy(RxBuff, outlen, RxBuff, 0, RxBufLen - outlen);
                        if(Check_Sum(RxBuff, RxBufLen - outlen) == 0)
                            break;
                    }
                }

                // The message appears after every attempt that does not break out, whether the
                // first exchange, the second exchange or the checksum failed.
                Preferences.PrefsSingleton.PromptMsg(this.strLoggername +" CheckLoggerID", 
                    string.Format("{0} {1}/{2}.",RM.GetString("ContactFailure",System.Globalization.CultureInfo.InvariantCulture),
                    (j + 1),m_Retries),string.Format("{0} {1}/{2}.",RM.GetString("ContactFailure",CI),(j + 1),m_Retries), 
                    OutputKey.Output_Prompt_NoAlert);
            }

            // Reaching here with j below m_Retries means the second reply passed its checksum, so
            // its first two bytes can be read as a serial number.
            if (j >= m_Retries)
            {
                return BaseContactResultKey.Failed;
            }
            // This compares with owlSerialN, so it is only meaningful after a successful
            // ParseStatus.
            long buff=GetWords(RxBuff, 0);
            if (buff !=  owlSerialN)
            {
                return BaseContactResultKey.LoggerSNChanged;
            }
            return BaseContactResultKey.Success;
        }

        internal void SetupGUIMouseClicked(LoggerMouseClickArgs args)
        {
            // The click is forwarded unchanged to the base class event, and
            // OnLoggerStatusMouseClick below does the same for the status GUI.
            this.OnLoggerSetupMouseClick(args);
        }

        internal void StatusGUIMouseClicked(LoggerMouseClickArgs args)
        {
            OnLoggerStatusMouseClick(args);
        }

        /// <summary>
        /// Pushes the new status XML into the frame logger as an update.
        /// </summary>
        internal void StatusUpdated(ACR.PRIVONO.TRFileFrames.LoggerStatusUpdatedArgs args)
        {
            string exceptionHandlingParameter = "";
            try
            {
                exceptionHandlingParameter = " : " + this.LoggerName;
                // The XML is passed as an UpdateStatus frame with all parse options. Any exception
                // is reported with the logger name.
                this.InitializeFrameLogger(BaseLoggerFileFrameKey.UpdateStatus,ParseOptionsKey.ALL,args.StatusXML,true);

            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,System.Reflection.MethodBase.GetCurrentMethod().Name + exceptionHandlingParameter,System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            }
        }

        /// <summary>
        /// The background thread body. It resets the position, downloads every block, and reports
        /// the outcome once.
        /// </summary>
        private void BackupTask()
        {
            // The position is reset here on the background thread, so each backup counts readings
            // from zero.
            this.m_BackupPosition = 0;
            if (m_CancelBackupData)
                return;
            bool blResult=this.BackupBlock();

            // The finish event always carries the name and the target reading count. Position is
            // added only on success.
            BackUpFinishedArgs largs=new BackUpFinishedArgs(m_strLoggername, m_BackupReadings);
            if(!blResult)
            {
                largs.Success=false;
                this.OnBackupFinished(largs);
                return;
            }
            largs.Success=true;
            // On success the position is at least m_BackupReadings, because the block loop ends
            // only once it reaches the target.
            largs.Position=m_BackupPosition;
            this.OnBackupFinished(largs);

        }

        #endregion

        #region "Private Routines"
        /// <summary>
        /// Requests blocks numbered from 1 until the decompressed position reaches the reading
        /// count. Each request is 'A', the block number and its complement, and each reply is up to
        /// 261 chars.
        /// </summary>
        private bool BackupBlock()
        {
            string exceptionHandlingParameter= this.m_strLoggername + " BackupBlock";

            try
            {
                // A new decompressor is made for each backup, so no state from an earlier download
                // carries over.
                this.objclsBackup = new clsBackup(this);
                char[] CmdBuf;
                char[] RxBuff;
                ushort[] wCompressedData;
                int CmdBufLen=0;
                int outlen=0;
                CmdBuf=new char[50];
                RxBuff=new char[261];
                // 32768 slots hold any target, because ParseStatus sets counts above 32767 to 0.
                // The final Array.Copy of m_BackupReadings values therefore stays in range.
                wCompressedData =new ushort[32768] ;
                block = 1;
                if (!this.m_CancelBackupData)
                {
                    // The session flag is set just before the block loop. It is cleared again only
                    // on the normal success path.
                    BConnection.IsBackupSession = true;
                    UpdateConnProperties();
                    
                    int JCounter = 0;
                    while ((m_BackupPosition < m_BackupReadings))
                    {
                        // The cancel flag is checked before each block, before each attempt and
                        // after each exchange, so a cancel ends the download within one exchange.
                        if (this.m_CancelBackupData)
                            return false ;
                        for (JCounter = 0; JCounter < m_Retries; JCounter++)
                        {
                            if (this.m_CancelBackupData)
                                return false;
                            outlen = 261;
                            // For example, block 1 is sent as 65, 1 and 254.
                            CmdBuf[0] = (char)65;
                            CmdBuf[1] = (char)block;
                            // The complement byte lets the device check the block number. Block
                            // numbers above 255 do not fit this byte encoding.
                            CmdBuf[2] = (char)(255 - block);
                            CmdBufLen = 3;

                            // The result of Contact is not used. The reply length left in outlen
                            // decides success or failure.
                            this.BConnection.Contact(ref CmdBuf, CmdBufLen, ref RxBuff, ref outlen);

                            if (this.m_CancelBackupData)
                                return false;
                            // A reply of 4 chars or fewer counts as a failed attempt and is
                            // reported with its attempt number.
                            if (outlen <= 4)
                            {
                                Preferences.PrefsSingleton.PromptMsg(exceptionHandlingParameter, 
                                    string.Format("{0} {1}/{2}.",RM.GetString("BackupBlockFailed",System.Globalization.CultureInfo.InvariantCulture),
                                    (int)(JCounter + 1),m_Retries),string.Format("{0} {1}/{2}.",RM.GetString("BackupBlockFailed",CI),
                                    (int)(JCounter + 1),m_Retries), OutputKey.Output_Prompt_NoAlert);
                            }
                            else
                            {
                                char[] RxBuffTemp ;
                                RxBuffTemp =new char[RxBuff.Length];
                                // The first 3 reply bytes are excluded from the checksum. Only the
                                // remainder is checked.
                                Array.Copy(RxBuff, 3, RxBuffTemp, 0, outlen - 3);

                                if (Check_Sum(RxBuffTemp, outlen - 3) == 0)
                                {
                                    break;
                                }
                            }
                        } 
                        // The loop ended without a break, so no reply passed its checksum within
                        // m_Retries attempts.
                        if (JCounter >= m_Retries)
                        {
                            return false;
                        }
                        // outlen still holds the last attempt, so a short final reply also fails
                        // the backup.
                        if (outlen <= 4)
                        {
                            return false;
                        }

                            // The decompressor advances the position and can change the block
                            // number. The block number is then incremented once more below.
                            m_BackupPosition = this.objclsBackup.BackupDecompress(RxBuff, outlen, ref block, ref wCompressedData, m_BackupPosition, ref data_str_CompressedData);

                            // A progress event is raised after every block, carrying the target
                            // count and the current position.
                            LoggerBackingUpArgs largs=new LoggerBackingUpArgs(this.m_strLoggername,this.m_BackupReadings);


                            // Data is only attached once the whole download is done. Earlier
                            // progress events carry an empty array.
                            if (m_BackupPosition >= m_BackupReadings)
                            {
                                // The array holds exactly m_BackupReadings decompressed values,
                                // copied from the start of wCompressedData.
                                ushort[] arrData=new ushort[m_BackupReadings];
                                Array.Copy(wCompressedData,0,arrData,0,m_BackupReadings);
                                largs.data =arrData;
                            }
                            else
                            {
                                ushort[] arrData=new ushort[0];
                                largs.data =arrData;
                            }
                            largs.Position =m_BackupPosition;
                            // The raw data is added to the graph before the progress event, so
                            // listeners see the graph already holding the final data.
                            GraphFrameLogger.AddRawData(largs.data);
                            this.OnLoggerBackingUp(largs);

                        // The increment follows the decompressor's change, so the next request
                        // uses the block number it left plus 1.
                        block++; 
                    }
                }
                if(this.m_CancelBackupData)
                    return false;
                // Ending the session here means a cancel or failure, which return earlier, leave
                // IsBackupSession set to true.
                BConnection.IsBackupSession = false;
                return true;
            }
            catch(Exception ex)
            {
                if(!m_CancelBackupData)
                Preferences.PrefsSingleton.PromptMsg(exceptionHandlingParameter, ex.Message, OutputKey.Output_Prompt_NoAlert);
                return false;
            }
        }
        #endregion
    }
}
