using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Data.OleDb;
using System.IO;
using System.Threading;
using System.Globalization;
using System.Xml;
using System.Reflection;
using System.Resources;
using C1.Win.C1FlexGrid;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;

namespace ACR.JR_TRH_NautilusLogger
{
	/// <summary>
	/// Summary description for JR_TRH_NautilusLogger.
	/// </summary>
	/// 
	public class JR_TRH_NautilusLogger : BaseLogger
	{
		#region Internal Member Variables

		/// <summary>
		/// Captured once, when the type is first initialised, from whichever thread touches the
		/// class first; every localized string and icon lookup in this class uses this culture.
		/// </summary>
		internal static CultureInfo CI = Thread.CurrentThread.CurrentCulture;
		/// <summary>
		/// Reads the localized strings and icon resources embedded in this assembly; SetIcon and
		/// all the prompt messages depend on the resource names used below.
		/// </summary>
		internal static ResourceManager RM = new ResourceManager("ACR.JR_TRH_NautilusLogger.LocString", Assembly.GetExecutingAssembly());

		/// <summary>
		/// The user-editable name. ParseStatus decodes it from 16 status characters, with path and
		/// markup characters replaced by spaces, and SetupLogger writes it back to the logger.
		/// </summary>
		internal string     m_EditableDescription;
		/// <summary>
		/// Either 1 or 2 once ParseStatus has read mode bit 2. Both StartBackupData overloads
		/// divide by it or multiply by it, and a value of 0 means no status has been parsed, so
		/// backups are refused.
		/// </summary>
		internal byte		m_NumActive=0;
		/// <summary>
		/// Mirrors status flag bit 2. MakeSetupString writes it back into the same bit.
		/// </summary>
		internal bool		m_AlarmEnabled;
		/// <summary>
		/// Mirrors status flag bit 3. When it is set and no readings exist, TimeStart reports the
		/// scheduled start time.
		/// </summary>
		internal bool		m_DelayStartEnabled;
		internal bool		m_AlarmTriggered;
		/// <summary>
		/// Mirrors status flag bit 7. It changes NumberOfReadings to Capacity and adds the wrapped
		/// ranges in the full backup.
		/// </summary>
		internal bool		m_MemoryFull;
		/// <summary>
		/// The chip the logger is writing now, taken from status byte 10. It is the first chip the
		/// backup range arithmetic uses.
		/// </summary>
		internal int		m_CurChip;
		/// <summary>
		/// Status byte 9 plus one, so a stored 0 means a single chip. Each chip is treated as 32768
		/// addresses.
		/// </summary>
		internal int		m_NumOfChips;
		/// <summary>
		/// The write position inside m_CurChip, built from two status bytes with the top bit of the
		/// high byte masked off. This limits it to 0..32767.
		/// </summary>
		internal int		m_SaveAddress;
		/// <summary>
		/// Set in seconds after ParseStatus multiplies the stored count by m_MinimumSampleRate. A
		/// value above 0 moves the first and last times to the scheduled start.
		/// </summary>
		internal long		m_StartDelay;
		/// <summary>
		/// The number of valid characters in m_Ram. It is 2 plus the RAM byte count from status,
		/// reduced by 1 or 2 when the last RAM reading is dropped; the capacity figures and the
		/// full backup add it to the flash figures.
		/// </summary>
		internal int		m_RamSize;
        /// <summary>
        /// Set only by the ranged StartBackupData. It is the count of newest RAM characters that a
        /// partial backup appends after the flash ranges, and it is 0 when none are needed.
        /// </summary>
        internal int        m_RamSizeforPartial;
        /// <summary>
        /// The mode byte at status offset 43. Bit 0 set means uncompressed, bit 1 set keeps the
        /// last RAM reading, and bit 2 set means two channels; MakeSetupString writes bits 0 and 2
        /// back.
        /// </summary>
        internal byte		m_Mode;
		/// <summary>
		/// Either 1 or 2. It sets how many channel records ParseStatus reads and how AppendToBuffer
		/// splits uncompressed bytes between channels.
		/// </summary>
		internal int		m_NumOfChannels;
		/// <summary>
		/// True when mode bit 1 is clear. In uncompressed mode this makes ParseStatus shift m_Ram
		/// and shorten m_RamSize.
		/// </summary>
		internal bool		m_RamRemoveLastReading;
		/// <summary>
		/// 64 for product type 6 and 8 for the others. The logger stores sample rate, interval,
		/// dormant time and start delay in units of this many seconds, and the SampleRate setter
		/// rounds to multiples of it.
		/// </summary>
		internal int		m_MinimumSampleRate;
		internal uint		m_Interval=0;
        private long		m_BackupPosition;
        /// <summary>
        /// Raw alarm bytes from status offsets 16 and 17. They are kept as read and not written
        /// back by SetupLogger.
        /// </summary>
        internal byte       m_chAlarmHighRaw=0;
		internal byte		m_chAlarmLowRaw =0;

        /// <summary>
        /// The number of addresses at the start of chip 0 that hold no readings: 256 for product
        /// types 5 and 6, and 128 otherwise. Every range that begins on chip 0 starts here instead
        /// of at 0.
        /// </summary>
        internal int        m_ReservedOffset;
		/// <summary>
		/// The 16-bit product code at status offset 167. Code 129 is kept here for icon and
		/// family-name choices, but is treated as code 1 for the offset and the database lookup.
		/// </summary>
		internal int		m_ProductType;
		internal DateTime	m_DelayStartUTC;
		internal DateTime	m_LastTime;
		internal DateTime	m_FirstTime;
		/// <summary>
		/// Seconds taken from status, after scaling by m_MinimumSampleRate. It is non-zero only in
		/// stop-when-full mode with memory full, and it is then subtracted from the last-reading
		/// time.
		/// </summary>
		internal uint		m_Dormant=0;
		/// <summary>
		/// The number of readings the current backup expects. It is passed in the progress and
		/// finish events, and a non-zero value makes uncompressed AppendToBuffer stop once
		/// m_CurReadings reaches it.
		/// </summary>
		internal uint		m_BackupReadings=0;
		/// <summary>
		/// Set to NumberOfReadings on each parse. Nothing else in this class reads it.
		/// </summary>
		private uint		m_SelectedReadings;

        /// <summary>
        /// The last joined status frame. CancelSetup parses it again to restore the logger's stored
        /// settings over any unsaved edits.
        /// </summary>
        private char[]      m_StatusBuff;
		/// <summary>
		/// Two leading slots, filled from status offsets 4 and 5, followed by the RAM bytes in
		/// reverse order of their position in the frame. Both backup paths append from this array.
		/// </summary>
		private char[]      m_Ram;
		private string      m_HelpTag="";
		/// <summary>
		/// Readings converted but not yet sent. It is flushed and cleared whenever its count
		/// reaches m_BlockSize, and once more at the end of BackupBlock.
		/// </summary>
		private ArrayList   m_BackupData;
		/// <summary>
		/// The running count of readings produced by the current backup. Each batch event reports
		/// it as the position, and compressed backups use it to recompute the start time.
		/// </summary>
		private long		m_CurReadings;
		/// <summary>
		/// Used only by the private OpenConnection and CloseConnection. The database queries in
		/// this class get their own connection from Preferences.
		/// </summary>
		private OleDbConnection	m_DBConnection;
		private CJTNProtocol	m_Protocol;
		private JR_TRH_NAUTILUSSetupGUI2 m_SetupGUI;
		/// <summary>
		/// Created by each StartBackupData call. CancelBackupData aborts it and waits for it to
		/// finish, so it must exist before a cancel.
		/// </summary>
		private System.Threading.Thread m_backupthread = null;
		/// <summary>
		/// Checked by BackupTask and before every block and retry in BackupBlock. Setting it makes
		/// the download stop at the next check and report failure.
		/// </summary>
		private bool		m_CancelBackupData;
		private DateTime	m_JR_TRH_NautilusBackupStartTime;
		private DateTime	m_JR_TRH_NautilusBackupEndTime;
        private enumInterfaceType  m_InterfaceType;
		/// <summary>
		/// The batch size for forwarding readings. It defaults to 3000 in SetLoggerInfo and is
		/// editable through the logger-info XML.
		/// </summary>
		private int			m_BlockSize;
		private bool		m_InterCharSpacing;
		internal HelpProvider m_HelpProvider;
		/// <summary>
		/// True for the full backup, which appends all m_RamSize characters of m_Ram; false for a
		/// ranged backup, which appends only the m_RamSizeforPartial tail.
		/// </summary>
		private bool		m_FullBackup;
		/// <summary>
		/// The attempt count for each exchange in the retry loops. It defaults to 5 in
		/// SetLoggerInfo; a value of 0 makes every retry loop fail at once.
		/// </summary>
		private	int			m_Retries;
		private byte		m_Version = 0;
		private byte		m_Flag;
		/// <summary>
		/// 1 when memory is full and the logger is not in stop-when-full mode, otherwise 0.
		/// IsLoggerWrapped reports this value.
		/// </summary>
		private byte		m_Wrap;
		private string      m_DescFromDB;

		/// <summary>
		/// A list of CJTNBackUpData ranges (chip, start, end address). BackupBlock reads them in
		/// list order, so each StartBackupData builds it in the order the readings must be emitted.
		/// </summary>
		internal ArrayList	m_ChipList;
		/// <summary>
		/// Created once per BackupBlock run and reused for every batch event. SendBackupDatatoTRS
		/// overwrites its data and position before each raise.
		/// </summary>
		internal LoggerBackingUpArgs eventarg;

		#endregion

		/// <summary>
		/// The constructor the program calls with the connection the logger sits on (TRDriver).
		/// </summary>
		public JR_TRH_NautilusLogger(BaseConnection argBConnection)
			: base(argBConnection)
		{
			m_Protocol = new CJTNProtocol();
			m_ChipList = new ArrayList();
			m_BackupData = new ArrayList();
			// ParseStatus fills two leading slots and then up to 255 RAM bytes (a one-byte count).
			m_Ram = new char[2 + 255];
			// This connection is opened lazily by OpenConnection and is separate from the
			// connections that the lookup methods open through Preferences.
			m_DBConnection = new OleDbConnection();
			m_HelpProvider = new HelpProvider();
			m_IsRealtimeCapable = true;
		}

		#region Public Access Methods

        /// <summary>
        /// Compression is reported from the mode byte that ParseStatus last read.
        /// </summary>
        public override bool IsDataCompressed
        {
            get
            {
                return m_IsDataCompressed;
            }
            set
            {
                // Product types 5 and 6 never switch to compressed mode. Assigning true to them is
                // ignored, while assigning false is always accepted.
                if (value && (m_ProductType == 5 || m_ProductType == 6))
                    return;
                
                m_IsDataCompressed = value;
            }
        }
        /// <summary>
        /// The getter reports m_Wrap from the last parse, not the value stored by the setter, so a
        /// caller's assignment does not change what is read back.
        /// </summary>
        public override bool IsLoggerWrapped
        {
			get 
			{
				return m_Wrap == 0 ? false : true;
			}
            set
            {
				m_IsLoggerWrapped = value;
			}
        }
        /// <summary>
        /// The ranged StartBackupData computes addresses assuming one stored character per reading
        /// per channel. That layout holds only for uncompressed data.
        /// </summary>
        public override bool IsPartialBackupCapable
        {
            get
            {
                return !this.m_IsDataCompressed;
            }
        }
        public override ushort NumberOfActiveChannels 
		{
			get { return (ushort)m_NumOfChannels; }
		}
        public override ushort NumberOfChannels 
		{
			get { return (ushort)m_NumOfChannels; }
		}
        /// <summary>
        /// Uncompressed capacity is every chip's 32768 addresses minus the reserved offset plus the
        /// RAM characters. For compressed data each 2-character entry is counted as up to 15
        /// readings. Example: 2 chips, offset 128 and m_RamSize 10 give 65418, or 65418/2*15 =
        /// 490635 when compressed.
        /// </summary>
        public override uint Capacity 
		{
			get {
					if(m_IsDataCompressed)
						  return (uint)((m_NumOfChips * 32768 - m_ReservedOffset + m_RamSize) / 2 * 15);
					else
						  return (uint)(m_NumOfChips * 32768 - m_ReservedOffset + m_RamSize);
			}
		}
        /// <summary>
        /// In either mode, a full memory reports Capacity instead of the counter parsed from
        /// status. That counter has already been multiplied by the channel count, so it counts
        /// stored values rather than sample times.
        /// </summary>
        public override uint NumberOfReadings 
		{
			get
			{
				if (m_IsDataCompressed)
				{
					if (!m_MemoryFull)
						return m_NumberOfReadings;
					else
						return this.Capacity;
				}
				else
				{
					if (!m_MemoryFull)
						return m_NumberOfReadings;
					else
						return this.Capacity;
				}
			}
		}
        public override double SampleRate 
		{
			get { return m_SampleRate; }
			set
			{ 
				// The rate is rounded down to a multiple of m_MinimumSampleRate and raised to that
				// minimum when it rounds to 0. Example with a minimum of 8: 30 becomes 24, and 5
				// becomes 0 and then 8.
				if ((value % m_MinimumSampleRate) == 0)
						m_SampleRate = value;
				else
					m_SampleRate = value - value % m_MinimumSampleRate;

				if(m_SampleRate == 0) 
					m_SampleRate = m_MinimumSampleRate;
			}
		}
		public override System.Drawing.Rectangle StatusGUICoordinate
		{
			get {
					return m_StatusGUICoordinate;
				}
			// The status control's parent is resized only when the display, the control and its
			// parent all exist; otherwise the rectangle is just stored for ShowStatusGUI to apply
			// later.
			set {
					m_StatusGUICoordinate = value;
					if(this.LoggerDisplay == null) 
						return;

					if(((JTNLoggerDisplay)this.LoggerDisplay).LoggerStatusUC == null) 
						return;

					if(((JTNLoggerDisplay)this.LoggerDisplay).LoggerStatusUC.Parent == null) 
						return;
					((JTNLoggerDisplay)this.LoggerDisplay).LoggerStatusUC.Parent.Height  = value.Height;
					((JTNLoggerDisplay)this.LoggerDisplay).LoggerStatusUC.Parent.Width   = value.Width;
				}
		}

        public override DateTime TimeStart 
		{
			get
			{
				// With no readings yet and delayed start enabled, the scheduled start time set by
				// ParseStatus stands in for the start of data.
				if(NumberOfReadings==0)
				{
					if (m_DelayStartEnabled == true) 
						return m_DelayStartUTC;
					else 
						return( m_TimeStart );
				}
				else 
					return( m_TimeStart );
			}
		}
        /// <summary>
        /// The getter recomputes from the chip layout exactly as Capacity does. The value given to
        /// the setter is stored but not returned here.
        /// </summary>
        public override uint UserCapacity 
		{
			get	{
				if(m_IsDataCompressed)
					return (uint)((m_NumOfChips*32768-m_ReservedOffset + m_RamSize)/2*15);
				else
					return (uint)(m_NumOfChips*32768-m_ReservedOffset + m_RamSize);
			}
			set {m_UserCapacity = value;}
		}
        /// <summary>
        /// Casts the base channel list to this driver's channel type, so every element must be a
        /// CJTNChannel.
        /// </summary>
        internal CJTNChannel this[int index]
        {
            get { return ((CJTNChannel)m_Channels[index]); }
            set { m_Channels[index] = value; }
        }



