/*
 * Shows the setup of one OwlLogger device as a tree-style grid of header rows and value rows,
 * above OK, Apply, Cancel and Help buttons that hand off to the logger's event handling. The
 * constructor first runs SetDefaults, which copies the device's settings into cached strings, and
 * then UpdateControls, which lays those strings into fixed grid rows. Edits go through BeforeEdit,
 * which decides whether a cell may be edited and fills its choice list, and then AfterEdit, which
 * clamps the value and writes it back to the shared OwlLogger object. Ellipsis cells open date,
 * range or trigger dialogs through CellButtonClick. A 200 ms timer keeps the start and end time
 * cells current and counts down a delayed start, and Dispose tells the logger through
 * SetupGUIClosed that the control is gone.
 */
namespace ACR.OwlLogger
{
	using System;
	using System.Resources;
	using System.Drawing;
	using System.ComponentModel;
	using System.Reflection;
	using System.Windows.Forms;
	using ACR.PRIVONO.TRDrivers;
	using ACR.PRIVONO.TRPublic;
	using ACR.PRIVONO.TRFileFrames;
	using Preferences = ACR.PRIVONO.TRPublic.Preferences;

	/// <summary>
	/// Summary description for OWLSetupGUI.
	/// </summary>
	public class OWLSetupGUI : System.Windows.Forms.UserControl
	{
		#region - - - Global Declaration - - -
		private C1.Win.C1FlexGrid.CellStyle Custom_Style;
		private C1.Win.C1FlexGrid.CellStyle Custom_Style1;
		private C1.Win.C1FlexGrid.CellStyle Custom_Style2;
		private C1.Win.C1FlexGrid.CellStyle Custom_Style3;
		private C1.Win.C1FlexGrid.CellStyle BorderCellStyle;
		private C1.Win.C1FlexGrid.CellStyle NoBorderCellStyle;
		private C1.Win.C1FlexGrid.CellStyle FirstColumnStyle;
		private C1.Win.C1FlexGrid.CellStyle DefaultColumnStyle;
		/// <summary>
		/// Runs every 200 ms from construction onward and rewrites the start and end time cells of
		/// row 5. BeforeEdit turns it off while the start-time cell is edited, and LeaveCell and
		/// GetDelayTime turn it back on.
		/// </summary>
		private System.Windows.Forms.Timer timerSystemTime;
		/// <summary>
		/// The logger whose settings this control shows and edits. Nearly every method reads or
		/// writes it, and Dispose calls it, so it must be set for the control's whole life.
		/// </summary>
		private OwlLogger mobjOWLLogger;
		private string m_strType;
		public string m_strSerialNo;
		private string m_strUsage;
		private string m_strMode;
		private string m_strHours;
		private string m_strMinutes;
		private string m_strSeconds;
		private string m_strMilliSeconds;
		private string m_strSize;
		private string m_strFileName;
		private string m_strGraphTitle;
		private string m_strEquation;
		public string m_strRangeFrom;
		public string m_strMidPoint;
		public string m_strHighTrigger;
		public string m_strLowTrigger;
		private string m_strFlashType;
		private string m_strReadingStored;
		private string m_strReadingNow;
		private string m_strNextReadingAt;
		private string m_strStartTime;
		private string m_strEndTime;
		/// <summary>
		/// Tick count of the moment a delayed start is due. The timer compares it with
		/// DateTime.Now.Ticks to count owlDelay down, and resets it to the current ticks whenever
		/// owlDelay is 0.
		/// </summary>
		private long lngDelayTime;
		/// <summary>
		/// Start time parsed from the start cell on each timer tick, used as the base for the end
		/// time. SetDefaults reads it as well; on the constructor's first call it still holds the
		/// default DateTime, which has zero ticks.
		/// </summary>
		private System.DateTime dteStartTime;
		/// <summary>
		/// Starts at 0 and becomes 1 after the first selection change. MouseDown passes it to the
		/// logger in LoggerMouseClickArgs, so a click before any selection change reports 0.
		/// </summary>
		private short ClickItem;

		/// <summary>
		/// Engineering-unit values loaded by GetRangeCalculation. CellButtonClick formats them into
		/// the trigger, midpoint and range cells after a dialog returns OK, using the equation's
		/// precision.
		/// </summary>
		public double High;
		public double Low;
		public double Mid;
		public double Range;

		/// <summary>
		/// Hold the text a time cell showed when its edit began. BeforeEdit fills them.
		/// </summary>
		private string strTempHours;
		private string strTempMin;
		private string strTempSecs;
		private string strFastMinutes;
		private string strFastMillisec;
		private string strLblMidPoint = string.Empty;
		private string strLblRange = string.Empty;
		private string strLblHighTrigger = string.Empty;
		private string strLblLowTrigger = string.Empty;
		/// <summary>
		/// Length of the graph title text when its edit begins, recorded by BeforeEdit for row 9.
		/// </summary>
		private int intFileLen = 0;
		private string strUnit = string.Empty;
		/// <summary>
		/// Starts at 1. GetRangeCalculation and the range button replace it with the logger's
		/// intRangeIndex.
		/// </summary>
		private int m_intRangeIndex = 1;
		/// <summary>
		/// Memory size shown when row 5 is entered. AfterEdit falls back to it when the size cell
		/// is left empty or contains letters.
		/// </summary>
		private long lTempMemory = 0;
		private string strTempGraphTitle = string.Empty;
		private C1.Win.C1FlexGrid.C1FlexGrid OWLFlexGrid;
		private System.Windows.Forms.GroupBox groupButtons;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonHelp;
		private System.ComponentModel.IContainer components;

		#endregion

		#region - - - Custom Delegate and Event - - -
		/// <summary>
		/// UpdateControls uses this parameterless delegate to re-post itself to the UI thread with
		/// BeginInvoke when it is called from another thread.
		/// </summary>
		private delegate void UpdateControlDelegate();
		#endregion

		#region - - - Constructor, Destructor - - -

		/// <summary>
		/// Stores the logger before anything else, because SetDefaults and UpdateControls both read
		/// it. SetDefaults must come first: UpdateControls only copies the cached m_str fields into
		/// cells, so reversing the two calls would render empty or null values.
		/// </summary>
		public OWLSetupGUI(OwlLogger robjOWLLogger)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Add any constructor code after InitializeComponent call
			mobjOWLLogger = robjOWLLogger;

			// Correction of flexgrid height
			OWLFlexGrid.Height = 210;

			SetDefaults();
			UpdateControls();
		}

