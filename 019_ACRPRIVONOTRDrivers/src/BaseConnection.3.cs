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
		SettingLarge = 5
	}

	public enum BaseConnectionImageIndexKey : int
	{
		Default = 0,
		Logo = 1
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
