/*
 * Handles the SmartReader setup grid's after-edit event. It checks what the user typed and writes
 * the result into m_objSmartReader's channel, calibration, equation and timing settings. The grid
 * gives each of eight channels four rows: a checkbox at row 6+4k, equation and description at row
 * 7+4k, and calibration and span at row 9+4k. Row 3 holds the sample interval and row 5 holds the
 * fill mode and start time. After a channel or timing change, the interval is rebuilt through
 * SetIntervalTime and setInterval, and the capacity label (row 1) and end-time cell (5,3) are
 * recomputed; GetSmartReaderGridValues is called last. Any exception is reported through PromptMsg
 * and is not rethrown.
 */
#region

using System;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using C1.Win.C1FlexGrid;

#endregion

namespace ACR.SRLogger
{
    /// <summary>
    ///   Smart Reader setup GUI
    /// </summary>
    public partial class SRSetupGUI : UserControl
    {
        #region -- SRSetupGUI_AfterEdit()  Validate Grid Data after user inputs --

        /// <summary>
        /// Runs once for each committed edit. e.Row and e.Col choose which branch applies, but the
        /// calibration loop uses the grid's selected column and its own row walk. The channel
        /// checkbox tests are separate if-blocks. After them, one if/else-if chain covers the
        /// equation rows, row 5 and row 3. Each branch that changes a setting sets IsDirty on
        /// m_objSmartReader before doing anything else.
        /// </summary>
        private void SmartReaderGrid_AfterEdit(object sender, RowColEventArgs e)
        {
            string strData;
            string strDescr;
            string strNumber;
            string strStatus;
            CellRange Sel;
            // Current selection. iGridCol picks which calibration column the loop below rewrites.
            // iGridRow is overwritten before it is read.
            var iGridRow = SmartReaderGrid.RowSel;
            var iGridCol = SmartReaderGrid.ColSel;
            int intCnt;
            // Snapshot of the active-channel count taken on entry. Only the checkbox branches
            // refresh it, so the row 3 and row 5 branches work with this entry value.
            var iNoActive = m_objSmartReader.NoActive;
            double dblValue;
            // A per-channel flag string. Position k holds "1" when channel k exists on this
            // logger. The loop and the equation restore read positions 0 to 7, so the string needs
            // at least eight characters or Substring throws, which ends in the catch block.
            var strFlag = m_objSmartReader.ExtractFlagBits(m_objSmartReader.m_intChannels);
            string strCapacity;
            // Seconds of logging until memory is full. Each branch that shows an end time
            // recomputes it as (32767 / active channels) * period, so this starting value is only
            // a placeholder.
            long lngAdjustableSeconds = 32767;
            long lngTimeMultiplier;
            long lngPeriod = 0;
            // The delay dialog is built on every edit. Only row 5, column 2 shows it; row 3 reads
            // its GetNewDate without showing it.
            var tim = new frmDelayTime(m_objSmartReader);
            // Time the handler started. Later branches compare the stored start time with it to
            // decide whether the end time counts from that start or from now.
            var tim1 = DateTime.Now;
            try
            {
                // Calibration rows begin at 9 and step by four. Channel k sits on row 9+4k:
                // channel 0 on row 9, channel 7 on row 37.
                iGridRow = 0x9;
                // Eight passes, one per possible channel. Channels whose flag bit is "0" are
                // skipped, but the row still advances at the bottom of the loop.
                for (intCnt = 0x0; intCnt <= 0x7; intCnt++)
                {
                    // Get all calibration low's, mid's and high's
                    if (strFlag.Substring(intCnt, 0x1) == "1")
                    {
                        #region -- Calibration data entry validation --

                        // Column 1 is the low calibration value. For each present channel, that
                        // channel's cell in this column is re-read and normalised, not only the
                        // cell that was edited.
                        if (iGridCol == 0x1)
                        {
                            m_objSmartReader.IsDirty = true;
                            // The cell object is turned to text. A cell holding null makes
                            // ToString throw, and the catch below reports it.
                            strData = (SmartReaderGrid[iGridRow, iGridCol]).ToString();

                            // cover cell not initialized, filled with non-integer characters
                            foreach (var b in strData
                                .Where(b => (b >= 'A') && (b < '[') || (b >= 'a') && (b < '{')))
                            {
                                // Any ASCII letter ('A'–'Z' or 'a'–'z') in the entry throws the
                                // input away. The stored low value, formatted to four decimals,
                                // takes its place and still goes through the checks below. One
                                // match is enough, so the loop breaks at once.
                                strData = m_objSmartReader.Channels[intCnt].CalibrationLow.ToString("F4");
                                break;
                            }

                            #region -- Validate or reset to default    Low Temperature Calibration --

                            // An empty entry skips parsing. The else branch just puts the stored
                            // value back in the cell.
                            if (strData.Length > 0)
                            {
                                // The entry is passed through ValidateText, and only its result is
                                // examined from here on.
                                strNumber = m_objSmartReader.ValidateText(strData);
                                // A dash in the second position, as in "1-5", means the text is
                                // not a usable number, so the stored low value replaces it.
                                if ((strNumber.Length > 0x1) && (strNumber.Substring(0x1, 0x1) == "-"))
                                    strNumber = m_objSmartReader.Channels[intCnt].CalibrationLow.ToString();
                                if ((strNumber == "-") | (strNumber == string.Empty))
                                    strNumber = m_objSmartReader.Channels[intCnt].CalibrationLow.ToString("F4");
                                // Parses with the current culture. Text that is still not numeric
                                // throws FormatException, which is caught and reported below, so
                                // the model and the grid keep their previous value.
                                dblValue = Convert.ToDouble(strNumber);
                                // The value is clamped to the range -5.0 to 4.9609375. For
                                // example, 6.2 is stored as 4.9609375 and -7 is stored as -5.0.
                                if (dblValue > 4.9609375)
                                    dblValue = 4.9609375;
                                if (dblValue < -5)
                                    dblValue = -5.0;
                                // Rounded to four decimals using .NET's default banker's rounding.
                                // For example, 1.23456 becomes 1.2346.
                                m_objSmartReader.Channels[intCnt].CalibrationLow = Math.Round(dblValue, 4);
                                // The cell is rewritten from the model with four decimals, so what
                                // the user sees always matches what was stored.
                                SmartReaderGrid[iGridRow, iGridCol] =
                                    m_objSmartReader.Channels[intCnt].CalibrationLow.ToString("F4");
                            }
                            else
                                SmartReaderGrid[iGridRow, iGridCol] =
                                    m_objSmartReader.Channels[intCnt].CalibrationLow.ToString("F4");

                            #endregion
                        }
                        // Column 2 is the mid calibration value. It follows the same letter check,
                        // fallback, clamp and rounding as the low column, but on CalibrationMid.
                        if (iGridCol == 0x2)
                        {
                            m_objSmartReader.IsDirty = true;
                            strData = (SmartReaderGrid[iGridRow, iGridCol]).ToString();

                            // cover cell not initialized, filled with non-integer characters
                            foreach (var b in strData
                                .Where(b => (b >= 'A') && (b < '[') || (b >= 'a') && (b < '{')))
                            {
                                // A letter in the entry brings back the stored mid value with four
                                // decimals.
                                strData = m_objSmartReader.Channels[intCnt].CalibrationMid.ToString("F4");
                                break;
                            }

                            #region --Validate or reset to default       Mid Temperature Calibration    --

                            // An empty entry simply redisplays the stored mid value.
                            if (strData.Length > 0)
                            {
                                strNumber = m_objSmartReader.ValidateText(strData);
                                // The dash-in-second-position and lone-dash checks fall back to
                                // the stored mid value before parsing.
                                if ((strNumber.Length > 0x1) && (strNumber.Substring(0x1, 0x1) == "-"))
                                    strNumber = m_objSmartReader.Channels[intCnt].CalibrationMid.ToString("F4");
                                if ((strNumber == "-") | (strNumber == string.Empty))
                                    strNumber = m_objSmartReader.Channels[intCnt].CalibrationMid.ToString("F4");
                                dblValue = Convert.ToDouble(strNumber);
                                // Same limits as the low column: -5.0 to 4.9609375.
                                if (dblValue > 4.9609375)
                                    dblValue = 4.9609375;
                                if (dblValue < -5)
                                    dblValue = -5.0;
                                // Stored rounded to four decimals. For example, 0.00005 rounds to
                                // 0.0 under banker's rounding.
                                m_objSmartReader.Channels[intCnt].CalibrationMid = Math.Round(dblValue, 4);
                                SmartReaderGrid[iGridRow, iGridCol] =
                                    m_objSmartReader.Channels[intCnt].CalibrationMid.ToString("F4");
                            }
                            else
                                SmartReaderGrid[iGridRow, iGridCol] =
                                    m_objSmartReader.Channels[intCnt].CalibrationMid.ToString("F4");

                            #endregion
                        }
                        // Column 3 is the high calibration value. It goes through the same letter
                        // check, fallbacks, clamp and four-decimal rounding as columns 1 and 2.
                        if (iGridCol == 0x3)
                        {
                            m_objSmartReader.IsDirty = true;
                            strData = (SmartReaderGrid[iGridRow, iGridCol]).ToString();

                            // cover cell not initialized, filled with non-integer characters
                            foreach (var b in strData
                                .Where(b => (b >= 'A') && (b < '[') || (b >= 'a') && (b < '{')))
                            {
                                // A letter in the entry is replaced by the stored high value with
                                // four decimals.
                                strData = m_objSmartReader.Channels[intCnt].CalibrationHigh.ToString("F4");
                                break;
                            }

                            #region -- Validate or reset to default       High Temperature Calibration   --

                            if (strData.Length > 0)
                            {
                                strNumber = m_objSmartReader.ValidateText(strData);
                                if ((strNumber.Length > 0x1) && (strNumber.Substring(0x1, 0x1) == "-"))
                                    strNumber = m_objSmartReader.Channels[intCnt].CalibrationHigh.ToString("F4");
                                if ((strNumber == "-") | (strNumber == string.Empty))
                                    strNumber = m_objSmartReader.Channels[intCnt].CalibrationHigh.ToString("F4");
                                // Parsing can throw here as well, and the catch reports it without
                                // changing CalibrationHigh.
                                dblValue = Convert.ToDouble(strNumber);
                                if (dblValue > 4.9609375)
                                    dblValue = 4.9609375;
                                if (dblValue < -5)
                                    dblValue = -5.0;
                                // Stored after clamping and rounding. For example, -5.00004 clamps
                                // to -5.0.
                                m_objSmartReader.Channels[intCnt].CalibrationHigh = Math.Round(dblValue, 4);
                                SmartReaderGrid[iGridRow, iGridCol] =
                                    m_objSmartReader.Channels[intCnt].CalibrationHigh.ToString("F4");
                            }
                            else
                                SmartReaderGrid[iGridRow, iGridCol] =
                                    m_objSmartReader.Channels[intCnt].CalibrationHigh.ToString("F4");

                            #endregion
                        }
                        // Column 4 is the span value. It is processed only when the logger indexer
                        // reports the channel as spanning. Otherwise the cell edit is left as
                        // typed, although IsDirty is still set.
                        if (iGridCol == 0x4)
                        {
                            m_objSmartReader.IsDirty = true;
                            if (m_objSmartReader[intCnt].IsSpanning)
                            {
                                strData = (SmartReaderGrid[iGridRow, iGridCol]).ToString();

                                // cover cell not initialized, filled with non-integer characters
                                foreach (var b in strData
                                    .Where(b => (b >= 'A') && (b < '[') || (b >= 'a') && (b < '{')))
                                {
                                    // A letter in the entry brings back the stored span using
                                    // default formatting, not four decimals.
                                    strData = m_objSmartReader.Channels[intCnt].FactSpan.ToString();
                                    break;
                                }

                                #region -- Validate or reset to default       Fact Span                      --

                                if (strData.Length > 0)
                                {
                                    // dblValue is taken from the validated text before the dash
                                    // checks below. The clamp and the stored value both use this
                                    // converted number.
                                    strNumber = m_objSmartReader.ValidateText(strData);
                                    dblValue = Convert.ToDouble(strNumber);
                                    if ((strNumber.Length > 0x1) && (strNumber.Substring(0x1, 0x1) == "-"))
                                        strNumber = m_objSmartReader.Channels[intCnt].FactSpan.ToString("F4");
                                    if ((strNumber == "-") | (strNumber == string.Empty))
                                        strNumber = m_objSmartReader.Channels[intCnt].FactSpan.ToString("F4");
                                    // Span is clamped to the range -32.0 to 31.75 and is not
                                    // rounded. For example, 40 becomes 31.75 and -33.5 becomes
                                    // -32.0.
                                    if (dblValue > 31.75)
                                        dblValue = 31.75;
                                    if (dblValue < -32)
                                        dblValue = -32.0;
                                    m_objSmartReader.Channels[intCnt].FactSpan = dblValue;
                                    // The cell is refreshed from FactSpan with default double
                                    // formatting.
                                    SmartReaderGrid[iGridRow, iGridCol] = m_objSmartReader.Channels[intCnt].FactSpan.ToString();
                                }
                                else SmartReaderGrid[iGridRow, iGridCol] = m_objSmartReader[intCnt].FactSpan.ToString();

                                #endregion
                            }
                        }

                        #endregion
                    }
                    // Moves to the next channel's calibration row, whether or not this channel was
                    // present.
                    iGridRow = iGridRow + 0x4;
                }

                #region -- Channel activation --

                // Row 6, column 0 is channel 1's checkbox. Channels 2 to 8 use rows 10, 14, 18,
                // 22, 26, 30 and 34, always at 6+4k.
                if (e.Row == 0x6 && e.Col == 0x0)
                {
                    // Chn1
                    m_objSmartReader.IsDirty = true;
                    // Checking the box activates channel 0 and adds one to NoActive. The count is
                    // changed by one per toggle, not recounted, so each box change must reach this
                    // handler exactly once to keep the two in step.
                    if (SmartReaderGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked)
                    {
                        m_objSmartReader.Channels[0].IsActive = true;
                        m_objSmartReader.NoActive += 1;
                    }
                    else if (SmartReaderGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Unchecked)
                    {
                        // CompensateChannel information is a base 1 value instead of being a base 0 value.

                        if (m_objSmartReader.Channels[1].CompensateChannel >= 0)
                        {
                            // Unchecking while channel 1 has a CompensateChannel of zero or more
                            // asks the user, through a localised Yes/No message, whether to turn
                            // the channel off anyway.
                            if (MessageBox.Show(SRLogger.RM.GetString("DisableTempCompChannel", SRLogger.CI), "SmartReader",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // Yes turns channel 0 off and takes one from the count.
                                m_objSmartReader.Channels[0].IsActive = false;
                                m_objSmartReader.NoActive -= 1;
                            }
                            else
                            {
                                // No keeps channel 0 active and re-ticks the box. NoActive is left
                                // alone because the channel never stopped counting.
                                m_objSmartReader.Channels[0].IsActive = true;
                                SmartReaderGrid.SetCellCheck(e.Row, e.Col, CheckEnum.Checked);
                            }
                        }
                        else
                        {
                            // No compensation link was found, so the channel is turned off without
                            // asking.
                            m_objSmartReader.Channels[0].IsActive = false;
                            m_objSmartReader.NoActive -= 1;
                        }
                    }

                    #region -- Adjust performance parameter  Samples --

                    // The snapshot is refreshed so that the end-time maths uses the count after
                    // this toggle.
                    iNoActive = m_objSmartReader.NoActive;
                    // SetIntervalTime returns a multiplier, which setInterval then applies. The
                    // period product on the next line is read only after this call.
                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    // Recording period per sample, from the logger's Period, Interval and
                    // Increment.
                    lngPeriod = m_objSmartReader.Period*m_objSmartReader.Interval*m_objSmartReader.Increment;
                    // The sample slots (32767) are split evenly across active channels using
                    // integer division. For example, with 3 channels and a period of 60, 32767/3 =
                    // 10922 and 10922*60 = 655320 seconds. With no active channels the span is 0.
                    if (iNoActive > 0)
                        lngAdjustableSeconds = (32767/iNoActive) * lngPeriod;
                    else lngAdjustableSeconds = 0;

                    // Cell (5,3) holds the computed end-of-memory time.
                    Sel = SmartReaderGrid.GetCellRange(0x5, 0x3, 0x5, 0x3);
                    Sel.Style = Custom_Style2;

                    // A stored start time later than handler entry is a delayed start, so the end
                    // time counts from it. Otherwise the end time counts from now.
                    if (m_objSmartReader.m_SRStartTime.Ticks > tim1.Ticks)
                        Sel.Data =
                            m_objSmartReader.m_SRStartTime.AddSeconds(lngAdjustableSeconds).ToString();
                    else Sel.Data =
                        DateTime.Now.AddSeconds(lngAdjustableSeconds).ToString();

                    #endregion

                    #region -- Calculate and report logger capacity --

                    // The interval is applied again before reading SampleRate. The capacity text
                    // comes from GetLoggerCapacity for that rate.
                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    strCapacity = GetLoggerCapacity((long) m_objSmartReader.SampleRate);
                    // Row 1, columns 1 to 5, holds the capacity banner.
                    Sel = SmartReaderGrid.GetCellRange(0x1, 0x1, 0x1, 0x5);
                    Sel.Style = Custom_Style1;
                    // The localised "LoggerCapacity" label with the capacity text appended.
                    Sel.Data = ($"{SRLogger.RM.GetString("LoggerCapacity", SRLogger.CI)}{strCapacity}");

                    #endregion
                }
                // Channel 2's checkbox at row 10. It follows the same flow as channel 1, using
                // Channels[1]. Here the confirmation is asked only when
                // Channels[2].CompensateChannel is greater than zero.
                if (e.Row == 0xA && e.Col == 0x0)
                {
                    // Chn2
                    m_objSmartReader.IsDirty = true;
                    if (SmartReaderGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked)
                    {
                        m_objSmartReader.Channels[1].IsActive = true;
                        m_objSmartReader.NoActive += 1;
                    }
                    else if (SmartReaderGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Unchecked)
                    {
                        // CompensateChannel information is a base 1 value instead of being a base 0 value.

                        if (m_objSmartReader.Channels[2].CompensateChannel > 0)
                        {
                            // Confirms turning off channel 2 while channel 3 has a compensation
                            // link.
                            if (MessageBox.Show(SRLogger.RM.GetString("DisableTempCompChannel", SRLogger.CI), "SmartReader",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                m_objSmartReader.Channels[1].IsActive = false;
                                m_objSmartReader.NoActive -= 1;
                            }
                            else
                            {
                                // No keeps channel 2 active and re-ticks its box.
                                m_objSmartReader.Channels[1].IsActive = true;
                                SmartReaderGrid.SetCellCheck(e.Row, e.Col, CheckEnum.Checked);
                            }
                        }
                        else
                        {
                            m_objSmartReader.Channels[1].IsActive = false;
                            m_objSmartReader.NoActive -= 1;
                        }
                    }

                    #region -- Adjust performance parameter  Samples --

                    // Recomputes the interval, end time and capacity with the new count, exactly
                    // as for channel 1.
                    iNoActive = m_objSmartReader.NoActive;
                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    lngPeriod = m_objSmartReader.Period*m_objSmartReader.Interval*m_objSmartReader.Increment;
                    if (iNoActive > 0)
                        lngAdjustableSeconds = (32767/iNoActive) * lngPeriod;
                    else lngAdjustableSeconds = 0;

                    Sel = SmartReaderGrid.GetCellRange(0x5, 0x3, 0x5, 0x3);
                    Sel.Style = Custom_Style2;
                    if (m_objSmartReader.m_SRStartTime.Ticks > tim1.Ticks)
                        Sel.Data =
                            m_objSmartReader.m_SRStartTime.AddSeconds(lngAdjustableSeconds).ToString();
                    else Sel.Data =
                        DateTime.Now.AddSeconds(lngAdjustableSeconds).ToString();

                    #endregion

                    #region -- Calculate and report logger capacity --

                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    strCapacity = GetLoggerCapacity((long) m_objSmartReader.SampleRate);
                    Sel = SmartReaderGrid.GetCellRange(0x1, 0x1, 0x1, 0x5);
                    Sel.Style = Custom_Style1;
                    Sel.Data = ($"{SRLogger.RM.GetString("LoggerCapacity", SRLogger.CI)}{strCapacity}");

                    #endregion
                }
                // Channel 3's checkbox at row 14. It drives Channels[2] and asks for confirmation
                // when Channels[3].CompensateChannel is greater than zero.
                if (e.Row == 0xE && e.Col == 0x0)
                {
                    // Chn3
                    m_objSmartReader.IsDirty = true;
                    if (SmartReaderGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked)
                    {
                        m_objSmartReader.Channels[2].IsActive = true;
                        m_objSmartReader.NoActive += 1;
                    }
                    else if (SmartReaderGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Unchecked)
                    {
                        // CompensateChannel information is a base 1 value instead of being a base 0 value.

                        if (m_objSmartReader.Channels[3].CompensateChannel > 0)
                        {
                            // Confirmation before turning off channel 3.
                            if (MessageBox.Show(SRLogger.RM.GetString("DisableTempCompChannel", SRLogger.CI), "SmartReader",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                m_objSmartReader.Channels[2].IsActive = false;
                                m_objSmartReader.NoActive -= 1;
                            }
                            else
                            {
                                m_objSmartReader.Channels[2].IsActive = true;
                                SmartReaderGrid.SetCellCheck(e.Row, e.Col, CheckEnum.Checked);
                            }
                        }
                        else
                        {
                            m_objSmartReader.Channels[2].IsActive = false;
                            m_objSmartReader.NoActive -= 1;
                        }
                    }

                    #region -- Adjust performance parameter  Samples --

                    // End-time and capacity refresh after the channel 3 toggle.
                    iNoActive = m_objSmartReader.NoActive;
                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    lngPeriod = m_objSmartReader.Period*m_objSmartReader.Interval*m_objSmartReader.Increment;
                    if (iNoActive > 0)
                        lngAdjustableSeconds = (32767/iNoActive) * lngPeriod;
                    else lngAdjustableSeconds = 0;

                    Sel = SmartReaderGrid.GetCellRange(0x5, 0x3, 0x5, 0x3);
                    Sel.Style = Custom_Style2;
                    if (m_objSmartReader.m_SRStartTime.Ticks > tim1.Ticks)
                        Sel.Data =
                            m_objSmartReader.m_SRStartTime.AddSeconds(lngAdjustableSeconds).ToString();
                    else Sel.Data =
                        DateTime.Now.AddSeconds(lngAdjustableSeconds).ToString();

                    #endregion

                    #region -- Calculate and report logger capacity --

                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    strCapacity = GetLoggerCapacity((long) m_objSmartReader.SampleRate);
                    Sel = SmartReaderGrid.GetCellRange(0x1, 0x1, 0x1, 0x5);
                    Sel.Style = Custom_Style1;
                    Sel.Data = ($"{SRLogger.RM.GetString("LoggerCapacity", SRLogger.CI)}{strCapacity}");

                    #endregion
                }
                // Channel 4's checkbox at row 18. It drives Channels[3], with the confirmation
                // keyed on Channels[4].CompensateChannel.
                if (e.Row == 0x12 && e.Col == 0x0)
                {
                    // Chn4
                    m_objSmartReader.IsDirty = true;
                    if (SmartReaderGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked)
                    {
                        m_objSmartReader.Channels[3].IsActive = true;
                        m_objSmartReader.NoActive += 1;
                    }
                    else if (SmartReaderGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Unchecked)
                    {
                        // CompensateChannel information is a base 1 value instead of being a base 0 value.

                        if (m_objSmartReader.Channels[4].CompensateChannel > 0)
                        {
                            // Confirmation before turning off channel 4.
                            if (MessageBox.Show(SRLogger.RM.GetString("DisableTempCompChannel", SRLogger.CI), "SmartReader",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                m_objSmartReader.Channels[3].IsActive = false;
                                m_objSmartReader.NoActive -= 1;
                            }
                            else
                            {
                                m_objSmartReader.Channels[3].IsActive = true;
                                SmartReaderGrid.SetCellCheck(e.Row, e.Col, CheckEnum.Checked);
                            }
                        }
                        else
                        {
                            m_objSmartReader.Channels[3].IsActive = false;
                            m_objSmartReader.NoActive -= 1;
                        }
                    }
                    #region -- Adjust performance parameter  Samples --

                    // End-time and capacity refresh after the channel 4 toggle.
                    iNoActive = m_objSmartReader.NoActive;
                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    lngPeriod = m_objSmartReader.Period*m_objSmartReader.Interval*m_objSmartReader.Increment;
                    if (iNoActive > 0)
                        lngAdjustableSeconds = (32767/iNoActive) * lngPeriod;
                    else lngAdjustableSeconds = 0;

                    Sel = SmartReaderGrid.GetCellRange(0x5, 0x3, 0x5, 0x3);
                    Sel.Style = Custom_Style2;
                    if (m_objSmartReader.m_SRStartTime.Ticks > tim1.Ticks)
                        Sel.Data =
                            m_objSmartReader.m_SRStartTime.AddSeconds(lngAdjustableSeconds).ToString();
                    else Sel.Data =
                        DateTime.Now.AddSeconds(lngAdjustableSeconds).ToString();

                    #endregion

                    #region -- Calculate and report logger capacity --

                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    strCapacity = GetLoggerCapacity((long) m_objSmartReader.SampleRate);
                    Sel = SmartReaderGrid.GetCellRange(0x1, 0x1, 0x1, 0x5);
                    Sel.Style = Custom_Style1;
                    Sel.Data = ($"{SRLogger.RM.GetString("LoggerCapacity", SRLogger.CI)}{strCapacity}");

                    #endregion
                }
                // Channel 5's checkbox at row 22. It drives Channels[4], with the confirmation
                // keyed on Channels[5].CompensateChannel.
                if (e.Row == 0x16 && e.Col == 0x0)
                {
                    // Chn5
                    m_objSmartReader.IsDirty = true;
                    if (SmartReaderGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked)
                    {
                        m_objSmartReader.Channels[4].IsActive = true;
                        m_objSmartReader.NoActive += 1;
                    }
                    else if (SmartReaderGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Unchecked)
                    {
                        // CompensateChannel information is a base 1 value instead of being a base 0 value.

                        if (m_objSmartReader.Channels[5].CompensateChannel > 0)
                        {
                            // Confirmation before turning off channel 5.
                            if (MessageBox.Show(SRLogger.RM.GetString("DisableTempCompChannel", SRLogger.CI), "SmartReader",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                m_objSmartReader.Channels[4].IsActive = false;
                                m_objSmartReader.NoActive -= 1;
                            }
                            else
                            {
                                m_objSmartReader.Channels[4].IsActive = true;
                                SmartReaderGrid.SetCellCheck(e.Row, e.Col, CheckEnum.Checked);
                            }
                        }
                        else
                        {
                            m_objSmartReader.Channels[4].IsActive = false;
                            m_objSmartReader.NoActive -= 1;
                        }
                    }

                    #region -- Adjust performance parameter  Samples --

                    // End-time and capacity refresh after the channel 5 toggle.
                    iNoActive = m_objSmartReader.NoActive;
                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    lngPeriod = m_objSmartReader.Period*m_objSmartReader.Interval*m_objSmartReader.Increment;
                    if (iNoActive > 0)
                        lngAdjustableSeconds = (32767/iNoActive) * lngPeriod;
                    else lngAdjustableSeconds = 0;

                    Sel = SmartReaderGrid.GetCellRange(0x5, 0x3, 0x5, 0x3);
                    Sel.Style = Custom_Style2;
                    if (m_objSmartReader.m_SRStartTime.Ticks > tim1.Ticks)
                        Sel.Data =
                            m_objSmartReader.m_SRStartTime.AddSeconds(lngAdjustableSeconds).ToString();
                    else Sel.Data =
                        DateTime.Now.AddSeconds(lngAdjustableSeconds).ToString();

                    #endregion

                    #region -- Calculate and report logger capacity --

                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    strCapacity = GetLoggerCapacity((long) m_objSmartReader.SampleRate);
                    Sel = SmartReaderGrid.GetCellRange(0x1, 0x1, 0x1, 0x5);
                    Sel.Style = Custom_Style1;
                    Sel.Data = ($"{SRLogger.RM.GetString("LoggerCapacity", SRLogger.CI)}{strCapacity}");

                    #endregion
                }
                // Channel 6's checkbox at row 26. It drives Channels[5], with the confirmation
                // keyed on Channels[6].CompensateChannel.
                if (e.Row == 0x1A && e.Col == 0x0)
                {
                    // Chn6
                    m_objSmartReader.IsDirty = true;
                    if (SmartReaderGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked)
                    {
                        m_objSmartReader.Channels[5].IsActive = true;
                        m_objSmartReader.NoActive += 1;
                    }
                    else if (SmartReaderGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Unchecked)
                    {
                        // CompensateChannel information is a base 1 value instead of being a base 0 value.

                        if (m_objSmartReader.Channels[6].CompensateChannel > 0)
                        {
                            // Confirmation before turning off channel 6.
                            if (MessageBox.Show(SRLogger.RM.GetString("DisableTempCompChannel", SRLogger.CI), "SmartReader",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                m_objSmartReader.Channels[5].IsActive = false;
                                m_objSmartReader.NoActive -= 1;
                            }
                            else
                            {
                                m_objSmartReader.Channels[5].IsActive = true;
                                SmartReaderGrid.SetCellCheck(e.Row, e.Col, CheckEnum.Checked);
                            }
                        }
                        else
                        {
                            m_objSmartReader.Channels[5].IsActive = false;
                            m_objSmartReader.NoActive -= 1;
                        }
                    }

                    #region -- Adjust performance parameter  Samples --

                    // End-time and capacity refresh after the channel 6 toggle.
                    iNoActive = m_objSmartReader.NoActive;
                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    lngPeriod = m_objSmartReader.Period*m_objSmartReader.Interval*m_objSmartReader.Increment;
                    if (iNoActive > 0)
                        lngAdjustableSeconds = (32767/iNoActive) * lngPeriod;
                    else lngAdjustableSeconds = 0;

                    Sel = SmartReaderGrid.GetCellRange(0x5, 0x3, 0x5, 0x3);
                    Sel.Style = Custom_Style2;
                    if (m_objSmartReader.m_SRStartTime.Ticks > tim1.Ticks)
                        Sel.Data =
                            m_objSmartReader.m_SRStartTime.AddSeconds(lngAdjustableSeconds).ToString();
                    else Sel.Data =
                        DateTime.Now.AddSeconds(lngAdjustableSeconds).ToString();

                    #endregion

                    #region -- Calculate and report logger capacity --

                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    strCapacity = GetLoggerCapacity((long) m_objSmartReader.SampleRate);
                    Sel = SmartReaderGrid.GetCellRange(0x1, 0x1, 0x1, 0x5);
                    Sel.Style = Custom_Style1;
                    Sel.Data = ($"{SRLogger.RM.GetString("LoggerCapacity", SRLogger.CI)}{strCapacity}");

                    #endregion
                }
                // Channel 7's checkbox at row 30. It drives Channels[6], with the confirmation
                // keyed on Channels[7].CompensateChannel.
                if (e.Row == 0x1E && e.Col == 0x0)
                {
                    // Chn7
                    m_objSmartReader.IsDirty = true;
                    if (SmartReaderGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked)
                    {
                        m_objSmartReader.Channels[6].IsActive = true;
                        m_objSmartReader.NoActive += 1;
                    }
                    else if (SmartReaderGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Unchecked)
                    {
                        // CompensateChannel information is a base 1 value instead of being a base 0 value.

                        if (m_objSmartReader.Channels[7].CompensateChannel > 0)
                        {
                            // Confirmation before turning off channel 7.
                            if (MessageBox.Show(SRLogger.RM.GetString("DisableTempCompChannel", SRLogger.CI), "SmartReader",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                m_objSmartReader.Channels[6].IsActive = false;
                                m_objSmartReader.NoActive -= 1;
                            }
                            else
                            {
                                m_objSmartReader.Channels[6].IsActive = true;
                                SmartReaderGrid.SetCellCheck(e.Row, e.Col, CheckEnum.Checked);
                            }
                        }
                        else
                        {
                            m_objSmartReader.Channels[6].IsActive = false;
                            m_objSmartReader.NoActive -= 1;
                        }
                    }

                    #region -- Adjust performance parameter  Samples --

                    // End-time and capacity refresh after the channel 7 toggle.
                    iNoActive = m_objSmartReader.NoActive;
                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    lngPeriod = m_objSmartReader.Period*m_objSmartReader.Interval*m_objSmartReader.Increment;
                    if (iNoActive > 0)
                        lngAdjustableSeconds = (32767/iNoActive) * lngPeriod;
                    else lngAdjustableSeconds = 0;

                    Sel = SmartReaderGrid.GetCellRange(0x5, 0x3, 0x5, 0x3);
                    Sel.Style = Custom_Style2;
                    if (m_objSmartReader.m_SRStartTime.Ticks > tim1.Ticks)
                        Sel.Data =
                            m_objSmartReader.m_SRStartTime.AddSeconds(lngAdjustableSeconds).ToString();
                    else Sel.Data =
                        DateTime.Now.AddSeconds(lngAdjustableSeconds).ToString();

                    #endregion

                    #region -- Calculate and report logger capacity --

                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    strCapacity = GetLoggerCapacity((long) m_objSmartReader.SampleRate);
                    Sel = SmartReaderGrid.GetCellRange(0x1, 0x1, 0x1, 0x5);
                    Sel.Style = Custom_Style1;
                    Sel.Data = ($"{SRLogger.RM.GetString("LoggerCapacity", SRLogger.CI)}{strCapacity}");

                    #endregion
                }
                // Channel 8's checkbox at row 34. It has no following channel to check, so there
                // is no confirmation.
                if (e.Row == 0x22 && e.Col == 0x0)
                {
                    // Chn8
                    m_objSmartReader.IsDirty = true;
                    if (SmartReaderGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked)
                    {
                        m_objSmartReader.Channels[7].IsActive = true;
                        m_objSmartReader.NoActive += 1;
                    }
                    else
                    {
                        // Any state other than Checked turns channel 8 off and takes one from the
                        // count.
                        m_objSmartReader.Channels[7].IsActive = false;
                        m_objSmartReader.NoActive -= 1;
                    }
                    #region -- Adjust performance parameter  Samples --

                    // End-time and capacity refresh after the channel 8 toggle.
                    iNoActive = m_objSmartReader.NoActive;
                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    lngPeriod = m_objSmartReader.Period*m_objSmartReader.Interval*m_objSmartReader.Increment;
                    if (iNoActive > 0)
                        lngAdjustableSeconds = (32767/iNoActive) * lngPeriod;
                    else lngAdjustableSeconds = 0;

                    Sel = SmartReaderGrid.GetCellRange(0x5, 0x3, 0x5, 0x3);
                    Sel.Style = Custom_Style2;
                    if (m_objSmartReader.m_SRStartTime.Ticks > tim1.Ticks)
                        Sel.Data =
                            m_objSmartReader.m_SRStartTime.AddSeconds(lngAdjustableSeconds).ToString();
                    else Sel.Data =
                        DateTime.Now.AddSeconds(lngAdjustableSeconds).ToString();

                    #endregion

                    #region -- Calculate and report logger capacity --

                    lngTimeMultiplier = SetIntervalTime();
                    setInterval(lngTimeMultiplier);
                    strCapacity = GetLoggerCapacity((long) m_objSmartReader.SampleRate);
                    Sel = SmartReaderGrid.GetCellRange(0x1, 0x1, 0x1, 0x5);
                    Sel.Style = Custom_Style1;
                    Sel.Data = ($"{SRLogger.RM.GetString("LoggerCapacity", SRLogger.CI)}{strCapacity}");

                    #endregion
                }

                #endregion

                #region -- Equation --

                // Rows 7, 11, 15 and so on up to 35 (7+4k) hold each channel's equation in column
                // 3 and its description in column 1. In both columns the channel index is taken
                // from ClickItem, not from e.Row.
                if ((e.Row == 0x7) || (e.Row == 0xB) || (e.Row == 0xF) || (e.Row == 0x13) || (e.Row == 0x17) ||
                    (e.Row == 0x1B) || (e.Row == 0x1F) || (e.Row == 0x23))
                {
                    if (e.Col == 0x3)
                    {
                        m_objSmartReader.IsDirty = true;
                        // The typed or chosen equation text, trimmed before lookup.
                        strData = (SmartReaderGrid[e.Row, e.Col]).ToString().Trim();
                        // Maps the description to an equation number for the clicked channel. A
                        // negative result means no match and leads to the restore branch.
                        intCnt = m_objSmartReader.GetEquationNumberFromDesc(ClickItem, strData);

                        if (intCnt >= 0)
                        {
                            // The trimmed text is written back so that stray spaces do not stay in
                            // the cell.
                            SmartReaderGrid[e.Row, e.Col] = strData;
                            // The old equation is captured here, before the assignment below
                            // overwrites it. Moving this after the assignment would record the new
                            // value as the old one.
                            var tmpLoggerEqChanged = new LoggerEquationChangedArgs
                            {
                                Channel = ClickItem,
                                OldEquation = m_objSmartReader.Channels[ClickItem].Equation,
                                LoggerName = m_objSmartReader.LoggerName
                            };
                            // Equation is stored as a byte, so the index is narrowed.
                            m_objSmartReader.Channels[ClickItem].Equation = (byte) intCnt;
                            // NewEquation is read back from the channel after the change.
                            tmpLoggerEqChanged.NewEquation = m_objSmartReader.Channels[ClickItem].Equation;
                            var tmpXML = "";
                            // MakeXML fills tmpXML through the ref parameter. The text it produces
                            // becomes the status payload.
                            m_objSmartReader.MakeXML(ref tmpXML);

                            var LoggerUpEvent = new LoggerStatusUpdatedArgs
                            {
                                LoggerName = m_objSmartReader.LoggerName,
                                StatusXML = tmpXML
                            };
                            // Raises the status update with the logger name and the fresh XML.
                            m_objSmartReader.StatusUpdated(LoggerUpEvent);
                        }
                        else
                        {
                            // When there is no match, the numeric Equation of the channel for this
                            // row is written back, and only if that channel's flag bit is set. For
                            // example, row 15 (0xF) restores Channels[2] when flag position 2 is
                            // "1".
                            if ((strFlag.Substring(0x0, 0x1) == "1") && (e.Row == 0x7)) // state 1 = chn1, etc..
                                SmartReaderGrid[e.Row, e.Col] = m_objSmartReader.Channels[0].Equation;
                            if ((strFlag.Substring(0x1, 0x1) == "1") && (e.Row == 0xB))
                                SmartReaderGrid[e.Row, e.Col] = m_objSmartReader.Channels[1].Equation;
                            if ((strFlag.Substring(0x2, 0x1) == "1") && (e.Row == 0xF))
                                SmartReaderGrid[e.Row, e.Col] = m_objSmartReader.Channels[2].Equation;
                            if ((strFlag.Substring(0x3, 0x1) == "1") && (e.Row == 0x13))
                                SmartReaderGrid[e.Row, e.Col] = m_objSmartReader.Channels[3].Equation;
                            if ((strFlag.Substring(0x4, 0x1) == "1") && (e.Row == 0x17))
                                SmartReaderGrid[e.Row, e.Col] = m_objSmartReader.Channels[4].Equation;
                            if ((strFlag.Substring(0x5, 0x1) == "1") && (e.Row == 0x1B))
                                SmartReaderGrid[e.Row, e.Col] = m_objSmartReader.Channels[5].Equation;
                            if ((strFlag.Substring(0x6, 0x1) == "1") && (e.Row == 0x1F))
                                SmartReaderGrid[e.Row, e.Col] = m_objSmartReader.Channels[6].Equation;
                            if ((strFlag.Substring(0x7, 0x1) == "1") && (e.Row == 0x23))
                                SmartReaderGrid[e.Row, e.Col] = m_objSmartReader.Channels[7].Equation;
                        }
                    }
                    else if (e.Col == 0x1)
                    {
                        m_objSmartReader.IsDirty = true;
                        // Column 1 on an equation row is the channel description.
                        strData = (SmartReaderGrid[e.Row, e.Col]).ToString();
                        // Text of two or more characters is accepted. An empty or one-character
                        // entry reverts to the cached description for the clicked channel.
                        if (strData.Length > 0x1)
                        {
                            // The local strDescription cache and the model are updated together,
                            // so the revert branch has the last accepted text.
                            strDescription[ClickItem] = strData;
                            m_objSmartReader.Channels[ClickItem].Description = strData;
                            SmartReaderGrid[e.Row, e.Col] = m_objSmartReader.Channels[ClickItem].Description;
                        }
                        else SmartReaderGrid[e.Row, e.Col] = strDescription[ClickItem];
                    }
                }

                #endregion

                #region -- Fill and stop / till end of memory --

                else if (e.Row == 0x5)
                {
                    if (e.Col == 0x1)
                    {
                        m_objSmartReader.IsDirty = true;
                        strStatus = SRLogger.RM.GetString("SWF", SRLogger.CI);
                        // Row 5, column 1 is the memory-full behaviour. It is matched against the
                        // localised "SWF" string: a match sets FillAndStop to 1 and anything else
                        // sets it to 0.
                        if (SmartReaderGrid[e.Row, e.Col].ToString() == strStatus) m_objSmartReader.FillAndStop = 1;
                        else m_objSmartReader.FillAndStop = 0;
                    }
                    else if (e.Col == 0x2)
                    {
                        m_objSmartReader.IsDirty = true;
                        // Row 5, column 2 sets the start time. tim1 is reset to now so the delay
                        // span below is measured from this moment.
                        tim1 = DateTime.Now;
                        lngPeriod = m_objSmartReader.Period*m_objSmartReader.Interval*m_objSmartReader.Increment;
                        // With no active channels recorded on entry, the handler leaves here,
                        // before the dialog opens and without calling GetSmartReaderGridValues.
                        if (iNoActive == 0) return;
                        // Memory span in seconds, computed the same way as in the checkbox
                        // branches, from the count snapshot taken on entry.
                        lngAdjustableSeconds = (32767/iNoActive) * lngPeriod;

                        Sel = SmartReaderGrid.GetCellRange(0x5, 0x2, 0x5, 0x2);
                        // Modal dialog. Execution resumes only after the user closes it, and
                        // GetNewDate then holds the chosen date.
                        tim.ShowDialog();

                        // A zero date or one already in the past means an immediate start. The
                        // start and present times are set to now and the delay flag is cleared.
                        if ((tim.GetNewDate.Ticks == 0) | (tim.GetNewDate.Ticks < DateTime.Now.Ticks))
                        {
                            Sel.Data = DateTime.Now.ToString();
                            Sel.Style = Custom_Style7;
                            m_objSmartReader.m_SRStartTime = DateTime.Now;
                            m_objSmartReader.m_PresentTIme = m_objSmartReader.m_SRStartTime;
                            m_objSmartReader.blnDelayFlag = false;
                        }
                        else
                        {
                            // A future date becomes both the start time and TimeDelayStart, and
                            // the delay flag is set.
                            m_objSmartReader.m_SRStartTime = m_objSmartReader.TimeDelayStart = tim.GetNewDate;
                            var CurrDate = tim.GetNewDate;
                            m_objSmartReader.m_PresentTIme = DateTime.Now;
                            // TSpan is the wait from dialog entry to the chosen start. For
                            // example, choosing a time 2 hours ahead gives 02:00:00.
                            m_objSmartReader.TSpan = CurrDate.Subtract(tim1);
                            Sel.Data = m_objSmartReader.TimeDelayStart.ToString();
                            Sel.Style = Custom_Style7;
                            m_objSmartReader.blnDelayFlag = true;
                        }

                        Sel = SmartReaderGrid.GetCellRange(0x5, 0x3, 0x5, 0x3);
                        Sel.Style = Custom_Style2;
                        // The end-time cell gets start + span seconds. Here it is assigned as a
                        // DateTime value, whereas the other branches write a string.
                        Sel.Data =
                            m_objSmartReader.m_SRStartTime.AddSeconds(lngAdjustableSeconds);
                    }
                }

                #endregion

                #region -- Sample Rate option --

                else if (e.Row == 0x3)
                {
                    // Row 3 edits the sample interval in columns 1 to 4 (days, hours, minutes,
                    // seconds), and column 5 holds the capacity option.
                    var CalenderDatTime = tim.GetNewDate;
                    lngTimeMultiplier = 0;
                    // Reset for this branch. Each case below overwrites it when there is at least
                    // one active channel.
                    lngAdjustableSeconds = 32767;
                    switch (e.Col)
                    {
                        case 1: // Days
                            m_objSmartReader.IsDirty = true;
                            strData = (SmartReaderGrid[e.Row, e.Col]).ToString();
                            if (strData.Length > 0x0)
                            {
                                // A days value of "5" forces hours, minutes and seconds to "0".
                                if (strData == "5")
                                {
                                    for (intCnt = 0x2; intCnt <= 0x4; intCnt++)
                                        SmartReaderGrid[0x3, intCnt] = "0";
                                }

                                #region -- In case 0000 happens --

                                // All four fields at "0" would mean a zero interval, so seconds is
                                // set to "8". The single & evaluates every ToString, so each of
                                // the four cells must be non-null.
                                if ((SmartReaderGrid[0x3, 1].ToString() == "0") &
                                    (SmartReaderGrid[0x3, 2].ToString() == "0") &
                                    (SmartReaderGrid[0x3, 3].ToString() == "0") &
                                    (SmartReaderGrid[0x3, 4].ToString() == "0")) SmartReaderGrid[0x3, 4] = "8";

                                #endregion

                                // The interval is applied only when the entry was not empty. A
                                // blank entry instead puts back the stored m_strDays text.
                                lngTimeMultiplier = SetIntervalTime();
                                setInterval(lngTimeMultiplier);
                            }
                            else SmartReaderGrid[0x3, 1] = m_objSmartReader.m_strDays;

                            // Capacity here is computed from the period product, while the hours
                            // case below uses SampleRate and the minutes and seconds cases use the
                            // multiplier.
                            lngPeriod = m_objSmartReader.Period*m_objSmartReader.Interval*m_objSmartReader.Increment;
                            strCapacity = GetLoggerCapacity(lngPeriod);

                            // The rule that 5 days clears the smaller units is applied again on
                            // the cell's current text, which covers the case where the fallback
                            // restored "5".
                            if (SmartReaderGrid[0x3, 1].ToString() == "5")
                            {
                                for (intCnt = 0x2; intCnt <= 0x4; intCnt++)
                                    SmartReaderGrid[0x3, intCnt] = "0";
                            }

                            // With days, hours and minutes all "0", seconds below 8 are raised to
                            // 8. For example, "3" becomes "8", while "20" is kept and written back
                            // as the number 20. Non-numeric text makes Convert.ToInt32 throw, and
                            // the catch handles it.
                            if (SmartReaderGrid[0x3, 1].ToString() == "0")
                            {
                                strNumber = (SmartReaderGrid[0x3, 4]).ToString();
                                intCnt = Convert.ToInt32(strNumber);

                                if ((SmartReaderGrid[0x3, 2].ToString() == "0") &
                                    (SmartReaderGrid[0x3, 3].ToString() == "0"))
                                {
                                    if (intCnt > 8) SmartReaderGrid[0x3, 4] = intCnt;
                                    else SmartReaderGrid[0x3, 4] = "8";
                                }
                            }

                            Sel = SmartReaderGrid.GetCellRange(0x1, 0x1, 0x1, 0x5);
                            Sel.Style = Custom_Style1;
                            Sel.Data = ($"{SRLogger.RM.GetString("LoggerCapacity", SRLogger.CI)}{strCapacity}");
                            Sel = SmartReaderGrid.GetCellRange(0x5, 0x3, 0x5, 0x3);
                            Sel.Style = Custom_Style2;
                            // Uses the entry snapshot of the active count. With none active, the
                            // end-time cell just copies the start cell (5,2).
                            if (iNoActive > 0)
                            {
                                lngAdjustableSeconds = (32767/iNoActive) * lngPeriod;
                                if (m_objSmartReader.m_SRStartTime.Ticks > tim1.Ticks)
                                    Sel.Data =
                                        m_objSmartReader.m_SRStartTime.AddSeconds(lngAdjustableSeconds)
                                            .ToString();
                                else Sel.Data =
                                    DateTime.Now.AddSeconds(lngAdjustableSeconds).ToString();
                            }
                            else Sel.Data = (SmartReaderGrid[0x5, 0x2]).ToString();
                            break;

                        // Hours column. It applies the same all-zero guard and 5-day clearing as
                        // the days case, then the 8-second minimum when hours is "0".
                        case 2: // Hours
                            m_objSmartReader.IsDirty = true;
                            strData = (SmartReaderGrid[e.Row, e.Col]).ToString();
                            if (strData.Length > 0x0)
                            {
                                #region -- In case 0000 happens --

                                if ((SmartReaderGrid[0x3, 1].ToString() == "0") &
                                    (SmartReaderGrid[0x3, 2].ToString() == "0") &
                                    (SmartReaderGrid[0x3, 3].ToString() == "0") &
                                    (SmartReaderGrid[0x3, 4].ToString() == "0")) SmartReaderGrid[0x3, 4] = "8";

                                #endregion

                                if (SmartReaderGrid[0x3, 1].ToString() == "5")
                                {
                                    SmartReaderGrid[0x3, 2] = "0";
                                    SmartReaderGrid[0x3, 3] = "0";
                                    SmartReaderGrid[0x3, 4] = "0";
                                }

                                // The 8-second minimum applies when hours, days and minutes are
                                // all "0". For example, hours 0, minutes 0 and seconds 5 yields
                                // seconds "8".
                                if (SmartReaderGrid[0x3, 2].ToString() == "0")
                                {
                                    strNumber = (SmartReaderGrid[0x3, 4]).ToString();
                                    intCnt = Convert.ToInt32(strNumber);

                                    if ((SmartReaderGrid[0x3, 1].ToString() == "0") &
                                        (SmartReaderGrid[0x3, 3].ToString() == "0"))
                                    {
                                        if (intCnt > 8) SmartReaderGrid[0x3, 4] = intCnt;
                                        else SmartReaderGrid[0x3, 4] = "8";
                                    }
                                }

                                // Applied only for a non-empty entry. A blank entry restores
                                // m_strHours, and lngTimeMultiplier stays at the 0 set above.
                                lngTimeMultiplier = SetIntervalTime();
                                setInterval(lngTimeMultiplier);
                            }
                            else SmartReaderGrid[0x3, 2] = m_objSmartReader.m_strHours;

                            // Capacity comes from SampleRate after setInterval has run.
                            strCapacity = GetLoggerCapacity((long) m_objSmartReader.SampleRate);
                            Sel = SmartReaderGrid.GetCellRange(0x1, 0x1, 0x1, 0x5);
                            Sel.Style = Custom_Style1;
                            Sel.Data = ($"{SRLogger.RM.GetString("LoggerCapacity", SRLogger.CI)}{strCapacity}");
                            Sel = SmartReaderGrid.GetCellRange(0x5, 0x3, 0x5, 0x3);
                            Sel.Style = Custom_Style2;
                            if (iNoActive > 0)
                            {
                                // The end-time span here multiplies by lngTimeMultiplier rather
                                // than by the period product. For example, 2 active channels and a
                                // multiplier of 600 give 16383*600 = 9829800 seconds.
                                lngAdjustableSeconds = (32767/iNoActive) * lngTimeMultiplier;
                                if (m_objSmartReader.m_SRStartTime.Ticks > tim1.Ticks)
                                    Sel.Data =
                                        m_objSmartReader.m_SRStartTime.AddSeconds(lngAdjustableSeconds)
                                            .ToString();
                                else Sel.Data =
                                    DateTime.Now.AddSeconds(lngAdjustableSeconds).ToString();
                            }
                            else Sel.Data = (SmartReaderGrid[0x5, 0x2]).ToString();
                            break;

                        // Minutes column. It has the same zero guard, 5-day clearing and 8-second
                        // minimum, checked when minutes is "0".
                        case 3: // Minutes
                            m_objSmartReader.IsDirty = true;
                            strData = (SmartReaderGrid[e.Row, e.Col]).ToString();
                            if (strData.Length > 0x0)
                            {
                                #region -- In case 0000 happens --

                                if ((SmartReaderGrid[0x3, 1].ToString() == "0") &
                                    (SmartReaderGrid[0x3, 2].ToString() == "0") &
                                    (SmartReaderGrid[0x3, 3].ToString() == "0") &
                                    (SmartReaderGrid[0x3, 4].ToString() == "0")) SmartReaderGrid[0x3, 4] = "8";

                                #endregion

                                if (SmartReaderGrid[0x3, 1].ToString() == "5")
                                {
                                    SmartReaderGrid[0x3, 2] = "0";
                                    SmartReaderGrid[0x3, 3] = "0";
                                    SmartReaderGrid[0x3, 4] = "0";
                                }

                                if (SmartReaderGrid[0x3, 3].ToString() == "0")
                                {
                                    strNumber = (SmartReaderGrid[0x3, 4]).ToString();
                                    intCnt = Convert.ToInt32(strNumber);

                                    if ((SmartReaderGrid[0x3, 1].ToString() == "0") &
                                        (SmartReaderGrid[0x3, 2].ToString() == "0"))
                                    {
                                        if (intCnt > 8) SmartReaderGrid[0x3, 4] = intCnt;
                                        else SmartReaderGrid[0x3, 4] = "8";
                                    }
                                }


                                // On loggers where IsLoggerPre20K is true, a minutes entry of "34"
                                // forces seconds to "0".
                                if (m_objSmartReader.IsLoggerPre20K() && strData == "34")

                                    SmartReaderGrid[0x3, 4] = "0";

                                // A blank entry skips this call and restores m_strMins, which
                                // leaves the multiplier at 0.
                                lngTimeMultiplier = SetIntervalTime();
                                setInterval(lngTimeMultiplier);
                            }
                            else SmartReaderGrid[0x3, 3] = m_objSmartReader.m_strMins;

                            // Capacity is taken from the multiplier just returned by
                            // SetIntervalTime.
                            strCapacity = GetLoggerCapacity(lngTimeMultiplier);
                            Sel = SmartReaderGrid.GetCellRange(0x1, 0x1, 0x1, 0x5);
                            Sel.Style = Custom_Style1;
                            Sel.Data = ($"{SRLogger.RM.GetString("LoggerCapacity", SRLogger.CI)}{strCapacity}");
                            Sel = SmartReaderGrid.GetCellRange(0x5, 0x3, 0x5, 0x3);
                            Sel.Style = Custom_Style2;
                            if (iNoActive > 0)
                            {
                                // The end-time span uses the multiplier. For example, 4 active
                                // channels and a multiplier of 60 give 8191*60 = 491460 seconds.
                                lngAdjustableSeconds = (32767/iNoActive) * lngTimeMultiplier;
                                if (m_objSmartReader.m_SRStartTime.Ticks > tim1.Ticks)
                                    Sel.Data =
                                        m_objSmartReader.m_SRStartTime.AddSeconds(lngAdjustableSeconds)
                                            .ToString();
                                else Sel.Data =
                                    DateTime.Now.AddSeconds(lngAdjustableSeconds).ToString();
                            }
                            else Sel.Data = (SmartReaderGrid[0x5, 0x2]).ToString();
                            break;

                        // Seconds column. It keeps the same zero guard, with one difference:
                        // seconds "4" is also raised to "8" when days, hours and minutes are all
                        // "0".
                        case 4: // Seconds

                            m_objSmartReader.IsDirty = true;
                            strData = (SmartReaderGrid[e.Row, e.Col]).ToString();
                            if (strData.Length > 0x0)
                            {
                                #region -- In case 0000 happens --

                                if ((SmartReaderGrid[0x3, 1].ToString() == "0") &
                                    (SmartReaderGrid[0x3, 2].ToString() == "0") &
                                    (SmartReaderGrid[0x3, 3].ToString() == "0") &
                                    ((SmartReaderGrid[0x3, 4].ToString() == "0") ||
                                     (SmartReaderGrid[0x3, 4].ToString() == "4"))) SmartReaderGrid[0x3, 4] = "8";

                                #endregion

                                // Days "5" still clears hours, minutes and seconds, even after the
                                // guard above set seconds.
                                if (SmartReaderGrid[0x3, 1].ToString() == "5")
                                {
                                    SmartReaderGrid[0x3, 2] = "0";
                                    SmartReaderGrid[0x3, 3] = "0";
                                    SmartReaderGrid[0x3, 4] = "0";
                                }

                                // On IsLoggerPre20K loggers, minutes "34" forces seconds to "0".
                                // Here the rule checks the minutes cell rather than the edited
                                // text.
                                if ((m_objSmartReader.IsLoggerPre20K()) && ((SmartReaderGrid[0x3, 3].ToString()) == "34"))
                                    SmartReaderGrid[0x3, 4] = "0";

                                lngTimeMultiplier = SetIntervalTime();
                                setInterval(lngTimeMultiplier);
                            }
                            else SmartReaderGrid[0x3, 4] = m_objSmartReader.m_strSecs;

                            // Capacity and end time are derived from the multiplier, as in the
                            // minutes case.
                            strCapacity = GetLoggerCapacity(lngTimeMultiplier);
                            Sel = SmartReaderGrid.GetCellRange(0x1, 0x1, 0x1, 0x5);
                            Sel.Style = Custom_Style1;
                            Sel.Data = ($"{SRLogger.RM.GetString("LoggerCapacity", SRLogger.CI)}{strCapacity}");
                            Sel = SmartReaderGrid.GetCellRange(0x5, 0x3, 0x5, 0x3);
                            Sel.Style = Custom_Style2;
                            if (iNoActive > 0)
                            {
                                lngAdjustableSeconds = (32767/iNoActive) * lngTimeMultiplier;
                                if (m_objSmartReader.m_SRStartTime.Ticks > tim1.Ticks)
                                    Sel.Data =
                                        m_objSmartReader.m_SRStartTime.AddSeconds(lngAdjustableSeconds)
                                            .ToString();
                                else Sel.Data =
                                    DateTime.Now.AddSeconds(lngAdjustableSeconds).ToString();
                            }
                            else Sel.Data = (SmartReaderGrid[0x5, 0x2]).ToString();
                            break;

                        // Column 5 compares the cell with the localised "Enabled" text. A match
                        // sets IsQuestion to -1 and Answer to 1; anything else sets both to 0.
                        case 5: // Capacity
                            m_objSmartReader.IsDirty = true;
                            strStatus = SRLogger.RM.GetString("Enabled", SRLogger.CI);
                            if (SmartReaderGrid[e.Row, e.Col].ToString() == strStatus)
                            {
                                m_objSmartReader.IsQuestion = -1;
                                m_objSmartReader.Answer = 1;
                            }
                            else
                            {
                                m_objSmartReader.IsQuestion = 0;
                                m_objSmartReader.Answer = 0;
                            }
                            break;
                    }
                }

                #endregion

                // Reached after every branch that did not return early, including edits that
                // matched no branch.
                GetSmartReaderGridValues();
            }
            catch (Exception ex)
            {
                // Any failure, such as a parse error or a null cell, is shown with the logger name
                // and handler name. The edit stops wherever it failed, so settings already written
                // before the throw stay changed.
                Preferences.PrefsSingleton.PromptMsg(m_objSmartReader.LoggerName +
                                                         " SmartReaderGrid_AfterEdit", ex.Message, 9);
            }
        }

        #endregion
    }
}
