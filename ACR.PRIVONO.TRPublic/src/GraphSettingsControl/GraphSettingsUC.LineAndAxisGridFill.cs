/*
 * Builds and updates two C1FlexGrid tables on the graph settings control: a line grid of logger
 * channels and an axis grid of units. AddEntireLineGrid rebuilds the line grid from a list of
 * LoggerLineGridBuffer entries. It adds a logger header and a caption row whenever the logger
 * index changes, then four rows per channel. Each line-grid row is tagged with a RowType in
 * UserData, which GetNumberOfChannelSWInfoRows reads back, and the outline collapse states persist
 * in alTreeNodesStatus across rebuilds. Axis rows are written through WriteAxisRow, both when
 * AddRowToAxisGrid appends them and when ReplaceRowInAxisGrid updates them by unit number. The
 * replace methods set the shared dirty flag and raise a notification when a value changes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TRPublic.GraphSettingsControl
{
    public partial class GraphSettingsUC : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Adds the entire set fo line defn rows to the grid, wtih logger header, 
        /// ch hw names and so on. Used for initial population.
        /// Returns true on success.
        /// </summary>
        public bool AddEntireLineGrid(ref ArrayList MyTable)
        {
            // When mode is false the grid is left untouched: the user sees a resource message and
            // false is returned before any rows are cleared.
            if (!mode)
            {
                MessageBox.Show(Preferences.RM.GetString("msgBox1", Preferences.CI));
                return false;
            }
            // Dropping to zero rows removes every previous row, so the rows built below start at
            // index 0, tracked by nRowIndx.
            c1FlexGridLines.Rows.Count = 0;
            try
            {
                LoggerLineGridBuffer AppendBuff = new LoggerLineGridBuffer();

                CellStyle csBold = c1FlexGridLines.Styles.Add("csBold");
                csBold.Font = new Font(c1FlexGridLines.Font, FontStyle.Bold);
                CellStyle csString = c1FlexGridLines.Styles.Add("csString");
                csString.TextAlign = TextAlignEnum.LeftCenter;
                csString.DataType = typeof(string);
                CellStyle csCal = c1FlexGridLines.Styles.Add("csCal");
                csCal.DataType = typeof(double);
                csCal.TextAlign = TextAlignEnum.LeftCenter;
                csCal.Format = "F5";
                CellStyle csLineStl = c1FlexGridLines.Styles.Add("csLineStl");
                csLineStl.DataMap = ldGraphLineTypes;
                CellStyle csChkBox = c1FlexGridLines.Styles.Add("csChkBox");
                csChkBox.ImageAlign = ImageAlignEnum.CenterCenter;
                csChkBox.DataType = typeof(bool);

                // Captions arrive as name|width pairs: even entries are captions and odd entries
                // are column widths parsed with int.Parse. For example, "Logger|60|Type|40" gives
                // column 0 the caption "Logger" with width 60 and column 1 "Type" with width 40.
                // Entry 8 is also reused as the merged caption over LINE to LASTCOL.
                string[] sTableColHeaderInfo = Preferences.RM.GetString("ChSWColCaptions", Preferences.CI).Split(
                        '|');
                string[] sChAnHWCaptions = Preferences.RM.GetString("ChHWColCaptions", Preferences.CI).Split('|');
                // nRowIndx starts at -1 so the first increment yields row 0. nLoggerInd starts at
                // int.MinValue so the first entry opens a logger header, unless its LoggerIndex is
                // int.MinValue.
                int nRowIndx = -1;
                int nLoggerInd = int.MinValue;
                for (int i = 0; i < MyTable.Count; i++)
                {
                    AppendBuff = (LoggerLineGridBuffer)MyTable[i];
                    // A header pair is emitted only when LoggerIndex differs from the previous
                    // entry, so one logger's channels must be contiguous in MyTable; a logger that
                    // reappears later gets a second header.
                    if (nLoggerInd != AppendBuff.LoggerIndex)	// starting a NEW logger grid?
                    {
                        c1FlexGridLines.Rows.Count += 1;	// add a blank row
                        nRowIndx += 1;
                        // The RowType tag in UserData is how other methods tell header rows from
                        // data rows.
                        c1FlexGridLines.Rows[nRowIndx].UserData = RowType.LOGGERHEADER;
                        string withBlock = string.Format("{0} {1} - {2}", Preferences.RM.GetString("tblSN"),
                            AppendBuff.LoggerNumber, AppendBuff.LoggerDescription);
                        c1FlexGridLines.Rows[nRowIndx].DataType = typeof(long);
                        c1FlexGridLines.Rows[nRowIndx].AllowMerging = true;
                        c1FlexGridLines.Rows[nRowIndx].AllowEditing = false;
                        c1FlexGridLines.Rows[nRowIndx].Style = csBold;
                        c1FlexGridLines.Rows[nRowIndx].IsNode = true;
                        c1FlexGridLines.Rows[nRowIndx].Node.Level = 0;

                        // The header text goes into a range from column 0 through LASTCOL of a
                        // merge-enabled row, so it reads as one cell; node level 0 makes it the
                        // outline root.
                        CellRange rngMerge = c1FlexGridLines.GetCellRange(nRowIndx, 0, nRowIndx, c1FlexGridLines.Cols["LASTCOL"].Index);
                        rngMerge.Data = withBlock;

                        c1FlexGridLines.Rows.Count += 1;	// add a colnm label
                        nRowIndx += 1;
                        c1FlexGridLines.Rows[nRowIndx].UserData = RowType.CHANNELSWHEADER;
                        c1FlexGridLines.Rows[nRowIndx].AllowEditing = false;
                        c1FlexGridLines.Rows[nRowIndx].AllowMerging = true;
                        c1FlexGridLines.Rows[nRowIndx].IsNode = true;
                        c1FlexGridLines.Rows[nRowIndx].Node.Level = 1;
                        c1FlexGridLines.Rows[nRowIndx].Style = csBold;
                        int nIndex = 0;
                        // j steps by two through the pairs while nIndex moves one column each
                        // time, so pair k lands in column k.
                        for (int j = 0; j < sTableColHeaderInfo.Length; j += 2)
                        {
                            c1FlexGridLines[nRowIndx, nIndex] = sTableColHeaderInfo[j];
                            c1FlexGridLines.Cols[nIndex].Width = int.Parse(sTableColHeaderInfo[j + 1]);
                            nIndex++;
                        }

                        rngMerge = c1FlexGridLines.GetCellRange(nRowIndx, c1FlexGridLines.Cols["LINE"].Index, nRowIndx, c1FlexGridLines.Cols["LASTCOL"].Index);
                        rngMerge.Data = sTableColHeaderInfo[8];

                        // Remember this logger so the following entries with the same index skip
                        // the header rows.
                        nLoggerInd = AppendBuff.LoggerIndex;
                    }

                    // Each channel adds a software data row as a level-2 node, followed by a
                    // hardware caption row and a hardware data row; the two hardware rows are not
                    // nodes and sit under it in the outline.
                    c1FlexGridLines.Rows.Count += 1;	// add a blank row for SW channel fields
                    nRowIndx += 1;
                    c1FlexGridLines.Rows[nRowIndx].AllowMerging = true;
                    c1FlexGridLines.Rows[nRowIndx].UserData = RowType.CHANNELSWDATA;
                    c1FlexGridLines.Rows[nRowIndx].IsNode = true;
                    c1FlexGridLines.Rows[nRowIndx].Node.Level = 2;
                    c1FlexGridLines[nRowIndx, "LOGGER"] = AppendBuff.LoggerNumber;
                    c1FlexGridLines[nRowIndx, "TYPE"] = AppendBuff.LoggerType;
                    c1FlexGridLines[nRowIndx, "CHANNEL"] = AppendBuff.ChannelNumber.ToString();
                    c1FlexGridLines[nRowIndx, "SHOW"] = AppendBuff.ChannelShow;
                    CellRange rngCheckBox = c1FlexGridLines.GetCellRange(nRowIndx, c1FlexGridLines.Cols["SHOW"].Index);
                    rngCheckBox.Style = csChkBox;

                    c1FlexGridLines[nRowIndx, "DESCRIPTION"] = AppendBuff.ChannelDescription;
                    CellRange rngChDescription = c1FlexGridLines.GetCellRange(nRowIndx, c1FlexGridLines.Cols["DESCRIPTION"].Index);
                    rngChDescription.Style = csString;
                    // A style is created per row, named by row index (row 5 gives "elpchkbox5"),
                    // so each COLOR cell gets its own "..." button style; setFloodCellColor then
                    // paints the channel colour.
                    CellStyle stElpChkBox = c1FlexGridLines.Styles.Add("elpchkbox" + nRowIndx.ToString());
                    stElpChkBox.ComboList = "...";
                    CellRange rngColor = c1FlexGridLines.GetCellRange(nRowIndx, c1FlexGridLines.Cols["COLOR"].Index);
                    rngColor.Style = stElpChkBox;
                    setFloodCellColor(nRowIndx, c1FlexGridLines.Cols["COLOR"].Index, AppendBuff.ChannelColor);

                    // The line type is stored across LINE through LASTCOL, and the csLineStl
                    // DataMap shows the GraphLineType value as text.
                    CellRange rngLineType = c1FlexGridLines.GetCellRange(nRowIndx, c1FlexGridLines.Cols["LINE"].Index, nRowIndx, c1FlexGridLines.Cols["LASTCOL"].Index);
                    rngLineType.Style = csLineStl;
                    rngLineType.Data = AppendBuff.ChannelLine;

                    c1FlexGridLines.Rows.Count += 1;	// add col headers for hw ch fields
                    nRowIndx += 1;
                    c1FlexGridLines.Rows[nRowIndx].UserData = RowType.CHANNELHWHEADER;
                    c1FlexGridLines.Rows[nRowIndx].Style = csBold;
                    c1FlexGridLines.Rows[nRowIndx].AllowEditing = false;
                    c1FlexGridLines.Rows[nRowIndx].AllowMerging = true;

                    // The hardware caption spans CHANNEL and the three columns after it, matching
                    // the equation range filled on the data row below.
                    CellRange rngHW = c1FlexGridLines.GetCellRange(nRowIndx, c1FlexGridLines.Cols["CHANNEL"].Index, nRowIndx, c1FlexGridLines.Cols["CHANNEL"].Index + 3);
                    rngHW.Data = sChAnHWCaptions[0];
                    // LOG1000 and PPS200 loggers get no range captions; every other type labels
                    // LINE, MID, HIGH and EXT.
                    if (AppendBuff.LoggerType != ((int)LoggerType.LOG1000) && AppendBuff.LoggerType != ((int)LoggerType.PPS200))
                    {
                        c1FlexGridLines[nRowIndx, "LINE"] = sChAnHWCaptions[1];
                        c1FlexGridLines[nRowIndx, "MID"] = sChAnHWCaptions[2];
                        c1FlexGridLines[nRowIndx, "HIGH"] = sChAnHWCaptions[3];
                        c1FlexGridLines[nRowIndx, "EXT"] = sChAnHWCaptions[4];
                    }

                    c1FlexGridLines.Rows.Count += 1;	// add data for  HWA Ch
                    nRowIndx += 1;
                    c1FlexGridLines.Rows[nRowIndx].UserData = RowType.CHANNELHWDATA;
                    c1FlexGridLines.Rows[nRowIndx].AllowMerging = true;
                    // Only LOG1000 hardware rows are read-only; PPS200 rows stay editable even
                    // though their range captions are omitted.
                    c1FlexGridLines.Rows[nRowIndx].AllowEditing = !(AppendBuff.LoggerType == ((int)LoggerType.LOG1000));

                    rngHW = c1FlexGridLines.GetCellRange(nRowIndx, c1FlexGridLines.Cols["CHANNEL"].Index, nRowIndx, c1FlexGridLines.Cols["CHANNEL"].Index + 3);
                    // The equation choices become the cell's combo list. AppendBuff's list is then
                    // reduced to "X" when non-empty, so the EQUATIONLIST column holds either "X"
                    // or an empty string, not the list itself.
                    rngHW.StyleNew.ComboList = AppendBuff.ChannelEquationList;
                    rngHW.Data = AppendBuff.ChannelEquationDesc;
                    if (AppendBuff.ChannelEquationList.Length > 0)
                        AppendBuff.ChannelEquationList = "X";
                    c1FlexGridLines[nRowIndx, "EQUATIONLIST"] = AppendBuff.ChannelEquationList;

                    //if not LOG1000 - log1000 doesnt have multiple ranges
                    if (AppendBuff.LoggerType != ((int)LoggerType.LOG1000))
                    {
                        // Non-LOG1000 loggers get four calibration values styled as doubles with
                        // format F5, so 1.5 displays as 1.50000; LOG1000 rows leave these cells
                        // empty.
                        c1FlexGridLines.SetData(nRowIndx, "LINE", AppendBuff.ChannelLow);
                        CellRange rngCal = c1FlexGridLines.GetCellRange(nRowIndx, c1FlexGridLines.Cols["LINE"].Index);
                        rngCal.Style = csCal;

                        c1FlexGridLines.SetData(nRowIndx, "MID", AppendBuff.ChannelMid);
                        rngCal = c1FlexGridLines.GetCellRange(nRowIndx, c1FlexGridLines.Cols["MID"].Index);
                        rngCal.Style = csCal;

                        c1FlexGridLines.SetData(nRowIndx, "HIGH", AppendBuff.ChannelHigh);
                        rngCal = c1FlexGridLines.GetCellRange(nRowIndx, c1FlexGridLines.Cols["HIGH"].Index);
                        rngCal.Style = csCal;

                        c1FlexGridLines.SetData(nRowIndx, "EXT", AppendBuff.ChannelExt);
                        rngCal = c1FlexGridLines.GetCellRange(nRowIndx, c1FlexGridLines.Cols["EXT"].Index);
                        rngCal.Style = csCal;
                    }
                }

                // Set all nodes to collapsed mode except logger, level 0
                if (alTreeNodesStatus.Count == 0)
                {
                    // On the first build, with no saved states, level-2 channel nodes start
                    // collapsed and logger and caption nodes expanded, and each node's state is
                    // recorded in row order.
                    for (int x = 0; x < c1FlexGridLines.Rows.Count; x++)
                    {
                        if (c1FlexGridLines.Rows[x].IsNode)
                        {
                            if (c1FlexGridLines.Rows[x].Node.Level == 2)
                            {
                                c1FlexGridLines.Rows[x].Node.Collapsed = true;
                            }
                            else if (c1FlexGridLines.Rows[x].Node.Level == 0 || c1FlexGridLines.Rows[x].Node.Level == 1)
                            {
                                c1FlexGridLines.Rows[x].Node.Collapsed = false;
                            }
                            alTreeNodesStatus.Add(c1FlexGridLines.Rows[x].Node.Collapsed);
                        }
                    }
                    alTreeNodesStatus.TrimToSize();
                }
                else
                {
                    // On later builds, saved states are reapplied purely by position among node
                    // rows, so the outline should have the same node layout as when the states
                    // were recorded.
                    int nCounter = 0;
                    for (int x = 0; x < c1FlexGridLines.Rows.Count; x++)
                    {
                        if (c1FlexGridLines.Rows[x].IsNode)
                        {
                            c1FlexGridLines.Rows[x].Node.Collapsed = (bool)alTreeNodesStatus[nCounter++];
                        }
                    }
                }

                // set line grid col widths
                c1FlexGridLines.AutoSizeCols(2);    // 2 so first column is not too wide
                return true;
            }
            catch (Exception e)
            {
                // Failures from the build propagate to the caller instead of returning false.
                throw e;
            }
        }

        /// <summary>
        /// Updates the line type and colour of one channel. nRow is shifted by one and then passed
        /// by ref to positionLineGrid, which returns whether a grid row was found. When no row is
        /// found nothing changes and false is returned.
        /// </summary>
        public bool ReplaceRowInLineGrid(int nRow, Color NewLineColor, GraphLineType NewLineType)
        {
            if (!mode)
            {
                MessageBox.Show(Preferences.RM.GetString("msgBox1", Preferences.CI));
                return false;
            }
            nRow += 1;
            bool bResult = false;

            if (positionLineGrid(ref nRow))
            {	// no guarantee position will find
                bResult = true;

                // The dirty flag and UI notification fire only when the line type or colour
                // actually differ, but both values are rewritten either way.
                if ((GraphLineType)c1FlexGridLines[nRow, "LINE"] != NewLineType ||
                    getFloodCellColor(nRow, c1FlexGridLines.Cols["COLOR"].Index) != NewLineColor)
                {
                    dirty = true;
                    OnDirtyFlagUpdateUI(null);
                }

                CellRange rngLineType = c1FlexGridLines.GetCellRange(nRow, c1FlexGridLines.Cols["LINE"].Index, nRow, c1FlexGridLines.Cols["LASTCOL"].Index);
                rngLineType.Data = NewLineType;

                setFloodCellColor(nRow, c1FlexGridLines.Cols["COLOR"].Index, NewLineColor);
            }
            return bResult;
        }

        /// <summary>
        /// With mode true, counts the rows tagged CHANNELSWDATA, one per channel. Otherwise returns
        /// the row count minus one. Errors are reported through PromptErrorMsg, and the count
        /// reached so far is returned.
        /// </summary>
        public int GetNumberOfChannelSWInfoRows()
        {
            int iCounter = 0;
            try
            {
                if (mode)
                {
                    for (int i = 0; i < c1FlexGridLines.Rows.Count; i++)
                    {
                        if ((RowType)c1FlexGridLines.Rows[i].UserData == RowType.CHANNELSWDATA)
                        {
                            iCounter++;
                        }
                    }
                }
                else
                {
                    iCounter = c1FlexGridLines.Rows.Count - 1;
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            return iCounter;
        }

        public int GetTabSelectedIndex()
        {
            return tabControl1.SelectedIndex;
        }

        /// <summary>
        /// Row 0 is excluded because axis data rows start at 1, as the search in
        /// ReplaceRowInAxisGrid shows.
        /// </summary>
        public int GetNumberOfRowsAxesGrid()
        {
            return c1FlexGridAxes.Rows.Count - 1;
        }

        /// <summary>
        /// Writes axis row nRow, zero-based, growing the grid as needed. Returns false only for a
        /// plot style outside 0 to 4; exceptions are reported and still yield true.
        /// </summary>
        public bool AddRowToAxisGrid(int nRow, int nUnit, string sDescription,
            string sUnitList, string sCurrentUnit, int iDecPrecision, AxisScale aScale,
            float fMax, float fMin, GraphAxisPlotStyle gaPlotStyle)
        {
            try
            {
                int done = c1FlexGridAxes.Rows.Count - 1;
                if ((int)gaPlotStyle < 0 || (int)gaPlotStyle > 4)
                {
                    MessageBox.Show(Preferences.RM.GetString("msgBox2", Preferences.CI));
                    return false;
                }

                // Grid row = nRow + 1. For example, with 3 rows (done = 2) and nRow 4, the target
                // is row 5, so three blank rows are appended to reach a count of 6.
                nRow += 1;	// zero based
                if (done < nRow)
                {
                    for (int i = 0; i < nRow - done; i++)
                    {
                        c1FlexGridAxes.AddItem("", c1FlexGridAxes.Rows.Count);
                    }
                }
                WriteAxisRow(nRow, nUnit, sDescription, sUnitList,
                                                 sCurrentUnit, iDecPrecision, aScale, fMax, fMin, gaPlotStyle);
                // One MaxMinValues entry is appended only when the grid row exceeds the array's
                // count, so rewriting an existing row keeps its stored max and min.
                if (nRow > m_MaxMinArray.Count)
                {	// this is the first time usage, so extend the array
                    MaxMinValues mm = new MaxMinValues(nRow, fMax, fMin);
                    m_MaxMinArray.Add(mm);
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            return true;
        }

        /// <summary>
        /// Writes one axis row and reapplies column-level alignment, data types and DataMaps on
        /// every call. Precision is stored as its display text, the entry at iDecPrecision of
        /// sAxesPrecision split on '|'. An index out of range is caught and reported, leaving the
        /// later cells unwritten.
        /// </summary>
        private void WriteAxisRow(int nRow, int nUnit, string sDescription,
            string sUnitList, string sCurrentUnit, int iDecPrecision, AxisScale aScale,
            float fMax, float fMin, GraphAxisPlotStyle gaPlotStyle)
        {
            try
            {
                c1FlexGridAxes[nRow, "UNITNUMBER"] = nUnit;

                c1FlexGridAxes[nRow, "DESCRIPTION"] = sDescription;
                c1FlexGridAxes.Cols["DESCRIPTION"].TextAlign = TextAlignEnum.LeftCenter;

                c1FlexGridAxes[nRow, "SUBUNIT"] = sCurrentUnit;
                c1FlexGridAxes.Cols["SUBUNIT"].TextAlign = TextAlignEnum.LeftCenter;

                c1FlexGridAxes[nRow, "SUBUNITSTRING"] = sUnitList;

                c1FlexGridAxes.Cols["PRECISION"].ComboList = sAxesPrecision;
                string[] sPrecisions = sAxesPrecision.Split('|');
                c1FlexGridAxes[nRow, "PRECISION"] = sPrecisions[iDecPrecision];

                c1FlexGridAxes.Cols["SCALE"].DataType = typeof(AxisScale);
                c1FlexGridAxes.Cols["SCALE"].DataMap = ldAxesScaling;
                c1FlexGridAxes[nRow, "SCALE"] = aScale;

                c1FlexGridAxes.Cols["MAX"].DataType = typeof(float);
                c1FlexGridAxes[nRow, "MAX"] = fMax;
                c1FlexGridAxes.Cols["MIN"].DataType = typeof(float);
                c1FlexGridAxes[nRow, "MIN"] = fMin;

                c1FlexGridAxes.Cols["STYLE"].DataType = typeof(GraphAxisPlotStyle);
                c1FlexGridAxes.Cols["STYLE"].DataMap = ldAxesPlotStyles;
                c1FlexGridAxes[nRow, "STYLE"] = gaPlotStyle;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        }

        /// <summary>
        /// Finds the first axis row, from row 1, whose UNITNUMBER equals nUnit, then rewrites it
        /// through WriteAxisRow. Returns false when no row matches.
        /// </summary>
        public bool ReplaceRowInAxisGrid(int nUnit, string sDescription, string sUnitList,
            string sCurrentUnit, int iDecPrecision, AxisScale aScale,
            float fMax, float fMin, GraphAxisPlotStyle gaPlotStyle)
        {
            bool bRetVal = false;

            for (int x = 1; x < c1FlexGridAxes.Rows.Count; x++)
            {
                // UNITNUMBER must hold a boxed int, as WriteAxisRow stores it, for this cast to
                // succeed.
                if (nUnit == (int)c1FlexGridAxes.GetData(x, "UNITNUMBER"))
                {
                    // The current precision index is recovered by matching the trimmed cell text
                    // against the list; if nothing matches it defaults to 2.
                    int iPrecisionIndex = 2;
                    string[] sPrecisions = sAxesPrecision.Split('|');
                    int i = 0;
                    while (i < sPrecisions.Length)
                    {
                        if (sPrecisions[i].Trim() == c1FlexGridAxes[x, "PRECISION"].ToString().Trim())
                        {
                            iPrecisionIndex = i;
                            break;
                        }
                        i++;
                    }
                    // A sub-unit change raises the data notification. Other differences raise only
                    // the UI notification, and they are checked only when the sub-unit is
                    // unchanged, so at most one notification fires.
                    if (c1FlexGridAxes[x, "SUBUNIT"].ToString().Trim() != sCurrentUnit)
                    {
                        dirty = true;
                        OnDirtyFlagUpdateDATA(null);
                    }
                    else if ((GraphAxisPlotStyle)c1FlexGridAxes[x, "STYLE"] != gaPlotStyle ||	// a change?
                        (AxisScale)c1FlexGridAxes[x, "SCALE"] != aScale ||	// check only if nondirty yet
                        (float)c1FlexGridAxes[x, "MAX"] != fMax ||
                        (float)c1FlexGridAxes[x, "MIN"] != fMin ||
                        iPrecisionIndex != iDecPrecision)
                    {
                        dirty = true;
                        OnDirtyFlagUpdateUI(null);
                    }

                    WriteAxisRow(x, nUnit, sDescription, sUnitList,
                                                 sCurrentUnit, iDecPrecision, aScale, fMax, fMin, gaPlotStyle);

                    bRetVal = true;
                    break;
                }
            }
            return bRetVal;
        }

    }
}
