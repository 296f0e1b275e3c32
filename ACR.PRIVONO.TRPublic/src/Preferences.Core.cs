using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic.GraphSettingsControl;

namespace ACR.PRIVONO.TRPublic
{
	/// <summary>
	/// The shared core of the preferences: the singleton, resources, paths, the configuration
	/// database connection and the user interface settings kept in Config.xml.
	/// </summary>
	public partial class Preferences
	{
		#region Static members

		/// <summary>
		/// The one preferences object of the running program. A field, so callers can pass it by
		/// reference.
		/// </summary>
		public static Preferences PrefsSingleton = null;

		public static ResourceManager RM = new ResourceManager("ACR.PRIVONO.TRPublic.LocString", typeof(Preferences).Assembly);
		public static CultureInfo CI = CultureInfo.CurrentUICulture;

		/// <summary>
		/// Set by the main program once the preferences and the main window are in place.
		/// </summary>
		public static bool IsPreferencesLoaded = false;

		// Suffixes marking the kind of a line written to the message log, read back by the log viewer.
		// Four characters each: the log viewer strips exactly four.
		public static readonly string DebugSuffix = "_dbg";
		public static readonly string ErrorSuffix = "_err";
		public static readonly string ExtraSuffix = "_ext";
		public static readonly string DiagnosticSuffix = "_dia";

		// Unit numbers up to this one are factory units; custom units are numbered above it.
		internal const int MAXFACTORYUNITS = 999;
		// Lines a graph template holds.
		internal const int MAXGRAPHLINES = 16;

		// Pairs for ReplaceXmlInvalids, indexed by InvalidXmlCharKey.
		private static readonly string[] XmlInvalids = { "<", "&", ">", "\"", "'", "'" };
		private static readonly string[] XmlValids = { "&lt;", "&amp;", "&gt;", "&quot;", "&apos;", "''" };

		private static structUIPreferences OlympiaUIPreferences = new structUIPreferences(true);
		private static string m_PreferencesPath = null;
		private static bool m_EngMode = false;

		// Plot style numbers as the chart stores them, indexed by GraphAxisPlotStyle.
		private static readonly int[] PEPlotStyles = { 0, 4, 1, 2, 3 };

		// Colours of the graph lines, in line order.
		private static readonly Color[] LineColors = {
			Color.Blue, Color.Red, Color.Green, Color.Magenta, Color.DarkOrange, Color.DarkCyan, Color.Brown, Color.Purple,
			Color.Olive, Color.Navy, Color.Maroon, Color.Teal, Color.DeepPink, Color.DarkGreen, Color.SteelBlue, Color.Black };

		public static bool IsLoaded
		{
			get { return PrefsSingleton != null; }
		}

		public static string AppName
		{
			get { return GetResource("AppName", "TrendReader"); }
		}

		public static string MsgRunAs
		{
			get { return GetResource("MsgRunAs", "Please run the application as an administrator to change this setting."); }
		}

		public static string GetUnappliedRequest()
		{
			return GetResource("UnappliedRequest", "Do you want to apply your changes?");
		}

		/// <summary>
		/// The configuration folder, ending with a backslash, as the registry gives it
		/// (TRPublicPath), else the folder of this assembly.
		/// </summary>
		public static string PreferencesPath()
		{
			return PreferencesPath(m_PreferencesPath == null);
		}

		/// <summary>
		/// With isReread the folder is read again from the registry, after it may have changed.
		/// </summary>
		public static string PreferencesPath(bool isReread)
		{
			if (isReread || m_PreferencesPath == null)
			{
				string path = "";
				PlugInUtility.GetConfigDBPath(ref path);
				m_PreferencesPath = path;
			}
			return m_PreferencesPath;
		}

		/// <summary>
		/// The configuration database, or with isLive false the compacted copy made from it.
		/// </summary>
		public static string PreferencesDBName(bool isLive)
		{
			return isLive ? "PRIVONO.config" : "PRIVONO.compact";
		}

		public static string PathToHelpFiles()
		{
			return AppPath() + "Help\\";
		}

		public static string PathToHtmlFiles()
		{
			return AppPath() + "Html\\";
		}

		public static string PathToImageFiles()
		{
			return AppPath() + "Images\\";
		}

		private static string AppPath()
		{
			string path = "";
			PlugInUtility.GetAppPathFromReg(ref path);
			return path;
		}

		public static string DefaultDataFolder()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		}

		/// <summary>
		/// Engineering mode is switched only with its code word.
		/// </summary>
		public static void SetEngMode(string code, bool isEng)
		{
			if (code == "acreng")
			{
				m_EngMode = isEng;
			}
		}

		public static bool GetEngMode()
		{
			return m_EngMode;
		}

