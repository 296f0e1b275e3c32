/*
 * A wizard form for editing an existing non-factory equation, in three steps and a confirmation
 * page. The steps are: pick it by logger and channel type, edit its script source in a
 * syntax-highlighting editor, then choose the output logger, channel and equation number and save
 * it through Preferences.PrefsSingleton. m_CurPage holds the current step. cmdNext_Click does that
 * step's work and advances, cmdBack_Click steps back, and ShowPage swaps panels and button states.
 * The logger, channel and equation combos are chained through their SelectedIndexChanged handlers,
 * which rebuild m_chlist, m_Changechlist and m_equlist so that combo indexes stay aligned with
 * those lists. The public LocateEquation and Change methods drive the same handlers by setting
 * SelectedIndex, and NeedUpdateReservedEquation keeps the reserved-number list from being built
 * before an equation has been read into m_EquInfo.
 */
namespace ACR.PRIVONO.EquationUtility
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Windows.Forms;
	using ACR.PRIVONO.TRPublic;
	using QWhale.Common;
	using QWhale.Editor;
	using QWhale.Syntax;
	using QWhale.Syntax.Parsers;

	/// <summary>
	/// Summary description for NewEditEquationWizard.
	/// </summary>
	public class NewEditEquWizard : System.Windows.Forms.Form
	{
		#region Private variables
		// Size ratio of the second editor, default .3
		private float		   Editor2WidthRatio;
		/// <summary>
		/// True while the parameter pane right of the main editor is expanded;
		/// linkLabel1_LinkClicked flips it and panelEditor_Resize reads it to decide whether to
		/// rescale the pane or just reposition the toggle.
		/// </summary>
		private bool		   m_SecondEditExtended;
		/// <summary>
		/// When false, comboChangeChannel_SelectedIndexChanged skips UpdateReservedEquation, so
		/// combo changes made by code do not query the database for reserved numbers.
		/// </summary>
		private bool		   NeedUpdateReservedEquation;

		/// <summary>
		/// Wizard steps stored in m_CurPage and passed to ShowPage; the values start at 1, so a
		/// default-initialised m_CurPage matches none of them until the load handler sets PageLgch.
		/// </summary>
		private enum enumPageIndex
		{
			PageLgch		= 1,
			PageEquation	= 2,
			PageChangeOutput	= 3,
			PageVerification= 4,
			PageFinish		= 5
		};
		/// <summary>
		/// Current wizard step; ShowPage only displays a step, so callers assign this field first
		/// and then call ShowPage with it.
		/// </summary>
		private enumPageIndex			m_CurPage;
		private System.Collections.ArrayList m_SysUnitList = new ArrayList();
		private System.Collections.ArrayList m_SysSubunitList = new ArrayList();
		/// <summary>
		/// StruLoggerSubGroupInfo records from GetLoggerSubGroupList; both logger combos are filled
		/// from entry 1 onward, so every combo index is one less than its list index.
		/// </summary>
		private System.Collections.ArrayList m_lglist = new ArrayList();
		/// <summary>
		/// Channel types for the logger picked in comboLogger, keyed by int channel type with the
		/// description as value; comboChannel items are written in this dictionary's enumeration
		/// order.
		/// </summary>
		private System.Collections.Specialized.ListDictionary m_chlist = new ListDictionary();
		/// <summary>
		/// Channel types for the target logger picked in comboChangeLogger, filled the same way as
		/// m_chlist and read by UpdateReservedEquation.
		/// </summary>
		private System.Collections.Specialized.ListDictionary m_Changechlist = new ListDictionary();
		/// <summary>
		/// EquationEntry values for the selected logger and channel, kept index-for-index with
		/// comboEquations items.
		/// </summary>
		private System.Collections.ArrayList m_equlist = new ArrayList();
		/// <summary>
		/// Holds the SubGroup_Resolution_ID of the logger the equation is loaded from, not a combo
		/// position.
		/// </summary>
		private ushort		m_LgIndex;
		/// <summary>
		/// SubGroup_Resolution_ID of the target logger on the output page; written to EqnLoggerType
		/// when saving.
		/// </summary>
		private ushort		m_ChangeLgIndex;
		/// <summary>
		/// Channel type key of the source channel, taken from m_chlist keys or from the picked
		/// EquationEntry.
		/// </summary>
		private ushort		m_ChIndex;
		/// <summary>
		/// Target channel type key, taken from m_Changechlist by UpdateReservedEquation and saved
		/// as EqnChannelType.
		/// </summary>
		private ushort		m_ChangeChIndex;
		/// <summary>
		/// Equation number of the picked entry; cast to ushort, so numbers are expected to fit 0 to
		/// 65535.
		/// </summary>
		private ushort		m_EquIndex;
		/// <summary>
		/// Standard variable code fetched in the constructor and shown in the read-only right-hand
		/// editor.
		/// </summary>
		private string					m_strDef;
		/// <summary>
		/// The equation record being edited: read in the first step, its source replaced after the
		/// editor step, and its target fields replaced before UpdateEquation saves it.
		/// </summary>
		private StruEquationInfo		m_EquInfo=new StruEquationInfo();

		/// <summary>
		/// Instance exposed to scripts under the name Logger by the load handler.
		/// </summary>
		CLogger m_Logger = new CLogger();
		/// <summary>
		/// Lexer for the main editor; namespaces, a type and m_Logger are registered on it in the
		/// load handler.
		/// </summary>
		private VbMethodParser Parser = new VbMethodParser();
		/// <summary>
		/// Separate lexer for the parameter pane, with nothing registered on it, so the read-only
		/// text is highlighted without the script registrations.
		/// </summary>
		private VbMethodParser ParaParser = new VbMethodParser();
		#endregion
		
		#region windows control variables
		private System.Windows.Forms.Panel panelBase;
		private System.Windows.Forms.Panel panelBaseTop;
		private System.Windows.Forms.Panel panelEditor;
		private System.Windows.Forms.Panel panelEditorCentre;
		private System.Windows.Forms.Panel panelEditorBottom;
		private System.Windows.Forms.Button buttonTest;
		private System.Windows.Forms.Label labelLine;
		private System.Windows.Forms.Button buttonInvoke;
		private QWhale.Editor.SyntaxEdit syntaxEditor;
		private System.Windows.Forms.Splitter splitterEditorTop;
		private System.Windows.Forms.Panel panelEditorBaseTop;
		private System.Windows.Forms.Label labelEditEqu;
		private System.Windows.Forms.TextBox textBoxChangeDesc;
		private System.Windows.Forms.Label labelChangeDesc;
		private System.Windows.Forms.Panel panelChangeOutput;
		private System.Windows.Forms.Panel panelChangeOutputLeftLeft;
		private System.Windows.Forms.Label labelReservedEquation;
		private System.Windows.Forms.ListBox listBoxReservedEqu;
		private System.Windows.Forms.TextBox textBoxChangeEquation;
		private System.Windows.Forms.Label labelChangeEquation;
		private System.Windows.Forms.ComboBox comboChangeChannel;
		private System.Windows.Forms.Label labelChangeChannel;
		private System.Windows.Forms.ComboBox comboChangeLogger;
		private System.Windows.Forms.Label labelChangeLogger;
		private System.Windows.Forms.Splitter splitterChangeOutputLeft;
		private System.Windows.Forms.Panel panelChangeOutputLeft;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panelChangeOutputTop;
		private System.Windows.Forms.Label labelchangeOutput;
		private System.Windows.Forms.Panel panelLgCh;
		private System.Windows.Forms.Panel panelLgChLeftLeft;
		private System.Windows.Forms.Label labelChannelType;
		private System.Windows.Forms.ComboBox comboLogger;
		private System.Windows.Forms.Label labelLoggerType;
		private System.Windows.Forms.ComboBox comboChannel;
		private System.Windows.Forms.Label labelEquation;
		private System.Windows.Forms.ComboBox comboEquations;
		private System.Windows.Forms.Splitter splitterLgChLeft;
		private System.Windows.Forms.Panel panelLgChLeft;
		private System.Windows.Forms.Splitter splitterLgChTop;
		private System.Windows.Forms.Panel panelLgChTop;
		private System.Windows.Forms.Label labelSelectEqu;
		private System.Windows.Forms.Panel panelFinish;
		private System.Windows.Forms.Splitter splitterFinishTop;
		private System.Windows.Forms.Panel panelFinishTop;
		private System.Windows.Forms.Label labelFinishContent;
		private System.Windows.Forms.Label labelFinish;
		private System.Windows.Forms.Splitter splitterBaseBottom;
		private System.Windows.Forms.Panel panelBaseBottom;
		private System.Windows.Forms.Splitter splitterBaseBottomRight;
		private System.Windows.Forms.Panel panelBaseBottomRight;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdNext;
		private System.Windows.Forms.Button cmdBack;
		private System.Windows.Forms.Splitter splitterBaseBottomLeft;
		private System.Windows.Forms.Panel panelBaseBottomLeft;
		private System.Windows.Forms.Button cmdHelp;
		private System.Windows.Forms.Splitter splitterBaseBottomTop;
		private System.Windows.Forms.Panel panelBaseBottomTop;
		private System.Windows.Forms.Splitter splitterBaseTop;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.Panel panelEditorBottomLeft;
		private System.Windows.Forms.Splitter splitterEditorBottomLeft;
		private System.Windows.Forms.Panel panelEditorBottomRight;
		private System.Windows.Forms.Splitter splitterEditorBottomRight;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private QWhale.Editor.SyntaxEdit syntaxEditor2;
		private QWhale.Editor.TextSource textSource1;
		private QWhale.Editor.TextSource textSource2;
		private System.Windows.Forms.Panel panelEditCenterRight;
		private System.Windows.Forms.Panel panelEditCenterLeft;
		private System.Windows.Forms.Label labelPara;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Splitter splitterEditCenterRight;
		private System.Windows.Forms.Panel panelEditorCentreTop;
		private System.Windows.Forms.Splitter splitterEditorCentreTop;
		private System.Windows.Forms.Splitter splitterEditorCentreRight;
		private System.Windows.Forms.ToolTip toolTip1;
		private BevelLine bevelLine1;
		#endregion

		#region constructor and destructor

		/// <summary>
		/// The standard variable code is fetched before the controls are built, and help is
		/// configured afterwards because helpProvider only exists once InitializeComponent has run.
		/// </summary>
		public NewEditEquWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			m_strDef=EquationTemplate.GetStandardEquationVariableCode();
			InitializeComponent();

			ConfigureHelp();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing the designer container also disposes the editors, text sources and tooltip
			// that were created with it.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NewEditEquWizard));
			this.panelBase = new System.Windows.Forms.Panel();
			this.panelBaseTop = new System.Windows.Forms.Panel();
			this.panelChangeOutput = new System.Windows.Forms.Panel();
			this.panelChangeOutputLeftLeft = new System.Windows.Forms.Panel();
			this.labelReservedEquation = new System.Windows.Forms.Label();
			this.listBoxReservedEqu = new System.Windows.Forms.ListBox();
			this.textBoxChangeEquation = new System.Windows.Forms.TextBox();
			this.labelChangeEquation = new System.Windows.Forms.Label();
			this.comboChangeChannel = new System.Windows.Forms.ComboBox();
			this.labelChangeChannel = new System.Windows.Forms.Label();
			this.comboChangeLogger = new System.Windows.Forms.ComboBox();
			this.labelChangeLogger = new System.Windows.Forms.Label();
			this.splitterChangeOutputLeft = new System.Windows.Forms.Splitter();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelChangeOutputLeft = new System.Windows.Forms.Panel();
			this.panelChangeOutputTop = new System.Windows.Forms.Panel();
			this.labelchangeOutput = new System.Windows.Forms.Label();
			this.panelEditor = new System.Windows.Forms.Panel();
			this.panelEditorCentre = new System.Windows.Forms.Panel();
			this.panelEditCenterLeft = new System.Windows.Forms.Panel();
			this.syntaxEditor = new QWhale.Editor.SyntaxEdit(this.components);
			this.splitterEditorCentreRight = new System.Windows.Forms.Splitter();
			this.panelEditCenterRight = new System.Windows.Forms.Panel();
			this.syntaxEditor2 = new QWhale.Editor.SyntaxEdit(this.components);
			this.splitterEditorCentreTop = new System.Windows.Forms.Splitter();
			this.panelEditorCentreTop = new System.Windows.Forms.Panel();
			this.labelPara = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.splitterEditCenterRight = new System.Windows.Forms.Splitter();
			this.panelEditorBottom = new System.Windows.Forms.Panel();
			this.splitterEditorBottomRight = new System.Windows.Forms.Splitter();
			this.panelEditorBottomRight = new System.Windows.Forms.Panel();
			this.buttonInvoke = new System.Windows.Forms.Button();
			this.buttonTest = new System.Windows.Forms.Button();
			this.splitterEditorBottomLeft = new System.Windows.Forms.Splitter();
			this.panelEditorBottomLeft = new System.Windows.Forms.Panel();
			this.labelLine = new System.Windows.Forms.Label();
			this.splitterEditorTop = new System.Windows.Forms.Splitter();
			this.panelEditorBaseTop = new System.Windows.Forms.Panel();
			this.labelEditEqu = new System.Windows.Forms.Label();
			this.textBoxChangeDesc = new System.Windows.Forms.TextBox();
			this.labelChangeDesc = new System.Windows.Forms.Label();
			this.panelLgCh = new System.Windows.Forms.Panel();
			this.panelLgChLeftLeft = new System.Windows.Forms.Panel();
			this.labelChannelType = new System.Windows.Forms.Label();
			this.comboLogger = new System.Windows.Forms.ComboBox();
			this.labelLoggerType = new System.Windows.Forms.Label();
			this.comboChannel = new System.Windows.Forms.ComboBox();
			this.labelEquation = new System.Windows.Forms.Label();
			this.comboEquations = new System.Windows.Forms.ComboBox();
			this.splitterLgChLeft = new System.Windows.Forms.Splitter();
			this.splitterLgChTop = new System.Windows.Forms.Splitter();
			this.panelLgChLeft = new System.Windows.Forms.Panel();
			this.panelLgChTop = new System.Windows.Forms.Panel();
			this.labelSelectEqu = new System.Windows.Forms.Label();
			this.panelFinish = new System.Windows.Forms.Panel();
			this.splitterFinishTop = new System.Windows.Forms.Splitter();
			this.panelFinishTop = new System.Windows.Forms.Panel();
			this.labelFinishContent = new System.Windows.Forms.Label();
			this.labelFinish = new System.Windows.Forms.Label();
			this.splitterBaseBottom = new System.Windows.Forms.Splitter();
			this.panelBaseBottom = new System.Windows.Forms.Panel();
			this.splitterBaseBottomRight = new System.Windows.Forms.Splitter();
			this.panelBaseBottomRight = new System.Windows.Forms.Panel();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdNext = new System.Windows.Forms.Button();
			this.cmdBack = new System.Windows.Forms.Button();
			this.splitterBaseBottomLeft = new System.Windows.Forms.Splitter();
			this.panelBaseBottomLeft = new System.Windows.Forms.Panel();
			this.cmdHelp = new System.Windows.Forms.Button();
			this.splitterBaseBottomTop = new System.Windows.Forms.Splitter();
			this.panelBaseBottomTop = new System.Windows.Forms.Panel();
			this.bevelLine1 = new BevelLine();
			this.splitterBaseTop = new System.Windows.Forms.Splitter();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.textSource1 = new QWhale.Editor.TextSource(this.components);
			this.textSource2 = new QWhale.Editor.TextSource(this.components);
			this.panelBase.SuspendLayout();
			this.panelBaseTop.SuspendLayout();
			this.panelChangeOutput.SuspendLayout();
			this.panelChangeOutputLeftLeft.SuspendLayout();
			this.panelChangeOutputTop.SuspendLayout();
			this.panelEditor.SuspendLayout();
			this.panelEditorCentre.SuspendLayout();
			this.panelEditCenterLeft.SuspendLayout();
			this.panelEditCenterRight.SuspendLayout();
			this.panelEditorCentreTop.SuspendLayout();
			this.panelEditorBottom.SuspendLayout();
			this.panelEditorBottomRight.SuspendLayout();
			this.panelEditorBottomLeft.SuspendLayout();
			this.panelEditorBaseTop.SuspendLayout();
			this.panelLgCh.SuspendLayout();
			this.panelLgChLeftLeft.SuspendLayout();
			this.panelLgChTop.SuspendLayout();
			this.panelFinish.SuspendLayout();
			this.panelFinishTop.SuspendLayout();
			this.panelBaseBottom.SuspendLayout();
			this.panelBaseBottomRight.SuspendLayout();
			this.panelBaseBottomLeft.SuspendLayout();
			this.panelBaseBottomTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelBase
			// 
			this.panelBase.Controls.Add(this.panelBaseTop);
			this.panelBase.Controls.Add(this.splitterBaseBottom);
			this.panelBase.Controls.Add(this.panelBaseBottom);
			this.panelBase.Controls.Add(this.splitterBaseTop);
			this.panelBase.Controls.Add(this.pictureBox1);
			this.panelBase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBase.Location = new System.Drawing.Point(0, 0);
			this.panelBase.Name = "panelBase";
			this.panelBase.Size = new System.Drawing.Size(632, 453);
			this.panelBase.TabIndex = 30;
			// 
			// panelBaseTop
			// 
			this.panelBaseTop.Controls.Add(this.panelChangeOutput);
			this.panelBaseTop.Controls.Add(this.panelEditor);
			this.panelBaseTop.Controls.Add(this.panelLgCh);
			this.panelBaseTop.Controls.Add(this.panelFinish);
			this.panelBaseTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBaseTop.Location = new System.Drawing.Point(0, 80);
			this.panelBaseTop.Name = "panelBaseTop";
			this.panelBaseTop.Size = new System.Drawing.Size(632, 332);
			this.panelBaseTop.TabIndex = 26;
			// 
			// panelChangeOutput
			// 
			this.panelChangeOutput.Controls.Add(this.panelChangeOutputLeftLeft);
			this.panelChangeOutput.Controls.Add(this.splitterChangeOutputLeft);
			this.panelChangeOutput.Controls.Add(this.splitter1);
			this.panelChangeOutput.Controls.Add(this.panelChangeOutputLeft);
			this.panelChangeOutput.Controls.Add(this.panelChangeOutputTop);
			this.panelChangeOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelChangeOutput.Location = new System.Drawing.Point(0, 0);
			this.panelChangeOutput.Name = "panelChangeOutput";
			this.panelChangeOutput.Size = new System.Drawing.Size(632, 332);
			this.panelChangeOutput.TabIndex = 3;
			// 
			// panelChangeOutputLeftLeft
			// 
			this.panelChangeOutputLeftLeft.Controls.Add(this.labelReservedEquation);
			this.panelChangeOutputLeftLeft.Controls.Add(this.listBoxReservedEqu);
			this.panelChangeOutputLeftLeft.Controls.Add(this.textBoxChangeEquation);
			this.panelChangeOutputLeftLeft.Controls.Add(this.labelChangeEquation);
			this.panelChangeOutputLeftLeft.Controls.Add(this.comboChangeChannel);
			this.panelChangeOutputLeftLeft.Controls.Add(this.labelChangeChannel);
			this.panelChangeOutputLeftLeft.Controls.Add(this.comboChangeLogger);
			this.panelChangeOutputLeftLeft.Controls.Add(this.labelChangeLogger);
			this.panelChangeOutputLeftLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelChangeOutputLeftLeft.Location = new System.Drawing.Point(160, 49);
			this.panelChangeOutputLeftLeft.Name = "panelChangeOutputLeftLeft";
			this.panelChangeOutputLeftLeft.Size = new System.Drawing.Size(376, 283);
			this.panelChangeOutputLeftLeft.TabIndex = 4;
			// 
			// labelReservedEquation
			// 
			this.labelReservedEquation.AutoSize = true;
			this.labelReservedEquation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelReservedEquation.Location = new System.Drawing.Point(0, 136);
			this.labelReservedEquation.Name = "labelReservedEquation";
			this.labelReservedEquation.Size = new System.Drawing.Size(108, 16);
			this.labelReservedEquation.TabIndex = 79;
			this.labelReservedEquation.Text = "Reserved equations:";
			// 
			// listBoxReservedEqu
			// 
			this.listBoxReservedEqu.Location = new System.Drawing.Point(0, 152);
			this.listBoxReservedEqu.Name = "listBoxReservedEqu";
			this.listBoxReservedEqu.Size = new System.Drawing.Size(304, 95);
			this.listBoxReservedEqu.TabIndex = 78;
			// 
			// textBoxChangeEquation
			// 
			this.textBoxChangeEquation.Location = new System.Drawing.Point(0, 104);
			this.textBoxChangeEquation.Name = "textBoxChangeEquation";
			this.textBoxChangeEquation.Size = new System.Drawing.Size(64, 20);
			this.textBoxChangeEquation.TabIndex = 77;
			this.textBoxChangeEquation.Text = "textBox1";
			// 
			// labelChangeEquation
			// 
			this.labelChangeEquation.AutoSize = true;
			this.labelChangeEquation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelChangeEquation.Location = new System.Drawing.Point(0, 88);
			this.labelChangeEquation.Name = "labelChangeEquation";
			this.labelChangeEquation.Size = new System.Drawing.Size(58, 16);
			this.labelChangeEquation.TabIndex = 76;
			this.labelChangeEquation.Text = "Equations:";
			// 
			// comboChangeChannel
			// 
			this.comboChangeChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboChangeChannel.Location = new System.Drawing.Point(0, 64);
			this.comboChangeChannel.Name = "comboChangeChannel";
			this.comboChangeChannel.Size = new System.Drawing.Size(304, 21);
			this.comboChangeChannel.TabIndex = 73;
			this.comboChangeChannel.SelectedIndexChanged += new System.EventHandler(this.comboChangeChannel_SelectedIndexChanged);
			// 
			// labelChangeChannel
			// 
			this.labelChangeChannel.AutoSize = true;
			this.labelChangeChannel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelChangeChannel.Location = new System.Drawing.Point(0, 48);
			this.labelChangeChannel.Name = "labelChangeChannel";
			this.labelChangeChannel.Size = new System.Drawing.Size(74, 16);
			this.labelChangeChannel.TabIndex = 75;
			this.labelChangeChannel.Text = "Channel type:";
			// 
			// comboChangeLogger
			// 
			this.comboChangeLogger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboChangeLogger.Location = new System.Drawing.Point(0, 24);
			this.comboChangeLogger.Name = "comboChangeLogger";
			this.comboChangeLogger.Size = new System.Drawing.Size(304, 21);
			this.comboChangeLogger.TabIndex = 72;
			this.comboChangeLogger.SelectedIndexChanged += new System.EventHandler(this.comboChangeLogger_SelectedIndexChanged);
			// 
			// labelChangeLogger
			// 
			this.labelChangeLogger.AutoSize = true;
			this.labelChangeLogger.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelChangeLogger.Location = new System.Drawing.Point(0, 8);
			this.labelChangeLogger.Name = "labelChangeLogger";
			this.labelChangeLogger.Size = new System.Drawing.Size(67, 16);
			this.labelChangeLogger.TabIndex = 74;
			this.labelChangeLogger.Text = "Logger type:";
			// 
			// splitterChangeOutputLeft
			// 
			this.splitterChangeOutputLeft.Enabled = false;
			this.splitterChangeOutputLeft.Location = new System.Drawing.Point(152, 49);
			this.splitterChangeOutputLeft.Name = "splitterChangeOutputLeft";
			this.splitterChangeOutputLeft.Size = new System.Drawing.Size(8, 283);
			this.splitterChangeOutputLeft.TabIndex = 3;
			this.splitterChangeOutputLeft.TabStop = false;
			this.splitterChangeOutputLeft.Visible = false;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Enabled = false;
			this.splitter1.Location = new System.Drawing.Point(152, 48);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(480, 1);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			this.splitter1.Visible = false;
			// 
			// panelChangeOutputLeft
			// 
			this.panelChangeOutputLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelChangeOutputLeft.Location = new System.Drawing.Point(0, 48);
			this.panelChangeOutputLeft.Name = "panelChangeOutputLeft";
			this.panelChangeOutputLeft.Size = new System.Drawing.Size(152, 284);
			this.panelChangeOutputLeft.TabIndex = 2;
			// 
			// panelChangeOutputTop
			// 
			this.panelChangeOutputTop.Controls.Add(this.labelchangeOutput);
			this.panelChangeOutputTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelChangeOutputTop.Location = new System.Drawing.Point(0, 0);
			this.panelChangeOutputTop.Name = "panelChangeOutputTop";
			this.panelChangeOutputTop.Size = new System.Drawing.Size(632, 48);
			this.panelChangeOutputTop.TabIndex = 0;
			// 
			// labelchangeOutput
			// 
			this.labelchangeOutput.AutoSize = true;
			this.labelchangeOutput.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelchangeOutput.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelchangeOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelchangeOutput.Location = new System.Drawing.Point(0, 0);
			this.labelchangeOutput.Name = "labelchangeOutput";
			this.labelchangeOutput.Size = new System.Drawing.Size(139, 25);
			this.labelchangeOutput.TabIndex = 69;
			this.labelchangeOutput.Text = "Change Output";
			// 
			// panelEditor
			// 
			this.panelEditor.Controls.Add(this.panelEditorCentre);
			this.panelEditor.Controls.Add(this.panelEditorBottom);
			this.panelEditor.Controls.Add(this.splitterEditorTop);
			this.panelEditor.Controls.Add(this.panelEditorBaseTop);
			this.panelEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEditor.Location = new System.Drawing.Point(0, 0);
			this.panelEditor.Name = "panelEditor";
			this.panelEditor.Size = new System.Drawing.Size(632, 332);
			this.panelEditor.TabIndex = 0;
			this.panelEditor.Resize += new System.EventHandler(this.panelEditor_Resize);
			// 
			// panelEditorCentre
			// 
			this.panelEditorCentre.Controls.Add(this.panelEditCenterLeft);
			this.panelEditorCentre.Controls.Add(this.splitterEditorCentreRight);
			this.panelEditorCentre.Controls.Add(this.panelEditCenterRight);
			this.panelEditorCentre.Controls.Add(this.splitterEditorCentreTop);
			this.panelEditorCentre.Controls.Add(this.panelEditorCentreTop);
			this.panelEditorCentre.Controls.Add(this.splitterEditCenterRight);
			this.panelEditorCentre.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEditorCentre.Location = new System.Drawing.Point(0, 65);
			this.panelEditorCentre.Name = "panelEditorCentre";
			this.panelEditorCentre.Size = new System.Drawing.Size(632, 227);
			this.panelEditorCentre.TabIndex = 3;
			// 
			// panelEditCenterLeft
			// 
			this.panelEditCenterLeft.Controls.Add(this.syntaxEditor);
			this.panelEditCenterLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEditCenterLeft.Location = new System.Drawing.Point(0, 21);
			this.panelEditCenterLeft.Name = "panelEditCenterLeft";
			this.panelEditCenterLeft.Size = new System.Drawing.Size(466, 206);
			this.panelEditCenterLeft.TabIndex = 4;
			// 
			// syntaxEditor
			// 
			this.syntaxEditor.BackColor = System.Drawing.SystemColors.Window;
			this.syntaxEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.syntaxEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.syntaxEditor.Font = new System.Drawing.Font("Courier New", 10F);
			this.syntaxEditor.Gutter.LineNumbersBackColor = System.Drawing.SystemColors.Info;
			this.syntaxEditor.Gutter.LineNumbersRightIndent = 10;
			this.syntaxEditor.Location = new System.Drawing.Point(0, 0);
			this.syntaxEditor.Name = "syntaxEditor";
			this.syntaxEditor.Size = new System.Drawing.Size(466, 206);
			this.syntaxEditor.TabIndex = 0;
			this.syntaxEditor.Text = "syntaxEdit1";
			// 
			// splitterEditorCentreRight
			// 
			this.splitterEditorCentreRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitterEditorCentreRight.Location = new System.Drawing.Point(466, 21);
			this.splitterEditorCentreRight.Name = "splitterEditorCentreRight";
			this.splitterEditorCentreRight.Size = new System.Drawing.Size(3, 206);
			this.splitterEditorCentreRight.TabIndex = 8;
			this.splitterEditorCentreRight.TabStop = false;
			this.splitterEditorCentreRight.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitterEditCenterRight_SplitterMoved);
			// 
			// panelEditCenterRight
			// 
			this.panelEditCenterRight.Controls.Add(this.syntaxEditor2);
			this.panelEditCenterRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelEditCenterRight.Location = new System.Drawing.Point(469, 21);
			this.panelEditCenterRight.Name = "panelEditCenterRight";
			this.panelEditCenterRight.Size = new System.Drawing.Size(160, 206);
			this.panelEditCenterRight.TabIndex = 2;
			// 
			// syntaxEditor2
			// 
			this.syntaxEditor2.BackColor = System.Drawing.SystemColors.Window;
			this.syntaxEditor2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.syntaxEditor2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.syntaxEditor2.Font = new System.Drawing.Font("Courier New", 10F);
			this.syntaxEditor2.Location = new System.Drawing.Point(0, 0);
			this.syntaxEditor2.Name = "syntaxEditor2";
			this.syntaxEditor2.Size = new System.Drawing.Size(160, 206);
			this.syntaxEditor2.TabIndex = 0;
			this.syntaxEditor2.Text = "syntaxEdit1";
			// 
			// splitterEditorCentreTop
			// 
			this.splitterEditorCentreTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterEditorCentreTop.Enabled = false;
			this.splitterEditorCentreTop.Location = new System.Drawing.Point(0, 20);
			this.splitterEditorCentreTop.Name = "splitterEditorCentreTop";
			this.splitterEditorCentreTop.Size = new System.Drawing.Size(629, 1);
			this.splitterEditorCentreTop.TabIndex = 7;
			this.splitterEditorCentreTop.TabStop = false;
			this.splitterEditorCentreTop.Visible = false;
			// 
			// panelEditorCentreTop
			// 
			this.panelEditorCentreTop.Controls.Add(this.labelPara);
			this.panelEditorCentreTop.Controls.Add(this.linkLabel1);
			this.panelEditorCentreTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEditorCentreTop.Location = new System.Drawing.Point(0, 0);
			this.panelEditorCentreTop.Name = "panelEditorCentreTop";
			this.panelEditorCentreTop.Size = new System.Drawing.Size(629, 20);
			this.panelEditorCentreTop.TabIndex = 6;
			// 
			// labelPara
			// 
			this.labelPara.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelPara.Location = new System.Drawing.Point(480, 0);
			this.labelPara.Name = "labelPara";
			this.labelPara.Size = new System.Drawing.Size(112, 16);
			this.labelPara.TabIndex = 81;
			this.labelPara.Text = "Available Parameters";
			// 
			// linkLabel1
			// 
			this.linkLabel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.linkLabel1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.linkLabel1.LinkColor = System.Drawing.Color.DimGray;
			this.linkLabel1.Location = new System.Drawing.Point(600, 0);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(19, 17);
			this.linkLabel1.TabIndex = 83;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "<<";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			this.linkLabel1.MouseHover += new System.EventHandler(this.linkLabel1_MouseHover);
			// 
			// splitterEditCenterRight
			// 
			this.splitterEditCenterRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitterEditCenterRight.Location = new System.Drawing.Point(629, 0);
			this.splitterEditCenterRight.Name = "splitterEditCenterRight";
			this.splitterEditCenterRight.Size = new System.Drawing.Size(3, 227);
			this.splitterEditCenterRight.TabIndex = 5;
			this.splitterEditCenterRight.TabStop = false;
			// 
			// panelEditorBottom
			// 
			this.panelEditorBottom.Controls.Add(this.splitterEditorBottomRight);
			this.panelEditorBottom.Controls.Add(this.panelEditorBottomRight);
			this.panelEditorBottom.Controls.Add(this.splitterEditorBottomLeft);
			this.panelEditorBottom.Controls.Add(this.panelEditorBottomLeft);
			this.panelEditorBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelEditorBottom.Location = new System.Drawing.Point(0, 292);
			this.panelEditorBottom.Name = "panelEditorBottom";
			this.panelEditorBottom.Size = new System.Drawing.Size(632, 40);
			this.panelEditorBottom.TabIndex = 2;
			// 
			// splitterEditorBottomRight
			// 
			this.splitterEditorBottomRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitterEditorBottomRight.Enabled = false;
			this.splitterEditorBottomRight.Location = new System.Drawing.Point(351, 0);
			this.splitterEditorBottomRight.Name = "splitterEditorBottomRight";
			this.splitterEditorBottomRight.Size = new System.Drawing.Size(1, 40);
			this.splitterEditorBottomRight.TabIndex = 6;
			this.splitterEditorBottomRight.TabStop = false;
			this.splitterEditorBottomRight.Visible = false;
			// 
			// panelEditorBottomRight
			// 
			this.panelEditorBottomRight.Controls.Add(this.buttonInvoke);
			this.panelEditorBottomRight.Controls.Add(this.buttonTest);
			this.panelEditorBottomRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelEditorBottomRight.Location = new System.Drawing.Point(352, 0);
			this.panelEditorBottomRight.Name = "panelEditorBottomRight";
			this.panelEditorBottomRight.Size = new System.Drawing.Size(280, 40);
			this.panelEditorBottomRight.TabIndex = 5;
			// 
			// buttonInvoke
			// 
			this.buttonInvoke.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonInvoke.Location = new System.Drawing.Point(160, 8);
			this.buttonInvoke.Name = "buttonInvoke";
			this.buttonInvoke.Size = new System.Drawing.Size(104, 24);
			this.buttonInvoke.TabIndex = 0;
			this.buttonInvoke.Text = "Invoke";
			this.buttonInvoke.Click += new System.EventHandler(this.buttonInvoke_Click);
			// 
			// buttonTest
			// 
			this.buttonTest.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonTest.Location = new System.Drawing.Point(48, 8);
			this.buttonTest.Name = "buttonTest";
			this.buttonTest.Size = new System.Drawing.Size(104, 24);
			this.buttonTest.TabIndex = 2;
			this.buttonTest.Text = "test";
			this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
			// 
			// splitterEditorBottomLeft
			// 
			this.splitterEditorBottomLeft.Enabled = false;
			this.splitterEditorBottomLeft.Location = new System.Drawing.Point(128, 0);
			this.splitterEditorBottomLeft.Name = "splitterEditorBottomLeft";
			this.splitterEditorBottomLeft.Size = new System.Drawing.Size(1, 40);
			this.splitterEditorBottomLeft.TabIndex = 4;
			this.splitterEditorBottomLeft.TabStop = false;
			this.splitterEditorBottomLeft.Visible = false;
			// 
			// panelEditorBottomLeft
			// 
			this.panelEditorBottomLeft.Controls.Add(this.labelLine);
			this.panelEditorBottomLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelEditorBottomLeft.Location = new System.Drawing.Point(0, 0);
			this.panelEditorBottomLeft.Name = "panelEditorBottomLeft";
			this.panelEditorBottomLeft.Size = new System.Drawing.Size(128, 40);
			this.panelEditorBottomLeft.TabIndex = 3;
			// 
			// labelLine
			// 
			this.labelLine.AutoSize = true;
			this.labelLine.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelLine.Location = new System.Drawing.Point(0, 8);
			this.labelLine.Name = "labelLine";
			this.labelLine.Size = new System.Drawing.Size(0, 16);
			this.labelLine.TabIndex = 1;
			// 
			// splitterEditorTop
			// 
			this.splitterEditorTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterEditorTop.Enabled = false;
			this.splitterEditorTop.Location = new System.Drawing.Point(0, 64);
			this.splitterEditorTop.Name = "splitterEditorTop";
			this.splitterEditorTop.Size = new System.Drawing.Size(632, 1);
			this.splitterEditorTop.TabIndex = 1;
			this.splitterEditorTop.TabStop = false;
			this.splitterEditorTop.Visible = false;
			// 
			// panelEditorBaseTop
			// 
			this.panelEditorBaseTop.Controls.Add(this.labelEditEqu);
			this.panelEditorBaseTop.Controls.Add(this.textBoxChangeDesc);
			this.panelEditorBaseTop.Controls.Add(this.labelChangeDesc);
			this.panelEditorBaseTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEditorBaseTop.Location = new System.Drawing.Point(0, 0);
			this.panelEditorBaseTop.Name = "panelEditorBaseTop";
			this.panelEditorBaseTop.Size = new System.Drawing.Size(632, 64);
			this.panelEditorBaseTop.TabIndex = 0;
			// 
			// labelEditEqu
			// 
			this.labelEditEqu.AutoSize = true;
			this.labelEditEqu.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelEditEqu.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEditEqu.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelEditEqu.Location = new System.Drawing.Point(0, 0);
			this.labelEditEqu.Name = "labelEditEqu";
			this.labelEditEqu.Size = new System.Drawing.Size(129, 25);
			this.labelEditEqu.TabIndex = 76;
			this.labelEditEqu.Text = "Edit Equation:";
			// 
			// textBoxChangeDesc
			// 
			this.textBoxChangeDesc.Location = new System.Drawing.Point(144, 43);
			this.textBoxChangeDesc.Name = "textBoxChangeDesc";
			this.textBoxChangeDesc.Size = new System.Drawing.Size(320, 20);
			this.textBoxChangeDesc.TabIndex = 79;
			this.textBoxChangeDesc.Text = "textBox1";
			this.textBoxChangeDesc.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.textBoxChangeDesc_HelpRequested);
			// 
			// labelChangeDesc
			// 
			this.labelChangeDesc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelChangeDesc.Location = new System.Drawing.Point(16, 46);
			this.labelChangeDesc.Name = "labelChangeDesc";
			this.labelChangeDesc.Size = new System.Drawing.Size(112, 16);
			this.labelChangeDesc.TabIndex = 78;
			this.labelChangeDesc.Text = "Description:";
			// 
			// panelLgCh
			// 
			this.panelLgCh.Controls.Add(this.panelLgChLeftLeft);
			this.panelLgCh.Controls.Add(this.splitterLgChLeft);
			this.panelLgCh.Controls.Add(this.splitterLgChTop);
			this.panelLgCh.Controls.Add(this.panelLgChLeft);
			this.panelLgCh.Controls.Add(this.panelLgChTop);
			this.panelLgCh.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelLgCh.Location = new System.Drawing.Point(0, 0);
			this.panelLgCh.Name = "panelLgCh";
			this.panelLgCh.Size = new System.Drawing.Size(632, 332);
			this.panelLgCh.TabIndex = 2;
			// 
			// panelLgChLeftLeft
			// 
			this.panelLgChLeftLeft.Controls.Add(this.labelChannelType);
			this.panelLgChLeftLeft.Controls.Add(this.comboLogger);
			this.panelLgChLeftLeft.Controls.Add(this.labelLoggerType);
			this.panelLgChLeftLeft.Controls.Add(this.comboChannel);
			this.panelLgChLeftLeft.Controls.Add(this.labelEquation);
			this.panelLgChLeftLeft.Controls.Add(this.comboEquations);
			this.panelLgChLeftLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLgChLeftLeft.Location = new System.Drawing.Point(161, 41);
			this.panelLgChLeftLeft.Name = "panelLgChLeftLeft";
			this.panelLgChLeftLeft.Size = new System.Drawing.Size(351, 291);
			this.panelLgChLeftLeft.TabIndex = 68;
			// 
			// labelChannelType
			// 
			this.labelChannelType.AutoSize = true;
			this.labelChannelType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelChannelType.Location = new System.Drawing.Point(0, 72);
			this.labelChannelType.Name = "labelChannelType";
			this.labelChannelType.Size = new System.Drawing.Size(74, 16);
			this.labelChannelType.TabIndex = 65;
			this.labelChannelType.Text = "Channel type:";
			// 
			// comboLogger
			// 
			this.comboLogger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboLogger.Location = new System.Drawing.Point(0, 48);
			this.comboLogger.Name = "comboLogger";
			this.comboLogger.Size = new System.Drawing.Size(304, 21);
			this.comboLogger.TabIndex = 62;
			this.comboLogger.SelectedIndexChanged += new System.EventHandler(this.comboLogger_SelectedIndexChanged);
			// 
			// labelLoggerType
			// 
			this.labelLoggerType.AutoSize = true;
			this.labelLoggerType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelLoggerType.Location = new System.Drawing.Point(0, 32);
			this.labelLoggerType.Name = "labelLoggerType";
			this.labelLoggerType.Size = new System.Drawing.Size(67, 16);
			this.labelLoggerType.TabIndex = 64;
			this.labelLoggerType.Text = "Logger type:";
			// 
			// comboChannel
			// 
			this.comboChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboChannel.Location = new System.Drawing.Point(0, 88);
			this.comboChannel.Name = "comboChannel";
			this.comboChannel.Size = new System.Drawing.Size(304, 21);
			this.comboChannel.TabIndex = 63;
			this.comboChannel.SelectedIndexChanged += new System.EventHandler(this.comboChannel_SelectedIndexChanged);
			// 
			// labelEquation
			// 
			this.labelEquation.AutoSize = true;
			this.labelEquation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEquation.Location = new System.Drawing.Point(0, 112);
			this.labelEquation.Name = "labelEquation";
			this.labelEquation.Size = new System.Drawing.Size(58, 16);
			this.labelEquation.TabIndex = 66;
			this.labelEquation.Text = "Equations:";
			// 
			// comboEquations
			// 
			this.comboEquations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboEquations.Location = new System.Drawing.Point(0, 128);
			this.comboEquations.Name = "comboEquations";
			this.comboEquations.Size = new System.Drawing.Size(304, 21);
			this.comboEquations.TabIndex = 67;
			this.comboEquations.SelectedIndexChanged += new System.EventHandler(this.comboEquations_SelectedIndexChanged);
			// 
			// splitterLgChLeft
			// 
			this.splitterLgChLeft.Enabled = false;
			this.splitterLgChLeft.Location = new System.Drawing.Point(160, 41);
			this.splitterLgChLeft.Name = "splitterLgChLeft";
			this.splitterLgChLeft.Size = new System.Drawing.Size(1, 291);
			this.splitterLgChLeft.TabIndex = 3;
			this.splitterLgChLeft.TabStop = false;
			this.splitterLgChLeft.Visible = false;
			// 
			// splitterLgChTop
			// 
			this.splitterLgChTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterLgChTop.Enabled = false;
			this.splitterLgChTop.Location = new System.Drawing.Point(160, 40);
			this.splitterLgChTop.Name = "splitterLgChTop";
			this.splitterLgChTop.Size = new System.Drawing.Size(472, 1);
			this.splitterLgChTop.TabIndex = 1;
			this.splitterLgChTop.TabStop = false;
			this.splitterLgChTop.Visible = false;
			// 
			// panelLgChLeft
			// 
			this.panelLgChLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLgChLeft.Location = new System.Drawing.Point(0, 40);
			this.panelLgChLeft.Name = "panelLgChLeft";
			this.panelLgChLeft.Size = new System.Drawing.Size(160, 292);
			this.panelLgChLeft.TabIndex = 2;
			// 
			// panelLgChTop
			// 
			this.panelLgChTop.Controls.Add(this.labelSelectEqu);
			this.panelLgChTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelLgChTop.Location = new System.Drawing.Point(0, 0);
			this.panelLgChTop.Name = "panelLgChTop";
			this.panelLgChTop.Size = new System.Drawing.Size(632, 40);
			this.panelLgChTop.TabIndex = 0;
			// 
			// labelSelectEqu
			// 
			this.labelSelectEqu.AutoSize = true;
			this.labelSelectEqu.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelSelectEqu.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelSelectEqu.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSelectEqu.Location = new System.Drawing.Point(0, 0);
			this.labelSelectEqu.Name = "labelSelectEqu";
			this.labelSelectEqu.Size = new System.Drawing.Size(149, 25);
			this.labelSelectEqu.TabIndex = 17;
			this.labelSelectEqu.Text = "Select Equation:";
			// 
			// panelFinish
			// 
			this.panelFinish.Controls.Add(this.splitterFinishTop);
			this.panelFinish.Controls.Add(this.panelFinishTop);
			this.panelFinish.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelFinish.Location = new System.Drawing.Point(0, 0);
			this.panelFinish.Name = "panelFinish";
			this.panelFinish.Size = new System.Drawing.Size(632, 332);
			this.panelFinish.TabIndex = 1;
			// 
			// splitterFinishTop
			// 
			this.splitterFinishTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterFinishTop.Enabled = false;
			this.splitterFinishTop.Location = new System.Drawing.Point(0, 104);
			this.splitterFinishTop.Name = "splitterFinishTop";
			this.splitterFinishTop.Size = new System.Drawing.Size(632, 1);
			this.splitterFinishTop.TabIndex = 1;
			this.splitterFinishTop.TabStop = false;
			this.splitterFinishTop.Visible = false;
			// 
			// panelFinishTop
			// 
			this.panelFinishTop.Controls.Add(this.labelFinishContent);
			this.panelFinishTop.Controls.Add(this.labelFinish);
			this.panelFinishTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelFinishTop.Location = new System.Drawing.Point(0, 0);
			this.panelFinishTop.Name = "panelFinishTop";
			this.panelFinishTop.Size = new System.Drawing.Size(632, 104);
			this.panelFinishTop.TabIndex = 0;
			// 
			// labelFinishContent
			// 
			this.labelFinishContent.AutoSize = true;
			this.labelFinishContent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelFinishContent.Location = new System.Drawing.Point(0, 48);
			this.labelFinishContent.Name = "labelFinishContent";
			this.labelFinishContent.Size = new System.Drawing.Size(276, 16);
			this.labelFinishContent.TabIndex = 20;
			this.labelFinishContent.Text = "The equation has been saved to the system database.";
			// 
			// labelFinish
			// 
			this.labelFinish.AutoSize = true;
			this.labelFinish.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelFinish.Location = new System.Drawing.Point(0, 0);
			this.labelFinish.Name = "labelFinish";
			this.labelFinish.Size = new System.Drawing.Size(265, 25);
			this.labelFinish.TabIndex = 19;
			this.labelFinish.Text = "Equation Edit was successful!";
			// 
			// splitterBaseBottom
			// 
			this.splitterBaseBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitterBaseBottom.Enabled = false;
			this.splitterBaseBottom.Location = new System.Drawing.Point(0, 412);
			this.splitterBaseBottom.Name = "splitterBaseBottom";
			this.splitterBaseBottom.Size = new System.Drawing.Size(632, 1);
			this.splitterBaseBottom.TabIndex = 25;
			this.splitterBaseBottom.TabStop = false;
			this.splitterBaseBottom.Visible = false;
			// 
			// panelBaseBottom
			// 
			this.panelBaseBottom.Controls.Add(this.splitterBaseBottomRight);
			this.panelBaseBottom.Controls.Add(this.panelBaseBottomRight);
			this.panelBaseBottom.Controls.Add(this.splitterBaseBottomLeft);
			this.panelBaseBottom.Controls.Add(this.panelBaseBottomLeft);
			this.panelBaseBottom.Controls.Add(this.splitterBaseBottomTop);
			this.panelBaseBottom.Controls.Add(this.panelBaseBottomTop);
			this.panelBaseBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBaseBottom.Location = new System.Drawing.Point(0, 413);
			this.panelBaseBottom.Name = "panelBaseBottom";
			this.panelBaseBottom.Size = new System.Drawing.Size(632, 40);
			this.panelBaseBottom.TabIndex = 24;
			// 
			// splitterBaseBottomRight
			// 
			this.splitterBaseBottomRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitterBaseBottomRight.Enabled = false;
			this.splitterBaseBottomRight.Location = new System.Drawing.Point(375, 11);
			this.splitterBaseBottomRight.Name = "splitterBaseBottomRight";
			this.splitterBaseBottomRight.Size = new System.Drawing.Size(1, 29);
			this.splitterBaseBottomRight.TabIndex = 5;
			this.splitterBaseBottomRight.TabStop = false;
			this.splitterBaseBottomRight.Visible = false;
			// 
			// panelBaseBottomRight
			// 
			this.panelBaseBottomRight.Controls.Add(this.cmdCancel);
			this.panelBaseBottomRight.Controls.Add(this.cmdNext);
			this.panelBaseBottomRight.Controls.Add(this.cmdBack);
			this.panelBaseBottomRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelBaseBottomRight.Location = new System.Drawing.Point(376, 11);
			this.panelBaseBottomRight.Name = "panelBaseBottomRight";
			this.panelBaseBottomRight.Size = new System.Drawing.Size(256, 29);
			this.panelBaseBottomRight.TabIndex = 4;
			// 
			// cmdCancel
			// 
			this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdCancel.Location = new System.Drawing.Point(168, 0);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(72, 24);
			this.cmdCancel.TabIndex = 17;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// cmdNext
			// 
			this.cmdNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdNext.Location = new System.Drawing.Point(88, 0);
			this.cmdNext.Name = "cmdNext";
			this.cmdNext.Size = new System.Drawing.Size(72, 24);
			this.cmdNext.TabIndex = 16;
			this.cmdNext.Text = "Next >";
			this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
			// 
			// cmdBack
			// 
			this.cmdBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdBack.Location = new System.Drawing.Point(16, 0);
			this.cmdBack.Name = "cmdBack";
			this.cmdBack.Size = new System.Drawing.Size(72, 24);
			this.cmdBack.TabIndex = 15;
			this.cmdBack.Text = "< Back";
			this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
			// 
			// splitterBaseBottomLeft
			// 
			this.splitterBaseBottomLeft.Enabled = false;
			this.splitterBaseBottomLeft.Location = new System.Drawing.Point(104, 11);
			this.splitterBaseBottomLeft.Name = "splitterBaseBottomLeft";
			this.splitterBaseBottomLeft.Size = new System.Drawing.Size(1, 29);
			this.splitterBaseBottomLeft.TabIndex = 3;
			this.splitterBaseBottomLeft.TabStop = false;
			this.splitterBaseBottomLeft.Visible = false;
			// 
			// panelBaseBottomLeft
			// 
			this.panelBaseBottomLeft.Controls.Add(this.cmdHelp);
			this.panelBaseBottomLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelBaseBottomLeft.Location = new System.Drawing.Point(0, 11);
			this.panelBaseBottomLeft.Name = "panelBaseBottomLeft";
			this.panelBaseBottomLeft.Size = new System.Drawing.Size(104, 29);
			this.panelBaseBottomLeft.TabIndex = 2;
			// 
			// cmdHelp
			// 
			this.cmdHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdHelp.Location = new System.Drawing.Point(8, 0);
			this.cmdHelp.Name = "cmdHelp";
			this.cmdHelp.Size = new System.Drawing.Size(72, 24);
			this.cmdHelp.TabIndex = 12;
			this.cmdHelp.Text = "Help";
			this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
			// 
			// splitterBaseBottomTop
			// 
			this.splitterBaseBottomTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterBaseBottomTop.Enabled = false;
			this.splitterBaseBottomTop.Location = new System.Drawing.Point(0, 8);
			this.splitterBaseBottomTop.Name = "splitterBaseBottomTop";
			this.splitterBaseBottomTop.Size = new System.Drawing.Size(632, 3);
			this.splitterBaseBottomTop.TabIndex = 1;
			this.splitterBaseBottomTop.TabStop = false;
			this.splitterBaseBottomTop.Visible = false;
			// 
			// panelBaseBottomTop
			// 
			this.panelBaseBottomTop.Controls.Add(this.bevelLine1);
			this.panelBaseBottomTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelBaseBottomTop.Location = new System.Drawing.Point(0, 0);
			this.panelBaseBottomTop.Name = "panelBaseBottomTop";
			this.panelBaseBottomTop.Size = new System.Drawing.Size(632, 8);
			this.panelBaseBottomTop.TabIndex = 0;
			// 
			// bevelLine1
			// 
			this.bevelLine1.Angle = 90;
			this.bevelLine1.Dock = System.Windows.Forms.DockStyle.Top;
			this.bevelLine1.Location = new System.Drawing.Point(0, 0);
			this.bevelLine1.Name = "bevelLine1";
			this.bevelLine1.Size = new System.Drawing.Size(632, 2);
			this.bevelLine1.TabIndex = 32;
			// 
			// splitterBaseTop
			// 
			this.splitterBaseTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterBaseTop.Enabled = false;
			this.splitterBaseTop.Location = new System.Drawing.Point(0, 72);
			this.splitterBaseTop.Name = "splitterBaseTop";
			this.splitterBaseTop.Size = new System.Drawing.Size(632, 8);
			this.splitterBaseTop.TabIndex = 23;
			this.splitterBaseTop.TabStop = false;
			this.splitterBaseTop.Visible = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(632, 72);
			this.pictureBox1.TabIndex = 22;
			this.pictureBox1.TabStop = false;
			// 
			// textSource2
			// 
			this.textSource2.Readonly = true;
			// 
			// NewEditEquWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 453);
			this.Controls.Add(this.panelBase);
			this.helpProvider.SetHelpKeyword(this, "/editequationwizard.htm");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(600, 400);
			this.Name = "NewEditEquWizard";
			this.helpProvider.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "NewEditEquWizard";
			this.Load += new System.EventHandler(this.NewEditEquationWizard_Load);
			this.panelBase.ResumeLayout(false);
			this.panelBaseTop.ResumeLayout(false);
			this.panelChangeOutput.ResumeLayout(false);
			this.panelChangeOutputLeftLeft.ResumeLayout(false);
			this.panelChangeOutputTop.ResumeLayout(false);
			this.panelEditor.ResumeLayout(false);
			this.panelEditorCentre.ResumeLayout(false);
			this.panelEditCenterLeft.ResumeLayout(false);
			this.panelEditCenterRight.ResumeLayout(false);
			this.panelEditorCentreTop.ResumeLayout(false);
			this.panelEditorBottom.ResumeLayout(false);
			this.panelEditorBottomRight.ResumeLayout(false);
			this.panelEditorBottomLeft.ResumeLayout(false);
			this.panelEditorBaseTop.ResumeLayout(false);
			this.panelLgCh.ResumeLayout(false);
			this.panelLgChLeftLeft.ResumeLayout(false);
			this.panelLgChTop.ResumeLayout(false);
			this.panelFinish.ResumeLayout(false);
			this.panelFinishTop.ResumeLayout(false);
			this.panelBaseBottom.ResumeLayout(false);
			this.panelBaseBottomRight.ResumeLayout(false);
			this.panelBaseBottomLeft.ResumeLayout(false);
			this.panelBaseBottomTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The help file name comes from the resources for the thread's current culture, not
		/// EquationUtility.CI, and is appended directly to the help folder path.
		/// </summary>
		private void ConfigureHelp()
		{
			// set the help namespace based on the locale
			// this code assumes that all help sub-folders have this same name
			try
			{
				// Any failure is swallowed so the form still opens; the help namespace then stays
				// unset.
				helpProvider.HelpNamespace = 
					Preferences.PathToHelpFiles() 
					+ EquationUtility.RM.GetString("HelpFile", System.Threading.Thread.CurrentThread.CurrentCulture);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Deletes the record currently held in m_EquInfo, so it is only meaningful after the first
		/// step has loaded an equation; returns the database call's success flag.
		/// </summary>
		private bool DeleteCurrentEquationFromDB()
		{
			return Preferences.PrefsSingleton.DeleteEquation(m_EquInfo);
		}

		/// <summary>
		/// Shows the next page
		/// </summary>
		public void ShowNextPage()
		{
			  // Calls the handler directly, so cmdNext.Enabled is not checked. The handler ignores
			  // both arguments.
			  cmdNext_Click(null, null);
		}

		/// <summary>
		/// Rebuilds listBoxReservedEqu with equation numbers already taken at the target logger and
		/// channel, which ValidateEquationNumber then refuses. Example: the source and target are
		/// the same logger and channel 3, the current number is 5, and the database returns 2, 5
		/// and 7. The list becomes 2 and 7, so 5 may be kept unless IsEqnNumberExistInOthers
		/// reports true. Moving the target to a channel whose list holds 5 adds 5, and reusing it
		/// is refused.
		/// </summary>
		private void UpdateReservedEquation()
		{
			try
			{
				// Set once the current equation's own number has been added, so later repeats of
				// it are skipped.
				bool bEqusNumSucceed = false;
				bool bSuccess=true;
				// The arrow cursor is set again at the end on normal completion.
				this.Cursor = Cursors.WaitCursor;
				listBoxReservedEqu.Items.Clear();
	
				// The keys array is read in the same enumeration order the combo was filled in, so
				// the combo index picks the matching channel type. Reordering either loop breaks
				// this mapping.
				int[] keys = new int[m_Changechlist.Count];
				m_Changechlist.Keys.CopyTo(keys, 0);		
				// Needs a selected change channel; the event caller returns early on index -1.
				m_ChangeChIndex = (ushort)keys[comboChangeChannel.SelectedIndex];
				
				// The current equation's own number is kept off the reserved list unless the
				// logger or channel target changed or this call returns true. Either way it is
				// added at most once, through bEqusNumSucceed.
				bSuccess=Preferences.PrefsSingleton.IsEqnNumberExistInOthers((int)m_ChangeLgIndex, 
												(int)m_ChangeChIndex, m_EquInfo.EqnNumber);

				// For a specific channel type the numbers come from GetApplicableEquations. Unlike
				// comboChannel_SelectedIndexChanged, no Factory or ChannelType filter is applied
				// here, so every returned number counts as taken.
				if (m_ChangeChIndex != 0) // a specified channel
				{
					listBoxReservedEqu.Items.Clear();
					System.Collections.ArrayList listEqus=new ArrayList();
					Preferences.PrefsSingleton.GetApplicableEquations((int) m_ChangeLgIndex, 
						(int) m_ChangeChIndex, ref listEqus);
					for (int i=0;i<listEqus.Count;i++)
					{
						StruShortEquationInfo structEqu =(StruShortEquationInfo)listEqus[i];
						if (structEqu.EqnNumber != m_EquInfo.EqnNumber)
						{
							listBoxReservedEqu.Items.Add( structEqu.EqnNumber);
						}
						else
							//if Logger&channle type change or (Logger&channle type not change and equation number not change)
							if (m_ChIndex != m_ChangeChIndex
								|| m_LgIndex != m_ChangeLgIndex
								|| bSuccess)
						{
							// The flag keeps the current number from being listed twice when the
							// source list repeats it.
							if (!bEqusNumSucceed)
							{
								bEqusNumSucceed=true;
								listBoxReservedEqu.Items.Add( m_EquInfo.EqnNumber);
							}
						}
					}
				}
				else // (channel type = 0) Enablerd all channels options
				{
					System.Collections.ArrayList listEqus=new ArrayList();
					// With channel type 0 the logger-wide list is used; its items are boxed ints,
					// which the casts below unbox.
					listEqus = Preferences.PrefsSingleton.GetEquationList(
						(int) m_ChangeLgIndex, 0);

					for (int i=0;i<listEqus.Count;i++)
					{
						if ((int)listEqus[i] != m_EquInfo.EqnNumber )
						{
							listBoxReservedEqu.Items.Add( (int)listEqus[i]);
						}
						else
							if (m_ChIndex != m_ChangeChIndex
							|| m_LgIndex != m_ChangeLgIndex
							|| bSuccess)
						{
							if (!bEqusNumSucceed)
							{
								bEqusNumSucceed=true;
								listBoxReservedEqu.Items.Add( m_EquInfo.EqnNumber);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure propagates to the caller, such as cmdNext_Click, whose catch reports
				// it.
				throw ex;
			}
			
			this.Cursor = Cursors.Arrow;
		}
		
		/// <summary>
		/// Clears all five selection combos, then fills both logger combos from a fresh subgroup
		/// list. Returns false only when the list cannot be read; other errors are rethrown.
		/// </summary>
		private bool LoadLogger()
		{
			try
			{
				comboLogger.Items.Clear();
				comboChannel.Items.Clear();
				comboEquations.Items.Clear();
				comboChangeLogger.Items.Clear();
				comboChangeChannel.Items.Clear();
				// Passed by ref, so the previous contents of m_lglist are replaced by the call.
				bool rc = Preferences.PrefsSingleton.GetLoggerSubGroupList(ref m_lglist, false);
				if (!rc)
					return false;

				// Entry 0 of m_lglist is never shown, so combo index n always maps to m_lglist[n +
				// 1]. Both comboLogger and comboChangeLogger rely on this offset.
				for (int i = 1; i < m_lglist.Count; i++)
				{
					StruLoggerSubGroupInfo sgi = (StruLoggerSubGroupInfo) m_lglist[i];

					comboLogger.Items.Add(sgi.SubGroup_Description);
					comboChangeLogger.Items.Add(sgi.SubGroup_Description);
				}

				// No logger is preselected. Next and Invoke stay disabled until an equation is
				// chosen in comboEquations_SelectedIndexChanged.
				comboLogger.SelectedIndex = -1;
				// Both buttons remain disabled on this path, so a successful load still needs an
				// equation pick before navigation.
				buttonInvoke.Enabled = false;
				cmdNext.Enabled = false;
			}
			catch (Exception e)
			{
				throw e;
			}
			return true;
		}
		
		/// <summary>
		/// Returns true only for a non-empty, all-digit number from 0 to 255 that is not in
		/// listBoxReservedEqu. Each refusal shows its own warning: empty or non-digit text, too
		/// large a value, or a duplicate number.
		/// </summary>
		private bool ValidateEquationNumber()
		{
			try
			{
				// The trimmed text is written back so the later int.Parse calls in cmdNext_Click
				// read the same value that was checked here.
				textBoxChangeEquation.Text=textBoxChangeEquation.Text.Trim();
				
				int iLength = textBoxChangeEquation.Text.Length;

				if (iLength == 0)
				{
					// An empty box uses the same message as non-digit text.
					MessageBox.Show(this, EquationUtility.RM.GetString("InvalidParameter", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				// Accepts only ASCII '0' to '9', so signs, inner spaces and other digit scripts
				// are rejected before parsing.
				for (int j=0; j<iLength; j++)
				{
					if (textBoxChangeEquation.Text[j] < '0' || textBoxChangeEquation.Text[j] > '9')
					{
						MessageBox.Show(this, EquationUtility.RM.GetString("InvalidParameter", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}

				// Only digits remain, but more than ten digits or a value over int.MaxValue still
				// makes int.Parse throw. That exception reaches the catch in cmdNext_Click.
				int iEquNum = int.Parse(textBoxChangeEquation.Text);

				// Valid numbers are 0 to 255 inclusive; for example "256" is refused and "007"
				// passes as 7.
				if (iEquNum > 255)
				{
					MessageBox.Show(this, EquationUtility.RM.GetString("InvalidEquNumber", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			
				// The list holds boxed int values added by UpdateReservedEquation, and the
				// unboxing cast needs exactly int.
				for (int j=0; j<listBoxReservedEqu.Items.Count; j++)
				{
					 int intTemp=(int)listBoxReservedEqu.Items[j];

					if (iEquNum == intTemp)
					{
						MessageBox.Show(this, EquationUtility.RM.GetString("DuplicateEquNumber", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}

				return true;
			}
			catch (Exception e)
			{
				throw e;
			}
		}
		
		/// <summary>
		/// Replaces the designer's English captions with strings from EquationUtility.RM in culture
		/// EquationUtility.CI. It runs from the load handler, after InitializeComponent has set the
		/// defaults.
		/// </summary>
		private void LoadResources()
		{
			this.cmdHelp.Text = EquationUtility.RM.GetString("Help", EquationUtility.CI);
			this.cmdBack.Text = EquationUtility.RM.GetString("Back", EquationUtility.CI);
			this.cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
			this.cmdCancel.Text = EquationUtility.RM.GetString("Cancel", EquationUtility.CI);
			this.labelFinish.Text = EquationUtility.RM.GetString("EditEqu_Finish", EquationUtility.CI);
			this.labelFinishContent.Text = EquationUtility.RM.GetString("EditEqu_FinishContent", EquationUtility.CI);
			this.labelSelectEqu.Text = EquationUtility.RM.GetString("SelectEquation", EquationUtility.CI);
			this.labelLoggerType.Text = EquationUtility.RM.GetString("LoggerType", EquationUtility.CI);
			this.labelChannelType.Text = EquationUtility.RM.GetString("ChannelType", EquationUtility.CI);
			this.labelEquation.Text = EquationUtility.RM.GetString("Equation", EquationUtility.CI);
			this.labelEditEqu.Text = EquationUtility.RM.GetString("EditEquation", EquationUtility.CI);
			this.buttonInvoke.Text = EquationUtility.RM.GetString("EditEqu_AddOther", EquationUtility.CI);
			this.buttonTest.Text = EquationUtility.RM.GetString("ValidateEquation", EquationUtility.CI);
			this.labelReservedEquation.Text = EquationUtility.RM.GetString("ReservedEqu", EquationUtility.CI);
			this.labelChangeLogger.Text = EquationUtility.RM.GetString("LoggerType", EquationUtility.CI);
			this.labelChangeChannel.Text = EquationUtility.RM.GetString("ChannelType", EquationUtility.CI);
			this.labelChangeEquation.Text = EquationUtility.RM.GetString("Equation", EquationUtility.CI);
			// The window title is also localized, replacing the designer name.
			this.Text = EquationUtility.RM.GetString("EditEquWizard", EquationUtility.CI);
			this.labelChangeDesc.Text = EquationUtility.RM.GetString("EquDesc", EquationUtility.CI);
			this.labelchangeOutput.Text = EquationUtility.RM.GetString("Output", EquationUtility.CI);
		
			// strings used in the editor control
			StringConsts.MenuUndoCaption = EquationUtility.RM.GetString("MenuUndo", EquationUtility.CI);
			// These captions are assigned on the StringConsts type rather than on syntaxEditor,
			// and are fed into the editor control's context menu.
			StringConsts.MenuRedoCaption = EquationUtility.RM.GetString("MenuRedo", EquationUtility.CI);
			StringConsts.MenuCutCaption = EquationUtility.RM.GetString("MenuCut", EquationUtility.CI);
			StringConsts.MenuCopyCaption = EquationUtility.RM.GetString("MenuCopy", EquationUtility.CI);
			StringConsts.MenuPasteCaption = EquationUtility.RM.GetString("MenuPaste", EquationUtility.CI);
			StringConsts.MenuDeleteCaption = EquationUtility.RM.GetString("MenuDelete", EquationUtility.CI);
			StringConsts.MenuSelectAllCaption = EquationUtility.RM.GetString("MenuSelectAll", EquationUtility.CI);
		}

		/// <summary>
		/// Shows exactly one of the four page panels and sets Back, Next and Cancel for it. It does
		/// not change m_CurPage, so the caller sets that first.
		/// </summary>
		private void ShowPage(enumPageIndex index)
		{
			switch (index)
			{
				case enumPageIndex.PageLgch:
					this.panelChangeOutput.Visible=false;
					this.panelLgCh.Visible=true;
					this.panelEditor.Visible=false;
					this.panelFinish.Visible=false;
					// Back is disabled on the first page, which also explains why cmdBack_Click
					// has no PageLgch case.
					this.cmdBack.Enabled=false;
					this.cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
					cmdCancel.Enabled = true;
					cmdNext.DialogResult = DialogResult.None;
					break;
				case enumPageIndex.PageEquation:
					this.panelChangeOutput.Visible=false;
					this.panelEditor.Visible=true;
					this.panelLgCh.Visible=false;
					this.panelFinish.Visible=false;
					this.cmdBack.Enabled=true;
					this.cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
					cmdCancel.Enabled = true;
					cmdNext.DialogResult = DialogResult.None;
					break;
				case enumPageIndex.PageChangeOutput:
					this.panelChangeOutput.Visible=true;
					this.panelEditor.Visible=false;
					this.panelLgCh.Visible=false;
					this.panelFinish.Visible=false;
					this.cmdBack.Enabled=true;
					// The Next caption becomes Save here, because clicking it on this page writes
					// the equation to the database.
					this.cmdNext.Text = EquationUtility.RM.GetString("Save", EquationUtility.CI);
					cmdCancel.Enabled = true;
					cmdNext.DialogResult = DialogResult.None;
					break;
				case enumPageIndex.PageFinish:
					this.panelChangeOutput.Visible=false;
					this.panelEditor.Visible=false;
					this.panelLgCh.Visible=false;
					this.panelFinish.Visible=true;
					this.cmdBack.Enabled=true;
					// With DialogResult OK, the Finish button also closes a modally shown wizard
					// with OK.
					cmdNext.DialogResult = DialogResult.OK;
					this.cmdNext.Text = EquationUtility.RM.GetString("Finish", EquationUtility.CI);
					// Cancel is disabled on the finish page, matching the check in
					// cmdCancel_Click.
					cmdCancel.Enabled = false;
					break;
			}
			// Processes pending messages so the newly visible panel paints before the next,
			// possibly slow, step runs.
			Application.DoEvents();
		}
		
		/// <summary>
		/// Returns the whole editor text, including the line breaks padded around the source when
		/// it was loaded.
		/// </summary>
		private string GetSourceCodeFromScriptControl()
		{
			return syntaxEditor.Text;
		}

		/// <summary>
		/// Positions the combo boxes on the Logger, Channel and Equation
		/// </summary>
		/// <param name="lgtype">Logger type</param>
		/// <param name="chtype">Channel type</param>
		/// <param name="equnumber">Equation number</param>
		public bool LocateEquation(int lgtype, int chtype, int equnumber)
		{
			// Several m_lglist entries can share a resolution ID, and the first whose channel and
			// equation are found wins. On failure the combos are left on the last entry tried.
			// Logger type 0, which an import gives every legacy equation, is the unshown entry 0,
			// so the shown legacy loggers are tried for it.
			bool found = false;
			try
			{
				for (int i = 1; i < m_lglist.Count; i++)
				{
					StruLoggerSubGroupInfo sgi = (StruLoggerSubGroupInfo) m_lglist[i];
					if (sgi.SubGroup_Resolution_ID == lgtype || (lgtype == (int) EnumEqnLoggerType.LOGGER_LEGACY && sgi.SubGroup_Resolution == 0))
					{
						// Delegates to the private overload, which moves the combos even when it
						// then fails to find the channel or equation.
						if (LocateEquation(i, lgtype, chtype, equnumber))
						{
							found = true;
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are reported through PromptErrorMsg and the method returns false instead
				// of throwing.
				Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
			return found;
		}
		
		/// <summary>
		/// Positions the combo boxes on the Logger, Channel and Equation
		/// </summary>
		/// <param name="argLoggerSubGroupInfo">The structure with the Logger info</param>
		/// <param name="argEquationInfo">The structure with the Equation info</param>
		public bool LocateEquation(StruLoggerSubGroupInfo argLoggerSubGroupInfo, StruEquationInfo argEquationInfo) 
		{
			bool found = false;
			try
			{
				int lgtype = argEquationInfo.EqnLoggerType;
				int chtype = argEquationInfo.EqnChannelType;
				int equnumber = argEquationInfo.EqnNumber;

				// If the given logger's resolution ID differs from the equation's logger type,
				// nothing is searched or changed and the result is false.
				if (argLoggerSubGroupInfo.SubGroup_Resolution_ID == lgtype)
				{
					for (int i = 1; i < m_lglist.Count; i++)
					{
						StruLoggerSubGroupInfo sgi = (StruLoggerSubGroupInfo) m_lglist[i];
						// The description must also match, so the intended entry is chosen among
						// those sharing the resolution ID.
						if (sgi.SubGroup_Resolution_ID == lgtype && sgi.SubGroup_Description == argLoggerSubGroupInfo.SubGroup_Description && LocateEquation(i, lgtype, chtype, equnumber))
						{
							found = true;
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
			return found;
		}

		/// <summary>
		/// Selects the logger at m_lglist index lglistIndex, then the channel whose key equals
		/// chtype, then the equation numbered equnumber. Each selection fires the handler that
		/// reloads the lists the next step reads. Returns true only when all three are found.
		/// </summary>
		private bool LocateEquation(int lglistIndex, int lgtype, int chtype, int equnumber)
		{
			try
			{
				// Converts the m_lglist index back to a combo index, e.g. m_lglist[3] is combo
				// item 2. Setting it fires comboLogger_SelectedIndexChanged, which reloads
				// m_chlist and the channel combos before they are searched below.
				comboLogger.SelectedIndex = lglistIndex - 1;
				// Setting the change logger fires its own handler, which reloads m_Changechlist
				// and comboChangeChannel.
				comboChangeLogger.SelectedIndex = comboLogger.SelectedIndex;
				// keys[i] lines up with comboChannel item i only because both come from one pass
				// over m_chlist in the same order.
				int[] keys = new int[m_chlist.Count];
				m_chlist.Keys.CopyTo(keys, 0);		
				// Keys are compared after a ushort cast. For example, key 3 matches chtype 3, and
				// that position is selected in both channel combos.
				for (int i = 0; i < comboChannel.Items.Count; i++)
				{
					if ((ushort) keys[i] == chtype)
					{
						comboChannel.SelectedIndex = i;
						comboChangeChannel.SelectedIndex = comboChannel.SelectedIndex;
						// m_equlist has just been rebuilt by the channel combo's handler, fired by
						// the line above.
						for (int j = 0; j < m_equlist.Count; j++)
						{
							EquationEntry ee = (EquationEntry) m_equlist[j];
							if (equnumber == ee.equnumber)
							{
								// This fires comboEquations_SelectedIndexChanged, which records
								// the number and enables Next and Invoke.
								comboEquations.SelectedIndex = j;
								return true;
							}
						}
					}
				}
				// Reached when no channel key matches, or when the matching channel has no
				// equation with that number.
				return false;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
				return false;
			}
		}

		/// <summary>
		/// Changes the Logger type
		/// </summary>
		/// <param name="lgtype">The new type of Logger to set in the combo boxes</param>
		public bool ChangeLoggerType(int lgtype)
		{
			// Searches m_lglist from entry 1 for the first matching resolution ID. When nothing
			// matches the loop ends at m_lglist.Count, one more than the combo count. Example:
			// with four list entries the combo has three items; a match at i = 2 selects item 1,
			// and no match leaves i = 4, which fails the check below.
			try
			{
				int i;
				for (i = 1; i < m_lglist.Count; i++)
				{
					if (((StruLoggerSubGroupInfo) m_lglist[i]).SubGroup_Resolution_ID == lgtype)
						 break;
				}
				if (i <=comboLogger.Items.Count)
				{
					comboLogger.SelectedIndex = i-1;
					comboChangeLogger.SelectedIndex = comboLogger.SelectedIndex;
					return true;
				}
				return false;
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Changes the Channel type
		/// </summary>
		/// <param name="chtype">The new Channel type to set in the combo boxes</param>
		public bool ChangeChannelType(int chtype)
		{
			try
			{
				// Uses the same key order as comboChannel, so position i in keys is combo item i.
				// If the loop runs to the end, no key matched and false is returned.
				int[] keys = new int[m_chlist.Count];
				m_chlist.Keys.CopyTo(keys, 0);		
				
				int i;
				for (i = 0; i < comboChannel.Items.Count; i++)
				{
					if ((ushort) keys[i] == chtype)
						break;
				}
				if (i < comboChannel.Items.Count)
				{ 
					comboChannel.SelectedIndex = i;
					comboChangeChannel.SelectedIndex = comboChannel.SelectedIndex;
					return true;
				}
				return false;
			}
			catch (Exception e)
			{
				throw e;
			}
		}
		
		/// <summary>
		/// Changes the Equation to use
		/// </summary>
		/// <param name="equnumber">The new type of Equation, that is, the Equation number</param>
		public bool ChangeEquationNumber(int equnumber)
		{
			// Searches only the current m_equlist, so the logger and channel must already be
			// selected for the number to be found.
			try
			{
				int i;
				for (i = 0; i < m_equlist.Count; i++)
				{
					EquationEntry ee = (EquationEntry) m_equlist[i];
					if (equnumber == ee.equnumber)
						break;
				}
				if (i < m_equlist.Count)
				{
					comboEquations.SelectedIndex = i;
					return true;
				}
				return false;
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Closing here ends the wizard without saving; edits made so far are not written.
		/// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel is ignored on the finish page because the equation has already been saved.
			if (m_CurPage != enumPageIndex.PageFinish)
				Close();
		}

		/// <summary>
		/// Asks for confirmation before deleting m_EquInfo. On success it returns to the first page
		/// with Next disabled. On failure it warns and leaves the page unchanged.
		/// </summary>
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(this, EquationUtility.RM.GetString("DeleteEquConfirm", EquationUtility.CI), 
				this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question)== DialogResult.Yes)
			{
				if (!DeleteCurrentEquationFromDB())
				{
					MessageBox.Show(this, EquationUtility.RM.GetString("DeleteEquFailure", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				m_CurPage = enumPageIndex.PageLgch;
				cmdNext.Enabled = false;
				ShowPage(m_CurPage);
			}
		}

		/// <summary>
		/// Opens the help file set by ConfigureHelp at the form's help keyword. If the namespace
		/// was never set, the resulting error is reported through PromptErrorMsg.
		/// </summary>
		private void cmdHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpKeyword(this));
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}

		/// <summary>
		/// Copies the picked entry's number and channel, enables Next and Invoke, and prefills the
		/// output page's number box, so keeping the original number is the default.
		/// </summary>
		private void comboEquations_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (comboEquations.SelectedIndex < 0)
				return;
			EquationEntry ee = (EquationEntry) m_equlist[comboEquations.SelectedIndex];
			m_EquIndex = (ushort) ee.equnumber;
			m_ChIndex = (ushort) ee.channel;
			buttonInvoke.Enabled = true;
			cmdNext.Enabled = true;
			this.textBoxChangeEquation.Text=m_EquIndex.ToString();
		}
		
		/// <summary>
		/// Reloads the target channel list for the chosen logger and selects its first channel.
		/// Through comboChangeChannel_SelectedIndexChanged, that refreshes the reserved list when
		/// NeedUpdateReservedEquation is set.
		/// </summary>
		private void comboChangeLogger_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (comboChangeLogger.SelectedIndex < 0)
					return;

				// The +1 undoes the skipped first m_lglist entry (see LoadLogger).
				StruLoggerSubGroupInfo sgi = (StruLoggerSubGroupInfo) m_lglist[comboChangeLogger.SelectedIndex + 1];
				m_ChangeLgIndex = (ushort) sgi.SubGroup_Resolution_ID;
				// Fetched by the subgroup's ID, while m_ChangeLgIndex keeps its resolution ID; the
				// two values play different roles.
				Preferences.PrefsSingleton.GetChannelList(sgi.SubGroup_ID, ref m_Changechlist); 

				comboChangeChannel.Items.Clear();

				foreach (DictionaryEntry entry in m_Changechlist)
				{
					comboChangeChannel.Items.Add(String.Format("{0}  [{1}]", entry.Value, entry.Key));
				}

				// A resolution ID of 0 locks the target channel combo, leaving it on the first
				// channel selected below.
				if (m_ChangeLgIndex == 0) // Enable all Loggers options
				{
					comboChangeChannel.Enabled = false;
				}
				else
				{
					comboChangeChannel.Enabled = true;
				}
				if (comboChangeChannel.Items.Count > 0)
					comboChangeChannel.SelectedIndex = 0;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Ignores the -1 index produced when the combo is cleared.
		/// </summary>
		private void comboChangeChannel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (comboChangeChannel.SelectedIndex < 0)
				return;
			// Refreshes only once the output page has been prepared (see the PageEquation step of
			// cmdNext_Click).
			if(NeedUpdateReservedEquation)
			 UpdateReservedEquation();
		}
		
		/// <summary>
		/// Tests the editor's current text by storing it in m_EquInfo first, so a later Next step
		/// sees the same source.
		/// </summary>
		private void buttonTest_Click(object sender, System.EventArgs e)
		{		
			m_EquInfo.EqnSource = GetSourceCodeFromScriptControl();
			// Only a pass shows a message here.
			if (EquationTemplate.TestEquation(m_EquInfo, false))
			   	MessageBox.Show(this, EquationUtility.RM.GetString("EquValidationPass", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Going back from the finish page returns to the output page, where pressing Save again
		/// calls UpdateEquation a second time.
		/// </summary>
		private void cmdBack_Click(object sender, System.EventArgs e)
		{
			switch (m_CurPage)
			{
				case enumPageIndex.PageEquation:
					m_CurPage = enumPageIndex.PageLgch;
					break;
				case enumPageIndex.PageFinish:
					m_CurPage = enumPageIndex.PageChangeOutput;
					break;
				case enumPageIndex.PageChangeOutput:
					m_CurPage= enumPageIndex.PageEquation;
					break;
			}
			ShowPage(m_CurPage);
		}

		/// <summary>
		/// Lets the user pick another equation in LoadEquationSource, opened with the current
		/// equation's GUID. It inserts a comment naming that equation and a call to it at the
		/// caret. Nothing is inserted if the dialog is not closed with OK.
		/// </summary>
		private void buttonInvoke_Click(object sender, System.EventArgs e)
		{
			try
			{
				LoadEquationSource frm = new LoadEquationSource(m_EquInfo.EqnGUID);
				if (frm.ShowDialog(this) == DialogResult.OK)
				{
					StruEquationInfo equ = new StruEquationInfo();
					equ = frm.GetEquationInfo();

					string LgDesc = "";
					string ChDesc = "";
					int nResolution=0;
					int nChannelType=0;

					Preferences.PrefsSingleton.GetLoggerInfo(equ.EqnLoggerType, ref LgDesc,ref nResolution);
					// Only the channel description ChDesc goes into the inserted text; the logger
					// part of the text comes from the dialog.
					Preferences.PrefsSingleton.GetChannelInfo(equ.EqnChannelType, ref ChDesc,ref nChannelType);

					// The leading apostrophe makes this a VB comment line in the script, e.g.
					// "'Calculate engineering value from A-> B [3]-> C [12]".
					string code = string.Format(
						"'Calculate engineering value from {0}->"							+ 
						" {1} [{2}]->"									+
						" {3} [{4}]", frm.GetLoggerDesc(), ChDesc, equ.EqnChannelType,
						equ.EqnDescription, equ.EqnNumber);

					// Starting a new line first keeps the comment from being appended to whatever
					// the caret's line already holds.
					syntaxEditor.Selection.NewLine();
					syntaxEditor.Selection.InsertString(code);
					syntaxEditor.Selection.NewLine();
					// Inserted at the caret below the comment line, referring to the chosen
					// equation by its GUID.
					code = "Eqn(\"" + equ.EqnGUID + "\", ANSWER0)";

					syntaxEditor.Selection.InsertString(code);

				}				 
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Reloads the channel list for the picked logger and refills both channel combos with the
		/// same items. It clears the equation combo and disables Next and Invoke until a channel
		/// and equation are picked again.
		/// </summary>
		private void comboLogger_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (comboLogger.SelectedIndex < 0)
					return;

				comboChannel.Items.Clear();
				comboEquations.Items.Clear();
				// Its handler fills comboChangeChannel, which is cleared and refilled from
				// m_chlist just below, leaving it with no selection.
				comboChangeLogger.SelectedIndex = comboLogger.SelectedIndex;
				comboChangeChannel.Items.Clear();
				// Same +1 offset as in LoadLogger: combo index 0 is m_lglist[1].
				StruLoggerSubGroupInfo sgi = (StruLoggerSubGroupInfo) m_lglist[comboLogger.SelectedIndex + 1];
				// The subgroup's resolution ID becomes the source logger type passed to the
				// equation queries.
				m_LgIndex = (ushort) sgi.SubGroup_Resolution_ID;
				Preferences.PrefsSingleton.GetChannelList(sgi.SubGroup_ID, ref m_chlist); 

				foreach (DictionaryEntry entry in m_chlist)
				{
					comboChannel.Items.Add(String.Format("{0}  [{1}]", entry.Value, entry.Key));
					comboChangeChannel.Items.Add(String.Format("{0}  [{1}]", entry.Value, entry.Key));
				}

				// With resolution 0 the user cannot pick a channel, so only code such as
				// LocateEquation can select one.
				if (m_LgIndex == 0) // Enable all Loggers options
				{
					comboChannel.Enabled = false;
				}
				else
				{
					comboChannel.Enabled = true;
				}
				comboChannel.SelectedIndex = -1;
				comboChannel.SelectedIndex = -1;				
				buttonInvoke.Enabled = false;
				cmdNext.Enabled = false;
			}
			catch (Exception ex)
			{
				throw ex;
			}	
		}

		/// <summary>
		/// Records the source channel type, mirrors the pick on the output page, and rebuilds
		/// m_equlist and comboEquations for the logger and channel. Nothing is preselected, so Next
		/// stays disabled.
		/// </summary>
		private void comboChannel_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			try
			{
				if (comboChannel.SelectedIndex < 0)
					return;
				
				int[] keys = new int[m_chlist.Count];
				m_chlist.Keys.CopyTo(keys, 0);
				m_ChIndex = (ushort) keys[comboChannel.SelectedIndex];
				// Mirrors the pick on the output page; that handler rebuilds the reserved list
				// only when NeedUpdateReservedEquation is true.
				comboChangeChannel.SelectedIndex = comboChannel.SelectedIndex;

				m_equlist.Clear();
				ArrayList list = new ArrayList();
				// The returned list is filtered below, so factory equations and other channel
				// types never reach m_equlist.
				Preferences.PrefsSingleton.GetApplicableEquations((int) m_LgIndex, 
					(int) m_ChIndex, ref list);
				for (int i=0;i<list.Count;i++)
				{
					StruShortEquationInfo equ =(StruShortEquationInfo)list[i];
					// Only non-factory equations of exactly this channel type are listed. The
					// m_equlist index i always matches comboEquations item i.
					if (equ.Factory == false )
					{
						if (equ.ChannelType == m_ChIndex)
						{
							EquationEntry ee;
							ee.logger = m_LgIndex; 
							ee.channel = m_ChIndex; 
							ee.equnumber = equ.EqnNumber; 
							ee.description = equ.EqnDescription;
							ee.equGUID =equ.EqnGUID;
							m_equlist.Add(ee);
						}
					}
				}

				comboEquations.Items.Clear();
				for (int i = 0; i < m_equlist.Count; i++)
				{
					EquationEntry ee = (EquationEntry) m_equlist[i];
					comboEquations.Items.Add(string.Format("{0}", ee.description));		
				}
				// No equation is preselected, so Next and Invoke remain disabled from the logger
				// handler until the user picks one.
				comboEquations.SelectedIndex =-1;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Runs the current step's work. When a step succeeds it advances m_CurPage and shows the
		/// new page. Any early return leaves the wizard on the same page. Exceptions from any step,
		/// including rethrown handler errors, are reported by the catch at the end.
		/// </summary>
		private void cmdNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				switch (m_CurPage)
				{
					case enumPageIndex.PageLgch:
						// With no equations listed for the chosen channel, Next does nothing.
						if (m_equlist.Count < 1)
						return;
						// SelectedIndex is -1 until an equation is picked, which would throw here.
						// The button is enabled only after a pick, but ShowNextPage bypasses that,
						// and the catch below then reports the error.
						EquationEntry ee = (EquationEntry) m_equlist[comboEquations.SelectedIndex];
						// If the record cannot be read, the wizard stays on the first page without
						// a message.
						if (!Preferences.PrefsSingleton.GetEquationInfoWithoutAxis((int)m_LgIndex, ee.channel, ee.equnumber, ref m_EquInfo))
							return;
						m_ChIndex = (ushort) ee.channel;
						m_EquIndex = (ushort) ee.equnumber;
						// Pins the record to the wizard's selection. UpdateReservedEquation
						// compares m_LgIndex and m_ChIndex with the output targets to detect a
						// move.
						m_EquInfo.EqnLoggerType =(int) m_LgIndex;
						m_EquInfo.EqnChannelType =(int) m_ChIndex;
						m_EquInfo.EqnNumber=(int)m_EquIndex;
						this.textBoxChangeDesc.Text = m_EquInfo.EqnDescription;
						// Replaces the placeholder text set at load with the stored source, padded
						// with two leading line breaks and one trailing.
						this.textSource1.Text="\r\n\r\n" + m_EquInfo.EqnSource+"\r\n";
						m_CurPage = enumPageIndex.PageEquation;
						break;
					case enumPageIndex.PageEquation:
						// Off while the change combos are set below, so their SelectedIndexChanged
						// handlers do not run UpdateReservedEquation early. The list is built once
						// explicitly, then the flag is turned back on so later user picks refresh
						// it.
						NeedUpdateReservedEquation = false;
						this.Cursor = Cursors.WaitCursor;
						// The editor text is copied into m_EquInfo before testing, so a failed
						// test still leaves the edited source there.
						m_EquInfo.EqnSource = GetSourceCodeFromScriptControl();
						if (!EquationTemplate.TestEquation(m_EquInfo, false))
						{
							this.Cursor = Cursors.Arrow;
							return;
						}
						// Starts the output page at the same logger and channel as the source.
						// Setting comboChangeLogger fires its handler, which reloads
						// m_Changechlist, so it must come before the channel index is set.
						comboChangeLogger.SelectedIndex = comboLogger.SelectedIndex;
						// Both channel combos were filled from the same subgroup's channel list in
						// the same order, so the source channel's index selects the same channel
						// type here.
						comboChangeChannel.SelectedIndex = comboChannel.SelectedIndex;
						// Built once here with the change fields now set, since the handlers above
						// skipped it while the flag was false.
						UpdateReservedEquation();
						NeedUpdateReservedEquation = true;
						m_CurPage = enumPageIndex.PageChangeOutput;
						this.Cursor = Cursors.Arrow;
						break;
					case enumPageIndex.PageChangeOutput: 
						// A refusal has already shown its message, so the page simply stays.
						if (!ValidateEquationNumber())
							return;

						m_EquInfo.EqnNumber=int.Parse(textBoxChangeEquation.Text);

						// The save uses the target logger and channel from the output page, not
						// the ones the equation was loaded from.
						m_EquInfo.EqnLoggerType=(int)m_ChangeLgIndex;
						m_EquInfo.EqnChannelType=(int)m_ChangeChIndex;
						m_EquInfo.EqnNumber=int.Parse(textBoxChangeEquation.Text);
						// The description comes from the box on the editor page, which was filled
						// from the loaded record.
						m_EquInfo.EqnDescription=this.textBoxChangeDesc.Text;

						// On failure the wizard stays on the output page, so the user can retry or
						// go back.
						if (!Preferences.PrefsSingleton.UpdateEquation(m_EquInfo))
						{
							MessageBox.Show(this, EquationUtility.RM.GetString("EquSaveFailure", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
						m_CurPage = enumPageIndex.PageFinish;	
						break;
					case enumPageIndex.PageFinish:
						// Closes the form; ShowPage set cmdNext's DialogResult to OK for this
						// page.
						Close();
						break;
				}
				// Reached only after a step succeeds; every early return above skips it, so the
				// visible page matches m_CurPage.
				ShowPage(m_CurPage);
			}
			catch (Exception ex)
			{
				// Without a preferences instance the error is dropped with no message.
				if (Preferences.PrefsSingleton != null)
					Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}

		}
		
		// ------ user interactions 
		private void NewEditEquationWizard_Load(object sender, System.EventArgs e)
		{
			// The parameter pane opens at 30% of the editor width, e.g. 0.30 × 632 = 189.6,
			// truncated to 189 pixels. A width of 1 keeps it collapsed but present.
			Editor2WidthRatio = 0.30f;
			// One pixel keeps the pane in the layout while collapsed, and the splitter is disabled
			// so it cannot be dragged open.
			panelEditCenterRight.Width=1;
			syntaxEditor2.Readonly=true;
			splitterEditCenterRight.Enabled=false;

			// The parameter pane uses its own lexer, not Parser, so it gets no script
			// registrations.
			textSource2.Lexer = this.ParaParser;
			syntaxEditor2.Lexer = this.ParaParser;
			syntaxEditor2.Source=this.textSource2;
			// The right pane is read-only and shows the standard variable code loaded in the
			// constructor.
			this.textSource2.Text =m_strDef;
			// Matches the collapsed one-pixel width set above.
			m_SecondEditExtended=false;
			
			// Registers the following assemblies with the script parser so that script can make use 
			// of the objects, methods and constants defined in them
			Parser.RegisterNamespace("System");
			Parser.RegisterNamespace("System.Windows.Forms");
			Parser.RegisterNamespace("ACR.PRIVONO.EquationUtility");
			Parser.RegisterNamespace("Microsoft.VisualBasic");

			// Registers the following object types with the script parser so that values of these 
			// types may be used internally in the script
			Parser.RegisterType("CDocument", typeof(CDocument), true);

			// registers the logger instance with the parser under the name 'Logger'
			// this is so the members of the instance are accessible by the script
			Parser.RegisterObject("Logger", m_Logger);

			// Set the parser and editor. The parser is used for syntax highlighting, 
			// and source needs to be associated with the parser at all times.
			
			textSource1.Lexer = Parser;
			syntaxEditor.Lexer = Parser;
			syntaxEditor.Source = this.textSource1;
			
			// Kept false during loading, so filling and selecting the change combos does not build
			// the reserved list before an equation has been read into m_EquInfo.
			NeedUpdateReservedEquation = false;
			// Localized captions are applied before LoadLogger, so the first page shows them when
			// it appears.
			LoadResources();

			// Adds line-number painting to whatever gutter options the editor already has.
			syntaxEditor.Gutter.Options |= GutterOptions.PaintLineNumbers;

			// A false result means the logger list could not be read, leaving the first page's
			// combos empty.
			bool rc = LoadLogger();
			if (!rc)
				cmdNext.Enabled = false;
			// Placeholder only; cmdNext_Click replaces it when an equation is loaded.
			textSource1.Text="\\R\\N'============================\r\n'Add your equation code here" + "\r\n\r\n\r\n\r\n"+"'========================\r\n'End of user code\r\n\r\n";
			// The wizard always starts on the selection page, whatever was set earlier.
			m_CurPage = enumPageIndex.PageLgch;
			ShowPage(m_CurPage);
		}
		
		/// <summary>
		/// Toggles the parameter pane between one pixel and Editor2WidthRatio of the editor panel's
		/// width, and lets the splitter be dragged only while the pane is open.
		/// </summary>
		private void btAvailablePara_Click(object sender, System.EventArgs e)
		{
			if (m_SecondEditExtended)
				panelEditCenterRight.Width = 1;
			else
				panelEditCenterRight.Width = (int) (Editor2WidthRatio * panelEditor.Width);
			m_SecondEditExtended = !m_SecondEditExtended;

			splitterEditCenterRight.Enabled = m_SecondEditExtended;
		}
		
		/// <summary>
		/// Handles SplitterMoved for splitterEditorCentreRight, as wired in InitializeComponent.
		/// </summary>
		private void splitterEditCenterRight_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			// Keeps the dragged width as a ratio so panelEditor_Resize can scale it, e.g. 250 /
			// 632 ≈ 0.396.
			Editor2WidthRatio = (float) panelEditCenterRight.Width / (float) panelEditor.Width;
			// Converting back from the ratio gives the same width, apart from truncation.
			panelEditCenterRight.Width = (int) (Editor2WidthRatio * panelEditor.Width);

			// The toggle sits on the pane's left edge, with the caption five pixels to its right.
			linkLabel1.Left = panelEditCenterRight.Left;
			labelPara.Left = linkLabel1.Right+5;
		}
		
		/// <summary>
		/// While expanded, the pane keeps its ratio of the editor width, e.g. 0.30 × 800 = 240
		/// pixels after a resize. While collapsed, only the toggle and caption move.
		/// </summary>
		private void panelEditor_Resize(object sender, System.EventArgs e)
		{
			if (m_SecondEditExtended)
			{
				panelEditCenterRight.Width = (int) (Editor2WidthRatio * panelEditor.Width);
				panelEditCenterRight.Width = (int) (Editor2WidthRatio * panelEditor.Width);
				linkLabel1.Left = panelEditCenterRight.Left;
				labelPara.Left = linkLabel1.Right+5;
				labelPara.Visible=true;
			}
			else
			{
				// When collapsed, the toggle sits 20 pixels in from the right edge of the main
				// editor, with the label 30 pixels further left.
				linkLabel1.Left = panelEditCenterLeft.Right-20;
				labelPara.Left = linkLabel1.Left-30-labelPara.Width;
			}
		}

		/// <summary>
		/// Collapses or expands the parameter pane. The arrow text shows the direction of the next
		/// click, and the splitter is shown and enabled only while expanded.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if (m_SecondEditExtended)
			{
				panelEditCenterRight.Width = 1;
				linkLabel1.Text = "<<";
				linkLabel1.Left = panelEditCenterLeft.Right-20;
				// The caption gap here is 20 pixels, against 30 in panelEditor_Resize, so the
				// caption shifts slightly at the next resize.
				labelPara.Left = linkLabel1.Left-20-labelPara.Width;
				splitterEditCenterRight.Visible=false;
				splitterEditorCentreRight.Enabled=false;
			}
			else
			{
				panelEditCenterRight.Width = (int) (Editor2WidthRatio * panelEditor.Width);
				linkLabel1.Text = ">>";
				linkLabel1.Left = panelEditCenterRight.Left;
				labelPara.Left = linkLabel1.Right+5;
				labelPara.Visible=true;
				splitterEditCenterRight.Visible=true;
				// Enables dragging of the splitter wired to splitterEditCenterRight_SplitterMoved,
				// so dragging records a new width ratio.
				splitterEditorCentreRight.Enabled=true;
			}
			m_SecondEditExtended = !m_SecondEditExtended;
		}

		/// <summary>
		/// Sets the same tooltip text on every hover, using a literal caption rather than a
		/// resource string.
		/// </summary>
		private void linkLabel1_MouseHover(object sender, System.EventArgs e)
		{
			toolTip1.SetToolTip(this.linkLabel1,"Available Parameters"); 
		}

		private void textBoxChangeDesc_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// Marked handled so F1 in the description box does not also open the form's help
			// topic.
			hlpevent.Handled=true;
		}
	}
}
