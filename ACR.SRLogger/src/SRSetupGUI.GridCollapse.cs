/*
 * Rebuilds the text and styles of a tree-style setup grid whenever one of its node rows reports a
 * collapse event. Depending on the row's state, the code either blanks a row or gives it localized
 * column titles, and it fills child rows with per-channel values. The layout is fixed. Rows 1, 2
 * and 4 are the top sections. Each of eight channels k (0 to 7) owns a four-row block starting at
 * row 6+4k: header, data, calibration header and calibration values. Per-channel text comes from
 * the class's string arrays indexed by k and from m_objSmartReader.Channels[k], and a flag string
 * from ExtractFlagBits decides which channel blocks get hidden. After the branch for the row runs,
 * the visible row heights are totalled, and any exception is reported through the preferences
 * prompt.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using C1.Win.C1FlexGrid;


namespace ACR.SRLogger
{
    public partial class SRSetupGUI : UserControl
    {
        /// <summary>
        /// Only an event on column 0 of one of the listed rows changes any cells. For that row, the
        /// Node.Collapsed value read inside the handler chooses between clearing cells and writing
        /// titles. Events on any other row or column skip every branch and only reach the height
        /// total at the end.
        /// </summary>
        private void SmartReaderGrid_AfterCollapse(object sender, RowColEventArgs e)
        {
            // cr is reused for one range after another. Each assignment to cr.Style or cr.Data
            // applies to the range fetched just before it, so the order of GetCellRange and the
            // assignments decides which cells get which style.
            CellRange cr;
            // The flag string is built once per event, before the try block, so a failure inside
            // ExtractFlagBits is not reported by the catch below. The hiding loops read its
            // characters at indices up to 7, so the string must hold at least eight characters, or
            // Substring throws inside the try and the catch reports it.
            string strFlagBits = m_objSmartReader.ExtractFlagBits(m_objSmartReader.m_intChannels);

            try
            {
                // Row 1 is the top node. Collapsing it blanks the column-0 labels of rows 2 and 4,
                // and expanding it writes them back with their style.
                if (e.Row == 1)
                {
                    if (e.Col == 0)
                    {
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            // GetCellRange takes top row, left column, bottom row and right
                            // column, so this is the single label cell at row 2, column 0.
                            cr = SmartReaderGrid.GetCellRange(2, 0, 2, 0);
                            // Only the text is cleared; the style given to the cell on an earlier
                            // expand stays on it.
                            cr.Data = string.Empty;
                            cr = SmartReaderGrid.GetCellRange(4, 0, 4, 0);
                            cr.Data = string.Empty;
                        }
                        else
                        {
                            cr = SmartReaderGrid.GetCellRange(2, 0, 2, 0);
                            // Custom_Style5 is applied again on every expand, so the label style
                            // does not depend on what the cell held before.
                            cr.Style = cr.Style = Custom_Style5;
                            // Labels are looked up in the SRLogger.RM resource manager with
                            // culture SRLogger.CI, so the shown text follows that culture's
                            // resources.
                            cr.Data = SRLogger.RM.GetString("SamplingInterval", SRLogger.CI); //"Sampling Interval:";

                            cr = SmartReaderGrid.GetCellRange(4, 0, 4, 0);
                            cr.Style = cr.Style = Custom_Style5;
                            cr.Data = SRLogger.RM.GetString("Memory", SRLogger.CI); //"Memory:";
                        }
                    }
                }

                else if (e.Row == 2)
                {
                    // Row 2 holds the sampling interval. Its cells in columns 1 to 5 carry the
                    // unit titles only while the node is expanded.
                    if (e.Col == 0)
                    {
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            // Columns 1 to 5 of row 2 are the cells beside the sampling interval
                            // label.
                            cr = SmartReaderGrid.GetCellRange(2, 1, 2, 5);
                            // While collapsed, row 2 is read-only, and its five cells are emptied
                            // and given Custom_Style3.
                            SmartReaderGrid.Rows[2].AllowEditing = false;
                            e.Cancel = true;
                            cr.Data = string.Empty;
                            cr.Style = Custom_Style3;
                        }
                        else
                        {
                            // The range gets Custom_Style1 before the unit titles are written into
                            // those same cells.
                            cr = SmartReaderGrid.GetCellRange(2, 1, 2, 5);
                            cr.Style = cr.Style = Custom_Style1;
                            e.Cancel = true;
                            // e.Col is 0 in this branch, so this makes column 0 of the whole grid
                            // read-only, not just the cell in row 2.
                            SmartReaderGrid.Cols[e.Col].AllowEditing = false;
                            SmartReaderGrid[2, 1] = SRLogger.RM.GetString("Day", SRLogger.CI);// "Day";
                            SmartReaderGrid[2, 2] = SRLogger.RM.GetString("Hrs", SRLogger.CI); //"Hrs";
                            SmartReaderGrid[2, 3] = SRLogger.RM.GetString("Mins", SRLogger.CI); //"Mins";
                            SmartReaderGrid[2, 4] = SRLogger.RM.GetString("Secs", SRLogger.CI); //"Secs";
                            // The column 5 title depends on m_IsQuestion. A value of 0 blanks it,
                            // 1 shows the battery switch label and 2 the accumulate mode label.
                            // Any other value leaves whatever the cell already held.
                            if (m_objSmartReader.m_IsQuestion == 0)
                            {
                                SmartReaderGrid[2, 5] = string.Empty;
                            }
                            else if (m_objSmartReader.m_IsQuestion == 1)
                            {
                                SmartReaderGrid[2, 5] = SRLogger.RM.GetString("BatterySwitch", SRLogger.CI); //"Batt Switch";
                            }
                            else if (m_objSmartReader.m_IsQuestion == 2)
                            {
                                SmartReaderGrid[2, 5] = SRLogger.RM.GetString("AccumulateMode", SRLogger.CI); //"Accumulate Mode";
                            }

                        }
                    }
                }

                else if (e.Row == 4)
                {
                    // Row 4 is the memory section. Expanding it writes the usage, start and end
                    // titles and then hides the block of every channel whose flag is "0".
                    if (e.Col == 0)
                    {
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            // Collapsing row 4 only clears its cells in columns 1 to 5. Channel
                            // blocks hidden by an earlier expand stay hidden.
                            cr = SmartReaderGrid.GetCellRange(4, 1, 4, 5);
                            cr.Data = string.Empty;
                        }
                        else
                        {

                            // The range covers columns 1 to 5 while only columns 1 to 3 get
                            // titles, so columns 4 and 5 receive Custom_Style3 with whatever text
                            // they hold.
                            cr = SmartReaderGrid.GetCellRange(4, 1, 4, 5);
                            SmartReaderGrid.Rows[4].AllowEditing = false;
                            e.Cancel = true;
                            SmartReaderGrid[4, 1] = SRLogger.RM.GetString("Usage", SRLogger.CI);//"Usage";
                            SmartReaderGrid[4, 2] = SRLogger.RM.GetString("StartTime", SRLogger.CI);// "Start Time";
                            SmartReaderGrid[4, 3] = SRLogger.RM.GetString("EndTime", SRLogger.CI);// "End Time";
                            cr.Style = cr.Style = Custom_Style3;

                            // Scans flags 0 to 7, with RowCount tracking the first row of channel
                            // i's block, 6+4i. Example: flags "10100000" leave block 0 (rows 6-9)
                            // and block 2 (rows 14-17) untouched and hide rows 10-13 and 18-37.
                            // The loop only ever hides rows, so it never turns a block back on,
                            // and the grid must have rows up to 37.
                            int Row = 0, RowCount = 6;
                            for (int i = Row; i <= 7; i++)
                            {
                                if (strFlagBits.Substring(i, 1) == "0")
                                {
                                    // The inner loop hides the four rows of one block; RowCount 6
                                    // gives rows 6, 7, 8 and 9.
                                    for (int j = RowCount; j <= RowCount + 3; j++)
                                    {
                                        SmartReaderGrid.Rows[j].Visible = false;
                                    }
                                }
                                // RowCount advances by 4 for active channels as well, which keeps
                                // it aligned with flag index i.
                                RowCount = RowCount + 4;
                            }
                        }
                    }
                }

                else if (e.Row == 6)
                {
                    if (e.Col == 0)
                    {
                        // Row 6 heads channel 0's block (rows 6 to 9). In the collapsed case, the
                        // header's own title cells are emptied and row 7 is filled with the
                        // channel's description, live value and equation. Row 8 becomes a
                        // collapsed "Calibration" node. In the expanded case, row 6 gets the
                        // column titles instead. Rows 10, 14 and so on through 34 repeat this with
                        // channel index (row − 6) / 4.
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            // Header row 6 is left editable and its cells in columns 1 to 5 are
                            // emptied, so the column titles show only in the expanded state.
                            cr = SmartReaderGrid.GetCellRange(6, 1, 6, 5);
                            SmartReaderGrid.Rows[e.Row].AllowEditing = true;
                            cr.Style = cr.Style = Custom_Style3;
                            cr.Data = string.Empty;

                            // Columns 0 to 2 of row 7 share Custom_Style2: the empty label cell,
                            // the description and the realtime value.
                            cr = SmartReaderGrid.GetCellRange(7, 0, 7, 2);
                            cr.Style = cr.Style = Custom_Style2;

                            SmartReaderGrid[7, 1] = strDescription[0];
                            // An active channel shows its EngString as the realtime value; an
                            // inactive one shows the localized inactive label instead.
                            if (m_objSmartReader.Channels[0].IsActive == true)
                            {
                                SmartReaderGrid[7, 2] = m_objSmartReader.Channels[0].EngString;
                            }
                            else
                            {
                                SmartReaderGrid[7, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI); //"INACTIVE";
                            }

                            // The equation cell alone gets Custom_Style7, which sets it apart from
                            // the Custom_Style2 cells around it.
                            cr = SmartReaderGrid.GetCellRange(7, 3, 7, 3);
                            cr.Style = cr.Style = Custom_Style7;
                            SmartReaderGrid[7, 3] = strEquation[0];

                            // Columns 4 and 5 of the data row receive only Custom_Style2 and no
                            // value.
                            cr = SmartReaderGrid.GetCellRange(7, 4, 7, 5);
                            cr.Style = cr.Style = Custom_Style2;

                            cr = SmartReaderGrid.GetCellRange(8, 0, 8, 0);
                            cr.Style = cr.Style = Custom_Style5;
                            cr = SmartReaderGrid.GetCellRange(8, 1, 8, 5);
                            SmartReaderGrid.Rows[8].AllowEditing = false;
                            // Making row 8 a node at level 2 and marking it collapsed places the
                            // calibration row one level under the channel header. When row 8 is
                            // toggled later, the e.Row == 8 branch below fills row 9 or writes the
                            // titles.
                            SmartReaderGrid.Rows[8].IsNode = true;
                            SmartReaderGrid.Rows[8].Node.Collapsed = true;
                            SmartReaderGrid.Rows[8].Node.Level = 2;
                            SmartReaderGrid[8, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI); //"Calibration";
                            cr.Style = cr.Style = Custom_Style3;
                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                // cr covers row 6 columns 1 to 5, so the Custom_Style3 applied
                                // after the writes lands on the header titles just set.
                                cr = SmartReaderGrid.GetCellRange(6, 1, 6, 5);
                                SmartReaderGrid[6, 1] = SRLogger.RM.GetString("Description", SRLogger.CI); //"Description";
                                SmartReaderGrid[6, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI); //"Realtime Value";
                                SmartReaderGrid[6, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI); //"Equation";
                                cr.Style = cr.Style = Custom_Style3;
                            }
                        }
                    } // if (e.Col == 0)
                }

                else if (e.Row == 8)
                {
                    if (e.Col == 0)
                    {
                        // Row 8 is channel 0's calibration node. Collapsed, its titles are cleared
                        // and row 9 gets the low, mid and high values from strLowCal, strMidCal
                        // and strHighCal at index 0. Expanded, row 8 gets the Low, Mid and High
                        // titles, plus Ext for a pressure channel, and inactive later channels are
                        // hidden.
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            cr = SmartReaderGrid.GetCellRange(8, 1, 8, 5);
                            // Clearing columns 1 to 5 of row 8 removes the Low/Mid/High/Ext titles
                            // written when the node was expanded.
                            cr.Data = "";

                            // Row 9 is made editable so the calibration values written below can
                            // be changed in place; its column-0 cell only gets a style.
                            cr = SmartReaderGrid.GetCellRange(9, 0, 9, 0);
                            SmartReaderGrid.Rows[9].AllowEditing = true;
                            cr.Style = cr.Style = Custom_Style2;

                            cr = SmartReaderGrid.GetCellRange(9, 1, 9, 1);
                            // String.Format with "{0}" writes the value's text form and gives an
                            // empty string for a null entry.
                            cr.Data = String.Format("{0}", strLowCal[0]);
                            cr.Style = cr.Style = Custom_Style7;
                            cr = SmartReaderGrid.GetCellRange(9, 2, 9, 2);
                            cr.Data = strMidCal[0];
                            cr.Style = cr.Style = Custom_Style7;
                            cr = SmartReaderGrid.GetCellRange(9, 3, 9, 3);
                            cr.Data = String.Format("{0}", strHighCal[0]);
                            cr.Style = cr.Style = Custom_Style7;
                            cr = SmartReaderGrid.GetCellRange(9, 4, 9, 4);
                            // Column 4 first gets Custom_Style7 like the other value cells; for a
                            // non-pressure channel this is replaced by Custom_Style2 just below.
                            cr.Style = cr.Style = Custom_Style7;
                            // The description is compared exactly and case-sensitively with
                            // "Pressure". Only then does column 4 get the channel's strSpan entry;
                            // otherwise the cell just gets Custom_Style2 and keeps its earlier
                            // content.
                            if (m_objSmartReader.Channels[0].Description == "Pressure") //06-09-2016, slope colume "Span"--> default 'Ext'
                            {
                                SmartReaderGrid[9, 4] = strSpan[0];
                            }
                            else
                            {
                                cr.Style = cr.Style = Custom_Style2;
                            }
                            // Column 5 is emptied in every case, so the calibration values row
                            // carries at most four values.
                            cr = SmartReaderGrid.GetCellRange(9, 5, 9, 5);
                            cr.Data = string.Empty;

                            cr.Style = cr.Style = Custom_Style2;

                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                SmartReaderGrid[8, 1] = SRLogger.RM.GetString("Low", SRLogger.CI);// "Low";
                                SmartReaderGrid[8, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI); //"Mid";
                                SmartReaderGrid[8, 3] = SRLogger.RM.GetString("High", SRLogger.CI); //"High";
                                // The same exact "Pressure" test applies here. For other channels,
                                // column 4 of the title row is not written, so any earlier text
                                // there stays.
                                if (m_objSmartReader.Channels[0].Description == "Pressure")//06-09-2016, header "Ext"
                                {
                                    SmartReaderGrid[8, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI); //"Ext";
                                }

                                // Starts at flag 1 and row 10, so only channels after channel 0
                                // are checked, block k starting at row 6+4k. With flags
                                // "11000000", rows 10 to 13 are left alone and rows 14 through 37
                                // are hidden.
                                int Row = 1, RowCount = 10;
                                for (int i = Row; i <= 7; i++)
                                {
                                    // Substring(i, 1) reads a single character; anything other
                                    // than "0" leaves that block as it is.
                                    if (strFlagBits.Substring(i, 1) == "0")
                                    {
                                        for (int j = RowCount; j <= RowCount + 3; j++)
                                        {
                                            SmartReaderGrid.Rows[j].Visible = false;
                                        }
                                    }

                                    RowCount = RowCount + 4;
                                }
                            }
                        }
                    }
                }

                else if (e.Row == 10)
                {
                    // Row 10 heads channel 1's block (rows 10 to 13) and is handled like row 6,
                    // using array and channel index 1.
                    if (e.Col == 0)
                    {
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            cr = SmartReaderGrid.GetCellRange(10, 1, 10, 5);
                            SmartReaderGrid.Rows[10].AllowEditing = true;
                            cr.Style = cr.Style = Custom_Style3;
                            cr.Data = string.Empty;

                            cr = SmartReaderGrid.GetCellRange(11, 0, 11, 2);
                            cr.Style = cr.Style = Custom_Style2;

                            // Row 11 takes channel 1's description, live value and equation in
                            // columns 1 to 3, as row 7 does for channel 0.
                            SmartReaderGrid[11, 1] = strDescription[1];
                            if (m_objSmartReader.Channels[1].IsActive == true)
                            {
                                SmartReaderGrid[11, 2] = m_objSmartReader.Channels[1].EngString;
                            }
                            else if (m_objSmartReader.Channels[1].IsActive == false)
                            {
                                SmartReaderGrid[11, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI); //"INACTIVE";
                            }

                            cr = SmartReaderGrid.GetCellRange(11, 3, 11, 3);
                            cr.Style = cr.Style = Custom_Style7;
                            SmartReaderGrid[11, 3] = strEquation[1];

                            cr = SmartReaderGrid.GetCellRange(11, 4, 11, 5);
                            cr.Style = cr.Style = Custom_Style2;

                            // This range spans all six columns of row 12, so the Custom_Style5
                            // applied at the end covers the "Calibration" label and its empty
                            // cells together. Channel 0 instead styles column 0 and columns 1 to 5
                            // separately.
                            cr = SmartReaderGrid.GetCellRange(12, 0, 12, 5);
                            SmartReaderGrid.Rows[12].AllowEditing = false;
                            SmartReaderGrid.Rows[12].IsNode = true;
                            SmartReaderGrid.Rows[12].Node.Collapsed = true;
                            SmartReaderGrid.Rows[12].Node.Level = 2;
                            SmartReaderGrid[12, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI); //"Calibration";
                            cr.Style = cr.Style = Custom_Style5;
                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                cr = SmartReaderGrid.GetCellRange(12, 1, 12, 5);
                                SmartReaderGrid[10, 1] = SRLogger.RM.GetString("Description", SRLogger.CI); //"Description";
                                SmartReaderGrid[10, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI); //"Realtime Value";
                                SmartReaderGrid[10, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI); //"Equation";
                                cr.Style = cr.Style = Custom_Style1;
                            }
                        }
                    } // if (e.Col == 0)
                }


                else if (e.Row == 12)
                {
                    if (e.Col == 0)
                    {
                        // Row 12 is channel 1's calibration node. It mirrors row 8 with index 1
                        // and fills row 13.
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            cr = SmartReaderGrid.GetCellRange(12, 1, 12, 5);
                            cr.Data = "";


                            cr = SmartReaderGrid.GetCellRange(13, 0, 13, 0);
                            cr.Style = cr.Style = Custom_Style2;

                            cr = SmartReaderGrid.GetCellRange(13, 1, 13, 3);
                            cr.Style = cr.Style = Custom_Style7;

                            // Here the calibration values are written straight into the cells,
                            // without the String.Format used for channel 0.
                            SmartReaderGrid[13, 1] = strLowCal[1];
                            SmartReaderGrid[13, 2] = strMidCal[1];
                            SmartReaderGrid[13, 3] = strHighCal[1];
                            cr = SmartReaderGrid.GetCellRange(13, 4, 13, 4);
                            cr.Style = cr.Style = Custom_Style7;
                            if (m_objSmartReader.Channels[1].Description == "Pressure") //06-09-2016, slope colume "Span"--> default 'Ext'
                            {
                                SmartReaderGrid[13, 4] = strSpan[1];
                            }
                            else
                            {
                                cr.Style = cr.Style = Custom_Style2;
                            }
                            cr = SmartReaderGrid.GetCellRange(13, 5, 13, 5);
                            cr.Data = string.Empty;
                            cr.Style = cr.Style = Custom_Style2;
                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                SmartReaderGrid[12, 1] = SRLogger.RM.GetString("Low", SRLogger.CI); //"Low";
                                SmartReaderGrid[12, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI); //"Mid";
                                SmartReaderGrid[12, 3] = SRLogger.RM.GetString("High", SRLogger.CI); //"High";
                                if (m_objSmartReader.Channels[1].Description == "Pressure")//06-09-2016, header "Ext"
                                {
                                    SmartReaderGrid[12, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI);  //"Ext";
                                }
                                // Checks flags 2 to 7 and hides blocks starting at rows 14, 18 and
                                // on up to 34; for example, flag 2 set to "0" hides rows 14 to 17.
                                int Row = 2, RowCount = 14;
                                for (int i = Row; i <= 7; i++)
                                {
                                    if (strFlagBits.Substring(i, 1) == "0")
                                    {
                                        for (int j = RowCount; j <= RowCount + 3; j++)
                                        {
                                            SmartReaderGrid.Rows[j].Visible = false;
                                        }
                                    }

                                    RowCount = RowCount + 4;
                                }
                            }
                        }
                    } // if (e.Col == 0)
                }

                else if (e.Row == 14)
                {
                    if (e.Col == 0)
                    {
                        // Row 14 heads channel 2's block. The data goes in row 15 and the
                        // calibration node is row 16.
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            cr = SmartReaderGrid.GetCellRange(14, 1, 14, 5);
                            SmartReaderGrid.Rows[14].AllowEditing = true;
                            cr.Style = cr.Style = Custom_Style3;
                            cr.Data = string.Empty;

                            cr = SmartReaderGrid.GetCellRange(15, 0, 15, 2);
                            cr.Style = cr.Style = Custom_Style2;

                            SmartReaderGrid[15, 1] = strDescription[2];
                            if (m_objSmartReader.Channels[2].IsActive == true)
                            {
                                SmartReaderGrid[15, 2] = m_objSmartReader.Channels[2].EngString;
                            }
                            else if (m_objSmartReader.Channels[2].IsActive == false)
                            {
                                SmartReaderGrid[15, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI); //"INACTIVE";
                            }

                            cr = SmartReaderGrid.GetCellRange(15, 3, 15, 3);
                            cr.Style = cr.Style = Custom_Style7;
                            SmartReaderGrid[15, 3] = strEquation[2];

                            cr = SmartReaderGrid.GetCellRange(15, 4, 15, 5);
                            cr.Style = cr.Style = Custom_Style2;

                            cr = SmartReaderGrid.GetCellRange(16, 0, 16, 5);
                            SmartReaderGrid.Rows[16].AllowEditing = false;
                            SmartReaderGrid.Rows[16].IsNode = true;
                            SmartReaderGrid.Rows[16].Node.Level = 2;
                            SmartReaderGrid.Rows[16].Node.Collapsed = true;
                            SmartReaderGrid[16, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI);
                            cr.Style = cr.Style = Custom_Style5;
                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                cr = SmartReaderGrid.GetCellRange(16, 1, 16, 5);
                                SmartReaderGrid[14, 1] = SRLogger.RM.GetString("Description", SRLogger.CI);// "Description";
                                SmartReaderGrid[14, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI);// "Realtime Value";
                                SmartReaderGrid[14, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI); //"Equation";
                                cr.Style = cr.Style = Custom_Style1;
                            }
                        }
                    } // if (e.Col == 0)
                }

                else if (e.Row == 16)
                {
                    if (e.Col == 0)
                    {
                        // Row 16 is channel 2's calibration node; its values fill row 17.
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            cr = SmartReaderGrid.GetCellRange(16, 1, 16, 5);
                            cr.Data = "";

                            cr = SmartReaderGrid.GetCellRange(17, 0, 17, 0);
                            cr.Style = cr.Style = Custom_Style2;

                            cr = SmartReaderGrid.GetCellRange(17, 1, 17, 3);
                            cr.Style = cr.Style = Custom_Style7;
                            SmartReaderGrid[17, 1] = strLowCal[2];
                            SmartReaderGrid[17, 2] = strMidCal[2];
                            SmartReaderGrid[17, 3] = strHighCal[2];
                            cr = SmartReaderGrid.GetCellRange(17, 4, 17, 4);
                            cr.Style = cr.Style = Custom_Style7;
                            if (m_objSmartReader.Channels[2].Description == "Pressure") //06-09-2016, slope colume "Span"--> default 'Ext'
                            {
                                SmartReaderGrid[17, 4] = strSpan[2];
                            }
                            else
                            {
                                cr.Style = cr.Style = Custom_Style2;
                            }

                            cr = SmartReaderGrid.GetCellRange(17, 5, 17, 5);
                            cr.Data = string.Empty;
                            cr.Style = cr.Style = Custom_Style2;
                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                SmartReaderGrid[16, 1] = SRLogger.RM.GetString("Low", SRLogger.CI);
                                SmartReaderGrid[16, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI);
                                SmartReaderGrid[16, 3] = SRLogger.RM.GetString("High", SRLogger.CI);
                                if (m_objSmartReader.Channels[2].Description == "Pressure")//06-09-2016, header "Ext"
                                {
                                    SmartReaderGrid[16, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI);
                                }
                                // Checks flags 3 to 7; the first block examined starts at row 18.
                                int Row = 3, RowCount = 18;
                                for (int i = Row; i <= 7; i++)
                                {
                                    if (strFlagBits.Substring(i, 1) == "0")
                                    {
                                        for (int j = RowCount; j <= RowCount + 3; j++)
                                        {
                                            SmartReaderGrid.Rows[j].Visible = false;
                                        }
                                    }

                                    RowCount = RowCount + 4;
                                }
                            }
                        }
                    } // if (e.Col == 0)
                }

                else if (e.Row == 18)
                {
                    if (e.Col == 0)
                    {
                        // Row 18 heads channel 3's block, with data in row 19 and the calibration
                        // node in row 20.
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            cr = SmartReaderGrid.GetCellRange(18, 1, 18, 5);
                            SmartReaderGrid.Rows[18].AllowEditing = true;
                            cr.Style = cr.Style = Custom_Style3;
                            cr.Data = string.Empty;

                            cr = SmartReaderGrid.GetCellRange(19, 0, 19, 2);
                            cr.Style = cr.Style = Custom_Style2;

                            SmartReaderGrid[19, 1] = strDescription[3];
                            if (m_objSmartReader.Channels[3].IsActive == true)
                            {
                                SmartReaderGrid[19, 2] = m_objSmartReader.Channels[3].EngString;
                            }
                            else if (m_objSmartReader.Channels[3].IsActive == false)
                            {
                                SmartReaderGrid[19, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI); //"INACTIVE";
                            }

                            cr = SmartReaderGrid.GetCellRange(19, 3, 19, 3);
                            cr.Style = cr.Style = Custom_Style7;
                            SmartReaderGrid[19, 3] = strEquation[3];

                            cr = SmartReaderGrid.GetCellRange(19, 4, 19, 5);
                            cr.Style = cr.Style = Custom_Style2;

                            cr = SmartReaderGrid.GetCellRange(20, 0, 20, 0);
                            cr.Style = cr.Style = Custom_Style5;
                            cr = SmartReaderGrid.GetCellRange(20, 1, 20, 5);
                            SmartReaderGrid.Rows[20].AllowEditing = false;
                            SmartReaderGrid.Rows[20].IsNode = true;
                            SmartReaderGrid.Rows[20].Node.Collapsed = true;
                            SmartReaderGrid.Rows[20].Node.Level = 2;
                            SmartReaderGrid[20, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI);
                            cr.Style = cr.Style = Custom_Style5;
                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                // In the expanded case, the label cell of row 20 gets
                                // Custom_Style5 again before the header titles of row 18 are
                                // written.
                                cr = SmartReaderGrid.GetCellRange(20, 0, 20, 0);
                                cr.Style = cr.Style = Custom_Style5;
                                cr = SmartReaderGrid.GetCellRange(20, 1, 20, 5);
                                SmartReaderGrid[18, 1] = SRLogger.RM.GetString("Description", SRLogger.CI);
                                SmartReaderGrid[18, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI);
                                SmartReaderGrid[18, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI);
                                cr.Style = cr.Style = Custom_Style1;
                            }
                        }
                    } // if (e.Col == 0)
                }

                else if (e.Row == 20)
                {
                    if (e.Col == 0)
                    {
                        // Row 20 is channel 3's calibration node; its values fill row 21.
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            cr = SmartReaderGrid.GetCellRange(20, 1, 20, 5);
                            cr.Data = "";
                            cr = SmartReaderGrid.GetCellRange(21, 0, 21, 0);
                            cr.Style = cr.Style = Custom_Style2;
                            cr = SmartReaderGrid.GetCellRange(21, 1, 21, 3);
                            cr.Style = cr.Style = Custom_Style7;
                            SmartReaderGrid[21, 1] = strLowCal[3];
                            SmartReaderGrid[21, 2] = strMidCal[3];
                            SmartReaderGrid[21, 3] = strHighCal[3];
                            cr = SmartReaderGrid.GetCellRange(21, 4, 21, 4);
                            cr.Style = cr.Style = Custom_Style7;
                            if (m_objSmartReader.Channels[3].Description == "Pressure") //06-09-2016, slope colume "Span"--> default 'Ext'
                            {
                                SmartReaderGrid[21, 4] = strSpan[3];
                            }
                            else
                            {
                                cr.Style = cr.Style = Custom_Style2;
                            }

                            cr = SmartReaderGrid.GetCellRange(21, 5, 21, 5);
                            cr.Data = string.Empty;
                            cr.Style = cr.Style = Custom_Style2;
                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                SmartReaderGrid[20, 1] = SRLogger.RM.GetString("Low", SRLogger.CI);
                                SmartReaderGrid[20, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI);
                                SmartReaderGrid[20, 3] = SRLogger.RM.GetString("High", SRLogger.CI);
                                if (m_objSmartReader.Channels[3].Description == "Pressure")//06-09-2016, header "Ext"
                                {
                                    SmartReaderGrid[20, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI);
                                }

                                // Checks flags 4 to 7; the block for flag 4 starts at row 22.
                                int Row = 4, RowCount = 22;
                                for (int i = Row; i <= 7; i++)
                                {
                                    if (strFlagBits.Substring(i, 1) == "0")
                                    {
                                        for (int j = RowCount; j <= RowCount + 3; j++)
                                        {
                                            SmartReaderGrid.Rows[j].Visible = false;
                                        }
                                    }

                                    RowCount = RowCount + 4;
                                }

                            }
                        }
                    } // if (e.Col == 0)
                }

                else if (e.Row == 22)
                {
                    if (e.Col == 0)
                    {
                        // Row 22 heads channel 4's block, with data in row 23 and the calibration
                        // node in row 24.
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            cr = SmartReaderGrid.GetCellRange(22, 1, 22, 5);
                            SmartReaderGrid.Rows[22].AllowEditing = true;
                            cr.Style = cr.Style = Custom_Style3;
                            cr.Data = string.Empty;

                            cr = SmartReaderGrid.GetCellRange(23, 0, 23, 2);
                            cr.Style = cr.Style = Custom_Style2;

                            SmartReaderGrid[23, 1] = strDescription[4];
                            if (m_objSmartReader.Channels[4].IsActive == true)
                            {
                                SmartReaderGrid[23, 2] = m_objSmartReader.Channels[4].EngString;
                            }
                            else if (m_objSmartReader.Channels[4].IsActive == false)
                            {
                                SmartReaderGrid[23, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI);
                            }

                            cr = SmartReaderGrid.GetCellRange(23, 3, 23, 3);
                            cr.Style = cr.Style = Custom_Style7;
                            SmartReaderGrid[23, 3] = strEquation[4];

                            cr = SmartReaderGrid.GetCellRange(23, 4, 23, 5);
                            cr.Style = cr.Style = Custom_Style2;

                            cr = SmartReaderGrid.GetCellRange(24, 0, 24, 0);
                            cr.Style = cr.Style = Custom_Style2;
                            cr = SmartReaderGrid.GetCellRange(24, 1, 24, 5);
                            SmartReaderGrid.Rows[24].AllowEditing = false;
                            SmartReaderGrid.Rows[24].IsNode = true;
                            SmartReaderGrid.Rows[24].Node.Collapsed = true;
                            SmartReaderGrid.Rows[24].Node.Level = 2;
                            SmartReaderGrid[24, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI);
                            cr.Style = cr.Style = Custom_Style5;
                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                cr = SmartReaderGrid.GetCellRange(24, 0, 24, 0);
                                cr.Style = cr.Style = Custom_Style5;
                                cr = SmartReaderGrid.GetCellRange(24, 1, 24, 5);
                                SmartReaderGrid[22, 1] = SRLogger.RM.GetString("Description", SRLogger.CI);
                                SmartReaderGrid[22, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI);
                                SmartReaderGrid[22, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI);
                                cr.Style = cr.Style = Custom_Style1;
                            }
                        }
                    } // if (e.Col == 0)
                }

                else if (e.Row == 24)
                {
                    if (e.Col == 0)
                    {
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            // Row 24 is also made editable while collapsed before its titles are
                            // cleared.
                            SmartReaderGrid.Rows[24].AllowEditing = true;
                            cr = SmartReaderGrid.GetCellRange(24, 1, 24, 5);
                            cr.Data = "";

                            cr = SmartReaderGrid.GetCellRange(25, 0, 25, 0);
                            cr.Style = cr.Style = Custom_Style2;
                            cr = SmartReaderGrid.GetCellRange(25, 1, 25, 3);
                            cr.Style = cr.Style = Custom_Style7;
                            SmartReaderGrid[25, 1] = strLowCal[4];
                            SmartReaderGrid[25, 2] = strMidCal[4];
                            SmartReaderGrid[25, 3] = strHighCal[4];
                            cr = SmartReaderGrid.GetCellRange(25, 4, 25, 4);
                            cr.Style = cr.Style = Custom_Style7;
                            if (m_objSmartReader.Channels[4].Description == "Pressure") //06-09-2016, slope colume "Span"--> default 'Ext'
                            {
                                SmartReaderGrid[25, 4] = strSpan[4];
                            }
                            else
                            {
                                cr.Style = cr.Style = Custom_Style2;
                            }

                            cr = SmartReaderGrid.GetCellRange(25, 5, 25, 5);
                            cr.Data = string.Empty;
                            cr.Style = cr.Style = Custom_Style2;
                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                SmartReaderGrid[24, 1] = SRLogger.RM.GetString("Low", SRLogger.CI);
                                SmartReaderGrid[24, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI);
                                SmartReaderGrid[24, 3] = SRLogger.RM.GetString("High", SRLogger.CI);

                                if (m_objSmartReader.Channels[4].Description == "Pressure")//06-09-2016, header "Ext"
                                {
                                    SmartReaderGrid[24, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI);
                                }

                                // Checks flags 5 to 7, covering blocks that start at rows 26, 30
                                // and 34.
                                int Row = 5, RowCount = 26;
                                for (int i = Row; i <= 7; i++)
                                {
                                    if (strFlagBits.Substring(i, 1) == "0")
                                    {
                                        for (int j = RowCount; j <= RowCount + 3; j++)
                                        {
                                            SmartReaderGrid.Rows[j].Visible = false;
                                        }
                                    }
                                    RowCount = RowCount + 4;
                                }
                            }
                        }
                    } // if (e.Col == 0)
                }

                else if (e.Row == 26)
                {
                    if (e.Col == 0)
                    {
                        // Row 26 heads channel 5's block, with data in row 27 and the calibration
                        // node in row 28.
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            cr = SmartReaderGrid.GetCellRange(26, 1, 26, 5);
                            SmartReaderGrid.Rows[26].AllowEditing = true;
                            cr.Style = cr.Style = Custom_Style3;
                            cr.Data = string.Empty;

                            cr = SmartReaderGrid.GetCellRange(27, 0, 27, 2);
                            cr.Style = cr.Style = Custom_Style2;

                            SmartReaderGrid[27, 1] = strDescription[5];
                            if (m_objSmartReader.Channels[5].IsActive == true)
                            {
                                SmartReaderGrid[27, 2] = m_objSmartReader.Channels[5].EngString;
                            }
                            else if (m_objSmartReader.Channels[5].IsActive == false)
                            {
                                SmartReaderGrid[27, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI); //"INACTIVE";
                            }

                            cr = SmartReaderGrid.GetCellRange(27, 3, 27, 3);
                            cr.Style = cr.Style = Custom_Style7;
                            SmartReaderGrid[27, 3] = strEquation[5];

                            cr = SmartReaderGrid.GetCellRange(27, 4, 27, 5);
                            cr.Style = cr.Style = Custom_Style2;

                            cr = SmartReaderGrid.GetCellRange(28, 0, 28, 5);
                            SmartReaderGrid.Rows[28].AllowEditing = false;
                            SmartReaderGrid.Rows[28].IsNode = true;
                            SmartReaderGrid.Rows[28].Node.Collapsed = true;
                            SmartReaderGrid.Rows[28].Node.Level = 2;
                            SmartReaderGrid[28, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI);
                            cr.Style = cr.Style = Custom_Style5;
                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                cr = SmartReaderGrid.GetCellRange(28, 1, 28, 5);
                                SmartReaderGrid[26, 1] = SRLogger.RM.GetString("Description", SRLogger.CI);
                                SmartReaderGrid[26, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI);
                                SmartReaderGrid[26, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI);
                                cr.Style = cr.Style = Custom_Style1;
                            }
                        }
                    } // if (e.Col == 0)
                }

                else if (e.Row == 28)
                {
                    if (e.Col == 0)
                    {
                        // Row 28 is channel 5's calibration node; its values fill row 29.
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {

                            cr = SmartReaderGrid.GetCellRange(28, 1, 28, 5);
                            cr.Data = "";

                            cr = SmartReaderGrid.GetCellRange(29, 0, 29, 0);
                            cr.Style = cr.Style = Custom_Style2;
                            cr = SmartReaderGrid.GetCellRange(29, 1, 29, 3);
                            cr.Style = cr.Style = Custom_Style7;
                            SmartReaderGrid[29, 1] = strLowCal[5];
                            SmartReaderGrid[29, 2] = strMidCal[5];
                            SmartReaderGrid[29, 3] = strHighCal[5];
                            cr = SmartReaderGrid.GetCellRange(29, 4, 29, 4);
                            cr.Style = cr.Style = Custom_Style7;
                            if (m_objSmartReader.Channels[5].Description == "Pressure") //06-09-2016, slope colume "Span"--> default 'Ext'
                            {
                                SmartReaderGrid[29, 4] = strSpan[5];
                            }
                            else
                            {
                                cr.Style = cr.Style = Custom_Style2;
                            }

                            cr = SmartReaderGrid.GetCellRange(29, 5, 29, 5);
                            cr.Data = string.Empty;
                            cr.Style = cr.Style = Custom_Style2;
                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                SmartReaderGrid[28, 1] = SRLogger.RM.GetString("Low", SRLogger.CI);
                                SmartReaderGrid[28, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI);
                                SmartReaderGrid[28, 3] = SRLogger.RM.GetString("High", SRLogger.CI);
                                if (m_objSmartReader.Channels[5].Description == "Pressure")//06-09-2016, header "Ext"
                                {
                                    SmartReaderGrid[28, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI);
                                }
                                // Only flags 6 and 7 are left, so at most rows 30 to 33 and 34 to
                                // 37 get hidden.
                                int Row = 6, RowCount = 30;

                                for (int i = Row; i <= 7; i++)
                                {
                                    if (strFlagBits.Substring(i, 1) == "0")
                                    {
                                        for (int j = RowCount; j <= RowCount + 3; j++)
                                        {
                                            SmartReaderGrid.Rows[j].Visible = false;
                                        }
                                    }

                                    RowCount = RowCount + 4;
                                }
                            }
                        }
                    } // if (e.Col == 0)
                }

                else if (e.Row == 30)
                {
                    if (e.Col == 0)
                    {
                        // Row 30 heads channel 6's block, with data in row 31 and the calibration
                        // node in row 32.
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            cr = SmartReaderGrid.GetCellRange(30, 1, 30, 5);
                            SmartReaderGrid.Rows[30].AllowEditing = true;
                            cr.Style = cr.Style = Custom_Style3;
                            cr.Data = string.Empty;

                            cr = SmartReaderGrid.GetCellRange(31, 0, 31, 2);
                            cr.Style = cr.Style = Custom_Style2;

                            SmartReaderGrid[31, 1] = strDescription[6];
                            if (m_objSmartReader.Channels[6].IsActive == true)
                            {
                                SmartReaderGrid[31, 2] = m_objSmartReader.Channels[6].EngString;
                            }
                            else if (m_objSmartReader.Channels[6].IsActive == false)
                            {
                                SmartReaderGrid[31, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI); //"Inactive";
                            }

                            cr = SmartReaderGrid.GetCellRange(31, 3, 31, 3);
                            cr.Style = cr.Style = Custom_Style7;
                            SmartReaderGrid[31, 3] = strEquation[6];

                            cr = SmartReaderGrid.GetCellRange(31, 4, 31, 5);
                            cr.Style = cr.Style = Custom_Style2;

                            cr = SmartReaderGrid.GetCellRange(32, 0, 32, 5);
                            SmartReaderGrid.Rows[32].AllowEditing = false;
                            SmartReaderGrid.Rows[32].IsNode = true;
                            SmartReaderGrid.Rows[32].Node.Collapsed = true;
                            SmartReaderGrid.Rows[32].Node.Level = 2;
                            SmartReaderGrid[32, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI);
                            cr.Style = cr.Style = Custom_Style5;
                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                cr = SmartReaderGrid.GetCellRange(32, 1, 32, 5);
                                SmartReaderGrid[30, 1] = SRLogger.RM.GetString("Description", SRLogger.CI);
                                SmartReaderGrid[30, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI);
                                SmartReaderGrid[30, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI);
                                cr.Style = cr.Style = Custom_Style1;
                            }
                        }
                    } // if (e.Col == 0)
                }

                else if (e.Row == 32)
                {
                    if (e.Col == 0)
                    {
                        // Row 32 is channel 6's calibration node; its values fill row 33.
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            cr = SmartReaderGrid.GetCellRange(32, 1, 32, 5);
                            cr.Data = "";

                            cr = SmartReaderGrid.GetCellRange(33, 0, 33, 0);
                            cr.Style = cr.Style = Custom_Style2;
                            cr = SmartReaderGrid.GetCellRange(33, 1, 33, 3);
                            cr.Style = cr.Style = Custom_Style7;
                            SmartReaderGrid[33, 1] = strLowCal[6];
                            SmartReaderGrid[33, 2] = strMidCal[6];
                            SmartReaderGrid[33, 3] = strHighCal[6];
                            cr = SmartReaderGrid.GetCellRange(33, 4, 33, 4);
                            cr.Style = cr.Style = Custom_Style7;
                            if (m_objSmartReader.Channels[6].Description == "Pressure") //06-09-2016, slope colume "Span"--> default 'Ext'
                            {
                                SmartReaderGrid[33, 4] = strSpan[6];
                            }
                            else
                            {
                                cr.Style = cr.Style = Custom_Style2;
                            }

                            cr = SmartReaderGrid.GetCellRange(33, 5, 33, 5);
                            cr.Data = string.Empty;
                            cr.Style = cr.Style = Custom_Style2;
                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                SmartReaderGrid[32, 1] = SRLogger.RM.GetString("Low", SRLogger.CI);
                                SmartReaderGrid[32, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI);
                                SmartReaderGrid[32, 3] = SRLogger.RM.GetString("High", SRLogger.CI);
                                if (m_objSmartReader.Channels[6].Description == "Pressure")//06-09-2016, header "Ext"
                                {
                                    SmartReaderGrid[32, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI);
                                }
                                // The loop runs once, for flag 7, so at most rows 34 to 37 are
                                // hidden.
                                int Row = 7, RowCount = 34;
                                for (int i = Row; i <= 7; i++)
                                {
                                    if (strFlagBits.Substring(i, 1) == "0")
                                    {
                                        for (int j = RowCount; j <= RowCount + 3; j++)
                                        {
                                            SmartReaderGrid.Rows[j].Visible = false;
                                        }
                                    }

                                    RowCount = RowCount + 4;
                                }
                            }
                        }
                    } // if (e.Col == 0)
                }

                else if (e.Row == 34)
                {
                    if (e.Col == 0)
                    {
                        // Row 34 heads the last block, channel 7. Unlike the other headers, this
                        // branch also makes row 34 itself a level-1 node, and it makes data row 35
                        // editable.
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            cr = SmartReaderGrid.GetCellRange(34, 1, 34, 5);
                            SmartReaderGrid.Rows[34].AllowEditing = true;
                            SmartReaderGrid.Rows[34].IsNode = true;
                            SmartReaderGrid.Rows[34].Node.Level = 1;
                            cr.Data = string.Empty;
                            cr.Style = cr.Style = Custom_Style3;
                            cr = SmartReaderGrid.GetCellRange(35, 0, 35, 2);
                            cr.Style = cr.Style = Custom_Style2;

                            SmartReaderGrid[35, 1] = strDescription[7];
                            if (m_objSmartReader.Channels[7].IsActive == true)
                            {
                                SmartReaderGrid[35, 2] = m_objSmartReader.Channels[7].EngString;
                            }
                            else if (m_objSmartReader.Channels[7].IsActive == false)
                            {
                                SmartReaderGrid[35, 2] = SRLogger.RM.GetString("Inactive", SRLogger.CI); //"Inactive";
                            }
                            SmartReaderGrid.Rows[35].AllowEditing = true;

                            cr = SmartReaderGrid.GetCellRange(35, 3, 35, 3);
                            cr.Style = cr.Style = Custom_Style7;
                            SmartReaderGrid[35, 3] = strEquation[7];

                            cr = SmartReaderGrid.GetCellRange(35, 4, 35, 5);
                            cr.Style = cr.Style = Custom_Style2;

                            cr = SmartReaderGrid.GetCellRange(36, 0, 36, 5);
                            SmartReaderGrid.Rows[36].AllowEditing = false;
                            SmartReaderGrid.Rows[36].IsNode = true;
                            SmartReaderGrid.Rows[36].Node.Collapsed = true;
                            SmartReaderGrid.Rows[36].Node.Level = 2;
                            SmartReaderGrid[36, 0] = SRLogger.RM.GetString("Calibration", SRLogger.CI);
                            cr.Style = cr.Style = Custom_Style5;
                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                cr = SmartReaderGrid.GetCellRange(36, 1, 36, 5);
                                SmartReaderGrid[34, 1] = SRLogger.RM.GetString("Description", SRLogger.CI);
                                SmartReaderGrid[34, 2] = SRLogger.RM.GetString("RealtimeValue", SRLogger.CI);
                                SmartReaderGrid[34, 3] = SRLogger.RM.GetString("Equation", SRLogger.CI);
                                cr.Style = cr.Style = Custom_Style1;
                            }
                        }
                    }
                }

                else if (e.Row == 36)
                {
                    if (e.Col == 0)
                    {
                        // Row 36 is the last calibration node. With no later channel to check, its
                        // expanded case writes titles without any hiding loop.
                        if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == true)
                        {
                            cr = SmartReaderGrid.GetCellRange(36, 1, 36, 5);
                            cr.Data = "";


                            cr = SmartReaderGrid.GetCellRange(37, 0, 37, 0);
                            cr.Style = cr.Style = Custom_Style2;
                            cr = SmartReaderGrid.GetCellRange(37, 1, 37, 3);
                            cr.Style = cr.Style = Custom_Style7;
                            SmartReaderGrid[37, 1] = strLowCal[7];
                            SmartReaderGrid[37, 2] = strMidCal[7];
                            SmartReaderGrid[37, 3] = strHighCal[7];
                            cr = SmartReaderGrid.GetCellRange(37, 4, 37, 4);
                            cr.Style = cr.Style = Custom_Style7;
                            if (m_objSmartReader.Channels[7].Description == "Pressure") //06-09-2016, slope colume "Span"--> default 'Ext'
                            {
                                SmartReaderGrid[37, 4] = strSpan[7];
                            }
                            else
                            {
                                cr.Style = cr.Style = Custom_Style2;
                            }

                            cr = SmartReaderGrid.GetCellRange(37, 5, 37, 5);
                            cr.Data = string.Empty;
                            cr.Style = cr.Style = Custom_Style2;
                        }
                        else
                        {
                            if (SmartReaderGrid.Rows[e.Row].Node.Collapsed == false)
                            {
                                SmartReaderGrid[36, 1] = SRLogger.RM.GetString("Low", SRLogger.CI);
                                SmartReaderGrid[36, 2] = SRLogger.RM.GetString("Mid", SRLogger.CI);
                                SmartReaderGrid[36, 3] = SRLogger.RM.GetString("High", SRLogger.CI);
                                if (m_objSmartReader.Channels[7].Description == "Pressure")//06-09-2016, header "Ext"
                                {
                                    SmartReaderGrid[36, 4] = SRLogger.RM.GetString("Ext", SRLogger.CI);
                                }
                            }
                        }
                    } // if (e.Col == 0)
                }

                // Only visible rows add to the height, so hidden channel blocks count for nothing;
                // every column width is summed regardless. Example: 20 visible rows of 18 pixels
                // give 360, and the height stored in r becomes 450.
                int iVisRowCount = 0, iTotalWidth = 0, iTotalHeight = 0;
                for (int i = 0; i < SmartReaderGrid.Rows.Count; i++)
                {
                    if (SmartReaderGrid.Rows[i].Visible == true)
                    {
                        iTotalHeight = iTotalHeight + SmartReaderGrid.Rows[i].Height;
                        iVisRowCount++;
                    }
                }

                for (int i = 0; i < SmartReaderGrid.Cols.Count; i++)
                {
                    iTotalWidth = iTotalWidth + SmartReaderGrid.Cols[i].Width;
                }

                Rectangle r = m_objSmartReader.SetupGUICoordinate;
                r.Height = iTotalHeight + 90;
            }
            catch (Exception ex)
            {
                // An exception raised anywhere in the try block is reported through PromptMsg and
                // not rethrown. Examples are a flag string shorter than the index read, or an
                // array or Channels list with fewer entries than the index used. The call passes
                // the logger name joined to the handler name, the exception message and the value
                // 9.
                Preferences.PrefsSingleton.PromptMsg(m_objSmartReader.LoggerName + " SmartReaderGrid_AfterCollapse", ex.Message, 9);
            }

        }

    }
}
