/*
 * Builds and drives a C1FlexGrid tree that shows a logger's setup for editing. It covers sample
 * mode and interval, memory usage, compression, delayed start time and description, and for every
 * channel its description, realtime reading, equation and four calibration values. UpdateControls
 * must run first: it stores the logger in lg and lays out seven setup rows followed by four rows
 * per channel, with ChannelRowStart marking the first channel row. The selection, edit, collapse
 * and mouse handlers find cells by row arithmetic on that layout and read the channel index from
 * UserData on each channel header row. Edits go straight back into the logger and mark it dirty,
 * and equation or calibration changes also push a status XML through StatusUpdated.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRDrivers;

namespace ACR.JR_TRH_NautilusLogger
{
	internal partial class JR_TRH_NAUTILUSSetupGUI2 : System.Windows.Forms.UserControl
	{
		#region "Used Variables"
		/// <summary>
		/// Index of the first channel header row; UpdateControls sets it to the row count after the
		/// seven setup rows, so it is 7, and each channel then occupies four rows from there.
		/// </summary>
		private int ChannelRowStart;
		/// <summary>
		/// Channel index of the row under the mouse, set by LoggerStatus_BeforeMouseDown and passed
		/// on by LoggerStatus_MouseDown; it is -1 for rows above the channels.
		/// </summary>
		private short ClickItem;
		/// <summary>
		/// Let UpdateControls and UpdateRealtime re-queue themselves on the control's thread
		/// through BeginInvoke when they are called from another thread.
		/// </summary>
		private delegate void UpdateControlDelegate(JR_TRH_NautilusLogger logger);
		private delegate void UpdateRealtimeDelegate();

		/// <summary>
		/// Logger being edited; it holds null until UpdateControls assigns it, and most handlers
		/// read it without a check.
		/// </summary>
		JR_TRH_NautilusLogger lg;

		#endregion

		#region "CellStyle Variables"
		/// <summary>
		/// Named grid styles are created once in the constructor and then assigned to cell ranges
		/// by UpdateControls and the event handlers.
		/// </summary>
		private CellStyle Custom_FirstLevel = null;
		private CellStyle Custom_Style1 = null;
		private CellStyle Custom_Style2 = null;
		private CellStyle LeftBlank_Style = null;

		private CellStyle[] HighAlarmValueStyles = new CellStyle[8];
		private CellStyle[] LowAlarmValueStyles = new CellStyle[8];

		private CellStyle MemoryUsageStyle = null;
		private CellStyle CompressionStyle = null;

		private CellStyle SampleModeStyle = null;
		private CellStyle SampleMinStyle = null;
		private CellStyle SampleSecStyle = null;
		private CellStyle StartTimeStyle = null;
		private CellStyle EndTimeStyle = null;
		private CellStyle EditBoxStyle = null;
		private CellStyle EditBoxStyleForDescription = null;

		private CellStyle[] CompTempStyles = new CellStyle[8];
		/// <summary>
		/// One style per channel index 0 to 7, so each channel's equation cell can carry its own
		/// DataMap of available equations.
		/// </summary>
		private CellStyle[] EquationStyles = null;
		
		#endregion

		#region "Controls"
		/// <summary>
		/// Bottom-docked OK, Apply, Cancel and Help buttons, positioned by groupButtons_Resize.
		/// </summary>
		private System.Windows.Forms.GroupBox groupButtons;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonHelp;
		/// <summary>
		/// The only data view; every setup value is shown and edited in this tree grid.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid LoggerStatus;

		private System.ComponentModel.Container components = null;
		#endregion

		/// <summary>
		/// Creates the named cell styles the layout needs; the data maps that hold localized text
		/// or depend on the logger are filled later in UpdateControls.
		/// </summary>
		public JR_TRH_NAUTILUSSetupGUI2()
		{
			InitializeComponent();

			//Style for Header of Logger Status
			Custom_Style1 = LoggerStatus.Styles.Add("Style1");
			Custom_Style1.BackColor = Color.LightGray;
			Custom_Style1.Font = new Font(LoggerStatus.Font, FontStyle.Bold);

			// Style2 hides cell text; LoggerStatus_AfterCollapse swaps it in for header captions
			// when a node collapses, and swaps Style1 back when it expands.
			Custom_Style2 = LoggerStatus.Styles.Add("Style2");
			Custom_Style2.Display = DisplayEnum.Hide;
			Custom_Style2.BackColor = Color.LightGray;

			Custom_FirstLevel = LoggerStatus.Styles.Add("StyleFirstLevel");
			Custom_FirstLevel.Font = new Font(LoggerStatus.Font, FontStyle.Bold);
			Custom_FirstLevel.BackColor = Color.DarkGray;

			LeftBlank_Style = LoggerStatus.Styles.Add("LeftBlank_Style"); 
			LeftBlank_Style.BackColor = Color.White;
			LeftBlank_Style.Font = new Font(LoggerStatus.Font, FontStyle.Bold);

			SampleModeStyle = LoggerStatus.Styles.Add("SampleModeStyle");
			SampleModeStyle.DataType = typeof(SampleMode);
			SampleModeStyle.Border.Style = BorderStyleEnum.Fillet;

			SampleMinStyle = LoggerStatus.Styles.Add("SampleMinStyle");
			SampleMinStyle.DataType = typeof(ushort);
			SampleMinStyle.Border.Style = BorderStyleEnum.Fillet;
           
			SampleSecStyle = LoggerStatus.Styles.Add("SampleSecStyle");
			SampleSecStyle.DataType = typeof(ushort);
			SampleSecStyle.Border.Style = BorderStyleEnum.Fillet;

            // The minute choices run from 0 to 34, and each key maps to its number followed by a
            // space.
            ListDictionary list = new ListDictionary();
			int i;
			//each iteration adds another line to the list
            for (i = 0; i < 35; i++)
            {
                list.Add(i, string.Format("{0} ", i));    //keys are same as values.
            }
            SampleMinStyle.DataMap = list;

			// The initial seconds choices are 0, 8, ... 56; UpdateSampleIntervalControls and
			// LoggerStatus_AfterEdit replace this map to fit the chosen minutes.
			ListDictionary list1 = new ListDictionary();
			for(i = 0; i < 60; i +=8)
			{
                list1.Add(i, string.Format("{0} ", i));    //keys are same as values.
			}
			SampleSecStyle.DataMap = list1;

			// The memory usage cell gets a two-pixel margin on every side; its DataMap of
			// localized names is set in UpdateControls.
			MemoryUsageStyle = LoggerStatus.Styles.Add("MemoryUsageStyle");
			MemoryUsageStyle.DataType = typeof(MemoryUsage);
			MemoryUsageStyle.Border.Style = BorderStyleEnum.Fillet;
			MemoryUsageStyle.Margins.Top = 2; // two pixels (instead of 0)
			MemoryUsageStyle.Margins.Bottom = 2; // two pixels (instead of 0)
			MemoryUsageStyle.Margins.Left = 2; // two pixels (instead of 0)
			MemoryUsageStyle.Margins.Right = 2; // two pixels (instead of 0)

			// Compression cell style; its DataType and DataMap depend on the logger type and are
			// set in UpdateControls.
			CompressionStyle = LoggerStatus.Styles.Add("CompressionStyle");
			CompressionStyle.Border.Style = BorderStyleEnum.Fillet;
			CompressionStyle.Margins.Top = 2; // two pixels (instead of 0)
			CompressionStyle.Margins.Bottom = 2; // two pixels (instead of 0)
			CompressionStyle.Margins.Left = 2; // two pixels (instead of 0)
			CompressionStyle.Margins.Right = 2; // two pixels (instead of 0)

			EditBoxStyle = LoggerStatus.Styles.Add("EditBoxStyle");
			EditBoxStyle.Border.Style = BorderStyleEnum.Fillet;

			EditBoxStyleForDescription = LoggerStatus.Styles.Add("EditBoxStyleForDescription");
			EditBoxStyleForDescription.DataType = typeof(string);
			EditBoxStyleForDescription.Border.Style = BorderStyleEnum.Fillet;

			// A ComboList of three dots gives the start time cell an ellipsis button, and its
			// click arrives in LoggerStatus_CellButtonClick.
			StartTimeStyle = LoggerStatus.Styles.Add("StartTimeStyle");
			StartTimeStyle.DataType = typeof(DateTime);
            StartTimeStyle.ComboList = "...";
			StartTimeStyle.Border.Style = BorderStyleEnum.Fillet;

			EndTimeStyle = LoggerStatus.Styles.Add("EndTimeStyle");
			EndTimeStyle.DataType = typeof(DateTime);
            EndTimeStyle.ComboList = "...";
			EndTimeStyle.Border.Style = BorderStyleEnum.Fillet;

			// Each channel index gets its own equation style, so setting one channel's equation
			// DataMap does not change the choices shown for another channel.
			EquationStyles = new CellStyle[8];
			for(i = 0; i < 8; i++)
			{
				EquationStyles[i] = LoggerStatus.Styles.Add("EquationStyle"+i);
				EquationStyles[i].DataType = typeof(ushort);
				EquationStyles[i].Border.Style = BorderStyleEnum.Fillet;
			}
		}

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );

			// After the base disposal, the logger is told through lg that the setup view has
			// closed, whichever way disposing is set.
			lg.SetupGUIClosed();
		}

		#region "Component Designer generated code"
		/// <summary>
		/// Designer layout: the grid fills the control above the bottom-docked button group, and
		/// the grid, group and button event handlers of this view are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.LoggerStatus = new C1.Win.C1FlexGrid.C1FlexGrid();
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
			this.LoggerStatus.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Normal{Font:Microsoft Sans Serif, 8.25pt;}\tFixed{BackColor:Control;ForeColor:Contro" +
				"lText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:H" +
				"ighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{Back" +
				"Color:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Bot" +
				"h;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDar" +
				"kDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSu" +
				"btotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlD" +
				"arkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tS" +
				"ubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
			this.LoggerStatus.TabIndex = 0;
			this.LoggerStatus.TabStop = false;
			this.LoggerStatus.Click += new System.EventHandler(this.LoggerStatus_Click);
			this.LoggerStatus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LoggerStatus_MouseDown);
            this.LoggerStatus.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.LoggerStatus_AfterEdit);
            this.LoggerStatus.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.LoggerStatus_ValidateEdit);
            this.LoggerStatus.ChangeEdit += new System.EventHandler(this.LoggerStatus_ChangeEdit);
            this.LoggerStatus.Resize += new System.EventHandler(this.LoggerStatus_Resize);
            this.LoggerStatus.KeyPressEdit += new C1.Win.C1FlexGrid.KeyPressEditEventHandler(this.LoggerStatus_KeyPressEdit);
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
			this.groupButtons.TabIndex = 2;
			this.groupButtons.TabStop = false;
			this.groupButtons.Resize += new System.EventHandler(this.groupButtons_Resize);
			// 
			// buttonCancel
			// 
			this.buttonCancel.FlatStyle = FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(528, 16);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonApply
			// 
			this.buttonApply.FlatStyle = FlatStyle.System;
			this.buttonApply.Location = new System.Drawing.Point(440, 16);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.TabIndex = 1;
			this.buttonApply.Text = "Apply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.FlatStyle = FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(352, 16);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonHelp
			// 
			this.buttonHelp.FlatStyle = FlatStyle.System;
			this.buttonHelp.Location = new System.Drawing.Point(16, 16);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.TabIndex = 3;
			this.buttonHelp.Text = "Help";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// JR_TRH_NAUTILUSSetupGUI2
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.LoggerStatus);
			this.Controls.Add(this.groupButtons);
			this.Name = "JR_TRH_NAUTILUSSetupGUI2";
			this.Size = new System.Drawing.Size(616, 216);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.JR_TRH_NAUTILUSSetupGUI2_HelpRequested);
			((System.ComponentModel.ISupportInitialize)(this.LoggerStatus)).EndInit();
			this.groupButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		
		/// <summary>
		/// Rebuilds the whole grid from the logger. It stores the logger in lg, refreshes each
		/// channel's equation list, then adds rows from top to bottom, so the row numbers the
		/// handlers test (3, 5, 6 and ChannelRowStart) come from the order of the Rows.Add calls
		/// below.
		/// </summary>
		public void UpdateControls(JR_TRH_NautilusLogger logger)
		{				
			try
			{
				// When called from another thread, the call is posted to the UI thread with the
				// same logger, and this invocation returns at once.
				if(this.InvokeRequired)
				{
					object[] parms = new object[] {logger};
					BeginInvoke(new UpdateControlDelegate(this.UpdateControls), parms);
					return;
				}

				// Provisional value; it is recomputed from the row count once the description row
				// has been added.
				ChannelRowStart = 7;

				// A missing grid is recreated so the layout below has a control to fill.
				if(LoggerStatus == null)
					LoggerStatus = new C1.Win.C1FlexGrid.C1FlexGrid();			
				
				// lg is assigned before any row is added, because UpdateSampleIntervalControls and
				// the later handlers read the logger through it.
				lg = logger;

				// Each channel's equation choices are reloaded from the database; a channel keeps
				// its previous AvailableEquationList when the lookup returns false.
				for(int i = 0; i < lg.Channels.Count; i++)
				{
					ListDictionary ld = new ListDictionary();
					if(lg.RetrieveAvailableEquationsFromDB(i, ref ld) == true)
					{
						lg.Channels[i].AvailableEquationList = ld;
					}
				}

				//Sample Mode
				ListDictionary smodelist = new ListDictionary();
				// The sample mode cell shows localized Spot and Average labels for the two
				// SampleMode keys.
				smodelist.Add(SampleMode.Spot, JR_TRH_NautilusLogger.RM.GetString("Spot", JR_TRH_NautilusLogger.CI));
				smodelist.Add(SampleMode.Average, JR_TRH_NautilusLogger.RM.GetString("Average", JR_TRH_NautilusLogger.CI));
				SampleModeStyle.DataMap = smodelist;

				// Memory usage shows localized StopWhenFull and FIFO labels for the two
				// MemoryUsage keys.
				ListDictionary memmodelist = new ListDictionary();
				memmodelist.Add(MemoryUsage.SWF, JR_TRH_NautilusLogger.RM.GetString("StopWhenFull", JR_TRH_NautilusLogger.CI));
				memmodelist.Add(MemoryUsage.FIFO, JR_TRH_NautilusLogger.RM.GetString("FIFO", JR_TRH_NautilusLogger.CI));
				MemoryUsageStyle.DataMap = memmodelist;
				
				int iCurRow = 0;
				int iCurLevel = 0;

				// The grid starts with one row and eight columns, none of them fixed. Column 0
				// carries the tree, and Spill merging lets a caption run across empty cells to its
				// right.
				LoggerStatus.Rows.Fixed = 0;
				LoggerStatus.Cols.Fixed = 0;
				LoggerStatus.Styles.Fixed.TextAlign = TextAlignEnum.CenterCenter;
				LoggerStatus.Styles.Normal.Border.Style = BorderStyleEnum.None;			
				LoggerStatus.Tree.Style = TreeStyleFlags.SimpleLeaf;				
				LoggerStatus.Styles.Normal.TextAlign = TextAlignEnum.CenterCenter;		
				LoggerStatus.AllowMerging = AllowMergingEnum.Spill;		
				LoggerStatus.Tree.Column = 0;			
				LoggerStatus.Rows.Count = 1;
				LoggerStatus.Cols.Count = 8;
				
				// The highlight starts as black on dark gray; LoggerStatus_AfterSelChange changes
				// its back color on each selection.
				LoggerStatus.Styles.Highlight.ForeColor = Color.Black;
				LoggerStatus.Styles.Highlight.BackColor = Color.DarkGray;
				
				LoggerStatus.Rows[iCurRow].AllowMerging = true;
				LoggerStatus.Rows[iCurRow].AllowEditing = false;
				// Row 0 is the level 0 root node, showing the logger description and serial number
				// across columns 0 to 5.
				CellRange crange0 = LoggerStatus.GetCellRange(0, 0, 0, LoggerStatus.Cols.Count-3);
				crange0.Data = lg.LoggerDescription+" ( "+lg.SerialNumber+" )";
				LoggerStatus.Rows[iCurRow].IsNode = true;
				LoggerStatus.Rows[iCurRow].Node.Level = iCurLevel;
				CellRange crangef = LoggerStatus.GetCellRange(iCurRow, 0, iCurRow, LoggerStatus.Cols.Count-1);
				crangef.Style = Custom_FirstLevel;
				iCurLevel++;

				// Row 1 is the Status node at level 1; it is expanded again after the channels are
				// added.
				iCurRow = LoggerStatus.Rows.Count;
				LoggerStatus.Rows.Add();
				LoggerStatus.Rows[iCurRow].AllowMerging = true;
				LoggerStatus.Rows[iCurRow].AllowEditing = false;
				LoggerStatus[iCurRow, 0] = JR_TRH_NautilusLogger.RM.GetString("Status", JR_TRH_NautilusLogger.CI)+":";
				CellRange cr = LoggerStatus.GetCellRange(iCurRow,0,iCurRow,LoggerStatus.Cols.Count-1);
				cr.Style = Custom_Style1;
				LoggerStatus.Rows[iCurRow].IsNode = true;
				LoggerStatus.Rows[iCurRow].Node.Level = iCurLevel;
				LoggerStatus.Rows[iCurRow].Node.Expanded = false;
				iCurLevel++;

				// Row 2 is the header of the sampling block, with its caption in columns 0 and 1
				// and the mode, minutes and seconds captions above row 3.
				iCurRow = LoggerStatus.Rows.Count;
				LoggerStatus.Rows.Add();
				LoggerStatus.Rows[iCurRow].AllowMerging = true;
				LoggerStatus.Rows[iCurRow].AllowEditing = false;
				LoggerStatus.Rows[iCurRow].IsNode = true;
				LoggerStatus.Rows[iCurRow].Node.Level = iCurLevel;
				CellRange cs = LoggerStatus.GetCellRange(iCurRow, 0, iCurRow, 1);
				cs.Data = JR_TRH_NautilusLogger.RM.GetString("Sampling", JR_TRH_NautilusLogger.CI) + " " + JR_TRH_NautilusLogger.RM.GetString("SampleInterval", JR_TRH_NautilusLogger.CI);
				LoggerStatus.Rows[iCurRow].Node.Expanded = false;
				// Column captions for row 3: the mode in column 2, minutes in column 3 and seconds
				// in column 4.
				LoggerStatus[iCurRow, 3] = string.Format("{0}", JR_TRH_NautilusLogger.RM.GetString("Minutes", JR_TRH_NautilusLogger.CI));
				LoggerStatus[iCurRow, 4] = string.Format("{0}", JR_TRH_NautilusLogger.RM.GetString("Seconds", JR_TRH_NautilusLogger.CI));
				LoggerStatus[iCurRow, 2] = string.Format("{0}", JR_TRH_NautilusLogger.RM.GetString("SampleMode", JR_TRH_NautilusLogger.CI));
				CellRange cs2 = LoggerStatus.GetCellRange(iCurRow,1,iCurRow,LoggerStatus.Cols.Count-1);
				cs2.Style = Custom_Style1;
				CellRange cs1 = LoggerStatus.GetCellRange(iCurRow,0,iCurRow,1);
				cs1.Style = LeftBlank_Style;


				//Sampeling Interval
				iCurRow = LoggerStatus.Rows.Count;
				// Row 3 holds the editable sample mode, minutes and seconds.
				// UpdateSampleIntervalControls writes into row 3 directly, so it has to run after
				// this row exists and after lg is set.
				LoggerStatus.Rows.Add();
				CellRange cruf = LoggerStatus.GetCellRange(iCurRow, 2);
				cruf.Style = SampleModeStyle;

				UpdateSampleIntervalControls();

				// The minutes and seconds cells take the styles whose DataMaps hold the allowed
				// values.
				LoggerStatus.Rows[iCurRow].AllowEditing = true;
				CellRange csm = LoggerStatus.GetCellRange(iCurRow, 3);
				csm.Style = SampleMinStyle;
				
				CellRange css = LoggerStatus.GetCellRange(iCurRow, 4);
				css.Style = SampleSecStyle;

				//Memory
				iCurLevel = 2;
				iCurRow = LoggerStatus.Rows.Count;
				LoggerStatus.Rows.Add();
				LoggerStatus.Rows[iCurRow].AllowEditing = false;
				LoggerStatus.Rows[iCurRow].IsNode = true;
				LoggerStatus.Rows[iCurRow].Node.Level = iCurLevel;
				LoggerStatus.Rows[iCurRow].Node.Expanded = false;
				LoggerStatus.Rows[iCurRow].AllowMerging = true;

				cs = LoggerStatus.GetCellRange(iCurRow, 0, iCurRow, 1);
				cs.Data = JR_TRH_NautilusLogger.RM.GetString("Memory", JR_TRH_NautilusLogger.CI);

				cs = LoggerStatus.GetCellRange(iCurRow, 3, iCurRow, 3);
				cs.Data = JR_TRH_NautilusLogger.RM.GetString("Compression", JR_TRH_NautilusLogger.CI);

				cs = LoggerStatus.GetCellRange(iCurRow, 4, iCurRow, 5);
				cs.Data = JR_TRH_NautilusLogger.RM.GetString("LoggerStart", JR_TRH_NautilusLogger.CI);//Actually Logger Start

				LoggerStatus[iCurRow, 2] = JR_TRH_NautilusLogger.RM.GetString("MemoryUsage", JR_TRH_NautilusLogger.CI);

				LoggerStatus.Rows[iCurRow].AllowEditing = false;
				CellRange cs3 = LoggerStatus.GetCellRange(iCurRow,1,iCurRow,LoggerStatus.Cols.Count-1);
				cs3.Style = cs3.Style = Custom_Style1;
				CellRange cs4 = LoggerStatus.GetCellRange(iCurRow,0,iCurRow,1);
				cs4.Style = LeftBlank_Style;			

				//File Length
				iCurRow = LoggerStatus.Rows.Count;
				// Row 5 holds the memory usage, the compression, and the delayed start time
				// spanning columns 4 and 5.
				LoggerStatus.Rows.Add();
				LoggerStatus.Rows[iCurRow].AllowMerging = true;
				CellRange crcm0 = LoggerStatus.GetCellRange(iCurRow, 2, iCurRow, 2);
				crcm0.Style = MemoryUsageStyle;
				// IsStopWhenFullMode chooses between the two MemoryUsage keys of the map set
				// above.
				if(lg.IsStopWhenFullMode == true)
				{
					crcm0.Data = MemoryUsage.SWF;
				}
				else
				{
					crcm0.Data = MemoryUsage.FIFO;
				}		
				
				CellRange crcm1 = LoggerStatus.GetCellRange(iCurRow, 3, iCurRow, 3);
				// Logger types 805 and 806 get a compression map with a single NA entry; other
				// types offer OFF and ON, chosen by IsDataCompressed.
				if(lg.LoggerType == 805 || lg.LoggerType == 806)
				{
					CompressionStyle.DataType = typeof(CompressionModeForTRH);
					ListDictionary clist = new ListDictionary();
					clist.Add(CompressionModeForTRH.NA, JR_TRH_NautilusLogger.RM.GetString("NA", JR_TRH_NautilusLogger.CI));
					CompressionStyle.DataMap = clist;
					crcm1.Data = CompressionModeForTRH.NA;
				}
				else
				{
					CompressionStyle.DataType = typeof(CompressionMode);
					ListDictionary clist = new ListDictionary();
					clist.Add(CompressionMode.OFF, JR_TRH_NautilusLogger.RM.GetString("OFF", JR_TRH_NautilusLogger.CI));
					clist.Add(CompressionMode.ON, JR_TRH_NautilusLogger.RM.GetString("ON", JR_TRH_NautilusLogger.CI));
					CompressionStyle.DataMap = clist;
					if(lg.IsDataCompressed == true)
					{
						crcm1.Data = CompressionMode.ON;
					}
					else
					{
						crcm1.Data = CompressionMode.OFF;
					}
				}
				crcm1.Style = CompressionStyle;
				
				CellRange crcm2 = LoggerStatus.GetCellRange(iCurRow, 4, iCurRow, 5);
				crcm2.Style = StartTimeStyle;
				// Both branches fill the start cell with the current short date and time; a time
				// picked through the ellipsis button replaces it.
				if(lg.IsDataCompressed == true)
				{
					crcm2.Data = System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString();
				}
				else
				{
					crcm2.Data = System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString();
				}

				// Row 6 is the logger description, an editable text spanning columns 2 to 5.
				iCurLevel = 2;
				iCurRow = LoggerStatus.Rows.Count;
				LoggerStatus.Rows.Add();
				LoggerStatus.Rows[iCurRow].IsNode = true;
				LoggerStatus.Rows[iCurRow].Node.Level = iCurLevel;
				LoggerStatus.Rows[iCurRow].Node.Expanded = false;
				LoggerStatus.Rows[iCurRow].AllowMerging = true;
				LoggerStatus.Rows[iCurRow].AllowEditing = true;
				CellRange crewf = LoggerStatus.GetCellRange(iCurRow, 0, iCurRow, 1);
				crewf.Data = JR_TRH_NautilusLogger.RM.GetString("Description", JR_TRH_NautilusLogger.CI);
				crewf = LoggerStatus.GetCellRange(iCurRow, 1, iCurRow, LoggerStatus.Cols.Count-1);			
				crewf = LoggerStatus.GetCellRange(iCurRow,0,iCurRow,1);
				crewf.Style = LeftBlank_Style;
				CellRange scr = LoggerStatus.GetCellRange(iCurRow, 2, iCurRow, 5);
				LoggerStatus.Rows[iCurRow].AllowEditing = true;
				scr.Style = EditBoxStyleForDescription;
				// A blank description is shown as a single space.
				if(lg.m_EditableDescription.Trim().Length == 0)
				{
					scr.Data = " ";
				}
				else
				{
					scr.Data = lg.m_EditableDescription;
				}

				//Starting Row : 1'st Channel Name Row
				ChannelRowStart = LoggerStatus.Rows.Count;				
				iCurLevel = 1;
				// Each channel adds four rows: a header node at ChannelRowStart + 4i, its values
				// row, a calibration header node and the calibration values row. For channel 1
				// these are rows 11, 12, 13 and 14.
				for (int i=0; i < lg.m_NumOfChannels; i++)
				{
					iCurRow = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();					
					CellRange cr1 = LoggerStatus.GetCellRange(iCurRow, 0, iCurRow, 1);
					cr1.Data = JR_TRH_NautilusLogger.RM.GetString("Channel", JR_TRH_NautilusLogger.CI)+string.Format(" {0}", ((CJTNChannel)lg.Channels[i]).ChannelNumber);
					// The channel index is kept as UserData on the header's first cells; handlers
					// read it back from the header row above the row they act on.
					cr1.UserData = i;
					
					cr = LoggerStatus.GetCellRange(iCurRow,0,iCurRow,LoggerStatus.Cols.Count-1);
					cr.Style = Custom_Style1;
					LoggerStatus.Rows[iCurRow].AllowMerging = true;					

					cr1 = LoggerStatus.GetCellRange(iCurRow, 2, iCurRow, 3);
					cr1.Data = JR_TRH_NautilusLogger.RM.GetString("ChannelDescription", JR_TRH_NautilusLogger.CI);

					
					cr1 = LoggerStatus.GetCellRange(iCurRow, 4, iCurRow, 5);
					cr1.Data = JR_TRH_NautilusLogger.RM.GetString("ChannelRealtime", JR_TRH_NautilusLogger.CI);

					cr1 = LoggerStatus.GetCellRange(iCurRow, 6, iCurRow, 7);
					cr1.Data = JR_TRH_NautilusLogger.RM.GetString("ChannelEquation", JR_TRH_NautilusLogger.CI);

					cr = LoggerStatus.GetCellRange(iCurRow,0,iCurRow,LoggerStatus.Cols.Count-1);
					cr.Style = Custom_Style1;
					LoggerStatus.Rows[iCurRow].IsNode = true;
					LoggerStatus.Rows[iCurRow].Node.Level = iCurLevel;
					LoggerStatus.Rows[iCurRow].Node.Expanded = false;
					iCurLevel++;

					iCurRow = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();					
					LoggerStatus.Rows[iCurRow].AllowMerging = true;

					// The values row holds the description in columns 2 and 3, the realtime
					// engineering string in columns 4 and 5, and the equation in columns 6 and 7.
					cr1 = LoggerStatus.GetCellRange(iCurRow, 2, iCurRow, 3);
					if(lg.Channels[i].Description.Trim().Length == 0)
					{
						cr1.Data = " ";
					}
					else
					{
						cr1.Data = lg.Channels[i].Description.Trim();
					}
					cr1.Style = EditBoxStyle;

					cr1 = LoggerStatus.GetCellRange(iCurRow, 4, iCurRow, 5);
					// The realtime reading shown here is refreshed later by UpdateRealtime.
					cr1.Data = ((CJTNChannel)lg.Channels[i]).EngString.Trim();
					cr1.Style = EditBoxStyle;

					cr1 = LoggerStatus.GetCellRange(iCurRow, 6, iCurRow, 7);
					cr1.Style = EquationStyles[i];
					cr1.Data = lg.Channels[i].Equation;
					// The equation cell gets a copy of the available equations as its DataMap, and
					// its value is set to the matching ushort key so the map can show that key's
					// label.
					if(lg.Channels[i].AvailableEquationList.Count > 0)
					{
						ListDictionary lst = new ListDictionary();
						ListDictionary equationlist = lg.Channels[i].AvailableEquationList;
						foreach(DictionaryEntry de in equationlist)
						{
							lst.Add((object)de.Key, (object)de.Value);
						}
						EquationStyles[i].DataMap = lst;

						foreach(DictionaryEntry de in lst)
						{
							if((ushort)de.Key == lg.Channels[i].Equation)
							{
								cr1.Data = (ushort)de.Key;
							}
						}
					}

					LoggerStatus.Rows[iCurRow].AllowEditing = true;
					iCurLevel++;
					LoggerStatus.Rows[iCurRow].AllowEditing = true;
					//calibration	
					iCurRow = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();
					
					cr1 = LoggerStatus.GetCellRange(iCurRow, 0, iCurRow, 1);
					cr1.Data = JR_TRH_NautilusLogger.RM.GetString("Calibration", JR_TRH_NautilusLogger.CI);

					LoggerStatus.Rows[iCurRow].AllowMerging = true;
					LoggerStatus.Rows[iCurRow].AllowEditing = false;
					LoggerStatus.Rows[iCurRow].IsNode = true;
					LoggerStatus.Rows[iCurRow].Node.Level = iCurLevel;
					LoggerStatus[iCurRow, 2] = JR_TRH_NautilusLogger.RM.GetString("CaliLow", JR_TRH_NautilusLogger.CI);
					LoggerStatus[iCurRow, 3] = JR_TRH_NautilusLogger.RM.GetString("CaliMid", JR_TRH_NautilusLogger.CI);
					LoggerStatus[iCurRow, 4] = JR_TRH_NautilusLogger.RM.GetString("CaliHigh", JR_TRH_NautilusLogger.CI);
					LoggerStatus[iCurRow, 5] = JR_TRH_NautilusLogger.RM.GetString("CaliExt", JR_TRH_NautilusLogger.CI);
					cr = LoggerStatus.GetCellRange(iCurRow,1,iCurRow,LoggerStatus.Cols.Count-1);
					cr.Style = Custom_Style1;
					cr = LoggerStatus.GetCellRange(iCurRow,0,iCurRow,1);
					cr.Style = LeftBlank_Style;

					// Calibration values row: four doubles shown with four decimals (F4) in
					// columns 2 to 5, each in an edit box.
					iCurRow = LoggerStatus.Rows.Count;
					LoggerStatus.Rows.Add();
					LoggerStatus.Rows[iCurRow].DataType = typeof(double);
					LoggerStatus.Rows[iCurRow].Format = "F4";
					LoggerStatus[iCurRow, 2] = lg.Channels[i].CalibrationLow;
					LoggerStatus[iCurRow, 3] = lg.Channels[i].CalibrationMid;
					LoggerStatus[iCurRow, 4] = lg.Channels[i].CalibrationHigh;
					LoggerStatus[iCurRow, 5] = lg.Channels[i].CalibrationExt;
					LoggerStatus.Rows[iCurRow-4].Node.Expanded = false;
					LoggerStatus.Rows[iCurRow].AllowEditing = true;
					cr = LoggerStatus.GetCellRange(iCurRow,2,iCurRow,2);
					cr.Style = EditBoxStyle;
					cr = LoggerStatus.GetCellRange(iCurRow,3,iCurRow,3);
					cr.Style = EditBoxStyle;
					cr = LoggerStatus.GetCellRange(iCurRow,4,iCurRow,4);
					cr.Style = EditBoxStyle;
					cr = LoggerStatus.GetCellRange(iCurRow,5,iCurRow,5);
					cr.Style = EditBoxStyle;
	
					// Reset so that the next channel's header is again a level 1 node.
					iCurLevel = 1;
				}
				// Keeps the Status node open so the setup rows show after the rebuild.
				LoggerStatus.Rows[1].Node.Expanded = true;
				for(int i = 0; i < 8; i++)
				{
					// All eight columns center their text.
					LoggerStatus.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
				}

				//불필요한 자식 Row는 접힌 상태로 초기화
				for(int i = 14; i < LoggerStatus.Rows.Count; i+=6)
				{
					LoggerStatus.Rows[i].Node.Expanded=false;
				}

				// Every row is 21 pixels high; LoggerStatus_AfterCollapse uses the same 21 when it
				// computes the setup window height.
				for(int i = 0; i < LoggerStatus.Rows.Count; i++)
				{
					LoggerStatus.Rows[i].Height = 21;
				}
				//For Calibration
				for(int i = 7; i < LoggerStatus.Rows.Count; i++)
				{
					if(LoggerStatus.Rows[i].Node.Level >= 2)
					{
						LoggerStatus.Rows[i].Node.Expanded=false;
					}
				}
				// The grid takes the control's bounds and then redraws.
				LoggerStatus.Bounds = this.Bounds;
				LoggerStatus.Redraw = true;
			}							
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Makes the parent container fill its own parent.
		/// </summary>
		private void JR_TRH_NAUTILUSSetupGUI2_Load(object sender, System.EventArgs e)
		{
			this.Parent.Dock = System.Windows.Forms.DockStyle.Fill;
		}

		/// <summary>
		/// Splits lg.SampleRate into minutes and seconds for row 3 and chooses the seconds list by
		/// the rate's remainder modulo 8. At 34 minutes only 0 is allowed. A remainder of 0 offers
		/// 8 to 56 at zero minutes and 0 to 56 otherwise, and a remainder of 4 offers 4 to 52. Any
		/// other remainder leaves the list and the seconds cell as they were.
		/// </summary>
		void UpdateSampleIntervalControls()
		{
            double spot_min, average_sec, restValue;
            int spot_sec;

            ListDictionary list = new ListDictionary();
			// IsSpotReading chooses the SampleMode shown in row 3, column 2.
			if(lg.IsSpotReading)
			{
				LoggerStatus[3, 2] = SampleMode.Spot;
			}
			else
			{
				LoggerStatus[3, 2] = SampleMode.Average;
			}
			// For example, a SampleRate of 120 gives 2 minutes and 0 seconds with remainder 0, so
			// the seconds list is 0, 8, ..., 56 and the cell shows 0. A rate of 8 gives 0 minutes,
			// the list 8 to 56 and a seconds value of 8.
			average_sec = lg.SampleRate;
			spot_min = (int)average_sec / 60;
			spot_sec = (int)(average_sec % 60);
			LoggerStatus[3, 3] = string.Format("{0}", (int)spot_min);
			
			restValue = average_sec % 8;
			// 34 minutes is the top of the minutes list, and at that value only 0 seconds is
			// offered.
			if(spot_min == 34)
			{
				list.Add(0, 0);
				SampleSecStyle.DataMap = list;
				LoggerStatus[3, 4] = string.Format("{0}", 0);
			}
			else if(restValue == 0)
			{				
                if (spot_min == 0)
                {
                    for (var i = 8; i < 60; i += 8)
                    {
                        list.Add(i, string.Format("{0} ", i));
                    }
                    SampleSecStyle.DataMap = list;
                    LoggerStatus[3, 4] = string.Format("{0}", spot_sec);
                }
                else
                {
                    for (var i = 0; i < 60; i += 8)
                    {
                        list.Add(i, string.Format("{0} ", i));
                    }
                    SampleSecStyle.DataMap = list;
                    LoggerStatus[3, 4] = string.Format("{0}", spot_sec);
                }
			}
			else if(restValue == 4)
			{
				for(int i = 4; i < 60; i += 8)
				{
                    list.Add(i, string.Format("{0} ", i));
				}
				SampleSecStyle.DataMap = list;
				LoggerStatus[3, 4] = string.Format("{0}", spot_sec);
			}

        }

		/// <summary>
		/// On each selection change, sets whether the selected row may be edited according to where
		/// the cell sits in the layout. It then matches the highlight color to the cell's
		/// background, so that on editable cells the selection shows only as a light focus
		/// rectangle.
		/// </summary>
		private void LoggerStatus_AfterSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			int index;

			// Channel rows repeat every four rows from ChannelRowStart: offset 0 is the header, 1
			// the values row, 2 the calibration header and 3 the calibration values.
			if(LoggerStatus.RowSel >= ChannelRowStart)
			{									
				// On a channel header, the name cells in columns 0 and 1 are read-only.
				if(LoggerStatus.RowSel >= ChannelRowStart && (LoggerStatus.RowSel - ChannelRowStart)%4 == 0)
				{
					if(LoggerStatus.ColSel == 0 || LoggerStatus.ColSel == 1)
					{
						LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false;
					}
				}
				else if(LoggerStatus.RowSel > ChannelRowStart && ((LoggerStatus.RowSel - (ChannelRowStart+1)) % 4 == 0))
				{
					//Channel Description
					CellRange cr = LoggerStatus.GetCellRange(LoggerStatus.RowSel-1, 0, LoggerStatus.RowSel - 1, 1);					
					// On the values row, the channel index comes from UserData on the header row
					// just above. Only the description (columns 2 and 3) and the equation (columns
					// 6 and 7) stay editable; the name and realtime cells are locked.
					index = (int)cr.UserData;
                    //채널별 단순 읽기 기능 추가
					if(LoggerStatus.ColSel == 0 || LoggerStatus.ColSel == 1)
					{
						LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false;
					}

					if(LoggerStatus.ColSel == 4 || LoggerStatus.ColSel == 5)
					{
						LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false;
					}
					else if(LoggerStatus.ColSel == 6 || LoggerStatus.ColSel == 7)
					{
						// The equation map is rebuilt from the channel's current
						// AvailableEquationList each time the equation cell is selected.
						LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;
                        if (lg.Channels[index].AvailableEquationList.Count > 0)
                        {
                            ListDictionary lst = new ListDictionary();
                            ListDictionary equationlist = lg.Channels[index].AvailableEquationList;
                            foreach (DictionaryEntry de in equationlist)
                            {
                                lst.Add(de.Key, de.Value);
                            }
                            EquationStyles[index].DataMap = lst;
                            cr = LoggerStatus.GetCellRange(LoggerStatus.RowSel, 6, LoggerStatus.RowSel, 7);
                            cr.Style = EquationStyles[index];
                        }
					}
					else if(LoggerStatus.ColSel == 2 || LoggerStatus.ColSel == 3)
					{
						LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;
					}
				}
				else if(((LoggerStatus.RowSel - (ChannelRowStart+3)) % 4 == 0) || ((LoggerStatus.RowSel - (ChannelRowStart+5)) % 4 == 0))
				{
					// On the calibration values row, only the four calibration cells in columns 2
					// to 5 accept edits.
					if(LoggerStatus.ColSel == 0 || LoggerStatus.ColSel == 1)
					{
						LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false;
					}
					else if(LoggerStatus.ColSel == 2 || LoggerStatus.ColSel == 3 || LoggerStatus.ColSel == 4 || LoggerStatus.ColSel == 5)
					{
						LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;
					}
					else if(LoggerStatus.ColSel > 5)
					{
						LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false;
					}
				}
			}
			else
			{			
				// Above the channels only three rows are editable: row 3 in columns 2 to 4, and
				// rows 5 and 6 in columns 2 to 5.
				if(LoggerStatus.RowSel == 3)
				{
					switch(LoggerStatus.ColSel)
					{
						case 2: LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;break;
						case 3: LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;break;
						case 4: LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;break;						
						default: LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false;break;
					}
				}
				else if(LoggerStatus.RowSel == 5)
				{
					switch(LoggerStatus.ColSel)
					{
						case 2: LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;break;
						case 3: LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;break;
						case 4: LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;break;
						case 5: LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;break;						
						default: LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false;break;
					}
				}
				else if(LoggerStatus.RowSel == 6)
				{
					if(LoggerStatus.RowSel == 6 && LoggerStatus.ColSel == 2)
					{
						LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;
					}
					else if(LoggerStatus.RowSel == 6 && LoggerStatus.ColSel == 3)
					{
						LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;
					}
					else if(LoggerStatus.RowSel == 6 && LoggerStatus.ColSel == 4)
					{
						LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;
					}
					else if(LoggerStatus.RowSel == 6 && LoggerStatus.ColSel == 5)
					{
						LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = true;
					}
					else
					{
						LoggerStatus.Rows[LoggerStatus.RowSel].AllowEditing = false;
					}
				}
			}
			
			// The highlight takes the selected cell's own background color: dark gray on the root
			// row, light gray on headers and caption cells, white elsewhere. Selecting a cell
			// therefore does not change how it looks.
			Color selectedColor = Color.White;
			LoggerStatus.FocusRect = FocusRectEnum.None;
			LoggerStatus.Styles.Highlight.ForeColor = Color.Black;
			
			//If Node or child of node is not highlighted
			if(LoggerStatus.RowSel < ChannelRowStart)
			{
				if(LoggerStatus.RowSel == 0)
				{
					selectedColor = Color.DarkGray;
				}
				else if(LoggerStatus.RowSel == 1)
				{
					selectedColor = Color.LightGray;
				}
				else if(LoggerStatus.RowSel == 2 || LoggerStatus.RowSel == 4 || LoggerStatus.RowSel == 8 || LoggerStatus.RowSel == 10)
				{
					if(LoggerStatus.ColSel <= 1)
						selectedColor = Color.White;
					else
						selectedColor = Color.LightGray;
				}
				else if(LoggerStatus.RowSel == 6)
				{
					selectedColor = Color.White;
				}
				else if(LoggerStatus.RowSel == 3 || LoggerStatus.RowSel == 5)
				{
					selectedColor = Color.White;
					if(LoggerStatus.RowSel == 3)
					{
						// On an editable cell a light focus rectangle marks the selection, and the
						// method returns before Highlight.BackColor is set, so the color of the
						// previous selection is kept.
						if(LoggerStatus.ColSel == 2 || LoggerStatus.ColSel == 3 || LoggerStatus.ColSel == 4)
						{
							LoggerStatus.FocusRect = FocusRectEnum.Light;
							return;
						}
					}
					else if(LoggerStatus.ColSel == 2 || LoggerStatus.ColSel == 3 || LoggerStatus.ColSel == 4 || LoggerStatus.ColSel == 5)
					{
						LoggerStatus.FocusRect = FocusRectEnum.Light;
						return;
					}					
				}
			}
			else
			{
				// Channel rows are told apart by their offset from ChannelRowStart modulo 4, as in
				// the editing checks above.
				if(((LoggerStatus.RowSel - ChannelRowStart) % 4 == 0))
				{
					selectedColor = Color.LightGray;
				}
				else if((LoggerStatus.RowSel - (ChannelRowStart+1)) % 4 == 0)
				{
					selectedColor = Color.White;
					if(LoggerStatus.ColSel == 2 || LoggerStatus.ColSel == 3 || LoggerStatus.ColSel == 6 || LoggerStatus.ColSel == 7)
					{
						LoggerStatus.FocusRect = FocusRectEnum.Light;
						return;
					}
				}
				else if(((LoggerStatus.RowSel - (ChannelRowStart+2)) % 4 == 0) || ((LoggerStatus.RowSel - (ChannelRowStart+4)) % 4 == 0))
				{
					if(LoggerStatus.ColSel > 1)
					{
						selectedColor = Color.LightGray;
					}
					else
					{
						selectedColor = Color.White;
					}
				}
				else if(((LoggerStatus.RowSel - (ChannelRowStart+3)) % 4 == 0) || ((LoggerStatus.RowSel - (ChannelRowStart+5)) % 4 == 0))
				{	
					// On calibration values, columns 2 to 5 get the focus rectangle instead of a
					// color change.
					selectedColor = Color.White;
					//마커 보이기
					if(LoggerStatus.ColSel > 1 && LoggerStatus.ColSel < 6)
					{
						LoggerStatus.FocusRect = FocusRectEnum.Light;
						return;
					}
				}			
			}
			LoggerStatus.Styles.Highlight.BackColor = selectedColor;
		}

		/// <summary>
		/// When the node on an even row other than 0, or on an odd row past 6, collapses, its cells
		/// from column 2 on switch to the hiding Style2; expanding restores Style1. The handler
		/// then counts the visible rows and stores a matching height in lg.SetupGUICoordinate.
		/// </summary>
		private void LoggerStatus_AfterCollapse(object sender, RowColEventArgs e)
		{
			if(e.Row != 0 && e.Row%2==0)
			{
				if(LoggerStatus.Rows[e.Row].Node.Collapsed)
				{
					CellRange cr = LoggerStatus.GetCellRange(e.Row, 2, e.Row, LoggerStatus.Cols.Count-1);
					cr.Style = cr.Style = Custom_Style2;
				}
				else
				{
					CellRange cr = LoggerStatus.GetCellRange(e.Row, 2, e.Row, LoggerStatus.Cols.Count-1);
					cr.Style = cr.Style = Custom_Style1;
				}
			}

			if(e.Row > 6 && e.Row%2 != 0)
			{
				if(LoggerStatus.Rows[e.Row].Node.Collapsed)
				{
					CellRange cr = LoggerStatus.GetCellRange(e.Row, 2, e.Row, LoggerStatus.Cols.Count-1);
					cr.Style = cr.Style = Custom_Style2;
				}
				else
				{
					CellRange cr = LoggerStatus.GetCellRange(e.Row, 2, e.Row, LoggerStatus.Cols.Count-1);
					cr.Style = cr.Style = Custom_Style1;
				}
			}
			
			int count = 0;
			for(int i = 0; i < LoggerStatus.Rows.Count; i++)
			{
				if(LoggerStatus.Rows[i].Visible == true)
				{
					count ++;
				}
			}
			Rectangle sz = lg.SetupGUICoordinate;
			// Two rows are added to the visible count at 21 pixels each; for example, 10 visible
			// rows give (10 + 2) * 21 = 252 pixels.
			sz.Height = (count+2) * 21;
			lg.SetupGUICoordinate = sz;
		}

		/// <summary>
		/// Writes each accepted edit back into lg and sets IsDirty. Sample mode, memory usage,
		/// description, channel description, equation and calibration edits return early when the
		/// value is unchanged, so for them IsDirty is set only on a real change. Equation and
		/// calibration changes also rebuild the status XML and raise StatusUpdated.
		/// </summary>
		private void LoggerStatus_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			int sec, rate, min;
			int i;
            ListDictionary timelist = new ListDictionary();
			try
			{				
				//Sampling 변경,
				if(e.Row < ChannelRowStart)
				{
					if(e.Row == 3)
					{//RowNumber is 3?
						if(e.Col == 2)
						{//spot read or average?
							// The DataMap stores SampleMode keys; a value of 0 sets spot reading
							// and any other value clears it.
							SampleMode samplemode = (SampleMode)LoggerStatus[e.Row, e.Col];
							if((int)samplemode == 0 && lg.IsSpotReading == true)
							{
								return;
							}
							else if(samplemode == SampleMode.Average && lg.IsSpotReading == false)
							{
								return;
							}
							else
							{
								lg.IsDirty = true;
							}
							if((int)samplemode == 0)
							{
								lg.IsSpotReading = true;
							}
							else
							{
								lg.IsSpotReading = false;
							}
						}
						else if(e.Col == 3)
						{//Minutes
							// Minutes edit: minutes times 60 mod 8 is 0 for an even count and 4
							// for an odd one, and this picks a seconds list that keeps the total a
							// multiple of eight. For example, 3 minutes gives 180 mod 8 = 4, the
							// list 4, 12, ..., 52 and a default of 4, so SampleRate becomes 184.
							CellRange cr = LoggerStatus.GetCellRange(LoggerStatus.RowSel, 3, LoggerStatus.RowSel, 3);
							min = Convert.ToInt32(cr.Data);
							sec = min * 60;
							rate = sec % 8;
							// 34 minutes allows only 0 seconds, which gives 2040 seconds.
							if(min == 34)
							{
								timelist.Add(0, 0);
							    SampleSecStyle.DataMap = timelist;
							    LoggerStatus[LoggerStatus.RowSel, 4] = string.Format("{0}", 0);
							}
							else if(rate == 0)
							{                                
                                // At zero minutes the list starts at 8 and the cell is set to 8,
                                // so the interval cannot become zero.
                                if (min == 0)
                                {
                                    for (i = 8; i < 60; i += 8)
                                    {
                                        timelist.Add(i, string.Format("{0} ", i));
                                    }
                                    SampleSecStyle.DataMap = timelist;
                                    LoggerStatus[LoggerStatus.RowSel, 4] = string.Format("{0}", 8);
                                }
                                else
                                {
                                    for (i = 0; i < 60; i += 8)
                                    {
                                        timelist.Add(i, string.Format("{0} ", i));
                                    }
                                    SampleSecStyle.DataMap = timelist;
                                    LoggerStatus[LoggerStatus.RowSel, 4] = string.Format("{0}", 0);
                                }
							}
							else if(rate == 4)
							{
							        	for(i = 4; i < 60; i += 8)
							        	{
										timelist.Add(i, string.Format("{0} ", i));
							        	}
								SampleSecStyle.DataMap = timelist;
								LoggerStatus[LoggerStatus.RowSel, 4] = string.Format("{0}", 4);
							}
							// The seconds value is read back after the list has changed, so
							// SampleRate uses the default just written.
							cr = LoggerStatus.GetCellRange(LoggerStatus.RowSel, 4, LoggerStatus.RowSel, 4);
							sec = Convert.ToInt32(cr.Data);
							lg.IsDirty = true;
							double samplerate = min*60 + sec;
							lg.SampleRate = samplerate;
						}
						else if(e.Col == 4)
						{//Seconds
							// Seconds edit: the rate is the minutes cell times 60 plus the chosen
							// seconds; for example, 2 minutes and 16 seconds give 136.
							CellRange cr = LoggerStatus.GetCellRange(LoggerStatus.RowSel, 3, LoggerStatus.RowSel, 3);
							min = Convert.ToInt32(cr.Data);
							sec = min * 60;
							cr = LoggerStatus.GetCellRange(LoggerStatus.RowSel, 4, LoggerStatus.RowSel, 4);
							rate = Convert.ToInt32(cr.Data);
							lg.IsDirty = true;
							double samplerate = sec + rate;
							lg.SampleRate = samplerate;
						}
					}
					else if(e.Row == 5)
					{//File
						if(e.Col == 2)
						{//length
							// As with the sample mode, a value of 0 selects stop-when-full mode
							// and any other value selects FIFO; an unchanged choice returns early.
							MemoryUsage memoryusage = (MemoryUsage)LoggerStatus[e.Row, e.Col];
							if((int)memoryusage == 0 && lg.IsStopWhenFullMode == true)
							{
								return;
							}
							else if(memoryusage == MemoryUsage.FIFO && lg.IsStopWhenFullMode == false)
							{
								return;
							}
							else
							{
								lg.IsDirty = true;
							}
							if((int)memoryusage == 0)
							{
								lg.IsStopWhenFullMode = true;
							}
							else
							{
								lg.IsStopWhenFullMode = false;
							}
						}
						else if(e.Col == 3)
						{//compression
							// Logger types 805 and 806 offer only NA, so a compression edit on
							// them changes nothing.
							if(lg.LoggerType != 805 && lg.LoggerType != 806)
							{
								CompressionMode compmode = (CompressionMode)LoggerStatus[e.Row, e.Col];
								lg.IsDirty = true;
								if(compmode == CompressionMode.ON)
								{
									lg.IsDataCompressed = true;
								}
								else
								{
									lg.IsDataCompressed = false;
								}
							}
						}
					}
					else if(e.Row == 6 && (LoggerStatus.ColSel == 2 || LoggerStatus.ColSel == 3))
					{
					  	// Description edit: text longer than 16 characters is cut to 16, and any
					  	// character above 0x7F (outside ASCII) puts the previous description back
					  	// and drops the edit.
					  	CellRange cr = LoggerStatus.GetCellRange(LoggerStatus.RowSel, 2, LoggerStatus.RowSel, 5);
					  	if((string)cr.Data == lg.m_EditableDescription)
					  	{
					  		return;
					  	}
					  	if(((string)cr.Data).Length > 16)
					  	{
							cr.Data = ((string)cr.Data).Substring(0,16);
						}
						for(int j = 0; j < ((string)cr.Data).Length; j++)
						{
							if(((string)cr.Data)[j] > 0x7f)
							{
							    cr.Data = lg.m_EditableDescription;
							    return;
							}
						}
					  	lg.IsDirty = true;
					  	lg.m_EditableDescription = (string)cr.Data;
					  	// A blank result is shown as a single space, while lg keeps the text as
					  	// typed.
					  	if(lg.m_EditableDescription.Trim().Length == 0)
					  	{
					  		cr.Data = " ";
					  	}
					  	else
					  	{
							cr.Data = lg.m_EditableDescription;
					  	}
					}
				}
				else if(LoggerStatus.RowSel < ChannelRowStart || ((LoggerStatus.RowSel - ChannelRowStart) % 4 != 0))
				{
					// Channel values row: the channel index is read from UserData on the header
					// row above. Description edits follow the same 16-character and ASCII rules as
					// the logger description.
					if(LoggerStatus.RowSel > ChannelRowStart && ((LoggerStatus.RowSel - (ChannelRowStart+1)) % 4 == 0))
					{//////채널이름
						CellRange cr = LoggerStatus.GetCellRange(LoggerStatus.RowSel-1, 0, LoggerStatus.RowSel - 1, 1);
						int i2 = (int)cr.UserData;
						if(LoggerStatus.ColSel == 2)
						{
							cr = LoggerStatus.GetCellRange(LoggerStatus.RowSel, 2, LoggerStatus.RowSel, 3);
							if((string)cr.Data == lg.Channels[i2].Description)
							{
								return;
							}
							if(((string)cr.Data).Length > 16)
							{
								cr.Data = ((string)cr.Data).Substring(0,16);
							}
							for(int j = 0; j < ((string)cr.Data).Length; j++)
							{
								if(((string)cr.Data)[j] > 0x7f)
								{
								    cr.Data = lg.Channels[i2].Description;
								    return;
								}
							}
							lg.IsDirty = true;
							lg.Channels[i2].Description = (string)cr.Data;
							if(lg.Channels[i2].Description.Trim().Length == 0)
							{
								cr.Data = " ";
							}
							else
							{
								cr.Data = lg.Channels[i2].Description;
							}
						}
						else if(LoggerStatus.ColSel == 6)
						{
							cr = LoggerStatus.GetCellRange(LoggerStatus.RowSel, 6, LoggerStatus.RowSel, 7);
							// An equation change stores the key as a byte, then serializes the
							// logger status with MakeXML and raises StatusUpdated with it.
							if(lg.Channels[i2].Equation != (ushort)cr.Data)
							{
							    lg.IsDirty = true;
							    lg.Channels[i2].Equation = (byte)(ushort)cr.Data;
							    LoggerStatusUpdatedArgs args = new LoggerStatusUpdatedArgs();
							    args.LoggerName = lg.LoggerName;
							    lg.MakeXML(ref args.StatusXML);
							    lg.StatusUpdated(args);
							}
						}
					}
					else if(LoggerStatus.RowSel > ChannelRowStart && ((LoggerStatus.RowSel - (ChannelRowStart+3)) % 4 == 0))
					{///calibration
						// Calibration values row: the header holding the channel index is three
						// rows up, and a cell left empty counts as 0.
						CellRange cr = LoggerStatus.GetCellRange(LoggerStatus.RowSel-3, 0, LoggerStatus.RowSel - 3, 1);
						int index = (int)cr.UserData;
						double value;
						if(LoggerStatus[e.Row, e.Col] == null)
						{
							value = 0;
							LoggerStatus[e.Row, e.Col] = "0";
						}
						else
						{
							// A non-null cell here holds a double, because UpdateControls gave
							// this row the double DataType.
							value = (double)LoggerStatus[e.Row, e.Col];
						}
						// The column picks the calibration point: 2 is CalibrationLow, 3
						// CalibrationMid, 4 CalibrationHigh and 5 CalibrationExt. Each one returns
						// early if it is unchanged, and the stored value is written back to the
						// cell.
						if(LoggerStatus.ColSel == 2)
						{
							if(lg.Channels[index].CalibrationLow == value)
							{
								return;
							}
							lg.IsDirty = true;
							lg.Channels[index].CalibrationLow = value;
							LoggerStatus[e.Row, e.Col] = lg.Channels[index].CalibrationLow;
						}
						else if(LoggerStatus.ColSel == 3)
						{
							if(lg.Channels[index].CalibrationMid == value)
							{
								return;
							}
							lg.Channels[index].CalibrationMid = value;
							LoggerStatus[e.Row, e.Col] = lg.Channels[index].CalibrationMid;
						}
						else if(LoggerStatus.ColSel == 4)
						{
							if(lg.Channels[index].CalibrationHigh == value)
							{
								return;
							}
							lg.Channels[index].CalibrationHigh = value;
							LoggerStatus[e.Row, e.Col] = lg.Channels[index].CalibrationHigh;
						}
						else if(LoggerStatus.ColSel == 5)
						{
							if(lg.Channels[index].CalibrationExt == value)
							{
								return;
							}
							lg.Channels[index].CalibrationExt = value;
							LoggerStatus[e.Row, e.Col] = lg.Channels[index].CalibrationExt;
						}
						// Any calibration change that reaches here marks the logger dirty and
						// pushes a fresh status XML, as the equation edit does.
						lg.IsDirty = true;

						{
						    LoggerStatusUpdatedArgs args = new LoggerStatusUpdatedArgs();
						    args.LoggerName = lg.LoggerName;
						    lg.MakeXML(ref args.StatusXML);
						    lg.StatusUpdated(args);
						}
					}				
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		
		private void UpdateEndTimeCell()
		{
		}

		public void UpdateAlarm(int ch)
		{
		}

		/// <summary>
		/// Copies each channel's EngString into columns 4 and 5 of its values row at i * 4 +
		/// ChannelRowStart + 1, so channel 2 lands on row 16. Calls from other threads are posted
		/// to the UI thread first.
		/// </summary>
		public void UpdateRealtime()
		{
			if(this.InvokeRequired)
			{
				object[] parms = new object[] {};
				BeginInvoke(new UpdateRealtimeDelegate(this.UpdateRealtime), parms);
				return;
			}
			
			for(int i=0;i<lg.Channels.Count;i++)
			{
				CellRange cr = LoggerStatus.GetCellRange(i * 4 + ChannelRowStart + 1, 4, i * 4 + ChannelRowStart + 1, 5);
				cr.Data = ((CJTNChannel)lg.Channels[i]).EngString;
			}
			LoggerStatus.Refresh();
		}

		/// <summary>
		/// In row 5, the ellipsis button in column 4 opens the start time dialog; on OK the chosen
		/// time goes into lg.TimeDelayStart and both merged cells, and the logger is marked dirty.
		/// A button click in any other column of row 5 shows the Error_NeedOneChannelOn message.
		/// </summary>
		private void LoggerStatus_CellButtonClick(object sender, RowColEventArgs e)
		{
			if(e.Row == 5)
			{
				if(e.Col == 4)
				{
					frmStartTime frm = new frmStartTime(lg, JR_TRH_NautilusLogger.RM.GetString("LoggerStart", JR_TRH_NautilusLogger.CI));
					if(frm.ShowDialog() == DialogResult.OK)
					{
						lg.TimeDelayStart= frm.GetTime();
						CellRange cr = LoggerStatus.GetCellRange(e.Row, e.Col, e.Row, e.Col + 1);
						cr.Data = lg.TimeDelayStart;
						lg.IsDirty = true;
					}
				}
				else
				{
					MessageBox.Show(this, JR_TRH_NautilusLogger.RM.GetString("Error_NeedOneChannelOn", JR_TRH_NautilusLogger.CI));
				}
			}
		}
		/// <summary>
		/// Rows 10 and 14 are the calibration values rows of channels 0 and 1 when ChannelRowStart
		/// is 7. Text there that does not parse as a float cancels the edit, while empty text
		/// passes here, and AfterEdit treats a null cell as 0.
		/// </summary>
		private void LoggerStatus_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
		{
			if(e.Row == 10 || e.Row == 14)
			{
				if(e.Col == 2 || e.Col == 3 || e.Col == 4 || e.Col == 5)
				{
					double valid = 0;
					string myText = ((C1.Win.C1FlexGrid.C1FlexGridBase)LoggerStatus).Editor.Text;
					if(myText.Trim().Length <= 0)
					{
						return;
					}
					// Parsing uses NumberStyles.Float with the current culture's number format.
					if(!double.TryParse(myText, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo, out valid))
					{
						e.Cancel = true;
						((C1.Win.C1FlexGrid.C1FlexGridBase)LoggerStatus).FinishEditing(true);
					}
				}
			}
			// On the description row, the characters ? \ * " < > | / ; : are removed from the
			// editor text.
			if(e.Row == 6)
			{
				if(e.Col == 2 || e.Col == 3)
				{
					for(int i = 0; i < ((C1.Win.C1FlexGrid.C1FlexGridBase)LoggerStatus).Editor.Text.Length; i++)
					{
						if(((C1.Win.C1FlexGrid.C1FlexGridBase)LoggerStatus).Editor.Text[i] == '?' || ((C1.Win.C1FlexGrid.C1FlexGridBase)LoggerStatus).Editor.Text[i] == '\\' ||
							((C1.Win.C1FlexGrid.C1FlexGridBase)LoggerStatus).Editor.Text[i] == '*' || ((C1.Win.C1FlexGrid.C1FlexGridBase)LoggerStatus).Editor.Text[i] == '\"' ||
							((C1.Win.C1FlexGrid.C1FlexGridBase)LoggerStatus).Editor.Text[i] == '<' || ((C1.Win.C1FlexGrid.C1FlexGridBase)LoggerStatus).Editor.Text[i] == '>' ||
							((C1.Win.C1FlexGrid.C1FlexGridBase)LoggerStatus).Editor.Text[i] == '|' || ((C1.Win.C1FlexGrid.C1FlexGridBase)LoggerStatus).Editor.Text[i] == '/' ||
							((C1.Win.C1FlexGrid.C1FlexGridBase)LoggerStatus).Editor.Text[i] == ';' || ((C1.Win.C1FlexGrid.C1FlexGridBase)LoggerStatus).Editor.Text[i] == ':'
							)
						{
							((C1.Win.C1FlexGrid.C1FlexGridBase)LoggerStatus).Editor.Text = ((C1.Win.C1FlexGrid.C1FlexGridBase)LoggerStatus).Editor.Text.Remove(i, 1);
							// Steps back after a removal so that the next character, now at the
							// same index, is checked too.
							i--;
						}
					}
				}
			}
		}

		/// <summary>
		/// The description row (6) takes at most the 16 characters that AfterEdit keeps.
		/// </summary>
		private void LoggerStatus_ChangeEdit(object sender, System.EventArgs e)
		{
			if(LoggerStatus.RowSel == 6 && LoggerStatus.Editor is TextBox)
			{
				((TextBox)LoggerStatus.Editor).MaxLength = 16;
			}
		}

		/// <summary>
		/// Reports the click to the logger with the button, the serial number, the position and
		/// ClickItem, which LoggerStatus_BeforeMouseDown has set for this press.
		/// </summary>
		private void LoggerStatus_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int xRow = LoggerStatus.MouseRow;
			int xCol = ((C1.Win.C1FlexGrid.C1FlexGridBase)(C1.Win.C1FlexGrid.C1FlexGrid)sender).MouseRow;

			LoggerMouseClickArgs mouseArgs = new LoggerMouseClickArgs(e.Button, lg.SerialNumber.ToString(), ClickItem, e.X, e.Y);
			lg.SetupGUIMouseClicked(mouseArgs);
		}

		/// <summary>
		/// Maps the row under the mouse to a channel index. Integer division by 4 gives the channel
		/// block, the block's header row is ChannelRowStart plus four times that, and the header's
		/// UserData holds the index. For example, row 13 gives (13 - 7) / 4 = 1, header row 11,
		/// channel 1.
		/// </summary>
		private void LoggerStatus_BeforeMouseDown(object sender, C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e)
		{
			ClickItem = -1;//for seeing child and parent item
			int myRow = LoggerStatus.MouseRow;
			if(myRow >= ChannelRowStart)
			{
				short LN;
				LN = (short)((short)(myRow - ChannelRowStart)/4);
				if(LN  < 0)
				{
					ClickItem = LN;
					return;	
				}
				LN = (short)(LN*4 + ChannelRowStart);
				CellRange cr = LoggerStatus.GetCellRange(LN, 0, LN, 1);
				if(LoggerStatus.GetCellCheck(LN, 0) == CheckEnum.Checked)
				{
					ClickItem = (short)(int)cr.UserData;
				}
				else
				{
					ClickItem = (short)(int)cr.UserData;
				}
			}
		}		

		private void LoggerStatus_Click(object sender, System.EventArgs e)
		{
		}

		private void JR_TRH_NAUTILUSSetupGUI2_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
		}

		/// <summary>
		/// Blocks editing on channel header rows in every column except 0.
		/// </summary>
		private void LoggerStatus_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if(e.Row >= ChannelRowStart && ((e.Row - ChannelRowStart)%4 == 0) && e.Col != 0 )
			{
				e.Cancel = true;
			}
		}
		/// <summary>
		/// Columns 0 and 1 get Width / (columns + 2), and the other columns share what remains
		/// equally. With 616 pixels and 8 columns that is 61 pixels each for the first two and (616
		/// - 122) / 6 = 82 for the rest.
		/// </summary>
		private void LoggerStatus_Resize(object sender, System.EventArgs e)
		{
			if(LoggerStatus.Cols.Count > 2)
			{
				for(int i = 0; i < LoggerStatus.Cols.Count; i++)
				{
					if(i == 0 || i == 1)
					{
						LoggerStatus.Cols[i].Width = this.Width/(LoggerStatus.Cols.Count + 2);
					}
					else
					{
						LoggerStatus.Cols[i].Width = (this.Width - (LoggerStatus.Cols[0].Width * 2))/(LoggerStatus.Cols.Count - 2);
					}
				}
			}
		}

		/// <summary>
		/// Tab is swallowed here, in the editor and as a typed character, so it does not move the
		/// selection; a SecurityException is shown through PromptMsg under the logger's name.
		/// </summary>
		private void LoggerStatus_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
			if(e.KeyCode == Keys.Tab)
			{
				e.Handled = true;
			}
			}
			catch(System.Security.SecurityException sex)
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName, sex.Message, 9);
			}
		}

		/// <summary>
		/// Same Tab handling while a cell editor is open.
		/// </summary>
		private void LoggerStatus_KeyDownEdit(object sender, C1.Win.C1FlexGrid.KeyEditEventArgs e)
		{
			try
			{
			if(e.KeyCode == Keys.Tab)
			{
				e.Handled = true;
			}
			}
			catch(System.Security.SecurityException sex)
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName, sex.Message, 9);
			}
		}

		/// <summary>
		/// Same Tab handling for the typed tab character in the editor.
		/// </summary>
		private void LoggerStatus_KeyPressEdit(object sender, C1.Win.C1FlexGrid.KeyPressEditEventArgs e)
		{
			try
			{
				if(e.KeyChar == '\t')
				{
					e.Handled = true;
				}
			}
			catch(System.Security.SecurityException sex)
			{
				Preferences.PrefsSingleton.PromptMsg(lg.LoggerName, sex.Message, 9);
			}
		}
		/// <summary>
		/// Each of the four buttons only forwards its event key to the logger's BLogger handler;
		/// any exception is shown through PromptErrorMsg with the method name and the logger name.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			string m_sMehodName = "";
			try
			{
				m_sMehodName = " : "+lg.LoggerName;
				lg.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickOkBtn);
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name+m_sMehodName, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToAll, true);
			}
		}

		/// <summary>
		/// Apply forwards ClickApplyBtn in the same way.
		/// </summary>
		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			string m_sMehodName = "";
			try
			{
				m_sMehodName = " : "+lg.LoggerName;
				lg.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickApplyBtn);
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name+m_sMehodName, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToAll, true);
			}
		}

		/// <summary>
		/// Cancel forwards ClickCancelBtn in the same way.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			string m_sMehodName = "";
			try
			{
				m_sMehodName = " : "+lg.LoggerName;
				lg.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickCancelBtn);
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name+m_sMehodName, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToAll, true);
			}
		}

		/// <summary>
		/// Help forwards ClickHelpBtn in the same way.
		/// </summary>
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			string m_sMehodName = "";
			try
			{
				m_sMehodName = " : "+lg.LoggerName;
				lg.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickHelpBtn);
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name+m_sMehodName, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToAll, true);
			}
		}

		/// <summary>
		/// Right-aligns Cancel, Apply and OK with 13-pixel gaps from the right edge and places Help
		/// 16 pixels from the left, moving it left when OK would reach it. With a 616-pixel group
		/// and 75-pixel buttons, Cancel lands at 528, Apply at 440 and OK at 352.
		/// </summary>
		private void groupButtons_Resize(object sender, System.EventArgs e)
		{
			string sMsg="";
			try
			{
				// lg is null until UpdateControls runs, so the logger name is added to the message
				// only when lg is set.
				if(lg!=null)
				{
					sMsg=" : "+lg.LoggerName;
				}
				int iLeft3=0, iLeft2=0, iLeft1=0, iLeft0=0;
				//Cancel
				iLeft3 = groupButtons.Width - (buttonCancel.Width + 13);
				// When even Cancel does not fit, all four buttons go to 0.
				if(iLeft3 < 0)//winodow is too small
				{
					iLeft3 = 0;
				}
				else
				{
					//Apply
					iLeft2 = iLeft3 - (buttonApply.Width + 13);
					// Each later button falls back to 13 pixels left of its neighbour, or to 0,
					// when the normal spacing would go negative.
					if(iLeft2 < 0)//winodow is too small
					{
						if(iLeft3 > 0)
						{
							iLeft2 = iLeft3 - 13;
						}
						else
						{
							iLeft2 = 0;
						}						
					}

					//Ok
					iLeft1 = iLeft2 - (buttonOK.Width + 13);
					if(iLeft1 < 0)//winodow is too small
					{
						if(iLeft2 > 0)
						{
							iLeft1 = iLeft2 - 13;
						}
						else
						{
							iLeft1 = 0;
						}
					}

					//Help
					iLeft0 = 16;
					if(iLeft1 < iLeft0)
					{
						if(iLeft1 > 0)
						{
							iLeft0 = iLeft1 - 13;
						}
						else
						{
							iLeft0 = 0;
						}
					}
				}
				buttonCancel.Left = iLeft3;
				buttonApply.Left = iLeft2;
				buttonOK.Left = iLeft1;
				buttonHelp.Left = iLeft0;
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name+sMsg, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToAll, true);
			}

		}
	}
}
