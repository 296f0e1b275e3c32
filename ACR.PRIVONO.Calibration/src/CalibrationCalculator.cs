/*
 * A Windows Forms dialog collects calibration inputs and enables its Calculate button only once
 * every input is filled in. Logger type, channel type and equation come from combo lists that
 * LoadLoggerType fills from XML nodes, and readings are typed in at two or three
 * reference/measured points plus four more values. Combo changes cascade downward: logger type
 * clears channel type, channel type clears equation, and the equation picks the unit by matching
 * index. Each text box and the unit label route their TextChanged event into
 * CalculateEnablerCheck, which sets the button's Enabled state and blanks the results when input
 * is incomplete. Each event handler catches its own exceptions and reports them through
 * Preferences.PrefsSingleton.PromptErrorMsg instead of letting them propagate.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Xml;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.Calibration
{
	/// <summary>
	/// Summary description for CalibrationCalculator.
	/// </summary>
	/// 

	public class CalibrationCalculator : System.Windows.Forms.Form
	{
		#region Variables

		/// <summary>
		/// The culture is captured once, from whichever thread first touches this type. Culture
		/// changes made later on that thread are not seen by GetResource.
		/// </summary>
		internal static CultureInfo CI = Thread.CurrentThread.CurrentCulture ;
		/// <summary>
		/// Strings are looked up by name in the LocString resource set of the executing assembly,
		/// using the culture held in CI; GetResource is the only reader here.
		/// </summary>
		internal static ResourceManager RM = new ResourceManager 
			( "ACR.PRIVONO.Calibration.LocString" , Assembly.GetExecutingAssembly () ) ;

		public static bool IsLoaded = false;

		private System.Windows.Forms.ComboBox comboLoggerType;
		private System.Windows.Forms.Button buttonCalculate;
		private System.Windows.Forms.ComboBox comboChannelType;
		private System.Windows.Forms.ComboBox comboEquation;
		/// <summary>
		/// This combo is created hidden and only holds the unit list; the chosen unit is shown
		/// through labelUnit, which sits at the same position.
		/// </summary>
		private System.Windows.Forms.ComboBox comboUnit;
		private System.Windows.Forms.TextBox textReferenceLow;
		private System.Windows.Forms.TextBox textMeasuredLow;
		private System.Windows.Forms.Label labelLoggerTypeCaption;
		private System.Windows.Forms.Label labelChannelTypeCaption;
		private System.Windows.Forms.Label labelEquationCaption;
		private System.Windows.Forms.Label labelUnitCaption;
		private System.Windows.Forms.Label labelParameterTitle;
		private System.Windows.Forms.Label labelReferenceCaption;
		private System.Windows.Forms.Label labelMeasuredCaption;
		private System.Windows.Forms.Label labelParameterLowCaption;
		private System.Windows.Forms.Label labelResultTitle;
		private System.Windows.Forms.Label labelResultLowCaption;
		private System.Windows.Forms.Label labelResultMidCaption;
		private System.Windows.Forms.Label labelResultHighCaption;
		private System.Windows.Forms.Label labelResultExtCaption;
		/// <summary>
		/// Its text mirrors comboUnit, and its TextChanged event is what ties a combo selection to
		/// the enable check.
		/// </summary>
		private System.Windows.Forms.Label labelUnit;
		private System.Windows.Forms.Label labelResultLow;
		private System.Windows.Forms.Label labelResultMid;
		private System.Windows.Forms.Label labelResultHigh;
		private System.Windows.Forms.Label labelResultExt;
		private System.Windows.Forms.Label labelParameterMidCaption;
		private System.Windows.Forms.TextBox textReferenceMid;
		private System.Windows.Forms.TextBox textMeasuredMid;
		private System.Windows.Forms.Label labelExtCaption;
		private System.Windows.Forms.Label labelHighCaption;
		private System.Windows.Forms.Label labelMidCaption;
		private System.Windows.Forms.Label labelLowCaption;
		private System.Windows.Forms.TextBox textLow;
		private System.Windows.Forms.TextBox textMid;
		private System.Windows.Forms.TextBox textHigh;
		private System.Windows.Forms.TextBox textExt;
		private System.Windows.Forms.TextBox textMeasuredHigh;
		private System.Windows.Forms.TextBox textReferenceHigh;
		private System.Windows.Forms.Label labelParameterHighCaption;
		/// <summary>
		/// The two radios share the form as their container, so checking one unchecks the other and
		/// both raise CheckedChanged.
		/// </summary>
		private System.Windows.Forms.RadioButton radio2Point;
		private System.Windows.Forms.Label labeCalibration;
		private System.Windows.Forms.RadioButton radio3Point;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonClear;

		private HelpProvider helpPro;
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructor

		/// <summary>
		/// After construction the combo lists are empty, so Calculate stays disabled until
		/// LoadLoggerType supplies items and the user picks from each list.
		/// </summary>
		public CalibrationCalculator()
		{
			InitializeComponent();
			// This must follow InitializeComponent, because helpPro is created there.
			ConfigureHelp ("TRS2.chm");
		}

		#endregion

		#region Controls Management

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child controls were added to this.Controls, so base.Dispose releases them. The
			// components container is not assigned in InitializeComponent, so the null check skips
			// it.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// radio3Point.Checked and the empty text values are set before the matching event handlers
		/// are attached, so no handler runs during setup. The form therefore opens in 3-point mode
		/// with the mid boxes visible and empty and Calculate disabled.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CalibrationCalculator));
			this.comboLoggerType = new System.Windows.Forms.ComboBox();
			this.comboChannelType = new System.Windows.Forms.ComboBox();
			this.comboEquation = new System.Windows.Forms.ComboBox();
			this.comboUnit = new System.Windows.Forms.ComboBox();
			this.labelLoggerTypeCaption = new System.Windows.Forms.Label();
			this.labelChannelTypeCaption = new System.Windows.Forms.Label();
			this.labelEquationCaption = new System.Windows.Forms.Label();
			this.labelUnitCaption = new System.Windows.Forms.Label();
			this.labelParameterTitle = new System.Windows.Forms.Label();
			this.labelReferenceCaption = new System.Windows.Forms.Label();
			this.labelMeasuredCaption = new System.Windows.Forms.Label();
			this.labelParameterLowCaption = new System.Windows.Forms.Label();
			this.labelParameterMidCaption = new System.Windows.Forms.Label();
			this.labelResultTitle = new System.Windows.Forms.Label();
			this.labelResultLowCaption = new System.Windows.Forms.Label();
			this.labelResultMidCaption = new System.Windows.Forms.Label();
			this.labelResultHighCaption = new System.Windows.Forms.Label();
			this.labelResultExtCaption = new System.Windows.Forms.Label();
			this.textReferenceLow = new System.Windows.Forms.TextBox();
			this.textMeasuredLow = new System.Windows.Forms.TextBox();
			this.textReferenceMid = new System.Windows.Forms.TextBox();
			this.textMeasuredMid = new System.Windows.Forms.TextBox();
			this.buttonCalculate = new System.Windows.Forms.Button();
			this.labelUnit = new System.Windows.Forms.Label();
			this.labelResultLow = new System.Windows.Forms.Label();
			this.labelResultMid = new System.Windows.Forms.Label();
			this.labelResultHigh = new System.Windows.Forms.Label();
			this.labelResultExt = new System.Windows.Forms.Label();
			this.labelExtCaption = new System.Windows.Forms.Label();
			this.labelHighCaption = new System.Windows.Forms.Label();
			this.labelMidCaption = new System.Windows.Forms.Label();
			this.labelLowCaption = new System.Windows.Forms.Label();
			this.labeCalibration = new System.Windows.Forms.Label();
			this.textLow = new System.Windows.Forms.TextBox();
			this.textMid = new System.Windows.Forms.TextBox();
			this.textHigh = new System.Windows.Forms.TextBox();
			this.textExt = new System.Windows.Forms.TextBox();
			this.textMeasuredHigh = new System.Windows.Forms.TextBox();
			this.textReferenceHigh = new System.Windows.Forms.TextBox();
			this.labelParameterHighCaption = new System.Windows.Forms.Label();
			this.radio2Point = new System.Windows.Forms.RadioButton();
			this.radio3Point = new System.Windows.Forms.RadioButton();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonClear = new System.Windows.Forms.Button();
			this.helpPro = new System.Windows.Forms.HelpProvider();
			this.SuspendLayout();
			// 
			// comboLoggerType
			// 
			this.comboLoggerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboLoggerType.Location = new System.Drawing.Point(104, 8);
			this.comboLoggerType.Name = "comboLoggerType";
			this.comboLoggerType.Size = new System.Drawing.Size(272, 21);
			this.comboLoggerType.TabIndex = 0;
			this.comboLoggerType.SelectedIndexChanged += new System.EventHandler(this.comboLoggerType_SelectedIndexChanged);
			// 
			// comboChannelType
			// 
			this.comboChannelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboChannelType.Location = new System.Drawing.Point(104, 40);
			this.comboChannelType.Name = "comboChannelType";
			this.comboChannelType.Size = new System.Drawing.Size(272, 21);
			this.comboChannelType.TabIndex = 1;
			this.comboChannelType.SelectedIndexChanged += new System.EventHandler(this.comboChannelType_SelectedIndexChanged);
			// 
			// comboEquation
			// 
			this.comboEquation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboEquation.Location = new System.Drawing.Point(104, 72);
			this.comboEquation.Name = "comboEquation";
			this.comboEquation.Size = new System.Drawing.Size(272, 21);
			this.comboEquation.TabIndex = 2;
			this.comboEquation.SelectedIndexChanged += new System.EventHandler(this.comboEquation_SelectedIndexChanged);
			// 
			// comboUnit
			// 
			this.comboUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboUnit.Location = new System.Drawing.Point(104, 104);
			this.comboUnit.Name = "comboUnit";
			this.comboUnit.Size = new System.Drawing.Size(272, 21);
			this.comboUnit.TabIndex = 3;
			this.comboUnit.Visible = false;
			// 
			// labelLoggerTypeCaption
			// 
			this.labelLoggerTypeCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelLoggerTypeCaption.Location = new System.Drawing.Point(8, 8);
			this.labelLoggerTypeCaption.Name = "labelLoggerTypeCaption";
			this.labelLoggerTypeCaption.Size = new System.Drawing.Size(88, 20);
			this.labelLoggerTypeCaption.TabIndex = 4;
			this.labelLoggerTypeCaption.Text = "Logger Type";
			this.labelLoggerTypeCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelChannelTypeCaption
			// 
			this.labelChannelTypeCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelChannelTypeCaption.Location = new System.Drawing.Point(8, 40);
			this.labelChannelTypeCaption.Name = "labelChannelTypeCaption";
			this.labelChannelTypeCaption.Size = new System.Drawing.Size(88, 20);
			this.labelChannelTypeCaption.TabIndex = 5;
			this.labelChannelTypeCaption.Text = "Channel Type";
			this.labelChannelTypeCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelEquationCaption
			// 
			this.labelEquationCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEquationCaption.Location = new System.Drawing.Point(8, 72);
			this.labelEquationCaption.Name = "labelEquationCaption";
			this.labelEquationCaption.Size = new System.Drawing.Size(88, 20);
			this.labelEquationCaption.TabIndex = 6;
			this.labelEquationCaption.Text = "Equation";
			this.labelEquationCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelUnitCaption
			// 
			this.labelUnitCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelUnitCaption.Location = new System.Drawing.Point(8, 104);
			this.labelUnitCaption.Name = "labelUnitCaption";
			this.labelUnitCaption.Size = new System.Drawing.Size(88, 20);
			this.labelUnitCaption.TabIndex = 7;
			this.labelUnitCaption.Text = "Unit";
			this.labelUnitCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelParameterTitle
			// 
			this.labelParameterTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelParameterTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelParameterTitle.Location = new System.Drawing.Point(104, 136);
			this.labelParameterTitle.Name = "labelParameterTitle";
			this.labelParameterTitle.Size = new System.Drawing.Size(88, 20);
			this.labelParameterTitle.TabIndex = 8;
			this.labelParameterTitle.Text = "Parameter";
			this.labelParameterTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelParameterTitle.Visible = false;
			// 
			// labelReferenceCaption
			// 
			this.labelReferenceCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelReferenceCaption.Location = new System.Drawing.Point(200, 136);
			this.labelReferenceCaption.Name = "labelReferenceCaption";
			this.labelReferenceCaption.Size = new System.Drawing.Size(80, 20);
			this.labelReferenceCaption.TabIndex = 9;
			this.labelReferenceCaption.Text = "Reference";
			this.labelReferenceCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelMeasuredCaption
			// 
			this.labelMeasuredCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelMeasuredCaption.Location = new System.Drawing.Point(296, 136);
			this.labelMeasuredCaption.Name = "labelMeasuredCaption";
			this.labelMeasuredCaption.Size = new System.Drawing.Size(80, 20);
			this.labelMeasuredCaption.TabIndex = 10;
			this.labelMeasuredCaption.Text = "Measured";
			this.labelMeasuredCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelParameterLowCaption
			// 
			this.labelParameterLowCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelParameterLowCaption.Location = new System.Drawing.Point(104, 160);
			this.labelParameterLowCaption.Name = "labelParameterLowCaption";
			this.labelParameterLowCaption.Size = new System.Drawing.Size(88, 20);
			this.labelParameterLowCaption.TabIndex = 11;
			this.labelParameterLowCaption.Text = "Low";
			this.labelParameterLowCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelParameterMidCaption
			// 
			this.labelParameterMidCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelParameterMidCaption.Location = new System.Drawing.Point(104, 192);
			this.labelParameterMidCaption.Name = "labelParameterMidCaption";
			this.labelParameterMidCaption.Size = new System.Drawing.Size(88, 20);
			this.labelParameterMidCaption.TabIndex = 12;
			this.labelParameterMidCaption.Text = "Mid";
			this.labelParameterMidCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelResultTitle
			// 
			this.labelResultTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelResultTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelResultTitle.Location = new System.Drawing.Point(120, 312);
			this.labelResultTitle.Name = "labelResultTitle";
			this.labelResultTitle.Size = new System.Drawing.Size(144, 20);
			this.labelResultTitle.TabIndex = 13;
			this.labelResultTitle.Text = "Result";
			this.labelResultTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelResultLowCaption
			// 
			this.labelResultLowCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelResultLowCaption.Location = new System.Drawing.Point(8, 336);
			this.labelResultLowCaption.Name = "labelResultLowCaption";
			this.labelResultLowCaption.Size = new System.Drawing.Size(80, 20);
			this.labelResultLowCaption.TabIndex = 14;
			this.labelResultLowCaption.Text = "Low";
			this.labelResultLowCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelResultMidCaption
			// 
			this.labelResultMidCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelResultMidCaption.Location = new System.Drawing.Point(104, 336);
			this.labelResultMidCaption.Name = "labelResultMidCaption";
			this.labelResultMidCaption.Size = new System.Drawing.Size(80, 20);
			this.labelResultMidCaption.TabIndex = 15;
			this.labelResultMidCaption.Text = "Mid";
			this.labelResultMidCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelResultHighCaption
			// 
			this.labelResultHighCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelResultHighCaption.Location = new System.Drawing.Point(200, 336);
			this.labelResultHighCaption.Name = "labelResultHighCaption";
			this.labelResultHighCaption.Size = new System.Drawing.Size(80, 20);
			this.labelResultHighCaption.TabIndex = 16;
			this.labelResultHighCaption.Text = "High";
			this.labelResultHighCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelResultExtCaption
			// 
			this.labelResultExtCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelResultExtCaption.Location = new System.Drawing.Point(296, 336);
			this.labelResultExtCaption.Name = "labelResultExtCaption";
			this.labelResultExtCaption.Size = new System.Drawing.Size(80, 20);
			this.labelResultExtCaption.TabIndex = 17;
			this.labelResultExtCaption.Text = "Ext.";
			this.labelResultExtCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textReferenceLow
			// 
			this.textReferenceLow.Location = new System.Drawing.Point(200, 160);
			this.textReferenceLow.Name = "textReferenceLow";
			this.textReferenceLow.Size = new System.Drawing.Size(80, 20);
			this.textReferenceLow.TabIndex = 6;
			this.textReferenceLow.Text = "";
			this.textReferenceLow.TextChanged += new System.EventHandler(this.textReferenceLow_TextChanged);
			// 
			// textMeasuredLow
			// 
			this.textMeasuredLow.Location = new System.Drawing.Point(296, 160);
			this.textMeasuredLow.Name = "textMeasuredLow";
			this.textMeasuredLow.Size = new System.Drawing.Size(80, 20);
			this.textMeasuredLow.TabIndex = 7;
			this.textMeasuredLow.Text = "";
			this.textMeasuredLow.TextChanged += new System.EventHandler(this.textMeasuredLow_TextChanged);
			// 
			// textReferenceMid
			// 
			this.textReferenceMid.Location = new System.Drawing.Point(200, 192);
			this.textReferenceMid.Name = "textReferenceMid";
			this.textReferenceMid.Size = new System.Drawing.Size(80, 20);
			this.textReferenceMid.TabIndex = 8;
			this.textReferenceMid.Text = "";
			this.textReferenceMid.TextChanged += new System.EventHandler(this.textReferenceMid_TextChanged);
			// 
			// textMeasuredMid
			// 
			this.textMeasuredMid.Location = new System.Drawing.Point(296, 192);
			this.textMeasuredMid.Name = "textMeasuredMid";
			this.textMeasuredMid.Size = new System.Drawing.Size(80, 20);
			this.textMeasuredMid.TabIndex = 9;
			this.textMeasuredMid.Text = "";
			this.textMeasuredMid.TextChanged += new System.EventHandler(this.textMeasuredMid_TextChanged);
			// 
			// buttonCalculate
			// 
			this.buttonCalculate.Enabled = false;
			this.buttonCalculate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCalculate.Location = new System.Drawing.Point(96, 400);
			this.buttonCalculate.Name = "buttonCalculate";
			this.buttonCalculate.Size = new System.Drawing.Size(88, 24);
			this.buttonCalculate.TabIndex = 16;
			this.buttonCalculate.Text = "Calc&ulate";
			this.buttonCalculate.Click += new System.EventHandler(this.buttonCalculate_Click);
			// 
			// labelUnit
			// 
			this.labelUnit.BackColor = System.Drawing.SystemColors.Window;
			this.labelUnit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelUnit.Location = new System.Drawing.Point(104, 104);
			this.labelUnit.Name = "labelUnit";
			this.labelUnit.Size = new System.Drawing.Size(80, 20);
			this.labelUnit.TabIndex = 29;
			this.labelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelUnit.TextChanged += new System.EventHandler(this.labelUnit_TextChanged);
			// 
			// labelResultLow
			// 
			this.labelResultLow.BackColor = System.Drawing.SystemColors.Window;
			this.labelResultLow.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelResultLow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelResultLow.Location = new System.Drawing.Point(8, 360);
			this.labelResultLow.Name = "labelResultLow";
			this.labelResultLow.Size = new System.Drawing.Size(80, 20);
			this.labelResultLow.TabIndex = 30;
			this.labelResultLow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelResultMid
			// 
			this.labelResultMid.BackColor = System.Drawing.SystemColors.Window;
			this.labelResultMid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelResultMid.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelResultMid.Location = new System.Drawing.Point(104, 360);
			this.labelResultMid.Name = "labelResultMid";
			this.labelResultMid.Size = new System.Drawing.Size(80, 20);
			this.labelResultMid.TabIndex = 31;
			this.labelResultMid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelResultHigh
			// 
			this.labelResultHigh.BackColor = System.Drawing.SystemColors.Window;
			this.labelResultHigh.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelResultHigh.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelResultHigh.Location = new System.Drawing.Point(200, 360);
			this.labelResultHigh.Name = "labelResultHigh";
			this.labelResultHigh.Size = new System.Drawing.Size(80, 20);
			this.labelResultHigh.TabIndex = 32;
			this.labelResultHigh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelResultExt
			// 
			this.labelResultExt.BackColor = System.Drawing.SystemColors.Window;
			this.labelResultExt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelResultExt.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelResultExt.Location = new System.Drawing.Point(296, 360);
			this.labelResultExt.Name = "labelResultExt";
			this.labelResultExt.Size = new System.Drawing.Size(80, 20);
			this.labelResultExt.TabIndex = 33;
			this.labelResultExt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelExtCaption
			// 
			this.labelExtCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelExtCaption.Location = new System.Drawing.Point(296, 256);
			this.labelExtCaption.Name = "labelExtCaption";
			this.labelExtCaption.Size = new System.Drawing.Size(80, 20);
			this.labelExtCaption.TabIndex = 38;
			this.labelExtCaption.Text = "Ext.";
			this.labelExtCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelHighCaption
			// 
			this.labelHighCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelHighCaption.Location = new System.Drawing.Point(200, 256);
			this.labelHighCaption.Name = "labelHighCaption";
			this.labelHighCaption.Size = new System.Drawing.Size(80, 20);
			this.labelHighCaption.TabIndex = 37;
			this.labelHighCaption.Text = "High";
			this.labelHighCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelMidCaption
			// 
			this.labelMidCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelMidCaption.Location = new System.Drawing.Point(104, 256);
			this.labelMidCaption.Name = "labelMidCaption";
			this.labelMidCaption.Size = new System.Drawing.Size(80, 20);
			this.labelMidCaption.TabIndex = 36;
			this.labelMidCaption.Text = "Mid";
			this.labelMidCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelLowCaption
			// 
			this.labelLowCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelLowCaption.Location = new System.Drawing.Point(8, 256);
			this.labelLowCaption.Name = "labelLowCaption";
			this.labelLowCaption.Size = new System.Drawing.Size(80, 20);
			this.labelLowCaption.TabIndex = 35;
			this.labelLowCaption.Text = "Low";
			this.labelLowCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labeCalibration
			// 
			this.labeCalibration.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labeCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labeCalibration.Location = new System.Drawing.Point(8, 136);
			this.labeCalibration.Name = "labeCalibration";
			this.labeCalibration.Size = new System.Drawing.Size(88, 20);
			this.labeCalibration.TabIndex = 34;
			this.labeCalibration.Text = "Calibration";
			this.labeCalibration.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// textLow
			// 
			this.textLow.Location = new System.Drawing.Point(8, 280);
			this.textLow.Name = "textLow";
			this.textLow.Size = new System.Drawing.Size(80, 20);
			this.textLow.TabIndex = 12;
			this.textLow.Text = "";
			this.textLow.TextChanged += new System.EventHandler(this.textLow_TextChanged);
			// 
			// textMid
			// 
			this.textMid.Location = new System.Drawing.Point(104, 280);
			this.textMid.Name = "textMid";
			this.textMid.Size = new System.Drawing.Size(80, 20);
			this.textMid.TabIndex = 13;
			this.textMid.Text = "";
			this.textMid.TextChanged += new System.EventHandler(this.textMid_TextChanged);
			// 
			// textHigh
			// 
			this.textHigh.Location = new System.Drawing.Point(200, 280);
			this.textHigh.Name = "textHigh";
			this.textHigh.Size = new System.Drawing.Size(80, 20);
			this.textHigh.TabIndex = 14;
			this.textHigh.Text = "";
			this.textHigh.TextChanged += new System.EventHandler(this.textHigh_TextChanged);
			// 
			// textExt
			// 
			this.textExt.Location = new System.Drawing.Point(296, 280);
			this.textExt.Name = "textExt";
			this.textExt.Size = new System.Drawing.Size(80, 20);
			this.textExt.TabIndex = 15;
			this.textExt.Text = "";
			this.textExt.TextChanged += new System.EventHandler(this.textExt_TextChanged);
			// 
			// textMeasuredHigh
			// 
			this.textMeasuredHigh.Location = new System.Drawing.Point(296, 224);
			this.textMeasuredHigh.Name = "textMeasuredHigh";
			this.textMeasuredHigh.Size = new System.Drawing.Size(80, 20);
			this.textMeasuredHigh.TabIndex = 11;
			this.textMeasuredHigh.Text = "";
			this.textMeasuredHigh.TextChanged += new System.EventHandler(this.textMeasuredHigh_TextChanged);
			// 
			// textReferenceHigh
			// 
			this.textReferenceHigh.Location = new System.Drawing.Point(200, 224);
			this.textReferenceHigh.Name = "textReferenceHigh";
			this.textReferenceHigh.Size = new System.Drawing.Size(80, 20);
			this.textReferenceHigh.TabIndex = 10;
			this.textReferenceHigh.Text = "";
			this.textReferenceHigh.TextChanged += new System.EventHandler(this.textReferenceHigh_TextChanged);
			// 
			// labelParameterHighCaption
			// 
			this.labelParameterHighCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelParameterHighCaption.Location = new System.Drawing.Point(104, 224);
			this.labelParameterHighCaption.Name = "labelParameterHighCaption";
			this.labelParameterHighCaption.Size = new System.Drawing.Size(88, 20);
			this.labelParameterHighCaption.TabIndex = 47;
			this.labelParameterHighCaption.Text = "High";
			this.labelParameterHighCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// radio2Point
			// 
			this.radio2Point.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radio2Point.Location = new System.Drawing.Point(8, 160);
			this.radio2Point.Name = "radio2Point";
			this.radio2Point.Size = new System.Drawing.Size(88, 16);
			this.radio2Point.TabIndex = 4;
			this.radio2Point.Text = "&2 Point";
			this.radio2Point.CheckedChanged += new System.EventHandler(this.radio2Point_CheckedChanged);
			// 
			// radio3Point
			// 
			this.radio3Point.Checked = true;
			this.radio3Point.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radio3Point.Location = new System.Drawing.Point(8, 184);
			this.radio3Point.Name = "radio3Point";
			this.radio3Point.Size = new System.Drawing.Size(88, 16);
			this.radio3Point.TabIndex = 5;
			this.radio3Point.TabStop = true;
			this.radio3Point.Text = "&3 Point";
			this.radio3Point.CheckedChanged += new System.EventHandler(this.radio3Point_CheckedChanged);
			// 
			// buttonCancel
			// 
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(192, 400);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(88, 24);
			this.buttonCancel.TabIndex = 17;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonClear
			// 
			this.buttonClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonClear.Location = new System.Drawing.Point(288, 400);
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Size = new System.Drawing.Size(88, 24);
			this.buttonClear.TabIndex = 18;
			this.buttonClear.Text = "Cl&ear";
			this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
			// 
			// CalibrationCalculator
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(386, 431);
			this.Controls.Add(this.buttonClear);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.radio3Point);
			this.Controls.Add(this.radio2Point);
			this.Controls.Add(this.textMeasuredHigh);
			this.Controls.Add(this.textReferenceHigh);
			this.Controls.Add(this.labelParameterHighCaption);
			this.Controls.Add(this.textExt);
			this.Controls.Add(this.textHigh);
			this.Controls.Add(this.textMid);
			this.Controls.Add(this.textLow);
			this.Controls.Add(this.labelExtCaption);
			this.Controls.Add(this.labelHighCaption);
			this.Controls.Add(this.labelMidCaption);
			this.Controls.Add(this.labelLowCaption);
			this.Controls.Add(this.labeCalibration);
			this.Controls.Add(this.labelResultExt);
			this.Controls.Add(this.labelResultHigh);
			this.Controls.Add(this.labelResultMid);
			this.Controls.Add(this.labelResultLow);
			this.Controls.Add(this.labelUnit);
			this.Controls.Add(this.buttonCalculate);
			this.Controls.Add(this.textMeasuredMid);
			this.Controls.Add(this.textReferenceMid);
			this.Controls.Add(this.textMeasuredLow);
			this.Controls.Add(this.textReferenceLow);
			this.Controls.Add(this.labelResultExtCaption);
			this.Controls.Add(this.labelResultHighCaption);
			this.Controls.Add(this.labelResultMidCaption);
			this.Controls.Add(this.labelResultLowCaption);
			this.Controls.Add(this.labelResultTitle);
			this.Controls.Add(this.labelParameterMidCaption);
			this.Controls.Add(this.labelParameterLowCaption);
			this.Controls.Add(this.labelMeasuredCaption);
			this.Controls.Add(this.labelReferenceCaption);
			this.Controls.Add(this.labelParameterTitle);
			this.Controls.Add(this.labelUnitCaption);
			this.Controls.Add(this.labelEquationCaption);
			this.Controls.Add(this.labelChannelTypeCaption);
			this.Controls.Add(this.labelLoggerTypeCaption);
			this.Controls.Add(this.comboUnit);
			this.Controls.Add(this.comboEquation);
			this.Controls.Add(this.comboChannelType);
			this.Controls.Add(this.comboLoggerType);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.helpPro.SetHelpKeyword(this, "introductiontocalibration.htm");
			this.helpPro.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CalibrationCalculator";
			this.helpPro.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Calibration Calculator";
			this.ResumeLayout(false);
		}
		#endregion

		#endregion

		#region Combox Event
		/// <summary>
		/// Runs on a user pick and also when comboChannelType_SelectedIndexChanged or
		/// buttonClear_Click sets the equation index to -1.
		/// </summary>
		private void comboEquation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Units are picked by position, so comboUnit's items must be in the same order as
				// comboEquation's. For example, equation index 2 selects unit index 2. Equation
				// index -1 clears the unit. If comboUnit has fewer items than comboEquation, this
				// line throws and the error is reported.
				comboUnit.SelectedIndex = comboEquation.SelectedIndex;
				// Changing labelUnit's text raises labelUnit_TextChanged. That is the only route
				// by which a combo selection re-runs CalculateEnablerCheck.
				labelUnit.Text = comboUnit.Text;
			}
			catch (Exception ex)
			{
				// The method and class names are read by reflection at the moment of failure, so
				// each report names the handler that failed. Every call in this class passes the
				// same OutputKey and flags.
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		/// <summary>
		/// Example: picking a new logger type sets channel type to -1, that handler sets equation
		/// to -1, and comboEquation_SelectedIndexChanged then sets comboUnit to -1 and labelUnit to
		/// "". The final label change runs CalculateEnablerCheck, which disables Calculate.
		/// </summary>
		private void comboLoggerType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// This resets the chain. Clearing the channel type clears the equation through its
				// handler, and that clears the unit. Each handler runs only when the index
				// actually changes.
				comboChannelType.SelectedIndex = -1;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		/// <summary>
		/// If the equation index is already -1, setting it again raises no event, so the unit and
		/// the enable state are left as they were.
		/// </summary>
		private void comboChannelType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				comboEquation.SelectedIndex = -1;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}
		#endregion

		#region TextBox Event
		/// <summary>
		/// This handler and the other five reference/measured handlers below do the same thing: any
		/// edit re-evaluates the button, whatever text was typed.
		/// </summary>
		private void textReferenceLow_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CalculateEnablerCheck();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		private void textReferenceMid_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CalculateEnablerCheck();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		private void textReferenceHigh_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CalculateEnablerCheck();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		private void textMeasuredLow_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CalculateEnablerCheck();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		private void textMeasuredMid_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CalculateEnablerCheck();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		private void textMeasuredHigh_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CalculateEnablerCheck();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		/// <summary>
		/// The button can only be clicked after CalculateEnablerCheck has enabled it. None of the
		/// entered values are read here.
		/// </summary>
		private void buttonCalculate_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The new calibration program is under development.
				string strErrorMessage = "Under Development";

				// The results show a fixed message rather than numbers. The next failing
				// CalculateEnablerCheck clears them.
				labelResultLow.Text = strErrorMessage;
				labelResultMid.Text = strErrorMessage;
				labelResultHigh.Text = strErrorMessage;
				labelResultExt.Text = strErrorMessage;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		/// <summary>
		/// Clearing or setting the unit text, directly or through
		/// comboEquation_SelectedIndexChanged, re-checks the inputs.
		/// </summary>
		private void labelUnit_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CalculateEnablerCheck();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		/// <summary>
		/// Selecting 3 Point makes radio2Point unchecked, and this branch restores the mid row.
		/// Selecting 2 Point leaves this handler with nothing to do; the hiding happens in
		/// radio3Point_CheckedChanged.
		/// </summary>
		private void radio2Point_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (!radio2Point.Checked)
				{
					// Going back to 3-point clears the mid boxes, so the "0" from 2-point mode
					// must be replaced by real readings before Calculate can be enabled.
					labelParameterMidCaption.Visible = true;
					textReferenceMid.Visible = true;
					// Each assignment raises TextChanged, so CalculateEnablerCheck runs and finds
					// the empty mid box, which disables Calculate.
					textReferenceMid.Text = "";
					textMeasuredMid.Visible = true;
					textMeasuredMid.Text = "";
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		private void radio3Point_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Runs when 2 Point is chosen. For example, with every other box filled, the "0"
				// assignments let the check pass and Calculate becomes enabled without any mid
				// values typed in.
				if (!radio3Point.Checked)
				{
					labelParameterMidCaption.Visible = false;
					textReferenceMid.Visible = false;
					// In 2-point mode the mid boxes are hidden but still enabled. Filling them
					// with "0" keeps the empty-text rule in CalculateEnablerCheck satisfied.
					// Leaving them blank would keep Calculate disabled.
					textReferenceMid.Text = "0";
					textMeasuredMid.Visible = false;
					textMeasuredMid.Text = "0";
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Close ends the dialog. Any error raised while closing is reported instead of
				// thrown.
				Close();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		/// <summary>
		/// Each text box and combo at the top level of the form is reset. Each change raises the
		/// control's own event, so the cascade and enable-check handlers run many times during one
		/// clear.
		/// </summary>
		private void buttonClear_Click(object sender, System.EventArgs e)
		{
			try
			{
				// These instances serve only as type samples for the GetType comparisons in the
				// loop.
				TextBox oTextBox = new TextBox();
				ComboBox oComboBox = new ComboBox();

				foreach (Control oControl in this.Controls)
				{
					// Setting Text to "" raises each box's TextChanged, which re-runs
					// CalculateEnablerCheck and leaves Calculate disabled. In 2-point mode the
					// hidden mid boxes are set to "0" instead, as radio3Point_CheckedChanged does.
					if (oControl.GetType() == oTextBox.GetType())
					{
						oTextBox = (TextBox) oControl;
						oTextBox.Text = (radio2Point.Checked && (oTextBox == textReferenceMid || oTextBox == textMeasuredMid)) ? "0" : "";
					}
					else if (oControl.GetType() == oComboBox.GetType())
					{
						oComboBox = (ComboBox) oControl;
						// The combo cascade handlers still run here, but the combos are also reset
						// directly, so the outcome does not depend on the order of this.Controls.
						oComboBox.SelectedIndex = -1;
					}
					// The results are blanked on every pass of the loop. The outcome is the same
					// as doing it once.
					labelResultLow.Text = "";
					labelResultMid.Text = "";
					labelResultHigh.Text = "";
					labelResultExt.Text = "";

				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}


		/// <summary>
		/// This handler and the three below for the Mid, High and Ext boxes re-check the inputs on
		/// every edit, just like the reference/measured handlers.
		/// </summary>
		private void textLow_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CalculateEnablerCheck();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		private void textMid_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CalculateEnablerCheck();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		private void textHigh_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CalculateEnablerCheck();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		private void textExt_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CalculateEnablerCheck();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}
		#endregion

		#region Function
		// Load the combo box items from the xml nodes.
		public void LoadLoggerType(XmlNodeList nodeList)
		{
			try
			{
				// All four lists are emptied first, so loading again does not duplicate items.
				comboLoggerType.Items.Clear();
				comboChannelType.Items.Clear();
				comboEquation.Items.Clear();
				comboUnit.Items.Clear();

				// Example: one node with control="comboEquation" and three children adds three
				// items to comboEquation, in order. An empty node list leaves all four combos
				// empty, and Calculate cannot be enabled.
				for (int intIndex = 0; intIndex < nodeList.Count; intIndex ++)
				{
					ComboBox oComboBox;

					// Each node's "control" attribute chooses the target combo, and any unknown
					// name falls through to comboUnit. A node with no such attribute throws. Items
					// added before that point stay loaded.
					switch (nodeList.Item(intIndex).Attributes["control"].Value as string)
					{
						case "comboLoggerType":
							oComboBox = comboLoggerType;
							break;
						case "comboChannelType":
							oComboBox = comboChannelType;
							break;
						case "comboEquation":
							oComboBox = comboEquation;
							break;
						case "comboUnit":
							oComboBox = comboUnit;
							break;
						default:
							oComboBox = comboUnit;
							break;
					}

					// The InnerText of each child becomes the item text unchanged. Duplicate texts
					// are kept as separate items.
					for (int intSubIndex = 0; intSubIndex < nodeList.Item(intIndex).ChildNodes.Count; intSubIndex ++)
					{
						// Each child node becomes one item, in document order. Item order must
						// match between the equation and unit nodes, because
						// comboEquation_SelectedIndexChanged pairs them by index.
						oComboBox.Items.Add(nodeList.Item(intIndex).ChildNodes.Item(intSubIndex).InnerText);
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}

		// Check if Calculate button should be enabled.
		protected void CalculateEnablerCheck()
		{
			try
			{
				// The flag starts true and is only ever cleared. The first failing control ends
				// the scan.
				bool blnIsValid = true;
				// These instances are used only for GetType; the cast variables are reassigned
				// inside the loop.
				TextBox oTextBox = new TextBox();
				ComboBox oComboBox = new ComboBox();

				// Only the form's own top-level controls are scanned. The type test is an exact
				// match, so controls derived from TextBox or ComboBox are skipped. Hidden text
				// boxes still count because only Enabled is checked, not Visible. Every combo box
				// counts, including the hidden comboUnit.
				foreach (Control oControl in this.Controls)
				{
					if (oControl.GetType() == oTextBox.GetType())
					{
						if (oControl.Enabled == true)
						{
							oTextBox = (TextBox) oControl;
							// Only the empty string fails. Text such as " " or "abc" passes,
							// because no number parsing is done here.
							if (oTextBox.Text == "")
							{
								blnIsValid = false;
							}
						}
					}
						
					else if (oControl.GetType() == oComboBox.GetType())
					{
						oComboBox = (ComboBox) oControl;
						// The hidden comboUnit is included in this test. It gets a selection only
						// through comboEquation_SelectedIndexChanged, so the check passes only
						// after an equation has been picked.
						if (oComboBox.SelectedIndex == -1)
						{
							blnIsValid = false;
						}
					}

					// This stops at the first empty box or unselected combo and blanks the
					// results. Any edit that makes the input incomplete therefore wipes results
					// shown earlier.
					if (blnIsValid == false)
					{
						labelResultLow.Text = "";
						labelResultMid.Text = "";
						labelResultHigh.Text = "";
						labelResultExt.Text = "";
						break;
					}
				}

				// Calculate is enabled only when every enabled top-level text box is non-empty and
				// every top-level combo has a selection.
				buttonCalculate.Enabled = blnIsValid;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}
		#endregion

		#region HTML Help

		// Used by the ConfigureHelp method
		private string GetResource(string resourceName, string resourceDefault)
		{
			// Starting from the default means that a missing resource, an empty one or a failed
			// lookup all return defaultName.
			string strResult = resourceDefault;

			try
			{
				string strResource = "";

				// The lookup uses CI, the culture captured once when the type was first used, not
				// the thread's current culture.
				strResource = RM.GetString(resourceName, CI);
				// A null or empty resource string falls back to the caller's default.
				if (strResource != null  &&  strResource.Length > 0)
				{
					strResult = strResource;
				}

			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}

			// The default is also returned when the lookup throws, so the caller always gets a
			// usable name.
			return strResult;
		}

		// Called from the constructor
		private void ConfigureHelp(string defaultName)
		{
			// This must run after InitializeComponent, which creates helpPro and sets the form's
			// help keyword and navigator; only the help file path is set here.
			try
			{
                // The help file name comes from the localized "HelpFile" resource when present,
                // otherwise from defaultName. It is joined to the help folder by plain
                // concatenation.
                helpPro.HelpNamespace = Preferences.PathToHelpFiles() + GetResource("HelpFile", defaultName);
			}
			catch (Exception ex)
			{
				// On failure the error is reported and HelpNamespace stays unset, so the dialog
				// still opens.
				Preferences.PrefsSingleton.PromptErrorMsg (ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TR2Main, true, false);
			}
		}
		#endregion
	}
}
