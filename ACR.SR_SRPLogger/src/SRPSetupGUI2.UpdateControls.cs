/*
 * Rebuilds the LoggerStatus tree grid from a logger's current settings so the user can review and
 * edit its setup. UpdateControls first clears the NeedSetup flags and the row-index fields, loads
 * equation lists from the database and attaches lookup maps to the shared cell styles. It then
 * appends rows from top to bottom: root, status, description, sampling, sample interval, memory,
 * the optional alarm dial-out rows, and one block per channel. As each row is appended, its index
 * is stored in a ROW_ field. Channel sub-row positions are stored as offsets from ROW_CHANNEL,
 * measured on the first channel, so later code can find the cells again. Any exception stops the
 * build partway and is reported through the preferences error prompt.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;
using System.Resources;
using System.Reflection;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;

using C1.Win.C1FlexGrid;
using ACR.SR_SRPLogger;

namespace ACR.SR_SRPLogger
{
    public partial class SRPSetupGUI2 : UserControl
    {

        /// <summary>
        /// Takes the logger whose state is shown, stores it in lg for the other members of this
        /// class, and replaces every row of LoggerStatus. Row indices recorded here stay valid only
        /// until the grid is rebuilt again.
        /// </summary>
        public void UpdateControls(SR_SRPLogger logger)
        {
            // One try block covers the whole build. A failure at any step, such as a duplicate map
            // key, a bad cast or a missing resource, ends the build with the rows added so far and
            // goes to the single error prompt at the end.
            try
            {
                int i = 0;
                // Every pending-setup flag is cleared, because a freshly built grid shows the
                // logger's own values and nothing has been edited yet.
                for (i = 0; i < NeedSetup.Length; i++)
                {
                    NeedSetup[i] = false;
                }

                i = 0;
                LoggerStatus.Font = new Font("Arial", 9);
                lg = logger;
                // The channel type and equation captions are looked up once in the current culture
                // and kept in fields for use outside this method.
                ChtypeCaption = SR_SRPLogger.RM.GetString("ChannelType", SR_SRPLogger.CI);
                EquationCaption = SR_SRPLogger.RM.GetString("ChannelEquation", SR_SRPLogger.CI);

                ToolTipOn = Preferences.PrefsSingleton.ToolTips;
                // Perform initial read of temperature comp units info from database to keep consistent during the remaining of SRP setup
                lg.UpdateTempCompDisplayUnitInfoFromDB();
                // row positions
                ROW_ROOT = 0;
                ROW_STATUS = 0;
                ROW_DESCRIPTION = 0;

                ROM_SAMPLING_CAP = 0;
                ROW_SAMPLING_CONTENT = 0;

                ROW_INTERVAL_CAP = 0;
                ROW_INTERVAL_CONTENT = 0;

                ROW_MEMORY_CAP = 0;
                ROW_MEMORY_CONTENT = 0;

                ROW_ALARM_CAP = 0;
                ROW_ALARM_TIMING_CONTENT = 0;
                ROW_ALARM_BAUD_CAP = 0;
                ROW_ALARM_BAUD_CONTENT = 0;

                // Channel sub-row fields hold offsets inside one channel block, not absolute grid
                // rows. CHANNEL_ROW_COUNT is the block size. All of them are filled from the first
                // channel further down.
                ROW_CHANNEL = 0;
                SUBROW_CHANNEL_DESC_CONTENT = 0;
                SUBROW_CHANNEL_MODE_CAP = 0;
                SUBROW_CHANNEL_MODE_CONTENT = 0;
                SUBROW_CHANNEL_ALARM_CAP = 0;
                SUBROW_CHANNEL_ALARM_CONTENT = 0;
                SUBROW_CHANNEL_CALI_CAP = 0;
                SUBROW_CHANNEL_CALI_CONTENT = 0;
                CHANNEL_ROW_COUNT = 0;

                // Maps each fast-sample value, scaled by 1000, to a label made of the same scaled
                // number followed by two spaces. ListDictionary.Add throws on a duplicate key, so
                // two equal entries in m_FastSampleList would end the build through the catch.
                ListDictionary mapSampleIntervalTable = new ListDictionary();
                for (i = 0; i < lg.m_FastSampleList.Length; i++)
                {
                    mapSampleIntervalTable.Add(lg.m_FastSampleList[i] * 1000, string.Format("{0}  ", lg.m_FastSampleList[i] * 1000));
                }

                SampleMilliSecStyle.DataMap = mapSampleIntervalTable;
 


                ListDictionary mapSwitchDelayintervalTable = new ListDictionary();
                // Builds the battery switch delay choices in counter ticks, where 4096 ticks make
                // one second. The step is 410 ticks while below 2048, giving 410, 820, 1230, 1640,
                // and then 2050, which is clamped to 2048. After 2048 the value jumps to 4096 and
                // then climbs in whole-second steps of 4096 up to 32768. The loop produces 13
                // keys, shown as 0.1 to 0.5 and 1.0 to 8.0 seconds, and ends once i reaches 36864.
                for (i = 410; i <= 32768; )
                {                    
                    double timeValue = i / 4096.0;

                    // Keys are boxed UInt16 so they compare equal to the UInt16 value written into
                    // the delay cell later. A boxed int with the same number would not match in a
                    // ListDictionary and would show no label.
                    mapSwitchDelayintervalTable.Add((UInt16)i, string.Format("{0}", timeValue.ToString("F1")));

                    if (i < 2048)
                    {
                        i += 410;
                        // 410 × 5 = 2050 overshoots, so the fifth step lands exactly on 2048 (0.5
                        // s). That makes the next branch's equality test true.
                        if (i > 2048) i = 2048;
                    }
                    else if (i == 2048)
                    {
                        i = 4096;
                    }
                    else if (i >= 4096)
                    {
                        i += 4096;
                    }
                
                }

                BatterySwitchDelayStyle.DataMap = mapSwitchDelayintervalTable;


                for (i = 0; i < lg.Channels.Count; i++)
                {
                    ListDictionary mapChannelEquationList = new ListDictionary();

                    // Equation lists are fetched per channel index. When the fetch returns false,
                    // the channel keeps whatever AvailableEquationList it already had.
                    if (lg.RetrieveAvailableEquationsFromDB(i, ref mapChannelEquationList) == true)
                    {
                        lg.Channels[i].AvailableEquationList = mapChannelEquationList;
                    }
                }

                ListDictionary mapBatterySwitch = new ListDictionary();
                // Boolean keys let the battery switch cell hold lg.IsBatterySwitchEnabled directly
                // and display it as Enabled or Disabled.
                mapBatterySwitch.Add(true, SR_SRPLogger.RM.GetString("Enabled", SR_SRPLogger.CI));
                mapBatterySwitch.Add(false, SR_SRPLogger.RM.GetString("Disabled", SR_SRPLogger.CI));
                BatterySwitchStyle.DataMap = mapBatterySwitch;

                ListDictionary mapChannelMode = new ListDictionary();
                // True means spot reads and false means averaged samples, matching the channel's
                // IsSpotRead value written into the mode cell.
                mapChannelMode.Add(true, SR_SRPLogger.RM.GetString("SampleSpot", SR_SRPLogger.CI));
                mapChannelMode.Add(false, SR_SRPLogger.RM.GetString("SampleAverage", SR_SRPLogger.CI));
                ChannelSampleMode.DataMap = mapChannelMode;


                ListDictionary mapSampleMode = new ListDictionary();
                mapSampleMode.Add(SampleMode.Normal, SR_SRPLogger.RM.GetString("NormalSample", SR_SRPLogger.CI));
                mapSampleMode.Add(SampleMode.Fast, SR_SRPLogger.RM.GetString("FastSample", SR_SRPLogger.CI));
                SampleModeStyle.DataMap = mapSampleMode;

                ListDictionary mapMeoryUsageMode = new ListDictionary();
                mapMeoryUsageMode.Add(MemoryUsage.SWF, SR_SRPLogger.RM.GetString("SWF", SR_SRPLogger.CI));
                mapMeoryUsageMode.Add(MemoryUsage.FIFO, SR_SRPLogger.RM.GetString("FIFO", SR_SRPLogger.CI));
                MemoryUsageStyle.DataMap = mapMeoryUsageMode;

                ListDictionary mapAlarmBaudRate = new ListDictionary();
                // The displayed labels are the plain baud numbers, and the keys are the
                // SRXBaudRate values read from the alarm's BaudRateSRX.
                mapAlarmBaudRate.Add(SRXBaudRate.Baud2400, "2400");
                mapAlarmBaudRate.Add(SRXBaudRate.Baud4800, "4800");
                mapAlarmBaudRate.Add(SRXBaudRate.Baud9600, "9600");
                mapAlarmBaudRate.Add(SRXBaudRate.Baud14400, "14400");
                mapAlarmBaudRate.Add(SRXBaudRate.Baud19200, "19200");
                mapAlarmBaudRate.Add(SRXBaudRate.Baud28800, "28800");
                mapAlarmBaudRate.Add(SRXBaudRate.Baud38400, "38400");
                mapAlarmBaudRate.Add(SRXBaudRate.Baud57600, "57600");
                mapAlarmBaudRate.Add(SRXBaudRate.Baud115200, "115200");

                AlarmBaudRateStyle.DataMap = mapAlarmBaudRate;

                int row = 0;
                int level = 0;

                // No fixed rows or columns are used. Every header is an ordinary styled row inside
                // the tree.
                LoggerStatus.Rows.Fixed = 0;
                LoggerStatus.Cols.Fixed = 0;

                LoggerStatus.Styles.Fixed.TextAlign = TextAlignEnum.LeftCenter;
                LoggerStatus.Styles.Normal.Border.Style = BorderStyleEnum.None;
                // The tree is drawn in column 0 with expand symbols, connecting lines and leaf
                // marks. Node.Level on each row sets how deep it is indented.
                LoggerStatus.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Symbols | C1.Win.C1FlexGrid.TreeStyleFlags.Lines | C1.Win.C1FlexGrid.TreeStyleFlags.Leaf;
                LoggerStatus.Styles.Normal.TextAlign = TextAlignEnum.LeftCenter;

                // RestrictCols restricts merging of adjacent equal cells to the rows that opt in
                // through AllowMerging, and columns are merged only where the cells above allow
                // it.
                LoggerStatus.AllowMerging = AllowMergingEnum.RestrictCols;

                LoggerStatus.Tree.Column = 0;
                // Cutting the grid to one row discards every row from a previous build before new
                // ones are appended. The eight columns, 0 to 7, are the layout that all later
                // ranges assume.
                LoggerStatus.Rows.Count = 1;
                LoggerStatus.Cols.Count = 8;
                LoggerStatus.Styles.Highlight.ForeColor = Color.Black;
                LoggerStatus.Styles.Highlight.BackColor = Color.DarkGray;

                LoggerStatus.Rows[0].AllowMerging = true;
                LoggerStatus.Rows[0].AllowEditing = false;

                ROW_ROOT = 0;
                // Setting Data on a range writes the same value into each cell. With row merging
                // on, the four equal cells show as one block.
                CellRange cr = LoggerStatus.GetCellRange(0, 0, 0, 3);

                // When the logger has no description of its own, the header falls back to the
                // description stored in the database, after the serial number.
                if (lg.LoggerDescription.Length == 0)
                    cr.Data = lg.SerialNumber + " " + lg.m_DescFromDB;
                else
                    cr.Data = lg.SerialNumber + " " + lg.LoggerDescription;

                cr = LoggerStatus.GetCellRange(0, 4, 0, 5);
                // The battery percentage is formatted with no decimals, so 87.6 displays as
                // "Battery : 88%" (the word itself comes from the resource file).
                cr.Data = string.Format("{0} : {1}%", SR_SRPLogger.RM.GetString("Battery", SR_SRPLogger.CI), lg.m_BatteryVoltagePercent.ToString("F0"));

                // Cols.Count - 1 is column 7, so the firmware text spans columns 6 and 7.
                cr = LoggerStatus.GetCellRange(0, 6, 0, LoggerStatus.Cols.Count - 1);
                cr.Data = SR_SRPLogger.RM.GetString("Firmware", SR_SRPLogger.CI) + " " + lg.VersionString;

                row = ROW_ROOT;
                LoggerStatus.Rows[row].IsNode = true;
                LoggerStatus.Rows[row].Node.Level = level;
                cr = LoggerStatus.GetCellRange(row, 0, row, LoggerStatus.Cols.Count - 1);
                cr.Style = LoggerStatus.Styles["Custom_FirstLevel"];

                // Each new row's index is read from Rows.Count before Add, so it equals the index
                // that Add is about to create. The same pattern is used for every row below.
                ROW_STATUS = row = LoggerStatus.Rows.Count;
                LoggerStatus.Rows.Add();
                LoggerStatus.Rows[row].AllowMerging = true;
                LoggerStatus.Rows[row].AllowEditing = false;

                LoggerStatus[row, 0] = string.Format("{0}:", SR_SRPLogger.RM.GetString("Status", SR_SRPLogger.CI));
                cr = LoggerStatus.GetCellRange(row, 0, row, LoggerStatus.Cols.Count - 1);
                cr.Style = LoggerStatus.Styles["Custom_Style1"];
                LoggerStatus.Rows[row].IsNode = true;
                LoggerStatus.Rows[row].Node.Level = level;
                // The status node starts collapsed here and is expanded near the end of the
                // method, through Rows[1], which is this row.
                LoggerStatus.Rows[row].Node.Expanded = false;

                level++;
                // The description row sits one level deeper than the status row. Its editable text
                // box covers columns 2 to 7 and holds the logger description, which may be empty.
                ROW_DESCRIPTION = row = LoggerStatus.Rows.Count;
                LoggerStatus.Rows.Add();
                LoggerStatus.Rows[row].Node.Level = level;
                LoggerStatus.Rows[row].AllowMerging = true;
                LoggerStatus.Rows[row].IsNode = false;

                cr = LoggerStatus.GetCellRange(row, 2, row, LoggerStatus.Cols.Count - 1);
                cr.Style = LoggerStatus.Styles["TextEditBoxStyle"];
                cr.Data = lg.LoggerDescription;

                cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                cr.Data = SR_SRPLogger.RM.GetString("ChannelDescription", SR_SRPLogger.CI);
                cr.Style = LoggerStatus.Styles["LeftBlank_Style"];

                // Sampling caption row. Column 0 and 1 carry the section name, columns 2 and 3 the
                // sample-mode header, and, when supported, the battery switch headers in columns 4
                // to 7.
                ROM_SAMPLING_CAP = row = LoggerStatus.Rows.Count;
                LoggerStatus.Rows.Add();


                cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                cr.Style = LoggerStatus.Styles["LeftBlank_Style"];

                LoggerStatus.Rows[row].AllowMerging = true;
                LoggerStatus.Rows[row].AllowEditing = false;

                LoggerStatus.Rows[row].IsNode = true;
                LoggerStatus.Rows[row].Node.Level = level;

                cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                cr.Data = string.Format("{0}", SR_SRPLogger.RM.GetString("Sampling", SR_SRPLogger.CI));
                LoggerStatus.Rows[row].Node.Expanded = true;

                cr = LoggerStatus.GetCellRange(row, 2, row, 3);
                cr.Data = string.Format("{0}", SR_SRPLogger.RM.GetString("SampleMode", SR_SRPLogger.CI));

                // The battery switch caption and content cells are only laid out on loggers that
                // support the feature. Otherwise those columns stay empty.
                if (lg.IsBatterySwitchSupported == true)
                {
                    cr = LoggerStatus.GetCellRange(row, 4, row, 5);
                    cr.Data = string.Format("{0}", SR_SRPLogger.RM.GetString("BatterySwitch", SR_SRPLogger.CI));

                    cr = LoggerStatus.GetCellRange(row, 2, row, LoggerStatus.Cols.Count - 1);


                    cr = LoggerStatus.GetCellRange(row, 6, row, 7);
                    cr.Data = string.Format("{0}", SR_SRPLogger.RM.GetString("BatterySwitchDelay", SR_SRPLogger.CI));

                }

                cr = LoggerStatus.GetCellRange(row, 1, row, LoggerStatus.Cols.Count - 1);
                cr.Style = LoggerStatus.Styles["Custom_Style1"];

                // The sampling values row is editable. Each cell uses a style whose DataMap was
                // set above, so the stored key displays as its label.
                ROW_SAMPLING_CONTENT = row = LoggerStatus.Rows.Count;
                LoggerStatus.Rows.Add();

                LoggerStatus.Rows[row].AllowMerging = true;
                LoggerStatus.Rows[row].AllowEditing = true;
                LoggerStatus.Rows[row].IsNode = false;

                cr = LoggerStatus.GetCellRange(row, 2, row, 3);
                cr.Style = LoggerStatus.Styles["SampleModeStyle"];
                // Fast mode is stored as SampleMode.Fast and any other state as SampleMode.Normal,
                // matching the two keys in the sample mode map.
                cr.Data = (SampleMode)(lg.IsFastSampleMode ? SampleMode.Fast : SampleMode.Normal);

                if (lg.IsBatterySwitchSupported == true)
                {

                    cr = LoggerStatus.GetCellRange(row, 4, row, 5);
                    cr.Style = LoggerStatus.Styles["BatterySwitchStyle"];
                    cr.Data = lg.IsBatterySwitchEnabled == true ? true : false;

                    cr = LoggerStatus.GetCellRange(row, 6);
                    cr.Style = LoggerStatus.Styles["BatterySwitchDelayStyle"];
                    // The delay cell holds the raw tick counter as UInt16. It displays through the
                    // delay map only if the counter equals one of the 13 generated keys.
                    cr.Data = (UInt16)(lg.BatterySwitchCounter);

                    // The unit label in column 7 is singular up to one second and plural above it.
                    // A counter of 4096 gives 1.0 and "Second", while 8192 gives 2.0 and
                    // "Seconds".
                    double timeVal = lg.BatterySwitchCounter / 4096.0;

                    if (timeVal > 1.0)
                        LoggerStatus[row, 7] = string.Format("{0}", SR_SRPLogger.RM.GetString("Seconds", SR_SRPLogger.CI));
                    else
                        LoggerStatus[row, 7] = string.Format("{0}", SR_SRPLogger.RM.GetString("Second", SR_SRPLogger.CI));

                }



                level++;
                ROW_INTERVAL_CAP = row = LoggerStatus.Rows.Count;
                LoggerStatus.Rows.Add();

                LoggerStatus.Rows[row].AllowMerging = true;
                LoggerStatus.Rows[row].AllowEditing = false;
                LoggerStatus.Rows[row].IsNode = false;

                LoggerStatus.Rows[row].Node.Level = level;
                LoggerStatus.Rows[row].Node.Expanded = true;

                cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                cr.Data = string.Format("{0}", SR_SRPLogger.RM.GetString("SampleInterval", SR_SRPLogger.CI));

                LoggerStatus[row, 2] = string.Format("{0}", SR_SRPLogger.RM.GetString("Hour", SR_SRPLogger.CI));
                LoggerStatus[row, 3] = string.Format("{0}", SR_SRPLogger.RM.GetString("Minute", SR_SRPLogger.CI));
                LoggerStatus[row, 4] = string.Format("{0}", SR_SRPLogger.RM.GetString("Second", SR_SRPLogger.CI));

                // The millisecond column header only appears when the logger supports fast
                // sampling and is currently in fast mode.
                if (lg.IsFastSampleSupported == true)
                {
                    if (lg.IsFastSampleMode)
                    LoggerStatus[row, 5] = string.Format("{0}", SR_SRPLogger.RM.GetString("Millisecond", SR_SRPLogger.CI));
                }

                cr = LoggerStatus.GetCellRange(row, 1, row, LoggerStatus.Cols.Count - 1);
                cr.Style = LoggerStatus.Styles["Custom_Style1"];

                cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                cr.Style = LoggerStatus.Styles["LeftBlank_Style"];

                ROW_INTERVAL_CONTENT = row = LoggerStatus.Rows.Count;
                LoggerStatus.Rows.Add();

                // Called after ROW_INTERVAL_CONTENT has been set and its row added, and before
                // that row's editing flag and cell styles are applied.
                UpdateSampleIntervalControls();

                LoggerStatus.Rows[row].AllowEditing = true;

                // Hours, minutes and seconds each go in their own column, in columns 2, 3 and 4,
                // each with its own style.
                cr = LoggerStatus.GetCellRange(row, 2);
                cr.Style = LoggerStatus.Styles["SampleHourStyle"];

                cr = LoggerStatus.GetCellRange(row, 3);
                cr.Style = LoggerStatus.Styles["SampleMinStyle"];

                cr = LoggerStatus.GetCellRange(row, 4);
                cr.Style = LoggerStatus.Styles["SampleSecStyle"];


                cr = LoggerStatus.GetCellRange(row, 5);
                // Column 5 uses the millisecond picker only in fast mode. Otherwise it gets the
                // blank style so no choice is offered.
                if (lg.IsFastSampleSupported == true && lg.IsFastSampleMode)
                    cr.Style = LoggerStatus.Styles["SampleMilliSecStyle"];
                else
                    cr.Style = LoggerStatus.Styles["LeftBlank_Style"];


                level = 2;
                // The memory section caption sits at level 2, below the sampling node, and starts
                // collapsed.
                ROW_MEMORY_CAP = row = LoggerStatus.Rows.Count;
                LoggerStatus.Rows.Add();

                LoggerStatus.Rows[row].AllowEditing = false;
                LoggerStatus.Rows[row].IsNode = true;
                LoggerStatus.Rows[row].Node.Level = level;

                LoggerStatus.Rows[row].Node.Expanded = false;
                LoggerStatus.Rows[row].AllowMerging = true;

                cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                cr.Data = SR_SRPLogger.RM.GetString("Memory", SR_SRPLogger.CI);

                cr = LoggerStatus.GetCellRange(row, 3, row, 4);
                cr.Data = SR_SRPLogger.RM.GetString("LoggerStart", SR_SRPLogger.CI);

                cr = LoggerStatus.GetCellRange(row, 5, row, 6);
                cr.Data = SR_SRPLogger.RM.GetString("EndTime", SR_SRPLogger.CI);

                LoggerStatus[row, 2] = SR_SRPLogger.RM.GetString("MemoryUsage", SR_SRPLogger.CI);


                LoggerStatus.Rows[row].AllowEditing = false;

                cr = LoggerStatus.GetCellRange(row, 1, row, LoggerStatus.Cols.Count - 1);
                cr.Style = LoggerStatus.Styles["Custom_Style1"];

                cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                cr.Style = LoggerStatus.Styles["LeftBlank_Style"];

                ROW_MEMORY_CONTENT = row = LoggerStatus.Rows.Count;
                LoggerStatus.Rows.Add();
                LoggerStatus.Rows[row].AllowMerging = true;

                cr = LoggerStatus.GetCellRange(row, 2);
                cr.Style = LoggerStatus.Styles["MemoryUsageStyle"];

                // The memory usage mode also decides the caption over columns 5 to 7 of the row
                // above. Stop-when-full shows an end time, and the other mode shows capacity. This
                // overwrites the EndTime text written over columns 5 and 6 just before.
                if (lg.IsStopWhenFullMode)
                {
                    cr.Data = MemoryUsage.SWF;
                    cr = LoggerStatus.GetCellRange(row - 1, 5, row - 1, LoggerStatus.Cols.Count - 1);
                    cr.Data = SR_SRPLogger.RM.GetString("EndTime", SR_SRPLogger.CI);
                }
                else
                {
                    cr.Data = MemoryUsage.FIFO;
                    cr = LoggerStatus.GetCellRange(row - 1, 5, row - 1, LoggerStatus.Cols.Count - 1);
                    cr.Data = SR_SRPLogger.RM.GetString("Capacity", SR_SRPLogger.CI);

                }

                cr = LoggerStatus.GetCellRange(row, 3, row, 4);
                cr.Style = LoggerStatus.Styles["StartTimeStyle"];
                // The start time shown is the later of now and the logger's delayed start time, so
                // a delayed start in the past is shown as the current time.
                cr.Data = DateTime.Now < lg.TimeDelayStart ? lg.TimeDelayStart : DateTime.Now;



                cr = LoggerStatus.GetCellRange(row, 5, row, LoggerStatus.Cols.Count - 1);
                cr.Style = LoggerStatus.Styles["EndTimeStyle"];
                // UpdateEndTimeCell runs after the end-time range has been given its style, and
                // the start time has already been placed in the same row.
                UpdateEndTimeCell();

                // The four alarm dial-out rows are only built when the logger supports dial-out.
                // When they are absent, ROW_ALARM_* stay 0 and the channel blocks start directly
                // after the memory rows.
                if (lg.IsAlarmDialoutSupported)
                {
                    level = 2;
                    ROW_ALARM_CAP = row = LoggerStatus.Rows.Count;
                    LoggerStatus.Rows.Add();

                    LoggerStatus.Rows[row].IsNode = true;
                    LoggerStatus.Rows[row].Node.Level = level;
                    LoggerStatus.Rows[row].Node.Expanded = false;

                    LoggerStatus.Rows[row].AllowMerging = true;
                    LoggerStatus.Rows[row].AllowEditing = true;
                    cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                    cr.Data = SR_SRPLogger.RM.GetString("AlarmDialout", SR_SRPLogger.CI);

                    // The check box in column 0 of the caption row shows whether dial-out alarms
                    // are enabled.
                    if (lg.LoggerAlarm.IsEnabled == true)
                         LoggerStatus.SetCellCheck(row, 0, CheckEnum.Checked);
                    else
                        LoggerStatus.SetCellCheck(row, 0, CheckEnum.Unchecked);

                    cr = LoggerStatus.GetCellRange(row, 2, row, 3);
                    cr.Data = SR_SRPLogger.RM.GetString("AlarmDialoutDelayBeforeFirstCalls", SR_SRPLogger.CI);
                    cr = LoggerStatus.GetCellRange(row, 4, row, 5);
                    cr.Data = SR_SRPLogger.RM.GetString("AlarmDialoutDelayBetweenCalls", SR_SRPLogger.CI);
                    cr = LoggerStatus.GetCellRange(row, 6, row, 7);
                    cr.Data = SR_SRPLogger.RM.GetString("AlarmDialoutDelayAfterBackup", SR_SRPLogger.CI);
                    cr = LoggerStatus.GetCellRange(row, 1, row, LoggerStatus.Cols.Count - 1);
                    cr.Style = LoggerStatus.Styles["Custom_Style1"];

                    cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                    cr.Style = LoggerStatus.Styles["LeftBlank_Style"];

                    ROW_ALARM_TIMING_CONTENT = row = LoggerStatus.Rows.Count;
                    LoggerStatus.Rows.Add();

                    // Merging is turned off here so that each number cell and its unit label stay
                    // separate, even when neighbouring cells hold equal text.
                    LoggerStatus.Rows[row].AllowMerging = false;
                    cr = LoggerStatus.GetCellRange(row, 2, row, 2);
                    cr.Style = LoggerStatus.Styles["UintEditBoxStyle"];
                    // The shared edit style is given the UInt32 data type before the three delay
                    // values are written into cells that use it.
                    UintEditBoxStyle.DataType = typeof(UInt32);
                    LoggerStatus[row, 2] = lg.LoggerAlarm.DelayBeforeFirstCalls;
                    LoggerStatus[row, 3] = SR_SRPLogger.RM.GetString("Second", SR_SRPLogger.CI);

                    // The delay between calls and the delay after backup are divided by 60 for
                    // display in minutes. A stored 300 shows as 5, whereas the delay before first
                    // calls is shown unchanged in seconds.
                    LoggerStatus[row, 4] = lg.LoggerAlarm.DelayBetweenCalls / 60;
                    cr = LoggerStatus.GetCellRange(row, 4, row, 4);
                    cr.Style = LoggerStatus.Styles["UintEditBoxStyle"];
                    LoggerStatus[row, 5] = SR_SRPLogger.RM.GetString("Minute", SR_SRPLogger.CI);

                    LoggerStatus[row, 6] = lg.LoggerAlarm.DelayAfterBackup / 60;
                    cr = LoggerStatus.GetCellRange(row, 6, row, 6);
                    cr.Style = LoggerStatus.Styles["UintEditBoxStyle"];
                    LoggerStatus[row, 7] = SR_SRPLogger.RM.GetString("Minute", SR_SRPLogger.CI);

                    ROW_ALARM_BAUD_CAP = row = LoggerStatus.Rows.Count;
                    LoggerStatus.Rows.Add();

                    LoggerStatus.Rows[row].AllowMerging = true;
                    LoggerStatus.Rows[row].AllowEditing = false;
                    LoggerStatus[row, 2] = SR_SRPLogger.RM.GetString("BaudRate", SR_SRPLogger.CI);

                    cr = LoggerStatus.GetCellRange(row, 3, row, 4);
                    cr.Data = SR_SRPLogger.RM.GetString("AlarmDialoutString", SR_SRPLogger.CI);
                    // Paint the last cell area to be gray too. 
                    cr = LoggerStatus.GetCellRange(row, 1, row,  LoggerStatus.Cols.Count - 1);
                    cr.Style = LoggerStatus.Styles["Custom_Style1"];
                    cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                    cr.Style = LoggerStatus.Styles["LeftBlank_Style"];
                    
                    ROW_ALARM_BAUD_CONTENT = row = LoggerStatus.Rows.Count;
                    LoggerStatus.Rows.Add();


                    LoggerStatus.Rows[row].AllowMerging = true;
                    cr = LoggerStatus.GetCellRange(row, 2);
                    cr.Style = LoggerStatus.Styles["AlarmBaudRateStyle"];
                    // LoggerAlarm is cast to CSRXLoggerAlarm to read its baud rate. Any other
                    // alarm type throws here and ends the build through the catch.
                    LoggerStatus[row, 2] = ((CSRXLoggerAlarm)lg.LoggerAlarm).BaudRateSRX;

                    cr = LoggerStatus.GetCellRange(row, 3, row, LoggerStatus.Cols.Count - 1);
                    cr.Style = LoggerStatus.Styles["TextEditBoxStyle"];
                    cr.Data = lg.LoggerAlarm.PhoneNumber;

                    // Enable them
                    LoggerStatus.Rows[row - 2].AllowEditing = true;
                    LoggerStatus.Rows[row].AllowEditing = true;

                }

                // ROW_CHANNEL marks the header row of the first channel block. Every SUBROW_
                // offset is added to it, or to a later block's start, to find a cell.
                ROW_CHANNEL = LoggerStatus.Rows.Count;

                level = 1;
                for (i = 0; i < lg.Channels.Count; i++)
                {

                    // Each channel is cast to CSRXChannel. A channel of another type throws and
                    // ends the build.
                    CSRXChannel channel = (CSRXChannel)lg.Channels[i];

                    row = LoggerStatus.Rows.Count;
                    LoggerStatus.Rows.Add();
                    cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                    cr.Data = SR_SRPLogger.RM.GetString("Channel", SR_SRPLogger.CI) + string.Format(" {0}", ((CSRXChannel)lg.Channels[i]).ChannelNumber);
                    // The channel's list index is stored in the header's UserData, so a clicked
                    // header can be traced back to lg.Channels even if the printed channel number
                    // differs from the index.
                    cr.UserData = i;

                    cr = LoggerStatus.GetCellRange(row, 0, row, LoggerStatus.Cols.Count - 1);
                    cr.Style = LoggerStatus.Styles["Custom_Style1"];


                    // The header check box in column 0 reflects whether the channel is active.
                    if (lg.Channels[i].IsActive == true)
                        LoggerStatus.SetCellCheck(row, 0, CheckEnum.Checked);
                    else
                        LoggerStatus.SetCellCheck(row, 0, CheckEnum.Unchecked);

                    LoggerStatus.Rows[row].AllowMerging = true;
                    cr = LoggerStatus.GetCellRange(row, 2, row, 4);
                    cr.Data = SR_SRPLogger.RM.GetString("ChannelDescription", SR_SRPLogger.CI);
                    cr = LoggerStatus.GetCellRange(row, 5, row, LoggerStatus.Cols.Count - 1);
                    cr.Data = SR_SRPLogger.RM.GetString("ChannelRealtime", SR_SRPLogger.CI);

                    cr = LoggerStatus.GetCellRange(row, 0, row, LoggerStatus.Cols.Count - 1);
                    cr.Style = LoggerStatus.Styles["Custom_Style1"];
                    LoggerStatus.Rows[row].IsNode = true;
                    LoggerStatus.Rows[row].Node.Level = level;
                    LoggerStatus.Rows[row].AllowEditing = true;

                    level++;
                    row = LoggerStatus.Rows.Count;
                    // Offsets are measured from ROW_CHANNEL only on the first channel. This
                    // assumes every channel block has the same shape, which holds because the only
                    // optional rows depend on IsAlarmDialoutSupported, a logger-wide setting.
                    if (i == 0)
                        SUBROW_CHANNEL_DESC_CONTENT = LoggerStatus.Rows.Count - ROW_CHANNEL;

                    LoggerStatus.Rows.Add();
                    LoggerStatus.Rows[row].AllowMerging = true;
                    cr = LoggerStatus.GetCellRange(row, 2, row, 3);
                    cr.Data = lg.Channels[i].Description;
                    cr.Style = LoggerStatus.Styles["TextEditBoxStyle"];

                    row = LoggerStatus.Rows.Count;
                    if (i == 0)
                        SUBROW_CHANNEL_MODE_CAP = LoggerStatus.Rows.Count - ROW_CHANNEL;

                    LoggerStatus.Rows.Add();
                    LoggerStatus.Rows[row].AllowMerging = true;
                    cr = LoggerStatus.GetCellRange(row, 2, row, 3);
                    cr.Style = LoggerStatus.Styles["Custom_Style1"];
                    cr.Data = SR_SRPLogger.RM.GetString("Mode", SR_SRPLogger.CI);
                    cr = LoggerStatus.GetCellRange(row, 4, row, 4);
                    cr.Style = LoggerStatus.Styles["Custom_Style1"];
                    cr.Data = SR_SRPLogger.RM.GetString("Type", SR_SRPLogger.CI);

                    cr = LoggerStatus.GetCellRange(row, 5, row, LoggerStatus.Cols.Count - 1);
                    cr.Style = LoggerStatus.Styles["Custom_Style1"];
                    cr.Data = SR_SRPLogger.RM.GetString("ChannelEquation", SR_SRPLogger.CI);


                    LoggerStatus.Rows[row].AllowEditing = false;

                    row = LoggerStatus.Rows.Count;
                    if (i == 0)
                        SUBROW_CHANNEL_MODE_CONTENT = LoggerStatus.Rows.Count - ROW_CHANNEL;

                    LoggerStatus.Rows.Add();
                    LoggerStatus.Rows[row].AllowMerging = true;
                    cr = LoggerStatus.GetCellRange(row, 2, row, 3);
                    cr.Style = LoggerStatus.Styles["ChannelSampleMode"];

                    // The mode cell stores the channel's IsSpotRead flag, which the
                    // ChannelSampleMode map shows as spot or average.
                    cr.Data = lg.Channels[i].IsSpotRead;
                    cr = LoggerStatus.GetCellRange(row, 4, row, 4);

                    ArrayList Ranges = new ArrayList();

                    // Each channel has its own named type style, for example ChannelTypeStyle0 for
                    // the first channel, so each cell can carry its own list of choices.
                    CellStyle TypeStyle = LoggerStatus.Styles[string.Format("ChannelTypeStyle{0}", i)];
                    // Configurable channels get a bordered drop-down of range options keyed by
                    // their Order value. Other channels get a single-entry map keyed by their
                    // fixed channel type, with no border.
                    if (CFileFrame.GetIsChannelConfigurable(channel.ChannelType))
                    {
                        TypeStyle.Border.Style = BorderStyleEnum.Fillet;

                        cr.Data = channel.RangeGainMapping.Order;

                        Ranges = lg.GetAvailableChannelConfigInfo(channel.RangeGainMapping.ChannelConfigurableTypeNumber);
                        if (Ranges.Count > 0)
                        {
                            ListDictionary mapChannelTypeList = new ListDictionary();

                            for (int x = 0; x < Ranges.Count; x++)
                            {
                                ((CSRXRangeGainMapping)Ranges[x]).Description = lg.GetChannelDescription(((CSRXRangeGainMapping)Ranges[x]).ChannelTypeNumber);
                                CSRXRangeGainMapping mapobj = (CSRXRangeGainMapping)Ranges[x];
                                mapChannelTypeList.Add(mapobj.Order, mapobj.Description);
                            }


                            // ChannelTypeStyles[i] and the named grid style receive the same map
                            // instance, so both offer identical choices.
                            ChannelTypeStyles[i].DataMap = mapChannelTypeList;
                            TypeStyle.DataMap = mapChannelTypeList;

                            cr.Style = TypeStyle;
                            // This search rewrites the cell with the matching key itself, so the
                            // stored value is the same key found in the map. If no key matches,
                            // the Order value written earlier stays in the cell.
                            foreach (DictionaryEntry de in mapChannelTypeList)
                            {
                                if ((int)de.Key == (int)channel.RangeGainMapping.Order)
                                    cr.Data = (int)de.Key;                            
                            }


                        }
                    }
                    else
                    {
                        ListDictionary mapChannelTypeList = new ListDictionary();
                        mapChannelTypeList.Add((int)channel.ChannelType, channel.ChannelTypeDescription);

                        cr.Data = (int)channel.ChannelType;
                        ChannelTypeStyles[i].DataMap = mapChannelTypeList;
                        TypeStyle.DataMap = mapChannelTypeList;
                        TypeStyle.Border.Style = BorderStyleEnum.None;
                        cr.Style = TypeStyle;
                    }


                    cr = LoggerStatus.GetCellRange(row, 5, row, LoggerStatus.Cols.Count - 1);
                    // Each channel also has its own equation style, for example EquationStyle0.
                    // The cell first receives the raw Equation number, which is what is shown if
                    // no equation list is available.
                    CellStyle EqStyle = LoggerStatus.Styles[string.Format("EquationStyle{0}", i)];
                    cr.Data = lg.Channels[i].Equation;

                    bool IsValueInList = false;


                    {
                        if (lg.Channels[i].AvailableEquationList.Count > 0)
                        {
                            // The available equations are copied into a new map, so the Unknown
                            // entry that may be added below never enters the channel's own
                            // AvailableEquationList.
                            ListDictionary mapChannelEquationList = new ListDictionary();

                            ListDictionary availEqList = lg.Channels[i].AvailableEquationList;
                            foreach (DictionaryEntry de in availEqList)
                            {
                                mapChannelEquationList.Add(de.Key, de.Value);
                            }
                          
                            EquationStyles[i].DataMap = mapChannelEquationList;
                            EqStyle.DataMap = mapChannelEquationList;

                            cr.Style = EqStyle;

                            IsValueInList = false;
                            foreach (DictionaryEntry de in mapChannelEquationList)
                            {
                                // Each key is cast to UInt16 for the comparison. A key stored as
                                // any other boxed type throws here and ends the build.
                                if ((UInt16)de.Key == lg.Channels[i].Equation)
                                {
                                    cr.Data = (UInt16)de.Key;
                                    IsValueInList = true;
                                }
                            }

                            // When the stored equation is not offered, it is added to the map as
                            // "<number>: Unknown", so equation 7 shows as "7: Unknown" instead of
                            // a blank cell. Because the style already holds this map, the new
                            // entry is displayed.
                            if (IsValueInList == false)   //extra work to handle invalid equation in the reading
                            {
                                mapChannelEquationList.Add((UInt16)channel.Equation, string.Format("{0}: Unknown", channel.Equation));
                            }
                        }
                    }
                    LoggerStatus.Rows[row].AllowEditing = true;

                    // The channel alarm caption and values rows only exist on dial-out loggers.
                    // They are also what make CHANNEL_ROW_COUNT 8 instead of 6.
                    if (lg.IsAlarmDialoutSupported)
                    {
                        level = 2;
                        row = LoggerStatus.Rows.Count;
                        if (i == 0)
                            SUBROW_CHANNEL_ALARM_CAP = LoggerStatus.Rows.Count - ROW_CHANNEL;

                        LoggerStatus.Rows.Add();
                        LoggerStatus.Rows[row].AllowMerging = true;
                        cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                        cr.Data = SR_SRPLogger.RM.GetString("Alarm", SR_SRPLogger.CI);

                        LoggerStatus.Rows[row].IsNode = true;
                        LoggerStatus.Rows[row].Node.Level = level;
                        LoggerStatus.Rows[row].AllowEditing = true;
                        cr = LoggerStatus.GetCellRange(row, 2, row, 3);
                        cr.Data = SR_SRPLogger.RM.GetString("ChannelAlarmHigh", SR_SRPLogger.CI);
                        // The high and low alarm check boxes sit in columns 2 and 4 of the caption
                        // row, next to their captions.
                        if (lg.Channels[i].ChannelAlarm.IsHighAlarmEnabled == true)
                            LoggerStatus.SetCellCheck(row, 2, CheckEnum.Checked);
                        else
                            LoggerStatus.SetCellCheck(row, 2, CheckEnum.Unchecked);

                        cr = LoggerStatus.GetCellRange(row, 4, row, 5);
                        cr.Data = SR_SRPLogger.RM.GetString("ChannelAlarmLow", SR_SRPLogger.CI);
                        if (lg.Channels[i].ChannelAlarm.IsLowAlarmEnabled == true)
                            LoggerStatus.SetCellCheck(row, 4, CheckEnum.Checked);
                        else
                            LoggerStatus.SetCellCheck(row, 4, CheckEnum.Unchecked);

                        // A non-negative CompensateChannel marks a channel with temperature
                        // compensation. Only those channels get the compensation caption and value
                        // in columns 6 and 7.
                        if (((CSRXChannel)lg.Channels[i]).CompensateChannel >= 0)
                        {
                            cr = LoggerStatus.GetCellRange(row, 6, row, 7);
                            cr.Data = SR_SRPLogger.RM.GetString("CompTemperature", SR_SRPLogger.CI);
                        }

                        cr = LoggerStatus.GetCellRange(row, 2, row, LoggerStatus.Cols.Count - 1);
                        cr.Style = LoggerStatus.Styles["Custom_Style1"];

                        cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                        cr.Style = LoggerStatus.Styles["LeftBlank_Style"];

                        row = LoggerStatus.Rows.Count;
                        if (i == 0)
                            SUBROW_CHANNEL_ALARM_CONTENT = LoggerStatus.Rows.Count - ROW_CHANNEL;

                        LoggerStatus.Rows.Add();

                        cr = LoggerStatus.GetCellRange(row, 2);
                        cr.Style = LoggerStatus.Styles["FloatEditBoxStyle"];

                        
                        cr = LoggerStatus.GetCellRange(row, 4);
                        cr.Style = LoggerStatus.Styles["FloatEditBoxStyle"];
                        
                        cr = LoggerStatus.GetCellRange(row, 2);
                        // Per-channel high and low value styles, such as HighAlarmValueStyle0,
                        // replace the generic float style set just above on the same cells.
                        cr.Style = LoggerStatus.Styles[string.Format("HighAlarmValueStyle{0}", i)];
                        cr.Data = lg.Channels[i].ChannelAlarm.HighAlarmEng;
                        ((CSRXChannel)lg.Channels[i]).ChannelAlarm.HighAlarmEngOrg = lg.Channels[i].ChannelAlarm.HighAlarmEng; //keep a copy to recover when data validation failed
                        // The channel's unit text is placed next to both alarm values, in columns
                        // 3 and 5.
                        string unit = lg.Channels[i].UnitStr;

                        cr = LoggerStatus.GetCellRange(row, 3);
                        cr.Data = unit;

                        cr = LoggerStatus.GetCellRange(row, 4);
                        cr.Style = LoggerStatus.Styles[string.Format("LowAlarmValueStyle{0}", i)];
                        
                        cr.Data = lg.Channels[i].ChannelAlarm.LowAlarmEng;
                        ((CSRXChannel)lg.Channels[i]).ChannelAlarm.LowAlarmEngOrg = lg.Channels[i].ChannelAlarm.LowAlarmEng; //keep a copy to recover when data validation failed

                        cr = LoggerStatus.GetCellRange(row, 5);
                        cr.Data = unit;

                        if (((CSRXChannel)lg.Channels[i]).CompensateChannel >= 0)
                        {
                            cr = LoggerStatus.GetCellRange(row, 6);
                            cr.Style = LoggerStatus.Styles[string.Format("CompTempStyle{0}", i)];

                            // The stored compensation value is converted to the display unit read
                            // from the database at the start of the method. With a scale of 1.8
                            // and an offset of 32, a stored 25 would show as 77.
                            cr.Data = lg.Channels[i].CompensateEngValue * lg.m_TempCompDisplayUnitScale + lg.m_TempCompDisplayUnitOffset;

                            cr = LoggerStatus.GetCellRange(row, 7);
                            cr.Data = lg.m_TempCompDisplaySubUnitSymbol;
                        }

                        LoggerStatus.Rows[row].AllowEditing = true;
                    }

                    // Calibration caption row. On the first channel its offset is 6 with alarm
                    // rows and 4 without them.
                    row = LoggerStatus.Rows.Count;
                    if (i == 0)
                        SUBROW_CHANNEL_CALI_CAP = LoggerStatus.Rows.Count - ROW_CHANNEL;

                    LoggerStatus.Rows.Add();
                    LoggerStatus.Rows[row].AllowMerging = true;
                    cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                    cr.Data = SR_SRPLogger.RM.GetString("Calibration", SR_SRPLogger.CI);
                    LoggerStatus.Rows[row].AllowEditing = false;
                    LoggerStatus.Rows[row].IsNode = true;
                    LoggerStatus.Rows[row].Node.Level = level;

                    LoggerStatus[row, 2] = SR_SRPLogger.RM.GetString("CaliLow", SR_SRPLogger.CI);
                    LoggerStatus[row, 3] = SR_SRPLogger.RM.GetString("CaliMid", SR_SRPLogger.CI);
                    LoggerStatus[row, 4] = SR_SRPLogger.RM.GetString("CaliHigh", SR_SRPLogger.CI);
                    LoggerStatus[row, 5] = SR_SRPLogger.RM.GetString("CaliExt", SR_SRPLogger.CI);

                    cr = LoggerStatus.GetCellRange(row, 1, row, LoggerStatus.Cols.Count - 1);
                    cr.Style = LoggerStatus.Styles["Custom_Style1"];
                    cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                    cr.Style = LoggerStatus.Styles["LeftBlank_Style"];

                    row = LoggerStatus.Rows.Count;
                    if (i == 0)
                        SUBROW_CHANNEL_CALI_CONTENT = LoggerStatus.Rows.Count - ROW_CHANNEL;

                    LoggerStatus.Rows.Add();
                    // The whole calibration values row is typed as Double and shown with four
                    // decimals, so 1.5 displays as 1.5000.
                    LoggerStatus.Rows[row].DataType = typeof(Double);
                    LoggerStatus.Rows[row].Format = "F4";


                    // Low, mid, high and extended calibration values fill columns 2 to 5, each
                    // with the float edit style.
                    LoggerStatus[row, 2] = lg.Channels[i].CalibrationLow;
                    cr = LoggerStatus.GetCellRange(row, 2, row, 2);
                    cr.Style = LoggerStatus.Styles["FloatEditBoxStyle"];

                    LoggerStatus[row, 3] = lg.Channels[i].CalibrationMid;
                    LoggerStatus[row, 4] = lg.Channels[i].CalibrationHigh;
                    LoggerStatus[row, 5] = lg.Channels[i].CalibrationExt;

                    cr = LoggerStatus.GetCellRange(row, 2, row, 2);
                    cr.Style = LoggerStatus.Styles["FloatEditBoxStyle"];

                    cr = LoggerStatus.GetCellRange(row, 3, row, 3);
                    cr.Style = LoggerStatus.Styles["FloatEditBoxStyle"];

                    cr = LoggerStatus.GetCellRange(row, 4, row, 4);
                    cr.Style = LoggerStatus.Styles["FloatEditBoxStyle"];

                    cr = LoggerStatus.GetCellRange(row, 5, row, 5);
                    cr.Style = LoggerStatus.Styles["FloatEditBoxStyle"];

                    // On the first channel, the block size is the number of rows added since
                    // ROW_CHANNEL: 8 with alarm rows (header, description, mode caption and
                    // values, alarm caption and values, calibration caption and values) or 6
                    // without.
                    if (i == 0)
                        CHANNEL_ROW_COUNT = LoggerStatus.Rows.Count - ROW_CHANNEL;

                    // The level is reset so the next channel header sits at level 1 again.
                    level = 1;
                }

                // Rows 0 and 1 are the root and status nodes. Expanding them shows the logger
                // sections at once.
                LoggerStatus.Rows[0].Node.Expanded = true;
                LoggerStatus.Rows[1].Node.Expanded = true;

                for (i = 0; i < 8; i++)
                {
                    LoggerStatus.Cols[i].TextAlign = TextAlignEnum.LeftCenter;
                }

                // Steps through the channel blocks by CHANNEL_ROW_COUNT and collapses each channel
                // header and its calibration values row. With no channels, ROW_CHANNEL equals
                // Rows.Count and the loop never runs, even though the step is then 0.
                for (i = ROW_CHANNEL; i < LoggerStatus.Rows.Count; )
                {
                    LoggerStatus.Rows[(i + SUBROW_CHANNEL_CALI_CONTENT)].Node.Expanded = false;
                    LoggerStatus.Rows[i].Node.Expanded = false;

                    i += CHANNEL_ROW_COUNT;
                }





                // Every row gets the same fixed height of 24 pixels.
                for (i = 0; i < LoggerStatus.Rows.Count; i++)
                    LoggerStatus.Rows[i].Height = 24;

                // The grid is sized to fill this control.
                this.LoggerStatus.Bounds = this.Bounds;

                // Turns on painting of the grid so the rebuilt rows appear.
                LoggerStatus.Redraw = true;
            }
            catch (Exception ex)
            {
                // Reports the exception together with this method's name followed by the logger's
                // ExcptInfo text, and with the declaring class name. The grid keeps whatever rows
                // were built before the failure.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
        
        
    }
}
