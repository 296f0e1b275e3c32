using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRFileFrames;

namespace ACR.PRIVONO.TRDrivers
{
    public partial class BaseConnection
    {
        //Connection Information ------------------------------------------------

        #region Connection Interface Information

        //xml global preferences
        #region XML global preferences

        public string XDeviceInfo;
        /// <summary>
        /// Both tags wrap the joined per-device fragments rebuilt by ConfirmInfoAppAndDevice, so
        /// several device pieces become one XML document with a single root element; changing them
        /// changes the format of the stored device XML.
        /// </summary>
        public string XmlDevicesStartTag = "<DeviceInfo>";
        public string XmlDevicesEndTag = "</DeviceInfo>";

        /// <summary>
        /// Filled by SetInfoApp from the application XML; the readonly tag next to it is the
        /// element name looked up, compared case-insensitively, so renaming the tag changes which
        /// saved entry is read.
        /// </summary>
        public AutoscanKey XAutoscanSetting;
        public readonly string AutoscanSettingTag = "AutoscanSetting";

        /// <summary>
        /// Set by SetInfoApp: true only when the ExclusiveList entry converts to the integer 1; a
        /// missing or empty entry yields false.
        /// </summary>
        public bool XIsExclusiveList;
        public readonly string ExclusiveListTag = "ExclusiveList";

        /// <summary>
        /// Set by SetInfoApp from the ScanOptionsSetting entry: 0 gives AllConnDevices, 2 gives
        /// NoConnDevices, and anything else, including a missing entry, gives OwnDevicesOnly.
        /// </summary>
        public SiteScanOptionsKey XScanOptionsSetting;
        public readonly string ScanOptionsSettingTag = "ScanOptionsSetting";

        /// <summary>
        /// XAppInfo keeps the merged application XML as last applied by SetInfoApp; XNetworkedList
        /// holds SLogger objects built from NetworkList entries, and XPreferredList holds driver
        /// name strings that passed the defaults-list check.
        /// </summary>
        public string XAppInfo;
        public ArrayList XNetworkedList;
        public ArrayList XPreferredList;

        #endregion

        #region Semi-private Variables

        /// <summary>
        /// Backing fields for the timed-lock properties below; writing through the property rather
        /// than the field keeps the assignment under TimedLockItem.
        /// </summary>
        protected CommsProcessKey m_XCommsProcessStatus = 0;
        protected bool m_XIsCancelledRetries = false;
        protected bool m_XIsClosingConnection = false;
        protected bool m_XIsRealtiming = false;
        protected bool m_XIsStatusUpdating = false;
        protected BaseLoggerRealtimeKey m_XRealtimeStatus = BaseLoggerRealtimeKey.Incapable;

        #endregion

        #region Semi-private Properties

        /// <summary>
        /// The setter waits at most ten seconds for TimedLockItem. If the lock is not obtained, the
        /// new value is dropped without any error, and any exception inside the setter is
        /// swallowed, so a caller cannot tell whether the assignment took effect.
        /// </summary>
        public virtual CommsProcessKey XCommsProcessStatus
        {
            get { return this.m_XCommsProcessStatus; }
            set
            {
                bool isLocked = false;
                try
                {
                    // TryEnter with a timeout, rather than lock, lets a setter called while
                    // another thread holds TimedLockItem give up instead of waiting indefinitely;
                    // isLocked records whether this call owns the lock.
                    isLocked = Monitor.TryEnter(this.TimedLockItem, TimeSpan.FromSeconds(10));
                    if (isLocked)
                    {
                        this.m_XCommsProcessStatus = value;
                    }
                }
                catch (Exception exc)
                {
                    // ignore any errors
                }
                finally
                {
                    // Exit is called only when TryEnter succeeded, because Monitor.Exit on a lock
                    // this thread does not hold throws SynchronizationLockException.
                    if (isLocked)
                    {
                        Monitor.Exit(this.TimedLockItem);
                    }
                }
            }
        }
        /// <summary>
        /// Same timed-lock setter as XCommsProcessStatus: the value changes only if TimedLockItem
        /// is acquired within ten seconds.
        /// </summary>
        public virtual bool XIsCancelledRetries
        {
            get { return this.m_XIsCancelledRetries; }
            set
            {
                bool isLocked = false;
                try
                {
                    isLocked = Monitor.TryEnter(this.TimedLockItem, TimeSpan.FromSeconds(10));
                    if (isLocked)
                    {
                        this.m_XIsCancelledRetries = value;
                    }
                }
                catch (Exception exc)
                {
                    // ignore any errors
                }
                finally
                {
                    if (isLocked)
                    {
                        Monitor.Exit(this.TimedLockItem);
                    }
                }
            }
        }
        /// <summary>
        /// Uses the shared TimedLockItem as well, so setting this flag can wait behind any of the
        /// other five timed-lock setters.
        /// </summary>
        public virtual bool XIsClosingConnection
        {
            get { return this.m_XIsClosingConnection; }
            set
            {
                bool isLocked = false;
                try
                {
                    isLocked = Monitor.TryEnter(this.TimedLockItem, TimeSpan.FromSeconds(10));
                    if (isLocked)
                    {
                        this.m_XIsClosingConnection = value;
                    }
                }
                catch (Exception exc)
                {
                    // ignore any errors
                }
                finally
                {
                    if (isLocked)
                    {
                        Monitor.Exit(this.TimedLockItem);
                    }
                }
            }
        }
        /// <summary>
        /// Timed-lock setter on TimedLockItem; a timeout leaves the previous flag value in place.
        /// </summary>
        public virtual bool XIsRealtiming
        {
            get { return this.m_XIsRealtiming; }
            set
            {
                bool isLocked = false;
                try
                {
                    isLocked = Monitor.TryEnter(this.TimedLockItem, TimeSpan.FromSeconds(10));
                    if (isLocked)
                    {
                        this.m_XIsRealtiming = value;
                    }
                }
                catch (Exception exc)
                {
                    // ignore any errors
                }
                finally
                {
                    if (isLocked)
                    {
                        Monitor.Exit(this.TimedLockItem);
                    }
                }
            }
        }
        /// <summary>
        /// Timed-lock setter on TimedLockItem, with the same contract as XCommsProcessStatus.
        /// </summary>
        public virtual bool XIsStatusUpdating
        {
            get { return this.m_XIsStatusUpdating; }
            set
            {
                bool isLocked = false;
                try
                {
                    isLocked = Monitor.TryEnter(this.TimedLockItem, TimeSpan.FromSeconds(10));
                    if (isLocked)
                    {
                        this.m_XIsStatusUpdating = value;
                    }
                }
                catch (Exception exc)
                {
                    // ignore any errors
                }
                finally
                {
                    if (isLocked)
                    {
                        Monitor.Exit(this.TimedLockItem);
                    }
                }
            }
        }
        /// <summary>
        /// Starts as BaseLoggerRealtimeKey.Incapable; assignments go through the same ten-second
        /// TryEnter on TimedLockItem as the other status properties.
        /// </summary>
        public virtual BaseLoggerRealtimeKey XRealtimeStatus
        {
            get { return this.m_XRealtimeStatus; }
            set
            {
                bool isLocked = false;
                try
                {
                    isLocked = Monitor.TryEnter(this.TimedLockItem, TimeSpan.FromSeconds(10));
                    if (isLocked)
                    {
                        this.m_XRealtimeStatus = value;
                    }
                }
                catch (Exception exc)
                {
                    // ignore any errors
                }
                finally
                {
                    if (isLocked)
                    {
                        Monitor.Exit(this.TimedLockItem);
                    }
                }
            }
        }

        #endregion

        #region Semi-private Variables

        /// <summary>
        /// The backup delays start at 0 and 1000, the same starting values as InterCharDelay and
        /// ResponseDelay below.
        /// </summary>
        protected int m_BackupInterCharDelay = 0;
        protected int m_BackupResponseDelay = 1000;
        protected int m_BaudRate = 0;
        protected BaseConnectionDisplay m_ConnectionDisplay = null;
        protected BaseConnectionIDInfo m_ConnectionIDInfo = null;
        /// <summary>
        /// The outer length equals the number of names in BaseConnectionIconIndexKey, one slot per
        /// key. Each inner array stays null until SetIconIndices fills it with one index per device
        /// type, so GetIconIndex called before that throws NullReferenceException.
        /// </summary>
        protected int[][] m_IconIndices = new int[Enum.GetNames(typeof(BaseConnectionIconIndexKey)).Length][];
        /// <summary>
        /// Sized like m_IconIndices but from BaseConnectionImageIndexKey; its inner arrays are
        /// created by SetImageIndices, and GetImageIndex depends on them.
        /// </summary>
        protected int[][] m_ImageIndices = new int[Enum.GetNames(typeof(BaseConnectionImageIndexKey)).Length][];
        protected int m_InterCharDelay = 0;
        protected bool m_IsBackupSession = false;
        protected bool m_IsCancelContact = false;
        protected bool m_IsConnectionOpen = false;
        protected bool m_IsSystemAddableByUser = false;
        protected string m_LocalName = String.Empty;
        protected PlugIn m_PlugInInfo = null;
        protected int m_ResponseDelay = 1000;
        /// <summary>
        /// Monitor target for the six timed-lock setters above; it is exposed through
        /// TimedLockItem, and each of those setters locks whatever object that property returns at
        /// the moment it runs.
        /// </summary>
        protected object m_TimedLockItem = new object();
        /// <summary>
        /// The starting timeout of 12000 and response delay of 1000 are only defaults; the virtual
        /// properties below let derived drivers or callers replace them.
        /// </summary>
        protected int m_TimeOut = 12000;
        protected UsbLimitationKey m_UsbLimitation = UsbLimitationKey.NoLimitation;

        #endregion

        #region Semi-private Properties

