/*
 * Builds the setup panel for an SR_SRPLogger as a user control that holds a C1FlexGrid above a
 * strip of OK, Apply, Cancel, Help and wizard buttons. The constructor casts the logger it
 * receives and sizes the per-channel arrays to the logger's maximum channel count. It then
 * registers named cell styles in the grid, which give cells their data types, number formats,
 * drop-down maps, borders and colours. InitializeComponent wires the grid and button events to the
 * class's handlers. Dispose tells the logger that the setup view has closed, and UpdateReadsB4Save
 * recomputes the logger's reads-before-save count from its sample rate and period.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Reflection;

using C1.Win.C1FlexGrid;

using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using static ACR.PRIVONO.TRPublic.Preferences;

namespace ACR.SR_SRPLogger
{
	public partial class SRPSetupGUI2 : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The logger this control configures. It is set once in the constructor, and Dispose and
		/// UpdateReadsB4Save both read it.
		/// </summary>
		SR_SRPLogger lg;
		#region Instance Fields
		ushort Sample_Hour;
		ushort Sample_Min;
		ushort Sample_Sec;
		private double Sample_MilliSec;

		private String ChtypeCaption;
		private String EquationCaption;
		/// <summary>
		/// Holds one flag per channel, sized to lg.MaximumNumberOfChannels. Every entry starts as
		/// false. The field is internal, so other types in the assembly can read and set it.
		/// </summary>
		internal bool[] NeedSetup;
		private short ClickItem;
		private bool ToolTipOn;

		private CellStyle Custom_FirstLevel;
		private CellStyle Custom_Style1;
		private CellStyle Custom_Style2;
		private CellStyle LeftBlank_Style;
		private CellStyle MemoryUsageStyle;
		private CellStyle SampleModeStyle;
		private CellStyle ChannelSampleMode;
		private CellStyle SampleHourStyle;
		private CellStyle SampleMinStyle;
		private CellStyle SampleSecStyle;
		private CellStyle SampleMilliSecStyle;

		private CellStyle AlarmBaudRateStyle;
		private CellStyle BatterySwitchStyle;
		private CellStyle BatterySwitchDelayStyle;
		private CellStyle[] HighAlarmValueStyles;
		private CellStyle[] LowAlarmValueStyles;
		private CellStyle[] CompTempStyles;
		private CellStyle FlashDelayStyle;

		private CellStyle StartTimeStyle;
		private CellStyle EndTimeStyle;

		private CellStyle FloatEditBoxStyle;
		private CellStyle UintEditBoxStyle;
		private CellStyle TextEditBoxStyle;
		private CellStyle[] EquationStyles;
		private CellStyle[] ChannelTypeStyles;

		private CellStyle RealtimeAlarmHighStyle;
		private CellStyle RealtimeAlarmLowStyle;
		private CellStyle RealtimeNormalStyle;

		private CellStyle RealtimeAlarmHighExpandStyle;
		private CellStyle RealtimeAlarmLowExpandStyle;
		private CellStyle RealtimeNormalExpandStyle;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.GroupBox groupButtons;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonVChannelWizard;
		private C1.Win.C1FlexGrid.C1FlexGrid LoggerStatus;

		#endregion Instance Fields

		#region Rows displayed
		//Rows displayed
		private int ROW_ROOT,
			ROW_STATUS,
			ROW_DESCRIPTION,
			ROM_SAMPLING_CAP,
			ROW_SAMPLING_CONTENT,
			ROW_INTERVAL_CAP,
			ROW_INTERVAL_CONTENT,
			ROW_MEMORY_CAP,
			ROW_MEMORY_CONTENT,
			ROW_ALARM_CAP,
			ROW_ALARM_TIMING_CONTENT,
			ROW_ALARM_BAUD_CAP,
			ROW_ALARM_BAUD_CONTENT,
			ROW_CHANNEL,
			SUBROW_CHANNEL_DESC_CONTENT,
			SUBROW_CHANNEL_MODE_CAP,
			SUBROW_CHANNEL_MODE_CONTENT,
			SUBROW_CHANNEL_ALARM_CAP,
			SUBROW_CHANNEL_ALARM_CONTENT,
			SUBROW_CHANNEL_CALI_CAP,
			SUBROW_CHANNEL_CALI_CONTENT,
			CHANNEL_ROW_COUNT;
		#endregion

		#region Constructor
		public SRPSetupGUI2( BaseLogger argBLogger )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// The cast throws InvalidCastException when the argument is not an SR_SRPLogger. It
			// must run before any line that reads lg.MaximumNumberOfChannels.
			lg = (SR_SRPLogger)argBLogger;

			NeedSetup = new bool[lg.MaximumNumberOfChannels];
			// Other initalization
			// Style
			// Style 1
			Custom_Style1 = LoggerStatus.Styles.Add("Custom_Style1");
			Custom_Style1.BackColor = Color.LightGray;
			Custom_Style1.Font = new Font(LoggerStatus.Font, FontStyle.Bold);
			
			// Style 2
			Custom_Style2 = LoggerStatus.Styles.Add("Custom_Style2");
			Custom_Style2.Display = DisplayEnum.TextOnly;
			Custom_Style2.BackColor = Color.LightGray;

			Custom_FirstLevel = LoggerStatus.Styles.Add("Custom_FirstLevel");
			Custom_FirstLevel.Font = new Font(LoggerStatus.Font, FontStyle.Bold);
			Custom_FirstLevel.BackColor = Color.DarkGray;

			HighAlarmValueStyles = new CellStyle[lg.MaximumNumberOfChannels];
			LowAlarmValueStyles  = new CellStyle[lg.MaximumNumberOfChannels];
			CompTempStyles = new CellStyle[lg.MaximumNumberOfChannels];

			// Each channel gets its own style, named with its index (channel 2 uses
			// "HighAlarmValueStyle2"), so changing one channel's style leaves the others alone.
			for(int i = 0; i < lg.MaximumNumberOfChannels; i++){
				HighAlarmValueStyles[i] = LoggerStatus.Styles.Add(String.Format("HighAlarmValueStyle{0}", i));
				HighAlarmValueStyles[i].TextAlign = TextAlignEnum.LeftCenter;

				HighAlarmValueStyles[i].DataType = typeof(double);
				// "F5" shows five decimals, so an alarm value of 12.3 displays as 12.30000. The
				// compensation temperature styles below use "F2" and show 12.30.
				HighAlarmValueStyles[i].Format = "F5";
				HighAlarmValueStyles[i].Border.Style = BorderStyleEnum.Fillet;

				LowAlarmValueStyles[i] = LoggerStatus.Styles.Add(String.Format("LowAlarmValueStyle{0}", i));
				LowAlarmValueStyles[i].TextAlign = TextAlignEnum.LeftCenter;
				LowAlarmValueStyles[i].DataType = typeof(double);
				LowAlarmValueStyles[i].Format = "F5";
				LowAlarmValueStyles[i].Border.Style = BorderStyleEnum.Fillet;

				CompTempStyles[i] = LoggerStatus.Styles.Add(String.Format("CompTempStyle{0}", i));
				CompTempStyles[i].TextAlign = TextAlignEnum.LeftCenter;
				CompTempStyles[i].DataType = typeof(double);
				CompTempStyles[i].Format = "F2";
				CompTempStyles[i].Border.Style = BorderStyleEnum.Fillet;
			}

			LeftBlank_Style = LoggerStatus.Styles.Add("LeftBlank_Style");
			LeftBlank_Style.BackColor = Color.White;
			LeftBlank_Style.Font = new Font(LoggerStatus.Font, FontStyle.Bold);

			BatterySwitchStyle = LoggerStatus.Styles.Add("BatterySwitchStyle");
			// A bool data type makes the grid draw these cells as check boxes.
			BatterySwitchStyle.DataType = typeof(bool);
			BatterySwitchStyle.Border.Style = BorderStyleEnum.Fillet;

			BatterySwitchDelayStyle = LoggerStatus.Styles.Add("BatterySwitchDelayStyle");
			BatterySwitchDelayStyle.DataType = typeof(ushort);
			BatterySwitchDelayStyle.Border.Style = BorderStyleEnum.Fillet;

			// Sample Mode
			ChannelSampleMode = LoggerStatus.Styles.Add("ChannelSampleMode");
			ChannelSampleMode.DataType = typeof(bool);
			ChannelSampleMode.Border.Style = BorderStyleEnum.Fillet;

			SampleModeStyle = LoggerStatus.Styles.Add("SampleModeStyle");
			SampleModeStyle.DataType = typeof(SampleMode);
			SampleModeStyle.Border.Style = BorderStyleEnum.Fillet;

			SampleHourStyle = LoggerStatus.Styles.Add("SampleHourStyle");
			SampleHourStyle.DataType = typeof(ushort);
			SampleHourStyle.Border.Style = BorderStyleEnum.Fillet;

			SampleMinStyle = LoggerStatus.Styles.Add("SampleMinStyle");
			SampleMinStyle.DataType = typeof(ushort);
			SampleMinStyle.Border.Style = BorderStyleEnum.Fillet;

			SampleSecStyle = LoggerStatus.Styles.Add("SampleSecStyle");
			SampleSecStyle.DataType = typeof(ushort);
			SampleSecStyle.Border.Style = BorderStyleEnum.Fillet;

			SampleMilliSecStyle = LoggerStatus.Styles.Add("SampleMilliSecStyle");
			SampleMilliSecStyle.DataType = typeof(double);
			SampleMilliSecStyle.Border.Style = BorderStyleEnum.Fillet;

			// The DataMap keys are the stored values and the map values are the text shown. Hours
			// are limited to 0 through 8 because the loop stops below 9.
			ListDictionary h = new ListDictionary();
			for(int i=0; i < 9; i++)
			{
				h.Add(i, String.Format("{0}", i));
			}
			SampleHourStyle.DataMap = h;

			// Minutes and seconds each map 0 through 59, and their display text carries a trailing
			// space, so key 5 shows as "5 ".
			ListDictionary mi = new ListDictionary();
			for(int i=0; i < 60; i++)
			{
				mi.Add(i, String.Format("{0} ", i));
			}
			SampleMinStyle.DataMap = mi;

			ListDictionary s = new ListDictionary();
			for(int i=0; i < 60; i++)
			{
				s.Add(i, String.Format("{0} ", i));
			}
			SampleSecStyle.DataMap = s;

			AlarmBaudRateStyle = LoggerStatus.Styles.Add("AlarmBaudRateStyle");
			AlarmBaudRateStyle.DataType = typeof(SRXBaudRate);
			AlarmBaudRateStyle.Border.Style = BorderStyleEnum.Fillet;

			FlashDelayStyle = LoggerStatus.Styles.Add("FlashDelayStyle");
			FlashDelayStyle.DataType = typeof(int);
			FlashDelayStyle.Border.Style = BorderStyleEnum.Fillet;

			MemoryUsageStyle = LoggerStatus.Styles.Add("MemoryUsageStyle");
			MemoryUsageStyle.DataType = typeof(MemoryUsage);
			MemoryUsageStyle.Border.Style = BorderStyleEnum.Fillet;
			// These two-pixel margins on every side apply only to the memory usage cell.
			MemoryUsageStyle.Margins.Top = 2;
			MemoryUsageStyle.Margins.Bottom = 2;
			MemoryUsageStyle.Margins.Left = 2;
			MemoryUsageStyle.Margins.Right = 2;

			FloatEditBoxStyle = LoggerStatus.Styles.Add("FloatEditBoxStyle");
			FloatEditBoxStyle.Format = "F5";
			FloatEditBoxStyle.DataType = typeof(float);
			// This style is registered under the name "UnitEditBoxStyle", so any lookup by name
			// must use that string rather than the field name.
			UintEditBoxStyle = LoggerStatus.Styles.Add("UnitEditBoxStyle");
			TextEditBoxStyle = LoggerStatus.Styles.Add("TextEditBoxStyle");
			FloatEditBoxStyle.Border.Style = BorderStyleEnum.Fillet;
			UintEditBoxStyle.Border.Style = BorderStyleEnum.Fillet;
			TextEditBoxStyle.Border.Style = BorderStyleEnum.Fillet;
			TextEditBoxStyle.WordWrap = true;

			StartTimeStyle = LoggerStatus.Styles.Add("StartTimeStyle");
			StartTimeStyle.DataType = typeof(DateTime);
			// A ComboList of "..." puts an ellipsis button in the cell, and pressing it raises
			// CellButtonClick instead of opening a list. The end-time style works the same way.
			StartTimeStyle.ComboList = "...";
			StartTimeStyle.Border.Style = BorderStyleEnum.Fillet;

			EndTimeStyle = LoggerStatus.Styles.Add("EndTimeStyle");
			EndTimeStyle.DataType = typeof(DateTime);
			EndTimeStyle.ComboList = "...";
			EndTimeStyle.Border.Style = BorderStyleEnum.Fillet;

			//Equation
			EquationStyles = new CellStyle[lg.MaximumNumberOfChannels];
			
			// Alarm High Realtime View
			RealtimeAlarmHighStyle = LoggerStatus.Styles.Add("RealtimeAlarmHighStyle");
			// The realtime styles colour high alarms red, low alarms blue and normal readings
			// black. This set uses a light gray background, and the "Expand" set below uses white.
			RealtimeAlarmHighStyle.Font = new Font(LoggerStatus.Font, FontStyle.Bold);
			RealtimeAlarmHighStyle.ForeColor = Color.Red;
			RealtimeAlarmHighStyle.BackColor = Color.LightGray;

			RealtimeAlarmLowStyle = LoggerStatus.Styles.Add("RealtimeAlarmLowStyle");
			RealtimeAlarmLowStyle.Font = new Font(LoggerStatus.Font, FontStyle.Bold);
			RealtimeAlarmLowStyle.ForeColor = Color.Blue;
			RealtimeAlarmLowStyle.BackColor = Color.LightGray;

			RealtimeNormalStyle = LoggerStatus.Styles.Add("RealtimeNormalStyle");
			RealtimeNormalStyle.Font = new Font(LoggerStatus.Font, FontStyle.Bold);
			RealtimeNormalStyle.ForeColor = Color.Black;
			RealtimeNormalStyle.BackColor = Color.LightGray;

			RealtimeAlarmHighExpandStyle = LoggerStatus.Styles.Add("RealtimeAlarmHighExpandStyle");
			RealtimeAlarmHighExpandStyle.Font = new Font(LoggerStatus.Font, FontStyle.Bold);
			RealtimeAlarmHighExpandStyle.ForeColor = Color.Red;
			RealtimeAlarmHighExpandStyle.BackColor = Color.White;

			RealtimeAlarmLowExpandStyle = LoggerStatus.Styles.Add("RealtimeAlarmLowExpandStyle");
			RealtimeAlarmLowExpandStyle.Font = new Font(LoggerStatus.Font, FontStyle.Bold);
			RealtimeAlarmLowExpandStyle.ForeColor = Color.Blue;
			RealtimeAlarmLowExpandStyle.BackColor = Color.White;

			RealtimeNormalExpandStyle = LoggerStatus.Styles.Add("RealtimeNormalExpandStyle");
			// Only the normal expand style uses a regular font. Every other realtime style is
			// bold.
			RealtimeNormalExpandStyle.Font = new Font(LoggerStatus.Font, FontStyle.Regular);
			RealtimeNormalExpandStyle.ForeColor = Color.Black;
			RealtimeNormalExpandStyle.BackColor = Color.White;

			// This fills the EquationStyles array allocated above, one style per channel, named
			// with the channel index.
			for(int i = 0; i < lg.MaximumNumberOfChannels; i++) {
				EquationStyles[i] = LoggerStatus.Styles.Add(String.Format("EquationStyle{0}", i));
				EquationStyles[i].DataType = typeof(ushort);
				EquationStyles[i].Border.Style = BorderStyleEnum.Fillet;
			}

			ChannelTypeStyles = new CellStyle[lg.MaximumNumberOfChannels];
			for(int i = 0; i < lg.MaximumNumberOfChannels; i++) {
				ChannelTypeStyles[i] = LoggerStatus.Styles.Add(String.Format("ChannelTypeStyle{0}", i));
				ChannelTypeStyles[i].DataType = typeof(int);
				ChannelTypeStyles[i].Border.Style = BorderStyleEnum.Fillet;
			}

			// The wizard button is created by the designer but hidden here. Its Click handler
			// stays wired even though a hidden button cannot be clicked.
			buttonVChannelWizard.Visible = false;
		}
		#endregion
		#region Dispose Method
		/// <summary>
		/// Disposes the designer components only when disposing is true. SetupGUIClosed runs on
		/// every call, after base disposal, whatever the value of disposing.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);

			lg.SetupGUIClosed();
		}
		#endregion Dispose Method
		#region InitializeComponent
		/// <summary>
		/// Designer-generated layout and event wiring. The constructor calls it first, because
		/// every Styles.Add call needs LoggerStatus to exist.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.LoggerStatus = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupButtons = new System.Windows.Forms.GroupBox();
			this.buttonVChannelWizard = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.LoggerStatus)).BeginInit();
			this.groupButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// LoggerStatus
			// 
			this.LoggerStatus.ColumnInfo = "10,1,0,0,0,85,Columns:";
			this.LoggerStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LoggerStatus.Location = new System.Drawing.Point(0, 0);
			this.LoggerStatus.Name = "LoggerStatus";
			this.LoggerStatus.Size = new System.Drawing.Size(616, 168);
			this.LoggerStatus.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Normal{Font:Microsoft Sans Serif, 8.25pt;}\tFixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
			this.LoggerStatus.TabIndex = 0;
			this.LoggerStatus.TabStop = false;
			this.LoggerStatus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LoggerStatus_MouseDown);
			this.LoggerStatus.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.LoggerStatus_AfterEdit);
			this.LoggerStatus.ChangeEdit += new System.EventHandler(this.LoggerStatus_ChangeEdit);
			this.LoggerStatus.Resize += new System.EventHandler(this.LoggerStatus_Resize);
			this.LoggerStatus.KeyPressEdit += new C1.Win.C1FlexGrid.KeyPressEditEventHandler(this.LoggerStatus_KeyPressEdit);
			this.LoggerStatus.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LoggerStatus_MouseMove);
			this.LoggerStatus.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.LoggerStatus_BeforeEdit);
			this.LoggerStatus.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.LoggerStatus_CellButtonClick);
			this.LoggerStatus.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.LoggerStatus_AfterSelChange);
			this.LoggerStatus.KeyDownEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(this.LoggerStatus_KeyDownEdit);
			this.LoggerStatus.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.LoggerStatus_AfterCollapse);
			this.LoggerStatus.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(this.LoggerStatus_BeforeMouseDown);
			this.LoggerStatus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LoggerStatus_KeyDown);
			// 
			// groupButtons
			// 
			this.groupButtons.Controls.Add(this.buttonVChannelWizard);
			this.groupButtons.Controls.Add(this.buttonCancel);
			this.groupButtons.Controls.Add(this.buttonApply);
			this.groupButtons.Controls.Add(this.buttonOK);
			this.groupButtons.Controls.Add(this.buttonHelp);
			this.groupButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupButtons.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupButtons.Location = new System.Drawing.Point(0, 168);
			this.groupButtons.Name = "groupButtons";
			this.groupButtons.Size = new System.Drawing.Size(616, 48);
			this.groupButtons.TabIndex = 2;
			this.groupButtons.TabStop = false;
			this.groupButtons.Resize += new System.EventHandler(this.groupButtons_Resize);
			// 
			// buttonVChannelWizard
			// 
			this.buttonVChannelWizard.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonVChannelWizard.Location = new System.Drawing.Point(211, 16);
			this.buttonVChannelWizard.Name = "buttonVChannelWizard";
			this.buttonVChannelWizard.Size = new System.Drawing.Size(125, 23);
			this.buttonVChannelWizard.TabIndex = 4;
			this.buttonVChannelWizard.Text = "Virtual Channel Wizard";
			this.buttonVChannelWizard.Click += new System.EventHandler(this.buttonVChannelWizard_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(528, 16);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonApply
			// 
			this.buttonApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonApply.Location = new System.Drawing.Point(440, 16);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.TabIndex = 1;
			this.buttonApply.Text = "Apply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(352, 16);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonHelp
			// 
			this.buttonHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonHelp.Location = new System.Drawing.Point(16, 16);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.TabIndex = 3;
			this.buttonHelp.Text = "Help";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// SRPSetupGUI2
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.LoggerStatus);
			this.Controls.Add(this.groupButtons);
			this.Name = "SRPSetupGUI2";
			this.Size = new System.Drawing.Size(616, 216);
			((System.ComponentModel.ISupportInitialize)(this.LoggerStatus)).EndInit();
			this.groupButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion InitializeComponent
		
		#region Update_ReadsB4Save
		/// <summary>
		/// Sets lg.m_ReadsB4Save to the last entry of m_ReadsB4SaveList whose time, SampleRate
		/// divided by that entry, is at least m_Period times a threshold. The threshold is 92160 in
		/// fast sample mode and 32768 otherwise. For example, with SampleRate 100000, m_Period 1
		/// and the list {1,2,4} in normal mode: 100000 and 50000 both pass, then 25000 fails, so
		/// the result is 2. In fast mode, 50000 is already below 92160, so the result is 1.
		/// </summary>
		private void UpdateReadsB4Save()
		{
			try
			{
				// This reset means the result stays 1 when all channels are spot read, and also
				// when the first entry fails.
				lg.m_ReadsB4Save = 1;

				// When every channel is spot read, the list is never consulted.
				if(lg.GetIsSpotReadingAllChannels() == false){
					for(int i=0; i<lg.m_ReadsB4SaveList.Length; i++){
						double time = (lg.SampleRate / lg.m_ReadsB4SaveList[i]);

						if(lg.IsFastSampleMode == true){
							if( time >= (lg.m_Period*92160) ){
								lg.m_ReadsB4Save = lg.m_ReadsB4SaveList[i];
							}else{
								// The scan stops at the first entry that fails, so entries after
								// it are never tried, even if they would pass.
								break;
							}
						}else{
							if( time >= (lg.m_Period*32768) ){
								lg.m_ReadsB4Save = lg.m_ReadsB4SaveList[i];
							}else{
								break;
							}
						}

					} // for loop [for(int i=0; ...]
				}
			}
			catch ( Exception ex )
			{
				// Errors are reported with the method name plus lg.ExcptInfo and the declaring
				// type name. m_ReadsB4Save keeps whatever value it held when the exception was
				// thrown.
				PrefsSingleton.PromptErrorMsg( ex, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name );
			}
		}
		#endregion Update_ReadsB4Save
	}
}
