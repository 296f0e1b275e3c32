using System;
using System.Collections;

namespace ACR.PRIVONO.TRPublic
{
	#region enums

		public enum OemKey
		{
			None = 0,
			ACR = 1,
			Honeywell = 2,
			IR = 3,
			VELLARIX = 4,
			TK = 5,
			Generic = None,
			Omega = 6,
			Synorix = 7,
			Dorrator = 8,
			lorreRa = 9,
			Siemens = 10,
			BatchCorrection = 11,
			Aeon = 12,
			Onset = 13
		}

		// Edit Setup
		public enum CommsProcessKey
		{
			None = 0,
			BackupSettingsForm = 1,
			EditSetupForm = 2,
			Backingup = 3,
			EditingSetup = 4,
			Scanning = 5,
			Idle = None,
			Ready = None,
			NotUpdating = None,
			Disconnected = None,
			COMPLETELY_DONE = BackupSettingsForm,
			Backup = BackupSettingsForm,
			Setup = EditSetupForm,
			Edit = EditSetupForm,
			BackingUp = Backingup,
			BackupStarting = Backingup,
			EnterEditing = EditSetupForm,
			ScanningLogger = Scanning,
			AutoScanning = Scanning,
			Busy = 6,
			Realtime = 7,
			Monitor = Realtime,
			Closing = 8,
			Communication = 9
		}

		/// <summary>
		/// Member names are used as registry value names through ToString, so renaming one orphans
		/// stored data.
		/// </summary>
		public enum RegistryTitleKey
		{
			Company = 0,						// US-40
			Path = 1,							// US-74
			RevisionVersion = 2,
			Serial = 3,
			SerialX = 4,						// US-42
			TRPublicPath = 5,
			UpdatesPath = 6,					// US-74
			User = 7,							// US-40
			Version = 8,
			VersionDisplayed = 9,
			VersionLP = 10,
			VersionLPDisplayed = 11,
			ProgID1 = 12,
			ProgID2 = 13,
			InDate = 14
		}
	
		public enum InvalidXmlCharKey
		{
			LessThan = 0,
			Ampersand = 1,
			GreaterThan = 2,
			Quote = 3,
			SingleQuote = 4,
			Apostrophe = 5,
			ApostrophedSpaces = Apostrophe
		}

		/// <summary>
		/// Values are ordered by edition level, from None up to Professional.
		/// </summary>
		public enum AppModeKey
		{
			None = 0,
			Express = 1,
			Standard = 2,
			Professional = 3,
			Basic = Express,
			Normal = Standard,
			Advanced = Professional,
			Offline = 4
		}

		public enum AlarmConditionKey
		{
			NoAlarm = 0,
			HighAlarm = 1,
			LowAlarm = 2,
			Nothing = NoAlarm,
			NOTHING = NoAlarm,
			None = NoAlarm,
			Normal = NoAlarm,
			NormalAlarm = NoAlarm,
			NormalCondition = NoAlarm,
			ALARMCONDITION_NORMAL = NoAlarm,
			WITHIN_LIMIT = NoAlarm,
			AlarmClear = NoAlarm,
			High = HighAlarm,
			HIGH = HighAlarm,
			HIGH_ALARM = HighAlarm,
			AlarmHigh = HighAlarm,
			HighAlarmCondition = HighAlarm,
			ALARMCONDITION_HIGH = HighAlarm,
			Low = LowAlarm,
			LOW = LowAlarm,
			LOW_ALARM = LowAlarm,
			AlarmLow = LowAlarm,
			LowAlarmCondition = LowAlarm,
			ALARMCONDITION_LOW = LowAlarm
		}

