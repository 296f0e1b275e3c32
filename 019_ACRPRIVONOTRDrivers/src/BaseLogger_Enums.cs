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
		SettingLarge = 5
	}

	public enum BaseLoggerImageIndexKey : int
	{
		Default = 0,
		Logo = 1
	}

	public enum BaseLoggerFileFrameKey : int
	{
		RealtimeFileFrame = 0,
		GraphFileFrame = 1,
		RealtimeCloneFileFrame = 2
	}

	
	/// <summary>
	/// Incapable means the logger cannot do realtime at all. It is not the same as Off.
	/// </summary>
	public enum BaseLoggerRealtimeKey : int
	{
		Off = 0,
		On = 1,
		Incapable = 2,
		Paused = 3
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
		SetupVChannelWizardEvent = 16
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
		NoIDResult = 7
	}

}
