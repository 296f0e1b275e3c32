/*
 * Exports one user-defined equation into a newly created .eqn database, together with every
 * user-defined equation that its source references. Choosing a logger sub-group fills the channel
 * combo, and choosing a channel fills the equation combo. Choosing an equation loads m_equinfo,
 * and on Next its source is scanned for dependents, which go into m_depend_equinfolist. On the
 * file page the path is checked, and SaveEquationToDB creates the file, then writes the main
 * equation and each dependent through SaveIndividualEquationToDB on one shared command. The fields
 * set by the combo handlers (m_LgIndex, m_ChIndex, m_ChUnit, m_equinfo) are what the save step
 * reads, so the combos must be chosen in order before Next. m_CurPage records the page, and
 * ShowPage turns it into panel visibility and button state.
 */
#region

using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;

#endregion

namespace ACR.PRIVONO.EquationUtility
{
    /// <summary>
    /// Wizard that exports one user-defined equation, plus the user-defined equations it
    /// references, into a new .eqn database. Pages run in the order equation selection, then file
    /// selection, then summary.
    /// </summary>
    public class ExportEquWizard : Form
    {
        #region Private enum

        /// <summary>
        /// Numeric order does not match the visiting order: PageLgch is shown first and
        /// PageLoadFile second. Values start at 1, so default(enumPageIndex) is no page, and
        /// ShowPage ignores it.
        /// </summary>
        private enum enumPageIndex
        {
            PageLoadFile = 1,
            PageLgch,
            PageFinish
        }

        #endregion

        #region Private data

        /// <summary>
        /// Starts at the enum's zero value, which is no page, until the Load handler sets it to
        /// PageLgch. Each Next and Back click ends by passing it to ShowPage.
        /// </summary>
        private enumPageIndex m_CurPage;

        /// <summary>
        /// Selected equation, filled by ref in comboEquationNumber_SelectedIndexChanged. Next reads
        /// it first to find dependents and then to save the main equation and fill the summary.
        /// </summary>
        private StruEquationInfo m_equinfo;

        /// <summary>
        /// Holds StruEquationInfo items filled by FindDependentEquations. It is cleared before each
        /// search.
        /// </summary>
        private ArrayList m_depend_equinfolist = new ArrayList();
        /// <summary>
        /// Logger sub-group records from GetLoggerSubGroupList, in the same order as the
        /// comboLogger items.
        /// </summary>
        private ArrayList m_lglist = new ArrayList();
        /// <summary>
        /// Channel map for the selected sub-group, refilled by GetChannelList. Its keys are read
        /// back as int channel types and its values are shown as channel text.
        /// </summary>
        private ListDictionary m_chlist = new ListDictionary();
        /// <summary>
        /// EquationEntry items for the selected logger and channel, in the same order as the
        /// comboEquationNumber items.
        /// </summary>
        private readonly ArrayList m_equlist = new ArrayList();

        /// <summary>
        /// Holds the selected sub-group's SubGroup_Resolution_ID, not a combo index. Zero marks a
        /// logger whose channel is fixed.
        /// </summary>
        private ushort m_LgIndex;

        /// <summary>
        /// Channel type of the selected channel. It is passed as the channel argument of each
        /// equation lookup.
        /// </summary>
        private ushort m_ChIndex;

        /// <summary>
        /// Equation number of the selected entry, passed to GetEquationInfoWithoutAxis.
        /// </summary>
        private ushort m_EquIndex;

        /// <summary>
        /// Unit of the selected channel, written into every tbl_equ row of the export.
        /// </summary>
        private int m_ChUnit;

        private readonly ArrayList m_CompoundlineEquList = new ArrayList();

        private Button cmdCancel;
        private Button cmdNext;
        private Button cmdBack;
        private Button cmdHelp;

        private PictureBox pictureBox1;
        private Panel panelLoadFile;
        private Button cmdBrowse;
        private TextBox textFilename;
        private SaveFileDialog saveFileDialog1;
        private Panel panelLgch;
        private ComboBox comboChannel;
        private ComboBox comboLogger;
        private Panel panelFinish;
        private ComboBox comboEquationNumber;
        private TextBox textEquContent;
        private Label lblEquDescription;
        private TextBox textUnit;
        private Label lblcaption;
        private Label lblSummaryFilename;
        private Label lblSummaryLogger;
        private Label lblSummaryChannel;
        private Label lblSummaryEquation;
        private Label lblSummaryUnit;
        private Label labelSelectEqu;
        private Label labelEquNumber;
        private Label labelChannelType;
        private Label labelLoggerType;
        private Label labelUnit;
        private Label labelSelectFile;
        private Label labelFinish;
        private Label labelExportFile;
        private Label labelUnit1;
        private Label labelEquation1;
        private Label labelChannelType1;
        private Label labelLoggerType1;
        private HelpProvider helpProvider;
        private Splitter splitter1;
        private Panel panelBottom;
        private BevelLine bevelLine1;
        private Panel panel1;
        private Splitter splitter2;
        private Panel panel2;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        #endregion

