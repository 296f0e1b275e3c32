/*
 * Lets the user set the high and low alarm triggers of the logger's first channel by dragging two
 * scroll bars over raw values 0 to 248. Load first saves the channel's raw and engineering alarm
 * values, then positions the bars and fills the read-only value labels, showing the localized
 * "OFF" text where a trigger is disabled. Each bar change writes its raw value straight into the
 * logger's alarm and refreshes the shown engineering value. OK copies the engineering values to
 * the setup GUI, while Cancel writes the saved values back and closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ACR.OwlLogger
{
	public class frmTrigger : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpTrigger;
		private System.Windows.Forms.Label lblLowTrigger;
		private System.Windows.Forms.Label lblHighTrigger;
		private System.Windows.Forms.HScrollBar scrollLowTrigger;
		private System.Windows.Forms.HScrollBar scrollHighTrigger;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label txtHighTrigger;
		private System.Windows.Forms.Label txtLowTrigger;
		
		/// <summary>
		/// Setup window that receives the chosen High and Low values when OK is clicked.
		/// </summary>
		private OWLSetupGUI m_objOWLSetupGUI;
		private OwlLogger mobjOWLLogger;

		/// <summary>
		/// Raw alarm values saved in Load; Cancel casts them back to UInt16 and restores them.
		/// </summary>
		private double dblTempHighTigger;
		private double dblTempLowTrigger;

		/// <summary>
		/// Engineering alarm values saved in Load; Cancel restores them.
		/// </summary>
		private double dblTempHighEng;
		private double dblTempLowEng;

		/// <summary>
		/// Unit symbol read once in Load and appended to every formatted trigger value.
		/// </summary>
		private string strUnit;
		
		private System.ComponentModel.Container components = null;

		public frmTrigger()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The parameterless constructor leaves both references null, so Load and every handler
		/// would throw; this one must be used.
		/// </summary>
		public frmTrigger( OWLSetupGUI rfrmOWLStatus, OwlLogger robjOWLLogger)
		{
			InitializeComponent();
			m_objOWLSetupGUI = rfrmOWLStatus;
			mobjOWLLogger = robjOWLLogger;
		}
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpTrigger = new System.Windows.Forms.GroupBox();
			this.txtLowTrigger = new System.Windows.Forms.Label();
			this.txtHighTrigger = new System.Windows.Forms.Label();
			this.lblLowTrigger = new System.Windows.Forms.Label();
			this.lblHighTrigger = new System.Windows.Forms.Label();
			this.scrollLowTrigger = new System.Windows.Forms.HScrollBar();
			this.scrollHighTrigger = new System.Windows.Forms.HScrollBar();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.grpTrigger.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpTrigger
			// 
			this.grpTrigger.Controls.Add(this.txtLowTrigger);
			this.grpTrigger.Controls.Add(this.txtHighTrigger);
			this.grpTrigger.Controls.Add(this.lblLowTrigger);
			this.grpTrigger.Controls.Add(this.lblHighTrigger);
			this.grpTrigger.Controls.Add(this.scrollLowTrigger);
			this.grpTrigger.Controls.Add(this.scrollHighTrigger);
			this.grpTrigger.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.grpTrigger.Location = new System.Drawing.Point(6, 8);
			this.grpTrigger.Name = "grpTrigger";
			this.grpTrigger.Size = new System.Drawing.Size(298, 120);
			this.grpTrigger.TabIndex = 3;
			this.grpTrigger.TabStop = false;
			this.grpTrigger.Text = "Trigger Selection";
			// 
			// txtLowTrigger
			// 
			this.txtLowTrigger.BackColor = System.Drawing.SystemColors.HighlightText;
			this.txtLowTrigger.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.txtLowTrigger.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.txtLowTrigger.Location = new System.Drawing.Point(16, 96);
			this.txtLowTrigger.Name = "txtLowTrigger";
			this.txtLowTrigger.Size = new System.Drawing.Size(102, 16);
			this.txtLowTrigger.TabIndex = 33;
			this.txtLowTrigger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtHighTrigger
			// 
			this.txtHighTrigger.BackColor = System.Drawing.SystemColors.HighlightText;
			this.txtHighTrigger.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.txtHighTrigger.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.txtHighTrigger.Location = new System.Drawing.Point(16, 48);
			this.txtHighTrigger.Name = "txtHighTrigger";
			this.txtHighTrigger.Size = new System.Drawing.Size(102, 16);
			this.txtHighTrigger.TabIndex = 30;
			this.txtHighTrigger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLowTrigger
			// 
			this.lblLowTrigger.AutoSize = true;
			this.lblLowTrigger.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblLowTrigger.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLowTrigger.Location = new System.Drawing.Point(16, 72);
			this.lblLowTrigger.Name = "lblLowTrigger";
			this.lblLowTrigger.Size = new System.Drawing.Size(64, 16);
			this.lblLowTrigger.TabIndex = 32;
			this.lblLowTrigger.Text = "Low Trigger";
			this.lblLowTrigger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblHighTrigger
			// 
			this.lblHighTrigger.AutoSize = true;
			this.lblHighTrigger.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblHighTrigger.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblHighTrigger.Location = new System.Drawing.Point(16, 22);
			this.lblHighTrigger.Name = "lblHighTrigger";
			this.lblHighTrigger.Size = new System.Drawing.Size(66, 16);
			this.lblHighTrigger.TabIndex = 30;
			this.lblHighTrigger.Text = "High Trigger";
			this.lblHighTrigger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// scrollLowTrigger
			// 
			this.scrollLowTrigger.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.scrollLowTrigger.LargeChange = 1;
			this.scrollLowTrigger.Location = new System.Drawing.Point(128, 96);
			this.scrollLowTrigger.Maximum = 248;
			this.scrollLowTrigger.Name = "scrollLowTrigger";
			this.scrollLowTrigger.Size = new System.Drawing.Size(154, 16);
			this.scrollLowTrigger.TabIndex = 2;
			this.scrollLowTrigger.TabStop = true;
			this.scrollLowTrigger.ValueChanged += new System.EventHandler(this.scrollLowTrigger_ValueChanged);
			// 
			// scrollHighTrigger
			// 
			this.scrollHighTrigger.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.scrollHighTrigger.LargeChange = 1;
			this.scrollHighTrigger.Location = new System.Drawing.Point(128, 48);
			this.scrollHighTrigger.Maximum = 248;
			this.scrollHighTrigger.Name = "scrollHighTrigger";
			this.scrollHighTrigger.Size = new System.Drawing.Size(154, 16);
			this.scrollHighTrigger.TabIndex = 1;
			this.scrollHighTrigger.TabStop = true;
			this.scrollHighTrigger.ValueChanged += new System.EventHandler(this.scrollHighTrigger_ValueChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCancel.Location = new System.Drawing.Point(224, 136);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(81, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnOK.Location = new System.Drawing.Point(136, 136);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(81, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmTrigger
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(314, 170);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.grpTrigger);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmTrigger";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Trigger Threshold";
			this.Load += new System.EventHandler(this.frmTrigger_Load);
			this.grpTrigger.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The scroll handlers have already changed the alarm in place, so OK only reads back
			// the engineering values; the button's DialogResult closes the form.
			m_objOWLSetupGUI.High = mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmEng;
			m_objOWLSetupGUI.Low = mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmEng;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The ValueChanged handlers edit the logger's alarm live, so without this restore any
			// dragged value would stay after Cancel.
			mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw = (UInt16)dblTempHighTigger;
			mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw = (UInt16)dblTempLowTrigger;

			mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmEng = dblTempHighEng;
			mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmEng = dblTempLowEng;
			this.Close();
		}

		private void frmTrigger_Load(object sender, System.EventArgs e)
		{
			// The snapshot must come before the bar Value assignments below, because each
			// assignment that changes a bar fires ValueChanged and overwrites the alarm's raw
			// values.
			dblTempHighTigger =  mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw;
			dblTempLowTrigger = mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw ;

			dblTempHighEng = mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmEng;
			dblTempLowEng = mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmEng;

			scrollHighTrigger.Minimum = 0;  
			scrollLowTrigger.Minimum = 0; 

			scrollHighTrigger.Maximum = 248;  
			scrollLowTrigger.Maximum = 248; 

			strUnit = mobjOWLLogger.strctEquationInfo.DefSubUnitSymbol;

			// In normal mode a low raw of 0 or a high raw of 248 or more means off; in the
			// inversed branch the ends swap.
			if (!mobjOWLLogger.Channels[0].ChannelAlarm.IsEngRawInversed)  /*For normal Temperature and for Voltage*/
			{
				if (mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw == 0)
				{
					txtLowTrigger.Text = OwlLogger.RM.GetString("OFF", OwlLogger.CI);
				}
				else
				{
					txtLowTrigger.Text = String.Format("{0} {1}", mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmEng.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);
				}
				//Hscroll bar value should be kept between minimum and maximum value.

				if(mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw >= 248)
				{
					// Clamping keeps Value within Maximum, which would otherwise throw; a stored
					// 255 shows as 248.
					scrollLowTrigger.Value = 248;
				}
				else
				{
					scrollLowTrigger.Value = (int)(mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw);
				}

				if (mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw >= 248)
				{
					txtHighTrigger.Text = OwlLogger.RM.GetString("OFF",OwlLogger.CI);
					scrollHighTrigger.Value = 248;
				}
				else
				{
					txtHighTrigger.Text = String.Format("{0} {1}", mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmEng.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit); 
					scrollHighTrigger.Value = (int)mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw;

				}

			}
			else /*For reversed Temperature and Humidity*/
			{
				//Hscroll bar value should be kept between minimum and maximum value.

				if (mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw >= 248)
				{
					txtLowTrigger.Text = OwlLogger.RM.GetString("OFF",OwlLogger.CI);
					scrollLowTrigger.Value = 248;
				}
				else
				{
					txtLowTrigger.Text = String.Format("{0} {1}",  mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmEng.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);
					scrollLowTrigger.Value =  (int)mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw;
				}

				if (mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw == 0)
				{
					txtHighTrigger.Text = OwlLogger.RM.GetString("OFF",OwlLogger.CI);
					scrollHighTrigger.Value = 0;
				}
				else
				{
				
					txtHighTrigger.Text = String.Format("{0} {1}",  mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmEng.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit); 
					if(mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw >= 248)
					{
						scrollHighTrigger.Value = 248;
					}
					else
					{
						scrollHighTrigger.Value = (int)mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw;
					}
					
				}

			}
			// Applies the same clamp to the low bar in both branches; the result equals the value
			// already set, so ValueChanged does not fire again.
			scrollLowTrigger.Value = Math.Min((int)mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw, 248);
			// Captions are replaced with localized resource strings after the values are set.
			btnOK.Text = OwlLogger.RM.GetString("OK",OwlLogger.CI);	
			btnCancel.Text = OwlLogger.RM.GetString("Cancel",OwlLogger.CI);
			this.Text = OwlLogger.RM.GetString("TriggerThreshold",OwlLogger.CI);
			grpTrigger.Text = OwlLogger.RM.GetString("TriggerSelection",OwlLogger.CI);
			lblHighTrigger.Text = OwlLogger.RM.GetString("HighTrigger",OwlLogger.CI);
			lblLowTrigger.Text = OwlLogger.RM.GetString("LowTrigger",OwlLogger.CI);

		}

		private void scrollHighTrigger_ValueChanged(object sender, System.EventArgs e)
		{
			// Dragging to the right end gives 248, which the next check turns into the stored 255.
			mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw= Convert.ToUInt16(scrollHighTrigger.Value);
			if (!mobjOWLLogger.Channels[0].ChannelAlarm.IsEngRawInversed)
			{
				// At 248 in normal mode the trigger is off: raw is stored as 255 and no
				// recalculation runs, so HighAlarmEng keeps its last value.
				if (mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw == 248)
				{
					/* OWL code for "255" is "Inactive" */
					mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw = 255;
					txtHighTrigger.Text = OwlLogger.RM.GetString("OFF",OwlLogger.CI);
					return;
				}
				// The label then reads HighAlarmEng, so this call is relied on to bring the
				// engineering value in line with the new raw value.
				mobjOWLLogger.CalculateTriggerRaw();
				txtHighTrigger.Text = String.Format("{0} {1}",  mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmEng.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);
				return;
			}
			// In inversed mode the left end, 0, means off and stays stored as 0.
			if (mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw == 0)
			{
				txtHighTrigger.Text = OwlLogger.RM.GetString("OFF",OwlLogger.CI);
				return;
			}
			mobjOWLLogger.CalculateTriggerRaw();
			txtHighTrigger.Text = String.Format("{0} {1}",  mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmEng.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);	
		}
		private void scrollLowTrigger_ValueChanged(object sender, System.EventArgs e)
		{
			// Unlike the high bar, an off position is stored as is: 0 in normal mode, 248 in
			// inversed mode.
			mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw = Convert.ToUInt16(scrollLowTrigger.Value);
			if(!mobjOWLLogger.Channels[0].ChannelAlarm.IsEngRawInversed)
			{
				if (mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw == 0)
				{
					txtLowTrigger.Text = OwlLogger.RM.GetString("OFF",OwlLogger.CI);
					return;
				}
				mobjOWLLogger.CalculateTriggerRaw();
				txtLowTrigger.Text = String.Format("{0} {1}", mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmEng.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);
				return;
			}
			// In inversed mode a raw of 248, the right end, means off and skips the engineering
			// recalculation.
			if (mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw >= 248)
			{
				txtLowTrigger.Text = OwlLogger.RM.GetString("OFF",OwlLogger.CI);
				return;
			}
			mobjOWLLogger.CalculateTriggerRaw();
			txtLowTrigger.Text = String.Format("{0} {1}",  mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmEng.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);	
		}
	}
}
