/*
 * Shows one logger's status as a collapsible tree in a C1FlexGrid. The tree has a header row, a
 * status row, sampling and memory sections, an optional alarm dial-out section, and then one
 * equal-sized block of rows for each channel. UpdateControls builds the rows when fresh is true;
 * otherwise it rewrites text into the same rows by stepping a row counter in the same order, so
 * both passes must visit the same rows. ChannelRowStart and ChannelNumberOfRows are measured
 * during the fresh build and shared by the realtime update, selection colouring, click mapping and
 * tooltips to find each channel's rows. Calls from other threads are posted to the UI thread, and
 * mouse clicks and closing are reported back to the logger.
 */
#region "Imports"
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using C1.Win.C1FlexGrid;
using System.Collections.Generic;
using System.Text;
#endregion

namespace ACR.SR_SRPLogger {
	/// <summary>
	/// Summary description for SRPStatusGUI2.
	/// </summary>
	public class SRPStatusGUI2 : UserControl {
		/// <summary>
		/// Localized caption for the channel type, reloaded on every UpdateControls call and used
		/// as the first label of the channel tooltip in LoggerStatus_MouseMove.
		/// </summary>
		private string ChtypeCaption;
		/// <summary>
		/// Mirrors the tooltip preference: copied from it in UpdateControls and set to false in
		/// LoggerStatus_MouseMove when the preference is off.
		/// </summary>
		private bool ToolTipOn = false;
		/// <summary>
		/// Localized caption for the channel equation, reloaded with ChtypeCaption and used as the
		/// second label of the channel tooltip.
		/// </summary>
		private string EquationCaption;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The logger being displayed. It supplies every value shown, and it is notified when the
		/// control closes and when the grid is clicked.
		/// </summary>
		private SR_SRPLogger lg;

		/// <summary>
		/// Single grid that holds the whole tree; column 0 is the tree column and rows are grouped
		/// into nodes by level.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid LoggerStatus;
		private C1.Win.C1FlexGrid.CellStyle Custom_FirstLevel;
		private C1.Win.C1FlexGrid.CellStyle Custom_Style1;
		private C1.Win.C1FlexGrid.CellStyle Custom_Style2;
		/// <summary>
		/// Bold red on light grey, registered with the grid under its own name; per-channel
		/// colouring of realtime values is done through RealtimeNormalStyles instead.
		/// </summary>
		private C1.Win.C1FlexGrid.CellStyle RealtimeAlarmHighStyle;
		private C1.Win.C1FlexGrid.CellStyle RealtimeAlarmLowStyle;
		/// <summary>
		/// One style per channel index. UpdateRealtime changes the fore colour of a single style,
		/// so only that channel's realtime cell changes colour.
		/// </summary>
		private C1.Win.C1FlexGrid.CellStyle[] RealtimeNormalStyles;
		private C1.Win.C1FlexGrid.CellStyle UnitStyle;
		private C1.Win.C1FlexGrid.CellStyle LeftBlank_Style;
		/// <summary>
		/// Channel index of the last click on a checked channel block, or -1. It is set in
		/// LoggerStatus_BeforeMouseDown and sent to the logger by LoggerStatus_MouseDown.
		/// </summary>
		private short ClickItem = -1;
		/// <summary>
		/// Per-channel styles for the high alarm value cell, typed as double and shown with five
		/// decimals.
		/// </summary>
		private CellStyle[] HighAlarmValueStyles;
		// For row of channel data
		int ChannelRowStart = 0;
		/// <summary>
		/// Rows in one channel block, measured from channel 0 on a fresh build. With alarm dial-out
		/// the block is header, alarm label, alarm values, alarm span, alarm time, calibration
		/// label and calibration values (7 rows); without it, header and the two calibration rows
		/// (3 rows).
		/// </summary>
		int ChannelNumberOfRows = 0;
		/// <summary>
		/// Per-channel styles for the low alarm value cell, typed as double and shown with five
		/// decimals.
		/// </summary>
		private CellStyle[] LowAlarmValueStyles;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Row that holds the baud rate and phone number. LoggerStatus_MouseMove shows the phone
		/// tooltip over columns 3 to 5 of this row, but only when dial-out is supported.
		/// </summary>
		private int AlarmDialStringRow = 0;

		/// <summary>
		/// InitializeComponent must run first because every style below is added to LoggerStatus.
		/// The cast requires an SR_SRPLogger and throws InvalidCastException for any other
		/// BaseLogger type.
		/// </summary>
		public SRPStatusGUI2(BaseLogger argBLogger) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The style arrays below are sized from this logger, so it must be set before they are
			// built.
			lg = (SR_SRPLogger)argBLogger;

			#region "Set up Control Styles"
			// Set before the styles because each bold font below is derived from
			// LoggerStatus.Font.
			LoggerStatus.Font = new Font("Arial", 9);
			ClickItem = -1;
			// Header style for label rows: bold on light grey, the same grey that
			// LoggerStatus_AfterSelChange uses for these rows.
			Custom_Style1 = LoggerStatus.Styles.Add("Style1");
			Custom_Style1.Font = new Font(LoggerStatus.Font, FontStyle.Bold);
			Custom_Style1.BackColor = Color.LightGray;
			Custom_Style2 = LoggerStatus.Styles.Add("Style2");
			Custom_Style2.Display = DisplayEnum.ImageOnly;
			Custom_Style2.BackColor = Color.LightGray;

			// Darker bold style applied to the whole top row (columns 0 to 8) on a fresh build.
			Custom_FirstLevel = LoggerStatus.Styles.Add("StyleFirstLevel");
			Custom_FirstLevel.Font = new Font(LoggerStatus.Font, FontStyle.Bold);
			Custom_FirstLevel.BackColor = Color.DarkGray;

			UnitStyle = LoggerStatus.Styles.Add("UnitStyle");
			UnitStyle.TextAlign = TextAlignEnum.LeftCenter;
			UnitStyle.DataType = typeof(string);

			// White bold style for the indented left cells of section rows and for the detail rows
			// under them.
			LeftBlank_Style = LoggerStatus.Styles.Add("LeftBlank_Style");
			LeftBlank_Style.BackColor = Color.White;
			LeftBlank_Style.Font = new Font(LoggerStatus.Font, FontStyle.Bold);

			// Realtime Alarm Styles
			RealtimeAlarmHighStyle = LoggerStatus.Styles.Add("RealtimeAlarmHighStyle");
			RealtimeAlarmHighStyle.Font = new Font(LoggerStatus.Font, FontStyle.Bold);
			RealtimeAlarmHighStyle.ForeColor = Color.Red;
			RealtimeAlarmHighStyle.BackColor = Color.LightGray;

			RealtimeAlarmLowStyle = LoggerStatus.Styles.Add("RealtimeAlarmLowStyle");
			RealtimeAlarmLowStyle.Font = new Font(LoggerStatus.Font, FontStyle.Bold);
			RealtimeAlarmLowStyle.ForeColor = Color.Blue;
			RealtimeAlarmLowStyle.BackColor = Color.LightGray;

            // The arrays are sized by the maximum channel count, not the current one, so any
            // channel index k used in UpdateControls or UpdateRealtime has a style. Here k must
            // stay below MaximumNumberOfChannels.
            LowAlarmValueStyles = new CellStyle[lg.MaximumNumberOfChannels];
			HighAlarmValueStyles = new CellStyle[lg.MaximumNumberOfChannels];
			RealtimeNormalStyles = new CellStyle[lg.MaximumNumberOfChannels];
			for (int i = 0; i < lg.MaximumNumberOfChannels; i++) {
                // Each style gets a distinct name that includes its index, so each channel's cells
                // can be styled on their own.
                LowAlarmValueStyles[i] = LoggerStatus.Styles.Add(string.Format("LowAlarmValueStyle{0}", i));
				LowAlarmValueStyles[i].TextAlign = TextAlignEnum.LeftCenter;
				LowAlarmValueStyles[i].DataType = typeof(double);
				LowAlarmValueStyles[i].Format = "F5";

				HighAlarmValueStyles[i] = LoggerStatus.Styles.Add(string.Format("HighAlarmValueStyle{0}", i));
				HighAlarmValueStyles[i].TextAlign = TextAlignEnum.LeftCenter;
				HighAlarmValueStyles[i].DataType = typeof(double);
				HighAlarmValueStyles[i].Format = "F5";

				// This name must match the lookup "RealtimeNormalStyle" + i in UpdateRealtime, or
				// that lookup will not find the channel's style.
				RealtimeNormalStyles[i] = LoggerStatus.Styles.Add("RealtimeNormalStyle" + i.ToString());
				RealtimeNormalStyles[i].Font = new Font(LoggerStatus.Font, FontStyle.Bold);
				RealtimeNormalStyles[i].ForeColor = Color.Black;
				RealtimeNormalStyles[i].BackColor = Color.LightGray;
			}
			#endregion
			// Fills the parent; the grid itself is docked to fill this control.
			Dock = DockStyle.Fill;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// The designer components are disposed only on the disposing path. The logger
			// notification below runs on both paths, after the base class has released the
			// control.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
			
