/*
 * Declares the main TrendReader window: its constructor, its run-time state and the controls it is
 * built from. The constructor sets the resource lookup, culture, tip prefix and message object,
 * then calls InitializeComponent, PrePrepCritical and LoadResources in that order, and forces the
 * window handle to exist. The state includes a static mutex, two WMI event watchers, a
 * System.Threading timer and its callback, folder, tree and logger helpers, scan intervals and
 * counters, and mode flags. The controls are C1Command menus, toolbars, docks, docking tabs and an
 * outlook bar around three tree views, a list view, three rich-text panes, a status bar and an
 * embedded web browser. In them, C1Command objects carry each action and C1CommandLink objects
 * place those commands in menus and toolbars.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Management;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using ACR.PRIVONO;
using ACR.PRIVONO.Calibration;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.LegacyFiles;
using ACR.PRIVONO.Sites;
using C1.Win.C1Command;
using ACR.PRIVONO.XLoggers;
using AxSHDocVw;
using SHDocVw;

namespace ACR.PRIVONO.TrendReader
{
  /// <summary>AppMain contains all the code for the main TrendReader screen display and all associated actions.</summary>
  public partial class AppMain : Form
  {
    /// <summary>
    /// Static, so it is not tied to any one AppMain: every instance in the process shares this one
    /// field, and it outlives the form.
    /// </summary>
    private static Mutex TRMutex;
#pragma warning disable 0169
    #region Fields

    /// <summary>CultureInfo for reading and writing numbers and dates etc.</summary>
    protected readonly CultureInfo CI;

    /// <summary>ResourceManager for looking up text in the current language.</summary>
    protected readonly ResourceManager RM;

    /// <summary>Tip prefix.</summary>
    protected readonly string TipPrefix;

    /// <summary>TimerCallback operation for main scan timer.</summary>
    private TimerCallback myCallBack;

    /// <summary>FileSystemWatcher for watching the CommandLine data folder,</summary>
    private CommandLineFileWatcher myCommandLineFileWatcher;

    /// <summary>Folder browse properties and events for Desktop.</summary>
    private FolderBrowseInfo myDesktopBrowseInfo;

    /// <summary>Folder browse properties and events for Folder.</summary>
    private FolderBrowseInfo myFolderBrowseInfo;

    /// <summary>Logger Setup Form.</summary>
    private CommunicationDisplay myLoggerSetupForm;

    /// <summary>My Messages info.</summary>
    private ResourcedMessagesInfo myMessages;

    /// <summary>Main scan Timer.</summary>
    private System.Threading.Timer myScanTimer;

    /// <summary>My Tracker info.</summary>
    private TrackerInfo myTrackerInfo;

    /// <summary>TR2FileNodes for action handling of selections made within the TreeViews.</summary>
    private TRTreeNodes trNodes;

    /// <summary>
    /// WMI event watcher from System.Management. When started with Start, its EventArrived event
    /// fires on a worker thread rather than the UI thread. Any handler that touches controls has to
    /// marshal the work back to the form, for example with Invoke.
    /// </summary>
    private ManagementEventWatcher myUSBInsertWatcher;

    /// <summary>
    /// Paired with the watcher above but independent of it. A started watcher keeps its WMI
    /// subscription until Stop or Dispose is called on it, so each of the two has to be stopped and
    /// disposed on its own.
    /// </summary>
    private ManagementEventWatcher myUSBRemoveWatcher;

    /// <summary>ResourcedValues info.</summary>
    private ResourcedValuesInfo myValues;

    /// <summary>True if Sites are defined.</summary>
    private bool m_AreThereSites;

    /// <summary>Data folders.</summary>
    private string m_DataFolderPath;

    /// <summary>For DemoDays in Version Mode.</summary>
    private int m_DaysLeftCount;

    /// <summary>Field Text.</summary>
    private string m_FieldText;

    /// <summary>Tracks the state of the First Scan of Connections.</summary>
    private FirstScanKey m_FirstScanState;

    /// <summary>Is this running in demo mode.</summary>
    private bool m_IsDemoState;

    /// <summary>Is the GUI loaded.</summary>
    private bool m_IsGuiLoaded;

    /// <summary>Are we in Toggle state between Open and Analyse.</summary>
    private bool m_IsToggleActionsAndView;

    /// <summary>Index for Loggers.</summary>
    private int m_LoggerGUIChannelIndex;

    /// <summary>Main scan interval for Connections.</summary>
    private int m_MainIntervalConnections;

    /// <summary>Main scan interval for Loggers.</summary>
    private int m_MainIntervalLoggers;

    /// <summary>Main scan interval for Realtimes.</summary>
    private int m_MainIntervalRealtimes;

    /// <summary>Main scan count.</summary>
    private int m_MainTimerCount;

    /// <summary>Main Timer Maximum.</summary>
    private int m_MainTimerMaximum;

    /// <summary>Main scan period.</summary>
    private int m_MainTimerPeriod;

    /// <summary>Maximum output length.</summary>
    private int m_MaxOutputLength;

    /// <summary>For demo version when checking Realtime events.</summary>
    private int m_RealtimeOffCount;

    /// <summary>Are we checking after a right click on the treeview.</summary>
    private bool m_TreeRightChecking;

    /// <summary>Enabled for web checking.</summary>
    private bool m_WebEnabled;

    #endregion

    /// <summary>
    /// Builds the window and its messages, then makes Preferences.PrefsSingleton (PrePrepCritical)
    /// before AppMain_Load runs, since every later step reports through it.
    /// </summary>
    public AppMain()
    {
      // The base name must match a resource embedded in this assembly. A mismatch does not fail
      // here; it surfaces as MissingManifestResourceException on the first lookup.
      // Culture-specific strings are looked for in satellite assemblies first, and lookups fall
      // back to the neutral resources when a culture has none.
      this.RM = new ResourceManager("ACR.PRIVONO.TrendReader.LocString", typeof(AppMain).Assembly);
      // Read once from the constructing thread's UI culture. Because CI is readonly, it keeps this
      // value even if that thread's culture changes later.
      this.CI = CultureInfo.CurrentUICulture;
      this.TipPrefix = "tip";
      // RM, CI, TipPrefix and myMessages are all assigned before InitializeComponent. Any control
      // event raised while the designer code builds the form therefore finds them already set, not
      // null.
      this.myMessages = new ResourcedMessagesInfo(true);
      // Creates, configures and wires every control held in the Form Components fields. Until this
      // call returns those fields are null, so PrePrepCritical, LoadResources and CreateHandle
      // have to stay after it.
      InitializeComponent();
      PrePrepCritical();
      LoadResources();
      // The window exists before Application.Run shows it, so the Hide and Show that
      // AppMain_Load does around PrepGui map it again under Mono as they do under Windows.
      CreateHandle();
    }

    #region Form Components

    /// <summary>
    /// Designer container. Components registered with it, such as the image lists, the tool tip and
    /// the help provider, are disposed when this container is disposed.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Menu and toolbar items pick images from an ImageList by index or key. Inserting or
    /// reordering images shifts the indexes of all later images, which changes which picture each
    /// item shows.
    /// </summary>
    private System.Windows.Forms.ImageList imageListMenu;
    /// <summary>
    /// The buttons of a C1ToolBar are C1CommandLink objects in its CommandLinks collection. The
    /// action, text and image come from the C1Command each link points to, not from the toolbar.
    /// </summary>
    private C1.Win.C1Command.C1ToolBar c1ToolBarFile;
    private C1.Win.C1Command.C1ToolBar c1ToolBarEdit;
    private C1.Win.C1Command.C1ToolBar c1ToolBarView;
    private C1.Win.C1Command.C1ToolBar c1ToolBarTools;
    private C1.Win.C1Command.C1ToolBar c1ToolBarEquations;
    private C1.Win.C1Command.C1ToolBar c1ToolBarHelp;
    /// <summary>
    /// The menu bar's top-level entries are also C1CommandLink objects; a link whose command is a
    /// C1ContextMenu or C1CommandMenu opens that menu as a drop-down.
    /// </summary>
    private C1.Win.C1Command.C1MainMenu c1MainMenu1;
    /// <summary>
    /// A C1Command holds the Click handler and the shared state (Text, Image, Enabled, Visible,
    /// Checked). Every link to it reflects that state, so disabling one command greys the matching
    /// menu item and toolbar button together.
    /// </summary>
    private C1.Win.C1Command.C1Command c1CommandHelpHelp;
    private C1.Win.C1Command.C1Command c1CommandHelpEnterNumber;
    private C1.Win.C1Command.C1Command c1CommandHelpSearch;
    private C1.Win.C1Command.C1Command c1CommandHelpWeb;
    /// <summary>
    /// C1ContextMenu derives from C1CommandMenu, which derives from C1Command. A link can therefore
    /// point at it to show it as a submenu, and the same object can also be shown as a popup on its
    /// own.
    /// </summary>
    private C1.Win.C1Command.C1ContextMenu c1CommandHelp;
    private C1.Win.C1Command.C1ContextMenu c1CommandWindow;
    private C1.Win.C1Command.C1ContextMenu c1CommandActions;
    private C1.Win.C1Command.C1Command c1CommandFileOpen;
    private C1.Win.C1Command.C1Command c1CommandEditCut;
    private C1.Win.C1Command.C1Command c1CommandEditCopy;
    private C1.Win.C1Command.C1Command c1CommandEditPaste;
    private C1.Win.C1Command.C1Command c1CommandEditDelete;
    private C1.Win.C1Command.C1Command c1CommandToolsLoggerCal;
    private C1.Win.C1Command.C1Command c1CommandEquationsWizard;
    private C1.Win.C1Command.C1Command c1CommandEquationsEdit;
    private C1.Win.C1Command.C1Command c1CommandEquationsImport;
    private C1.Win.C1Command.C1Command c1CommandEquationsExport;
    /// <summary>
    /// A C1CommandLink is one placement of a command. Removing a link hides only that placement.
    /// The command, its handler and any other links to it are unaffected.
    /// </summary>
    private C1.Win.C1Command.C1CommandLink c1TLinkFileOpen;
    private C1.Win.C1Command.C1CommandLink c1TLinkEditCut;
    private C1.Win.C1Command.C1CommandLink c1TLinkEditCopy;
    private C1.Win.C1Command.C1CommandLink c1TLinkEditPaste;
    private C1.Win.C1Command.C1CommandLink c1TLinkEditDelete;
    private C1.Win.C1Command.C1CommandLink c1TLinkToolsLoggerCal;
    private C1.Win.C1Command.C1CommandLink c1TLinkEquationsWizard;
    private C1.Win.C1Command.C1CommandLink c1TLinkEquationsEdit;
    private C1.Win.C1Command.C1CommandLink c1TLinkEquationsImport;
    private C1.Win.C1Command.C1CommandLink c1TLinkEquationsExport;
    private C1.Win.C1Command.C1ToolBar c1ToolBarWindow;
    private C1.Win.C1Command.C1CommandLink c1TLinkHelpHelp;
    private C1.Win.C1Command.C1CommandLink c1TLinkHelpEnterNumber;
    private C1.Win.C1Command.C1CommandLink c1TLinkHelpSearch;
    private C1.Win.C1Command.C1CommandLink c1TLinkHelpWeb;
    private C1.Win.C1Command.C1ContextMenu c1CommandEquations;
    private C1.Win.C1Command.C1ContextMenu c1CommandTools;
    private C1.Win.C1Command.C1ContextMenu c1CommandView;
    private C1.Win.C1Command.C1ContextMenu c1CommandEdit;
    private C1.Win.C1Command.C1ContextMenu c1CommandFile;
    /// <summary>
    /// A C1CommandMenu is a command that opens a submenu built from its own CommandLinks
    /// collection. That collection can be cleared and refilled at run time, which the designer code
    /// does not do for it.
    /// </summary>
    private C1.Win.C1Command.C1CommandMenu c1CommandFileRecentFiles;
    private C1.Win.C1Command.C1Command c1CommandFileExit;
    private C1.Win.C1Command.C1Command c1CommandEditSelectAll;
    private C1.Win.C1Command.C1Command c1CommandViewStatusBar;
    private C1.Win.C1Command.C1Command c1CommandViewConnectionTree;
    private C1.Win.C1Command.C1Command c1CommandToolsCustomize;
    private C1.Win.C1Command.C1Command c1CommandToolsOptions;
    private C1.Win.C1Command.C1Command c1CommandActionsNewFolder;
    private C1.Win.C1Command.C1Command c1CommandActionsScanConnections;
    private C1.Win.C1Command.C1Command c1CommandActionsScanPort;
    private C1.Win.C1Command.C1Command c1CommandActionsAddSite;
    private C1.Win.C1Command.C1Command c1CommandActionsScanSite;
    private C1.Win.C1Command.C1Command c1CommandActionsContact;
    private C1.Win.C1Command.C1Command c1CommandActionsBackup;
    private C1.Win.C1Command.C1Command c1CommandActionsCloseLogger;
    private C1.Win.C1Command.C1Command c1CommandActionsMaximizeRealtime;
    private C1.Win.C1Command.C1Command c1CommandActionsScheduleOn;
    private C1.Win.C1Command.C1Command c1CommandActionsScheduleOff;
    private C1.Win.C1Command.C1Command c1CommandToolsLoggersSettings;
    private C1.Win.C1Command.C1Command c1CommandActionsOpen;
    private C1.Win.C1Command.C1Command c1CommandActionsAddGraph;
    private C1.Win.C1Command.C1Command c1CommandActionsSetSchedule;
    private C1.Win.C1Command.C1Command c1CommandActionsSettings;
    private C1.Win.C1Command.C1Command c1CommandWindowCascade;
    private C1.Win.C1Command.C1Command c1CommandWindowTile;
    private C1.Win.C1Command.C1Command c1CommandHelpAbout;
    /// <summary>
    /// A second image list. A control draws only from the ImageList assigned to it, so an image
    /// index means something only within the list it was set against.
    /// </summary>
    private System.Windows.Forms.ImageList imageListIcon;
    private C1.Win.C1Command.C1Command c1CommandViewBackupList;
    private C1.Win.C1Command.C1CommandLink c1TLinkToolsOptions;
    private C1.Win.C1Command.C1Command c1CommandActionsLoggerSetup;
    private C1.Win.C1Command.C1Command c1CommandListActionsClearList;
    private C1.Win.C1Command.C1Command c1CommandListActionsClearFile;
    private C1.Win.C1Command.C1Command c1CommandListActionsGraphList;
    private C1.Win.C1Command.C1CommandMenu c1CommandViewToolbars;
    private C1.Win.C1Command.C1CommandLink c1CLinkHelpHelp;
    private C1.Win.C1Command.C1CommandLink c1CLinkHelpEnterNumber;
    private C1.Win.C1Command.C1CommandLink c1CLinkHelpSearch;
    private C1.Win.C1Command.C1CommandLink c1CLinkHelpWeb;
    private C1.Win.C1Command.C1CommandLink c1CLinkHelpAbout;
    private C1.Win.C1Command.C1CommandLink c1CLinkWindowCascade;
    private C1.Win.C1Command.C1CommandLink c1CLinkWindowTile;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsNewFolder;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsScanConnections;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsScanPort;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsAddSite;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsScanSite;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsContact;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsBackup;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsLoggerSetup;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsCloseLogger;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsMaximizeRealtime;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsScheduleOn;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsScheduleOff;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsOpen;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsAddGraph;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsSetSchedule;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsSettings;
    private C1.Win.C1Command.C1CommandLink c1CLinkEquationsWizard;
    private C1.Win.C1Command.C1CommandLink c1CLinkEquationsEdit;
    private C1.Win.C1Command.C1CommandLink c1CLinkEquationsImport;
    private C1.Win.C1Command.C1CommandLink c1CLinkEquationsExport;
    private C1.Win.C1Command.C1CommandLink c1CLinkToolsLoggerCal;
    private C1.Win.C1Command.C1CommandLink c1CLinkToolsCustomize;
    private C1.Win.C1Command.C1CommandLink c1CLinkToolsOptions;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewToolbars;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewStatusBar;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewConnectionTree;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewBackupList;
    private C1.Win.C1Command.C1CommandLink c1CLinkEditCut;
    private C1.Win.C1Command.C1CommandLink c1CLinkEditCopy;
    private C1.Win.C1Command.C1CommandLink c1CLinkEditPaste;
    private C1.Win.C1Command.C1CommandLink c1CLinkEditDelete;
    private C1.Win.C1Command.C1CommandLink c1CLinkEditSelectAll;
    private C1.Win.C1Command.C1CommandLink c1CLinkFileOpen;
    private C1.Win.C1Command.C1CommandLink c1CLinkFileRecentFiles;
    private C1.Win.C1Command.C1CommandLink c1CLinkFileExit;
    private C1.Win.C1Command.C1CommandLink c1CLinkFile;
    private C1.Win.C1Command.C1CommandLink c1CLinkEdit;
    private C1.Win.C1Command.C1CommandLink c1CLinkView;
    private C1.Win.C1Command.C1CommandLink c1CLinkTools;
    private C1.Win.C1Command.C1CommandLink c1CLinkEquations;
    private C1.Win.C1Command.C1CommandLink c1CLinkActions;
    private C1.Win.C1Command.C1CommandLink c1CLinkListActions;
    private C1.Win.C1Command.C1CommandLink c1CLinkWindow;
    private C1.Win.C1Command.C1CommandLink c1CLinkHelp;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewToolbarFile;
    private C1.Win.C1Command.C1Command c1CommandViewToolbarFile;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewToolbarEdit;
    private C1.Win.C1Command.C1Command c1CommandViewToolbarEdit;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewToolbarView;
    private C1.Win.C1Command.C1Command c1CommandViewToolbarView;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewToolbarTools;
    private C1.Win.C1Command.C1Command c1CommandViewToolbarTools;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewToolbarEquations;
    private C1.Win.C1Command.C1Command c1CommandViewToolbarEquations;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewToolbarHelp;
    private C1.Win.C1Command.C1Command c1CommandViewToolbarHelp;
    /// <summary>
    /// The C1CommandHolder owns the form's C1Command objects; commands are placed in menus and
    /// toolbars through it. Its CommandClick event is raised for a click on any command it holds,
    /// so one handler can serve many commands.
    /// </summary>
    private C1.Win.C1Command.C1CommandHolder c1CommandHolderMain;
    private C1.Win.C1Command.C1Command c1CommandEquationsCompound;
    private C1.Win.C1Command.C1CommandLink c1CLinkEquationsCompound;
    /// <summary>
    /// A C1CommandDock docks toolbars or docking tabs along one edge of its parent. Its place in
    /// the parent's docking order decides how it shares the space with the other docks and panels.
    /// </summary>
    private C1.Win.C1Command.C1CommandDock c1CDockMain;
    private C1.Win.C1Command.C1CommandDock c1CDockLeft;
    /// <summary>
    /// A C1DockingTab shows its C1DockingTabPage children as tabs inside a dock, and only the
    /// selected page is visible at a time.
    /// </summary>
    private C1.Win.C1Command.C1DockingTab c1DTabLeft;
    private C1.Win.C1Command.C1DockingTabPage c1DTabLeftPgShortcuts;
    private C1.Win.C1Command.C1CommandDock c1CDockBottom;
    private C1.Win.C1Command.C1DockingTab c1DTabBottom;
    private C1.Win.C1Command.C1DockingTabPage c1DTabBottomPgOutput;
    private C1.Win.C1Command.C1CommandDock c1CDockRight;
    private C1.Win.C1Command.C1DockingTab c1DTabRight;
    private C1.Win.C1Command.C1DockingTabPage c1DTabRightPgGraphList;
    private C1.Win.C1Command.C1ToolBar c1ToolBarListActions;
    private C1.Win.C1Command.C1CommandLink c1TLinkListActionsGraphList;
    private C1.Win.C1Command.C1CommandLink c1TLinkListActionsClearList;
    private C1.Win.C1Command.C1CommandLink c1TLinkListActionsClearFile;
    private C1.Win.C1Command.C1ToolBar c1ToolBarActions;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsNewFolder;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsScanConnections;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsScanPort;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsAddSite;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsScanSite;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsContact;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsBackup;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsLoggerSetup;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsCloseLogger;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsMaximizeRealtime;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsScheduleOn;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsScheduleOff;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsOpen;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsAddGraph;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsSetSchedule;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsSettings;
    private System.Windows.Forms.RichTextBox richOutput;
    /// <summary>
    /// A TreeNode can belong to only one TreeView at a time. Adding a node that is still in another
    /// tree throws ArgumentException, so a node must be removed or cloned before it goes into one
    /// of the other trees.
    /// </summary>
    private System.Windows.Forms.TreeView treeLeft;
    private System.Windows.Forms.TreeView treeMiddle;
    private System.Windows.Forms.Panel panelConns;
    private System.Windows.Forms.Panel panelTitleLeft;
    private System.Windows.Forms.Panel panelTitleBottom;
    private System.Windows.Forms.Panel panelTitleRight;
    private System.Windows.Forms.Panel panelTitleMid;
    private System.Windows.Forms.TreeView treeRight;
    private System.Windows.Forms.Label labelTitleLeft;
    private System.Windows.Forms.Label labelTitleRight;
    private System.Windows.Forms.Label labelTitleMid;
    private System.Windows.Forms.Label labelTitleBottom;
    private C1.Win.C1Command.C1DockingTab c1DTabMid;
    private C1.Win.C1Command.C1DockingTabPage c1DTabMidPgDisplays;
    private C1.Win.C1Command.C1CommandLink c1TLinkWindowX;
    private C1.Win.C1Command.C1ContextMenu c1CommandListActions;
    private C1.Win.C1Command.C1CommandLink c1CLinkListActionsGraphList;
    private C1.Win.C1Command.C1CommandLink c1CLinkListActionsClearList;
    private C1.Win.C1Command.C1CommandLink c1CLinkListActionsClearFile;
    private C1.Win.C1Command.C1CommandLink c1TLinkEquationsCompound;
    private C1.Win.C1Command.C1ToolBar c1ToolBarGo;
    private C1.Win.C1Command.C1CommandLink c1TLinkGoTRS;
    private C1.Win.C1Command.C1CommandLink c1CLinkGo;
    private C1.Win.C1Command.C1ContextMenu c1CommandGo;
    private C1.Win.C1Command.C1CommandLink c1CLinkGoTRS;
    private C1.Win.C1Command.C1Command c1CommandGoTRS;
    private C1.Win.C1Command.C1CommandLink c1CLinkGoConnections;
    private C1.Win.C1Command.C1Command c1CommandGoConnections;
    private C1.Win.C1Command.C1CommandLink c1CLinkGoSites;
    private C1.Win.C1Command.C1Command c1CommandGoSites;
    private C1.Win.C1Command.C1CommandLink c1CLinkGoScheduler;
    private C1.Win.C1Command.C1Command c1CommandGoScheduler;
    private C1.Win.C1Command.C1CommandLink c1CLinkGoMyData;
    private C1.Win.C1Command.C1Command c1CommandGoMyData;
    private C1.Win.C1Command.C1CommandLink c1CLinkGoDesktop;
    private C1.Win.C1Command.C1Command c1CommandGoDesktop;
    private C1.Win.C1Command.C1CommandLink c1TLinkGoConnections;
    private C1.Win.C1Command.C1CommandLink c1TLinkGoSites;
    private C1.Win.C1Command.C1CommandLink c1TLinkGoScheduler;
    private C1.Win.C1Command.C1CommandLink c1TLinkGoMyData;
    private C1.Win.C1Command.C1CommandLink c1TLinkGoDesktop;
    /// <summary>
    /// A C1OutBar stacks C1OutPage panels with one page open at a time. Opening a page changes
    /// which of the panels declared below is shown in the left area.
    /// </summary>
    private C1.Win.C1Command.C1OutBar c1OBarLeft;
    /// <summary>
    /// A WinForms Splitter resizes the control docked to the same edge just before it in docking
    /// order. Changing that control's Dock setting or its z-order makes the splitter resize a
    /// different control or none.
    /// </summary>
    private System.Windows.Forms.Splitter splitterLeft;
    private C1.Win.C1Command.C1OutPage c1OBarLeftPgTRS;
    private C1.Win.C1Command.C1OutPage c1OBarLeftPgConnections;
    private C1.Win.C1Command.C1OutPage c1OBarLeftPgSites;
    private C1.Win.C1Command.C1OutPage c1OBarLeftPgMyData;
    private C1.Win.C1Command.C1OutPage c1OBarLeftPgDesktop;
    private System.Windows.Forms.Panel panelLeftConns;
    private System.Windows.Forms.ImageList imageListIconL;
    /// <summary>
    /// A plain Panel. Whether it covers the controls under it depends on its Dock, its bounds and
    /// its z-order, not on its name.
    /// </summary>
    private System.Windows.Forms.Panel panelOverlay;
    private C1.Win.C1Command.C1CommandLink c1TLinkEquationsDelete;
    private C1.Win.C1Command.C1CommandLink c1CLinkEquationsDelete;
    private C1.Win.C1Command.C1Command c1CommandEquationsDelete;
    private System.Windows.Forms.Panel panelLeftSites;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsReloadSites;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsReloadSites;
    private C1.Win.C1Command.C1Command c1CommandActionsReloadSites;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsSiteDelete;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsSiteDelete;
    private C1.Win.C1Command.C1Command c1CommandActionsSiteDelete;
    /// <summary>
    /// HelpProvider is an extender: it adds HelpString, HelpKeyword and HelpNavigator settings to
    /// other controls and answers F1 and the help button for them.
    /// </summary>
    private System.Windows.Forms.HelpProvider helpPro;
    /// <summary>
    /// A ListViewItem can belong to only one ListView. Adding an item that is already in a list
    /// throws ArgumentException, so items shown elsewhere must be cloned first.
    /// </summary>
    private System.Windows.Forms.ListView lvData;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsLogViewer;
    private C1.Win.C1Command.C1Command c1CommandActionsLogViewer;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsLogViewer;
    private System.Windows.Forms.RichTextBox richOverlay;
    /// <summary>
    /// The older WinForms StatusBar. Its StatusBarPanel objects are drawn only while ShowPanels is
    /// true; otherwise the bar shows its single Text.
    /// </summary>
    private System.Windows.Forms.StatusBar statusMain;
    private System.Windows.Forms.StatusBarPanel statusPnlMainLeft;
    private C1.Win.C1Command.C1Command c1CommandActionsImport;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsImport;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsImport;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsToggle;
    private C1.Win.C1Command.C1Command c1CommandActionsToggle;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsToggle;
    /// <summary>
    /// The older WinForms ContextMenu with MenuItem entries, separate from the C1 menus. Its Popup
    /// event fires just before it is shown, the point at which item states can still be changed.
    /// </summary>
    private System.Windows.Forms.ContextMenu contextExplore;
    private System.Windows.Forms.MenuItem contextItemCopy;
    private System.Windows.Forms.MenuItem contextItemMove;
    private System.Windows.Forms.MenuItem contextItemShortcuts;
    private System.Windows.Forms.MenuItem contextItemSpacer;
    private System.Windows.Forms.MenuItem contextItemCancel;
    private System.Windows.Forms.Panel panelLeftDesktop;
    private System.Windows.Forms.Panel panelLeftData;
    private C1.Win.C1Command.C1Command c1CommandActionsLoggerHelp;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsLoggerHelp;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsLoggerHelp;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsCloseConnection;
    private C1.Win.C1Command.C1Command c1CommandActionsCloseConnection;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsCloseConnection;
    /// <summary>
    /// One ToolTip serves many controls. Text is attached per control with SetToolTip, and a
    /// control without an entry shows no tip.
    /// </summary>
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.Panel panelMidTree;
    private System.Windows.Forms.Panel panelData;
    private System.Windows.Forms.Panel panelInfo;
    /// <summary>
    /// ActiveX wrapper around the WebBrowser control from the SHDocVw interop. It needs an STA
    /// thread and a created ActiveX control: calling its methods or properties before then throws
    /// InvalidActiveXStateException.
    /// </summary>
    private AxSHDocVw.AxWebBrowser axWBrowser;
    private System.Windows.Forms.Panel panelBrowse;
    private C1.Win.C1Command.C1CommandMenu c1CommandViewGoTo;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewGoTo;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewGoToBack;
    private C1.Win.C1Command.C1Command c1CommandViewStop;
    private C1.Win.C1Command.C1Command c1CommandViewRefresh;
    private C1.Win.C1Command.C1Command c1CommandViewGoToBack;
    private C1.Win.C1Command.C1Command c1CommandViewGoToForward;
    private C1.Win.C1Command.C1Command c1CommandViewGoToHome;
    private C1.Win.C1Command.C1Command c1CommandViewGoToUp;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewGoToForward;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewGoToUp;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewGoToHome;
    private System.Windows.Forms.Label labelAddress;
    /// <summary>
    /// With the default DropDown style the user can type a value that is not in Items, so the typed
    /// text has to be read from Text, not SelectedItem.
    /// </summary>
    private System.Windows.Forms.ComboBox comboUrl;
    private System.Windows.Forms.Button buttonGoToGo;
    private C1.Win.C1Command.C1CommandLink c1TLinkViewGoToBack;
    private C1.Win.C1Command.C1CommandLink c1TLinkViewGoToHome;
    private C1.Win.C1Command.C1CommandLink c1TLinkViewRefresh;
    private C1.Win.C1Command.C1CommandLink c1TLinkViewStop;
    private C1.Win.C1Command.C1CommandLink c1TLinkViewGoToUp;
    private C1.Win.C1Command.C1CommandLink c1TLinkViewGoToForward;
    private C1.Win.C1Command.C1Command c1CommandViewGoToSearch;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewGoToSearch;
    private C1.Win.C1Command.C1CommandLink c1TLinkViewGoToSearch;
    private C1.Win.C1Command.C1Command c1CommandFileSave;
    private C1.Win.C1Command.C1Command c1CommandFilePrintPreview;
    private C1.Win.C1Command.C1Command c1CommandFilePrint;
    private C1.Win.C1Command.C1Command c1CommandFileMail;
    private C1.Win.C1Command.C1CommandLink c1CLinkFileSave;
    private C1.Win.C1Command.C1CommandLink c1CLinkFilePrintPreview;
    private C1.Win.C1Command.C1CommandLink c1CLinkFilePrint;
    private C1.Win.C1Command.C1CommandLink c1CLinkFileMail;
    private C1.Win.C1Command.C1CommandLink c1TLinkFileSave;
    private C1.Win.C1Command.C1CommandLink c1TLinkFilePrintPreview;
    private C1.Win.C1Command.C1CommandLink c1TLinkFilePrint;
    private C1.Win.C1Command.C1CommandLink c1TLinkFileMail;
    private System.Windows.Forms.Panel panelBrowseFolder;
    private System.Windows.Forms.Button buttonGoToFolder;
    private System.Windows.Forms.ComboBox comboFolder;
    private System.Windows.Forms.Label labelAddressFolder;
    private C1.Win.C1Command.C1CommandLink c1CLinkFileRecentFile0;
    private C1.Win.C1Command.C1Command c1CommandFileRecentFile;
    private C1.Win.C1Command.C1CommandLink c1CLinkWindowRecentWindow;
    private C1.Win.C1Command.C1Command c1CommandWindowRecentWindow;
    private C1.Win.C1Command.C1Command c1CommandActionsRealtimeOff;
    private C1.Win.C1Command.C1Command c1CommandActionsRealtimeOn;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsRealtimeOff;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsRealtimeOn;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsRealtimeOff;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsRealtimeOn;
    private System.Windows.Forms.Panel panelTitleMidTitle;
    private System.Windows.Forms.Panel panelBrowseDesktop;
    private System.Windows.Forms.ComboBox comboDesktop;
    private System.Windows.Forms.Button buttonGoToDesktop;
    private System.Windows.Forms.Label labelAddressDesktop;
    private C1.Win.C1Command.C1CommandLink c1CLinkWork;
    private C1.Win.C1Command.C1ContextMenu c1CommandWork;
    private C1.Win.C1Command.C1Command c1CommandWorkOpen;
    private C1.Win.C1Command.C1Command c1CommandWorkAddGraph;
    private C1.Win.C1Command.C1Command c1CommandWorkImport;
    private C1.Win.C1Command.C1CommandLink c1CLinkWorkOpen;
    private C1.Win.C1Command.C1CommandLink c1CLinkWorkAddGraph;
    private C1.Win.C1Command.C1CommandLink c1CLinkWorkImport;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewStop;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewRefresh;
    private C1.Win.C1Command.C1Command c1CommandActionsRename;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsRename;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsRename;
    private C1.Win.C1Command.C1Command c1CommandActionsApplySettings;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsApplySettings;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsApplySettings;
    private System.Windows.Forms.TabPage tabOutputPgStatus;
    private System.Windows.Forms.TabPage tabOutputPgDiagnostic;
    private System.Windows.Forms.RichTextBox richBrief;
    /// <summary>
    /// A TabControl shows tabs for the TabPages in its collection, in collection order. Setting a
    /// page's Visible does not remove its tab; hiding a tab means removing the page from the
    /// collection.
    /// </summary>
    private System.Windows.Forms.TabControl tabOutput;
    private System.Windows.Forms.PictureBox pictureExplorerInset;
    private System.Windows.Forms.Panel panelPictures;
    private System.Windows.Forms.PictureBox pictureExplorerSplit;
    private C1.Win.C1Command.C1CommandLink c1CLinkToolsLoggersSettings;
    private C1.Win.C1Command.C1CommandLink c1TLinkToolsLoggersSettings;
    private C1.Win.C1Command.C1Command c1CommandToolsPreferred;
    private C1.Win.C1Command.C1Command c1CommandToolsMultiConnLoggerActs;
    private C1.Win.C1Command.C1Command c1CommandToolsUnits;
    private C1.Win.C1Command.C1CommandLink c1CLinkToolsPreferred;
    private C1.Win.C1Command.C1CommandLink c1CLinkToolsMultiConnLoggerActs;
    private C1.Win.C1Command.C1CommandLink c1CLinkToolsUnits;
    private C1.Win.C1Command.C1CommandLink c1TLinkToolsPreferred;
    private C1.Win.C1Command.C1CommandLink c1TLinkToolsMultiConnLoggerActs;
    private C1.Win.C1Command.C1CommandLink c1TLinkToolsUnits;
    private C1.Win.C1Command.C1Command c1CommandActionsRefreshConnection;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsRefreshConnection;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsRefreshConnection;
    private C1.Win.C1Command.C1Command c1CommandViewLogs;
    private C1.Win.C1Command.C1CommandLink c1TLinkViewLogs;
    private C1.Win.C1Command.C1CommandLink c1CLinkViewLogs;
    private C1.Win.C1Command.C1Command c1CommandActionsSystemSettings;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsSystemSettings;
    private C1.Win.C1Command.C1Command c1CommandActionsLoggerClear;
    private C1.Win.C1Command.C1Command c1CommandActionsLoggerOK;
    private C1.Win.C1Command.C1Command c1CommandActionsLoggerApply;
    private C1.Win.C1Command.C1Command c1CommandActionsLoggerCancel;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsLoggerClear;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsLoggerOK;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsLoggerApply;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsLoggerCancel;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsLoggerClear;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsLoggerOK;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsLoggerApply;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsLoggerCancel;
    /// <summary>
    /// All images in an ImageList are scaled to its ImageSize and stored at its ColorDepth. Images
    /// added at a different size are resized, not kept as they were.
    /// </summary>
    private System.Windows.Forms.ImageList imageListDrivers;
    private System.Windows.Forms.ImageList imageListDriverLogos;
    private C1.Win.C1Command.C1Command c1CommandActionsLoggerVChannelWizard;
    private C1.Win.C1Command.C1CommandLink c1CLinkActionsLoggerVChannelWizard;
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsLoggerVChannelWizard;
    private System.Windows.Forms.Label labelTitleLeftDisplay;
    /// <summary>
    /// The last of the designer fields. New designer-generated controls are added in this region,
    /// and they are null until InitializeComponent creates them.
    /// </summary>
    private C1.Win.C1Command.C1CommandLink c1TLinkActionsSystemSettings;

    #endregion
#pragma warning restore 0169
  }
}
