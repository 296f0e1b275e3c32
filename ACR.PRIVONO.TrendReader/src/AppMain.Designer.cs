using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ACR.PRIVONO.TrendReader
{
    public partial class AppMain : System.Windows.Forms.Form
    {
        #region Components

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Configuration.AppSettingsReader appSettingsReader = new System.Configuration.AppSettingsReader();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AppMain));
            this.c1MainMenu1 = new C1.Win.C1Command.C1MainMenu();
            this.c1CommandHolderMain = new C1.Win.C1Command.C1CommandHolder();
            this.c1CommandFile = new C1.Win.C1Command.C1ContextMenu();
            this.c1CLinkFileOpen = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandFileOpen = new C1.Win.C1Command.C1Command();
            this.c1CLinkFileSave = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandFileSave = new C1.Win.C1Command.C1Command();
            this.c1CLinkFilePrintPreview = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandFilePrintPreview = new C1.Win.C1Command.C1Command();
            this.c1CLinkFilePrint = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandFilePrint = new C1.Win.C1Command.C1Command();
            this.c1CLinkFileMail = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandFileMail = new C1.Win.C1Command.C1Command();
            this.c1CLinkFileRecentFiles = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandFileRecentFiles = new C1.Win.C1Command.C1CommandMenu();
            this.c1CLinkFileRecentFile0 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandFileRecentFile = new C1.Win.C1Command.C1Command();
            this.c1CLinkFileExit = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandFileExit = new C1.Win.C1Command.C1Command();
            this.c1CommandEditCut = new C1.Win.C1Command.C1Command();
            this.c1CommandEdit = new C1.Win.C1Command.C1ContextMenu();
            this.c1CLinkEditCut = new C1.Win.C1Command.C1CommandLink();
            this.c1CLinkEditCopy = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandEditCopy = new C1.Win.C1Command.C1Command();
            this.c1CLinkEditPaste = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandEditPaste = new C1.Win.C1Command.C1Command();
            this.c1CLinkEditDelete = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandEditDelete = new C1.Win.C1Command.C1Command();
            this.c1CLinkEditSelectAll = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandEditSelectAll = new C1.Win.C1Command.C1Command();
            this.c1CommandView = new C1.Win.C1Command.C1ContextMenu();
            this.c1CLinkViewToolbars = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewToolbars = new C1.Win.C1Command.C1CommandMenu();
            this.c1CLinkViewToolbarFile = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewToolbarFile = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewToolbarEdit = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewToolbarEdit = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewToolbarView = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewToolbarView = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewToolbarTools = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewToolbarTools = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewToolbarEquations = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewToolbarEquations = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewToolbarHelp = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewToolbarHelp = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewStatusBar = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewStatusBar = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewConnectionTree = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewConnectionTree = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewBackupList = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewBackupList = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewGoTo = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewGoTo = new C1.Win.C1Command.C1CommandMenu();
            this.c1CLinkViewGoToBack = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewGoToBack = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewGoToForward = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewGoToForward = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewGoToUp = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewGoToUp = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewGoToHome = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewGoToHome = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewGoToSearch = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewGoToSearch = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewStop = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewStop = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewRefresh = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewRefresh = new C1.Win.C1Command.C1Command();
            this.c1CLinkViewLogs = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandViewLogs = new C1.Win.C1Command.C1Command();
            this.c1CommandGo = new C1.Win.C1Command.C1ContextMenu();
            this.c1CLinkGoTRS = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandGoTRS = new C1.Win.C1Command.C1Command();
            this.c1CLinkGoConnections = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandGoConnections = new C1.Win.C1Command.C1Command();
            this.c1CLinkGoSites = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandGoSites = new C1.Win.C1Command.C1Command();
            this.c1CLinkGoScheduler = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandGoScheduler = new C1.Win.C1Command.C1Command();
            this.c1CLinkGoMyData = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandGoMyData = new C1.Win.C1Command.C1Command();
            this.c1CLinkGoDesktop = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandGoDesktop = new C1.Win.C1Command.C1Command();
            this.c1CommandTools = new C1.Win.C1Command.C1ContextMenu();
            this.c1CLinkToolsLoggerCal = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandToolsLoggerCal = new C1.Win.C1Command.C1Command();
            this.c1CLinkToolsLoggersSettings = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandToolsLoggersSettings = new C1.Win.C1Command.C1Command();
            this.c1CLinkToolsPreferred = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandToolsPreferred = new C1.Win.C1Command.C1Command();
            this.c1CLinkToolsMultiConnLoggerActs = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandToolsMultiConnLoggerActs = new C1.Win.C1Command.C1Command();
            this.c1CLinkToolsUnits = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandToolsUnits = new C1.Win.C1Command.C1Command();
            this.c1CLinkToolsCustomize = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandToolsCustomize = new C1.Win.C1Command.C1Command();
            this.c1CLinkToolsOptions = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandToolsOptions = new C1.Win.C1Command.C1Command();
            this.c1CommandEquations = new C1.Win.C1Command.C1ContextMenu();
            this.c1CLinkEquationsWizard = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandEquationsWizard = new C1.Win.C1Command.C1Command();
            this.c1CLinkEquationsEdit = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandEquationsEdit = new C1.Win.C1Command.C1Command();
            this.c1CLinkEquationsImport = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandEquationsImport = new C1.Win.C1Command.C1Command();
            this.c1CLinkEquationsExport = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandEquationsExport = new C1.Win.C1Command.C1Command();
            this.c1CLinkEquationsCompound = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandEquationsCompound = new C1.Win.C1Command.C1Command();
            this.c1CLinkEquationsDelete = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandEquationsDelete = new C1.Win.C1Command.C1Command();
            this.c1CommandActions = new C1.Win.C1Command.C1ContextMenu();
            this.c1CLinkActionsContact = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsContact = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsBackup = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsBackup = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsLoggerSetup = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsLoggerSetup = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsLoggerClear = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsLoggerClear = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsCloseLogger = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsCloseLogger = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsMaximizeRealtime = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsMaximizeRealtime = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsRealtimeOn = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsRealtimeOn = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsRealtimeOff = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsRealtimeOff = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsLoggerVChannelWizard = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsLoggerVChannelWizard = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsLoggerOK = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsLoggerOK = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsLoggerApply = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsLoggerApply = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsLoggerCancel = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsLoggerCancel = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsLoggerHelp = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsLoggerHelp = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsScanPort = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsScanPort = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsCloseConnection = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsCloseConnection = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsScanSite = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsScanSite = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsSettings = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsSettings = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsAddSite = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsAddSite = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsRefreshConnection = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsRefreshConnection = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsSystemSettings = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsSystemSettings = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsApplySettings = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsApplySettings = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsRename = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsRename = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsSiteDelete = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsSiteDelete = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsScanConnections = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsScanConnections = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsReloadSites = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsReloadSites = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsSetSchedule = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsSetSchedule = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsScheduleOn = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsScheduleOn = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsScheduleOff = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsScheduleOff = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsNewFolder = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsNewFolder = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsOpen = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsOpen = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsAddGraph = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsAddGraph = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsImport = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsImport = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsToggle = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsToggle = new C1.Win.C1Command.C1Command();
            this.c1CLinkActionsLogViewer = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandActionsLogViewer = new C1.Win.C1Command.C1Command();
            this.c1CommandListActions = new C1.Win.C1Command.C1ContextMenu();
            this.c1CLinkListActionsGraphList = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandListActionsGraphList = new C1.Win.C1Command.C1Command();
            this.c1CLinkListActionsClearList = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandListActionsClearList = new C1.Win.C1Command.C1Command();
            this.c1CLinkListActionsClearFile = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandListActionsClearFile = new C1.Win.C1Command.C1Command();
            this.c1CommandWork = new C1.Win.C1Command.C1ContextMenu();
            this.c1CLinkWorkOpen = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandWorkOpen = new C1.Win.C1Command.C1Command();
            this.c1CLinkWorkAddGraph = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandWorkAddGraph = new C1.Win.C1Command.C1Command();
            this.c1CLinkWorkImport = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandWorkImport = new C1.Win.C1Command.C1Command();
            this.c1CommandWindow = new C1.Win.C1Command.C1ContextMenu();
            this.c1CLinkWindowCascade = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandWindowCascade = new C1.Win.C1Command.C1Command();
            this.c1CLinkWindowTile = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandWindowTile = new C1.Win.C1Command.C1Command();
            this.c1CLinkWindowRecentWindow = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandWindowRecentWindow = new C1.Win.C1Command.C1Command();
            this.c1CommandHelp = new C1.Win.C1Command.C1ContextMenu();
            this.c1CLinkHelpHelp = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandHelpHelp = new C1.Win.C1Command.C1Command();
            this.c1CLinkHelpSearch = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandHelpSearch = new C1.Win.C1Command.C1Command();
            this.c1CLinkHelpEnterNumber = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandHelpEnterNumber = new C1.Win.C1Command.C1Command();
            this.c1CLinkHelpWeb = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandHelpWeb = new C1.Win.C1Command.C1Command();
            this.c1CLinkHelpAbout = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandHelpAbout = new C1.Win.C1Command.C1Command();
            this.imageListMenu = new System.Windows.Forms.ImageList(this.components);
            this.treeLeft = new System.Windows.Forms.TreeView();
            this.imageListIcon = new System.Windows.Forms.ImageList(this.components);
            this.treeRight = new System.Windows.Forms.TreeView();
            this.treeMiddle = new System.Windows.Forms.TreeView();
            this.panelConns = new System.Windows.Forms.Panel();
            this.panelLeftConns = new System.Windows.Forms.Panel();
            this.panelLeftSites = new System.Windows.Forms.Panel();
            this.richOverlay = new System.Windows.Forms.RichTextBox();
            this.panelLeftDesktop = new System.Windows.Forms.Panel();
            this.panelLeftData = new System.Windows.Forms.Panel();
            this.lvData = new System.Windows.Forms.ListView();
            this.richOutput = new System.Windows.Forms.RichTextBox();
            this.richBrief = new System.Windows.Forms.RichTextBox();
            this.c1CLinkFile = new C1.Win.C1Command.C1CommandLink();
            this.c1CLinkEdit = new C1.Win.C1Command.C1CommandLink();
            this.c1CLinkView = new C1.Win.C1Command.C1CommandLink();
            this.c1CLinkGo = new C1.Win.C1Command.C1CommandLink();
            this.c1CLinkTools = new C1.Win.C1Command.C1CommandLink();
            this.c1CLinkEquations = new C1.Win.C1Command.C1CommandLink();
            this.c1CLinkActions = new C1.Win.C1Command.C1CommandLink();
            this.c1CLinkListActions = new C1.Win.C1Command.C1CommandLink();
            this.c1CLinkWork = new C1.Win.C1Command.C1CommandLink();
            this.c1CLinkWindow = new C1.Win.C1Command.C1CommandLink();
            this.c1CLinkHelp = new C1.Win.C1Command.C1CommandLink();
            this.c1CDockMain = new C1.Win.C1Command.C1CommandDock();
            this.c1ToolBarHelp = new C1.Win.C1Command.C1ToolBar();
            this.c1TLinkHelpHelp = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkHelpSearch = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkHelpEnterNumber = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkHelpWeb = new C1.Win.C1Command.C1CommandLink();
            this.c1ToolBarWindow = new C1.Win.C1Command.C1ToolBar();
            this.c1TLinkWindowX = new C1.Win.C1Command.C1CommandLink();
            this.c1ToolBarEquations = new C1.Win.C1Command.C1ToolBar();
            this.c1TLinkEquationsWizard = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkEquationsEdit = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkEquationsImport = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkEquationsExport = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkEquationsCompound = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkEquationsDelete = new C1.Win.C1Command.C1CommandLink();
            this.c1ToolBarTools = new C1.Win.C1Command.C1ToolBar();
            this.c1TLinkToolsLoggerCal = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkToolsLoggersSettings = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkToolsPreferred = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkToolsMultiConnLoggerActs = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkToolsUnits = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkToolsOptions = new C1.Win.C1Command.C1CommandLink();
            this.c1ToolBarView = new C1.Win.C1Command.C1ToolBar();
            this.c1TLinkViewLogs = new C1.Win.C1Command.C1CommandLink();
            this.c1ToolBarEdit = new C1.Win.C1Command.C1ToolBar();
            this.c1TLinkEditCut = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkEditCopy = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkEditPaste = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkEditDelete = new C1.Win.C1Command.C1CommandLink();
            this.c1ToolBarFile = new C1.Win.C1Command.C1ToolBar();
            this.c1TLinkFileOpen = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkFileSave = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkFilePrintPreview = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkFilePrint = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkFileMail = new C1.Win.C1Command.C1CommandLink();
            this.statusMain = new System.Windows.Forms.StatusBar();
            this.statusPnlMainLeft = new System.Windows.Forms.StatusBarPanel();
            this.c1CDockLeft = new C1.Win.C1Command.C1CommandDock();
            this.c1DTabLeft = new C1.Win.C1Command.C1DockingTab();
            this.c1DTabLeftPgShortcuts = new C1.Win.C1Command.C1DockingTabPage();
            this.c1OBarLeft = new C1.Win.C1Command.C1OutBar();
            this.c1OBarLeftPgTRS = new C1.Win.C1Command.C1OutPage();
            this.c1OBarLeftPgConnections = new C1.Win.C1Command.C1OutPage();
            this.c1OBarLeftPgSites = new C1.Win.C1Command.C1OutPage();
            this.c1OBarLeftPgMyData = new C1.Win.C1Command.C1OutPage();
            this.c1OBarLeftPgDesktop = new C1.Win.C1Command.C1OutPage();
            this.splitterLeft = new System.Windows.Forms.Splitter();
            this.c1ToolBarGo = new C1.Win.C1Command.C1ToolBar();
            this.c1TLinkGoTRS = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkGoConnections = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkGoSites = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkGoScheduler = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkGoMyData = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkGoDesktop = new C1.Win.C1Command.C1CommandLink();
            this.panelTitleLeft = new System.Windows.Forms.Panel();
            this.labelTitleLeftDisplay = new System.Windows.Forms.Label();
            this.labelTitleLeft = new System.Windows.Forms.Label();
            this.c1CDockBottom = new C1.Win.C1Command.C1CommandDock();
            this.c1DTabBottom = new C1.Win.C1Command.C1DockingTab();
            this.c1DTabBottomPgOutput = new C1.Win.C1Command.C1DockingTabPage();
            this.panelPictures = new System.Windows.Forms.Panel();
            this.pictureExplorerSplit = new System.Windows.Forms.PictureBox();
            this.pictureExplorerInset = new System.Windows.Forms.PictureBox();
            this.tabOutput = new System.Windows.Forms.TabControl();
            this.tabOutputPgStatus = new System.Windows.Forms.TabPage();
            this.tabOutputPgDiagnostic = new System.Windows.Forms.TabPage();
            this.panelTitleBottom = new System.Windows.Forms.Panel();
            this.labelTitleBottom = new System.Windows.Forms.Label();
            this.c1CDockRight = new C1.Win.C1Command.C1CommandDock();
            this.c1DTabRight = new C1.Win.C1Command.C1DockingTab();
            this.c1DTabRightPgGraphList = new C1.Win.C1Command.C1DockingTabPage();
            this.panelTitleRight = new System.Windows.Forms.Panel();
            this.c1ToolBarListActions = new C1.Win.C1Command.C1ToolBar();
            this.c1TLinkListActionsGraphList = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkListActionsClearList = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkListActionsClearFile = new C1.Win.C1Command.C1CommandLink();
            this.labelTitleRight = new System.Windows.Forms.Label();
            this.panelTitleMid = new System.Windows.Forms.Panel();
            this.panelTitleMidTitle = new System.Windows.Forms.Panel();
            this.labelTitleMid = new System.Windows.Forms.Label();
            this.c1ToolBarActions = new C1.Win.C1Command.C1ToolBar();
            this.c1TLinkViewGoToBack = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkViewGoToForward = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkViewGoToUp = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkViewStop = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkViewRefresh = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkViewGoToHome = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkViewGoToSearch = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsContact = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsBackup = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsLoggerSetup = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsLoggerClear = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsCloseLogger = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsMaximizeRealtime = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsRealtimeOn = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsRealtimeOff = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsLoggerVChannelWizard = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsLoggerOK = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsLoggerApply = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsLoggerCancel = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsLoggerHelp = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsScanPort = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsCloseConnection = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsScanSite = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsSettings = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsAddSite = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsRefreshConnection = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsSystemSettings = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsApplySettings = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsRename = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsSiteDelete = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsScanConnections = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsReloadSites = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsSetSchedule = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsScheduleOn = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsScheduleOff = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsNewFolder = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsOpen = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsAddGraph = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsImport = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsToggle = new C1.Win.C1Command.C1CommandLink();
            this.c1TLinkActionsLogViewer = new C1.Win.C1Command.C1CommandLink();
            this.c1DTabMid = new C1.Win.C1Command.C1DockingTab();
            this.c1DTabMidPgDisplays = new C1.Win.C1Command.C1DockingTabPage();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.axWBrowser = new AxSHDocVw.AxWebBrowser();
            this.panelBrowse = new System.Windows.Forms.Panel();
            this.comboUrl = new System.Windows.Forms.ComboBox();
            this.labelAddress = new System.Windows.Forms.Label();
            this.buttonGoToGo = new System.Windows.Forms.Button();
            this.panelOverlay = new System.Windows.Forms.Panel();
            this.panelData = new System.Windows.Forms.Panel();
            this.panelBrowseDesktop = new System.Windows.Forms.Panel();
            this.comboDesktop = new System.Windows.Forms.ComboBox();
            this.buttonGoToDesktop = new System.Windows.Forms.Button();
            this.labelAddressDesktop = new System.Windows.Forms.Label();
            this.panelBrowseFolder = new System.Windows.Forms.Panel();
            this.comboFolder = new System.Windows.Forms.ComboBox();
            this.buttonGoToFolder = new System.Windows.Forms.Button();
            this.labelAddressFolder = new System.Windows.Forms.Label();
            this.panelMidTree = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imageListIconL = new System.Windows.Forms.ImageList(this.components);
            this.helpPro = new System.Windows.Forms.HelpProvider();
            this.contextExplore = new System.Windows.Forms.ContextMenu();
            this.contextItemCopy = new System.Windows.Forms.MenuItem();
            this.contextItemMove = new System.Windows.Forms.MenuItem();
            this.contextItemShortcuts = new System.Windows.Forms.MenuItem();
            this.contextItemSpacer = new System.Windows.Forms.MenuItem();
            this.contextItemCancel = new System.Windows.Forms.MenuItem();
            this.imageListDrivers = new System.Windows.Forms.ImageList(this.components);
            this.imageListDriverLogos = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolderMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CDockMain)).BeginInit();
            this.c1CDockMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusPnlMainLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CDockLeft)).BeginInit();
            this.c1CDockLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DTabLeft)).BeginInit();
            this.c1DTabLeft.SuspendLayout();
            (this.c1DTabLeftPgShortcuts).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1OBarLeft)).BeginInit();
            (this.c1OBarLeft).SuspendLayout();
            (this.c1OBarLeftPgTRS).SuspendLayout();
            (this.c1OBarLeftPgConnections).SuspendLayout();
            (this.c1OBarLeftPgSites).SuspendLayout();
            (this.c1OBarLeftPgMyData).SuspendLayout();
            (this.c1OBarLeftPgDesktop).SuspendLayout();
            this.panelTitleLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1CDockBottom)).BeginInit();
            this.c1CDockBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DTabBottom)).BeginInit();
            this.c1DTabBottom.SuspendLayout();
            (this.c1DTabBottomPgOutput).SuspendLayout();
            this.panelPictures.SuspendLayout();
            this.tabOutput.SuspendLayout();
            this.tabOutputPgStatus.SuspendLayout();
            this.tabOutputPgDiagnostic.SuspendLayout();
            this.panelTitleBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1CDockRight)).BeginInit();
            this.c1CDockRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DTabRight)).BeginInit();
            this.c1DTabRight.SuspendLayout();
            (this.c1DTabRightPgGraphList).SuspendLayout();
            this.panelTitleRight.SuspendLayout();
            this.panelTitleMid.SuspendLayout();
            this.panelTitleMidTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DTabMid)).BeginInit();
            this.c1DTabMid.SuspendLayout();
            (this.c1DTabMidPgDisplays).SuspendLayout();
            this.panelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axWBrowser)).BeginInit();
            this.panelBrowse.SuspendLayout();
            this.panelOverlay.SuspendLayout();
            this.panelData.SuspendLayout();
            this.panelBrowseDesktop.SuspendLayout();
            this.panelBrowseFolder.SuspendLayout();
            this.panelMidTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1MainMenu1
            // 
            this.c1MainMenu1.CommandHolder = this.c1CommandHolderMain;
            this.c1MainMenu1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CLinkFile,
            this.c1CLinkEdit,
            this.c1CLinkView,
            this.c1CLinkGo,
            this.c1CLinkTools,
            this.c1CLinkEquations,
            this.c1CLinkActions,
            this.c1CLinkListActions,
            this.c1CLinkWork,
            this.c1CLinkWindow,
            this.c1CLinkHelp});
            this.c1MainMenu1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.c1MainMenu1.Name = "c1MainMenu1";
            this.c1MainMenu1.Size = new System.Drawing.Size(640, 23);
            this.c1MainMenu1.Text = "Main Menu 1";
            // 
            // c1CommandHolderMain
            // 
            this.c1CommandHolderMain.Commands.AddRange(new C1.Win.C1Command.C1Command[] {
            (this.c1CommandFile),
            (this.c1CommandFileOpen),
            (this.c1CommandFileSave),
            (this.c1CommandFilePrintPreview),
            (this.c1CommandFilePrint),
            (this.c1CommandFileMail),
            (this.c1CommandFileRecentFiles),
            (this.c1CommandFileRecentFile),
            (this.c1CommandFileExit),
            (this.c1CommandEditCut),
            (this.c1CommandEdit),
            (this.c1CommandEditCopy),
            (this.c1CommandEditPaste),
            (this.c1CommandEditDelete),
            (this.c1CommandEditSelectAll),
            (this.c1CommandView),
            (this.c1CommandViewStatusBar),
            (this.c1CommandViewConnectionTree),
            (this.c1CommandViewBackupList),
            (this.c1CommandViewToolbars),
            (this.c1CommandViewToolbarFile),
            (this.c1CommandViewToolbarView),
            (this.c1CommandViewToolbarTools),
            (this.c1CommandViewToolbarEquations),
            (this.c1CommandViewToolbarHelp),
            (this.c1CommandViewToolbarEdit),
            (this.c1CommandViewGoTo),
            (this.c1CommandViewGoToBack),
            (this.c1CommandViewGoToForward),
            (this.c1CommandViewGoToUp),
            (this.c1CommandViewStop),
            (this.c1CommandViewRefresh),
            (this.c1CommandViewGoToHome),
            (this.c1CommandViewGoToSearch),
            (this.c1CommandViewLogs),
            (this.c1CommandGo),
            (this.c1CommandGoTRS),
            (this.c1CommandGoConnections),
            (this.c1CommandGoSites),
            (this.c1CommandGoScheduler),
            (this.c1CommandGoMyData),
            (this.c1CommandGoDesktop),
            (this.c1CommandTools),
            (this.c1CommandToolsLoggerCal),
            (this.c1CommandToolsCustomize),
            (this.c1CommandToolsOptions),
            (this.c1CommandToolsLoggersSettings),
            (this.c1CommandToolsPreferred),
            (this.c1CommandToolsMultiConnLoggerActs),
            (this.c1CommandToolsUnits),
            (this.c1CommandEquations),
            (this.c1CommandEquationsWizard),
            (this.c1CommandEquationsEdit),
            (this.c1CommandEquationsImport),
            (this.c1CommandEquationsExport),
            (this.c1CommandEquationsCompound),
            (this.c1CommandEquationsDelete),
            (this.c1CommandActions),
            (this.c1CommandActionsToggle),
            (this.c1CommandActionsNewFolder),
            (this.c1CommandActionsLogViewer),
            (this.c1CommandActionsImport),
            (this.c1CommandActionsScanConnections),
            (this.c1CommandActionsScanPort),
            (this.c1CommandActionsCloseConnection),
            (this.c1CommandActionsReloadSites),
            (this.c1CommandActionsAddSite),
            (this.c1CommandActionsScanSite),
            (this.c1CommandActionsSiteDelete),
            (this.c1CommandActionsContact),
            (this.c1CommandActionsBackup),
            (this.c1CommandActionsLoggerSetup),
            (this.c1CommandActionsLoggerClear),
            (this.c1CommandActionsCloseLogger),
            (this.c1CommandActionsMaximizeRealtime),
            (this.c1CommandActionsRealtimeOff),
            (this.c1CommandActionsRealtimeOn),
            (this.c1CommandActionsLoggerVChannelWizard),
            (this.c1CommandActionsLoggerOK),
            (this.c1CommandActionsLoggerApply),
            (this.c1CommandActionsLoggerCancel),
            (this.c1CommandActionsLoggerHelp),
            (this.c1CommandActionsScheduleOn),
            (this.c1CommandActionsScheduleOff),
            (this.c1CommandActionsOpen),
            (this.c1CommandActionsAddGraph),
            (this.c1CommandActionsSetSchedule),
            (this.c1CommandActionsRename),
            (this.c1CommandActionsApplySettings),
            (this.c1CommandActionsSettings),
            (this.c1CommandActionsRefreshConnection),
            (this.c1CommandActionsSystemSettings),
            (this.c1CommandListActions),
            (this.c1CommandListActionsClearList),
            (this.c1CommandListActionsClearFile),
            (this.c1CommandListActionsGraphList),
            (this.c1CommandWork),
            (this.c1CommandWorkImport),
            (this.c1CommandWorkOpen),
            (this.c1CommandWorkAddGraph),
            (this.c1CommandWindow),
            (this.c1CommandWindowCascade),
            (this.c1CommandWindowTile),
            (this.c1CommandWindowRecentWindow),
            (this.c1CommandHelp),
            (this.c1CommandHelpHelp),
            (this.c1CommandHelpEnterNumber),
            (this.c1CommandHelpSearch),
            (this.c1CommandHelpWeb),
            (this.c1CommandHelpAbout)});
            this.c1CommandHolderMain.ImageList = this.imageListMenu;
            this.c1CommandHolderMain.ImageTransparentColor = Color.Magenta;
            this.c1CommandHolderMain.Layout = ((string)(appSettingsReader.GetValue("c1CommandHolderMain.Layout", typeof(string))));
            this.c1CommandHolderMain.LayoutKeyName = "c1CommandHolderMain.Layout";
            this.c1CommandHolderMain.LookAndFeel = C1.Win.C1Command.LookAndFeelEnum.Office2007;
            this.c1CommandHolderMain.Owner = this;
            this.c1CommandHolderMain.LayoutLoad += new System.EventHandler(this.c1CommandHolderMain_LayoutLoad);
            // 
            // c1CommandFile
            // 
            this.c1CommandFile.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CLinkFileOpen,
            this.c1CLinkFileSave,
            this.c1CLinkFilePrintPreview,
            this.c1CLinkFilePrint,
            this.c1CLinkFileMail,
            this.c1CLinkFileRecentFiles,
            this.c1CLinkFileExit});
            this.c1CommandFile.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World, ((byte)(0)));
            this.c1CommandFile.HideNonRecentLinks = false;
            this.c1CommandFile.Name = "c1CommandFile";
            this.c1CommandFile.Text = "&File";
            this.c1CommandFile.Popup += new System.EventHandler(this.c1CommandFile_Popup);
            // 
            // c1CLinkFileOpen
            // 
            this.c1CLinkFileOpen.Command = this.c1CommandFileOpen;
            // 
            // c1CommandFileOpen
            // 
            this.c1CommandFileOpen.ImageIndex = 61;
            this.c1CommandFileOpen.Name = "c1CommandFileOpen";
            this.c1CommandFileOpen.Shortcut = Shortcut.CtrlO;
            this.c1CommandFileOpen.Text = "&Open...";
            this.c1CommandFileOpen.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandFileOpen_Click);
            // 
            // c1CLinkFileSave
            // 
            this.c1CLinkFileSave.Command = this.c1CommandFileSave;
            this.c1CLinkFileSave.Delimiter = true;
            // 
            // c1CommandFileSave
            // 
            this.c1CommandFileSave.Enabled = false;
            this.c1CommandFileSave.ImageIndex = 65;
            this.c1CommandFileSave.Name = "c1CommandFileSave";
            this.c1CommandFileSave.Shortcut = Shortcut.CtrlS;
            this.c1CommandFileSave.Text = "&Save";
            this.c1CommandFileSave.Visible = false;
            this.c1CommandFileSave.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandFileSave_Click);
            // 
            // c1CLinkFilePrintPreview
            // 
            this.c1CLinkFilePrintPreview.Command = this.c1CommandFilePrintPreview;
            this.c1CLinkFilePrintPreview.Delimiter = true;
            // 
            // c1CommandFilePrintPreview
            // 
            this.c1CommandFilePrintPreview.Enabled = false;
            this.c1CommandFilePrintPreview.ImageIndex = 64;
            this.c1CommandFilePrintPreview.Name = "c1CommandFilePrintPreview";
            this.c1CommandFilePrintPreview.Text = "Print Pre&view";
            this.c1CommandFilePrintPreview.Visible = false;
            this.c1CommandFilePrintPreview.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandFilePrintPreview_Click);
            // 
            // c1CLinkFilePrint
            // 
            this.c1CLinkFilePrint.Command = this.c1CommandFilePrint;
            // 
            // c1CommandFilePrint
            // 
            this.c1CommandFilePrint.Enabled = false;
            this.c1CommandFilePrint.ImageIndex = 63;
            this.c1CommandFilePrint.Name = "c1CommandFilePrint";
            this.c1CommandFilePrint.Shortcut = Shortcut.CtrlP;
            this.c1CommandFilePrint.Text = "&Print...";
            this.c1CommandFilePrint.Visible = false;
            this.c1CommandFilePrint.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandFilePrint_Click);
            // 
            // c1CLinkFileMail
            // 
            this.c1CLinkFileMail.Command = this.c1CommandFileMail;
            this.c1CLinkFileMail.Delimiter = true;
            // 
            // c1CommandFileMail
            // 
            this.c1CommandFileMail.Enabled = false;
            this.c1CommandFileMail.ImageIndex = 62;
            this.c1CommandFileMail.Name = "c1CommandFileMail";
            this.c1CommandFileMail.Text = "Sen&d...";
            this.c1CommandFileMail.Visible = false;
            this.c1CommandFileMail.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandFileMail_Click);
            // 
            // c1CLinkFileRecentFiles
            // 
            this.c1CLinkFileRecentFiles.Command = this.c1CommandFileRecentFiles;
            this.c1CLinkFileRecentFiles.Delimiter = true;
            this.c1CommandFileRecentFiles.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CLinkFileRecentFile0});
            this.c1CommandFileRecentFiles.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World, ((byte)(0)));
            this.c1CommandFileRecentFiles.HideNonRecentLinks = false;
            this.c1CommandFileRecentFiles.Name = "c1CommandFileRecentFiles";
            this.c1CommandFileRecentFiles.Text = "Recent &Files";
            // 
            // c1CLinkFileRecentFile0
            // 
            this.c1CLinkFileRecentFile0.Command = this.c1CommandFileRecentFile;
            // 
            // c1CommandFileRecentFile
            // 
            this.c1CommandFileRecentFile.Name = "c1CommandFileRecentFile";
            this.c1CommandFileRecentFile.Text = "&0 Recent File";
            this.c1CommandFileRecentFile.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandFileRecentFile_Click);
            // 
            // c1CLinkFileExit
            // 
            this.c1CLinkFileExit.Command = this.c1CommandFileExit;
            this.c1CLinkFileExit.Delimiter = true;
            // 
            // c1CommandFileExit
            // 
            this.c1CommandFileExit.Name = "c1CommandFileExit";
            this.c1CommandFileExit.Text = "E&xit";
            this.c1CommandFileExit.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandFileExit_Click);
            // 
            // c1CommandEditCut
            // 
            this.c1CommandEditCut.Enabled = false;
            this.c1CommandEditCut.ImageIndex = 1;
            this.c1CommandEditCut.Name = "c1CommandEditCut";
            this.c1CommandEditCut.Shortcut = Shortcut.CtrlX;
            this.c1CommandEditCut.Text = "Cu&t";
            this.c1CommandEditCut.Visible = false;
            this.c1CommandEditCut.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandEditCut_Click);
            // 
            // c1CommandEdit
            // 
            this.c1CommandEdit.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CLinkEditCut,
            this.c1CLinkEditCopy,
            this.c1CLinkEditPaste,
            this.c1CLinkEditDelete,
            this.c1CLinkEditSelectAll});
            this.c1CommandEdit.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World, ((byte)(0)));
            this.c1CommandEdit.HideNonRecentLinks = false;
            this.c1CommandEdit.Name = "c1CommandEdit";
            this.c1CommandEdit.Text = "&Edit";
            // 
            // c1CLinkEditCut
            // 
            this.c1CLinkEditCut.Command = this.c1CommandEditCut;
            // 
            // c1CLinkEditCopy
            // 
            this.c1CLinkEditCopy.Command = this.c1CommandEditCopy;
            // 
            // c1CommandEditCopy
            // 
            this.c1CommandEditCopy.Enabled = false;
            this.c1CommandEditCopy.ImageIndex = 0;
            this.c1CommandEditCopy.Name = "c1CommandEditCopy";
            this.c1CommandEditCopy.Shortcut = Shortcut.CtrlC;
            this.c1CommandEditCopy.Text = "&Copy";
            this.c1CommandEditCopy.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandEditCopy_Click);
            // 
            // c1CLinkEditPaste
            // 
            this.c1CLinkEditPaste.Command = this.c1CommandEditPaste;
            // 
            // c1CommandEditPaste
            // 
            this.c1CommandEditPaste.Enabled = false;
            this.c1CommandEditPaste.ImageIndex = 3;
            this.c1CommandEditPaste.Name = "c1CommandEditPaste";
            this.c1CommandEditPaste.Shortcut = Shortcut.CtrlV;
            this.c1CommandEditPaste.Text = "&Paste";
            this.c1CommandEditPaste.Visible = false;
            this.c1CommandEditPaste.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandEditPaste_Click);
            // 
            // c1CLinkEditDelete
            // 
            this.c1CLinkEditDelete.Command = this.c1CommandEditDelete;
            // 
            // c1CommandEditDelete
            // 
            this.c1CommandEditDelete.Enabled = false;
            this.c1CommandEditDelete.ImageIndex = 2;
            this.c1CommandEditDelete.Name = "c1CommandEditDelete";
            this.c1CommandEditDelete.Shortcut = Shortcut.Del;
            this.c1CommandEditDelete.Text = "&Delete";
            this.c1CommandEditDelete.Visible = false;
            this.c1CommandEditDelete.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandEditDelete_Click);
            // 
            // c1CLinkEditSelectAll
            // 
            this.c1CLinkEditSelectAll.Command = this.c1CommandEditSelectAll;
            this.c1CLinkEditSelectAll.Delimiter = true;
            // 
            // c1CommandEditSelectAll
            // 
            this.c1CommandEditSelectAll.Enabled = false;
            this.c1CommandEditSelectAll.Name = "c1CommandEditSelectAll";
            this.c1CommandEditSelectAll.Shortcut = Shortcut.CtrlA;
            this.c1CommandEditSelectAll.Text = "Select &All";
            this.c1CommandEditSelectAll.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandEditSelectAll_Click);
            // 
            // c1CommandView
            // 
            this.c1CommandView.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CLinkViewToolbars,
            this.c1CLinkViewStatusBar,
            this.c1CLinkViewConnectionTree,
            this.c1CLinkViewBackupList,
            this.c1CLinkViewGoTo,
            this.c1CLinkViewStop,
            this.c1CLinkViewRefresh,
            this.c1CLinkViewLogs});
            this.c1CommandView.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World, ((byte)(0)));
            this.c1CommandView.HideNonRecentLinks = false;
            this.c1CommandView.Name = "c1CommandView";
            this.c1CommandView.Text = "&View";
            this.c1CommandView.Popup += new System.EventHandler(this.c1CommandView_Popup);
            // 
            // c1CLinkViewToolbars
            // 
            this.c1CLinkViewToolbars.Command = this.c1CommandViewToolbars;
            // 
            // c1CommandViewToolbars
            // 
            this.c1CommandViewToolbars.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CLinkViewToolbarFile,
            this.c1CLinkViewToolbarEdit,
            this.c1CLinkViewToolbarView,
            this.c1CLinkViewToolbarTools,
            this.c1CLinkViewToolbarEquations,
            this.c1CLinkViewToolbarHelp});
            this.c1CommandViewToolbars.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World, ((byte)(0)));
            this.c1CommandViewToolbars.HideNonRecentLinks = false;
            this.c1CommandViewToolbars.Name = "c1CommandViewToolbars";
            this.c1CommandViewToolbars.Text = "&Toolbars";
            this.c1CommandViewToolbars.Popup += new System.EventHandler(this.c1CommandViewToolbars_Popup);
            // 
            // c1CLinkViewToolbarFile
            // 
            this.c1CLinkViewToolbarFile.Command = this.c1CommandViewToolbarFile;
            // 
            // c1CommandViewToolbarFile
            // 
            this.c1CommandViewToolbarFile.Name = "c1CommandViewToolbarFile";
            this.c1CommandViewToolbarFile.Text = "&File Toolbar";
            this.c1CommandViewToolbarFile.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewToolbarFile_Click);
            // 
            // c1CLinkViewToolbarEdit
            // 
            this.c1CLinkViewToolbarEdit.Command = this.c1CommandViewToolbarEdit;
            // 
            // c1CommandViewToolbarEdit
            // 
            this.c1CommandViewToolbarEdit.Name = "c1CommandViewToolbarEdit";
            this.c1CommandViewToolbarEdit.Text = "&Edit Toolbar";
            this.c1CommandViewToolbarEdit.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewToolbarEdit_Click);
            // 
            // c1CLinkViewToolbarView
            // 
            this.c1CLinkViewToolbarView.Command = this.c1CommandViewToolbarView;
            // 
            // c1CommandViewToolbarView
            // 
            this.c1CommandViewToolbarView.Name = "c1CommandViewToolbarView";
            this.c1CommandViewToolbarView.Text = "&View Toolbar";
            this.c1CommandViewToolbarView.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewToolbarView_Click);
            // 
            // c1CLinkViewToolbarTools
            // 
            this.c1CLinkViewToolbarTools.Command = this.c1CommandViewToolbarTools;
            // 
            // c1CommandViewToolbarTools
            // 
            this.c1CommandViewToolbarTools.Name = "c1CommandViewToolbarTools";
            this.c1CommandViewToolbarTools.Text = "&Tools Toolbar";
            this.c1CommandViewToolbarTools.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewToolbarTools_Click);
            // 
            // c1CLinkViewToolbarEquations
            // 
            this.c1CLinkViewToolbarEquations.Command = this.c1CommandViewToolbarEquations;
            // 
            // c1CommandViewToolbarEquations
            // 
            this.c1CommandViewToolbarEquations.Name = "c1CommandViewToolbarEquations";
            this.c1CommandViewToolbarEquations.Text = "E&quations Toolbar";
            this.c1CommandViewToolbarEquations.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewToolbarEquations_Click);
            // 
            // c1CLinkViewToolbarHelp
            // 
            this.c1CLinkViewToolbarHelp.Command = this.c1CommandViewToolbarHelp;
            // 
            // c1CommandViewToolbarHelp
            // 
            this.c1CommandViewToolbarHelp.Name = "c1CommandViewToolbarHelp";
            this.c1CommandViewToolbarHelp.Text = "&Help Toolbar";
            this.c1CommandViewToolbarHelp.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewToolbarHelp_Click);
            // 
            // c1CLinkViewStatusBar
            // 
            this.c1CLinkViewStatusBar.Command = this.c1CommandViewStatusBar;
            // 
            // c1CommandViewStatusBar
            // 
            this.c1CommandViewStatusBar.Checked = true;
            this.c1CommandViewStatusBar.Name = "c1CommandViewStatusBar";
            this.c1CommandViewStatusBar.Text = "&Status Bar";
            this.c1CommandViewStatusBar.Visible = false;
            this.c1CommandViewStatusBar.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewStatusBar_Click);
            // 
            // c1CLinkViewConnectionTree
            // 
            this.c1CLinkViewConnectionTree.Command = this.c1CommandViewConnectionTree;
            // 
            // c1CommandViewConnectionTree
            // 
            this.c1CommandViewConnectionTree.Checked = true;
            this.c1CommandViewConnectionTree.Name = "c1CommandViewConnectionTree";
            this.c1CommandViewConnectionTree.Text = "&Connection Tree";
            this.c1CommandViewConnectionTree.Visible = false;
            this.c1CommandViewConnectionTree.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewConnectionTree_Click);
            // 
            // c1CLinkViewBackupList
            // 
            this.c1CLinkViewBackupList.Command = this.c1CommandViewBackupList;
            // 
            // c1CommandViewBackupList
            // 
            this.c1CommandViewBackupList.Checked = true;
            this.c1CommandViewBackupList.Name = "c1CommandViewBackupList";
            this.c1CommandViewBackupList.Text = "&Backup List";
            this.c1CommandViewBackupList.Visible = false;
            this.c1CommandViewBackupList.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewBackupList_Click);
            // 
            // c1CLinkViewGoTo
            // 
            this.c1CLinkViewGoTo.Command = this.c1CommandViewGoTo;
            this.c1CLinkViewGoTo.Delimiter = true;
            // 
            // c1CommandViewGoTo
            // 
            this.c1CommandViewGoTo.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CLinkViewGoToBack,
            this.c1CLinkViewGoToForward,
            this.c1CLinkViewGoToUp,
            this.c1CLinkViewGoToHome,
            this.c1CLinkViewGoToSearch});
            this.c1CommandViewGoTo.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World, ((byte)(0)));
            this.c1CommandViewGoTo.Name = "c1CommandViewGoTo";
            this.c1CommandViewGoTo.Text = "&Go To";
            // 
            // c1CLinkViewGoToBack
            // 
            this.c1CLinkViewGoToBack.Command = this.c1CommandViewGoToBack;
            // 
            // c1CommandViewGoToBack
            // 
            this.c1CommandViewGoToBack.ImageIndex = 54;
            this.c1CommandViewGoToBack.Name = "c1CommandViewGoToBack";
            this.c1CommandViewGoToBack.Text = "&Back";
            this.c1CommandViewGoToBack.Visible = false;
            this.c1CommandViewGoToBack.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewGoToBack_Click);
            // 
            // c1CLinkViewGoToForward
            // 
            this.c1CLinkViewGoToForward.Command = this.c1CommandViewGoToForward;
            // 
            // c1CommandViewGoToForward
            // 
            this.c1CommandViewGoToForward.ImageIndex = 55;
            this.c1CommandViewGoToForward.Name = "c1CommandViewGoToForward";
            this.c1CommandViewGoToForward.Text = "&Forward";
            this.c1CommandViewGoToForward.Visible = false;
            this.c1CommandViewGoToForward.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewGoToForward_Click);
            // 
            // c1CLinkViewGoToUp
            // 
            this.c1CLinkViewGoToUp.Command = this.c1CommandViewGoToUp;
            // 
            // c1CommandViewGoToUp
            // 
            this.c1CommandViewGoToUp.ImageIndex = 56;
            this.c1CommandViewGoToUp.Name = "c1CommandViewGoToUp";
            this.c1CommandViewGoToUp.Text = "&Up One Level";
            this.c1CommandViewGoToUp.Visible = false;
            this.c1CommandViewGoToUp.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewGoToUp_Click);
            // 
            // c1CLinkViewGoToHome
            // 
            this.c1CLinkViewGoToHome.Command = this.c1CommandViewGoToHome;
            this.c1CLinkViewGoToHome.Delimiter = true;
            // 
            // c1CommandViewGoToHome
            // 
            this.c1CommandViewGoToHome.ImageIndex = 59;
            this.c1CommandViewGoToHome.Name = "c1CommandViewGoToHome";
            this.c1CommandViewGoToHome.Text = "&Home Page";
            this.c1CommandViewGoToHome.Visible = false;
            this.c1CommandViewGoToHome.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewGoToHome_Click);
            // 
            // c1CLinkViewGoToSearch
            // 
            this.c1CLinkViewGoToSearch.Command = this.c1CommandViewGoToSearch;
            // 
            // c1CommandViewGoToSearch
            // 
            this.c1CommandViewGoToSearch.ImageIndex = 60;
            this.c1CommandViewGoToSearch.Name = "c1CommandViewGoToSearch";
            this.c1CommandViewGoToSearch.Shortcut = Shortcut.CtrlE;
            this.c1CommandViewGoToSearch.Text = "S&earch";
            this.c1CommandViewGoToSearch.Visible = false;
            this.c1CommandViewGoToSearch.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewGoToSearch_Click);
            // 
            // c1CLinkViewStop
            // 
            this.c1CLinkViewStop.Command = this.c1CommandViewStop;
            // 
            // c1CommandViewStop
            // 
            this.c1CommandViewStop.ImageIndex = 57;
            this.c1CommandViewStop.Name = "c1CommandViewStop";
            this.c1CommandViewStop.Text = "&Stop";
            this.c1CommandViewStop.Visible = false;
            this.c1CommandViewStop.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewStop_Click);
            // 
            // c1CLinkViewRefresh
            // 
            this.c1CLinkViewRefresh.Command = this.c1CommandViewRefresh;
            // 
            // c1CommandViewRefresh
            // 
            this.c1CommandViewRefresh.ImageIndex = 58;
            this.c1CommandViewRefresh.Name = "c1CommandViewRefresh";
            this.c1CommandViewRefresh.Shortcut = Shortcut.F5;
            this.c1CommandViewRefresh.Text = "&Refresh";
            this.c1CommandViewRefresh.Visible = false;
            this.c1CommandViewRefresh.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewRefresh_Click);
            // 
            // c1CLinkViewLogs
            // 
            this.c1CLinkViewLogs.Command = this.c1CommandViewLogs;
            this.c1CLinkViewLogs.Delimiter = true;
            // 
            // c1CommandViewLogs
            // 
            this.c1CommandViewLogs.ImageIndex = 39;
            this.c1CommandViewLogs.Name = "c1CommandViewLogs";
            this.c1CommandViewLogs.Text = "&Message Logs";
            this.c1CommandViewLogs.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandViewLogs_Click);
            // 
            // c1CommandGo
            // 
            this.c1CommandGo.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CLinkGoTRS,
            this.c1CLinkGoConnections,
            this.c1CLinkGoSites,
            this.c1CLinkGoScheduler,
            this.c1CLinkGoMyData,
            this.c1CLinkGoDesktop});
            this.c1CommandGo.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World, ((byte)(0)));
            this.c1CommandGo.HideNonRecentLinks = false;
            this.c1CommandGo.Name = "c1CommandGo";
            this.c1CommandGo.Text = "&Go";
            this.c1CommandGo.Visible = false;
            // 
            // c1CLinkGoTRS
            // 
            this.c1CLinkGoTRS.Command = this.c1CommandGoTRS;
            // 
            // c1CommandGoTRS
            // 
            this.c1CommandGoTRS.ImageIndex = 48;
            this.c1CommandGoTRS.Name = "c1CommandGoTRS";
            this.c1CommandGoTRS.Text = "&TrendReader Explorer";
            this.c1CommandGoTRS.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandGoTRS_Click);
            // 
            // c1CLinkGoConnections
            // 
            this.c1CLinkGoConnections.Command = this.c1CommandGoConnections;
            // 
            // c1CommandGoConnections
            // 
            this.c1CommandGoConnections.ImageIndex = 49;
            this.c1CommandGoConnections.Name = "c1CommandGoConnections";
            this.c1CommandGoConnections.Text = "&Connections";
            this.c1CommandGoConnections.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandGoConnections_Click);
            // 
            // c1CLinkGoSites
            // 
            this.c1CLinkGoSites.Command = this.c1CommandGoSites;
            // 
            // c1CommandGoSites
            // 
            this.c1CommandGoSites.ImageIndex = 50;
            this.c1CommandGoSites.Name = "c1CommandGoSites";
            this.c1CommandGoSites.Text = "Connection &Settings";
            this.c1CommandGoSites.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandGoSites_Click);
            // 
            // c1CLinkGoScheduler
            // 
            this.c1CLinkGoScheduler.Command = this.c1CommandGoScheduler;
            // 
            // c1CommandGoScheduler
            // 
            this.c1CommandGoScheduler.ImageIndex = 51;
            this.c1CommandGoScheduler.Name = "c1CommandGoScheduler";
            this.c1CommandGoScheduler.Text = "Sched&uler";
            this.c1CommandGoScheduler.Visible = false;
            this.c1CommandGoScheduler.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandGoScheduler_Click);
            // 
            // c1CLinkGoMyData
            // 
            this.c1CLinkGoMyData.Command = this.c1CommandGoMyData;
            // 
            // c1CommandGoMyData
            // 
            this.c1CommandGoMyData.ImageIndex = 52;
            this.c1CommandGoMyData.Name = "c1CommandGoMyData";
            this.c1CommandGoMyData.Text = "&Data Folder";
            this.c1CommandGoMyData.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandGoMyData_Click);
            // 
            // c1CLinkGoDesktop
            // 
            this.c1CLinkGoDesktop.Command = this.c1CommandGoDesktop;
            // 
            // c1CommandGoDesktop
            // 
            this.c1CommandGoDesktop.ImageIndex = 53;
            this.c1CommandGoDesktop.Name = "c1CommandGoDesktop";
            this.c1CommandGoDesktop.Text = "Des&ktop";
            this.c1CommandGoDesktop.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandGoDesktop_Click);
            // 
            // c1CommandTools
            // 
            this.c1CommandTools.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CLinkToolsLoggerCal,
            this.c1CLinkToolsLoggersSettings,
            this.c1CLinkToolsPreferred,
            this.c1CLinkToolsMultiConnLoggerActs,
            this.c1CLinkToolsUnits,
            this.c1CLinkToolsCustomize,
            this.c1CLinkToolsOptions});
            this.c1CommandTools.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World, ((byte)(0)));
            this.c1CommandTools.HideNonRecentLinks = false;
            this.c1CommandTools.Name = "c1CommandTools";
            this.c1CommandTools.Text = "&Tools";
            // 
            // c1CLinkToolsLoggerCal
            // 
            this.c1CLinkToolsLoggerCal.Command = this.c1CommandToolsLoggerCal;
            // 
            // c1CommandToolsLoggerCal
            // 
            this.c1CommandToolsLoggerCal.ImageIndex = 5;
            this.c1CommandToolsLoggerCal.Name = "c1CommandToolsLoggerCal";
            this.c1CommandToolsLoggerCal.Text = "&Logger Calibration";
            this.c1CommandToolsLoggerCal.Visible = false;
            this.c1CommandToolsLoggerCal.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandToolsLoggerCal_Click);
            // 
            // c1CLinkToolsLoggersSettings
            // 
            this.c1CLinkToolsLoggersSettings.Command = this.c1CommandToolsLoggersSettings;
            // 
            // c1CommandToolsLoggersSettings
            // 
            this.c1CommandToolsLoggersSettings.ImageIndex = 29;
            this.c1CommandToolsLoggersSettings.Name = "c1CommandToolsLoggersSettings";
            this.c1CommandToolsLoggersSettings.Text = "Logger L&ist...";
            this.c1CommandToolsLoggersSettings.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandToolsLoggersSettings_Click);
            // 
            // c1CLinkToolsPreferred
            // 
            this.c1CLinkToolsPreferred.Command = this.c1CommandToolsPreferred;
            // 
            // c1CommandToolsPreferred
            // 
            this.c1CommandToolsPreferred.ImageIndex = 68;
            this.c1CommandToolsPreferred.Name = "c1CommandToolsPreferred";
            this.c1CommandToolsPreferred.Text = "Pr&eferred Loggers...";
            this.c1CommandToolsPreferred.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandToolsPreferred_Click);
            // 
            // c1CLinkToolsMultiConnLoggerActs
            // 
            this.c1CLinkToolsMultiConnLoggerActs.Command = this.c1CommandToolsMultiConnLoggerActs;
            // 
            // c1CommandToolsMultiConnLoggerActs
            // 
            this.c1CommandToolsMultiConnLoggerActs.ImageIndex = 76;
            this.c1CommandToolsMultiConnLoggerActs.Name = "c1CommandToolsMultiConnLoggerActs";
            this.c1CommandToolsMultiConnLoggerActs.Text = "&Multiple Actions...";
            this.c1CommandToolsMultiConnLoggerActs.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandToolsMultiConnLoggerActs_Click);
            // 
            // c1CLinkToolsUnits
            // 
            this.c1CLinkToolsUnits.Command = this.c1CommandToolsUnits;
            this.c1CLinkToolsUnits.Delimiter = true;
            // 
            // c1CommandToolsUnits
            // 
            this.c1CommandToolsUnits.ImageIndex = 67;
            this.c1CommandToolsUnits.Name = "c1CommandToolsUnits";
            this.c1CommandToolsUnits.ShowShortcut = false;
            this.c1CommandToolsUnits.Text = "Change &Units...";
            this.c1CommandToolsUnits.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandToolsUnits_Click);
            // 
            // c1CLinkToolsCustomize
            // 
            this.c1CLinkToolsCustomize.Command = this.c1CommandToolsCustomize;
            // 
            // c1CommandToolsCustomize
            // 
            this.c1CommandToolsCustomize.Name = "c1CommandToolsCustomize";
            this.c1CommandToolsCustomize.Text = "&Customize...";
            this.c1CommandToolsCustomize.Visible = false;
            this.c1CommandToolsCustomize.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandToolsCustomize_Click);
            // 
            // c1CLinkToolsOptions
            // 
            this.c1CLinkToolsOptions.Command = this.c1CommandToolsOptions;
            // 
            // c1CommandToolsOptions
            // 
            this.c1CommandToolsOptions.ImageIndex = 4;
            this.c1CommandToolsOptions.Name = "c1CommandToolsOptions";
            this.c1CommandToolsOptions.Text = "&Preferences...";
            this.c1CommandToolsOptions.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandToolsOptions_Click);
            // 
            // c1CommandEquations
            // 
            this.c1CommandEquations.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CLinkEquationsWizard,
            this.c1CLinkEquationsEdit,
            this.c1CLinkEquationsImport,
            this.c1CLinkEquationsExport,
            this.c1CLinkEquationsCompound,
            this.c1CLinkEquationsDelete});
            this.c1CommandEquations.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World, ((byte)(0)));
            this.c1CommandEquations.HideNonRecentLinks = false;
            this.c1CommandEquations.Name = "c1CommandEquations";
            this.c1CommandEquations.Text = "E&quations";
            // 
            // c1CLinkEquationsWizard
            // 
            this.c1CLinkEquationsWizard.Command = this.c1CommandEquationsWizard;
            // 
            // c1CommandEquationsWizard
            // 
            this.c1CommandEquationsWizard.ImageIndex = 10;
            this.c1CommandEquationsWizard.Name = "c1CommandEquationsWizard";
            this.c1CommandEquationsWizard.Text = "&New...";
            this.c1CommandEquationsWizard.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandEquationsWizard_Click);
            // 
            // c1CLinkEquationsEdit
            // 
            this.c1CLinkEquationsEdit.Command = this.c1CommandEquationsEdit;
            // 
            // c1CommandEquationsEdit
            // 
            this.c1CommandEquationsEdit.ImageIndex = 7;
            this.c1CommandEquationsEdit.Name = "c1CommandEquationsEdit";
            this.c1CommandEquationsEdit.Text = "&Edit...";
            this.c1CommandEquationsEdit.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandEquationsEdit_Click);
            // 
            // c1CLinkEquationsImport
            // 
            this.c1CLinkEquationsImport.Command = this.c1CommandEquationsImport;
            // 
            // c1CommandEquationsImport
            // 
            this.c1CommandEquationsImport.ImageIndex = 9;
            this.c1CommandEquationsImport.Name = "c1CommandEquationsImport";
            this.c1CommandEquationsImport.Text = "&Import...";
            this.c1CommandEquationsImport.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandEquationsImport_Click);
            // 
            // c1CLinkEquationsExport
            // 
            this.c1CLinkEquationsExport.Command = this.c1CommandEquationsExport;
            // 
            // c1CommandEquationsExport
            // 
            this.c1CommandEquationsExport.ImageIndex = 8;
            this.c1CommandEquationsExport.Name = "c1CommandEquationsExport";
            this.c1CommandEquationsExport.Text = "E&xport...";
            this.c1CommandEquationsExport.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandEquationsExport_Click);
            // 
            // c1CLinkEquationsCompound
            // 
            this.c1CLinkEquationsCompound.Command = this.c1CommandEquationsCompound;
            this.c1CLinkEquationsCompound.Delimiter = true;
            // 
            // c1CommandEquationsCompound
            // 
            this.c1CommandEquationsCompound.ImageIndex = 6;
            this.c1CommandEquationsCompound.Name = "c1CommandEquationsCompound";
            this.c1CommandEquationsCompound.Text = "&Compound Line...";
            this.c1CommandEquationsCompound.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandEquationsCompound_Click);
            // 
            // c1CLinkEquationsDelete
            // 
            this.c1CLinkEquationsDelete.Command = this.c1CommandEquationsDelete;
            this.c1CLinkEquationsDelete.Delimiter = true;
            // 
            // c1CommandEquationsDelete
            // 
            this.c1CommandEquationsDelete.ImageIndex = 11;
            this.c1CommandEquationsDelete.Name = "c1CommandEquationsDelete";
            this.c1CommandEquationsDelete.Text = "&Delete...";
            this.c1CommandEquationsDelete.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandEquationsDelete_Click);
            // 
            // c1CommandActions
            // 
            this.c1CommandActions.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CLinkActionsContact,
            this.c1CLinkActionsBackup,
            this.c1CLinkActionsLoggerSetup,
            this.c1CLinkActionsLoggerClear,
            this.c1CLinkActionsCloseLogger,
            this.c1CLinkActionsMaximizeRealtime,
            this.c1CLinkActionsRealtimeOn,
            this.c1CLinkActionsRealtimeOff,
            this.c1CLinkActionsLoggerVChannelWizard,
            this.c1CLinkActionsLoggerOK,
            this.c1CLinkActionsLoggerApply,
            this.c1CLinkActionsLoggerCancel,
            this.c1CLinkActionsLoggerHelp,
            this.c1CLinkActionsScanPort,
            this.c1CLinkActionsCloseConnection,
            this.c1CLinkActionsScanSite,
            this.c1CLinkActionsSettings,
            this.c1CLinkActionsAddSite,
            this.c1CLinkActionsRefreshConnection,
            this.c1CLinkActionsSystemSettings,
            this.c1CLinkActionsApplySettings,
            this.c1CLinkActionsRename,
            this.c1CLinkActionsSiteDelete,
            this.c1CLinkActionsScanConnections,
            this.c1CLinkActionsReloadSites,
            this.c1CLinkActionsSetSchedule,
            this.c1CLinkActionsScheduleOn,
            this.c1CLinkActionsScheduleOff,
            this.c1CLinkActionsNewFolder,
            this.c1CLinkActionsOpen,
            this.c1CLinkActionsAddGraph,
            this.c1CLinkActionsImport,
            this.c1CLinkActionsToggle,
            this.c1CLinkActionsLogViewer});
            this.c1CommandActions.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World, ((byte)(0)));
            this.c1CommandActions.HideNonRecentLinks = false;
            this.c1CommandActions.Name = "c1CommandActions";
            this.c1CommandActions.Text = "&Actions";
            this.c1CommandActions.Popup += new System.EventHandler(this.c1CommandActions_Popup);
            this.c1CommandActions.Select += new System.EventHandler(this.c1CommandActions_Select);
            // 
            // c1CLinkActionsContact
            // 
            this.c1CLinkActionsContact.Command = this.c1CommandActionsContact;
            // 
            // c1CommandActionsContact
            // 
            this.c1CommandActionsContact.ImageIndex = 22;
            this.c1CommandActionsContact.Name = "c1CommandActionsContact";
            this.c1CommandActionsContact.Text = "&Contact";
            this.c1CommandActionsContact.Visible = false;
            this.c1CommandActionsContact.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsContact_Click);
            // 
            // c1CLinkActionsBackup
            // 
            this.c1CLinkActionsBackup.Command = this.c1CommandActionsBackup;
            // 
            // c1CommandActionsBackup
            // 
            this.c1CommandActionsBackup.ImageIndex = 23;
            this.c1CommandActionsBackup.Name = "c1CommandActionsBackup";
            this.c1CommandActionsBackup.Text = "&Backup";
            this.c1CommandActionsBackup.Visible = false;
            this.c1CommandActionsBackup.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsBackup_Click);
            // 
            // c1CLinkActionsLoggerSetup
            // 
            this.c1CLinkActionsLoggerSetup.Command = this.c1CommandActionsLoggerSetup;
            // 
            // c1CommandActionsLoggerSetup
            // 
            this.c1CommandActionsLoggerSetup.ImageIndex = 24;
            this.c1CommandActionsLoggerSetup.Name = "c1CommandActionsLoggerSetup";
            this.c1CommandActionsLoggerSetup.Text = "Logger Set&up";
            this.c1CommandActionsLoggerSetup.Visible = false;
            this.c1CommandActionsLoggerSetup.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsLoggerSetup_Click);
            // 
            // c1CLinkActionsLoggerClear
            // 
            this.c1CLinkActionsLoggerClear.Command = this.c1CommandActionsLoggerClear;
            // 
            // c1CommandActionsLoggerClear
            // 
            this.c1CommandActionsLoggerClear.ImageIndex = 71;
            this.c1CommandActionsLoggerClear.Name = "c1CommandActionsLoggerClear";
            this.c1CommandActionsLoggerClear.Text = "Clear &Data";
            this.c1CommandActionsLoggerClear.Visible = false;
            this.c1CommandActionsLoggerClear.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsLoggerClear_Click);
            // 
            // c1CLinkActionsCloseLogger
            // 
            this.c1CLinkActionsCloseLogger.Command = this.c1CommandActionsCloseLogger;
            // 
            // c1CommandActionsCloseLogger
            // 
            this.c1CommandActionsCloseLogger.ImageIndex = 25;
            this.c1CommandActionsCloseLogger.Name = "c1CommandActionsCloseLogger";
            this.c1CommandActionsCloseLogger.Text = "Close &Logger";
            this.c1CommandActionsCloseLogger.Visible = false;
            this.c1CommandActionsCloseLogger.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsCloseLogger_Click);
            // 
            // c1CLinkActionsMaximizeRealtime
            // 
            this.c1CLinkActionsMaximizeRealtime.Command = this.c1CommandActionsMaximizeRealtime;
            // 
            // c1CommandActionsMaximizeRealtime
            // 
            this.c1CommandActionsMaximizeRealtime.ImageIndex = 26;
            this.c1CommandActionsMaximizeRealtime.Name = "c1CommandActionsMaximizeRealtime";
            this.c1CommandActionsMaximizeRealtime.Text = "&Maximize Realtime";
            this.c1CommandActionsMaximizeRealtime.Visible = false;
            this.c1CommandActionsMaximizeRealtime.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsMaximizeRealtime_Click);
            // 
            // c1CLinkActionsRealtimeOn
            // 
            this.c1CLinkActionsRealtimeOn.Command = this.c1CommandActionsRealtimeOn;
            // 
            // c1CommandActionsRealtimeOn
            // 
            this.c1CommandActionsRealtimeOn.ImageIndex = 35;
            this.c1CommandActionsRealtimeOn.Name = "c1CommandActionsRealtimeOn";
            this.c1CommandActionsRealtimeOn.Text = "St&art Realtime";
            this.c1CommandActionsRealtimeOn.Visible = false;
            this.c1CommandActionsRealtimeOn.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsRealtimeOn_Click);
            // 
            // c1CLinkActionsRealtimeOff
            // 
            this.c1CLinkActionsRealtimeOff.Command = this.c1CommandActionsRealtimeOff;
            // 
            // c1CommandActionsRealtimeOff
            // 
            this.c1CommandActionsRealtimeOff.ImageIndex = 34;
            this.c1CommandActionsRealtimeOff.Name = "c1CommandActionsRealtimeOff";
            this.c1CommandActionsRealtimeOff.Text = "St&op Realtime";
            this.c1CommandActionsRealtimeOff.Visible = false;
            this.c1CommandActionsRealtimeOff.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsRealtimeOff_Click);
            // 
            // c1CLinkActionsLoggerVChannelWizard
            // 
            this.c1CLinkActionsLoggerVChannelWizard.Command = this.c1CommandActionsLoggerVChannelWizard;
            // 
            // c1CommandActionsLoggerVChannelWizard
            // 
            this.c1CommandActionsLoggerVChannelWizard.ImageIndex = 75;
            this.c1CommandActionsLoggerVChannelWizard.Name = "c1CommandActionsLoggerVChannelWizard";
            this.c1CommandActionsLoggerVChannelWizard.Text = "&Virtual Channel Wizard";
            this.c1CommandActionsLoggerVChannelWizard.Visible = false;
            this.c1CommandActionsLoggerVChannelWizard.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsLoggerVChannelWizard_Click);
            // 
            // c1CLinkActionsLoggerOK
            // 
            this.c1CLinkActionsLoggerOK.Command = this.c1CommandActionsLoggerOK;
            // 
            // c1CommandActionsLoggerOK
            // 
            this.c1CommandActionsLoggerOK.ImageIndex = 72;
            this.c1CommandActionsLoggerOK.Name = "c1CommandActionsLoggerOK";
            this.c1CommandActionsLoggerOK.Text = "OK Setup";
            this.c1CommandActionsLoggerOK.Visible = false;
            this.c1CommandActionsLoggerOK.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsLoggerOK_Click);
            // 
            // c1CLinkActionsLoggerApply
            // 
            this.c1CLinkActionsLoggerApply.Command = this.c1CommandActionsLoggerApply;
            // 
            // c1CommandActionsLoggerApply
            // 
            this.c1CommandActionsLoggerApply.ImageIndex = 73;
            this.c1CommandActionsLoggerApply.Name = "c1CommandActionsLoggerApply";
            this.c1CommandActionsLoggerApply.Text = "Apply Setup";
            this.c1CommandActionsLoggerApply.Visible = false;
            this.c1CommandActionsLoggerApply.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsLoggerApply_Click);
            // 
            // c1CLinkActionsLoggerCancel
            // 
            this.c1CLinkActionsLoggerCancel.Command = this.c1CommandActionsLoggerCancel;
            // 
            // c1CommandActionsLoggerCancel
            // 
            this.c1CommandActionsLoggerCancel.ImageIndex = 74;
            this.c1CommandActionsLoggerCancel.Name = "c1CommandActionsLoggerCancel";
            this.c1CommandActionsLoggerCancel.Text = "Cancel Setup";
            this.c1CommandActionsLoggerCancel.Visible = false;
            this.c1CommandActionsLoggerCancel.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsLoggerCancel_Click);
            // 
            // c1CLinkActionsLoggerHelp
            // 
            this.c1CLinkActionsLoggerHelp.Command = this.c1CommandActionsLoggerHelp;
            // 
            // c1CommandActionsLoggerHelp
            // 
            this.c1CommandActionsLoggerHelp.ImageIndex = 36;
            this.c1CommandActionsLoggerHelp.Name = "c1CommandActionsLoggerHelp";
            this.c1CommandActionsLoggerHelp.Text = "Logger &Help";
            this.c1CommandActionsLoggerHelp.Visible = false;
            this.c1CommandActionsLoggerHelp.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsLoggerHelp_Click);
            // 
            // c1CLinkActionsScanPort
            // 
            this.c1CLinkActionsScanPort.Command = this.c1CommandActionsScanPort;
            // 
            // c1CommandActionsScanPort
            // 
            this.c1CommandActionsScanPort.ImageIndex = 19;
            this.c1CommandActionsScanPort.Name = "c1CommandActionsScanPort";
            this.c1CommandActionsScanPort.Text = "Scan &For Loggers";
            this.c1CommandActionsScanPort.Visible = false;
            this.c1CommandActionsScanPort.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsScanPort_Click);
            // 
            // c1CLinkActionsCloseConnection
            // 
            this.c1CLinkActionsCloseConnection.Command = this.c1CommandActionsCloseConnection;
            // 
            // c1CommandActionsCloseConnection
            // 
            this.c1CommandActionsCloseConnection.ImageIndex = 37;
            this.c1CommandActionsCloseConnection.Name = "c1CommandActionsCloseConnection";
            this.c1CommandActionsCloseConnection.Text = "C&lose Connection";
            this.c1CommandActionsCloseConnection.Visible = false;
            this.c1CommandActionsCloseConnection.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsCloseConnection_Click);
            // 
            // c1CLinkActionsScanSite
            // 
            this.c1CLinkActionsScanSite.Command = this.c1CommandActionsScanSite;
            // 
            // c1CommandActionsScanSite
            // 
            this.c1CommandActionsScanSite.ImageIndex = 21;
            this.c1CommandActionsScanSite.Name = "c1CommandActionsScanSite";
            this.c1CommandActionsScanSite.Text = "Scan S&ite";
            this.c1CommandActionsScanSite.Visible = false;
            this.c1CommandActionsScanSite.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsScanSite_Click);
            // 
            // c1CLinkActionsSettings
            // 
            this.c1CLinkActionsSettings.Command = this.c1CommandActionsSettings;
            // 
            // c1CommandActionsSettings
            // 
            this.c1CommandActionsSettings.ImageIndex = 33;
            this.c1CommandActionsSettings.Name = "c1CommandActionsSettings";
            this.c1CommandActionsSettings.Text = "Edit Connection Se&ttings...";
            this.c1CommandActionsSettings.Visible = false;
            this.c1CommandActionsSettings.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsSettings_Click);
            // 
            // c1CLinkActionsAddSite
            // 
            this.c1CLinkActionsAddSite.Command = this.c1CommandActionsAddSite;
            // 
            // c1CommandActionsAddSite
            // 
            this.c1CommandActionsAddSite.ImageIndex = 20;
            this.c1CommandActionsAddSite.Name = "c1CommandActionsAddSite";
            this.c1CommandActionsAddSite.Text = "&Add Connection Settings";
            this.c1CommandActionsAddSite.Visible = false;
            this.c1CommandActionsAddSite.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsAddSite_Click);
            // 
            // c1CLinkActionsRefreshConnection
            // 
            this.c1CLinkActionsRefreshConnection.Command = this.c1CommandActionsRefreshConnection;
            // 
            // c1CommandActionsRefreshConnection
            // 
            this.c1CommandActionsRefreshConnection.ImageIndex = 69;
            this.c1CommandActionsRefreshConnection.Name = "c1CommandActionsRefreshConnection";
            this.c1CommandActionsRefreshConnection.Text = "Refres&h Connection";
            this.c1CommandActionsRefreshConnection.Visible = false;
            this.c1CommandActionsRefreshConnection.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsRefreshConnection_Click);
            // 
            // c1CLinkActionsSystemSettings
            // 
            this.c1CLinkActionsSystemSettings.Command = this.c1CommandActionsSystemSettings;
            // 
            // c1CommandActionsSystemSettings
            // 
            this.c1CommandActionsSystemSettings.ImageIndex = 70;
            this.c1CommandActionsSystemSettings.Name = "c1CommandActionsSystemSettings";
            this.c1CommandActionsSystemSettings.Text = "Apply Syst&em Settings";
            this.c1CommandActionsSystemSettings.Visible = false;
            this.c1CommandActionsSystemSettings.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsSystemSettings_Click);
            // 
            // c1CLinkActionsApplySettings
            // 
            this.c1CLinkActionsApplySettings.Command = this.c1CommandActionsApplySettings;
            // 
            // c1CommandActionsApplySettings
            // 
            this.c1CommandActionsApplySettings.ImageIndex = 44;
            this.c1CommandActionsApplySettings.Name = "c1CommandActionsApplySettings";
            this.c1CommandActionsApplySettings.Text = "A&pply Settings";
            this.c1CommandActionsApplySettings.Visible = false;
            this.c1CommandActionsApplySettings.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsApplySettings_Click);
            // 
            // c1CLinkActionsRename
            // 
            this.c1CLinkActionsRename.Command = this.c1CommandActionsRename;
            // 
            // c1CommandActionsRename
            // 
            this.c1CommandActionsRename.ImageIndex = 43;
            this.c1CommandActionsRename.Name = "c1CommandActionsRename";
            this.c1CommandActionsRename.Text = "Re&name...";
            this.c1CommandActionsRename.Visible = false;
            this.c1CommandActionsRename.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsRename_Click);
            // 
            // c1CLinkActionsSiteDelete
            // 
            this.c1CLinkActionsSiteDelete.Command = this.c1CommandActionsSiteDelete;
            // 
            // c1CommandActionsSiteDelete
            // 
            this.c1CommandActionsSiteDelete.ImageIndex = 40;
            this.c1CommandActionsSiteDelete.Name = "c1CommandActionsSiteDelete";
            this.c1CommandActionsSiteDelete.Shortcut = Shortcut.CtrlD;
            this.c1CommandActionsSiteDelete.Text = "&Delete Connection Settings";
            this.c1CommandActionsSiteDelete.Visible = false;
            this.c1CommandActionsSiteDelete.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsSiteDelete_Click);
            // 
            // c1CLinkActionsScanConnections
            // 
            this.c1CLinkActionsScanConnections.Command = this.c1CommandActionsScanConnections;
            // 
            // c1CommandActionsScanConnections
            // 
            this.c1CommandActionsScanConnections.ImageIndex = 18;
            this.c1CommandActionsScanConnections.Name = "c1CommandActionsScanConnections";
            this.c1CommandActionsScanConnections.Text = "&Scan Connections";
            this.c1CommandActionsScanConnections.Visible = false;
            this.c1CommandActionsScanConnections.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsScanConnections_Click);
            // 
            // c1CLinkActionsReloadSites
            // 
            this.c1CLinkActionsReloadSites.Command = this.c1CommandActionsReloadSites;
            // 
            // c1CommandActionsReloadSites
            // 
            this.c1CommandActionsReloadSites.ImageIndex = 41;
            this.c1CommandActionsReloadSites.Name = "c1CommandActionsReloadSites";
            this.c1CommandActionsReloadSites.Text = "&Reload Connection Settings";
            this.c1CommandActionsReloadSites.Visible = false;
            this.c1CommandActionsReloadSites.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsReloadSites_Click);
            // 
            // c1CLinkActionsSetSchedule
            // 
            this.c1CLinkActionsSetSchedule.Command = this.c1CommandActionsSetSchedule;
            // 
            // c1CommandActionsSetSchedule
            // 
            this.c1CommandActionsSetSchedule.ImageIndex = 32;
            this.c1CommandActionsSetSchedule.Name = "c1CommandActionsSetSchedule";
            this.c1CommandActionsSetSchedule.Text = "Set Sc&hedule";
            this.c1CommandActionsSetSchedule.Visible = false;
            this.c1CommandActionsSetSchedule.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsSetSchedule_Click);
            // 
            // c1CLinkActionsScheduleOn
            // 
            this.c1CLinkActionsScheduleOn.Command = this.c1CommandActionsScheduleOn;
            // 
            // c1CommandActionsScheduleOn
            // 
            this.c1CommandActionsScheduleOn.ImageIndex = 27;
            this.c1CommandActionsScheduleOn.Name = "c1CommandActionsScheduleOn";
            this.c1CommandActionsScheduleOn.Text = "St&art Schedule";
            this.c1CommandActionsScheduleOn.Visible = false;
            this.c1CommandActionsScheduleOn.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsScheduleOn_Click);
            // 
            // c1CLinkActionsScheduleOff
            // 
            this.c1CLinkActionsScheduleOff.Command = this.c1CommandActionsScheduleOff;
            // 
            // c1CommandActionsScheduleOff
            // 
            this.c1CommandActionsScheduleOff.ImageIndex = 28;
            this.c1CommandActionsScheduleOff.Name = "c1CommandActionsScheduleOff";
            this.c1CommandActionsScheduleOff.Text = "St&op Schedule";
            this.c1CommandActionsScheduleOff.Visible = false;
            this.c1CommandActionsScheduleOff.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsScheduleOff_Click);
            // 
            // c1CLinkActionsNewFolder
            // 
            this.c1CLinkActionsNewFolder.Command = this.c1CommandActionsNewFolder;
            // 
            // c1CommandActionsNewFolder
            // 
            this.c1CommandActionsNewFolder.ImageIndex = 17;
            this.c1CommandActionsNewFolder.Name = "c1CommandActionsNewFolder";
            this.c1CommandActionsNewFolder.Shortcut = Shortcut.CtrlShiftE;
            this.c1CommandActionsNewFolder.Text = "Ne&w Folder";
            this.c1CommandActionsNewFolder.Visible = false;
            this.c1CommandActionsNewFolder.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsNewFolder_Click);
            // 
            // c1CLinkActionsOpen
            // 
            this.c1CLinkActionsOpen.Command = this.c1CommandActionsOpen;
            // 
            // c1CommandActionsOpen
            // 
            this.c1CommandActionsOpen.ImageIndex = 30;
            this.c1CommandActionsOpen.Name = "c1CommandActionsOpen";
            this.c1CommandActionsOpen.Text = "&Open";
            this.c1CommandActionsOpen.Visible = false;
            this.c1CommandActionsOpen.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsOpen_Click);
            // 
            // c1CLinkActionsAddGraph
            // 
            this.c1CLinkActionsAddGraph.Command = this.c1CommandActionsAddGraph;
            // 
            // c1CommandActionsAddGraph
            // 
            this.c1CommandActionsAddGraph.ImageIndex = 31;
            this.c1CommandActionsAddGraph.Name = "c1CommandActionsAddGraph";
            this.c1CommandActionsAddGraph.Text = "Add to &Graph List";
            this.c1CommandActionsAddGraph.Visible = false;
            this.c1CommandActionsAddGraph.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsAddGraph_Click);
            // 
            // c1CLinkActionsImport
            // 
            this.c1CLinkActionsImport.Command = this.c1CommandActionsImport;
            // 
            // c1CommandActionsImport
            // 
            this.c1CommandActionsImport.ImageIndex = 42;
            this.c1CommandActionsImport.Name = "c1CommandActionsImport";
            this.c1CommandActionsImport.Text = "&Import Equation";
            this.c1CommandActionsImport.Visible = false;
            this.c1CommandActionsImport.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsImport_Click);
            // 
            // c1CLinkActionsToggle
            // 
            this.c1CLinkActionsToggle.Command = this.c1CommandActionsToggle;
            // 
            // c1CommandActionsToggle
            // 
            this.c1CommandActionsToggle.ImageIndex = 38;
            this.c1CommandActionsToggle.Name = "c1CommandActionsToggle";
            this.c1CommandActionsToggle.Text = "&Toggle Folder";
            this.c1CommandActionsToggle.Visible = false;
            this.c1CommandActionsToggle.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsToggle_Click);
            // 
            // c1CLinkActionsLogViewer
            // 
            this.c1CLinkActionsLogViewer.Command = this.c1CommandActionsLogViewer;
            // 
            // c1CommandActionsLogViewer
            // 
            this.c1CommandActionsLogViewer.ImageIndex = 39;
            this.c1CommandActionsLogViewer.Name = "c1CommandActionsLogViewer";
            this.c1CommandActionsLogViewer.Text = "&Message Logs";
            this.c1CommandActionsLogViewer.Visible = false;
            this.c1CommandActionsLogViewer.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsLogViewer_Click);
            // 
            // c1CommandListActions
            // 
            this.c1CommandListActions.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CLinkListActionsGraphList,
            this.c1CLinkListActionsClearList,
            this.c1CLinkListActionsClearFile});
            this.c1CommandListActions.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World, ((byte)(0)));
            this.c1CommandListActions.HideNonRecentLinks = false;
            this.c1CommandListActions.Name = "c1CommandListActions";
            this.c1CommandListActions.Text = "&List Actions";
            this.c1CommandListActions.Visible = false;
            // 
            // c1CLinkListActionsGraphList
            // 
            this.c1CLinkListActionsGraphList.Command = this.c1CommandListActionsGraphList;
            // 
            // c1CommandListActionsGraphList
            // 
            this.c1CommandListActionsGraphList.Enabled = false;
            this.c1CommandListActionsGraphList.ImageIndex = 47;
            this.c1CommandListActionsGraphList.Name = "c1CommandListActionsGraphList";
            this.c1CommandListActionsGraphList.Text = "&Plot";
            this.c1CommandListActionsGraphList.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandListActionsGraphList_Click);
            // 
            // c1CLinkListActionsClearList
            // 
            this.c1CLinkListActionsClearList.Command = this.c1CommandListActionsClearList;
            // 
            // c1CommandListActionsClearList
            // 
            this.c1CommandListActionsClearList.Enabled = false;
            this.c1CommandListActionsClearList.ImageIndex = 45;
            this.c1CommandListActionsClearList.Name = "c1CommandListActionsClearList";
            this.c1CommandListActionsClearList.Text = "&Clear";
            this.c1CommandListActionsClearList.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandListActionsClearList_Click);
            // 
            // c1CLinkListActionsClearFile
            // 
            this.c1CLinkListActionsClearFile.Command = this.c1CommandListActionsClearFile;
            // 
            // c1CommandListActionsClearFile
            // 
            this.c1CommandListActionsClearFile.Enabled = false;
            this.c1CommandListActionsClearFile.ImageIndex = 46;
            this.c1CommandListActionsClearFile.Name = "c1CommandListActionsClearFile";
            this.c1CommandListActionsClearFile.Text = "&Remove";
            this.c1CommandListActionsClearFile.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandListActionsClearFile_Click);
            // 
            // c1CommandWork
            // 
            this.c1CommandWork.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CLinkWorkOpen,
            this.c1CLinkWorkAddGraph,
            this.c1CLinkWorkImport});
            this.c1CommandWork.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World, ((byte)(0)));
            this.c1CommandWork.Name = "c1CommandWork";
            this.c1CommandWork.Text = "&Work";
            this.c1CommandWork.Visible = false;
            this.c1CommandWork.Popup += new System.EventHandler(this.c1CommandWork_Popup);
            // 
            // c1CLinkWorkOpen
            // 
            this.c1CLinkWorkOpen.Command = this.c1CommandWorkOpen;
            // 
            // c1CommandWorkOpen
            // 
            this.c1CommandWorkOpen.ImageIndex = 30;
            this.c1CommandWorkOpen.Name = "c1CommandWorkOpen";
            this.c1CommandWorkOpen.Text = "&Open";
            this.c1CommandWorkOpen.Visible = false;
            this.c1CommandWorkOpen.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandWorkOpen_Click);
            // 
            // c1CLinkWorkAddGraph
            // 
            this.c1CLinkWorkAddGraph.Command = this.c1CommandWorkAddGraph;
            // 
            // c1CommandWorkAddGraph
            // 
            this.c1CommandWorkAddGraph.ImageIndex = 31;
            this.c1CommandWorkAddGraph.Name = "c1CommandWorkAddGraph";
            this.c1CommandWorkAddGraph.Text = "Add to &Graph List";
            this.c1CommandWorkAddGraph.Visible = false;
            this.c1CommandWorkAddGraph.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandWorkAddGraph_Click);
            // 
            // c1CLinkWorkImport
            // 
            this.c1CLinkWorkImport.Command = this.c1CommandWorkImport;
            this.c1CLinkWorkImport.Delimiter = true;
            // 
            // c1CommandWorkImport
            // 
            this.c1CommandWorkImport.ImageIndex = 42;
            this.c1CommandWorkImport.Name = "c1CommandWorkImport";
            this.c1CommandWorkImport.Text = "&Import Equation";
            this.c1CommandWorkImport.Visible = false;
            this.c1CommandWorkImport.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandWorkImport_Click);
            // 
            // c1CommandWindow
            // 
            this.c1CommandWindow.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CLinkWindowCascade,
            this.c1CLinkWindowTile,
            this.c1CLinkWindowRecentWindow});
            this.c1CommandWindow.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World, ((byte)(0)));
            this.c1CommandWindow.HideNonRecentLinks = false;
            this.c1CommandWindow.Name = "c1CommandWindow";
            this.c1CommandWindow.Text = "&Window";
            this.c1CommandWindow.Visible = false;
            // 
            // c1CLinkWindowCascade
            // 
            this.c1CLinkWindowCascade.Command = this.c1CommandWindowCascade;
            // 
            // c1CommandWindowCascade
            // 
            this.c1CommandWindowCascade.Name = "c1CommandWindowCascade";
            this.c1CommandWindowCascade.Text = "&Cascade";
            this.c1CommandWindowCascade.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandWindowCascade_Click);
            // 
            // c1CLinkWindowTile
            // 
            this.c1CLinkWindowTile.Command = this.c1CommandWindowTile;
            // 
            // c1CommandWindowTile
            // 
            this.c1CommandWindowTile.Name = "c1CommandWindowTile";
            this.c1CommandWindowTile.Text = "&Tile";
            this.c1CommandWindowTile.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandWindowTile_Click);
            // 
            // c1CLinkWindowRecentWindow
            // 
            this.c1CLinkWindowRecentWindow.Command = this.c1CommandWindowRecentWindow;
            this.c1CLinkWindowRecentWindow.Delimiter = true;
            // 
            // c1CommandWindowRecentWindow
            // 
            this.c1CommandWindowRecentWindow.Name = "c1CommandWindowRecentWindow";
            this.c1CommandWindowRecentWindow.Text = "&0 Recent Window";
            this.c1CommandWindowRecentWindow.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandWindowRecentWindow_Click);
            // 
            // c1CommandHelp
            // 
            this.c1CommandHelp.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CLinkHelpHelp,
            this.c1CLinkHelpSearch,
            this.c1CLinkHelpEnterNumber,
            this.c1CLinkHelpWeb,
            this.c1CLinkHelpAbout});
            this.c1CommandHelp.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World, ((byte)(0)));
            this.c1CommandHelp.HideNonRecentLinks = false;
            this.c1CommandHelp.Name = "c1CommandHelp";
            this.c1CommandHelp.Text = "&Help";
            // 
            // c1CLinkHelpHelp
            // 
            this.c1CLinkHelpHelp.Command = this.c1CommandHelpHelp;
            // 
            // c1CommandHelpHelp
            // 
            this.c1CommandHelpHelp.ImageIndex = 12;
            this.c1CommandHelpHelp.Name = "c1CommandHelpHelp";
            this.c1CommandHelpHelp.Shortcut = Shortcut.F1;
            this.c1CommandHelpHelp.Text = "&Help";
            this.c1CommandHelpHelp.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandHelpHelp_Click);
            // 
            // c1CLinkHelpSearch
            // 
            this.c1CLinkHelpSearch.Command = this.c1CommandHelpSearch;
            // 
            // c1CommandHelpSearch
            // 
            this.c1CommandHelpSearch.ImageIndex = 14;
            this.c1CommandHelpSearch.Name = "c1CommandHelpSearch";
            this.c1CommandHelpSearch.Text = "&Search";
            this.c1CommandHelpSearch.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandHelpSearch_Click);
            // 
            // c1CLinkHelpEnterNumber
            // 
            this.c1CLinkHelpEnterNumber.Command = this.c1CommandHelpEnterNumber;
            this.c1CLinkHelpEnterNumber.Delimiter = true;
            // 
            // c1CommandHelpEnterNumber
            // 
            this.c1CommandHelpEnterNumber.ImageIndex = 16;
            this.c1CommandHelpEnterNumber.Name = "c1CommandHelpEnterNumber";
            this.c1CommandHelpEnterNumber.Text = "&Enter License Serial Number...";
            this.c1CommandHelpEnterNumber.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandHelpEnterNumber_Click);
            // 
            // c1CLinkHelpWeb
            // 
            this.c1CLinkHelpWeb.Command = this.c1CommandHelpWeb;
            this.c1CLinkHelpWeb.Delimiter = true;
            // 
            // c1CommandHelpWeb
            // 
            this.c1CommandHelpWeb.ImageIndex = 13;
            this.c1CommandHelpWeb.Name = "c1CommandHelpWeb";
            this.c1CommandHelpWeb.Text = "TrendReader on the &Web";
            this.c1CommandHelpWeb.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandHelpWeb_Click);
            // 
            // c1CLinkHelpAbout
            // 
            this.c1CLinkHelpAbout.Command = this.c1CommandHelpAbout;
            this.c1CLinkHelpAbout.Delimiter = true;
            // 
            // c1CommandHelpAbout
            // 
            this.c1CommandHelpAbout.ImageIndex = 15;
            this.c1CommandHelpAbout.Name = "c1CommandHelpAbout";
            this.c1CommandHelpAbout.Text = "&About TrendReader...";
            this.c1CommandHelpAbout.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandHelpAbout_Click);
            // 
            // imageListMenu
            // 
            this.imageListMenu.ColorDepth = ColorDepth.Depth32Bit;
            this.imageListMenu.ImageSize = new Size(24, 24);
            this.imageListMenu.ImageStream = ((ImageListStreamer)(resources.GetObject("imageListMenu.ImageStream")));
            this.imageListMenu.TransparentColor = Color.Magenta;
            // 
            // treeLeft
            // 
            this.treeLeft.AllowDrop = true;
            this.treeLeft.BackColor = SystemColors.Window;
            this.c1CommandHolderMain.SetC1ContextMenu(this.treeLeft, this.c1CommandActions);
            this.treeLeft.Dock = DockStyle.Fill;
            this.treeLeft.HideSelection = false;
            this.treeLeft.ImageList = this.imageListIcon;
            this.treeLeft.ImeMode = ImeMode.Disable;
            this.treeLeft.Indent = 19;
            this.treeLeft.ItemHeight = 18;
            this.treeLeft.Location = new Point(0, 0);
            this.treeLeft.Name = "treeLeft";
            this.treeLeft.Size = new Size(224, 35);
            this.treeLeft.TabIndex = 41;
            this.treeLeft.DragOver += new DragEventHandler(this.treeLeft_DragOver);
            this.treeLeft.ItemDrag += new ItemDragEventHandler(this.treeLeft_ItemDrag);
            this.treeLeft.BeforeExpand += new TreeViewCancelEventHandler(this.treeLeft_BeforeExpand);
            this.treeLeft.DragDrop += new DragEventHandler(this.treeLeft_DragDrop);
            this.treeLeft.AfterSelect += new TreeViewEventHandler(this.treeLeft_AfterSelect);
            this.treeLeft.MouseDown += new MouseEventHandler(this.treeLeft_MouseDown);
            this.treeLeft.DragLeave += new System.EventHandler(this.treeLeft_DragLeave);
            this.treeLeft.KeyDown += new KeyEventHandler(this.treeLeft_KeyDown);
            this.treeLeft.DoubleClick += new System.EventHandler(this.treeLeft_DoubleClick);
            this.treeLeft.DragEnter += new DragEventHandler(this.treeLeft_DragEnter);
            this.treeLeft.KeyPress += new KeyPressEventHandler(this.treeLeft_KeyPress);
            // 
            // imageListIcon
            // 
            this.imageListIcon.ColorDepth = ColorDepth.Depth32Bit;
            this.imageListIcon.ImageSize = new Size(16, 16);
            this.imageListIcon.ImageStream = ((ImageListStreamer)(resources.GetObject("imageListIcon.ImageStream")));
            this.imageListIcon.TransparentColor = Color.Transparent;
            // 
            // treeRight
            // 
            this.treeRight.AllowDrop = true;
            this.c1CommandHolderMain.SetC1ContextMenu(this.treeRight, this.c1CommandListActions);
            this.treeRight.CheckBoxes = true;
            this.treeRight.Dock = DockStyle.Fill;
            this.treeRight.HideSelection = false;
            this.treeRight.ImageList = this.imageListIcon;
            this.treeRight.ItemHeight = 18;
            this.treeRight.Location = new Point(0, 44);
            this.treeRight.Name = "treeRight";
            this.treeRight.Size = new Size(196, 177);
            this.treeRight.TabIndex = 19;
            this.treeRight.MouseDown += new MouseEventHandler(this.treeRight_MouseDown);
            this.treeRight.AfterCheck += new TreeViewEventHandler(this.treeRight_AfterCheck);
            this.treeRight.DragOver += new DragEventHandler(this.treeRight_DragOver);
            this.treeRight.AfterSelect += new TreeViewEventHandler(this.treeRight_AfterSelect);
            this.treeRight.KeyPress += new KeyPressEventHandler(this.treeRight_KeyPress);
            this.treeRight.DragEnter += new DragEventHandler(this.treeRight_DragEnter);
            this.treeRight.DragDrop += new DragEventHandler(this.treeRight_DragDrop);
            // 
            // treeMiddle
            // 
            this.treeMiddle.AllowDrop = true;
            this.c1CommandHolderMain.SetC1ContextMenu(this.treeMiddle, this.c1CommandActions);
            this.treeMiddle.Dock = DockStyle.Fill;
            this.treeMiddle.ImageList = this.imageListIcon;
            this.treeMiddle.ItemHeight = 18;
            this.treeMiddle.Location = new Point(0, 0);
            this.treeMiddle.Name = "treeMiddle";
            this.treeMiddle.Size = new Size(212, 177);
            this.treeMiddle.TabIndex = 11;
            this.treeMiddle.DragOver += new DragEventHandler(this.treeMiddle_DragOver);
            this.treeMiddle.ItemDrag += new ItemDragEventHandler(this.treeMiddle_ItemDrag);
            this.treeMiddle.MouseDown += new MouseEventHandler(this.treeMiddle_MouseDown);
            this.treeMiddle.DoubleClick += new System.EventHandler(this.treeMiddle_DoubleClick);
            // 
            // panelConns
            // 
            this.panelConns.AutoScroll = true;
            this.panelConns.BackColor = SystemColors.AppWorkspace;
            this.c1CommandHolderMain.SetC1ContextMenu(this.panelConns, this.c1CommandActions);
            this.panelConns.Dock = DockStyle.Fill;
            this.panelConns.Location = new Point(0, 44);
            this.panelConns.Name = "panelConns";
            this.panelConns.Size = new Size(212, 177);
            this.panelConns.TabIndex = 12;
            this.panelConns.Visible = false;
            // 
            // panelLeftConns
            // 
            this.panelLeftConns.AutoScroll = true;
            this.panelLeftConns.BackColor = SystemColors.Window;
            this.panelLeftConns.BorderStyle = BorderStyle.Fixed3D;
            this.c1CommandHolderMain.SetC1ContextMenu(this.panelLeftConns, this.c1CommandActions);
            this.panelLeftConns.Dock = DockStyle.Fill;
            this.panelLeftConns.Location = new Point(0, 0);
            this.panelLeftConns.Name = "panelLeftConns";
            this.panelLeftConns.Size = new Size(224, 35);
            this.panelLeftConns.TabIndex = 1;
            // 
            // panelLeftSites
            // 
            this.panelLeftSites.AutoScroll = true;
            this.panelLeftSites.BackColor = SystemColors.Window;
            this.panelLeftSites.BorderStyle = BorderStyle.Fixed3D;
            this.c1CommandHolderMain.SetC1ContextMenu(this.panelLeftSites, this.c1CommandActions);
            this.panelLeftSites.Dock = DockStyle.Fill;
            this.panelLeftSites.Location = new Point(0, 0);
            this.panelLeftSites.Name = "panelLeftSites";
            this.panelLeftSites.Size = new Size(224, 35);
            this.panelLeftSites.TabIndex = 2;
            // 
            // richOverlay
            // 
            this.richOverlay.BackColor = Color.White;
            this.c1CommandHolderMain.SetC1ContextMenu(this.richOverlay, this.c1CommandEdit);
            this.richOverlay.DetectUrls = false;
            this.richOverlay.Dock = DockStyle.Fill;
            this.richOverlay.ForeColor = Color.Black;
            this.richOverlay.Location = new Point(0, 0);
            this.richOverlay.Name = "richOverlay";
            this.richOverlay.ReadOnly = true;
            this.richOverlay.Size = new Size(212, 177);
            this.richOverlay.TabIndex = 0;
            this.richOverlay.Text = "";
            this.richOverlay.WordWrap = false;
            this.richOverlay.SelectionChanged += new System.EventHandler(this.richOverlay_SelectionChanged);
            this.richOverlay.LinkClicked += new LinkClickedEventHandler(this.richOverlay_LinkClicked);
            this.richOverlay.Enter += new System.EventHandler(this.richOverlay_Enter);
            this.richOverlay.Leave += new System.EventHandler(this.richOverlay_Leave);
            // 
            // panelLeftDesktop
            // 
            this.panelLeftDesktop.AutoScroll = true;
            this.panelLeftDesktop.BackColor = SystemColors.Window;
            this.panelLeftDesktop.BorderStyle = BorderStyle.Fixed3D;
            this.c1CommandHolderMain.SetC1ContextMenu(this.panelLeftDesktop, this.c1CommandActions);
            this.panelLeftDesktop.Dock = DockStyle.Fill;
            this.panelLeftDesktop.Location = new Point(0, 0);
            this.panelLeftDesktop.Name = "panelLeftDesktop";
            this.panelLeftDesktop.Size = new Size(224, 15);
            this.panelLeftDesktop.TabIndex = 2;
            // 
            // panelLeftData
            // 
            this.panelLeftData.AutoScroll = true;
            this.panelLeftData.BackColor = SystemColors.Window;
            this.panelLeftData.BorderStyle = BorderStyle.Fixed3D;
            this.c1CommandHolderMain.SetC1ContextMenu(this.panelLeftData, this.c1CommandActions);
            this.panelLeftData.Dock = DockStyle.Fill;
            this.panelLeftData.Location = new Point(0, 0);
            this.panelLeftData.Name = "panelLeftData";
            this.panelLeftData.Size = new Size(224, 35);
            this.panelLeftData.TabIndex = 3;
            // 
            // lvData
            // 
            this.c1CommandHolderMain.SetC1ContextMenu(this.lvData, this.c1CommandWork);
            this.lvData.Dock = DockStyle.Fill;
            this.lvData.Location = new Point(0, 42);
            this.lvData.Name = "lvData";
            this.lvData.Size = new Size(212, 135);
            this.lvData.TabIndex = 43;
            this.lvData.DoubleClick += new System.EventHandler(this.lvData_DoubleClick);
            this.lvData.ItemDrag += new ItemDragEventHandler(this.lvData_ItemDrag);
            this.lvData.DragOver += new DragEventHandler(this.lvData_DragOver);
            this.lvData.DragDrop += new DragEventHandler(this.lvData_DragDrop);
            this.lvData.ColumnClick += new ColumnClickEventHandler(this.lvData_ColumnClick);
            this.lvData.DragEnter += new DragEventHandler(this.lvData_DragEnter);
            this.lvData.DragLeave += new System.EventHandler(this.lvData_DragLeave);
            this.lvData.KeyDown += new KeyEventHandler(this.lvData_KeyDown);
            this.lvData.MouseDown += new MouseEventHandler(this.lvData_MouseDown);
            this.lvData.KeyPress += new KeyPressEventHandler(this.lvData_KeyPress);
            // 
            // richOutput
            // 
            this.richOutput.BackColor = Color.White;
            this.c1CommandHolderMain.SetC1ContextMenu(this.richOutput, this.c1CommandEdit);
            this.richOutput.DetectUrls = false;
            this.richOutput.Dock = DockStyle.Fill;
            this.richOutput.ForeColor = Color.Black;
            this.richOutput.HideSelection = false;
            this.richOutput.Location = new Point(0, 0);
            this.richOutput.Name = "richOutput";
            this.richOutput.ReadOnly = true;
            this.richOutput.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
            this.richOutput.Size = new Size(404, 73);
            this.richOutput.TabIndex = 3;
            this.richOutput.Text = "";
            this.richOutput.SelectionChanged += new System.EventHandler(this.richOutput_SelectionChanged);
            this.richOutput.Enter += new System.EventHandler(this.richOutput_Enter);
            this.richOutput.Leave += new System.EventHandler(this.richOutput_Leave);
            // 
            // richBrief
            // 
            this.richBrief.BackColor = Color.White;
            this.c1CommandHolderMain.SetC1ContextMenu(this.richBrief, this.c1CommandEdit);
            this.richBrief.DetectUrls = false;
            this.richBrief.Dock = DockStyle.Fill;
            this.richBrief.ForeColor = Color.Black;
            this.richBrief.HideSelection = false;
            this.richBrief.Location = new Point(0, 0);
            this.richBrief.Name = "richBrief";
            this.richBrief.ReadOnly = true;
            this.richBrief.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
            this.richBrief.Size = new Size(404, 73);
            this.richBrief.TabIndex = 4;
            this.richBrief.Text = "";
            this.richBrief.SelectionChanged += new System.EventHandler(this.richBrief_SelectionChanged);
            this.richBrief.Enter += new System.EventHandler(this.richBrief_Enter);
            this.richBrief.Leave += new System.EventHandler(this.richBrief_Leave);
            // 
            // c1CLinkFile
            // 
            this.c1CLinkFile.Command = this.c1CommandFile;
            // 
            // c1CLinkEdit
            // 
            this.c1CLinkEdit.Command = this.c1CommandEdit;
            // 
            // c1CLinkView
            // 
            this.c1CLinkView.Command = this.c1CommandView;
            // 
            // c1CLinkGo
            // 
            this.c1CLinkGo.Command = this.c1CommandGo;
            // 
            // c1CLinkTools
            // 
            this.c1CLinkTools.Command = this.c1CommandTools;
            // 
            // c1CLinkEquations
            // 
            this.c1CLinkEquations.Command = this.c1CommandEquations;
            // 
            // c1CLinkActions
            // 
            this.c1CLinkActions.Command = this.c1CommandActions;
            // 
            // c1CLinkListActions
            // 
            this.c1CLinkListActions.Command = this.c1CommandListActions;
            // 
            // c1CLinkWork
            // 
            this.c1CLinkWork.Command = this.c1CommandWork;
            // 
            // c1CLinkWindow
            // 
            this.c1CLinkWindow.Command = this.c1CommandWindow;
            // 
            // c1CLinkHelp
            // 
            this.c1CLinkHelp.Command = this.c1CommandHelp;
            // 
            // c1CDockMain
            // 
            this.c1CDockMain.AutoDockBottom = false;
            this.c1CDockMain.Controls.Add(this.c1ToolBarHelp);
            this.c1CDockMain.Controls.Add(this.c1ToolBarWindow);
            this.c1CDockMain.Controls.Add(this.c1ToolBarEquations);
            this.c1CDockMain.Controls.Add(this.c1ToolBarTools);
            this.c1CDockMain.Controls.Add(this.c1ToolBarView);
            this.c1CDockMain.Controls.Add(this.c1ToolBarEdit);
            this.c1CDockMain.Controls.Add(this.c1ToolBarFile);
            this.c1CDockMain.Id = 1;
            this.c1CDockMain.Location = new Point(0, 23);
            this.c1CDockMain.Name = "c1CDockMain";
            this.c1CDockMain.Size = new Size(640, 120);
            // 
            // c1ToolBarHelp
            // 
            this.c1ToolBarHelp.ButtonLookHorz = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarHelp.ButtonLookVert = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarHelp.CommandHolder = this.c1CommandHolderMain;
            this.c1ToolBarHelp.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1TLinkHelpHelp,
            this.c1TLinkHelpSearch,
            this.c1TLinkHelpEnterNumber,
            this.c1TLinkHelpWeb});
            this.c1ToolBarHelp.Location = new Point(40, 96);
            this.c1ToolBarHelp.Name = "c1ToolBarHelp";
            this.c1ToolBarHelp.ShowToolTips = false;
            this.c1ToolBarHelp.Size = new Size(496, 24);
            this.c1ToolBarHelp.Text = "Help";
            this.c1ToolBarHelp.Visible = false;
            this.c1ToolBarHelp.SizeChanged += new System.EventHandler(this.c1TLinkHelp_SizeChanged);
            // 
            // c1TLinkHelpHelp
            // 
            this.c1TLinkHelpHelp.Command = this.c1CommandHelpHelp;
            // 
            // c1TLinkHelpSearch
            // 
            this.c1TLinkHelpSearch.Command = this.c1CommandHelpSearch;
            // 
            // c1TLinkHelpEnterNumber
            // 
            this.c1TLinkHelpEnterNumber.Command = this.c1CommandHelpEnterNumber;
            this.c1TLinkHelpEnterNumber.Delimiter = true;
            // 
            // c1TLinkHelpWeb
            // 
            this.c1TLinkHelpWeb.Command = this.c1CommandHelpWeb;
            this.c1TLinkHelpWeb.Delimiter = true;
            // 
            // c1ToolBarWindow
            // 
            this.c1ToolBarWindow.ButtonLookHorz = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarWindow.ButtonLookVert = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarWindow.CommandHolder = this.c1CommandHolderMain;
            this.c1ToolBarWindow.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1TLinkWindowX});
            this.c1ToolBarWindow.Location = new Point(0, 96);
            this.c1ToolBarWindow.Name = "c1ToolBarWindow";
            this.c1ToolBarWindow.ShowToolTips = false;
            this.c1ToolBarWindow.Size = new Size(38, 24);
            this.c1ToolBarWindow.Text = "Window";
            this.c1ToolBarWindow.Visible = false;
            this.c1ToolBarWindow.SizeChanged += new System.EventHandler(this.c1TLinkWindow_SizeChanged);
            // 
            // c1ToolBarEquations
            // 
            this.c1ToolBarEquations.ButtonLookHorz = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarEquations.ButtonLookVert = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarEquations.CommandHolder = this.c1CommandHolderMain;
            this.c1ToolBarEquations.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1TLinkEquationsWizard,
            this.c1TLinkEquationsEdit,
            this.c1TLinkEquationsImport,
            this.c1TLinkEquationsExport,
            this.c1TLinkEquationsCompound,
            this.c1TLinkEquationsDelete});
            this.c1ToolBarEquations.Location = new Point(0, 72);
            this.c1ToolBarEquations.Name = "c1ToolBarEquations";
            this.c1ToolBarEquations.ShowToolTips = false;
            this.c1ToolBarEquations.Size = new Size(499, 24);
            this.c1ToolBarEquations.Text = "Equations";
            this.c1ToolBarEquations.Visible = false;
            this.c1ToolBarEquations.SizeChanged += new System.EventHandler(this.c1TLinkEquations_SizeChanged);
            // 
            // c1TLinkEquationsWizard
            // 
            this.c1TLinkEquationsWizard.Command = this.c1CommandEquationsWizard;
            // 
            // c1TLinkEquationsEdit
            // 
            this.c1TLinkEquationsEdit.Command = this.c1CommandEquationsEdit;
            // 
            // c1TLinkEquationsImport
            // 
            this.c1TLinkEquationsImport.Command = this.c1CommandEquationsImport;
            // 
            // c1TLinkEquationsExport
            // 
            this.c1TLinkEquationsExport.Command = this.c1CommandEquationsExport;
            // 
            // c1TLinkEquationsCompound
            // 
            this.c1TLinkEquationsCompound.Command = this.c1CommandEquationsCompound;
            this.c1TLinkEquationsCompound.Delimiter = true;
            // 
            // c1TLinkEquationsDelete
            // 
            this.c1TLinkEquationsDelete.Command = this.c1CommandEquationsDelete;
            this.c1TLinkEquationsDelete.Delimiter = true;
            // 
            // c1ToolBarTools
            // 
            this.c1ToolBarTools.ButtonLookHorz = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarTools.ButtonLookVert = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarTools.CommandHolder = this.c1CommandHolderMain;
            this.c1ToolBarTools.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1TLinkToolsLoggerCal,
            this.c1TLinkToolsLoggersSettings,
            this.c1TLinkToolsPreferred,
            this.c1TLinkToolsMultiConnLoggerActs,
            this.c1TLinkToolsUnits,
            this.c1TLinkToolsOptions});
            this.c1ToolBarTools.Location = new Point(0, 48);
            this.c1ToolBarTools.Name = "c1ToolBarTools";
            this.c1ToolBarTools.ShowToolTips = false;
            this.c1ToolBarTools.Size = new Size(712, 24);
            this.c1ToolBarTools.Text = "Tools";
            this.c1ToolBarTools.Visible = false;
            this.c1ToolBarTools.SizeChanged += new System.EventHandler(this.c1TLinkTools_SizeChanged);
            // 
            // c1TLinkToolsLoggerCal
            // 
            this.c1TLinkToolsLoggerCal.Command = this.c1CommandToolsLoggerCal;
            // 
            // c1TLinkToolsLoggersSettings
            // 
            this.c1TLinkToolsLoggersSettings.Command = this.c1CommandToolsLoggersSettings;
            // 
            // c1TLinkToolsPreferred
            // 
            this.c1TLinkToolsPreferred.Command = this.c1CommandToolsPreferred;
            // 
            // c1TLinkToolsMultiConnLoggerActs
            // 
            this.c1TLinkToolsMultiConnLoggerActs.Command = this.c1CommandToolsMultiConnLoggerActs;
            // 
            // c1TLinkToolsUnits
            // 
            this.c1TLinkToolsUnits.Command = this.c1CommandToolsUnits;
            this.c1TLinkToolsUnits.Delimiter = true;
            // 
            // c1TLinkToolsOptions
            // 
            this.c1TLinkToolsOptions.Command = this.c1CommandToolsOptions;
            // 
            // c1ToolBarView
            // 
            this.c1ToolBarView.ButtonLookHorz = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarView.ButtonLookVert = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarView.CommandHolder = this.c1CommandHolderMain;
            this.c1ToolBarView.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1TLinkViewLogs});
            this.c1ToolBarView.Location = new Point(0, 24);
            this.c1ToolBarView.Name = "c1ToolBarView";
            this.c1ToolBarView.ShowToolTips = false;
            this.c1ToolBarView.Size = new Size(115, 24);
            this.c1ToolBarView.Text = "View";
            this.c1ToolBarView.Visible = false;
            this.c1ToolBarView.SizeChanged += new System.EventHandler(this.c1TLinkView_SizeChanged);
            // 
            // c1TLinkViewLogs
            // 
            this.c1TLinkViewLogs.Command = this.c1CommandViewLogs;
            // 
            // c1ToolBarEdit
            // 
            this.c1ToolBarEdit.ButtonLookHorz = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarEdit.ButtonLookVert = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarEdit.CommandHolder = this.c1CommandHolderMain;
            this.c1ToolBarEdit.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1TLinkEditCut,
            this.c1TLinkEditCopy,
            this.c1TLinkEditPaste,
            this.c1TLinkEditDelete});
            this.c1ToolBarEdit.Location = new Point(374, 0);
            this.c1ToolBarEdit.Name = "c1ToolBarEdit";
            this.c1ToolBarEdit.ShowToolTips = false;
            this.c1ToolBarEdit.Size = new Size(248, 24);
            this.c1ToolBarEdit.Text = "Edit";
            this.c1ToolBarEdit.Visible = false;
            this.c1ToolBarEdit.SizeChanged += new System.EventHandler(this.c1TLinkEdit_SizeChanged);
            // 
            // c1TLinkEditCut
            // 
            this.c1TLinkEditCut.Command = this.c1CommandEditCut;
            // 
            // c1TLinkEditCopy
            // 
            this.c1TLinkEditCopy.Command = this.c1CommandEditCopy;
            // 
            // c1TLinkEditPaste
            // 
            this.c1TLinkEditPaste.Command = this.c1CommandEditPaste;
            // 
            // c1TLinkEditDelete
            // 
            this.c1TLinkEditDelete.Command = this.c1CommandEditDelete;
            // 
            // c1ToolBarFile
            // 
            this.c1ToolBarFile.ButtonLookHorz = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarFile.ButtonLookVert = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarFile.CommandHolder = this.c1CommandHolderMain;
            this.c1ToolBarFile.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1TLinkFileOpen,
            this.c1TLinkFileSave,
            this.c1TLinkFilePrintPreview,
            this.c1TLinkFilePrint,
            this.c1TLinkFileMail});
            this.c1ToolBarFile.Location = new Point(0, 0);
            this.c1ToolBarFile.Name = "c1ToolBarFile";
            this.c1ToolBarFile.ShowToolTips = false;
            this.c1ToolBarFile.Size = new Size(374, 24);
            this.c1ToolBarFile.Text = "File";
            this.c1ToolBarFile.Visible = false;
            this.c1ToolBarFile.SizeChanged += new System.EventHandler(this.c1TLinkFile_SizeChanged);
            // 
            // c1TLinkFileOpen
            // 
            this.c1TLinkFileOpen.Command = this.c1CommandFileOpen;
            // 
            // c1TLinkFileSave
            // 
            this.c1TLinkFileSave.Command = this.c1CommandFileSave;
            // 
            // c1TLinkFilePrintPreview
            // 
            this.c1TLinkFilePrintPreview.Command = this.c1CommandFilePrintPreview;
            // 
            // c1TLinkFilePrint
            // 
            this.c1TLinkFilePrint.Command = this.c1CommandFilePrint;
            // 
            // c1TLinkFileMail
            // 
            this.c1TLinkFileMail.Command = this.c1CommandFileMail;
            // 
            // statusMain
            // 
            this.statusMain.Location = new Point(0, 485);
            this.statusMain.Name = "statusMain";
            this.statusMain.Panels.AddRange(new StatusBarPanel[] {
            this.statusPnlMainLeft});
            this.statusMain.ShowPanels = true;
            this.statusMain.Size = new Size(640, 16);
            this.statusMain.TabIndex = 34;
            this.statusMain.Visible = false;
            this.statusMain.TextChanged += new System.EventHandler(this.statusMain_TextChanged);
            // 
            // statusPnlMainLeft
            // 
            this.statusPnlMainLeft.AutoSize = StatusBarPanelAutoSize.Spring;
            this.statusPnlMainLeft.Width = 624;
            // 
            // c1CDockLeft
            // 
            this.c1CDockLeft.AllowFloat = false;
            this.c1CDockLeft.AutoDockBottom = false;
            this.c1CDockLeft.AutoDockLeft = false;
            this.c1CDockLeft.AutoDockRight = false;
            this.c1CDockLeft.AutoDockTop = false;
            this.c1CDockLeft.Controls.Add(this.c1DTabLeft);
            this.c1CDockLeft.Dock = DockStyle.Left;
            this.c1CDockLeft.Id = 4;
            this.c1CDockLeft.Location = new Point(0, 143);
            this.c1CDockLeft.Name = "c1CDockLeft";
            this.c1CDockLeft.Size = new Size(228, 342);
            // 
            // c1DTabLeft
            // 
            this.c1DTabLeft.BorderStyle = BorderStyle.None;
            this.c1DTabLeft.CanAutoHide = true;
            this.c1DTabLeft.Controls.Add(this.c1DTabLeftPgShortcuts);
            this.c1DTabLeft.Location = new Point(0, 0);
            this.c1DTabLeft.Name = "c1DTabLeft";
            this.c1DTabLeft.SelectedIndex = 0;
            this.c1DTabLeft.ShowSingleTab = false;
            this.c1DTabLeft.ShowToolTips = true;
            this.c1DTabLeft.Size = new Size(228, 342);
            this.c1DTabLeft.SplitterWidth = 4;
            this.c1DTabLeft.TabIndex = 0;
            this.c1DTabLeft.TabsCanFocus = false;
            this.c1DTabLeft.TabSizeMode = C1.Win.C1Command.TabSizeModeEnum.Flexible;
            // 
            // c1DTabLeftPgShortcuts
            // 
            this.c1DTabLeftPgShortcuts.CaptionText = "Shortcuts Bar";
            this.c1DTabLeftPgShortcuts.Controls.Add(this.c1OBarLeft);
            this.c1DTabLeftPgShortcuts.Controls.Add(this.splitterLeft);
            this.c1DTabLeftPgShortcuts.Controls.Add(this.c1ToolBarGo);
            this.c1DTabLeftPgShortcuts.Controls.Add(this.panelTitleLeft);
            this.c1DTabLeftPgShortcuts.ImageIndex = -1;
            this.c1DTabLeftPgShortcuts.Location = new Point(0, 1);
            this.c1DTabLeftPgShortcuts.Name = "c1DTabLeftPgShortcuts";
            this.c1DTabLeftPgShortcuts.Size = new Size(224, 341);
            this.c1DTabLeftPgShortcuts.TabIndex = 0;
            this.c1DTabLeftPgShortcuts.Text = "Shortcuts";
            // 
            // c1OBarLeft
            // 
            this.c1OBarLeft.Animate = false;
            this.c1OBarLeft.Controls.Add(this.c1OBarLeftPgTRS);
            this.c1OBarLeft.Controls.Add(this.c1OBarLeftPgConnections);
            this.c1OBarLeft.Controls.Add(this.c1OBarLeftPgSites);
            this.c1OBarLeft.Controls.Add(this.c1OBarLeftPgMyData);
            this.c1OBarLeft.Controls.Add(this.c1OBarLeftPgDesktop);
            this.c1OBarLeft.Dock = DockStyle.Fill;
            this.c1OBarLeft.Location = new Point(0, 42);
            this.c1OBarLeft.LookAndFeel = C1.Win.C1Command.LookAndFeelEnum.Office2007;
            this.c1OBarLeft.Name = "c1OBarLeft";
            this.c1OBarLeft.SelectedIndex = 1;
            this.c1OBarLeft.ShowScrollButtons = false;
            this.c1OBarLeft.Size = new Size(224, 135);
            this.c1OBarLeft.SelectedPageChanged += new System.EventHandler(this.c1OBarLeft_SelectedPageChanged);
            this.c1OBarLeft.Text = "c1OutBar1";
            this.c1OBarLeft.DoubleClick += new System.EventHandler(this.c1OBarLeft_DoubleClick);
            // 
            // c1OBarLeftPgTRS
            // 
            this.c1OBarLeftPgTRS.Controls.Add(this.treeLeft);
            this.c1OBarLeftPgTRS.Location = new Point(0, 20);
            this.c1OBarLeftPgTRS.Name = "c1OBarLeftPgTRS";
            this.c1OBarLeftPgTRS.Size = new Size(224, 35);
            this.c1OBarLeftPgTRS.TabIndex = 0;
            this.c1OBarLeftPgTRS.Text = "TrendReader Explorer";
            // 
            // c1OBarLeftPgConnections
            // 
            this.c1OBarLeftPgConnections.Controls.Add(this.panelLeftConns);
            this.c1OBarLeftPgConnections.Location = new Point(0, 40);
            this.c1OBarLeftPgConnections.Name = "c1OBarLeftPgConnections";
            this.c1OBarLeftPgConnections.Size = new Size(224, 35);
            this.c1OBarLeftPgConnections.TabIndex = 1;
            this.c1OBarLeftPgConnections.Text = "Connections";
            // 
            // c1OBarLeftPgSites
            // 
            this.c1OBarLeftPgSites.Controls.Add(this.panelLeftSites);
            this.c1OBarLeftPgSites.Location = new Point(0, 60);
            this.c1OBarLeftPgSites.Name = "c1OBarLeftPgSites";
            this.c1OBarLeftPgSites.Size = new Size(224, 35);
            this.c1OBarLeftPgSites.TabIndex = 2;
            this.c1OBarLeftPgSites.Text = "Connection Settings";
            // 
            // c1OBarLeftPgMyData
            // 
            this.c1OBarLeftPgMyData.Controls.Add(this.panelLeftData);
            this.c1OBarLeftPgMyData.Location = new Point(0, 80);
            this.c1OBarLeftPgMyData.Name = "c1OBarLeftPgMyData";
            this.c1OBarLeftPgMyData.Size = new Size(224, 35);
            this.c1OBarLeftPgMyData.TabIndex = 5;
            this.c1OBarLeftPgMyData.Text = "Data Folder";
            // 
            // c1OBarLeftPgDesktop
            // 
            this.c1OBarLeftPgDesktop.Controls.Add(this.panelLeftDesktop);
            this.c1OBarLeftPgDesktop.Location = new Point(0, 100);
            this.c1OBarLeftPgDesktop.Name = "c1OBarLeftPgDesktop";
            this.c1OBarLeftPgDesktop.Size = new Size(224, 15);
            this.c1OBarLeftPgDesktop.TabIndex = 6;
            this.c1OBarLeftPgDesktop.Text = "Desktop";
            // 
            // splitterLeft
            // 
            this.splitterLeft.BorderStyle = BorderStyle.Fixed3D;
            this.splitterLeft.Dock = DockStyle.Bottom;
            this.splitterLeft.Location = new Point(0, 177);
            this.splitterLeft.Name = "splitterLeft";
            this.splitterLeft.Size = new Size(224, 4);
            this.splitterLeft.TabIndex = 5;
            this.splitterLeft.TabStop = false;
            this.splitterLeft.Visible = false;
            // 
            // c1ToolBarGo
            // 
            this.c1ToolBarGo.AutoSize = false;
            this.c1ToolBarGo.ButtonAlign = System.Drawing.StringAlignment.Near;
            this.c1ToolBarGo.ButtonLayoutVert = C1.Win.C1Command.ButtonLayoutEnum.TextAfterImage;
            this.c1ToolBarGo.ButtonLookHorz = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarGo.ButtonLookVert = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarGo.CommandHolder = this.c1CommandHolderMain;
            this.c1ToolBarGo.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1TLinkGoTRS,
            this.c1TLinkGoConnections,
            this.c1TLinkGoSites,
            this.c1TLinkGoScheduler,
            this.c1TLinkGoMyData,
            this.c1TLinkGoDesktop});
            this.c1ToolBarGo.Dock = DockStyle.Bottom;
            this.c1ToolBarGo.Horizontal = false;
            this.c1ToolBarGo.Location = new Point(0, 181);
            this.c1ToolBarGo.Movable = false;
            this.c1ToolBarGo.Name = "c1ToolBarGo";
            this.c1ToolBarGo.ShowToolTips = false;
            this.c1ToolBarGo.Size = new Size(224, 160);
            this.c1ToolBarGo.Text = "Go";
            this.c1ToolBarGo.Visible = false;
            // 
            // c1TLinkGoTRS
            // 
            this.c1TLinkGoTRS.Command = this.c1CommandGoTRS;
            // 
            // c1TLinkGoConnections
            // 
            this.c1TLinkGoConnections.Command = this.c1CommandGoConnections;
            // 
            // c1TLinkGoSites
            // 
            this.c1TLinkGoSites.Command = this.c1CommandGoSites;
            // 
            // c1TLinkGoScheduler
            // 
            this.c1TLinkGoScheduler.Command = this.c1CommandGoScheduler;
            // 
            // c1TLinkGoMyData
            // 
            this.c1TLinkGoMyData.Command = this.c1CommandGoMyData;
            // 
            // c1TLinkGoDesktop
            // 
            this.c1TLinkGoDesktop.Command = this.c1CommandGoDesktop;
            // 
            // panelTitleLeft
            // 
            this.panelTitleLeft.BackColor = SystemColors.ControlDark;
            this.panelTitleLeft.Controls.Add(this.labelTitleLeftDisplay);
            this.panelTitleLeft.Controls.Add(this.labelTitleLeft);
            this.panelTitleLeft.Dock = DockStyle.Top;
            this.panelTitleLeft.Location = new Point(0, 0);
            this.panelTitleLeft.Name = "panelTitleLeft";
            this.panelTitleLeft.Size = new Size(224, 42);
            this.panelTitleLeft.TabIndex = 4;
            // 
            // labelTitleLeftDisplay
            // 
            this.labelTitleLeftDisplay.BackColor = SystemColors.ControlDark;
            this.labelTitleLeftDisplay.Dock = DockStyle.Bottom;
            this.labelTitleLeftDisplay.FlatStyle = FlatStyle.Popup;
            this.labelTitleLeftDisplay.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelTitleLeftDisplay.ForeColor = SystemColors.ControlLightLight;
            this.labelTitleLeftDisplay.Location = new Point(0, 22);
            this.labelTitleLeftDisplay.Name = "labelTitleLeftDisplay";
            this.labelTitleLeftDisplay.Size = new Size(224, 20);
            this.labelTitleLeftDisplay.TabIndex = 5;
            this.labelTitleLeftDisplay.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTitleLeft
            // 
            this.labelTitleLeft.BackColor = SystemColors.ControlDark;
            this.labelTitleLeft.Dock = DockStyle.Top;
            this.labelTitleLeft.FlatStyle = FlatStyle.Popup;
            this.labelTitleLeft.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelTitleLeft.ForeColor = SystemColors.ControlLightLight;
            this.labelTitleLeft.Location = new Point(0, 0);
            this.labelTitleLeft.Name = "labelTitleLeft";
            this.labelTitleLeft.Size = new Size(224, 20);
            this.labelTitleLeft.TabIndex = 4;
            this.labelTitleLeft.Text = "Shortcuts Bar";
            this.labelTitleLeft.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // c1CDockBottom
            // 
            this.c1CDockBottom.AllowFloat = false;
            this.c1CDockBottom.AutoDockBottom = false;
            this.c1CDockBottom.AutoDockLeft = false;
            this.c1CDockBottom.AutoDockRight = false;
            this.c1CDockBottom.AutoDockTop = false;
            this.c1CDockBottom.Controls.Add(this.c1DTabBottom);
            this.c1CDockBottom.Dock = DockStyle.Bottom;
            this.c1CDockBottom.Id = 4;
            this.c1CDockBottom.Location = new Point(228, 365);
            this.c1CDockBottom.Name = "c1CDockBottom";
            this.c1CDockBottom.Size = new Size(412, 120);
            // 
            // c1DTabBottom
            // 
            this.c1DTabBottom.BorderStyle = BorderStyle.None;
            this.c1DTabBottom.CanAutoHide = true;
            this.c1DTabBottom.Controls.Add(this.c1DTabBottomPgOutput);
            this.c1DTabBottom.Location = new Point(0, 0);
            this.c1DTabBottom.Name = "c1DTabBottom";
            this.c1DTabBottom.SelectedIndex = 0;
            this.c1DTabBottom.ShowSingleTab = false;
            this.c1DTabBottom.ShowToolTips = true;
            this.c1DTabBottom.Size = new Size(412, 120);
            this.c1DTabBottom.SplitterWidth = 4;
            this.c1DTabBottom.TabIndex = 0;
            this.c1DTabBottom.TabsCanFocus = false;
            this.c1DTabBottom.TabSizeMode = C1.Win.C1Command.TabSizeModeEnum.Flexible;
            // 
            // c1DTabBottomPgOutput
            // 
            this.c1DTabBottomPgOutput.CaptionText = "Message Logs";
            this.c1DTabBottomPgOutput.Controls.Add(this.panelPictures);
            this.c1DTabBottomPgOutput.Controls.Add(this.tabOutput);
            this.c1DTabBottomPgOutput.Controls.Add(this.panelTitleBottom);
            this.c1DTabBottomPgOutput.ImageIndex = -1;
            this.c1DTabBottomPgOutput.Location = new Point(0, 5);
            this.c1DTabBottomPgOutput.Name = "c1DTabBottomPgOutput";
            this.c1DTabBottomPgOutput.Size = new Size(412, 115);
            this.c1DTabBottomPgOutput.TabIndex = 0;
            this.c1DTabBottomPgOutput.Text = "Message Logs";
            // 
            // panelPictures
            // 
            this.panelPictures.Controls.Add(this.pictureExplorerSplit);
            this.panelPictures.Controls.Add(this.pictureExplorerInset);
            this.panelPictures.Dock = DockStyle.Bottom;
            this.panelPictures.Location = new Point(0, 99);
            this.panelPictures.Name = "panelPictures";
            this.panelPictures.Size = new Size(412, 16);
            this.panelPictures.TabIndex = 8;
            this.panelPictures.Visible = false;
            // 
            // pictureExplorerSplit
            // 
            this.pictureExplorerSplit.Dock = DockStyle.Left;
            this.pictureExplorerSplit.Image = ((Image)(resources.GetObject("pictureExplorerSplit.Image")));
            this.pictureExplorerSplit.Location = new Point(16, 0);
            this.pictureExplorerSplit.Name = "pictureExplorerSplit";
            this.pictureExplorerSplit.Size = new Size(16, 16);
            this.pictureExplorerSplit.TabIndex = 8;
            this.pictureExplorerSplit.TabStop = false;
            this.pictureExplorerSplit.Visible = false;
            // 
            // pictureExplorerInset
            // 
            this.pictureExplorerInset.Dock = DockStyle.Left;
            this.pictureExplorerInset.Image = ((Image)(resources.GetObject("pictureExplorerInset.Image")));
            this.pictureExplorerInset.Location = new Point(0, 0);
            this.pictureExplorerInset.Name = "pictureExplorerInset";
            this.pictureExplorerInset.Size = new Size(16, 16);
            this.pictureExplorerInset.TabIndex = 7;
            this.pictureExplorerInset.TabStop = false;
            this.pictureExplorerInset.Visible = false;
            // 
            // tabOutput
            // 
            this.tabOutput.Controls.Add(this.tabOutputPgStatus);
            this.tabOutput.Controls.Add(this.tabOutputPgDiagnostic);
            this.tabOutput.Dock = DockStyle.Fill;
            this.tabOutput.Location = new Point(0, 16);
            this.tabOutput.Name = "tabOutput";
            this.tabOutput.SelectedIndex = 0;
            this.tabOutput.Size = new Size(412, 99);
            this.tabOutput.TabIndex = 6;
            this.tabOutput.SelectedIndexChanged += new System.EventHandler(this.tabOutput_SelectedIndexChanged);
            // 
            // tabOutputPgStatus
            // 
            this.tabOutputPgStatus.Controls.Add(this.richBrief);
            this.tabOutputPgStatus.Location = new Point(4, 22);
            this.tabOutputPgStatus.Name = "tabOutputPgStatus";
            this.tabOutputPgStatus.Size = new Size(404, 73);
            this.tabOutputPgStatus.TabIndex = 0;
            this.tabOutputPgStatus.Text = "Status Log";
            // 
            // tabOutputPgDiagnostic
            // 
            this.tabOutputPgDiagnostic.AllowDrop = true;
            this.tabOutputPgDiagnostic.Controls.Add(this.richOutput);
            this.tabOutputPgDiagnostic.Location = new Point(4, 22);
            this.tabOutputPgDiagnostic.Name = "tabOutputPgDiagnostic";
            this.tabOutputPgDiagnostic.Size = new Size(404, 73);
            this.tabOutputPgDiagnostic.TabIndex = 1;
            this.tabOutputPgDiagnostic.Text = "Diagnostic Log";
            // 
            // panelTitleBottom
            // 
            this.panelTitleBottom.AutoScroll = true;
            this.panelTitleBottom.Controls.Add(this.labelTitleBottom);
            this.panelTitleBottom.Dock = DockStyle.Top;
            this.panelTitleBottom.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.panelTitleBottom.Location = new Point(0, 0);
            this.panelTitleBottom.Name = "panelTitleBottom";
            this.panelTitleBottom.Size = new Size(412, 16);
            this.panelTitleBottom.TabIndex = 5;
            this.panelTitleBottom.Visible = false;
            // 
            // labelTitleBottom
            // 
            this.labelTitleBottom.BackColor = SystemColors.Control;
            this.labelTitleBottom.Dock = DockStyle.Top;
            this.labelTitleBottom.FlatStyle = FlatStyle.Popup;
            this.labelTitleBottom.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelTitleBottom.ForeColor = SystemColors.ControlText;
            this.labelTitleBottom.Location = new Point(0, 0);
            this.labelTitleBottom.Name = "labelTitleBottom";
            this.labelTitleBottom.Size = new Size(412, 16);
            this.labelTitleBottom.TabIndex = 5;
            this.labelTitleBottom.Text = "Message Logs";
            this.labelTitleBottom.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // c1CDockRight
            // 
            this.c1CDockRight.AllowFloat = false;
            this.c1CDockRight.AutoDockBottom = false;
            this.c1CDockRight.AutoDockLeft = false;
            this.c1CDockRight.AutoDockRight = false;
            this.c1CDockRight.AutoDockTop = false;
            this.c1CDockRight.Controls.Add(this.c1DTabRight);
            this.c1CDockRight.Dock = DockStyle.Right;
            this.c1CDockRight.Id = 4;
            this.c1CDockRight.Location = new Point(440, 143);
            this.c1CDockRight.Name = "c1CDockRight";
            this.c1CDockRight.Size = new Size(200, 222);
            // 
            // c1DTabRight
            // 
            this.c1DTabRight.BorderStyle = BorderStyle.None;
            this.c1DTabRight.CanAutoHide = true;
            this.c1DTabRight.Controls.Add(this.c1DTabRightPgGraphList);
            this.c1DTabRight.Location = new Point(0, 0);
            this.c1DTabRight.Name = "c1DTabRight";
            this.c1DTabRight.SelectedIndex = 0;
            this.c1DTabRight.ShowSingleTab = false;
            this.c1DTabRight.ShowToolTips = true;
            this.c1DTabRight.Size = new Size(200, 222);
            this.c1DTabRight.SplitterWidth = 4;
            this.c1DTabRight.TabIndex = 0;
            this.c1DTabRight.TabsCanFocus = false;
            this.c1DTabRight.TabSizeMode = C1.Win.C1Command.TabSizeModeEnum.Flexible;
            // 
            // c1DTabRightPgGraphList
            // 
            this.c1DTabRightPgGraphList.CaptionText = "List Bar";
            this.c1DTabRightPgGraphList.Controls.Add(this.treeRight);
            this.c1DTabRightPgGraphList.Controls.Add(this.panelTitleRight);
            this.c1DTabRightPgGraphList.ImageIndex = -1;
            this.c1DTabRightPgGraphList.Location = new Point(4, 1);
            this.c1DTabRightPgGraphList.Name = "c1DTabRightPgGraphList";
            this.c1DTabRightPgGraphList.Size = new Size(196, 221);
            this.c1DTabRightPgGraphList.TabIndex = 0;
            this.c1DTabRightPgGraphList.Text = "Graph List";
            // 
            // panelTitleRight
            // 
            this.panelTitleRight.BackColor = SystemColors.ControlDark;
            this.panelTitleRight.Controls.Add(this.c1ToolBarListActions);
            this.panelTitleRight.Controls.Add(this.labelTitleRight);
            this.panelTitleRight.Dock = DockStyle.Top;
            this.panelTitleRight.Location = new Point(0, 0);
            this.panelTitleRight.Name = "panelTitleRight";
            this.panelTitleRight.Size = new Size(196, 44);
            this.panelTitleRight.TabIndex = 18;
            // 
            // c1ToolBarListActions
            // 
            this.c1ToolBarListActions.ButtonLookHorz = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarListActions.ButtonLookVert = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarListActions.CommandHolder = this.c1CommandHolderMain;
            this.c1ToolBarListActions.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1TLinkListActionsGraphList,
            this.c1TLinkListActionsClearList,
            this.c1TLinkListActionsClearFile});
            this.c1ToolBarListActions.Location = new Point(0, 20);
            this.c1ToolBarListActions.Movable = false;
            this.c1ToolBarListActions.Name = "c1ToolBarListActions";
            this.c1ToolBarListActions.ShowToolTips = false;
            this.c1ToolBarListActions.Size = new Size(190, 24);
            this.c1ToolBarListActions.Text = "List Actions";
            // 
            // c1TLinkListActionsGraphList
            // 
            this.c1TLinkListActionsGraphList.Command = this.c1CommandListActionsGraphList;
            // 
            // c1TLinkListActionsClearList
            // 
            this.c1TLinkListActionsClearList.Command = this.c1CommandListActionsClearList;
            // 
            // c1TLinkListActionsClearFile
            // 
            this.c1TLinkListActionsClearFile.Command = this.c1CommandListActionsClearFile;
            // 
            // labelTitleRight
            // 
            this.labelTitleRight.BackColor = SystemColors.ControlDark;
            this.labelTitleRight.Dock = DockStyle.Top;
            this.labelTitleRight.FlatStyle = FlatStyle.Popup;
            this.labelTitleRight.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelTitleRight.ForeColor = SystemColors.ControlLightLight;
            this.labelTitleRight.Location = new Point(0, 0);
            this.labelTitleRight.Name = "labelTitleRight";
            this.labelTitleRight.Size = new Size(196, 20);
            this.labelTitleRight.TabIndex = 4;
            this.labelTitleRight.Text = "Graph List";
            this.labelTitleRight.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelTitleMid
            // 
            this.panelTitleMid.Controls.Add(this.panelTitleMidTitle);
            this.panelTitleMid.Controls.Add(this.c1ToolBarActions);
            this.panelTitleMid.Dock = DockStyle.Top;
            this.panelTitleMid.Location = new Point(0, 0);
            this.panelTitleMid.Name = "panelTitleMid";
            this.panelTitleMid.Size = new Size(212, 44);
            this.panelTitleMid.TabIndex = 37;
            // 
            // panelTitleMidTitle
            // 
            this.panelTitleMidTitle.BackColor = SystemColors.ControlDark;
            this.panelTitleMidTitle.Controls.Add(this.labelTitleMid);
            this.panelTitleMidTitle.Dock = DockStyle.Top;
            this.panelTitleMidTitle.ForeColor = SystemColors.ControlLightLight;
            this.panelTitleMidTitle.Location = new Point(0, 0);
            this.panelTitleMidTitle.Name = "panelTitleMidTitle";
            this.panelTitleMidTitle.Size = new Size(212, 20);
            this.panelTitleMidTitle.TabIndex = 26;
            // 
            // labelTitleMid
            // 
            this.labelTitleMid.BackColor = SystemColors.ControlDark;
            this.labelTitleMid.Dock = DockStyle.Fill;
            this.labelTitleMid.FlatStyle = FlatStyle.Popup;
            this.labelTitleMid.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelTitleMid.ForeColor = SystemColors.ControlLightLight;
            this.labelTitleMid.ImageAlign = ContentAlignment.MiddleRight;
            this.labelTitleMid.ImageList = this.imageListIcon;
            this.labelTitleMid.Location = new Point(0, 0);
            this.labelTitleMid.Name = "labelTitleMid";
            this.labelTitleMid.Size = new Size(212, 20);
            this.labelTitleMid.TabIndex = 24;
            this.labelTitleMid.Text = "Displays";
            this.labelTitleMid.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // c1ToolBarActions
            // 
            this.c1ToolBarActions.ButtonLookHorz = ((C1.Win.C1Command.ButtonLookFlags)(C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text));
            this.c1ToolBarActions.ButtonLookVert = C1.Win.C1Command.ButtonLookFlags.Image;
            this.c1ToolBarActions.CommandHolder = this.c1CommandHolderMain;
            this.c1ToolBarActions.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1TLinkViewGoToBack,
            this.c1TLinkViewGoToForward,
            this.c1TLinkViewGoToUp,
            this.c1TLinkViewStop,
            this.c1TLinkViewRefresh,
            this.c1TLinkViewGoToHome,
            this.c1TLinkViewGoToSearch,
            this.c1TLinkActionsContact,
            this.c1TLinkActionsBackup,
            this.c1TLinkActionsLoggerSetup,
            this.c1TLinkActionsLoggerClear,
            this.c1TLinkActionsCloseLogger,
            this.c1TLinkActionsMaximizeRealtime,
            this.c1TLinkActionsRealtimeOn,
            this.c1TLinkActionsRealtimeOff,
            this.c1TLinkActionsLoggerVChannelWizard,
            this.c1TLinkActionsLoggerOK,
            this.c1TLinkActionsLoggerApply,
            this.c1TLinkActionsLoggerCancel,
            this.c1TLinkActionsLoggerHelp,
            this.c1TLinkActionsScanPort,
            this.c1TLinkActionsCloseConnection,
            this.c1TLinkActionsScanSite,
            this.c1TLinkActionsSettings,
            this.c1TLinkActionsAddSite,
            this.c1TLinkActionsRefreshConnection,
            this.c1TLinkActionsSystemSettings,
            this.c1TLinkActionsApplySettings,
            this.c1TLinkActionsRename,
            this.c1TLinkActionsSiteDelete,
            this.c1TLinkActionsScanConnections,
            this.c1TLinkActionsReloadSites,
            this.c1TLinkActionsSetSchedule,
            this.c1TLinkActionsScheduleOn,
            this.c1TLinkActionsScheduleOff,
            this.c1TLinkActionsNewFolder,
            this.c1TLinkActionsOpen,
            this.c1TLinkActionsAddGraph,
            this.c1TLinkActionsImport,
            this.c1TLinkActionsToggle,
            this.c1TLinkActionsLogViewer});
            this.c1ToolBarActions.Location = new Point(0, 20);
            this.c1ToolBarActions.Movable = false;
            this.c1ToolBarActions.Name = "c1ToolBarActions";
            this.c1ToolBarActions.ShowToolTips = false;
            this.c1ToolBarActions.Size = new Size(1985, 24);
            this.c1ToolBarActions.Text = "Actions";
            // 
            // c1TLinkViewGoToBack
            // 
            this.c1TLinkViewGoToBack.Command = this.c1CommandViewGoToBack;
            // 
            // c1TLinkViewGoToForward
            // 
            this.c1TLinkViewGoToForward.Command = this.c1CommandViewGoToForward;
            // 
            // c1TLinkViewGoToUp
            // 
            this.c1TLinkViewGoToUp.Command = this.c1CommandViewGoToUp;
            // 
            // c1TLinkViewStop
            // 
            this.c1TLinkViewStop.Command = this.c1CommandViewStop;
            // 
            // c1TLinkViewRefresh
            // 
            this.c1TLinkViewRefresh.Command = this.c1CommandViewRefresh;
            // 
            // c1TLinkViewGoToHome
            // 
            this.c1TLinkViewGoToHome.Command = this.c1CommandViewGoToHome;
            // 
            // c1TLinkViewGoToSearch
            // 
            this.c1TLinkViewGoToSearch.Command = this.c1CommandViewGoToSearch;
            // 
            // c1TLinkActionsContact
            // 
            this.c1TLinkActionsContact.Command = this.c1CommandActionsContact;
            // 
            // c1TLinkActionsBackup
            // 
            this.c1TLinkActionsBackup.Command = this.c1CommandActionsBackup;
            // 
            // c1TLinkActionsLoggerSetup
            // 
            this.c1TLinkActionsLoggerSetup.Command = this.c1CommandActionsLoggerSetup;
            // 
            // c1TLinkActionsLoggerClear
            // 
            this.c1TLinkActionsLoggerClear.Command = this.c1CommandActionsLoggerClear;
            // 
            // c1TLinkActionsCloseLogger
            // 
            this.c1TLinkActionsCloseLogger.Command = this.c1CommandActionsCloseLogger;
            // 
            // c1TLinkActionsMaximizeRealtime
            // 
            this.c1TLinkActionsMaximizeRealtime.Command = this.c1CommandActionsMaximizeRealtime;
            // 
            // c1TLinkActionsRealtimeOn
            // 
            this.c1TLinkActionsRealtimeOn.Command = this.c1CommandActionsRealtimeOn;
            // 
            // c1TLinkActionsRealtimeOff
            // 
            this.c1TLinkActionsRealtimeOff.Command = this.c1CommandActionsRealtimeOff;
            // 
            // c1TLinkActionsLoggerVChannelWizard
            // 
            this.c1TLinkActionsLoggerVChannelWizard.Command = this.c1CommandActionsLoggerVChannelWizard;
            // 
            // c1TLinkActionsLoggerOK
            // 
            this.c1TLinkActionsLoggerOK.Command = this.c1CommandActionsLoggerOK;
            // 
            // c1TLinkActionsLoggerApply
            // 
            this.c1TLinkActionsLoggerApply.Command = this.c1CommandActionsLoggerApply;
            // 
            // c1TLinkActionsLoggerCancel
            // 
            this.c1TLinkActionsLoggerCancel.Command = this.c1CommandActionsLoggerCancel;
            // 
            // c1TLinkActionsLoggerHelp
            // 
            this.c1TLinkActionsLoggerHelp.Command = this.c1CommandActionsLoggerHelp;
            // 
            // c1TLinkActionsScanPort
            // 
            this.c1TLinkActionsScanPort.Command = this.c1CommandActionsScanPort;
            // 
            // c1TLinkActionsCloseConnection
            // 
            this.c1TLinkActionsCloseConnection.Command = this.c1CommandActionsCloseConnection;
            // 
            // c1TLinkActionsScanSite
            // 
            this.c1TLinkActionsScanSite.Command = this.c1CommandActionsScanSite;
            // 
            // c1TLinkActionsSettings
            // 
            this.c1TLinkActionsSettings.Command = this.c1CommandActionsSettings;
            // 
            // c1TLinkActionsAddSite
            // 
            this.c1TLinkActionsAddSite.Command = this.c1CommandActionsAddSite;
            // 
            // c1TLinkActionsRefreshConnection
            // 
            this.c1TLinkActionsRefreshConnection.Command = this.c1CommandActionsRefreshConnection;
            // 
            // c1TLinkActionsSystemSettings
            // 
            this.c1TLinkActionsSystemSettings.Command = this.c1CommandActionsSystemSettings;
            // 
            // c1TLinkActionsApplySettings
            // 
            this.c1TLinkActionsApplySettings.Command = this.c1CommandActionsApplySettings;
            // 
            // c1TLinkActionsRename
            // 
            this.c1TLinkActionsRename.Command = this.c1CommandActionsRename;
            // 
            // c1TLinkActionsSiteDelete
            // 
            this.c1TLinkActionsSiteDelete.Command = this.c1CommandActionsSiteDelete;
            // 
            // c1TLinkActionsScanConnections
            // 
            this.c1TLinkActionsScanConnections.Command = this.c1CommandActionsScanConnections;
            // 
            // c1TLinkActionsReloadSites
            // 
            this.c1TLinkActionsReloadSites.Command = this.c1CommandActionsReloadSites;
            // 
            // c1TLinkActionsSetSchedule
            // 
            this.c1TLinkActionsSetSchedule.Command = this.c1CommandActionsSetSchedule;
            // 
            // c1TLinkActionsScheduleOn
            // 
            this.c1TLinkActionsScheduleOn.Command = this.c1CommandActionsScheduleOn;
            // 
            // c1TLinkActionsScheduleOff
            // 
            this.c1TLinkActionsScheduleOff.Command = this.c1CommandActionsScheduleOff;
            // 
            // c1TLinkActionsNewFolder
            // 
            this.c1TLinkActionsNewFolder.Command = this.c1CommandActionsNewFolder;
            // 
            // c1TLinkActionsOpen
            // 
            this.c1TLinkActionsOpen.Command = this.c1CommandActionsOpen;
            // 
            // c1TLinkActionsAddGraph
            // 
            this.c1TLinkActionsAddGraph.Command = this.c1CommandActionsAddGraph;
            // 
            // c1TLinkActionsImport
            // 
            this.c1TLinkActionsImport.Command = this.c1CommandActionsImport;
            // 
            // c1TLinkActionsToggle
            // 
            this.c1TLinkActionsToggle.Command = this.c1CommandActionsToggle;
            // 
            // c1TLinkActionsLogViewer
            // 
            this.c1TLinkActionsLogViewer.Command = this.c1CommandActionsLogViewer;
            // 
            // c1DTabMid
            // 
            this.c1DTabMid.BorderStyle = BorderStyle.None;
            this.c1DTabMid.Controls.Add(this.c1DTabMidPgDisplays);
            this.c1DTabMid.Dock = DockStyle.Fill;
            this.c1DTabMid.Location = new Point(228, 143);
            this.c1DTabMid.Name = "c1DTabMid";
            this.c1DTabMid.SelectedIndex = 0;
            this.c1DTabMid.ShowSingleTab = false;
            this.c1DTabMid.ShowToolTips = true;
            this.c1DTabMid.Size = new Size(212, 222);
            this.c1DTabMid.SplitterWidth = 4;
            this.c1DTabMid.TabIndex = 43;
            this.c1DTabMid.TabSizeMode = C1.Win.C1Command.TabSizeModeEnum.Flexible;
            // 
            // c1DTabMidPgDisplays
            // 
            this.c1DTabMidPgDisplays.Controls.Add(this.panelInfo);
            this.c1DTabMidPgDisplays.Controls.Add(this.panelOverlay);
            this.c1DTabMidPgDisplays.Controls.Add(this.panelData);
            this.c1DTabMidPgDisplays.Controls.Add(this.panelConns);
            this.c1DTabMidPgDisplays.Controls.Add(this.panelMidTree);
            this.c1DTabMidPgDisplays.Controls.Add(this.panelTitleMid);
            this.c1DTabMidPgDisplays.ImageIndex = -1;
            this.c1DTabMidPgDisplays.Location = new Point(0, 1);
            this.c1DTabMidPgDisplays.Name = "c1DTabMidPgDisplays";
            this.c1DTabMidPgDisplays.Size = new Size(212, 221);
            this.c1DTabMidPgDisplays.TabIndex = 0;
            this.c1DTabMidPgDisplays.Text = "Page1";
            // 
            // panelInfo
            // 
            this.panelInfo.Controls.Add(this.axWBrowser);
            this.panelInfo.Controls.Add(this.panelBrowse);
            this.panelInfo.Dock = DockStyle.Fill;
            this.panelInfo.Location = new Point(0, 44);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new Size(212, 177);
            this.panelInfo.TabIndex = 47;
            // 
            // axWBrowser
            // 
            this.axWBrowser.ContainingControl = this;
            this.axWBrowser.Dock = DockStyle.Fill;
            this.axWBrowser.Enabled = true;
            this.axWBrowser.Location = new Point(0, 21);
            this.axWBrowser.OcxState = ((AxHost.State)(resources.GetObject("axWBrowser.OcxState")));
            this.axWBrowser.Size = new Size(212, 156);
            this.axWBrowser.TabIndex = 45;
            this.axWBrowser.NavigateError += new AxSHDocVw.DWebBrowserEvents2_NavigateErrorEventHandler(this.axWBrowser_NavigateError);
            this.axWBrowser.BeforeNavigate2 += new AxSHDocVw.DWebBrowserEvents2_BeforeNavigate2EventHandler(this.axWBrowser_BeforeNavigate2);
            this.axWBrowser.NavigateComplete2 += new AxSHDocVw.DWebBrowserEvents2_NavigateComplete2EventHandler(this.axWBrowser_NavigateComplete2);
            this.axWBrowser.CommandStateChange += new AxSHDocVw.DWebBrowserEvents2_CommandStateChangeEventHandler(this.axWBrowser_CommandStateChange);
            // 
            // panelBrowse
            // 
            this.panelBrowse.Controls.Add(this.comboUrl);
            this.panelBrowse.Controls.Add(this.labelAddress);
            this.panelBrowse.Controls.Add(this.buttonGoToGo);
            this.panelBrowse.Dock = DockStyle.Top;
            this.panelBrowse.Location = new Point(0, 0);
            this.panelBrowse.Name = "panelBrowse";
            this.panelBrowse.Size = new Size(212, 21);
            this.panelBrowse.TabIndex = 46;
            // 
            // comboUrl
            // 
            this.comboUrl.Dock = DockStyle.Fill;
            this.comboUrl.Location = new Point(46, 0);
            this.comboUrl.Name = "comboUrl";
            this.comboUrl.Size = new Size(126, 21);
            this.comboUrl.TabIndex = 5;
            this.comboUrl.SelectedIndexChanged += new System.EventHandler(this.comboUrl_SelectedIndexChanged);
            this.comboUrl.KeyPress += new KeyPressEventHandler(this.comboUrl_KeyPress);
            // 
            // labelAddress
            // 
            this.labelAddress.AutoSize = true;
            this.labelAddress.Dock = DockStyle.Left;
            this.labelAddress.FlatStyle = FlatStyle.Popup;
            this.labelAddress.Location = new Point(0, 0);
            this.labelAddress.Name = "labelAddress";
            this.labelAddress.Size = new Size(46, 16);
            this.labelAddress.TabIndex = 2;
            this.labelAddress.Text = "Address";
            this.labelAddress.TextAlign = ContentAlignment.BottomLeft;
            // 
            // buttonGoToGo
            // 
            this.buttonGoToGo.Dock = DockStyle.Right;
            this.buttonGoToGo.FlatStyle = FlatStyle.Popup;
            this.buttonGoToGo.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonGoToGo.ImageIndex = 66;
            this.buttonGoToGo.ImageList = this.imageListMenu;
            this.buttonGoToGo.Location = new Point(172, 0);
            this.buttonGoToGo.Name = "buttonGoToGo";
            this.buttonGoToGo.Size = new Size(40, 21);
            this.buttonGoToGo.TabIndex = 6;
            this.buttonGoToGo.Text = "Go";
            this.buttonGoToGo.TextAlign = ContentAlignment.MiddleRight;
            this.buttonGoToGo.Click += new System.EventHandler(this.buttonGoToGo_Click);
            // 
            // panelOverlay
            // 
            this.panelOverlay.BackColor = SystemColors.Control;
            this.panelOverlay.Controls.Add(this.richOverlay);
            this.panelOverlay.Dock = DockStyle.Fill;
            this.panelOverlay.Location = new Point(0, 44);
            this.panelOverlay.Name = "panelOverlay";
            this.panelOverlay.Size = new Size(212, 177);
            this.panelOverlay.TabIndex = 42;
            // 
            // panelData
            // 
            this.panelData.Controls.Add(this.lvData);
            this.panelData.Controls.Add(this.panelBrowseDesktop);
            this.panelData.Controls.Add(this.panelBrowseFolder);
            this.panelData.Dock = DockStyle.Fill;
            this.panelData.Location = new Point(0, 44);
            this.panelData.Name = "panelData";
            this.panelData.Size = new Size(212, 177);
            this.panelData.TabIndex = 46;
            this.panelData.Visible = false;
            // 
            // panelBrowseDesktop
            // 
            this.panelBrowseDesktop.Controls.Add(this.comboDesktop);
            this.panelBrowseDesktop.Controls.Add(this.buttonGoToDesktop);
            this.panelBrowseDesktop.Controls.Add(this.labelAddressDesktop);
            this.panelBrowseDesktop.Dock = DockStyle.Top;
            this.panelBrowseDesktop.Location = new Point(0, 21);
            this.panelBrowseDesktop.Name = "panelBrowseDesktop";
            this.panelBrowseDesktop.Size = new Size(212, 21);
            this.panelBrowseDesktop.TabIndex = 48;
            this.panelBrowseDesktop.Visible = false;
            // 
            // comboDesktop
            // 
            this.comboDesktop.Dock = DockStyle.Fill;
            this.comboDesktop.Location = new Point(46, 0);
            this.comboDesktop.Name = "comboDesktop";
            this.comboDesktop.Size = new Size(126, 21);
            this.comboDesktop.TabIndex = 51;
            this.comboDesktop.SelectedIndexChanged += new System.EventHandler(this.comboDesktop_SelectedIndexChanged);
            this.comboDesktop.KeyPress += new KeyPressEventHandler(this.comboDesktop_KeyPress);
            // 
            // buttonGoToDesktop
            // 
            this.buttonGoToDesktop.Dock = DockStyle.Right;
            this.buttonGoToDesktop.FlatStyle = FlatStyle.Popup;
            this.buttonGoToDesktop.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonGoToDesktop.ImageIndex = 66;
            this.buttonGoToDesktop.ImageList = this.imageListMenu;
            this.buttonGoToDesktop.Location = new Point(172, 0);
            this.buttonGoToDesktop.Name = "buttonGoToDesktop";
            this.buttonGoToDesktop.Size = new Size(40, 21);
            this.buttonGoToDesktop.TabIndex = 7;
            this.buttonGoToDesktop.Text = "Go";
            this.buttonGoToDesktop.TextAlign = ContentAlignment.MiddleRight;
            this.buttonGoToDesktop.Click += new System.EventHandler(this.buttonGoToDesktop_Click);
            // 
            // labelAddressDesktop
            // 
            this.labelAddressDesktop.AutoSize = true;
            this.labelAddressDesktop.Dock = DockStyle.Left;
            this.labelAddressDesktop.FlatStyle = FlatStyle.Popup;
            this.labelAddressDesktop.Location = new Point(0, 0);
            this.labelAddressDesktop.Name = "labelAddressDesktop";
            this.labelAddressDesktop.Size = new Size(46, 16);
            this.labelAddressDesktop.TabIndex = 52;
            this.labelAddressDesktop.Text = "Address";
            this.labelAddressDesktop.TextAlign = ContentAlignment.BottomLeft;
            // 
            // panelBrowseFolder
            // 
            this.panelBrowseFolder.Controls.Add(this.comboFolder);
            this.panelBrowseFolder.Controls.Add(this.buttonGoToFolder);
            this.panelBrowseFolder.Controls.Add(this.labelAddressFolder);
            this.panelBrowseFolder.Dock = DockStyle.Top;
            this.panelBrowseFolder.Location = new Point(0, 0);
            this.panelBrowseFolder.Name = "panelBrowseFolder";
            this.panelBrowseFolder.Size = new Size(212, 21);
            this.panelBrowseFolder.TabIndex = 47;
            // 
            // comboFolder
            // 
            this.comboFolder.Dock = DockStyle.Fill;
            this.comboFolder.Location = new Point(46, 0);
            this.comboFolder.Name = "comboFolder";
            this.comboFolder.Size = new Size(126, 21);
            this.comboFolder.TabIndex = 51;
            this.comboFolder.SelectedIndexChanged += new System.EventHandler(this.comboFolder_SelectedIndexChanged);
            this.comboFolder.KeyPress += new KeyPressEventHandler(this.comboFolder_KeyPress);
            // 
            // buttonGoToFolder
            // 
            this.buttonGoToFolder.Dock = DockStyle.Right;
            this.buttonGoToFolder.FlatStyle = FlatStyle.Popup;
            this.buttonGoToFolder.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonGoToFolder.ImageIndex = 66;
            this.buttonGoToFolder.ImageList = this.imageListMenu;
            this.buttonGoToFolder.Location = new Point(172, 0);
            this.buttonGoToFolder.Name = "buttonGoToFolder";
            this.buttonGoToFolder.Size = new Size(40, 21);
            this.buttonGoToFolder.TabIndex = 7;
            this.buttonGoToFolder.Text = "Go";
            this.buttonGoToFolder.TextAlign = ContentAlignment.MiddleRight;
            this.buttonGoToFolder.Click += new System.EventHandler(this.buttonGoToFolder_Click);
            // 
            // labelAddressFolder
            // 
            this.labelAddressFolder.AutoSize = true;
            this.labelAddressFolder.Dock = DockStyle.Left;
            this.labelAddressFolder.FlatStyle = FlatStyle.Popup;
            this.labelAddressFolder.Location = new Point(0, 0);
            this.labelAddressFolder.Name = "labelAddressFolder";
            this.labelAddressFolder.Size = new Size(46, 16);
            this.labelAddressFolder.TabIndex = 52;
            this.labelAddressFolder.Text = "Address";
            this.labelAddressFolder.TextAlign = ContentAlignment.BottomLeft;
            // 
            // panelMidTree
            // 
            this.panelMidTree.Controls.Add(this.treeMiddle);
            this.panelMidTree.Dock = DockStyle.Fill;
            this.panelMidTree.Location = new Point(0, 44);
            this.panelMidTree.Name = "panelMidTree";
            this.panelMidTree.Size = new Size(212, 177);
            this.panelMidTree.TabIndex = 45;
            this.panelMidTree.Visible = false;
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // imageListIconL
            // 
            this.imageListIconL.ColorDepth = ColorDepth.Depth32Bit;
            this.imageListIconL.ImageSize = new Size(32, 32);
            this.imageListIconL.ImageStream = ((ImageListStreamer)(resources.GetObject("imageListIconL.ImageStream")));
            this.imageListIconL.TransparentColor = Color.Transparent;
            // 
            // contextExplore
            // 
            this.contextExplore.MenuItems.AddRange(new MenuItem[] {
            this.contextItemCopy,
            this.contextItemMove,
            this.contextItemShortcuts,
            this.contextItemSpacer,
            this.contextItemCancel});
            // 
            // contextItemCopy
            // 
            this.contextItemCopy.Index = 0;
            this.contextItemCopy.Text = "Copy Here";
            this.contextItemCopy.Click += new System.EventHandler(this.contextItemCopy_Click);
            // 
            // contextItemMove
            // 
            this.contextItemMove.DefaultItem = true;
            this.contextItemMove.Index = 1;
            this.contextItemMove.Text = "Move Here";
            this.contextItemMove.Click += new System.EventHandler(this.contextItemMove_Click);
            // 
            // contextItemShortcuts
            // 
            this.contextItemShortcuts.Enabled = false;
            this.contextItemShortcuts.Index = 2;
            this.contextItemShortcuts.Text = "Create Shortcut(s) Here";
            this.contextItemShortcuts.Click += new System.EventHandler(this.contextItemShortcuts_Click);
            // 
            // contextItemSpacer
            // 
            this.contextItemSpacer.Index = 3;
            this.contextItemSpacer.Text = "-";
            // 
            // contextItemCancel
            // 
            this.contextItemCancel.Index = 4;
            this.contextItemCancel.Text = "Cancel";
            this.contextItemCancel.Click += new System.EventHandler(this.contextItemCancel_Click);
            // 
            // imageListDrivers
            // 
            this.imageListDrivers.ColorDepth = ColorDepth.Depth32Bit;
            this.imageListDrivers.ImageSize = new Size(128, 64);
            this.imageListDrivers.TransparentColor = Color.Magenta;
            // 
            // imageListDriverLogos
            // 
            this.imageListDriverLogos.ColorDepth = ColorDepth.Depth32Bit;
            this.imageListDriverLogos.ImageSize = new Size(192, 64);
            this.imageListDriverLogos.TransparentColor = Color.Magenta;
            // 
            // AppMain
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(640, 501);
            this.Controls.Add(this.c1DTabMid);
            this.Controls.Add(this.c1CDockRight);
            this.Controls.Add(this.c1CDockBottom);
            this.Controls.Add(this.c1CDockLeft);
            this.Controls.Add(this.c1CDockMain);
            this.Controls.Add(this.c1MainMenu1);
            this.Controls.Add(this.statusMain);
            this.helpPro.SetHelpKeyword(this, "introductiontouserinterface.htm");
            this.helpPro.SetHelpNavigator(this, HelpNavigator.Topic);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AppMain";
            this.helpPro.SetShowHelp(this, true);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "TrendReader";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.AppMain_Closing);
            this.Resize += new System.EventHandler(this.AppMain_Resize);
            this.Load += new System.EventHandler(this.AppMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolderMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CDockMain)).EndInit();
            this.c1CDockMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statusPnlMainLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CDockLeft)).EndInit();
            this.c1CDockLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DTabLeft)).EndInit();
            (this.c1DTabLeft).ResumeLayout(false);
            (this.c1DTabLeftPgShortcuts).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1OBarLeft)).EndInit();
            (this.c1OBarLeft).ResumeLayout(false);
            (this.c1OBarLeftPgTRS).ResumeLayout(false);
            (this.c1OBarLeftPgConnections).ResumeLayout(false);
            (this.c1OBarLeftPgSites).ResumeLayout(false);
            (this.c1OBarLeftPgMyData).ResumeLayout(false);
            (this.c1OBarLeftPgDesktop).ResumeLayout(false);
            this.panelTitleLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1CDockBottom)).EndInit();
            this.c1CDockBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DTabBottom)).EndInit();
            (this.c1DTabBottom).ResumeLayout(false);
            (this.c1DTabBottomPgOutput).ResumeLayout(false);
            this.panelPictures.ResumeLayout(false);
            this.tabOutput.ResumeLayout(false);
            this.tabOutputPgStatus.ResumeLayout(false);
            this.tabOutputPgDiagnostic.ResumeLayout(false);
            this.panelTitleBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1CDockRight)).EndInit();
            this.c1CDockRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DTabRight)).EndInit();
            (this.c1DTabRight).ResumeLayout(false);
            (this.c1DTabRightPgGraphList).ResumeLayout(false);
            this.panelTitleRight.ResumeLayout(false);
            this.panelTitleMid.ResumeLayout(false);
            this.panelTitleMidTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DTabMid)).EndInit();
            (this.c1DTabMid).ResumeLayout(false);
            (this.c1DTabMidPgDisplays).ResumeLayout(false);
            this.panelInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axWBrowser)).EndInit();
            this.panelBrowse.ResumeLayout(false);
            this.panelOverlay.ResumeLayout(false);
            this.panelData.ResumeLayout(false);
            this.panelBrowseDesktop.ResumeLayout(false);
            this.panelBrowseFolder.ResumeLayout(false);
            this.panelMidTree.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