        /// <summary>
        /// Only builds the controls and the help link here; the panels, pages and logger list are
        /// set up later by the Load handler.
        /// </summary>
        public ExportEquWizard()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must follow InitializeComponent, because helpProvider is created there.
            ConfigureHelp();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Base disposal runs on both paths, after the designer components are released.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (ExportEquWizard));
            cmdCancel = new System.Windows.Forms.Button();
            cmdNext = new System.Windows.Forms.Button();
            cmdBack = new System.Windows.Forms.Button();
            cmdHelp = new System.Windows.Forms.Button();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            panelLoadFile = new System.Windows.Forms.Panel();
            cmdBrowse = new System.Windows.Forms.Button();
            textFilename = new System.Windows.Forms.TextBox();
            labelSelectFile = new System.Windows.Forms.Label();
            saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            panelLgch = new System.Windows.Forms.Panel();
            textUnit = new System.Windows.Forms.TextBox();
            labelUnit = new System.Windows.Forms.Label();
            textEquContent = new System.Windows.Forms.TextBox();
            comboEquationNumber = new System.Windows.Forms.ComboBox();
            labelSelectEqu = new System.Windows.Forms.Label();
            labelEquNumber = new System.Windows.Forms.Label();
            lblEquDescription = new System.Windows.Forms.Label();
            comboChannel = new System.Windows.Forms.ComboBox();
            labelChannelType = new System.Windows.Forms.Label();
            comboLogger = new System.Windows.Forms.ComboBox();
            labelLoggerType = new System.Windows.Forms.Label();
            panelFinish = new System.Windows.Forms.Panel();
            lblSummaryUnit = new System.Windows.Forms.Label();
            lblSummaryEquation = new System.Windows.Forms.Label();
            lblSummaryChannel = new System.Windows.Forms.Label();
            lblSummaryLogger = new System.Windows.Forms.Label();
            lblSummaryFilename = new System.Windows.Forms.Label();
            labelUnit1 = new System.Windows.Forms.Label();
            labelEquation1 = new System.Windows.Forms.Label();
            labelChannelType1 = new System.Windows.Forms.Label();
            labelLoggerType1 = new System.Windows.Forms.Label();
            labelExportFile = new System.Windows.Forms.Label();
            labelFinish = new System.Windows.Forms.Label();
            lblcaption = new System.Windows.Forms.Label();
            helpProvider = new System.Windows.Forms.HelpProvider();
            splitter1 = new System.Windows.Forms.Splitter();
            panelBottom = new System.Windows.Forms.Panel();
            panel2 = new System.Windows.Forms.Panel();
            panel1 = new System.Windows.Forms.Panel();
            splitter2 = new System.Windows.Forms.Splitter();
            bevelLine1 = new BevelLine();
            (panelLoadFile).SuspendLayout();
            (panelLgch).SuspendLayout();
            (panelFinish).SuspendLayout();
            (panelBottom).SuspendLayout();
            (panel2).SuspendLayout();
            (panel1).SuspendLayout();
            SuspendLayout();
            // 
            // cmdCancel
            // 
            cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmdCancel.Location = new System.Drawing.Point(184, 8);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new System.Drawing.Size(72, 24);
            cmdCancel.TabIndex = 14;
            cmdCancel.Text = "Cancel";
            cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
            // 
            // cmdNext
            // 
            cmdNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmdNext.Location = new System.Drawing.Point(104, 8);
            cmdNext.Name = "cmdNext";
            cmdNext.Size = new System.Drawing.Size(72, 24);
            cmdNext.TabIndex = 13;
            cmdNext.Text = "Next >";
            cmdNext.Click += new System.EventHandler(cmdNext_Click);
            // 
            // cmdBack
            // 
            cmdBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmdBack.Location = new System.Drawing.Point(32, 8);
            cmdBack.Name = "cmdBack";
            cmdBack.Size = new System.Drawing.Size(72, 24);
            cmdBack.TabIndex = 12;
            cmdBack.Text = "< Back";
            cmdBack.Click += new System.EventHandler(cmdBack_Click);
            // 
            // cmdHelp
            // 
            cmdHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmdHelp.Location = new System.Drawing.Point(8, 8);
            cmdHelp.Name = "cmdHelp";
            cmdHelp.Size = new System.Drawing.Size(72, 24);
            cmdHelp.TabIndex = 11;
            cmdHelp.Text = "Help";
            cmdHelp.Click += new System.EventHandler(cmdHelp_Click);
            // 
            // pictureBox1
            // 
            pictureBox1.BackColor = System.Drawing.Color.White;
            pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            pictureBox1.Image = ((System.Drawing.Image) (resources.GetObject("pictureBox1.Image")));
            pictureBox1.Location = new System.Drawing.Point(0, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(502, 72);
            pictureBox1.TabIndex = 22;
            pictureBox1.TabStop = false;
            // 
            // panelLoadFile
            // 
            (panelLoadFile).Controls.Add(cmdBrowse);
            (panelLoadFile).Controls.Add(textFilename);
            (panelLoadFile).Controls.Add(labelSelectFile);
            (panelLoadFile).DockPadding.All = 4;
            (panelLoadFile).Location = new System.Drawing.Point(16, 88);
            (panelLoadFile).Name = "panelLoadFile";
            (panelLoadFile).Size = new System.Drawing.Size(120, 168);
            (panelLoadFile).TabIndex = 24;
            // 
            // cmdBrowse
            // 
            cmdBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmdBrowse.Location = new System.Drawing.Point(16, 144);
            cmdBrowse.Name = "cmdBrowse";
            cmdBrowse.Size = new System.Drawing.Size(128, 24);
            cmdBrowse.TabIndex = 0;
            cmdBrowse.Text = "Browse";
            cmdBrowse.Click += new System.EventHandler(cmdBrowse_Click);
            // 
            // textFilename
            // 
            textFilename.Location = new System.Drawing.Point(16, 112);
            textFilename.Name = "textFilename";
            textFilename.ReadOnly = true;
            textFilename.Size = new System.Drawing.Size(456, 20);
            textFilename.TabIndex = 1;
            textFilename.Text = "";
            // 
            // labelSelectFile
            // 
            labelSelectFile.AutoSize = true;
            labelSelectFile.Dock = System.Windows.Forms.DockStyle.Top;
            labelSelectFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            labelSelectFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                                                           ((byte) (0)));
            labelSelectFile.Location = new System.Drawing.Point(4, 4);
            labelSelectFile.Name = "labelSelectFile";
            labelSelectFile.Size = new System.Drawing.Size(98, 25);
            labelSelectFile.TabIndex = 31;
            labelSelectFile.Text = "Select File";
            // 
            // panelLgch
            // 
            (panelLgch).Controls.Add(textUnit);
            (panelLgch).Controls.Add(labelUnit);
            (panelLgch).Controls.Add(textEquContent);
            (panelLgch).Controls.Add(comboEquationNumber);
            (panelLgch).Controls.Add(labelSelectEqu);
            (panelLgch).Controls.Add(labelEquNumber);
            (panelLgch).Controls.Add(lblEquDescription);
            (panelLgch).Controls.Add(comboChannel);
            (panelLgch).Controls.Add(labelChannelType);
            (panelLgch).Controls.Add(comboLogger);
            (panelLgch).Controls.Add(labelLoggerType);
            (panelLgch).Dock = System.Windows.Forms.DockStyle.Fill;
            (panelLgch).DockPadding.All = 4;
            (panelLgch).Location = new System.Drawing.Point(0, 75);
            (panelLgch).Name = "panelLgch";
            (panelLgch).Size = new System.Drawing.Size(502, 234);
            (panelLgch).TabIndex = 25;
            // 
            // textUnit
            // 
            textUnit.Location = new System.Drawing.Point(16, 184);
            textUnit.Name = "textUnit";
            textUnit.ReadOnly = true;
            textUnit.Size = new System.Drawing.Size(184, 20);
            textUnit.TabIndex = 38;
            textUnit.Text = "";
            // 
            // labelUnit
            // 
            labelUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            labelUnit.Location = new System.Drawing.Point(16, 168);
            labelUnit.Name = "labelUnit";
            labelUnit.Size = new System.Drawing.Size(192, 16);
            labelUnit.TabIndex = 37;
            labelUnit.Text = "Unit:";
            // 
            // textEquContent
            // 
            textEquContent.Location = new System.Drawing.Point(216, 48);
            textEquContent.Multiline = true;
            textEquContent.Name = "textEquContent";
            textEquContent.ReadOnly = true;
            textEquContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            textEquContent.Size = new System.Drawing.Size(272, 176);
            textEquContent.TabIndex = 36;
            textEquContent.Text = "";
            textEquContent.WordWrap = false;
            // 
            // comboEquationNumber
            // 
            comboEquationNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboEquationNumber.Location = new System.Drawing.Point(16, 136);
            comboEquationNumber.Name = "comboEquationNumber";
            comboEquationNumber.Size = new System.Drawing.Size(184, 21);
            comboEquationNumber.TabIndex = 35;
            comboEquationNumber.SelectedIndexChanged += new System.EventHandler(comboEquationNumber_SelectedIndexChanged);
            // 
            // labelSelectEqu
            // 
            labelSelectEqu.Dock = System.Windows.Forms.DockStyle.Top;
            labelSelectEqu.FlatStyle = System.Windows.Forms.FlatStyle.System;
            labelSelectEqu.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                                                          ((byte) (0)));
            labelSelectEqu.Location = new System.Drawing.Point(4, 4);
            labelSelectEqu.Name = "labelSelectEqu";
            labelSelectEqu.Size = new System.Drawing.Size(494, 24);
            labelSelectEqu.TabIndex = 34;
            labelSelectEqu.Text = "Select Equation";
            // 
            // labelEquNumber
            // 
            labelEquNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
            labelEquNumber.Location = new System.Drawing.Point(16, 120);
            labelEquNumber.Name = "labelEquNumber";
            labelEquNumber.Size = new System.Drawing.Size(192, 16);
            labelEquNumber.TabIndex = 32;
            labelEquNumber.Text = "Equation number:";
            // 
            // lblEquDescription
            // 
            lblEquDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
            lblEquDescription.Location = new System.Drawing.Point(216, 32);
            lblEquDescription.Name = "lblEquDescription";
            lblEquDescription.Size = new System.Drawing.Size(264, 16);
            lblEquDescription.TabIndex = 31;
            // 
            // comboChannel
            // 
            comboChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboChannel.Location = new System.Drawing.Point(16, 88);
            comboChannel.Name = "comboChannel";
            comboChannel.Size = new System.Drawing.Size(184, 21);
            comboChannel.TabIndex = 1;
            comboChannel.SelectedIndexChanged += new System.EventHandler(comboChannel_SelectedIndexChanged);
            // 
            // labelChannelType
            // 
            labelChannelType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            labelChannelType.Location = new System.Drawing.Point(16, 72);
            labelChannelType.Name = "labelChannelType";
            labelChannelType.Size = new System.Drawing.Size(192, 16);
            labelChannelType.TabIndex = 27;
            labelChannelType.Text = "Channel type:";
            // 
            // comboLogger
            // 
            comboLogger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboLogger.Location = new System.Drawing.Point(16, 48);
            comboLogger.Name = "comboLogger";
            comboLogger.Size = new System.Drawing.Size(184, 21);
            comboLogger.TabIndex = 0;
            comboLogger.SelectedIndexChanged += new System.EventHandler(comboLogger_SelectedIndexChanged);
            // 
            // labelLoggerType
            // 
            labelLoggerType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            labelLoggerType.Location = new System.Drawing.Point(16, 32);
            labelLoggerType.Name = "labelLoggerType";
            labelLoggerType.Size = new System.Drawing.Size(184, 16);
            labelLoggerType.TabIndex = 25;
            labelLoggerType.Text = "Logger type:";
            // 
            // panelFinish
            // 
            (panelFinish).Controls.Add(lblSummaryUnit);
            (panelFinish).Controls.Add(lblSummaryEquation);
            (panelFinish).Controls.Add(lblSummaryChannel);
            (panelFinish).Controls.Add(lblSummaryLogger);
            (panelFinish).Controls.Add(lblSummaryFilename);
            (panelFinish).Controls.Add(labelUnit1);
            (panelFinish).Controls.Add(labelEquation1);
            (panelFinish).Controls.Add(labelChannelType1);
            (panelFinish).Controls.Add(labelLoggerType1);
            (panelFinish).Controls.Add(labelExportFile);
            (panelFinish).Controls.Add(labelFinish);
            (panelFinish).Controls.Add(lblcaption);
            (panelFinish).DockPadding.All = 4;
            (panelFinish).Location = new System.Drawing.Point(152, 88);
            (panelFinish).Name = "panelFinish";
            (panelFinish).Size = new System.Drawing.Size(144, 88);
            (panelFinish).TabIndex = 26;
            // 
            // lblSummaryUnit
            // 
            lblSummaryUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            lblSummaryUnit.Location = new System.Drawing.Point(216, 200);
            lblSummaryUnit.Name = "lblSummaryUnit";
            lblSummaryUnit.Size = new System.Drawing.Size(280, 16);
            lblSummaryUnit.TabIndex = 26;
            lblSummaryUnit.Text = "label12";
            // 
            // lblSummaryEquation
            // 
            lblSummaryEquation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            lblSummaryEquation.Location = new System.Drawing.Point(216, 176);
            lblSummaryEquation.Name = "lblSummaryEquation";
            lblSummaryEquation.Size = new System.Drawing.Size(280, 16);
            lblSummaryEquation.TabIndex = 25;
            lblSummaryEquation.Text = "label12";
            // 
            // lblSummaryChannel
            // 
            lblSummaryChannel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            lblSummaryChannel.Location = new System.Drawing.Point(216, 152);
            lblSummaryChannel.Name = "lblSummaryChannel";
            lblSummaryChannel.Size = new System.Drawing.Size(280, 16);
            lblSummaryChannel.TabIndex = 24;
            lblSummaryChannel.Text = "label12";
            // 
            // lblSummaryLogger
            // 
            lblSummaryLogger.FlatStyle = System.Windows.Forms.FlatStyle.System;
            lblSummaryLogger.Location = new System.Drawing.Point(216, 128);
            lblSummaryLogger.Name = "lblSummaryLogger";
            lblSummaryLogger.Size = new System.Drawing.Size(280, 16);
            lblSummaryLogger.TabIndex = 23;
            lblSummaryLogger.Text = "label12";
            // 
            // lblSummaryFilename
            // 
            lblSummaryFilename.FlatStyle = System.Windows.Forms.FlatStyle.System;
            lblSummaryFilename.Location = new System.Drawing.Point(216, 72);
            lblSummaryFilename.Name = "lblSummaryFilename";
            lblSummaryFilename.Size = new System.Drawing.Size(280, 48);
            lblSummaryFilename.TabIndex = 22;
            lblSummaryFilename.Text = "label12";
            // 
            // labelUnit1
            // 
            labelUnit1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            labelUnit1.Location = new System.Drawing.Point(8, 200);
            labelUnit1.Name = "labelUnit1";
            labelUnit1.Size = new System.Drawing.Size(192, 16);
            labelUnit1.TabIndex = 21;
            labelUnit1.Text = "Unit:";
            // 
            // labelEquation1
            // 
            labelEquation1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            labelEquation1.Location = new System.Drawing.Point(8, 176);
            labelEquation1.Name = "labelEquation1";
            labelEquation1.Size = new System.Drawing.Size(192, 16);
            labelEquation1.TabIndex = 20;
            labelEquation1.Text = "Equation:";
            // 
            // labelChannelType1
            // 
            labelChannelType1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            labelChannelType1.Location = new System.Drawing.Point(8, 152);
            labelChannelType1.Name = "labelChannelType1";
            labelChannelType1.Size = new System.Drawing.Size(192, 16);
            labelChannelType1.TabIndex = 18;
            labelChannelType1.Text = "Channel type:";
            // 
            // labelLoggerType1
            // 
            labelLoggerType1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            labelLoggerType1.Location = new System.Drawing.Point(8, 128);
            labelLoggerType1.Name = "labelLoggerType1";
            labelLoggerType1.Size = new System.Drawing.Size(192, 16);
            labelLoggerType1.TabIndex = 17;
            labelLoggerType1.Text = "Logger type:";
            // 
            // labelExportFile
            // 
            labelExportFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            labelExportFile.Location = new System.Drawing.Point(8, 72);
            labelExportFile.Name = "labelExportFile";
            labelExportFile.Size = new System.Drawing.Size(200, 16);
            labelExportFile.TabIndex = 16;
            labelExportFile.Text = "Export file:";
            // 
            // labelFinish
            // 
            labelFinish.AutoSize = true;
            labelFinish.Dock = System.Windows.Forms.DockStyle.Top;
            labelFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
            labelFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                                                       ((byte) (0)));
            labelFinish.Location = new System.Drawing.Point(4, 4);
            labelFinish.Name = "labelFinish";
            labelFinish.Size = new System.Drawing.Size(286, 25);
            labelFinish.TabIndex = 15;
            labelFinish.Text = "Equation export was successful!";
            // 
            // lblcaption
            // 
            lblcaption.AutoSize = true;
            lblcaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
            lblcaption.Location = new System.Drawing.Point(8, 32);
            lblcaption.Name = "lblcaption";
            lblcaption.Size = new System.Drawing.Size(224, 16);
            lblcaption.TabIndex = 14;
            lblcaption.Text = "Equation was exported and is ready for use.";
            // 
            // splitter1
            // 
            splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            splitter1.Enabled = false;
            splitter1.Location = new System.Drawing.Point(0, 72);
            splitter1.Name = "splitter1";
            splitter1.Size = new System.Drawing.Size(502, 3);
            splitter1.TabIndex = 27;
            splitter1.TabStop = false;
            // 
            // panelBottom
            // 
            (panelBottom).Controls.Add(panel2);
            (panelBottom).Controls.Add(panel1);
            (panelBottom).Controls.Add(splitter2);
            (panelBottom).Controls.Add(bevelLine1);
            (panelBottom).Dock = System.Windows.Forms.DockStyle.Bottom;
            (panelBottom).Location = new System.Drawing.Point(0, 309);
            (panelBottom).Name = "panelBottom";
            (panelBottom).Size = new System.Drawing.Size(502, 48);
            (panelBottom).TabIndex = 28;
            // 
            // panel2
            // 
            (panel2).Controls.Add(cmdCancel);
            (panel2).Controls.Add(cmdNext);
            (panel2).Controls.Add(cmdBack);
            (panel2).Dock = System.Windows.Forms.DockStyle.Right;
            (panel2).Location = new System.Drawing.Point(238, 5);
            (panel2).Name = "panel2";
            (panel2).Size = new System.Drawing.Size(264, 43);
            (panel2).TabIndex = 3;
            // 
            // panel1
            // 
            (panel1).Controls.Add(cmdHelp);
            (panel1).Dock = System.Windows.Forms.DockStyle.Left;
            (panel1).Location = new System.Drawing.Point(0, 5);
            (panel1).Name = "panel1";
            (panel1).Size = new System.Drawing.Size(112, 43);
            (panel1).TabIndex = 2;
            // 
            // splitter2
            // 
            splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            splitter2.Enabled = false;
            splitter2.Location = new System.Drawing.Point(0, 2);
            splitter2.Name = "splitter2";
            splitter2.Size = new System.Drawing.Size(502, 3);
            splitter2.TabIndex = 2;
            splitter2.TabStop = false;
            // 
            // bevelLine1
            // 
            bevelLine1.Angle = 90;
            bevelLine1.Dock = System.Windows.Forms.DockStyle.Top;
            bevelLine1.Location = new System.Drawing.Point(0, 0);
            bevelLine1.Name = "bevelLine1";
            bevelLine1.Size = new System.Drawing.Size(502, 2);
            bevelLine1.TabIndex = 1;
            // 
            // ExportEquWizard
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(502, 357);
            (this).Controls.Add(panelLgch);
            (this).Controls.Add(panelFinish);
            (this).Controls.Add(panelLoadFile);
            (this).Controls.Add(panelBottom);
            (this).Controls.Add(splitter1);
            (this).Controls.Add(pictureBox1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            helpProvider.SetHelpKeyword(this, "/exportequationwizard.htm");
            helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ExportEquWizard";
            helpProvider.SetShowHelp(this, true);
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Equation Export Wizard";
            Load += new System.EventHandler(this.ExportEquWizard_Load);
            (panelLoadFile).ResumeLayout(false);
            (panelLgch).ResumeLayout(false);
            (panelFinish).ResumeLayout(false);
            (panelBottom).ResumeLayout(false);
            (panel2).ResumeLayout(false);
            (panel1).ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Help setup errors are swallowed so a missing help path never stops the wizard from
        /// opening.
        /// </summary>
        private void ConfigureHelp()
        {
            try
            {
                // The help folder path and the culture-specific help file name are joined with no
                // separator inserted between them.
                helpProvider.HelpNamespace = Preferences.PathToHelpFiles() +
                                             EquationUtility.RM.GetString("HelpFile",
                                                                          System.Threading.Thread.CurrentThread.
                                                                              CurrentCulture);
            }
            catch (Exception)
            {
            }
        }

        private void ExportEquWizard_Load(object sender, EventArgs e)
        {
            // All three panels are docked to fill the same client area, so only the visible one is
            // seen. ShowPage later toggles only Visible and never changes Dock.
            panelLoadFile.Visible = true;
            panelLoadFile.Dock = DockStyle.Fill;
            panelFinish.Visible = false;
            panelFinish.Dock = DockStyle.Fill;
            panelLgch.Visible = false;
            panelLgch.Dock = DockStyle.Fill;
            // The wizard opens on the equation page even though panelLoadFile is the one made
            // visible above; ShowPage corrects the visibility.
            m_CurPage = enumPageIndex.PageLgch;

            // Its result is ignored here. With no loggers the equation page still shows, with
            // empty combos.
            LoadLoggerChannel();
            ShowPage(m_CurPage);

            // Runs after ShowPage, so the captions set here replace the designer text on every
            // page.
            LoadResources();
        }

        /// <summary>
        /// On any page other than the file page, this only shows the current page again.
        /// </summary>
        private void cmdBack_Click(object sender, EventArgs e)
        {
            // Back is enabled only on the file page, which can return only to the equation page.
            if (m_CurPage == enumPageIndex.PageLoadFile)
            {
                m_CurPage = enumPageIndex.PageLgch;
            }

            ShowPage(m_CurPage);
        }

        /// <summary>
        /// Each new logger choice resets everything below it: the equation text, description, unit,
        /// channel list and equation list.
        /// </summary>
        private void comboLogger_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // LoadLoggerChannel sets SelectedIndex to -1, which raises this event too; the
                // guard ignores that call.
                if (comboLogger.SelectedIndex < 0)
                {
                    return;
                }

                textEquContent.Text = "";
                lblEquDescription.Text = "";
                textUnit.Text = "";
                cmdNext.Enabled = false;

                // m_lglist and comboLogger items share indices because LoadLoggerChannel adds them
                // in list order.
                var LgSubGrpinfo = (StruLoggerSubGroupInfo) m_lglist[comboLogger.SelectedIndex];

                // This ID, not SubGroup_ID, is what GetApplicableEquations and
                // GetEquationInfoWithoutAxis later receive as the logger argument.
                m_LgIndex = (ushort) LgSubGrpinfo.SubGroup_Resolution_ID;

                comboEquationNumber.Items.Clear();

                // The channel list is looked up by SubGroup_ID and replaces m_chlist by ref.
                Preferences.PrefsSingleton.GetChannelList(LgSubGrpinfo.SubGroup_ID, ref m_chlist);
                comboChannel.Items.Clear();
                foreach (DictionaryEntry de in m_chlist)
                {
                    // Shows the value, two spaces, then the key in brackets. For example, a value
                    // of Flow with a key of 3 gives "Flow  [3]". This same text is later written
                    // as EQU_CHANNELDESC.
                    comboChannel.Items.Add(string.Format("{0}  [{1}]", de.Value, de.Key));
                }

                // With a fixed channel, index 0 is selected automatically, which fires
                // comboChannel_SelectedIndexChanged and fills the equation list. This needs at
                // least one channel; an empty list makes index 0 throw.
                if (m_LgIndex == 0)
                {
                    // Balancer logger
                    comboChannel.Enabled = false;
                    comboChannel.SelectedIndex = 0;
                    // Setting the index above runs the channel handler at once. Next stays off
                    // afterwards, because only the equation handler enables it.
                    cmdNext.Enabled = false;
                }
                else
                {
                    //  NRFU and PRIVONO logger, user has to select a channel
                    comboChannel.Enabled = true;
                    // Clearing the selection forces the user to choose a channel before any
                    // equations are listed.
                    comboChannel.SelectedIndex = -1;
                    cmdNext.Enabled = false;
                }
            }
            catch (Exception theException)
            {
                throw theException;
            }
        }

        /// <summary>
        /// Turns the channel selection into a channel type and unit, then rebuilds the list of
        /// exportable equations for that logger and channel.
        /// </summary>
        private void comboChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (comboChannel.SelectedIndex < 0)
                {
                    return;
                }

                // Combo positions map to ListDictionary keys in enumeration order, the same order
                // used to fill comboChannel. The keys must be boxed ints for CopyTo into int[].
                var channellist = new int[m_chlist.Count];
                m_chlist.Keys.CopyTo(channellist, 0);

                // ChannelIndex is internally the channel type.
                m_ChIndex = (ushort) channellist[comboChannel.SelectedIndex];
                var description = "";
                // Zeroed first, so a lookup that does not assign the unit leaves 0 instead of the
                // previous channel's unit.
                m_ChUnit = 0;
                // The description returned by this call is not used; only m_ChUnit is kept.
                Preferences.PrefsSingleton.GetChannelInfo(m_ChIndex, ref description, ref m_ChUnit);

                // Get equation list for the currently selected logger/channel combination
                m_equlist.Clear();
                var eqnList = new ArrayList();
                // The list is asked for by sub-group resolution ID and channel type, and then
                // filtered further below.
                Preferences.PrefsSingleton.GetApplicableEquations(m_LgIndex, m_ChIndex, ref eqnList);

                for (var i = 0; i < eqnList.Count; i++)
                {
                    var equ = (StruShortEquationInfo) eqnList[i];
                    // Only user-defined equations for exactly this channel type are offered;
                    // factory equations are never exported as the main equation.
                    if (!equ.Factory && (equ.ChannelType == m_ChIndex))
                    {
                        var equEntry = new EquationEntry();
                        equEntry.logger = m_LgIndex;
                        equEntry.channel = m_ChIndex;
                        equEntry.equnumber = (int) equ.EqnNumber;
                        equEntry.description = equ.EqnDescription;
                        equEntry.equGUID = equ.EqnGUID;
                        m_equlist.Add(equEntry);
                    }
                }
                comboEquationNumber.Items.Clear();
                for (var j = 0; j < m_equlist.Count; j++)
                {
                    var equentry = (EquationEntry) m_equlist[j];
                    // Only the description is shown, so two equations with the same description
                    // look alike. The shared index still tells them apart.
                    comboEquationNumber.Items.Add(string.Format("{0}", equentry.description));
                }

                // Clearing the selection stops Next from using an equation that belonged to the
                // previous channel. cmdNext_Click checks this index before it reads m_equinfo.
                comboEquationNumber.SelectedIndex = -1;
                textUnit.Text = "";
                textEquContent.Text = "";
            }
            catch (Exception theException)
            {
                throw theException;
            }
        }

        /// <summary>
        /// Loads the full record of the chosen equation into m_equinfo and shows its source,
        /// description and unit symbol.
        /// </summary>
        private void comboEquationNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (comboEquationNumber.SelectedIndex < 0)
                {
                    return;
                }

                textEquContent.Text = "";

                // m_equlist and comboEquationNumber items share indices.
                var equentry = (EquationEntry) m_equlist[comboEquationNumber.SelectedIndex];

                m_EquIndex = (ushort) equentry.equnumber;
                // EqnNumber is set before the lookup, which then fills the rest of m_equinfo by
                // ref.
                m_equinfo.EqnNumber = m_EquIndex;
                // Set again from the entry. It matches the current channel, because the channel
                // handler built each entry from m_ChIndex.
                m_ChIndex = (ushort) equentry.channel;
                var ret = Preferences.PrefsSingleton.GetEquationInfoWithoutAxis(m_LgIndex, m_ChIndex, m_EquIndex,
                                                                                ref m_equinfo);
                if (ret)
                {
                    textEquContent.Text = m_equinfo.EqnSource;
                    lblEquDescription.Text = m_equinfo.EqnDescription;
                    textUnit.Text = m_equinfo.DefSubUnitSymbol;
                }
                else
                {
                    textEquContent.Text = "";
                    lblEquDescription.Text = "";
                    textUnit.Text = "";
                }

                // Next is enabled after any valid selection, whatever ret was.
                cmdNext.Enabled = true;
            }
            catch (Exception theException)
            {
                throw theException;
            }
        }

        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            // The flag lives on the shared preferences object, so InitialDirectory is set only on
            // the first browse that finds it unset. After that the dialog keeps its own last
            // directory.
            if (!Preferences.PrefsSingleton.IsCurrentDirectoryUsed)
            {
                Preferences.PrefsSingleton.IsCurrentDirectoryUsed = true;
                saveFileDialog1.InitialDirectory = Preferences.PrefsSingleton.DataFolder;
            }
            // The filter shows the localised TRSFile text followed by the *.eqn pattern.
            var szFilter = EquationUtility.RM.GetString("TRSFile", EquationUtility.CI);
            saveFileDialog1.Filter = string.Format("{0} (*.eqn)|*.eqn", szFilter);
            // Prefilled with the current path, so the dialog opens on the default name that the
            // equation page proposed.
            saveFileDialog1.FileName = textFilename.Text;
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                textFilename.Text = saveFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Works as a state machine on m_CurPage: the equation page finds dependents, the file page
        /// checks the path and saves, and the summary page closes the form.
        /// </summary>
        private void cmdNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_CurPage == enumPageIndex.PageFinish)
                {
                    Close();
                }
                else if (m_CurPage == enumPageIndex.PageLoadFile)
                {
                    // An empty or all-blank name does nothing and shows no message.
                    if (textFilename.Text.Trim() == "")
                    {
                        return;
                    }

                    // A dot is required at index 1 or later, so ".eqn" alone is rejected.
                    if (textFilename.Text.IndexOf(".", 0, textFilename.Text.Length) < 1)
                    {
                        MessageBox.Show(this, EquationUtility.RM.GetString("NeedFileExt", EquationUtility.CI),
                                        Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    //check it's file extension
                    string ext = textFilename.Text;
                    // The last three characters are compared without case. For example
                    // "C:\data\flow.Eqn" gives "EQN" and passes, while "flow.txt" gives "TXT" and
                    // is refused.
                    ext = textFilename.Text.Substring(textFilename.Text.Length - 3, 3);
                    // Upper-casing makes the check accept eqn, Eqn and EQN alike.
                    ext = ext.ToUpper();
                    if (ext != "EQN")
                    {
                        MessageBox.Show(this, EquationUtility.RM.GetString("FileExtBeEQN", EquationUtility.CI),
                                        Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        return;
                    }

                    // The summary is filled and the page advanced only when every row was written.
                    // On false the wizard stays on the file page.
                    if (SaveEquationToDB(textFilename.Text, m_equinfo, m_depend_equinfolist))
                    {
                        //update summary
                        lblSummaryFilename.Text = textFilename.Text;
                        // The summary copies the visible combo texts, not the IDs behind them.
                        lblSummaryLogger.Text = comboLogger.Text;
                        lblSummaryChannel.Text = comboChannel.Text;
                        lblSummaryEquation.Text = string.Format("{0} ( {1} )", m_equinfo.EqnNumber,
                                                                m_equinfo.EqnDescription);
                        lblSummaryUnit.Text = m_equinfo.DefSubUnitSymbol;

                        m_CurPage = enumPageIndex.PageFinish;
                    }
                }
                else if (m_CurPage == enumPageIndex.PageLgch)
                {
                    // Next does nothing here until an equation is chosen.
                    if (comboEquationNumber.SelectedIndex >= 0)
                    {
                        //find dependent factory equations
                        m_depend_equinfolist.Clear();

                        // The dependency list is rebuilt on each pass so a changed selection never
                        // carries old dependents.
                        if (FindDependentEquations(m_equinfo, ref m_depend_equinfolist))
                        {
                            // The page is advanced before the default name is set, so the file
                            // page shows that name when ShowPage runs.
                            m_CurPage = enumPageIndex.PageLoadFile;

                            //set default save filename
                            textFilename.Text = Preferences.PrefsSingleton.DataFolder + "\\" + m_equinfo.EqnDescription +
                                                ".eqn";
                            if (System.IO.File.Exists(textFilename.Text))
                            {
                                // An existing file opens the save dialog so the user can pick
                                // another name. If it is cancelled, the existing path stays in the
                                // box.
                                cmdBrowse_Click(null, null);
                            }
                        }
                    }
                }
                // Runs on every branch, including when the page did not change, so on the file
                // page Next is enabled again each time.
                ShowPage(m_CurPage);
            }
            catch (Exception theException)
            {
                // Errors here are reported rather than rethrown, because this is the top-level
                // click handler.
                if (Preferences.PrefsSingleton != null)
                {
                    Preferences.PrefsSingleton.PromptErrorMsg(theException, MethodBase.GetCurrentMethod().Name,
                                                              MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                              OutputKey.All, true, false);
                }
            }
        }

        /// <summary>
        /// Leaves the form with its DialogResult set to Cancel, as set in the designer.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // On the summary page Cancel is disabled and ignored; Next, captioned Finish, closes
            // the form.
            if (m_CurPage != enumPageIndex.PageFinish)
            {
                Close();
            }
        }

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the help file set in ConfigureHelp at the topic keyword that the designer
                // gave this form.
                Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpKeyword(this));
            }
            catch (Exception theException)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(theException, MethodBase.GetCurrentMethod().Name,
                                                          MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                          OutputKey.All, true, false);
            }
        }

        /// <summary>
        /// Scans EqnSource for Eqn( or EQN( references, each followed by a 32-character GUID. Every
        /// user-defined equation found is appended, depth first, so the parent comes before its own
        /// dependents. Factory equations are neither added nor followed. An equation referenced
        /// twice is added twice, but SaveIndividualEquationToDB writes each GUID only once.
        /// </summary>
        private bool FindDependentEquations(StruEquationInfo equinfo, ref ArrayList list)
        {
            var ret = true;

            var pos = 0;
            var index = 0;

            var strGUID = "";
            // pos goes negative when no token remains, which ends the loop at the next check.
            while (pos < equinfo.EqnSource.Length && pos >= 0)
            {
                // Both token forms are searched; whichever occurs first after pos is used.
                index = equinfo.EqnSource.IndexOf("Eqn(", pos, equinfo.EqnSource.Length - pos);
                var indexUpper = equinfo.EqnSource.IndexOf("EQN(", pos, equinfo.EqnSource.Length - pos);
                // Picks the earlier of the two matches, or the one that exists. For example, Eqn(
                // at 20 and EQN( at 8 gives 8, and Eqn( missing with EQN( at 12 gives 12. Other
                // casings, such as eqn(, are not matched.
                if (index < 0 || (indexUpper >= 0 && indexUpper < index))
                {
                    index = indexUpper;
                }

                pos = index;

                // The GUID starts 5 characters after the token, one past the opening parenthesis.
                // For example a token at index 10 in a 60-character source reads characters 15 to
                // 46 and resumes at 47. In a 40-character source, 10 + 37 = 47 > 40, so the scan
                // stops.
                if (pos < 0 || pos + 5 + 32 > equinfo.EqnSource.Length)
                {
                    break;
                }

                strGUID = equinfo.EqnSource.Substring(pos + 5, 32);
                // Scanning resumes right after the 32 GUID characters; the character after them is
                // not checked.
                pos += 5 + 32;

                var equInfo = new StruEquationInfo();
                // GUIDs that cannot be resolved are skipped without affecting the result.
                if (Preferences.PrefsSingleton.GetEquationSource(strGUID, ref equInfo))
                {
                    if (!equInfo.EqnFactory)
                    {
                        list.Add(equInfo);
                        // Recursing here puts an equation's own dependents right after it and
                        // before its next sibling.
                        FindDependentEquations(equInfo, ref list);
                    }
                }
            }
            // Every path shown returns true.
            return ret;
        }

        /// <summary>
        /// Fills comboLogger from the logger sub-group list. On false both combos stay empty and
        /// Next stays disabled.
        /// </summary>
        private bool LoadLoggerChannel()
        {
            try
            {
                cmdNext.Enabled = false;
                // Both combos are cleared before the list is read, so a failed read cannot leave
                // entries from an earlier load.
                comboLogger.Items.Clear();
                comboChannel.Items.Clear();

                if (Preferences.PrefsSingleton.GetLoggerSubGroupList(ref m_lglist, false))
                {
                    StruLoggerSubGroupInfo LgSubGrpinfo;
                    for (var i = 0; i < m_lglist.Count; i++)
                    {
                        LgSubGrpinfo = (StruLoggerSubGroupInfo) m_lglist[i];

                        comboLogger.Items.Add(LgSubGrpinfo.SubGroup_Description);
                    }

                    // No logger is preselected, so the channel and equation combos stay empty
                    // until the user chooses one.
                    comboLogger.SelectedIndex = -1;

                    return true;
                }

                return false;
            }
            catch (Exception theException)
            {
                throw theException;
            }
        }

        /// <summary>
        /// Writes one equation with its unit, sub-units and channel link into an open export file,
        /// skipping rows already present. Returns false only when the sub-unit list cannot be read;
        /// database errors are rethrown.
        /// </summary>
        private bool SaveIndividualEquationToDB(OleDbCommand prefComm, StruEquationInfo equinfo)
        {
            var ret = true;

            try
            {
                // Get a list of all the subunits in the sub. unit list
                var subunitlist = new ArrayList();
                // Units numbered 1000 and above carry sub-units. The list is read before any
                // insert, so a failed read leaves nothing written for this equation.
                if ((equinfo.EqnUnitNumber >= 1000) && (!Preferences.PrefsSingleton.GetSubUnitListFromDB(equinfo.EqnUnitNumber, ref subunitlist)))
                {
                    return false;
                }

                // Check for a Unit/Sub-unit dependency. Check the unit first.
                prefComm.Parameters.Clear();
                prefComm.CommandText = "SELECT * FROM tbl_uni WHERE tbl_uni.UNI_UNIT=?";
                prefComm.Parameters.AddWithValue("@unit", Convert.ToInt32(equinfo.EqnUnitNumber));
                OleDbDataReader rdrUnit;
                rdrUnit = prefComm.ExecuteReader();
                var unitFound = rdrUnit.Read();
                // The reader must be closed before the same command and connection run the next
                // statement.
                rdrUnit.Close();
                if (!unitFound)
                {
                    // Unit not found. Add it
                    prefComm.Parameters.Clear();
                    prefComm.CommandText = "INSERT INTO tbl_uni (UNI_UNIT,UNI_DESCRIPTION) VALUES (?,?)";
                    prefComm.Parameters.AddWithValue("@unit", Convert.ToInt32(equinfo.EqnUnitNumber));
                    // A null unit description is stored as an empty string.
                    prefComm.Parameters.AddWithValue("@description", equinfo.EqnUnitDescription ?? "");
                    prefComm.ExecuteNonQuery();

                    // Sub-units are inserted only together with a newly added unit row, so a unit
                    // already in the file keeps its existing sub-units.
                    if (equinfo.EqnUnitNumber >= 1000)
                    {
                        // Add the subunits too.
                        for (var i2 = 0; i2 < subunitlist.Count; i2++)
                        {
                            var subunitinfo = new StruSubUnitInfo();
                            subunitinfo = (StruSubUnitInfo) subunitlist[i2];
                            prefComm.Parameters.Clear();
                            prefComm.CommandText = "INSERT INTO tbl_sun (SUN_UNIT,SUN_SUBUNIT,SUN_DESCRIPTION,SUN_SYMBOL,SUN_SCALE,SUN_OFFSET) VALUES (?,?,?,?,?,?)";
                            prefComm.Parameters.AddWithValue("@unit", Convert.ToInt32(equinfo.EqnUnitNumber));
                            prefComm.Parameters.AddWithValue("@subunit", Convert.ToInt32(subunitinfo.SubUnit));
                            prefComm.Parameters.AddWithValue("@description", subunitinfo.SubUnitDescription);
                            prefComm.Parameters.AddWithValue("@symbol", subunitinfo.SubUnitSymbol);
                            // Scale and offset are sent as doubles, and unit and sub-unit numbers
                            // as Int32.
                            prefComm.Parameters.AddWithValue("@scale", Convert.ToDouble(subunitinfo.SubUnitScale));
                            prefComm.Parameters.AddWithValue("@offset", Convert.ToDouble(subunitinfo.SubUnitOffset));
                            prefComm.ExecuteNonQuery();
                        }
                    }
                }

                // Check for an Eqn/Logger dependency
                prefComm.Parameters.Clear();
                prefComm.CommandText = "SELECT * FROM tbl_equlist WHERE tbl_equlist.EQULIST_ID=?";
                // The lookup key is the equation GUID. A null GUID is looked up, and later stored,
                // as an empty string.
                prefComm.Parameters.AddWithValue("@id", equinfo.EqnGUID ?? "");
                OleDbDataReader rdrEquList;
                rdrEquList = prefComm.ExecuteReader();
                var equFound = rdrEquList.Read();
                rdrEquList.Close();
                // Rows are keyed by the equation GUID. When it is already present, neither
                // tbl_equlist nor tbl_equ is written again.
                if (!equFound)
                {
                    // Add the equation details
                    prefComm.Parameters.Clear();
                    prefComm.CommandText = "INSERT INTO tbl_equlist (EQULIST_ID,EQULIST_FACTORY,EQULIST_DESC,EQULIST_SOURCE,EQULIST_UNIT,EQULIST_RES) VALUES (?,?,?,?,?,?)";
                    prefComm.Parameters.AddWithValue("@id", equinfo.EqnGUID ?? "");
                    prefComm.Parameters.AddWithValue("@factory", equinfo.EqnFactory);
                    prefComm.Parameters.AddWithValue("@description", equinfo.EqnDescription);
                    prefComm.Parameters.AddWithValue("@source", equinfo.EqnSource);
                    prefComm.Parameters.AddWithValue("@unit", Convert.ToInt32(equinfo.EqnUnitNumber));
                    // The equation's logger resolution is stored with it in EQULIST_RES.
                    prefComm.Parameters.AddWithValue("@resolution", Convert.ToInt32(equinfo.LoggerResolution));
                    prefComm.ExecuteNonQuery();

                    // Add the associated file (EQN->Channel list) details
                    prefComm.Parameters.Clear();
                    prefComm.CommandText =
                        "INSERT INTO tbl_equ (EQU_CHANNEL,EQU_EQUATION,EQU_EQUID,EQU_LOGGERDESC, EQU_CHANNELDESC, EQU_CHANNELUNIT) VALUES (?,?,?,?,?,?)";
                    // The channel and equation numbers come from the equation's own record, while
                    // the logger and channel text come from the wizard's selection.
                    prefComm.Parameters.AddWithValue("@channel", Convert.ToInt32(equinfo.EqnChannelType));
                    prefComm.Parameters.AddWithValue("@equation", Convert.ToInt32(equinfo.EqnNumber));
                    prefComm.Parameters.AddWithValue("@equid", equinfo.EqnGUID ?? "");
                    // Descriptions and unit come from the wizard's current selection, so dependent
                    // equations are linked with the same logger and channel text as the main one.
                    prefComm.Parameters.AddWithValue("@loggerdesc", this.comboLogger.Text);
                    prefComm.Parameters.AddWithValue("@channeldesc", this.comboChannel.Text);
                    prefComm.Parameters.AddWithValue("@channelunit", this.m_ChUnit);
                    prefComm.ExecuteNonQuery();
                }
            }
            catch (Exception theException)
            {
                ret = false;
                throw theException;
            }
            return ret;
        }

        /// <summary>
        /// Creates the file, writes the version row, then writes the main equation followed by its
        /// dependents in list order. Any false result deletes the file; exceptions are rethrown.
        /// </summary>
        private bool SaveEquationToDB(string filename, StruEquationInfo equinfo, ArrayList dependlist)
        {
            // Created before the try block so that the finally block can dispose it.
            var prefComm = new OleDbCommand();

            // Guards the finally block so close and dispose run only once a connection was
            // attached.
            var bOpened = false;
            var bRet = false;
            try
            {
                //create file
                if (!EquationUtility.EqnUtilitySingleton.CreateEquationFile(filename))
                {
                    // These early returns leave from inside try, so only the finally block runs.
                    // The file deletion after it does not run for them, so a file created before
                    // the connection fails stays on disk.
                    return false;
                }

                // The connection comes back as object and is cast to OleDbConnection for the
                // command.
                object prefConn = EquationUtility.EqnUtilitySingleton.OpenConnection(filename);
                if (prefConn == null)
                {
                    return false;
                }

                prefComm.Connection = (OleDbConnection) prefConn;
                bOpened = true;

                //write version
                prefComm.CommandText = "INSERT INTO tbl_version (VERSION_ID) VALUES (2)";
                prefComm.ExecuteNonQuery();

                //Save the equation and it's dependencies (if any)
                if (SaveIndividualEquationToDB(prefComm, equinfo))
                {
                    //Save dependent list
                    int j;
                    // Stops at the first dependent that reports failure. j then stays below Count,
                    // which marks the whole export as failed.
                    for (j = 0; j < dependlist.Count; j++)
                    {
                        var depend_equinfo = (StruEquationInfo) dependlist[j];
                        if (!SaveIndividualEquationToDB(prefComm, depend_equinfo))
                        {
                            break;
                        }
                    }

                    if (j < dependlist.Count)
                    {
                        bRet = false;
                    }
                    else
                    {
                        bRet = true;
                    }
                }
                else
                {
                    bRet = false;
                }
            }
            catch (Exception theException)
            {
                bRet = false;
                throw theException;
            }
            finally
            {
                if (bOpened)
                {
                    // Closes the command's connection, disposes the command, and then lets the
                    // shared utility release its own connection.
                    prefComm.Connection.Close();
                    prefComm.Dispose();
                    EquationUtility.EqnUtilitySingleton.CloseConnection();
                }
            }

            // The only caller passes textFilename.Text as filename, so this removes the file just
            // created.
            if (!bRet)
            {
                //file contents is not correctly stored, delete the equation file
                if (System.IO.File.Exists(textFilename.Text))
                {
                    // Deletion runs only on a false return that reaches this point, not after an
                    // exception, which leaves the method from the catch block.
                    System.IO.File.Delete(textFilename.Text);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Next is forced on only for the file page. On the equation page it keeps the state set by
        /// the combo handlers.
        /// </summary>
        private void ShowPage(enumPageIndex index)
        {
            // Sets which panel is visible and the state of the Back and Next buttons for the page;
            // other pages' state is not restored.
            switch (index)
            {
                case enumPageIndex.PageLoadFile:
                    panelLgch.Visible = false;
                    panelFinish.Visible = false;
                    panelLoadFile.Visible = true;
                    cmdBack.Enabled = true;
                    cmdNext.Enabled = true;
                    // The Next caption is reset here as well, because the summary page changes it
                    // to the Finish text.
                    cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
                    break;

                case enumPageIndex.PageLgch:
                    panelLoadFile.Visible = false;
                    panelLgch.Visible = true;
                    panelFinish.Visible = false;
                    cmdBack.Enabled = false;
                    cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
                    break;

                case enumPageIndex.PageFinish:
                    panelLoadFile.Visible = false;
                    panelLgch.Visible = false;
                    panelFinish.Visible = true;
                    cmdBack.Enabled = false;
                    cmdNext.Text = EquationUtility.RM.GetString("Finish", EquationUtility.CI);
                    // Cancel is never re-enabled, because Back is also disabled on this page.
                    cmdCancel.Enabled = false;
                    break;

                default:
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Replaces each designer caption with its localised string, using the EquationUtility.CI
        /// culture. The summary value labels are filled only by cmdNext_Click.
        /// </summary>
        private void LoadResources()
        {
            // Dialog: Equation Export Wizard - All
            cmdHelp.Text = EquationUtility.RM.GetString("Help", EquationUtility.CI);
            cmdBack.Text = EquationUtility.RM.GetString("Back", EquationUtility.CI);
            cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
            cmdCancel.Text = EquationUtility.RM.GetString("Cancel", EquationUtility.CI);

            labelSelectEqu.Text = EquationUtility.RM.GetString("SelectEquation", EquationUtility.CI);
            // The logger label uses the resource key Type, and the summary page's logger label
            // does the same.
            labelLoggerType.Text = EquationUtility.RM.GetString("Type", EquationUtility.CI);
            labelChannelType.Text = EquationUtility.RM.GetString("ChannelType", EquationUtility.CI);
            labelEquNumber.Text = EquationUtility.RM.GetString("EquNumber", EquationUtility.CI);
            labelUnit.Text = EquationUtility.RM.GetString("Unit", EquationUtility.CI);

            labelSelectFile.Text = EquationUtility.RM.GetString("FileToSave", EquationUtility.CI);
            cmdBrowse.Text = EquationUtility.RM.GetString("Browse", EquationUtility.CI);

            labelFinish.Text = EquationUtility.RM.GetString("ExportEqu_Finish", EquationUtility.CI);
            lblcaption.Text = EquationUtility.RM.GetString("ExportEqu_FinishContent",
                                                           EquationUtility.CI);
            labelExportFile.Text = EquationUtility.RM.GetString("ExportEqu_ExportFile",
                                                                EquationUtility.CI);

            labelLoggerType1.Text = EquationUtility.RM.GetString("Type", EquationUtility.CI);
            labelChannelType1.Text = EquationUtility.RM.GetString("ChannelType", EquationUtility.CI);
            labelEquation1.Text = EquationUtility.RM.GetString("Equation", EquationUtility.CI);
            labelUnit1.Text = EquationUtility.RM.GetString("Unit", EquationUtility.CI);

            // Sets the window title last, replacing the designer title.
            Text = EquationUtility.RM.GetString("ExportEquWizard", EquationUtility.CI);
        }
    }
}