		/// <summary>
		/// Parses text in the current culture; text that is no number gives the fallback.
		/// </summary>
		public static Single GetSafeParsedSingle(string text, Single fallback)
		{
			Single value;
			if (Single.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
			{
				return value;
			}
			return fallback;
		}

		public static bool GetSafeIsNumeric(string text, ref double result)
		{
			return Double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out result);
		}

		/// <summary>
		/// Replaces separator with the list separator of the current culture when that is one character.
		/// </summary>
		public static void GetListSeparatorChar(ref char separator)
		{
			string listSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			if (listSeparator != null && listSeparator.Length == 1)
			{
				separator = listSeparator[0];
			}
		}

		/// <summary>
		/// Converts a GraphAxisPlotStyle to the plot style number the chart stores (toChart true),
		/// or back. An unknown stored number gives Line.
		/// </summary>
		public static int MapPlotStylesToProEssentials(int style, bool toChart)
		{
			if (toChart)
			{
				return (style >= 0 && style < PEPlotStyles.Length) ? PEPlotStyles[style] : PEPlotStyles[0];
			}
			int index = Array.IndexOf(PEPlotStyles, style);
			return (index < 0) ? (int)GraphAxisPlotStyle.Line : index;
		}

		#endregion

		#region Instance members

		private EventHandler g, h, i, j;

		public CommonMessagesInfo CommonMessages = new CommonMessagesInfo(true);

		private char m_CharApostrophe = '\'';
		private char m_CharQuote = '"';
		private PlugInList m_PlugIns = new PlugInList();
		private FormsCollection m_ChildFormsCollection = new FormsCollection();
		private C1ExtendedFunctionality m_C1Extended = null;
		private string m_DefaultConfigFolderPath = "";

		public Preferences()
		{
			LoadResourcesStructs();
			GetGuiPreferences();
		}

		public char CharApostrophe
		{
			get { return m_CharApostrophe; }
		}

		public char CharQuote
		{
			get { return m_CharQuote; }
		}

		public PlugInList PlugIns
		{
			get { return m_PlugIns; }
		}

		public ImageList ImageListIcons = new ImageList();
		public ImageList ImageListIconsLarge = new ImageList();
		public ImageList ImageListDrivers = new ImageList();
		public ImageList ImageListDriverLogos = new ImageList();
		public ImageList ImageListMainMenus = new ImageList();
		public Form FormMain = null;
		public StatusBar StatusBarDisplay = null;

		public FormsCollection ChildFormsCollection
		{
			get { return m_ChildFormsCollection; }
		}

		/// <summary>
		/// Made on first use, as its styles report errors through the singleton.
		/// </summary>
		public C1ExtendedFunctionality C1Extended
		{
			get
			{
				if (m_C1Extended == null)
				{
					m_C1Extended = new C1ExtendedFunctionality();
				}
				return m_C1Extended;
			}
		}

		public bool IsExpressLimited = false;
		public OemKey OemVersion = OemKey.None;
		public string OemSuffix = "";
		public bool IsNonBeta = false;
		public bool IsCurrentDirectoryUsed = false;
		public bool PromptCollapsedRows = true;

		public string DefaultConfigFolderPath
		{
			get { return m_DefaultConfigFolderPath; }
			set { m_DefaultConfigFolderPath = value; }
		}

		#endregion

		#region User interface preferences

		public AppModeKey AppMode
		{
			get { return OlympiaUIPreferences.AppMode; }
			set { OlympiaUIPreferences.AppMode = value; }
		}

		public bool GraphList
		{
			get { return OlympiaUIPreferences.GraphList; }
			set { OlympiaUIPreferences.GraphList = value; }
		}

		public bool ToolTips
		{
			get { return OlympiaUIPreferences.Tooltips; }
			set { OlympiaUIPreferences.Tooltips = value; }
		}

		public bool PartialBackup
		{
			get { return OlympiaUIPreferences.PartialBackup; }
			set { OlympiaUIPreferences.PartialBackup = value; }
		}

		public bool OpenGraphAfterDownload
		{
			get { return OlympiaUIPreferences.OpenGraph; }
			set { OlympiaUIPreferences.OpenGraph = value; }
		}

		public bool AutoScanConnections
		{
			get { return OlympiaUIPreferences.AutoScanConnections; }
			set { OlympiaUIPreferences.AutoScanConnections = value; }
		}

		public SkinKey SkinSetting
		{
			get { return OlympiaUIPreferences.SkinSetting; }
			set { OlympiaUIPreferences.SkinSetting = value; }
		}

		public bool RealtimeOnTop
		{
			get { return OlympiaUIPreferences.RealtimeOnTop; }
			set { OlympiaUIPreferences.RealtimeOnTop = value; }
		}

		public bool SingleRealtime
		{
			get { return OlympiaUIPreferences.SingleRealtime; }
			set { OlympiaUIPreferences.SingleRealtime = value; }
		}

		public bool ShowRealtimeAlarms
		{
			get { return OlympiaUIPreferences.ShowRealtimeAlarms; }
			set { OlympiaUIPreferences.ShowRealtimeAlarms = value; }
		}

