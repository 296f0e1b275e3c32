/*
 * A dialog that recalibrates channel 0 of an OwlLogger from two pairs of readings, each a logger
 * value and an actual value. The constructor builds the controls, and SetDefaults loads the
 * channel's current zero and span plus the logger's range size. As the four reading boxes are
 * edited, EnableGenerate shows or hides Generate and sets blnFlag. Generate fits a straight line
 * through the two points and writes a new zero and span into their boxes. Accept asks for
 * confirmation and then parses whatever text the zero and span boxes hold back into channel 0.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ACR.OwlLogger
{
	/// <summary>
	/// The form edits the logger passed to its constructor directly, so an accepted calibration
	/// takes effect on the caller's object without any return value.
	/// </summary>
	public class frmCalibrate : System.Windows.Forms.Form
	{
		#region CLASS-LEVEL-FIELD-DECLARATION
		private System.Windows.Forms.GroupBox grpCalibrate;
		private System.Windows.Forms.Label lblLine2;
		private System.Windows.Forms.Label lblLine1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button btnGenerate;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnAccept;
		private System.Windows.Forms.TextBox txtSecondLoggerValue;
		private System.Windows.Forms.Label lblSecondLoggerValue;
		private System.Windows.Forms.TextBox txtFirstActualValue;
		private System.Windows.Forms.TextBox txtSecondActualValue;
		private System.Windows.Forms.TextBox txtFirstLoggerValue;
		private System.Windows.Forms.Label lblFirstLoggerValue;
		private System.Windows.Forms.Label lblActualValue;
		private System.Windows.Forms.Label lblLoggerValue;
		private System.Windows.Forms.TextBox txtSpan;
		private System.Windows.Forms.TextBox txtZero;

		/// <summary>
		/// The logger is read in SetDefaults and written in CalculateCalibration. Dispose does not
		/// release it.
		/// </summary>
		private OwlLogger mobjOWLLogger;
		/// <summary>
		/// The old zero and span come from channel 0 and are the base that GenerateCalibration
		/// adjusts. The new values are that method's results.
		/// </summary>
		private double dblOldZero;
		private double dblNewZero;
		private double dblOldSpan;
		private double dblNewSpan;
		/// <summary>
		/// SetDefaults overwrites this with the logger's range size, and GenerateCalibration
		/// divides by it when it derives the zero.
		/// </summary>
		private double dblFullSize = 1.0;	// Avoid divide by zero
		/// <summary>
		/// This mirrors the visibility of the Generate button, and CalculateCalibration will not
		/// store anything while it is false.
		/// </summary>
		private bool blnFlag = false;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ToolTip toolTip = new ToolTip();
		#endregion

		/// <summary>
		/// InitializeComponent must run before SetDefaults, because SetDefaults writes into txtZero
		/// and txtSpan.
		/// </summary>
		public frmCalibrate(OwlLogger robjOWLLogger)
		{
			InitializeComponent();

			this.mobjOWLLogger = robjOWLLogger;

			SetDefaults();
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && ((System.ComponentModel.Container) (components) != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		#region INITIALIZE-COMPONENT-METHOD
		/// <summary>
		/// The Generate button starts hidden. Each of the four reading boxes wires KeyPress,
		/// TextChanged and Leave. The zero and span boxes wire only KeyPress and Leave, so editing
		/// them never changes Generate's visibility or blnFlag. Every text box is capped at 10
		/// characters.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmCalibrate));
			this.grpCalibrate = new System.Windows.Forms.GroupBox();
			this.lblLine2 = new System.Windows.Forms.Label();
			this.lblLine1 = new System.Windows.Forms.Label();
			this.txtSecondLoggerValue = new System.Windows.Forms.TextBox();
			this.lblSecondLoggerValue = new System.Windows.Forms.Label();
			this.txtFirstActualValue = new System.Windows.Forms.TextBox();
			this.txtSecondActualValue = new System.Windows.Forms.TextBox();
			this.lblActualValue = new System.Windows.Forms.Label();
			this.txtFirstLoggerValue = new System.Windows.Forms.TextBox();
			this.lblFirstLoggerValue = new System.Windows.Forms.Label();
			this.lblLoggerValue = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.btnGenerate = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.txtSpan = new System.Windows.Forms.TextBox();
			this.txtZero = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnAccept = new System.Windows.Forms.Button();
			this.grpCalibrate.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpCalibrate
			// 
			this.grpCalibrate.Controls.Add(this.lblLine2);
			this.grpCalibrate.Controls.Add(this.lblLine1);
			this.grpCalibrate.Controls.Add(this.txtSecondLoggerValue);
			this.grpCalibrate.Controls.Add(this.lblSecondLoggerValue);
			this.grpCalibrate.Controls.Add(this.txtFirstActualValue);
			this.grpCalibrate.Controls.Add(this.txtSecondActualValue);
			this.grpCalibrate.Controls.Add(this.lblActualValue);
			this.grpCalibrate.Controls.Add(this.txtFirstLoggerValue);
			this.grpCalibrate.Controls.Add(this.lblFirstLoggerValue);
			this.grpCalibrate.Controls.Add(this.lblLoggerValue);
			this.grpCalibrate.Controls.Add(this.label6);
			this.grpCalibrate.Controls.Add(this.btnGenerate);
			this.grpCalibrate.Controls.Add(this.label5);
			this.grpCalibrate.Controls.Add(this.txtSpan);
			this.grpCalibrate.Controls.Add(this.txtZero);
			this.grpCalibrate.Controls.Add(this.btnCancel);
			this.grpCalibrate.Controls.Add(this.btnAccept);
			this.grpCalibrate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpCalibrate.Location = new System.Drawing.Point(0, -4);
			this.grpCalibrate.Name = "grpCalibrate";
			this.grpCalibrate.Size = new System.Drawing.Size(314, 170);
			this.grpCalibrate.TabIndex = 1;
			this.grpCalibrate.TabStop = false;
			// 
			// lblLine2
			// 
			this.lblLine2.BackColor = System.Drawing.Color.Black;
			this.lblLine2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLine2.Location = new System.Drawing.Point(6, 132);
			this.lblLine2.Name = "lblLine2";
			this.lblLine2.Size = new System.Drawing.Size(296, 1);
			this.lblLine2.TabIndex = 33;
			// 
			// lblLine1
			// 
			this.lblLine1.BackColor = System.Drawing.Color.Black;
			this.lblLine1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLine1.Location = new System.Drawing.Point(6, 81);
			this.lblLine1.Name = "lblLine1";
			this.lblLine1.Size = new System.Drawing.Size(296, 1);
			this.lblLine1.TabIndex = 25;
			// 
			// txtSecondLoggerValue
			// 
			this.txtSecondLoggerValue.Location = new System.Drawing.Point(118, 56);
			this.txtSecondLoggerValue.MaxLength = 10;
			this.txtSecondLoggerValue.Name = "txtSecondLoggerValue";
			this.txtSecondLoggerValue.Size = new System.Drawing.Size(91, 20);
			this.txtSecondLoggerValue.TabIndex = 23;
			this.txtSecondLoggerValue.Text = "";
			this.txtSecondLoggerValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSecondLoggerValue_KeyPress);
			this.txtSecondLoggerValue.TextChanged += new System.EventHandler(this.txtSecondLoggerValue_TextChanged);
			this.txtSecondLoggerValue.Leave += new System.EventHandler(this.txtSecondLoggerValue_Leave);
			// 
			// lblSecondLoggerValue
			// 
			this.lblSecondLoggerValue.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSecondLoggerValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblSecondLoggerValue.Location = new System.Drawing.Point(6, 58);
			this.lblSecondLoggerValue.Name = "lblSecondLoggerValue";
			this.lblSecondLoggerValue.Size = new System.Drawing.Size(99, 17);
			this.lblSecondLoggerValue.TabIndex = 22;
			this.lblSecondLoggerValue.Text = "Second Data Point";
			this.lblSecondLoggerValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtFirstActualValue
			// 
			this.txtFirstActualValue.Location = new System.Drawing.Point(214, 31);
			this.txtFirstActualValue.MaxLength = 10;
			this.txtFirstActualValue.Name = "txtFirstActualValue";
			this.txtFirstActualValue.Size = new System.Drawing.Size(91, 20);
			this.txtFirstActualValue.TabIndex = 21;
			this.txtFirstActualValue.Text = "";
			this.txtFirstActualValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFirstActualValue_KeyPress);
			this.txtFirstActualValue.TextChanged += new System.EventHandler(this.txtFirstActualValue_TextChanged);
			this.txtFirstActualValue.Leave += new System.EventHandler(this.txtFirstActualValue_Leave);
			// 
			// txtSecondActualValue
			// 
			this.txtSecondActualValue.Location = new System.Drawing.Point(214, 56);
			this.txtSecondActualValue.MaxLength = 10;
			this.txtSecondActualValue.Name = "txtSecondActualValue";
			this.txtSecondActualValue.Size = new System.Drawing.Size(91, 20);
			this.txtSecondActualValue.TabIndex = 24;
			this.txtSecondActualValue.Text = "";
			this.txtSecondActualValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSecondActualValue_KeyPress);
			this.txtSecondActualValue.TextChanged += new System.EventHandler(this.txtSecondActualValue_TextChanged);
			this.txtSecondActualValue.Leave += new System.EventHandler(this.txtSecondActualValue_Leave);
			// 
			// lblActualValue
			// 
			this.lblActualValue.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblActualValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblActualValue.Location = new System.Drawing.Point(214, 14);
			this.lblActualValue.Name = "lblActualValue";
			this.lblActualValue.Size = new System.Drawing.Size(91, 16);
			this.lblActualValue.TabIndex = 18;
			this.lblActualValue.Text = "Actual Value";
			// 
			// txtFirstLoggerValue
			// 
			this.txtFirstLoggerValue.Location = new System.Drawing.Point(118, 31);
			this.txtFirstLoggerValue.MaxLength = 10;
			this.txtFirstLoggerValue.Name = "txtFirstLoggerValue";
			this.txtFirstLoggerValue.Size = new System.Drawing.Size(91, 20);
			this.txtFirstLoggerValue.TabIndex = 20;
			this.txtFirstLoggerValue.Text = "";
			this.txtFirstLoggerValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFirstLoggerValue_KeyPress);
			this.txtFirstLoggerValue.TextChanged += new System.EventHandler(this.txtFirstLoggerValue_TextChanged);
			this.txtFirstLoggerValue.Leave += new System.EventHandler(this.txtFirstLoggerValue_Leave);
			// 
			// lblFirstLoggerValue
			// 
			this.lblFirstLoggerValue.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblFirstLoggerValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblFirstLoggerValue.Location = new System.Drawing.Point(6, 33);
			this.lblFirstLoggerValue.Name = "lblFirstLoggerValue";
			this.lblFirstLoggerValue.Size = new System.Drawing.Size(99, 17);
			this.lblFirstLoggerValue.TabIndex = 19;
			this.lblFirstLoggerValue.Text = "First Data Point";
			this.lblFirstLoggerValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLoggerValue
			// 
			this.lblLoggerValue.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblLoggerValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLoggerValue.Location = new System.Drawing.Point(118, 14);
			this.lblLoggerValue.Name = "lblLoggerValue";
			this.lblLoggerValue.Size = new System.Drawing.Size(91, 16);
			this.lblLoggerValue.TabIndex = 17;
			this.lblLoggerValue.Text = "Logger Value";
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label6.Location = new System.Drawing.Point(214, 87);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(76, 17);
			this.label6.TabIndex = 27;
			this.label6.Text = "Span";
			// 
			// btnGenerate
			// 
			this.btnGenerate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnGenerate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.btnGenerate.ImeMode = System.Windows.Forms.ImeMode.Inherit;
			this.btnGenerate.Location = new System.Drawing.Point(14, 104);
			this.btnGenerate.Name = "btnGenerate";
			this.btnGenerate.Size = new System.Drawing.Size(91, 22);
			this.btnGenerate.TabIndex = 28;
			this.btnGenerate.Text = "&Generate";
			this.btnGenerate.Visible = false;
			this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label5.Location = new System.Drawing.Point(118, 87);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(76, 17);
			this.label5.TabIndex = 26;
			this.label5.Text = "Zero";
			// 
			// txtSpan
			// 
			this.txtSpan.Location = new System.Drawing.Point(214, 105);
			this.txtSpan.MaxLength = 10;
			this.txtSpan.Name = "txtSpan";
			this.txtSpan.Size = new System.Drawing.Size(91, 20);
			this.txtSpan.TabIndex = 32;
			this.txtSpan.Text = "";
			this.txtSpan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSpan_KeyPress);
			this.txtSpan.Leave += new System.EventHandler(this.txtSpan_Leave);
			// 
			// txtZero
			// 
			this.txtZero.Location = new System.Drawing.Point(118, 105);
			this.txtZero.MaxLength = 10;
			this.txtZero.Name = "txtZero";
			this.txtZero.Size = new System.Drawing.Size(91, 20);
			this.txtZero.TabIndex = 31;
			this.txtZero.Text = "";
			this.txtZero.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtZero_KeyPress);
			this.txtZero.Leave += new System.EventHandler(this.txtZero_Leave);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.Inherit;
			this.btnCancel.Location = new System.Drawing.Point(163, 140);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 22);
			this.btnCancel.TabIndex = 29;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnAccept
			// 
			this.btnAccept.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAccept.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.btnAccept.ImeMode = System.Windows.Forms.ImeMode.Inherit;
			this.btnAccept.Location = new System.Drawing.Point(72, 140);
			this.btnAccept.Name = "btnAccept";
			this.btnAccept.Size = new System.Drawing.Size(80, 22);
			this.btnAccept.TabIndex = 30;
			this.btnAccept.Text = "&Accept";
			this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
			// 
			// frmCalibrate
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(314, 167);
			this.Controls.Add(this.grpCalibrate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "frmCalibrate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Calibrate";
			this.grpCalibrate.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	
		#region EVENTS
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Closing here leaves the channel calibration unchanged.
			Close();
		}

		/// <summary>
		/// All four reading boxes funnel into EnableGenerate. It therefore also runs when a Leave
		/// handler rewrites the text.
		/// </summary>
		private void txtFirstLoggerValue_TextChanged(object sender, System.EventArgs e)
		{
			EnableGenerate();
		}

		private void txtFirstActualValue_TextChanged(object sender, System.EventArgs e)
		{
			EnableGenerate();
		}
	
		private void txtSecondLoggerValue_TextChanged(object sender, System.EventArgs e)
		{
			EnableGenerate();
		}

		private void txtSecondActualValue_TextChanged(object sender, System.EventArgs e)
		{
			EnableGenerate();
		}

		private void btnGenerate_Click(object sender, System.EventArgs e)
		{
			GenerateCalibration();
		}

		/// <summary>
		/// All six text boxes share the same key filter.
		/// </summary>
		private void txtFirstLoggerValue_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			KeyPressEvent(e);
		}

		private void txtFirstActualValue_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			KeyPressEvent(e);
		}

		private void txtSecondLoggerValue_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			KeyPressEvent(e);
		}

		private void txtSecondActualValue_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			KeyPressEvent(e);
		}

		private void txtZero_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			KeyPressEvent(e);
		}

		private void txtSpan_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			KeyPressEvent(e);
		}

		/// <summary>
		/// Only non-empty text is normalized, so an empty box stays empty and Generate stays
		/// hidden. Assigning Text raises TextChanged again.
		/// </summary>
		private void txtFirstLoggerValue_Leave(object sender, System.EventArgs e)
		{	
			if (txtFirstLoggerValue.Text.Length > 0) {
				txtFirstLoggerValue.Text = ValidateText(txtFirstLoggerValue.Text);
			}
		}

		private void txtFirstActualValue_Leave(object sender, System.EventArgs e)
		{
			if (txtFirstActualValue.Text.Length > 0) {
				txtFirstActualValue.Text = ValidateText(txtFirstActualValue.Text.Trim());
			}				
		}
		private void txtSecondLoggerValue_Leave(object sender, System.EventArgs e)
		{
			if (txtSecondLoggerValue.Text.Length > 0) {
				txtSecondLoggerValue.Text = ValidateText(txtSecondLoggerValue.Text.Trim());
			}			
		}

		private void txtSecondActualValue_Leave(object sender, System.EventArgs e)
		{
			if (txtSecondActualValue.Text.Length > 0) {
				txtSecondActualValue.Text = ValidateText(txtSecondActualValue.Text.Trim());
			}			
		}

		private void txtZero_Leave(object sender, System.EventArgs e)
		{
			if (txtZero.Text.Length > 0) {
				txtZero.Text = ValidateText(txtZero.Text.Trim());
			}						
		}

		private void txtSpan_Leave(object sender, System.EventArgs e)
		{
			if (txtSpan.Text.Length > 0) {
				txtSpan.Text = ValidateText(txtSpan.Text.Trim());
			}						
		}

		/// <summary>
		/// Accept stores values only through CalculateCalibration. Cancel is the only other button
		/// that closes the form.
		/// </summary>
		private void btnAccept_Click(object sender, System.EventArgs e)
		{
			CalculateCalibration();
		}
		#endregion

		#region PRIVATE-METHODS
		private void SetDefaults()
		{
			try 
			{
				// Channel 0 holds the current zero and span, which become the base for the new
				// ones. If this throws, dblFullSize stays at 1.0.
				dblOldZero = mobjOWLLogger.Channels[0].CalibrationLow;
				dblOldSpan = mobjOWLLogger.Channels[0].CalibrationMid;
				dblFullSize = mobjOWLLogger.m_dblRangeSize;
				// ToString uses the current culture, so this text may hold a comma.
				// CalculateCalibration turns it into a point before parsing with the invariant
				// culture.
				txtZero.Text = dblOldZero.ToString();
				txtSpan.Text = dblOldSpan.ToString();
				SetToolTips();				
			}
			catch(Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " SetDefaults", ex.Message, 9);
			}
		}

		private void SetToolTips()
		{
			// The tooltip texts below are looked up by key with the logger's resource lookup.
			this.toolTip.AutomaticDelay = 200;
			this.toolTip.SetToolTip(this.btnAccept, OwlLogger.RM.GetString("ToolTipAccept", OwlLogger.CI));
			this.toolTip.SetToolTip(this.btnCancel, OwlLogger.RM.GetString("ToolTipCancel", OwlLogger.CI));
			this.toolTip.SetToolTip(this.btnGenerate, OwlLogger.RM.GetString("ToolTipGenerate", OwlLogger.CI));
		}
		
		/// <summary>
		/// Generate is shown only when all four reading boxes hold text.
		/// </summary>
		private void EnableGenerate()
		{
			if ((txtFirstLoggerValue.Text.Length > 0) && (txtFirstActualValue.Text.Length > 0) && (txtSecondLoggerValue.Text.Length > 0) && (txtSecondActualValue.Text.Length > 0)) 
			{
				blnFlag = true;
				btnGenerate.Visible = true;
			}
			else 
			{
				blnFlag = false;
				btnGenerate.Visible =false;
			}
		}

		/// <summary>
		/// This returns a normalized copy and leaves the caller to assign it. For example, "-12,5"
		/// becomes "-12.5", and "--5" stops at the second '-' and becomes "-".
		/// </summary>
		private string ValidateText(string val)
		{
			string _val = String.Empty;
			// Commas are turned into points, so both can be typed as the decimal separator.
			val = val.Replace(',', '.');
			bool flag = false;
			bool flag1 = false;
			if (val.Length <= 0) 
			{
				return String.Empty;
			}

			// Copying stops at a second '.', at a '-' anywhere but the first character, or at a
			// second '-'. For example, "1.2.3" becomes "1.2" and "5-3" becomes "5".
			for (int i = 0; i < val.Length; i++) 
			{
				if (val[i] == '.') 
				{
					if (flag){
						break;
					}
					else {
						flag = true;
					}
				}
				if (val[i] == '-') 
				{
					if (flag1 || val[0] != '-'){
						break;
					}
					else {
						flag1 = true;
					}
				}
				_val += val[i];
			}

			// The first character of a non-empty input is always copied, so _val is never empty
			// here.
			int num = 0;
			// A lone "-" passes through unchanged, because nothing follows it to check for a
			// point.
			if (_val.Substring(0, 1) == "-") {
				num = 1;
			}
			else {
				num = 0;
			}
			// A leading point gets a zero in front of it: ".5" becomes "0.5" and "-.5" becomes
			// "-0.5".
			if ((_val.Length > num) && (_val.Substring(num, 1) == ".")) {
				_val = _val.Insert(num, "0");
			}
			return _val;
		}

		/// <summary>
		/// Codes 0x30 to 0x39 are the ASCII digits, so the first test marks everything else
		/// handled. The later tests then re-allow the separators and backspace.
		/// </summary>
		private void KeyPressEvent(System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only digits, '.', ',', '-' and backspace are let through. Every other key is marked
			// handled and dropped.
			if ((e.KeyChar <= 0x2f) || (e.KeyChar >= 0x3a)) 
			{
				e.Handled = true;
			}
			if ((e.KeyChar == '.') || (e.KeyChar == ',') || (e.KeyChar == '-')) {
				e.Handled = false;
			}
			if (e.KeyChar == 0x8) 
			{
				e.Handled = false;
			}		
		}

		#endregion
	
		#region PUBLIC-METHODS
		/// <summary>
		/// This checks the four boxes again itself, so a direct call with any box empty returns
		/// without doing anything.
		/// </summary>
		public void GenerateCalibration()
		{
			try
			{
				string _msg = string.Empty;
				if ((txtFirstLoggerValue.Text.Length > 0) && (txtFirstActualValue.Text.Length > 0) && (txtSecondLoggerValue.Text.Length > 0) && (txtSecondActualValue.Text.Length > 0))
				{
					// Invariant parsing expects '.', which the Leave handlers supply. Text such as
					// "-" throws a FormatException here, which the general catch below reports.
					double firstActual = Convert.ToDouble(txtFirstActualValue.Text.Trim(), System.Globalization.CultureInfo.InvariantCulture);
					double secondActual = Convert.ToDouble(txtSecondActualValue.Text.Trim(), System.Globalization.CultureInfo.InvariantCulture);

					double firstLoggerValue = Convert.ToDouble(txtFirstLoggerValue.Text.Trim(), System.Globalization.CultureInfo.InvariantCulture);
					double secondLoggerValue = Convert.ToDouble(txtSecondLoggerValue.Text.Trim(), System.Globalization.CultureInfo.InvariantCulture);
					

					// Slope of true value against logger reading. With doubles, equal logger
					// readings give Infinity and all four readings equal gives NaN rather than an
					// exception, so both are checked before use.
					double slope = Convert.ToDouble((double)(secondActual - firstActual) / (double)(secondLoggerValue - firstLoggerValue));
					if ((double.IsNaN(slope)) || (double.IsInfinity(slope)))
					{
						ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " GenerateCalibration", OwlLogger.RM.GetString("MessageForInvalidEntry", OwlLogger.CI), 9);
						return;
					}
					// Offset of the fitted line at a logger reading of zero. For example, readings
					// 10 and 20 against true values 12 and 22 give slope 1 and offset 2.
					double offset = firstActual - (slope * firstLoggerValue);

					// The offset is scaled by the range size and the slope, divided by 100 and
					// added to the old zero. With old zero 0, range size 100 and the example
					// above: 0 + (2*100/(100*1)) / 100 = 0.02.
					dblNewZero = (offset * 100) / (dblFullSize * slope);
					dblNewZero = dblOldZero + dblNewZero / 100.0;
					
					// The old span is a percentage, so it becomes a gain factor, and the slope is
					// applied on top of it. For example, slope 1.02 and old span 0 give 1.02, so
					// the new span is 2.
					double gainFactor = (slope * (1.0 + (dblOldSpan/100)));
					// The span is kept as a percentage deviation from unity gain. Zero therefore
					// means no change to the gain.
					dblNewSpan = (gainFactor - 1) * 100.0;

					// Results outside ±5 are only reported. The zero and span boxes keep their
					// previous text, so Accept would still store those values.
					if ((dblNewZero < -5.00) || (dblNewZero > 5.00) || (dblNewSpan < -5.00) || (dblNewSpan > 5.00))
					{
						// Infinite results are shown as 0 in the error message only.
						if (double.IsInfinity(dblNewZero)) 
						{
							dblNewZero = 0.0;
						}
						if (double.IsInfinity(dblNewSpan)) 
						{
							dblNewSpan = 0.0;
						}
						_msg = OwlLogger.RM.GetString("MessageForCalibrationError", OwlLogger.CI) + "\nZero = " + dblNewZero.ToString() + "\nSpan = " + dblNewSpan.ToString() + "\n" + OwlLogger.RM.GetString("MessageForCalibrationMaxValues", OwlLogger.CI);
						ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " GenerateCalibration", _msg, 9);
					}
					else
					{						
						// The zero is rounded to two decimals for display, but the span is shown
						// unrounded.
						txtZero.Text = string.Format("{0}", Math.Round(dblNewZero,2));
						txtSpan.Text = dblNewSpan.ToString();
					}									
				}
			}
			catch(DivideByZeroException dez)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " GenerateCalibration", dez.Message, 9);
			}
			catch(Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " GenerateCalibration", ex.Message, 9);
			}
		}

		/// <summary>
		/// This stores the text in the zero and span boxes, not dblNewZero and dblNewSpan. A value
		/// the user typed by hand is saved as it stands, and a generated zero is saved rounded to
		/// two decimals.
		/// </summary>
		public void CalculateCalibration()
		{
			try 
			{
				// blnFlag is true only while all four reading boxes are filled. Accept does
				// nothing otherwise, even if the zero and span boxes hold values.
				if (blnFlag == true) 
				{
					// Answering No leaves the form open and channel 0 unchanged.
					if (MessageBox.Show(OwlLogger.RM.GetString("MessageForCalculateCalibration",OwlLogger.CI),"OWLLogger", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) 
					{
						// The zero is stored as CalibrationLow and the span as CalibrationMid, the
						// same fields SetDefaults reads them from.
						mobjOWLLogger.Channels[0].CalibrationLow = Convert.ToDouble(txtZero.Text.Trim().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						mobjOWLLogger.Channels[0].CalibrationMid = Convert.ToDouble(txtSpan.Text.Trim().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						// The form closes only after both fields have been written.
						Close();
					}
				}			
			} 
			catch (Exception ex) 
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " CalculateCalibration", ex.Message, 9);
			}	
		}
		#endregion 
	}
}