		public enum AutoscanKey
		{
			Off = 0,
			StopWhenAnyFound = 1,
			StopWhenFound = 2,
			Continuous = 3,
			None = Off,
			Inactive = Off,
			AutoOnce = StopWhenAnyFound,
			Quick = StopWhenAnyFound,
			On = Continuous,
			AutoOn = Continuous,
			USER_OPTION = Off,
			AutoScanLoad = 5,
			Dawn = 6,
			Dusk = 7,
			DawnDusk = 8
		}
				
		public enum SiteScanOptionsKey
		{
			Off = 0,
			On = 1,
			Advanced = 2,
			None = Off,
			DoNotShow = Off,
			NoConnDevices = Off,
			All = On,
			ShowAllInOrder = On,
			AllConnDevices = On,
			DefaultMode = On,
			ShowOnlySelected = Advanced,
			OwnDevicesOnly = Advanced
		}

		/// <summary>
		/// see TR.exe->Preferences Tree for these values and indexes
		/// </summary>
		public enum ShortcutsBarKey
		{
			TrendReaderTree = 0,					// formerly rootKey
			Connections = 1,
			Sites = 2,								// formerly scanKey
			MyData = 3,								// formerly reportKey
			Desktop = 4,
			LastAccessed = 5,
			TrendReader = TrendReaderTree,
			TrendReaderSiteKey = TrendReaderTree,
			ConnectionsKey = Connections,
			SiteKey = Sites,
			MyDataKey = MyData,
			DesktopKey = Desktop,
			RememberLast = LastAccessed
		}
		
		public enum DirtyFlags
		{
			UNCHANGED = 0,
			ADDED = 1,
			DELETED = 2,
			MODIFIED = 3,
			NOTFOUND = 4,
			NONE = UNCHANGED,
			NotDirty = UNCHANGED
		}

		public enum CellStyleType
		{
			MainHeader = 0,
			MainEllipsis = 1,
			MainCheckable = 2,
			MainEmptyArea = 3,
			MainFixedTitles = 4,
			MainHeaderStrikeout = 5,
			ConnectionDarkDark = 6,
			ConnectionDark = 7,
			ConnectionLight = 8,
			ConnectionLightLight = 9,
			LeftHeader = MainHeader,
			GridHeaderNormal = MainHeader,
			ConnectionHeading = MainHeader,
			CenterButton = MainEllipsis,
			GridTextBox = MainEllipsis,
			CenterCheckbox = MainCheckable,
			GridVerifyBox = MainCheckable,
			EmptyArea = MainEmptyArea,
			GridEmptyArea = MainEmptyArea,
			ConnectionAltA = ConnectionLight,
			ConnectionAltB = ConnectionLightLight,
			ConnectionStandard = ConnectionDark,
			Left = 10,
			GridBlank = 11,
			GridNoButton = 12
		}

		public enum PrefIconKey
		{
			Tem = 0,
			DefaultTem = 1,
			GraphInfo = 2,
			Info = 3,
			Deleted = 4,
			FileInfo = 5
		}

		public enum PrefLimbKey
		{
			Basic = 0,
			DataFolderNode = 1,
			GraphTem = 2,
			Units = 3,
			Advanced = 4,
			Pref = 5
		}

		public enum SkinKey
		{
			Gray_Blue_White = 0,
			Yellow_White_Black = 1,
			Blue_Black_LimeGreen = 2,
			Brown_Tan_Red = 3,
			Gray_White_Black = 4,
			Skinned = 5,
			Dark_RT_White_Caption = 6,
			Dark_RT_Blue_Caption = 7,
			Dark_RT_White_Display = 8,
			White_RT_Green = 9,
			White_RT_Red = 10
		}

		public enum ToolBarSizeEnum
		{
			SMALL = 0,
			BIG = 1
		}

		public enum ToolBarStateKey
		{
			DockedVisible = 0,
			DockedInvisible = 1,
			FloatingVisible = 2,
			FloatingInvisible = 3,
			Docked = DockedVisible,
			NotVisibleNotFloating = DockedInvisible,
			FloatingNotVisible = FloatingInvisible
		}

