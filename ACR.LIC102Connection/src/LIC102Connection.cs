/*
 * Connects to an LIC102 cable in one of two ways, chosen by ConnIDInfo.DeviceUse: as a virtual COM
 * port through SerialPort, or directly through the native ftd2xx driver using a handle kept in
 * ConnIDInfo.USBHandle. The mode is read back from bit 2 of the device's ConfigData registry value
 * by SetModeVCPUSB. Discovery runs through GetAvailable, which merges still-reachable entries from
 * m_portlist with devices found by the native list calls and the registry, then rebuilds
 * m_portlist; every later handle change is written back into that list through UpdateStaticList.
 * Exchanges go through Contact and its two variants, which send a request and poll until the
 * expected reply length arrives, the line stays silent too long or the overall TimeOut passes;
 * CloseConnection sets IsCancelContact so a running exchange stops at its next check. Timing and
 * device options move in and out as XML, and icon and image indices are cached in two-column
 * tables with column 0 for direct USB and column 1 for VCP.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Threading;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using static ACR.PRIVONO.TRPublic.Preferences;
using System.Drawing;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

using Microsoft.Win32;

namespace ACR.LIC102Connection
{
    public class LIC102Connection : BaseConnection
    {
        /// <summary>
        /// Captured once, when the type is first used, from the thread that touches it first; a
        /// later change to that thread's culture is not picked up here, but most methods read the
        /// current culture again into a local ci.
        /// </summary>
        internal static System.Globalization.CultureInfo CI =
            System.Threading.Thread.CurrentThread.CurrentCulture;
        /// <summary>
        /// Set by the static constructor before any member runs, so every GetString and GetObject
        /// call in the class can rely on it being non-null.
        /// </summary>
        internal static ResourceManager RM;

        /// <summary>
        /// Count-only form: with FT_LIST_NUMBER_ONLY the driver writes the number of attached
        /// devices into the first ref argument, which GetDeviceCount returns.
        /// </summary>
        [DllImport("ftd2xx.dll")]
        private static extern FT_STATUS FT_ListDevices(ref Int32 count, ref Int32 dummy, FTDeviceFlag dwFlags);

        /// <summary>
        /// Location form of the list call; the three FT_ListDevices overloads differ only in how
        /// the second argument is marshalled for each list mode.
        /// </summary>
        [DllImport("ftd2xx.dll")]
        private static extern FT_STATUS FT_ListDevices(Int32 index, ref UInt32 location, FTDeviceFlag dwFlags);

        /// <summary>
        /// String form: with FT_LIST_BY_INDEX combined with a description or serial flag, the
        /// driver writes that text for device index into the buffer. CharSet.Auto marshals the
        /// StringBuilder as UTF-16, which is why GetUSBDeviceInfo re-encodes the result before
        /// reading it as ASCII.
        /// </summary>
        [DllImport("ftd2xx.dll", CharSet = CharSet.Auto)]
        private static extern FT_STATUS FT_ListDevices(Int32 index, StringBuilder array, FTDeviceFlag dwFlags);

        [DllImport("ftd2xx.dll")]
        private static extern FT_STATUS FT_Open(Int32 iDevice, out IntPtr ftHandle);

        /// <summary>
        /// Opens by the serial number passed as ASCII bytes from StringToByteArray; the out handle
        /// is stored in ConnIDInfo.USBHandle by both callers even when the status is not FT_OK.
        /// </summary>
        [DllImport("ftd2xx.dll")]
        private static extern FT_STATUS FT_OpenEx(byte[] DeviceSN, FTDeviceFlag dwFlag, out IntPtr ftHandle);

        [DllImport("ftd2xx.dll")]
        private static extern FT_STATUS FT_Close(IntPtr ftHandle);

        /// <summary>
        /// Reads up to dwBytesToRead bytes into lpBuffer and reports the count actually read in
        /// lpdwBytesReturned; Contact caps the request at the intermediate buffer length.
        /// </summary>
        [DllImport("ftd2xx.dll", CharSet = CharSet.Auto)]
        private static extern FT_STATUS FT_Read(IntPtr ftHandle, byte[] lpBuffer, int dwBytesToRead, ref int lpdwBytesReturned);

        [DllImport("ftd2xx.dll")]
        private static extern FT_STATUS FT_Write(IntPtr ftHandle, byte[] lpBuffer, int dwBytesToWrite, ref int intlpdwBytesWritten);

        [DllImport("ftd2xx.dll")]
        private static extern FT_STATUS FT_SetTimeouts(IntPtr ftHandle, int dwReadTimeout, int dwWriteTimeout);

        /// <summary>
        /// Reports how many received bytes wait in the driver queue; Contact polls this before each
        /// FT_Read so a read never waits on an empty queue.
        /// </summary>
        [DllImport("ftd2xx.dll")]
        private static extern FT_STATUS FT_GetQueueStatus(IntPtr ftHandle, ref Int32 lpdwAmountInRxQueue);

        /// <summary>
        /// Used by GetAvailable only as a liveness test: an FT_OK status on a stored handle keeps
        /// that entry in the list across a rescan.
        /// </summary>
        [DllImport("ftd2xx.dll")]
        private static extern FT_STATUS FT_GetDeviceInfo(IntPtr ftHandle, ref UInt32 pftType, ref UInt32 lpdwID, StringBuilder pcSerialNumber, StringBuilder pcDescription, ref Int32 pvDummy);

        /// <summary>
        /// The mask is a bit set, so FT_PURGE_RX | FT_PURGE_TX (1 | 2 = 3) clears both directions
        /// in one call.
        /// </summary>
        [DllImport("ftd2xx.dll")]
        private static extern FT_STATUS FT_Purge(IntPtr ftHandle, FTPurgeFlag dwMask);

        [DllImport("ftd2xx.dll")]
        private static extern FT_STATUS FT_SetBaudRate(IntPtr ftHandle, Int32 dwBaudRate);

        /// <summary>
        /// Sets the driver's USB transfer sizes; InitLIC102Prop calls it once per fresh open with
        /// 65536 bytes in and 4096 bytes out.
        /// </summary>
        [DllImport("ftd2xx.dll")]
        private static extern FT_STATUS FT_SetUSBParameters(IntPtr ftHandle, Int32 dwInTransferSize, Int32 dwOutTransferSize);

        [DllImport("ftd2xx.dll")]
        private static extern FT_STATUS FT_SetResetPipeRetryCount(IntPtr ftHandle, int dwCount);

        [DllImport("ftd2xx.dll")]
        private static extern FT_STATUS FT_CyclePort(IntPtr ftHandle);

        /// <summary>
        /// Carries the per-device transfer mode in ConnIDInfo.DeviceInfo; a new instance starts in
        /// UseVCP mode.
        /// </summary>
        internal class CDevice
        {
            public DeviceUseKey DeviceUse
            {
                get => this.m_DeviceUse;
                set => this.m_DeviceUse = value;
            }
            protected DeviceUseKey m_DeviceUse = DeviceUseKey.UseVCP;
            public CDevice()
            {
            }
        }

        /// <summary>
        /// Values are returned straight from the native calls, so the members must keep this order,
        /// counting from FT_OK = 0, for a returned number to land on the right name.
        /// </summary>
        public enum FT_STATUS
        {
            FT_OK = 0,
            FT_INVALID_HANDLE,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED,
            FT_IO_ERROR,
            FT_INSUFFICIENT_RESOURCES,
            FT_INVALID_PARAMETER,
            FT_INVALID_BAUD_RATE,
            FT_DEVICE_NOT_OPENED_FOR_ERASE,
            FT_DEVICE_NOT_OPENED_FOR_WRITE,
            FT_FAILED_TO_WRITE_DEVICE,
            FT_EEPROM_READ_FAILED,
            FT_EEPROM_WRITE_FAILED,
            FT_EEPROM_ERASE_FAILED,
            FT_EEPROM_NOT_PRESENT,
            FT_EEPROM_NOT_PROGRAMMED,
            FT_INVALID_ARGS,
            FT_NOT_SUPPORTED,
            FT_OTHER_ERROR,
            FT_DEVICE_LIST_NOT_READY
        }
        /// <summary>
        /// The list flags occupy the high bits and the open flags the low bits, so callers combine
        /// one of each with | in the FT_ListDevices calls.
        /// </summary>
        private enum FTDeviceFlag: uint
        {
            FT_LIST_NUMBER_ONLY = 0x80000000,
            FT_LIST_BY_INDEX = 0x40000000,
            FT_LIST_ALL = 0x20000000,
            FT_OPEN_BY_SERIAL_NUMBER = 0x00000001,
            FT_OPEN_BY_DESCRIPTION = 0x00000002,
            FT_OPEN_BY_LOCATION = 0x00000004
        }

        /// <summary>
        /// FT_PURGE_TX takes the implicit value 2, one bit above FT_PURGE_RX, so the two can be
        /// OR'd into a single mask.
        /// </summary>
        private enum FTPurgeFlag : uint
        {
            FT_PURGE_RX = 1,
            FT_PURGE_TX
        }
        /// <summary>
        /// Orders LIC102ConnectionIDInfo entries by ascending Port; both arguments must be of that
        /// type or the casts throw InvalidCastException.
        /// </summary>
        internal class CPortSort : IComparer
        {
            public int Compare(Object x, Object y)
            {
                return ((LIC102ConnectionIDInfo)x).Port.CompareTo(((LIC102ConnectionIDInfo)y).Port);
            }
        }

        /// <summary>
        /// Per-instance list of known LIC102ConnectionIDInfo entries. GetAvailable rebuilds it on
        /// each scan and UpdateStaticList replaces the entry whose serial matches ConnIDInfo after
        /// every open or close.
        /// </summary>
        internal ArrayList m_portlist = new ArrayList();
        /// <summary>
        /// Used only in VCP mode; InitSerialPortProp recreates it if it is null, and its settings
        /// are reapplied before each Contact.
        /// </summary>
        internal SerialPort m_SerialPort = new SerialPort();

        /// <summary>
        /// The default ConnIDInfo points at COM1 with a new CDevice in VCP mode; TimeOut is 12000
        /// ms here but 10000 ms in the other constructor.
        /// </summary>
        public LIC102Connection ()
        {
            IsBackupSession = false;
            ConnIDInfo = new LIC102ConnectionIDInfo();
            ConnIDInfo.Port = 1;
            ConnIDInfo.Description = "COM1";
            ConnIDInfo.DeviceInfo = new CDevice();
            //set the timing values
            ResponseDelay = 1000;
            BackupResponseDelay = 1000;
            InterCharDelay = 0;
            BackupInterCharDelay = 0;
            TimeOut = 12000;
        }

        /// <summary>
        /// Takes over the given connection info, which must be an LIC102ConnectionIDInfo or the
        /// cast throws, then syncs its transfer mode with the registry through SetModeVCPUSB before
        /// setting the timing defaults.
        /// </summary>
        public LIC102Connection(BaseConnectionIDInfo argConnectionIDInfo)
        {
            ConnIDInfo = (LIC102ConnectionIDInfo) argConnectionIDInfo;
            IsBackupSession = false;
            // The second argument is evaluated before the call, so it carries the mode held before
            // the registry is read; SetModeVCPUSB then overwrites ConnIDInfo.DeviceUse with the
            // registry value.
            SetModeVCPUSB(ConnIDInfo, ConnIDInfo.DeviceUse);
            //set the driver timing values to default
            ResponseDelay = 1000;
            BackupResponseDelay = 1000;
            InterCharDelay = 0;
            BackupInterCharDelay = 0;
            TimeOut = 10000;
        }

        /// <summary>
        /// Prepares the direct USB channel: it opens the device by serial number when no handle is
        /// held, then applies the baud rate on every call and the transfer sizes and pipe-retry
        /// count only after a fresh open. Every failure closes the handle, zeroes it and syncs
        /// m_portlist, so callers can treat a zero handle as closed. Exceptions are swallowed and
        /// reported as false.
        /// </summary>
        bool InitLIC102Prop() 
        {
            bool res = false;
            try
            {
                FT_STATUS status;
                bool wasOpen = false;

                // A zero handle is the class's marker for closed; CloseConnection and the failure
                // paths below set it back to zero.
                if (ConnIDInfo.USBHandle.ToInt32() == 0) 
                {
                    IntPtr ptr = IntPtr.Zero;
                    byte[] serialNumber = StringToByteArray(ConnIDInfo.SerialNumber);
                    // Serial-number open; the status is checked only after the handle has been
                    // stored, so a failed open still leaves whatever value came back from the
                    // driver.
                    status = FT_OpenEx(serialNumber, FTDeviceFlag.FT_OPEN_BY_SERIAL_NUMBER, out ptr);

                    ConnIDInfo.USBHandle = ptr;

                    // Pushes the new handle into the matching m_portlist entry so GetAvailable's
                    // liveness check sees it.
                    UpdateStaticList();

                    if (status != FT_STATUS.FT_OK)
                    {
                        return false;
                    }

                    PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + 
                        this.ConnIDInfo.ConnectionName, 
                        RM.GetString("MsgPortOpened", System.Globalization.CultureInfo.InvariantCulture), 
                        RM.GetString("MsgPortOpened", CI));
                    }
 				else
				{
					wasOpen = true;
				}

                // Applied even to an already open handle, because BaudRate may have changed
                // through SetConnInfo since the last exchange.
                status = FT_SetBaudRate(ConnIDInfo.USBHandle, this.BaudRate);
                if (status != FT_STATUS.FT_OK)
                {
                    PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + 
                        this.ConnIDInfo.ConnectionName, 
                        RM.GetString("MsgPortOpened", System.Globalization.CultureInfo.InvariantCulture), 
                        RM.GetString("PortNotAvailable", CI));
                    FT_Close(ConnIDInfo.USBHandle);
                    ConnIDInfo.USBHandle = new IntPtr(0);
                    UpdateStaticList();
                    return false;
                }
 				// Transfer sizes and pipe-retry count are set once per open; wasOpen skips them on
 				// later calls that reuse the handle.
 				if (!wasOpen)
				{
					status = FT_SetUSBParameters(ConnIDInfo.USBHandle, 65536, 4096);
					if (status != FT_STATUS.FT_OK)
					{
						PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + 
							this.ConnIDInfo.ConnectionName, 
							RM.GetString("MsgPortOpened", System.Globalization.CultureInfo.InvariantCulture), 
							RM.GetString("PortNotAvailable", CI));
						FT_Close(ConnIDInfo.USBHandle);
						ConnIDInfo.USBHandle = new IntPtr(0);
						UpdateStaticList();
						return false;
					}
					//enable the pipe reset retry to increase resilience
					status = FT_SetResetPipeRetryCount(ConnIDInfo.USBHandle, 100);
					if (status != FT_STATUS.FT_OK)
					{
						PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + 
							this.ConnIDInfo.ConnectionName, 
							RM.GetString("MsgPortOpened", System.Globalization.CultureInfo.InvariantCulture), 
							RM.GetString("PortNotAvailable", CI));
						FT_Close(ConnIDInfo.USBHandle);
						ConnIDInfo.USBHandle = IntPtr.Zero;
						UpdateStaticList();
						return false;
					}
				}

                res = true;
            }
            catch 
            {
            }

            // False when any step threw before res was set; the handle may still be open in that
            // case.
            return res;
        }
        /// <summary>
        /// Applies 8 data bits, no parity, one stop bit, the configured BaudRate and TimeOut, and
        /// raised DTR and RTS to m_SerialPort. Contact calls it before each exchange so settings
        /// changed in between take effect.
        /// </summary>
        void InitSerialPortProp()
        {
            string excptInfo = "";
            try
            {
                excptInfo = " : " + ConnIDInfo.ConnectionName;
                if (m_SerialPort == null) m_SerialPort = new SerialPort();
                // SerialPort refuses a PortName change while open, so the name is only set from
                // ConnIDInfo.Port when the port is closed; an open port keeps its current name.
                if (!m_SerialPort.IsOpen)
                {
                    m_SerialPort.PortName = string.Format("COM{0}", ((int)(ConnIDInfo.Port)));
                }
                m_SerialPort.Parity = System.IO.Ports.Parity.None;
                m_SerialPort.StopBits = System.IO.Ports.StopBits.One;
                m_SerialPort.DataBits = 8;
                m_SerialPort.BaudRate = this.BaudRate;
                // These timeouts are provisional: Contact and its variants overwrite ReadTimeout
                // and WriteTimeout with the response delay and 60000 ms right afterwards.
                m_SerialPort.ReadTimeout = this.TimeOut;
                m_SerialPort.WriteTimeout = this.TimeOut;
                m_SerialPort.DtrEnable = true;
                m_SerialPort.RtsEnable = true;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + excptInfo,
                                                  System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                  OutputKey.ERROR_ONLY, true);
            }

        }

        /// <summary>
        /// Looks up the COM number Windows assigned to a device with this serial under the FTDIBUS
        /// enumeration key, whose subkey name is the serial followed by "A". Returns 1 when the key
        /// or PortName is missing or the name does not parse, since every exception is swallowed.
        /// </summary>
        static int SN2PortNumber(string SN)
            {
            int portnum = 1;
            try
            {
                string strPath = "";
                string portname = "";
                strPath =
                string.Format(
                  "SYSTEM\\CurrentControlSet\\Enum\\FTDIBUS\\VID_0403+PID_E541+{0}A\\0000\\Device Parameters", SN);

                // The path ends in "\0000\Device Parameters", the subkey where the driver keeps
                // PortName for the first interface of the device.
                RegistryKey rkey = Registry.LocalMachine.OpenSubKey(strPath);
                //						found one in the known registry keys that are valid
                if (rkey != null)
                {
                    portname = (string)rkey.GetValue("PortName");
                    rkey.Close();
                    if (portname != null)
                    {
                        // Strips the "COM" prefix, so "COM5" yields 5; a name such as "COMX" makes
                        // int.Parse throw and the method returns the default 1.
                        portname = portname.Replace("COM", "");
                        portnum = int.Parse(portname);
                    }

                }
            }
            catch     {}
            return portnum;

            }
        /// <summary>
        /// Reads the description and serial of device index from the native driver and fills info
        /// with the LIC102 fields, the derived connection name and the COM port. Returns true only
        /// for devices whose description contains " LIC102" after its first character. As a side
        /// effect it renames stored connection rows that still use the "COMn" name, through the
        /// three database helpers.
        /// </summary>
        static internal bool GetUSBDeviceInfo(int index, out LIC102ConnectionIDInfo info)
        {
            info = new LIC102ConnectionIDInfo();
            try
            {
                #region empty_struct
                // These defaults stay in info whenever the method returns false, including when
                // the native calls fail; Port and Index both start at index.
                info.USBHandle = IntPtr.Zero;
                info.Description = string.Format("LIC102 cable#{0}", index + 1);
                info.DeviceName = info.Description;
                info.SerialNumber = string.Format("12345-{0}", index + 1);
                info.Port = index;
                info.Index = index;
                info.Device = DeviceKey.LIC102;
                info.IsAvailable = true;
                info.DeviceInfo = new CDevice();
                info.LocationID = 0;
                #endregion end_empty_struct
                #region structCreation 
                FT_STATUS status;
                StringBuilder mybuf = new StringBuilder();

                byte[] ByteArr;
                byte[] NewByteArr;
                int maxLen = 5;
                bool IsSucess = false;

 
                // Up to five attempts: FT_INVALID_HANDLE waits one second and tries again, FT_OK
                // ends the loop, and any other status returns false at once. Five
                // FT_INVALID_HANDLE results in a row take about five seconds and then return
                // false.
                for (int j = 0; j < maxLen; j++)
                {
                  status = FT_ListDevices(index, mybuf, FTDeviceFlag.FT_LIST_BY_INDEX | 
                                                          FTDeviceFlag.FT_OPEN_BY_DESCRIPTION);
                  switch (status)
                  {
                      case FT_STATUS.FT_INVALID_HANDLE:
                      Thread.Sleep(1000);
                      continue;
                      case FT_STATUS.FT_OK:
                      IsSucess = true;
                      break;
                      default:
                      return false;
                  }
                  if (IsSucess) break;
                }
                if (!IsSucess) return false;
                
                // The driver writes single-byte text into the buffer marshalled as UTF-16, so each
                // char holds two of those bytes; re-encoding the chars as UTF-16 gives back the
                // raw bytes, and the scan below finds the byte terminator.
                ByteArr = new UnicodeEncoding().GetBytes(mybuf.ToString());

                //get the index of the trailing NULL
                int idx = 0;
                // Stops at the first zero byte, or at the end of the array if none is found, so
                // idx is the text length in bytes.
                for (; idx < ByteArr.Length; idx++)
                    if (ByteArr[idx] == 0) break;

                // if we found it resize the array
                NewByteArr = new byte[idx];
                Array.Copy(ByteArr, 0, NewByteArr, 0, idx);
                // Bytes above 127 are not valid ASCII and decode as '?'.
                info.Description = ASCIIEncoding.ASCII.GetString(NewByteArr);

                bool FoundIt = false;

                // Descriptions of eight characters or fewer are rejected without a search, so
                // FoundIt stays false.
                if (info.Description != null)
                    if (info.Description.Length > 8)
                    {
                        // Requires the match after position 0, so the description must have at
                        // least one character before " LIC102"; one that starts with "LIC102" is
                        // rejected.
                        int i = info.Description.IndexOf(" LIC102");
                        if (i > 0)
                        {
                            // Drops everything up to the space, so "Cable LIC102 A" becomes
                            // "LIC102 A".
                            info.Description = info.Description.Substring(i + 1);
                            // Same buffer, now with the serial-number flag; the status is not
                            // checked, so the buffer text is used as returned.
                            status = FT_ListDevices(index, mybuf, FTDeviceFlag.FT_LIST_BY_INDEX |
                                FTDeviceFlag.FT_OPEN_BY_SERIAL_NUMBER);
                            byte[] arSerial;
                            string str;
                            string chkStr;

                            arSerial = new UnicodeEncoding().GetBytes(mybuf.ToString());
                            info.SerialNumber = ASCIIEncoding.ASCII.GetString(arSerial);
                            // Here the text is cut at the first "\0" char of the decoded string
                            // rather than by a byte scan; a serial without a terminator is kept
                            // whole.
                            if (info.SerialNumber.IndexOf("\0") >= 0)
                            {
                                info.SerialNumber = info.SerialNumber.Substring(0, info.SerialNumber.IndexOf("\0"));
                            }
                            info.DeviceName = info.Description;
                            info.ConnectionName = string.Format("{0} {1}",info.Description,info.SerialNumber);
                            // SN2PortNumber falls back to 1, so a device missing from the registry
                            // reports COM1.
                            info.Port = SN2PortNumber(info.SerialNumber);
                            str = info.ConnectionName;
                            chkStr = "COM" + info.Port.ToString();
                           string strImproperSiteName = "";
                           // Short-circuit order matters: the connection row is renamed only when
                           // a row exists under the "COMn" name and none under the new one, and
                           // the site rename runs only after that update changed rows and a
                           // migrated site name was found. The result does not affect FoundIt.
                           if ((GetIsUsingImproperName(ref strImproperSiteName, str, chkStr)) &&
                               (ConfigureProperConnName(str, chkStr)) &&
                               ((strImproperSiteName != null) && (strImproperSiteName.Length > 0)))
                           {
                               if (ConfigureProperSiteName(str, strImproperSiteName))
                               {
                                   PrefsSingleton.PromptMsg(str, string.Format("{0} >>>>  >>>> {1}", strImproperSiteName, str),
                                       OutputKey.COMPLETE_ONLY);
                               }
                           }
                            // The device counts as found whether or not the database rename took
                            // place.
                            FoundIt = true;
                        }
                    }

                return FoundIt;
            }
            #endregion endstructcreation 
            catch (Exception ex)
            {
                // Any exception ends in a false return with info holding whatever fields were set
                // before the throw.
                string msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Returns the number of devices the native driver reports, or 0 when the call fails or
        /// throws.
        /// </summary>
        static internal int GetDeviceCount()
        {
            int count = 0;
            try
            {
               FT_STATUS status;
               int index = 0;
               int myDummy1 = 0, myDummy2 = 0;
               

                 // With FT_LIST_NUMBER_ONLY the count comes back in the first ref argument, which
                 // is why index, not a separate variable, is returned.
                 status = FT_ListDevices(ref index, ref myDummy1, FTDeviceFlag.FT_LIST_NUMBER_ONLY);
                if (status == FT_STATUS.FT_OK)
                    return index;
            }
            catch (Exception ex)
            {
            string msg = ex.Message;
                count = 0;
            }
            return count;
        }
        /// <summary>
        /// ASCII-encodes the string for FT_OpenEx; characters above 127 become '?', and a null
        /// string makes GetBytes throw ArgumentNullException.
        /// </summary>
        internal static byte[] StringToByteArray(string StringToConvert)
        {

                System.Text.ASCIIEncoding sEncoding = new ASCIIEncoding();
                return sEncoding.GetBytes(StringToConvert);


        }


        /// <summary>
        /// Check which connection mode currently set
        /// </summary>
        /// <param name="idInfo">Connection ID Info</param>
        /// <returns>Registry config data</returns>
        internal int GetModeVCPUSB(LIC102ConnectionIDInfo ConnInfo, DeviceUseKey argDeviceUse, string deviceKeyPath, 
            ref RegistryKey deviceKey, ref bool argIsUseMismatched, ref int configRematchedValue)
        {
            // Returns the raw ConfigData value, or 0 when the serial is empty or the key is
            // missing; the ref outputs say whether bit 2 disagrees with argDeviceUse and what
            // value would make it agree. Both ref outputs are left untouched when no key is read.
            int cfg = 0;
            try
            {
                if ((ConnInfo.SerialNumber != null) && (ConnInfo.SerialNumber.Length > 0))
                {


                    deviceKey = Registry.LocalMachine.OpenSubKey(deviceKeyPath);
                    if (deviceKey != null)
                    {
                        // The cast requires ConfigData to be stored as a 32-bit integer; a missing
                        // value makes the cast throw, which lands in the catch and returns 0.
                        cfg = (int)deviceKey.GetValue("ConfigData");//get the whole configData value
                        configRematchedValue = cfg;
                        // Bit 2 (mask 0x4) encodes the mode: set means VCP, clear means direct
                        // USB, matching GetModeVCPUSBRevised.
                        if (argDeviceUse == DeviceUseKey.UseVCP)
                        {
                            if ((cfg & 0x4) == 0) //if USBDirect == 0,then 
                            {
                                // Sets bit 2 for VCP use; for example cfg 0x08 gives a rematched
                                // value of 0x0C.
                                configRematchedValue = (cfg | (1 << 2));
                                argIsUseMismatched = true;
                            }

                        }
                        else
                        {
                            if ((cfg & 0x4) == 0x4)//if USBDirect == 1,then 
                            {
                                // Clears bit 2 and the sign bit; for example cfg 0x0C gives 0x08.
                                configRematchedValue = (cfg & 0x7FFFFFFB);
                                argIsUseMismatched = true;
                            }
                        }
                    }


                }


                return cfg;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ConnInfo.ConnectionName,
                                                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.ERROR_ONLY, true);
                return cfg;
            }
        }
        /// <summary>
        /// Reads ConfigData from deviceKeyPath and writes the mode it encodes into
        /// ConnInfo.DeviceUse. Returns true only when the serial is non-empty and the key opened;
        /// the opened key is handed back through deviceKey.
        /// </summary>
        internal bool GetModeVCPUSBRevised(LIC102ConnectionIDInfo ConnInfo, string deviceKeyPath, ref RegistryKey deviceKey)
        {
            bool IsSuccess = false;
            try
            {
                if ((ConnInfo.SerialNumber != null) && (ConnInfo.SerialNumber.Length > 0))
                {


                    deviceKey = Registry.LocalMachine.OpenSubKey(deviceKeyPath);
                    if (deviceKey != null)
                    {
                        // A missing ConfigData value makes the cast throw; the catch reports it
                        // and the method returns false with DeviceUse unchanged.
                        int cfg = (int)deviceKey.GetValue("ConfigData");//get the whole configData value
                        // Bit 2 clear means direct USB, set means VCP; for example 0x08 gives
                        // UseUSBDirect and 0x0C gives UseVCP.
                        if (((cfg) & 0x4) == 0) //if USBDirect == 0,then 
                        {
                            ConnInfo.DeviceUse = DeviceUseKey.UseUSBDirect;
                        }
                        else
                        {
                            ConnInfo.DeviceUse = DeviceUseKey.UseVCP;
                        }

                        IsSuccess = true;
                    }
               }

            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ConnInfo.ConnectionName,
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ERROR_ONLY, true);
            }
            return IsSuccess;
        }
        /// <summary>
        /// Set connection mode to USBDirect or VCP
        /// </summary>
        /// <param name="ConnInfo"> Connection ID Info</param>
        internal void SetModeVCPUSB(LIC102ConnectionIDInfo ConnInfo, DeviceUseKey argDeviceUse)
        {

            try
            {
                RegistryKey deviceKey = null;
                // The key is built from ConnInfo.SerialNumber under the USB enumeration branch; an
                // empty serial makes GetModeVCPUSBRevised skip the read.
                string deviceKeyPath = "SYSTEM\\CurrentControlSet\\Enum\\USB\\Vid_0403&Pid_e541\\" + string.Format("{0}", ConnInfo.SerialNumber) + "\\Device Parameters";
                // GetModeVCPUSBRevised has already written the registry mode into
                // ConnInfo.DeviceUse, so this compares the registry value with the mode the caller
                // passed in.
                if ((GetModeVCPUSBRevised(ConnInfo, deviceKeyPath, ref deviceKey)) && (ConnInfo.DeviceUse != argDeviceUse))
                {
                    // m_portlist is refreshed only when the registry mode differs from the
                    // requested one; UpdateStaticList copies this.ConnIDInfo, not the ConnInfo
                    // argument, into the list.
                    argDeviceUse = ConnInfo.DeviceUse;
                    UpdateStaticList();
                }
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ConnInfo.ConnectionName,
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ERROR_ONLY, true);
            }
        }
        /// <summary>
        /// Replaces the first m_portlist entry with the same serial number by the current
        /// ConnIDInfo object, so handle and mode changes are visible to GetAvailable. String
        /// equality is by value; when no entry matches, the list is unchanged.
        /// </summary>
        internal void UpdateStaticList()
        {
            for (int i = 0; i < m_portlist.Count; i++)
            {
                if (((LIC102ConnectionIDInfo)m_portlist[i]).SerialNumber == ConnIDInfo.SerialNumber)
                {
                    m_portlist[i] = ConnIDInfo;
                    break;
                }
            }
        }
        /// <summary>
        /// Reports the state of the channel the current mode uses: SerialPort.IsOpen for VCP, a
        /// non-zero handle for direct USB. Errors are reported and read as false.
        /// </summary>
        public override bool IsConnectionOpen
        {
            get
            {
                string excptInfo = "";
                try
                {
                    excptInfo = " : " + ConnIDInfo.ConnectionName;
                    if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
                        if (m_SerialPort != null)
                            return m_SerialPort.IsOpen;
                        else
                            return false;
                    else
                        return (ConnIDInfo.USBHandle.ToInt32() == 0)? false:true;
                }
                catch (Exception ex)
                {
                    PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + excptInfo,
                                                      System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                      OutputKey.ERROR_ONLY, true);
                }
                return false;
            }
        }
        /// <summary>
        /// Hides the base member with the LIC102 type; the getter casts the stored base info, so it
        /// throws InvalidCastException if m_ConnectionIDInfo holds any other type.
        /// </summary>
        internal new LIC102ConnectionIDInfo ConnIDInfo
        {
            get => (LIC102ConnectionIDInfo)m_ConnectionIDInfo;

            set => m_ConnectionIDInfo = value;
        }
        #region inherited methods and properties

        /// <summary>
        /// Sends sendlen chars as bytes and collects exactly recvlen reply bytes, over either the
        /// serial port or the native USB handle. Each round sends the request and polls for data; a
        /// round ends when the reply is complete or the line stays silent for twice the response
        /// delay, and rounds repeat until the overall TimeOut has passed since the first send. On
        /// return recvlen holds the number of bytes received and the result is true only if the
        /// full length arrived.
        /// </summary>
        public override bool Contact(ref char[] sendstr, int sendlen, 
                                     ref char[] recvstr, ref int recvlen)
        {
            System.Globalization.CultureInfo ci = 
                System.Threading.Thread.CurrentThread.CurrentCulture;
            bool IsSuccessful = false;
            string excptInfo = "";
            try
            {
                excptInfo = " : " + ConnIDInfo.ConnectionName;
                FT_STATUS status;
                int timeOut = 0;
                // The 1000-byte margin leaves room beyond the requested lengths; the receive
                // buffers hold recvlen + 1000 bytes.
                byte[] sendbuffer = new byte[sendlen + 1000];
                byte[] recvbuffer = new byte[recvlen + 1000];
                byte[] intermedbuffer = new byte[recvlen + 1000];
                int NumOfBytesRead, i, j;
                Int32 iNumGot = 0; Int32 totalRead = 0, NumSent = 0;
                DateTime startTime, nowTime;

                //check if
                //1)the serial port is open
                //2)port settings are what they should be.
                //Note: the port settings may have been changed by an external app
                for (i = 0; i < sendlen; i++)
                {
                    // Convert.ToByte throws OverflowException for a char above 255, which the
                    // catch reports as a failed exchange.
                    sendbuffer[i] = Convert.ToByte(sendstr[i]);
                }

                // VCP mode opens the port on first use and reapplies its settings each time;
                // direct USB mode goes through InitLIC102Prop, whose result is not checked here.
                if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
                {
                    InitSerialPortProp();

                    if (!m_SerialPort.IsOpen)
                    {
                        m_SerialPort.Open();

                        PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " +
                                                ConnIDInfo.ConnectionName, RM.GetString("MsgPortOpened", System.Globalization.CultureInfo.InvariantCulture),
                                                RM.GetString("MsgPortOpened", ci));
                    }
                }
                else
                    InitLIC102Prop();
                
                int recvBufferLen;
                int delayTime;
                // recvBufferLen is the exact reply length expected; it is the stop condition of
                // both loops.
                recvBufferLen = recvlen;
                startTime = DateTime.Now;
                nowTime = DateTime.Now;
                IsSuccessful = false;

                // Backup sessions use the backup delays. In both branches the silence limit is
                // twice the response delay, so a ResponseDelay of 1000 ms allows 2000 ms without
                // new data before a round gives up.
                if (IsBackupSession)
                {
                    timeOut = BackupResponseDelay * 2;
                    delayTime = BackupInterCharDelay;

                    if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
                    {
                        // Writes get a fixed 60000 ms limit, independent of the response delays;
                        // reads use the response delay as their timeout.
                        m_SerialPort.WriteTimeout = 60000;
                        m_SerialPort.ReadTimeout = BackupResponseDelay;
                        // Discards stale bytes once before the first send so they are not counted
                        // as reply; later resends in the loop below do not discard again.
                        m_SerialPort.DiscardInBuffer();
                        m_SerialPort.DiscardOutBuffer();
                    }
                    else
                    {
                        // Same read and write limits for the native handle; a failure here closes
                        // and zeroes the handle and returns false.
                        status = FT_SetTimeouts(ConnIDInfo.USBHandle, (int)BackupResponseDelay, 60000);
                        if (status != FT_STATUS.FT_OK)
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
                    timeOut = ResponseDelay * 2;
                    delayTime = InterCharDelay;
                    if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
                    {
                        m_SerialPort.ReadTimeout = (int)ResponseDelay;
                        m_SerialPort.WriteTimeout = 60000;
                        m_SerialPort.DiscardInBuffer();
                        m_SerialPort.DiscardOutBuffer();
                    }
                    else
                    {
                        status = FT_SetTimeouts(ConnIDInfo.USBHandle, (int)ResponseDelay, 60000);
                        if (status != FT_STATUS.FT_OK)
                        {
                            FT_Close(ConnIDInfo.USBHandle);
                            ConnIDInfo.USBHandle = IntPtr.Zero;
                            UpdateStaticList();
                            return false;
                        }
                    }
                }
                // Reset at the start of every exchange; CloseConnection sets it to true from
                // elsewhere, and the loops return false at their next check.
                IsCancelContact = false;
                // Outer loop: one request per pass. With the default 12000 ms TimeOut and a silent
                // line each pass takes a little over 2000 ms, so the request is sent about six
                // times before the method gives up.
                do
                {
                    if (IsCancelContact)
                        return false;

                    NumOfBytesRead = 0;
                    // A zero inter-char delay sends the whole buffer in one write; otherwise each
                    // byte is written alone, followed by a pause of delayTime ms.
                    if (delayTime == 0)
                    {
                        if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
                        {
                            m_SerialPort.Write(sendbuffer, 0, sendlen);
                        }
                        else
                        {
                            // Purging both queues before each direct USB send drops leftovers from
                            // an earlier round, so only the reply to this request is counted.
                            FT_Purge(ConnIDInfo.USBHandle, FTPurgeFlag.FT_PURGE_RX | FTPurgeFlag.FT_PURGE_TX);
                            status = FT_Write(ConnIDInfo.USBHandle, sendbuffer, sendlen, ref NumSent);
                            if (status != FT_STATUS.FT_OK)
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
                        if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
                        {
                            for (j = 0; j < sendlen; j++)
                            {
                                m_SerialPort.Write(sendbuffer, j, 1);
                                Thread.Sleep(delayTime);
                            }

                        }
                        else
                        {
                            // Byte-by-byte path for direct USB; the write status is not checked
                            // here, unlike the bulk write.
                            byte[] b = new byte[1];
                            for (j = 0; j < sendlen; j++)
                            {
                                b[0] = sendbuffer[j];
                                status = FT_Write(ConnIDInfo.USBHandle, b, 1, ref NumSent);
                                Thread.Sleep(delayTime);
                            }
                        }
                    }

                    // ltime marks the last moment data arrived; the silence limit is measured from
                    // it, not from the send.
                    DateTime ltime = DateTime.Now;
                    do
                    {
                        if (IsCancelContact) return false;
                        // Integer division makes the first term 0 for any BaudRate above 100, so
                        // for 57600 baud 1000 / 576000 is 0 and each poll sleeps 200 ms. A
                        // BaudRate of 0 throws DivideByZeroException, which the catch reports.
                        Thread.Sleep(1000 / ((int)(BaudRate) * 10) + 200);


                        if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
                        {
                            iNumGot = m_SerialPort.BytesToRead;
                        }
                        else
                        {
                            // The driver queue size goes into iNumGot; the status is not checked,
                            // so iNumGot keeps its previous value if the call fails.
                            FT_STATUS status2 = FT_GetQueueStatus(ConnIDInfo.USBHandle, ref iNumGot);

                        }


                        if (iNumGot >= 1)
                        {
                            NumSent = 0;
                            if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
                            {
                                // Reads whatever the port holds now; NumSent is reused here as the
                                // count of bytes just received.
                                NumSent = m_SerialPort.Read(intermedbuffer, 0, m_SerialPort.BytesToRead);
                            }
                            else
                            {
                                // Math.Min keeps the read within intermedbuffer even when the
                                // driver queue holds more than it can take.
                                status = FT_Read(ConnIDInfo.USBHandle, intermedbuffer, Math.Min(iNumGot, intermedbuffer.Length), ref NumSent);
                            }
                            if (NumSent > 0)
                            {
                                // Bytes are appended only while the total stays within the
                                // expected length; for example with recvlen 10, 6 bytes read and 3
                                // arriving, the total of 9 is copied in full.
                                if ((NumOfBytesRead + NumSent) <= recvBufferLen)
                                {
                                    Array.Copy(intermedbuffer, 0, recvbuffer, NumOfBytesRead, NumSent);
                                    NumOfBytesRead += NumSent;
                                }
                                else
                                {
                                    PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + 
                                        ConnIDInfo.ConnectionName,
                                        RM.GetString("ArrayOverflow", System.Globalization.CultureInfo.InvariantCulture),
                                        RM.GetString("ArrayOverflow", ci), OutputKey.ERROR_ONLY);

                                    // On overflow only the room left is copied, e.g. 6 read of 10
                                    // with 7 arriving copies 4; NumOfBytesRead still grows by all
                                    // 7 to 13, which ends both loops.
                                    Array.Copy(intermedbuffer, 0, recvbuffer, NumOfBytesRead, (recvBufferLen - NumOfBytesRead));
                                    NumOfBytesRead += NumSent;
                                    break;
                                }
                                // Fresh data restarts the silence clock; continue goes straight to
                                // the loop condition, so a complete reply exits without a further
                                // sleep.
                                ltime = DateTime.Now;
                                continue;
                            }
                        }
                        nowTime = DateTime.Now;
                        // Breaks the inner loop once no data has arrived for longer than timeOut,
                        // so a partial reply waits at most that long before a resend.
                        TimeSpan nodatatimespan = nowTime.Subtract((DateTime)ltime);
                        if (nodatatimespan.TotalMilliseconds > timeOut)
                            break;

                    } while (NumOfBytesRead < recvBufferLen);
                    // A full or overfull reply ends the exchange without resending.
                    if (NumOfBytesRead >= recvBufferLen)
                        break;

                    nowTime = DateTime.Now;
                    TimeSpan timespan = nowTime.Subtract((DateTime)startTime);
                    // Elapsed time is measured from the start of the exchange, not from the last
                    // send, so the total time spent is bounded by TimeOut plus one round.
                    if (timespan.TotalMilliseconds > TimeOut)
                    {
                        break;
                    }
                } while (true);

                // recvlen takes the raw count before it is clamped below.
                recvlen = NumOfBytesRead;
                // An exact match or overflow counts as success; the overflow case is cut back to
                // recvBufferLen so the copy below stays within the received bytes.
                if (NumOfBytesRead == recvBufferLen)
                {
                    IsSuccessful = true;
                }
                else if (NumOfBytesRead > recvBufferLen)
                {
                    NumOfBytesRead = recvBufferLen;
                    IsSuccessful = true;
                }
                else
                    IsSuccessful = false;

                // The timeout message is posted only for short replies; overflow already posted
                // its own message above.
                if ((!IsSuccessful) && (NumOfBytesRead < recvBufferLen))
                    PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName,
                                            RM.GetString("MsgCommTimeout", System.Globalization.CultureInfo.InvariantCulture),
                                            RM.GetString("MsgCommTimeout", ci), OutputKey.ERROR_ONLY);

                // Each byte becomes the char with the same code; recvstr must be at least
                // NumOfBytesRead long or indexing throws and the catch reports failure.
                for (i = 0; i < NumOfBytesRead; i++)
                    recvstr[i] = Convert.ToChar(recvbuffer[i]);
            }
            catch (Exception ex)
            {
                IsSuccessful = false;
                if (!IsCancelContact)
                {
                    PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + excptInfo,
                                                  System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                  OutputKey.ERROR_ONLY, true);
                }
            }
            return IsSuccessful;
        }
        /// <summary>
        /// VCP-only, single-send form of Contact: it does not resend and posts no timeout message
        /// when the reply is short, so the caller sees only the false result and the shorter
        /// recvlen. The silence limit is the response delay itself, not twice it, and the port is
        /// not opened here.
        /// </summary>
        public override bool ContactSuppressFailMsg(ref char[] sendstr, int sendlen, 
                                                    ref char[] recvstr, ref int recvlen)
        {
            System.Globalization.CultureInfo ci = 
                System.Threading.Thread.CurrentThread.CurrentCulture;
            bool IsSuccessful = false;
            string excptInfo = "";
            try
            {

                excptInfo = " : " + ConnIDInfo.ConnectionName;
                int i, j;
                byte[] sendbuffer = new byte[sendlen + 1000];
                byte[] recvbuffer = new byte[recvlen + 1000];
                byte[] intermedbuffer = new byte[recvlen + 1000];
                int NumOfBytesRead;
                int NumByte;
                int iNumGot = 0;

                //check if
                //1)the serial port is open
                //2)port settings are what they should be.
                //Note: the port settings may have been changed by an external app
                for (i = 0; i < sendlen; i++)
                {
                    sendbuffer[i] = Convert.ToByte(sendstr[i]);
                }
                InitSerialPortProp();
                // Only a message is posted for a closed port; the discard calls that follow throw
                // InvalidOperationException on a closed SerialPort, and the catch reports the
                // exchange as failed.
                if (!m_SerialPort.IsOpen)
                {
                    PrefsSingleton.PromptMsg(this.GetType().Name + ".ContactSuppressFailMsg(): " + 
                                             ConnIDInfo.ConnectionName,
                                             RM.GetString("MsgPortOpened", System.Globalization.CultureInfo.InvariantCulture),
                                             RM.GetString("MsgPortOpened", ci));
                }
                int recvBufferLen;
                int tmpWriteTimeout, delayTime;
                recvBufferLen = recvlen;

                DateTime startTime = DateTime.Now;
                DateTime nowTime = DateTime.Now;
                IsSuccessful = false;

                // Stale bytes are discarded before the single send so only this reply is
                // collected.
                m_SerialPort.DiscardInBuffer();
                m_SerialPort.DiscardOutBuffer();
                if (IsBackupSession)
                {

                   delayTime = BackupInterCharDelay;
                    m_SerialPort.ReadTimeout = (int)BackupResponseDelay;
                }
                else
                {
                   
                     delayTime = InterCharDelay;
                    m_SerialPort.ReadTimeout = (int)ResponseDelay;
                }
                m_SerialPort.WriteTimeout = 60000;

                // Cleared right before sending, so a CloseConnection that ran earlier does not
                // stop this exchange; a later one is seen by the check in the receive loop.
                IsCancelContact = false;
                if (IsCancelContact)
                    return false;
                NumOfBytesRead = 0;
                // A zero delay sends the buffer in one write, otherwise one byte per write with
                // delayTime ms between.
                if (delayTime == 0)
                {
                    m_SerialPort.Write(sendbuffer, 0, sendlen);
                }
                else
                {
                    for (j = 0; j < sendlen; j++)
                    {
                        m_SerialPort.Write(sendbuffer, j, 1);
                        Thread.Sleep(delayTime);
                    }
                }

                DateTime ltime = DateTime.Now;
                do
                {
                    if (IsCancelContact)
                        return false;

                    // For any BaudRate above 100 the integer division gives 0, so this yields the
                    // thread without waiting and the loop polls BytesToRead continuously.
                    Thread.Sleep(1000 / ((int)(BaudRate) * 10));

                    iNumGot = m_SerialPort.BytesToRead;
                    if (iNumGot >= 1)
                    {
                        NumByte = m_SerialPort.Read(intermedbuffer, 0, iNumGot);
                        if (NumByte > 0)
                        {
                            if ((NumOfBytesRead + NumByte) <= recvBufferLen)
                            {
                                Array.Copy(intermedbuffer, 0, recvbuffer, NumOfBytesRead, NumByte);
                                NumOfBytesRead += NumByte;
                            }
                            else
                            {
                                PrefsSingleton.PromptMsg(this.GetType().Name + ".ContactSuppressFailMsg(): " + 
                                               ConnIDInfo.ConnectionName,
                                               RM.GetString("ArrayOverflow", System.Globalization.CultureInfo.InvariantCulture),
                                               RM.GetString("ArrayOverflow", ci),
                                               OutputKey.ERROR_ONLY);

                                Array.Copy(intermedbuffer, 0, recvbuffer, NumOfBytesRead, (recvBufferLen - NumOfBytesRead));
                                NumOfBytesRead += NumByte;
                                break;
                            }
                            ltime = DateTime.Now;
                        }
                    }
                    nowTime = DateTime.Now;
                    TimeSpan nodatatimespan = nowTime.Subtract((DateTime)ltime);
                    // Silence is measured against ReadTimeout, which was set above to the plain
                    // response delay, e.g. 1000 ms.
                    if (nodatatimespan.TotalMilliseconds > m_SerialPort.ReadTimeout)
                        break;

                } while (NumOfBytesRead < recvBufferLen);

                // Same result rules as Contact: exact or overfull counts as success, and the
                // overflow case is clamped before the copy into recvstr.
                recvlen = NumOfBytesRead;
                if (NumOfBytesRead == recvBufferLen)
                {
                    IsSuccessful = true;
                }
                else if (NumOfBytesRead > recvBufferLen)
                {
                    NumOfBytesRead = recvBufferLen;
                    IsSuccessful = true;
                }
                else
                    IsSuccessful = false;

                for (i = 0; i < NumOfBytesRead; i++)
                    recvstr[i] = Convert.ToChar(recvbuffer[i]);
            }
            catch (Exception ex)
            {
                IsSuccessful = false;
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + excptInfo,
                                                  System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                  OutputKey.ERROR_ONLY, true);

            }


            return IsSuccessful;
        }

        /// <summary>
        /// Runs the same send-and-collect cycle as Contact over the serial port and returns an
        /// array of the success flag, the time of the last send and the time the loops ended. The
        /// returned start time is reset on every resend, so the two times span only the final
        /// round.
        /// </summary>
        public override object[] TestLineSpeed(ref char[] sendstr, int sendlen, 
                                               ref char[] recvstr, ref int recvlen)
        {
            System.Globalization.CultureInfo ci = 
                System.Threading.Thread.CurrentThread.CurrentCulture;

            bool IsSuccessful = false;
            DateTime startTime;
            DateTime stopTime;
            string excptInfo = "";
            startTime = DateTime.Now;
            stopTime = startTime;
            try
            {

                excptInfo = " : " + ConnIDInfo.ConnectionName;
                int i, j;
                byte[] sendbuffer = new byte[sendlen + 1000];
                byte[] recvbuffer = new byte[recvlen + 1000];
                byte[] intermedbuffer = new byte[recvlen + 1000];
                int NumOfBytesRead = 0;
                int NumByte;
                int iNumGot = 0;

                //check if
                //1)the serial port is open
                //2)port settings are what they should be.
                //Note: the port settings may have been changed by an external app
                for (i = 0; i < sendlen; i++)
                {
                    sendbuffer[i] = Convert.ToByte(sendstr[i]);
                }
                InitSerialPortProp();
                if (!m_SerialPort.IsOpen)
                {
                    PrefsSingleton.PromptMsg(this.GetType().Name + ".TestLineSpeed(): " + 
                                             ConnIDInfo.ConnectionName,
                                             RM.GetString("MsgPortOpened", System.Globalization.CultureInfo.InvariantCulture),
                                             RM.GetString("MsgPortOpened", ci));
                }
                int recvBufferLen;
                int delayTime;
                recvBufferLen = recvlen;
                DateTime sendstartTime, nowTime;
                sendstartTime = DateTime.Now;
                nowTime = DateTime.Now;
                IsSuccessful = false;


                m_SerialPort.DiscardInBuffer();
                m_SerialPort.DiscardOutBuffer();
                   // Backup sessions use the backup inter-char and response delays; ReadTimeout
                   // then also serves as the silence limit in the receive loop.
                   if (IsBackupSession)
                {

                    delayTime = BackupInterCharDelay;
                    m_SerialPort.ReadTimeout = (int) BackupResponseDelay;

                }
                else
                {

                    delayTime = InterCharDelay;
                    m_SerialPort.ReadTimeout = (int) ResponseDelay;
                }
                m_SerialPort.WriteTimeout = 60000;
                // Cleared once before the loop; a cancel breaks the inner loop, and the outer
                // check at the top of the next pass breaks the outer loop with failure.
                IsCancelContact = false;
                do
                {
                    if (IsCancelContact)
                    {
                        IsSuccessful = false;
                        break;  //exit this do-while loop and just return
                    }


                    NumOfBytesRead = 0;
                    // Taken just before each send, so the reported start is the last request sent,
                    // not the first.
                    startTime = DateTime.Now;

                    if (delayTime == 0)
                    {
                        m_SerialPort.Write(sendbuffer, 0, sendlen);
                    }
                    else
                    {
                        for (j = 0; j < sendlen; j++)
                        {
                            m_SerialPort.Write(sendbuffer, j, 1);
                            Thread.Sleep(delayTime);
                        }

                    }

                    DateTime ltime = DateTime.Now;
                    do
                    {
                        if (IsCancelContact)
                        {
                            IsSuccessful = false;
                            break;  //exit this do-while loop and just return
                        }


                        // With integer division this is 0 for any BaudRate above 100, so polling
                        // does not pause between reads.
                        Thread.Sleep(1000 / ((int)(BaudRate) * 10));

                        iNumGot = m_SerialPort.BytesToRead;
                        if (iNumGot >= 1)
                        {
                            NumByte = m_SerialPort.Read(intermedbuffer, 0, iNumGot);
                            if (NumByte > 0)
                            {
                                if ((NumOfBytesRead + NumByte) <= recvBufferLen)
                                {
                                    Array.Copy(intermedbuffer, 0, recvbuffer, NumOfBytesRead, NumByte);
                                    NumOfBytesRead += NumByte;
                                }
                                else
                                {
                                    PrefsSingleton.PromptMsg(this.GetType().Name + ".TestLineSpeed(): " + 
                                                                ConnIDInfo.ConnectionName,
                                                                RM.GetString("ArrayOverflow", System.Globalization.CultureInfo.InvariantCulture),
                                                                RM.GetString("ArrayOverflow", ci),
                                                                OutputKey.ERROR_ONLY);

                                    Array.Copy(intermedbuffer, 0, recvbuffer, NumOfBytesRead, (recvBufferLen - NumOfBytesRead));
                                    NumOfBytesRead += NumByte;
                                    break;
                                }
                                ltime = DateTime.Now;
                            }
                        }
                        nowTime = DateTime.Now;
                        TimeSpan nodatatimespan = nowTime.Subtract((DateTime)ltime);
                        // A round gives up after ReadTimeout ms without new data, and the outer
                        // loop resends while the total stays under TimeOut.
                        if (nodatatimespan.TotalMilliseconds > m_SerialPort.ReadTimeout)
                            break;

                    } while (NumOfBytesRead < recvBufferLen);
                    // A complete or overfull reply ends the test without resending.
                    if (NumOfBytesRead >= recvBufferLen)
                        break;

                    nowTime = DateTime.Now;
                    // The overall limit counts from sendstartTime, set before the first send, so
                    // resends stop once TimeOut has passed in total.
                    TimeSpan timespan = nowTime.Subtract((DateTime)sendstartTime);
                    if (timespan.TotalMilliseconds > TimeOut)
                    {
                        break;
                    }
                } while (true);

                stopTime = DateTime.Now;              //end timing instantly while all bytes are received
                recvlen = NumOfBytesRead;
                if (NumOfBytesRead == recvBufferLen)
                {
                    IsSuccessful = true;
                }
                else if (NumOfBytesRead > recvBufferLen)
                {
                    NumOfBytesRead = recvBufferLen;
                    IsSuccessful = true;
                }
                else
                    IsSuccessful = false;

                for (i = 0; i < NumOfBytesRead; i++)
                    recvstr[i] = Convert.ToChar(recvbuffer[i]);
            }
            catch (Exception ex)
            {
                IsSuccessful = false;
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + excptInfo,
                                                  System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                  OutputKey.ERROR_ONLY, true);

            }

            // Element 0 is the bool result, elements 1 and 2 the DateTime start and stop; after an
            // exception both times keep the values held when it was thrown.
            object[] obj = new object[3];
            obj[0] = IsSuccessful;
            obj[1] = startTime;
            obj[2] = stopTime;
            return obj;
        }

        /// <summary>
        /// Sets IsCancelContact first so a running Contact on another thread leaves its loops at
        /// the next check, then closes the channel of the current mode. A closed VCP port returns
        /// early without a message; in direct USB mode the closed message is posted even when no
        /// handle was held.
        /// </summary>
        public override void CloseConnection()
        {
            string excptInfo = "";
            try
            {
                excptInfo = " : " + ConnIDInfo.ConnectionName;
                //set the flag that aborts data reception
                IsCancelContact = true;

                System.Globalization.CultureInfo ci = 
                    System.Threading.Thread.CurrentThread.CurrentCulture;

                if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
                {
                    // A port that is already closed ends the call here, so no closed message is
                    // posted for it.
                    if (!m_SerialPort.IsOpen)
                        return;

                    m_SerialPort.Close();
                }
                else
                {
                    // Only a non-zero handle is closed; zeroing it and syncing m_portlist marks
                    // the device closed for IsConnectionOpen and GetAvailable.
                    if (((int)ConnIDInfo.USBHandle.ToInt32()) != 0)
                    {
                        FT_Close(ConnIDInfo.USBHandle);
                        ConnIDInfo.USBHandle = IntPtr.Zero;
                        UpdateStaticList();
                    }
                }
                PrefsSingleton.PromptMsg(this.GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + excptInfo,
                                                   RM.GetString("MsgPortClosed", System.Globalization.CultureInfo.InvariantCulture),
                                                   RM.GetString("MsgPortClosed", ci));
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + excptInfo,
                                                  System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                  OutputKey.ERROR_ONLY, true);
            }
        }

        /// <summary>
        /// Opens the channel of the current mode if it is not already open and returns true on
        /// success or when nothing needed opening. Port settings are not applied here; Contact
        /// applies them through InitSerialPortProp or InitLIC102Prop.
        /// </summary>
        public override bool OpenConnection()
        {
            System.Globalization.CultureInfo ci = 
                System.Threading.Thread.CurrentThread.CurrentCulture;
            
            bool IsSuccessful = false;
            
            try
{
                if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
                {
                    // An open port keeps its current name, since SerialPort refuses a PortName
                    // change while open.
                    if (!m_SerialPort.IsOpen)
                    {
                        // The name is rebuilt from ConnIDInfo.Port, so Port 5 opens "COM5".
                        m_SerialPort.PortName = string.Format("COM{0}", ((int)(ConnIDInfo.Port)));
                        m_SerialPort.Open();
                        PrefsSingleton.PromptMsg(this.GetType().Name + ".OpenConnection(): " + 
                                                 ConnIDInfo.ConnectionName, RM.GetString("MsgPortOpened", System.Globalization.CultureInfo.InvariantCulture),
                                                 RM.GetString("MsgPortOpened", ci));
                    }
                }
                else
                {
                    if (ConnIDInfo.USBHandle == IntPtr.Zero)
                    {
                        byte[] serialNumber = StringToByteArray(ConnIDInfo.SerialNumber);
                        IntPtr ptr = IntPtr.Zero;
                        // Opens by serial number the same way as InitLIC102Prop, but without
                        // setting baud rate, transfer sizes or pipe retries.
                        FT_STATUS status = FT_OpenEx(serialNumber, FTDeviceFlag.FT_OPEN_BY_SERIAL_NUMBER, out ptr);
                        // The returned handle is stored and pushed into m_portlist before the
                        // status is checked, matching InitLIC102Prop.
                        ConnIDInfo.USBHandle = ptr;
                        UpdateStaticList();
                        
                        if (status != FT_STATUS.FT_OK)
                            return false;

                        PrefsSingleton.PromptMsg(this.GetType().Name + ".OpenConnection(): " + 
                                                 ConnIDInfo.ConnectionName, RM.GetString("MsgPortOpened", System.Globalization.CultureInfo.InvariantCulture),
                                                 RM.GetString("MsgPortOpened", ci));
                    }
                }
                IsSuccessful = true;
            }
            catch (Exception ex)
            {
                IsSuccessful = false;
                PrefsSingleton.PromptMsg(this.GetType().Name + ".OpenConnection(): " + ConnIDInfo.ConnectionName, 
                                         ex.Message, OutputKey.ERROR_ONLY);
            }
            return IsSuccessful;
                
        }
        
        /// <summary>
        /// Rebuilds m_portlist and returns the entries marked available. Entries from the previous
        /// scan are kept if their USB handle still answers or, in VCP mode, if their serial appears
        /// among the registry's VCP ports; the list is then refilled from the native device list,
        /// and kept entries whose serial was not re-enumerated are appended. Exceptions are
        /// reported and the list built so far is returned.
        /// </summary>
        public override BaseConnectionIDInfoList GetAvailable()
        {
            BaseConnectionIDInfoList list = new BaseConnectionIDInfoList();
            ArrayList oldlist, vcpList;
            bool FoundIt;
            int AvailableVCPCount;
            LIC102ConnectionIDInfo curInfo;
            FT_STATUS ftstatus;
            uint pftType, plocation;
            int portstatus;
            StringBuilder purchar, serialchar;
            int PortNum, SN, udex, jdex;
            LIC102ConnectionIDInfo info;
            string proname, strCID;
            int cnt;
            int j;
            try
            {
                oldlist = new ArrayList();
                vcpList = new ArrayList();

                //VCP Check
                AvailableVCPCount = GetAvailableVCPs(ref vcpList);

                // First pass: decide which previous entries survive the rescan, before m_portlist
                // is cleared.
                for (int i = 0; i < m_portlist.Count; i++)
                {
                    curInfo = (LIC102ConnectionIDInfo)m_portlist[i];
                    FoundIt = false;
                    // A non-zero handle means the entry was opened directly; it survives if the
                    // driver still returns device info for that handle.
                    if (curInfo.USBHandle.ToInt32() != 0)
                    {
                        pftType = 0;
                        plocation = 0;
                        portstatus = 0;
                        purchar = new StringBuilder();
                        serialchar = new StringBuilder();

                        byte[] serialNumber = StringToByteArray(curInfo.SerialNumber);
                        ftstatus = FT_GetDeviceInfo(curInfo.USBHandle, ref pftType, ref plocation, serialchar, purchar, ref portstatus);
                        if (ftstatus == FT_STATUS.FT_OK)
                        {
                            oldlist.Add(m_portlist[i]);
                            FoundIt = true;
                        }

                    }

                    if (AvailableVCPCount > 0)
                    {
                        // VCP entries without a live handle survive when their serial matches one
                        // found by GetAvailableVCPs; each match uses up one of AvailableVCPCount.
                        if ((FoundIt == false) && (curInfo.DeviceUse == DeviceUseKey.UseVCP))
                        {
                            for (udex = 0; udex < vcpList.Count; udex++)
                            {
                                if (((LIC102ConnectionIDInfo)m_portlist[i]).SerialNumber == (string)vcpList[udex])
                                {
                                    oldlist.Add(m_portlist[i]);
                                    // Once the count reaches 0 the outer check stops any further
                                    // VCP matching, so no more entries are kept than VCP serials
                                    // were found.
                                    AvailableVCPCount--;
                                    break;
                                }
                            }
                        }

                    }
                }

                // Cleared rather than replaced, so the list object stays the same for later
                // UpdateStaticList calls.
                if (m_portlist != null)
                {
                    m_portlist.Clear();
                }
                else
                {
                    m_portlist = new ArrayList();
                }



                //get list of available devices from the system


                int devicecount = 0;
                // Returns 0 on failure, in which case the list holds only the surviving entries
                // from the first pass.
                devicecount = GetDeviceCount();

                for (SN = 0; SN < devicecount; SN++)
                {
                    // Devices whose description lacks " LIC102" return false and are skipped;
                    // GetUSBDeviceInfo may also rename stored database rows for them.
                    if (GetUSBDeviceInfo(SN, out info))
                    {
                        proname = "";
                        strCID = "";
                        // Setting this instance's ConnectionName selects which stored settings
                        // ConfigureLocalName and ConfigureAppAndDeviceInfo load for the device
                        // being listed.
                        this.ConnectionName = info.ConnectionName;
                        ConfigureLocalName();

                        this.ConfigureAppAndDeviceInfo(ref proname, ref strCID, true);

                        // SetDeviceInfo writes the stored DetectOptions into this instance's
                        // ConnIDInfo, not into info, so the next two lines copy mode and
                        // availability across.
                        SetDeviceInfo(strCID);
                        info.DeviceUse = ConnIDInfo.DeviceUse;
                        info.IsAvailable = ConnIDInfo.IsAvailable;
                        m_portlist.Add(info);
                    }
                }

                // Second pass: entries kept from the old list are appended only when no freshly
                // enumerated entry has the same serial, so a device is not listed twice.
                for (jdex = 0; jdex < oldlist.Count; jdex++)
                {
                    FoundIt = false;
                    for (SN = 0; SN < m_portlist.Count; SN++)
                    {
                        if (((LIC102ConnectionIDInfo)m_portlist[SN]).SerialNumber == ((LIC102ConnectionIDInfo)oldlist[jdex]).SerialNumber)
                        {
                            FoundIt = true;
                            break;
                        }
                    }
                    if (FoundIt == false)
                        m_portlist.Add(oldlist[jdex]);
                }
                // Only entries with IsAvailable set are returned; entries marked not available
                // stay in m_portlist but are hidden from the caller.
                if (m_portlist.Count > 0)
                    for (j = 0; j < m_portlist.Count; j++)
                    {
                        if (((LIC102ConnectionIDInfo)m_portlist[j]).IsAvailable)
                            list.Add((BaseConnectionIDInfo)((LIC102ConnectionIDInfo)
                                        m_portlist[j]));
                    }
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                  System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                  OutputKey.ERROR_ONLY, true);
            }
            return list;
        }
        /// <summary>
        /// Turns a device ID text into connection info: it checks the USB enumeration key's
        /// DeviceDesc for "LIC102", then reads the COM port from the FriendlyName under the
        /// matching FTDIBUS key. Returns null when the text has no expected device tag, when either
        /// key or value is missing, or when the description does not match.
        /// </summary>
        public override BaseConnectionIDInfo GetConnection(string argTextID)
        {
            LIC102ConnectionIDInfo info = null;
            try
            {
                string CommKeyUSBDeviceMapName =
                "SYSTEM\\CurrentControlSet\\Enum\\FTDIBUS";
                string CommKeyUSBDeioceMapName =
                    "SYSTEM\\CurrentControlSet\\Enum\\USB";
                string strPath;
                // In a regular string literal "\\\\" is two backslashes, so the argument text must
                // contain the tag with a doubled backslash, as in an escaped path.
                string uniqueDeviceID =
                    "USB\\\\VID_0403&PID_E541";
                // Upper-casing makes the tag search case-insensitive; the rest of the path is
                // handled in upper case from here on.
                string deviceID = argTextID.ToUpper();
                string portname;
                string niceName = "";
                int index = deviceID.IndexOf(uniqueDeviceID);
                if (index < 0)
                    return null;
                int len = deviceID.Length - index;
                // Keeps the text from the tag to the end, so any prefix before it is dropped.
                deviceID = deviceID.Substring(index, len);
                // In verbatim strings @"\\" is two backslashes and @"\" one, so each doubled
                // backslash collapses to a single one.
                deviceID = deviceID.Replace(@"\\", @"\");
                deviceID = deviceID.Replace("\"", "");
                // Removes every "USB" in the text, leaving a path such as
                // "\VID_0403&PID_E541\AC123456" that is appended to the USB enumeration key below.
                deviceID = deviceID.Replace("USB", "");
                // The remaining instance part, e.g. "AC123456", becomes the readable name after
                // PlugInInfo.WorkingNames is prefixed.
                niceName = deviceID.Replace("\\VID_0403&PID_E541\\", "");

                // Becomes "SYSTEM\CurrentControlSet\Enum\USB\VID_0403&PID_E541\AC123456" in the
                // example above.
                strPath = CommKeyUSBDeioceMapName + deviceID;


                RegistryKey rkey = Registry.LocalMachine.OpenSubKey(strPath);
                //						found one in the known registry keys that are valid
                if (rkey == null)
                    return null;
                portname = (string)rkey.GetValue("DeviceDesc");
                rkey.Close();

                if (portname == null) 
                    return null;

                // Rejects devices whose DeviceDesc does not contain "LIC102" anywhere.
                int pos = portname.IndexOf("LIC102", 0, portname.Length);
                if (pos < 0) return null;

                niceName = PlugInInfo.WorkingNames + " " + niceName;
                // Converts the USB key form into the FTDIBUS form: "\VID_0403&PID_E541\AC123456"
                // becomes "\VID_0403+PID_E541+AC123456A\0000" after this and the next two lines.
                deviceID = deviceID.Replace(@"&", @"+");
                deviceID = deviceID.Replace(@"VID_0403+PID_E541\AC", "VID_0403+PID_E541+AC");
                deviceID += "A\\0000";

                strPath = CommKeyUSBDeviceMapName + deviceID;


                rkey = Registry.LocalMachine.OpenSubKey((string)strPath);
                //						found one in the known registry keys that are valid
                if (rkey == null)
                    return null;
                // FriendlyName carries the COM port in parentheses, e.g. "LIC102 (COM5)".
                portname = (string)rkey.GetValue("FriendlyName");
                rkey.Close();

                if (portname == null)
                    return null;

                info = new LIC102ConnectionIDInfo();
                // Takes the text from the first "COM" to the end, so "LIC102 (COM5)" gives
                // "COM5)", and the next line drops the bracket to leave "COM5".
                info.Description =
                        portname.Substring(portname.IndexOf("COM", 0, portname.Length),
                                        portname.Length - portname.IndexOf("COM", 0, portname.Length));
                info.Description = info.Description.Replace(")", ""); //strip off the trailing bracket
                // Parses the digits after "COM", so "COM5" gives Port 5; a FriendlyName without
                // "COM" makes Substring throw and the catch returns null.
                info.Port = int.Parse(info.Description.Substring(3, info.Description.Length - 3));
                info.DeviceName = PlugInInfo.WorkingNames;
                info.IsAvailable = true;
                info.Device = DeviceKey.LIC102;
                CDevice device = new CDevice();
                string proname = "";
                string strCID = "";
                this.ConnectionName = niceName;
                ConfigureLocalName();
                // Loads the stored settings for niceName into this instance, and SetDeviceInfo
                // then updates ConnIDInfo, whose mode the new CDevice copies.
                this.ConfigureAppAndDeviceInfo(ref proname, ref strCID, true);
                SetDeviceInfo(strCID);
                device.DeviceUse = ConnIDInfo.DeviceUse;
                info.DeviceInfo = device;
                info.ConnectionName = niceName;
            }
            catch (Exception ex)
            {

                PrefsSingleton.PromptMsg(this.GetType().Name + ".GetAvailable(): " + 
                                         ConnIDInfo.ConnectionName,
                                         ex.Message, OutputKey.ERROR_ONLY);
            }

            return info;
        }

        /// <summary>
        /// Stores the given info as the current connection; a non-LIC102 info makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public override void SetConnection(BaseConnectionIDInfo argIDInfo)
        {
            this.m_ConnectionIDInfo = (LIC102ConnectionIDInfo)argIDInfo;
        }

        /// <summary>
        /// Builds the timing settings as an XML string whose element names are the same ones
        /// SetConnInfo reads back, with localized headers and prompts. The BaudRate element also
        /// lists the selectable rates in its Options attribute. Returns "" if building or parsing
        /// fails.
        /// </summary>
        public override string GetConnInfo()
        {
            System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;

            XmlDocument doc = new XmlDocument();
            string xmlstr;
            string ret;
            try
            {
                // Resource strings are inserted without escaping, so one containing a quote, "<"
                // or "&" makes LoadXml throw and the method return "".
                xmlstr = "<ConnectionInfo" +
                    " Header=\"" + RM.GetString("ConnectionInfoHeader", ci) +
                    "\"" + " Prompt=\"" + RM.GetString("ConnectionInfoPrompt", ci) +
                    "\">\r\n" +
                    "<BaudRate" + " Header=\"" + RM.GetString("BaudRate", ci) + "\"" +
                    " Prompt=\"" + RM.GetString("BaudRatePrompt", ci) +
                    "\" Options=\"1200|2400|4800|9600|14400|19200|28800|38400|57600\">" ;
                xmlstr = xmlstr + string.Format("{0}", this.BaudRate) + "</BaudRate>\r\n";

                xmlstr += "<TimeOut Header=\"" + RM.GetString("TimeOut", ci) +
                    "\"" + " Prompt=\"" + RM.GetString("TimeOutPrompt", ci) +
                    "\">" + string.Format("{0}",TimeOut) + "</TimeOut>\r\n" +
                    "<ResponseDelay Header=\"" + RM.GetString("ResponseDelay", ci) +
                    "\"" + " Prompt=\"" + RM.GetString("ResponseDelayPrompt", ci) + "\">" +
                    string.Format("{0}", ResponseDelay) + "</ResponseDelay>\r\n" +
                    "<BackupResponseDelay Header=\"" + RM.GetString("BackupResponseDelay", ci) +
                    "\"" + " Prompt=\"" + RM.GetString("BackupResponseDelayPrompt", ci) + "\">" +
                    string.Format("{0}", BackupResponseDelay) + "</BackupResponseDelay>\r\n" +

                    "<InterCharDelay Header=\"" + RM.GetString("InterCharDelay", ci) +
                    "\"" + " Prompt=\"" + RM.GetString("InterCharDelayPrompt", ci) + "\">" +
                    string.Format("{0}", InterCharDelay) + "</InterCharDelay>\r\n" +

                    "<BackupInterCharDelay Header=\"" + RM.GetString("BackupInterCharDelay", ci) +
                    "\"" + " Prompt=\"" + RM.GetString("BackupInterCharDelayPrompt", ci) + "\">" +
                    string.Format("{0}", BackupInterCharDelay) + "</BackupInterCharDelay>\r\n";
                xmlstr = xmlstr + "</ConnectionInfo>";

                // Loading the text checks that it is well-formed before it is returned as
                // OuterXml.
                doc.LoadXml(xmlstr);
                ret = doc.OuterXml;
                return ret;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptMsg(this.GetType().Name + ".GetConnInfo(): " + ConnIDInfo.ConnectionName, ex.Message, OutputKey.ERROR_ONLY);
            }
            return ""; ;
        }

        /// <summary>
        /// Resets all timing values to defaults, then overrides each one named by a child of the
        /// document's first node. Elements that are missing keep the default, so a document with no
        /// children at all leaves every default in place. A value that fails int.Parse stops the
        /// loop, keeping the values already parsed and defaults for the rest.
        /// </summary>
        public override void SetConnInfo(string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                if (doc.HasChildNodes)
                {
                    // set the defaults
                    BaudRate = 57600;
                    // Defaults are TimeOut 12000 ms, both response delays 1000 ms and both
                    // inter-char delays 0, matching the default constructor.
                    TimeOut = 12000;
                    ResponseDelay = 1000;
                    BackupResponseDelay = 1000;
                    InterCharDelay = 0;
                    BackupInterCharDelay = 0;  
                    // The first child must be the settings element itself; if an XML declaration
                    // comes first it is that node, it has no children, and only the defaults
                    // apply.
                    XmlNode node = doc.ChildNodes[0];
                    for (int i = 0; i < node.ChildNodes.Count; i++)
                    {
                        XmlNode tmpnode = node.ChildNodes[i];
                        if (tmpnode.Name == "BaudRate")
                        {
                            // int.Parse uses the current culture and throws on empty or
                            // non-numeric text.
                            BaudRate = int.Parse(tmpnode.InnerText);
                            continue;
                        }
                        if (tmpnode.Name == "TimeOut")
                        {
                            TimeOut = int.Parse(tmpnode.InnerText);
                            continue;
                        }
                        if (tmpnode.Name == "ResponseDelay")
                        {
                            ResponseDelay = int.Parse(tmpnode.InnerText);
                            continue;
                        }
                        if (tmpnode.Name == "BackupResponseDelay")
                        {
                            BackupResponseDelay = int.Parse(tmpnode.InnerText);
                            continue;
                        }
                        if (tmpnode.Name == "InterCharDelay")
                        {
                            InterCharDelay = int.Parse(tmpnode.InnerText);
                            continue;
                        }
                        if (tmpnode.Name == "BackupInterCharDelay")
                        {
                            BackupInterCharDelay = int.Parse(tmpnode.InnerText);
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptMsg(this.GetType().Name + ".SetConnInfo(): " + ConnIDInfo.ConnectionName, ex.Message, OutputKey.ERROR_ONLY);
            };
        }

        /// <summary>
        /// Returns the device options XML with one DetectOptions choice: index 0 for available,
        /// index 1 for not available, taken from ConnIDInfo.IsAvailable. Returns "" when DeviceInfo
        /// holds a string or building the XML fails.
        /// </summary>
        public override string GetDeviceInfo()
        {
            System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            string xmlstr=""; ;
            try
            {
                // A DeviceInfo that is null makes GetType throw, which the catch reports before ""
                // is returned.
                if (! (ConnIDInfo.DeviceInfo.GetType() == typeof(string)) )
                {

                    // Index into the Options list "available|not available", so "0" picks the
                    // first entry and "1" the second.
                    string detectOptionIndex = "0";
                    if (!ConnIDInfo.IsAvailable)
                        detectOptionIndex = "1";

                    xmlstr = "<DeviceInfo>" +
                        "<ConnectionProperties" +
                        " Header=\"" + RM.GetString("ConnectionPropertiesHeader", ci) + "\"" +
                        " Prompt=\"" + RM.GetString("ConnectionPropertiesPrompt", ci) + "\"" +
                        " Control=\"4\">" +
                        "<DetectOptions" +
                        " Header=\"" + RM.GetString("DetectOptions", ci) + "\"" +
                        " Prompt=\"" + RM.GetString("DetectOptions", ci) + "\"" +
                        " Control=\"3\"" +
                        " Options=\"" + RM.GetString("PortIsAvailable", ci) +
                        "|" + RM.GetString("PortNotAvailable", ci) + "\">" + detectOptionIndex +
                        "</DetectOptions></ConnectionProperties></DeviceInfo>";
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xmlstr);
                    // Parsing before returning checks the text is well-formed; resource strings
                    // with quotes or "&" would make it fail and return "".
                    return doc.OuterXml;
                }
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptMsg(this.GetType().Name + ".GetDeviceinfo(): " + 
                                         ConnIDInfo.ConnectionName, ex.Message, OutputKey.COMPLETE_ONLY);

            }
            return "";
        }

        /// <summary>
        /// Stores the raw XML, refreshes the transfer mode from the registry, and sets
        /// ConnIDInfo.IsAvailable from the first DetectOptions under ConnectionProperties. Empty
        /// XML returns after storing it; a document without ConnectionProperties or DetectOptions
        /// leaves IsAvailable unchanged.
        /// </summary>
        public override void SetDeviceInfo(string xml)
        {
            try
            {
                // Stored before any check, so even empty or malformed text is kept in XDeviceInfo.
                this.XDeviceInfo = xml;
                if (xml.Length == 0) return;
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                // The new CDevice takes the mode as it stands before SetModeVCPUSB reads the
                // registry, and it replaces ConnIDInfo.DeviceInfo after that call.
                CDevice device = new CDevice();
                device.DeviceUse = ConnIDInfo.DeviceUse;
                SetModeVCPUSB(ConnIDInfo, device.DeviceUse);
                ConnIDInfo.DeviceInfo = device;
 
                        int j = 0;
                    
                    
                        if (doc.HasChildNodes)
                        {
                            XmlNode deviceInfonode = doc.ChildNodes[0];

                            XmlNode node = null;
                            // Searches the root's children for ConnectionProperties; if the loop
                            // runs to the end, j equals the child count and the method returns.
                            for (j = 0; j < deviceInfonode.ChildNodes.Count; j++)
                            {
                                node = deviceInfonode.ChildNodes[j];
                                if (node.Name == "ConnectionProperties") break;
                            }

                            if (j >= deviceInfonode.ChildNodes.Count)
                            {
                                return;
                            }
                            for (int i = 0; i < node.ChildNodes.Count; i++)
                            {
                                XmlNode tmpnode = node.ChildNodes[i];
                                if (tmpnode.Name == "DetectOptions")
                                {
                                    // "1" means not available and any other text means available;
                                    // whitespace around the value is ignored.
                                    if (tmpnode.InnerText.Trim() == "1")
                                    {
                                        ConnIDInfo.IsAvailable = false;
                                        break;
                                    }
                                    else
                                    {
                                        ConnIDInfo.IsAvailable = true;
                                        break;
                                    }
                                }
                            }

                        }

            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptMsg(this.GetType().Name + ".SetDeviceinfo(): " + ConnIDInfo.ConnectionName, ex.Message, OutputKey.ERROR_ONLY);

            }
        }
        #endregion

        #region ConnectionIcon Management Methods
        /// <summary>
        /// Picks the cached icon index for the current mode: column 1 (serial icons) for VCP,
        /// column 0 (LIC102 icons) for direct USB. A NullReferenceException from an unbuilt row
        /// triggers SetIconIndices and one retry; any other error returns 0.
        /// </summary>
        public override int GetIconIndex(BaseConnectionIconIndexKey argIconIndexKey)
        {

            try
            {
                if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
                    return IconIndices[(int)argIconIndexKey][1];
                else
                    return IconIndices[(int)argIconIndexKey][0];
            }
            catch (NullReferenceException ex)
            {
                // Builds all icon rows, then repeats the lookup; if the rebuild leaves the row
                // unset, this second lookup's exception is not caught here.
                SetIconIndices();
                if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
                    return IconIndices[(int)argIconIndexKey][1];
                else
                    return IconIndices[(int)argIconIndexKey][0];
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                    OutputKey.ERROR_ONLY, true);
                return 0;
            }
        }


        /// <summary>
        /// Same lookup with the column chosen by the caller: 0 for LIC102 icons, 1 for serial
        /// icons; an index outside 0 or 1 lands in the general catch and returns 0.
        /// </summary>
        public override int GetIconIndex(BaseConnectionIconIndexKey argIconIndexKey, int argDeviceIndex)
        {
            try
            {
                return IconIndices[(int)argIconIndexKey][argDeviceIndex];
            }
            catch (NullReferenceException ex)
            {
                SetIconIndices();
                return IconIndices[(int)argIconIndexKey][argDeviceIndex];
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                    OutputKey.ERROR_ONLY,true);
                return 0;
            }
        }

        /// <summary>
        /// Adds the icon for one key and device column to the shared image list that matches its
        /// size, and sets argIsLarge for 32-pixel icons so SetIconIndices reads the index from the
        /// right list. Keys not listed in the switch add nothing.
        /// </summary>
        public override void SetIcon(BaseConnectionIconIndexKey argIconIndexKey, int argDeviceIndex, ref bool argIsLarge)
        {
            string excptInfo = "";
            try
            {
                excptInfo = " : " + ConnIDInfo.ConnectionName;
                string name, busy, setting;
                // Column 1 uses the serial icon set, any other value the LIC102 set, the same
                // columns GetIconIndex reads by mode.
                if (argDeviceIndex == 1)
                {
                    name = "iconserial";
                    busy = "iconserialbusy";
                    setting = "iconserialsetting";
                }
                else
                {
                    name = "iconLIC102";
                    busy = "iconLIC102Busy";
                    setting = "iconLIC102Setting";
                }
                switch (argIconIndexKey)
                {
                    // Resource names join the base name and the pixel size, e.g. "iconLIC102" +
                    // "16" gives "iconLIC102" at 16 pixels.
                    case BaseConnectionIconIndexKey.DRIVER:
                        PrefsSingleton.ImageListIcons.Images.Add((Icon)RM.GetObject(name+"16", CI));
                        break;
                    case BaseConnectionIconIndexKey.DRIVER_BUSY:
                        PrefsSingleton.ImageListIcons.Images.Add((Icon)RM.GetObject(busy+"16", CI));
                        break;
                    case BaseConnectionIconIndexKey.DRIVER_SETTING:
                        PrefsSingleton.ImageListIcons.Images.Add((Icon)RM.GetObject(setting + "16", CI));
                        break;
                    // The three large keys add 32-pixel icons to ImageListIconsLarge and set
                    // argIsLarge.
                    case BaseConnectionIconIndexKey.LARGE_DRIVER:
                        PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)RM.GetObject(name+"32", CI));
                        argIsLarge = true;
                        break;
                    case BaseConnectionIconIndexKey.LARGE_DRIVER_BUSY:
                        PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)RM.GetObject(busy + "32", CI));
                        argIsLarge = true;
                        break;
                    case BaseConnectionIconIndexKey.LARGE_DRIVER_SETTING:
                        PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)RM.GetObject(setting + "32", CI));
                        argIsLarge = true;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + excptInfo, 
                                                  System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, 
                                                  OutputKey.ERROR_ONLY,true);
            }
        }
        /// <summary>
        /// Image lists belong to the main form, so the work is moved to the UI thread when called
        /// from another thread; the call then waits until the indices are set.
        /// </summary>
        public override void SetIconIndices()
        {
            string excptInfo = "";
            try
            {

                // Invoke blocks until the UI thread has run this method, so the indices are filled
                // when the call returns.
                if (PrefsSingleton.FormMain.InvokeRequired)
                {

                    PrefsSingleton.FormMain.Invoke(new SetIconIndicesDelegate(this.SetIconIndices));
                    return;
                }


                excptInfo = " : " + ConnIDInfo.ConnectionName;
                bool manipulateIcon;
                int arrCount2 = 2;
                // Depends on the base class having allocated the outer IconIndices array; each row
                // gets two columns, one per icon set.
                for (int i = 0; i < this.IconIndices.Length; i++)
                {
                    this.IconIndices[i] = new int[arrCount2];
                    for (int j = 0; j < this.IconIndices[i].Length; j++)
                    {
                        manipulateIcon = false;
                        // The order matters: the icon is appended first, and its index is then
                        // read as the list's count minus one.
                        SetIcon((BaseConnectionIconIndexKey)i, j, ref manipulateIcon);
                        // The flag tells which list received the icon; if a key added nothing, the
                        // stored index is the last image already in the list, or -1 when that list
                        // is empty.
                        if (manipulateIcon)
                            this.IconIndices[i][j] = PrefsSingleton.ImageListIconsLarge.Images.Count - 1;
                        else
                            this.IconIndices[i][j] = PrefsSingleton.ImageListIcons.Images.Count - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + excptInfo, 
                                                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.ERROR_ONLY, true);
            }
        }
        #endregion ConnectionIcon Management Methods
        #region Connection Status Image Management Methods
        /// <summary>
        /// Column 1 for VCP, column 0 for direct USB, as in GetIconIndex; there is no rebuild on a
        /// missing row, so an unbuilt ImageIndices throws to the caller.
        /// </summary>
        public override int GetImageIndex(BaseConnectionImageIndexKey argImageIndicesKey)
        {

            if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
                return ImageIndices[(int)argImageIndicesKey][1];
            else
                return ImageIndices[(int)argImageIndicesKey][0]; 
  
        }

        /// <summary>
        /// Looks up the column chosen by the caller; a missing row or an out-of-range column throws
        /// to the caller.
        /// </summary>
        public override int GetImageIndex(BaseConnectionImageIndexKey argImageIndicesKey, int argDeviceIndex)
        {
            return ImageIndices[(int)argImageIndicesKey][argDeviceIndex];
        }
        /// <summary>
        /// Fills ImageIndices with two columns per key, reading each index as the last position of
        /// the list SetImage reports through hasLogo: the driver logo list when set, the driver
        /// list otherwise.
        /// </summary>
        public override void SetImageIndices()
        {
            try
            {

                bool hasLogo;
                int arrCount2 = 2;
                for (int i = 0; i < this.ImageIndices.Length; i++)
                {
                    this.ImageIndices[i] = new int[arrCount2];
                    for (int j = 0; j < this.ImageIndices[i].Length; j++)
                    {
                        hasLogo = false;
                        // SetImage must append exactly one image for the count-minus-one index to
                        // point at it.
                        SetImage((BaseConnectionImageIndexKey)i, j, ref hasLogo);
                        if (hasLogo)
                            this.ImageIndices[i][j] = PrefsSingleton.ImageListDriverLogos.Images.Count - 1;
                        else
                            this.ImageIndices[i][j] = PrefsSingleton.ImageListDrivers.Images.Count - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                  System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                  OutputKey.ERROR_ONLY, true);
            }
        }
        #endregion Connection Status Image Management Methods
        /// <summary>
        /// Gives the working name plus "COM" and the port number in VCP mode, e.g. "COM5", or plus
        /// "USB" in direct mode; returns "" after reporting an error.
        /// </summary>
        public override string GetWorkingDescription()
        {
            try
            {
                if (ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
                    return PlugInInfo.WorkingNames + " " + string.Format("COM{0}", ((int)(ConnIDInfo.Port)));
                else
                    return PlugInInfo.WorkingNames + " USB";
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
                                                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                    OutputKey.ERROR_ONLY, true);
                       return "";
            }
        }


        /// <summary>
        /// Returns true when no connection row exists under the new name but an LIC102Connection
        /// row exists under the old "COMn" name. improperSiteName then takes the SITE_NAME of the
        /// first such row whose CONN_FLAG is set and is left unchanged if none is. Returns false
        /// when the database cannot be opened or a query throws; the connection is closed in every
        /// case.
        /// </summary>
        private static bool GetIsUsingImproperName(ref string improperSiteName, string properConnName, string improperConnName)
        {
            OleDbConnection cn = new OleDbConnection();
            bool bRes = false;

            try
            {
                string strSQLSel;
                string strSQLExecCmd;
                OleDbCommand cmd;
                OleDbDataReader reader;
                // The first query matches the name across all connection types, so a row of any
                // type under the new name counts as already present.
                strSQLSel =
                    "SELECT * FROM tbl_conn_settings" +
                    " WHERE tbl_conn_settings.CONN_NAME = ?";
                // The second query also requires CONN_TYPE to be LIC102Connection, so only this
                // driver's rows are treated as old-name rows.
                strSQLExecCmd =
                    "SELECT * FROM tbl_conn_settings" +
                    " WHERE tbl_conn_settings.CONN_NAME = ?" +
                    " AND  tbl_conn_settings.CONN_TYPE = \"LIC102Connection\"";

               if (PrefsSingleton.OpenDbConnection(ref cn))
                {
                  cmd = new OleDbCommand();
                  cmd.Connection = cn;
                  cmd.CommandType = CommandType.Text;
                  cmd.CommandText = strSQLSel;
                  // OLE DB parameters are positional; the "?" name is not used for matching, so
                  // the order of AddWithValue calls must follow the order of the placeholders.
                  cmd.Parameters.AddWithValue("?", properConnName ?? "");

                  reader = cmd.ExecuteReader();
                  if (!reader.HasRows) //if this record is not in core db 
                  {
                      // The first reader is closed before the command runs again because an OLE DB
                      // connection allows one open data reader at a time.
                      reader.Close();
                      cmd.CommandText = strSQLExecCmd;
                      cmd.Parameters.Clear();
                      cmd.Parameters.AddWithValue("?", improperConnName ?? "");
                      reader = cmd.ExecuteReader();
                      //if this record is in core db but not using proper name.
                      if (reader.HasRows)
                      {
                          bRes = true;
                          while (reader.Read())
                          {
                              // CONN_FLAG is read as a bool, so the column must hold a boolean
                              // type or GetBoolean throws and the catch returns the current
                              // result.
                              if (reader.GetBoolean(reader.GetOrdinal("CONN_FLAG"))) //check whether site has been migrated
                              {
                                  improperSiteName = reader.GetString(reader.GetOrdinal("SITE_NAME"));
                                  break;
                              }
                          }
                      }
                  }
                    reader.Close();
                }
                return bRes;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                    OutputKey.ERROR_ONLY, true);

                return bRes;
            }
            finally
            {
                // Runs on every path, including the early returns in try and catch.
                cn.Close();
            }

        }

        /// <summary>
        /// Renames this driver's connection rows from the old name to the new one and returns true
        /// when at least one row changed; false when nothing matched, the database cannot be opened
        /// or the update throws.
        /// </summary>
        private static bool ConfigureProperConnName(string properConnName, string improperConnName)
        {
            OleDbConnection cn = new OleDbConnection();
            bool bRes = false;

            try
            {
                string strSQLExecCmd;
                strSQLExecCmd =
                    "UPDATE tbl_conn_settings" +
                    " SET tbl_conn_settings.CONN_NAME = ?" +
                    " WHERE tbl_conn_settings.CONN_NAME = ?" +
                    " AND  tbl_conn_settings.CONN_TYPE = \"LIC102Connection\"";

                if (PrefsSingleton.OpenDbConnection(ref cn))
                {

                    OleDbCommand cmd = new OleDbCommand();
                    cmd.Connection = cn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = strSQLExecCmd;
                    // Placeholders are positional: the first value fills SET and the second WHERE,
                    // so swapping these lines would rename in the opposite direction.
                    cmd.Parameters.AddWithValue("?", properConnName ?? "");
                    cmd.Parameters.AddWithValue("?", improperConnName ?? "");
                    if (cmd.ExecuteNonQuery() != 0)
                        bRes = true;
                }
                return bRes;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                    OutputKey.ERROR_ONLY, true);

                return bRes;
            }
            finally
            {
                cn.Close();
            }

        }

        /// <summary>
        /// Replaces the old site name with the connection name in the settings table and then in
        /// the logger table, both with the same two parameters. Returns true only when both updates
        /// changed rows; the logger update is skipped if the first changed none.
        /// </summary>
        private static bool ConfigureProperSiteName(string properConnName, string improperSiteName)
        {
            OleDbConnection cn = new OleDbConnection();
            bool bRes = false;

            try
            {
                string strSQLExecCmd;
                string strSQLLoggerExecCmd;
                strSQLExecCmd =
                    "UPDATE tbl_conn_settings" +
                    " SET tbl_conn_settings.SITE_NAME = ?" +
                    " WHERE tbl_conn_settings.SITE_NAME = ?";

                strSQLLoggerExecCmd =
                    "UPDATE tbl_connlogger_settings" +
                    " SET tbl_connlogger_settings.SITE_NAME = ?" +
                    " WHERE tbl_connlogger_settings.SITE_NAME = ?";

                if (PrefsSingleton.OpenDbConnection(ref cn))
                {

                    OleDbCommand cmd = new OleDbCommand();
                    cmd.Connection = cn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = strSQLExecCmd;
                    // The first value fills the SET placeholder, the second the WHERE placeholder,
                    // in both statements.
                    cmd.Parameters.AddWithValue("?", properConnName ?? "");
                    cmd.Parameters.AddWithValue("?", improperSiteName ?? "");
                    if (cmd.ExecuteNonQuery() != 0)
                    {
                        // The command keeps its parameters, so the logger update uses the same new
                        // and old names without adding them again.
                        cmd.CommandText = strSQLLoggerExecCmd;
                        if (cmd.ExecuteNonQuery() != 0)
                            bRes = true;
                    }
                }
                return bRes;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                    OutputKey.ERROR_ONLY, true);

                return bRes;
            }
            finally
            {
                cn.Close();
            }

        }

        /// <summary>
        /// Collects the COM numbers of registry serial ports whose value name contains "VCP", then
        /// lets RemoveNonIC102s add the serial of each matching LIC102 device to vcpList. Returns
        /// vcpList's count, or 0 when no such ports exist or anything throws.
        /// </summary>
        int GetAvailableVCPs(ref ArrayList vcpList)
        {
            int count = 0;
            try
            {
                string[] valueNames = null;
                string vcpTag = "VCP";
                // This key lists the serial ports present now: each value name identifies a port
                // driver and each value holds its COM name.
                RegistryKey rkey = Registry.LocalMachine.OpenSubKey("HARDWARE\\DEVICEMAP\\SERIALCOMM");
                ArrayList portList = new ArrayList();

                if (rkey != null)
                {
                    valueNames = rkey.GetValueNames();
                    for (int i = 0; i < valueNames.Length; i++)
                    {
                        // Only ports whose driver name contains "VCP" are considered; other serial
                        // ports are ignored.
                        if ((valueNames[i] != null) && (valueNames[i].Length > 0) && (valueNames[i].IndexOf(vcpTag) >= 0))
                        {
                            string portName = "";
                            portName = (string)rkey.GetValue(valueNames[i]);
                            // Drops the first three characters, so "COM7" gives "7" and port 7; a
                            // value without a numeric tail makes int.Parse throw and the method
                            // returns 0.
                            portName = portName.Substring(3, portName.Length - 3);
                            portList.Add(int.Parse(portName));
                        }
                    }

                    if ((portList != null) && (portList.Count > 0))
                    {
                        // vcpList grows inside the callee; it is passed in empty by GetAvailable,
                        // so the count below covers only devices found here.
                        RemoveNonIC102s(ref vcpList, portList);
                        if ((vcpList != null) && (vcpList.Count > 0))
                        {
                            count = vcpList.Count;
                        }
                    }
                }
                return count;
            
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                    OutputKey.ERROR_ONLY, true);
                return count;
            }
        }

        /// <summary>
        /// Scans the FTDIBUS enumeration key for devices whose FriendlyName carries one of the two
        /// product labels, or "USB Serial Port" together with a product label in the USB key's
        /// LocationInformation. For each accepted device whose FriendlyName names one of the ports
        /// in serialList, it adds the eight-character serial taken from its subkey name to vcpList.
        /// </summary>
        private void RemoveNonIC102s(ref ArrayList vcpList, ArrayList serialList)
        {
            try
            {
                int i = 0;
                int j;
                string[] subKeyNames = new string[0];
                string ftdiBusPath = "SYSTEM\\CurrentControlSet\\Enum\\FTDIBUS";
                string usbPath = "SYSTEM\\CurrentControlSet\\Enum\\USB\\Vid_0403&Pid_6001";
                string devicePath = "";
                string friendlyName = "";
                string locationInfo = "";
                string subKeyName = "";
                string usbDevicePath = "";
                RegistryKey rkey, usbKey;

                rkey = Registry.LocalMachine.OpenSubKey(ftdiBusPath);
                if (rkey != null)
                {
                    subKeyNames = rkey.GetSubKeyNames();
                    rkey.Close();
                    for (i = 0; i < subKeyNames.Length; i++)
                    {
                        subKeyName = subKeyNames[i];
                        // Only subkeys naming this vendor's devices are examined; others are
                        // skipped.
                        if (subKeyNames[i].IndexOf("VID_0403+PID", 0, subKeyNames[i].Length) < 0)
                            continue;

                        // The "\0000" subkey holds the FriendlyName of the device's first
                        // interface, e.g. "USB Serial Port (COM7)".
                        devicePath = ftdiBusPath + "\\" + subKeyNames[i] + "\\0000";
                        rkey = Registry.LocalMachine.OpenSubKey(devicePath);
                        if (rkey == null)
                            continue;

                        friendlyName = (string)rkey.GetValue("FriendlyName");
                        if (friendlyName == null)
                            continue;
                        rkey.Close();

                        // Accepts either product label directly, or a generic "USB Serial Port"
                        // name, which needs the extra LocationInformation check below.
                        if ((friendlyName.IndexOf("ACR LIC102", 0, friendlyName.Length) >= 0) ||
                            (friendlyName.IndexOf("ACR IC102", 0, friendlyName.Length) >= 0) ||
                            (friendlyName.IndexOf("USB Serial Port", 0, friendlyName.Length) >= 0))
                        {
                            if (friendlyName.IndexOf("USB Serial Port", 0, friendlyName.Length) >= 0)
                            {
                                string usbSerial = "";
                                // For a subkey "VID_0403+PID_6001+AC123456A", "+AC" starts at 17,
                                // so start is 18 and the serial begins at the "A" of "AC".
                                int start = subKeyName.IndexOf("+AC") + 1;
                                if (start < 0)
                                    continue;
                                int end = subKeyName.Length - 1;
                                // end is the last index, 26 in the example, and 26 - 18 = 8, so
                                // only names with an eight-character serial before one trailing
                                // character pass; the substring is then "AC123456".
                                if (end - start != 8)
                                    continue;
                                usbSerial = subKeyName.Substring(start, end - start);
                                usbDevicePath = usbPath + "\\" + usbSerial;
                                // The generic device is accepted only if its USB key carries one
                                // of the two product labels as LocationInformation.
                                usbKey = Registry.LocalMachine.OpenSubKey(usbDevicePath);
                                if (usbKey == null)
                                    continue;
                                locationInfo = (string)usbKey.GetValue("LocationInformation");
                                usbKey.Close();
                                if ((locationInfo == null) ||
                                    ((locationInfo != "ACR IC102") && (locationInfo != "ACR LIC102")))
                                    continue;
                            }

                            string serialNumber = "";
                            for (j = 0; j < serialList.Count; j++)
                            {
                                // Matching "(COM7)" with its closing bracket keeps port 7 from
                                // matching "(COM70)"; the position must be above 0, so the bracket
                                // cannot start the name.
                                if (friendlyName.IndexOf(string.Format("(COM{0})", (int)serialList[j]), 0, friendlyName.Length) > 0)
                                {
                                    // Takes eight characters ending one before the last, the same
                                    // serial as the substring above: "VID_0403+PID_6001+AC123456A"
                                    // gives "AC123456".
                                    serialNumber = subKeyNames[i].Substring(subKeyNames[i].Length - 9, 8);
                                    if ((serialNumber != null) && (serialNumber.Length > 0))
                                    {
                                        vcpList.Add(serialNumber);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch(Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                   System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                   OutputKey.ERROR_ONLY, true);
            }
        }
        /// <summary>
        /// Lets SetIconIndices pass itself to Invoke when called off the UI thread.
        /// </summary>
        private delegate void SetIconIndicesDelegate();
        /// <summary>
        /// Loads the assembly's LocString resources into RM before any instance or static member
        /// uses it for messages and icons.
        /// </summary>
        static LIC102Connection()
        {
            RM = new ResourceManager("ACR.LIC102Connection.LocString", Assembly.GetExecutingAssembly());
        }
    }
}
