/*
 * Connects to a device over TCP, sends a request as bytes and polls the socket until a reply of
 * the expected length arrives, resending the whole request after each silent gap until an overall
 * timeout passes. Settings travel as XML strings: GetConnInfo and SetConnInfo carry the timing
 * values, while GetDeviceInfo and SetDeviceInfo carry address, port and availability and write
 * them into the shared ConnIDInfo object that OpenConnection and Contact read. Known connection
 * names are kept in the database table tbl_ethernet_list, which GetAvailable creates when absent,
 * prunes of rows flagged as not existing, and turns into a sorted list of connection entries. Icon
 * and image indices are filled into base class arrays by appending resources to shared image lists
 * and recording the last index of the list used. The socket in m_sock is kept across Contact calls
 * and reopened only when it is null or reports itself disconnected.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Xml;
using System.Data;
using System.Data.OleDb;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRDrivers;
using System.Collections;
using System.Drawing;

namespace ACR.EthernetConnection
{
    /// <summary>
    /// One instance owns one socket and one set of send and receive buffers, and those buffers are
    /// reallocated on every Contact call, so two calls on the same instance must not overlap.
    /// </summary>
    public class EthernetConnection : BaseConnection
    {
        /// <summary>
        /// Captured once, from whichever thread first touches the class; SetIcon and the failure
        /// message in OpenConnection use this static value, while Contact, CloseConnection,
        /// GetConnInfo and GetDeviceInfo declare a local CI that reads the calling thread's culture
        /// at call time.
        /// </summary>
        internal static CultureInfo CI = Thread.CurrentThread.CurrentCulture;
        /// <summary>
        /// Supplies localized strings, and the icons that SetIcon loads; prompts fetch the same key
        /// twice, once with the invariant culture and once with CI, so PromptMsg receives both
        /// forms of the text.
        /// </summary>
        internal static ResourceManager RM = new ResourceManager("ACR.EthernetConnection.LocString", Assembly.GetExecutingAssembly());
        /// <summary>
        /// Sorts by ConnectionName using string.CompareTo, which is culture-sensitive; any element
        /// that is not an EthernetConnectionIDInfo makes the cast throw InvalidCastException during
        /// the sort in GetAvailable.
        /// </summary>
        internal class CPortSort : IComparer
        {
            public int Compare(object x, object y)
            {
                return ((EthernetConnectionIDInfo)x).ConnectionName.CompareTo(((EthernetConnectionIDInfo)y).ConnectionName);
            }
        }

        /// <summary>
        /// Reallocated by every Contact call to exactly sendlen bytes, holding the request after
        /// each char has been converted to a byte.
        /// </summary>
        internal byte[] m_sendBuff = null;
        //receive 
        internal byte[] m_retBuff = null;
        /// <summary>
        /// Set to true only by the async receive callback; the polling loop in Contact neither sets
        /// nor reads it.
        /// </summary>
        internal bool m_bReceiving;
        /// <summary>
        /// Silence window in milliseconds for the current Contact call, copied from ResponseDelay
        /// or BackupResponseDelay; the inner receive loop gives up once no bytes have arrived for
        /// longer than this.
        /// </summary>
        internal int m_nExtraDelay;
        //Index of receive buffer
        internal int m_nCurReceiveIndex;
        /// <summary>
        /// Staging area for each socket read, sized recvlen plus 1000 by Contact;
        /// SetupRecieveCallback also receives into it, so Contact must have allocated it before
        /// that callback path runs.
        /// </summary>
        internal byte[] m_tempBuff;
        //For EthernetConnection, each time we create a m_sock;
        internal Socket m_sock;
        /// <summary>
        /// Rebuilt by each GetAvailable call: either one entry per stored name, or only the current
        /// ConnIDInfo when no usable name was found.
        /// </summary>
        internal ArrayList m_portlist = new ArrayList();

        //Constructor/Destructors
        //
        public EthernetConnection()
        {
            // A new connection starts from fixed default identity and timing values; the overall
            // TimeOut here is 12000 ms, the same default that SetConnInfo restores, whereas the
            // constructor that takes an info object uses 10000 ms.
            m_IsSystemAddableByUser = true;

            IsBackupSession = false;

            // Must be assigned before the lines below, because each of them writes through the
            // ConnIDInfo property, which casts m_ConnectionIDInfo on every access.
            ConnIDInfo = new EthernetConnectionIDInfo();

            UsbLimitation = (UsbLimitationKey)0;

            ConnIDInfo.ConnectionName = "New Ethernet Conn";
            ConnIDInfo.IsAvailable = true;
            ConnIDInfo.Device = DeviceKey.DIRECT;
            ConnIDInfo.DeviceInfo = null;
            ConnIDInfo.IP = "192.168.1.206";
            ConnIDInfo.Port = 4001;
            // This is the value shown as ConnectingTimeout in the device XML; it is separate from
            // the TimeOut property that bounds the retry loop in Contact.
            ConnIDInfo.TimeOut = 5000;

            // ResponseDelay is the silent gap after which Contact resends, TimeOut caps the whole
            // exchange, and an InterCharDelay of 0 makes SendData write the request in a single
            // Send call.
            ResponseDelay = 5000;
            BackupResponseDelay = 5000;
            InterCharDelay = 0;
            BackupInterCharDelay = 0;
            TimeOut = 12000;
        }

        public EthernetConnection(BaseConnectionIDInfo argConnectionIDInfo)
        {
            m_IsSystemAddableByUser = true;

            // The caller's info object is stored by reference, so later changes made by
            // SetDeviceInfo are visible through it; an info object of any other subclass makes
            // this cast throw and the construction fail.
            ConnIDInfo = (EthernetConnectionIDInfo)argConnectionIDInfo;

            UsbLimitation = (UsbLimitationKey)0;
            IsBackupSession = false;

            ResponseDelay = 5000;
            BackupResponseDelay = 5000;
            InterCharDelay = 0;
            BackupInterCharDelay = 0;
            // Unlike the default constructor, the overall timeout here is 10000 ms; a later
            // SetConnInfo call with XML content first resets it to 12000.
            TimeOut = 10000;
        }


        //Properties
        //
        public override bool IsConnectionOpen
        {
            // Reports open regardless of m_sock; Contact does its own check and reconnects when
            // the socket is missing or disconnected.
            get { return true; }
        }

        internal EthernetConnectionIDInfo ConnIDInfo
        {
            // Every read casts the base field, so if SetConnection or a constructor was given an
            // info object of another subclass, each later use of ConnIDInfo throws
            // InvalidCastException.
            get { return (EthernetConnectionIDInfo)m_ConnectionIDInfo; }
            set { m_ConnectionIDInfo = value; }
        }

        //Methods
        //
        public override bool ContactSuppressFailMsg(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen)
        {
            // Same exchange as Contact but with the failure prompt switched off; the empty text
            // argument is not read by the full overload.
            return Contact(ref sendstr, sendlen, ref recvstr, ref recvlen, true, "");
        }

        public override bool Contact(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen)
        {
            // Runs with failure prompts enabled; the empty text argument is not read by the full
            // overload.
            return Contact(ref sendstr, sendlen, ref recvstr, ref recvlen, false, "");
        }

        public override bool Contact(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen,
        bool isSuppressFailMsg, string argText)
        {
            // The local CI shadows the static one, so the failure prompt uses the calling thread's
            // culture at the moment of the call.
            CultureInfo CI = Thread.CurrentThread.CurrentCulture;
            bool bResult = false;
            try
            {
                //
                //Initialization
                //

                m_nCurReceiveIndex = 0;

                //Sending and receiving buffers
                m_retBuff = new byte[recvlen + 1000];
                // sendstr must hold at least sendlen chars; Convert.ToByte on a char above 255
                // throws OverflowException, which the catch below turns into a false result.
                m_sendBuff = new byte[sendlen];
                // The 1000 bytes of headroom let a read run past the expected count without
                // leaving the buffer; for example, recvlen 20 gives both buffers 1020 bytes.
                m_tempBuff = new byte[recvlen + 1000];

                //Get expecting length
                int nExpectingLength = recvlen;

                //Convert char to byte
                for (int j = 0; j < sendlen; j++) m_sendBuff[j] = Convert.ToByte(sendstr[j]);

                //
                //Open a new connection
                //

                IsCancelContact = false;

                // A connection flagged unavailable (DetectOptions 1 in the device XML) fails at
                // once, without opening a socket and without any prompt.
                if (!ConnIDInfo.IsAvailable) return false;

                // The socket is reused and opened only when missing or when Connected is false;
                // Connected reflects the most recent socket operation, so a peer that has closed
                // may still read as connected until a send or receive fails.
                if (m_sock == null)
                {
                    if (!OpenConnection()) return false;
                }
                else
                {
                    if (!m_sock.Connected)
                    {
                        if (!OpenConnection()) return false;
                    }
                }

                //
                //Logics
                //

                //Set between character delay
                int nBetweenCharDelay = 0;

                // A backup session takes both its per-byte send delay and its silence window from
                // the backup settings.
                if (IsBackupSession)
                {
                    nBetweenCharDelay = BackupInterCharDelay;
                    m_nExtraDelay = BackupResponseDelay;
                }
                else
                {
                    nBetweenCharDelay = InterCharDelay;
                    m_nExtraDelay = ResponseDelay;
                }
                //Looping 
                int iAvailableLen;
                DateTime tmBeginReceive;

                // tmBeginAll anchors the overall TimeOut, while tmBeginReceive, reset for each
                // pass and for each arrival, anchors the silence window.
                DateTime tmBeginAll = DateTime.Now;
                DateTime now = DateTime.Now;
                // Each pass resets the received count to zero and sends the whole request again,
                // so bytes from an earlier pass are overwritten from the start of m_retBuff; late
                // bytes answering an earlier send are counted toward the current pass.
                do
                {
                    m_nCurReceiveIndex = 0;

                    if (IsCancelContact) return false;

                    // A failed send ends the exchange with false and no prompt from this method;
                    // SendData reports exceptions itself.
                    if (!SendData(m_sendBuff, nBetweenCharDelay)) return false;

                    tmBeginReceive = DateTime.Now;
                    do
                    {
                        if (IsCancelContact) return false;

                        // Polling Available instead of calling a blocking Receive keeps the loop
                        // responsive to IsCancelContact and reads only what is already queued.
                        if (m_sock.Available > 0)
                        {
                            // Resetting this time on every arrival makes m_nExtraDelay a limit on
                            // silence between chunks, not on the total wait.
                            tmBeginReceive = DateTime.Now;
                            iAvailableLen = m_sock.Available;
                            m_sock.Receive(m_tempBuff, 0, iAvailableLen, SocketFlags.Partial);
                            // Each chunk is appended at the current index, which then advances;
                            // for example, chunks of 8 and then 12 bytes move the index from 0 to
                            // 8 and then to 20.
                            Array.Copy(m_tempBuff, 0, m_retBuff, m_nCurReceiveIndex, iAvailableLen);
                            m_nCurReceiveIndex = m_nCurReceiveIndex + iAvailableLen;
                        }
                        // Polling every 200 ms means that, with a 5000 ms silence window, about 25
                        // empty polls pass before the inner loop gives up.
                        Thread.Sleep(200);

                        // Stops as soon as the expected count is reached or passed, without
                        // waiting out the silence window.
                        if (m_nCurReceiveIndex >= nExpectingLength) break;

                        now = DateTime.Now;
                        TimeSpan span = now.Subtract(tmBeginReceive);
                        // Silence has lasted longer than the window, so the inner loop ends and
                        // the outer loop decides whether to resend.
                        if (span.TotalMilliseconds > m_nExtraDelay) break;
                    } while (true);

                    if (m_nCurReceiveIndex >= nExpectingLength) break;

                    now = DateTime.Now;
                    TimeSpan span1 = now.Subtract(tmBeginAll);
                    // TimeOut is checked only after a whole pass, so the total can overrun it;
                    // with TimeOut 12000, ResponseDelay 5000 and no reply, passes end near 5200,
                    // 10400 and 15600 ms, giving three sends and a stop at about 15.6 s.
                    if (span1.TotalMilliseconds > TimeOut) break;
                } while (true);
                //
                //Check result and return
                //
                if (m_nCurReceiveIndex == nExpectingLength)
                {
                    bResult = true;
                }
                else if (m_nCurReceiveIndex > nExpectingLength)
                {
                    bResult = false;
                }
                else
                {
                    bResult = false;
                }

                // A cancel raised by CloseConnection during the exchange overrides the result and
                // skips copying the received data.
                if (IsCancelContact) return false;

                if (!isSuppressFailMsg)
                {
                    if (!bResult)
                    {
                        // The prompt is raised only when more bytes arrived than expected, using
                        // the MsgCommTimeout text; a short or empty reply returns false with no
                        // prompt.
                        if (m_nCurReceiveIndex > nExpectingLength)
                        {
                            Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName,
                                RM.GetString("MsgCommTimeout", CultureInfo.InvariantCulture),
                                RM.GetString("MsgCommTimeout", CI)
                            , OutputKey.Debug
                            );
                        }
                    }
                }
                //
                //Convert byte received to char array
                //
                iAvailableLen = m_nCurReceiveIndex < nExpectingLength ? m_nCurReceiveIndex : nExpectingLength;

                // Copies at most the expected count, so recvstr needs only recvlen slots, but
                // recvlen is then set to the real count; for example, expecting 20 and receiving
                // 23 copies 20 chars, sets recvlen to 23 and returns false.
                for (int index = 0; index < iAvailableLen; index++) recvstr[index] = Convert.ToChar(m_retBuff[index]);

                recvlen = m_nCurReceiveIndex;
            }
            catch (Exception er)
            {
                // Any exception, such as a socket error or a byte conversion overflow, yields
                // false; the prompt is skipped only when cancelled, and isSuppressFailMsg does not
                // silence this one.
                bResult = false;
                if (!IsCancelContact)
                    Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " +
                ConnIDInfo.ConnectionName, er.Message, OutputKey.Debug);
            }
            return bResult;
        }

        public override void CloseConnection()
        {
            try
            {
                // Setting the cancel flag first makes a Contact call in progress return false at
                // its next check; Contact clears the flag again at its start, so later calls are
                // not blocked.
                IsCancelContact = true;
                CultureInfo CI = Thread.CurrentThread.CurrentCulture;

                // If no socket was ever opened, m_sock is null, this line throws, and the catch
                // reports the error instead of the closed message; the field keeps the closed
                // socket, so the next Contact finds Connected false and reopens.
                if (m_sock.Connected)
                {
                    m_sock.Shutdown(SocketShutdown.Both);
                    m_sock.Close();
                }

                // The closed message is sent in both invariant and current culture forms, with no
                // output key, unlike the debug-only prompts elsewhere.
                Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".CloseConnection(): " +
                    ConnIDInfo.ConnectionName,
                    RM.GetString("MsgPortClosed", CultureInfo.InvariantCulture),
                    RM.GetString("MsgPortClosed", CI)
                );
            }
            catch (Exception e)
            {
                Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".CloseConnection(): " +
                    ConnIDInfo.ConnectionName, e.Message, OutputKey.Debug);
            }
        }

        public override bool OpenConnection()
        {
            try
            {
                //
                //Close connection if there is existing connection
                //
                if (m_sock != null)
                {
                    // Only a connected socket is shut down and closed before being replaced; a
                    // socket that is not connected is simply dropped in favour of the new one.
                    if (m_sock.Connected)
                    {
                        m_sock.Shutdown(SocketShutdown.Both);
                        Thread.Sleep(10);
                        m_sock.Close();
                    }
                }
                //
                //Open the new connection
                //
                m_sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // Host names are resolved to dotted address text, while text made only of digits
                // and dots passes through unchanged; IPAddress.Parse then throws on anything it
                // cannot read, and the catch below handles it.
                string domain = Domain2IP(ConnIDInfo.IP);

                IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse(domain), ConnIDInfo.Port);

                m_sock.Blocking = true;

                // In blocking mode Connect either completes or throws, so failures mostly reach
                // the catch rather than the branch below.
                m_sock.Connect(remoteEP);
                if (!m_sock.Connected)
                {
                    Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".OpenConnection(): ",
                    RM.GetString("OpenFailed", CI),
                    OutputKey.Debug

                    );
                }
                return m_sock.Connected;
            }
            catch (Exception e)
            {
                // Errors here open a modal message box on the calling thread, unlike the other
                // methods, which route them through PromptMsg.
                MessageBox.Show(e.Message, "Server Connect failed!");
            }
            return false;
        }

        public override BaseConnectionIDInfoList GetAvailable()
        {
            BaseConnectionIDInfoList availableList = new BaseConnectionIDInfoList();
            // Stays false when the table exists or has just been created; it becomes true only
            // when creating the table failed, and then all table reads are skipped and the
            // fallback branch below lists the current connection.
            bool isListTable = false;
            ArrayList listNames = null;
            string sConnectionName;
            EthernetConnectionIDInfo parsingPort;
            string tDeviceInfo = "";
            string tDeviceInfo0 = "";

            m_portlist.Clear();

            if (!GetIsListTable())
            {
                if (CreateListTable())
                {
                    // A freshly created table is seeded with the current connection's name, so the
                    // read below finds at least that one row.
                    AddNameToListTable(ConnIDInfo.ConnectionName);
                }
                else
                {
                    isListTable = true;
                }
            }

            if (!isListTable)
            {
                // Rows flagged as not existing by SetSystemConnection are deleted here, before the
                // names are read, so they never reach the list.
                DeleteNonExistsFromListTable();

                //retrieve names available
                listNames = GetNamesFromListTable();
                if (listNames != null && listNames.Count > 0)
                {
                    for (int i = 0; i < listNames.Count; i++)
                    {
                        sConnectionName = (string)listNames[i];

                        // Only the name comes from the table; every other field takes the same
                        // fixed defaults as the default constructor.
                        parsingPort = new EthernetConnectionIDInfo();

                        parsingPort.ConnectionName = sConnectionName;
                        parsingPort.IsAvailable = true;
                        parsingPort.Device = DeviceKey.DIRECT;
                        parsingPort.DeviceInfo = null;
                        parsingPort.IP = "192.168.1.206";
                        parsingPort.Port = 4001;
                        parsingPort.TimeOut = 5000;

                        m_portlist.Add(parsingPort);
                    }
                }
            }

            if (m_portlist != null && m_portlist.Count > 0)
            {
                // The list is sorted by name before the availability pass, so the result list is
                // returned in name order.
                m_portlist.Sort(new CPortSort());
                for (int i = 0; i < m_portlist.Count; i++)
                {
                    // For each entry, this object is pointed at that name and the device XML
                    // filled by ConfigureAppAndDeviceInfo is applied through SetDeviceInfo, which
                    // writes into this object's ConnIDInfo; the IsAvailable test reads that
                    // object, while the entry added keeps the defaults set above.
                    this.ConnectionName = ((EthernetConnectionIDInfo)m_portlist[i]).ConnectionName;
                    this.ConfigureLocalName();
                    this.ConfigureAppAndDeviceInfo(ref tDeviceInfo0, ref tDeviceInfo, true);
                    SetDeviceInfo(tDeviceInfo);
                    if (this.ConnIDInfo.IsAvailable == true)
                    {
                        availableList.Add((EthernetConnectionIDInfo)m_portlist[i]);
                    }
                    else
                    {
                        // Stepping i back after the removal keeps the next entry from being
                        // skipped; removing index 2 of 4 sets i to 1, and the loop then visits
                        // index 2, which now holds the former index 3.
                        m_portlist.RemoveAt(i);
                        i -= 1;
                    }
                }
            }
            else
            {
                // When no names were found, or the table could not be used, the current connection
                // is listed alone, so the returned list is never empty.
                m_portlist.Add(ConnIDInfo);
                availableList.Add((EthernetConnectionIDInfo)m_portlist[0]);
            }

            // Logs the device info of whatever was applied last, which after the loop is the last
            // processed entry.
            Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ": ", (string)ConnIDInfo.DeviceInfo, OutputKey.All_information);

            return availableList;
        }

        public override BaseConnectionIDInfo GetConnection(string argTextID)
        {
            EthernetConnectionIDInfo connIDInfo = null;

            try
            {
                ArrayList nameList = GetNamesFromListTable();
                if (nameList != null && nameList.Count > 0)
                {
                    string name;
                    for (int index = 0; index < nameList.Count; index++)
                    {
                        name = (string)nameList[index];
                        // Names are compared case-insensitively and the loop does not stop at a
                        // match, so duplicates each build a new object and the last one wins; the
                        // result carries argTextID's spelling, with every other field left at the
                        // class defaults.
                        if (name.ToUpper() == argTextID.ToUpper())
                        {
                            connIDInfo = new EthernetConnectionIDInfo();

                            connIDInfo.ConnectionName = argTextID;
                            connIDInfo.IsAvailable = true;
                        }
                    }
                }
                // Returns null when no stored name matches; a null argTextID throws inside the
                // loop, is reported by the catch, and also yields null.
                return connIDInfo;
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.Debug, true);
                return connIDInfo;
            }
        }

        public override void SetConnection(BaseConnectionIDInfo argIDInfo)
        {
            // No try block here: an info object of another subclass throws InvalidCastException
            // straight to the caller.
            m_ConnectionIDInfo = (EthernetConnectionIDInfo)argIDInfo;
        }

        public override string GetConnInfo()
        {
            CultureInfo CI = Thread.CurrentThread.CurrentCulture;

            XmlDocument xmlDocumentConnInfo = new XmlDocument();
            string sConnInfo;
            string sResultInfo;

            try
            {
                // One element per timing value, each with localized Header and Prompt attributes;
                // SetConnInfo reads them back by element name alone and ignores the attributes.
                sConnInfo = "<ConnectionInfo Header=\""
                + RM.GetString("ConnectionInfoHeader", CI)
                + "\" Prompt=\""
                + RM.GetString("ConnectionInfoPrompt", CI)
                + "\">\r\n"

                + "<TimeOut Header=\""
                + RM.GetString("TimeOut", CI)
                + "\" Prompt=\"" + RM.GetString("TimeOutPrompt", CI)
                + "\">"
                + string.Format("{0}", TimeOut)
                + "</TimeOut>\r\n"

                + "<ResponseDelay Header=\""
                + RM.GetString("ResponseDelay", CI)
                + "\" Prompt=\""
                + RM.GetString("ResponseDelayPrompt", CI)
                + "\">"
                + string.Format("{0}", ResponseDelay)
                + "</ResponseDelay>\r\n"

                + "<BackupResponseDelay Header=\""
                + RM.GetString("BackupResponseDelay", CI)
                + "\" Prompt=\""
                + RM.GetString("BackupResponseDelayPrompt", CI)
                + "\">"
                + string.Format("{0}", BackupResponseDelay)
                + "</BackupResponseDelay>\r\n"

                + "<InterCharDelay Header=\""
                + RM.GetString("InterCharDelay", CI)
                + "\" Prompt=\"" + RM.GetString("InterCharDelayPrompt", CI)
                + "\">"
                + string.Format("{0}", InterCharDelay)
                + "</InterCharDelay>\r\n"

                + "<BackupInterCharDelay Header=\""
                + RM.GetString("BackupInterCharDelay", CI)
                + "\" Prompt=\""
                + RM.GetString("BackupInterCharDelayPrompt", CI)
                + "\">"
                + string.Format("{0}", BackupInterCharDelay)
                + "</BackupInterCharDelay>\r\n"

                + "</ConnectionInfo>";

                // Parsing the concatenated text validates it; a resource string containing a quote
                // or an angle bracket makes this throw, and the method then returns an empty
                // string.
                xmlDocumentConnInfo.LoadXml(sConnInfo);

                // The normalized OuterXml is returned rather than the built text, so line breaks
                // inside the markup may not survive.
                sResultInfo = xmlDocumentConnInfo.OuterXml;
            }
            catch (Exception er)
            {
                Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".GetConnInfo(): " +
                ConnIDInfo.ConnectionName, er.Message, OutputKey.Debug);

                sResultInfo = "";
            }
            return
                sResultInfo;
        }

        public override void SetConnInfo(string xml)
        {
            try
            {
                XmlDocument xmlDocumentConnInfo = new XmlDocument();
                xmlDocumentConnInfo.LoadXml(xml);

                // Any document with content first resets all five values to their defaults, so
                // elements missing from the XML revert to defaults instead of keeping their
                // current values.
                if (xmlDocumentConnInfo.HasChildNodes)
                {
                    //set default
                    TimeOut = 12000;
                    ResponseDelay = 5000;
                    BackupResponseDelay = 5000;
                    InterCharDelay = 0;
                    BackupInterCharDelay = 0;

                    // The first child of the document is taken as the root; if the XML starts with
                    // a declaration or comment node, that node is used instead and no value is
                    // read.
                    XmlNode nodeConnectionInfo = xmlDocumentConnInfo.ChildNodes[0];

                    for (int i = 0; i < nodeConnectionInfo.ChildNodes.Count; i++)
                    {
                        XmlNode nodeDriverParam = nodeConnectionInfo.ChildNodes[i];

                        if (nodeDriverParam.Name == "TimeOut")
                        {
                            // A parse failure stops the loop, leaving earlier values applied and
                            // later ones at their defaults; for example, TimeOut 8000 followed by
                            // ResponseDelay abc leaves TimeOut at 8000 and the other four at their
                            // defaults.
                            TimeOut = int.Parse(nodeDriverParam.InnerText);
                        }
                        else
                            if (nodeDriverParam.Name == "ResponseDelay")
                        {
                            ResponseDelay = int.Parse(nodeDriverParam.InnerText);
                        }
                        else if (nodeDriverParam.Name == "BackupResponseDelay")
                        {
                            BackupResponseDelay = int.Parse(nodeDriverParam.InnerText);
                        }
                        else if (nodeDriverParam.Name == "InterCharDelay")
                        {
                            InterCharDelay = int.Parse(nodeDriverParam.InnerText);
                        }
                        else if (nodeDriverParam.Name == "BackupInterCharDelay")
                        {
                            BackupInterCharDelay = int.Parse(nodeDriverParam.InnerText);
                        }
                    }
                }
            }
            catch (Exception er)
            {
                Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".SetConnInfo(): " +
                ConnIDInfo.ConnectionName, er.Message, OutputKey.Debug);
            }
        }

        public override string GetDeviceInfo()
        {
            CultureInfo CI = Thread.CurrentThread.CurrentCulture;

            XmlDocument xmlDocumentDeviceInfo = new XmlDocument();
            string sDeviceInfo = "";
            string sResult;

            try
            {
                // 0 marks the port available and 1 not available, matching the order of the two
                // labels in the Options attribute and the parsing in SetDeviceInfo.
                string sDetectOptions = "0";
                if (!ConnIDInfo.IsAvailable)
                    sDetectOptions = "1";

                // The address and port are inserted as raw text, so characters that are special in
                // XML make LoadXml throw.
                sDeviceInfo =
                "<DeviceInfo>"
                + "<ConnectionProperties Header=\""
                + RM.GetString("ConnectionPropertiesHeader", CI)
                + "\" Prompt=\""
                + RM.GetString("ConnectionPropertiesPrompt", CI)
                + "\" Control=\"4\">"
                + "<DetectOptions Header=\""
                + RM.GetString("DetectOptions", CI)
                + "\" Prompt=\""
                + RM.GetString("DetectOptions", CI)
                + "\" Control=\"3"
                + "\" Options=\""
                + RM.GetString("PortIsAvailable", CI)
                + "|"
                + RM.GetString("PortNotAvailable", CI)
                + "\">"
                + sDetectOptions
                + "</DetectOptions>"
                + "</ConnectionProperties>"

                //Ethernet proper
                + "<Ethernet Header= \""
                + RM.GetString("Ethernet", CI)
                + "\" Prompt = \""
                + RM.GetString("EthernetPrompt", CI)
                + "\" Control = \""
                + "6"
                + "\">"

                //IP
                + "<IPDomain Header=\""
                + RM.GetString("IPDomain", CI)
                + "\" Prompt=\""
                + RM.GetString("IPDomainPrompt", CI)
                + "\">"
                + string.Format("{0}", ConnIDInfo.IP)
                + "</IPDomain>\r\n"

                //Port
                + "<TCPPort Header=\""
                + RM.GetString("TCPPort", CI)
                + "\" Prompt=\""
                + RM.GetString("TCPPortPrompt", CI)
                + "\">"
                + string.Format("{0}", ConnIDInfo.Port)
                + "</TCPPort>\r\n"

                //TimeOut				
                + "<ConnectingTimeout Header=\""
                + RM.GetString("ConnectingTimeout", CI)
                + "\" Prompt=\""
                + RM.GetString("ConnectingTimeoutPrompt", CI)
                + "\">"
                + string.Format("{0}", ConnIDInfo.TimeOut)
                + "</ConnectingTimeout>"
                + "</Ethernet>"
                + "</DeviceInfo>";

                xmlDocumentDeviceInfo.LoadXml(sDeviceInfo);

                sResult = xmlDocumentDeviceInfo.OuterXml;
            }
            catch (Exception er)
            {
                Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".GetConnInfo(): " + ConnIDInfo.ConnectionName, er.Message, OutputKey.Debug);

                // On failure the raw built string is returned, not an empty one, unlike
                // GetConnInfo.
                return sDeviceInfo;
            }

            return sResult;
        }

        public override void SetDeviceInfo(string argXml)
        {
            try
            {
                XmlDocument xmlDocumentDeviceInfo = new XmlDocument();
                xmlDocumentDeviceInfo.LoadXml(argXml);

                // Stored only after LoadXml succeeds, so malformed XML leaves both XDeviceInfo and
                // ConnIDInfo unchanged.
                XDeviceInfo = argXml;

                if (xmlDocumentDeviceInfo.HasChildNodes)
                {
                    XmlNode nodeConnectionInfo = xmlDocumentDeviceInfo.ChildNodes[0];

                    XmlNode nodeDeviceParam = null;
                    XmlNode node = null;

                    // Only the ConnectionProperties and Ethernet sections are read and all other
                    // children are ignored; fields are applied in document order, so a parse
                    // failure partway through leaves the earlier fields already updated.
                    for (int i = 0; i < nodeConnectionInfo.ChildNodes.Count; i++)
                    {
                        nodeDeviceParam = nodeConnectionInfo.ChildNodes[i];

                        if (nodeDeviceParam.Name == "ConnectionProperties")
                        {
                            for (int j = 0; j < nodeDeviceParam.ChildNodes.Count; j++)
                            {
                                node = nodeDeviceParam.ChildNodes[j];

                                if (node.Name == "DetectOptions")
                                {
                                    // Exactly 1 marks the connection unavailable and any other
                                    // integer marks it available; text that is not an integer
                                    // throws.
                                    if (int.Parse(node.InnerText) == 1)
                                        ConnIDInfo.IsAvailable = false;
                                    else
                                        ConnIDInfo.IsAvailable = true;
                                }
                            }
                        }
                        else if (nodeDeviceParam.Name == "Ethernet")
                        {
                            for (int k = 0; k < nodeDeviceParam.ChildNodes.Count; k++)
                            {
                                node = nodeDeviceParam.ChildNodes[k];

                                if (node.Name == "IPDomain")
                                    ConnIDInfo.IP = node.InnerText;
                                else if (node.Name == "TCPPort")
                                    ConnIDInfo.Port = int.Parse(node.InnerText);
                                else if (node.Name == "ConnectingTimeout")
                                    ConnIDInfo.TimeOut = int.Parse(node.InnerText);
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".SetDeviceInfo(): " +
                                        ConnIDInfo.ConnectionName, er.Message, OutputKey.Debug);
            }
        }

        public override int GetIconIndex(BaseConnectionIconIndexKey argIconIndexKey)
        {
            try
            {
                // Row 0 is the default device; a missing row throws NullReferenceException, which
                // triggers a one-time build and retry, and an out-of-range key falls to the
                // general catch and returns 0.
                return IconIndices[(int)argIconIndexKey][0];
            }
            catch (NullReferenceException)
            {
                SetIconIndices();

                // The retry runs outside the try, so if the build fails and the row is still null,
                // this exception reaches the caller.
                return IconIndices[(int)argIconIndexKey][0];
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.Debug, true);
                return 0;
            }
        }

        public override int GetIconIndex(BaseConnectionIconIndexKey argIconIndexKey, int argDeviceIndex)
        {
            try
            {
                // Rows built by SetIconIndices have two slots, so device indices 0 and 1 are
                // valid; any other index returns 0 through the general catch.
                return IconIndices[(int)argIconIndexKey][argDeviceIndex];
            }
            catch (NullReferenceException)
            {
                SetIconIndices();

                return IconIndices[(int)argIconIndexKey][argDeviceIndex];
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.Debug, true);
                return 0;
            }
        }

        public override void SetIcon(BaseConnectionIconIndexKey argIconIndexKey, int argDeviceIndex, ref bool argIsLarge)
        {
            string sEx = "";

            try
            {
                sEx = " : " + ConnIDInfo.ConnectionName;
                string sPlugin;

                // Both branches pick the same prefix, so the device index does not change which
                // icon is loaded.
                if (argDeviceIndex == 1)
                    sPlugin = "iconethernet";
                else
                    sPlugin = "iconethernet";

                // The resource key is the prefix, plus an optional busy or setting suffix, plus
                // the size; small icons go to ImageListIcons, and large ones go to
                // ImageListIconsLarge with argIsLarge set so the caller reads the right list's
                // count; any other key adds nothing.
                switch (argIconIndexKey)
                {
                    case BaseConnectionIconIndexKey.Small:
                        Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)RM.GetObject(sPlugin + "16", CI));
                        break;
                    case BaseConnectionIconIndexKey.Small_Busy:
                        Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)RM.GetObject(sPlugin + "busy16", CI));
                        break;
                    case BaseConnectionIconIndexKey.Small_Adjust:
                        Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)RM.GetObject(sPlugin + "setting16", CI));
                        break;
                    case BaseConnectionIconIndexKey.Large:
                        Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)RM.GetObject(sPlugin + "32", CI));
                        argIsLarge = true;
                        break;

                    case BaseConnectionIconIndexKey.Large_Busy:
                        Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)RM.GetObject(sPlugin + "busy32", CI));
                        argIsLarge = true;
                        break;
                    case BaseConnectionIconIndexKey.Large_Adjust:
                        Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)RM.GetObject(sPlugin + "setting32", CI));
                        argIsLarge = true;
                        break;
                }
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name + sEx, MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.Debug, true);
            }
        }

        public override void SetIconIndices()
        {
            string sEx = "";
            try
            {
                sEx = " : " + ConnIDInfo.ConnectionName;
                bool bIsLarge = false;
                int iDeviceLength = 2;
                // Every key gets a two-slot row, and each slot records the index of the image just
                // appended; for example, if the small list holds 10 images, Small device 0 gets 10
                // and device 1 gets 11 after a second append.
                for (int i = 0; i < IconIndices.Length; i++)
                {
                    IconIndices[i] = new int[iDeviceLength];

                    for (int j = 0; j < IconIndices[i].Length; j++)
                    {
                        bIsLarge = false;
                        SetIcon((BaseConnectionIconIndexKey)i, j, ref bIsLarge);
                        // Reading Count minus 1 right after the append assumes nothing else adds
                        // to the shared list in between.
                        if (bIsLarge)
                            IconIndices[i][j] = Preferences.PrefsSingleton.ImageListIconsLarge.Images.Count - 1;
                        else
                            IconIndices[i][j] = Preferences.PrefsSingleton.ImageListIcons.Images.Count - 1;
                    }
                }
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name + sEx, MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.Debug, true);;
            }
        }

        public override int GetImageIndex(BaseConnectionImageIndexKey argImageIndicesKey)
        {
            // Unlike GetIconIndex there is no lazy build here: SetImageIndices must have run
            // first, or the null row throws to the caller.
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
                bool bIsLarge;
                int iDeviceLength = 2;

                // Same pattern as SetIconIndices, with SetImage adding to the driver logo list
                // when large and to the driver list otherwise, then recording the last index of
                // that list.
                for (int i = 0; i < ImageIndices.Length; i++)
                {
                    ImageIndices[i] = new int[iDeviceLength];

                    for (int j = 0; j < ImageIndices[i].Length; j++)
                    {
                        bIsLarge = false;
                        SetImage((BaseConnectionImageIndexKey)i, j, ref bIsLarge);
                        if (bIsLarge)
                            ImageIndices[i][j] = Preferences.PrefsSingleton.ImageListDriverLogos.Images.Count - 1;
                        else
                            ImageIndices[i][j] = Preferences.PrefsSingleton.ImageListDrivers.Images.Count - 1;
                    }
                }
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.Debug, true);;
            }
        }

        public override string GetWorkingDescription()
        {
            try
            {
                // Joins the plug-in's working name and the configured address text with a space.
                return PlugInInfo.WorkingNames + " " + ConnIDInfo.IP;
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name + ExcptInfo,
                                                MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.Debug, true);
                return "";
            }
        }

        public override bool SetSystemConnection(string argConnectionName, bool argIsAdding)
        {
            bool bResult = false;
            try
            {
                // Adding inserts a row flagged as existing, while removing only clears the flag;
                // the row is deleted on the next GetAvailable call, and a duplicate name breaks
                // the primary key and yields false.
                if (argIsAdding)
                    bResult = AddNameToListTable(argConnectionName);
                else
                    bResult = SetToNonExistInListTable(argConnectionName);

                return bResult;
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.Debug, true);
                return bResult;
            }
        }

        //static and none static methods
        //
        private static string Domain2IP(string domain)
        {
            bool isHostName = false;
            // Any character other than a digit or a dot marks the text as a host name; an empty
            // string counts as an address and then fails in IPAddress.Parse.
            for (int i = 0; i < domain.Length; i++)
            {
                if (!Char.IsDigit(domain[i]) && domain[i] != '.')
                {
                    isHostName = true;
                    break;
                }
            }
            if (isHostName)
            {
                IPHostEntry he = Dns.Resolve(domain);
                string[] aliases = he.Aliases;
                IPAddress[] address = he.AddressList;
                // The first resolved address is used; with no addresses the original text comes
                // back, and parsing it throws in OpenConnection, while a lookup failure also
                // throws there.
                return address.Length > 0 ? address[0].ToString() : domain;
            }
            else return domain;
        }
        /// <summary>
        /// OnConnect:: Asynchronouse call back method, if connected it setup receive data callback method
        /// </summary>
        /// <param name="ar"></param>
        private void OnConnect(IAsyncResult ar)
        {
            // The socket arrives as the async state, so whoever begins the connect must pass the
            // socket as its state object.
            Socket sock = (Socket)ar.AsyncState;

            try
            {
                if (sock.Connected)
                    SetupRecieveCallback(sock);
            }
            catch (Exception er)
            {
                Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".OnConnect(): " + ConnIDInfo.ConnectionName, er.Message, OutputKey.Debug);
            }
        }

        private void OnRecievedData(IAsyncResult ar)
        {
            Socket sock = (Socket)ar.AsyncState;
            try
            {
                // A positive count means data, which is appended at m_nCurReceiveIndex like the
                // polling loop in Contact does, and another receive is armed; a count of zero
                // means the peer closed, so the socket is shut down and closed.
                int nBytesRec = sock.EndReceive(ar);
                if (nBytesRec > 0)
                {
                    m_bReceiving = true;
                    //
                    //Copy the data from temp buffer to receive buffer
                    Array.Copy(m_tempBuff, 0, m_retBuff, m_nCurReceiveIndex, nBytesRec);
                    //
                    //Add the receiving index
                    m_nCurReceiveIndex += nBytesRec;

                    SetupRecieveCallback(sock);
                }
                else
                {
                    sock.Shutdown(SocketShutdown.Both);
                    sock.Close();
                }
            }
            catch (Exception er)
            {
                Preferences.PrefsSingleton.PromptMsg
                    (
                    this.GetType().Name + ".OnReceiveData(): " + ConnIDInfo.ConnectionName, er.Message, OutputKey.Debug
                    );
            }
        }

        private bool SendData(byte[] byteDateLine, int delay)
        {
            int i = 0;
            //Check connection
            if (m_sock == null) return false;
            if (!m_sock.Connected) return false;

            try
            {
                if (delay == 0)
                {
                    // With no delay the whole buffer goes out in one call, and success means Send
                    // reports the full length.
                    i = m_sock.Send(byteDateLine, byteDateLine.Length, SocketFlags.None);
                }
                else
                {
                    // With a delay, each byte is sent alone and followed by a sleep, including
                    // after the last byte; six bytes with a 10 ms delay take six sends and about
                    // 60 ms.
                    for (int j = 0; j < byteDateLine.Length; j++)
                    {
                        i += m_sock.Send(byteDateLine, j, 1, SocketFlags.None);
                        Thread.Sleep(delay);
                    }
                }

                // The total of the byte counts reported by Send must equal the buffer length; a
                // null or disconnected socket returns false earlier, without any prompt.
                if (i == byteDateLine.Length)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception er)
            {
                Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".SendData(): " + ConnIDInfo.ConnectionName, er.Message, OutputKey.Debug);
            }

            return false;
        }

        private void SetupRecieveCallback(Socket sock)
        {
            try
            {
                AsyncCallback ac = new AsyncCallback(OnRecievedData);
                // Arms one receive into the whole of m_tempBuff; OnRecievedData arms the next one
                // each time data arrives.
                sock.BeginReceive(m_tempBuff, 0, m_tempBuff.Length, SocketFlags.None, ac, sock);
            }
            catch (Exception er)
            {
                Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".SetupReceiveCallback(): " + ConnIDInfo.ConnectionName, er.Message, OutputKey.Debug);
            }
        }

        private bool GetIsListTable()
        {
            bool result = false;
            OleDbConnection conn = new OleDbConnection();

            try
            {
                if (Preferences.PrefsSingleton.OpenDbConnection(ref conn))
                {
                    // Lists only user tables and compares names exactly; a failed database open
                    // leaves the result false, which GetAvailable treats as the table being
                    // absent.
                    DataTable usersTable = conn.GetOleDbSchemaTable(
                        OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

                    foreach (DataRow row in usersTable.Rows)
                    {
                        if (row["TABLE_NAME"].ToString() == "tbl_ethernet_list")
                        {
                            result = true;
                            break;
                        }
                    }
                }
                return result;
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.Debug, true);
                return result;
            }
            finally
            {
                // The connection is closed in every path, including when opening it failed.
                conn.Close();
            }
        }

        private bool CreateListTable()
        {
            bool result = false;
            OleDbConnection conn = new OleDbConnection();

            try
            {
                if (Preferences.PrefsSingleton.OpenDbConnection(ref conn))
                {
                    OleDbCommand com = new OleDbCommand();
                    com.Connection = conn;
                    com.CommandType = CommandType.Text;

                    // LIST_NAME is a primary key of at most 30 characters, so names are unique and
                    // longer names fail on insert; LIST_EXIST is the flag that
                    // SetToNonExistInListTable clears and DeleteNonExistsFromListTable acts on.
                    com.CommandText = "CREATE TABLE tbl_ethernet_list " +
                        "(LIST_NAME Text(30) NOT NULL, LIST_EXIST Bit, "
                        + "PRIMARY KEY(LIST_NAME));";
                    com.ExecuteNonQuery();

                    // Reached only when the statement succeeded; if the table already exists or
                    // creation fails, the exception is caught and false is returned.
                    result = true;
                }
                return result;
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.Debug, true);
                return result;
            }
            finally
            {
                conn.Close();
            }
        }

        private ArrayList GetNamesFromListTable()
        {
            ArrayList nameList = new ArrayList();
            OleDbConnection conn = new OleDbConnection();

            try
            {
                if (Preferences.PrefsSingleton.OpenDbConnection(ref conn))
                {
                    OleDbCommand com = new OleDbCommand();
                    com.Connection = conn;
                    com.CommandType = CommandType.Text;

                    // Every row is read, including those whose LIST_EXIST flag is false;
                    // GetAvailable deletes such rows before calling this.
                    com.CommandText = "SELECT * FROM tbl_ethernet_list;";

                    OleDbDataReader reader = com.ExecuteReader();
                    string sFieldText = "";

                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            sFieldText = reader.GetString(reader.GetOrdinal("LIST_NAME"));

                            // Empty names are skipped; on an error the names read so far are still
                            // returned.
                            if (sFieldText != null && sFieldText.Length > 0)
                                nameList.Add(sFieldText);
                        }
                    }
                    reader.Close();
                }
                return nameList;
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.Debug, true);
                return nameList;
            }
            finally
            {
                conn.Close();
            }
        }

        private bool AddNameToListTable(string argName)
        {
            bool result = false;
            OleDbConnection conn = new OleDbConnection();

            try
            {
                if (Preferences.PrefsSingleton.OpenDbConnection(ref conn))
                {
                    OleDbCommand com = new OleDbCommand();
                    com.Connection = conn;
                    com.CommandType = CommandType.Text;

                    // The boolean is concatenated into the SQL text as the literal True, while the
                    // name is bound to the positional placeholder, since OLE DB matches parameters
                    // by position and the parameter name is only a label.
                    com.CommandText = "INSERT INTO tbl_ethernet_list (LIST_NAME, LIST_EXIST) " +
                        "VALUES (?, " +
                        (true) +
                        ");";
                    com.Parameters.AddWithValue("@LIST_NAME", argName);

                    // Succeeds when at least one row was inserted.
                    if (com.ExecuteNonQuery() != 0)
                        result = true;
                }
                return result;
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.Debug, true);
                return result;
            }
            finally
            {
                conn.Close();
            }
        }

        private bool SetToNonExistInListTable(string argName)
        {
            bool result = false;

            OleDbConnection conn = new OleDbConnection();

            try
            {
                if (Preferences.PrefsSingleton.OpenDbConnection(ref conn))
                {
                    OleDbCommand com = new OleDbCommand();
                    com.Connection = conn;
                    com.CommandType = CommandType.Text;

                    // Concatenating false writes the literal False into the SQL text; every row
                    // with that name is flagged, and false is returned when no row matched.
                    com.CommandText = "UPDATE tbl_ethernet_list SET LIST_EXIST=" +
                        (false) +
                        " WHERE LIST_NAME=?";
                    com.Parameters.AddWithValue("@LIST_NAME", argName);

                    if (com.ExecuteNonQuery() != 0)
                        result = true;
                }
                return result;
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.Debug, true);
                return result;
            }
            finally
            {
                conn.Close();
            }
        }

        private bool DeleteNonExistsFromListTable()
        {
            bool result = false;
            OleDbConnection conn = new OleDbConnection();

            try
            {
                if (Preferences.PrefsSingleton.OpenDbConnection(ref conn))
                {
                    OleDbCommand com = new OleDbCommand();

                    com.Connection = conn;
                    com.CommandType = CommandType.Text;

                    // Removes every row whose flag is false; the result is true only when at least
                    // one row was deleted, and GetAvailable ignores it.
                    com.CommandText = "DELETE * FROM tbl_ethernet_list WHERE LIST_EXIST="
                         + (false);

                    if (com.ExecuteNonQuery() != 0)
                        result = true;
                }
                return result;
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                OutputKey.Debug, true);
                return result;
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
