/*
 * Shows and edits an SRP logger's setup in one tree-shaped flex grid. The grid has a fixed block
 * of rows for the logger header, sampling interval, memory, alarm dial-out and, on firmware 2.3
 * only, flashing, followed by six rows per channel. UpdateControls adds the rows when called with
 * fresh set and rewrites the same rows in place otherwise; it stores the first channel row in
 * ChannelRowStart, which every grid handler uses to map a row back to a setting. Selection and
 * BeforeEdit handlers decide per cell whether editing is allowed and which drop-down map applies.
 * AfterEdit writes the value back to the logger object, sets IsDirty and recomputes dependent
 * cells such as the end time and alarm raw values, while the OK, Apply, Cancel and Help buttons
 * raise the matching events on the logger's display object.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using C1.Win.C1FlexGrid;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;

namespace ACR.SRPLogger
{
	/// <summary>
	/// This control contains the user interface for setting up the SRP logger.
	/// </summary>
	internal class SRPSetupGUI2 : UserControl
	{
		/// <summary>
		/// Signature used to queue UpdateRealtime onto the control's UI thread through BeginInvoke
		/// when it is called from another thread.
		/// </summary>
		private delegate void UpdateRealtimeDelegate();
		/// <summary>
		/// Same for UpdateControls, carrying its fresh flag across the thread switch so the queued
		/// call rebuilds or refreshes as the caller asked.
		/// </summary>
		private delegate void UpdateControlDelegate(bool fresh);

		// The currently active flex grid
		private C1.Win.C1FlexGrid.C1FlexGrid LoggerStatus;

		// The current row that the mouse cursor is hovering over
		private short			ClickItem;

		// If true, use tool tip
		private bool			ToolTipOn;

		// Channel type caption
		private string			ChtypeCaption;

		// Equation caption
		private string			EquationCaption;

		// Reference to the logger object that uses this GUI
		private SRPLogger		lg;

		/// <summary>
		/// Designer container that owns toolTip1; Dispose releases it along with the rest of the
		/// control.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.GroupBox groupButtons;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonHelp;

		// Specifies the start row of the channel settings
		private int			ChannelRowStart;

		// Customized Flex grid cell styles
		private CellStyle	Custom_FirstLevel;
		/// <summary>
		/// Style1 is the bold light-gray band used on header and label rows; Style2 is the
		/// text-only light-gray variant that AfterCollapse swaps in on even rows while their node
		/// is collapsed.
		/// </summary>
		private CellStyle	Custom_Style1;
		private CellStyle	Custom_Style2;

		/// <summary>
		/// LeftBlank_Style paints columns 0-1 of label rows white and bold, so the tree column
		/// stands apart from the gray label band to its right.
		/// </summary>
		private CellStyle	LeftBlank_Style;
		private CellStyle	MemoryUsageStyle;
		private CellStyle	SampleModeStyle;

		/// <summary>
		/// These styles carry the drop-down maps of the sampling-interval row (row 3); the hour map
		/// is fixed in the constructor, while the minute and second maps are replaced at runtime
		/// according to the sample mode.
		/// </summary>
		private CellStyle	SampleHourStyle;
		private CellStyle	SampleMinStyle;
		private CellStyle	SampleSecStyle;
		/// <summary>
		/// Style1's map offers 0 to 980 ms in 20 ms steps; Style2 starts at 40 ms and is chosen in
		/// fast mode when the rate is below one second, so zero cannot be picked there.
		/// </summary>
		private CellStyle	SampleMilliSecStyle1;
		private CellStyle	SampleMilliSecStyle2;

		/// <summary>
		/// Combo styles for the alarm baud rate (row 9, column 2) and the flash delay (row 11,
		/// column 2); their maps are filled in UpdateControls.
		/// </summary>
		private CellStyle	AlarmBaudRateStyle;
		private CellStyle	FlashDelayStyle;

		/// <summary>
		/// The start and end time cells of row 5 show an ellipsis button, and clicking it raises
		/// CellButtonClick, which opens the start-time and end/capacity dialogs.
		/// </summary>
		private CellStyle	StartTimeStyle;
		private CellStyle	EndTimeStyle;
		private CellStyle	PhoneNumberStyle;
		
		/// <summary>
		/// Plain framed editing style reused for free-text and numeric cells: channel descriptions,
		/// the first-call delay, the dial string, alarm checkboxes and calibration values.
		/// </summary>
		private CellStyle	EditBoxStyle;

		/// <summary>
		/// Shows the between-calls and after-backup delays of row 7 as minutes with two decimals;
		/// the logger stores seconds, so 150 s is shown as 2.50.
		/// </summary>
		private CellStyle	DialDelayStyle;

		// Flex grid cell styles, one for each channel (8)
		private CellStyle[]	EquationStyles;

		/// <summary>
		/// The per-channel style arrays are indexed by channel index and sized 8, so channel
		/// indices must stay below 8. Each channel has its own style so that hiding one channel's
		/// alarm value (Display None) leaves the other channels untouched.
		/// </summary>
		private CellStyle[] HighAlarmValueStyles = new CellStyle[8];

		/// <summary>
		/// Low-alarm counterpart of HighAlarmValueStyles, applied to column 5 of each channel's
		/// alarm-value row.
		/// </summary>
		private CellStyle[] LowAlarmValueStyles = new CellStyle[8];

		/// <summary>
		/// Style of the compensation-temperature cell (column 6) in each channel's alarm-value row;
		/// it is applied only when the channel has a compensating channel.
		/// </summary>
		private CellStyle[] CompTempStyles = new CellStyle[8];

		/// <summary>
		/// UpdateRealtime looks these up by the name "RealtimeStyle" plus the index and recolours
		/// their fore colour by alarm state, so the name given in the constructor must match that
		/// lookup.
		/// </summary>
		private CellStyle[] RealtimeStyles = new CellStyle[8];

		//******* Position data ******************************
		private ushort	Sample_Hour;
		/// <summary>
		/// Together with Sample_Hour, these hold the parts of the current interval as last split by
		/// UpdateSampleIntervalControls; AfterEdit replaces only the edited part and adds it to the
		/// cached others.
		/// </summary>
		private ushort	Sample_Min;
		private ushort	Sample_Sec;
		private ushort	Sample_MilliSec;
		//****************************************************

		/// <summary>
		/// Construct a default screen for SRP logger.
		/// </summary>
		public SRPSetupGUI2()
		{
			// InitializeComponent must run first because every style below is added to the
			// LoggerStatus style collection it creates.
			InitializeComponent();

			// Initialize FlexGrid styles
			Custom_Style1 = LoggerStatus.Styles.Add("Style1");
			// Style names in the collection must be unique, which is why the per-channel styles
			// below carry the channel index in their names.
			Custom_Style1.BackColor = Color.LightGray;
			Custom_Style1.Font = new Font (LoggerStatus.Font, FontStyle.Bold);			
			Custom_Style2   = LoggerStatus.Styles.Add("Style2");
			Custom_Style2.Display = DisplayEnum.TextOnly;
			Custom_Style2.BackColor = Color.LightGray;

			Custom_FirstLevel = LoggerStatus.Styles.Add("StyleFirstLevel");
			Custom_FirstLevel.Font = new Font(LoggerStatus.Font, FontStyle.Bold);
			Custom_FirstLevel.BackColor = Color.DarkGray;

			// Channel editing cell styles
			for (int i=0; i<8; i++)
			{
				// High alarm
				HighAlarmValueStyles[i] = LoggerStatus.Styles.Add(string.Format("HighAlarmValueStyle{0}", i));
				// Alarm thresholds are held as double and shown with five decimals; the Fillet
				// border marks the cell as editable, as on the other editing styles.
				HighAlarmValueStyles[i].TextAlign = TextAlignEnum.LeftCenter;
				HighAlarmValueStyles[i].DataType = typeof(double);
				HighAlarmValueStyles[i].Format = "F5";
				HighAlarmValueStyles[i].Border.Style = BorderStyleEnum.Fillet;

				// Low alarm
				LowAlarmValueStyles[i] = LoggerStatus.Styles.Add(string.Format("LowAlarmValueStyle{0}", i));
				LowAlarmValueStyles[i].TextAlign = TextAlignEnum.LeftCenter;
				LowAlarmValueStyles[i].DataType = typeof(double);
				LowAlarmValueStyles[i].Format = "F5";
				LowAlarmValueStyles[i].Border.Style = BorderStyleEnum.Fillet;

				// Compensation temperature
				CompTempStyles[i] = LoggerStatus.Styles.Add(string.Format("CompTempStyle{0}", i));
				CompTempStyles[i].TextAlign = TextAlignEnum.LeftCenter;
				CompTempStyles[i].DataType = typeof(double);
				CompTempStyles[i].Format = "F5";
				CompTempStyles[i].Border.Style = BorderStyleEnum.Fillet;
			}

			// White bold style for the tree columns 0-1 of label rows, matching the white
			// highlight AfterSelChange picks for those cells.
			LeftBlank_Style 	= LoggerStatus.Styles.Add("LeftBlank_Style");
			LeftBlank_Style.BackColor = Color.White;
			LeftBlank_Style.Font = new Font (LoggerStatus.Font, FontStyle.Bold);
			SampleModeStyle 	= LoggerStatus.Styles.Add("SampleModeStyle");
			// Typing the cell to the SampleMode enum lets AfterEdit cast the edited cell value
			// straight back to SampleMode.
			SampleModeStyle.DataType = typeof(SampleMode);
			SampleModeStyle.Border.Style = BorderStyleEnum.Fillet;
			SampleHourStyle 	= LoggerStatus.Styles.Add("SampleHourStyle");
			// The interval part cells are typed ushort so AfterEdit can cast an edited value
			// straight into the cached ushort fields.
			SampleHourStyle.DataType = typeof(ushort);
			SampleHourStyle.Border.Style = BorderStyleEnum.Fillet;
			SampleMinStyle 	= LoggerStatus.Styles.Add("SampleMinStyle");
			SampleMinStyle.DataType = typeof(ushort);
			SampleMinStyle.Border.Style = BorderStyleEnum.Fillet;
			SampleSecStyle 	= LoggerStatus.Styles.Add("SampleSecStyle");
			SampleSecStyle.DataType = typeof(ushort);
			SampleSecStyle.Border.Style = BorderStyleEnum.Fillet;
			SampleMilliSecStyle1 	= LoggerStatus.Styles.Add("SampleMilliSecStyle1");
			SampleMilliSecStyle1.DataType = typeof(ushort);
			SampleMilliSecStyle1.Border.Style = BorderStyleEnum.Fillet;
			SampleMilliSecStyle2 	= LoggerStatus.Styles.Add("SampleMilliSecStyle2");
			SampleMilliSecStyle2.DataType = typeof(ushort);
			SampleMilliSecStyle2.Border.Style = BorderStyleEnum.Fillet;
			DialDelayStyle		= LoggerStatus.Styles.Add("DialDelayStyle");
			// The dial delays are edited as float minutes; AfterEdit casts the cell to float and
			// multiplies it by 60 to store whole seconds.
			DialDelayStyle.DataType = typeof(float);
			DialDelayStyle.Format = "F2";
			DialDelayStyle.Border.Style = BorderStyleEnum.Fillet;
				
			// hours, minutes, seconds, milliseconds
			ListDictionary SampleHourMap = new ListDictionary();
			// The hour choices run from 0 through 8.
			for (int i = 0; i < 9; i++)
				SampleHourMap.Add(i, string.Format("{0}", i));
			SampleHourStyle.DataMap = SampleHourMap;

			ListDictionary SampleMilliMap1 = new ListDictionary();
			// Keys are i*20, so i=0 gives 0 and i=49 gives 980; each key maps to its own number as
			// display text.
			for (int i = 0; i < 50; i++)
				SampleMilliMap1.Add(i*20, string.Format("{0}  ", i*20));
			SampleMilliSecStyle1.DataMap = SampleMilliMap1;

			ListDictionary SampleMilliMap2 = new ListDictionary();
			// Starting at i=2 leaves out 0 and 20, so the list runs 40 to 980, in line with the
			// 0.04 s minimum that AfterEdit enforces in fast mode.
			for (int i = 2; i < 50; i++)
				SampleMilliMap2.Add(i*20, string.Format("{0}  ", i*20));
			SampleMilliSecStyle2.DataMap = SampleMilliMap2;

			AlarmBaudRateStyle 	= LoggerStatus.Styles.Add("AlarmBaudRateStyle");
			// The baud-rate cell holds an SRPBaudRate value; AfterEdit casts it back and replaces
			// NA with Baud1200.
			AlarmBaudRateStyle.DataType = typeof(SRPBaudRate);
			AlarmBaudRateStyle.Border.Style = BorderStyleEnum.Fillet;
			FlashDelayStyle 	= LoggerStatus.Styles.Add("FlashDelayStyle");
			// The flash-delay cell holds an int; the map built in UpdateControls offers 1 to 255,
			// and AfterEdit also clamps the value to 0..255.
			FlashDelayStyle.DataType = typeof(int);
			FlashDelayStyle.Border.Style = BorderStyleEnum.Fillet;
			MemoryUsageStyle	= LoggerStatus.Styles.Add("MemoryUsageStyle");
			// The memory-usage cell holds a MemoryUsage value (SWF or FIFO) that AfterEdit casts
			// back to set IsStopWhenFullMode.
			MemoryUsageStyle.DataType = typeof(MemoryUsage);
			MemoryUsageStyle.Border.Style = BorderStyleEnum.Fillet;
			MemoryUsageStyle.Margins.Top = 2;
			MemoryUsageStyle.Margins.Bottom = 2;
			MemoryUsageStyle.Margins.Left = 2;
			MemoryUsageStyle.Margins.Right = 2;
			EditBoxStyle	= LoggerStatus.Styles.Add("EditBoxStyle");
			EditBoxStyle.Border.Style = BorderStyleEnum.Fillet;
			PhoneNumberStyle = LoggerStatus.Styles.Add("PhoneNumberStyle");
			PhoneNumberStyle.DataType = typeof(string);
			// A ComboList of "..." makes the grid draw an ellipsis button instead of a drop-down.
			PhoneNumberStyle.ComboList = "...";
			PhoneNumberStyle.Border.Style = BorderStyleEnum.Fillet;
			StartTimeStyle = LoggerStatus.Styles.Add("StartTimeStyle");
			StartTimeStyle.DataType = typeof(string);
			StartTimeStyle.ComboList = "...";
			StartTimeStyle.Border.Style = BorderStyleEnum.Fillet;
			EndTimeStyle = LoggerStatus.Styles.Add("EndTimeStyle");
			EndTimeStyle.DataType = typeof(string);
			EndTimeStyle.ComboList = "...";
			EndTimeStyle.Border.Style = BorderStyleEnum.Fillet;

			// Styles for equation and realtime
			EquationStyles 	= new CellStyle[8];
			// Equation cells are typed ushort because the available-equation map keys are compared
			// as ushort when the cell value is matched to a map entry.
			for (int i = 0; i < 8; i++)
			{
				EquationStyles[i] = LoggerStatus.Styles.Add(string.Format("EquationStyle{0}", i));
				EquationStyles[i].DataType = typeof(ushort);
				EquationStyles[i].Border.Style = BorderStyleEnum.Fillet;
				// Each realtime style starts as regular black text; UpdateRealtime later turns it
				// red or blue for high or low alarm conditions.
				RealtimeStyles[i] = LoggerStatus.Styles.Add("RealtimeStyle" + i.ToString());
				RealtimeStyles[i].Font = new Font(LoggerStatus.Font, FontStyle.Regular);
				RealtimeStyles[i].ForeColor = Color.Black;
			}

		}

		/// <summary>
		/// Construct a screen based on a TRLogger object
		/// </summary>
		/// <param name="argSRPLogger">An existing reference to the TR logger object</param>
		public SRPSetupGUI2(SRPLogger argSRPLogger) 
			: this()
		{
			// store a reference to the SRP logger object
			lg = argSRPLogger;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer-owned components are released only on an explicit dispose, not on
			// finalization.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);

			// Runs after the base dispose so the logger is told the setup screen is gone even once
			// the control is torn down.
			lg.SetupGUIClosed();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the grid docked to fill the control and the button group docked at the bottom,
		/// and connects the grid, button, resize and help events to the handlers below.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.LoggerStatus = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupButtons = new System.Windows.Forms.GroupBox();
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
			this.LoggerStatus.ScrollTrack = false;
			this.LoggerStatus.Size = new System.Drawing.Size(616, 168);
			this.LoggerStatus.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Normal{Font:Microsoft Sans Serif, 8.25pt;}\tFixed{BackColor:Control;ForeColor:Cont" +
				"rolText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:" +
				"HighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{Back" +
				"Color:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both" +
				";}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDark" +
				"Dark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubto" +
				"tal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkD" +
				"ark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubto" +
				"tal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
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
			this.groupButtons.Controls.Add(this.buttonCancel);
			this.groupButtons.Controls.Add(this.buttonApply);
			this.groupButtons.Controls.Add(this.buttonOK);
			this.groupButtons.Controls.Add(this.buttonHelp);
			this.groupButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupButtons.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupButtons.Location = new System.Drawing.Point(0, 168);
			this.groupButtons.Name = "groupButtons";
			this.groupButtons.Size = new System.Drawing.Size(616, 48);
			this.groupButtons.TabIndex = 1;
			this.groupButtons.TabStop = false;
			this.groupButtons.Resize += new System.EventHandler(this.groupButtons_Resize);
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
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SRPSetupGUI2_HelpRequested);
			((System.ComponentModel.ISupportInitialize)(this.LoggerStatus)).EndInit();
			this.groupButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
#endregion
		/// <summary>
		/// Rewrites the end-time cell of row 5 (columns 5 to last) from the memory mode, block
		/// count, sample rate and active channel count; it is called after any edit that changes
		/// one of these.
		/// </summary>
		private void UpdateEndTimeCell()
		{
			try
			{
				// Update the end time field
				CellRange cr = LoggerStatus.GetCellRange(5, 5, 5, LoggerStatus.Cols.Count - 1);
				// In stop-when-full mode the cell shows an absolute end date.
				if (lg.IsStopWhenFullMode)
				{
					cr.Style = EndTimeStyle;

					// With no active channels nothing is recorded, so the end is shown as 0.1 s
					// after the start.
					if (lg.NumberOfActiveChannels == 0)
					{
						DateTime now;
						now = lg.TimeDelayStart;
						now = now.AddSeconds(0.1);
						cr.Data = now.ToString();
					}
					else
					{
						// Only on channel, that's first block every 500 samples
						// Each block is uint
						DateTime endTime;
						endTime = lg.TimeDelayStart;
						// Worked example: 4 blocks, a 10 s rate and 2 active channels give
						// 4*500*10/2 = 10000 s, so the end is about 2.8 hours after the start.
						endTime = endTime.AddSeconds((double)lg.m_NumBlocks*(uint)500*lg.SampleRate/(double)lg.NumberOfActiveChannels);
						// If the product is zero, for example with zero blocks, 0.5 s is added so
						// the end is never shown equal to the start.
						if (endTime == lg.TimeDelayStart)
						{
							endTime = endTime.AddSeconds(0.5);
							cr.Data = endTime.ToString();
						}
						else
						{
							cr.Data = endTime.ToString();
						}
					}
				}
				else
				{
					// In FIFO mode the cell shows a duration instead of a date: the same seconds
					// count, formatted by Second2DateTimeString.
					double seconds;
					if (lg.NumberOfActiveChannels == 0)
						seconds = 0;
					else
						seconds = (double)lg.m_NumBlocks*(uint)500*lg.SampleRate/(double)lg.NumberOfActiveChannels;
					cr.Style = EndTimeStyle;
					// The (long) cast drops fractional seconds; for example 2 blocks at 0.04 s on
					// one channel gives exactly 40 s.
					cr.Data = lg.Second2DateTimeString((long)seconds);
					// The leading space is added after formatting, so the text starts one
					// character in from the cell border.
					cr.Data = " " + cr.Data;
				}
			}
			catch(Exception except)
			{
				// As in most methods here, errors are shown through the preferences prompt with
				// the logger name rather than thrown to the caller.
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName + " UpdateEndTimeCell",
					except.Message, OutputKey.Exception);
			}
		}

		/// <summary>
		/// Update alarm.
		/// </summary>
		/// <param name="ch"></param>
		public void UpdateAlarm(int ch)
		{
			// Copies channel ch's high and low engineering alarm values into its alarm-value row,
			// ch*6+3+ChannelRowStart, columns 3 and 5; with channels starting at row 10, channel 2
			// writes row 25.
			try
			{
				CellRange cr;
				// Update high alarm
				cr = LoggerStatus.GetCellRange(ch*6+3+ChannelRowStart, 3, ch*6+3+ChannelRowStart, 3);
				cr.Data = lg.Channels[ch].ChannelAlarm.HighAlarmEng;
				// Update low alarm
				cr = LoggerStatus.GetCellRange(ch*6+3+ChannelRowStart, 5, ch*6+3+ChannelRowStart, 5);
				cr.Data = lg.Channels[ch].ChannelAlarm.LowAlarmEng;

				// Should be no cell editing when this function is called -> no endedit
				LoggerStatus.Refresh();
			}
			catch(Exception except)
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName + " UpdateAlarm", 
					except.Message, OutputKey.Exception);
			}
		}

		/// <summary>
		/// Update the screen to show realtime engineering values.
		/// </summary>
		public void UpdateRealtime()
		{
			// Avoid cross thread error
			// Check InvokeRequired before calling Invoke

			try
			{
				// When called from a non-UI thread, the method queues itself with BeginInvoke and
				// returns at once, so the grid is updated later on the UI thread.
				if (InvokeRequired && InvokeRequired)		//second check for non-Windows.Forms objects
				{
					UpdateRealtimeDelegate d =new UpdateRealtimeDelegate (UpdateRealtime);
					BeginInvoke(d,  new object[] {});
					return;
				}

				// Channel i's realtime reading sits in columns 4-5 of row i*6+1+ChannelRowStart;
				// channel 0 with a start of 10 is row 11.
				for (int i = 0; i < lg.Channels.Count; ++i)
				{
					int row = i*6+1+ChannelRowStart;
					// A row outside the grid, for example before UpdateControls has added the
					// channel rows, is reported and skipped rather than indexed.
					if (row < 0 || row >= LoggerStatus.Rows.Count)
					{
						Preferences.PrefsSingleton.PromptMsg(lg.LoggerName + " UpdateRealtime",
							"Invalid row index occurs! :  " + (row).ToString(), OutputKey.Exception);
						continue;
					}

					CellRange cr = LoggerStatus.GetCellRange(row, 4, i*6+1+ChannelRowStart, 5);
					CellStyle cs = LoggerStatus.Styles["RealtimeStyle" + i.ToString()];

					// High makes the text red, Low blue and Normal black; any other condition
					// keeps the last colour. AfterSelChange copies this colour into the highlight
					// so a selected reading keeps its alarm colour.
					AlarmConditionKey acKey = lg.GetAlarmCondition(i);
					if (cs != null)
					{
						if (acKey == AlarmConditionKey.High)
						{
							cs.ForeColor = Color.Red;
						}
						else if (acKey == AlarmConditionKey.Low)
						{
							cs.ForeColor = Color.Blue;
						}
						else if (acKey == AlarmConditionKey.Normal)
						{
							cs.ForeColor = Color.Black;
						}
					}
					cr.Data = lg.Channels[i].EngString;
				}
			}
			catch(Exception except)
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName + " UpdateRealtime",
					except.Message, OutputKey.Exception);
			}
		}

		/// <summary>
		/// Splits lg.SampleRate (seconds) into hour, minute, second and millisecond parts, writes
		/// them into row 3 columns 3-6 and caches them in the Sample_* fields. Call it after any
		/// change of rate or mode so the cells and the cached parts agree.
		/// </summary>
		private void UpdateSampleIntervalControls()
		{
			try
			{
				// We need to update sample interval for the edit controls...
				CellRange cr = new CellRange();

				cr = LoggerStatus.GetCellRange(3, 6, 3, 6);

				// Need to convert from uint to hours, minutes, seconds (format differently based on normal/fast mode)
				if (lg.IsFastSampleMode)
					// Single channel 50 samples/sec max. Samples interval .04s to .02s
				{
					// In fast mode the hour part is always zero and the hour cell shows "0".
					Sample_Hour = 0;

					LoggerStatus[3, 2] = SampleMode.Fast;
					LoggerStatus[3, 3] = "0";

					float sampleRate = (float)lg.SampleRate;
					// Rates from 1 s to under 60 s keep the whole seconds and move the fraction
					// into milliseconds; 2.5 gives 0 min, 2 s and 500 ms.
					if (sampleRate >= 1)
					{
						if(sampleRate < 60)
						{
							LoggerStatus[3, 4] = "0 ";
							Sample_Min = 0;
							LoggerStatus[3, 5] = string.Format("{0}  ", (int)sampleRate);
							Sample_Sec = (ushort)sampleRate;
							long halfSec = (long)sampleRate;
							float temp = sampleRate - halfSec;
							temp *= 1000;
							// Convert.ToUInt16 rounds to the nearest value, so a float error such
							// as 499.99 ms becomes 500, where a plain cast would give 499.
							Sample_MilliSec = Convert.ToUInt16(temp);
							LoggerStatus[3, 6] = string.Format("{0}   ", Sample_MilliSec);
						}
						else		// > 1 min, millisecond option will not go here. So miltsec=0
						{
							// Rates of a minute or more split into minutes and seconds; 90 gives 1
							// min 30 s. The (ushort) casts here truncate rather than round.
							float miliSec = (int)sampleRate;
							miliSec = sampleRate - miliSec;
							miliSec *= 1000;
							Sample_MilliSec = (ushort)miliSec;
							LoggerStatus[3, 6] = string.Format("{0}   ", Sample_MilliSec);
							Sample_Min = (ushort)(sampleRate/60);
							LoggerStatus[3, 4] = string.Format("{0} ", Sample_Min);
							Sample_Sec = (ushort)((int)sampleRate%60);
							LoggerStatus[3, 5] = string.Format("{0}  ", Sample_Sec);
						}
					}
					else
					{
						// Below one second the whole rate goes into milliseconds; 0.04 s gives 40
						// ms, and the minute and second cells show zero.
						Sample_Sec = 0;
						Sample_Min = 0;
						sampleRate = sampleRate * 1000;
						LoggerStatus[3, 4] = "0 ";
						LoggerStatus[3, 5] = "0  ";
						Sample_MilliSec = Convert.ToUInt16(sampleRate);
						LoggerStatus[3, 6] = string.Format("{0}   ", Sample_MilliSec);
					}
				}
				else		// Normal sampling rate 8s to 4min
				{
					// Normal mode works in whole seconds; 3725 gives 1 h, then 3725 % 3600 = 125
					// gives 2 min, then 125 % 60 = 5 s, with 0 ms.
					LoggerStatus[3, 2] = SampleMode.Normal;

					float sampleRate = (float)lg.SampleRate;

					long l = (long)sampleRate/(3600);
					Sample_Hour = (ushort)l;
					LoggerStatus[3, 3] = string.Format("{0}", l);

					l = ((long)sampleRate)%3600;
					// The trailing padding (one space for minutes, two for seconds) matches the
					// display text of the minute and second maps, so written text and map entries
					// look the same.
					LoggerStatus[3, 4] = string.Format("{0} ", l/60);
					Sample_Min = (ushort)(l/60);
					l = l%60;
					LoggerStatus[3, 5] = string.Format("{0}  ", l);
					Sample_Sec = (ushort)l;
					Sample_MilliSec = 0;
					LoggerStatus[3, 6] = "0   ";

					// Seconds in steps of 4; below 64 s the smallest choice is 8
					ListDictionary SampleSecondMap = new ListDictionary();
					// The second choices step by 4; at a rate of 64 or more they run 0, 4 ... 56,
					// and below that 8, 12 ... 56. The style is then put back on cell (3,5) so the
					// new map is used.
					int i = (lg.SampleRate >= 64) ? 0 : 8;
					for (; i < 60; i += 4)
					{
						SampleSecondMap.Add(i, string.Format("{0}  ", i));			//hack, pad number
					}
					SampleSecStyle.DataMap = SampleSecondMap;
					// Have to reset the second cell
					cr = LoggerStatus.GetCellRange(3, 5);
					cr.Style = SampleSecStyle;
				}
			}
			catch(Exception except)
			{
				// The message tag differs from the method name, so the prompt shows
				// "UpdateSampleInterval".
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName + " UpdateSampleInterval", 
					except.Message, OutputKey.Exception);
			}
		}

		/// <summary>
		/// Create/update interal controls based on the attached logger.
		/// </summary>
		public void UpdateControls(bool fresh)
		{
			// With fresh true, the method builds the whole tree from an empty grid by adding rows.
			// With fresh false, it walks the same rows in the same order with row += 1 and
			// rewrites only values and edit flags. Both paths must therefore add or step over
			// exactly the same rows, or every later row index shifts.
			try
			{
				// When called from a non-UI thread, the method queues itself with BeginInvoke,
				// passing fresh along, and returns.
				if (InvokeRequired && InvokeRequired)		//second check for non-Windows.Forms objects
				{
					UpdateControlDelegate d =new UpdateControlDelegate (UpdateControls);
					BeginInvoke(d,  fresh);
					return;
				}

				// This is a starting value only; the real first channel row is set after the fixed
				// rows, at 10 or 12 depending on firmware.
				ChannelRowStart = 10;		//hack, update-2.3
				ChtypeCaption = SRPLogger.RM.GetString("ChannelType", SRPLogger.CI);
				EquationCaption = SRPLogger.RM.GetString("ChannelEquation", SRPLogger.CI);

				// The tool-tip preference is read here and read again on every mouse move, so a
				// change takes effect without a rebuild.
				ToolTipOn = Preferences.PrefsSingleton.ToolTips;

				for (int i = 0; i < lg.Channels.Count; i++)
				{
					ListDictionary equationListDictionary = new ListDictionary();
					// On a true return the fetched list replaces the channel's
					// AvailableEquationList; otherwise the channel keeps the list it already had.
					bool fail = lg.RetrieveAvailableEquationsFromDB(i, ref equationListDictionary);
					if (fail)
						lg.Channels[i].AvailableEquationList = equationListDictionary;
				}

				// Map appropriate data to strings
				ListDictionary SampleModeMap 	= new ListDictionary();
				// The maps are rebuilt on every call, so their texts follow the current resource
				// culture SRPLogger.CI.
				SampleModeMap.Add(SampleMode.Normal, SRPLogger.RM.GetString("NormalSample", SRPLogger.CI));
				SampleModeMap.Add(SampleMode.Fast, SRPLogger.RM.GetString("FastSample", SRPLogger.CI));
				SampleModeStyle.DataMap 		= SampleModeMap;
				ListDictionary MemoryUsageMap	= new ListDictionary();
				MemoryUsageMap.Add(MemoryUsage.SWF, SRPLogger.RM.GetString("StopWhenFull", SRPLogger.CI));
				MemoryUsageMap.Add(MemoryUsage.FIFO, SRPLogger.RM.GetString("FIFO", SRPLogger.CI));
				MemoryUsageStyle.DataMap 		= MemoryUsageMap;

				ListDictionary AlarmBaudMap 	= new ListDictionary();
				// Each baud enum value maps to its rate as text; NA has no entry, which is why an
				// NA value is shown as an empty cell.
				AlarmBaudMap.Add(SRPBaudRate.Baud1200, "1200");
				AlarmBaudMap.Add(SRPBaudRate.Baud2400, "2400");
				AlarmBaudMap.Add(SRPBaudRate.Baud4800, "4800");
				AlarmBaudMap.Add(SRPBaudRate.Baud9600, "9600");
				AlarmBaudMap.Add(SRPBaudRate.Baud14400, "14400");
				AlarmBaudMap.Add(SRPBaudRate.Baud19200, "19200");
				AlarmBaudMap.Add(SRPBaudRate.Baud28800, "28800");
				AlarmBaudMap.Add(SRPBaudRate.Baud57600, "57600");
				AlarmBaudRateStyle.DataMap 		= AlarmBaudMap;

				int row = 0;		//row index for adding new rows
				int lvl = 0;		// level index for tree node
				ListDictionary t2 = new ListDictionary();
				// Flash delay choices are 1 through 255.
				for (int data = 1; data < 256; data++)
					t2.Add(data, string.Format("{0}", data));
				FlashDelayStyle.DataMap = t2;

				if (fresh)
				{
					// With no fixed rows or columns, the tree sits in ordinary column 0 and every
					// row, the header included, can carry data and styles.
					LoggerStatus.Rows.Fixed = 0;
					LoggerStatus.Cols.Fixed = 0;

					LoggerStatus.Styles.Fixed.TextAlign = TextAlignEnum.LeftCenter;
					LoggerStatus.Styles.Normal.Border.Style = BorderStyleEnum.None;
					LoggerStatus.Tree.Style = TreeStyleFlags.Symbols | TreeStyleFlags.Lines | TreeStyleFlags.Leaf;
					LoggerStatus.Styles.Normal.TextAlign = TextAlignEnum.LeftCenter;
					// Merging is switched on per row below; a label written across a range such as
					// (row, 2, row, 3) puts the same text in each cell so the grid draws it as
					// one.
					LoggerStatus.AllowMerging = AllowMergingEnum.RestrictCols;
					LoggerStatus.Tree.Column = 0;

					// The number of columns on the first section is 8, which determines width of overall table
					LoggerStatus.Rows.Count = 1;
					// Eight columns set the grid's width; each starts at one eighth of the control
					// width and LoggerStatus_Resize splits the width again later.
					LoggerStatus.Cols.Count = 8;
					for (int i = 0; i < LoggerStatus.Cols.Count; i++)
					{
						LoggerStatus.Cols[i].Width = this.Width / LoggerStatus.Cols.Count;
					}
					// highlight color on leaf node selected

					LoggerStatus.Styles.Highlight.ForeColor = Color.Black;
					LoggerStatus.Styles.Highlight.BackColor = Color.DarkGray;

					//======= Now the grid is empty. It's time to input software version and main logger info
					LoggerStatus.Rows[0].AllowMerging = true;
					LoggerStatus.Rows[0].AllowEditing = false ;
				}

				// Row 0 shows the description and serial number across columns 0-5 and the
				// firmware version across the last two columns.
				CellRange cr1 = LoggerStatus.GetCellRange(0, 0, 0, LoggerStatus.Cols.Count - 3);
				cr1.Data = lg.LoggerDescription + " ( " + lg.SerialNumber + " )";
				cr1 = LoggerStatus.GetCellRange(0, LoggerStatus.Cols.Count - 2, 0, LoggerStatus.Cols.Count - 1);

				cr1.Data = SRPLogger.RM.GetString("Firmware", SRPLogger.CI) + " "
					+ string.Format("{0}", lg.VersionDouble);


				if (fresh)
				{
					LoggerStatus.Rows[row].IsNode = true;
					LoggerStatus.Rows[row].Node.Level = lvl;
					cr1 = LoggerStatus.GetCellRange(row, 0, row, LoggerStatus.Cols.Count-1);
					// Row 0 is the level-0 root in bold dark gray.
					cr1.Style = cr1.Style = Custom_FirstLevel;
				}
				lvl++;
			
				// ========= Status =========
				if (fresh)
				{
					// Row 1 (Status) is the level-1 node under which the fixed setting sections
					// hang; it is added collapsed and expanded at the end of a fresh build.
					row = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();

					LoggerStatus.Rows[row].AllowMerging = true;
					LoggerStatus.Rows[row].AllowEditing = false ;
				}
				else
				{
					row += 1;		//Hack, update2.3
				}

				LoggerStatus[row, 0] = string.Format("{0}:", SRPLogger.RM.GetString("Status", SRPLogger.CI));
				
				if (fresh)
				{
					cr1  = LoggerStatus.GetCellRange(row, 0, row, LoggerStatus.Cols.Count - 1);
					cr1.Style 	= Custom_Style1;

					LoggerStatus.Rows[row].IsNode = true;
					LoggerStatus.Rows[row].Node.Level = lvl;
					LoggerStatus.Rows[row].Node.Expanded = false;
				}
				lvl++;

				// ========= Sample Interval =========

				// Description cell
				if (fresh)
				{
					// Row 2 is the sampling-interval header node at level 2; it holds the
					// SampleMode label in column 2 and the Hour..Millisecond labels in columns
					// 3-6.
					row = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();
					LoggerStatus.Rows[row].AllowMerging = true;
					LoggerStatus.Rows[row].AllowEditing = false ;
					LoggerStatus.Rows[row].IsNode = true;
					LoggerStatus.Rows[row].Node.Level = lvl;
				}
				else
				{
					row += 1;		//Hack, update 2.3
				}

				cr1 = LoggerStatus.GetCellRange(row, 0, row, 1);
				cr1.Data = string.Format("{0} {1}", SRPLogger.RM.GetString("Sampling", SRPLogger.CI),
					SRPLogger.RM.GetString("SampleInterval", SRPLogger.CI));

				if (fresh)
				{
					LoggerStatus.Rows[row].Node.Expanded = false;
					LoggerStatus[row, 3] =  string.Format("{0}", SRPLogger.RM.GetString("Hour", SRPLogger.CI));
					LoggerStatus[row, 4] =  string.Format("{0}", SRPLogger.RM.GetString("Minute", SRPLogger.CI));
					LoggerStatus[row, 5] =  string.Format("{0}", SRPLogger.RM.GetString("Second", SRPLogger.CI));
					LoggerStatus[row, 6] =  string.Format("{0}", SRPLogger.RM.GetString("Millisecond", SRPLogger.CI));

					LoggerStatus[row, 2] =  string.Format("{0}", SRPLogger.RM.GetString("SampleMode", SRPLogger.CI));
					cr1 = LoggerStatus.GetCellRange(row, 0, row, 1);
					cr1.Style = LeftBlank_Style;
					cr1 = LoggerStatus.GetCellRange(row, 1, row, LoggerStatus.Cols.Count - 1);
					cr1.Style = Custom_Style1;
				}

				// Editing cell of sample interval
				if (fresh)
				{
					// Row 3 holds the editable sampling cells: mode in column 2, then hour,
					// minute, second and millisecond in columns 3-6.
					row = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();
					cr1 = LoggerStatus.GetCellRange(row, 2);
					cr1.Style = SampleModeStyle;
					LoggerStatus.Rows[row].AllowEditing = true;

					cr1 = LoggerStatus.GetCellRange(row, 3);
					cr1.Style = SampleHourStyle;
					cr1 = LoggerStatus.GetCellRange(row, 4);
					cr1.Style = SampleMinStyle;
					cr1 = LoggerStatus.GetCellRange(row, 5);
					cr1.Style = SampleSecStyle;
					cr1 = LoggerStatus.GetCellRange(row, 6);
					cr1.Style = SampleMilliSecStyle1;
				}
				else
				{
					row += 1;		//Hack, 2.3
				}
				// Needed for initialization
				UpdateSampleIntervalControls();
				// The level is reset to 2 so the memory, alarm and flashing headers are siblings
				// of the sampling header under Status.
				lvl = 2;

				// ========= Memory =========
				if (fresh)
				{
					// Row 4 is the memory header, with labels for usage (column 2), start (3-4)
					// and end/capacity (5-6).
					row = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();
					LoggerStatus.Rows[row].AllowEditing = false ;
					LoggerStatus.Rows[row].IsNode = true;
					LoggerStatus.Rows[row].Node.Level = lvl;
					LoggerStatus.Rows[row].Node.Expanded = false;
					LoggerStatus.Rows[row].AllowMerging = true;

					cr1 = LoggerStatus.GetCellRange(row, 0, row, 1);
					cr1.Data = SRPLogger.RM.GetString("Memory", SRPLogger.CI);
					cr1 = LoggerStatus.GetCellRange(row, 3, row, 4);
					cr1.Data = SRPLogger.RM.GetString("LoggerStart", SRPLogger.CI);
					cr1 = LoggerStatus.GetCellRange(row, 5, row, 6);
					cr1.Data = SRPLogger.RM.GetString("LoggerEndCapacity", SRPLogger.CI);
					LoggerStatus[row, 2] = SRPLogger.RM.GetString("MemoryUsage", SRPLogger.CI);
					LoggerStatus.Rows[row].AllowEditing = false ;

					cr1 = LoggerStatus.GetCellRange(row, 1, row, LoggerStatus.Cols.Count-1);
					//hack, update2.3
					cr1.Style = cr1.Style = Custom_Style1;
					cr1 = LoggerStatus.GetCellRange(row, 0, row, 1);
					cr1.Style = LeftBlank_Style;
				}
				else
				{
					row += 1;		//Hack, 2.3
				}

				// Editing component
				if (fresh)
				{
					// Row 5 holds the memory-usage combo in column 2, the start time across 3-4
					// and the end time across 5 to the last column.
					row = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();
					LoggerStatus.Rows[row].AllowMerging = true ;
					cr1 = LoggerStatus.GetCellRange(row, 2);
					cr1.Style = MemoryUsageStyle;
				}
				else
				{
					row += 1;		//Hack, 2.3
					cr1 = LoggerStatus.GetCellRange(row, 2);
				}
				// In the refresh path cr1 is set to column 2 just above, so both paths write the
				// memory mode to the same cell.
				if (lg.IsStopWhenFullMode)
					cr1.Data = MemoryUsage.SWF;
				else
					cr1.Data = MemoryUsage.FIFO;

				cr1 = LoggerStatus.GetCellRange(row, 3, row, 4);
				cr1.Style  = StartTimeStyle;
				cr1.Data   =  lg.TimeDelayStart.ToString();
				

				cr1 = LoggerStatus.GetCellRange(row, 5, row, LoggerStatus.Cols.Count - 1);
				cr1.Style  = EndTimeStyle;
				// UpdateEndTimeCell fills the end/capacity range set up on the line before.
				UpdateEndTimeCell();		// hack, gaps

				// Alarm row
				lvl = 2;
				// Row 6 is the alarm header; its column-0 checkbox shows LoggerAlarm.IsEnabled,
				// and its labels name the three dial-out delays.
				if (fresh)
				{
					row = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();
					LoggerStatus.Rows[row].IsNode = true;
					LoggerStatus.Rows[row].Node.Level = lvl;
					LoggerStatus.Rows[row].Node.Expanded = false;
					LoggerStatus.Rows[row].AllowMerging = true;
				}
				else
				{
					row += 1;		//Hack, 2.3
				}

				// Alarm
				cr1 = LoggerStatus.GetCellRange(row, 0, row, 1);
				cr1.Data = SRPLogger.RM.GetString("Alarm", SRPLogger.CI);
				if (lg.LoggerAlarm.IsEnabled)
					LoggerStatus.SetCellCheck(row, 0, CheckEnum.Checked);
				else
					LoggerStatus.SetCellCheck(row, 0, CheckEnum.Unchecked);

				// ========= Alarm settings =========
				cr1 = LoggerStatus.GetCellRange(row, 2, row, 3);

				cr1.Data    =  SRPLogger.RM.GetString("AlarmDialoutDelayBeforeFirstCalls", SRPLogger.CI);
				cr1 = LoggerStatus.GetCellRange(row, 4, row, 5);

				cr1.Data    =  SRPLogger.RM.GetString("AlarmDialoutDelayBetweenCalls", SRPLogger.CI);
				cr1 = LoggerStatus.GetCellRange(row, 6, row, 7);

				cr1.Data    =  SRPLogger.RM.GetString("AlarmDialoutDelayAfterBackup", SRPLogger.CI);
				cr1 = LoggerStatus.GetCellRange(row, 1, row, LoggerStatus.Cols.Count - 1);
				cr1.Style 	= cr1.Style = Custom_Style1;

				cr1 = LoggerStatus.GetCellRange(row, 0, row, 1);
				cr1.Style = LeftBlank_Style;

				// The header stays read-only in fast mode, so the alarm checkbox cannot be ticked
				// there; BeforeEdit also limits this row to column 0.
				LoggerStatus.Rows[row].AllowEditing = (!lg.IsFastSampleMode) ? true : false ;

				// Editing component
				if (fresh)
				{
					// Row 7 holds the three delays in columns 2, 4 and 6, each followed by a unit
					// label.
					row = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();
					LoggerStatus.Rows[row].AllowMerging = false;
					cr1 = LoggerStatus.GetCellRange(row, 2, row, 2);
					cr1.Style = EditBoxStyle;
				}
				else
				{
					row += 1;		//Hack, 2.3
				}

				// First call delay
				LoggerStatus[row, 2] = lg.LoggerAlarm.DelayBeforeFirstCalls;
				if (lg.LoggerAlarm.DelayBeforeFirstCalls > 1)
					LoggerStatus[row, 3] = SRPLogger.RM.GetString("Seconds", SRPLogger.CI);
				else
					LoggerStatus[row, 3] = SRPLogger.RM.GetString("Second", SRPLogger.CI);

				// The other two delays are stored in seconds and shown in minutes; 150 s shows 2.5
				// with "Minutes", and 90 s shows 1.5 with "Minute" because (int)1.5 is 1.
				LoggerStatus[row, 4] = (float)lg.LoggerAlarm.DelayBetweenCalls/60;
				cr1  = LoggerStatus.GetCellRange(row, 4, row, 4);
				cr1.Style = DialDelayStyle;

				if ((int)((float)lg.LoggerAlarm.DelayBetweenCalls/60) > 1)
					LoggerStatus[row, 5] = SRPLogger.RM.GetString("Minutes", SRPLogger.CI);
				else
					LoggerStatus[row, 5] = SRPLogger.RM.GetString("Minute", SRPLogger.CI);

				LoggerStatus[row, 6] = (float)lg.LoggerAlarm.DelayAfterBackup/60;
				cr1  = LoggerStatus.GetCellRange(row, 6, row, 6);
				cr1.Style = DialDelayStyle;
				if ((int)((float)lg.LoggerAlarm.DelayAfterBackup/60) > 1)
					LoggerStatus[row, 7] = SRPLogger.RM.GetString("Minutes", SRPLogger.CI);
				else
					LoggerStatus[row, 7] = SRPLogger.RM.GetString("Minute", SRPLogger.CI);

				// Second block
				if (fresh)
				{
					// Row 8 holds the labels for baud rate (column 2) and dial-out string (columns
					// 3-4).
					row = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();
					LoggerStatus.Rows[row].AllowMerging = true;
					LoggerStatus.Rows[row].AllowEditing = false ;
				}
				else
				{
					row += 1;		//Hack, 2.3
				}

				LoggerStatus[row, 2] =  SRPLogger.RM.GetString("BaudRate", SRPLogger.CI);

				cr1 = LoggerStatus.GetCellRange(row, 3, row, 4);

				cr1.Data = SRPLogger.RM.GetString("AlarmDialoutString", SRPLogger.CI);

				cr1 = LoggerStatus.GetCellRange(row, 1, row, LoggerStatus.Cols.Count - 1);
				cr1.Style 	= cr1.Style = Custom_Style1;
				cr1 = LoggerStatus.GetCellRange(row, 0, row, 1);
				cr1.Style = LeftBlank_Style;

				// Editing cell of alarm baudrate and dialstring
				if (fresh)
				{
					// Row 9 holds the baud combo in column 2 and the dial string from column 3 to
					// the last column.
					row = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();
					LoggerStatus.Rows[row].AllowMerging = true;
					cr1 = LoggerStatus.GetCellRange(row, 2);
					cr1.Style = AlarmBaudRateStyle;
				}
				else
				{
					row += 1;		//Hack, 2.3
				}

				// A baud rate of NA is shown as an empty cell; enabling the alarm on row 6 later
				// fills in a default.
				if (((CSRPLoggerAlarm)lg.LoggerAlarm).BaudRateSRP != SRPBaudRate.NA)
					LoggerStatus[row, 2] = ((CSRPLoggerAlarm)lg.LoggerAlarm).BaudRateSRP;
				else
					LoggerStatus[row, 2] = null;
				cr1 = LoggerStatus.GetCellRange(row, 3, row, 4);
				cr1.Style = EditBoxStyle;
				cr1 = LoggerStatus.GetCellRange(row, 3, row, LoggerStatus.Cols.Count - 1);
				cr1.Data = lg.LoggerAlarm.PhoneNumber;

				// Rows 7 (row - 2) and 9 can be edited only while the logger alarm is enabled.
				if ( lg.LoggerAlarm.IsEnabled)
				{
					LoggerStatus.Rows[row - 2].AllowEditing = true ;
					LoggerStatus.Rows[row].AllowEditing = true ;
				}
				else
				{
					LoggerStatus.Rows[row - 2].AllowEditing = false ;
					LoggerStatus.Rows[row].AllowEditing = false ;
				}

				// ========= Flashing =========
				if ( lg.VersionDouble == 2.3)
				{
					// The flashing rows 10-11 exist only for firmware version 2.3. Without them
					// the channels start at row 10 instead of 12, which is why handlers check the
					// version before treating rows 10 and 11 as flash rows.
					lvl = 2;		//Hack, 2.3

					if (fresh)
					{
						row = LoggerStatus.Rows.Count;
						LoggerStatus.Rows.Add();
						LoggerStatus.Rows[row].IsNode = true;
						LoggerStatus.Rows[row].Node.Level = lvl;
						LoggerStatus.Rows[row].Node.Expanded = false;
						LoggerStatus.Rows[row].AllowMerging = true;
						LoggerStatus.Rows[row].AllowEditing = false ;
					}
					else
					{
						row += 1; //Hack, 2.3
					}

					cr1 = LoggerStatus.GetCellRange(row, 0, row, 1);
					cr1.Data = SRPLogger.RM.GetString("Flashing", SRPLogger.CI);
					if (lg.IsFlashMode)
						LoggerStatus.SetCellCheck(row, 0, CheckEnum.Checked);
					else
						LoggerStatus.SetCellCheck(row, 0, CheckEnum.Unchecked);

					cr1 = LoggerStatus.GetCellRange(row, 2, row, 3);
					cr1.Data =  SRPLogger.RM.GetString("FlashDelay", SRPLogger.CI);

					cr1 = LoggerStatus.GetCellRange(row, 1, row, LoggerStatus.Cols.Count - 1);
					cr1.Style 	= cr1.Style = Custom_Style1;

					cr1 = LoggerStatus.GetCellRange(row, 0, row, 1);
					cr1.Style = LeftBlank_Style;

					// Editing cell of flash delay
					if (fresh)
					{
						row = LoggerStatus.Rows.Count;
						LoggerStatus.Rows.Add();
						LoggerStatus.Rows[row].AllowMerging = true;
						LoggerStatus[row, 3] = SRPLogger.RM.GetString("Samples", SRPLogger.CI);
					}
					else
					{
						row += 1;		//Hack, 2.3
					}

					cr1 = LoggerStatus.GetCellRange(row, 2);
					cr1.Style = FlashDelayStyle;
					// The delay is written as a number of samples; the "Samples" label in column 3
					// is set only on a fresh build.
					LoggerStatus[row, 2] = lg.FlashDelay;
				}
				
				// ========= Each channel =========
				if (fresh)
				{
					// Both paths give the same value: on a fresh build the row count after the
					// fixed rows, on a refresh the row after the last fixed row, so 10 or 12.
					ChannelRowStart = LoggerStatus.Rows.Count;		//hack, gaps
				}
				else
				{
					ChannelRowStart = row + 1;		//Hack, 2.3
				}

				lvl = 1;
				// Each channel has six rows: header (offset 0), description/realtime/equation (1),
				// alarm labels (2), alarm values (3), calibration labels (4) and calibration
				// values (5). The handlers find a setting from (row - ChannelRowStart) % 6.
				for (int i = 0; i < lg.Channels.Count; i++)
				{
					// Each group category
					if (fresh)
					{
						row = LoggerStatus.Rows.Count;
						LoggerStatus.Rows.Add();

						cr1  = LoggerStatus.GetCellRange(row, 0, row, 1);
						cr1.Data = string.Format("{0} {1}", SRPLogger.RM.GetString("Channel", SRPLogger.CI),
							string.Format(" {0}", lg.Channels[i].ChannelNumber));
						// The channel index is stored as UserData on the header's columns 0-1;
						// handlers read it from the header above to map any row of the section to
						// lg.Channels.
						cr1.UserData = i;

						cr1  = LoggerStatus.GetCellRange(row, 0, row, LoggerStatus.Cols.Count - 1);
						cr1.Style 	= Custom_Style1;

						// The header checkbox shows whether the channel is active; AfterEdit
						// toggles IsActive from it.
						if (lg.Channels[i].IsActive)
							LoggerStatus.SetCellCheck(row, 0, CheckEnum.Checked);
						else
							LoggerStatus.SetCellCheck(row, 0, CheckEnum.Unchecked);
					}
					else
					{
						row += 1;		//Hack, gaps
					}

					if (fresh)
					{
						LoggerStatus.Rows[row].AllowMerging = true ;

						cr1 = LoggerStatus.GetCellRange(row, 2, row, 3);
						cr1.Data = SRPLogger.RM.GetString("ChannelDescription", SRPLogger.CI);

						cr1 = LoggerStatus.GetCellRange(row, 4, row, 5);
						cr1.Data = SRPLogger.RM.GetString("ChannelRealtime", SRPLogger.CI);

						cr1 = LoggerStatus.GetCellRange(row, 6, row, 7);
						cr1.Data = SRPLogger.RM.GetString("ChannelEquation", SRPLogger.CI);

						cr1 = LoggerStatus.GetCellRange(row, 0, row, LoggerStatus.Cols.Count-1);
						cr1.Style 	= Custom_Style1;

						LoggerStatus.Rows[row].IsNode = true;
						LoggerStatus.Rows[row].Node.Level = lvl;
						LoggerStatus.Rows[row].Node.Expanded = false;
					}
					lvl++;

					//=== For the adding/editing of channel info components
					if (fresh)
					{
						row = LoggerStatus.Rows.Count;
						LoggerStatus.Rows.Add();
						LoggerStatus.Rows[row].AllowMerging = true ;
					}
					else
					{
						row += 1;//Hack, gaps
					}

					// Description
					cr1 = LoggerStatus.GetCellRange(row, 2, row, 3);
					// A blank description is shown as a single space.
					if (lg.Channels[i].Description.Trim().Length == 0)
						cr1.Data = " ";
					else
						cr1.Data = lg.Channels[i].Description.Trim();
					cr1.Style = EditBoxStyle;

					// Realtime eng readings
					cr1 = LoggerStatus.GetCellRange(row, 4, row, 5);
					cr1.Style = RealtimeStyles[i];

					// Equation
					cr1 = LoggerStatus.GetCellRange(row, 6, row, 7);
					cr1.Style = EquationStyles[i];
					cr1.Data = lg.Channels[i].Equation;
					// The channel's available equations are copied into a new map on that
					// channel's own equation style, so each channel can offer a different list.
					if (lg.Channels[i].AvailableEquationList.Count > 0)
					{
						ListDictionary EquationMap = new ListDictionary();
						ListDictionary TempEquationMap = lg.Channels[i].AvailableEquationList;
						foreach(DictionaryEntry entry in TempEquationMap)
						{
							EquationMap.Add(entry.Key, entry.Value);
						}
						EquationStyles[i].DataMap = EquationMap;
						foreach(DictionaryEntry entry in EquationMap)
						{
							// When a key matches the channel's equation, the cell takes the map's
							// own ushort key object, so the value matches the map entry and the
							// equation's name is shown.
							if ((ushort)entry.Key == lg.Channels[i].Equation)
							{
								cr1.Data = (ushort)entry.Key;
							}
						}
					}

					// Disable if channel not selected
					LoggerStatus.Rows[row].AllowEditing = lg.Channels[i].IsActive;

					// Alarms
					lvl++;
					if (fresh)
					{
						row = LoggerStatus.Rows.Count;
						LoggerStatus.Rows.Add();
						LoggerStatus.Rows[row].AllowMerging = true;
					}
					else
					{
						row += 1;		//Hack, 2.3;
					}

					// Alarm eng unit strings
					cr1 = LoggerStatus.GetCellRange(row, 0, row, 1);
					// When the channel has a unit, it is added in parentheses after the Alarm
					// text.
					string UnitStr = lg.Channels[i].UnitStr;
					if (UnitStr.Length == 0)
						cr1.Data = SRPLogger.RM.GetString("Alarm", SRPLogger.CI);
					else
						cr1.Data = SRPLogger.RM.GetString("Alarm", SRPLogger.CI) + " (" + UnitStr + ")";

					if (fresh)
					{
						LoggerStatus.Rows[row].IsNode = true;
						LoggerStatus.Rows[row].Node.Level = lvl;
						LoggerStatus.Rows[row].AllowEditing = false ;
						LoggerStatus[row, 2] = SRPLogger.RM.GetString("ChannelAlarmEnableHigh", SRPLogger.CI);
						LoggerStatus[row, 3] = SRPLogger.RM.GetString("ChannelAlarmHigh", SRPLogger.CI);
						LoggerStatus[row, 4] = SRPLogger.RM.GetString("ChannelAlarmEnableLow", SRPLogger.CI);
						LoggerStatus[row, 5] = SRPLogger.RM.GetString("ChannelAlarmLow", SRPLogger.CI);
					}

					// The compensation label appears only when CompensateChannel is 0 or more; a
					// negative value means the channel has no compensating channel.
					if (lg.Channels[i].CompensateChannel >= 0)
					{
						cr1 = LoggerStatus.GetCellRange(row, 6, row, 7);
						cr1.Data = SRPLogger.RM.GetString("CompTemperature", SRPLogger.CI);
					}
						
					cr1 = LoggerStatus.GetCellRange(row, 1, row, LoggerStatus.Cols.Count-1);
					cr1.Style 	= Custom_Style1;
					cr1 = LoggerStatus.GetCellRange(row, 0, row, 1);
					cr1.Style = LeftBlank_Style;

					// Alarm editing cells
					if (fresh)
					{
						row = LoggerStatus.Rows.Count;
						LoggerStatus.Rows.Add();
					}
					else
					{
						row += 1;		//hack, 2.3
					}

					// Alarm editing cells
					cr1 = LoggerStatus.GetCellRange(row, 2, row, 2);
					cr1.Style 	= EditBoxStyle;
					cr1 = LoggerStatus.GetCellRange(row, 4, row, 4);
					cr1.Style 	= EditBoxStyle;

					// The checkbox shows whether the high alarm is enabled, and the style's
					// Display shows or hides the threshold next to it.
					if (lg.Channels[i].ChannelAlarm.IsHighAlarmEnabled)
					{
						LoggerStatus.SetCellCheck(row, 2, CheckEnum.Checked);
						HighAlarmValueStyles[i].Display = DisplayEnum.Overlay;
					}
					else
					{
						LoggerStatus.SetCellCheck(row, 2, CheckEnum.Unchecked);
						HighAlarmValueStyles[i].Display = DisplayEnum.None;
					}

					cr1 = LoggerStatus.GetCellRange(row, 3, row, 3);
					cr1.Style = HighAlarmValueStyles[i];
					cr1.Data = lg.Channels[i].ChannelAlarm.HighAlarmEng;

					if (lg.Channels[i].ChannelAlarm.IsLowAlarmEnabled)
					{
						LoggerStatus.SetCellCheck(row, 4, CheckEnum.Checked);
						LowAlarmValueStyles[i].Display = DisplayEnum.Overlay;
					}
					else
					{
						LoggerStatus.SetCellCheck(row, 4, CheckEnum.Unchecked);
						LowAlarmValueStyles[i].Display = DisplayEnum.None;
					}

					cr1 = LoggerStatus.GetCellRange(row, 5, row, 5);
					cr1.Style = LowAlarmValueStyles[i];
					cr1.Data = lg.Channels[i].ChannelAlarm.LowAlarmEng;

					if (lg.Channels[i].CompensateChannel >= 0)
					{
						cr1 = LoggerStatus.GetCellRange(row, 6, row, 6);
						cr1.Style = CompTempStyles[i];
						// m_CompTemps is indexed by the compensating channel, so every channel
						// that uses the same compensating channel shows and shares one temperature
						// value.
						cr1.Data = lg.m_CompTemps[lg.Channels[i].CompensateChannel];
					}

					// Disable if channel not selected
					LoggerStatus.Rows[row].AllowEditing = lg.Channels[i].IsActive;

					// ========= Calibration =========
					if (fresh)
					{
						row = LoggerStatus.Rows.Count;
						LoggerStatus.Rows.Add();
						LoggerStatus.Rows[row].AllowMerging = true;
					}
					else
					{
						row += 1; //hack, 2.3
					}

					if (fresh)
					{
						cr1 = LoggerStatus.GetCellRange(row, 0, row, 1);
						cr1.Data = SRPLogger.RM.GetString("Calibration", SRPLogger.CI);

						//Disable
						LoggerStatus.Rows[row].AllowEditing = false ;
						LoggerStatus.Rows[row].IsNode = true;
						LoggerStatus.Rows[row].Node.Level = lvl;
						LoggerStatus[row, 2]  = SRPLogger.RM.GetString("CaliLow", SRPLogger.CI);
						LoggerStatus[row, 3]  = SRPLogger.RM.GetString("CaliMid", SRPLogger.CI);
						// Temperature channels have no high calibration point; BeforeEdit also
						// blocks column 4 for them.
						if (lg.Channels[i].ChannelType != ChannelTypeKey.Temperature)
							LoggerStatus[row, 4]  = SRPLogger.RM.GetString("CaliHigh", SRPLogger.CI);
						LoggerStatus[row, 5]  = SRPLogger.RM.GetString("CaliExt", SRPLogger.CI);

						cr1 = LoggerStatus.GetCellRange(row, 1, row, LoggerStatus.Cols.Count-1);
						cr1.Style 	= Custom_Style1;
						cr1 = LoggerStatus.GetCellRange(row, 0, row, 1);
						cr1.Style = LeftBlank_Style;
					}

					// ========= Calibration values =========
					if (fresh)
					{
						row = LoggerStatus.Rows.Count;
						LoggerStatus.Rows.Add();
					}
					else
					{
						row += 1;		//Hack, 2.3;
					}

					// The calibration values are typed double with four decimals for the whole
					// row.
					LoggerStatus.Rows[row].DataType = typeof(double);
					LoggerStatus.Rows[row].Format = "F4";
					LoggerStatus[row, 2]  = lg.Channels[i].CalibrationLow;
					LoggerStatus[row, 3]  = lg.Channels[i].CalibrationMid;
					if (lg.Channels[i].ChannelType != ChannelTypeKey.Temperature)
						LoggerStatus[row, 4]  = lg.Channels[i].CalibrationHigh;
					LoggerStatus[row, 5]  = lg.Channels[i].CalibrationExt;

					// Collapse section by default
					if (fresh)
					{
						LoggerStatus.Rows[row - 4].Node.Expanded = false;	//hack, 2.3
					}
					// Disable if channel not selected
					LoggerStatus.Rows[row].AllowEditing = lg.Channels[i].IsActive;
					cr1 = LoggerStatus.GetCellRange(row, 2, row, 2);
					cr1.Style = EditBoxStyle;
					cr1 = LoggerStatus.GetCellRange(row, 3, row, 3);
					cr1.Style = EditBoxStyle;
					cr1 = LoggerStatus.GetCellRange(row, 4, row, 4);
					cr1.Style = EditBoxStyle;
					cr1 = LoggerStatus.GetCellRange(row, 5, row, 5);
					cr1.Style = EditBoxStyle;

					lvl = 1;
				}

				if (fresh)
				{
					// Row 1 (Status) is expanded so its child sections show after a fresh build.
					LoggerStatus.Rows[1].Node.Expanded = true;
				}

				// Left-align each column
				for (int col = 0; col < 8; col++)
					LoggerStatus.Cols[col].TextAlign = TextAlignEnum.LeftCenter;

				// Collapse each channel section
				for(int ch = 14;ch < LoggerStatus.Rows.Count; ch+=6)		//hack, gaps
				{
					// Every sixth row from 14 is collapsed. With channels starting at row 10 these
					// are each channel's calibration header (offset 4); with channels at 12 they
					// are each alarm header (offset 2).
					if (fresh)
					{
						LoggerStatus.Rows[ch].Node.Expanded = false;
					}
				}

				for(int i = 0; i < LoggerStatus.Rows.Count; i++)
				{
					// Every row is 21 px high, the same height AfterCollapse uses to size the
					// window.
					LoggerStatus.Rows[i].Height = 21;
				}

				// The grid is sized to the control's bounds after the rebuild.
				LoggerStatus.Bounds = this.Bounds;

				if (fresh)
				{
					LoggerStatus.Redraw = true;
				}
			}
			catch(Exception except)
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName + " UpdateControls",
					except.Message, OutputKey.Exception);
			}
		}

		private void LoggerStatus_AfterSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			// Runs after each selection change. It sets the selected row's AllowEditing for the
			// selected column and logger state, installs the drop-down map the cell needs, and
			// recolours the highlight. Editing is allowed per row, so the row flag is set again
			// each time the selection moves between columns.
			try
			{
				// Update custom ListDictionary for equation, so that user will see available
				//  equations only
				if (LoggerStatus.RowSel >= ChannelRowStart)
				{
					// Channel header rows (offset 0) need nothing here; BeforeEdit limits them to
					// the checkbox.
					if (LoggerStatus.RowSel >= ChannelRowStart && (LoggerStatus.RowSel - ChannelRowStart) % 6 == 0)
					{
						// No cells available
					} 
					// ALlow Edit description
					else if (LoggerStatus.RowSel > ChannelRowStart && (LoggerStatus.RowSel - (ChannelRowStart + 1)) % 6 == 0)
					{
						// The channel index is read from UserData on the header one row up.
						CellRange rg = LoggerStatus.GetCellRange(LoggerStatus.RowSel - 1, 0, LoggerStatus.RowSel - 1, 1);
						int iIndex = (int)rg.UserData;

						// Columns 4-5 hold the realtime reading and stay read-only.
						if (LoggerStatus.ColSel == 4 || LoggerStatus.ColSel == 5)
						{
							LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false;
						}
						else if (LoggerStatus.ColSel == 6 || LoggerStatus.ColSel == 7)
						{
							// Selecting the equation cell rebuilds the channel's map from
							// AvailableEquationList, so any change to the list since
							// UpdateControls shows up in the drop-down.
							LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;

							// Update equation/custom list dictionary
							if (lg.Channels[iIndex].AvailableEquationList.Count > 0)
							{
								ListDictionary customEquationMap = new ListDictionary();
								ListDictionary equationMap = lg.Channels[iIndex].AvailableEquationList;
								foreach(DictionaryEntry entry in equationMap)
								{
									customEquationMap.Add(entry.Key, entry.Value);
								}
								EquationStyles[iIndex].DataMap = customEquationMap;
								rg = LoggerStatus.GetCellRange(LoggerStatus.RowSel, 6, LoggerStatus.RowSel, 7);
								rg.Style = EquationStyles[iIndex];
							}
						}
						// Check if should enable edit mode
						else if (LoggerStatus.ColSel == 2 || LoggerStatus.ColSel == 3)
						{
							LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;
						}
					}
					// Alarms for each channel
					else if (LoggerStatus.RowSel > ChannelRowStart && (LoggerStatus.RowSel - (ChannelRowStart + 3)) % 6 == 0)
					{
						CellRange rg = LoggerStatus.GetCellRange(LoggerStatus.RowSel - 3, 0, LoggerStatus.RowSel - 3, 1);
						int iIndex = (int)rg.UserData;
					}
				}
				else
				{
					// Rows above the channel section use fixed indices: 3 sampling, 5 memory, 7
					// delays, 9 baud/dial string, and on 2.3 rows 10-11 for flashing.
					if (LoggerStatus.RowSel == 3)
					{
						switch(LoggerStatus.ColSel)
						{
							case 2:		// Sample mode
								// The sample-mode combo is always editable.
								LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;
								break;
							case 3:
								// Hours can be edited only in normal mode; fast-mode intervals
								// have no hour part.
								LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = (!lg.IsFastSampleMode) ? true : false;
								if (!lg.IsFastSampleMode)
								{
									CellRange cr = LoggerStatus.GetCellRange(LoggerStatus.RowSel, LoggerStatus.ColSel);
									cr.Style = SampleHourStyle;
								}
								break;
							case 4:
								if (lg.IsFastSampleMode)
								{
									// In fast mode minutes are limited to 0-2; in normal mode to
									// 0-59.
									ListDictionary SampleMinuteMap = new ListDictionary();
									// Minute 0-2
									for (int i = 0; i < 3; i++)
										SampleMinuteMap.Add(i, string.Format("{0} ", i));
									SampleMinStyle.DataMap = SampleMinuteMap;
								}
								else		// hack, update2.3
								{
									ListDictionary SampleMinuteMap = new ListDictionary();
									for (int i = 0; i < 60; i++)
									{
										SampleMinuteMap.Add(i, string.Format("{0} ", i));
									}
									SampleMinStyle.DataMap = SampleMinuteMap;
								}
								CellRange cr1 = LoggerStatus.GetCellRange(LoggerStatus.RowSel, LoggerStatus.ColSel);
								cr1.Style = SampleMinStyle;

								LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true ;			// Hack, update 2.2 SRP3&4
								break;
							case 5:
								if (lg.IsFastSampleMode)
								{
									// In fast mode any second 0-59 can be picked; in normal mode
									// the step-of-4 map installed by UpdateSampleIntervalControls
									// stays in place.
									ListDictionary SampleSecondMap = new ListDictionary();
									for (int i = 0; i < 60; i++)
										SampleSecondMap.Add(i, string.Format("{0}  ", i));
									SampleSecStyle.DataMap = SampleSecondMap;
									CellRange cr2 = LoggerStatus.GetCellRange(LoggerStatus.RowSel, LoggerStatus.ColSel);
									cr2.Style = SampleSecStyle;
								}
								LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true ;
								break;
							case 6:
								// Milliseconds can be edited only in fast mode; below one second
								// the 40-980 ms map is used so zero cannot be chosen.
								LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = (lg.IsFastSampleMode) ? true : false;
								if (lg.IsFastSampleMode)
								{
									CellRange cr3 = LoggerStatus.GetCellRange(LoggerStatus.RowSel, LoggerStatus.ColSel);
									if (lg.SampleRate < 1)
										cr3.Style = SampleMilliSecStyle2;
									else
										cr3.Style = SampleMilliSecStyle1;
								}
								break;
						}
					}
					// Update starttime
					else if (LoggerStatus.RowSel == 5)
					{
						switch(LoggerStatus.ColSel)
						{
							case 2:				//NA for SWO & FIFO in fast mode other than version 2.6&2.7
								// Memory usage is locked in fast mode except on firmware 2.6 and
								// 2.7, the same versions for which AfterEdit does not force
								// stop-when-full in fast mode.
								if (lg.IsFastSampleMode && (lg.VersionDouble != 2.6 && lg.VersionDouble != 2.7))
								{
									LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false ;
								}
								else
								{
									LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true ;
								}
								
								break;
							case 3:					//Hack, Update2.3
							case 4:
								LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true ;
								break;
							case 5:
							case 6:
								LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true ;
								break;
						}
					}
					// Check editing of alarms
					else if (LoggerStatus.RowSel == 7)
					{
						// Check enable
						if (lg.LoggerAlarm.IsEnabled)
						{
							// The even columns 2, 4 and 6 hold the delay values; the odd columns
							// hold unit labels and stay locked.
							if (LoggerStatus.ColSel%2 == 0 && LoggerStatus.ColSel != 0)
							{
								LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true ;
								// The selected column's data type is set to uint while a delay is
								// edited.
								LoggerStatus.Cols[LoggerStatus.ColSel].DataType = typeof(uint);
								LoggerStatus.Cols[LoggerStatus.ColSel].TextAlign = TextAlignEnum.LeftCenter;
							}
							else
							{
								LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false ;
							}
						}
						else
							LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false ;
					}
						// Check editing of alarms
					else if (LoggerStatus.RowSel == 9)
					{
						// Check enable
						if (lg.LoggerAlarm.IsEnabled)
						{
							// While the alarm is disabled, row 9's flag is left as set elsewhere,
							// which is false after the row-6 checkbox is cleared.
							if (LoggerStatus.ColSel == 2)
							{
								LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true ;
								CellRange rg = LoggerStatus.GetCellRange(LoggerStatus.RowSel, LoggerStatus.ColSel);
								rg.Style = AlarmBaudRateStyle;
							}
							else if (LoggerStatus.ColSel >= 3 && LoggerStatus.ColSel < LoggerStatus.Cols.Count)
							{
								LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true ;
							}
							else
							{
								LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false ;
							}
						}
					}
					else if (LoggerStatus.RowSel == 10 && lg.VersionDouble == 2.3)
					{
						// On firmware 2.3, row 10 allows only its flashing checkbox in column 0.
						if (LoggerStatus.ColSel ==0)
						{
							// Allow edit
							LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true ;
						}
						else
						{
							LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false ;
						}

					}
					// Alarms for flash mode
					else if (LoggerStatus.RowSel == 11 && lg.VersionDouble == 2.3)
					{
						// Check enable flashing
						if (lg.IsFlashMode)
						{
							// The flash delay can be edited only while flash mode is on, and the
							// combo style is put back on the cell each time.
							if (LoggerStatus.ColSel == 2)
							{
								LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true ;
								CellRange rg = LoggerStatus.GetCellRange(LoggerStatus.RowSel, LoggerStatus.ColSel);
								rg.Style = FlashDelayStyle;
							}
							else
							{
								LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false ;
							}
						}
						else
							LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false ;
					}
				}

				// Update row highlight colors
				// avoid change the overall style color..
				{
					Color	usedColor = Color.White;

					// Reset before choosing a colour; branches for editable cells turn the focus
					// rectangle back on.
					LoggerStatus.FocusRect = FocusRectEnum.None;
					LoggerStatus.Styles.Highlight.ForeColor = Color.Black;

					if (LoggerStatus.RowSel < ChannelRowStart)
					{
						// Each colour matches the background the row's style already has, so a
						// selected label cell looks unchanged: dark gray for the root, light gray
						// for Status and label bands, and white in the tree columns.
						if (LoggerStatus.RowSel == 0)
						{
							usedColor = Color.DarkGray;
						}
						else if (LoggerStatus.RowSel == 1)
						{
							usedColor = Color.LightGray;
						}
						else if (LoggerStatus.RowSel == 2 || LoggerStatus.RowSel == 4 ||
							LoggerStatus.RowSel == 6 || LoggerStatus.RowSel == 8 ||
							LoggerStatus.RowSel == 10)
						{
							if (LoggerStatus.ColSel <= 1)
								usedColor = Color.White;
							else
								usedColor = Color.LightGray;
						}
						else if (LoggerStatus.RowSel == 3 || LoggerStatus.RowSel == 5)
						{
							usedColor = Color.White;
							if (LoggerStatus.ColSel == 2 || LoggerStatus.ColSel == 3 ||
								LoggerStatus.ColSel == 4 || LoggerStatus.ColSel == 5 ||
								LoggerStatus.ColSel == 6)
							{
								// Editable cells return early with a light focus rectangle;
								// Highlight.BackColor is not assigned on this path and keeps its
								// previous value.
								LoggerStatus.FocusRect = FocusRectEnum.Light;
								return;
							}

						}
						else if (LoggerStatus.RowSel == 7)			//enable alarm hack, update2.3, 6 -> 7
						{
							usedColor = Color.White;
							if (LoggerStatus.ColSel == 2 || LoggerStatus.ColSel == 4 ||
								LoggerStatus.ColSel == 6)
							{
								LoggerStatus.FocusRect = FocusRectEnum.Light;
								return;
							}
						}
						else if (LoggerStatus.RowSel == 9)			//alam baud/dialstring, hack 7->9
						{
							usedColor = Color.White;
							if (LoggerStatus.ColSel == 2 || LoggerStatus.ColSel == 3)
							{
								LoggerStatus.FocusRect = FocusRectEnum.Light;
								return;
							}
						}
						else if (LoggerStatus.RowSel == 11 )			//flash delay, hack 6=> 11
						{
							usedColor = Color.White;
							if (LoggerStatus.ColSel == 2)
							{
								LoggerStatus.FocusRect = FocusRectEnum.Light;
								return;
							}
						}
					}
					// Each channel
					else if ((LoggerStatus.RowSel - ChannelRowStart)%6 == 0)
					{
						// Channel header rows are light gray across the row.
						usedColor = Color.LightGray;//channel description, realtime, equation cell
					}
					else if ((LoggerStatus.RowSel - (ChannelRowStart + 1))%6 == 0)//descrption editing, hack, update 6->7
					{
						// Description and equation cells are editable, so they get the focus
						// rectangle instead of a colour.
						usedColor = Color.White;
						if (LoggerStatus.ColSel == 2 || LoggerStatus.ColSel == 3 ||
							LoggerStatus.ColSel == 6 || LoggerStatus.ColSel == 7)
						{
							LoggerStatus.FocusRect = FocusRectEnum.Light;
							return;
						}
					}
					else if ((LoggerStatus.RowSel - (ChannelRowStart + 2))%6 == 0 || (LoggerStatus.RowSel - (ChannelRowStart + 4))%6 == 0)////alarm title, hack update 7->8, 9->11
					{
						// The alarm and calibration label rows are white in the tree columns and
						// light gray elsewhere, matching LeftBlank_Style and Custom_Style1.
						if (LoggerStatus.ColSel > 1)
							usedColor = Color.LightGray;
						else
							usedColor = Color.White;
					}
					else if((LoggerStatus.RowSel - (ChannelRowStart + 3))%6 == 0 || (LoggerStatus.RowSel - (ChannelRowStart + 5))%6 == 0)	//alarm value ,hack update 8->9, 10 -> 11
					{
						// The alarm-value and calibration-value cells in columns 2-6 are editable
						// and get the focus rectangle.
						usedColor = Color.White;
						if (LoggerStatus.ColSel > 1 && LoggerStatus.ColSel < 7)
						{
							LoggerStatus.FocusRect = FocusRectEnum.Light;
							return;
						}
					}
					LoggerStatus.Styles.Highlight.BackColor = usedColor;

					// The realtime columns copy the cell's own fore colour, so a red or blue alarm
					// reading keeps its colour while selected.
					if (LoggerStatus.ColSel == 4 || LoggerStatus.ColSel == 5)//,Special for realtime control, hack
					{
						CellStyle cs = LoggerStatus.GetCellStyle(LoggerStatus.RowSel, LoggerStatus.ColSel);
						if (cs != null)
							LoggerStatus.Styles.Highlight.ForeColor = cs.ForeColor;
					}
					else
					{
						LoggerStatus.Styles.Highlight.ForeColor = Color.Black;
					}
				}
			}
			catch(Exception except)
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName + " LoggerStatus_AfterSelChange",
					except.Message, OutputKey.Exception);
			}
		}

		private void LoggerStatus_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				// Row 0 is skipped. On even rows, columns 2 to the last get Style2 when the node
				// collapses and Style1 when it expands.
				if (e.Row != 0)		//hack, banded row 
				{
					if (e.Row % 2 == 0)
					{
						if (LoggerStatus.Rows[e.Row].Node.Collapsed)
						{
							CellRange cr = LoggerStatus.GetCellRange(e.Row, 2, e.Row, LoggerStatus.Cols.Count-1);
							cr.Style 	= cr.Style = Custom_Style2;
						}
						else
						{
							CellRange cr = LoggerStatus.GetCellRange(e.Row, 2, e.Row, LoggerStatus.Cols.Count-1);
							cr.Style 	= cr.Style = Custom_Style1;
						}
					}
				}

				// Visible rows are counted to resize the hosting window through
				// lg.SetupGUICoordinate.
				int	numvisible = 0;

				for (int i = 0; i < LoggerStatus.Rows.Count; i++)
				{
					if (LoggerStatus.Rows[i].Visible)
						numvisible ++;
				}

				Rectangle	newCoordinate = lg.SetupGUICoordinate;
				// Height is (visible rows + 2) × 21 px, e.g. 10 visible rows gives 252.
				newCoordinate.Height = (numvisible + 2)*21;
				lg.SetupGUICoordinate = newCoordinate;
			}
			catch(Exception except)
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName + " LoggerStatus_AfterCollapsee",
					except.Message, OutputKey.Exception);
			}
		}

		private void LoggerStatus_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Writes an edited cell back to the logger. Fixed rows are dispatched on e.Row;
			// channel rows are dispatched on the selected row's offset within its six-row section.
			// Most branches return early when the new value equals the logger's current one, so
			// IsDirty is set only by a real change.
			try
			{
				// Only input for sample interval
				if (e.Row < ChannelRowStart)
				{
					if (e.Row == 3)
					{
						if (e.Col == 2)// for normal fast mode
						{
							// Switching mode rescales the rate and resets the dependent settings;
							// choosing the mode already set returns without changes.
							SampleMode tempMode = (SampleMode)LoggerStatus[e.Row, e.Col];

							// Avoid re-entry
							if (tempMode == SampleMode.Fast && lg.IsFastSampleMode)
								return;
							if (tempMode == SampleMode.Normal && !lg.IsFastSampleMode)
								return;

							lg.IsDirty = true;

							// Fast mode forces stop-when-full on firmware other than 2.6 and 2.7
							// and disables the logger alarm.
							if (tempMode == SampleMode.Fast)
							{
								// removed MPIC 2.6 . Can have SWO & FIFO . 2.3 & 3.0
								if (lg.VersionDouble != 2.6 && lg.VersionDouble != 2.7)
									lg.IsStopWhenFullMode = true;
								// Update endtime
								CellRange cr = LoggerStatus.GetCellRange(5, 5, 5, LoggerStatus.Cols.Count - 1);

								// Now compute end time, either a block from first (if only 1 channel)
								// or 2 blocks from first
								DateTime endTime;
								if (lg.NumberOfActiveChannels == 0)
								{
									endTime = DateTime.Now;
								}
								else
								{
									endTime = lg.TimeDelayStart.AddSeconds(
										(double)lg.m_NumBlocks*(uint)500 
										*lg.SampleRate/(double)lg.NumberOfActiveChannels);
								}

								// This end time uses the rate before the mode switch;
								// UpdateEndTimeCell at the end of the row-3 branch rewrites the
								// cell with the new rate.
								cr.Data = endTime.ToShortDateString() + " " + endTime.ToLongTimeString();
								
								// The fast rate is m_Interval*0.02 s; m_Interval 3 gives 0.06 s,
								// while 1 gives 0.02, which is raised to 0.04.
								lg.SampleRate = (long)lg.m_Interval * 0.02;
								if (lg.SampleRate < 0.04)		//minimum 0.04 sec (25 Hz)
									lg.SampleRate = 0.04;

								lg.IsFastSampleMode = true;

								UpdateSampleIntervalControls();

								// Disable alarms for fastsample mode
								lg.LoggerAlarm.IsEnabled = false;

								// Row 6 is locked in fast mode, matching UpdateControls.
								LoggerStatus.Rows[6].AllowEditing = false ;

								// The alarm was just disabled, so this branch normally clears the
								// checkbox and locks rows 7 and 9.
								if ( lg.LoggerAlarm.IsEnabled)
								{
									LoggerStatus.SetCellCheck(6, 0, CheckEnum.Checked);
									LoggerStatus.Rows[7].AllowEditing = true ;
									LoggerStatus.Rows[9].AllowEditing = true ;
								}
								else
								{
									LoggerStatus.SetCellCheck(6, 0, CheckEnum.Unchecked);
									LoggerStatus.Rows[7].AllowEditing = false ;
									LoggerStatus.Rows[9].AllowEditing = false ;
								}
							}
							else 
							{
								// Normal mode rescales m_Interval by 4 with an 8 s minimum; 3
								// gives 12 s, and 1 gives 4, which is raised to 8.
								LoggerStatus.Rows[6].AllowEditing = true ;
								lg.IsFastSampleMode = false;
								lg.SampleRate = (long)lg.m_Interval * 4;
								if (lg.SampleRate < 8)		// minimum 8 sec
									lg.SampleRate = 8;

								UpdateSampleIntervalControls();
							}

						}
						else if (e.Col == 3)		
						{
							lg.IsDirty = true;
							// The new hour is added to the cached minutes and seconds; 0 h 0 min 4
							// s gives 4, which becomes 8, and the controls are then refreshed to
							// show it.
							Sample_Hour = (ushort)LoggerStatus[e.Row, e.Col];
							double sampleInterval = (double)Sample_Sec + (double)Sample_Hour*3600 + (double)Sample_Min*60;
							// 4 secs is not an option.
							if (sampleInterval == 0 || sampleInterval == 4)
							{
								sampleInterval = 8;
							}

							// Update sample interval
							lg.SampleRate = sampleInterval;
							UpdateSampleIntervalControls();
						}
						else if (e.Col == 4)	//hack, ?, 3 - > 
						{
							lg.IsDirty = true;

							if (lg.IsFastSampleMode)
							{
								// Count from 3 sec to 1 minute
								Sample_Min = (ushort)LoggerStatus[e.Row, e.Col];

								// Worked example: 1 min, 0 s and 20 ms give 60.02 s; anything
								// below 0.04 s is raised to 0.04.
								double sampleInterval = (double)Sample_Min*60 
									+ (double)Sample_Sec + (double)Sample_MilliSec/1000;
								if (sampleInterval < 0.04)
									sampleInterval = 0.04;
								// Update
								lg.SampleRate = sampleInterval;
							}
							else		// Normal sample mode
							{
								Sample_Min = (ushort)LoggerStatus[e.Row, e.Col];
								double sampleInterval = (double)Sample_Sec 
									+ (double)Sample_Hour*3600 + (double)Sample_Min*60;
								// 4 secs is not an option.
								if (sampleInterval == 0 || sampleInterval == 4)
								{
									sampleInterval = 8;
								}
								// Update sample interval
								lg.SampleRate = sampleInterval;
							}
							UpdateSampleIntervalControls();
						}
						else if (e.Col == 5)
						{
							lg.IsDirty = true;

							if (lg.IsFastSampleMode)
							{
								Sample_Sec = (ushort)LoggerStatus[e.Row, e.Col];

								// The same sum with the new seconds; 0 min, 0 s and 20 ms give
								// 0.02, which is raised to 0.04.
								double sampleInterval = (double)Sample_Min*60 
									+ (double)Sample_Sec + (double)Sample_MilliSec/1000;
								if (sampleInterval < 0.04)
									sampleInterval = 0.04;
								// Update
								lg.SampleRate = sampleInterval;

							}
							else		// Normal sample mode
							{
								Sample_Sec = (ushort)LoggerStatus[e.Row, e.Col];
								double sampleInterval = (double)Sample_Sec 
									+ (double)Sample_Hour*3600 + (double)Sample_Min*60;
								// 4 secs is not an option.
								if (sampleInterval == 0 || sampleInterval == 4)
								{
									sampleInterval = 8;
								}
								// Update sample interval
								lg.SampleRate = sampleInterval;
							}

							UpdateSampleIntervalControls();
						}
						else if (e.Col == 6)
						{
							lg.IsDirty = true;
							// The millisecond cell is editable only in fast mode (see
							// AfterSelChange), so the fast-mode sum and its 0.04 s floor always
							// apply.
							Sample_MilliSec = (ushort)LoggerStatus[e.Row, e.Col];

							double sampleInterval = (double)Sample_Min*60 
								+ (double)Sample_Sec + (double)Sample_MilliSec/1000;
							if (sampleInterval < 0.04)
								sampleInterval = 0.04;
							// Update
							lg.SampleRate = sampleInterval;

							UpdateSampleIntervalControls();
						}

						// In fast mode can't have any other memory management modes
						if (lg.IsFastSampleMode)
						{
							// After any fast-mode edit the memory cell shows stop-when-full; the
							// logger flag itself is forced only on firmware other than 2.6 and
							// 2.7.
							LoggerStatus[5, 2] = MemoryUsage.SWF;

							if (lg.VersionDouble != 2.6 && lg.VersionDouble != 2.7)	//removed MPIC 2.6, update 2.3
								lg.IsStopWhenFullMode = true;
						}

						// Update end time
						UpdateEndTimeCell();
					}
					else if(e.Row == 5)
					{
						if (e.Col == 2)
						{
							// Picking the memory mode already set returns; otherwise
							// IsStopWhenFullMode follows the choice and the end cell is
							// recomputed.
							MemoryUsage mu = (MemoryUsage)LoggerStatus[e.Row, e.Col];

							// Check if value is unchanged
							if (mu == MemoryUsage.SWF && lg.IsStopWhenFullMode)
								return;
							if (mu == MemoryUsage.FIFO && !lg.IsStopWhenFullMode)
								return;

							lg.IsDirty = true;

							if (mu == MemoryUsage.SWF)
								lg.IsStopWhenFullMode = true;
							else
								lg.IsStopWhenFullMode = false;

							// Change end time
							CellRange cr = LoggerStatus.GetCellRange(e.Row, e.Col + 3, 
								e.Row, LoggerStatus.Cols.Count - 1);
							// e.Col + 3 is column 5, the start of the end/capacity range.
							if (lg.IsStopWhenFullMode)
							{
								// Now compute end time, either a block from first (if only 1 channel)
								// or 2 blocks from first
								DateTime endTime;
								if (lg.NumberOfActiveChannels == 0)
								{
									endTime = DateTime.Now;
								}
								else
								{
									// Worked example: 2 blocks, a 1 s rate and 1 channel give 1000
									// s after the start; with no active channels the current time
									// is shown.
									endTime = lg.TimeDelayStart.AddSeconds(
										(double)lg.m_NumBlocks*500 
										*lg.SampleRate/(double)lg.NumberOfActiveChannels);
								}

								cr.Data = " " + endTime.ToString();
							}
							else
							{
								double numSeconds; 
								if (lg.NumberOfActiveChannels == 0)
								{
									numSeconds = 0;
								}
								else
								{
									numSeconds = (double)lg.m_NumBlocks*500 
										*lg.SampleRate/(double)lg.NumberOfActiveChannels;
								}
								// In FIFO mode the cell shows a duration string instead of a date.
								cr.Data = lg.Second2DateTimeString((long)numSeconds);
							}
						}
					}
						// Alarms
					else if(e.Row == 6)
					{
						// Clicking the alarm checkbox enables or disables the logger alarm and
						// locks or unlocks the delay row (7) and the baud/dial-string row (9).
						if (e.Col == 0)
						{
							// Check value has changed
							bool tempValue = LoggerStatus.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked;
							if (tempValue == lg.LoggerAlarm.IsEnabled)
								return;
							lg.IsDirty = true;

							if (LoggerStatus.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked)
								lg.LoggerAlarm.IsEnabled = true;
							else
								lg.LoggerAlarm.IsEnabled = false;
							if ( lg.LoggerAlarm.IsEnabled )
							{
								LoggerStatus.Rows[e.Row + 1].AllowEditing = true ;
								LoggerStatus.Rows[e.Row + 3].AllowEditing = true ;
								// When the alarm is enabled and the baud cell is empty, it shows
								// the stored rate, or Baud1200 if that rate is NA.
								if (LoggerStatus[e.Row + 3, 2] == null)
								{
									if ((SRPBaudRate)((CSRPLoggerAlarm)lg.LoggerAlarm).BaudRateSRP != SRPBaudRate.NA)
										LoggerStatus[e.Row + 3, 2] = ((CSRPLoggerAlarm)lg.LoggerAlarm).BaudRateSRP;
									else
										LoggerStatus[e.Row + 3, 2] = SRPBaudRate.Baud1200;
								}
							}
							else
							{
								// Disabling the alarm empties the baud cell, matching how
								// UpdateControls shows NA.
								LoggerStatus[e.Row + 3, 2] = null;
								LoggerStatus.Rows[e.Row + 1].AllowEditing = false ;
								LoggerStatus.Rows[e.Row + 3].AllowEditing = false ;
							}
						}
					}
						// Alarm settings
					else if(e.Row == 7)
					{
						// IsDirty is set for any edit on this row, even when the value did not
						// change.
						lg.IsDirty = true;

						if (e.Col == 2)
						{
							// The cell is written back from the stored value so it shows what the
							// alarm object holds.
							lg.LoggerAlarm.DelayBeforeFirstCalls = (uint)LoggerStatus[e.Row, e.Col];
							LoggerStatus[e.Row, e.Col] = lg.LoggerAlarm.DelayBeforeFirstCalls;

							if (lg.LoggerAlarm.DelayBeforeFirstCalls > 1)
								LoggerStatus[e.Row, 3] = SRPLogger.RM.GetString("Seconds", SRPLogger.CI);
							else
								LoggerStatus[e.Row, 3] = SRPLogger.RM.GetString("Second", SRPLogger.CI);
						}
						else if (e.Col == 4)
						{
							object oo = LoggerStatus[e.Row, e.Col];
							// Minutes become whole seconds; 2.5 gives 150, and 2.51 gives 150.6,
							// which truncates to 150 and is shown back as 2.50.
							lg.LoggerAlarm.DelayBetweenCalls = (uint)((float)oo*60);
							LoggerStatus[e.Row, e.Col] = (float)lg.LoggerAlarm.DelayBetweenCalls/60;

							// This is integer division on the stored seconds, so 150/60 = 2 gives
							// "Minutes" and 90/60 = 1 gives "Minute".
							if ((int)(lg.LoggerAlarm.DelayBetweenCalls/60) > 1)
								LoggerStatus[e.Row, 5] = SRPLogger.RM.GetString("Minutes", SRPLogger.CI);
							else
								LoggerStatus[e.Row, 5] = SRPLogger.RM.GetString("Minute", SRPLogger.CI);
						}
						else if (e.Col == 6)
						{
							lg.LoggerAlarm.DelayAfterBackup = (uint)((float)LoggerStatus[e.Row, e.Col]*60);
							LoggerStatus[e.Row, e.Col] = (float)lg.LoggerAlarm.DelayAfterBackup/60;

							if ((int)(lg.LoggerAlarm.DelayAfterBackup/60) > 1)
								LoggerStatus[e.Row, 7] = SRPLogger.RM.GetString("Minutes", SRPLogger.CI);
							else
								LoggerStatus[e.Row, 7] = SRPLogger.RM.GetString("Minute", SRPLogger.CI);
						}
					}
						// Baud and dialstring for SSPC
					else if(e.Row == 9)
					{
						lg.IsDirty = true;

						if (e.Col == 2)
						{
							// An NA selection is stored as Baud1200.
							SRPBaudRate sb = (SRPBaudRate)LoggerStatus[e.Row, e.Col];
							if (sb == SRPBaudRate.NA)
							{
								sb = SRPBaudRate.Baud1200;
								// Guess there's some problem here, always assume that it's on default mode with 1200 BAUD
							}
							((CSRPLoggerAlarm)lg.LoggerAlarm).BaudRateSRP = sb;
						}
						else if (e.Col >= 3 && e.Col < LoggerStatus.Cols.Count)
						{
							// If any character is above 127, the whole range is set back to the
							// stored number and nothing is saved.
							string tempStr = (string)LoggerStatus[e.Row, e.Col];

							// No extended ASCII allowed
							for (int i = 0; i < tempStr.Length; i++)
							{
								if (tempStr[i]> 127)
								{
									CellRange cr = LoggerStatus.GetCellRange
										(e.Row, 3, e.Row, LoggerStatus.Cols.Count - 1);
									cr.Data = lg.LoggerAlarm.PhoneNumber;
									return;
								}
							}

							// The number is written back across columns 3 to the last so every
							// merged cell shows the same text.
							lg.LoggerAlarm.PhoneNumber = (string)LoggerStatus[e.Row, e.Col];
							CellRange cr1 = LoggerStatus.GetCellRange(e.Row, 3, e.Row, LoggerStatus.Cols.Count - 1);
							cr1.Data = lg.LoggerAlarm.PhoneNumber;
						}
					}
						// Alarms for flash mode
					else if(e.Row == 10 && lg.VersionDouble == 2.3)			//hack, 2.3
					{
						// On 2.3 firmware the flashing checkbox sets IsFlashMode and locks or
						// unlocks the delay row below.
						lg.IsDirty = true;
						if (e.Col ==0)
						{
							if (LoggerStatus.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked)
								lg.IsFlashMode = true;
							else
								lg.IsFlashMode = false;
							if ( lg.IsFlashMode)
								LoggerStatus.Rows[e.Row + 1].AllowEditing = true ;
							else
								LoggerStatus.Rows[e.Row + 1].AllowEditing = false ;
						}
					}
					else if(e.Row == 11 && lg.VersionDouble == 2.3)			//hack, 2.3
					{
						lg.IsDirty = true;

						if (e.Col == 2)
						{
							// The delay is clamped to 0..255 before it is stored; for example 300
							// becomes 255.
							int temp = (int)LoggerStatus[e.Row, e.Col];
							if (temp < 0) temp = 0;
							if (temp > 255) temp = 255;
							lg.FlashDelay = temp;
						}
					}
				}
				else if ((LoggerStatus.RowSel >= ChannelRowStart) && (LoggerStatus.RowSel - ChannelRowStart)%6 == 0)
				{ 
					// Clicking a channel header checkbox turns the channel on or off; a state that
					// equals IsActive returns without changes.
					if (LoggerStatus.ColSel ==0)
					{
						CellRange rg = LoggerStatus.GetCellRange(LoggerStatus.RowSel, 0, 
							LoggerStatus.RowSel, 1);
						int iIndex = (int)rg.UserData;

						CheckEnum ce = LoggerStatus.GetCellCheck(LoggerStatus.RowSel, LoggerStatus.ColSel);
						// Check if value is changed
						if (ce == CheckEnum.Checked && lg.Channels[iIndex].IsActive)
							return;
						if (ce != CheckEnum.Checked && !lg.Channels[iIndex].IsActive)
							return;

						// Check if this is a measurement channel
						if (ce == CheckEnum.Unchecked)
						{
							int i;
							// Looks for another channel that uses this one as its compensating
							// channel; if one is found a warning is shown, but the channel is
							// still turned off.
							for (i = 0; i < lg.Channels.Count; i++)
							{
								if (iIndex != i 
									&& lg.Channels[i].CompensateChannel == iIndex)
								{
									break;
								}
							}

							if (i < lg.Channels.Count)
							{
								MessageBox.Show(this, SRPLogger.RM.GetString("DisableChannelWarning", 
									SRPLogger.CI), lg.LoggerName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}

						// Enable all controls, including realtime value. Alarms will be disabled later
						lg.IsDirty = true;
						// The description (+1), alarm-value (+3) and calibration-value (+5) rows
						// follow the new active state.
						lg.Channels[iIndex].IsActive = (ce == CheckEnum.Checked);

						LoggerStatus.Rows[LoggerStatus.RowSel + 1].AllowEditing = 
							(ce == CheckEnum.Checked);
						LoggerStatus.Rows[LoggerStatus.RowSel + 3].AllowEditing = 
							(ce == CheckEnum.Checked);
						LoggerStatus.Rows[LoggerStatus.RowSel + 5].AllowEditing = 
							(ce == CheckEnum.Checked);

						// The number of active channels divides the end-time formula, so the end
						// cell is recomputed.
						UpdateEndTimeCell();
					}
				}
				else if ((LoggerStatus.RowSel > ChannelRowStart) && (LoggerStatus.RowSel - (ChannelRowStart + 1))%6 == 0)
				{
					CellRange rg = LoggerStatus.GetCellRange(LoggerStatus.RowSel - 1, 0, 
						LoggerStatus.RowSel - 1, 1);
					int iIndex = (int)rg.UserData;

					// Check description
					if (LoggerStatus.ColSel == 2)		
					{
						CellRange cellRange = LoggerStatus.GetCellRange(LoggerStatus.RowSel, 2, 
							LoggerStatus.RowSel, 3);
						// Check if value is same
						if ((string)cellRange.Data == lg.Channels[iIndex].Description)
							return;

						// Check length
						if (((string)cellRange.Data).Length > 10)
							cellRange.Data = ((string)cellRange.Data).Substring(0, 10);
						// Check characther no more than 127
						for (int i2 = 0; i2 < ((string)cellRange.Data).Length; i2++)
						{
							// Descriptions are cut to 10 characters, as ChangeEdit also limits the
							// editor; a character above 127 restores the old description and
							// returns without setting IsDirty.
							if (((string)cellRange.Data)[i2] > 127)
							{
								cellRange.Data = lg.Channels[iIndex].Description;
								return;
							}
						}
						lg.IsDirty = true;
						// The description is stored as typed but shown trimmed, with a blank one
						// shown as a single space.
						lg.Channels[iIndex].Description = (string)cellRange.Data;
						if (lg.Channels[iIndex].Description.Trim().Length == 0)
							cellRange.Data = " ";
						else
							cellRange.Data = lg.Channels[iIndex].Description.Trim();
					}
					else if (LoggerStatus.ColSel == 6)		// Equation(type)
					{
						// The equation cell holds a ushort map key; an unchanged key returns.
						CellRange cr1 = LoggerStatus.GetCellRange(LoggerStatus.RowSel, 6, 
							LoggerStatus.RowSel, 7);
						// Check if value unchanged
						if (lg.Channels[iIndex].Equation 
							== (ushort)cr1.Data)
							return;

						// Check if alarm(s) been enabled previously
						// if true disable and update realtime info
						bool tempHigh = lg.Channels[iIndex].ChannelAlarm.IsHighAlarmEnabled;
						bool tempLow = lg.Channels[iIndex].ChannelAlarm.IsLowAlarmEnabled;

						lg.IsDirty = true;
						// The channel stores the equation as a byte, so the ushort key is narrowed
						// here.
						lg.Channels[iIndex].Equation = (byte)(ushort)cr1.Data;

						// Update realtime value and insert to stream
						LoggerStatusUpdatedArgs sta = new LoggerStatusUpdatedArgs();
						// The logger's status is serialised to XML and raised through
						// StatusUpdated so listeners see the new equation.
						sta.LoggerName = lg.LoggerName;
						lg.MakeXML(ref sta.StatusXML);
						lg.StatusUpdated(sta);
						//====================

						lg.UpdateAlarms();				// have been disabled
						// UpdateAlarms recomputes the channel's alarms for the new equation, and
						// UpdateAlarm copies the resulting values into the grid.
						UpdateAlarm(iIndex);

						// The enabled flags are read again after UpdateAlarms, and the checkboxes
						// on the alarm-value row (RowSel+2) are set to match them.
						tempHigh = lg.Channels[iIndex].ChannelAlarm.IsHighAlarmEnabled;
						tempLow = lg.Channels[iIndex].ChannelAlarm.IsLowAlarmEnabled;
						
						if (tempHigh)
						{
							HighAlarmValueStyles[iIndex].Display = DisplayEnum.Overlay;
							// To let the style has effect
							LoggerStatus.SetCellCheck(LoggerStatus.RowSel+2, 2, CheckEnum.Checked);
							HighAlarmValueStyles[iIndex].Display = DisplayEnum.Overlay;
						}
						else
						{
							HighAlarmValueStyles[iIndex].Display = DisplayEnum.None;
							// To let the style has effect
							LoggerStatus.SetCellCheck(LoggerStatus.RowSel+2, 2, CheckEnum.Unchecked);
							HighAlarmValueStyles[iIndex].Display = DisplayEnum.None;
						}

						if (tempLow)
						{
							LowAlarmValueStyles[iIndex].Display =  DisplayEnum.Overlay;
							// To let the style has effect
							LoggerStatus.SetCellCheck(LoggerStatus.RowSel+2, 4, CheckEnum.Checked);
							LowAlarmValueStyles[iIndex].Display =  DisplayEnum.Overlay;
						}
						else
						{
							LowAlarmValueStyles[iIndex].Display = DisplayEnum.None;
							// To let the style has effect
							LoggerStatus.SetCellCheck(LoggerStatus.RowSel+2, 4, CheckEnum.Unchecked);
							LowAlarmValueStyles[iIndex].Display = DisplayEnum.None;
						}
					}
				}
				else if (LoggerStatus.RowSel > ChannelRowStart && (LoggerStatus.RowSel - (ChannelRowStart + 3))%6 == 0)		//hack, 7->
				{
					// UpdateAlarmSelection becomes true when an alarm is switched on or a
					// threshold is edited; it turns the logger-wide alarm on at the end of this
					// branch.
					bool	UpdateAlarmSelection = false;
					CellRange rg = LoggerStatus.GetCellRange(LoggerStatus.RowSel - 3, 0, 
						LoggerStatus.RowSel - 3, 1);
					int iIndex = (int)rg.UserData;

					// Update alarm
					if (LoggerStatus.ColSel == 2)		//high
					{
						// Toggling the high-alarm checkbox; a state equal to the current flag
						// returns without changes.
						CheckEnum ce = LoggerStatus.GetCellCheck(LoggerStatus.RowSel, LoggerStatus.ColSel);
						// Check wether value is changed
						if (ce == CheckEnum.Checked && lg.Channels[iIndex].ChannelAlarm.IsHighAlarmEnabled)
							return;
						if (ce != CheckEnum.Checked && !lg.Channels[iIndex].ChannelAlarm.IsHighAlarmEnabled)
							return;

						lg.IsDirty = true;
						lg.Channels[iIndex].ChannelAlarm.IsHighAlarmEnabled = (ce == CheckEnum.Checked);
						// Enable other option, hack, gaps
						UpdateAlarmSelection = ce == CheckEnum.Checked;

						if (UpdateAlarmSelection)
						{
							// Update raw value
							ushort rawValue = lg.Channels[iIndex].ChannelAlarm.HighAlarmRaw;
							// A stored raw of 0 or 4095 is moved one step inside the range (1 or
							// 4094) and its engineering value is recomputed and shown.
							if (rawValue == 0 || rawValue == 4095)		// Throw exception if just out of range
							{
								if (rawValue == 4095)
									rawValue = 4094;
								else if (rawValue == 0)
									rawValue = 1;
								// Set raw value
								lg.Channels[iIndex].ChannelAlarm.HighAlarmRaw = rawValue;
								// Update event info
								LoggerEngRawArgs args = new LoggerEngRawArgs();
								args.Channel    = iIndex;
								args.ChannelType = lg.Channels[iIndex].ChannelType;
								// EventID selects the conversion: here 1 for high raw to
								// engineering, 0 for low, and 3 and 2 for the high and low
								// engineering-to-raw conversions further down.
								args.EventID    = 1;
								args.Raw        = lg.Channels[iIndex].ChannelAlarm.HighAlarmRaw;
								args.LoggerName = lg.LoggerName;
								// The temperature comes from m_CompTemps when CompensateChannel is
								// 0 to 6; otherwise 25 is used.
								if (lg.Channels[iIndex].CompensateChannel >= 0
									&& lg.Channels[iIndex].CompensateChannel < 7)
								{
									args.TempComp = lg.m_CompTemps[lg.Channels[iIndex].CompensateChannel];
								}
								else
								{
									args.TempComp = 25;
								}
								lg.ConvertRaw2Eng(args);
								// Update screen
								LoggerStatus[e.Row, 3] = lg.Channels[iIndex].ChannelAlarm.HighAlarmEng;
							}
							// Display Overlay shows the threshold beside the ticked checkbox; None
							// hides it.
							HighAlarmValueStyles[iIndex].Display = DisplayEnum.Overlay;
						}
						else
						{
							HighAlarmValueStyles[iIndex].Display = DisplayEnum.None;
						}
					}
					else if (LoggerStatus.ColSel == 4)		// low
					{
						// Low-alarm mirror of the high-alarm toggle above, using EventID 0 and
						// column 5.
						CheckEnum ce = LoggerStatus.GetCellCheck(LoggerStatus.RowSel, LoggerStatus.ColSel);
						// Check if value is changed
						if (ce == CheckEnum.Checked && lg.Channels[iIndex].ChannelAlarm.IsLowAlarmEnabled)
							return;
						if (ce != CheckEnum.Checked && !lg.Channels[iIndex].ChannelAlarm.IsLowAlarmEnabled)
							return;

						lg.IsDirty = true;
						lg.Channels[iIndex].ChannelAlarm.IsLowAlarmEnabled = (ce == CheckEnum.Checked);
						// Enable other option, hack, gaps
						UpdateAlarmSelection = ce == CheckEnum.Checked;

						if (UpdateAlarmSelection)
						{
							// Update raw value
							ushort rawValue = lg.Channels[iIndex].ChannelAlarm.LowAlarmRaw;
							if (rawValue == 0 || rawValue == 4095)		// Throw exception if just out of range
							{
								if (rawValue == 4095)
									rawValue = 4094;
								else if (rawValue == 0)
									rawValue = 1;
								lg.Channels[iIndex].ChannelAlarm.LowAlarmRaw = rawValue;

								// Update event info
								LoggerEngRawArgs args = new LoggerEngRawArgs();
								args.Channel    = iIndex;
								args.ChannelType = lg.Channels[iIndex].ChannelType;
								args.EventID    = 0;
								args.Raw        = lg.Channels[iIndex].ChannelAlarm.LowAlarmRaw;
								args.LoggerName = lg.LoggerName;
								if (lg.Channels[iIndex].CompensateChannel >= 0
									&& lg.Channels[iIndex].CompensateChannel < 7)
								{
									args.TempComp = lg.m_CompTemps[lg.Channels[iIndex].CompensateChannel];
								}
								else
								{
									args.TempComp = 25;
								}
								lg.ConvertRaw2Eng(args);

								// Update screen
								LoggerStatus[e.Row, 5] = lg.Channels[iIndex].ChannelAlarm.LowAlarmEng;
							}
							LowAlarmValueStyles[iIndex].Display = DisplayEnum.Overlay;
						}
						else
						{
							LowAlarmValueStyles[iIndex].Display = DisplayEnum.None;
						}

					}
					else if (LoggerStatus.ColSel == 3)		// eng value
					{
						// An empty cell is ignored.
						if (LoggerStatus[e.Row, e.Col] == null)
							return;

						// The new high value is checked against the low value in column 5 only
						// when the low alarm is ticked.
						double alarmValue = (double)LoggerStatus[e.Row, e.Col];
						double lowValue = (double)LoggerStatus[e.Row, e.Col + 2];
						CheckEnum ce = LoggerStatus.GetCellCheck(LoggerStatus.RowSel, 4);
						// Check if alarm is higher than low value
						if (alarmValue <= lowValue && ce == CheckEnum.Checked)
						{
							MessageBox.Show(this, SRPLogger.RM.GetString
								("HighAlarmLowerThanLowAlarm", SRPLogger.CI), lg.LoggerName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							// On a conflict the old value is restored if it is still above the low
							// value; otherwise the low value is used. With low 10 and new 8, an
							// old 12 comes back, while an old 9 gives 10.
							double oldValue = lg.Channels[iIndex].ChannelAlarm.HighAlarmEng;
							if (oldValue > lowValue)			// Do nothing if old value is greater
							{
								LoggerStatus[e.Row, e.Col] = oldValue;
								return;
							}
							else
							{
								LoggerStatus[e.Row, e.Col] = lowValue;
							}
						}

						// Set high alarm value and update raw value
						lg.IsDirty = true;
						lg.Channels[iIndex].ChannelAlarm.HighAlarmEng = (double)LoggerStatus[e.Row, e.Col];
						UpdateAlarmSelection = true;

						// Update raw value
						LoggerEngRawArgs args = new LoggerEngRawArgs();
						args.Channel    = iIndex;
						args.ChannelType = lg.Channels[iIndex].ChannelType;
						args.LoggerName = lg.LoggerName;
						args.Eng        = (double)LoggerStatus[e.Row, e.Col];
						args.EventID    = 3;
						args.UseArgsMaxMinLimits = true;
						// The raw limits are derived from the counts 1 and 4094; with FactZero 0
						// and FactSpan 1 they are 1 and 4094.
						args.RawMin     = (ushort)Math.Round((1 + lg.Channels[iIndex].FactZero)*lg.Channels[iIndex].FactSpan);
						args.RawMax     = (ushort)Math.Round((4094 + lg.Channels[iIndex].FactZero)*lg.Channels[iIndex].FactSpan);
						if (lg.Channels[iIndex].CompensateChannel >= 0 
							&& LoggerStatus[e.Row, 6] != null)
						{
							// This conversion takes the temperature from grid column 6, while the
							// reverse conversion below takes it from m_CompTemps.
							args.TempComp = (double)LoggerStatus[e.Row, 6];
						}
						else
						{
							args.TempComp = 25;
						}
						lg.ConvertEng2Raw(args);

						// Now convert the raw value back to a rounded engineering value
						ushort rv = lg.Channels[iIndex].ChannelAlarm.HighAlarmRaw;
						lg.Channels[iIndex].ChannelAlarm.HighAlarmRaw = rv;
						args = new LoggerEngRawArgs();
						args.Channel = iIndex;
						args.ChannelType = lg.Channels[iIndex].ChannelType;
						args.EventID = 1;
						args.Raw = lg.Channels[iIndex].ChannelAlarm.HighAlarmRaw;
						args.LoggerName = lg.LoggerName;
						if (lg.Channels[iIndex].CompensateChannel >= 0
							&& lg.Channels[iIndex].CompensateChannel < 7)
						{
							args.TempComp = lg.m_CompTemps[lg.Channels[iIndex].CompensateChannel];
						}
						else
						{
							args.TempComp = 25;
						}
						lg.ConvertRaw2Eng(args);
						LoggerStatus[e.Row, e.Col] = lg.Channels[iIndex].ChannelAlarm.HighAlarmEng;	//first
					}
					else if (LoggerStatus.ColSel == 5)		// eng value
					{
						// Low-value mirror of the high-value edit: checked against column 3 when
						// the high alarm is ticked, converted with EventID 2 and back with EventID
						// 0.
						if (LoggerStatus[e.Row, e.Col] == null)
							return;

						double highValue = (double)LoggerStatus[e.Row, e.Col - 2];
						double alarmValue = (double)LoggerStatus[e.Row, e.Col];
						CheckEnum ce = LoggerStatus.GetCellCheck(LoggerStatus.RowSel, 2);
						// Check if alarm is lower than high value
						if (highValue <= alarmValue && ce == CheckEnum.Checked)
						{
							MessageBox.Show(this, SRPLogger.RM.GetString
								("HighAlarmLowerThanLowAlarm", SRPLogger.CI), lg.LoggerName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							double oldValue = lg.Channels[iIndex].ChannelAlarm.LowAlarmEng;
							// With high 20 and new 25, an old 15 comes back; an old 22 gives 20.
							if (oldValue < highValue)	//Do nothing if old value is smaller
							{
								LoggerStatus[e.Row, e.Col] = oldValue;
								// Update repaints the grid at once so the restored value shows
								// before the handler returns.
								LoggerStatus.Update();
								return;
							}
							else
							{
								LoggerStatus[e.Row, e.Col] = highValue;
							}
						}

						// Set low alarm value and update raw value
						lg.IsDirty = true;
						lg.Channels[iIndex].ChannelAlarm.LowAlarmEng = (double)LoggerStatus[e.Row, e.Col];
						UpdateAlarmSelection = true;

						// Update raw value
						LoggerEngRawArgs args = new LoggerEngRawArgs();
						args.Channel    = iIndex;
						args.ChannelType = lg.Channels[iIndex].ChannelType;
						args.LoggerName = lg.LoggerName;
						args.Eng        = (double)LoggerStatus[e.Row, e.Col];
						args.EventID    = 2;
						args.UseArgsMaxMinLimits = true;
						args.RawMin     = (ushort)Math.Round((1 + lg.Channels[iIndex].FactZero)*lg.Channels[iIndex].FactSpan);
						args.RawMax     = (ushort)Math.Round((4094 + lg.Channels[iIndex].FactZero)*lg.Channels[iIndex].FactSpan);
						if (lg.Channels[iIndex].CompensateChannel >= 0 
							&& LoggerStatus[e.Row, 6] != null)
						{
							args.TempComp = (double)LoggerStatus[e.Row, 6];
						}
						else
						{
							args.TempComp = 25;
						}
						lg.ConvertEng2Raw(args);

						// Now convert the raw value back to a rounded engineering value
						ushort rv = lg.Channels[iIndex].ChannelAlarm.LowAlarmRaw;
						lg.Channels[iIndex].ChannelAlarm.LowAlarmRaw = rv;
						args = new LoggerEngRawArgs();
						args.Channel = iIndex;
						args.ChannelType = lg.Channels[iIndex].ChannelType;
						args.EventID = 0;
						args.Raw = lg.Channels[iIndex].ChannelAlarm.LowAlarmRaw;
						args.LoggerName = lg.LoggerName;
						if (lg.Channels[iIndex].CompensateChannel >= 0
							&& lg.Channels[iIndex].CompensateChannel < 7)
						{
							args.TempComp = lg.m_CompTemps[lg.Channels[iIndex].CompensateChannel];
						}
						else
						{
							args.TempComp = 25;
						}
						lg.ConvertRaw2Eng(args);
						LoggerStatus[e.Row, e.Col] = lg.Channels[iIndex].ChannelAlarm.LowAlarmEng;

					}
					else if (LoggerStatus.ColSel == 6)		// Update temp compensation
					{
						// Return if temp not changed
						if (LoggerStatus[e.Row, e.Col] == null)
							return;
						// A compensation temperature is applied only while this channel has an
						// alarm enabled and the value changed.
						if (!lg.Channels[iIndex].ChannelAlarm.IsHighAlarmEnabled 
							&& !lg.Channels[iIndex].ChannelAlarm.IsLowAlarmEnabled)
						{
							return;
						}
						if ((double)LoggerStatus[e.Row, e.Col] == lg.m_CompTemps[lg.Channels[iIndex].CompensateChannel])
							return;

						lg.IsDirty = true;

						// The value goes into the shared m_CompTemps slot, which every channel
						// that uses the same compensating channel reads.
						lg.m_CompTemps[lg.Channels[iIndex].CompensateChannel] = (double)LoggerStatus[e.Row, e.Col];

						// Now update raw struct for high
						LoggerEngRawArgs args = new LoggerEngRawArgs();
						args.Channel    = iIndex;
						args.ChannelType = lg.Channels[iIndex].ChannelType;
						args.LoggerName = lg.LoggerName;
						// This channel's raw thresholds are recomputed from the high and low cells
						// at the new temperature.
						args.Eng        = (double)LoggerStatus[e.Row, 3];	//use original value
						args.EventID    = 3;
						args.TempComp   = (double)LoggerStatus[e.Row, e.Col];  //new tempcmp
						args.UseArgsMaxMinLimits = true;
						args.RawMin     = (ushort)Math.Round((1 + lg.Channels[iIndex].FactZero)*lg.Channels[iIndex].FactSpan);
						args.RawMax     = (ushort)Math.Round((4094 + lg.Channels[iIndex].FactZero)*lg.Channels[iIndex].FactSpan);

						lg.ConvertEng2Raw(args);

						// Now update raw struct for low
						args = new LoggerEngRawArgs();
						args.Channel    = iIndex;
						args.ChannelType = lg.Channels[iIndex].ChannelType;
						args.LoggerName = lg.LoggerName;
						args.Eng        = (double)LoggerStatus[e.Row, 5];	//use original value
						args.EventID    = 2;
						args.UseArgsMaxMinLimits = true;
						args.RawMin     = (ushort)Math.Round((1 + lg.Channels[iIndex].FactZero)*lg.Channels[iIndex].FactSpan);
						args.RawMax     = (ushort)Math.Round((4094 + lg.Channels[iIndex].FactZero)*lg.Channels[iIndex].FactSpan);
						args.TempComp   = (double)LoggerStatus[e.Row, e.Col];  //new tempcmp
						lg.ConvertEng2Raw(args);

						// Other channels that share the compensating channel get their raw
						// thresholds recomputed from their stored engineering values at the same
						// new temperature.
						for (int i = 0; i < lg.Channels.Count; i++)
						{
							if (i != iIndex && lg.Channels[i].CompensateChannel == 
								lg.Channels[iIndex].CompensateChannel
								&& lg.Channels[i].CompensateChannel >= 0)		// Has compensation channel
							{
								args = new LoggerEngRawArgs();
								args.Channel    = i;
								args.ChannelType = lg.Channels[i].ChannelType;
								args.LoggerName = lg.LoggerName;
								args.Eng        = lg.Channels[i].ChannelAlarm.HighAlarmEng;	//use original value
								args.EventID    = 3;
								args.UseArgsMaxMinLimits = true;
								args.RawMin     = (ushort)Math.Round((1 + lg.Channels[i].FactZero)*lg.Channels[i].FactSpan);
								args.RawMax     = (ushort)Math.Round((4094 + lg.Channels[i].FactZero)*lg.Channels[i].FactSpan);
								if (LoggerStatus[e.Row, 6] != null)
								{
									args.TempComp = (double)LoggerStatus[e.Row, 6];  //new tempcmp
								}
								else
								{
									args.TempComp = 25; 
								}
								lg.ConvertEng2Raw(args);

								// Now update raw struct for low
								args = new LoggerEngRawArgs();
								args.Channel    = i;
								args.ChannelType = lg.Channels[i].ChannelType;
								args.LoggerName = lg.LoggerName;
								args.Eng        = (double)lg.Channels[i].ChannelAlarm.LowAlarmEng;	//use original value
								args.EventID    = 2;
								args.UseArgsMaxMinLimits = true;
								args.RawMin     = (ushort)Math.Round((1 + lg.Channels[i].FactZero)*lg.Channels[i].FactSpan);
								args.RawMax     = (ushort)Math.Round((4094 + lg.Channels[i].FactZero)*lg.Channels[i].FactSpan);
								if (LoggerStatus[e.Row, 6] != null)
								{
									args.TempComp = (double)LoggerStatus[e.Row, 6];  //new tempcmp
								}
								else
								{
									args.TempComp = 25;
								}
								lg.ConvertEng2Raw(args);
							}
						}
					}

					// Any enabled or edited channel alarm turns the logger alarm on: the row-6
					// checkbox is ticked, rows 7 and 9 are unlocked, and an empty or NA baud cell
					// becomes Baud1200.
					if (UpdateAlarmSelection)
					{
						// Some changes in alarm
						// Enable alarms
						int newTempRow = 6;
						int col = 0;
						LoggerStatus.SetCellCheck(newTempRow, col, CheckEnum.Checked);
						lg.LoggerAlarm.IsEnabled = true;
						if (lg.LoggerAlarm.IsEnabled)
						{
							LoggerStatus.Rows[newTempRow + 1].AllowEditing = true ;
							LoggerStatus.Rows[newTempRow + 3].AllowEditing = true ;
							if (LoggerStatus[newTempRow + 3, 2] == null)
							{
								LoggerStatus[newTempRow + 3, 2] = SRPBaudRate.Baud1200;
							}
							else if ((SRPBaudRate)LoggerStatus[newTempRow + 3, 2] == SRPBaudRate.NA)
							{
								LoggerStatus[newTempRow + 3, 2] = SRPBaudRate.Baud1200;
							}
						}
						else
						{
							LoggerStatus.Rows[newTempRow + 1].AllowEditing = false ;
							LoggerStatus.Rows[newTempRow + 3].AllowEditing = false ;
							LoggerStatus[newTempRow + 3, 2] = SRPBaudRate.NA;
						}
					}
				}
				else if (LoggerStatus.RowSel > ChannelRowStart && (LoggerStatus.RowSel - (ChannelRowStart + 5))%6 == 0)		//calibration
				{
					// Calibration values: each of columns 2-5 returns when unchanged; otherwise
					// the value is stored and shown again from the stored value.
					CellRange rg = LoggerStatus.GetCellRange(LoggerStatus.RowSel - 5, 0, 
						LoggerStatus.RowSel - 5, 1);
					int iIndex = (int)rg.UserData;

					// Update cali parameters 6->9 hack
					if (LoggerStatus.ColSel == 2)
					{
						if (LoggerStatus[e.Row, e.Col] == null)
							return;
						if (lg.Channels[iIndex].CalibrationLow == 
							(double)LoggerStatus[e.Row, e.Col])
							return;

						lg.IsDirty = true;
						lg.Channels[iIndex].CalibrationLow = 
							(double)LoggerStatus[e.Row, e.Col];

						LoggerStatus[e.Row, e.Col] = lg.Channels[iIndex].CalibrationLow;
					}
					else if (LoggerStatus.ColSel == 3)
					{
						if (lg.Channels[iIndex].CalibrationMid == 
							(double)LoggerStatus[e.Row, e.Col])
							return;

						lg.Channels[iIndex].CalibrationMid = 
							(double)LoggerStatus[e.Row, e.Col];

						LoggerStatus[e.Row, e.Col] = lg.Channels[iIndex].CalibrationMid;
					}
					else if (LoggerStatus.ColSel == 4)
					{
						if (lg.Channels[iIndex].CalibrationHigh == 
							(double)LoggerStatus[e.Row, e.Col])
							return;

						lg.Channels[iIndex].CalibrationHigh = 
							(double)LoggerStatus[e.Row, e.Col];

						LoggerStatus[e.Row, e.Col] = lg.Channels[iIndex].CalibrationHigh;
					}
					else if (LoggerStatus.ColSel == 5)
					{
						if (lg.Channels[iIndex].CalibrationExt == 
							(double)LoggerStatus[e.Row, e.Col])
							return;

						lg.Channels[iIndex].CalibrationExt = 
							(double)LoggerStatus[e.Row, e.Col];

						LoggerStatus[e.Row, e.Col] = lg.Channels[iIndex].CalibrationExt;
					}

					// Reached after any change in columns 2-5 and for edits in other columns; for
					// Mid, High and Ext this is the only place IsDirty is set. The status XML is
					// raised as well.
					lg.IsDirty = true;
					// Send to status bar & stream
					LoggerStatusUpdatedArgs lsa = new LoggerStatusUpdatedArgs();
					lsa.LoggerName = lg.LoggerName;
					lg.MakeXML(ref lsa.StatusXML);
					lg.StatusUpdated(lsa);
				}
			}
			catch(Exception except)
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName + " LoggerStatus_AfterEdit",
					except.Message, OutputKey.Exception);
			}
		}

		private void LoggerStatus_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				// Only row 5 has ellipsis buttons: start time in column 3 and end/capacity in
				// column 5.
				if (e.Row == 5)
				{
					if (e.Col == 3)				//load date time
					{
						// The start-time dialog; on OK the new start is stored, shown across
						// columns 3-4, and the end time is recomputed.
						DTPK dlg = new DTPK(lg, SRPLogger.RM.GetString("LoggerStart", SRPLogger.CI), false);
						if(dlg.ShowDialog()== DialogResult.OK)
						{
							lg.TimeDelayStart = dlg.GetTime(); 
							CellRange cr = LoggerStatus.GetCellRange(e.Row, e.Col, 
								e.Row, e.Col + 1);
							cr.Data = lg.TimeDelayStart.ToString();

							// Update end time
							UpdateEndTimeCell();

							lg.IsDirty = true;
						}
					}
					else if (e.Col == 5)		//Logger end/capacity
					{
						// At least one active channel is needed, since the end-time formula
						// divides by the active channel count.
						if (lg.NumberOfActiveChannels == 0)
						{
							MessageBox.Show(this, SRPLogger.RM.GetString
								("Error_NeedOneChannelOn", SRPLogger.CI));
						}
						else 
						{
							frmEndTime dlg = new frmEndTime(lg, SRPLogger.RM.GetString("LoggerEndCapacity", SRPLogger.CI));
							if(dlg.ShowDialog()== DialogResult.OK)
							{		
								// The dialog returns a block count; the end cell is recomputed
								// from it.
								lg.m_NumBlocks = dlg.GetNumBlocks(); 

								// Update end time
								UpdateEndTimeCell();
								lg.IsDirty = true;
							}
						}
					}
				}
			}
			catch(Exception except) 
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName + " LoggerStatus_CellButtonClick",
					except.Message, OutputKey.Exception);
			}
		}

		private void LoggerStatus_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) 
		{
			// ClickItem has just been set by BeforeMouseDown, which the grid raises before
			// MouseDown; the logger gets the button, the serial number, that item and the
			// position.
			LoggerMouseClickArgs lmc = new LoggerMouseClickArgs(e.Button, lg.SerialNumber, ClickItem, e.X, e.Y);
			lg.SetupGUIMouseClicked(lmc);
		}

		private void LoggerStatus_BeforeMouseDown(object sender, C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e)
		{
			// ClickItem is -1 unless the mouse is in the section of an active channel. With
			// channels at row 10, row 23 gives (23-10)/6 = 2, whose header is row 22, and
			// ClickItem takes that header's UserData.
			ClickItem = -1;
			int row = LoggerStatus.MouseRow;
			if(row >= ChannelRowStart)
			{
				short index = (short)((short)(row - ChannelRowStart) / 6);
				if(index < 0)
				{
					ClickItem = index;
					return;
				}
				index *= 6;
				index += (short)ChannelRowStart;
				CellRange cr = LoggerStatus.GetCellRange(index, 0, index, 1);				 
				CheckEnum temp = LoggerStatus.GetCellCheck(index, 0);
				if (temp == CheckEnum.Checked)
					ClickItem = (short)(int)cr.UserData;
				else
					ClickItem = -1;
			}
		}

		/// <summary>
		/// The help request needs no handling here; help is reached through the Help button.
		/// </summary>
		private void SRPSetupGUI2_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
		}

		private void LoggerStatus_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Cancels edits the row flags would allow: channel headers and row 6 accept only the
			// checkbox, alarm values need their alarm enabled, and temperature channels cannot
			// edit the high calibration point.
			try
			{
				// On a channel header only the active checkbox in column 0 can be edited.
				if (e.Row >= ChannelRowStart && (e.Row - ChannelRowStart)%6 == 0)
				{
					if (e.Col != 0)
						e.Cancel = true;
				}

				// On the alarm header only the enable checkbox in column 0 can be edited.
				if(e.Row == 6)
				{
					if (e.Col != 0)
						e.Cancel = true;
				}

				// On the alarm-value row a threshold can be edited only while its checkbox is
				// ticked.
				if (e.Row >= ChannelRowStart && (e.Row - (ChannelRowStart+3))%6 == 0)
				{
					CellRange rg 	= LoggerStatus.GetCellRange(e.Row - 3, 0, e.Row - 3, 1);
					int iIndex = (int)rg.UserData;
					if (e.Col == 3 && !lg.Channels[iIndex].ChannelAlarm.IsHighAlarmEnabled)
					{
						e.Cancel = true;
					}
					else if (e.Col == 5 && !lg.Channels[iIndex].ChannelAlarm.IsLowAlarmEnabled)
					{
						e.Cancel = true;
					}
					else if (e.Col == 6)
					{
						// The compensation temperature needs at least one enabled alarm and a
						// compensating channel (0 or more); columns above 6 are always blocked.
						if (lg.Channels[iIndex].ChannelAlarm.IsLowAlarmEnabled
							|| lg.Channels[iIndex].ChannelAlarm.IsHighAlarmEnabled)
						{
							if (lg.Channels[iIndex].CompensateChannel >= 0)
							{
								e.Cancel = false;
							}
							else
							{
								e.Cancel = true;
							}
						}
						else
						{
							e.Cancel = true;
						}
					}
					else if (e.Col > 6)
					{
						e.Cancel = true;
					}
				}

				// Cal for temp is disabled
				if (e.Row >= ChannelRowStart && (e.Row - (ChannelRowStart+5))%6 == 0)
				{
					// On the calibration-value row, column 4 is blocked for temperature channels
					// and columns above 5 for every channel.
					CellRange rg 	= LoggerStatus.GetCellRange(e.Row - 5, 0, e.Row - 5, 1);
					int iIndex = (int)rg.UserData;
					if (e.Col == 4)
					{
						if (lg.Channels[iIndex].ChannelType == ChannelTypeKey.Temperature)
						{
							e.Cancel = true;
						}
					}
					else if (e.Col > 5)
					{
						e.Cancel = true;
					}
				}
			}
			catch(Exception except)
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName + " LoggerStatus_BeforeEdit",
					except.Message, OutputKey.Exception);
			}

		}

		private void LoggerStatus_ChangeEdit(object sender, System.EventArgs e)
		{
			try
			{
				// When a description is being edited, the editor is limited to the 10 characters
				// AfterEdit also enforces.
				if (LoggerStatus.RowSel > ChannelRowStart &&(LoggerStatus.RowSel - (ChannelRowStart + 1)) %6 == 0
					&& LoggerStatus.ColSel == 2)
				{
					((TextBox)LoggerStatus.Editor).MaxLength = 10;
				}

				if(LoggerStatus.RowSel == 9 &&	//hack, 7->
					(LoggerStatus.ColSel >= 3 && 
					LoggerStatus.ColSel < LoggerStatus.Cols.Count))
				{
					// 3 + 3 + 30 + 3 = 39
					((TextBox)LoggerStatus.Editor).MaxLength = 39;
				}
			}		
			catch(Exception except)
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName + " LoggerStatus_ChangeEdit",
					except.Message, OutputKey.Exception);
			}
		}

		private void LoggerStatus_Resize(object sender, System.EventArgs e)
		{
			// 16.x% | 83.x%
			if (LoggerStatus.Cols.Count > 2)
			{
				// Columns 0-1 each get Width/(Count+2) and the rest share what is left; a width of
				// 616 with 8 columns gives 61 each, then (616-122)/6 = 82 for the others.
				for (int i = 0; i < LoggerStatus.Cols.Count; i++)
				{
					if (i == 0 || i == 1)
						LoggerStatus.Cols[i].Width = this.Width/(LoggerStatus.Cols.Count + 2);
					else
						LoggerStatus.Cols[i].Width = (this.Width - LoggerStatus.Cols[0].Width*2)/(LoggerStatus.Cols.Count - 2);
				}
			}
		}

		private void LoggerStatus_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) 
		{
			try
			{
				// A tool tip with the channel type appears only over columns 0-1 of a channel
				// header and only when the preference is on; anywhere else it is cleared.
				int mr = LoggerStatus.MouseRow;
				ToolTipOn = Preferences.PrefsSingleton.ToolTips;
				if (mr >= ChannelRowStart && (mr - ChannelRowStart) % 6 == 0
					&& (LoggerStatus.MouseCol == 0 || LoggerStatus.MouseCol == 1)
					&& ToolTipOn)
				{
					// The channel index comes from the header's distance from ChannelRowStart
					// divided by 6; an index outside the channel list clears the tool tip.
					int i = (mr - ChannelRowStart) / 6;
					if (i >= 0 && i < lg.Channels.Count)
					{
						string tempStr = string.Format("{0} {1}", ChtypeCaption, 
							lg.Channels[i].ChannelTypeDescription);
						toolTip1.SetToolTip(LoggerStatus, tempStr);
					}
					else
					{
						toolTip1.SetToolTip(LoggerStatus, "" );
					}
				}
				else
				{
					toolTip1.SetToolTip(LoggerStatus, "" );
				}
			}
			catch(Exception except)
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName + " LoggerStatus_MouseMove",
					except.Message, OutputKey.Exception);
			}
		}

		private void LoggerStatus_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				// Tab is marked handled so the grid does not act on it.
				if(e.KeyCode == Keys.Tab)
					e.Handled = true;
			}
			catch(System.Security.SecurityException se)
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName, se.Message, OutputKey.Exception);
			}
		}

		private void LoggerStatus_KeyDownEdit(object sender, C1.Win.C1FlexGrid.KeyEditEventArgs e)
		{

			try
			{
				// The same Tab suppression applies while a cell editor is open.
				if(e.KeyCode == Keys.Tab)
					e.Handled = true;
			}
			catch(System.Security.SecurityException se)
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName, se.Message, OutputKey.Exception);
			}
		}

		private void LoggerStatus_KeyPressEdit(object sender, C1.Win.C1FlexGrid.KeyPressEditEventArgs e)
		{

			try
			{
				// Tab typed into an open editor is marked handled, so no tab character reaches the
				// cell text.
				if(e.KeyChar == '\t')
					e.Handled = true;
			}
			catch(System.Security.SecurityException se)
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName, se.Message, OutputKey.Exception);
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The logger name is captured first so the error prompt can include it if the event
			// call fails; the setup-OK event goes to the logger display's BLogger.
			string tempSRPLoggerString = "";
			try
			{
				tempSRPLoggerString = " : " + this.lg.LoggerName;
				lg.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.SetupScreenOk);
			}
			catch (System.Exception except)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(except, System.Reflection.MethodBase.
					GetCurrentMethod().Name + tempSRPLoggerString, MethodBase.GetCurrentMethod().
					DeclaringType.Name, OutputKey.Exception, true, false);
			}
		}

		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			// The Apply button raises ApplyTheChange through the same path.
			string tempSRPLoggerString = "";
			try
			{
				tempSRPLoggerString = " : " + this.lg.LoggerName;
				lg.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ApplyTheChange);
			}
			catch (System.Exception except)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(except, System.Reflection.MethodBase.
					GetCurrentMethod().Name + tempSRPLoggerString, MethodBase.GetCurrentMethod().
					DeclaringType.Name, OutputKey.Exception, true, false);
			}
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// The Cancel button raises SetupScreenCancel through the same path.
			string tempSRPLoggerString = "";
			try
			{
				tempSRPLoggerString = " : " + this.lg.LoggerName;
				lg.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.SetupScreenCancel);
			}
			catch (System.Exception except)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(except, System.Reflection.MethodBase.
					GetCurrentMethod().Name + tempSRPLoggerString, MethodBase.GetCurrentMethod().
					DeclaringType.Name, OutputKey.Exception, true, false);
			}
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			// The Help button raises SetupScreenHelp through the same path.
			string tempSRPLoggerString = "";
			try
			{
				tempSRPLoggerString = " : " + this.lg.LoggerName;
				lg.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.SetupScreenHelp);
			}
			catch (System.Exception except)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(except, System.Reflection.MethodBase.
					GetCurrentMethod().Name + tempSRPLoggerString, MethodBase.GetCurrentMethod().
					DeclaringType.Name, OutputKey.Exception, true, false);
			}
		}

		private void groupButtons_Resize(object sender, System.EventArgs e)
		{
			// Resize to fit in the middle: (optimized, hack)
			// If not adjust anymore, don't hide partially, place them sequentially
			// 		from the right
			string tempSRPLoggerString = "";
			try
			{
				// Places the buttons right to left, each 13 px left of the next: with a 616 px
				// group and 75 px buttons this gives Cancel 528, Apply 440 and OK 352, with Help
				// at 16.
				tempSRPLoggerString = " : " + lg.LoggerName;
				int canceLeft = 0;
				int applyLeft = 0;
				int okLeft    = 0;
				int helpLeft  = 0;
				canceLeft = this.groupButtons.Width - (this.buttonCancel.Width + 13);		//13 is scroll width 
				if (canceLeft < 0)
				{
					canceLeft = 0;
				}
				else
				{
					applyLeft = canceLeft - (this.buttonApply.Width + 13);					//13 is scroll width
					// When a button no longer fits, it moves to 13 px left of its right neighbour,
					// or to 0 when that neighbour is already at 0, so buttons overlap rather than
					// go off the left edge.
					if (applyLeft < 0)
					{
						if ( canceLeft > 0 )
							applyLeft = canceLeft - 13;
						else
							applyLeft = 0;
					}
					okLeft = applyLeft - (this.buttonOK.Width + 13);						//13 is scroll width
					if (okLeft < 0)
					{
						if ( applyLeft > 0 )
							okLeft = applyLeft - 13;
						else
							okLeft = 0;
					}
					helpLeft = 16;
					// Help stays at 16 unless OK has moved left of that point; then Help moves to
					// 13 px left of OK, or to 0.
					if (okLeft < helpLeft)
					{
						if ( okLeft > 0 )
							helpLeft = okLeft - 13;
						else
							helpLeft = 0;
					}
				}
				this.buttonCancel.Left = canceLeft;
				this.buttonApply.Left = applyLeft;
				this.buttonOK.Left = okLeft;
				this.buttonHelp.Left = helpLeft;
			}
			catch (System.Exception except)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(except, System.Reflection.MethodBase.
					GetCurrentMethod().Name + tempSRPLoggerString, MethodBase.GetCurrentMethod().
					DeclaringType.Name, OutputKey.Exception, true, false);
			}
		}
	}
}
