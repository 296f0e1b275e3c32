/*
 * Fills the SmartReaderGrid tree grid with the settings of the logger held in m_objSmartReader,
 * rebuilding its styles, column widths and row layout on each call. UpdateControls first moves
 * itself onto the UI thread when called from another thread. It then writes a title row, a status
 * section in rows 1 to 5 (sampling interval, memory mode, start time and an estimated end time)
 * and one four-row block per channel from row 6 on. A channel-flag string from ExtractFlagBits
 * decides which channel blocks stay visible, and each shown channel gets a check box that mirrors
 * its IsActive flag. Any exception is caught and reported through
 * Preferences.PrefsSingleton.PromptMsg.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.C1FlexGrid;
using ACR.PRIVONO.TRPublic;

namespace ACR.SRLogger
{
    public partial class SRSetupGUI : System.Windows.Forms.UserControl
    {
        //20140705C1FlexGrid
        internal void UpdateControls()
        {
            // Everything, including the thread hop, runs inside this try, so any exception from
            // the grid, the resource lookups or the logger object ends in the PromptMsg call of
            // the catch block instead of reaching the caller.
            try
            {
                // Estimated seconds until memory fills; derived below from lngTotalSamples and the
                // active-channel count.
                Int64 lngTotalTime;
                int i;
                Int64 lngTotalSamples;

                // One character per channel, read by index 0 to 7 below; '1' sets up that
                // channel's rows and '0' hides them.
                string binaryString;
                // Off the UI thread, the same method is queued on the control's thread with
                // BeginInvoke and this call returns at once; the caller does not wait, and the
                // grid is filled later on the UI thread.
                if (this.InvokeRequired)
                {
                    if (this.InvokeRequired)
                    {
                        UpdateControlDelegate d = new UpdateControlDelegate(this.UpdateControls);
                        // UpdateControls takes no arguments, so the argument array is empty.
                        object[] objectArray = new object[] { };
                        this.BeginInvoke(d, objectArray);
                        return;
                    }
                }

                #region 加外觀

                // create the styles
                Custom_Style1 = SmartReaderGrid.Styles.Add("Style1");
                // Style1, bold on light gray, is used for section and channel header cells such as
                // Status and the channel names.
                Custom_Style1.Font = new Font(SmartReaderGrid.Font, FontStyle.Bold);
                Custom_Style1.BackColor = Color.LightGray;

                Custom_Style2 = SmartReaderGrid.Styles.Add("Style2");
                // Style2, regular on white, marks plain value cells such as the end time and the
                // unused cells of row 5.
                Custom_Style2.Font = new Font(SmartReaderGrid.Font, FontStyle.Regular);
                Custom_Style2.BackColor = Color.White;

                Custom_Style3 = SmartReaderGrid.Styles.Add("Style3");
                // Style3 sets only bold text and is applied across row 0, the title row.
                Custom_Style3.Font = new Font(SmartReaderGrid.Font, FontStyle.Bold);

                Custom_Style5 = SmartReaderGrid.Styles.Add("Style5");
                // Style5, bold on white, labels the second-level nodes SamplingInterval and Memory
                // in column 0.
                Custom_Style5.Font = new Font(SmartReaderGrid.Font, FontStyle.Bold);
                Custom_Style5.BackColor = Color.White;

                Custom_Style7 = SmartReaderGrid.Styles.Add("Custom_Style7");
                // Custom_Style7 adds a thin fillet border on white with black text and frames the
                // value cells of rows 3 and 5.
                Custom_Style7.Border.Style = BorderStyleEnum.Fillet;
                Custom_Style7.Border.Width = 1;
                Custom_Style7.BackColor = Color.White;
                Custom_Style7.ForeColor = Color.Black;

                Custom_Style6 = SmartReaderGrid.Styles.Add("Style6");
                // Style6, bold red, is applied only to the logger-full warning in row 0.
                Custom_Style6.Font = new Font(SmartReaderGrid.Font, FontStyle.Bold);
                Custom_Style6.ForeColor = Color.Red;
                #endregion

                #region 方法

                // aCell is reused throughout: each GetCellRange call repoints it at the next cell
                // or span before Data or Style is set.
                CellRange aCell;
                string strSampleRate;

                // Number of active channels; it divides the record limit when the end time is
                // estimated, and zero skips that estimate.
                int intNumberRecords1 = m_objSmartReader.NoActive; //測道數

                // the max memory is 0xFFFF, Hence 32767 as Hex is actually a word.
                // Max is 32767
                Int64 MaxNumberRecords = 32767;

                // grid format
                SmartReaderGrid.Tree.Column = 0;

                // Insert Columns
                SmartReaderGrid.Cols.Count = 6;

                // set the column widths
                SmartReaderGrid.Cols[0].Width = 150;
                SmartReaderGrid.Cols[1].Width = 130;
                SmartReaderGrid.Cols[2].Width = 130;
                SmartReaderGrid.Cols[3].Width = 180;
                SmartReaderGrid.Cols[4].Width = 120;
                SmartReaderGrid.Cols[5].Width = 105;

                // Rows 0 to 37 cover the title, the five status rows and eight four-row channel
                // blocks (6 + 8 × 4 = 38 rows), so the grid must already hold at least 38 rows or
                // Rows[i] throws into the catch block.
                for (i = 0; i <= 37; i++)
                {
                    SmartReaderGrid.Rows[i].Height = 21;
                }

                // width of the grid
                SmartReaderGrid.Width = 755;

                //20150106Paste 已從OnLoad移到這兒，確保健講元，不然會當掉
                ///////////////////////////////////////////////////////////
                // Logger Information
                // Get the channel bits
                binaryString = m_objSmartReader.ExtractFlagBits(m_objSmartReader.m_intChannels);

                //設定為顯示tree
                SmartReaderGrid.Styles.Normal.Border.Style = BorderStyleEnum.None;

                //Set Merge
                SmartReaderGrid.AllowMerging = AllowMergingEnum.RestrictCols;
                // Merging is switched on for the grid, but only rows whose AllowMerging is true
                // take part; rows 0, 1, 2 and 4 set it.
                SmartReaderGrid.Rows[0].AllowMerging = true;

                //Adding texts to the cells
                //row 0
                aCell = SmartReaderGrid.GetCellRange(0, 0, 0, 2);

                // The title spans columns 0 to 2 of row 0: the description, then the logger name
                // and the class's strSerialNo in parentheses.
                aCell.Data = $"{m_objSmartReader.LoggerDescription} ( {m_objSmartReader.LoggerName} - {strSerialNo} )";

                aCell.Style = Custom_Style3;
                aCell = SmartReaderGrid.GetCellRange(0, 3, 0, 3);
                aCell.Style = Custom_Style3;
                aCell = SmartReaderGrid.GetCellRange(0, 4, 0, 4);
                // After this line aCell points at cell (0,4), which the fill-and-stop check below
                // writes into.
                aCell.Style = Custom_Style3;        //ID:ENG



                // With FillAndStop 1 and a reading count at or above the 32767 record limit, cell
                // (0,4) shows the localized LoggerIsFull text in red; with FillAndStop 1 but fewer
                // readings the cell keeps what it held, and any other mode clears it.
                if (m_objSmartReader.FillAndStop == 1)
                {
                    if (m_objSmartReader.Readings >= MaxNumberRecords)
                    {
                        aCell.Data = SRLogger.RM.GetString("LoggerIsFull", SRLogger.CI);      //ID:ENG
                        aCell.Style = Custom_Style6;
                    }
                }
                else
                {
                    aCell.Data = String.Empty;
                }

                // Row 0 is the tree root at level 0; column 0 was made the tree column earlier, so
                // node glyphs appear there.
                SmartReaderGrid.Rows[0].IsNode = true;
                SmartReaderGrid.Rows[0].Node.Level = 0;
                SmartReaderGrid.Rows[0].Node.Collapsed = false;
                SmartReaderGrid.Rows[0].AllowEditing = false;



                //row 1

                aCell = SmartReaderGrid.GetCellRange(1, 0, 1, 0);
                aCell.Style = Custom_Style1;
                SmartReaderGrid.Rows[1].AllowEditing = false;
                SmartReaderGrid.Rows[1].IsNode = true;

                // Row 1 is the level-1 Status node; this Collapsed = true is overridden by the
                // expand loop near the end.
                SmartReaderGrid.Rows[1].Node.Collapsed = true;
                SmartReaderGrid.Rows[1].Node.Level = 1;
                // The Status caption sits in column 0 while columns 1 to 5 of the same row carry
                // the capacity text.
                SmartReaderGrid[1, 0] = SRLogger.RM.GetString("Status", SRLogger.CI);
                aCell = SmartReaderGrid.GetCellRange(1, 1, 1, 5);
                aCell.Style = Custom_Style1;

                SmartReaderGrid.Rows[1].AllowEditing = false;
                SmartReaderGrid.Rows[1].AllowMerging = true;
                // GetLoggerCapacity turns the sample rate into the text appended after the
                // localized LoggerCapacity label.
                strSampleRate = GetLoggerCapacity(m_objSmartReader.SampleRate);

                aCell.Data = $"{SRLogger.RM.GetString("LoggerCapacity", SRLogger.CI)} {strSampleRate}";
                //row 2
                aCell = SmartReaderGrid.GetCellRange(2, 0, 2, 0);
                aCell.Style = Custom_Style5;
                SmartReaderGrid.Rows[2].AllowEditing = false;
                SmartReaderGrid.Rows[2].IsNode = true;

                // Rows 2 and 4 are level-2 nodes under Status; each holds column captions for the
                // value row that follows it.
                SmartReaderGrid.Rows[2].Node.Level = 2;
                SmartReaderGrid.Rows[2].AllowMerging = true;
                SmartReaderGrid.Rows[2].Node.Collapsed = false;
                aCell.Data = SRLogger.RM.GetString("SamplingInterval", SRLogger.CI);

                aCell = SmartReaderGrid.GetCellRange(2, 1, 2, 5);
                aCell.Style = Custom_Style1;
                SmartReaderGrid.Rows[2].AllowEditing = false;
                // Captions for the interval parts; their values land under them in row 3.
                SmartReaderGrid[2, 1] = SRLogger.RM.GetString("Day", SRLogger.CI);
                SmartReaderGrid[2, 2] = SRLogger.RM.GetString("Hour", SRLogger.CI);
                SmartReaderGrid[2, 3] = SRLogger.RM.GetString("Minute", SRLogger.CI);
                SmartReaderGrid[2, 4] = SRLogger.RM.GetString("Second", SRLogger.CI);

                //20140725 All-in-one機器無Answer電源交換，亂碼

                if (m_objSmartReader.m_IsQuestion == 0)
                {
                    // m_IsQuestion picks the column-5 caption: 0 blanks it, 1 shows BatterySwitch,
                    // 2 shows AccumulateMode, and any other value leaves the cell unchanged.
                    SmartReaderGrid[2, 5] = "";
                }
                else if (m_objSmartReader.m_IsQuestion == 1)
                {
                    SmartReaderGrid[2, 5] = SRLogger.RM.GetString("BatterySwitch", SRLogger.CI);
                }
                else if (m_objSmartReader.m_IsQuestion == 2)
                {
                    SmartReaderGrid[2, 5] = SRLogger.RM.GetString("AccumulateMode", SRLogger.CI);
                }

                //row 3
                aCell = SmartReaderGrid.GetCellRange(3, 0, 3, 0);
                aCell.Style = Custom_Style2;
                aCell = SmartReaderGrid.GetCellRange(3, 1, 3, 3);
                aCell.Style = Custom_Style7;
                // The interval parts are shown as the strings already stored on the logger object,
                // with no conversion here.
                SmartReaderGrid[3, 1] = m_objSmartReader.m_strDays;
                SmartReaderGrid[3, 2] = m_objSmartReader.m_strHours;
                SmartReaderGrid[3, 3] = m_objSmartReader.m_strMins;
                aCell = SmartReaderGrid.GetCellRange(3, 4, 3, 4);
                aCell.Style = Custom_Style7;
                SmartReaderGrid[3, 4] = m_objSmartReader.m_strSecs;

                // For an m_IsQuestion of 1 or more, the column-5 value shows Enabled when Answer
                // is 1 and Disabled otherwise, so a value above 2 still shows it under whatever
                // caption the cell had; 0 gives the cell the plain style and no text.
                if (m_objSmartReader.m_IsQuestion >= 1)
                {
                    aCell = SmartReaderGrid.GetCellRange(3, 5, 3, 5);
                    aCell.Style = Custom_Style7;

                    if (m_objSmartReader.Answer == 1)
                    {
                        aCell.Data = SRLogger.RM.GetString("Enabled", SRLogger.CI);
                    }
                    else
                    {
                        aCell.Data = SRLogger.RM.GetString("Disabled", SRLogger.CI);
                    }
                }
                else if (m_objSmartReader.m_IsQuestion == 0)
                {
                    aCell = SmartReaderGrid.GetCellRange(3, 5, 3, 5);
                    aCell.Style = Custom_Style2;
                }

                // Row 4 repeats the row 2 pattern: a bold Memory label in column 0 and captions in
                // columns 1 to 3 for the values in row 5.
                aCell = SmartReaderGrid.GetCellRange(4, 0, 4, 0);
                aCell.Style = Custom_Style5;
                SmartReaderGrid.Rows[4].AllowEditing = false;
                SmartReaderGrid.Rows[4].IsNode = true;

                SmartReaderGrid.Rows[4].Node.Level = 2;
                SmartReaderGrid.Rows[4].AllowMerging = true;
                SmartReaderGrid.Rows[4].Node.Collapsed = false;
                aCell.Data = SRLogger.RM.GetString("Memory", SRLogger.CI);

                //row 4
                aCell = SmartReaderGrid.GetCellRange(4, 1, 4, 5);
                SmartReaderGrid.Rows[4].AllowEditing = false;
                SmartReaderGrid[4, 1] = SRLogger.RM.GetString("Usage", SRLogger.CI);
                SmartReaderGrid[4, 2] = SRLogger.RM.GetString("StartTime", SRLogger.CI);
                SmartReaderGrid[4, 3] = SRLogger.RM.GetString("EndTime", SRLogger.CI);
                aCell.Style = Custom_Style1;

                //row 5

                aCell = SmartReaderGrid.GetCellRange(5, 0, 5, 0);
                aCell.Style = Custom_Style2;
                aCell = SmartReaderGrid.GetCellRange(5, 1, 5, 1);
                aCell.Style = Custom_Style7;

                // FillAndStop 1 shows the SWF text and 0 shows FIFO; any other value leaves cell
                // (5,1) as it was.
                if (m_objSmartReader.FillAndStop == 1)
                {
                    aCell.Data = SRLogger.RM.GetString("SWF", SRLogger.CI);
                }

                else if (m_objSmartReader.FillAndStop == 0)
                {
                    aCell.Data = SRLogger.RM.GetString("FIFO", SRLogger.CI);
                }


                aCell = SmartReaderGrid.GetCellRange(5, 2, 5, 2);
                aCell.Style = Custom_Style7;


                // The start column shows the stored start time only while it is still in the
                // future; a past or current start is shown as the present time.
                if (m_objSmartReader.m_SRStartTime > DateTime.Now)
                {
                    aCell.Data = m_objSmartReader.m_SRStartTime.ToString();
                }
                else
                {
                    aCell.Data = DateTime.Now.ToString();
                }


                // calculate the end time for this memory
                lngTotalSamples = m_objSmartReader.Period * m_objSmartReader.Interval * (long)m_objSmartReader.Increment;

                // Records per channel come from integer division of the 32767 limit by the
                // active-channel count, then scale by lngTotalSamples; e.g. 4 active channels and
                // a product of 10 give 32767 / 4 = 8191, so 81910 seconds. No active channel gives
                // 0, avoiding a divide by zero.
                if (intNumberRecords1 > 0)
                {
                    lngTotalTime = ((MaxNumberRecords / intNumberRecords1) * lngTotalSamples);
                }
                else
                {
                    lngTotalTime = 0;
                }

                aCell = SmartReaderGrid.GetCellRange(5, 3, 5, 3);
                // The end time is counted from the current clock, not from the start value in
                // (5,2); with lngTotalTime 0 it equals now.
                aCell.Data = DateTime.Now.AddSeconds(lngTotalTime).ToString();        //ID:ENG
                aCell.Style = Custom_Style2;



                // Columns 4 and 5 of row 5 only receive the plain white style.
                aCell = SmartReaderGrid.GetCellRange(5, 4, 5, 5);
                aCell.Style = Custom_Style2;

                #endregion

                // Logger channels
                if (binaryString.Substring(0, 1) == "1")
                {
                    // Each channel k owns rows 6 + 4k to 9 + 4k; flag character k decides whether
                    // its block becomes a collapsed level-1 node with a check box or is hidden.
                    // Here k is 0, rows 6 to 9. A flag string shorter than 8 characters makes
                    // Substring throw into the catch block, and a character other than '0' or '1'
                    // leaves the block untouched.
                    aCell = SmartReaderGrid.GetCellRange(6, 0, 6, 0);
                    SmartReaderGrid.Rows[6].AllowEditing = true;
                    SmartReaderGrid.Rows[6].IsNode = true;

                    SmartReaderGrid.Rows[6].Node.Collapsed = true;
                    SmartReaderGrid.Rows[6].Node.Level = 1;

                    if (m_objSmartReader.Channels[0].IsActive)
                    {
                        // The check box in column 0 mirrors the channel's IsActive flag.
                        SmartReaderGrid.SetCellCheck(6, 0, CheckEnum.Checked);
                    }
                    else
                    {
                        SmartReaderGrid.SetCellCheck(6, 0, CheckEnum.Unchecked);
                    }

                    aCell.Style = Custom_Style1;
                    // Name0 to Name7 are the localized channel captions, one per block.
                    SmartReaderGrid[6, 0] = SRLogger.RM.GetString("Name0", SRLogger.CI);

                }
                else if (binaryString.Substring(0, 1) == "0")
                {
                    // An absent channel hides all four rows of its block.
                    for (i = 6; i <= 9; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = (false);
                    }
                }

                if (binaryString.Substring(1, 1) == "1")
                {
                    // Channel 1 occupies rows 10 to 13.
                    aCell = SmartReaderGrid.GetCellRange(10, 0, 10, 0);
                    SmartReaderGrid.Rows[10].AllowEditing = true;
                    SmartReaderGrid.Rows[10].IsNode = true;

                    SmartReaderGrid.Rows[10].Node.Collapsed = true;
                    SmartReaderGrid.Rows[10].Node.Level = 1;

                    if (m_objSmartReader.Channels[1].IsActive)
                    {
                        SmartReaderGrid.SetCellCheck(10, 0, CheckEnum.Checked);
                    }
                    else
                    {
                        SmartReaderGrid.SetCellCheck(10, 0, CheckEnum.Unchecked);
                    }


                    aCell.Style = Custom_Style1;
                    SmartReaderGrid[10, 0] = SRLogger.RM.GetString("Name1", SRLogger.CI);

                }
                else if (binaryString.Substring(1, 1) == "0")
                {
                    for (i = 10; i <= 13; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = (false);
                    }
                }

                if (binaryString.Substring(2, 1) == "1")
                {
                    // Channel 2 occupies rows 14 to 17.
                    aCell = SmartReaderGrid.GetCellRange(14, 0, 14, 0);
                    SmartReaderGrid.Rows[14].AllowEditing = true;
                    SmartReaderGrid.Rows[14].IsNode = true;

                    SmartReaderGrid.Rows[14].Node.Collapsed = true;
                    SmartReaderGrid.Rows[14].Node.Level = 1;
                    if (m_objSmartReader.Channels[2].IsActive)
                    {
                        SmartReaderGrid.SetCellCheck(14, 0, CheckEnum.Checked);
                    }
                    else
                    {
                        SmartReaderGrid.SetCellCheck(14, 0, CheckEnum.Unchecked);
                    }


                    SmartReaderGrid[14, 0] = SRLogger.RM.GetString("Name2", SRLogger.CI);
                    aCell.Style = Custom_Style1;

                }
                else if (binaryString.Substring(2, 1) == "0")
                {
                    for (i = 14; i <= 17; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = (false);
                    }
                }

                if (binaryString.Substring(3, 1) == "1")
                {
                    // Channel 3 occupies rows 18 to 21.
                    aCell = SmartReaderGrid.GetCellRange(18, 0, 18, 0);
                    SmartReaderGrid.Rows[18].AllowEditing = true;
                    SmartReaderGrid.Rows[18].IsNode = true;

                    SmartReaderGrid.Rows[18].Node.Collapsed = true;
                    SmartReaderGrid.Rows[18].Node.Level = 1;
                    if (m_objSmartReader.Channels[3].IsActive)
                    {
                        SmartReaderGrid.SetCellCheck(18, 0, CheckEnum.Checked);
                    }
                    else
                    {
                        SmartReaderGrid.SetCellCheck(18, 0, CheckEnum.Unchecked);
                    }


                    SmartReaderGrid[18, 0] = SRLogger.RM.GetString("Name3", SRLogger.CI);
                    aCell.Style = Custom_Style1;

                }
                else if (binaryString.Substring(3, 1) == "0")
                {
                    for (i = 18; i <= 21; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = (false);
                    }
                }

                if (binaryString.Substring(4, 1) == "1")
                {
                    // Channel 4 occupies rows 22 to 25.
                    aCell = SmartReaderGrid.GetCellRange(22, 0, 22, 0);
                    SmartReaderGrid.Rows[22].AllowEditing = true;
                    SmartReaderGrid.Rows[22].IsNode = true;

                    SmartReaderGrid.Rows[22].Node.Collapsed = true;
                    SmartReaderGrid.Rows[22].Node.Level = 1;
                    if (m_objSmartReader.Channels[4].IsActive)
                    {
                        SmartReaderGrid.SetCellCheck(22, 0, CheckEnum.Checked);
                    }
                    else
                    {
                        SmartReaderGrid.SetCellCheck(22, 0, CheckEnum.Unchecked);
                    }


                    SmartReaderGrid[22, 0] = SRLogger.RM.GetString("Name4", SRLogger.CI);
                    aCell.Style = Custom_Style1;

                }
                else if (binaryString.Substring(4, 1) == "0")
                {
                    for (i = 22; i <= 25; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = (false);
                    }
                }
                // Row 25, the last row of channel 4's block, is made editable whether or not that
                // channel is present.
                SmartReaderGrid.Rows[25].AllowEditing = true;

                if (binaryString.Substring(5, 1) == "1")
                {
                    // Channel 5 occupies rows 26 to 29.
                    aCell = SmartReaderGrid.GetCellRange(26, 0, 26, 0);
                    SmartReaderGrid.Rows[26].AllowEditing = true;
                    SmartReaderGrid.Rows[26].IsNode = true;

                    SmartReaderGrid.Rows[26].Node.Collapsed = true;
                    SmartReaderGrid.Rows[26].Node.Level = 1;
                    if (m_objSmartReader.Channels[5].IsActive)
                    {
                        SmartReaderGrid.SetCellCheck(26, 0, CheckEnum.Checked);
                    }
                    else
                    {
                        SmartReaderGrid.SetCellCheck(26, 0, CheckEnum.Unchecked);
                    }


                    SmartReaderGrid[26, 0] = SRLogger.RM.GetString("Name5", SRLogger.CI);
                    aCell.Style = Custom_Style1;

                }
                else if (binaryString.Substring(5, 1) == "0")
                {
                    for (i = 26; i <= 29; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = (false);
                    }
                }

                if (binaryString.Substring(6, 1) == "1")
                {
                    // Channel 6 occupies rows 30 to 33; it is left expanded here but collapsed
                    // again near the end.
                    aCell = SmartReaderGrid.GetCellRange(30, 0, 30, 0);
                    SmartReaderGrid.Rows[30].AllowEditing = true;
                    SmartReaderGrid.Rows[30].IsNode = true;

                    SmartReaderGrid.Rows[30].Node.Collapsed = false;
                    SmartReaderGrid.Rows[30].Node.Level = 1;
                    if (m_objSmartReader.Channels[6].IsActive)
                    {
                        SmartReaderGrid.SetCellCheck(30, 0, CheckEnum.Checked);
                    }
                    else
                    {
                        SmartReaderGrid.SetCellCheck(30, 0, CheckEnum.Unchecked);
                    }


                    SmartReaderGrid[30, 0] = SRLogger.RM.GetString("Name6", SRLogger.CI);
                    aCell.Style = Custom_Style1;
                }
                else if (binaryString.Substring(6, 1) == "0")
                {
                    for (i = 30; i <= 33; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = (false);
                    }
                }

                if (binaryString.Substring(7, 1) == "1")
                {
                    // Channel 7 occupies rows 34 to 37.
                    aCell = SmartReaderGrid.GetCellRange(34, 0, 34, 0);
                    SmartReaderGrid.Rows[34].AllowEditing = true;
                    SmartReaderGrid.Rows[34].IsNode = true;

                    SmartReaderGrid.Rows[34].Node.Collapsed = true;
                    SmartReaderGrid.Rows[34].Node.Level = 1;

                    // This overrides the Collapsed = true two lines up; the end of the method
                    // collapses row 34 once more.
                    SmartReaderGrid.Rows[34].Node.Collapsed = false;

                    if (m_objSmartReader.Channels[7].IsActive)
                    {
                        SmartReaderGrid.SetCellCheck(34, 0, CheckEnum.Checked);
                    }

                    else
                    {
                        SmartReaderGrid.SetCellCheck(34, 0, CheckEnum.Unchecked);
                    }


                    SmartReaderGrid[34, 0] = SRLogger.RM.GetString("Name7", SRLogger.CI);
                    aCell.Style = Custom_Style1;
                }
                else if (binaryString.Substring(7, 1) == "0")
                {
                    for (i = 34; i <= 37; i++)
                    {
                        SmartReaderGrid.Rows[i].Visible = (false);
                    }
                }

                for (i = 0; i <= 4; i++)
                {
                    // Expands the title and status nodes, so row 1's earlier Collapsed = true does
                    // not hold when the grid is shown.
                    SmartReaderGrid.Rows[i].Node.Expanded = true;
                }

                for (i = 8; i <= 36; i += 4)
                {
                    // Hides the third row of every channel block (8, 12, ..., 36) whatever the
                    // channel flags say.
                    SmartReaderGrid.Rows[i].Visible = (false);
                }

                // Final overrides: row 30 ends collapsed, row 32 hidden, and row 34 visible and
                // collapsed, even when channel 7's flag hid rows 34 to 37 above.
                SmartReaderGrid.Rows[30].Node.Collapsed = true;
                SmartReaderGrid.Rows[32].Visible = (false);
                SmartReaderGrid.Rows[34].Visible = (true);
                SmartReaderGrid.Rows[34].Node.Collapsed = true;

                // Control width is 753 plus 17 plus 15, i.e. 785 pixels.
                this.Width = 753 + 17 + 15;
            }
            catch (Exception ex)
            {
                // Errors reach the user as a prompt prefixed with the logger name and this
                // method's name; the grid keeps whatever was filled in before the exception.
                Preferences.PrefsSingleton.PromptMsg(m_objSmartReader.LoggerName + " UpdateControls", ex.Message, 9);
            }
        }
        //===============================================================



    }
}
