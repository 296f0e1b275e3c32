using System.Resources;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TRDrivers
{
	// ENUMS
	public enum UsbLimitationKey : int
	{
		NoLimitation = 0,
		Unidentifiable = 1,
		Unwatchable = 2,
		neither = NoLimitation,

		/// <summary>
		/// Communications first tries the Max1 drivers, which know a device by its ID, and then
		/// the MaxMulti drivers on every port.
		/// </summary>
		Max1 = 3,
		MaxMulti = 4
	}

	public enum ConnectionEditControlKey : int
	{
		None = 0,
		Box = 1,
		List = 2,
		IndexedList = 3,
		GraySpace = 4,
		TitleSpace = 5,
		TabPageInfo = 6,
		
		/// <summary>
		/// Value 9 is not used, so the sort checks start at 10.
		/// </summary>
		TransferList = 7,
		PreferredList = 8,
		
		/// <summary>
		/// SortCheck1 to SortCheck9 are 11 to 19, and SortCheck0 comes last at 20, not at 10.
		/// </summary>
		NonSortCheck = 10,
		SortCheck1 = 11,
		SortCheck2 = 12,
		SortCheck3 = 13,
		SortCheck4 = 14,
		SortCheck5 = 15,
		SortCheck6 = 16,
		SortCheck7 = 17,
		SortCheck8 = 18,
		SortCheck9 = 19,
		SortCheck0 = 20,

		/// <summary>
		/// Names BaseConnection uses: grid heads open a section and hold no value of their own, a
		/// fixed list holds a network's loggers, a string list the preferred loggers and a toggle
		/// the exclusive flag.
		/// </summary>
		Nothing = None,
		GridSingle = GraySpace,
		GridCombo = TitleSpace,
		GridMulti = TabPageInfo,
		FixedList = TransferList,
		StringList = PreferredList,
		Toggle = NonSortCheck
	}


	/// <summary>
	/// The priority the SRP status display passes to PromptMsg for its error messages.
	/// </summary>
	public static class MessageTypeKey
	{
		public const OutputKey ERROR_MSG = OutputKey.ErrorOutput;
	}

	/// <summary>
	/// Logger type numbers a driver keeps in BaseLogger.LoggerType: 2000 while the variant is
	/// unknown (the IR logger is 2001).
	/// </summary>
	public static class LoggerVariantType
	{
		public const int UnknownLogger = 2000;
		public const int SmartReaderPlus_FA = 2002;
	}


	// STRUCTURES
	public struct EntryInfo
	{
		public string TagName;
		public string Header;
		public string Prompt;
		/// <summary>
		/// Holds a ConnectionEditControlKey value stored as an int.
		/// </summary>
		public int Control;
		public string Options;
		public string Value;
	}
}