		public enum ToolBarStylesEnum
		{
			GRAPH = 0,
			GRAPHANDTEXT = 1,
			NoText = GRAPH,
			Normal = GRAPH,
			stdLook = GRAPH,
			TextBelowImage = GRAPH
		}

	#endregion

	#region Enums / Preferences
		
	public enum MessageLogKey
	{
		/// <summary>
		/// Status Output
		/// </summary>
		StatusLog = 0,
		/// <summary>
		/// Diagnostics Output
		/// </summary>
		DiagnosticLog = 1,
		/// <summary>
		/// Last LoggedAccessed
		/// </summary>
		LastAccessed = 2,
		Status = StatusLog,
		Output = StatusLog,
		Diagnostic = DiagnosticLog,
		Brief = DiagnosticLog,
		RememberLast = LastAccessed
	}

	/// <summary>
	/// Ranges carry meaning: below DelimiterNonFactory is non-factory, 100000 and up is editable
	/// factory, and above DelimiterFactory is factory. New members must stay inside their band.
	/// </summary>
	public enum GraphTemplatesKey
	{
		/// <summary>
		/// Zero is the default of an unset field, so it flags an uninitialised template.
		/// </summary>
		Unidentified = 0, // Default value that should never be used, to allow for detection of errors.
		FactoryACR = 1, // Non-factory templates are 0+, non-editable. Should only be 1 of these in the app.
		DelimiterNonFactory = 2, // Anything below this is non-factory.

		DelimiterEditableFactory = 100000, // Factory templates are 100000+. Should only be 1 of these.
		EditableFactoryACR = 100001,
		EditableFactoryFahrenheit = 100002,

		DelimiterFactory = 200000, // Anything above this is Factory.

		FactoryACRReserved = 200001, // Reserved for future use.
		FactoryFahrenheit = 200002,
	}

	#endregion Enums

	#region Types
	
	public struct SConnection
	{
		/// <summary>
		/// Contains: Connection name as ID for ADO.Net interactions (Not the same field as any node name!)
		/// </summary>
		public string NameFromDriver;
		
		// <summary>
		// Contains: Winsock, Serial No, Time Out etc
		// </summary>
		public string AppInfo;

		// <summary>
		// Contains: COMM1, 192.168.1.10:51234 etc
		// </summary>
		public string DeviceInfo;

		/// <summary>
		/// Contains: Name from user, default is NameFromDriver name of connection
		/// </summary>
		public string NameFromUser;
		
		/// <summary>
		/// Contains: Flag used by SetConnectionInfo to denote if FromDriver and FromUser are the same or not
		/// </summary>
		public bool IsFlagged;

		/// <summary>
		/// Contains: Type of the driver
		/// </summary>
		public string DriverType;

	}

	public struct SLogger
	{
		/// <summary>
		/// Contains: Connection name as ID for ADO.Net interactions (Not the same field as any node name!)
		/// </summary>
		public string NameFromDriver;
		
		/// <summary>
		/// Contains: Name from user, default is NameFromDriver name of Logger
		/// </summary>
		public string NameFromUser;
		
		/// <summary>
		/// Contains: Type of the driver
		/// </summary>
		public string DriverType;
	}

	public struct ResourcedInfo
	{
		public string NameValue;
		public string DefaultValue;
		public string ResourcedValue;
	}
	
	public enum PlugInKey
	{
		Unset = 0,
		Connection = 1,
		Logger = 2,
		ConnectionDriver = Connection,
		LoggerDriver = Logger,
		Logging = Logger
	}
	
