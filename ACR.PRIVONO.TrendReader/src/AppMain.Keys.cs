/*
 * Gives AppMain local names for indexes and branch values by pinning each enum member or constant
 * to a value of a TRPublic enum (LimbIndexKey, ViewToggleKey, ActionsToggleKey, ComponentKey,
 * OutputKey). A flag array or branch indexed through a local name therefore lands on the same slot
 * as the public key. Members with no public counterpart take literal numbers, and members after a
 * literal count on from it. Several names share one value, so they select the same slot and cannot
 * be told apart once cast to int. The global using makes PromptKey an alias of OutputKey across
 * the whole project.
 */
global using PromptKey = ACR.PRIVONO.TRPublic.OutputKey;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TrendReader
{
	/// <summary>
	/// Keys the AppMain pieces use that no file declared, written from their callers.
	/// </summary>
	public partial class AppMain
	{
		/// <summary>The cases of SetVisibleActionsAndView under the LimbIndexKey branch each serves; a name no branch uses keeps a value from 100 up.</summary>
		private enum HierarchySiteLimbIndex { AllLoggers = LimbIndexKey.TrendReaderRoot }
		/// <summary>
		/// Logger and SetupCG are literals (110, 111) while their neighbours map to LimbIndexKey
		/// members, so a branch keyed on LimbIndexKey.Logger is reached through SetupLogger, not
		/// Logger.
		/// </summary>
		private enum HierarchyCommsLimbIndex { AllConnections = LimbIndexKey.Connections, CommPort = LimbIndexKey.Sites, Connection = LimbIndexKey.Connection, Logger = 110, SetupLogger = LimbIndexKey.Logger, SetupCG = 111, LoggerView = LimbIndexKey.DataFileDLForTRW }
		/// <summary>
		/// Realtime and File have no initializer and count on from Graph, giving 121 and 122.
		/// </summary>
		private enum HierarchyPlaybackLimbIndex { Grid = LimbIndexKey.DataRecycleBin, GridVChannel = LimbIndexKey.DesktopRecycleBin, Graph = 120, Realtime, File, CalibGrid = LimbIndexKey.DesktopFolder, CalibClientGrid = LimbIndexKey.DataFolder }
		/// <summary>
		/// Implicit members count on from the last literal: AllCalibData 130, MetaData 131,
		/// ClientManaged 132; AnalogCalibs restarts at 133, so AnalogCalib through
		/// AnalogCalibsMaster are 134 to 137; AnalogCalibMultiPoint 138 gives CalibrationFile 139
		/// and CalibrationClient 140.
		/// </summary>
		private enum HierarchyCalibrationLimbIndex { AllCalibData = 130, MetaData, ClientManaged, FactoryManaged = LimbIndexKey.Site, AnalogCalibs = 133, AnalogCalib, AnalogCalibsNew, AnalogCalibWizard, AnalogCalibsMaster, AnalogCalib1Point = LimbIndexKey.DataFileEQU, AnalogCalib2Point = LimbIndexKey.DesktopFileEQU, AnalogCalibMultiPoint = 138, CalibrationFile, CalibrationClient, CalibHistory = LimbIndexKey.SiteLogger }

		/// <summary>The view flags of SetVisibleActionsAndView, as ViewToggleKey indexes.</summary>
		private enum ViewKey { Connection = ViewToggleKey.GoBack, Logger = ViewToggleKey.GoForward, Folder = ViewToggleKey.Refresh, View = ViewToggleKey.GoHome, Data = ViewToggleKey.GoUp, Grid = ViewToggleKey.GoSearch }

		/// <summary>The action flags of SetVisibleActionsAndView, as the ActionsToggleKey index of the command whose handler serves that case's branch.</summary>
		private enum ActionKey
		{
			/// <summary>
			/// Many names share one index, for example LoggerOK and LoggerApply on
			/// MaximizeRealtime, GridGenerate, GridOpenLoad and GraphOpen on Open, and CalibRevert
			/// and CalibView on SiteDelete. Setting the flag for one name sets it for every name on
			/// that index.
			/// </summary>
			LoggerSetup = ActionsToggleKey.Settings,
			LoggerBackup = ActionsToggleKey.Backup,
			LoggerClear = ActionsToggleKey.LoggerClear,
			LoggerOK = ActionsToggleKey.MaximizeRealtime,
			LoggerApply = ActionsToggleKey.MaximizeRealtime,
			LoggerCancel = ActionsToggleKey.RealtimeOff,
			ComPortSelect = ActionsToggleKey.ScanConnections, ConnectionSelect = ActionsToggleKey.ReloadSites,
			LoggerTypeSelect = ActionsToggleKey.ScanPort, LoggerIdSelect = ActionsToggleKey.RefreshConnection, Disconnect = ActionsToggleKey.CloseConnection,
			LoggerGotoSetup = ActionsToggleKey.AddSite, ComPortInspect = ActionsToggleKey.Settings, ConnectionDelete = ActionsToggleKey.CloseConnection,
			ConnectionInfo = ActionsToggleKey.SystemSettings, AddNewLogger = ActionsToggleKey.ScanPort, LoggerDownload = ActionsToggleKey.Contact,
			LoggerRevert = ActionsToggleKey.LoggerSetup, VChannelWizard = ActionsToggleKey.LoggerHelp, FormsShowHide = ActionsToggleKey.CloseLogger,
			GridGenerate = ActionsToggleKey.Open, GridGenerateAll = ActionsToggleKey.AddGraph, GridOpenLoad = ActionsToggleKey.Open,
			GridRemove = ActionsToggleKey.Toggle, GraphOpen = ActionsToggleKey.Open, CalibFile = ActionsToggleKey.Rename,
			CalibDetail = ActionsToggleKey.Toggle, CalibCancel = ActionsToggleKey.NewFolder, CalibSubmit = ActionsToggleKey.NewFolder,
			CalibMethod = ActionsToggleKey.ScanSite, CalibManipulate = ActionsToggleKey.Import, CalibEnter = ActionsToggleKey.ApplySettings,
			CalibRevert = ActionsToggleKey.SiteDelete, CalibView = ActionsToggleKey.SiteDelete, CalibHis = ActionsToggleKey.ScanSite
		}

		/// <summary>Index into IsExistings (ComponentKey order) for the tools that need a component.</summary>
		private enum ToolExecKey { Settings = ComponentKey.AcrPublic, AsPLashRTD = ComponentKey.Realtime }
		/// <summary>
		/// FolderKey.MainDataFolder, IsExistingKey.Folders and MyModuleKeys.DataFolders all resolve
		/// to ComponentKey.DataFolders and read the same slot.
		/// </summary>
		private enum FolderKey { MainDataFolder = ComponentKey.DataFolders }
		private enum IsExistingKey { Folders = ComponentKey.DataFolders, RealtimeGraphing = ComponentKey.Realtime }
		private enum MyModuleKeys
		{
			BaseXX = ComponentKey.TRDrivers,
			SitesX = ComponentKey.Sites,
			CommX = ComponentKey.Communications,
			DataFolders = ComponentKey.DataFolders,
			xcEquationUtility = ComponentKey.EquationUtilities
		}
		/// <summary>
		/// ProgramSitesIdx is the same index as MyModuleKeys.SitesX, but as a const int it indexes
		/// an array without a cast.
		/// </summary>
		private static class FXProgramVariables
		{
			public const int ProgramSitesIdx = (int)ComponentKey.Sites;
		}

		/// <summary>Index into the edit flags: 0=Undo, 1=Cut, 2=Paste, 3=Select All, 4=Delete.</summary>
		private enum RichCommandKey { CutKey = 1, SelectAll = 3 }

		/// <summary>Index into the work commands' visible flags.</summary>
		private enum CommandKey { Open, AddGraph, Import }

		/// <summary>EntryInfo.Control values (EntryInfoControlKey) under the names LoadSiteInfo and LoadSiteSetting use.</summary>
		private static class LoadControlKey
		{
			public const int Empty = 0;
			public const int Check = 1;
			public const int NumberLimit = 2;
			public const int Combo = 3;
			public const int LoggerPortInUse = 4;
			public const int ListNameIP = 5;
			public const int HeaderName = 6;
			public const int NetworkList = 7;
			public const int LoggerList = 8;
			/// <summary>
			/// Values run 0 to 8 and then jump to 10, so a control value of 9 matches none of these
			/// names.
			/// </summary>
			public const int MaintankAppParent = 10;
		}

		/// <summary>The actions UpdateActionsSelected runs, under the LimbIndexKey value of the branch c1CommandActions.UserData holds.</summary>
		private enum TreeNodeKey
		{
			/// <summary>
			/// Each member carries the LimbIndexKey value of its branch. For example, a UserData of
			/// LimbIndexKey.DataFolder cast to this enum gives DataFolderOpen.
			/// </summary>
			MenuFileScanSites = LimbIndexKey.Connections,
			MenuFileScanLoggersComm = LimbIndexKey.Connection,
			MenuFileMemoryBackup = LimbIndexKey.Logger,
			LoggerLoadAll = LimbIndexKey.Sites,
			MenuFileScanLoggersNode = LimbIndexKey.Site,
			LoggerSettings = LimbIndexKey.SiteLogger,
			DataFolderOpen = LimbIndexKey.DataFolder,
			DataFileDLForTRWDisplay = LimbIndexKey.DataFileDLForTRW,
			DataFolderCollapseAll = LimbIndexKey.DataDriveFolder,
			HomePageVisit = LimbIndexKey.DataIE,
			DataRecycleBinOpen = LimbIndexKey.DataRecycleBin,
			DataFileGPWDisplayReal = LimbIndexKey.DataFileGPW,
			DataFileEQULoad = LimbIndexKey.DataFileEQU,
			DesktopFolderOpen = LimbIndexKey.DesktopFolder,
			DesktopFileDLForTRWDisplay = LimbIndexKey.DesktopFileDLForTRW,
			DesktopFolderCollapseAll = LimbIndexKey.DesktopDriveFolder,
			InformationPageVisit = LimbIndexKey.DesktopIE,
			DesktopRecycleBinOpen = LimbIndexKey.DesktopRecycleBin,
			DesktopFileGPWDisplayReal = LimbIndexKey.DesktopFileGPW,
			DesktopFileEQULoad = LimbIndexKey.DesktopFileEQU,
			/// <summary>
			/// MenuFileOpen alone takes a literal rather than a LimbIndexKey value.
			/// </summary>
			MenuFileOpen = 1000
		}

		/// <summary>
		/// The Win32 vertical-scroll message number (277 decimal), as carried in a window message's
		/// Msg field.
		/// </summary>
		private const int WM_VSCROLL = 0x115;

		/// <summary>The branches c1CommandActionsSettings_Click tells apart, as LimbIndexKey values (c1CommandActions.UserData).</summary>
		private const int ACTION_TYPE_MAIN = (int)LimbIndexKey.TrendReaderRoot;
		/// <summary>
		/// As const ints these can serve as switch case labels on an int UserData. Each one follows
		/// its LimbIndexKey member, so renumbering that enum moves them too.
		/// </summary>
		private const int ACTION_TYPE_CONNECTION_NODE_FOLDER = (int)LimbIndexKey.Connections;
		private const int ACTION_TYPE_CONNECTION_NODE = (int)LimbIndexKey.Connection;
		private const int ACTION_TYPE_SITE_NODE_FOLDER = (int)LimbIndexKey.Sites;
		private const int ACTION_TYPE_SITE_NODE = (int)LimbIndexKey.Site;
		private const int ACTION_TYPE_FOLDER_NODE = (int)LimbIndexKey.DataFolder;
		private const int ACTION_TYPE_GRAPH_NODE = (int)LimbIndexKey.DataFileGPW;

		/// <summary>
		/// Low takes StatusOutput's value, so Low cast to OutputKey or PromptKey gives
		/// StatusOutput.
		/// </summary>
		private enum PromptPriority { Low = OutputKey.StatusOutput }
	}
}
