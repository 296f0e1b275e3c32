/*
 * A tabbed graph-settings panel that builds General, Styles, Fonts, Color, Lines and Axis pages of
 * check boxes, radio groups, spinners, colour buttons, font boxes and two C1FlexGrid tables.
 * Nearly every input's change event is wired to SetDirty, and grid edits go to SetDirtyLines or
 * SetDirtyAxes. A host learns of changes through DirtyFlagUpdateUI and DirtyFlagUpdateDATA, which
 * are raised by the protected On methods. The constructor builds the controls first, then calls
 * UpdateUI and LoadGraphSettingsUC.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace ACR.PRIVONO.TRPublic.GraphSettingsControl
{
	public partial class GraphSettingsUC : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.CheckBox checkGridInFront;
		/// <summary>
		/// Each page sets AutoScroll, so content larger than its 537x254 client area can be
		/// scrolled into view.
		/// </summary>
		private System.Windows.Forms.TabPage tabGeneral;
		private System.Windows.Forms.CheckBox checkMark;
		/// <summary>
		/// checkYAxis and checkComments are labelled Hide, so a tick turns the feature off, while
		/// checkMark and checkDataShadows turn theirs on.
		/// </summary>
		private System.Windows.Forms.CheckBox checkYAxis;
		private System.Windows.Forms.CheckBox checkComments;
		private System.Windows.Forms.CheckBox checkDataShadows;
		/// <summary>
		/// Sits on the X-Divisions row, next to numXDivisions; ticking it also marks the settings
		/// modified.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxXDivAuto;
		private System.Windows.Forms.TabPage tabStyles;
		private System.Windows.Forms.GroupBox groupBoxZoomStyle;
		private System.Windows.Forms.RadioButton radioZoomBox;
		private System.Windows.Forms.RadioButton radioZoomHorz;
		private System.Windows.Forms.GroupBox groupBoxViewingStyle;
		/// <summary>
		/// Switching a radio choice raises CheckedChanged on both the old and the new button, so
		/// SetDirty runs twice per switch, for example once moving from Color to Monochrome.
		/// </summary>
		private System.Windows.Forms.RadioButton radioStyleMonoPlusSymbol;
		private System.Windows.Forms.RadioButton radioStyleMono;
		private System.Windows.Forms.RadioButton radioStyleColor;
		private System.Windows.Forms.GroupBox groupBoxBorderStyle;
		private System.Windows.Forms.RadioButton radioBorderInset;
		private System.Windows.Forms.RadioButton radioBorderShadow;
		private System.Windows.Forms.RadioButton radioBorderThin;
		private System.Windows.Forms.RadioButton radioBorderNone;
		/// <summary>
		/// TextChanged fires on every keystroke, so typing a five-letter subtitle calls SetDirty
		/// five times.
		/// </summary>
		private System.Windows.Forms.TextBox txtSubTitle;
		private System.Windows.Forms.Label lblSubTitle;
		/// <summary>
		/// The main title holds up to 255 characters and the subtitle up to 128.
		/// </summary>
		private System.Windows.Forms.TextBox txtMainTitle;
		private System.Windows.Forms.Label lblMainTitle;
		/// <summary>
		/// Both division spinners run from 2 to 20 and start at 2. ValueChanged calls SetDirty; not
		/// Validated, which Mono raises on every control when the form closes.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numYDivisions;
		private System.Windows.Forms.NumericUpDown numXDivisions;
		/// <summary>
		/// Each group box holds its own radio buttons, so one choice can be checked per box.
		/// </summary>
		private System.Windows.Forms.RadioButton radioGridNone;
		private System.Windows.Forms.RadioButton radioGridY;
		private System.Windows.Forms.RadioButton radioGridX;
		private System.Windows.Forms.RadioButton radioGridBoth;
		private System.Windows.Forms.GroupBox groupBoxGridLines;
		private System.Windows.Forms.Label lblLineType;
		/// <summary>
		/// This is an owner-drawn drop-down list, so each entry is painted by
		/// comboLineType_DrawItem rather than shown as text.
		/// </summary>
		private System.Windows.Forms.ComboBox comboLineType;
		/// <summary>
		/// Pages appear in the order they are added to tabControl1 (General, Styles, Fonts, Color,
		/// Lines, Axis), not in the order of their TabIndex values.
		/// </summary>
		private System.Windows.Forms.TabPage tabFonts;
		private System.Windows.Forms.TabPage tabColor;
		private System.Windows.Forms.TabPage tabLines;
		private System.Windows.Forms.TabPage tabAxis;
		/// <summary>
		/// The Left, Right, Top and Bottom legend buttons get no explicit Size, so they keep the
		/// RadioButton default size.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBoxLegend;
		private System.Windows.Forms.RadioButton radioLegendRight;
		private System.Windows.Forms.RadioButton radioLegendLeft;
		private System.Windows.Forms.RadioButton radioLegendBottom;
		private System.Windows.Forms.RadioButton radioLegendTop;
		private System.Windows.Forms.RadioButton radioLegendNone;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// Each colour button keeps its colour in BackColor, and BackColorChanged marks the
		/// settings modified.
		/// </summary>
		private System.Windows.Forms.Button buttonDTForeColor;
		private System.Windows.Forms.Button buttonDTBackColor;
		private System.Windows.Forms.Label lblTableFore;
		private System.Windows.Forms.Label lblTableBack;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonAxisGridColor;
		private System.Windows.Forms.Button buttonTextColor;
		private System.Windows.Forms.Button buttonDeskBgColor;
		private System.Windows.Forms.Button buttonGraphBgColor;
		private System.Windows.Forms.Label lblShadowColor;
		private System.Windows.Forms.Label lblAxesAndGridlines;
		private System.Windows.Forms.Label lblTextColor;
		private System.Windows.Forms.Label lblDeskBackground;
		private System.Windows.Forms.Label lblGraphBackground;
		private System.Windows.Forms.Button buttonShadowColor;
		private System.Windows.Forms.Label lblXDiv;
		private System.Windows.Forms.Label lblYDiv;
		/// <summary>
		/// Each font box holds at most 30 characters and is chosen by mouse through its MouseDown
		/// handler. Both FontChanged and TextChanged mark the settings modified.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxFontMainTitle;
		private System.Windows.Forms.Label lblLegend;
		private System.Windows.Forms.Label lblSubTitle2;
		private System.Windows.Forms.Label lblMainTitle2;
		private System.Windows.Forms.TextBox textBoxFontLegends;
		private System.Windows.Forms.TextBox textBoxFontSubTitle;
		/// <summary>
		/// The logo button, label and check box start hidden.
		/// </summary>
		private System.Windows.Forms.Button buttonLogoBrowse;
		private System.Windows.Forms.Label labelLogo;
		private System.Windows.Forms.CheckBox checkBoxLogo;
		/// <summary>
		/// The lines grid handles Click, BeforeEdit, StartEdit, ValidateEdit, SetupEditor,
		/// CellButtonClick and AfterCollapse. The axes grid wires the same handlers except
		/// CellButtonClick and AfterCollapse.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridLines;
		/// <summary>
		/// The axes grid starts with no rows and no fixed header row. The lines grid starts with
		/// one row. Edits are flagged through SetDirtyAxes and SetDirtyLines.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridAxes;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// Nothing in InitializeComponent adds to this container, so it stays null here.
        /// </summary>
        protected System.ComponentModel.Container components = null;

        /// <summary>
        /// Raised for edits that only need the graph redrawn.
        /// </summary>
        public event EventHandler DirtyFlagUpdateUI;
        /// <summary>
        /// Raised for edits that need the graph data reloaded.
        /// </summary>
        public event EventHandler DirtyFlagUpdateDATA;

        /// <summary>
        /// InitializeComponent must run first, because until it runs every control field is null.
        /// Any change that UpdateUI or LoadGraphSettingsUC makes to a wired control also fires that
        /// control's change handler.
        /// </summary>
        public GraphSettingsUC()
        {
            InitializeComponent();
            UpdateUI();
            LoadGraphSettingsUC();
        }

        /// <summary>
        /// The null check keeps the raise from throwing when no handler is attached. Because the
        /// method is protected virtual, a subclass can override it and intercept the event.
        /// </summary>
        protected virtual void OnDirtyFlagUpdateUI(EventArgs e)
        {
            if (DirtyFlagUpdateUI != null)
                DirtyFlagUpdateUI(this, e);
        }

        /// <summary>
        /// Same pattern as OnDirtyFlagUpdateUI, but for DirtyFlagUpdateDATA.
        /// </summary>
        protected virtual void OnDirtyFlagUpdateDATA(EventArgs e)
        {
            if (DirtyFlagUpdateDATA != null)
                DirtyFlagUpdateDATA(this, e);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.buttonLogoBrowse = new System.Windows.Forms.Button();
            this.labelLogo = new System.Windows.Forms.Label();
            this.checkBoxLogo = new System.Windows.Forms.CheckBox();
            this.checkMark = new System.Windows.Forms.CheckBox();
            this.checkYAxis = new System.Windows.Forms.CheckBox();
            this.checkComments = new System.Windows.Forms.CheckBox();
            this.checkDataShadows = new System.Windows.Forms.CheckBox();
            this.txtSubTitle = new System.Windows.Forms.TextBox();
            this.lblSubTitle = new System.Windows.Forms.Label();
            this.txtMainTitle = new System.Windows.Forms.TextBox();
            this.lblMainTitle = new System.Windows.Forms.Label();
            this.groupBoxGridLines = new System.Windows.Forms.GroupBox();
            this.lblYDiv = new System.Windows.Forms.Label();
            this.lblXDiv = new System.Windows.Forms.Label();
            this.numYDivisions = new System.Windows.Forms.NumericUpDown();
            this.numXDivisions = new System.Windows.Forms.NumericUpDown();
            this.lblLineType = new System.Windows.Forms.Label();
            this.comboLineType = new System.Windows.Forms.ComboBox();
            this.radioGridNone = new System.Windows.Forms.RadioButton();
            this.radioGridY = new System.Windows.Forms.RadioButton();
            this.radioGridX = new System.Windows.Forms.RadioButton();
            this.radioGridBoth = new System.Windows.Forms.RadioButton();
            this.checkGridInFront = new System.Windows.Forms.CheckBox();
            this.checkBoxXDivAuto = new System.Windows.Forms.CheckBox();
            this.tabStyles = new System.Windows.Forms.TabPage();
            this.groupBoxZoomStyle = new System.Windows.Forms.GroupBox();
            this.radioZoomBox = new System.Windows.Forms.RadioButton();
            this.radioZoomHorz = new System.Windows.Forms.RadioButton();
            this.groupBoxViewingStyle = new System.Windows.Forms.GroupBox();
            this.radioStyleMonoPlusSymbol = new System.Windows.Forms.RadioButton();
            this.radioStyleMono = new System.Windows.Forms.RadioButton();
            this.radioStyleColor = new System.Windows.Forms.RadioButton();
            this.groupBoxBorderStyle = new System.Windows.Forms.GroupBox();
            this.radioBorderInset = new System.Windows.Forms.RadioButton();
            this.radioBorderShadow = new System.Windows.Forms.RadioButton();
            this.radioBorderThin = new System.Windows.Forms.RadioButton();
            this.radioBorderNone = new System.Windows.Forms.RadioButton();
            this.groupBoxLegend = new System.Windows.Forms.GroupBox();
            this.radioLegendRight = new System.Windows.Forms.RadioButton();
            this.radioLegendLeft = new System.Windows.Forms.RadioButton();
            this.radioLegendBottom = new System.Windows.Forms.RadioButton();
            this.radioLegendTop = new System.Windows.Forms.RadioButton();
            this.radioLegendNone = new System.Windows.Forms.RadioButton();
            this.tabFonts = new System.Windows.Forms.TabPage();
            this.textBoxFontLegends = new System.Windows.Forms.TextBox();
            this.textBoxFontSubTitle = new System.Windows.Forms.TextBox();
            this.textBoxFontMainTitle = new System.Windows.Forms.TextBox();
            this.lblLegend = new System.Windows.Forms.Label();
            this.lblSubTitle2 = new System.Windows.Forms.Label();
            this.lblMainTitle2 = new System.Windows.Forms.Label();
            this.tabColor = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonDTForeColor = new System.Windows.Forms.Button();
            this.buttonDTBackColor = new System.Windows.Forms.Button();
            this.lblTableFore = new System.Windows.Forms.Label();
            this.lblTableBack = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonAxisGridColor = new System.Windows.Forms.Button();
            this.buttonTextColor = new System.Windows.Forms.Button();
            this.buttonDeskBgColor = new System.Windows.Forms.Button();
            this.buttonGraphBgColor = new System.Windows.Forms.Button();
            this.lblShadowColor = new System.Windows.Forms.Label();
            this.lblAxesAndGridlines = new System.Windows.Forms.Label();
            this.lblTextColor = new System.Windows.Forms.Label();
            this.lblDeskBackground = new System.Windows.Forms.Label();
            this.lblGraphBackground = new System.Windows.Forms.Label();
            this.buttonShadowColor = new System.Windows.Forms.Button();
            this.tabLines = new System.Windows.Forms.TabPage();
            this.c1FlexGridLines = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tabAxis = new System.Windows.Forms.TabPage();
            this.c1FlexGridAxes = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tabControl1.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.groupBoxGridLines.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numYDivisions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numXDivisions)).BeginInit();
            this.tabStyles.SuspendLayout();
            this.groupBoxZoomStyle.SuspendLayout();
            this.groupBoxViewingStyle.SuspendLayout();
            this.groupBoxBorderStyle.SuspendLayout();
            this.groupBoxLegend.SuspendLayout();
            this.tabFonts.SuspendLayout();
            this.tabColor.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabLines.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridLines)).BeginInit();
            this.tabAxis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridAxes)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabGeneral);
            this.tabControl1.Controls.Add(this.tabStyles);
            this.tabControl1.Controls.Add(this.tabFonts);
            this.tabControl1.Controls.Add(this.tabColor);
            this.tabControl1.Controls.Add(this.tabLines);
            this.tabControl1.Controls.Add(this.tabAxis);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.HotTrack = true;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(545, 280);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabIndexChanged += new System.EventHandler(this.tabControl1_TabIndexChanged);
            // 
            // tabGeneral
            // 
            this.tabGeneral.AutoScroll = true;
            this.tabGeneral.Controls.Add(this.buttonLogoBrowse);
            this.tabGeneral.Controls.Add(this.labelLogo);
            this.tabGeneral.Controls.Add(this.checkBoxLogo);
            this.tabGeneral.Controls.Add(this.checkMark);
            this.tabGeneral.Controls.Add(this.checkYAxis);
            this.tabGeneral.Controls.Add(this.checkComments);
            this.tabGeneral.Controls.Add(this.checkDataShadows);
            this.tabGeneral.Controls.Add(this.txtSubTitle);
            this.tabGeneral.Controls.Add(this.lblSubTitle);
            this.tabGeneral.Controls.Add(this.txtMainTitle);
            this.tabGeneral.Controls.Add(this.lblMainTitle);
            this.tabGeneral.Controls.Add(this.groupBoxGridLines);
            this.tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Size = new System.Drawing.Size(537, 254);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = "General";
            // 
            // buttonLogoBrowse
            // 
            this.buttonLogoBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonLogoBrowse.Location = new System.Drawing.Point(24, 228);
            this.buttonLogoBrowse.Name = "buttonLogoBrowse";
            this.buttonLogoBrowse.Size = new System.Drawing.Size(108, 20);
            this.buttonLogoBrowse.TabIndex = 10;
            this.buttonLogoBrowse.Text = "Logo File";
            this.buttonLogoBrowse.Visible = false;
            this.buttonLogoBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // labelLogo
            // 
            this.labelLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelLogo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelLogo.Location = new System.Drawing.Point(142, 231);
            this.labelLogo.Name = "labelLogo";
            this.labelLogo.Size = new System.Drawing.Size(386, 16);
            this.labelLogo.TabIndex = 9;
            this.labelLogo.Visible = false;
            // 
            // checkBoxLogo
            // 
            this.checkBoxLogo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxLogo.Location = new System.Drawing.Point(24, 204);
            this.checkBoxLogo.Name = "checkBoxLogo";
            this.checkBoxLogo.Size = new System.Drawing.Size(180, 20);
            this.checkBoxLogo.TabIndex = 8;
            this.checkBoxLogo.TabStop = false;
            this.checkBoxLogo.Text = "Show Logo";
            this.checkBoxLogo.Visible = false;
            this.checkBoxLogo.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // checkMark
            // 
            this.checkMark.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkMark.Location = new System.Drawing.Point(24, 92);
            this.checkMark.Name = "checkMark";
            this.checkMark.Size = new System.Drawing.Size(184, 24);
            this.checkMark.TabIndex = 3;
            this.checkMark.TabStop = false;
            this.checkMark.Text = "Mark Data Points";
            this.checkMark.CheckStateChanged += new System.EventHandler(this.SetDirty);
            // 
            // checkYAxis
            // 
            this.checkYAxis.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkYAxis.Location = new System.Drawing.Point(24, 148);
            this.checkYAxis.Name = "checkYAxis";
            this.checkYAxis.Size = new System.Drawing.Size(184, 24);
            this.checkYAxis.TabIndex = 5;
            this.checkYAxis.TabStop = false;
            this.checkYAxis.Text = "Hide Y-Axis";
            this.checkYAxis.CheckStateChanged += new System.EventHandler(this.SetDirty);
            // 
            // checkComments
            // 
            this.checkComments.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkComments.Location = new System.Drawing.Point(24, 120);
            this.checkComments.Name = "checkComments";
            this.checkComments.Size = new System.Drawing.Size(184, 24);
            this.checkComments.TabIndex = 4;
            this.checkComments.TabStop = false;
            this.checkComments.Text = "Hide comments";
            this.checkComments.CheckStateChanged += new System.EventHandler(this.SetDirty);
            // 
            // checkDataShadows
            // 
            this.checkDataShadows.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkDataShadows.Location = new System.Drawing.Point(24, 176);
            this.checkDataShadows.Name = "checkDataShadows";
            this.checkDataShadows.Size = new System.Drawing.Size(184, 24);
            this.checkDataShadows.TabIndex = 6;
            this.checkDataShadows.TabStop = false;
            this.checkDataShadows.Text = "Enable data shadows";
            this.checkDataShadows.CheckStateChanged += new System.EventHandler(this.SetDirty);
            // 
            // txtSubTitle
            // 
            this.txtSubTitle.Location = new System.Drawing.Point(164, 40);
            this.txtSubTitle.MaxLength = 128;
            this.txtSubTitle.Name = "txtSubTitle";
            this.txtSubTitle.Size = new System.Drawing.Size(348, 20);
            this.txtSubTitle.TabIndex = 2;
            this.txtSubTitle.Text = "";
            this.txtSubTitle.TextChanged += new System.EventHandler(this.SetDirty);
            // 
            // lblSubTitle
            // 
            this.lblSubTitle.AutoSize = true;
            this.lblSubTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblSubTitle.Location = new System.Drawing.Point(20, 48);
            this.lblSubTitle.Name = "lblSubTitle";
            this.lblSubTitle.Size = new System.Drawing.Size(52, 16);
            this.lblSubTitle.TabIndex = 3;
            this.lblSubTitle.Text = "Sub Title:";
            // 
            // txtMainTitle
            // 
            this.txtMainTitle.Location = new System.Drawing.Point(164, 12);
            this.txtMainTitle.MaxLength = 255;
            this.txtMainTitle.Name = "txtMainTitle";
            this.txtMainTitle.Size = new System.Drawing.Size(348, 20);
            this.txtMainTitle.TabIndex = 1;
            this.txtMainTitle.Tag = "";
            this.txtMainTitle.Text = "";
            this.txtMainTitle.TextChanged += new System.EventHandler(this.SetDirty);
            // 
            // lblMainTitle
            // 
            this.lblMainTitle.AutoSize = true;
            this.lblMainTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblMainTitle.Location = new System.Drawing.Point(20, 16);
            this.lblMainTitle.Name = "lblMainTitle";
            this.lblMainTitle.Size = new System.Drawing.Size(56, 16);
            this.lblMainTitle.TabIndex = 1;
            this.lblMainTitle.Text = "Main Title:";
            // 
            // groupBoxGridLines
            // 
            this.groupBoxGridLines.Controls.Add(this.lblYDiv);
            this.groupBoxGridLines.Controls.Add(this.lblXDiv);
            this.groupBoxGridLines.Controls.Add(this.numYDivisions);
            this.groupBoxGridLines.Controls.Add(this.numXDivisions);
            this.groupBoxGridLines.Controls.Add(this.lblLineType);
            this.groupBoxGridLines.Controls.Add(this.comboLineType);
            this.groupBoxGridLines.Controls.Add(this.radioGridNone);
            this.groupBoxGridLines.Controls.Add(this.radioGridY);
            this.groupBoxGridLines.Controls.Add(this.radioGridX);
            this.groupBoxGridLines.Controls.Add(this.radioGridBoth);
            this.groupBoxGridLines.Controls.Add(this.checkGridInFront);
            this.groupBoxGridLines.Controls.Add(this.checkBoxXDivAuto);
            this.groupBoxGridLines.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBoxGridLines.Location = new System.Drawing.Point(216, 88);
            this.groupBoxGridLines.Name = "groupBoxGridLines";
            this.groupBoxGridLines.Size = new System.Drawing.Size(312, 136);
            this.groupBoxGridLines.TabIndex = 7;
            this.groupBoxGridLines.TabStop = false;
            this.groupBoxGridLines.Text = "Grid Lines";
            // 
            // lblYDiv
            // 
            this.lblYDiv.AutoSize = true;
            this.lblYDiv.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblYDiv.Location = new System.Drawing.Point(108, 50);
            this.lblYDiv.Name = "lblYDiv";
            this.lblYDiv.Size = new System.Drawing.Size(64, 16);
            this.lblYDiv.TabIndex = 14;
            this.lblYDiv.Text = "Y-Divisions:";
            // 
            // lblXDiv
            // 
            this.lblXDiv.AutoSize = true;
            this.lblXDiv.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblXDiv.Location = new System.Drawing.Point(108, 22);
            this.lblXDiv.Name = "lblXDiv";
            this.lblXDiv.Size = new System.Drawing.Size(64, 16);
            this.lblXDiv.TabIndex = 13;
            this.lblXDiv.Text = "X-Divisions:";
            // 
            // numYDivisions
            // 
            this.numYDivisions.Location = new System.Drawing.Point(264, 46);
            this.numYDivisions.Maximum = new System.Decimal(new int[] {
                                                                          20,
                                                                          0,
                                                                          0,
                                                                          0});
            this.numYDivisions.Minimum = new System.Decimal(new int[] {
                                                                          2,
                                                                          0,
                                                                          0,
                                                                          0});
            this.numYDivisions.Name = "numYDivisions";
            this.numYDivisions.Size = new System.Drawing.Size(40, 20);
            this.numYDivisions.TabIndex = 13;
            this.numYDivisions.TabStop = false;
            this.numYDivisions.Tag = "";
            this.numYDivisions.Value = new System.Decimal(new int[] {
                                                                        2,
                                                                        0,
                                                                        0,
                                                                        0});
            this.numYDivisions.ValueChanged += new System.EventHandler(this.SetDirty);
            // 
            // numXDivisions
            // 
            this.numXDivisions.Location = new System.Drawing.Point(264, 18);
            this.numXDivisions.Maximum = new System.Decimal(new int[] {
                                                                          20,
                                                                          0,
                                                                          0,
                                                                          0});
            this.numXDivisions.Minimum = new System.Decimal(new int[] {
                                                                          2,
                                                                          0,
                                                                          0,
                                                                          0});
            this.numXDivisions.Name = "numXDivisions";
            this.numXDivisions.Size = new System.Drawing.Size(40, 20);
            this.numXDivisions.TabIndex = 12;
            this.numXDivisions.TabStop = false;
            this.numXDivisions.Tag = "";
            this.numXDivisions.Value = new System.Decimal(new int[] {
                                                                        2,
                                                                        0,
                                                                        0,
                                                                        0});
            this.numXDivisions.ValueChanged += new System.EventHandler(this.SetDirty);
            // 
            // lblLineType
            // 
            this.lblLineType.AutoSize = true;
            this.lblLineType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblLineType.Location = new System.Drawing.Point(108, 78);
            this.lblLineType.Name = "lblLineType";
            this.lblLineType.Size = new System.Drawing.Size(53, 16);
            this.lblLineType.TabIndex = 10;
            this.lblLineType.Text = "Line type:";
            // 
            // comboLineType
            // 
            this.comboLineType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboLineType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLineType.Location = new System.Drawing.Point(228, 74);
            this.comboLineType.Name = "comboLineType";
            this.comboLineType.Size = new System.Drawing.Size(76, 21);
            this.comboLineType.TabIndex = 14;
            this.comboLineType.TabStop = false;
            this.comboLineType.SelectedIndexChanged += new System.EventHandler(this.SetDirty);
            this.comboLineType.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboLineType_DrawItem);
            // 
            // radioGridNone
            // 
            this.radioGridNone.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioGridNone.Location = new System.Drawing.Point(8, 20);
            this.radioGridNone.Name = "radioGridNone";
            this.radioGridNone.Size = new System.Drawing.Size(92, 24);
            this.radioGridNone.TabIndex = 8;
            this.radioGridNone.Text = "Non&e";
            this.radioGridNone.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // radioGridY
            // 
            this.radioGridY.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioGridY.Location = new System.Drawing.Point(8, 104);
            this.radioGridY.Name = "radioGridY";
            this.radioGridY.Size = new System.Drawing.Size(72, 24);
            this.radioGridY.TabIndex = 11;
            this.radioGridY.Text = "&Y";
            this.radioGridY.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // radioGridX
            // 
            this.radioGridX.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioGridX.Location = new System.Drawing.Point(8, 76);
            this.radioGridX.Name = "radioGridX";
            this.radioGridX.Size = new System.Drawing.Size(72, 24);
            this.radioGridX.TabIndex = 10;
            this.radioGridX.Text = "&X";
            this.radioGridX.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // radioGridBoth
            // 
            this.radioGridBoth.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioGridBoth.Location = new System.Drawing.Point(8, 48);
            this.radioGridBoth.Name = "radioGridBoth";
            this.radioGridBoth.Size = new System.Drawing.Size(92, 24);
            this.radioGridBoth.TabIndex = 9;
            this.radioGridBoth.Text = "&Both";
            this.radioGridBoth.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // checkGridInFront
            // 
            this.checkGridInFront.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkGridInFront.Location = new System.Drawing.Point(112, 104);
            this.checkGridInFront.Name = "checkGridInFront";
            this.checkGridInFront.Size = new System.Drawing.Size(156, 24);
            this.checkGridInFront.TabIndex = 15;
            this.checkGridInFront.TabStop = false;
            this.checkGridInFront.Text = "Grid in front of data";
            this.checkGridInFront.CheckStateChanged += new System.EventHandler(this.SetDirty);
            // 
            // checkBoxXDivAuto
            // 
            this.checkBoxXDivAuto.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxXDivAuto.Location = new System.Drawing.Point(180, 22);
            this.checkBoxXDivAuto.Name = "checkBoxXDivAuto";
            this.checkBoxXDivAuto.Size = new System.Drawing.Size(80, 12);
            this.checkBoxXDivAuto.TabIndex = 16;
            this.checkBoxXDivAuto.Text = "Auto";
            this.checkBoxXDivAuto.CheckStateChanged += new System.EventHandler(this.SetDirty);
            // 
            // tabStyles
            // 
            this.tabStyles.AutoScroll = true;
            this.tabStyles.Controls.Add(this.groupBoxZoomStyle);
            this.tabStyles.Controls.Add(this.groupBoxViewingStyle);
            this.tabStyles.Controls.Add(this.groupBoxBorderStyle);
            this.tabStyles.Controls.Add(this.groupBoxLegend);
            this.tabStyles.Location = new System.Drawing.Point(4, 22);
            this.tabStyles.Name = "tabStyles";
            this.tabStyles.Size = new System.Drawing.Size(537, 254);
            this.tabStyles.TabIndex = 5;
            this.tabStyles.Text = "Styles";
            // 
            // groupBoxZoomStyle
            // 
            this.groupBoxZoomStyle.Controls.Add(this.radioZoomBox);
            this.groupBoxZoomStyle.Controls.Add(this.radioZoomHorz);
            this.groupBoxZoomStyle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBoxZoomStyle.Location = new System.Drawing.Point(264, 8);
            this.groupBoxZoomStyle.Name = "groupBoxZoomStyle";
            this.groupBoxZoomStyle.Size = new System.Drawing.Size(248, 96);
            this.groupBoxZoomStyle.TabIndex = 19;
            this.groupBoxZoomStyle.TabStop = false;
            this.groupBoxZoomStyle.Text = "Zoom Style";
            // 
            // radioZoomBox
            // 
            this.radioZoomBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioZoomBox.Location = new System.Drawing.Point(16, 56);
            this.radioZoomBox.Name = "radioZoomBox";
            this.radioZoomBox.Size = new System.Drawing.Size(120, 24);
            this.radioZoomBox.TabIndex = 1;
            this.radioZoomBox.Text = "radioButton2";
            this.radioZoomBox.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // radioZoomHorz
            // 
            this.radioZoomHorz.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioZoomHorz.Location = new System.Drawing.Point(16, 24);
            this.radioZoomHorz.Name = "radioZoomHorz";
            this.radioZoomHorz.Size = new System.Drawing.Size(120, 24);
            this.radioZoomHorz.TabIndex = 0;
            this.radioZoomHorz.Text = "radioButton1";
            this.radioZoomHorz.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // groupBoxViewingStyle
            // 
            this.groupBoxViewingStyle.Controls.Add(this.radioStyleMonoPlusSymbol);
            this.groupBoxViewingStyle.Controls.Add(this.radioStyleMono);
            this.groupBoxViewingStyle.Controls.Add(this.radioStyleColor);
            this.groupBoxViewingStyle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBoxViewingStyle.Location = new System.Drawing.Point(24, 8);
            this.groupBoxViewingStyle.Name = "groupBoxViewingStyle";
            this.groupBoxViewingStyle.Size = new System.Drawing.Size(224, 96);
            this.groupBoxViewingStyle.TabIndex = 17;
            this.groupBoxViewingStyle.TabStop = false;
            this.groupBoxViewingStyle.Text = "Viewing Style";
            // 
            // radioStyleMonoPlusSymbol
            // 
            this.radioStyleMonoPlusSymbol.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioStyleMonoPlusSymbol.Location = new System.Drawing.Point(8, 64);
            this.radioStyleMonoPlusSymbol.Name = "radioStyleMonoPlusSymbol";
            this.radioStyleMonoPlusSymbol.Size = new System.Drawing.Size(168, 24);
            this.radioStyleMonoPlusSymbol.TabIndex = 2;
            this.radioStyleMonoPlusSymbol.Text = "Monochrome + Symbols";
            this.radioStyleMonoPlusSymbol.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // radioStyleMono
            // 
            this.radioStyleMono.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioStyleMono.Location = new System.Drawing.Point(8, 40);
            this.radioStyleMono.Name = "radioStyleMono";
            this.radioStyleMono.Size = new System.Drawing.Size(168, 24);
            this.radioStyleMono.TabIndex = 1;
            this.radioStyleMono.Text = "Monochrome";
            this.radioStyleMono.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // radioStyleColor
            // 
            this.radioStyleColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioStyleColor.Location = new System.Drawing.Point(8, 16);
            this.radioStyleColor.Name = "radioStyleColor";
            this.radioStyleColor.Size = new System.Drawing.Size(168, 24);
            this.radioStyleColor.TabIndex = 0;
            this.radioStyleColor.Text = "Color";
            this.radioStyleColor.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // groupBoxBorderStyle
            // 
            this.groupBoxBorderStyle.Controls.Add(this.radioBorderInset);
            this.groupBoxBorderStyle.Controls.Add(this.radioBorderShadow);
            this.groupBoxBorderStyle.Controls.Add(this.radioBorderThin);
            this.groupBoxBorderStyle.Controls.Add(this.radioBorderNone);
            this.groupBoxBorderStyle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBoxBorderStyle.Location = new System.Drawing.Point(24, 112);
            this.groupBoxBorderStyle.Name = "groupBoxBorderStyle";
            this.groupBoxBorderStyle.Size = new System.Drawing.Size(224, 128);
            this.groupBoxBorderStyle.TabIndex = 18;
            this.groupBoxBorderStyle.TabStop = false;
            this.groupBoxBorderStyle.Text = "Border Style";
            // 
            // radioBorderInset
            // 
            this.radioBorderInset.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioBorderInset.Location = new System.Drawing.Point(8, 96);
            this.radioBorderInset.Name = "radioBorderInset";
            this.radioBorderInset.Size = new System.Drawing.Size(112, 24);
            this.radioBorderInset.TabIndex = 3;
            this.radioBorderInset.Text = "Inset";
            this.radioBorderInset.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // radioBorderShadow
            // 
            this.radioBorderShadow.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioBorderShadow.Location = new System.Drawing.Point(8, 72);
            this.radioBorderShadow.Name = "radioBorderShadow";
            this.radioBorderShadow.Size = new System.Drawing.Size(112, 24);
            this.radioBorderShadow.TabIndex = 2;
            this.radioBorderShadow.Text = "Shadow";
            this.radioBorderShadow.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // radioBorderThin
            // 
            this.radioBorderThin.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioBorderThin.Location = new System.Drawing.Point(8, 48);
            this.radioBorderThin.Name = "radioBorderThin";
            this.radioBorderThin.Size = new System.Drawing.Size(112, 24);
            this.radioBorderThin.TabIndex = 1;
            this.radioBorderThin.Text = "Thin line";
            this.radioBorderThin.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // radioBorderNone
            // 
            this.radioBorderNone.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioBorderNone.Location = new System.Drawing.Point(8, 24);
            this.radioBorderNone.Name = "radioBorderNone";
            this.radioBorderNone.Size = new System.Drawing.Size(112, 24);
            this.radioBorderNone.TabIndex = 0;
            this.radioBorderNone.Text = "No Border";
            this.radioBorderNone.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // groupBoxLegend
            // 
            this.groupBoxLegend.Controls.Add(this.radioLegendRight);
            this.groupBoxLegend.Controls.Add(this.radioLegendLeft);
            this.groupBoxLegend.Controls.Add(this.radioLegendBottom);
            this.groupBoxLegend.Controls.Add(this.radioLegendTop);
            this.groupBoxLegend.Controls.Add(this.radioLegendNone);
            this.groupBoxLegend.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBoxLegend.Location = new System.Drawing.Point(264, 112);
            this.groupBoxLegend.Name = "groupBoxLegend";
            this.groupBoxLegend.Size = new System.Drawing.Size(248, 128);
            this.groupBoxLegend.TabIndex = 20;
            this.groupBoxLegend.TabStop = false;
            this.groupBoxLegend.Text = "Legend Style";
            // 
            // radioLegendRight
            // 
            this.radioLegendRight.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioLegendRight.Location = new System.Drawing.Point(128, 88);
            this.radioLegendRight.Name = "radioLegendRight";
            this.radioLegendRight.TabIndex = 4;
            this.radioLegendRight.Text = "Right";
            this.radioLegendRight.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // radioLegendLeft
            // 
            this.radioLegendLeft.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioLegendLeft.Location = new System.Drawing.Point(128, 56);
            this.radioLegendLeft.Name = "radioLegendLeft";
            this.radioLegendLeft.TabIndex = 3;
            this.radioLegendLeft.Text = "Left";
            this.radioLegendLeft.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // radioLegendBottom
            // 
            this.radioLegendBottom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioLegendBottom.Location = new System.Drawing.Point(8, 88);
            this.radioLegendBottom.Name = "radioLegendBottom";
            this.radioLegendBottom.TabIndex = 2;
            this.radioLegendBottom.Text = "Bottom";
            this.radioLegendBottom.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // radioLegendTop
            // 
            this.radioLegendTop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioLegendTop.Location = new System.Drawing.Point(8, 56);
            this.radioLegendTop.Name = "radioLegendTop";
            this.radioLegendTop.TabIndex = 1;
            this.radioLegendTop.Text = "Top";
            this.radioLegendTop.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // radioLegendNone
            // 
            this.radioLegendNone.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioLegendNone.Location = new System.Drawing.Point(8, 24);
            this.radioLegendNone.Name = "radioLegendNone";
            this.radioLegendNone.Size = new System.Drawing.Size(224, 24);
            this.radioLegendNone.TabIndex = 0;
            this.radioLegendNone.Text = "No Legend";
            this.radioLegendNone.CheckedChanged += new System.EventHandler(this.SetDirty);
            // 
            // tabFonts
            // 
            this.tabFonts.AutoScroll = true;
            this.tabFonts.Controls.Add(this.textBoxFontLegends);
            this.tabFonts.Controls.Add(this.textBoxFontSubTitle);
            this.tabFonts.Controls.Add(this.textBoxFontMainTitle);
            this.tabFonts.Controls.Add(this.lblLegend);
            this.tabFonts.Controls.Add(this.lblSubTitle2);
            this.tabFonts.Controls.Add(this.lblMainTitle2);
            this.tabFonts.Location = new System.Drawing.Point(4, 22);
            this.tabFonts.Name = "tabFonts";
            this.tabFonts.Size = new System.Drawing.Size(537, 254);
            this.tabFonts.TabIndex = 2;
            this.tabFonts.Text = "Fonts";
            // 
            // textBoxFontLegends
            // 
            this.textBoxFontLegends.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxFontLegends.Cursor = System.Windows.Forms.Cursors.Hand;
            this.textBoxFontLegends.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.textBoxFontLegends.Location = new System.Drawing.Point(80, 176);
            this.textBoxFontLegends.MaxLength = 30;
            this.textBoxFontLegends.Name = "textBoxFontLegends";
            this.textBoxFontLegends.Size = new System.Drawing.Size(368, 20);
            this.textBoxFontLegends.TabIndex = 5;
            this.textBoxFontLegends.TabStop = false;
            this.textBoxFontLegends.Text = "";
            this.textBoxFontLegends.FontChanged += new System.EventHandler(this.SetDirty);
            this.textBoxFontLegends.TextChanged += new System.EventHandler(this.SetDirty);
            this.textBoxFontLegends.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxFontLegends_MouseDown);
            // 
            // textBoxFontSubTitle
            // 
            this.textBoxFontSubTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxFontSubTitle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.textBoxFontSubTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.textBoxFontSubTitle.Location = new System.Drawing.Point(80, 112);
            this.textBoxFontSubTitle.MaxLength = 30;
            this.textBoxFontSubTitle.Name = "textBoxFontSubTitle";
            this.textBoxFontSubTitle.Size = new System.Drawing.Size(368, 20);
            this.textBoxFontSubTitle.TabIndex = 4;
            this.textBoxFontSubTitle.TabStop = false;
            this.textBoxFontSubTitle.Text = "";
            this.textBoxFontSubTitle.FontChanged += new System.EventHandler(this.SetDirty);
            this.textBoxFontSubTitle.TextChanged += new System.EventHandler(this.SetDirty);
            this.textBoxFontSubTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxFontSubTitle_MouseDown);
            // 
            // textBoxFontMainTitle
            // 
            this.textBoxFontMainTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxFontMainTitle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.textBoxFontMainTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.textBoxFontMainTitle.Location = new System.Drawing.Point(80, 40);
            this.textBoxFontMainTitle.MaxLength = 30;
            this.textBoxFontMainTitle.Name = "textBoxFontMainTitle";
            this.textBoxFontMainTitle.Size = new System.Drawing.Size(368, 20);
            this.textBoxFontMainTitle.TabIndex = 3;
            this.textBoxFontMainTitle.TabStop = false;
            this.textBoxFontMainTitle.Text = "";
            this.textBoxFontMainTitle.FontChanged += new System.EventHandler(this.SetDirty);
            this.textBoxFontMainTitle.TextChanged += new System.EventHandler(this.SetDirty);
            this.textBoxFontMainTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxFontMainTitle_MouseDown);
            // 
            // lblLegend
            // 
            this.lblLegend.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblLegend.Location = new System.Drawing.Point(80, 160);
            this.lblLegend.Name = "lblLegend";
            this.lblLegend.Size = new System.Drawing.Size(368, 16);
            this.lblLegend.TabIndex = 2;
            this.lblLegend.Text = "Legend and Axes Labels:";
            // 
            // lblSubTitle2
            // 
            this.lblSubTitle2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblSubTitle2.Location = new System.Drawing.Point(80, 96);
            this.lblSubTitle2.Name = "lblSubTitle2";
            this.lblSubTitle2.Size = new System.Drawing.Size(368, 16);
            this.lblSubTitle2.TabIndex = 1;
            this.lblSubTitle2.Text = "Sub Title:";
            // 
            // lblMainTitle2
            // 
            this.lblMainTitle2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblMainTitle2.Location = new System.Drawing.Point(80, 24);
            this.lblMainTitle2.Name = "lblMainTitle2";
            this.lblMainTitle2.Size = new System.Drawing.Size(368, 16);
            this.lblMainTitle2.TabIndex = 0;
            this.lblMainTitle2.Text = "Main Title:";
            // 
            // tabColor
            // 
            this.tabColor.AutoScroll = true;
            this.tabColor.Controls.Add(this.groupBox2);
            this.tabColor.Controls.Add(this.groupBox1);
            this.tabColor.Location = new System.Drawing.Point(4, 22);
            this.tabColor.Name = "tabColor";
            this.tabColor.Size = new System.Drawing.Size(537, 254);
            this.tabColor.TabIndex = 1;
            this.tabColor.Text = "Color";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonDTForeColor);
            this.groupBox2.Controls.Add(this.buttonDTBackColor);
            this.groupBox2.Controls.Add(this.lblTableFore);
            this.groupBox2.Controls.Add(this.lblTableBack);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Location = new System.Drawing.Point(16, 174);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(504, 76);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            // 
            // buttonDTForeColor
            // 
            this.buttonDTForeColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDTForeColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDTForeColor.Location = new System.Drawing.Point(240, 42);
            this.buttonDTForeColor.Name = "buttonDTForeColor";
            this.buttonDTForeColor.Size = new System.Drawing.Size(240, 24);
            this.buttonDTForeColor.TabIndex = 13;
            this.buttonDTForeColor.Click += new System.EventHandler(this.buttonDTForeColor_Click);
            this.buttonDTForeColor.BackColorChanged += new System.EventHandler(this.SetDirty);
            // 
            // buttonDTBackColor
            // 
            this.buttonDTBackColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDTBackColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDTBackColor.Location = new System.Drawing.Point(240, 16);
            this.buttonDTBackColor.Name = "buttonDTBackColor";
            this.buttonDTBackColor.Size = new System.Drawing.Size(240, 24);
            this.buttonDTBackColor.TabIndex = 12;
            this.buttonDTBackColor.Click += new System.EventHandler(this.buttonDTBackColor_Click);
            this.buttonDTBackColor.BackColorChanged += new System.EventHandler(this.SetDirty);
            // 
            // lblTableFore
            // 
            this.lblTableFore.AutoSize = true;
            this.lblTableFore.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblTableFore.Location = new System.Drawing.Point(24, 50);
            this.lblTableFore.Name = "lblTableFore";
            this.lblTableFore.Size = new System.Drawing.Size(16, 16);
            this.lblTableFore.TabIndex = 11;
            this.lblTableFore.Text = "lbl";
            // 
            // lblTableBack
            // 
            this.lblTableBack.AutoSize = true;
            this.lblTableBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblTableBack.Location = new System.Drawing.Point(24, 24);
            this.lblTableBack.Name = "lblTableBack";
            this.lblTableBack.Size = new System.Drawing.Size(16, 16);
            this.lblTableBack.TabIndex = 10;
            this.lblTableBack.Text = "lbl";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonAxisGridColor);
            this.groupBox1.Controls.Add(this.buttonTextColor);
            this.groupBox1.Controls.Add(this.buttonDeskBgColor);
            this.groupBox1.Controls.Add(this.buttonGraphBgColor);
            this.groupBox1.Controls.Add(this.lblShadowColor);
            this.groupBox1.Controls.Add(this.lblAxesAndGridlines);
            this.groupBox1.Controls.Add(this.lblTextColor);
            this.groupBox1.Controls.Add(this.lblDeskBackground);
            this.groupBox1.Controls.Add(this.lblGraphBackground);
            this.groupBox1.Controls.Add(this.buttonShadowColor);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(16, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(504, 160);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            // 
            // buttonAxisGridColor
            // 
            this.buttonAxisGridColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAxisGridColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonAxisGridColor.Location = new System.Drawing.Point(240, 100);
            this.buttonAxisGridColor.Name = "buttonAxisGridColor";
            this.buttonAxisGridColor.Size = new System.Drawing.Size(240, 24);
            this.buttonAxisGridColor.TabIndex = 8;
            this.buttonAxisGridColor.Click += new System.EventHandler(this.buttonAxisGridColor_Click);
            this.buttonAxisGridColor.BackColorChanged += new System.EventHandler(this.SetDirty);
            // 
            // buttonTextColor
            // 
            this.buttonTextColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonTextColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonTextColor.Location = new System.Drawing.Point(240, 72);
            this.buttonTextColor.Name = "buttonTextColor";
            this.buttonTextColor.Size = new System.Drawing.Size(240, 24);
            this.buttonTextColor.TabIndex = 7;
            this.buttonTextColor.Click += new System.EventHandler(this.buttonTextColor_Click);
            this.buttonTextColor.BackColorChanged += new System.EventHandler(this.SetDirty);
            // 
            // buttonDeskBgColor
            // 
            this.buttonDeskBgColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDeskBgColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDeskBgColor.Location = new System.Drawing.Point(240, 44);
            this.buttonDeskBgColor.Name = "buttonDeskBgColor";
            this.buttonDeskBgColor.Size = new System.Drawing.Size(240, 24);
            this.buttonDeskBgColor.TabIndex = 6;
            this.buttonDeskBgColor.Click += new System.EventHandler(this.buttonDeskBgColor_Click);
            this.buttonDeskBgColor.BackColorChanged += new System.EventHandler(this.SetDirty);
            // 
            // buttonGraphBgColor
            // 
            this.buttonGraphBgColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonGraphBgColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonGraphBgColor.Location = new System.Drawing.Point(240, 16);
            this.buttonGraphBgColor.Name = "buttonGraphBgColor";
            this.buttonGraphBgColor.Size = new System.Drawing.Size(240, 24);
            this.buttonGraphBgColor.TabIndex = 5;
            this.buttonGraphBgColor.Click += new System.EventHandler(this.buttonGraphBgColor_Click);
            this.buttonGraphBgColor.BackColorChanged += new System.EventHandler(this.SetDirty);
            // 
            // lblShadowColor
            // 
            this.lblShadowColor.AutoSize = true;
            this.lblShadowColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblShadowColor.Location = new System.Drawing.Point(24, 136);
            this.lblShadowColor.Name = "lblShadowColor";
            this.lblShadowColor.Size = new System.Drawing.Size(16, 16);
            this.lblShadowColor.TabIndex = 4;
            this.lblShadowColor.Text = "lbl";
            // 
            // lblAxesAndGridlines
            // 
            this.lblAxesAndGridlines.AutoSize = true;
            this.lblAxesAndGridlines.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblAxesAndGridlines.Location = new System.Drawing.Point(24, 108);
            this.lblAxesAndGridlines.Name = "lblAxesAndGridlines";
            this.lblAxesAndGridlines.Size = new System.Drawing.Size(16, 16);
            this.lblAxesAndGridlines.TabIndex = 3;
            this.lblAxesAndGridlines.Text = "lbl";
            // 
            // lblTextColor
            // 
            this.lblTextColor.AutoSize = true;
            this.lblTextColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblTextColor.Location = new System.Drawing.Point(24, 80);
            this.lblTextColor.Name = "lblTextColor";
            this.lblTextColor.Size = new System.Drawing.Size(16, 16);
            this.lblTextColor.TabIndex = 2;
            this.lblTextColor.Text = "lbl";
            // 
            // lblDeskBackground
            // 
            this.lblDeskBackground.AutoSize = true;
            this.lblDeskBackground.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblDeskBackground.Location = new System.Drawing.Point(24, 52);
            this.lblDeskBackground.Name = "lblDeskBackground";
            this.lblDeskBackground.Size = new System.Drawing.Size(16, 16);
            this.lblDeskBackground.TabIndex = 1;
            this.lblDeskBackground.Text = "lbl";
            // 
            // lblGraphBackground
            // 
            this.lblGraphBackground.AutoSize = true;
            this.lblGraphBackground.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblGraphBackground.Location = new System.Drawing.Point(24, 24);
            this.lblGraphBackground.Name = "lblGraphBackground";
            this.lblGraphBackground.Size = new System.Drawing.Size(16, 16);
            this.lblGraphBackground.TabIndex = 0;
            this.lblGraphBackground.Text = "lbl";
            // 
            // buttonShadowColor
            // 
            this.buttonShadowColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonShadowColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonShadowColor.Location = new System.Drawing.Point(240, 128);
            this.buttonShadowColor.Name = "buttonShadowColor";
            this.buttonShadowColor.Size = new System.Drawing.Size(240, 24);
            this.buttonShadowColor.TabIndex = 9;
            this.buttonShadowColor.Click += new System.EventHandler(this.buttonShadowColor_Click);
            this.buttonShadowColor.BackColorChanged += new System.EventHandler(this.SetDirty);
            // 
            // tabLines
            // 
            this.tabLines.AutoScroll = true;
            this.tabLines.Controls.Add(this.c1FlexGridLines);
            this.tabLines.Location = new System.Drawing.Point(4, 22);
            this.tabLines.Name = "tabLines";
            this.tabLines.Size = new System.Drawing.Size(537, 254);
            this.tabLines.TabIndex = 3;
            this.tabLines.Text = "Lines";
            // 
            // c1FlexGridLines
            // 
            this.c1FlexGridLines.ColumnInfo = "0,0,0,0,0,85,Columns:";
            this.c1FlexGridLines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridLines.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridLines.Name = "c1FlexGridLines";
            this.c1FlexGridLines.Rows.Count = 1;
            this.c1FlexGridLines.Size = new System.Drawing.Size(537, 254);
            this.c1FlexGridLines.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(@"Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}	Highlight{BackColor:Highlight;ForeColor:HighlightText;}	Search{BackColor:Highlight;ForeColor:HighlightText;}	Frozen{BackColor:Beige;}	EmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}	GrandTotal{BackColor:Black;ForeColor:White;}	Subtotal0{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal1{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal2{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal3{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal4{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal5{BackColor:ControlDarkDark;ForeColor:White;}	");
            this.c1FlexGridLines.TabIndex = 0;
            this.c1FlexGridLines.Click += new System.EventHandler(this.c1FlexGridLines_Click);
            this.c1FlexGridLines.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.SetDirtyLines);
            this.c1FlexGridLines.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridLines_BeforeEdit);
            this.c1FlexGridLines.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridLines_StartEdit);
            this.c1FlexGridLines.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.c1FlexGridLines_ValidateEdit);
            this.c1FlexGridLines.SetupEditor += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridLines_SetupEditor);
            this.c1FlexGridLines.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridLines_CellButtonClick);
            this.c1FlexGridLines.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridLines_AfterCollapse);
            // 
            // tabAxis
            // 
            this.tabAxis.AutoScroll = true;
            this.tabAxis.Controls.Add(this.c1FlexGridAxes);
            this.tabAxis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tabAxis.Location = new System.Drawing.Point(4, 22);
            this.tabAxis.Name = "tabAxis";
            this.tabAxis.Size = new System.Drawing.Size(537, 254);
            this.tabAxis.TabIndex = 4;
            this.tabAxis.Text = "Axis";
            // 
            // c1FlexGridAxes
            // 
            this.c1FlexGridAxes.ColumnInfo = "0,0,0,0,0,85,Columns:";
            this.c1FlexGridAxes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridAxes.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridAxes.Name = "c1FlexGridAxes";
            this.c1FlexGridAxes.Rows.Count = 0;
            this.c1FlexGridAxes.Rows.Fixed = 0;
            this.c1FlexGridAxes.Size = new System.Drawing.Size(537, 254);
            this.c1FlexGridAxes.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(@"Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}	Highlight{BackColor:Highlight;ForeColor:HighlightText;}	Search{BackColor:Highlight;ForeColor:HighlightText;}	Frozen{BackColor:Beige;}	EmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}	GrandTotal{BackColor:Black;ForeColor:White;}	Subtotal0{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal1{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal2{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal3{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal4{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal5{BackColor:ControlDarkDark;ForeColor:White;}	");
            this.c1FlexGridAxes.TabIndex = 0;
            this.c1FlexGridAxes.Click += new System.EventHandler(this.c1FlexGridAxes_Click);
            this.c1FlexGridAxes.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.SetDirtyAxes);
            this.c1FlexGridAxes.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridAxes_BeforeEdit);
            this.c1FlexGridAxes.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridAxes_StartEdit);
            this.c1FlexGridAxes.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.c1FlexGridAxes_ValidateEdit);
            this.c1FlexGridAxes.SetupEditor += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridAxes_SetupEditor);
            // 
            // GraphSettingsUC
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tabControl1);
            this.Name = "GraphSettingsUC";
            this.Size = new System.Drawing.Size(545, 280);
            this.tabControl1.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.groupBoxGridLines.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numYDivisions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numXDivisions)).EndInit();
            this.tabStyles.ResumeLayout(false);
            this.groupBoxZoomStyle.ResumeLayout(false);
            this.groupBoxViewingStyle.ResumeLayout(false);
            this.groupBoxBorderStyle.ResumeLayout(false);
            this.groupBoxLegend.ResumeLayout(false);
            this.tabFonts.ResumeLayout(false);
            this.tabColor.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabLines.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridLines)).EndInit();
            this.tabAxis.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridAxes)).EndInit();
            this.ResumeLayout(false);
        }

		#endregion
	}
}