	/// <summary>
	/// ErrorOutput is 9, not 4, so the values are not contiguous.
	/// </summary>
	public enum OutputKey
	{
		StatusOutput = 0,		// sOut
		DiagnosticOutput = 1,	// dOut
		ExtraOutput = 2,		// Used by TR.exe for reading/saving logger files
		UnloggedOutput = 3,		// mR
		ErrorOutput = 9,		// ERR output
		All_information = StatusOutput,
		COMPLETE_ONLY = StatusOutput,
		Device = StatusOutput,
		General = StatusOutput,
		Indeterminate = StatusOutput,
		Information = StatusOutput,
		LogAndIncrement = StatusOutput,
		LogOnly = StatusOutput,
		Normal = StatusOutput,
		NormalFull = StatusOutput,
		OutputStatus = StatusOutput,
		Output_Prompt_NoAlert = StatusOutput,
		Status = StatusOutput,
		Telarite = StatusOutput,
		TerminalAll = StatusOutput,
		User = StatusOutput,
		Warning = StatusOutput,
		_return = StatusOutput,
		module = StatusOutput,
		normal = StatusOutput,
		wrkProgress = StatusOutput,
		DEBUG = DiagnosticOutput,
		Debug = DiagnosticOutput,
		DebugDefault = DiagnosticOutput,
		Diagnostic = DiagnosticOutput,
		OutputDebugString = DiagnosticOutput,
		OutputDebugWriteLine = DiagnosticOutput,
		Verbose = DiagnosticOutput,
		MsgStatusDebug = DiagnosticOutput,
		MsgStatus = StatusOutput,
		StatusOnly = StatusOutput,
		MsgAndFile = ExtraOutput,
		LoadFile = ExtraOutput,
		All = ErrorOutput,
		AppConsole = ErrorOutput,
		BOTH = ErrorOutput,
		BOTH_WITH_MSGBOX = ErrorOutput,
		Both = ErrorOutput,
		BothFullControlLogAndIncrement = ErrorOutput,
		CONSOLE_MESSAGE = ErrorOutput,
		CONSOLE_ONLY = ErrorOutput,
		Code = ErrorOutput,
		Comms = ErrorOutput,
		Console = ErrorOutput,
		EQUATION = ErrorOutput,
		ERROR = ErrorOutput,
		ERROR_ONLY = ErrorOutput,
		Error = ErrorOutput,
		ErrorMessageBox = ErrorOutput,
		ErrorsOnly = ErrorOutput,
		Exception = ErrorOutput,
		ExceptionsOut = ErrorOutput,
		FileDialog = ErrorOutput,
		Form = ErrorOutput,
		Forms = ErrorOutput,
		Full = ErrorOutput,
		ID_FORMLIST = ErrorOutput,
		InternalError = ErrorOutput,
		Log = ErrorOutput,
		LoggerDriverError = ErrorOutput,
		MessageBox = ErrorOutput,
		MessageBoxAndLogFileAndEventViewer = ErrorOutput,
		MessageBoxErrorPromptCaller = ErrorOutput,
		MessageLog = ErrorOutput,
		ModalDialog = ErrorOutput,
		MsgAndOutputFile = ErrorOutput,
		MsgBox = ErrorOutput,
		MsgBoxOnly = ErrorOutput,
		MsgBx = ErrorOutput,
		NetError = ErrorOutput,
		None = ErrorOutput,
		OUTPUT_OPERATION = ErrorOutput,
		Other = ErrorOutput,
		PROMPT_DEBUG_ERROR = ErrorOutput,
		PopupOnlyIfErrorLogging = ErrorOutput,
		ProcessError = ErrorOutput,
		PromptMsg = ErrorOutput,
		PromptMuteFn = ErrorOutput,
		PromptUserAndWriteDebugLogFile = ErrorOutput,
		STOUT_DM_LOGGER_INTERACT = ErrorOutput,
		SiteSide = ErrorOutput,
		SubLogFileOnly = ErrorOutput,
		TR2Main = ErrorOutput,
		TextBox = ErrorOutput,
		ToAll = ErrorOutput,
		ToBothWithExceptLog = ErrorOutput,
		ToUserAndToUserDebug = ErrorOutput,
		TraceError = ErrorOutput,
		TypeConsoleOnly = ErrorOutput,
		ViewLogFileOnly = ErrorOutput,
		failure = ErrorOutput,
		wrkError = ErrorOutput,
		NoMessage = 10,		// the sender has shown the message already
		Success = 11
	}