		public bool SubUnitParentheses
		{
			get { return OlympiaUIPreferences.SubUnitParentheses; }
			set { OlympiaUIPreferences.SubUnitParentheses = value; }
		}

		public bool UseChannelNums
		{
			get { return OlympiaUIPreferences.UseChannelNums; }
			set { OlympiaUIPreferences.UseChannelNums = value; }
		}

		public C1.Win.C1Command.LookAndFeelEnum LookAndFeel
		{
			get { return OlympiaUIPreferences.LookAndFeel; }
			set { OlympiaUIPreferences.LookAndFeel = value; }
		}

		public int NumberOfRecentFiles
		{
			get { return OlympiaUIPreferences.NumberRecentFiles; }
			set { OlympiaUIPreferences.NumberRecentFiles = value; }
		}

		public ToolBarStylesEnum ToolBarStyle
		{
			get { return OlympiaUIPreferences.ToolbarStyle; }
			set { OlympiaUIPreferences.ToolbarStyle = value; }
		}

		public ToolBarSizeEnum ToolBarSize
		{
			get { return OlympiaUIPreferences.ToolbarSize; }
			set { OlympiaUIPreferences.ToolbarSize = value; }
		}

		public bool ShortcutsExplorer
		{
			get { return OlympiaUIPreferences.ShortcutsExplorer; }
			set { OlympiaUIPreferences.ShortcutsExplorer = value; }
		}

		public bool ShortcutsConnections
		{
			get { return OlympiaUIPreferences.ShortcutsConnections; }
			set { OlympiaUIPreferences.ShortcutsConnections = value; }
		}

		public bool ShortcutsSites
		{
			get { return OlympiaUIPreferences.ShortcutsSites; }
			set { OlympiaUIPreferences.ShortcutsSites = value; }
		}

		public bool ShortcutsData
		{
			get { return OlympiaUIPreferences.ShortcutsData; }
			set { OlympiaUIPreferences.ShortcutsData = value; }
		}

		public bool ShortcutsDesktop
		{
			get { return OlympiaUIPreferences.ShortcutsDesktop; }
			set { OlympiaUIPreferences.ShortcutsDesktop = value; }
		}

		public ShortcutsBarKey ShortcutsIndex
		{
			get { return OlympiaUIPreferences.ShortcutsBarIndex; }
			set { OlympiaUIPreferences.ShortcutsBarIndex = value; }
		}

		public ShortcutsBarKey ShortcutsLastIndex
		{
			get { return OlympiaUIPreferences.ShortcutsBarLastIndex; }
			set { OlympiaUIPreferences.ShortcutsBarLastIndex = value; }
		}

		public bool MessagesStatus
		{
			get { return OlympiaUIPreferences.MessagesStatus; }
			set { OlympiaUIPreferences.MessagesStatus = value; }
		}

		public bool MessagesDiagnostic
		{
			get { return OlympiaUIPreferences.MessagesDiagnostic; }
			set { OlympiaUIPreferences.MessagesDiagnostic = value; }
		}

		public MessageLogKey MessageIndex
		{
			get { return OlympiaUIPreferences.MessageLogIndex; }
			set { OlympiaUIPreferences.MessageLogIndex = value; }
		}

		public MessageLogKey MessageLastIndex
		{
			get { return OlympiaUIPreferences.MessageLogLastIndex; }
			set { OlympiaUIPreferences.MessageLogLastIndex = value; }
		}

		/// <summary>
		/// The folder for data files, without a trailing backslash; unset, the default folder.
		/// </summary>
		public string DataFolder
		{
			get
			{
				if (OlympiaUIPreferences.DataFolder == null || OlympiaUIPreferences.DataFolder.Length == 0)
				{
					return DefaultDataFolder();
				}
				return OlympiaUIPreferences.DataFolder;
			}
			set { OlympiaUIPreferences.DataFolder = (value == null) ? "" : value.Trim().TrimEnd('\\'); }
		}

		public bool StatusBarMain
		{
			get { return OlympiaUIPreferences.StatusBarMain; }
			set { OlympiaUIPreferences.StatusBarMain = value; }
		}

		public bool StatusBarGraph
		{
			get { return OlympiaUIPreferences.StatusBarGraph; }
			set { OlympiaUIPreferences.StatusBarGraph = value; }
		}

		public int DockLeftMinimum
		{
			get { return OlympiaUIPreferences.DockLeftMinimum; }
			set { OlympiaUIPreferences.DockLeftMinimum = value; }
		}

		public int DockBottomMinimum
		{
			get { return OlympiaUIPreferences.DockBottomMinimum; }
			set { OlympiaUIPreferences.DockBottomMinimum = value; }
		}

		public int DockRightMinimum
		{
			get { return OlympiaUIPreferences.DockRightMinimum; }
			set { OlympiaUIPreferences.DockRightMinimum = value; }
		}

