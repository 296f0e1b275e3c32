/*
 * Holds one modem's connection settings as public fields that any caller can overwrite; the
 * constructor fills every field with a default.
 */
using System.Windows.Forms;
using ACR.SerialConnection;
 namespace ACR.SerialConnection
{
	internal class CModem
	{
		//Declare fields
		public string EscapeString; //modem escape string
		public string InitString;
		public string AttentionCode;
		public string DialPrefix;
		public int TimeOut;
		public string HangupString;
		public string FlowControl;
		public string ErrorControl;
		public string Compression;
		public string SiteDescription;
		public string PhoneString;
		public string SetupString;
		public bool IsConnected;
		public int BaudRate;
		public DetectModemOptionsKey DetectModemOptions;
		/// <summary>
		/// Every field is assigned here, so a new instance never holds a null string.
		/// </summary>
		public CModem()
		{
			//Set the default settings
			EscapeString = "+++";
			InitString = "&F1 V0 X0";
			AttentionCode = "AT";
			DialPrefix = "DT";
			TimeOut = 45;
			HangupString = "H0";
			// Empty rather than null, so these three options can be concatenated or compared
			// without a null check.
			FlowControl = string.Empty;
			ErrorControl = string.Empty;
			Compression = string.Empty;
			SiteDescription = "A site";
			PhoneString = "12345";
			IsConnected = false;
			SetupString = "X0 E1 Q0 &B1 &C1 &D2 &M0 &K0";
			// Zero stays until a caller sets a real rate.
			BaudRate = 0;
			DetectModemOptions = DetectModemOptionsKey.Port_Is_Available;
		} //New
	} //CModem
} //namespace
