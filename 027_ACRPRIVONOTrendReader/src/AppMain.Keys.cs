global using PromptKey = ACR.PRIVONO.TRPublic.OutputKey;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TrendReader
{
	/// <summary>
	/// Keys the AppMain pieces use that no file declared, written from their callers.
	/// </summary>
	public partial class AppMain
	{
		/// <summary>Branches of the calibration, communications, playback and site hierarchies (SetVisibleActionsAndView); none of them is a LimbIndexKey branch, so each has its own value.</summary>
		private enum HierarchySiteLimbIndex { AllLoggers = 100 }
		private enum HierarchyCommsLimbIndex { AllConnections = 110, CommPort, Connection, Logger, SetupLogger, SetupCG, LoggerView }
		private enum HierarchyPlaybackLimbIndex { Grid = 120, GridVChannel, Graph, Realtime, File, CalibGrid, CalibClientGrid }
		private enum HierarchyCalibrationLimbIndex { AllCalibData = 130, MetaData, ClientManaged, FactoryManaged, AnalogCalibs, AnalogCalib, AnalogCalibsNew, AnalogCalibWizard, AnalogCalibsMaster, AnalogCalib1Point, AnalogCalib2Point, AnalogCalibMultiPoint, CalibrationFile, CalibrationClient, CalibHistory }

		/// <summary>Index into the view flags of SetVisibleActionsAndView.</summary>
		private enum ViewKey { Connection, Logger, Folder, View, Data, Grid }

		/// <summary>Index into the action flags of SetVisibleActionsAndView; the names ActionsToggleKey also has take its value.</summary>
		private enum ActionKey
		{
			LoggerSetup = ActionsToggleKey.LoggerSetup,
			LoggerBackup = ActionsToggleKey.Backup,
			LoggerClear = ActionsToggleKey.LoggerClear,
			LoggerOK = ActionsToggleKey.LoggerOK,
			LoggerApply = ActionsToggleKey.LoggerApply,
			LoggerCancel = ActionsToggleKey.LoggerCancel,
			ComPortSelect, ConnectionSelect, LoggerTypeSelect, LoggerIdSelect, Disconnect, LoggerGotoSetup, ComPortInspect, ConnectionDelete,
			ConnectionInfo, AddNewLogger, LoggerDownload, LoggerRevert, VChannelWizard, FormsShowHide, GridGenerate, GridGenerateAll,
			GridOpenLoad, GridRemove, GraphOpen, CalibFile, CalibDetail, CalibCancel, CalibSubmit, CalibMethod, CalibManipulate,
			CalibEnter, CalibRevert, CalibView, CalibHis
		}

		/// <summary>Index into IsExistings (ComponentKey order) for the tools that need a component.</summary>
		private enum ToolExecKey { Settings = ComponentKey.AcrPublic, AsPLashRTD = ComponentKey.Realtime }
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
			public const int MaintankAppParent = 10;
		}

		/// <summary>The actions UpdateActionsSelected runs, under the LimbIndexKey value of the branch c1CommandActions.UserData holds.</summary>
		private enum TreeNodeKey
		{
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
			MenuFileOpen = 1000
		}

		private const int WM_VSCROLL = 0x115;

		/// <summary>The branches c1CommandActionsSettings_Click tells apart, as LimbIndexKey values (c1CommandActions.UserData).</summary>
		private const int ACTION_TYPE_MAIN = (int)LimbIndexKey.TrendReaderRoot;
		private const int ACTION_TYPE_CONNECTION_NODE_FOLDER = (int)LimbIndexKey.Connections;
		private const int ACTION_TYPE_CONNECTION_NODE = (int)LimbIndexKey.Connection;
		private const int ACTION_TYPE_SITE_NODE_FOLDER = (int)LimbIndexKey.Sites;
		private const int ACTION_TYPE_SITE_NODE = (int)LimbIndexKey.Site;
		private const int ACTION_TYPE_FOLDER_NODE = (int)LimbIndexKey.DataFolder;
		private const int ACTION_TYPE_GRAPH_NODE = (int)LimbIndexKey.DataFileGPW;

		private enum PromptPriority { Low = OutputKey.StatusOutput }
	}
}