		public int DockLeft
		{
			get { return OlympiaUIPreferences.DockLeft; }
			set { OlympiaUIPreferences.DockLeft = value; }
		}

		public int DockBottom
		{
			get { return OlympiaUIPreferences.DockBottom; }
			set { OlympiaUIPreferences.DockBottom = value; }
		}

		public int DockRight
		{
			get { return OlympiaUIPreferences.DockRight; }
			set { OlympiaUIPreferences.DockRight = value; }
		}

		public FormWindowState MainWindowState
		{
			get { return OlympiaUIPreferences.WindowState; }
			set { OlympiaUIPreferences.WindowState = value; }
		}

		public int MainWindowWidth
		{
			get { return OlympiaUIPreferences.Width; }
			set { OlympiaUIPreferences.Width = value; }
		}

		public int MainWindowHeight
		{
			get { return OlympiaUIPreferences.Height; }
			set { OlympiaUIPreferences.Height = value; }
		}

		public int MainWindowLeft
		{
			get { return OlympiaUIPreferences.Left; }
			set { OlympiaUIPreferences.Left = value; }
		}

		public int MainWindowTop
		{
			get { return OlympiaUIPreferences.Top; }
			set { OlympiaUIPreferences.Top = value; }
		}

		public FormWindowState GraphWindowState
		{
			get { return OlympiaUIPreferences.GraphWindowState; }
			set { OlympiaUIPreferences.GraphWindowState = value; }
		}

		public int GraphWindowWidth
		{
			get { return OlympiaUIPreferences.GraphWidth; }
			set { OlympiaUIPreferences.GraphWidth = value; }
		}

		public int GraphWindowHeight
		{
			get { return OlympiaUIPreferences.GraphHeight; }
			set { OlympiaUIPreferences.GraphHeight = value; }
		}

		public int GraphWindowLeft
		{
			get { return OlympiaUIPreferences.GraphLeft; }
			set { OlympiaUIPreferences.GraphLeft = value; }
		}

		public int GraphWindowTop
		{
			get { return OlympiaUIPreferences.GraphTop; }
			set { OlympiaUIPreferences.GraphTop = value; }
		}

		public ToolBarStateKey ToolBarStateMainFile
		{
			get { return OlympiaUIPreferences.ToolBarStateMainFile; }
			set { OlympiaUIPreferences.ToolBarStateMainFile = value; }
		}

		public ToolBarStateKey ToolBarStateMainEdit
		{
			get { return OlympiaUIPreferences.ToolBarStateMainEdit; }
			set { OlympiaUIPreferences.ToolBarStateMainEdit = value; }
		}

		public ToolBarStateKey ToolBarStateMainView
		{
			get { return OlympiaUIPreferences.ToolBarStateMainView; }
			set { OlympiaUIPreferences.ToolBarStateMainView = value; }
		}

		public ToolBarStateKey ToolBarStateMainTools
		{
			get { return OlympiaUIPreferences.ToolBarStateMainTools; }
			set { OlympiaUIPreferences.ToolBarStateMainTools = value; }
		}

		public ToolBarStateKey ToolBarStateMainEquations
		{
			get { return OlympiaUIPreferences.ToolBarStateMainEquations; }
			set { OlympiaUIPreferences.ToolBarStateMainEquations = value; }
		}

		public ToolBarStateKey ToolBarStateMainHelp
		{
			get { return OlympiaUIPreferences.ToolBarStateMainHelp; }
			set { OlympiaUIPreferences.ToolBarStateMainHelp = value; }
		}

		/// <summary>
		/// The recent files, latest first, joined by "|". Setting a file puts it first.
		/// </summary>
		public string RecentFileList
		{
			get { return string.Join("|", (string[])OlympiaUIPreferences.RecentFileList.ToArray(typeof(string))); }
			set
			{
				for (int k = OlympiaUIPreferences.RecentFileList.Count - 1; k >= 0; k--)
				{
					if (string.Compare((string)OlympiaUIPreferences.RecentFileList[k], value, true) == 0)
					{
						OlympiaUIPreferences.RecentFileList.RemoveAt(k);
					}
				}
				OlympiaUIPreferences.RecentFileList.Insert(0, value);
			}
		}

		/// <summary>
		/// The smallest size of a toolbar button for the chosen toolbar size.
		/// </summary>
		public int GetToolBarSize()
		{
			return (ToolBarSize == ToolBarSizeEnum.BIG) ? 40 : 24;
		}

		#endregion

		#region Messages

		public void PromptErrorMsg(Exception ex, string msgHeader, string msgHeaderResourced)
		{
			PromptErrorMsg(ex, msgHeader, msgHeaderResourced, OutputKey.ErrorOutput, true, false);
		}

