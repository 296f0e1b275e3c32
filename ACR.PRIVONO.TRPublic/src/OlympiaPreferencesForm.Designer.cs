using System;
using System.Drawing;
using System.Windows.Forms;

namespace ACR.PRIVONO.TRPublic
{
	public partial class OlympiaPreferencesForm : Form
	{
		#region Controls
		private System.ComponentModel.IContainer components = null;
		private TreeView treeSettings;
		private Panel panel1;
		private Panel panel3;
		private Button button1;
		private Button button2;
		private Button button3;
		private Button buttonHelp;
		private HelpProvider helpProvider;
		// Root page
		private GroupBox groupGeneral;
		private Label labelGeneral;
		// Basic settings page
		private GroupBox groupBoxBasic;
		private TabControl tabBasic;
		private TabPage tabPageBasics;
		private TabPage tabPageShortcuts;
		private TabPage tabPageMessages;
		private TabPage tabPageMenus;
		private GroupBox groupBasics;
		private CheckBox checkBasicsTooltips;
		private CheckBox checkBasicsBackupSettings;
		private CheckBox checkBasicsGraphOpen;
		private CheckBox checkBasicsContinuous;
		private CheckBox checkBasicsOnTop;
		private CheckBox checkBasicsSingleRealtime;
		private CheckBox checkBasicsShowRealtimeAlarms;
		private CheckBox checkBasicsUseChannelNums;
		private CheckBox checkBasicsShowGraphList;
		private Label labelBasicsSkinSetting;
		private ComboBox comboBasicsSkinSetting;
		private GroupBox groupModes;
		private RadioButton radioModesExpress;
		private RadioButton radioModesStandard;
		private RadioButton radioModesPro;
		private Label labelShortcuts;
		private GroupBox groupShortcutsAvail;
		private CheckBox checkShortcutsExplorer;
		private CheckBox checkShortcutsConnections;
		private CheckBox checkShortcutsSites;
		private CheckBox checkShortcutsData;
		private CheckBox checkShortcutsDesktop;
		private GroupBox groupShortcutsStart;
		private RadioButton radioShortcutsExplorer;
		private RadioButton radioShortcutsConnections;
		private RadioButton radioShortcutsSites;
		private RadioButton radioShortcutsData;
		private RadioButton radioShortcutsDesktop;
		private RadioButton radioShortcutsLast;
		private Label labelMessages;
		private GroupBox groupMessagesAvail;
		private CheckBox checkMessagesStatus;
		private CheckBox checkMessagesDiagnostic;
		private GroupBox groupMessagesStart;
		private RadioButton radioMessagesStatus;
		private RadioButton radioMessagesDiagnostic;
		private RadioButton radioMessagesLast;
		private GroupBox groupMenus;
		private Label labelMenusLookAndFeel;
		private ComboBox comboMenusLookAndFeel;
		private Label labelMenusRecentFiles;
		private NumericUpDown numericMenusRecentFiles;
		private Panel panelMenusToolbars;
		private RadioButton radioToolbarsSmall;
		private RadioButton radioToolbarsBig;
		private Panel panelMenusImages;
		private RadioButton radioImageWithoutText;
		private RadioButton radioImageWithText;
		// Data folder page
		private GroupBox groupDataFolder;
		private GroupBox groupDataFolderTarget;
		private TextBox textDataFolder;
		private Button buttonDataFolderChange;
		private Button buttonDataFolderRestore;
		private Button buttonDataFolderFind;
		private CheckBox checkConfigFolder;
		private GroupBox groupConfigFolderTarget;
		private TextBox textConfigFolder;
		private Button buttonConfigFolderChange;
		private Button buttonConfigFolderRestore;
		private Button buttonConfigFolderFind;
		// Graph templates page
		private GroupBox groupGraph;
		private ListBox listBox1;
		private Button button4;
		private Button buttonTemplateDefault;
		private Button buttonTemplateRename;
		private Button buttonTemplateDelete;
		private Button buttonTemplateEdit;
		// Units page
		private GroupBox groupUnits;
		private Label labelUnits;
		private ComboBox comboUnits;
		private Button btnAddNewUnit;
		private Button btnDeleteUnit;
		private C1.Win.C1FlexGrid.C1FlexGrid c1FlexSubUnits;
		private Button btnAddSub;
		private Button btnEditSub;
		private Button btnDelSub;
		// Advanced page
		private GroupBox groupBoxAdv;
		private CheckBox checkBox6;
		private GroupBox groupBoxAdvInner;
		private Button button8;
		private Button button9;
		// Context menus of the tree
		private C1.Win.C1Command.C1CommandHolder c1CommandHolderTree;
		private C1.Win.C1Command.C1ContextMenu c1ContextMenuTree;
		private C1.Win.C1Command.C1CommandLink c1CLinkGraphsAddNew;
		private C1.Win.C1Command.C1CommandLink c1CLinkGraphsSetDefault;
		private C1.Win.C1Command.C1CommandLink c1CLinkGraphsRename;
		private C1.Win.C1Command.C1CommandLink c1CLinkGraphsDelete;
		private C1.Win.C1Command.C1Command c1Command1;
		private C1.Win.C1Command.C1Command c1Command2;
		private C1.Win.C1Command.C1Command c1Command3;
		private C1.Win.C1Command.C1Command c1Command5;
		private ContextMenu contextGraphs;
		private MenuItem itemGraphsAddNew;
		private MenuItem itemGraphsSetDefault;
		private MenuItem itemGraphsRename;
		private MenuItem itemGraphsSpace0;
		private MenuItem itemGraphsDelete;
		#endregion Controls

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Tree node texts and most control texts are resource keys; UpdateUI replaces them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.treeSettings = new TreeView();
			this.panel1 = new Panel();
			this.panel3 = new Panel();
			this.button1 = new Button();
			this.button2 = new Button();
			this.button3 = new Button();
			this.buttonHelp = new Button();
			this.helpProvider = new HelpProvider();
			this.groupGeneral = new GroupBox();
			this.labelGeneral = new Label();
			this.groupBoxBasic = new GroupBox();
			this.tabBasic = new TabControl();
			this.tabPageBasics = new TabPage();
			this.tabPageShortcuts = new TabPage();
			this.tabPageMessages = new TabPage();
			this.tabPageMenus = new TabPage();
			this.groupBasics = new GroupBox();
			this.checkBasicsTooltips = new CheckBox();
			this.checkBasicsBackupSettings = new CheckBox();
			this.checkBasicsGraphOpen = new CheckBox();
			this.checkBasicsContinuous = new CheckBox();
			this.checkBasicsOnTop = new CheckBox();
			this.checkBasicsSingleRealtime = new CheckBox();
			this.checkBasicsShowRealtimeAlarms = new CheckBox();
			this.checkBasicsUseChannelNums = new CheckBox();
			this.checkBasicsShowGraphList = new CheckBox();
			this.labelBasicsSkinSetting = new Label();
			this.comboBasicsSkinSetting = new ComboBox();
			this.groupModes = new GroupBox();
			this.radioModesExpress = new RadioButton();
			this.radioModesStandard = new RadioButton();
			this.radioModesPro = new RadioButton();
			this.labelShortcuts = new Label();
			this.groupShortcutsAvail = new GroupBox();
			this.checkShortcutsExplorer = new CheckBox();
			this.checkShortcutsConnections = new CheckBox();
			this.checkShortcutsSites = new CheckBox();
			this.checkShortcutsData = new CheckBox();
			this.checkShortcutsDesktop = new CheckBox();
			this.groupShortcutsStart = new GroupBox();
			this.radioShortcutsExplorer = new RadioButton();
			this.radioShortcutsConnections = new RadioButton();
			this.radioShortcutsSites = new RadioButton();
			this.radioShortcutsData = new RadioButton();
			this.radioShortcutsDesktop = new RadioButton();
			this.radioShortcutsLast = new RadioButton();
			this.labelMessages = new Label();
			this.groupMessagesAvail = new GroupBox();
			this.checkMessagesStatus = new CheckBox();
			this.checkMessagesDiagnostic = new CheckBox();
			this.groupMessagesStart = new GroupBox();
			this.radioMessagesStatus = new RadioButton();
			this.radioMessagesDiagnostic = new RadioButton();
			this.radioMessagesLast = new RadioButton();
			this.groupMenus = new GroupBox();
			this.labelMenusLookAndFeel = new Label();
			this.comboMenusLookAndFeel = new ComboBox();
			this.labelMenusRecentFiles = new Label();
			this.numericMenusRecentFiles = new NumericUpDown();
			this.panelMenusToolbars = new Panel();
			this.radioToolbarsSmall = new RadioButton();
			this.radioToolbarsBig = new RadioButton();
			this.panelMenusImages = new Panel();
			this.radioImageWithoutText = new RadioButton();
			this.radioImageWithText = new RadioButton();
			this.groupDataFolder = new GroupBox();
			this.groupDataFolderTarget = new GroupBox();
			this.textDataFolder = new TextBox();
			this.buttonDataFolderChange = new Button();
			this.buttonDataFolderRestore = new Button();
			this.buttonDataFolderFind = new Button();
			this.checkConfigFolder = new CheckBox();
			this.groupConfigFolderTarget = new GroupBox();
			this.textConfigFolder = new TextBox();
			this.buttonConfigFolderChange = new Button();
			this.buttonConfigFolderRestore = new Button();
			this.buttonConfigFolderFind = new Button();
			this.groupGraph = new GroupBox();
			this.listBox1 = new ListBox();
			this.button4 = new Button();
			this.buttonTemplateDefault = new Button();
			this.buttonTemplateRename = new Button();
			this.buttonTemplateDelete = new Button();
			this.buttonTemplateEdit = new Button();
			this.groupUnits = new GroupBox();
			this.labelUnits = new Label();
			this.comboUnits = new ComboBox();
			this.btnAddNewUnit = new Button();
			this.btnDeleteUnit = new Button();
			this.c1FlexSubUnits = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.btnAddSub = new Button();
			this.btnEditSub = new Button();
			this.btnDelSub = new Button();
			this.groupBoxAdv = new GroupBox();
			this.checkBox6 = new CheckBox();
			this.groupBoxAdvInner = new GroupBox();
			this.button8 = new Button();
			this.button9 = new Button();
			this.c1CommandHolderTree = new C1.Win.C1Command.C1CommandHolder();
			this.c1ContextMenuTree = new C1.Win.C1Command.C1ContextMenu();
			this.c1CLinkGraphsAddNew = new C1.Win.C1Command.C1CommandLink();
			this.c1CLinkGraphsSetDefault = new C1.Win.C1Command.C1CommandLink();
			this.c1CLinkGraphsRename = new C1.Win.C1Command.C1CommandLink();
			this.c1CLinkGraphsDelete = new C1.Win.C1Command.C1CommandLink();
			this.c1Command1 = new C1.Win.C1Command.C1Command();
			this.c1Command2 = new C1.Win.C1Command.C1Command();
			this.c1Command3 = new C1.Win.C1Command.C1Command();
			this.c1Command5 = new C1.Win.C1Command.C1Command();
			this.contextGraphs = new ContextMenu();
			this.itemGraphsAddNew = new MenuItem();
			this.itemGraphsSetDefault = new MenuItem();
			this.itemGraphsRename = new MenuItem();
			this.itemGraphsSpace0 = new MenuItem();
			this.itemGraphsDelete = new MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolderTree)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1FlexSubUnits)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericMenusRecentFiles)).BeginInit();
			this.SuspendLayout();
			// 
			// treeSettings
			// 
			this.treeSettings.Dock = DockStyle.Left;
			this.treeSettings.HideSelection = false;
			this.treeSettings.Name = "treeSettings";
			this.treeSettings.Nodes.Add(new TreeNode("nodePreferences", new TreeNode[] {
				new TreeNode("nodeBasic"),
				new TreeNode("nodeDataFolder"),
				new TreeNode("nodeGraphTemplates"),
				new TreeNode("nodeUnits"),
				new TreeNode("nodeAdvanced")}));
			this.treeSettings.Width = 180;
			this.treeSettings.AfterSelect += new TreeViewEventHandler(this.treeSettings_AfterSelect);
			this.treeSettings.MouseDown += new MouseEventHandler(this.treeSettings_MouseDown);
			// 
			// panel1: one page shows at a time, picked by treeSettings_AfterSelect
			// 
			this.panel1.Controls.Add(this.groupGeneral);
			this.panel1.Controls.Add(this.groupBoxBasic);
			this.panel1.Controls.Add(this.groupDataFolder);
			this.panel1.Controls.Add(this.groupGraph);
			this.panel1.Controls.Add(this.groupUnits);
			this.panel1.Controls.Add(this.groupBoxAdv);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Name = "panel1";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.button1);
			this.panel3.Controls.Add(this.button2);
			this.panel3.Controls.Add(this.button3);
			this.panel3.Controls.Add(this.buttonHelp);
			this.panel3.Dock = DockStyle.Bottom;
			this.panel3.Height = 40;
			this.panel3.Name = "panel3";
			this.button1.Location = new Point(400, 8);
			this.button1.Name = "button1";
			this.button1.Click += new EventHandler(this.button1_Click);
			this.button2.Location = new Point(485, 8);
			this.button2.Name = "button2";
			this.button2.Click += new EventHandler(this.button2_Click);
			this.button3.Enabled = false;
			this.button3.Location = new Point(570, 8);
			this.button3.Name = "button3";
			this.button3.Click += new EventHandler(this.button3_Click);
			this.buttonHelp.Location = new Point(655, 8);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
			// 
			// groupGeneral
			// 
			this.groupGeneral.Controls.Add(this.labelGeneral);
			this.groupGeneral.Dock = DockStyle.Fill;
			this.groupGeneral.Name = "groupGeneral";
			this.groupGeneral.Visible = false;
			this.labelGeneral.Location = new Point(16, 24);
			this.labelGeneral.Name = "labelGeneral";
			this.labelGeneral.Size = new Size(500, 120);
			// 
			// groupBoxBasic
			// 
			this.groupBoxBasic.Controls.Add(this.tabBasic);
			this.groupBoxBasic.Dock = DockStyle.Fill;
			this.groupBoxBasic.Name = "groupBoxBasic";
			this.groupBoxBasic.Visible = false;
			this.tabBasic.Controls.Add(this.tabPageBasics);
			this.tabBasic.Controls.Add(this.tabPageShortcuts);
			this.tabBasic.Controls.Add(this.tabPageMessages);
			this.tabBasic.Controls.Add(this.tabPageMenus);
			this.tabBasic.Dock = DockStyle.Fill;
			this.tabBasic.Name = "tabBasic";
			this.tabPageBasics.Controls.Add(this.groupBasics);
			this.tabPageBasics.Controls.Add(this.groupModes);
			this.tabPageBasics.Name = "tabPageBasics";
			this.tabPageBasics.Text = "General";
			this.tabPageShortcuts.Controls.Add(this.labelShortcuts);
			this.tabPageShortcuts.Controls.Add(this.groupShortcutsAvail);
			this.tabPageShortcuts.Controls.Add(this.groupShortcutsStart);
			this.tabPageShortcuts.Name = "tabPageShortcuts";
			this.tabPageShortcuts.Text = "Shortcuts";
			this.tabPageMessages.Controls.Add(this.labelMessages);
			this.tabPageMessages.Controls.Add(this.groupMessagesAvail);
			this.tabPageMessages.Controls.Add(this.groupMessagesStart);
			this.tabPageMessages.Name = "tabPageMessages";
			this.tabPageMessages.Text = "Messages";
			this.tabPageMenus.Controls.Add(this.groupMenus);
			this.tabPageMenus.Name = "tabPageMenus";
			this.tabPageMenus.Text = "Menus";
			// 
			// groupBasics
			// 
			this.groupBasics.Controls.Add(this.checkBasicsTooltips);
			this.groupBasics.Controls.Add(this.checkBasicsBackupSettings);
			this.groupBasics.Controls.Add(this.checkBasicsGraphOpen);
			this.groupBasics.Controls.Add(this.checkBasicsContinuous);
			this.groupBasics.Controls.Add(this.checkBasicsOnTop);
			this.groupBasics.Controls.Add(this.checkBasicsSingleRealtime);
			this.groupBasics.Controls.Add(this.checkBasicsShowRealtimeAlarms);
			this.groupBasics.Controls.Add(this.checkBasicsUseChannelNums);
			this.groupBasics.Controls.Add(this.checkBasicsShowGraphList);
			this.groupBasics.Controls.Add(this.labelBasicsSkinSetting);
			this.groupBasics.Controls.Add(this.comboBasicsSkinSetting);
			this.groupBasics.Location = new Point(8, 8);
			this.groupBasics.Name = "groupBasics";
			this.groupBasics.Size = new Size(320, 300);
			this.groupBasics.Text = "Settings";
			this.checkBasicsTooltips.Location = new Point(16, 20);
			this.checkBasicsTooltips.Name = "checkBasicsTooltips";
			this.checkBasicsTooltips.Size = new Size(290, 20);
			this.checkBasicsTooltips.CheckedChanged += new EventHandler(this.SetDirty);
			this.checkBasicsBackupSettings.Location = new Point(16, 44);
			this.checkBasicsBackupSettings.Name = "checkBasicsBackupSettings";
			this.checkBasicsBackupSettings.Size = new Size(290, 20);
			this.checkBasicsBackupSettings.CheckedChanged += new EventHandler(this.SetDirty);
			this.checkBasicsGraphOpen.Location = new Point(16, 68);
			this.checkBasicsGraphOpen.Name = "checkBasicsGraphOpen";
			this.checkBasicsGraphOpen.Size = new Size(290, 20);
			this.checkBasicsGraphOpen.CheckedChanged += new EventHandler(this.SetDirty);
			this.checkBasicsContinuous.Location = new Point(16, 92);
			this.checkBasicsContinuous.Name = "checkBasicsContinuous";
			this.checkBasicsContinuous.Size = new Size(290, 20);
			this.checkBasicsContinuous.CheckedChanged += new EventHandler(this.SetDirty);
			this.checkBasicsOnTop.Location = new Point(16, 116);
			this.checkBasicsOnTop.Name = "checkBasicsOnTop";
			this.checkBasicsOnTop.Size = new Size(290, 20);
			this.checkBasicsOnTop.CheckedChanged += new EventHandler(this.SetDirty);
			this.checkBasicsSingleRealtime.Location = new Point(16, 140);
			this.checkBasicsSingleRealtime.Name = "checkBasicsSingleRealtime";
			this.checkBasicsSingleRealtime.Size = new Size(290, 20);
			this.checkBasicsSingleRealtime.CheckedChanged += new EventHandler(this.SetDirty);
			this.checkBasicsShowRealtimeAlarms.Location = new Point(16, 164);
			this.checkBasicsShowRealtimeAlarms.Name = "checkBasicsShowRealtimeAlarms";
			this.checkBasicsShowRealtimeAlarms.Size = new Size(290, 20);
			this.checkBasicsShowRealtimeAlarms.CheckedChanged += new EventHandler(this.SetDirty);
			this.checkBasicsUseChannelNums.Location = new Point(16, 188);
			this.checkBasicsUseChannelNums.Name = "checkBasicsUseChannelNums";
			this.checkBasicsUseChannelNums.Size = new Size(290, 20);
			this.checkBasicsUseChannelNums.CheckedChanged += new EventHandler(this.SetDirty);
			this.checkBasicsShowGraphList.Location = new Point(16, 212);
			this.checkBasicsShowGraphList.Name = "checkBasicsShowGraphList";
			this.checkBasicsShowGraphList.Size = new Size(290, 20);
			this.checkBasicsShowGraphList.CheckedChanged += new EventHandler(this.SetDirty);
			this.labelBasicsSkinSetting.Location = new Point(16, 240);
			this.labelBasicsSkinSetting.Name = "labelBasicsSkinSetting";
			this.labelBasicsSkinSetting.Size = new Size(290, 16);
			this.comboBasicsSkinSetting.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBasicsSkinSetting.Location = new Point(16, 260);
			this.comboBasicsSkinSetting.Name = "comboBasicsSkinSetting";
			this.comboBasicsSkinSetting.Size = new Size(200, 21);
			this.comboBasicsSkinSetting.SelectedIndexChanged += new EventHandler(this.SetDirty);
			// 
			// groupModes
			// 
			this.groupModes.Controls.Add(this.radioModesExpress);
			this.groupModes.Controls.Add(this.radioModesStandard);
			this.groupModes.Controls.Add(this.radioModesPro);
			this.groupModes.Location = new Point(336, 8);
			this.groupModes.Name = "groupModes";
			this.groupModes.Size = new Size(180, 100);
			this.groupModes.Text = "Mode";
			this.radioModesExpress.Location = new Point(16, 20);
			this.radioModesExpress.Name = "radioModesExpress";
			this.radioModesExpress.Size = new Size(150, 20);
			this.radioModesExpress.CheckedChanged += new EventHandler(this.SetDirtyModes);
			this.radioModesStandard.Location = new Point(16, 44);
			this.radioModesStandard.Name = "radioModesStandard";
			this.radioModesStandard.Size = new Size(150, 20);
			this.radioModesStandard.CheckedChanged += new EventHandler(this.SetDirtyModes);
			this.radioModesPro.Location = new Point(16, 68);
			this.radioModesPro.Name = "radioModesPro";
			this.radioModesPro.Size = new Size(150, 20);
			this.radioModesPro.CheckedChanged += new EventHandler(this.SetDirtyModes);
			// 
			// shortcuts tab
			// 
			this.labelShortcuts.Location = new Point(8, 8);
			this.labelShortcuts.Name = "labelShortcuts";
			this.labelShortcuts.Size = new Size(500, 32);
			this.groupShortcutsAvail.Controls.Add(this.checkShortcutsExplorer);
			this.groupShortcutsAvail.Controls.Add(this.checkShortcutsConnections);
			this.groupShortcutsAvail.Controls.Add(this.checkShortcutsSites);
			this.groupShortcutsAvail.Controls.Add(this.checkShortcutsData);
			this.groupShortcutsAvail.Controls.Add(this.checkShortcutsDesktop);
			this.groupShortcutsAvail.Location = new Point(8, 44);
			this.groupShortcutsAvail.Name = "groupShortcutsAvail";
			this.groupShortcutsAvail.Size = new Size(240, 150);
			this.groupShortcutsAvail.Text = "Show";
			this.checkShortcutsExplorer.Location = new Point(16, 20);
			this.checkShortcutsExplorer.Name = "checkShortcutsExplorer";
			this.checkShortcutsExplorer.Size = new Size(210, 20);
			this.checkShortcutsExplorer.CheckedChanged += new EventHandler(this.checkShortcutsExplorer_CheckedChanged);
			this.checkShortcutsConnections.Location = new Point(16, 44);
			this.checkShortcutsConnections.Name = "checkShortcutsConnections";
			this.checkShortcutsConnections.Size = new Size(210, 20);
			this.checkShortcutsConnections.CheckedChanged += new EventHandler(this.checkShortcutsConnections_CheckedChanged);
			this.checkShortcutsSites.Location = new Point(16, 68);
			this.checkShortcutsSites.Name = "checkShortcutsSites";
			this.checkShortcutsSites.Size = new Size(210, 20);
			this.checkShortcutsSites.CheckedChanged += new EventHandler(this.checkShortcutsSites_CheckedChanged);
			this.checkShortcutsData.Location = new Point(16, 92);
			this.checkShortcutsData.Name = "checkShortcutsData";
			this.checkShortcutsData.Size = new Size(210, 20);
			this.checkShortcutsData.CheckedChanged += new EventHandler(this.checkShortcutsData_CheckedChanged);
			this.checkShortcutsDesktop.Location = new Point(16, 116);
			this.checkShortcutsDesktop.Name = "checkShortcutsDesktop";
			this.checkShortcutsDesktop.Size = new Size(210, 20);
			this.checkShortcutsDesktop.CheckedChanged += new EventHandler(this.checkShortcutsDesktop_CheckedChanged);
			this.groupShortcutsStart.Controls.Add(this.radioShortcutsExplorer);
			this.groupShortcutsStart.Controls.Add(this.radioShortcutsConnections);
			this.groupShortcutsStart.Controls.Add(this.radioShortcutsSites);
			this.groupShortcutsStart.Controls.Add(this.radioShortcutsData);
			this.groupShortcutsStart.Controls.Add(this.radioShortcutsDesktop);
			this.groupShortcutsStart.Controls.Add(this.radioShortcutsLast);
			this.groupShortcutsStart.Location = new Point(256, 44);
			this.groupShortcutsStart.Name = "groupShortcutsStart";
			this.groupShortcutsStart.Size = new Size(240, 174);
			this.groupShortcutsStart.Text = "Start with";
			this.radioShortcutsExplorer.Location = new Point(16, 20);
			this.radioShortcutsExplorer.Name = "radioShortcutsExplorer";
			this.radioShortcutsExplorer.Size = new Size(210, 20);
			this.radioShortcutsExplorer.CheckedChanged += new EventHandler(this.SetDirty);
			this.radioShortcutsConnections.Location = new Point(16, 44);
			this.radioShortcutsConnections.Name = "radioShortcutsConnections";
			this.radioShortcutsConnections.Size = new Size(210, 20);
			this.radioShortcutsConnections.CheckedChanged += new EventHandler(this.SetDirty);
			this.radioShortcutsSites.Location = new Point(16, 68);
			this.radioShortcutsSites.Name = "radioShortcutsSites";
			this.radioShortcutsSites.Size = new Size(210, 20);
			this.radioShortcutsSites.CheckedChanged += new EventHandler(this.SetDirty);
			this.radioShortcutsData.Location = new Point(16, 92);
			this.radioShortcutsData.Name = "radioShortcutsData";
			this.radioShortcutsData.Size = new Size(210, 20);
			this.radioShortcutsData.CheckedChanged += new EventHandler(this.SetDirty);
			this.radioShortcutsDesktop.Location = new Point(16, 116);
			this.radioShortcutsDesktop.Name = "radioShortcutsDesktop";
			this.radioShortcutsDesktop.Size = new Size(210, 20);
			this.radioShortcutsDesktop.CheckedChanged += new EventHandler(this.SetDirty);
			this.radioShortcutsLast.Location = new Point(16, 140);
			this.radioShortcutsLast.Name = "radioShortcutsLast";
			this.radioShortcutsLast.Size = new Size(210, 20);
			this.radioShortcutsLast.CheckedChanged += new EventHandler(this.SetDirty);
			// 
			// messages tab
			// 
			this.labelMessages.Location = new Point(8, 8);
			this.labelMessages.Name = "labelMessages";
			this.labelMessages.Size = new Size(500, 32);
			this.groupMessagesAvail.Controls.Add(this.checkMessagesStatus);
			this.groupMessagesAvail.Controls.Add(this.checkMessagesDiagnostic);
			this.groupMessagesAvail.Location = new Point(8, 44);
			this.groupMessagesAvail.Name = "groupMessagesAvail";
			this.groupMessagesAvail.Size = new Size(240, 78);
			this.groupMessagesAvail.Text = "Show";
			this.checkMessagesStatus.Location = new Point(16, 20);
			this.checkMessagesStatus.Name = "checkMessagesStatus";
			this.checkMessagesStatus.Size = new Size(210, 20);
			this.checkMessagesStatus.CheckedChanged += new EventHandler(this.checkMessagesStatus_CheckedChanged);
			this.checkMessagesDiagnostic.Location = new Point(16, 44);
			this.checkMessagesDiagnostic.Name = "checkMessagesDiagnostic";
			this.checkMessagesDiagnostic.Size = new Size(210, 20);
			this.checkMessagesDiagnostic.CheckedChanged += new EventHandler(this.checkMessagesDiagnostic_CheckedChanged);
			this.groupMessagesStart.Controls.Add(this.radioMessagesStatus);
			this.groupMessagesStart.Controls.Add(this.radioMessagesDiagnostic);
			this.groupMessagesStart.Controls.Add(this.radioMessagesLast);
			this.groupMessagesStart.Location = new Point(256, 44);
			this.groupMessagesStart.Name = "groupMessagesStart";
			this.groupMessagesStart.Size = new Size(240, 102);
			this.groupMessagesStart.Text = "Start with";
			this.radioMessagesStatus.Location = new Point(16, 20);
			this.radioMessagesStatus.Name = "radioMessagesStatus";
			this.radioMessagesStatus.Size = new Size(210, 20);
			this.radioMessagesStatus.CheckedChanged += new EventHandler(this.SetDirty);
			this.radioMessagesDiagnostic.Location = new Point(16, 44);
			this.radioMessagesDiagnostic.Name = "radioMessagesDiagnostic";
			this.radioMessagesDiagnostic.Size = new Size(210, 20);
			this.radioMessagesDiagnostic.CheckedChanged += new EventHandler(this.SetDirty);
			this.radioMessagesLast.Location = new Point(16, 68);
			this.radioMessagesLast.Name = "radioMessagesLast";
			this.radioMessagesLast.Size = new Size(210, 20);
			this.radioMessagesLast.CheckedChanged += new EventHandler(this.SetDirty);
			// 
			// groupMenus
			// 
			this.groupMenus.Controls.Add(this.labelMenusLookAndFeel);
			this.groupMenus.Controls.Add(this.comboMenusLookAndFeel);
			this.groupMenus.Controls.Add(this.labelMenusRecentFiles);
			this.groupMenus.Controls.Add(this.numericMenusRecentFiles);
			this.groupMenus.Controls.Add(this.panelMenusToolbars);
			this.groupMenus.Controls.Add(this.panelMenusImages);
			this.groupMenus.Location = new Point(8, 8);
			this.groupMenus.Name = "groupMenus";
			this.groupMenus.Size = new Size(500, 160);
			this.groupMenus.Text = "Menus and toolbars";
			this.labelMenusLookAndFeel.Location = new Point(16, 24);
			this.labelMenusLookAndFeel.Name = "labelMenusLookAndFeel";
			this.labelMenusLookAndFeel.Size = new Size(180, 16);
			this.comboMenusLookAndFeel.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboMenusLookAndFeel.Location = new Point(200, 20);
			this.comboMenusLookAndFeel.Name = "comboMenusLookAndFeel";
			this.comboMenusLookAndFeel.Size = new Size(200, 21);
			this.comboMenusLookAndFeel.SelectedIndexChanged += new EventHandler(this.SetDirty);
			this.labelMenusRecentFiles.Location = new Point(16, 56);
			this.labelMenusRecentFiles.Name = "labelMenusRecentFiles";
			this.labelMenusRecentFiles.Size = new Size(180, 16);
			this.numericMenusRecentFiles.Location = new Point(200, 52);
			this.numericMenusRecentFiles.Maximum = new decimal(10);
			this.numericMenusRecentFiles.Name = "numericMenusRecentFiles";
			this.numericMenusRecentFiles.Size = new Size(60, 20);
			this.numericMenusRecentFiles.ValueChanged += new EventHandler(this.SetDirty);
			this.panelMenusToolbars.Controls.Add(this.radioToolbarsSmall);
			this.panelMenusToolbars.Controls.Add(this.radioToolbarsBig);
			this.panelMenusToolbars.Location = new Point(16, 88);
			this.panelMenusToolbars.Name = "panelMenusToolbars";
			this.panelMenusToolbars.Size = new Size(220, 52);
			this.radioToolbarsSmall.Location = new Point(0, 0);
			this.radioToolbarsSmall.Name = "radioToolbarsSmall";
			this.radioToolbarsSmall.Size = new Size(210, 20);
			this.radioToolbarsSmall.CheckedChanged += new EventHandler(this.SetDirty);
			this.radioToolbarsBig.Location = new Point(0, 24);
			this.radioToolbarsBig.Name = "radioToolbarsBig";
			this.radioToolbarsBig.Size = new Size(210, 20);
			this.radioToolbarsBig.CheckedChanged += new EventHandler(this.SetDirty);
			this.panelMenusImages.Controls.Add(this.radioImageWithoutText);
			this.panelMenusImages.Controls.Add(this.radioImageWithText);
			this.panelMenusImages.Location = new Point(250, 88);
			this.panelMenusImages.Name = "panelMenusImages";
			this.panelMenusImages.Size = new Size(220, 52);
			this.radioImageWithoutText.Location = new Point(0, 0);
			this.radioImageWithoutText.Name = "radioImageWithoutText";
			this.radioImageWithoutText.Size = new Size(210, 20);
			this.radioImageWithoutText.CheckedChanged += new EventHandler(this.SetDirty);
			this.radioImageWithText.Location = new Point(0, 24);
			this.radioImageWithText.Name = "radioImageWithText";
			this.radioImageWithText.Size = new Size(210, 20);
			this.radioImageWithText.CheckedChanged += new EventHandler(this.SetDirty);
			// 
			// groupDataFolder
			// 
			this.groupDataFolder.Controls.Add(this.groupDataFolderTarget);
			this.groupDataFolder.Controls.Add(this.checkConfigFolder);
			this.groupDataFolder.Controls.Add(this.groupConfigFolderTarget);
			this.groupDataFolder.Dock = DockStyle.Fill;
			this.groupDataFolder.Name = "groupDataFolder";
			this.groupDataFolder.Visible = false;
			this.groupDataFolderTarget.Controls.Add(this.textDataFolder);
			this.groupDataFolderTarget.Controls.Add(this.buttonDataFolderChange);
			this.groupDataFolderTarget.Controls.Add(this.buttonDataFolderRestore);
			this.groupDataFolderTarget.Controls.Add(this.buttonDataFolderFind);
			this.groupDataFolderTarget.Location = new Point(8, 20);
			this.groupDataFolderTarget.Name = "groupDataFolderTarget";
			this.groupDataFolderTarget.Size = new Size(500, 84);
			this.textDataFolder.Location = new Point(16, 20);
			this.textDataFolder.Name = "textDataFolder";
			this.textDataFolder.Size = new Size(470, 20);
			this.textDataFolder.TextChanged += new EventHandler(this.SetDirty);
			this.buttonDataFolderChange.Location = new Point(16, 50);
			this.buttonDataFolderChange.Name = "buttonDataFolderChange";
			this.buttonDataFolderChange.Size = new Size(100, 23);
			this.buttonDataFolderChange.Click += new EventHandler(this.buttonDataFolderChange_Click);
			this.buttonDataFolderRestore.Location = new Point(124, 50);
			this.buttonDataFolderRestore.Name = "buttonDataFolderRestore";
			this.buttonDataFolderRestore.Size = new Size(100, 23);
			this.buttonDataFolderRestore.Click += new EventHandler(this.buttonDataFolderRestore_Click);
			this.buttonDataFolderFind.Location = new Point(232, 50);
			this.buttonDataFolderFind.Name = "buttonDataFolderFind";
			this.buttonDataFolderFind.Size = new Size(100, 23);
			this.buttonDataFolderFind.Click += new EventHandler(this.buttonDataFolderFind_Click);
			this.checkConfigFolder.Location = new Point(16, 116);
			this.checkConfigFolder.Name = "checkConfigFolder";
			this.checkConfigFolder.Size = new Size(480, 20);
			this.checkConfigFolder.CheckedChanged += new EventHandler(this.checkConfigFolder_CheckedChanged);
			this.groupConfigFolderTarget.Controls.Add(this.textConfigFolder);
			this.groupConfigFolderTarget.Controls.Add(this.buttonConfigFolderChange);
			this.groupConfigFolderTarget.Controls.Add(this.buttonConfigFolderRestore);
			this.groupConfigFolderTarget.Controls.Add(this.buttonConfigFolderFind);
			this.groupConfigFolderTarget.Enabled = false;
			this.groupConfigFolderTarget.Location = new Point(8, 140);
			this.groupConfigFolderTarget.Name = "groupConfigFolderTarget";
			this.groupConfigFolderTarget.Size = new Size(500, 84);
			this.textConfigFolder.Location = new Point(16, 20);
			this.textConfigFolder.Name = "textConfigFolder";
			this.textConfigFolder.Size = new Size(470, 20);
			this.textConfigFolder.TextChanged += new EventHandler(this.SetDirty);
			this.buttonConfigFolderChange.Location = new Point(16, 50);
			this.buttonConfigFolderChange.Name = "buttonConfigFolderChange";
			this.buttonConfigFolderChange.Size = new Size(100, 23);
			this.buttonConfigFolderChange.Click += new EventHandler(this.buttonConfigFolderChange_Click);
			this.buttonConfigFolderRestore.Location = new Point(124, 50);
			this.buttonConfigFolderRestore.Name = "buttonConfigFolderRestore";
			this.buttonConfigFolderRestore.Size = new Size(100, 23);
			this.buttonConfigFolderRestore.Click += new EventHandler(this.buttonConfigFolderRestore_Click);
			this.buttonConfigFolderFind.Location = new Point(232, 50);
			this.buttonConfigFolderFind.Name = "buttonConfigFolderFind";
			this.buttonConfigFolderFind.Size = new Size(100, 23);
			this.buttonConfigFolderFind.Click += new EventHandler(this.buttonConfigFolderFind_Click);
			// 
			// groupGraph
			// 
			this.groupGraph.Controls.Add(this.listBox1);
			this.groupGraph.Controls.Add(this.button4);
			this.groupGraph.Controls.Add(this.buttonTemplateDefault);
			this.groupGraph.Controls.Add(this.buttonTemplateRename);
			this.groupGraph.Controls.Add(this.buttonTemplateDelete);
			this.groupGraph.Controls.Add(this.buttonTemplateEdit);
			this.groupGraph.Dock = DockStyle.Fill;
			this.groupGraph.Name = "groupGraph";
			this.groupGraph.Visible = false;
			this.listBox1.DrawMode = DrawMode.OwnerDrawFixed;
			this.listBox1.Location = new Point(16, 24);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new Size(360, 290);
			this.listBox1.DrawItem += new DrawItemEventHandler(this.listBox1_DrawItem);
			this.listBox1.SelectedIndexChanged += new EventHandler(this.listBox1_SelectedIndexChanged);
			this.listBox1.DoubleClick += new EventHandler(this.listBox1_DoubleClick);
			this.button4.Location = new Point(392, 24);
			this.button4.Name = "button4";
			this.button4.Size = new Size(120, 23);
			this.button4.Click += new EventHandler(this.button4_Click);
			this.buttonTemplateDefault.Location = new Point(392, 56);
			this.buttonTemplateDefault.Name = "buttonTemplateDefault";
			this.buttonTemplateDefault.Size = new Size(120, 23);
			this.buttonTemplateDefault.Click += new EventHandler(this.button5_Click);
			this.buttonTemplateRename.Location = new Point(392, 88);
			this.buttonTemplateRename.Name = "buttonTemplateRename";
			this.buttonTemplateRename.Size = new Size(120, 23);
			this.buttonTemplateRename.Click += new EventHandler(this.button6_Click);
			this.buttonTemplateDelete.Location = new Point(392, 120);
			this.buttonTemplateDelete.Name = "buttonTemplateDelete";
			this.buttonTemplateDelete.Size = new Size(120, 23);
			this.buttonTemplateDelete.Click += new EventHandler(this.button7_Click);
			this.buttonTemplateEdit.Location = new Point(392, 152);
			this.buttonTemplateEdit.Name = "buttonTemplateEdit";
			this.buttonTemplateEdit.Size = new Size(120, 23);
			this.buttonTemplateEdit.Click += new EventHandler(this.button13_Click);
			// 
			// groupUnits
			// 
			this.groupUnits.Controls.Add(this.labelUnits);
			this.groupUnits.Controls.Add(this.comboUnits);
			this.groupUnits.Controls.Add(this.btnAddNewUnit);
			this.groupUnits.Controls.Add(this.btnDeleteUnit);
			this.groupUnits.Controls.Add(this.c1FlexSubUnits);
			this.groupUnits.Controls.Add(this.btnAddSub);
			this.groupUnits.Controls.Add(this.btnEditSub);
			this.groupUnits.Controls.Add(this.btnDelSub);
			this.groupUnits.Dock = DockStyle.Fill;
			this.groupUnits.Name = "groupUnits";
			this.groupUnits.Visible = false;
			this.labelUnits.Location = new Point(16, 26);
			this.labelUnits.Name = "labelUnits";
			this.labelUnits.Size = new Size(80, 16);
			this.comboUnits.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboUnits.Location = new Point(100, 22);
			this.comboUnits.Name = "comboUnits";
			this.comboUnits.Size = new Size(200, 21);
			this.comboUnits.SelectedIndexChanged += new EventHandler(this.comboUnits_SelectedIndexChanged);
			this.btnAddNewUnit.Location = new Point(312, 21);
			this.btnAddNewUnit.Name = "btnAddNewUnit";
			this.btnAddNewUnit.Size = new Size(96, 23);
			this.btnAddNewUnit.Click += new EventHandler(this.btnAddNewUnit_Click);
			this.btnDeleteUnit.Location = new Point(416, 21);
			this.btnDeleteUnit.Name = "btnDeleteUnit";
			this.btnDeleteUnit.Size = new Size(96, 23);
			this.btnDeleteUnit.Click += new EventHandler(this.btnDeleteUnit_Click);
			this.c1FlexSubUnits.Cols.Count = 5;
			this.c1FlexSubUnits.Cols.Fixed = 0;
			this.c1FlexSubUnits.Location = new Point(16, 56);
			this.c1FlexSubUnits.Name = "c1FlexSubUnits";
			this.c1FlexSubUnits.Size = new Size(496, 250);
			this.c1FlexSubUnits.SelChange += new EventHandler(this.c1FlexSubUnits_SelChange);
			this.btnAddSub.Location = new Point(16, 316);
			this.btnAddSub.Name = "btnAddSub";
			this.btnAddSub.Size = new Size(96, 23);
			this.btnAddSub.Click += new EventHandler(this.btnAddSub_Click);
			this.btnEditSub.Location = new Point(120, 316);
			this.btnEditSub.Name = "btnEditSub";
			this.btnEditSub.Size = new Size(96, 23);
			this.btnEditSub.Click += new EventHandler(this.btnEditSub_Click);
			this.btnDelSub.Location = new Point(224, 316);
			this.btnDelSub.Name = "btnDelSub";
			this.btnDelSub.Size = new Size(96, 23);
			this.btnDelSub.Click += new EventHandler(this.btnDelSub_Click);
			// 
			// groupBoxAdv
			// 
			this.groupBoxAdv.Controls.Add(this.checkBox6);
			this.groupBoxAdv.Controls.Add(this.groupBoxAdvInner);
			this.groupBoxAdv.Dock = DockStyle.Fill;
			this.groupBoxAdv.Name = "groupBoxAdv";
			this.groupBoxAdv.Visible = false;
			this.checkBox6.Location = new Point(16, 24);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.Size = new Size(480, 20);
			this.checkBox6.CheckedChanged += new EventHandler(this.checkBox6_CheckedChanged);
			this.groupBoxAdvInner.Controls.Add(this.button8);
			this.groupBoxAdvInner.Controls.Add(this.button9);
			this.groupBoxAdvInner.Enabled = false;
			this.groupBoxAdvInner.Location = new Point(8, 52);
			this.groupBoxAdvInner.Name = "groupBoxAdvInner";
			this.groupBoxAdvInner.Size = new Size(500, 90);
			this.button8.Location = new Point(16, 24);
			this.button8.Name = "button8";
			this.button8.Size = new Size(200, 23);
			this.button8.Click += new EventHandler(this.button8_Click);
			this.button9.Location = new Point(16, 56);
			this.button9.Name = "button9";
			this.button9.Size = new Size(200, 23);
			this.button9.Click += new EventHandler(this.button9_Click);
			// 
			// c1CommandHolderTree: the tree's context menu
			// 
			this.c1CommandHolderTree.Commands.AddRange(new C1.Win.C1Command.C1Command[] {
				this.c1ContextMenuTree,
				this.c1Command1,
				this.c1Command2,
				this.c1Command3,
				this.c1Command5});
			this.c1CommandHolderTree.Owner = this;
			this.c1ContextMenuTree.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
				this.c1CLinkGraphsAddNew,
				this.c1CLinkGraphsSetDefault,
				this.c1CLinkGraphsRename,
				this.c1CLinkGraphsDelete});
			this.c1ContextMenuTree.Name = "c1ContextMenuTree";
			this.c1ContextMenuTree.Popup += new EventHandler(this.c1ContextMenuTree_Popup);
			this.c1CLinkGraphsAddNew.Command = this.c1Command1;
			this.c1CLinkGraphsSetDefault.Command = this.c1Command2;
			this.c1CLinkGraphsRename.Command = this.c1Command5;
			this.c1CLinkGraphsDelete.Command = this.c1Command3;
			this.c1Command1.Name = "c1Command1";
			this.c1Command1.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command1_Click);
			this.c1Command2.Name = "c1Command2";
			this.c1Command2.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command2_Click);
			this.c1Command3.Name = "c1Command3";
			this.c1Command3.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command3_Click);
			this.c1Command5.Name = "c1Command5";
			this.c1Command5.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command5_Click);
			this.c1CommandHolderTree.SetC1ContextMenu(this.treeSettings, this.c1ContextMenuTree);
			// 
			// contextGraphs: the standard-menu version of the same commands
			// 
			this.contextGraphs.MenuItems.AddRange(new MenuItem[] {
				this.itemGraphsAddNew,
				this.itemGraphsSetDefault,
				this.itemGraphsRename,
				this.itemGraphsSpace0,
				this.itemGraphsDelete});
			this.contextGraphs.Popup += new EventHandler(this.contextGraphs_Popup);
			this.itemGraphsAddNew.Click += new EventHandler(this.itemGraphsAddNew_Click);
			this.itemGraphsSetDefault.Click += new EventHandler(this.itemGraphsSetDefault_Click);
			this.itemGraphsRename.Click += new EventHandler(this.itemGraphsRename_Click);
			this.itemGraphsSpace0.Text = "-";
			this.itemGraphsDelete.Click += new EventHandler(this.itemGraphsDelete_Click);
			// 
			// OlympiaPreferencesForm
			// 
			this.ClientSize = new Size(740, 420);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.treeSettings);
			this.Controls.Add(this.panel3);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OlympiaPreferencesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OlympiaPreferencesForm_Closing);
			this.Load += new EventHandler(this.OlympiaPreferencesForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.c1CommandHolderTree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1FlexSubUnits)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericMenusRecentFiles)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
