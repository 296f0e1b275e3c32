using System.Resources;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRFileFrames;

namespace ACR.PRIVONO.TRDrivers
{
	// ENUMERATIONS
	public enum BaseConnectionIconIndexKey : int
	{
		/// <summary>
		/// Small icons take 0 to 2 and large icons 3 to 5, so each large value is the matching
		/// small value plus 3.
		/// </summary>
		Default = 0,
		Busy = 1,
		Setting = 2,
		DefaultLarge = 3,
		BusyLarge = 4,
		SettingLarge = 5,

		/// <summary>
		/// Names the drivers and callers use for the same icons. Tree nodes take the small icons,
		/// the page buttons the large ones.
		/// </summary>
		Small = Default, Small_Busy = Busy, Small_Adjust = Setting, Large = DefaultLarge, Large_Busy = BusyLarge, Large_Adjust = SettingLarge,
		SmallBusy = Busy, SmallSetting = Setting, LargeBusy = BusyLarge, LargeSetting = SettingLarge,
		DRIVER = Default, DRIVER_BUSY = Busy, DRIVER_SETTING = Setting, LARGE_DRIVER = DefaultLarge, LARGE_DRIVER_BUSY = BusyLarge, LARGE_DRIVER_SETTING = SettingLarge,
		notsel_op00 = Default, notsel_op01 = Busy, notsel_op11 = Setting, sel_op00 = DefaultLarge, sel_op01 = BusyLarge, sel_op11 = SettingLarge,
		Conn = Default, ZeroIndex = Default, Application = Default, Instrument = Default,
		ENABLE_ICON = Default, SMALL_ICON = DefaultLarge, Ready = Default, PageReady = DefaultLarge, AllFinished = Default, Closed = DefaultLarge,
		Selected = DefaultLarge, BusyNotScanning = Default, SelectList = Default, PageIdle = DefaultLarge, Connected = Default, ButtonGreenLight = DefaultLarge,
		ConnectionOpenA = Busy, ConnectionOpenB = BusyLarge, Scanning = Busy, PageScanning = BusyLarge, BusyScanning = Busy, Error = BusyLarge,

		/// <summary>
		/// A connection whose retries failed and its page button have no icon of their own.
		/// </summary>
		ConnFail = 6,
		ButtonRedLight = 7
	}

	public enum BaseConnectionImageIndexKey : int
	{
		Default = 0,
		Logo = 1,
		DisplaySmall = Default,
		BottomLogo = Logo
	}

	public enum BaseConnectionEventKey : int
	{
		UnknownEvent = 0,
		ScanEvent = 1,
		CloseEvent = 2,
		EditSettingsEvent = 3,
		AddNewSettingsEvent = 4,
		RefreshEvent = 5,
		ApplySystemSettingsEvent = 6,
		ClickEvent = 7,
		IconifyEvent = 8
	}

}