		public void PromptErrorMsg(Exception ex, string msgHeader, string msgHeaderResourced, OutputKey priority)
		{
			PromptErrorMsg(ex, msgHeader, msgHeaderResourced, priority, true, false);
		}

		public void PromptErrorMsg(Exception ex, string msgHeader, string msgHeaderResourced, OutputKey priority, bool argIsDetailed)
		{
			PromptErrorMsg(ex, msgHeader, msgHeaderResourced, priority, argIsDetailed, false);
		}

		public void PromptMsg(string msgHeader, string msg)
		{
			PromptMsg(msgHeader, msg, OutputKey.StatusOutput);
		}

		public void PromptMsg(string msgHeaderResourced, string msg, string msgResourced)
		{
			PromptMsg(msgHeaderResourced, msg, msgResourced, OutputKey.StatusOutput);
		}

		public void PromptMsg(string msgHeader, string msgHeaderResourced, string msg, string msgResourced)
		{
			PromptMsg(msgHeader, msgHeaderResourced, msg, msgResourced, OutputKey.StatusOutput);
		}

		#endregion

		#region Database

		/// <summary>
		/// The connection string of the configuration database, or with isLive false of its
		/// compacted copy.
		/// </summary>
		public string PreferencesConnectionString(bool isLive)
		{
			return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PreferencesPath() + PreferencesDBName(isLive)
				+ ";Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER";
		}

		/// <summary>
		/// An open connection to the configuration database; the caller closes it.
		/// </summary>
		public OleDbConnection OpenConnection()
		{
			OleDbConnection connection = new OleDbConnection(PreferencesConnectionString(true));
			connection.Open();
			return connection;
		}

		/// <summary>
		/// Runs work with a command on an open connection to the configuration database. An error
		/// is reported under methodName and gives false; the connection is closed in any case.
		/// </summary>
		private bool RunCommand(string methodName, Action<OleDbCommand> work)
		{
			bool RetVal = true;
			OleDbCommand cmd = new OleDbCommand();
			try
			{
				cmd.Connection = OpenConnection();
				work(cmd);
			}
			catch (Exception ex)
			{
				RetVal = false;
				PromptErrorMsg(ex, methodName, "Preferences", OutputKey.ErrorOutput, true, false);
			}
			finally
			{
				if (cmd.Connection != null)
				{
					cmd.Connection.Close();
				}
				cmd.Dispose();
			}
			return RetVal;
		}

		/// <summary>
		/// Sets the current directory to the given folder, or to the configuration folder.
		/// </summary>
		public void PresetCurrentDirectory(string folder)
		{
			if (folder == null || folder.Length == 0)
			{
				folder = PreferencesPath();
			}
			if (Directory.Exists(folder))
			{
				Directory.SetCurrentDirectory(folder);
			}
		}

		/// <summary>
		/// Makes folder the configuration folder: creates it, copies the configuration database
		/// there when it has none, and records it in the registry.
		/// </summary>
		public void CreatePreferencesPath(string folder)
		{
			folder = folder.Trim();
			if (!folder.EndsWith("\\"))
			{
				folder += "\\";
			}
			if (string.Compare(folder, PreferencesPath(), true) == 0)
			{
				return;
			}
			Directory.CreateDirectory(folder);
			if (!File.Exists(folder + PreferencesDBName(true)))
			{
				File.Copy(PreferencesPath() + PreferencesDBName(true), folder + PreferencesDBName(true));
			}
			RegistryUtility.SetConfigPath(folder, true);
			PreferencesPath(true);
		}

		/// <summary>
		/// A stored factory text is a resource name: it is shown in the user's language when the
		/// resource exists, else as stored.
		/// </summary>
		public string TranslateFactoryInformation(string information)
		{
			if (information == null || information.Trim().Length == 0)
			{
				return information;
			}
			return GetResource(information.Trim(), information);
		}