		/// <summary>
		/// Calls SetupGUIClosed after the base dispose on every call, whether disposing is true or
		/// false. A logger reference that is null at that point would throw here.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			mobjOWLLogger.SetupGUIClosed();
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Builds the grid, the button group and the timer, and wires every grid, button and load
		/// event handled below. The timer is enabled here with a 200 ms interval, so the time cells
		/// start refreshing as soon as the control processes messages. The grid starts with 12
		/// rows, matching the fixed row indexes the rest of the class uses.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.OWLFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.timerSystemTime = new System.Windows.Forms.Timer(this.components);
			this.groupButtons = new System.Windows.Forms.GroupBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.OWLFlexGrid)).BeginInit();
			this.groupButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// OWLFlexGrid
			// 
			this.OWLFlexGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.OWLFlexGrid.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictAll;
			this.OWLFlexGrid.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
			this.OWLFlexGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.OWLFlexGrid.BackColor = System.Drawing.Color.White;
			this.OWLFlexGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
			this.OWLFlexGrid.ColumnInfo = "8,0,0,0,0,85,Columns:0{TextAlign:LeftCenter;}\t1{TextAlign:LeftCenter;}\t2{TextAlign:LeftCenter;}\t3{TextAlign:LeftCenter;}\t4{TextAlign:LeftCenter;}\t5{TextAlign:LeftCenter;}\t6{TextAlign:LeftCenter;}\t7{TextAlign:LeftCenter;}\t";
			this.OWLFlexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this.OWLFlexGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
			this.OWLFlexGrid.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
			this.OWLFlexGrid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
			this.OWLFlexGrid.Location = new System.Drawing.Point(0, 0);
			this.OWLFlexGrid.Name = "OWLFlexGrid";
			this.OWLFlexGrid.Rows.Count = 12;
			this.OWLFlexGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.OWLFlexGrid.ShowSort = false;
			this.OWLFlexGrid.Size = new System.Drawing.Size(665, 170);
			this.OWLFlexGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Normal{BackColor:White;Border:None,1,Black,Both;}\tFixed{Font:Microsoft Sans Serif, 8.25pt;BackColor:ControlDark;ForeColor:Black;}\tHighlight{BackColor:DarkGray;ForeColor:WhiteSmoke;}\tFocus{BackColor:ControlLight;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
			this.OWLFlexGrid.TabIndex = 2;
			this.OWLFlexGrid.TabStop = false;
			this.OWLFlexGrid.LeaveCell += new System.EventHandler(this.OWLFlexGrid_LeaveCell);
			this.OWLFlexGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OWLFlexGrid_MouseDown);
			this.OWLFlexGrid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.OWLFlexGrid_AfterEdit);
			this.OWLFlexGrid.ChangeEdit += new System.EventHandler(this.OWLFlexGrid_ChangeEdit);
			this.OWLFlexGrid.Resize += new System.EventHandler(this.OWLFlexGrid_Resize);
			this.OWLFlexGrid.KeyPressEdit += new C1.Win.C1FlexGrid.KeyPressEditEventHandler(this.OWLFlexGrid_KeyPressEdit);
			this.OWLFlexGrid.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.OWLFlexGrid_BeforeEdit);
			this.OWLFlexGrid.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.OWLFlexGrid_CellButtonClick);
			this.OWLFlexGrid.EnterCell += new System.EventHandler(this.OWLFlexGrid_EnterCell);
			this.OWLFlexGrid.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.OWLFlexGrid_AfterSelChange);
			this.OWLFlexGrid.KeyDownEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(this.OWLFlexGrid_KeyDownEdit);
			this.OWLFlexGrid.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.OWLFlexGrid_AfterCollapse);
			this.OWLFlexGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OWLFlexGrid_KeyDown);
			// 
			// timerSystemTime
			// 
			this.timerSystemTime.Enabled = true;
			this.timerSystemTime.Interval = 200;
			this.timerSystemTime.Tick += new System.EventHandler(this.timerSystemTime_Tick);
			// 
			// groupButtons
			// 
			this.groupButtons.Controls.Add(this.buttonCancel);
			this.groupButtons.Controls.Add(this.buttonApply);
			this.groupButtons.Controls.Add(this.buttonOK);
			this.groupButtons.Controls.Add(this.buttonHelp);
			this.groupButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupButtons.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupButtons.Location = new System.Drawing.Point(0, 170);
			this.groupButtons.Name = "groupButtons";
			this.groupButtons.Size = new System.Drawing.Size(665, 48);
			this.groupButtons.TabIndex = 3;
			this.groupButtons.TabStop = false;
			this.groupButtons.Resize += new System.EventHandler(this.groupButtons_Resize);
			// 
			// buttonCancel
			// 
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(576, 16);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonApply
			// 
			this.buttonApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonApply.Location = new System.Drawing.Point(488, 16);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.TabIndex = 1;
			this.buttonApply.Text = "Apply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(400, 16);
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
			// OWLSetupGUI
			// 
			this.Controls.Add(this.OWLFlexGrid);
			this.Controls.Add(this.groupButtons);
			this.Name = "OWLSetupGUI";
			this.Size = new System.Drawing.Size(665, 218);
			this.Load += new System.EventHandler(this.OWLSetupGUI_Load);
			((System.ComponentModel.ISupportInitialize)(this.OWLFlexGrid)).EndInit();
			this.groupButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region - - - Get, Set Functions - - -

		/// <summary>
		/// Getting the range value that user select from the dialog 
		/// </summary>
		public string RangeFrom
		{
			// Backed directly by the public field m_strRangeFrom, so the property and the field
			// always hold the same string. GetRangeCalculation overwrites it with the range
			// formatted to the equation's precision, and CellButtonClick stops refreshing cells
			// when it is empty after the range dialog.
			get
			{
				return m_strRangeFrom;
			}
			set
			{
				m_strRangeFrom = value;
			}
		}

		/// <summary>
		/// Getting the high limit value that user key in from the dialog
		/// </summary>
		public string HighTrigger
		{
			// Backed by the public field m_strHighTrigger. CellButtonClick reloads it from that
			// field before it opens the range dialog.
			get
			{
				return m_strHighTrigger;
			}
			set
			{
				m_strHighTrigger = value;
			}
		}

		/// <summary>
		/// Getting the low limit value that user key in from teh dialog
		/// </summary>
		public string LowTrigger
		{
			get
			{
				return m_strLowTrigger;
			}
			set
			{
				m_strLowTrigger = value;
			}
		}

		/// <summary>
		/// This function sets or gets the Device's start date
		/// </summary>
		public string StartTimeString
		{
			get
			{
				return m_strStartTime;
			}
			set
			{
				m_strStartTime = value;
			}
		}

		/// <summary>
		/// This function gets and sets the Device's Max Range
		/// </summary>
		public int RangeIndex
		{
			// Backed by m_intRangeIndex. GetRangeCalculation and the range button both load it
			// from the logger's intRangeIndex.
			set
			{
				m_intRangeIndex = value;
			}
			get
			{
				return m_intRangeIndex;
			}
		}
		#endregion

		#region - - - Regular Functions - - -
		/// <summary>
		/// Lays every cached value into fixed grid cells. Row 0 is the title node, row 1 is hidden,
		/// and the even rows 2, 4, 6, 8 and 10 are read-only header nodes. Rows 3, 5, 7, 9 and 11
		/// hold the editable values for the sampling interval, memory, flash and triggers, channel,
		/// and calibration. BeforeEdit, AfterEdit, CellButtonClick and AfterCollapse all use these
		/// same row and column positions, so a moved cell must be moved in all of them.
		/// </summary>
		internal void UpdateControls()
		{
			try
			{
				int i = 0;
				bool nodesCollapsed;
				bool rowsVisible;
				C1.Win.C1FlexGrid.CellRange cellRange1;
				string strData;
				int intRow;
				// When called from a worker thread, posts itself to the UI thread and returns at
				// once. The grid is then filled asynchronously, not before this call returns.
				if (this.InvokeRequired)
				{
					UpdateControlDelegate updateControls = new UpdateControlDelegate(UpdateControls);
					this.BeginInvoke(updateControls);
					return;
				}

				// Grid Style
				Custom_Style = OWLFlexGrid.Styles.Add("Style");
				// Each style is a named style added to the grid. BorderCellStyle marks cells the
				// user can edit, and NoBorderCellStyle marks value cells that BeforeEdit refuses
				// or that fast mode leaves empty.
				Custom_Style.Font = new Font(OWLFlexGrid.Font, FontStyle.Bold);

				Custom_Style1 = OWLFlexGrid.Styles.Add("Style1");
				Custom_Style1.Font = new Font(OWLFlexGrid.Font, FontStyle.Bold);
				Custom_Style1.BackColor = Color.LightGray;

				Custom_Style2 = OWLFlexGrid.Styles.Add("Style2");
				Custom_Style2.Font = new Font(OWLFlexGrid.Font, FontStyle.Bold);
				Custom_Style2.ForeColor = Color.Red;
				Custom_Style2.BackColor = Color.LightGray;

				Custom_Style3 = OWLFlexGrid.Styles.Add("Style3");
				Custom_Style3.Font = new Font(OWLFlexGrid.Font, FontStyle.Regular);
				Custom_Style3.ForeColor = Color.Black;
				Custom_Style3.BackColor = Color.White;

				BorderCellStyle = OWLFlexGrid.Styles.Add("Style4");
				BorderCellStyle.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Raised;
				BorderCellStyle.Border.Width = 1;
				BorderCellStyle.ForeColor = Color.Black;

				NoBorderCellStyle = OWLFlexGrid.Styles.Add("NoBorder");
				NoBorderCellStyle.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.None;

				FirstColumnStyle = OWLFlexGrid.Styles.Add("FirstColumn");
				FirstColumnStyle.Font = new Font(OWLFlexGrid.Font, FontStyle.Bold);
				FirstColumnStyle.BackColor = Color.White;

				DefaultColumnStyle = this.OWLFlexGrid.Styles.Add("DefaultColumn");
				DefaultColumnStyle.Font = new Font(OWLFlexGrid.Font, FontStyle.Bold);
				DefaultColumnStyle.BackColor = Color.LightGray;

				// The tree column is 0, so the node rows show their collapse glyph beside the
				// section names. The grid keeps 8 columns, and every GetCellRange below stays
				// within 0 to 7.
				OWLFlexGrid.Tree.Column = 0;
				OWLFlexGrid.Cols.Count = 8;
				OWLFlexGrid.Styles.Normal.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.None;

				OWLFlexGrid.Styles.Fixed.BackColor = Color.DarkGray;
				OWLFlexGrid.Styles.Fixed.Border.Color = Color.DarkGray;

				// Spill merging lets a header's text run across empty neighbouring cells. Rows
				// with AllowMerging set also merge equal adjacent cells, such as the merged
				// start-time and end-time spans.
				OWLFlexGrid.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;

				// fix row 0 for logger type
				OWLFlexGrid.Rows[0].AllowMerging = true;
				// Row 0 is the level-0 root node. Its text spans columns 0 to 3 and combines the
				// logger name with the description cached by SetDefaults, in the form "name -
				// description", passed through pubFunc.InsertSpaces.
				cellRange1 = OWLFlexGrid.GetCellRange(0, 0, 0, 3);
				OWLFlexGrid.Rows[0].IsNode = true;
				OWLFlexGrid.Rows[0].Node.Level = 0;
				cellRange1.Data = pubFunc.InsertSpaces(string.Format("{0} - {1}", mobjOWLLogger.LoggerName, m_strType));
				cellRange1.Style = cellRange1.Style = Custom_Style;

				// fix row 1
				cellRange1 = OWLFlexGrid.GetCellRange(1, 3, 1, 7);
				cellRange1.Data = string.Empty;

				// Number of rows
				OWLFlexGrid.Rows.Count = 12;
				// Row 1 is hidden and blanked. AfterCollapse on row 0 hides and blanks it again.
				OWLFlexGrid.Rows[1].Visible = false;
				i = 0;
				nodesCollapsed = false;
				rowsVisible = true;

				// Default Min Field
				OWLFlexGrid.Cols[0].Width = 150;
				// Column 6 gets zero width, so the range value merged over columns 6 and 7 shows
				// only through column 7. OWLFlexGrid_Resize later recomputes all widths from the
				// control's width.
				OWLFlexGrid.Cols[1].Width = 100;
				OWLFlexGrid.Cols[2].Width = 100;
				OWLFlexGrid.Cols[3].Width = 100;
				OWLFlexGrid.Cols[4].Width = 100;
				OWLFlexGrid.Cols[5].Width = 100;
				OWLFlexGrid.Cols[6].Width = 0;
				OWLFlexGrid.Cols[7].Width = 100;
				// Default Row height
				OWLFlexGrid.Rows[0].Height = 30;
				// Fixed heights for rows 0 to 9. AfterCollapse sums the heights of the visible
				// rows to size the setup window.
				OWLFlexGrid.Rows[1].Height = 20;
				OWLFlexGrid.Rows[2].Height = 20;
				OWLFlexGrid.Rows[3].Height = 20;
				OWLFlexGrid.Rows[4].Height = 20;
				OWLFlexGrid.Rows[5].Height = 20;
				OWLFlexGrid.Rows[6].Height = 20;
				OWLFlexGrid.Rows[7].Height = 20;
				OWLFlexGrid.Rows[8].Height = 20;
				OWLFlexGrid.Rows[9].Height = 20;

				// To put a magic number so that the vertical scroll doesnt come
				OWLFlexGrid.Width = 734;

				// For Row 2
				cellRange1 = OWLFlexGrid.GetCellRange(2, 0, 2, 7);
				// Row 2 is the level-1 header of the sampling interval section, not editable and
				// shown expanded. Its column labels depend on the mode, because fast mode uses
				// columns 2 and 3 for seconds and milliseconds while normal mode uses columns 2 to
				// 4 for hours, minutes and seconds.
				cellRange1.Style = cellRange1.Style = Custom_Style1;
				OWLFlexGrid.Rows[2].AllowEditing = false;
				OWLFlexGrid.Rows[2].AllowMerging = true;
				OWLFlexGrid.Rows[2].IsNode = true;
				OWLFlexGrid.Rows[2].Node.Level = i + 1;
				OWLFlexGrid.Rows[2].Node.Collapsed = nodesCollapsed;

				cellRange1 = OWLFlexGrid.GetCellRange(2, 0, 2, 0);
				cellRange1.Data = OwlLogger.RM.GetString("SamplingInterval", OwlLogger.CI);
				cellRange1.Style = FirstColumnStyle;

				cellRange1 = OWLFlexGrid.GetCellRange(2, 1, 2, 1);
				cellRange1.Data = OwlLogger.RM.GetString("Mode", OwlLogger.CI);
				if (mobjOWLLogger.IsFastSampleMode)
				{
					cellRange1 = OWLFlexGrid.GetCellRange(2, 2, 2, 2);
					cellRange1.Data = OwlLogger.RM.GetString("Seconds", OwlLogger.CI);
					cellRange1 = OWLFlexGrid.GetCellRange(2, 3, 2, 3);
					cellRange1.Data = OwlLogger.RM.GetString("MilliSeconds", OwlLogger.CI);
				}
				else
				{
					OWLFlexGrid[2, 2] = OwlLogger.RM.GetString("Hours", OwlLogger.CI);
					cellRange1 = OWLFlexGrid.GetCellRange(2, 3, 2, 3);
					cellRange1.Data = OwlLogger.RM.GetString("Minutes", OwlLogger.CI);
					OWLFlexGrid[2, 4] = OwlLogger.RM.GetString("Seconds", OwlLogger.CI);
					OWLFlexGrid[2, 5] = string.Empty;
				}
				OWLFlexGrid.Rows[2].Visible = rowsVisible;

				// For Row 3
				OWLFlexGrid.Rows[3].AllowMerging = true;

				cellRange1 = OWLFlexGrid.GetCellRange(3, 1, 3, 1);
				cellRange1.Data = m_strMode;
				cellRange1.Style = BorderCellStyle;

				// Row 3 value positions must match SetIntervalTime, which parses columns 2 and 3
				// in fast mode and columns 2 to 4 in normal mode. Hours and seconds are written
				// with a trailing space and minutes and milliseconds without one. AfterEdit
				// compares against exact strings such as "0 " and "0", so this spacing has to
				// stay.
				if (mobjOWLLogger.IsFastSampleMode)
				{
					cellRange1 = OWLFlexGrid.GetCellRange(3, 2, 3, 2);
					cellRange1.Data = string.Format("{0} ", m_strSeconds);
					cellRange1.Style = BorderCellStyle;

					cellRange1 = OWLFlexGrid.GetCellRange(3, 3, 3, 3);
					cellRange1.Data = string.Format("{0}", m_strMilliSeconds);
					cellRange1.Style = BorderCellStyle;


					cellRange1 = OWLFlexGrid.GetCellRange(3, 4, 3, 7);
					cellRange1.Data = string.Empty;
				}
				else
				{
					cellRange1 = OWLFlexGrid.GetCellRange(3, 2, 3, 2);
					cellRange1.Data = string.Format("{0} ", m_strHours);
					cellRange1.Style = BorderCellStyle;

					cellRange1 = OWLFlexGrid.GetCellRange(3, 3, 3, 3);
					cellRange1.Data = string.Format("{0}", m_strMinutes);
					cellRange1.Style = BorderCellStyle;

					cellRange1 = OWLFlexGrid.GetCellRange(3, 4, 3, 4);
					cellRange1.Data = string.Format("{0} ", m_strSeconds);
					cellRange1.Style = BorderCellStyle;

					cellRange1 = OWLFlexGrid.GetCellRange(3, 5, 3, 7);
					cellRange1.Data = string.Empty;
				}
				// For Row 4							
				cellRange1 = OWLFlexGrid.GetCellRange(4, 0, 4, 7);
				// Row 4 is the memory header. Start time spans columns 3 and 4, and end time spans
				// columns 5 to 7, which lines up with the row 5 value spans.
				cellRange1.Style = cellRange1.Style = Custom_Style1;
				OWLFlexGrid.Rows[4].IsNode = true;
				OWLFlexGrid.Rows[4].AllowEditing = false;
				OWLFlexGrid.Rows[4].Node.Level = i + 1;
				OWLFlexGrid.Rows[4].Node.Collapsed = nodesCollapsed;

				cellRange1 = OWLFlexGrid.GetCellRange(4, 0, 4, 0);
				cellRange1.Data = OwlLogger.RM.GetString("Memory", OwlLogger.CI);
				cellRange1.Style = FirstColumnStyle;
				OWLFlexGrid.Rows[4].AllowMerging = true;

				cellRange1 = OWLFlexGrid.GetCellRange(4, 1, 4, 1);
				cellRange1.Data = OwlLogger.RM.GetString("Usage", OwlLogger.CI);

				cellRange1 = OWLFlexGrid.GetCellRange(4, 2, 4, 2);
				cellRange1.Data = OwlLogger.RM.GetString("Size", OwlLogger.CI);

				cellRange1 = OWLFlexGrid.GetCellRange(4, 3, 4, 4);
				cellRange1.Data = OwlLogger.RM.GetString("StartTime", OwlLogger.CI);

				cellRange1 = OWLFlexGrid.GetCellRange(4, 5, 4, 7);
				cellRange1.Data = OwlLogger.RM.GetString("EndTime", OwlLogger.CI);
				OWLFlexGrid.Rows[4].Visible = rowsVisible;

				// For Row 5
				OWLFlexGrid.Rows[5].AllowMerging = true;
				// Usage shows no border in fast mode, because BeforeEdit refuses edits to this
				// cell in fast mode.
				cellRange1 = OWLFlexGrid.GetCellRange(5, 1, 5, 1);
				cellRange1.Data = m_strUsage;

				if (mobjOWLLogger.IsFastSampleMode)
				{
					cellRange1.Style = NoBorderCellStyle;
				}
				else
				{
					cellRange1.Style = BorderCellStyle;
				}

				cellRange1 = OWLFlexGrid.GetCellRange(5, 2, 5, 2);
				cellRange1.Data = m_strSize;
				cellRange1.Style = BorderCellStyle;

				// The start-time span is what the timer rewrites on each tick and what the date
				// dialog fills. The end time beside it carries a trailing space, which the timer
				// reproduces.
				cellRange1 = OWLFlexGrid.GetCellRange(5, 3, 5, 4);
				cellRange1.Data = m_strStartTime;
				cellRange1.Style = BorderCellStyle;

				cellRange1 = OWLFlexGrid.GetCellRange(5, 5, 5, 7);
				cellRange1.Data = string.Format("{0} ", m_strEndTime);

				// For Row 6
				cellRange1 = OWLFlexGrid.GetCellRange(6, 0, 6, 7);
				// Row 6 is the flash header. Its trigger labels come from SetRangeLabels, which
				// SetDefaults must have run before this point.
				cellRange1.Style = cellRange1.Style = Custom_Style1;
				OWLFlexGrid.Rows[6].IsNode = true;
				OWLFlexGrid.Rows[6].Node.Level = 1;
				OWLFlexGrid.Rows[6].Node.Collapsed = false;
				OWLFlexGrid.Rows[6].AllowEditing = false;
				cellRange1 = OWLFlexGrid.GetCellRange(6, 0, 6, 0);
				cellRange1.Data = OwlLogger.RM.GetString("Flash", OwlLogger.CI);
				cellRange1.Style = FirstColumnStyle;
				OWLFlexGrid.Rows[6].AllowMerging = true;

				cellRange1 = OWLFlexGrid.GetCellRange(6, 1, 6, 1);
				cellRange1.Data = OwlLogger.RM.GetString("Type", OwlLogger.CI);

				cellRange1 = OWLFlexGrid.GetCellRange(6, 2);
				cellRange1.Data = strLblHighTrigger;

				cellRange1 = OWLFlexGrid.GetCellRange(6, 3);
				cellRange1.Data = strLblLowTrigger;

				OWLFlexGrid.Rows[7].AllowMerging = true;

				// For Row 7
				cellRange1 = OWLFlexGrid.GetCellRange(7, 0, 7, 7);
				// Row 7 holds flash type in column 1 and the high and low triggers in columns 2
				// and 3. Style3 first resets the whole row to plain black on white.
				cellRange1.Style = cellRange1.Style = this.Custom_Style3;
				cellRange1 = OWLFlexGrid.GetCellRange(7, 1);
				cellRange1.Data = m_strFlashType;
				cellRange1.Style = BorderCellStyle;

				OWLFlexGrid.Rows[7].AllowMerging = true;
				strData = string.Empty;
				strData = strUnit;
				cellRange1 = OWLFlexGrid.GetCellRange(7, 2);
				// The high trigger shows OFF when, for a non-inverted alarm, HighAlarmRaw is 248
				// or more, or, for an inverted alarm, HighAlarmRaw is 0. Otherwise it shows the
				// formatted value and unit. AfterEdit and CellButtonClick repeat the same rule for
				// both triggers.
				if (!mobjOWLLogger.Channels[0].ChannelAlarm.IsEngRawInversed)
				{
					if (mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw >= 248)
					{
						cellRange1.Data = string.Format(" {0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
					}
					else
					{
						cellRange1.Data = string.Format("{0} {1} ", m_strHighTrigger, strData);
					}
				}
				else
				{
					if (mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw == 0)
					{
						cellRange1.Data = string.Format(" {0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
					}
					else
					{
						cellRange1.Data = string.Format("{0} {1} ", m_strHighTrigger, strData);
					}
				}

				cellRange1.Style = BorderCellStyle;

				// The low trigger uses the mirror rule. It shows OFF at LowAlarmRaw 0 when the
				// alarm is not inverted, and at 248 or more when it is.
				cellRange1 = OWLFlexGrid.GetCellRange(7, 3);
				if (!mobjOWLLogger.Channels[0].ChannelAlarm.IsEngRawInversed)
				{
					if (mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw == 0)
					{
						cellRange1.Data = string.Format("{0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
					}
					else
					{
						cellRange1.Data = string.Format("{0} {1}", m_strLowTrigger, strData);
					}
				}
				else
				{
					if (mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw >= 248)
					{
						cellRange1.Data = string.Format("{0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
					}
					else
					{
						cellRange1.Data = string.Format("{0} {1}", m_strLowTrigger, strData);
					}
				}

				cellRange1.Style = BorderCellStyle;

				cellRange1 = OWLFlexGrid.GetCellRange(7, 4, 7, 7);
				cellRange1.Data = string.Empty;

				// For Row 8
				cellRange1 = OWLFlexGrid.GetCellRange(8, 0, 8, 7);
				// Row 8 is the channel header, collapsed at first and expanded again further down.
				// Its midpoint and range labels switch between the midpoint/± range pair and the
				// Min/Max pair, as chosen by SetRangeLabels.
				cellRange1.Style = cellRange1.Style = Custom_Style1;
				OWLFlexGrid.Rows[8].IsNode = true;
				OWLFlexGrid.Rows[8].Node.Level = 1;
				OWLFlexGrid.Rows[8].Node.Collapsed = true;
				OWLFlexGrid.Rows[8].AllowEditing = false;
				cellRange1 = OWLFlexGrid.GetCellRange(8, 0);
				cellRange1.Data = OwlLogger.RM.GetString("Channel", OwlLogger.CI);
				cellRange1.Style = FirstColumnStyle;
				OWLFlexGrid.Rows[8].AllowMerging = true;

				cellRange1 = OWLFlexGrid.GetCellRange(8, 1, 8, 2);
				cellRange1.Data = OwlLogger.RM.GetString("ChannelDescription", OwlLogger.CI);

				cellRange1 = OWLFlexGrid.GetCellRange(8, 3, 8, 4);
				cellRange1.Data = OwlLogger.RM.GetString("EquationSelect", OwlLogger.CI);

				cellRange1 = OWLFlexGrid.GetCellRange(8, 5);
				cellRange1.Data = strLblMidPoint;

				cellRange1 = OWLFlexGrid.GetCellRange(8, 6, 8, 7);
				cellRange1.Data = strLblRange;

				OWLFlexGrid.Rows[9].AllowMerging = true;
				OWLFlexGrid.Rows[9].AllowEditing = true;

				// For Row 9
				cellRange1 = OWLFlexGrid.GetCellRange(9, 1, 9, 2);
				// The graph title spans columns 1 and 2. SetDefaults has already turned an empty
				// title into a single space, so the cell is never empty.
				cellRange1.Data = m_strGraphTitle;
				cellRange1.Style = BorderCellStyle;

				cellRange1 = OWLFlexGrid.GetCellRange(9, 3, 9, 4);
				// A null or blank equation is shown as a single space rather than left empty.
				if (m_strEquation == null)
				{
					cellRange1.Data = " ";
				}
				else if (m_strEquation.Trim().Length == 0)
				{
					cellRange1.Data = " ";
				}
				else
				{
					cellRange1.Data = m_strEquation;
				}
				cellRange1.Style = BorderCellStyle;

				cellRange1 = OWLFlexGrid.GetCellRange(9, 5);
				cellRange1.Data = string.Format("{0} {1}", m_strMidPoint, strUnit);
				// For logger type TT0705 the midpoint and range show without a border, because
				// BeforeEdit cancels edits to columns 5 to 7 for that type.
				if (mobjOWLLogger.LoggerType == (int)OwlLogger.EnumOWLLoggerType.TT0705)
				{
					cellRange1.Style = NoBorderCellStyle;
				}
				else
				{
					cellRange1.Style = BorderCellStyle;
				}

				cellRange1 = OWLFlexGrid.GetCellRange(9, 6, 9, 7);
				cellRange1.Data = string.Format("{0} {1} ", m_strRangeFrom, strUnit);
				if (mobjOWLLogger.LoggerType == (int)OwlLogger.EnumOWLLoggerType.TT0705)
				{
					cellRange1.Style = NoBorderCellStyle;
				}
				else
				{
					cellRange1.Style = BorderCellStyle;
				}

				OWLFlexGrid.Rows[8].Node.Collapsed = false;
				// For Row 10
				intRow = 10;
				// Row 10 is a level-2 calibration node, shown collapsed and unmerged. Its Low and
				// Mid labels appear only when AfterCollapse sees it expanded.
				cellRange1 = OWLFlexGrid.GetCellRange(intRow, 0, intRow, 7);
				cellRange1.Style = cellRange1.Style = Custom_Style1;
				OWLFlexGrid.Rows[intRow].IsNode = true;
				OWLFlexGrid.Rows[intRow].Node.Level = 2;
				OWLFlexGrid.Rows[intRow].Node.Collapsed = true;
				OWLFlexGrid.Rows[intRow].AllowEditing = false;
				OWLFlexGrid.Rows[intRow].AllowMerging = false;
				cellRange1 = OWLFlexGrid.GetCellRange(intRow, 0);
				cellRange1.Data = OwlLogger.RM.GetString("Calibration", OwlLogger.CI);
				cellRange1.Style = FirstColumnStyle;
				intRow = intRow + 1;

				// For Row 11
				OWLFlexGrid.Rows[intRow].Style = this.Custom_Style3;
				// Row 11 holds calibration values typed as double and shown with four decimals,
				// for example 0.25 shows as "0.2500". AfterEdit casts the cell data straight to
				// double.
				OWLFlexGrid.Rows[intRow].Node.Level = 2;
				OWLFlexGrid.Rows[intRow].AllowMerging = false;
				OWLFlexGrid.Rows[intRow].AllowEditing = true;
				OWLFlexGrid.Rows[intRow].DataType = typeof(double);
				OWLFlexGrid.Rows[intRow].Format = "F4";

				cellRange1 = OWLFlexGrid.GetCellRange(intRow, 1, intRow, 1);
				cellRange1.Data = mobjOWLLogger.Channels[0].CalibrationLow;
				cellRange1.Style = BorderCellStyle;

				cellRange1 = OWLFlexGrid.GetCellRange(intRow, 2, intRow, 2);
				cellRange1.Data = mobjOWLLogger.Channels[0].CalibrationMid;
				cellRange1.Style = BorderCellStyle;
			}
			catch (Exception objExp)
			{
				// Any exception is shown through PromptMsg, tagged with the logger name and method
				// name, and is not rethrown. Cells written before the failure keep their new
				// values.
				Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " UpdateControls", objExp.Message);
			}
		}


		/// <summary>
		/// This function sets and refresh all the information in the user interface by taking the information from OWLLogger.cs
		/// , timer is used for varies in the mid point and range calculation procedure
		/// </summary>
		public void SetDefaults()
		{
			// Copies the logger's current settings into the cached strings that UpdateControls
			// renders. Mode and usage become localized words, the interval parts and the start and
			// end times come from the logger, and the range values are formatted by
			// GetRangeCalculation. Any exception is reported and the remaining fields keep their
			// previous values.
			try
			{
				m_strSerialNo = mobjOWLLogger.owlSerialN.ToString();
				m_strType = mobjOWLLogger.LoggerDescription;

				// Both branches cover the two values of IsFastSampleMode, so m_strMode is always
				// set to the localized Fast or Normal text.
				if (mobjOWLLogger.IsFastSampleMode)
				{
					m_strMode = OwlLogger.RM.GetString("Fast", OwlLogger.CI);
				}
				else if (!mobjOWLLogger.IsFastSampleMode)
				{
					m_strMode = OwlLogger.RM.GetString("Normal", OwlLogger.CI);
				}

				if (mobjOWLLogger.IsStopWhenFullMode)
				{
					m_strUsage = OwlLogger.RM.GetString("StopwhenFull", OwlLogger.CI);
				}
				else
				{
					m_strUsage = OwlLogger.RM.GetString("FIFO", OwlLogger.CI);
				}

				// GetIntervalTime has to run before the four reads below, because it is the call
				// that refreshes the logger's m_strHours, m_strMinutes, m_strSeconds and
				// m_strMilliSeconds.
				mobjOWLLogger.GetIntervalTime();
				m_strHours = mobjOWLLogger.m_strHours;

				m_strMinutes = mobjOWLLogger.m_strMinutes;

				m_strSeconds = mobjOWLLogger.m_strSeconds;

				m_strMilliSeconds = mobjOWLLogger.m_strMilliSeconds;

				m_strSize = mobjOWLLogger.owlMemorySize.ToString();

				m_strStartTime = mobjOWLLogger.StartTimeString;

				m_strEndTime = mobjOWLLogger.EndTimeString;

				m_strFileName = mobjOWLLogger.owlFileName.Trim();

				m_strGraphTitle = mobjOWLLogger.owlTitle.Trim();
				// A blank title becomes a single space, so the merged title cell always has
				// content.
				if (m_strGraphTitle == "")
				{
					m_strGraphTitle = " ";
				}

				// The equation text and unit symbol must be loaded before the range steps below,
				// because GetRangeCalculation formats with strctEquationInfo.DefPrecision.
				m_strEquation = mobjOWLLogger.SetEquation();
				strUnit = mobjOWLLogger.strctEquationInfo.DefSubUnitSymbol;
				// SetRangeLabels picks the header words, GetRangeCalculation fills Mid, Range,
				// High and Low and their strings, and GetMaximumRange stores the highest range
				// index for this logger type on the logger.
				SetRangeLabels();
				GetRangeCalculation();
				GetMaximumRange();
				m_strReadingStored = mobjOWLLogger.owlReadings.ToString();
				m_strReadingNow = mobjOWLLogger.owlRealtimeValue.ToString();
				m_strReadingNow = string.Format("{0}", mobjOWLLogger.m_dblRealTime);
				m_strFlashType = mobjOWLLogger.GetFlashType(mobjOWLLogger.owlFlash);
				// The next reading time is the current time plus owlCounter seconds, shown in the
				// current culture's format.
				m_strNextReadingAt = System.DateTime.Now.AddSeconds(mobjOWLLogger.owlCounter).ToString();

				// Delay Time
				mobjOWLLogger.owlDelay = 0;
				// owlDelay is cleared first. On the constructor's call dteStartTime still has zero
				// ticks, so lngDelayTime becomes the current tick count. The first timer tick then
				// sees owlDelay 0 and shows the current time as the start.
				lngDelayTime = dteStartTime.AddSeconds(mobjOWLLogger.owlDelay).Ticks;
				lngDelayTime = System.DateTime.Now.Ticks + lngDelayTime;
			}
			catch (Exception objExp)
			{
				Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " SetDefaults", objExp.Message);
			}
		}


		/// <summary>
		/// This function is to fetch range value and redisplay the result with the Engineering Unit
		/// </summary>
		private void GetRangeCalculation()
		{
			// GetRangeValues and CalculateRaw must run before the reads below, since they produce
			// owlRangeMid, owlRange and the alarm values. Each string uses the equation's
			// precision: with DefPrecision 2, Mid 12.5 becomes "12.50" and High 30 becomes
			// "30.00".
			mobjOWLLogger.GetRangeValues();
			mobjOWLLogger.CalculateRaw();
			Mid = mobjOWLLogger.owlRangeMid;
			Range = mobjOWLLogger.owlRange;
			High = mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmEng;
			Low = mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmEng;
			RangeIndex = mobjOWLLogger.intRangeIndex;
			m_strMidPoint = Mid.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString());
			m_strRangeFrom = Range.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString());
			m_strHighTrigger = High.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString());
			m_strLowTrigger = Low.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString());
		}

		/// <summary>
		/// This functions sets the labels for the mid point and the range label
		/// </summary>
		private void SetRangeLabels()
		{
			// Trigger labels are the same for every logger type.
			strLblHighTrigger = OwlLogger.RM.GetString("HighTrigger", OwlLogger.CI);
			strLblLowTrigger = OwlLogger.RM.GetString("LowTrigger", OwlLogger.CI);

			// Types TT0701 and TT0702 describe the range as a midpoint with a ± span, and every
			// other type uses Min and Max labels. UpdateControls and AfterCollapse show whichever
			// pair is chosen here.
			if ((mobjOWLLogger.LoggerType == (int)OwlLogger.EnumOWLLoggerType.TT0701) ||
				(mobjOWLLogger.LoggerType == (int)OwlLogger.EnumOWLLoggerType.TT0702))
			{
				strLblMidPoint = OwlLogger.RM.GetString("MidPoint", OwlLogger.CI);
				strLblRange = string.Format("+/-   {0}", OwlLogger.RM.GetString("Range", OwlLogger.CI));
			}
			else
			{
				strLblMidPoint = OwlLogger.RM.GetString("Min", OwlLogger.CI);
				strLblRange = OwlLogger.RM.GetString("Max", OwlLogger.CI);
			}
		}

		/// <summary>
		/// This function computes the time for the sampling
		/// </summary>
		/// <returns></returns>
		private long SetIntervalTime()
		{
			// Turns the row 3 cells into the logger's interval units. Fast mode counts tenths of a
			// second, for example 1 s and 500 ms gives (1 + 0.5) × 10 = 15. Normal mode counts
			// units of 4 seconds, for example 0 h 1 m 8 s gives (60 + 8) / 4 = 17. The timer and
			// the start-time button multiply by 0.1 or 4 to get back to seconds.
			long lngTimeHour = 0;
			long lngTimeMin = 0;
			long lngTimeSec = 0;
			long lngInterval;

			double dblMilliSec;
			int intSecond;
			int intMinute;
			int intHour;
			int intMilliSec;

			if (mobjOWLLogger.IsFastSampleMode)
			{
				// Cells that do not hold a number make Convert.ToInt32 throw. The AfterEdit catch
				// reports it, and owlInterval keeps its old value.
				intSecond = System.Convert.ToInt32(OWLFlexGrid.GetDataDisplay(3, 2).Trim());
				intMilliSec = System.Convert.ToInt32(OWLFlexGrid.GetDataDisplay(3, 3).Trim());

				lngTimeSec = intSecond;

				dblMilliSec = intMilliSec / (double)1000;
				lngInterval = (long)((lngTimeSec + dblMilliSec) * 10);
			}
			else
			{
				intHour = System.Convert.ToInt32(OWLFlexGrid.GetDataDisplay(3, 2).Trim());
				intMinute = System.Convert.ToInt32(OWLFlexGrid.GetDataDisplay(3, 3).Trim());
				intSecond = System.Convert.ToInt32(OWLFlexGrid.GetDataDisplay(3, 4).Trim());

				// Hours count only from 1 upward. Minutes and seconds count only from 1 to 59, so
				// a minute value of 60 or more adds nothing.
				if (intHour >= 1)
				{
					lngTimeHour = intHour * 3600L;
				}

				if ((intMinute >= 1) && (intMinute <= 59))
				{
					lngTimeMin = intMinute * 60L;
				}

				if ((intSecond >= 1) && (intSecond <= 59))
				{
					lngTimeSec = intSecond;
				}
				// Integer division drops any remainder. For example, 9 seconds gives 2, the same
				// as 8 seconds. BeforeEdit only offers multiples of 4 for seconds.
				lngInterval = (lngTimeHour + lngTimeMin + lngTimeSec) / 4;
			}

			return lngInterval;
		}

		/// <summary>
		/// This function reverse the flash type string to flash type values
		/// </summary>
		/// <param name="strFlashType"></param>
		/// <returns></returns>
		private int SetFlashType(string strFlashType)
		{
			// Compares the text against the same localized strings the row 7 combo offers and
			// returns 0 to 6 in that order. OFF and any unmatched text both give 0.
			int intFlashType = 0;

			if (strFlashType == OwlLogger.RM.GetString("OFF", OwlLogger.CI))
			{
				intFlashType = 0;
			}
			else if (strFlashType == OwlLogger.RM.GetString("UntilTripped", OwlLogger.CI))
			{
				intFlashType = 1;
			}
			else if (strFlashType == OwlLogger.RM.GetString("UntilFull", OwlLogger.CI))
			{
				intFlashType = 2;
			}
			else if (strFlashType == OwlLogger.RM.GetString("WhileLogging", OwlLogger.CI))
			{
				intFlashType = 3;
			}
			else if (strFlashType == OwlLogger.RM.GetString("Always", OwlLogger.CI))
			{
				intFlashType = 4;
			}
			else if (strFlashType == OwlLogger.RM.GetString("Alarm", OwlLogger.CI))
			{
				intFlashType = 5;
			}
			else if (strFlashType == OwlLogger.RM.GetString("FailsafeAlarm", OwlLogger.CI))
			{
				intFlashType = 6;
			}

			return intFlashType;
		}

		/// <summary>
		/// This function reverse the equation description to give an equation value
		/// </summary>
		/// <returns></returns>
		private string SetEquation()
		{
			// Returns the first equation list entry whose characters at positions 1 to 3 equal
			// owlEquation's digits. For example, an entry with "105" at those positions matches
			// equation 105. When no entry matches, it returns null.
			int intEquation = mobjOWLLogger.owlEquation;

			for (int intStep = 0; intStep < mobjOWLLogger.owlEquationList.Count; intStep++)
			{
				if (mobjOWLLogger.owlEquationList[intStep].ToString().Substring(1, 3) == intEquation.ToString().Trim())
				{
					return mobjOWLLogger.owlEquationList[intStep].ToString();
				}
			}

			return null;
		}

		/// <summary>
		/// This function gets the equation number in the database
		/// </summary>
		/// <returns></returns>
		private int GetEquation()
		{
			// Reads the shown text of the merged equation cell and lets the logger resolve it to
			// an equation number. AfterEdit treats a result of -1 as no match and blanks the cell.
			string strEquationDesc = OWLFlexGrid.GetDataDisplay(9, 3);
			return mobjOWLLogger.GetEquationNumberFromDesc(strEquationDesc);
		}

		/// <summary>
		/// This function gets the maximum range base on the type of logger user has connected
		/// </summary>
		private void GetMaximumRange()
		{
			// Stores on the logger the highest RNG_INDEX found in tbl_owlrng for the current
			// logger type. It opens its own connection through Preferences and closes it before
			// returning.
			OleDbCommand objCommand = new OleDbCommand();

			objCommand.Connection = Preferences.PrefsSingleton.OpenConnection();

			// The positional ? placeholder is filled by the single parameter added next. OleDb
			// matches parameters by order, not by name.
			objCommand.CommandText = "SELECT MAX(RNG_INDEX) FROM tbl_owlrng WHERE RNG_LOGGER = ?";
			objCommand.Parameters.AddWithValue("@RNG_LOGGER", mobjOWLLogger.LoggerType);
			OleDbDataReader objResult = objCommand.ExecuteReader();

			// MAX returns a single row, so the loop sets owlMaxRange once.
			while (objResult.Read())
			{
				mobjOWLLogger.owlMaxRange = System.Convert.ToInt32(objResult.GetValue(0));
			}

			objCommand.Connection.Close();
			objCommand.Dispose();
		}

		/// <summary>
		/// This function is to get the time at which user want to start the sampling, "Delay Start"
		/// </summary>
		/// <param name="dteStartTime"></param>
		public void GetDelayTime(System.DateTime dteStartTime)
		{
			// Turns a chosen start time into owlDelay, counted in 8-second steps, and shows the
			// start time rounded to those steps. It acts only while the grid selection is row 5,
			// column 3 or 4. It reads RowSel and ColSel, not its argument, to decide, so any other
			// selection makes it do nothing.
			try
			{
				C1.Win.C1FlexGrid.CellRange cellRange1;

				int intRow = OWLFlexGrid.RowSel;
				int intCol = OWLFlexGrid.ColSel;

				OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;

				long lngDelayTicks;

				switch (intRow)
				{
					case 5:
						switch (intCol)
						{
							case 3:
							case 4:
								cellRange1 = OWLFlexGrid.GetCellRange(5, 3, 5, 4);
								// One second is 10,000,000 ticks. For a start 805 s ahead:
								// 8,050,000,000 / 8 = 1,006,250,000, then / 10,000,000 = 100.6,
								// which truncates to owlDelay 100.
								lngDelayTicks = (dteStartTime.Ticks - System.DateTime.Now.Ticks) / 8;
								mobjOWLLogger.owlDelay = (long)(lngDelayTicks / 10000000d);

								// owlDelay is clamped to 0 to 65535, so a past time starts now and
								// the furthest start is 65535 × 8 = 524,280 s ahead.
								if (mobjOWLLogger.owlDelay < 0)
								{
									mobjOWLLogger.owlDelay = 0;
								}

								if (mobjOWLLogger.owlDelay > 65535)
								{
									mobjOWLLogger.owlDelay = 65535;
								}

								
								// The shown start is rebuilt from the clamped delay, so the 805 s
								// example displays as now plus 800 s. lngDelayTime takes the same
								// moment for the timer's countdown.
								dteStartTime = System.DateTime.Now.AddSeconds(mobjOWLLogger.owlDelay * 8);
								cellRange1.Data = dteStartTime.ToString();
								lngDelayTime = dteStartTime.Ticks;

								// BeforeEdit turned the timer off for the start-time edit. Turning
								// it on again resumes the countdown display.
								timerSystemTime.Enabled = true;
								break;
						}
						break;
				}
			}
			catch (Exception objExp)
			{
				Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " GetDelayTime", objExp.Message);
			}
		}

		#endregion

		#region - - - Event Handler - - -

		/// <summary>
		/// Decides per cell whether an edit may start, and sets the column's ComboList for it. A
		/// "|"-separated list gives a drop-down, an empty string gives free text, and "..." gives
		/// an ellipsis button that raises CellButtonClick. Setting e.Cancel refuses the edit. Rows
		/// 3, 5, 7, 9 and 11 have editable cells, and every other row is refused.
		/// </summary>
		private void OWLFlexGrid_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			string strComboList = string.Empty;
			int i = 0;
			try
			{
				if (e.Row == 3)//when it is fixed hour min sec row
				{
					switch (e.Col)
					{
						// The mode drop-down offers the localized Fast and Normal words, which
						// AfterEdit compares against.
						case 1:	// Sample Mode
							OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Light;
							strComboList = string.Format("{0}|{1}", OwlLogger.RM.GetString("Fast", OwlLogger.CI), OwlLogger.RM.GetString("Normal", OwlLogger.CI));
							break;
						// The items are written as "n |", and the grid shows the chosen text with
						// the trailing space, such as "0 ". Fast mode offers 0 to 10 seconds and
						// normal mode 0 to 12 hours.
						case 2: // Seconds (FastMode) or Hours (Normal)
							OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Light;
							if (mobjOWLLogger.IsFastSampleMode)
							{
								strFastMinutes = OWLFlexGrid.GetDataDisplay(e.Row, e.Col);
								i = 0;
								while (i <= 10)
								{
									strComboList = strComboList + string.Format("{0} |", i);
									i++;
								}
							}
							else
							{
								strTempHours = OWLFlexGrid.GetDataDisplay(e.Row, e.Col);
								i = 0;
								while (i <= 12)
								{
									strComboList = strComboList + string.Format("{0} |", i);
									i++;
								}
							}
							break;
						case 3:	// Millisec (FastMode) or Minutes (Normal)
							OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Light;
							if (mobjOWLLogger.IsFastSampleMode)
							{
								// int.Parse accepts the trailing space in "0 " by default. With 0
								// seconds the milliseconds list starts at 200, and with 10 seconds
								// only 0 is offered.
								if (int.Parse((string)OWLFlexGrid[e.Row, 2]) == 0)
								{
									i = 200;
									while (i <= 900)
									{
										strComboList = strComboList + string.Format("{0} |", i);
										i = i + 100;
									}
								}
								else if (int.Parse((string)OWLFlexGrid[e.Row, 2]) == 10)
								{
									strComboList = strComboList + string.Format("{0} |", 0);
								}
								else
								{
									i = 0;
									while (i <= 900)
									{
										strComboList = strComboList + string.Format("{0} |", i);
										i = i + 100;
									}
								}
								strFastMillisec = OWLFlexGrid.GetDataDisplay(e.Row, e.Col);
								i = 200;
								while (i <= 900)
								{
									strComboList = strComboList + string.Format("{0} |", i);
									i = i + 100;
								}
							}
							else
							{
								// Minutes are listed as 0 to 59 with no trailing space, which is
								// why AfterEdit compares the minutes cell against "0" and not "0
								// ".
								strTempMin = OWLFlexGrid.GetDataDisplay(e.Row, e.Col);
								i = 0;
								while (i < 60)
								{
									strComboList = strComboList + string.Format("{0}|", i);
									i++;
								}
							}
							break;
						// Seconds are offered in steps of 4, from 0 to 56. When hours show "0 "
						// and minutes show "0", the list starts at 8 instead, so the interval
						// cannot fall below 8 seconds.
						case 4:
							if (mobjOWLLogger.IsFastSampleMode)
							{
								e.Cancel = true;
							}
							else
							{
								OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Light;
								strTempSecs = OWLFlexGrid.GetDataDisplay(e.Row, e.Col);
								int secondFrom = 0;
								if (OWLFlexGrid.GetDataDisplay(3, 2) == "0 " & OWLFlexGrid.GetDataDisplay(3, 3) == "0")
								{
									secondFrom = 2;
								}
								else
								{
									secondFrom = 0;
								}

								i = secondFrom;
								while (i <= 14)
								{
									strComboList = strComboList + string.Format("{0} |", i * 4);
									i++;
								}
							}
							break;
						// The mode label column and the columns right of the time values are never
						// editable.
						case 0:
						case 5:
						case 6:
						case 7:
							e.Cancel = true;
							break;
					}
					// set combo list
					OWLFlexGrid.Cols[e.Col].ComboList = strComboList;
				}
				else if (e.Row == 5)
				{
					switch (e.Col)
					{
						// Usage can only be changed in normal mode. AfterEdit forces StopwhenFull
						// when fast mode is chosen.
						case 1:	// Usage
							if ((!mobjOWLLogger.IsFastSampleMode))
							{
								OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Light;
								strComboList = string.Format("{0}|{1}", OwlLogger.RM.GetString("StopwhenFull", OwlLogger.CI), OwlLogger.RM.GetString("FIFO", OwlLogger.CI));
								OWLFlexGrid.Cols[e.Col].ComboList = strComboList;
							}
							else
							{
								e.Cancel = true;
							}

							break;
						// Memory size is free text. KeyPressEdit lets only digits and backspace
						// through, and AfterEdit clamps the result.
						case 2:	// Size
							OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Light;
							OWLFlexGrid.Cols[e.Col].ComboList = "";
							break;
						// The start time gets an ellipsis button. The timer is stopped so its
						// ticks do not overwrite the cell while the date dialog is open, and
						// LeaveCell or GetDelayTime turns it back on.
						case 3:
						case 4:
							OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Light;
							timerSystemTime.Enabled = false;
							OWLFlexGrid.Cols[e.Col].ComboList = "...";
							break;
						case 0:
						case 5:
						case 6:
						case 7:
							e.Cancel = true;
							break;
					}
				}
				else if (e.Row == 9)
				{
					// The title is free text, limited to 35 characters by ChangeEdit. intFileLen
					// records the length of the title before editing.
					if ((e.Col == 1) || (e.Col == 2))
					{
						OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Light;
						intFileLen = OWLFlexGrid.GetDataDisplay(e.Row, 1).Length;
						OWLFlexGrid.Cols[e.Col].ComboList = "";
					}
					else if ((e.Col == 3) || (e.Col == 4))
					{
						// The equation drop-down lists every entry of owlEquationList, separated
						// by "|", in list order.
						OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Light;
						for (int a = 0; a < mobjOWLLogger.owlEquationList.Count; a++)
						{
							strComboList = strComboList + mobjOWLLogger.owlEquationList[a] + "|";
						}
						OWLFlexGrid.Cols[e.Col].ComboList = strComboList;
					}

					else if ((e.Col == 5) || (e.Col == 6) || (e.Col == 7))
					{
						// Midpoint and range use an ellipsis button that opens the range dialog,
						// except for TT0705, where the edit is refused.
						if (mobjOWLLogger.LoggerType == (int)OwlLogger.EnumOWLLoggerType.TT0705) //TT0705 cannot change range
						{
							e.Cancel = true;
						}
						else
						{
							OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Light;
							OWLFlexGrid.Cols[e.Col].ComboList = "...";
						}
					}

					else
					{
						e.Cancel = true;
					}
				}
				else if (e.Row == 7)
				{
					// The five basic flash types are always offered. The first item in the list
					// matches SetFlashType's value 0.
					if (e.Col == 1)
					{
						OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Light;
						strComboList = string.Format("{0}|{1}|{2}|{3}|{4}|",
						OwlLogger.RM.GetString("OFF", OwlLogger.CI),
						OwlLogger.RM.GetString("UntilTripped", OwlLogger.CI),
						OwlLogger.RM.GetString("UntilFull", OwlLogger.CI),
						OwlLogger.RM.GetString("WhileLogging", OwlLogger.CI),
						OwlLogger.RM.GetString("Always", OwlLogger.CI));

						// The two alarm flash types are added only for serial numbers of 10525 or
						// more. Their text matches SetFlashType's values 5 and 6.
						if (mobjOWLLogger.owlSerialN >= 10525)
						{
							strComboList = strComboList + string.Format("{0}|{1}", OwlLogger.RM.GetString("Alarm", OwlLogger.CI), OwlLogger.RM.GetString("FailsafeAlarm", OwlLogger.CI));
						}

						OWLFlexGrid.Cols[e.Col].ComboList = strComboList;
					}
					else if (e.Col == 2 || e.Col == 3)
					{
						OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Light;
						OWLFlexGrid.Cols[e.Col].ComboList = "...";
					}
					else
					{
						e.Cancel = true;
					}
				}
				else if (e.Row == 11)
				{
					// Calibration cells are free text. The row's double data type makes the grid
					// convert the entry, and AfterEdit checks its range.
					if (e.Col == 1)
					{
						OWLFlexGrid.Cols[e.Col].ComboList = "";
					}
					else if (e.Col == 2)
					{
						OWLFlexGrid.Cols[e.Col].ComboList = "";
					}
				}
				else
				{
					e.Cancel = true;
				}
			}
			catch (Exception objExp)
			{
				Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " OWLFlexGrid_BeforeEdit", objExp.Message);
			}
		}

		/// <summary>
		/// Applies a finished edit to the logger, case by case. It clamps time values to the
		/// allowed intervals, keeps mode, usage, stop-when-full and flash consistent, and
		/// recomputes owlInterval from the grid after every row 3 change. It also refreshes cells
		/// that depend on the edit and sets IsDirty for every case except the calibration row.
		/// Exceptions are reported with PromptMsg and not rethrown.
		/// </summary>
		private void OWLFlexGrid_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				C1.Win.C1FlexGrid.CellRange cellRange1;
				string strTemp;
				int intFirstArrow;
				string tempString;
				char[] c;
				long intFlashRange;
				string tempGraph;
				int i;

				switch (e.Row)
				{
					case 3:
						switch (e.Col)
						{
							// Usage in row 5 is updated alongside the mode, because fast mode only
							// allows StopwhenFull.
							case 1:	//sampling Mode
								cellRange1 = OWLFlexGrid.GetCellRange(5, 1);

								if (OWLFlexGrid.GetDataDisplay(e.Row, e.Col) == OwlLogger.RM.GetString("Fast", OwlLogger.CI))
								{
									mobjOWLLogger.IsDirty = true;
									cellRange1.Data = OwlLogger.RM.GetString("StopwhenFull", OwlLogger.CI);
									mobjOWLLogger.IsFastSampleMode = true;

									cellRange1.Style = this.NoBorderCellStyle;

									// Fast mode sets owlFastRead to 3 when owlHardware is 7 and to
									// 255 otherwise. It also sets owlStopWhenFull to 255 and
									// switches flash off, both in the logger and in the flash
									// cell.
									if (mobjOWLLogger.owlHardware == 7)
									{
										mobjOWLLogger.owlFastRead = 3;
									}
									else
									{
										mobjOWLLogger.owlFastRead = 255;
									}
									mobjOWLLogger.owlStopWhenFull = 255;

									mobjOWLLogger.owlFlash = 0;
									cellRange1 = OWLFlexGrid.GetCellRange(7, 1);
									cellRange1.Data = OwlLogger.RM.GetString("OFF", OwlLogger.CI);
								}
								else if (OWLFlexGrid.GetDataDisplay(e.Row, e.Col) == OwlLogger.RM.GetString("Normal", OwlLogger.CI))
								{
									mobjOWLLogger.IsDirty = true;
									cellRange1.Style = this.BorderCellStyle;

									// Normal mode always comes back with stop-when-full on,
									// owlFastRead 0 and owlStopWhenFull 1.
									mobjOWLLogger.IsFastSampleMode = false;
									mobjOWLLogger.IsStopWhenFullMode = true;
									mobjOWLLogger.owlFastRead = 0;

									if (mobjOWLLogger.IsStopWhenFullMode)
									{
										mobjOWLLogger.owlStopWhenFull = 1;
									}
									else
									{
										mobjOWLLogger.owlStopWhenFull = 0;
									}
								}
								// Refreshes the logger's interval strings for the new mode before
								// they are copied and written into row 3.
								mobjOWLLogger.GetIntervalTime();

								m_strHours = mobjOWLLogger.m_strHours;

								m_strMinutes = mobjOWLLogger.m_strMinutes;

								m_strSeconds = mobjOWLLogger.m_strSeconds;

								m_strMilliSeconds = mobjOWLLogger.m_strMilliSeconds;

								// Relabels row 2 and rewrites row 3 for fast mode, turning missing
								// values into "0". The blanked span after the milliseconds loses
								// its border.
								if (mobjOWLLogger.IsFastSampleMode)
								{
									mobjOWLLogger.IsDirty = true;

									cellRange1 = OWLFlexGrid.GetCellRange(2, 2, 2, 2);
									cellRange1.Data = OwlLogger.RM.GetString("Seconds", OwlLogger.CI);
									cellRange1 = OWLFlexGrid.GetCellRange(2, 3, 2, 3);
									cellRange1.Data = OwlLogger.RM.GetString("MilliSeconds", OwlLogger.CI);
									cellRange1 = OWLFlexGrid.GetCellRange(2, 4, 2, 7);
									cellRange1.Data = string.Empty;

									if (m_strSeconds == null)
									{
										m_strSeconds = "0";
									}
									cellRange1 = OWLFlexGrid.GetCellRange(3, 2, 3, 2);
									cellRange1.Data = string.Format("{0} ", m_strSeconds);

									if (m_strMilliSeconds == null)
									{
										m_strMilliSeconds = "0";
									}
									cellRange1 = OWLFlexGrid.GetCellRange(3, 3, 3, 3);
									// Ten seconds allows no extra milliseconds, matching the
									// BeforeEdit list that offers only 0 in that case.
									if (m_strSeconds == "10")
									{
										m_strMilliSeconds = "0";
									}
									cellRange1.Data = m_strMilliSeconds;

									cellRange1 = OWLFlexGrid.GetCellRange(3, 4, 3, 7);
									cellRange1.Data = string.Empty;


									cellRange1.Style = NoBorderCellStyle;
								}
								else
								{
									mobjOWLLogger.IsDirty = true;
									cellRange1 = OWLFlexGrid.GetCellRange(2, 2);
									cellRange1.Data = OwlLogger.RM.GetString("Hours", OwlLogger.CI);
									OWLFlexGrid[2, 3] = OwlLogger.RM.GetString("Minutes", OwlLogger.CI);
									OWLFlexGrid[2, 4] = OwlLogger.RM.GetString("Seconds", OwlLogger.CI);
									cellRange1 = OWLFlexGrid.GetCellRange(2, 5, 2, 7);
									cellRange1.Data = string.Empty;

									if (m_strHours == null)
									{
										m_strHours = "0";
									}
									cellRange1 = OWLFlexGrid.GetCellRange(3, 2, 3, 2);
									cellRange1.Data = string.Format("{0} ", m_strHours);
									cellRange1.Style = this.BorderCellStyle;

									if (m_strMinutes == null)
									{
										m_strMinutes = "0";
									}
									cellRange1 = OWLFlexGrid.GetCellRange(3, 3, 3, 3);
									cellRange1.Data = m_strMinutes;
									cellRange1.Style = this.BorderCellStyle;

									if (m_strSeconds == null)
									{
										m_strSeconds = "0";
									}
									cellRange1 = OWLFlexGrid.GetCellRange(3, 4, 3, 4);
									cellRange1.Data = string.Format("{0} ", m_strSeconds);
									cellRange1.Style = this.BorderCellStyle;
								}

								// The interval is recomputed from what row 3 now shows, so the new
								// mode's cells must be written before this call.
								mobjOWLLogger.owlInterval = SetIntervalTime();
								break;
							case 2:	//Hours for Normal, Seconds for FastMode
								// For normal-mode hours, 0 h 0 m with 0 or 4 seconds becomes 8
								// seconds, matching the 8-second minimum in BeforeEdit.
								if (!mobjOWLLogger.IsFastSampleMode)
								{
									mobjOWLLogger.IsDirty = true;

									// condition to make min = 1 sec when hour & min = 0, hour = 0 only min&sec = 0
									// and to make sec = 4 sec when hour &min = 0, hour = 0 min = 1 sec = 0
									if (OWLFlexGrid.GetDataDisplay(3, 2) == "0 ")
									{
										if (OWLFlexGrid.GetDataDisplay(3, 3) == "0" & OWLFlexGrid.GetDataDisplay(3, 4) == "0 ")
										{
											OWLFlexGrid[3, 4] = "8 ";
										}

										if (OWLFlexGrid.GetDataDisplay(3, 3) == "0" & OWLFlexGrid.GetDataDisplay(3, 4) == "4 ")
										{
											OWLFlexGrid[3, 4] = "8 ";
										}
									}//capability minutes = 0, hour = 12
									else if (OWLFlexGrid.GetDataDisplay(3, 2) == "12 ")
									{
										// Twelve hours is the most allowed, so choosing 12 clears
										// minutes and seconds. That gives 43,200 s and an interval
										// of 10,800.
										OWLFlexGrid[3, 3] = "0"; //mins = 0	
										OWLFlexGrid[3, 4] = "0 "; //secs = 0

									}
								}
								else
								{
									// In fast mode, 0 seconds with milliseconds of 0 or blank
									// becomes 200 ms, and 10 seconds forces 0 ms. That keeps the
									// fast interval between 0.2 s and 10 s.
									mobjOWLLogger.IsDirty = true;
									if (OWLFlexGrid.GetDataDisplay(3, 2) == "0 ")
									{
										if (OWLFlexGrid.GetDataDisplay(3, 3) == "0" || OWLFlexGrid.GetDataDisplay(3, 3) == "")
										{
											OWLFlexGrid[3, 3] = "200";
										}
									}
									else if (OWLFlexGrid.GetDataDisplay(3, 2) == "10 ")
									{
										OWLFlexGrid[3, 3] = "0";
									}
								}

								mobjOWLLogger.owlInterval = SetIntervalTime();
								break;
							case 3:
								if (mobjOWLLogger.IsFastSampleMode)//minutes for FastMode
								{
									strTemp = "0";
									intFirstArrow = 0;
									mobjOWLLogger.IsDirty = true;
									if (OWLFlexGrid.GetDataDisplay(3, 3) == "")
									{
										OWLFlexGrid[e.Row, 3] = "200";
									}

									strTemp = OWLFlexGrid.GetDataDisplay(3, 3);
									// Text that is not a number throws here. The catch reports it,
									// and the old interval stays in place.
									intFirstArrow = System.Convert.ToInt32(strTemp.Trim());

									if (strTemp == string.Empty)
									{
										intFirstArrow = 200;
									}

									// With 0 seconds, milliseconds below 200 are raised to 200.
									// With 10 seconds, milliseconds become 0, and the cleaned
									// value is written back as plain digits.
									if (OWLFlexGrid.GetDataDisplay(3, 2) == "0 ")
									{
										if (intFirstArrow < 200)
										{
											intFirstArrow = 200;
										}
									}
									else if (OWLFlexGrid.GetDataDisplay(3, 2) == "10 ")
									{
										intFirstArrow = 0;
									}

									OWLFlexGrid[3, 3] = string.Format("{0}", intFirstArrow);
								}
								else //hour or minute depends
								{
									// Setting minutes to 0 in normal mode with 0 hours and 0 or 4
									// seconds raises seconds to 8.
									if (OWLFlexGrid.GetDataDisplay(3, 3) == "0")
									{
										mobjOWLLogger.IsDirty = true;

										if (OWLFlexGrid.GetDataDisplay(3, 2) == "0 " & OWLFlexGrid.GetDataDisplay(3, 4) == "0 ")
										{
											OWLFlexGrid[3, 4] = "8 ";
										}
										else if (OWLFlexGrid.GetDataDisplay(3, 2) == "0 " & OWLFlexGrid.GetDataDisplay(3, 4) == "4 ")
										{
											OWLFlexGrid[3, 4] = "8 ";
										}
									}
								}

								// At 12 hours the minutes cell is reset to 0 whatever was chosen.
								if (OWLFlexGrid.GetDataDisplay(3, 2) == "12 ")
								{
									OWLFlexGrid[3, 3] = "0"; //mins = 0	
								}

								mobjOWLLogger.owlInterval = SetIntervalTime();
								break;
							case 4:
								mobjOWLLogger.IsDirty = true;
								if (!mobjOWLLogger.IsFastSampleMode)
								{
									if (OWLFlexGrid.GetDataDisplay(3, 4) == string.Empty)
									{
										// A blank seconds cell is refilled from the cached
										// m_strSeconds before the checks below.
										OWLFlexGrid[3, 4] = m_strSeconds;
									}

									// All three parts at zero becomes 8 seconds, and 12 hours
									// resets seconds to zero, with the same limits as the hours
									// and minutes cases.
									if (OWLFlexGrid.GetDataDisplay(3, 4) == "0 " && OWLFlexGrid.GetDataDisplay(3, 2) == "0 " & OWLFlexGrid.GetDataDisplay(3, 3) == "0")
									{
										OWLFlexGrid[3, 4] = "8 ";
									}

									if (OWLFlexGrid.GetDataDisplay(3, 2) == "12 ")
									{
										OWLFlexGrid[3, 4] = "0 ";
									}
								}

								mobjOWLLogger.owlInterval = SetIntervalTime();
								mobjOWLLogger.IsDirty = true;
								break;
						}

						mobjOWLLogger.IsDirty = true;
						break;
					case 5:
						switch (e.Col)
						{
							// StopwhenFull sets owlStopWhenFull to 255 when owlFastRead is 255 and
							// to 1 otherwise, and FIFO sets it to 0. Text that matches neither
							// changes nothing.
							case 1:	//Sampling Usage
								if (OWLFlexGrid.GetDataDisplay(e.Row, e.Col) == OwlLogger.RM.GetString("StopwhenFull", OwlLogger.CI))
								{
									mobjOWLLogger.IsDirty = true;
									if (mobjOWLLogger.owlFastRead == 255)
									{
										mobjOWLLogger.owlStopWhenFull = 255;
									}
									else
									{
										mobjOWLLogger.owlStopWhenFull = 1;
									}
									mobjOWLLogger.IsStopWhenFullMode = true;
								}
								else if (OWLFlexGrid.GetDataDisplay(e.Row, e.Col) == OwlLogger.RM.GetString("FIFO", OwlLogger.CI))
								{
									mobjOWLLogger.IsDirty = true;
									mobjOWLLogger.IsStopWhenFullMode = false;
									mobjOWLLogger.owlStopWhenFull = 0;
								}
								break;
							// The size is rebuilt from the cell text and written back to both the
							// cell and owlMemorySize.
							case 2:	//Sampling Size
								cellRange1 = OWLFlexGrid.GetCellRange(5, 2, 5, 2);

								tempString = OWLFlexGrid.GetDataDisplay(e.Row, 2);
								mobjOWLLogger.IsDirty = true;

								// An empty cell falls back to lTempMemory, the size shown when the
								// row was entered.
								if (tempString == string.Empty)
								{
									tempString = lTempMemory.ToString();
								}
								else
								{
									c = tempString.ToCharArray();
									foreach (char ch in c)
									{
										// The two ranges are the ASCII upper-case and lower-case
										// letters, so any letter makes the size fall back to
										// lTempMemory.
										if (((ch > '@') && (ch < '[')) || ((ch > '`') && (ch < '{')))
										{
											tempString = lTempMemory.ToString();
											break;
										}
									}

									// The size is clamped to 255 to 32767. For example, "100"
									// becomes 255 and "40000" becomes 32767. Text with other
									// non-digit characters makes Convert.ToInt64 throw, and the
									// catch reports it.
									intFlashRange = System.Convert.ToInt64(tempString.Trim());
									if (intFlashRange < 255)
									{
										tempString = string.Format("{0}", 255);
									}
									else if (intFlashRange > 32767)
									{
										tempString = string.Format("{0}", 32767);
									}
								}

								cellRange1.Data = tempString;
								mobjOWLLogger.owlMemorySize = System.Convert.ToInt64(tempString.Trim());
								break;
						}
						break;
					// An edit anywhere in row 7 re-reads the flash type from column 1. In fast
					// mode it is forced back to OFF, or 0.
					case 7:
						cellRange1 = OWLFlexGrid.GetCellRange(7, 1);

						if (mobjOWLLogger.IsFastSampleMode)
						{
							mobjOWLLogger.IsDirty = true;
							cellRange1.Data = OwlLogger.RM.GetString("OFF", OwlLogger.CI);
							mobjOWLLogger.owlFlash = 0;
						}
						else
						{
							mobjOWLLogger.IsDirty = true;
							mobjOWLLogger.owlFlash = SetFlashType(OWLFlexGrid.GetDataDisplay(7, 1));
						}
						break;
					case 9:
						// The title is trimmed, blank becomes a single space, and it is cut to 35
						// characters, which is also the limit ChangeEdit sets on the editor.
						if ((e.Col == 1) || (e.Col == 2))
						{
							mobjOWLLogger.IsDirty = true;
							tempGraph = OWLFlexGrid.GetDataDisplay(e.Row, e.Col).Trim();
							cellRange1 = OWLFlexGrid.GetCellRange(9, 1, 9, 2);

							if (tempGraph.Length == 0)
							{
								tempGraph = " ";
							}

							if (tempGraph.Length > 35)
							{
								tempGraph = tempGraph.Remove(35, tempGraph.Length - 35);
							}

							// Checking for non standard ASCII char
							for (i = 0; i < tempGraph.Length; i++)
							{
								// Any character above 127 restores the logger's stored title in
								// the cell and returns, so nothing is saved.
								if (tempGraph[i] > 127)
								{
									tempGraph = mobjOWLLogger.owlTitle;
									cellRange1.Data = tempGraph;
									return;
								}
							}

							cellRange1.Data = tempGraph;
							// The stored title is padded with spaces to exactly 35 characters, for
							// example "Tank" becomes "Tank" plus 31 spaces.
							mobjOWLLogger.owlTitle = tempGraph.PadRight(35);
						}
						else if ((e.Col == 3) || (e.Col == 4))
						{
							// The channel's equation is read before and after owlEquation is set
							// from the cell. ChangeEquation runs only when the two differ, with
							// the old and new equations passed in the event args.
							mobjOWLLogger.IsDirty = true;

							LoggerEquationChangedArgs eArgs = new LoggerEquationChangedArgs();

							eArgs.Channel = 0;
							eArgs.OldEquation = this.mobjOWLLogger.Channels[0].Equation;
							eArgs.LoggerName = this.mobjOWLLogger.LoggerName;

							mobjOWLLogger.owlEquation = GetEquation();

							eArgs.NewEquation = this.mobjOWLLogger.Channels[0].Equation;

							if (eArgs.NewEquation != eArgs.OldEquation)
							{
								this.mobjOWLLogger.ChangeEquation(BaseLoggerFileFrameKey.NewOWLChannel, eArgs, true);
							}

							if (mobjOWLLogger.owlEquation == -1)
							{
								cellRange1 = OWLFlexGrid.GetCellRange(9, 3, 9, 4);
								cellRange1.Data = " ";
							}

							// After the equation changes, the details are reloaded first, so the
							// range lookup and range calculation below use the new unit and
							// precision.
							mobjOWLLogger.GetEquationDetailsFromDB();
							GetMaximumRange();
							GetRangeCalculation();
							strTemp = string.Empty;
							strTemp = mobjOWLLogger.strctEquationInfo.DefSubUnitSymbol;
							strUnit = mobjOWLLogger.strctEquationInfo.DefSubUnitSymbol;

							// The midpoint, range and both triggers are refreshed with the new
							// unit, following the same OFF rules as UpdateControls.
							cellRange1 = OWLFlexGrid.GetCellRange(9, 5);
							cellRange1.Data = string.Format("{0} {1} ", m_strMidPoint, strTemp);

							cellRange1 = OWLFlexGrid.GetCellRange(9, 6, 9, 7);

							cellRange1.Data = string.Format("{0} {1}", m_strRangeFrom, strTemp);

							cellRange1 = OWLFlexGrid.GetCellRange(7, 2);

							if (!mobjOWLLogger.Channels[0].ChannelAlarm.IsEngRawInversed)
							{
								if (mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw >= 248)
								{
									cellRange1.Data = string.Format(" {0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
								}
								else
								{
									cellRange1.Data = string.Format("{0} {1} ", m_strHighTrigger, strTemp);
								}
							}
							else
							{
								if (mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw == 0)
								{
									cellRange1.Data = string.Format(" {0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
								}
								else
								{
									cellRange1.Data = string.Format("{0} {1} ", m_strHighTrigger, strTemp);
								}
							}

							cellRange1 = OWLFlexGrid.GetCellRange(7, 3);

							if (!mobjOWLLogger.Channels[0].ChannelAlarm.IsEngRawInversed)
							{
								if (mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw == 0)
								{
									cellRange1.Data = string.Format("{0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
								}
								else
								{
									cellRange1.Data = string.Format("{0} {1}", m_strLowTrigger, strTemp);
								}
							}
							else
							{
								if (mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw >= 248)
								{
									cellRange1.Data = string.Format("{0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
								}
								else
								{
									cellRange1.Data = string.Format("{0} {1}", m_strLowTrigger, strTemp);
								}
							}
						}
						break;
					// Calibration values must lie within −5 to 5. A value outside reverts the cell
					// to the channel's current value, and a value inside is stored on channel 0
					// and shown back.
					case 11:
						if (e.Col == 1)
						{
							cellRange1 = OWLFlexGrid.GetCellRange(e.Row, e.Col);
							double dblCalLow = (double)cellRange1.Data;

							if ((dblCalLow < -5) || (dblCalLow > 5))
							{
								cellRange1.Data = mobjOWLLogger.Channels[0].CalibrationLow;
							}
							else
							{
								mobjOWLLogger.Channels[0].CalibrationLow = (double)cellRange1.Data;
								cellRange1.Data = mobjOWLLogger.Channels[0].CalibrationLow;
							}

						}
						else if (e.Col == 2)
						{
							cellRange1 = OWLFlexGrid.GetCellRange(e.Row, e.Col);
							double dblCalMid = (double)cellRange1.Data;

							if ((dblCalMid < -5) || (dblCalMid > 5))
							{
								cellRange1.Data = mobjOWLLogger.Channels[0].CalibrationMid;
							}
							else
							{
								mobjOWLLogger.Channels[0].CalibrationMid = (double)cellRange1.Data;
								cellRange1.Data = mobjOWLLogger.Channels[0].CalibrationMid;
							}
						}

						break;
				}
			}
			catch (Exception objExp)
			{
				Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " OWLFlexGrid_AfterEdit", objExp.Message);
			}
		}

		/// <summary>
		/// Handles ellipsis buttons. Row 5 column 3 opens the date dialog, row 7 the trigger
		/// dialog, and row 9 columns 5 to 7 the range dialog. All three dialogs are created on each
		/// click and get this control and the logger. Only the one matching the clicked cell is
		/// shown. On OK the affected cells are refreshed and IsDirty is set.
		/// </summary>
		private void OWLFlexGrid_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				frmDTPK objDTPK = new frmDTPK(this, mobjOWLLogger);
				frmRange objRange = new frmRange(this, mobjOWLLogger);
				frmTrigger objTrigger = new frmTrigger(this, mobjOWLLogger);

				C1.Win.C1FlexGrid.CellRange cellRange1;
				double dblTemp;
				System.DateTime dteTemp;

				if (e.Row == 5)
				{
					switch (e.Col)
					{
						case 3:
							// The current start text is placed in StartTimeString before the
							// dialog opens, and that property is what is written back into the
							// cell after OK.
							StartTimeString = OWLFlexGrid.GetDataDisplay(5, 3);

							if (objDTPK.ShowDialog() == DialogResult.OK)
							{
								OWLFlexGrid.Rows[5].AllowMerging = true;

								cellRange1 = OWLFlexGrid.GetCellRange(5, 3, 5, 4);

								// The factor turns owlInterval units back into seconds: 0.1 in
								// fast mode and 4 in normal mode, the same factors the timer uses.
								if (mobjOWLLogger.IsFastSampleMode)
								{
									dblTemp = 0.1; //normal sampling rate 
								}
								else
								{
									dblTemp = 4; //normal sampling rate
								}

								cellRange1.Data = this.StartTimeString;
								dteTemp = objDTPK.GetTime();

								mobjOWLLogger.bStartTimeSet = true;
								mobjOWLLogger.dteDelayStartTime = dteTemp;
								// GetDelayTime acts only while row 5, column 3 or 4 is selected,
								// which is the case after this button click.
								GetDelayTime(dteTemp);

								// For example, size 1000 and interval 17 in normal mode gives 1000
								// × 17 × 4 = 68,000 s after the chosen start. In fast mode, size
								// 1000 and interval 15 gives 1,500 s.
								dblTemp = mobjOWLLogger.owlMemorySize * mobjOWLLogger.owlInterval * dblTemp;

								cellRange1 = OWLFlexGrid.GetCellRange(5, 5, 5, 7);
								cellRange1.Data = dteTemp.AddSeconds(dblTemp).ToString();

								mobjOWLLogger.IsDirty = true;
							}
							break;
					}
				}
				else if (e.Row == 7)
				{
					if (objTrigger.ShowDialog() == DialogResult.OK)
					{
						mobjOWLLogger.IsDirty = true;
						cellRange1 = OWLFlexGrid.GetCellRange(7, 2);

						cellRange1 = OWLFlexGrid.GetCellRange(7, 2);

						if (!mobjOWLLogger.Channels[0].ChannelAlarm.IsEngRawInversed)
						{
							if (mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw >= 248)
							{
								cellRange1.Data = string.Format(" {0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
							}
							else
							{
								// The trigger cells are rebuilt from the High and Low fields with
								// the equation's precision and unit, following the same OFF rules
								// as UpdateControls.
								cellRange1.Data = string.Format("{0} {1} ", High.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);
							}
						}
						else
						{
							if (mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw == 0)
							{
								cellRange1.Data = string.Format(" {0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
							}
							else
							{
								cellRange1.Data = string.Format("{0} {1} ", High.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);
							}
						}

						cellRange1.Style = this.BorderCellStyle;

						cellRange1 = OWLFlexGrid.GetCellRange(7, 3);

						if (!mobjOWLLogger.Channels[0].ChannelAlarm.IsEngRawInversed)
						{
							if (mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw == 0)
							{
								cellRange1.Data = string.Format("{0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
							}
							else
							{
								cellRange1.Data = string.Format("{0} {1}", Low.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);
							}
						}
						else
						{
							if (mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw >= 248)
							{
								cellRange1.Data = string.Format("{0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
							}
							else
							{
								cellRange1.Data = string.Format("{0} {1}", Low.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);
							}
						}

						cellRange1.Style = this.BorderCellStyle;

					}
				}
				else if (e.Row == 9)
				{
					if ((e.Col == 5) || (e.Col == 6) || (e.Col == 7))
					{
						// Before the range dialog opens, the range index and the range, high and
						// low strings are reloaded into the public properties, and the dialog gets
						// the current Mid and Range.
						mobjOWLLogger.GetRangeValues();
						RangeIndex = mobjOWLLogger.intRangeIndex;
						RangeFrom = m_strRangeFrom;
						HighTrigger = m_strHighTrigger;
						LowTrigger = m_strLowTrigger;

						objRange.MidPoint = Mid;
						objRange.Range = Range;

						if (objRange.ShowDialog() == DialogResult.OK)
						{
							mobjOWLLogger.IsDirty = true;
							cellRange1 = OWLFlexGrid.GetCellRange(9, 5);

							// An empty RangeFrom after OK leaves every cell as it was.
							if (RangeFrom == string.Empty)
							{
								return;
							}
							cellRange1.Data = string.Format("{0} {1} ", Mid.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);

							cellRange1 = OWLFlexGrid.GetCellRange(9, 6, 9, 7);
							cellRange1.Data = string.Format("{0} {1}", Range.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);

							cellRange1 = OWLFlexGrid.GetCellRange(7, 2);

							if (!mobjOWLLogger.Channels[0].ChannelAlarm.IsEngRawInversed)
							{
								if (mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw >= 248)
								{
									cellRange1.Data = string.Format(" {0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
								}
								else
								{
									cellRange1.Data = string.Format("{0} {1} ", High.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);
								}
							}
							else
							{
								if (mobjOWLLogger.Channels[0].ChannelAlarm.HighAlarmRaw == 0)
								{
									cellRange1.Data = string.Format(" {0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
								}
								else
								{
									cellRange1.Data = string.Format("{0} {1} ", High.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);
								}
							}

							cellRange1 = OWLFlexGrid.GetCellRange(7, 3);

							if (!mobjOWLLogger.Channels[0].ChannelAlarm.IsEngRawInversed)
							{
								if (mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw == 0)
								{
									cellRange1.Data = string.Format("{0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
								}
								else
								{
									cellRange1.Data = string.Format("{0} {1}", Low.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);
								}
							}
							else
							{
								if (mobjOWLLogger.Channels[0].ChannelAlarm.LowAlarmRaw >= 248)
								{
									cellRange1.Data = string.Format("{0}", OwlLogger.RM.GetString("OFF", OwlLogger.CI));
								}
								else
								{
									cellRange1.Data = string.Format("{0} {1}", Low.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()), strUnit);
								}
							}
						}
					}
				}
			}
			catch (Exception objExp)
			{
				Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " OWLFlexGrid_CellButtonClick", objExp.Message);
			}
		}

		/// <summary>
		/// When a section node opens, its header labels are restored; when it closes, they are
		/// blanked. It then recomputes the setup window size from the visible rows. Row 10 shows
		/// Low and Mid only while expanded.
		/// </summary>
		private void OWLFlexGrid_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			C1.Win.C1FlexGrid.CellRange cellRange;
			// The node's Collapsed state after the change decides whether labels are blanked or
			// restored.
			bool bln = OWLFlexGrid.Rows[e.Row].Node.Collapsed;
			string s1, s2;

			switch (e.Row)
			{
				// Collapsing or expanding the root keeps row 1 hidden and empty.
				case 0:
					// Hide row 1 and data
					OWLFlexGrid.Rows[1].Visible = false;
					cellRange = OWLFlexGrid.GetCellRange(1, 3, 1, 7);
					cellRange.Data = string.Empty;
					break;
				case 2:
					OWLFlexGrid.Rows[2].AllowMerging = true;
					if (bln)
					{
						cellRange = OWLFlexGrid.GetCellRange(2, 1, 2, 7);
						cellRange.Data = string.Empty;
					}
					else
					{
						cellRange = OWLFlexGrid.GetCellRange(2, 1);
						cellRange.Data = OwlLogger.RM.GetString("Mode", OwlLogger.CI);
						if (mobjOWLLogger.IsFastSampleMode)
						{
							cellRange = OWLFlexGrid.GetCellRange(2, 2);
							cellRange.Data = OwlLogger.RM.GetString("Seconds", OwlLogger.CI);
							cellRange = OWLFlexGrid.GetCellRange(2, 3);
							cellRange.Data = OwlLogger.RM.GetString("MilliSeconds", OwlLogger.CI);
							cellRange = OWLFlexGrid.GetCellRange(2, 4, 2, 7);
							cellRange.Data = string.Empty;
						}
						else
						{
							cellRange = OWLFlexGrid.GetCellRange(2, 2);
							cellRange.Data = OwlLogger.RM.GetString("Hours", OwlLogger.CI);
							cellRange = OWLFlexGrid.GetCellRange(2, 3);
							cellRange.Data = OwlLogger.RM.GetString("Minutes", OwlLogger.CI);
							OWLFlexGrid[2, 4] = OwlLogger.RM.GetString("Seconds", OwlLogger.CI);
							cellRange = OWLFlexGrid.GetCellRange(2, 5, 2, 7);
							cellRange.Data = string.Empty;
						}
					}
					break;
				case 4:
					OWLFlexGrid.Rows[4].AllowMerging = true;
					if (bln)
					{
						cellRange = OWLFlexGrid.GetCellRange(4, 1, 4, 7);
						cellRange.Data = string.Empty;
					}
					else
					{
						cellRange = OWLFlexGrid.GetCellRange(4, 1);
						cellRange.Data = OwlLogger.RM.GetString("Usage", OwlLogger.CI);
						cellRange = OWLFlexGrid.GetCellRange(4, 2);
						cellRange.Data = OwlLogger.RM.GetString("Size", OwlLogger.CI);
						cellRange = OWLFlexGrid.GetCellRange(4, 3);
						cellRange.Data = OwlLogger.RM.GetString("StartTime", OwlLogger.CI);
						cellRange = OWLFlexGrid.GetCellRange(4, 5, 4, 7);
						cellRange.Data = OwlLogger.RM.GetString("EndTime", OwlLogger.CI);
					}
					break;
				case 6:
					OWLFlexGrid.Rows[6].AllowMerging = true;
					if (bln)
					{
						cellRange = OWLFlexGrid.GetCellRange(6, 1, 6, 7);
						cellRange.Data = string.Empty;
					}
					else
					{
						cellRange = OWLFlexGrid.GetCellRange(6, 1);
						cellRange.Data = OwlLogger.RM.GetString("Type", OwlLogger.CI);
						cellRange = OWLFlexGrid.GetCellRange(6, 2);
						cellRange.Data = strLblHighTrigger;
						cellRange = OWLFlexGrid.GetCellRange(6, 3);
						cellRange.Data = strLblLowTrigger;
					}
					break;
				case 8:
					OWLFlexGrid.Rows[8].AllowMerging = true;
					if (bln)
					{
						cellRange = OWLFlexGrid.GetCellRange(8, 1, 8, 7);
						cellRange.Data = string.Empty;
					}
					else
					{
						cellRange = OWLFlexGrid.GetCellRange(8, 1, 8, 2);
						cellRange.Data = OwlLogger.RM.GetString("ChannelDescription", OwlLogger.CI);

						cellRange = OWLFlexGrid.GetCellRange(8, 3, 8, 4);
						cellRange.Data = OwlLogger.RM.GetString("EquationSelect", OwlLogger.CI);

						cellRange = OWLFlexGrid.GetCellRange(8, 5);
						cellRange.Data = strLblMidPoint;

						cellRange = OWLFlexGrid.GetCellRange(8, 6, 8, 7);
						cellRange.Data = strLblRange;
					}
					break;
				case 10:
					{
						s1 = "";
						s2 = "";

						if (!bln)
						{
							s1 = OwlLogger.RM.GetString("Low", OwlLogger.CI);
							s2 = OwlLogger.RM.GetString("Mid", OwlLogger.CI);
						}

						cellRange = OWLFlexGrid.GetCellRange(e.Row, 1, e.Row, 1);
						cellRange.Data = s1;

						cellRange = OWLFlexGrid.GetCellRange(e.Row, 2, e.Row, 2);
						cellRange.Data = s2;

					}
					break;
			}

			//set the row visible
			int iTotalRow=0;
			int iTotalRowHeight=0;

			// Adds up the heights of all visible rows to size the setup window.
			for (int i = 0; i < this.OWLFlexGrid.Rows.Count; i++)
			{
				if (this.OWLFlexGrid.Rows[i].Visible == true)
				{
					iTotalRowHeight = iTotalRowHeight + this.OWLFlexGrid.Rows[i].Height;
					iTotalRow++;
				}
			}

			System.Drawing.Rectangle RectSetupGUICoordinate = mobjOWLLogger.SetupGUICoordinate;
			// The height is the row total plus 90 for the button area, and the width is the grid
			// width plus 40. For example, rows totalling 200 px on a 734 px grid give 290 by 774.
			RectSetupGUICoordinate.Height = iTotalRowHeight + 90; //plus button base 
			RectSetupGUICoordinate.Width = this.OWLFlexGrid.Width + 40; //close button base
			mobjOWLLogger.SetupGUICoordinate = RectSetupGUICoordinate;

		}


		/// <summary>
		/// Passes every mouse press on the grid to the logger with the button, logger name,
		/// ClickItem and the press position.
		/// </summary>
		private void OWLFlexGrid_MouseDown(object sender, MouseEventArgs e)
		{
			int i = OWLFlexGrid.MouseRow;
			int j = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).MouseRow;

			LoggerMouseClickArgs eArgs = new LoggerMouseClickArgs(e.Button, mobjOWLLogger.LoggerName, ClickItem, e.X, e.Y);
			mobjOWLLogger.SetupGUIMouseClicked(eArgs);

		}

		private void OWLFlexGrid_AfterSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			// Any selection change marks ClickItem as 1 for later mouse presses.
			ClickItem = 1;
		}

		private void OWLFlexGrid_LeaveCell(object sender, System.EventArgs e)
		{
			// Leaving a cell hides the focus frame again and restarts the timer that BeforeEdit
			// may have stopped.
			OWLFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			timerSystemTime.Enabled = true;
		}


		/// <summary>
		/// This function is to constantly redisplay the system time on the "Start Time" field
		/// </summary>
		private void timerSystemTime_Tick(object sender, System.EventArgs e)
		{
			// Shows the current time as the start time while there is no delay, and counts
			// owlDelay down while a delayed start is pending. It then derives the end time from
			// the shown start and pushes both strings to the logger. An exception, for example a
			// start cell that is not a date, is reported on each tick it happens.
			try
			{
				this.OWLFlexGrid.Rows[5].AllowMerging = true;
				C1.Win.C1FlexGrid.CellRange cellRange1;
				double dblTemp;
				string strStartTime;
				string strEndTime;

				cellRange1 = OWLFlexGrid.GetCellRange(5, 3, 5, 4);

				// The factor turns owlInterval back into seconds: 0.1 per unit in fast mode and 4
				// in normal mode.
				if (mobjOWLLogger.IsFastSampleMode)
				{
					dblTemp = 0.1; //normal sampling rate
				}
				else
				{
					dblTemp = 4; //normal sampling rate
				}

				//Check and reset lngDelayTime if Device is Logging.
				long lngTempDelayTicks;
				// With no delay, lngDelayTime follows the clock, so a new delay counts from the
				// present.
				if (mobjOWLLogger.owlDelay == 0)
				{
					lngDelayTime = System.DateTime.Now.Ticks;
					cellRange1.Data = System.DateTime.Now.ToString();
				}
				else
				{
					// Once the deadline has passed, the delay is cleared and the start cell shows
					// the current time again.
					if (lngDelayTime < System.DateTime.Now.Ticks)
					{
						mobjOWLLogger.owlDelay = 0;
						cellRange1.Data = System.DateTime.Now.ToString();
					}
					else
					{
						// The remaining ticks are turned into 8-second steps. For example, 80 s
						// remaining gives 800,000,000 / 8 / 10,000,000 = 10.
						lngTempDelayTicks = (lngDelayTime - System.DateTime.Now.Ticks) / 8;
						mobjOWLLogger.owlDelay = (long)(lngTempDelayTicks / 10000000d);

						if (mobjOWLLogger.owlDelay < 0)
						{
							mobjOWLLogger.owlDelay = 0;
						}
					}
				}

				strStartTime = OWLFlexGrid.GetDataDisplay(5, 3);

				// The start text is parsed with the current culture, the same format ToString
				// wrote it in.
				dteStartTime = System.Convert.ToDateTime(strStartTime);

				// The end time is the start plus size × interval × factor seconds. For example,
				// 500 × 20 × 4 = 40,000 s in normal mode.
				dblTemp = mobjOWLLogger.owlMemorySize * mobjOWLLogger.owlInterval * dblTemp;
				cellRange1 = OWLFlexGrid.GetCellRange(5, 5, 5, 7);

				strEndTime = dteStartTime.AddSeconds(dblTemp).ToString();
				cellRange1.Data = string.Format("{0} ", strEndTime);
				mobjOWLLogger.StartTimeString = strStartTime;
				mobjOWLLogger.EndTimeString = strEndTime;

			}
			catch (Exception objExp)
			{
				Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " timeSystemTime_Tick", objExp.Message);
			}
		}

		/// <summary>
		/// Sets the focus background when a cell is entered: white for the value rows and for
		/// column 0 of header rows, light grey for the other header cells. It also captures values
		/// AfterEdit uses as fallbacks.
		/// </summary>
		private void OWLFlexGrid_EnterCell(object sender, System.EventArgs e)
		{
			try
			{
				int intRow;

				intRow = OWLFlexGrid.RowSel;

				switch (intRow)
				{
					case 1: // unhilight cell frame if not highlighted
						OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.LightGray;
						if (OWLFlexGrid.ColSel == 0)
						{
							OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.White;
						}
						break;
					case 2: // highlight cell frame           	 		
						OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.LightGray;
						if (OWLFlexGrid.ColSel == 0)
						{
							OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.White;
						}
						break;
					case 3: // highlight cell frame           	 		
						OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.White;
						break;
					case 4: // highlight cell frame           	 		
						OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.LightGray;
						if (OWLFlexGrid.ColSel == 0)
						{
							OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.White;
						}
						break;
					case 5: // highlight cell frame           	 		
						OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.White;
						// Records the current memory size so AfterEdit can fall back to it. Text
						// that is not a number throws, and the catch reports it.
						lTempMemory = System.Convert.ToInt64(OWLFlexGrid.GetDataDisplay(5, 2).Trim());
						break;
					case 6: // unhilight cell frame if not highlighted
						OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.LightGray;
						if (OWLFlexGrid.ColSel == 0)
						{
							OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.White;
						}
						break;
					case 7: // highlight cell frame    
						OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.White;
						break;


					case 8: // highlight cell frame     
						OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.LightGray;
						if (OWLFlexGrid.ColSel == 0)
						{
							OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.White;
						}
						break;
					case 9: // highlight cell frame           	 		
						OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.White;
						if (OWLFlexGrid.ColSel == 1)
						{
							// Entering the title cell records its current text.
							strTempGraphTitle = OWLFlexGrid.GetDataDisplay(9, 1);
						}
						break;
					case 10: // highlight cell frame           	 		
						OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.LightGray;
						if (OWLFlexGrid.ColSel == 0)
						{
							OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.White;
						}
						break;
					case 11: // highlight cell frame    
						OWLFlexGrid.Styles.Focus.BackColor = System.Drawing.Color.White;
						break;
				}
			}
			catch (Exception objExp)
			{
				Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " OWLFlexGrid_EnterCell", objExp.Message);
			}
		}

		private void OWLSetupGUI_Load(object sender, System.EventArgs e)
		{
			// Clears IsDirty once the control loads, so only edits made after that point mark the
			// setup as changed.
			mobjOWLLogger.IsDirty = false;
		}

		private void OWLFlexGrid_ChangeEdit(object sender, EventArgs e)
		{
			// Row 9, columns 1 and 2 use the free-text editor set up by BeforeEdit, and typing is
			// limited to 35 characters, the same length AfterEdit truncates and pads to.
			if (this.OWLFlexGrid.RowSel == 9)
			{
				if ((this.OWLFlexGrid.ColSel == 1) || (this.OWLFlexGrid.ColSel == 2))
				{
					((System.Windows.Forms.TextBox)this.OWLFlexGrid.Editor).MaxLength = 35;
				}
			}
		}

		/// <summary>
		/// This function helps to make the flexgrid autosize, to make it fits the whole window
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OWLFlexGrid_Resize(object sender, EventArgs e)
		{
			// Column 0 gets the control width divided by (column count − 3), at least 150, and
			// every other column gets the remaining width shared by (column count − 1). With 8
			// columns and a width of 665: 665 / 5 = 133, raised to 150, and the other columns get
			// (665 − 150) / 7 = 73.
			if (this.OWLFlexGrid.Cols.Count > 2)
			{
				for (int i = 0; i < this.OWLFlexGrid.Cols.Count; i++)
				{
					if (i == 0)
					{
						this.OWLFlexGrid.Cols[i].Width = this.Width / (this.OWLFlexGrid.Cols.Count - 3);
						if (this.OWLFlexGrid.Cols[i].Width < 150)
						{
							this.OWLFlexGrid.Cols[i].Width = 150;
						}
					}
					else
					{
						this.OWLFlexGrid.Cols[i].Width = (this.Width - this.OWLFlexGrid.Cols[0].Width) / (this.OWLFlexGrid.Cols.Count - 1);
					}
				}
			}
		}


		/// <summary>
		/// Capture the "Tab Key" to Ignore.
		/// </summary>
		private void OWLFlexGrid_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// Tab is swallowed so it does not move between cells outside edit mode.
				if (e.KeyCode == (Keys.Tab))
				{
					e.Handled = true;
				}
			}
			catch (System.Security.SecurityException secExcep)
			{
				Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername, secExcep.Message);
			}
		}

		/// <summary>
		/// Capture the "Tab Key" when Editing to Ignore.
		/// </summary>
		private void OWLFlexGrid_KeyDownEdit(object sender, C1.Win.C1FlexGrid.KeyEditEventArgs e)
		{
			try
			{
				// Tab is also swallowed while a cell editor is open.
				if (e.KeyCode == (Keys.Tab))
				{
					e.Handled = true;
				}
			}
			catch (System.Security.SecurityException secExcep)
			{
				Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername, secExcep.Message);
			}
		}

		/// <summary>
		/// Capture the "Tab Key" and restrict the key in sampling Start Time
		/// </summary>
		private void OWLFlexGrid_KeyPressEdit(object sender, C1.Win.C1FlexGrid.KeyPressEditEventArgs e)
		{
			try
			{
				// Tab typed into an editor is discarded.
				if (e.KeyChar == '\t')
				{
					e.Handled = true;
				}
				else
				{
					switch (e.Row)
					{
						case 5:
							switch (e.Col)
							{
								case 2:
									// The memory size cell accepts only the digits 0 to 9.
									// Backspace falls below '0' and would be refused, so the
									// second check lets it through again.
									if (e.KeyChar < '0' || e.KeyChar > '9')
									{
										e.Handled = true;
									}
									if (e.KeyChar == '\b')
									{
										e.Handled = false;
									}
									break;
							}

							break;
					}
				}
			}

			catch (System.Security.SecurityException secExcep)
			{
				Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername, secExcep.Message);
			}
			catch (Exception objExp)
			{
				Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername + " OWLFlexGrid_KeyPressEdit", objExp.Message);
			}

		}

		/// <summary>
		/// This function is fired when user click "OK"
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			string strId = "";

			try
			{
				// The logger name is added to the context of any error prompt. OK only raises
				// SetupOK on the logger; this control does not close or save anything itself.
				strId = " : " + mobjOWLLogger.LoggerName;

				mobjOWLLogger.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.SetupOK);
			}
			catch (Exception objExp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(objExp, MethodInfo.GetCurrentMethod().Name + strId, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// This function is fired when user click "Apply"
		/// </summary>
		private void buttonApply_Click(object sender, EventArgs e)
		{
			string strId = "";
			try
			{
				strId = " : " + mobjOWLLogger.LoggerName;
				// Raises SetupApply. Any failure is reported with the method and class names plus
				// the logger name.
				mobjOWLLogger.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.SetupApply);
			}
			catch (Exception objExp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(objExp, MethodInfo.GetCurrentMethod().Name + strId, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// This function is fired when user click "Cancel"
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			string strId = "";
			try
			{
				// Raises SetupCancel. The edits already written to the logger are not undone here.
				strId = " : " + mobjOWLLogger.LoggerName;

				mobjOWLLogger.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.SetupCancel);
			}
			catch (Exception objExp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(objExp, MethodInfo.GetCurrentMethod().Name + strId, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// This function fired when user click "Help" on Button
		/// </summary>
		private void buttonHelp_Click(object sender, EventArgs e)
		{
			string strId = "";
			try
			{
				// Raises SetupHelp and does nothing else.
				strId = " : " + mobjOWLLogger.LoggerName;

				mobjOWLLogger.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.SetupHelp);
			}
			catch (Exception objExp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(objExp, MethodInfo.GetCurrentMethod().Name + strId, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// This function is fired when the window size change
		/// </summary>
		private void groupButtons_Resize(object sender, System.EventArgs e)
		{
			string strId = "";
			try
			{
				strId = " : " + mobjOWLLogger.LoggerName;

				int iLeft1 = 0;
				int iLeft4 = 0;
				int iLeft5 = 0;
				int iLeft6 = 0;
				int iSpace = 13;

				// Lays the buttons out from the right edge with 13 px gaps, and Help at 16 px from
				// the left. With the group 665 px wide and buttons at the default 75 px, Cancel is
				// at 665 − 88 = 577, Apply at 489, OK at 401 and Help at 16. Positions that would
				// be negative fall back to 13 px steps or 0.
				iLeft1 = (this.groupButtons.Width) - (this.buttonCancel.Width + iSpace);
				if (iLeft1 < 0) { iLeft1 = 0; }
				else
				{
					iLeft4 = iLeft1 - (this.buttonApply.Width + iSpace);
					if (iLeft4 < 0) { if (iLeft1 > 0) { iLeft4 = iLeft1 - iSpace; } else { iLeft4 = 0; } }

					iLeft5 = iLeft4 - (this.buttonOK.Width + iSpace);
					if (iLeft5 < 0) { if (iLeft4 > 0) { iLeft5 = iLeft4 - iSpace; } else { iLeft5 = 0; } }

					iLeft6 = 16;
					if (iLeft5 < iLeft6) { if (iLeft5 > 0) { iLeft6 = iLeft5 - iSpace; } else { iLeft6 = 0; } }

				}

				this.buttonCancel.Left = iLeft1;
				this.buttonApply.Left = iLeft4;
				this.buttonOK.Left = iLeft5;
				this.buttonHelp.Left = iLeft6;
			}
			catch (Exception objExp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(objExp, MethodInfo.GetCurrentMethod().Name + strId, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}
		#endregion
	}
}