        public virtual int BackupInterCharDelay
        {
            get { return this.m_BackupInterCharDelay; }
            set { this.m_BackupInterCharDelay = value; }
        }
        public virtual int BackupResponseDelay
        {
            get { return this.m_BackupResponseDelay; }
            set { this.m_BackupResponseDelay = value; }
        }
        public virtual int BaudRate
        {
            get { return this.m_BaudRate; }
            set { this.m_BaudRate = value; }
        }
        public virtual BaseConnectionDisplay ConnectionDisplay
        {
            get { return this.m_ConnectionDisplay; }
            set { this.m_ConnectionDisplay = value; }
        }
        public virtual BaseConnectionIDInfo ConnectionIDInfo
        {
            get { return this.m_ConnectionIDInfo; }
            set { this.m_ConnectionIDInfo = value; }
        }
        /// <summary>
        /// Forwards to ConnectionIDInfo, so reading or writing it before SetConnection or the
        /// ConnectionIDInfo setter has supplied an object throws NullReferenceException.
        /// </summary>
        public virtual string ConnectionName
        {
            get { return this.ConnectionIDInfo.ConnectionName; }
            set { this.ConnectionIDInfo.ConnectionName = value; }
        }
        /// <summary>
        /// Appended to the method name in every error report of this class. When ConnectionIDInfo
        /// is still null, the name lookup throws and the catch returns " ()", so building the
        /// report text does not fail here.
        /// </summary>
        public virtual string ExcptInfo
        {
            get
            {
                try
                {
                    return " (" + this.ConnectionName + ")";
                }
                catch (Exception exc)
                {
                    return " ()";
                }
            }
        }
        public virtual int[][] IconIndices
        {
            get { return this.m_IconIndices; }
            set { this.m_IconIndices = value; }
        }
        public virtual int[][] ImageIndices
        {
            get { return this.m_ImageIndices; }
            set { this.m_ImageIndices = value; }
        }
        public virtual int InterCharDelay
        {
            get { return this.m_InterCharDelay; }
            set { this.m_InterCharDelay = value; }
        }
        /// <summary>
        /// Like ConnectionName, reads and writes the availability held on ConnectionIDInfo rather
        /// than a field of this class.
        /// </summary>
        public virtual bool IsAvailable
        {
            get { return ConnectionIDInfo.IsAvailable; }
            set { ConnectionIDInfo.IsAvailable = value; }
        }
        public virtual bool IsBackupSession
        {
            get { return this.m_IsBackupSession; }
            set { this.m_IsBackupSession = value; }
        }
        public virtual bool IsCancelContact
        {
            get { return this.m_IsCancelContact; }
            set { this.m_IsCancelContact = value; }
        }
        public virtual bool IsConnectionOpen
        {
            get { return this.m_IsConnectionOpen; }
            set { this.m_IsConnectionOpen = value; }
        }
        public virtual bool IsSystemAddableByUser
        {
            get { return this.m_IsSystemAddableByUser; }
            set { this.m_IsSystemAddableByUser = value; }
        }
        public virtual string LocalName
        {
            get { return this.m_LocalName; }
            set { this.m_LocalName = value; }
        }
        public virtual PlugIn PlugInInfo
        {
            get { return this.m_PlugInInfo; }
            set { this.m_PlugInInfo = value; }
        }
        public virtual int ResponseDelay
        {
            get { return this.m_ResponseDelay; }
            set { this.m_ResponseDelay = value; }
        }
        public virtual object TimedLockItem
        {
            get { return this.m_TimedLockItem; }
            set { this.m_TimedLockItem = value; }
        }
        public virtual int TimeOut
        {
            get { return this.m_TimeOut; }
            set { this.m_TimeOut = value; }
        }
        public virtual UsbLimitationKey UsbLimitation
        {
            get { return this.m_UsbLimitation; }
            set { this.m_UsbLimitation = value; }
        }

        #endregion

        #region Semi-private Methods

        /// <summary>
        /// Only forwards to the display object; when no display has been created (see
        /// SetNewConnectionDisplay), nothing happens.
        /// </summary>
        public virtual void ApplyGlobalPreferences()
        {
            try
            {
                if (this.ConnectionDisplay != null)
                {
                    this.ConnectionDisplay.ApplyGlobalPreferences();
                }
            }

            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
        }
        /// <summary>
        /// Base send/receive hook: it sends nothing, returns false and leaves sendstr, recvstr and
        /// recvlen unchanged; the overloads below route to it or to ContactSuppressFailMsg.
        /// </summary>
        public virtual bool Contact(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen)
        {
            return false;
        }
        /// <summary>
        /// isSuppressFailMsg chooses the path: true calls ContactSuppressFailMsg and false calls
        /// the four-argument Contact, so overriding either of those changes what this overload
        /// returns.
        /// </summary>
        public virtual bool Contact(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen, bool isSuppressFailMsg, string argText)
        {
            if (isSuppressFailMsg)
            {
                return this.ContactSuppressFailMsg(ref sendstr, sendlen, ref recvstr, ref recvlen);
            }
            return this.Contact(ref sendstr, sendlen, ref recvstr, ref recvlen);
        }
        /// <summary>
        /// The overload returning object[] goes to TestLineSpeed, which returns null in this class,
        /// so callers get null unless a derived driver overrides one of the two.
        /// </summary>
        public virtual object[] Contact(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen, string argText)
        {
            return TestLineSpeed(ref sendstr, sendlen, ref recvstr, ref recvlen);
        }
        public virtual bool ContactSuppressFailMsg(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen)
        {
            return false;
        }
        /// <summary>
        /// The base version just returns the current local time.
        /// </summary>
        public virtual DateTime InvokeSpeed()
        {
            return DateTime.Now;
        }
        public virtual object[] TestLineSpeed(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen)
        {
            return null;
        }

        #endregion

        #endregion


        #region Connection Interface Procedures

        public BaseConnection()
        {
        }
        public BaseConnection(BaseConnectionIDInfo argConnectionIDInfo)
        {
        }

        public virtual void CloseConnection()
        {
        }
        public virtual bool OpenConnection()
        {
            return false;
        }
        public virtual BaseConnectionIDInfoList GetAvailable()
        {
            return null;
        }
        public virtual BaseConnectionIDInfo GetConnection(string argTextID)
        {
            return null;
        }
        /// <summary>
        /// Stores the ID info that ConnectionName, IsAvailable and ExcptInfo read through.
        /// </summary>
        public virtual void SetConnection(BaseConnectionIDInfo argIDInfo)
        {
            m_ConnectionIDInfo = argIDInfo;
        }
        public virtual string GetConnInfo()
        {
            return "";
        }
        public virtual void SetConnInfo(string argXmlInfo)
        {
        }
        /// <summary>
        /// Returning an empty string here makes ConfigureAppAndDeviceInfo keep the device XML from
        /// the defaults table; a driver that returns non-empty XML replaces it when isGetDeviceInfo
        /// is set.
        /// </summary>
        public virtual string GetDeviceInfo()
        {
            return "";
        }
        /// <summary>
        /// Stores the device XML as given, without parsing it; ConfigureInfo calls this last, after
        /// the XML has been merged with the defaults.
        /// </summary>
        public virtual void SetDeviceInfo(string argXmlInfo)
        {
            XDeviceInfo = argXmlInfo;
        }

