using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRFileFrames;
using Microsoft.Win32;

namespace ACR.SRPLogger
{
	public partial class SRPLogger : ACR.PRIVONO.TRDrivers.BaseLogger
	{
		#region Fields (38)

		/// <summary>
		/// Eight temperature compensation values, loaded by ParseCompTemperature (each defaults to
		/// 25) and written back by SaveCompTemperature; UpdateAlarms picks one by a channel's
		/// CompensateChannel.
		/// </summary>
		internal double [] m_CompTemps = new double[8];   //from database

		/// <summary>
		/// Shared by every instance; supplies localized strings, the SRP icons and the help file
		/// and topic names.
		/// </summary>
		internal static System.Resources.ResourceManager RM = new System.Resources.ResourceManager("ACR.SRPLogger.LocString", System.Reflection.Assembly.GetExecutingAssembly());

		/// <summary>
		/// A static initializer, so this is the culture of whichever thread first touches the
		/// class, captured once; later culture changes are not seen here.
		/// </summary>
		internal static System.Globalization.CultureInfo CI = System.Threading.Thread.CurrentThread.CurrentCulture;

		#region Fields for SRPLogger Internal use only (14)

		/// <summary>
		/// Seconds per interval tick: 0.02 in fast-sample mode and 4.0 otherwise. ParseStatus and
		/// MakeSetupString convert between m_Interval and SampleRate with it, e.g. 15 ticks * 4.0 =
		/// 60 s.
		/// </summary>
		internal double m_Period;

		/// <summary>
		/// Count of active channels, set from the status active mask or by UpdateNumActive.
		/// Readings are interleaved one per active channel per scan, so reading counts are divided
		/// and multiplied by it, and both StartBackupData overloads return false when it is zero.
		/// </summary>
		internal byte m_NumActive;
		/// <summary>
		/// Newest and oldest reading times; ParseStatus computes them in UTC, copies them to
		/// TimeEnd and TimeStart, then converts these fields to local time.
		/// </summary>
		internal System.DateTime m_LastTime;
		internal System.DateTime m_FirstTime;

		/// <summary>
		/// Memory blocks in use; each block is 750 bytes holding 500 packed 12-bit readings (two
		/// readings per three bytes), so the data area ends at m_DataOffset + 750 * m_NumBlocks.
		/// </summary>
		internal uint m_NumBlocks;
		/// <summary>
		/// Dormant count from status bytes 127-129; when non-zero ParseStatus decrements it and
		/// multiplies by 8 to get seconds, which are subtracted from the current time to give the
		/// last reading time.
		/// </summary>
		internal uint m_Dormant;
		/// <summary>
		/// Delay-start count from status bytes 125-126; multiplied by 8 it gives the seconds until
		/// m_TimeDelayStart, and when non-zero the first and last times both equal that start.
		/// </summary>
		internal uint m_DelayInt;
		/// <summary>
		/// Readings implied by memory before rounding down to whole scans: 500 per block when
		/// wrapped, otherwise two per three bytes written.
		/// </summary>
		internal uint m_IdealReadings;
		/// <summary>
		/// Byte address in logger memory where the next reading goes; addresses start at
		/// m_DataOffset. Once wrapped, the oldest data begins here, which is why BackupTask adds
		/// its offsets to it.
		/// </summary>
		internal uint m_DataPointer;
		/// <summary>
		/// Sample interval in m_Period ticks, read big-endian from status bytes 120-121 and written
		/// back by MakeSetupString.
		/// </summary>
		internal ushort m_Interval;
		/// <summary>
		/// Largest block count for the firmware major version (43, 174 or 2096); m_Capacity =
		/// m_MaxBlocks * 500.
		/// </summary>
		internal uint m_MaxBlocks;


		#endregion
  
		#region Fields for SRPLogger private use only (17)
  
		/// <summary>
		/// Used only by OpenConnection and CloseConnection for the separate srp7.config database;
		/// the other queries use the connection from Preferences.
		/// </summary>
		OleDbConnection m_DBConnection;

		/// <summary>
		/// With IC-101 each reply is preceded by an echo of the command, so expected reply lengths
		/// grow by the command length and ContactConn and BackupBlock strip that many leading
		/// characters.
		/// </summary>
		enumInterfaceType m_InterfaceType         = enumInterfaceType.Interface_IC101;
		/// <summary>
		/// Bytes requested per block during backup; BackupBlock rounds it down to a multiple of 3
		/// so each block holds whole reading pairs.
		/// </summary>
		int m_BlockSize                           = 3000; 
		bool m_InterCharSpacing                   = false;

		/// <summary>
		/// Last raw status and alarm replies; CancelSetup re-parses them to drop unsaved edits.
		/// </summary>
		char[] m_StatusBuff,   m_AlarmBuff;
		string m_DescFromDB;
		/// <summary>
		/// True until GetStatusXML first succeeds; until then GetStatusXML and ShowStatusGUI skip
		/// UpdateAlarms.
		/// </summary>
		bool m_FirstTimeContact                   = true;			
		/// <summary>
		/// Readings unpacked so far in the running backup; carried across both BackupBlock calls of
		/// a wrapped backup and reported in progress and finish events.
		/// </summary>
		long m_BackupPosition;			
		/// <summary>
		/// Attempts per exchange in ContactConn and per block in BackupBlock; realtime reads use a
		/// single attempt.
		/// </summary>
		int m_Retries                             = 5; 
	
		/// <summary>
		/// m_Version is status byte 181: its low nibble is the firmware major version that selects
		/// the memory layout and address width, its high nibble the minor version. m_Flag holds
		/// stop-when-full in bit 0, fast sampling in bit 1 and version-dependent block-count bits;
		/// m_Wrap is non-zero once memory has wrapped.
		/// </summary>
		byte m_Version,        m_Flag,             m_BattSwitch,         m_Wrap;

		/// <summary>
		/// Address of the first data byte: 135 for version 1 and 570 for the others.
		/// </summary>
		uint m_DataOffset;
		/// <summary>
		/// Interval control value from status bytes 130-131; with m_Interval it shifts the last
		/// reading time in normal-sample mode.
		/// </summary>
		ushort m_IntCtl;

		uint m_SelectedReadings;

		CSRPProtocol m_Protocol;
		SRPSetupGUI2 m_SetupGUI;
		/// <summary>
		/// Byte offsets of the backup range counted from the start of the oldest data, set by
		/// StartBackupData and read by BackupTask.
		/// </summary>
		uint m_DataStartOffset;
		uint m_DataEndOffset;
		/// <summary>
		/// Worker created by each StartBackupData call; CancelBackupData aborts and waits on it.
		/// </summary>
		System.Threading.Thread m_backupthread = null;
		/// <summary>
		/// Polled by BackupTask and BackupBlock between steps; when set they stop early and do not
		/// prompt errors.
		/// </summary>
		bool m_CancelBackupData                   = false;
		/// <summary>
		/// Backup range shown to the user, in local time.
		/// </summary>
		DateTime m_SRPBackupStartTime, m_SRPBackupEndTime;
		internal System.Windows.Forms.HelpProvider m_HelpProvider;
		/// <summary>
		/// Default help topic; replaced by the HelpTag resource or by the tbl_logger row of the
		/// model.
		/// </summary>
		private string m_HelpTag                  = "srp_main.html";

		#endregion
  
		#endregion Fields

		#region Constructor

		/// <summary>
		/// The constructor the program calls with the connection the logger sits on (TRDriver).
		/// The SRP type (1000) holds until ParseLoggerType finds the model.
		/// </summary>
		public SRPLogger(BaseConnection argBConnection)
			: base(argBConnection)
		{
			m_LoggerType = 1000;
			m_MaximumNumberOfChannels = 8;
			FamilyName = "SRP";
			m_LoggerName = FamilyName;
			m_LoggerAlarm = new CSRPLoggerAlarm(this);
			m_Protocol = new CSRPProtocol();
			m_DBConnection = new OleDbConnection();
			m_HelpProvider = new System.Windows.Forms.HelpProvider();
			m_IsRealtimeCapable = true;
			// Sets the help file from resources; ParseLoggerType later calls
			// ConfigureHelp(m_LoggerType) so the model's own help entry is used when the database
			// has one.
			ConfigureHelp();
		}

		#endregion Constructor
		
		#region Properties (4)
  
		/// <summary>
		/// The getter reads m_Wrap from the last status parse; the setter stores into the base
		/// field, which this getter does not read.
		/// </summary>
		public override bool IsLoggerWrapped
		{
			get
			{
				return (m_Wrap == 0) ? false : true;
			}
			set
			{
				m_IsLoggerWrapped = value;
			}
		}
  
