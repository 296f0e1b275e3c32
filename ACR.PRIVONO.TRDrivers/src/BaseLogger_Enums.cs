using System.Resources;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRFileFrames;

namespace ACR.PRIVONO.TRDrivers
{
	// ENUMERATIONS
	public enum BaseLoggerIconIndexKey : int
	{
		/// <summary>
		/// Same layout as the connection icons: a large icon's value is the small one plus 3.
		/// </summary>
		Default = 0,
		Busy = 1,
		Setting = 2,
		DefaultLarge = 3,
		BusyLarge = 4,
		SettingLarge = 5,

		/// <summary>
		/// Names the drivers and callers use for the same icons.
		/// </summary>
		Icon = Default, IconBusy = Busy, IconSettings = Setting, LargeIcon = DefaultLarge, LargeIconBusy = BusyLarge, LargeIconSettings = SettingLarge,
		LoggerSetup16 = Default, LoggerBusy16 = Busy, LoggerSettings16 = Setting, LoggerSetup32 = DefaultLarge, LoggerBusy32 = BusyLarge, LoggerSettings32 = SettingLarge,
		Normal = Default, Settings = Setting, NormalLarge = DefaultLarge, SettingsLarge = SettingLarge,
		UncheckedSmall = Default, CheckedSmall = Busy, SmartSetup = Setting, UncheckedLarge = DefaultLarge, CheckedLarge = BusyLarge, Launch = SettingLarge,
		Logger = Default, LoggerTop = Default, ShortnameConnected = Default
	}

	public enum BaseLoggerImageIndexKey : int
	{
		Default = 0,
		Logo = 1,
		DisplaySmall = Default,
		BottomLogo = Logo
	}

	public enum BaseLoggerFileFrameKey : int
	{
		RealtimeFileFrame = 0,
		GraphFileFrame = 1,
		RealtimeCloneFileFrame = 2,

		/// <summary>
		/// Status updates, scans and setup changes of a contacted logger go to its realtime frame;
		/// a backup reads the status into the graph frame made for it.
		/// </summary>
		NewLogger = RealtimeFileFrame, UpdateStatus = RealtimeFileFrame, SRXFile = RealtimeFileFrame, SRP = RealtimeFileFrame,
		NewOWLChannel = RealtimeFileFrame, Data = RealtimeFileFrame, None = RealtimeFileFrame, All = RealtimeFileFrame,
		Backup = GraphFileFrame
	}

	/// <summary>
	/// The frame name the SR/SRP setup passes to ChangeEquation: the contacted logger's realtime
	/// frame.
	/// </summary>
	public static class FileFrameKey
	{
		public const BaseLoggerFileFrameKey eqpSR = BaseLoggerFileFrameKey.RealtimeFileFrame;
	}

	
	/// <summary>
	/// Incapable means the logger cannot do realtime at all. It is not the same as Off.
	/// </summary>
	public enum BaseLoggerRealtimeKey : int
	{
		Off = 0,
		On = 1,
		Incapable = 2,
		Paused = 3,

		/// <summary>
		/// Names the callers use for the same states. A setup dialog suspends realtime and leaves
		/// NoChange when it has nothing to decide; closing a logger turns realtime off.
		/// </summary>
		Enabled = On, xIsRealtiming = On,
		Disabled = Off, NotRealtiming = Off, xRealtimeCapable = Off, Yes = Off, StandaloneAllowed = Off, Stop = Off, RTCLOSE = Off, Null = Off,
		Unsupported = Incapable, No = Incapable, StandaloneDenied = Incapable,
		Suspended = Paused, NoChange = Paused
	}

	public enum BaseLoggerAccessibilityKey : int
	{
		Accessible = 0,
		Inaccessible = 1
	}

	public enum BaseLoggerEventKey : int
	{
		UnknownEvent = 0,
		ContactEvent = 1,
		BackupEvent = 2,
		EditEvent = 3,
		ClearEvent = 4,
		CloseEvent = 5,
		MaximizeRealtimeEvent = 6,
		StartRealtimeEvent = 7,
		StopRealtimeEvent = 8,
		SetupOKEvent = 9,
		SetupApplyEvent = 10,
		SetupCancelEvent = 11,
		HelpEvent = 12,
		ClickEvent = 13,
		IconifyEvent = 14,
		GetChannelStatusEvent = 15,
		SetupVChannelWizardEvent = 16,

		/// <summary>
		/// Names the setup dialogs of the drivers use for their buttons.
		/// </summary>
		OK = SetupOKEvent, ButtonOK = SetupOKEvent, ClickOkBtn = SetupOKEvent, SetupOK = SetupOKEvent, SetupScreenOk = SetupOKEvent,
		Apply = SetupApplyEvent, ButtonApply = SetupApplyEvent, ClickApplyBtn = SetupApplyEvent, SetupApply = SetupApplyEvent, ApplyTheChange = SetupApplyEvent,
		Cancel = SetupCancelEvent, ButtonCancel = SetupCancelEvent, ClickCancelBtn = SetupCancelEvent, SetupCancel = SetupCancelEvent, SetupScreenCancel = SetupCancelEvent,
		Help = HelpEvent, ButtonHelp = HelpEvent, ClickHelpBtn = HelpEvent, SetupHelp = HelpEvent, SetupScreenHelp = HelpEvent,
		VirtualChannelWizard = SetupVChannelWizardEvent
	}

	/// <summary>
	/// Only SuccessResult means contact succeeded. Every other value names a distinct failure
	/// cause.
	/// </summary>
	public enum BaseContactResultKey : int
	{
		FailureResult = 0,
		SuccessResult = 1,
		MismatchResult = 2,
		UnparsedResult = 3,
		ExceptionResult = 4,
		NoLengthResult = 5,
		UninitializedResult = 6,
		NoIDResult = 7,

		/// <summary>
		/// Names the drivers and callers use for the same results. A serial number that differs
		/// from the one read before is a mismatch; a contact without a logger name has no ID.
		/// </summary>
		Fail = FailureResult, Failed = FailureResult, ContactFailure = FailureResult, ResponseFail = FailureResult, ctError_Unknown = FailureResult,
		Success = SuccessResult, ContactSuccess = SuccessResult, ResponseSuccess = SuccessResult, ctSuccess = SuccessResult,
		ResponseMismatch = MismatchResult, UnrecognisedFailure = MismatchResult, LoggerSNUnmatch = MismatchResult, LoggerSNChanged = MismatchResult, ctError_SNUnmatch = MismatchResult,
		ParsingFailure = UnparsedResult,
		Exception = ExceptionResult, CatchException = ExceptionResult, ContactExceptionCaught = ExceptionResult, GeneralException = ExceptionResult, ctError_Exception = ExceptionResult,
		XMLLength = NoLengthResult, RawMode = NoLengthResult,
		EquationFail = UninitializedResult, ParseInitializationFailed = UninitializedResult,
		SerialNumber = NoIDResult,

		/// <summary>
		/// The user cancelled the retries.
		/// </summary>
		Cancelled = 8
	}

}