        /// <summary>
        /// Shorthand for device index 0, the connection variant filled by SetIconIndices. The value
        /// is a position in ImageListIcons, or in ImageListIconsLarge for the Large keys.
        /// </summary>
        public virtual int GetIconIndex(BaseConnectionIconIndexKey argIconIndexKey)
        {
            return this.IconIndices[(int)argIconIndexKey][0];
        }
        /// <summary>
        /// argDeviceIndex must be 0 (connection) or 1 (device), the two slots SetIconIndices
        /// creates; any other value throws IndexOutOfRangeException.
        /// </summary>
        public virtual int GetIconIndex(BaseConnectionIconIndexKey argIconIndexKey, int argDeviceIndex)
        {
            return IconIndices[(int)argIconIndexKey][argDeviceIndex];
        }
        /// <summary>
        /// Adds one icon from the driver resources to a shared image list and reports through
        /// argIsLarge which list received it. Example: key BusyLarge with device index 1 loads
        /// "iconDeviceBusy32" into ImageListIconsLarge and sets argIsLarge; key Default with index
        /// 0 loads "iconConnection16" into ImageListIcons.
        /// </summary>
        public virtual void SetIcon(BaseConnectionIconIndexKey argIconIndexKey, int argDeviceIndex, ref bool argIsLarge)
        {
            try
            {
                string zIconText = "";
                // Only index 1 selects the device icons; 0 and any other index use the connection
                // icons.
                if (argDeviceIndex == 1)
                {
                    zIconText = "iconDevice";
                }
                else
                {
                    zIconText = "iconConnection";
                }
                // The three small keys leave argIsLarge false, and each Large key sets it so that
                // SetIconIndices reads the count of the large list; a key not listed adds nothing.
                switch (argIconIndexKey)
                {
                    case BaseConnectionIconIndexKey.Default:
                        Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)TRDriver.RM.GetObject(zIconText + "16", TRDriver.CI));
                        break;
                    case BaseConnectionIconIndexKey.Busy:
                        Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)TRDriver.RM.GetObject(zIconText + "Busy16", TRDriver.CI));
                        break;
                    case BaseConnectionIconIndexKey.Setting:
                        Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)TRDriver.RM.GetObject(zIconText + "Settings16", TRDriver.CI));
                        break;
                    case BaseConnectionIconIndexKey.DefaultLarge:
                        Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)TRDriver.RM.GetObject(zIconText + "32", TRDriver.CI));
                        argIsLarge = true;
                        break;
                    case BaseConnectionIconIndexKey.BusyLarge:
                        Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)TRDriver.RM.GetObject(zIconText + "Busy32", TRDriver.CI));
                        argIsLarge = true;
                        break;
                    case BaseConnectionIconIndexKey.SettingLarge:
                        Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)TRDriver.RM.GetObject(zIconText + "Settings32", TRDriver.CI));
                        argIsLarge = true;
                        break;
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
        }
        /// <summary>
        /// For each icon key and for device indices 0 and 1, records the position in the shared
        /// image list where SetIcon placed its icon. That position is read as Count minus one right
        /// after the add, so no other code may add to those lists between SetIcon and this read.
        /// Running the method again appends a second copy of each icon and moves the indices.
        /// </summary>
        public virtual void SetIconIndices()
        {
            try
            {
                bool isLarge;
                // Two slots per key: index 0 is the connection icon and index 1 the device icon,
                // matching the test in SetIcon.
                int numDeviceTypes = 2;
                for (int i = 0; i < this.IconIndices.Length; i++)
                {
                    IconIndices[i] = new int[numDeviceTypes];
                    for (int j = 0; j < IconIndices[i].Length; j++)
                    {
                        isLarge = false;
                        // Casting the loop counter to the key requires BaseConnectionIconIndexKey
                        // members to be numbered 0, 1, 2 and so on without gaps, because the outer
                        // array was sized from the count of its names.
                        SetIcon((BaseConnectionIconIndexKey)i, j, ref isLarge);
                        if (isLarge)
                        {
                            this.IconIndices[i][j] = Preferences.PrefsSingleton.ImageListIconsLarge.Images.Count - 1; //- 1 since 0-based, must escape first image
                        }
                        else
                        {
                            this.IconIndices[i][j] = Preferences.PrefsSingleton.ImageListIcons.Images.Count - 1; //- 1 since 0-based, must escape first image
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
        }
        /// <summary>
        /// Position in ImageListDrivers for Default, or in ImageListDriverLogos for Logo, for the
        /// connection variant (device index 0); valid only after SetImageIndices has run.
        /// </summary>
        public virtual int GetImageIndex(BaseConnectionImageIndexKey argImageIndicesKey)
        {
            return this.ImageIndices[(int)argImageIndicesKey][0];
        }
        /// <summary>
        /// As with GetIconIndex, argDeviceIndex must be 0 or 1.
        /// </summary>
        public virtual int GetImageIndex(BaseConnectionImageIndexKey argImageIndicesKey, int argDeviceIndex)
        {
            return this.ImageIndices[(int)argImageIndicesKey][argDeviceIndex];
        }
        /// <summary>
        /// Default images go to ImageListDrivers and logos to ImageListDriverLogos, named like the
        /// icons in SetIcon, for example "imageDevice" + "Logo".
        /// </summary>
        public virtual void SetImage(BaseConnectionImageIndexKey argImageIndexKey, int argDeviceIndex, ref bool argIsLarge)
        {
            try
            {
                // As in SetIcon, only device index 1 selects the device image names.
                string zImageText = "";
                if (argDeviceIndex == 1)
                {
                    zImageText = "imageDevice";
                }
                else
                {
                    zImageText = "imageConnection";
                }
                // Keys other than Default and Logo add nothing and leave argIsLarge false.
                switch (argImageIndexKey)
                {
                    case BaseConnectionImageIndexKey.Default:
                        Preferences.PrefsSingleton.ImageListDrivers.Images.Add((Image)TRDriver.RM.GetObject(zImageText, TRDriver.CI));
                        break;
                    case BaseConnectionImageIndexKey.Logo:
                        Preferences.PrefsSingleton.ImageListDriverLogos.Images.Add((Image)TRDriver.RM.GetObject(zImageText + "Logo", TRDriver.CI));
                        argIsLarge = true;
                        break;
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
        }
        /// <summary>
        /// Mirrors SetIconIndices for driver images. For each image key and device index 0 and 1,
        /// it calls SetImage and records Count minus one of ImageListDriverLogos when the image was
        /// a logo, or of ImageListDrivers otherwise. The same ordering rule holds: nothing else may
        /// add images between the add and the count.
        /// </summary>
        public virtual void SetImageIndices()
        {
            try
            {
                bool isLarge;
                int numDeviceTypes = 2;
                for (int i = 0; i < this.ImageIndices.Length; i++)
                {
                    ImageIndices[i] = new int[numDeviceTypes];
                    for (int j = 0; j < ImageIndices[i].Length; j++)
                    {
                        isLarge = false;
                        SetImage((BaseConnectionImageIndexKey)i, j, ref isLarge);
                        if (isLarge)
                        {
                            this.ImageIndices[i][j] = Preferences.PrefsSingleton.ImageListDriverLogos.Images.Count - 1; //- 1 since 0-based, must escape first image
                        }
                        else
                        {
                            this.ImageIndices[i][j] = Preferences.PrefsSingleton.ImageListDrivers.Images.Count - 1; //- 1 since 0-based, must escape first image
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
        }
        // ============================================================

        //Common node populating/retrieving routines
        public virtual string GetWorkingDescription()
        {
            try
            {
                // Returns the plug-in's WorkingNames text; if PlugInInfo is null, the error is
                // logged and an empty string comes back.
                return this.PlugInInfo.WorkingNames;
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
                return "";
            }
        }
        // ============================================================
        public virtual bool SetSystemConnection(string argConnectionName, bool argIsAdding)
        {
            // The base version changes nothing and reports false, and RunPrecode below does the
            // same.
            return false;
        }
        public virtual bool RunPrecode(string argPrecodeText)
        {
            return false;
        }
        /// <summary>
        /// Entry point for loading this connection's saved settings. Order matters: the site name
        /// must be known before the settings row is looked up by SITE_NAME, and the raw XML must be
        /// merged with the defaults before it is applied. Only non-empty results replace XAppInfo
        /// and XDeviceInfo. isGetDeviceInfo lets the driver's own GetDeviceInfo replace the default
        /// device XML when a new row is created.
        /// </summary>
        public virtual void ConfigureInfo(bool isAdditionalConnection, bool isGetDeviceInfo)
        {
            try
            {
                string zAppInfoText = "";
                string zDeviceInfoText = "";
                // Only an additional connection looks up its site name by connection name;
                // otherwise LocalName keeps whatever value it already has.
                if (isAdditionalConnection)
                {
                    ConfigureLocalName();
                }

                // Fills both texts from the saved row for LocalName, or from the default row for
                // the plug-in type, which is then saved for this site; both stay empty if neither
                // table has a row with both columns filled.
                ConfigureAppAndDeviceInfo(ref zAppInfoText, ref zDeviceInfoText, isGetDeviceInfo);
                
                // Rewrites both texts into the structure of the current defaults, keeping saved
                // values where tags match.
                ConfirmInfoAppAndDevice(ref zAppInfoText, ref zDeviceInfoText);
                // Makes sure tbl_connlogger_settings has rows for this site, copying them from
                // tbl_connlogger_defaults when they are missing.
                InfoConnAndLogger(this.LocalName, this.PlugInInfo.TypeString);
                // An empty app text leaves XAppInfo, and the settings derived from it in any
                // earlier call, untouched.
                if (zAppInfoText != null && zAppInfoText.Length > 0)
                {
                    SetInfoApp(zAppInfoText);
                }
                if (zDeviceInfoText != null && zDeviceInfoText.Length > 0)
                {
                    SetDeviceInfo(zDeviceInfoText);
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
        }
        /// <summary>
        /// Finds the site name for this connection. It looks for a tbl_conn_settings row whose
        /// CONN_NAME equals ConnectionName, first among rows with SITE_FLAG true and then among
        /// rows with CONN_FLAG true, and takes the first non-empty SITE_NAME. When nothing matches
        /// or the database cannot be opened, LocalName is left unchanged.
        /// </summary>
        public virtual void ConfigureLocalName()
        {
            OleDbConnection zOleDbConn = new OleDbConnection();
            try
            {
                string zQueryCommand = "SELECT * FROM tbl_conn_settings WHERE tbl_conn_settings.CONN_NAME = ?";
                string zConnName = this.ConnectionName;
                // Concatenating the bool true renders it as "True", so the suffixes read " AND
                // tbl_conn_settings.SITE_FLAG = True" and the same with CONN_FLAG; index 0 is
                // tried first.
                string[] zSiteFlagTagSets = new string[] { (" AND  tbl_conn_settings.SITE_FLAG = " + (bool)true),
                    (" AND  tbl_conn_settings.CONN_FLAG = " + (bool)true) };
                string zSiteNameTag = "SITE_NAME";
                string zTempText = null;
                bool zIsFound = false;
                if (Preferences.PrefsSingleton.OpenDbConnection(ref zOleDbConn))
                {
                    OleDbCommand zOleDbCmd = new OleDbCommand();
                    zOleDbCmd.Connection = zOleDbConn;
                    zOleDbCmd.CommandType = CommandType.Text;
                    // The parameter is added once and reused by both command texts, since only the
                    // flag suffix changes between the two queries; OleDb binds '?' markers by
                    // position, so the name is only a label.
                    zOleDbCmd.Parameters.AddWithValue("@ConnName", zConnName ?? String.Empty);
                    for (int zFlagSetIndex = 0; zFlagSetIndex < 2; zFlagSetIndex++)
                    {
                        zOleDbCmd.CommandText = zQueryCommand + zSiteFlagTagSets[zFlagSetIndex];

                        OleDbDataReader zOleDbReader = zOleDbCmd.ExecuteReader();
                        if (zOleDbReader.HasRows)
                        {
                            while (zOleDbReader.Read())
                            {
                                zTempText = zOleDbReader.GetString(zOleDbReader.GetOrdinal(zSiteNameTag));
                                // Rows with an empty SITE_NAME are skipped and reading continues
                                // with the next row; the first non-empty one wins.
                                if (zTempText != null && zTempText.Length > 0)
                                {
                                    LocalName = zTempText;
                                    zIsFound = true;
                                    break;
                                }
                            }
                        }
                        // The reader is closed before the next ExecuteReader on the same
                        // connection, and before the break, so the second query can run and the
                        // finally can close the connection.
                        zOleDbReader.Close();
                        if (zIsFound)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            finally
            {
                // Runs whether OpenDbConnection succeeded or not and whether a query threw.
                zOleDbConn.Close();
            }
        }
        /// <summary>
        /// Looks up the app and device XML for this connection in two steps: first the saved
        /// tbl_conn_settings row whose SITE_NAME equals LocalName, then the tbl_conn_defaults row
        /// whose CONN_TYPE equals the plug-in type. A row counts only when both INFO_APP and
        /// INFO_DEVICE are non-empty, and a default row is also saved as the site's row before it
        /// is returned. If no row qualifies, both ref strings keep their incoming values.
        /// </summary>
        public virtual void ConfigureAppAndDeviceInfo(ref string refAppInfoText, ref string refDeviceInfoText, bool isGetDeviceInfo)
        {
            OleDbConnection zOleDbConn = new OleDbConnection();
            string tempText;
            try
            {
                string zQueryCommand = "SELECT *";
                string[] zSearchCommandParts = new string[]
			    {
			        (" FROM " + "tbl_conn_settings" + " WHERE " + "tbl_conn_settings" + "." + "SITE_NAME" + " = ?")
			        ,(" FROM " + "tbl_conn_defaults" + " WHERE " + "tbl_conn_defaults" + "." + "CONN_TYPE" + " = ?")
			    };
                // Index 0 pairs with the settings query and index 1 with the defaults query; a
                // null value is sent as an empty string.
                string[] zSearchValues = new string[] { this.LocalName, this.PlugInInfo.TypeString };
                string zAppInfoTag = "INFO_APP";
                string zDeviceInfoTag = "INFO_DEVICE";
                bool zIsFound = false;
                if (Preferences.PrefsSingleton.OpenDbConnection(ref zOleDbConn))
                {
                    OleDbCommand zOleDbCmd = new OleDbCommand();
                    zOleDbCmd.Connection = zOleDbConn;
                    zOleDbCmd.CommandType = CommandType.Text;
                    for (int zFlagSetIndex = 0; zFlagSetIndex < 2; zFlagSetIndex++)
                    {
                        zOleDbCmd.CommandText = zQueryCommand + zSearchCommandParts[zFlagSetIndex];
                        // Parameters are cleared on each pass because the search value differs
                        // between the two queries; without this, the second command would carry
                        // two parameters for one marker.
                        zOleDbCmd.Parameters.Clear();
                        zOleDbCmd.Parameters.AddWithValue("@SearchValue", zSearchValues[zFlagSetIndex] ?? String.Empty);

                        OleDbDataReader dbdr = zOleDbCmd.ExecuteReader();
                        if (dbdr.HasRows)
                        {
                            while (dbdr.Read())
                            {
                                tempText = dbdr.GetString(dbdr.GetOrdinal(zAppInfoTag));

                                string tempDeviceInfo = dbdr.GetString(dbdr.GetOrdinal(zDeviceInfoTag));

                                // Rows missing either column are skipped, and reading continues
                                // with the next row of the same query.
                                if (tempText != null && tempText.Length > 0 && tempDeviceInfo != null && tempDeviceInfo.Length > 0)
                                {
                                    zIsFound = true;
                                    // Only a row from the defaults table reaches this branch; a
                                    // saved row is returned as stored.
                                    if (zFlagSetIndex == 1) // Default retrieval
                                    {
                                        if (isGetDeviceInfo)
                                        {
                                            // The driver's own device description, when non-empty,
                                            // replaces the default INFO_DEVICE text before it is
                                            // saved.
                                            string zConnDeviceInfoText = this.GetDeviceInfo(); // retrieval of generic driver
                                            if (zConnDeviceInfoText != null && zConnDeviceInfoText.Length > 0)
                                            {
                                                tempDeviceInfo = zConnDeviceInfoText;
                                            }
                                        }

                                        // Both texts pass through ReplaceXmlInvalids for
                                        // apostrophes before the insert, and the converted texts
                                        // are also what the caller receives.
                                        tempText = Preferences.ReplaceXmlInvalids(true, tempText, InvalidXmlCharKey.Apostrophe);
                                        tempDeviceInfo = Preferences.ReplaceXmlInvalids(true, tempDeviceInfo, InvalidXmlCharKey.Apostrophe);

                                        // When there is a site name, the default is saved as this
                                        // site's row. The first insert runs with errors hidden; if
                                        // it fails, all rows for the site are deleted from
                                        // tbl_conn_settings and tbl_connlogger_settings and the
                                        // insert is tried again with errors shown. With an empty
                                        // LocalName nothing is written.
                                        if (this.LocalName != null && this.LocalName.Length > 0 && !ConfigureAppAndDeviceInfoDefaults(tempText, tempDeviceInfo, isGetDeviceInfo, false))
                                        {
                                            this.DeleteAppAndDeviceInfo();
                                            ConfigureAppAndDeviceInfoDefaults(tempText, tempDeviceInfo, isGetDeviceInfo, true);
                                        }
                                    }
                                    // zIsFound is always true at this point, so the first
                                    // qualifying row ends the row loop and, below, the table loop.
                                    if (zIsFound)
                                    {
                                        refAppInfoText = tempText;
                                        refDeviceInfoText = tempDeviceInfo;
                                        break;
                                    }
                                }
                            }
                        }
                        dbdr.Close();
                        if (zIsFound)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            finally
            {
                zOleDbConn.Close();
            }
        }
        /// <summary>
        /// Inserts one tbl_conn_settings row for this site, with CONN_FLAG set to True and the
        /// given app and device XML, and returns true when a row was written. isShowError decides
        /// whether a failure is reported; the first attempt from ConfigureAppAndDeviceInfo hides it
        /// because a failed insert there leads to a delete and a retry.
        /// </summary>
        public virtual bool ConfigureAppAndDeviceInfoDefaults(string appInfoText, string deviceInfoText, bool isGetDeviceInfo, bool isShowError)
        {
            bool result = false;
            OleDbConnection zOleDbConn = new OleDbConnection();
            try
            {
                // The literal true renders as "True" inside the SQL text, so CONN_FLAG is not a
                // parameter; the five '?' markers take the values below in column order.
                string zInsertCommandText = "INSERT INTO tbl_conn_settings (SITE_NAME,CONN_NAME,CONN_TYPE,CONN_FLAG,INFO_APP,INFO_DEVICE) VALUES (?,?,?," + true + ",?,?)";
                // The order must match the column list (SITE_NAME, CONN_NAME, CONN_TYPE, INFO_APP,
                // INFO_DEVICE), because OleDb binds '?' parameters by position, not by name.
                string[] zInsertValues = new string[] { LocalName, ConnectionName, PlugInInfo.TypeString, appInfoText, deviceInfoText };

                if (Preferences.PrefsSingleton.OpenDbConnection(ref zOleDbConn))
                {
                    OleDbCommand zOleDbCmd = new OleDbCommand();
                    zOleDbCmd.Connection = zOleDbConn;
                    zOleDbCmd.CommandType = CommandType.Text;
                    zOleDbCmd.CommandText = zInsertCommandText;
                    for (int i = 0; i < zInsertValues.Length; i++)
                    {
                        zOleDbCmd.Parameters.AddWithValue("@Value" + i, zInsertValues[i] ?? String.Empty);
                    }
                    if (zOleDbCmd.ExecuteNonQuery() != 0)
                    {
                        result = true;
                    }
                }
            }
            
            catch (Exception exc)
            {
                if (isShowError)
                {
                    Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
                }
            }
            finally
            {
                zOleDbConn.Close();
            }
            return result;
        }
        /// <summary>
        /// Removes every row for LocalName from tbl_conn_settings and tbl_connlogger_settings, so a
        /// retried insert starts clean in both tables. Returns true if either delete removed at
        /// least one row, and false when nothing matched or the database could not be opened.
        /// </summary>
        public virtual bool DeleteAppAndDeviceInfo()
        {
            bool result = false;
            OleDbConnection zOleDbConn = new OleDbConnection();
            try
            {
                string zDeleteCommandText = "DELETE";
                string[] zDeleteCommandParts = new string[]{
					" FROM tbl_conn_settings WHERE SITE_NAME=?",
					" FROM tbl_connlogger_settings WHERE SITE_NAME=?"
				};
                string zSiteName = this.LocalName;

                if (Preferences.PrefsSingleton.OpenDbConnection(ref zOleDbConn))
                {
                    OleDbCommand zOleDbCmd = new OleDbCommand();
                    zOleDbCmd.Connection = zOleDbConn;
                    zOleDbCmd.CommandType = CommandType.Text;
                    // One parameter serves both DELETE texts, which differ only in the table name.
                    zOleDbCmd.Parameters.AddWithValue("@SiteName", zSiteName ?? String.Empty);

                    for (int i = 0; i < 2; i++) 
					{
						zOleDbCmd.CommandText = zDeleteCommandText + zDeleteCommandParts[i];
						if (zOleDbCmd.ExecuteNonQuery() != 0)
						{
							result = true;
						}
					}
                }
                
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            finally
            {
                zOleDbConn.Close();
            }
            return result;
        }
        //   \ This confirms common retrieved list vs. search list
        private void ConfirmInfoAppAndDevice(ref string refAppInfoText, ref string refDeviceInfoText)
        {
            try
            {
                ArrayList resultAppList = new ArrayList();
                ArrayList resultDeviceList = new ArrayList();
                ArrayList dataList = new ArrayList();
                ArrayList searchList = new ArrayList();
                XmlDocument dataDoc = new XmlDocument();
                XmlDocument searchDoc = new XmlDocument();
                string[] dualDefaultInfo = new string[3] { "", "", "" };

                ArrayList defaultList, tempAppList;
                XmlNode myNode;
                ArrayList deviceInfoList = new ArrayList();

                // The first default row for the plug-in type supplies the layout: element 0 is its
                // INFO_APP and element 1 its INFO_DEVICE. Without a default row, both texts are
                // returned unchanged.
                defaultList = InfoDefaultAppAndDeviceList(this.PlugInInfo.TypeString);
                if (defaultList.Count > 0)
                {
                    //reformat to match database
                    dualDefaultInfo = (string[])defaultList[0];
                    searchDoc.LoadXml(dualDefaultInfo[0]);
                    // The default app XML is flattened into EntryInfo records in document order;
                    // ChildNodes[0] is taken as its root, so the text must start with the root
                    // element.
                    NodeParser(ref searchList, searchDoc.ChildNodes[0], 0);

                    // With saved app text, the default entries take the saved values by matching
                    // tag name; without it, the default entries are used as they are, default
                    // values included.
                    if (refAppInfoText != null && refAppInfoText.Length > 0)
                    {
                        dataDoc.LoadXml(refAppInfoText);
                        NodeParser(ref dataList, dataDoc.ChildNodes[0], 0);

                        tempAppList = MatchEntryInfo(searchList, dataList);
                    }
                    else
                    {
                        tempAppList = searchList;
                    }

                    // Because the text is rebuilt from the default-ordered list, entries present
                    // only in the saved XML are dropped and entries new in the defaults appear
                    // with their default values.
                    refAppInfoText = ReprocessAppOrDeviceXml(tempAppList);

                    //reformat to match database
                    dataDoc.LoadXml(refDeviceInfoText);
                    // dataList is reset so that no app entries remain when the device XML is
                    // parsed. An empty saved device text makes the LoadXml just above throw; the
                    // error is logged, refAppInfoText keeps its rebuilt value and
                    // refDeviceInfoText stays as it was.
                    dataList = new ArrayList();
                    // Every non-text child of the saved device root is flattened into one list, so
                    // the entries of all saved devices are searched together when the default
                    // devices are matched below.
                    if (dataDoc.ChildNodes.Count > 0)
                        if (dataDoc.ChildNodes.Item(0).NodeType == XmlNodeType.Element)
                        {
                            myNode = dataDoc.ChildNodes.Item(0);
                            for (int j = 0; j < myNode.ChildNodes.Count; j++)
                            {
                                if (myNode.ChildNodes[j].NodeType != XmlNodeType.Text)
                                {
                                    XmlNode childNode = myNode.ChildNodes.Item(j);
                                    NodeParser(ref dataList, childNode, 0);
                                }
                            }
                        }

                    // Each non-text child of the default device root is one device template; each
                    // template is matched on its own against the saved entries and rebuilt into a
                    // separate fragment, in default order.
                    searchDoc.LoadXml(dualDefaultInfo[1]);
                    if (searchDoc.ChildNodes.Count > 0)
                        if (searchDoc.ChildNodes.Item(0).NodeType == XmlNodeType.Element)
                        {
                            myNode = searchDoc.ChildNodes.Item(0);
                            for (int i = 0; i < myNode.ChildNodes.Count; i++)
                            {
                                if (myNode.ChildNodes[i].NodeType != XmlNodeType.Text)
                                {
                                    // A fresh searchList for each template keeps one device's
                                    // entries from carrying over into the next.
                                    searchList = new ArrayList();

                                    XmlNode childNode = myNode.ChildNodes[i];
                                    NodeParser(ref searchList, childNode, 0);
                                    tempAppList = MatchEntryInfo(searchList, dataList);
                                    deviceInfoList.Add(ReprocessAppOrDeviceXml(tempAppList));
                                }
                            }
                        }
                }

                // The fragments are joined and wrapped in XmlDevicesStartTag and XmlDevicesEndTag
                // only when at least one device template was found; otherwise refDeviceInfoText
                // keeps its incoming value. Example: two templates rebuilt as "<A ...>...</A>" and
                // "<B ...>...</B>" give "<DeviceInfo><A ...>...</A><B ...>...</B></DeviceInfo>".
                if (deviceInfoList.Count > 0)
                {
                    refDeviceInfoText = "";
                    for (int i = 0; i < deviceInfoList.Count; i++)
                    {
                        refDeviceInfoText = refDeviceInfoText + (string)deviceInfoList[i];
                    }
                    refDeviceInfoText = XmlDevicesStartTag + refDeviceInfoText + XmlDevicesEndTag;
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
        }
        /// <summary>
        /// Stores the application XML and derives the five settings fields from it. Each getter
        /// parses the same text again on its own, so malformed text is reported once per parse and
        /// each field falls back to its default.
        /// </summary>
        private void SetInfoApp(string xmlInfo)
        {
            try
            {
                this.XAppInfo = xmlInfo;
                this.XAutoscanSetting = this.GetAutoscanSetting(xmlInfo);
                this.XIsExclusiveList = this.GetExclusiveListSetting(xmlInfo);
                this.XNetworkedList = this.GetNetworkedLoggers(xmlInfo);
                this.XPreferredList = this.GetPreferredLoggers(xmlInfo);
                this.XScanOptionsSetting = this.GetScanOptionsSetting(xmlInfo);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
        }
        /// <summary>
        /// Reads the AutoscanSetting value as an integer: 0 is Off, 1 Dawn, 2 Dusk and 3 DawnDusk.
        /// Any other number leaves the result at Off, as does a value that fails conversion,
        /// because the catch returns the initial Off.
        /// </summary>
        private AutoscanKey GetAutoscanSetting(string xmlInfo)
        {
            AutoscanKey result = AutoscanKey.Off;
            try
            {
                string testSetting = "Off";
                testSetting = this.GetAutoscanInfo(xmlInfo);
                if (testSetting != null)
                {
                    switch (Convert.ToInt32(testSetting))
                    {
                        case 0:
                            result = AutoscanKey.Off;
                            break;
                        case 1:
                            result = AutoscanKey.Dawn;
                            break;
                        case 2:
                            result = AutoscanKey.Dusk;
                            break;
                        case 3:
                            result = AutoscanKey.DawnDusk;
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return result;
        }
        /// <summary>
        /// Only a value that converts to exactly 1 turns the exclusive list on. "0", other numbers
        /// and absent entries give false, and text that is not a number is logged and also gives
        /// false.
        /// </summary>
        private bool GetExclusiveListSetting(string xmlInfo)
        {
            bool result = false;
            try
            {
                string testSetting = "0";
                testSetting = this.GetExclusiveListInfo(xmlInfo);
                if (testSetting != null)
                {
                    int outInt = Convert.ToInt32(testSetting);
                    if (outInt == 1)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return result;
        }
        /// <summary>
        /// Returns the value of the first entry whose tag equals AutoscanSettingTag, ignoring case.
        /// The search stops at that first match even when its value is empty, in which case the
        /// "Off" default is returned; later entries with the same tag are not read.
        /// </summary>
        public string GetAutoscanInfo(string xmlInfo)
        {
            string xmlResult = "Off";
            try
            {
                ArrayList myList = new ArrayList();
                myList = GetEntryInfoList(xmlInfo);
                if (myList != null)
                {
                    EntryInfo myEntry;
                    for (int index = 0; index < myList.Count; index++)
                    {
                        myEntry = (EntryInfo)myList[index];
                        if (myEntry.TagName.ToUpper() == this.AutoscanSettingTag.ToUpper())
                        {
                            if (myEntry.Value == null || myEntry.Value.Length <= 0)
                            {
                                break;
                            }

                            xmlResult = myEntry.Value;
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return xmlResult;
        }
        /// <summary>
        /// Same first-match lookup as GetAutoscanInfo, for ExclusiveListTag, with "0" returned when
        /// the tag is missing or empty.
        /// </summary>
        public string GetExclusiveListInfo(string xmlInfo)
        {
            string xmlResult = "0";
            try
            {
                ArrayList myList = new ArrayList();
                myList = GetEntryInfoList(xmlInfo);
                if (myList != null)
                {
                    EntryInfo myEntry;
                    for (int index = 0; index < myList.Count; index++)
                    {
                        myEntry = (EntryInfo)myList[index];
                        if (myEntry.TagName.ToUpper() == this.ExclusiveListTag.ToUpper())
                        {
                            if (myEntry.Value == null || myEntry.Value.Length <= 0)
                            {
                                break;
                            }

                            xmlResult = myEntry.Value;
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return xmlResult;
        }
        /// <summary>
        /// Turns every pair from GetNetworkLists into SLogger objects appended to one list, in the
        /// order the entries appear in the XML.
        /// </summary>
        private ArrayList GetNetworkedLoggers(string xmlInfo)
        {
            ArrayList result = new ArrayList();
            try
            {
                ArrayList networkList = new ArrayList();
                networkList = this.GetNetworkLists(xmlInfo);
                if (networkList != null)
                {
                    for (int networkIndex = 0; networkIndex < networkList.Count; networkIndex++)
                    {
                        AddNetworkLoggers(ref result, networkList, networkIndex);
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return result;
        }
        /// <summary>
        /// Collects {driver, names} pairs from entries whose tag starts with "NetworkList" (in any
        /// case) and is longer than that prefix. Example: tag NetworkListAbc with value "L1|L2"
        /// yields {"Abc", "L1|L2"}, and the suffix keeps its original case. Entries with an empty
        /// value are skipped.
        /// </summary>
        public ArrayList GetNetworkLists(string xmlInfo)
        {
            ArrayList result = new ArrayList();
            try
            {
                ArrayList myList = new ArrayList();
                myList = GetEntryInfoList(xmlInfo);
                if (myList != null)
                {
                    string networkDriver = "";
                    string networkNames = "";
                    EntryInfo myEntry;
                    for (int index = 0; index < myList.Count; index++)
                    {
                        myEntry = (EntryInfo)myList[index];
                        // Only entries whose Control equals FixedList are examined, so a
                        // NetworkList tag with another control type is ignored.
                        if (myEntry.Control == (int)ConnectionEditControlKey.FixedList)
                        {
                            if (myEntry.TagName.ToUpper().StartsWith("NetworkList".ToUpper()) && myEntry.TagName.Length > "NetworkList".Length)
                            {
                                networkDriver = myEntry.TagName.Remove(0, "NetworkList".Length);
                                networkNames = myEntry.Value;
                                if (networkDriver.Length > 0 && networkNames.Length > 0)
                                {
                                    string[] newList = new string[] { "", "" };
                                    newList[0] = networkDriver;
                                    newList[1] = networkNames;
                                    result.Add(newList);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return result;
        }
        /// <summary>
        /// Expands one {driver, names} pair into SLogger objects. Example: names "L1|L2, L3" become
        /// "L1, L2, L3" once the bar is replaced, are split on commas into "L1", " L2" and " L3",
        /// and are then trimmed. Each logger gets its DriverType from element 0 and its user name
        /// from the default logger name lookup, or its driver name when that lookup returns
        /// nothing.
        /// </summary>
        private void AddNetworkLoggers(ref ArrayList resultList, ArrayList networkList, int index)
        {
            try
            {
                string[] drivernames = (string[])networkList[index];
                SLogger tempLogger;
                // GetUpperBound(0) > 0 requires at least two elements, so a pair without a names
                // element adds nothing.
                if (drivernames != null && drivernames.GetUpperBound(0) > 0)
                {
                    string zPickList1 = drivernames[1].Replace("|", ", ");
                    string[] zNameList = zPickList1.Split(',');

                    string zDefaultName = "";
                    for (int j = 0; j <= zNameList.GetUpperBound(0); j++)
                    {
                        tempLogger = new SLogger();
                        tempLogger.NameFromDriver = zNameList[j].Trim();
                        zDefaultName = Preferences.PrefsSingleton.GetDefaultLoggerName(tempLogger.NameFromDriver);
                        if (zDefaultName != null && zDefaultName.Length > 0)
                        {
                            tempLogger.NameFromUser = zDefaultName;
                        }
                        else
                        {
                            tempLogger.NameFromUser = tempLogger.NameFromDriver;
                        }

                        tempLogger.DriverType = drivernames[0];
                        resultList.Add(tempLogger);
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
        }
        /// <summary>
        /// Wraps GetPreferredList so that the caller always gets a list, which is empty when
        /// nothing qualifies.
        /// </summary>
        private ArrayList GetPreferredLoggers(string xmlInfo)
        {
            ArrayList result = new ArrayList();
            try
            {
                ArrayList preferredList = new ArrayList();
                result = this.GetPreferredList(xmlInfo);
                if (result == null)
                {
                    result = new ArrayList();
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return result;
        }
        /// <summary>
        /// Builds the preferred driver list from StringList entries: each comma-separated name is
        /// trimmed and kept only when Preferences reports it in the driver defaults list. Example:
        /// "A, Zz ,B" with A and B known gives ["A", "B"]. Names from several StringList entries
        /// are appended in document order.
        /// </summary>
        public ArrayList GetPreferredList(string xmlInfo)
        {
            ArrayList resultList = new ArrayList();
            try
            {
                ArrayList myList = new ArrayList();
                myList = this.GetEntryInfoList(xmlInfo);
                if (myList != null)
                {
                    EntryInfo myEntry;

                    for (int index = 0; index < myList.Count; index++)
                    {
                        myEntry = (EntryInfo)myList[index];
                        if (myEntry.Control == (int)ConnectionEditControlKey.StringList) //the preferred list
                        {
                            if (myEntry.Value != null && myEntry.Value.Length > 0)
                            {
                                string zPickList2 = myEntry.Value;
                                //parse string
                                string[] valueList = zPickList2.Split(',');
                                for (int j = 0; j < valueList.Length; j++)
                                {
                                    valueList[j] = valueList[j].Trim();
                                    if (Preferences.PrefsSingleton.GetIsDriverInDefaultsList(valueList[j]))
                                    {
                                        resultList.Add(valueList[j]);
                                    }
                                }
                            }
                        }
                        if (myEntry.Control == (int)ConnectionEditControlKey.Toggle)
                        {
                            if (myEntry.Value != null)
                            {
                                bool isExclusive = Convert.ToBoolean(myEntry.Value);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return resultList;
        }
        /// <summary>
        /// Maps the ScanOptionsSetting number: 0 gives AllConnDevices and 2 gives NoConnDevices,
        /// while 1, other numbers and a missing tag keep OwnDevicesOnly.
        /// </summary>
        private SiteScanOptionsKey GetScanOptionsSetting(string xmlInfo)
        {
            SiteScanOptionsKey result = SiteScanOptionsKey.OwnDevicesOnly;
            try
            {
                string testSetting = "1";
                testSetting = this.GetScanOptionsSetting2(xmlInfo);
                if (testSetting != null)
                {
                    switch (Convert.ToInt32(testSetting))
                    {
                        case 0:
                            result = SiteScanOptionsKey.AllConnDevices;
                            break;
                        case 2:
                            result = SiteScanOptionsKey.NoConnDevices;
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return result;
        }
        /// <summary>
        /// Same first-match lookup as GetAutoscanInfo, for ScanOptionsSettingTag, returning "1"
        /// when the tag is missing or its value is empty.
        /// </summary>
        public string GetScanOptionsSetting2(string xmlInfo)
        {
            string xmlResult = "1";
            try
            {
                ArrayList myList = new ArrayList();
                myList = this.GetEntryInfoList(xmlInfo);
                if (myList != null)
                {
                    EntryInfo myEntry;
                    for (int index = 0; index < myList.Count; index++)
                    {
                        myEntry = (EntryInfo)myList[index];
                        if (myEntry.TagName.ToUpper() == this.ScanOptionsSettingTag.ToUpper())
                        {
                            if (myEntry.Value == null || myEntry.Value.Length <= 0)
                            {
                                break;
                            }

                            xmlResult = myEntry.Value;
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return xmlResult;
        }

        /// <summary>
        /// Parses the XML and flattens it with NodeParser, starting at the first child node. Null
        /// or empty text gives an empty list without an error, and text that LoadXml rejects is
        /// logged and also gives an empty list.
        /// </summary>
        private ArrayList GetEntryInfoList(string xmlInfo)
        {
            ArrayList result = new ArrayList();
            try
            {
                if (xmlInfo != null && xmlInfo.Length > 0)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(xmlInfo);
                    NodeParser(ref result, xmlDoc.ChildNodes[0], 0);
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return result;
        }
        // ============================================================
        public ArrayList InfoDefaultAppAndDeviceList(string connType)
        {
            ArrayList result = new ArrayList();
            try
            {
                string fieldList = "*";
                string tableName = "tbl_conn_defaults";
                string tableAndColumnSearch = "tbl_conn_defaults.CONN_TYPE";
                string tableAndColumnReturn1 = "INFO_APP";
                string tableAndColumnReturn2 = "INFO_DEVICE";
                string columnNameSearch = "CONN_TYPE";
                // Parts 0 to 2 build SELECT * FROM tbl_conn_defaults WHERE
                // tbl_conn_defaults.CONN_TYPE = ?, and parts 3 to 5 name the columns copied into
                // each result row, giving {INFO_APP, INFO_DEVICE, CONN_TYPE}.
                string[] cmdParts = new string[] { fieldList, tableName, tableAndColumnSearch, tableAndColumnReturn1, tableAndColumnReturn2, columnNameSearch }; //Special case where all 6 need to fill up in right order
                result = this.InfoQuery(cmdParts, connType);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return result;
        }
        /// <summary>
        /// Single-key query used for several tables: argFields[0..2] form the SELECT, and for each
        /// row the columns named in argFields[3], [4] and [5] become elements 0, 1 and 2 of a
        /// three-string array. Every row is kept, even when its columns are empty.
        /// </summary>
        private ArrayList InfoQuery(string[] argFields, string searchName)
        {
            ArrayList result = new ArrayList();
            OleDbConnection zOleDbConn = new OleDbConnection();
            try
            {
                if (Preferences.PrefsSingleton.OpenDbConnection(ref zOleDbConn))
                {
                    OleDbCommand zOleDbCmd = new OleDbCommand();
                    zOleDbCmd.Connection = zOleDbConn;
                    zOleDbCmd.CommandType = CommandType.Text;
                    zOleDbCmd.CommandText = "SELECT " + argFields[0] + " FROM " + argFields[1] + " WHERE " + argFields[2] + " = ?";
                    zOleDbCmd.Parameters.AddWithValue("@SearchName", searchName ?? String.Empty);

                    OleDbDataReader zOleDbReader = zOleDbCmd.ExecuteReader();
                    if (zOleDbReader.HasRows)
                    {
                        while (zOleDbReader.Read())
                        {
                            string[] resultGroup = new string[] { "", "", "" };
                            for (int index = 0; index <= resultGroup.GetUpperBound(0); index++)
                            {
                                // The bound check lets a shorter argFields array leave the
                                // remaining elements as empty strings.
                                if (index + 3 <= argFields.GetUpperBound(0))
                                {
                                    resultGroup[index] = zOleDbReader.GetString(zOleDbReader.GetOrdinal(argFields[index + 3]));
                                    if (resultGroup[index] == null)
                                    {
                                        resultGroup[index] = "";
                                    }
                                }
                            }
                            result.Add(resultGroup);
                        }
                    }
                    zOleDbReader.Close();
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            finally
            {
                zOleDbConn.Close();
            }
            return result;
        }
        /// <summary>
        /// Returns {connection XML, logger XML} for a site and logger type. The first saved row is
        /// used when one exists, otherwise two empty root elements; either way the pair is then
        /// merged with the defaults for the connection type and logger type.
        /// </summary>
        public string[] InfoConnAndLogger(string siteName, string loggerType, string connType)
        {
            // The placeholders are valid XML roots, so ConfirmInfoConnAndLogger can load them when
            // no saved row exists.
            string[] dualResultInfo = new string[] { "<ConnectionInfo></ConnectionInfo>", "<LoggerInfo></LoggerInfo>" };
            try
            {
                ArrayList rawConnAndLoggerList = new ArrayList();
                rawConnAndLoggerList = this.InfoConnAndLoggerList(siteName, loggerType);
                if (rawConnAndLoggerList.Count > 0)
                {
                    dualResultInfo = (string[])rawConnAndLoggerList[0];
                }
                this.ConfirmInfoConnAndLogger(ref dualResultInfo, siteName, connType, loggerType);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return dualResultInfo;
        }
        /// <summary>
        /// Two-key variant that reads the saved INFO_CONN and INFO_LOGGER for one site and one
        /// logger type.
        /// </summary>
        public ArrayList InfoConnAndLoggerList(string siteName, string loggerType)
        {
            ArrayList result = new ArrayList();
            try
            {
                string fieldList = "*";
                string tableName = "tbl_connlogger_settings";
                string tableAndColumnSearch = "tbl_connlogger_settings.SITE_NAME";
                string tableAndColumnSearch2 = "tbl_connlogger_settings.LOGGER_TYPE";
                string tableAndColumnReturn1 = "INFO_CONN";
                string tableAndColumnReturn2 = "INFO_LOGGER";
                string[] cmdParts = new string[] { fieldList, tableName, tableAndColumnSearch, tableAndColumnSearch2, tableAndColumnReturn1, tableAndColumnReturn2 };
                result = this.InfoQuery(cmdParts, siteName, loggerType);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return result;
        }
        /// <summary>
        /// Two-key query: argFields[2] and [3] are the columns compared to searchName and
        /// loggerType, in that order, and argFields[4] and [5] are the columns returned as elements
        /// 0 and 1.
        /// </summary>
        private ArrayList InfoQuery(string[] argFields, string searchName, string loggerType)
        {
            ArrayList result = new ArrayList();
            OleDbConnection zOleDbConn = new OleDbConnection();
            try
            {
                if (Preferences.PrefsSingleton.OpenDbConnection(ref zOleDbConn))
                {
                    OleDbCommand zOleDbCmd = new OleDbCommand();
                    zOleDbCmd.Connection = zOleDbConn;
                    zOleDbCmd.CommandType = CommandType.Text;
                    zOleDbCmd.CommandText = "SELECT " + argFields[0] + " FROM " + argFields[1] + " WHERE " + argFields[2] + " = ? AND " + argFields[3] + " = ?";
                    zOleDbCmd.Parameters.AddWithValue("@SearchName", searchName ?? String.Empty);
                    zOleDbCmd.Parameters.AddWithValue("@LoggerType", loggerType ?? String.Empty);

                    OleDbDataReader myReader = zOleDbCmd.ExecuteReader();
                    string[] resultGroup;
                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            resultGroup = new string[] { "", "" };
                            resultGroup[0] = myReader.GetString(myReader.GetOrdinal(argFields[4]));
                            resultGroup[1] = myReader.GetString(myReader.GetOrdinal(argFields[5]));
                            // A row is kept when at least one of the two columns has text; rows
                            // with both columns empty are dropped.
                            if (resultGroup[0].Length > 0 || resultGroup[1].Length > 0)
                            {
                                result.Add(resultGroup);
                            }
                        }
                    }
                    myReader.Close();
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            finally
            {
                zOleDbConn.Close();
            }
            return result;
        }
        /// <summary>
        /// Rebuilds the {connection, logger} pair onto the default layout for connType and
        /// loggerType. Each half is parsed and merged with MatchEntryInfo, and the two merged lists
        /// are joined, connection first; ReprocessConnAndLoggerXml then splits the joined list back
        /// into two strings. Without a default row, dualResultInfo is left as passed in.
        /// </summary>
        private void ConfirmInfoConnAndLogger(ref string[] dualResultInfo, string siteName, string connType, string loggerType)
        {
            try
            {
                ArrayList resultList = new ArrayList();
                ArrayList dualOutList, dataList, searchList, outList2;
                ArrayList secondDataList = new ArrayList();
                ArrayList secondSearchList = new ArrayList();
                XmlDocument dataDoc = new XmlDocument();
                XmlDocument secondDataDoc = new XmlDocument();
                string[] dualDefaultInfo = new string[] { "", "", "" };

                resultList = InfoDefaultConnAndLoggerList(connType, loggerType);
                if (resultList.Count > 0)
                {
                    dualOutList = new ArrayList();
                    dataList = new ArrayList();
                    searchList = new ArrayList();
                    secondDataList = new ArrayList();

                    dualDefaultInfo = (string[])resultList[0];
                    secondDataDoc.LoadXml(dualDefaultInfo[0]);
                    NodeParser(ref secondDataList, secondDataDoc.ChildNodes[0], 0);

                    dataDoc.LoadXml(dualResultInfo[0]);
                    NodeParser(ref dataList, dataDoc.ChildNodes[0], 0);

                    dualOutList = MatchEntryInfo(secondDataList, dataList);
                    if (dualOutList.Count <= 0)
                    {
                        dualOutList = secondDataList;
                    }

                    secondSearchList = new ArrayList();
                    // The same XmlDocument objects are reused, and each LoadXml replaces the
                    // previous content, so each half is fully parsed into its list before the next
                    // load.
                    secondDataDoc.LoadXml(dualDefaultInfo[1]);
                    NodeParser(ref secondSearchList, secondDataDoc.ChildNodes[0], 0);
                    searchList = new ArrayList();
                    dataDoc.LoadXml(dualResultInfo[1]);
                    NodeParser(ref searchList, dataDoc.ChildNodes[0], 0);

                    outList2 = MatchEntryInfo(secondSearchList, searchList);
                    if (outList2.Count <= 0)
                    {
                        outList2 = secondSearchList;
                    }

                    for (int jj = 0; jj < outList2.Count; jj++)
                    {
                        dualOutList.Add(outList2[jj]);
                    }

                    // An empty merged list leaves the incoming pair unchanged.
                    if (dualOutList.Count > 0)
                    {
                        dualResultInfo = ReprocessConnAndLoggerXml(dualOutList);
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
        }
        /// <summary>
        /// Reads the default {INFO_CONN, INFO_LOGGER} rows for a connection type and logger type
        /// through the two-key InfoQuery.
        /// </summary>
        public ArrayList InfoDefaultConnAndLoggerList(string connType, string loggerType)
        {
            ArrayList result = new ArrayList();
            try
            {
                string fieldList = "*";
                string tableName = "tbl_connlogger_defaults";
                string tableAndColumnSearch = "tbl_connlogger_defaults.CONN_TYPE";
                string tableAndColumnSearch2 = "tbl_connlogger_defaults.LOGGER_TYPE";
                string tableAndColumnReturn1 = "INFO_CONN";
                string tableAndColumnReturn2 = "INFO_LOGGER";
                string[] cmdParts = new string[] { fieldList, tableName, tableAndColumnSearch, tableAndColumnSearch2, tableAndColumnReturn1, tableAndColumnReturn2 };
                result = this.InfoQuery(cmdParts, connType, loggerType);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return result;
        }
        /// <summary>
        /// Writes the joined entry list back as two XML strings, split at the last GridSingle
        /// entry. Example: entries C (GridSingle), c1, L (GridSingle), l1 give element 0 "&lt;C
        /// ...&gt;&lt;c1 ...&gt;v&lt;/c1&gt;&lt;/C&gt;" and element 1 "&lt;L ...&gt;&lt;l1
        /// ...&gt;v&lt;/l1&gt;&lt;/L&gt;". Each entry's Header, Prompt and Options attributes and
        /// its value pass through ReplaceXmlInvalids with true.
        /// </summary>
        private string[] ReprocessConnAndLoggerXml(ArrayList infoList)
        {
            string[] dualResultInfo = new string[] { "", "" };
            try
            {
                EntryInfo myEntry = new EntryInfo();
                string connInfo = "";
                string loggerInfo = "";
                string tempInfo = "";
                string endTag = "";
                int iControlNum = 0;
                for (int i = 0; i < infoList.Count; i++)
                {
                    myEntry = (EntryInfo)infoList[i];
                    tempInfo = "";
                    tempInfo = tempInfo + "<" + myEntry.TagName + " ";
                    tempInfo = tempInfo + "Header=\"" + Preferences.ReplaceXmlInvalids(true, myEntry.Header) + "\" ";
                    tempInfo = tempInfo + "Prompt=\"" + Preferences.ReplaceXmlInvalids(true, myEntry.Prompt) + "\" ";
                    tempInfo = tempInfo + "Control=\"" + myEntry.Control.ToString() + "\" ";
                    iControlNum = Convert.ToInt32(myEntry.Control);
                    tempInfo = tempInfo + "Options=\"" + Preferences.ReplaceXmlInvalids(true, myEntry.Options) + "\" ";
                    switch (iControlNum)
                    {
                        case (int)ConnectionEditControlKey.GridSingle:
                        case (int)ConnectionEditControlKey.GridCombo:
                            // A GridSingle entry closes the text built so far with the pending end
                            // tag and moves it to loggerInfo, then starts a new text with itself;
                            // a GridCombo entry opens inside the current text without this split.
                            if (iControlNum == (int)ConnectionEditControlKey.GridSingle) //header form of grid
                            {
                                loggerInfo = connInfo + endTag;
                                connInfo = "";
                            }

                            connInfo = connInfo + tempInfo;
                            connInfo = connInfo + ">";
                            // Only the latest grid's end tag is kept; it is appended when the next
                            // GridSingle arrives or after the loop.
                            endTag = "</" + myEntry.TagName + ">";
                            break;
                        // GridMulti is not among the open-ended cases here, so it is written with
                        // its value and closed like any other entry.
                        default:
                            connInfo = connInfo + tempInfo;
                            connInfo = connInfo + ">" + Preferences.ReplaceXmlInvalids(true, myEntry.Value);
                            connInfo = connInfo + "</" + myEntry.TagName + ">";
                            break;
                    }
                }

                // Element 0 stays empty unless a GridSingle followed some earlier text, and
                // element 1 stays empty when nothing was built after the last split.
                if (loggerInfo.Length > 0)
                {
                    dualResultInfo[0] = loggerInfo;
                }

                if (connInfo.Length > 0)
                {
                    dualResultInfo[1] = connInfo + endTag;
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return dualResultInfo;
        }
        /// <summary>
        /// Makes sure the site has rows in tbl_connlogger_settings. Trace: pass 0 queries the site,
        /// and if rows exist the extra increment ends the loop with true. Otherwise the defaults
        /// for connType are inserted and pass 1 queries again; rows now give true, while no rows
        /// lead to a second insert attempt and false.
        /// </summary>
        private bool InfoConnAndLogger(string siteName, string connType)
        {
            bool result = false;
            try
            {
                ArrayList querylist = new ArrayList();
                for (int i = 0; i < 2; i++)
                {
                    querylist = this.InfoConnAndLoggerList(siteName);
                    if (querylist.Count > 0)
                    {
                        i++; // break out of the For loop, effectively
                        result = true;
                    }
                    else
                    {
                        this.DefaultsConnAndLoggerList(connType, siteName);
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return result;
        }
        /// <summary>
        /// Single-key lookup of a site's saved rows for any logger type; each row becomes
        /// {INFO_CONN, INFO_LOGGER, LOGGER_TYPE}.
        /// </summary>
        public ArrayList InfoConnAndLoggerList(string siteName)
        {
            ArrayList result = new ArrayList();
            try
            {
                string fieldList = "*";
                string tableName = "tbl_connlogger_settings";
                string tableAndColumnSearch = "tbl_connlogger_settings.SITE_NAME";
                string tableAndColumnReturn1 = "INFO_CONN";
                string tableAndColumnReturn2 = "INFO_LOGGER";
                string columnNameSearch = "LOGGER_TYPE";
                string[] cmdParts = new string[] { fieldList, tableName, tableAndColumnSearch, tableAndColumnReturn1, tableAndColumnReturn2, columnNameSearch };
                result = this.InfoQuery(cmdParts, siteName);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return result;
        }
        /// <summary>
        /// Reads every default row for the connection type as {INFO_CONN, INFO_LOGGER, LOGGER_TYPE}
        /// and, when any exist, saves a copy of each under siteName.
        /// </summary>
        private void DefaultsConnAndLoggerList(string connType, string siteName) //Defaults based on connection type and logger type in connlogger_default
        {
            try
            {
                ArrayList queryList = new ArrayList();
                string fieldList = "*";
                string tableName = "tbl_connlogger_defaults";
                string tableAndColumnSearch = "tbl_connlogger_defaults.CONN_TYPE";
                string tableAndColumnReturn1 = "INFO_CONN";
                string tableAndColumnReturn2 = "INFO_LOGGER";
                string columnNameSearch = "LOGGER_TYPE";
                string[] cmdParts = new string[] { fieldList, tableName, tableAndColumnSearch, tableAndColumnReturn1, tableAndColumnReturn2, columnNameSearch };
                queryList = this.InfoQuery(cmdParts, connType);
                if (queryList.Count > 0)
                {
                    this.SetDefaultsConnAndLogger(siteName, queryList);
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
        }
        /// <summary>
        /// Inserts one tbl_connlogger_settings row per default row, taking the logger type from
        /// element 2 of each array; this is why the query above asks for LOGGER_TYPE as its third
        /// column.
        /// </summary>
        private void SetDefaultsConnAndLogger(string siteName, ArrayList xmlList)
        {
            try
            {
                for (int i = 0; i < xmlList.Count; i++)
                {
                    string[] dualResultInfo = (string[])xmlList[i];
                    // GetUpperBound(0) > 1 requires at least three elements, so element 2 exists.
                    if (dualResultInfo != null && dualResultInfo.GetUpperBound(0) > 1)
                    {
                        string tableName = "tbl_connlogger_settings";
                        string columnNameSearch = "SITE_NAME";
                        string columnNameSearch2 = "LOGGER_TYPE";
                        string columnNameValue1 = "INFO_CONN";
                        string columnNameValue2 = "INFO_LOGGER";
                        string[] cmdParts = new string[] { tableName, columnNameSearch, columnNameSearch2, columnNameValue1, columnNameValue2 };
                        this.SaveConnAndLoggerInsertQuery(cmdParts, siteName, dualResultInfo[2], dualResultInfo);
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
        }
        /// <summary>
        /// argFields holds {table, site column, logger type column, connection XML column, logger
        /// XML column}. The four values are bound in that column order because OleDb matches '?'
        /// markers by position. Returns true when the insert reports an affected row.
        /// </summary>
        private bool SaveConnAndLoggerInsertQuery(string[] argFields, string siteName, string loggerType, string[] xmlInfo)
        {
            bool blnResult = false;
            OleDbConnection zOleDbConn = new OleDbConnection();
            try
            {
                if (Preferences.PrefsSingleton.OpenDbConnection(ref zOleDbConn))
                {
                    OleDbCommand zOleDbCmd = new OleDbCommand();
                    zOleDbCmd.Connection = zOleDbConn;
                    zOleDbCmd.CommandType = CommandType.Text;
                    zOleDbCmd.CommandText = "INSERT INTO " + argFields[0] + " (" + argFields[1] + "," + argFields[2] + "," + argFields[3] + "," + argFields[4] + ") VALUES (?,?,?,?)";
                    zOleDbCmd.Parameters.AddWithValue("@SiteName", siteName ?? String.Empty);
                    zOleDbCmd.Parameters.AddWithValue("@LoggerType", loggerType ?? String.Empty);
                    zOleDbCmd.Parameters.AddWithValue("@InfoConn", xmlInfo[0] ?? String.Empty);
                    zOleDbCmd.Parameters.AddWithValue("@InfoLogger", xmlInfo[1] ?? String.Empty);
                    if (zOleDbCmd.ExecuteNonQuery() != 0)
                    {
                        blnResult = true;
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            finally
            {
                zOleDbConn.Close();
            }
            return blnResult;
        }
        /// <summary>
        /// Flattens an XML subtree into EntryInfo records in pre-order, so an element is added
        /// before its descendants and a parent grid entry precedes its children. Control is
        /// converted to an integer and is 0 when the attribute is absent. Value is the element's
        /// InnerXml, which for a container still includes the children's markup; the Reprocess
        /// methods write no value for grid entries for this reason. Text children are not visited.
        /// </summary>
        public void NodeParser(ref ArrayList structuresList, XmlNode node, int level)
        {
            try
            {
                EntryInfo myEntry;
                string tempHeader, tempPrompt;
                int tempControl;
                string tempOptions;

                if (node.NodeType == XmlNodeType.Element)
                {
                    myEntry = new EntryInfo();
                    tempHeader = "";
                    tempPrompt = "";
                    tempControl = 0;
                    tempOptions = "";
                    // Attribute names are matched exactly, case included, and any other attribute
                    // is ignored.
                    for (int i = 0; i != node.Attributes.Count; i++)
                    {
                        switch (node.Attributes[i].Name)
                        {
                            case "Header":
                                tempHeader = node.Attributes[i].Value;
                                break;
                            case "Prompt":
                                tempPrompt = node.Attributes[i].Value;
                                break;
                            case "Control":
                                // A Control text that is not an integer throws here. The catch
                                // below logs it, and this element and its whole subtree are left
                                // out while the caller continues with the next sibling.
                                tempControl = Convert.ToInt32(node.Attributes[i].Value);
                                break;
                            case "Options":
                                tempOptions = node.Attributes[i].Value;
                                break;
                        }
                    }
                    myEntry.TagName = node.Name;
                    myEntry.Header = Preferences.ReplaceXmlInvalids(false, tempHeader);
                    myEntry.Prompt = Preferences.ReplaceXmlInvalids(false, tempPrompt);
                    myEntry.Control = tempControl;
                    myEntry.Options = Preferences.ReplaceXmlInvalids(false, tempOptions);
                    // Each string field passes through ReplaceXmlInvalids with false, whereas the
                    // two Reprocess methods use true when writing entries out.
                    myEntry.Value = Preferences.ReplaceXmlInvalids(false, node.InnerXml);
                    structuresList.Add(myEntry);
                }

                // Comment nodes are neither recorded nor descended into; other non-element nodes,
                // such as an XML declaration, are not recorded, but their children are still
                // visited.
                if (node.NodeType != XmlNodeType.Comment)
                {
                    if (node.ChildNodes.Count > 0)
                    {
                        for (int i = 0; i < node.ChildNodes.Count; i++)
                        {
                            if (node.ChildNodes.Item(i).NodeType != XmlNodeType.Text)
                            {
                                NodeParser(ref structuresList, node.ChildNodes[i], level + 1);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
        }
        /// <summary>
        /// Merges saved values onto the default layout. The result holds one entry per default
        /// entry, in default order except for Toggle entries, and each entry takes its Value from
        /// the first saved entry with the same tag name, ignoring case. Nothing and grid entries
        /// keep their default value. Example: defaults [Port=1, Speed=9600] and saved [speed=4800]
        /// give [Port=1, Speed=4800].
        /// </summary>
        public ArrayList MatchEntryInfo(ArrayList xmlDefaultDatabaseList, ArrayList xmlDatabaseList)
        {
            ArrayList result = new ArrayList();
            EntryInfo zDefaultEntry, zEntry;
            ArrayList zPreferredIndicesList = new ArrayList();
            try
            {
                for (int i = 0; i < xmlDefaultDatabaseList.Count; i++)
                {
                    int preferredIndex = 0;
                    bool isMatchable = true;
                    zDefaultEntry = (EntryInfo)xmlDefaultDatabaseList[i];
                    switch (zDefaultEntry.Control)
                    {
                        case (int)ConnectionEditControlKey.Nothing: //don't match, nothing to match
                        case (int)ConnectionEditControlKey.GridSingle: //don't match, nothing to match (table heading section)
                        case (int)ConnectionEditControlKey.GridCombo:
                        case (int)ConnectionEditControlKey.GridMulti:
                            isMatchable = false;
                            break;
                    }
                    if (isMatchable)
                    {
                        for (int j = 0; j < xmlDatabaseList.Count; j++)
                        {
                            zEntry = (EntryInfo)xmlDatabaseList[j];
                            if (zDefaultEntry.TagName.ToUpper() == zEntry.TagName.ToUpper())
                            {
                                zDefaultEntry.Value = zEntry.Value;

                                // StringList values are trimmed and filtered to drivers known in
                                // the defaults list, then rejoined with ", ". Example: "A,X , B"
                                // with A and B known becomes "A, B"; if no name is known, the
                                // value becomes empty.
                                if (zDefaultEntry.Control == (int)ConnectionEditControlKey.StringList && zDefaultEntry.Value != null && zDefaultEntry.Value.Length > 0) //filter down the stored string list to valid drivers
                                {
                                    string zPickList3 = zDefaultEntry.Value;
                                    string[] valueList = zPickList3.Split(',');

                                    string valueCollect = "";
                                    for (int j2 = 0; j2 < valueList.Length; j2++)
                                    {
                                        valueList[j2] = valueList[j2].Trim();
                                        if (Preferences.PrefsSingleton.GetIsDriverInDefaultsList(valueList[j2]))
                                        {
                                            if (valueCollect.Length > 0)
                                            {
                                                valueCollect = valueCollect + ", ";
                                            }
                                            valueCollect = valueCollect + valueList[j2];
                                        }
                                    }
                                    zDefaultEntry.Value = valueCollect;
                                }
                                // For a Toggle, the position j of the matching saved entry is
                                // remembered, so toggles are placed according to where they stood
                                // in the saved XML.
                                if (zDefaultEntry.Control == (int)ConnectionEditControlKey.Toggle) //Exclusive
                                {
                                    preferredIndex = j;
                                }
                                break;
                            }
                        }
                    }
                    // Entries with a remembered position are inserted where MatchEntryInfoIndex
                    // says, and all others are appended. Each default entry records its position
                    // (0 for non-toggles), so the recorded list stays the same length as the
                    // result and the insert index never exceeds its count.
                    if (preferredIndex > 0) //since preferredIndex is set if a toggle is found
                    {
                        result.Insert(this.MatchEntryInfoIndex(zPreferredIndicesList, preferredIndex), zDefaultEntry);
                    }
                    else
                    {
                        result.Add(zDefaultEntry);
                    }
                    zPreferredIndicesList.Add(preferredIndex);
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            finally
            {
                // Runs even after an exception: if the loop stopped early, the counts differ and
                // the default list itself is returned instead of the shorter result.
                if (result == null || result.Count != xmlDefaultDatabaseList.Count) 
				{
					result = xmlDefaultDatabaseList;
				}
            }
            return result;
        }
        /// <summary>
        /// Finds where a toggle with saved position preferredIndex goes. Scanning the recorded
        /// positions from the end, it returns the slot just after the last one smaller than
        /// preferredIndex, or Count when none is smaller. Example: recorded [0, 4] and
        /// preferredIndex 2 give 1, placing the toggle before the entry recorded as 4.
        /// </summary>
        private int MatchEntryInfoIndex(ArrayList preferredIndices, int preferredIndex)
        {
            int result = preferredIndices.Count;
            try
            {
                for (int i = preferredIndices.Count; i > 0; i--)
                {
                    if ((int)preferredIndices[i - 1] < preferredIndex)
                    {
                        result = i;
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return result;
        }
        /// <summary>
        /// Writes an entry list back as one XML string. Each entry becomes an element with Header,
        /// Prompt, Control and Options attributes, and non-grid entries carry their value and are
        /// closed at once. Grid entries are left open, and only the last one's end tag is appended
        /// after the loop, so the entries that follow a grid nest inside it. Example: [G
        /// (GridSingle), a=1] gives "&lt;G ...&gt;&lt;a ...&gt;1&lt;/a&gt;&lt;/G&gt;"; an empty
        /// list gives an empty string.
        /// </summary>
        private string ReprocessAppOrDeviceXml(ArrayList infoList)
        {
            string result = "";
            try
            {
                EntryInfo myEntry;
                myEntry = new EntryInfo();
                string connInfo = "";
                string tempInfo = "";
                string endTag = "";
                int iControlNum = 0;
                for (int i = 0; i < infoList.Count; i++)
                {
                    myEntry = (EntryInfo)infoList[i];
                    tempInfo = "";
                    tempInfo = tempInfo + "<" + myEntry.TagName + " ";
                    tempInfo = tempInfo + "Header=\"" + Preferences.ReplaceXmlInvalids(true, myEntry.Header) + "\" ";
                    tempInfo = tempInfo + "Prompt=\"" + Preferences.ReplaceXmlInvalids(true, myEntry.Prompt) + "\" ";
                    tempInfo = tempInfo + "Control=\"" + myEntry.Control.ToString() + "\" ";
                    iControlNum = Convert.ToInt32(myEntry.Control);
                    tempInfo = tempInfo + "Options=\"" + Preferences.ReplaceXmlInvalids(true, myEntry.Options) + "\" ";
                    switch (iControlNum)
                    {
                        case (int)ConnectionEditControlKey.GridSingle:
                        case (int)ConnectionEditControlKey.GridCombo:
                        case (int)ConnectionEditControlKey.GridMulti:
                            connInfo = connInfo + tempInfo;
                            connInfo = connInfo + ">";
                            endTag = "</" + myEntry.TagName + ">";
                            break;
                        default:
                            connInfo = connInfo + tempInfo;
                            connInfo = connInfo + ">" + Preferences.ReplaceXmlInvalids(true, myEntry.Value);
                            connInfo = connInfo + "</" + myEntry.TagName + ">";
                            break;
                    }
                }
                if (connInfo.Length > 0)
                {
                    result = connInfo + endTag;
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return result;
        }
        // ============================================================

        [Obsolete("jd-2009-01-30: Use ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.GetIsDriverInDefaultsList")]
        public bool CheckDriverExistence(string driverName, bool isConnection)
        {
            bool result = false;
            try
            {
                // Compares driverName, ignoring case, with the type strings of the driver
                // singleton's default connections when isConnection is true, or of its default
                // loggers otherwise; a null driverName is logged and gives false.
                if (isConnection)
                {
                    foreach (BaseConnection conn in TRDriver.TRDriverSingleton.DefaultConnections)
                    {
                        if (driverName.ToUpper() == conn.PlugInInfo.TypeString.ToUpper())
                        {
                            result = true;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (BaseLogger logger in TRDriver.TRDriverSingleton.DefaultLoggers)
                    {
                        if (driverName.ToUpper() == logger.PlugInInfo.TypeString.ToUpper())
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
            return result;
        }


        /// <summary>
        /// Builds the event arguments from ConnectionName and the numeric event key and raises the
        /// matching event; keys not listed raise nothing. Without ConnectionIDInfo the name lookup
        /// throws, and the error is logged before any event is raised.
        /// </summary>
        public virtual void OnConnectionEvent(BaseConnectionEventKey argEventType)
        {
            try
            {
                ConnectionEventArgs evArgs = new ConnectionEventArgs();
                evArgs.ConnectionName = this.ConnectionName;
                evArgs.ConnectionEventID = (int)argEventType;
                switch (argEventType)
                {
                    case BaseConnectionEventKey.ScanEvent:
                        this.OnScanEvent(evArgs);
                        break;
                    case BaseConnectionEventKey.CloseEvent:
                        this.OnCloseEvent(evArgs);
                        break;
                    case BaseConnectionEventKey.EditSettingsEvent:
                        this.OnEditSettingsEvent(evArgs);
                        break;
                    case BaseConnectionEventKey.AddNewSettingsEvent:
                        this.OnAddNewSettingsEvent(evArgs);
                        break;
                    case BaseConnectionEventKey.RefreshEvent:
                        this.OnRefreshEvent(evArgs);
                        break;
                    case BaseConnectionEventKey.ApplySystemSettingsEvent:
                        this.OnApplySystemSettingsEvent(evArgs);
                        break;
                    case BaseConnectionEventKey.ClickEvent:
                        this.OnClickEvent(evArgs);
                        break;
                    case BaseConnectionEventKey.IconifyEvent:
                        this.OnIconifyEvent(evArgs);
                        break;
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
        }
        /// <summary>
        /// Creates a display bound to this connection when none exists, or replaces the existing
        /// one when isAllowingReplacement is true; otherwise the current display is kept.
        /// </summary>
        public virtual void SetNewConnectionDisplay(bool isAllowingReplacement)
        {
            try
            {
                if (this.m_ConnectionDisplay == null || isAllowingReplacement)
                {
                    this.m_ConnectionDisplay = new BaseConnectionDisplay(this);
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name + this.ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.SubLogFileOnly);
            }
        }

        #endregion

        // DELEGATES ============
        #region Delegates

        public delegate void ScanEventHandler(object sender, ConnectionEventArgs e);
        /// <summary>
        /// All eight handler types share the (sender, ConnectionEventArgs) signature, and
        /// OnConnectionEvent chooses among them by BaseConnectionEventKey.
        /// </summary>
        public delegate void CloseEventHandler(object sender, ConnectionEventArgs e);
        public delegate void EditSettingsEventHandler(object sender, ConnectionEventArgs e);
        public delegate void AddNewSettingsEventHandler(object sender, ConnectionEventArgs e);
        public delegate void RefreshEventHandler(object sender, ConnectionEventArgs e);
        public delegate void ApplySystemSettingsEventHandler(object sender, ConnectionEventArgs e);
        public delegate void ClickEventHandler(object sender, ConnectionEventArgs e);
        public delegate void IconifyEventHandler(object sender, ConnectionEventArgs e);

        #endregion

        // EVENT HANDLERS ============
        #region Event handlers

        public event ScanEventHandler ScanEvent;
        /// <summary>
        /// Each event is raised only through its protected On method, which passes this connection
        /// as the sender.
        /// </summary>
        public event CloseEventHandler CloseEvent;
        public event EditSettingsEventHandler EditSettingsEvent;
        public event AddNewSettingsEventHandler AddNewSettingsEvent;
        public event RefreshEventHandler RefreshEvent;
        public event ApplySystemSettingsEventHandler ApplySystemSettingsEvent;
        public event ClickEventHandler ClickEvent;
        public event IconifyEventHandler IconifyEvent;

        /// <summary>
        /// The On methods are virtual, so a derived driver can intercept an event. Each one checks
        /// for subscribers first, because invoking an event with no handlers attached would throw
        /// NullReferenceException.
        /// </summary>
        protected virtual void OnScanEvent(ConnectionEventArgs e) 
        {
            if (ScanEvent != null)
            {
                ScanEvent(this, e);
            }
        }
        protected virtual void OnCloseEvent(ConnectionEventArgs e)
        {
            if (CloseEvent != null)
            {
                CloseEvent(this, e);
            }
        }
        protected virtual void OnEditSettingsEvent(ConnectionEventArgs e)
        {
            if (EditSettingsEvent != null)
            {
                EditSettingsEvent(this, e);
            }
        }
        protected virtual void OnAddNewSettingsEvent(ConnectionEventArgs e)
        {
            if (AddNewSettingsEvent != null)
            {
                AddNewSettingsEvent(this, e);
            }
        }
        protected virtual void OnRefreshEvent(ConnectionEventArgs e)
        {
            if (RefreshEvent != null)
            {
                RefreshEvent(this, e);
            }
        }
        protected virtual void OnApplySystemSettingsEvent(ConnectionEventArgs e)
        {
            if (ApplySystemSettingsEvent != null)
            {
                ApplySystemSettingsEvent(this, e);
            }
        }
        protected virtual void OnClickEvent(ConnectionEventArgs e)
        {
            if (ClickEvent != null)
            {
                ClickEvent(this, e);
            }
        }
        protected virtual void OnIconifyEvent(ConnectionEventArgs e)
        {
            if (IconifyEvent != null)
            {
                IconifyEvent(this, e);
            }
        }

        #endregion

    }
    //End public class
}
//End namespace