		public override Rectangle StatusGUICoordinate
		{
			get
			{
				return m_StatusGUICoordinate;
			}
			set
			{
				m_StatusGUICoordinate = value;
				// Resizes the status control's container to the new size; ShowStatusGUI sizes the
				// container from the same stored rectangle when it first creates the control.
				if ( LoggerDisplay != null && ((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC != null )
				{
					Control parent = ((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC.Parent;
					if( parent != null)
					{
						((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC.Parent.Height = value.Height;
						((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC.Parent.Width = value.Width;
					}
				}
			}
		}

		/// <summary>
		/// Casting indexer over m_Channels; throws when index is out of range or the entry is not a
		/// CSRPChannel.
		/// </summary>
		internal CSRPChannel this[ int index ]  
		{
			get 
			{
				return ( CSRPChannel ) m_Channels[ index ];
			}
			set 
			{
				m_Channels[ index ] = value;
			}
		}


		#endregion Properties

		#region Methods (62)

		#region Public Methods (32)

		/// <summary>
		/// Add a channel to the channel list. 
		/// </summary>
		/// <returns>Channel index (zero based).
		/// Returns the channel count if the insertion fails.</returns>
		public override int AddNewChannel()
		{
			try
			{
				CSRPChannel ch= new CSRPChannel(this);
                // Channels.Add returns the zero-based index of the appended channel.
                return Channels.Add(ch);
			}
			catch ( Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e ,MethodInfo.GetCurrentMethod().Name ,MethodInfo.GetCurrentMethod().DeclaringType.Name ,OutputKey._return,true, false);
				// The count equals the index the channel would have received.
				return Channels.Count;
			}
		}

		/// <summary>
		/// Insert a channel into the channel list at the given position.
		/// </summary>
		/// <param name="index">zero based position of the new channel</param>
		public override void InsertNewChannel(int index)
		{
			try
			{
				CSRPChannel ch = new CSRPChannel(this);
				Channels.Insert(index, ch);
			}
			catch ( Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e ,MethodInfo.GetCurrentMethod().Name ,MethodInfo.GetCurrentMethod().DeclaringType.Name ,OutputKey._return,true, false);
			}
		}

		/// <summary>
		/// Cancel backup data.
		/// </summary>
		public override void CancelBackupData()
		{
			// The flag is set before the abort so the worker's checks and catch blocks stop
			// without prompting; the loop then waits until the thread reports Stopped or Aborted
			// or is no longer alive. StartBackupData must have created m_backupthread first.
			m_CancelBackupData = true;
			m_backupthread.Abort(); 
			do 
			{
				if ( m_backupthread.ThreadState == System.Threading.ThreadState.Stopped)
				{
					break;
				}
				else if ( m_backupthread.ThreadState == System.Threading.ThreadState.Aborted)
				{
					break;
				}
			} 
			while (m_backupthread.IsAlive);
		}

		/// <summary>
		/// This function discard all unsaved changes and pass the saved status to the Display UI
		/// controls.
		/// </summary>
		public override void CancelSetup()
		{
            try
            {
                // Null buffers mean the logger was never read, so there is nothing to restore.
                // Re-parsing the stored replies returns channels and alarms to the logger's
                // values, and UpdateAlarms recomputes the engineering thresholds from them.
                if (m_StatusBuff != null)
                {
                    ParseStatus(ref m_StatusBuff);
                }
                if (m_AlarmBuff != null)
                {
                    ParsePhone(ref m_AlarmBuff);
                }
                UpdateAlarms();
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodInfo.GetCurrentMethod().Name +" : "+LoggerName,MethodInfo.GetCurrentMethod().DeclaringType.Name ,OutputKey._return,true, false);
            }
        }

		/// <summary>
		/// Gets the logger status in form of a xml string.
		/// </summary>
		/// <param name="buf">ref string : an xml string contains the logger status</param>
		/// <returns>ContactResultKey : Type enum indicates errors. </returns>
		public override BaseContactResultKey GetStatusXML(ref string buf)
		{
            string XMLstring = "";
            try
            {
                // Cleared so ContactConn does not fail at once because of an earlier cancel.
                IsCancelRetries = false;
                BaseContactResultKey result = UpdateStatusFromLogger();
                // Only these two results stop before the alarm read; any other status result still
                // goes on to read the phone settings.
                if (result == BaseContactResultKey.ctError_Unknown || result == BaseContactResultKey.ctError_SNUnmatch)
                {
                    return result;
                }
                result = UpdatePhoneFromLogger();
                if (result == BaseContactResultKey.ctSuccess)
                {
                    // On first contact the alarm conversion is skipped; later contacts refresh the
                    // engineering alarm values before they go into the XML.
                    if (!m_FirstTimeContact)
                    {
                        UpdateAlarms();
                    }
                    MakeXML(ref XMLstring);
                    // buf changes only when the phone read succeeds, and m_FirstTimeContact is
                    // cleared at the same point.
                    buf = XMLstring;
                    m_FirstTimeContact = false;
                }
                return result;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(LoggerName + " GetStatusXML", ex.Message, OutputKey._return);
                return BaseContactResultKey.ctError_Exception;
            }
        }

		/// <summary>
		/// Stores a converted eng./raw value into the matching channel property.
		/// </summary>
		/// <param name="args">LoggerEngRawArgs</param>
        public override void ConvertEngRaw2Property(LoggerEngRawArgs args)
        {
            // Routes a converted value to the channel property named by EventID; these are the
            // event IDs UpdateAlarms passes to ConvertRaw2Eng. Unknown IDs are ignored, and
            // args.Channel must be a valid index into Channels.
            switch (args.EventID)
            {
                case (int)enumEventID.ChannelEngAlarmHigh:
                    Channels[args.Channel].ChannelAlarm.HighAlarmEng = args.Eng;
                    break;
                case (int)enumEventID.ChannelEngAlarmLow:
                    Channels[args.Channel].ChannelAlarm.LowAlarmEng = args.Eng;
                    break;
                case (int)enumEventID.ChannelEngRealtime:
                    Channels[args.Channel].EngValue = args.Eng;
                    break;
                case (int)enumEventID.ChannelRawAlarmHigh:
                    Channels[args.Channel].ChannelAlarm.HighAlarmRaw = args.Raw;
                    break;
                case (int)enumEventID.ChannelRawAlarmLow:
                    Channels[args.Channel].ChannelAlarm.LowAlarmRaw = args.Raw;
                    break;
                case (int)enumEventID.ChannelRawRealtime:
                    Channels[args.Channel].RawValue = args.Raw;
                    break;
                case (int)enumEventID.ChannelEngMin:
                    Channels[args.Channel].ValueMin = args.Eng;
                    break;
                case (int)enumEventID.ChannelEngMax:
                    Channels[args.Channel].ValueMax = args.Eng;
                    break;
                default:
                    return;
            }
        }

		/// <summary>
		/// Get the alarm condition of a given channel
		/// </summary>
		/// <param name="ChannelIndex">index of the channel</param>
		public override AlarmConditionKey GetAlarmCondition(  int ChannelIndex  )
		{
            try
            {
                // Inactive channels are always Normal. High is tested before low, so a value past
                // both enabled limits reports High; the tests are strict, so a value equal to a
                // limit is Normal, and an exception also yields Normal.
                if (((CSRPChannel)Channels[ChannelIndex]).IsActive)
                {
                    CSRPLoggerAlarm CSRPLoggerChannelAlarm = (CSRPLoggerAlarm)LoggerAlarm;
                    if (((CSRPChannel)Channels[ChannelIndex]).ChannelAlarm.IsHighAlarmEnabled)
                    {
                        if (((CSRPChannel)Channels[ChannelIndex]).EngValue > ((CSRPChannel)Channels[ChannelIndex]).ChannelAlarm.HighAlarmEng)
                        {
                            return AlarmConditionKey.HighAlarm;
                        }
                    }
                    if (((CSRPChannel)Channels[ChannelIndex]).ChannelAlarm.IsLowAlarmEnabled)
                    {
                        if (((CSRPChannel)Channels[ChannelIndex]).EngValue < ((CSRPChannel)Channels[ChannelIndex]).ChannelAlarm.LowAlarmEng)
                        {
                            return AlarmConditionKey.LowAlarm;
                        }
                    }
                }
                return AlarmConditionKey.NormalAlarm;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(m_LoggerName, ex.Message, OutputKey._return);
                return AlarmConditionKey.NormalAlarm;
            }
		}

		/// <summary>
		/// This function is called to retrieve the icon index
		/// </summary>
		public override int GetIconIndex(BaseLoggerIconIndexKey argIconIndexKey)
		{
			// IconIndices is filled by SetIconIndices with one device slot per key, so only device
			// index 0 exists.
			return IconIndices[(int)argIconIndexKey][0];
		}

		public override int GetIconIndex(BaseLoggerIconIndexKey argIconIndexKey, int argDeviceIndex)
		{
			return IconIndices[(int)argIconIndexKey][argDeviceIndex];
		}

		public override void SetIcon(BaseLoggerIconIndexKey argIconIndexKey, int argDeviceIndex,ref bool argIsLarge)
		{
			string end = "";
			try
			{
				end = " : "+LoggerName;
				string iconString_SRP ="iconsrp";
				// Each case appends one icon to the small or the large image list and argIsLarge
				// tells SetIconIndices which list's last index to record; a key with no case
				// appends nothing.
				switch (argIconIndexKey)
				{
					case (BaseLoggerIconIndexKey.UncheckedSmall): 
						Preferences.PrefsSingleton.ImageListIcons.Images.Add((System.Drawing.Icon)RM.GetObject(iconString_SRP+"16",CI));
						break;
					case BaseLoggerIconIndexKey.CheckedSmall:
						Preferences.PrefsSingleton.ImageListIcons.Images.Add((System.Drawing.Icon)RM.GetObject(iconString_SRP+"busy16",CI));
						break;
					case BaseLoggerIconIndexKey.SmartSetup:
						Preferences.PrefsSingleton.ImageListIcons.Images.Add((System.Drawing.Icon)RM.GetObject(iconString_SRP+"setting16",CI));
						break;
					case BaseLoggerIconIndexKey.UncheckedLarge:
						Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((System.Drawing.Icon)RM.GetObject(iconString_SRP+"32",CI));
						argIsLarge = true;
						break;
					case BaseLoggerIconIndexKey.CheckedLarge:
						Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((System.Drawing.Icon)RM.GetObject(iconString_SRP+"busy32",CI));
						argIsLarge = true;
						break;
					case BaseLoggerIconIndexKey.Launch:
						Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((System.Drawing.Icon)RM.GetObject(iconString_SRP+"setting32",CI));
						argIsLarge = true;
						break;
				}
			}
			catch (Exception ex)
			{
			Preferences.PrefsSingleton.PromptErrorMsg(ex ,MethodInfo.GetCurrentMethod().Name +end,MethodInfo.GetCurrentMethod().DeclaringType.Name ,OutputKey._return,true, false);
			}
		}

		/// <summary>
		/// Prepare the ImageListIndexKeys
		/// </summary>
		public override void SetIconIndices()
		{
			string end = "";

			try
			{
				end = " : "+LoggerName;
				bool largeFlag;
				const int iconDeviceIndexSize = 1;
				for (int index = 0; index < IconIndices.Length ; index++)
				{
					// Right after SetIcon appends, the new icon is the last entry of its list, so
					// Count - 1 is its index; e.g. with 10 images already in the small list, the
					// new icon gets index 10.
					IconIndices[index] = new int[iconDeviceIndexSize];
					for ( int i = 0; i < IconIndices[index].Length;i++)
					{
						largeFlag = false;
						SetIcon((BaseLoggerIconIndexKey)index,i,ref largeFlag);
						if ( largeFlag )
							IconIndices[index][i]= Preferences.PrefsSingleton.ImageListIconsLarge.Images.Count - 1;
						else
							IconIndices[index][i]= Preferences.PrefsSingleton.ImageListIcons.Images.Count - 1;
					}
				}
			}
			catch (Exception ex)
			{
			Preferences.PrefsSingleton.PromptErrorMsg(ex ,MethodInfo.GetCurrentMethod().Name +end,MethodInfo.GetCurrentMethod().DeclaringType.Name ,OutputKey._return,true, false);
			}
		}

		/// <summary>
		/// This function is called to retrieve the image index
		/// </summary>
		public override int GetImageIndex(BaseLoggerImageIndexKey argImageIndicesKey)
		{
			return ImageIndices[(int)argImageIndicesKey][0];
		}

		public override int GetImageIndex(BaseLoggerImageIndexKey argImageIndicesKey, int argDeviceIndex)
		{
			return ImageIndices[(int)argImageIndicesKey][argDeviceIndex];
		}

		/// <summary>
		/// Prepare the ImageListIndexKeys
		/// </summary>
		public override void SetImageIndices()
		{
			try
			{
				bool largeFlag;
				const int imageDeviceIndexSize = 1;
				for (int index = 0; index < ImageIndices.Length ; index++)
				{
					// SetImage appends to the logo list when it sets largeFlag and to the drivers
					// list otherwise; the last index of that list is recorded the same way as for
					// icons.
					ImageIndices[index] = new int[imageDeviceIndexSize];
					for ( int i = 0; i < ImageIndices[index].Length;i++)
					{
						largeFlag = false;
						SetImage((BaseLoggerImageIndexKey)index,i,ref largeFlag);
						if ( largeFlag )
							ImageIndices[index][i]= Preferences.PrefsSingleton.ImageListDriverLogos.Images.Count - 1;
						else
							ImageIndices[index][i]= Preferences.PrefsSingleton.ImageListDrivers.Images.Count - 1;
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex ,MethodInfo.GetCurrentMethod().Name ,MethodInfo.GetCurrentMethod().DeclaringType.Name ,OutputKey._return,true, false);
			}
		}


		/// <summary>
		/// Returns the Logger Logging configuration in form of an Xml stream.
		/// </summary>
		/// <returns>Return a string that is the Xml logging setting of the logger.</returns>
		public override string GetLoggerInfo()
		{
			string XMLstring  = "";
			try
			{
				// Options offered for the cable type; the branch below maps m_InterfaceType to one
				// of them, with IC-101 as the fallback.
				string fields = "IC-101|RFA|CR-100";
				string cabletype;
				string intercharspacing;
				if ( m_InterfaceType == enumInterfaceType.Interface_CR100 )
					cabletype = "CR-100";
				else if ( m_InterfaceType == enumInterfaceType.Interface_RFA )
					cabletype =  "RFA";
				else
					cabletype =  "IC-101";
				// Stored as 1 or 0; SetLoggerInfo treats only "1" as true.
				if ( m_InterCharSpacing )
					intercharspacing = "1"; 
				else
					intercharspacing = "0"; 
				
				XMLstring = "<LoggerInfo "+
					"Header=\"" + RM.GetString("LoggerInfoHeader",CI) + "\" "+
					"Prompt=\"" + RM.GetString("LoggerInfoPrompt",CI) + "\">" +
					"<CableType "+
					"Header=\"" + RM.GetString("CableType",CI) + "\" "+
					"Prompt=\"" + RM.GetString("CableTypePrompt",CI)+ "\" " +
					"Options=\"" +fields+ "\">"+cabletype+"</CableType>\r\n"+
					"<BlockSize "+
					"Header=\"" + RM.GetString("BlockSize",CI) + "\" "+
					"Prompt=\"" + RM.GetString("BlockSizePrompt",CI)+"\">"+
					String.Format("{0}",m_BlockSize ) + "</BlockSize>\r\n"+
					"<InterCharSpacing "+
					"Header=\"" + RM.GetString("InterCharSpacing",CI) + "\" "+
					"Prompt=\"" + RM.GetString("InterCharSpacingPrompt",CI)+"\" "+
					"Options=\"" +"False|True"+ "\">"+intercharspacing+"</InterCharSpacing>"+
					"<Retries "+
					"Header=\"" + RM.GetString("Retries",CI) + "\" "+
					"Prompt=\"" + RM.GetString("RetriesPrompt",CI)+ "\">"+
					String.Format("{0}",m_Retries ) + "</Retries></LoggerInfo>";
					

				// Loading the concatenated text checks that it is well-formed; if LoadXml throws,
				// the unchecked text already in XMLstring is returned.
				XmlDocument resultdoc = new XmlDocument();
				resultdoc.LoadXml(XMLstring);
				XMLstring = resultdoc.OuterXml;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg(LoggerName + " GetLoggerInfo", ex.Message,OutputKey._return);
			}
			return XMLstring;
		}

		/// <summary>
		/// Save any updates to this device.
		/// </summary>
		public override void SetLoggerInfo(string newVal)
		{
			try
			{
				// Defaults are restored first, so any element missing from newVal leaves its
				// default value.
				m_InterfaceType = enumInterfaceType.Interface_IC101;
				m_Retries                       = 5; 
				m_BlockSize                     = 3000; 
				m_InterCharSpacing              = false;

				XmlDocument resultdoc = new XmlDocument();
				resultdoc.LoadXml(newVal);
				if (resultdoc.HasChildNodes)
				{
					// Only the children of the first top-level node are read; unknown element
					// names are skipped.
					XmlNode topNode = resultdoc.ChildNodes[0];
					for (int topIndex = 0; topIndex < topNode.ChildNodes.Count; topIndex++)
					{
						XmlNode theNode = topNode.ChildNodes[topIndex];
						if ( theNode.Name == "CableType" )
						{
							// Any text other than CR-100 or RFA selects IC-101.
							if ( theNode.InnerText == "CR-100" )
								m_InterfaceType = enumInterfaceType.Interface_CR100;
							else if ( theNode.InnerText == "RFA" )
								m_InterfaceType = enumInterfaceType.Interface_RFA;
							else 
								m_InterfaceType = enumInterfaceType.Interface_IC101;
						}
						else if ( theNode.Name == "BlockSize" )
							m_BlockSize = Int32.Parse( theNode.InnerText);
						else if ( theNode.Name == "InterCharSpacing" )
						{
							if ( theNode.InnerText == "1" )
								m_InterCharSpacing = true;
							else 
								m_InterCharSpacing = false;
						}
						else if ( theNode.Name == "Retries" )
							m_Retries = Int32.Parse( theNode.InnerText);
					}
				}
				
			}
			catch (Exception ex)
			{
				// A non-numeric BlockSize or Retries throws inside the loop; settings parsed
				// before it keep their new values and later ones keep the defaults.
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " SetLoggerInfo", ex.Message,OutputKey._return);
			}
			
		}

		/// <summary>
		/// Retrieve a snapshot of the logger raw data for all active channels.
		/// </summary>
		/// <returns> ushort[]. A 16 bits unsigned interger array of for raw data for all active channels.
		/// A zero length array indicates some errors could not retrieve the raw data. </returns>
		public override ushort[] GetRawValueAllChannels ( )
		{
			// An empty array is the failure result, returned on a wake-up or contact failure or an
			// exception.
			ushort[] ret = new ushort[0];
			try
			{
				ushort[] buff = new ushort[8];
				char[] sendbuf = new char[50];
				char[] recvbuf;
				int respext = 0;
				ushort msb, lsb;
				IsCancelRetries = false;
				UpdateConnProperties();
				if ( m_IsNetworkMode )
				{
					BaseContactResultKey k = WakeupLogger(m_NetworkSerialNumber);
					if ( k != BaseContactResultKey.ctSuccess )
						return ret;
				}
				// The protocol call frames the command in sendbuf and returns the expected reply
				// length; the count it writes to respext is the command length handed to
				// ContactConn.
				int sendLength = m_Protocol.GetRealtimeCmd(ref sendbuf,ref respext);
				if ( m_InterfaceType == enumInterfaceType.Interface_IC101 )
					sendLength += respext;

				recvbuf = new char[sendLength+respext ];
                // A single attempt here, unlike the m_Retries used by the other exchanges.
                BaseContactResultKey result = ContactConn(sendbuf, respext, ref recvbuf, ref sendLength, 1);
				
				if ( result != BaseContactResultKey.ctSuccess )
					return ret;

				int index = 0;
				int j = 0;
				// The reply holds eight two-character pairs, one per hardware channel; the 12-bit
				// value is the first character shifted left 4 plus the high nibble of the second,
				// e.g. 0x12, 0x34 gives 0x123 = 291.
				for ( ; index < 8 ; index++ )
				{
					lsb = recvbuf[index* 2];
					msb = (byte)recvbuf[index* 2 + 1];
					lsb <<= 4;
					lsb += (ushort)(msb/16);
					// Matching is by ChannelNumber, not list position, and IsActive is not
					// checked, so the result has one value per hardware channel 0-7 that has an
					// entry in Channels, in channel-number order.
					for ( int x = 0; x < Channels.Count;x++)
					{
						if ( ((CSRPChannel)Channels [x]).ChannelNumber == index )
						{
							double l = lsb;
							// The offset is added and truncated to ushort before the span is
							// applied, the same truncation ParsePhone uses for alarm thresholds;
							// with FactZero 0 and FactSpan 1.0, 291 stays 291.
							l = (ushort)(l + ((CSRPChannel)Channels[x]).FactZero);
							l *= ((CSRPChannel)Channels[x]).FactSpan;
							buff[j] = (ushort) Math.Round(l);
							j ++;
							break;
						}
					}
				}

				ret = new ushort[j ];
				Array.Copy(buff,0,ret,0,j);

				return ret ;


			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg(LoggerName + " GetRealtimeRaw", ex.Message,OutputKey._return);
				return ret;
			}
		}

		/// <summary>
		/// Refresh realtime display contents
		/// </summary>
		public override void RefreshRealtime()
		{
			if ( LoggerDisplay != null)
			{
				if ( ((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC != null)
					((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC.UpdateRealtime();
				if ( m_SetupGUI != null)
					m_SetupGUI.UpdateRealtime();
			}
		}

		/// <summary>
		/// Retrieve the logger working description. 
		/// </summary>
		/// <returns>string</returns>
		public override string GetWorkingDescription()
		{
			// description depends on the logger working configuration
			// do not save this property.
			try
			{
				// The interface name is appended to the description ParseLoggerType read from the
				// database.
				switch (m_InterfaceType)
				{
					case enumInterfaceType.Interface_CR100:
						return m_DescFromDB+" CR-100";

					case enumInterfaceType.Interface_RFA:
						return m_DescFromDB+" RFA";

					default:
						// Interface_IC101
						return m_DescFromDB;
				}
				
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex ,MethodInfo.GetCurrentMethod().Name + ExcptInfo,MethodInfo.GetCurrentMethod().DeclaringType.Name ,OutputKey._return,true, false);
				return "";
			}
		}

		/// <summary>
		/// Set the Eng. values for all the channels in the current channel list. 
		/// Channel list may contain both active and inactive channels.
		/// </summary>
		public override void SetEngStringAllChannels(string[] newVal)
		{
			int j = 0;
			// One string per channel in list order, active or not; the engineering value is copied
			// from the realtime frame's reading at the same index, so that frame needs at least
			// Channels.Count entries.
			for (int i = 0; i < Channels.Count; i++)
			{
				((CSRPChannel)Channels[i]).EngString = newVal[j++];
				Channels[i].EngValue = RealtimeFrameLogger.Channel[i].Reading;
			}
		}

		/// <summary>
		/// Set the Eng. values for all the active channels in the current channel list.
		/// </summary>
		public override void SetEngValueAllChannels(double[] newVal)
		{
			int j = 0;
			for (int i = 0; i < Channels.Count; i++)
			{
				// Values are consumed only for active channels, so newVal holds one entry per
				// active channel in list order.
				if (((CSRPChannel)Channels[i]).IsActive)
				{
					((CSRPChannel)Channels[i]).EngValue = newVal[j++];
				}
			}
			if ( LoggerDisplay != null )
			{
				if ( ((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC != null)
					((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC.UpdateRealtime();
			}
		}

		/// <summary>
		/// Write settings to Logger
		/// </summary>
		public override bool SetupLogger()
		{
			try
			{
				BaseContactResultKey result;
				char[] sendbuf = new char[ 500 ];
				char[] recvbuf;
				int respext = 0;
				int sendLength;
				// A fresh status read gives the serial number actually on the line; an empty
				// result (failed contact) and a different logger both report SNUnmatch and stop
				// before anything is written.
				string SN = GetLoggerSN() ;
				IsCancelRetries = false;

				if ( SN.Length == 0 || SN != SerialNumber )
				{
					Preferences.PrefsSingleton.PromptMsg(LoggerName + " SetupLogger", RM.GetString("SNUnmatch",System.Globalization.CultureInfo.InvariantCulture),RM.GetString("SNUnmatch",CI),OutputKey._return);
					return false;
				}
				
				// Compensation values are stored in the database before the logger is contacted,
				// so they are saved even when the write below fails.
				SaveCompTemperature();
				UpdateConnProperties();
				if ( m_IsNetworkMode )
				{
					result = WakeupLogger(m_NetworkSerialNumber);
					if ( result != BaseContactResultKey.ctSuccess )
						return false;
				}

				// update logger status
				MakeSetupString(ref sendbuf);
				sendLength = m_Protocol.GetSetupCmd(ref sendbuf,ref respext);
				if ( m_InterfaceType == enumInterfaceType.Interface_IC101 )
					sendLength += respext;

				recvbuf = new char[sendLength+respext ];
				result = ContactConn(sendbuf,respext,ref recvbuf,ref sendLength, m_Retries);
				if ( result != BaseContactResultKey.ctSuccess )
					return false;

				//update logger alarm (phone) setting
				MakePhoneString(ref sendbuf);
				sendLength = m_Protocol.GetSetupPhoneCmd(ref sendbuf,ref respext);
				if ( m_InterfaceType == enumInterfaceType.Interface_IC101 )
					sendLength += respext;

				recvbuf = new char[sendLength+respext ];
				result = ContactConn(sendbuf,respext,ref recvbuf,ref sendLength, m_Retries);
				if ( result != BaseContactResultKey.ctSuccess )
					return false;

				string bufStr = "";
				// Reading the status back confirms the write and refreshes every parsed field;
				// StatusUpdated rebuilds the frame logger from that XML before alarms and UI are
				// refreshed.
				result = GetStatusXML(ref bufStr);
				if ( result != BaseContactResultKey.ctSuccess )
					return false;

				if ( bufStr.Length == 0 )
					return false;

				LoggerStatusUpdatedArgs args = new LoggerStatusUpdatedArgs( );
				args.LoggerName = LoggerName;
				args.StatusXML = bufStr;
				StatusUpdated( args );
				UpdateAlarms();
				if ( LoggerDisplay != null )
				{
					if ( ((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC != null)
						((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC.UpdateControls(false);
					if ( m_SetupGUI != null)
						m_SetupGUI.UpdateControls(false);
				}
				return true;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " SetupLogger", ex.Message,OutputKey._return);
				return false;
			}
		}

		/// <summary>
		/// Show help of the setup UI.
		/// </summary>
		public override void ShowHelp()
		{
			try
			{
				if ( LoggerDisplay != null )
				{
					if ( m_SetupGUI != null )
					{
						// Help is shown over the setup UI when it is open, else over the status
						// UI; without a display nothing happens.
						Help.ShowHelp(m_SetupGUI.Parent, m_HelpProvider.HelpNamespace, m_HelpTag );
					}
					else if ( ((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC != null )
					{
						Help.ShowHelp(((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC.Parent, m_HelpProvider.HelpNamespace, m_HelpTag );
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " ShowHelp", ex.Message, OutputKey._return );				
			}
		}
		
		/// <summary>
		/// Open up the setting GUI
		/// </summary>
		public override bool ShowSetupGUI(Control parentfrm, Rectangle bound)
		{
			try
			{
				if ( LoggerDisplay != null )
				{
					// One setup control is reused across calls; it stays hidden while its controls
					// and bounds are updated and is then docked to fill parentfrm.
					if ( m_SetupGUI == null)
					{
						m_SetupGUI = new SRPSetupGUI2(this);
					}
					m_SetupGUI.Visible = false;
					m_SetupGUI.UpdateControls(true);
					m_SetupGUI.Bounds = bound;
					m_SetupGUI.AutoScroll = true;
					m_SetupGUI.Visible = true;
					m_SetupGUI.Dock = DockStyle.Fill;
					m_SetupGUI.Parent = parentfrm;
		
					return true;
				}
				else
					return false;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " ShowSetupGUI", ex.Message, OutputKey._return );
				return false;
			}
		}

		/// <summary>
		/// Launch the main GUI
		/// </summary>
		public override bool ShowStatusGUI(Control parentfrm, Rectangle bound)
		{
			try
			{
				if ( LoggerDisplay != null)
				{
	 				// always update alarms whenever the logger receive first contact
					if ( !m_FirstTimeContact)
					{
						UpdateAlarms();
					}
					// The status control is created only once, and its container is then sized to
					// the stored StatusGUICoordinate; later calls only refresh its controls.
					if ( ((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC == null)
					{
						((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC = new SRPStatusGUI2(this);
						((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC.Bounds = bound;
						((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC.UpdateControls(true);
						((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC.AutoScroll = true;
						((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC.Visible = true;
						((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC.Refresh();
						((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC.Parent = parentfrm;
						parentfrm.Height=m_StatusGUICoordinate.Height;
						parentfrm.Width=m_StatusGUICoordinate.Width;
						parentfrm.Refresh();
					}
					else
						((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC.UpdateControls(false);

					return true;
				}
				else
					return false;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " ShowStatusGUI", ex.Message, OutputKey._return );
				return false;
			}
		}

		/// <summary>
		/// Start backup data logger
		/// </summary>
		public override bool StartBackupData()
		{
			string end = LoggerName + " StartBackupData";
			try
			{
				IsCancelRetries = false;
				// refresh m_FirstTime & m_LastTime dateTime 
				// but DO NOT change the m_HasStatusChanged value.
				// otherwise the BaseManager cannot write the update to DB. 
				DateTime starttime, endtime;
				// Reading status refreshes m_FirstTime, m_LastTime, m_NumberOfReadings and the
				// memory pointers that the offsets below depend on.
				BaseContactResultKey result = UpdateStatusFromLogger();
				if ( result == BaseContactResultKey.ctError_Unknown || result == BaseContactResultKey.ctError_SNUnmatch)
				{
					return false;
				}
				
				// start recording the backup data time.
				m_CancelBackupData = false;
				if ( m_NumActive == 0 )
				{
					Preferences.PrefsSingleton.PromptMsg( end, RM.GetString("NoActive",System.Globalization.CultureInfo.InvariantCulture), RM.GetString("NoActive",CI),OutputKey._return);
					return false;
				}
				// More than two readings per channel are required: 12 readings over 4 channels
				// gives 3 and passes, 8 gives 2 and fails.
				if ( (m_NumberOfReadings/m_NumActive) <= 2 ) // two reading * the number of channel
				{
					Preferences.PrefsSingleton.PromptMsg( end, RM.GetString("NoEnoughReadings",System.Globalization.CultureInfo.InvariantCulture), RM.GetString("NoEnoughReadings",CI),OutputKey._return);
					return false;
				}
				
				m_SRPBackupStartTime = m_FirstTime;
				m_SRPBackupEndTime = m_LastTime;
				starttime = m_FirstTime;
				endtime = m_LastTime;
				TimeBackupStart = TimeStart;
				TimeBackupEnd = TimeEnd;

				double endPoint;  //SRP differ from other loggers here
				double startPoint;
				TimeSpan ts = TimeEnd.Subtract(TimeStart);
				
				if (ts.TotalSeconds < SampleRate )
					return false;

							
				// Whole-memory range in readings: (span + one sample) / SampleRate scans times
				// active channels; e.g. 60 s at 4 s with 4 channels gives (60 + 4) / 4 * 4 = 64
				// readings, which replaces m_NumberOfReadings.
				startPoint = 0.0000;
				endPoint = ts.TotalSeconds + SampleRate;
				endPoint /= SampleRate;
				endPoint *= m_NumActive;

				m_NumberOfReadings = (uint)endPoint;

				if ( (endPoint - startPoint)/m_NumActive == 0)
					return false;

				m_DataStartOffset = 0;
				
				m_SRPBackupStartTime = starttime;
				m_SRPBackupEndTime = endtime;
				// Two readings pack into three bytes, so 64 readings span 96 bytes; an odd count
				// drops the half byte in the integer division, and one byte is added back when
				// m_DataEndOffset + m_DataOffset is still below m_DataPointer.
				m_DataEndOffset = m_NumberOfReadings * 3 / 2;
				if ( m_DataEndOffset + m_DataOffset < m_DataPointer)
				{   // rouuding error - last point is part of the data
					m_DataEndOffset++;
				}

				m_NumberOfBackupReadings = m_NumberOfReadings;

				// perform backup in another thread
				m_backupthread = new Thread(new ThreadStart(this.BackupTask));
				// A background thread at highest priority, so it does not keep the process alive.
				m_backupthread.IsBackground = true;
				m_backupthread.Priority = ThreadPriority.Highest;
				m_backupthread.Start();
				
				return true;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( end, ex.Message,OutputKey._return);
				return false;
			}
		}
		

		/// <summary>
		/// Start backup data task with a start time, end time point argument.
		/// </summary>
		/// <param name="starttime">A System.DateTime; the start time to backup</param>
		/// <param name="endtime">A System.DateTime; the end time to backup</param>
		public override bool StartBackupData(DateTime starttime, DateTime endtime)
		{
			try
			{
				IsCancelRetries = false;
				double startPoint, endPoint;
				BaseContactResultKey result = UpdateStatusFromLogger();
				if ( result == BaseContactResultKey.ctError_Unknown || result == BaseContactResultKey.ctError_SNUnmatch)
				{
					return false;
				}
				DateTime currenttimestart = TimeStart;
				DateTime currenttimeend = TimeEnd;
				
				DateTime thestarttime = starttime;
				DateTime theendtime = endtime;

				m_CancelBackupData = false;
				if ( m_NumActive == 0 )
				{
					return false;
				}
				if ( (m_NumberOfReadings/m_NumActive) == 0 )
				{
					return false;
				}

				// The request is first clamped to the logged range [TimeStart, TimeEnd]; a start
				// at or after the end, or an end before the start, is rejected.
				if (thestarttime < currenttimestart)
					thestarttime = currenttimestart;

				if ( thestarttime >= currenttimeend )
					return false;
				if ( theendtime < thestarttime)
					return false;

				if ( theendtime > currenttimeend)
					theendtime = currenttimeend;

				// Both branches move start and end back onto the sample grid counted from
				// TimeStart, using whole seconds from integer tick division; e.g. TimeStart
				// 10:00:00, SampleRate 4 and start 10:00:10 give diff 10, remainder 2, start
				// 10:00:08. An end not after the start becomes start plus one sample.
				if ( IsFastSampleMode )
				{
					double diff = (thestarttime.Ticks - currenttimestart.Ticks) / 10000000;
					double remain = diff % SampleRate;
					if ( remain != 0)
					{
						thestarttime = thestarttime.AddSeconds(- (remain));
					}
					diff = (theendtime.Ticks - currenttimestart.Ticks) / 10000000;
					remain = diff % SampleRate;
					if ( remain != 0)
					{
						theendtime = theendtime.AddSeconds(- (remain));
					}
					if( theendtime.Ticks <= thestarttime.Ticks)
					{
						theendtime = thestarttime.AddSeconds(SampleRate);
					}
				}
				else
				{   // non fast sampling no need to adjust the sample dateTime
					int diff = (int)((thestarttime.Ticks - currenttimestart.Ticks) / 10000000);
					int remain = diff % (int)SampleRate;
					if ( remain != 0)
					{
						thestarttime = thestarttime.AddSeconds( - (remain));
					}
					diff = (int)((theendtime.Ticks - currenttimestart.Ticks) / 10000000);
					remain = diff % (int)SampleRate;
					if ( remain != 0)
					{
						theendtime = theendtime.AddSeconds( - (remain));
					}
					if( theendtime.Ticks <= thestarttime.Ticks)
					{
						theendtime = thestarttime.AddSeconds(SampleRate);
					}
				}
				// check again the new start and end time are correct. 
				if (thestarttime < currenttimestart)
					thestarttime = currenttimestart;

				if ( thestarttime >= currenttimeend )
					return false;
				if ( theendtime < thestarttime)
					return false;

				if ( theendtime > currenttimeend)
					theendtime = currenttimeend;
				// Alignment can move the times outside the range again, so the clamps are repeated
				// before the span is checked against one sample.
				TimeSpan ts = theendtime.Subtract( thestarttime );

				if (ts.TotalSeconds < SampleRate )
					return false;


				// Seconds from TimeStart become reading indexes as whole scans times active
				// channels. Continuing the example with 4 channels and end 10:00:40: start 8 s
				// gives 2 scans, 8 readings; end (40 + 4) s gives 11 scans, 44 readings.
				startPoint = (double)((thestarttime.Ticks - currenttimestart.Ticks)/1.0E7);
				endPoint = (double)((theendtime.Ticks - currenttimestart.Ticks)/1.0E7 + SampleRate);


				double temp;
				temp= (double)(startPoint/SampleRate);
				long temp2;
				temp2 = (long)(temp);
				startPoint = (double)(temp2)*SampleRate;
				startPoint /= SampleRate;
				startPoint *= m_NumActive;

				temp= ((float)(endPoint/SampleRate));
				temp2 = (long)(temp);
				endPoint = (double)(temp2)*SampleRate;
				endPoint /= SampleRate;
				endPoint *= m_NumActive;

				uint startOffset;
				uint endOffset;

				// Three bytes per two readings: 8 and 44 readings become byte offsets 12 and 66,
				// and a fractional end is rounded up to the next byte.
				startOffset = (uint)(startPoint *1.5);
				endOffset = (uint)(endPoint *1.5);
				temp = (double)(endPoint *1.5);
				if (temp > endOffset) endOffset++;

				if ( (endPoint - startPoint)/m_NumActive == 0)
					return false;

				// Smallest group of whole scans that ends on a byte boundary: 4 channels give 12 /
				// 2 = 6 bytes per scan, 3 channels give 9 bytes for two scans. The start is
				// rounded up to a multiple of it so unpacking begins at the first active channel,
				// which BackupTask assumes by starting its channel index at 0.
				int scanBytes = m_NumActive * 3;
				if (scanBytes % 2 == 0)
					scanBytes /= 2;
				if ((startOffset % scanBytes) != 0)
					startOffset += (uint)(scanBytes - (startOffset % scanBytes));


				m_DataStartOffset = startOffset;
				m_DataEndOffset = endOffset;
				// endPoint - startPoint readings, 44 - 8 = 36 in the example; the display copies
				// below go through ToLocalTime while the base backup times keep the aligned
				// values.
				m_NumberOfBackupReadings = (uint)(endPoint - startPoint);
				m_SRPBackupStartTime = thestarttime.ToLocalTime() ;
				m_SRPBackupEndTime = theendtime.ToLocalTime();
				TimeBackupStart = thestarttime;
				TimeBackupEnd = theendtime;

				m_backupthread = new Thread(new ThreadStart(this.BackupTask));
				// Unlike the whole-memory overload, this worker is a foreground thread at normal
				// priority, so an unfinished backup keeps the process running.
				m_backupthread.IsBackground = false;
				m_backupthread.Start();
				return true;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " StartBackupData", ex.Message,OutputKey._return);
				return false;
			}
		}

		/// <summary>
		/// Replaces the present loggerDisplay with a new one. 
		/// </summary>
		/// <param name="isAllowingReplacement">
		/// If a loggerDisplay already exists only replaces it is isAllowingReplacement  
		/// is true.
		/// </param>
		public override void SetNewLoggerDisplay(bool isAllowingReplacement)
		{
			try
			{
				if ( m_LoggerDisplay == null || isAllowingReplacement)
				{
					m_LoggerDisplay = new SRPLoggerDisplay(this);
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex ,MethodInfo.GetCurrentMethod().Name ,MethodInfo.GetCurrentMethod().DeclaringType.Name ,OutputKey._return,true, false);
			}
		}

		#endregion Public Methods

		#region Internal Methods (20)
  
		internal void SaveCompTemperature()
		{
			int i;
			bool opened = false;
			OleDbCommand myCommand = new OleDbCommand();
			try
			{
				string str = "";
				// active equation with new coefficient
				for ( i = 0; i < 8; i++)
				{
					// Values are joined with '|' in the current culture's number format, the same
					// format ParseCompTemperature's Double.Parse reads back.
					str += String.Format("{0}",m_CompTemps[i]);
					if( i < 7)
						str += "|";
				}
				myCommand.Connection = Preferences.PrefsSingleton.OpenConnection();
				opened = true;
				// Only an existing row for this logger name is updated; without one the statement
				// changes nothing. OLE DB binds parameters by position, so the AddWithValue order
				// must follow the order of the ? marks.
				myCommand.CommandText = "UPDATE tbl_logger_defaults SET INFO_SETTINGS=? WHERE tbl_logger_defaults.LOGGER_NAME=?";
				myCommand.Parameters.AddWithValue("@InfoSettings", str);
				myCommand.Parameters.AddWithValue("@LoggerName", LoggerName != null ? LoggerName : "");

				myCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " SaveCompTemperature",ex.Message,OutputKey._return);
			}
			finally
			{
				// The connection is closed only if one was obtained.
				if (opened)
					myCommand.Connection.Close();
				myCommand.Dispose();
			}
		}

		/// <summary>
		/// notify the logger that the status GUI has been closed
		/// </summary>
		internal void StatusGUIClosed()
		{
			if ( LoggerDisplay != null )
			{
				((SRPLoggerDisplay)LoggerDisplay).LoggerStatusUC = null;
			}
		}
        
		/// <summary>
		/// return the help provider to the caller.
		/// This function is used internally by the setting UI.
		/// </summary>
		internal HelpProvider GetHelpProvider()
		{
			try
			{
				// The setup control's help keyword is set on every call, so it follows any change
				// to m_HelpTag.
				if ( LoggerDisplay != null && m_SetupGUI != null )
					m_HelpProvider.SetHelpKeyword(m_SetupGUI, m_HelpTag);
				return m_HelpProvider;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " GetHelpProvider", ex.Message,OutputKey._return);
				return m_HelpProvider;
			}
		}

		internal void StatusGUIMouseClicked(LoggerMouseClickArgs args)
		{
			OnLoggerStatusMouseClick( args );
		}
  
		internal void StatusUpdated ( LoggerStatusUpdatedArgs args )
		{
			string end = "";
			try
			{
				end = " : "+LoggerName;
				// Rebuilds the frame logger from the full status XML.
				InitializeFrameLogger(BaseLoggerFileFrameKey.SRP,ACR.PRIVONO.TRFileFrames.ParseOptionsKey.ParseAll,args.StatusXML,true);
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex ,MethodInfo.GetCurrentMethod().Name +end,MethodInfo.GetCurrentMethod().DeclaringType.Name ,OutputKey._return,true, false);
			}
		}
   
		internal double GetChannelEngMaxValue(int in_channel)
		{
			return ((CSRPChannel)Channels[in_channel]).ValueMax;
		}

		internal double GetChannelEngMinValue(int in_channel)
		{
			return ((CSRPChannel)Channels[in_channel]).ValueMin;
		}

		/// <summary>
		/// Update number of active channels
		/// </summary>
		internal void UpdateNumActive()
		{
			m_NumActive = 0;
			for (int i = 0; i < Channels.Count;i++)
			{
				if (((CSRPChannel)Channels[i]).IsActive)
					m_NumActive++;
			}
		}

		internal void UpdateAlarms()
		{
			try
			{
				int ch;
				for ( ch = 0; ch < Channels.Count; ch++ )
				{
					LoggerEngRawArgs args = new LoggerEngRawArgs();
					args.Channel = ch;
					args.ChannelType = Channels[ch].ChannelType;
					args.EventID = (int)enumEventID.ChannelEngMax;
					// Raw 4095 and 0 are the ends of the 12-bit range, so this and the next
					// conversion give the engineering value at full scale and at zero, the events
					// ConvertEngRaw2Property stores in ValueMax and ValueMin.
					args.Raw = 4095;
					args.LoggerName = LoggerName;
					// cordinate channels with the index in the array that stores the temperature correction coefficients
					if(((CSRPChannel)Channels[ch]).CompensateChannel >= 0 && ((CSRPChannel)Channels[ch]).CompensateChannel < 7)
						args.TempComp = m_CompTemps[((CSRPChannel)Channels[ch]).CompensateChannel];
					else
						args.TempComp = 25;
					// Temperature compensation uses m_CompTemps[CompensateChannel] for indexes 0
					// through 6; any other value, including -1, uses 25.
					ConvertRaw2Eng( args );

					args = new LoggerEngRawArgs();
					args.Channel = ch;
					args.ChannelType = Channels[ch].ChannelType;
					args.EventID = (int)enumEventID.ChannelEngMin;
					args.Raw = 0;
					args.LoggerName = LoggerName;
					if(((CSRPChannel)Channels[ch]).CompensateChannel >= 0 && ((CSRPChannel)Channels[ch]).CompensateChannel < 7)
						args.TempComp = m_CompTemps[((CSRPChannel)Channels[ch]).CompensateChannel];
					else
						args.TempComp = 25;
					ConvertRaw2Eng( args );

					//update low channel alarms 
					args = new LoggerEngRawArgs();
					args.Channel = ch;
					args.ChannelType = Channels[ch].ChannelType;
					args.EventID = (int)enumEventID.ChannelEngAlarmLow;
					args.Raw = Channels[ch].ChannelAlarm.LowAlarmRaw;
					args.LoggerName = LoggerName;
					args.UseArgsMaxMinLimits = true;
					// Limits are the ends of the raw range after scaling: FactZero 0 and FactSpan
					// 1.0 give 0 and 4095; FactZero 10 with the same span gives 10 and 4105.
					args.RawMin = (ushort)(Math.Round((double)Channels[ch].FactZero * (double)Channels[ch].FactSpan));
					args.RawMax = (ushort)(Math.Round((double)(4095+Channels[ch].FactZero) * (double)Channels[ch].FactSpan));
					if(((CSRPChannel)Channels[ch]).CompensateChannel >= 0 && ((CSRPChannel)Channels[ch]).CompensateChannel < 7)
						args.TempComp = m_CompTemps[((CSRPChannel)Channels[ch]).CompensateChannel];
					else
						args.TempComp = 25;
					ConvertRaw2Eng( args );

					//update high channel alarms 
					args = new LoggerEngRawArgs();
					args.Channel = ch;
					args.ChannelType = Channels[ch].ChannelType;
					args.EventID = (int)enumEventID.ChannelEngAlarmHigh;
					args.Raw = Channels[ch].ChannelAlarm.HighAlarmRaw;
					args.UseArgsMaxMinLimits = true;
					args.RawMin = (ushort)(Math.Round((double)Channels[ch].FactZero * (double)Channels[ch].FactSpan));
					args.RawMax = (ushort)(Math.Round((double)(4095+Channels[ch].FactZero) * (double)Channels[ch].FactSpan));
					args.LoggerName = LoggerName;
					if(((CSRPChannel)Channels[ch]).CompensateChannel >= 0 && ((CSRPChannel)Channels[ch]).CompensateChannel < 7)
						args.TempComp = m_CompTemps[((CSRPChannel)Channels[ch]).CompensateChannel];
					else
						args.TempComp = 25;
					ConvertRaw2Eng( args );
					
				}
				// set inverse flags.
				m_LoggerAlarm.IsEngRawInversedSet = true;
				// A channel is inverted when engineering values fall as raw rises (ValueMax <
				// ValueMin). Enabled flags are rebuilt from the raw thresholds: a threshold at the
				// scaled range end its alarm could never pass counts as disabled, so the 4095 and
				// 0 markers ParsePhone writes for unset alarms disable them. For an inverted
				// channel the high engineering alarm sits at low raw values, so the tests swap
				// ends.
				for ( ch = 0; ch < Channels.Count; ch++ )
				{
					if (((CSRPChannel)Channels[ch]).ValueMax >= ((CSRPChannel)Channels[ch]).ValueMin )
					{
						Channels[ch].ChannelAlarm.IsEngRawInversed = false;
						if ( Channels[ch].ChannelAlarm.HighAlarmRaw >= (ushort)(Math.Round((double)(4095+Channels[ch].FactZero) * (double)Channels[ch].FactSpan)))
						{
							Channels[ch].ChannelAlarm.IsHighAlarmEnabled = false;
						}
						else
						{
							Channels[ch].ChannelAlarm.IsHighAlarmEnabled = true;

						}	

						if ( Channels[ch].ChannelAlarm.LowAlarmRaw <= (ushort)(Math.Round((double)Channels[ch].FactZero * (double)Channels[ch].FactSpan)))
						{
							Channels[ch].ChannelAlarm.IsLowAlarmEnabled = false;
						}
						else
						{
							Channels[ch].ChannelAlarm.IsLowAlarmEnabled = true;
						}
					}
					else
					{
						Channels[ch].ChannelAlarm.IsEngRawInversed = true;

						if ( Channels[ch].ChannelAlarm.HighAlarmRaw <= (ushort)(Math.Round((double)Channels[ch].FactZero * (double)Channels[ch].FactSpan)))
						{
							Channels[ch].ChannelAlarm.IsHighAlarmEnabled = false;
						}
						else
						{
							Channels[ch].ChannelAlarm.IsHighAlarmEnabled = true;
						}

						if ( Channels[ch].ChannelAlarm.LowAlarmRaw >= (ushort)(Math.Round((double)(4095+Channels[ch].FactZero) * (double)Channels[ch].FactSpan)))
						{
							Channels[ch].ChannelAlarm.IsLowAlarmEnabled = false;
						}
						else
						{
							Channels[ch].ChannelAlarm.IsLowAlarmEnabled = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " UpdateAlarms", ex.Message, OutputKey._return );
			}
		
			
		}

		/// <summary>
		/// Update the connection object's connection info
		/// </summary>
		internal void UpdateConnProperties()
		{
			// An empty m_ConnInfo leaves the connection's settings as they are.
			if ( m_ConnInfo.Length != 0 )
				BConnection.SetConnInfo( m_ConnInfo );
		}

		internal void MakeXML(ref string buffer)
		{
			try
			{
				XmlDocument resultdoc = new XmlDocument();

				// Numbers are formatted in the current culture; user text goes through ReplaceXML
				// so it cannot break the markup.
				string str = "<Logger>\r\n";
				str += "<SN>" + SerialNumber + "</SN>\r\n";
				str += "<Firmware>" + m_VersionDouble.ToString() + "</Firmware>\r\n";
				str += "<Name>" + ReplaceXML(LoggerDescription) + "</Name>\r\n";
				str += "<Type>" + String.Format("{0}", m_LoggerType) + "</Type>\r\n";
				str += "<SampleRate>" + String.Format("{0}", SampleRate) + "</SampleRate>\r\n";
				str += "<StartTime>" + String.Format("{0}", TimeStart.ToOADate()) + "</StartTime>\r\n";
				str += "<EndTime>" + String.Format("{0}", TimeEnd.ToOADate()) + "</EndTime>\r\n";
				str += "<RangeSize>" + "0" + "</RangeSize>\r\n";
				str += "<RangeResistor>" +"0" + "</RangeResistor>\r\n";
				str += "<RangeGain>" + "0"+  "</RangeGain>\r\n";
				str += "<RangeOffset>" + "0"+  "</RangeOffset>\r\n";
                str += "<EnabledChannels>" + String.Format("{0}", NumberOfActiveChannels) + "</EnabledChannels>\r\n";
				str += "<UseStartTime>" + "1" + "</UseStartTime>\r\n";
				int f;
				for ( f = 0; f < Channels.Count; f++ )
				{                                   
					str +=    "<Channel Number=\"" + String.Format("{0}",Channels[f].ChannelNumber) + "\">\r\n";
					str +=    "<Enabled>" + String.Format("{0}",Channels[f].IsActive) + "</Enabled>\r\n";
					str +=    "<Description>" + String.Format("{0}",ReplaceXML(Channels[f].Description) ) + "</Description>\r\n";
					str +=    "<ChType>" + String.Format("{0}",(int)Channels[f].ChannelType ) + "</ChType>\r\n";
					str +=    "<Equation>" + String.Format("{0}",Channels[f].Equation ) + "</Equation>\r\n";
					str +=    "<AlarmLowEnabled>" + String.Format("{0}",((CSRPChannel)Channels[f]).ChannelAlarm.IsLowAlarmEnabled ) + "</AlarmLowEnabled>\r\n";
					str +=    "<AlarmLow>" + String.Format("{0}",((CSRPChannel)Channels[f]).ChannelAlarm.LowAlarmEng) + "</AlarmLow>\r\n";
					str +=    "<AlarmHighEnabled>" + String.Format("{0}",((CSRPChannel)Channels[f]).ChannelAlarm.IsHighAlarmEnabled ) + "</AlarmHighEnabled>\r\n";
					str +=    "<AlarmHigh>" + String.Format("{0}",((CSRPChannel)Channels[f]).ChannelAlarm.HighAlarmEng) + "</AlarmHigh>\r\n";
					str +=    "<Low>" + String.Format("{0}",((CSRPChannel)Channels[f]).CalibrationLow) + "</Low>\r\n";
					str +=    "<Mid>" + String.Format("{0}",((CSRPChannel)Channels[f]).CalibrationMid) + "</Mid>\r\n";
					// For flash channels the high slot holds the fine part ParseStatus already
					// folded into CalibrationLow, so 0 is reported.
					if ( Channels[f].ChannelType == ChannelTypeKey.srpFlash )
						str +=    "<High>" + String.Format("{0}",(0) ) + "</High>\r\n";
					else
						str +=    "<High>" + String.Format("{0}",((CSRPChannel)Channels[f]).CalibrationHigh) + "</High>\r\n";
					str +=    "<Ext>" + String.Format("{0}",((CSRPChannel)Channels[f]).CalibrationExt) + "</Ext>\r\n";
					// add support for temp comp changes.
					str +=	  "<Compensation>" + String.Format("{0}",((CSRPChannel)Channels[f]).CompensateChannel) + "</Compensation>\r\n";

					str += "</Channel>\r\n";
				}
				str += "</Logger>";

				// On a parse failure buffer is left unchanged and the error is prompted.
				resultdoc.LoadXml(str);
				buffer = resultdoc.OuterXml;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " MakeXML", ex.Message, OutputKey._return );
			}
		}

		internal string CHDesc2String(char[] source)
		{
			string res ="";
			int i = 0;
			// Copies characters until the first one outside 32..255, which ends the result and is
			// not copied; e.g. "TEMP" followed by NULs gives "TEMP".
			while(i < source.Length )
			{
				if ( source[i] < 32 || source[i] > 255 )
				{
					i++;
					break;
				}
				else
					res += (char)(source[i++]);
				if (i>= source.Length)
					break;
			}
			return res;
		}
   
		internal void SetupGUIMouseClicked(LoggerMouseClickArgs args)
		{
			OnLoggerSetupMouseClick( args );
		}
  
		internal BaseContactResultKey WakeupLogger ( string sn )
		{
			try
			{
				char[] sendbuf = new char[ 50 ];
				char[] recvbuf;
				int respext = 0;
				// The serial must be numeric, else Parse throws and the result is
				// ctError_Exception. Its low three bytes are sent big-endian: 70000 = 0x011170
				// goes out as 0x01, 0x11, 0x70.
				uint numsn = UInt32.Parse(sn);
   
				int sendLength;

				sendbuf[ 0 ] = (char)(byte)(numsn >> 16);
				sendbuf[ 1 ] = (char)(byte)(numsn >> 8);
				sendbuf[ 2 ] = (char)(byte)(numsn) ;

				sendLength = m_Protocol.GetWakeupCmd(ref sendbuf,ref respext);
				if ( m_InterfaceType == enumInterfaceType.Interface_IC101 )
					sendLength += respext;

				recvbuf = new char[sendLength ];
				return ContactConn(sendbuf,respext,ref recvbuf,ref sendLength, m_Retries);
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " WakeupLogger", ex.Message, OutputKey._return );
				return BaseContactResultKey.ctError_Exception;
			}
		}

		/// <summary>
		/// notify the logger that the setup UI has been closed
		/// </summary>
		internal void SetupGUIClosed()
		{
			if ( LoggerDisplay != null )
			{
				m_SetupGUI = null;
			}
		}

		internal string Second2DateTimeString(long second)
		{
			// Months count as 30 days and years as 12 such months, 360 days.
			int s1 = 3600; //1 h
			int s2 = s1 * 24; //1 d
			int s3 = s2 * 30; //1 m
			int s4 = s3 * 12; //1 y
			
			string returnstr = "";
			int year = 0, month = 0, day = 0 , hour = 0, minute = 0, sec = 0;
			// Each branch splits the seconds from the largest unit present downwards; e.g. 90061 s
			// gives 1 day, 1 hour, 1 minute, 1 second.
			if ( second >= s4 )
			{
				year = (int)(second / s4);
				month = (int)((second % s4)/ s3);
				day = (int)(((second % s4) % s3) / s2);
				hour = (int)((((second % s4) % s3) % s2) / s1);
				minute = (int)(((((second % s4) % s3) % s2) % s1) / 60);
				sec = (int)(((((second % s4) % s3) % s2) % s1) % 60);
			}
			else if ( second >= s3)
			{
				month = (int)(second / s3);
				day = (int)((second % s3) / s2);
				hour = (int)(((second % s3) % s2) / s1);
				minute = (int)((((second % s3) % s2) % s1) / 60);
				sec = (int)((((second % s3) % s2) % s1) % 60);
			}
			else if ( second >= s2 )
			{
				day = (int)(second / s2);
				hour = (int)((second % s2) / s1);
				minute = (int)(((second % s2) % s1) / 60);
				sec = (int)(((second % s2) % s1) % 60);
			}
			else if ( second >= s1)
			{
				hour = (int)(second / s1 );
				minute = (int)((second % s1) / 60);
				sec = (int)(((second % s1) % 60));
			}
			else if ( second >= 60 )
			{
				minute = (int)(second / 60);
				sec = (int)(second % 60);
			}
			else
			{
				sec = (int)(second);
			}

			string year_str;
			// The plural word is used only above 1, so 0 takes the singular.
			if ( year > 1 )
				year_str = RM.GetString("Years",CI);
			else
				year_str = RM.GetString("Year",CI);
			
			string month_str;
			if ( month > 1 )
				month_str = RM.GetString("Months",CI);
			else
				month_str = RM.GetString("Month",CI);
			
			string day_str; 
			if ( day > 1 )
				day_str = RM.GetString("Days",CI);
			else
				day_str = RM.GetString("Day",CI);
			
			string hour_str;
			if ( hour > 1 )
				hour_str = RM.GetString("Hours",CI);
			else
				hour_str = RM.GetString("Hour",CI);
			
			string minute_str;
			if ( minute > 1 )
				minute_str = RM.GetString("Minutes",CI);
			else
				minute_str = RM.GetString("Minute",CI);
			
			string sec_str;
			if ( sec > 1 )
				sec_str = RM.GetString("Seconds",CI);
			else
				sec_str = RM.GetString("Second",CI);

			// Once a larger unit is non-zero, every smaller unit is printed even when zero; only
			// the minutes case leaves out zero seconds.
			if ( year != 0 )
			{
				returnstr = String.Format("{0} {1}, {2} {3}, {4} {5}, {6} {7}, {8} {9}, {10} {11}",
					year,year_str,month,month_str,
					day,day_str,hour,hour_str,minute,
					minute_str,sec,sec_str);
			}
			else if ( month != 0 )
			{
				returnstr = String.Format("{0} {1}, {2} {3}, {4} {5}, {6} {7}, {8} {9}",
					month,month_str,day,day_str,hour,
					hour_str,minute,minute_str,sec,sec_str);
			}
			else if ( day != 0 )
			{
				returnstr = String.Format("{0} {1}, {2} {3}, {4} {5}, {6} {7}",
					day,day_str,hour,hour_str,minute,minute_str,
					sec,sec_str);
			}
			else if ( hour != 0 )
			{
				returnstr = String.Format("{0} {1}, {2} {3}, {4} {5}",
					hour,hour_str,minute,minute_str,
					sec,sec_str);
			}
			else if ( minute != 0 )
			{
				if ( sec != 0)
				{
					returnstr = String.Format("{0} {1}, {2} {3}",minute, minute_str,sec, sec_str);
				}
				else
				{
					returnstr = String.Format("{0} {1}",minute,minute_str);
				}
			}
			else
			{
				returnstr = String.Format("{0} {1}",sec,sec_str);
			}
			return returnstr;
		}

		internal bool RetrieveAvailableEquationsFromDB(int ch, ref System.Collections.Specialized.ListDictionary EquList)
		{
			return Preferences.PrefsSingleton.GetApplicableEquations(m_LoggerType,(int)Channels[ch].ChannelType,ref EquList);
		}

		#endregion Internal Methods

		#region Private Methods (11)
		
		private OleDbConnection OpenConnection (string filename )
		{
			try
			{
				// A broken connection is closed so the next test reopens it; an open one is reused
				// as is. On failure the connection is still returned, and the caller's command
				// then throws into its own catch.
				if(m_DBConnection.State == ConnectionState.Broken)
					m_DBConnection.Close();
				if(m_DBConnection.State == ConnectionState.Closed)
				{
					m_DBConnection.ConnectionString =@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+filename+";Jet OLEDB:Database Password=<database-password>";
					m_DBConnection.Open();
				}	
			}
			catch ( Exception ex )
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " OpenConnection", ex.Message, OutputKey._return );
			}
			return m_DBConnection;
		}

		private void CloseConnection ()
		{
			try
			{
				if(m_DBConnection.State != ConnectionState.Closed)
					m_DBConnection.Close();
			}
			catch ( Exception ex )
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " CloseConnection", ex.Message, OutputKey._return );
			}
			
		}

		// determine the channel type after receiving the status of the logger
		// and update the database.
		private void ParseLoggerType()
		{
			try
			{
				// Capacity in readings times 3/2 gives bytes, bucketed into the size codes of
				// tbl_srp: 43 blocks give 32250 bytes and code 32, 174 blocks give 130500 and 128,
				// 2096 blocks give 1572000 and 1500; anything larger keeps the byte count.
				int memorySize = (int)(m_Capacity * 3 / 2);
				int i = 0, index = 0;
				string str = "";
				if ( memorySize <= 2*16384 )
					memorySize = 32;
				else if ( memorySize <= 8 * 16384 ) 
					memorySize = 128;
				else if ( memorySize <= 96 * 16384 ) 
					memorySize = 1500;

				// Eight entries with entries 1-7 all voltage trigger a per-serial lookup in
				// srp7.config, whose folder comes from the driver's registry key (classes root
				// first, then current user); a matching row sets entries 1-7 to the stored type.
				if ( Channels.Count == 8 && Channels[1].ChannelType == ChannelTypeKey.srpVoltage ) // Check for SA
				{
					i = 2;
					for ( ; i < 8; i++ )
					{
						if ( Channels[i].ChannelType != ChannelTypeKey.srpVoltage )
							break;
					}
					if ( i == 8 )
					{
						RegistryKey key;
						string reg_path = "Software\\ACR Systems\\Drivers\\SRPLogger";
						key = Registry.ClassesRoot.OpenSubKey(reg_path);
						if (key == null)
							key = Registry.CurrentUser.OpenSubKey(reg_path);
						if (key != null)
						{
							string dbfile = (string)key.GetValue("Path");
							dbfile = dbfile + "srp7.config";
							key.Close();

							OleDbCommand myCommand = new OleDbCommand();
							myCommand.Connection = this.OpenConnection( dbfile );
							myCommand.CommandText = "SELECT SRP7.Type FROM SRP7 WHERE SRP7.SN="+Int32.Parse(SerialNumber);
							
							OleDbDataReader myReader = myCommand.ExecuteReader();
							if( myReader.HasRows )
							{
								myReader.Read();
								int newType = (int)myReader.GetInt32( myReader.GetOrdinal("Type") );
								myReader.Close();
								for ( i = 1; i < 8; i++ )
								{
									Channels[i].ChannelType = (ChannelTypeKey)newType;
								}
							}
							this.CloseConnection();
						}

					}
				}
  
				OleDbCommand myCommand2 = new OleDbCommand();
				myCommand2.Connection = Preferences.PrefsSingleton.OpenConnection();
				myCommand2.CommandText = 
					"SELECT tbl_logger.LOGGER_DESC, tbl_srp.SRP_LOGGER FROM tbl_logger INNER JOIN tbl_srp ON tbl_logger.LOGGER_ID = tbl_srp.SRP_LOGGER WHERE ";

				// One condition per hardware channel 0-7 with that channel's type, or 0 when no
				// entry has that number, plus the memory size; the first matching row gives the
				// model number and description.
				for ( i = 0; i < 8; i++ )
				{
					CSRPChannel channel = new CSRPChannel(this);
					index = 0;
					for ( ; index < Channels.Count;index++)
					{
						channel = (CSRPChannel)Channels[index];
						if ( i == channel.ChannelNumber )
							break;
					}
					if ( index < Channels.Count)
					{
						if(i == 0)
							str = String.Format(" tbl_srp.SRP_CHTYPE{0} = {1}", i, (int)channel.ChannelType);
						else
							str = String.Format(" AND tbl_srp.SRP_CHTYPE{0} = {1}", i, (int)channel.ChannelType);
					}
					else if(i ==0 )
						str = String.Format(" tbl_srp.SRP_CHTYPE{0} = 0", i);
					else
						str = String.Format(" AND tbl_srp.SRP_CHTYPE{0} = 0", i);

					myCommand2.CommandText += str;
				}
				
				myCommand2.CommandText += " AND tbl_srp.SRP_MEMSIZE="+ memorySize;

				OleDbDataReader myReader2 = myCommand2.ExecuteReader();
				if( myReader2.HasRows )
				{
					myReader2.Read();
					m_LoggerType = myReader2.GetInt32( myReader2.GetOrdinal("SRP_LOGGER") );
					LoggerDescription = m_DescFromDB =  myReader2.GetString( myReader2.GetOrdinal("LOGGER_DESC") );
					myReader2.Close();
				}
				else
				{
					// Without an exact match the row with all eight types -1 is used; if that also
					// fails the type returns to 1000 and the description is left as it was.
					myReader2.Close();
					myCommand2.CommandText = "SELECT tbl_logger.LOGGER_DESC, tbl_srp.SRP_LOGGER FROM tbl_logger INNER JOIN tbl_srp ON tbl_logger.LOGGER_ID = tbl_srp.SRP_LOGGER WHERE tbl_srp.SRP_CHTYPE0=-1 AND tbl_srp.SRP_CHTYPE1=-1 AND tbl_srp.SRP_CHTYPE2=-1 AND tbl_srp.SRP_CHTYPE3=-1 AND tbl_srp.SRP_CHTYPE4=-1 AND tbl_srp.SRP_CHTYPE5=-1 AND tbl_srp.SRP_CHTYPE6=-1 AND tbl_srp.SRP_CHTYPE7=-1";
					myReader2 = myCommand2.ExecuteReader();
					if( myReader2.HasRows )
					{
						myReader2.Read();
						m_LoggerType = myReader2.GetInt32( myReader2.GetOrdinal("SRP_LOGGER") );
                        LoggerDescription = m_DescFromDB = myReader2.GetString(myReader2.GetOrdinal("LOGGER_DESC"));
					}
					else
					{
						m_LoggerType = 1000;
					}
					myReader2.Close();
				}

				myCommand2.Connection.Close();
				myCommand2.Connection.Dispose();

				ConfigureHelp(m_LoggerType);
			}
			catch ( Exception ex )
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " ParseLoggerType", ex.Message, OutputKey._return );
			}
		}

        private BaseContactResultKey UpdateStatusFromLogger()
        {
            try
            {
                char[] sendbuf = new char[50];
                char[] recvbuf;
                int respext = 0;
                int sendLength;
                UpdateConnProperties();
                if (m_IsNetworkMode)
                {
                    BaseContactResultKey k = WakeupLogger(m_NetworkSerialNumber);
                    if (k != BaseContactResultKey.ctSuccess)
                        return k;
                }

                // update logger status
                sendLength = m_Protocol.GetStatusCmd(ref sendbuf, ref respext);
                if (m_InterfaceType == enumInterfaceType.Interface_IC101)
                    sendLength += respext;

                recvbuf = new char[sendLength + respext];
                BaseContactResultKey result = ContactConn(sendbuf, respext, ref recvbuf, ref sendLength, m_Retries);
                if (result != BaseContactResultKey.ctSuccess)
                    return result;

                // Stored before parsing so CancelSetup can re-parse it.
                m_StatusBuff = recvbuf;
                return (ParseStatus(ref recvbuf));
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(LoggerName + " UpdateStatusFromLogger", ex.Message, OutputKey._return);
                return BaseContactResultKey.ctError_Exception;
            }
        }

        private void BackupTask()
        {
            try
            {
                uint ptStart, ptEnd;
                uint ptNew = 0;
                UpdateConnProperties();

                m_BackupPosition = 0;

                // Once wrapped, the oldest byte sits at m_DataPointer, so offsets count from there
                // and a range crossing the end of the area is split. E.g. offset 570, 10 blocks
                // (end 8070), pointer 6000, offsets 0 to 3000: first part 6000-8070 (2070 bytes),
                // then ptNew = 3000 - 2070 + 570 = 1500, so the second part is 570-1500 (930
                // bytes).
                if ( m_Wrap != 0 )
                {   // ring-buffered, keep m_DataOffset < Start < End < m_DataOffset+m_NumBlocks*750
                    ptStart = m_DataStartOffset + m_DataPointer;

                    if (ptStart > m_DataOffset + (750 * m_NumBlocks))
                    {
                        // Start already past the end of the area: it is brought back inside and
                        // the range stays contiguous.
                        ptStart -= (m_DataOffset + (750 * m_NumBlocks) ) ;
                        ptStart += m_DataOffset;
                        ptEnd = ptStart + m_DataEndOffset - m_DataStartOffset;
                    }
                    else
                    {
                        ptEnd = m_DataOffset + 750 * m_NumBlocks;
                        ptNew = m_DataEndOffset - m_DataStartOffset ;
                        ptNew -= (ptEnd - ptStart);
                        ptNew += m_DataOffset;
                    }
                }
                    // normal buffered, keep Start >= m_DataOffset, and End <= DataOffset+750*numblocks.
                else
                {
                    // Without wrap the oldest data starts at m_DataOffset.
                    ptStart = m_DataOffset + m_DataStartOffset;
                    ptEnd = ptStart + m_DataEndOffset - m_DataStartOffset;
                }

                if (m_CancelBackupData)
                    return;

                BackUpFinishedArgs args = new BackUpFinishedArgs(LoggerName,m_NumberOfBackupReadings);
                // One channel index shared by both BackupBlock calls, so the channel rotation
                // continues across the wrap seam.
                int currentchindex = 0;
                // A failed block ends the backup with Success false and the position reached; this
                // also happens when BackupBlock stops because of a cancel.
                if ( !BackupBlock( ptStart,  ptEnd, ref currentchindex) )
                {
                    args.Success = false;
                    args.Position = m_BackupPosition;
                    OnBackupFinished( args );
                    return;
                }
                if (m_CancelBackupData)
                    return;
                if ( m_Wrap != 0 && ptNew != 0 )
                {
                    ptStart = m_DataOffset;
                    ptEnd = ptNew;
                    if ( !BackupBlock( ptStart,  ptEnd, ref currentchindex) )
                    {
                        args.Success = false;
                        args.Position = m_BackupPosition;
                        OnBackupFinished( args );
                        return;
                    }
                }
                args.Success = true;
                args.Position = m_BackupPosition;
                OnBackupFinished( args );
                return;
            }
            catch (Exception ex)
            {
                // Errors during a cancel are not prompted, and no finish event is raised from
                // here.
                if (!m_CancelBackupData)
                    Preferences.PrefsSingleton.PromptMsg( LoggerName + " BackupTask", ex.Message, OutputKey._return );
            }

        }
        
		private bool BackupBlock(uint ptStart, uint ptEnd, ref int currentchindex )
		{
			try
			{
				LoggerBackingUpArgs  args = new LoggerBackingUpArgs( LoggerName, m_NumberOfBackupReadings );
				// chindex maps the n-th active channel to its index in Channels; readings arrive
				// interleaved in that order.
				int[] chindex = new int[ m_NumActive ]; 
				char[] sendbuf = new char[11];
				uint sendstartindex;
				// Rounded down to a multiple of 3: 3000 stays 3000, 3001 becomes 3000. maxnum is
				// the number of requests, rounded up, so 2070 bytes take one.
				uint blocksize = (uint)(m_BlockSize/3*3);
				uint maxnum,rcvlength;
				uint whileloop_size= 0;
				if ( ( ptEnd - ptStart ) % blocksize == 0 )
				{
					maxnum = (ptEnd - ptStart)/blocksize;
				} 
				else
					maxnum = (ptEnd - ptStart)/blocksize + 1;

				uint prestart = ptStart;
				uint preend;
				char[] precvbuf = new char[blocksize + 50];
				ushort[] added = new ushort[blocksize];
				sendstartindex = 0;
				int num = 0;
				int j = 0;
				
				for ( ; j < Channels.Count;j++)
				{
					if ( Channels[j].IsActive)
						chindex[num++] = j; // the index for Channels!!!
				}
				j = currentchindex;

				for (int i = 0; i < maxnum && m_BackupPosition < m_NumberOfBackupReadings; i++)
				{
					if (m_CancelBackupData)
						return false;
					preend = prestart + blocksize;
					if(i == maxnum -1)
						preend = prestart + blocksize;
					if ( preend > ptEnd )
						preend = ptEnd;
					uint sendLength = 0;
					sendstartindex = 0;
					// The firmware major version sets the address width: version 1 sends start and
					// end as 16-bit big-endian, versions 2-4 as 24-bit; other versions write no
					// address.
					switch ( (byte)(m_Version & 15))
					{
						case 1: 
							sendbuf[ sendstartindex ] = (char)(prestart /256);
							sendstartindex ++;
							sendbuf[ sendstartindex ] = (char)(byte)(prestart);
							sendstartindex ++;
							sendbuf[ sendstartindex ] = (char)(preend /256);
							sendstartindex ++;
							sendbuf[ sendstartindex ] = (char)(byte)(preend);
							sendstartindex ++;
							sendLength +=4;
							break;
						case 2:
						case 3:
						case 4:
							sendbuf[ sendstartindex ] = (char)(prestart /65536);
							sendstartindex ++;
							sendbuf[ sendstartindex ] = (char)(byte)(prestart >> 8);
							sendstartindex ++;
							sendbuf[ sendstartindex ] = (char)(byte)(prestart);
							sendstartindex ++;
							sendbuf[ sendstartindex ] = (char)(preend/65536);
							sendstartindex ++;
							sendbuf[ sendstartindex ] = (char)(byte)(preend >> 8);
							sendstartindex ++;
							sendbuf[ sendstartindex ] = (char)(byte)(preend);
							sendstartindex ++;
							sendLength +=6;
							break;
					}
					// The protocol frames the request and returns the expected reply length; for
					// IC-101 the echoed command length is added.
					rcvlength = m_Protocol.GetBlockDataCmd(ref sendbuf, preend-prestart, ref sendLength);

					if ( m_InterfaceType == enumInterfaceType.Interface_IC101 )
						rcvlength += sendLength;

					int tryCnt = 0;
					for ( ; tryCnt < m_Retries; tryCnt++)
					{
						if (m_CancelBackupData)
							return false;
						// assume success until disprove
						bool bRetry = true;

						// clear out receive buffer content
						Array.Clear(precvbuf, 0, (int)precvbuf.Length);
						whileloop_size = rcvlength;
						// send request command
						int sndLen = (int)sendLength;
						int rcvLen = (int)whileloop_size;
						// Contact fills precvbuf; for IC-101 the echo is shifted out before the
						// checksum test. A checksum error or failed contact prompts, waits 500 ms
						// and tries again; after m_Retries failures the block and the backup fail.
						bRetry = BConnection.Contact(ref sendbuf, sndLen, ref precvbuf,ref rcvLen );
						
						if (m_CancelBackupData)
							return false;

						if (bRetry && (whileloop_size == rcvlength))
						{
							if ( m_InterfaceType == enumInterfaceType.Interface_IC101 )
							{
								whileloop_size -= sendLength;
								Array.Copy(precvbuf,sendLength,precvbuf,0,whileloop_size);
							}
							// Check CheckSum
							if (m_Protocol.CheckCheckSum(ref precvbuf, (int)whileloop_size))
								break;

							Preferences.PrefsSingleton.PromptMsg( LoggerName + " BackupBlock", String.Format( "{0} {1}/{2}.", "Checksum error!",tryCnt+1, m_Retries),String.Format( "{0} {1}/{2}.", "Checksum error!",tryCnt+1, m_Retries),OutputKey._return );
						}

                        Preferences.PrefsSingleton.PromptMsg( LoggerName + " BackupBlock", String.Format( "{0} {1}/{2}.", RM.GetString("BackupBlockFailed",System.Globalization.CultureInfo.InvariantCulture),tryCnt+1, m_Retries),String.Format( "{0} {1}/{2}.", RM.GetString("BackupBlockFailed",CI),tryCnt+1, m_Retries),OutputKey._return );

						System.Threading.Thread.Sleep(500);
					}
					if(tryCnt >= m_Retries)
						return false;

					Array.Clear(added, 0, added.Length);

					char temp;
					int reading;
					double l;
					uint x = 0;
					uint received = 0;
					// Each three bytes hold two 12-bit readings: the first is the low nibble of
					// byte 1 over byte 0, the second the high nibble of byte 1 over byte 2; e.g.
					// 0x34, 0x21, 0x56 give 0x134 = 308 and 0x256 = 598.
					for( received = 0; received < whileloop_size -2;received += 3  )
					{
						if (m_CancelBackupData)
							return false;
						temp = (char)(precvbuf[received + 1] & 15);
						temp <<= 8;

						temp += precvbuf[received];
						reading = temp;

						if (reading < 0)
							reading = 0;
						else if ( reading > 4095 )
							reading = 4095;
						l= reading;
						// Scaled as (reading + FactZero) * FactSpan of the channel in rotation,
						// then rounded.
						l += ((CSRPChannel)Channels[chindex[j]]).FactZero;
						l *= ((CSRPChannel)Channels[chindex[j]]).FactSpan;

						added[x] = (ushort) Math.Round(l);
						// Moves the rotation to the next active channel and stops once
						// m_NumberOfBackupReadings readings are out, even in the middle of a
						// block.
						currentchindex = currentchindex + 1;
						if (currentchindex >= chindex.Length)
							currentchindex = 0;
						j = currentchindex;
						x++;
						m_BackupPosition ++;
						if ( m_BackupPosition >=  m_NumberOfBackupReadings)
							break;

						temp = (char)(precvbuf[received + 1] >> 4);
						temp <<= 8;
						temp += precvbuf[received+2];
						reading = temp;

						if (reading < 0)
							reading = 0;
						else if ( reading > 4095 )
							reading = 4095;
						l = reading;
						l += ((CSRPChannel)Channels[chindex[j]]).FactZero;
						l *= ((CSRPChannel)Channels[chindex[j]]).FactSpan;

						added[x] = (ushort) Math.Round(l);
						currentchindex = currentchindex + 1;
						if (currentchindex >= chindex.Length)
							currentchindex = 0;
						j = currentchindex;
						x++;
						m_BackupPosition ++;
						if ( m_BackupPosition >=  m_NumberOfBackupReadings)
							break;
					}

					// Only the x readings filled go to the graph frame and the progress event;
					// prestart then moves one block on.
					ushort[] ndata = new ushort[x];
					Array.Copy(added,0,ndata,0,x);

					args.data = ndata;
					args.Position = m_BackupPosition;
					GraphFrameLogger.AddRawData( args.data);
					OnLoggerBackingUp( args );
					
					prestart += blocksize;  // rest next block of data
				}
				return true;
			}
			catch (Exception ex)
			{
				if (!m_CancelBackupData)
					Preferences.PrefsSingleton.PromptMsg( LoggerName + " BackupBlock", ex.Message, OutputKey._return );
				return false;
			}
		}

        private BaseContactResultKey UpdatePhoneFromLogger()
        {
            try
            {
                char[] sendbuf = new char[50];
                char[] recvbuf;
                int respext = 0;
                int sendLength = 0;
                UpdateConnProperties();
                if (m_IsNetworkMode)
                {
                    BaseContactResultKey k = WakeupLogger(m_NetworkSerialNumber);
                    if (k != BaseContactResultKey.ctSuccess)
                        return k;
                }
                sendLength = m_Protocol.GetPhoneCmd(ref sendbuf, ref respext);
                if (m_InterfaceType == enumInterfaceType.Interface_IC101)
                    sendLength += respext;

                recvbuf = new char[sendLength + respext];
                BaseContactResultKey result = ContactConn(sendbuf, respext, ref recvbuf, ref sendLength, m_Retries);
                if (result != BaseContactResultKey.ctSuccess)
                    return result;

                // Stored before parsing so CancelSetup can re-parse it.
                m_AlarmBuff = recvbuf;
                ParsePhone(ref recvbuf);
                return result;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(LoggerName + " UpdatePhoneFromLogger", ex.Message, OutputKey._return);
                return BaseContactResultKey.ctError_Exception;
            }
        }

        private string GetLoggerSN()
        {
            try
            {
                uint SN;
                string SNString = "";
                char[] sendbuf = new char[50];
                char[] recvbuf;
                int respext = 0;

                IsCancelRetries = false;
                UpdateConnProperties();
                if (m_IsNetworkMode)
                {
                    BaseContactResultKey k = WakeupLogger(m_NetworkSerialNumber);
                    if (k != BaseContactResultKey.ctSuccess)
                        return "";
                }
                int sendLength = m_Protocol.GetStatusCmd(ref sendbuf, ref respext);
                if (m_InterfaceType == enumInterfaceType.Interface_IC101)
                    sendLength += respext;

                recvbuf = new char[sendLength + respext];
                BaseContactResultKey result = ContactConn(sendbuf, respext, ref recvbuf, ref sendLength, m_Retries);
                if (result != BaseContactResultKey.ctSuccess)
                    return "";

                // The serial is the 24-bit big-endian value at status characters 135-137, the
                // field ParseStatus checks; e.g. 0x01, 0x11, 0x70 gives "70000". A failed wake-up
                // or contact gives an empty string.
                SN = (uint)(recvbuf[135] * 256 * 256 + recvbuf[136] * 256 + recvbuf[137]);
                SNString = String.Format("{0}",SN);
                return SNString;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptMsg(LoggerName + " GetLoggerSN", ex.Message, OutputKey._return);
                return "";
            }
        }

		/// <summary>
		/// this function try to contact the logger up to retries times
		/// </summary>
		private BaseContactResultKey ContactConn(char[] cmdbuf, int cmdlen, ref char[] retbuf, ref int retlen, int retries)
		{
			int tryCnt, i, skiplen = 0;
			bool success = false;
			int recklen = retlen;

			// try retries times
			for(tryCnt = 0; tryCnt < retries; tryCnt++)
			{
				// A cancel sets the connection's cancel flag and fails at once; a cancel seen
				// after the exchange also fails.
				if (IsCancelRetries)
				{
					BConnection.IsCancelContact = true;
					return BaseContactResultKey.ctError_Unknown;
				}
				recklen = retlen;
				
				// send request command
				success = BConnection.Contact( ref cmdbuf, cmdlen, ref retbuf,ref recklen );
				if (IsCancelRetries)
					return BaseContactResultKey.ctError_Unknown;
				if (success)
				{
					// for IC-101 logger, the echo is from the digital switch at the computer's end
					// not from the logger
					// skip the echo
					i = recklen;
					skiplen = i;
					// For IC-101 the reply starts with the echo of the cmdlen command characters,
					// which is shifted out; other interfaces check the whole reply.
					if ( m_InterfaceType == enumInterfaceType.Interface_IC101 )
					{
						skiplen = i - cmdlen;
						if ( skiplen < 0)
							skiplen = 0;
						Array.Copy(retbuf,cmdlen,retbuf,0,skiplen);
					}
					// The received count must equal retlen exactly; a short or long reply fails at
					// once without another try, while a failed Contact or checksum is retried.
					if ( i != retlen)
					{
						return BaseContactResultKey.ctError_Unknown;
					}
					// Check CheckSum
					if ( m_Protocol.CheckCheckSum(ref retbuf,skiplen) )
						break;
				}
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " ContactConn", String.Format( "{0} {1}/{2}.", RM.GetString("ContactFailure",System.Globalization.CultureInfo.InvariantCulture),tryCnt+1, retries),String.Format( "{0} {1}/{2}.", RM.GetString("ContactFailure",CI),tryCnt+1, retries),OutputKey._return );
	
			}
			// fail all retries
			if (tryCnt >= retries)
				return BaseContactResultKey.ctError_Unknown;
		
			// Success contact
			return BaseContactResultKey.ctSuccess;
		}
    
		private BaseContactResultKey ParseStatus( ref char[] in_buffer )
		{
			BaseContactResultKey exit_result = BaseContactResultKey.ctSuccess;
			try
			{
				uint res;
				string returnstr = "";
				// Serial number from characters 135-137. When one is already known and differs,
				// the parse stops here with nothing else changed; an empty SerialNumber takes the
				// value read.
				res = (uint)(in_buffer[135]*256*256+in_buffer[136]*256+in_buffer[137]);
				returnstr = String.Format("{0}",res);
				
				if ( SerialNumber.Length > 0 )
				{	
					if ( SerialNumber != returnstr )
					{
						exit_result = BaseContactResultKey.ctError_SNUnmatch;
						return exit_result;
					}
				}
				else 	
					SerialNumber = returnstr;
				IsDirty = false;
				m_NumActive = 0;
  
				// Status layout: 0-7 equations, 8-39 four calibration bytes per channel, 40-119
				// ten-character descriptions, 120-121 interval, 122 active mask, 123 battery
				// switch or block count, 124 flags, 125-126 delay, 127-129 dormant, 130-131
				// interval control, 132-134 data pointer, 138-145 channel types, 146-177 zero and
				// span factors, 181 version.
				m_Version = (byte)in_buffer[181];
				m_Flag = (byte)in_buffer[124];
				byte actmask =  (byte)in_buffer[122]; //ActvMask
				// Major version from the low nibble plus minor / 10 from the high nibble: 0x32
				// gives 2.3.
				m_VersionDouble = (m_Version & 15);
				m_VersionDouble += (((m_Version >> 4) & 15) / 10.0);

				// The pointer and block layout depend on the major version; an unlisted version
				// leaves these fields from the previous parse.
				switch ( (byte)(m_Version & 15))
				{
					case 1:
						m_MaxBlocks = 43;
						m_DataOffset = 135;
						m_BattSwitch = (byte)in_buffer[123];
						m_NumBlocks = (uint)(m_Flag >> 2);
						m_DataPointer = (byte)in_buffer[133]; 
						m_DataPointer <<= 8;
						m_DataPointer += (byte)in_buffer[134];
						// Version 1 keeps the wrap flag in bit 15 of the pointer at 133-134, so
						// values from 32768 + m_DataOffset up are wrapped and lose that bit, e.g.
						// 0x8200 gives pointer 512 with wrap.
						if ( m_DataPointer < 32768 + m_DataOffset )
						{
							m_Wrap = 0;
						}
						else
						{
							m_Wrap = 1;
							m_DataPointer -= 32768;
						}
						break;
					case 2:
					case 4:
						m_MaxBlocks = 174;
						m_DataOffset = 570;
						m_BattSwitch = 0;
						m_NumBlocks = (byte)in_buffer[123];
						byte csbh =(byte)in_buffer[132];
						byte csbm;
						// Versions 2 and 4: a 23-bit pointer from the low 7 bits of 132 and bytes
						// 133 and 134; bit 7 of 132 is the wrap flag.
						m_DataPointer = (byte)(csbh & 127);
						m_DataPointer <<= 8;
						csbm = (byte)in_buffer[133];
						m_DataPointer += (byte)in_buffer[133];
						m_DataPointer <<= 8;
						csbm = (byte)in_buffer[134];
						m_DataPointer += (byte)in_buffer[134];
						m_Wrap = (byte)(csbh & 128);
						break;
					case 3:
						m_MaxBlocks = 2096;
						m_DataOffset = 570;
						m_BattSwitch = 0;
						m_NumBlocks = (byte)in_buffer[123];
						// Version 3 takes block-count bits 8-11 from the flag's high nibble: flag
						// 0x30 adds 0x30 * 16 = 768. MakeSetupString reverses this.
						m_NumBlocks += (uint)((m_Flag & 240) * 16);
						m_DataPointer = (uint)((byte)in_buffer[132] & 127);
						m_DataPointer <<= 16;
						m_DataPointer += (uint)((byte)in_buffer[133]) * 256;
						m_DataPointer += (byte)in_buffer[134];
						m_Wrap = (byte)(in_buffer[132] & 128);
						break;
				}

				int i = 0;
				int k = 0;
				for ( int j = 0; j < 8; j++ )
				{
					// Channel type 0 marks an absent hardware channel, whose description slot is
					// still skipped. On firmware 2.3 the high calibration bytes of absent channels
					// 4 and 5 carry the flash mode and flash delay; the delay is forced to 0
					// without flash and to at least 1 with it.
					if ( in_buffer[138+j] == (char)0 )
					{ 
						k += 10;
						if (m_VersionDouble == 2.3 && j ==4 )
						{
							if ( in_buffer[8+j+16] == '\0' )
								m_IsFlashMode = false;
							else
								m_IsFlashMode = true;
						}
						else if ( m_VersionDouble ==  2.3 && j == 5 )
						{
							m_FlashDelay = (byte)in_buffer[8+j+16];
							if ( m_IsFlashMode == false )
								m_FlashDelay = 0;
							else if ( m_IsFlashMode == true && m_FlashDelay == 0 )
								m_FlashDelay = 1;
						}

					}
					else
					{
						uint factorZero, factorSpan; 
						char[] desc;
						byte lsb, hsb;
						CSRPChannel atemp = new CSRPChannel(this);
						// Present channels fill Channels in hardware order; an existing entry at
						// the same position is reused and updated, otherwise a new one is
						// appended. Extra entries from an earlier parse are not removed.
						if ( Channels.Count > i)
							atemp = (CSRPChannel)Channels[i];

						atemp.ChannelType = (ChannelTypeKey)(int)(in_buffer[138+j]);
						atemp.ChannelNumber = j;
						
						// Calibration bytes map to volts as (b - 128) * 5 / 128: 0 gives -5, 128
						// gives 0, 255 gives 4.9609375; GetCalibration is the inverse.
						atemp.CalibrationLow = (double)((in_buffer[8+j] -128) * 5) / 128;
						atemp.CalibrationMid = (double)((in_buffer[8+j+8] -128) * 5) / 128;
						atemp.CalibrationHigh = (double)((in_buffer[8+j+16]  -128) * 5) / 128;
						atemp.CalibrationExt = (double)((in_buffer[8+j+24]  -128) * 5) / 128;
						desc = new char [10];
						
						// Descriptions sit at 40 + 10 * channel number, because k also advances
						// for absent channels.
						Array.Copy(in_buffer,40+k,desc,0,10);
						atemp.Description = CHDesc2String(desc);
						k += 10;
						
						lsb = (byte)in_buffer[146+(j*2)];
						hsb = (byte)in_buffer[146+(j*2)+1];
						factorZero = lsb;
						factorZero <<= 8;
						factorZero += hsb;
						// Zero factor: the big-endian 16-bit value minus 32768, so 0x8000 gives 0.
						atemp.FactZero = (int)factorZero - 32768;

						lsb = (byte)in_buffer[162+(j*2)];
						hsb = (byte)in_buffer[162+(j*2)+1];
						factorSpan = (uint)lsb << 8;
						factorSpan += hsb;
     					// Span factor: the 16-bit value / 262144 + 0.875, so 0 gives 0.875, 0x8000
     					// gives 1.0 and 0xFFFF about 1.125.
     					atemp.FactSpan = factorSpan / 262144.0 + 0.875;
						if ( atemp.FactSpan == 0.0 )
						{
							atemp.FactSpan = 1.0;
						}
						if ( (actmask >> j  & 1 ) != 0 )
						{
							atemp.IsActive = true;
							m_NumActive ++;
						}
						else
							atemp.IsActive = false;
						// Compensation source: differential uses the previous channel (channel 0
						// uses 0), voltage and duty cycle none (-1), other types index 0 when
						// Channels[0] is active and none otherwise; channel 0 of other types is
						// not assigned here.
						switch ( atemp.ChannelType )
						{
							case ChannelTypeKey.srpDifferential:
								if ( j > 0)
									atemp.CompensateChannel = j - 1;
								else
									atemp.CompensateChannel = 0;
								break;
							case ChannelTypeKey.srpVoltage:
								atemp.CompensateChannel = -1;
								break;
							case ChannelTypeKey.srpDutyCycle:
								atemp.CompensateChannel = -1;
								break;
							default: //all others need temp comp.
								if ( atemp.ChannelNumber != 0 )
								{
									if ( ((CSRPChannel)Channels[0]).IsActive )
										atemp.CompensateChannel = 0;
									else
										atemp.CompensateChannel = -1;
								}
								break;
						}

						atemp.Equation = (byte)in_buffer[j];
						// Flash channels fold the high byte into the low value as a fine part:
						// (low + high / 256) * 6.4.
						if ( atemp.ChannelType == ChannelTypeKey.srpFlash )
							atemp.CalibrationLow = (atemp.CalibrationLow + ((atemp.CalibrationHigh)/256) )*6.4 ;
						int index = 0;
						string desc1;
						desc1 = atemp.ChannelTypeDescription;
						bool channelInfoFound = Preferences.PrefsSingleton.GetChannelInfo((int)(atemp.ChannelType),ref desc1 ,ref index);
						atemp.ChannelTypeDescription = desc1;
						if ( !channelInfoFound)
						{
							atemp.ChannelTypeDescription = RM.GetString("Unknown", CI);
						}

						if ( Channels.Count <= i)
							Channels.Add(atemp);
						i++;
					}
				}

				m_Interval=  (ushort)(in_buffer[120] * 256 + in_buffer[121]);
				// Bit 1 selects fast sampling and bit 0 stop-when-full; fast sampling forces
				// stop-when-full except on firmware 2.6 and 2.7.
				byte csbt = (byte)(m_Flag & 2);
				switch ( csbt )
				{
					case 0:
						m_IsFastSampleMode = false;
						break;
					case 2:
						m_IsFastSampleMode = true;
						break;
				}
				csbt = (byte)(m_Flag & 1);
				switch ( csbt )
				{
					case 0:
						m_IsStopWhenFullMode = false;
						break;
					case 1:
						m_IsStopWhenFullMode = true;
						break;
				}

				if (m_IsFastSampleMode && ((m_VersionDouble != 2.6 && m_VersionDouble != 2.7)))
				{
					m_IsStopWhenFullMode = true;
				}

				if ( m_IsFastSampleMode)
				{
					m_Period = .02;
				}
				else
				{
					m_Period = 4.0;
				}

				DateTime lTime;
				lTime = DateTime.UtcNow;
				// Delay start = now in UTC + count * 8 seconds.
				m_DelayInt = (uint)(in_buffer[125] * 256 + in_buffer[126]);
				m_LastTime = lTime;
				m_TimeDelayStart = m_LastTime.AddSeconds((double)(m_DelayInt *8));


				m_Dormant = (uint)(in_buffer[127]*256*256+in_buffer[128]*256+in_buffer[129]);
				
				// A non-zero dormant count clears the wrap flag, points the data pointer at the
				// end of the used blocks (in fast mode only when it still sits at the start), and
				// becomes (count - 1) * 8 seconds; e.g. 4 gives 24 s.
				if ( m_Dormant != 0 )
				{
					m_Wrap = 0;
					m_Dormant -= 1;
					if ( m_IsFastSampleMode == false )
						m_DataPointer = m_NumBlocks*750+m_DataOffset;
					else
					{
						if(m_DataPointer == m_DataOffset)
							m_DataPointer = m_NumBlocks*750+m_DataOffset;
					}
					m_Dormant = (uint)(m_Dormant*8);
				}

				m_IntCtl = (ushort)(in_buffer[130] * 256);
				m_IntCtl += (ushort)(in_buffer[131]);
				m_UserCapacity = (uint)(m_NumBlocks*500);

				double bytesPerScan;
				// Readings are trimmed to whole scans: wrapped memory counts 500 per block, so 10
				// blocks with 3 channels give 5000 trimmed to 4998; otherwise two readings per
				// three written bytes, so pointer 1170 with offset 570 gives 400, trimmed to 399.
				if ( m_NumActive != 0)
				{
					if (m_Wrap != 0)
					{
						m_IdealReadings = m_NumBlocks*500;
						m_NumberOfReadings = m_NumBlocks*500;

						if ( m_NumberOfReadings != 0 )
							if((byte)(m_Version & 15) == 1)
							{
								m_NumberOfReadings /= m_NumActive;
								m_NumberOfReadings *= m_NumActive;
							}
							else
							{
								m_NumberOfReadings /= m_NumActive;
								m_NumberOfReadings *= m_NumActive;
							}
					}
					else
					{
						m_IdealReadings = (m_DataPointer - m_DataOffset)*2/3;
						m_NumberOfReadings = m_IdealReadings/m_NumActive;
						m_NumberOfReadings *= m_NumActive;
					}
				}
				else
				{
					m_NumberOfReadings =  0;
					m_IdealReadings = m_NumberOfReadings;
				}
                m_Capacity = m_MaxBlocks * 500;
                LoggerName = FamilyName + " " + SerialNumber;
				double m_hack;

				// When wrapped, the pointer is moved to a scan boundary counted around the ring
				// from m_DataOffset in steps of NumActive * 1.5 bytes, starting half a byte back
				// when the pointer is not a multiple of 3. If the result lands on a half byte it
				// moves one scan further and two scans of readings are dropped.
				if ( m_Wrap != 0 && m_NumActive != 0 && m_NumberOfReadings != 0 ) 
				{
					uint k1 = m_DataPointer;
					uint m_ghack = k1 % 3;
					uint k5 = (uint)(m_NumActive * 3);

					if ( (k5 % 2) == 0 )
						k5 /= 2;
					m_hack = m_DataPointer;
					if ( m_ghack != 0)
						m_hack -= 0.5;
					bytesPerScan = (m_NumActive * 3 / 2.0);
					while ( m_hack > m_DataOffset )
						m_hack -= bytesPerScan;

					m_hack = m_NumBlocks * 750 + m_hack;
					while ( m_hack > m_DataPointer)
						m_hack -= bytesPerScan;
					m_hack = m_hack + bytesPerScan;
					if ( m_hack > (uint)m_hack)
					{
						m_hack += bytesPerScan;
						m_NumberOfReadings -= (uint)(m_NumActive*2);
					}
					m_DataPointer = (uint)m_hack;
				}
				// e.g. interval 15 in normal mode gives 60 s.
				SampleRate = m_Interval * m_Period;

				// Without a delay the last reading is now minus the dormant time, in normal mode
				// also shifted by 4 * (m_Interval - m_IntCtl) seconds, and the first is (scans -
				// 1) sample periods earlier: 399 readings on 3 channels at 60 s gives 132 * 60 =
				// 7920 s. With a delay both equal the delay start.
				if ( m_DelayInt == 0 )
				{
					if ( m_NumActive != 0 )
					{
						m_LastTime = lTime;
						m_LastTime = m_LastTime.AddSeconds( - m_Dormant );
						if ( m_IsFastSampleMode == false )
						{
							int key = (int)( - 4 * (m_Interval - m_IntCtl) );
							m_LastTime = m_LastTime.AddSeconds( key );
						}
                        long dayTicks = (long)(((m_NumberOfReadings * SampleRate/ m_NumActive) - SampleRate) * 1e7);
                        TimeSpan ts = new TimeSpan(dayTicks);

                        if (m_NumberOfReadings > 0)
							m_FirstTime =  m_LastTime.Subtract(ts);
						else
							m_FirstTime = m_LastTime;
					}
					else
						m_FirstTime = m_LastTime;
				}
				else
				{
					m_FirstTime = m_TimeDelayStart;
					m_LastTime = m_FirstTime;
				}

				// TimeStart and TimeEnd keep UTC; the m_ fields become local for display.
				TimeEnd = m_LastTime;
				TimeStart = m_FirstTime;
				m_LastTime = m_LastTime.ToLocalTime();
				m_FirstTime = m_FirstTime.ToLocalTime();
				m_TimeDelayStart = m_TimeDelayStart.ToLocalTime();

				m_SelectedReadings = m_NumberOfReadings;
				// Default backup for the SRPLogger is the whole readings in the logger.
				m_SRPBackupStartTime = m_FirstTime;
				TimeBackupStart = TimeStart;
				m_SRPBackupEndTime = m_LastTime;
				TimeBackupEnd = TimeEnd;
				// Runs after Channels and m_Capacity are set because the model lookup matches
				// channel types and memory size; the equation descriptions below need the
				// m_LoggerType it finds.
				ParseLoggerType();

				for ( int f = 0; f < Channels.Count; f++ )
				{
					StruEquationInfo oneEquRec = new StruEquationInfo();
					CSRPChannel thisfChannel = (CSRPChannel)Channels[ f ] ;
					bool result = Preferences.PrefsSingleton.GetEquationInfoWithoutAxis(
						m_LoggerType,
						(int)thisfChannel.ChannelType,
						(int)thisfChannel.Equation,
						ref oneEquRec);
					if (result)
					{
						thisfChannel.EquationDescription=oneEquRec.EqnDescription;
					}
					else
					{
						thisfChannel.EquationDescription = RM.GetString("Unknown",CI);
					}
				}
				ParseCompTemperature();
				exit_result = BaseContactResultKey.ctSuccess;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " ParseStatus", ex.Message, OutputKey._return );
				exit_result = BaseContactResultKey.ctError_Exception;
			}
			return exit_result;

		}

		private void ParseCompTemperature()
		{
			bool opened = false;  
			OleDbCommand myCommand = new OleDbCommand();
			try
			{
				string str = "";
				myCommand.Connection = Preferences.PrefsSingleton.OpenConnection();
				opened = true;
				myCommand.CommandText = "SELECT tbl_logger_defaults.INFO_SETTINGS FROM tbl_logger_defaults WHERE tbl_logger_defaults.LOGGER_NAME=?";
				myCommand.Parameters.AddWithValue("@LoggerName", LoggerName != null ? LoggerName : "");
				OleDbDataReader myReader = myCommand.ExecuteReader();
				if( myReader.HasRows )
				{
					myReader.Read();
					
					object ret = myReader.GetValue( myReader.GetOrdinal("INFO_SETTINGS") );
					if ( ret.GetType() != typeof(System.DBNull ) )
					{
						str = (string)(ret);
					}
					myReader.Close();
				}
				else
				{
					myReader.Close();
				}
				// All eight values are reset to 25 first, so a missing row, an empty value or
				// fewer than eight entries leave 25; a value that fails to parse stops the loop
				// with earlier entries kept.
				for ( int i = 0; i < 8; i++)
					m_CompTemps[i] = 25;
				if ( str.Length > 0 )
				{
					String [] temps = str.Split(new Char[] { '|' });
					for ( int i = 0; i < 8; i++)
					{
						if( i < temps.Length)
						{
							m_CompTemps[i] = Double.Parse(temps[i]);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " ParseCompTemperature",ex.Message,OutputKey._return);
			}
			finally
			{
				if (opened)
					myCommand.Connection.Close();
				myCommand.Dispose();
			}
		}

		private void ParsePhone ( ref char[] in_buffer)
		{
			try
			{
			
				int k=0;
  
				int j = 0;
				// Inversion is cleared here and must be recomputed by UpdateAlarms after this
				// parse.
				m_LoggerAlarm.IsEngRawInversedSet = false;
				for ( j = 0; j < Channels.Count; j++)
				{
					Channels[j].ChannelAlarm.IsEngRawInversed =false;
				}
				// Alarm reply layout: 0 clear time, 1 retry count, 2-3 call delay, 4-5 max calls,
				// 6 baud rate (0 means alarms off), 7 delay between calls, 8-9 delay before first
				// call, 10-11 delay after backup (those three in units of 8 s), 12-51 phone
				// number, 52-67 high and 68-83 low thresholds.
				m_LoggerAlarm.ClearTime = (byte)in_buffer[k++ ];
				m_LoggerAlarm.RetryCounter = (ushort)(byte)in_buffer[k++];
				m_LoggerAlarm.CallDelayCounter = (uint)((ushort)in_buffer[k++]*256);
				m_LoggerAlarm.CallDelayCounter += in_buffer[k++];
				m_LoggerAlarm.MaxCallCounter = (uint)((ushort)in_buffer[k++] * 256);
				m_LoggerAlarm.MaxCallCounter += in_buffer[k++];
			
				// A zero baud byte disables all alarms and sets every threshold to the unset
				// markers 4095 and 0; the same byte is still read as the baud rate below.
				if ( in_buffer[k] == 0 )
				{
					m_LoggerAlarm.IsEnabled = false;
					for ( j = 0; j < Channels.Count; j++ )
					{
						Channels[j].ChannelAlarm.IsHighAlarmEnabled = false;
						Channels[j].ChannelAlarm.IsLowAlarmEnabled = false;
						Channels[j].ChannelAlarm.HighAlarmRaw = 4095;
						Channels[j].ChannelAlarm.LowAlarmRaw = 0;
					}
				}
				else
					m_LoggerAlarm.IsEnabled = true;
				((CSRPLoggerAlarm)LoggerAlarm).BaudRateSRP = (SRPBaudRate)in_buffer[k++];

				// call interval
				((CSRPLoggerAlarm)LoggerAlarm).DelayBetweenCallsParsePhone = (uint)(in_buffer[k++] * 8);

				// delay interval
				((CSRPLoggerAlarm)LoggerAlarm).DelayBeforeFirstCallsParsePhone = (uint)(in_buffer[k++] * 256) ;
				((CSRPLoggerAlarm)LoggerAlarm).DelayBeforeFirstCallsParsePhone += in_buffer[k++];
				((CSRPLoggerAlarm)LoggerAlarm).DelayBeforeFirstCallsParsePhone *= 8;

				((CSRPLoggerAlarm)LoggerAlarm).DelayAfterBackupParsePhone = (uint)(in_buffer[k++] * 256) ;
				((CSRPLoggerAlarm)LoggerAlarm).DelayAfterBackupParsePhone += in_buffer[k++];
				((CSRPLoggerAlarm)LoggerAlarm).DelayAfterBackupParsePhone *= 8;

				// The phone text is cut at the first NUL after position 0, then trailing spaces
				// are stripped.
				m_LoggerAlarm.PhoneNumber = new string(in_buffer,k,40);
				int indexOfnull = m_LoggerAlarm.PhoneNumber.IndexOf("\0",0,m_LoggerAlarm.PhoneNumber.Length);
				if ( indexOfnull > 0 )
				{
					m_LoggerAlarm.PhoneNumber = m_LoggerAlarm.PhoneNumber.Remove(indexOfnull,40-indexOfnull);
				}

				// strip off the tailing whitespace.
				if ( m_LoggerAlarm.PhoneNumber != null && m_LoggerAlarm.PhoneNumber.Length > 0 )
				{
					int iLeng = m_LoggerAlarm.PhoneNumber.Length ;
                    for ( int strLength = 0; strLength < iLeng; strLength ++ )
					{
						if ( m_LoggerAlarm.PhoneNumber.EndsWith(" ") )
						{
							m_LoggerAlarm.PhoneNumber = 
								m_LoggerAlarm.PhoneNumber.Substring(0,m_LoggerAlarm.PhoneNumber.Length-1);
						}
					}
				}			

				k+=40;
				for ( j = 0; j < 8; j++ )
				{	
					// Threshold = first byte << 4 | high nibble of second: 0x80, 0x00 gives 2048.
					// Channels are found by ChannelNumber, so ParseStatus must have built them.
					char temp =  (char)(in_buffer[k++] << 4);
					int temp1;
					
					byte temp2 = (byte)in_buffer[k++];
					temp2 >>= 4;
					temp = (char)(temp  | temp2);
					temp1 = temp;
					int index = 0;
					for ( ; index < Channels.Count; index++)
					{
						if ( Channels[index].ChannelNumber == j )
							break;
					}
					if ( index < Channels.Count )
					{
						// 4095 and 0 mean unset: the alarm is disabled and the threshold set to
						// the scaled range end. Other values are scaled like realtime readings and
						// enabled only when alarms are on.
						Channels[index].ChannelAlarm.HighAlarmRaw = (ushort)temp1;
						// take care of the user situation that a raw value is out of the device raw range.
						// we override the user input in this case...
						if ( temp1 >= (ushort)4095 )
						{
							Channels[index].ChannelAlarm.IsHighAlarmEnabled = false;
							Channels[index].ChannelAlarm.HighAlarmRaw = (ushort)(Math.Round((double)(4095+((CSRPChannel)Channels[index]).FactZero) * (((CSRPChannel)Channels[index]).FactSpan)));
						}
						else if ( temp1 <= (ushort)0 )
						{
							Channels[index].ChannelAlarm.IsHighAlarmEnabled = false;
							Channels[index].ChannelAlarm.HighAlarmRaw = (ushort)(Math.Round((double)(Channels[index]).FactZero * ((CSRPChannel)Channels[index]).FactSpan));
						}
						else
						{
							double temp3 = temp1;
							temp3 = (ushort)(temp3 + ((CSRPChannel)Channels[index]).FactZero);
							temp3 *= ((CSRPChannel)Channels[index]).FactSpan;
							temp1 = (int)Math.Round(temp3);
							Channels[index].ChannelAlarm.HighAlarmRaw = (ushort)temp1;
							if ( m_LoggerAlarm.IsEnabled == false)
							{
								Channels[index].ChannelAlarm.IsHighAlarmEnabled = false;
							}
							else
							{
								Channels[index].ChannelAlarm.IsHighAlarmEnabled = true;
							}
						}
					}
				}

				// Same decoding and rules for the low thresholds.
				for ( j = 0; j < 8; j++ )
				{	
					char temp2 =  (char)(in_buffer[k++] << 4);
					int temp3;
					byte temp4 = (byte)in_buffer[k++];
					temp4 >>= 4;
					temp2 = (char)(temp2  | temp4);
					temp3 = temp2;
					int index = 0;
					for ( ; index < Channels.Count; index++)
					{
						if ( Channels[index].ChannelNumber == j )
							break;
					}
					if ( index < Channels.Count )
					{
						Channels[index].ChannelAlarm.LowAlarmRaw = (ushort)temp3;

						if ( temp3 >= 4095 )
						{
							Channels[index].ChannelAlarm.IsLowAlarmEnabled = false;
							Channels[index].ChannelAlarm.LowAlarmRaw = (ushort)(Math.Round((double)(4095+Channels[index].FactZero) * Channels[index].FactSpan));
						}
						else if ( temp3 <= 0 )
						{
							Channels[index].ChannelAlarm.IsLowAlarmEnabled = false;
							Channels[index].ChannelAlarm.LowAlarmRaw = (ushort)(Math.Round((double)(Channels[index].FactZero)*Channels[index].FactSpan));
						}
						else
						{
							double temp5 = temp3;
							temp5 = (ushort)(temp5 + ((CSRPChannel)Channels[index]).FactZero);
							temp5 *= ((CSRPChannel)Channels[index]).FactSpan;
							temp3 = (int)Math.Round(temp5);
							Channels[index].ChannelAlarm.LowAlarmRaw = (ushort)temp3;
							if ( m_LoggerAlarm.IsEnabled == false)
							{
								Channels[index].ChannelAlarm.IsLowAlarmEnabled = false;
							}
							else
							{
								Channels[index].ChannelAlarm.IsLowAlarmEnabled = true;
							}
						}
					}
				}
			}
			catch ( Exception ex )
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " ParsePhone", ex.Message, OutputKey._return );
			}
		}

		internal byte GetCalibration(double in_val)
		{
			int chars = 0;
			// Maps -5..4.9609375 onto 0..255 in steps of 5/128 = 0.0390625, keeping the nearer
			// step: 0.0 gives 128; 1.0 stops at 154 (1.015625), nearer than 153 (0.9765625). The
			// steps are exact binary fractions, so the equality tests hold.
			double max = -5.0390625;
			double temp = in_val;
			if( temp > 4.9609375 )
				temp = 4.9609375;
			if ( temp < -5.0 )
				temp = -5.0;
			for( ; chars < 256; chars++)
			{
				max += .0390625;
				if ( max >= temp)
					break;
			}
			if ( max - temp > temp - (max - .0390625) )
				chars--;
			
			return (byte)chars;
		}

		internal double GetAdjustedCalibration(double invalue ,int equation )
		{
			double adjustedval = invalue;
			if( adjustedval > (4.9609375) )
				adjustedval = 4.9609375;
			if ( adjustedval < (-5.0) )
				adjustedval = -5.0;
			double temp;
			// The round trip through the byte encoding gives the value the logger will store, e.g.
			// 1.0 becomes 1.015625.
			byte chars = GetCalibration(adjustedval);

			temp = (chars -128) * 5.0 / 128.0; 
			return temp;
		}


		/// <summary>
		/// Make the string representation of logger' phone settings
		/// </summary>
		/// <param name="data"></param>
		private void MakePhoneString(ref char[] data)
		{
			
			try{
			int k = 0;
			int index;

			bool ish;
			// Byte 0 is the baud rate, or 0 when alarms are off; a rate below 1 is changed to 1200
			// first. Delays are written in units of 8 seconds.
			if ( !m_LoggerAlarm.IsEnabled)
			{
				data[k++] = (char)0;
			}
			else
			{
				if ( (int)((CSRPLoggerAlarm)LoggerAlarm).BaudRateSRP < 1 )
					((CSRPLoggerAlarm)LoggerAlarm).BaudRateSRP = SRPBaudRate.Baud1200;
				data[k++] = (char)((CSRPLoggerAlarm)LoggerAlarm).BaudRateSRP;
			}
			data[k++] = (char)(m_LoggerAlarm.DelayBetweenCalls / 8);
			char temp = (char)( m_LoggerAlarm.DelayBeforeFirstCalls/ 8);
			data[k++] = (char)(temp / 256);
			data[k++] = (char)((byte)temp);
			temp = (char)(m_LoggerAlarm.DelayAfterBackup / 8);
			data[k++] = (char)(temp / 256);
			data[k++] = (char)((byte)temp);
			
			

			bool spmaskon = false;
			char schar = (char)0;
			int num_slash = 0;
			// Escapes are translated: \\ gives a backslash, \0 NUL, \t tab, \r CR, \n nothing, any
			// other pair is copied as is. num_slash counts input characters that produced no
			// output, so index - num_slash is the written length; "12\n3" writes 3 characters.
			for ( index = 0 ; index < m_LoggerAlarm.PhoneNumber.Length && index < 39; index ++ )
			{
				schar = m_LoggerAlarm.PhoneNumber[index];
				if (schar == '\\')
				{
					if ( spmaskon)
					{
						data[k++] = schar;
						spmaskon = false;
					}
					else
					{
						spmaskon = true;
						num_slash ++;
					}
				}
				else if ( spmaskon)
				{
					if ( schar == '0' )
					{
						data[k++] = (char)0;
					}
					else if ( schar == 't' )
					{
						data[k++] = '\t';
					}
					else if ( schar == 'n' )
					{
						num_slash++;
					}
					else if ( schar == 'r' )
					{
						data[k++] = '\r';
					}
					else
					{
						data[k++] = '\\';
						data[k++] = schar;
						num_slash --;
					}
					spmaskon = false;
				}
				else
				{
					data[k++] = schar;
				}
			}
			if ( spmaskon )
			{
				if ( schar == '\\' )
				{
					data[k++] = schar;
					num_slash --;
				}
			}
			// A CR ends the number and spaces pad the field to 40 characters: "12\n3" gives 3
			// characters, the CR and 36 spaces.
			index -= num_slash;
			data[k++] = (char)13;
			index ++;
			for ( ; index < 40; index++ )
			{
				data[k++] = ' ';
			}

			for ( index = 0; index < 8; index++ )
			{	
				int subindex = 0;
				for ( ; subindex < Channels.Count; subindex++)
				{
					if ( Channels[subindex].ChannelNumber == index )
						break;
				}
				if ( subindex < Channels.Count)
				{
					// The high slot normally gets the high raw threshold and, for an inverted
					// channel, the low one, since that alarm sits at high raw values. Disabled
					// slots get the markers ParsePhone reads as unset (4095 here, 0 for low); a
					// hardware channel with no entry is left unwritten.
					if ( Channels[subindex].ChannelAlarm.IsEngRawInversed == false )
					{
						if ( Channels[subindex].ChannelAlarm.IsHighAlarmEnabled )
							ish = true;
						else
							ish = false;
					}
					else
					{
						if ( Channels[subindex].ChannelAlarm.IsLowAlarmEnabled )
							ish = true;
						else
							ish = false;
					}
					if ( ish )
					{
						byte temp3;
						char temp4;
						if ( Channels[subindex].ChannelAlarm.IsEngRawInversed == false )
							temp4 = (char)Channels[subindex].ChannelAlarm.HighAlarmRaw;
						else
							temp4 = (char)Channels[subindex].ChannelAlarm.LowAlarmRaw;
						// Undoes the scaling as (raw / FactSpan) - FactZero and packs 12 bits as
						// the high 8 bits, then the low nibble shifted up: 2048 gives 0x80, 0x00.
						temp4 = (char) Math.Round( (temp4 / (Channels[subindex].FactSpan)) - Channels[subindex].FactZero );
						temp3 = (byte)(temp4 >> 4);
						data[k++] = (char)temp3;
						temp3 = (byte)(temp4 & 15);
						temp3 <<= 4;
						data[k++] = (char)temp3;
					}
					else
					{
						ushort rawMax;
						char temp1;
						rawMax = 4095;
						temp1 = (char)(rawMax >> 4);
						data[k++] = temp1;
						temp1 = (char)((rawMax & 15) << 4);

						data[k++] = (char)temp1;
					}
				}
				else
				{
					k+=2;
				}
			}
				
				
			// Low slots mirror the high ones with the roles swapped.
			for ( index = 0; index < 8; index++ )
			{
				int subindex = 0;
				for ( ; subindex < Channels.Count; subindex++)
				{
					if ( Channels[subindex].ChannelNumber == index )
						break;
				}
				if ( subindex < Channels.Count)
				{
					if ( Channels[subindex].ChannelAlarm.IsEngRawInversed == false )
					{
						if (Channels[subindex].ChannelAlarm.IsLowAlarmEnabled )
							ish = true;
						else
							ish = false;
					}
					else
					{
						if ( Channels[subindex].ChannelAlarm.IsHighAlarmEnabled )
							ish = true;
						else
							ish = false;
					}

					if ( ish )
					{
						byte temp1;
						char temp2;
						if ( Channels[subindex].ChannelAlarm.IsEngRawInversed == false )
							temp2 = (char)Channels[subindex].ChannelAlarm.LowAlarmRaw;
						else
							temp2 = (char)Channels[subindex].ChannelAlarm.HighAlarmRaw;
						temp2 = (char) Math.Round( (temp2 / Channels[subindex].FactSpan) - Channels[subindex].FactZero );
						temp1 = (byte)(temp2 >> 4);
						data[k++] = (char)temp1;
						temp1 = (byte)(temp2 & 15);
						temp1 <<= 4;
						data[k++] = (char)temp1;
					}
					else
					{
						data[k++] = (char)0;
						data[k++] = (char)0;
					}
				}
				else
				{
					k+=2;
				}
			}
			}
			catch ( Exception ex )
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " MakePhoneString", ex.Message, OutputKey._return );
			}
		}
        
		/// <summary>
		/// Make the representation of logger settings
		/// </summary>
		/// <param name="data"></param>
		private void MakeSetupString(ref char[] data)
		{
			try
			{
				double temp;
				int k = 0;
				int j;

				int ctemp;
				// Writes the layout ParseStatus reads from characters 0-119 (equations, four
				// calibration rows, descriptions), then interval, active mask, block count, flags
				// and dormant count; hardware channels with no entry get zeros.
				for ( ctemp = 0; ctemp < 8; ctemp++ )
				{
					j = 0;
					for ( ; j < Channels.Count; j++)
					{
						if (ctemp == (int)((CSRPChannel)Channels[j]).ChannelNumber)
							break;
					}
					if ( j < Channels.Count)
					{         
						data[k++] = Convert.ToChar(((CSRPChannel)Channels[j]).Equation);
					}
					else
					{
						data[k++] = (char)0;
					}
				}
				for ( ctemp = 0; ctemp < 8; ctemp++ )
				{
					j = 0;
					for ( ; j < Channels.Count; j++)
					{
						if (ctemp == ((CSRPChannel)Channels[j]).ChannelNumber)
							break;
					}
					if ( j < Channels.Count)
					{
						temp = ((CSRPChannel)Channels[j]).CalibrationLow;
						if ( ((CSRPChannel)Channels[j]).ChannelType == ChannelTypeKey.srpFlash )
						{
							// Flash channels split CalibrationLow / 6.4 into a coarse byte here
							// and a fine byte in the high row, reversing ParseStatus.
							temp =  (((CSRPChannel)Channels[j]).CalibrationLow / 6.4);
							data[k++] = Convert.ToChar(GetCalibration(temp));
						}
						else
							data[k++] = Convert.ToChar(GetCalibration(temp));
					}
					else
					{
						data[k++] = (char)0;
					}
				}
				for ( ctemp = 0; ctemp < 8; ctemp++ )
				{
					j = 0;
					for ( ; j < Channels.Count; j++)
					{
						if (ctemp == ((CSRPChannel)Channels[j]).ChannelNumber)
							break;
					}
					if ( j < Channels.Count)
					{
						data[k++] = Convert.ToChar(GetCalibration(((CSRPChannel)Channels[j]).CalibrationMid));
					}
					else
					{
						data[k++] = (char)0;
					}
				}
				for ( ctemp = 0; ctemp < 8; ctemp++ )
				{	
					j = 0;
					for ( ; j < Channels.Count; j++)
					{
						if (ctemp == ((CSRPChannel)Channels[j]).ChannelNumber)
							break;
					}
					if ( j < Channels.Count)
					{
						if ( ((CSRPChannel)Channels[j]).ChannelType == ChannelTypeKey.srpFlash )
						{
							temp =  (((CSRPChannel)Channels[j]).CalibrationLow / 6.4);
							// The fine part is the remainder after the coarse byte's value, (c -
							// 128) / 25.6 volts, scaled by 256.
							temp = ( temp - ((GetCalibration(temp) - 128) / 25.6 ) ) * 256.0;
							data[k++] =Convert.ToChar(GetCalibration(temp));
						}
						else
							data[k++] = Convert.ToChar(GetCalibration(((CSRPChannel)Channels[j]).CalibrationHigh));
					}
					else if ( m_VersionDouble == 2.3 && ctemp == 4 )
					{
						// As in ParseStatus, on 2.3 the high bytes of absent channels 4 and 5
						// carry the flash mode and flash delay.
						if ( m_IsFlashMode)
							data[k++] = (char)(1);
						else
							data[k++] = (char)(0);
					}
					else if ( m_VersionDouble == 2.3 && ctemp == 5 )
					{
						data[k++] = (char)(m_FlashDelay);
					}
					else
					{
						data[k++] = (char)0;
					}
				}
				for ( ctemp = 0; ctemp < 8; ctemp++ )
				{
					j = 0;
					for ( ; j < Channels.Count; j++)
					{
						if (ctemp == ((CSRPChannel)Channels[j]).ChannelNumber)
							break;
					}
					if ( j < Channels.Count)
					{
						data[k++] = Convert.ToChar(GetCalibration(((CSRPChannel)Channels[j]).CalibrationExt));
					}
					else
					{
						data[k++] =( (char)0 );
					}
				}
				for ( ctemp = 0; ctemp < 8; ctemp++ )
				{
					int l1 = 0;
					char[] desc;
					j = 0;
					for ( ; j < Channels.Count; j++)
					{
						if (ctemp == ((CSRPChannel)Channels[j]).ChannelNumber)
							break;
					}
					if ( j < Channels.Count)
					{
						l1 = 0;
						desc = new char[((CSRPChannel)Channels[j]).Description.Length];
						desc = ((CSRPChannel)Channels[j]).Description.ToCharArray();
						for ( int m = 0; m < desc.Length; m++ )
						{
							// A character above 191 ends the description; it is cut at 10
							// characters and padded with spaces to 10.
							if ( desc[ m ] > (char)191 ) break;

							data[k + l1] = Convert.ToChar(desc[ m ] & 255); 
							if ( ++l1 == 10 )
								break;
						}

						while (l1 < 10)
						{
							data[k + l1] = ' '; 
							l1++;
						}
						k+=10;	
					}
					else
					{
						k+=10;
					}
				}
				
				// Fast mode enforces at least 0.04 s, two ticks of 0.02 s.
				if ( m_IsFastSampleMode == true )
				{
					m_Period = .02;
					if ( SampleRate < .04)
						SampleRate = .04;
				}
				else
				{
					m_Period = 4.0; 
				}

				// The interval rounds to the nearest tick with halves going down: 10 s / 4.0 = 2.5
				// gives 2, 11 s gives 2.75 and 3.
				temp = ((double)SampleRate)/ m_Period;
				m_Interval = (ushort)temp;
				
				if ( temp >  (m_Interval + 0.5) ) m_Interval++;
				
				data[k++] = Convert.ToChar((byte)(m_Interval >>8));
				data[k++] = Convert.ToChar((byte)(m_Interval));
				
				byte ActvMask = 0;
				// One bit per active channel at its ChannelNumber.
				for ( int i = 0; i < Channels.Count; i ++ )
				{
					if ( ((CSRPChannel)Channels[i]).IsActive == true )
						ActvMask += (byte)(System.Math.Pow(2, ((CSRPChannel)Channels[i]).ChannelNumber));
				}
				
				data[k++] = Convert.ToChar(ActvMask);
				
				if ( (byte)(m_Version & 15) == 2 || (byte)(m_Version & 15) == 4 )
				{
					data[k++] = Convert.ToChar((byte)(m_NumBlocks));
				}
				else if((byte)(m_Version & 15) == 3 )
				{
					data[k++] = Convert.ToChar((byte)(m_NumBlocks));
				}
				else{

					// ingore the memory size byte if such setting is not supported in logger.
					data[k++] = (char)0;
				}

				// Flag bits as ParseStatus reads them: fast in bit 1, stop-when-full in bit 0 (in
				// fast mode only on 2.6 and 2.7); version 1 puts the block count from bit 2 up,
				// version 2 adds 0x0C, version 3 puts count bits 8-11 in the high nibble.
				m_Flag = 0;
				if ( m_IsFastSampleMode == true)
				{
					m_Flag += 2;
					if ( ((m_VersionDouble == 2.6) || (m_VersionDouble == 2.7)) 
						&& m_IsStopWhenFullMode == true)
					m_Flag += 1;
				}
				else
				{
					if ( m_IsStopWhenFullMode == true )
						m_Flag += 1;
				}
				if ( (byte)(m_Version & 15) == 1 )
					m_Flag += (byte)(m_NumBlocks << 2);
				else if ( (byte)(m_Version & 15) == 2 )
					m_Flag += 0x0c;
				else if ( (byte)(m_Version & 15) == 3 )
					m_Flag += (byte)((m_NumBlocks >> 4) & 240) ;
				data[k++] = Convert.ToChar(m_Flag);
				// Dormant = seconds until m_TimeDelayStart (local after ParseStatus, like Now) /
				// 8, big-endian: 800 s gives 100, sent as 0x00, 0x64. A past start gives 0; a
				// count above 65535 makes Convert.ToChar throw, which the catch reports.
				DateTime startTime = DateTime.Now;
				char dormant;
				if ( startTime >= m_TimeDelayStart)
				{
					dormant = (char)0;
				}
				else
				{
					long delaySeconds = (long)((m_TimeDelayStart.Ticks - startTime.Ticks)/1.0E7);
					dormant = Convert.ToChar(delaySeconds / 8);
				}

				data[k++] = Convert.ToChar(dormant / 256) ;
				data[k++] = Convert.ToChar((byte)(dormant)) ;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " MakeSetupString", ex.Message, OutputKey._return );
			}
		}

		string ReplaceXML(string str)
		{
			if ( str == null ) return str;
			if (str.Length == 0 ) return str;
			// & is replaced first so the ampersands of the later entities are not escaped again.
			string[] Patterns ={ "&", "<", ">", "\"", "'" };
			string[] Replaces ={ "&amp;", "&lt;", "&gt;", "&quot;", "&apos;" };
			for ( int i = 0; i < Patterns.Length;i++)
			{
				str = str.Replace(Patterns[i], Replaces[i]);
			}
			return str;
		}

		private void ConfigureHelp()
		{
			try
			{
				// Help file path from resources; a non-empty HelpTag resource replaces the default
				// topic.
				m_HelpProvider.HelpNamespace = Preferences.PathToHelpFiles() + RM.GetString("HelpFile",CI);
				ConfigureHelpTag();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " ConfigureHelp",ex.Message,OutputKey._return);
			}
		}
  
		private void ConfigureHelpTag()
		{
			try
			{
				string tagFromRM = RM.GetString("HelpTag",CI);
				if ( tagFromRM != null && tagFromRM.Length > 0)
					m_HelpTag = tagFromRM;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " ConfigureHelp",ex.Message,OutputKey._return);
			}
		}
  
		private void ConfigureHelp( int loggerType) 
		{
			OleDbCommand myCommand = new OleDbCommand();
			try
			{
				myCommand.Connection = Preferences.PrefsSingleton.OpenConnection();
				String helpFileString = "";
				String helpTagString = "";
				// A row for the model overrides the help file (only if that file exists) and the
				// topic (if non-empty).
				myCommand.CommandText = "SELECT * FROM tbl_logger WHERE tbl_logger.LOGGER_ID=" + loggerType;
				OleDbDataReader myReader = myCommand.ExecuteReader();
				if ( myReader.HasRows )
				{
					myReader.Read();
					if ( SetTextByOrdinal(ref helpFileString,"LOGGER_HELP",myReader))
					{
						helpFileString = Preferences.PathToHelpFiles() + helpFileString;
						if (System.IO.File.Exists(helpFileString))
						{
							m_HelpProvider.HelpNamespace = helpFileString;
						}
					}
					if ( SetTextByOrdinal(ref helpTagString, "LOGGER_HELPTAG",myReader))
					{
						m_HelpTag = helpTagString;
					}
				}
				myReader.Close();
			}
			catch ( Exception ex )
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " ConfigureHelp", ex.Message, OutputKey._return );
			}
			finally
			{
				myCommand.Connection.Close();
				myCommand.Connection.Dispose();
			}			
		}

		private bool SetTextByOrdinal(ref string setText, string setOrdinal,OleDbDataReader setDataReader)
		{
			bool ret = false;
			try
			{
				// A missing column or a non-string value returns false quietly; other errors are
				// prompted.
				string temp=setDataReader.GetString( setDataReader.GetOrdinal(setOrdinal) );
				if ( temp != null && temp.Length > 0 )
				{
					setText = temp;
					ret = true;
				}
			}
			catch( IndexOutOfRangeException ) // oridinal not found
			{
			}
			catch( InvalidCastException ) // valie has wrong type
			{
			}
			catch( Exception ex )
			{
				Preferences.PrefsSingleton.PromptMsg( LoggerName + " SetTextByOrdinal", ex.Message +", "+ex.Source +", "+ex.StackTrace +", "+ ex.InnerException , OutputKey._return );
			}
			return ret;
		}
		#endregion Private Methods

		#endregion Methods
	}
}
