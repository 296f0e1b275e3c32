using System.Resources;
using System.Windows.Forms;

namespace ACR.PRIVONO.TRDrivers
{
	// ENUMS
	public enum UsbLimitationKey : int
	{
		NoLimitation = 0,
		Unidentifiable = 1,
		Unwatchable = 2
	}

	public enum ControlKey : int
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
		SortCheck0 = 20
	}


	// STRUCTURES
	public struct EntryInfo
	{
		public string TagName;
		public string Header;
		public string Prompt;
		/// <summary>
		/// Holds a ControlKey value stored as an int.
		/// </summary>
		public int Control;
		public string Options;
		public string Value;
	}
}
