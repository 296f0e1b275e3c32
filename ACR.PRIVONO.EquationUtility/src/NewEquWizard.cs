/*
 * Runs a modal Windows Forms wizard that builds a calculation script for one channel of a logger
 * sub-group and saves it as a new equation record, sometimes together with a new unit. The pages
 * go in this order: logger, channel and base equation; output unit; equation type; fit points;
 * equation number and description; verification; finish. cmdNext_Click checks the current page and
 * picks the next one, cmdBack_Click walks back, and ShowPage shows the matching panel and sets the
 * buttons. The selections cascade through the combo handlers: a logger fills the channel list, a
 * channel fills the base-equation list, and a base equation loads its record into
 * m_BasedEquationInfo, which the grid headers and the generated script then use.
 * MakePolynomialEquation or MakeThermistorEquation turns the grid points into script text,
 * MakeFinalEquation rewrites that text into the stored source, and AddEquationToDB writes the
 * record only when Next is pressed on the verification page.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;
using QWhale.Syntax;
using QWhale.Syntax.Parsers;

namespace ACR.PRIVONO.EquationUtility
{
	/// <summary>
	/// The dialog ends with DialogResult.OK only through the Finish button, whose DialogResult
	/// ShowPage sets on the last page. By then the record is already saved, and callers read it
	/// through IsEmptyEquation and GetEquationInfo.
	/// </summary>
	public class NewEquWizard : System.Windows.Forms.Form
	{
		/// <summary>
		/// This is set when a logger is picked in comboLogger. Its SubGroup_ID selects the channel
		/// list, and its SubGroup_Resolution_ID is the logger type used for equation lookups and
		/// for the saved record.
		/// </summary>
		public StruLoggerSubGroupInfo SelectedSubGroupInfo
		{
			get { return m_SelectedSubGroupInfo; }

			set { m_SelectedSubGroupInfo = value; }
		}

		/// <summary>
		/// This narrows the selected sub-group's resolution ID to ushort.
		/// </summary>
		private ushort SelectedLoggerResolutionID
		{
			get { return (ushort) m_SelectedSubGroupInfo.SubGroup_Resolution_ID; }
		}

		#region " Windows Form Designer generated code "

		/// <summary>
		/// InitializeComponent must run first, because ConfigureHelp writes to helpProvider, which
		/// InitializeComponent creates.
		/// </summary>
		public NewEquWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			ConfigureHelp();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(System.Boolean disposing)
		{
			// Managed components are released only on an explicit Dispose. components starts as
			// null, so the check keeps Dispose from being called on null.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// The base Form releases the child controls and the window handle.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new System.Resources.ResourceManager(typeof(NewEquWizard));
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdNext = new System.Windows.Forms.Button();
			this.cmdBack = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panelEquType = new System.Windows.Forms.Panel();
			this.radioEquTypeEmpty = new System.Windows.Forms.RadioButton();
			this.radioEquTypePolynomial = new System.Windows.Forms.RadioButton();
			this.radioEquTypeThermistor = new System.Windows.Forms.RadioButton();
			this.radioEquTypeLinear = new System.Windows.Forms.RadioButton();
			this.labelEquType = new System.Windows.Forms.Label();
			this.panelLgch = new System.Windows.Forms.Panel();
			this.comboBoxBaseEqu = new System.Windows.Forms.ComboBox();
			this.labelEquBase = new System.Windows.Forms.Label();
			this.labelInputSource = new System.Windows.Forms.Label();
			this.comboChannel = new System.Windows.Forms.ComboBox();
			this.labelChannelType = new System.Windows.Forms.Label();
			this.comboLogger = new System.Windows.Forms.ComboBox();
			this.labelLoggerType = new System.Windows.Forms.Label();
			this.panelUnit = new System.Windows.Forms.Panel();
			this.labelOutputUnit = new System.Windows.Forms.Label();
			this.groupBoxNewUnit = new System.Windows.Forms.GroupBox();
			this.textNewEquUserSubunit = new System.Windows.Forms.TextBox();
			this.textNewEquUserUnit = new System.Windows.Forms.TextBox();
			this.textNewEquUserSubunitSymbol = new System.Windows.Forms.TextBox();
			this.labelSymbol = new System.Windows.Forms.Label();
			this.labelSubunit1 = new System.Windows.Forms.Label();
			this.labelUnitCategory1 = new System.Windows.Forms.Label();
			this.textNewEquUserSubunitOffset = new System.Windows.Forms.TextBox();
			this.label43 = new System.Windows.Forms.Label();
			this.textNewEquUserSubunitScale = new System.Windows.Forms.TextBox();
			this.label44 = new System.Windows.Forms.Label();
			this.radioNewEquUserUnit = new System.Windows.Forms.RadioButton();
			this.radioNewEquSysUnit = new System.Windows.Forms.RadioButton();
			this.groupBoxSystemUnit = new System.Windows.Forms.GroupBox();
			this.comboBoxNewEquSysSubunit = new System.Windows.Forms.ComboBox();
			this.comboBoxNewEquSysUnit = new System.Windows.Forms.ComboBox();
			this.textNewEquSysSubunitSymbol = new System.Windows.Forms.TextBox();
			this.label35 = new System.Windows.Forms.Label();
			this.labelSubunit = new System.Windows.Forms.Label();
			this.labelUnitCategory = new System.Windows.Forms.Label();
			this.textNewEquSysSubunitOffset = new System.Windows.Forms.TextBox();
			this.label38 = new System.Windows.Forms.Label();
			this.textNewEquSysSubunitScale = new System.Windows.Forms.TextBox();
			this.label39 = new System.Windows.Forms.Label();
			this.panelVerification = new System.Windows.Forms.Panel();
			this.labelVeryEquSource = new System.Windows.Forms.Label();
			this.lblSummaryUnit = new System.Windows.Forms.Label();
			this.lblSummaryEquation = new System.Windows.Forms.Label();
			this.lblSummaryChannel = new System.Windows.Forms.Label();
			this.lblSummaryLogger = new System.Windows.Forms.Label();
			this.labelVeryUnit = new System.Windows.Forms.Label();
			this.labelVeryEquation = new System.Windows.Forms.Label();
			this.labelVeryChannelType = new System.Windows.Forms.Label();
			this.labelVeryLoggerType = new System.Windows.Forms.Label();
			this.textFinalEquation = new System.Windows.Forms.TextBox();
			this.labelVerificationContent = new System.Windows.Forms.Label();
			this.labelVerification = new System.Windows.Forms.Label();
			this.panelFinish = new System.Windows.Forms.Panel();
			this.labelFinishContent = new System.Windows.Forms.Label();
			this.labelFinish = new System.Windows.Forms.Label();
			this.panelOutput = new System.Windows.Forms.Panel();
			this.listBoxReservedEqu = new System.Windows.Forms.ListBox();
			this.labelReservedEqu = new System.Windows.Forms.Label();
			this.textBoxEquNumber = new System.Windows.Forms.TextBox();
			this.label1OutputEqu = new System.Windows.Forms.Label();
			this.textEquDesc = new System.Windows.Forms.TextBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelEquNumber = new System.Windows.Forms.Label();
			this.panelTemperature = new System.Windows.Forms.Panel();
			this.radioButtonCelsius = new System.Windows.Forms.RadioButton();
			this.radioButtonFahrenheit = new System.Windows.Forms.RadioButton();
			this.radioRawValue = new System.Windows.Forms.RadioButton();
			this.radioChannelEng = new System.Windows.Forms.RadioButton();
			this.buttonDeleteRow = new System.Windows.Forms.Button();
			this.buttonAddRow = new System.Windows.Forms.Button();
			this.textAccuracy = new System.Windows.Forms.TextBox();
			this.labelAccuracy = new System.Windows.Forms.Label();
			this.labelResult = new System.Windows.Forms.Label();
			this.textTestResult = new System.Windows.Forms.TextBox();
			this.buttonTest = new System.Windows.Forms.Button();
			this.paralist = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.textPolyOrder = new System.Windows.Forms.TextBox();
			this.labelPolyOrder = new System.Windows.Forms.Label();
			this.labelInputPara = new System.Windows.Forms.Label();
			this.panelInput = new System.Windows.Forms.Panel();
			this.cmdHelp = new System.Windows.Forms.Button();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.bevelLine1 = new ACR.PRIVONO.EquationUtility.BevelLine();
			this.panelEquType.SuspendLayout();
			this.panelLgch.SuspendLayout();
			this.panelUnit.SuspendLayout();
			this.groupBoxNewUnit.SuspendLayout();
			this.groupBoxSystemUnit.SuspendLayout();
			this.panelVerification.SuspendLayout();
			this.panelFinish.SuspendLayout();
			this.panelOutput.SuspendLayout();
			this.panelTemperature.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.paralist)).BeginInit();
			this.panelInput.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdCancel.Location = new System.Drawing.Point(424, 328);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(72, 24);
			this.cmdCancel.TabIndex = 14;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// cmdNext
			// 
			this.cmdNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdNext.Location = new System.Drawing.Point(344, 328);
			this.cmdNext.Name = "cmdNext";
			this.cmdNext.Size = new System.Drawing.Size(72, 24);
			this.cmdNext.TabIndex = 13;
			this.cmdNext.Text = "Next >";
			this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
			// 
			// cmdBack
			// 
			this.cmdBack.Enabled = false;
			this.cmdBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdBack.Location = new System.Drawing.Point(272, 328);
			this.cmdBack.Name = "cmdBack";
			this.cmdBack.Size = new System.Drawing.Size(72, 24);
			this.cmdBack.TabIndex = 12;
			this.cmdBack.Text = "< Back";
			this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.Image = ((System.Drawing.Image) (resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(504, 72);
			this.pictureBox1.TabIndex = 22;
			this.pictureBox1.TabStop = false;
			// 
			// panelEquType
			// 
			this.panelEquType.Controls.Add(this.radioEquTypeEmpty);
			this.panelEquType.Controls.Add(this.radioEquTypePolynomial);
			this.panelEquType.Controls.Add(this.radioEquTypeThermistor);
			this.panelEquType.Controls.Add(this.radioEquTypeLinear);
			this.panelEquType.Controls.Add(this.labelEquType);
			this.panelEquType.Location = new System.Drawing.Point(0, 72);
			this.panelEquType.Name = "panelEquType";
			this.panelEquType.Size = new System.Drawing.Size(504, 240);
			this.panelEquType.TabIndex = 23;
			// 
			// radioEquTypeEmpty
			// 
			this.radioEquTypeEmpty.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioEquTypeEmpty.Location = new System.Drawing.Point(136, 160);
			this.radioEquTypeEmpty.Name = "radioEquTypeEmpty";
			this.radioEquTypeEmpty.Size = new System.Drawing.Size(312, 24);
			this.radioEquTypeEmpty.TabIndex = 38;
			this.radioEquTypeEmpty.Text = "Empty equation";
			// 
			// radioEquTypePolynomial
			// 
			this.radioEquTypePolynomial.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioEquTypePolynomial.Location = new System.Drawing.Point(136, 96);
			this.radioEquTypePolynomial.Name = "radioEquTypePolynomial";
			this.radioEquTypePolynomial.Size = new System.Drawing.Size(312, 24);
			this.radioEquTypePolynomial.TabIndex = 37;
			this.radioEquTypePolynomial.Text = "Polynomial";
			// 
			// radioEquTypeThermistor
			// 
			this.radioEquTypeThermistor.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioEquTypeThermistor.Location = new System.Drawing.Point(136, 128);
			this.radioEquTypeThermistor.Name = "radioEquTypeThermistor";
			this.radioEquTypeThermistor.Size = new System.Drawing.Size(312, 24);
			this.radioEquTypeThermistor.TabIndex = 35;
			this.radioEquTypeThermistor.Text = "Thermistor";
			// 
			// radioEquTypeLinear
			// 
			this.radioEquTypeLinear.Checked = true;
			this.radioEquTypeLinear.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioEquTypeLinear.Location = new System.Drawing.Point(136, 64);
			this.radioEquTypeLinear.Name = "radioEquTypeLinear";
			this.radioEquTypeLinear.Size = new System.Drawing.Size(312, 24);
			this.radioEquTypeLinear.TabIndex = 34;
			this.radioEquTypeLinear.TabStop = true;
			this.radioEquTypeLinear.Text = "Linear";
			// 
			// labelEquType
			// 
			this.labelEquType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEquType.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelEquType.Location = new System.Drawing.Point(0, 0);
			this.labelEquType.Name = "labelEquType";
			this.labelEquType.Size = new System.Drawing.Size(328, 24);
			this.labelEquType.TabIndex = 32;
			this.labelEquType.Text = "Choose Equation Type:";
			// 
			// panelLgch
			// 
			this.panelLgch.Controls.Add(this.comboBoxBaseEqu);
			this.panelLgch.Controls.Add(this.labelEquBase);
			this.panelLgch.Controls.Add(this.labelInputSource);
			this.panelLgch.Controls.Add(this.comboChannel);
			this.panelLgch.Controls.Add(this.labelChannelType);
			this.panelLgch.Controls.Add(this.comboLogger);
			this.panelLgch.Controls.Add(this.labelLoggerType);
			this.panelLgch.Location = new System.Drawing.Point(0, 72);
			this.panelLgch.Name = "panelLgch";
			this.panelLgch.Size = new System.Drawing.Size(504, 240);
			this.panelLgch.TabIndex = 24;
			// 
			// comboBoxBaseEqu
			// 
			this.comboBoxBaseEqu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBaseEqu.Location = new System.Drawing.Point(96, 168);
			this.comboBoxBaseEqu.Name = "comboBoxBaseEqu";
			this.comboBoxBaseEqu.Size = new System.Drawing.Size(288, 21);
			this.comboBoxBaseEqu.TabIndex = 36;
			this.comboBoxBaseEqu.SelectedIndexChanged += new System.EventHandler(this.comboBoxBaseEqu_SelectedIndexChanged);
			// 
			// labelEquBase
			// 
			this.labelEquBase.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEquBase.Location = new System.Drawing.Point(96, 152);
			this.labelEquBase.Name = "labelEquBase";
			this.labelEquBase.Size = new System.Drawing.Size(392, 16);
			this.labelEquBase.TabIndex = 34;
			this.labelEquBase.Text = "Equation based on:";
			// 
			// labelInputSource
			// 
			this.labelInputSource.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelInputSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelInputSource.Location = new System.Drawing.Point(0, 0);
			this.labelInputSource.Name = "labelInputSource";
			this.labelInputSource.Size = new System.Drawing.Size(480, 24);
			this.labelInputSource.TabIndex = 33;
			this.labelInputSource.Text = "Input Source Selection:";
			// 
			// comboChannel
			// 
			this.comboChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboChannel.Location = new System.Drawing.Point(96, 120);
			this.comboChannel.Name = "comboChannel";
			this.comboChannel.Size = new System.Drawing.Size(288, 21);
			this.comboChannel.TabIndex = 29;
			this.comboChannel.SelectedIndexChanged += new System.EventHandler(this.comboChannel_SelectedIndexChanged);
			// 
			// labelChannelType
			// 
			this.labelChannelType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelChannelType.Location = new System.Drawing.Point(96, 104);
			this.labelChannelType.Name = "labelChannelType";
			this.labelChannelType.Size = new System.Drawing.Size(392, 16);
			this.labelChannelType.TabIndex = 31;
			this.labelChannelType.Text = "Channel type:";
			// 
			// comboLogger
			// 
			this.comboLogger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboLogger.Location = new System.Drawing.Point(96, 72);
			this.comboLogger.Name = "comboLogger";
			this.comboLogger.Size = new System.Drawing.Size(288, 21);
			this.comboLogger.TabIndex = 28;
			this.comboLogger.SelectedIndexChanged += new System.EventHandler(this.comboLogger_SelectedIndexChanged);
			// 
			// labelLoggerType
			// 
			this.labelLoggerType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelLoggerType.Location = new System.Drawing.Point(96, 56);
			this.labelLoggerType.Name = "labelLoggerType";
			this.labelLoggerType.Size = new System.Drawing.Size(392, 16);
			this.labelLoggerType.TabIndex = 30;
			this.labelLoggerType.Text = "Logger type:";
			// 
			// panelUnit
			// 
			this.panelUnit.Controls.Add(this.labelOutputUnit);
			this.panelUnit.Controls.Add(this.groupBoxNewUnit);
			this.panelUnit.Controls.Add(this.radioNewEquUserUnit);
			this.panelUnit.Controls.Add(this.radioNewEquSysUnit);
			this.panelUnit.Controls.Add(this.groupBoxSystemUnit);
			this.panelUnit.Location = new System.Drawing.Point(0, 72);
			this.panelUnit.Name = "panelUnit";
			this.panelUnit.Size = new System.Drawing.Size(504, 240);
			this.panelUnit.TabIndex = 27;
			// 
			// labelOutputUnit
			// 
			this.labelOutputUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelOutputUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelOutputUnit.Location = new System.Drawing.Point(0, 0);
			this.labelOutputUnit.Name = "labelOutputUnit";
			this.labelOutputUnit.Size = new System.Drawing.Size(496, 24);
			this.labelOutputUnit.TabIndex = 58;
			this.labelOutputUnit.Text = "Select Output Unit:";
			// 
			// groupBoxNewUnit
			// 
			this.groupBoxNewUnit.Controls.Add(this.textNewEquUserSubunit);
			this.groupBoxNewUnit.Controls.Add(this.textNewEquUserUnit);
			this.groupBoxNewUnit.Controls.Add(this.textNewEquUserSubunitSymbol);
			this.groupBoxNewUnit.Controls.Add(this.labelSymbol);
			this.groupBoxNewUnit.Controls.Add(this.labelSubunit1);
			this.groupBoxNewUnit.Controls.Add(this.labelUnitCategory1);
			this.groupBoxNewUnit.Controls.Add(this.textNewEquUserSubunitOffset);
			this.groupBoxNewUnit.Controls.Add(this.label43);
			this.groupBoxNewUnit.Controls.Add(this.textNewEquUserSubunitScale);
			this.groupBoxNewUnit.Controls.Add(this.label44);
			this.groupBoxNewUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxNewUnit.Location = new System.Drawing.Point(312, 56);
			this.groupBoxNewUnit.Name = "groupBoxNewUnit";
			this.groupBoxNewUnit.Size = new System.Drawing.Size(176, 184);
			this.groupBoxNewUnit.TabIndex = 57;
			this.groupBoxNewUnit.TabStop = false;
			// 
			// textNewEquUserSubunit
			// 
			this.textNewEquUserSubunit.Location = new System.Drawing.Point(8, 80);
			this.textNewEquUserSubunit.MaxLength = 30;
			this.textNewEquUserSubunit.Name = "textNewEquUserSubunit";
			this.textNewEquUserSubunit.Size = new System.Drawing.Size(160, 20);
			this.textNewEquUserSubunit.TabIndex = 48;
			this.textNewEquUserSubunit.Text = "textBox1";
			// 
			// textNewEquUserUnit
			// 
			this.textNewEquUserUnit.Location = new System.Drawing.Point(8, 40);
			this.textNewEquUserUnit.MaxLength = 50;
			this.textNewEquUserUnit.Name = "textNewEquUserUnit";
			this.textNewEquUserUnit.Size = new System.Drawing.Size(160, 20);
			this.textNewEquUserUnit.TabIndex = 47;
			this.textNewEquUserUnit.Text = "textBox1";
			// 
			// textNewEquUserSubunitSymbol
			// 
			this.textNewEquUserSubunitSymbol.Location = new System.Drawing.Point(8, 120);
			this.textNewEquUserSubunitSymbol.MaxLength = 10;
			this.textNewEquUserSubunitSymbol.Name = "textNewEquUserSubunitSymbol";
			this.textNewEquUserSubunitSymbol.Size = new System.Drawing.Size(160, 20);
			this.textNewEquUserSubunitSymbol.TabIndex = 45;
			this.textNewEquUserSubunitSymbol.Text = "textBox1";
			// 
			// labelSymbol
			// 
			this.labelSymbol.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelSymbol.Location = new System.Drawing.Point(8, 104);
			this.labelSymbol.Name = "labelSymbol";
			this.labelSymbol.Size = new System.Drawing.Size(152, 16);
			this.labelSymbol.TabIndex = 44;
			this.labelSymbol.Text = "Symbol:";
			// 
			// labelSubunit1
			// 
			this.labelSubunit1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelSubunit1.Location = new System.Drawing.Point(8, 64);
			this.labelSubunit1.Name = "labelSubunit1";
			this.labelSubunit1.Size = new System.Drawing.Size(144, 16);
			this.labelSubunit1.TabIndex = 42;
			this.labelSubunit1.Text = "Sub unit:";
			// 
			// labelUnitCategory1
			// 
			this.labelUnitCategory1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelUnitCategory1.Location = new System.Drawing.Point(8, 24);
			this.labelUnitCategory1.Name = "labelUnitCategory1";
			this.labelUnitCategory1.Size = new System.Drawing.Size(152, 16);
			this.labelUnitCategory1.TabIndex = 41;
			this.labelUnitCategory1.Text = "Unit category:";
			// 
			// textNewEquUserSubunitOffset
			// 
			this.textNewEquUserSubunitOffset.Enabled = false;
			this.textNewEquUserSubunitOffset.Location = new System.Drawing.Point(112, 160);
			this.textNewEquUserSubunitOffset.Name = "textNewEquUserSubunitOffset";
			this.textNewEquUserSubunitOffset.Size = new System.Drawing.Size(48, 20);
			this.textNewEquUserSubunitOffset.TabIndex = 2;
			this.textNewEquUserSubunitOffset.Text = "0";
			this.textNewEquUserSubunitOffset.Visible = false;
			// 
			// label43
			// 
			this.label43.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label43.Location = new System.Drawing.Point(112, 144);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(48, 16);
			this.label43.TabIndex = 36;
			this.label43.Text = "Offset:";
			this.label43.Visible = false;
			// 
			// textNewEquUserSubunitScale
			// 
			this.textNewEquUserSubunitScale.Enabled = false;
			this.textNewEquUserSubunitScale.Location = new System.Drawing.Point(112, 120);
			this.textNewEquUserSubunitScale.Name = "textNewEquUserSubunitScale";
			this.textNewEquUserSubunitScale.Size = new System.Drawing.Size(48, 20);
			this.textNewEquUserSubunitScale.TabIndex = 1;
			this.textNewEquUserSubunitScale.Text = "1";
			this.textNewEquUserSubunitScale.Visible = false;
			// 
			// label44
			// 
			this.label44.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label44.Location = new System.Drawing.Point(112, 104);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(56, 16);
			this.label44.TabIndex = 34;
			this.label44.Text = "Scale:";
			this.label44.Visible = false;
			// 
			// radioNewEquUserUnit
			// 
			this.radioNewEquUserUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioNewEquUserUnit.Location = new System.Drawing.Point(312, 32);
			this.radioNewEquUserUnit.Name = "radioNewEquUserUnit";
			this.radioNewEquUserUnit.Size = new System.Drawing.Size(176, 16);
			this.radioNewEquUserUnit.TabIndex = 55;
			this.radioNewEquUserUnit.Text = "New unit";
			// 
			// radioNewEquSysUnit
			// 
			this.radioNewEquSysUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioNewEquSysUnit.Location = new System.Drawing.Point(16, 32);
			this.radioNewEquSysUnit.Name = "radioNewEquSysUnit";
			this.radioNewEquSysUnit.Size = new System.Drawing.Size(280, 16);
			this.radioNewEquSysUnit.TabIndex = 54;
			this.radioNewEquSysUnit.Text = "System unit";
			this.radioNewEquSysUnit.CheckedChanged += new System.EventHandler(this.radioNewEquSysUnit_CheckedChanged);
			// 
			// groupBoxSystemUnit
			// 
			this.groupBoxSystemUnit.Controls.Add(this.comboBoxNewEquSysSubunit);
			this.groupBoxSystemUnit.Controls.Add(this.comboBoxNewEquSysUnit);
			this.groupBoxSystemUnit.Controls.Add(this.textNewEquSysSubunitSymbol);
			this.groupBoxSystemUnit.Controls.Add(this.label35);
			this.groupBoxSystemUnit.Controls.Add(this.labelSubunit);
			this.groupBoxSystemUnit.Controls.Add(this.labelUnitCategory);
			this.groupBoxSystemUnit.Controls.Add(this.textNewEquSysSubunitOffset);
			this.groupBoxSystemUnit.Controls.Add(this.label38);
			this.groupBoxSystemUnit.Controls.Add(this.textNewEquSysSubunitScale);
			this.groupBoxSystemUnit.Controls.Add(this.label39);
			this.groupBoxSystemUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxSystemUnit.Location = new System.Drawing.Point(16, 56);
			this.groupBoxSystemUnit.Name = "groupBoxSystemUnit";
			this.groupBoxSystemUnit.Size = new System.Drawing.Size(280, 184);
			this.groupBoxSystemUnit.TabIndex = 56;
			this.groupBoxSystemUnit.TabStop = false;
			// 
			// comboBoxNewEquSysSubunit
			// 
			this.comboBoxNewEquSysSubunit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxNewEquSysSubunit.Location = new System.Drawing.Point(8, 80);
			this.comboBoxNewEquSysSubunit.Name = "comboBoxNewEquSysSubunit";
			this.comboBoxNewEquSysSubunit.Size = new System.Drawing.Size(256, 21);
			this.comboBoxNewEquSysSubunit.TabIndex = 49;
			this.comboBoxNewEquSysSubunit.SelectedIndexChanged += new System.EventHandler(this.comboBoxNewEquSysSubunit_SelectedIndexChanged);
			// 
			// comboBoxNewEquSysUnit
			// 
			this.comboBoxNewEquSysUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxNewEquSysUnit.Location = new System.Drawing.Point(8, 40);
			this.comboBoxNewEquSysUnit.Name = "comboBoxNewEquSysUnit";
			this.comboBoxNewEquSysUnit.Size = new System.Drawing.Size(256, 21);
			this.comboBoxNewEquSysUnit.TabIndex = 48;
			this.comboBoxNewEquSysUnit.SelectedIndexChanged += new System.EventHandler(this.comboBoxNewEquSysUnit_SelectedIndexChanged);
			// 
			// textNewEquSysSubunitSymbol
			// 
			this.textNewEquSysSubunitSymbol.Enabled = false;
			this.textNewEquSysSubunitSymbol.Location = new System.Drawing.Point(224, 112);
			this.textNewEquSysSubunitSymbol.Name = "textNewEquSysSubunitSymbol";
			this.textNewEquSysSubunitSymbol.Size = new System.Drawing.Size(48, 20);
			this.textNewEquSysSubunitSymbol.TabIndex = 45;
			this.textNewEquSysSubunitSymbol.Text = "textBox1";
			this.textNewEquSysSubunitSymbol.Visible = false;
			// 
			// label35
			// 
			this.label35.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label35.Location = new System.Drawing.Point(216, 104);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(48, 16);
			this.label35.TabIndex = 44;
			this.label35.Text = "Symbol:";
			this.label35.Visible = false;
			// 
			// labelSubunit
			// 
			this.labelSubunit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelSubunit.Location = new System.Drawing.Point(8, 64);
			this.labelSubunit.Name = "labelSubunit";
			this.labelSubunit.Size = new System.Drawing.Size(248, 16);
			this.labelSubunit.TabIndex = 42;
			this.labelSubunit.Text = "Sub unit:";
			// 
			// labelUnitCategory
			// 
			this.labelUnitCategory.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelUnitCategory.Location = new System.Drawing.Point(8, 24);
			this.labelUnitCategory.Name = "labelUnitCategory";
			this.labelUnitCategory.Size = new System.Drawing.Size(248, 16);
			this.labelUnitCategory.TabIndex = 41;
			this.labelUnitCategory.Text = "Unit category:";
			// 
			// textNewEquSysSubunitOffset
			// 
			this.textNewEquSysSubunitOffset.Enabled = false;
			this.textNewEquSysSubunitOffset.Location = new System.Drawing.Point(224, 160);
			this.textNewEquSysSubunitOffset.Name = "textNewEquSysSubunitOffset";
			this.textNewEquSysSubunitOffset.Size = new System.Drawing.Size(48, 20);
			this.textNewEquSysSubunitOffset.TabIndex = 2;
			this.textNewEquSysSubunitOffset.Text = "textBox1";
			this.textNewEquSysSubunitOffset.Visible = false;
			// 
			// label38
			// 
			this.label38.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label38.Location = new System.Drawing.Point(160, 160);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(48, 16);
			this.label38.TabIndex = 36;
			this.label38.Text = "Offset:";
			this.label38.Visible = false;
			// 
			// textNewEquSysSubunitScale
			// 
			this.textNewEquSysSubunitScale.Enabled = false;
			this.textNewEquSysSubunitScale.Location = new System.Drawing.Point(224, 136);
			this.textNewEquSysSubunitScale.Name = "textNewEquSysSubunitScale";
			this.textNewEquSysSubunitScale.Size = new System.Drawing.Size(48, 20);
			this.textNewEquSysSubunitScale.TabIndex = 1;
			this.textNewEquSysSubunitScale.Text = "textBox1";
			this.textNewEquSysSubunitScale.Visible = false;
			// 
			// label39
			// 
			this.label39.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label39.Location = new System.Drawing.Point(160, 136);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(56, 16);
			this.label39.TabIndex = 34;
			this.label39.Text = "Scale:";
			this.label39.Visible = false;
			// 
			// panelVerification
			// 
			this.panelVerification.Controls.Add(this.labelVeryEquSource);
			this.panelVerification.Controls.Add(this.lblSummaryUnit);
			this.panelVerification.Controls.Add(this.lblSummaryEquation);
			this.panelVerification.Controls.Add(this.lblSummaryChannel);
			this.panelVerification.Controls.Add(this.lblSummaryLogger);
			this.panelVerification.Controls.Add(this.labelVeryUnit);
			this.panelVerification.Controls.Add(this.labelVeryEquation);
			this.panelVerification.Controls.Add(this.labelVeryChannelType);
			this.panelVerification.Controls.Add(this.labelVeryLoggerType);
			this.panelVerification.Controls.Add(this.textFinalEquation);
			this.panelVerification.Controls.Add(this.labelVerificationContent);
			this.panelVerification.Controls.Add(this.labelVerification);
			this.panelVerification.Location = new System.Drawing.Point(0, 72);
			this.panelVerification.Name = "panelVerification";
			this.panelVerification.Size = new System.Drawing.Size(496, 240);
			this.panelVerification.TabIndex = 28;
			// 
			// labelVeryEquSource
			// 
			this.labelVeryEquSource.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelVeryEquSource.Location = new System.Drawing.Point(8, 152);
			this.labelVeryEquSource.Name = "labelVeryEquSource";
			this.labelVeryEquSource.Size = new System.Drawing.Size(472, 16);
			this.labelVeryEquSource.TabIndex = 44;
			this.labelVeryEquSource.Text = "Equation source:";
			// 
			// lblSummaryUnit
			// 
			this.lblSummaryUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSummaryUnit.Location = new System.Drawing.Point(224, 128);
			this.lblSummaryUnit.Name = "lblSummaryUnit";
			this.lblSummaryUnit.Size = new System.Drawing.Size(264, 16);
			this.lblSummaryUnit.TabIndex = 43;
			this.lblSummaryUnit.Text = "label12";
			// 
			// lblSummaryEquation
			// 
			this.lblSummaryEquation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSummaryEquation.Location = new System.Drawing.Point(224, 104);
			this.lblSummaryEquation.Name = "lblSummaryEquation";
			this.lblSummaryEquation.Size = new System.Drawing.Size(264, 16);
			this.lblSummaryEquation.TabIndex = 42;
			this.lblSummaryEquation.Text = "label12";
			// 
			// lblSummaryChannel
			// 
			this.lblSummaryChannel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSummaryChannel.Location = new System.Drawing.Point(224, 80);
			this.lblSummaryChannel.Name = "lblSummaryChannel";
			this.lblSummaryChannel.Size = new System.Drawing.Size(264, 16);
			this.lblSummaryChannel.TabIndex = 41;
			this.lblSummaryChannel.Text = "label12";
			// 
			// lblSummaryLogger
			// 
			this.lblSummaryLogger.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSummaryLogger.Location = new System.Drawing.Point(224, 56);
			this.lblSummaryLogger.Name = "lblSummaryLogger";
			this.lblSummaryLogger.Size = new System.Drawing.Size(264, 16);
			this.lblSummaryLogger.TabIndex = 40;
			this.lblSummaryLogger.Text = "label12";
			// 
			// labelVeryUnit
			// 
			this.labelVeryUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelVeryUnit.Location = new System.Drawing.Point(8, 128);
			this.labelVeryUnit.Name = "labelVeryUnit";
			this.labelVeryUnit.Size = new System.Drawing.Size(208, 16);
			this.labelVeryUnit.TabIndex = 39;
			this.labelVeryUnit.Text = "Unit:";
			// 
			// labelVeryEquation
			// 
			this.labelVeryEquation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelVeryEquation.Location = new System.Drawing.Point(8, 104);
			this.labelVeryEquation.Name = "labelVeryEquation";
			this.labelVeryEquation.Size = new System.Drawing.Size(208, 16);
			this.labelVeryEquation.TabIndex = 38;
			this.labelVeryEquation.Text = "Equation:";
			// 
			// labelVeryChannelType
			// 
			this.labelVeryChannelType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelVeryChannelType.Location = new System.Drawing.Point(8, 80);
			this.labelVeryChannelType.Name = "labelVeryChannelType";
			this.labelVeryChannelType.Size = new System.Drawing.Size(208, 16);
			this.labelVeryChannelType.TabIndex = 37;
			this.labelVeryChannelType.Text = "Channel type:";
			// 
			// labelVeryLoggerType
			// 
			this.labelVeryLoggerType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelVeryLoggerType.Location = new System.Drawing.Point(8, 56);
			this.labelVeryLoggerType.Name = "labelVeryLoggerType";
			this.labelVeryLoggerType.Size = new System.Drawing.Size(216, 16);
			this.labelVeryLoggerType.TabIndex = 36;
			this.labelVeryLoggerType.Text = "Logger type:";
			// 
			// textFinalEquation
			// 
			this.textFinalEquation.Location = new System.Drawing.Point(8, 168);
			this.textFinalEquation.Multiline = true;
			this.textFinalEquation.Name = "textFinalEquation";
			this.textFinalEquation.ReadOnly = true;
			this.textFinalEquation.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textFinalEquation.Size = new System.Drawing.Size(472, 64);
			this.textFinalEquation.TabIndex = 32;
			this.textFinalEquation.Text = "textBox1";
			// 
			// labelVerificationContent
			// 
			this.labelVerificationContent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelVerificationContent.Location = new System.Drawing.Point(8, 32);
			this.labelVerificationContent.Name = "labelVerificationContent";
			this.labelVerificationContent.Size = new System.Drawing.Size(480, 16);
			this.labelVerificationContent.TabIndex = 31;
			this.labelVerificationContent.Text = "Following equation will be created and added to the system. Please click Next.";
			// 
			// labelVerification
			// 
			this.labelVerification.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelVerification.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelVerification.Location = new System.Drawing.Point(0, 0);
			this.labelVerification.Name = "labelVerification";
			this.labelVerification.Size = new System.Drawing.Size(456, 24);
			this.labelVerification.TabIndex = 30;
			this.labelVerification.Text = "Verification:";
			// 
			// panelFinish
			// 
			this.panelFinish.Controls.Add(this.labelFinishContent);
			this.panelFinish.Controls.Add(this.labelFinish);
			this.panelFinish.Location = new System.Drawing.Point(0, 72);
			this.panelFinish.Name = "panelFinish";
			this.panelFinish.Size = new System.Drawing.Size(496, 240);
			this.panelFinish.TabIndex = 29;
			// 
			// labelFinishContent
			// 
			this.labelFinishContent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelFinishContent.Location = new System.Drawing.Point(8, 32);
			this.labelFinishContent.Name = "labelFinishContent";
			this.labelFinishContent.Size = new System.Drawing.Size(480, 152);
			this.labelFinishContent.TabIndex = 32;
			this.labelFinishContent.Text = "New equation has been created and added to the system database.";
			// 
			// labelFinish
			// 
			this.labelFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelFinish.Location = new System.Drawing.Point(0, 0);
			this.labelFinish.Name = "labelFinish";
			this.labelFinish.Size = new System.Drawing.Size(480, 24);
			this.labelFinish.TabIndex = 31;
			this.labelFinish.Text = "New equation created successfully!";
			// 
			// panelOutput
			// 
			this.panelOutput.Controls.Add(this.listBoxReservedEqu);
			this.panelOutput.Controls.Add(this.labelReservedEqu);
			this.panelOutput.Controls.Add(this.textBoxEquNumber);
			this.panelOutput.Controls.Add(this.label1OutputEqu);
			this.panelOutput.Controls.Add(this.textEquDesc);
			this.panelOutput.Controls.Add(this.labelDescription);
			this.panelOutput.Controls.Add(this.labelEquNumber);
			this.panelOutput.Location = new System.Drawing.Point(0, 72);
			this.panelOutput.Name = "panelOutput";
			this.panelOutput.Size = new System.Drawing.Size(504, 240);
			this.panelOutput.TabIndex = 30;
			// 
			// listBoxReservedEqu
			// 
			this.listBoxReservedEqu.Location = new System.Drawing.Point(232, 56);
			this.listBoxReservedEqu.Name = "listBoxReservedEqu";
			this.listBoxReservedEqu.Size = new System.Drawing.Size(136, 173);
			this.listBoxReservedEqu.TabIndex = 57;
			// 
			// labelReservedEqu
			// 
			this.labelReservedEqu.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelReservedEqu.Location = new System.Drawing.Point(232, 40);
			this.labelReservedEqu.Name = "labelReservedEqu";
			this.labelReservedEqu.Size = new System.Drawing.Size(256, 16);
			this.labelReservedEqu.TabIndex = 56;
			this.labelReservedEqu.Text = "Reserved equation number:";
			// 
			// textBoxEquNumber
			// 
			this.textBoxEquNumber.Location = new System.Drawing.Point(24, 64);
			this.textBoxEquNumber.Name = "textBoxEquNumber";
			this.textBoxEquNumber.Size = new System.Drawing.Size(96, 20);
			this.textBoxEquNumber.TabIndex = 55;
			this.textBoxEquNumber.Text = "textBox1";
			// 
			// label1OutputEqu
			// 
			this.label1OutputEqu.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.label1OutputEqu.Location = new System.Drawing.Point(0, 0);
			this.label1OutputEqu.Name = "label1OutputEqu";
			this.label1OutputEqu.Size = new System.Drawing.Size(480, 24);
			this.label1OutputEqu.TabIndex = 54;
			this.label1OutputEqu.Text = "Select Output Equation:";
			// 
			// textEquDesc
			// 
			this.textEquDesc.Location = new System.Drawing.Point(24, 120);
			this.textEquDesc.Name = "textEquDesc";
			this.textEquDesc.Size = new System.Drawing.Size(184, 20);
			this.textEquDesc.TabIndex = 53;
			this.textEquDesc.Text = "New equation";
			this.textEquDesc.TextChanged += new System.EventHandler(this.textEquDesc_TextChanged);
			// 
			// labelDescription
			// 
			this.labelDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelDescription.Location = new System.Drawing.Point(24, 104);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(176, 16);
			this.labelDescription.TabIndex = 52;
			this.labelDescription.Text = "Description:";
			// 
			// labelEquNumber
			// 
			this.labelEquNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEquNumber.Location = new System.Drawing.Point(24, 48);
			this.labelEquNumber.Name = "labelEquNumber";
			this.labelEquNumber.Size = new System.Drawing.Size(184, 16);
			this.labelEquNumber.TabIndex = 50;
			this.labelEquNumber.Text = "Equation number:";
			// 
			// panelTemperature
			// 
			this.panelTemperature.Controls.Add(this.radioButtonCelsius);
			this.panelTemperature.Controls.Add(this.radioButtonFahrenheit);
			this.panelTemperature.Location = new System.Drawing.Point(96, 24);
			this.panelTemperature.Name = "panelTemperature";
			this.panelTemperature.Size = new System.Drawing.Size(200, 56);
			this.panelTemperature.TabIndex = 52;
			// 
			// radioButtonCelsius
			// 
			this.radioButtonCelsius.Checked = true;
			this.radioButtonCelsius.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonCelsius.Location = new System.Drawing.Point(8, 8);
			this.radioButtonCelsius.Name = "radioButtonCelsius";
			this.radioButtonCelsius.Size = new System.Drawing.Size(176, 16);
			this.radioButtonCelsius.TabIndex = 50;
			this.radioButtonCelsius.TabStop = true;
			this.radioButtonCelsius.Text = "Celsius";
			this.radioButtonCelsius.Visible = false;
			// 
			// radioButtonFahrenheit
			// 
			this.radioButtonFahrenheit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonFahrenheit.Location = new System.Drawing.Point(8, 32);
			this.radioButtonFahrenheit.Name = "radioButtonFahrenheit";
			this.radioButtonFahrenheit.Size = new System.Drawing.Size(176, 16);
			this.radioButtonFahrenheit.TabIndex = 51;
			this.radioButtonFahrenheit.Text = "Fahrenheit";
			this.radioButtonFahrenheit.Visible = false;
			// 
			// radioRawValue
			// 
			this.radioRawValue.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioRawValue.Location = new System.Drawing.Point(88, 48);
			this.radioRawValue.Name = "radioRawValue";
			this.radioRawValue.Size = new System.Drawing.Size(192, 24);
			this.radioRawValue.TabIndex = 49;
			this.radioRawValue.Text = "Raw value";
			// 
			// radioChannelEng
			// 
			this.radioChannelEng.Checked = true;
			this.radioChannelEng.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioChannelEng.Location = new System.Drawing.Point(88, 32);
			this.radioChannelEng.Name = "radioChannelEng";
			this.radioChannelEng.Size = new System.Drawing.Size(192, 16);
			this.radioChannelEng.TabIndex = 48;
			this.radioChannelEng.TabStop = true;
			this.radioChannelEng.Text = "Channel engineering value";
			this.radioChannelEng.CheckedChanged += new System.EventHandler(this.radioChannelEng_CheckedChanged);
			// 
			// buttonDeleteRow
			// 
			this.buttonDeleteRow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonDeleteRow.Location = new System.Drawing.Point(112, 216);
			this.buttonDeleteRow.Name = "buttonDeleteRow";
			this.buttonDeleteRow.Size = new System.Drawing.Size(104, 24);
			this.buttonDeleteRow.TabIndex = 47;
			this.buttonDeleteRow.Text = "Delete row";
			this.buttonDeleteRow.Click += new System.EventHandler(this.buttonDeleteRow_Click);
			// 
			// buttonAddRow
			// 
			this.buttonAddRow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonAddRow.Location = new System.Drawing.Point(8, 216);
			this.buttonAddRow.Name = "buttonAddRow";
			this.buttonAddRow.Size = new System.Drawing.Size(104, 24);
			this.buttonAddRow.TabIndex = 46;
			this.buttonAddRow.Text = "Add row";
			this.buttonAddRow.Click += new System.EventHandler(this.buttonAddRow_Click);
			// 
			// textAccuracy
			// 
			this.textAccuracy.Enabled = false;
			this.textAccuracy.Location = new System.Drawing.Point(416, 216);
			this.textAccuracy.Name = "textAccuracy";
			this.textAccuracy.Size = new System.Drawing.Size(80, 20);
			this.textAccuracy.TabIndex = 45;
			this.textAccuracy.Text = "";
			// 
			// labelAccuracy
			// 
			this.labelAccuracy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelAccuracy.Location = new System.Drawing.Point(328, 216);
			this.labelAccuracy.Name = "labelAccuracy";
			this.labelAccuracy.Size = new System.Drawing.Size(80, 16);
			this.labelAccuracy.TabIndex = 44;
			this.labelAccuracy.Text = "Accuracy:";
			// 
			// labelResult
			// 
			this.labelResult.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelResult.Location = new System.Drawing.Point(312, 56);
			this.labelResult.Name = "labelResult";
			this.labelResult.Size = new System.Drawing.Size(184, 16);
			this.labelResult.TabIndex = 42;
			this.labelResult.Text = "Result:";
			// 
			// textTestResult
			// 
			this.textTestResult.Location = new System.Drawing.Point(312, 80);
			this.textTestResult.Multiline = true;
			this.textTestResult.Name = "textTestResult";
			this.textTestResult.ReadOnly = true;
			this.textTestResult.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textTestResult.Size = new System.Drawing.Size(184, 112);
			this.textTestResult.TabIndex = 41;
			this.textTestResult.Text = "";
			// 
			// buttonTest
			// 
			this.buttonTest.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonTest.Location = new System.Drawing.Point(216, 216);
			this.buttonTest.Name = "buttonTest";
			this.buttonTest.Size = new System.Drawing.Size(104, 24);
			this.buttonTest.TabIndex = 40;
			this.buttonTest.Text = "Generate";
			this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
			// 
			// paralist
			// 
			this.paralist.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.paralist.ColumnInfo = "10,1,0,0,0,85,Columns:";
			this.paralist.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
			this.paralist.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
			this.paralist.Location = new System.Drawing.Point(16, 80);
			this.paralist.Name = "paralist";
			this.paralist.Size = new System.Drawing.Size(288, 112);
			this.paralist.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Normal{Font:Microsoft Sans Serif, 8.25pt;}\tFixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
			this.paralist.TabIndex = 39;
			// 
			// textPolyOrder
			// 
			this.textPolyOrder.Location = new System.Drawing.Point(16, 48);
			this.textPolyOrder.Name = "textPolyOrder";
			this.textPolyOrder.Size = new System.Drawing.Size(40, 20);
			this.textPolyOrder.TabIndex = 38;
			this.textPolyOrder.Text = "2";
			this.textPolyOrder.Validating += new System.ComponentModel.CancelEventHandler(this.textPolyOrder_Validating);
			// 
			// labelPolyOrder
			// 
			this.labelPolyOrder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelPolyOrder.Location = new System.Drawing.Point(16, 32);
			this.labelPolyOrder.Name = "labelPolyOrder";
			this.labelPolyOrder.Size = new System.Drawing.Size(64, 16);
			this.labelPolyOrder.TabIndex = 37;
			this.labelPolyOrder.Text = "Order:";
			// 
			// labelInputPara
			// 
			this.labelInputPara.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelInputPara.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelInputPara.Location = new System.Drawing.Point(0, 0);
			this.labelInputPara.Name = "labelInputPara";
			this.labelInputPara.Size = new System.Drawing.Size(248, 24);
			this.labelInputPara.TabIndex = 36;
			this.labelInputPara.Text = "Input Parameters:";
			// 
			// panelInput
			// 
			this.panelInput.Controls.Add(this.radioRawValue);
			this.panelInput.Controls.Add(this.radioChannelEng);
			this.panelInput.Controls.Add(this.buttonDeleteRow);
			this.panelInput.Controls.Add(this.buttonAddRow);
			this.panelInput.Controls.Add(this.textAccuracy);
			this.panelInput.Controls.Add(this.labelAccuracy);
			this.panelInput.Controls.Add(this.labelResult);
			this.panelInput.Controls.Add(this.textTestResult);
			this.panelInput.Controls.Add(this.buttonTest);
			this.panelInput.Controls.Add(this.paralist);
			this.panelInput.Controls.Add(this.textPolyOrder);
			this.panelInput.Controls.Add(this.labelPolyOrder);
			this.panelInput.Controls.Add(this.labelInputPara);
			this.panelInput.Controls.Add(this.panelTemperature);
			this.panelInput.Location = new System.Drawing.Point(0, 72);
			this.panelInput.Name = "panelInput";
			this.panelInput.Size = new System.Drawing.Size(504, 240);
			this.panelInput.TabIndex = 26;
			// 
			// cmdHelp
			// 
			this.cmdHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdHelp.Location = new System.Drawing.Point(8, 328);
			this.cmdHelp.Name = "cmdHelp";
			this.cmdHelp.Size = new System.Drawing.Size(72, 24);
			this.cmdHelp.TabIndex = 11;
			this.cmdHelp.Text = "Help";
			this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
			// 
			// bevelLine1
			// 
			this.bevelLine1.Angle = 90;
			this.bevelLine1.Location = new System.Drawing.Point(0, 320);
			this.bevelLine1.Name = "bevelLine1";
			this.bevelLine1.Size = new System.Drawing.Size(624, 2);
			this.bevelLine1.TabIndex = 31;
			// 
			// NewEquWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(502, 357);
			this.Controls.Add(this.bevelLine1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdNext);
			this.Controls.Add(this.cmdBack);
			this.Controls.Add(this.cmdHelp);
			this.Controls.Add(this.panelOutput);
			this.Controls.Add(this.panelFinish);
			this.Controls.Add(this.panelVerification);
			this.Controls.Add(this.panelUnit);
			this.Controls.Add(this.panelInput);
			this.Controls.Add(this.panelLgch);
			this.Controls.Add(this.panelEquType);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider.SetHelpKeyword(this, "/newequationwizard.htm");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewEquWizard";
			this.helpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "New Equation Wizard";
			this.Load += new System.EventHandler(this.NewEquWizard_Load);
			this.panelEquType.ResumeLayout(false);
			this.panelLgch.ResumeLayout(false);
			this.panelUnit.ResumeLayout(false);
			this.groupBoxNewUnit.ResumeLayout(false);
			this.groupBoxSystemUnit.ResumeLayout(false);
			this.panelVerification.ResumeLayout(false);
			this.panelFinish.ResumeLayout(false);
			this.panelOutput.ResumeLayout(false);
			this.panelTemperature.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.paralist)).EndInit();
			this.panelInput.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// This is the backing field of SelectedSubGroupInfo. It holds a default-constructed value
		/// until a logger is chosen.
		/// </summary>
		protected StruLoggerSubGroupInfo m_SelectedSubGroupInfo = new StruLoggerSubGroupInfo();
		/// <summary>
		/// This records the type the grid was last built for. InitGrid compares against it to
		/// decide whether to rebuild.
		/// </summary>
		private enumEquationType m_SelectedEquationType = enumEquationType.EMPTY;
		/// <summary>
		/// This is the page currently shown. Only cmdNext_Click, cmdBack_Click and the Load handler
		/// change it, and ShowPage renders it.
		/// </summary>
		private enumPageIndex m_CurPage;
		/// <summary>
		/// This holds the logger sub-groups as read from the database. Entry 0 is not shown, so
		/// combo index i is entry i+1.
		/// </summary>
		private ArrayList m_lglist = new ArrayList();
		/// <summary>
		/// This holds one EquationEntry per applicable equation of the chosen channel, in the same
		/// order as the items in comboBoxBaseEqu.
		/// </summary>
		private ArrayList m_equlist = new ArrayList();
		/// <summary>
		/// This maps channel keys to channel names for the chosen logger. The channel combo lists
		/// the entries in enumeration order.
		/// </summary>
		private ListDictionary m_chlist = new ListDictionary();
		/// <summary>
		/// Each entry here matches the item at the same index in comboBoxNewEquSysUnit.
		/// </summary>
		private ArrayList m_SysUnitList = new ArrayList();
		/// <summary>
		/// Each entry here matches the item at the same index in comboBoxNewEquSysSubunit, and is
		/// reloaded whenever a system unit is picked.
		/// </summary>
		private ArrayList m_SysSubunitList = new ArrayList();
		/// <summary>
		/// This is the key of the chosen channel. It is 0 after load until a channel is picked.
		/// </summary>
		private ushort m_ChIndex;
		/// <summary>
		/// LoadChUnitFromDB fills this when the unit page is left.
		/// </summary>
		private StruSubUnitInfo m_ChSubUnitInfo = new StruSubUnitInfo();
		/// <summary>
		/// This is the base equation loaded when one is picked. Its GUID, default sub-unit symbol
		/// and unit number feed the script, the grid headers and the thermistor check.
		/// </summary>
		private StruEquationInfo m_BasedEquationInfo = new StruEquationInfo();
		/// <summary>
		/// AddEquationToDB fills this and saves it. GetEquationInfo returns it to the caller.
		/// </summary>
		private StruEquationInfo m_NewEquationInfo = new StruEquationInfo();
		/// <summary>
		/// The logger's resolution is written here whenever a logger is chosen.
		/// </summary>
		private int m_LgResolution;
		/// <summary>
		/// This is the number of the chosen base equation, used to load its details.
		/// </summary>
		private int m_ChannelEquNumber;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdNext;
		private System.Windows.Forms.Button cmdBack;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel panelEquType;
		private System.Windows.Forms.RadioButton radioEquTypeLinear;
		private System.Windows.Forms.RadioButton radioEquTypeThermistor;
		private System.Windows.Forms.ComboBox comboChannel;
		private System.Windows.Forms.ComboBox comboLogger;
		private System.Windows.Forms.Panel panelLgch;
		private System.Windows.Forms.RadioButton radioEquTypePolynomial;
		private System.Windows.Forms.Panel panelUnit;
		private System.Windows.Forms.TextBox textNewEquUserUnit;
		private System.Windows.Forms.TextBox textNewEquUserSubunitSymbol;
		private System.Windows.Forms.TextBox textNewEquUserSubunitOffset;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.TextBox textNewEquUserSubunitScale;
		private System.Windows.Forms.Label label44;
		private System.Windows.Forms.TextBox textNewEquSysSubunitSymbol;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.TextBox textNewEquSysSubunitOffset;
		private System.Windows.Forms.Label label38;
		private System.Windows.Forms.TextBox textNewEquSysSubunitScale;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.RadioButton radioNewEquUserUnit;
		private System.Windows.Forms.RadioButton radioNewEquSysUnit;
		private System.Windows.Forms.TextBox textNewEquUserSubunit;
		private System.Windows.Forms.Panel panelVerification;
		private System.Windows.Forms.Label lblSummaryUnit;
		private System.Windows.Forms.Label lblSummaryEquation;
		private System.Windows.Forms.Label lblSummaryChannel;
		private System.Windows.Forms.Label lblSummaryLogger;
		private System.Windows.Forms.TextBox textFinalEquation;
		private System.Windows.Forms.Panel panelFinish;
		private System.Windows.Forms.Panel panelOutput;
		private System.Windows.Forms.TextBox textEquDesc;
		private System.Windows.Forms.TextBox textBoxEquNumber;
		private System.Windows.Forms.Panel panelTemperature;
		private System.Windows.Forms.RadioButton radioButtonCelsius;
		private System.Windows.Forms.RadioButton radioButtonFahrenheit;
		private System.Windows.Forms.RadioButton radioRawValue;
		private System.Windows.Forms.RadioButton radioChannelEng;
		private System.Windows.Forms.Button buttonDeleteRow;
		private System.Windows.Forms.Button buttonAddRow;
		private System.Windows.Forms.TextBox textAccuracy;
		private System.Windows.Forms.Label labelAccuracy;
		private System.Windows.Forms.TextBox textTestResult;
		private System.Windows.Forms.Button buttonTest;
		private C1.Win.C1FlexGrid.C1FlexGrid paralist;
		private System.Windows.Forms.TextBox textPolyOrder;
		private System.Windows.Forms.Label labelPolyOrder;
		private System.Windows.Forms.Panel panelInput;
		private System.Windows.Forms.Label labelInputSource;
		private System.Windows.Forms.Label labelLoggerType;
		private System.Windows.Forms.Label labelChannelType;
		private System.Windows.Forms.Label labelEquBase;
		private System.Windows.Forms.Label labelEquType;
		private System.Windows.Forms.Label label1OutputEqu;
		private System.Windows.Forms.Label labelEquNumber;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelFinish;
		private System.Windows.Forms.Label labelFinishContent;
		private System.Windows.Forms.Label labelVerification;
		private System.Windows.Forms.Label labelVerificationContent;
		private System.Windows.Forms.Label labelVeryLoggerType;
		private System.Windows.Forms.Label labelVeryChannelType;
		private System.Windows.Forms.Label labelVeryEquation;
		private System.Windows.Forms.Label labelVeryUnit;
		private System.Windows.Forms.Label labelVeryEquSource;
		private System.Windows.Forms.Label labelOutputUnit;
		private System.Windows.Forms.GroupBox groupBoxSystemUnit;
		private System.Windows.Forms.GroupBox groupBoxNewUnit;
		private System.Windows.Forms.Label labelUnitCategory;
		private System.Windows.Forms.Label labelUnitCategory1;
		private System.Windows.Forms.Label labelSubunit;
		private System.Windows.Forms.Label labelSubunit1;
		private System.Windows.Forms.Label labelSymbol;
		private System.Windows.Forms.Label labelInputPara;
		private System.Windows.Forms.Label labelResult;
		private System.Windows.Forms.Button cmdHelp;
		private System.Windows.Forms.RadioButton radioEquTypeEmpty;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.Label labelReservedEqu;
		private System.Windows.Forms.ListBox listBoxReservedEqu;
		private System.Windows.Forms.ComboBox comboBoxNewEquSysUnit;
		private System.Windows.Forms.ComboBox comboBoxBaseEqu;
		private System.Windows.Forms.ComboBox comboBoxNewEquSysSubunit;
		private BevelLine bevelLine1;

		/// <summary>
		/// The values are numbered, but Next moves through the pages as Lgch, Unit, EquType, Input,
		/// Output, Verification, Finish, and Back reverses that order.
		/// </summary>
		private enum enumPageIndex
		{
			PageLgch = 1,
			PageEquType = 2,
			PageInput = 3,
			PageUnit = 4,
			PageOutput = 5,
			PageVerification = 6,
			PageFinish = 7
		}

		/// <summary>
		/// EMPTY is both the empty-equation choice and the starting value of
		/// m_SelectedEquationType. Because of that, the first InitGrid call for any fitted type
		/// builds the grid.
		/// </summary>
		private enum enumEquationType
		{
			LINEAR,
			THERMISTER,
			POLYNOMIAL,
			EMPTY
		}

		/// <summary>
		/// This reads the channel's unit, then sub-unit 1 of that unit, into m_ChSubUnitInfo.
		/// </summary>
		private void LoadChUnitFromDB()
		{
			// GetChannelInfo also returns the channel name here. Only the unit number is kept.
			String strTemp = "";
			// m_ChIndex must already hold the chosen channel key, which
			// comboChannel_SelectedIndexChanged sets. The unit number lands in
			// m_ChSubUnitInfo.Unit and is then used by the next call.
			Preferences.PrefsSingleton.GetChannelInfo(m_ChIndex, ref strTemp, ref m_ChSubUnitInfo.Unit);
			Preferences.PrefsSingleton.GetSubUnitInfo(m_ChSubUnitInfo.Unit, 1, ref m_ChSubUnitInfo);
		}

		/// <summary>
		/// This fills m_NewEquationInfo from the wizard's controls and writes it, returning false
		/// when a database call reports failure. Parse errors and other exceptions propagate to
		/// cmdNext_Click, which reports them and stays on the verification page.
		/// </summary>
		private bool AddEquationToDB()
		{
			try
			{
				string sLogger = "";
				// Each save gets a fresh GUID. The base equation's GUID appears only inside the
				// generated script text, not as this record's id.
				Guid gid = Guid.NewGuid();
				m_NewEquationInfo.EqnGUID = gid.ToString();
				// The GUID is stored as 32 hex digits with no dashes.
				m_NewEquationInfo.EqnGUID = m_NewEquationInfo.EqnGUID.Replace("-", "");
				// The stored source is exactly the read-only verification text, including the
				// leading line break that MakeFinalEquation adds.
				m_NewEquationInfo.EqnSource = textFinalEquation.Text;
				m_NewEquationInfo.EqnLoggerType = SelectedSubGroupInfo.SubGroup_Resolution_ID;
				// The channel type stored is the channel key chosen on the first page, the same
				// value used to look up the applicable equations.
				m_NewEquationInfo.EqnChannelType = m_ChIndex;
				m_NewEquationInfo.EqnFactory = false;
				m_NewEquationInfo.EqnDescription = textEquDesc.Text;
				// The text already passed ValidateEquationNumber on the output page, so it parses
				// to a value in 1..255 that is not in the reserved list.
				m_NewEquationInfo.EqnNumber = Int32.Parse(textBoxEquNumber.Text);
				// Only the logger resolution is kept. The logger name returned in sLogger is not
				// used.
				Preferences.PrefsSingleton.GetLoggerInfo(SelectedSubGroupInfo.SubGroup_Resolution_ID, ref sLogger,
					ref m_NewEquationInfo.LoggerResolution);

				if (!radioNewEquSysUnit.Checked)
				{
					// A new unit gets one more than the highest existing unit number, with 999 as
					// the floor, so the first user unit is 1000.
					int key = 999;
					ArrayList AlUnits = new ArrayList();
					Preferences.PrefsSingleton.GetUnitListFromDB(ref AlUnits);
					// Every unit returned by GetUnitListFromDB is scanned. Example: units 1, 12
					// and 1002 leave key at 1002, so the new unit becomes 1003.
					for (int x = 0; x < AlUnits.Count; x++)
					{
						StruUnitInfo unitInfo = (StruUnitInfo) (AlUnits[x]);
						if (key < unitInfo.Unit)
							key = unitInfo.Unit;
					}
					m_NewEquationInfo.EqnUnitNumber = key + 1;
					// The unit description, sub-unit description and symbol typed here were
					// trimmed and checked for blanks when the equation type page was left.
					m_NewEquationInfo.DefSubUnitSymbol = textNewEquUserSubunitSymbol.Text;
					m_NewEquationInfo.EqnUnitDescription = textNewEquUserUnit.Text;
					// The scale and offset come from hidden, disabled fields preset to "1" and
					// "0", so a new unit is always added as sub-unit 1 with scale 1 and offset 0.
					m_NewEquationInfo.DefSubUnitScale = double.Parse(textNewEquUserSubunitScale.Text);
					m_NewEquationInfo.DefSubUnit = 1;
					m_NewEquationInfo.DefSubUnitOffset = double.Parse(textNewEquUserSubunitOffset.Text);
					m_NewEquationInfo.DefSubUnitDescription = textNewEquUserSubunit.Text;
					// The new unit is written with a one-entry sub-unit list that holds the
					// sub-unit built below.
					ArrayList localList2 = new ArrayList();
					StruSubUnitInfo info2 = new StruSubUnitInfo();
					info2.Unit = m_NewEquationInfo.EqnUnitNumber;
					info2.UnitDescription = m_NewEquationInfo.EqnUnitDescription;
					info2.SubUnit = m_NewEquationInfo.DefSubUnit;
					info2.SubUnitDescription = m_NewEquationInfo.DefSubUnitDescription;
					info2.SubUnitOffset = m_NewEquationInfo.DefSubUnitOffset;
					info2.SubUnitScale = m_NewEquationInfo.DefSubUnitScale;
					info2.SubUnitSymbol = m_NewEquationInfo.DefSubUnitSymbol;
					localList2.Add(info2);
					StruUnitInfo newUnit = new StruUnitInfo();
					newUnit.Unit = m_NewEquationInfo.EqnUnitNumber;
					newUnit.UnitDescription = m_NewEquationInfo.EqnUnitDescription;

					// The unit is added before the equation because the equation refers to its
					// number. If the unit insert fails, no equation is written. If the equation
					// insert then fails, the new unit stays in the database.
					if (!Preferences.PrefsSingleton.AddUnitToDB(ref newUnit, ref localList2))
					{
						return false;
					}
					if (!Preferences.PrefsSingleton.AddEquationToDB(m_NewEquationInfo))
					{
						return false;
					}
				}
				else
				{
					// This hidden field holds the symbol of the sub-unit chosen in
					// comboBoxNewEquSysSubunit, copied there by that combo's SelectedIndexChanged
					// handler.
					m_NewEquationInfo.DefSubUnitSymbol = textNewEquSysSubunitSymbol.Text;
					StruUnitInfo selectedUnit = new StruUnitInfo();
					// The unit page only lets Next through with a sub-unit chosen. That combo is
					// filled only after a unit is picked, so this index is valid here.
					selectedUnit = (StruUnitInfo) (m_SysUnitList[comboBoxNewEquSysUnit.SelectedIndex]);
					// The equation refers to the chosen system unit by its number. A sub-unit
					// other than the first shows up in the record as the conversion line that
					// MakeFinalEquation appended to the source.
					m_NewEquationInfo.EqnUnitNumber = selectedUnit.Unit;

					if (!Preferences.PrefsSingleton.AddEquationToDB(m_NewEquationInfo))
					{
						return false;
					}
				}
			}
			catch (Exception exception)
			{
				throw exception;
			}
			// This is reached only after every database insert in the chosen branch has succeeded.
			return true;
		}

		/// <summary>
		/// The number must be all ASCII digits, within 1..255, and not already in the reserved
		/// list. Each failure shows its own message and returns false.
		/// </summary>
		private bool ValidateEquationNumber()
		{
			try
			{
				// The trimmed text is written back, so the number saved later has no surrounding
				// spaces.
				textBoxEquNumber.Text = textBoxEquNumber.Text.Trim();
				if (textBoxEquNumber.Text.Length == 0)
				{
					MessageBox.Show(this, EquationUtility.RM.GetString("InvalidParameter", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				// Only digits are accepted, so Parse never sees a sign or a space. A digit string
				// too long for Int32 still throws, and that exception reaches the caller's catch.
				for (int i = 0; i < textBoxEquNumber.Text.Length; i++)
				{
					// Example: "12a" fails here at its third character.
					if (textBoxEquNumber.Text[i] < '0' || textBoxEquNumber.Text[i] > '9')
					{
						MessageBox.Show(this, EquationUtility.RM.GetString("InvalidParameter", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				int curEquNumber = Int32.Parse(textBoxEquNumber.Text);
				// Example: 0 and 256 both fail here, while 1 and 255 pass.
				if (curEquNumber > 255 || curEquNumber < 1)
				{
					MessageBox.Show(this, EquationUtility.RM.GetString("InvalidEquNumber", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				// UpdateReservedEquation filled this list when the base equation was chosen, so it
				// holds the equation numbers returned for this logger and channel.
				for (int i = 0; i < listBoxReservedEqu.Items.Count; i++)
				{
					// The reserved list holds boxed ints, so the unboxing cast needs int items.
					int reservedNumber = (int) (listBoxReservedEqu.Items[i]);
					if (curEquNumber == reservedNumber)
					{
						MessageBox.Show(this, EquationUtility.RM.GetString("DuplicateEquNumber", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
			}
			catch (Exception exception)
			{
				throw exception;
			}
			return true;
		}

		/// <summary>
		/// This turns the fit result in textTestResult into the script shown on the verification
		/// page, which is later stored, and fills the summary labels.
		/// </summary>
		private void MakeFinalEquation()
		{
			try
			{
				string sEquation = "";
				if (radioEquTypeEmpty.Checked)
				{
					// An empty equation starts with no script body. It can still gain a sub-unit
					// conversion line below.
					sEquation = "";
				}
				else
				{
					// textTestResult holds the last result of Generate or Next on the input page,
					// so the fit is taken as it was last computed.
					sEquation = this.textTestResult.Text;
					// The thermistor script is already written in terms of ANSWER0 and the base
					// equation, so it is used unchanged.
					if (!radioEquTypeThermistor.Checked)
					{
						if (this.radioChannelEng.Checked)
						{
							// Y is replaced before the header is prepended, so an X or Y in the
							// logger, channel or equation names inside the header is never
							// rewritten.
							sEquation = sEquation.Replace("Y", "ANSWER0");
							// In engineering-value mode, X is declared and filled by calling the
							// base equation by its GUID. The fitted polynomial is then applied to
							// that result.
							string sHeader = string.Format("'Calculate engineering value from {0}-> {1}-> {2}", comboLogger.Text, comboChannel.Text, comboBoxBaseEqu.SelectedItem.ToString())
							                 + "\r\nDim X As Double\r\n" + "Eqn(\"" + m_BasedEquationInfo.EqnGUID + "\", X)\r\n\r\n";
							// Example: "Y= 1 + 2*X" becomes the comment line, the Dim X line, the
							// Eqn call that fills X, a blank line, and then "ANSWER0= 1 + 2*X".
							sEquation = sHeader + sEquation;
						}
						else
						{
							// Example: "Y= 1.5 - 2*X" becomes "ANSWER0= 1.5 - 2*SOURCE0".
							sEquation = sEquation.Replace("Y", "ANSWER0");
							// In raw mode the fit's input X maps straight to SOURCE0.
							sEquation = sEquation.Replace("X", "SOURCE0");
						}
					}
				}

				// The line break separates the body from the optional conversion line and also
				// ends the script.
				sEquation += "\r\n";
				// The first sub-unit gets no conversion line. Any later system sub-unit appends
				// ANSWER0=(ANSWER0−offset)/scale; for example, offset 32 and scale 1.8 turn 212
				// into 100.
				if (comboBoxNewEquSysSubunit.SelectedIndex > 0 && radioNewEquSysUnit.Checked)
				{
					StruSubUnitInfo selectedSubUnit = new StruSubUnitInfo();
					// The combo and m_SysSubunitList share indices, because both are filled from
					// the same list in comboBoxNewEquSysUnit_SelectedIndexChanged.
					selectedSubUnit = (StruSubUnitInfo) m_SysSubunitList[comboBoxNewEquSysSubunit.SelectedIndex];
					NumberFormatInfo numberInfo = NumberFormatInfo.CurrentInfo;

					// The offset and scale are written with a '.' separator in the same way as the
					// polynomial coefficients.
					string sOffset = String.Format("{0}", selectedSubUnit.SubUnitOffset);
					sOffset = sOffset.Replace(numberInfo.CurrencyDecimalSeparator, ".");

					string sScale = String.Format("{0}", selectedSubUnit.SubUnitScale);
					sScale = sScale.Replace(numberInfo.CurrencyDecimalSeparator, ".");

					// Example: offset 32 and scale 1.8 produce the line
					// "ANSWER0=(ANSWER0-32)/1.8".
					string sTemp = String.Format("\r\n'Convert user selected subunit to default subunit\r\nANSWER0=(ANSWER0-{0})/{1}\r\n", sOffset, sScale);
					sEquation += sTemp;
				}
				// lblSummaryUnit is not set here. cmdNext_Click fills it when the equation type
				// page is left.
				this.lblSummaryLogger.Text = comboLogger.Text;
				this.lblSummaryChannel.Text = comboChannel.Text;
				this.lblSummaryEquation.Text = String.Format("{0} ( {1} )", textBoxEquNumber.Text, textEquDesc.Text);
				this.textFinalEquation.Text = "\r\n" + sEquation;
			}
			catch (Exception exception)
			{
				throw exception;
			}
		}

		/// <summary>
		/// The suggested number is the first free one from 101 upward. The scan only advances on an
		/// exact match with the current candidate, so it finds the first gap only when the list is
		/// in ascending order; for example, 101, 102, 104 gives 103.
		/// </summary>
		private void UpdateReservedEquation()
		{
			int suggestedNumber = 101;
			// Clearing first keeps the numbers of a previously chosen logger or channel out of the
			// duplicate check.
			this.listBoxReservedEqu.Items.Clear();
			ArrayList list = new ArrayList();
			// Channel index 0 lists reserved numbers from the logger's equation list. Other
			// channels use the equations applicable to that channel.
			if (this.m_ChIndex == 0)
			{
				// Each item is unboxed as int, so GetEquationList must return boxed ints.
				list = Preferences.PrefsSingleton.GetEquationList(this.SelectedSubGroupInfo.SubGroup_Resolution_ID, 0);
				for (int i = 0; i < list.Count; i++)
				{
					this.listBoxReservedEqu.Items.Add((int) list[i]);
					if (suggestedNumber == ((int) list[i]))
					{
						suggestedNumber++;
					}
				}
				// When 101..255 are all taken, the suggestion falls back to 101.
				// ValidateEquationNumber then rejects it as a duplicate.
				if (suggestedNumber > 0xff)
				{
					suggestedNumber = 0x65;
				}
				this.textBoxEquNumber.Text = suggestedNumber.ToString();
			}
			else
			{
				// Items here are StruShortEquationInfo, and only their EqnNumber goes into the
				// listbox.
				Preferences.PrefsSingleton.GetApplicableEquations(this.SelectedSubGroupInfo.SubGroup_Resolution_ID, this.m_ChIndex, ref list);
				for (int j = 0; j < list.Count; j++)
				{
					StruShortEquationInfo equationInfo = (StruShortEquationInfo) list[j];
					this.listBoxReservedEqu.Items.Add(equationInfo.EqnNumber);
					if (suggestedNumber == equationInfo.EqnNumber)
					{
						suggestedNumber++;
					}
				}
				if (suggestedNumber > 0xff)
				{
					suggestedNumber = 0x65;
				}
				// This replaces the number suggested by comboChannel_SelectedIndexChanged, because
				// it runs later, when the base equation is picked.
				this.textBoxEquNumber.Text = suggestedNumber.ToString();
			}
		}

		/// <summary>
		/// The grid is rebuilt only when the chosen type differs from the last one built, so going
		/// Back and Next with the same type keeps the entered points. Row 0 holds headers and
		/// column 0 holds row labels.
		/// </summary>
		private void InitGrid()
		{
			if (this.radioEquTypePolynomial.Checked && (this.m_SelectedEquationType != enumEquationType.POLYNOMIAL))
			{
				// For polynomials, the enabled and visible state of the order box is set by
				// ShowPage when the input page opens, not here.
				this.textPolyOrder.Text = "2";
				// Four rows are the header plus three points, the minimum for the default order 2.
				this.paralist.Rows.Count = 4;
				this.paralist.Cols.Count = 3;
				if (this.radioChannelEng.Checked)
				{
					// In engineering mode the input column is labelled with the base equation's
					// default sub-unit symbol.
					this.paralist[0, 1] = string.Format("{0} ({1})", EquationUtility.RM.GetString("Input", EquationUtility.CI), this.m_BasedEquationInfo.DefSubUnitSymbol);
				}
				else
				{
					this.paralist[0, 1] = EquationUtility.RM.GetString("Input", EquationUtility.CI) + " (" + EquationUtility.RM.GetString("Raw", EquationUtility.CI) + ")";
				}
				// lblSummaryUnit must already hold the output symbol, which cmdNext_Click sets
				// just before it calls InitGrid.
				this.paralist[0, 2] = string.Format("{0} ({1})", EquationUtility.RM.GetString("Output", EquationUtility.CI), this.lblSummaryUnit.Text);
				for (int i = 1; i < 4; i++)
				{
					this.paralist[i, 0] = string.Format("#{0}", i);
					// Typing the cells as double lets the Make methods cast cell values straight
					// to double.
					this.paralist.Rows[i].DataType = typeof(double);
				}
				this.m_SelectedEquationType = enumEquationType.POLYNOMIAL;
			}
			else if (this.radioEquTypeLinear.Checked && (this.m_SelectedEquationType != enumEquationType.LINEAR))
			{
				this.textPolyOrder.Text = "1";
				this.textPolyOrder.Enabled = false;
				this.textPolyOrder.Visible = true;
				this.labelPolyOrder.Visible = true;
				// Three rows give exactly two points, the minimum for order 1. ShowPage keeps the
				// add and delete buttons disabled for linear.
				this.paralist.Rows.Count = 3;
				this.paralist.Cols.Count = 3;
				if (this.radioChannelEng.Checked)
				{
					this.paralist[0, 1] = string.Format("{0} ({1})", EquationUtility.RM.GetString("Input", EquationUtility.CI), this.m_BasedEquationInfo.DefSubUnitSymbol);
				}
				else
				{
					this.paralist[0, 1] = EquationUtility.RM.GetString("Input", EquationUtility.CI) + " (" + EquationUtility.RM.GetString("Raw", EquationUtility.CI) + ")";
				}
				this.paralist[0, 2] = string.Format("{0} ({1})", EquationUtility.RM.GetString("Output", EquationUtility.CI), this.lblSummaryUnit.Text);
				for (int j = 1; j < 3; j++)
				{
					this.paralist[j, 0] = string.Format("#{0}", j);
					this.paralist.Rows[j].DataType = typeof(double);
				}
				this.m_SelectedEquationType = enumEquationType.LINEAR;
			}
			else if (this.radioEquTypeThermistor.Checked && (this.m_SelectedEquationType != enumEquationType.THERMISTER))
			{
				this.textPolyOrder.Text = "2";
				this.textPolyOrder.Visible = false;
				this.labelPolyOrder.Visible = false;
				// Rows 1 to 3 are the fixed Low, Mid and High points, and MakeThermistorEquation
				// reads exactly these three.
				this.paralist.Rows.Count = 4;
				this.paralist.Cols.Count = 3;
				StruSubUnitInfo localSubUnit = new StruSubUnitInfo();
				// The temperature header takes its symbol from sub-unit index+1 of unit 12. This
				// matches the combo index that MakeThermistorEquation uses for its Kelvin
				// conversion.
				Preferences.PrefsSingleton.GetSubUnitInfo(12, this.comboBoxNewEquSysSubunit.SelectedIndex + 1, ref localSubUnit);
				this.paralist[0, 1] = string.Format("{0} ({1})", EquationUtility.RM.GetString("Temperature", EquationUtility.CI), localSubUnit.SubUnitSymbol);
				// Resistance is labelled with the base equation's default sub-unit symbol, because
				// the script feeds the base equation's output into the logarithm.
				this.paralist[0, 2] = string.Format("{0}  ({1})", EquationUtility.RM.GetString("Resistance", EquationUtility.CI), this.m_BasedEquationInfo.DefSubUnitSymbol);
				this.paralist[1, 0] = EquationUtility.RM.GetString("Low", EquationUtility.CI);
				this.paralist[2, 0] = EquationUtility.RM.GetString("Mid", EquationUtility.CI);
				this.paralist[3, 0] = EquationUtility.RM.GetString("High", EquationUtility.CI);
				for (int k = 1; k < 4; k++)
				{
					this.paralist.Rows[k].DataType = typeof(double);
				}
				this.m_SelectedEquationType = enumEquationType.THERMISTER;
			}
			else if (this.radioEquTypeEmpty.Checked)
			{
				// An empty equation has no input page, so the grid is left as it was.
				this.m_SelectedEquationType = enumEquationType.EMPTY;
			}
			this.paralist.AutoSizeCols(2);
		}

		/// <summary>
		/// This fits the three grid points to the Steinhart–Hart form and writes the resulting
		/// script to textTestResult. It returns false on a blank cell or bad data. Messages appear
		/// only for the zero and ordering checks, not for a blank cell.
		/// </summary>
		private bool MakeThermistorEquation()
		{
			try
			{
				// Exactly three points are read, from grid rows 1 to 3.
				int MAX_POINTS = 3;
				string sEquation = "";
				double[] T = new double[MAX_POINTS];
				double[] R = new double[MAX_POINTS];
				double[] y = new double[MAX_POINTS];

				for (int i = 1; i <= MAX_POINTS; i++)
				{
					// A blank cell returns false without a message of its own.
					if (paralist[i, 1] == null)
						return false;
					if (paralist[i, 2] == null)
						return false;
					// The cast needs a double in the cell, which the row DataType set by InitGrid
					// provides.
					T[i - 1] = (double) paralist[i, 1];
					// The Celsius/Fahrenheit choice is the sub-unit combo index. Index 1 converts
					// from Fahrenheit and index 0 from Celsius. Any other index is used
					// unconverted as Kelvin. Example: 77 °F gives 25 °C, which gives 298.15 K.
					if (comboBoxNewEquSysSubunit.SelectedIndex == 1)
					{
						T[i - 1] = 5.0/9*(T[i - 1] - 32);
						T[i - 1] = T[i - 1] + 273.15f; //°K
					}
					else if (comboBoxNewEquSysSubunit.SelectedIndex == 0)
					{
						T[i - 1] = T[i - 1] + 273.15f;
					}
					R[i - 1] = (double) paralist[i, 2];
					// This runs after the Kelvin conversion, so it guards the 1/T terms against a
					// zero absolute temperature, not a zero entry.
					if (T[i - 1] == 0 || R[i - 1] == 0)
					{
						MessageBox.Show(this, EquationUtility.RM.GetString("InvalidParameter", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}

				// Temperatures must rise strictly from Low to High, and resistances must fall
				// strictly, as the next check requires.
				if (T[0] >= T[1] || T[1] >= T[2])
				{
					MessageBox.Show(this, EquationUtility.RM.GetString("TemperatureOutOrder", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				if (R[0] <= R[1] || R[1] <= R[2])
				{
					MessageBox.Show(this, EquationUtility.RM.GetString("ResistanceOutOrder", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				// ln(R) needs R > 0. Zero is rejected above, and the strict ordering with R[2]
				// non-zero keeps all three points apart.
				for (int i = 0; i < MAX_POINTS; i++)
				{
					y[i] = Math.Log(R[i]);
				}
				// The fit solves 1/T = b + c*ln(R) + a*ln(R)^3 through exactly three points.
				// Subtracting point 1 and point 2 from point 0 removes b and leaves two equations
				// in a and c: U1 = c*V1 + a*(y0³−y1³) and U2 = c*V2 + a*(y0³−y2³).
				double V1 = y[0] - y[1];
				double V2 = y[0] - y[2];
				double U1 = (double) (1/T[0] - 1/T[1]);
				double U2 = (double) (1/T[0] - 1/T[2]);
				// This is the elimination of c from those two equations. V1 and V2 are non-zero
				// only because the resistance check above forces three distinct logarithms.
				double a = (U1 - V1*U2/V2)/(y[0]*y[0]*y[0] - y[1]*y[1]*y[1] - V1*((y[0]*y[0]*y[0]) - y[2]*y[2]*y[2])/V2);
				// c follows by putting a back into the equation that compares point 0 with point
				// 1.
				double c = (U1 - a*(y[0]*y[0]*y[0] - y[1]*y[1]*y[1]))/V1;
				double b;
				// b follows by putting a and c back into the equation for point 0.
				b = 1/T[0] - a*y[0]*y[0]*y[0] - c*y[0];

				// The script reads the base equation's output into ANSWER0. It clamps values below
				// 1 up to 1 so the logarithm stays defined and non-negative.
				sEquation = String.Format("\r\n'Calculate engineering value from {0}-> {1}-> {2}", comboLogger.Text, comboChannel.Text, comboBoxBaseEqu.SelectedItem.ToString()) +
				            "\r\nEqn(\"" + m_BasedEquationInfo.EqnGUID + "\", ANSWER0)\r\nIf ANSWER0<1 Then ANSWER0=1\r\n";
				// The coefficients are written in the order b, c, a. The result is converted from
				// Kelvin to Celsius by the trailing −273.15.
				sEquation += "ANSWER0=Math.Log(ANSWER0)\r\n" + String.Format(CultureInfo.InvariantCulture, "ANSWER0=1/(({0})+ ({1}) *ANSWER0+({2})*ANSWER0*ANSWER0*ANSWER0)-273.15\r\n", b, c, a);
				// The script goes to the result box, where MakeFinalEquation picks it up when the
				// output page is left.
				textTestResult.Text = sEquation;
				return true;
			}
			catch (Exception exception)
			{
				throw exception;
			}
		}

		/// <summary>
		/// This returns avalue raised to p by repeated multiplication. p ≤ 0 gives 1, so x^0 = 1
		/// even for x = 0. Example: DoPower(2, 3) = 8.
		/// </summary>
		private double DoPower(double avalue, int p)
		{
			double b = 1.0;
			for (int i = 1; i <= p; i++)
				b = b*avalue;
			return b;
		}

		/// <summary>
		/// This fits a least-squares polynomial of the entered order through all grid points, shows
		/// the correlation as a percentage in textAccuracy and writes the "Y=..." text to
		/// textTestResult. It returns false, with no message, on a bad order, too few rows, a blank
		/// cell or repeated values.
		/// </summary>
		private bool MakePolynomialEquation()
		{
			try
			{
				// Row 0 of the grid is the header, so every row after it is one (input, output)
				// point.
				int MAX_POINTS = this.paralist.Rows.Count - 1;
				int i, j;
				double[] x = new double[MAX_POINTS];
				double[] y = new double[MAX_POINTS];
				// The trimmed order is written back, so later int.Parse calls on the box see no
				// spaces.
				this.textPolyOrder.Text = this.textPolyOrder.Text.Trim();
				if (this.textPolyOrder.Text.Length == 0)
				{
					return false;
				}
				for (i = 0; i < this.textPolyOrder.Text.Length; i++)
				{
					if ((this.textPolyOrder.Text[i] < '0') || (this.textPolyOrder.Text[i] > '9'))
					{
						return false;
					}
				}
				// POLY_ORDER is the number of coefficients, one more than the entered order. Each
				// coefficient needs at least one point, so order 2 needs three rows.
				int POLY_ORDER = Int32.Parse(this.textPolyOrder.Text) + 1;
				// Example: order 3 on a grid of four rows gives POLY_ORDER 4 against three points,
				// so the fit is refused.
				if (POLY_ORDER > (MAX_POINTS))
				{
					return false;
				}
				for (i = 1; i <= MAX_POINTS; i++)
				{
					if (this.paralist[i, 1] == null)
						return false;
					if (this.paralist[i, 2] == null)
						return false;
					// The cells are cast directly, which relies on the double DataType of each
					// data row.
					x[i - 1] = (double) this.paralist[i, 1];
					y[i - 1] = (double) this.paralist[i, 2];
				}
				// Any two points that share an input value or an output value make the fit fail.
				for (i = 0; i < MAX_POINTS - 1; i++)
				{
					for (j = i + 1; j < MAX_POINTS; j++)
					{
						if (x[i] == x[j] || y[i] == y[j])
						{
							return false;
						}
					}
				}
				// Rows 0..POLY_ORDER-1 of a hold x^i for every point, and the last row holds the
				// measured outputs. This lets the loop below build the right-hand side in the same
				// pass.
				double[,] a = new double[POLY_ORDER + 1, MAX_POINTS];
				// a2 is the augmented normal-equation matrix. Columns 0..POLY_ORDER-1 hold the
				// coefficients, and column POLY_ORDER holds the right-hand side.
				double[,] a2 = new double[POLY_ORDER + 1, POLY_ORDER + 1];
				int big;
				double swap;
				// B receives the solved coefficients, lowest power first.
				double[] B = new double[POLY_ORDER + 1];
				for (i = 0; i < POLY_ORDER; i++)
				{
					for (j = 0; j < MAX_POINTS; j++)
					{
						// Example: for x = 2 and POLY_ORDER 3, this column gets 1, 2 and 4 in rows
						// 0 to 2.
						a[i, j] = DoPower(x[j], i);
					}
				}
				for (i = 0; i < MAX_POINTS; i++)
				{
					a[POLY_ORDER, i] = y[i];
				}
				// These are the least-squares normal equations. a2[i,j] = Σ x^i·x^j, and the extra
				// column j = POLY_ORDER holds Σ x^i·y.
				for (i = 0; i < POLY_ORDER; i++)
				{
					for (j = 0; j <= POLY_ORDER; j++)
					{
						double sum = 0;
						for (int k = 0; k < MAX_POINTS; k++)
						{
							sum += a[i, k]*a[j, k];
						}
						a2[i, j] = sum;
					}
				}
				// This is Gaussian elimination with partial pivoting. For each column the row with
				// the largest magnitude is swapped up before the rows below are reduced.
				for (i = 0; i < POLY_ORDER; i++)
				{
					big = i;
					for (j = (i + 1); j < POLY_ORDER; j++)
					{
						if (Math.Abs(a2[j, i]) > (Math.Abs(a2[big, i])))
						{
							big = j;
						}
					}
					// Columns left of i are not used again, so the swap starts at column i.
					for (j = i; j <= POLY_ORDER; j++)
					{
						swap = a2[i, j];
						a2[i, j] = a2[big, j];
						a2[big, j] = swap;
					}
					for (j = i + 1; j < POLY_ORDER; j++)
					{
						// The loop runs right to left so that a2[j,i], the factor for row j, is
						// overwritten last.
						for (int l = POLY_ORDER; l >= i; l--)
						{
							a2[j, l] = (a2[j, l] - (a2[i, l]*a2[j, i]/a2[i, i]));
						}
					}
				}
				for (i = 0; i <= POLY_ORDER; i++)
				{
					B[i] = 0;
				}
				// Back substitution leaves B[i] as the coefficient of X^i. Example: for points
				// (0,1), (1,3), (2,5) at order 1 it gives B = {1, 2}.
				for (i = (POLY_ORDER - 1); i >= 0; i--)
				{
					swap = 0;
					for (j = i + 1; j <= (POLY_ORDER - 1); j++)
					{
						swap = swap + a2[i, j]*B[j];
					}
					// Each coefficient uses only the higher ones already solved, and dividing by
					// the pivot a2[i,i] completes it.
					B[i] = (a2[i, POLY_ORDER] - swap)/a2[i, i];
				}
				// The accuracy is the Pearson correlation between measured outputs and fitted
				// values. Here x2Sum collects fitted values, xSum their squares, ySum and y2Sum
				// the measured values and their squares, and xySum the cross products.
				double xSum = 0.0;
				double ySum = 0.0;
				double x2Sum = 0.0;
				double y2Sum = 0.0;
				double xySum = 0.0;
				for (i = 0; i < MAX_POINTS; i++)
				{
					double thisX = x[i];
					double thisY = 0;
					// The fitted value is evaluated with Horner's rule, from the highest
					// coefficient down.
					for (int k = (POLY_ORDER - 1); k >= 0; k--)
					{
						thisY = ((thisY*thisX) + B[k]);
					}
					thisX = y[i];
					xySum = (xySum + (thisX*thisY));
					ySum = (ySum + thisX);
					x2Sum = (x2Sum + thisY);
					y2Sum = (y2Sum + (thisX*thisX));
					xSum = (xSum + (thisY*thisY));
				}
				// A perfect fit such as (0,1), (1,3), (2,5) at order 1 gives fitted values equal
				// to the measured ones. val is then 1, and the box shows "100%".
				double val = ((MAX_POINTS*xySum) - (ySum*x2Sum))/
				             (Math.Sqrt(((MAX_POINTS*y2Sum) - (ySum*ySum))*((MAX_POINTS*xSum) - (x2Sum*x2Sum))));
				// The value is rounded to four decimals before it is shown as a percentage, so r =
				// 0.99987 is displayed from 0.9999.
				val = float.Parse(val.ToString("F4"));
				this.textAccuracy.Text = String.Format("{0}%", val*100);
				string sEquation = "";
				string sOut = "Y=";
				string sPlusOrMinus = "";
				string sTemp = "";
				NumberFormatInfo numberInfo = NumberFormatInfo.CurrentInfo;
				for (i = 0; i < POLY_ORDER; i++)
				{
					sTemp = B[i].ToString();
					// The current culture's currency decimal separator is swapped for '.', so the
					// generated script text uses a dot separator.
					sTemp = sTemp.Replace(numberInfo.CurrencyDecimalSeparator, ".");
					sEquation = sEquation + "c" + String.Format("{0}", i) + "=" + sTemp + "\r\n";
					// Coefficients that are zero at float precision leave out their term
					// completely.
					if ((float) B[i] != 0)
					{
						// A negative coefficient is written as " - " with its absolute value. The
						// first positive term gets only a space and later ones get " + ". Example:
						// B = {1.5, −2, 0.25} gives "Y= 1.5 - 2*X + 0.25*X*X".
						if (B[i] < 0)
						{
							sPlusOrMinus = " - ";
						}
						else if (sPlusOrMinus.Length == 0)
						{
							sPlusOrMinus = " ";
						}
						else
						{
							sPlusOrMinus = " + ";
						}
						// The absolute value is written because the sign is already carried by " -
						// ".
						sTemp = Math.Abs(B[i]).ToString();
						sTemp = sTemp.Replace(numberInfo.CurrencyDecimalSeparator, ".");
						sOut = sOut + sPlusOrMinus + sTemp;
						// Example: i = 2 appends "*X*X", so each power is spelled out as a
						// repeated product.
						for (j = 1; j <= i; j++)
						{
							sOut = sOut + "*X";
						}
					}
				}
				// Only the formula text goes to the result box. MakeFinalEquation later renames Y
				// and X in it.
				this.textTestResult.Text = sOut;
				return true;
			}
			catch (Exception exception)
			{
				throw exception;
			}
		}

		/// <summary>
		/// This replaces the designer's fixed texts with strings from EquationUtility.RM in culture
		/// EquationUtility.CI. NewEquWizard_Load calls it before anything is shown.
		/// </summary>
		private void LoadResources()
		{
			this.labelInputSource.Text = EquationUtility.RM.GetString("NewEqu_InputSource", EquationUtility.CI);
			this.labelLoggerType.Text = EquationUtility.RM.GetString("LoggerType", EquationUtility.CI);
			this.labelChannelType.Text = EquationUtility.RM.GetString("ChannelType", EquationUtility.CI);
			this.labelEquBase.Text = EquationUtility.RM.GetString("NewEqu_EquBase", EquationUtility.CI);
			this.labelEquType.Text = EquationUtility.RM.GetString("EquationType", EquationUtility.CI);
			this.radioEquTypeLinear.Text = EquationUtility.RM.GetString("EquLinear", EquationUtility.CI);
			this.radioEquTypePolynomial.Text = EquationUtility.RM.GetString("EquPoly", EquationUtility.CI);
			this.radioEquTypeThermistor.Text = EquationUtility.RM.GetString("EquThermistor", EquationUtility.CI);
			this.label1OutputEqu.Text = EquationUtility.RM.GetString("NewEqu_SelectOutputEqu", EquationUtility.CI);
			this.labelEquNumber.Text = EquationUtility.RM.GetString("EquNumber", EquationUtility.CI);
			this.labelDescription.Text = EquationUtility.RM.GetString("EquDesc", EquationUtility.CI);
			this.labelFinish.Text = EquationUtility.RM.GetString("NewEqu_Finish", EquationUtility.CI);
			this.labelFinishContent.Text = EquationUtility.RM.GetString("NewEqu_FinishContent", EquationUtility.CI);
			this.labelVerification.Text = EquationUtility.RM.GetString("Confirmation", EquationUtility.CI);
			this.labelVerificationContent.Text = EquationUtility.RM.GetString("NewEqu_VerificationContent", EquationUtility.CI);
			this.labelVeryLoggerType.Text = EquationUtility.RM.GetString("LoggerType", EquationUtility.CI);
			this.labelVeryChannelType.Text = EquationUtility.RM.GetString("ChannelType", EquationUtility.CI);
			this.labelVeryEquation.Text = EquationUtility.RM.GetString("Equation", EquationUtility.CI);
			this.labelVeryUnit.Text = EquationUtility.RM.GetString("Unit", EquationUtility.CI);
			this.labelVeryEquSource.Text = EquationUtility.RM.GetString("EquationSource", EquationUtility.CI);
			this.labelOutputUnit.Text = EquationUtility.RM.GetString("OutputUnit", EquationUtility.CI);
			this.radioNewEquSysUnit.Text = EquationUtility.RM.GetString("SystemUnit", EquationUtility.CI);
			this.radioNewEquUserUnit.Text = EquationUtility.RM.GetString("NewUnit", EquationUtility.CI);
			this.labelUnitCategory.Text = EquationUtility.RM.GetString("UnitCategory", EquationUtility.CI);
			this.labelUnitCategory1.Text = EquationUtility.RM.GetString("UnitCategory", EquationUtility.CI);
			this.labelSubunit.Text = EquationUtility.RM.GetString("SubUnit", EquationUtility.CI);
			this.labelSubunit1.Text = EquationUtility.RM.GetString("SubUnit", EquationUtility.CI);
			this.labelSymbol.Text = EquationUtility.RM.GetString("UnitSymbol", EquationUtility.CI);
			this.labelInputPara.Text = EquationUtility.RM.GetString("NewEqu_InputPara", EquationUtility.CI);
			this.radioButtonCelsius.Text = EquationUtility.RM.GetString("Celsius", EquationUtility.CI);
			this.radioButtonFahrenheit.Text = EquationUtility.RM.GetString("Fahrenheit", EquationUtility.CI);
			this.labelPolyOrder.Text = EquationUtility.RM.GetString("PolyOrder", EquationUtility.CI);
			this.labelResult.Text = EquationUtility.RM.GetString("Result", EquationUtility.CI);
			this.buttonAddRow.Text = EquationUtility.RM.GetString("NewEqu_AddRow", EquationUtility.CI);
			this.buttonDeleteRow.Text = EquationUtility.RM.GetString("NewEqu_DeleteRow", EquationUtility.CI);
			this.buttonTest.Text = EquationUtility.RM.GetString("Generate", EquationUtility.CI);
			this.labelAccuracy.Text = EquationUtility.RM.GetString("Accuracy", EquationUtility.CI);
			this.cmdBack.Text = EquationUtility.RM.GetString("Back", EquationUtility.CI);
			this.cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
			this.cmdCancel.Text = EquationUtility.RM.GetString("Cancel", EquationUtility.CI);
			this.cmdHelp.Text = EquationUtility.RM.GetString("Help", EquationUtility.CI);
			this.Text = EquationUtility.RM.GetString("NewEquWizard", EquationUtility.CI);
			this.radioEquTypeEmpty.Text = EquationUtility.RM.GetString("EmptyEquation", EquationUtility.CI);
			this.radioChannelEng.Text = EquationUtility.RM.GetString("ChEngValue", EquationUtility.CI);
			this.radioRawValue.Text = EquationUtility.RM.GetString("RawValue", EquationUtility.CI);
			this.labelReservedEqu.Text = EquationUtility.RM.GetString("ReservedEqu", EquationUtility.CI);
			// Setting the description fires textEquDesc_TextChanged, which enables Next. The Load
			// handler disables Next again right after this method.
			this.textEquDesc.Text = EquationUtility.RM.GetString("textEquDesc", EquationUtility.CI);
		}

		/// <summary>
		/// This refills m_SysUnitList from the database and rebuilds the unit page. If the read
		/// fails, it returns false and leaves the combo as it was.
		/// </summary>
		private bool LoadSystemUnit()
		{
			m_SysUnitList.Clear();
			if (!Preferences.PrefsSingleton.GetUnitListFromDB(ref m_SysUnitList))
			{
				return false;
			}
			UpdateUnitPage();
			return true;
		}

		private void UpdateUnitPage()
		{
			StruUnitInfo localUnit = new StruUnitInfo();
			this.comboBoxNewEquSysUnit.Items.Clear();
			// The combo is filled in list order, so its indices match m_SysUnitList.
			for (int i = 0; i < this.m_SysUnitList.Count; i++)
			{
				localUnit = (StruUnitInfo) this.m_SysUnitList[i];
				this.comboBoxNewEquSysUnit.Items.Add(localUnit.UnitDescription);
			}
			// With no unit selected, the sub-unit combo stays empty until
			// comboBoxNewEquSysUnit_SelectedIndexChanged fills it.
			this.comboBoxNewEquSysUnit.SelectedIndex = -1;
			// These placeholders fill the new-unit fields. Leaving the unit page only checks that
			// they are not blank.
			this.textNewEquUserUnit.Text = "New unit";
			this.textNewEquUserSubunit.Text = "New sub unit";
			this.textNewEquUserSubunitSymbol.Text = "symbol";
			this.cmdNext.Enabled = false;
		}

		/// <summary>
		/// This clears the three cascading combos and the logger list, then lists the sub-groups.
		/// The channel and base-equation combos stay empty until a logger is chosen. It returns
		/// false if the list cannot be read.
		/// </summary>
		private bool LoadLoggerChannel()
		{
			this.comboLogger.Items.Clear();
			this.comboChannel.Items.Clear();
			this.comboBoxBaseEqu.Items.Clear();
			m_lglist.Clear();
			bool ret = Preferences.PrefsSingleton.GetLoggerSubGroupList(ref m_lglist, false);
			if (ret)
			{
				// Entry 0 is not offered, which is why the combo index is offset by one on
				// selection.
				for (int x = 1; x < m_lglist.Count; x++)
				{
					StruLoggerSubGroupInfo lg = (StruLoggerSubGroupInfo) m_lglist[x];
					this.comboLogger.Items.Add(lg.SubGroup_Description);
				}
				// No logger is preselected, so the user must pick one to start the cascade.
				this.comboLogger.SelectedIndex = -1;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Callers read this after the dialog closes to learn whether an empty equation was saved.
		/// </summary>
		public bool IsEmptyEquation()
		{
			return radioEquTypeEmpty.Checked;
		}

		/// <summary>
		/// This holds the saved equation only after the verification step has written it to the
		/// database.
		/// </summary>
		public StruEquationInfo GetEquationInfo()
		{
			return m_NewEquationInfo;
		}

		/// <summary>
		/// This shows only the panel for the given page and sets Back, Next and Cancel for it. It
		/// does not change m_CurPage, which callers set first.
		/// </summary>
		private void ShowPage(enumPageIndex index)
		{
			// Each call resets Next to enabled with no closing result. Each page then narrows
			// that, and only the finish page sets a closing result.
			cmdNext.DialogResult = DialogResult.None;
			cmdNext.Enabled = true;
			switch (index)
			{
				case enumPageIndex.PageLgch:
					panelOutput.Visible = false;
					panelFinish.Visible = false;
					panelVerification.Visible = false;
					panelUnit.Visible = false;
					panelLgch.Visible = true;
					panelInput.Visible = false;
					panelEquType.Visible = false;
					cmdBack.Enabled = false;
					// Next on the first page needs a base equation chosen.
					cmdNext.Enabled = (comboBoxBaseEqu.SelectedIndex >= 0);
					cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
					break;
				case enumPageIndex.PageEquType:
					panelOutput.Visible = false;
					panelFinish.Visible = false;
					panelVerification.Visible = false;
					panelUnit.Visible = false;
					panelEquType.Visible = true;
					panelLgch.Visible = false;
					panelInput.Visible = false;
					cmdBack.Enabled = true;
					cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
					break;
				case enumPageIndex.PageInput:
					panelOutput.Visible = false;
					panelFinish.Visible = false;
					panelVerification.Visible = false;
					panelUnit.Visible = false;
					panelInput.Visible = true;
					panelEquType.Visible = false;
					panelLgch.Visible = false;
					cmdBack.Enabled = true;
					cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
					// The previous fit result and accuracy are cleared whenever the input page
					// opens, so a result from an earlier visit is not shown.
					textTestResult.Text = "";
					textAccuracy.Text = "";
					if (radioEquTypePolynomial.Checked)
					{
						buttonAddRow.Enabled = true;
						labelAccuracy.Visible = true;
						this.textAccuracy.Visible = true;
						this.textPolyOrder.Enabled = true;
						this.textPolyOrder.Visible = true;
						this.labelPolyOrder.Visible = true;
						// Example: order 2 with four rows (three points) gives 4 > 4, which is
						// false, so Delete is disabled. A fifth row would enable it.
						if (this.paralist.Rows.Count > (int.Parse(this.textPolyOrder.Text) + 2))
						{
							buttonDeleteRow.Enabled = true;
						}
						else
						{
							buttonDeleteRow.Enabled = false;
						}
					}
					else if (radioEquTypeLinear.Checked)
					{
						buttonAddRow.Enabled = false;
						buttonDeleteRow.Enabled = false;
						this.textAccuracy.Visible = false;
						this.labelAccuracy.Visible = false;
						// Linear always fits order 1, whatever the box held for a polynomial
						// before.
						this.textPolyOrder.Text = "1";
						this.textPolyOrder.Enabled = false;
						this.textPolyOrder.Visible = true;
						this.labelPolyOrder.Visible = true;
					}
					else if (radioEquTypeThermistor.Checked)
					{
						buttonAddRow.Enabled = false;
						buttonDeleteRow.Enabled = false;
						this.textAccuracy.Visible = false;
						this.labelAccuracy.Visible = false;
						this.textPolyOrder.Visible = false;
						this.labelPolyOrder.Visible = false;
					}
					break;
				case enumPageIndex.PageUnit:
					panelOutput.Visible = false;
					panelFinish.Visible = false;
					panelVerification.Visible = false;
					panelUnit.Visible = true;
					panelInput.Visible = false;
					panelEquType.Visible = false;
					panelLgch.Visible = false;
					cmdBack.Enabled = true;
					cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
					// With a system unit, Next needs a chosen sub-unit. With a new unit, blank
					// fields are caught when Next is clicked.
					if (this.radioNewEquSysUnit.Checked)
					{
						if (this.comboBoxNewEquSysSubunit.SelectedIndex >= 0)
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
						cmdNext.Enabled = true;
					}
					break;
				case enumPageIndex.PageVerification:
					panelOutput.Visible = false;
					panelFinish.Visible = false;
					panelVerification.Visible = true;
					panelUnit.Visible = false;
					panelInput.Visible = false;
					panelEquType.Visible = false;
					panelLgch.Visible = false;
					cmdBack.Enabled = true;
					cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
					break;
				case enumPageIndex.PageFinish:
					panelOutput.Visible = false;
					cmdNext.Text = EquationUtility.RM.GetString("Finish", EquationUtility.CI);
					cmdBack.Enabled = false;
					cmdCancel.Enabled = false;
					panelFinish.Visible = true;
					panelVerification.Visible = false;
					panelUnit.Visible = false;
					panelInput.Visible = false;
					panelEquType.Visible = false;
					panelLgch.Visible = false;
					// Setting DialogResult.OK on Next here makes the final click close the dialog
					// with OK.
					cmdNext.DialogResult = DialogResult.OK;
					// For an empty equation, an extra message is appended to the standard finish
					// text.
					if (radioEquTypeEmpty.Checked)
					{
						this.labelFinishContent.Text = EquationUtility.RM.GetString("NewEqu_FinishContent", EquationUtility.CI);
						this.labelFinishContent.Text += EquationUtility.RM.GetString("NewEqu_EmptyEquationFinishContent", EquationUtility.CI);
					}
					else
					{
						this.labelFinishContent.Text = EquationUtility.RM.GetString("EditEqu_FinishContent", EquationUtility.CI);
					}
					break;
				case enumPageIndex.PageOutput:
					this.panelOutput.Visible = true;
					cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
					cmdBack.Enabled = true;
					this.panelFinish.Visible = false;
					this.panelVerification.Visible = false;
					this.panelUnit.Visible = false;
					this.panelInput.Visible = false;
					this.panelEquType.Visible = false;
					this.panelLgch.Visible = false;
					// Next needs a description that is not blank. textEquDesc_TextChanged keeps
					// this up to date while the page is open.
					if (this.textEquDesc.Text.Trim().Length == 0)
					{
						cmdNext.Enabled = false;
					}
					else
					{
						cmdNext.Enabled = true;
					}
					break;
			}
		}

		/// <summary>
		/// This prepares the first page: localized texts, cleared channel state, the logger list
		/// and the unit list, then the system-unit choice and the page itself.
		/// </summary>
		private void NewEquWizard_Load(object sender, System.EventArgs e)
		{
			try
			{
				LoadResources();
				m_ChIndex = 0;
				m_ChannelEquNumber = 0;
				cmdNext.Enabled = false;
				m_CurPage = enumPageIndex.PageLgch;
				this.LoadLoggerChannel();
				this.LoadSystemUnit();
				// The designer checks neither unit radio, so this fires
				// radioNewEquSysUnit_CheckedChanged. That handler enables the system-unit combos
				// and disables the new-unit fields.
				radioNewEquSysUnit.Checked = true;
				ShowPage(m_CurPage);
			}
			catch (Exception ex)
			{
				// Any exception during setup is shown through PromptErrorMsg, and the form still
				// opens.
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Form, true, false);
			}
		}

		/// <summary>
		/// This moves m_CurPage one step back along the Next order and redraws. On the first page
		/// and the finish page the page stays as it is, and Back is disabled there.
		/// </summary>
		private void cmdBack_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Back from the equation type page returns to the unit page, because the unit page
				// comes before it in the flow.
				if (m_CurPage == enumPageIndex.PageEquType)
				{
					m_CurPage = enumPageIndex.PageUnit;
				}
				else if (m_CurPage == enumPageIndex.PageInput)
				{
					m_CurPage = enumPageIndex.PageEquType;
				}
				else if (m_CurPage == enumPageIndex.PageUnit)
				{
					m_CurPage = enumPageIndex.PageLgch;
				}
				else if (m_CurPage == enumPageIndex.PageOutput)
				{
					if (radioEquTypeEmpty.Checked)
					{
						this.m_CurPage = enumPageIndex.PageEquType;
					}
					else
					{
						this.m_CurPage = enumPageIndex.PageInput;
					}
				}
				else if (m_CurPage == enumPageIndex.PageVerification)
				{
					m_CurPage = enumPageIndex.PageOutput;
				}
				ShowPage(m_CurPage);
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Form, true, false);
			}
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel does nothing on the finish page, because the equation is already saved by
			// then.
			if (m_CurPage != enumPageIndex.PageFinish)
			{
				// Close ends the dialog, and the Cancel button's designer DialogResult makes the
				// modal result Cancel.
				this.Close();
			}
		}

		private void cmdHelp_Click(object sender, EventArgs e)
		{
			try
			{
				// This opens the help file that ConfigureHelp set as HelpNamespace, at the keyword
				// the designer assigned to the form.
				Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpKeyword(this));
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Form, true, false);
			}
		}

		/// <summary>
		/// This checks the current page, picks the next one and shows it. Any failed check returns
		/// early, so m_CurPage and the visible page stay as they were.
		/// </summary>
		private void cmdNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (m_CurPage == enumPageIndex.PageFinish)
				{
					// On the finish page Next closes the form. ShowPage set the button's
					// DialogResult to OK, so the dialog result is OK.
					this.Close();
				}
				else
				{
					if (m_CurPage == enumPageIndex.PageLgch)
					{
						// No check is needed here, because Next on the first page is enabled only
						// after a base equation is chosen.
						m_CurPage = enumPageIndex.PageUnit;
					}
					else if (m_CurPage == enumPageIndex.PageEquType)
					{
						if (radioNewEquSysUnit.Checked)
						{
							// The hidden symbol field holds the chosen sub-unit's symbol. It
							// becomes the output column header and the verification unit label.
							this.lblSummaryUnit.Text = this.textNewEquSysSubunitSymbol.Text;
						}
						else
						{
							this.textNewEquUserUnit.Text = this.textNewEquUserUnit.Text.Trim();
							this.textNewEquUserSubunit.Text = this.textNewEquUserSubunit.Text.Trim();
							this.textNewEquUserSubunitSymbol.Text = this.textNewEquUserSubunitSymbol.Text.Trim();
							// The new-unit fields are checked again after trimming, and the
							// trimmed texts are what AddEquationToDB later stores.
							if (this.textNewEquUserUnit.Text.Length == 0 || this.textNewEquUserSubunit.Text.Length == 0 || this.textNewEquUserSubunitSymbol.Text.Length == 0)
							{
								MessageBox.Show(this, EquationUtility.RM.GetString("InputBlank", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								return;
							}
							this.lblSummaryUnit.Text = this.textNewEquUserSubunitSymbol.Text;
						}
						// This must follow the lblSummaryUnit assignment above, because InitGrid
						// uses that label for the output column header.
						InitGrid();
						// An empty equation skips the input page. Back from the output page
						// mirrors this skip.
						if (!this.radioEquTypeEmpty.Checked)
						{
							m_CurPage = enumPageIndex.PageInput;
						}
						else
						{
							m_CurPage = enumPageIndex.PageOutput;
						}
						// Thermistor always works from the base equation's engineering value, so
						// the mode choice is forced and hidden.
						if (this.radioEquTypeThermistor.Checked)
						{
							this.radioChannelEng.Visible = false;
							this.radioRawValue.Visible = false;
							this.radioChannelEng.Checked = true;
							this.panelTemperature.Visible = true;
						}
						else
						{
							this.radioChannelEng.Visible = true;
							this.radioRawValue.Visible = true;
							this.panelTemperature.Visible = false;
						}
					}
					else if (m_CurPage == enumPageIndex.PageInput)
					{
						if (radioEquTypeLinear.Checked)
						{
							// Linear uses the polynomial fit with order 1 on two rows. If a Make…
							// method fails, the wizard stays on this page with no message, unlike
							// the Generate button.
							if (!MakePolynomialEquation())
								return;
						}
						else if (radioEquTypeThermistor.Checked)
						{
							if (!MakeThermistorEquation())
								return;
						}
						else if (radioEquTypePolynomial.Checked)
						{
							if (!MakePolynomialEquation())
								return;
						}
						this.Cursor = Cursors.WaitCursor;
						this.Cursor = Cursors.Arrow;
						m_CurPage = enumPageIndex.PageOutput;
					}
					else if (m_CurPage == enumPageIndex.PageOutput)
					{
						// A failed number check shows its message and keeps the output page open.
						// The final script is built only for a valid number.
						if (!ValidateEquationNumber())
						{
							return;
						}
						MakeFinalEquation();
						m_CurPage = enumPageIndex.PageVerification;
					}
					else if (m_CurPage == enumPageIndex.PageUnit)
					{
						if (!radioNewEquSysUnit.Checked)
						{
							if ((textNewEquUserUnit.Text.Trim() == "") || (textNewEquUserSubunit.Text.Trim() == "") || (textNewEquUserSubunitSymbol.Text.Trim() == ""))
							{
								MessageBox.Show(this, EquationUtility.RM.GetString("ImportEqu_BlankUnitText", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return;
							}
						}

						// The equation type is reset so that InitGrid rebuilds the grid for the
						// new unit choice.
						m_SelectedEquationType = enumEquationType.EMPTY;
						m_CurPage = enumPageIndex.PageEquType;
						// The channel's unit is read here, after the first page has fixed
						// m_ChIndex.
						LoadChUnitFromDB();
						StruUnitInfo selUnit = new StruUnitInfo();
						if (radioNewEquSysUnit.Checked)
						{
							// The index is valid, because Next on this page is enabled only after
							// a sub-unit, and so a unit, has been chosen.
							selUnit = (StruUnitInfo) m_SysUnitList[comboBoxNewEquSysUnit.SelectedIndex];
						}
						// Thermistor is offered only when the base equation's unit number is 11
						// and the chosen system unit is 12. A new user unit always disables it.
						if (m_BasedEquationInfo.EqnUnitNumber == 11 && radioNewEquSysUnit.Checked)
						{
							if (selUnit.Unit == 12)
							{
								radioEquTypeThermistor.Enabled = true;
							}
							else
							{
								radioEquTypeThermistor.Enabled = false;
							}
						}
						else
						{
							radioEquTypeThermistor.Enabled = false;
						}
					}
					else if (m_CurPage == enumPageIndex.PageVerification)
					{
						// The record is written only here. A reported failure keeps the
						// verification page open.
						if (!AddEquationToDB())
							return;
						m_CurPage = enumPageIndex.PageFinish;
					}
					ShowPage(m_CurPage);
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Form, true, false);
			}
		}

		/// <summary>
		/// This starts the cascade. A chosen logger refills the channel list and clears the
		/// base-equation list, and Next stays off until a base equation is picked.
		/// </summary>
		private void comboLogger_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (this.comboLogger.SelectedIndex >= 0)
				{
					string sLogger = "";
					// The combo skips the first list entry (see LoadLoggerChannel), so combo index
					// i maps to list entry i+1.
					this.SelectedSubGroupInfo = (StruLoggerSubGroupInfo) (m_lglist[comboLogger.SelectedIndex + 1]);
					Preferences.PrefsSingleton.GetChannelList(this.SelectedSubGroupInfo.SubGroup_ID, ref m_chlist);
					// m_LgResolution receives the logger's resolution. The logger name is not
					// used.
					Preferences.PrefsSingleton.GetLoggerInfo(this.SelectedSubGroupInfo.SubGroup_Resolution_ID, ref sLogger, ref m_LgResolution);
					this.comboChannel.Items.Clear();
					this.comboBoxBaseEqu.Items.Clear();
					foreach (DictionaryEntry de in m_chlist)
					{
						// Example: channel key 3 named "Input A" is listed as "Input A  [3]".
						this.comboChannel.Items.Add(string.Format("{0}  [{1}]", de.Value, de.Key));
					}
					this.comboChannel.SelectedIndex = -1;
					this.cmdNext.Enabled = false;
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Form, true, false);
			}
		}

		/// <summary>
		/// This reads the chosen channel's key and its applicable equations, which become the
		/// base-equation choices. The first page can be left only once one of them is picked.
		/// </summary>
		private void comboChannel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.comboChannel.SelectedIndex < 0)
				return;
			this.comboBoxBaseEqu.Items.Clear();
			// The keys are copied in enumeration order. This is the same order in which the
			// channel combo was filled, so the combo index picks the matching channel.
			int[] keys = new int[m_chlist.Count];
			// CopyTo into an int[] needs every key to be an int.
			m_chlist.Keys.CopyTo(keys, 0);
			m_ChIndex = (ushort) keys[comboChannel.SelectedIndex];
			this.m_equlist.Clear();
			ArrayList localEquLst = new ArrayList();
			Preferences.PrefsSingleton.GetApplicableEquations(this.SelectedSubGroupInfo.SubGroup_Resolution_ID, m_ChIndex, ref localEquLst);
			StruShortEquationInfo localEqn = new StruShortEquationInfo();
			for (int i = 0; i < localEquLst.Count; i++)
			{
				localEqn = (StruShortEquationInfo) localEquLst[i];
				// Entries are added in the same order as the combo items below, so
				// comboBoxBaseEqu_SelectedIndexChanged can index m_equlist directly.
				EquationEntry eq = new EquationEntry();
				eq.logger = this.SelectedSubGroupInfo.SubGroup_Resolution_ID;
				eq.channel = m_ChIndex;
				eq.equnumber = localEqn.EqnNumber;
				eq.description = localEqn.EqnDescription;
				eq.equGUID = localEqn.EqnGUID;
				m_equlist.Add(eq);
			}
			// A channel with no equations has nothing to build on. Only raw input is allowed and
			// the base list stays empty, so Next is not enabled here.
			if (m_equlist.Count == 0)
			{
				this.radioChannelEng.Checked = false;
				this.radioChannelEng.Enabled = false;
				this.radioRawValue.Enabled = false;
				this.radioRawValue.Checked = true;
				this.cmdNext.Enabled = false;
				return;
			}
			else
			{
				this.radioChannelEng.Enabled = true;
				this.radioRawValue.Enabled = true;
			}
			// This suggests the first free number from 101 in the same way as
			// UpdateReservedEquation, and it wraps to 101 above 255.
			int curEqunumber = 0x65;
			for (int j = 0; j < m_equlist.Count; j++)
			{
				EquationEntry entry = (EquationEntry) m_equlist[j];
				if (curEqunumber == entry.equnumber)
				{
					curEqunumber++;
				}
				this.comboBoxBaseEqu.Items.Add(string.Format("{0}", entry.description));
			}
			if (curEqunumber > 0xff)
			{
				curEqunumber = 0x65;
			}
			// UpdateReservedEquation replaces this suggestion when a base equation is chosen.
			this.textBoxEquNumber.Text = curEqunumber.ToString();
			this.comboBoxBaseEqu.SelectedIndex = -1;
			this.cmdNext.Enabled = false;
		}

		/// <summary>
		/// Generate runs the same fit as Next on the input page, but shows a general message when
		/// the fit fails. For an empty type it does nothing.
		/// </summary>
		private void buttonTest_Click(object sender, System.EventArgs e)
		{
			bool OK = true;
			if (this.radioEquTypeLinear.Checked)
			{
				if (!MakePolynomialEquation())
				{
					OK = false;
				}
			}
			else if (this.radioEquTypeThermistor.Checked)
			{
				if (!MakeThermistorEquation())
				{
					OK = false;
				}
			}
			else if (this.radioEquTypePolynomial.Checked)
			{
				if (!MakePolynomialEquation())
				{
					OK = false;
				}
			}
			if (!OK)
			{
				MessageBox.Show(this, EquationUtility.RM.GetString("InvalidParameter", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void buttonAddRow_Click(object sender, System.EventArgs e)
		{
			// Rows are added at the end, and every data row is relabelled and typed. Example: four
			// rows become five, labelled #1 to #4 below the header.
			this.paralist.Rows.Count = this.paralist.Rows.Count + 1;
			for (int i = 1; i < this.paralist.Rows.Count; i++)
			{
				this.paralist[i, 0] = string.Format("#{0}", i);
				this.paralist.Rows[i].DataType = typeof(double);
			}
			// Delete is enabled only while there are more points than coefficients, that is, more
			// than order+2 grid rows counting the header.
			if (this.paralist.Rows.Count > (int.Parse(this.textPolyOrder.Text) + 2))
			{
				buttonDeleteRow.Enabled = true;
			}
			else
			{
				buttonDeleteRow.Enabled = false;
			}
		}

		private void buttonDeleteRow_Click(object sender, System.EventArgs e)
		{
			// At least three data rows always remain, the minimum for the default order 2.
			if (this.paralist.Rows.Count > 4)
			{
				// The last row is removed, and its point with it.
				this.paralist.Rows.Remove(this.paralist.Rows.Count - 1);
			}
			for (int i = 1; i < this.paralist.Rows.Count; i++)
			{
				this.paralist[i, 0] = string.Format("#{0}", i);
			}
			// Example: at order 2, deleting from five rows leaves four, which is not more than 4,
			// so Delete turns off.
			if (this.paralist.Rows.Count > (int.Parse(this.textPolyOrder.Text) + 2))
			{
				buttonDeleteRow.Enabled = true;
			}
			else
			{
				buttonDeleteRow.Enabled = false;
			}
		}

		/// <summary>
		/// This rejects an order below 2. For a valid order, it updates Delete in the same way as
		/// the row buttons.
		/// </summary>
		private void textPolyOrder_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				this.textPolyOrder.Text = this.textPolyOrder.Text.Trim();
				// A disabled box, as for linear, and a blank box are not checked here.
				// MakePolynomialEquation refuses a blank order.
				if (this.textPolyOrder.Enabled && this.textPolyOrder.Text.Length > 0)
				{
					int x = Int32.Parse(this.textPolyOrder.Text);
					// Linear has its own type, so a polynomial needs order 2 or more. A
					// non-numeric entry is caught below and keeps focus in the box.
					if (x < 2)
					{
						MessageBox.Show(this, EquationUtility.RM.GetString("OrderBelowZero", EquationUtility.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						// Cancelling the event keeps focus in the box until the entry is
						// corrected.
						e.Cancel = true;
					}
					else if (this.paralist.Rows.Count > (int.Parse(this.textPolyOrder.Text) + 2))
					{
						buttonDeleteRow.Enabled = true;
					}
					else
					{
						buttonDeleteRow.Enabled = false;
					}
				}
			}
			catch (FormatException ex)
			{
				e.Cancel = true;
				if (Preferences.PrefsSingleton != null)
				{
					Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Form, true, false);
				}
			}
		}

		/// <summary>
		/// This relabels the input header only while the input page is current. Elsewhere, InitGrid
		/// writes the header when it builds the grid.
		/// </summary>
		private void radioChannelEng_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.m_CurPage == enumPageIndex.PageInput)
			{
				if (this.radioChannelEng.Checked)
				{
					this.paralist[0, 1] = string.Format("{0} ({1})", EquationUtility.RM.GetString("Input", EquationUtility.CI), this.m_BasedEquationInfo.DefSubUnitSymbol);
				}
				else
				{
					this.paralist[0, 1] = EquationUtility.RM.GetString("Input", EquationUtility.CI) + " (" + EquationUtility.RM.GetString("Raw", EquationUtility.CI) + ")";
				}
			}
		}

		/// <summary>
		/// Only the system-unit radio has this handler. Checking the new-unit radio unchecks it,
		/// which runs this too.
		/// </summary>
		private void radioNewEquSysUnit_CheckedChanged(object sender, System.EventArgs e)
		{
			comboBoxNewEquSysSubunit.Enabled = radioNewEquSysUnit.Checked;
			comboBoxNewEquSysUnit.Enabled = radioNewEquSysUnit.Checked;
			textNewEquUserUnit.Enabled = !radioNewEquSysUnit.Checked;
			textNewEquUserSubunit.Enabled = !radioNewEquSysUnit.Checked;
			textNewEquUserSubunitSymbol.Enabled = !radioNewEquSysUnit.Checked;
			if (radioNewEquSysUnit.Checked)
			{
				if (comboBoxNewEquSysSubunit.SelectedIndex == -1)
				{
					cmdNext.Enabled = false;
				}
				else
				{
					cmdNext.Enabled = true;
				}
			}
			else
			{
				cmdNext.Enabled = true;
			}
		}

		/// <summary>
		/// This loads the sub-units of the chosen system unit into m_SysSubunitList and the
		/// sub-unit combo in the same order. It then clears the sub-unit choice, so Next stays off
		/// until one is picked.
		/// </summary>
		private void comboBoxNewEquSysUnit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.comboBoxNewEquSysUnit.SelectedIndex < 0)
				return;
			StruUnitInfo selectedUnit = new StruUnitInfo();
			selectedUnit = (StruUnitInfo) (m_SysUnitList[this.comboBoxNewEquSysUnit.SelectedIndex]);
			Preferences.PrefsSingleton.GetSubUnitListFromDB(selectedUnit.Unit, ref this.m_SysSubunitList);

			Preferences.PrefsSingleton.GetSubUnitListFromDB(selectedUnit.Unit, ref this.m_SysSubunitList);
			this.comboBoxNewEquSysSubunit.Items.Clear();
			for (int i = 0; i < this.m_SysSubunitList.Count; i++)
			{
				StruSubUnitInfo subInfo = new StruSubUnitInfo();
				subInfo = (StruSubUnitInfo) (m_SysSubunitList[i]);
				this.comboBoxNewEquSysSubunit.Items.Add(subInfo.SubUnitDescription);
				// Until a sub-unit is picked, the hidden symbol, offset and scale fields show the
				// last sub-unit listed.
				this.textNewEquSysSubunitSymbol.Text = subInfo.SubUnitSymbol;
				this.textNewEquSysSubunitOffset.Text = subInfo.SubUnitOffset.ToString();
				this.textNewEquSysSubunitScale.Text = subInfo.SubUnitScale.ToString();
			}
			this.comboBoxNewEquSysSubunit.SelectedIndex = -1;
			this.cmdNext.Enabled = false;
		}

		/// <summary>
		/// This loads the chosen base equation into m_BasedEquationInfo, enables Next and refreshes
		/// the reserved numbers for the new equation.
		/// </summary>
		private void comboBoxBaseEqu_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.comboBoxBaseEqu.SelectedIndex >= 0)
			{
				// comboBoxBaseEqu items were added in m_equlist order, so the index picks the
				// matching entry.
				EquationEntry seq = (EquationEntry) (m_equlist[comboBoxBaseEqu.SelectedIndex]);
				m_ChannelEquNumber = seq.equnumber;
				Preferences.PrefsSingleton.GetEquationInfoWithoutAxis(this.SelectedSubGroupInfo.SubGroup_Resolution_ID, seq.channel, this.m_ChannelEquNumber, ref this.m_BasedEquationInfo);
				this.cmdNext.Enabled = true;
				this.UpdateReservedEquation();
			}
		}

		private void comboBoxNewEquSysSubunit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The count check keeps a selection event on an empty list from indexing it.
			if ((this.m_SysSubunitList.Count > 0) && (this.comboBoxNewEquSysSubunit.SelectedIndex >= 0))
			{
				StruSubUnitInfo subInfo = new StruSubUnitInfo();
				subInfo = (StruSubUnitInfo) (m_SysSubunitList[this.comboBoxNewEquSysSubunit.SelectedIndex]);
				this.textNewEquSysSubunitSymbol.Text = subInfo.SubUnitSymbol;
				this.textNewEquSysSubunitOffset.Text = subInfo.SubUnitOffset.ToString();
				this.textNewEquSysSubunitScale.Text = subInfo.SubUnitScale.ToString();
				cmdNext.Enabled = true;
			}
		}

		private void textEquDesc_TextChanged(object sender, System.EventArgs e)
		{
			// This runs on any page, for example when LoadResources sets the description at load.
			// ShowPage recomputes Next whenever a page is shown.
			cmdNext.Enabled = (textEquDesc.Text.Trim().Length > 0);
		}

		/// <summary>
		/// This points helpProvider at the localized help file in the help folder. The file name is
		/// looked up with the thread's current culture, not EquationUtility.CI, and any failure
		/// leaves HelpNamespace unset.
		/// </summary>
		private void ConfigureHelp()
		{
			try
			{
				this.helpProvider.HelpNamespace = Preferences.PathToHelpFiles() + EquationUtility.RM.GetString("HelpFile", System.Threading.Thread.CurrentThread.CurrentCulture);
			}
			catch (Exception)
			{
				// Do Nothing.
			}
		}
	}
}
