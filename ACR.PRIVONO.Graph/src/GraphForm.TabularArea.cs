/*
 * Fills the form's tabular area from the loaded document and the ProEssentials chart. There is a
 * data grid with one row per time stamp and one column per subset, and a tree-style stats grid
 * with a block of rows per logger. PrepareTabularAreaGrids builds the layout of both grids.
 * RefreshStatsGrid and RefreshDataGrid then fill them from the chart's points inside its
 * horizontal scroll window, so they rely on the row positions and the DateTime.MinValue header
 * cell that the prepare step sets up. ValidateColumnIR and ValidateColumnIR2 pick, for one of five
 * IRStruct entries, a shown channel of a matching channel type and record its logger, channel and
 * caption.
 */
namespace ACR.PRIVONO.Graph
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Resources;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;

    using ACR.PRIVONO.TRPublic;
    using ACR.PRIVONO.TRFileFrames;

    /// <summary>
    /// Summary description for GraphForm.
    /// </summary>
    public partial class GraphForm : System.Windows.Forms.Form
    {
        #region Tabular Area
        /// <summary>
        /// Builds the empty layout of both grids; values are written later by the refresh methods.
        /// It leaves Redraw off on both grids: RefreshStatsGrid always turns it back on for
        /// fgStats, while RefreshDataGrid only does so for fgData when not in zoom-only mode.
        /// </summary>
        private void PrepareTabularAreaGrids()
        {
            int i, j;
            int Col = 0;
            int li = 0, ci = 0;

            // Prepare Data Grid
            fgData.Redraw = false;
            // Resetting to a single fixed row keeps only the header row; every data row is added
            // by RefreshDataGrid.
            fgData.Clear();
            fgData.Rows.Count = 1;
            fgData.Rows.Fixed = 1;
            // Columns 0 and 1 are reserved: column 0 holds each row's DateTime for ordering and
            // column 1 the formatted time stamp; channel columns start at index 2.
            const int templateCol = 2;
            fgData.Cols.Count = templateCol;
            fgData.Cols.Frozen = 2;

            // Add Columns with logger information
            Col = templateCol;
            // Columns are added in subset order, so subset i lands in column i + 2, which is where
            // RefreshDataGrid writes its values, as long as every earlier subset was located.
            for (i = 0; i < myDoc.Graph.GetNumberOfSubsets(); i++)
            {
                if (myDoc.LocateSubSetInfo(i, ref li, ref ci) == true)
                {
                    // Hidden channels still get a column, with Visible copied from Show, so column
                    // positions never depend on which channels are shown.
                    fgData.Cols.Add();
                    // New column added with the channel description as the topic and the subunit as the unit of measurement
                    fgData[0, Col] = myDoc.Logger[li].Channel[ci].ChannelDescription + " (" + myDoc.Graph.GraphAxis[myDoc.Logger[li].Channel[ci].GetAxisNumber()].AxisSubUnitSymbol + ")";
                    fgData.Cols[Col].Visible = myDoc.Logger[li].Channel[ci].Show;
                    Col++;
                }
            }

            // Fill remaining information and properties
            fgData[0, 0] = DateTime.MinValue;
            // Column 0 stays hidden. Its header cell is set to DateTime.MinValue so the backward
            // row search in RefreshDataGrid can cast row 0 to DateTime, and no real time equals
            // it.
            fgData.Cols[0].Visible = false;
            fgData.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            fgData[0, 1] = MyResource.GetString("DataGridCol1", MyCI);

            // The scroll bar runs over graph point positions 1..PointsX and starts at the first
            // point; RefreshDataGrid later sets it to ZoomHorScrollPos.
            vScrollBarDT.Minimum = 1;
            vScrollBarDT.Maximum = myDoc.Graph.PointsX;
            vScrollBarDT.Value = 1;
            // With several loggers one step moves by the slowest logger's interval in graph
            // points, for example a longest rate of 60 s over a delta of 10 s gives 6; the int
            // cast truncates any fraction.
            if (MultiLoggerGraph) vScrollBarDT.SmallChange = (int)(myDoc.LongestSampleRate / myDoc.Graph.GetDeltaX());

            // Prepare Stats Grid
            fgStats.Redraw = false;
            // Ten columns, with the last one stretched to the grid width; the bold style is
            // applied to the tree column and to the header rows below.
            fgStats.Clear();
            const int tableCols = 10;
            fgStats.Cols.Count = tableCols;
            fgStats.ExtendLastCol = true;

            C1.Win.C1FlexGrid.CellStyle csbold = fgStats.Styles.Add("Bold");
            csbold.Font = new System.Drawing.Font(fgStats.Font, System.Drawing.FontStyle.Bold);
            fgStats.Cols[0].Style = csbold;

            // Each logger takes a fixed block of 4 + NumberOfChannels rows, for example two
            // loggers with 3 and 5 channels give 7 + 9 = 16 rows; RefreshStatsGrid walks the same
            // blocks by skipping 4 rows per logger.
            fgStats.Rows.Count = 0;
            for (i = 0; i < myDoc.NumberOfLoggers; i++)
            {
                fgStats.Rows.Count += 4 + myDoc.Logger[i].NumberOfChannels; // Space for 1 summary, 1 header, 2 headers summary and channels summary entries
            }

            // Column 0 carries the tree lines, so the logger row and the two heading rows can be
            // collapsed or expanded.
            fgStats.Tree.Column = 0;
            fgStats.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Lines | C1.Win.C1FlexGrid.TreeStyleFlags.Symbols | C1.Win.C1FlexGrid.TreeStyleFlags.Leaf;

            for (j = 0; j < fgStats.Cols.Count; j++)
            {
                fgStats.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            }

            /*Grid: Header Data*/
            int i2 = 0;
            // The column headings come from resource strings split on '|': colsDet labels the
            // logger detail row and colsCha labels the channel rows.
            string colsCha = MyResource.GetString("colsCha", MyCI);
            string[] cols1 = colsCha.Split(new char[] { '|' });
            string colsDet = MyResource.GetString("colsDet", MyCI);
            string[] cols2 = colsDet.Split(new char[] { '|' });
            // Writes one logger block in order: a name node, a detail heading node, the detail
            // values row, a channel heading node, then one row per channel.
            for (i = 0; i < myDoc.NumberOfLoggers; i++)
            {
                string name;
                // A LoggerType of 0 shows only the logger name; any other type shows the localized
                // serial-number label, the serial number and the name.
                if (myDoc.Logger[i].LoggerType == 0)
                    name = myDoc.Logger[i].LoggerName;
                else
                    name = string.Format("{0} {1} - {2}", MyResource.GetString("tblSN", MyCI), myDoc.Logger[i].SerialNumber, myDoc.Logger[i].LoggerName);
                // The name is written to a range covering all ten columns, and merging is allowed
                // so it reads as one cell across the row.
                fgStats.Rows[i2].AllowMerging = true;
                var row = fgStats.GetCellRange(i2, 0, i2, fgStats.Cols.Count - 1);
                row.Data = name;
                fgStats.Rows[i2].IsNode = true;
                fgStats.Rows[i2].Node.Level = 0;
                fgStats.Rows[i2].Node.Collapsed = false;
                i2++;

                // Detail headings sit in columns 0 to 2, and the fourth and fifth headings each
                // span two merged cells (3-4 and 5-6) to fit a full time stamp.
                fgStats.Rows[i2].Style = csbold;
                fgStats.Rows[i2].AllowMerging = true;
                fgStats.Rows[i2].IsNode = true;
                fgStats.Rows[i2].Node.Level = 1;
                fgStats.Rows[i2].Node.Collapsed = false;

                fgStats[i2, 0] = cols2[0];
                fgStats[i2, 1] = cols2[1];
                fgStats[i2, 2] = cols2[2];
                fgStats.GetCellRange(i2, 3, i2, 4).Data = cols2[3];
                fgStats.GetCellRange(i2, 5, i2, 6).Data = cols2[4];
                i2++;

                // Values row under the detail headings: the sample rate in column 2 and the
                // logger's start and end times, converted to local time, in the merged pairs 3-4
                // and 5-6.
                fgStats.Rows[i2].AllowMerging = true;
                fgStats[i2, 2] = myDoc.Logger[i].SampleRate.ToString();
                fgStats.GetCellRange(i2, 3, i2, 4).Data = myDoc.GetTimeStamp(myDoc.Logger[i].GetStartTime().ToLocalTime(), " ");
                fgStats.GetCellRange(i2, 5, i2, 6).Data = myDoc.GetTimeStamp(myDoc.Logger[i].GetEndTime().ToLocalTime(), " ");
                i2++;

                // Channel heading node; every entry of colsCha is written into the next column,
                // starting at column 0.
                fgStats.Rows[i2].AllowMerging = true;
                fgStats.Rows[i2].Style = csbold;
                fgStats.Rows[i2].IsNode = true;
                fgStats.Rows[i2].Node.Level = 1;
                fgStats.Rows[i2].Node.Collapsed = false;
                for (Col = 0; Col < cols1.Length; Col++)
                {
                    fgStats[i2, Col] = cols1[Col];
                }

                // The heading row's index is kept so it can be hidden afterwards if none of this
                // logger's channels is shown.
                int tempi2 = i2;
                bool ShowChannels = false;
                i2++;
                // Each channel row gets its number in column 1 and its description in column 2;
                // columns 4 to 6 are filled later by RefreshStatsGrid.
                for (j = 0; j < myDoc.Logger[i].NumberOfChannels; j++)
                {
                    fgStats[i2, 1] = myDoc.Logger[i].Channel[j].ChannelNumber.ToString();
                    fgStats[i2, 2] = myDoc.Logger[i].Channel[j].ChannelDescription;

                    if (myDoc.Logger[i].Channel[j].Show)
                    {
                        ShowChannels = true;
                    }
                    else 
                    {
                        // A hidden channel's row is hidden and also given height 0, but it keeps
                        // its place, so the fixed row arithmetic in RefreshStatsGrid still holds.
                        fgStats.Rows[i2].Visible = false;
                        fgStats.Rows[i2].Height = 0;
                    }
                    i2++;
                }

                // When no channel of the logger is shown, the channel heading row is hidden too,
                // leaving only the name and detail rows.
                if (!ShowChannels)
                {
                    fgStats.Rows[tempi2].Visible = false;
                    fgStats.Rows[tempi2].Height = 0;
                }
            }
        }

        /// <summary>
        /// Stats grid columns: the tree column, then the channel number, description and line
        /// colour, then minimum, maximum and average of the points shown on the chart.
        /// </summary>
        private enum STATCol { ID_COL_DEFAULT = 1, ID_COL_MIN = 4 }

        /// <summary>
        /// Writes the minimum, maximum and average of each channel over the points currently shown
        /// on the chart into columns 4, 5 and 6 of its row, then refreshes colours and turns redraw
        /// back on.
        /// </summary>
        private void RefreshStatsGrid()
        {
            // Property number passed to PEvgetcellEx together with a subset and a point index to
            // read that point's value.
            const int yDataProperty = 2140;
            // HorzScrollPos is 1-based, so subtracting 1 gives the first 0-based point index in
            // view; a PointsToGraph of 0 means the whole data set is in view.
            int first = peGraph.PeUserInterface.Scrollbar.HorzScrollPos - 1;
            int count = peGraph.PeUserInterface.Scrollbar.PointsToGraph;
            if (count == 0)
            {
                count = peGraph.PeData.Points;
            }
            // Row positions follow the block layout built by PrepareTabularAreaGrids: skip the
            // name, detail heading, detail values and channel heading rows, then one row per
            // channel. For example, with 3 channels in the first logger, its channels use rows 4
            // to 6 and the second logger's first channel uses row 11.
            int gridRow = 0;
            for (int i = 0; i < myDoc.NumberOfLoggers; i++)
            {
                gridRow += 4;
                for (int j = 0; j < myDoc.Logger[i].NumberOfChannels; j++, gridRow++)
                {
                    // The number format comes from the channel's axis precision, for example a
                    // precision of 2 gives "F2", so 12.345 is shown as 12.35 (rounded by the
                    // standard .NET format).
                    int subset = myDoc.Logger[i].Channel[j].GetSubsetNumber();
                    string format = "F" + myDoc.Graph.GraphAxis[myDoc.Logger[i].Channel[j].GetAxisNumber()].AxisPrecision.ToString();
                    double min = double.MaxValue, max = double.MinValue, sum = 0;
                    int n = 0;
                    // The window is clamped to 0..Points-1. For example, a scroll position of 11
                    // with 50 points in view reads indices 10 through 59.
                    for (int p = Math.Max(0, first); p < first + count && p < peGraph.PeData.Points; p++)
                    {
                        float y = float.MinValue;
                        Api.PEvgetcellEx(peGraph.PeSpecial.HObject, yDataProperty, subset, p, ref y);
                        // Gaps hold float.MinValue and count in no statistic.
                        if (y == float.MinValue || float.IsNaN(y)) continue;
                        min = Math.Min(min, y);
                        max = Math.Max(max, y);
                        sum += y;
                        n++;
                    }
                    // When the window holds no valid value (n is 0), all three cells are set to an
                    // empty string instead of showing the MaxValue/MinValue seeds.
                    int col = (int)STATCol.ID_COL_MIN;
                    fgStats[gridRow, col] = (n > 0) ? min.ToString(format) : "";
                    fgStats[gridRow, col + 1] = (n > 0) ? max.ToString(format) : "";
                    fgStats[gridRow, col + 2] = (n > 0) ? (sum / n).ToString(format) : "";
                }
            }
            // RefreshStatsGridColor runs before redraw is switched back on, so both updates appear
            // in one repaint.
            RefreshStatsGridColor();
            fgStats.Redraw = true;
        }

        /// <summary>
        /// Rebuilds the data grid rows for a range of graph points, starting at ZoomHorScrollPos -
        /// 1. When ZoomPointsOnly is false it builds up to 62 rows; when true, it builds the
        /// visible window only. Rows whose point lies inside the chart's visible window get the
        /// table background and foreground colours.
        /// </summary>
        private void RefreshDataGrid(bool ZoomPointsOnly)
        {
            const int yDataProperty = 2140;
            double delta;
            float x;
            int PointCountGrid, cnt;
            int yi, yc;
            int HorScrollPos, GraphPointsToDisplay;

            fgData.Redraw = false;

            // Converts the 1-based scroll position into an inclusive 0-based range. For example, a
            // scroll position of 11 with 50 points gives HorScrollPos 10 and GraphPointsToDisplay
            // 11 + 50 - 1 - 1 = 59, so indices 10..59 are highlighted.
            HorScrollPos = peGraph.PeUserInterface.Scrollbar.HorzScrollPos;
            GraphPointsToDisplay = peGraph.PeUserInterface.Scrollbar.PointsToGraph;
            if (GraphPointsToDisplay == 0)
            {
                GraphPointsToDisplay = peGraph.PeData.Points;
            }

            GraphPointsToDisplay += HorScrollPos - 1;
            HorScrollPos = HorScrollPos - 1;
            GraphPointsToDisplay--;

            // Outside zoom-only mode the grid holds a fixed 62 rows; in zoom-only mode it holds
            // exactly the points in view, 59 - 10 + 1 = 50 in the example above.
            if (!ZoomPointsOnly)
            { PointCountGrid = 62; }
            else
            { PointCountGrid = GraphPointsToDisplay - HorScrollPos + 1; }


            // Dropping back to the header row discards every row from the previous refresh before
            // the grid is refilled.
            fgData.Rows.Count = 1;
            delta = myDoc.Graph.GetDeltaX();

            int IndexToUse = myDoc.Graph.ZoomHorScrollPos - 1;
            DateTime currTime;

            DateTime TimeHelper;
            int NewRow = 0, CopiedLogger;
            bool ReadO;
            int i, nextRow = 0;
            int LoggerIndex, j, k;
            string ACF;
            float[] NumHelper;
            int LastIndex;

            // Multi-logger graphs read values from the chart cells and place each logger's sample
            // by its own time, so rows from different loggers interleave in time order.
            // Single-logger graphs map one graph point to one row.
            if (MultiLoggerGraph)
            {
                NumHelper = new float[myDoc.Graph.GetNumberOfSubsets()];

                cnt = 0;
                HighlightedRows = 0;
                bool TempBool;
                if (!ZoomPointsOnly)
                {
                    // Walks graph points until PointsX is reached or PointCountGrid rows exist.
                    // Each logger is tried at every point, and one point can add a row for each
                    // logger.
                    for (; (IndexToUse < myDoc.Graph.PointsX) && (cnt < PointCountGrid); IndexToUse++)
                    {
                        for (LoggerIndex = 0; LoggerIndex < myDoc.NumberOfLoggers; LoggerIndex++)
                        {
                            TempBool = true;
                            // All slots are reset to float.MinValue, the gap marker, so any
                            // channel not read at this point stays marked as empty.
                            for (i = 0; i < NumHelper.Length; i++)
                                NumHelper[i] = float.MinValue;

                            for (j = 0; j < myDoc.Logger[LoggerIndex].NumberOfChannels; j++)
                            {
                                i = myDoc.Logger[LoggerIndex].Channel[j].GetSubsetNumber();
                                Api.PEvgetcellEx(peGraph.PeSpecial.HObject, yDataProperty, i, IndexToUse, ref NumHelper[i]);
                                if (NumHelper[i] != float.MinValue)
                                    TempBool = false;
                            }

                            // A logger whose channels are all gaps at this point has no sample
                            // there and adds no row.
                            if (TempBool) continue;

                            ReadO = true;

                            // RemapXPoint takes a 1-based graph point and is used here as
                            // returning a 1-based sample number in the logger, hence the
                            // decrement. The sample time is start + SampleRate × sample seconds,
                            // for example 10 s × 5 gives start + 50 s.
                            CopiedLogger = RemapXPoint(LoggerIndex, IndexToUse + 1, GraphXPointCalculation.FROMGRAPHTODOC);
                            CopiedLogger--;

                            DateTime startTime = myDoc.Logger[LoggerIndex].GetStartTime();
                            TimeHelper = startTime.AddSeconds(
                                myDoc.Logger[LoggerIndex].SampleRate *
                                CopiedLogger);
                            // When a graph step is a second or more, milliseconds are dropped so
                            // samples from different loggers that fall in the same second get
                            // equal times and share a row.
                            if (myDoc.Graph.GetDeltaX() >= 1d)
                            {
                                TimeHelper = TimeHelper.AddMilliseconds(-TimeHelper.Millisecond);
                            }
                            currTime = TimeHelper.ToLocalTime();
                            // Rows are kept sorted by the DateTime in column 0. The search starts
                            // at the last row and steps back past later times; any step back
                            // clears ReadO, meaning the new time must be inserted rather than
                            // appended.
                            NewRow = cnt;
                            if (NewRow > 0)
                            {
                                while ((TimeHelper < (DateTime)fgData[NewRow, 0]) && (NewRow > 0))
                                {
                                    NewRow--;
                                    ReadO = false;
                                }
                            }
                            // An exact time match reuses that row, so a second logger's values
                            // join the same line. Otherwise a row is appended at the end, or
                            // inserted after the found row, and only new rows get the highlight
                            // colours.
                            if (TimeHelper != (DateTime)fgData[NewRow, 0])
                            {
                                if (ReadO)
                                {
                                    fgData.Rows.Add();

                                    NewRow = cnt = cnt + 1;
                                }
                                else
                                {
                                    NewRow++;
                                    fgData.Rows.Insert(NewRow);
                                    cnt++;
                                }
                                if (IndexToUse >= HorScrollPos && IndexToUse <= GraphPointsToDisplay)
                                {
                                    fgData.Rows[NewRow].StyleNew.BackColor = myDoc.Graph.ColorTableBackground;
                                    fgData.Rows[NewRow].StyleNew.ForeColor = myDoc.Graph.ColorTableForeground;
                                }
                            }
                            // Column 0 keeps the raw time for the ordering search and column 1 the
                            // local time text; both are rewritten even when the row already
                            // existed.
                            fgData[NewRow, 0] = TimeHelper;
                            fgData[NewRow, 1] = myDoc.GetTimeStamp(currTime, " ");
                            // Counts each logger entry written, so a row shared by two loggers is
                            // counted twice.
                            HighlightedRows++;

                            for (k = 0; k < myDoc.Logger[LoggerIndex].NumberOfChannels; k++)
                            {
                                if (myDoc.Logger[LoggerIndex].Channel[k].Show)
                                {
                                    i = myDoc.Logger[LoggerIndex].Channel[k].GetSubsetNumber();
                                    ACF = "F" + myDoc.Graph.GraphAxis[myDoc.Logger[LoggerIndex].Channel[k].GetAxisNumber()].AxisPrecision.ToString();
                                    fgData[NewRow, i + 2] = NumHelper[i].ToString(ACF);
                                }
                            }

                            // nextRow tracks the highest row index written so far.
                            if (nextRow < NewRow)
                            {
                                nextRow = NewRow;
                            }
                        }
                    }
                }
                else
                {
                    // Zoom-only mode with several loggers: each logger is flagged as ended once
                    // its sample time passes TBEndTime. There is no PointsX or row-count limit
                    // here; the loop stops only when every logger is flagged.
                    bool[] LoggerEnds = new bool[myDoc.NumberOfLoggers];
                    bool EndLogger = false;
                    for (LoggerIndex = 0; LoggerIndex < myDoc.NumberOfLoggers; LoggerIndex++)
                    {
                        LoggerEnds[LoggerIndex] = false;
                    }
                    // Each pass handles one graph point for every logger, then advances
                    // IndexToUse.
                    while (true)
                    {
                        for (LoggerIndex = 0; LoggerIndex < myDoc.NumberOfLoggers; LoggerIndex++)
                        {
                            if (!LoggerEnds[LoggerIndex])
                                break;
                        }

                        // If the scan above found no logger still running, the whole fill ends.
                        if (LoggerIndex >= myDoc.NumberOfLoggers)
                        {
                            EndLogger = true;
                            break;
                        }

                        for (LoggerIndex = 0; LoggerIndex < myDoc.NumberOfLoggers; LoggerIndex++)
                        {
                            TempBool = true;
                            for (i = 0; i < NumHelper.Length; i++)
                                NumHelper[i] = float.MinValue;

                            for (j = 0; j < myDoc.Logger[LoggerIndex].NumberOfChannels; j++)
                            {
                                i = myDoc.Logger[LoggerIndex].Channel[j].GetSubsetNumber();
                                Api.PEvgetcellEx(peGraph.PeSpecial.HObject, yDataProperty, i, IndexToUse, ref NumHelper[i]);
                                if (NumHelper[i] != float.MinValue)
                                    TempBool = false;
                            }
                            CopiedLogger = RemapXPoint(LoggerIndex, IndexToUse + 1, GraphXPointCalculation.FROMGRAPHTODOC);
                            CopiedLogger--;
                            DateTime startTime = myDoc.Logger[LoggerIndex].GetStartTime();
                            TimeHelper = startTime.AddSeconds(
                                    myDoc.Logger[LoggerIndex].SampleRate
                                    * CopiedLogger);
                            if (myDoc.Graph.GetDeltaX() >= 1d)
                            {
                                TimeHelper = TimeHelper.AddMilliseconds(-TimeHelper.Millisecond);
                            }
                            currTime = TimeHelper.ToLocalTime();

                            // A logger with only gaps at this point adds no row. It is flagged as
                            // ended if its time is past TBEndTime, and the fill ends as soon as
                            // every logger is flagged.
                            if (TempBool)
                            {
                                if (currTime > TBEndTime.ToLocalTime())
                                {
                                    LoggerEnds[LoggerIndex] = true;
                                }

                                for (i = 0; i < myDoc.NumberOfLoggers; i++)
                                {
                                    if (!LoggerEnds[i])
                                        break;
                                }

                                if (i < myDoc.NumberOfLoggers)
                                    continue;

                                EndLogger = true;
                                break;
                            }

                            // A logger with data whose time is beyond TBEndTime is flagged as
                            // ended and skipped, using the same all-ended check.
                            ReadO = true;
                            if (currTime > TBEndTime.ToLocalTime())
                            {
                                LoggerEnds[LoggerIndex] = true;
                                for (i = 0; i < myDoc.NumberOfLoggers; i++)
                                {
                                    if (!LoggerEnds[i])
                                        break;
                                }

                                if (i < myDoc.NumberOfLoggers)
                                    continue;

                                EndLogger = true;
                                break;
                            }

                            // Same sorted insert-or-merge placement and cell writes as the
                            // non-zoom branch above.
                            NewRow = cnt;
                            if (NewRow > 0)
                            {
                                while ((TimeHelper < (DateTime)fgData[NewRow, 0]) && (NewRow > 0))
                                {
                                    NewRow--;
                                    ReadO = false;
                                }
                            }
                            if (TimeHelper != (DateTime)fgData[NewRow, 0])
                            {
                                if (ReadO)
                                {
                                    fgData.Rows.Add();

                                    NewRow = cnt = cnt + 1;
                                }
                                else
                                {
                                    NewRow++;
                                    fgData.Rows.Insert(NewRow);
                                    cnt++;
                                }
                                if (IndexToUse >= HorScrollPos && IndexToUse <= GraphPointsToDisplay)
                                {
                                    fgData.Rows[NewRow].StyleNew.BackColor = myDoc.Graph.ColorTableBackground;
                                    fgData.Rows[NewRow].StyleNew.ForeColor = myDoc.Graph.ColorTableForeground;
                                }
                            }
                            fgData[NewRow, 0] = TimeHelper;
                            fgData[NewRow, 1] = myDoc.GetTimeStamp(currTime, " ");
                            HighlightedRows++;

                            for (k = 0; k < myDoc.Logger[LoggerIndex].NumberOfChannels; k++)
                            {
                                if (myDoc.Logger[LoggerIndex].Channel[k].Show)
                                {
                                    i = myDoc.Logger[LoggerIndex].Channel[k].GetSubsetNumber();
                                    ACF = "F" + myDoc.Graph.GraphAxis[myDoc.Logger[LoggerIndex].Channel[k].GetAxisNumber()].AxisPrecision.ToString();
                                    fgData[NewRow, i + 2] = NumHelper[i].ToString(ACF);
                                }
                            }
                            if (nextRow < NewRow)
                            {
                                nextRow = NewRow;
                            }
                            // Any logger that writes a row clears EndLogger, so the while loop
                            // only ends through one of the all-ended checks.
                            EndLogger = false;
                        }
                        // EndLogger is only true here after a break from an all-ended check, which
                        // stops the fill; otherwise the next graph point is processed.
                        if (EndLogger) break;
                        IndexToUse++;
                    }
                }
            }
            else
            {
                // Single-logger case: times are computed from logger 0's start time plus delta
                // seconds per point, and values come straight from each channel's engDataSet.
                // Column 0 gets no DateTime in this branch.
                HighlightedRows = 0;

                yi = 0;
                yc = 0;
                // The last index is capped at PointsX. For example, a start of 0 with 62 rows and
                // 40 points gives indices 0..39.
                LastIndex = Math.Min(IndexToUse + PointCountGrid, myDoc.Graph.PointsX);
                cnt = 0;
                for (; IndexToUse < LastIndex; IndexToUse++)
                {
                    fgData.Rows.Add();
                    cnt++;
                    if (IndexToUse >= HorScrollPos && IndexToUse <= GraphPointsToDisplay)
                    {
                        HighlightedRows++;
                        fgData.Rows[cnt].StyleNew.BackColor = myDoc.Graph.ColorTableBackground;
                        fgData.Rows[cnt].StyleNew.ForeColor = myDoc.Graph.ColorTableForeground;
                    }
                    // yi is still 0 here, so every time stamp is based on the first logger's start
                    // time.
                    TimeHelper = myDoc.Logger[yi].GetStartTime();
                    TimeHelper = TimeHelper.AddSeconds(delta * IndexToUse);
                    currTime = TimeHelper.ToLocalTime();
                    fgData[cnt, 1] = myDoc.GetTimeStamp(currTime, " ");
                }

                /* For Channels: */
                for (i = 0; i < myDoc.Graph.GetNumberOfSubsets(); i++)
                {
                    // yi and yc are overwritten here by the located logger and channel, which is
                    // why the time loop above ran first.
                    if (myDoc.LocateSubSetInfo(i, ref yi, ref yc) == true) // Located indexes of channel
                    {
                        if (myDoc.Logger[yi].Channel[yc].Show)
                        {
                            ACF = "F" + myDoc.Graph.GraphAxis[myDoc.Logger[yi].Channel[yc].GetAxisNumber()].AxisPrecision.ToString();
                            // Each shown channel restarts at the first point and at row 1, so
                            // values line up with the time rows added above; hidden channels leave
                            // their column empty.
                            IndexToUse = myDoc.Graph.ZoomHorScrollPos - 1;
                            nextRow = 0;

                            for (; IndexToUse < LastIndex; IndexToUse++)
                            {
                                // The value is cast to float before formatting with the axis
                                // precision.
                                x = (float)myDoc.Logger[yi].Channel[yc].engDataSet[IndexToUse];
                                fgData[++nextRow, i + 2] = x.ToString(ACF);
                            }
                        }
                    }
                }
            }

            // Keeps the grid's scroll bar on the first point shown in the grid, assigning only
            // when the value differs.
            if (vScrollBarDT.Value != myDoc.Graph.ZoomHorScrollPos)
            { vScrollBarDT.Value = myDoc.Graph.ZoomHorScrollPos; }

            // In zoom-only mode column widths are left as they are and Redraw stays off.
            if (!ZoomPointsOnly)
            {
                fgData.AutoSizeCols();
                fgData.Redraw = true;
            }
        }
        #endregion

        #region Information Grid
        /// <summary>
        /// Assigns a shown channel to entry col of IRList and returns true. Column 0 accepts types
        /// 258 and 1003-1005; columns 1-4 accept types 1006-1008. It returns false only for col
        /// outside 0..4, and sets show to false when no channel qualifies.
        /// </summary>
        private bool ValidateColumnIR(ref IRStruct[] IRList, int col)
        {
            int subset = 0;
            int i = 0;
            int j = 0, k;
            bool Col0Defined = false;

            // Entries are read and written in place in the caller's array, so earlier columns must
            // be filled before later ones for the duplicate check below to see them.
            switch (col)
            {
                case 0:
                    for (subset = 0; subset < myDoc.Graph.GetNumberOfSubsets(); subset++)
                    {
                        if (myDoc.LocateSubSetInfo(subset, ref i, ref j) == true)
                        {
                            // Both operands require Show, so this reads as a shown channel whose
                            // type is 258, 1003, 1004 or 1005.
                            if (myDoc.Logger[i].Channel[j].Show &&
                                myDoc.Logger[i].Channel[j].ChannelType == 258 ||
                                myDoc.Logger[i].Channel[j].Show &&
                                (myDoc.Logger[i].Channel[j].ChannelType == 1003 ||
                                myDoc.Logger[i].Channel[j].ChannelType == 1004 ||
                                myDoc.Logger[i].Channel[j].ChannelType == 1005))
                            {
                                // The first match is recorded. A second match ends the subset
                                // loop, so column 0 always gets the lowest-numbered qualifying
                                // subset.
                                if (Col0Defined)
                                    break;
                                Col0Defined = true;

                                IRList[col].logger = i;
                                IRList[col].channel = j;
                                IRList[col].show = true;
                                IRList[col].description = myDoc.Logger[i].Channel[j].ChannelDescription
                                    + " (" + myDoc.Graph.GraphAxis[myDoc.Logger[i].Channel[j].GetAxisNumber()].AxisSubUnitSymbol + ")";
                            }
                        }
                    }

                    // With no qualifying channel, only show is cleared; logger, channel and
                    // description keep their previous values.
                    if (!Col0Defined) IRList[col].show = false;

                    break;

                case 1:
                case 2:
                case 3:
                case 4:
                    for (subset = 0; subset < myDoc.Graph.GetNumberOfSubsets(); subset++)
                    {
                        // Hidden channels and subsets that cannot be located are skipped before
                        // the type check.
                        if (myDoc.LocateSubSetInfo(subset, ref i, ref j) == true && myDoc.Logger[i].Channel[j].Show)
                        {
                            if (myDoc.Logger[i].Channel[j].ChannelType == 1006 ||
                              myDoc.Logger[i].Channel[j].ChannelType == 1007 ||
                              myDoc.Logger[i].Channel[j].ChannelType == 1008)
                            {
                                // A channel already held by any of entries 1..col, the current
                                // entry included, counts as taken. Col0Defined is used here as a
                                // "taken" flag and is cleared again before the next subset.
                                for (k = 1; k <= col; k++)
                                {
                                    if (IRList[k].logger == i && IRList[k].channel == j)
                                    { Col0Defined = true; }
                                }

                                // The first channel not yet taken fills the entry and ends the
                                // search. For example, if entry 1 holds subset 3, entry 2 gets the
                                // next qualifying subset after skipping 3.
                                if (Col0Defined)
                                { Col0Defined = false; }
                                else
                                {
                                    Col0Defined = true;

                                    IRList[col].logger = i;
                                    IRList[col].channel = j;
                                    IRList[col].show = true;
                                    IRList[col].description = myDoc.Logger[i].Channel[j].ChannelDescription
                                        + " (" + myDoc.Graph.GraphAxis[myDoc.Logger[i].Channel[j].GetAxisNumber()].AxisSubUnitSymbol + ")";
                                    break;
                                }
                            }
                        }
                    }

                    // Col0Defined is true only if the loop ended by assigning, so a column left
                    // with no free channel is marked not shown.
                    if (!Col0Defined) IRList[col].show = false;

                    break;

                // Any column index outside 0..4 leaves IRList unchanged and returns false.
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Same channel choice as ValidateColumnIR, but it also sets IsSet on each assigned entry.
        /// The duplicate check then looks at entries 0..col and only counts those with IsSet, so
        /// entries never assigned are ignored.
        /// </summary>
        private bool ValidateColumnIR2(ref IRStruct[] IRList, int col)
        {
            int subset = 0;
            int i = 0;
            int j = 0, k;
            bool Col0Defined = false;

            switch (col)
            {
                case 0:
                    for (subset = 0; subset < myDoc.Graph.GetNumberOfSubsets(); subset++)
                    {
                        if (myDoc.LocateSubSetInfo(subset, ref i, ref j) == true)
                        {
                            // Column 0 uses the same type test and first-match rule as
                            // ValidateColumnIR, and additionally sets IsSet.
                            if (myDoc.Logger[i].Channel[j].Show &&
                                myDoc.Logger[i].Channel[j].ChannelType == 258 ||
                                myDoc.Logger[i].Channel[j].Show &&
                                (myDoc.Logger[i].Channel[j].ChannelType == 1003 ||
                                myDoc.Logger[i].Channel[j].ChannelType == 1004 ||
                                myDoc.Logger[i].Channel[j].ChannelType == 1005))
                            {
                                if (Col0Defined)
                                    break;

                                Col0Defined = true;
                                IRList[col].logger = i;
                                IRList[col].channel = j;
                                IRList[col].show = true;
                                IRList[col].IsSet = true;
                                IRList[col].description = myDoc.Logger[i].Channel[j].ChannelDescription
                                    + " (" + myDoc.Graph.GraphAxis[myDoc.Logger[i].Channel[j].GetAxisNumber()].AxisSubUnitSymbol + ")";
                            }
                        }
                    }

                    if (!Col0Defined) IRList[col].show = false;
                    break;

                case 1:
                case 2:
                case 3:
                case 4:
                    for (subset = 0; subset < myDoc.Graph.GetNumberOfSubsets(); subset++)
                    {
                        if (myDoc.LocateSubSetInfo(subset, ref i, ref j) == true && myDoc.Logger[i].Channel[j].Show)
                        {
                            if (myDoc.Logger[i].Channel[j].ChannelType == 1006 ||
                              myDoc.Logger[i].Channel[j].ChannelType == 1007 ||
                              myDoc.Logger[i].Channel[j].ChannelType == 1008)
                            {
                                // Starting at k = 0 means a channel held by column 0 is also
                                // treated as taken; requiring IsSet keeps entries still holding
                                // default logger and channel numbers from blocking channels.
                                for (k = 0; k <= col; k++)
                                {
                                    if (IRList[k].IsSet && IRList[k].logger == i && IRList[k].channel == j)
                                    { Col0Defined = true; }
                                }

                                // A taken channel only clears the flag and moves on; the first
                                // free one is recorded with IsSet and ends the search.
                                if (Col0Defined)
                                { Col0Defined = false; }
                                else
                                {
                                    Col0Defined = true;
                                    IRList[col].logger = i;
                                    IRList[col].channel = j;
                                    IRList[col].show = true;
                                    IRList[col].IsSet = true;
                                    IRList[col].description = myDoc.Logger[i].Channel[j].ChannelDescription
                                        + " (" + myDoc.Graph.GraphAxis[myDoc.Logger[i].Channel[j].GetAxisNumber()].AxisSubUnitSymbol + ")";
                                    break;
                                }
                            }
                        }
                    }

                    // When nothing is free, show is cleared but IsSet and the stored logger and
                    // channel are left as they were.
                    if (!Col0Defined) IRList[col].show = false;

                    break;

                default:
                    return false;
            }
            return true;
        }
        #endregion
    }
}
