/*
 * Shows the live status of one data logger as a collapsible tree inside a single grid. The
 * constructor runs SetDefaults, which copies each flagged channel's description, equation,
 * calibration points and span into per-channel string arrays. It then runs UpdateControls, which
 * builds the title, status, sampling-interval, memory and channel rows from those arrays and from
 * the logger's counters and times. Afterwards, AfterCollapse rewrites a group's captions and
 * values each time a node opens or closes, and UpdateRealtime writes new channel values from any
 * thread through BeginInvoke. AfterSelChange records which channel the selection is in, the mouse
 * handlers pass that index to the logger, and Load and AfterCollapse size the panel from the
 * visible row count and store the result in the logger's StatusGUICoordinate.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;

using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

namespace ACR.SRLogger
{
    /// <summary>
    /// Status panel for one logger, drawn as a tree in a single C1FlexGrid. Rows 0-5 hold the
    /// header, status, sampling interval and memory groups. Channel i (0-7) owns the four rows 6+4i
    /// to 9+4i: a header node, a detail row, a calibration node and a calibration value row. For
    /// example, channel 3 uses rows 18-21. The 38 rows set in the designer are exactly 6 + 8*4, so
    /// adding rows or channels means changing every hard-coded row number below.
    /// </summary>
    public class SRStatusGUI : UserControl
    {
        #region     Class-Level Declaration

        string strUnits = string.Empty;

        /// <summary>
        /// Six shared styles, rebuilt by every UpdateControls call and read again by AfterCollapse,
        /// so AfterCollapse depends on UpdateControls having run at least once. From the code that
        /// fills them: Style1 is bold on light gray and marks caption cells, Style2 is regular on
        /// white and marks value cells, Style3 only sets a bold font and is used on the title and
        /// on collapsed channel headers, Style4 is regular with blue text, Style5 is bold on white
        /// for group and calibration captions, and Style6 is bold red for the full-memory warning.
        /// </summary>
        CellStyle Custom_Style1;
        CellStyle Custom_Style2;
        CellStyle Custom_Style3;
        CellStyle Custom_Style4;
        CellStyle Custom_Style5;
        CellStyle Custom_Style6;

        /// <summary>
        /// One slot per channel, indexed 0-7 like Channels and the flag string. Slots for channels
        /// whose flag bit is "0" stay null, because SetDefaults only fills flagged channels.
        /// </summary>
        string[] strDescription = new string[8];
        /// <summary>
        /// Equation text per flagged channel, taken from the logger's SetEquation in SetDefaults.
        /// AfterCollapse writes it across columns 3-5 of the channel's detail row (7, 11, ..., 35)
        /// whenever that channel's header is collapsed.
        /// </summary>
        string[] strEquation = new string[8];
        string[] strRealVal = new string[8];
        /// <summary>
        /// Low, mid and high calibration points as fixed four-decimal strings, for example 3.14159
        /// stored as "3.1416" and 2 stored as "2.0000". UpdateControls and the calibration branches
        /// of AfterCollapse copy them into columns 1-3 of each channel's value row, which is row 9
        /// + 4 * channel (9, 13, ..., 37).
        /// </summary>
        string[] strLowCal = new string[8];
        string[] strMidCal = new string[8];
        string[] strHighCal = new string[8];
        /// <summary>
        /// Factory span text per flagged channel. It reaches the grid only in column 4 of the
        /// channel's value row, and only when that channel's live Description reads exactly
        /// "Pressure".
        /// </summary>
        string[] strSpan = new string[8];

        /// <summary>
        /// The logger shown by this panel, set once in the constructor and read by every method.
        /// Its channel mask, channel objects, counters and times are the source of all grid text,
        /// and some handlers also write back to it, namely m_SREndTime in UpdateControls and
        /// StatusGUICoordinate in Load and AfterCollapse.
        /// </summary>
        private readonly SRLogger m_objSmartReader;
        /// <summary>
        /// Use to keep track of which item in the display has been right clicked.
        /// </summary>
        private Int16 ClickItem;
        
        /// <summary>
        /// The single grid that holds the whole display. Its 38 rows and 8 columns are addressed by
        /// fixed indices in every method, so the row layout described on the class must stay in
        /// step with all of them.
        /// </summary>
        private C1FlexGrid SmartReaderGrid;

        /// <summary>
        /// Used to store and connection. To start the realtime value timer.
        /// </summary>
        public System.Timers.Timer m_RealTimeValueTimer;

        /// <summary>
        /// Serial number text captured by SetDefaults and shown in the row 0 title as "description
        /// ( serial )". If SetDefaults throws before reaching it, the field stays null and
        /// string.Format prints nothing between the brackets.
        /// </summary>
        string strSerialNo;

        /// <summary>
        /// Designer container released in Dispose. InitializeComponent as written never assigns it,
        /// so it stays null and the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// These signatures match UpdateControls and UpdateRealtime, so each method can wrap itself
        /// in a delegate and requeue the same call onto the thread that owns the control's handle.
        /// </summary>
        private delegate void UpdateControlDelegate(bool fresh);
        private delegate void UpdateRealtimeDelegate();

        #endregion

        #region     Contructor Method
        /// <summary>
        /// The data logger must be assigned before SetDefaults, and SetDefaults must fill the
        /// per-channel strings before UpdateControls copies them into the grid. Reordering these
        /// calls shows empty calibration cells.
        /// </summary>
        public SRStatusGUI(SRLogger robjSmartReader)
        {
            // Creates the grid and wires its MouseDown, MouseUp, AfterSelChange, AfterCollapse and
            // Load handlers. UpdateControls below writes straight into the grid, so this call has
            // to come before it.
            InitializeComponent();

            // With a null logger, SetDefaults throws inside its try, and its catch then reads
            // LoggerName to build the prompt title, so the NullReferenceException leaves this
            // constructor.
            this.m_objSmartReader = robjSmartReader;

            this.SetDefaults();
            // Builds every row once from the strings that SetDefaults has just filled. Later
            // changes reach the grid only through further UpdateControls or UpdateRealtime calls
            // and through the node events.
            this.UpdateControls(true);
            // Fills the parent container, although Load and UpdateControls later also set Width
            // explicitly from the column sizes.
            this.Dock = DockStyle.Fill;
        } 
        #endregion

        #region     Dispoae
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose call, never from the
            // finalizer path where disposing is false.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call disposes child controls, which includes the grid that
            // InitializeComponent added to Controls.
            base.Dispose(disposing);
        } 
        #endregion

        #region     Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SmartReaderGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.SmartReaderGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // SmartReaderGrid
            // 
            this.SmartReaderGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.SmartReaderGrid.AllowEditing = false;
            this.SmartReaderGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.SmartReaderGrid.BackColor = System.Drawing.Color.LightGray;
            this.SmartReaderGrid.ColumnInfo = "8,0,0,0,0,85,Columns:0{AllowSorting:False;AllowDragging:False;AllowResizing:False" +
    ";TextAlign:LeftCenter;}\t1{AllowSorting:False;AllowDragging:False;AllowResizing:" +
    "False;TextAlign:LeftCenter;}\t2{AllowSorting:False;AllowDragging:False;AllowResi" +
    "zing:False;TextAlign:LeftCenter;}\t3{AllowSorting:False;AllowDragging:False;Allo" +
    "wResizing:False;TextAlign:LeftCenter;}\t4{AllowSorting:False;AllowDragging:False" +
    ";AllowResizing:False;TextAlign:LeftCenter;}\t";
            this.SmartReaderGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SmartReaderGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.SmartReaderGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.SmartReaderGrid.Location = new System.Drawing.Point(0, 0);
            this.SmartReaderGrid.Name = "SmartReaderGrid";
            this.SmartReaderGrid.Rows.Count = 38;
            this.SmartReaderGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.SmartReaderGrid.ScrollTrack = false;
            this.SmartReaderGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
            this.SmartReaderGrid.ShowSort = false;
            this.SmartReaderGrid.Size = new System.Drawing.Size(678, 184);
            this.SmartReaderGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Normal{Font:Microsoft Sans Serif, 8pt;BackColor:LightGray;}\tAlternate{ImageA" +
    "lign:CenterCenter;}\tFixed{BackColor:DarkGray;ForeColor:ControlText;Border:Flat," +
    "1,DarkGray,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearc" +
    "h{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyA" +
    "rea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{Back" +
    "Color:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:Whi" +
    "te;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:" +
    "ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor" +
    ":White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackCo" +
    "lor:ControlDarkDark;ForeColor:White;}\t");
            this.SmartReaderGrid.TabIndex = 1;
            this.SmartReaderGrid.TabStop = false;
            this.SmartReaderGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SmartReaderGrid_MouseDown);
            this.SmartReaderGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SmartReaderGrid_MouseUp);
            this.SmartReaderGrid.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.SmartReaderGrid_AfterSelChange);
            this.SmartReaderGrid.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.SmartReaderGrid_AfterCollapse);
            // 
            // SRStatusGUI
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.SmartReaderGrid);
            this.Name = "SRStatusGUI";
            this.Size = new System.Drawing.Size(678, 184);
            this.Load += new System.EventHandler(this.SRStatusGUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SmartReaderGrid)).EndInit();
            this.ResumeLayout(false);

        } 
        #endregion

        #region     SetDefaults Method
        /// <summary>
        /// Method to set default datas of logger.
        /// </summary>
        public void SetDefaults()
        {
            // Gathers per-channel text and numbers from the logger into the class arrays. Nothing
            // here touches the grid, so this method can run before the grid is built, and
            // UpdateControls must run afterwards to show the results.
            try
            {
                // The flag string holds one character per channel, "1" where that channel is
                // present. Every loop and branch below indexes it 0-7, so a string shorter than 8
                // characters throws ArgumentOutOfRangeException, which lands in the catch.
                string strFlag = m_objSmartReader.ExtractFlagBits(m_objSmartReader.m_intChannels);

                // The serial number is converted to text once here. Later redraws reuse this copy,
                // so a changed serial number only shows after SetDefaults runs again.
                strSerialNo = m_objSmartReader.SerialNumber.ToString();

                ListDictionary RValsCht = new ListDictionary();

                // This runs for all eight channels, including those flagged absent. Only the
                // display strings further down are limited to flagged channels.
                for (int i = 0; i < 8; i++)
                {
				// If ChannelType cannot be converted to an integer, Convert.ToInt32 throws and the
				// catch ends the whole loop, so this channel and all later ones keep null slots in
				// the display arrays.
				int ChannelType = Convert.ToInt32(m_objSmartReader.Channels[i].ChannelType);
                    // RValsCht is reused across channels and passed by ref, so each channel's
                    // lookup starts from whatever the previous iteration left in it.
                    this.m_objSmartReader.RetrieveAvailableEquationsFromDB(ChannelType, m_objSmartReader.Channels[i].Equation, ref RValsCht);

                    // Runs right after the lookup so that it receives the dictionary
                    // RetrieveAvailableEquationsFromDB has just filled for this channel. The inner
                    // loop then reads srEquationList.
                    this.m_objSmartReader.ResetEquationList(RValsCht);

                    // Count is read on each pass. With an empty list the channel's
                    // EquationDescription is left as it was.
                    for (int j = 0; j < this.m_objSmartReader.srEquationList.Count; j++)
                    {
                        // This appends to the existing EquationDescription rather than replacing
                        // it, so each call to SetDefaults adds another copy of the list. Every
                        // entry, including the last, is followed by "|".
                        m_objSmartReader.Channels[i].EquationDescription += m_objSmartReader.srEquationList[j].ToString() + "|";
                    }

                    // Only a character exactly "1" fills the display slots. Any other character
                    // leaves that channel's slots as a previous call left them, or null if there
                    // was none.
                    if (strFlag.Substring(i, 1) == "1")
                    {
                        strDescription[i] = m_objSmartReader.Channels[i].Description;
                        // Passes the channel index, not the channel object, and stores the
                        // returned text for the detail row.
                        strEquation[i] = m_objSmartReader.SetEquation(i);

                        // The low, mid and high points come from the channel object, and all three
                        // are shown with exactly four decimals.
                        double dblLo = m_objSmartReader.Channels[i].CalibrationLow;
                        // Math.Round with two arguments rounds midpoints to even, and F4 then pads
                        // to four places, so 1.5 shows as "1.5000" and 0.123456 shows as "0.1235".
                        double dblValue = Math.Round(dblLo, 4);
                        strLowCal[i] = dblValue.ToString("F4");

                        double dblMid = m_objSmartReader.Channels[i].CalibrationMid;
                        dblValue = Math.Round(dblMid, 4);
                        strMidCal[i] = dblValue.ToString("F4");

                        double dblHigh = m_objSmartReader.Channels[i].CalibrationHigh;
                        dblValue = Math.Round(dblHigh, 4);
                        strHighCal[i] = dblValue.ToString("F4");

                        // The span is read through the logger's indexer, while the calibration
                        // points above come from the Channels list.
                        double dblSpan = m_objSmartReader[i].FactSpan;
                        // The span is formatted with the default ToString, not F4, so its digit
                        // count can differ from the calibration values beside it.
                        strSpan[i] = dblSpan.ToString();
                    }
                }

                // The product of the three values is in seconds. The result of ConvertSecsToTime
                // is not kept here.
                double intPeriod = this.m_objSmartReader.Period * this.m_objSmartReader.Increment * this.m_objSmartReader.Interval;

                this.m_objSmartReader.ConvertSecsToTime(intPeriod);
            }
            catch (Exception Exc)
            {
                // All failures, including a short flag string or a missing channel, end in a
                // prompt rather than propagating. The per-channel arrays may then be only partly
                // filled.
                Preferences.PrefsSingleton.PromptMsg(this.m_objSmartReader.LoggerName + " SetDefults", Exc.Message, PromptType.Error);
            }
        } 
        #endregion

        #region     UpdateControls - used to update the controls
        /// <summary>
        /// Updates the controls according to the data in the properties.
        /// </summary>
        /// <param name="isFreshStatusDisplay">
        /// Indicates if we are in fresh status display mode.
        /// </param>
        public void UpdateControls(bool isFreshStatusDisplay)
        {
            // The status display can be updated while the UserControl is not visible
            // (i.e., supporting a tab but in a different tab), so the multi-threading
            // code should exist.
            try
            {
                // Callers may be on a non-UI thread, such as a timer. BeginInvoke queues the call
                // and returns at once, so when this path is taken the grid is not yet updated on
                // return.
                if (InvokeRequired)
                {
                    // The same flag value is passed through, so the queued call on the UI thread
                    // takes the same path as a direct call would.
                    UpdateControlDelegate del = new UpdateControlDelegate(UpdateControls);
                    BeginInvoke(del, new object[] { isFreshStatusDisplay });
                    return;
                }

                // Styles are added again on every call, and the fields are then pointed at the
                // newest instances.
                Custom_Style1 = this.SmartReaderGrid.Styles.Add("Style1");
                // Each style gets a new Font built from the grid's current font, so a change to
                // the grid font shows up after the next UpdateControls call. Only Style1 and
                // Style2 set a back color, and only Style4 and Style6 set a text color.
                Custom_Style1.Font = new Font(this.SmartReaderGrid.Font, FontStyle.Bold);
                Custom_Style1.BackColor = Color.LightGray;

                Custom_Style2 = this.SmartReaderGrid.Styles.Add("Style2");
                Custom_Style2.Font = new Font(this.SmartReaderGrid.Font, FontStyle.Regular);
                Custom_Style2.BackColor = Color.White;

                Custom_Style3 = this.SmartReaderGrid.Styles.Add("Style3");
                Custom_Style3.Font = new Font(this.SmartReaderGrid.Font, FontStyle.Bold);

                Custom_Style4 = this.SmartReaderGrid.Styles.Add("Style4");
                Custom_Style4.Font = new Font(this.SmartReaderGrid.Font, FontStyle.Regular);
                Custom_Style4.ForeColor = Color.Blue;

                Custom_Style5 = this.SmartReaderGrid.Styles.Add("Style5");
                Custom_Style5.Font = new Font(this.SmartReaderGrid.Font, FontStyle.Bold);
                Custom_Style5.BackColor = Color.White;

                Custom_Style6 = this.SmartReaderGrid.Styles.Add("Style6");
                Custom_Style6.Font = new Font(this.SmartReaderGrid.Font, FontStyle.Bold);
                  Custom_Style6.ForeColor = Color.Red;

                #region Initial Grid

                C1.Win.C1FlexGrid.CellRange rg;
                Int32 i, j;
                // Column 0 carries the tree lines and expand glyphs. That is why every node
                // caption is written in column 0 and why each AfterCollapse branch acts only when
                // e.Col is 0.
                SmartReaderGrid.Tree.Column = 0;
                // Columns 6 and 7 exist but have zero width, so anything written there is not
                // visible. Columns 0-5 carry all the displayed data.
                SmartReaderGrid.Cols.Count = 8;
                // The visible widths add up to 180 + 3 * 130 + 120 + 105 = 795 pixels. Load sums
                // these same widths to size the panel and the grid.
                SmartReaderGrid.Cols[0].Width = 180;
                SmartReaderGrid.Cols[1].Width = SmartReaderGrid.Cols[2].Width = SmartReaderGrid.Cols[3].Width = 130;
                SmartReaderGrid.Cols[4].Width = 120;
                SmartReaderGrid.Cols[5].Width = 105;
                SmartReaderGrid.Cols[6].Width = 0;
                SmartReaderGrid.Cols[7].Width = 0;

                // Rows 1-36 are locked here; row 37 and row 0 are not covered by this loop.
                for (i = 1; i <= 36; i++)
                {
                    SmartReaderGrid.Rows[i].AllowEditing = false;
                }

                // This 755-pixel width is narrower than the 795 pixels of columns. Load later sets
                // the grid to the column total plus 2, which is 797.
                SmartReaderGrid.Width = 755;

                // The flag bits are read again rather than reused from SetDefaults, so the display
                // follows the logger's current channel mask.
                string strFlag = this.m_objSmartReader.ExtractFlagBits(this.m_objSmartReader.m_intChannels);

                // Turns off borders in the Normal style, the look applied to any cell that has no
                // custom style.
                this.SmartReaderGrid.Styles.Normal.Border.Style = BorderStyleEnum.None;

                //Datalogger Realtime Basic Info
                SmartReaderGrid.AllowMerging = AllowMergingEnum.RestrictCols;
                // Only rows with AllowMerging set take part in merging. In this method those are
                // rows 0, 1, 2 and 4, and AfterCollapse adds each channel's header and detail rows
                // when they collapse.
                SmartReaderGrid.Rows[0].AllowMerging = true;

                // Columns 0-2 of row 0 merge into one title cell because row 0 allows merging
                // under RestrictCols.
                rg = this.SmartReaderGrid.GetCellRange(0, 0, 0, 2);
                // Setting Data on a range writes the same text into every cell of it. Those
                // identical neighbours are what the merge-enabled row shows as one title.
                rg.Data = string.Format("{0} ( {1} )", this.m_objSmartReader.LoggerDescription, strSerialNo);
                rg.Style = rg.Style = Custom_Style3;

                rg = this.SmartReaderGrid.GetCellRange(0, 3, 0, 3);
                rg.Style = rg.Style = Custom_Style3;

                // The range for column 4 of row 0, where each branch below writes the full
                // warning, an empty string or a single space.
                rg = this.SmartReaderGrid.GetCellRange(0, 4, 0, 4);

                //Check if the data logger is full
                if (m_objSmartReader.FillAndStop == 1)
                {
                    // 32767 - (32767 % NoActive) is the largest whole number of scans, each of
                    // NoActive readings, that fits in 32767 slots. For example, NoActive = 3 gives
                    // 32767 % 3 = 1, so the logger counts as full at 32766. A NoActive of zero
                    // throws DivideByZeroException, which the catch below turns into an error
                    // prompt.
                    if (m_objSmartReader.Readings >= (32767 - (32767 % m_objSmartReader.NoActive)))
                    {
                        // Row 0, column 4 is the only place the full warning appears. It uses the
                        // red bold style.
                        rg.Data = SRLogger.RM.GetString("LoggerIsFull", SRLogger.CI);
                        rg.Style = rg.Style = Custom_Style6;
                    }
                    else
                    {
                        // With fill-and-stop on but memory not yet full, any warning text from an
                        // earlier call is cleared.
                        rg.Data = string.Empty;
                    }
                }
                else
                {
                    // A single space, not an empty string, is written when fill-and-stop is off.
                    rg.Data = " ";
                }

                //Status Group
                SmartReaderGrid.Rows[0].IsNode = true;
                // Row 0 is the root node at level 0 and stays expanded, so the status group and
                // the channel headers beneath it can show.
                SmartReaderGrid.Rows[0].Node.Level = 0;
                SmartReaderGrid.Rows[0].Node.Collapsed = false;

                rg = this.SmartReaderGrid.GetCellRange(1, 0, 1, 0);
                rg.Style = rg.Style = Custom_Style1;

                // The status row starts collapsed at level 1. Rows 2-5 follow it at deeper levels
                // and are hidden until it is expanded.
                SmartReaderGrid.Rows[1].IsNode = true;
                SmartReaderGrid.Rows[1].Node.Collapsed = true;
                SmartReaderGrid.Rows[1].Node.Level = 1;
                SmartReaderGrid[1, 0] = SRLogger.RM.GetString("Status", SRLogger.CI);

                // Columns 1-5 of row 1 hold the status sentence. rg keeps pointing at this range
                // through the whole dormant, start and logging block below, so every rg.Data there
                // writes into row 1.
                rg = this.SmartReaderGrid.GetCellRange(1, 1, 1, 5);
                rg.Style = rg.Style = Custom_Style1;

                // With merging on, the identical status text written into columns 1-5 shows as one
                // wide cell.
                SmartReaderGrid.Rows[1].AllowMerging = true;

                // Elapsed time is measured from the stored end time. It is only shown in the
                // dormant case.
                TimeSpan ts = DateTime.Now.Subtract(this.m_objSmartReader.m_SREndTime);
                // The cast truncates to whole seconds. An end time in the future gives a negative
                // count, which is still passed to ConvertToTime.
                long lngTimeElapsed = (long)ts.TotalSeconds;

                string strTimeElapsed = this.m_objSmartReader.ConvertToTime(lngTimeElapsed);

                // Dormant requires Readings to equal the full mark exactly, while the full check
                // above accepts anything greater or equal. A count above the mark therefore shows
                // "full" in row 0 but falls through to the start-time and logging branches here.
                if (m_objSmartReader.FillAndStop == 1 && m_objSmartReader.Readings == (32767 - (32767 % m_objSmartReader.NoActive)))
                {
                    // For example, with NoActive = 4 the full mark is 32767 - 3 = 32764, so
                    // exactly 32764 readings shows the dormant text together with the time since
                    // the end time.
                    rg.Data = SRLogger.RM.GetString("LoggerDormant", SRLogger.CI) + ": " + strTimeElapsed;
                }
                else
                {
                    // A start time still in the future means logging has been scheduled but not
                    // begun, so the usage and memory figures are skipped.
                    if (this.m_objSmartReader.m_SRStartTime.Ticks > DateTime.Now.Ticks)
                    {
                        // The start time is appended directly after the resource text with no
                        // separator, in the current culture's default date format.
                        rg.Data = SRLogger.RM.GetString("LoggerStart", SRLogger.CI) + this.m_objSmartReader.m_SRStartTime.ToString();
                    }
                    else
                    {
                        // With fill-and-stop on and Readings at or above 32767, neither branch
                        // sets the text. The duration and percentage are then appended to whatever
                        // the cell already holds.
                        if (this.m_objSmartReader.Readings < 32767)
                        {
                            // Any count below 32767 reads as actively logging, whatever the
                            // fill-and-stop setting.
                            rg.Data = SRLogger.RM.GetString("ActivelyLogging", SRLogger.CI);
                        }
                        else if (m_objSmartReader.FillAndStop == 0)
                        {
                            // FillAndStop 0, which row 5 labels FIFO, keeps the active text at any
                            // count.
                            rg.Data = SRLogger.RM.GetString("ActivelyLogging", SRLogger.CI);
                        }

                        // Readings / NoActive is integer division, so partial scans are dropped
                        // before multiplying by SampleRate. For example, 100 readings on 3
                        // channels gives 33 scans, and the time shown is 33 * SampleRate.
                        rg.Data += string.Format(" {0}", this.m_objSmartReader.ConvertToTime((this.m_objSmartReader.Readings / this.m_objSmartReader.NoActive) * m_objSmartReader.SampleRate));

                        //Memory Occupation Statistic
                        float flCal = this.m_objSmartReader.Readings;
                        // The percentage is taken against 32767 slots regardless of NoActive. For
                        // example, 16384 readings gives 16384 / 32767 * 100 = 50.0015, shown as 50
                        // after rounding to two places.
                        flCal /= 32767.0f;
                        flCal *= 100;

                        // For example, 100 readings gives 100 / 32767 * 100 = 0.30518, shown as "(
                        // 0.31% ... )" after rounding to two places.
                        rg.Data += string.Format(" ( {0}% {1} )", Math.Round(flCal, 2), SRLogger.RM.GetString("MemoryOccupied", SRLogger.CI));
                    }
                }

                //Sample Interval Group
                SmartReaderGrid.Rows[2].AllowEditing = false;
                // Level 2 places the sampling-interval caption under the level-1 status node. Its
                // value row 3 follows it in the tree.
                SmartReaderGrid.Rows[2].IsNode = true;
                SmartReaderGrid.Rows[2].Node.Level = 2;
                SmartReaderGrid.Rows[2].Node.Collapsed = false;
                rg = this.SmartReaderGrid.GetCellRange(2, 0, 2, 0);
                rg.Data = SRLogger.RM.GetString("SamplingInterval", SRLogger.CI);
                rg.Style = rg.Style = Custom_Style5;

                SmartReaderGrid.Rows[2].AllowMerging = true;

                // The memory caption row mirrors the sampling-interval row, with its value row 5
                // beneath it.
                SmartReaderGrid.Rows[4].AllowEditing = false;
                SmartReaderGrid.Rows[4].IsNode = true;
                SmartReaderGrid.Rows[4].Node.Level = 2;
                SmartReaderGrid.Rows[4].Node.Collapsed = false;
                rg = this.SmartReaderGrid.GetCellRange(4, 0, 4, 0);
                rg.Data = SRLogger.RM.GetString("Memory", SRLogger.CI);
                rg.Style = rg.Style = Custom_Style5;

                SmartReaderGrid.Rows[4].AllowMerging = true;

                // The sampling-interval and memory caption rows start hidden under the collapsed
                // status node. AfterCollapse refills their captions when row 1 is expanded.
                SmartReaderGrid.Rows[2].Visible = false;
                SmartReaderGrid.Rows[4].Visible = false;

                // Captions for the day, hour, minute and second parts of the interval, bold on
                // gray, over the values in row 3.
                rg = this.SmartReaderGrid.GetCellRange(2, 1, 2, 5);
                rg.Style = rg.Style = Custom_Style1;

                SmartReaderGrid[2, 1] = SRLogger.RM.GetString("Day", SRLogger.CI);
                SmartReaderGrid[2, 2] = SRLogger.RM.GetString("Hour", SRLogger.CI);
                SmartReaderGrid[2, 3] = SRLogger.RM.GetString("Minute", SRLogger.CI);
                SmartReaderGrid[2, 4] = SRLogger.RM.GetString("Second", SRLogger.CI);
                // m_IsQuestion selects the fifth column caption: 0 gives none, 1 gives battery
                // switch, 2 gives accumulate mode. Any other value leaves the previous text in
                // place.
                if (this.m_objSmartReader.m_IsQuestion == 0)
                {
                    SmartReaderGrid[2, 5] = string.Empty;
                }
                else
                {
                    if (this.m_objSmartReader.m_IsQuestion == 1)
                        SmartReaderGrid[2, 5] = SRLogger.RM.GetString("BatterySwitch", SRLogger.CI);
                    else if (this.m_objSmartReader.m_IsQuestion == 2)
                        SmartReaderGrid[2, 5] = SRLogger.RM.GetString("AccumulateMode", SRLogger.CI);
                }

                // Column 0 of value row 3 gets the white style but no text.
                rg = this.SmartReaderGrid.GetCellRange(3, 0, 3, 0);
                rg.Style = rg.Style = Custom_Style2;


                rg = this.SmartReaderGrid.GetCellRange(3, 1, 3, 3);
                rg.Style = rg.Style = Custom_Style2;

                // The interval parts arrive as ready-made strings from the logger. This code only
                // places them and does no arithmetic on them.
                SmartReaderGrid[3, 1] = this.m_objSmartReader.m_strDays;
                SmartReaderGrid[3, 2] = this.m_objSmartReader.m_strHours;
                SmartReaderGrid[3, 3] = this.m_objSmartReader.m_strMins;

                rg = this.SmartReaderGrid.GetCellRange(3, 4, 3, 4);
                rg.Style = rg.Style = Custom_Style2;
                SmartReaderGrid[3, 4] = this.m_objSmartReader.m_strSecs;

                // Column 5 of row 3 shows Enabled or Disabled only when there is a caption above
                // it, that is, when m_IsQuestion is 1 or more.
                if (this.m_objSmartReader.m_IsQuestion >= 1)
                {
                    rg = this.SmartReaderGrid.GetCellRange(3, 5, 3, 5);
                    rg.Style = rg.Style = Custom_Style2;
                    // An Answer of 1 shows Enabled, and any other value shows Disabled.
                    if (this.m_objSmartReader.Answer == 1)
                    {
                        rg.Data = SRLogger.RM.GetString("Enabled", SRLogger.CI);
                    }
                    else
                    {
                        rg.Data = SRLogger.RM.GetString("Disabled", SRLogger.CI);
                    }
                }
                else if (this.m_objSmartReader.m_IsQuestion == 0)
                {
                    // With no question, column 5 keeps the white style but receives no text,
                    // matching its empty caption. A negative m_IsQuestion takes neither branch and
                    // leaves the cell untouched.
                    rg = this.SmartReaderGrid.GetCellRange(3, 5, 3, 5);
                    rg.Style = rg.Style = Custom_Style2;
                }

                // The memory captions fill columns 1-3. Columns 4 and 5 of this range get the
                // caption style but no text.
                rg = this.SmartReaderGrid.GetCellRange(4, 1, 4, 5);

                SmartReaderGrid[4, 1] = SRLogger.RM.GetString("Usage", SRLogger.CI);
                SmartReaderGrid[4, 2] = SRLogger.RM.GetString("StartTime", SRLogger.CI);
                SmartReaderGrid[4, 3] = SRLogger.RM.GetString("EndTime", SRLogger.CI);

                rg.Style = rg.Style = Custom_Style1;

                // Row 5 carries the memory values under those captions: the memory mode in column
                // 1, the start time in column 2 and the end time in column 3.
                rg = this.SmartReaderGrid.GetCellRange(5, 0, 5, 0);
                rg.Style = rg.Style = Custom_Style2;

                rg = this.SmartReaderGrid.GetCellRange(5, 1, 5, 1);
                rg.Style = rg.Style = Custom_Style2;

                // FillAndStop 1 shows SWF and 0 shows FIFO. Any other value leaves the cell's old
                // text.
                if (this.m_objSmartReader.FillAndStop == 1)
                {
                    rg.Data = SRLogger.RM.GetString("SWF", SRLogger.CI);
                }
                else if (this.m_objSmartReader.FillAndStop == 0)
                {
                    rg.Data = SRLogger.RM.GetString("FIFO", SRLogger.CI);
                }

                rg = this.SmartReaderGrid.GetCellRange(5, 2, 5, 2);
                rg.Style = rg.Style = Custom_Style2;
                // The start time is shown in the current culture's default date format, the same
                // way the start-time status text shows it.
                rg.Data = m_objSmartReader.m_SRStartTime.ToString();

                // When the last record time is earlier than the first, the end time is forced to
                // the start time before it is displayed below. This also changes the logger's
                // stored value, not just the grid.
                if (this.m_objSmartReader.LastTimeUTC.Ticks < this.m_objSmartReader.FirstTimeUTC.Ticks)
                {
                    this.m_objSmartReader.m_SREndTime = this.m_objSmartReader.m_SRStartTime;
                }

                rg = this.SmartReaderGrid.GetCellRange(5, 3, 5, 3);
                string strBit = m_objSmartReader.ExtractFlagBits(this.m_objSmartReader.m_intChannels);
                m_objSmartReader.StringCount(strBit);

                // m_SREndTime is read after the correction above, so a record range that runs
                // backwards shows the start time in both columns.
                rg.Data = m_objSmartReader.m_SREndTime.ToString();
                rg.Style = rg.Style = Custom_Style2;

                // Columns 4-5 of row 5 get the value style only, since no captions sit above them.
                rg = this.SmartReaderGrid.GetCellRange(5, 4, 5, 5);
                rg.Style = rg.Style = Custom_Style2;

                //Realtime Value
                if (strFlag.Substring(0, 1) == "1")
                {
                    // Channel 0's block: header row 6 becomes a collapsed level-1 node, and its
                    // detail, calibration and value rows start hidden.
                    rg = this.SmartReaderGrid.GetCellRange(6, 0, 6, 0);
                    SmartReaderGrid.Rows[6].IsNode = true;
                    SmartReaderGrid.Rows[6].Node.Collapsed = true;
                    SmartReaderGrid.Rows[6].Node.Level = 1;

                    // The check box in column 0 shows the channel's IsActive flag as it was at the
                    // time of this call. Only another UpdateControls call refreshes it.
                    if (this.m_objSmartReader.Channels[0].IsActive)
                        SmartReaderGrid.SetCellCheck(6, 0, CheckEnum.Checked);
                    else
                        SmartReaderGrid.SetCellCheck(6, 0, CheckEnum.Unchecked);

                    rg.Style = rg.Style = Custom_Style1;
                    // The header caption comes from a per-channel resource key, Name0 to Name7,
                    // and not from the channel's description. The description appears in column 1
                    // once the header is collapsed through AfterCollapse.
                    SmartReaderGrid[6, 0] = SRLogger.RM.GetString("Name0", SRLogger.CI);

                    // The three child rows are hidden here. AfterCollapse fills the detail row and
                    // rebuilds the calibration node when the header is toggled.
                    SmartReaderGrid.Rows[7].Visible = false;
                    SmartReaderGrid.Rows[8].Visible = false;
                    SmartReaderGrid.Rows[9].Visible = false;

                    // Calibration values are written into the hidden value row now, so they are
                    // already in place when the node is first expanded.
                    rg = this.SmartReaderGrid.GetCellRange(9, 1, 9, 3);
                    rg.Style = rg.Style = Custom_Style2;
                    SmartReaderGrid[9, 1] = strLowCal[0];
                    SmartReaderGrid[9, 2] = strMidCal[0];
                    SmartReaderGrid[9, 3] = strHighCal[0];

                }
                else if (strFlag.Substring(0, 1) == "0")
                {
                    // An absent channel hides all four of its rows, header included, so nothing of
                    // it shows and UpdateRealtime skips it.
                    for (i = 6; i <= 9; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = false;
                    }
                }

                if (strFlag.Substring(1, 1) == "1")
                {
                    // Channel 1 repeats the same pattern four rows down: header 10, detail 11,
                    // calibration 12, values 13.
                    rg = this.SmartReaderGrid.GetCellRange(10, 0, 10, 0);
                    SmartReaderGrid.Rows[10].IsNode = true;
                    SmartReaderGrid.Rows[10].Node.Collapsed = true;
                    SmartReaderGrid.Rows[10].Node.Level = 1;

                    if (this.m_objSmartReader.Channels[1].IsActive)
                        SmartReaderGrid.SetCellCheck(10, 0, CheckEnum.Checked);
                    else
                        SmartReaderGrid.SetCellCheck(10, 0, CheckEnum.Unchecked);

                    rg.Style = rg.Style = Custom_Style1;
                    SmartReaderGrid[10, 0] = SRLogger.RM.GetString("Name1", SRLogger.CI);

                    SmartReaderGrid.Rows[11].Visible = false;
                    SmartReaderGrid.Rows[12].Visible = false;
                    SmartReaderGrid.Rows[13].Visible = false;

                    // Here the values are written before the style is applied. The result is the
                    // same as in channel 0, because both act on the same cells.
                    rg = this.SmartReaderGrid.GetCellRange(13, 1, 13, 3);
                    SmartReaderGrid[13, 1] = strLowCal[1];
                    SmartReaderGrid[13, 2] = strMidCal[1];
                    SmartReaderGrid[13, 3] = strHighCal[1];
                    rg.Style = rg.Style = Custom_Style2;

                }
                else if (strFlag.Substring(1, 1) == "0")
                {
                    for (i = 10; i <= 13; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = false;
                    }
                }

                if (strFlag.Substring(2, 1) == "1")
                {
                    // Channel 2 uses rows 14-17, with its caption from the Name2 resource.
                    rg = this.SmartReaderGrid.GetCellRange(14, 0, 14, 0);
                    SmartReaderGrid.Rows[14].IsNode = true;
                    SmartReaderGrid.Rows[14].Node.Collapsed = true;
                    SmartReaderGrid.Rows[14].Node.Level = 1;

                    if (this.m_objSmartReader.Channels[2].IsActive)
                        SmartReaderGrid.SetCellCheck(14, 0, CheckEnum.Checked);
                    else
                        SmartReaderGrid.SetCellCheck(14, 0, CheckEnum.Unchecked);

                    SmartReaderGrid[14, 0] = SRLogger.RM.GetString("Name2", SRLogger.CI);
                    rg.Style = rg.Style = Custom_Style1;

                    SmartReaderGrid.Rows[15].Visible = false;
                    SmartReaderGrid.Rows[16].Visible = false;
                    SmartReaderGrid.Rows[17].Visible = false;
                    rg = this.SmartReaderGrid.GetCellRange(17, 1, 17, 3);
                    rg.Style = rg.Style = Custom_Style2;
                    SmartReaderGrid[17, 1] = strLowCal[2];
                    SmartReaderGrid[17, 2] = strMidCal[2];
                    SmartReaderGrid[17, 3] = strHighCal[2];
                }
                else if (strFlag.Substring(2, 1) == "0")
                {
                    for (i = 14; i <= 17; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = false;
                    }
                }

                if (strFlag.Substring(3, 1) == "1")
                {
                    // Channel 3 uses rows 18-21, with its caption from the Name3 resource.
                    rg = this.SmartReaderGrid.GetCellRange(18, 0, 18, 0);
                    SmartReaderGrid.Rows[18].IsNode = true;
                    SmartReaderGrid.Rows[18].Node.Collapsed = true;
                    SmartReaderGrid.Rows[18].Node.Level = 1;

                    if (this.m_objSmartReader.Channels[3].IsActive)
                        SmartReaderGrid.SetCellCheck(18, 0, CheckEnum.Checked);
                    else
                        SmartReaderGrid.SetCellCheck(18, 0, CheckEnum.Unchecked);

                    SmartReaderGrid[18, 0] = SRLogger.RM.GetString("Name3", SRLogger.CI);
                    rg.Style = rg.Style = Custom_Style1;

                    SmartReaderGrid.Rows[19].Visible = false;
                    SmartReaderGrid.Rows[20].Visible = false;
                    SmartReaderGrid.Rows[21].Visible = false;
                    rg = this.SmartReaderGrid.GetCellRange(21, 1, 21, 3);
                    rg.Style = rg.Style = Custom_Style2;
                    SmartReaderGrid[21, 1] = strLowCal[3];
                    SmartReaderGrid[21, 2] = strMidCal[3];
                    SmartReaderGrid[21, 3] = strHighCal[3];
                }
                else if (strFlag.Substring(3, 1) == "0")
                {
                    for (i = 18; i <= 21; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = false;
                    }
                }

                if (strFlag.Substring(4, 1) == "1")
                {
                    // Channel 4 uses rows 22-25, with its caption from the Name4 resource.
                    rg = this.SmartReaderGrid.GetCellRange(22, 0, 22, 0);
                    SmartReaderGrid.Rows[22].IsNode = true;
                    SmartReaderGrid.Rows[22].Node.Collapsed = true;
                    SmartReaderGrid.Rows[22].Node.Level = 1;

                    if (this.m_objSmartReader.Channels[4].IsActive)
                        SmartReaderGrid.SetCellCheck(22, 0, CheckEnum.Checked);
                    else
                        SmartReaderGrid.SetCellCheck(22, 0, CheckEnum.Unchecked);

                    SmartReaderGrid[22, 0] = SRLogger.RM.GetString("Name4", SRLogger.CI);
                    rg.Style = rg.Style = Custom_Style1;

                    SmartReaderGrid.Rows[23].Visible = false;
                    SmartReaderGrid.Rows[24].Visible = false;
                    SmartReaderGrid.Rows[25].Visible = false;
                    rg = this.SmartReaderGrid.GetCellRange(25, 1, 25, 3);
                    rg.Style = rg.Style = Custom_Style2;
                    SmartReaderGrid[25, 1] = strLowCal[4];
                    SmartReaderGrid[25, 2] = strMidCal[4];
                    SmartReaderGrid[25, 3] = strHighCal[4];
                }
                else if (strFlag.Substring(4, 1) == "0")
                {
                    for (i = 22; i <= 25; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = false;
                    }
                }

                if (strFlag.Substring(5, 1) == "1")
                {
                    // Channel 5 uses rows 26-29, with its caption from the Name5 resource.
                    rg = this.SmartReaderGrid.GetCellRange(26, 0, 26, 0);
                    SmartReaderGrid.Rows[26].IsNode = true;
                    SmartReaderGrid.Rows[26].Node.Collapsed = true;
                    SmartReaderGrid.Rows[26].Node.Level = 1;

                    if (this.m_objSmartReader.Channels[5].IsActive)
                        SmartReaderGrid.SetCellCheck(26, 0, CheckEnum.Checked);
                    else
                        SmartReaderGrid.SetCellCheck(26, 0, CheckEnum.Unchecked);

                    SmartReaderGrid[26, 0] = SRLogger.RM.GetString("Name5", SRLogger.CI);
                    rg.Style = rg.Style = Custom_Style1;

                    SmartReaderGrid.Rows[27].Visible = false;
                    SmartReaderGrid.Rows[28].Visible = false;
                    SmartReaderGrid.Rows[29].Visible = false;
                    rg = this.SmartReaderGrid.GetCellRange(29, 1, 29, 3);
                    rg.Style = rg.Style = Custom_Style2;
                    SmartReaderGrid[29, 1] = strLowCal[5];
                    SmartReaderGrid[29, 2] = strMidCal[5];
                    SmartReaderGrid[29, 3] = strHighCal[5];
                }
                else if (strFlag.Substring(5, 1) == "0")
                {
                    for (i = 26; i <= 29; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = false;
                    }
                }

                if (strFlag.Substring(6, 1) == "1")
                {
                    // Channel 6 uses rows 30-33, with its caption from the Name6 resource.
                    rg = this.SmartReaderGrid.GetCellRange(30, 0, 30, 0);
                    SmartReaderGrid.Rows[30].IsNode = true;
                    SmartReaderGrid.Rows[30].Node.Collapsed = true;
                    SmartReaderGrid.Rows[30].Node.Level = 1;

                    if (this.m_objSmartReader.Channels[6].IsActive)
                        SmartReaderGrid.SetCellCheck(30, 0, CheckEnum.Checked);
                    else
                        SmartReaderGrid.SetCellCheck(30, 0, CheckEnum.Unchecked);

                    SmartReaderGrid[30, 0] = SRLogger.RM.GetString("Name6", SRLogger.CI);
                    rg.Style = rg.Style = Custom_Style1;

                    SmartReaderGrid.Rows[31].Visible = false;
                    SmartReaderGrid.Rows[32].Visible = false;
                    SmartReaderGrid.Rows[33].Visible = false;

                    rg = this.SmartReaderGrid.GetCellRange(33, 1, 33, 3);
                    rg.Style = rg.Style = Custom_Style2;
                    SmartReaderGrid[33, 1] = strLowCal[6];
                    SmartReaderGrid[33, 2] = strMidCal[6];
                    SmartReaderGrid[33, 3] = strHighCal[6];
                }
                else if (strFlag.Substring(6, 1) == "0")
                {
                    for (i = 30; i <= 33; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = false;
                    }
                }

                if (strFlag.Substring(7, 1) == "1")
                {
                    // Channel 7 is the last block, rows 34-37, ending at the grid's final row.
                    rg = this.SmartReaderGrid.GetCellRange(34, 0, 34, 0);
                    SmartReaderGrid.Rows[34].IsNode = true;
                    SmartReaderGrid.Rows[34].Node.Collapsed = true;
                    SmartReaderGrid.Rows[34].Node.Level = 1;

                    if (this.m_objSmartReader.Channels[7].IsActive)
                        SmartReaderGrid.SetCellCheck(34, 0, CheckEnum.Checked);
                    else
                        SmartReaderGrid.SetCellCheck(34, 0, CheckEnum.Unchecked);

                    SmartReaderGrid[34, 0] = SRLogger.RM.GetString("Name7", SRLogger.CI);
                    rg.Style = rg.Style = Custom_Style1;

                    SmartReaderGrid.Rows[35].Visible = false;
                    SmartReaderGrid.Rows[36].Visible = false;
                    // Row 37 was skipped by the editing loop at the top of this method, but the
                    // grid's own AllowEditing is false from the designer settings.
                    SmartReaderGrid.Rows[37].Visible = false;
                    rg = this.SmartReaderGrid.GetCellRange(37, 1, 37, 3);
                    rg.Style = rg.Style = Custom_Style2;
                    SmartReaderGrid[37, 1] = strLowCal[7];
                    SmartReaderGrid[37, 2] = strMidCal[7];
                    SmartReaderGrid[37, 3] = strHighCal[7];
                }
                else if (strFlag.Substring(7, 1) == "0")
                {
                    for (i = 34; i <= 37; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = false;
                    }
                }


                // The control width is set wider than the grid width set above.
                Width = 785;
                #endregion
            }
            catch (Exception Exc)
            {
                // Errors are shown as a prompt and not rethrown, so the grid keeps whatever was
                // written before the failure. The prompt title joins the logger name with this
                // method's name.
                Preferences.PrefsSingleton.PromptMsg(this.m_objSmartReader.LoggerName + " UpdateControls", Exc.Message, PromptType.Error);
            }
        }
        #endregion

        #region     UpdateRealtime
        /// <summary>
        /// Live values go into column 2 of the channel's header row while it is collapsed, and into
        /// the detail row j+1 while it is expanded, because the header shows captions when open.
        /// Unflagged channels are skipped and keep whatever their cells held.
        /// </summary>
        public void UpdateRealtime()
        {

            // A timer callback may call this from a pool thread. In that case the call is queued
            // and this method returns before any cell changes.
            if (InvokeRequired)
            {
                UpdateRealtimeDelegate del = new UpdateRealtimeDelegate(UpdateRealtime);
                BeginInvoke(del);
                return;
            }

            int i, j;
            string strVal = string.Empty;

            // The mask is read again on each call, so a channel whose flag turns "0" stops being
            // updated here even before the next full redraw.
            strVal = this.m_objSmartReader.ExtractFlagBits(this.m_objSmartReader.m_intChannels);

            // j and i advance together, so j always equals 6 + 4 * i. For example, i = 5 pairs
            // with header row 26.
            j = 6;
            i = 0;

            // j steps through the header rows 6, 10, ..., 34, and i is the matching channel index
            // 0-7.
            for (; j <= 34; j += 4)
            {
                // Collapsed header: the live value sits in column 2 of the header, next to the
                // description written there by AfterCollapse.
                if (SmartReaderGrid.Rows[j].Node.Collapsed == true)
                {
                    if (strVal.Substring(i, 1) == "1")
                    {
                        // EngString is written as it stands. An inactive channel shows the
                        // Inactive resource text instead.
                        if (this.m_objSmartReader.Channels[i].IsActive == true)
                            SmartReaderGrid[j, 2] = this.m_objSmartReader.Channels[i].EngString;
                        else
                            SmartReaderGrid[j, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);
                    }
                    
                }
                else
                {
                    // Expanded header: column 2 of the header now holds the RealtimeValue caption,
                    // so the value goes one row down into the detail row.
                    if (strVal.Substring(i, 1) == "1")
                    {
                        if (this.m_objSmartReader.Channels[i].IsActive == true)
                            SmartReaderGrid[j + 1, 2] = this.m_objSmartReader.Channels[i].EngString;
                        else
                            SmartReaderGrid[j + 1, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);
                    }
                        
                }

                i++;
            }

            // Refresh forces a repaint so the new values show even when nothing else invalidates
            // the grid.
            SmartReaderGrid.Refresh();
        }
        #endregion

        #region     SmartReaderGrid_AfterCollapse
        /// <summary>
        /// SmartReaderGrid_AfterCollapse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SmartReaderGrid_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // The grid raises this after a node is collapsed or expanded. e.Row picks the branch,
            // and the node's Collapsed property tells which way it went. Every path, including
            // rows without a branch, ends by recomputing the panel height from the visible rows.
            try
            {
                C1.Win.C1FlexGrid.CellRange rg;
                // The flag string is read once per event, and every re-hide loop below uses this
                // copy.
                string strVal = this.m_objSmartReader.ExtractFlagBits(this.m_objSmartReader.m_intChannels);
                int i, j, k, l, n2, n3, n4, n5, n6, n7, n8, n9, n10;
                int p, m, n, o, row1, row2, row3;
                int row;

                int z, y, x;
                // Counts visible rows for the height calculation at the end of the method.
                int lines = 0;

                if (e.Row == 1)
                {
                    // Column 0 is the tree column. An event reporting any other column changes
                    // nothing but the height.
                    if (e.Col == 0)
                    {
                        // When collapsing the status node, the group captions are cleared. When
                        // expanding it, they are written back and restyled.
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            rg = this.SmartReaderGrid.GetCellRange(2, 0, 2, 0);
                            rg.Data = string.Empty;

                            rg = this.SmartReaderGrid.GetCellRange(4, 0, 4, 0);
                            rg.Data = string.Empty;
                        }
                        else
                        {
                            rg = this.SmartReaderGrid.GetCellRange(2, 0, 2, 0);
                            rg.Style = rg.Style = Custom_Style5;
                            rg.Data = SRLogger.RM.GetString("SamplingInterval", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(4, 0, 4, 0);
                            rg.Style = rg.Style = Custom_Style5;
                            rg.Data = SRLogger.RM.GetString("Memory", SRLogger.CI);
                        }
                    }
                }
                else if (e.Row == 2)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            // Collapsing the sampling-interval node blanks its captions in columns
                            // 1-5 and switches them to the plain bold style.
                            rg = this.SmartReaderGrid.GetCellRange(2, 1, 2, 5);

                            rg.Data = string.Empty;
                            rg.Style = rg.Style = Custom_Style3;
                        }
                        else
                        {
                            // Expanding restores the same captions, and the same fifth-column rule
                            // for m_IsQuestion, that UpdateControls writes.
                            rg = this.SmartReaderGrid.GetCellRange(2, 1, 2, 5);
                            rg.Style = rg.Style = Custom_Style1;

                            SmartReaderGrid[2, 1] = SRLogger.RM.GetString("Day", SRLogger.CI);
                            SmartReaderGrid[2, 2] = SRLogger.RM.GetString("Hour", SRLogger.CI);
                            SmartReaderGrid[2, 3] = SRLogger.RM.GetString("Minute", SRLogger.CI);
                            SmartReaderGrid[2, 4] = SRLogger.RM.GetString("Second", SRLogger.CI);
                            if (this.m_objSmartReader.m_IsQuestion == 0)
                            {
                                SmartReaderGrid[2, 5] = string.Empty;
                            }
                            else
                            {
                                if (this.m_objSmartReader.m_IsQuestion == 1)
                                    SmartReaderGrid[2, 5] = SRLogger.RM.GetString("BatterySwitch", SRLogger.CI);
                                else if (this.m_objSmartReader.m_IsQuestion == 2)
                                    SmartReaderGrid[2, 5] = SRLogger.RM.GetString("AccumulateMode", SRLogger.CI);
                            }
                        }
                    }
                }
                else if (e.Row == 4)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            // Collapsing the memory node blanks its captions in columns 1-5 of row
                            // 4.
                            rg = this.SmartReaderGrid.GetCellRange(4, 1, 4, 5);
                            // This turns off editing for the whole of column 0, not only for row
                            // 4, since e.Col is 0 on this path.
                            this.SmartReaderGrid.Cols[e.Col].AllowEditing = false;

                            rg.Style = rg.Style = Custom_Style3;
                            rg.Data = string.Empty;
                        }
                        else
                        {
                            // Expanding writes the Usage, Start time and End time captions back
                            // into row 4.
                            rg = this.SmartReaderGrid.GetCellRange(4, 1, 4, 5);

                            SmartReaderGrid[4, 1] = SRLogger.RM.GetString("Usage", SRLogger.CI);
                            SmartReaderGrid[4, 2] = SRLogger.RM.GetString("StartTime", SRLogger.CI);
                            SmartReaderGrid[4, 3] = SRLogger.RM.GetString("EndTime", SRLogger.CI);

                            // This range gets Style3, while UpdateControls gives the same range
                            // Style1.
                            rg.Style = rg.Style = Custom_Style3;

                            // Expanding a node makes the grid show its child rows again, including
                            // those of unflagged channels. This loop hides every unflagged
                            // channel's four rows once more.
                            i = 0;
                            j = 6;
                            for (; i <= 7; i++)
                            {
                                if (strVal.Substring(i, 1) == "0")
                                {
                                    for (m = j; m <= j + 3; m++)
                                    {
                                        SmartReaderGrid.Rows[m].Visible = false;
                                    }
                                }

                                // j moves on to the next channel's header row whether or not
                                // anything was hidden, keeping j = 6 + 4 * i.
                                j += 4;
                            }
                        }
                    }
                }
                else if (e.Row == 6)
                {
                    if (e.Col == 0)
                    {
                        // A collapsed channel header shows its description and live value inline,
                        // mirrored in the detail row. The calibration child is rebuilt as a
                        // collapsed level-2 node on every collapse.
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            // Columns 1-2 of the collapsed header take the description and the
                            // live value, so both remain readable while the detail row is hidden.
                            rg = this.SmartReaderGrid.GetCellRange(6, 1, 6, 2);
                            rg.Style = rg.Style = Custom_Style3;
                            // Merging is enabled on a channel header only when it collapses.
                            // UpdateControls leaves channel header rows unmerged.
                            this.SmartReaderGrid.Rows[6].AllowMerging = true;
                            SmartReaderGrid[6, 1] = strDescription[0];
                            // This uses the same active test as UpdateRealtime, so collapsing
                            // shows a current value without waiting for the next realtime update.
                            if (this.m_objSmartReader.Channels[0].IsActive == true)
                                SmartReaderGrid[6, 2] = m_objSmartReader.Channels[0].EngString;
                            else
                                SmartReaderGrid[6, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(6, 3, 6, 5);
                            rg.Style = rg.Style = Custom_Style3;
                            rg.Data = string.Empty;

                            // Detail row 7 repeats the description and value under the captions
                            // that the expanded header shows.
                            rg = this.SmartReaderGrid.GetCellRange(7, 0, 7, 2);
                            rg.Style = rg.Style = Custom_Style2;
                            SmartReaderGrid[7, 1] = strDescription[0];
                            if (this.m_objSmartReader.Channels[0].IsActive == true)
                                SmartReaderGrid[7, 2] = m_objSmartReader.Channels[0].EngString;
                            else
                                SmartReaderGrid[7, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            // All three cells of columns 3-5 receive the equation, and merging on
                            // row 7 lets it show once across them.
                            rg = this.SmartReaderGrid.GetCellRange(7, 3, 7, 5);
                            this.SmartReaderGrid.Rows[7].AllowMerging = true;
                            rg.Style = rg.Style = Custom_Style2;
                            rg.Data = strEquation[0];

                            // The range covers all of row 8, so Style5 applies both to the
                            // Calibration caption and to the empty cells beside it.
                            rg = this.SmartReaderGrid.GetCellRange(8, 0, 8, 5);
                            SmartReaderGrid.Rows[8].IsNode = true;
                            SmartReaderGrid.Rows[8].Node.Collapsed = true;
                            SmartReaderGrid.Rows[8].Node.Level = 2;
                            SmartReaderGrid[8, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI);
                            rg.Style = rg.Style = Custom_Style5;
                        }
                        else
                        {
                            // Expanded, the header turns into column captions for the detail row
                            // beneath it, and columns 4-5 are cleared.
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                // rg points at row 8, columns 1-5, so Style1 lands on the
                                // calibration row and not on the header row whose captions are set
                                // below.
                                rg = this.SmartReaderGrid.GetCellRange(8, 1, 8, 5);
                                SmartReaderGrid[6, 1] = SRLogger.RM.GetString("Description", SRLogger.CI);
                                SmartReaderGrid[6, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI);
                                SmartReaderGrid[6, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI);
                                SmartReaderGrid[6, 4] = string.Empty;
                                SmartReaderGrid[6, 5] = string.Empty;
                                rg.Style = rg.Style = Custom_Style1;
                            }
                        }
                    }
                }
                else if (e.Row == 8)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            // Collapsing the calibration node blanks its Low, Mid and High
                            // captions and refills value row 9 from the SetDefaults strings.
                            rg = this.SmartReaderGrid.GetCellRange(8, 1, 8, 5);
                            rg.Data = string.Empty;
                            rg = this.SmartReaderGrid.GetCellRange(9, 0, 9, 5);
                            // Only channel 0's value row is marked editable here, and the grid's
                            // own AllowEditing is false.
                            this.SmartReaderGrid.Rows[9].AllowEditing = true;
                            rg.Style = rg.Style = Custom_Style2;

                            SmartReaderGrid[9, 1] = strLowCal[0];
                            SmartReaderGrid[9, 2] = strMidCal[0];
                            SmartReaderGrid[9, 3] = strHighCal[0];

                            // The span column and its "Ext" caption appear only when the
                            // description is exactly "Pressure", compared case-sensitively.
                            if (this.m_objSmartReader.Channels[0].Description == "Pressure")
                            {
                                // The pressure check reads the channel's current Description, not
                                // the strDescription copy taken in SetDefaults.
                                SmartReaderGrid[9, 4] = strSpan[0];
                            }
                        }
                        else
                        {
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                // Expanding shows captions over the value row: Low, Mid and High,
                                // plus Ext for a pressure channel.
                                SmartReaderGrid[8, 1] = SRLogger.RM.GetString("Low", SRLogger.CI);
                                SmartReaderGrid[8, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI);
                                SmartReaderGrid[8, 3] = SRLogger.RM.GetString("High", SRLogger.CI);

                                if (this.m_objSmartReader.Channels[0].Description == "Pressure")
                                    SmartReaderGrid[8, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI);

                                // Expanding channel 0's calibration node can reveal rows below it.
                                // Channels 1-7 that are unflagged are hidden again, starting at
                                // row 10. Each later calibration branch does the same from its own
                                // next channel onward.
                                k = 1;
                                l = 10;
                                for (; k <= 7; k++)
                                {
                                    if (strVal.Substring(k, 1) == "0")
                                    {
                                        for (n2 = l; n2 <= l + 3; n2++)
                                        {
                                            SmartReaderGrid.Rows[n2].Visible = false;
                                        }
                                    }

                                    // l steps four rows per channel, keeping l = 6 + 4 * k. For
                                    // example, k = 3 hides rows 18-21.
                                    l += 4;
                                }
                            }
                        }
                    }
                }
                else if (e.Row == 10)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            //Ch2 Realtime Value
                            rg = this.SmartReaderGrid.GetCellRange(10, 1, 10, 2);
                            // Channel 1's header at row 10 gets the same collapsed layout as
                            // channel 0 at row 6, from index 1 of the arrays.
                            this.SmartReaderGrid.Rows[10].AllowMerging = true;
                            rg.Style = rg.Style = Custom_Style3;
                            SmartReaderGrid[10, 1] = strDescription[1];
                            if (this.m_objSmartReader.Channels[1].IsActive == true)
                                SmartReaderGrid[10, 2] = m_objSmartReader.Channels[1].EngString;
                            else
                                SmartReaderGrid[10, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(10, 3, 10, 5);
                            rg.Style = rg.Style = Custom_Style3;
                            rg.Data = string.Empty;

                            rg = this.SmartReaderGrid.GetCellRange(11, 0, 11, 2);
                            rg.Style = rg.Style = Custom_Style2;
                            SmartReaderGrid[11, 1] = strDescription[1];
                            if (this.m_objSmartReader.Channels[1].IsActive == true)
                                SmartReaderGrid[11, 2] = m_objSmartReader.Channels[1].EngString;
                            else
                                SmartReaderGrid[11, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(11, 3, 11, 5);
                            this.SmartReaderGrid.Rows[11].AllowMerging = true;
                            rg.Style = rg.Style = Custom_Style2;
                            rg.Data = strEquation[1];

                            // Row 12 is rebuilt as channel 1's collapsed level-2 calibration node,
                            // styled across columns 0-5.
                            rg = this.SmartReaderGrid.GetCellRange(12, 0, 12, 5);
                            SmartReaderGrid.Rows[12].IsNode = true;
                            SmartReaderGrid.Rows[12].Node.Collapsed = true;
                            SmartReaderGrid.Rows[12].Node.Level = 2;
                            SmartReaderGrid[12, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI);
                            rg.Style = rg.Style = Custom_Style5;
                        }
                        else
                        {
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                // As for channel 0, rg points at the calibration row, here row 12,
                                // when Style1 is applied.
                                rg = this.SmartReaderGrid.GetCellRange(12, 1, 12, 5);
                                SmartReaderGrid[10, 1] = SRLogger.RM.GetString("Description", SRLogger.CI);
                                SmartReaderGrid[10, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI);
                                SmartReaderGrid[10, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI);
                                SmartReaderGrid[10, 4] = string.Empty;
                                SmartReaderGrid[10, 5] = string.Empty;
                                rg.Style = rg.Style = Custom_Style1;
                            }
                        }
                    }
                }
                else if (e.Row == 12)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            // Collapsing channel 1's calibration node clears row 12's captions and
                            // refills value row 13.
                            rg = this.SmartReaderGrid.GetCellRange(12, 1, 12, 5);
                            rg.Data = string.Empty;
                            rg = this.SmartReaderGrid.GetCellRange(13, 0, 13, 5);
                            rg.Style = rg.Style = Custom_Style2;

                            SmartReaderGrid[13, 1] = strLowCal[1];
                            SmartReaderGrid[13, 2] = strMidCal[1];
                            SmartReaderGrid[13, 3] = strHighCal[1];
                            if (this.m_objSmartReader.Channels[1].Description == "Pressure")
                            {
                                SmartReaderGrid[13, 4] = strSpan[1];
                            }
                        }
                        else
                        {
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                SmartReaderGrid[12, 1] = SRLogger.RM.GetString("Low", SRLogger.CI);
                                SmartReaderGrid[12, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI);
                                SmartReaderGrid[12, 3] = SRLogger.RM.GetString("High", SRLogger.CI);
                                if (this.m_objSmartReader.Channels[1].Description == "Pressure")
                                    SmartReaderGrid[12, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI);

                                // n3 is the channel index and n4 its header row. The loop covers
                                // channels 2-7, rows 14-37.
                                n3 = 2;
                                n4 = 14;
                                for (; n3 <= 7; n3++)
                                {
                                    if (strVal.Substring(n3, 1) == "0")
                                    {
                                        for (n5 = n4; n5 <= n4 + 3; n5++)
                                        {
                                            SmartReaderGrid.Rows[n5].Visible = false;
                                        }
                                    }

                                    n4 += 4;
                                }
                            }
                        }
                    }
                }
                else if (e.Row == 14)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            //Ch3 Realtime Value
                            rg = this.SmartReaderGrid.GetCellRange(14, 1, 14, 2);
                            // Channel 2's header at row 14 takes the collapsed layout from index 2
                            // of the arrays.
                            this.SmartReaderGrid.Rows[14].AllowMerging = true;
                            rg.Style = rg.Style = Custom_Style3;
                            SmartReaderGrid[14, 1] = strDescription[2];
                            if (this.m_objSmartReader.Channels[2].IsActive == true)
                                SmartReaderGrid[14, 2] = m_objSmartReader.Channels[2].EngString;
                            else
                                SmartReaderGrid[14, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(14, 3, 14, 5);
                            rg.Style = rg.Style = Custom_Style3;
                            rg.Data = string.Empty;

                            rg = this.SmartReaderGrid.GetCellRange(15, 0, 15, 2);
                            rg.Style = rg.Style = Custom_Style2;
                            SmartReaderGrid[15, 1] = strDescription[2];
                            if (this.m_objSmartReader.Channels[2].IsActive == true)
                                SmartReaderGrid[15, 2] = m_objSmartReader.Channels[2].EngString;
                            else
                                SmartReaderGrid[15, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(15, 3, 15, 5);
                            this.SmartReaderGrid.Rows[15].AllowMerging = true;
                            rg.Style = rg.Style = Custom_Style2;
                            rg.Data = strEquation[2];

                            rg = this.SmartReaderGrid.GetCellRange(16, 0, 16, 5);
                            SmartReaderGrid.Rows[16].IsNode = true;
                            // Level is set before Collapsed here, the reverse of the other
                            // channels. Row 16 still ends up as a collapsed level-2 node.
                            SmartReaderGrid.Rows[16].Node.Level = 2;
                            SmartReaderGrid.Rows[16].Node.Collapsed = true;
                            SmartReaderGrid[16, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI);
                            rg.Style = rg.Style = Custom_Style5;
                        }
                        else
                        {
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                // rg points at calibration row 16 when Style1 is applied.
                                rg = this.SmartReaderGrid.GetCellRange(16, 1, 16, 5);
                                SmartReaderGrid[14, 1] = SRLogger.RM.GetString("Description", SRLogger.CI);
                                SmartReaderGrid[14, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI);
                                SmartReaderGrid[14, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI);
                                SmartReaderGrid[14, 4] = string.Empty;
                                SmartReaderGrid[14, 5] = string.Empty;
                                rg.Style = rg.Style = Custom_Style1;
                            }
                        }
                    }
                }
                else if (e.Row == 16)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            rg = this.SmartReaderGrid.GetCellRange(16, 1, 16, 5);
                            rg.Data = string.Empty;
                            rg = this.SmartReaderGrid.GetCellRange(17, 0, 17, 5);
                            rg.Style = rg.Style = Custom_Style2;

                            // Channel 2's value row 17 receives the SetDefaults calibration
                            // strings, plus the span for a pressure channel.
                            SmartReaderGrid[17, 1] = strLowCal[2];
                            SmartReaderGrid[17, 2] = strMidCal[2];
                            SmartReaderGrid[17, 3] = strHighCal[2];
                            if (this.m_objSmartReader.Channels[2].Description == "Pressure")
                            {
                                SmartReaderGrid[17, 4] = strSpan[2];
                            }
                        }
                        else
                        {
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                SmartReaderGrid[16, 1] = SRLogger.RM.GetString("Low", SRLogger.CI);
                                SmartReaderGrid[16, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI);
                                SmartReaderGrid[16, 3] = SRLogger.RM.GetString("High", SRLogger.CI);
                                if (this.m_objSmartReader.Channels[2].Description == "Pressure")
                                    SmartReaderGrid[16, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI);

                                // m and n cover channels 3-7 and rows 18-37. After the last pass n
                                // is 38, which is never used as a row.
                                m = 3;
                                n = 18;
                                for (; m <= 7; m++)
                                {
                                    if (strVal.Substring(m, 1) == "0")
                                    {
                                        for (o = n; o <= n + 3; o++)
                                        {
                                            SmartReaderGrid.Rows[o].Visible = false;
                                        }
                                    }

                                    n += 4;
                                }
                            }
                        }
                    }
                }
                else if (e.Row == 18)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            // CHannel 4
                            rg = this.SmartReaderGrid.GetCellRange(18, 1, 18, 2);
                            // Channel 3's header at row 18 takes the collapsed layout from index 3
                            // of the arrays.
                            this.SmartReaderGrid.Rows[18].AllowMerging = true;
                            rg.Style = rg.Style = Custom_Style3;
                            SmartReaderGrid[18, 1] = strDescription[3];
                            if (this.m_objSmartReader.Channels[3].IsActive == true)
                                SmartReaderGrid[18, 2] = m_objSmartReader.Channels[3].EngString;
                            else
                                SmartReaderGrid[18, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(18, 3, 18, 5);
                            rg.Style = rg.Style = Custom_Style3;
                            rg.Data = string.Empty;

                            rg = this.SmartReaderGrid.GetCellRange(19, 0, 19, 2);
                            rg.Style = rg.Style = Custom_Style2;
                            SmartReaderGrid[19, 1] = strDescription[3];
                            if (this.m_objSmartReader.Channels[3].IsActive == true)
                                SmartReaderGrid[19, 2] = m_objSmartReader.Channels[3].EngString;
                            else
                                SmartReaderGrid[19, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(19, 3, 19, 5);
                            this.SmartReaderGrid.Rows[19].AllowMerging = true;
                            rg.Style = rg.Style = Custom_Style2;
                            rg.Data = strEquation[3];

                            rg = this.SmartReaderGrid.GetCellRange(20, 0, 20, 5);
                            SmartReaderGrid.Rows[20].IsNode = true;
                            SmartReaderGrid.Rows[20].Node.Collapsed = true;
                            SmartReaderGrid.Rows[20].Node.Level = 2;
                            SmartReaderGrid[20, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI);
                            rg.Style = rg.Style = Custom_Style5;
                        }
                        else
                        {
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                // rg points at calibration row 20 when Style1 is applied.
                                rg = this.SmartReaderGrid.GetCellRange(20, 1, 20, 5);
                                SmartReaderGrid[18, 1] = SRLogger.RM.GetString("Description", SRLogger.CI);
                                SmartReaderGrid[18, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI);
                                SmartReaderGrid[18, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI);
                                SmartReaderGrid[18, 4] = string.Empty;
                                SmartReaderGrid[18, 5] = string.Empty;
                                rg.Style = rg.Style = Custom_Style1;
                            }
                        }
                    }
                }
                else if (e.Row == 20)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            // Unlike the other calibration branches, this one also restyles the
                            // node's caption cell in column 0.
                            rg = this.SmartReaderGrid.GetCellRange(20, 0, 20, 0);
                            rg.Style = rg.Style = Custom_Style2;
                            rg = this.SmartReaderGrid.GetCellRange(20, 1, 20, 5);
                            rg.Data = string.Empty;
                            rg = this.SmartReaderGrid.GetCellRange(21, 0, 21, 5);
                            rg.Style = rg.Style = Custom_Style2;

                            // Channel 3's value row 21 receives the calibration strings, plus the
                            // span for a pressure channel.
                            SmartReaderGrid[21, 1] = strLowCal[3];
                            SmartReaderGrid[21, 2] = strMidCal[3];
                            SmartReaderGrid[21, 3] = strHighCal[3];
                            if (this.m_objSmartReader.Channels[3].Description == "Pressure")
                            {
                                SmartReaderGrid[21, 4] = strSpan[3];
                            }
                        }
                        else
                        {
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                SmartReaderGrid[20, 1] = SRLogger.RM.GetString("Low", SRLogger.CI);
                                SmartReaderGrid[20, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI);
                                SmartReaderGrid[20, 3] = SRLogger.RM.GetString("High", SRLogger.CI);
                                if (this.m_objSmartReader.Channels[3].Description == "Pressure")
                                    SmartReaderGrid[20, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI);

                                // n6 and n7 start at channel 4, row 22, and check every channel
                                // through channel 7, rows 34-37.
                                n6 = 4;
                                n7 = 22;
                                for (; n6 <= 7; n6++)
                                {
                                    if (strVal.Substring(n6, 1) == "0")
                                    {
                                        for (n8 = n7; n8 <= n7 + 3; n8++)
                                        {
                                            SmartReaderGrid.Rows[n8].Visible = false;
                                        }
                                    }

                                    n7 += 4;
                                }

                            }
                        }
                    }
                }
                else if (e.Row == 22)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            // CHannel 5 realtime value
                            rg = this.SmartReaderGrid.GetCellRange(22, 1, 22, 2);
                            // Channel 4's header at row 22 takes the collapsed layout from index 4
                            // of the arrays.
                            this.SmartReaderGrid.Rows[22].AllowMerging = true;
                            rg.Style = rg.Style = Custom_Style3;
                            SmartReaderGrid[22, 1] = strDescription[4];
                            if (this.m_objSmartReader.Channels[4].IsActive == true)
                                SmartReaderGrid[22, 2] = m_objSmartReader.Channels[4].EngString;
                            else
                                SmartReaderGrid[22, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(22, 3, 22, 5);
                            rg.Style = rg.Style = Custom_Style3;
                            rg.Data = string.Empty;

                            rg = this.SmartReaderGrid.GetCellRange(23, 0, 23, 2);
                            rg.Style = rg.Style = Custom_Style2;
                            SmartReaderGrid[23, 1] = strDescription[4];
                            if (this.m_objSmartReader.Channels[4].IsActive == true)
                                SmartReaderGrid[23, 2] = m_objSmartReader.Channels[4].EngString;
                            else
                                SmartReaderGrid[23, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(23, 3, 23, 5);
                            this.SmartReaderGrid.Rows[23].AllowMerging = true;
                            rg.Style = rg.Style = Custom_Style2;
                            rg.Data = strEquation[4];

                            rg = this.SmartReaderGrid.GetCellRange(24, 0, 24, 5);
                            SmartReaderGrid.Rows[24].IsNode = true;
                            SmartReaderGrid.Rows[24].Node.Collapsed = true;
                            SmartReaderGrid.Rows[24].Node.Level = 2;
                            SmartReaderGrid[24, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI);
                            rg.Style = rg.Style = Custom_Style5;
                        }
                        else
                        {
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                // rg points at calibration row 24 when Style1 is applied.
                                rg = this.SmartReaderGrid.GetCellRange(24, 1, 24, 5);
                                SmartReaderGrid[22, 1] = SRLogger.RM.GetString("Description", SRLogger.CI);
                                SmartReaderGrid[22, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI);
                                SmartReaderGrid[22, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI);
                                SmartReaderGrid[22, 4] = string.Empty;
                                SmartReaderGrid[22, 5] = string.Empty;
                                rg.Style = rg.Style = Custom_Style1;
                            }
                        }
                    }
                }
                else if (e.Row == 24)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            rg = this.SmartReaderGrid.GetCellRange(24, 1, 24, 5);
                            rg.Data = string.Empty;
                            rg = this.SmartReaderGrid.GetCellRange(25, 0, 25, 5);
                            rg.Style = rg.Style = Custom_Style2;

                            // Channel 4's value row 25 receives the calibration strings, plus the
                            // span for a pressure channel.
                            SmartReaderGrid[25, 1] = strLowCal[4];
                            SmartReaderGrid[25, 2] = strMidCal[4];
                            SmartReaderGrid[25, 3] = strHighCal[4];
                            if (this.m_objSmartReader.Channels[4].Description == "Pressure")
                            {
                                SmartReaderGrid[25, 4] = strSpan[4];
                            }
                        }
                        else
                        {
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                SmartReaderGrid[24, 1] = SRLogger.RM.GetString("Low", SRLogger.CI);
                                SmartReaderGrid[24, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI);
                                SmartReaderGrid[24, 3] = SRLogger.RM.GetString("High", SRLogger.CI);
                                if (this.m_objSmartReader.Channels[4].Description == "Pressure")
                                    SmartReaderGrid[24, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI);

                                // p and row cover channels 5-7, rows 26-37, and row1 walks the
                                // four rows of each.
                                p = 5;
                                row = 26;
                                for (; p <= 7; p++)
                                {
                                    if (strVal.Substring(p, 1) == "0")
                                    {
                                        for (row1 = row; row1 <= row + 3; row1++)
                                        {
                                            SmartReaderGrid.Rows[row1].Visible = false;
                                        }
                                    }

                                    row += 4;
                                }

                            }
                        }
                    }
                }
                else if (e.Row == 26)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            // Channel 6 Realtime Value
                            rg = this.SmartReaderGrid.GetCellRange(26, 1, 26, 2);
                            // Channel 5's header at row 26 takes the collapsed layout from index 5
                            // of the arrays.
                            this.SmartReaderGrid.Rows[26].AllowMerging = true;
                            rg.Style = rg.Style = Custom_Style3;
                            SmartReaderGrid[26, 1] = strDescription[5];
                            if (this.m_objSmartReader.Channels[5].IsActive == true)
                                SmartReaderGrid[26, 2] = m_objSmartReader.Channels[5].EngString;
                            else
                                SmartReaderGrid[26, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(26, 3, 26, 5);
                            rg.Style = rg.Style = Custom_Style3;
                            rg.Data = string.Empty;

                            rg = this.SmartReaderGrid.GetCellRange(27, 0, 27, 2);
                            rg.Style = rg.Style = Custom_Style2;
                            SmartReaderGrid[27, 1] = strDescription[5];
                            if (this.m_objSmartReader.Channels[5].IsActive == true)
                                SmartReaderGrid[27, 2] = m_objSmartReader.Channels[5].EngString;
                            else
                                SmartReaderGrid[27, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(27, 3, 27, 5);
                            this.SmartReaderGrid.Rows[27].AllowMerging = true;
                            rg.Style = rg.Style = Custom_Style2;
                            rg.Data = strEquation[5];

                            rg = this.SmartReaderGrid.GetCellRange(28, 0, 28, 5);
                            SmartReaderGrid.Rows[28].IsNode = true;
                            SmartReaderGrid.Rows[28].Node.Collapsed = true;
                            SmartReaderGrid.Rows[28].Node.Level = 2;
                            SmartReaderGrid[28, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI);
                            rg.Style = rg.Style = Custom_Style5;
                        }
                        else
                        {
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                // rg points at calibration row 28 when Style1 is applied.
                                rg = this.SmartReaderGrid.GetCellRange(28, 1, 28, 5);
                                SmartReaderGrid[26, 1] = SRLogger.RM.GetString("Description", SRLogger.CI);
                                SmartReaderGrid[26, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI);
                                SmartReaderGrid[26, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI);
                                SmartReaderGrid[26, 4] = string.Empty;
                                SmartReaderGrid[26, 5] = string.Empty;
                                rg.Style = rg.Style = Custom_Style1;
                            }
                        }
                    }
                }
                else if (e.Row == 28)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            rg = this.SmartReaderGrid.GetCellRange(28, 1, 28, 5);
                            rg.Data = string.Empty;
                            rg = this.SmartReaderGrid.GetCellRange(29, 0, 29, 5);
                            rg.Style = rg.Style = Custom_Style2;

                            // Channel 5's value row 29 receives the calibration strings, plus the
                            // span for a pressure channel.
                            SmartReaderGrid[29, 1] = strLowCal[5];
                            SmartReaderGrid[29, 2] = strMidCal[5];
                            SmartReaderGrid[29, 3] = strHighCal[5];
                            if (this.m_objSmartReader.Channels[5].Description == "Pressure")
                            {
                                SmartReaderGrid[29, 4] = strSpan[5];
                            }
                        }
                        else
                        {
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                SmartReaderGrid[28, 1] = SRLogger.RM.GetString("Low", SRLogger.CI);
                                SmartReaderGrid[28, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI);
                                SmartReaderGrid[28, 3] = SRLogger.RM.GetString("High", SRLogger.CI);
                                if (this.m_objSmartReader.Channels[5].Description == "Pressure")
                                    SmartReaderGrid[28, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI);

                                // x and y cover channels 6 and 7, rows 30-37.
                                x = 6;
                                y = 30;
                                for (; x <= 7; x++)
                                {
                                    if (strVal.Substring(x, 1) == "0")
                                    {
                                        for (z = y; z <= y + 3; z++)
                                        {
                                            SmartReaderGrid.Rows[z].Visible = false;
                                        }
                                    }

                                    y += 4;
                                }
                            }
                        }
                    }
                }
                else if (e.Row == 30)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            // Channel 7 Realtime Value
                            rg = this.SmartReaderGrid.GetCellRange(30, 1, 30, 2);
                            // Channel 6's header at row 30 takes the collapsed layout from index 6
                            // of the arrays.
                            this.SmartReaderGrid.Rows[30].AllowMerging = true;
                            rg.Style = rg.Style = Custom_Style3;
                            SmartReaderGrid[30, 1] = strDescription[6];
                            if (this.m_objSmartReader.Channels[6].IsActive == true)
                                SmartReaderGrid[30, 2] = m_objSmartReader.Channels[6].EngString;
                            else
                                SmartReaderGrid[30, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(30, 3, 30, 5);
                            rg.Style = rg.Style = Custom_Style3;
                            rg.Data = string.Empty;

                            rg = this.SmartReaderGrid.GetCellRange(31, 0, 31, 2);
                            rg.Style = rg.Style = Custom_Style2;
                            SmartReaderGrid[31, 1] = strDescription[6];
                            if (this.m_objSmartReader.Channels[6].IsActive == true)
                                SmartReaderGrid[31, 2] = m_objSmartReader.Channels[6].EngString;
                            else
                                SmartReaderGrid[31, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(31, 3, 31, 5);
                            this.SmartReaderGrid.Rows[31].AllowMerging = true;
                            rg.Style = rg.Style = Custom_Style2;
                            rg.Data = strEquation[6];

                            rg = this.SmartReaderGrid.GetCellRange(32, 0, 32, 5);
                            SmartReaderGrid.Rows[32].IsNode = true;
                            SmartReaderGrid.Rows[32].Node.Collapsed = true;
                            SmartReaderGrid.Rows[32].Node.Level = 2;
                            SmartReaderGrid[32, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI);
                            rg.Style = rg.Style = Custom_Style5;
                        }
                        else
                        {
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                // rg points at calibration row 32 when Style1 is applied.
                                rg = this.SmartReaderGrid.GetCellRange(32, 1, 32, 5);
                                SmartReaderGrid[30, 1] = SRLogger.RM.GetString("Description", SRLogger.CI);
                                SmartReaderGrid[30, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI);
                                SmartReaderGrid[30, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI);
                                SmartReaderGrid[30, 4] = string.Empty;
                                SmartReaderGrid[30, 5] = string.Empty;
                                rg.Style = rg.Style = Custom_Style1;
                            }
                        }
                    }
                }
                else if (e.Row == 32)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            rg = this.SmartReaderGrid.GetCellRange(32, 1, 32, 5);
                            rg.Data = string.Empty;
                            rg = this.SmartReaderGrid.GetCellRange(33, 0, 33, 5);
                            rg.Style = rg.Style = Custom_Style2;

                            // Channel 6's value row 33 receives the calibration strings, plus the
                            // span for a pressure channel.
                            SmartReaderGrid[33, 1] = strLowCal[6];
                            SmartReaderGrid[33, 2] = strMidCal[6];
                            SmartReaderGrid[33, 3] = strHighCal[6];
                            if (this.m_objSmartReader.Channels[6].Description == "Pressure")
                            {
                                SmartReaderGrid[33, 4] = strSpan[6];
                            }
                        }
                        else
                        {
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                SmartReaderGrid[32, 1] = SRLogger.RM.GetString("Low", SRLogger.CI);
                                SmartReaderGrid[32, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI);
                                SmartReaderGrid[32, 3] = SRLogger.RM.GetString("High", SRLogger.CI);
                                if (this.m_objSmartReader.Channels[6].Description == "Pressure")
                                    SmartReaderGrid[32, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI);

                                z = 7;
                                n9 = 34;
                                // Only channel 7 (rows 34-37) follows channel 6, so this loop runs
                                // once.
                                for (; z <= 7; z++)
                                {
                                    if (strVal.Substring(z, 1) == "0")
                                    {
                                        for (n10 = n9; n10 <= n9 + 3; n10++)
                                        {
                                            SmartReaderGrid.Rows[n10].Visible = false;
                                        }
                                    }

                                    n9 += 4;
                                }
                            }
                        }
                    }
                }
                else if (e.Row == 34)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            // Channel 8 Realtime Value
                            rg = this.SmartReaderGrid.GetCellRange(34, 1, 34, 2);
                            this.SmartReaderGrid.Rows[34].AllowMerging = true;
                            // Channel 7's header node is re-marked as a level-1 node here on
                            // collapse, which the other channel branches do not repeat.
                            this.SmartReaderGrid.Rows[34].IsNode = true;
                            this.SmartReaderGrid.Rows[34].Node.Level = 1;
                            rg.Style = rg.Style = Custom_Style3;
                            // Channel 7's header row 34 takes the description and value from index
                            // 7, the last slot of each array.
                            SmartReaderGrid[34, 1] = strDescription[7];
                            if (this.m_objSmartReader.Channels[7].IsActive == true)
                                SmartReaderGrid[34, 2] = m_objSmartReader.Channels[7].EngString;
                            else
                                SmartReaderGrid[34, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(34, 3, 34, 5);
                            rg.Style = rg.Style = Custom_Style3;
                            rg.Data = string.Empty;

                            rg = this.SmartReaderGrid.GetCellRange(35, 0, 35, 2);
                            rg.Style = rg.Style = Custom_Style2;
                            SmartReaderGrid[35, 1] = strDescription[7];
                            if (this.m_objSmartReader.Channels[7].IsActive == true)
                                SmartReaderGrid[35, 2] = m_objSmartReader.Channels[7].EngString;
                            else
                                SmartReaderGrid[35, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);

                            rg = this.SmartReaderGrid.GetCellRange(35, 3, 35, 5);
                            this.SmartReaderGrid.Rows[35].AllowMerging = true;
                            rg.Style = rg.Style = Custom_Style2;
                            rg.Data = strEquation[7];

                            rg = this.SmartReaderGrid.GetCellRange(36, 0, 36, 5);
                            SmartReaderGrid.Rows[36].IsNode = true;
                            SmartReaderGrid.Rows[36].Node.Collapsed = true;
                            SmartReaderGrid.Rows[36].Node.Level = 2;
                            SmartReaderGrid[36, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI);
                            rg.Style = rg.Style = Custom_Style5;
                        }
                        else
                        {
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                // rg points at calibration row 36 when Style1 is applied.
                                rg = this.SmartReaderGrid.GetCellRange(36, 1, 36, 5);
                                SmartReaderGrid[34, 1] = SRLogger.RM.GetString("Description", SRLogger.CI);
                                SmartReaderGrid[34, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI);
                                SmartReaderGrid[34, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI);
                                SmartReaderGrid[34, 4] = string.Empty;
                                SmartReaderGrid[34, 5] = string.Empty;
                                rg.Style = rg.Style = Custom_Style1;
                            }
                        }
                    }
                }
                else if (e.Row == 36)
                {
                    if (e.Col == 0)
                    {
                        if (this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                        {
                            rg = this.SmartReaderGrid.GetCellRange(36, 1, 36, 5);
                            rg.Data = string.Empty;
                            // Here the values are written before the style is applied to row 37.
                            // The result matches the other channels.
                            rg = this.SmartReaderGrid.GetCellRange(37, 0, 37, 5);
                            SmartReaderGrid[37, 1] = strLowCal[7];
                            SmartReaderGrid[37, 2] = strMidCal[7];
                            SmartReaderGrid[37, 3] = strHighCal[7];
                            if (this.m_objSmartReader.Channels[7].Description == "Pressure")
                            {
                                SmartReaderGrid[37, 4] = strSpan[7];
                            }
                            rg.Style = rg.Style = Custom_Style2;
                        }
                        else
                        {
                            // No re-hide loop is needed, because no channel rows follow channel 7.
                            if (!this.SmartReaderGrid.Rows[e.Row].Node.Collapsed)
                            {
                                SmartReaderGrid[36, 1] = SRLogger.RM.GetString("Low", SRLogger.CI);
                                SmartReaderGrid[36, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI);
                                SmartReaderGrid[36, 3] = SRLogger.RM.GetString("High", SRLogger.CI);
                                if (this.m_objSmartReader.Channels[7].Description == "Pressure")
                                    SmartReaderGrid[36, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI);
                            }
                        }
                    }
                }
                // The new height counts visible rows plus 3 spare rows at the default row size.
                // For example, 12 visible rows at 17 pixels give (12 + 3) * 17 = 255. It is stored
                // back on the logger, which owns the panel's coordinates.
                for (int r = 0; r < SmartReaderGrid.Rows.Count; r++)
                {
                    if (SmartReaderGrid.Rows[r].Visible == true)
                        lines += 1;
                }

                // StatusGUICoordinate holds a Rectangle, which is a value type, so this local copy
                // is changed and then assigned back. Changing the copy alone would not reach the
                // logger.
                System.Drawing.Rectangle rect = this.m_objSmartReader.StatusGUICoordinate;
                rect.Height = (lines + 3) * this.SmartReaderGrid.Rows.DefaultSize;
                // After any node event the grid shows a horizontal scroll bar, where the designer
                // setting was None.
                SmartReaderGrid.ScrollBars = ScrollBars.Horizontal;
                this.m_objSmartReader.StatusGUICoordinate = rect;
            }
            catch (Exception Exc)
            {
                // Errors are shown as a prompt and not rethrown. A failure in a branch also skips
                // the height update at the end.
                Preferences.PrefsSingleton.PromptMsg(this.m_objSmartReader.LoggerName + " SmartReaderGrid_AfterCollapse", Exc.Message, PromptType.Error);
            }
        }
        #endregion

        #region     SmartReaderGrid_AfterSelChange
        /// <summary>
        /// SmartReaderGrid_AfterSelChange
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SmartReaderGrid_AfterSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            try
            {
                // RowSel is the end row of the selection, so a drag selection maps to the channel
                // where the drag ended.
                int currentRow = this.SmartReaderGrid.RowSel;
                int rows = currentRow;
                // Each channel's four rows map to its index, for example rows 22-25 give channel
                // 4. A row outside 0-37 matches no case and leaves ClickItem unchanged.
                switch (rows)
                {
                    // Rows 0-5 are the logger-wide groups, and -1 marks a selection outside any
                    // channel.
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        this.ClickItem = -1;
                        break;
                    // Each block of four starts at row 6 + 4 * channel, so the channel equals (row
                    // - 6) / 4 in integer division. For example, (25 - 6) / 4 = 4.
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        this.ClickItem = 0;
                        break;
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                        this.ClickItem = 1;
                        break;
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                        this.ClickItem = 2;
                        break;
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                        this.ClickItem = 3;
                        break;
                    case 22:
                    case 23:
                    case 24:
                    case 25:
                        this.ClickItem = 4;
                        break;
                    case 26:
                    case 27:
                    case 28:
                    case 29:
                        this.ClickItem = 5;
                        break;
                    case 30:
                    case 31:
                    case 32:
                    case 33:
                        this.ClickItem = 6;
                        break;
                    case 34:
                    case 35:
                    case 36:
                    case 37:
                        this.ClickItem = 7;
                        break;
                }
            }
            catch (Exception Exc)
            {
                Preferences.PrefsSingleton.PromptMsg(this.m_objSmartReader.LoggerName + " SmartReaderGrid_AfterChange", Exc.Message, PromptType.Error);
            }
        } 
        #endregion

        #region     SmartReaderGrid_MouseDown
        /// <summary>
        /// SmartReaderGrid_MouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SmartReaderGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                int row = this.SmartReaderGrid.MouseRow;
                int row2 = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).MouseRow;

				// The args always carry MouseButtons.Right, whatever button was pressed. They also
				// carry the ClickItem held when the press arrives and the pointer position in grid
				// coordinates.
				LoggerMouseClickArgs ee = new LoggerMouseClickArgs(
					MouseButtons.Right,
					this.m_objSmartReader.LoggerName, 
					this.ClickItem, 
					e.X, 
					e.Y);

                // Only a right press is forwarded. For other buttons the args are built and then
                // discarded.
                if (e.Button == MouseButtons.Right)
                    this.m_objSmartReader.StatusGUIMouseClicked(ee);

            }
            catch (Exception Exc)
            {
                Preferences.PrefsSingleton.PromptMsg(this.m_objSmartReader.LoggerName + " SmartReaderGrid_MouseDown", Exc.Message, PromptType.Error);
            }
        } 
        #endregion

        #region     SRStatusGUI_Load
        /// <summary>
        /// SRStatusGUI_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SRStatusGUI_Load(object sender, EventArgs e)
        {
            // rows sums the pixel height of visible rows, and lines counts them.
            int lines = 0, rows = 0, cols = 0;
            for (int r = 0; r < SmartReaderGrid.Rows.Count; r++)
            {
                if (SmartReaderGrid.Rows[r].Visible == true)
                {
                    // Every visible row counts at DefaultSize, so a row with a custom height is
                    // measured as a default one.
                    rows += SmartReaderGrid.Rows.DefaultSize;
                    lines += 1;
                }
            }
            // The zero-width columns 6 and 7 contribute nothing to this sum.
            for (int c = 0; c < SmartReaderGrid.Cols.Count; c++)
            {
                cols += SmartReaderGrid.Cols[c].Width;
            }
            System.Drawing.Rectangle rect = this.m_objSmartReader.StatusGUICoordinate;
            // For example, 10 visible rows at 17 pixels give rows = 170. With the 795-pixel
            // columns, the stored rectangle becomes 208 high and 865 wide, the grid 797 by 192,
            // and the control 825 wide.
            rect.Height = (rows + 38);
            rect.Width = (cols + 70);
            this.SmartReaderGrid.Width = (cols + 2);
            this.SmartReaderGrid.Height = (rows + 22);
            this.Width = (30+cols);
            // Load fires when the control is first shown, so this size reflects the tree state at
            // that moment. Later node toggles update only the rectangle's height, through
            // AfterCollapse.
            this.m_objSmartReader.StatusGUICoordinate = rect;
        }
        #endregion

        #region     SmartReaderGrid_MouseUp
        /// <summary>
        /// SmartReaderGrid_MouseUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SmartReaderGrid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int row = this.SmartReaderGrid.MouseRow;
            int row2 = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).MouseRow;


			// This forwards the real button from e.Button, while MouseDown forwards only right
			// clicks. A right click therefore reaches StatusGUIMouseClicked twice, once from
			// each handler.
			LoggerMouseClickArgs ee = new LoggerMouseClickArgs(
                e.Button,
                this.m_objSmartReader.LoggerName, 
                this.ClickItem, 
                e.X, 
                e.Y);

            // There is no try/catch here, unlike MouseDown, so an exception from
            // StatusGUIMouseClicked propagates out of the grid's MouseUp event.
            this.m_objSmartReader.StatusGUIMouseClicked(ee);
        } 
        #endregion
    }
}
