/*
 * Base class for data-logger drivers. It holds one logger's settings, capability flags, times and
 * channel list. It gives default, mostly do-nothing or failing, versions of the device operations,
 * which derived drivers override. Its shared logic covers loading status XML into a realtime or
 * graph file frame, initializing equations, converting values, computing alarm levels, filling
 * realtime display data, registering icons and images, and relaying UI events. The usual status
 * path runs from GetLoggerStatus to GetStatusXML, then InitializeFrameLogger, then ParseXML, then
 * InitializeEquations, and optionally ChangeSubunitSymbols, which copies unit symbols back into
 * Channels. Realtime status and two other flags are written under a ten-second timed lock on
 * TimedLockItem. SetIconIndices and SetImageIndices must run before their Get counterparts can
 * look anything up.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TRDrivers
{
    #region Class Structure
    public partial class BaseLogger
    {
        #region Event Handlers
        /// <summary>
        /// Twenty delegates back the twenty events below. Four take their own argument types:
        /// backup finished, backing up, and the two mouse clicks. The other sixteen take
        /// LoggerEventArgs and are raised through OnLoggerEvent by BaseLoggerEventKey.
        /// </summary>
        public delegate void BackupEventHandler(object sender, LoggerEventArgs e);
        public delegate void BackupFinishedHandler(object sender, BackUpFinishedArgs e);
        public delegate void ClearEventHandler(object sender, LoggerEventArgs e);
        public delegate void ClickEventHandler(object sender, LoggerEventArgs e);
        public delegate void CloseEventHandler(object sender, LoggerEventArgs e);
        public delegate void ContactEventHandler(object sender, LoggerEventArgs e);
        public delegate void EditEventHandler(object sender, LoggerEventArgs e);
        public delegate void GetChannelStatusEventHandler(object sender, LoggerEventArgs e);
        public delegate void HelpEventHandler(object sender, LoggerEventArgs e);
        public delegate void IconifyEventHandler(object sender, LoggerEventArgs e);
        public delegate void LoggerBackingUpHandler(object sender, LoggerBackingUpArgs e);
        public delegate void LoggerSetupMouseClickHandler(object sender, LoggerMouseClickArgs e);
        public delegate void LoggerStatusMouseClickHandler(object sender, LoggerMouseClickArgs e);
        public delegate void MaximizeRealtimeEventHandler(object sender, LoggerEventArgs e);
        public delegate void SetupApplyEventHandler(object sender, LoggerEventArgs e);
        public delegate void SetupCancelEventHandler(object sender, LoggerEventArgs e);
        public delegate void SetupOKEventHandler(object sender, LoggerEventArgs e);
        public delegate void SetupVChannelWizardEventHandler(object sender, LoggerEventArgs e);
        public delegate void StartRealtimeEventHandler(object sender, LoggerEventArgs e);
        public delegate void StopRealtimeEventHandler(object sender, LoggerEventArgs e);



        /// <summary>
        /// BackupFinished, LoggerBackingUp and the two mouse-click events have no case in
        /// OnLoggerEvent's switch; they are raised only by calling their protected On methods
        /// directly.
        /// </summary>
        public event BackupFinishedHandler BackupFinished;
        public event LoggerBackingUpHandler LoggerBackingUp;
        public event LoggerSetupMouseClickHandler LoggerSetupMouseClick;
        public event LoggerStatusMouseClickHandler LoggerStatusMouseClick;
        public event ContactEventHandler ContactEvent;
        public event BackupEventHandler BackupEvent;
        public event EditEventHandler EditEvent;
        public event ClearEventHandler ClearEvent;
        public event CloseEventHandler CloseEvent;
        public event MaximizeRealtimeEventHandler MaximizeRealtimeEvent;
        public event StartRealtimeEventHandler StartRealtimeEvent;
        public event StopRealtimeEventHandler StopRealtimeEvent;
        public event SetupOKEventHandler SetupOKEvent;
        public event SetupApplyEventHandler SetupApplyEvent;
        public event SetupCancelEventHandler SetupCancelEvent;
        public event SetupVChannelWizardEventHandler SetupVChannelWizardEvent;
        public event HelpEventHandler HelpEvent;
        public event ClickEventHandler ClickEvent;
        public event IconifyEventHandler IconifyEvent;
        public event GetChannelStatusEventHandler GetChannelStatusEvent;
        #endregion
        #region Class Members

        #region Variables
        /// <summary>
        /// The setters of AccessibilityStatus, AIsRealtimeFailing and RealtimeCapabilityStatus
        /// write these fields under the timed lock; their getters read the fields without taking
        /// it.
        /// </summary>
        protected BaseLoggerAccessibilityKey m_AccessibilityStatus;
        protected bool m_AIsRealtimeFailing;
        /// <summary>
        /// Starts at zero and has a plain setter with no lock or range check.
        /// </summary>
        protected ushort m_BatterySwitchCounter = 0;
        /// <summary>
        /// Set by the one-argument constructor; OnLoggerEvent reads its ConnectionName for every
        /// event it raises.
        /// </summary>
        protected BaseConnection m_BConnection;
        protected uint m_Capacity;
        protected BaseChannelList m_Channels;
        protected string m_ConnInfo;
        protected string m_ContactText;
        protected string m_FamilyName;
        protected int m_FlashDelay;
        protected string m_GraphFilename;
        /// <summary>
        /// Not created by the constructor, so it is null until a caller assigns a frame; every
        /// graph-frame branch depends on that assignment.
        /// </summary>
        protected CFileFrame m_GraphFrame;
        /// <summary>
        /// Index of this logger inside GraphFrame's Logger collection, used by GraphFrameLogger and
        /// by the graph InitializeEquations call.
        /// </summary>
        protected int m_GraphFrameLoggerIndex;
        protected string m_GraphSubtitle;
        protected string m_GraphTitle;
        /// <summary>
        /// Jagged tables of positions in the shared image lists, one row per name of
        /// BaseLoggerIconIndexKey or BaseLoggerImageIndexKey. The rows stay null until
        /// SetIconIndices or SetImageIndices builds them.
        /// </summary>
        protected int[][] m_IconIndices;
        protected int[][] m_ImageIndices;
        protected bool m_IsAlarmDialoutEnabled;
        protected bool m_IsAlarmDialoutSupported;
        protected bool m_IsBatterySwitchEnabled;
        protected bool m_IsBatterySwitchSupported;
        protected bool m_IsBaudRateEditable;
        protected bool m_IsCancelRetries;
        protected bool m_IsContiguousBackupOn;
        protected bool m_IsDataCompressed;
        protected bool m_IsDirty;
        protected bool m_IsFastSampleMode;
        protected bool m_IsFastSampleSupported;
        protected bool m_IsFlashMode;
        protected bool m_IsIDCapable;
        protected bool m_IsLoggerWrapped;
        protected bool m_IsNetworkAdvanced;
        protected bool m_IsNetworkCapable;
        protected bool m_IsNetworkMode;
        protected bool m_IsPartialBackupCapable;
        protected bool m_IsRealtimeCapable;
        protected bool m_IsSpotReading;
        protected bool m_IsStopWhenFullMode;
        protected bool m_IsUseTimeStart;
        protected string m_LocalName;
        protected BaseLoggerAlarm m_LoggerAlarm;
        protected string m_LoggerDescription;
        protected BaseLoggerDisplay m_LoggerDisplay;
        protected string m_LoggerName;
        protected int m_LoggerType;
        protected ushort m_MaximumNumberOfChannels;
        protected string m_NetworkSerialNumber;
        protected uint m_NumberOfBackupReadings;
        protected uint m_NumberOfReadings;
        protected PlugIn m_PlugInInfo;
        protected BaseLoggerRealtimeKey m_RealtimeCapabilityStatus;
        protected CFileFrame m_RealtimeFrame;
        /// <summary>
        /// Index of this logger inside RealtimeFrame's Logger collection, read by
        /// RealtimeFrameLogger and the realtime InitializeEquations call.
        /// </summary>
        protected int m_RealtimeFrameLoggerIndex;
        protected ushort m_RealtimeMaxRate;
        protected double m_SampleRate;
        protected double m_SecondsUntilNextSample;
        /// <summary>
        /// Starts as an empty string, while the other string fields start null.
        /// </summary>
        protected string m_SerialNumber = "";
        protected Rectangle m_SetupGUICoordinate;
        protected Rectangle m_StatusGUICoordinate;
        protected DateTime m_TimeBackupEnd;
        protected DateTime m_TimeBackupStart;
        protected DateTime m_TimeDelayStart;
        /// <summary>
        /// The object the three timed setters pass to Monitor.TryEnter and Monitor.Exit.
        /// </summary>
        protected object m_TimedLockItem;
        protected DateTime m_TimeEnd;
        protected DateTime m_TimeStart;
        protected uint m_UserCapacity;
        protected double m_VersionDouble;
        protected string m_VersionString;
        /// <summary>
        /// Two-slot message arrays. Slot 0 holds the built-in default text and slot 1 the text
        /// LoadResources loads; the *Default properties read slot 0 and the plain ones read slot 1.
        /// </summary>
        protected string[] m_ZMsgEquationInitializationFailed;
        protected string[] m_ZMsgEquationInitializationPassed;
        #endregion

        #region Constructors
        /// <summary>
        /// Drivers are created with the connection they talk through (TRDriver.CreateBaseLogger).
        /// Icon and image rows are filled later by SetIconIndices and SetImageIndices; the realtime
        /// frame gets its logger when the first status is read.
        /// </summary>
        public BaseLogger()
        {
            m_Channels = new BaseChannelList();
            // Row counts come from the number of names in each enum, so a new key adds a row here
            // with no other change. Each row is null at this point.
            m_IconIndices = new int[Enum.GetNames(typeof(BaseLoggerIconIndexKey)).Length][];
            m_ImageIndices = new int[Enum.GetNames(typeof(BaseLoggerImageIndexKey)).Length][];
            // The alarm object is handed this logger at construction, so it exists before any
            // channel does.
            m_LoggerAlarm = new BaseLoggerAlarm(this);
            // Only the realtime frame is created here; GraphFrame must be assigned by a caller
            // before any graph-frame call.
            m_RealtimeFrame = new CFileFrame();
            m_TimedLockItem = new object();
            // Slot 1 starts empty and is filled by LoadResources. These arrays must exist before
            // that call, because the message properties index straight into them.
            m_ZMsgEquationInitializationFailed = new string[] { "Equations Failed Initialization", "" };
            m_ZMsgEquationInitializationPassed = new string[] { "Equations Initialized", "" };
            // LoadResources is virtual and runs from this constructor, so an override executes
            // before the deriving class's own constructor body.
            LoadResources();
        }
        /// <summary>
        /// Runs the parameterless constructor first, so channels, frame, lock object and messages
        /// exist before the connection is stored.
        /// </summary>
        public BaseLogger(BaseConnection argBConnection)
            : this()
        {
            m_BConnection = argBConnection;
        }
        #endregion

        #region Properties
        public virtual BaseLoggerAccessibilityKey AccessibilityStatus 
        {
            get { return m_AccessibilityStatus; }
            set
            {
                // Waits up to ten seconds for the lock. If it is not obtained, the new value is
                // dropped without any message. The finally releases the monitor only when it was
                // actually taken, so Exit is never called on an unheld lock.
                bool lockTaken = Monitor.TryEnter(TimedLockItem, TimeSpan.FromSeconds(10d));
                try
                {
                    if (lockTaken)
                    {
                        m_AccessibilityStatus = value; 
                    }                    
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(TimedLockItem);
                }
            } 
        }          
        public virtual bool AIsRealtimeFailing 
        {
            get { return m_AIsRealtimeFailing; }
            set 
            {
                // Same timed-lock pattern as AccessibilityStatus: a value set while the lock stays
                // busy for ten seconds is discarded.
                bool lockTaken = Monitor.TryEnter(TimedLockItem, TimeSpan.FromSeconds(10d));
                try
                {
                    if(lockTaken)
                        m_AIsRealtimeFailing = value;
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(TimedLockItem);
                }
            }
        }         
        public virtual ushort BatterySwitchCounter { get { return m_BatterySwitchCounter; } set { m_BatterySwitchCounter = value; } }
        public virtual BaseConnection BConnection { get { return m_BConnection; } set { m_BConnection = value; } }
        public virtual uint Capacity { get { return m_Capacity; } set { m_Capacity = value; } }
        public virtual BaseChannelList Channels { get { return this.m_Channels; } set { this.m_Channels = value; } }
        public virtual string ConnInfo { get { return m_ConnInfo; } set { m_ConnInfo = value; } }
        public virtual string ContactText { get { return m_ContactText; } set { m_ContactText = value; } }
        /// <summary>
        /// Suffix added to method names in error prompts. A LoggerName of "L1" gives " (L1)", and a
        /// null name concatenates as empty, giving " ()". The catch only matters if an override of
        /// LoggerName throws.
        /// </summary>
        public virtual string ExcptInfo
        {
            get
            {
                try
                {
                    return " (" + LoggerName + ")";
                }
                catch (Exception)
                {
                    return " ()";
                }
            }
        }
        public virtual string FamilyName { get { return m_FamilyName; } set { m_FamilyName = value; } }
        public virtual int FlashDelay { get { return m_FlashDelay; } set { m_FlashDelay = value; } }
        public virtual string GraphFilename { get { return m_GraphFilename; } set { m_GraphFilename = value; } }
        public virtual CFileFrame GraphFrame { get { return m_GraphFrame; } set { m_GraphFrame = value; } }
        /// <summary>
        /// Reads and writes the slot at GraphFrameLoggerIndex in GraphFrame's Logger collection.
        /// GraphFrame must be non-null and the index valid, or the access throws.
        /// </summary>
        public virtual CLogger GraphFrameLogger
        {
            get { return GraphFrame.Logger[GraphFrameLoggerIndex]; }
            set { GraphFrame.Logger[GraphFrameLoggerIndex] = value; }
        }
        public virtual int GraphFrameLoggerIndex { get { return m_GraphFrameLoggerIndex; } set { m_GraphFrameLoggerIndex = value; } }
        public virtual string GraphSubtitle { get { return m_GraphSubtitle; } set { m_GraphSubtitle = value; } }
        public virtual string GraphTitle { get { return m_GraphTitle; } set { m_GraphTitle = value; } }
        public virtual int[][] IconIndices { get { return this.m_IconIndices; } set { m_IconIndices = value; } }
        public virtual int[][] ImageIndices { get { return this.m_ImageIndices; } set { m_ImageIndices = value; } }
        public virtual bool IsAlarmDialoutEnabled { get { return m_IsAlarmDialoutEnabled; } set { m_IsAlarmDialoutEnabled = value; } }
        public virtual bool IsAlarmDialoutSupported { get { return m_IsAlarmDialoutSupported; } set { m_IsAlarmDialoutSupported = value; } }
        public virtual bool IsBatterySwitchEnabled { get { return m_IsBatterySwitchEnabled; } set { m_IsBatterySwitchEnabled = value; } }
        public virtual bool IsBatterySwitchSupported { get { return m_IsBatterySwitchSupported; } set { m_IsBatterySwitchSupported = value; } }
        public virtual bool IsBaudRateEditable { get { return m_IsBaudRateEditable; } set { m_IsBaudRateEditable = value; } }
        public virtual bool IsCancelRetries { get { return m_IsCancelRetries; } set { m_IsCancelRetries = value; } }
        public virtual bool IsContiguousBackupOn { get { return m_IsContiguousBackupOn; } set { m_IsContiguousBackupOn = value; } }
        public virtual bool IsDataCompressed { get { return m_IsDataCompressed; } set { m_IsDataCompressed = value; } }
        public virtual bool IsDirty { get { return m_IsDirty; } set { m_IsDirty = value; } }
        public virtual bool IsFastSampleMode { get { return m_IsFastSampleMode; } set { m_IsFastSampleMode = value; } }
        public virtual bool IsFastSampleSupported { get { return m_IsFastSampleSupported; } set { m_IsFastSampleSupported = value; } }
        public virtual bool IsFlashMode { get { return m_IsFlashMode; } set { m_IsFlashMode = value; } }
        public virtual bool IsIDCapable { get { return m_IsIDCapable; } set { m_IsIDCapable = value; } }
        public virtual bool IsLoggerWrapped { get { return m_IsLoggerWrapped; } set { m_IsLoggerWrapped = value; } }
        public virtual bool IsNetworkAdvanced { get { return m_IsNetworkAdvanced; } set { m_IsNetworkAdvanced = value; } }
        public virtual bool IsNetworkCapable { get { return m_IsNetworkCapable; } set { m_IsNetworkCapable = value; } }
        public virtual bool IsNetworkMode { get { return m_IsNetworkMode; } set { m_IsNetworkMode = value; } }
        public virtual bool IsPartialBackupCapable { get { return m_IsPartialBackupCapable; } set { m_IsPartialBackupCapable = value; } }
        public virtual bool IsRealtimeCapable { get { return m_IsRealtimeCapable; } set { m_IsRealtimeCapable = value; } }
        public virtual bool IsSpotReading { get { return m_IsSpotReading; } set { m_IsSpotReading = value; } }
        public virtual bool IsStopWhenFullMode { get { return m_IsStopWhenFullMode; } set { m_IsStopWhenFullMode = value; } }
        public virtual bool IsUseTimeStart { get { return m_IsUseTimeStart; } set { m_IsUseTimeStart = value; } }
        public virtual string LocalName { get { return m_LocalName; } set { m_LocalName = value; } }
        public virtual BaseLoggerAlarm LoggerAlarm { get { return m_LoggerAlarm; } set { m_LoggerAlarm = value; } }
        public virtual string LoggerDescription { get { return m_LoggerDescription; } set { m_LoggerDescription = value; } }
        public virtual BaseLoggerDisplay LoggerDisplay { get { return m_LoggerDisplay; } set { m_LoggerDisplay = value; } }
        public virtual string LoggerName { get { return m_LoggerName; } set { m_LoggerName = value; } }
        public virtual int LoggerType { get { return m_LoggerType; } set { m_LoggerType = value; } }
        public virtual ushort MaximumNumberOfChannels { get { return m_MaximumNumberOfChannels; } set { m_MaximumNumberOfChannels = value; } }
        public virtual string NetworkSerialNumber { get { return m_NetworkSerialNumber; } set { m_NetworkSerialNumber = value; } }
        /// <summary>
        /// Counts channels whose IsActive is true, and gives 0 for a null list. Each channel is
        /// either active or inactive, so this plus NumberOfInactiveChannels equals
        /// NumberOfChannels.
        /// </summary>
        public virtual ushort NumberOfActiveChannels
        {
            get
            {
                ushort number = 0;
                if (Channels != null)
                {
                    for (ushort i = 0; i < Channels.Count; i++)
                    {
                        if (Channels[i].IsActive == true)
                            number++;
                    }
                }
                return number;
            }
        }
        public virtual uint NumberOfBackupReadings { get { return m_NumberOfBackupReadings; } set { m_NumberOfBackupReadings = value; } }
        public virtual ushort NumberOfChannels
        {
            get
            {
                ushort number = 0;
                if (Channels != null)
                {
                    // The ushort cast keeps only the low 16 bits of the count, so a list of 65536
                    // channels would read as 0.
                    number = (ushort)Channels.Count;
                }
                return number;
            }
        }
        /// <summary>
        /// Mirror of NumberOfActiveChannels, counting the channels whose IsActive is false.
        /// </summary>
        public virtual ushort NumberOfInactiveChannels
        {
            get
            {
                ushort number = 0;
                if (Channels != null)
                {
                    for (ushort i = 0; i < Channels.Count; i++)
                    {
                        if (Channels[i].IsActive == false)
                            number++;
                    }
                }
                return number;
            }
        }
        public virtual uint NumberOfReadings { 
            get { return m_NumberOfReadings; } 
            set { m_NumberOfReadings = value; } 
        }
        public virtual PlugIn PlugInInfo { 
            get { return m_PlugInInfo; } 
            set { m_PlugInInfo = value; } 
        }
        /// <summary>
        /// Besides its callers, the finally blocks of the equation and frame methods read this to
        /// switch Paused back to On. Writes go through the same ten-second timed lock as
        /// AccessibilityStatus.
        /// </summary>
        public virtual BaseLoggerRealtimeKey RealtimeCapabilityStatus 
        { 
            get { return m_RealtimeCapabilityStatus; }
            set 
            {
                bool lockTaken = Monitor.TryEnter(TimedLockItem, TimeSpan.FromSeconds(10d));
                try
                {
                    if (lockTaken)
                        m_RealtimeCapabilityStatus = value;
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(TimedLockItem);
                }
            }
        }           
        public virtual CFileFrame RealtimeFrame { get { return m_RealtimeFrame; } set { m_RealtimeFrame = value; } }
        /// <summary>
        /// Reads and writes the slot at RealtimeFrameLoggerIndex in RealtimeFrame's Logger
        /// collection. InitializeFrameLogger sets the frame to one logger before using this
        /// property.
        /// </summary>
        public virtual CLogger RealtimeFrameLogger
        {
            get { return RealtimeFrame.Logger[RealtimeFrameLoggerIndex]; }
            set { RealtimeFrame.Logger[RealtimeFrameLoggerIndex] = value; }
        }
        public virtual int RealtimeFrameLoggerIndex { get { return m_RealtimeFrameLoggerIndex; } set { m_RealtimeFrameLoggerIndex = value; } }
        public virtual ushort RealtimeMaxRate { get { return m_RealtimeMaxRate; } set { m_RealtimeMaxRate = value; } }
        public virtual double SampleRate { get { return m_SampleRate; } set { m_SampleRate = value; } }
        public virtual double SecondsUntilNextSample { get { return m_SecondsUntilNextSample; } set { m_SecondsUntilNextSample = value; } }
        public virtual string SerialNumber { get { return m_SerialNumber; } set { m_SerialNumber = value; } }
        public virtual Rectangle SetupGUICoordinate { get { return m_SetupGUICoordinate; } set { m_SetupGUICoordinate = value; } }
        public virtual Rectangle StatusGUICoordinate { get { return m_StatusGUICoordinate; } set { m_StatusGUICoordinate = value; } }
        public virtual DateTime TimeBackupEnd { get { return m_TimeBackupEnd; } set { m_TimeBackupEnd = value; } }
        public virtual DateTime TimeBackupStart { get { return m_TimeBackupStart; } set { m_TimeBackupStart = value; } }
        public virtual DateTime TimeDelayStart { get { return m_TimeDelayStart; } set { m_TimeDelayStart = value; } }
        /// <summary>
        /// The timed setters lock whatever object this property returns at the moment they run, so
        /// replacing it changes the lock for later calls only.
        /// </summary>
        public virtual object TimedLockItem
        {
            get { return m_TimedLockItem; }
            set { m_TimedLockItem = value; }
        }
        public virtual DateTime TimeEnd { get { return m_TimeEnd; } set { m_TimeEnd = value; } }
        public virtual DateTime TimeStart { get { return m_TimeStart; } set { m_TimeStart = value; } }
        public virtual uint UserCapacity { get { return m_UserCapacity; } set { m_UserCapacity = value; } }
        public virtual double VersionDouble { get { return m_VersionDouble; } set { m_VersionDouble = value; } }
        public virtual string VersionString { get { return m_VersionString; } set { m_VersionString = value; } }
        /// <summary>
        /// The plain message properties use slot 1 and the *Default ones slot 0.
        /// InitializeEquations passes one pair of each to PromptMsg, choosing passed or failed
        /// texts.
        /// </summary>
        public virtual string ZMsgEquationInitializationFailed { get { return m_ZMsgEquationInitializationFailed[1]; } set { m_ZMsgEquationInitializationFailed[1] = value; } }
        public virtual string ZMsgEquationInitializationFailedDefault { get { return m_ZMsgEquationInitializationFailed[0]; } set { m_ZMsgEquationInitializationFailed[0] = value; } }
        public virtual string ZMsgEquationInitializationPassed { get { return m_ZMsgEquationInitializationPassed[1]; } set { m_ZMsgEquationInitializationPassed[1] = value; } }
        public virtual string ZMsgEquationInitializationPassedDefault { get { return m_ZMsgEquationInitializationPassed[0]; } set { m_ZMsgEquationInitializationPassed[0] = value; } }

        #endregion
        #region Indexers
        /// <summary>
        /// Internal positional shortcut into Channels that casts the stored element to BaseChannel;
        /// bounds are checked by the list itself.
        /// </summary>
        internal BaseChannel this[int index]
        {
            get { return (BaseChannel)m_Channels[index]; }
            set { m_Channels[index] = value; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Creates a channel bound to this logger and returns what Channels.Add returns. If
        /// anything throws, the error is prompted and the current Count is returned instead.
        /// </summary>
        public virtual int AddNewChannel()
        {
            try
            {
                BaseChannel newChannel = new BaseChannel(this);
                return Channels.Add(newChannel);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
                return Channels.Count;
            }
        }
        /// <summary>
        /// Creates a channel bound to this logger and inserts it at the given position. An invalid
        /// index or any other failure is shown in the error prompt, and no exception reaches the
        /// caller.
        /// </summary>
        public virtual void InsertNewChannel(int index)
        {
            try
            {
                BaseChannel newChannel = new BaseChannel(this);
                Channels.Insert(index, newChannel);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
        }
        /// <summary>
        /// Reinitializes all realtime equations with unit symbols copied back to Channels, then
        /// lets the display apply its own preferences. A display that was never created is skipped.
        /// </summary>
        public virtual void ApplyGlobalPreferences()
        {
            bool isDrawingEnough = false;
            try
            {
                // This step also shows the passed or failed equation message under the logger's
                // name each time preferences are applied.
                InitializeEquations(BaseLoggerFileFrameKey.RealtimeFileFrame, true);
                if (LoggerDisplay != null)
                {
                    LoggerDisplay.ApplyGlobalPreferences();
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
            finally
            {
                if (isDrawingEnough && RealtimeCapabilityStatus == BaseLoggerRealtimeKey.Paused)
                    RealtimeCapabilityStatus = BaseLoggerRealtimeKey.On;
            }
        }
        /// <summary>
        /// Does nothing in the base class.
        /// </summary>
        public virtual void CancelBackupData()
        {

        }
        /// <summary>
        /// Does nothing in the base class.
        /// </summary>
        public virtual void CancelSetup()
        {

        }
        /// <summary>
        /// The base version always returns FailureResult and leaves argBuff as given.
        /// GetLoggerStatus therefore fails unless a derived driver overrides this to fill argBuff
        /// with status XML.
        /// </summary>
        public virtual BaseContactResultKey GetStatusXML(ref string argBuff)
        {
            return BaseContactResultKey.FailureResult;
        }
        /// <summary>
        /// Stores the new equation number on one channel of the chosen frame's logger, then
        /// reinitializes that channel only. The result is InitializeEquations' return value, or
        /// false if the assignment throws.
        /// </summary>
        public virtual bool ChangeEquation(BaseLoggerFileFrameKey argFileFrameType, LoggerEquationChangedArgs args, bool argIsChangeSubunitSymbols)
        {
            bool isOK = false;
            bool isDrawingEnough = false;
            try
            {
                // For a frame type with no case, nothing is set. InitializeEquations then matches
                // no frame either, returns false and shows the failure message.
                switch (argFileFrameType)
                {
                    case BaseLoggerFileFrameKey.RealtimeFileFrame:
                        // The channel index in args selects the frame logger's channel;
                        // NewEquation is cast to int for storage.
                        RealtimeFrameLogger.Channel[args.Channel].Equation = (int)args.NewEquation;
                        break;
                    case BaseLoggerFileFrameKey.GraphFileFrame:
                        GraphFrameLogger.Channel[args.Channel].Equation = (int)args.NewEquation;
                        break;
                }
                isOK = InitializeEquations(argFileFrameType, args.Channel, argIsChangeSubunitSymbols);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
            finally
            {
                if (isDrawingEnough && RealtimeCapabilityStatus == BaseLoggerRealtimeKey.Paused)
                    RealtimeCapabilityStatus = BaseLoggerRealtimeKey.On;
            }
            return isOK;
        }
        /// <summary>
        /// Copies each frame-logger channel's SubUnitSymbol into the UnitStr of the Channels entry
        /// at the same position.
        /// </summary>
        public virtual void ChangeSubunitSymbols(BaseLoggerFileFrameKey argFileFrameType)
        {
            bool isDrawingEnough = false;
            try
            {
                switch (argFileFrameType)
                {
                    case BaseLoggerFileFrameKey.RealtimeFileFrame:
                        // The loop is bounded by the frame logger's channel count, not by
                        // Channels.Count, so Channels is expected to hold at least as many
                        // entries. Any throw is reported after the earlier positions have already
                        // been updated.
                        for (int i = 0; i < RealtimeFrameLogger.Channel.Length; i++)
                        {
                            Channels[i].UnitStr = RealtimeFrameLogger.Channel[i].SubUnitSymbol;
                        }
                        break;
                    case BaseLoggerFileFrameKey.GraphFileFrame:
                        for (int i = 0; i < GraphFrameLogger.Channel.Length; i++)
                        {
                            Channels[i].UnitStr = GraphFrameLogger.Channel[i].SubUnitSymbol;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
            finally
            {
                if (isDrawingEnough && RealtimeCapabilityStatus == BaseLoggerRealtimeKey.Paused)
                    RealtimeCapabilityStatus = BaseLoggerRealtimeKey.On;
            }
        }
        /// <summary>
        /// Reinitializes one channel's equation in the chosen frame. Unless something throws, it
        /// ends with an information prompt titled with the logger's name: the passed texts on
        /// success, the failed texts otherwise.
        /// </summary>
        public virtual bool InitializeEquations(BaseLoggerFileFrameKey argFileFrameType, int argChannelIndex, bool argIsChangeSubunitSymbols)
        {
            bool isOK = false;
            bool isDrawingEnough = false;
            try
            {
                string caption = LoggerName;
                // The failed texts are chosen first, so an unknown frame type or a false result
                // from the frame falls through to the failure message.
                string text = ZMsgEquationInitializationFailed;
                string defaultText = ZMsgEquationInitializationFailedDefault;

                switch (argFileFrameType)
                {
                    case BaseLoggerFileFrameKey.RealtimeFileFrame:
                        isOK = RealtimeFrame.InitializeEquations(RealtimeFrameLoggerIndex, argChannelIndex);
                        break;
                    case BaseLoggerFileFrameKey.GraphFileFrame:
                        isOK = GraphFrame.InitializeEquations(GraphFrameLoggerIndex, argChannelIndex);
                        break;
                }
                if (isOK)
                {
                    // Unit symbols are copied only after a successful initialization, and only
                    // when the caller asks for it.
                    if (argIsChangeSubunitSymbols)
                        ChangeSubunitSymbols(argFileFrameType);
                    text = ZMsgEquationInitializationPassed;
                    defaultText = ZMsgEquationInitializationPassedDefault;
                }
                Preferences.PrefsSingleton.PromptMsg(caption, caption, defaultText, text, OutputKey.Information);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
            finally
            {
                if (isDrawingEnough && RealtimeCapabilityStatus == BaseLoggerRealtimeKey.Paused)
                    RealtimeCapabilityStatus = BaseLoggerRealtimeKey.On;
            }
            return isOK;
        }
        /// <summary>
        /// Same flow as the single-channel overload, but it calls the frame's InitializeEquations
        /// with only the logger index and no channel index.
        /// </summary>
        public virtual bool InitializeEquations(BaseLoggerFileFrameKey argFileFrameType, bool argIsChangeSubunitSymbols)
        {
            bool isOK = false;
            bool isDrawingEnough = false;
            try
            {
                string caption = LoggerName;
                string text = ZMsgEquationInitializationFailed;
                string defaultText = ZMsgEquationInitializationFailedDefault;

                switch (argFileFrameType)
                {
                    case BaseLoggerFileFrameKey.RealtimeFileFrame:
                        isOK = RealtimeFrame.InitializeEquations(RealtimeFrameLoggerIndex);
                        break;
                    case BaseLoggerFileFrameKey.GraphFileFrame:
                        isOK = GraphFrame.InitializeEquations(GraphFrameLoggerIndex);
                        break;
                }
                if (isOK)
                {
                    if (argIsChangeSubunitSymbols)
                        ChangeSubunitSymbols(argFileFrameType);
                    text = ZMsgEquationInitializationPassed;
                    defaultText = ZMsgEquationInitializationPassedDefault;
                }
                Preferences.PrefsSingleton.PromptMsg(caption, caption, defaultText, text, OutputKey.Information);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
            finally
            {
                if (isDrawingEnough && RealtimeCapabilityStatus == BaseLoggerRealtimeKey.Paused)
                    RealtimeCapabilityStatus = BaseLoggerRealtimeKey.On;
            }
            return isOK;
        }
        /// <summary>
        /// Loads status XML into the realtime or graph frame and maps the outcome. Null or empty
        /// XML gives NoLengthResult, a failed parse UnparsedResult, failed equations
        /// UninitializedResult, and success SuccessResult. An exception or an unknown frame type
        /// leaves FailureResult.
        /// </summary>
        public virtual BaseContactResultKey InitializeFrameLogger(BaseLoggerFileFrameKey argFileFrameType, ParseOptionsKey argParseOption, string argStatusXML, bool argIsChangeSubunitSymbols)
        {
            BaseContactResultKey bckret = BaseContactResultKey.FailureResult;
            bool isDrawingEnough = false;
            try
            {
                if (argStatusXML != null && argStatusXML.Length > 0)
                {
                    switch (argFileFrameType)
                    {
                        case BaseLoggerFileFrameKey.RealtimeFileFrame:
                            // If realtime is running, it is switched to Paused while the frame is
                            // rebuilt. isDrawingEnough records that this call did the pausing.
                            if (RealtimeCapabilityStatus == BaseLoggerRealtimeKey.On)
                            {
                                isDrawingEnough = true;
                                RealtimeCapabilityStatus = BaseLoggerRealtimeKey.Paused;
                            }
                            // The frame is set to one logger before the XML is attached and
                            // parsed, so the frame-logger property used next refers to that
                            // logger.
                            RealtimeFrame.SetNumberOfLoggers(1);
                            RealtimeFrameLogger.XMLStatus = argStatusXML;
                            if (RealtimeFrameLogger.ParseXML(argParseOption))
                            {
                                // Equations are initialized only after a successful parse, so
                                // UninitializedResult always means the XML parsed but the
                                // equations did not.
                                if (InitializeEquations(argFileFrameType, argIsChangeSubunitSymbols))
                                    bckret = BaseContactResultKey.SuccessResult;
                                else
                                    bckret = BaseContactResultKey.UninitializedResult;
                            }
                            else
                                bckret = BaseContactResultKey.UnparsedResult;
                            break;
                        case BaseLoggerFileFrameKey.GraphFileFrame:
                            // The graph branch sets up its frame the same way but leaves the
                            // realtime status alone.
                            GraphFrame.SetNumberOfLoggers(1);
                            GraphFrameLogger.XMLStatus = argStatusXML;
                            if (GraphFrameLogger.ParseXML(argParseOption))
                            {
                                if (InitializeEquations(argFileFrameType, argIsChangeSubunitSymbols))
                                    bckret = BaseContactResultKey.SuccessResult;
                                else
                                    bckret = BaseContactResultKey.UninitializedResult;
                            }
                            else
                                bckret = BaseContactResultKey.UnparsedResult;
                            break;
                    }
                }
                else
                    bckret = BaseContactResultKey.NoLengthResult;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
            finally
            {
                // Restores On only when this call paused realtime and the status is still Paused,
                // so a change made meanwhile is kept. The finally also runs when parsing or
                // equation setup throws.
                if (isDrawingEnough && RealtimeCapabilityStatus == BaseLoggerRealtimeKey.Paused)
                    RealtimeCapabilityStatus = BaseLoggerRealtimeKey.On;
            }
            return bckret;
        }
        /// <summary>
        /// Empty in the base class. ConvertEng2Raw and ConvertRaw2Eng call it with the same args
        /// after the frame logger reports a successful conversion.
        /// </summary>
        public virtual void ConvertEngRaw2Property(LoggerEngRawArgs args)
        {
        }
        /// <summary>
        /// Hands the engineering-to-raw conversion to the realtime frame logger and calls
        /// ConvertEngRaw2Property only when it returns true.
        /// </summary>
        public virtual void ConvertEng2Raw(LoggerEngRawArgs args)
        {
            try
            {
                if (RealtimeFrameLogger.ConvertEng2Raw(args))
                {
                    ConvertEngRaw2Property(args);
                }
            }
            catch (NullReferenceException)
            { }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
        }
        /// <summary>
        /// Reverse direction of ConvertEng2Raw, with the same follow-up call and the same exception
        /// handling.
        /// </summary>
        public virtual void ConvertRaw2Eng(LoggerEngRawArgs args)
        {
            try
            {
                if (RealtimeFrameLogger.ConvertRaw2Eng(args))
                {
                    ConvertEngRaw2Property(args);
                }
            }
            catch (NullReferenceException)
            { }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
        }
        /// <summary>
        /// Shortcut for the overload with isGetFirstLoggerOnly set to false.
        /// </summary>
        public virtual ArrayList GetAllAvailable()
        {
            return GetAllAvailable(false);
        }
        public virtual ArrayList GetAllAvailable(bool isGetFirstLoggerOnly)
        {
             // The base version returns null rather than an empty list, so callers of either
             // overload must check for null.
             return null;
        }
        public virtual string GetAvailable(ArrayList argList)
        {
            // The base version ignores the list and returns string.Empty.
            return string.Empty;
        }
        /// <summary>
        /// Reports the alarm level of one channel from its EngValue and alarm limits. An inactive
        /// channel is always NormalCondition.
        /// </summary>
        public virtual AlarmConditionKey GetAlarmCondition(int argChannelIndex)
        {
            AlarmConditionKey ret = AlarmConditionKey.NormalCondition;
            try
            {
                if (Channels[argChannelIndex].IsActive)
                {
                    // High is tested first. With a high limit of 50 and value 60 the result is
                    // HighAlarmCondition, and the low test is then skipped. Comparisons are
                    // strict, so a value equal to a limit stays normal.
                    if (Channels[argChannelIndex].ChannelAlarm.IsHighAlarmEnabled && Channels[argChannelIndex].EngValue > Channels[argChannelIndex].ChannelAlarm.HighAlarmEng)
                    {
                        ret = AlarmConditionKey.HighAlarmCondition;
                    }
                    // Low applies only when no high alarm was found. With a low limit of 10, a
                    // value of 5 gives LowAlarmCondition, and 10 gives NormalCondition.
                    if (ret == AlarmConditionKey.NormalCondition && 
                        Channels[argChannelIndex].ChannelAlarm.IsLowAlarmEnabled && 
                        Channels[argChannelIndex].EngValue < Channels[argChannelIndex].ChannelAlarm.LowAlarmEng)
                    {
                        ret = AlarmConditionKey.LowAlarmCondition;
                    }
                }
                return ret;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
                // On any failure, such as an index outside Channels, the error is prompted and
                // whatever level was reached so far is returned.
                return ret;
            }
        }
        /// <summary>
        /// Does nothing in the base class.
        /// </summary>
        public virtual void RefreshRealtime()
        {

        }
        /// <summary>
        /// Fills argRealtimeInfo for one refresh. New raw readings are fetched and converted unless
        /// argIsUsingOldReadings is true; in that case the earlier conversion is reused. Returns
        /// true only when SetRealtimeInfo succeeded.
        /// </summary>
        public virtual bool SetRealtimeStrings(ref SRealtimeLogger argRealtimeInfo, bool argIsUsingOldReadings)
        {
            bool isOK = false;
            try
            {
                bool isConvertedToEng = argIsUsingOldReadings;
                if (!argIsUsingOldReadings)
                {
                    ushort[] rawValues = GetRawValueAllChannels();
                    // GetUpperBound(0) is -1 for an empty array. The base GetRawValueAllChannels
                    // result therefore leaves isConvertedToEng false, and the method returns false
                    // without touching argRealtimeInfo.
                    if (rawValues != null && (rawValues.GetUpperBound(0) >= 0))
                        isConvertedToEng = RealtimeFrameLogger.SetLoggerRealtimeRawData(rawValues);
                }
                // The && skips SetRealtimeInfo when nothing was converted, so formatting and alarm
                // levels are set only when fresh or reused data exists.
                if (isConvertedToEng && RealtimeFrameLogger.SetRealtimeInfo(ref argRealtimeInfo))
                {
                    isOK = true;
                    // The formatted strings go to SetEngStringAllChannels before alarm levels are
                    // written into the same structure.
                    SetEngStringAllChannels(argRealtimeInfo.FormattedValues);
                    SetRealtimeAlarmConditions(ref argRealtimeInfo);
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
            return isOK;
        }
        /// <summary>
        /// Writes GetAlarmCondition's result into each channel slot of argRealtimeInfo, by
        /// position. argRealtimeInfo.Channels needs at least Channels.Count entries.
        /// </summary>
        public virtual void SetRealtimeAlarmConditions(ref SRealtimeLogger argRealtimeInfo)
        {
            try
            {
                for (int i = 0; i < Channels.Count; i++)
                {
                    // GetAlarmCondition catches its own errors, so only a short
                    // argRealtimeInfo.Channels array reaches this method's catch.
                    argRealtimeInfo.Channels[i].AlarmCondition = GetAlarmCondition(i);
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
        }
        /// <summary>
        /// True only when the list is non-null, has at least one channel, and every channel has
        /// IsSpotRead set. A null or empty list gives false.
        /// </summary>
        public virtual bool GetIsSpotReadingAllChannels()
        {
            bool isOK = false;
            try
            {
                bool isNotSpot = false;
                if (Channels != null && Channels.Count > 0)
                {
                    for (int i = 0; i < Channels.Count; i++)
                    {
                        // Stops at the first channel that is not a spot read. With three channels
                        // where the second is not, the loop ends at index 1 and the result is
                        // false.
                        if (!Channels[i].IsSpotRead)
                        {
                            isNotSpot = true;
                            break;
                        }
                    }
                    isOK = !isNotSpot;
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
            return isOK;
        }
        /// <summary>
        /// Reads column 0 of the key's row. Before SetIconIndices has run the row is null, and this
        /// throws to the caller, since there is no catch here.
        /// </summary>
        public virtual int GetIconIndex(BaseLoggerIconIndexKey argIconIndexKey)
        {
            return IconIndices[(int)argIconIndexKey][0];
        }
        /// <summary>
        /// argDeviceIndex must be less than the row's length. SetIconIndices builds rows of length
        /// 1, so only 0 is valid for the rows it builds.
        /// </summary>
        public virtual int GetIconIndex(BaseLoggerIconIndexKey argIconIndexKey, int argDeviceIndex)
        {
            return IconIndices[(int)argIconIndexKey][argDeviceIndex];
        }
        /// <summary>
        /// Adds one icon from TRDriver.RM to a shared image list. The base name is "iconDevice" for
        /// device index 1 and "iconConnection" for any other index. The key adds the suffix: Busy
        /// with device 0 loads "iconConnectionBusy16" into ImageListIcons.
        /// </summary>
        public virtual void SetIcon(BaseLoggerIconIndexKey argIconIndexKey, int argDeviceIndex, ref bool argIsLarge)
        {
            try
            {
                string image = "";
                if (argDeviceIndex == 1)
                    image = "iconDevice";
                else
                    image = "iconConnection";
                switch (argIconIndexKey)
                {
                    case BaseLoggerIconIndexKey.Default:
                        Preferences.PrefsSingleton.ImageListIcons.Images.Add((System.Drawing.Icon)TRDriver.RM.GetObject(image + "16", TRDriver.CI));
                        break;
                    case BaseLoggerIconIndexKey.Busy:
                        Preferences.PrefsSingleton.ImageListIcons.Images.Add((System.Drawing.Icon)TRDriver.RM.GetObject(image + "Busy16", TRDriver.CI));
                        break;
                    case BaseLoggerIconIndexKey.Setting:
                        Preferences.PrefsSingleton.ImageListIcons.Images.Add((System.Drawing.Icon)TRDriver.RM.GetObject(image + "Settings16", TRDriver.CI));
                        break;
                    // The three Large keys use the 32 suffixes and ImageListIconsLarge, and set
                    // argIsLarge so the caller reads the position from that list.
                    case BaseLoggerIconIndexKey.DefaultLarge:
                        Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((System.Drawing.Icon)TRDriver.RM.GetObject(image + "32", TRDriver.CI));
                        argIsLarge = true;
                        break;
                    case BaseLoggerIconIndexKey.BusyLarge:
                        Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((System.Drawing.Icon)TRDriver.RM.GetObject(image + "Busy32", TRDriver.CI));
                        argIsLarge = true;
                        break;
                    case BaseLoggerIconIndexKey.SettingLarge:
                        Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((System.Drawing.Icon)TRDriver.RM.GetObject(image + "Settings32", TRDriver.CI));
                        argIsLarge = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
        }
        /// <summary>
        /// Builds every row of IconIndices by registering each icon and storing where it landed in
        /// the shared lists.
        /// </summary>
        public virtual void SetIconIndices()
        {
            try
            {
                bool isLarge;
                // With x at 1, each row gets a single entry, filled with device index 0, so the
                // "iconConnection" names are the ones loaded here.
                int x = 1;
                for (int i = 0; i < IconIndices.Length; i++)
                {
                    IconIndices[i] = new int[x];
                    for (int j = 0; j < IconIndices[i].Length; j++)
                    {
                        isLarge = false;
                        // Row i is treated as the key whose value is i, so the enum's values are
                        // taken to run from zero without gaps.
                        SetIcon((BaseLoggerIconIndexKey)i, j, ref isLarge);
                        // The stored index is the last position of whichever list SetIcon reported
                        // using. If ImageListIconsLarge held 5 images, BusyLarge adds one and
                        // stores 5.
                        if (isLarge)
                            IconIndices[i][j] = Preferences.PrefsSingleton.ImageListIconsLarge.Images.Count - 1;
                        else
                            IconIndices[i][j] = Preferences.PrefsSingleton.ImageListIcons.Images.Count - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
        }
        /// <summary>
        /// Same precondition as GetIconIndex: SetImageIndices must have built the row first.
        /// </summary>
        public virtual int GetImageIndex(BaseLoggerImageIndexKey argImageIndicesKey)
        {
            return ImageIndices[(int)argImageIndicesKey][0];
        }
        /// <summary>
        /// Rows built by SetImageIndices have length 1, so only device index 0 is valid for them.
        /// </summary>
        public virtual int GetImageIndex(BaseLoggerImageIndexKey argImageIndicesKey, int argDeviceIndex)
        {
            return ImageIndices[(int)argImageIndicesKey][argDeviceIndex];
        }
        /// <summary>
        /// Default images go to ImageListDrivers and logos to ImageListDriverLogos, named like the
        /// icons in SetIcon, for example "imageDevice" + "Logo".
        /// </summary>
        public virtual void SetImage(BaseLoggerImageIndexKey argImageIndexKey, int argDeviceIndex, ref bool argIsLarge)
        {
            try
            {
                string image = "";
                if (argDeviceIndex == 1)
                    image = "imageDevice";
                else
                    image = "imageConnection";
                switch (argImageIndexKey)
                {
                    case BaseLoggerImageIndexKey.Default:
                        Preferences.PrefsSingleton.ImageListDrivers.Images.Add((System.Drawing.Image)TRDriver.RM.GetObject(image, TRDriver.CI));
                        break;
                    case BaseLoggerImageIndexKey.Logo:
                        Preferences.PrefsSingleton.ImageListDriverLogos.Images.Add((System.Drawing.Image)TRDriver.RM.GetObject(image + "Logo", TRDriver.CI));
                        argIsLarge = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
        }
        /// <summary>
        /// Same scheme as SetIconIndices, using SetImage and the driver image lists.
        /// </summary>
        public virtual void SetImageIndices()
        {
            try
            {
                bool isLarge;
                int x = 1;
                for (int i = 0; i < ImageIndices.Length; i++)
                {
                    ImageIndices[i] = new int[x];
                    for (int j = 0; j < ImageIndices[i].Length; j++)
                    {
                        isLarge = false;
                        SetImage((BaseLoggerImageIndexKey)i, j, ref isLarge);
                        // Logo sets argIsLarge, so its index comes from ImageListDriverLogos.
                        // Default images take the last position of ImageListDrivers.
                        if (isLarge)
                            ImageIndices[i][j] = Preferences.PrefsSingleton.ImageListDriverLogos.Images.Count - 1;
                        else
                            ImageIndices[i][j] = Preferences.PrefsSingleton.ImageListDrivers.Images.Count - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
        }
        /// <summary>
        /// The logger-info hooks do nothing in the base class. The getters return string.Empty, the
        /// setters ignore their value, and VerifyLoggerInfoSettings returns false.
        /// </summary>
        public virtual string GetLoggerInfo()
        {
            return string.Empty;
        }
        public virtual void SetLoggerInfo(string argValue)
        {

        }
        public virtual string GetLoggerInfoSettings()
        {
            return string.Empty;
        }
        public virtual void SetLoggerInfoSettings(string argValue)
        {

        }
        public virtual bool VerifyLoggerInfoSettings(string argVerify)
        {
            return false;
        }
        /// <summary>
        /// Fetches status XML through GetStatusXML and, only on SuccessResult, loads it into the
        /// requested frame. Any other result from GetStatusXML is returned unchanged. In the base
        /// class this is always FailureResult.
        /// </summary>
        public virtual BaseContactResultKey GetLoggerStatus(BaseLoggerFileFrameKey argFileFrameType, ParseOptionsKey argParseOption, bool argIsChangeSubunitSymbols)
        {
            BaseContactResultKey bckret = BaseContactResultKey.FailureResult;
            try
            {
                string statusXML = "";
                bckret = GetStatusXML(ref statusXML);
                if (bckret == BaseContactResultKey.SuccessResult)
                    bckret = InitializeFrameLogger(argFileFrameType, argParseOption, statusXML, argIsChangeSubunitSymbols);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
            return bckret;
        }
        /// <summary>
        /// Counts channels of the given source type whose IsActive is true, and gives 0 for a null
        /// list.
        /// </summary>
        public virtual ushort GetNumberOfActiveChannels(ChannelSourceTypeKey argChannelSourceType)
        {
            ushort number = 0;
            try
            {
                if (Channels != null)
                {
                    for (ushort i = 0; i < Channels.Count; i++)
                    {
                        if (Channels[i].ChannelSourceType == argChannelSourceType && Channels[i].IsActive == true)
                            number++;
                    }
                }
                return number;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
                return number;
            }
        }
        /// <summary>
        /// Sums the single-type count over each entry of the array. A type listed twice is counted
        /// twice: with 2 active analog channels, two analog entries give 4. A null or empty array
        /// gives 0.
        /// </summary>
        public virtual ushort GetNumberOfActiveChannels(ChannelSourceTypeKey[] argChannelSourceTypes)
        {
            ushort number = 0;
            try
            {
                if (Channels != null && argChannelSourceTypes != null && argChannelSourceTypes.Length > 0)
                {
                    foreach (ChannelSourceTypeKey cs in argChannelSourceTypes)
                    {
                        // ushort addition wraps past 65535 instead of failing, under C#'s default
                        // unchecked arithmetic.
                        number += GetNumberOfActiveChannels(cs);
                    }
                }
                return number;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
                return number;
            }
        }
        /// <summary>
        /// Counts every channel of the given source type, whatever its IsActive value.
        /// </summary>
        public virtual ushort GetNumberOfChannels(ChannelSourceTypeKey argChannelSourceType)
        {
            ushort number = 0;
            try
            {
                if (Channels != null)
                {
                    for (ushort i = 0; i < Channels.Count; i++)
                    {
                        if (Channels[i].ChannelSourceType == argChannelSourceType)
                            number++;
                    }
                }
                return number;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
                return number;
            }
        }
        /// <summary>
        /// Same summing and duplicate behaviour as the active-channel array overload.
        /// </summary>
        public virtual ushort GetNumberOfChannels(ChannelSourceTypeKey[] argChannelSourceTypes)
        {
            ushort number = 0;
            try
            {
                if (Channels != null && argChannelSourceTypes != null && argChannelSourceTypes.Length > 0)
                {
                    foreach (ChannelSourceTypeKey cs in argChannelSourceTypes)
                    {
                        number += GetNumberOfChannels(cs);
                    }
                }
                return number;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
                return number;
            }
        }
        /// <summary>
        /// Counts channels of the given source type whose IsActive is false.
        /// </summary>
        public virtual ushort GetNumberOfInactiveChannels(ChannelSourceTypeKey argChannelSourceType)
        {
            ushort number = 0;
            try
            {
                if (Channels != null)
                {
                    for (ushort i = 0; i < Channels.Count; i++)
                    {
                        if (Channels[i].ChannelSourceType == argChannelSourceType && Channels[i].IsActive == false)
                            number++;
                    }
                }
                return number;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
                return number;
            }
        }
        /// <summary>
        /// Same summing and duplicate behaviour as the other array overloads.
        /// </summary>
        public virtual ushort GetNumberOfInactiveChannels(ChannelSourceTypeKey[] argChannelSourceTypes)
        {
            ushort number = 0;
            try
            {
                if (Channels != null && argChannelSourceTypes != null && argChannelSourceTypes.Length > 0)
                {
                    foreach (ChannelSourceTypeKey cs in argChannelSourceTypes)
                    {
                        number += GetNumberOfInactiveChannels(cs);
                    }
                }
                return number;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
                return number;
            }
        }
        /// <summary>
        /// The base version returns an empty array, which SetRealtimeStrings treats as no new
        /// readings.
        /// </summary>
        public virtual ushort[] GetRawValueAllChannels()
        {
            return new ushort[0];
        }
        /// <summary>
        /// Returns LoggerDescription as stored, which may be null. The catch returns "" only if an
        /// override of that getter throws.
        /// </summary>
        public virtual string GetWorkingDescription()
        {
            try
            {
            return LoggerDescription;
            }
            catch(Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
                return "";
            }
        }
        /// <summary>
        /// Looks up both messages by resource name in TRDriver.RM for culture TRDriver.CI. The
        /// slot-0 defaults are passed along, and the results are stored in slot 1.
        /// </summary>
        public virtual void LoadResources()
        {
            try
            {
                ZMsgEquationInitializationFailed = Preferences.GetResource("ZMsgEquationInitializationFailed", ZMsgEquationInitializationFailedDefault, TRDriver.RM, TRDriver.CI);
                ZMsgEquationInitializationPassed = Preferences.GetResource("ZMsgEquationInitializationPassed", ZMsgEquationInitializationPassedDefault, TRDriver.RM, TRDriver.CI);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
        }
        /// <summary>
        /// Empty in the base class. SetRealtimeStrings passes it the FormattedValues from
        /// SetRealtimeInfo.
        /// </summary>
        public virtual void SetEngStringAllChannels(string[] argValue)
        {
        }
        /// <summary>
        /// Empty in the base class.
        /// </summary>
        public virtual void SetEngValueAllChannels(double[] argValue)
        {
        }
        /// <summary>
        /// From here down, the base versions of these device operations do nothing, or return
        /// false, FailureResult or 0.
        /// </summary>
        public virtual bool GetChannelStatus(LoggerEventArgs e)
        {
            return false;
        }
        public virtual BaseContactResultKey HibernateLogger()
        {
            return BaseContactResultKey.FailureResult;
        }
        public virtual bool ResetNetworkBus()
        {
            return false;
        }
        public virtual bool SetupLogger()
        {
            return false;
        }
        public virtual void ShowHelp()
        {

        }
        public virtual bool ShowSetupGUI(Control argParentForm, Rectangle argBound)
        {
            return false;
        }
        public virtual bool ShowStatusGUI(Control argParentForm, Rectangle argBound)
        {
            return false;
        }
        public virtual bool StartBackupData()
        {
            return false;
        }
        public virtual bool StartBackupData(DateTime startTime, DateTime endTime)
        {
            return false;
        }
        /// <summary>
        /// The setup-string builders return 0 and leave data and the length arguments unchanged.
        /// </summary>
        public virtual int MakeChannelSetupString(ref char[] data, int index, ref int cmdLength)
        {
            return 0;
        }
        public virtual int MakeDigitalSetupString(ref char[] data, ref int  cmdlen)
        {
            return 0;
        }
        public virtual int MakeLoggerDescriptionSetupString(ref char[] data, ref int cmdlen)
        {
            return 0;
        }
        public virtual int MakePhoneString(ref char[] data, ref int cmdlen)
        {
            return 0;
        }
        /// <summary>
        /// Builds one LoggerEventArgs with the logger and connection names and the event key as an
        /// int, then raises the matching event.
        /// </summary>
        public virtual void OnLoggerEvent(BaseLoggerEventKey argEventType)
        {
            LoggerEventArgs e;
            try
            {
                e = new LoggerEventArgs();
                e.LoggerName = LoggerName;
                // BConnection must be set. A null connection throws here, the error is prompted,
                // and no event is raised.
                e.ConnectionName = BConnection.ConnectionName;
                e.LoggerEventID = (int)argEventType;
                // A key with no case here still builds the args but raises nothing.
                switch (argEventType)
                {
                    case BaseLoggerEventKey.ContactEvent:
                        OnContactEvent(e);
                        break;
                    case BaseLoggerEventKey.BackupEvent:
                        OnBackupEvent(e);
                        break;
                    case BaseLoggerEventKey.EditEvent:
                        OnEditEvent(e);
                        break;
                    case BaseLoggerEventKey.ClearEvent:
                        OnClearEvent(e);
                        break;
                    case BaseLoggerEventKey.CloseEvent:
                        OnCloseEvent(e);
                        break;
                    case BaseLoggerEventKey.MaximizeRealtimeEvent:
                        OnMaximizeRealtimeEvent(e);
                        break;
                    case BaseLoggerEventKey.StartRealtimeEvent:
                        OnStartRealtimeEvent(e);
                        break;
                    case BaseLoggerEventKey.StopRealtimeEvent:
                        OnStopRealtimeEvent(e);
                        break;
                    case BaseLoggerEventKey.SetupOKEvent:
                        OnSetupOKEvent(e);
                        break;
                    case BaseLoggerEventKey.SetupApplyEvent:
                        OnSetupApplyEvent(e);
                        break;
                    case BaseLoggerEventKey.SetupCancelEvent:
                        OnSetupCancelEvent(e);
                        break;
                    case BaseLoggerEventKey.SetupVChannelWizardEvent:
                        OnSetupVChannelWizardEvent(e);
                        break;
                    case BaseLoggerEventKey.HelpEvent:
                        OnHelpEvent(e);
                        break;
                    case BaseLoggerEventKey.ClickEvent:
                        OnClickEvent(e);
                        break;
                    case BaseLoggerEventKey.IconifyEvent:
                        OnIconifyEvent(e);
                        break;
                    case BaseLoggerEventKey.GetChannelStatusEvent:
                        OnGetChannelStatusEvent(e);
                        break;
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
        }
        /// <summary>
        /// Creates a display bound to this logger when there is none, or when replacement is
        /// allowed. Replacing drops this logger's reference to the previous display object.
        /// </summary>
        public virtual void SetNewLoggerDisplay(bool isAllowingReplacement)
        {
            try
            {
                if (m_LoggerDisplay == null || isAllowingReplacement)
                {
                    m_LoggerDisplay = new BaseLoggerDisplay(this);
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.FileDialog, true, false);
            }
        }
        /// <summary>
        /// The base version ignores the text and returns false.
        /// </summary>
        public virtual bool RunPrecode(string argPrecodeText)
        {
            return false;
        }
        #endregion
        #region Event Single Casting
        /// <summary>
        /// Each On method calls its event with this logger as sender when at least one handler is
        /// subscribed, and does nothing otherwise. Derived classes can override any of them.
        /// </summary>
        protected virtual void OnBackupFinished(BackUpFinishedArgs e)
        {
            if (BackupFinished != null)
                BackupFinished(this, e);
        }
        protected virtual void OnLoggerBackingUp(LoggerBackingUpArgs e)
        {
            if (LoggerBackingUp != null)
                LoggerBackingUp(this, e);
        }
        protected virtual void OnLoggerSetupMouseClick(LoggerMouseClickArgs e)
        {
            if (LoggerSetupMouseClick != null)
                LoggerSetupMouseClick(this, e);
        }
        protected virtual void OnLoggerStatusMouseClick(LoggerMouseClickArgs e)
        {
            if (LoggerStatusMouseClick != null)
                LoggerStatusMouseClick(this, e);
        }
        /// <summary>
        /// The sixteen LoggerEventArgs raisers from here on are the targets of OnLoggerEvent's
        /// switch, one per BaseLoggerEventKey case.
        /// </summary>
        protected virtual void OnContactEvent(LoggerEventArgs e)
        {
            if (ContactEvent != null)
                ContactEvent(this, e);
        }
        protected virtual void OnBackupEvent(LoggerEventArgs e)
        {
            if (BackupEvent != null)
                BackupEvent(this, e);
        }
        protected virtual void OnEditEvent(LoggerEventArgs e)
        {
            if (EditEvent != null)
                EditEvent(this, e);
        }
        protected virtual void OnClearEvent(LoggerEventArgs e)
        {
            if (ClearEvent != null)
                ClearEvent(this, e);
        }
        protected virtual void OnCloseEvent(LoggerEventArgs e)
        {
            if (CloseEvent != null)
                CloseEvent(this, e);
        }
        protected virtual void OnMaximizeRealtimeEvent(LoggerEventArgs e)
        {
            if (MaximizeRealtimeEvent != null)
                MaximizeRealtimeEvent(this, e);
        }
        protected virtual void OnStartRealtimeEvent(LoggerEventArgs e)
        {
            if (StartRealtimeEvent != null)
                StartRealtimeEvent(this, e);
        }
        protected virtual void OnStopRealtimeEvent(LoggerEventArgs e)
        {
            if (StopRealtimeEvent != null)
                StopRealtimeEvent(this, e);
        }
        protected virtual void OnSetupOKEvent(LoggerEventArgs e)
        {
            if (SetupOKEvent != null)
                SetupOKEvent(this, e);
        }
        protected virtual void OnSetupApplyEvent(LoggerEventArgs e)
        {
            if (SetupApplyEvent != null)
                SetupApplyEvent(this, e);
        }
        protected virtual void OnSetupCancelEvent(LoggerEventArgs e)
        {
            if (SetupCancelEvent != null)
                SetupCancelEvent(this, e);
        }
        protected virtual void OnSetupVChannelWizardEvent(LoggerEventArgs e)
        {
            if (SetupVChannelWizardEvent != null)
                SetupVChannelWizardEvent(this, e);
        }
        protected virtual void OnHelpEvent(LoggerEventArgs e)
        {
            if (HelpEvent != null)
                HelpEvent(this, e);
        }
        protected virtual void OnClickEvent(LoggerEventArgs e)
        {
            if (ClickEvent != null)
                ClickEvent(this, e);
        }
        protected virtual void OnIconifyEvent(LoggerEventArgs e)
        {
            if (IconifyEvent != null)
                IconifyEvent(this, e);
        }
        protected virtual void OnGetChannelStatusEvent(LoggerEventArgs e)
        {
            if (GetChannelStatusEvent != null)
                GetChannelStatusEvent(this, e);
        }
        #endregion
        #endregion
    }
    #endregion
}