		/// <summary>
		/// True when a plug-in of the defaults list has this type name (case ignored).
		/// </summary>
		public bool GetIsDriverInDefaultsList(string driverName)
		{
			if (driverName == null)
			{
				return false;
			}
			for (int k = 0; k < PlugIns.Count; k++)
			{
				if (PlugIns[k].IsDriverInDefaultsList && PlugIns[k].TypeString != null
					&& string.Compare(PlugIns[k].TypeString, driverName, true) == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Fills subunitlist with the subunits of a unit in subunit order. False when the read fails.
		/// </summary>
		public bool GetSubUnitListFromDB(int unit, ref ArrayList subunitlist)
		{
			ArrayList list = subunitlist;
			list.Clear();
			return RunCommand("GetSubUnitListFromDB", delegate(OleDbCommand cmd)
			{
				cmd.CommandText = "SELECT tbl_sun.*, tbl_uni.UNI_DESCRIPTION FROM tbl_sun INNER JOIN tbl_uni ON tbl_uni.UNI_UNIT = tbl_sun.SUN_UNIT WHERE tbl_sun.SUN_UNIT = ? ORDER BY tbl_sun.SUN_SUBUNIT";
				cmd.Parameters.AddWithValue("@unit", unit);
				OleDbDataReader dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					StruSubUnitInfo info = new StruSubUnitInfo();
					info.Unit = dr.GetInt32(dr.GetOrdinal("SUN_UNIT"));
					info.SubUnit = dr.GetInt32(dr.GetOrdinal("SUN_SUBUNIT"));
					info.SubFactory = dr.GetBoolean(dr.GetOrdinal("SUN_FACTORY"));
					info.UnitDescription = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("UNI_DESCRIPTION"))).Trim().Replace("''", "'");
					info.SubUnitDescription = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("SUN_DESCRIPTION"))).Trim().Replace("''", "'");
					info.SubUnitSymbol = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("SUN_SYMBOL"))).Trim().Replace("''", "'");
					info.SubUnitScale = dr.GetDouble(dr.GetOrdinal("SUN_SCALE"));
					info.SubUnitOffset = dr.GetDouble(dr.GetOrdinal("SUN_OFFSET"));
					info.Dirty = DirtyFlags.UNCHANGED;
					list.Add(info);
				}
				dr.Close();
			});
		}

		/// <summary>
		/// A unit still in use by equations or channels must stay: their names are added to
		/// aliases and true is returned.
		/// </summary>
		public bool IsUnitAlive(int unit, ref ArrayList aliases)
		{
			ArrayList names = aliases;
			RunCommand("IsUnitAlive", delegate(OleDbCommand cmd)
			{
				cmd.CommandText = "SELECT EQULIST_DESC FROM tbl_equlist WHERE EQULIST_UNIT = ?";
				cmd.Parameters.AddWithValue("@unit", unit);
				OleDbDataReader dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					names.Add(TranslateFactoryInformation(dr.GetString(0)));
				}
				dr.Close();
				cmd.CommandText = "SELECT CH_DESC FROM tbl_channel WHERE CH_UNIT = ?";
				dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					names.Add(TranslateFactoryInformation(dr.GetString(0)));
				}
				dr.Close();
			});
			return names.Count > 0;
		}

		/// <summary>
		/// For each unit in unitList (StruSubUnitInfo with Unit set) fills in the default subunit of
		/// the default template; entries filled are marked MODIFIED, the others stay UNCHANGED.
		/// </summary>
		public bool GetCurrentTemplateSubunitInfo(ref ArrayList unitList)
		{
			ArrayList list = unitList;
			int template = (int)GraphTemplatesKey.FactoryACR;
			GetDefaultPreferencesTemplate(ref template);
			return RunCommand("GetCurrentTemplateSubunitInfo", delegate(OleDbCommand cmd)
			{
				cmd.CommandText = "SELECT tbl_sun.* FROM tbl_axs INNER JOIN tbl_sun ON (tbl_sun.SUN_UNIT = tbl_axs.AXS_UNIT AND tbl_sun.SUN_SUBUNIT = tbl_axs.AXS_DEFSUBUNIT) WHERE tbl_axs.AXS_TEMPLATE = ? AND tbl_axs.AXS_UNIT = ?";
				for (int k = 0; k < list.Count; k++)
				{
					StruSubUnitInfo info = (StruSubUnitInfo)list[k];
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("@template", template);
					cmd.Parameters.AddWithValue("@unit", info.Unit);
					OleDbDataReader dr = cmd.ExecuteReader();
					if (dr.Read())
					{
						info.SubUnit = dr.GetInt32(dr.GetOrdinal("SUN_SUBUNIT"));
						info.SubFactory = dr.GetBoolean(dr.GetOrdinal("SUN_FACTORY"));
						info.SubUnitDescription = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("SUN_DESCRIPTION"))).Trim();
						info.SubUnitSymbol = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("SUN_SYMBOL"))).Trim();
						info.SubUnitScale = dr.GetDouble(dr.GetOrdinal("SUN_SCALE"));
						info.SubUnitOffset = dr.GetDouble(dr.GetOrdinal("SUN_OFFSET"));
						info.Dirty = DirtyFlags.MODIFIED;
					}
					else
					{
						info.Dirty = DirtyFlags.UNCHANGED;
					}
					dr.Close();
					list[k] = info;
				}
			});
		}

		#endregion

		#region Graph templates

		/// <summary>
		/// Template 1 and those above DelimiterFactory are factory templates, which are not edited.
		/// </summary>
		public bool GetIsGraphTemplateFactory(int templateNumber)
		{
			return templateNumber == (int)GraphTemplatesKey.FactoryACR || templateNumber > (int)GraphTemplatesKey.DelimiterFactory;
		}

		/// <summary>
		/// The key of a template number, Unidentified for user templates. With isFactoryOnly, only
		/// factory templates give a key.
		/// </summary>
		public GraphTemplatesKey GetGraphTemplateKey(int templateNumber, bool isFactoryOnly)
		{
			if (isFactoryOnly && !GetIsGraphTemplateFactory(templateNumber))
			{
				return GraphTemplatesKey.Unidentified;
			}
			if (Enum.IsDefined(typeof(GraphTemplatesKey), templateNumber))
			{
				return (GraphTemplatesKey)templateNumber;
			}
			return GraphTemplatesKey.Unidentified;
		}

		/// <summary>
		/// Sets templateNumber to the default template; left unchanged, and false, when none is marked.
		/// </summary>
		public bool GetDefaultPreferencesTemplate(ref int templateNumber)
		{
			bool RetVal = false;
			int found = templateNumber;
			RunCommand("GetDefaultPreferencesTemplate", delegate(OleDbCommand cmd)
			{
				cmd.CommandText = "SELECT TEM_NUMBER FROM TBL_TEM WHERE TEM_DEFAULT = ? ORDER BY TEM_NUMBER";
				cmd.Parameters.AddWithValue("@default", true);
				OleDbDataReader dr = cmd.ExecuteReader();
				if (dr.Read())
				{
					found = dr.GetInt32(0);
					RetVal = true;
				}
				dr.Close();
			});
			templateNumber = found;
			return RetVal;
		}

		/// <summary>
		/// All templates as number|name|isDefault triples joined by "|", in number order.
		/// </summary>
		public string GetAllPreferencesTemplates()
		{
			string templates = "";
			RunCommand("GetAllPreferencesTemplates", delegate(OleDbCommand cmd)
			{
				cmd.CommandText = "SELECT TEM_NUMBER, TEM_NAME, TEM_DEFAULT FROM TBL_TEM ORDER BY TEM_NUMBER";
				OleDbDataReader dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					if (templates.Length > 0)
					{
						templates += "|";
					}
					templates += dr.GetInt32(0) + "|" + TranslateFactoryInformation(dr.GetString(1)).Replace("|", " ") + "|" + dr.GetBoolean(2);
				}
				dr.Close();
			});
			return templates;
		}

		/// <summary>
		/// The factory template must exist: when it is missing it is made again with the default
		/// settings, and made the default when no template is.
		/// </summary>
		public void CheckACRTemplate()
		{
			int template = 0;
			if (GetAllPreferencesTemplates().Length == 0 || !TemplateExists((int)GraphTemplatesKey.FactoryACR))
			{
				AddBlankTemplate((int)GraphTemplatesKey.FactoryACR, CommonMessages.TemplateACR.NameValue, !GetDefaultPreferencesTemplate(ref template));
			}
		}

		private bool TemplateExists(int templateNumber)
		{
			bool RetVal = false;
			RunCommand("TemplateExists", delegate(OleDbCommand cmd)
			{
				cmd.CommandText = "SELECT TEM_NUMBER FROM TBL_TEM WHERE TEM_NUMBER = ?";
				cmd.Parameters.AddWithValue("@template", templateNumber);
				OleDbDataReader dr = cmd.ExecuteReader();
				RetVal = dr.Read();
				dr.Close();
			});
			return RetVal;
		}

		/// <summary>
		/// Removes a template with its graph, line and axis rows.
		/// </summary>
		public void DeleteTemplate(int templateNumber)
		{
			ExecuteTemplateStatements(templateNumber,
				"DELETE FROM TBL_AXS WHERE AXS_TEMPLATE = ?",
				"DELETE FROM TBL_LIN WHERE LIN_TEMPLATE = ?",
				"DELETE FROM TBL_GRP WHERE GRP_TEMPLATE = ?",
				"DELETE FROM TBL_TEM WHERE TEM_NUMBER = ?");
		}

		internal void InsertTemplateTable(int templateNumber, string templateName, bool templateDefault)
		{
			RunCommand("InsertTemplateTable", delegate(OleDbCommand cmd)
			{
				if (templateDefault)
				{
					cmd.CommandText = "UPDATE TBL_TEM SET TEM_DEFAULT = ?";
					cmd.Parameters.AddWithValue("@default", false);
					cmd.ExecuteNonQuery();
					cmd.Parameters.Clear();
				}
				cmd.CommandText = "INSERT INTO TBL_TEM (TEM_NUMBER, TEM_NAME, TEM_DEFAULT) VALUES (?, ?, ?)";
				cmd.Parameters.AddWithValue("@template", templateNumber);
				cmd.Parameters.AddWithValue("@name", templateName ?? "");
				cmd.Parameters.AddWithValue("@default", templateDefault);
				cmd.ExecuteNonQuery();
			});
		}

		/// <summary>
		/// The graph settings of a new template: the values the settings page starts from.
		/// </summary>
		internal void InsertDefaultGraphCoreTable(int templateNumber)
		{
			RunCommand("InsertDefaultGraphCoreTable", delegate(OleDbCommand cmd)
			{
				cmd.CommandText = "INSERT INTO TBL_GRP (GRP_TEMPLATE,GRP_BORDERSTYLE,GRP_VIEWINGSTYLE,GRP_LEGENDSTYLE,GRP_GRIDLINESTYLE,GRP_GRIDLINETYPE,GRP_GRIDLINESX,GRP_GRIDLINESY,GRP_GRIDINFRONT,GRP_DATASHADOWS,GRP_ZOOMINGSTYLE,GRP_HIDECOMMENTS,GRP_MARKDATAPOINTS,GRP_HIDEYAXIS,GRP_COLORGRAPHBACK,GRP_COLORDESKBACK,GRP_COLORGRAPHTEXT,GRP_COLORAXESGRIDLINE,GRP_COLORGRAPHSHADOW,GRP_COLORDTBACK,GRP_COLORDTFORE,GRP_MAINTITLEFONTNAME,GRP_MAINTITLEFONTSIZE,GRP_MAINTITLEFONTBOLD,GRP_MAINTITLEFONTITALIC,GRP_MAINTITLEFONTUNDERLINE,GRP_SUBTITLEFONTNAME,GRP_SUBTITLEFONTSIZE,GRP_SUBTITLEFONTBOLD,GRP_SUBTITLEFONTITALIC,GRP_SUBTITLEFONTUNDERLINE,GRP_LEGENDAXISFONTNAME,GRP_LEGENDAXISFONTSIZE,GRP_LEGENDAXISFONTBOLD,GRP_LEGENDAXISFONTITALIC,GRP_LEGENDAXISFONTUNDERLINE,GRP_SHOWLOGO,GRP_LOGOFILE,GRP_XDIVAUTO) "
					+ "VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
				object[] values = {
					templateNumber, (int)GraphBorderStyle.Shadow, (int)ViewingStyle.Color, (int)LegendStyle.Top, 0, 0, (short)10, (short)10, false, 0, (int)ZoomStyle.Horizontal, false, false, false,
					Color.White.ToArgb(), SystemColors.Control.ToArgb(), Color.Black.ToArgb(), Color.Gray.ToArgb(), Color.DarkGray.ToArgb(), Color.White.ToArgb(), Color.Black.ToArgb(),
					"Arial", 12f, true, false, false,
					"Arial", 10f, false, false, false,
					"Arial", 8f, false, false, false,
					false, " ", true };
				for (int k = 0; k < values.Length; k++)
				{
					cmd.Parameters.AddWithValue("@p" + k, values[k]);
				}
				cmd.ExecuteNonQuery();
			});
		}

		/// <summary>
		/// One line row for each graph line, in the default colours.
		/// </summary>
		internal void InsertDefaultGraphLinesTable(int templateNumber)
		{
			RunCommand("InsertDefaultGraphLinesTable", delegate(OleDbCommand cmd)
			{
				cmd.CommandText = "INSERT INTO TBL_LIN (LIN_TEMPLATE, LIN_NUMBER, LIN_PLOTSTYLE, LIN_COLOR) VALUES (?, ?, ?, ?)";
				for (int line = 0; line < MAXGRAPHLINES; line++)
				{
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("@template", templateNumber);
					cmd.Parameters.AddWithValue("@line", line);
					cmd.Parameters.AddWithValue("@style", (int)GraphLineType.MediumThinSolid);
					cmd.Parameters.AddWithValue("@color", DefaultLineColor(line).ToArgb());
					cmd.ExecuteNonQuery();
				}
			});
		}

		/// <summary>
		/// One axis row for each unit, with the defaults AddUnitToDB gives a new unit.
		/// </summary>
		internal void InsertDefaultGraphAxesTable(int templateNumber)
		{
			ExecuteTemplateStatements(templateNumber,
				"INSERT INTO TBL_AXS (AXS_TEMPLATE, AXS_UNIT, AXS_DEFSUBUNIT, AXS_PRECISION, AXS_SCALE, AXS_MAX, AXS_MIN, AXS_PLOTSTYLE) SELECT ?, UNI_UNIT, 1, 2, 0, 0, 0, 0 FROM TBL_UNI");
		}

		/// <summary>
		/// Runs each statement with the template number as its one parameter.
		/// </summary>
		private void ExecuteTemplateStatements(int templateNumber, params string[] statements)
		{
			RunCommand("ExecuteTemplateStatements", delegate(OleDbCommand cmd)
			{
				cmd.Parameters.AddWithValue("@template", templateNumber);
				foreach (string statement in statements)
				{
					cmd.CommandText = statement;
					cmd.ExecuteNonQuery();
				}
			});
		}

		/// <summary>
		/// The colour of a graph line; the colours repeat after MAXGRAPHLINES lines.
		/// </summary>
		public Color DefaultLineColor(int line)
		{
			return LineColors[Math.Abs(line) % LineColors.Length];
		}

		#endregion
	}
}
