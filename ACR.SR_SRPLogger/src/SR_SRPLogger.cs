/*
 * Drives one SRX-family data logger over a shared BaseConnection. Each exchange builds a command
 * with CSRXProtocol, sends it through BConnection.Contact or the retrying ContactConn, strips the
 * echoed command on Interface_IC101, checks the checksum and reads fixed byte offsets into fields
 * and CSRXChannel objects. UpdateStatusFromLoggerSRX is the central read: ID, description, status,
 * channel set-ups, then phone set-up. Its results feed the XML status, alarm limits, setup and
 * backup. SetupLogger writes channel, phone, description and digital commands, then reads the
 * status back. A backup turns the status times into a byte range and fetches blocks on a worker
 * thread.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;

using C1.Win.C1FlexGrid;


/*********************************************************************
 * 
 * SR_SRPLogger.cs
 * 
 * This Logger inherits all the functions from BaseLogger and extends 
 * some of the functions only for the SRP Logger
 * 
 * CSRXChannel is the collection of all the channels: both the 
 * standard channels (e.g., temperature, humidity) and the 
 * special channels (e.g., battery, board temperature)
 * 
 *********************************************************************/

//===================================================================================================================

namespace ACR.SR_SRPLogger
{
	//Special Logger Constructed From Base Logger
	// 
	public class SR_SRPLogger : ACR.PRIVONO.TRDrivers.BaseLogger
	{
		//Constructor
		public SR_SRPLogger()
			: base()
		{ }

		/// <summary>
		/// The constructor the program calls with the connection the logger sits on (TRDriver).
		/// The logger type stays unknown until the logger answers; IRLogger sets its own after it.
		/// </summary>
		public SR_SRPLogger(ref BaseConnection argBConnection)
			: base(argBConnection)
		{
			// The type stays unknown until ParseLoggerType finds the product ID in the database.
			// GetAvailable also tries a type while the value is still unknown.
			m_LoggerType = LoggerVariantType.UnknownLogger;
			// Field initializers have already run at this point, so with the default 8 in-situ and
			// 8 ex-situ channels the logger allows 16 channel numbers.
			m_MaximumNumberOfChannels = (ushort)(m_MaximumNumberOfInSituSRX + m_MaximumNumberOfExSituSRX);
			// There is one slot per channel number for the raw channel reply.
			// UpdateStatusFromLoggerSRX fills the slots and CancelSetup parses them again.
			m_CopyChannelStatus = new char[m_MaximumNumberOfChannels][];
			m_IsRealtimeCapable = true;
			FamilyName = "SRX";
			m_LoggerName = FamilyName;
			// The alarm object is bound to this logger. ParsePhone, MakePhoneString and
			// MakeDigitalSetupString read and write its dial-out settings and enabled flag.
			m_LoggerAlarm = new CSRXLoggerAlarm(this);
			// Help is configured last, after FamilyName is set, so any later lookup that uses the
			// family name sees "SRX".
			ConfigureHelp();
		}