			// Call into the parent to let them know that the GUI has been closed
			lg.StatusGUIClosed();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.LoggerStatus = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.LoggerStatus)).BeginInit();
			this.SuspendLayout();
			// 
			// LoggerStatus
			// 
			this.LoggerStatus.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.LoggerStatus.AllowEditing = false;
			this.LoggerStatus.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.LoggerStatus.ColumnInfo = "5,1,0,0,0,85,Columns:";
			this.LoggerStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LoggerStatus.Location = new System.Drawing.Point(0, 0);
			this.LoggerStatus.Name = "LoggerStatus";
			this.LoggerStatus.Rows.Count = 1;
			this.LoggerStatus.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.LoggerStatus.ScrollTrack = false;
			this.LoggerStatus.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
			this.LoggerStatus.ShowSort = false;
			this.LoggerStatus.Size = new System.Drawing.Size(640, 344);
			this.LoggerStatus.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\t" +
				"Highlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highli" +
				"ght;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:App" +
				"Workspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;Fore" +
				"Color:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{" +
				"BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDar" +
				"k;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubt" +
				"otal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDa" +
				"rkDark;ForeColor:White;}\t");
			this.LoggerStatus.TabIndex = 1;
			this.LoggerStatus.TabStop = false;
			this.LoggerStatus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LoggerStatus_MouseDown);
			this.LoggerStatus.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LoggerStatus_MouseMove);
			this.LoggerStatus.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.LoggerStatus_AfterSelChange);
			this.LoggerStatus.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.LoggerStatus_AfterCollapse);
			this.LoggerStatus.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(this.LoggerStatus_BeforeMouseDown);
			// 
			// SRPStatusGUI2
			// 
			this.Controls.Add(this.LoggerStatus);
			this.Name = "SRPStatusGUI2";
			this.Size = new System.Drawing.Size(640, 344);
			this.Load += new System.EventHandler(this.SRPStatusGUI2_Load);
			((System.ComponentModel.ISupportInitialize)(this.LoggerStatus)).EndInit();
			this.ResumeLayout(false);

		}
        #endregion

		// Callback interface for showing realtime value to user
		public void UpdateRealtime() {
			// Any exception is reported to the console through the preferences singleton and not
			// passed on, so a failure here does not reach the realtime thread that called it.
			try {
				// Invoke requiered to be thread safe !  This method may be called from the
				// Realtime thread and the UI thread !
				if (this.InvokeRequired) {
					// BeginInvoke queues the same call on the UI thread and returns at once
					// without waiting. The queued call finds InvokeRequired false and does the
					// work.
					this.BeginInvoke(new UpdateRealtimeDelegate(this.UpdateRealtime), new object[] {});
					return;
				}

				// Update the Realtime display value
                if (ChannelNumberOfRows != 0 && ChannelRowStart != 0) {
                    for (int i = 0; i < lg.Channels.Count; ++i) {
                        // Each channel's header row is at a fixed stride. For example, with
                        // ChannelRowStart 10 and 7 rows per block, channel 2's header is row 24.
                        int index = i * ChannelNumberOfRows + ChannelRowStart;
                        // To check array out of boundary 
                        if (index >= 0 && index < LoggerStatus.Rows.Count) {
                            // Columns 4 and 5 of the header row form the realtime value cell,
                            // styled with RealtimeNormalStyles[i] on a fresh build.
                            CellRange EditRowRange = LoggerStatus.GetCellRange(index, 4, index, 5);
                            // The colour follows the logger's current alarm state for channel i.
                            // Any state other than high, low or normal leaves the previous colour
                            // in place.
                            AlarmConditionKey ConditionKey = lg.GetAlarmCondition(i);

                            // Changing this shared style object recolours every cell that uses it,
                            // which is only channel i's realtime cell.
                            CellStyle cs = LoggerStatus.Styles["RealtimeNormalStyle" + i.ToString()];
                            if (ConditionKey == AlarmConditionKey.ALARMCONDITION_HIGH) {
                                cs.ForeColor = Color.Red;
                            } else if (ConditionKey == AlarmConditionKey.ALARMCONDITION_LOW) {
                                cs.ForeColor = Color.Blue;
                            } else if (ConditionKey == AlarmConditionKey.ALARMCONDITION_NORMAL) {
                                cs.ForeColor = Color.Black;
                            }

                            // Setting Data on the range writes the engineering value into both
                            // cells of the realtime cell. The cast throws if the channel is not a
                            // CSRXChannel; that is caught below.
                            EditRowRange.Data = ((CSRXChannel)lg.Channels[i]).EngString;
                        }
                    }
                }
			} catch (Exception e) {
				// The method name and the logger's ExcptInfo identify where the error came from.
				// Output goes to the console only.
				Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.CONSOLE_ONLY, true, false);
			}
		}

		/// <summary>
		/// Signature used to post UpdateRealtime back onto the UI thread.
		/// </summary>
		private delegate void UpdateRealtimeDelegate();

		/// <summary>
		/// Signature used to post UpdateControls with its fresh flag onto the UI thread.
		/// </summary>
		private delegate void UpdateControlDelegate(bool fresh);
		/// <summary>
		/// When fresh is true, the grid is reset and every row is appended, styled and given its
		/// node level. When fresh is false, only text and check states are rewritten, with l
		/// advanced one row at a time in the same order as the last fresh build. Any row added
		/// under a fresh branch therefore needs a matching l + 1 in its else branch, or later
		/// values land in the wrong rows.
		/// </summary>
		public void UpdateControls(bool fresh) {
			try {
				// Invoke requiered to be thread safe !  This method may be called from the
				// Realtime thread and the UI thread !
				if (this.InvokeRequired) {
					// The fresh flag travels with the posted call, so the UI-thread run makes the
					// same build-or-refresh choice.
					this.BeginInvoke(new UpdateControlDelegate(this.UpdateControls), new object[] {fresh});
					return;
				}
				// A missing grid has no rows to refresh, so the call is forced into a full build.
				if (LoggerStatus == null) {
					LoggerStatus = new C1FlexGrid();
					fresh = true;
				}
				// Captions are reloaded on every call so tooltips follow the current resource
				// culture.
				ChtypeCaption = SR_SRPLogger.RM.GetString("ChannelType", SR_SRPLogger.CI);
				EquationCaption = SR_SRPLogger.RM.GetString("ChannelEquation", SR_SRPLogger.CI);
				ToolTipOn = Preferences.PrefsSingleton.ToolTips;

				// m tracks the tree node level of the section being written; l is the current row
				// index.
				int m = 0;
				int i = 0;
				int GeneralRow = 0;
				int SamplingRow = 0;
				int MemoryRow = 0;
				int AlarmDialoutRow = 0;
				int CalibrationRow = 0;
				int AllAlarmsRow = 0;
				// For temporary use
				int l = 0;

				// A fresh build sets nine columns, no fixed rows or columns, and column 0 as the
				// tree column. Setting CellRange.Data writes the same value into every cell of the
				// range, and merging lets those equal cells display as one label.
				if (fresh) {
					LoggerStatus.Height = Bounds.Height;
					LoggerStatus.Width = Bounds.Width;
					LoggerStatus.AllowEditing = false;

					LoggerStatus.Rows.Fixed = 0;
					LoggerStatus.Cols.Fixed = 0;

					LoggerStatus.Styles.Normal.Border.Style = BorderStyleEnum.None;
					LoggerStatus.Styles.Normal.TextAlign = TextAlignEnum.LeftCenter;

					LoggerStatus.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
					LoggerStatus.Tree.Column = 0;

					// Cutting the row count back to one discards every earlier row, so the build
					// starts from the header row only.
					LoggerStatus.Rows.Count = 1;
					LoggerStatus.Cols.Count = 9;


					#region "Variables Declaration and Initialization"
					GeneralRow = 0;
					SamplingRow = 0;
					MemoryRow = 0;
					AlarmDialoutRow = 0;
					CalibrationRow = 0;
					AllAlarmsRow = 0;
					#endregion


				}
				// Row 0 is the header row, and l starts there for both kinds of pass.
				l = 0;
				i = l;
				if (fresh) {
					LoggerStatus.Styles.Highlight.ForeColor = Color.Black;
					LoggerStatus.Styles.Highlight.BackColor = Color.DarkGray;
					LoggerStatus.Rows[i].AllowMerging = true;
					LoggerStatus.Rows[i].IsNode = true;
					// m is 0 here, so the header is the top-level node.
					LoggerStatus.Rows[i].Node.Level = m;

					CellRange rHeader = LoggerStatus.GetCellRange(0, 0, 0, 8);
					rHeader.Style = Custom_FirstLevel;
				}

				// The label takes the serial number plus the description. When LoggerDescription
				// is empty, the description stored in the database (m_DescFromDB) is used instead.
				CellRange rangeLabel = LoggerStatus.GetCellRange(0, 0, 0, 3);
				if (lg.LoggerDescription.Length == 0) {
					rangeLabel.Data = lg.SerialNumber + " " + lg.m_DescFromDB;
				} else {
					rangeLabel.Data = lg.SerialNumber + " " + lg.LoggerDescription;
				}
				rangeLabel = LoggerStatus.GetCellRange(0, 6, 0, 7);
				rangeLabel.Data = SR_SRPLogger.RM.GetString("Firmware", SR_SRPLogger.CI) + " " + lg.VersionString;
				rangeLabel = LoggerStatus.GetCellRange(0, 4, 0, 5);
				// The battery percentage is rounded to a whole number by "F0"; for example, 87.6
				// shows as "88%".
				rangeLabel.Data = string.Format("{0} : {1}%", SR_SRPLogger.RM.GetString("Battery", SR_SRPLogger.CI), lg.m_BatteryVoltagePercent.ToString("F0"));

				#region "Status Messages"
				// The status section is a level-1 node.
				m++;
				// A fresh pass appends a new row; a refresh pass steps to the row that the fresh
				// pass appended here.
				if (fresh) {
					l = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();
					LoggerStatus.Rows[l].AllowMerging = true;
				} else {
					l = l + 1;
				}
				// Kept so the end of a fresh build can set this row's expansion.
				GeneralRow = l; // So that later we can change the cell's format for new data
				LoggerStatus[l, 0] = string.Format("{0}", SR_SRPLogger.RM.GetString("Status", SR_SRPLogger.CI));
				if (fresh) {
					rangeLabel = LoggerStatus.GetCellRange(l, 0, l, LoggerStatus.Cols.Count - 1);
					rangeLabel.Style = Custom_Style1;
				}
				// State 4 shows the dormant text followed by a fill note.
				if (lg.m_LoggerState == 4) {
					rangeLabel = LoggerStatus.GetCellRange(l, 1, l, 7);
					rangeLabel.Data = SR_SRPLogger.RM.GetString("DormantFor", SR_SRPLogger.CI) + lg.Second2DateTimeString(lg.m_Dormant);
                    // To add What percentage is it 
                    if (lg.IsFastSampleMode == false) {
                        // When the logger is not in fast sample mode, the note reads as a full
                        // reading no matter how many readings are stored.
                        rangeLabel.Data = rangeLabel.Data + string.Format(" ( {0} ) ", SR_SRPLogger.RM.GetString("FullReading", SR_SRPLogger.CI));
                    } else if (lg.UserCapacity == lg.NumberOfReadings) {
                        rangeLabel.Data = rangeLabel.Data + string.Format(" ( {0} ) ", SR_SRPLogger.RM.GetString("FullReading", SR_SRPLogger.CI));
                    } else {
                        float PercentageF = 0.0F;
                        // Guards the division below when the user capacity is zero.
                        if (lg.UserCapacity == 0) {
                            PercentageF = 0.0f;
                        } else {
                            // Fill ratio as a percentage; for example, 1500 readings of a 6000
                            // capacity gives 25.00.
                            PercentageF = ((float)(lg.NumberOfReadings)) / ((float)(lg.UserCapacity));
                            PercentageF = PercentageF * 100;
                        }
                        rangeLabel.Data = rangeLabel.Data + string.Format(" ( {0}{1} )", PercentageF.ToString("F2"), SR_SRPLogger.RM.GetString("PercentFull", SR_SRPLogger.CI));
                    }
				} else if (lg.m_LoggerState == 1) {
					// State 1 shows the start-delay label in columns 1 to 2 and the delayed start
					// time in columns 3 to 7.
					rangeLabel = LoggerStatus.GetCellRange(l, 1, l, 2);
					rangeLabel.Data = SR_SRPLogger.RM.GetString("StartDelayAt", SR_SRPLogger.CI);
					rangeLabel = LoggerStatus.GetCellRange(l, 3, l, 7);
					rangeLabel.Data = lg.TimeDelayStart.ToLongDateString() + " " + lg.TimeDelayStart.ToLongTimeString();
				} else {
					// Every other state builds a logging or empty message in columns 1 to 7, with
					// a fill percentage.
					float PercentageF = 0.0F;

                    if (lg.UserCapacity == 0) {
                        PercentageF = 0.0f;
                    } else {
                        // When fewer free slots remain than there are active channels, a remainder
                        // term is added to the reading count. Because * , % and / share
                        // precedence, the term is ((UserCapacity*2) % (N*2)) / 2. For example,
                        // with capacity 1000, 998 readings and 3 active channels, this is (2000 %
                        // 6) / 2 = 1 with integer counts, giving 99.9%.
                        if (lg.UserCapacity - lg.NumberOfReadings < lg.NumberOfActiveInSituSRX && lg.NumberOfActiveInSituSRX > 0) {
                            PercentageF = ((float)(lg.NumberOfReadings + (lg.UserCapacity * 2) % (uint)(lg.NumberOfActiveInSituSRX * 2) / 2)) / ((float)(lg.UserCapacity));
                        } else {
                            PercentageF = ((float)(lg.NumberOfReadings)) / ((float)(lg.UserCapacity));
                        }
                        PercentageF = PercentageF * 100;
                    }

					// Time between the first and last stored reading; the sample interval is added
					// to it below.
					TimeSpan LoggingTimeSpan = lg.TimeEnd.Subtract(lg.TimeStart);

					rangeLabel = LoggerStatus.GetCellRange(l, 1, l, 7);
                    // With no readings or no capacity, the message depends on the active channel
                    // count and the state, and no percentage is added.
                    if(lg.NumberOfReadings == 0 || lg.UserCapacity == 0) {
						if (lg.NumberOfActiveInSituSRX == 0) {
							rangeLabel.Data = string.Format("{0} ", SR_SRPLogger.RM.GetString("Hibernating", SR_SRPLogger.CI)) + " & " 
                                + string.Format("{0} ", SR_SRPLogger.RM.GetString("EmptyLogger", SR_SRPLogger.CI)) + " & "
                                + string.Format("{0} ", SR_SRPLogger.RM.GetString("NoActive", SR_SRPLogger.CI));
						} else if (lg.m_LoggerState == 2) {
                            // State 2 adds the time to the next sample, shown with two decimals.
                            rangeLabel.Data = string.Format("{0} ", SR_SRPLogger.RM.GetString("EmptyLogger", SR_SRPLogger.CI)) + 
                                " & will start logging in: " + lg.SecondsUntilNextSample.ToString("F2") + " seconds";
						} else if (lg.m_LoggerState == 5) {
                            rangeLabel.Data = string.Format("{0} ", SR_SRPLogger.RM.GetString("Hibernating", SR_SRPLogger.CI)) + " & "
                                + string.Format("{0} ", SR_SRPLogger.RM.GetString("EmptyLogger", SR_SRPLogger.CI));
						} else {
                            rangeLabel.Data = string.Format("{0} ", SR_SRPLogger.RM.GetString("EmptyLogger", SR_SRPLogger.CI)) + " & "
                                + string.Format("({0}) ", lg.m_LoggerState);
						}
					} else {
						// The result of LoggingSpan.TotalSeconds provides the seconds number until the last Logging point, 
						// So we have to add Sample Interval to get the whole logging time.
						LoggingTimeSpan = LoggingTimeSpan.Add(new TimeSpan((long) (lg.SampleRate*10000000))); 
                        // State 5 shows only the hibernating word before the percentage.
                        if (lg.m_LoggerState == 5) {
                            rangeLabel.Data = string.Format("{0} ", SR_SRPLogger.RM.GetString("Hibernating", SR_SRPLogger.CI));
                        } else {
                            rangeLabel.Data = string.Format("{0} ", SR_SRPLogger.RM.GetString("LoggingFor", SR_SRPLogger.CI));

                            // A zero span shows only its seconds part. Otherwise each of days,
                            // hours, minutes and seconds is added only when it is non-zero, using
                            // the plural key above 1. For example, 1 day, 2 hours, 0 minutes and 5
                            // seconds gives "1 Day,2 Hours,5 Seconds" after the logging prefix.
                            if (LoggingTimeSpan.TotalSeconds == 0) {
                                rangeLabel.Data = rangeLabel.Data + string.Format("{0} {1},", LoggingTimeSpan.Seconds,
                                    SR_SRPLogger.RM.GetString("Second", SR_SRPLogger.CI));
                            } else {
                                if (LoggingTimeSpan.Days > 1) {
                                    rangeLabel.Data = rangeLabel.Data + string.Format("{0} {1},", LoggingTimeSpan.Days,
                                        SR_SRPLogger.RM.GetString("Days", SR_SRPLogger.CI));
                                } else if (LoggingTimeSpan.Days == 1) {
                                    rangeLabel.Data = rangeLabel.Data + string.Format("{0} {1},", LoggingTimeSpan.Days,
                                        SR_SRPLogger.RM.GetString("Day", SR_SRPLogger.CI));
                                }

                                if (LoggingTimeSpan.Hours > 1) {
                                    rangeLabel.Data = rangeLabel.Data + string.Format("{0} {1},", LoggingTimeSpan.Hours,
                                        SR_SRPLogger.RM.GetString("Hours", SR_SRPLogger.CI));
                                } else if (LoggingTimeSpan.Hours == 1) {
                                    rangeLabel.Data = rangeLabel.Data + string.Format("{0} {1},", LoggingTimeSpan.Hours,
                                        SR_SRPLogger.RM.GetString("Hours", SR_SRPLogger.CI));
                                }

                                if (LoggingTimeSpan.Minutes > 1) {
                                    rangeLabel.Data = rangeLabel.Data + string.Format("{0} {1},", LoggingTimeSpan.Minutes,
                                        SR_SRPLogger.RM.GetString("Minutes", SR_SRPLogger.CI));
                                } else if (LoggingTimeSpan.Minutes == 1) {
                                    rangeLabel.Data = rangeLabel.Data + string.Format("{0} {1},", LoggingTimeSpan.Minutes,
                                        SR_SRPLogger.RM.GetString("Minute", SR_SRPLogger.CI));
                                }

                                if (LoggingTimeSpan.Seconds > 1) {
                                    rangeLabel.Data = rangeLabel.Data + string.Format("{0} {1}", LoggingTimeSpan.Seconds,
                                        SR_SRPLogger.RM.GetString("Seconds", SR_SRPLogger.CI));
                                } else if (LoggingTimeSpan.Seconds == 1) {
                                    rangeLabel.Data = rangeLabel.Data + string.Format("{0} {1}", LoggingTimeSpan.Seconds,
                                        SR_SRPLogger.RM.GetString("Second", SR_SRPLogger.CI));
                                }
                            }
                        }

                        // The same fill percentage is added whether or not any channel is active.
                        if (lg.NumberOfActiveInSituSRX > 0) {
                            rangeLabel.Data = rangeLabel.Data + string.Format(" ( {0}{1} )", PercentageF.ToString("F2"), SR_SRPLogger.RM.GetString("PercentFull", SR_SRPLogger.CI));
                        } else {
                            rangeLabel.Data = rangeLabel.Data + string.Format(" ( {0}{1} )", PercentageF.ToString("F2"), SR_SRPLogger.RM.GetString("PercentFull", SR_SRPLogger.CI));
                        }
					}
				} 

                // State 0 falls into the general branch above, so rangeLabel still covers columns
                // 1 to 7 of the status row, and its whole text is replaced by the stopped word.
                if (lg.m_LoggerState == 0) {
                    rangeLabel.Data = "";
                    rangeLabel.Data = rangeLabel.Data + SR_SRPLogger.RM.GetString("Stopped", SR_SRPLogger.CI);
				}

				#region "Show error message, judged by Flags"

				//  Brown Out Reset                         (0x1000)
				//  Master Clear from Sleep                 (0x4000)
				//  Normal Power Up                         (0x2000)
				//  Watch dog Time out                      (0x8000)

				if ((lg.m_Flags & 0xFF00) != 0) {
					// Only bits 0x0800 to 0x8000 are kept. The texts are added in the order of the
					// checks below; for example, flags 0x3000 add " - Brown Out Reset - Normal
					// Power Up".
					UInt16 FlagsMask = (UInt16)(lg.m_Flags & 0xF800);

					if ((FlagsMask & 0x1000) != 0) {
						rangeLabel.Data = rangeLabel.Data + " - Brown Out Reset";
					}
					if ((FlagsMask & 0x4000) != 0) {
						rangeLabel.Data = rangeLabel.Data + " - Master Clear from Sleep";
					}
					if ((FlagsMask & 0x2000) != 0) {
						rangeLabel.Data = rangeLabel.Data + " - Normal Power Up";
					}
					if ((FlagsMask & 0x8000) != 0) {
						rangeLabel.Data = rangeLabel.Data + " - Watch Dog Time Out";
					}

					if ((FlagsMask & 0x0800) != 0) {
						rangeLabel.Data = rangeLabel.Data + " - Stack Overflow";
					}
					if ((FlagsMask & 0x0400) != 0) {
						rangeLabel.Data = rangeLabel.Data + " - Stack Underflow";
					}
					if ((FlagsMask & 0x0200) != 0) {
						rangeLabel.Data = rangeLabel.Data + " - Unknown Reset";
					}
				}
				#endregion
				// On a fresh build, the status row becomes a collapsed level-1 node. It stays
				// collapsed at the end because GeneralRow is set to collapse there too.
				if (fresh) {
					LoggerStatus.Rows[l].IsNode = true;
					LoggerStatus.Rows[l].Node.Level = m;
					LoggerStatus.Rows[l].Node.Expanded = false;
				}
				#endregion

				#region "Sensor Definition"
				// The sampling section is a level-2 node, listed under the status node.
				m++;
				if (fresh) {
					l = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();
					LoggerStatus.Rows[l].AllowMerging = true;
					LoggerStatus.Rows[l].AllowEditing = false;

					LoggerStatus.Rows[l].IsNode = true;
					LoggerStatus.Rows[l].Node.Level = m;
					LoggerStatus.Rows[l].Node.Expanded = false;
				} else {
					l++;
				}

				// Kept so the end of a fresh build can expand the sampling section.
				SamplingRow = l;
				rangeLabel = LoggerStatus.GetCellRange(l, 0, l, 1);
				rangeLabel.Data = SR_SRPLogger.RM.GetString("Sampling", SR_SRPLogger.CI);
				LoggerStatus[l, 3] = SR_SRPLogger.RM.GetString("SampleInterval", SR_SRPLogger.CI);
				LoggerStatus[l, 2] = SR_SRPLogger.RM.GetString("SampleMode", SR_SRPLogger.CI);
				// The battery switch headings (columns 5 to 8) appear only on loggers that support
				// the switch; the value row below follows the same check.
				if (lg.IsBatterySwitchSupported) {
					rangeLabel = LoggerStatus.GetCellRange(l, 5, l, 6);
					rangeLabel.Data = SR_SRPLogger.RM.GetString("BatterySwitch", SR_SRPLogger.CI);
					rangeLabel = LoggerStatus.GetCellRange(l, 7, l, 8);
					rangeLabel.Data = SR_SRPLogger.RM.GetString("BatterySwitchDelay", SR_SRPLogger.CI);
				}
				
				// The label row is grey from column 1 onward; then columns 0 to 1 are set back to
				// the white indent style.
				if (fresh) {
					rangeLabel = LoggerStatus.GetCellRange(l, 1, l, LoggerStatus.Cols.Count - 1);
					rangeLabel.Style = Custom_Style1;
					rangeLabel = LoggerStatus.GetCellRange(l, 0, l, 1);
					rangeLabel.Style = LeftBlank_Style;
				}

				// Values sit in the row just below their headings, one column each.
				if (fresh) {
					l = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();
				} else {
					l = l + 1;
				}

				LoggerStatus.Rows[l].AllowMerging = true;

				LoggerStatus[l, 3] = lg.SampleRate.ToString();
				// The singular unit is used for an interval of 1 second or less.
				if (lg.SampleRate > 1 ) {
					LoggerStatus[l, 4] = SR_SRPLogger.RM.GetString("Seconds", SR_SRPLogger.CI);
				} else {
					LoggerStatus[l, 4] = SR_SRPLogger.RM.GetString("Second", SR_SRPLogger.CI);
				}
				if (lg.IsFastSampleMode) {
					LoggerStatus[l, 2] = SR_SRPLogger.RM.GetString("FastSample", SR_SRPLogger.CI);
				} else {
					LoggerStatus[l, 2] = SR_SRPLogger.RM.GetString("NormalSample", SR_SRPLogger.CI);
				}

				if (lg.IsBatterySwitchSupported) {
					rangeLabel = LoggerStatus.GetCellRange(l, 5, l, 6);
					if (lg.IsBatterySwitchEnabled) {
						rangeLabel.Data = SR_SRPLogger.RM.GetString("Enabled", SR_SRPLogger.CI);
					} else {
						rangeLabel.Data = SR_SRPLogger.RM.GetString("Disabled", SR_SRPLogger.CI);
					}
					// Each counter step is 1/4096 second; for example, 8192 counts shows "2.0"
					// with the plural unit.
					double dTemp = lg.BatterySwitchCounter * 0.000244140625;	// Binary Time Register(BTR) 1 count = 0.000244140625 Seconds
					LoggerStatus[l, 7] = string.Format("{0}", dTemp.ToString("F1"));
					if (dTemp > 1) {
                        LoggerStatus[l, 8] = string.Format("{0}", SR_SRPLogger.RM.GetString("Seconds", SR_SRPLogger.CI));
					} else {
                        LoggerStatus[l, 8] = string.Format("{0}", SR_SRPLogger.RM.GetString("Second", SR_SRPLogger.CI));
					}
				}
				#endregion

				#region "Memory"
				// The level is set to 2 directly rather than incremented, so memory is a sibling
				// of sampling.
				m = 2; // Node's Level
				if (fresh) {
					l = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();
					LoggerStatus.Rows[l].AllowEditing = false;

					LoggerStatus.Rows[l].IsNode = true;
					LoggerStatus.Rows[l].Node.Level = m;
					LoggerStatus.Rows[l].Node.Expanded = false;
					LoggerStatus.Rows[l].AllowMerging = true;

					// The node ends expanded, overriding the false set a few lines above.
					LoggerStatus.Rows[l].Node.Expanded = true;
				} else {
					l = l + 1;
				}
				// Kept so the end of a fresh build can expand the memory section.
				MemoryRow = l;
				rangeLabel = LoggerStatus.GetCellRange(l, 0, l, 1);
				rangeLabel.Data = SR_SRPLogger.RM.GetString("Memory", SR_SRPLogger.CI);
				LoggerStatus[l, 2] = SR_SRPLogger.RM.GetString("MemoryUsage", SR_SRPLogger.CI);
				rangeLabel = LoggerStatus.GetCellRange(l, 3, l, 4);
				rangeLabel.Data = SR_SRPLogger.RM.GetString("LoggerStart", SR_SRPLogger.CI);
				rangeLabel = LoggerStatus.GetCellRange(l, 5, l, 6);
				rangeLabel.Data = SR_SRPLogger.RM.GetString("LoggerEnd", SR_SRPLogger.CI);

				if (fresh) {
					rangeLabel = LoggerStatus.GetCellRange(l, 1, l, LoggerStatus.Cols.Count - 1);
					rangeLabel.Style = rangeLabel.Style = Custom_Style1;
					rangeLabel = LoggerStatus.GetCellRange(l, 0, l, 1);
					rangeLabel.Style = LeftBlank_Style;
					LoggerStatus.Rows[l].AllowEditing = false;
				}
				// From the second line, specifid the detail memory usage
				if (fresh) {
					l = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();
					LoggerStatus.Rows[l].AllowMerging = true;
				} else {
					l = l + 1;
				}
				rangeLabel = LoggerStatus.GetCellRange(l, 3, l, 4);
				// ToLocalTime treats a DateTime whose Kind is Unspecified as UTC when it converts.
				rangeLabel.Data = lg.TimeStart.ToLocalTime().ToShortDateString() + " " + lg.TimeStart.ToLocalTime().ToLongTimeString() + " ";

				rangeLabel = LoggerStatus.GetCellRange(l, 5, l, 6);
                rangeLabel.Data = string.Format(" {0} ", lg.TimeEnd.ToLocalTime().ToShortDateString());
                 rangeLabel.Data = rangeLabel.Data + string.Format("{0}", lg.TimeEnd.ToLocalTime().ToLongTimeString());

				// Shows whether the logger stops when full or keeps writing first-in-first-out.
				if (lg.IsStopWhenFullMode) {
					LoggerStatus[l, 2] = SR_SRPLogger.RM.GetString("StopWhenFull", SR_SRPLogger.CI);
				} else {
					LoggerStatus[l, 2] = SR_SRPLogger.RM.GetString("FIFO", SR_SRPLogger.CI);
				}
				#endregion

				#region "Alarm Dialout"
				// This section adds four rows: the labels, the delay values, the baud/dial-string
				// labels, and the baud/phone values.
				if (lg.IsAlarmDialoutSupported) {
					m = 2;
					if (fresh) {
						l = LoggerStatus.Rows.Count;
						LoggerStatus.Rows.Add();

						LoggerStatus.Rows[l].IsNode = true;
						LoggerStatus.Rows[l].Node.Level = m;
						LoggerStatus.Rows[l].Node.Expanded = false;
						LoggerStatus.Rows[l].AllowMerging = true;
					} else {
						l = l + 1;
					}
					AlarmDialoutRow = l;
					rangeLabel = LoggerStatus.GetCellRange(l, 0, l, 1);
					rangeLabel.Data = SR_SRPLogger.RM.GetString("AlarmDialout", SR_SRPLogger.CI);
					// The check box in column 0 shows whether alarm dial-out is enabled.
					if (lg.LoggerAlarm.IsEnabled) {
						LoggerStatus.SetCellCheck(l, 0, CheckEnum.Checked);
					} else {
						LoggerStatus.SetCellCheck(l, 0, CheckEnum.Unchecked);
					}

					rangeLabel = LoggerStatus.GetCellRange(l, 2, l, 3);
					rangeLabel.Data = SR_SRPLogger.RM.GetString("AlarmDialoutDelayBeforeFirstCalls", SR_SRPLogger.CI);
					rangeLabel = LoggerStatus.GetCellRange(l, 4, l, 5);
					rangeLabel.Data = SR_SRPLogger.RM.GetString("AlarmDialoutDelayBetweenCalls", SR_SRPLogger.CI);
					rangeLabel = LoggerStatus.GetCellRange(l, 6, l, 7);
					rangeLabel.Data = SR_SRPLogger.RM.GetString("AlarmDialoutDelayAfterBackup", SR_SRPLogger.CI);

					if (fresh) {
						rangeLabel = LoggerStatus.GetCellRange(l, 1, l, LoggerStatus.Cols.Count - 1);
						rangeLabel.Style = rangeLabel.Style = Custom_Style1;
						rangeLabel = LoggerStatus.GetCellRange(l, 0, l, 1);
						rangeLabel.Style = LeftBlank_Style;
					}

					// Delays
					if (fresh) {
						l = LoggerStatus.Rows.Count;
						LoggerStatus.Rows.Add();
						LoggerStatus.Rows[l].AllowMerging = false;
					} else {
						l = l + 1;
					}
					// The first delay is shown in seconds as stored. The other two are divided by
					// 60 and shown in minutes; for example, a stored 300 shows as 5.
					LoggerStatus[l, 2] = lg.LoggerAlarm.DelayBeforeFirstCalls;
					LoggerStatus[l, 3] = SR_SRPLogger.RM.GetString("Second", SR_SRPLogger.CI);
					LoggerStatus[l, 4] = (lg.LoggerAlarm.DelayBetweenCalls/60).ToString();
					LoggerStatus[l, 5] = SR_SRPLogger.RM.GetString("Minute", SR_SRPLogger.CI);
					LoggerStatus[l, 6] = (lg.LoggerAlarm.DelayAfterBackup/60).ToString();
					LoggerStatus[l, 7] = SR_SRPLogger.RM.GetString("Minute", SR_SRPLogger.CI);

					// Baudrate
					if (fresh) {
						l = LoggerStatus.Rows.Count;
						LoggerStatus.Rows.Add();
						LoggerStatus.Rows[l].AllowMerging = true;
					} else {
						l = l + 1;
					}
					LoggerStatus[l, 2] = SR_SRPLogger.RM.GetString("BaudRate", SR_SRPLogger.CI);					
					rangeLabel = LoggerStatus.GetCellRange(l, 3, l, 5);
					rangeLabel.Data = SR_SRPLogger.RM.GetString("AlarmDialoutString", SR_SRPLogger.CI);
					// The "disabled for" heading appears only while the after-backup countdown is
					// running; the value row below uses the same check.
					if (lg.LoggerAlarm.DelayAfterBackupCounter > 0) {
						rangeLabel = LoggerStatus.GetCellRange(l, 6, l, LoggerStatus.Cols.Count - 1);
						rangeLabel.Data = SR_SRPLogger.RM.GetString("AlarmDisabledFor", SR_SRPLogger.CI);
					}
					if (fresh) {
						rangeLabel = LoggerStatus.GetCellRange(l, 1, l, LoggerStatus.Cols.Count - 1);
						rangeLabel.Style = rangeLabel.Style = Custom_Style1;
						rangeLabel = LoggerStatus.GetCellRange(l, 0, l, 1);
						rangeLabel.Style = LeftBlank_Style;
					}

					// Baudrate and Phone Number
					if (fresh) {
						l = LoggerStatus.Rows.Count;
						LoggerStatus.Rows.Add();
						LoggerStatus.Rows[l].AllowMerging = true;
					} else {
						l = l + 1;
					}
					// A baud code from 0 to 7 maps to a rate. Code 8, and any other value, shows
					// 115200.
					ushort DialStringBaudRateSRX = (ushort)((CSRXLoggerAlarm)lg.LoggerAlarm).BaudRateSRX;
					switch(DialStringBaudRateSRX) {
						case 0: LoggerStatus[l,2] = "2400"; break;
						case 1: LoggerStatus[l,2] = "4800"; break;
						case 2: LoggerStatus[l,2] = "9600"; break;
						case 3: LoggerStatus[l,2] = "14400"; break;
						case 4: LoggerStatus[l,2] = "19200"; break;
						case 5: LoggerStatus[l,2] = "28800"; break;
						case 6: LoggerStatus[l,2] = "38400"; break;
						case 7: LoggerStatus[l,2] = "57600"; break;
						case 8: 
						default: LoggerStatus[l,2] = "115200"; break;
					}
					// Remembered so LoggerStatus_MouseMove can show the full phone number over
					// this row.
					AlarmDialStringRow = l;
					rangeLabel = LoggerStatus.GetCellRange(l, 3, l, 5);
					rangeLabel.Data = lg.LoggerAlarm.PhoneNumber;
					if (lg.LoggerAlarm.DelayAfterBackupCounter > 0) {
						// The countdown in seconds is shown as optional days plus hh:mm:ss; for
						// example, 90061 shows "1 Day 01:01:01".
						TimeSpan TS = new TimeSpan(0, 0, (int)lg.LoggerAlarm.DelayAfterBackupCounter);
						rangeLabel = LoggerStatus.GetCellRange(l, 6, l, LoggerStatus.Cols.Count - 1);
						rangeLabel.Data = "";
						if (TS.Days > 0) {
							rangeLabel.Data = string.Format("{0} {1} ", TS.Days, SR_SRPLogger.RM.GetString("Day", SR_SRPLogger.CI));
						}
						rangeLabel.Data = rangeLabel.Data + TS.Hours.ToString("D02") + ":" 
							+ TS.Minutes.ToString("D02") + ":" 
							+ TS.Seconds.ToString("D02");
					}
				} else {
					// Channel rows are placed from ChannelRowStart and the block stride, not from
					// l, so this step does not move any channel row.
					l = l + 1;
				}
				#endregion

				#region "Channels"
				// Channel blocks begin at the current row count: 10 when dial-out rows exist and 6
				// when they do not. A refresh pass reuses the stored value.
				if (fresh) {
					ChannelRowStart = LoggerStatus.Rows.Count;
				}

				m = 1;
				// The stride is unknown until channel 0's block is built, so it is zeroed before
				// the first block and measured after it.
				for (int k = 0; k < lg.Channels.Count; k++) {
					if (fresh && k == 0) {
						ChannelNumberOfRows = 0;
					}
					// On a fresh pass, k = 0 gives ChannelRowStart, and later k values give the
					// index of the row about to be appended. A refresh pass lands on the same
					// header rows.
					l = this.ChannelNumberOfRows * k + this.ChannelRowStart;

					if (fresh) {
						LoggerStatus.Rows.Add();
						LoggerStatus.Rows[l].IsNode = true;
						LoggerStatus.Rows[l].Node.Level = m;
						// Collapses the node of the row just above the new channel header.
						LoggerStatus.Rows[l - 1].Node.Expanded = false;
					}
					rangeLabel = LoggerStatus.GetCellRange(l, 0, l, 1);
					// The channel index is stored on the header label.
					// LoggerStatus_BeforeMouseDown reads it back when the block is clicked.
					rangeLabel.UserData = (int)k;
					rangeLabel.Data = SR_SRPLogger.RM.GetString("Channel", SR_SRPLogger.CI) + string.Format(" {0}", ((CSRXChannel)lg.Channels[k]).ChannelNumber);
					if (fresh) {
						rangeLabel = LoggerStatus.GetCellRange(l, 0, l, 3);
						rangeLabel.Style = rangeLabel.Style = Custom_Style1;
						rangeLabel = LoggerStatus.GetCellRange(l, 6, l, LoggerStatus.Cols.Count - 1);
						rangeLabel.Style = rangeLabel.Style = Custom_Style1;
						rangeLabel = LoggerStatus.GetCellRange(l, 4, l, 5);
						// Columns 4 and 5 get this channel's own realtime style, which
						// UpdateRealtime recolours and fills.
						rangeLabel.Style = RealtimeNormalStyles[k];
					}
					// The check box in column 0 shows whether the channel is active.
					if (lg.Channels[k].IsActive) {
						LoggerStatus.SetCellCheck(l, 0, CheckEnum.Checked);
					} else {
						LoggerStatus.SetCellCheck(l, 0, CheckEnum.Unchecked);
					}

					if (fresh) {
						LoggerStatus.Rows[l].AllowMerging = true;
					}

					rangeLabel = LoggerStatus.GetCellRange(l, 2, l, 3);
					rangeLabel.Data = lg.Channels[k].Description;

					rangeLabel = LoggerStatus.GetCellRange(l, 6, l, 7);
					if (lg.Channels[k].IsSpotRead) {
						rangeLabel.Data = SR_SRPLogger.RM.GetString("SampleSpot", SR_SRPLogger.CI);
					} else {
						rangeLabel.Data = SR_SRPLogger.RM.GetString("SampleAverage", SR_SRPLogger.CI);
					}

					// The alarm and calibration sections are level-2 nodes under the level-1
					// channel node.
					m++;
					#region "Alarm"
					if (lg.IsAlarmDialoutSupported) {
						if (fresh) {
							l = LoggerStatus.Rows.Count;
							LoggerStatus.Rows.Add();
							LoggerStatus.Rows[l].AllowMerging = true;

							LoggerStatus.Rows[l].IsNode = true;
							LoggerStatus.Rows[l].Node.Level = m;

							rangeLabel = LoggerStatus.GetCellRange(l, 1, l, LoggerStatus.Cols.Count - 1);
							rangeLabel.Style = Custom_Style1;
							rangeLabel = LoggerStatus.GetCellRange(l, 0, l, 1);
							rangeLabel.Style = LeftBlank_Style;
						} else {
							l = l + 1;
						}
						// Only channel 0's alarm row is recorded; each later channel's alarm row
						// sits at the same offset inside its block.
						if (k == 0) {
							AllAlarmsRow = l; //So that we can set the node to be expanded
						}
						rangeLabel = LoggerStatus.GetCellRange(l, 0, l, 1);
						rangeLabel.Data = SR_SRPLogger.RM.GetString("Alarm", SR_SRPLogger.CI);
						rangeLabel = LoggerStatus.GetCellRange(l, 2, l, 3);
						string ChannelUnitStr = lg.Channels[k].UnitStr;
						if (ChannelUnitStr.Length == 0) {
							rangeLabel.Data = SR_SRPLogger.RM.GetString("ChannelAlarmHigh", SR_SRPLogger.CI);
						} else {
							rangeLabel.Data = SR_SRPLogger.RM.GetString("ChannelAlarmHigh", SR_SRPLogger.CI);
						}
						// The check marks on the high (column 2) and low (column 4) headings show
						// which alarm limits are enabled.
						if (lg.Channels[k].ChannelAlarm.IsHighAlarmEnabled) {
							LoggerStatus.SetCellCheck(l, 2, CheckEnum.Checked);
						} else {
							LoggerStatus.SetCellCheck(l, 2, CheckEnum.Unchecked);
						}
						rangeLabel = LoggerStatus.GetCellRange(l, 4, l, 5);
						if (ChannelUnitStr.Length == 0) {
							rangeLabel.Data = SR_SRPLogger.RM.GetString("ChannelAlarmLow", SR_SRPLogger.CI);
						} else {
							rangeLabel.Data = SR_SRPLogger.RM.GetString("ChannelAlarmLow", SR_SRPLogger.CI);
						}
						if (lg.Channels[k].ChannelAlarm.IsLowAlarmEnabled) {
							LoggerStatus.SetCellCheck(l, 4, CheckEnum.Checked);
						} else {
							LoggerStatus.SetCellCheck(l, 4, CheckEnum.Unchecked);
						}

						if (fresh) {
							l = LoggerStatus.Rows.Count;
							LoggerStatus.Rows.Add();
							rangeLabel = LoggerStatus.GetCellRange(l, 0, l, LoggerStatus.Cols.Count - 1);
							rangeLabel.Style = LeftBlank_Style;
						} else {
							l = l + 1;
						}
						LoggerStatus.Rows[l].AllowMerging = true;

						// The value cells use the per-channel double styles, so a limit of 12.5
						// shows as 12.50000. The unit string goes in the cell to the right.
						rangeLabel = LoggerStatus.GetCellRange(l, 2);
						if (fresh) {
							rangeLabel.Style = HighAlarmValueStyles[k];
						}
						rangeLabel.Data = lg.Channels[k].ChannelAlarm.HighAlarmEng;
						rangeLabel = LoggerStatus.GetCellRange(l, 3);
						rangeLabel.Data = ChannelUnitStr;
						rangeLabel = LoggerStatus.GetCellRange(l, 4);
						if (fresh) {
							rangeLabel.Style = LowAlarmValueStyles[k];
						}
						rangeLabel.Data = lg.Channels[k].ChannelAlarm.LowAlarmEng;
						rangeLabel = LoggerStatus.GetCellRange(l, 5);
						rangeLabel.Data = ChannelUnitStr;

						if (fresh) {
							l = LoggerStatus.Rows.Count;
							LoggerStatus.Rows.Add();
							rangeLabel = LoggerStatus.GetCellRange(l, 0, l, 1);
							rangeLabel.Style = LeftBlank_Style;
							rangeLabel = LoggerStatus.GetCellRange(l, 2, l, LoggerStatus.Cols.Count - 1);
							rangeLabel.Style = Custom_Style1;
						} else {
							l = l + 1;
						}
						LoggerStatus.Rows[l].AllowMerging = true;

						rangeLabel = LoggerStatus.GetCellRange(l, 2, l, LoggerStatus.Cols.Count - 1);
						// The alarm span line shows the logger's first-sample time, formatted by
						// its default ToString.
						rangeLabel.Data = string.Format("{0} {1}", SR_SRPLogger.RM.GetString("AlarmSpan", SR_SRPLogger.CI), lg.m_FirstTime);

						if (fresh) {
							l = LoggerStatus.Rows.Count;
							LoggerStatus.Rows.Add();
							rangeLabel = LoggerStatus.GetCellRange(l, 0, l, LoggerStatus.Cols.Count - 1);
							rangeLabel.Style = LeftBlank_Style;
						} else {
							l = l + 1;
						}
						LoggerStatus.Rows[l].AllowMerging = true;
											
						rangeLabel = LoggerStatus.GetCellRange(l, 2, l, 3);
						double OutPercentage;
						// Time spent in high alarm is (count − 1) × interval / (span + interval).
						// For example, 11 alarm samples at 60 s over a 3540 s span gives 10 × 60 /
						// 3600 = 16.67%. A zero span, a disabled alarm or a zero count shows 0.
						if (lg.m_LastTime.Subtract(lg.m_FirstTime).TotalSeconds != 0 && ((CSRXChannel)lg.Channels[k]).ChannelAlarm.IsHighAlarmEnabled) {
							if (((CSRXChannel)lg.Channels[k]).ChannelAlarm.HighAlarmingCount == 0) {
								OutPercentage = 0;
							} else {
								OutPercentage = (((CSRXChannel)lg.Channels[k]).ChannelAlarm.HighAlarmingCount - 1) * lg.SampleRate 
									/ (lg.m_LastTime.Subtract(lg.m_FirstTime).TotalSeconds + lg.SampleRate);
							}
						} else {
							OutPercentage = 0;
						}
						OutPercentage = OutPercentage * 100;
						rangeLabel.Data = string.Format("{0}: {1}%", SR_SRPLogger.RM.GetString("HighAlarmTime", SR_SRPLogger.CI), OutPercentage.ToString("F2"));
						// The low alarm percentage uses the same formula with the low alarm count.
						if((lg.m_LastTime.Subtract(lg.m_FirstTime).TotalSeconds != 0) && ((CSRXChannel)lg.Channels[k]).ChannelAlarm.IsLowAlarmEnabled) {
							if (((CSRXChannel)lg.Channels[k]).ChannelAlarm.LowAlarmingCount == 0) {
								OutPercentage = 0;
							} else {
								OutPercentage = (((CSRXChannel)lg.Channels[k]).ChannelAlarm.LowAlarmingCount - 1) * lg.SampleRate 
									/ (lg.m_LastTime.Subtract(lg.m_FirstTime).TotalSeconds + lg.SampleRate);
							}
						} else {
							OutPercentage = 0;
						}
						OutPercentage = OutPercentage * 100;
						rangeLabel = LoggerStatus.GetCellRange(l, 4, l, 5);
						rangeLabel.Data = string.Format("{0}: {1}%", SR_SRPLogger.RM.GetString("LowAlarmTime", SR_SRPLogger.CI), OutPercentage.ToString("F2"));
					}
					#endregion

					#region "Calibration"
					// The calibration section is a label row followed by a value row with the low,
					// mid, high and ext points.
					if (fresh) {
						l = LoggerStatus.Rows.Count;
						LoggerStatus.Rows.Add();
						LoggerStatus.Rows[l].AllowMerging = true;

						rangeLabel = LoggerStatus.GetCellRange(l, 0, l, 1);
						rangeLabel.Data = SR_SRPLogger.RM.GetString("Calibration", SR_SRPLogger.CI);

						LoggerStatus.Rows[l].AllowEditing = false;

						LoggerStatus.Rows[l].IsNode = true;
						LoggerStatus.Rows[l].Node.Level = m;

						rangeLabel = LoggerStatus.GetCellRange(l, 1, l, LoggerStatus.Cols.Count - 1);
						rangeLabel.Style = Custom_Style1;
						rangeLabel = LoggerStatus.GetCellRange(l, 0, l, 1);
						rangeLabel.Style = LeftBlank_Style;
					} else {
						l = l + 1;
					}
					LoggerStatus[l, 2] = SR_SRPLogger.RM.GetString("CaliLow", SR_SRPLogger.CI);
					LoggerStatus[l, 3] = SR_SRPLogger.RM.GetString("CaliMid", SR_SRPLogger.CI);
					LoggerStatus[l, 4] = SR_SRPLogger.RM.GetString("CaliHigh", SR_SRPLogger.CI);
					LoggerStatus[l, 5] = SR_SRPLogger.RM.GetString("CaliExt", SR_SRPLogger.CI);

					// Only channel 0's calibration row is recorded; later blocks use the same
					// offset.
					if (k == 0) {
						CalibrationRow = l; // We can expand the row later
					}

					if (fresh) {
						l = LoggerStatus.Rows.Count;
						LoggerStatus.Rows.Add();
						// Calibration values in this row are shown with four decimals.
						LoggerStatus.Rows[l].Format = "F4";
						LoggerStatus.Rows[l - 4].Node.Expanded = false;

						rangeLabel = LoggerStatus.GetCellRange(l, 0, l, LoggerStatus.Cols.Count - 1);
						rangeLabel.Style = LeftBlank_Style;
					} else {
						l = l + 1;
					}
					LoggerStatus[l, 2] = lg.Channels[k].CalibrationLow;
					LoggerStatus[l, 3] = lg.Channels[k].CalibrationMid;
					LoggerStatus[l, 4] = lg.Channels[k].CalibrationHigh;
					LoggerStatus[l, 5] = lg.Channels[k].CalibrationExt;

					if (fresh && k == 0) {
						// Measured once, from channel 0's last row; for example, 10 + 6 + 1 − 10 =
						// 7 when the alarm rows exist. Every later block is assumed to have the
						// same number of rows.
						ChannelNumberOfRows = l + 1 - ChannelRowStart;
					}

					#endregion

					// The level goes back to 1 so the next channel header is again a level-1 node.
					m = 1;
				}
				#endregion

				#region "One Time World Expanded"
				// The starting expansion state is applied only after a full build, so a refresh
				// keeps whatever the user has opened or closed.
				if (fresh) {
					l = 0;
					LoggerStatus.Rows[l].Node.Expanded = true;
					if (SamplingRow != 0) {
						LoggerStatus.Rows[SamplingRow].Node.Expanded = true;
					}
					if (MemoryRow != 0) {
						LoggerStatus.Rows[MemoryRow].Node.Expanded = true;
					}
					if (AlarmDialoutRow != 0) {
						LoggerStatus.Rows[AlarmDialoutRow].Node.Expanded = true;
					}
					if (GeneralRow != 0) {
						LoggerStatus.Rows[GeneralRow].Node.Expanded = false;
					}

					// Steps from header to header by the block stride. For example, with a start
					// of 10 and 7 rows, headers are 10, 17 and 24, alarm rows 11, 18 and 25, and
					// calibration rows 15, 22 and 29. With no channels, the start equals the row
					// count and the loop does not run.
					for (int k = ChannelRowStart; k < LoggerStatus.Rows.Count; k = k + ChannelNumberOfRows) {
						if (AllAlarmsRow != 0) {			// Alrams
							LoggerStatus.Rows[(k + AllAlarmsRow - ChannelRowStart)].Node.Expanded = true;
						}
						if (CalibrationRow != 0) {			// Calibrations
							LoggerStatus.Rows[(k + CalibrationRow - ChannelRowStart)].Node.Expanded = true;
						}
						LoggerStatus.Rows[k].Node.Expanded = false;
					}

					// Redraw is turned on only after all rows and styles have been applied.
					LoggerStatus.Bounds = this.Bounds;
					LoggerStatus.Redraw = true;
				} 
				#endregion
			} catch (Exception e) {
				Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.CONSOLE_ONLY, true, false);
			}
		}

		/// <summary>
		/// Resizes the stored GUI rectangle to fit the rows still visible. For example, 12 visible
		/// rows with a default row height of 20 gives (12 + 3) × 20 = 300. The rectangle is the one
		/// SRPStatusGUI2_Load reads its size from.
		/// </summary>
		private void LoggerStatus_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e) {
			try {
				int NumVisibleRows = 0;
				for (int i = 0; i < LoggerStatus.Rows.Count; i++) {
					if (LoggerStatus.Rows[i].Visible) {
						NumVisibleRows++;
					}
				}
				System.Drawing.Rectangle CurrentGUICoordinate = lg.StatusGUICoordinate;
				// Three extra row heights are added on top of the visible rows.
				CurrentGUICoordinate.Height = (NumVisibleRows + 3) * LoggerStatus.Rows.DefaultSize;
				LoggerStatus.ScrollBars = ScrollBars.Horizontal;
				lg.StatusGUICoordinate = CurrentGUICoordinate;
			} catch (Exception z) {
				Preferences.PrefsSingleton.PromptErrorMsg(z, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.CONSOLE_ONLY, true, false);
			}
		} 

		/// <summary>
		/// Sets the highlight background to the colour the selected cell already has, so a
		/// selection does not stand out from the row styling. The row numbers below follow the
		/// fixed layout built by UpdateControls.
		/// </summary>
		private void LoggerStatus_AfterSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e) {
			try {
				if(LoggerStatus.RowSel < LoggerStatus.Rows.Count && LoggerStatus.RowSel >= 0 
					&& LoggerStatus.ColSel < LoggerStatus.Cols.Count && LoggerStatus.RowSel >= 0) {
					Color cl = Color.White; // mRowSelColor by default
					LoggerStatus.FocusRect = FocusRectEnum.None;
					LoggerStatus.Styles.Highlight.ForeColor = Color.Black;

					// Rows 0 to 11 come before the channels. Even rows from 2 to 10 are section
					// labels, with a white indent in columns 0 to 1; odd rows from 3 to 11 are
					// value rows.
					if (LoggerStatus.RowSel < ChannelRowStart) {		//Not channel row
						if (LoggerStatus.RowSel == 0) {			// General
							cl = Color.DarkGray;
						} else if (LoggerStatus.RowSel ==1) {			// Status
							cl = Color.LightGray;
						} else if (LoggerStatus.RowSel ==2 || LoggerStatus.RowSel ==4 || LoggerStatus.RowSel ==6 || LoggerStatus.RowSel ==8 || LoggerStatus.RowSel ==10) {			// Sample Mode Label Word and memory, Alarm dial-out
							if (LoggerStatus.ColSel <= 1) {
								cl = Color.White; //mRowSelColor;
							} else {
								cl = Color.LightGray;
							}
						} else if (LoggerStatus.RowSel ==3 || LoggerStatus.RowSel ==5 || LoggerStatus.RowSel ==7 || LoggerStatus.RowSel ==9 || LoggerStatus.RowSel ==11) {			// Parameter value
							cl = Color.White; //mRowSelColor;
						}
					} else {								// Channel row
                        // Within a block, offset 0 is the header, 1 the alarm label, 2, 4 and 6
                        // value rows, and 3 and 5 grey label rows. For example, with a start of 10
                        // and a stride of 7, row 20 is offset 3 and becomes light grey. A zero
                        // stride is skipped to avoid dividing by zero.
                        if (ChannelNumberOfRows != 0) {
                            if ((LoggerStatus.RowSel - ChannelRowStart) % this.ChannelNumberOfRows == 0) {		// Channel parameter label
                                cl = Color.LightGray;
                            } else if ((LoggerStatus.RowSel - (ChannelRowStart + 1)) % this.ChannelNumberOfRows == 0) {
                                if (LoggerStatus.ColSel <= 1) {
                                    cl = Color.White; //mRowSelColor;
                                } else {
                                    cl = Color.LightGray;
                                }
                            } else if (((LoggerStatus.RowSel - (ChannelRowStart + 2)) % this.ChannelNumberOfRows == 0) 
                                || ((LoggerStatus.RowSel - (ChannelRowStart + 4)) % this.ChannelNumberOfRows == 0) 
                                || ((LoggerStatus.RowSel - (ChannelRowStart + 6)) % this.ChannelNumberOfRows == 0)) {		// Channel parameter value
                                cl = Color.White; //mRowSelColor;
                            } else if (((LoggerStatus.RowSel - (ChannelRowStart + 3)) % this.ChannelNumberOfRows == 0) 
                                || ((LoggerStatus.RowSel - (ChannelRowStart + 5)) % this.ChannelNumberOfRows == 0)) {		// Channel parameter label
                                cl = Color.LightGray;
                            }
                        }
					}

					LoggerStatus.Styles.Highlight.BackColor = cl;

					// Bug fix to set correct highlight font color due to the system highlight font color is hard to read
					if(LoggerStatus.ColSel != 4 && LoggerStatus.ColSel != 5) {
						LoggerStatus.Styles.Highlight.ForeColor = Color.Black;
					} else {
						// Columns 4 and 5 hold the realtime value and the low alarm cells, so the
						// text colour is copied from the cell's own style to keep a red or blue
						// alarm colour visible while selected.
						CellStyle cst = LoggerStatus.GetCellStyle(LoggerStatus.RowSel, LoggerStatus.ColSel);
						if(cst != null) {
							LoggerStatus.Styles.Highlight.ForeColor = cst.ForeColor;
						}
					}
				}
			} catch (Exception z) {
				Preferences.PrefsSingleton.PromptErrorMsg(z, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.CONSOLE_ONLY, true, false);
			}
		}

		/// <summary>
		/// Restores the size from the rectangle the logger keeps, which LoggerStatus_AfterCollapse
		/// updates.
		/// </summary>
		private void SRPStatusGUI2_Load(object sender, System.EventArgs e) {
			if (lg != null) {
				System.Drawing.Rectangle CurrentGUICoordinate = lg.StatusGUICoordinate;
				this.Width = CurrentGUICoordinate.Width;
				this.Height = CurrentGUICoordinate.Height;
			}
		}

		/// <summary>
		/// Maps the row under the mouse to its channel block. For example, row 25 with a start of
		/// 10 and a stride of 7 is channel 2, whose header is row 24. If that header is checked,
		/// its stored channel index becomes ClickItem. Rows above the channel blocks leave
		/// ClickItem at -1.
		/// </summary>
		private void LoggerStatus_BeforeMouseDown(object sender, C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e) {
			try {
				ClickItem = -1;

				int row = LoggerStatus.MouseRow;
				if(row >= ChannelRowStart) {
					short CurrentChannel = 0;
                    // Before the stride is measured, a 3-row block is assumed, which matches the
                    // layout without alarm rows.
                    if (ChannelNumberOfRows > 0) {
                        CurrentChannel = (short)((short)(row - ChannelRowStart) / this.ChannelNumberOfRows);
                    } else {
                        CurrentChannel = (short)((short)(row - ChannelRowStart) / 3);
                    }
					// If row is in Cell 
					if (CurrentChannel < 0) {
						ClickItem = CurrentChannel;
					} else {
                        if (ChannelNumberOfRows >= 0) {
                            // CurrentChannel is reused here to hold the header row index of the
                            // block.
                            CurrentChannel = (short)(CurrentChannel * this.ChannelNumberOfRows + ChannelRowStart);
                        } else {
                            CurrentChannel = (short)(CurrentChannel * 3 + ChannelRowStart);
                        }
						CellRange rangeLabel = LoggerStatus.GetCellRange(CurrentChannel, 0, CurrentChannel, 1);
						CheckEnum cEnum = LoggerStatus.GetCellCheck(CurrentChannel, 0);
						if (cEnum == CheckEnum.Checked) {
							// UserData holds the boxed int written on the header's columns 0 to 1
							// during the fresh build.
							ClickItem = (short)(int)rangeLabel.UserData;
						} else {
							ClickItem = -1;
						}
					}
				}
			} catch (Exception z) {
				Preferences.PrefsSingleton.PromptErrorMsg(z, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.CONSOLE_ONLY, true, false);
			}
		}

		/// <summary>
		/// Relies on LoggerStatus_BeforeMouseDown having already set ClickItem for this click, so
		/// the logger receives the button, name, channel index and position together.
		/// </summary>
		private void LoggerStatus_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			try {
				// Pass the mouse button status and click item before calling StatusGUIMouseClicked, so that 
				// the parent can get the correct values.
				LoggerMouseClickArgs SRPArgs = new LoggerMouseClickArgs(e.Button, lg.LoggerName, ClickItem, e.X, e.Y);

				lg.StatusGUIMouseClicked(SRPArgs);
			} catch (Exception z) {
				Preferences.PrefsSingleton.PromptErrorMsg(z, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.CONSOLE_ONLY, true, false);
			}
		}

		/// <summary>
		/// Rebuilds the tooltip text on every mouse move. Over columns 0 to 1 of a channel header
		/// it shows the channel type and equation; over columns 3 to 5 of the dial-string row it
		/// shows the phone number. Anywhere else the text stays empty and no tooltip is shown.
		/// </summary>
		private void LoggerStatus_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			try {
				int row, col;
				string strTransducer = "";

				row = this.LoggerStatus.MouseRow;
				col = this.LoggerStatus.MouseCol;
				if (Preferences.PrefsSingleton.ToolTips) {
					if ((row >= ChannelRowStart) && this.ChannelNumberOfRows != 0 && ((row - ChannelRowStart) % this.ChannelNumberOfRows == 0)
						&& (col == 0  ||  col == 1)) {
						// The channel index comes from the header's offset divided by the stride,
						// then is checked against the current channel count before it is used.
						int chan = (row - ChannelRowStart) / this.ChannelNumberOfRows;

						if (chan >= 0  &&  chan < lg.Channels.Count) {
							strTransducer = String.Format("{0}: {1}\r\n{2}: {3}", 
								ChtypeCaption, lg.Channels[chan].ChannelTypeDescription,
								EquationCaption, lg.Channels[chan].EquationDescription);
						}
					} else if (row == AlarmDialStringRow && (col <= 5 && col >= 3)
						&& lg.IsAlarmDialoutSupported) {
						strTransducer = string.Format("{0}:\r\n{1}", SR_SRPLogger.RM.GetString("AlarmDialoutString", SR_SRPLogger.CI), lg.LoggerAlarm.PhoneNumber);
					}
				} else {
					this.ToolTipOn = false;
				}

				// The text is set even when empty, which replaces any tooltip left from a previous
				// position.
				this.toolTip1.SetToolTip(this.LoggerStatus, strTransducer);
			} catch (Exception z) {
				Preferences.PrefsSingleton.PromptErrorMsg(z, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.CONSOLE_ONLY, true, false);
			}
		}
	}
}