		#endregion
		
		#region Public Member Functions

        /// <summary>
        /// Returns the index of the appended channel. On failure it shows the error and returns the
        /// current count instead.
        /// </summary>
        public override int  AddNewChannel()
        {
            try
            {
                CJTNChannel newChannel = new CJTNChannel(this);
                return (int)this.Channels.Add(newChannel);

            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.LoggerDriverError, true, false);
                return this.Channels.Count;
            }
        }
        public override void InsertNewChannel(int index)
        {
            try
            {
                CJTNChannel newChannel = new CJTNChannel(this);
                this.Channels.Insert(index, newChannel);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.LoggerDriverError, true, false);
            }
        }

		/// <summary>
		/// The flag stops BackupBlock at its next check, and Abort ends the thread in case it is
		/// blocked in a contact call. The loop then spins until the thread reports Aborted or
		/// Stopped, or is no longer alive, so this call blocks its caller until then.
		/// </summary>
		public override void CancelBackupData()
        {
            m_CancelBackupData = true;
			m_backupthread.Abort();
			do 
			{
			
				if(m_backupthread.ThreadState == ThreadState.Aborted)
				{
					break;
				}
				if(m_backupthread.ThreadState == ThreadState.Stopped)
				{
					break;
				}
			
			}while(m_backupthread.IsAlive);

		}
        /// <summary>
        /// The logger is queried again before the XML is built. On Fail or LoggerSNUnmatch, buf is
        /// left untouched and that code is returned.
        /// </summary>
        public override BaseContactResultKey GetStatusXML(ref string buf)
        {
            string XMLBuffer = "";
            try
            {
                BaseContactResultKey res = UpdateStatusFromLogger();
                if (res == BaseContactResultKey.Fail || res == BaseContactResultKey.LoggerSNUnmatch) return res;
                MakeXML(ref XMLBuffer);
                buf = XMLBuffer;
                return res;
            }
            catch (Exception ex) 
			{
				if(IsCancelRetries == false)
                    Preferences.PrefsSingleton.PromptMsg(LoggerDescription + " GetStatusXML", ex.Message, OutputKey.LoggerDriverError);
                return BaseContactResultKey.Exception;
            }

        }

        public override void ConvertEngRaw2Property(LoggerEngRawArgs args)
        {

            // Realtime events update the channel's displayed value. The Min and Max events store
            // the low and high alarm limits.
            switch ((enumEventID)args.EventID)
            {
                case enumEventID.ChannelEngRealtime:
                    this.Channels[args.Channel].EngValue = args.Eng;
                    break;
                case enumEventID.ChannelRawRealtime:
                    this.Channels[args.Channel].RawValue = args.Raw;
                    break;
                case enumEventID.ChannelEngMin:
                    ((CJTNChannel)this.Channels[args.Channel]).ChannelAlarm.LowAlarmEng = args.Eng;
                    break;
                case enumEventID.ChannelEngMax:
                    ((CJTNChannel)this.Channels[args.Channel]).ChannelAlarm.HighAlarmEng = args.Eng;
                    break;
            }
		}

        /// <summary>
        /// Chooses a column of IconIndices by product type: 1 gives column 1, 2 and 3 give column
        /// 3, 5 and 6 give column 2, 129 gives column 4, and other codes give column 0 unless the
        /// program's OEM setting selects column 4. The columns match the device prefixes in
        /// SetIcon.
        /// </summary>
        public override int GetIconIndex(BaseLoggerIconIndexKey argIconIndexKey)
        {
            int index = IconIndices[(int)argIconIndexKey][0];

            switch (m_ProductType)
            {
                case 1:
                    index = IconIndices[(int)argIconIndexKey][1];
                    break;
                case 2:
                case 3:
                    index = IconIndices[(int)argIconIndexKey][3];
                    break;
                case 5:
                case 6:
                    index = IconIndices[(int)argIconIndexKey][2];
                    break;
                case 129:
                    index = IconIndices[(int)argIconIndexKey][4];
                    break;
                default:
                    if (Preferences.PrefsSingleton.OemVersion == OemKey.Omega)
                    {
                        index = IconIndices[(int)argIconIndexKey][4];
                    }
                    break;
            }
            return index;
        }

        public override int GetIconIndex(BaseLoggerIconIndexKey argIconIndexKey, int argDeviceIndex)
        {
            return IconIndices[(int)argIconIndexKey][argDeviceIndex];
        }

        /// <summary>
        /// Loads the resource named from the device prefix plus a size suffix, for example
        /// "iconTRH_Busy_16" for device 2, and appends it to the small or large image list. The
        /// caller reads the new image's position from the list count.
        /// </summary>
        public override void SetIcon(BaseLoggerIconIndexKey argIconIndexKey, int argDeviceIndex, ref bool argIsLarge)
        {
            string tag = "";
            try
            {
                tag = " : " + LoggerName;

                string devicePrefix = "iconJTN";

                // Device index 0 and any other unlisted value keep the generic prefix.
                switch (argDeviceIndex)
                {
                    case 1:
                        devicePrefix = "iconJR";
                        break;
                    case 2:
                        devicePrefix = "iconTRH";
                        break;
                    case 3:
                        devicePrefix = "iconNAU";
                        break;
                    case 4:
                        devicePrefix = "iconTK";
                        break;
                }

                switch (argIconIndexKey)
                {
                    case BaseLoggerIconIndexKey.Icon:
                        Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)RM.GetObject(devicePrefix + "_16", CI));
                        break;
                    case BaseLoggerIconIndexKey.IconBusy:
                        Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)RM.GetObject(devicePrefix + "_Busy_16", CI));
                        break;
                    case BaseLoggerIconIndexKey.IconSettings:
                        Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)RM.GetObject(devicePrefix + "_Settings_16", CI));
                        break;
                    case BaseLoggerIconIndexKey.LargeIcon:
                        Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)RM.GetObject(devicePrefix + "_32", CI));
                        argIsLarge = true;
                        break;
                    case BaseLoggerIconIndexKey.LargeIconBusy:
                        Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)RM.GetObject(devicePrefix + "_Busy_32", CI));
                        argIsLarge = true;
                        break;
                    case BaseLoggerIconIndexKey.LargeIconSettings:
                        Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)RM.GetObject(devicePrefix + "_Settings_32", CI));
                        argIsLarge = true;
                        break;
                }
            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + tag, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.LoggerDriverError, true, false);
            }
        }

        /// <summary>
        /// Fills five columns for every icon key, one per device prefix. Each index is the last
        /// position of the list SetIcon used, so every SetIcon call must append exactly one image.
        /// </summary>
        public override void SetIconIndices()
        {
            string tag = "";
            try
            {
                tag = " : " + LoggerName;

                bool IsLarge;
                for (int i = 0; i < IconIndices.Length; i++)
                {
                    IconIndices[i] = new int[5];
                    for (int j = 0; j < IconIndices[i].Length; j++)
                    {
                        IsLarge = false;
                        SetIcon((BaseLoggerIconIndexKey)i, j, ref IsLarge);
                        if (IsLarge)
                        {
                            IconIndices[i][j] = Preferences.PrefsSingleton.ImageListIconsLarge.Images.Count - 1;
                        }
                        else
                        {
                            IconIndices[i][j] = Preferences.PrefsSingleton.ImageListIcons.Images.Count - 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + tag, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.LoggerDriverError, true, false);
            }
        }

        /// <summary>
        /// Chooses the image column with the same product-type mapping as GetIconIndex.
        /// </summary>
        public override int GetImageIndex(BaseLoggerImageIndexKey argImageIndicesKey)
		{
            int index = ImageIndices[(int)argImageIndicesKey][0];

			switch(m_ProductType)
			{

				case 1:
                    index = ImageIndices[(int)argImageIndicesKey][1];
					break;
				case 2:
				case 3:
                    index = ImageIndices[(int)argImageIndicesKey][3];
					break;
				case 5:
				case 6:
                    index = ImageIndices[(int)argImageIndicesKey][2];
					break;
				case 129:
                    index = ImageIndices[(int)argImageIndicesKey][4];
					break;
				default:
                    if (Preferences.PrefsSingleton.OemVersion == OemKey.Omega)
                    {
                        index = ImageIndices[(int)argImageIndicesKey][4];
                    }
					break;
			}
            return index;
        }
        public override int GetImageIndex(BaseLoggerImageIndexKey argImageIndicesKey, int argDeviceIndex)
		{
            return ImageIndices[(int)argImageIndicesKey][argDeviceIndex];
        }
        /// <summary>
        /// Fills five columns per image key. SetImage reports whether it appended to the logo list
        /// or the driver list, and the index is the last position of that list.
        /// </summary>
        public override void SetImageIndices()
        {
            try
            {
                bool isLogo;
                for (int i = 0; i < ImageIndices.Length; i++)
                {
                    ImageIndices[i] = new int[5];
                    for (int j = 0; j < ImageIndices[i].Length; j++)
                    {
                        isLogo = false;
                        SetImage((BaseLoggerImageIndexKey)i, j, ref isLogo);
                        if (isLogo)
                        {
                            ImageIndices[i][j] = Preferences.PrefsSingleton.ImageListDriverLogos.Images.Count - 1;
                        }
                        else
                        {
                            ImageIndices[i][j] = Preferences.PrefsSingleton.ImageListDrivers.Images.Count - 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.LoggerDriverError, true, false);
            }
        }

        /// <summary>
        /// Builds the editable connection settings as XML: cable type with its allowed options,
        /// block size, inter-character spacing and retries. The text is parsed and reserialised, so
        /// localized text that breaks the markup raises and the unparsed string is returned from
        /// the catch.
        /// </summary>
        public override string GetLoggerInfo()
        {
            string retVal = "";
            string InterfaceStr, PossibleStr;
            string InterCharSpacingStr;

            try
            {
                PossibleStr = "IC-101|RFA";
                if (m_InterfaceType == enumInterfaceType.Interface_IC101)
                    InterfaceStr = "IC-101";
                else
                    InterfaceStr = "RFA";
                if (m_InterCharSpacing == true)
                    InterCharSpacingStr = "1";
                else
                    InterCharSpacingStr = "0";
                string[] formattingStrings = {
                    "<LoggerInfo Header=\"", 
                    RM.GetString("LoggerInfoHeader", CI),
                    "\" Prompt=\"",
                    RM.GetString("LoggerInfoPrompt", CI),
                    "\"><CableType Header=\"",
                    RM.GetString("CableType", CI),
                    "\" Prompt=\"",
                    RM.GetString("CableTypePrompt", CI),
                    "\" Options=\"",
                    PossibleStr,
                    "\">",
                    InterfaceStr,
                    "</CableType>\r\n<BlockSize Header=\"",
                    RM.GetString("BlockSize", CI),
                    "\" Prompt=\"",
                    RM.GetString("BlockSizePrompt", CI),
                    "\">",
                    String.Format("{0}", this.m_BlockSize),
                    "</BlockSize>\r\n<InterCharSpacing Header=\"",
                    RM.GetString("InterCharSpacing", CI),
                    "\" Prompt=\"",
                    RM.GetString("InterCharSpacingPrompt", CI),
                    "\" Options=\"False|True\">",
                    InterCharSpacingStr,
                    "</InterCharSpacing><Retries Header=\"",
                    RM.GetString("Retries", CI),
                    "\" Prompt=\"",
                    RM.GetString("RetriesPrompt", CI),
                    "\">",
                    String.Format("{0}", this.m_Retries),
                    "</Retries></LoggerInfo>"
                    };
                retVal = String.Concat(formattingStrings); 
                XmlDocument doc = new XmlDocument();
               doc.LoadXml(retVal);
                retVal = doc.OuterXml;

                return retVal;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " GetLoggerInfo", ex.Message, OutputKey.LoggerDriverError);
                return retVal;
            }

        }
        /// <summary>
        /// Defaults are restored first (IC-101 cable, 5 retries, block size 3000, no spacing, not
        /// network mode), and then any matching child of the root element overrides them. An
        /// unknown cable text keeps IC-101, and a number that fails to parse leaves later fields at
        /// their defaults.
        /// </summary>
        public override void SetLoggerInfo(string newVal)
        {
            try
            {
                m_InterfaceType = enumInterfaceType.Interface_IC101;
                m_Retries = 5;
                m_BlockSize = 3000;
                m_InterCharSpacing = false;
				m_IsNetworkMode = false;

                XmlDocument XmlDoc = new XmlDocument();
                XmlDoc.LoadXml(newVal);

                if(XmlDoc.HasChildNodes ) 
                {
                    XmlNode RootNode = XmlDoc.ChildNodes[0];

                    for(int i = 0; i < RootNode.ChildNodes.Count; i++) 
                    {
                        XmlNode ChildNode = RootNode.ChildNodes[i];
                        if(ChildNode.Name == "CableType") 
                         {
                             if(ChildNode.InnerText == "IC-101") 
                                 m_InterfaceType = enumInterfaceType.Interface_IC101;
                             else if(ChildNode.InnerText == "RFA") 
                                 m_InterfaceType = enumInterfaceType.Interface_RFA;
                         }
                        else if(ChildNode.Name == "BlockSize") 
                        {
                            m_BlockSize = Int32.Parse(ChildNode.InnerText);
                        }
                        else if(ChildNode.Name == "InterCharSpacing") 
                        {
                            if(ChildNode.InnerText == "1") 
                                m_InterCharSpacing = true;
                            else
                                m_InterCharSpacing = false;
                        }
                        else if(ChildNode.Name == "Retries") 
                        {
                            m_Retries = Int32.Parse(ChildNode.InnerText);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
				Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " SetLoggerInfo", ex.Message, OutputKey.LoggerDriverError);
			}
		}

        /// <summary>
        /// Reads one realtime value per channel. Each reply's second character is scaled by the
        /// channel's FactSpan and FactZero, which ParseStatus sets to 1 and 0. Success is judged by
        /// the last channel's result only, and the returned array holds one value per channel read.
        /// </summary>
        public override ushort[] GetRawValueAllChannels()
        {
            ushort[] retVal = new ushort[0];

            try
            {
                // Two slots cover the one- or two-channel range that ParseStatus allows for
                // m_NumOfChannels.
                ushort[] raw = new ushort[2];
                char[] setBuff = new char[20];
                char[] recBuff;
                int bufOffset = 0;
                int bytesToReceive;
                bool res = false;

                this.UpdateConnProperties();

                int i;
                for(i = 0; i < m_NumOfChannels; i++) 
                {

                    bytesToReceive = m_Protocol.GetRealtimeCmd(ref setBuff, i, ref bufOffset);
                    // On non-RFA interfaces the reply carries bufOffset extra leading characters.
                    // The buffer is enlarged here and the characters are shifted out after a good
                    // contact.
                    if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
                        bytesToReceive += bufOffset;

                    recBuff = new char[bytesToReceive];

                    // Contact logger with send buffer and receive buffer
					int j;
                    for(j = 0;j < m_Retries;j++)
                    {
                        res = BConnection.Contact(ref setBuff, bufOffset, ref recBuff, ref bytesToReceive);
                        if (res == true) 
                        {
                            if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
                            {
                                bytesToReceive -= bufOffset;
                                Array.Copy(recBuff, bufOffset, recBuff, 0, bytesToReceive);
                            }
                            // A bad checksum retries the same channel; a failed contact also
                            // consumes one of the m_Retries attempts.
                            if(!m_Protocol.CheckCheckSum(ref recBuff, bytesToReceive)) 
                                continue;
                            
                            ushort x = (ushort)recBuff[1];
                            double d = x;
                            d = (ushort)((d * ((CJTNChannel)Channels[i]).FactSpan) + ((CJTNChannel)Channels[i]).FactZero);
                            x = (ushort)Math.Round(d);
                            raw[i] = x;
                            ((CJTNChannel)Channels[i]).RawValue = (ushort)raw[i];
                            break;
                        }
                    }
                    // Pauses 200 ms after each channel, including the last.
                    Thread.Sleep(200);
                }


                if(res == true) 
                {
                    retVal = new ushort[i];
                    Array.Copy(raw, 0, retVal, 0, i);                   
                    return retVal;
                }
                
                Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " GetRealtimeRaw", RM.GetString("ContactFailure", CultureInfo.InvariantCulture), RM.GetString("ContactFailure", CI), OutputKey.LoggerDriverError);
                return retVal;

            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " GetRealtimeRaw", ex.Message, OutputKey.LoggerDriverError);
                return retVal;
            }
        }
        /// <summary>
        /// Both the status control and an open setup form are refreshed, but only when a logger
        /// display exists.
        /// </summary>
        public override void RefreshRealtime()
        {
			if(this.LoggerDisplay != null)
							
			{
				if(((JTNLoggerDisplay)this.LoggerDisplay).LoggerStatusUC != null)
				{
					((JTNLoggerDisplay)this.LoggerDisplay).LoggerStatusUC.UpdateRealtime();
				}
				if(this.m_SetupGUI != null)
				{
					this.m_SetupGUI.UpdateRealtime();
				}
			}
        }
        public override String GetWorkingDescription()
        {
            try
            {
                if (m_InterfaceType == enumInterfaceType.Interface_IC101)
                    return m_DescFromDB;
                else
                    return m_DescFromDB + " RFA";
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + this.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.LoggerDriverError, true, false);
                return "";
            }
        }

		/// <summary>
		/// newVal must hold at least one entry per channel, taken in channel order.
		/// </summary>
		public override void SetEngStringAllChannels(string[] newVal)
		{
			int index = 0;
			for(int i = 0; i < Channels.Count;i++)
			{
				((CJTNChannel)Channels[i]).EngString = newVal[index++];
			}
		}
		public override void SetEngValueAllChannels(double[] newVal)
		{
			int index = 0;
			for(int i = 0; i < Channels.Count;i++)
			{
				((CJTNChannel)Channels[i]).EngValue = newVal[index++];
			}
			if(this.LoggerDisplay != null)
				if(((JTNLoggerDisplay)this.LoggerDisplay).LoggerStatusUC != null)
				{
					((JTNLoggerDisplay)this.LoggerDisplay).LoggerStatusUC.UpdateRealtime();
				}
		}


        /// <summary>
        /// The serial number is checked against the stored one first, so setup never goes to a
        /// different logger on the same connection. After that the setup frame, the name and each
        /// channel's record are written in turn, and the status is read again. A checksum failure
        /// on any write ends the method with false at once, without a retry.
        /// </summary>
        public override bool SetupLogger()
        {
            try
            {
                char[] setBuff = new char[100];
                char[] recBuff;
                int bufOffset = 0, bytesToReceive;
                bool res = false;

				string sn = this.GetLoggerSN();

				// GetLoggerSN returns an empty string on contact or checksum failure, so that case
				// counts as a mismatch as well.
				if(sn.Length == 0 || sn != this.m_SerialNumber)
				{
					Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " SetupLogger", RM.GetString("SNUnmatch", CultureInfo.InvariantCulture), RM.GetString("SNUnmatch", CI), OutputKey.LoggerDriverError);
					return false;
				}

                this.UpdateConnProperties();

                MakeSetupString(ref setBuff);
                
                // setBuff already holds the 8 setup characters from MakeSetupString; GetSetupCmd
                // wraps them into the command in place and returns the reply length.
                bytesToReceive = m_Protocol.GetSetupCmd(ref setBuff, ref bufOffset);
                if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
                    bytesToReceive += bufOffset;

                recBuff = new char[bytesToReceive];

                // Contact logger with send buffer and receive buffer
                for(int i=0;i<m_Retries;i++)
                {
					if (IsCancelRetries == true) 
						return false;

                    res = BConnection.Contact(ref setBuff, bufOffset, ref recBuff, ref bytesToReceive);
                    if(res == true) 
                        break;
                }

				if (IsCancelRetries == true) 
					return false;
				else if (res == false) 
					return false;

				if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
				{
					bytesToReceive -= bufOffset;
					Array.Copy(recBuff, bufOffset, recBuff, 0, bytesToReceive);
				}
					
				if(!m_Protocol.CheckCheckSum(ref recBuff, bytesToReceive)) 
                {
					return false;
				}
				
		
                // Make Description
				setBuff = new char[100];

				// The name must fit in the 100-character buffer, or CopyTo throws and the catch
				// returns false. Unused slots stay 0.
				m_EditableDescription.CopyTo(0, setBuff,0, m_EditableDescription.Length);

                bytesToReceive = m_Protocol.GetWriteNameCmd(ref setBuff, ref bufOffset);
                if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
                    bytesToReceive += bufOffset;

                recBuff = new char[bytesToReceive];

                // Contact logger with send buffer and receive buffer
                for(int i=0;i<m_Retries;i++)
                {
					if (IsCancelRetries == true) 
						return false;

					res = BConnection.Contact(ref setBuff, bufOffset, ref recBuff, ref bytesToReceive);
                    if(res == true) 
                        break;
                }

				if (IsCancelRetries == true) 
					return false;
				else if (res == false) 
					return false;
					
				if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
				{
					bytesToReceive -= bufOffset;
					Array.Copy(recBuff, bufOffset, recBuff, 0, bytesToReceive);
				}
					

				if(!m_Protocol.CheckCheckSum(ref recBuff, bytesToReceive)) 
				{
					return false;
				}


				// Two channels at 29 characters each use 58 of these 100 slots.
				char[] advanceBuff = new char[100];
				GetAdvancedSetupString(ref advanceBuff);
				if (!AdvanceSetupLogger(ref advanceBuff, m_NumOfChannels))
				{
					return false;
				}


                // update logger info
                string status = "";
                // Reading the status again means the properties and the generated XML reflect what
                // the logger actually stored, not what was sent.
                BaseContactResultKey info = this.GetStatusXML(ref status);
                if (info != BaseContactResultKey.Success) return false;

                if (status.Length == 0)
                {
                    return false;
                }

                LoggerStatusUpdatedArgs args = new LoggerStatusUpdatedArgs();
                args.LoggerName = this.LoggerName;
                args.StatusXML = status;

                // Rebuilds the file frame from the new status XML before the visible controls are
                // refreshed.
                this.StatusUpdated(args);

                // refresh logger display
                if (this.LoggerDisplay != null)
                {
                    if (((JTNLoggerDisplay)this.LoggerDisplay).LoggerStatusUC != null) ((JTNLoggerDisplay)this.LoggerDisplay).LoggerStatusUC.UpdateControls(false);
                    if (this.m_SetupGUI != null) this.m_SetupGUI.UpdateControls(this);
                }
				return true;	

            }

            catch (Exception ex)
            {
				if(IsCancelRetries == false)
					Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " SetupLogger", ex.Message, OutputKey.LoggerDriverError);
                return false;
            }
        }
        /// <summary>
        /// Parsing the saved frame again restores every property to the values last read from the
        /// logger and rebuilds the channel list. Because a serial number is already known,
        /// ParseStatus also contacts the logger to compare it.
        /// </summary>
        public override void CancelSetup()
        {
            try
            {
                if (this.m_StatusBuff != null)
                {
                    ParseStatus(ref this.m_StatusBuff);
                }
            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + " : " + this.LoggerName, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.LoggerDriverError, true, false);
            }
        }
        /// <summary>
        /// The help topic starts from the logger type, and a non-empty tag from the database
        /// replaces it. The topic is shown over the setup form's parent when that form is open,
        /// otherwise over the status control's parent; nothing is shown without a logger display.
        /// </summary>
        public override void ShowHelp()
        {
            string helpname = "";

            switch (this.m_LoggerType)
            {
                case 801:
                    helpname = RM.GetString("JRLoggerShowHelp", CI);
                    break;
                case 802:
                case 803:
                    helpname = RM.GetString("NautilusLoggerShowHelp", CI);
                    break;
                case 805:
                case 806:
                    helpname = RM.GetString("TRHLoggerShowHelp", CI);
                    break;
                default:
                    helpname = RM.GetString("JRLoggerShowHelp", CI);
                    break;
            }

            try
            {
                if (m_HelpTag.Length > 0)
                    helpname = m_HelpTag;


                if (this.LoggerDisplay == null) return;

                if (this.m_SetupGUI != null)
                {
                    Help.ShowHelp(this.m_SetupGUI.Parent, m_HelpProvider.HelpNamespace, helpname);
                    return;
                }

                if (((JTNLoggerDisplay)this.LoggerDisplay).LoggerStatusUC != null)
                {
                    Help.ShowHelp(((JTNLoggerDisplay)this.LoggerDisplay).LoggerStatusUC.Parent, m_HelpProvider.HelpNamespace, helpname);
                    return;
                }
            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " ShowHelp", ex.Message, OutputKey.LoggerDriverError);
            }
        }

        /// <summary>
        /// One setup control is reused across calls until SetupGUIClosed clears it. The control is
        /// hidden while it is resized and filled, and it is attached to the parent last.
        /// </summary>
        public override bool ShowSetupGUI(Control parentfrm, System.Drawing.Rectangle bound)
        {
            try
            {
                if (this.m_SetupGUI == null)
                {
                    this.m_SetupGUI = new JR_TRH_NAUTILUSSetupGUI2();
                }

                m_SetupGUI.Visible = false;
                m_SetupGUI.Dock = DockStyle.Fill;
                m_SetupGUI.Bounds = bound;
                m_SetupGUI.UpdateControls(this);
                m_SetupGUI.AutoScroll = true;
                m_SetupGUI.Visible = true;

                m_SetupGUI.Parent = parentfrm;
                return true;
            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " ShowSetupGUI", ex.Message, OutputKey.LoggerDriverError);
                return false;
            }
        }


        /// <summary>
        /// The status control is created, sized from bound and attached only on the first call;
        /// later calls only refresh its contents. The parent is sized from the stored
        /// StatusGUICoordinate, not from bound.
        /// </summary>
        public override bool ShowStatusGUI(Control parentfrm, System.Drawing.Rectangle bound)
        {
            try
            {
                if (this.LoggerDisplay != null)
                {
                    JTNLoggerDisplay display = (JTNLoggerDisplay)this.LoggerDisplay;
                    if (display.LoggerStatusUC == null)
                    {
                        display.LoggerStatusUC = new JR_TRH_NAUTILUSStatusGUI2(this);
                        display.LoggerStatusUC.Bounds = bound;
                        display.LoggerStatusUC.UpdateControls(true);
                        display.LoggerStatusUC.AutoScroll = true;
                        display.LoggerStatusUC.Visible = true;
                        display.LoggerStatusUC.Refresh();
                        display.LoggerStatusUC.Parent = parentfrm;
                        parentfrm.Height = this.m_StatusGUICoordinate.Height;
                        parentfrm.Width = this.m_StatusGUICoordinate.Width;
                        parentfrm.Refresh();
                    }
                    else
                    {
                        display.LoggerStatusUC.UpdateControls(false);
                    }
                    return true;
                }
                return false;
            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " ShowStatusGUI", ex.Message, OutputKey.LoggerDriverError);
                return false;
            }
        }

        /// <summary>
        /// Fresh status is read first, so the chip ranges are built from the logger's current write
        /// position. The download then runs on a background thread at highest priority, and this
        /// method returns as soon as the thread starts.
        /// </summary>
        public override bool StartBackupData()
        {
            try
            {
                m_ChipList.Clear();

                DateTime start, end;

				BaseContactResultKey res = this.UpdateStatusFromLogger();

				if(res == BaseContactResultKey.Fail || res == BaseContactResultKey.LoggerSNUnmatch)
					return false;

                m_CancelBackupData = false;

                if (m_NumActive == 0)
                {
					Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " StartBackupData", RM.GetString("NoActive", CultureInfo.InvariantCulture), RM.GetString("NoActive", CI), OutputKey.LoggerDriverError);
					return false;
				}
				// The backup window covers the whole recorded span, in both UTC and local form.
				this.TimeBackupStart    = this.TimeStart;
				this.TimeBackupEnd      = this.TimeEnd;
				this.m_JR_TRH_NautilusBackupStartTime = this.m_FirstTime;
				this.m_JR_TRH_NautilusBackupEndTime   = this.m_LastTime;

                start = this.TimeStart;
                end = this.TimeEnd;

                double time, klength;

				TimeSpan span = end.Subtract(start);

				// Less than one sample interval between first and last reading means there is
				// nothing to download.
				if( span.TotalSeconds < this.SampleRate) 
					return false;
				
				time = 0;

                klength = span.TotalSeconds + this.SampleRate;

                klength /= SampleRate;
				klength *= m_NumActive;

                if( ((klength-time)/this.m_NumActive) == 0) 
					return false;
				
				
                int startaddress = 0;
                int flash_offset = this.m_ReservedOffset;
				// These locals take copies of the fields under the same names, so the range code
				// below works on a snapshot.
				int	m_SaveAddress = this.m_SaveAddress;
				int m_NumOfChips = this.m_NumOfChips;
                int m_CurChip = this.m_CurChip;
				// With full memory, the written part of the current chip is listed first, from
				// address 0 (the reserved offset on chip 0) up to m_SaveAddress, followed by every
				// lower chip in full down to chip 0. Example: current chip 1, save address 500 and
				// offset 128 give (1, 0..500) and then (0, 128..32768).
				if(m_MemoryFull)
				{
                    if (m_CurChip == 0)
                    {
                        CJTNBackUpData backData = new CJTNBackUpData();
                        backData.Chip = 0;
                        backData.StartAddress = flash_offset;
                        backData.EndAddress = m_SaveAddress;
                        m_ChipList.Add(backData);
                    }
                    else
                    {
                        CJTNBackUpData backData = new CJTNBackUpData();
                        backData.Chip = m_CurChip;
                        backData.StartAddress = 0;
                        backData.EndAddress = m_SaveAddress;
                        m_ChipList.Add(backData);
                        for (int i = m_CurChip - 1; i >= 0; i--)
                        {
                            if (i == 0)
                                startaddress = flash_offset;
                            backData = new CJTNBackUpData();
                            backData.Chip = i;
                            backData.StartAddress = startaddress;
                            backData.EndAddress = 32768;
                            m_ChipList.Add(backData);
                            startaddress = 0;
                        }
                    }
				}

				// Every case then adds the space from m_SaveAddress to 32768 on the current chip,
				// and each higher chip in full, starting from the last chip. Example: 3 chips,
				// current chip 1, save address 1000 give (2, 0..32768) and then (1, 1000..32768).
				int lastchip = m_NumOfChips - 1;
				startaddress = 0;

				for(int i = lastchip ; i >= m_CurChip; i--)
				{
                    CJTNBackUpData backData = new CJTNBackUpData();
                    backData.Chip = i;
                    if (i == m_CurChip)
                    {
                        backData.StartAddress = m_SaveAddress;
                    }
                    else
                    {
                        backData.StartAddress = startaddress;
                    }
                    backData.EndAddress = 32768;
                    m_ChipList.Add(backData);
                }
                
                // In uncompressed mode a zero count stops the backup; compressed backups go on and
                // count the readings as they decode them.
                if(this.NumberOfReadings==0 && this.IsDataCompressed==false)
                {
					Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " StartBackupData", RM.GetString("NoEnoughReadings", CultureInfo.InvariantCulture), RM.GetString("NoEnoughReadings", CI), OutputKey.LoggerDriverError);
					return false;
				}

				// The expected reading count, carried in every progress event.
				this.m_BackupReadings = this.NumberOfReadings;
				this.m_FullBackup = true;

                m_backupthread = new Thread(new ThreadStart(BackupTask));
				m_backupthread.IsBackground = true;
				m_backupthread.Priority = ThreadPriority.Highest;

				m_backupthread.Start();
				return true;

            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " StartBackupData", ex.Message, OutputKey.LoggerDriverError);
                return false;
            }

        }
		/// <summary>
		/// Downloads only the readings between starttime and endtime. The request is clamped to the
		/// recorded span and aligned to the sample grid. The newest characters after endtime are
		/// skipped in RAM first and then in flash, and ranges covering the requested length are
		/// collected and reversed. The thread is not a background thread, so it keeps the process
		/// alive until it finishes.
		/// </summary>
		public override bool StartBackupData(DateTime starttime, DateTime endtime)
		{
            try
            {
                m_ChipList.Clear();

                double n;
				BaseContactResultKey res = this.UpdateStatusFromLogger();

				if(res == BaseContactResultKey.Fail || res == BaseContactResultKey.LoggerSNUnmatch)
					return false;

                DateTime start, end, btime, etime;
                start = this.TimeStart;
                end = this.TimeEnd;

                btime = starttime;
                etime = endtime;

                m_CancelBackupData = false;

                if (m_NumActive == 0)
                {
					return false;
				}

                // Requires at least one reading per active channel.
                if (this.NumberOfReadings / this.m_NumActive == 0)
                    return false;

                int flash_offset = this.m_ReservedOffset;
                int m_SaveAddress = this.m_SaveAddress;
                int m_NumOfChips = this.m_NumOfChips;
                int m_CurChip = this.m_CurChip;


                // The first clamp keeps the request inside the TimeStart to TimeEnd span that
                // ParseStatus set.
                if (btime < start)
                    btime = start;


                if (btime >= end)
                    return false;


                if (etime < btime)
                    return false;

                if (etime > end)
                    etime = end;

                // Each bound is rounded down to a whole number of sample intervals after
                // TimeStart. Example: start 10:00:00, rate 60 s and btime 10:05:30 give 330 s, a
                // remainder of 30, and a btime of 10:05:00.
                int time = (int)((btime.Ticks - start.Ticks) / 10000000);
                int over = time % (int)this.SampleRate;

				if(over != 0)
                    btime = btime.AddSeconds(-over);

                time = (int)((etime.Ticks - start.Ticks) / 10000000);
				over = time % (int)this.SampleRate;

				if(over != 0)
                    etime = etime.AddSeconds(-over);

				// If rounding makes the end fall on or before the beginning, the end is pushed one
				// interval past it so at least two samples are covered.
				if(etime.Ticks <= btime.Ticks)
                    etime = btime.AddSeconds(SampleRate);

                // The clamps run again because rounding and the push above can move the bounds
                // outside the span.
                if (btime < start)
                    btime = start;


                if (btime >= end)
                    return false;


                if (etime < btime)
                    return false;

                if (etime > end)
                    etime = end;

                TimeSpan span = etime.Subtract(btime);
				if( span.TotalSeconds < this.SampleRate) 
					return false;



                /// New Scheme Start
				
				double  stime;
                double  to_db;
				double  length;

                long k;

                // stime becomes the number of stored characters written after etime: whole
                // intervals from etime to TimeEnd, times the active channel count. Example: 600 s
                // at 60 s with one channel gives 10.
                stime = (double)(end.Ticks - etime.Ticks) / 10000000;
				n = (double)stime / this.SampleRate;

				k = (long)n;
				stime = k * (long)m_NumActive;
				// Cleared first so that an earlier ranged backup's tail is not reused.
				m_RamSizeforPartial = 0;
				// When RAM holds more characters than are to be skipped, the surplus at the end of
				// m_Ram is appended later and stime is left as it is. Otherwise the RAM characters
				// are deducted before flash is counted. Example: stime 10 and m_RamSize 4 leave 6
				// to skip in flash.
				if(m_RamSize > stime)
                {
                    m_RamSizeforPartial = (int)(m_RamSize - stime);
				}
				else
                {
                    stime -= m_RamSize;
				}


                int startchip=0, startaddress=0;


				// The first range starts stime characters above m_SaveAddress on the current chip
				// when it fits there. Example: save address 1000 and 6 to skip give start address
				// 1006.
				if(stime < 32768 - m_SaveAddress)
				{
                    startchip = m_CurChip;
                    startaddress = (int)(m_SaveAddress + stime);
				}
				else
				{
                    // Otherwise the overflow moves to the next chip, wrapping from the last chip
                    // to chip 0. Chip 0 addresses are shifted up by the reserved offset.
                    to_db = stime - (32768 - m_SaveAddress);
                    startchip = m_CurChip;
                    if (to_db < 32768)
                    {

                        if (m_NumOfChips == 1)
                            startchip = m_CurChip;
                        else
                        {
                            if ((startchip + 1) >= m_NumOfChips)
                                startchip = 0;
                            else
                                startchip++;

                        }
                        if (startchip == 0)
                        {
                            startaddress = (int)to_db + flash_offset;
                        }
                        else
                        {

                            startaddress = (int)to_db;
                        }
                    }
                    else
                    {
                        // For an overflow of a full chip or more, the loop steps one chip for
                        // every 32768 characters. The start address is updated only while the
                        // remaining count is still above 0.
                        while (to_db >= 0)
                        {
                            if (m_NumOfChips == 1)
                                startchip = m_CurChip;
                            else
                            {
                                if ((startchip + 1) >= m_NumOfChips)
                                    startchip = 0;
                                else
                                    startchip++;

                            }
                            if (to_db > 0)
                            {
                                if (startchip == 0)
                                {
                                    startaddress = (int)to_db + flash_offset;
                                }
                                else
                                {

                                    startaddress = (int)to_db;
                                }
                            }

                            to_db -= 32768;


                        }
                    }
                }

				// With two channels each reading takes a character pair, so an odd start is moved
				// down to keep the pairs aligned.
				if(m_NumActive ==2 && startaddress %2 ==1)
					startaddress -= 1;

                // length is the number of characters to read: whole intervals from btime to etime
                // inclusive, times the active channels. Example: 3000 s at 60 s with one channel
                // gives 51, so the first case yields the range 1006..1057.
                length = (double)(etime.Ticks - btime.Ticks) / 10000000 + SampleRate;
                n = (double)length / this.SampleRate;
                k = (long)n;

                length = k * (long)this.m_NumActive;

				int chip, end_address;
				chip=0; 
				end_address=0;
				uint  cal_readings ;

				// cal_readings adds up the size of every range added, and it becomes the expected
				// reading count below.
				if(length < 32768- startaddress)
				{
					chip = startchip;
                    end_address = (int)(startaddress + length);
                    CJTNBackUpData backData = new CJTNBackUpData();
                    backData.Chip = chip;
                    backData.StartAddress = startaddress;
                    backData.EndAddress = end_address;
                    cal_readings = (uint)(backData.EndAddress - backData.StartAddress);
                    this.m_ChipList.Add(backData);
				}
				else
				{
                    // A request that crosses the end of the chip takes the rest of it, then
                    // continues on the next chip, wrapping to chip 0 at the reserved offset, for
                    // the remaining to_db characters.
                    to_db = length - (32768 - startaddress);
                    chip = startchip;
                    CJTNBackUpData backData = new CJTNBackUpData();
                    backData.Chip = chip;
                    backData.StartAddress = startaddress;
                    backData.EndAddress = 32768;
                    cal_readings = (uint)(backData.EndAddress - backData.StartAddress);
                    this.m_ChipList.Add(backData);
					if( to_db < 32768)
					{
                        if (m_NumOfChips == 1)
                            chip = startchip;
                        else
                        {
                            if ((chip + 1) >= m_NumOfChips)
                                chip = 0;
                            else
                                chip++;
                        }

						end_address = (int)to_db;
                        backData = new CJTNBackUpData();
                        backData.Chip = chip;
						if(backData.Chip == 0)
                            backData.StartAddress = flash_offset;
                        else
                            backData.StartAddress = 0;
                        backData.EndAddress = end_address;
						
                        cal_readings += (uint)(backData.EndAddress - backData.StartAddress);
                        this.m_ChipList.Add(backData);
					}
					else
					{
						// Longer requests add full chips while more than one chip's worth remains,
						// and then a last partial range whose end is measured from that chip's
						// start address.
						chip = startchip;
                        while (to_db >= 0)
                        {

                            if ((chip + 1) >= m_NumOfChips)
                                chip = 0;
                            else
                                chip++;
                            if ((to_db - 32768) > 0)
                            {
                                backData = new CJTNBackUpData();
                                backData.Chip = chip;
                                if (backData.Chip == 0)
                                    backData.StartAddress = flash_offset;
                                else
                                    backData.StartAddress = 0;
                                backData.EndAddress = 32768;

                                cal_readings += (uint)(backData.EndAddress - backData.StartAddress);
                                m_ChipList.Add(backData);
                            }
                            else
                            {
                                backData = new CJTNBackUpData();
                                end_address = (int)to_db;
                                backData.Chip = chip;
                                if (backData.Chip == 0)
                                    backData.StartAddress = flash_offset;
                                else
                                    backData.StartAddress = 0;

                                backData.EndAddress = (int)end_address + backData.StartAddress;
                                cal_readings += (uint)(backData.EndAddress - backData.StartAddress);
                                m_ChipList.Add(backData);
                            }

                            to_db -= 32768;
                        }
                    }
                }
				
				// Reversed so that BackupBlock reads the ranges in the opposite order to the one
				// they were built in.
				m_ChipList.Reverse();

                // The flash characters in range plus the RAM tail to append.
                m_BackupReadings = (uint)(cal_readings + m_RamSizeforPartial);

                /// New Scheme End



                m_JR_TRH_NautilusBackupStartTime = btime.ToLocalTime();
                m_JR_TRH_NautilusBackupEndTime = etime.ToLocalTime();
            
                TimeBackupStart = btime;
				TimeBackupEnd = etime;

                // A fresh status with no readings at all still cancels the backup before the
                // thread starts.
                if (this.NumberOfReadings == 0)
                {
					Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " StartBackupData", RM.GetString("NoEnoughReadings", CultureInfo.InvariantCulture), RM.GetString("NoEnoughReadings", CI), OutputKey.LoggerDriverError);
					return false;
				}

				this.m_FullBackup = false;
                m_backupthread = new Thread(new ThreadStart(BackupTask));
				m_backupthread.IsBackground = false;
				m_backupthread.Priority = ThreadPriority.Highest;
				m_backupthread.Start();
				return true;
            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " StartBackupData", ex.Message, OutputKey.LoggerDriverError);
                return false;
            }

		}
        /// <summary>
        /// An existing display is kept unless the caller allows it to be replaced.
        /// </summary>
        public override void SetNewLoggerDisplay(bool isAllowingReplacement)
        {
            try
            {
                if (m_LoggerDisplay == null || isAllowingReplacement)
                {
                    m_LoggerDisplay = new JTNLoggerDisplay(this);
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.LoggerDriverError, true, false);
            }
        }

        #endregion

        #region Internal Member Functions

        /// <summary>
        /// Decodes the joined status frame at fixed offsets. It fills the flags, counters, chip
        /// layout, RAM copy, name, mode, serial number, channel records and product code, and it
        /// derives the first and last reading times. The channel list is rebuilt from scratch, so
        /// it must be called with a complete frame. It returns LoggerSNUnmatch without changing
        /// anything when a known serial number differs from the connected logger's.
        /// </summary>
        internal BaseContactResultKey ParseStatus(ref char[] in_buffer)
        {
			try
			{
				// The first parse, with no serial number known yet, skips this check and learns
				// the number from the frame.
				if(m_SerialNumber.Length > 0)
				{
					string sn = this.GetLoggerSN();

					if(sn.Length == 0 || sn != this.m_SerialNumber)
					{
						Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " ParseStatus", RM.GetString("SNUnmatch", CultureInfo.InvariantCulture), RM.GetString("SNUnmatch", CI), OutputKey.LoggerDriverError);
						return BaseContactResultKey.LoggerSNUnmatch;
					}
				}

				int p=0;
				bool flg = false;
				// The flag bits that are decoded; bits 5 and 6 are not used.
				byte[] flg_bit = new byte[]{0, 1, 2, 3, 4, 7};

				this.Channels.Clear();
				this.IsDirty = false;
				
				// Offsets 0 and 1 hold the rate and interval in units of m_MinimumSampleRate; they
				// are scaled further down once the product type is known.
				this.m_SampleRate = (uint)in_buffer[p++];
				this.m_Interval = (uint)in_buffer[p++];

				this.m_Flag = (byte)in_buffer[p++];

                // Bit 0 means stop when full, a set bit 1 means not spot reading, bit 2 alarm, bit
                // 3 delayed start, bit 4 alarm triggered and bit 7 memory full. Example: flag 0x85
                // gives stop-when-full, spot reading, alarm enabled and memory full.
                for (int i = 0; i <= flg_bit.Length - 1; i++)
                {
					flg = GetBit(this.m_Flag, flg_bit[i]);
					switch(flg_bit[i])
					{
						case 0:
							if(flg == true)
								this.m_IsStopWhenFullMode = true;
							else
								this.m_IsStopWhenFullMode = false;
							break;
						case 1:
							if(flg == true)
								this.m_IsSpotReading = false;
							else
								this.m_IsSpotReading = true;
							break;
						case 2:
							if(flg == true)
								this.m_AlarmEnabled = true;
							else
								this.m_AlarmEnabled = false;
							break;
						case 3:
							if(flg == true)
								this.m_DelayStartEnabled = true;
							else
								this.m_DelayStartEnabled = false;
							break;
						case 4:
							if(flg == true)
								this.m_AlarmTriggered = true;
							else
								this.m_AlarmTriggered = false;
							break;
						case 7:
							if(flg == true)
								this.m_MemoryFull = true;
							else
								this.m_MemoryFull = false;
							break;
					}

				}
				// A wrapped logger is one that has filled its memory and kept recording over old
				// data.
				if(this.m_IsStopWhenFullMode==false && this.m_MemoryFull == true)	
					this.m_Wrap = 1;
				else
					this.m_Wrap =0;
				
				CJTNChannel chan = new CJTNChannel(this);
				
				// Offset 3 is channel 0's realtime raw value; it is copied to the first channel
				// record further down.
				chan.RawValue	= (ushort)in_buffer[p++];

				// Offsets 4 and 5 fill the two leading m_Ram slots, ahead of the RAM bytes.
				m_Ram[0] = (char)in_buffer[p++];
				m_Ram[1] = (char)in_buffer[p++];
				
                // Offsets 6 to 8 form a 24-bit big-endian count. Example: 0x00, 0x01, 0x2C give
                // 300.
                this.m_NumberOfReadings = (uint)in_buffer[p++];
				this.m_NumberOfReadings <<=8;
				this.m_NumberOfReadings += (uint)in_buffer[p++];
				this.m_NumberOfReadings <<=8;
				this.m_NumberOfReadings += (uint)in_buffer[p++];

                // The stored chip count is one less than the real count.
                this.m_NumOfChips = (int)in_buffer[p++];
                this.m_NumOfChips ++;
                this.m_CurChip = (int)in_buffer[p++];

                // Offsets 11 and 12 form the save address, with the top bit of the high byte
                // dropped.
                this.m_SaveAddress = (int)in_buffer[p++];
				this.m_SaveAddress &= 0x7F;
				this.m_SaveAddress <<= 8;
				this.m_SaveAddress += (int)in_buffer[p++];

				// Offsets 13 to 15 form a 24-bit dormant or delay count, in the same units as the
				// sample rate.
				this.m_Dormant = (uint)in_buffer[p++];
				this.m_Dormant <<= 8;
				this.m_Dormant += (uint)in_buffer[p++];
				this.m_Dormant <<= 8;
				this.m_Dormant += (uint)in_buffer[p++];

				// Only stop-when-full mode with full memory keeps the count as dormant time. In
				// every other case it becomes the start delay when delayed start is enabled and
				// dormant is cleared.
				if(this.m_IsStopWhenFullMode == true)
				{
					if(this.m_MemoryFull == true)
					{
						this.m_StartDelay = 0;
					}
					else
					{
						if(this.m_DelayStartEnabled == true) 
							this.m_StartDelay = m_Dormant;
						else
							this.m_StartDelay = 0;
						this.m_Dormant = 0; 
					}
				}
				else
				{
					if(this.m_DelayStartEnabled == true) 
						this.m_StartDelay = m_Dormant;
					else
						this.m_StartDelay = 0;
					this.m_Dormant = 0; 
				}

				// Offsets 16 and 17 are the raw alarm bytes.
				m_chAlarmHighRaw = (byte)in_buffer[p++];
				m_chAlarmLowRaw = (byte)in_buffer[p++];
				// Desription

				m_LoggerName = "";

				m_EditableDescription = "";
				// The 16 name characters come from offset 18. The last 4 slots of this buffer stay
				// 0, so CHDesc2String always finds an end.
				char[] desc = new char[20];	
				Array.Copy(in_buffer, p++,	desc, 0, 16);

				// Path, wildcard and markup characters become spaces, so the name can be placed in
				// file names and XML.
				for(int i=0; i < desc.Length; i++)
				{

					if(desc[i] == '?' )
						 desc[i] = (char)0x20;
					if(desc[i] == '\\')
						 desc[i] = (char)0x20;
					if(desc[i] == '*' )
						 desc[i] = (char)0x20;
					if(desc[i] == '\"')
						 desc[i] = (char)0x20;
					if(desc[i] == '<' )
						 desc[i] = (char)0x20;
					if(desc[i] == '>' )
						 desc[i] = (char)0x20;
					if(desc[i] == '|' )
						 desc[i] = (char)0x20;
					if(desc[i] == '/' )
						 desc[i] = (char)0x20;
					if(desc[i] == ';' )
						 desc[i] = (char)0x20;
					if(desc[i] == ':' )
						 desc[i] = (char)0x20;

				}

  				m_EditableDescription = this.CHDesc2String(desc);

				// Together with the p++ above, this moves p past the 16 name characters to offset
				// 34.
				p += 15;


                // Offset 34 holds the RAM byte count n. The bytes start at offset 35 and are
                // copied in reverse into m_Ram from slot 2, so the last byte in the frame lands in
                // slot 2.
                this.m_RamSize = (int)in_buffer[p++];
				if (this.m_RamSize > 0)
				{
					int i=2;
					for(int j = this.m_RamSize - 1;j >= 0; j--)
					{
						int k = p + j;
						m_Ram[i] = (char)in_buffer[k]; 
						i++;
					}
					this.m_RamSize+=2;
				}
				else this.m_RamSize = 2;

                // The RAM area takes 8 offsets, 35 to 42, whatever its byte count, so the mode
                // byte is always at offset 43.
                p += 8;
				m_Mode = (byte)in_buffer[p++];
				// Offsets 44 to 46 hold a 24-bit serial number, and offset 47 the version.
				uint serial_number = (uint)in_buffer[p++];
				serial_number <<= 8;
				serial_number += (uint)in_buffer[p++];
				serial_number <<= 8;
				serial_number += (uint)in_buffer[p++];

				m_Version = (byte)in_buffer[p++];

				// A clear mode bit 0 means compressed. A set bit 2 means two channels, and a clear
				// bit 1 means the last RAM reading is removed.
				if(GetBit((byte)m_Mode, 0))
					this.m_IsDataCompressed = false;
				else
					this.m_IsDataCompressed = true;
				if(GetBit((byte)m_Mode, 2))
				{
					this.m_NumOfChannels = 2;
					this.m_NumActive = 2;
				}
				else 
				{
					this.m_NumOfChannels = 1;
					this.m_NumActive = 1;
				}
				// From here on the reading counter counts stored values, so two channels double
				// it.
				this.m_NumberOfReadings *= (uint)this.m_NumOfChannels;
				if(GetBit((byte)m_Mode, 1))
					this.m_RamRemoveLastReading = false;
				else
					this.m_RamRemoveLastReading = true;

				// The RAM bytes are shifted down over the leading slots: by one slot with one
				// channel, or over both with two. m_RamSize shrinks to match, which removes one
				// reading per channel from what backups append.
				if(this.m_RamRemoveLastReading&&(!this.m_IsDataCompressed))
				{
					if(this.m_NumOfChannels == 1)
					{
						this.m_RamSize--;
						Array.Copy(this.m_Ram, 2, this.m_Ram, 1, this.m_RamSize);
					}
					else
					{
						this.m_RamSize-=2;
						Array.Copy(this.m_Ram, 2, this.m_Ram, 0, this.m_RamSize);
					}
				}

				// Channel records start at offset 48 and each takes 34 offsets: equation, four
				// calibration bytes, 4 text characters, high and low alarm words, 16 description
				// characters, 4 skipped characters and the channel type.
				for(int i = 0;i < this.m_NumOfChannels;i++)
				{
					CJTNChannel chan1 = new CJTNChannel(this);
					
					chan1.Equation = (byte)in_buffer[p++];
					// Calibration bytes are centred on 128 in steps of 5/128. Example: 0x90 gives
					// (144 - 128) * 5 / 128 = 0.625, and the full range is -5 to 4.9609375.
					chan1.CalibrationLow	= ((double)((byte)in_buffer[p++] - 128)) * 5 / 128;
					chan1.CalibrationMid	= ((double)((byte)in_buffer[p++] - 128)) * 5 / 128;
					chan1.CalibrationHigh	= ((double)((byte)in_buffer[p++] - 128)) * 5 / 128;
					chan1.CalibrationExt	= ((double)((byte)in_buffer[p++] - 128)) * 5 / 128;
					char[] caliDesc = new char[20];
					Array.Copy(in_buffer, p, caliDesc, 0, 4);
					chan1.CalibrationText = CHDesc2String(caliDesc);

					p+=4;
					UInt32 highAlarm;
					// The alarm limits are 16-bit big-endian words, stored as engineering values
					// without conversion.
					highAlarm	= in_buffer[p++];
					highAlarm	<<=8;
					highAlarm	+= in_buffer[p++];
					chan1.ChannelAlarm.HighAlarmEng	= highAlarm;
					UInt32 lowAlarm;
					lowAlarm		= in_buffer[p++];
					lowAlarm		<<=8;
					lowAlarm		+= in_buffer[p++];
					chan1.ChannelAlarm.LowAlarmEng		= lowAlarm;

					char[] chDesc = new char[20];
					Array.Copy(in_buffer, p, chDesc, 0, 16);
					chan1.Description = CHDesc2String(chDesc);

					p+=16;
					// Span 1 and zero 0 make the realtime and backup scaling leave raw values
					// unchanged.
					chan1.FactZero = 0;
					chan1.FactSpan	= 1;

					p+=4;
					chan1.ChannelType = (ChannelTypeKey)in_buffer[p++];
					// Channel 0 takes the realtime value from offset 3. Its compensation is -1,
					// while channel 1's is 0.
					if(i==0) 
					{
						chan1.RawValue = chan.RawValue;
						chan1.CompensateChannel = -1;
					}
					else
						chan1.CompensateChannel = 0;

					chan1.ChannelNumber = i;
					Channels.Add(chan1);
				}
				// The product code is at the fixed offset 167, which lies in the backup-block part
				// of the joined frame.
				p = 167;

				int org_ID = (int)in_buffer[p++];
				org_ID <<=8;
				org_ID += (int)in_buffer[p++];

				m_ProductType = org_ID;
				// Code 129 is treated as code 1 for the reserved offset and the database lookup,
				// while m_ProductType keeps 129.
				if(m_ProductType == 129)
					org_ID = 1;

				switch (org_ID)
				{
					case 1:
						m_ReservedOffset = 128;
						break;
					case 2:
						m_ReservedOffset = 128;
						break;
					case 3:
						m_ReservedOffset = 128;
						break;
					case 5:
						m_ReservedOffset = 256;
						break;
					case 6:
						m_ReservedOffset = 256;
						break;
					default:
						m_ReservedOffset = 128;
						break;
				}
				// Runs after the channels are built, because the database step may remap channel
				// types. It also runs before the help steps, which key on the logger type it sets.
				this.GetLoggerTypeFromDB(org_ID);
				this.ConfigureHelp(); // Configure the HelpProvider
				this.UpdateHelpFilenameFromDB();

				// The product code must be known before any of the time values can be scaled into
				// seconds.
				m_MinimumSampleRate = m_ProductType==6? 64:8;

				// Example: a stored rate of 15 with a minimum of 8 gives 120 seconds.
				m_SampleRate *= this.m_MinimumSampleRate;
				m_Interval	 *= (uint)this.m_MinimumSampleRate;
				m_Dormant	 *= (uint)this.m_MinimumSampleRate;
				m_StartDelay *= this.m_MinimumSampleRate;

                p = 172;
				
				// A 24-bit serial number of all ones means the real number is stored at offsets
				// 172 to 174.
				if(serial_number == 0xFFFFFF)
				{
                    serial_number = (uint)in_buffer[p++];
					serial_number <<=8;
					serial_number += (uint)in_buffer[p++];
					serial_number <<=8;
					serial_number += (uint)in_buffer[p++];
				}
                this.m_SerialNumber = String.Format("{0}", serial_number);

				// Times are worked out in UTC from now. The last reading is placed rate minus
				// interval seconds before now, and moved back by any dormant time.
				DateTime mytime= DateTime.UtcNow;
				this.m_LastTime = mytime;
				m_LastTime = m_LastTime.AddSeconds(-(this.SampleRate - m_Interval));
				// The first reading lies (readings per channel - 1) intervals before the last.
				// Example: a 60 s rate with 100 readings on one channel puts it 5940 s earlier.
				// Dormant, and full uncompressed memory, use UserCapacity in place of the counter.
				if(m_Dormant > 0)
				{
					m_LastTime = m_LastTime.AddSeconds(-m_Dormant);
					TimeSpan span = new TimeSpan((long)((SampleRate * UserCapacity / m_NumOfChannels - SampleRate) * 10000000));
					m_FirstTime = m_LastTime.Subtract(span);

				}
				else
				{
					if(m_MemoryFull==false)
					{
						TimeSpan span = new TimeSpan((long)((SampleRate * m_NumberOfReadings / m_NumOfChannels - SampleRate) * 10000000));
						// With no readings, the span collapses to a single instant.
						if(this.m_NumberOfReadings>0)
							m_FirstTime = m_LastTime.Subtract(span); 
						else
							m_FirstTime=m_LastTime;

					}
					else
					{

						if(this.m_IsDataCompressed==true)
						{
							TimeSpan span = new TimeSpan((long)((SampleRate * m_NumberOfReadings / m_NumOfChannels - SampleRate) * 10000000));
							m_FirstTime = m_LastTime.Subtract(span); 
						}
						else
						{
							TimeSpan span = new TimeSpan((long)((SampleRate * UserCapacity / m_NumOfChannels - SampleRate) * 10000000));
							m_FirstTime = m_LastTime.Subtract(span); 
						}
							

					}
				}
				
				this.m_SelectedReadings = this.NumberOfReadings;
				this.m_TimeDelayStart = mytime;
                m_DelayStartUTC = mytime;
				
				// With a pending start delay, both first and last times move to now plus that
				// delay.
				if(m_StartDelay > 0)
				{
					this.m_TimeDelayStart = this.m_TimeDelayStart.AddSeconds(m_StartDelay);
					m_FirstTime = this.m_TimeDelayStart;
					m_LastTime  = this.m_FirstTime;
				}

				// The base start and end times are assigned while the values are still UTC; the
				// local copies are converted afterwards.
				TimeEnd = m_LastTime;
				TimeStart = m_FirstTime;

                m_DelayStartUTC = this.m_TimeDelayStart;
                m_LastTime = m_LastTime.ToLocalTime();
				m_FirstTime	= m_FirstTime.ToLocalTime();
				this.m_TimeDelayStart = this.m_TimeDelayStart.ToLocalTime();
                // The database description must be loaded before the editable name is appended to
                // it, and FamilyName must be set before the logger name is built from it.
                ParseLoggerType();
				if(this.m_EditableDescription.Trim().Length>0)
					this.LoggerDescription = this.LoggerDescription	+ " - " + m_EditableDescription;
				m_LoggerName = this.FamilyName + " " + this.m_SerialNumber;
				return BaseContactResultKey.Success;

			}

			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " ParseStatus", ex.Message, OutputKey.LoggerDriverError);
				return BaseContactResultKey.Exception;
			}
        }

        /// <summary>
        /// Copies a column's text into setText only when it is non-empty, and returns whether it
        /// did. A missing column or a null value leaves the default silently; other errors are
        /// shown.
        /// </summary>
        private bool SetTextByOrdinal(ref string setText, string setOrdinal, OleDbDataReader setDataReader)
        {
			bool retVal = false;
            try
            {
                int setInt = setDataReader.GetOrdinal(setOrdinal);
                string txt = setDataReader.GetString(setInt);

                if (txt != null && txt.Length > 0)
                {
                    setText = txt;
					retVal = true;
                }
            }
				// No text was returned, so retain default
			catch (IndexOutOfRangeException)
			{
			}
			catch (InvalidCastException)
			{
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg(m_LoggerName + " SetTextByOrdinal", ex.Message + ", " + ex.Source + ", " + ex.StackTrace + ", " + ex.InnerException, OutputKey.LoggerDriverError);
			}
			return retVal;
        }

        /// <summary>
        /// Looks up the help file and help tag for m_LoggerType. A file name replaces the default
        /// from ConfigureHelp only if the file exists under the help path, and a tag replaces the
        /// topic used by ShowHelp.
        /// </summary>
        private void UpdateHelpFilenameFromDB()
		{
            OleDbCommand m_DBCommand = new OleDbCommand();
			
            try
			{
                m_DBCommand.Connection = Preferences.PrefsSingleton.OpenConnection();

				string HelpFileName	= "";
				string HelpTag		= "";
				m_DBCommand.CommandText = "SELECT * FROM " + "tbl_logger" + " WHERE " + "tbl_logger.LOGGER_ID" + "=?";
				m_DBCommand.Parameters.AddWithValue("LOGGER_ID", m_LoggerType);
				OleDbDataReader DataReader = m_DBCommand.ExecuteReader();
				if(DataReader.HasRows)
				{
					DataReader.Read();
					if(SetTextByOrdinal(ref HelpFileName, "LOGGER_HELP", DataReader))
					{
						HelpFileName = Preferences.PathToHelpFiles() + HelpFileName;

						if(System.IO.File.Exists(HelpFileName))
						{
							this.m_HelpProvider.HelpNamespace = HelpFileName;
						}
					}
					if (SetTextByOrdinal(ref HelpTag, "LOGGER_HELPTAG", DataReader))
					{
						this.m_HelpTag = HelpTag;
					}
				}
				DataReader.Close();
			}

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(m_LoggerName + " UpdateHelpFilenameFromDB", ex.Message, OutputKey.LoggerDriverError);
            }
            finally
            {
                m_DBCommand.Connection.Close();
                m_DBCommand.Connection.Dispose();
            }

        }


		/// <summary>
		/// Two exchanges make up a status frame: the status command, then a block read of chip 0,
		/// address 0. Each is retried up to m_Retries times, with a progress message after every
		/// failed try. The first character of the status reply and the first two of the block reply
		/// are dropped, and the final character of each is left out of the join. The result is
		/// saved for CancelSetup and parsed.
		/// </summary>
		private BaseContactResultKey UpdateStatusFromLogger()
		{

			try
			{
				char[] setBuff = new char[10];
				char[] recBuff1, recBuff2, recBuff;
				int bufOffset = 0, bytesToReceive, bytesToReceive1, bytesToReceive2;
				int SizeSentBuff;

				bool res;
                this.UpdateConnProperties();

				// Get Status
				bytesToReceive1 = m_Protocol.GetStatusCmd(ref setBuff, ref bufOffset);
				if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
					bytesToReceive1 += bufOffset;
				
				recBuff1 = new char[bytesToReceive1];
				SizeSentBuff = bytesToReceive1;
				bytesToReceive2 = bytesToReceive1;
				
				// The cancel request is cleared here, so a cancel only affects exchanges that
				// start after this point.
				this.IsCancelRetries = false;
								
				int i;
				for(i = 0; i < m_Retries; i++)
				{
					// Setting IsCancelContact as well asks the connection to stop its own pending
					// contact.
					if(IsCancelRetries == true)
					{
						BConnection.IsCancelContact = true;
						return BaseContactResultKey.Fail;
					}

					// The expected length is reset on each try because a previous try may have
					// reduced it while stripping the interface characters.
					bytesToReceive1 = SizeSentBuff;
					bytesToReceive2 = bytesToReceive1;
					res = BConnection.Contact(ref setBuff, bufOffset, ref recBuff1, ref bytesToReceive2);
					
					if(IsCancelRetries == true)
						return BaseContactResultKey.Fail;

					if(res == true)
					{
						if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
						{
							bytesToReceive1 -= bufOffset;
							Array.Copy(recBuff1, bufOffset, recBuff1, 0, bytesToReceive1);
						}
						if(m_Protocol.CheckCheckSum(ref recBuff1, bytesToReceive1))
						{
							break;
						}
					}
					Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " UpdateStatusFromLogger", String.Format("{0} {1}/{2}.",RM.GetString("ContactFailure", CultureInfo.InvariantCulture), i+1, m_Retries), String.Format("{0} {1}/{2}.",RM.GetString("ContactFailure", CI), i+1, m_Retries), OutputKey.LoggerDriverError);

				}
				
				Array.Copy(recBuff1, 1, recBuff1, 0, bytesToReceive1 - 1);
				int recBuff1Length = bytesToReceive1 - 1;

				if(i >= m_Retries) 
					return BaseContactResultKey.Fail;

				// get backupcmd
				bytesToReceive1 =  m_Protocol.GetBackupCmd(ref setBuff, 0, 0, ref bufOffset);
				if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
					bytesToReceive1 += bufOffset;
				
				recBuff2 = new char[bytesToReceive1];
				SizeSentBuff = bytesToReceive1;
				bytesToReceive2 = bytesToReceive1;
				
				int j;
				for(j = 0; j < m_Retries; j++)
				{
					if(IsCancelRetries == true)
					{
						BConnection.IsCancelContact = true;
						return BaseContactResultKey.Fail;
					}
					bytesToReceive1 = SizeSentBuff;
					bytesToReceive2 = bytesToReceive1;
					res = BConnection.Contact(ref setBuff, bufOffset, ref recBuff2, ref bytesToReceive2);
					
					if(IsCancelRetries == true)
					{
						return BaseContactResultKey.Fail;
					}

					if(res == true)
					{
						if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
						{
							bytesToReceive1 -= bufOffset;
							Array.Copy(recBuff2, bufOffset, recBuff2, 0, bytesToReceive1);
						}

						if(m_Protocol.CheckCheckSum(ref recBuff2, bytesToReceive1))
						{
							break;
						}
					}
					Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " UpdateStatusFromLogger", String.Format("{0} {1}/{2}.",RM.GetString("ContactFailure", CultureInfo.InvariantCulture), j+1, m_Retries), String.Format("{0} {1}/{2}.",RM.GetString("ContactFailure", CI), j+1, m_Retries), OutputKey.LoggerDriverError);
				}
				if(j>= m_Retries) 
					return BaseContactResultKey.Fail;


				Array.Copy(recBuff2, 2, recBuff2, 0, bytesToReceive1-2);
				int  recBuff2Length = bytesToReceive1-2;
                // The joined buffer is sized from both arrays, so characters after the copied
                // parts stay 0.
                recBuff = new char[recBuff1.Length + recBuff2.Length];
				Array.Copy(recBuff1, 0, recBuff, 0, recBuff1Length - 1);
                Array.Copy(recBuff2, 0, recBuff, recBuff1Length - 1, recBuff2Length - 1);

				m_StatusBuff = recBuff;
				return ParseStatus(ref recBuff);
				

			}

			catch (Exception ex)
			{
				if(IsCancelRetries == false)
				Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " UpdateStatusFromLogger", ex.Message, OutputKey.LoggerDriverError);
				return BaseContactResultKey.Exception;
			}
        }

        /// <summary>
        /// Clamps to the calibration range and snaps the value to the nearest step that can be
        /// stored in a byte. Example: 1.0 maps to byte 154, which gives (154 - 128) * 5 / 128 =
        /// 1.015625.
        /// </summary>
        internal double AdjustCaliValue(double inVal)
        {
            byte calVal;
            double outVal = inVal;
            double retVal;
            if (outVal > 4.9609375) outVal = 4.9609375;
            if (outVal < -5) outVal = -5;
            calVal = GetCalibration(outVal);
            retVal = ((calVal - 128d) * 5) / 128;

            return retVal;
        }
        /// <summary>
        /// Steps i through values -5 + i*0.0390625 until the input is reached, then moves down one
        /// step if the lower neighbour is closer. Example: 1.0 first meets 1.015625 at i = 154;
        /// that is 0.015625 above the input while 0.9765625 is 0.0234375 below, so 154 is kept.
        /// </summary>
        private byte GetCalibration(double in_value)
        {
            int i;
            double curVal = -5.0390625;
            double value = in_value;
            if (value > 4.9609375) value = 4.9609375;
            if (value < -5) value = -5;
            for (i = 0; i < 256; i++)
            {
                curVal = curVal + 0.0390625;
                if (curVal >= value) break;
            }
            if (curVal - value > value - (curVal - 0.0390625)) i--;
            return (byte)i;

        }
        /// <summary>
        /// Formats a duration using 30-day months and 360-day years, starting from the largest
        /// non-zero unit. Smaller units are always listed after it, even when zero, except that
        /// whole minutes drop zero seconds. Example: 90061 gives 1 Day, 1 Hour, 1 Minute, 1 Second,
        /// using the localized unit words.
        /// </summary>
        internal string Second2DateTimeString(long second)
        {
            const int hour = 3600;
            const int day = hour * 24;
            const int month = day * 30;
            const int year = month * 12;
            string buffer="";
            
            long seconds = second;

            int y = 0;
            int mo = 0;
            int d = 0;
            int h = 0;
            int m = 0;
            int s = 0;
            

            if (seconds >= year)
            {
                y = (int)(seconds / year);
                mo = (int)((seconds % year) / month);
                d = (int)((seconds % year % month) / day);
                h = (int)((seconds % year % month % day) / hour);
                m = (int)((seconds % year % month % day % hour) / 60);
                s = (int)((seconds % year % month % day % hour % 60));
            }
            else if (seconds >= month)
            {
                mo = (int)((seconds) / month);
                d = (int)((seconds % month) / day);
                h = (int)((seconds % month % day) / hour);
                m = (int)((seconds % month % day % hour) / 60);
                s = (int)((seconds % month % day % hour % 60));
            }
            else if (seconds >= day)
            {
                d = (int)((seconds) / day);
                h = (int)((seconds % day) / hour);
                m = (int)((seconds % day % hour) / 60);
                s = (int)((seconds % day % hour % 60));
            }
            else if (seconds >= hour)
            {
                h = (int)((seconds) / hour);
                m = (int)((seconds % hour) / 60);
                s = (int)((seconds % hour % 60));
            }
            else if (seconds >= 60)
            {
                m = (int)((seconds) / 60);
                s = (int)((seconds % 60));
            }
            else
            {
                s = (int)seconds;
            }

            string years;
            
            // Plural words are chosen only for counts above 1, so 0 takes the singular word.
            if(y > 1)
                years = "Years";
            else
                years = "Year";

            string months;
            if(mo > 1)
                months = "Months";
            else
                months = "Month";

            string days;
            if(d > 1)
                days = "Days";
            else
                days = "Day";

            string hours;
            if(h > 1)
                hours = "Hours";
            else
                hours = "Hour";

            string minutes;
            if(m > 1)
                minutes = "Minutes";
            else
                minutes = "Minute";

            string secondsWord;
            if(s > 1)
                secondsWord = "Seconds";
            else
                secondsWord = "Second";

            if( y != 0)
                 buffer = String.Format( "{0} {1}, {2} {3}, {4} {5}, {6} {7}, {8} {9}, {10} {11}", 
                                        y, RM.GetString(years, CI), 
                                        mo, RM.GetString (months, CI), 
                                        d, RM.GetString (days, CI), 
                                        h, RM.GetString (hours, CI), 
                                        m, RM.GetString (minutes, CI), 
                                        s, RM.GetString (secondsWord, CI));
            else if( mo != 0)
                buffer = String.Format( "{0} {1}, {2} {3}, {4} {5}, {6} {7}, {8} {9}", 
                                        mo, RM.GetString (months, CI), 
                                        d, RM.GetString (days, CI), 
                                        h, RM.GetString (hours, CI), 
                                        m, RM.GetString (minutes, CI), 
                                        s, RM.GetString (secondsWord, CI));
            else if( d != 0)
                buffer = String.Format( "{0} {1}, {2} {3}, {4} {5}, {6} {7}", 
                                        d, RM.GetString (days, CI), 
                                        h, RM.GetString (hours, CI), 
                                        m, RM.GetString (minutes, CI), 
                                        s, RM.GetString (secondsWord, CI));
            else if( h != 0)
                buffer = String.Format( "{0} {1}, {2} {3}, {4} {5}", 
                                        h, RM.GetString (hours, CI), 
                                        m, RM.GetString (minutes, CI), 
                                        s, RM.GetString (secondsWord, CI));
            else if( m != 0)
                if( s != 0)
                    buffer = String.Format( "{0} {1}, {2} {3}", 
                                            m, RM.GetString (minutes, CI), 
                                            s, RM.GetString (secondsWord, CI));
                else 
                    buffer = String.Format( "{0} {1}", m, RM.GetString (minutes, CI));
            else
                buffer = String.Format("{0} {1}", s, RM.GetString (secondsWord, CI));

            return buffer;
        }
        /// <summary>
        /// Sets the default help file for the logger type. UpdateHelpFilenameFromDB runs right
        /// after it in ParseStatus and may replace it.
        /// </summary>
        private void ConfigureHelp()
        {
			string helpname = "";

			switch(m_LoggerType)
			{
				case 801:
					helpname = RM.GetString( "JRLoggerHelpFile" , CI);
					break;
				case 802:
				case 803:
					helpname = RM.GetString( "NautilusLoggerHelpFile" , CI);
					break;
				case 805:
				case 806:
					helpname = RM.GetString( "TRHLoggerHelpFile" , CI);
					break;
				default:
					helpname = RM.GetString( "JRLoggerHelpFile" , CI);
					break;
			}

            try
            {
                this.m_HelpProvider.HelpNamespace = Preferences.PathToHelpFiles() + helpname;
            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " ConfigureHelp", ex.Message, OutputKey.LoggerDriverError);
            }
        }

		/// <summary>
		/// Escapes the five XML special characters. The ampersand goes first so the entities added
		/// later are not escaped again. Example: a&lt;b becomes a&amp;lt;b.
		/// </summary>
		private string ReplaceXML(String str) {
			if(str == null)  return str;
			if(str.Length == 0) return str;
			int i;
			String[] katz; 
			String[] hund; 
			katz = new string[] {"&", "<", ">", "\"", "'"};
			hund = new string[] {"&amp;", "&lt;", "&gt;", "&quot;", "&apos;"};

			for(i = 0;i < katz.Length; i++) {
				str = str.Replace(katz[i], hund[i]);
			}
			return str;
		}

		/// <summary>
		/// Builds the status XML that StatusUpdated turns into a file frame. Every channel is
		/// marked enabled, the range fields are fixed at 0, and times are written as OLE Automation
		/// dates. Only the logger name and the channel descriptions are escaped. On failure, buffer
		/// keeps its previous value.
		/// </summary>
		internal void MakeXML(ref string buffer)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				String loggername = this.LoggerName;

				string xml = "<Logger>\r\n";
				xml += "<SN>" + this.m_SerialNumber + "</SN>\r\n";
				xml += "<Name>" + this.ReplaceXML(this.LoggerDescription) + "</Name>\r\n";
				xml += "<Type>" + String.Format("{0}", this.m_LoggerType) + "</Type>\r\n";
				xml += "<SampleRate>" + String.Format("{0}", this.SampleRate) + "</SampleRate>\r\n";
				xml += "<StartTime>" + String.Format("{0}", this.TimeStart.ToOADate()) + "</StartTime>\r\n";
				xml += "<EndTime>" + String.Format("{0}", this.TimeEnd.ToOADate()) + "</EndTime>\r\n";
				xml += "<RangeSize>0</RangeSize>\r\n";
				xml += "<RangeResistor>0</RangeResistor>\r\n";
				xml += "<RangeGain>0</RangeGain>\r\n";
				xml += "<RangeOffset>0</RangeOffset>\r\n";
				xml += "<EnabledChannels>" + String.Format("{0}", this.NumberOfActiveChannels) + "</EnabledChannels>\r\n";


				for(int i = 0;i < this.Channels.Count;i++)
				{
					CJTNChannel ch = (CJTNChannel)Channels[i];
					xml += "<Channel Number=\"" + String.Format("{0}", ch.ChannelNumber) + "\">\r\n";
					xml += "<Enabled>" + String.Format("{0}", "True") + "</Enabled>\r\n";
					xml += "<Description>" + String.Format("{0}", this.ReplaceXML(ch.Description)) + "</Description>\r\n";
					xml += "<ChType>" + String.Format("{0}", (int)ch.ChannelType) + "</ChType>\r\n";
					xml += "<Equation>" + String.Format("{0}", ch.Equation) + "</Equation>\r\n";
					xml += "<Low>" + String.Format("{0}", ch.CalibrationLow) + "</Low>\r\n";
					xml += "<Mid>" + String.Format("{0}", ch.CalibrationMid) + "</Mid>\r\n";
					xml += "<High>" + String.Format("{0}", ch.CalibrationHigh) + "</High>\r\n";
					xml += "<Ext>" + String.Format("{0}", ch.CalibrationExt) + "</Ext>\r\n";
					xml += "<Compensation>" + String.Format("{0}", ch.CompensateChannel) + "</Compensation>\r\n";
					xml += "</Channel>\r\n";
				}
				xml += "</Logger>";
				doc.LoadXml(xml);

				buffer = doc.OuterXml;
			}

			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " MakeXML", ex.Message, OutputKey.LoggerDriverError);
			}
		}
		internal void SetupGUIMouseClicked(LoggerMouseClickArgs args)
		{
			OnLoggerSetupMouseClick(args);
		}

        internal void StatusGUIMouseClicked(LoggerMouseClickArgs args)
		{
			OnLoggerStatusMouseClick(args);
		}

        internal void StatusUpdated(LoggerStatusUpdatedArgs args)
        {
            string tag = "";
            try
            {
                tag = " : " + LoggerName;

                InitializeFrameLogger(BaseLoggerFileFrameKey.NewLogger, ParseOptionsKey.XML, args.StatusXML, true);
            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + tag, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.LoggerDriverError, true, false);
            }

        }
		/// <summary>
		/// Example: b = 0x84 with position 2 tests mask 0x04 and returns true.
		/// </summary>
		private static bool GetBit(byte b,byte position)
		{
			return ((b & (byte) (1 << position)) == 0) ? false : true;
		}
		internal bool RetrieveAvailableEquationsFromDB(int ch,ref ListDictionary EquList)
		{
			return Preferences.PrefsSingleton.GetApplicableEquations(m_LoggerType, (int)((CJTNChannel)Channels[ch]).ChannelType, ref EquList);
		}
        /// <summary>
        /// Sends the stored connection settings to the connection before each exchange. An empty
        /// string leaves the connection as it is.
        /// </summary>
        internal void UpdateConnProperties()
        {           
                if (this.m_ConnInfo.Length != 0)
                    BConnection.SetConnInfo(this.m_ConnInfo);
        }

        	/// <summary>
        	/// Copies characters until the first one below 0x20 (including a 0) or above 0xFF, or
        	/// until the array ends. Example: "Tank 1" followed by zeros gives "Tank 1".
        	/// </summary>
        	internal string CHDesc2String(char[] source)
		{
			string ret = "";
			int i = 0;

			while (i < source.Length)
			{
				if((source[i]<0x20) || (source[i]>0xFF))
				{
					break;
				}
				ret += System.Convert.ToChar(source[i++]);
				if(i >= source.Length) // possible that 16 characters has not NULL
					break;
			}

			return ret;
		}

		/// <summary>
		/// Reuses this class's connection. A broken connection is closed and then reopened, and the
		/// connection is returned even when opening fails, so callers must check its state.
		/// </summary>
		private OleDbConnection OpenConnection(string filename)
		{
			try
			{
				if(m_DBConnection.State == System.Data.ConnectionState.Broken)
				{
					m_DBConnection.Close();
				}
				if(m_DBConnection.State == System.Data.ConnectionState.Closed)
				{
					m_DBConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename +";Jet OLEDB:Database Password=<db-password>";
					m_DBConnection.Open();
				}
			}

			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " OpenConnection", ex.Message, OutputKey.LoggerDriverError);
			}
			return m_DBConnection;
		}

		private void CloseConnection()
		{
			try
			{
				if(m_DBConnection.State != System.Data.ConnectionState.Closed)
				{
					m_DBConnection.Close();
				}
			}

			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " CloseConnection", ex.Message, OutputKey.LoggerDriverError);
			}
		}

        /// <summary>
        /// Loads the display description for m_LoggerType and keeps a copy in m_DescFromDB, which
        /// GetWorkingDescription reports. The family name is then set from the logger type.
        /// </summary>
        private void ParseLoggerType()
        {
            OleDbCommand m_DBCommand = new OleDbCommand();

            try
            {
                m_DBCommand.Connection = Preferences.PrefsSingleton.OpenConnection();
                m_DBCommand.CommandText = "SELECT LOGGER_DESC FROM tbl_logger WHERE LOGGER_ID=?";
                m_DBCommand.Parameters.AddWithValue("LOGGER_ID", this.m_LoggerType);
                OleDbDataReader DataReader = m_DBCommand.ExecuteReader();
                if (DataReader.HasRows == true)
                {
                    DataReader.Read();
                    this.LoggerDescription = DataReader.GetString(DataReader.GetOrdinal("LOGGER_DESC"));
                    m_DescFromDB = this.LoggerDescription;
                    DataReader.Close();
                }

				if(m_ProductType == 129)
					FamilyName = "TK JR Temp Logger";

                m_DBCommand.Connection.Close();
                m_DBCommand.Connection.Dispose();

                SetLoggerFamilyName();
            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " ParseLoggerType", ex.Message, OutputKey.LoggerDriverError);
            }
        }

        /// <summary>
        /// Maps each logger type id to the family name that ParseStatus uses in m_LoggerName. Type
        /// 801 gets a different name when the product code is 129, and unknown types get a generic
        /// name.
        /// </summary>
        private void SetLoggerFamilyName()
        {
            try
            {
                switch (this.m_LoggerType)
                {
                    case 801:
						if(this.m_ProductType == 129)
							FamilyName = "TK-JR";
                        else
                            FamilyName = "JR1000/1001";
                        break;
                    case 802:
                        FamilyName = "Nautilus85";
                        break;
                    case 803:
                        FamilyName = "Nautilus135";
                        break;
                    case 805:
                        FamilyName = "TRH1000";
                        break;
                    case 806:
                        FamilyName = "TRH1001";
                        break;
                    default:
                        FamilyName = "JR_TRH_NAUTILUS";
                        break;
                }
            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " SetLoggerFamilyName", ex.Message, OutputKey.LoggerDriverError);
            }

        }

        /// <summary>
        /// Maps the product code to a logger type id. With no matching row, m_LoggerType keeps its
        /// previous value. Types 805 and 806 also have their channel types remapped, so the
        /// channels must already exist.
        /// </summary>
        private void GetLoggerTypeFromDB(int org_id)
        {
            OleDbCommand m_DBCommand = new OleDbCommand();

            try
            {
                m_DBCommand.Connection = Preferences.PrefsSingleton.OpenConnection();
                m_DBCommand.CommandText = "SELECT new_id FROM tbl_jr_trh_nautilus WHERE org_id=?";
                m_DBCommand.Parameters.AddWithValue("org_id", org_id);
                OleDbDataReader DataReader = m_DBCommand.ExecuteReader();
                if (DataReader.HasRows == true)
                {
                    DataReader.Read();
                    this.m_LoggerType = DataReader.GetInt32(DataReader.GetOrdinal("new_id"));
                    DataReader.Close();
                }

                m_DBCommand.Connection.Close();
                m_DBCommand.Connection.Dispose();
                switch(m_LoggerType)
                {
                    case 805:
                        this.SetChannelTypeforTRH();
                        break;
                    case 806:
                        this.SetChannelTypeforTRH();
                        break;
                }
            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " GetLoggerTypeFromeDB", ex.Message, OutputKey.LoggerDriverError);
            }

        }

        /// <summary>
        /// Replaces each channel's stored type with the id from the mapping table. A type with no
        /// row becomes 0.
        /// </summary>
        private void SetChannelTypeforTRH()
		{
			for(int i=0; i < m_NumOfChannels; i++)
			{
				((CJTNChannel)(Channels[i])).ChannelType = (ChannelTypeKey)GetChannelTypeFromDB((int)((CJTNChannel)(Channels[i])).ChannelType);
			}

		}

        /// <summary>
        /// Returns 0 when no row matches or when the lookup fails.
        /// </summary>
        private int GetChannelTypeFromDB(int org_id)
        {
            OleDbCommand m_DBCommand = new OleDbCommand();
			int newId = 0;
            try
            {
                m_DBCommand.Connection = Preferences.PrefsSingleton.OpenConnection();
                m_DBCommand.CommandText = "SELECT newChId FROM tbl_jr_trh_nautilus_ChannelType WHERE channelId=?";
                m_DBCommand.Parameters.AddWithValue("channelId", org_id);
                OleDbDataReader DataReader = m_DBCommand.ExecuteReader();
                if (DataReader.HasRows == true)
                {
                    DataReader.Read();
					newId = DataReader.GetInt32(DataReader.GetOrdinal("newChId"));
                    DataReader.Close();
                }

                m_DBCommand.Connection.Close();
                m_DBCommand.Connection.Dispose();

				return newId;
            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " GetChannelTypeFromeDB", ex.Message, OutputKey.LoggerDriverError);
				return 0;
            }

        }

        /// <summary>
        /// Returns an empty string when no row matches or when the lookup fails.
        /// </summary>
        private string GetChannelTypeDescriptionFromDB(int channelType_id)
        {
            OleDbCommand m_DBCommand = new OleDbCommand();

            try
            {
				string newDesc = "";

                m_DBCommand.Connection = Preferences.PrefsSingleton.OpenConnection();
                m_DBCommand.CommandText = "SELECT CH_Desc FROM tbl_channel WHERE Ch_ID=?";
                m_DBCommand.Parameters.AddWithValue("Ch_ID", channelType_id);
                OleDbDataReader DataReader = m_DBCommand.ExecuteReader();
                if (DataReader.HasRows == true)
                {
                    DataReader.Read();
					newDesc = DataReader.GetString(DataReader.GetOrdinal("CH_Desc"));
                    DataReader.Close();
                }

                m_DBCommand.Connection.Close();
                m_DBCommand.Connection.Dispose();

				return newDesc;
            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " GetChannelTypeDescriptionFromDB", ex.Message, OutputKey.LoggerDriverError);
				return "";
            }
        }


        /// <summary>
        /// The thread body. It resets the counters and downloads every range and RAM tail. For
        /// compressed data it then recomputes the start time from the readings actually decoded,
        /// since run lengths decide the count. OnBackupFinished reports success or failure, except
        /// when an exception occurs, in which case no finish event is raised.
        /// </summary>
        private void BackupTask()
        {
            try
            {
                this.UpdateConnProperties();
                m_BackupPosition = 0;
                m_CurReadings = 0;

				if(m_CancelBackupData)
					return;

                BackUpFinishedArgs args = new BackUpFinishedArgs(this.m_LoggerName, (long)this.m_BackupReadings);

                if (BackupBlock(m_ChipList) == false)
                {
                    args.Success = false;
                    args.Position = m_BackupPosition;
                    this.OnBackupFinished(args);
                    return;
                }
				if (this.IsDataCompressed == true)
				{

					// Example: 500 values on one channel at 60 s place the start 499 * 60 s before
					// TimeEnd.
					TimeSpan span = new TimeSpan((long)((SampleRate * m_CurReadings / m_NumOfChannels - SampleRate) * 10000000));
					TimeStart = TimeEnd.Subtract(span);
                    m_FirstTime = TimeStart.ToLocalTime();

					m_JR_TRH_NautilusBackupStartTime = m_FirstTime;
                    TimeBackupStart = TimeStart;
				}

                args.Success = true;
                args.Position = m_CurReadings;
                OnBackupFinished(args);
                return;
            }

            catch (Exception ex)
            {
				if(IsCancelRetries == false)
					Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " BackupTask", ex.Message, OutputKey.LoggerDriverError);
            }

        }
        /// <summary>
        /// Walks m_ChipList and reads each range downward in 256-character blocks, handing each
        /// block to AppendToBuffer. Then the RAM characters are appended and the last batch is
        /// sent. Example: range 1000..1300 reads 1044..1299 first, then reads at 1000 and keeps its
        /// first 44 characters, 1000..1043.
        /// </summary>
        private bool BackupBlock(ArrayList chipList)
		{
            long ram_size;
            int bytesToReceive;
            int bufOffset = 0;
            char[] setBuff = new char[10];

			eventarg = new LoggerBackingUpArgs(m_LoggerName, (long)m_BackupReadings);
            char[] recBuff;
			bool res;

            foreach (CJTNBackUpData cData in m_ChipList)
            {
                
                int chip = cData.Chip;
                int position = cData.StartAddress;
                int end = cData.EndAddress;
                while (position < end)
				{
					if(m_CancelBackupData==true)
						return false;

					// The block below the current end is read; once that would pass the range
					// start, the read starts at the range start and only the part below the
					// previous end is kept.
					end -= 256;
					if(position > end)
						bytesToReceive = m_Protocol.GetBackupCmd(ref setBuff, chip, position, ref bufOffset);
					else
						bytesToReceive = m_Protocol.GetBackupCmd(ref setBuff, chip, end, ref bufOffset);
					if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
						bytesToReceive += bufOffset;

					int retries = 0;

					recBuff = new char[bytesToReceive];
					// A failed contact or a cancel ends the download at once. Only a checksum
					// failure is retried, after a message and a 100 ms pause.
					for(retries = 0;retries < m_Retries;retries++)
					{
						if(m_CancelBackupData==true)
							return false;

						res = true;

						res = BConnection.Contact(ref setBuff, bufOffset, ref recBuff, ref bytesToReceive);

						if(IsCancelRetries == true)
							return false;

						if(res == false)
							return false;

						if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
						{
							bytesToReceive -= bufOffset;
							Array.Copy(recBuff, bufOffset, recBuff, 0, bytesToReceive);
						}
					
					
						if(m_Protocol.CheckCheckSum(ref recBuff, bytesToReceive)) 
							break;

						Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " BackupBlock", String.Format("{0} {1}/{2}.", RM.GetString("BackupBlockFailed", CultureInfo.InvariantCulture), retries+1, m_Retries), String.Format("{0} {1}/{2}.", RM.GetString("BackupBlockFailed", CI), retries+1, m_Retries), OutputKey.LoggerDriverError);
						Thread.Sleep(100);
					}
					if(retries>= m_Retries) 
						return false;


					// Drops the two leading reply characters so that the data starts at index 0.
					Array.Copy(recBuff, 2, recBuff, 0, bytesToReceive - (bufOffset+ 2));
					Thread.Sleep(50);
					if(position > end)
					{
						Array.Copy(recBuff, 0, recBuff, 0, 256 - (position - end));
						if( AppendToBuffer(ref recBuff, (256 - (position - end))) == false)
							return false;
						else
							continue;
					}
					else
					{
						if(this.AppendToBuffer(ref recBuff, 256) == false)
							return false;
					}

				}
			}

			// A full backup appends every m_RamSize character of m_Ram, including the leading
			// slots. A ranged backup appends only the last m_RamSizeforPartial characters.
			if(m_FullBackup == true)
			{
				ram_size = m_RamSize;
				if(ram_size > 0)
					if(this.AppendToBuffer(ref m_Ram, ram_size) == false)
                        return false;
			}
			else if(m_RamSizeforPartial > 0)
			{
				char[] data = new char[m_RamSizeforPartial];
				Array.Copy(m_Ram, (m_RamSize - m_RamSizeforPartial), data, 0, m_RamSizeforPartial);
				if(this.AppendToBuffer(ref data, m_RamSizeforPartial) == false)
					return false;
			}


            // Sends whatever is left below a full batch.
            if (m_BackupData.Count > 0)
                SendBackupDatatoTRS(m_BackupData);

            
            return true;
		}

        /// <summary>
        /// Reads the serial number with a single status exchange, without retries. It comes from
        /// reply offsets 45 to 47, or from 126 to 128 of a chip 0, address 0 block when those hold
        /// all ones. Any failure returns an empty string, which callers treat as a mismatch.
        /// </summary>
        private string GetLoggerSN() 
		{
            try
            {

                long serial_number;
                string loggerSN = "";
                char[] setBuff = new char[10];
                char[] recBuff;
                int bufOffset = 0;
                int bytesToReceive;
                bool res = false;

                this.UpdateConnProperties();

                // Get Status
                bytesToReceive = m_Protocol.GetStatusCmd(ref setBuff, ref bufOffset);
                if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
                    bytesToReceive += bufOffset;


                recBuff = new char[bytesToReceive];
                res = BConnection.Contact(ref setBuff, bufOffset, ref recBuff, ref bytesToReceive);

                if(res == false) 
                {
                    Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " GetLoggerSN", RM.GetString("ContactFailure", CultureInfo.InvariantCulture), RM.GetString("ContactFailure", CI), OutputKey.LoggerDriverError);
                    return "";
                }

                if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
                {
                    bytesToReceive -= bufOffset;
                    Array.Copy(recBuff, bufOffset, recBuff, 0, bytesToReceive);
                }
					

                if(!m_Protocol.CheckCheckSum(ref recBuff, bytesToReceive)) 
                {
                    return "";
                }

                serial_number = recBuff[45];
                serial_number <<=8;
                serial_number += recBuff[46];
                serial_number <<=8;
                serial_number += recBuff[47];

                if(serial_number == 0xFFFFFF)
                {
                    // Get backupcmd
                    bytesToReceive =  m_Protocol.GetBackupCmd(ref setBuff, 0, 0, ref bufOffset);
                    if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
                        bytesToReceive += bufOffset;
				
                    recBuff = new char[bytesToReceive];

                    res = BConnection.Contact(ref setBuff, bufOffset, ref recBuff, ref bytesToReceive);
                    if(res == false) 
                    {
                        Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " GetLoggerSN", RM.GetString("ContactFailure", CultureInfo.InvariantCulture), RM.GetString("ContactFailure", CI), OutputKey.LoggerDriverError);
                        return "";
                    }

                    if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
                    {
                        bytesToReceive -= bufOffset;
                        Array.Copy(recBuff, bufOffset, recBuff, 0, bytesToReceive);
                    }
					

                    if(!m_Protocol.CheckCheckSum(ref recBuff, bytesToReceive)) 
                    {
                        return "";
                    }

                    serial_number = recBuff[126];
                    serial_number <<=8;
                    serial_number += recBuff[127];
                    serial_number <<=8;
                    serial_number += recBuff[128];
                }
                loggerSN = String.Format("{0}", serial_number);
                return loggerSN;
            }

            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(this.LoggerDescription + " GetLoggerSN", ex.Message, OutputKey.LoggerDriverError);
                return "";
            }
		}
        /// <summary>
        /// Converts one block to readings, walking it from its last character to its first.
        /// Compressed blocks hold value and count pairs, and the value is repeated as many times as
        /// the count's low 4 bits say. Uncompressed characters are single readings, split between
        /// channels when there are two. Readings are batched and sent at m_BlockSize.
        /// </summary>
        private bool AppendToBuffer(ref char[] data, long length)
		{
			int AddressCounter;
			uint my_bu_reads = m_BackupReadings;

			if(IsDataCompressed)
			{

				// Example: the pair 50, 0x03 adds three readings of 50, while a count of 0 adds
				// none.
				int len = (int)(length / 2);
				for(int i = len - 1;i >= 0; i--)
				{
					AddressCounter = data[i * 2 + 1] & 0xF;
					for(int j=0 ; j < AddressCounter ; j++)
					{
						if(this.IsDataCompressed == false && my_bu_reads > 0 && m_CurReadings >= my_bu_reads)
						{
							return true;
						}

						ushort x = (ushort)data[i * 2];
						double d = x;
						d = (ushort)((d * ((CJTNChannel)Channels[0]).FactSpan) + ((CJTNChannel)Channels[0]).FactZero);
						x = (ushort)Math.Round(d);
						m_BackupData.Add(x);
						m_CurReadings++;
					
						if(m_BackupData.Count == m_BlockSize)
						{
							SendBackupDatatoTRS(m_BackupData);
						}
					}
				}
			}
			else
			{
				int index = 0 ;
				for(int i=(int)(length - 1);i>=0;i--)
				{
					// A non-zero target stops uncompressed decoding exactly at the expected count,
					// after sending the pending batch.
					if(my_bu_reads > 0)
						if(m_CurReadings >= my_bu_reads)
						{
							SendBackupDatatoTRS(m_BackupData);
							return true;
						}

					// With two channels, character i belongs to channel 1 and character i-1 to
					// channel 0. Channel 0 is added first, so each pair is stored as channel 0
					// then channel 1. Example: a0 b0 a1 b1 yields a1, b1, a0, b0.
					if(m_NumOfChannels == 2)
					{

						ushort comp, x;
						double d;
						x = data[i];
						d = x;
						index = 1;
						d = (ushort)((d * ((CJTNChannel)Channels[index]).FactSpan) + ((CJTNChannel)Channels[index]).FactZero);
						x = (ushort)Math.Round(d);
						comp = x;
						i--;
						if( i>=0)
						{
							x = data[i];
							index = 0;
							d = x;
							d = (ushort)((d * ((CJTNChannel)Channels[index]).FactSpan) + ((CJTNChannel)Channels[index]).FactZero);
							x = (ushort)Math.Round(d);
							m_BackupData.Add(x);
							m_CurReadings++;
						
							if(m_BackupData.Count == m_BlockSize)
							{
								SendBackupDatatoTRS(m_BackupData);
							}
						}

						m_BackupData.Add(comp);
						m_CurReadings++;
					
						if(m_BackupData.Count == m_BlockSize)
						{
							SendBackupDatatoTRS(m_BackupData);
						}

					}
					else
					{
						ushort x;
						double d;
						x = data[i];
						d = x;
						d = (ushort)((d * ((CJTNChannel)Channels[0]).FactSpan) + ((CJTNChannel)Channels[0]).FactZero);
						x = (ushort)Math.Round(d);
						m_BackupData.Add(x);
						m_CurReadings++;
					
						if(m_BackupData.Count == m_BlockSize)
						{
							SendBackupDatatoTRS(m_BackupData);
						}
					}
				}
			}

			return true;
		}

        /// <summary>
        /// Copies the pending readings into the reusable event and adds them to the graph frame. It
        /// then raises the progress event with the running count and clears the list for the next
        /// batch.
        /// </summary>
        private void SendBackupDatatoTRS(ArrayList m_BackupData)
		{
			ushort[] data = (ushort[])(m_BackupData.ToArray(typeof(ushort)));

			eventarg.data = data;
			eventarg.Position = m_CurReadings;

			Thread.Sleep(100);
			GraphFrameLogger.AddRawData(eventarg.data);
			OnLoggerBackingUp(eventarg);
			m_BackupData.Clear();
		}

        /// <summary>
        /// Builds the 8 setup characters. Character 0 is the rate in minimum-rate units and
        /// character 1 the flag bits that ParseStatus reads. Characters 4 to 6 hold the start delay
        /// as a 24-bit big-endian count of minimum-rate units, and character 7 holds mode bits 2
        /// (two channels) and 0 (uncompressed).
        /// </summary>
        private void MakeSetupString(ref char[] data)
		{
            byte flags = (byte)(0x0F);
            long delayStart;
            System.DateTime systemTime = DateTime.UtcNow;
            // The delay runs from now to the scheduled start. A past start time is treated as 0,
            // which also clears the delayed-start bit.
            delayStart = ((this.m_TimeDelayStart.ToUniversalTime().Ticks - systemTime.Ticks) / 10000000);
            delayStart /= m_MinimumSampleRate;

			if(delayStart < 0)
				delayStart = 0;

			if(delayStart > 0)
				flags |= (byte)0x08;
			else
				flags &=(byte)0xF7;

			if(m_AlarmEnabled)
				flags |= (byte)0x04;
			else
				flags &= (byte)0xFB;

			if(m_IsSpotReading == true)
				flags &= (byte)0xFD;
			else
				flags |= (byte)0x02;

			if(this.m_IsStopWhenFullMode == true)
				flags |= (byte)0x01;
			else
				flags &= (byte)0xFE;

            // Example: a 120 s rate with a minimum of 8 gives 15. A 3600 s delay gives 450, sent
            // as 0x00, 0x01, 0xC2.
            data[0] = (char)((double)this.SampleRate / m_MinimumSampleRate);
            data[1] = (char)flags;
            data[2] = (char)0xFF;
			data[3] = (char)0x00;
			data[4] = (char)(byte)(delayStart >> 16);
            data[5] = (char)(byte)(delayStart >> 8);
            data[6] = (char)(byte)(delayStart);

			flags = 0;

			if(m_NumOfChannels == 2)
			{
				flags |= 0x04;
			}

			if(m_IsDataCompressed == false)
			{
				flags |= 0x01;
			}

			data[7] = (char)(flags);
		}

        /// <summary>
        /// Packs 29 characters per channel in the first 29 positions of ParseStatus's 34-offset
        /// record: equation, four calibration bytes, 4 text characters, high and low alarm words in
        /// big-endian order, and 16 description characters.
        /// </summary>
        private void GetAdvancedSetupString(ref char[] data)
		{
			int k = 0;
			for(int i = 0;i < m_NumOfChannels;i++)
			{		  
				data[k++] = (char)(((CJTNChannel)Channels[i]).Equation);
				data[k++] = (char)(GetCalibration(((CJTNChannel)Channels[i]).CalibrationLow));
				data[k++] = (char)(GetCalibration(((CJTNChannel)Channels[i]).CalibrationMid));
				data[k++] = (char)(GetCalibration(((CJTNChannel)Channels[i]).CalibrationHigh));
				data[k++] = (char)(GetCalibration(((CJTNChannel)Channels[i]).CalibrationExt));

				((CJTNChannel)Channels[i]).CalibrationText.CopyTo( 0, data, k, ((CJTNChannel)Channels[i]).CalibrationText.Length);
				k+=4;
				data[k++] = (char)((byte)((int)(((CJTNChannel)Channels[i]).ChannelAlarm.HighAlarmEng) >> 8));
				data[k++] = (char)((byte)((int)(((CJTNChannel)Channels[i]).ChannelAlarm.HighAlarmEng)));
				data[k++] = (char)((byte)((int)(((CJTNChannel)Channels[i]).ChannelAlarm.LowAlarmEng) >> 8));
				data[k++] = (char)((byte)((int)(((CJTNChannel)Channels[i]).ChannelAlarm.LowAlarmEng)));
				((CJTNChannel)Channels[i]).Description.CopyTo( 0, data, k, ((CJTNChannel)Channels[i]).Description.Length);
				k += 16;
			}

		}

        /// <summary>
        /// Writes each channel's 29 characters in two commands: 24 characters at i*34 and 5 more
        /// right after them. The 34-address stride matches the record length ParseStatus reads.
        /// Example: channel 1 goes to 34..57 and 58..62. Each command gets a single attempt.
        /// </summary>
        private bool AdvanceSetupLogger(ref char[] data, int numChannels)
		{
            int bytesToReceive;
            int bufOffset = 0;
			int address;
			char[] eachChannel = new char[100];
            char[] recBuff;
			int start = 0;

			bool res;
			for(int i = 0;i < numChannels;i++)
			{
				if(IsCancelRetries == true)
					return false;
				Array.Copy(data, start, eachChannel, 0, 24);

				if(i == 0)
                    address = 0x00;
				else
					address = i * 34;

			    bytesToReceive = m_Protocol.GetWriteEPROMCmd(ref eachChannel, 0, address, 24, ref bufOffset);
				if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
					bytesToReceive += bufOffset;

				recBuff = new char[bytesToReceive];

				if(IsCancelRetries == true)
					return false;
				res = BConnection.Contact(ref eachChannel, bufOffset, ref recBuff, ref bytesToReceive);

				if(IsCancelRetries == true)
					return false;

				if(res == false)  
					return false;


				if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
				{
					bytesToReceive -= bufOffset;
					Array.Copy(recBuff, bufOffset, recBuff, 0, bytesToReceive);
				}
					
				if(!m_Protocol.CheckCheckSum(ref recBuff, bytesToReceive)) 
				{
					return false;
				}

				address += 24;
				start += 24;
				Array.Copy(data, start, eachChannel, 0, 5);

			    bytesToReceive = m_Protocol.GetWriteEPROMCmd(ref eachChannel, 0, address, 5, ref bufOffset);
				if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
					bytesToReceive += bufOffset;

				recBuff = new char[bytesToReceive];
				
				if(IsCancelRetries == true)
					return false;
				res = BConnection.Contact(ref eachChannel, bufOffset, ref recBuff, ref bytesToReceive);

				if(IsCancelRetries == true)
					return false;

				if(res == false)  
					return false;


				if(m_InterfaceType != enumInterfaceType.Interface_RFA) 
				{
					bytesToReceive -= bufOffset;
					Array.Copy(recBuff, bufOffset, recBuff, 0, bytesToReceive);
				}
					
				if(!m_Protocol.CheckCheckSum(ref recBuff, bytesToReceive)) 
				{
					return false;
				}
				start+=5;
			}
			

			return true;
		}

		/// <summary>
		/// The setup control is forgotten when it closes, so ShowSetupGUI builds a new one and
		/// refresh and help calls stop targeting the old one.
		/// </summary>
		internal void SetupGUIClosed()
		{
			m_SetupGUI = null;
		}

		#endregion
	}
}