		/// <summary>
		/// The help namespace is the help folder joined with the localized file name from the
		/// resource table. If either lookup throws, the error is shown and HelpNamespace keeps its
		/// previous value.
		/// </summary>
		private void ConfigureHelp()
		{
			try
			{
				m_HelpProvider.HelpNamespace = Preferences.PathToHelpFiles() + RM.GetString("HelpFile", CI);
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		#region Protected & Internal Fields

		internal double[] m_FastSampleList = new double[]
			{0, 0.025, 0.05, 0.075, 0.1, 0.2, 0.25, 0.3, 0.4, 0.5, 0.6, 0.7, 0.75, 0.8, 0.9};

		/// <summary>
		/// This is set by ParseStatus from the raw battery value divided by ten, capped at 100, and
		/// 0 when the raw value is 0.
		/// </summary>
		internal float m_BatteryVoltagePercent = 0;
		/// <summary>
		/// The dormant time in seconds. ParseStatus sets it only in logger state 4, from a 24-bit
		/// count times SECONDSPERDORMANTCOUNT, and clears it in every other state.
		/// </summary>
		internal uint m_Dormant = 0;
		/// <summary>
		/// The interval in timer periods: TimeToNextRead times reads-before-save. Multiplied by
		/// m_Period it gives SampleRate, so 32768 periods at 1/4096 s is 8 s.
		/// </summary>
		internal uint m_Interval = 0;
		/// <summary>
		/// Filled from the LOGGER_DESC column by ParseLoggerType. GetWorkingDescription appends the
		/// interface name to it.
		/// </summary>
		internal string m_DescFromDB;
		/// <summary>
		/// The raw state byte from the status reply. ParseStatus treats 1 as a pending delayed
		/// start and 4 as dormant when it works out times.
		/// </summary>
		internal byte m_LoggerState = 0;
		/// <summary>
		/// The time of the first stored reading. ParseStatus leaves it in local time, and
		/// UpdateStatusFromLoggerSRX may move it one sample later.
		/// </summary>
		internal System.DateTime m_FirstTime = System.DateTime.MinValue;

		/// <summary>
		/// The 16-bit logger flag word. ParseStatus reads it from bytes 19-20, and
		/// MakeDigitalSetupString rebuilds it from the current mode fields before sending.
		/// </summary>
		internal ushort m_Flags = 0;
		/// <summary>
		/// The time of the last stored reading, in local time after ParseStatus. StartBackupData
		/// uses it as the end of a full backup.
		/// </summary>
		internal System.DateTime m_LastTime = System.DateTime.MinValue;
		internal uint m_MaxBlocks = 0;
		/// <summary>
		/// The block count that MakeDigitalSetupString sends. ParseStatus and the UserCapacity
		/// setter keep it equal to m_UserMemBlocks.
		/// </summary>
		internal uint m_NumBlocks;
		/// <summary>
		/// Seconds per timer tick. ParseStatus picks PERIODFAST or PERIODSLOW from the fast-sample
		/// flag, and every interval count is multiplied by it to get seconds.
		/// </summary>
		internal double m_Period = 0;
		/// <summary>
		/// The number of reads per flash save, 1 to 256. ParseStatus adds one to the byte it reads,
		/// and MakeDigitalSetupString subtracts one when it writes.
		/// </summary>
		internal ushort m_ReadsB4Save = 0;
		/// <summary>
		/// Builds every command frame and checks every reply checksum for this logger.
		/// </summary>
		internal CSRXProtocol m_ProtocolSRX = new CSRXProtocol();
		// list of possible respones to a save to flash command
		internal ushort[] m_ReadsB4SaveList =
			{1, 2, 4, 8, 16, 32, 64, 128, 256};

		/// <summary>
		/// The symbol, offset and scale for showing compensation temperatures. They keep these
		/// defaults until UpdateTempCompDisplayUnitInfoFromDB finds the equation entry.
		/// </summary>
		internal string m_TempCompDisplaySubUnitSymbol = "°C";
		internal double m_TempCompDisplayUnitOffset = 0;
		internal double m_TempCompDisplayUnitScale = 1;

		// block size for custom equations
		internal ushort m_CustomEqnBlockSize = 96;
		// max 27 blocks is allowed for custom equation
		internal ushort m_CustomEqnMaxBlockCount = 27;
		internal ushort m_CustomEqnMaxLength = 2592;  // max 27*96 = 2592 bytes is allowed for custom equation

		internal System.DateTime m_TimeNow;// UTC time when the status command is sent

		#endregion Protected & Internal Fields

		#region Protected & Internal Consts

		//Constants

		//Generic Driver
		protected internal const double BATTERYSWITCHTIME = 4096; 
		/// <summary>
		/// The physical address space is physical blocks times this value. ParseStatus sets
		/// m_MaxPhysicalAddressSRX from it.
		/// </summary>
		protected internal const uint BYTESPERBLOCK = 4096;
		protected internal const uint BYTESPERREADING = 2;
		protected internal const uint MAXDELAYSTARTINMONTH = 12;    // delay start time maximum 12 months:  hours
		protected internal const uint MAXFASTINTERVAL = 92160;    // max fast sample interval 92160 seconds
		protected internal const uint MAXSAMPLERATE = 32400;      // max sample rate for SRP
		protected internal const uint MAXSLOWINTERVAL = 4096;   	// max slow speed scan interval is 4096 seconds
		protected internal const uint MAXSLOWINTERVALFORRESDSBEFORESAVE = 32768; // max resolution sample interval is 32768 seconds without battery switch. changed from 65535 to 32768 since two durations in a sample interval SSL and SPT, 4096 seconds is the max for one duration
		/// <summary>
		/// Besides the interval limit, 65536 serves as the timer wrap in the ParseStatus time math,
		/// as the preload used when the logger reports 0, and as the divisor that gives the third
		/// address byte in BackupBlockSRX.
		/// </summary>
		protected internal const uint MAXSLOWINTERVALWITHBATTERYSWITCH = 65536; //max slow speed scan interval with battery switch frequency is 65536 seconds
		protected internal const double PERIODFAST = 1.0 / 3686400;		// fast sample math period
		protected internal const double PERIODSLOW = 1.0 / 4096;		// slow sample math period
		/// <summary>
		/// UserCapacity and m_Capacity are block counts times this value, so 48 blocks give 98304
		/// readings.
		/// </summary>
		protected internal const uint READINGSPERBLOCK = 2048;
		protected internal const uint SECONDSPERDORMANTCOUNT = 16;		// 16 seconds per unit. range from 0 to 16777215, which corresponds to 268433280 seconds=23.8 years

		#endregion Protected & Internal Consts

		#region Protected & Internal Variables

		//Variables

		//Generic Driver
		protected internal long m_BackupBlockProcessPositionSRX;
		/// <summary>
		/// Set by CancelBackupData and cleared by each StartBackupData. BackupTaskSRX and every
		/// loop level of BackupBlockSRX poll it and return false at once.
		/// </summary>
		protected internal bool m_CancelBackupDataSRX;
		/// <summary>
		/// Index 0 is the message text and index 1 its key. ContactConn prints both, while the
		/// single-shot commands print only the key.
		/// </summary>
		protected internal string[] msg_ContactFailureSRX = { "Could not contact logger. Please check the communication settings and connections of the logger.", "ContactFailure" };
		protected internal string[] msg_BackupBlockFailedSRX = { "Failed to backup block {0} of {1}. Try {2} of {3}.", "BackupBlockFailed" };

		/// <summary>
		/// Both data offsets are byte offsets relative to the logger's start pointer. BackupTaskSRX
		/// adds m_StartDataPointerSRX to turn them into addresses.
		/// </summary>
		protected uint m_DataEndOffsetSRX;
		protected uint m_DataPointerSRX;
		protected uint m_DataStartOffsetSRX;
		protected System.DateTime m_BackupEndTimeSRX;
		protected System.DateTime m_BackupStartTimeSRX;
		/// <summary>
		/// The thread running BackupTaskSRX. A new thread replaces it on each StartBackupData, and
		/// CancelBackupData aborts it.
		/// </summary>
		protected System.Threading.Thread m_BackupThreadSRX;
		/// <summary>
		/// The number of readings handed over so far in the current backup. BackupBlockSRX compares
		/// it with m_NumberOfBackupReadings to know when to stop.
		/// </summary>
		protected long m_BackupPositionSRX;
		/// <summary>
		/// Ring-buffer pointers from the status reply. ParseStatus resets either one to zero when
		/// it lies beyond physical memory.
		/// </summary>
		protected uint m_StartDataPointerSRX;
		protected uint m_EndDataPointerSRX;
		/// <summary>
		/// Bytes asked for per block request. SetLoggerInfo sets 3000 unless the XML gives another
		/// value, and BackupBlockSRX clears the lowest bit.
		/// </summary>
		protected int m_BlockSizeSRX;
		/// <summary>
		/// The size of physical memory in bytes. BackupBlockSRX masks addresses with it minus one
		/// to wrap them, and ParseStatus uses it for the wrapped reading count.
		/// </summary>
		protected uint m_MaxPhysicalAddressSRX;
		/// <summary>
		/// On Interface_IC101 the reply begins with the echoed command, so expected lengths are
		/// increased by the command length and the echo is cut off before parsing.
		/// </summary>
		protected SRXInterfaceType m_InterfaceTypeSRX;
		/// <summary>
		/// Retry count for ContactConn and for each backup block. SetLoggerInfo sets 5 unless the
		/// XML gives another value.
		/// </summary>
		protected int m_RetriesSRX;
		protected bool m_IsIgnoreResetNetworkBusSRX;
		/// <summary>
		/// The baud rate assumed when the connection settings have no BaudRate node. It is used in
		/// the latency and transmit-time corrections.
		/// </summary>
		protected double m_DefaultBaudRateSRX = 115200;

		#endregion Protected & Internal Variables

		#region Private Fields

		private ushort m_BatteryVoltage = 0;
		/// <summary>
		/// The measured one-way link delay in 100 ns ticks. It is 0 when the wake-up exchange
		/// fails, and then the clock and delay corrections are skipped.
		/// </summary>
		private long m_CommandLatency;
		/// <summary>
		/// The delayed-start count in 10-second units. ParseStatus adds one while the logger is in
		/// state 1 and caps it at 12441600 / 10.
		/// </summary>
		private uint m_DelayInt = 0;
		/// <summary>
		/// The remainder of the delayed start in 1/4096-second ticks, read from bytes 23-24.
		/// </summary>
		private ushort m_DelayIntFraction = 0;
		private ushort m_DormantTimer1Counter = 0;
		private byte m_Flag = 0;
		private byte m_FunctionFlags = 0;
		private byte m_HardwareAvailableFlags = 0;
		private ushort m_IntsPerRead = 0;
		private ushort m_IntsPerReadLeft = 0;
		/// <summary>
		/// Saved to and read from the InterCharSpacing node of the logger info XML as "1" or "0".
		/// </summary>
		private bool m_InterCharSpacing;
		/// <summary>
		/// Set during GetAllAvailable when the connection settings carry FastScan "True". The
		/// response delay and timeout are then rewritten from the baud rate.
		/// </summary>
		private bool m_IsAllAvailableFastScan;
		private ushort m_LeftoverTimeCnt = 0;
		private uint m_MaxPhysicalMemBlocks = 0;
		private uint m_MaxProductMemBlocks = 0;
		private string m_ProductID;
		private ushort m_ReadsB4SaveCnt = 0;
		private SRPSetupGUI2 m_SetupGUI;
		private uint m_StartIntervalCounter = 0;
		private uint m_StartMarker = 0;
		private OleDbConnection m_DBConnection = new OleDbConnection();
		private System.DateTime m_TimeCur;
		private System.Windows.Forms.HelpProvider m_HelpProvider = new System.Windows.Forms.HelpProvider();
		private byte m_TimeState = 0;
		private ushort m_Timer1Counter = 0;
		private uint m_Timer1Preload = 0;
		private double m_TimeSinceLastReading = 0;
		private uint m_TimeToNextRead = 0;
		private uint m_UserMemBlocks = 0;
		private byte m_Wrap = 0;
		private uint m_WrappedCounter = 0;
		private System.DateTime m_LastSetupDateTime = System.DateTime.MinValue;
		/// <summary>
		/// Starts true so the first successful status read always loads every channel set-up. After
		/// that, channels are read again only when the logger's setup time changes.
		/// </summary>
		private bool m_Intact = true;
		/// <summary>
		/// The raw status and channel replies from the last full read. CancelSetup parses them
		/// again to drop unsaved edits.
		/// </summary>
		private char[][] m_CopyChannelStatus = null;
		private char[] m_CopyStatus = null;

		/// <summary>
		/// Bit masks over channel numbers: bit n set means channel n is installed or active.
		/// ParseStatus fills the in-situ masks from the status reply.
		/// </summary>
		private ushort m_ActiveExSituFlagsSRX = 0;
		private ushort m_ActiveInSituFlagsSRX = 0;
		private ushort m_InstalledExSituFlagsSRX = 0;
		private ushort m_InstalledInSituFlagsSRX = 0;
		private ushort m_MaximumNumberOfExSituSRX = 8;
		private ushort m_MaximumNumberOfInSituSRX = 8;
		private ushort m_NumberOfActiveExSituSRX = 0;
		private ushort m_NumberOfActiveInSituSRX = 0;
		private ushort m_NumberOfInstalledExSituSRX = 0;
		private ushort m_NumberOfInstalledInSituSRX = 0;

		#endregion Private Fields

		#region Properties

		/// <summary>
		/// The getter reports the memory-wrapped bit that ParseStatus keeps in m_Wrap.
		/// </summary>
		public override bool IsLoggerWrapped
		{
			get { return m_Wrap == 0 ? false : true; }
			set { m_IsLoggerWrapped = value; }
		}

		public override string LoggerDescription
		{
			get { return m_LoggerDescription; }
			set
			{
				string Desc = "";
				// Characters that are unsafe in file names are dropped, so the description can be
				// used as a file name.
				for (int i = 0; i < value.Length; ++i)
				{
					if (!(value[i] == '?' || value[i] == '\\' || value[i] == '*' || value[i] == '\"'
						|| value[i] == '<' || value[i] == '>' || value[i] == '|' || value[i] == '/' 
						|| value[i] == ';' || value[i] == ':'))
					{
						Desc += value[i];
					}
				}
				m_LoggerDescription = Desc;
			}
		}

		public override string NetworkSerialNumber
		{
			get { return m_NetworkSerialNumber; }
			// The network serial number and the logger serial number are always set together.
			set { m_NetworkSerialNumber = m_SerialNumber = value; }
		}

		/// <summary>
		/// The coordinate is stored, and when the status control already has a parent, that parent
		/// is resized to it at once.
		/// </summary>
		public override Rectangle StatusGUICoordinate
		{
			get { return m_StatusGUICoordinate; }
			set
			{
				m_StatusGUICoordinate = value;
				// LoggerDisplay is always created as an SRXLoggerDisplay by SetNewLoggerDisplay,
				// so the cast holds for displays made here.
				if (LoggerDisplay != null && ((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC != null)
				{
					Control parent = ((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.Parent;
					if (parent != null)
					{
						((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.Parent.Height = value.Height;
						((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.Parent.Width = value.Width;

					}
				}
			}
		}

		public override uint UserCapacity
		{
			get { return m_UserCapacity; }
			set
			{
				m_UserCapacity = value;
				//bytes to blocks, 1 byte per reading
				m_UserMemBlocks = m_UserCapacity / READINGSPERBLOCK;
				// The capacity is rounded down to whole 2048-reading blocks and capped at
				// MaxProductMemBlocks - 1. For example, 100000 becomes 48 blocks, or 98304
				// readings.
				if (m_UserMemBlocks > m_MaxProductMemBlocks - 1)
					m_UserMemBlocks = m_MaxProductMemBlocks - 1;
				// UserMemBlocks is converted back to readings, so the stored capacity is always a
				// whole number of blocks.
				m_UserCapacity = m_UserMemBlocks * READINGSPERBLOCK;
				// m_NumBlocks carries the new block count into the next digital setup command.
				m_NumBlocks = m_UserMemBlocks;
			}
		}

		protected internal ushort NumberOfActiveExSituSRX
		{
			get { return m_NumberOfActiveExSituSRX; }
			set { m_NumberOfActiveExSituSRX = value; }
		}

		protected internal ushort NumberOfActiveInSituSRX
		{
			get { return m_NumberOfActiveInSituSRX; }
			set { m_NumberOfActiveInSituSRX = value; }
		}

		/// <summary>
		/// Entries are cast to CSRXChannel. An index outside the list throws, and callers rely on
		/// their own try blocks.
		/// </summary>
		internal CSRXChannel this[int index]
		{
			get { return (CSRXChannel)m_Channels[index]; }
			set { m_Channels[index] = value; }
		}

		internal ushort ActiveExSituFlagsSRX
		{
			get { return m_ActiveExSituFlagsSRX; }
			set { m_ActiveExSituFlagsSRX = value; }
		}

		internal ushort ActiveInSituFlagsSRX
		{
			get { return m_ActiveInSituFlagsSRX; }
			set { m_ActiveInSituFlagsSRX = value; }
		}

		internal ushort InstalledExSituFlagsSRX
		{
			get { return m_InstalledExSituFlagsSRX; }
			set { m_InstalledExSituFlagsSRX = value; }
		}

		internal ushort InstalledInSituFlagsSRX
		{
			get { return m_InstalledInSituFlagsSRX; }
			set { m_InstalledInSituFlagsSRX = value; }
		}

		internal ushort MaximumNumberOfExSituSRX
		{
			get { return m_MaximumNumberOfExSituSRX; }
			set { m_MaximumNumberOfExSituSRX = value; }
		}

		internal ushort MaximumNumberOfInSituSRX
		{
			get { return m_MaximumNumberOfInSituSRX; }
			set { m_MaximumNumberOfInSituSRX = value; }
		}

		internal ushort NumberOfInstalledExSituSRX
		{
			get { return m_NumberOfInstalledExSituSRX; }
			set { m_NumberOfInstalledExSituSRX = value; }
		}

		internal ushort NumberOfInstalledInSituSRX
		{
			get { return m_NumberOfInstalledInSituSRX; }
			set { m_NumberOfInstalledInSituSRX = value; }
		}

		/// <summary>
		/// It goes through the display each time. A null LoggerDisplay throws here, so callers test
		/// LoggerDisplay first.
		/// </summary>
		protected SRPStatusGUI2 LoggerStatusUCSRX
		{
			get { return ((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC; }
			set { ((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC = value; }
		}

		#endregion Properties

		#region Public Functions

		/// <summary>
		/// Returns the new channel's index. After an error it returns Count, which is one past the
		/// last valid index.
		/// </summary>
		public override int AddNewChannel()
		{
			try
			{
				CSRXChannel tmpChl = new CSRXChannel(this);
				return Channels.Add(tmpChl);
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return Channels.Count;
			}
		}

		/// <summary>
		/// The new channel is bound to this logger. An out-of-range index is reported and the list
		/// is left unchanged.
		/// </summary>
		public override void InsertNewChannel(int index)
		{
			try
			{
				CSRXChannel tmpChl = new CSRXChannel(this);
				Channels.Insert(index, tmpChl);
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		public override void CancelBackupData()
		{
			m_CancelBackupDataSRX = true;
			// The thread is aborted, then polled for up to 15 s until it stops. The method returns
			// after that even if the thread is still running.
			m_BackupThreadSRX.Abort();
			double lMaxWaiting = 15 * 1000;
			System.DateTime ltime = System.DateTime.UtcNow.AddMilliseconds(lMaxWaiting);
			do
			{
				if (m_BackupThreadSRX.ThreadState == ThreadState.Stopped)
				{
					break;
				}
				else if (m_BackupThreadSRX.ThreadState == ThreadState.Aborted)
				{
					break;
				}
				else if (!m_BackupThreadSRX.IsAlive)
				{
					break;
				}

			} while (System.DateTime.UtcNow <= ltime);
		}

		/// <summary>
		/// The steps run in order: clear any cancel request, load the compensation display units,
		/// read the full status, work out the engineering alarm limits again, then build the XML.
		/// </summary>
		public override BaseContactResultKey GetStatusXML(ref string buf)
		{
			string temp = "";
			try
			{
				IsCancelRetries = false;
				UpdateTempCompDisplayUnitInfoFromDB();
				BaseContactResultKey eResult = UpdateStatusFromLoggerSRX();

				// On failure or mismatch, buf is left unchanged.
				if (eResult == BaseContactResultKey.ResponseFail ||
					eResult == BaseContactResultKey.ResponseMismatch)
					return eResult;

				// The engineering limits are worked out again from the raw alarm values just read,
				// so the XML shows limits for the current set-up. A GeneralException result still
				// gets here and is returned after the XML is built.
				UpdateAlarms();
				MakeXML(ref temp);
				buf = temp;
				return eResult;

			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return BaseContactResultKey.GeneralException;
			}
		}

		/// <summary>
		/// Writes a converted value into the channel field chosen by its SRXEventID. UpdateAlarms
		/// tags its conversion requests with these IDs. IDs not listed are ignored.
		/// </summary>
		public override void ConvertEngRaw2Property(LoggerEngRawArgs args)
		{
			try
			{
				switch ((SRXEventID)args.EventID)
				{
					case SRXEventID.ChannelEngAlarmHigh:
						this[args.Channel].ChannelAlarm.HighAlarmEng = args.Eng;
						break;
					case SRXEventID.ChannelEngAlarmLow:
						this[args.Channel].ChannelAlarm.LowAlarmEng = args.Eng;
						break;
					case SRXEventID.ChannelEngRealtime:
						this[args.Channel].EngValue = args.Eng;
						break;
					case SRXEventID.ChannelRawAlarmHigh:
						this[args.Channel].ChannelAlarm.HighAlarmRaw = args.Raw;
						break;
					case SRXEventID.ChannelRawAlarmLow:
						this[args.Channel].ChannelAlarm.LowAlarmRaw = args.Raw;
						break;
					case SRXEventID.ChannelRawRealtime:
						this[args.Channel].RawValue = args.Raw;
						break;
					case SRXEventID.ChannelEngMin:
						this[args.Channel].ValueMin = args.Eng;
						break;
					case SRXEventID.ChannelEngMax:
						this[args.Channel].ValueMax = args.Eng;
						break;
				}
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		public override ArrayList GetAllAvailable(bool isGetFirstLoggerOnly)
		{
			// The list of loggers found is returned even if the scan stops on an exception.
			ArrayList loggers = new ArrayList();
			try
			{
				char[] buffer = new char[50];
				char[] databuffer;
				int blen = 0, DataLength = 0, i, j, Retrieved = 0;
				bool IsSuccess = false;
				// AvailableHash is static, so this scan replaces the serial-to-product map for
				// every instance. UpdateStatusFromLoggerSRX reads it in advanced network mode.
				AvailableHash = new System.Collections.Hashtable();
				// The bus is woken before the scan and again after it.
				ResetNetworkBus();

				int reps = m_RetriesSRX;
				// The scan is tried at least 3 times, even if fewer retries are configured.
				if (reps < 3)
					reps = 3;

				m_IsAllAvailableFastScan = false;
				XmlDocument doc = new XmlDocument();
				long lDelayFix = 0;
				if (m_ConnInfo.Trim().Length > 0)
				{
					// The connection settings are an XML document whose root children are scanned
					// by name.
					doc.LoadXml(m_ConnInfo);
					if (doc.HasChildNodes)
					{
						XmlNode tmpNode = doc.ChildNodes[0];
						for (int r = 0; r < tmpNode.ChildNodes.Count; ++r)
						{
							XmlNode SingleNode = tmpNode.ChildNodes[r];
							if (SingleNode.Name == "FastScan" && SingleNode.InnerText == "True")
								m_IsAllAvailableFastScan = true;
						}

						// The BaudRate node must come before ResponseDelay and TimeOut in the
						// document. Otherwise lDelayFix is still 0 when they are reached,
						// ResponseDelay is written as 0 and TimeOut is left alone.
						if (m_IsAllAvailableFastScan)
						{
							for (int r = 0; r < tmpNode.ChildNodes.Count; ++r)
							{
								XmlNode nd = tmpNode.ChildNodes[r];
								if (nd.Name == "BaudRate")
								{
									// In fast scan, the response delay and timeout are set from
									// the baud rate, about 255 units at 115200 and growing as the
									// rate drops, for example 4080 at 9600.
									if (nd.InnerText == "115200" || nd.InnerText == "460800")
										lDelayFix = 255;
									else if (nd.InnerText == "57600" || nd.InnerText == "230400")
										lDelayFix = 510;
									else if (nd.InnerText == "38400")
										lDelayFix = 1020;
									else if (nd.InnerText == "28800")
										lDelayFix = 1275;
									else if (nd.InnerText == "19200")
										lDelayFix = 1785;
									else if (nd.InnerText == "14400")
										lDelayFix = 2295;
									else if (nd.InnerText == "9600")
										lDelayFix = 4080;
									else if (nd.InnerText == "4800")
										lDelayFix = 6375;
									else if (nd.InnerText == "2400")
										lDelayFix = 12495;

								}
								else if (nd.Name == "ResponseDelay")
								{
									// Each change is pushed to the connection at once as the whole
									// rewritten document.
									nd.InnerText = string.Format("{0}", lDelayFix);
									string infoX = doc.OuterXml;
									if (infoX != null && infoX.Length > 0)
										BConnection.SetConnInfo(infoX);
								}
								else if (nd.Name == "TimeOut" && lDelayFix > 0)
								{
									nd.InnerText = string.Format("{0}", lDelayFix);
									string infoX = doc.OuterXml;
									if (infoX != null && infoX.Length > 0)
										BConnection.SetConnInfo(infoX);

								}

							}
						}
					}
					else
					{
						// This is reached only when the settings string parses but has no child
						// nodes. The string is then applied unchanged.
						if (m_ConnInfo != null && m_ConnInfo.Length > 0)
							BConnection.SetConnInfo(m_ConnInfo);
					}
				}

				for (i = 0; i < reps; i++)
				{
					ArrayList lIDList = new ArrayList();
					// The return value is the expected reply length, and blen receives the command
					// length.
					DataLength = m_ProtocolSRX.GetSendIDCmd(ref buffer, ref blen);
					if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
						DataLength += blen;
					// The single-record length is kept, because DataLength is about to be scaled
					// to a buffer for many replies.
					int lTempDataLength = DataLength;
					// Room is made for replies from up to 260 loggers, each of the single ID-reply
					// length.
					DataLength = DataLength * 260; /* SerialNumber;*/

					databuffer = new char[DataLength + blen];
					Retrieved = DataLength;
					// On return, Retrieved holds the count the connection reports, and j keeps it
					// as the parse limit.
					IsSuccess = BConnection.Contact(ref buffer, blen, ref databuffer, ref Retrieved, true, ContactText);
					j = Retrieved;
					// The reply is cut into fixed-length ID records. Each record must pass its
					// checksum, and the first bad record ends the parse.
					if (j >= lTempDataLength)
					{
						string lStr = "";
						// Each record is copied into lBuf and checked on its own.
						char[] lBuf = new char[lTempDataLength];
						if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
						{
							// The command text is kept so that its echo can be found in the reply.
							lStr = new string(buffer, 0 /*new index*/, blen);
							// The echo length is taken out again, so lBuf holds exactly one reply
							// record.
							lBuf = new char[lTempDataLength - blen];
						}

						string lStr1 = new string(databuffer);
						int lPos, lPM;

						bool lstart = true;
						lPM = 0;
						while (true)
						{

							if (lstart)
							{
								lstart = false;
								if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
								{

									// On IC-101, parsing starts right after the echoed command
									// found in the reply.
									lPos = lStr1.IndexOf(lStr, lPM, lStr1.Length - lPM);
									// lPM is the start of the first record. If the echo is not
									// found, lPos is -1 and the loop ends with no loggers from
									// this pass.
									lPM = lPos + lStr.Length;
								}
								else
								{
									lPos = 0;
								}
								if (lPos < 0)
									break;
								lPos = lPM + lBuf.Length;

							}
							else
							{
								// Records follow back to back. With 8-character records and 24
								// characters received, records start at 0, 8 and 16, and the next
								// step to 24 ends the loop.
								lPM += lBuf.Length;
								if (lPM >= j)
									break;
							}

							if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
							{
								Array.Copy(databuffer, lPM, lBuf, 0, lTempDataLength - blen);
								if (!m_ProtocolSRX.CheckCheckSum(ref lBuf, lTempDataLength - blen))
									break;
							}
							else
							{
								Array.Copy(databuffer, lPM, lBuf, 0, lTempDataLength);
								if (!m_ProtocolSRX.CheckCheckSum(ref lBuf, lTempDataLength))
									break;
							}

							// ParseSendID overwrites this instance's m_SerialNumber and
							// m_ProductID with the record's values, which are copied into the list
							// item right away.
							this.ParseSendID(ref lBuf);
							CSRXNetworkItem tmp = new CSRXNetworkItem();
							tmp.ProductID = m_ProductID;
							tmp.SerialNumber = m_SerialNumber;
							lIDList.Add(tmp);

							Preferences.PrefsSingleton.PromptMsg(">", m_SerialNumber, OutputKey.wrkProgress);
							Application.DoEvents();

							// A logger seen on an earlier pass is kept only once, and its product
							// ID is stored in AvailableHash by serial number.
							if (!loggers.Contains(tmp))
							{
								loggers.Add(tmp);
								AvailableHash.Add(tmp.SerialNumber, tmp.ProductID);

							}
						}


						if (isGetFirstLoggerOnly && loggers != null && loggers.Count > 0)
						{
							// Setting i to reps ends the retry loop once a logger is found.
							i = reps; // exit loop when it finds a logger
						}
						else
						{

							// Every logger found is sent a network wait command, with up to 3
							// tries 200 ms apart.
							for (int idx = 0; idx < lIDList.Count; idx++)
							{
								for (int i2 = 0; i2 < 3; i2++)
								{
									CSRXNetworkItem lItem = (CSRXNetworkItem)lIDList[idx];
									// Each wait command is addressed to one scanned serial number.
									DataLength = (int)m_ProtocolSRX.GetNetworkWaitCmd(ref buffer, ref blen, int.Parse(lItem.SerialNumber));
									if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
										DataLength += blen;
									databuffer = new char[DataLength + blen];
									IsSuccess = BConnection.Contact(ref buffer, blen, ref databuffer, ref DataLength, false, ContactText);
									if (IsSuccess == true) break;
									Thread.Sleep(200);
								}
							}
						}
					}

				}
				// The saved connection settings are restored after the scan, because fast scan may
				// have changed them.
				if (m_ConnInfo != null && m_ConnInfo.Length > 0)
					BConnection.SetConnInfo(m_ConnInfo);

				// The bus is woken again once the scan and the wait commands are done.
				ResetNetworkBus();
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}

			return loggers;
		}

		/// <summary>
		/// Builds a comma-separated list such as "SRX 101,SRX 205" from the scanned items whose
		/// product IDs the database links to this logger type.
		/// </summary>
		public override string GetAvailable(ArrayList list)
		{
			string ret = "";
			try
			{
				bool m = false;
				for (int i = 0; i < list.Count; i++)
				{
					CSRXNetworkItem item = (CSRXNetworkItem)list[i];
					if (GetIsMyProductType(item.ProductID))
					{
						ret += FamilyName + " " + item.SerialNumber + ",";
					}
					else if (m_LoggerType == ACR.PRIVONO.TRDrivers.LoggerVariantType.UnknownLogger)//2000
					{
						// The product check queries by LoggerType, so a type is set for the
						// lookup. It stays set only if the product matches, and goes back to
						// unknown otherwise.
						m_LoggerType = ACR.PRIVONO.TRDrivers.LoggerVariantType.SmartReaderPlus_FA;
						m = GetIsMyProductType(item.ProductID);
						if (m)
							ret += FamilyName + " " + item.SerialNumber + ",";
						else
							m_LoggerType = ACR.PRIVONO.TRDrivers.LoggerVariantType.UnknownLogger;
					}
				}
				// This drops the trailing comma.
				if (ret != "")
					ret = ret.Substring(0, ret.Length - 1);
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}

			return ret;
		}

		/// <summary>
		/// Only active channels can alarm. High is tested before low, and both use strict
		/// comparisons against the engineering limits, so a value equal to a limit is not an alarm.
		/// </summary>
		public override AlarmConditionKey GetAlarmCondition(int ChannelIndex)
		{
			try
			{
				if (this[ChannelIndex].IsActive)
				{
					if (this[ChannelIndex].ChannelAlarm.IsHighAlarmEnabled &&
							this[ChannelIndex].EngValue > this[ChannelIndex].ChannelAlarm.HighAlarmEng)
					{
						return AlarmConditionKey.High;
					}
					else if (this[ChannelIndex].ChannelAlarm.IsLowAlarmEnabled &&
						this[ChannelIndex].EngValue < this[ChannelIndex].ChannelAlarm.LowAlarmEng)
					{
						return AlarmConditionKey.Low;
					}
				}

				return AlarmConditionKey.None;

			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return AlarmConditionKey.None;
			}
		}

		public override int GetIconIndex(BaseLoggerIconIndexKey argIconIndexKey)
		{
			// Only one icon per key is kept, so the device index is always 0 here.
			return IconIndices[(int)argIconIndexKey][0];
		}

		public override int GetIconIndex(BaseLoggerIconIndexKey argIconIndexKey, int argDeviceIndex)
		{
			return IconIndices[(int)argIconIndexKey][argDeviceIndex];
		}

		/// <summary>
		/// Resource names are "icon" plus the family name plus a suffix, for example
		/// "iconSRX_Busy_32". argIsLarge tells SetIconIndices which image list received the icon.
		/// </summary>
		public override void SetIcon(BaseLoggerIconIndexKey argIconIndexKey, int argDeviceIndex, ref bool argIsLarge)
		{
			try
			{
				string prefix = "icon" + FamilyName;
				switch (argIconIndexKey)
				{
					case BaseLoggerIconIndexKey.Normal:
						Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)
							RM.GetObject(prefix + "_16", CI));
						break;
					case BaseLoggerIconIndexKey.Busy:
						Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)
							RM.GetObject(prefix + "_Busy_16", CI));
						break;
					case BaseLoggerIconIndexKey.Settings:
						Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)
							RM.GetObject(prefix + "_Settings_16", CI));
						break;
					case BaseLoggerIconIndexKey.NormalLarge:
						Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)
							RM.GetObject(prefix + "_32", CI));
						argIsLarge = true;
						break;
					case BaseLoggerIconIndexKey.BusyLarge:
						Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)
							RM.GetObject(prefix + "_Busy_32", CI));
						argIsLarge = true;
						break;
					case BaseLoggerIconIndexKey.SettingsLarge:
						Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)
							RM.GetObject(prefix + "_Settings_32", CI));
						argIsLarge = true;
						break;
				}
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// Each key gets a one-entry slot. Its value is the index of the image just appended, taken
		/// as the list count minus one after SetIcon adds it.
		/// </summary>
		public override void SetIconIndices()
		{
			try
			{
				bool blarge;
				int count = 1;

				for (int i = 0; i < IconIndices.Length; i++)
				{
					IconIndices[i] = new int[count];
					for (int j = 0; j < IconIndices[i].Length; j++)
					{
						blarge = false;
						SetIcon((BaseLoggerIconIndexKey)i, j, ref blarge);
						if (blarge)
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
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		public override int GetImageIndex(BaseLoggerImageIndexKey argImageIndicesKey)
		{
			return ImageIndices[(int)argImageIndicesKey][0];
		}

		public override int GetImageIndex(BaseLoggerImageIndexKey argImageIndicesKey, int argDeviceIndex)
		{
			return ImageIndices[(int)argImageIndicesKey][argDeviceIndex];
		}

		/// <summary>
		/// Same scheme as SetIconIndices, with the driver image lists. SetImage decides through
		/// blarge which list was used.
		/// </summary>
		public override void SetImageIndices()
		{
			try
			{
				bool blarge;
				int count = 1;

				for (int i = 0; i < ImageIndices.Length; i++)
				{
					ImageIndices[i] = new int[count];
					for (int j = 0; j < ImageIndices[i].Length; j++)
					{
						blarge = false;
						SetImage((BaseLoggerImageIndexKey)i, j, ref blarge);
						if (blarge)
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
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		public override string GetLoggerInfo()
		{
			string xmlSettings = "";
			try
			{
				// The Options attribute lists the choices that the UI offers for the cable type.
				string strCableType = "IC-101|RFA|CR-100";
				string strCableTypeValue;
				string strInterCharSpacing;

				// Any interface type other than the two named ones is reported as the default
				// cable.
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_CR100)
					strCableTypeValue = "CR-100";
				else if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_RFA)
					strCableTypeValue = "RFA";
				else
					strCableTypeValue = "IC-101";

				if (m_InterCharSpacing == true)
					strInterCharSpacing = "1";
				else
					strInterCharSpacing = "0";

				xmlSettings = "<LoggerInfo Header=\"" + RM.GetString("LoggerInfoHeader", CI) +
					"\" Prompt=\"" + RM.GetString("LoggerInfoPrompt", CI) +
					"\"><CableType Header=\"" + RM.GetString("CableType", CI) +
					"\" Prompt=\"" + RM.GetString("CableTypePrompt", CI) +
					"\" Options=\"" + strCableType + "\">" + strCableTypeValue + "</CableType>\r\n" +
					"<BlockSize Header=\"" + RM.GetString("BlockSize", CI) +
					"\" Prompt=\"" + RM.GetString("BlockSizePrompt", CI) + "\">" + m_BlockSizeSRX + "</BlockSize>\r\n" +
					"<InterCharSpacing Header=\"" + RM.GetString("InterCharSpacing", CI) +
					"\" Prompt=\"" + RM.GetString("InterCharSpacingPrompt", CI) +
					"\" Options=\"False|True\">" + strInterCharSpacing + "</InterCharSpacing>" +
					"<Retries Header=\"" + RM.GetString("Retries", CI) +
					"\" Prompt=\"" + RM.GetString("RetriesPrompt", CI) + "\">" + m_RetriesSRX + "</Retries>" +
					"</LoggerInfo>";

				// The string is parsed once as XML. Malformed markup, for example a resource text
				// with a quote, throws and is reported, and the unparsed string is then returned.
				XmlDocument xDoc = new XmlDocument();
				xDoc.LoadXml(xmlSettings);
				xmlSettings = xDoc.OuterXml;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}

			return xmlSettings;
		}

		public override void SetLoggerInfo(string newVal)
		{
			try
			{
				//set default values 
				m_RetriesSRX = 5;
				// The defaults are set before parsing, so nodes missing from newVal fall back to 5
				// retries, 3000-byte blocks and no spacing. The interface type has no default here
				// and keeps its previous value.
				m_BlockSizeSRX = 3000;
				m_InterCharSpacing = false;

				XmlDocument xDoc = new XmlDocument();
				xDoc.LoadXml(newVal);
				if (xDoc.HasChildNodes)
				{
					XmlNode Node = xDoc.ChildNodes[0];
					for (int i = 0; i < Node.ChildNodes.Count; i++)
					{
						XmlNode tmpNode = Node.ChildNodes[i];
						if (tmpNode.Name == "CableType")
						{
							if (tmpNode.InnerText == "CR-100")
								m_InterfaceTypeSRX = SRXInterfaceType.Interface_CR100;
							else if (tmpNode.InnerText == "RFA")
								m_InterfaceTypeSRX = SRXInterfaceType.Interface_RFA;
							else
								m_InterfaceTypeSRX = SRXInterfaceType.Interface_IC101;
						}
						else if (tmpNode.Name == "BlockSize")
						{
							// int.Parse throws on non-numeric text. The catch then reports it,
							// with the values parsed so far left in place and
							// SetLoggerInfoSettings skipped.
							m_BlockSizeSRX = int.Parse(tmpNode.InnerText);
						}
						else if (tmpNode.Name == "InterCharSpacing")
						{
							if (tmpNode.InnerText == "1")
								m_InterCharSpacing = true;
							else
								m_InterCharSpacing = false;
						}
						else if (tmpNode.Name == "Retries")
						{
							m_RetriesSRX = int.Parse(tmpNode.InnerText);
						}
					}
				}

				// The settings are handed to the base class after all fields are updated.
				SetLoggerInfoSettings(null);
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// Reads the live value of every channel with the realtime command: after the serial number
		/// the reply holds one value (high byte first) for each in-situ channel number, turned into
		/// factory raw values as the downloaded readings are. Other channels read 0. A zero-length
		/// array means the logger did not answer.
		/// </summary>
		public override ushort[] GetRawValueAllChannels()
		{
			ushort[] ret = new ushort[0];
			try
			{
				// The buffer is sized from SendRealtimeCmdOffset.CurCmdLength, 9 characters.
				char[] buffer = new char[(int)SendRealtimeCmdOffset.CurCmdLength];
				int blen = 0;
				IsCancelRetries = false;
				int DataLength = m_ProtocolSRX.GetRealtimeCmd(ref buffer, ref blen, int.Parse(m_SerialNumber));
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
					DataLength += blen;
				char[] databuffer = new char[DataLength + blen];
				// ContactConn has already dropped the IC-101 echo, so offset 0 of databuffer is
				// the first serial byte.
				if (ContactConn(buffer, blen, ref databuffer, ref DataLength, m_RetriesSRX, "_GetRawValueAllChannels: Realtime") != BaseContactResultKey.ResponseSuccess)
					return ret;

				ushort[] raw = new ushort[Channels.Count];
				for (int i = 0; i < Channels.Count; i++)
				{
					// Values start after the 3-byte serial number, two bytes per channel number.
					// Channel 2 reads bytes 7 and 8.
					int at = 3 + 2 * Channels[i].ChannelNumber;
					if (Channels[i].ChannelNumber >= MaximumNumberOfInSituSRX)
						continue;
					ushort rawValue = (ushort)(databuffer[at] << 8 | databuffer[at + 1]);
					// For configurable channels the top 4 bits are kept and only the low 12 bits
					// are rescaled. With span 0.5 and zero 0, raw 0x1800 keeps 0x1000 and 0x800
					// becomes 0x400, giving 0x1400.
					if (CFileFrame.GetIsChannelConfigurable(Channels[i].ChannelType))
						rawValue = (ushort)((rawValue & 0xF000) | ((ushort)((rawValue & 0x0FFF) * Channels[i].FactSpan + Channels[i].FactZero) & 0x0FFF));
					else if (Channels[i].ResolutionMask != 0xFFFF)
						rawValue = (ushort)(rawValue * Channels[i].FactSpan + Channels[i].FactZero);
					// raw is indexed by list position, not channel number.
					raw[i] = rawValue;
					((CSRXChannel)Channels[i]).RawValue = rawValue;
				}
				return raw;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return ret;
			}
		}

		/// <summary>
		/// Both the status control and the open setup control are refreshed, and each only when
		/// present. Nothing happens without a display.
		/// </summary>
		public override void RefreshRealtime()
		{
			if (LoggerDisplay != null)
			{
				if (((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC != null)
					((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.UpdateRealtime();
				if (m_SetupGUI != null)
					m_SetupGUI.UpdateRealtime();
			}
		}

		/// <summary>
		/// The database description gets the interface name added for the non-default cables.
		/// </summary>
		public override string GetWorkingDescription()
		{
			try
			{
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_CR100)
					return m_DescFromDB + " CR-100";
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_RFA)
					return m_DescFromDB + " RFA";
				else
					return m_DescFromDB;

			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return "";
			}
		}

		public override void SetEngStringAllChannels(string[] newVal)
		{
			try
			{
				int k = 0;

				// newVal needs one string per channel in list order. A shorter array throws and is
				// reported after the earlier channels are already updated.
				for (int i = 0; i < Channels.Count; i++)
				{
					((CSRXChannel)Channels[i]).EngString = newVal[k++];
					// update EngValue according to EngString
					Channels[i].EngValue = RealtimeFrameLogger.Channel[i].Reading;
				}
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		public override void SetEngValueAllChannels(double[] newVal)
		{
			try
			{
				int k = 0;

				// k moves only on active channels, so inactive channels keep their old values.
				for (int i = 0; i < Channels.Count; i++)
				{
					// newVal holds values for active channels only, in channel order.
					if (((CSRXChannel)Channels[i]).IsActive)
						((CSRXChannel)Channels[i]).EngValue = newVal[k++];
				}


				if (LoggerDisplay != null && ((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC != null)
				{
					((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.UpdateRealtime();
				}
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		public override bool GetChannelStatus(LoggerEventArgs e)
		{
			bool retstat = false;
			try
			{
				char[] retbuf = new char[1];

				// Only the in-situ channels are read over the link; other numbers get the default
				// reply built in GetLoggerChannelInfo.
				if (GetLoggerChannelInfo(e.LoggerChannelNumber, e.LoggerChannelFlagsHiByte, ref retbuf) == BaseContactResultKey.ResponseSuccess)
				{
					// The parsed channel is a new object that is not put into Channels. It only
					// feeds the setup control, and the result is true only when that control is
					// open.
					CSRXChannel ch = ParseChannelStatus(ref retbuf);

					if (m_SetupGUI != null)
					{
						m_SetupGUI.UpdateChannelCalibration(ch);
						m_SetupGUI.UpdateChannelEquations(ch);
						retstat = true;
					}

				}

				return retstat;

			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return retstat;
			}
		}

		/// <summary>
		/// The hibernate command is sent once, with no retries. A failed contact, a bad checksum or
		/// a reply from another serial number each end the call.
		/// </summary>
		public override BaseContactResultKey HibernateLogger()
		{
			try
			{
				char[] buffer = new char[50];
				char[] databuffer;
				int blen = 0, DataLength;
				bool IsSuccess = false;

				// The stored connection settings are applied first, because other calls, such as a
				// fast scan, may have changed them.
				if (m_ConnInfo != null && m_ConnInfo.Length > 0)
					BConnection.SetConnInfo(m_ConnInfo);

				DataLength = m_ProtocolSRX.GetHibernationCmd(ref buffer, ref blen, int.Parse(m_SerialNumber));
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
					DataLength += blen;
				databuffer = new char[DataLength + blen];
				IsSuccess = BConnection.Contact(ref buffer, blen, ref databuffer, ref DataLength, false, ContactText);
				if (!IsSuccess)
				{
					Preferences.PrefsSingleton.PromptMsg(m_LoggerName, msg_ContactFailureSRX[1], OutputKey.wrkError);
					Application.DoEvents();
					return BaseContactResultKey.ResponseFail;
				}
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
				{
					// The echo is moved out of the front of the buffer, so the serial number
					// starts at offset 0.
					DataLength = DataLength - blen;
					Array.Copy(databuffer, blen, databuffer, 0, DataLength);
				}


				if (!m_ProtocolSRX.CheckCheckSum(ref databuffer, DataLength))
					return BaseContactResultKey.ResponseFail;

				char[] tmp = new char[3];
				Array.Copy(databuffer, 0, tmp, 0, 3);
				// The first three characters of the reply are the responding logger's serial
				// number.
				if (m_SerialNumber.Length > 0 && m_SerialNumber != SNChar2String(tmp))
					return BaseContactResultKey.ResponseMismatch;

				return BaseContactResultKey.ResponseSuccess;

			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return BaseContactResultKey.ResponseFail;
			}
		}

		public override bool ResetNetworkBus()
		{
			bool ret = false;
			try
			{
				// When resets are suppressed, the call reports success without touching the bus.
				if (m_IsIgnoreResetNetworkBusSRX)
				{
					ret = true;
					return ret;
				}

				char[] buffer = new char[50];
				char[] databuffer;
				int blen = 0;

				if (m_ConnInfo != null && m_ConnInfo.Length > 0)
					BConnection.SetConnInfo(m_ConnInfo);

				// The wake-up command is sent 3 times, 100 ms apart. Only the result of the last
				// send is returned.
				for (int i = 0; i < 3; i++)
				{
					int DataLength = (int)m_ProtocolSRX.GetNetworkWakupAllCmd(ref buffer, ref blen);
					if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
						DataLength += blen;
					databuffer = new char[DataLength + blen];
					ret = BConnection.Contact(ref buffer, blen, ref databuffer, ref DataLength, false, ContactText);
					Thread.Sleep(100);
				}
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				ret = false;
			}

			return ret;
		}

		public override bool SetupLogger()
		{
			try
			{
				IsCancelRetries = false;
				// int.Parse throws when m_SerialNumber is empty or not a number. The catch turns
				// that into false before any command is sent.
				int DataLength = 0, SN = int.Parse(m_SerialNumber), currentchindex = 0;
				char[] sn = new char[3];
				sn = SNInt2Char((uint)SN);
				char[] buffer = new char[500];
				char[] databuffer;

				if (m_ConnInfo != null && m_ConnInfo.Length > 0)
					BConnection.SetConnInfo(m_ConnInfo);

				// before any setup made to the logger, get the current serial number and compare 
				//with the one from UI, to prevent setup a different logger device
				string currsn = GetLoggerSN();
				// Setup is refused unless the logger on the line reports the same serial number as
				// the one being set up.
				if (currsn.Length == 0 || currsn != m_SerialNumber)
				{
					Preferences.PrefsSingleton.PromptMsg(m_LoggerName, RM.GetString("SNUnmatch", CI), OutputKey.wrkError);
					Application.DoEvents();
					return false;
				}

				// The compensation temperatures are saved to the database before any command is
				// sent.
				SaveCompTemperature();

				ACR.PRIVONO.TRDrivers.BaseContactResultKey tmpKey;
				// The order is channels, alarm dial-out, description, then digital setup. Any
				// failure stops the setup, and settings already sent stay on the logger.
				for (int i = 0; i < Channels.Count; i++)
				{
					CSRXChannel ch = ((CSRXChannel)Channels[i]);

					Preferences.PrefsSingleton.PromptMsg(m_LoggerName,
						String.Format(RM.GetString("SaveLoggerChannelSetupInfo", CI), ch.ChannelNumber), OutputKey.wrkProgress);
					Application.DoEvents();

					DataLength = 0;
					// Returns the expected reply length, or 0 when the command could not be built.
					// DataLength receives the command length.
					currentchindex = MakeChannelSetupString(ref buffer, i, ref DataLength);

					if (currentchindex == 0)
						return false;
					// On IC-101 the expected reply also holds the echoed command.
					if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
						currentchindex += DataLength;
					databuffer = new char[currentchindex + DataLength];
					tmpKey = ContactConn(buffer, DataLength, ref databuffer, ref currentchindex, m_RetriesSRX,
						"_SetupLogger: MakeChannelSetup");
					if (tmpKey != BaseContactResultKey.ResponseSuccess)
						return false;
				}

				if (IsAlarmDialoutSupported)
				{
					Preferences.PrefsSingleton.PromptMsg(m_LoggerName, RM.GetString("SaveLoggerAlarmInfo", CI), OutputKey.wrkProgress);
					Application.DoEvents();
				}
				// The phone set-up is always written. Only the progress message depends on
				// dial-out support.
				currentchindex = MakePhoneString(ref buffer, ref DataLength);
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
					currentchindex += DataLength;
				databuffer = new char[currentchindex + DataLength];
				tmpKey = ContactConn(buffer, DataLength, ref databuffer, ref currentchindex, m_RetriesSRX,
					"_SetupLogger: MakePhone");
				if (tmpKey != BaseContactResultKey.ResponseSuccess)
					return false;


				Preferences.PrefsSingleton.PromptMsg(m_LoggerName, RM.GetString("SaveLoggerDescription", CI), OutputKey.wrkProgress);
				Application.DoEvents();
				// The description command reuses the same buffer. Its return value is the reply
				// length and DataLength is the command length, as with the other builders.
				currentchindex = m_ProtocolSRX.GetSetupLoggerDescCmd(ref buffer, ref DataLength, LoggerDescription, int.Parse(m_SerialNumber));
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
					currentchindex += DataLength;
				databuffer = new char[currentchindex + DataLength];
				tmpKey = ContactConn(buffer, DataLength, ref databuffer, ref currentchindex, m_RetriesSRX,
					"_SetupLogger: SetupLoggerDesc");
				if (tmpKey != BaseContactResultKey.ResponseSuccess)
					return false;

				Preferences.PrefsSingleton.PromptMsg(m_LoggerName, RM.GetString("SaveLoggerSetupInfo", CI), OutputKey.wrkProgress);
				Application.DoEvents();
				// The digital set-up goes last. It carries the clock, the delayed start and the
				// flags, and MakeDigitalSetupString measures the link latency just before building
				// it.
				currentchindex = MakeDigitalSetupString(ref buffer, ref DataLength);
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
					currentchindex += DataLength;
				databuffer = new char[currentchindex + DataLength];
				tmpKey = ContactConn(buffer, DataLength, ref databuffer, ref currentchindex, m_RetriesSRX,
					"_SetupLogger: MakeDigitalSetup");
				if (tmpKey != BaseContactResultKey.ResponseSuccess)
					return false;


				// The status is read back after setup so that the display and frame reflect what
				// the logger now holds.
				string msg = "";
				tmpKey = GetStatusXML(ref msg);
				if (tmpKey != BaseContactResultKey.ResponseSuccess)
					return false;
				// An empty XML string counts as a failure even when the read succeeded.
				if (msg.Length == 0)
					return false;

				LoggerStatusUpdatedArgs e = new LoggerStatusUpdatedArgs();
				e.LoggerName = LoggerName;
				e.StatusXML = msg;
				// The frame logger is rebuilt from the new status XML.
				StatusUpdated(e);

				if (LoggerDisplay != null)
				{
					if (((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC != null)
						((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.UpdateControls(false);
					if (m_SetupGUI != null)
					{
						// Every pending-change flag in the setup control is cleared because the
						// logger now holds those settings.
						for (int i = 0; i < m_SetupGUI.NeedSetup.Length; i++)
						{
							m_SetupGUI.NeedSetup[i] = false;
						}
					}
				}

				return true;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return false;
			}
		}

		public override void CancelSetup()
		{
			try
			{
				if (m_CopyStatus != null)
				{
					// Parsing again also repeats the latency test in ParseStatus, so cancelling
					// contacts the logger once.
					ParseStatus(ref m_CopyStatus);
					ParseStatusExSitu(ChannelSourceTypeKey.SR_SRP_ExSitu);

					for (int i = 0; i < Channels.Count; i++)
					{
						CSRXChannel ch = ((CSRXChannel)Channels[i]);

						if (ch.IsActive)
						{
							// A channel with no saved reply keeps its current object.
							if (m_CopyChannelStatus[ch.ChannelNumber] != null)
							{
								// Only active channels are restored from the raw replies saved by
								// the last status read.
								Channels[i] = ParseChannelStatus(ref m_CopyChannelStatus[ch.ChannelNumber]);
							}
						}
					}
					// The restored channels are new objects: their engineering alarm limits are
					// worked out again from the restored raws, and their units are taken again
					// from the realtime frame.
					UpdateAlarms();
					ChangeSubunitSymbols(BaseLoggerFileFrameKey.RealtimeFileFrame);
				}
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}


		/// <summary>
		/// Show Help Index
		/// </summary>
		public override void ShowHelp()
		{
			try
			{
				// Help opens only while the status control is shown, because that control's parent
				// is used as the owner window.
				if (LoggerDisplay != null && ((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC != null)
				{
					((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.UpdateRealtime();
					Help.ShowHelp(((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.Parent, m_HelpProvider.HelpNamespace, "SmartReaderPlusSoftwareDriver.htm");
				}

			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}


		public override bool ShowSetupGUI(Control parentfrm, System.Drawing.Rectangle bound)
		{
			try
			{
				// The set-up control is created once and reused. SetupGUIClosed clears it.
				if (m_SetupGUI == null)
					m_SetupGUI = new SRPSetupGUI2(this);

				// The control stays hidden while its bounds and values are set, and becomes
				// visible only once they are filled in.
				m_SetupGUI.Visible = false;
				m_SetupGUI.Bounds = bound;
				m_SetupGUI.UpdateControls(this);

				m_SetupGUI.AutoScroll = true;
				m_SetupGUI.Visible = true;
				m_SetupGUI.Dock = DockStyle.Fill;
				// Setting Parent inserts the control into the form that was passed in.
				m_SetupGUI.Parent = parentfrm;
				m_HelpProvider.SetHelpNavigator(m_SetupGUI, HelpNavigator.TableOfContents);
				return true;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return false;
			}
		}


		public override bool ShowStatusGUI(Control parentfrm, System.Drawing.Rectangle bound)
		{
			try
			{
				// The alarm limits are worked out again before the status control reads them.
				UpdateAlarms();
				if (LoggerDisplay != null)
				{
					// The control is created only on the first call. Later calls only refresh it
					// with UpdateControls(false).
					if ((((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC == null))
					{
						((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC = new SRPStatusGUI2(this);
						((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.Bounds = bound;
						((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.UpdateControls(true);

						((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.AutoScroll = true;
						((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.Visible = true;
						((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.Refresh();
						((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.Parent = parentfrm;
						// The host form is sized to the saved status coordinate only when the
						// control is first created.
						parentfrm.Height = m_StatusGUICoordinate.Height;
						parentfrm.Width = m_StatusGUICoordinate.Width;
						parentfrm.Refresh();
					}
					else
						((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.UpdateControls(false);

					m_HelpProvider.SetHelpNavigator(((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC, HelpNavigator.TableOfContents);
					return true;
				}
				// Without a logger display there is nowhere to show the status, so false is
				// returned.
				return false;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return false;
			}
		}

		public override bool StartBackupData()
		{
			try
			{
				System.DateTime lStartTime, lEndTime;
				ACR.PRIVONO.TRDrivers.BaseContactResultKey eResult;

				// At sample rates below 8 s, logging is stopped before the status read and backup.
				if (SampleRate < 8)
				{
					eResult = StopLoggingSRX();
					if (eResult == BaseContactResultKey.ResponseFail || eResult == BaseContactResultKey.ResponseMismatch)
					{
						return false;
					}
				}

				// A fresh status read supplies the pointers, times and reading count the backup
				// needs. The status control is refreshed even when the read fails.
				eResult = UpdateStatusFromLoggerSRX();
				if (LoggerDisplay != null && ((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC != null)
					((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC.UpdateControls(false);
				if (eResult == BaseContactResultKey.ResponseFail || eResult == BaseContactResultKey.ResponseMismatch)
					return false;

				m_CancelBackupDataSRX = false;
				double EndLTime, StartLTime;
				// Only in-situ channels store readings in memory, so they set the reading stride.
				ushort NumAct = GetNumberOfActiveChannels(ChannelSourceTypeKey.SR_SRP_InSitu);
				//Check for Information before backup
				if (NumAct == 0)
				{
					Preferences.PrefsSingleton.PromptMsg(m_LoggerName, RM.GetString("NoActive", CI), OutputKey.wrkError);
					Application.DoEvents();
					return false;
				}

				// With 2 or fewer readings per active channel, the backup is refused.
				if (NumberOfReadings / NumAct <= 2)
				{
					Preferences.PrefsSingleton.PromptMsg(m_LoggerName, RM.GetString("NoEnoughReadings", CI), OutputKey.wrkError);
					Application.DoEvents();
					return false;
				}

				// These are the local times ParseStatus worked out, including the one-sample shift
				// that UpdateStatusFromLoggerSRX may add.
				m_BackupStartTimeSRX = m_FirstTime;
				m_BackupEndTimeSRX = m_LastTime;
				lStartTime = m_FirstTime;
				lEndTime = m_LastTime;
				// Both ends are converted to UTC so that a local clock change between them cannot
				// stretch or shrink the span.
				TimeSpan SpanL = lEndTime.ToUniversalTime().Subtract(lStartTime.ToUniversalTime());
				TimeBackupStart = lStartTime.ToUniversalTime();
				TimeBackupEnd = lEndTime.ToUniversalTime();
				if (SpanL.TotalSeconds < m_SampleRate)
				{
					Preferences.PrefsSingleton.PromptMsg(m_LoggerName, "TotalSeconds is less than SampleRate", OutputKey.wrkError);
					Application.DoEvents();
					return false;
				}

				// One extra sample interval is added because the span from the first to the last
				// reading has one fewer interval than it has readings. For example, first-to-last
				// 80 s at 8 s gives 88/8 = 11 samples; with 3 active channels that is 33 readings,
				// and the end offset is 66 bytes.
				SpanL = SpanL.Add(new TimeSpan((long)(SampleRate * 10000000)));
				StartLTime = 0;
				EndLTime = SpanL.TotalSeconds;

				EndLTime /= SampleRate;
				EndLTime *= NumAct;

				NumberOfReadings = (uint)EndLTime;

				if (((EndLTime - StartLTime) / NumAct) == 0)
				{
					Preferences.PrefsSingleton.PromptMsg(m_LoggerName, "(dbendoffset-dbstartoffset)/NumberOfActiveInSituChannels equals to zero",
						OutputKey.wrkError);
					Application.DoEvents();
					return false;
				}

				// A full backup starts at the logger's start pointer.
				m_DataStartOffsetSRX = 0;
				// The end offset is in bytes, at 2 bytes per reading.
				m_DataEndOffsetSRX = (NumberOfReadings * 2);

				// This many readings are expected. BackupBlockSRX stops when its position reaches
				// this count.
				m_NumberOfBackupReadings = NumberOfReadings;

				m_BackupThreadSRX = new Thread(new ThreadStart(this.BackupTaskSRX));
				// As a background thread it does not keep the process alive.
				m_BackupThreadSRX.IsBackground = true;
				m_BackupThreadSRX.Priority = ThreadPriority.Normal;
				m_BackupThreadSRX.Start();
				return true;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					 System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return false;
			}
		}

		public override bool StartBackupData(System.DateTime starttime, System.DateTime endtime)
		{
			try
			{
				double EndLTime, StartLTime, temp;
				ACR.PRIVONO.TRDrivers.BaseContactResultKey eResult;

				if (SampleRate < 8)
				{
					eResult = StopLoggingSRX();
					if (eResult == BaseContactResultKey.ResponseFail || eResult == BaseContactResultKey.ResponseMismatch)
					{
						Preferences.PrefsSingleton.PromptMsg(m_LoggerName, "StopLoggingSRX return false", OutputKey.wrkError);
						Application.DoEvents();
						return false;
					}
				}

				// The status is read again, so TimeStart, TimeEnd and NumberOfReadings describe
				// the logger as it is now.
				eResult = UpdateStatusFromLoggerSRX();
				if (eResult == BaseContactResultKey.ResponseFail || eResult == BaseContactResultKey.ResponseMismatch)
					return false;

				if (LoggerDisplay != null && LoggerStatusUCSRX != null)
					LoggerStatusUCSRX.UpdateControls(false);

				// TimeStart and TimeEnd are the UTC values set by ParseStatus. The requested times
				// are compared with them directly, so the caller passes the same kind of time.
				DateTime ltimestart = TimeStart;
				DateTime ltimeend = TimeEnd;

				DateTime lNewstarttime = starttime;
				DateTime lNewendtime = endtime;

				m_CancelBackupDataSRX = false;
				ushort NumAct = GetNumberOfActiveChannels(ChannelSourceTypeKey.SR_SRP_InSitu);
				//Check for Information before backup
				if (NumAct == 0)
				{
					return false;
				}
				// Fewer readings than active channels means not one full scan is stored.
				if (NumberOfReadings / NumAct == 0)
				{
					return false;
				}

				// the following is to adjust the time invertal in such a way that it will match the interval time of the logger, and not get the partial records
				// for example: Start time is 3:08:25, End time is 3:12:35, Sample Rate is 8 seconds.
				//              Corrected Start time is 3:08:24, End time is 3:12:36

				if (lNewstarttime < ltimestart) lNewstarttime = ltimestart;
				// The range is first clamped to what the logger holds. A start at or after the
				// last reading, or an end before the start, is refused.
				if (lNewstarttime >= ltimeend)
					return false;
				if (lNewendtime < lNewstarttime)
					return false;
				if (lNewendtime > ltimeend) lNewendtime = ltimeend;

				// In fast mode the interval can be fractional, so alignment is done in whole
				// milliseconds. The start is moved back onto the sample grid measured from the
				// logger's start time, and the end is moved back by the same amount before being
				// aligned itself.
				if (m_IsFastSampleMode)
				{
					double d;
					long l1, l2, l3;

					// Ticks are 100 ns, so dividing by 10 000 000 gives seconds. At 0.5 s in fast
					// mode, a start 3.3 s after the logger start gives 3300 % 500 = 300, so both
					// ends move back 0.3 s.
					d = (double)(lNewstarttime.Ticks - ltimestart.Ticks) / 10000000; 
					l1 = (long)(d * 1000);
					l2 = (long)(m_SampleRate * 1000);
					l3 = l1 % l2;
					if (l3 != 0)
					{
						lNewstarttime = lNewstarttime.AddSeconds(-((double)l3 / 1000));
						lNewendtime = lNewendtime.AddSeconds(-((double)l3 / 1000));
					}

					d = (double)(lNewendtime.Ticks - ltimestart.Ticks) / 10000000;
					l1 = (long)(d * 1000);
					l2 = (long)(m_SampleRate * 1000);
					l3 = l1 % l2;
					if (l3 != 0)
					{
						lNewendtime = lNewendtime.AddSeconds(-((double)l3 / 1000));
					}
					// If the end has fallen onto or before the start, the range becomes one sample
					// long.
					if (lNewendtime.Ticks <= lNewstarttime.Ticks)
						lNewendtime = lNewstarttime.AddSeconds(m_SampleRate);
				}
				else
				{
					int s1, s2;

					// In slow mode alignment uses whole seconds. For example, if the start is 25 s
					// after the logger's start time and the rate is 8 s, 25 % 8 = 1, so the start
					// moves back 1 s to 24 s.
					s1 = (int)((lNewstarttime.Ticks - ltimestart.Ticks) / 10000000.0);
					s2 = (int)s1 % (int)m_SampleRate;
					if (s2 != 0)
						lNewstarttime = lNewstarttime.AddSeconds(-s2);

					// The end is aligned the same way. An end 35 s after the logger start at 8 s
					// gives 35 % 8 = 3 and moves back to 32 s.
					s1 = (int)((lNewendtime.Ticks - ltimestart.Ticks) / 10000000.0);
					s2 = (int)s1 % (int)m_SampleRate;
					if (s2 != 0)
						lNewendtime = lNewendtime.AddSeconds(-s2);
					// in case of (lNewendtime.Ticks <= lNewstarttime.Ticks)
					if (lNewendtime.Ticks <= lNewstarttime.Ticks)
						lNewendtime = lNewstarttime.AddSeconds(m_SampleRate);
				}

				// The requested range is clamped again after alignment, because moving it back can
				// place it before the logger's start time.
				if (lNewstarttime < ltimestart) lNewstarttime = ltimestart;
				if (lNewstarttime >= ltimeend)
					return false;
				if (lNewendtime < lNewstarttime)
					return false;
				if (lNewendtime > ltimeend) lNewendtime = ltimeend;

				TimeSpan SpanL;
				SpanL = lNewendtime.Subtract(lNewstarttime);
				// A range shorter than one sample is refused.
				if (SpanL.TotalSeconds < m_SampleRate)
				{
					return false;
				}


				SpanL = SpanL.Add(new TimeSpan((long)(m_SampleRate * 10000000)));
				//if Sample Rate is fast, Start and End Time are all goingto be altered to match the fast sample rate
				StartLTime = (lNewstarttime.Ticks - ltimestart.Ticks) / 10000000.0;
				// One sample interval is added to the end so that the sample at the end time is
				// included.
				EndLTime = (lNewendtime.Ticks - ltimestart.Ticks) / (10000000.0) + m_SampleRate;

				temp = StartLTime / m_SampleRate; temp = (long)temp;
				// StartLTime becomes a count of readings: whole samples since the logger's start
				// times the active channel count. For example, 24 s at 8 s with 3 channels gives 9
				// readings, an offset of 18 bytes.
				StartLTime = temp * m_SampleRate; StartLTime /= m_SampleRate; StartLTime *= NumAct; StartLTime = (long)StartLTime;

				// The end becomes a reading count as well. An end of 32 s plus 8 gives 40 s, 5
				// samples, and with 3 channels 15 readings.
				temp = (float)(EndLTime / m_SampleRate); temp = (long)temp;
				EndLTime = temp * m_SampleRate; EndLTime /= m_SampleRate; EndLTime *= NumAct; EndLTime = (long)EndLTime;

				// Offsets are in bytes at 2 per reading. Continuing the example, 9 and 15 readings
				// give offsets 18 and 30, a span of 6 readings or two scans.
				uint order1 = (uint)(StartLTime * 2);
				uint order2 = (uint)(EndLTime * 2);

				// A range that covers no full scan is refused.
				if (((EndLTime - StartLTime) / NumAct) == 0)
				{
					return false;
				}

				string msg;
				m_DataStartOffsetSRX = order1;
				// Offsets must fall on a full scan of all active channels, which is 2 × NumAct
				// bytes. A misaligned offset is rounded down and the user is told.
				if (m_DataStartOffsetSRX % (2 * NumAct) != 0)
				{
					msg = string.Format("Start offset is wrong: {0}, corrected", m_DataStartOffsetSRX);
					order1 = order1 - (uint)(order1 % (2 * NumAct));
					m_DataStartOffsetSRX = order1;
					MessageBox.Show(msg);
				}
				m_DataEndOffsetSRX = order2;
				if (m_DataEndOffsetSRX % (2 * NumAct) != 0)
				{
					msg = string.Format("End offset is wrong: {0}, corrected", m_DataEndOffsetSRX);
					order2 = order2 - (uint)(order2 % (2 * NumAct));
					m_DataEndOffsetSRX = order2;
					MessageBox.Show(msg);
				}
				// This counts readings, not bytes: the byte span divided by 2.
				m_NumberOfBackupReadings = (m_DataEndOffsetSRX - m_DataStartOffsetSRX) / 2;

				// The m_ backup times are kept in local time for display, and TimeBackupStart and
				// TimeBackupEnd stay in the comparison domain.
				m_BackupStartTimeSRX = lNewstarttime.ToLocalTime();
				m_BackupEndTimeSRX = lNewendtime.ToLocalTime();
				TimeBackupStart = lNewstarttime;
				TimeBackupEnd = lNewendtime;
				m_BackupThreadSRX = new Thread(new ThreadStart(this.BackupTaskSRX));

				// This thread is not a background thread, unlike the one started by the other
				// overload. It keeps the process alive until the ranged backup ends.
				m_BackupThreadSRX.IsBackground = false;
				m_BackupThreadSRX.Priority = ThreadPriority.Normal;
				m_BackupThreadSRX.Start();

				return true;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return false;
			}
		}

		public override int MakeChannelSetupString(ref char[] data, int index, ref int cmdLength)
		{
			try
			{
				int currentchindex;
				CSRXChannel ch = ((CSRXChannel)Channels[index]);
				// The equation details are copied into the channel first, so the protocol builder
				// can put them in the command.
				ImportEquation(ref ch);
				// The return value is the expected reply length, and cmdLength receives the
				// command length. SetupLogger sizes the reply buffer from both.
				currentchindex = m_ProtocolSRX.GetChannelSetupCmd(ref data, ref cmdLength, ch, int.Parse(m_SerialNumber));

				return currentchindex;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return 0;
			}

		}

		public override int MakeDigitalSetupString(ref char[] data, ref int cmdlen)
		{
			try
			{
				uint lTemp, i1;
				// The fields are written at ConfigDigitalCmdOffset positions: serial 4, interval
				// 7, reads-before-save 11, flags 12, delay 14 and 16, battery counter 18, idle
				// timeout 20, clock 21, user blocks 29 and the password field 31. data must hold
				// at least 40 characters.
				char[] sn = new char[3];
				sn = SNString2Char(m_SerialNumber);
				for (i1 = 0; i1 < 3; i1++)
					data[4 + i1] = sn[i1];

				// ReadsB4Save is clamped to 1..256 because it is sent as one byte holding the
				// value minus one.
				if (m_ReadsB4Save == 0) m_ReadsB4Save = 1;
				if (m_ReadsB4Save > 256) m_ReadsB4Save = 256;

				// This is the interval written to the logger, in timer periods per save. With the
				// slow period of 1/4096 s, an 8 s rate and 1 read before save, it is 8 × 4096 =
				// 32768.
				lTemp = (uint)(SampleRate / m_ReadsB4Save / m_Period);
				// BitConverter uses the machine byte order, so on little-endian hosts the low byte
				// is written first, the order ParseStatus reads back.
				byte[] temparray = BitConverter.GetBytes(lTemp);
				for (i1 = 0; i1 < 4; i1++)
					data[7 + i1] = Convert.ToChar(temparray[i1]);

				// The byte sent is the count minus one. The ParseStatus step adds the one back.
				data[11] = Convert.ToChar(m_ReadsB4Save - 1);

				// At least one user block is always sent, even when m_NumBlocks is 0.
				m_UserMemBlocks = m_NumBlocks;
				if (m_UserMemBlocks < 1) m_UserMemBlocks = 1;
				temparray = BitConverter.GetBytes((ushort)m_UserMemBlocks);
				for (i1 = 0; i1 < 2; i1++)
					data[29 + i1] = Convert.ToChar(temparray[i1]);

				//set flags
				m_Flags = 0;
				// The bits match SRXFlagBits: 0x01 stop-when-full, 0x02 fast sample, 0x04 alarm,
				// 0x10 battery switch. Stop-when-full with alarm gives 0x0005. The wrap bit 0x08
				// and the reset bits are never sent.
				if (m_IsStopWhenFullMode)
					m_Flags |= 0x01;
				if (m_IsFastSampleMode)
					m_Flags |= 0x02;
				if (m_LoggerAlarm.IsEnabled)
					m_Flags |= 0x04;
				if (m_IsBatterySwitchEnabled)
					m_Flags |= 0x10;

				temparray = BitConverter.GetBytes(m_Flags);
				for (i1 = 0; i1 < 2; i1++)
					data[12 + i1] = Convert.ToChar(temparray[i1]);

				// Bytes 31 to 38 are filled with the ASCII digits 0 to 7, followed by a
				// terminating zero.
				for (i1 = 0; i1 < 8; i1++)
					data[31 + i1] = (char)(0x30 + i1);
				// i1 is 8 here, so the terminator goes into byte 39.
				data[31 + i1] = (char)0x00;

				// The latency is measured just before the clock is taken, so the correction
				// reflects the link as it is now. This is an extra exchange with the logger.
				m_CommandLatency = TestConnectionLoopTimeSRX(m_SerialNumber);
				double lBaudRate = m_DefaultBaudRateSRX;
				string lStrBaudRate = GetConnectionInfoBaudRateSRX();
				// A BaudRate from the connection settings replaces the default only when it is
				// present.
				if (lStrBaudRate != string.Empty)
				{
					lBaudRate = Convert.ToDouble(lStrBaudRate);
				}
				if(m_CommandLatency > 0)
				{
					// This adds the transmit time of a 42-byte message at 10 bits per byte. At
					// 115200 baud, 420/115200 s is about 3.65 ms, or 36458 ticks.
					m_CommandLatency += (long)(1 / lBaudRate * 10.0 * 42 * 10000000.0); //assuming the message is 42 bytes long;
				}
				// A single UTC "now" is used for both the delay and the clock, so the two stay
				// consistent.
				m_TimeCur = DateTime.UtcNow;
				ushort SecFromTime1 = 0, SecFromTime2 = 0;
				// A delayed start less than 10 s away, or already past, is sent as zero, which
				// means start now.
				if (m_TimeCur >= m_TimeDelayStart.ToUniversalTime().AddSeconds(-10))
				{
					SecFromTime1 = (ushort)0;
				}
				else
				{
					// The delay is split into 10-second units plus a remainder in 1/4096-second
					// ticks. For example, 125.5 s becomes 12 units and 5.5 s, and 5.5 s is 22528
					// ticks.
					double lValue = (m_TimeDelayStart.ToUniversalTime().Ticks - m_CommandLatency - m_TimeCur.Ticks) / 10000000.0;
					SecFromTime1 = (ushort)(lValue / 10);
					double lValueR = lValue % 10;
					SecFromTime2 = (ushort)(lValueR / PERIODSLOW);
				}

				temparray = BitConverter.GetBytes(SecFromTime1);
				for (i1 = 0; i1 < 2; i1++)
					data[14 + i1] = Convert.ToChar(temparray[i1]);

				temparray = BitConverter.GetBytes(SecFromTime2);
				for (i1 = 0; i1 < 2; i1++)
					data[16 + i1] = Convert.ToChar(temparray[i1]);

				double tmpX;
				if (m_CommandLatency > 0)
				{
					// The clock written to the logger is moved ahead by the measured one-way
					// latency plus 1 ms, so it is current when it arrives.
					tmpX = m_TimeCur.AddTicks(m_CommandLatency + 10000).ToOADate();
				}
				else
				{
					tmpX = m_TimeCur.ToOADate();
				}
				// The clock is sent as an 8-byte OLE Automation date, which ParseStatus reads back
				// from offset 91 of the status reply.
				temparray = BitConverter.GetBytes(tmpX);
				for (i1 = 0; i1 < 8; i1++)
					data[21 + i1] = Convert.ToChar(temparray[i1]);

				// A battery switch counter below 410 falls back to 2048, and one above 32768 is
				// capped at 32768. ParseStatus applies the same limits.
				if (BatterySwitchCounter < 410) BatterySwitchCounter = (ushort)2048;
				if (BatterySwitchCounter > 32768)
					BatterySwitchCounter = (ushort)32768;
				temparray = BitConverter.GetBytes(BatterySwitchCounter);
				for (i1 = 0; i1 < 2; i1++)
					data[18 + i1] = Convert.ToChar(temparray[i1]);

				data[20] = Convert.ToChar(8);//8 sec slow speed scan

				// The builder adds the frame around the fields. Its return value is the expected
				// reply length, and cmdlen receives the command length.
				return m_ProtocolSRX.GetDigitalSetupCmd(ref data, ref cmdlen);
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return 0;
			}

		}

		public override int MakeLoggerDescriptionSetupString(ref char[] data, ref int cmdlen)
		{
			int currentchindex = -1;
			try
			{
				// The whole buffer is cleared so no data from an earlier command is left behind. A
				// failure returns -1, not the 0 the other builders return.
				System.Array.Clear(data, 0, data.Length);

				currentchindex = m_ProtocolSRX.GetSetupLoggerDescCmd(ref data, ref cmdlen, LoggerDescription, int.Parse(m_SerialNumber));
				return currentchindex;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return currentchindex;
		}

		public override int MakePhoneString(ref char[] data, ref int cmdlen)
		{
			try
			{
				char[] sn = new char[3];

				int i1, SN = int.Parse(m_SerialNumber);
				sn = SNInt2Char((uint)SN);
				for (i1 = 0; i1 < 3; i1++)
					data[4 + i1] = sn[i1];

				// The baud rate is sent as its SRXBaudRate ordinal, not as bits per second.
				data[7] = (char)((CSRXLoggerAlarm)LoggerAlarm).BaudRateSRX;

				// The fields follow PhoneConfigCmdOffset: delay after backup 8, call delay 10,
				// next-call delay 12, max calls 14, each low byte first.
				data[8] = (char)(m_LoggerAlarm.DelayAfterBackup & 0x00ff);
				data[9] = (char)((m_LoggerAlarm.DelayAfterBackup & 0xff00) >> 8);
				data[10] = (char)(m_LoggerAlarm.DelayBeforeFirstCalls & 0x00ff);
				data[11] = (char)((m_LoggerAlarm.DelayBeforeFirstCalls & 0xff00) >> 8);
				data[12] = (char)(m_LoggerAlarm.DelayBetweenCalls & 0x00ff);
				data[13] = (char)((m_LoggerAlarm.DelayBetweenCalls & 0xff00) >> 8);
				data[14] = (char)(m_LoggerAlarm.MaxCallCounter & 0x00ff);
				data[15] = (char)((m_LoggerAlarm.MaxCallCounter & 0xff00) >> 8);

				// The phone number is cut to 79 characters and ended with CR and NUL. The field is
				// then padded with spaces to 80 characters. A 79-character number leaves no room
				// for padding.
				for (i1 = 0; i1 < m_LoggerAlarm.PhoneNumber.Length && i1 < 79; i1++)
					data[16 + i1] = (char)m_LoggerAlarm.PhoneNumber[i1];
				// i1 stands just past the copied digits, so CR and NUL follow the number directly,
				// and i1 advances past both.
				data[16 + i1++] = (char)0x0D;
				data[16 + i1++] = (char)0x00;

				for (; i1 < 80; i1++)
					data[16 + i1] = (char)0x20;

				// The password field starts at offset 96, the PhoneConfigCmdOffset value.
				for (i1 = 0; i1 < 8; i1++)
					data[96 + i1] = (char)(0x30 + i1);
				// i1 is 8 here, so the terminator goes into byte 104.
				data[96 + i1] = (char)0x00;

				return m_ProtocolSRX.GetSetupPhoneCmd(ref data, ref cmdlen, int.Parse(m_SerialNumber));
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return 0;
			}

		}

		public override void SetNewLoggerDisplay(bool isAllowingReplacement)
		{
			try
			{
				// An existing display is kept unless the caller allows it to be replaced.
				if (m_LoggerDisplay == null || isAllowingReplacement)
				{
					m_LoggerDisplay = new SRXLoggerDisplay(this);
				}
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(
					exc,
					System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name
					);
			}
		}

		public override bool RunPrecode(string argPrecodeText)
		{
			bool ret = false;
			try
			{
				XMLPrecoder lPreCoder = new XMLPrecoder(this, argPrecodeText);
				// The precoder runs the XML script against this logger. An exception returns
				// false.
				return lPreCoder.RunPrecodeXML();
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return ret;
		}

		#endregion Public Functions

		#region Protected & Internal Functions

		private string GetResource(string resourceName, string resourceDefault)
		{
			// The default is returned when the resource is missing, empty or the lookup throws.
			string retVal = resourceDefault;
			try
			{
				string res = "";
				res = RM.GetString(resourceName, CI);
				if (res != null && res.Length > 0)
				{
					retVal = res;
				}

				return retVal;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return retVal;
			}
		}

		/// <summary>
		/// Returns the text of the first BaudRate node under the root of the connection settings,
		/// or an empty string when there is none or the settings do not parse.
		/// </summary>
		protected virtual string GetConnectionInfoBaudRateSRX()
		{
			XmlDocument doc = new XmlDocument();
			string lStrBaudRate = "";
			try
			{
				if (m_ConnInfo != "")
				{
					doc.LoadXml(m_ConnInfo);
					if (doc.HasChildNodes)
					{
						XmlNode node = doc.ChildNodes[0];
						for (int i = 0; i < node.ChildNodes.Count; i++)
						{
							XmlNode tmpNode = node.ChildNodes[i];
							if (tmpNode.Name == "BaudRate")
							{
								lStrBaudRate = tmpNode.InnerText;
								break;
							}
						}
					}
				}
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}

			return lStrBaudRate;
		}

		protected virtual long TestConnectionLoopTimeSRX(string argSN)
		{
			long ret = 0;
			try
			{
				char[] buffer = new char[50];
				char[] databuffer;
				int blen = 0;
				if (m_ConnInfo != null && m_ConnInfo.Length > 0)
					BConnection.SetConnInfo(m_ConnInfo);

				int DataLength;
				DataLength = m_ProtocolSRX.GetWakeupCmd(ref buffer, ref blen, int.Parse(argSN));
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
					DataLength += blen;
				// This reply buffer is sized without extra room, unlike the other commands.
				databuffer = new char[DataLength];
				// The time before the send is kept, so the delay before transmission can be added
				// to the result.
				System.DateTime lTimeCur = DateTime.UtcNow;
				System.DateTime lBeginSendTime, lEndReceiveTime;

				// This Contact overload returns an array with a success flag, the time the send
				// began and the time the receive ended.
				object[] RetunValList = BConnection.Contact(ref buffer, blen, ref databuffer, ref DataLength, ContactText);
				if (RetunValList != null && RetunValList.Length > 0 && RetunValList[0] != null && (bool)RetunValList[0] == true)
				{
					lBeginSendTime = (DateTime)RetunValList[1];
					lEndReceiveTime = (DateTime)RetunValList[2];

					string lStrBaudRate;
					double lBaudRate = m_DefaultBaudRateSRX;
					lStrBaudRate = GetConnectionInfoBaudRateSRX();
					if (lStrBaudRate != string.Empty)
					{
						lBaudRate = Convert.ToDouble(lStrBaudRate);
					}
					// The round trip, minus the transmit time of 47 bytes at 10 bits per byte, is
					// halved to get the one-way latency. The time spent before the send started is
					// then added on.
					long lDelayFix1 = (long)(1 / lBaudRate * 10.0 * 47 * 10000000L);
					// At 115200 baud, 47 bytes at 10 bits take about 4.08 ms, or 40798 ticks. With
					// a 20 ms round trip this gives (200000 - 40798) / 2, about 8 ms one way, plus
					// any wait before sending.
					long lDelayFix2 = lBeginSendTime.ToUniversalTime().Ticks;
					// The result is in ticks of 100 ns. It is zero when the contact fails, and
					// callers then skip the latency correction.
					ret = (lEndReceiveTime.ToUniversalTime().Ticks - (lDelayFix2 + lDelayFix1)) / 2L +(lDelayFix2 - lTimeCur.Ticks);
				}
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					 System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return ret;
		}

		protected bool ProtocolCheckCheckSumSRX(ref char[] buffer, long length)
		{
			// These two wrappers let derived classes reach the private protocol object.
			return m_ProtocolSRX.CheckCheckSum(ref buffer, length);
		}

		protected uint ProtocolGetBlockDataCmdSRX(ref char[] buffer, uint BackLength, ref uint cmdLength, int SerialNumber)
		{
			return m_ProtocolSRX.GetBlockDataCmd(ref buffer, BackLength, ref cmdLength, SerialNumber);
		}

		protected void BackupTaskSRX()
		{
			try
			{
				if (m_ConnInfo != null && m_ConnInfo.Length > 0)
					BConnection.SetConnInfo(m_ConnInfo);
				m_BackupPositionSRX = 0;
				// Relative offsets become addresses. A start pointer of 1000 with an offset of 18
				// gives 1018. Values past physical memory are wrapped later by BackupBlockSRX.
				uint StartOffsetL = m_StartDataPointerSRX + m_DataStartOffsetSRX;
				uint EndOffsetL = m_StartDataPointerSRX + m_DataEndOffsetSRX;

				// A cancel before any block is fetched returns without raising the finished event.
				if (m_CancelBackupDataSRX) return;
				BackUpFinishedArgs e = new BackUpFinishedArgs(m_LoggerName, m_NumberOfBackupReadings);

				uint blockindex = 0;
				TimeSpan ts;
				DateTime startBackupTime = DateTime.UtcNow;
				// The block index starts at 0 and goes by reference, so the channel rotation
				// persists across every block of this backup.
				if (!BackupBlockSRX(StartOffsetL, EndOffsetL, ref blockindex))
				{
					ts = DateTime.UtcNow.Subtract(startBackupTime);
					Preferences.PrefsSingleton.PromptMsg(m_LoggerName, "Total Backup Time: " + ts.Duration(), OutputKey.wrkProgress);
					Application.DoEvents();
					e.Success = false;
					e.Position = m_BackupPositionSRX;
					OnBackupFinished(e);
					return;
				}

				// record/alert the total backup time
				ts = DateTime.UtcNow.Subtract(startBackupTime);
				Preferences.PrefsSingleton.PromptMsg(m_LoggerName, "Total Backup Time: " + ts.Duration(), OutputKey.wrkProgress);
				Application.DoEvents();
				// The finished event reports the outcome and how many readings were handed over.
				// An exception inside the task raises no finished event.
				e.Success = true;
				e.Position = m_BackupPositionSRX;
				OnBackupFinished(e);
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		protected bool BackupBlockSRX(uint ptStart, uint ptEnd, ref uint currentchindex)
		{
			try
			{
				int SerialNumber = Int32.Parse(m_SerialNumber);
				bool IsSuccess = false;
				// One slot per active in-situ channel. The loop below fills it with list indices
				// of those channels, in list order.
				int[] chindexes = new int[(int)NumberOfActiveInSituSRX];
				int i1, chindex = 0, lastchindex = 0;
				char[] buffer = new char[24];
				// BlLength is the block size with its lowest bit cleared, so a request never
				// splits a 2-byte reading. A block size of 3001 becomes 3000.
				uint currentindex, BlLength = (uint)(m_BlockSizeSRX & 0xFFFFFFFE), maxlen = BlLength, retlen;
				uint leftbytes, totalblocks, StartOffset;
				uint EndOffset;
				// The extra 50 characters hold the reply's serial number, checksum and any IC-101
				// echo around the block data.
				char[] databuffer = new char[BlLength + 50];

				//the ex-situ readings are merged into the backup data, so more room is needed
				if (NumberOfActiveExSituSRX > 0)
					maxlen = (uint)(NumberOfActiveExSituSRX * 2
						+ Math.Ceiling(BlLength * (1.0 + (double)NumberOfActiveExSituSRX / (double)NumberOfActiveInSituSRX)));

				ushort[] data = new ushort[maxlen];
				uint totallen = 0;

				StartOffset = ptStart;
				EndOffset = ptEnd;

				// totalblocks rounds up. A range of 7000 bytes with 3000-byte blocks gives 3
				// blocks, and the last one carries the 1000 leftover bytes.
				leftbytes = (EndOffset - ptStart) % BlLength;
				if (leftbytes == 0)
					totalblocks = (uint)((EndOffset - ptStart) / BlLength);
				else
					totalblocks = (uint)((EndOffset - ptStart) / BlLength + 1);

				// lastchindex ends at the list index of the last active in-situ channel, which
				// marks the end of each scan.
				for (i1 = 0; i1 < Channels.Count; i1++)
				{
					if (Channels[i1].IsActive && Channels[i1].ChannelSourceType == ChannelSourceTypeKey.SR_SRP_InSitu)
					{
						chindexes[chindex++] = i1;
						lastchindex = i1;
					}
				}

				Preferences.PrefsSingleton.PromptMsg(m_LoggerName, string.Format("{0} Blocks to Backup.", totalblocks), OutputKey.wrkProgress);
				Application.DoEvents();

				m_BackupBlockProcessPositionSRX = 0;
				i1 = 0;

				// The loop ends when every block is fetched or when enough readings have been
				// collected, whichever comes first.
				while ((i1 < (int)totalblocks) && (m_BackupPositionSRX < m_NumberOfBackupReadings))
				{
					if (m_CancelBackupDataSRX)
					{
						return false;
					}

					// Addresses wrap at the end of physical memory. The mask only keeps this wrap
					// if m_MaxPhysicalAddressSRX is a power of two.
					StartOffset = StartOffset & (m_MaxPhysicalAddressSRX - 1);
					// Each block ends BlLength bytes after its start, wrapped by the same mask, so
					// a block can end past address zero.
					EndOffset = (StartOffset + BlLength) & (m_MaxPhysicalAddressSRX - 1);
					// Only the final block is shortened to the leftover bytes. Every other block
					// covers exactly BlLength bytes.
					if ((i1 == (totalblocks - 1)) && (leftbytes != 0))
					{
						EndOffset = (uint)(StartOffset + leftbytes);
					}

					uint count;
					retlen = 0;
					currentindex = 0;
					Array.Clear(buffer, 0, buffer.Length);
					buffer[currentindex++] = (char)((byte)(StartOffset));
					buffer[currentindex++] = (char)((byte)(StartOffset >> 8));
					// Each address goes out as three bytes: the low two bytes, then the address
					// divided by 65536 as a third byte. For example, 0x012345 is sent as 0x45,
					// 0x23, 0x01.
					buffer[currentindex++] = (char)(StartOffset / MAXSLOWINTERVALWITHBATTERYSWITCH);
					buffer[currentindex++] = (char)((byte)(EndOffset));
					buffer[currentindex++] = (char)((byte)(EndOffset >> 8));
					buffer[currentindex++] = (char)(EndOffset / MAXSLOWINTERVALWITHBATTERYSWITCH);
					retlen += 6;
					retlen += 6 + 3;

					// When the range crosses the end of physical memory, the requested length
					// counts up to the end and then on from address zero. For example, with max
					// 0x10000, start 0xF000 and end 0x0800, the length is 0x1800.
					if (StartOffset > EndOffset)
					{
						count = m_ProtocolSRX.GetBlockDataCmd(ref buffer, m_MaxPhysicalAddressSRX - StartOffset + EndOffset,
							ref retlen, SerialNumber);
					}
					else
					{
						count = m_ProtocolSRX.GetBlockDataCmd(ref buffer, EndOffset - StartOffset, ref retlen, SerialNumber);
					}
					if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
						count += retlen;

					// Each block is retried up to m_RetriesSRX times. A successful reply with a
					// good checksum sets count to the received length and leaves the loop.
					for (currentindex = 0; currentindex < m_RetriesSRX; currentindex++)
					{
						if (m_CancelBackupDataSRX)
						{
							return false;
						}
						// The receive buffer is cleared before each try, so that a short reply
						// cannot pass using leftover data.
						Array.Clear(databuffer, 0, databuffer.Length);
						int sendretlen = (int)retlen; int recvretlen = (int)count;

						IsSuccess = BConnection.Contact(ref buffer, sendretlen, ref databuffer, ref recvretlen, true, ContactText);
						if (IsSuccess)
						{
							if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
							{
								// The IC-101 echo is removed before the checksum check, as in
								// ContactConn.
								recvretlen = recvretlen - (int)retlen;
								Array.Copy(databuffer, (int)retlen, databuffer, 0, recvretlen);
							}
							if (m_ProtocolSRX.CheckCheckSum(ref databuffer, recvretlen))
							{
								count = (uint)recvretlen;
								break;
							}
						}
						Preferences.PrefsSingleton.PromptMsg(m_LoggerName,
							String.Format(msg_ContactFailureSRX[1], i1, totalblocks, currentindex + 1, m_RetriesSRX),
							OutputKey.wrkError);
						Application.DoEvents();
					}
					// Running out of retries on any block stops the whole backup with a failure.
					if (currentindex >= m_RetriesSRX)
					{
						IsSuccess = false;
						break;
					}

					// The work array is cleared for each block and refilled from index 0.
					Array.Clear(data, 0, data.Length);
					totallen = 0;
					uint a;

					// Readings start at offset 3 and stop two characters before the end of the
					// reply. Each reading is two characters, high byte first.
					for (a = 3; a < count - 2; a += 2)
					{
						if (m_CancelBackupDataSRX)
						{
							return false;
						}

						char h1, h2;
						h1 = databuffer[a];
						h1 = (char)(h1 << 8);
						h2 = databuffer[a + 1];
						h1 |= h2;
						char rawValue = h1;
						// currentchindex is passed by reference and keeps its value across blocks.
						// It walks the active in-situ channels round-robin, so the interleaving
						// stays in step even when a block ends in the middle of a scan.
						chindex = chindexes[currentchindex];

						// fix for rev A3 firmware
						if (CFileFrame.GetIsChannelConfigurable(Channels[chindex].ChannelType))
						{
							//changed to factory raw values
							h1 = (char)(h1 & 0xF000);
							rawValue = (char)(rawValue & 0x0FFF);
							rawValue = (char)((ushort)(rawValue * Channels[chindex].FactSpan + Channels[chindex].FactZero));
							rawValue = (char)(rawValue & 0x0FFF);
							h1 |= rawValue;
						}
						else
						{
							// A resolution mask of 0xFFFF leaves the reading raw. Any other mask
							// rescales the whole 16 bits with the factory span and zero.
							if (Channels[chindex].ResolutionMask != 0xFFFF)
							{
								//changed to factory raw values
								rawValue = (char)((ushort)(rawValue * Channels[chindex].FactSpan + Channels[chindex].FactZero));
							}
							h1 = rawValue;
						}

						// The rotation wraps to the first active channel after the last one.
						currentchindex++;
						if (currentchindex >= chindexes.Length)
						{
							currentchindex = 0;
						}
						//index from 0 to chindexes.Length
						data[totallen++] = h1;

						//merge the ex-situ readings after the last active in-situ channel
						if (chindex == lastchindex && NumberOfActiveExSituSRX > 0)
						{
							for (int i2 = 0; i2 < NumberOfActiveExSituSRX; i2++)
								data[totallen++] = (ushort)Math.Min(65535u, totallen);
						}

						// The position counts in-situ readings only. The merged ex-situ entries do
						// not add to it.
						m_BackupPositionSRX++;
						if (m_BackupPositionSRX >= m_NumberOfBackupReadings)
						{
							break;
						}
					}

					// Only the filled part of the work array is handed on, so the processor gets
					// an exact-length block.
					ushort[] tempdata = new ushort[totallen];
					Array.Copy(data, 0, tempdata, 0, totallen);
					// BackupBlockProcessSRX returns true only once every requested reading has
					// been handed over. That ends the block loop with success.
					if (BackupBlockProcessSRX(tempdata, i1, (int)totalblocks))
					{
						IsSuccess = true;
						break;
					}

					i1++;
					// The next block starts BlLength bytes later. The mask at the top of the loop
					// wraps it around physical memory.
					StartOffset = StartOffset + BlLength;
				}
				return IsSuccess;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return false;
			}
		}

		protected bool BackupBlockProcessSRX(ushort[] argData, int argCurrentBlock, int argTotalBlocks)
		{
			bool exitStatus = false;

			try
			{
				// Each block gets its own event argument, carrying the data and the position after
				// this block.
				LoggerBackingUpArgs e = new LoggerBackingUpArgs(m_LoggerName, m_NumberOfBackupReadings);

				e.data = argData;
				e.Position = m_BackupPositionSRX;
				CSRXBlockProcess blkProc = new CSRXBlockProcess();
				blkProc.m_eventarg = e;
				blkProc.m_Logger = this;
				blkProc.TotalBlocks = argTotalBlocks;
				blkProc.CurrentBlock = argCurrentBlock;

				Thread tBlockprocess = new Thread(new ThreadStart(blkProc.SendDataBlockForProcessing));
				tBlockprocess.IsBackground = true;
				// The processing thread runs in the background at the highest priority. It will
				// not keep the process alive if the backup is abandoned.
				tBlockprocess.Priority = ThreadPriority.Highest;
				tBlockprocess.Start();
				Application.DoEvents();
				// Block processing runs on its own thread. The caller waits only after the last
				// block, so earlier blocks can overlap with the next serial read.
				if (m_BackupPositionSRX >= m_NumberOfBackupReadings)
				{
					while (tBlockprocess.IsAlive)
					{
						Thread.Sleep(100);
					}
					exitStatus = true;
				}
				return exitStatus;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return exitStatus;
			}
		}

		internal void BackupBlockRiser(LoggerBackingUpArgs e)
		{
			try
			{
				// The raw readings are added to the graph frame before the backing-up event is
				// raised, so handlers see them already stored.
				GraphFrameLogger.AddRawData(e.data);
				OnLoggerBackingUp(e);
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		private string CHDesc2String(char[] source)
		{
			string destination = "";
			int i = 0;

			// Copying stops at the first character outside space to 255, so a NUL or control
			// character ends the description. "Temp" followed by NULs gives "Temp".
			while (i < source.Length)
			{
				if (source[i] < ' ' || source[i] > (char)255)
					break;

				destination += Convert.ToChar(source[i++]);
				if (i >= source.Length)
					break;
			}

			return destination;
		}

		private ACR.PRIVONO.TRDrivers.BaseContactResultKey ContactConn(char[] cmdbuf, int cmdlen, ref char[] retbuf, ref int retlen, int retries, string optionalText)
		{
			try
			{
				int i;
				int readcnt = 0;
				int datalength = 0;
				// Each attempt passes the expected length in as ReceivedCount, and the connection
				// reports back how many characters arrived.
				for (i = 0; i < retries; i++)
				{
					// A cancel request also cancels the contact in progress, so the connection
					// stops waiting.
					if (IsCancelRetries)
					{
						BConnection.IsCancelContact = true;
						return ACR.PRIVONO.TRDrivers.BaseContactResultKey.ResponseFail;
					}

					bool ret;
					int ReceivedCount = retlen;
					ret = BConnection.Contact(ref cmdbuf, cmdlen, ref retbuf, ref ReceivedCount, false, ContactText);
					if (ret == true)
					{
						// readcnt keeps the full received count, while datalength is the part left
						// after the echo is removed.
						datalength = readcnt = ReceivedCount;
						if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
						{
							// The first cmdlen characters of the reply are dropped on IC-101
							// before the checksum is checked.
							datalength = readcnt - cmdlen;
							if (datalength < 0) datalength = 0;
							Array.Copy(retbuf, cmdlen, retbuf, 0, datalength);
						}
						// A reply with a length other than the one expected fails at once, without
						// a retry.
						if (readcnt != retlen)
							return BaseContactResultKey.ResponseFail;
						if (m_ProtocolSRX.CheckCheckSum(ref retbuf, datalength))
							break;
					}
					Preferences.PrefsSingleton.PromptMsg(m_LoggerName, String.Format("{0} {1}/{2}.", msg_ContactFailureSRX[0], i + 1, m_RetriesSRX),
						String.Format("{0} {1}/{2}.", msg_ContactFailureSRX[1], i + 1, m_RetriesSRX), OutputKey.wrkError);
					Application.DoEvents();
				}

				if (i >= m_RetriesSRX)
				{
					return BaseContactResultKey.ResponseFail;
				}

				// On success, retlen holds the received count, which on IC-101 still includes the
				// echo length.
				retlen = readcnt;
				return BaseContactResultKey.ResponseSuccess;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return BaseContactResultKey.ResponseFail;
			}
		}

		internal ArrayList GetAvailableChannelConfigInfo(int chConfigTypeNumber)
		{
			// Each lookup opens its own database connection and closes it in the finally block,
			// even on error.
			ArrayList chMappingList = new ArrayList();
			OleDbConnection cn = new OleDbConnection();

			try
			{
				OleDbCommand objCommand = new OleDbCommand();
				if (Preferences.PrefsSingleton.OpenDbConnection(ref cn))
				{

					objCommand.Connection = cn;
					// The result is every configuration row for the type, in CC_ORDER order. The
					// list is empty when the database cannot be opened or has no rows.
					objCommand.CommandText = "SELECT * FROM {0}  WHERE {1}.CC_CONFIGID = {2}" + " ORDER BY {1}.CC_ORDER ASC";
					objCommand.CommandText = String.Format(objCommand.CommandText, "tbl_channelconfig",
						"tbl_channelconfig", chConfigTypeNumber.ToString());


					OleDbDataReader objReader = objCommand.ExecuteReader();

					if (objReader.HasRows)
					{
						while (objReader.Read())
						{
							//store the ChannelConfig information
							CSRXRangeGainMapping tmpRangeGainMap = new CSRXRangeGainMapping();
							tmpRangeGainMap.ChannelTypeNumber = (int)objReader["CC_ID"];
							tmpRangeGainMap.ChannelConfigurableTypeNumber = (int)objReader["CC_CONFIGID"];
							tmpRangeGainMap.IsShunt = (bool)(objReader["CC_SHUNT"]);
							tmpRangeGainMap.IsPullUp = (bool)(objReader["CC_PULLUP"]);
							tmpRangeGainMap.IsRange = (bool)(objReader["CC_RANGE"]);
							tmpRangeGainMap.Mapping = (byte)((int)objReader["CC_GAINMAP"]);
							tmpRangeGainMap.Gain = (byte)((int)objReader["CC_GAIN"]);
							tmpRangeGainMap.Order = (int)objReader["CC_ORDER"];

							chMappingList.Add(tmpRangeGainMap);
						}
					}
					objReader.Close();
				}
				return chMappingList;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(
					exc,
					System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name
					);
				return chMappingList;
			}
			finally
			{
				cn.Close();
			}
		}

		private CSRXRangeGainMapping GetChannelConfigInfo(CSRXChannel srxChannel)
		{
			CSRXRangeGainMapping tmpRangeGainMap = null;
			OleDbConnection cn = new OleDbConnection();

			try
			{
				OleDbCommand objCommand = new OleDbCommand();
				if (Preferences.PrefsSingleton.OpenDbConnection(ref cn))
				{
					int type = srxChannel.RangeGainMapping.ChannelConfigurableTypeNumber;
					bool bIsShunt = srxChannel.RangeGainMapping.IsShunt;
					bool bIsPullup = srxChannel.RangeGainMapping.IsPullUp;
					bool bIsRange = srxChannel.RangeGainMapping.IsRange;
					int mapping = srxChannel.RangeGainMapping.Mapping;

					objCommand.Connection = cn;
					// The query matches the channel's configurable type, shunt, pull-up, range and
					// gain mapping exactly. Only the first matching row is read, and null means no
					// row matched.
					objCommand.CommandText = "SELECT * FROM {0}" +
						"  WHERE {1}.CC_CONFIGID = {2}" +
						" AND {1}.CC_SHUNT = {3}" +
						" AND {1}.CC_PULLUP = {4}" +
						" AND {1}.CC_RANGE = {5}" +
						" AND {1}.CC_GAINMAP = {6}";
					// The flags are written into the SQL text as "True" or "False" by
					// bool.ToString.
					objCommand.CommandText = String.Format(objCommand.CommandText, "tbl_channelconfig",
						"tbl_channelconfig", type.ToString(),
						bIsShunt.ToString(), bIsPullup.ToString(), bIsRange.ToString(), mapping.ToString());


					OleDbDataReader objReader = objCommand.ExecuteReader();

					if (objReader.HasRows)
					{
						if (objReader.Read())
						{
							//store the ChannelConfig information
							tmpRangeGainMap = new CSRXRangeGainMapping(srxChannel);
							tmpRangeGainMap.ChannelTypeNumber = (int)objReader["CC_ID"];
							tmpRangeGainMap.ChannelConfigurableTypeNumber = (int)objReader["CC_CONFIGID"];
							tmpRangeGainMap.IsShunt = (bool)(objReader["CC_SHUNT"]);
							tmpRangeGainMap.IsPullUp = (bool)(objReader["CC_PULLUP"]);
							tmpRangeGainMap.IsRange = (bool)(objReader["CC_RANGE"]);
							tmpRangeGainMap.Mapping = (byte)((int)objReader["CC_GAINMAP"]);
							tmpRangeGainMap.Gain = (byte)((int)objReader["CC_GAIN"]);
							tmpRangeGainMap.Order = (int)objReader["CC_ORDER"];
						}
					}
					objReader.Close();
				}
				return tmpRangeGainMap;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(
					exc,
					System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name
					);
				return tmpRangeGainMap;
			}
			finally
			{
				cn.Close();
			}

		}

		internal CSRXRangeGainMapping GetChannelConfigInfo(CSRXChannel srxChannel, int chOrder)
		{
			CSRXRangeGainMapping tmpRangeGainMap = null;
			OleDbConnection cn = new OleDbConnection();

			try
			{
				OleDbCommand objCommand = new OleDbCommand();
				if (Preferences.PrefsSingleton.OpenDbConnection(ref cn))
				{
					int type = srxChannel.RangeGainMapping.ChannelConfigurableTypeNumber;

					objCommand.Connection = cn;
					// This lookup takes the row with the given CC_ORDER for the type.
					// ParseChannelConfigInfo asks for order 0 as its fallback.
					objCommand.CommandText = "SELECT * FROM {0}" +
						"  WHERE {1}.CC_CONFIGID = {2}"
						+ " AND {1}.CC_ORDER = {3}";
					objCommand.CommandText = String.Format(objCommand.CommandText, "tbl_channelconfig",
						"tbl_channelconfig", type.ToString(), chOrder.ToString());


					OleDbDataReader objReader = objCommand.ExecuteReader();

					if (objReader.HasRows)
					{
						if (objReader.Read())
						{
							//store the ChannelConfig information
							tmpRangeGainMap = new CSRXRangeGainMapping(srxChannel);
							tmpRangeGainMap.ChannelTypeNumber = (int)objReader["CC_ID"];
							tmpRangeGainMap.ChannelConfigurableTypeNumber = (int)objReader["CC_CONFIGID"];
							tmpRangeGainMap.IsShunt = (bool)(objReader["CC_SHUNT"]);
							tmpRangeGainMap.IsPullUp = (bool)(objReader["CC_PULLUP"]);
							tmpRangeGainMap.IsRange = (bool)(objReader["CC_RANGE"]);
							tmpRangeGainMap.Mapping = (byte)((int)objReader["CC_GAINMAP"]);
							tmpRangeGainMap.Gain = (byte)((int)objReader["CC_GAIN"]);
							tmpRangeGainMap.Order = (int)objReader["CC_ORDER"];
						}
					}
					objReader.Close();
				}
				return tmpRangeGainMap;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(
					exc,
					System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name
					);
				return tmpRangeGainMap;
			}
			finally
			{
				cn.Close();
			}

		}

		internal string GetChannelDescription(int chTypeNumber)
		{
			// The type number as text is the fallback description when the database gives none.
			string tmpDescription = chTypeNumber.ToString();
			OleDbConnection cn = new OleDbConnection();

			try
			{
				OleDbCommand objCommand = new OleDbCommand();
				if (Preferences.PrefsSingleton.OpenDbConnection(ref cn))
				{

					objCommand.Connection = cn;
					objCommand.CommandText = "SELECT * FROM {0}" +
						"  WHERE {1}.CH_ID = {2}";
					objCommand.CommandText = String.Format(objCommand.CommandText,
						"tbl_channel",
						"tbl_channel",
						chTypeNumber.ToString());


					OleDbDataReader objReader = objCommand.ExecuteReader();

					if (objReader.HasRows)
					{
						if (objReader.Read())
						{
							tmpDescription = (string)objReader["CH_DESC"];
						}
					}
					objReader.Close();
				}
				return tmpDescription;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(
					exc,
					System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name
					);
				return tmpDescription;
			}
			finally
			{
				cn.Close();
			}

		}

		private bool GetIsMyProductType(string ProductID)
		{
			bool retvar = false;
			try
			{
				OleDbCommand objCommand = new OleDbCommand();
				objCommand.Connection = Preferences.PrefsSingleton.OpenConnection();
				// The product ID is passed as a parameter, while the logger type number is written
				// into the SQL text. Any row makes the result true.
				objCommand.CommandText = "SELECT tbl_srx.SRX_PRODUCT_ID, tbl_srx.SRX_LOGGER_ID FROM tbl_srx" +
					" WHERE (((tbl_srx.SRX_PRODUCT_ID)=?))" + " AND tbl_srx.SRX_LOGGER_ID=" + LoggerType.ToString();
				// A null product ID is matched as an empty string.
				objCommand.Parameters.AddWithValue("@ProductID", ProductID ?? "");

				OleDbDataReader objReader = objCommand.ExecuteReader();
				if (objReader.HasRows)
				{
					retvar = true;
					objReader.Close();
				}
				else
				{
					objReader.Close();
					retvar = false;
				}
				// The connection is closed and disposed only on the normal path.
				objCommand.Connection.Close();
				objCommand.Connection.Dispose();
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return retvar;
		}

		private string GetLoggerSN()
		{
			try
			{
				char[] buffer = new char[50];
				char[] databuffer;
				int blen = 0;
				int DataLength;
				bool IsSuccess = false;

				if (m_ConnInfo != null && m_ConnInfo.Length > 0)
					BConnection.SetConnInfo(m_ConnInfo);

				// The status command is sent once, addressed to the current serial number, and
				// only the serial number of the reply is used.
				DataLength = m_ProtocolSRX.GetStatusCmd(ref buffer, ref blen, int.Parse(m_SerialNumber));
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
					DataLength += blen;
				databuffer = new char[DataLength + blen];
				IsSuccess = BConnection.Contact(ref buffer, blen, ref databuffer, ref DataLength, false, ContactText);
				if (!IsSuccess)
				{
					Preferences.PrefsSingleton.PromptMsg(m_LoggerName, msg_ContactFailureSRX[1], OutputKey.wrkError);
					Application.DoEvents();
					return "";
				}
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
				{
					DataLength = DataLength - blen;
					Array.Copy(databuffer, blen, databuffer, 0, DataLength);
				}

				if (!m_ProtocolSRX.CheckCheckSum(ref databuffer, DataLength))
					return "";

				char[] tmp = new char[3];
				Array.Copy(databuffer, 0, tmp, 0, 3);

				// always return data to UI, no need to check on SN mismatch
				return SNChar2String(tmp);

			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return "";
			}

		}

		private bool ImportEquation(ref CSRXChannel ch)
		{
			bool bRet = false;
			try
			{
				// The channel's equation number and type are copied into EquInfoSys before the
				// lookup fills in the rest. The lookup's success is returned.
				ch.EquInfoSys.EqnNumber = ch.Equation;
				ch.EquInfoSys.EqnChannelType = (int)ch.ChannelType;
				bRet = Preferences.PrefsSingleton.GetEquationInfoWithoutAxis(m_LoggerType, ch.EquInfoSys.EqnChannelType, ch.EquInfoSys.EqnNumber,
					ref ch.EquInfoSys);


			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return bRet;

		}

		internal void MakeXML(ref string buffer)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				string strMsg = "<Logger>\r\n";
				// Text fields are escaped by ReplaceXML so that descriptions with markup
				// characters still parse.
				strMsg += "<SN>" + m_SerialNumber + "</SN>\r\n";	//NumberInvariantString Logger Serial Number
				strMsg += "<Firmware>" + m_VersionString + "</Firmware>\r\n";
				strMsg += "<Name>" + ReplaceXML(this.LoggerDescription) + "</Name>\r\n";
				strMsg += "<Type>" + string.Format("{0}", LoggerType) + "</Type>\r\n";
				strMsg += "<SampleRate>" + string.Format("{0}", this.SampleRate) + "</SampleRate>\r\n";

				// TimeStart and TimeEnd are the UTC values from ParseStatus, written as OLE
				// Automation dates.
				strMsg += "<StartTime>" + string.Format("{0}", TimeStart.ToOADate()) + "</StartTime>\r\n";
				strMsg += "<EndTime>" + string.Format("{0}", TimeEnd.ToOADate()) + "</EndTime>\r\n";


				strMsg += "<RangeSize>0.0</RangeSize>\r\n";
				strMsg += "<RangeResistor>0.0</RangeResistor>\r\n";
				strMsg += "<RangeGain>0.0</RangeGain>\r\n";
				strMsg += "<RangeOffset>0.0</RangeOffset>\r\n";
				strMsg += "<EnabledChannels>" + string.Format("{0}", NumberOfActiveChannels) + "</EnabledChannels>\r\n";
				strMsg += "<UseStartTime>1</UseStartTime>\r\n";

				for (int i = 0; i < Channels.Count; i++)
				{
					CSRXChannel Chan = ((CSRXChannel)Channels[i]);
					strMsg += "<Channel Number=\"" + string.Format("{0}", Chan.ChannelNumber) + "\">\r\n";
					strMsg += "<Enabled>" + string.Format("{0}", Chan.IsActive) + "</Enabled>\r\n";
					strMsg += "<Description>" + string.Format("{0}", ReplaceXML(Chan.Description)) + "</Description>\r\n";
					strMsg += "<ChType>" + string.Format("{0}", (int)Chan.ChannelType) + "</ChType>\r\n";
					strMsg += "<Equation>" + string.Format("{0}", Chan.Equation) + "</Equation>\r\n";
					strMsg += "<AlarmLowEnabled>" + string.Format("{0}", Chan.ChannelAlarm.IsLowAlarmEnabled) + "</AlarmLowEnabled>\r\n";
					strMsg += "<AlarmLow>" + string.Format("{0}", Chan.ChannelAlarm.LowAlarmEng) + "</AlarmLow>\r\n";
					strMsg += "<AlarmHighEnabled>" + string.Format("{0}", Chan.ChannelAlarm.IsHighAlarmEnabled) + "</AlarmHighEnabled>\r\n";
					strMsg += "<AlarmHigh>" + string.Format("{0}", Chan.ChannelAlarm.HighAlarmEng) + "</AlarmHigh>\r\n";
					strMsg += "<Low>" + string.Format("{0}", Chan.CalibrationLow) + "</Low>\r\n";
					strMsg += "<Mid>" + string.Format("{0}", Chan.CalibrationMid) + "</Mid>\r\n";
					strMsg += "<High>" + string.Format("{0}", Chan.CalibrationHigh) + "</High>\r\n";
					strMsg += "<Ext>" + string.Format("{0}", Chan.CalibrationExt) + "</Ext>\r\n";
					strMsg += "<Compensation>" + string.Format("{0}", Chan.CompensateChannel) + "</Compensation>\r\n";
					strMsg += "</Channel>\r\n";
				}

				strMsg += "</Logger>";
				// The string is parsed before it is returned. If parsing fails, buffer keeps its
				// previous contents and the error is reported.
				doc.LoadXml(strMsg);
				buffer = doc.OuterXml;

			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		private CSRXChannel ParseChannelStatus(ref char[] in_buffer)
		{
			try
			{
				int typenum;
				CSRXChannel ch = new CSRXChannel(this);
				// The offsets follow ChanStatusCmdOffset: channel number 3, flags 4-5 with the low
				// byte first.
				ch.ChannelNumber = (int)in_buffer[3];
				ch.ChannelFlag = (ushort)(in_buffer[5] << 8 | in_buffer[4]);

				// Bytes 10-11 hold the channel configuration type. A configurable type is resolved
				// through the range and gain tables into a concrete channel type.
				typenum = in_buffer[11] << 8 | in_buffer[10];
				if (!(CFileFrame.GetIsChannelConfigurable(typenum)))
					ch.ChannelType = (ChannelTypeKey)typenum;
				else
				{
					ch.ChannelConfigurableType = (ChannelConfigurableTypeKey)typenum;
					ParseChannelConfigInfo(ref ch);
					// adjust default type according range info from firmware
					ch.ChannelType = (ChannelTypeKey)ch.RangeGainMapping.ChannelTypeNumber;
				}

				// The equation number is byte 21, and the four calibration floats follow at 22,
				// 26, 30 and 34.
				ch.Equation = (byte)in_buffer[21];

				byte[] b = new byte[4];
				for (int i = 0; i < 4; i++)
				{
					b[i] = (byte)in_buffer[22 + i];
				}
				// BitConverter reads the floats in machine byte order, which is low byte first on
				// little-endian hosts.
				ch.CalibrationLow = (double)BitConverter.ToSingle(b, 0);

				for (int i = 0; i < 4; i++)
				{
					b[i] = (byte)in_buffer[26 + i];
				}
				ch.CalibrationMid = (double)BitConverter.ToSingle(b, 0);


				for (int i = 0; i < 4; i++)
				{
					b[i] = (byte)in_buffer[30 + i];
				}
				ch.CalibrationHigh = (double)BitConverter.ToSingle(b, 0);


				for (int i = 0; i < 4; i++)
				{
					b[i] = (byte)in_buffer[34 + i];
				}
				ch.CalibrationExt = (double)BitConverter.ToSingle(b, 0);

				char[] strDes = new char[124];
				// The description field is 62 characters from offset 38. An empty description
				// becomes a single space.
				System.Array.Copy(in_buffer, 38, strDes, 0, 62);
				ch.Description = CHDesc2String(strDes);
				int pos = ch.Description.IndexOf("\0", 0, ch.Description.Length);
				if (pos == 0)
				{
					ch.Description = " ";
				}
				else if (pos > 0)
					ch.Description = ch.Description.Substring(0, pos + 1);

				ch.Description = ch.Description.Replace("\0", "");
				if (ch.Description.Length == 0)
				{
					ch.Description = " ";
				}

				for (int i = 0; i < 4; i++)
				{
					b[i] = (byte)in_buffer[101 + i];
				}
				//use factory zero offset for on/off relay channel
				ch.FactZero = (double)BitConverter.ToSingle(b, 0);


				for (int i = 0; i < 4; i++)
				{
					b[i] = (byte)in_buffer[105 + i];
				}
				ch.FactSpan = BitConverter.ToSingle(b, 0);					//use factory span for on/off relay channel;

				// The resolution mask is stored low byte first, at 109 then 110.
				ch.ResolutionMask = (byte)in_buffer[110];
				ch.ResolutionMask <<= 8;
				ch.ResolutionMask += (byte)in_buffer[109];
				// The digital pot value is read high byte first, byte 111 then 112.
				ch.DigPot = (byte)in_buffer[111];
				ch.DigPot <<= 8;
				ch.DigPot += (byte)in_buffer[112];

				// The custom equation length is read high byte first from bytes 130-131.
				ch.CustomEquationLength = (ushort)(in_buffer[130] << 8 | in_buffer[131]);
				// A custom equation length above 27 × 96 = 2592 bytes is treated as no custom
				// equation.
				if (ch.CustomEquationLength > m_CustomEqnMaxLength || ch.CustomEquationLength < 0)
					ch.CustomEquationLength = 0;

				// Channel flag bits: 0x01 active, 0x02 spot read, 0x04 low alarm, 0x08 high alarm,
				// 0x10 custom equation. A custom equation counts only when its length is nonzero.
				if ((ch.ChannelFlag & 0x0002) != 0) ch.IsSpotRead = true; else ch.IsSpotRead = false;
				if ((ch.ChannelFlag & 0x0001) != 0) ch.IsActive = true; else ch.IsActive = false;
				if ((ch.ChannelFlag & 0x0010) != 0 && ch.CustomEquationLength != 0) ch.IsCustomEqn = true; else ch.IsCustomEqn = false;

				switch (ch.ChannelType)
				{
					case ChannelTypeKey.Temp:
					case ChannelTypeKey.Humidity:
					case ChannelTypeKey.O2:
					case ChannelTypeKey.LightLux:
					case ChannelTypeKey.CO2:
					case ChannelTypeKey.CarbonDioxideDensity:
					case ChannelTypeKey.SoilMoisture:
						{
							ch.CompensateChannel = 0x00;
							break;
						}

					case ChannelTypeKey.Thermistor10K:
					case ChannelTypeKey.LightPAR:
						// check if a channel has been compensated by RTD temperature or board temperature
						{
							// Thermistor and PAR channels are compensated by the channel before
							// them, but only when that channel is RTD or board temperature. -1
							// means no compensation.
							if (ch.ChannelNumber > 0)
							{
								// The channel read just before this one is looked up at list
								// position ChannelNumber - 1.
								ch.CompensateChannel = ch.ChannelNumber - 1;
								switch (((CSRXChannel)Channels[ch.CompensateChannel]).ChannelType)
								{
									case ChannelTypeKey.RTDTemperature:
									case ChannelTypeKey.BoardTemperature:
										break;
									default:
										ch.CompensateChannel = -1;
										break;
								}
							}
							else
								ch.CompensateChannel = -1;

							break;
						}
					default:
						{
							ch.CompensateChannel = -1;
							break;
						}
				}

				int i1 = 0;
				StruEquationInfo tmpStruct = new StruEquationInfo();
				string tmpString = ch.ChannelTypeDescription;
				// When the channel type is unknown to the database, the description falls back to
				// the localized "Unknown".
				bool bRet = Preferences.PrefsSingleton.GetChannelInfo((int)ch.ChannelType, ref tmpString, ref i1);
				ch.ChannelTypeDescription = tmpString;
				if (!bRet)
				{
					ch.ChannelTypeDescription = RM.GetString("Unknown", CI);
				}

				bRet = Preferences.PrefsSingleton.GetEquationInfoWithoutAxis(m_LoggerType, (int)(ch.ChannelType), ch.Equation, 
					ref tmpStruct);
				if (bRet)
				{
					ch.EquationDescription = tmpStruct.EqnDescription;
				}
				else
				{
					ch.EquationDescription = RM.GetString("Unknown", CI);
				}

				// The equation details are loaded into the channel, so setup and conversion have
				// them.
				ImportEquation(ref ch);

				ch.ChannelAlarm.IsEngRawInversed = false;

				// Alarm raws are little-endian: high at 6-7, low at 8-9. The Org copies keep the
				// values as read.
				ch.ChannelAlarm.HighAlarmRaw = (ushort)(in_buffer[7] << 8 | in_buffer[6]);
				ch.ChannelAlarm.HighAlarmRawOrg = ch.ChannelAlarm.HighAlarmRaw;
				if (((ch.ChannelFlag & 0x0008) == 0))
					ch.ChannelAlarm.IsHighAlarmEnabled = false;
				else
					ch.ChannelAlarm.IsHighAlarmEnabled = true;

				ch.ChannelAlarm.LowAlarmRaw = (ushort)(in_buffer[9] << 8 | in_buffer[8]);
				ch.ChannelAlarm.LowAlarmRawOrg = ch.ChannelAlarm.LowAlarmRaw;
				if (((ch.ChannelFlag & 0x0004) == 0))
					ch.ChannelAlarm.IsLowAlarmEnabled = false;
				else
					ch.ChannelAlarm.IsLowAlarmEnabled = true;

				// Alarm counts are 4 bytes, little-endian: bytes 17 to 20 for high and 13 to 16
				// for low.
				ch.ChannelAlarm.HighAlarmingCount = (uint)(in_buffer[20] << 8);
				ch.ChannelAlarm.HighAlarmingCount += (in_buffer[19]);
				ch.ChannelAlarm.HighAlarmingCount <<= 8;
				ch.ChannelAlarm.HighAlarmingCount += (in_buffer[18]);
				ch.ChannelAlarm.HighAlarmingCount <<= 8;
				ch.ChannelAlarm.HighAlarmingCount += (in_buffer[17]);

				ch.ChannelAlarm.LowAlarmingCount = (uint)(in_buffer[16] << 8);
				ch.ChannelAlarm.LowAlarmingCount += (in_buffer[15]);
				ch.ChannelAlarm.LowAlarmingCount <<= 8;
				ch.ChannelAlarm.LowAlarmingCount += (in_buffer[14]);
				ch.ChannelAlarm.LowAlarmingCount <<= 8;
				ch.ChannelAlarm.LowAlarmingCount += (in_buffer[13]);

				// A channel counts as in-situ only if its bit is set in the installed in-situ
				// mask.
				if (GetIsChannelInSitu((byte)ch.ChannelNumber))
					ch.ChannelSourceType = ChannelSourceTypeKey.SR_SRP_InSitu;
				else
					ch.ChannelSourceType = ChannelSourceTypeKey.SR_SRP_ExSitu;

				return ch;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return null;
			}
		}

		private void ParseChannelConfigInfo(ref CSRXChannel srxChannel)
		{
			try
			{

				// A fresh mapping is built from the flag bits before the database lookup.
				srxChannel.RangeGainMapping = new BaseRangeGainMapping(srxChannel);

				srxChannel.RangeGainMapping.ChannelConfigurableTypeNumber = (int)srxChannel.ChannelConfigurableType;
				// Range and gain selection come from the channel flags: 0x0100 shunt, 0x0200
				// pull-up, 0x8000 range, and bits 12 to 14 the mapping.
				srxChannel.RangeGainMapping.IsShunt = ((srxChannel.ChannelFlag & 0x0100) != 0);
				srxChannel.RangeGainMapping.IsPullUp = ((srxChannel.ChannelFlag & 0x0200) != 0);
				srxChannel.RangeGainMapping.IsRange = ((srxChannel.ChannelFlag & 0x8000) != 0);
				// Bits 12 to 14 give the mapping. A flag word of 0x2100 means shunt on and mapping
				// 2.
				srxChannel.RangeGainMapping.Mapping = (byte)((srxChannel.ChannelFlag & 0x7000) >> 12);

				// When no row matches this exact shunt, pull-up, range and mapping, the entry with
				// order 0 for the same configurable type is used.
				CSRXRangeGainMapping tmpRangeGainMap = GetChannelConfigInfo(srxChannel);
				if (tmpRangeGainMap != null)
				{
					srxChannel.RangeGainMapping.ChannelTypeNumber = tmpRangeGainMap.ChannelTypeNumber;
					srxChannel.RangeGainMapping.Gain = tmpRangeGainMap.Gain;
					srxChannel.RangeGainMapping.Order = tmpRangeGainMap.Order;
					srxChannel.RangeGainMapping.Description = GetChannelDescription(tmpRangeGainMap.ChannelTypeNumber);
				}
				else
				{
					CSRXRangeGainMapping tmpRangeGainMapAlt = GetChannelConfigInfo(srxChannel, 0);
					if (tmpRangeGainMapAlt != null)
					{
						// The fallback replaces the whole mapping object with the order-0 row.
						srxChannel.RangeGainMapping = tmpRangeGainMapAlt;
						srxChannel.RangeGainMapping.Description = GetChannelDescription(tmpRangeGainMapAlt.ChannelTypeNumber);
					}
				}

			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		private void ParseCompTemperature()
		{
			bool isOpened = false;
			OleDbCommand objCommand = new OleDbCommand();

			try
			{
				string lSettings = "";

				// Settings are read by logger name from tbl_logger_defaults, with the name passed
				// as a parameter.
				objCommand.Connection = Preferences.PrefsSingleton.OpenConnection();
				isOpened = true;
				objCommand.CommandText = "SELECT tbl_logger_defaults.INFO_SETTINGS"
					+ " FROM tbl_logger_defaults"
					+ " WHERE tbl_logger_defaults.LOGGER_NAME=?";
				objCommand.Parameters.AddWithValue("@LoggerName", m_LoggerName ?? "");

				OleDbDataReader objReader = objCommand.ExecuteReader();

				if (objReader.HasRows)
				{
					objReader.Read();
					object lValue = objReader.GetValue(objReader.GetOrdinal("INFO_SETTINGS"));
					// A NULL column leaves the settings empty, so every channel keeps the default
					// of 25.
					if (lValue.GetType() != System.DBNull.Value.GetType())
					{
						lSettings = (string)lValue;
					}

					objReader.Close();
				}
				else
				{
					objReader.Close();
					//No records for this channel
				}

				if (Channels != null && Channels.Count > 0)
				{
					for (int i = 0; i < Channels.Count; ++i)
					{
						// Every channel defaults to 25. Stored values, separated by '|', replace
						// the defaults in channel order.
						Channels[i].CompensateEngValue = 25;
					}

					if (lSettings.Length > 0)
					{
						string[] temp = lSettings.Split(new char[] { '|' });
						for (int i = 0; i < Channels.Count; ++i)
						{
							// Entries past the channel count are ignored, and channels past the
							// entry count keep 25. A value that does not parse throws and stops
							// the loop.
							if (i < temp.Length)
								Channels[i].CompensateEngValue = double.Parse(temp[i]);
						}
					}
				}



			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			finally
			{
				if (isOpened) objCommand.Connection.Close();
				objCommand.Dispose();
			}

		}

		private void ParseLoggerType()
		{
			try
			{
				OleDbCommand objCommand = new OleDbCommand();
				objCommand.Connection = Preferences.PrefsSingleton.OpenConnection();

				objCommand.CommandText = "SELECT tbl_logger.LOGGER_DESC, tbl_logger.LOGGER_ID FROM tbl_logger INNER JOIN tbl_srx" +
					" ON tbl_logger.LOGGER_ID = tbl_srx.SRX_LOGGER_ID" +
					" WHERE tbl_srx.SRX_PRODUCT_ID=?";
				// The product ID comes from the last SendID reply or the scan map. A null ID is
				// sent as an empty string.
				objCommand.Parameters.AddWithValue("@ProductID", m_ProductID ?? "");

				OleDbDataReader objReader = objCommand.ExecuteReader();
				if (objReader.HasRows)
				{
					objReader.Read();
					// set loggerID
					m_LoggerType = (int)objReader["LOGGER_ID"];

					m_DescFromDB = (string)objReader["LOGGER_DESC"];
				}
				// Except for the two named OEM builds, every known logger type shows one common
				// series name.
				if (m_LoggerType != ACR.PRIVONO.TRDrivers.LoggerVariantType.UnknownLogger && ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.OemVersion != OemKey.Aeon
					&&	ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.OemVersion != OemKey.Onset)
					m_DescFromDB = "SmartReader X Series";

				// The reader and connection are closed only on the normal path.
				objReader.Close();
				objCommand.Connection.Close();
				objCommand.Connection.Dispose();
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		private void ParsePhone(ref char[] in_buffer)
		{
			try
			{
				// The fields follow PhoneStatusCmdOffset: baud ordinal 3, then the delays, max
				// calls and the counter as little-endian pairs from 4 to 13.
				m_LoggerAlarm.MaxCallCounter = (uint)(in_buffer[11] << 8 | in_buffer[10]);
				((CSRXLoggerAlarm)LoggerAlarm).BaudRateSRX = (SRXBaudRate)(in_buffer[3]);

				m_LoggerAlarm.DelayBetweenCalls = (uint)((uint)(in_buffer[9] << 8 | in_buffer[8]));
				m_LoggerAlarm.DelayBeforeFirstCalls = (uint)((uint)(in_buffer[7] << 8 | in_buffer[6]));
				m_LoggerAlarm.DelayAfterBackup = (uint)((uint)(in_buffer[5] << 8 | in_buffer[4]));
				m_LoggerAlarm.DelayAfterBackupCounter = (uint)((uint)(in_buffer[13] << 8 | in_buffer[12]));

				// The phone number field is 80 characters from offset 14. It is cut at the first
				// NUL, CR or LF that is not the first character.
				m_LoggerAlarm.PhoneNumber = new string(in_buffer, 14, 80);
				int pos = m_LoggerAlarm.PhoneNumber.IndexOf("\0", 0, m_LoggerAlarm.PhoneNumber.Length);
				if (pos > 0)
				{
					m_LoggerAlarm.PhoneNumber = m_LoggerAlarm.PhoneNumber.Remove(pos, 80 - pos);
				}

				// The cuts for CR and LF work the same way as for NUL. A terminator at position 0
				// is not cut.
				pos = m_LoggerAlarm.PhoneNumber.IndexOf("\r", 0, m_LoggerAlarm.PhoneNumber.Length);
				if (pos > 0 && pos < m_LoggerAlarm.PhoneNumber.Length)
				{
					m_LoggerAlarm.PhoneNumber = m_LoggerAlarm.PhoneNumber.Remove(pos, m_LoggerAlarm.PhoneNumber.Length - pos);
				}
				pos = m_LoggerAlarm.PhoneNumber.IndexOf("\n", 0, m_LoggerAlarm.PhoneNumber.Length);
				if (pos > 0 && pos < m_LoggerAlarm.PhoneNumber.Length)
				{
					m_LoggerAlarm.PhoneNumber = m_LoggerAlarm.PhoneNumber.Remove(pos, m_LoggerAlarm.PhoneNumber.Length - pos);
				}

			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		private BaseContactResultKey ParseSendID(ref char[] in_buffer)
		{
			try
			{
				char[] t = new char[3];
				Array.Copy(in_buffer, 0, t, 0, 3);
				// The responding logger's serial number replaces this instance's, so the ID reply
				// decides which logger later commands address.
				m_SerialNumber = SNChar2String(t);

				// The product ID is three bytes in lowercase hex, in the form "01-0203".
				m_ProductID = string.Format("{0:x2}-{1:x2}{2:x2}", (int)in_buffer[3], (int)in_buffer[4], (int)in_buffer[5]);

				return BaseContactResultKey.ResponseSuccess;

			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return BaseContactResultKey.ResponseFail;

		}

		private BaseContactResultKey ParseStatus(ref char[] in_buffer)
		{
			try
			{
				char[] t = new char[3];
				string test = "";

				// m_LastTime starts as now plus the measured link latency, so later calculations
				// use the logger's clock at reply time.
				m_TimeNow = DateTime.UtcNow;
				m_LastTime = m_TimeNow;
				m_CommandLatency = TestConnectionLoopTimeSRX(m_SerialNumber);
				m_LastTime = m_LastTime.AddTicks(m_CommandLatency);

				Array.Copy(in_buffer, 0, t, 0, 3);
				test = SNChar2String(t);

				// An empty serial number takes the one from the reply. A different one yields
				// ResponseMismatch before any state is changed.
				if (m_SerialNumber.Length > 0)
				{
					if (m_SerialNumber != test)
					{
						// no need to demand user to make decision
						return BaseContactResultKey.ResponseMismatch;
					}
				}
				else
					m_SerialNumber = test;
				// The logger name follows the serial number, for example "SRX 101".
				m_LoggerName = FamilyName + " " + m_SerialNumber;

				// A freshly parsed status means nothing unsaved is pending.
				IsDirty = false;
				// Byte 3 is the logger state and byte 4 the time state that picks a branch of the
				// time math below.
				m_LoggerState = (byte)in_buffer[3];
				m_TimeState = (byte)in_buffer[4];
				// Function flag bit 0x01 marks alarm dial-out support and 0x02 fast sampling.
				// Hardware bit 0x04 marks the battery switch.
				m_FunctionFlags = (byte)in_buffer[99];
				if ((m_FunctionFlags & 0x01) != 0)
				{
					m_IsAlarmDialoutSupported = true;
				}
				else
				{
					m_IsAlarmDialoutSupported = false;
				}

				if ((m_FunctionFlags & 0x02) != 0)
				{
					m_IsFastSampleSupported = true;
				}
				else
				{
					m_IsFastSampleSupported = false;
				}

				m_HardwareAvailableFlags = (byte)in_buffer[100];

				SR_SRPLogger SR_SRPLoggerThis = this;

				if ((m_HardwareAvailableFlags & 0x04) != 0)
				{
					SR_SRPLoggerThis.m_IsBatterySwitchSupported = true;
				}
				else
				{
					SR_SRPLoggerThis.m_IsBatterySwitchSupported = false;
				}

				m_VersionString = "";
				// The firmware version is the six characters from offset 80.
				for (int i = 0; i < 6; i++)
				{
					m_VersionString += in_buffer[80 + i];
				}

				m_Flags = (ushort)(((ushort)in_buffer[20] << 8) | (ushort)in_buffer[19]);
				// m_Flag keeps only the low byte of the flag word.
				m_Flag = (byte)m_Flags;

				if ((m_Flags & 0x04) != 0) m_LoggerAlarm.IsEnabled = true; else m_LoggerAlarm.IsEnabled = false;

				SR_SRPLoggerThis.m_IsBatterySwitchEnabled = (((m_Flags & 0x10) != 0) && m_IsBatterySwitchSupported) ? true : false;

				// Bytes 66-67, low byte first. The limits match those in MakeDigitalSetupString.
				BatterySwitchCounter = (ushort)((ushort)in_buffer[67] << 8 | in_buffer[66]);
				if (BatterySwitchCounter < 410) BatterySwitchCounter = (ushort)2048;
				if (BatterySwitchCounter > 32768) BatterySwitchCounter = (ushort)32768;

				//! block stuff
				m_MaxProductMemBlocks = (uint)(in_buffer[75] << 8 | in_buffer[74]);

				// A user block count of 0 is read as 1.
				m_UserMemBlocks = (uint)(in_buffer[77] << 8 | in_buffer[76]);
				if (m_UserMemBlocks == 0) m_UserMemBlocks = 1;
				// User blocks are kept between 1 and MaxProductMemBlocks - 1. The UserCapacity
				// setter uses the same upper limit.
				if (m_UserMemBlocks > m_MaxProductMemBlocks - 1) m_UserMemBlocks = m_MaxProductMemBlocks - 1;
				m_MaxPhysicalMemBlocks = (uint)(in_buffer[79] << 8 | in_buffer[78]);
				// For example, 512 physical blocks give 2097152 bytes.
				m_MaxPhysicalAddressSRX = m_MaxPhysicalMemBlocks * BYTESPERBLOCK;
				m_UserCapacity = m_UserMemBlocks * READINGSPERBLOCK;		//userMEmBlocks 2048bytes per block, 1 byte per reading
				// The total capacity is every product block but one, in readings.
				m_Capacity = (m_MaxProductMemBlocks - 1) * READINGSPERBLOCK;	//m_MaxProdMemBlocks 4096 bytes per block, 1 byte per reading
				m_MaxBlocks = m_MaxProductMemBlocks - 1;
				m_NumBlocks = m_UserMemBlocks;

				// The marker and both pointers are 32-bit values, low byte first.
				m_StartMarker = (uint)(in_buffer[65] << 24 | in_buffer[64] << 16 | in_buffer[63] << 8 | in_buffer[62]);
				m_StartDataPointerSRX = (uint)(in_buffer[41] << 24 | in_buffer[40] << 16 | in_buffer[39] << 8 | in_buffer[38]);
				m_EndDataPointerSRX = (uint)(in_buffer[45] << 24 | in_buffer[44] << 16 | in_buffer[43] << 8 | in_buffer[42]);

				// Pointers beyond physical memory are reset to zero so that the reading count
				// cannot go out of range.
				if (m_EndDataPointerSRX > m_MaxPhysicalAddressSRX)
					m_EndDataPointerSRX = 0;

				if (m_StartDataPointerSRX > m_MaxPhysicalAddressSRX)
					m_StartDataPointerSRX = 0;
				// The data pointer follows the end pointer.
				m_DataPointerSRX = m_EndDataPointerSRX;

				m_IsBatterySwitchEnabled = ((m_Flags & 0x0010) == 0) ? false : true;
				m_Wrap = (byte)(m_Flags & 0x0008);



				///  setup stuff

				ActiveInSituFlagsSRX = (ushort)((ushort)(in_buffer[29] << 8) | (ushort)in_buffer[28]);
				// Bytes 26-27 give the installed in-situ mask and bytes 28-29 the active one, each
				// low byte first.
				InstalledInSituFlagsSRX = (ushort)((ushort)(in_buffer[27] << 8) | (ushort)in_buffer[26]);

				ushort aflag = ActiveInSituFlagsSRX;
				NumberOfActiveInSituSRX = 0;

				int kk;

				// Each active bit up to the in-situ maximum counts once. A mask of 0x0005 gives 2
				// active channels.
				for (kk = 0; kk < MaximumNumberOfInSituSRX; kk++)
				{
					if (((aflag >> kk) & 0x0001) != 0)
					{
						NumberOfActiveInSituSRX++;
					}
				}

				if (m_StartDataPointerSRX > m_EndDataPointerSRX)
				{
					// The ring buffer has wrapped when the start pointer is past the end pointer.
					// The count then runs up to the physical end and on from zero. Both branches
					// count 2-byte readings.
					NumberOfReadings = (uint)(m_MaxPhysicalAddressSRX - m_StartDataPointerSRX + m_EndDataPointerSRX - 1) / 2;
				}
				else
				{
					// For example, a start of 1000 and an end of 1600 give 300 readings.
					NumberOfReadings = (uint)(m_EndDataPointerSRX - m_StartDataPointerSRX) / 2;
				}

				m_BatteryVoltage = (ushort)((ushort)in_buffer[47] << 8 | (ushort)in_buffer[46]);

				if (m_BatteryVoltage > 0)
				{
					// Integer division: a raw value of 1000 or more shows as 100 %, and 850 shows
					// as 85 %.
					m_BatteryVoltagePercent = m_BatteryVoltage / 10;
					if (m_BatteryVoltagePercent > 100)
						m_BatteryVoltagePercent = 100;
				}
				else
				{
					m_BatteryVoltagePercent = 0;
				}
				// Flag 0x02 marks fast sampling.
				if ((m_Flags & 0x0002) != 0)
				{
					m_IsFastSampleMode = true;
					// The fast flag picks the timer period that turns interval counts into
					// seconds.
					m_Period = PERIODFAST;
				}
				else
				{
					m_IsFastSampleMode = false;
					m_Period = PERIODSLOW;
				}

				// Flag 0x01 marks stop-when-full mode.
				if ((m_Flags & 0x0001) != 0)
				{
					m_IsStopWhenFullMode = true;
				}
				else
				{
					m_IsStopWhenFullMode = false;
				}

				// Timer counter bytes 72-73 and delay fraction bytes 23-24, each low byte first.
				m_Timer1Counter = (ushort)(in_buffer[73] << 8 | in_buffer[72]);
				m_DelayIntFraction = (ushort)(in_buffer[24] << 8 | in_buffer[23]);

				// The delay count is used only in logger state 1, with one added. Other states
				// clear it.
				if (m_LoggerState == 1)
					m_DelayInt = (uint)((in_buffer[22] << 8 | in_buffer[21]) + (uint)1);
				else
					m_DelayInt = (uint)0;

				//Max delay start
				if ((uint)(m_DelayInt * 10) > 12441600) m_DelayInt = (12441600 / 10);

				if (m_LoggerState == 4)
				{
					m_DormantTimer1Counter = (ushort)(in_buffer[33] << 8 | in_buffer[32]);
					// The dormant time is a 24-bit count of 16-second units.
					m_Dormant = (uint)((in_buffer[36] << 16 | in_buffer[35] << 8 | in_buffer[34]) * SECONDSPERDORMANTCOUNT);
				}
				else
				{
					m_DormantTimer1Counter = 0;
					m_Dormant = 0;
				}
				// The interval field is 4 bytes at 5-8, low byte first.
				m_TimeToNextRead = (uint)(in_buffer[8] << 24 | in_buffer[7] << 16 | in_buffer[6] << 8 | in_buffer[5]);
				m_Timer1Preload = (uint)(in_buffer[10] << 8 | in_buffer[9]);
				// A preload of 0 is read as the full 65536 count.
				if (m_Timer1Preload == 0) m_Timer1Preload = MAXSLOWINTERVALWITHBATTERYSWITCH;
				m_IntsPerRead = (ushort)(in_buffer[12] << 8 | in_buffer[11]);
				m_IntsPerReadLeft = (ushort)(in_buffer[14] << 8 | in_buffer[13]);
				m_LeftoverTimeCnt = (ushort)(in_buffer[16] << 8 | in_buffer[15]);
				m_ReadsB4Save = in_buffer[17];
				m_ReadsB4SaveCnt = in_buffer[18];
				// The logger reports reads-before-save minus one. Adding one here matches the byte
				// written by MakeDigitalSetupString.
				m_ReadsB4Save++;
				m_ReadsB4SaveCnt++;

				// For example, 32768 periods times 1 read before save gives 32768, which is 8 s at
				// the slow period.
				m_Interval = (uint)m_TimeToNextRead * m_ReadsB4Save;

				// The time to the next sample is the rest of the current timer cycle plus the
				// remaining full cycles. A counter of 61440 gives 1 s. A preload of 57344 with 3
				// cycles left adds 3 × 2 s, for 7 s in all.
				m_SecondsUntilNextSample = (65536 - m_Timer1Counter) * PERIODSLOW;
				m_SecondsUntilNextSample += (MAXSLOWINTERVALWITHBATTERYSWITCH - m_Timer1Preload) * PERIODSLOW * m_IntsPerReadLeft;

				double timer = 0;
				double leftovertimecnt = 0;
				double dblMax = 0;
				// Time states 1, 2 and 3 each have a formula, with the dormant counter used in
				// state 4. Any other time state leaves the timer and leftover at 0.
				if (m_LoggerState != 4)  // not dormant mode
				{
					switch (m_TimeState)
					{
						case 0x01:// TIMER_STATE_BEFORE_FIRST_TRIG = 1
							{
								dblMax = (ushort)(65536 - m_LeftoverTimeCnt);
								if (m_Timer1Counter >= dblMax)
								{
									leftovertimecnt = (m_Timer1Counter - dblMax) * m_Period
										+ m_Timer1Preload * m_Period * (m_ReadsB4Save - m_ReadsB4SaveCnt);
								}
								else
								{
									leftovertimecnt = (m_Timer1Counter + dblMax) * m_Period
										+ m_Timer1Preload * m_Period * (m_ReadsB4Save - m_ReadsB4SaveCnt);
								}
								timer = 0;
								break;
							}

						case 0x03: //TIMER_STATE_FAST - SpotRead via StartLogging in FastSampleMode uses SDL Time, maximum 2 hours in Fast mode for FastSample
							{
								dblMax = 61440;
								if (m_Timer1Counter >= (ushort)dblMax)
								{
									leftovertimecnt = (m_Timer1Counter - (ushort)dblMax) * m_Period + m_LeftoverTimeCnt * m_Period
										+ m_Timer1Preload * m_Period * (m_ReadsB4Save - m_ReadsB4SaveCnt);
								}
								else
								{
									leftovertimecnt = (m_Timer1Counter + (ushort)dblMax) * m_Period + m_LeftoverTimeCnt * m_Period
										+ m_Timer1Preload * m_Period * (m_ReadsB4Save - m_ReadsB4SaveCnt);
								}
								timer = m_Timer1Preload * m_Period - 1;
								break;
							}

						case 0x02:  //TIMER_STATE_SDL - SpotRead in SlowSampleMode uses SSL Time, maximum 2 hours in Slow mode for SlowSample
							{
								dblMax = (ushort)(MAXSLOWINTERVALWITHBATTERYSWITCH - m_Timer1Preload);
								if (m_Timer1Counter >= (ushort)dblMax)
								{
									leftovertimecnt = (m_Timer1Counter - (ushort)dblMax) * m_Period + m_LeftoverTimeCnt * m_Period
										+ m_Timer1Preload * m_Period * (m_ReadsB4Save - m_ReadsB4SaveCnt);
								}
								else
								{
									leftovertimecnt = (m_Timer1Counter + (ushort)dblMax) * m_Period + m_LeftoverTimeCnt * m_Period
										+ m_Timer1Preload * m_Period * (m_ReadsB4Save - m_ReadsB4SaveCnt);
								}
								timer = m_Timer1Preload * m_Period;
								break;
							}
					}
				}
				else //dormant mode
				{

					switch (m_TimeState)
					{
						case 0x01:// TIMER_STATE_BEFORE_FIRST_TRIG = 1
							{
								dblMax = (ushort)(65536 - m_LeftoverTimeCnt);
								if (m_DormantTimer1Counter >= dblMax)
								{
									leftovertimecnt = (m_DormantTimer1Counter - dblMax) * m_Period + m_LeftoverTimeCnt * m_Period
										+ m_Timer1Preload * m_Period * (m_ReadsB4Save - m_ReadsB4SaveCnt);
								}
								else
								{
									leftovertimecnt = (m_DormantTimer1Counter + dblMax) * m_Period + m_LeftoverTimeCnt * m_Period
										+ m_Timer1Preload * m_Period * (m_ReadsB4Save - m_ReadsB4SaveCnt);
								}
								break;
							}

						case 0x03: //TIMER_STATE_FAST
							{
								dblMax = 61440;
								if (m_DormantTimer1Counter >= (ushort)dblMax)
								{
									leftovertimecnt = (m_DormantTimer1Counter - (ushort)dblMax) * m_Period
										+ m_Timer1Preload * m_Period * (m_ReadsB4Save - m_ReadsB4SaveCnt);
								}
								else
								{
									leftovertimecnt = (m_DormantTimer1Counter + (ushort)dblMax) * m_Period
										+ m_Timer1Preload * m_Period * (m_ReadsB4Save - m_ReadsB4SaveCnt);
								}
								timer = m_Timer1Preload * m_Period - 1;
								break;
							}

						case 0x02:  //TIMER_STATE_SDL
							{
								dblMax = (MAXSLOWINTERVALWITHBATTERYSWITCH - m_Timer1Preload);
								if (m_DormantTimer1Counter >= dblMax)
								{
									leftovertimecnt = (m_DormantTimer1Counter - (ushort)dblMax) * m_Period + m_LeftoverTimeCnt * m_Period
										+ m_Timer1Preload * m_Period * (m_ReadsB4Save - m_ReadsB4SaveCnt);
								}
								else
								{
									leftovertimecnt = (m_DormantTimer1Counter + (ushort)dblMax) * m_Period + m_LeftoverTimeCnt * m_Period
										+ m_Timer1Preload * m_Period * (m_ReadsB4Save - m_ReadsB4SaveCnt);
								}
								timer = m_Timer1Preload * m_Period;
								break;
							}
					}

				}

				// Elapsed time is the cycles already done times the cycle length plus the
				// leftover. A 2 s cycle with 4 per read and 1 left gives 6 s plus leftover.
				m_TimeSinceLastReading = (timer * (m_IntsPerRead - m_IntsPerReadLeft) + leftovertimecnt);

				// The sample rate is the interval in timer periods times the period length, capped
				// at MAXSAMPLERATE seconds.
				SampleRate = m_Interval * m_Period;
				if (SampleRate > MAXSAMPLERATE)
				{
					// Capping at the slow period gives 32400 × 4096 = 132710400 periods and
					// exactly 32400 s.
					m_Interval = (uint)(MAXSAMPLERATE / m_Period);
					SampleRate = m_Interval * m_Period;
				}

				byte[] b = new byte[4];
				for (int i = 0; i < 4; i++)
				{
					b[i] = (byte)in_buffer[68 + i];
				}
				// The start interval counter is bytes 68-71 and the wrap counter bytes 56-59, each
				// read with BitConverter.
				m_StartIntervalCounter = BitConverter.ToUInt32(b, 0);

				for (int i = 0; i < 4; i++)
				{
					b[i] = (byte)in_buffer[56 + i];
				}
				m_WrappedCounter = BitConverter.ToUInt32(b, 0);

				byte[] b8 = new byte[8];  //double
				for (int i = 0; i < 8; i++)
				{
					b8[i] = (byte)in_buffer[91 + i];
				}
				// The last setup time is an 8-byte OLE Automation date at offset 91.
				double dt = (double)BitConverter.ToDouble(b8, 0);
				// These bounds are the range DateTime.FromOADate accepts. A stored setup time
				// outside them, or NaN, is replaced with now, and the reading count is cleared so
				// no backup is attempted from it.
				if (dt < -657435.0 || dt > 2958466.0 || double.IsNaN(dt))
				{
					dt = m_TimeNow.ToOADate();
					NumberOfReadings = 0;
				}

				m_LastSetupDateTime = DateTime.FromOADate(dt);

				double dblOffSet, leftbyte2;
				// Any state other than 1 has started logging, so the times are counted forward
				// from the setup time.
				if (m_LoggerState != 1)
				{
					m_FirstTime = m_LastSetupDateTime;
					if (NumberOfActiveInSituSRX != 0)
					{
						dt = 0;
						// The first reading time is the setup time plus the delayed start
						// (10-second units plus a 1/4096-second fraction), plus the time covered
						// by readings already overwritten since the start marker. Bytes are
						// converted to time as bytes / (2 × active channels) × sample rate.
						dt = m_StartIntervalCounter * 10;
						dt += m_DelayIntFraction * PERIODSLOW;

						if (m_StartMarker > m_StartDataPointerSRX)
						{
							// The marker-to-start distance wraps like the readings. With 2097152
							// bytes, a marker of 2096152 and a start of 400, it is 1400 bytes.
							leftbyte2 = m_MaxPhysicalAddressSRX + m_StartDataPointerSRX - m_StartMarker;
						}
						else
						{
							leftbyte2 = m_StartDataPointerSRX - m_StartMarker;
						}

						// Overwritten bytes become seconds. With no wraps, 1400 bytes, 8 s and 2
						// channels, 1400 × 8 / 4 gives 2800 s.
						dt += (m_WrappedCounter * m_MaxPhysicalAddressSRX + leftbyte2)
							* m_SampleRate / (NumberOfActiveInSituSRX * 2);

						m_FirstTime = m_FirstTime.AddSeconds(dt);
						if (NumberOfReadings > 0)
						{
							// The last reading is (readings per channel - 1) intervals after the
							// first. For example, 30 readings, 3 channels and 8 s give 72 s.
							dt = ((NumberOfReadings / NumberOfActiveInSituSRX) - 1) * m_SampleRate;
						}
						else
							dt = 0;
						m_LastTime = m_FirstTime.AddSeconds(dt);
					}
					else
						m_LastTime = m_FirstTime;

					m_TimeDelayStart = m_FirstTime;
				}
				else
				{
					dblOffSet = 0;
					// Before logging starts (state 1), the first reading is the delayed start
					// time, less the part of the current 10-second unit that has already passed.
					dblOffSet = (10 - ((65536 - m_Timer1Counter) * PERIODSLOW));

					m_TimeDelayStart = m_LastTime.AddSeconds((m_DelayInt * 10) - dblOffSet);
					m_FirstTime = m_TimeDelayStart;
					m_LastTime = m_FirstTime;
				}

				TimeStart = m_FirstTime;
				TimeEnd = m_LastTime;

				// TimeStart and TimeEnd stay in UTC, while the m_ fields are converted to local
				// time for display.
				m_LastTime = m_LastTime.ToLocalTime();
				m_FirstTime = m_FirstTime.ToLocalTime();
				m_TimeDelayStart = m_TimeDelayStart.ToLocalTime();

				TimeBackupStart = TimeStart;
				TimeBackupEnd = TimeEnd;

				return BaseContactResultKey.ResponseSuccess;

			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return BaseContactResultKey.GeneralException;
			}
		}

		/// <summary>
		/// Only the SR_SRP_ExSitu source is handled. Other values leave the ex-situ fields
		/// unchanged.
		/// </summary>
		private void ParseStatusExSitu(ChannelSourceTypeKey argSourceType)
		{
			try
			{
				switch (argSourceType)
				{
					case ChannelSourceTypeKey.SR_SRP_ExSitu:
						{
							InstalledExSituFlagsSRX = 0;
							ActiveExSituFlagsSRX = 0;

							ushort aflag = ActiveExSituFlagsSRX;

							NumberOfActiveExSituSRX = 0;

							int kk;

							for (kk = MaximumNumberOfInSituSRX; kk < MaximumNumberOfChannels; kk++)
							{
								if (((aflag >> kk) & 0x0001) != 0)
								{
									NumberOfActiveExSituSRX++;
								}
							}
							break;
						}
				}
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		private string ReplaceXML(string str)
		{
			if (str == null) return str;
			if (str.Length == 0) return str;

			// "&" is replaced first, so the ampersands of the later entities are not escaped
			// again.
			string[] src = { "&", "<", ">", "\"", "\'" };
			string[] des = { "&amp;", "&lt;", "&gt;", "&quot;", "&apos;" };
			int i1;
			for (i1 = 0; i1 < src.Length; i1++)
			{
				str = str.Replace(src[i1], des[i1]);
			}
			return str;
		}

		internal bool RetrieveAvailableEquationsFromDB(int ch, ref ListDictionary EquList)
		{
			try
			{
				// This looks up the channel's type and delegates to the type-based overload.
				return RetrieveAvailableEquationsFromDB(this[ch].ChannelType, ref EquList);
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return false;
			}
		}

		internal bool RetrieveAvailableEquationsFromDB(ChannelTypeKey argChannelType, ref ListDictionary EquList)
		{
			try
			{
				// The equations that apply are those the preferences database lists for this
				// logger type and channel type.
				return Preferences.PrefsSingleton.GetApplicableEquations(this.LoggerType, (int)argChannelType, ref EquList);
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return false;
			}
		}

		private void SaveCompTemperature()
		{
			int i;
			bool isOpened = false;
			OleDbCommand objCommand = new OleDbCommand();
			try
			{
				// Values from the setup control replace stored ones only for compensated channels.
				// Without the control, the current values are saved as they are.
				if (m_SetupGUI != null)
				{
					for (i = 0; i < Channels.Count; i++)
					{
						if (Channels[i].CompensateChannel >= 0)
						{
							Channels[i].CompensateEngValue = m_SetupGUI.GetChannelTempComp(i);
						}
					}
				}

				string ss = "";
				for (i = 0; i < Channels.Count; i++)
				{
					// The values are joined with '|' in channel order, and ParseCompTemperature
					// reads them back in the same order.
					ss += string.Format("{0}", Channels[i].CompensateEngValue);
					// The separator is added up to the maximum channel count. With 3 of 16
					// channels, the result is "25|25|25|". The trailing empty entry is ignored
					// when read back.
					if (i < MaximumNumberOfChannels - 1)
						ss += "|";
				}


				objCommand.Connection = Preferences.PrefsSingleton.OpenConnection();
				isOpened = true;
				objCommand.CommandText =
					"UPDATE tbl_logger_defaults "
					+ "SET INFO_SETTINGS=?"
					+ " WHERE tbl_logger_defaults.LOGGER_NAME=?";
				objCommand.Parameters.AddWithValue("@Settings", ss);
				objCommand.Parameters.AddWithValue("@LoggerName", m_LoggerName ?? "");

				// The row for this logger name is updated. With no such row, nothing is stored.
				objCommand.ExecuteNonQuery();
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			finally
			{
				if (isOpened) objCommand.Connection.Close();

				objCommand.Dispose();
			}
		}

		internal string Second2DateTimeString(long second)
		{
			string res = "";
			int year = 0, month = 0, day = 0, hour = 0, minute = 0, second2 = 0;
			if (second > 31536000)
			{
				// Each branch splits the total into units, with months of 30 days. 90061 s gives
				// "1 Day,1 Hour,1 Minute,1 Second".
				year = (int)(second / 3153600); // (31536000 / 10)
				month = (int)((second % 3153600) / 2592000);
				day = (int)(((second % 3153600) % 2592000) / 86400);
				hour = (int)((((second % 3153600) % 2592000) % 86400) / 3600);
				minute = (int)(((((second % 3153600) % 2592000) % 86400) % 3600) / 60);
				second2 = (int)(((((second % 3153600) % 2592000) % 86400) % 3600) % 60);
			}
			else if (second > 2592000)
			{
				// Months count as 30 days.
				month = (int)(second / 2592000);
				day = (int)((second % 2592000) / 86400);
				hour = (int)(((second % 2592000) % 86400) / 3600);
				minute = (int)((((second % 2592000) % 86400) % 3600) / 60);
				second2 = (int)((((second % 2592000) % 86400) % 3600) % 60);
			}
			else if (second > 86400)
			{
				day = (int)(second / 86400);
				hour = (int)((second % 86400) / 3600);
				minute = (int)(((second % 86400) % 3600) / 60);
				second2 = (int)(((second % 86400) % 3600) % 60);
			}
			else if (second > 3600)
			{
				hour = (int)(second / 3600);
				minute = (int)((second % 3600) / 60);
				second2 = (int)((second % 3600) % 60);
			}
			else if (second > 60)
			{
				minute = (int)(second / 60);
				second2 = (int)(second % 60);
			}
			else
			{
				second2 = (int)(second);
			}

			string temp;
			if (year == 1)
				temp = RM.GetString("Year", CI);
			else if (year > 1)
				temp = RM.GetString("Years", CI);
			else
				temp = "";
			if (temp.Length > 0)
				res += string.Format("{0} {1},", year, temp);

			if (month == 1)
				temp = RM.GetString("Month", CI);
			else if (month > 1)
				temp = RM.GetString("Months", CI);
			else
				temp = "";
			if (temp.Length > 0)
				res += string.Format("{0} {1},", month, temp);

			if (day == 1)
				temp = RM.GetString("Day", CI);
			else if (day > 1)
				temp = RM.GetString("Days", CI);
			else
				temp = "";
			if (temp.Length > 0)
				res += string.Format("{0} {1},", day, temp);

			if (hour == 1)
				temp = RM.GetString("Hour", CI);
			else if (hour > 1)
				temp = RM.GetString("Hours", CI);
			else
				temp = "";
			if (temp.Length > 0)
				res += string.Format("{0} {1},", hour, temp);

			if (minute == 1)
				temp = RM.GetString("Minute", CI);
			else if (minute > 1)
				temp = RM.GetString("Minutes", CI);
			else
				temp = "";
			if (temp.Length > 0)
				res += string.Format("{0} {1},", minute, temp);

			if (second2 == 1)
				temp = RM.GetString("Second", CI);
			else if (second2 > 1)
				temp = RM.GetString("Seconds", CI);
			else
				temp = "";
			if (temp.Length > 0)
				res += string.Format("{0} {1}", second2, temp);
			return res;
		}

		#endregion Protected & Internal Functions

		#region Internal Functions

		private static string SNChar2String(char[] sn)
		{
			try
			{
				// Serial numbers are 3 bytes, little-endian. For example, 0x39, 0x30, 0x00 gives
				// "12345".
				uint retVal = (uint)sn[0] | (uint)sn[1] << 8 | (uint)sn[2] << 16;

				return retVal.ToString();
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return "";
		}

		internal void SetupGUIClosed()
		{
			m_SetupGUI = null;
		}

		internal void StatusGUIClosed()
		{
			((SRXLoggerDisplay)LoggerDisplay).LoggerStatusUC = null;
		}

		internal static char[] SNInt2Char(uint sn)
		{
			char[] retVal = new char[3];
			try
			{
				// The number is split low byte first into three characters, the inverse of
				// SNChar2String. Bits above 24 are dropped.
				retVal[0] = (char)((byte)sn);
				retVal[1] = (char)((byte)(sn >> 8));
				retVal[2] = (char)((byte)(sn >> 16));
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return retVal;
		}

		private static char[] SNString2Char(string sn)
		{
			char[] retVal = new char[3];
			try
			{
				// A string that does not parse leaves three zero characters after the error is
				// reported.
				uint temp = uint.Parse(sn);

				retVal[2] = (char)((byte)(temp >> 16));
				retVal[1] = (char)((byte)(temp >> 8));
				retVal[0] = (char)((byte)temp);

				return retVal;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return retVal;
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
			try
			{

				// The frame logger is reinitialized from the status XML as an SRX file.
				InitializeFrameLogger(BaseLoggerFileFrameKey.SRXFile, ParseOptionsKey.ParseCurrentUnreadXML, args.StatusXML, true);
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}

		}

		internal void RequestGetChannelStatus(LoggerEventArgs args)
		{
			OnGetChannelStatusEvent(args);
		}

		#endregion Internal Functions

		#region Protected Functions

		protected BaseContactResultKey StopLoggingSRX()
		{
			try
			{
				char[] buffer = new char[50];
				char[] databuffer;
				int blen = 0;
				int DataLength;
				bool IsSuccess = false;

				if (m_ConnInfo != null && m_ConnInfo.Length > 0)
					BConnection.SetConnInfo(m_ConnInfo);

				// Stop logging is sent once, with no retries, and checked like the hibernate
				// reply.
				DataLength = m_ProtocolSRX.GetStopLoggingCmd(ref buffer, ref blen, int.Parse(m_SerialNumber));
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
					DataLength += blen;
				databuffer = new char[DataLength + blen];
				IsSuccess = BConnection.Contact(ref buffer, blen, ref databuffer, ref DataLength, false, ContactText);
				if (!IsSuccess)
				{
					Preferences.PrefsSingleton.PromptMsg(m_LoggerName, msg_ContactFailureSRX[1], OutputKey.wrkError);
					Application.DoEvents();
					return BaseContactResultKey.ResponseFail;
				}
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
				{
					DataLength = DataLength - blen;
					Array.Copy(databuffer, blen, databuffer, 0, DataLength);
				}


				if (!m_ProtocolSRX.CheckCheckSum(ref databuffer, DataLength))
					return BaseContactResultKey.ResponseFail;

				char[] tmp = new char[3];
				Array.Copy(databuffer, 0, tmp, 0, 3);
				if (m_SerialNumber.Length > 0 && m_SerialNumber != SNChar2String(tmp))
					return BaseContactResultKey.ResponseMismatch;

				return BaseContactResultKey.ResponseSuccess;

			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return BaseContactResultKey.ResponseFail;
		}

		#endregion Protected Functions

		#region Private Functions

		private void UpdateAlarms()
		{
			try
			{
				for (int i1 = 0; i1 < Channels.Count; i1++)
				{
					CSRXChannel chan = (CSRXChannel)Channels[i1];

					chan.ChannelAlarm.IsEngRawInversed = false;

					LoggerEngRawArgs e = new LoggerEngRawArgs();
					e.Channel = i1;
					e.ChannelType = Channels[i1].ChannelType;
					e.EventID = (byte)SRXEventID.ChannelEngMax;
					// The maximum raw value is the resolution mask, and its converted value
					// becomes ValueMax. Raw 0 gives ValueMin, and the two alarm raws give the
					// engineering alarm limits.
					e.Raw = (ushort)(0xFFFF & chan.ResolutionMask);
					e.LoggerName = m_LoggerName;
					// Outside the valid compensation range, 25 is used as the compensation
					// temperature.
					if (chan.CompensateChannel >= 0 && chan.CompensateChannel < MaximumNumberOfChannels - 1)
						e.TempComp = Channels[i1].CompensateEngValue;
					else
						e.TempComp = 25;
					ConvertRaw2Eng(e);

					e = new LoggerEngRawArgs();
					e.Channel = i1;
					e.ChannelType = Channels[i1].ChannelType;
					e.EventID = (byte)SRXEventID.ChannelEngMin;
					e.Raw = 0;
					e.LoggerName = m_LoggerName;
					if (chan.CompensateChannel >= 0 && chan.CompensateChannel < MaximumNumberOfChannels - 1)
						e.TempComp = Channels[i1].CompensateEngValue;
					else
						e.TempComp = 25;
					ConvertRaw2Eng(e);

					e = new LoggerEngRawArgs();
					e.Channel = i1;
					e.ChannelType = Channels[i1].ChannelType;
					e.EventID = (byte)SRXEventID.ChannelEngAlarmLow;
					e.Raw = Channels[i1].ChannelAlarm.LowAlarmRaw;
					e.LoggerName = m_LoggerName;
					if (chan.CompensateChannel >= 0 && chan.CompensateChannel < MaximumNumberOfChannels - 1)
						e.TempComp = Channels[i1].CompensateEngValue;
					else
						e.TempComp = 25;
					ConvertRaw2Eng(e);

					e = new LoggerEngRawArgs();
					e.Channel = i1;
					e.ChannelType = Channels[i1].ChannelType;
					e.EventID = (byte)SRXEventID.ChannelEngAlarmHigh;
					e.Raw = Channels[i1].ChannelAlarm.HighAlarmRaw;
					e.LoggerName = m_LoggerName;
					if (chan.CompensateChannel >= 0 && chan.CompensateChannel < MaximumNumberOfChannels - 1)
						e.TempComp = Channels[i1].CompensateEngValue;
					else
						e.TempComp = 25;
					ConvertRaw2Eng(e);

					// A channel whose engineering maximum is below its minimum falls with rising
					// raw values, so its alarm comparisons are flagged as inverted.
					if (chan.ValueMax >= chan.ValueMin)
						chan.ChannelAlarm.IsEngRawInversed = false;
					else
						chan.ChannelAlarm.IsEngRawInversed = true;
				}
				// The logger alarm is marked as having its inversion flags worked out for every
				// channel.
				m_LoggerAlarm.IsEngRawInversedSet = true;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}

		}

		/// <summary>
		/// This is the single-channel form, with the caller's compensation temperature instead of
		/// the stored one.
		/// </summary>
		internal void UpdateAlarms(int ChannelIndex, double TempComp)
		{
			try
			{
				int i1 = ChannelIndex;
				CSRXChannel chan = (CSRXChannel)Channels[i1];

				chan.ChannelAlarm.IsEngRawInversed = false;

				LoggerEngRawArgs e = new LoggerEngRawArgs();
				e.Channel = i1;
				e.ChannelType = Channels[i1].ChannelType;
				e.EventID = (byte)SRXEventID.ChannelEngMax;
				e.Raw = (ushort)(0xFFFF & chan.ResolutionMask);
				e.LoggerName = m_LoggerName;
				if (chan.CompensateChannel >= 0 && chan.CompensateChannel < MaximumNumberOfChannels - 1)
					e.TempComp = TempComp;
				else
					e.TempComp = 25;
				ConvertRaw2Eng(e);

				e = new LoggerEngRawArgs();
				e.Channel = i1;
				e.ChannelType = Channels[i1].ChannelType;
				e.EventID = (byte)SRXEventID.ChannelEngMin;
				e.Raw = 0;
				e.LoggerName = m_LoggerName;
				if (chan.CompensateChannel >= 0 && chan.CompensateChannel < MaximumNumberOfChannels - 1)
					e.TempComp = TempComp;
				else
					e.TempComp = 25;
				ConvertRaw2Eng(e);

				e = new LoggerEngRawArgs();
				e.Channel = i1;
				e.ChannelType = Channels[i1].ChannelType;
				e.EventID = (byte)SRXEventID.ChannelEngAlarmLow;
				e.Raw = Channels[i1].ChannelAlarm.LowAlarmRaw;
				e.LoggerName = m_LoggerName;
				if (chan.CompensateChannel >= 0 && chan.CompensateChannel < MaximumNumberOfChannels - 1)
					e.TempComp = TempComp;
				else
					e.TempComp = 25;
				ConvertRaw2Eng(e);

				e = new LoggerEngRawArgs();
				e.Channel = i1;
				e.ChannelType = Channels[i1].ChannelType;
				e.EventID = (byte)SRXEventID.ChannelEngAlarmHigh;
				e.Raw = Channels[i1].ChannelAlarm.HighAlarmRaw;
				e.LoggerName = m_LoggerName;
				if (chan.CompensateChannel >= 0 && chan.CompensateChannel < MaximumNumberOfChannels - 1)
					e.TempComp = TempComp;
				else
					e.TempComp = 25;
				ConvertRaw2Eng(e);

				if (chan.ValueMax >= chan.ValueMin)
					chan.ChannelAlarm.IsEngRawInversed = false;
				else
					chan.ChannelAlarm.IsEngRawInversed = true;

				m_LoggerAlarm.IsEngRawInversedSet = true;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}

		}

		private void UpdateNumActive()
		{
			try
			{
				int tmpNumActive = NumberOfActiveInSituSRX;
				// The count is taken from the channel list in place of the count from the status
				// bits.
				NumberOfActiveInSituSRX = GetNumberOfActiveChannels(ChannelSourceTypeKey.SR_SRP_InSitu);

				// A mismatch between the logger's active flags and the per-channel flags is
				// reported but not corrected.
				if (tmpNumActive != NumberOfActiveInSituSRX)
				{
					Preferences.PrefsSingleton.PromptMsg(m_LoggerName + "-> UpdateNumActive: ", "Logger's channel active flag does not match "
						+ "each channel's active flag: check firmware!", OutputKey.wrkError);
					Application.DoEvents();
				}
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// The phone set-up is read even when dial-out is unsupported. Only the progress message
		/// depends on support.
		/// </summary>
		private bool UpdatePhoneFromLogger()
		{
			try
			{
				char[] buffer = new char[50];
				char[] databuffer;
				int blen = 0;
				IsCancelRetries = false;

				if (m_ConnInfo != null && m_ConnInfo.Length > 0)
					BConnection.SetConnInfo(m_ConnInfo);

				if (IsAlarmDialoutSupported)
				{
					Preferences.PrefsSingleton.PromptMsg(m_LoggerName, RM.GetString("GetLoggerAlarmInfo", CI), OutputKey.wrkProgress);
				}
				Application.DoEvents();
				int DataLength = m_ProtocolSRX.GetPhoneCmd(ref buffer, ref blen, int.Parse(m_SerialNumber));
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
					DataLength += blen;
				databuffer = new char[DataLength + blen];
				BaseContactResultKey eResult = ContactConn(buffer, blen, ref databuffer, ref DataLength, m_RetriesSRX,
					"_UpdatePhoneFromLogger: GetPhone");
				if (eResult != BaseContactResultKey.ResponseSuccess)
					return false;

				ParsePhone(ref databuffer);
				return true;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return false;
			}
		}

		#endregion Private Functions

		#region Protected Functions

		protected ACR.PRIVONO.TRDrivers.BaseContactResultKey UpdateStatusFromLoggerSRX()
		{
			try
			{
				char[] buffer = new char[50];
				char[] databuffer;
				int blen = 0;
				if (m_ConnInfo != null && m_ConnInfo.Length > 0)
					BConnection.SetConnInfo(m_ConnInfo);

				IsCancelRetries = false;

				// The name is set before any exchange, so progress messages show the serial number
				// being read.
				m_LoggerName = FamilyName + " " + m_SerialNumber;
				int DataLength;
				BaseContactResultKey result;
				if (!IsNetworkAdvanced)
				{
					DataLength = m_ProtocolSRX.GetSendIDCmd(ref buffer, ref blen);
					if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
						DataLength += blen;
					databuffer = new char[DataLength + blen];
					result = ContactConn(buffer, blen, ref databuffer, ref DataLength, m_RetriesSRX, "_UpdateStatusFromLoggerSRX: SendID");
					if (result != BaseContactResultKey.ResponseSuccess)
						return result;

					// ParseSendID may replace m_SerialNumber with the responding logger's, and the
					// following commands are addressed to that number.
					result = ParseSendID(ref databuffer);
				}
				else
				{
					// In advanced network mode, the product ID comes from the last bus scan
					// instead of a SendID exchange.
					if (AvailableHash.ContainsKey(m_SerialNumber))
					{
						m_ProductID = (string) AvailableHash[m_SerialNumber];
					}
				}

				Preferences.PrefsSingleton.PromptMsg(
					m_LoggerName,
					RM.GetString("GetLoggerDescription", CI),
					OutputKey.wrkProgress
					);
				Application.DoEvents();

				DataLength = m_ProtocolSRX.GetLoadLoggerDescCmd(ref buffer, ref blen, int.Parse(m_SerialNumber));
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
					DataLength += blen;
				databuffer = new char[DataLength + blen];
				result = ContactConn(buffer, blen, ref databuffer, ref DataLength, m_RetriesSRX, "_UpdateStatusFromLoggerSRX: LoadLoggerDesc");
				if (result != BaseContactResultKey.ResponseSuccess)
					return result;

				// Assigning through the property resets the description, and characters are then
				// appended as they are read.
				LoggerDescription = "";
				// The description starts at offset 3 and stops at the first NUL. Control
				// characters and the characters barred by the LoggerDescription setter are
				// skipped.
				for (int i2 = 3; i2 < DataLength; i2++)
				{
					if (databuffer[i2] == (char)0x00) break;
					if (databuffer[i2] >= ' ' && databuffer[i2] <= (char)255)
						if (!(databuffer[i2] == '?' || databuffer[i2] == '\\' || databuffer[i2] == '*' || databuffer[i2] == '\"'
							|| databuffer[i2] == '<' || databuffer[i2] == '>' || databuffer[i2] == '|' || databuffer[i2] == '/'
							|| databuffer[i2] == ';' || databuffer[i2] == ':'))
							LoggerDescription += databuffer[i2];
				}

				// The setup time from the previous read is kept, so a change in set-up can be
				// detected after ParseStatus.
				DateTime savedLastSetupDateTime = m_LastSetupDateTime;
				Preferences.PrefsSingleton.PromptMsg(
					m_LoggerName,
					RM.GetString("GetLoggerSetupInfo", CI),
					OutputKey.wrkProgress
					);
				Application.DoEvents();
				DataLength = m_ProtocolSRX.GetStatusCmd(ref buffer, ref blen, int.Parse(m_SerialNumber));
				if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
					DataLength += blen;
				databuffer = new char[DataLength + blen];
				// The buffer is cleared so that a short reply cannot leave stale data in the copy
				// kept for CancelSetup.
				Array.Clear(databuffer, 0, databuffer.Length);
				result = ContactConn(buffer, blen, ref databuffer, ref DataLength, m_RetriesSRX, "_UpdateStatusFromLoggerSRX: GetStatus");
				if (result != BaseContactResultKey.ResponseSuccess)
					return result;

				// The raw status reply is kept so that CancelSetup can parse it again and drop
				// unsaved edits.
				m_CopyStatus = new char[databuffer.Length];
				Array.Copy(databuffer, 0, m_CopyStatus, 0, databuffer.Length);
				result = ParseStatus(ref databuffer);
				ParseStatusExSitu(ChannelSourceTypeKey.SR_SRP_ExSitu);
				// The bus is woken again after the status exchange.
				ResetNetworkBus();

				if (result != BaseContactResultKey.ResponseSuccess)
					return result;

				// After the first successful full read, the channel set-ups are read again only
				// when the logger's setup time has changed.
				if ((!m_Intact) && (savedLastSetupDateTime == m_LastSetupDateTime))
					return result;

				// The channel list is rebuilt from scratch, so earlier channel objects are
				// discarded.
				Channels.Clear();

				ushort bsf = InstalledInSituFlagsSRX;
				// The channel status command is always sent with 0xFF as the flags high byte.
				byte ch_flags_hibyte = 0xff; // always 0xFF

				byte i1;
				// Bits for channels 0 to MaximumNumberOfInSituSRX - 1 come from the installed
				// in-situ flags. From there on, the ex-situ flags are used, shifted so that bit 0
				// is the current channel.
				for (i1 = 0; i1 < MaximumNumberOfChannels; i1++)
				{
					m_CopyChannelStatus[i1] = null;
					// The switch happens once, at the first ex-situ channel number.
					if (i1 == MaximumNumberOfInSituSRX)
					{
						bsf = InstalledExSituFlagsSRX;
						bsf >>= MaximumNumberOfInSituSRX;
					}
					if ((bsf & 0x0001) == 1)
					{
						// A failure on any installed channel stops the read, leaving the channels
						// read so far in the list.
						result = GetLoggerChannelInfo(i1, ch_flags_hibyte, ref databuffer);
						if (result != BaseContactResultKey.ResponseSuccess)
							return result;

						// Each raw channel reply is kept so that CancelSetup can restore the
						// channel as it was read.
						m_CopyChannelStatus[i1] = new char[databuffer.Length];
						Array.Copy(databuffer, 0, m_CopyChannelStatus[i1], 0, databuffer.Length);

						CSRXChannel tmpChl = ParseChannelStatus(ref databuffer);
						if (tmpChl != null)
							Channels.Add(tmpChl);
					}
					bsf >>= 1;
				}
				UpdateNumActive();
				// The compensation temperatures are loaded after the channels exist, so each
				// channel can receive its stored value.
				ParseCompTemperature();
				ParseLoggerType();
				// When not every channel is spot-read, the first stored reading is one sample
				// after the computed start.
				if (NumberOfReadings != 0 && (!GetIsSpotReadingAllChannels()))
					m_FirstTime = m_FirstTime.AddSeconds(SampleRate);

				// A failed phone read fails the whole status update, even though everything else
				// was read.
				if (!UpdatePhoneFromLogger())
					return BaseContactResultKey.ResponseFail;

				// The first full read that succeeds clears m_Intact, which enables the skip on
				// later reads.
				if (result == BaseContactResultKey.ResponseSuccess)
					m_Intact = false;
				return result;

			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return BaseContactResultKey.GeneralException;
			}
		}

		#endregion Protected Functions

		#region Internal Functions

		private bool GetIsChannelInSitu(byte chlNumber)
		{
			bool isInSitu = false;
			try
			{
				// Bit n of the installed in-situ mask marks channel n as in-situ.
				ushort flag = InstalledInSituFlagsSRX;
				flag >>= chlNumber;
				if ((flag & 0x0001) == 1)
					isInSitu = true;

				return isInSitu;
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
				return isInSitu;
			}
		}

		internal BaseContactResultKey GetLoggerChannelInfo(byte chlNumber, byte chlFlagsHiByte, ref char[] retbuf)
		{
			BaseContactResultKey eResult = BaseContactResultKey.ResponseFail;

			try
			{
				char[] buffer = new char[300];
				int blen = 0;
				int DataLength;

				Preferences.PrefsSingleton.PromptMsg(m_LoggerName, string.Format(RM.GetString("GetLoggerChannelSetupInfo", CI), chlNumber), OutputKey.wrkProgress);
				Application.DoEvents();
				// The command is built for every channel number, but it is sent only for in-situ
				// channels.
				DataLength = m_ProtocolSRX.GetChannelStatusCmd(ref buffer, ref blen, chlNumber, chlFlagsHiByte, int.Parse(m_SerialNumber));

				// Only in-situ channels are asked for over the link. Others get a default set-up
				// built locally, with the same layout as a real reply.
				if (GetIsChannelInSitu(chlNumber))
				{
					if (m_InterfaceTypeSRX == SRXInterfaceType.Interface_IC101)
						DataLength += blen;
					retbuf = new char[DataLength + blen];
					eResult = ContactConn(buffer, blen, ref retbuf, ref DataLength, m_RetriesSRX, "_GetLoggerChannelInfo: GetChannelStatus");
				}
				else
				{
					// 135 so it does not extend beyond the channel setup with size of 134 
					int lengthChGet = 135;
					retbuf = new char[lengthChGet];
					// The loop index is moved forward inside the cases, so each case writes a run
					// of bytes and the index passes over the positions that run filled.
					for (int i = 0; i < retbuf.Length; i++)
					{
						switch (i)
						{
							case 0:
								retbuf[i] = (char)0xB8;
								i++;
								retbuf[i] = (char)0x86;
								i++;
								retbuf[i] = (char)0x01;
								break;
							case 3:
								retbuf[i] = (char)chlNumber;
								break;
							case 4:
								retbuf[i] = (char)((chlNumber == 11) ? 0x0 : 0x1);
								break;
							case 5:
							case 6:
							case 7:
							case 8:
							case 9:
								for (int j = 5; j < 10; j++)
								{
									retbuf[i] = (char)(0x0);
									if (i != 9) i++;
								}
								break;
							case 10:
							case 11:
								retbuf[i] = (char)(0x0);
								break;
							case 12:
								for (int j = 12; j < 38; j++)
								{
									if (i == 21)
										retbuf[i] = (char)(0xA2);
									else
										retbuf[i] = (char)(0x0);
									if (i != 37) i++;
								}
								break;
							case 38:
								retbuf[i] = (char)'N';
								i++;
								retbuf[i] = (char)'e';
								i++;
								retbuf[i] = (char)'w';
								i++;
								if (chlNumber != 10)
									retbuf[i] = (char)(chlNumber + 48);
								else
									retbuf[i] = (char)'Z';
								break;
							case 42:
								for (int j = 42; j < 100; j++)
								{
									retbuf[i] = ' ';
									if (i != 99) i++;
								}
								break;
							case 100:
								retbuf[i] = (char)0x01;
								break;
							case 101:
								for (int j = 101; j < lengthChGet; j++)
								{
									if (i == 107)
										retbuf[i] = (char)0x80;
									else if (i == 108)
										retbuf[i] = (char)0x3F;
									else if (i == 109)
										retbuf[i] = (char)0xFF;
									else if (i == 110)
										retbuf[i] = (char)0x0F;
									else if (i == 111 || i == 112 || i == 129 || i == 130 || i == 131)
										retbuf[i] = (char)0x55;
									else if (i == 113)
										retbuf[i] = (char)0x51;
									else if (i == 132)
										retbuf[i] = (char)0x11;
									else if (i == 133)
										retbuf[i] = (char)0x92;
									else
										retbuf[i] = (char)0x00;
									if (i != 134) i++;
								}
								break;
							default:
								break;
						}
					}

					eResult = BaseContactResultKey.ResponseSuccess;
				}

			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}

			return eResult;
		}

		internal void UpdateTempCompDisplayUnitInfoFromDB()
		{
			try
			{
				StruEquationInfo tmpStru = new StruEquationInfo();
				// The compensation temperature is displayed in the units of RTD temperature
				// equation 45.
				if (Preferences.PrefsSingleton.GetEquationInfo(LoggerType, (int)ChannelTypeKey.RTDTemperature, 45, ref tmpStru))
				{
					m_TempCompDisplaySubUnitSymbol = tmpStru.DefSubUnitSymbol;
					m_TempCompDisplayUnitOffset = tmpStru.DefSubUnitOffset;
					m_TempCompDisplayUnitScale = tmpStru.DefSubUnitScale;
				}
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, 
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		#endregion Internal Functions

		#region Variables

		/// <summary>
		/// This is static, so every instance shares one serial-to-product map, which
		/// GetAllAvailable replaces on each scan.
		/// </summary>
		internal static System.Collections.Hashtable AvailableHash = new System.Collections.Hashtable();

		/// <summary>
		/// The culture of the thread that first uses the class is captured once and used for every
		/// resource lookup.
		/// </summary>
		internal static System.Globalization.CultureInfo CI =
			System.Threading.Thread.CurrentThread.CurrentCulture;
		/// <summary>
		/// Localized strings and icons come from the LocString resources in this assembly.
		/// </summary>
		internal static System.Resources.ResourceManager RM =
			new System.Resources.ResourceManager("ACR.SR_SRPLogger.LocString", Assembly.GetExecutingAssembly());

		#endregion Variables

	}//end class

}//end namespace
