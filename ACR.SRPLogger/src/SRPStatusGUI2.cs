/*
 * Shows one logger's status as a collapsible tree in a C1FlexGrid and keeps it current.
 * UpdateControls(true) builds every row, style and tree node and records ChannelRowStart, the grid
 * row where the channel blocks begin. Later calls with false, and UpdateRealtime, rewrite cell
 * data in place, so they rely on the layout built by that first call. Each channel takes five
 * consecutive rows from ChannelRowStart on; the realtime writer and the collapse, selection, mouse
 * and tooltip handlers all find channel rows with the same offset and stride. Public updates
 * called from another thread are re-queued on the UI thread with BeginInvoke, and disposal reports
 * back to the owning logger.
 */
namespace ACR.SRPLogger
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.ComponentModel.Design;
	using System.Resources;
	using C1.Win.C1FlexGrid;
	using C1.Win.C1FlexGrid.Util;
	using ACR.PRIVONO.TRPublic;
	using ACR.PRIVONO.TRDrivers;
	using ACR.PRIVONO.TRFileFrames;

	/// <summary>
	/// Summary description for SRPStatusGUI2.
	/// </summary>
	internal class SRPStatusGUI2 : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Lets UpdateControls re-queue itself with its argument on the control's thread through
		/// BeginInvoke.
		/// </summary>
		private delegate void UpdateControlDelegate(bool fresh);
		/// <summary>
		/// Lets UpdateRealtime re-queue itself on the control's thread through BeginInvoke.
		/// </summary>
		private delegate void UpdateRealtimeDelegate();

		/// <summary>
		/// Set from resources on every UpdateControls call and read by LoggerStatus_MouseMove to
		/// build the channel tooltip; stays null until the first update.
		/// </summary>
		private string ChtypeCaption;
		/// <summary>
		/// Re-read from preferences in UpdateControls and again on each mouse move, so a preference
		/// change takes effect on the next mouse move.
		/// </summary>
		private bool ToolTipOn;
		private string EquationCaption;

		private System.Windows.Forms.ToolTip toolTip1;

		private C1.Win.C1FlexGrid.C1FlexGrid LoggerStatus;
		private System.ComponentModel.IContainer components;
		private SRPLogger lg;
		/// <summary>
		/// One style per channel index, created in the constructor and named with the index as a
		/// suffix. Channel indices used with these three arrays must therefore stay within 0 to 7,
		/// because each array holds eight entries.
		/// </summary>
		private C1.Win.C1FlexGrid.CellStyle[] HighAlarmValueStyles = new C1.Win.C1FlexGrid.CellStyle[8];
		private C1.Win.C1FlexGrid.CellStyle[] LowAlarmValueStyles = new C1.Win.C1FlexGrid.CellStyle[8];
		/// <summary>
		/// Each channel's two realtime cells share one of these styles, so changing its ForeColor
		/// recolours only that channel's live reading.
		/// </summary>
		private C1.Win.C1FlexGrid.CellStyle[] RealtimeStyles = new C1.Win.C1FlexGrid.CellStyle[8];
		private C1.Win.C1FlexGrid.CellStyle Custom_FirstLevel;
		private C1.Win.C1FlexGrid.CellStyle Custom_Style1;
		private C1.Win.C1FlexGrid.CellStyle Custom_Style2;
		private C1.Win.C1FlexGrid.CellStyle UnitStyle;
		private C1.Win.C1FlexGrid.CellStyle LeftBlank_Style;

		/// <summary>
		/// Channel index captured by LoggerStatus_BeforeMouseDown and passed on by
		/// LoggerStatus_MouseDown; -1 means the press was not on an active channel block.
		/// </summary>
		private short ClickItem;
		/// <summary>
		/// First row of the channel blocks, set at the end of UpdateControls. Until then
		/// int.MaxValue keeps every row comparison in the mouse and selection handlers false.
		/// </summary>
		private int ChannelRowStart = int.MaxValue;

		public SRPStatusGUI2(SRPLogger argSRPLogger)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// The logger supplies all displayed values and must be non-null, because Dispose and
			// the update methods dereference it without checks.
			lg = argSRPLogger;
			ClickItem = -1;

			// Style 1
			Custom_Style1 = this.LoggerStatus.Styles.Add("Style1");
			// Bold grey style used for header and label rows while their node is expanded.
			Custom_Style1.Font = new Font(LoggerStatus.Font, FontStyle.Bold);
			Custom_Style1.BackColor = Color.LightGray;

			// Style 2
			Custom_Style2 = this.LoggerStatus.Styles.Add("Style2");
			// Same grey as Style1, but DisplayEnum.None hides the text; LoggerStatus_AfterCollapse
			// swaps it in for a collapsed header so only the caption in columns 0-1 remains
			// visible.
			Custom_Style2.Display = DisplayEnum.None;
			Custom_Style2.BackColor = Color.LightGray;

			// Custom First Level Style
			Custom_FirstLevel = this.LoggerStatus.Styles.Add("StyleFirstLevel");
			Custom_FirstLevel.Font = new Font(LoggerStatus.Font, FontStyle.Bold);
			// Dark grey bold style for row 0, the logger name and firmware line.
			Custom_FirstLevel.BackColor = Color.DarkGray;

			// Unit style
			UnitStyle = this.LoggerStatus.Styles.Add("UnitStyle");
			UnitStyle.TextAlign = TextAlignEnum.LeftCenter;
			UnitStyle.DataType = System.Type.GetType("System.String");

			// LeftBlank style
			LeftBlank_Style = this.LoggerStatus.Styles.Add("LeftBlank_Style");
			// White bold style that UpdateControls puts on columns 0-1 of each section header, so
			// the caption sits apart from the grey label cells.
			LeftBlank_Style.BackColor = Color.White;
			LeftBlank_Style.Font = new Font(LoggerStatus.Font, FontStyle.Bold);

			// Calibration alarm values
			for (int i = 0; i < 8; i++)
			{
				// Alarm value cells are typed as double and shown with five decimals;
				// UpdateControls toggles Display on these per-channel styles to blank out a
				// disabled limit without removing its value.
				LowAlarmValueStyles[i] = this.LoggerStatus.Styles.Add("LowAlarmValueStyle" + i.ToString());
				LowAlarmValueStyles[i].TextAlign = TextAlignEnum.LeftCenter;
				LowAlarmValueStyles[i].DataType = System.Type.GetType ("System.Double");
				LowAlarmValueStyles[i].Format = "F5";

				HighAlarmValueStyles[i] = this.LoggerStatus.Styles.Add("HighAlarmValueStyle" + i.ToString());
				HighAlarmValueStyles[i].TextAlign = TextAlignEnum.LeftCenter;
				HighAlarmValueStyles[i].DataType = System.Type.GetType ("System.Double");
				HighAlarmValueStyles[i].Format = "F5";

				// The name suffix matters: UpdateRealtime fetches these styles by "RealtimeStyle"
				// + channel index, not through the array.
				RealtimeStyles[i] = this.LoggerStatus.Styles.Add("RealtimeStyle" + i.ToString());
				RealtimeStyles[i].Font = new Font(LoggerStatus.Font, FontStyle.Bold);
				RealtimeStyles[i].ForeColor = Color.Black;
				RealtimeStyles[i].BackColor = Color.LightGray;
			}

			// Fill docking makes the control take the size of its host.
			this.Dock = System.Windows.Forms.DockStyle.Fill;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if (components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			// Called after base disposal on both paths, so the logger learns that its status view
			// is gone.
			lg.StatusGUIClosed();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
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
			this.LoggerStatus.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:High" +
				"lightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:Contr" +
				"olDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;Fo" +
				"reColor:White;}\t");
			this.LoggerStatus.TabIndex = 1;
			this.LoggerStatus.TabStop = false;
			this.LoggerStatus.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.LoggerStatus_AfterSelChange);
			this.LoggerStatus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LoggerStatus_MouseDown);
			this.LoggerStatus.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.LoggerStatus_AfterCollapse);
			this.LoggerStatus.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LoggerStatus_MouseMove);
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

		/// <summary>
		/// Writes each channel's current engineering value into columns 4-5 of that channel's first
		/// row and colours the text red for a high alarm, blue for a low alarm and black when
		/// within limits. Any other condition value leaves the previous colour in place.
		/// </summary>
		public void UpdateRealtime()
		{
			try
			{
				// When called off the UI thread, the call is only queued and the method returns at
				// once, so the grid has not changed yet when the caller continues.
				if (this.InvokeRequired)
				{
					if (this.InvokeRequired == true)
					{
						UpdateRealtimeDelegate updateIt = new UpdateRealtimeDelegate (UpdateRealtime);
						this.BeginInvoke (updateIt, null);
					}
					return;
				}
				// Loop indices run in the same order as the channel blocks UpdateControls created.
				for (int i = 0; i < lg.Channels.Count; i++)
				{
					// Each channel takes five rows, for example ChannelRowStart 10 and channel 2
					// give row 20. Before UpdateControls has run, ChannelRowStart is int.MaxValue,
					// so the sum is at or past the row count, or wraps negative, and every channel
					// is reported through the error branch instead.
					int row = i * 5 + ChannelRowStart;
					if (row >= 0 && row < this.LoggerStatus.Rows.Count)
					{
						// Columns 4-5 are the merged realtime cells that UpdateControls gave this
						// channel's RealtimeStyles entry.
						C1.Win.C1FlexGrid.CellRange range = this.LoggerStatus.GetCellRange(row, 4, row, 5);
						C1.Win.C1FlexGrid.CellStyle Style = 
							this.LoggerStatus.Styles["RealtimeStyle" + i.ToString()];
						// The alarm state is read from the logger by channel index on every pass;
						// it is not cached.
						AlarmConditionKey condition = (AlarmConditionKey)lg.GetAlarmCondition(i);
						if (Style != null)
						{
							if (condition == AlarmConditionKey.HIGH_ALARM)	// High Alarm
							{	
								Style.ForeColor = Color.Red;
							}
							else if (condition == AlarmConditionKey.LOW_ALARM)	// Low Alarm
							{
								Style.ForeColor = Color.Blue;
							}
							else if (condition == AlarmConditionKey.WITHIN_LIMIT)	// Within limit
							{
								Style.ForeColor = Color.Black;
							}
						}
						// Assigning Data to the range sets the value into every cell of columns
						// 4-5.
						range.Data = lg.Channels[i].EngString;
					}
					else
					{
						// An out-of-range row is reported to the user and the loop goes on with
						// the next channel.
						Preferences.PrefsSingleton.PromptMsg(lg.LoggerName + " UpdateRealtime", "Invalid index occurs! : " + row.ToString(),
							ACR.PRIVONO.TRDrivers.MessageTypeKey.ERROR_MSG);
					}
				}
			}
			catch(Exception e)
			{
				// Any exception during the update is shown as an error message rather than passed
				// to the caller, so one failure can stop the loop without taking down the timer or
				// thread that called it.
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName + " UpdateRealtime", e.Message,
					ACR.PRIVONO.TRDrivers.MessageTypeKey.ERROR_MSG);
			}
		}

		/// <summary>
		/// With fresh true, rebuilds the grid: resets it to one row, appends each row, sets
		/// merging, styles and tree nodes, and stores ChannelRowStart. With fresh false it moves i
		/// down row by row with i++ and rewrites only the data, so both paths must visit the same
		/// rows in the same order. A non-fresh call is valid only while the firmware check and the
		/// channel count give the same row count as the fresh build.
		/// </summary>
		public void UpdateControls(bool fresh)
		{
			if (this.InvokeRequired)
			{
				if (this.InvokeRequired == true)
				{
					UpdateControlDelegate updateIt = new UpdateControlDelegate(UpdateControls);
					this.BeginInvoke (updateIt, new object [] {fresh} );
				}
				return;
			}
			// A missing grid is replaced and a full rebuild is forced, because nothing in a new
			// grid can be updated in place.
			if (LoggerStatus == null)
			{
				LoggerStatus = new C1FlexGrid();
				fresh = true;
			}
			// Captions are cached here for the tooltip built in LoggerStatus_MouseMove.
			ChtypeCaption = SRPLogger.RM.GetString("ChannelType",SRPLogger.CI);
			EquationCaption = SRPLogger.RM.GetString("ChannelEquation",SRPLogger.CI);
			ToolTipOn = Preferences.PrefsSingleton.ToolTips;

			// Set LoggerStatus options
			int i = 0;
			int j = 0;
			int level = 0;

			// Setting Rows.Count to 1 below drops every row from an earlier build, so a fresh call
			// always starts from row 0.
			if (fresh)
			{
				// We need full height/width
				this.LoggerStatus.Height = this.Bounds.Height;
				this.LoggerStatus.Width = this.Bounds.Width;
				this.LoggerStatus.AllowEditing = false;
				this.LoggerStatus.Rows.Fixed = 0;
				this.LoggerStatus.Cols.Fixed = 0;
				this.LoggerStatus.Styles.Normal.Border.Style = BorderStyleEnum.None;
				this.LoggerStatus.Styles.Normal.TextAlign = TextAlignEnum.LeftCenter;
				LoggerStatus.AllowMerging = AllowMergingEnum.RestrictCols;
				// Tree is shown in the first column
				this.LoggerStatus.Tree.Column = 0;
				// Has label row if set rows = 1
				LoggerStatus.Rows.Count = 1;
				// Eight columns, indices 0-7; every range and cell index below stays within them.
				LoggerStatus.Cols.Count = 8;
			}

			if (fresh)
			{
				this.LoggerStatus.Styles.Highlight.ForeColor = Color.Black;
				this.LoggerStatus.Styles.Highlight.BackColor = Color.DarkGray;

				// row0 - Logger Name (SN)
				LoggerStatus.Rows[0].AllowMerging = true;
				// Row 0 is the root node (level 0): description and serial number across columns
				// 0-5, firmware version across 6-7, then the dark style over the whole row.
				i = 0;
				this.LoggerStatus.Rows[i].IsNode = true;
				this.LoggerStatus.Rows[i].Node.Level = level;
				C1.Win.C1FlexGrid.CellRange levelRange0 = this.LoggerStatus.GetCellRange(0, 0, 0, 5);
				levelRange0.Data = lg.LoggerDescription + " ( " +
					lg.SerialNumber + " )";
				levelRange0.Style = Custom_FirstLevel;
				
				C1.Win.C1FlexGrid.CellRange levelRange1 = this.LoggerStatus.GetCellRange(0, 6, 0, 7);
				levelRange1.Data = SRPLogger.RM.GetString("Firmware",SRPLogger.CI) + " " +
					string.Format("{0}", lg.VersionDouble);
				// Set background of the label row to gray
				levelRange0 = this.LoggerStatus.GetCellRange(0, 0, 0, 7);
				levelRange0.Style = Custom_FirstLevel;
			}
			// Level becomes 1 for the status row.
			level++;
			// row1 - Logger Status
			if (fresh)
			{
				// Add 1st empty row
				i = this.LoggerStatus.Rows.Count;
				this.LoggerStatus.Rows.Add();
				// To merge first two columns
				this.LoggerStatus.Rows[i].AllowMerging = true;
			}
			else
			{
				i++;
			}
			SRPLogger.RM.GetString("Status",SRPLogger.CI);
			// Row 1 in both paths: fresh appends it, and the non-fresh path reaches it by i++ from
			// 0.
			LoggerStatus[i, 0] = String.Format("{0}:", SRPLogger.RM.GetString("Status",SRPLogger.CI));

			if (fresh)
			{
				C1.Win.C1FlexGrid.CellRange row1Range = this.LoggerStatus.GetCellRange(i, 0, i, this.LoggerStatus.Cols.Count - 1);
				row1Range.Style = Custom_Style1;
			}
			//row 2
			if (lg.m_Dormant != 0) 
			{
				C1.Win.C1FlexGrid.CellRange Status = this.LoggerStatus.GetCellRange(i, 2, i, 7);
				Status.Data = SRPLogger.RM.GetString("DormantFor",SRPLogger.CI)+ lg.Second2DateTimeString(lg.m_Dormant);
				// A full reading note is shown when not in fast mode or when ideal readings equal
				// capacity; otherwise the fill percent is shown.
				if (!lg.IsFastSampleMode || lg.UserCapacity == lg.m_IdealReadings)
				{
					Status.Data = Status.Data + " ( " + SRPLogger.RM.GetString("FullReading",SRPLogger.CI) + " ) ";
				}
				else
				{
					float ends;
					// Zero capacity shows 0 percent instead of dividing by zero. Otherwise, for
					// example, 500 ideal readings of 2000 capacity give 0.25 × 100 = "25.00".
					if (lg.UserCapacity == 0)
					{
						ends = 0;
					}
					else
					{
						ends = (float)lg.m_IdealReadings / lg.UserCapacity;
						ends *= 100;
					}
					Status.Data = Status.Data + 
						String.Format(" ( {0}{1} )", ends.ToString("F2"), SRPLogger.RM.GetString("PercentFull",SRPLogger.CI));
				}
			}
			else if (lg.m_DelayInt > 0)	// Logger is waiting for start
			{
				C1.Win.C1FlexGrid.CellRange Status = this.LoggerStatus.GetCellRange(i, 2, i, 7);
				Status.Data = SRPLogger.RM.GetString("StartDelayAt",SRPLogger.CI) +
					" " + lg.TimeDelayStart.ToLongDateString() + " " + lg.TimeDelayStart.ToLongTimeString();
			}
			else
			{
				float ends;
				if (lg.UserCapacity == 0)
				{
					ends = 0;
				}
				else
				{
					ends = (float)lg.m_IdealReadings / lg.UserCapacity;
					ends *= 100;
				}
				// The logging span is end minus start, plus one sample interval, so the last
				// sample's period is counted. For example, start 10:00:00, end 10:00:50 and a 10 s
				// rate give 60 s, shown as "1 Minutes,".
				System.TimeSpan dormant = lg.TimeEnd.Subtract(lg.TimeStart);
				C1.Win.C1FlexGrid.CellRange Status = this.LoggerStatus.GetCellRange(i, 2, i, 7);
				// No readings or no capacity shows the empty text. The percent suffix below is
				// still added in both branches.
				if (lg.m_IdealReadings == 0 || lg.UserCapacity == 0)
				{
					Status.Data = String.Format("{0} ", SRPLogger.RM.GetString("EmptyLogger",SRPLogger.CI));
				}
				else
				{
					dormant = dormant.Add(new System.TimeSpan((long)(lg.SampleRate * TimeSpan.TicksPerSecond)));
					Status.Data = String.Format ("{0} ", SRPLogger.RM.GetString("LoggingFor",SRPLogger.CI));
					// Only non-zero parts are written, so a span of exactly 2 hours shows just the
					// hours part.
					if (dormant.Days > 0)
					{
						Status.Data = Status.Data + String.Format(
							"{0} {1},", dormant.Days, SRPLogger.RM.GetString("Days",SRPLogger.CI));
					}
					if (dormant.Hours > 0)
					{
						Status.Data = Status.Data + String.Format(
							"{0} {1},", dormant.Hours, SRPLogger.RM.GetString("Hours",SRPLogger.CI));
					}
					if (dormant.Minutes > 0)
					{
						Status.Data = Status.Data + String.Format(
							"{0} {1},", dormant.Minutes, SRPLogger.RM.GetString("Minutes",SRPLogger.CI));
					}
					if (dormant.Seconds > 0)
					{
						Status.Data = Status.Data + String.Format(
							"{0} {1}", dormant.Seconds, SRPLogger.RM.GetString("Seconds",SRPLogger.CI));
					}
				}
				Status.Data = Status.Data + String.Format(" ( {0}{1} )", 
					ends.ToString ("F2"), SRPLogger.RM.GetString("PercentFull",SRPLogger.CI));
			}
			// The status row becomes a collapsed level-1 node, so the sections below start hidden.
			if (fresh)
			{
				this.LoggerStatus.Rows[i].IsNode = true;
				this.LoggerStatus.Rows[i].Node.Level = level;
				this.LoggerStatus.Rows[i].Node.Expanded = false;
			}
			// Level 2 is used for the section header nodes that follow.
			level++;
			// row3 - empty row
			if (fresh)
			{
				// Add 3rd empty row
				i = this.LoggerStatus.Rows.Count;
				this.LoggerStatus.Rows.Add();
				// To merge first two columns
				this.LoggerStatus.Rows[i].AllowMerging = true;
				this.LoggerStatus.Rows[i].AllowEditing = false;
				this.LoggerStatus.Rows[i].IsNode = true;
				this.LoggerStatus.Rows[i].Node.Level = level;
				this.LoggerStatus.Rows[i].Node.Expanded = false;
			}
			else
			{
				i++;
			}

			// row 4
			// Add Sampling Label
			C1.Win.C1FlexGrid.CellRange samplingRange = this.LoggerStatus.GetCellRange (i, 0, i, 1);
			samplingRange.Data = String.Format("{0}:", SRPLogger.RM.GetString("Sampling",SRPLogger.CI));//"Sampling:"

			// Add Sampling Interval Label
			LoggerStatus[i, 3] = String.Format("{0}:", SRPLogger.RM.GetString("SampleInterval",SRPLogger.CI));	// "Sample Interval:"

			// Add Sampling Mode Label
			LoggerStatus[i, 2] = String.Format("{0}:", SRPLogger.RM.GetString("SampleMode",SRPLogger.CI));	// "Sample Mode:"

			// Set background color to gray
			if (fresh)
			{
				// Grey is applied to columns 1-7 first and white to 0-1 second, so column 1,
				// covered by both ranges, ends up white; swapping the two would leave it grey.
				samplingRange = this.LoggerStatus.GetCellRange (i, 1, i, this.LoggerStatus.Cols.Count - 1);
				samplingRange.Style = Custom_Style1;
				// Set background color to White
				samplingRange = this.LoggerStatus.GetCellRange(i, 0, i, 1);
				samplingRange.Style = LeftBlank_Style;
			}
			// row5
			if (fresh)
			{
				// Add 5th row
				i = this.LoggerStatus.Rows.Count;
				this.LoggerStatus.Rows.Add();
			}
			else
			{
				i++;
			}
			// Merging is set on every call, not only fresh ones, so the interval text can span
			// columns 3-7.
			this.LoggerStatus.Rows[i].AllowMerging = true;

			samplingRange = this.LoggerStatus.GetCellRange (i, 3, i, this.LoggerStatus.Cols.Count - 1);

			// In fast mode the rate is a plain count of seconds with singular or plural wording;
			// otherwise the logger formats it as a longer duration.
			if (lg.IsFastSampleMode)
			{
				if (lg.SampleRate > 1)
					samplingRange.Data = string.Format("{0}", lg.SampleRate) + " " +
						SRPLogger.RM.GetString("Seconds",SRPLogger.CI);
				else
					samplingRange.Data = string.Format("{0}", lg.SampleRate) + " " +
						SRPLogger.RM.GetString("Second",SRPLogger.CI);
			}
			else
			{
				samplingRange.Data = this.lg.Second2DateTimeString((long)lg.SampleRate);
			}
			if (lg.IsFastSampleMode)	// if log mode is fast
			{
				LoggerStatus[i, 2] = SRPLogger.RM.GetString("FastSample",SRPLogger.CI);	// "FAST_MODE"
			}
			else
			{
				LoggerStatus[i, 2] = SRPLogger.RM.GetString("NormalSample",SRPLogger.CI);	// "NORMAL_MODE"
			}
			// Level is set outright instead of incremented, so each following section header is
			// another level-2 sibling.
			level = 2;
			if (fresh)
			{
				// Add 5th row
				i = this.LoggerStatus.Rows.Count;
				this.LoggerStatus.Rows.Add();
				// To merge first two columns
				this.LoggerStatus.Rows[i].IsNode = true;
				this.LoggerStatus.Rows[i].Node.Level = level;
				this.LoggerStatus.Rows[i].Node.Expanded = false;
				this.LoggerStatus.Rows[i].AllowEditing = false;
				this.LoggerStatus.Rows[i].AllowMerging = true;
			}
			else
			{
				i++;
			}
			// row 6
			// Add Memory Label
			C1.Win.C1FlexGrid.CellRange currRange = this.LoggerStatus.GetCellRange (i, 0, i, 1);
			// Memory header: caption in 0-1, usage mode label in 2, start in 3-4, end in 5-6,
			// matching the value columns of the next row.
			currRange.Data = SRPLogger.RM.GetString("Memory",SRPLogger.CI);	// "Memory"

			// Add USER_CAPACITY Label
			LoggerStatus[i, 2] = SRPLogger.RM.GetString("MemoryUsage",SRPLogger.CI);	// "Memory Usage:"

			currRange = this.LoggerStatus.GetCellRange (i, 3, i, 4);
			currRange.Data = SRPLogger.RM.GetString("LoggerStart",SRPLogger.CI);	// "Logger Start:"

			currRange = this.LoggerStatus.GetCellRange (i, 5, i, 6);
			currRange.Data = SRPLogger.RM.GetString("LoggerEnd",SRPLogger.CI);	// "Logger End:"

			// Set background color to gray
			if (fresh)
			{
				currRange = this.LoggerStatus.GetCellRange (i, 1, i, this.LoggerStatus.Cols.Count - 1);
				currRange.Style = currRange.Style = Custom_Style1;

				currRange = this.LoggerStatus.GetCellRange(i, 0, i, 1);
				currRange.Style = LeftBlank_Style;

				this.LoggerStatus.Rows[i].AllowEditing = false;
			}
			// row 7
			if (fresh)
			{
				// Add 7th row
				i = this.LoggerStatus.Rows.Count;
				this.LoggerStatus.Rows.Add();
				// To merge first two columns
				this.LoggerStatus.Rows[i].AllowMerging = true;
			}
			else
			{
				i++;
			}

			// Add START_DATETIME
			currRange = this.LoggerStatus.GetCellRange (i, 3, i, 4);
			// Start and end times are converted with ToLocalTime before formatting.
			currRange.Data = lg.TimeStart.ToLocalTime().ToShortDateString() + " " +
				lg.TimeStart.ToLocalTime().ToLongTimeString() + " ";

			// Add END_DATETIME
			currRange = this.LoggerStatus.GetCellRange (i, 5, i, 6);
			currRange.Data = String.Format (" {0} ", lg.TimeEnd.ToLocalTime().ToShortDateString()) +
				String.Format (" {0}", lg.TimeEnd.ToLocalTime().ToLongTimeString());
                
			// row 8
			// Add USER_CAPACITY Text
			if (lg.IsStopWhenFullMode)	// if log mode is stopwhenfull
			{
				LoggerStatus[i, 2] = SRPLogger.RM.GetString("StopWhenFull",SRPLogger.CI);	// "StopWhenFull"
			}
			else
			{
				LoggerStatus[i, 2] = SRPLogger.RM.GetString("FIFO",SRPLogger.CI);	// "FIFO"
			}
			level = 2;
			if (fresh)
			{
				// Add 8th row
				i = this.LoggerStatus.Rows.Count;
				this.LoggerStatus.Rows.Add();
				// To merge first two columns
				this.LoggerStatus.Rows[i].IsNode = true;
				this.LoggerStatus.Rows[i].Node.Level = level;
				this.LoggerStatus.Rows[i].Node.Expanded = false;
				this.LoggerStatus.Rows[i].AllowMerging = true;
			}
			else
			{
				i++;
			}

			// row 9
			// Add Alarm Label
			C1.Win.C1FlexGrid.CellRange alarmRange = this.LoggerStatus.GetCellRange (i, 0, i, 1);
			alarmRange.Data = SRPLogger.RM.GetString("Alarm",SRPLogger.CI);	// "Alarm"

			// Add Alarm Check
			if (lg.LoggerAlarm.IsEnabled)	// Alarm is enabled
			{
				this.LoggerStatus.SetCellCheck(i, 0, CheckEnum.Checked);
			}
			else							// Alarm is disabled
			{
				this.LoggerStatus.SetCellCheck(i, 0, CheckEnum.Unchecked);
			}

			// Add Alarm Delay before first call Label
			alarmRange = this.LoggerStatus.GetCellRange (i, 2, i, 3);
			alarmRange.Data = SRPLogger.RM.GetString("AlarmDialoutDelayBeforeFirstCalls",SRPLogger.CI);	// "Alarm Delay before First Calls:"

			// Add Alarm Delay between calls Label
			alarmRange = this.LoggerStatus.GetCellRange (i, 4, i, 5);
			alarmRange.Data = SRPLogger.RM.GetString("AlarmDialoutDelayBetweenCalls",SRPLogger.CI);	// "Alarm Delay between Calls:"

			// Add Alarm Delay after backup Label
			alarmRange = this.LoggerStatus.GetCellRange (i, 6, i, 7);
			alarmRange.Data = SRPLogger.RM.GetString("AlarmDialoutDelayAfterBackup",SRPLogger.CI);	// "Alarm Delay After Backup:"

			// Set background color to gray
			if (fresh)
			{
				alarmRange = this.LoggerStatus.GetCellRange (i, 1, i, this.LoggerStatus.Cols.Count - 1);
				alarmRange.Style = alarmRange.Style = Custom_Style1;

				alarmRange = this.LoggerStatus.GetCellRange(i, 0, i, 1);
				alarmRange.Style = LeftBlank_Style;
			}
			// row 10
			if (fresh)
			{
				// Add 10th empty row
				i = this.LoggerStatus.Rows.Count;
				this.LoggerStatus.Rows.Add();
				// Merging is turned off so each value stays apart from the unit cell next to it.
				this.LoggerStatus.Rows[i].AllowMerging = false;
			}
			else
			{
				i++;
			}

			// Add Alarm Delay before first calls
			this.LoggerStatus [i, 2] = this.lg.LoggerAlarm.DelayBeforeFirstCalls;
			// Values above 1 get the plural unit; 1 and below get the singular.
			if (lg.LoggerAlarm.DelayBeforeFirstCalls > 1)
			{
				this.LoggerStatus [i, 3] = SRPLogger.RM.GetString("Seconds",SRPLogger.CI);
			}
			else
			{
				this.LoggerStatus [i, 3] = SRPLogger.RM.GetString("Second",SRPLogger.CI);
			}

			// Delays between calls and after backup are stored in seconds but shown in minutes
			// with two decimals. For example, 90 gives "1.50". The unit check uses integer
			// division, so 90 → 1 → "Minute" and 120 → 2 → "Minutes".
			this.LoggerStatus [i, 4] = 
				((float)((float)lg.LoggerAlarm.DelayBetweenCalls/60)).ToString("F2");
			if ((int)lg.LoggerAlarm.DelayBetweenCalls/60 > 1)
			{
				this.LoggerStatus [i, 5] = SRPLogger.RM.GetString("Minutes",SRPLogger.CI);
			}
			else
			{
				this.LoggerStatus [i, 5] = SRPLogger.RM.GetString("Minute",SRPLogger.CI);
			}

			this.LoggerStatus [i, 6] = ((float)((float)lg.LoggerAlarm.DelayAfterBackup/60)).ToString("F2");
			if ((int)lg.LoggerAlarm.DelayAfterBackup/60 > 1)
			{
				this.LoggerStatus [i, 7] = SRPLogger.RM.GetString("Minutes",SRPLogger.CI);
			}
			else
			{
				this.LoggerStatus [i, 7] = SRPLogger.RM.GetString("Minute",SRPLogger.CI);
			}

			if (fresh)
			{
				// Add 12th row
				i = this.LoggerStatus.Rows.Count;
				this.LoggerStatus.Rows.Add();
				// To merge first two columns
				this.LoggerStatus.Rows[i].AllowMerging = true;
			}
			else
			{
				i++;
			}
			// row 13
			this.LoggerStatus[i, 2] = String.Format("{0}", SRPLogger.RM.GetString("BaudRate",SRPLogger.CI));	// "BaudRate"
			// With no call counter, the dial-out label spans columns 3-6; otherwise it shrinks to
			// 3-4 to leave room for the disabled-for label in 5-6.
			if (lg.LoggerAlarm.MaxCallCounter == 0)
			{
				alarmRange = this.LoggerStatus.GetCellRange (i, 3, i, 6);
				alarmRange.Data = SRPLogger.RM.GetString("AlarmDialoutString",SRPLogger.CI);	// "AlarmDialoutString"
			}
			else
			{
				alarmRange = this.LoggerStatus.GetCellRange (i, 3, i, 4);
				alarmRange.Data = SRPLogger.RM.GetString("AlarmDialoutString",SRPLogger.CI);	// "AlarmDialoutString"

				alarmRange = this.LoggerStatus.GetCellRange (i, 5, i, 6);
				alarmRange.Data = SRPLogger.RM.GetString("AlarmDisabledFor",SRPLogger.CI);	// "Alarm Disabled For:"
			}
			// Set background color to gray
			if (fresh)
			{
				alarmRange = this.LoggerStatus.GetCellRange (i, 1, i, this.LoggerStatus.Cols.Count - 1);
				alarmRange.Style = alarmRange.Style = Custom_Style1;

				alarmRange = this.LoggerStatus.GetCellRange(i, 0, i, 1);
				alarmRange.Style = LeftBlank_Style;
			}
			// row 14
			if (fresh)
			{
				// Add 14th row
				i = this.LoggerStatus.Rows.Count;
				this.LoggerStatus.Rows.Add();
				// To merge columns
				this.LoggerStatus.Rows[i].AllowMerging = true;
			}
			else
			{
				i++;
			}
			// row 15
			switch (((CSRPLoggerAlarm)lg.LoggerAlarm).BaudRateSRP)
			{
				case SRPBaudRate.NA:	// 0
					LoggerStatus[i, 2] = " ";
					break;
				case SRPBaudRate.Baud1200:	// 1
					LoggerStatus[i, 2] = "1200";
					break;
				case SRPBaudRate.Baud2400:	// 2
					LoggerStatus[i, 2] = "2400";
					break;
				case SRPBaudRate.Baud4800:	// 3
					LoggerStatus[i, 2] = "4800";
					break;
				case SRPBaudRate.Baud9600:	// 4
					LoggerStatus[i, 2] = "9600";
					break;
				case SRPBaudRate.Baud14400:	// 5
					LoggerStatus[i, 2] = "14400";
					break;
				case SRPBaudRate.Baud19200:	// 6
					LoggerStatus[i, 2] = "19200";
					break;
				case SRPBaudRate.Baud28800:	// 7
					LoggerStatus[i, 2] = "28800";
					break;
				case SRPBaudRate.Baud57600:	// 8
					LoggerStatus[i, 2] = "57600";
					break;
				default:
					LoggerStatus[i, 2] = " ";
					break;
			}
			// Add DialOut number
			if (lg.LoggerAlarm.MaxCallCounter == 0)
			{
				alarmRange = this.LoggerStatus.GetCellRange (i, 3, i, 6);
			}
			else
			{
				alarmRange = this.LoggerStatus.GetCellRange (i, 3, i, 4);
			} 
			alarmRange.Data = lg.LoggerAlarm.PhoneNumber;
			// Add alarm will be disabled until
			if (lg.LoggerAlarm.MaxCallCounter > 0)
			{
				// Add Time Elapsed
				System.TimeSpan ts = new System.TimeSpan(0, 0, (int)lg.LoggerAlarm.MaxCallCounter * 8);
				alarmRange = this.LoggerStatus.GetCellRange (i, 5, i, 6);
				// Clearing first stops text left from a previous update from being kept in front
				// of the new value.
				alarmRange.Data = "";
				if ( ts.Days > 0 )
				{
					alarmRange.Data = String.Format ("{0} {1} ", ts.Days, SRPLogger.RM.GetString("Day",SRPLogger.CI));
				}
				alarmRange.Data = alarmRange.Data + ts.Hours.ToString ("D02") + ":" + ts.Minutes.ToString ("D02") + ":" + ts.Seconds.ToString ("D02");
			}

			// The flashing section is added only when the firmware version equals 2.3 exactly. It
			// adds two rows, which moves ChannelRowStart from 10 to 12.
			if (lg.VersionDouble == 2.3)
			{
				// row 17
				// Add Flash mode check box
				level = 2;
				if (fresh)
				{
					// Add 17th row
					i = this.LoggerStatus.Rows.Count;
					this.LoggerStatus.Rows.Add();
					// To merge first two columns
					this.LoggerStatus.Rows[i].IsNode = true;
					this.LoggerStatus.Rows[i].Node.Level = level;
					this.LoggerStatus.Rows[i].Node.Expanded = false;
					this.LoggerStatus.Rows[i].AllowMerging = true;
					this.LoggerStatus.Rows[i].AllowEditing = false;
				}
				else
				{
					i++;
				}

				// Column 0 of the flashing header shows a check box for flash mode, and the delay
				// label sits in columns 2-3.
				alarmRange = this.LoggerStatus.GetCellRange(i, 0, i, 1);
				alarmRange.Data = SRPLogger.RM.GetString("Flashing",SRPLogger.CI);	// "Flashing"
				if (lg.IsFlashMode)
				{
					this.LoggerStatus.SetCellCheck(i, 0, CheckEnum.Checked);
				}
				else
				{
					this.LoggerStatus.SetCellCheck(i, 0, CheckEnum.Unchecked);
				}
				
				alarmRange = this.LoggerStatus.GetCellRange (i, 2, i, 3);
				alarmRange.Data = SRPLogger.RM.GetString("FlashDelay",SRPLogger.CI);	// "FlashDelay"

				// Set background color to gray
				if (fresh)
				{
					alarmRange = this.LoggerStatus.GetCellRange (i, 1, i, this.LoggerStatus.Cols.Count - 1);
					alarmRange.Style = alarmRange.Style = Custom_Style1;

					alarmRange = this.LoggerStatus.GetCellRange(i, 0, i, 1);
					alarmRange.Style = LeftBlank_Style;
				}
				// row 18
				if (fresh)
				{
					// Add 18th row
					i = this.LoggerStatus.Rows.Count;
					this.LoggerStatus.Rows.Add();
					// To merge first two columns
					this.LoggerStatus.Rows[i].AllowMerging = true;
				}
				else
				{
					i++;
				}

				// Add Flash Delay
				LoggerStatus[i, 2] =  lg.FlashDelay;

				LoggerStatus[i, 3] = SRPLogger.RM.GetString("Samples",SRPLogger.CI);	// "samples"
			}
			// Both branches give the same row: in a fresh build it is the next row to be appended,
			// in an update the row after the last one visited. That is 10 without the flashing
			// rows and 12 with them.
			if (fresh)
			{
				ChannelRowStart = this.LoggerStatus.Rows.Count;
			}
			else
			{
				ChannelRowStart = i+1;
			}
			CSRPChannel ch;
			// Each channel block is a level-1 channel row holding three level-2 nodes: alarm
			// caption, alarm values, calibration caption, calibration values.
			level = 1;
			for (int index = 0; index < lg.Channels.Count; index++)
			{
				//================================= ch ===============================
				if (fresh)
				{
					// Add ch row
					i = this.LoggerStatus.Rows.Count;
					this.LoggerStatus.Rows.Add();
				}
				else
				{
					i++;
				}
				// Channel[n] AND channel active option
				C1.Win.C1FlexGrid.CellRange	channelGrid = 
					this.LoggerStatus.GetCellRange (i, 0, i, 1);
				ch = (CSRPChannel)lg.Channels[index];
				// The channel index is stored on the row so LoggerStatus_BeforeMouseDown can map a
				// click back to the channel.
				channelGrid.UserData = index;
				channelGrid.Data = SRPLogger.RM.GetString("Channel",SRPLogger.CI) + String.Format (" {0}", ch.ChannelNumber);

				if (fresh)
				{
					// Set background color to gray
					C1.Win.C1FlexGrid.CellRange ChannelRange = 
						this.LoggerStatus.GetCellRange (i, 0, i, this.LoggerStatus.Cols.Count - 1);
					ChannelRange.Style = ChannelRange.Style = Custom_Style1;
				}

				// The column 0 check box marks an active channel. LoggerStatus_BeforeMouseDown
				// reads it back and ignores clicks on inactive channels.
				if (lg.Channels[index].IsActive)	// channel is active
				{
					LoggerStatus.SetCellCheck(i, 0, CheckEnum.Checked);
				}
				else							// channel is not active
				{
					LoggerStatus.SetCellCheck(i, 0, CheckEnum.Unchecked);
				}				

				// Channel Description
				if (fresh)
				{
					this.LoggerStatus.Rows[i].AllowMerging = true;
				}
				alarmRange = this.LoggerStatus.GetCellRange(i, 2, i, 3);
				alarmRange.Data = lg.Channels[index].Description;
				if (fresh)
				{
					// Realtime
					alarmRange = this.LoggerStatus.GetCellRange(i, 4, i, 5);
					alarmRange.Style = RealtimeStyles[index];
					this.LoggerStatus.Rows[i].IsNode = true;
					this.LoggerStatus.Rows[i].Node.Level = level;
					this.LoggerStatus.Rows[i].Node.Expanded = false;
				}
				// Level moves to 2 for the rows under this channel.
				level++;
				if (fresh)
				{
					// Add Alarm row
					i = this.LoggerStatus.Rows.Count;
					this.LoggerStatus.Rows.Add();
					// To merge first two columns
					this.LoggerStatus.Rows[i].AllowMerging = true;
					this.LoggerStatus.Rows[i].IsNode = true;
					this.LoggerStatus.Rows[i].Node.Level = level;
				}
				else
				{
					i++;
				}
				//================================= Alarm ===============================
				// Alarm Caption
				alarmRange = this.LoggerStatus.GetCellRange (i, 0, i, 1);
				// The channel unit, when present, is appended in parentheses to the alarm caption.
				String sTemp = lg.Channels[index].UnitStr;
				if (sTemp.Length == 0)
				{
					alarmRange.Data = SRPLogger.RM.GetString("Alarm",SRPLogger.CI);	// "Alarm"
				}
				else
				{
					alarmRange.Data = SRPLogger.RM.GetString("Alarm",SRPLogger.CI) + " (" + sTemp + ")";	// "Alarm"
				}
			
				// Add High Alarm Check
				LoggerStatus[i, 2] = SRPLogger.RM.GetString("ChannelAlarmEnableHigh",SRPLogger.CI);
				// Add Ha Caption
				LoggerStatus[i, 3] = SRPLogger.RM.GetString("ChannelAlarmHigh",SRPLogger.CI);

				// Add Low Alarm Check
				LoggerStatus[i, 4] = SRPLogger.RM.GetString("ChannelAlarmEnableLow",SRPLogger.CI);
				// Add La Caption
				LoggerStatus[i, 5] = SRPLogger.RM.GetString("ChannelAlarmLow",SRPLogger.CI);
				
				if (fresh)
				{
					// Set background color to gray
					alarmRange = this.LoggerStatus.GetCellRange (i, 1, i, this.LoggerStatus.Cols.Count - 1);
					alarmRange.Style = Custom_Style1;

					alarmRange = this.LoggerStatus.GetCellRange(i, 0, i, 1);
					alarmRange.Style = LeftBlank_Style;
				}

				//rowi+1
				if (fresh)
				{
					// Add Alarm row
					i = this.LoggerStatus.Rows.Count;
					this.LoggerStatus.Rows.Add();
				}
				else
				{
					i++;
				}
				// Add Ha Check
				if (lg.Channels[index].ChannelAlarm.IsHighAlarmEnabled) 
				{
					HighAlarmValueStyles[index].Display = DisplayEnum.Show;
					this.LoggerStatus.SetCellCheck(i, 2, CheckEnum.Checked);
				}
				else
				{
					this.LoggerStatus.SetCellCheck(i, 2, CheckEnum.Unchecked);
					HighAlarmValueStyles[index].Display = DisplayEnum.Blank;
				}
				// Add high alarm VALUE
				alarmRange = this.LoggerStatus.GetCellRange (i, 3, i, 3);
				alarmRange.Style = HighAlarmValueStyles[index];
				alarmRange.Data = lg.Channels[index].ChannelAlarm.HighAlarmEng;	// high alarm

				// Add La Check
				if (lg.Channels[index].ChannelAlarm.IsLowAlarmEnabled) 
				{
					this.LoggerStatus.SetCellCheck(i, 4, CheckEnum.Checked);
					LowAlarmValueStyles[index].Display = DisplayEnum.Show;
				}
				else
				{
					LowAlarmValueStyles[index].Display = DisplayEnum.Blank;
					this.LoggerStatus.SetCellCheck(i, 4, CheckEnum.Unchecked);
				}
				// Add low alarm VALUE
				alarmRange = this.LoggerStatus.GetCellRange (i, 5, i, 5);
				alarmRange.Style = LowAlarmValueStyles[index];
				alarmRange.Data = lg.Channels[index].ChannelAlarm.LowAlarmEng;	// low alarm
				//================================= Calibration===============================

				if (fresh)
				{
					// Add row
					i = this.LoggerStatus.Rows.Count;
					this.LoggerStatus.Rows.Add();
					this.LoggerStatus.Rows[i].AllowMerging = true;
					// Add row
					alarmRange = this.LoggerStatus.GetCellRange (i, 0, i, 1);
					alarmRange.Data = SRPLogger.RM.GetString("Calibration",SRPLogger.CI);	// "Calibration"
					this.LoggerStatus.Rows[i].AllowEditing = false;
					this.LoggerStatus.Rows[i].IsNode = true;
					this.LoggerStatus.Rows[i].Node.Level = level;

					LoggerStatus[i, 2] = SRPLogger.RM.GetString("CaliLow",SRPLogger.CI);
					LoggerStatus[i, 3] = SRPLogger.RM.GetString("CaliMid",SRPLogger.CI);
					// Thermal lab unit channels have no high calibration point, so both the label
					// here and the value below are left out.
					if (lg.Channels[index].ChannelType != ChannelTypeKey.THERM_LAB_UNIT)
					{
						LoggerStatus[i, 4] = SRPLogger.RM.GetString("CaliHigh",SRPLogger.CI);
					}
					LoggerStatus[i, 5] = SRPLogger.RM.GetString("CaliExt",SRPLogger.CI);
					// Set background color to gray
					alarmRange = this.LoggerStatus.GetCellRange (i, 1, i, this.LoggerStatus.Cols.Count - 1);
					alarmRange.Style = Custom_Style1;

					alarmRange = this.LoggerStatus.GetCellRange(i, 0, i, 1);
					alarmRange.Style = LeftBlank_Style;
				}
				else
				{
					i++;
				}

				if (fresh)
				{
					// Add row
					i = this.LoggerStatus.Rows.Count;
					this.LoggerStatus.Rows.Add();
					// set format
					this.LoggerStatus.Rows[i].Format = "F4";
					// Here i is the calibration value row, offset 4 in the block, so i - 4 is this
					// channel's own row, collapsed after all its children exist.
					this.LoggerStatus.Rows[i-4].Node.Expanded = false;
				}
				else
				{
					i++;
				}
				LoggerStatus[i, 2] = lg.Channels[index].CalibrationLow;
				LoggerStatus[i, 3] = lg.Channels[index].CalibrationMid;
				if (lg.Channels[index].ChannelType != ChannelTypeKey.THERM_LAB_UNIT)
				{
					LoggerStatus[i, 4] = lg.Channels[index].CalibrationHigh;
				}
				LoggerStatus[i, 5] = lg.Channels[index].CalibrationExt;
				// Level goes back to 1 for the next channel's row.
				level = 1;
			}
			if (fresh)
			{
				// Row 1, the status node, is collapsed again now that all rows exist.
				this.LoggerStatus.Rows[1].Node.Expanded = false;
			}

			// Auto collapse every Calibration node
			if (fresh)
			{
				// Starts at row 13 and steps by 5. With ChannelRowStart 10, rows 13, 18, 23 and so
				// on are each channel's calibration caption row.
				for (j = 13; j < this.LoggerStatus.Rows.Count; j += 5)
				{
					this.LoggerStatus.Rows[j].Node.Expanded = false;
				}
				// The grid takes the control's bounds once the rebuild is done.
				this.LoggerStatus.Bounds = this.Bounds;
				this.LoggerStatus.Redraw = true;
			}
		}

		/// <summary>
		/// Runs after a node is collapsed or expanded. A collapsed header hides the text in columns
		/// 2-7 with Style2, and an expanded one shows it again with Style1. The handler then stores
		/// a new height for the view in the logger's StatusGUICoordinate.
		/// </summary>
		private void LoggerStatus_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if (e.Row < ChannelRowStart)
			{
				// Header rows before the channel blocks whose label text is hidden or shown with
				// their node.
				if (e.Row == 2 || e.Row == 4 || e.Row == 6 || e.Row == 10)
				{
					if (this.LoggerStatus.Rows[e.Row].Node.Collapsed)
					{
						C1.Win.C1FlexGrid.CellRange currRange = this.LoggerStatus.GetCellRange(e.Row, 2, e.Row, 
							this.LoggerStatus.Cols.Count - 1);
						currRange.Style = currRange.Style = Custom_Style2;
					}
					else
					{
						C1.Win.C1FlexGrid.CellRange currRange = this.LoggerStatus.GetCellRange(e.Row, 2, e.Row, 
							this.LoggerStatus.Cols.Count - 1);
						currRange.Style = Custom_Style1;
					}
				}
			}
			else if (e.Row == ChannelRowStart + 1 || e.Row == ChannelRowStart + 3 || e.Row == ChannelRowStart + 6 || e.Row == ChannelRowStart + 8 || e.Row == ChannelRowStart + 11 || e.Row == ChannelRowStart + 13
				 || e.Row == ChannelRowStart + 16 || e.Row == ChannelRowStart + 18 || e.Row == ChannelRowStart + 21 || e.Row == ChannelRowStart + 23 || e.Row == ChannelRowStart + 26 || e.Row == ChannelRowStart + 28 || e.Row == ChannelRowStart + 31 || e.Row == ChannelRowStart + 33 || e.Row == ChannelRowStart + 36 || e.Row == ChannelRowStart + 38)
			{
				if (this.LoggerStatus.Rows[e.Row].Node.Collapsed)
				{
					C1.Win.C1FlexGrid.CellRange currRange = this.LoggerStatus.GetCellRange(e.Row, 2, e.Row, 
						7);
					currRange.Style = currRange.Style = Custom_Style2;
				}
				else
				{
					C1.Win.C1FlexGrid.CellRange currRange = this.LoggerStatus.GetCellRange(e.Row, 2, e.Row, 
						7);
					currRange.Style = Custom_Style1;
				}
			}
			// Counts the rows that remain visible after the toggle.
			int rowNum = 0;
			for (int i = 0; i < this.LoggerStatus.Rows.Count; i++)
			{
				if (this.LoggerStatus.Rows[i].Visible == true)
				{
					rowNum++;
				}
			}
			Rectangle r = this.lg.StatusGUICoordinate;
			// The height allows three rows beyond the visible ones; for example, 12 visible rows
			// with a default row size of 17 give 255. The rectangle is written back to the logger,
			// and SRPStatusGUI2_Load applies it when the control loads.
			r.Height = (rowNum + 3) * this.LoggerStatus.Rows.DefaultSize;
			this.LoggerStatus.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;

			this.lg.StatusGUICoordinate = r;
		}

		/// <summary>
		/// Sets the highlight colours to the selected cell's normal background, so a selection does
		/// not visibly recolour the tree.
		/// </summary>
		private void LoggerStatus_AfterSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			if ( (this.LoggerStatus.RowSel >= 0) && (this.LoggerStatus.RowSel < this.LoggerStatus.Rows.Count)
				&& (this.LoggerStatus.RowSel >= 0) && (this.LoggerStatus.ColSel < this.LoggerStatus.Cols.Count) )
			{
				Color backupColor = Color.White;
				this.LoggerStatus.FocusRect = FocusRectEnum.None;
				this.LoggerStatus.Styles.Highlight.ForeColor = Color.Black;
				// row 0 - DarkGray 
				if (this.LoggerStatus.RowSel < ChannelRowStart)
				{
					// Rows before ChannelRowStart are matched by fixed index: row 0 dark grey, row
					// 1 light grey, even header rows white in columns 0-1 and grey elsewhere, odd
					// value rows white.
					if (this.LoggerStatus.RowSel == 0)
					{
						backupColor = Color.DarkGray;
					}
					else if (this.LoggerStatus.RowSel == 1)
					{
						backupColor = Color.LightGray;
					}
						// row 2, 4, 6, 8, 10 - LightGray
					else if (this.LoggerStatus.RowSel == 2 || this.LoggerStatus.RowSel == 4 || this.LoggerStatus.RowSel == 6 || this.LoggerStatus.RowSel == 8 || 
						this.LoggerStatus.RowSel == 10)
					{
						if (this.LoggerStatus.ColSel <= 1)
						{
							backupColor = Color.White;
						}
						else
						{
							backupColor = Color.LightGray;
						}
					}
						// row 3, 5, 7, 9, 11 - White
					else if (this.LoggerStatus.RowSel == 3 || this.LoggerStatus.RowSel == 5 || this.LoggerStatus.RowSel == 7 || this.LoggerStatus.RowSel == 9 || this.LoggerStatus.RowSel == 11)
					{
						backupColor = Color.White;
					}
				}
				else
				{
					// row 13 + i * 5  - LightGray
					if ((this.LoggerStatus.RowSel - ChannelRowStart) % 5 == 0)
					{
						backupColor = Color.LightGray;
					}
					// row 14 + i * 5, 16 + i * 5 - White
					else if ((this.LoggerStatus.RowSel - (ChannelRowStart + 1)) % 5 == 0 || (this.LoggerStatus.RowSel - (ChannelRowStart + 3)) % 5 == 0)
					{
						if (this.LoggerStatus.ColSel <= 1)
						{
							backupColor = Color.White;
						}
						else
						{
							backupColor = Color.LightGray;
						}
					}
						// row 15 + i * 5, 17 + i * 5 - White
					else if ((this.LoggerStatus.RowSel - (ChannelRowStart + 2)) % 5 == 0 || (this.LoggerStatus.RowSel - (ChannelRowStart + 4)) % 5 == 0)
					{
						backupColor = Color.White;
					}
				}
				this.LoggerStatus.Styles.Highlight.BackColor = backupColor;

				// Columns 4-5 take the cell style's ForeColor, so a selected realtime value keeps
				// its red, blue or black alarm colour.
				if (this.LoggerStatus.ColSel != 4 && this.LoggerStatus.ColSel != 5)
				{
					this.LoggerStatus.Styles.Highlight.ForeColor = Color.Black;
				}
				else
				{
					if ((this.LoggerStatus.RowSel >= 0) && (this.LoggerStatus.ColSel >= 0) )
					{
						CellStyle backuipStyle = this.LoggerStatus.GetCellStyle(this.LoggerStatus.RowSel, this.LoggerStatus.ColSel);
						if (backuipStyle != null)
						{
							this.LoggerStatus.Styles.Highlight.ForeColor = backuipStyle.ForeColor;
						}
					}
				}
			}
		}
		/// <summary>
		/// Sizes the control from the rectangle the logger keeps; LoggerStatus_AfterCollapse
		/// updates that rectangle.
		/// </summary>
		private void SRPStatusGUI2_Load(object sender, System.EventArgs e)
		{
			if (lg != null)
			{
				Rectangle r = this.lg.StatusGUICoordinate;
				this.Width = r.Width;
				this.Height = r.Height;
			}
		}

		/// <summary>
		/// Runs before MouseDown and sets ClickItem to the index of the channel whose block was
		/// pressed, but only when that channel is active; otherwise it stays -1.
		/// </summary>
		private void LoggerStatus_BeforeMouseDown(object sender, C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e)
		{
			this.ClickItem = -1;
			int mouseRow = this.LoggerStatus.MouseRow;
			if (mouseRow >= ChannelRowStart)
			{
				// Integer division by 5 gives the block number. For example, with ChannelRowStart
				// 10, row 17 gives (17 - 10) / 5 = 1.
				short ClickedIdx = (short)((mouseRow - ChannelRowStart) / 5);
				if (ClickedIdx < 0)
				{
					this.ClickItem = ClickedIdx;
					return;
				}
				else
				{
					// Block number back to the block's first row, for example 1 × 5 + 10 = 15,
					// where the active check box and the stored channel index live.
					ClickedIdx = (short) (ClickedIdx * 5 + ChannelRowStart);

					C1.Win.C1FlexGrid.CellRange chType = this.LoggerStatus.GetCellRange(ClickedIdx, 0, ClickedIdx, 1);
					CheckEnum check = this.LoggerStatus.GetCellCheck(ClickedIdx, 0);
				
					if (check == CheckEnum.Checked)	// Channel is active
					{
						// Channel Properties button
						this.ClickItem = (short)(int)chType.UserData;
						return;
					}
					else											
					{
						this.ClickItem = -1;
					}
				}
			}
		}

		/// <summary>
		/// Forwards every press on the grid to the logger, with the button, the logger's name, the
		/// position, and the channel chosen in LoggerStatus_BeforeMouseDown.
		/// </summary>
		private void LoggerStatus_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int r = this.LoggerStatus.MouseRow;
			int r1 = ((C1FlexGrid)sender).MouseRow;

			LoggerMouseClickArgs args = new LoggerMouseClickArgs(e.Button, lg.LoggerName, ClickItem, e.X, e.Y);
			lg.StatusGUIMouseClicked(args);
		}
		/// <summary>
		/// Shows the channel type and equation as a tooltip while the pointer is over columns 0-1
		/// of a channel's first row and tooltips are on; anywhere else the tooltip is cleared.
		/// </summary>
		private void LoggerStatus_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int mouseRow = this.LoggerStatus.MouseRow;
			this.ToolTipOn = Preferences.PrefsSingleton.ToolTips;
			if (mouseRow >= ChannelRowStart)
			{
				// Offset 0 in the five-row block is the channel row itself.
				if ((mouseRow - ChannelRowStart) % 5 == 0)
				{
					if (this.LoggerStatus.MouseCol == 0 || this.LoggerStatus.MouseCol == 1)
					{
						if (this.ToolTipOn)
						{
							int id = (mouseRow - ChannelRowStart) / 5;
							// The index is checked against the channel count, and an out-of-range
							// index clears the tooltip instead.
							if (id >= 0 && id < lg.Channels.Count)
							{
								string channelProperty = string.Format("{0} {1}\r\n{2}: {3}",
									this.ChtypeCaption, lg.Channels[id].ChannelTypeDescription,
									this.EquationCaption, lg.Channels[id].EquationDescription);
								this.toolTip1.SetToolTip(this.LoggerStatus, channelProperty);
							}
							else
							{
								this.toolTip1.SetToolTip(this.LoggerStatus, "");
							}
							return;
						}
					}
				}
			}
			// Reached for every other row, column or setting, so a stale tooltip does not stay on
			// the grid.
			this.toolTip1.SetToolTip(this.LoggerStatus, "");
		}
	}
}
