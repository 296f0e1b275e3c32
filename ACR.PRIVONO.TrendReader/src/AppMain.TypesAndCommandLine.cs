/*
 * The AppMain form part that probes dependent assemblies at startup, opens files named on the
 * command line, and declares the nested enums, message table, delegates and thread helper the
 * other AppMain parts use. Each StartupCheck method reads one static IsLoaded property from
 * another assembly's type. If that read throws, the error is shown through ErrorMessageDisplays,
 * naming the ComponentKey the caller passed. ProcessCommandLineArgs runs only when the DataFolders
 * slot of the shared IsExistings array is true. It passes each usable argument to
 * LoadCommandLineFile, which sends the file to GraphLoad or to equation import.
 */
using System;
using System.Reflection;
using System.IO;
using System.Collections;
using System.Management;
using System.Windows.Forms;
using SHDocVw;

using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.XLoggers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.XConnections;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.Calibration;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.LegacyFiles;
using static ACR.PRIVONO.DataFolders.DataFolder;
using ACR.PRIVONO.EquationUtility;

namespace ACR.PRIVONO.TrendReader
{
	public partial class AppMain : Form
	{
        /// <summary>
        /// One flag per ComponentKey member, indexed by casting the enum to int; ComponentKey has
        /// 17 members (None through XLoggers), matching the array length. Being static, it is
        /// shared by every AppMain instance. Here it is only read, at the DataFolders slot.
        /// </summary>
        private static bool[] IsExistings = new bool[17];