	#region StruLogger
	
	/// <summary>
	/// Channels and FormattedValues are separate arrays; the shown code does not keep their lengths
	/// in step.
	/// </summary>
	public struct SRealtimeLogger
	{
		// each channel in a logger has one of these.
		public SRealtimeChannel[] Channels;
		public string[] FormattedValues;
	}

	public struct SRealtimeChannel
	{
		public string FormattedValue;			// formatted for 'display'. this does reflect units
		public double Reading;					// actual reading
		public bool AlarmHighEnabled;
		public double AlarmHigh;
		public bool AlarmLowEnabled;
		public double AlarmLow;
		public bool ChannelEnabled;				// enabled for logging?
		public AlarmConditionKey AlarmCondition;
	}

	#endregion
	
	/// <summary>
	/// DefSubUnitScale and DefSubUnitOffset describe the default subunit picked by DefSubUnit.
	/// </summary>
	public struct StruEquationInfo
	{
		public int EqnLoggerType;			// LoggerType
		public int EqnChannelType;			// ChannelType
		public int EqnNumber;
		public string EqnDescription;		// ( e.g. '2' denotes the ACR Fahrenheit equation/'3' denotes the ACR Rh Factory Equation )
		public int EqnUnitNumber;			// related eqn unit number
		public string EqnUnitDescription;	// e.g. "Temperature"
		public int LoggerResolution;		// the resolution of the logger
		public int DefSubUnit;				// subunit ID
		public byte DefPrecision;			// Selected by user later
		public bool EqnFactory;				// is it a factory fixed equation!
		public string EqnGUID;
		public string EqnSource;
		public string DefSubUnitDescription;	// description for DefSubUnit
		public string DefSubUnitSymbol;		// symbol for DefSubUnit
		public double DefSubUnitScale;		// scale for DefSubUnit
		public double DefSubUnitOffset;		// offset for DefSubUnit
	}

	public struct StruShortEquationInfo
	{
		public int EqnNumber;
		public string EqnDescription;		// ( e.g. '2' denotes the ACR Fahrenheit Temperature Equation/'3' denotes the ACR Rh percentage Factory Equation )
		public string EqnGUID;
		public bool Factory;				// no it's not editable >> lock the equation selection combo with the units combo in TR.exe
		public int ChannelType;
	}

	public struct StruLoggerSubGroupInfo
	{
		public int SubGroup_Resolution_ID;
		public int SubGroup_Resolution;
		public string SubGroup_Type;
		public string SubGroup_Description;
		public int SubGroup_ID;
	}

	public struct StruSubUnitInfo
	{	
		public int Unit;
		public int SubUnit;
		public bool SubFactory;				// is this subunit factory or not ( non actionable ), so an attempt to change can only result in a new "non-factory" subunit
		public string UnitDescription;
		public string SubUnitDescription;
		public string SubUnitSymbol;		// symbol for SubUnit
		public double SubUnitScale;
		public double SubUnitOffset;
		/// <summary>
		/// Tracks whether this row must be added, deleted or updated when saved.
		/// </summary>
		public DirtyFlags Dirty;
	}

	public struct StruUnitInfo
	{
		public int Unit;
		public bool Factory;				// is this unit factory or not ( non actionable ), so an attempt to change can only result in a new "non-factory" unit
		public string UnitDescription;		// Temperature, Humidity, Moisture, Extensometer
		public DirtyFlags Dirty;
	}

	#endregion

	#region Common
	
	internal class Common
	{
		internal static Hashtable MonthAbbs;

		internal static Hashtable ShortMonthAbbs;
	}

	#endregion Common

}
