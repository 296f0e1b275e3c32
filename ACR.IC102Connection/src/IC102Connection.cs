/*
 * Drives an IC102 cable, a USB device that is reached either as a virtual COM port through
 * System.IO.Ports.SerialPort or directly through the native ftd2xx library. Which path is used
 * depends on ConnIDInfo.DeviceUse, and SetModeVCPUSB reads that mode from the device's registry
 * ConfigData value. GetAvailable enumerates the attached cables and rebuilds the static
 * m_portlist, which every instance shares and which UpdateStaticList refreshes after each handle
 * change. Contact, ContactSuppressFailMsg and TestLineSpeed each open or configure the port, write
 * a request, then poll for a reply of the requested length under the response-delay and timeout
 * settings. The settings travel as XML through GetConnInfo/SetConnInfo and
 * GetDeviceInfo/SetDeviceInfo.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Collections;
using System.Xml;
using System.Threading;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRDrivers;

namespace ACR.IC102Connection
{
	/// <summary>
	/// Summary description for ACR.IC102Connection
	/// </summary>
	public class IC102Connection : BaseConnection
	{
		// =============================== DLL Import FTDI ==========================================
		// FTDI function prototype
		[DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_ListDevices(ref int count, ref int dummy, FTDeviceFlag dwFlags);
		/// <summary>
		/// Overload used with FT_LIST_BY_INDEX to fetch a device's location ID into a uint.
		/// </summary>
		[DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_ListDevices(int index, ref uint location, FTDeviceFlag dwFlags);
		/// <summary>
		/// Overload used with FT_LIST_BY_INDEX plus FT_OPEN_BY_DESCRIPTION or
		/// FT_OPEN_BY_SERIAL_NUMBER, which selects whether the description or the serial number is
		/// written into the StringBuilder.
		/// </summary>
		[DllImport("ftd2xx.dll", CharSet = CharSet.Auto)]
		private static extern FT_STATUS FT_ListDevices(int index, StringBuilder array, FTDeviceFlag dwFlags);
		/// <summary>
		/// Opens by zero-based device index; this class opens devices by serial number through
		/// FT_OpenEx instead.
		/// </summary>
		[DllImport("ftd2xx.dll", CharSet = CharSet.Auto)]
		private static extern FT_STATUS FT_Open(int iDevice, out IntPtr ftHandle);
		/// <summary>
		/// DeviceSN must be the ASCII bytes of the serial number (see StringToByteArray) when
		/// FT_OPEN_BY_SERIAL_NUMBER is passed; the handle comes back through ftHandle and stays
		/// zero on failure.
		/// </summary>
		[DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_OpenEx(Byte[] DeviceSN, FTDeviceFlag dwFlag, out IntPtr ftHandle);
		[DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_Close(IntPtr ftHandle);
		/// <summary>
		/// Reads up to dwBytesToRead bytes; the count actually read is returned through
		/// lpdwBytesReturned, which the receive loops use to advance their buffer offset.
		/// </summary>
		[DllImport("ftd2xx.dll", CharSet = CharSet.Auto)]
		private static extern FT_STATUS FT_Read(IntPtr ftHandle, byte[] lpBuffer, int dwBytesToRead,ref int lpdwBytesReturned);
		[DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_Write(IntPtr ftHandle, byte[] lpBuffer, int dwBytesToWrite, ref int intlpdwBytesWritten);
		[DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_SetTimeouts(IntPtr ftHandle, int dwReadTimeout, int dwWriteTimeout); 
		/// <summary>
		/// Reports how many received bytes are waiting, so the receive loops can read exactly that
		/// many without blocking.
		/// </summary>
		[DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_GetQueueStatus(IntPtr ftHandle, ref int lpdwAmountInRxQueue); 
		[DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_GetDeviceInfo(IntPtr ftHandle, ref uint pftType, ref uint lpdwID, StringBuilder pcSerialNumber, StringBuilder pcDescription, ref int pvDummy); 		
		/// <summary>
		/// Clears the receive and/or transmit queues; the callers clear both before each write so
		/// stale bytes from an earlier exchange are not counted as reply.
		/// </summary>
		[DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_Purge(IntPtr ftHandle, FTPurgeFlag dwMask);
		[DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_SetBaudRate(IntPtr ftHandle, Int32 dwBaudRate);
		/// <summary>
		/// Sets the driver's USB in and out transfer sizes in bytes.
		/// </summary>
		[DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_SetUSBParameters(IntPtr ftHandle, int dwInTransferSize, int dwOutTransferSize);
		/// <summary>
		/// Sets how often the driver retries resetting a stalled pipe.
		/// </summary>
		[DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_SetResetPipeRetryCount(IntPtr ftHandle, int dwCount);
		[DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_CyclePort(IntPtr ftHandle);
		//------------------------------ end of DLL Import FTDI --------------------------------------------

		// do not localize strings in enums or the settings.
		// ============================= START Internal Variables ================================
		static internal System.Globalization.CultureInfo CultureInfo = Thread.CurrentThread.CurrentCulture; 
		/// <summary>
		/// Looks up localized messages, icons and XML headers from the LocString resources in this
		/// assembly; callers pass InvariantCulture for the log key text and the current culture for
		/// the displayed text.
		/// </summary>
		static internal ResourceManager Resources = new ResourceManager("ACR.IC102Connection.LocString", Assembly.GetExecutingAssembly());
		/// <summary>
		/// Created lazily by InitSerialPortProp and used only when DeviceUse is UseVCP;
		/// OpenConnection and CloseConnection assume it already exists.
		/// </summary>
		internal SerialPort m_SerialPort = null;
		/// <summary>
		/// Cache of every enumerated cable, shared by all instances; GetAvailable rebuilds it and
		/// UpdateStaticList swaps in this instance's ConnIDInfo by serial number so other instances
		/// see the current handle.
		/// </summary>
		static internal ArrayList m_portlist = new ArrayList();
		/// <summary>
		/// A higher baud rate applied only for the receive phase of ContactSuppressFailMsg in a
		/// backup session over USB direct; zero disables it, and ContactSuppressFailMsg resets it
		/// to zero after every call.
		/// </summary>
		internal int m_AdvBaudRate = 0;
		/// <summary>
		/// The receive length the USB transfer size was last sized for, so FT_SetUSBParameters is
		/// re-issued only when a different length is requested.
		/// </summary>
		internal int m_expectreturnlen = 0;
		// ============================= END Internal Variables ================================

		// ============================== start classes ========================================
		// ****************** class CDevice ********************
		internal class CDevice
		{
			// ------------------ start properties -----------------------
			public DeviceUseKey DeviceUse
			{
				// Holds whether the cable is driven as a virtual COM port or through direct USB;
				// new CDevice objects start as UseVCP.
				get
				{
					return m_DeviceUse;
				}
				set
				{
					m_DeviceUse = value;
				}
			}
			// ------------------ end properties -------------------------

			// ====================== start fields ======================
			protected DeviceUseKey	m_DeviceUse = DeviceUseKey.UseVCP;
			// ====================== end fields ========================
		}
		// ***************** class CPortSort **********
		internal class CPortSort: IComparer
		{
			/// <summary>
			/// Orders connection infos by ascending Port number; both arguments must be
			/// IC102ConnectionIDInfo or the cast throws.
			/// </summary>
			public int Compare(object x, object y)
			{
				return ((IC102ConnectionIDInfo)x).Port.CompareTo(((IC102ConnectionIDInfo)y).Port);
			}
		}
		// ================================ end classes ========================================
	   
		// ================================= start enums ========================================
		// FTDI FT_FLAGS
		[Flags]
		private enum FTDeviceFlag: uint 
		{
			/// <summary>
			/// The three FT_LIST_* values select what FT_ListDevices returns and are ORed with an
			/// FT_OPEN_BY_* value to pick the string kind, e.g. FT_LIST_BY_INDEX |
			/// FT_OPEN_BY_SERIAL_NUMBER.
			/// </summary>
			FT_LIST_NUMBER_ONLY = 0x80000000,
			FT_LIST_BY_INDEX	= 0x40000000,
			FT_LIST_ALL			= 0x20000000,
			FT_OPEN_BY_SERIAL_NUMBER	= 1,
			FT_OPEN_BY_DESCRIPTION	= 2,
			FT_OPEN_BY_LOCATION		= 4,
		}

		// FTDI FT_PURGEFLAGS
		[Flags]
		private enum FTPurgeFlag: uint
		{
			/// <summary>
			/// Combined as FT_PURGE_RX | FT_PURGE_TX to clear both directions in one FT_Purge call.
			/// </summary>
			FT_PURGE_RX	= 1,
			FT_PURGE_TX	= 2,
		}

		// FTDI FT_STATUS
		public enum FT_STATUS
		{
			/// <summary>
			/// Every ftd2xx call returns one of these codes; the code here treats anything but
			/// FT_OK as failure, and GetUSBDeviceInfo additionally retries on FT_INVALID_HANDLE.
			/// </summary>
			FT_OK = 0,
			FT_INVALID_HANDLE = 1,
			FT_DEVICE_NOT_FOUND = 2,
			FT_DEVICE_NOT_OPENED = 3,
			FT_IO_ERROR = 4,
			FT_INSUFFICIENT_RESOURCES = 5,
			FT_INVALID_PARAMETER = 6,
			FT_INVALID_BAUD_RATE = 7,
			FT_DEVICE_NOT_OPENED_FOR_ERASE = 8,
			FT_DEVICE_NOT_OPENED_FOR_WRITE = 9,
			FT_FAILED_TO_WRITE_DEVICE = 10,
			FT_EEPROM_READ_FAILED = 11,
			FT_EEPROM_WRITE_FAILED = 12,
			FT_EEPROM_ERASE_FAILED = 13,
			FT_EEPROM_NOT_PRESENT = 14,
			FT_EEPROM_NOT_PROGRAMMED = 15,
			FT_INVALID_ARGS = 16,
			FT_NOT_SUPPORTED = 17,
			FT_OTHER_ERROR = 18,
			FT_DEVICE_LIST_NOT_READY = 19,
		};
		// =============================== end enums ==============================================

		// ============================== start delegates ================================
		private delegate void SetIconIndicesDelegate();
		// ============================== end delegates ================================

		// ========================= start constructors and destructors =========================
		public IC102Connection()
		{
			// Default instance: points at COM1 in virtual COM port mode with a 12000 ms overall
			// timeout, before any device has been enumerated.
			IsBackupSession = false;
			ConnIDInfo = new IC102ConnectionIDInfo();

			ConnIDInfo.Port = 1;
			ConnIDInfo.Description = "COM1";
			// A fresh CDevice makes the default mode UseVCP.
			ConnIDInfo.DeviceInfo = new CDevice();
			ResponseDelay = 1000;
			BackupResponseDelay = 1000;
			InterCharDelay = 0;
			BackupInterCharDelay = 0;
			TimeOut = 12000;  //12 seconds
		}

		/// <summary>
		/// Takes an info built elsewhere, usually by GetAvailable or GetConnection; passing another
		/// BaseConnectionIDInfo subtype throws InvalidCastException.
		/// </summary>
		public IC102Connection(BaseConnectionIDInfo argConnectionIDInfo)
		{
			ConnIDInfo = (IC102ConnectionIDInfo)argConnectionIDInfo;
			IsBackupSession = false;
			// Re-reads the VCP/USB mode from the registry so the instance follows the device's
			// current ConfigData instead of a stored value.
			SetModeVCPUSB(ConnIDInfo, ConnIDInfo.DeviceUse);
			ResponseDelay = 1000;
			BackupResponseDelay = 1000;
			InterCharDelay = 0;
			BackupInterCharDelay = 0;
			TimeOut = 10 * 1000;  //10 seconds
		}
		// ========================= end constructors and destructors =========================

		// ===================================== start properties ================================
		public override bool IsConnectionOpen
		{
			// VCP mode reports the SerialPort's own state; USB mode counts the connection as open
			// whenever a nonzero ftd2xx handle is stored, without asking the driver.
			get
			{
				string excptLbl = "";
				try
				{
					excptLbl = " : " + ConnIDInfo.ConnectionName;
					if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
					{
						if (m_SerialPort != null)
						{
							return m_SerialPort.IsOpen;
						}
					else
						{
							return false;
						}
					}
					else
					{
						// The numeric equivalent of the file handle for the win32 file
						return ((int)ConnIDInfo.USBHandle) != 0 ? true : false;
					}
				}
				catch (Exception ex)
				{
					Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + excptLbl, MethodBase.GetCurrentMethod().DeclaringType.Name);
				}
				return false;
			}
		}
		
		/// <summary>
		/// Typed view over the base class's m_ConnectionIDInfo; reading it casts, so the stored
		/// object must be an IC102ConnectionIDInfo.
		/// </summary>
		internal IC102ConnectionIDInfo ConnIDInfo
		{
			set
			{
				m_ConnectionIDInfo = value;
			}
			get
			{
				return (IC102ConnectionIDInfo)m_ConnectionIDInfo;
			}
		}
		
		/// <summary>
		/// Must be set before each ContactSuppressFailMsg call that should use it, because that
		/// method clears it on exit.
		/// </summary>
		public int AdvBaudRate
		{
			set
			{
				m_AdvBaudRate = value;
			}
			get
			{
				return m_AdvBaudRate;
			}
		}
		// ===================================== end properties ================================

		// ========================= statrt methods =============================
		private bool InitIC102Prop()
		{
			// Opens the USB handle if none is stored, then applies baud rate, transfer sizes and
			// pipe retry count; any failing step closes the handle, zeroes it and refreshes
			// m_portlist so later calls see it as closed. Returns true only when every step
			// succeeded.
			bool returnValue = false;
			try
			{
				FT_STATUS ftStatus;
				bool usbBusy = false;
				IntPtr handle;
				// check if port is busy by other process
				if (ConnIDInfo.USBHandle.ToInt32() == 0)
				{
					// The handle is stored even when FT_OpenEx fails, in which case it stays zero
					// and the early return below leaves the connection closed.
					handle = System.IntPtr.Zero;
					byte[] busys = StringToByteArray(ConnIDInfo.SerialNumber);
					ftStatus = FT_OpenEx(busys, FTDeviceFlag.FT_OPEN_BY_SERIAL_NUMBER, out handle);
					ConnIDInfo.USBHandle = handle;
					UpdateStaticList();
					if (ftStatus != FT_STATUS.FT_OK)
					{
						return false;
					}
					Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName,
						Resources.GetString("MsgPortOpened", CultureInfo.InvariantCulture),
						Resources.GetString("MsgPortOpened", CultureInfo));
				}
				else//already opened in this session
				{
					// An already open handle only gets its baud rate refreshed; the transfer sizes
					// and retry count from the first open are kept.
					usbBusy = true;
				}
				ftStatus = FT_SetBaudRate(ConnIDInfo.USBHandle, BaudRate);
				if (ftStatus != FT_STATUS.FT_OK)
				{
					Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName,
						Resources.GetString("MsgPortOpened", CultureInfo.InvariantCulture), 
						Resources.GetString("PortNotAvailable", CultureInfo));
					FT_Close(ConnIDInfo.USBHandle);
					ConnIDInfo.USBHandle = IntPtr.Zero;
					UpdateStaticList();
					return false;
				}
				if (!usbBusy)
				{
					// 0x10000 and 4096 are the in and out transfer sizes in bytes; Contact later
					// resizes the in size to fit the expected reply.
					ftStatus = FT_SetUSBParameters(ConnIDInfo.USBHandle, 0x10000, 4096);
					if (ftStatus != FT_STATUS.FT_OK)
					{
						Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName,
							Resources.GetString("MsgPortOpened", CultureInfo.InvariantCulture),
							Resources.GetString("PortNotAvailable", CultureInfo));
						FT_Close(ConnIDInfo.USBHandle);
						ConnIDInfo.USBHandle = new IntPtr(0);
						UpdateStaticList();
						return false;
					}
					// Asks the driver to retry a stalled pipe reset up to 100 times.
					ftStatus = FT_SetResetPipeRetryCount(ConnIDInfo.USBHandle, 100);
					if (ftStatus != FT_STATUS.FT_OK)
					{
						Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName,
							Resources.GetString("MsgPortOpened", CultureInfo.InvariantCulture),
							Resources.GetString("PortNotAvailable", CultureInfo));
						FT_Close(ConnIDInfo.USBHandle);
						ConnIDInfo.USBHandle = IntPtr.Zero;
						UpdateStaticList();
						return false;
					}
				}
				returnValue = true;
				return returnValue;
			}
			catch
			{
				return returnValue;
			}
		}

		private void UpdateIC102Prop()
		{
			// Re-applies baud rate, transfer sizes and pipe retry count to an open USB handle
			// after SetConnInfo changes settings; with no handle it does nothing, and exceptions
			// are swallowed so a settings change never throws.
			try
			{
				FT_STATUS ftStatus;
				//Baud rate can be changed at any time.
				if (ConnIDInfo.USBHandle.ToInt32() != 0)
				{
					ftStatus = FT_SetBaudRate(ConnIDInfo.USBHandle, BaudRate);
					if (ftStatus != FT_STATUS.FT_OK)
					{
						Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName,
							Resources.GetString("MsgPortOpened", CultureInfo.InvariantCulture),
							Resources.GetString("PortNotAvailable", CultureInfo));
						FT_Close(ConnIDInfo.USBHandle);
						ConnIDInfo.USBHandle = IntPtr.Zero;
						UpdateStaticList();
						return;
					}

					ftStatus = FT_SetUSBParameters(ConnIDInfo.USBHandle, 0x10000, 4096);
					if (ftStatus != FT_STATUS.FT_OK)
					{
						Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName,
							Resources.GetString("MsgPortOpened", CultureInfo.InvariantCulture),
							Resources.GetString("PortNotAvailable", CultureInfo));
						FT_Close(ConnIDInfo.USBHandle);
						ConnIDInfo.USBHandle = new IntPtr(0);
						UpdateStaticList();
						return;
					}

					ftStatus = FT_SetResetPipeRetryCount(ConnIDInfo.USBHandle, 100);
					if (ftStatus != FT_STATUS.FT_OK)
					{
						Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName,
							Resources.GetString("MsgPortOpened", CultureInfo.InvariantCulture),
							Resources.GetString("PortNotAvailable", CultureInfo));
						FT_Close(ConnIDInfo.USBHandle);
						ConnIDInfo.USBHandle = IntPtr.Zero;
						UpdateStaticList();
						return;
					}
				}
			}
			catch
			{
			}
		}

		private void InitSerialPortProp()
		{
			// Creates the SerialPort on first use and copies the current settings into it as 8
			// data bits, no parity, one stop bit, with DTR and RTS raised.
			string excptLbl = "";
			try
			{
				excptLbl = " : " + ConnIDInfo.ConnectionName;
				if (m_SerialPort == null)
				{
					m_SerialPort = new SerialPort();
				}
				// SerialPort refuses a PortName change while open, so the name is only set on a
				// closed port.
				if (!m_SerialPort.IsOpen)
				{
					//comport is becomming COM29~COM30. it is too wide.
					//Therefore just only the case of closed port
					m_SerialPort.PortName = String.Format("COM{0}", ConnIDInfo.Port);
				}
				m_SerialPort.Parity = Parity.None;
				m_SerialPort.StopBits = StopBits.One;
				m_SerialPort.DataBits = 8;
				m_SerialPort.BaudRate = BaudRate;
				// These timeouts are overwritten by the Contact methods, which use the response
				// delay for reads and 60000 ms for writes.
				m_SerialPort.ReadTimeout = TimeOut;
				m_SerialPort.WriteTimeout = TimeOut;
				m_SerialPort.DtrEnable = true;
				m_SerialPort.RtsEnable = true;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + excptLbl, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		internal void UpdateSerialPortProp()
		{
			// Same settings as InitSerialPortProp but never creates the port and never touches the
			// port name, so it is safe to call while the port is open.
			if (m_SerialPort != null)
			{
				m_SerialPort.Parity = Parity.None;
				m_SerialPort.StopBits = StopBits.One;
				m_SerialPort.DataBits = 8;
				m_SerialPort.BaudRate = BaudRate;
				m_SerialPort.ReadTimeout = TimeOut;
				m_SerialPort.WriteTimeout = TimeOut;
				m_SerialPort.DtrEnable = true;
				m_SerialPort.RtsEnable = true;
			}
		}

		private static int SN2PortNumber(string SN)
		{
			// Maps a cable serial number to its COM port number through the FTDIBUS registry key;
			// returns 1 when the key or PortName value is missing or not a number.
			int returnValue = 1;
			try
			{
				string key = "";
				string portname = "";
				// The key name is the serial number followed by the letter A, under the 0000
				// instance.
				key = string.Format(@"SYSTEM\CurrentControlSet\Enum\FTDIBUS\VID_0403+PID_E540+{0}A\0000\Device Parameters", SN);
				RegistryKey localKey = Registry.LocalMachine.OpenSubKey(key);
				if (localKey != null)
				{
					portname = (String)localKey.GetValue("PortName");
					localKey.Close();
					if (portname != null)
					{
						// "COM7" becomes "7" and parses to 7.
						portname = portname.Replace("COM","");
						returnValue = int.Parse(portname);
						return returnValue;
					}
					return returnValue;
				}
				return returnValue;
			}
			catch
			{
				return returnValue;
			}
		}
		
		internal static bool GetUSBDeviceInfo(int index, out IC102ConnectionIDInfo info)
		{
			// Enumerates the cable at a zero-based index and fills info with its description,
			// serial number, COM port and connection name; returns true only for devices whose
			// description contains " IC102" after at least one leading character.
			info = new IC102ConnectionIDInfo();
			try
			{
				info.USBHandle = System.IntPtr.Zero;
				// These initial values are overwritten from the driver once the device is read
				// successfully.
				info.Description = String.Format("IC102 cable#{0}", index + 1);
				info.DeviceName = info.Description;
				info.SerialNumber = String.Format("12345-{0}", index + 1);
				info.Port = index;
				info.Index = index;
				info.Device = DeviceKey.IC102;
				info.IsAvailable = true;
				info.DeviceInfo = new CDevice();
				info.LocationID = 0;
				FT_STATUS status;
				int retry = 5;
				StringBuilder array = new StringBuilder();
				bool success = false;
				// FT_INVALID_HANDLE is retried up to five times one second apart, which can add up
				// to about five seconds; any other non-OK status gives up immediately.
				for (int i = 0; i < retry; i++)
				{
					status = FT_ListDevices(index, array, FTDeviceFlag.FT_LIST_BY_INDEX | FTDeviceFlag.FT_OPEN_BY_DESCRIPTION);
					switch (status)
					{
						case FT_STATUS.FT_INVALID_HANDLE:
							System.Threading.Thread.Sleep(1000);
							continue;
						case FT_STATUS.FT_OK:
							success = true;
							break;
						default:
							return false;
					}
					if (success) break;
				}
				if (!success) return false;
				// The returned text is turned into UTF-16 bytes, cut at the first zero byte, and
				// the bytes before it are read as ASCII.
				Byte[] bytes = new System.Text.UnicodeEncoding().GetBytes(array.ToString());

				int lastIndex = 0;
				for (; lastIndex < bytes.Length; lastIndex++)
				{
					if (bytes[lastIndex] == 0)
					{
						break;
					}
				}
				Byte[] serialArray = new Byte[lastIndex];
				System.Array.Copy(bytes, 0, serialArray, 0, lastIndex);
				info.Description = System.Text.Encoding.ASCII.GetString(serialArray);

				bool returnv = false;
				// The description must be longer than 8 characters and contain " IC102" after
				// index 0: "blue ACR IC102" gives start 8 and a description of "IC102".
				if (info.Description != null && info.Description.Length > 8)
				{
					// seek start of ACR IC102
					int start = info.Description.IndexOf(" IC102");

					//must above 0 because of "blue ACR IC102"
					if (start > 0)
					{
						info.Description = info.Description.Substring(start + 1);

						// The same index is queried again, this time for the serial number,
						// reusing the StringBuilder; the text is cut at the first NUL character.
						status = FT_ListDevices(index, array, FTDeviceFlag.FT_LIST_BY_INDEX | FTDeviceFlag.FT_OPEN_BY_SERIAL_NUMBER);
						bytes = new System.Text.UnicodeEncoding().GetBytes(array.ToString());
						info.SerialNumber = System.Text.Encoding.ASCII.GetString(bytes);
						if (info.SerialNumber.IndexOf("\0") >= 0)
						{
							info.SerialNumber = info.SerialNumber.Substring(0, info.SerialNumber.IndexOf("\0"));
						}
						info.DeviceName = info.Description;
						// The connection name is the trimmed description, a space, and the serial
						// number.
						info.ConnectionName = String.Format("{0} {1}", info.Description, info.SerialNumber);
						info.Port = SN2PortNumber(info.SerialNumber);

						// If settings rows are stored under the COM-port name instead, they are
						// renamed to this connection name and a matching site is moved as well,
						// with a status message when the site rename succeeds.
						string improperConnectionName = info.ConnectionName;
						string properConnectionName = (string)("COM" + info.Port.ToString());
						string improperSiteName = "";
						if (GetIsUsingImproperName(ref improperSiteName, improperConnectionName, properConnectionName))
						{
							if (ConfigureProperConnName(improperConnectionName, properConnectionName))
							{
								if (improperSiteName != null && improperSiteName.Length > 0)
								{
									if (ConfigureProperSiteName(improperConnectionName, improperSiteName))
									{
										Preferences.PrefsSingleton.PromptMsg(improperConnectionName, (string)(improperSiteName + " >>>>  >>>> " + improperConnectionName), OutputKey.OutputStatus);
									}
								}
							}
						}
						returnv = true;
					}
				}
				return returnv;
			}
			catch (Exception exc)
			{
				string excStr = exc.Message;
			}
			return false;
		}
		
		internal static int GetDeviceCount()
		{
			// Asks the driver for the number of attached devices; returns 0 when the call fails or
			// throws.
			int returnValue = 0;
			try
			{
				FT_STATUS status;
				int lpdwNumDevs = 0;
				int dummy = 0;
				status = FT_ListDevices(ref lpdwNumDevs, ref dummy, FTDeviceFlag.FT_LIST_NUMBER_ONLY);
				if (status == FT_STATUS.FT_OK)
				{
					return lpdwNumDevs;
				}
			}
			catch (Exception exc)
			{
				string excStr = exc.Message;
				returnValue = 0;
			}
			return returnValue;
		}
		
		internal static byte[] StringToByteArray(string StringToConvert)
		{
			//ASCIIEncoding.GetBytes Method 
			//Encodes all the characters in the specified String object into a sequence of bytes. 
			System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
			// Characters outside ASCII are encoded as '?' by ASCIIEncoding.
			return encoding.GetBytes(StringToConvert);
		}

		internal int GetModeVCPUSB(IC102ConnectionIDInfo ConnInfo, DeviceUseKey argDeviceUse, string deviceKeyPath, ref RegistryKey deviceKey, ref bool argIsUseMismatched, ref int configRematchedValue)
		{
			// Reads ConfigData for the device at deviceKeyPath and reports whether bit value 4
			// (set means virtual COM port, clear means USB direct) matches argDeviceUse. Returns
			// the stored value; when it does not match, argIsUseMismatched is set and
			// configRematchedValue holds the value with the bit corrected. The opened key is
			// handed back through deviceKey.
			int configData = 0;
			try
			{
				if (ConnInfo.SerialNumber != null && ConnInfo.SerialNumber.Length > 0)
				{
					deviceKey = Registry.LocalMachine.OpenSubKey(deviceKeyPath);
					if (deviceKey != null)
					{
						// A missing ConfigData value makes this cast throw; the catch reports it
						// and returns the value read so far.
						configData = (int)deviceKey.GetValue("ConfigData");
						configRematchedValue = configData;
						if (argDeviceUse == DeviceUseKey.UseVCP)
						{
							// Example: ConfigData 0x09 with UseVCP requested gives a rematched
							// value of 0x0D.
							if ((configData & 4) == 0)
							{
								//set the bit to use the virtual COM port
								configRematchedValue = configData | 0x00000004;
								argIsUseMismatched = true;
							}
						}
						else
						{
							// Example: ConfigData 0x0D with UseUSBDirect requested gives 0x09; the
							// mask also clears the top bit.
							if ((configData & 4) == 4)
							{
								//reset the bit to use USB direct
								configRematchedValue = configData & 0x7FFFFFFB;
								argIsUseMismatched = true;
							}
						}
					}
				}
				return configData;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + ": " + ConnInfo.ConnectionName, MethodBase.GetCurrentMethod().DeclaringType.Name);
				return configData;
			}
		}
		
		internal bool GetModeVCPUSBRevised(IC102ConnectionIDInfo ConnInfo, string deviceKeyPath, ref RegistryKey deviceKey)
		{
			// Sets ConnInfo.DeviceUse from bit value 4 of the device's ConfigData registry value;
			// returns true only when the serial number is set and the key exists.
			bool returnValue = false;
			try
			{
				int configData = 0;
				if (ConnInfo.SerialNumber != null && ConnInfo.SerialNumber.Length > 0)
				{
					deviceKey = Registry.LocalMachine.OpenSubKey(deviceKeyPath);
					if (deviceKey != null)
					{
						configData = (int)deviceKey.GetValue("ConfigData");
						if ((configData & 4) == 0)
						{
							ConnInfo.DeviceUse = DeviceUseKey.UseUSBDirect;
						}
						else
						{
							ConnInfo.DeviceUse = DeviceUseKey.UseVCP;
						}
						returnValue = true;
					}
				}
				return returnValue;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + ": " + ConnInfo.ConnectionName, MethodBase.GetCurrentMethod().DeclaringType.Name);
				return returnValue;
			}
		}

		internal void SetModeVCPUSB(IC102ConnectionIDInfo ConnInfo, DeviceUseKey argDeviceUse)
		{
			try
			{
				// Takes the mode from the registry and, when it differs from the mode the caller
				// expected, refreshes this instance's entry in m_portlist; errors are reported,
				// not thrown.
				RegistryKey localKey = null;
				// The USB enumeration key is addressed by the serial number under the device's
				// fixed vendor and product IDs.
				string deviceKeyPath = string.Format(@"SYSTEM\CurrentControlSet\Enum\USB\Vid_0403&Pid_e540\{0}\Device Parameters", ConnInfo.SerialNumber);
				if (GetModeVCPUSBRevised(ConnInfo, deviceKeyPath, ref localKey))
				{
					if (ConnInfo.DeviceUse != argDeviceUse)
					{
						argDeviceUse = ConnInfo.DeviceUse;
						UpdateStaticList();
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + ": " + ConnInfo.ConnectionName, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		
		// Update the static port list entry that has the serial number of this connection.
		internal void UpdateStaticList()
		{
			// Only the first entry with a matching serial number is replaced; when none matches,
			// the list is left unchanged.
			for (int i = 0; i < m_portlist.Count; i++)
			{
				if (((IC102ConnectionIDInfo)m_portlist[i]).SerialNumber == ConnIDInfo.SerialNumber)
				{
					m_portlist[i] = ConnIDInfo;
					break;
				}
			}
		}

		/// <summary>
		/// Sends sendlen characters and waits for exactly recvlen reply bytes, resending the
		/// request whenever the line stays silent for twice the response delay, until TimeOut
		/// milliseconds have passed since the first send. Returns true when at least recvlen bytes
		/// arrived; recvlen is then set to the count received and recvstr is filled. Each char must
		/// fit in a byte, or Convert.ToByte throws and the call returns false.
		/// </summary>
		public override bool Contact(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen)
		{
			CultureInfo CI = Thread.CurrentThread.CurrentCulture;             // current culture
			bool returnvalue = false;
			string excptLbl = "";
			try
			{
				excptLbl = " : " + ConnIDInfo.ConnectionName;
				FT_STATUS ftStatus = FT_STATUS.FT_OK;
				int maxTime = 0;
				// The 1000 extra bytes give slack beyond the requested lengths for a driver read.
				byte[] byteSendStr = new byte[sendlen + 1000];
				byte[] byteRecvStr = new byte[recvlen + 1000];
				byte[] byteRecvStrTmp = new byte[recvlen + 1000];
				int lpdwBytesReturned = 0;
				int lBytes;
				int rtnValue = 0;
				int queueTotal = 0;
				int ret = 0;
				int i;

				for (i = 0; i < sendlen; i++)
				{
					byteSendStr[i] = System.Convert.ToByte(sendstr[i]);
				}

				// VCP mode opens the port on first use; USB mode opens and configures the handle
				// through InitIC102Prop, whose result is not checked here.
				if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
				{
					InitSerialPortProp();
					if (!m_SerialPort.IsOpen)
					{
						m_SerialPort.Open();
						Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName,
							Resources.GetString("MsgPortOpened", CultureInfo.InvariantCulture),
							Resources.GetString("MsgPortOpened", CI));
					}
				}
				else
				{
					InitIC102Prop();
					
					//USB direct mode;
					//re-setup USB parameter when the expected receive length is difference from previous one.
					if (m_expectreturnlen != recvlen)
					{
						// Rounds the in transfer size up to whole 64-byte packets with two packets
						// spare: recvlen 100 gives (1 + 2) * 64 = 192 bytes. The 400 ms pause
						// follows the change before any write.
						ftStatus = FT_SetUSBParameters(ConnIDInfo.USBHandle, ((recvlen / 64) + 2) * 64, 4096);
						m_expectreturnlen = recvlen;
						System.Threading.Thread.Sleep(400);
					}
				}
				lBytes = recvlen;
				DateTime rstPoint = System.DateTime.Now;
				DateTime currentPoint = System.DateTime.Now;
				returnvalue = false;

				//check for the first char and subsequent char in one sendstr
				int iCharDly;
				if (IsBackupSession)
				{
					// With the default delay of 1000 ms, maxTime is 2000 ms: the inner loop gives
					// up after two seconds without a new byte.
					maxTime = BackupResponseDelay * 2;
					iCharDly = BackupInterCharDelay;
					if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
					{
						m_SerialPort.WriteTimeout = 60000; //60 seconds must be set, refer FT_SetTimeoutsBackup
						m_SerialPort.ReadTimeout = BackupResponseDelay;
						m_SerialPort.DiscardInBuffer();
						m_SerialPort.DiscardOutBuffer();
					}
					else
					{
						ftStatus = FT_SetTimeouts(ConnIDInfo.USBHandle, BackupResponseDelay, 60000); //60 seconds must be set, refer FT_SetTimeoutsBackup
						if (ftStatus != FT_STATUS.FT_OK)
						{
							FT_Close(ConnIDInfo.USBHandle);
							ConnIDInfo.USBHandle = IntPtr.Zero;
							UpdateStaticList();
							return false;
						}
					}
				}
				else
				{
					maxTime = ResponseDelay * 2;
					iCharDly = InterCharDelay;
					if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
					{
						m_SerialPort.ReadTimeout = ResponseDelay;
						m_SerialPort.WriteTimeout = 60000; //60 seconds, when the logon session, device should be disconnected to connect it.
						m_SerialPort.DiscardInBuffer();
						m_SerialPort.DiscardOutBuffer();
					}
					else
					{
						ftStatus = FT_SetTimeouts(ConnIDInfo.USBHandle, ResponseDelay, 60000); //60 seconds, when the logon session, device should be disconnected to connect it.
						if (ftStatus != FT_STATUS.FT_OK)
						{
							FT_Close(ConnIDInfo.USBHandle);
							ConnIDInfo.USBHandle = IntPtr.Zero;
							UpdateStaticList();
							return false;
						}
					}
				}
				// Cleared before the loop so a cancel from an earlier call does not stop this one;
				// CloseConnection sets it to abort a running exchange.
				IsCancelContact = false;
				ret = 0;
				TimeSpan ticks;
				TimeSpan totalticks;
				// Outer loop: each pass sends the full request, then collects reply bytes until
				// the line is silent for maxTime or the reply is complete.
				do
				{
					if (IsCancelContact)
					{
						return false;
					}
					rtnValue = 0;
					// With no inter-character delay the request goes out in one write; otherwise
					// each byte is written alone and followed by a pause of iCharDly milliseconds.
					if (iCharDly == 0)
					{
						if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
						{
							m_SerialPort.Write(byteSendStr, 0, sendlen);
						}
						else
						{
							// Both queues are cleared right before the write so leftover bytes
							// from an earlier reply are not counted; the purge result is not
							// checked.
							ftStatus = FT_Purge(ConnIDInfo.USBHandle, FTPurgeFlag.FT_PURGE_RX | FTPurgeFlag.FT_PURGE_TX);
							ftStatus = FT_Write(ConnIDInfo.USBHandle, byteSendStr, sendlen, ref ret);
							if (ftStatus != FT_STATUS.FT_OK)
							{
								FT_Close(ConnIDInfo.USBHandle);
								ConnIDInfo.USBHandle = IntPtr.Zero;
								UpdateStaticList();
								return false;
							}
						}
					}
					else
					{
						//send chacters
						if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
						{
							for (i = 0; i < sendlen; i++)
							{
								m_SerialPort.Write(byteSendStr, i, 1);
								Thread.Sleep(iCharDly);
							}
						}
						else
						{
							// Per-byte USB writes ignore each write's status, and the queues are
							// purged once before the loop.
							byte[] sendOneChar = new byte[1];
							ftStatus = FT_Purge(ConnIDInfo.USBHandle, FTPurgeFlag.FT_PURGE_RX | FTPurgeFlag.FT_PURGE_TX);
							for (i = 0; i < sendlen; i++)
							{
								sendOneChar[0] = byteSendStr[i];
								ftStatus = FT_Write(ConnIDInfo.USBHandle, sendOneChar, 1, ref ret);
								Thread.Sleep(iCharDly);
							}
						}
					}
					DateTime lastReceiveTime = DateTime.Now;;
					// Each poll sleeps 1000 / (BaudRate * 10) + 200 ms with integer division, so
					// at 9600 or 57600 baud the first term is 0 and the pause is 200 ms. A
					// BaudRate of 0 throws DivideByZeroException, which the catch turns into a
					// false result.
					do
					{
						if (IsCancelContact)
						{
							return false;
						}
						//10 characters(standard asyncronous mode) /38000 bit = 1000/( Baudrate * 10 / 10 )
						//This is minimum waittime.
						//If the waitll is too short, dropped byte is happened.
						Thread.Sleep((1000 / (BaudRate * 10)) + 200);
						if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
						{
							queueTotal = m_SerialPort.BytesToRead;
						}
						else
						{
							ftStatus = FT_GetQueueStatus(ConnIDInfo.USBHandle, ref queueTotal); //queueTotal corresponds to remaining recive character
						}
						// Only reads when bytes are waiting, so neither the serial read nor
						// FT_Read blocks for the read timeout.
						if (queueTotal >= 1)
						{
							lpdwBytesReturned = 0;
							if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
							{
								// Reads every byte the serial port reports, which can exceed the
								// space left for the reply; the next check handles that case.
								lpdwBytesReturned = m_SerialPort.Read(byteRecvStrTmp, 0, m_SerialPort.BytesToRead);

							}
							else
							{
								ftStatus = FT_Read(ConnIDInfo.USBHandle, byteRecvStrTmp, Math.Min(queueTotal, byteRecvStrTmp.Length), ref lpdwBytesReturned);
							}
							if (lpdwBytesReturned > 0)
							{
								// Bytes are appended while they fit into the requested length;
								// rtnValue is the running total.
								if ((rtnValue + lpdwBytesReturned) <= lBytes)
								{
									Array.Copy(byteRecvStrTmp, 0, byteRecvStr, rtnValue, lpdwBytesReturned);
									rtnValue += lpdwBytesReturned;
								}
								else
								{
									// A read that would pass the requested length copies only the
									// bytes that fit, yet counts all of them and leaves the loop.
									// Example: recvlen 10, reads of 6 then 7: 4 bytes are copied
									// and rtnValue becomes 13.
									Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName,
										Resources.GetString("ArrayOverflow", CultureInfo.InvariantCulture),
										Resources.GetString("ArrayOverflow", CI), OutputKey.OutputDebugWriteLine);
									Array.Copy(byteRecvStrTmp, 0, byteRecvStr, rtnValue, lBytes - rtnValue);
									rtnValue += lpdwBytesReturned;
									break;
								}
								lastReceiveTime = DateTime.Now;
							}
						}
						// The silence timer restarts at every successful read, so maxTime limits
						// the gap between bytes, not the whole reply.
						currentPoint = System.DateTime.Now;
						ticks = currentPoint.Subtract(lastReceiveTime);
					} while (ticks.TotalMilliseconds <= maxTime && rtnValue < lBytes);
					// A complete reply ends the exchange; otherwise the outer loop resends unless
					// TimeOut has elapsed since rstPoint.
					if (rtnValue >= lBytes)
					{
						break;
					}
					currentPoint = System.DateTime.Now;
					totalticks = currentPoint.Subtract(rstPoint);
				}
				while (totalticks.TotalMilliseconds <= TimeOut);
				// recvlen gets the total before it is clamped below, so in the overflow case above
				// it reads 13 while only 10 characters are copied into recvstr.
				recvlen = rtnValue;
				if (rtnValue == lBytes)
				{
					returnvalue = true;
				}
				else if (rtnValue > lBytes)
				{
					rtnValue = lBytes;//in case of getting more than asked
					returnvalue = true;
				}
				else
				{
					returnvalue = false;
				}

				// A short reply after the full timeout is logged as a communication timeout on the
				// debug output.
				if (!returnvalue)
				{
					if (rtnValue < lBytes)
					{
						Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName,
							Resources.GetString("MsgCommTimeout", CultureInfo.InvariantCulture),
							Resources.GetString("MsgCommTimeout", CI), OutputKey.OutputDebugWriteLine);
					}
				}
				// recvstr must hold at least rtnValue characters; each received byte becomes one
				// char.
				for (i = 0; i < rtnValue; i++)
				{
					recvstr[i] = (char)byteRecvStr[i];
				}
			}
			catch (System.Exception ex)
			{
				// A cancel from CloseConnection usually surfaces as an exception from the closed
				// port, so errors are only reported when no cancel was requested.
				returnvalue = false;
				if (!IsCancelContact)
				{
					Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + excptLbl, MethodBase.GetCurrentMethod().DeclaringType.Name);
				}
			}
			return returnvalue;
		}
		
		public override bool ContactSuppressFailMsg(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen)
		{
			// Like Contact, but it sends the request once and never resends, and no timeout
			// message is written on a short reply. In a backup session over USB direct it can
			// switch to AdvBaudRate for the receive phase and restores BaudRate afterwards. The
			// receive loop ends after maxTime of silence; there is no overall TimeOut limit.
			CultureInfo CI = Thread.CurrentThread.CurrentCulture;             // current culture
			bool returnvalue = false;
			string excptLbl = "";
			try
			{
				excptLbl = " : " + ConnIDInfo.ConnectionName;
				int maxTime = 0;
				FT_STATUS ftStatus = FT_STATUS.FT_OK;
				// The slack bytes match Contact; the buffers and the transfer-size rule below work
				// the same way.
				byte[] byteSendStr = new byte[sendlen + 1000];
				byte[] byteRecvStr = new byte[recvlen + 1000];
				byte[] byteRecvStrTmp = new byte[recvlen + 1000];
				int lpdwBytesReturned = 0;
				int lBytes;
				int rtnValue = 0;
				int queueTotal = 0;
				int ret = 0;
				int i;

				for (i = 0; i < sendlen; i++)
				{
					byteSendStr[i] = System.Convert.ToByte(sendstr[i]);
				}

				if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
				{
					InitSerialPortProp();
					if (!m_SerialPort.IsOpen)
					{
						m_SerialPort.Open();
						Preferences.PrefsSingleton.PromptMsg(this.GetType().Name +  ".Contact(): " + ConnIDInfo.ConnectionName,
							Resources.GetString("MsgPortOpened", CultureInfo.InvariantCulture),
							Resources.GetString("MsgPortOpened", CI));
					}
				}
				else
				{
					InitIC102Prop();

					//USB direct mode;
					//re-setup USB parameter when the expected receive length is difference from previous one.
					if (m_expectreturnlen != recvlen)
					{
						ftStatus = FT_SetUSBParameters(ConnIDInfo.USBHandle, ((recvlen / 64) + 2) * 64, 4096);
						m_expectreturnlen = recvlen;
						System.Threading.Thread.Sleep(400);
					}
				}
				lBytes = recvlen;
				DateTime stPoint = DateTime.Now;
				DateTime rstPoint = System.DateTime.Now;

				returnvalue = false;

				//check for the first char and subsequent char in one sendstr
				int iCharDly;
				if (IsBackupSession)
				{
					maxTime = BackupResponseDelay * 2;
					iCharDly = BackupInterCharDelay;
					if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
					{
						m_SerialPort.WriteTimeout = 60000; //60 seconds must be set, refer FT_SetTimeoutsBackup
						m_SerialPort.ReadTimeout = BackupResponseDelay;
						m_SerialPort.DiscardInBuffer();
						m_SerialPort.DiscardOutBuffer();
					}
					else
					{
						ftStatus = FT_SetTimeouts(ConnIDInfo.USBHandle, BackupResponseDelay, 60000); //60 seconds must be set, refer FT_SetTimeoutsBackup
						if (ftStatus != FT_STATUS.FT_OK)
						{
							FT_Close(ConnIDInfo.USBHandle);
							ConnIDInfo.USBHandle = IntPtr.Zero;
							UpdateStaticList();
							return false;
						}
					}
				}
				else
				{
					maxTime = ResponseDelay * 2;
					iCharDly = InterCharDelay;
					if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
					{
						m_SerialPort.ReadTimeout = ResponseDelay;
						m_SerialPort.WriteTimeout = 60000; //60 seconds, when the logon session, device should be disconnected to connect it.
						m_SerialPort.DiscardInBuffer();
						m_SerialPort.DiscardOutBuffer();
					}
					else
					{
						ftStatus = FT_SetTimeouts(ConnIDInfo.USBHandle, ResponseDelay, 60000); //60 seconds, when the logon session, device should be disconnected to connect it.
						if (ftStatus != FT_STATUS.FT_OK)
						{
							FT_Close(ConnIDInfo.USBHandle);
							ConnIDInfo.USBHandle = IntPtr.Zero;
							UpdateStaticList();
							return false;
						}
					}
				}
				IsCancelContact = false;
				rtnValue = 0;
				TimeSpan ticks;

				//send chacters
				if (iCharDly == 0)
				{
					// Single write of the whole request; a failed USB write closes the handle and
					// refreshes m_portlist.
					if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
					{
						m_SerialPort.Write(byteSendStr, 0, sendlen);
					}
					else
					{
						ftStatus = FT_Purge(ConnIDInfo.USBHandle, FTPurgeFlag.FT_PURGE_RX | FTPurgeFlag.FT_PURGE_TX);
						ftStatus = FT_Write(ConnIDInfo.USBHandle, byteSendStr, sendlen, ref ret);
						if (ftStatus != FT_STATUS.FT_OK)
						{
							FT_Close(ConnIDInfo.USBHandle);
							ConnIDInfo.USBHandle = IntPtr.Zero;
							UpdateStaticList();
							return false;
						}
					}
				}
				else
				{
					//send chacters
					if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
					{
						for (i = 0; i < sendlen; i++)
						{
							m_SerialPort.Write(byteSendStr, i, 1);
							Thread.Sleep(iCharDly);
						}
					}
					else
					{
						byte[] bsend1 = new byte[1];
						ftStatus = FT_Purge(ConnIDInfo.USBHandle, FTPurgeFlag.FT_PURGE_RX | FTPurgeFlag.FT_PURGE_TX);
						for (i = 0; i < sendlen; i++)
						{
							bsend1[0] = byteSendStr[i];
							ftStatus = FT_Write(ConnIDInfo.USBHandle, bsend1, 1, ref ret);
							Thread.Sleep(iCharDly);
						}
					}
				}

				// Switches the device to the advanced baud rate only after the request went out at
				// the normal rate, so the reply is read at the higher rate.
				if (m_AdvBaudRate > 0 && IsBackupSession)  //only IC102 
				{
					//set change Baudrate to high
					if (ConnIDInfo.DeviceUse == DeviceUseKey.UseUSBDirect)
						ftStatus = FT_SetBaudRate(ConnIDInfo.USBHandle, m_AdvBaudRate);
				}
				// The silence timer starts after the send; each read below restarts it.
				stPoint = DateTime.Now;
				do
				{
					if (IsCancelContact)
					{
						// A cancelled exchange restores the normal baud rate before returning so
						// the next call starts at the normal rate.
						if (m_AdvBaudRate > 0 && IsBackupSession)  //only IC102 
						{
							//set reset Baudrate
							if (ConnIDInfo.DeviceUse == DeviceUseKey.UseUSBDirect)
								ftStatus = FT_SetBaudRate(ConnIDInfo.USBHandle, BaudRate);
						}
						return false;
					}
					// With integer division this is 0 for any BaudRate above 100, so the loop only
					// yields the thread between polls; a BaudRate of 0 throws and ends the call
					// with false.
					Thread.Sleep(1000/(BaudRate * 10));  //Bytetime
					if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
					{
						queueTotal = m_SerialPort.BytesToRead;
					}
					else
					{
						ftStatus = FT_GetQueueStatus(ConnIDInfo.USBHandle, ref queueTotal); //queueTotal corresponds to remaining recive character
					}
					if (queueTotal >= 1)
					{
						if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
						{
							lpdwBytesReturned = m_SerialPort.Read(byteRecvStrTmp, 0, m_SerialPort.BytesToRead);
						}
						else
						{
							ftStatus = FT_Read(ConnIDInfo.USBHandle, byteRecvStrTmp, Math.Min(queueTotal, byteRecvStrTmp.Length), ref lpdwBytesReturned);
						}
						if (lpdwBytesReturned > 0)
						{
							if ((rtnValue + lpdwBytesReturned) <= lBytes)
							{
								Array.Copy(byteRecvStrTmp, 0, byteRecvStr, rtnValue, lpdwBytesReturned);
								rtnValue += lpdwBytesReturned;
							}
							else
							{
								Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ContactSuppressFailMsg(): " + ConnIDInfo.ConnectionName,
									Resources.GetString("ArrayOverflow", CultureInfo.InvariantCulture),
									Resources.GetString("ArrayOverflow", CI), OutputKey.OutputDebugWriteLine);
								Array.Copy(byteRecvStrTmp, 0, byteRecvStr, rtnValue, lBytes - rtnValue);
								rtnValue += lpdwBytesReturned;
								break;
							}
							// Reset on each read, so the loop ends only after maxTime with no new
							// bytes or when the reply is complete.
							stPoint = System.DateTime.Now;
						}
					}
					rstPoint = System.DateTime.Now;
					ticks = rstPoint.Subtract(stPoint);
				} while (ticks.TotalMilliseconds <= maxTime  && rtnValue < lBytes);
				// As in Contact, recvlen gets the unclamped total and rtnValue is clamped to
				// lBytes before the copy.
				recvlen = rtnValue;
				if (rtnValue == lBytes)
				{
					returnvalue = true;
				}
				else if (rtnValue > lBytes)
				{
					rtnValue = lBytes;//in case of getting more than asked
					returnvalue = true;
				}
				else
				{
					returnvalue = false;
				}
				for (i = 0; i < rtnValue; i++)
				{
					recvstr[i] = (char)byteRecvStr[i];
				}
			}
			catch (System.Exception ex)
			{
				returnvalue = false;
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + excptLbl, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}

			//restore baud rate
			if (m_AdvBaudRate > 0 && IsBackupSession)  //only IC102 
			{
				//set reset BaudRate
				if (ConnIDInfo.DeviceUse == DeviceUseKey.UseUSBDirect)
					FT_SetBaudRate(ConnIDInfo.USBHandle, BaudRate);
			}
			// Cleared on every exit path that reaches here, so each advanced-rate exchange must
			// set AdvBaudRate again.
			m_AdvBaudRate = 0;
			return returnvalue;
		}

		public override object[] TestLineSpeed(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen)
		{
			// Runs the same send-and-resend loop as Contact and returns {success, time of the last
			// send, time the exchange ended} so the caller can measure the round trip. It returns
			// null when a USB timeout or write call fails. Unlike Contact it does not resize the
			// USB transfer size for recvlen, and the poll pause has no 200 ms floor.
			object[] returnValue;
			CultureInfo CI = Thread.CurrentThread.CurrentCulture;             // current culture

			bool boolReturn = false;
			DateTime stTime = System.DateTime.Now;
			DateTime endTime = stTime;

			string excptLbl = "";
			try
			{
				excptLbl = " : " + ConnIDInfo.ConnectionName;
				FT_STATUS ftStatus = FT_STATUS.FT_OK;
				int maxTime = 0;
				byte[] byteSendStr = new byte[sendlen + 1000];
				byte[] byteRecvStr = new byte[recvlen + 1000];
				byte[] byteRecvStrTmp = new byte[recvlen + 1000];
				int lpdwBytesReturned = 0;
				int lBytes;
				int rtnValue = 0;
				int queueTotal = 0;
				int ret = 0;
				int i;

				for (i = 0; i < sendlen; i++)
				{
					byteSendStr[i] = System.Convert.ToByte(sendstr[i]);
				}
				if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
				{
					InitSerialPortProp();
					if (!m_SerialPort.IsOpen)
					{
						m_SerialPort.Open();
						Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName,
							Resources.GetString("MsgPortOpened", CultureInfo.InvariantCulture),
							Resources.GetString("MsgPortOpened", CI));
					}
				}
				else
				{
					// Opens and configures the USB handle; the result is not checked, so a failed
					// open surfaces as failing driver calls below.
					InitIC102Prop();
				}
				lBytes = recvlen;
				DateTime rstPoint = System.DateTime.Now;
				DateTime currentPoint = System.DateTime.Now;

				boolReturn = false;

				int iCharDly;
				if (IsBackupSession)
				{
					maxTime = BackupResponseDelay * 2;
					iCharDly = BackupInterCharDelay;
					if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
					{
						m_SerialPort.WriteTimeout = 60000; //60 seconds must be set, refer FT_SetTimeoutsBackup
						m_SerialPort.ReadTimeout = BackupResponseDelay;
						m_SerialPort.DiscardInBuffer();
						m_SerialPort.DiscardOutBuffer();
					}
					else
					{
						ftStatus = FT_SetTimeouts(ConnIDInfo.USBHandle, BackupResponseDelay, 60000); //60 seconds must be set, refer FT_SetTimeoutsBackup
						if (ftStatus != FT_STATUS.FT_OK)
						{
							FT_Close(ConnIDInfo.USBHandle);
							ConnIDInfo.USBHandle = IntPtr.Zero;
							UpdateStaticList();
							return null;
						}
					}
				}
				else
				{
					maxTime = ResponseDelay * 2;
					iCharDly = InterCharDelay;
					if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
					{
						m_SerialPort.ReadTimeout = ResponseDelay;
						m_SerialPort.WriteTimeout = 60000; //60 seconds, when the logon session, device should be disconnected to connect it.
						m_SerialPort.DiscardInBuffer();
						m_SerialPort.DiscardOutBuffer();
					}
					else
					{
						ftStatus = FT_SetTimeouts(ConnIDInfo.USBHandle, ResponseDelay, 60000); //60 seconds, when the logon session, device should be disconnected to connect it.
						if (ftStatus != FT_STATUS.FT_OK)
						{
							FT_Close(ConnIDInfo.USBHandle);
							ConnIDInfo.USBHandle = IntPtr.Zero;
							UpdateStaticList();
							return null;
						}
					}
				}
				IsCancelContact = false;
				ret = 0;
				TimeSpan ticks;
				TimeSpan totalticks;
				do
				{
					if (IsCancelContact)
					{
						boolReturn = false;
						break;
					}
					rtnValue = 0;
					// Restarted on every resend, so the returned start time belongs to the last
					// request sent, not the first.
					stTime = DateTime.Now;
					if (iCharDly == 0)
					{
						if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
						{
							m_SerialPort.Write(byteSendStr, 0, sendlen);
						}
						else
						{
							ftStatus = FT_Purge(ConnIDInfo.USBHandle, FTPurgeFlag.FT_PURGE_RX | FTPurgeFlag.FT_PURGE_TX);
							ftStatus = FT_Write(ConnIDInfo.USBHandle, byteSendStr, sendlen, ref ret);
							if (ftStatus != FT_STATUS.FT_OK)
							{
								FT_Close(ConnIDInfo.USBHandle);
								ConnIDInfo.USBHandle = IntPtr.Zero;
								UpdateStaticList();
								return null;
							}
						}
					}
					else
					{
						//send chacters
						if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
						{
							for (i = 0; i < sendlen; i++)
							{
								m_SerialPort.Write(byteSendStr, i, 1);
								Thread.Sleep(iCharDly);
							}
						}
						else
						{
							// Unlike the whole-request path, per-byte USB sending here does not
							// purge the queues first.
							byte[] sendOneChar = new byte[1];
							for (i = 0; i < sendlen; i++)
							{
								sendOneChar[0] = byteSendStr[i];
								ftStatus = FT_Write(ConnIDInfo.USBHandle, sendOneChar, 1, ref ret);
								Thread.Sleep(iCharDly);
							}
						}
					}
					DateTime lastReceiveTime = DateTime.Now;;
					do
					{
						// A cancel only leaves the inner loop; the outer loop then sees the flag
						// at its top and stops, still returning a result array.
						if (IsCancelContact)
						{
							boolReturn = false;
							break;
						}
						// Integer division makes this 0 at common baud rates, so polling is almost
						// continuous.
						Thread.Sleep(1000 / (BaudRate * 10));
						if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
						{
							queueTotal = m_SerialPort.BytesToRead;
						}
						else
						{
							ftStatus = FT_GetQueueStatus(ConnIDInfo.USBHandle, ref queueTotal); //queueTotal corresponds to remaining recive character
						}
						if (queueTotal >= 1)
						{
							lpdwBytesReturned = 0;
							if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
							{
								lpdwBytesReturned = m_SerialPort.Read(byteRecvStrTmp, 0, m_SerialPort.BytesToRead);
							}
							else
							{
								ftStatus = FT_Read(ConnIDInfo.USBHandle, byteRecvStrTmp, Math.Min(queueTotal, byteRecvStrTmp.Length), ref lpdwBytesReturned);
							}
							if (lpdwBytesReturned > 0)
							{
								if ((rtnValue + lpdwBytesReturned) <= lBytes)
								{
									Array.Copy(byteRecvStrTmp, 0, byteRecvStr, rtnValue, lpdwBytesReturned);
									rtnValue += lpdwBytesReturned;
								}
								else
								{
									Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".TestLineSpeed(): " + ConnIDInfo.ConnectionName,
										Resources.GetString("ArrayOverflow", CultureInfo.InvariantCulture),
										Resources.GetString("ArrayOverflow", CI), OutputKey.OutputDebugWriteLine);
									Array.Copy(byteRecvStrTmp, 0, byteRecvStr, rtnValue, lBytes - rtnValue);
									rtnValue += lpdwBytesReturned;
									break;
								}
								lastReceiveTime = DateTime.Now;
							}
						}
						currentPoint = System.DateTime.Now;
						ticks = currentPoint.Subtract(lastReceiveTime);
					} while (ticks.TotalMilliseconds <= maxTime && rtnValue < lBytes);
					if (rtnValue >= lBytes)
					{
						break;
					}
					currentPoint = System.DateTime.Now;
					totalticks = currentPoint.Subtract(rstPoint);
				} while (totalticks.TotalMilliseconds <= TimeOut);
				// Taken once the loop ends for any reason, so a failed exchange still reports the
				// time spent.
				endTime = System.DateTime.Now;
				recvlen = rtnValue;
				if (rtnValue == lBytes)
				{
					boolReturn = true;
				}
				else if (rtnValue > lBytes)
				{
					rtnValue = lBytes;//in case of getting more than asked
					boolReturn = true;
				}
				else
				{
					boolReturn = false;
				}
				for (i = 0; i < rtnValue; i++)
				{
					recvstr[i] = (char)byteRecvStr[i];
				}
			}
			catch (System.Exception ex)
			{
				boolReturn = false;
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + excptLbl, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			// Boxed values in a fixed order: index 0 bool, 1 start DateTime, 2 end DateTime.
			returnValue = new object[]
			  {
				boolReturn,
				stTime,
				endTime
			  };
			return returnValue;
		}

		public override void CloseConnection()
		{
			string excptLbl = "";
			try
			{
				excptLbl = " : " + ConnIDInfo.ConnectionName;
				// Set first so a Contact running on another thread stops at its next cancel check.
				IsCancelContact = true;
				CultureInfo CI = Thread.CurrentThread.CurrentCulture;             // current culture
				// In VCP mode an already closed port returns early without a message.
				if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
				{
					if (!m_SerialPort.IsOpen)
					{
						return;
					}
					m_SerialPort.Close();
				}
				else
				{
					// The handle is zeroed and m_portlist refreshed so IsConnectionOpen and other
					// instances see the cable as closed; the closed message is written even when
					// no handle was open.
					if (ConnIDInfo.USBHandle.ToInt32() != 0)
					{
						FT_Close(ConnIDInfo.USBHandle);
						ConnIDInfo.USBHandle = IntPtr.Zero;
						UpdateStaticList();
					}
				}
				Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + MethodBase.GetCurrentMethod().Name + excptLbl,
					Resources.GetString("MsgPortClosed", CultureInfo.InvariantCulture),
					Resources.GetString("MsgPortClosed", CI));
			}
			catch (System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + excptLbl, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		public override bool OpenConnection()
		{
			CultureInfo CI = Thread.CurrentThread.CurrentCulture;             // current culture
			bool returnValue = false;
			try
			{
				// VCP mode needs m_SerialPort to exist already, as created by InitSerialPortProp;
				// otherwise the dereference throws and the catch returns false.
				if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
				{
					if (!m_SerialPort.IsOpen)
					{
						m_SerialPort.PortName = String.Format("COM{0}", ConnIDInfo.Port);
						m_SerialPort.Open();
						Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".OpenConnection(): " + ConnIDInfo.ConnectionName,
							Resources.GetString("MsgPortOpened", CultureInfo.InvariantCulture),
							Resources.GetString("MsgPortOpened", CI));
					}
				}
				else
				{
					// Opens by serial number only when no handle is stored; the handle is stored
					// and m_portlist refreshed even on failure, where it stays zero.
					if (ConnIDInfo.USBHandle == IntPtr.Zero)
					{
						byte[] busyss = StringToByteArray(ConnIDInfo.SerialNumber);
						IntPtr handle = System.IntPtr.Zero;
						FT_STATUS status = FT_OpenEx(busyss, FTDeviceFlag.FT_OPEN_BY_SERIAL_NUMBER, out handle);
						ConnIDInfo.USBHandle = handle;
						UpdateStaticList();
						if (status != FT_STATUS.FT_OK)
						{
							return false;
						}
						Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".OpenConnection(): " + ConnIDInfo.ConnectionName,
							Resources.GetString("MsgPortOpened", CultureInfo.InvariantCulture),
							Resources.GetString("MsgPortOpened", CI));
					}
				}
				returnValue = true;
			}
			catch (System.Exception ex)
			{
				returnValue = false;
				Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".OpenConnection(): " + ConnIDInfo.ConnectionName, ex.Message, OutputKey.OutputDebugWriteLine);
			}
			return returnValue;
		}
		
		public override BaseConnectionIDInfoList GetAvailable()
		{
			// Rebuilds m_portlist from the driver and returns the entries marked available.
			// Devices that are open or in use as a virtual COM port may not show up when
			// enumerated, so they are collected from the old list first and appended again
			// afterwards. The stored settings of each found cable are loaded through this
			// instance, so this instance's ConnectionName and ConnIDInfo change as a side effect.
			BaseConnectionIDInfoList returnValue = new BaseConnectionIDInfoList();
			ArrayList openbusydevices;
			ArrayList availablevcpList;
			bool boolHandleCompleted;
			int directmodelist;
			try
			{ 
				openbusydevices = new ArrayList();
				availablevcpList = new ArrayList();
				// directmodelist is the number of IC102 serials currently mapped to a COM port
				// according to the registry.
				directmodelist = GetAvailableVCPs(ref availablevcpList);

				for (int i = 0; i < m_portlist.Count; i++)
				{
					IC102ConnectionIDInfo pinfo = (IC102ConnectionIDInfo)m_portlist[i];
					boolHandleCompleted = false;
					// An entry with an open handle counts as busy when the driver still answers
					// FT_GetDeviceInfo on that handle.
					if (pinfo.USBHandle.ToInt32() != 0)//Prev SC is 0
					{
						uint dwType = 0;
						uint dwID = 0;
						int pvDummy = 0;
						StringBuilder pcSerialNumber = new StringBuilder();
						StringBuilder pcDescription = new StringBuilder();
						// verf USB handle isn't changed by FT_GetDeviceInfo
						byte[] openbusyss = StringToByteArray(pinfo.SerialNumber);
						FT_STATUS status = FT_GetDeviceInfo(pinfo.USBHandle, ref dwType, ref dwID, pcSerialNumber, pcDescription, ref pvDummy);
						if (status == FT_STATUS.FT_OK)
						{
							openbusydevices.Add(m_portlist[i]);
							boolHandleCompleted = true;
						}
					}
					// A VCP-mode entry without a live handle counts as busy when its serial is
					// among the registry's COM-mapped serials; the counter stops this check once
					// every listed serial was matched.
					if (directmodelist > 0 && !boolHandleCompleted && pinfo.DeviceUse == DeviceUseKey.UseVCP)
					{
						for (int j = 0; j < availablevcpList.Count; j++)
						{
							if (((IC102ConnectionIDInfo)m_portlist[i]).SerialNumber == (string)availablevcpList[j])
							{
								openbusydevices.Add(m_portlist[i]);
								directmodelist--;
								break;
							}
						}
					}
				}
				// refresh busy devices
				if (m_portlist != null)
				{
					// The old list is emptied in place, so other instances keep the same static
					// list object.
					m_portlist.Clear();
				}
				else
				{
					m_portlist = new ArrayList();
				}
				int devicecount = GetDeviceCount();
				IC102ConnectionIDInfo info;
				for (int i = 0; i < devicecount; i++)
				{
					if (GetUSBDeviceInfo(i, out info))
					{
						// Loading the saved settings by connection name updates this instance's
						// ConnIDInfo, whose mode and availability are then copied onto the new
						// entry.
						ConnectionName = info.ConnectionName;
						ConfigureLocalName();

						string strAppInfo = "";
						string strDeviceInfo = "";
						ConfigureAppAndDeviceInfo(ref strAppInfo, ref strDeviceInfo, true);
						SetDeviceInfo(strDeviceInfo);
						info.DeviceUse = ConnIDInfo.DeviceUse;
						info.IsAvailable = ConnIDInfo.IsAvailable;

						m_portlist.Add(info);
					}
				}
				// Busy devices not found again are appended by serial number, so each cable
				// appears once.
				for (int i = 0; i < openbusydevices.Count; i++)
				{
					boolHandleCompleted = false;
					for (int j = 0; j < m_portlist.Count; j++)
					{
						if (((IC102ConnectionIDInfo)m_portlist[j]).SerialNumber == ((IC102ConnectionIDInfo)openbusydevices[i]).SerialNumber)
						{
							boolHandleCompleted = true;
							break;
						}
					}
					if (!boolHandleCompleted)
					{
						m_portlist.Add(openbusydevices[i]);
					}
				}
				// detect connctable port
				if (m_portlist.Count > 0)
				{
					// Only entries whose saved settings mark them available are returned; the rest
					// stay in m_portlist.
					for (int i = 0; i < m_portlist.Count; i++)
					{
						if (((IC102ConnectionIDInfo)m_portlist[i]).IsAvailable)
						{
							returnValue.Add((IC102ConnectionIDInfo)m_portlist[i]);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return returnValue;
		}
		
		// This member was after accumulated to file backward compatible.
		public override BaseConnectionIDInfo GetConnection(string argTextID)
		{
			// Builds a connection info from a device instance text that contains
			// USB\\VID_0403&PID_E540 with doubled backslashes; returns null when the text, a
			// registry key or a value does not match. Example: "USB\\VID_0403&PID_E540\\AC1234"
			// becomes the USB key \VID_0403&PID_E540\AC1234 and the serial AC1234.
			IC102ConnectionIDInfo returnconn = null;
			try
			{
				string localKeys = @"SYSTEM\CurrentControlSet\Enum\FTDIBUS";
				string usbKeys = @"SYSTEM\CurrentControlSet\Enum\USB";
				string fullfrnpath;
				string friendlyname = "";
				string connectionname = "";
				string targetPart = @"USB\\VID_0403&PID_E540";
				string idcapitalize = argTextID.ToUpper();
				string rightID;

				// The match is against the upper-cased text, so the ID is found regardless of
				// case.
				int pidNo = idcapitalize.IndexOf(targetPart);
				if (pidNo < 0)
				{
					return null;
				}
				int numOfID = idcapitalize.Length - pidNo;
				idcapitalize = idcapitalize.Substring(pidNo, numOfID);
				// Doubled backslashes become single ones and quotes are removed, leaving a
				// registry-style path.
				idcapitalize = idcapitalize.Replace("\\\\", "\\");
				idcapitalize = idcapitalize.Replace("\"", "");
				// Every occurrence of "USB" is removed, so the remaining path starts with the
				// backslash before VID.
				idcapitalize = idcapitalize.Replace("USB", "");
				// rightID is whatever follows the vendor/product segment, normally the serial
				// number.
				rightID = idcapitalize.Replace("\\VID_0403&PID_E540\\", "");
				

				// The device description under the USB enumeration key must contain IC102 and must
				// not contain LIC102.
				fullfrnpath = usbKeys + idcapitalize;
				RegistryKey localUsbKeys = Registry.LocalMachine.OpenSubKey(fullfrnpath);
				if (localUsbKeys == null)
				{
					return null;
				}
				friendlyname = (String)localUsbKeys.GetValue("DeviceDesc");
				localUsbKeys.Close();
				if (friendlyname == null)
				{
					return null;
				}
				if ((friendlyname.IndexOf("IC102", 0, friendlyname.Length) < 0)
					|| (friendlyname.IndexOf("LIC102", 0, friendlyname.Length) >= 0))
				{
					return null;
				}
				// The connection name is the plug-in's working name followed by a space and the
				// serial.
				connectionname = PlugInInfo.WorkingNames + " " + rightID;


				// The FTDIBUS key name joins the parts with '+' instead of '&' and '\':
				// \VID_0403&PID_E540\AC1234 becomes \VID_0403+PID_E540+AC1234A\0000 after the
				// replacements and the suffix below.
				idcapitalize = idcapitalize.Replace("&", "+");
				//SN is strange in XP
				idcapitalize = idcapitalize.Replace("VID_0403+PID_E540\\AC", "VID_0403+PID_E540+AC");

				// The FTDIBUS instance key carries a trailing A after the serial and a 0000
				// subkey, matching SN2PortNumber.
				idcapitalize += "A\\0000";
				fullfrnpath = localKeys + idcapitalize;
				RegistryKey localKey = Registry.LocalMachine.OpenSubKey(fullfrnpath);
				if (localKey == null)
				{
					return null;
				}
				friendlyname = (String)localKey.GetValue("FriendlyName");
				localKey.Close();
				if (friendlyname == null)
				{
					return null;
				}
				returnconn = new IC102ConnectionIDInfo();
				// Takes the text from "COM" to its end and drops the closing parenthesis: "USB
				// Serial Port (COM5)" gives "COM5" and Port 5. A name without "COM" makes
				// Substring throw and the method returns null.
				returnconn.Description = friendlyname.Substring(friendlyname.IndexOf("COM", 0, friendlyname.Length), friendlyname.Length - friendlyname.IndexOf("COM", 0, friendlyname.Length));
				returnconn.Description = returnconn.Description.Replace(")", "");
				returnconn.Port = int.Parse(returnconn.Description.Substring(3, returnconn.Description.Length - 3));
				returnconn.DeviceName = PlugInInfo.WorkingNames;
				returnconn.IsAvailable = true;
				returnconn.Device = DeviceKey.IC102;
				CDevice info = new CDevice();

				string strAppInfo = "";
				string strDeviceInfo = "";
				// Loads this connection's saved settings by name so the returned info gets the
				// stored VCP/USB mode.
				ConnectionName = connectionname;
				ConfigureLocalName();
				ConfigureAppAndDeviceInfo(ref strAppInfo, ref strDeviceInfo, true);
				SetDeviceInfo(strDeviceInfo);
				info.DeviceUse = ConnIDInfo.DeviceUse;

				returnconn.DeviceInfo = info;


				returnconn.ConnectionName = connectionname;
			}
			catch (System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".GetAvailable(): " + ConnIDInfo.ConnectionName, ex.Message, OutputKey.OutputDebugWriteLine);
			}
			return returnconn;
		}
		
		// This member was after accumulated to file backward compatible.
		public override void SetConnection(BaseConnectionIDInfo argIDInfo)
		{
			m_ConnectionIDInfo = (IC102ConnectionIDInfo)argIDInfo;
		}

		public override string GetConnInfo()
		{
			CultureInfo CI = Thread.CurrentThread.CurrentCulture;             // current culture
			XmlDocument doc = new XmlDocument();
			string xmldata;
			string strtmp;

			try
			{
				// Each element carries a localized Header and Prompt plus the current value;
				// BaudRate also lists the selectable rates. The string is parsed by LoadXml and
				// re-serialized, so a resource text with an unescaped quote or ampersand makes the
				// method return an empty string.
				xmldata = "<ConnectionInfo Header=\"";
				xmldata += Resources.GetString("ConnectionInfoHeader", CI);
				xmldata += "\" Prompt=\"";
				xmldata += Resources.GetString("ConnectionInfoPrompt", CI);
				xmldata += "\">\r\n<BaudRate Header=\"";
				xmldata += Resources.GetString("BaudRate", CI);
				xmldata += "\" Prompt=\"";
				xmldata += Resources.GetString("BaudRatePrompt", CI);
				xmldata += "\" Options=\"1200|2400|4800|9600|14400|19200|28800|38400|57600\">";
				xmldata += String.Format("{0}", BaudRate);
				xmldata += "</BaudRate>\r\n";

				xmldata += "<TimeOut Header=\"";
				xmldata += Resources.GetString("TimeOut", CI);
				xmldata += "\" Prompt=\"";
				xmldata += Resources.GetString("TimeOutPrompt", CI);
				xmldata += "\">";
				xmldata += String.Format("{0}", TimeOut);
				xmldata += "</TimeOut>\r\n";

				xmldata += "<ResponseDelay Header=\"";
				xmldata += Resources.GetString("ResponseDelay", CI);
				xmldata += "\" Prompt=\"";
				xmldata += Resources.GetString("ResponseDelayPrompt", CI);
				xmldata += "\">";
				xmldata += String.Format("{0}", ResponseDelay);
				xmldata += "</ResponseDelay>\r\n";

				xmldata += "<BackupResponseDelay Header=\"";
				xmldata += Resources.GetString("BackupResponseDelay", CI);
				xmldata += "\" Prompt=\"";
				xmldata += Resources.GetString("BackupResponseDelayPrompt", CI);
				xmldata += "\">";
				xmldata += String.Format("{0}", BackupResponseDelay);
				xmldata += "</BackupResponseDelay>\r\n";

				xmldata += "<InterCharDelay Header=\"";
				xmldata += Resources.GetString("InterCharDelay", CI);
				xmldata += "\" Prompt=\"";
				xmldata += Resources.GetString("InterCharDelayPrompt", CI);
				xmldata += "\">";
				xmldata += String.Format("{0}", InterCharDelay);
				xmldata += "</InterCharDelay>\r\n";

				xmldata += "<BackupInterCharDelay Header=\"";
				xmldata += Resources.GetString("BackupInterCharDelay", CI);
				xmldata += "\" Prompt=\"";
				xmldata += Resources.GetString("BackupInterCharDelayPrompt", CI);
				xmldata += "\">";
				xmldata += String.Format("{0}", BackupInterCharDelay);
				xmldata += "</BackupInterCharDelay>\r\n</ConnectionInfo>";
				strtmp = xmldata;
				doc.LoadXml(strtmp);
				strtmp = doc.OuterXml;
			}
			catch (System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".GetConnInfo(): " + ConnIDInfo.ConnectionName, ex.Message, OutputKey.OutputDebugWriteLine);
				strtmp = "";
			}
			return strtmp;
		}
		
		public override void SetConnInfo(string xml)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);
				// Only elements under the first child node are read; element names must match
				// exactly.
				if (doc.HasChildNodes)
				{
					//reset to default
					BaudRate = 57600;
					// Every value is reset to its default first, so elements missing from the XML
					// fall back to BaudRate 57600, TimeOut 12000 and the other defaults. A value
					// that does not parse throws, leaving the earlier elements applied and the
					// rest at default.
					TimeOut = 12000;  //12 seconds
					ResponseDelay = 1000;
					BackupResponseDelay = 1000;
					InterCharDelay = 0;
					BackupInterCharDelay = 0;
					XmlNode root = doc.ChildNodes[0];
					for (int i = 0; i < root.ChildNodes.Count; ++i)
					{
						XmlNode child = root.ChildNodes[i];
						if (child.Name == "BaudRate")
						{
							BaudRate = int.Parse(child.InnerText);
						}
						else if (child.Name == "TimeOut")
						{
							TimeOut = int.Parse(child.InnerText);
						}
						else if (child.Name == "ResponseDelay")
						{
							ResponseDelay = int.Parse(child.InnerText);
						}
						else if (child.Name == "BackupResponseDelay")
						{
							BackupResponseDelay = int.Parse(child.InnerText);
						}
						else if (child.Name == "InterCharDelay")
						{
							InterCharDelay = int.Parse(child.InnerText);
						}
						else if (child.Name == "BackupInterCharDelay")
						{
							BackupInterCharDelay = int.Parse(child.InnerText);
						}
					}
					// Pushes the new settings to the open serial port or USB handle so they take
					// effect without reopening.
					if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
					{
						UpdateSerialPortProp();
					}
					else
					{
						UpdateIC102Prop();
					}
				}
			}
			catch (System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".SetConnInfo(): " + ConnIDInfo.ConnectionName, ex.Message, OutputKey.OutputDebugWriteLine);
			}
		}
		
		public override string GetDeviceInfo()
		{
			CultureInfo CI = Thread.CurrentThread.CurrentCulture;             // current culture
			string returnValue = "";
			string strdetect;
			try
			{
				// A DeviceInfo stored as a plain string yields an empty result.
				if (ConnIDInfo.DeviceInfo.GetType() == typeof(string))
				{
					return returnValue;
				}
				// DetectOptions holds the index into its Options list: 0 selects "available", 1
				// "not available".
				strdetect = "0";
				if (!ConnIDInfo.IsAvailable)
				{
					strdetect = "1";
				}
				returnValue = "<DeviceInfo><ConnectionProperties Header=\"";
				returnValue += Resources.GetString("ConnectionPropertiesHeader", CI);
				returnValue += "\" Prompt=\"";
				returnValue += Resources.GetString("ConnectionPropertiesPrompt", CI);
				returnValue += "\" Control=\"4\">";
				returnValue += "<DetectOptions Header=\"";
				returnValue += Resources.GetString("DetectOptions", CI);
				returnValue += "\" Prompt=\"";
				returnValue += Resources.GetString("DetectOptions", CI);
				returnValue += "\" Control=\"3\" Options=\"";
				returnValue += Resources.GetString("PortIsAvailable", CI);
				returnValue += "|";
				returnValue += Resources.GetString("PortNotAvailable", CI);
				returnValue += "\"";
				returnValue += ">";
				returnValue += strdetect;
				returnValue += "</DetectOptions></ConnectionProperties></DeviceInfo>";

				// The built string is parsed and re-serialized; a resource text that breaks the
				// XML makes the method return an empty string.
				XmlDocument testDoc = new XmlDocument();
				testDoc.LoadXml(returnValue);
				returnValue = testDoc.OuterXml;
			}
			catch (System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".GetDeviceinfo(): " + ConnIDInfo.ConnectionName, ex.Message, OutputKey.OutputStatus);
				returnValue = "";
			}
			return returnValue;
		}
		// This member was after accumulated to file backward compatible.
		public override void SetDeviceInfo(string xml)
		{
			try
			{
				// The raw XML is kept even when empty or invalid; an empty string stops here
				// without changing availability.
				XDeviceInfo = xml;
				if (xml.Length == 0)
				{
					return;
				}
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);
				CDevice info = new CDevice();
				info.DeviceUse = ConnIDInfo.DeviceUse;

				// Refreshes the VCP/USB mode from the registry before the device info is replaced.
				SetModeVCPUSB(ConnIDInfo, info.DeviceUse);

				ConnIDInfo.DeviceInfo = info;
				int i = 0;
				if (doc.HasChildNodes)
				{
					XmlNode root = doc.ChildNodes[0];
					XmlNode child = null;
					// Finds the first ConnectionProperties element under the root; without one,
					// availability is left as it was.
					for (i = 0; i < root.ChildNodes.Count; ++i)
					{
						child = root.ChildNodes[i];
						if (child.Name == "ConnectionProperties")
						{
							break;
						}
					}
					if (i >= root.ChildNodes.Count)   // NOT found
					{
						return;
					}
					for (i = 0; i < child.ChildNodes.Count; ++i)
					{
						XmlNode child2 = child.ChildNodes[i];
						if (child2.Name == "DetectOptions")
						{
							// Only a DetectOptions value of exactly "1", after trimming, marks the
							// connection unavailable; any other value marks it available.
							if (child2.InnerText.Trim() == "1")
							{
								ConnIDInfo.IsAvailable = false;
								break;
							}
							ConnIDInfo.IsAvailable = true;
							break;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".SetDeviceinfo(): " + ConnIDInfo.ConnectionName, ex.Message, OutputKey.OutputDebugWriteLine);
			}
		}

		public override int GetIconIndex(BaseConnectionIconIndexKey argIconIndexKey)
		{
			try
			{
				// Column 1 of the icon table is the serial icon set and column 0 the IC102 set,
				// chosen by the current mode.
				if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
					return IconIndices[(int)argIconIndexKey][1];
				else
					return IconIndices[(int)argIconIndexKey][0];
			}
			catch (NullReferenceException)
			{
				// A NullReferenceException means the index table is not built yet. It is built
				// once and the lookup is retried.
				SetIconIndices();
				if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
					return IconIndices[(int)argIconIndexKey][1];
				else
					return IconIndices[(int)argIconIndexKey][0];
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
				return 0; //default serial
			}
		}
		
		public override int GetIconIndex(BaseConnectionIconIndexKey argIconIndexKey, int argDeviceIndex)
		{
			try
			{
				// argDeviceIndex picks the column directly: 1 for the serial icons, 0 for the
				// IC102 icons; other values throw and give 0.
				return IconIndices[(int)argIconIndexKey][argDeviceIndex];
			}
			catch (NullReferenceException)
			{
				SetIconIndices();
				return IconIndices[(int)argIconIndexKey][argDeviceIndex];
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
				return 0; //default serial
			}
		}

		public override void SetIcon(BaseConnectionIconIndexKey argIconIndexKey, int argDeviceIndex, ref bool argIsLarge)
		{
			string excptLbl = "";
			try
			{
				excptLbl = " : " + ConnIDInfo.ConnectionName;
				const int serialIndex = 1;
				string imgKey;
				string imgKeyBusy;
				string imgKeySetting;
				// Device index 1 uses the serial icon names; any other index uses the IC102 names.
				if (argDeviceIndex == serialIndex)
				{
					imgKey = "iconserial";
					imgKeyBusy = "iconserialbusy";
					imgKeySetting = "iconserialsetting";
				}
				else
				{
					imgKey = "iconIC102";
					imgKeyBusy = "iconIC102Busy";
					imgKeySetting = "iconIC102Setting";
				}

				// The size suffix 16 or 32 completes the resource name; large icons go into the
				// large image list and set argIsLarge so the caller reads the index from that
				// list.
				switch (argIconIndexKey)
				{
					case BaseConnectionIconIndexKey.Small:
						Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)Resources.GetObject(imgKey + "16", CultureInfo));
						break;
					case BaseConnectionIconIndexKey.SmallBusy:
						Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)Resources.GetObject(imgKeyBusy + "16", CultureInfo));
						break;
					case BaseConnectionIconIndexKey.SmallSetting:
						Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)Resources.GetObject(imgKeySetting + "16", CultureInfo));
						break;
					case BaseConnectionIconIndexKey.Large:
						Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)Resources.GetObject(imgKey + "32", CultureInfo));
						argIsLarge = true;
						break;
					case BaseConnectionIconIndexKey.LargeBusy:
						Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)Resources.GetObject(imgKeyBusy + "32", CultureInfo));
						argIsLarge = true;
						break;
					case BaseConnectionIconIndexKey.LargeSetting:
						Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)Resources.GetObject(imgKeySetting + "32", CultureInfo));
						argIsLarge = true;
						break;
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + excptLbl, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		public override void SetIconIndices()
		{
			string excptLbl = "";
			try
			{
				// Images must be added on the UI thread, so a call from another thread runs there
				// and waits until the indices are set.
				if (Preferences.PrefsSingleton.FormMain.InvokeRequired)
				{
					Preferences.PrefsSingleton.FormMain.Invoke(new SetIconIndicesDelegate(SetIconIndices));
					return;
				}
				excptLbl = " : " + ConnIDInfo.ConnectionName;
				bool boolIsLarge;
				// Two columns per key, in the order SetIcon expects: index 0 IC102, index 1
				// serial.
				int devicetype = 2; //IC102, serial,
				for (int i = 0; i < IconIndices.Length; i++)
				{
					IconIndices[i] = new int[devicetype];
					for (int j = 0; j < IconIndices[i].Length; j++)
					{
						boolIsLarge = false;
						SetIcon((BaseConnectionIconIndexKey)i, j, ref boolIsLarge);
						// The new icon is the last one in its list, so its index is Count - 1 read
						// right after SetIcon; nothing else may add images in between.
						if (boolIsLarge)
							IconIndices[i][j] = Preferences.PrefsSingleton.ImageListIconsLarge.Images.Count - 1;
						else
							IconIndices[i][j] = Preferences.PrefsSingleton.ImageListIcons.Images.Count - 1;
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + excptLbl, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		
		public override int GetImageIndex(BaseConnectionImageIndexKey argImageIndicesKey)
		{
			// Same column rule as GetIconIndex, but the table must already be built by
			// SetImageIndices.
			if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
				return ImageIndices[(int)argImageIndicesKey][1];
			else
				return ImageIndices[(int)argImageIndicesKey][0];
		}
		
		public override int GetImageIndex(BaseConnectionImageIndexKey argImageIndicesKey, int argDeviceIndex)
		{
			return ImageIndices[(int)argImageIndicesKey][argDeviceIndex];
		}

		public override void SetImageIndices()
		{
			try
			{
				bool boolIsLogo;
				int devicetype = 2; //IC102, serial,
				for (int i = 0; i < ImageIndices.Length; i++)
				{
					ImageIndices[i] = new int[devicetype];
					for (int j = 0; j < ImageIndices[i].Length; j++)
					{
						boolIsLogo = false;
						SetImage((BaseConnectionImageIndexKey)i, j, ref boolIsLogo);
						// Index is the last image in whichever list SetImage reports it added to:
						// the logo list or the driver list.
						if (boolIsLogo)
							ImageIndices[i][j] = Preferences.PrefsSingleton.ImageListDriverLogos.Images.Count - 1;
						else
							ImageIndices[i][j] = Preferences.PrefsSingleton.ImageListDrivers.Images.Count - 1;
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		
		public override string GetWorkingDescription()
		{
			try
			{
				// VCP mode shows the COM number, e.g. "COM5" after the working name; USB direct
				// mode shows "USB".
				if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
					return PlugInInfo.WorkingNames + " " + String.Format("COM{0}", ConnIDInfo.Port);
				else
					return PlugInInfo.WorkingNames + " " + "USB";
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);
				return "";
			}
		}
		
		public override bool RunPrecode(string argPrecodeText)
		{
			bool rtnValue = false;
			try
			{
				// The precode text is handed to XMLPrecoder together with this connection; its
				// result is returned as is.
				XMLPrecoder precodePacket = new XMLPrecoder(this, argPrecodeText);
				return precodePacket.RunPrecodeXML();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
				return rtnValue;
			}
		}
		
		private static bool GetIsUsingImproperName(ref string improperSiteName, string properConnName, string improperConnName)
		{
			// Returns true when no settings row has the first name passed and at least one
			// IC102Connection row has the second. improperSiteName gets the SITE_NAME of the first
			// such row whose CONN_FLAG is true.
			OleDbConnection ocTdService = new OleDbConnection();
			bool boolReturnValue = false;
			try
			{
				string strSQL1 = "SELECT * FROM tbl_conn_settings WHERE tbl_conn_settings.CONN_NAME = ?";
				string strSQL2 = "SELECT * FROM tbl_conn_settings WHERE tbl_conn_settings.CONN_NAME = ?"
								+ " AND " + " tbl_conn_settings.CONN_TYPE = \"IC102Connection\"";
				if (Preferences.PrefsSingleton.OpenDbConnection(ref ocTdService))
				{
					OleDbCommand oOleDbCmd = new OleDbCommand();
					oOleDbCmd.Connection = ocTdService;
					oOleDbCmd.CommandType = CommandType.Text;
					oOleDbCmd.CommandText = strSQL1;
					// OleDb binds ? placeholders by position, so the parameter names are labels
					// only and the order of AddWithValue decides the binding.
					oOleDbCmd.Parameters.AddWithValue("@CONN_NAME", properConnName ?? "");
					OleDbDataReader dataReader1 = oOleDbCmd.ExecuteReader();
					// The second query runs only when the first finds nothing, on the same command
					// with its parameters replaced.
					if (!dataReader1.HasRows)
					{
						dataReader1.Close();
						oOleDbCmd.CommandText = strSQL2;
						oOleDbCmd.Parameters.Clear();
						oOleDbCmd.Parameters.AddWithValue("@CONN_NAME", improperConnName ?? "");
						OleDbDataReader dataReader2 = oOleDbCmd.ExecuteReader();
						if (dataReader2.HasRows)
						{
							boolReturnValue = true;
							while (dataReader2.Read())
							{
								if (dataReader2.GetBoolean(dataReader2.GetOrdinal("CONN_FLAG")))
								{
									improperSiteName = dataReader2.GetString(dataReader2.GetOrdinal("SITE_NAME"));
									break;
								}
							}
						}
						dataReader2.Close();
					}
					dataReader1.Close();
				}
				return boolReturnValue;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
				return boolReturnValue;
			}
			finally
			{
				// The database connection is closed on every path, including after an exception.
				ocTdService.Close();
			}
		}
		
		private static bool ConfigureProperConnName(string properConnName, string improperConnName)
		{
			OleDbConnection ocTdService = new OleDbConnection();
			bool boolReturnValue = false;
			try
			{
				// Renames IC102Connection rows whose CONN_NAME equals the second argument to the
				// first argument; returns true when at least one row changed.
				string strSQL = "UPDATE tbl_conn_settings SET " + "tbl_conn_settings.CONN_NAME = ?" +
					" WHERE " + "tbl_conn_settings.CONN_NAME = ?" +
					" AND " + " tbl_conn_settings.CONN_TYPE = \"IC102Connection\"";
				if (Preferences.PrefsSingleton.OpenDbConnection(ref ocTdService))
				{
					OleDbCommand oOleDbCmd = new OleDbCommand();
					oOleDbCmd.Connection = ocTdService;
					oOleDbCmd.CommandType = CommandType.Text;
					oOleDbCmd.CommandText = strSQL;
					// Positional binding: the first value fills SET and the second fills WHERE.
					oOleDbCmd.Parameters.AddWithValue("@NEW_CONN_NAME", properConnName ?? "");
					oOleDbCmd.Parameters.AddWithValue("@OLD_CONN_NAME", improperConnName ?? "");
					if (oOleDbCmd.ExecuteNonQuery() != 0)
					{
						boolReturnValue = true;
					}
				}
				return boolReturnValue;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
				return boolReturnValue;
			}
			finally
			{
				ocTdService.Close();
			}
		}
		
		private static bool ConfigureProperSiteName(string properConnName, string improperSiteName)
		{
			OleDbConnection ocTdService = new OleDbConnection();
			bool boolReturnValue = false;
			try
			{
				string strSQL = "UPDATE tbl_conn_settings SET "
					+ "tbl_conn_settings.SITE_NAME = ?" + " WHERE "
					+ "tbl_conn_settings.SITE_NAME = ?";
				string strSQL2 = "UPDATE tbl_connlogger_settings SET "
					+ "tbl_connlogger_settings.SITE_NAME = ?" + " WHERE "
					+ "tbl_connlogger_settings.SITE_NAME = ?";
				if (Preferences.PrefsSingleton.OpenDbConnection(ref ocTdService))
				{
					OleDbCommand oOleDbCmd = new OleDbCommand();
					oOleDbCmd.Connection = ocTdService;
					oOleDbCmd.CommandType = CommandType.Text;
					// Replaces SITE_NAME in both settings tables; the second table is only updated
					// when the first changed at least one row, and true needs both to change rows.
					oOleDbCmd.CommandText = strSQL;
					oOleDbCmd.Parameters.AddWithValue("@NEW_SITE_NAME", properConnName ?? "");
					oOleDbCmd.Parameters.AddWithValue("@OLD_SITE_NAME", improperSiteName ?? "");

					if (oOleDbCmd.ExecuteNonQuery() != 0)
					{
						// The same two parameters are reused for the second statement.
						oOleDbCmd.CommandText = strSQL2;
						if (oOleDbCmd.ExecuteNonQuery() != 0)
						{
							boolReturnValue = true;
						}
					}
				}
				return boolReturnValue;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
				return boolReturnValue;
			}
			finally
			{
				ocTdService.Close();
			}
		}

		private int GetAvailableVCPs(ref ArrayList vcpList)
		{
			int returnValue = 0;
			try
			{
				string[] valNames = null;
				string ACRDEVICE = "VCP";
				// Each value under SERIALCOMM maps a device name to a port name; only entries
				// whose name contains "VCP" are taken, and their COM numbers are collected.
				RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("HARDWARE\\DEVICEMAP\\SERIALCOMM");
				ArrayList serialList = new ArrayList();
				if (registryKey != null)
				{
					valNames = registryKey.GetValueNames();
					for (int i = 0; i < valNames.Length; i++)
					{
						// The second condition selects virtual COM port entries; others are
						// ignored.
						if (valNames[i] != null && valNames[i].Length > 0
							&& valNames[i].IndexOf(ACRDEVICE) >= 0)
						{
							string buff = "";
							buff = (String)registryKey.GetValue(valNames[i]);
							// Drops the three-letter prefix: "COM12" gives 12. A value without
							// that prefix throws and the method returns 0.
							buff = buff.Substring(3, buff.Length - 3);
							serialList.Add(int.Parse(buff));
						}
					}
					if (serialList != null && serialList.Count > 0)
					{
						// vcpList receives the serial numbers of IC102 cables using those ports;
						// the count is returned and drives the busy check in GetAvailable.
						RemoveNonIC102s(ref vcpList, serialList);
						if (vcpList != null && vcpList.Count > 0)
						{
							returnValue = vcpList.Count;
						}
					}
				}
				return returnValue;
			}                        
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
				return returnValue;
			}
		}

		private void RemoveNonIC102s(ref ArrayList vcpList, ArrayList serialList)
		{
			try
			{
				int i = 0;
				string[] subKeys = new string[0];
				string localKSerial = "";
				string desctiptor = "";
				string localKACRSerial1 = "";
				string friendlyname = "";
				string subKey = "";
				string localKLocation1 = "";
				string fullfrnpath = "";

				string localKeys = @"SYSTEM\CurrentControlSet\Enum\FTDIBUS";
				desctiptor = "SYSTEM\\CurrentControlSet\\Enum\\USB\\Vid_0403&Pid_6001";

				// Scans every FTDIBUS device key, keeps the ones identified as IC102 or LIC102
				// cables, and appends each one's serial number to vcpList when its friendly name
				// shows one of the given COM ports.
				RegistryKey localKey = Registry.LocalMachine.OpenSubKey(localKeys);

				if (localKey != null)
				{
					subKeys = localKey.GetSubKeyNames();
					localKey.Close();
					for (i = 0; i < subKeys.Length; i++)
					{
						subKey = subKeys[i];
						// Only device keys containing VID_0403+PID are examined.
						if (subKeys[i].IndexOf("VID_0403+PID", 0, subKeys[i].Length) >= 0)
						{
							// The friendly name, e.g. "ACR IC102 (COM5)", is stored on the 0000
							// instance subkey.
							localKACRSerial1 = localKeys + "\\" + subKeys[i] + "\\0000";

							localKey = Registry.LocalMachine.OpenSubKey(localKACRSerial1);
							if (localKey == null)
							{
								continue;
							}
							friendlyname = (String)localKey.GetValue("FriendlyName");
							if (friendlyname == null)
							{
								continue;
							}
							localKey.Close();
							// A generic "USB Serial Port" name needs the extra check below; IC102
							// and LIC102 names are accepted directly.
							if (friendlyname.IndexOf("ACR LIC102", 0, friendlyname.Length) >= 0
									|| friendlyname.IndexOf("ACR IC102", 0, friendlyname.Length) >= 0
									|| friendlyname.IndexOf("USB Serial Port", 0, friendlyname.Length) >= 0)
							{
								if (friendlyname.IndexOf("USB Serial Port", 0, friendlyname.Length) >= 0)
								{
									string strSerial = "";
									// The serial starts at the AC after "+AC"; the last character
									// of the key name is excluded, and exactly 8 characters must
									// remain. Example: a key ending "+AC123456A" gives "AC123456".
									int iSerialStart = subKey.IndexOf("+AC") + 1;
									if (iSerialStart < 0)
									{
										continue;
									}
									int iSerialEnd = subKey.Length - 1;
									if (iSerialEnd - iSerialStart != 8)
									{
										continue;
									}

									strSerial = subKey.Substring(iSerialStart, iSerialEnd - iSerialStart);
									fullfrnpath = desctiptor + "\\" + strSerial;
									localKey = Registry.LocalMachine.OpenSubKey(fullfrnpath);
									if (localKey == null)
									{
										continue;
									}
									// For a generic name, the USB key's LocationInformation must
									// read "ACR IC102" or "ACR LIC102" for the cable to count.
									localKLocation1 = (String)localKey.GetValue("LocationInformation");
									localKey.Close();
									if (localKLocation1 == null || (localKLocation1 != "ACR IC102" && localKLocation1 != "ACR LIC102"))
									{
										continue;
									}
								}
								//find current COM number that are mached that of FTDIBUS retgistry.
								string localKeySerial = "";
								for (int j = 0; j < serialList.Count; j++)
								{
									// The parentheses keep "(COM1)" from matching "(COM12)", and
									// the match must start after index 0.
									if (friendlyname.
										IndexOf(String.Format("(COM{0})", (int)serialList[j]), 0, friendlyname.Length) > 0)
									{
										// Takes the 8 characters before the key's last character,
										// the same serial as in the earlier example; a key
										// matching several listed ports adds its serial once per
										// match.
										localKeySerial = subKeys[i].
											Substring(subKeys[i].Length - 9, 8);
										if (localKeySerial != null && localKeySerial.Length > 0)
										{
											vcpList.Add(localKeySerial);
										}
									}
								}
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
	}
}