        /// <summary>
        /// Probes the EquationUtility assembly. The three format arguments are composite format
        /// strings: exMessage gets the exception text as {0}, and exTarget gets the ComponentKey
        /// name as {0}. exStack and exStackContinue are joined as they are, in that order, and
        /// passed on as one string.
        /// </summary>
        private static void StartupCheckEquationUtilities(int componentIndex, string exMessage, string exTarget, string exStack, string exStackContinue)
        {
            try
            {
                // The value is discarded; reading the property is the probe. Only an exception
                // from this read changes behaviour.
                bool isLoaded = EquationUtility.EquationUtility.IsLoaded;
            }
            catch (Exception exr)
            {
                // An index that is negative or not a defined ComponentKey falls back to
                // None, so Enum.GetName always gets a defined value and the target
                // text never shows a blank name.
                if (!Enum.IsDefined(typeof(ComponentKey), componentIndex) || componentIndex < 0) componentIndex = (int)ComponentKey.None;
                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name, string.Format(exMessage, exr.Message), string.Format(exTarget, Enum.GetName(typeof(ComponentKey), (ComponentKey)componentIndex)), exStack + exStackContinue);
            }
        }
        /// <summary>
        /// Same pattern as the equation probe, aimed at GraphForm. The component name in the
        /// message comes from componentIndex, not from the probed type, so a mismatched index
        /// labels the error with the wrong component.
        /// </summary>
        private static void StartupCheckGraphs(int componentIndex, string exMessage, string exTarget, string exStack, string exStackContinue)
        {
            try
            {
                // The result is discarded; only a throw matters, and it leads to the error display
                // below.
                bool isLoaded = GraphForm.IsLoaded;
            }
            catch (Exception exr)
            {
                // Enum.IsDefined already rejects negative values, so the second test never changes
                // the outcome. An index of 99 becomes None, and the target text shows "None".
                if (!Enum.IsDefined(typeof(ComponentKey), componentIndex) || componentIndex < 0) componentIndex = (int)ComponentKey.None;
                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name, string.Format(exMessage, exr.Message), string.Format(exTarget, Enum.GetName(typeof(ComponentKey), (ComponentKey)componentIndex)), exStack + exStackContinue);
            }
        }
        private static void StartupCheckGraphSettingsControl(int componentIndex, string exMessage, string exTarget, string exStack, string exStackContinue)
        {
        }
        /// <summary>
        /// Probes the legacy file import type by reading ImportDTA.IsLoaded. Errors are reported
        /// with this method's own name, taken from reflection, as the source.
        /// </summary>
        private static void StartupCheckLegacyFiles(int componentIndex, string exMessage, string exTarget, string exStack, string exStackContinue)
        {
            try
            {
                bool isLoaded = ImportDTA.IsLoaded;
            }
            catch (Exception exr)
            {
                if (!Enum.IsDefined(typeof(ComponentKey), componentIndex) || componentIndex < 0) componentIndex = (int)ComponentKey.None;
                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name, string.Format(exMessage, exr.Message), string.Format(exTarget, Enum.GetName(typeof(ComponentKey), (ComponentKey)componentIndex)), exStack + exStackContinue);
            }
        }
        /// <summary>
        /// Probes RealtimeDisplay in the same way. On an exception it shows an error and returns
        /// normally, so startup continues either way.
        /// </summary>
        private static void StartupCheckRealtime(int componentIndex, string exMessage, string exTarget, string exStack, string exStackContinue)
        {
            try
            {
                bool isLoaded = RealtimeDisplay.IsLoaded;
            }
            catch (Exception exr)
            {
                if (!Enum.IsDefined(typeof(ComponentKey), componentIndex) || componentIndex < 0) componentIndex = (int)ComponentKey.None;
                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name, string.Format(exMessage, exr.Message), string.Format(exTarget, Enum.GetName(typeof(ComponentKey), (ComponentKey)componentIndex)), exStack + exStackContinue);
            }
        }
        /// <summary>
        /// Same load probe, applied to the Sites assembly; the type is fully qualified so that Site
        /// resolves to ACR.PRIVONO.Sites.Site.
        /// </summary>
        private static void StartupCheckSites(int componentIndex, string exMessage, string exTarget, string exStack, string exStackContinue)
        {
            try
            {
                bool isLoaded = ACR.PRIVONO.Sites.Site.IsLoaded;
            }
            catch (Exception exr)
            {
                // Same index fallback as the other probes, so ShowError always receives a defined
                // component name.
                if (!Enum.IsDefined(typeof(ComponentKey), componentIndex) || componentIndex < 0) componentIndex = (int)ComponentKey.None;
                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name, string.Format(exMessage, exr.Message), string.Format(exTarget, Enum.GetName(typeof(ComponentKey), (ComponentKey)componentIndex)), exStack + exStackContinue);
            }
        }

        /// <summary>
        /// Loads each file named in the array after element 0, in order. Element 0 is never opened,
        /// so an array of length 0 or 1 loads nothing. For example, {"x", "a", "", null, "b"}
        /// prompts for and loads "a" and then "b", and skips the empty and null entries.
        /// </summary>
        private void ProcessCommandLineArgs(string[] filenames)
        {
            try
            {
                // The whole loop is skipped unless the DataFolders flag has been set elsewhere.
                // With the flag false, command-line files are ignored without any message.
                if (AppMain.IsExistings[(int)ComponentKey.DataFolders])
                {
                    if (filenames.Length > 1)
                    {
                        for (int i = 0; i < filenames.Length; i++)
                        {
                            // Starting the loop at 0 and testing i here has the same effect as
                            // starting at 1. Index 0 is never passed to LoadCommandLineFile.
                            if (i != 0)
                            {
                                // The null check runs first, so the Length read never happens on a
                                // null element.
                                if (filenames[i] != null && filenames[i].Length > 0)
                                {
                                    // The file name is shown through the preferences prompt before
                                    // loading, with OutputKey.Indeterminate. An exception thrown
                                    // here ends the loop, and the remaining files are not loaded.
                                    Preferences.PrefsSingleton.PromptMsg(filenames[i], MethodInfo.GetCurrentMethod().Name, OutputKey.Indeterminate);
                                    // LoadCommandLineFile catches and reports its own exceptions.
                                    // A file that fails to load therefore does not stop later
                                    // arguments from being processed.
                                    this.LoadCommandLineFile(filenames[i]);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception exr) { Preferences.PrefsSingleton.PromptErrorMsg(exr, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.NetError, true, false); }
        }

        /// <summary>
        /// Chooses how to open one file. A filter index other than -1 from SimulateFileFilterIndex
        /// sends the file to GraphLoad. Otherwise the file goes to equation import if either
        /// DataFolder identifier accepts it. A file matching neither test, or a path that does not
        /// exist, is ignored without a message.
        /// </summary>
        private void LoadCommandLineFile(string filename)
        {
            try
            {
                // The filter index is worked out before the existence check, so it is computed
                // even for a missing file. Any exception it throws is reported by the catch below.
                int fileFilterIndex = SimulateFileFilterIndex(filename);
                // GraphLoad takes an array of names, so the single path is wrapped in a
                // one-element array.
                string[] filenames =
                {
                    filename
                };
                // A path that does not exist skips both branches, and no error is shown.
                if (System.IO.File.Exists(filename))
                {
                    // -1 is the value that rules out the graph path. The equation checks run only
                    // for files that got -1, so a file matching both tests is always opened as a
                    // graph.
                    if (fileFilterIndex != -1)
                    {
                        GraphLoad(filenames, fileFilterIndex);
                    }
                    else if (DataFolderSingleton.IdentifyEQN(filename) || DataFolderSingleton.IdentifyEQU(filename))
                    {
                        // The form itself is passed as the parent window for the import.
                        ImportEquationByPath(filename, this);
                    }
                }
            }
            catch (Exception exr) { Preferences.PrefsSingleton.PromptErrorMsg(exr, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.NetError, true, false); }
        }



		#region Structures
		/// <summary>
		/// Holds browse state: a list of nodes and a position in it. The two static flags belong to
		/// the struct type, not to any value. Every copy of the struct, and every code path that
		/// uses it, sees and changes the same two booleans.
		/// </summary>
		private struct FolderBrowseInfo
		{
            public static bool SuppressIndexChange = false;
            public static bool SuppressBrowseAddition = false;
            /// <summary>
            /// A reference field, so copies of a FolderBrowseInfo value share one ArrayList object,
            /// while ListIndex is copied per value.
            /// </summary>
            public ArrayList NodeList;
			public int ListIndex;
		}
		#endregion

		#region Enums
		/// <summary>
		/// Members take implicit values from 0 (Toggle) up to 32 (LoggerCancel). Inserting a member
		/// in the middle shifts the number of every member after it.
		/// </summary>
		private enum ActionsToggleKey
		{
			Toggle,
			NewFolder,
			LogViewer,
			Import,
			ScanConnections,
			ReloadSites,
			ScanPort,
			CloseConnection,
			AddSite,
			ScanSite,
			SiteDelete,
			Contact,
			Backup,
			LoggerSetup,
			CloseLogger,
            MaximizeRealtime,
            RealtimeOff,
            RealtimeOn,
            LoggerHelp,
            ScheduleOn,
            ScheduleOff,
            RefreshConnection,
			Open,
			AddGraph,
			SetSchedule,
			Rename,
            ApplySettings,
            Settings,
            SystemSettings,
            LoggerClear,
            LoggerOK,
            LoggerApply,
            LoggerCancel

		}
		/// <summary>
		/// Implicit values 0 to 2: UpdateCommands, NavigateForward, NavigateBack.
		/// </summary>
		private enum CommandStateChangeKey
		{
			UpdateCommands,
			NavigateForward,
			NavigateBack
		}
		/// <summary>
		/// Each member's int value is an index into IsExistings. None is 0 and is the fallback the
		/// probes use for an undefined index. Inserting or reordering members moves every later
		/// slot and breaks the match with the array length of 17.
		/// </summary>
		private enum ComponentKey
		{
            None,
            AcrPublic,
            Asplash,
            Calibration,
            CFileFrame,
            Communications,
            DataFolders,
            Equations,
            EquationUtilities,
            Graphs,
            GraphSettingsControl,
            LegacyFiles,
            Realtime,
            Sites,
            TRDrivers,
            XConnections,
            XLoggers
		}
		/// <summary>
		/// Implicit values 0 to 4, from ConnsWorkView through PictureWorkView.
		/// </summary>
		private enum DisplayKey
		{
			ConnsWorkView,
			TreeWorkView,
			ListWorkView,
			PanelWorkView,
            PictureWorkView
		}
		private enum EditToggleKey
		{
			CutEdit,
			CopyEdit,
			PasteEdit,
			SelectAllEdit,
            DeleteEdit
		}
		/// <summary>
		/// NotCompleted is an alias with the same value 0 as Uncompleted, so the two compare equal.
		/// Completed is 1 and CompletedAndChecked is 2.
		/// </summary>
		private enum FirstScanKey
		{
			Uncompleted,
			NotCompleted = Uncompleted,
			Completed,
            CompletedAndChecked
		}
		/// <summary>
		/// Values are grouped in tens: 0 for the root, the 10s for connections, the 20s for sites,
		/// 30 for drivers, the 40s for the scheduler, the 50s for the data folder and the 60s for
		/// the desktop. Within a group, the first value is the group node and the later values are
		/// its children.
		/// </summary>
		private enum LimbIndexKey
		{
			TrendReaderRoot = 0,
			Connections = 10,
			Connection = 11,
			Logger = 12,
			Sites = 20,
			Site = 21,
			SiteLogger = 22,
			Drivers = 30,
            Scheduler = 40,
			SchedulerList = 41,
			SchedulerLog = 42,
			DataFolder = 50,
            DataFileDLForTRW = 51,
			DataDriveFolder = 52,
			DataIE = 53,
			DataRecycleBin = 54,
			DataFileGPW = 55,
            DataFileEQU = 56,
			DesktopFolder = 60,
            DesktopFileDLForTRW = 61,
			DesktopDriveFolder = 62,
			DesktopIE = 63,
			DesktopRecycleBin = 64,
			DesktopFileGPW = 65,
            DesktopFileEQU = 66,
			DesktopControlPanel = 67,
			DesktopFileCSV = 68,
			DesktopFileCustom = 69,
			/// <summary>
			/// TreeConnections, TreeSites and TreeSitesLoggers are aliases for 11, 21 and 22. A
			/// switch cannot list an alias next to the member it copies, and Enum.GetName on a
			/// shared value may return either name. Only 13 and 14 add new numbers.
			/// </summary>
			TreeConnections = Connection,
			TreeConnectionsRedirectors = 13,
			TreeConnectionsRedirectorLoggers = 14,
			TreeSites = Site,
			TreeSitesLoggers = SiteLogger
		}
		#endregion

		#region Structures
		/// <summary>
		/// One display string: NameValue is the lookup key, DefaultValue is the built-in text, and
		/// ResourcedValue is the text to show. The constructor below starts ResourcedValue equal to
		/// DefaultValue, so the text is usable even if no lookup ever replaces it.
		/// </summary>
		public struct AppMainMsgs
		{
			public string NameValue;
			public string DefaultValue;
			public string ResourcedValue;
		}
		/// <summary>
		/// A table of every AppMain message as key/default/shown triples, filled by the constructor
		/// below. A struct created with the parameterless default instead leaves all three strings
		/// null in every entry.
		/// </summary>
		private struct ResourcedMessagesInfo
		{
			public AppMainMsgs AddFolder;
			public AppMainMsgs AddFolderFailed;
			public AppMainMsgs AlreadyDisplayed;
			public AppMainMsgs AppInitialization;
			public AppMainMsgs Busy;
			public AppMainMsgs BusyQuery;
			public AppMainMsgs CalibCalcAlreadyOpen;
			public AppMainMsgs Channel;
			public AppMainMsgs CheckingRegistration;
			public AppMainMsgs ConnectionBusy;
			public AppMainMsgs Connections;
			public AppMainMsgs CopyItem;
			public AppMainMsgs CopyItemFailed;
			public AppMainMsgs CreateShortcutItem;
			public AppMainMsgs CreateShortcutItemFailed;
			public AppMainMsgs DeleteItem;
			public AppMainMsgs DeleteItemFailed;
			public AppMainMsgs Description;
			public AppMainMsgs Desktop;
			public AppMainMsgs DoubleClickToOpen;
			public AppMainMsgs Drivers;
			public AppMainMsgs DriverType;
			public AppMainMsgs EndTime;
			public AppMainMsgs FileInfo;
			public AppMainMsgs FileNotFound;
			public AppMainMsgs FilePath;
			public AppMainMsgs FormsAreOpen;
			public AppMainMsgs GraphMessage;
			public AppMainMsgs GraphTitle;
			public AppMainMsgs LeaveOpen;
			public AppMainMsgs LoadingSitesComplete;
			public AppMainMsgs Logger;
			public AppMainMsgs LoggerInfo;
			public AppMainMsgs LoggerRTFailure;
			public AppMainMsgs MoveItem;
			public AppMainMsgs MoveItemFailed;
			public AppMainMsgs MyData;
			public AppMainMsgs NewLoggerDriver;
			public AppMainMsgs NoConnectionName;
			public AppMainMsgs NoLoggerName;
			public AppMainMsgs NumberOfChannels;
			public AppMainMsgs NumberOfLoggers;
			public AppMainMsgs RegistryInitialization;
			public AppMainMsgs SampleRate;
			public AppMainMsgs Samples;
			public AppMainMsgs ScanConnComplete;
			public AppMainMsgs ScanConnections;
			public AppMainMsgs ScanConnectionsComplete;
			public AppMainMsgs ScanningConn;
			public AppMainMsgs Scheduler;
			public AppMainMsgs SelectLogger;
			public AppMainMsgs SerialNumber;
			public AppMainMsgs SiteLoggerSettingsTitle;
			public AppMainMsgs Sites;
			public AppMainMsgs SitesCommsTreeInitialization;
			public AppMainMsgs SiteSettingsTitle;
			public AppMainMsgs StartTime;
			public AppMainMsgs TrendReaderNodeName;
			public AppMainMsgs ValidSerialNumber;
			public AppMainMsgs ValidSerialNumberHeader;
			public AppMainMsgs Welcome;

			/// <summary>
			/// Sets all entries in alphabetical field order. Each entry gets a key made of "zmsg"
			/// plus the field name, then its default text, then a copy of that text as the shown
			/// value.
			/// </summary>
			public ResourcedMessagesInfo(bool setDefaults)
			{
				// Assigning a fresh default value first gives every field a definite value before
				// the member assignments below. Without it, a struct constructor would have to
				// assign each field itself before using this.
				this = new ResourcedMessagesInfo();
				AddFolder.NameValue = "zmsgAddFolder";
				AddFolder.DefaultValue = "Add Folder";
				AddFolder.ResourcedValue = AddFolder.DefaultValue;
				AddFolderFailed.NameValue = "zmsgAddFolderFailed";
				AddFolderFailed.DefaultValue = "A New Folder was not added";
				AddFolderFailed.ResourcedValue = AddFolderFailed.DefaultValue;
				AlreadyDisplayed.NameValue = "zmsgAlreadyDisplayed";
				AlreadyDisplayed.DefaultValue = "Item is already displayed";
				AlreadyDisplayed.ResourcedValue = AlreadyDisplayed.DefaultValue;
				AppInitialization.NameValue = "zmsgAppInitialization";
				AppInitialization.DefaultValue = "Application Initialization";
				AppInitialization.ResourcedValue = AppInitialization.DefaultValue;
				Busy.NameValue = "zmsgBusy";
				Busy.DefaultValue = "Connection Busy";
				Busy.ResourcedValue = Busy.DefaultValue;
				BusyQuery.NameValue = "zmsgBusyQuery";
				BusyQuery.DefaultValue = "Do you want to close this busy connection?";
				BusyQuery.ResourcedValue = BusyQuery.DefaultValue;
				CalibCalcAlreadyOpen.NameValue = "zmsgCalibCalcAlreadyOpen";
				CalibCalcAlreadyOpen.DefaultValue = "The Calibration Calculator is already open!";
				CalibCalcAlreadyOpen.ResourcedValue = CalibCalcAlreadyOpen.DefaultValue;
				Channel.NameValue = "zmsgChannel";
				Channel.DefaultValue = "Channel";
				Channel.ResourcedValue = Channel.DefaultValue;
				CheckingRegistration.NameValue = "zmsgCheckingRegistration";
				CheckingRegistration.DefaultValue = "Checking Registration";
				CheckingRegistration.ResourcedValue = CheckingRegistration.DefaultValue;
				ConnectionBusy.NameValue = "zmsgConnectionBusy";
				ConnectionBusy.DefaultValue = "The connection is busy";
				ConnectionBusy.ResourcedValue = ConnectionBusy.DefaultValue;
				Connections.NameValue = "zmsgConnections";
				Connections.DefaultValue = "Connections";
				Connections.ResourcedValue = Connections.DefaultValue;
				CopyItem.NameValue = "zmsgCopyItem";
				CopyItem.DefaultValue = "Copy Item";
				CopyItem.ResourcedValue = CopyItem.DefaultValue;
				CopyItemFailed.NameValue = "zmsgCopyItemFailed";
				CopyItemFailed.DefaultValue = "Copy item failed!";
				CopyItemFailed.ResourcedValue = CopyItemFailed.DefaultValue;
				CreateShortcutItem.NameValue = "zmsgCreateShortcutItem";
				CreateShortcutItem.DefaultValue = "Create Shortcut Item";
				CreateShortcutItem.ResourcedValue = CreateShortcutItem.DefaultValue;
				CreateShortcutItemFailed.NameValue = "zmsgCreateShortcutItemFailed";
				CreateShortcutItemFailed.DefaultValue = "Create shortcut item failed";
				CreateShortcutItemFailed.ResourcedValue = CreateShortcutItemFailed.DefaultValue;
				DeleteItem.NameValue = "zmsgDeleteItem";
				DeleteItem.DefaultValue = "Delete Item";
				DeleteItem.ResourcedValue = DeleteItem.DefaultValue;
				DeleteItemFailed.NameValue = "zmsgDeleteItemFailed";
				DeleteItemFailed.DefaultValue = "Delete Item failed!";
				DeleteItemFailed.ResourcedValue = DeleteItemFailed.DefaultValue;
				Description.NameValue = "zmsgDescription";
				Description.DefaultValue = "Description";
				Description.ResourcedValue = Description.DefaultValue;
				Desktop.NameValue = "zmsgDesktop";
				Desktop.DefaultValue = "Desktop";
				Desktop.ResourcedValue = Desktop.DefaultValue;
				DoubleClickToOpen.NameValue = "zmsgDoubleClickToOpen";
				DoubleClickToOpen.DefaultValue = "Double Click an item to open it.";
				DoubleClickToOpen.ResourcedValue = DoubleClickToOpen.DefaultValue;
				// Drivers and DriverType have different keys but the same default text "Driver
				// Type". Sites and SiteSettingsTitle likewise share "Connection Settings".
				Drivers.NameValue = "zmsgDrivers";
				Drivers.DefaultValue = "Driver Type";
				Drivers.ResourcedValue = Drivers.DefaultValue;
				DriverType.NameValue = "zmsgDriverType";
				DriverType.DefaultValue = "Driver Type";
				DriverType.ResourcedValue = DriverType.DefaultValue;
				EndTime.NameValue = "zmsgEndTime";
				EndTime.DefaultValue = "End Time";
				EndTime.ResourcedValue = EndTime.DefaultValue;
				FileInfo.NameValue = "zmsgFileInfo";
				FileInfo.DefaultValue = "File Info";
				FileInfo.ResourcedValue = FileInfo.DefaultValue;
				FileNotFound.NameValue = "zmsgFileNotFound";
				FileNotFound.DefaultValue = "File Not Found";
				FileNotFound.ResourcedValue = FileNotFound.DefaultValue;
				FilePath.NameValue = "zmsgFilePath";
				FilePath.DefaultValue = "File Path";
				FilePath.ResourcedValue = FilePath.DefaultValue;
				FormsAreOpen.NameValue = "zmsgFormsAreOpen";
				FormsAreOpen.DefaultValue = "Graph or Realtime or Form(s) still open.";
				FormsAreOpen.ResourcedValue = FormsAreOpen.DefaultValue;
				GraphMessage.NameValue = "zmsgGraphMessage";
				GraphMessage.DefaultValue = "Graph Message";
				GraphMessage.ResourcedValue = GraphMessage.DefaultValue;
				GraphTitle.NameValue = "zmsgGraphTitle";
				GraphTitle.DefaultValue = "Graph Title";
				GraphTitle.ResourcedValue = GraphTitle.DefaultValue;
				LeaveOpen.NameValue = "zmsgLeaveOpen";
				LeaveOpen.DefaultValue = "Would you like to leave open after closing?";
				LeaveOpen.ResourcedValue = LeaveOpen.DefaultValue;
				LoadingSitesComplete.NameValue = "zmsgLoadingSitesComplete";
				LoadingSitesComplete.DefaultValue = "Loading Connection Settings Complete";
				LoadingSitesComplete.ResourcedValue = LoadingSitesComplete.DefaultValue;
				Logger.NameValue = "zmsgLogger";
				Logger.DefaultValue = "Logger";
				Logger.ResourcedValue = Logger.DefaultValue;
				LoggerInfo.NameValue = "zmsgLoggerInfo";
				LoggerInfo.DefaultValue = "Logger Info";
				LoggerInfo.ResourcedValue = LoggerInfo.DefaultValue;
				LoggerRTFailure.NameValue = "zmsgLoggerRTFailure";
				LoggerRTFailure.DefaultValue = "Logger did not respond to realtime request. Do you want to stop realtime for this logger?";
				LoggerRTFailure.ResourcedValue = LoggerRTFailure.DefaultValue;
				MoveItem.NameValue = "zmsgMoveItem";
				MoveItem.DefaultValue = "Move Item";
				MoveItem.ResourcedValue = MoveItem.DefaultValue;
				MoveItemFailed.NameValue = "zmsgMoveItemFailed";
				MoveItemFailed.DefaultValue = "Move item failed!";
				MoveItemFailed.ResourcedValue = MoveItemFailed.DefaultValue;
				MyData.NameValue = "zmsgMyData";
				MyData.DefaultValue = "Data Folder";
				MyData.ResourcedValue = MyData.DefaultValue;
				NewLoggerDriver.NameValue = "zmsgNewLoggerDriver";
				NewLoggerDriver.DefaultValue = "New Logger Driver";
				NewLoggerDriver.ResourcedValue = NewLoggerDriver.DefaultValue;
				NoConnectionName.NameValue = "zmsgNoConnectionName";
				NoConnectionName.DefaultValue = "No logger driver connection name";
				NoConnectionName.ResourcedValue = NoConnectionName.DefaultValue;
				NoLoggerName.NameValue = "zmsgNoLoggerName";
				NoLoggerName.DefaultValue = "No logger driver name";
				NoLoggerName.ResourcedValue = NoLoggerName.DefaultValue;
				NumberOfChannels.NameValue = "zmsgNumberOfChannels";
				NumberOfChannels.DefaultValue = "Number of Channels";
				NumberOfChannels.ResourcedValue = NumberOfChannels.DefaultValue;
				NumberOfLoggers.NameValue = "zmsgNumberOfLoggers";
				NumberOfLoggers.DefaultValue = "Number of Loggers";
				NumberOfLoggers.ResourcedValue = NumberOfLoggers.DefaultValue;
				RegistryInitialization.NameValue = "zmsgRegistryInitialization";
				RegistryInitialization.DefaultValue = "Initializing Registry";
				RegistryInitialization.ResourcedValue = RegistryInitialization.DefaultValue;
				SampleRate.NameValue = "zmsgSampleRate";
				SampleRate.DefaultValue = "Sample Rate";
				SampleRate.ResourcedValue = SampleRate.DefaultValue;
				Samples.NameValue = "zmsgSamples";
				Samples.DefaultValue = "Samples";
				Samples.ResourcedValue = Samples.DefaultValue;
				ScanConnComplete.NameValue = "zmsgScanConnComplete";
				ScanConnComplete.DefaultValue = "Scan Complete";
				ScanConnComplete.ResourcedValue = ScanConnComplete.DefaultValue;
				ScanConnections.NameValue = "zmsgScanConnections";
				ScanConnections.DefaultValue = "Searching system for connections";
				ScanConnections.ResourcedValue = ScanConnections.DefaultValue;
				ScanConnectionsComplete.NameValue = "zmsgScanConnectionsComplete";
				ScanConnectionsComplete.DefaultValue = "Scan Connections Complete";
				ScanConnectionsComplete.ResourcedValue = ScanConnectionsComplete.DefaultValue;
				ScanningConn.NameValue = "zmsgScanningConn";
				ScanningConn.DefaultValue = "Scanning for loggers";
				ScanningConn.ResourcedValue = ScanningConn.DefaultValue;
				Scheduler.NameValue = "zmsgScheduler";
				Scheduler.DefaultValue = "Scheduler";
				Scheduler.ResourcedValue = Scheduler.DefaultValue;
				SelectLogger.NameValue = "zmsgSelectLogger";
				SelectLogger.DefaultValue = "(Select logger)";
				SelectLogger.ResourcedValue = SelectLogger.DefaultValue;
				SerialNumber.NameValue = "zmsgSerialNumber";
				SerialNumber.DefaultValue = "Serial Number";
				SerialNumber.ResourcedValue = SerialNumber.DefaultValue;
				SiteLoggerSettingsTitle.NameValue = "zmsgSiteLoggerSettingsTitle";
				SiteLoggerSettingsTitle.DefaultValue = "Logger Settings";
				SiteLoggerSettingsTitle.ResourcedValue = SiteLoggerSettingsTitle.DefaultValue;
				Sites.NameValue = "zmsgSites";
				Sites.DefaultValue = "Connection Settings";
				Sites.ResourcedValue = Sites.DefaultValue;
				SitesCommsTreeInitialization.NameValue = "zmsgSitesCommsTreeInitialization";
				SitesCommsTreeInitialization.DefaultValue = "Initializing Sites,  Communications, and Explorer Tree";
				SitesCommsTreeInitialization.ResourcedValue = SitesCommsTreeInitialization.DefaultValue;
				SiteSettingsTitle.NameValue = "zmsgSiteSettingsTitle";
				SiteSettingsTitle.DefaultValue = "Connection Settings";
				SiteSettingsTitle.ResourcedValue = SiteSettingsTitle.DefaultValue;
				StartTime.NameValue = "zmsgStartTime";
				StartTime.DefaultValue = "Start Time";
				StartTime.ResourcedValue = StartTime.DefaultValue;
				// This key, "zmsgTRS", does not follow the "zmsg" plus field-name pattern.
				// Searching resources for "zmsgTrendReaderNodeName" will not find it.
				TrendReaderNodeName.NameValue = "zmsgTRS";
				TrendReaderNodeName.DefaultValue = "TrendReader Explorer";
				TrendReaderNodeName.ResourcedValue = TrendReaderNodeName.DefaultValue;
				ValidSerialNumber.NameValue = "zmsgValidSerialNumber";
				ValidSerialNumber.DefaultValue = "Would you like to register your software now?";
				ValidSerialNumber.ResourcedValue = ValidSerialNumber.DefaultValue;
				ValidSerialNumberHeader.NameValue = "zmsgValidSerialNumberHeader";
				ValidSerialNumberHeader.DefaultValue = "Serial number is valid.";
				ValidSerialNumberHeader.ResourcedValue = ValidSerialNumberHeader.DefaultValue;
				Welcome.NameValue = "zmsgWelcome";
				Welcome.DefaultValue = "Welcome";
				Welcome.ResourcedValue = Welcome.DefaultValue;

			}

		}
		/// <summary>
		/// A group of nine string values, starting null. None of them are set in this file.
		/// </summary>
		private struct ResourcedValuesInfo
		{
			public string HelpFile;
			public string HelpPage;
			public string HomePage;
			public string RegistrationPage;
			public string QSGConnections;
			public string QSGScheduler;
			public string QSGSites;
			public string QSGTrendReader;
			public string QSGWebsite;
		}
        #endregion
        #region Delegates
        /// <summary>
        /// Private delegate types whose parameter lists match the handlers they describe. An
        /// instance of one can be passed with matching arguments to Control.Invoke or BeginInvoke
        /// to run that handler on the form's own thread.
        /// </summary>
        private delegate void BackedUpLoggerDelegate(BackupKey backupStatus, BackUpFinishedArgs lgargs);
        private delegate void CloseLoggerDelegate(TreeNode loggerNode, TreeNode connNode);
        private delegate void CloseRTDOrphansDelegate(string connID, string loggerID);
        /// <summary>
        /// The node parameters are passed by reference, so the target can replace the TreeNode
        /// objects the caller's variables point to, not only change them.
        /// </summary>
        private delegate void EditedLoggerBackupDelegate(ref TreeNode loggerNode, ref TreeNode connNode);
        private delegate void EditedLoggerSetupDelegate(ref TreeNode loggerNode, ref TreeNode connNode, bool isClearLogger);
        /// <summary>
        /// Same parameters as FileSystemEventHandler, so a FileSystemWatcher event's sender and
        /// arguments can be passed straight through.
        /// </summary>
        private delegate void FileChangedDelegate(object sender, FileSystemEventArgs e);
        private delegate void GraphShowDelegate(CFileFrame gFrame);
        private delegate void ImportEquationByPathDelegate(string filepath, Form parentform);
        private delegate void LoggerGUIClickDelegate(LoggerMouseClickArgs lgargs);
        private delegate void LoadedSitesDelegate(TreeNode sitesNode);
        private delegate void MultipleActsDelegate(TreeNode actionsNode);
        private delegate void OnConnectionAddNewSettingsDelegate(ConnectionEventArgs e);
        private delegate void OnConnectionApplySystemSettingsDelegate(ConnectionEventArgs e);
        private delegate void OnConnectionClickDelegate(ConnectionEventArgs e);
        private delegate void OnConnectionCloseDelegate(ConnectionEventArgs e);
        private delegate void OnConnectionEditSettingsDelegate(ConnectionEventArgs e);
        private delegate void OnConnectionIconifyDelegate(object sender, ConnectionEventArgs e);
        private delegate void OnConnectionRefreshDelegate(ConnectionEventArgs e);
        private delegate void OnConnectionScanDelegate(ConnectionEventArgs e);
        private delegate void OnLoggerBackupDelegate(LoggerEventArgs e);
        private delegate void OnLoggerClearDelegate(LoggerEventArgs e);
        private delegate void OnLoggerClickDelegate(LoggerEventArgs e);
        private delegate void OnLoggerCloseDelegate(LoggerEventArgs e);
        private delegate void OnLoggerContactDelegate(LoggerEventArgs e);
        private delegate void OnLoggerEditDelegate(LoggerEventArgs e);
        private delegate void OnLoggerGetChannelStatusDelegate(LoggerEventArgs e);
        private delegate void OnLoggerHelpDelegate(LoggerEventArgs e);
        private delegate void OnLoggerIconifyDelegate(object sender, LoggerEventArgs e);
        private delegate void OnLoggerMaximizeRealtimeDelegate(LoggerEventArgs e);
        private delegate void OnLoggerSetupApplyDelegate(LoggerEventArgs e);
        private delegate void OnLoggerSetupCancelDelegate(LoggerEventArgs e);
        private delegate void OnLoggerSetupOKDelegate(LoggerEventArgs e);
        private delegate void OnLoggerSetupVChannelWizardDelegate(LoggerEventArgs e);
        private delegate void OnLoggerStartRealtimeDelegate(LoggerEventArgs e);
        private delegate void OnLoggerStopRealtimeDelegate(LoggerEventArgs e);
        /// <summary>
        /// Takes header and message text in both plain and looked-up form, plus an integer
        /// priority, as five separate arguments.
        /// </summary>
        private delegate void OutputMessageDelegate(string msgHeader, string msgHeaderResourced, string msg, string msgResourced, int priority);
        private delegate void RealtimeFailedDelegate(TreeNode loggerNode);
        private delegate void RefreshFoldersDelegate();
        private delegate void RefreshLoggerRealtimeDelegate(BaseLogger bLogger);
        private delegate void ScannedConnDelegate(TreeNode connNode, ArrayList loggersList, bool isNewLoggers, bool isDescriptionChanged);
        private delegate void ScannedConnectionsDelegate(TreeNode connectionsNode, ArrayList connsList);
		
        #endregion

        /// <summary>
        /// Groups the four arguments of a realtime display start. The work can then begin from
        /// StartDisplay, a method with no parameters and no return value, which ThreadStart and
        /// similar callbacks need. All fields should be set before StartDisplay runs.
        /// </summary>
        private class DisplayRealtimeThreader
        {
            public MainConnection ConnM;
            public MainLogger LoggerM;
            public SRealtimeLogger RealtimeInfo;
            public DateTime DtOfReadings;
            public StartDisplayRealtimeDelegate StartDelegate;
            public void StartDisplay()
            {
                // Calls the stored delegate with the stored values as they are at call time. If
                // StartDelegate is null, this throws NullReferenceException.
                StartDelegate(ConnM, LoggerM, RealtimeInfo, DtOfReadings);
            }
        }
    }
}
