/*
 * Runs a Windows Forms wizard that imports equations into the local equation database from a file,
 * picking the loader by the last three letters of the file name: EQU for the old text format, DLF,
 * and any other extension goes to the EQN database loader. BrowseForFile fills FinalEquationList
 * with one FinalEquationElementPair per equation, runs a compile test and builds the grid.
 * cmdNext_Click then moves through the pages, pushing each page it leaves onto m_PrePages so
 * cmdBack_Click can pop back to it. For EQU files the logger and unit pages rewrite the old
 * source: numeric equation references become GUID references, math calls get a MATH. prefix,
 * variables are declared, and a 12-to-8 bit or subunit conversion line may be added. On the list
 * page the user chooses how each duplicate equation is imported, and the confirmation page writes
 * the chosen pairs through AddOlympiaEquationToDB.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.IO;

using QWhale.Common;
using ACR.PRIVONO.TRPublic;

using QWhale.Editor;
using QWhale.Syntax;
using QWhale.Syntax.Parsers;

namespace ACR.PRIVONO.EquationUtility
{
	public class NewImportEquWizard : System.Windows.Forms.Form
	{
		/// <summary>
		/// Grid style built in the Load handler whose DataMap is m_HashTableMapEquOption, so column
		/// 3 cells of duplicate rows hold enumEquOption values but show localized text and a choice
		/// list.
		/// </summary>
		private C1.Win.C1FlexGrid.CellStyle m_CellStyleEquOption;
		/// <summary>
		/// Style for column 3 of rows that duplicate nothing; its map has a single NA entry, so the
		/// cell can only show NA.
		/// </summary>
		private C1.Win.C1FlexGrid.CellStyle m_CellStyleNAOption;
		/// <summary>
		/// Maps each enumEquOption value to its localized label; filled once in the Load handler
		/// and used as the DataMap of m_CellStyleEquOption.
		/// </summary>
		Hashtable m_HashTableMapEquOption = new Hashtable();
		Hashtable m_HashTableMapNAOption = new Hashtable();
		Hashtable m_HashTableMapUnitOption = new Hashtable();

		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Splitter splitterTop;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Splitter splitterBottom;
		private System.Windows.Forms.Panel panelCenter;
		private System.Windows.Forms.Panel panelBottomLeft;
		private System.Windows.Forms.Panel panelBottomRight;
		private System.Windows.Forms.Button cmdHelp;
		private System.Windows.Forms.Panel panelBottomTop;
		private System.Windows.Forms.Splitter splitterBottomTop;
		private BevelLine bevelLine1;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdNext;
		private System.Windows.Forms.Button cmdBack;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel panelLoadFile;
		private System.Windows.Forms.Button cmdBrowse;
		private System.Windows.Forms.TextBox textFilename;
		private System.Windows.Forms.Label labelSelectFile;
		private System.Windows.Forms.Panel panelFinish;
		private System.Windows.Forms.Label labelFinish;
		private System.Windows.Forms.Label labelFinishContent;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Panel panelLgch;
		private System.Windows.Forms.Label labelInputSourceSelection;
		private System.Windows.Forms.TextBox textEqu;
		private System.Windows.Forms.Label labelEquNumber;
		private System.Windows.Forms.Label labelExistingEquNumber;
		private System.Windows.Forms.ListBox listEquation;
		private System.Windows.Forms.ComboBox comboChannel;
		private System.Windows.Forms.Label labelChannelType;
		private System.Windows.Forms.ComboBox comboLogger;
		private System.Windows.Forms.Panel panelUnit;
		private System.Windows.Forms.GroupBox groupBoxSysUnit1;
		private System.Windows.Forms.ComboBox comboBoxSysSubunit;
		private System.Windows.Forms.ComboBox comboBoxSysUnitList;
		private System.Windows.Forms.TextBox textSysSubunitSymbol;
		private System.Windows.Forms.TextBox textSysSubunitOffset;
		private System.Windows.Forms.TextBox textSysSubunitScale;
		private System.Windows.Forms.GroupBox groupBoxNewUnit1;
		private System.Windows.Forms.TextBox textUserUnitCategory;
		private System.Windows.Forms.TextBox textUserSubunitDescription;
		private System.Windows.Forms.TextBox textUserSubunitScale;
		private System.Windows.Forms.TextBox textUserSubunitOffset;
		private System.Windows.Forms.TextBox textUserSubunitSymbol;
		private System.Windows.Forms.RadioButton radioSysUnit;
		private System.Windows.Forms.RadioButton radioCustomUnit;
		private System.Windows.Forms.ListBox listUserSubunit;
		private System.Windows.Forms.Panel panelEquationList;
		private System.Windows.Forms.Label labelEquationList;
		private C1.Win.C1FlexGrid.C1FlexGrid gridEquList;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panelEquationListBottom;
		private System.Windows.Forms.Label labelEquListDesc;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Label labelSelectUnit;
		private System.Windows.Forms.Label labelSysUnitSymbol;
		private System.Windows.Forms.Label labelSysSubunit;
		private System.Windows.Forms.Label labelSysUnitCategory;
		private System.Windows.Forms.Label labelSysUnitOffset;
		private System.Windows.Forms.Label labelSysUnitScale;
		private System.Windows.Forms.Label labelNewUnitCategory;
		private System.Windows.Forms.Label labelNewSubunit;
		private System.Windows.Forms.Label labelNewUnitOffset;
		private System.Windows.Forms.Label labelNewUnitScale;
		private System.Windows.Forms.Label labelNewUnitSymbol;
		private System.Windows.Forms.Panel panelExistEquList;
		private System.Windows.Forms.Splitter splitterExistEqu;
		private System.Windows.Forms.Panel panelExistEquLabel;
		private System.Windows.Forms.Splitter splitterExistEquLabel;
		private System.Windows.Forms.Label labelLoggerType;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label labelConfirmation;
		private System.Windows.Forms.Panel panelConfirmation;
		private System.Windows.Forms.Label labelConfirmationContent;
		private C1.Win.C1FlexGrid.C1FlexGrid gridConfirmList;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// One FinalEquationElementPair per equation in the loaded file, in file order; pair k is
		/// shown in row k+1 of gridEquList and gridConfirmList. An EQU file yields exactly one
		/// pair, which is why the logger, channel and unit handlers index [0] directly.
		/// </summary>
		ArrayList FinalEquationList = new ArrayList();
		/// <summary>
		/// File path passed to the second constructor; when it is not empty, the Load handler loads
		/// it without showing the open dialog.
		/// </summary>
		string m_importfile = "";

		/// <summary>
		/// Equation numbers already taken for one resolution and channel; refilled per row by
		/// InitGrid and again in gridEquList_AfterEdit when a row switches to ImportAsNew.
		/// </summary>
		ArrayList m_TemporaryReserveEquList = new ArrayList();
		/// <summary>
		/// Logger subgroup records in the same order as the items of comboLogger, so
		/// comboLogger.SelectedIndex indexes this list.
		/// </summary>
		ArrayList m_lglist = new ArrayList();
		/// <summary>
		/// Channel map keyed by channel ID; comboChannel items are added in its enumeration order,
		/// so the combo index also indexes the copied key array in
		/// comboChannel_SelectedIndexChanged.
		/// </summary>
		ListDictionary m_chlist = new ListDictionary();
		/// <summary>
		/// Equation numbers already used for the chosen logger type and channel; Next on the logger
		/// page rejects a typed number found here.
		/// </summary>
		ArrayList m_equlist = new ArrayList();

		/// <summary>
		/// Subunits of the unit chosen in comboBoxSysUnitList, in the same order as
		/// comboBoxSysSubunit items; ImportNewEquation also reuses it as a scratch list.
		/// </summary>
		ArrayList m_SysSubunitList = new ArrayList();
		/// <summary>
		/// Units whose subunit symbol matches the old equation's unit symbol; only the first entry
		/// is used, to preselect a system unit.
		/// </summary>
		ArrayList m_AvailableUnitList = new ArrayList();
		/// <summary>
		/// All units in the local database, loaded once in the Load handler and index-aligned with
		/// comboBoxSysUnitList.
		/// </summary>
		ArrayList m_SysUnitList = new ArrayList();

		/// <summary>
		/// Stack of pages the user came from, holding up to ten entries; m_PrePageIndex is the
		/// number pushed, so the top is at m_PrePageIndex-1.
		/// </summary>
		enumPageIndex[] m_PrePages = new enumPageIndex[10];
		int m_PrePageIndex = 0;

		/// <summary>
		/// Receives an existing database equation during the duplicate check in ImportNewEquation;
		/// on a match it is stored in the pair's ExistEquation.
		/// </summary>
		StruEquationInfo m_DBEquInfo = new StruEquationInfo();

		/// <summary>
		/// Upper-cased last three characters of the chosen file name, set by
		/// SetFileExtensionFromText; it picks both the loader and the page Next goes to.
		/// </summary>
		string m_FileExtension = "";

		/// <summary>
		/// Index of the pair the unit page works on; every assignment in this class sets it to 0.
		/// </summary>
		int m_CurEquationPair = 0;
		/// <summary>
		/// Unit and subunit combo indexes saved by cmdBack_Click when leaving the unit page, -1
		/// until then; the logger page restores them when no unit matched the old symbol.
		/// </summary>
		int m_CopyOldEquUserSelUnit = -1;
		int m_CopyOldEquUserSelSubunit = -1;

		/// <summary>
		/// Largest unit number seen in m_SysUnitList while the logger page advances; the new
		/// equation gets this plus one as a provisional unit number, which the unit page then
		/// replaces.
		/// </summary>
		private int m_MaxUnitIndex = 0;

		/// <summary>
		/// Result of ImportNewEquation; only InvalidFile stops the load, while DuplicateGUID and
		/// Succeed both go on to the compile test and grid.
		/// </summary>
		enumImportError m_NewEquImportReturn = enumImportError.Succeed;
		private enumPageIndex m_CurPage;
		/// <summary>
		/// Next free unit number, fetched on each file load; a custom unit entered on the unit page
		/// takes this number.
		/// </summary>
		int m_NextAvailableUnitNumber = 0;
		/// <summary>
		/// Descriptions read from tbl_equ; each row overwrites them, so after loading they hold the
		/// last row's values, and m_ChDesc is what AddOlympiaEquationToDB passes when it creates a
		/// missing channel.
		/// </summary>
		private string m_LoggerDesc = "";
		private string m_ChDesc = "";

		/// <summary>
		/// Starts with no file; the user picks one with Browse on the first page.
		/// </summary>
		public NewImportEquWizard()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			ConfigureHelp();
		}
		/// <summary>
		/// Stores the path before the designer setup so the Load handler can load it immediately.
		/// </summary>
		public NewImportEquWizard(string filename)
		{
			m_importfile = filename;
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			ConfigureHelp();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns toolTip1, which the designer code creates with this container, so
			// disposing it releases the tooltip.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NewImportEquWizard));
			this.panelTop = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.splitterTop = new System.Windows.Forms.Splitter();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.panelBottomRight = new System.Windows.Forms.Panel();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdNext = new System.Windows.Forms.Button();
			this.cmdBack = new System.Windows.Forms.Button();
			this.splitterBottomTop = new System.Windows.Forms.Splitter();
			this.panelBottomLeft = new System.Windows.Forms.Panel();
			this.cmdHelp = new System.Windows.Forms.Button();
			this.panelBottomTop = new System.Windows.Forms.Panel();
			this.bevelLine1 = new BevelLine();
			this.splitterBottom = new System.Windows.Forms.Splitter();
			this.panelCenter = new System.Windows.Forms.Panel();
			this.panelConfirmation = new System.Windows.Forms.Panel();
			this.gridConfirmList = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.labelConfirmationContent = new System.Windows.Forms.Label();
			this.labelConfirmation = new System.Windows.Forms.Label();
			this.panelEquationList = new System.Windows.Forms.Panel();
			this.panelEquationListBottom = new System.Windows.Forms.Panel();
			this.gridEquList = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.labelEquListDesc = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.labelEquationList = new System.Windows.Forms.Label();
			this.panelUnit = new System.Windows.Forms.Panel();
			this.groupBoxSysUnit1 = new System.Windows.Forms.GroupBox();
			this.comboBoxSysSubunit = new System.Windows.Forms.ComboBox();
			this.comboBoxSysUnitList = new System.Windows.Forms.ComboBox();
			this.textSysSubunitSymbol = new System.Windows.Forms.TextBox();
			this.labelSysUnitSymbol = new System.Windows.Forms.Label();
			this.labelSysSubunit = new System.Windows.Forms.Label();
			this.labelSysUnitCategory = new System.Windows.Forms.Label();
			this.textSysSubunitOffset = new System.Windows.Forms.TextBox();
			this.labelSysUnitOffset = new System.Windows.Forms.Label();
			this.textSysSubunitScale = new System.Windows.Forms.TextBox();
			this.labelSysUnitScale = new System.Windows.Forms.Label();
			this.groupBoxNewUnit1 = new System.Windows.Forms.GroupBox();
			this.listUserSubunit = new System.Windows.Forms.ListBox();
			this.textUserUnitCategory = new System.Windows.Forms.TextBox();
			this.textUserSubunitDescription = new System.Windows.Forms.TextBox();
			this.labelNewUnitCategory = new System.Windows.Forms.Label();
			this.labelNewSubunit = new System.Windows.Forms.Label();
			this.labelNewUnitOffset = new System.Windows.Forms.Label();
			this.textUserSubunitScale = new System.Windows.Forms.TextBox();
			this.labelNewUnitScale = new System.Windows.Forms.Label();
			this.textUserSubunitOffset = new System.Windows.Forms.TextBox();
			this.textUserSubunitSymbol = new System.Windows.Forms.TextBox();
			this.labelNewUnitSymbol = new System.Windows.Forms.Label();
			this.radioSysUnit = new System.Windows.Forms.RadioButton();
			this.labelSelectUnit = new System.Windows.Forms.Label();
			this.radioCustomUnit = new System.Windows.Forms.RadioButton();
			this.panelFinish = new System.Windows.Forms.Panel();
			this.labelFinish = new System.Windows.Forms.Label();
			this.labelFinishContent = new System.Windows.Forms.Label();
			this.panelLoadFile = new System.Windows.Forms.Panel();
			this.cmdBrowse = new System.Windows.Forms.Button();
			this.textFilename = new System.Windows.Forms.TextBox();
			this.labelSelectFile = new System.Windows.Forms.Label();
			this.panelLgch = new System.Windows.Forms.Panel();
			this.labelLoggerType = new System.Windows.Forms.Label();
			this.splitterExistEqu = new System.Windows.Forms.Splitter();
			this.panelExistEquList = new System.Windows.Forms.Panel();
			this.listEquation = new System.Windows.Forms.ListBox();
			this.splitterExistEquLabel = new System.Windows.Forms.Splitter();
			this.panelExistEquLabel = new System.Windows.Forms.Panel();
			this.labelExistingEquNumber = new System.Windows.Forms.Label();
			this.labelInputSourceSelection = new System.Windows.Forms.Label();
			this.textEqu = new System.Windows.Forms.TextBox();
			this.labelEquNumber = new System.Windows.Forms.Label();
			this.comboChannel = new System.Windows.Forms.ComboBox();
			this.labelChannelType = new System.Windows.Forms.Label();
			this.comboLogger = new System.Windows.Forms.ComboBox();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panelTop.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panelBottomRight.SuspendLayout();
			this.panelBottomLeft.SuspendLayout();
			this.panelBottomTop.SuspendLayout();
			this.panelCenter.SuspendLayout();
			this.panelConfirmation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridConfirmList)).BeginInit();
			this.panelEquationList.SuspendLayout();
			this.panelEquationListBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridEquList)).BeginInit();
			this.panelUnit.SuspendLayout();
			this.groupBoxSysUnit1.SuspendLayout();
			this.groupBoxNewUnit1.SuspendLayout();
			this.panelFinish.SuspendLayout();
			this.panelLoadFile.SuspendLayout();
			this.panelLgch.SuspendLayout();
			this.panelExistEquList.SuspendLayout();
			this.panelExistEquLabel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.pictureBox1);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(624, 72);
			this.panelTop.TabIndex = 0;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(624, 112);
			this.pictureBox1.TabIndex = 22;
			this.pictureBox1.TabStop = false;
			// 
			// splitterTop
			// 
			this.splitterTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterTop.Enabled = false;
			this.splitterTop.Location = new System.Drawing.Point(0, 72);
			this.splitterTop.Name = "splitterTop";
			this.splitterTop.Size = new System.Drawing.Size(624, 1);
			this.splitterTop.TabIndex = 1;
			this.splitterTop.TabStop = false;
			this.splitterTop.Visible = false;
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.panelBottomRight);
			this.panelBottom.Controls.Add(this.splitterBottomTop);
			this.panelBottom.Controls.Add(this.panelBottomLeft);
			this.panelBottom.Controls.Add(this.panelBottomTop);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 317);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(624, 40);
			this.panelBottom.TabIndex = 2;
			// 
			// panelBottomRight
			// 
			this.panelBottomRight.Controls.Add(this.cmdCancel);
			this.panelBottomRight.Controls.Add(this.cmdNext);
			this.panelBottomRight.Controls.Add(this.cmdBack);
			this.panelBottomRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelBottomRight.Location = new System.Drawing.Point(384, 11);
			this.panelBottomRight.Name = "panelBottomRight";
			this.panelBottomRight.Size = new System.Drawing.Size(240, 29);
			this.panelBottomRight.TabIndex = 1;
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdCancel.Location = new System.Drawing.Point(160, 0);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(72, 24);
			this.cmdCancel.TabIndex = 6;
			this.cmdCancel.Text = "Cancel";
			// 
			// cmdNext
			// 
			this.cmdNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdNext.Location = new System.Drawing.Point(80, 0);
			this.cmdNext.Name = "cmdNext";
			this.cmdNext.Size = new System.Drawing.Size(72, 24);
			this.cmdNext.TabIndex = 5;
			this.cmdNext.Text = "Next >";
			this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
			// 
			// cmdBack
			// 
			this.cmdBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdBack.Location = new System.Drawing.Point(8, 0);
			this.cmdBack.Name = "cmdBack";
			this.cmdBack.Size = new System.Drawing.Size(72, 24);
			this.cmdBack.TabIndex = 4;
			this.cmdBack.Text = "< Back";
			this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
			// 
			// splitterBottomTop
			// 
			this.splitterBottomTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterBottomTop.Location = new System.Drawing.Point(112, 8);
			this.splitterBottomTop.Name = "splitterBottomTop";
			this.splitterBottomTop.Size = new System.Drawing.Size(512, 3);
			this.splitterBottomTop.TabIndex = 3;
			this.splitterBottomTop.TabStop = false;
			// 
			// panelBottomLeft
			// 
			this.panelBottomLeft.Controls.Add(this.cmdHelp);
			this.panelBottomLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelBottomLeft.Location = new System.Drawing.Point(0, 8);
			this.panelBottomLeft.Name = "panelBottomLeft";
			this.panelBottomLeft.Size = new System.Drawing.Size(112, 32);
			this.panelBottomLeft.TabIndex = 0;
			// 
			// cmdHelp
			// 
			this.cmdHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdHelp.Location = new System.Drawing.Point(8, 0);
			this.cmdHelp.Name = "cmdHelp";
			this.cmdHelp.Size = new System.Drawing.Size(72, 24);
			this.cmdHelp.TabIndex = 13;
			this.cmdHelp.Text = "Help";
			this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
			// 
			// panelBottomTop
			// 
			this.panelBottomTop.Controls.Add(this.bevelLine1);
			this.panelBottomTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelBottomTop.Location = new System.Drawing.Point(0, 0);
			this.panelBottomTop.Name = "panelBottomTop";
			this.panelBottomTop.Size = new System.Drawing.Size(624, 8);
			this.panelBottomTop.TabIndex = 2;
			// 
			// bevelLine1
			// 
			this.bevelLine1.Angle = 90;
			this.bevelLine1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bevelLine1.Location = new System.Drawing.Point(0, 0);
			this.bevelLine1.Name = "bevelLine1";
			this.bevelLine1.Size = new System.Drawing.Size(624, 2);
			this.bevelLine1.TabIndex = 0;
			// 
			// splitterBottom
			// 
			this.splitterBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitterBottom.Location = new System.Drawing.Point(0, 314);
			this.splitterBottom.Name = "splitterBottom";
			this.splitterBottom.Size = new System.Drawing.Size(624, 3);
			this.splitterBottom.TabIndex = 3;
			this.splitterBottom.TabStop = false;
			// 
			// panelCenter
			// 
			this.panelCenter.Controls.Add(this.panelConfirmation);
			this.panelCenter.Controls.Add(this.panelEquationList);
			this.panelCenter.Controls.Add(this.panelUnit);
			this.panelCenter.Controls.Add(this.panelFinish);
			this.panelCenter.Controls.Add(this.panelLoadFile);
			this.panelCenter.Controls.Add(this.panelLgch);
			this.panelCenter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelCenter.Location = new System.Drawing.Point(0, 73);
			this.panelCenter.Name = "panelCenter";
			this.panelCenter.Size = new System.Drawing.Size(624, 241);
			this.panelCenter.TabIndex = 4;
			// 
			// panelConfirmation
			// 
			this.panelConfirmation.Controls.Add(this.gridConfirmList);
			this.panelConfirmation.Controls.Add(this.labelConfirmationContent);
			this.panelConfirmation.Controls.Add(this.labelConfirmation);
			this.panelConfirmation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelConfirmation.Location = new System.Drawing.Point(0, 0);
			this.panelConfirmation.Name = "panelConfirmation";
			this.panelConfirmation.Size = new System.Drawing.Size(624, 241);
			this.panelConfirmation.TabIndex = 33;
			// 
			// gridConfirmList
			// 
			this.gridConfirmList.ColumnInfo = "10,1,0,0,0,85,Columns:";
			this.gridConfirmList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridConfirmList.Location = new System.Drawing.Point(0, 72);
			this.gridConfirmList.Name = "gridConfirmList";
			this.gridConfirmList.ShowSort = false;
			this.gridConfirmList.Size = new System.Drawing.Size(624, 169);
			this.gridConfirmList.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Normal{Font:Microsoft Sans Serif, 8.25pt;}\tFixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
			this.gridConfirmList.TabIndex = 35;
			this.gridConfirmList.Click += new System.EventHandler(this.gridConfirmList_Click);
			this.gridConfirmList.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridConfirmList_BeforeEdit);
			// 
			// labelConfirmationContent
			// 
			this.labelConfirmationContent.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelConfirmationContent.Location = new System.Drawing.Point(0, 24);
			this.labelConfirmationContent.Name = "labelConfirmationContent";
			this.labelConfirmationContent.Size = new System.Drawing.Size(624, 48);
			this.labelConfirmationContent.TabIndex = 36;
			this.labelConfirmationContent.Text = "Confirmation";
			// 
			// labelConfirmation
			// 
			this.labelConfirmation.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelConfirmation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelConfirmation.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelConfirmation.Location = new System.Drawing.Point(0, 0);
			this.labelConfirmation.Name = "labelConfirmation";
			this.labelConfirmation.Size = new System.Drawing.Size(624, 24);
			this.labelConfirmation.TabIndex = 34;
			this.labelConfirmation.Text = "Confirmation";
			// 
			// panelEquationList
			// 
			this.panelEquationList.Controls.Add(this.panelEquationListBottom);
			this.panelEquationList.Controls.Add(this.splitter1);
			this.panelEquationList.Controls.Add(this.labelEquationList);
			this.panelEquationList.Location = new System.Drawing.Point(0, 0);
			this.panelEquationList.Name = "panelEquationList";
			this.panelEquationList.Size = new System.Drawing.Size(400, 200);
			this.panelEquationList.TabIndex = 32;
			// 
			// panelEquationListBottom
			// 
			this.panelEquationListBottom.Controls.Add(this.gridEquList);
			this.panelEquationListBottom.Controls.Add(this.splitter2);
			this.panelEquationListBottom.Controls.Add(this.labelEquListDesc);
			this.panelEquationListBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEquationListBottom.Location = new System.Drawing.Point(0, 27);
			this.panelEquationListBottom.Name = "panelEquationListBottom";
			this.panelEquationListBottom.Size = new System.Drawing.Size(400, 173);
			this.panelEquationListBottom.TabIndex = 36;
			// 
			// gridEquList
			// 
			this.gridEquList.ColumnInfo = "10,1,0,0,0,85,Columns:";
			this.gridEquList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridEquList.Location = new System.Drawing.Point(0, 51);
			this.gridEquList.Name = "gridEquList";
			this.gridEquList.ShowSort = false;
			this.gridEquList.Size = new System.Drawing.Size(400, 122);
			this.gridEquList.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Normal{Font:Microsoft Sans Serif, 8.25pt;}\tFixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
			this.gridEquList.TabIndex = 34;
			this.gridEquList.Click += new System.EventHandler(this.gridEquList_Click);
			this.gridEquList.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridEquList_BeforeEdit);
			this.gridEquList.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridEquList_AfterEdit);
			this.gridEquList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridEquList_MouseMove);
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Enabled = false;
			this.splitter2.Location = new System.Drawing.Point(0, 48);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(400, 3);
			this.splitter2.TabIndex = 36;
			this.splitter2.TabStop = false;
			this.splitter2.Visible = false;
			// 
			// labelEquListDesc
			// 
			this.labelEquListDesc.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelEquListDesc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEquListDesc.Location = new System.Drawing.Point(0, 0);
			this.labelEquListDesc.Name = "labelEquListDesc";
			this.labelEquListDesc.Size = new System.Drawing.Size(400, 48);
			this.labelEquListDesc.TabIndex = 35;
			this.labelEquListDesc.Text = "Please check equation(s) to import. If an equation is duplicated with one in" +
				" the system, you may select how to import. Click on \"Detail\" button for more.";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Enabled = false;
			this.splitter1.Location = new System.Drawing.Point(0, 24);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(400, 3);
			this.splitter1.TabIndex = 35;
			this.splitter1.TabStop = false;
			this.splitter1.Visible = false;
			// 
			// labelEquationList
			// 
			this.labelEquationList.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelEquationList.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEquationList.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelEquationList.Location = new System.Drawing.Point(0, 0);
			this.labelEquationList.Name = "labelEquationList";
			this.labelEquationList.Size = new System.Drawing.Size(400, 24);
			this.labelEquationList.TabIndex = 33;
			this.labelEquationList.Text = "Select Equation(s) to Import";
			// 
			// panelUnit
			// 
			this.panelUnit.Controls.Add(this.groupBoxSysUnit1);
			this.panelUnit.Controls.Add(this.groupBoxNewUnit1);
			this.panelUnit.Controls.Add(this.radioSysUnit);
			this.panelUnit.Controls.Add(this.labelSelectUnit);
			this.panelUnit.Controls.Add(this.radioCustomUnit);
			this.panelUnit.Location = new System.Drawing.Point(288, 128);
			this.panelUnit.Name = "panelUnit";
			this.panelUnit.Size = new System.Drawing.Size(256, 104);
			this.panelUnit.TabIndex = 30;
			// 
			// groupBoxSysUnit1
			// 
			this.groupBoxSysUnit1.Controls.Add(this.comboBoxSysSubunit);
			this.groupBoxSysUnit1.Controls.Add(this.comboBoxSysUnitList);
			this.groupBoxSysUnit1.Controls.Add(this.textSysSubunitSymbol);
			this.groupBoxSysUnit1.Controls.Add(this.labelSysUnitSymbol);
			this.groupBoxSysUnit1.Controls.Add(this.labelSysSubunit);
			this.groupBoxSysUnit1.Controls.Add(this.labelSysUnitCategory);
			this.groupBoxSysUnit1.Controls.Add(this.textSysSubunitOffset);
			this.groupBoxSysUnit1.Controls.Add(this.labelSysUnitOffset);
			this.groupBoxSysUnit1.Controls.Add(this.textSysSubunitScale);
			this.groupBoxSysUnit1.Controls.Add(this.labelSysUnitScale);
			this.groupBoxSysUnit1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxSysUnit1.Location = new System.Drawing.Point(0, 56);
			this.groupBoxSysUnit1.Name = "groupBoxSysUnit1";
			this.groupBoxSysUnit1.Size = new System.Drawing.Size(272, 184);
			this.groupBoxSysUnit1.TabIndex = 50;
			this.groupBoxSysUnit1.TabStop = false;
			// 
			// comboBoxSysSubunit
			// 
			this.comboBoxSysSubunit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSysSubunit.Location = new System.Drawing.Point(8, 72);
			this.comboBoxSysSubunit.Name = "comboBoxSysSubunit";
			this.comboBoxSysSubunit.Size = new System.Drawing.Size(256, 21);
			this.comboBoxSysSubunit.TabIndex = 48;
			this.comboBoxSysSubunit.SelectedIndexChanged += new System.EventHandler(this.comboBoxSysSubunit_SelectedIndexChanged);
			// 
			// comboBoxSysUnitList
			// 
			this.comboBoxSysUnitList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSysUnitList.Location = new System.Drawing.Point(8, 32);
			this.comboBoxSysUnitList.Name = "comboBoxSysUnitList";
			this.comboBoxSysUnitList.Size = new System.Drawing.Size(256, 21);
			this.comboBoxSysUnitList.TabIndex = 47;
			this.comboBoxSysUnitList.SelectedIndexChanged += new System.EventHandler(this.comboBoxSysUnitList_SelectedIndexChanged);
			// 
			// textSysSubunitSymbol
			// 
			this.textSysSubunitSymbol.Enabled = false;
			this.textSysSubunitSymbol.Location = new System.Drawing.Point(144, 104);
			this.textSysSubunitSymbol.Name = "textSysSubunitSymbol";
			this.textSysSubunitSymbol.Size = new System.Drawing.Size(112, 20);
			this.textSysSubunitSymbol.TabIndex = 49;
			this.textSysSubunitSymbol.Text = "textBox1";
			// 
			// labelSysUnitSymbol
			// 
			this.labelSysUnitSymbol.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelSysUnitSymbol.Location = new System.Drawing.Point(8, 104);
			this.labelSysUnitSymbol.Name = "labelSysUnitSymbol";
			this.labelSysUnitSymbol.Size = new System.Drawing.Size(120, 16);
			this.labelSysUnitSymbol.TabIndex = 44;
			this.labelSysUnitSymbol.Text = "Symbol:";
			// 
			// labelSysSubunit
			// 
			this.labelSysSubunit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelSysSubunit.Location = new System.Drawing.Point(8, 56);
			this.labelSysSubunit.Name = "labelSysSubunit";
			this.labelSysSubunit.Size = new System.Drawing.Size(248, 16);
			this.labelSysSubunit.TabIndex = 42;
			this.labelSysSubunit.Text = "Sub unit:";
			// 
			// labelSysUnitCategory
			// 
			this.labelSysUnitCategory.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelSysUnitCategory.Location = new System.Drawing.Point(8, 16);
			this.labelSysUnitCategory.Name = "labelSysUnitCategory";
			this.labelSysUnitCategory.Size = new System.Drawing.Size(248, 16);
			this.labelSysUnitCategory.TabIndex = 41;
			this.labelSysUnitCategory.Text = "Unit category:";
			// 
			// textSysSubunitOffset
			// 
			this.textSysSubunitOffset.Enabled = false;
			this.textSysSubunitOffset.Location = new System.Drawing.Point(144, 152);
			this.textSysSubunitOffset.Name = "textSysSubunitOffset";
			this.textSysSubunitOffset.Size = new System.Drawing.Size(112, 20);
			this.textSysSubunitOffset.TabIndex = 51;
			this.textSysSubunitOffset.Text = "textBox1";
			// 
			// labelSysUnitOffset
			// 
			this.labelSysUnitOffset.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelSysUnitOffset.Location = new System.Drawing.Point(8, 152);
			this.labelSysUnitOffset.Name = "labelSysUnitOffset";
			this.labelSysUnitOffset.Size = new System.Drawing.Size(120, 16);
			this.labelSysUnitOffset.TabIndex = 36;
			this.labelSysUnitOffset.Text = "Offset:";
			// 
			// textSysSubunitScale
			// 
			this.textSysSubunitScale.Enabled = false;
			this.textSysSubunitScale.Location = new System.Drawing.Point(144, 128);
			this.textSysSubunitScale.Name = "textSysSubunitScale";
			this.textSysSubunitScale.Size = new System.Drawing.Size(112, 20);
			this.textSysSubunitScale.TabIndex = 50;
			this.textSysSubunitScale.Text = "textBox1";
			// 
			// labelSysUnitScale
			// 
			this.labelSysUnitScale.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelSysUnitScale.Location = new System.Drawing.Point(8, 128);
			this.labelSysUnitScale.Name = "labelSysUnitScale";
			this.labelSysUnitScale.Size = new System.Drawing.Size(128, 16);
			this.labelSysUnitScale.TabIndex = 34;
			this.labelSysUnitScale.Text = "Scale:";
			// 
			// groupBoxNewUnit1
			// 
			this.groupBoxNewUnit1.Controls.Add(this.listUserSubunit);
			this.groupBoxNewUnit1.Controls.Add(this.textUserUnitCategory);
			this.groupBoxNewUnit1.Controls.Add(this.textUserSubunitDescription);
			this.groupBoxNewUnit1.Controls.Add(this.labelNewUnitCategory);
			this.groupBoxNewUnit1.Controls.Add(this.labelNewSubunit);
			this.groupBoxNewUnit1.Controls.Add(this.labelNewUnitOffset);
			this.groupBoxNewUnit1.Controls.Add(this.textUserSubunitScale);
			this.groupBoxNewUnit1.Controls.Add(this.labelNewUnitScale);
			this.groupBoxNewUnit1.Controls.Add(this.textUserSubunitOffset);
			this.groupBoxNewUnit1.Controls.Add(this.textUserSubunitSymbol);
			this.groupBoxNewUnit1.Controls.Add(this.labelNewUnitSymbol);
			this.groupBoxNewUnit1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxNewUnit1.Location = new System.Drawing.Point(280, 56);
			this.groupBoxNewUnit1.Name = "groupBoxNewUnit1";
			this.groupBoxNewUnit1.Size = new System.Drawing.Size(208, 184);
			this.groupBoxNewUnit1.TabIndex = 49;
			this.groupBoxNewUnit1.TabStop = false;
			// 
			// listUserSubunit
			// 
			this.listUserSubunit.Location = new System.Drawing.Point(104, 40);
			this.listUserSubunit.Name = "listUserSubunit";
			this.listUserSubunit.Size = new System.Drawing.Size(96, 56);
			this.listUserSubunit.TabIndex = 48;
			this.listUserSubunit.SelectedIndexChanged += new System.EventHandler(this.listUserSubunit_SelectedIndexChanged);
			// 
			// textUserUnitCategory
			// 
			this.textUserUnitCategory.Location = new System.Drawing.Point(104, 16);
			this.textUserUnitCategory.MaxLength = 50;
			this.textUserUnitCategory.Name = "textUserUnitCategory";
			this.textUserUnitCategory.Size = new System.Drawing.Size(96, 20);
			this.textUserUnitCategory.TabIndex = 0;
			this.textUserUnitCategory.Text = "";
			// 
			// textUserSubunitDescription
			// 
			this.textUserSubunitDescription.Location = new System.Drawing.Point(104, 40);
			this.textUserSubunitDescription.MaxLength = 30;
			this.textUserSubunitDescription.Name = "textUserSubunitDescription";
			this.textUserSubunitDescription.Size = new System.Drawing.Size(96, 20);
			this.textUserSubunitDescription.TabIndex = 1;
			this.textUserSubunitDescription.Text = "";
			// 
			// labelNewUnitCategory
			// 
			this.labelNewUnitCategory.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelNewUnitCategory.Location = new System.Drawing.Point(8, 24);
			this.labelNewUnitCategory.Name = "labelNewUnitCategory";
			this.labelNewUnitCategory.Size = new System.Drawing.Size(88, 16);
			this.labelNewUnitCategory.TabIndex = 40;
			this.labelNewUnitCategory.Text = "Unit category:";
			// 
			// labelNewSubunit
			// 
			this.labelNewSubunit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelNewSubunit.Location = new System.Drawing.Point(8, 48);
			this.labelNewSubunit.Name = "labelNewSubunit";
			this.labelNewSubunit.Size = new System.Drawing.Size(88, 16);
			this.labelNewSubunit.TabIndex = 47;
			this.labelNewSubunit.Text = "Sub unit:";
			// 
			// labelNewUnitOffset
			// 
			this.labelNewUnitOffset.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelNewUnitOffset.Location = new System.Drawing.Point(8, 160);
			this.labelNewUnitOffset.Name = "labelNewUnitOffset";
			this.labelNewUnitOffset.Size = new System.Drawing.Size(88, 16);
			this.labelNewUnitOffset.TabIndex = 45;
			this.labelNewUnitOffset.Text = "Offset:";
			// 
			// textUserSubunitScale
			// 
			this.textUserSubunitScale.Enabled = false;
			this.textUserSubunitScale.Location = new System.Drawing.Point(104, 128);
			this.textUserSubunitScale.Name = "textUserSubunitScale";
			this.textUserSubunitScale.Size = new System.Drawing.Size(48, 20);
			this.textUserSubunitScale.TabIndex = 3;
			this.textUserSubunitScale.Text = "1";
			// 
			// labelNewUnitScale
			// 
			this.labelNewUnitScale.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelNewUnitScale.Location = new System.Drawing.Point(8, 136);
			this.labelNewUnitScale.Name = "labelNewUnitScale";
			this.labelNewUnitScale.Size = new System.Drawing.Size(88, 16);
			this.labelNewUnitScale.TabIndex = 43;
			this.labelNewUnitScale.Text = "Scale:";
			// 
			// textUserSubunitOffset
			// 
			this.textUserSubunitOffset.Enabled = false;
			this.textUserSubunitOffset.Location = new System.Drawing.Point(104, 152);
			this.textUserSubunitOffset.Name = "textUserSubunitOffset";
			this.textUserSubunitOffset.Size = new System.Drawing.Size(48, 20);
			this.textUserSubunitOffset.TabIndex = 4;
			this.textUserSubunitOffset.Text = "0";
			// 
			// textUserSubunitSymbol
			// 
			this.textUserSubunitSymbol.Location = new System.Drawing.Point(104, 104);
			this.textUserSubunitSymbol.MaxLength = 10;
			this.textUserSubunitSymbol.Name = "textUserSubunitSymbol";
			this.textUserSubunitSymbol.Size = new System.Drawing.Size(48, 20);
			this.textUserSubunitSymbol.TabIndex = 2;
			this.textUserSubunitSymbol.Text = "textBox1";
			// 
			// labelNewUnitSymbol
			// 
			this.labelNewUnitSymbol.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelNewUnitSymbol.Location = new System.Drawing.Point(8, 112);
			this.labelNewUnitSymbol.Name = "labelNewUnitSymbol";
			this.labelNewUnitSymbol.Size = new System.Drawing.Size(96, 16);
			this.labelNewUnitSymbol.TabIndex = 38;
			this.labelNewUnitSymbol.Text = "Symbol:";
			// 
			// radioSysUnit
			// 
			this.radioSysUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioSysUnit.Location = new System.Drawing.Point(8, 32);
			this.radioSysUnit.Name = "radioSysUnit";
			this.radioSysUnit.Size = new System.Drawing.Size(248, 16);
			this.radioSysUnit.TabIndex = 1;
			this.radioSysUnit.Text = "System unit";
			this.radioSysUnit.CheckedChanged += new System.EventHandler(this.radioSysUnit_CheckedChanged);
			// 
			// labelSelectUnit
			// 
			this.labelSelectUnit.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelSelectUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelSelectUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSelectUnit.Location = new System.Drawing.Point(0, 0);
			this.labelSelectUnit.Name = "labelSelectUnit";
			this.labelSelectUnit.Size = new System.Drawing.Size(256, 24);
			this.labelSelectUnit.TabIndex = 30;
			this.labelSelectUnit.Text = "Select Unit";
			// 
			// radioCustomUnit
			// 
			this.radioCustomUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioCustomUnit.Location = new System.Drawing.Point(272, 32);
			this.radioCustomUnit.Name = "radioCustomUnit";
			this.radioCustomUnit.Size = new System.Drawing.Size(200, 16);
			this.radioCustomUnit.TabIndex = 2;
			this.radioCustomUnit.Text = "New unit";
			// 
			// panelFinish
			// 
			this.panelFinish.Controls.Add(this.labelFinish);
			this.panelFinish.Controls.Add(this.labelFinishContent);
			this.panelFinish.Location = new System.Drawing.Point(8, 144);
			this.panelFinish.Name = "panelFinish";
			this.panelFinish.Size = new System.Drawing.Size(80, 64);
			this.panelFinish.TabIndex = 27;
			// 
			// labelFinish
			// 
			this.labelFinish.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelFinish.Location = new System.Drawing.Point(0, 0);
			this.labelFinish.Name = "labelFinish";
			this.labelFinish.Size = new System.Drawing.Size(80, 24);
			this.labelFinish.TabIndex = 15;
			this.labelFinish.Text = "Equation import was successful!";
			// 
			// labelFinishContent
			// 
			this.labelFinishContent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelFinishContent.Location = new System.Drawing.Point(0, 40);
			this.labelFinishContent.Name = "labelFinishContent";
			this.labelFinishContent.Size = new System.Drawing.Size(464, 72);
			this.labelFinishContent.TabIndex = 14;
			this.labelFinishContent.Text = "The equation has been added to the equation database and is ready for use.";
			// 
			// panelLoadFile
			// 
			this.panelLoadFile.Controls.Add(this.cmdBrowse);
			this.panelLoadFile.Controls.Add(this.textFilename);
			this.panelLoadFile.Controls.Add(this.labelSelectFile);
			this.panelLoadFile.Location = new System.Drawing.Point(0, 0);
			this.panelLoadFile.Name = "panelLoadFile";
			this.panelLoadFile.Size = new System.Drawing.Size(400, 200);
			this.panelLoadFile.TabIndex = 24;
			// 
			// cmdBrowse
			// 
			this.cmdBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdBrowse.Location = new System.Drawing.Point(16, 112);
			this.cmdBrowse.Name = "cmdBrowse";
			this.cmdBrowse.Size = new System.Drawing.Size(144, 24);
			this.cmdBrowse.TabIndex = 0;
			this.cmdBrowse.Text = "Browse";
			this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
			// 
			// textFilename
			// 
			this.textFilename.Location = new System.Drawing.Point(168, 112);
			this.textFilename.Name = "textFilename";
			this.textFilename.ReadOnly = true;
			this.textFilename.Size = new System.Drawing.Size(312, 20);
			this.textFilename.TabIndex = 1;
			this.textFilename.Text = "";
			// 
			// labelSelectFile
			// 
			this.labelSelectFile.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelSelectFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelSelectFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSelectFile.Location = new System.Drawing.Point(0, 0);
			this.labelSelectFile.Name = "labelSelectFile";
			this.labelSelectFile.Size = new System.Drawing.Size(400, 24);
			this.labelSelectFile.TabIndex = 31;
			this.labelSelectFile.Text = "Select File to Import:";
			// 
			// panelLgch
			// 
			this.panelLgch.Controls.Add(this.labelLoggerType);
			this.panelLgch.Controls.Add(this.splitterExistEqu);
			this.panelLgch.Controls.Add(this.panelExistEquList);
			this.panelLgch.Controls.Add(this.labelInputSourceSelection);
			this.panelLgch.Controls.Add(this.textEqu);
			this.panelLgch.Controls.Add(this.labelEquNumber);
			this.panelLgch.Controls.Add(this.comboChannel);
			this.panelLgch.Controls.Add(this.labelChannelType);
			this.panelLgch.Controls.Add(this.comboLogger);
			this.panelLgch.DockPadding.Right = 20;
			this.panelLgch.Location = new System.Drawing.Point(0, 0);
			this.panelLgch.Name = "panelLgch";
			this.panelLgch.Size = new System.Drawing.Size(400, 200);
			this.panelLgch.TabIndex = 29;
			// 
			// labelLoggerType
			// 
			this.labelLoggerType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelLoggerType.Location = new System.Drawing.Point(8, 36);
			this.labelLoggerType.Name = "labelLoggerType";
			this.helpProvider.SetShowHelp(this.labelLoggerType, false);
			this.labelLoggerType.Size = new System.Drawing.Size(210, 16);
			this.labelLoggerType.TabIndex = 37;
			this.labelLoggerType.Text = "Logger type:";
			// 
			// splitterExistEqu
			// 
			this.splitterExistEqu.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitterExistEqu.Enabled = false;
			this.splitterExistEqu.Location = new System.Drawing.Point(17, 24);
			this.splitterExistEqu.Name = "splitterExistEqu";
			this.splitterExistEqu.Size = new System.Drawing.Size(3, 176);
			this.splitterExistEqu.TabIndex = 36;
			this.splitterExistEqu.TabStop = false;
			this.splitterExistEqu.Visible = false;
			// 
			// panelExistEquList
			// 
			this.panelExistEquList.Controls.Add(this.listEquation);
			this.panelExistEquList.Controls.Add(this.splitterExistEquLabel);
			this.panelExistEquList.Controls.Add(this.panelExistEquLabel);
			this.panelExistEquList.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelExistEquList.Location = new System.Drawing.Point(20, 24);
			this.panelExistEquList.Name = "panelExistEquList";
			this.panelExistEquList.Size = new System.Drawing.Size(360, 176);
			this.panelExistEquList.TabIndex = 35;
			// 
			// listEquation
			// 
			this.listEquation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listEquation.Location = new System.Drawing.Point(0, 27);
			this.listEquation.Name = "listEquation";
			this.listEquation.Size = new System.Drawing.Size(360, 147);
			this.listEquation.TabIndex = 3;
			// 
			// splitterExistEquLabel
			// 
			this.splitterExistEquLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterExistEquLabel.Location = new System.Drawing.Point(0, 24);
			this.splitterExistEquLabel.Name = "splitterExistEquLabel";
			this.splitterExistEquLabel.Size = new System.Drawing.Size(360, 3);
			this.splitterExistEquLabel.TabIndex = 1;
			this.splitterExistEquLabel.TabStop = false;
			// 
			// panelExistEquLabel
			// 
			this.panelExistEquLabel.Controls.Add(this.labelExistingEquNumber);
			this.panelExistEquLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelExistEquLabel.Location = new System.Drawing.Point(0, 0);
			this.panelExistEquLabel.Name = "panelExistEquLabel";
			this.panelExistEquLabel.Size = new System.Drawing.Size(360, 24);
			this.panelExistEquLabel.TabIndex = 0;
			// 
			// labelExistingEquNumber
			// 
			this.labelExistingEquNumber.AutoSize = true;
			this.labelExistingEquNumber.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.labelExistingEquNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelExistingEquNumber.Location = new System.Drawing.Point(0, 8);
			this.labelExistingEquNumber.Name = "labelExistingEquNumber";
			this.labelExistingEquNumber.Size = new System.Drawing.Size(135, 16);
			this.labelExistingEquNumber.TabIndex = 31;
			this.labelExistingEquNumber.Text = "Existing equation number:";
			// 
			// labelInputSourceSelection
			// 
			this.labelInputSourceSelection.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelInputSourceSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelInputSourceSelection.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelInputSourceSelection.Location = new System.Drawing.Point(0, 0);
			this.labelInputSourceSelection.Name = "labelInputSourceSelection";
			this.labelInputSourceSelection.Size = new System.Drawing.Size(380, 24);
			this.labelInputSourceSelection.TabIndex = 34;
			this.labelInputSourceSelection.Text = "Input Source Selection:";
			// 
			// textEqu
			// 
			this.textEqu.Location = new System.Drawing.Point(8, 144);
			this.textEqu.Name = "textEqu";
			this.textEqu.Size = new System.Drawing.Size(64, 20);
			this.textEqu.TabIndex = 2;
			this.textEqu.Text = "textBox1";
			// 
			// labelEquNumber
			// 
			this.labelEquNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEquNumber.Location = new System.Drawing.Point(8, 128);
			this.labelEquNumber.Name = "labelEquNumber";
			this.labelEquNumber.Size = new System.Drawing.Size(208, 16);
			this.labelEquNumber.TabIndex = 32;
			this.labelEquNumber.Text = "Equation number:";
			// 
			// comboChannel
			// 
			this.comboChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboChannel.Location = new System.Drawing.Point(8, 96);
			this.comboChannel.Name = "comboChannel";
			this.comboChannel.Size = new System.Drawing.Size(216, 21);
			this.comboChannel.TabIndex = 1;
			this.comboChannel.SelectedIndexChanged += new System.EventHandler(this.comboChannel_SelectedIndexChanged);
			// 
			// labelChannelType
			// 
			this.labelChannelType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelChannelType.Location = new System.Drawing.Point(8, 80);
			this.labelChannelType.Name = "labelChannelType";
			this.labelChannelType.Size = new System.Drawing.Size(208, 16);
			this.labelChannelType.TabIndex = 27;
			this.labelChannelType.Text = "Channel type:";
			// 
			// comboLogger
			// 
			this.comboLogger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboLogger.Location = new System.Drawing.Point(8, 56);
			this.comboLogger.Name = "comboLogger";
			this.comboLogger.Size = new System.Drawing.Size(216, 21);
			this.comboLogger.TabIndex = 0;
			this.comboLogger.SelectedIndexChanged += new System.EventHandler(this.comboLogger_SelectedIndexChanged);
			// 
			// NewImportEquWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(624, 357);
			this.Controls.Add(this.panelCenter);
			this.Controls.Add(this.splitterBottom);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.splitterTop);
			this.Controls.Add(this.panelTop);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(632, 384);
			this.Name = "NewImportEquWizard";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "NewImportEquWizard";
			this.Load += new System.EventHandler(this.NewImportEquWizard_Load);
			this.panelTop.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.panelBottomRight.ResumeLayout(false);
			this.panelBottomLeft.ResumeLayout(false);
			this.panelBottomTop.ResumeLayout(false);
			this.panelCenter.ResumeLayout(false);
			this.panelConfirmation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridConfirmList)).EndInit();
			this.panelEquationList.ResumeLayout(false);
			this.panelEquationListBottom.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridEquList)).EndInit();
			this.panelUnit.ResumeLayout(false);
			this.groupBoxSysUnit1.ResumeLayout(false);
			this.groupBoxNewUnit1.ResumeLayout(false);
			this.panelFinish.ResumeLayout(false);
			this.panelLoadFile.ResumeLayout(false);
			this.panelLgch.ResumeLayout(false);
			this.panelExistEquList.ResumeLayout(false);
			this.panelExistEquLabel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Builds a conversion line "ANSWER0=(ANSWER0- offset)", with " / (scale)" appended unless
		/// scale is 1 or 0, and inserts it after the line holding the last occurrence of "ANSWER0".
		/// Example: offset 32 and scale 1.8 give "ANSWER0=(ANSWER0- 32) / (1.8)". It returns false,
		/// leaving dest untouched, when the source has no "ANSWER0".
		/// </summary>
		private bool AddOffsetScaleToEquation(double offset, double scale,string source, ref string dest)
		{
			try
			{
				int tempIndex = 0;
				int ans0Index = 0;
				string strAnsAssign = "";
				string strAngSegment = "";
				string equcontent = "";
				string offsetStr, scaleStr;
				NumberFormatInfo   nfi   =   NumberFormatInfo.CurrentInfo; 
				offsetStr =string.Format("{0}",offset);
				// The numbers are formatted with the current culture, so its currency decimal
				// separator is replaced with "." to keep the inserted code in the dotted form the
				// equation text uses, for example "1,8" becomes "1.8".
				offsetStr =offsetStr.Replace(nfi.CurrencyDecimalSeparator,".");
				scaleStr =string.Format("{0}",scale);
				scaleStr =scaleStr.Replace(nfi.CurrencyDecimalSeparator,".");
				strAnsAssign = string.Format("ANSWER0=(ANSWER0- {0})",offsetStr);
				if(scale != 1 && scale !=0)
					strAnsAssign +=string.Format(" / ({0})",scaleStr);
				// Each hit moves ans0Index to one past the start of that occurrence, so when
				// IndexOf finally returns -1, ans0Index is one past the start of the last
				// "ANSWER0" and 0 only when there was none.
				while(true)
				{
					
					tempIndex= source.IndexOf("ANSWER0",ans0Index,source.Length -ans0Index);
					if(tempIndex <0 ||tempIndex>source.Length)
						break;
					ans0Index = tempIndex+1;
				}
				if(ans0Index>0)
				{
					// The end of the line holding the last ANSWER0 is the first "\r\n" after it;
					// with no line break the line is appended at the end under a "'Convert to
					// default subunit" comment line.
					tempIndex= source.IndexOf("\r\n",ans0Index,source.Length-ans0Index);
					if(tempIndex<0 ||tempIndex>source.Length)
					{
						strAngSegment = source;
						strAngSegment += "\r\n'Convert to default subunit\r\n"+strAnsAssign;
						dest = strAngSegment;
					}
					else
					{
						// Splits at that line break: the text up to it, then "\r\n" and the new
						// assignment, then the rest starting with the original "\r\n", so the
						// assignment gets its own line directly after the last ANSWER0 line.
						strAngSegment = source.Substring(0,tempIndex);
						strAngSegment += "\r\n"+strAnsAssign;
						equcontent= source.Substring(tempIndex , source.Length - tempIndex);
						dest = strAngSegment + equcontent;
					}
					return true;
				}
				return false;
			}
			catch(Exception e)
			{
				throw e;
			}


		}
		/// <summary>
		/// Returns true when the source calls no other equation and does not already scale a 12-bit
		/// value to 8 bits; Next on the logger page uses true, for logger type 2 only, to add a
		/// SOURCE0 conversion line.
		/// </summary>
		private bool Is12BitValue(string source)
		{
			bool retbool = false;
			try
			{
				int tempIndex = 0;
				int foundIndex = 0;
				while(true)
				{
					// Each "EQN" hit is checked in turn; when none remains, IndexOf returns -1,
					// which is below tempIndex, and the source counts as having no live equation
					// call.
					foundIndex = source.IndexOf("EQN",tempIndex,source.Length-tempIndex);
					if(foundIndex<tempIndex ||foundIndex>source.Length)
					{
						retbool = true;
						break;
					}
					int lineheadindex = foundIndex;
					// Walks back from the hit to the nearest line break or apostrophe; stopping on
					// an apostrophe means the hit sits in a comment and is skipped.
					for(;lineheadindex>0;lineheadindex--)
					{
						if(source[lineheadindex]=='\r'||source[lineheadindex]=='\n' ||source[lineheadindex]=='\'')
							break;
					}
					if(lineheadindex>0 &&source[lineheadindex] =='\'')
						tempIndex = foundIndex+3;
					else
					{
						tempIndex = foundIndex+3;
						// An uncommented "EQN" followed directly by "(" is a call to another
						// equation, which rules out the conversion.
						if(source.Substring(tempIndex,1) =="(")
						{
							retbool = false;
							break;
						}
					}
				}
				// Check if there is "*255/4095"
				string tempstrsource=source.Replace(" ","");
				if(retbool)
				{
					// Spaces are removed first, so "SOURCE0 * 255 / 4095" is found as "*255/4095";
					// either order of the factors counts as an existing conversion.
					if(tempstrsource.IndexOf("*255/4095",0,tempstrsource.Length)>0)
						retbool = false;
					else if(tempstrsource.IndexOf("/4095*255",0,tempstrsource.Length)>0)
						retbool = false;
				}
				
			}
			catch(Exception e)
			{
				retbool = false;
				throw e;
			}
			return retbool;
		}

		/// <summary>
		/// Looks up the equation with number oldequ for the logger type chosen for pair 0 and
		/// returns its GUID; ParseOldEquation1 uses this to turn numeric references into GUID
		/// references, so the logger must be chosen first and FinalEquationList must not be empty.
		/// </summary>
		private bool RetrieveEquGUID(int oldequ, ref string GUID)
		{
			bool retbool;
			StruEquationInfo tempEqn = new StruEquationInfo();
			retbool= Preferences.PrefsSingleton.GetEquationInfoWithoutAxis(((FinalEquationElementPair)FinalEquationList[0]).NewEquation.EqnLoggerType,oldequ,ref tempEqn);
			if(retbool)
			{
				GUID = tempEqn.EqnGUID;
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Accepts a left-hand side as a new variable name unless it contains a space or is one of
		/// ANSWER0 to ANSWER9 or SOURCE0 to SOURCE9. Example: "TEMP" gives true, "ANSWER0" false,
		/// and "IF X" from "IF X=1" false because of the space; an empty string gives true.
		/// </summary>
		private bool IsAVariable(string v)
		{
			int i=0;
			for(i=0;i<v.Length;i++)
			{
				if(v[i] ==' ')
					return false;
			}
			for(i=0;i<10;i++)
			{
				if(v == string.Format("ANSWER{0}",i))
					return false;
				if(v == string.Format("SOURCE{0}",i))
					return false;

			}
			return true;

		}
		/// <summary>
		/// Reads the NAME=, UNIT= and EQN= values from the upper-cased header, each taken up to the
		/// next "\r\n". Example: "...\r\nName=Temp\r\nUnit=C\r\nEqn=105\r\n" gives "TEMP", "C" and
		/// 105. A key is only found past position 0, and a non-numeric EQN value makes Int32.Parse
		/// throw, which reaches the caller.
		/// </summary>
		private bool ParseOldEquationHeader(string equold, ref string equdescription, ref int equindex, ref string unit)
		{
			try
			{
				string strUpper="";
				strUpper = equold.ToUpper();
				int headindex = strUpper.IndexOf("NAME=",0,strUpper.Length);
				if(headindex>0 && headindex <strUpper.Length)
				{
					int  tailindex= strUpper.IndexOf("\r\n",headindex,strUpper.Length-headindex);
					if(tailindex>strUpper.Length)
						return false;
					equdescription = strUpper.Substring(headindex+5,tailindex-headindex-5);
					
					headindex = strUpper.IndexOf("UNIT=",0,strUpper.Length);
					if(headindex>0 && headindex <strUpper.Length)
					{
						tailindex= strUpper.IndexOf("\r\n",headindex,strUpper.Length-headindex);
						if(tailindex>strUpper.Length)
							return false;
						unit = strUpper.Substring(headindex+5,tailindex-headindex-5);
						headindex = strUpper.IndexOf("EQN=",0,strUpper.Length);
						if(headindex>0 && headindex <strUpper.Length)
						{
							tailindex= strUpper.IndexOf("\r\n",headindex,strUpper.Length-headindex);
							if(tailindex>strUpper.Length)
								return false;
							equindex = Int32.Parse(strUpper.Substring(headindex+4,tailindex-headindex-4));
							return true;
						}
						
					}
					
				}
			}
			catch(Exception e)
			{
				throw e;
			}
			return false;

		}
		/// <summary>
		/// Reads the whole file and turns each byte into the character with the same code, then
		/// upper-cases the text. The file is accepted only if it contains both "[INIT]" and
		/// "ANSWER0"; any exception while reading yields false.
		/// </summary>
		private bool LoadTrendReaderEquFile(string filename, ref string oldequcontent)
		{
			try
			{
				oldequcontent="";
				FileInfo fileinf = new FileInfo(filename);
				long LenX = fileinf.Length;
				FileStream aFileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
				BinaryReader aBinaryReader = new BinaryReader(aFileStream);
				byte[] buffer = aBinaryReader.ReadBytes((int)LenX);
				char[] achar = new char[LenX];
				for(int i=0;i<LenX;i++)
				{
					achar[i] = Convert.ToChar(buffer[i]);
				}
				string tempstr = new string(achar);
				tempstr = tempstr.ToUpper();
				if(tempstr.IndexOf("[INIT]",0,tempstr.Length)<0||tempstr.IndexOf("ANSWER0",0,tempstr.Length)<0)
					return false;
				oldequcontent = tempstr;
				aBinaryReader.Close();
				aFileStream.Close();
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// After ParseOldEquation1 has written each reference as Eqn("guid"), every such call is
		/// moved into a result variable. Example: "ANSWER0=Eqn("ab")*2" becomes the header "Dim
		/// EQUVARIABLE0 As Double", the call line "Eqn("ab",EQUVARIABLE0)" and the body
		/// "ANSWER0=EQUVARIABLE0*2".
		/// </summary>
		private bool ParseOldEquation(string equold ,ref string equnew)
		{
			try
			{
				string strparse1 = "";
				if(!ParseOldEquation1(equold,ref strparse1))
				{
					equnew="";
					return false;
				}
				ArrayList EqnArray = new ArrayList();
				int tempindex = 0;
				string tempstr ="";
				while(tempindex <strparse1.Length)
				{
					tempstr ="";
					// The search is case-sensitive and matches the mixed-case "Eqn(" that
					// ParseOldEquation1 writes, while the rest of the text is upper case; each
					// call ends at its first ")".
					int EqnHeadIndex =strparse1.IndexOf("Eqn(",tempindex,strparse1.Length-tempindex);
					if(EqnHeadIndex <0)
						break;
					int EqnTailIndex= strparse1.IndexOf(")",EqnHeadIndex,strparse1.Length-EqnHeadIndex);
					if(EqnTailIndex<0)
						break;
					tempstr = strparse1.Substring(EqnHeadIndex,EqnTailIndex-EqnHeadIndex+1);
					EqnArray.Add(tempstr);
					tempindex = EqnTailIndex+1;
				}
				string assignEqu;
				string EquCodeAssignment ="";
				// Declare all equation tags
				assignEqu = "\r\n'Variables for equation calls\r\n";
				for(int i=0;i<EqnArray.Count;i++)
				{
					assignEqu +=string.Format("Dim EQUVARIABLE{0} As Double\r\n",i);
				}
				EquCodeAssignment +=assignEqu;

				// Assgin all equations
				for(int i =0;i<EqnArray.Count;i++)
				{
					// Drops the closing parenthesis and appends the variable as a second argument,
					// so Eqn("ab") becomes Eqn("ab",EQUVARIABLE0) on its own line.
					assignEqu = (string)EqnArray[i];
					assignEqu = assignEqu.Substring(0,assignEqu.Length-1);
					assignEqu+=string.Format(",EQUVARIABLE{0})\r\n",i);
					EquCodeAssignment +=assignEqu;
				}
			
				
				int tempEqIndex=0;
				// Replace all EQNs with equation variables
				for(int i=0;i<EqnArray.Count;i++)
				{
					// Replace swaps every copy of the call text at once, so when the same call
					// appears twice, both copies become EQUVARIABLE0 and the later entry finds
					// nothing and is skipped, although its variable is still declared and
					// assigned.
					tempEqIndex = strparse1.IndexOf((string)EqnArray[i],0,strparse1.Length);
					if(tempEqIndex<0)
						continue;
					strparse1  = strparse1.Replace((string)EqnArray[i],string.Format("EQUVARIABLE{0}",i));
				}
				equnew = EquCodeAssignment+strparse1;
				return true;
			}
			catch(Exception e)
			{
				throw e;
			}

		}
		/// <summary>
		/// Recursively prefixes each occurrence of functionname with "MATH." and, when the name is
		/// not followed directly by "(", wraps the following operand in parentheses. Example:
		/// "ANSWER0=ABSX*2" becomes "ANSWER0=MATH.ABS(X)*2". An exception returns the input
		/// unchanged.
		/// </summary>
		private string ReplaceMathFunction(string instr, string functionname, int startindex)
		{
			int functionIndex;
			char[] key_c={' ','\r','\n','=','+','-','*','\\','/'};
			string tempstr="";
			try
			{
				functionIndex = instr.IndexOf(functionname,startindex,instr.Length-startindex);
				if(functionIndex<0 || functionIndex>instr.Length)
				{
					tempstr = instr;
					return tempstr;
				}
				// If there is already a "MATH.", go ahead
				
				if(functionIndex >=5)
				{
					// The four characters before the separator read "MATH", so this occurrence was
					// already converted and the search resumes one character further on.
					if(instr[functionIndex-2] =='H'&&instr[functionIndex-3]=='T'&&instr[functionIndex-4]=='A'&&instr[functionIndex-5]=='M')
					{
						tempstr = instr;
						tempstr = ReplaceMathFunction(tempstr,functionname,functionIndex+1);
						return tempstr;
					}
					// if the character does not match, it's either not a function name, or has format like: abc(...) instead of abc  (...)
					if(functionIndex+functionname.Length<instr.Length)
					{
						// Name directly followed by "(": only "MATH." is inserted, and the search
						// restarts past the inserted prefix so the same call is not found again.
						if(instr[functionIndex+functionname.Length]=='(')
						{
							tempstr = instr.Substring(0,functionIndex);
							tempstr+="MATH.";
							tempstr+=instr.Substring(functionIndex,instr.Length-functionIndex);
							tempstr = ReplaceMathFunction(tempstr,functionname,functionIndex+1+5);
							return tempstr;
						}
						// The name only counts as a call when the character before it is a space,
						// line break or one of = + - * \ /; the operand then runs up to the next
						// such character or to the end of the text.
						for(int i=0;i<key_c.Length;i++)
						{
							if(key_c[i]==instr[functionIndex-1])
							{
								int j=0;
								for(j=functionIndex+functionname.Length;j<instr.Length;j++)
								{
									for(int k=0;k<key_c.Length;k++)
									{
										if(instr[j]==key_c[k])
										{
											tempstr = instr.Substring(0,functionIndex);
											tempstr+="MATH.";
											tempstr+=functionname+"(";
											tempstr+=instr.Substring(functionIndex+functionname.Length,j-(functionIndex+functionname.Length));
											tempstr+=")";
											tempstr+=instr.Substring(j,instr.Length-j);
											tempstr = ReplaceMathFunction(tempstr,functionname,functionIndex+5+functionname.Length+2);
											return tempstr;
										}
									}
								}
								// No delimiter after the name: j has reached the end of the text,
								// so everything after the name becomes the argument.
								tempstr = instr.Substring(0,functionIndex);
								tempstr+="MATH.";
								tempstr+=functionname+"(";
								tempstr+=instr.Substring(functionIndex+functionname.Length,j-(functionIndex+functionname.Length));
								tempstr+=")";
								tempstr+=instr.Substring(j,instr.Length-j);
								tempstr = ReplaceMathFunction(tempstr,functionname,functionIndex+5+functionname.Length+2);
								return tempstr;
							}
						}
						// The character before the name is not a delimiter, so the match is part
						// of a longer word and is stepped over.
						tempstr = instr;
						tempstr = ReplaceMathFunction(tempstr,functionname,functionIndex+functionname.Length);
						return tempstr;
					}
					return tempstr;
				}
				// An occurrence before position 5 ends the scan, and the text is returned without
				// changing it or any later occurrence.
				tempstr = instr;
				return tempstr;
				
			}

			catch
			{
				tempstr = instr;
				return tempstr;
			}
			
		}
		/// <summary>
		/// Turns old equation text into the new form: upper-cases it, turns " ELSE " into " ELSE:
		/// ", adds MATH. to the seven math functions, keeps only the text after the AUTOSCALE=
		/// line, and replaces each uncommented EQN reference with Eqn("guid"). It returns false
		/// when AUTOSCALE= is missing or a referenced equation is not in the database.
		/// </summary>
		private bool ParseOldEquation1(string equold ,ref string equnew )
		{
			try 
			{
				string equid="";
				string equcontent;
			
				// do equation pre-processing
				equcontent = equold.ToUpper();
				// change else to else: 
				equcontent= equcontent.Replace(" ELSE "," ELSE: ");
				equcontent= ReplaceMathFunction(equcontent,"ABS",0);
				equcontent= ReplaceMathFunction(equcontent,"ATN",0);
				equcontent= ReplaceMathFunction(equcontent,"COS",0);
				equcontent= ReplaceMathFunction(equcontent,"EXP",0);
				equcontent= ReplaceMathFunction(equcontent,"LOG",0);
				equcontent= ReplaceMathFunction(equcontent,"SIN",0);
				equcontent= ReplaceMathFunction(equcontent,"TAN",0);
				int tempindex = 0;
				string value="";
				int resNumber = 1;
				// Everything up to and including the AUTOSCALE= line is header data; only the
				// lines after it are equation code.
				int autoscaleHeadIndex = equcontent.IndexOf("AUTOSCALE=",0,equcontent.Length);
				if(autoscaleHeadIndex<0||autoscaleHeadIndex>equcontent.Length)
					return false;
				int autoscaleTailIndex = equcontent.IndexOf("\r\n",autoscaleHeadIndex,equcontent.Length-autoscaleHeadIndex);
				equnew = equcontent.Substring(autoscaleTailIndex+2,equcontent.Length-autoscaleTailIndex-2);
				

				tempindex = 0;
				while(true)
				{
					bool skipFlag = false;
					value = "";
					// Each pass finds the next "EQN"; the Eqn("guid") text written by earlier
					// passes is mixed case, so the upper-case search never matches it again.
					int EqnIndexHead = equnew.IndexOf("EQN",tempindex,equnew.Length-tempindex);
					if(EqnIndexHead<tempindex || EqnIndexHead>equnew.Length)
						break;
					// Scans back over the current line; an apostrophe before the hit marks it as
					// commented, and the scan resumes after it.
					for(int i=EqnIndexHead;i>0 && equnew[i] != '\n' && equnew[i-1] !='\r';i--)
					{
						if(equnew[i] =='\'')
						{
							tempindex = EqnIndexHead+3;
							skipFlag =true;
							break;
						}
					}
					if(!skipFlag)
					{
						tempindex = EqnIndexHead+3;
						int tempIndexTail;
						// Two reference forms: "EQN(n)" takes the text between the parentheses,
						// otherwise up to three digits directly after EQN are used, so "EQN12+1"
						// yields "12".
						if(equnew.Substring(tempindex,1)=="(")
						{
							tempIndexTail = equnew.IndexOf(")",tempindex,equnew.Length-tempindex);
							if(tempIndexTail>equnew.Length || tempIndexTail <0)
								break;
							value = equnew.Substring(tempindex+1,tempIndexTail-tempindex-1);
						}
						else
						{
							char[] numberBuffer = equnew.ToCharArray(tempindex,3);
							int numberIndex=0;
							for(;numberIndex<3;numberIndex++)
							{
								if(numberBuffer[numberIndex]<'0' ||numberBuffer[numberIndex]>'9')
									break;
							}
							if(numberIndex>3)
								return false;
							value = equnew.Substring(tempindex,numberIndex);
							tempIndexTail = tempindex+numberIndex-1;
						}
						// A reference that is neither parenthesized nor followed by digits leaves
						// value empty, and Convert.ToInt32 then throws, which reaches the caller.
						resNumber= Convert.ToInt32(value);
						// Numbers of 300 or more are reduced by 300 before the lookup, so EQN(305)
						// looks up equation 5.
						if(resNumber>=300)
							resNumber=resNumber-300;
						// A reference to an equation the database lacks shows a warning with the
						// number and stops the conversion.
						if(!RetrieveEquGUID(resNumber,ref equid))
						{
							MessageBox.Show(this,EquationUtility.RM.GetString("ImportEqu_MissingEqu1", EquationUtility.CI)
								+ string.Format(" \"{0}\" \r\n",resNumber)
								+ EquationUtility.RM.GetString("ImportEqu_MissingEqu2", EquationUtility.CI),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
							return false;
						}
						
						// Splices the call back in: tempindex-3 is the start of "EQN", and
						// tempIndexTail is the last character of the old reference, so the whole
						// reference is replaced; the scan resumes from tempIndexTail in the new
						// text.
						value = string.Format("Eqn(\"{0}\")",equid);
						tempindex =tempindex-3;
						equcontent = equnew.Substring(0,tempindex);
						equcontent +=value;
						equcontent +=equnew.Substring(tempIndexTail+1,equnew.Length-tempIndexTail-1);
						equnew=equcontent;
						tempindex = tempIndexTail;
					}
				}
				return true;


			}		
			catch(Exception e)
			{
				throw e;
			}
	
		}
		/// <summary>
		/// Declares the variables the old code assigns to: it collects the name left of each single
		/// "=" and prepends "'New variables need to be declared for VB.Net" with "Dim a,b". When
		/// NeedConversion is true, a SOURCE0=SOURCE0*255/4095 line follows the declarations, and
		/// both go before the converted source.
		/// </summary>
		private void ParseOldEquationVariable(ref string equnew,bool NeedConversion)
		{
			try
			{
				
				ArrayList varibleArray = new ArrayList();
				string equcontent="";
				string tempVari="";
				equcontent = equnew.ToUpper();
				int searchindex=0;
				while(searchindex<equcontent.Length)
				{
					int EqIndex = equcontent.IndexOf("=",searchindex,equcontent.Length-searchindex);
					if(EqIndex <0 || EqIndex >=equcontent.Length)
						break;
					// "==", "<=" and ">=" are comparisons, not assignments, and are skipped.
					if(equcontent[EqIndex-1] =='='||equcontent[EqIndex-1] =='<' || equcontent[EqIndex-1] =='>')
					{
						searchindex = EqIndex+1;
						continue;
					}
					if(EqIndex+1<equcontent.Length)
					{
						if(equcontent[EqIndex+1] =='='||equcontent[EqIndex-1] =='<' || equcontent[EqIndex-1] =='>')
						{
							searchindex = EqIndex+2;
							continue;
						}
					}
					// Steps back over spaces between the name and "=", so "TEMP = 1" ends the name
					// at "P".
					int tempindex = EqIndex-1;
					while(equcontent[tempindex]==' '&& tempindex >=0)
						tempindex--;
					// When the scan back reaches the start of the text, the method returns at once
					// and equnew is left without declarations or the conversion line.
					if(tempindex == 1)
						return;
					searchindex = tempindex;
					// Walks back to the apostrophe or line break before the name; an apostrophe
					// means the assignment is inside a comment and is skipped.
					while(equcontent[searchindex] !='\'' && equcontent[searchindex] !='\n'&&equcontent[searchindex] !='\r' && searchindex >=0 &&searchindex !=0)
						searchindex--;
					if(searchindex==0)
						return;
					if(equcontent[searchindex] =='\'')
					{
						searchindex = EqIndex+1;
						continue;
					}
					// The name is the text between that line break and the last non-space
					// character before "=", for example "TEMP" from "\r\nTEMP = SOURCE0*2".
					tempVari = equcontent.Substring(searchindex+1,tempindex-searchindex);
					if(IsAVariable(tempVari))
						varibleArray.Add(tempVari);
					searchindex = EqIndex+1;
					
				}
				tempVari ="";
				if(varibleArray.Count >0)
				{
					// Delete all recurrent listed variables
					for(int i=0;i<varibleArray.Count-1;i++)
					{
						// Removes every later copy of the same name, keeping first-seen order, so
						// each variable is declared once.
						for(int j=i+1;j<varibleArray.Count;j++)
						{
							if(varibleArray[i].Equals(varibleArray[j]))
							{
								varibleArray.RemoveAt(j);
								j--;
							}
						}
					}
					tempVari = "'New variables need to be declared for VB.Net\r\nDim ";
					for(int i=0;i<varibleArray.Count;i++)
					{
					
						if(i==varibleArray.Count-1)
							tempVari = tempVari +(string)varibleArray[i]+"\r\n";
						else
							tempVari = tempVari + (string)varibleArray[i] +",";
					}
				}
				if(NeedConversion)
				{
					tempVari +="\r\n'Convert 12 bit raw value to 8 bit raw value\r\nSOURCE0=SOURCE0*255/4095\r\n\r\n";
				}
				// Order of the result: declarations, then the optional conversion line, then the
				// text produced by ParseOldEquation.
				equnew = tempVari + equnew;
			}
			catch(Exception e)
			{
				throw e;
			}

		}


		/// <summary>
		/// Prepares the logger page for an EQU import: pair 0 gets logger type 1 and channel 0
		/// until the user chooses, Next is disabled, and textEqu shows the number read from the
		/// header. It returns false when the logger subgroup list cannot be read.
		/// </summary>
		private bool LoadLoggerChannel(int EquIndex)
		{
			try
			{
				bool retbool;
				StruEquationInfo tempEqu = ((FinalEquationElementPair)FinalEquationList[0]).NewEquation;
				FinalChannelElement tempch= ((FinalEquationElementPair)FinalEquationList[0]).ChannelElement;
				tempEqu.EqnLoggerType =1;
				tempch.ID=0;
				((FinalEquationElementPair)FinalEquationList[0]).NewEquation =tempEqu;
				((FinalEquationElementPair)FinalEquationList[0]).ChannelElement  = tempch ;
				cmdNext.Enabled = false;
				this.textEqu.Text = string.Format("{0}",EquIndex);
				
				// The list is kept in m_lglist so the combo index can later be mapped back to the
				// subgroup record.
				retbool = Preferences.PrefsSingleton.GetLoggerSubGroupList(ref m_lglist, false);
				comboLogger.Items.Clear();
				comboChannel.Items.Clear();
				listEquation.Items.Clear();
				
				if(retbool)
				{
					StruLoggerSubGroupInfo tempLglist;
					for(int i =0;i<m_lglist.Count;i++)
					{
						tempLglist = (StruLoggerSubGroupInfo)m_lglist[i];
						comboLogger.Items.Add(tempLglist.SubGroup_Description);
					}
					// No logger is preselected, so the user must pick one, which triggers
					// comboLogger_SelectedIndexChanged.
					comboLogger.SelectedIndex =-1;
					return true;
				}
				else
				{
					return false;
				}

			}
			catch(Exception e)
			{
				throw e;
			}
		}

		private void LoadResources()
		{
			// Replaces the designer texts with localized strings from EquationUtility.RM in
			// culture EquationUtility.CI, so it must run after InitializeComponent.
			labelSelectUnit.Text = EquationUtility.RM.GetString("ImportEqu_SelectUnit", EquationUtility.CI);
			labelSysUnitCategory.Text = EquationUtility.RM.GetString("UnitCategory", EquationUtility.CI);
			labelNewUnitCategory.Text = EquationUtility.RM.GetString("UnitCategory", EquationUtility.CI);
			labelSysSubunit.Text = EquationUtility.RM.GetString("SubUnit", EquationUtility.CI);
			labelNewSubunit.Text = EquationUtility.RM.GetString("SubUnit", EquationUtility.CI);
			labelSysUnitSymbol.Text = EquationUtility.RM.GetString("UnitSymbol", EquationUtility.CI);
			labelNewUnitSymbol.Text = EquationUtility.RM.GetString("UnitSymbol", EquationUtility.CI);
			labelSysUnitScale.Text =EquationUtility.RM.GetString("UnitScale", EquationUtility.CI);
			labelNewUnitScale.Text =EquationUtility.RM.GetString("UnitScale", EquationUtility.CI);
			labelSysUnitOffset.Text = EquationUtility.RM.GetString("UnitOffset", EquationUtility.CI);
			labelNewUnitOffset.Text = EquationUtility.RM.GetString("UnitOffset", EquationUtility.CI);
			cmdHelp.Text = EquationUtility.RM.GetString("Help", EquationUtility.CI);
			cmdBack.Text = EquationUtility.RM.GetString("Back", EquationUtility.CI);
			cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
			cmdCancel.Text = EquationUtility.RM.GetString("Cancel", EquationUtility.CI);
			radioSysUnit.Text = EquationUtility.RM.GetString("SystemUnit", EquationUtility.CI);
			radioCustomUnit.Text = EquationUtility.RM.GetString("NewUnit", EquationUtility.CI);
			labelInputSourceSelection.Text= EquationUtility.RM.GetString("NewEqu_InputSource", EquationUtility.CI);
			labelLoggerType.Text  = EquationUtility.RM.GetString("Type", EquationUtility.CI);
			labelChannelType.Text = EquationUtility.RM.GetString("ChannelType", EquationUtility.CI);
			labelEquNumber.Text = EquationUtility.RM.GetString("EquNumber", EquationUtility.CI);
			labelExistingEquNumber.Text = EquationUtility.RM.GetString("ReservedEqu", EquationUtility.CI);
			labelFinish.Text = EquationUtility.RM.GetString("Finish", EquationUtility.CI);
			labelFinishContent.Text = EquationUtility.RM.GetString("ImportEqu_FinishContent", EquationUtility.CI);
			labelSelectFile.Text = EquationUtility.RM.GetString("ImportEqu_SelectFile", EquationUtility.CI);
			cmdBrowse.Text = EquationUtility.RM.GetString("Browse", EquationUtility.CI);
			labelEquListDesc.Text = EquationUtility.RM.GetString("ImportEqu_SelectEquContent", EquationUtility.CI);
			labelConfirmation.Text= EquationUtility.RM.GetString("Confirmation", EquationUtility.CI);
			labelConfirmationContent.Text = EquationUtility.RM.GetString("ImportEqu_Confirmation", EquationUtility.CI);
			this.Text = EquationUtility.RM.GetString("ImportEquWizard", EquationUtility.CI);

		}

		private void InitGrid()
		{

			// Builds one header row and one row per pair with columns: import flag, number,
			// description, equation option, unit status, compile result and details link. Columns
			// 0, 1 and 3 are the ones gridEquList_BeforeEdit leaves editable.
			gridEquList.Cols.Count = 7; 
			gridEquList.Cols.Fixed = 0;
			string[] sTitles = new string[7];
			int k=0;
			sTitles[k++] = EquationUtility.RM.GetString("ImportEqu_Import", EquationUtility.CI);
			sTitles[k++] = EquationUtility.RM.GetString("ImportEqu_Number", EquationUtility.CI);
			sTitles[k++] = EquationUtility.RM.GetString("EquDesc", EquationUtility.CI);
			sTitles[k++] = EquationUtility.RM.GetString("ImportEqu_EquationOption", EquationUtility.CI);
			sTitles[k++] = EquationUtility.RM.GetString("ImportEqu_UnitStatus", EquationUtility.CI);
			sTitles[k++] = EquationUtility.RM.GetString("ImportEqu_Compilation", EquationUtility.CI);
			sTitles[k++] = EquationUtility.RM.GetString("ImportEqu_Details", EquationUtility.CI);
			for (k = 0; k < gridEquList.Cols.Count; k++) 
			{
				gridEquList[0,k] = sTitles[k];
				gridEquList.Cols[k].Name = sTitles[k];
			}
			gridEquList.Cols[0].DataType = typeof(bool);
			gridEquList.Cols[1].DataType = typeof(string);
			gridEquList.Cols[2].DataType = typeof(string);
			int colindex = 0;
			for(k=0;k<FinalEquationList.Count;k++)
			{
				colindex =0;
				FinalEquationElementPair aPair = (FinalEquationElementPair)FinalEquationList[k];
				// Every pair starts selected for import, matching the checked box written into
				// column 0.
				aPair.ToImport = true;
				gridEquList[k+1,colindex++] = true;
				gridEquList[k+1,colindex++] = aPair.NewEquation.EqnNumber.ToString();
				gridEquList[k+1,colindex++] = aPair.NewEquation.EqnDescription;
				C1.Win.C1FlexGrid.CellRange crEquOption = gridEquList.GetCellRange(k+1,3,k+1,3);
				// A duplicate defaults to Overwrite, stored both in the cell, shown through the
				// option map, and in the pair; other rows show NA.
				if(aPair.IsDuplicate)
				{
					crEquOption.Style = m_CellStyleEquOption;
					gridEquList[k+1,colindex++] = enumEquOption.Overwrite;
					
					aPair.ImportEquOption = enumEquOption.Overwrite;
				}
				else
				{
					crEquOption.Style = m_CellStyleNAOption;
					gridEquList[k+1,colindex++] = enumNAOption.NA;
				}
				C1.Win.C1FlexGrid.CellRange crUnitStatus = gridEquList.GetCellRange(k+1,4,k+1,4);
				if(aPair.SubUnitElement.IsDuplicate)
					gridEquList[k+1,colindex++] = EquationUtility.RM.GetString("Duplicated", EquationUtility.CI);
				else
					gridEquList[k+1,colindex++] = EquationUtility.RM.GetString("NA", EquationUtility.CI);

				if(aPair.CompilePassed)
					gridEquList[k+1,colindex++] = EquationUtility.RM.GetString("Passed", EquationUtility.CI);
				else
					gridEquList[k+1,colindex++] = EquationUtility.RM.GetString("Failed", EquationUtility.CI);

				gridEquList[k+1,colindex] = EquationUtility.RM.GetString("ClickForDetails", EquationUtility.CI);

				// Process Generate Equation number rule
				int resolution=0;
				// Maps resolution to the list key: 12-bit gives 2, 8-bit gives 1 and anything else
				// 0, the same mapping ImportNewEquation uses for the logger type.
				if(aPair.NewEquation.LoggerResolution==12)
					resolution=2;
				else if(aPair.NewEquation.LoggerResolution==8)
					resolution =1;
				else
					resolution =0;
				
				// Collects the numbers already used for this resolution and channel into text
				// starting with the ReservedEqu label, for example "...101,102,105"; it becomes
				// the row's UserData, which the number check and the tooltip read.
				m_TemporaryReserveEquList = Preferences.PrefsSingleton.GetEquationList(resolution,aPair.NewEquation.EqnChannelType);
				string userdata ="";
				userdata = EquationUtility.RM.GetString("ReservedEqu", EquationUtility.CI);
				for(int i=0;i<m_TemporaryReserveEquList.Count;i++)
				{
					int temp = (int)m_TemporaryReserveEquList[i];
					userdata+="" + temp;
					if(i<m_TemporaryReserveEquList.Count-1)
						userdata +=",";
				}
				gridEquList.Rows[k+1].UserData = userdata;


			}
			// Sets the row count to the header plus one row per pair.
			gridEquList.Rows.Count = k+1;
			gridEquList.AutoSizeCols(0, gridEquList.Cols.Count-1, 2);
		}
		private void InitConfirmationGrid()
		{
			// Copies gridEquList into the read-only confirmation grid; column 3 is written as
			// localized text because this grid has no option map style.
			C1.Win.C1FlexGrid.C1FlexGrid grid = this.gridConfirmList;
			grid.Cols.Count = 7; 
			grid.Cols.Fixed = 0;
			string[] sTitles = new string[7];
			int k=0;
			sTitles[k++] = EquationUtility.RM.GetString("ImportEqu_Import", EquationUtility.CI);
			sTitles[k++] = EquationUtility.RM.GetString("ImportEqu_Number", EquationUtility.CI);
			sTitles[k++] = EquationUtility.RM.GetString("EquDesc", EquationUtility.CI);
			sTitles[k++] = EquationUtility.RM.GetString("ImportEqu_EquationOption", EquationUtility.CI);
			sTitles[k++] = EquationUtility.RM.GetString("ImportEqu_UnitStatus", EquationUtility.CI);
			sTitles[k++] = EquationUtility.RM.GetString("ImportEqu_Compilation", EquationUtility.CI);
			sTitles[k++] = EquationUtility.RM.GetString("ImportEqu_Details", EquationUtility.CI);

			for (k = 0; k < grid.Cols.Count; k++) 
			{
				grid[0,k] = sTitles[k];
				grid.Cols[k].Name = sTitles[k];
				if(k==0)
					grid.Cols[0].DataType = typeof(bool);
				else
					grid.Cols[1].DataType = typeof(string);
			}
			int i=0;
			for(k=0;k<FinalEquationList.Count;k++)
			{
				for(i=0;i<gridEquList.Cols.Count;i++)
				{
					if(i==3)
					{
						if(((FinalEquationElementPair)FinalEquationList[k]).IsDuplicate)
						{
							// The column 3 cell holds an enumEquOption value, written by InitGrid
							// or by the grid editor through the option map, so the cast recovers
							// the chosen option.
							enumEquOption tempEnum =(enumEquOption)gridEquList[k+1,i];
							if(tempEnum == enumEquOption.Overwrite)
								grid[k+1,i] = EquationUtility.RM.GetString("ImportEqu_Overwrite", EquationUtility.CI);
							else if(tempEnum ==enumEquOption.ImportAsNew)
								grid[k+1,i] = EquationUtility.RM.GetString("ImportEqu_ImportAsNew", EquationUtility.CI);
							else if(tempEnum ==enumEquOption.UseExisting)
								grid[k+1,i] = EquationUtility.RM.GetString("ImportEqu_UseExisting", EquationUtility.CI);
						}
						else
							grid[k+1,i] = EquationUtility.RM.GetString("NA", EquationUtility.CI);
					}
					else
						grid[k+1,i] = gridEquList[k+1,i];
				}	
			}
			grid.Rows.Count = k+1;
			grid.AutoSizeCols(0, grid.Cols.Count-1, 2);
		}


		private int GetEquationFileVersion(string filename)
		{
			int ret;
			object oconn= null;
			OleDbCommand oCmd = new OleDbCommand();
			try
			{
				// Reads VERSION_ID from the first row of tbl_version; an unopened file, no row or
				// any error gives 0, and the finally block closes the connection in every case.
				ret = 0;
				oconn = EquationUtility.EqnUtilitySingleton.OpenConnection(filename);
				if(oconn == null)
					return 0;
				oCmd.Connection= (OleDbConnection)oconn;
				oCmd.CommandText = "SELECT * FROM tbl_version";
				OleDbDataReader dr = oCmd.ExecuteReader();
				if (dr.Read()) {
					ret =(int) dr.GetInt32(dr.GetOrdinal("VERSION_ID"));
				}
				else
				{
					ret = 0;
				}
				dr.Close();
			}
			catch(Exception)
			{
				ret= 0;
			}
			finally
			{
				if(oCmd.Connection != null)
					oCmd.Connection.Close();
				oCmd.Dispose();
			}
			return ret;
		}

		private enumImportError ImportNewEquation(string filename)
		{
	
			// Loads an EQN database file: tbl_equ gives one pair per row, then each pair is filled
			// from tbl_equlist, tbl_uni and tbl_sun and checked against the local database for
			// duplicates and existing channels. The returned value is reassigned for each pair, so
			// it reflects the checks made on the last pair.
			FinalEquationList.Clear();
			OleDbCommand oCmd = new OleDbCommand();
			enumImportError retval = enumImportError.Succeed;
			try
			{
				int Version = 0;
				int i=0;
				bool retbool= false;
				String logger = "Invalid logger";
				int resolution = 0;
				// Version 2 or above means tbl_equ has an EQU_CHANNELUNIT column and that a
				// channel missing from the local database is not treated as an invalid file.
				Version = GetEquationFileVersion(filename);
				object oconn = EquationUtility.EqnUtilitySingleton.OpenConnection(filename); 
				if(oconn ==null)
					return enumImportError.InvalidFile;
				oCmd.Connection=(OleDbConnection)oconn;
				oCmd.CommandText = "SELECT * FROM tbl_equ";
				OleDbDataReader dr = oCmd.ExecuteReader();
				while(dr.Read())
				{
					
					FinalEquationElementPair aPair = new FinalEquationElementPair();
					aPair.FileType = enumEquationFileType.File_New_Equaiton;
					aPair.Version = Version;
					StruEquationInfo anEqu = aPair.NewEquation;
					FinalChannelElement aCh = aPair.ChannelElement;

					// Read data from Equation table
					anEqu.EqnChannelType = dr.GetInt32(dr.GetOrdinal("EQU_CHANNEL"));
					anEqu.EqnNumber = dr.GetInt32(dr.GetOrdinal("EQU_EQUATION"));
					anEqu.EqnGUID= dr.GetString(dr.GetOrdinal("EQU_EQUID"));
					string tempstr = dr.GetString(dr.GetOrdinal("EQU_LOGGERDESC"));
					// The file stores single quotes doubled, so "''" is turned back into "'".
					tempstr = tempstr.Replace("''","'");
					m_LoggerDesc = tempstr;
					// The combo texts are set from each row in turn, so the last row's logger and
					// channel descriptions remain.
					comboLogger.Text = tempstr;
					tempstr = dr.GetString(dr.GetOrdinal("EQU_CHANNELDESC"));
					tempstr = tempstr.Replace("''","'");
					m_ChDesc = tempstr;
					comboChannel.Text = tempstr;
					aCh.Description = m_ChDesc;
					if(aPair.Version >=2)
					{
						aCh.Unit = dr.GetInt32(dr.GetOrdinal("EQU_CHANNELUNIT"));
					}
					else
					{
						aCh.Unit =0;
					}
					
					aPair.ChannelElement = aCh;
					aPair.NewEquation = anEqu;
					FinalEquationList.Add(aPair);
					retbool = true;
				}
				dr.Close();
				// No rows in tbl_equ means nothing to import; the connection is closed and
				// InvalidFile returned.
				if(!retbool)
				{
					if(EquationUtility.EqnUtilitySingleton.PreferencesConnection.State != System.Data.ConnectionState.Closed)
					{
						oCmd.Connection.Close();
						oCmd.Dispose();
						EquationUtility.EqnUtilitySingleton.CloseConnection();
					}
					return enumImportError.InvalidFile;
				}
				// Read Data from table_equlist
				i=0;
				for(;i<FinalEquationList.Count;i++)
				{
					FinalEquationElementPair aPair = (FinalEquationElementPair)FinalEquationList[i];
					StruEquationInfo anEqu = aPair.NewEquation;
					// Each pair's source, description, unit and resolution come from tbl_equlist,
					// matched on the GUID as a parameter.
					oCmd.CommandText = "SELECT * FROM tbl_equlist WHERE EQULIST_ID=?";
					oCmd.Parameters.Clear();
					oCmd.Parameters.Add(new OleDbParameter("EQULIST_ID", anEqu.EqnGUID));
					dr = oCmd.ExecuteReader();
					if(dr.Read())
					{
						anEqu.EqnSource = dr.GetString(dr.GetOrdinal("EQULIST_SOURCE")).Replace("''","'");
						anEqu.EqnFactory = dr.GetBoolean(dr.GetOrdinal("EQULIST_FACTORY"));
						anEqu.EqnDescription = dr.GetString(dr.GetOrdinal("EQULIST_DESC"));
						anEqu.EqnUnitNumber = dr.GetInt32(dr.GetOrdinal("EQULIST_UNIT"));
						anEqu.LoggerResolution = dr.GetInt32(dr.GetOrdinal("EQULIST_RES"));
					}
					dr.Close();
					oCmd.Parameters.Clear();
					// Logger type follows from resolution: 12 gives type 2, 8 gives type 1,
					// anything else type 0.
					if(anEqu.LoggerResolution==12)
						anEqu.EqnLoggerType =2;
					else if(anEqu.LoggerResolution ==8)
						anEqu.EqnLoggerType =1;
					else
						anEqu.EqnLoggerType = 0;

					// Read in unit description;
					oCmd.CommandText = "SELECT * FROM tbl_uni WHERE tbl_uni.UNI_UNIT=" + anEqu.EqnUnitNumber;
					// Only the unit description is taken from tbl_uni; a missing row leaves it
					// unset.
					dr = oCmd.ExecuteReader();
					if(dr.Read())
					{
						anEqu.EqnUnitDescription = dr.GetString(dr.GetOrdinal("UNI_DESCRIPTION"));
					}
					dr.Close();
					aPair.SubUnitElement.SubUnitList.Clear();

					// Read from the table_sun
					if(anEqu.EqnUnitNumber>=1000)
					{
						// Sorting by subunit number makes the lowest numbered subunit the first
						// row, which becomes the equation's default subunit.
						oCmd.CommandText = "SELECT * FROM tbl_sun WHERE tbl_sun.SUN_UNIT=" + anEqu.EqnUnitNumber +  " ORDER BY tbl_sun.SUN_SUBUNIT ASC";
						
						dr = oCmd.ExecuteReader();
						int subIndex=0;
						while(dr.Read())
						{
							StruSubUnitInfo tempUnit = new StruSubUnitInfo();
							tempUnit.Unit = anEqu.EqnUnitNumber;
							tempUnit.UnitDescription = anEqu.EqnUnitDescription;
							
							if(subIndex==0) // load information into the default setting 
							{
								anEqu.DefSubUnit = dr.GetInt32(dr.GetOrdinal("SUN_SUBUNIT"));
								anEqu.DefSubUnitDescription= dr.GetString(dr.GetOrdinal("SUN_DESCRIPTION")).Replace("''","'");
								// Just replace single quotation mark here to a real one
								anEqu.DefSubUnitSymbol = dr.GetString(dr.GetOrdinal("SUN_SYMBOL")).Replace("''","'");
								anEqu.DefSubUnitScale = dr.GetDouble(dr.GetOrdinal("SUN_SCALE"));
								anEqu.DefSubUnitOffset = dr.GetDouble(dr.GetOrdinal("SUN_OFFSET"));

								tempUnit.SubUnit = anEqu.DefSubUnit;
								tempUnit.SubUnitDescription= anEqu.DefSubUnitDescription;
								tempUnit.SubUnitSymbol= anEqu.DefSubUnitSymbol;
								tempUnit.SubUnitScale= anEqu.DefSubUnitScale;
								tempUnit.SubUnitOffset=anEqu.DefSubUnitOffset;
							}
							else
							{
								tempUnit.SubUnit =dr.GetInt32(dr.GetOrdinal("SUN_SUBUNIT"));
								tempUnit.SubUnitDescription= dr.GetString(dr.GetOrdinal("SUN_DESCRIPTION")).Replace("''","'");
								tempUnit.SubUnitSymbol=dr.GetString(dr.GetOrdinal("SUN_SYMBOL"));
								tempUnit.SubUnitScale=dr.GetDouble(dr.GetOrdinal("SUN_SCALE"));
								tempUnit.SubUnitOffset = dr.GetDouble(dr.GetOrdinal("SUN_OFFSET"));
							}
							aPair.SubUnitElement.SubUnitList.Add(tempUnit);
							subIndex++;
						}
						dr.Close();

					}
					// if this is default unit, need to enumerate the existing unit, and find duplicates
					if(anEqu.EqnUnitNumber<1000)
					{
						// For a system unit (below 1000) the default subunit is the first entry of
						// the local list; if the local database returns none, indexing [0] throws
						// and the outer catch reports InvalidFile.
						StruSubUnitInfo defUnit=new StruSubUnitInfo();
						retbool = Preferences.PrefsSingleton.GetSubUnitListFromDB(anEqu.EqnUnitNumber,ref m_SysSubunitList);
						defUnit = (StruSubUnitInfo)m_SysSubunitList[0];
						anEqu.DefSubUnit = defUnit.SubUnit;
						anEqu.DefSubUnitDescription = defUnit.SubUnitDescription;
						anEqu.DefSubUnitOffset = defUnit.SubUnitOffset;
						anEqu.DefSubUnitScale=defUnit.SubUnitScale;
						anEqu.DefSubUnitSymbol = defUnit.SubUnitSymbol;
						aPair.SubUnitElement.IsDuplicate = false;
					}
					else // User defined
					{
						// A user unit counts as duplicated when the local database already has
						// subunits under the same unit number; the grid then shows it as
						// Duplicated.
						ArrayList tempSub= new ArrayList();
						if(!Preferences.PrefsSingleton.GetSubUnitListFromDB(anEqu.EqnUnitNumber,ref tempSub))
						{
							// Something wrong, no such unit anymore
							aPair.SubUnitElement.IsDuplicate = false;
						}
						else
						{
							if(tempSub.Count==0)
								aPair.SubUnitElement.IsDuplicate= false;
							else
								aPair.SubUnitElement.IsDuplicate= true;
						}
					}
					
					// Need this part to check Loggerresolution in DB, and also the compilation test
					retbool = Preferences.PrefsSingleton.GetLoggerInfo(anEqu.EqnLoggerType,ref logger, ref resolution);
					// When the logger type is unknown locally, a failure text and resolution 8 are
					// used in its place.
					if(!retbool)
					{
						// Something wrong 
						logger = EquationUtility.RM.GetString("ImportEqu_CompileFail", EquationUtility.CI);
						resolution = 8;
						retval = enumImportError.InvalidFile;
					}
					
					// Need to enum Equation 
					retbool = Preferences.PrefsSingleton.GetEquationInfoWithoutAxis(anEqu.EqnLoggerType,anEqu.EqnChannelType,anEqu.EqnNumber,ref m_DBEquInfo);
					// An equation with the same logger type, channel and number already in the
					// local database makes this a duplicate, and the local copy is kept for
					// Overwrite.
					if(retbool)
					{
						retval = enumImportError.DuplicateGUID;
						aPair.IsDuplicate = true;
						aPair.ExistEquation= m_DBEquInfo;
					}
					else
					{
						aPair.IsDuplicate = false;
						retval=enumImportError.Succeed;
					}
					int refCount = 0;
					// The logger variable is reused here to receive the channel description.
					aPair.ChannelExist = Preferences.PrefsSingleton.GetChannelInfo(anEqu.EqnChannelType, ref logger, ref refCount);
					// Older files cannot be imported without the channel already in the local
					// database.
					if(!aPair.ChannelExist && aPair.Version <2)
					{
						// Something wrong
						
						logger = EquationUtility.RM.GetString("ImportEqu_CompileFail", EquationUtility.CI);
						retval = enumImportError.InvalidFile;
					}
					logger =string.Format("{0} ( {1} )",anEqu.EqnChannelType, logger);
					// The resolution from the local logger record replaces the one read from the
					// file, and InitGrid uses it to pick reserved numbers.
					anEqu.LoggerResolution = resolution;
					// The combo is cleared for each pair, so only the last pair's logger entry
					// remains.
					comboLogger.Items.Clear();
					comboLogger.Items.Add(string.Format("{0} ( {1} )",anEqu.EqnLoggerType,logger));
					aPair.NewEquation = anEqu;
				}	
			}
			catch
			{
				// Any exception while reading turns the whole load into InvalidFile.
				retval = enumImportError.InvalidFile;
			}
			finally
			{
				// Closes the command's connection and the shared connection whenever the utility's
				// preferences connection is still open, on both success and failure.
				if(EquationUtility.EqnUtilitySingleton.PreferencesConnection.State != System.Data.ConnectionState.Closed)
				{
					oCmd.Connection.Close();
					oCmd.Dispose();
					EquationUtility.EqnUtilitySingleton.CloseConnection();
				}

			}
			return retval;
	
		}

		private bool AddOlympiaEquationToDB(FinalEquationElementPair pair)
		{
			try
			{
				// Writes one pair into the local database in three steps: unit, channel, equation.
				// The unit step can change EqnUnitNumber, so it runs before AddEquationToDB. It
				// returns false when adding the channel, deleting an overwritten equation or
				// adding the equation fails.
				StruEquationInfo anequ = pair.NewEquation;
				// ImportAsNew (not for EQU files) gives the equation a new GUID with the dashes
				// removed, 32 hex digits, and the number chosen in the grid column.
				if(pair.ImportEquOption == enumEquOption.ImportAsNew && pair.FileType!=enumEquationFileType.File_Old_Equation)
				{
					Guid g;

					g= Guid.NewGuid();
					anequ.EqnGUID = g.ToString();
					anequ.EqnGUID = anequ.EqnGUID.Replace("-","");
					anequ.EqnNumber = pair.NewGeneratedEquationNumber;
				}
				// Add each equation to equation database
				// The following logic has been changed: 
				// 1. user will only add a new unit if the new unit is different from any of the other sub units under the same unit
				// If the new unit is equal to the default subunit, do nothing
				// 2. Compare the default unit in the current equation with the list of sub units, if the same sub unit exist, take the existing unit and ignore the other settings
				// 3. In conclusion, when importing a new equation, 
				// the new unit will be added to the unit database only if it's different from the default subunit and all the other subunits under the same unit
				if(anequ.EqnUnitNumber>=1000 && pair.SubUnitElement.SubUnitList.Count >0)
				{
					// Only user units (1000 and up) are written; the first subunit in the list is
					// compared with the local subunit of the same unit and subunit number.
					StruUnitInfo tempUnit = new StruUnitInfo() ;
					StruSubUnitInfo tempSub = (StruSubUnitInfo)pair.SubUnitElement.SubUnitList[0];
					StruSubUnitInfo tempSubInDB = new StruSubUnitInfo();

					// Determine whether this new subunit could be merged with another existing sub unit
					if(Preferences.PrefsSingleton.GetSubUnitInfo(anequ.EqnUnitNumber, tempSub.SubUnit,ref tempSubInDB))
					{
						// Same numbers but a different scale, offset or symbol: the subunits go
						// under a new unit number, and the equation is pointed at it. When all
						// three match, nothing is added and the local unit is used.
						if(tempSub.SubUnitScale != tempSubInDB.SubUnitScale || tempSub.SubUnitOffset !=tempSubInDB.SubUnitOffset 
							||tempSub.SubUnitSymbol != tempSubInDB.SubUnitSymbol)
						{
							tempUnit.Unit = Preferences.PrefsSingleton.GetNextAvailableUnitNumber();
							// Modify the unit number for this new equation
							anequ.EqnUnitNumber = tempUnit.Unit;
							tempUnit.UnitDescription = tempSub.UnitDescription;
							Preferences.PrefsSingleton.AddUnitToDB(ref tempUnit,ref pair.SubUnitElement.SubUnitList);
						}
						
					}
					else
					{
						// The subunit is not in the local database, so the unit is added under its
						// original number together with the whole subunit list.
						tempUnit.Unit = tempSub.Unit;
						tempUnit.UnitDescription = tempSub.UnitDescription;
						Preferences.PrefsSingleton.AddUnitToDB(ref tempUnit,ref pair.SubUnitElement.SubUnitList);
					}
					
				}
				// A channel missing locally is created for non-EQU files, using the channel
				// description read from the file.
				if(!pair.ChannelExist && pair.FileType !=enumEquationFileType.File_Old_Equation)
				{
					if(!Preferences.PrefsSingleton.AddChannelToDB(anequ.EqnChannelType, m_ChDesc,pair.ChannelElement.Unit))
					{
						return false;
					}
				}
				if(pair.ImportEquOption != enumEquOption.UseExisting)
				{
					// Overwrite deletes the existing equation first; if that fails, the user is
					// warned and nothing is added.
					if(pair.ImportEquOption == enumEquOption.Overwrite && !Preferences.PrefsSingleton.DeleteEquation(pair.ExistEquation))
					{
						MessageBox.Show(this,EquationUtility.RM.GetString("DeleteEquFailure", EquationUtility.CI),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
						return false;
					}
					if(!Preferences.PrefsSingleton.AddEquationToDB(anequ))
						return false;
				}

			}
			catch(Exception e)
			{
				throw e;
			}
			return true;

		}
		public ArrayList GetFailedEquations()
		{
			// Collects the new equation of each pair whose compile test failed, in list order.
			ArrayList tempEquList = new ArrayList();
			for(int i=0;i<FinalEquationList.Count;i++)
			{
				FinalEquationElementPair aPair= (FinalEquationElementPair)FinalEquationList[i];
				if(!aPair.CompilePassed)
					tempEquList.Add(aPair.NewEquation);
			}
			return tempEquList;
		}

		public bool IsCompilationPassed()
		{
			// True when every pair passed its compile test, and also when the list is empty.
			for(int i=0;i<FinalEquationList.Count;i++)
			{
				FinalEquationElementPair aPair= (FinalEquationElementPair)FinalEquationList[i];
				if(!aPair.CompilePassed)
					return false;
			}
			return true;
		}

		private void ShowPage(enumPageIndex index)
		{
			// Shows only the panel for the requested page, docked to fill the centre, and sets the
			// Back, Next and Cancel buttons for it; an unknown page changes nothing.
			switch(index)
			{
				case enumPageIndex.PageLoadFile:
					panelConfirmation.Visible = false;
					panelEquationList.Visible = false;
					panelLgch.Visible = false;
					panelUnit.Visible = false;
					panelFinish.Visible= false;
					panelLoadFile.Visible = true;
					panelLoadFile.Dock = DockStyle.Fill;
					cmdBack.Enabled = false;
					cmdNext.Text =EquationUtility.RM.GetString("Next", EquationUtility.CI);
					break;
				case enumPageIndex.PageUnit:
					panelConfirmation.Visible = false;
					panelEquationList.Visible = false;
					panelLgch.Visible = false;
					panelUnit.Visible = true;
					panelUnit.Dock = DockStyle.Fill;
					panelFinish.Visible = false;
					panelLoadFile.Visible= false;
					cmdBack.Enabled = true;
					cmdNext.Text =EquationUtility.RM.GetString("Next", EquationUtility.CI);
					// Next on the unit page needs a system subunit when system unit is chosen; a
					// new unit can always continue, because blanks are checked when Next is
					// pressed.
					if(radioSysUnit.Checked)
						cmdNext.Enabled = (comboBoxSysSubunit.SelectedIndex>=0);
					else
						cmdNext.Enabled=true;
					break;
				case enumPageIndex.PageLgch:
					panelConfirmation.Visible = false;
					panelEquationList.Visible = false;
					panelLoadFile.Visible = false;
					panelFinish.Visible= false;
					cmdBack.Enabled = true;
					panelUnit.Visible = false;
					cmdNext.Text =EquationUtility.RM.GetString("Next", EquationUtility.CI);
					panelLgch.Visible = true;
					panelLgch.Dock = DockStyle.Fill;
					// Next on the logger page needs both a logger and a channel selection.
					if(comboLogger.SelectedIndex ==-1 || comboChannel.SelectedIndex==-1)
						cmdNext.Enabled = false;
					else
						cmdNext.Enabled = true;
					break;
				case enumPageIndex.PageFinish:
					panelConfirmation.Visible = false;
					panelEquationList.Visible = false;
					panelLoadFile.Visible = false;
					panelLgch.Visible= false;
					panelFinish.Visible = true;
					panelFinish.Dock = DockStyle.Fill;
					panelUnit.Visible = false;
					cmdBack.Enabled = false;
					cmdNext.Text =EquationUtility.RM.GetString("Finish", EquationUtility.CI);
					// On the finish page Next reads Finish and carries DialogResult.OK, so the
					// final click closes the dialog with OK; Back and Cancel are disabled.
					cmdNext.DialogResult = DialogResult.OK;
					cmdCancel.Enabled =false;

					break;
				case enumPageIndex.PageEquationList:
					panelConfirmation.Visible = false;
					panelEquationList.Visible = true;
					panelEquationList.Dock = DockStyle.Fill;
					panelLoadFile.Visible = false;
					panelLgch.Visible = false;
					panelFinish.Visible= false;
					panelUnit.Visible = false;
					cmdBack.Enabled = true;
					cmdNext.Text =EquationUtility.RM.GetString("Next", EquationUtility.CI);
					cmdCancel.Enabled = true;
					break;
				case enumPageIndex.PageConfirmation:
					panelConfirmation.Visible = true;
					panelConfirmation.Dock = DockStyle.Fill;
					panelEquationList.Visible = false;
					panelLoadFile.Visible = false;
					panelLgch.Visible = false;
					panelFinish.Visible = false;
					panelUnit.Visible = false;
					cmdBack.Enabled = true;
					// The Next button reads "Import >" because pressing it here performs the
					// database writes.
					cmdNext.Text = EquationUtility.RM.GetString("ImportEqu_Import", EquationUtility.CI)+" >";
					cmdCancel.Enabled=true;
					break;
				default:
					return;
			}
		}
		private void ConfigureHelp()
		{
			try
			{
				// Help file path is the help folder plus the localized file name in the current
				// thread culture; any failure is ignored so the wizard still opens without help.
				helpProvider.HelpNamespace = ACR.PRIVONO.TRPublic.Preferences.PathToHelpFiles()+ EquationUtility.RM.GetString("HelpFile"
					,Thread.CurrentThread.CurrentCulture);
			}
			catch(System.Exception)
			{
			}
		}
		private bool ImportEquationFromDLF(string filename)
		{
	
			// Loads a DLF database file through several passes over FinalEquationList: equations,
			// channels, axes and units, loggers, extra subunits, then local duplicate checks. It
			// returns true only when all passes complete, and false for version 1.00 or lower, an
			// empty file or any exception.
			FinalEquationList.Clear();
			OleDbCommand oCmd = new OleDbCommand();
			bool retbool = false;
			// With no TBL_Information row, the version stays 1.00 and the file is rejected.
			float old_version = 1.00f;
			try
			{
				int i=0;
				object oconn = EquationUtility.EqnUtilitySingleton.OpenConnection(filename); 
				if(oconn ==null)
					return false;
				oCmd.Connection=(OleDbConnection)oconn;
				
				oCmd.CommandText = "Select * from TBL_Information";
				OleDbDataReader dr = oCmd.ExecuteReader();
				if(dr.Read())
				{
					old_version =dr.GetFloat(dr.GetOrdinal("INF_Version"));
				}
				dr.Close();
				if(old_version>1.00)
				{
					// Read from TBL_Equation
					oCmd.CommandText = "SELECT * FROM TBL_Equations INNER JOIN tbl_equ ON TBL_Equations.EQU_GUID=tbl_equ.EQU_EQUID";
					dr = oCmd.ExecuteReader();
					while(dr.Read())
					{
						FinalEquationElementPair aPair = new FinalEquationElementPair();
						StruEquationInfo anEqu = new StruEquationInfo();
						aPair.FileType = enumEquationFileType.File_DLF;
						FinalChannelElement aCh = new FinalChannelElement();
						// EQU_Source is compressed binary; it is read through a C1ZStreamReader
						// and a StreamReader to get the equation text.
						System.IO.MemoryStream m = new System.IO.MemoryStream( (byte[])dr.GetValue(dr.GetOrdinal("EQU_Source")));
						C1.C1Zip.C1ZStreamReader zr = new C1.C1Zip.C1ZStreamReader(m);
						System.IO.StreamReader srsource = new System.IO.StreamReader(zr);
						anEqu.EqnSource = srsource.ReadToEnd();
						anEqu.EqnFactory = false;
						anEqu.EqnDescription = dr.GetString(dr.GetOrdinal("EQU_Description"));
						anEqu.EqnGUID = dr.GetString(dr.GetOrdinal("EQU_GUID"));
						// -1 marks a pair that no channel row has given an axis yet; the subunit
						// pass below relies on this.
						aPair.AxisNumber=-1;
						anEqu.EqnUnitNumber = dr.GetInt32(dr.GetOrdinal("EQU_Unit"));
						anEqu.LoggerResolution = dr.GetInt32(dr.GetOrdinal("EQU_Resolution"));
						anEqu.EqnNumber = dr.GetInt32(dr.GetOrdinal("EQU_EQUATION"));
						anEqu.EqnChannelType =dr.GetInt32(dr.GetOrdinal("EQU_CHANNEL"));
						aCh.Description = dr.GetString(dr.GetOrdinal("EQU_CHDESC"));
						aCh.ID = dr.GetInt32(dr.GetOrdinal("EQU_CHANNEL"));
						aPair.ChannelElement= aCh;
						aPair.NewEquation = anEqu;
						FinalEquationList.Add(aPair);
					}
					dr.Close();

					// Read from TBL_CHannels
					if(FinalEquationList.Count>0)
					{
						// Each channel row is matched to a pair by GUID and overrides its number,
						// channel type, description and axis; rows come in logger number order, so
						// a later row for the same GUID wins.
						oCmd.CommandText = "SELECT * FROM TBL_Channels INNER JOIN TBL_Equations ON TBL_Equations.EQU_GUID=TBL_Channels.CHA_EquationGUID ORDER BY TBL_Channels.CHA_LoggerNumber ASC";
						dr = oCmd.ExecuteReader();
						while(dr.Read())
						{
							string equguid = dr.GetString(dr.GetOrdinal("EQU_GUID"));
							int j=0;
							// A GUID that matches no pair leaves j equal to Count, the list index
							// then throws, and the catch makes the load fail.
							for(j=0;j<FinalEquationList.Count;j++)
							{
								FinalEquationElementPair anPair = (FinalEquationElementPair)FinalEquationList[j];
								if(anPair.NewEquation.EqnGUID ==equguid)
									break;
							}
							FinalChannelElement aCh = ((FinalEquationElementPair)FinalEquationList[j]).ChannelElement;
							StruEquationInfo anEqu = ((FinalEquationElementPair)FinalEquationList[j]).NewEquation;
							((FinalEquationElementPair)FinalEquationList[j]).AxisNumber = dr.GetInt16(dr.GetOrdinal("CHA_Axis"));
							anEqu.EqnNumber = dr.GetInt32(dr.GetOrdinal("CHA_Equation"));
							anEqu.EqnChannelType = dr.GetInt32(dr.GetOrdinal("CHA_Type"));
							aCh.Description = dr.GetString(dr.GetOrdinal("CHA_Description"));
							aCh.ID = anEqu.EqnChannelType;
							((FinalEquationElementPair)FinalEquationList[j]).ChannelElement =aCh;
							((FinalEquationElementPair)FinalEquationList[j]).NewEquation = anEqu;
						}
						dr.Close();	

						// Read from TBL_Axes
						i=0;
						for(;i<FinalEquationList.Count;i++)
						{
							StruSubUnitInfo tempSub = new StruSubUnitInfo();
							StruEquationInfo anEqu = new StruEquationInfo();
							FinalSubUnitElement subElement = new FinalSubUnitElement();
							FinalChannelElement aCh = new FinalChannelElement();
							anEqu= ((FinalEquationElementPair)FinalEquationList[i]).NewEquation;
							subElement = ((FinalEquationElementPair)FinalEquationList[i]).SubUnitElement;
							aCh =((FinalEquationElementPair)FinalEquationList[i]).ChannelElement;
							// The axis row gives the unit and the axis subunit with its symbol,
							// scale and offset.
							oCmd.CommandText = "SELECT * FROM TBL_Axes WHERE TBL_Axes.AXS_Number=" + ((FinalEquationElementPair)FinalEquationList[i]).AxisNumber;
							dr = oCmd.ExecuteReader();
							if(dr.Read())
							{
								anEqu.EqnUnitNumber = dr.GetInt32(dr.GetOrdinal("AXS_UnitNumber"));
								tempSub.Unit = anEqu.EqnUnitNumber;
								tempSub.UnitDescription = dr.GetString(dr.GetOrdinal("AXS_UnitName"));
								// An empty unit name becomes a single space, and an empty subunit
								// name falls back to the unit name.
								if(tempSub.UnitDescription.Length == 0)
									tempSub.UnitDescription = " ";
								tempSub.SubUnit = dr.GetInt32(dr.GetOrdinal("AXS_SubUnitNumber"));
								tempSub.SubUnitSymbol=dr.GetString(dr.GetOrdinal("AXS_SubUnitSymbol"));
								tempSub.SubUnitDescription=dr.GetString(dr.GetOrdinal("AXS_SubUnitName"));
								if(tempSub.SubUnitDescription.Length==0)
									tempSub.SubUnitDescription=tempSub.UnitDescription;
								tempSub.SubUnitScale=dr.GetDouble(dr.GetOrdinal("AXS_SubUnitScale"));
								tempSub.SubUnitOffset=dr.GetDouble(dr.GetOrdinal("AXS_SubUnitOffset"));
								aCh.Unit=tempSub.Unit;
								((FinalEquationElementPair)FinalEquationList[i]).NewEquation = anEqu;
								((FinalEquationElementPair)FinalEquationList[i]).ChannelElement = aCh;

								dr.Close();
								// For a user unit, the axis subunit goes first, followed by the
								// other subunits of that unit in the file; list[0] is therefore
								// the subunit AddOlympiaEquationToDB compares.
								if(tempSub.Unit >=1000) // If this is a user defined unit, enumerate all subunit
								{
									subElement.SubUnitList.Add(tempSub);
									oCmd.CommandText = "SELECT * FROM tbl_sun WHERE tbl_sun.SUN_UNIT=" + tempSub.Unit;
									dr = oCmd.ExecuteReader();
									while(dr.Read())
									{
										StruSubUnitInfo tempSub1 = new StruSubUnitInfo();
										tempSub1.Unit = dr.GetInt32(dr.GetOrdinal("SUN_UNIT"));
										tempSub1.SubUnit =dr.GetInt32(dr.GetOrdinal("SUN_SUBUNIT"));
										tempSub1.SubUnitDescription= dr.GetString(dr.GetOrdinal("SUN_DESCRIPTION"));
										tempSub1.SubUnitSymbol=dr.GetString(dr.GetOrdinal("SUN_SYMBOL"));
										tempSub1.SubUnitScale=dr.GetDouble(dr.GetOrdinal("SUN_SCALE"));
										tempSub1.SubUnitOffset = dr.GetDouble(dr.GetOrdinal("SUN_OFFSET"));
										tempSub1.UnitDescription = tempSub.UnitDescription;
										
										if(tempSub.SubUnit !=tempSub1.SubUnit)
											subElement.SubUnitList.Add(tempSub1);
									}
									dr.Close();
								}
								else // only had the default subunit
								{
									subElement.SubUnitList.Add(tempSub);
								}

								((FinalEquationElementPair)FinalEquationList[i]).SubUnitElement = subElement;
							}
							else
							{
								dr.Close();
							}

						}
						
						// Read from TBL_Loggers
						i=0;
						for(;i<FinalEquationList.Count;i++)
						{
							// Logger rows are matched to pairs by position: pair i takes LOG_Type
							// from the row whose LOG_Number is i.
							oCmd.CommandText = "SELECT * FROM TBL_Loggers WHERE TBL_Loggers.LOG_Number=" + i;
							dr = oCmd.ExecuteReader();
							if(dr.Read())
							{
								StruEquationInfo anEqu = ((FinalEquationElementPair)FinalEquationList[i]).NewEquation;
							
								anEqu.EqnLoggerType= dr.GetInt32(dr.GetOrdinal("LOG_Type"));
								((FinalEquationElementPair)FinalEquationList[i]).NewEquation =anEqu;
							}
							dr.Close();
						}
						
						// Read from tbl_sun
						i=0;
						for(;i<FinalEquationList.Count;i++)
						{
							FinalSubUnitElement subElement = ((FinalEquationElementPair)FinalEquationList[i]).SubUnitElement;
							// Pairs that no channel row gave an axis take all subunits of their
							// user unit straight from the file's tbl_sun.
							if(((FinalEquationElementPair)FinalEquationList[i]).AxisNumber==-1) // default unit from equ file
							{
								// We need enumerate all subunits, comparing the default downloaded subunit to the local subunits
								if(((FinalEquationElementPair)FinalEquationList[i]).NewEquation.EqnUnitNumber>=1000) // user defined units
								{
									oCmd.CommandText = "SELECT * FROM tbl_sun WHERE tbl_sun.SUN_UNIT=" + ((FinalEquationElementPair)FinalEquationList[i]).NewEquation.EqnUnitNumber;
									dr = oCmd.ExecuteReader();
									while(dr.Read())
									{
										StruSubUnitInfo tempSub1 = new StruSubUnitInfo();
										tempSub1.Unit= dr.GetInt32(dr.GetOrdinal("SUN_UNIT"));
										tempSub1.SubUnit =dr.GetInt32(dr.GetOrdinal("SUN_SUBUNIT"));
										tempSub1.SubUnitDescription= dr.GetString(dr.GetOrdinal("SUN_DESCRIPTION"));
										tempSub1.SubUnitSymbol=dr.GetString(dr.GetOrdinal("SUN_SYMBOL"));
										tempSub1.SubUnitScale=dr.GetDouble(dr.GetOrdinal("SUN_SCALE"));
										tempSub1.SubUnitOffset = dr.GetDouble(dr.GetOrdinal("SUN_OFFSET"));
										subElement.SubUnitList.Add(tempSub1);
									}
									dr.Close();
									((FinalEquationElementPair)FinalEquationList[i]).SubUnitElement = subElement;
								}
							}

						}

						// Verify all reference information
						i=0;
						bool localdup = false;
						for(;i<FinalEquationList.Count;i++)
						{
							StruEquationInfo anEqu = ((FinalEquationElementPair)FinalEquationList[i]).NewEquation;
							StruEquationInfo dbEqu = new StruEquationInfo();
							FinalChannelElement aCh = ((FinalEquationElementPair)FinalEquationList[i]).ChannelElement;
							FinalSubUnitElement subElement = ((FinalEquationElementPair)FinalEquationList[i]).SubUnitElement;
							// DLF duplicates are found by GUID in the local database, unlike EQN
							// files, which match logger type, channel and number.
							retbool = Preferences.PrefsSingleton.GetEquationSource(anEqu.EqnGUID, ref dbEqu);
							if(retbool)
							{
								((FinalEquationElementPair)FinalEquationList[i]).IsDuplicate = true;
								((FinalEquationElementPair)FinalEquationList[i]).ExistEquation = dbEqu;
							}
							else
							{
								((FinalEquationElementPair)FinalEquationList[i]).IsDuplicate = false;
							}
							((FinalEquationElementPair)FinalEquationList[i]).ChannelExist= Preferences.PrefsSingleton.GetChannelInfo(aCh.ID,ref aCh.Description ,ref aCh.Unit);
							((FinalEquationElementPair)FinalEquationList[i]).ChannelElement = aCh;
							// The subunit is marked duplicated only for a user unit that already
							// has subunits in the local database.
							if(((FinalEquationElementPair)FinalEquationList[i]).SubUnitElement.SubUnitList.Count >0)
							{
								
								StruSubUnitInfo aSub = (StruSubUnitInfo)subElement.SubUnitList[0];
								if(aSub.Unit < 1000 )
								{
									localdup = false;
								}
								else
								{
									ArrayList templist = new ArrayList();
									if(!Preferences.PrefsSingleton.GetSubUnitListFromDB(aSub.Unit,ref templist))
									{
										localdup = false;
									}
									else
									{
										if(templist.Count==0)
										{
											localdup = false;
										}
										else
										{
											localdup = true;
										}
									}

								}

							}
							else
							{
								localdup = false;
							}
							subElement.IsDuplicate = localdup;
							((FinalEquationElementPair)FinalEquationList[i]).SubUnitElement = subElement;
						}
						retbool = true;
					}
					else
					{
						retbool = false;
					}
				}
				else
				{
					retbool = false;
				}
				
			}
			catch
			{

				retbool = false;
			}
			finally
			{
				if(EquationUtility.EqnUtilitySingleton.PreferencesConnection.State != System.Data.ConnectionState.Closed)
				{
					oCmd.Connection.Close();
					oCmd.Dispose();
					EquationUtility.EqnUtilitySingleton.CloseConnection();
				}

			}
			return retbool;
	
		}
		private void SetFileExtensionFromText(string aaFilename)
		{
			try
			{
				Int32 iStringLen = 0;
				iStringLen = aaFilename.Length;
				// Keeps the last three characters upper-cased, so "data.eqn" gives "EQN"; a name
				// shorter than three characters throws, the error is reported, and the previous
				// extension stays.
				m_FileExtension = aaFilename.Substring(iStringLen - 3,3).ToUpper();
			}
			catch(Exception Excep)
			{
				if(Preferences.PrefsSingleton != null)
				{
					Preferences.PrefsSingleton.PromptErrorMsg(Excep,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,
						OutputKey.DEBUG,true,false);
				}
			}
		}


		private void BrowseForFile(string aaFilename)
		{
			try
			{
				string equstr = EquationUtility.RM.GetString("TRFile", EquationUtility.CI);
				string equtstr = EquationUtility.RM.GetString("TRSFile", EquationUtility.CI);
				string dlfstr = EquationUtility.RM.GetString("DLFFile", EquationUtility.CI);
				string allstr = EquationUtility.RM.GetString("AllEquations", EquationUtility.CI);
				bool retbool;
				// Next is disabled first and enabled again only after a file loads, so a failed
				// load keeps the user on this page.
				cmdNext.Enabled =false;
				// A given name is used directly and also becomes the dialog's start folder and
				// file name; otherwise the open dialog is shown.
				if(aaFilename!=null && aaFilename.Length >0)
				{
					Preferences.PrefsSingleton.IsCurrentDirectoryUsed = true;
					openFileDialog1.InitialDirectory = openFileDialog1.FileName = textFilename.Text = aaFilename;
				}
				else
				{
					// The first browse starts in the data folder; the flag then stays set, so
					// later dialogs keep their own folder.
					if(!Preferences.PrefsSingleton.IsCurrentDirectoryUsed)
					{
						Preferences.PrefsSingleton.IsCurrentDirectoryUsed = true;
						openFileDialog1.InitialDirectory =  Preferences.PrefsSingleton.DataFolder;
					}

					// The first filter entry covers both .equ and .eqn; .dlf files need the fourth
					// entry.
					openFileDialog1.Filter = string.Format("{0} (*.equ & *.eqn)|*.equ;*.eqn|{1} (*.equ)|*.equ|{2} (*.eqn)|*.eqn|{3} (*.dlf)|*.dlf",allstr,equstr,equtstr,dlfstr);
					if (openFileDialog1.ShowDialog(this)== DialogResult.OK)
					{
						textFilename.Text =openFileDialog1.FileName;
					}
				}
				if(textFilename.Text.Trim().Length>0)
				{
					if(textFilename.Text.Trim() =="")
						return;
					this.Cursor = Cursors.WaitCursor;
					SetFileExtensionFromText(textFilename.Text);
					// A fresh unit number is fetched on every load, for a custom unit created on
					// the unit page.
					m_NextAvailableUnitNumber = Preferences.PrefsSingleton.GetNextAvailableUnitNumber();
					// Need to do loading


					if(m_FileExtension == "EQU")
					{
						// An EQU file gives a single pair holding the raw text as OldEquation; the
						// header supplies description, number and unit symbol before the logger
						// page is prepared.
						string oldequcontent = "";
						m_CurEquationPair=0;
						if(!LoadTrendReaderEquFile(textFilename.Text,ref oldequcontent))
						{
							MessageBox.Show(this,EquationUtility.RM.GetString("ImportEqu_LoadFileError", EquationUtility.CI),
								this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
						else
						{
							FinalEquationList.Clear();
							FinalEquationElementPair aPair = new FinalEquationElementPair();
							StruEquationInfo aEquInfo = new StruEquationInfo();
							aEquInfo.EqnSource = oldequcontent;
							aPair.OldEquation = aEquInfo;
							aPair.FileType = enumEquationFileType.File_Old_Equation;
							FinalEquationList.Add(aPair);
							// The unit text from the header is stored as DefSubUnitSymbol, which
							// the unit page later matches against subunit symbols.
							if(ParseOldEquationHeader(aEquInfo.EqnSource,ref aEquInfo.EqnDescription,ref aEquInfo.EqnNumber,ref aEquInfo.DefSubUnitSymbol))
							{
								((FinalEquationElementPair)FinalEquationList[0]).OldEquation = aEquInfo;
								LoadLoggerChannel(aEquInfo.EqnNumber);
								
								cmdNext.Enabled = true;
							}
							else
							{
								MessageBox.Show(this,EquationUtility.RM.GetString("ImportEqu_ParseError", EquationUtility.CI),
								this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
							}
						}
					}
					else if(m_FileExtension == "DLF")
					{
						m_CurEquationPair = 0;
						retbool= ImportEquationFromDLF(textFilename.Text);
						if(!retbool)
						{
							MessageBox.Show(this,EquationUtility.RM.GetString("ImportEqu_LoadFileError", EquationUtility.CI),
								this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
						else
						{
							// Execute Complation test
							for(int i=0;i<FinalEquationList.Count;i++)
							{
								((FinalEquationElementPair)FinalEquationList[i]).CompilePassed = EquationTemplate.TestEquation(((FinalEquationElementPair)FinalEquationList[i]).NewEquation,false);
							}
							// After the DLF load, every pair is compile tested before the grid is
							// built, so the grid can show Passed or Failed.
							InitGrid();
							cmdNext.Enabled=true;
						}
					}
					else // should be EQN here
					{
						// Every extension other than EQU and DLF is read as an EQN database; Next
						// only moves on when the extension really is EQN.
						m_CurEquationPair = 0;
						m_NewEquImportReturn = ImportNewEquation(textFilename.Text);
						if(m_NewEquImportReturn == enumImportError.InvalidFile)
						{
							MessageBox.Show(this,EquationUtility.RM.GetString("ImportEqu_LoadFileError", EquationUtility.CI),
								this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
						else
						{
							// Execute Complation test
							for(int i=0;i<FinalEquationList.Count;i++)
							{
								((FinalEquationElementPair)FinalEquationList[i]).CompilePassed = EquationTemplate.TestEquation(((FinalEquationElementPair)FinalEquationList[i]).NewEquation,false);
							}
							InitGrid();
							cmdNext.Enabled=true;
						}
					}
					this.Cursor = Cursors.Default;
				}
			}
			catch(Exception Excep)
			{
				if(Preferences.PrefsSingleton != null)
				{
					Preferences.PrefsSingleton.PromptErrorMsg(Excep,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,
						OutputKey.DEBUG,true,false);
				}
			}
		}
		/// <summary>
		/// Load
		/// </summary>
		private void NewImportEquWizard_Load(object sender, System.EventArgs e)
		{
			// Set up the help topic we're going to use
			helpProvider.SetHelpKeyword (this, "/importequationwizard.htm");
			// Help for the whole form opens the wizard's topic in the help file set by
			// ConfigureHelp.
			helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
			// Sets up the first page, loads the unit list, localized texts and the option styles,
			// and only then loads a file passed to the constructor, because the grid styles must
			// exist before InitGrid uses them.
			m_CurEquationPair = 0;
			panelLoadFile.Dock = DockStyle.Fill;
			panelFinish.Dock = DockStyle.Fill;
			panelUnit.Dock = DockStyle.Fill;
			panelLgch.Dock = DockStyle.Fill;
			// set default visibility
			panelLoadFile.Visible = true;
			panelFinish.Visible= false;
			panelUnit.Visible = false;
			panelLgch.Visible= false;
			cmdNext.Enabled = false;
			m_SysUnitList.Clear();
			// The unit list is read once per dialog and reused every time the logger page moves
			// on.
			Preferences.PrefsSingleton.GetUnitListFromDB(ref m_SysUnitList);

			// Load Resources
			LoadResources();
			m_CurPage = enumPageIndex.PageLoadFile;
			m_MaxUnitIndex = 0;
			// Checking the system unit option triggers radioSysUnit_CheckedChanged, which disables
			// the new-unit fields.
			radioSysUnit.Checked = true;
			radioSysUnit.Checked= true;
			// Initialize HashTable for Styles
			m_HashTableMapEquOption.Add(enumEquOption.Overwrite,EquationUtility.RM.GetString("ImportEqu_Overwrite", EquationUtility.CI));
			m_HashTableMapEquOption.Add(enumEquOption.ImportAsNew,EquationUtility.RM.GetString("ImportEqu_ImportAsNew", EquationUtility.CI));
			m_HashTableMapEquOption.Add(enumEquOption.UseExisting,EquationUtility.RM.GetString("ImportEqu_UseExisting", EquationUtility.CI));

			m_HashTableMapNAOption.Add(enumNAOption.NA,EquationUtility.RM.GetString("NA", EquationUtility.CI));
			// Slot 0 holds the first page without advancing the index; the first Next writes the
			// same page there again and moves the index to 1.
			m_PrePages[m_PrePageIndex] = m_CurPage;

			// Both styles are added to gridEquList's style collection; InitGrid assigns one of
			// them to each row's option cell.
			m_CellStyleEquOption = gridEquList.Styles.Add("CellStyleEquOption");
			m_CellStyleEquOption.DataType = typeof(enumEquOption);
			m_CellStyleEquOption.DataMap = m_HashTableMapEquOption;
			m_CellStyleNAOption = gridEquList.Styles.Add("CellStyleNAOption");
			m_CellStyleNAOption.DataType = typeof(enumNAOption);
			m_CellStyleNAOption.DataMap = m_HashTableMapNAOption;
			ShowPage(m_CurPage);
			// A file passed to the constructor is loaded through BrowseForFile without showing the
			// open dialog.
			if(m_importfile !="")
			{
				this.textFilename.Text = m_importfile;
				this.cmdNext_Click(null,null);
				BrowseForFile(m_importfile);
			}
		}
		private void cmdBrowse_Click(object sender, System.EventArgs e)
		{
			// A null name makes BrowseForFile show the open dialog.
			BrowseForFile(null);
		}

		private void cmdNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Drives the wizard: each branch validates the current page, pushes it onto
				// m_PrePages, picks the next page and ends with ShowPage. A failed check returns
				// early and leaves the page as it is, and any exception is reported through
				// PromptErrorMsg.
				if(m_CurPage == enumPageIndex.PageFinish)
				{
					Close();
				}
				else
				{
					if(m_CurPage == enumPageIndex.PageLoadFile)
					{
						enumPageIndex oldindex = m_CurPage;
						// EQU files go to logger and channel selection; DLF and EQN files go
						// straight to the equation list that BrowseForFile already filled.
						if(m_FileExtension =="EQU")
						{
							m_CurPage = enumPageIndex.PageLgch;
						}
						else if(m_FileExtension == "DLF")
						{
							m_CurPage = enumPageIndex.PageEquationList;
						}
						else if(m_FileExtension == "EQN")
						{
							m_CurPage = enumPageIndex.PageEquationList;
						}
						else
						{
							// should not happen
							return;
						}
						m_PrePages[m_PrePageIndex++] = oldindex;
					}
					else if (m_CurPage == enumPageIndex.PageLgch)
					{
						FinalEquationElementPair pair = (FinalEquationElementPair)FinalEquationList[0];
						StruEquationInfo oldequ = pair.OldEquation;
						StruEquationInfo newequ = pair.NewEquation;
						
						// Check Eequationnumber
						for(int i=0;i<this.textEqu.Text.Length;i++)
						{
							// Only digits are allowed; an empty box passes this loop, the later
							// Parse calls then throw, and the outer catch reports the error.
							if(textEqu.Text[i] < '0' || textEqu.Text[i] >'9')
							{
								MessageBox.Show(this,EquationUtility.RM.GetString("ImportEqu_EquBeNumber", EquationUtility.CI),this.Text,
									MessageBoxButtons.OK,MessageBoxIcon.Warning);
								return;

							}
						}
						for(int i=0;i<m_equlist.Count;i++)
						{
							// The typed number must not already be used for the chosen logger and
							// channel; a number above 65535 makes UInt16.Parse throw, which the
							// catch reports.
							if(UInt16.Parse(textEqu.Text)==(int)m_equlist[i])
							{
								MessageBox.Show(this,EquationUtility.RM.GetString("ImportEqu_Duplicate", EquationUtility.CI),this.Text,
									MessageBoxButtons.OK,MessageBoxIcon.Warning);
								this.textEqu.Enabled= true;
								return;
							}
						}
						newequ.EqnNumber = Int32.Parse(textEqu.Text);
						// The 12-to-8 bit conversion is only considered for logger type 2, and
						// only added when Is12BitValue finds no existing conversion or equation
						// call.
						bool needConversion = true;
						if(pair.NewEquation.EqnLoggerType==2)
						{
							needConversion = this.Is12BitValue(oldequ.EqnSource);
						}
						else
							needConversion=false;
						// On a parse error the pair keeps the partly filled equation and the user
						// stays on this page.
						if(!ParseOldEquation(oldequ.EqnSource,ref newequ.EqnSource))
						{
							((FinalEquationElementPair)FinalEquationList[0]).NewEquation = newequ;
							MessageBox.Show(this,EquationUtility.RM.GetString("ImportEqu_ParseError", EquationUtility.CI),
								this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
							return;
						}
						ParseOldEquationVariable(ref newequ.EqnSource,needConversion);
						int unitmatched = -1;
					
						// The subunit list and the subunit description box share one position on
						// the new-unit panel; the EQU path shows the description box.
						listUserSubunit.Visible=false;
						textUserSubunitDescription.Visible =true;
						this.textUserSubunitSymbol.Text = oldequ.DefSubUnitSymbol;
						
						// Clear and Enum all avaialable units from DB
						m_AvailableUnitList.Clear();
						// Units whose subunit symbol equals the header's unit symbol are
						// candidates for preselection.
						Preferences.PrefsSingleton.GetUnitListFromUnitSymbol(oldequ.DefSubUnitSymbol,ref m_AvailableUnitList);
					
						// Enum all existing user units and determine duplicates
						comboBoxSysUnitList.Items.Clear();
						StruUnitInfo aUnit=new StruUnitInfo();
						// Fills the unit combo and remembers the first system unit whose number
						// equals the first candidate, while tracking the largest unit number.
						for(int i=0;i<m_SysUnitList.Count;i++)
						{
							aUnit = (StruUnitInfo)m_SysUnitList[i];
							comboBoxSysUnitList.Items.Add(aUnit.UnitDescription);
							if(m_AvailableUnitList.Count>0)
							{
								if(unitmatched ==-1)
								{
									StruUnitInfo tempUnit= new StruUnitInfo();
									tempUnit = (StruUnitInfo)m_AvailableUnitList[0];
									if(tempUnit.Unit==aUnit.Unit)
										unitmatched = i;
								}
							}

							// Determine the max unit index in the database;
							if(m_MaxUnitIndex<aUnit.Unit)
								m_MaxUnitIndex = aUnit.Unit;
							
						}
						newequ.EqnUnitNumber= m_MaxUnitIndex +1;
						// If fail to find equals existing subunit and user has chosen a different unit and subunit combo
						if(unitmatched == -1 && m_CopyOldEquUserSelUnit!=-1)
						{
							// Going Back and Next again with no matching unit restores the unit
							// and subunit the user had picked.
							comboBoxSysUnitList.SelectedIndex = m_CopyOldEquUserSelUnit;
							comboBoxSysSubunit.SelectedIndex = m_CopyOldEquUserSelSubunit;
							cmdNext.Enabled = (comboBoxSysSubunit.SelectedIndex==-1)?false:true;
							m_PrePages[m_PrePageIndex++] = m_CurPage;
							m_CurPage = enumPageIndex.PageUnit;
						}
						else
						{
							if(unitmatched ==-1)
							{
								cmdNext.Enabled = false;
								textSysSubunitSymbol.Text ="";
								textSysSubunitScale.Text = "";
								textSysSubunitOffset.Text ="";
							}
							else
							{
								cmdNext.Enabled = true;
							}
							// Setting the unit index fires
							// comboBoxSysUnitList_SelectedIndexChanged, which fills the subunit
							// combo and preselects the subunit with the header's symbol; -1 leaves
							// it empty.
							comboBoxSysUnitList.SelectedIndex = unitmatched;
							m_PrePages[m_PrePageIndex++] = m_CurPage;
							m_CurPage = enumPageIndex.PageUnit;
						}
						((FinalEquationElementPair)FinalEquationList[0]).NewEquation= newequ;
						((FinalEquationElementPair)FinalEquationList[0]).NewSourceCodeIntact = newequ.EqnSource;
						((FinalEquationElementPair)FinalEquationList[0]).OldEquation = oldequ;
					}
					else if(m_CurPage ==enumPageIndex.PageUnit)
					{
						// The unit page only changes data for EQU pairs; for other pairs Next just
						// shows the same page again.
						if(((FinalEquationElementPair)FinalEquationList[m_CurEquationPair]).FileType ==enumEquationFileType.File_Old_Equation)
						{
							FinalEquationElementPair pair=((FinalEquationElementPair)FinalEquationList[0]);
							StruEquationInfo newequ = pair.NewEquation;
							// Starting again from NewSourceCodeIntact, the source saved when the
							// logger page moved on, means repeated Back and Next does not stack
							// offset and scale lines.
							newequ.EqnSource = pair.NewSourceCodeIntact;
							if(!radioSysUnit.Checked)
							{
								// A new unit needs category, subunit name, scale and offset; the
								// last two come from disabled boxes that keep the designer values
								// "1" and "0".
								if(this.textUserUnitCategory.Text.Trim()==""||this.textUserSubunitDescription.Text.Trim()==""||
									textUserSubunitScale.Text.Trim()=="" || textUserSubunitOffset.Text.Trim()=="")
								{
									// blank not allowed
									MessageBox.Show(this,EquationUtility.RM.GetString("ImportEqu_BlankUnitText", EquationUtility.CI),
										this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
									return;
								}
								// Fill the information into UserSelectUnit, for later to write into database
								StruSubUnitInfo tempSubUnit = new StruSubUnitInfo();
								// The new unit gets one subunit, number 1, under the next free
								// unit number; the subunit record keeps scale 1 and offset 0.
								tempSubUnit.Unit = m_NextAvailableUnitNumber;
								tempSubUnit.SubUnit = 1;
								tempSubUnit.UnitDescription = this.textUserUnitCategory.Text;
								tempSubUnit.SubFactory = false;
								tempSubUnit.SubUnitSymbol = this.textUserSubunitSymbol.Text;
								tempSubUnit.SubUnitDescription = this.textUserSubunitDescription.Text;
								tempSubUnit.SubUnitScale = 1.00;
								tempSubUnit.SubUnitOffset = 0.00;

								newequ.DefSubUnitSymbol = textUserSubunitSymbol.Text;
								newequ.EqnUnitDescription = textUserUnitCategory.Text;
								newequ.DefSubUnitScale = Double.Parse(textUserSubunitScale.Text);
								newequ.DefSubUnit = 1;
								newequ.DefSubUnitOffset = Double.Parse(textUserSubunitOffset.Text);
								newequ.DefSubUnitDescription = this.textUserSubunitDescription.Text;
								newequ.EqnUnitNumber = m_NextAvailableUnitNumber;
								pair.SubUnitElement.IsDuplicate = false;
								pair.SubUnitElement.SubUnitList.Clear();
								pair.SubUnitElement.SubUnitList.Add(tempSubUnit);
							}
							else
							{
								// Index 0 is taken as the unit's default subunit and needs no
								// conversion; any other subunit adds a line converting ANSWER0
								// with that subunit's offset and scale.
								if(comboBoxSysSubunit.SelectedIndex != 0)
								{
								
									string newsource="";
									// The text boxes were filled with ToString in the current
									// culture, so Double.Parse reads them back in the same
									// culture.
									bool retbool = this.AddOffsetScaleToEquation(Double.Parse(textSysSubunitOffset.Text),Double.Parse(textSysSubunitScale.Text)
										,((FinalEquationElementPair)FinalEquationList[0]).NewSourceCodeIntact,ref newsource);
									if(retbool)
									{
										StruEquationInfo aEqu = ((FinalEquationElementPair)FinalEquationList[m_CurEquationPair]).NewEquation;
										aEqu.EqnSource = newsource;
										newequ.EqnSource = newsource;
										((FinalEquationElementPair)FinalEquationList[m_CurEquationPair]).NewEquation = aEqu;
									}
									else
									{
										MessageBox.Show(this,EquationUtility.RM.GetString("WrongEqu", EquationUtility.CI),
											this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
										return;
									}
								}
								// Fill the information into UserSelectSubunit
								StruUnitInfo tempUnit = new StruUnitInfo();
								// Since the source now outputs in the default subunit, the
								// equation records subunit 1 with scale 1 and offset 0 under the
								// chosen unit.
								tempUnit = (StruUnitInfo)m_SysUnitList[comboBoxSysUnitList.SelectedIndex];

								// update information
								newequ.EqnUnitNumber = tempUnit.Unit;
								newequ.DefSubUnitSymbol = this.textSysSubunitSymbol.Text;
								newequ.EqnUnitDescription = tempUnit.UnitDescription;
								newequ.DefSubUnitScale = 1.00;
								newequ.DefSubUnit = 1;
								newequ.DefSubUnitOffset = 0.00;
								newequ.DefSubUnitDescription = this.comboBoxSysSubunit.Text;
								

								StruSubUnitInfo tempSubUnit = new StruSubUnitInfo();
								tempSubUnit.Unit = tempUnit.Unit;
								tempSubUnit.SubUnit = 1;
								tempSubUnit.UnitDescription = tempUnit.UnitDescription;
								tempSubUnit.SubFactory = false;
								tempSubUnit.SubUnitSymbol = this.textSysSubunitSymbol.Text;
								tempSubUnit.SubUnitScale = newequ.DefSubUnitScale;
								tempSubUnit.SubUnitOffset = newequ.DefSubUnitOffset;
								tempSubUnit.SubUnitDescription = newequ.DefSubUnitDescription;
								pair.SubUnitElement.SubUnitList.Clear();
								pair.SubUnitElement.SubUnitList.Add(tempSubUnit);
								pair.SubUnitElement.IsDuplicate = false;
							}
							// Every EQU import gets a new GUID with dashes removed, and the pair
							// is compile tested before the list page is built.
							Guid g;
							g= Guid.NewGuid();
							newequ.EqnGUID = g.ToString();
							newequ.EqnGUID = newequ.EqnGUID.Replace("-","");
							newequ.EqnFactory = false;
							newequ.EqnDescription = pair.OldEquation.EqnDescription;
							((FinalEquationElementPair)FinalEquationList[0]).NewEquation = newequ;
							((FinalEquationElementPair)FinalEquationList[0]).SubUnitElement = pair.SubUnitElement;
							((FinalEquationElementPair)FinalEquationList[0]).CompilePassed = EquationTemplate.TestEquation(((FinalEquationElementPair)FinalEquationList[0]).NewEquation,false);
							InitGrid();
							m_PrePages[m_PrePageIndex++] = m_CurPage;
							m_CurPage = enumPageIndex.PageEquationList;
					
						}
					}
					else if(m_CurPage == enumPageIndex.PageEquationList)
					{
						// Get the information from the table
						int i =0;
						// Check whether any equation to impor
						for(;i<FinalEquationList.Count;i++)
						{
							// The search stops at the first pair that is checked and not set to
							// UseExisting; if there is none, nothing would be written and the
							// wizard goes straight to the finish page with an empty message.
							if(((FinalEquationElementPair)FinalEquationList[i]).ToImport && (((FinalEquationElementPair)FinalEquationList[i]).ImportEquOption != enumEquOption.UseExisting))
								break;
						}
						if(i<FinalEquationList.Count)
						{
							// Go to confimation part
							
							InitConfirmationGrid();
							m_PrePages[m_PrePageIndex++] = m_CurPage;
							m_CurPage = enumPageIndex.PageConfirmation;


						}
						else 
						{
							// finish and show the warning
							labelFinishContent.Text = "";
							m_PrePages[m_PrePageIndex++] = m_CurPage;
							m_CurPage = enumPageIndex.PageFinish;
						}

					}
					else if(m_CurPage == enumPageIndex.PageConfirmation)
					{
						// Do the real import work
						int i =0;
						for(;i<FinalEquationList.Count;i++)
						{
							FinalEquationElementPair tempPair = ((FinalEquationElementPair)FinalEquationList[i]);
							// Writes each checked pair not set to UseExisting; a failed write
							// shows a warning but the loop continues with the others.
							if(tempPair.ToImport && tempPair.ImportEquOption != enumEquOption.UseExisting)
							{
								if(!AddOlympiaEquationToDB(tempPair))
								{
									MessageBox.Show(this,EquationUtility.RM.GetString("AddEquToDBError", EquationUtility.CI),
										this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
								}
							}
						}
						// Just double check here
						for(i=0;i<FinalEquationList.Count;i++)
						{
							// Any pair that failed its compile test replaces the finish message
							// with the failure text, even though the pair was still written.
							if(!((FinalEquationElementPair)FinalEquationList[i]).CompilePassed)
							{
								labelFinishContent.Text = EquationUtility.RM.GetString("ImportEqu_FinishContentFailure", EquationUtility.CI);
								break;
							}
						}
						// Reaching the finish page pushes the confirmation page, but ShowPage
						// disables Back there.
						m_PrePages[m_PrePageIndex++] = m_CurPage;
						m_CurPage = enumPageIndex.PageFinish;
					}
					ShowPage(m_CurPage);
				}
			}
			catch(Exception Excep)
			{
				if(Preferences.PrefsSingleton != null)
				{
					Preferences.PrefsSingleton.PromptErrorMsg(Excep,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,
						OutputKey.DEBUG,true,false);
				}
			}
		}
	
		// Equation page
		private void comboLogger_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// A cleared selection, as LoadLoggerChannel sets, does nothing; otherwise the
				// chosen subgroup decides pair 0's logger type and channel list.
				if(comboLogger.SelectedIndex <0)
					return;
				int resolution=0;
				string logger ="";
				bool retbool = false;
				FinalEquationElementPair apair = new FinalEquationElementPair();
				apair = (FinalEquationElementPair)FinalEquationList[0];
				StruEquationInfo anequ = ((FinalEquationElementPair)FinalEquationList[0]).NewEquation;
				FinalChannelElement achannel = apair.ChannelElement;
				StruLoggerSubGroupInfo stru = (StruLoggerSubGroupInfo)m_lglist[comboLogger.SelectedIndex];
				anequ.EqnLoggerType = (ushort)stru.SubGroup_Resolution_ID;
				// The logger resolution is only updated when the logger record is found; otherwise
				// the previous value stays.
				retbool = Preferences.PrefsSingleton.GetLoggerInfo(anequ.EqnLoggerType, ref logger, ref resolution);
				if(retbool)
				{
					anequ.LoggerResolution = resolution;
					((FinalEquationElementPair)FinalEquationList[0]).NewEquation  = anequ;
				}
				this.listEquation.Items.Clear();
				this.comboChannel.Items.Clear();
				
				// Get channel list and channel equation list from DB
				if(anequ.EqnLoggerType >0)
				{
					// For a logger type above 0, channels come from the subgroup and Next waits
					// until a channel is picked; items read "description  [id]".
					Preferences.PrefsSingleton.GetChannelList(stru.SubGroup_ID,ref m_chlist);
					foreach(System.Collections.DictionaryEntry kvPair in m_chlist)
					{
						this.comboChannel.Items.Add(string.Format("{0}  [{1}]",kvPair.Value,kvPair.Key));
					}
					this.comboChannel.Enabled = true;
					// Disable GNext button before user actully input something
					cmdNext.Enabled=false;
				}
				else  // When Equation StruLoggerSubGroupInfo.SubGroup_Resolution_ID.LogId == 0
				{
					// Disable combobox
					this.comboChannel.Enabled = false;
					// Type 0 has no channels: the channel is fixed at 0, the used equation numbers
					// are listed right away and Next is enabled.
					achannel.ID= 0;
					((FinalEquationElementPair)FinalEquationList[0]).ChannelElement =achannel;
					m_equlist = Preferences.PrefsSingleton.GetEquationList(anequ.EqnLoggerType,achannel.ID);
					for(int i=0;i<m_equlist.Count;i++)
					{
						this.listEquation.Items.Add(string.Format("{0}",(int)m_equlist[i]));
					}
					this.listEquation.SelectedIndex = -1;
					cmdNext.Enabled = true;

				}
				// Let user do input again
				this.comboChannel.SelectedIndex = -1;
			}
			catch(Exception Excep)
			{
				throw Excep;
			}
		}

		private void comboChannel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(this.comboChannel.SelectedIndex ==-1)
				{
					return;
				}
				// The keys are copied in the same order as the combo items, so the selected index
				// picks the channel ID; the keys must be int for this copy.
				int[] chkeys = new int[m_chlist.Count];
				m_chlist.Keys.CopyTo(chkeys,0);
				FinalChannelElement achannel = ((FinalEquationElementPair)FinalEquationList[0]).ChannelElement;
				StruEquationInfo anequ = ((FinalEquationElementPair)FinalEquationList[0]).NewEquation;
				achannel.ID=(ushort)chkeys[comboChannel.SelectedIndex];
				anequ.EqnChannelType = achannel.ID;
				achannel.Unit=0;
				// Description and unit of the chosen channel are read from the local database into
				// the pair's channel element.
				Preferences.PrefsSingleton.GetChannelInfo(achannel.ID,ref achannel.Description,ref achannel.Unit);
				((FinalEquationElementPair)FinalEquationList[0]).ChannelElement = achannel;
				((FinalEquationElementPair)FinalEquationList[0]).NewEquation= anequ;
				
				this.listEquation.Items.Clear();
				cmdNext.Enabled = true;
				// Get channel equation list from DB
				m_equlist.Clear();
				// The used numbers for this logger type and channel refill both m_equlist, for the
				// Next check, and the list box.
				m_equlist = Preferences.PrefsSingleton.GetEquationList(((FinalEquationElementPair)FinalEquationList[0]).NewEquation.EqnLoggerType,achannel.ID);
				for(int i=0;i<m_equlist.Count;i++)
				{
					this.listEquation.Items.Add(string.Format("{0}",(int)m_equlist[i]));
				}
				this.listEquation.SelectedIndex = -1;
			}
			catch(Exception Excep)
			{
				throw Excep;
			}

		}

		private void comboBoxSysUnitList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// if no item was selected
				if(comboBoxSysUnitList.SelectedIndex <0)
				{
					return;
				}
				// Loads the chosen unit's subunits and preselects the last one whose symbol equals
				// the old equation's unit symbol; Next stays disabled when none matches.
				int newindex = -1;
				StruUnitInfo tempUnit = new StruUnitInfo();
				tempUnit = (StruUnitInfo)m_SysUnitList[comboBoxSysUnitList.SelectedIndex];
				Preferences.PrefsSingleton.GetSubUnitListFromDB(tempUnit.Unit,ref m_SysSubunitList);
				comboBoxSysSubunit.Items.Clear();
				for(int i=0;i<m_SysSubunitList.Count;i++)
				{
					StruSubUnitInfo tempSubUnit = new StruSubUnitInfo();
					tempSubUnit = (StruSubUnitInfo)m_SysSubunitList[i];
					comboBoxSysSubunit.Items.Add(tempSubUnit.SubUnitDescription);
					if(tempSubUnit.SubUnitSymbol ==((FinalEquationElementPair)FinalEquationList[0]).OldEquation.DefSubUnitSymbol)
						newindex = i;
				}
				// Setting the index fires comboBoxSysSubunit_SelectedIndexChanged, which fills the
				// read-only symbol, scale and offset boxes.
				comboBoxSysSubunit.SelectedIndex = newindex;
				if(newindex ==-1)
				{
					cmdNext.Enabled = false;
				}
				else
				{
					cmdNext.Enabled= true;
				}
			}
			catch(Exception Excep)
			{
				throw Excep;
			}
		
		}

		private void comboBoxSysSubunit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Shows the chosen subunit's symbol, offset and scale; Next on the unit page parses
			// these texts back when a non-default subunit needs a conversion line.
			if(m_SysSubunitList.Count >0&&comboBoxSysSubunit.SelectedIndex >=0)
			{
				StruSubUnitInfo tempSubUnit = new StruSubUnitInfo();
				tempSubUnit = (StruSubUnitInfo)m_SysSubunitList[comboBoxSysSubunit.SelectedIndex];
				textSysSubunitSymbol.Text = tempSubUnit.SubUnitSymbol;
				textSysSubunitOffset.Text = tempSubUnit.SubUnitOffset.ToString();
				textSysSubunitScale.Text =tempSubUnit.SubUnitScale.ToString();
				cmdNext.Enabled = true;
			}
		}

		private void listUserSubunit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			StruSubUnitInfo aSub =new StruSubUnitInfo();
			// Shows symbol, offset and scale of the picked entry in pair 0's subunit list.
			aSub = (StruSubUnitInfo)((FinalEquationElementPair)FinalEquationList[0]).SubUnitElement.SubUnitList[listUserSubunit.SelectedIndex];
			textUserSubunitSymbol.Text = aSub.SubUnitSymbol;
			textUserSubunitOffset.Text = aSub.SubUnitOffset.ToString();
			textUserSubunitScale.Text =aSub.SubUnitScale.ToString();
		}

		private void gridEquList_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Description, unit status, compile result and details are read-only; the number
			// column can only be edited on rows set to ImportAsNew.
			if(e.Col==2||e.Col==4||e.Col==5||e.Col==6)
			{
				e.Cancel = true;
			}
			else if(e.Col == 1 && e.Row>0)
			{
				if(((FinalEquationElementPair)FinalEquationList[e.Row-1]).ImportEquOption != enumEquOption.ImportAsNew)
				{
					e.Cancel = true;
				}
				
			}
		}

		private void gridEquList_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if((e.Row>0)&&(e.Row<gridEquList.Rows.Count))
			{
				// Toggling the import box on a row set to UseExisting switches it back to
				// Overwrite, so the row can be written again.
				if(e.Col==0)
				{
					((FinalEquationElementPair)FinalEquationList[e.Row-1]).ToImport = (bool)gridEquList[e.Row,e.Col];
					if(((FinalEquationElementPair)FinalEquationList[e.Row-1]).ImportEquOption == enumEquOption.UseExisting)
					{
						((FinalEquationElementPair)FinalEquationList[e.Row-1]).ImportEquOption = enumEquOption.Overwrite;
						gridEquList[e.Row,3] = enumEquOption.Overwrite;
					}

				}
				else if(e.Col ==1)
				{

					#region Check (Allow) user change equation number
					string newEquationNumber = (string)gridEquList[e.Row,e.Col];
					string existNumbers = (string)gridEquList.Rows[e.Row].UserData;
					// A number is rejected when its text occurs anywhere in the row's reserved
					// text, so typing 10 is refused when 105 is listed; the cell then returns to
					// the generated number.
					if(existNumbers.IndexOf(newEquationNumber)>=0)
					{
						e.Cancel = true;
						MessageBox.Show(this,EquationUtility.RM.GetString("ExistedEquNumber"),
							EquationUtility.RM.GetString("ImportEquWizard"));	
						gridEquList[e.Row, e.Col]= 
							((FinalEquationElementPair)FinalEquationList[e.Row-1]).NewGeneratedEquationNumber.ToString();
					}
					else
					{
						((FinalEquationElementPair)FinalEquationList[e.Row-1]).NewGeneratedEquationNumber = 
							Int32.Parse(newEquationNumber);
					}
				
					#endregion
				}
				else if(e.Col==3)
				{
					// we only need to look at this option for flying equation number
					if(((FinalEquationElementPair)FinalEquationList[e.Row-1]).IsDuplicate)
					{
						((FinalEquationElementPair)FinalEquationList[e.Row-1]).ImportEquOption = (enumEquOption)gridEquList[e.Row,e.Col];
						// Only duplicate rows have real options; ImportAsNew picks the lowest free
						// number from 101 to 199, and other options restore the file's number.
						int missing;
						// Allow user to switch between overwrite and use existing 
						if(((FinalEquationElementPair)FinalEquationList[e.Row-1]).ImportEquOption == enumEquOption.ImportAsNew)
						{
							// decide resolution
							int resolution=0;
							if(((FinalEquationElementPair)FinalEquationList[e.Row-1]).NewEquation.LoggerResolution==12)
								resolution=2;
							else if(((FinalEquationElementPair)FinalEquationList[e.Row-1]).NewEquation.LoggerResolution==8)
								resolution =1;
							else
								resolution =0;
							m_TemporaryReserveEquList = Preferences.PrefsSingleton.GetEquationList(resolution,((FinalEquationElementPair)FinalEquationList[e.Row-1]).NewEquation.EqnChannelType);


							// go through m_TemporaryReserveEquList again, adding all equation numbers already generated
							for(int i=0;i<this.FinalEquationList.Count;i++)
							{
								// Numbers already generated for other ImportAsNew rows on the same
								// channel count as taken. Example: with 101 and 102 reserved and
								// another row holding 103, this row gets 104; if all are taken,
								// the number stays.
								if(((FinalEquationElementPair)FinalEquationList[i]).ImportEquOption == enumEquOption.ImportAsNew && i!=e.Row -1)
								{
									if(((FinalEquationElementPair)FinalEquationList[i]).NewEquation.EqnChannelType == ((FinalEquationElementPair)FinalEquationList[e.Row-1]).NewEquation.EqnChannelType)
									{
										m_TemporaryReserveEquList.Add(((FinalEquationElementPair)FinalEquationList[i]).NewGeneratedEquationNumber);
									}
								}
							}


							for(missing = 101;missing<200;missing++)
							{
								if(!m_TemporaryReserveEquList.Contains(missing))
								{
									((FinalEquationElementPair)FinalEquationList[e.Row-1]).NewGeneratedEquationNumber = missing;
									gridEquList[e.Row, 1] = missing.ToString();
									break;
								}
							}

						}
						else
						{
							gridEquList[e.Row, 1] =
								((FinalEquationElementPair)FinalEquationList[e.Row-1]).NewEquation.EqnNumber.ToString();
						}
						// UseExisting writes nothing, so the import box is cleared; any other
						// option checks it again.
						if(((FinalEquationElementPair)FinalEquationList[e.Row-1]).ImportEquOption == enumEquOption.UseExisting)
						{
							
							((FinalEquationElementPair)FinalEquationList[e.Row-1]).ToImport= false;
							gridEquList[e.Row,0] = false;
						}
						else
						{
							((FinalEquationElementPair)FinalEquationList[e.Row-1]).ToImport= true;
							gridEquList[e.Row,0] = true;
						}
					}
				}
				
			}
		}

	
		private void cmdBack_Click(object sender, System.EventArgs e)
		{
			// Leaving the unit page saves its combo choices for the next visit, then the previous
			// page is popped from m_PrePages.
			if(m_CurPage==enumPageIndex.PageUnit)
			{
				m_CopyOldEquUserSelUnit = comboBoxSysUnitList.SelectedIndex;
				m_CopyOldEquUserSelSubunit = comboBoxSysSubunit.SelectedIndex;
			}
			m_PrePageIndex--;
			m_CurPage = m_PrePages[m_PrePageIndex];
			ShowPage(m_CurPage);
		}
		/// <summary>
		/// Click on the Help button
		/// </summary>
		private void cmdHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Opens the help file set by ConfigureHelp at the topic keyword given in the Load
				// handler.
				Help.ShowHelp(this,helpProvider.HelpNamespace, helpProvider.GetHelpKeyword(this));
			}
			catch(System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,
					OutputKey.DEBUG,true,false);
			}	
		}


		private void radioSysUnit_CheckedChanged(object sender, System.EventArgs e)
		{
			// System unit mode enables only the unit combos, and Next needs a chosen subunit.
			// Choosing new unit unchecks this button and runs this handler too, enabling category,
			// symbol and description while scale and offset stay disabled.
			if(radioSysUnit.Checked)
			{
				this.textUserUnitCategory.Enabled = false;
				this.textUserSubunitScale.Enabled = false;
				this.textUserSubunitOffset.Enabled= false;
				this.textUserSubunitDescription.Enabled = false;
				this.textUserSubunitSymbol.Enabled = false;
				this.comboBoxSysUnitList.Enabled = true;
				this.comboBoxSysSubunit.Enabled = true;
				if(comboBoxSysSubunit.SelectedIndex >=0)
				{
					cmdNext.Enabled = true;
				}
				else
				{
					cmdNext.Enabled = false;
				}
			}
			else
			{
				this.textUserUnitCategory.Enabled = true;
				this.textUserSubunitSymbol.Enabled = true;
				this.textUserSubunitDescription.Enabled= true;
				this.comboBoxSysUnitList.Enabled = false;
				this.comboBoxSysSubunit.Enabled = false;
				cmdNext.Enabled = true;
			}
		}

		private void gridEquList_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// On a data row set to ImportAsNew, the tooltip lists the reserved numbers; on other
			// data rows it is left as it was, and it is cleared only outside the data rows.
			if(gridEquList.MouseRow>0&&(gridEquList.MouseRow<gridEquList.Rows.Count))
			{
				if(((FinalEquationElementPair)FinalEquationList[gridEquList.MouseRow-1]).ImportEquOption == enumEquOption.ImportAsNew)
				{
					toolTip1.SetToolTip(gridEquList,(string)gridEquList.Rows[gridEquList.MouseRow].UserData);
					return;
				}
			}
			else
				toolTip1.SetToolTip(gridEquList,"");
		}

		private void gridEquList_Click(object sender, System.EventArgs e)
		{
			
			// A click in the details column opens a modal frmDupEquation for that row's pair.
			if(gridEquList.ColSel ==6)
			{
				if(gridEquList.RowSel >0&&(gridEquList.RowSel<gridEquList.Rows.Count))
				{
					this.Cursor = Cursors.WaitCursor;
					frmDupEquation dlg= new frmDupEquation(((FinalEquationElementPair)FinalEquationList[gridEquList.RowSel-1]));
					this.Cursor = Cursors.Default;
					dlg.ShowDialog();
				}
			}
		}

		private void gridConfirmList_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// The confirmation grid is display only; every edit is cancelled.
			e.Cancel = true;
		}

		private void gridConfirmList_Click(object sender, System.EventArgs e)
		{
			// As in the list grid, a click in the details column opens frmDupEquation for that
			// pair.
			if(gridConfirmList.ColSel ==6)
			{
				if(gridConfirmList.RowSel >0 &&(gridConfirmList.RowSel<gridConfirmList.Rows.Count))
				{
					this.Cursor = Cursors.WaitCursor;
					frmDupEquation dlg = new frmDupEquation(((FinalEquationElementPair)FinalEquationList[gridConfirmList.RowSel-1]));
					this.Cursor = Cursors.Default;
					dlg.ShowDialog();
				}
			}
		}


	}
}
