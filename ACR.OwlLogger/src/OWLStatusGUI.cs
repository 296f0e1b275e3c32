/*
 * Shows one logger's status as a collapsible tree in a C1FlexGrid inside a user control.
 * SetDefaults reads values from the OwlLogger into the m_str* string fields. UpdateControls then
 * writes those cached strings into fixed grid rows 0 to 9, so SetDefaults has to run first or the
 * rows show empty text. When a node is expanded or collapsed, OWLFlexGrid_AfterCollapse fills or
 * blanks that row's column captions and stores a new height in the logger's StatusGUICoordinate.
 * Mouse clicks are passed back to the logger, and errors in both update methods are shown with
 * PromptMsg rather than thrown.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace ACR.OwlLogger
{
	/// <summary>
	/// Status Page Displayer
	/// </summary>
	public class OWLStatusGUI : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Every row and column of this grid is addressed by a fixed index, so the same row
		/// meanings (0 title, 1 status, 2 to 5 sampling and memory, 6 to 7 channel, 8 to 9
		/// calibration) must be kept in UpdateControls and in OWLFlexGrid_AfterCollapse.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid OWLFlexGrid;
		/// <summary>
		/// Assigned in the constructor and again by SetDefaults; every other method dereferences it
		/// without a null check.
		/// </summary>
		private OwlLogger mobjOWLLogger;
		/// <summary>
		/// The Custom_Style fields are created on each UpdateControls call;
		/// OWLFlexGrid_AfterCollapse reuses Custom_Style1 for the status row.
		/// </summary>
		private C1.Win.C1FlexGrid.CellStyle Custom_Style;
        private C1.Win.C1FlexGrid.CellStyle Custom_Style1;
        private C1.Win.C1FlexGrid.CellStyle Custom_Style2;
        private C1.Win.C1FlexGrid.CellStyle Custom_Style3;
        /// <summary>
        /// Assigned only in OWLFlexGrid_AfterCollapse, yet UpdateControls applies it to the
        /// calibration caption, so that cell gets whatever this field holds at that moment.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle FirstColumnStyle;
        private C1.Win.C1FlexGrid.CellStyle DefaultColumnStyle;	
		/// <summary>
		/// Nothing in this class changes this, so every click reported to the logger carries -1.
		/// </summary>
		private short ClickItem = -1;
		/// <summary>
		/// Unit symbol set by SetDefaults and written after the current reading in row 7.
		/// </summary>
		private string strUnit = string.Empty;

		#region IOM Type Definition for Status
		/// <summary>
		/// These strings are filled by SetDefaults and read when the grid is rebuilt.
		/// </summary>
		private string		m_strType = null;
		public string		m_strSerialNo = null;
		private string		m_strMode = null;
		private string		m_strUsage = null;
		private string		m_strHours = null;
		private string		m_strMinutes = null;
		private string		m_strSeconds = null;
		private string		m_strMilliSeconds = null;
		private string		m_strSize = null;
		private string		m_strFileName = null;
		private string		m_strGraphTitle = null;
		private string		m_strEquation = null;
		public  string		m_strRangeFrom = null;
		public  string		m_strMidPoint = null;
		public  string		m_strHighTrigger = null;
		public  string		m_strLowTrigger = null;
		private string		m_strFlashType = null;
		private string		m_strReadingStored = null;
		private string		m_strReadingNow = null;
		private string		m_strNextReadingAt = null;
		private string		m_strStartTime = null;
		private string		m_strEndTime = null;
		private string		m_strStatusMessage= null;
		private string		m_strStatusInformation= null;
		private string		m_strModeInformation = null;
		public  double		High;
		public  double		Low;
		public  double		Mid = 0.0;
		public  double		Range = 0.0;
		/// <summary>
		/// True only when the logger is neither dormant nor waiting on a start delay;
		/// UpdateControls then shows the reading count in row 1.
		/// </summary>
		private bool		m_blnStatusLogging = false;


		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary> 
		public OWLStatusGUI(OwlLogger robjOWLLogger)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Must be stored before UpdateControls or any grid event runs, since they all read the
			// logger.
			mobjOWLLogger = robjOWLLogger;
			this.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released here; the grid is disposed through the base
			// class control collection.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.OWLFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
			((System.ComponentModel.ISupportInitialize)(this.OWLFlexGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// OWLFlexGrid
			// 
			this.OWLFlexGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.OWLFlexGrid.AllowEditing = false;
			this.OWLFlexGrid.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
			this.OWLFlexGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.OWLFlexGrid.ColumnInfo = "8,0,0,0,0,85,Columns:0{TextAlign:LeftCenter;}\t1{TextAlign:LeftCenter;}\t2{TextAlig" +
				"n:LeftCenter;}\t3{TextAlign:LeftCenter;}\t4{TextAlign:LeftCenter;}\t5{TextAlign:" +
				"LeftCenter;}\t6{TextAlign:LeftCenter;}\t7{TextAlign:LeftCenter;}\t";
			this.OWLFlexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this.OWLFlexGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
			this.OWLFlexGrid.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
			this.OWLFlexGrid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
			this.OWLFlexGrid.Location = new System.Drawing.Point(0, 0);
			this.OWLFlexGrid.Name = "OWLFlexGrid";
			this.OWLFlexGrid.Rows.Count = 12;
			this.OWLFlexGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.OWLFlexGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.OWLFlexGrid.ShowSort = false;
			this.OWLFlexGrid.Size = new System.Drawing.Size(664, 96);
			this.OWLFlexGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:ControlDark;ForeColor:ControlText;Border:Flat,1,ControlDark,B" +
				"oth;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:" +
				"Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor" +
				":AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;Fo" +
				"reColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1" +
				"{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark" +
				";ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtot" +
				"al4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkD" +
				"ark;ForeColor:White;}\t");
			this.OWLFlexGrid.TabIndex = 3;
			this.OWLFlexGrid.TabStop = false;
			this.OWLFlexGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OWLFlexGrid_MouseDown);
			this.OWLFlexGrid.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.OWLFlexGrid_AfterCollapse);
			// 
			// OWLStatusGUI
			// 
			this.Controls.Add(this.OWLFlexGrid);
			this.Name = "OWLStatusGUI";
			this.Size = new System.Drawing.Size(664, 96);
			((System.ComponentModel.ISupportInitialize)(this.OWLFlexGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Updates Status Control to display with the current data
		/// </summary>
		public void UpdateControls(bool isFreshStatusDisplay)
		{
			// Any exception leaves the grid partly updated and is reported with the logger name.
			try
			{
				int RowCnt = 0;				
				C1.Win.C1FlexGrid.CellRange rg = new C1.Win.C1FlexGrid.CellRange();

				if (OWLFlexGrid == null)
				{
					OWLFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
				}
				//Formatting for first column
				Custom_Style = OWLFlexGrid.Styles.Add("Style");
				// Bold title style for row 0.
				Custom_Style.Font = new Font(this.OWLFlexGrid.Font, FontStyle.Bold);

				Custom_Style1 = OWLFlexGrid.Styles.Add("Style1");
				Custom_Style1.Font = new Font(this.OWLFlexGrid.Font, FontStyle.Bold);
				// Bold on light gray, used for caption and header rows.
				Custom_Style1.BackColor = System.Drawing.Color.LightGray;

				Custom_Style2 = OWLFlexGrid.Styles.Add("Style2");
				Custom_Style2.Font = new Font(this.OWLFlexGrid.Font, FontStyle.Bold);
				Custom_Style2.ForeColor=System.Drawing.Color.Red;
				Custom_Style2.BackColor = System.Drawing.Color.LightGray;

				Custom_Style3 = OWLFlexGrid.Styles.Add("Style3");
				// Regular black on white, used for the hidden calibration value row.
				Custom_Style3.Font = new Font(this.OWLFlexGrid.Font, FontStyle.Regular);
				Custom_Style3.ForeColor=System.Drawing.Color.Black;
				Custom_Style3.BackColor = System.Drawing.Color.White;

				// The tree outline goes in column 0, so the expand and collapse glyphs sit beside
				// the row captions.
				OWLFlexGrid.Tree.Column = 0;
				// Column 6 is given width 0 below, so ranges ending at column 7 show across
				// columns 5 and 7 only.
				OWLFlexGrid.Cols.Count=8;

				OWLFlexGrid.Styles.Normal.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.None;			
				OWLFlexGrid.Styles.Fixed.BackColor = System.Drawing.Color.DarkGray;	
				OWLFlexGrid.Styles.Fixed.Border.Color = System.Drawing.Color.DarkGray;	

				OWLFlexGrid.Cols[0].Width = 180;
				OWLFlexGrid.Cols[1].Width = 100;
				OWLFlexGrid.Cols[2].Width = 100;
				OWLFlexGrid.Cols[3].Width = 90;
				OWLFlexGrid.Cols[4].Width = 90;
				OWLFlexGrid.Cols[5].Width = 90;
				OWLFlexGrid.Cols[6].Width = 0;
				OWLFlexGrid.Cols[7].Width = 90;

				OWLFlexGrid.Rows[0].Height = 30;
				OWLFlexGrid.Rows[1].Height = 20;
				OWLFlexGrid.Rows[2].Height = 20;
				OWLFlexGrid.Rows[3].Height = 20;
				OWLFlexGrid.Rows[4].Height = 20;
				OWLFlexGrid.Rows[5].Height = 20;
				OWLFlexGrid.Rows[6].Height = 20;
				OWLFlexGrid.Rows[7].Height = 20;

				OWLFlexGrid.Rows[0].Visible = true;
				OWLFlexGrid.Rows[1].Visible = true;
				
				// This width is overwritten near the end of the method, where the grid is sized to
				// the control's bounds.
				OWLFlexGrid.Width=704; //Added extra 40 pixcels to make legacy occupied area as same width 

				// Writing one value into every cell of a range lets rows that have AllowMerging
				// show it as a single wide cell.
				OWLFlexGrid.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
		
				OWLFlexGrid.Rows [0].Visible = true;
				OWLFlexGrid.Rows [0].AllowMerging	= true;
				OWLFlexGrid.Rows [0].AllowEditing	= false;
						
				// Title row: logger name and type across columns 0 to 3 as the level 0 root node.
				rg = OWLFlexGrid.GetCellRange (0,0,  0, 3);
				OWLFlexGrid.Rows [0].IsNode = true;
				OWLFlexGrid.Rows [0].Node.Level = 0;
				rg.Data = string.Format ("{0} - {1}", mobjOWLLogger.LoggerName , m_strType);
				rg.Style=Custom_Style;

				
				RowCnt = 1;
				// Ten rows (0 to 9) are kept; the row indices used below must stay under this
				// count.
				OWLFlexGrid.Rows.Count = 10;

				OWLFlexGrid.Rows [1].Visible = true;
				OWLFlexGrid.Rows [1].AllowMerging	= true;
				OWLFlexGrid.Rows [1].AllowEditing	= false;

				OWLFlexGrid.Rows[1].IsNode = true;
				// Level 1 places Status under the title; it starts collapsed on every refresh.
				OWLFlexGrid.Rows [1].Node.Level = RowCnt;
				OWLFlexGrid.Rows [1].Node.Collapsed = true;
				OWLFlexGrid.Rows [1].Node.Expanded = false;


				rg = OWLFlexGrid.GetCellRange (1,0, 1, 7);
				rg.Style=Custom_Style1;
				// The caption is first written across all eight columns, then columns 1 to 7 are
				// overwritten with the message, leaving "Status" only in column 0.
				rg.Data = OwlLogger.RM.GetString ("Status",OwlLogger.CI);

				rg = OWLFlexGrid.GetCellRange (1,1, 1, 7);
				rg.Data = m_strStatusMessage;
				rg.Style=Custom_Style1;

				if(m_blnStatusLogging)
				{
					// While logging, columns 5 to 7 are replaced by the count text, such as "150 /
					// 8000 Readings".
					rg = OWLFlexGrid.GetCellRange (1,5, 1, 7);
					rg.Data = m_strStatusInformation;
					rg.Style=Custom_Style1;
				}

				// The Sampling Interval and Memory caption rows start hidden and collapsed each
				// time the grid is rebuilt.
				bool blnRowNodeCollapsed =true;
				bool blnRowNodeVisible =false;

				rg = OWLFlexGrid.GetCellRange (2,0, 2, 7);
				rg.Style=Custom_Style1;
				OWLFlexGrid.Rows[2].AllowEditing	= false;
				OWLFlexGrid.Rows[2].IsNode = true;
				// Level 2 puts these caption rows under Status; their value rows (3 and 5) are not
				// marked as nodes.
				OWLFlexGrid.Rows[2].Node.Level = RowCnt+1;
				OWLFlexGrid.Rows[2].Node.Collapsed = blnRowNodeCollapsed;
				OWLFlexGrid[2, 0] = OwlLogger.RM.GetString ("SamplingInterval", OwlLogger.CI);
				OWLFlexGrid.Rows[2].Visible=blnRowNodeVisible;

				OWLFlexGrid.Rows [3].AllowMerging = true;
				// Row 3 holds the interval values under the row 2 caption; the headings above them
				// are written only when row 2 is expanded.
				rg = OWLFlexGrid.GetCellRange (3,1);
				rg.Data = m_strMode;
				if (mobjOWLLogger.IsFastSampleMode)
				{
					// Fast mode uses seconds in column 2 and milliseconds in column 3 and blanks
					// columns 4 to 7. This must stay aligned with the Seconds and MilliSeconds
					// headings written in OWLFlexGrid_AfterCollapse.
					OWLFlexGrid[3, 2] = string.Format("{0} ", m_strSeconds);
					OWLFlexGrid[3, 3] = string.Format("{0}", m_strMilliSeconds);
					rg = OWLFlexGrid.GetCellRange(3, 4, 3, 7);
					rg.Data = string.Empty;
				}
				else
				{
					// Normal mode uses hours, minutes and seconds in columns 2 to 4 and blanks
					// columns 5 to 7.
					OWLFlexGrid[3, 2] = string.Format("{0} ", m_strHours);
					OWLFlexGrid[3, 3] = string.Format("{0}", m_strMinutes);
					OWLFlexGrid[3, 4] = string.Format("{0} ", m_strSeconds);
					rg = OWLFlexGrid.GetCellRange(3, 5, 3, 7);
					rg.Data = string.Empty;
				}
		
				rg = OWLFlexGrid.GetCellRange (4,0, 4, 7);
				rg.Style=Custom_Style1;
				OWLFlexGrid.Rows[4].IsNode = true;
				OWLFlexGrid.Rows[4].AllowEditing	= false;
				OWLFlexGrid.Rows[4].Node.Level = RowCnt+1;
				OWLFlexGrid.Rows[4].Node.Collapsed = blnRowNodeCollapsed;
				OWLFlexGrid[4, 0] = OwlLogger.RM.GetString ("Memory", OwlLogger.CI);
				OWLFlexGrid.Rows[4].AllowMerging = true;
				OWLFlexGrid.Rows[4].Visible=blnRowNodeVisible;

				OWLFlexGrid.Rows [5].AllowMerging	= true;
				// Value layout: usage in column 1, size in column 2, start time in columns 3 to 4,
				// end time in columns 5 to 7. This matches the Memory headings set on expand.
				rg = OWLFlexGrid.GetCellRange (5,1);
				rg.Data = m_strUsage;
				rg = OWLFlexGrid.GetCellRange (5,2);
				rg.Data = m_strSize;
				rg = OWLFlexGrid.GetCellRange (5,3, 5, 4);
				rg.Data = m_strStartTime;
				rg = OWLFlexGrid.GetCellRange (5,5, 5, 7);
				rg.Data = m_strEndTime + " ";

				rg = OWLFlexGrid.GetCellRange (6,0, 6, 7);
				rg.Style=Custom_Style1;
				OWLFlexGrid.Rows[6].IsNode = true;
				// Level 1 makes the channel header a sibling of Status; its column headings are
				// written here right away and also on expand.
				OWLFlexGrid.Rows[6].Node.Level = RowCnt;
				OWLFlexGrid.Rows[6].Node.Collapsed = true;
				OWLFlexGrid.Rows[6].AllowEditing	= false;
				OWLFlexGrid.Rows[6].AllowMerging = true;
				rg = OWLFlexGrid.GetCellRange (6, 0);
				rg.Data = OwlLogger.RM.GetString ("Channel",OwlLogger.CI);
				rg = OWLFlexGrid.GetCellRange (6, 1, 6, 2);
				rg.Data = OwlLogger.RM.GetString ("ChannelDescription",OwlLogger.CI);
				rg = OWLFlexGrid.GetCellRange (6, 3);
				rg.Data = OwlLogger.RM.GetString ("ReadingStored",OwlLogger.CI);
				rg = OWLFlexGrid.GetCellRange (6, 4);
				rg.Data = OwlLogger.RM.GetString ("ReadingNow",OwlLogger.CI);
				rg = OWLFlexGrid.GetCellRange (6, 5, 6, 7);
				// In fast mode no next reading time is shown, so both the heading and the value
				// below are blank.
				if (mobjOWLLogger.IsFastSampleMode == false)
				{
					rg.Data = OwlLogger.RM.GetString ("NextReadingAt",OwlLogger.CI);
				}
				else
				{
					rg.Data = string.Empty;
				}

				OWLFlexGrid.Rows [7].AllowMerging	= true;
				OWLFlexGrid.Rows [7].Visible = true;
				OWLFlexGrid.Rows [7].AllowEditing	= false;
				rg = OWLFlexGrid.GetCellRange (7,1, 7, 2);
				rg.Data = m_strGraphTitle;
				rg = OWLFlexGrid.GetCellRange (7,3);
				rg.Data = m_strReadingStored;
				rg = OWLFlexGrid.GetCellRange (7,4);
				// If the reading is "23.46" and the unit is "X", the cell shows "23.46 X ".
				rg.Data =  string.Format("{0} {1} ", m_strReadingNow,strUnit);
				rg = OWLFlexGrid.GetCellRange (7,5, 7, 7);
				if (mobjOWLLogger.IsFastSampleMode == false)
				{
					rg.Data = m_strNextReadingAt;
				}
				else
				{
					rg.Data = string.Empty;
				}
				OWLFlexGrid.Rows[7].Node.Collapsed = false;

				int nRowIndex = 8;
								
				// Calibration caption at level 2; its white bold style comes from the field set in
				// OWLFlexGrid_AfterCollapse.
				rg = OWLFlexGrid.GetCellRange (nRowIndex, 0, nRowIndex, 7);
				rg.Style = Custom_Style1;
				OWLFlexGrid.Rows[nRowIndex].Visible = true;
				OWLFlexGrid.Rows[nRowIndex].IsNode = true;
				OWLFlexGrid.Rows[nRowIndex].Node.Level = 2;
				OWLFlexGrid.Rows[nRowIndex].Node.Collapsed = true;
				OWLFlexGrid.Rows[nRowIndex].AllowEditing	= false;
				OWLFlexGrid.Rows[nRowIndex].AllowMerging = false;
				rg = OWLFlexGrid.GetCellRange (nRowIndex, 0);
				rg.Data = OwlLogger.RM.GetString ("Calibration",OwlLogger.CI);
				rg.Style = FirstColumnStyle;

				nRowIndex += 1;
				// Row 9 holds channel 0 calibration low and mid values as doubles with F4 format,
				// so 1.5 shows as "1.5000". It stays hidden until row 8 is expanded.
				OWLFlexGrid.Rows[nRowIndex].Visible = false;
				OWLFlexGrid.Rows[nRowIndex].Style = Custom_Style3;
				OWLFlexGrid.Rows[nRowIndex].Node.Level = 3;
				OWLFlexGrid.Rows[nRowIndex].AllowMerging = false;
				OWLFlexGrid.Rows[nRowIndex].AllowEditing	= false;
				OWLFlexGrid.Rows[nRowIndex].Node.Collapsed = true;
				OWLFlexGrid.Rows[nRowIndex].DataType = typeof(double);
				OWLFlexGrid.Rows[nRowIndex].Format = "F4";
				rg = OWLFlexGrid.GetCellRange (nRowIndex, 1, nRowIndex, 1);
				rg.Data = mobjOWLLogger.Channels[0].CalibrationLow;
				rg = OWLFlexGrid.GetCellRange (nRowIndex, 2, nRowIndex, 2);
				rg.Data = mobjOWLLogger.Channels[0].CalibrationMid;		

				OWLFlexGrid.AllowEditing = false;
				
				// The grid is sized to the control, which replaces the 704 width set earlier.
				OWLFlexGrid.Height = this.Bounds.Height;
				OWLFlexGrid.Width = this.Bounds.Width;
				OWLFlexGrid.Bounds = this.Bounds;
				
				OWLFlexGrid.Redraw = true;
			}
			catch(Exception exception)
			{
				// The exception is reported instead of rethrown, so the caller gets no signal that
				// the update failed.
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " UpdateControls", exception.Message);
			}
		}

		/// <summary>
		/// Set Status GUI Default Values
		/// </summary>
		public void SetDefaults(OwlLogger robjOWLLogger)
		{
            try
            {
                // Replaces the logger held since construction; everything read below comes from
                // this instance.
                mobjOWLLogger = robjOWLLogger;
                string strMessage = string.Empty;
                
                //Serial  No.
				m_strSerialNo = mobjOWLLogger.owlSerialN.ToString();

				//Logger Type
				m_strType = mobjOWLLogger.LoggerDescription;				

				//Mode
				if(mobjOWLLogger.IsFastSampleMode)
				{
					m_strMode = OwlLogger.RM.GetString ("Fast", OwlLogger.CI);
				}
				else if(!mobjOWLLogger.IsFastSampleMode)
				{
					// The else-if test is just the inverse of the first test, so the mode is
					// always either Fast or Normal.
					m_strMode = OwlLogger.RM.GetString ("Normal", OwlLogger.CI);
				}
				
				//Sample Interval
				mobjOWLLogger.GetIntervalTime();
				// These are copied right after GetIntervalTime is called on the logger, and that
				// order is kept here.
				m_strHours = mobjOWLLogger.m_strHours;
				m_strMinutes = mobjOWLLogger.m_strMinutes;
				m_strSeconds = mobjOWLLogger.m_strSeconds;
				m_strMilliSeconds = mobjOWLLogger.m_strMilliSeconds;

				//Usage
				if(mobjOWLLogger.IsStopWhenFullMode)
				{
					// Usage text depends only on IsStopWhenFullMode: StopwhenFull when true, FIFO
					// otherwise.
					m_strUsage = OwlLogger.RM.GetString ("StopwhenFull", OwlLogger.CI);
				}
				else
				{
					m_strUsage = OwlLogger.RM.GetString ("FIFO", OwlLogger.CI);
				}

				//Memory Size
				m_strSize = mobjOWLLogger.owlMemorySize.ToString();
				
				//Start Time
				m_strStartTime = mobjOWLLogger.StartTimeString;
				
				//End Time
				m_strEndTime = mobjOWLLogger.EndTimeString;

				//File Name
				m_strFileName = mobjOWLLogger.owlFileName.Trim();
				
				//Graph Title
				m_strGraphTitle = mobjOWLLogger.owlTitle.Trim();
				
				//Equation
				m_strEquation = mobjOWLLogger.SetEquation();
				
				//Readings
				m_strReadingStored = mobjOWLLogger.owlReadings.ToString();

				//High & Low Trigger
				mobjOWLLogger.GetRangeValues();

				//Raw		
				mobjOWLLogger.CalculateRaw();

				//Temperature
				m_strReadingNow =  mobjOWLLogger.m_dblRealTime.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision);
				// Precision builds the numeric format: DefPrecision 2 gives "F2", so 12.346
				// becomes "12.35".
				strUnit = mobjOWLLogger.strctEquationInfo.DefSubUnitSymbol;

				//Flash
				m_strFlashType = mobjOWLLogger.GetFlashType(mobjOWLLogger.owlFlash);
	
				//Sample Time 
				double Delay;
                if (mobjOWLLogger.IsFastSampleMode)
				{
					// Delay is the number of seconds per counter unit.
					Delay = 0.1; //The minimum sample interval for fast sample rates
				}
				else
				{
					Delay = 4;//To show Readings in 4s interval
				}				
				if(mobjOWLLogger.IsFastSampleMode == false)
				{
					// The next reading time is now plus owlCounter times 4 seconds, so a counter
					// of 3 gives 12 seconds from now.
					m_strNextReadingAt = DateTime.Now.AddSeconds(mobjOWLLogger.owlCounter * Delay).ToString();
				}
				else
				{
					m_strNextReadingAt = string.Empty;
				}
				//Status
				TimeSpan Duration;
				DateTime EndTime;
				DateTime Elapsed;
				// Dormant is checked before start delay, and logging is the fallback, so exactly
				// one status message is built.
				if(mobjOWLLogger.owlDormant >0 )
				{
					m_blnStatusLogging = false;
					// End time ticks are used as a span, so Elapsed.Ticks equals now's ticks minus
					// the end time's ticks. Dividing by 10,000,000 (ticks per second) gives whole
					// seconds, so an end time 90 s ago gives 90.
					Duration = new TimeSpan(mobjOWLLogger.m_dteEndTime.Ticks);
					EndTime = DateTime.Now;
					Elapsed = EndTime.Subtract(Duration);
					strMessage = string.Format("{0} : {1}",OwlLogger.RM.GetString("DormantFor", OwlLogger.CI),
						mobjOWLLogger.Second2DateTimeString(Elapsed.Ticks/10000000));
				}
				else if(mobjOWLLogger.owlDelay>0 )
				{
					m_blnStatusLogging = false;
					// The start time is shown in local time.
					strMessage = string.Format("{0} : {1}", OwlLogger.RM.GetString("StartDelayAt", OwlLogger.CI), mobjOWLLogger.TimeStart.ToLocalTime());
				}
				else
				{
					m_blnStatusLogging = true;
					string strRead;
					// Only counts above 1 use the plural word, so 0 and 1 both use "Reading".
					if(mobjOWLLogger.NumberOfReadings>1)
					{
						strRead = OwlLogger.RM.GetString ("Readings", OwlLogger.CI);
					}
					else
					{
						strRead = OwlLogger.RM.GetString ("Reading", OwlLogger.CI);
					}
					strMessage = OwlLogger.RM.GetString("Logging", OwlLogger.CI);
					// Count and capacity are the logger's raw numbers, for example "150 / 8000
					// Readings".
					m_strStatusInformation = string.Format("{0} / {1} {2}", mobjOWLLogger.NumberOfReadings, mobjOWLLogger.Capacity, strRead);
				}
				string strMode;
				string strUsage;
				if(mobjOWLLogger.IsFastSampleMode)
				{
					strMode = string.Format("{0},  ", OwlLogger.RM.GetString ("FIFO", OwlLogger.CI));
					strUsage = OwlLogger.RM.GetString ("StopwhenFull", OwlLogger.CI);
				}
				else
				{
					strMode = string.Empty;
					strUsage = OwlLogger.RM.GetString ("StopwhenFull", OwlLogger.CI) ;
				}

				// Fixed padding lines up the parts: in normal mode strMode is empty and pads to 13
				// spaces before the usage text, which pads to 17.
				m_strModeInformation = strMode.PadRight(13) + strUsage.PadRight(17) + strMessage;
				// This message is shown in row 1 by UpdateControls and OWLFlexGrid_AfterCollapse.
				m_strStatusMessage = strMessage;
			}
            catch (Exception ex)
            {
                // On failure, fields assigned before the exception keep their new values and the
                // rest keep their old ones.
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " SetDeflaults", ex.Message);
            }
        }
		
		/// <summary>
		/// To expand and collapse row nodes in status grid window.
		/// </summary>
		private void OWLFlexGrid_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{	
			// e.Row is the node just toggled. Its Collapsed value is read after the change, so
			// true means it was just collapsed.
			int nRow = e.Row;
			int RowCnt;
			C1.Win.C1FlexGrid.CellRange rg;
			bool blnRowNodeCollapsed = OWLFlexGrid.Rows[nRow].Node.Collapsed;

			// White bold for a caption whose node is open; the gray bold style below is for a
			// closed one. Both are created on every toggle.
			FirstColumnStyle = OWLFlexGrid.Styles.Add("FirstColumn");
			FirstColumnStyle.Font = new Font(this.OWLFlexGrid.Font, FontStyle.Bold);
			FirstColumnStyle.BackColor = System.Drawing.Color.White;

			DefaultColumnStyle = OWLFlexGrid.Styles.Add("DefaultColumn");
			DefaultColumnStyle.Font = new Font(this.OWLFlexGrid.Font, FontStyle.Bold);
			DefaultColumnStyle.BackColor = System.Drawing.Color.LightGray;

			switch(nRow)
			{		
				case 0:
						RowCnt = 0;
						RowCnt = 1;
						// Toggling the title rewrites the Status row; here the message starts at
						// column 3 rather than column 1.
						OWLFlexGrid.Rows [1].AllowMerging	= true;
		
						rg = OWLFlexGrid.GetCellRange (1,0, 1, 7);
						rg.Style=Custom_Style1;
						rg.Data = OwlLogger.RM.GetString ("Status",OwlLogger.CI);
						rg = OWLFlexGrid.GetCellRange (1,3, 1, 7);
						rg.Data = m_strStatusMessage;
						OWLFlexGrid.Rows[1].IsNode = true;
						OWLFlexGrid.Rows[1].Node.Level = RowCnt;
						break;
				case 1:
						// Opening Status also marks the Sampling Interval, Memory and Channel
						// nodes as open. Closing Status leaves their state unchanged.
						if (blnRowNodeCollapsed == false)
						{
							OWLFlexGrid.Rows[2].Node.Collapsed = false;
							OWLFlexGrid.Rows[4].Node.Collapsed = false;
							OWLFlexGrid.Rows[6].Node.Collapsed = false;
						}
						
						break;
				case 2:
						OWLFlexGrid.Rows [2].AllowMerging = true;

						if (blnRowNodeCollapsed == true)
						{
							// When closed, the caption turns gray and columns 1 to 7 are blanked
							// so no headings hang over hidden values.
							rg = OWLFlexGrid.GetCellRange (2,0, 2, 0);
							rg.Style=DefaultColumnStyle;
							rg = OWLFlexGrid.GetCellRange (2,1, 2, 7);
							rg.Data = string.Empty;
						}
						else
						{
							rg = OWLFlexGrid.GetCellRange (2,0, 2, 0);
							rg.Style=FirstColumnStyle;
							rg = OWLFlexGrid.GetCellRange (2,1);
							// Headings line up with row 3: "Mode" over the mode value, then units
							// matching the fast or normal layout used by UpdateControls.
							rg.Data = OwlLogger.RM.GetString ("Mode",OwlLogger.CI);
							if (mobjOWLLogger.IsFastSampleMode)
							{
								OWLFlexGrid[2, 2] = OwlLogger.RM.GetString ("Seconds", OwlLogger.CI);
								OWLFlexGrid[2, 3] = OwlLogger.RM.GetString ("MilliSeconds", OwlLogger.CI);
							}
							else
							{
								OWLFlexGrid[2, 2] = OwlLogger.RM.GetString ("Hours", OwlLogger.CI);
								OWLFlexGrid[2, 3] = OwlLogger.RM.GetString ("Minutes", OwlLogger.CI);
								OWLFlexGrid[2, 4] = OwlLogger.RM.GetString ("Seconds", OwlLogger.CI);
								OWLFlexGrid[2, 5] = string.Empty;
							}
						}
						break;
				case 4:
						OWLFlexGrid.Rows [4].AllowMerging = true;

						if (blnRowNodeCollapsed == true)
						{
							// Same open and closed handling as row 2, for the Memory caption.
							rg = OWLFlexGrid.GetCellRange (4,0, 4, 0);
							rg.Style=DefaultColumnStyle;
							rg = OWLFlexGrid.GetCellRange (4,1, 4, 7);
							rg.Data = string.Empty;
						}
						else
						{
							rg = OWLFlexGrid.GetCellRange (4,0, 4, 0);
							rg.Style=FirstColumnStyle;
							rg = OWLFlexGrid.GetCellRange (4,1);
							// Headings match the row 5 value spans: Usage, Size, Start Time over 3
							// to 4, End Time over 5 to 7.
							rg.Data = OwlLogger.RM.GetString ("Usage",OwlLogger.CI);
							rg = OWLFlexGrid.GetCellRange (4,2);
							rg.Data = OwlLogger.RM.GetString ("Size",OwlLogger.CI);
							rg = OWLFlexGrid.GetCellRange (4,3, 4, 4);
							rg.Data = OwlLogger.RM.GetString ("StartTime",OwlLogger.CI);
							rg = OWLFlexGrid.GetCellRange (4,5, 4, 7);
							rg.Data = OwlLogger.RM.GetString ("EndTime",OwlLogger.CI);
						}
						break;
				case 6:
						OWLFlexGrid.Rows [6].AllowMerging = true;

						if (blnRowNodeCollapsed == true)
						{
							// Closing the channel node blanks its headings and keeps only the
							// caption in column 0.
							rg = OWLFlexGrid.GetCellRange (6, 1, 6, 7);
							rg.Data = string.Empty;
						}
						else
						{
							rg = OWLFlexGrid.GetCellRange (6, 1, 6, 2);
							rg.Data = OwlLogger.RM.GetString ("ChannelDescription",OwlLogger.CI);
							rg = OWLFlexGrid.GetCellRange (6, 3);
							rg.Data = OwlLogger.RM.GetString ("ReadingStored",OwlLogger.CI);
							rg = OWLFlexGrid.GetCellRange (6, 4);
							rg.Data = OwlLogger.RM.GetString ("ReadingNow",OwlLogger.CI);
							rg = OWLFlexGrid.GetCellRange (6, 5, 6, 7);
							// Kept consistent with UpdateControls: no next reading heading in fast
							// mode.
							if (mobjOWLLogger.IsFastSampleMode == false)
							{
								rg.Data = OwlLogger.RM.GetString ("NextReadingAt",OwlLogger.CI);
							}
							else
							{
								rg.Data = string.Empty;
							}
						}
						break;

				case 8:
						string strWarning = "";
						string strRangeFrom = "";

						// Opening the calibration node shows Low and Mid captions over row 9's
						// values and makes row 9 visible. Closing it blanks the captions and hides
						// row 9.
						if(blnRowNodeCollapsed == false)
						{
							strWarning =  OwlLogger.RM.GetString ("Low",OwlLogger.CI);;
							strRangeFrom =  OwlLogger.RM.GetString ("Mid",OwlLogger.CI);
							OWLFlexGrid.Rows[nRow + 1].Visible = true;
						}
						else
						{
							OWLFlexGrid.Rows[nRow + 1].Visible = false;
						}
						//do not display the calibration captions while the node is collapsed
						rg = OWLFlexGrid.GetCellRange (nRow, 1, nRow, 1);
						rg.Data = strWarning;
						
						rg = OWLFlexGrid.GetCellRange (nRow, 2, nRow, 2);
						rg.Data = strRangeFrom;
						break;
			}

			// Rows with no case in the switch, such as 3, 5, 7 and 9, still reach this resize
			// step.
			int nRowCnt = 0;
			for(int k=0;k<OWLFlexGrid.Rows.Count;k++)
			{
				if(OWLFlexGrid.Rows[k].Visible == true)
				{
					nRowCnt++;
				}
			}
			
			Rectangle rect= mobjOWLLogger.StatusGUICoordinate;
			// Height is the visible row count plus 5, times the default row size. For example, 6
			// visible rows at 20 pixels give 220.
			rect.Height=(nRowCnt+(3)+(2))*OWLFlexGrid.Rows.DefaultSize;
			OWLFlexGrid.ScrollBars = ScrollBars.Horizontal;
			// Rectangle is a struct, so the changed copy has to be assigned back for the logger to
			// see the new height.
			mobjOWLLogger.StatusGUICoordinate=rect;
		}

		/// <summary>
		/// Raises Clicked() event
		/// </summary>
		private void OWLFlexGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// MouseRow is the grid row under the pointer; the second variable also reads MouseRow.
			int nRow = OWLFlexGrid.MouseRow;
			int nCol = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).MouseRow;
			// Click coordinates are relative to the grid. The event arguments are built from the
			// button, logger name, ClickItem and position, and handling is left to the logger's
			// StatusGUIMouseClicked.
			PRIVONO.TRDrivers.LoggerMouseClickArgs ex = new PRIVONO.TRDrivers.LoggerMouseClickArgs(e.Button, mobjOWLLogger.LoggerName, ClickItem, e.X, e.Y);
			mobjOWLLogger.StatusGUIMouseClicked(ex);
		}
	}
}
