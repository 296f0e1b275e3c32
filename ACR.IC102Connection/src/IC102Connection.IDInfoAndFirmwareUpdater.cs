/*
 * Holds identification data for an IC102 connection and runs a firmware update over that
 * connection's serial port. SetUpdateSRXFirmware reads settings from an XML document, loads the
 * firmware text, opens the port and sends a checksummed boot-load frame carrying the logger serial
 * number. UpdateSRXFirmware must follow it: it reopens the port and sends the loaded text one
 * hex-decoded, checksummed line at a time through SendLine and SendLineBytes, which write, poll
 * and resend. Progress, flags and the connection's m_SerialPort are shared across these steps, and
 * results are reported through PrefsSingleton messages.
 */
#region Using

using System;
using System.Reflection;
using System.IO;
using System.IO.Ports;
using Microsoft.Win32;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using static ACR.PRIVONO.TRPublic.Preferences;

#endregion

namespace ACR.IC102Connection
{
    #region Public Class - IC102ConnectionIDInfo

    /// <summary>
    /// Plain holder of identification values for one IC102 connection; every property only reads or
    /// writes its backing field with no checks, so null strings or a zero handle are stored as
    /// given.
    /// </summary>
    internal class IC102ConnectionIDInfo : BaseConnectionIDInfo
    {
        #region Member Fields

        protected string m_Description = String.Empty;
        protected DeviceKey m_Device = DeviceKey.IC102;
        protected object m_DeviceInfo = null;
        protected string m_DeviceName = String.Empty;
        /// <summary>
        /// Starts as UseVCP, the only DeviceUse value SetUpdateSRXFirmware accepts on a connection
        /// before it begins.
        /// </summary>
        protected DeviceUseKey m_DeviceUse = DeviceUseKey.UseVCP;
        protected int m_Index = 0;
        protected uint m_InstanceNumber = 0;
        protected uint m_LocationID = 0;
        protected string m_Manufacturer = String.Empty;
        protected int m_Port = 0;
        protected string m_ProductID = String.Empty;
        protected string m_SerialNumber = String.Empty;
        /// <summary>
        /// Holds IntPtr.Zero until a handle is assigned.
        /// </summary>
        protected IntPtr m_USBHandle = IntPtr.Zero;

        #endregion
        #region ConnectionIDInfo Constructor

        public IC102ConnectionIDInfo()
        {
        }

        #endregion

        #region Public Properties (ConnectionIDInfo)

