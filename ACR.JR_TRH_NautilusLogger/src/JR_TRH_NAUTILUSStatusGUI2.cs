/*
 * A Windows Forms control that shows one logger's status as a collapsible tree in a C1FlexGrid.
 * The tree holds a header row, a status row, sampling, memory and description rows, and then three
 * rows per channel: the channel line, a calibration header and the calibration values.
 * UpdateControls(true) builds these rows. UpdateControls(false) rewrites the same rows in place by
 * stepping a row counter, so both passes must visit the rows in the same order. The first channel
 * row index, ChannelRowStart, is saved there and then read by UpdateRealtime, the selection-colour
 * handler and the mouse handlers to map a grid row to a channel. A click is resolved in
 * BeforeMouseDown into ClickItem, which MouseDown then sends to the logger.
 */
using System;

namespace ACR.JR_TRH_NautilusLogger {
    internal class JR_TRH_NAUTILUSStatusGUI2 
        : System.Windows.Forms.UserControl {
        /// <summary>
        /// The logger whose properties fill every cell; it is also where the mouse clicks are
        /// reported and where the collapsed height is stored.
        /// </summary>
        private JR_TRH_NautilusLogger lg;
        private System.ComponentModel.Container components = null;
        private C1.Win.C1FlexGrid.CellStyle Custom_FirstLevel;
        private C1.Win.C1FlexGrid.CellStyle Custom_Style1;
        private C1.Win.C1FlexGrid.CellStyle Custom_Style2;
        private C1.Win.C1FlexGrid.CellStyle UnitStyle;
        private C1.Win.C1FlexGrid.CellStyle LeftBlank_Style;
        private C1.Win.C1FlexGrid.CellStyle[] HighAlarmValueStyles
            = new C1.Win.C1FlexGrid.CellStyle[8];
        private C1.Win.C1FlexGrid.CellStyle[] LowAlarmValueStyles
            = new C1.Win.C1FlexGrid.CellStyle[8];
        /// <summary>
        /// Channel index found by the latest BeforeMouseDown, or -1 when the click was not on a
        /// checked channel group; MouseDown sends it to the logger.
        /// </summary>
        private short ClickItem;
        /// <summary>
        /// Index of the first channel row, set by UpdateControls; with the fixed header layout it
        /// is 7 (rows 0 to 6 come before the channels).
        /// </summary>
        private int ChannelRowStart;
        private C1.Win.C1FlexGrid.C1FlexGrid LoggerStatus;

        /// <summary>
        /// InitializeComponent must run first so that LoggerStatus exists before its Styles
        /// collection gets the named custom styles added here.
        /// </summary>
        public JR_TRH_NAUTILUSStatusGUI2(
            JR_TRH_NautilusLogger argJR_TRH_NautilusLogger) {
            InitializeComponent();
            lg = argJR_TRH_NautilusLogger;
            // -1 marks that no channel has been clicked yet.
            ClickItem = -1;
            // Style1 (bold, light gray) is applied to section header rows and channel rows;
            // AfterSelChange matches LightGray to it so a selected cell keeps its look.
            Custom_Style1 = LoggerStatus.Styles.Add("Style1");
            Custom_Style1.Font = new System.Drawing.Font(LoggerStatus.Font,
                System.Drawing.FontStyle.Bold);
            Custom_Style1.BackColor = System.Drawing.Color.LightGray;
            Custom_Style2 = LoggerStatus.Styles.Add("Style2");
            Custom_Style2.Display = C1.Win.C1FlexGrid.DisplayEnum.ImageOnly;
            Custom_Style2.BackColor = System.Drawing.Color.LightGray;
            // Used only for the top header row (row 0); AfterSelChange uses DarkGray for that row
            // to match it.
            Custom_FirstLevel = LoggerStatus.Styles.Add("StyleFirstLevel");
            Custom_FirstLevel.Font = new System.Drawing.Font(LoggerStatus.Font,
                System.Drawing.FontStyle.Bold);
            Custom_FirstLevel.BackColor = System.Drawing.Color.DarkGray;
            UnitStyle = LoggerStatus.Styles.Add("UnitStyle");
            UnitStyle.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            UnitStyle.DataType = typeof(string);
            // Applied to columns 0 and 1 of the section header rows, giving the tree column a
            // white background; AfterSelChange answers those cells with White.
            LeftBlank_Style = LoggerStatus.Styles.Add("LeftBlank_Style");
            LeftBlank_Style.BackColor = System.Drawing.Color.White;
            LeftBlank_Style.Font = new System.Drawing.Font(
                LoggerStatus.Font, System.Drawing.FontStyle.Bold);
            Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// Only the designer container is disposed explicitly; the grid sits in Controls, so
        /// base.Dispose, which disposes child controls, takes care of it.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the grid and sets its defaults between BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout, so the property changes are applied as one batch. It then
        /// wires the mouse, selection, collapse, Load and ParentChanged handlers that the rest of
        /// the class depends on.
        /// </summary>
        private void InitializeComponent() {
            this.LoggerStatus = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.LoggerStatus))
                .BeginInit();
            this.SuspendLayout();
            this.LoggerStatus.AllowDragging =
                C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.LoggerStatus.AllowEditing = false;
            this.LoggerStatus.AllowSorting
                = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.LoggerStatus.ColumnInfo = "5,1,0,0,0,85,Columns:";
            this.LoggerStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoggerStatus.Location = new System.Drawing.Point(0, 0);
            this.LoggerStatus.Name = "LoggerStatus";
            this.LoggerStatus.Rows.Count = 1;
            this.LoggerStatus.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.LoggerStatus.ScrollTrack = false;
            this.LoggerStatus.SelectionMode = C1.Win.C1FlexGrid
                .SelectionModeEnum.CellRange;
            this.LoggerStatus.ShowSort = false;
            this.LoggerStatus.Size = new System.Drawing.Size(640, 320);
            this.LoggerStatus.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(
                "Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,Contr" +
                    "olDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:Highlight" +
                    "Text;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFro" +
                    "zen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Fl" +
                    "at,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor" +
                    ":White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\t" +
                    "Subtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{" +
                    "BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:" +
                    "ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDar" +
                    "kDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;Fore" +
                    "Color:White;}\t");
            this.LoggerStatus.TabIndex = 1;
            this.LoggerStatus.TabStop = false;
            this.LoggerStatus.MouseDown +=
                new System.Windows.Forms.MouseEventHandler(this.LoggerStatus_MouseDown);
            this.LoggerStatus.MouseUp +=
                new System.Windows.Forms.MouseEventHandler(this.LoggerStatus_MouseUp);
            this.LoggerStatus.AfterSelChange +=
                new C1.Win.C1FlexGrid.RangeEventHandler(
                this.LoggerStatus_AfterSelChange);
            this.LoggerStatus.AfterCollapse +=
                new C1.Win.C1FlexGrid.RowColEventHandler(
                this.LoggerStatus_AfterCollapse);
            this.LoggerStatus.BeforeMouseDown +=
                new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(
                this.LoggerStatus_BeforeMouseDown);
            this.Controls.Add(this.LoggerStatus);
            this.Name = "JR_TRH_NAUTILUSStatusGUI2";
            this.Size = new System.Drawing.Size(640, 320);
            this.Load += new System.EventHandler(
                this.JR_TRH_NAUTILUSStatusGUI2_Load);
            this.ParentChanged += new System.EventHandler(
                this.JR_TRH_NAUTILUSStatusGUI2_ParentChanged);
            ((System.ComponentModel.ISupportInitialize)(this.LoggerStatus))
                .EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Writes each channel's current engineering-value string into columns 4 to 5 of its
        /// channel row. It assumes an earlier UpdateControls pass laid out three rows per channel
        /// starting at ChannelRowStart. Example: channel 2 with ChannelRowStart 7 goes to row 2*3+7
        /// = 13.
        /// </summary>
        public void UpdateRealtime() {
            // When called from a non-UI thread, the call is queued on the UI thread with
            // BeginInvoke and the method returns at once, before the grid is changed.
            if (this.InvokeRequired) {
                UpdateRealtimeDelegate d = new UpdateRealtimeDelegate(UpdateRealtime);
                this.BeginInvoke(d ,new object[]{});
                return;
            }
            // The loop bound is lg.Channels.Count, so every channel in that list must have its
            // three rows already in the grid.
            for (int i = 0; i < lg.Channels.Count; i++) {
                C1.Win.C1FlexGrid.CellRange r
                    = LoggerStatus.GetCellRange(i*3+ChannelRowStart,
                        4, i*3+ChannelRowStart,
                        5);
                r.Data = ((CJTNChannel)lg.Channels[i]).EngString;
            }
            LoggerStatus.Refresh();
        }

        /// <summary>
        /// Fills the whole status tree. With fresh set, rows are appended and given styles, merging
        /// and node levels. Without it, rowCnt is stepped through rows that already exist and only
        /// their text is rewritten, so a fresh pass must have run first with the same channel
        /// count.
        /// </summary>
        public void UpdateControls(bool fresh) {
            try {
                if (this.InvokeRequired) {
                    UpdateControlDelegate d 
                        = new UpdateControlDelegate(UpdateControls);
                    this.BeginInvoke(d ,new object[]{fresh});
                    return;
                }
                // A missing grid forces a full rebuild, because the non-fresh path needs existing
                // rows.
                if (LoggerStatus == null) {
                    LoggerStatus = new C1.Win.C1FlexGrid.C1FlexGrid();
                    fresh = true;
                }
                
                // Resetting Rows.Count to 1 below throws away the old rows, so a fresh pass always
                // starts again from the single header row.
                if (fresh) {
                    LoggerStatus.Height = Bounds.Height;
                    LoggerStatus.Width = Bounds.Width;
                    LoggerStatus.AllowEditing = false;
                    LoggerStatus.Rows.Fixed = 0;
                    LoggerStatus.Cols.Fixed = 0;
                    LoggerStatus . Styles . Normal . Border . Style 
                        = C1.Win.C1FlexGrid.BorderStyleEnum.None;
                    LoggerStatus.Styles.Normal.TextAlign
                        = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                    // RestrictCols, together with AllowMerging on each row, lets the cell ranges
                    // that are given one value show as one merged cell.
                    LoggerStatus.AllowMerging =
                        C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
                    LoggerStatus.Tree.Column = 0;
                    // Only row 0 is kept; every later row in a fresh pass is added with Rows.Add.
                    LoggerStatus.Rows.Count = 1;
                    // Eight columns (0 to 7): the fixed ranges below, such as 1-7, 4-5 and 6-7,
                    // rely on this count.
                    LoggerStatus.Cols.Count = 8;
                }
                
                // rowCnt is the row being written; level is the tree depth given to the next node
                // row.
                int rowCnt = 0;
                int level = 0;
                C1.Win.C1FlexGrid.CellRange r;
                if (fresh) {
                    LoggerStatus.Styles.Highlight.ForeColor
                        = System.Drawing.Color.Black;
                    LoggerStatus.Styles.Highlight.BackColor
                        = System.Drawing.Color.DarkGray;
                    // Merging row 0 across all columns lets the description and serial number span
                    // the full width.
                    LoggerStatus.Rows[0].AllowMerging = true;
                    rowCnt = 0;
                    LoggerStatus.Rows[rowCnt].IsNode = true;
                    LoggerStatus.Rows[rowCnt].Node.Level = level;
                    r = LoggerStatus.GetCellRange(0,0,0,
                        LoggerStatus.Cols.Count-1);
                    r.Data = lg.LoggerDescription 
                        + " ( " + lg.SerialNumber + " )";
                    r.Style = Custom_FirstLevel;
                } else {
                    r = LoggerStatus.GetCellRange(0,0,0,
                        LoggerStatus.Cols.Count-1);
                    r.Data = lg.LoggerDescription 
                        + " ( " + lg.SerialNumber + " )";
                }
                // The status row becomes a level-1 child of the header node.
                level++;

                // The same pattern repeats for each row: a fresh pass appends a row and uses the
                // old count as its index, while a refresh just moves to the next row, which gives
                // the same index when the layout is unchanged.
                if(fresh) {
                    rowCnt = LoggerStatus.Rows.Count;
                    LoggerStatus.Rows.Add();
                    LoggerStatus.Rows[rowCnt].AllowMerging = true;
                } else {
                    rowCnt++;
                }
                JR_TRH_NautilusLogger.RM.GetString("Status", JR_TRH_NautilusLogger.CI);
                LoggerStatus[rowCnt, 0]
                    = String.Format("{0}:", JR_TRH_NautilusLogger.RM.GetString("Status", JR_TRH_NautilusLogger.CI));
                if (fresh) {
                    r = LoggerStatus.GetCellRange(rowCnt, 0, rowCnt,
                        LoggerStatus.Cols.Count-1);
                    r.Style = Custom_Style1;
                }

               // The status text follows a fixed priority: a full logger in stop-when-full mode
               // shows the dormant time, a pending delayed start shows the start time, and
               // otherwise the logging duration and memory use are shown.
               if (lg.IsStopWhenFullMode && lg.m_MemoryFull) {
                    r = LoggerStatus.GetCellRange(rowCnt, 1, rowCnt,
                            7);
                    r.Data = JR_TRH_NautilusLogger.RM.GetString("DormantFor", JR_TRH_NautilusLogger.CI)
                         + lg.Second2DateTimeString(lg.m_Dormant);
                    r.Data = r.Data + String.Format(" ( {0} ) ",
                        JR_TRH_NautilusLogger.RM.GetString("FullReading", JR_TRH_NautilusLogger.CI));
                }
                else if(lg.m_DelayStartEnabled) {
                    // For a delayed start the label takes columns 1 to 2 and the date and time
                    // take columns 3 to 7.
                    r = LoggerStatus.GetCellRange(rowCnt, 1, rowCnt,
                        2);
                    r.Data = JR_TRH_NautilusLogger.RM.GetString("StartDelayAt", JR_TRH_NautilusLogger.CI);
                    r = LoggerStatus.GetCellRange(rowCnt, 3, rowCnt,
                        7);
                    r.Data = lg.TimeDelayStart.ToLongDateString()
                        + " " + lg.TimeDelayStart.ToLongTimeString();
                } else {
                    // All remaining cases write into one range spanning columns 1 to 7.
                    r = LoggerStatus.GetCellRange(rowCnt, 1, rowCnt,
                           7);
                    // An uncompressed logger with zero readings shows a fixed 0.00 percent without
                    // computing anything.
                    if (lg.NumberOfReadings == 0 && !lg.IsDataCompressed) {
                        r.Data = String.Format("{0} ",
                            JR_TRH_NautilusLogger.RM.GetString("EmptyLogger", JR_TRH_NautilusLogger.CI));
                        r.Data = r.Data + String.Format(" ( 0.00{0} )",
                            JR_TRH_NautilusLogger.RM.GetString("PercentFull", JR_TRH_NautilusLogger.CI));
                    } else if (!(lg.IsDataCompressed && lg.m_MemoryFull)) {
                        // The span from start to end is extended by one sample period, so N
                        // readings count as N intervals. Example: start 10:00:00, end 10:59:30 and
                        // SampleRate 30 give 59:30 + 30 s = 1 hour, shown as "1 Hour,".
                        System.TimeSpan ts = lg.TimeEnd.Subtract(lg.TimeStart);
                        // SampleRate is in seconds; multiplying by 1e7 turns it into TimeSpan
                        // ticks, which are 100 ns each.
                        ts = ts.Add(new System.TimeSpan((long)(lg.SampleRate*1e7)));
                        r.Data = String.Format("{0} ",
                            JR_TRH_NautilusLogger.RM.GetString("LoggingFor", JR_TRH_NautilusLogger.CI));
                        // Each unit that is zero is left out, the singular word is used for
                        // exactly 1, and every part ends with a comma.
                        if (ts.Days > 0) {
                            if (ts.Days > 1) {
                                r.Data = r.Data + String.Format("{0} {1},",
                                    ts.Days, JR_TRH_NautilusLogger.RM.GetString("Days", JR_TRH_NautilusLogger.CI));
                            } else {
                                r.Data = r.Data + String.Format("{0} {1},",
                                    ts.Days, JR_TRH_NautilusLogger.RM.GetString("Day", JR_TRH_NautilusLogger.CI));
                            }
                        }
                        if (ts.Hours > 0) {
                            if (ts.Hours > 1) {
                                r.Data = r.Data + String.Format("{0} {1},",
                                    ts.Hours, JR_TRH_NautilusLogger.RM.GetString("Hours", JR_TRH_NautilusLogger.CI));
                            } else {
                                r.Data = r.Data + String.Format("{0} {1},",
                                    ts.Hours, JR_TRH_NautilusLogger.RM.GetString("Hour", JR_TRH_NautilusLogger.CI));
                            }
                        }
                        if (ts.Minutes > 0) {
                            if (ts.Minutes > 1) {
                                r.Data = r.Data + String.Format("{0} {1},",
                                    ts.Minutes, JR_TRH_NautilusLogger.RM.GetString("Minutes", JR_TRH_NautilusLogger.CI));
                            } else {
                                r.Data = r.Data + String.Format("{0} {1},",
                                    ts.Minutes, JR_TRH_NautilusLogger.RM.GetString("Minute", JR_TRH_NautilusLogger.CI));
                            }
                        }
                        if (ts.Seconds > 0) {
                            if (ts.Seconds > 1) {
                                r.Data = r.Data + String.Format("{0} {1},",
                                    ts.Seconds, JR_TRH_NautilusLogger.RM.GetString("Seconds", JR_TRH_NautilusLogger.CI));
                            } else {
                                r.Data = r.Data + String.Format("{0} {1},",
                                    ts.Seconds, JR_TRH_NautilusLogger.RM.GetString("Second", JR_TRH_NautilusLogger.CI));
                            }
                        }

                        // nTRIC is the total memory: 32768 per chip, minus the reserved offset,
                        // plus RAM. nRP is the space from the current save address to the end of
                        // the last chip.
                        int nRP = 0;
                        // Example: 2 chips, offset 0 and RamSize 0 give 65536.
                        uint nTRIC
                            = (uint)(lg.m_NumOfChips * 32768
                                - lg.m_ReservedOffset + lg.m_RamSize);

                        // Example: CurChip 1, SaveAddress 16384 and NumOfChips 2 give nRP =
                        // 32768-16384 = 16384. If CurChip is already past the last chip, the loop
                        // does not run and nRP stays 0.
                        for (int i=lg.m_CurChip;i<lg.m_NumOfChips;i++) {
                            if (i == lg.m_CurChip) {
                                nRP = 32768 - lg.m_SaveAddress;
                            } else {
                                nRP += 32768;
                            }
                        }
                        double nTC_CD;
                        double nRC_CD;
                        float dPerFull;
                        nTC_CD = nTRIC;
                        nRC_CD = nRP;
                        // The ratio is taken in float arithmetic, so the example 16384/65536 shows
                        // as 25.00. A zero total does not throw here.
                        dPerFull = (float)nRC_CD/(float)nTC_CD;
                        dPerFull *= 100.0f;
                        r.Data = r.Data + String.Format(" ( {0}{1} )", 
                            dPerFull.ToString("F2"), 
                            JR_TRH_NautilusLogger.RM.GetString("PercentFull", JR_TRH_NautilusLogger.CI));
                    } else if (lg.IsDataCompressed) {
                        // Reached when the data is compressed and the memory is full. The text is
                        // replaced rather than appended, so only the 100.00 percent note remains.
                        if(lg.m_MemoryFull) {
                            r.Data = String.Format(" ( 100.00{0} )", 
                                JR_TRH_NautilusLogger.RM.GetString("PercentFull", JR_TRH_NautilusLogger.CI));
                        } else {
                            int nRP = 0;
                            uint nTRIC
                                = (uint)(lg.m_NumOfChips * 32768
                                - lg.m_ReservedOffset + lg.m_RamSize);

                            for (int i=lg.m_CurChip;i<lg.m_NumOfChips;i++) {
                                if (i == lg.m_CurChip) {
                                    nRP = 32768 - lg.m_SaveAddress;
                                } else {
                                    nRP += 32768;
                                }
                            }
                            double nTC_CD;
                            double nRC_CD;
                            float dPerFull;
                            nTC_CD = nTRIC;
                            nRC_CD = nRP;
                            dPerFull = (float)nRC_CD/(float)nTC_CD;
                            dPerFull *= 100.0f;
                            r.Data = String.Format(" ( {0}{1} )",
                                dPerFull.ToString("F2"),
                                JR_TRH_NautilusLogger.RM.GetString("PercentFull", JR_TRH_NautilusLogger.CI));
                        }
                    } else if (lg.m_MemoryFull) {
                        float perFull = 100f;
                        r.Data = r.Data + String.Format(" ( {0}{1} )",
                            perFull.ToString("F2"),
                            JR_TRH_NautilusLogger.RM.GetString("PercentFull", JR_TRH_NautilusLogger.CI));                        
                    } else if (lg.NumberOfReadings == 0 || lg.UserCapacity == 0) {
                        r.Data = r.Data + String.Format(" ( {0} )",
                            JR_TRH_NautilusLogger.RM.GetString("NA", JR_TRH_NautilusLogger.CI));
                    } else {
                        double nTC_CD = lg.UserCapacity
                            * lg.SampleRate / lg.NumberOfChannels;
                        double nRC_CD = lg.NumberOfReadings
                            * lg.SampleRate / lg.NumberOfChannels;
                        float perFull = (float)nRC_CD/(float)nTC_CD;
                        perFull *= 100f;
                        r.Data = r.Data + String.Format(" ( {0}{1} )",
                            perFull.ToString("F2"),
                            JR_TRH_NautilusLogger.RM.GetString("PercentFull", JR_TRH_NautilusLogger.CI));
                    }
                }                
                
                // The status row becomes an expanded node, so the section rows below it are its
                // children in the tree.
                if(fresh){
                    LoggerStatus.Rows[rowCnt].IsNode = true;
                    LoggerStatus.Rows[rowCnt].Node.Level = level;
                    LoggerStatus.Rows[rowCnt].Node.Expanded = true;
                }
                level++;

                // Sampling header row, a level-2 node under the status row.
                if(fresh) {
                    rowCnt = LoggerStatus.Rows.Count;
                    LoggerStatus.Rows.Add();
                    LoggerStatus.Rows[rowCnt].AllowMerging = true;
                    LoggerStatus.Rows[rowCnt].AllowEditing = false;
                    LoggerStatus.Rows[rowCnt].IsNode = true;
                    LoggerStatus.Rows[rowCnt].Node.Level = level;
                    LoggerStatus.Rows[rowCnt].Node.Expanded = true;
                } else {
                    rowCnt++;
                }

                // Columns 0 to 1 hold the section name; the column titles that follow line up with
                // the value row written next.
                r = LoggerStatus.GetCellRange(rowCnt,0,rowCnt, 
                    1);
                r.Data = String.Format("{0}:", 
                    JR_TRH_NautilusLogger.RM.GetString("Sampling", JR_TRH_NautilusLogger.CI));

                LoggerStatus[rowCnt,3] = String.Format("{0}:",
                    JR_TRH_NautilusLogger.RM.GetString("SampleInterval", JR_TRH_NautilusLogger.CI));
                LoggerStatus[rowCnt, 2]
                    = String.Format("{0}:", 
                    JR_TRH_NautilusLogger.RM.GetString("SampleMode", JR_TRH_NautilusLogger.CI));
                // The header is styled in two steps: columns 1 onward get Style1, then columns 0
                // to 1 are overwritten with the white style, so column 1 ends up white.
                if (fresh) {
                    r = LoggerStatus.GetCellRange(rowCnt, 1, rowCnt,
                        LoggerStatus.Cols.Count-1);
                    r.Style = Custom_Style1;
                    r = LoggerStatus.GetCellRange(rowCnt,0,rowCnt,
                        1);
                    r.Style = LeftBlank_Style;
                }

                // Sampling value row. It is not a node, so it collapses with the header above it.
                if(fresh) {
                    rowCnt = LoggerStatus.Rows.Count;
                    LoggerStatus.Rows.Add();
                } else {
                    rowCnt++;
                }
                LoggerStatus.Rows[rowCnt].AllowMerging = true;
                // Column 2 shows the sample mode, spot or averaged.
                if (lg.IsSpotReading) {
                    LoggerStatus[rowCnt, 2]
                        = JR_TRH_NautilusLogger.RM.GetString("Spot", JR_TRH_NautilusLogger.CI);
                } else {
                    LoggerStatus[rowCnt, 2]
                        = JR_TRH_NautilusLogger.RM.GetString("Average", JR_TRH_NautilusLogger.CI);
                }
                r = LoggerStatus.GetCellRange(rowCnt,
                    3, rowCnt,
                    LoggerStatus.Cols.Count-1);
                // In fast mode fixed resource text is shown; otherwise the sample rate is cut to
                // whole seconds and formatted by the logger.
                if (lg.IsFastSampleMode) {
                    r.Data = JR_TRH_NautilusLogger.RM.GetString("Seconds", JR_TRH_NautilusLogger.CI) + " "
                        + JR_TRH_NautilusLogger.RM.GetString("Second", JR_TRH_NautilusLogger.CI);
                } else {
                    r.Data = lg.Second2DateTimeString((long)lg.SampleRate);
                }
 
                // level is set back to 2 because the memory header is a sibling of the sampling
                // header, not its child.
                level = 2;
                if(fresh) {
                    rowCnt = LoggerStatus.Rows.Count;
                    LoggerStatus.Rows.Add();
                    LoggerStatus.Rows[rowCnt].AllowEditing = false;
                    LoggerStatus.Rows[rowCnt].IsNode = true;
                    LoggerStatus.Rows[rowCnt].Node.Level = level;
                    LoggerStatus.Rows[rowCnt].Node.Expanded = true;
                    LoggerStatus.Rows[rowCnt].AllowMerging = true;
                } else {
                    rowCnt++;
                }
                // Memory header row: column titles for usage mode, compression, start and end
                // time, in the same columns as the values row below.
                r = LoggerStatus.GetCellRange(rowCnt,0,rowCnt,
                    1);
                r.Data = JR_TRH_NautilusLogger.RM.GetString("Memory", JR_TRH_NautilusLogger.CI);
                LoggerStatus[rowCnt, 2]
                    = JR_TRH_NautilusLogger.RM.GetString("MemoryUsage", JR_TRH_NautilusLogger.CI);
                LoggerStatus[rowCnt, 3]
                    = JR_TRH_NautilusLogger.RM.GetString("Compression", JR_TRH_NautilusLogger.CI);
                r = LoggerStatus.GetCellRange(rowCnt, 4,
                    rowCnt, 5);
                r.Data = JR_TRH_NautilusLogger.RM.GetString("LoggerStart", JR_TRH_NautilusLogger.CI);
                r = LoggerStatus.GetCellRange(rowCnt, 6,
                    rowCnt, 7);
                r.Data = JR_TRH_NautilusLogger.RM.GetString("LoggerEnd", JR_TRH_NautilusLogger.CI);
                if(fresh) {
                    r = LoggerStatus.GetCellRange(rowCnt, 1, rowCnt, 
                        LoggerStatus.Cols.Count-1);
                    r.Style = r.Style = Custom_Style1;
                    r = LoggerStatus.GetCellRange(rowCnt,0,rowCnt,
                        1);
                    r.Style = LeftBlank_Style;
                    LoggerStatus.Rows[rowCnt].AllowEditing = false;
                }
                
                if(fresh) {
                    rowCnt = LoggerStatus.Rows.Count;
                    LoggerStatus.Rows.Add();
                    LoggerStatus.Rows[rowCnt].AllowMerging = true;
                } else {
                    rowCnt++;
                }
                // Column 2 shows the memory mode, stop-when-full or FIFO.
                if (lg.IsStopWhenFullMode) {
                    LoggerStatus[rowCnt, 2]
                        = JR_TRH_NautilusLogger.RM.GetString("StopWhenFull", JR_TRH_NautilusLogger.CI);
                } else {
                    LoggerStatus[rowCnt, 2]
                        = JR_TRH_NautilusLogger.RM.GetString("FIFO", JR_TRH_NautilusLogger.CI);
                }
                r = LoggerStatus.GetCellRange(rowCnt, 3,
                    rowCnt, 3);
                // Logger types 805 and 806 show NA for compression whatever IsDataCompressed
                // holds.
                if (lg.LoggerType == 805
                    || lg.LoggerType == 806) {
                    r.Data = "NA";
                } else if(lg.IsDataCompressed) {
                    r.Data = "On";
                } else {
                    r.Data = "Off";
                }
                r = LoggerStatus.GetCellRange(rowCnt,
                    4, rowCnt,
                    5);
                // A compressed logger whose memory has wrapped shows NA in place of a start time.
                if (lg.IsDataCompressed && lg.IsLoggerWrapped) {
                    r.Data = "NA";
                } else {
                    r.Data = lg.TimeStart.ToLocalTime().ToShortDateString() + " "
                        + lg.TimeStart.ToLocalTime().ToLongTimeString() + " ";
                }
                r = LoggerStatus.GetCellRange(rowCnt,
                    6, rowCnt,
                    7);
                r.Data = String.Format(" {0} ",
                    lg.TimeEnd.ToLocalTime().ToShortDateString())
                    + String.Format("{0}",
                    lg.TimeEnd.ToLocalTime().ToLongTimeString());
                level = 2;
                
                // Description row, another level-2 node. It is the last row before the channel
                // block.
                if(fresh) {
                    rowCnt = LoggerStatus.Rows.Count;
                    LoggerStatus.Rows.Add();
                    LoggerStatus.Rows[rowCnt].IsNode = true;
                    LoggerStatus.Rows[rowCnt].Node.Level = level;
                    LoggerStatus.Rows[rowCnt].Node.Expanded = true;
                    LoggerStatus.Rows[rowCnt].AllowMerging = true;
                } else {
                    rowCnt++;
                }
                r = LoggerStatus.GetCellRange(rowCnt,0,rowCnt,
                    1);
                r.Data = JR_TRH_NautilusLogger.RM.GetString("Description", JR_TRH_NautilusLogger.CI);
                r = LoggerStatus.GetCellRange(rowCnt,
                    2, rowCnt,
                    3);
                // A description that is blank after trimming falls back to the logger's own
                // description.
                if (lg.m_EditableDescription.Trim().Length == 0) {
                    r.Data = lg.LoggerDescription;
                } else {
                    r.Data = lg.m_EditableDescription;
                }
                if(fresh) {
                    r = LoggerStatus.GetCellRange(rowCnt, 1, rowCnt, 
                        LoggerStatus.Cols.Count-1);
                    r.Style = r.Style = LeftBlank_Style;
                    r = LoggerStatus.GetCellRange(rowCnt,0,rowCnt,
                        1);
                    r.Style = LeftBlank_Style;
                }
                
                // Both paths give the index right after the description row, 7 with this layout,
                // so the realtime and mouse code find the same rows after a refresh.
                if(fresh) {
                    ChannelRowStart = LoggerStatus.Rows.Count;
                } else {
                    ChannelRowStart = rowCnt+1;
                }

                // Channel rows are level 1, siblings of the status row, so each channel forms its
                // own collapsible group.
                level = 1;
                // Each pass covers three rows: the channel line, the calibration header and the
                // calibration values, which is the stride other methods use.
                for (int i=0;i<lg.m_NumOfChannels;i++) {
                    if(fresh) {
                        rowCnt = LoggerStatus.Rows.Count;
                        LoggerStatus.Rows.Add();
                    } else {
                        rowCnt++;
                    }
                    r = LoggerStatus.GetCellRange(rowCnt,0,rowCnt,
                        1);
                    // The channel index is stored on the merged cell of the group's first row;
                    // BeforeMouseDown reads it back to set ClickItem.
                    r.UserData = i;
                    r.Data = JR_TRH_NautilusLogger.RM.GetString("Channel", JR_TRH_NautilusLogger.CI)
                        + String.Format(" {0}", ((CJTNChannel)lg.Channels[i]).ChannelNumber);
                    if (fresh) {
                        r = LoggerStatus.GetCellRange(rowCnt,0,rowCnt,
                            LoggerStatus.Cols.Count-1);
                        r.Style = r.Style = Custom_Style1;
                    }

                    if(fresh) {
                        LoggerStatus.Rows[rowCnt].AllowMerging = true;
                    }
                    r = LoggerStatus.GetCellRange(rowCnt, 2,
                        rowCnt, 3);
                    r.Data = lg.Channels[i].Description;
                    r = LoggerStatus.GetCellRange(rowCnt, 4,
                        rowCnt, 4);
                    // On a refresh this cell gets the same value that UpdateRealtime writes into
                    // columns 4 to 5.
                    r.Data = ((CJTNChannel)lg.Channels[i]).EngString;

                    // The channel line is an expanded node, and level then rises to 2 for its
                    // calibration header.
                    if(fresh) {
                        LoggerStatus.Rows[rowCnt].IsNode = true;
                        LoggerStatus.Rows[rowCnt].Node.Level = level;
                        LoggerStatus.Rows[rowCnt].Node.Expanded = true;
                    }
                    level++;

                    // The calibration labels never change, so only a fresh pass writes them; a
                    // refresh just steps over the row.
                    if(fresh) {
                        rowCnt = LoggerStatus.Rows.Count;
                        LoggerStatus.Rows.Add();
                        LoggerStatus.Rows[rowCnt].AllowMerging = true;
                        r = LoggerStatus.GetCellRange(rowCnt,
                            0,rowCnt,
                            1);
                        r.Data = JR_TRH_NautilusLogger.RM.GetString("Calibration", JR_TRH_NautilusLogger.CI);
                        LoggerStatus.Rows[rowCnt].AllowEditing = false;
                        LoggerStatus.Rows[rowCnt].IsNode = true;
                        LoggerStatus.Rows[rowCnt].Node.Level = level;
                        LoggerStatus[rowCnt,2]
                            = JR_TRH_NautilusLogger.RM.GetString("CaliLow", JR_TRH_NautilusLogger.CI);
                        LoggerStatus[rowCnt,3]
                            = JR_TRH_NautilusLogger.RM.GetString("CaliMid", JR_TRH_NautilusLogger.CI);
                        LoggerStatus[rowCnt,4]
                            = JR_TRH_NautilusLogger.RM.GetString("CaliHigh", JR_TRH_NautilusLogger.CI);
                        LoggerStatus[rowCnt,5]
                            = JR_TRH_NautilusLogger.RM.GetString("CaliExt", JR_TRH_NautilusLogger.CI);
                        r = LoggerStatus.GetCellRange(rowCnt, 1, rowCnt, 
                            LoggerStatus.Cols.Count-1);
                        r.Style = Custom_Style1;
                        r = LoggerStatus.GetCellRange(rowCnt,0,rowCnt,
                            1);
                        r.Style = LeftBlank_Style;
                    } else {
                        rowCnt++;
                    }

                    // Calibration value row, the third row of the group. It is not a node, so
                    // collapsing the channel row above hides it.
                    if(fresh) {
                        rowCnt = LoggerStatus.Rows.Count;
                        LoggerStatus.Rows.Add();
                        // The F4 format shows calibration numbers with four decimal places.
                        LoggerStatus.Rows[rowCnt].Format = "F4";
                        LoggerStatus.Rows[rowCnt-4].Node.Expanded = true;
                    } else {
                        rowCnt++;
                    }
                    // Calibration values are rewritten on every pass, fresh or not.
                    LoggerStatus[rowCnt,2] = lg.Channels[i].CalibrationLow;
                    LoggerStatus[rowCnt,3] = lg.Channels[i].CalibrationMid;
                    LoggerStatus[rowCnt,4] = lg.Channels[i].CalibrationHigh;
                    LoggerStatus[rowCnt,5] = lg.Channels[i].CalibrationExt;

                    // Reset so that the next channel line is level 1 again after level was raised
                    // inside this iteration.
                    level = 1;
                }
                if (fresh) {
                    // The status node (row 1) starts collapsed, which hides the sampling, memory
                    // and description rows.
                    LoggerStatus.Rows[1].Node.Expanded = false;
                }
                if (fresh) {
                    // Starting at 7 and stepping by 3 visits each channel line in the fixed
                    // layout, so every channel group starts collapsed.
                    for (int i=7;i<LoggerStatus.Rows.Count;i+=3) {
                        LoggerStatus.Rows[i].Node.Expanded = false;
                    }
                    LoggerStatus.Bounds = this.Bounds;
                    LoggerStatus.Redraw = true;
                }
            } catch (System.Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Sizes the control from the width and height saved on the logger, if one is attached.
        /// </summary>
        private void JR_TRH_NAUTILUSStatusGUI2_Load(
            object sender, System.EventArgs e) {
            if(lg != null) {
                this.Width = lg.StatusGUICoordinate.Width;
                this.Height = lg.StatusGUICoordinate.Height;
            }
        }

        private void JR_TRH_NAUTILUSStatusGUI2_ParentChanged(
            object sender, System.EventArgs e) {
        }

        /// <summary>
        /// Works out a height from the rows still visible after a collapse and stores it in the
        /// logger's saved rectangle. Example: 5 visible rows with a default row size of 17 give
        /// (5+3)*17 = 136. The handler only records this height and does not resize the control.
        /// </summary>
        private void LoggerStatus_AfterCollapse(object sender,
            C1.Win.C1FlexGrid.RowColEventArgs e) {
            int nShownRow = 0;
            for(int i=0;i<LoggerStatus.Rows.Count;i++) {
                if(LoggerStatus.Rows[i].Visible) {nShownRow++;}
            }
            System.Drawing.Rectangle r = lg.StatusGUICoordinate;
            r.Height = (nShownRow+3) * LoggerStatus.Rows.DefaultSize;
            LoggerStatus.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            lg.StatusGUICoordinate = r;
        }

        private void LoggerStatus_MouseUp(object sender,
            System.Windows.Forms.MouseEventArgs e) {
        }

        /// <summary>
        /// Sets the highlight colour to the background of the selected cell's style, so a selected
        /// cell looks like it does without selection.
        /// </summary>
        private void LoggerStatus_AfterSelChange(object sender,
            C1.Win.C1FlexGrid.RangeEventArgs e) {
            // Leaves the highlight unchanged when the selected row or column is outside the grid,
            // for example -1 when nothing is selected.
            if (LoggerStatus.RowSel < 0 || LoggerStatus.RowSel >= LoggerStatus.Rows.Count
                || LoggerStatus.RowSel < 0 || LoggerStatus.ColSel >= LoggerStatus.Cols.Count
                || LoggerStatus.RowSel < 0 || LoggerStatus.ColSel >= LoggerStatus.Cols.Count) {
                return;
            }

            System.Drawing.Color mycolor = System.Drawing.Color.White;
            LoggerStatus.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            LoggerStatus.Styles.Highlight.ForeColor = System.Drawing.Color.Black;
            // Rows before the channel block are matched by fixed index to the styles given in
            // UpdateControls.
            if (LoggerStatus.RowSel < ChannelRowStart) {
                if (LoggerStatus.RowSel == 0) {
                    mycolor = System.Drawing.Color.DarkGray;
                } else if (LoggerStatus.RowSel == 1) {
                    mycolor = System.Drawing.Color.LightGray;
                } else if ((LoggerStatus.RowSel == 2) || (LoggerStatus.RowSel == 4)
                    || (LoggerStatus.RowSel == 8) || (LoggerStatus.RowSel == 10)) {
                    if (LoggerStatus.ColSel <= 1) {
                        mycolor = System.Drawing.Color.White;
                    } else {
                        mycolor = System.Drawing.Color.LightGray;
                    }
                } else if (LoggerStatus.RowSel == 6) {
                    mycolor = System.Drawing.Color.White;
                } else if ((LoggerStatus.RowSel == 3) || (LoggerStatus.RowSel == 5)
                    || (LoggerStatus.RowSel == 7)  || (LoggerStatus.RowSel == 9)
                    || (LoggerStatus.RowSel == 11)) {
                    mycolor = System.Drawing.Color.White;
                }
            } else {
                // Channel rows are matched by their position in the three-row group. Example:
                // ChannelRowStart 7 and row 11 give (11-7)%3 = 1, the calibration header; columns
                // 0 to 1 are white and the rest light gray.
                if (((LoggerStatus.RowSel - ChannelRowStart)%3) == 0) {
                    mycolor = System.Drawing.Color.LightGray;
                } else if (((LoggerStatus.RowSel - (ChannelRowStart+1))%3) == 0
                    || ((LoggerStatus.RowSel - (ChannelRowStart+1))%3) == 0) {
                    if (LoggerStatus.ColSel <= 1) {
                        mycolor = System.Drawing.Color.White;
                    } else {
                        mycolor = System.Drawing.Color.LightGray;
                    }
                } else if (((LoggerStatus.RowSel - (ChannelRowStart+2))%3) == 0
                    || ((LoggerStatus.RowSel - (ChannelRowStart+2))%3) == 0) {
                    mycolor = System.Drawing.Color.White;
                }
            }
            // This colour is applied through the shared Highlight style, so it holds until the
            // next selection change.
            LoggerStatus.Styles.Highlight.BackColor = mycolor;
        }

        /// <summary>
        /// Runs before the grid handles the click. It maps the clicked row to the first row of its
        /// three-row channel group and reads that group's channel index.
        /// </summary>
        private void LoggerStatus_BeforeMouseDown(object sender,
            C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e) {
            // ClickItem is cleared first, so clicks above the channel block report -1.
            ClickItem = -1;
            int nMouseRow = LoggerStatus.MouseRow;
            // Example: ChannelRowStart 7 and mouse row 11 give group (11-7)/3 = 1, whose first row
            // is 1*3+7 = 10.
            if (nMouseRow >= ChannelRowStart) {
                // Rows are grouped three at a time from ChannelRowStart, and the first row of the
                // group is read back.
                short sReport = (short)(((short)(nMouseRow-ChannelRowStart))
                    / 3);
                if (sReport < 0) {
                    ClickItem = sReport;
                    return;                    
                }
                // Turns the group number back into the index of the group's channel line, where
                // the UserData was stored.
                sReport = (short)(sReport*3
                    + ChannelRowStart);

                C1.Win.C1FlexGrid.CellRange cr
                    = LoggerStatus.GetCellRange(sReport, 0,sReport, 1);
                // The channel index is reported only when the check state of column 0 on that row
                // is Checked; otherwise ClickItem stays -1.
                C1.Win.C1FlexGrid.CheckEnum cb
                    = LoggerStatus.GetCellCheck(sReport, 0);
                if (cb == C1.Win.C1FlexGrid.CheckEnum.Checked) {
                    ClickItem = (short)((int)cr.UserData);
                } else {
                    ClickItem = -1;
                }
            }
        }

        /// <summary>
        /// Reports the click to the logger with the button, the logger name, the mouse position and
        /// the ClickItem set by BeforeMouseDown for this same click.
        /// </summary>
        private void LoggerStatus_MouseDown(object sender,
            System.Windows.Forms.MouseEventArgs e) {
            int nMouseRow = LoggerStatus.MouseRow;
            int nMouseRow1 = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).MouseRow;

            ACR.PRIVONO.TRDrivers.LoggerMouseClickArgs jto
                = new ACR.PRIVONO.TRDrivers.LoggerMouseClickArgs(e.Button, lg.LoggerName,
                ClickItem, e.X, e.Y);
            // The logger decides what to do with the click; this control only passes the details
            // on.
            lg.StatusGUIMouseClicked(jto);
        }

        /// <summary>
        /// These signatures match UpdateControls and UpdateRealtime so that each can queue itself
        /// on the UI thread through BeginInvoke.
        /// </summary>
        private delegate void UpdateControlDelegate(bool fresh);
        private delegate void UpdateRealtimeDelegate();
    }
}
