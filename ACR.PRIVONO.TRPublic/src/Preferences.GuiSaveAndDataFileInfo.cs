/*
 * Keeps the user-interface settings held in OlympiaUIPreferences and reads summary details from
 * logger data files. The two SetGuiPreference overloads apply one named setting at a time, and
 * SaveGuiPreferences writes all settings to an XML file under the same element names and integer
 * codes. GetDataFileInfo picks a reader by file extension, and each reader fills StruDLFTRWInfo
 * with a graph title and a list of loggers with their channels. A GPW file names other TRW files
 * and reads them back through GetDataFileInfo, merging their loggers. Settings errors are reported
 * through PromptErrorMsg, while data-file errors mostly end in a false result.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using C1.Win.C1Command;

namespace ACR.PRIVONO.TRPublic {
	public partial class Preferences {
		#region Methods

		/// <summary>
		/// Applies one integer-valued setting to OlympiaUIPreferences, using the element name
		/// written by SaveGuiPreferences. Enum settings are cast straight from the stored integer,
		/// so a value outside the enum's members is kept as is and not rejected. An unknown name
		/// changes nothing, but the name and value are still logged as diagnostic output.
		/// </summary>
		private void SetGuiPreference ( string nodeName, int nodeValue ) {
			try {
				switch ( nodeName ) {
				case "AppMode":
					OlympiaUIPreferences.AppMode = ( AppModeKey ) nodeValue;
					break;
				case "SkinSetting":
					OlympiaUIPreferences.SkinSetting = ( SkinKey ) nodeValue;
					break;
				case "LookAndFeel":
					OlympiaUIPreferences.LookAndFeel = ( LookAndFeelEnum ) nodeValue;
					break;
				case "RecentFiles":
					OlympiaUIPreferences.NumberRecentFiles = nodeValue;
					break;
				case "ToolbarStyle":
					OlympiaUIPreferences.ToolbarStyle = ( ToolBarStylesEnum ) nodeValue;
					break;
				case "ToolbarSize":
					OlympiaUIPreferences.ToolbarSize = ( ToolBarSizeEnum ) nodeValue;
					break;
				case "ShortcutsBarIndex":
					OlympiaUIPreferences.ShortcutsBarIndex = ( ShortcutsBarKey ) nodeValue;
					break;
				case "ShortcutsBarLastIndex":
					OlympiaUIPreferences.ShortcutsBarLastIndex = ( ShortcutsBarKey ) nodeValue;
					break;
				case "MessageLogIndex":
					OlympiaUIPreferences.MessageLogIndex = ( MessageLogKey ) nodeValue;
					break;
				case "MessageLogLastIndex":
					OlympiaUIPreferences.MessageLogLastIndex = ( MessageLogKey ) nodeValue;
					break;
				case "DockLeftMinimum":
					OlympiaUIPreferences.DockLeftMinimum = nodeValue;
					break;
				case "DockBottomMinimum":
					OlympiaUIPreferences.DockBottomMinimum = nodeValue;
					break;
				case "DockRightMinimum":
					OlympiaUIPreferences.DockRightMinimum = nodeValue;
					break;
				case "DockLeft":
					OlympiaUIPreferences.DockLeft = nodeValue;
					break;
				case "DockBottom":
					OlympiaUIPreferences.DockBottom = nodeValue;
					break;
				case "DockRight":
					OlympiaUIPreferences.DockRight = nodeValue;
					break;
				case "WindowState":
					OlympiaUIPreferences.WindowState = ( FormWindowState ) nodeValue;
					break;
				case "WindowWidth":
					OlympiaUIPreferences.Width = nodeValue;
					break;
				case "WindowHeight":
					OlympiaUIPreferences.Height = nodeValue;
					break;
				case "WindowLeft":
					OlympiaUIPreferences.Left = nodeValue;
					break;
				case "WindowTop":
					OlympiaUIPreferences.Top = nodeValue;
					break;
				case "GraphWindowState":
					OlympiaUIPreferences.GraphWindowState = ( FormWindowState ) nodeValue;
					break;
				case "GraphWindowWidth":
					OlympiaUIPreferences.GraphWidth = nodeValue;
					break;
				case "GraphWindowHeight":
					OlympiaUIPreferences.GraphHeight = nodeValue;
					break;
				case "GraphWindowLeft":
					OlympiaUIPreferences.GraphLeft = nodeValue;
					break;
				case "GraphWindowTop":
					OlympiaUIPreferences.GraphTop = nodeValue;
					break;
				case "ToolBarStateMainFile":
					OlympiaUIPreferences.ToolBarStateMainFile = ( ToolBarStateKey ) nodeValue;
					break;
				case "ToolBarStateMainEdit":
					OlympiaUIPreferences.ToolBarStateMainEdit = ( ToolBarStateKey ) nodeValue;
					break;
				case "ToolBarStateMainView":
					OlympiaUIPreferences.ToolBarStateMainView = ( ToolBarStateKey ) nodeValue;
					break;
				case "ToolBarStateMainTools":
					OlympiaUIPreferences.ToolBarStateMainTools = ( ToolBarStateKey ) nodeValue;
					break;
				case "ToolBarStateMainEquations":
					OlympiaUIPreferences.ToolBarStateMainEquations = ( ToolBarStateKey ) nodeValue;
					break;
				case "ToolBarStateMainHelp":
					OlympiaUIPreferences.ToolBarStateMainHelp = ( ToolBarStateKey ) nodeValue;
					break;
				}
				// Runs after the switch for every name, matched or not, so each value read can be
				// traced in the diagnostic log.
				this.PromptMsg ( nodeName, nodeValue.ToString (), OutputKey.DiagnosticOutput );
			}
			catch ( System.Exception Ex ) {
				this.PromptErrorMsg ( Ex, System.Reflection.MethodBase.GetCurrentMethod ().Name,
					System.Reflection.MethodBase.GetCurrentMethod ().DeclaringType.Name,
					OutputKey.ErrorOutput, true, false );
			}
		}
		/// <summary>
		/// Applies one string-valued setting. When isRecentFiles is true, the name is ignored and
		/// the value is added to the end of RecentFileList, so the caller must pass entries in the
		/// order they should appear. Otherwise only "DataFolder" is recognised.
		/// </summary>
		private void SetGuiPreference ( string nodeName, string nodeValue, bool isRecentFiles ) {
			try {
				if ( isRecentFiles ) {
					OlympiaUIPreferences.RecentFileList.Add ( nodeValue );
				}
				else {
					switch ( nodeName ) {
					case "DataFolder":
						// An empty or null folder leaves the current DataFolder unchanged, so a
						// blank element in the file cannot clear it.
						if ( nodeValue != null && nodeValue.Length > 0 ) {
							OlympiaUIPreferences.DataFolder = nodeValue;
						}
						break;
					}
				}
				this.PromptMsg ( nodeName, nodeValue.ToString (), OutputKey.DiagnosticOutput );
			}
			catch ( System.Exception Ex ) {
				this.PromptErrorMsg ( Ex, System.Reflection.MethodBase.GetCurrentMethod ().Name,
					System.Reflection.MethodBase.GetCurrentMethod ().DeclaringType.Name,
					OutputKey.ErrorOutput, true, false );
			}
		}
		/// <summary>
		/// Writes every setting as a child of one appConfig element, replacing the file named by
		/// OlympiaXmlFileName. Enums are written as their integer codes, so the int overload of
		/// SetGuiPreference can cast them back. Flags are written with ToString, giving "True" or
		/// "False". On any error the message goes to PromptErrorMsg and nothing is returned to the
		/// caller.
		/// </summary>
		public void SaveGuiPreferences () {
			// Make xml file.
			string Filename = OlympiaXmlFileName ();
			try {
				// A null encoding makes XmlTextWriter write UTF-8 with no encoding attribute.
				XmlTextWriter w = new XmlTextWriter ( Filename, null );
				w.Formatting = Formatting.Indented;
				w.WriteStartElement ( "appConfig" );

				w.WriteElementString ( "AppMode", (int)(OlympiaUIPreferences.AppMode) + "" );
				w.WriteElementString ( "GraphList", OlympiaUIPreferences.GraphList.ToString () );
				w.WriteElementString ( "Tooltips", OlympiaUIPreferences.Tooltips.ToString () );
				w.WriteElementString ( "PartialBackup", OlympiaUIPreferences.PartialBackup.ToString () );
				w.WriteElementString ( "OpenGraphAfterDownload", OlympiaUIPreferences.OpenGraph.ToString () );
				w.WriteElementString ( "AutoScanConnections", OlympiaUIPreferences.AutoScanConnections.ToString () );
				w.WriteElementString ( "SkinSetting", (int)(OlympiaUIPreferences.SkinSetting) + "" );
				w.WriteElementString ( "RealtimeOnTop", OlympiaUIPreferences.RealtimeOnTop.ToString () );
				w.WriteElementString ( "SingleRealtime", OlympiaUIPreferences.SingleRealtime.ToString () );
				w.WriteElementString ( "ShowRealtimeAlarms", OlympiaUIPreferences.ShowRealtimeAlarms.ToString () );
				w.WriteElementString ( "SubUnitParentheses", OlympiaUIPreferences.SubUnitParentheses.ToString () );
				w.WriteElementString ( "UseChannelNums", OlympiaUIPreferences.UseChannelNums.ToString () );
				w.WriteElementString ( "LookAndFeel", (int)(OlympiaUIPreferences.LookAndFeel) + "" );
				w.WriteElementString ( "RecentFiles", OlympiaUIPreferences.NumberRecentFiles + "" );
				w.WriteElementString ( "ToolbarStyle", (int)(OlympiaUIPreferences.ToolbarStyle) + "" );
				w.WriteElementString ( "ToolbarSize", (int)(OlympiaUIPreferences.ToolbarSize) + "" );
				w.WriteElementString ( "ShortcutsExplorer", OlympiaUIPreferences.ShortcutsExplorer.ToString () );
				w.WriteElementString ( "ShortcutsConnections", OlympiaUIPreferences.ShortcutsConnections.ToString () );
				w.WriteElementString ( "ShortcutsSites", OlympiaUIPreferences.ShortcutsSites.ToString () );
				w.WriteElementString ( "ShortcutsData", OlympiaUIPreferences.ShortcutsData.ToString () );
				w.WriteElementString ( "ShortcutsDesktop", OlympiaUIPreferences.ShortcutsDesktop.ToString () );
				w.WriteElementString ( "ShortcutsBarIndex", (int)(OlympiaUIPreferences.ShortcutsBarIndex) + "" );
				w.WriteElementString ( "ShortcutsBarLastIndex", (int)(OlympiaUIPreferences.ShortcutsBarLastIndex) + "" );
				w.WriteElementString ( "MessagesStatus", OlympiaUIPreferences.MessagesStatus.ToString () );
				w.WriteElementString ( "MessagesDiagnostic", OlympiaUIPreferences.MessagesDiagnostic.ToString () );
				w.WriteElementString ( "MessageLogIndex", (int)(OlympiaUIPreferences.MessageLogIndex) + "" );
				w.WriteElementString ( "MessageLogLastIndex", (int)(OlympiaUIPreferences.MessageLogLastIndex) + "" );
				// DataFolder is written as raw text, and when it is read back an empty value is
				// skipped.
				w.WriteElementString ( "DataFolder", OlympiaUIPreferences.DataFolder );
				w.WriteElementString ( "StatusbarMain", OlympiaUIPreferences.StatusBarMain.ToString () );
				w.WriteElementString ( "StatusbarGraph", OlympiaUIPreferences.StatusBarGraph.ToString () );
				w.WriteElementString ( "DockLeftMinimum", OlympiaUIPreferences.DockLeftMinimum.ToString () );
				w.WriteElementString ( "DockBottomMinimum", OlympiaUIPreferences.DockBottomMinimum.ToString () );
				w.WriteElementString ( "DockRightMinimum", OlympiaUIPreferences.DockRightMinimum.ToString () );
				w.WriteElementString ( "DockLeft", OlympiaUIPreferences.DockLeft.ToString () );
				w.WriteElementString ( "DockBottom", OlympiaUIPreferences.DockBottom.ToString () );
				w.WriteElementString ( "DockRight", OlympiaUIPreferences.DockRight.ToString () );
				w.WriteElementString ( "WindowState", (int)(OlympiaUIPreferences.WindowState) + "" );
				w.WriteElementString ( "WindowWidth", OlympiaUIPreferences.Width.ToString () );
				w.WriteElementString ( "WindowHeight", OlympiaUIPreferences.Height.ToString () );
				w.WriteElementString ( "WindowLeft", OlympiaUIPreferences.Left.ToString () );
				w.WriteElementString ( "WindowTop", OlympiaUIPreferences.Top.ToString () );
				w.WriteElementString ( "GraphWindowState", (int)(OlympiaUIPreferences.GraphWindowState) + "" );
				w.WriteElementString ( "GraphWindowWidth", OlympiaUIPreferences.GraphWidth.ToString () );
				w.WriteElementString ( "GraphWindowHeight", OlympiaUIPreferences.GraphHeight.ToString () );
				w.WriteElementString ( "GraphWindowLeft", OlympiaUIPreferences.GraphLeft.ToString () );
				w.WriteElementString ( "GraphWindowTop", OlympiaUIPreferences.GraphTop.ToString () );
				w.WriteElementString ( "ToolBarStateMainFile", (int)OlympiaUIPreferences.ToolBarStateMainFile + "" );
				w.WriteElementString ( "ToolBarStateMainEdit", (int)OlympiaUIPreferences.ToolBarStateMainEdit + "" );
				w.WriteElementString ( "ToolBarStateMainView", (int)OlympiaUIPreferences.ToolBarStateMainView + "" );
				w.WriteElementString ( "ToolBarStateMainTools", (int)OlympiaUIPreferences.ToolBarStateMainTools + "" );
				w.WriteElementString ( "ToolBarStateMainEquations", (int)OlympiaUIPreferences.ToolBarStateMainEquations + "" );
				w.WriteElementString ( "ToolBarStateMainHelp", (int)OlympiaUIPreferences.ToolBarStateMainHelp + "" );
				// LastFiles holds the recent-file entries. It is nested inside appConfig and
				// closed before it.
				w.WriteStartElement ( "LastFiles" );

				int i;
				string Value;
				// Exactly five entries, File0 to File4, are always written. Missing entries are
				// written as empty strings, and list items past the fifth are dropped. For
				// example, with two recent files, File2, File3 and File4 are empty.
				for ( i = 0; i < 5; i++ ) {
					Value = "";
					if ( i < OlympiaUIPreferences.RecentFileList.Count ) {
						Value = ( string ) OlympiaUIPreferences.RecentFileList [i];
					}
					w.WriteElementString ( "File" + i, Value );
				}
				// The first WriteEndElement closes LastFiles and the second closes appConfig. Both
				// are needed before Flush and Close for the document to be well formed.
				w.WriteEndElement ();
				w.WriteEndElement ();
				w.Flush ();
				w.Close ();
			} catch ( System.Exception Ex ) {
				this.PromptErrorMsg ( Ex, System.Reflection.MethodBase.GetCurrentMethod ().Name,
					System.Reflection.MethodBase.GetCurrentMethod ().DeclaringType.Name,
					OutputKey.ErrorOutput, true, false );
			}
		}
		/// <summary>
		/// Reads summary details of a data file into DLFTRWStruct, which is always set to a new
		/// instance, even when the call fails. The reader is chosen by the last four characters of
		/// the upper-cased name, so ".dlf" and ".DLF" are treated alike. It returns false for an
		/// unknown extension, and for a name shorter than four characters, since Substring then
		/// throws. Each reader receives ret by reference and sets it to false on its own failure.
		/// </summary>
		public bool GetDataFileInfo ( string Filename, out StruDLFTRWInfo DLFTRWStruct ) {
			bool ret = true;
			DLFTRWStruct = new StruDLFTRWInfo ();

			try {
				string Upper = Filename.ToUpper ();
				if ( Upper.Substring ( Upper.Length - 4, 4 ) == ".DLF" ) {
					GetDataFileInfoDLF ( Filename, ref DLFTRWStruct, ref ret );
				}
				else if ( Upper.Substring ( Upper.Length - 4, 4 ) == ".TRW" || Upper.Substring ( Upper.Length - 4, 4 ) == ".DTR" ) {
					GetDataFileInfoTRW ( Filename, ref DLFTRWStruct, ref ret );
				}
				else if ( Upper.Substring ( Upper.Length - 4, 4 ) == ".GPW" ) {
					GetDataFileInfoGPW ( Filename, ref DLFTRWStruct, ref ret );
				}
				else if ( Upper.Substring ( Upper.Length - 4, 4 ) == ".SMT" ) {
					GetDataFileInfoSMT ( Filename, ref DLFTRWStruct, ref ret );
				}
				else if ( Upper.Substring ( Upper.Length - 4, 4 ) == ".DTA" ) {
					GetDataFileInfoDTA ( Filename, ref DLFTRWStruct, ref ret );
				}
				else {
					ret = false;
				}
			}
			catch ( System.Exception ) {
				ret = false;
			}

			return ret;
		}
		/// <summary>
		/// Opens the DLF file as a Jet database and loads four tables into one DataSet. Every
		/// column is cast directly to its expected type, so a DBNull value, a type that does not
		/// match, or an empty Information or Graph table throws and sets ret to false.
		/// </summary>
		private void GetDataFileInfoDLF ( string Filename, ref StruDLFTRWInfo DLFTRWStruct, ref bool ret ) {
			try {
				float FileVersion = 0;

				// Set up connection to access using OLE
				OleDbConnection Conn = new OleDbConnection ();
				Conn.ConnectionString = "Provider=" + "Microsoft.Jet.OLEDB.4.0" + ";Data Source=" + Filename
					+ ";Jet OLEDB:Database Password=" + "DB_PASSWORD_PLACEHOLDER";

				// Open connection
				Conn.Open ();

				// Fill dataset with DLF Data
				DataSet Ds = new DataSet ();

				OleDbDataAdapter InformationAdapter = new OleDbDataAdapter (
					"Select * " +
					"from TBL_Information;", Conn );
				InformationAdapter.Fill ( Ds, "TBL_Information" );

				OleDbDataAdapter LoggersAdapter = new OleDbDataAdapter (
					"Select * " +
					"from TBL_Loggers;", Conn );
				LoggersAdapter.Fill ( Ds, "TBL_Loggers" );

				OleDbDataAdapter ChannelAdapter = new OleDbDataAdapter (
					"Select * " +
					"from TBL_Channels;", Conn );
				ChannelAdapter.Fill ( Ds, "TBL_Channels" );

				OleDbDataAdapter GraphAdapter = new OleDbDataAdapter (
					"Select * " +
					"from TBL_Graph;", Conn );
				GraphAdapter.Fill ( Ds, "TBL_Graph" );

				DataRow InformationRow = Ds.Tables [ "TBL_Information" ].Rows [ 0 ];
				// Only the first Information row is used. Its version decides below whether logger
				// times are converted.
				FileVersion = ( Single ) InformationRow [ "INF_Version" ];

				// Merge the Graph Title
				DataRow GraphRow = Ds.Tables [ "TBL_Graph" ].Rows [ 0 ];
				DLFTRWStruct.GraphTitle = ( String ) GraphRow [ "GRA_MainTitle" ];

				// Merge the Loggers and Channels
				DLFTRWStruct.Loggers = new ArrayList ();
				for ( int i = 0; i < Ds.Tables [ "TBL_Loggers" ].Rows.Count; i++ ) {
					StruDLFTRWInfo.StruDLFTRWLogger Logger;
					Logger = new StruDLFTRWInfo.StruDLFTRWLogger ();
					DataRow LoggerRow = Ds.Tables [ "TBL_Loggers" ].Rows [ i ];
					Logger.SerialNumber = ( int ) LoggerRow [ "LOG_SerialNumber" ];
					Logger.Description = ( String ) LoggerRow [ "LOG_Name" ];
					Logger.StartTime = ( DateTime ) LoggerRow [ "LOG_StartTime" ];
					Logger.EndTime = ( DateTime ) LoggerRow [ "LOG_EndTime" ];
					// Files older than version 1.4 have their logger times converted from local
					// time to UTC. Version 1.4 and later keep the times exactly as stored.
					if ( FileVersion < 1.4f ) {
						Logger.StartTime = Logger.StartTime.ToUniversalTime ();
						Logger.EndTime = Logger.EndTime.ToUniversalTime ();
					}
					Logger.Samples = ( int ) LoggerRow [ "LOG_Samples" ];
					Logger.SampleRate = ( float ) LoggerRow [ "LOG_SampleRate" ];
					Logger.Channels = new ArrayList ();

					// Every channel row is checked against every logger, so the work grows with
					// loggers times channels.
					for ( int j = 0; j < Ds.Tables [ "TBL_Channels" ].Rows.Count; j++ ) {
						DataRow ChannelRow = Ds.Tables [ "TBL_Channels" ].Rows [ j ];

						// CHA_LoggerNumber is matched against the zero-based position of the
						// logger row in TBL_Loggers, not against its serial number. For example,
						// channels with logger number 1 go to the second logger row.
						if ( ( ( int ) ChannelRow [ "CHA_LoggerNumber" ] ) == i ) {
							StruDLFTRWInfo.StruDLFTRWLogger.StruDLFTRWChannels Channel;
							Channel = new StruDLFTRWInfo.StruDLFTRWLogger.StruDLFTRWChannels ();
							Channel.ChannelNumber = ( int ) ChannelRow [ "CHA_Number" ];
							Channel.ChannelDescription = ( String ) ChannelRow [ "CHA_Description" ];
							Logger.Channels.Add ( Channel );
						}
					}
					Logger.Channels.TrimToSize ();
					DLFTRWStruct.Loggers.Add ( Logger );
				}
				DLFTRWStruct.Loggers.TrimToSize ();

				// Close connection to OLE
				Conn.Close ();
				// Disposal runs only after a successful read, once the connection has been closed.
				Ds.Dispose ();
				GraphAdapter.Dispose ();
				LoggersAdapter.Dispose ();
				ChannelAdapter.Dispose ();
				InformationAdapter.Dispose ();
			}
			catch ( System.Exception ) {
				ret = false;
			}
		}
		/// <summary>
		/// Reads one logger from a fixed-layout TRW or DTR binary file. With ISO-8859-1 encoding,
		/// each ReadChar takes one byte. The header fields and skips add up to 96 bytes, and each
		/// channel record is 100 bytes (1 + 23 + 4 + 72). Channel records therefore run one after
		/// another from offset 96, so channel 2 starts at byte 296.
		/// </summary>
		private void GetDataFileInfoTRW ( string Filename, ref StruDLFTRWInfo DLFTRWStruct, ref bool ret ) {
			try {
				StringBuilder StringOfStuff = new StringBuilder ();
				BinaryReader br = new BinaryReader ( File.OpenRead ( Filename ), Encoding.GetEncoding ( "iso-8859-1" ) );
				DLFTRWStruct.Loggers = new ArrayList ();
				StruDLFTRWInfo.StruDLFTRWLogger Logger;
				Logger = new StruDLFTRWInfo.StruDLFTRWLogger ();
				br.BaseStream.Position += 16;			//Logger.EPROMName
				Logger.SerialNumber = br.ReadInt32 ();					// Serial Number
				br.BaseStream.Position += 8;				// Logger.EPROMSerialNumber, Logger.TotalSamples
				// Both dates are stored as OLE automation doubles and are then treated as local
				// time and converted to UTC.
				Logger.StartTime = DateTime.FromOADate ( br.ReadDouble () );		// Start Date
				Logger.EndTime = DateTime.FromOADate ( br.ReadDouble () );		// End Date
				Logger.StartTime = Logger.StartTime.ToUniversalTime ();
				Logger.EndTime = Logger.EndTime.ToUniversalTime ();
				Logger.Samples = ( int ) br.ReadUInt32 ();				// Samples
				Logger.Description = "";
				UInt32 GraphTitleIndex = br.ReadUInt32 ();				// Index for Graph Title
				int MinsPerSR = br.ReadInt32 ();
				Double RdgPerSR = br.ReadDouble ();
				// The stored rate is the product of two header values. For example, 2.0 readings
				// and 5 minutes give a SampleRate of 10.
				Logger.SampleRate = ( float ) ( RdgPerSR * MinsPerSR );
				UInt16 NoOfChannels = br.ReadUInt16 ();
				br.BaseStream.Position += 30;				// Logger.LoggerStatus, Logger.IndexOfRTSet, Logger.StatusFlags
				// Logger.CalculationBits, Logger.Free (various)
				// Logger.Status through Logger.Active (various) 
				// are all before Logger.ChannelID
				Logger.Channels = new ArrayList ();
				// After reading a record's fixed fields, the reader jumps to that channel's
				// description and then comes back. It leaves the position at the start of the next
				// record.
				for ( uint i = 0; i < NoOfChannels; i++ ) {
					StruDLFTRWInfo.StruDLFTRWLogger.StruDLFTRWChannels Channel;
					Channel = new StruDLFTRWInfo.StruDLFTRWLogger.StruDLFTRWChannels ();
					Channel.ChannelNumber = br.ReadByte ();				// Channel
					br.BaseStream.Position += 23;			// Channel.InUse through Channel.Free
					UInt32 ChannelDescriptionIndex = br.ReadUInt32 ();		// Channel Description Index
					br.BaseStream.Position += 72;
					// The position is saved here so it can be restored after reading the
					// description. Without this, the next ReadByte would read from inside the
					// string area.
					long TempPosition = br.BaseStream.Position;
					br.BaseStream.Position = ChannelDescriptionIndex;
					if ( StringOfStuff.Length > 0 ) {
						StringOfStuff.Remove ( 0, StringOfStuff.Length );
					}
					br.BaseStream.Position = ChannelDescriptionIndex;
					// Characters are read until the next byte is zero. Because this is a do-while
					// loop, one character is always taken first, even when the string is empty.
					do {
						StringOfStuff.Append ( br.ReadChar () );
					} while ( br.PeekChar () != 0 );
					Channel.ChannelDescription = StringOfStuff.ToString ();
					br.BaseStream.Position = TempPosition;
					Logger.Channels.Add ( Channel );
				}
				Logger.Channels.TrimToSize ();
				DLFTRWStruct.Loggers.Add ( Logger );
				DLFTRWStruct.Loggers.TrimToSize ();
				// The graph title is read last, from the offset stored in the header. Zero
				// characters are left out of this string, unlike in the channel descriptions.
				br.BaseStream.Position = GraphTitleIndex;
				if ( StringOfStuff.Length > 0 ) {
					StringOfStuff.Remove ( 0, StringOfStuff.Length );
				}
				do {
					char UnicodeChar = br.ReadChar ();
					if ( UnicodeChar != 0 ) {
						StringOfStuff.Append ( UnicodeChar );
					}
				} while ( br.PeekChar () != 0 );
				DLFTRWStruct.GraphTitle = StringOfStuff.ToString ();
				br.Close ();
			}
			catch ( System.Exception ) {
				ret = false;
			}
		}
		/// <summary>
		/// Reads a GPW file that lists TRW files by folder and name, then reads each listed file
		/// through GetDataFileInfo and merges the results. The header length depends on the first
		/// Int16. When it is zero, the name list starts at offset 15 (2 + 13). Otherwise it starts
		/// at 50 plus the length of an embedded block. For example, a block length of 10 puts the
		/// list at offset 60.
		/// </summary>
		private void GetDataFileInfoGPW ( string Filename, ref StruDLFTRWInfo DLFTRWStruct, ref bool ret ) {
			try {
				BinaryReader br = new BinaryReader ( File.OpenRead ( Filename ), Encoding.GetEncoding ( "iso-8859-1" ) );
				Int16 Num1 = br.ReadInt16 ();
				Int32 SizeofString;
				if ( Num1 == 0 ) {
					br.BaseStream.Position += ( 13 );
				}
				else {
					br.ReadDouble ();
					br.ReadDouble ();
					br.BaseStream.Position += ( 4 );
					// A length stored in the file gives how many bytes of the variable-length
					// block to skip.
					SizeofString = br.ReadInt16 ();
					br.BaseStream.Position += ( SizeofString );
					br.BaseStream.Position += ( 6 );
					br.BaseStream.Position += ( 20 );
				}
				String PathOfTRWs = "";
				String NamesOfTRWs = "";
				String LongString = ReadStringFromLegacyFile ( ref br );
				// The text before the first carriage return is the folder, and the rest is the
				// list of names. Text with no carriage return makes Substring throw, which sets
				// ret to false.
				PathOfTRWs = LongString.Substring ( 0, LongString.IndexOf ( '\r' ) );
				NamesOfTRWs = LongString.Substring ( LongString.IndexOf ( '\r' ) + 1 );
				if ( PathOfTRWs.Length > 0 ) {
					// A trailing backslash is removed because one is added again when the full
					// path is built below. This keeps the separator from being doubled.
					if ( PathOfTRWs.LastIndexOf ( '\\' ) == PathOfTRWs.Length - 1 ) {
						PathOfTRWs = PathOfTRWs.Remove ( PathOfTRWs.Length - 1, 1 );
					}
				}
				String[] PossibleTRWs = NamesOfTRWs.Split ( '\r' );
				for ( int i = 0; i < PossibleTRWs.Length; i++ ) {
					// Anything after ".TRW" on a line is cut off, and each name is made into a
					// full path in the linked folder.
					// The ".TRW" search compares an upper-cased copy: the name is kept as stored.
					int Pos = PossibleTRWs [ i ].ToUpper ().IndexOf ( ".TRW" ) + 4;
					// For example, "Run1.trw notes" becomes "Run1.trw", which is then joined to
					// the folder. The original letter case is kept.
					PossibleTRWs [ i ] = PossibleTRWs [ i ].Substring ( 0, Pos );
					PossibleTRWs [ i ] = PathOfTRWs + "\\" + PossibleTRWs [ i ];
				}
				DLFTRWStruct.Loggers = new ArrayList ();
				bool AllFound = true;
				for ( int k = 0; k < PossibleTRWs.Length; k++ ) {
					// Each listed file that exists is read recursively as a TRW file. A file that
					// exists but fails to read is skipped, and the GPW result stays true.
					if ( File.Exists ( PossibleTRWs [ k ] ) ) {
						StruDLFTRWInfo DLFTRWStruct2;
						if ( GetDataFileInfo ( PossibleTRWs [ k ], out DLFTRWStruct2 ) ) {
							// Titles from the linked files are joined with spaces, and Trim
							// removes the leading space added before the first title.
							DLFTRWStruct.GraphTitle = DLFTRWStruct.GraphTitle + " " + DLFTRWStruct2.GraphTitle;
							DLFTRWStruct.GraphTitle = DLFTRWStruct.GraphTitle.Trim ();
							for ( int j = 0; j < DLFTRWStruct2.Loggers.Count; j++ ) {
								DLFTRWStruct.Loggers.Add ( ( StruDLFTRWInfo.StruDLFTRWLogger ) DLFTRWStruct2.Loggers [ j ] );
							}
						}
					}
					else {
						AllFound = false;
					}
				}
				// Only files that do not exist trigger the localised "TRWMissing" text added to
				// the end of the title. Files that exist but fail to read do not.
				if ( !AllFound ) {
					DLFTRWStruct.GraphTitle = DLFTRWStruct.GraphTitle + Preferences.RM.GetString ( "TRWMissing", Preferences.CI );
				}
				br.Close ();
			}
			catch ( System.Exception ) {
				ret = false;
			}
		}
		/// <summary>
		/// Reads one logger with a single channel, numbered 0, from fixed offsets in an SMT file.
		/// Names are read one byte at a time and stop at a zero byte or after MAXGRAPHLINES bytes.
		/// The using block closes the reader, and errors are reported through PrefsSingleton as
		/// well as setting ret to false.
		/// </summary>
		private void GetDataFileInfoSMT ( string Filename, ref StruDLFTRWInfo DLFTRWStruct, ref bool ret ) {
			try {
				using ( BinaryReader br = new BinaryReader ( File.OpenRead ( Filename ) ) ) {
					StruDLFTRWInfo.StruDLFTRWLogger Logger;
					Logger = new StruDLFTRWInfo.StruDLFTRWLogger ();
					DLFTRWStruct.Loggers = new ArrayList ();
					StringBuilder StringOfStuff = new StringBuilder ( MAXGRAPHLINES );

					//Logger Name/Description
					br.BaseStream.Position = 297;
					for ( int i = 0; i < MAXGRAPHLINES; i++ ) {
						if ( br.PeekChar () == 0 ) {
							break;
						}
						StringOfStuff.Append ( Convert.ToChar ( br.ReadByte () ) );
					}
					Logger.Description = StringOfStuff.ToString ().Trim ();
					// The serial number is taken from the description text, which therefore has to
					// be read first.
					Logger.SerialNumber = ParseSerialNumberFromSMTDTA ( Logger.Description );

					// The two dates, the rate and the sample count sit one after another from
					// offset 345. The rate is at 361 and the count at 369.
					br.BaseStream.Position = 345;
					Logger.StartTime = ( DateTime.FromOADate ( br.ReadDouble () ) ).ToUniversalTime ();
					Logger.EndTime = ( DateTime.FromOADate ( br.ReadDouble () ) ).ToUniversalTime ();
					// The rate is stored in days and multiplied by 86400. For example, a stored
					// value of 1/1440 (one minute) gives 60.
					Logger.SampleRate = ( float ) ( br.ReadDouble () * ( 1440.0 * 60.0 ) );		//Sample Rate in Days
					Logger.Samples = br.ReadInt32 ();

					StruDLFTRWInfo.StruDLFTRWLogger.StruDLFTRWChannels Channel;
					Channel = new StruDLFTRWInfo.StruDLFTRWLogger.StruDLFTRWChannels ();
					Channel.ChannelNumber = 0;
					br.BaseStream.Position = 416;
					StringOfStuff = new StringBuilder ( MAXGRAPHLINES );
					for ( int i = 0; i < MAXGRAPHLINES; i++ ) {
						if ( br.PeekChar () == 0 ) {
							break;
						}
						StringOfStuff.Append ( Convert.ToChar ( br.ReadByte () ) );
					}
					Channel.ChannelDescription = StringOfStuff.ToString ().Trim ();
					Logger.Channels = new ArrayList ();
					Logger.Channels.Add ( Channel );
					Logger.Channels.TrimToSize ();
					DLFTRWStruct.Loggers.Add ( Logger );
					DLFTRWStruct.Loggers.TrimToSize ();

					DLFTRWStruct.GraphTitle = "";
					// The graph title comes from offset 6 and is limited to 32 bytes, a tighter
					// limit than the other names in this file.
					br.BaseStream.Position = 6;
					StringOfStuff.Length = 0;
					for ( int i = 0; i < 32; i++ ) {
						if ( br.PeekChar () == 0 ) {
							break;
						}
						StringOfStuff.Append ( Convert.ToChar ( br.ReadByte () ) );
					}
					DLFTRWStruct.GraphTitle = StringOfStuff.ToString ().Trim ();
					StringOfStuff.Length = 0;
				}
			}
			catch ( System.Exception Ex ) {
				ret = false;
				PrefsSingleton.PromptErrorMsg ( Ex, System.Reflection.MethodBase.GetCurrentMethod ().Name,
					System.Reflection.MethodBase.GetCurrentMethod ().DeclaringType.Name,
					OutputKey.ErrorOutput, true, false );
			}
		}

		#endregion Methods
	}
}