        public virtual string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }
        public virtual DeviceKey Device
        {
            get { return m_Device; }
            set { m_Device = value; }
        }
        public virtual object DeviceInfo
        {
            get { return m_DeviceInfo; }
            set { m_DeviceInfo = value; }
        }
        public virtual string DeviceName
        {
            get { return m_DeviceName; }
            set { m_DeviceName = value; }
        }
        public virtual DeviceUseKey DeviceUse
        {
            get { return m_DeviceUse; }
            set { m_DeviceUse = value; }
        }
        public virtual int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }
        public virtual uint InstanceNumber
        {
            get { return m_InstanceNumber; }
            set { m_InstanceNumber = value; }
        }
        public virtual uint LocationID
        {
            get { return m_LocationID; }
            set { m_LocationID = value; }
        }
        public virtual string Manufacturer
        {
            get { return m_Manufacturer; }
            set { m_Manufacturer = value; }
        }
        public virtual int Port
        {
            get { return m_Port; }
            set { m_Port = value; }
        }
        public virtual string ProductID
        {
            get { return m_ProductID; }
            set { m_ProductID = value; }
        }
        public virtual string SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }
        public virtual IntPtr USBHandle
        {
            get { return m_USBHandle; }
            set { m_USBHandle = value; }
        }

        #endregion
    }

    #endregion

    #region Public Class - SRXFirmwareUpdater

    /// <summary>
    /// Keeps all update state in fields: port settings and timeouts parsed from XML, the loaded
    /// firmware text, the progress percent and the loaded and updating flags that the public
    /// methods and ShowProgress read.
    /// </summary>
    internal class SRXFirmwareUpdater
    {
        #region Firmware Updater Fields

        /// <summary>
        /// Framing characters for the boot-load frame built in SetBootLoadSRX, placed in that fixed
        /// order around the two boot-load strings and the serial number bytes; the last entry is a
        /// zero character that closes the frame before its checksum.
        /// </summary>
        private readonly char[] m_UpdaterBootLoadChars = new char[] { Convert.ToChar(0xF0), Convert.ToChar(0xBD), Convert.ToChar(0x11), Convert.ToChar(0) };
        private readonly string[] m_UpdaterBootLoadStrings = new string[] { "B", "BOOTLOAD_PASSWORD" };
        private readonly string m_UpdaterDuration = "Duration: {0}s";
        /// <summary>
        /// Entry 0 prefixes every failure message; entries 1 to 7 are chosen by the index the
        /// public methods set as they pass their checks, so the order of this array must match
        /// those index numbers.
        /// </summary>
        private readonly string[] m_UpdaterFailText = new string[] {"Fail! ", "Direct USB: Must be using VCP", "SN information does not exist", "File does not exist", "During ExtractFirmwareText", "During StartConnection", "During BootLoad Mode", "During RunUpdater"};
        private readonly string m_UpdaterInformation = "Firmware Information";
        /// <summary>
        /// A firmware line containing this character anywhere is printed as information, without
        /// its first character, instead of being sent.
        /// </summary>
        private readonly string m_UpdaterInformationSign = ";";
        private readonly string m_UpdaterPercentSign = "%";
        private readonly string m_UpdaterProgress = "Firmware Updating";
        private readonly string m_UpdaterProgressPassed = "Firmware Update Passed";
        private readonly string m_UpdaterProgressFailed = "Firmware Update Failed";

        /// <summary>
        /// Element names UpdateSRXParser matches in the settings XML; they must stay const because
        /// they are switch case labels.
        /// </summary>
        private const string m_PortDataBitsTitle = "DataBits";
        private const string m_PortIsDtrEnableTitle = "DtrEnable";
        private const string m_PortIsRtsEnableTitle = "RtsEnable";
        private const string m_PortParityTitle = "Parity";
        private const string m_PortReadTimeoutTitle = "ReadTimeout";
        private const string m_PortStopBitsTitle = "StopBits";
        private const string m_PortWriteTimeoutTitle = "WriteTimeout";
        private const string m_UpdaterFirmwareFilePathTitle = "Firmware";
        private const string m_UpdaterLoggerSNTitle = "SerialNumber";
        private const string m_UpdaterProcessTimeoutTitle = "ProcessTimeout";
        private const string m_UpdaterSendTimeoutTitle = "SendTimeout";
        /// <summary>
        /// Serial settings applied by StartConnection; they keep these defaults unless the XML sets
        /// them, and the read and write timeouts are in milliseconds as SerialPort uses them.
        /// </summary>
        private int m_PortDataBits = 8;
        private bool m_PortIsDtrEnable = true;
        private bool m_PortIsRtsEnable = true;
        private Parity m_PortParity = Parity.None;
        private int m_PortReadTimeout = 50;
        private StopBits m_PortStopBits = StopBits.One;
        private int m_PortWriteTimeout = 500;
        private IC102Connection m_UpdaterConnection = null;
        private string m_UpdaterFirmwareFilePath = "";
        private string m_UpdaterFirmwareString = "";
        /// <summary>
        /// Turns true when sending starts and false on the first unconfirmed line; with the
        /// updating flag below it chooses which message ShowProgress prints.
        /// </summary>
        private bool m_UpdaterIsFirmwareLoaded = false;
        /// <summary>
        /// True only between UpdateSRXFirmware starting the send and the finally block of
        /// UpdateSRX.
        /// </summary>
        private bool m_UpdaterIsUpdating = false;
        private string m_UpdaterLoggerSN = "";

        /// <summary>
        /// Percent of the firmware string consumed so far, set by UpdateSRX after each line and
        /// printed by ShowProgress.
        /// </summary>
        private int m_UpdaterPercentComplete = 0;
        private int m_UpdaterProcessTimeout = 30;
        /// <summary>
        /// Reset in UpdateSRXFirmware just before sending; ShowProgress measures elapsed time from
        /// it.
        /// </summary>
        private DateTime m_UpdaterStartTime = DateTime.UtcNow;
        /// <summary>
        /// Milliseconds SendLineBytes keeps resending one line before giving up, counted from the
        /// first write of that line.
        /// </summary>
        private int m_UpdaterSendTimeout = 1000;
        private System.Xml.XmlDocument m_UpdaterXML = null;

        #endregion
        #region SRXFirmwareUpdater Constructor

        internal SRXFirmwareUpdater()
        {
        }

        /// <summary>
        /// Only stores the connection and XML; nothing is parsed until SetUpdateSRXFirmware runs.
        /// </summary>
        internal SRXFirmwareUpdater(IC102Connection argIC102Connection, System.Xml.XmlDocument argXML)
        {
            UpdaterConnection = argIC102Connection;
            UpdaterXML = argXML;
        }

        #endregion

        #region Firmware Updater Properties

        internal IC102Connection UpdaterConnection
        {
            get { return m_UpdaterConnection; }
            set { m_UpdaterConnection = value; }
        }
        internal bool UpdaterIsFirmwareLoaded
        {
            get { return m_UpdaterIsFirmwareLoaded; }
            set { m_UpdaterIsFirmwareLoaded = value; }
        }
        internal bool UpdaterIsUpdating
        {
            get { return m_UpdaterIsUpdating; }
            set { m_UpdaterIsUpdating = value; }
        }
        internal int UpdaterProcessTimeout
        {
            get { return m_UpdaterProcessTimeout; }
            set { m_UpdaterProcessTimeout = value; }
        }
        internal int UpdaterSendTimeout
        {
            get { return m_UpdaterSendTimeout; }
            set { m_UpdaterSendTimeout = value; }
        }
        internal System.Xml.XmlDocument UpdaterXML
        {
            get { return m_UpdaterXML; }
            set { m_UpdaterXML = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Runs its checks in order (VCP use, a non-empty serial number from the XML, an existing
        /// firmware file, non-empty firmware text, an open port) and sends the boot-load frame only
        /// if all pass. nTextPosition records which check failed so finally can report it; it is 6
        /// once the frame is being sent. Returns true after SetBootLoadSRX runs whether or not the
        /// device acknowledged, because that method reports the acknowledgement only as a message.
        /// The port is left open.
        /// </summary>
        internal bool SetUpdateSRXFirmware()
        {
            bool retVal = false;
            string strMsg = m_UpdaterFailText[0];
            int nTextPosition = 0;

            try
            {
                if (UpdaterConnection.ConnIDInfo.DeviceUse == DeviceUseKey.UseVCP)
                {
                    // Parsing fills the fields the following checks read, so it must run first; a
                    // parse error is logged inside the parser and leaves earlier values in place.
                    UpdateSRXParser(UpdaterXML.FirstChild);

                    if (m_UpdaterLoggerSN != null && m_UpdaterLoggerSN.Length > 0)
                    {
                        if (File.Exists(m_UpdaterFirmwareFilePath))
                        {
                            if (ExtractFirmwareText())
                            {
                                if (StartConnection())
                                {
                                    nTextPosition = 6;
                                    SetBootLoadSRX();
                                    retVal = true;
                                }
                                else nTextPosition = 5;
                            }
                            else nTextPosition = 4;
                        }
                        else nTextPosition = 3;
                    }
                    else nTextPosition = 2;
                }
                else nTextPosition = 1;

                return retVal;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.DebugDefault, true, false);
                return retVal;
            }
            finally
            {
                // Reports only on failure; for example, a firmware file that does not exist leaves
                // the index at 3 and the message reads "Fail! File does not exist".
                if (!retVal && nTextPosition < m_UpdaterFailText.Length)
                {
                    PrefsSingleton.PromptMsg(m_UpdaterProgressFailed + " (BootLoad)", strMsg + m_UpdaterFailText[nTextPosition], OutputKey.TerminalAll);
                }
            }
        }
        /// <summary>
        /// Reopens the port with the parsed settings, then sends the firmware string loaded by
        /// SetUpdateSRXFirmware. The index is 7 while UpdateSRX runs and is moved past the array
        /// end when the firmware loaded, which suppresses the failure message in finally.
        /// </summary>
        internal void UpdateSRXFirmware()
        {
            string strMsg = m_UpdaterFailText[0];
            int nTextPosition = 0;

            try
            {
                if (StartConnection())
                {
                    nTextPosition = 7;
                    // Start time and the updating flag are set before UpdateSRX, so a ShowProgress
                    // call made while lines are being sent reports a percent and elapsed time.
                    m_UpdaterStartTime = DateTime.UtcNow;
                    m_UpdaterIsUpdating = true;
                    UpdateSRX();
                    if (m_UpdaterIsFirmwareLoaded) nTextPosition = m_UpdaterFailText.Length;
                }
                else nTextPosition = 5;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.DebugDefault, true, false);
            }
            finally
            {
                // UpdateSRX always clears the updating flag in its finally, so after a run this
                // prints a failure unless the firmware loaded; when the port did not open, the
                // flag keeps its earlier value.
                if (!m_UpdaterIsUpdating && nTextPosition < m_UpdaterFailText.Length)
                {
                    PrefsSingleton.PromptMsg(m_UpdaterProgressFailed, strMsg + m_UpdaterFailText[nTextPosition], OutputKey.TerminalAll);
                }
            }
        }

        #endregion

        #region Private Methods

        #region SRX Methods

        /// <summary>
        /// Walks the XML depth-first from the given node and copies the text of each recognised
        /// element into its field at any depth; a name seen twice keeps the last value. An XML
        /// declaration is skipped by moving to its next sibling; other node types such as text or
        /// comments are ignored, so if one is the starting node nothing is read. Each call has its
        /// own catch, so a value that fails int.Parse skips only that element and its children
        /// while the parent goes on with the next sibling.
        /// </summary>
        private void UpdateSRXParser(System.Xml.XmlNode searchNode)
        {
            try
            {
                if (searchNode.NodeType == System.Xml.XmlNodeType.Element)
                {
                    string tokenName = searchNode.Name;

                    switch (tokenName)
                    {
                        case m_UpdaterFirmwareFilePathTitle:
                            m_UpdaterFirmwareFilePath = searchNode.InnerText;
                            break;

                        case m_PortParityTitle:
                            // The number is cast straight to the System.IO.Ports enum, so "2"
                            // gives Parity.Even; StopBits below works the same way, where "1"
                            // gives StopBits.One.
                            m_PortParity = (Parity)int.Parse(searchNode.InnerText);
                            break;

                        case m_PortStopBitsTitle:
                            m_PortStopBits = (StopBits)int.Parse(searchNode.InnerText);
                            break;

                        case m_PortDataBitsTitle:
                            m_PortDataBits = int.Parse(searchNode.InnerText);
                            break;

                        case m_PortReadTimeoutTitle:
                            m_PortReadTimeout = int.Parse(searchNode.InnerText);
                            break;

                        case m_PortWriteTimeoutTitle:
                            m_PortWriteTimeout = int.Parse(searchNode.InnerText);
                            break;

                        case m_PortIsDtrEnableTitle:
                            m_PortIsDtrEnable = false;
                            // Any text other than "true" in any letter case, such as "1" or "yes",
                            // leaves DTR disabled; RtsEnable follows the same rule.
                            if (searchNode.InnerText.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == true.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture)) m_PortIsDtrEnable = true;
                            break;

                        case m_PortIsRtsEnableTitle:
                            m_PortIsRtsEnable = false;
                            if (searchNode.InnerText.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == true.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture)) m_PortIsRtsEnable = true;
                            break;

                        case m_UpdaterLoggerSNTitle:
                            m_UpdaterLoggerSN = searchNode.InnerText;
                            break;

                        case m_UpdaterSendTimeoutTitle:
                            m_UpdaterSendTimeout = int.Parse(searchNode.InnerText);
                            break;

                        case m_UpdaterProcessTimeoutTitle:
                            m_UpdaterProcessTimeout = int.Parse(searchNode.InnerText);
                            break;
                    }

                    if (searchNode.HasChildNodes)
                    {
                        for (int i = 0; i < searchNode.ChildNodes.Count; i++)
                        {
                            UpdateSRXParser(searchNode.ChildNodes[i]);
                        }
                    }
                }
                else if (searchNode.NodeType == System.Xml.XmlNodeType.XmlDeclaration)
                {
                    if (searchNode.NextSibling != null)
                    {
                        UpdateSRXParser(searchNode.NextSibling);
                    }
                }
            }

            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.DebugDefault, true, false);
            }
        }
        /// <summary>
        /// Reads the whole firmware file into the shared string; returns false for an empty file or
        /// when opening or reading throws, the error being logged.
        /// </summary>
        private bool ExtractFirmwareText()
        {
            bool retVal = false;

            try
            {
                using (StreamReader file = File.OpenText(m_UpdaterFirmwareFilePath))
                {
                    m_UpdaterFirmwareString = file.ReadToEnd();
                }

                retVal = m_UpdaterFirmwareString != null && m_UpdaterFirmwareString.Length > 0;

                return retVal;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.DebugDefault, true, false);
                return retVal;
            }
        }
        /// <summary>
        /// Closes the connection's port if open, applies the parsed settings and reopens it;
        /// returns whether it is open afterwards, or false if Open throws, for example when the
        /// port is already in use.
        /// </summary>
        private bool StartConnection()
        {
            bool retVal = false;

            try
            {
                if (m_UpdaterConnection.m_SerialPort.IsOpen)
                {
                    m_UpdaterConnection.m_SerialPort.Close();
                }

                m_UpdaterConnection.m_SerialPort.Parity = m_PortParity;
                m_UpdaterConnection.m_SerialPort.StopBits = m_PortStopBits;
                m_UpdaterConnection.m_SerialPort.DataBits = m_PortDataBits;
                m_UpdaterConnection.m_SerialPort.ReadTimeout = m_PortReadTimeout;
                m_UpdaterConnection.m_SerialPort.WriteTimeout = m_PortWriteTimeout;
                m_UpdaterConnection.m_SerialPort.DtrEnable = m_PortIsDtrEnable;
                m_UpdaterConnection.m_SerialPort.RtsEnable = m_PortIsRtsEnable;
                m_UpdaterConnection.m_SerialPort.Open();

                retVal = m_UpdaterConnection.m_SerialPort.IsOpen;

                return retVal;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.DebugDefault, true, false);
                return retVal;
            }
        }
        /// <summary>
        /// Closes the port; only at the end of a run does it also ask the connection to run
        /// UpdateSerialPortProp.
        /// </summary>
        private void StopConnection(bool isRunFinished)
        {
            try
            {
                if (m_UpdaterConnection.m_SerialPort.IsOpen)
                {
                    m_UpdaterConnection.m_SerialPort.Close();
                }

                if (isRunFinished)
                {
                    m_UpdaterConnection.UpdateSerialPortProp();
                }
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.DebugDefault, true, false);
            }
        }
        /// <summary>
        /// Progress entry point that never ends the run itself: while updating it prints percent
        /// and elapsed time, otherwise it prints the pass or fail result and closes the port.
        /// </summary>
        internal void ShowProgress()
        {
            ShowProgress(false);
        }
        /// <summary>
        /// With isRunFinished true, the updating flag is cleared first, so the final result is
        /// always printed and StopConnection also calls UpdateSerialPortProp.
        /// </summary>
        private void ShowProgress(bool isRunFinished)
        {
            try
            {
                if (isRunFinished)
                {
                    m_UpdaterIsUpdating = false;
                }

                // The messages use TimeSpan.Seconds, the seconds component from 0 to 59, so a run
                // of 75 s shows 15.
                TimeSpan dtElapsed = DateTime.UtcNow.Subtract(m_UpdaterStartTime);

                if (m_UpdaterIsUpdating)
                {
                    PrefsSingleton.PromptMsg(m_UpdaterProgress, m_UpdaterPercentComplete.ToString() + m_UpdaterPercentSign + ", " + string.Format(m_UpdaterDuration, dtElapsed.Seconds), OutputKey.TerminalAll);
                }
                else
                {
                    if (m_UpdaterIsFirmwareLoaded)
                    {
                        PrefsSingleton.PromptMsg(m_UpdaterProgressPassed, m_UpdaterPercentComplete.ToString() + m_UpdaterPercentSign + ", " + string.Format(m_UpdaterDuration, dtElapsed.Seconds), OutputKey.TerminalAll);
                    }
                    else
                    {
                        PrefsSingleton.PromptMsg(m_UpdaterProgressFailed, m_UpdaterPercentComplete.ToString() + m_UpdaterPercentSign + ", " + string.Format(m_UpdaterDuration, dtElapsed.Seconds), OutputKey.TerminalAll);
                    }

                    StopConnection(isRunFinished);
                }
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.DebugDefault, true, false);
            }
        }
        /// <summary>
        /// Builds the boot-load frame: the first framing character, "B", two more framing
        /// characters, the low three bytes of the serial number, the second boot-load string and
        /// the closing zero character, then a two-byte checksum. For serial 70000 (0x00011170) the
        /// bytes are 0x70, 0x11, 0x01, as BitConverter gives little-endian order on the usual
        /// platforms. A non-numeric serial makes int.Parse throw, and the frame is not sent.
        /// </summary>
        private void SetBootLoadSRX()
        {
            try
            {
                bool blIsResent = false;

                if (m_UpdaterFirmwareString != null && m_UpdaterFirmwareString.Length > 0)
                {
                    byte[] bytLoggerSN = BitConverter.GetBytes(int.Parse(m_UpdaterLoggerSN));
                    string strChecked = m_UpdaterBootLoadChars[0] + m_UpdaterBootLoadStrings[0] + m_UpdaterBootLoadChars[1] + m_UpdaterBootLoadChars[2] + Convert.ToChar(bytLoggerSN[0]) + Convert.ToChar(bytLoggerSN[1]) + Convert.ToChar(bytLoggerSN[2]) + m_UpdaterBootLoadStrings[1] + m_UpdaterBootLoadChars[3];

                    ChecksumLine(ref strChecked);

                    // SendLine with false succeeds once five more bytes than the frame length have
                    // come back; if not, it waits 100 ms, pumps Windows messages and tries once
                    // more, and only reports the outcome.
                    blIsResent = SendLine(strChecked, false);

                    if (!blIsResent)   // resent once,
                    {
                        System.Threading.Thread.Sleep(100);
                        System.Windows.Forms.Application.DoEvents();

                        blIsResent = SendLine(strChecked, false);

                        PrefsSingleton.PromptMsg("BootLoad Mode Command", "Is 2nd bootload mode command acknowledged? = " + blIsResent.ToString(), OutputKey.TerminalAll);
                    }
                    else
                    {
                        PrefsSingleton.PromptMsg("BootLoad Mode Command", "Is bootload mode command acknowledged? = " + blIsResent.ToString(), OutputKey.TerminalAll);
                    }
                }
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.DebugDefault, true, false);
            }
        }
        /// <summary>
        /// Sends the firmware string line by line, each line ending at the next '\n'. Empty lines
        /// are skipped, lines containing ';' are printed as information, and every other line is
        /// hex-decoded, prefixed with character 0x0F and sent; the first line SendLine does not
        /// confirm clears the loaded flag and stops the loop. The finally always clears the
        /// updating flag and prints the final result through ShowProgress(true).
        /// </summary>
        private void UpdateSRX()
        {
            try
            {
                bool blIsResent = false;
                int nLineEnd;
                string strLine;

                if (m_UpdaterFirmwareString != null && m_UpdaterFirmwareString.Length > 0)
                {
                    m_UpdaterIsFirmwareLoaded = true;

                    for (int i = 0; i < m_UpdaterFirmwareString.Length; i++)
                    {
                        // Text after the last '\n' makes IndexOf return -1 and Substring throw,
                        // which leaves the loop through the catch.
                        nLineEnd = m_UpdaterFirmwareString.IndexOf('\n', i);
                        strLine = m_UpdaterFirmwareString.Substring(i, nLineEnd - i);

                        if (strLine != null && strLine.Length > 0)
                        {
                            if (strLine.IndexOf(m_UpdaterInformationSign) < 0)
                            {
                                strLine = Convert.ToChar(0x0F) + HexifyLine(strLine);

                                blIsResent = SendLine(strLine, true);

                                if (!blIsResent)
                                {
                                    m_UpdaterIsFirmwareLoaded = false;
                                    break;
                                }
                            }
                            else
                            {
                                PrefsSingleton.PromptMsg(m_UpdaterInformation, strLine.Substring(1), OutputKey.TerminalAll);
                            }
                        }

                        // Jumping to the '\n' lets the loop's i++ start the next line just after
                        // it.
                        i = nLineEnd;
                        // The division is integer before the conversion, so Ceiling sees a whole
                        // number: with 1000 characters and a '\n' at index 499, (500 × 100) / 1000
                        // gives 50.
                        m_UpdaterPercentComplete = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(((i + 1) * 100) / m_UpdaterFirmwareString.Length)));
                    }
                }
                else
                {
                    m_UpdaterIsFirmwareLoaded = false;
                }

                return;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.DebugDefault, true, false);
            }
            finally
            {
                m_UpdaterIsUpdating = false;
                ShowProgress(true);
            }
        }

        /// <summary>
        /// Adds the character codes from index 1 onward into a 16-bit sum, so the first character
        /// is not counted, and appends the sum as two characters, high byte first on a
        /// little-endian machine. A sum past 32767 wraps, since the addition is unchecked by
        /// default. Example: counted characters summing to 0x0A3C get 0x0A then 0x3C appended.
        /// </summary>
        private void ChecksumLine(ref string argSend)
        {
            try
            {
                short nSum = 0;
                byte[] bytChecksum;

                for (int i = 1; i < argSend.Length; i++)
                {
                    nSum += Convert.ToInt16(argSend[i]);
                }

                bytChecksum = BitConverter.GetBytes(nSum);
                argSend = argSend + Convert.ToChar(bytChecksum[1]) + Convert.ToChar(bytChecksum[0]);
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.DebugDefault, true, false);
            }
        }
        /// <summary>
        /// Keeps the first character as is, then turns each pair of ASCII hex digits after it into
        /// one character: subtract 48 ('0'), and for letters subtract 7 more, so "1F" gives 1 and
        /// 15, that is 0x1F. Only upper-case letters decode this way. The result gets a one-byte
        /// checksum from ChecksumHexifiedLine; on any conversion error an empty string is returned.
        /// </summary>
        private string HexifyLine(string argSend)
        {
            try
            {
                byte i;
                byte j;
                byte k;
                string strHex = Convert.ToString(argSend[0]);

                // l is raised inside the body as well as in the header, so pairs start at 1, 3, 5
                // and so on; for a 12-character line the test passes at 0, 2, 4 and 6, pairs from
                // index 1 to 8 are converted and the last three characters are not read.
                for (int l = 0; l < argSend.Length - 4; l++) //remove 3(LF size) + 1(2 ASII have 1 Hex)
                {
                    l = l + 1;
                    i = Convert.ToByte(argSend[l]);
                    i = Convert.ToByte(i - Convert.ToByte(48));
                    if (i > 9) i = Convert.ToByte(i - Convert.ToByte(7));
                    j = Convert.ToByte(argSend[l + 1]);
                    j = Convert.ToByte(j - Convert.ToByte(48));
                    if (j > 9) j = Convert.ToByte(j - Convert.ToByte(7));
                    k = Convert.ToByte(((i * 16) + j) & Convert.ToByte(0xFF));
                    strHex = strHex + Convert.ToChar(k);
                }

                ChecksumHexifiedLine(ref strHex);
                return strHex;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.DebugDefault, true, false);
                return "";
            }
        }
        /// <summary>
        /// Sums every character, the first included, modulo 256 and appends the two's complement of
        /// that sum, so all bytes of the result add up to 0 modulo 256. Example: bytes 0x10 and
        /// 0xF5 sum to 0x105, which wraps to 0x05, and 0x100 − 0x05 gives 0xFB appended; a sum of 0
        /// appends 0x00.
        /// </summary>
        private void ChecksumHexifiedLine(ref string argHexedSend)
        {
            try
            {
                short liSum = 0;
                byte lbyte = 0;
                byte[] lBytes = new byte[argHexedSend.Length];

                for (int i = 0; i < argHexedSend.Length; i++)
                {
                    lBytes[i] = Convert.ToByte(argHexedSend[i]);
                    liSum = Convert.ToInt16(Convert.ToInt16(lbyte) + Convert.ToInt16(lBytes[i]));

                    if (liSum > 0xFF)
                    {
                        liSum = Convert.ToInt16(liSum - 0xFF - 1);
                        lbyte = Convert.ToByte(liSum);
                    }
                    else
                    {
                        lbyte = Convert.ToByte(lbyte + lBytes[i]);
                    }
                }

                lbyte = Convert.ToByte((Convert.ToByte(0xFF) - lbyte + 1) & Convert.ToByte(0xFF));
                argHexedSend = argHexedSend + Convert.ToString(Convert.ToChar(lbyte));
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.DebugDefault, true, false);
            }
        }
        /// <summary>
        /// Converts the string to bytes, one per character, and waits for a reply of a set length:
        /// one byte more than the line when isBootLoadCommand is true, five more otherwise. With
        /// true, success needs the last expected reply byte to be 0x06; with false the length test
        /// compares the value just assigned, so the result is whether SendLineBytes got enough
        /// bytes. UpdateSRX passes true for firmware lines and SetBootLoadSRX passes false.
        /// </summary>
        private bool SendLine(string argSend, bool isBootLoadCommand)
        {
            bool retVal = false;

            try
            {
                // The 20 spare bytes leave room for the longest expected reply, which is five
                // bytes longer than the line.
                byte[] bytesSendBuffer = new byte[argSend.Length + 20];
                byte[] bytesReceiveBuffer = new byte[argSend.Length + 20];

                int nChecksumLength = 0;
                bool IsSent = false;

                // convert the command string to bytes for sending
                for (int i = 0; i < argSend.Length; i++)
                {
                    bytesSendBuffer[i] = Convert.ToByte(argSend[i]);
                }

                // calculate the checksum length based on whether or not processing bootload command;
                if (isBootLoadCommand)
                {
                    nChecksumLength = argSend.Length + 1;
                    IsSent = SendLineBytes(bytesSendBuffer, argSend.Length, bytesReceiveBuffer, nChecksumLength);
                }
                else
                {
                    nChecksumLength = argSend.Length + 5;
                    IsSent = SendLineBytes(bytesSendBuffer, argSend.Length, bytesReceiveBuffer, nChecksumLength);
                }

                if (IsSent)
                {
                    if (isBootLoadCommand)
                    {
                        retVal = (bytesReceiveBuffer[nChecksumLength - 1] == Convert.ToByte(0x06));
                    }
                    else
                    {
                        retVal = (nChecksumLength == (argSend.Length + 5));
                    }
                }

                return retVal;
            }

            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.DebugDefault, true, false);
                return retVal;
            }
        }
        /// <summary>
        /// Writes the bytes and collects the reply in a local buffer until lengthReceive bytes
        /// arrive. The inner loop polls BytesToRead and ends after 500 ms without new data; the
        /// outer loop resends from scratch, clearing both port buffers and the count, until enough
        /// bytes arrive or m_UpdaterSendTimeout ms have passed since the first write. With the 1000
        /// ms default a silent device gets about two writes. Returns true only when at least
        /// lengthReceive bytes came back.
        /// </summary>
        private bool SendLineBytes(byte[] bytesSend, int lengthSend, byte[] bytesReceive, int lengthReceive)
        {
            bool retVal = false;

            try
            {
                byte[] bytesBuffer = new byte[lengthReceive + 1000];
                byte[] bytesBufferInWhile = new byte[lengthReceive + 1000];

                int nLengthReceive = lengthReceive;
                int nRealBytesRead = 0;
                int nLengthRead = 0;
                bool isEnd = false;
                bool isEnd1 = false;

                DateTime startStage1 = DateTime.UtcNow;
                while (!isEnd)
                {
                    nRealBytesRead = 0;
                    isEnd1 = false;

                    m_UpdaterConnection.m_SerialPort.DiscardInBuffer();
                    m_UpdaterConnection.m_SerialPort.DiscardOutBuffer();

                    // These fixed 500 ms values replace the timeouts StartConnection applied from
                    // the XML for the rest of the run, and ReadTimeout here also sets the inner
                    // loop's idle limit.
                    m_UpdaterConnection.m_SerialPort.ReadTimeout = 500;
                    m_UpdaterConnection.m_SerialPort.WriteTimeout = 500;
					m_UpdaterConnection.m_SerialPort.Write(bytesSend, 0, lengthSend);

                    DateTime startStage2 = DateTime.UtcNow;

                    while (!isEnd1)
                    {
                        if (m_UpdaterConnection.m_SerialPort.BytesToRead >= 1)
                        {
                            nLengthRead = m_UpdaterConnection.m_SerialPort.Read(bytesBufferInWhile, 0, m_UpdaterConnection.m_SerialPort.BytesToRead);

                            if (nLengthRead > 0)
                            {
                                // When a read would pass the expected length, only the part that
                                // fits is copied and the inner loop ends; the count still includes
                                // the surplus and is cut back below.
                                if (nRealBytesRead + nLengthRead <= nLengthReceive)
                                {
                                    Array.Copy(bytesBufferInWhile, 0, bytesBuffer, nRealBytesRead, nLengthRead);
                                    nRealBytesRead += nLengthRead;
                                }
                                else   // nLengthReceive < nRealBytesRead + nLengthRead
                                {
                                    Array.Copy(bytesBufferInWhile, 0, bytesBuffer, nRealBytesRead, (nLengthReceive - nRealBytesRead));
                                    nRealBytesRead += nLengthRead;
                                    break;
                                }

                                // Each arrival restarts the idle timer, so a reply that keeps
                                // arriving slowly is not cut off.
                                startStage2 = DateTime.UtcNow;
                            }
                        }

                        DateTime endStage2 = DateTime.UtcNow;
                        TimeSpan durationStage2 = endStage2.Subtract(startStage2);

                        isEnd1 = (nRealBytesRead >= nLengthReceive || (Convert.ToInt32(durationStage2.TotalMilliseconds)) > m_UpdaterConnection.m_SerialPort.ReadTimeout);
                    }

                    DateTime endStage1 = DateTime.UtcNow;
                    TimeSpan durationStage1 = endStage1.Subtract(startStage1);

                    isEnd = (nRealBytesRead >= nLengthReceive || (Convert.ToInt32(durationStage1.TotalMilliseconds)) > m_UpdaterSendTimeout);
                }

                lengthReceive = 0;
                lengthReceive = nRealBytesRead;

                if (nRealBytesRead == nLengthReceive)
                {
                    retVal = true;
                }
                else if (nRealBytesRead > nLengthReceive)
                {
                    nRealBytesRead = nLengthReceive;
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }

                // Copies only the expected count into the caller's buffer, or fewer bytes when too
                // few arrived.
                Array.Copy(bytesBuffer, bytesReceive, nRealBytesRead);

                return retVal;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.DebugDefault, true, false);
                return retVal;
            }
        }

        #endregion

        #endregion
    }
    #endregion
}
