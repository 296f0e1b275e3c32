/*
 * Keeps the logger status grid's look in step with how the user works with it. When the selection
 * changes, the highlight colour is set to match the background of the selected row type. When a
 * channel's main row is collapsed or expanded, that row swaps between a summary (description plus
 * a live value coloured by alarm state) and plain header captions. After every collapse event the
 * setup dialog height in lg.SetupGUICoordinate is recomputed from the visible rows. Both handlers
 * rely on the shared row layout fields (ROW_CHANNEL, CHANNEL_ROW_COUNT and the SUBROW offsets) and
 * report exceptions through PrefsSingleton.PromptErrorMsg.
 */
using System;
using System.Text;
using System.Drawing;
using System.Runtime;
using ACR.PRIVONO.TRPublic;
using System.Windows.Forms;
using System.Resources;
using ACR.PRIVONO.TRDrivers;
using System.Reflection;
using static ACR.PRIVONO.TRPublic.Preferences;
using C1.Win.C1FlexGrid;

namespace ACR.SR_SRPLogger
{
    public partial class SRPSetupGUI2 : UserControl
    {
        /// <summary>
        /// Sets the grid's single Highlight style colour from the selected row and column, so a
        /// selected cell looks like its own background instead of the default highlight. Exceptions
        /// are reported and swallowed, so a failure here never leaves the event.
        /// </summary>
        private void LoggerStatus_AfterSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            try
            {
                // CHANNEL_ROW_COUNT > 0 keeps the modulo tests below from dividing by zero, and
                // the range checks stop RowSel or ColSel from pointing past the grid.
                if (this.CHANNEL_ROW_COUNT > 0
                    && this.LoggerStatus.RowSel >= 0
                    && this.LoggerStatus.RowSel < this.LoggerStatus.Rows.Count
                    && this.LoggerStatus.RowSel >= 0
                    && this.LoggerStatus.ColSel < this.LoggerStatus.Cols.Count)
                {
                    // Stays White when the selected row matches none of the cases below.
                    Color BackColor = Color.White;
                    this.LoggerStatus.FocusRect = FocusRectEnum.None;
                    this.LoggerStatus.Styles.Highlight.ForeColor = Color.Black;
                    // Rows above ROW_CHANNEL are the logger-wide rows, which are matched by their
                    // exact index.
                    if (this.LoggerStatus.RowSel < this.ROW_CHANNEL)
                    {
                        if (this.LoggerStatus.RowSel == this.ROW_ROOT)
                        {
                            BackColor = Color.DarkGray;
                        }
                        else if (this.LoggerStatus.RowSel == this.ROW_STATUS)
                        {
                            BackColor = Color.LightGray;
                        }
                        else if (this.LoggerStatus.RowSel == this.ROM_SAMPLING_CAP
                                || this.LoggerStatus.RowSel == this.ROW_INTERVAL_CAP
                                || this.LoggerStatus.RowSel == this.ROW_MEMORY_CAP
                                || this.LoggerStatus.RowSel == this.ROW_ALARM_CAP
                                || this.LoggerStatus.RowSel == this.ROW_ALARM_BAUD_CAP)
                        {
                            // On caption rows, columns 0 and 1 are shown white and the value
                            // columns are grey.
                            if (this.LoggerStatus.ColSel <= 1)
                            {
                                BackColor = Color.White;
                            }
                            else
                            {
                                BackColor = Color.LightGray;
                            }
                        }
                        else if (this.LoggerStatus.RowSel == this.ROW_SAMPLING_CONTENT
                                || this.LoggerStatus.RowSel == this.ROW_INTERVAL_CONTENT
                                || this.LoggerStatus.RowSel == this.ROW_MEMORY_CONTENT
           
                                || this.LoggerStatus.RowSel == this.ROW_ALARM_BAUD_CAP
                                || this.LoggerStatus.RowSel == this.ROW_ALARM_TIMING_CONTENT
                                )
                        {
                            BackColor = Color.White;
                        }
                    }
                    else     // The below are channel data series   
                    {
                        // main row
                        if (((this.LoggerStatus.RowSel - this.ROW_CHANNEL) % this.CHANNEL_ROW_COUNT) == 0)
                        {
                            BackColor = Color.LightGray;
                        }
                        else if (
                                ((this.LoggerStatus.RowSel - (this.ROW_CHANNEL + this.SUBROW_CHANNEL_MODE_CAP)) % this.CHANNEL_ROW_COUNT) == 0
                                || ((this.LoggerStatus.RowSel - (this.ROW_CHANNEL + this.SUBROW_CHANNEL_ALARM_CAP)) % this.CHANNEL_ROW_COUNT) == 0
                                || ((this.LoggerStatus.RowSel - (this.ROW_CHANNEL + this.SUBROW_CHANNEL_CALI_CAP)) % this.CHANNEL_ROW_COUNT) == 0
                            )
                        {
                            if (this.LoggerStatus.ColSel <= 1)
                            {
                                BackColor = Color.White;
                            }
                            else
                            {
                                BackColor = Color.LightGray;
                            }
                        }
                        else if (
                                ((this.LoggerStatus.RowSel - (this.ROW_CHANNEL + this.SUBROW_CHANNEL_ALARM_CONTENT)) % this.CHANNEL_ROW_COUNT) == 0
                                || ((this.LoggerStatus.RowSel - (this.ROW_CHANNEL + this.SUBROW_CHANNEL_CALI_CONTENT)) % this.CHANNEL_ROW_COUNT) == 0
                                || ((this.LoggerStatus.RowSel - (this.ROW_CHANNEL + this.SUBROW_CHANNEL_DESC_CONTENT)) % this.CHANNEL_ROW_COUNT) == 0
                                || ((this.LoggerStatus.RowSel - (this.ROW_CHANNEL + this.SUBROW_CHANNEL_MODE_CONTENT)) % this.CHANNEL_ROW_COUNT) == 0
                            )
                        {
                            BackColor = Color.White;
                        }
                    }
                    // The Highlight style is shared by the whole grid, so the colour is set again
                    // on every selection change.
                    this.LoggerStatus.Styles.Highlight.BackColor = BackColor;
                }
                
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, (MethodBase.GetCurrentMethod().DeclaringType).Name);
            }
        }

        /// <summary>
        /// Runs after a grid node is collapsed or expanded. It refreshes a channel main row's
        /// content and styles, then resizes the setup dialog. Unlike the selection handler, it
        /// rethrows after showing the error.
        /// </summary>
        private void LoggerStatus_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                // Header rows are skipped and only the dialog height is recomputed for them.
                if (e.Row >= this.ROW_CHANNEL && CHANNEL_ROW_COUNT > 0)
                {
                    int channelId ;
                    // Integer division snaps e.Row to its channel's main row; with ROW_CHANNEL 10
                    // and count 8, row 27 gives (27-10)/8 = 2, then 2*8+10 = 26.
                    int mainRowIndex = (e.Row - this.ROW_CHANNEL) / CHANNEL_ROW_COUNT;
                    mainRowIndex = mainRowIndex * this.CHANNEL_ROW_COUNT;
                    mainRowIndex = mainRowIndex + this.ROW_CHANNEL;

                    CellRange chnlRange = this.LoggerStatus.GetCellRange(mainRowIndex, 0, mainRowIndex, 1);
                    // The channel id is stored as UserData on the main row's columns 0 and 1 and
                    // is used to index lg.Channels.
                    channelId = (int)chnlRange.UserData;
                    // Only toggling a main row changes its content; events on other rows fall
                    // through to the resize.
                    if  (((e.Row - this.ROW_CHANNEL) % this.CHANNEL_ROW_COUNT) == 0)
                    {                        
                        chnlRange = this.LoggerStatus.GetCellRange(e.Row, 2, e.Row, 3);

                        // When collapsed, the detail rows are hidden, so columns 2 and 3 show the
                        // channel description. When expanded, they show the localized
                        // "ChannelDescription" caption.
                        if (this.LoggerStatus.Rows[e.Row].Node.Collapsed)
                        {
                            chnlRange.Data = lg.Channels[channelId].Description;
                        }
                        else
                        {
                            chnlRange.Data = SR_SRPLogger.RM.GetString("ChannelDescription", SR_SRPLogger.CI);
                        }

                        // Columns 4 to the last column carry the realtime value.
                        chnlRange = this.LoggerStatus.GetCellRange(e.Row, 4, e.Row, this.LoggerStatus.Cols.Count - 1);
                        CellStyle RealtimeStyle = this.LoggerStatus.Styles["RealtimeNormalStyle"];
                        
                        // The alarm condition picks the colour style. Any value other than the
                        // three handled keeps the style already in RealtimeStyle.
                        AlarmConditionKey akey = lg.GetAlarmCondition(channelId);

                        if (this.LoggerStatus.Rows[e.Row].Node.Collapsed)
                        {
                            if (akey == AlarmConditionKey.AlarmHigh)
                            {
                                RealtimeStyle = this.LoggerStatus.Styles["RealtimeAlarmHighStyle"];
                            }
                            else if (akey == AlarmConditionKey.AlarmLow)
                            {
                                RealtimeStyle = this.LoggerStatus.Styles["RealtimeAlarmLowStyle"];
                            }
                            else if (akey == AlarmConditionKey.None)
                            {
                                RealtimeStyle = this.LoggerStatus.Styles["RealtimeNormalStyle"];
                            }
                            chnlRange.Style = RealtimeStyle;
                            CSRXChannel csrxChannel = (CSRXChannel)lg.Channels[channelId];
                            // The value shown is the channel's EngString, which is read through a
                            // cast to CSRXChannel.
                            chnlRange.Data = csrxChannel.EngString;
                        }
                        else
                        {
                            // When expanded, the main row becomes a plain caption row, and the
                            // alarm colouring moves to the row directly below it, using the Expand
                            // style variants.
                            chnlRange.Style = this.LoggerStatus.Styles["RealtimeNormalStyle"];
                            chnlRange.Data = SR_SRPLogger.RM.GetString("ChannelRealtime", SR_SRPLogger.CI);

                            chnlRange = this.LoggerStatus.GetCellRange(e.Row + 1, 4, e.Row + 1, this.LoggerStatus.Cols.Count - 1);
                            
                            if (akey == AlarmConditionKey.AlarmHigh)
                            {
                                RealtimeStyle = this.LoggerStatus.Styles["RealtimeAlarmHighExpandStyle"];
                            }
                            else if (akey == AlarmConditionKey.AlarmLow)
                            {
                                RealtimeStyle = this.LoggerStatus.Styles["RealtimeAlarmLowExpandStyle"];
                            }
                            else if (akey == AlarmConditionKey.None)
                            {
                                RealtimeStyle = this.LoggerStatus.Styles["RealtimeNormalExpandStyle"];
                            }
                            chnlRange.Style = RealtimeStyle;
                        }
                    }
                }

                // The dialog is sized from the rows shown: (visible rows + 2) × 21 px.
                int numVisible = 0;
                // Rows hidden inside a collapsed node are not Visible, so they are not counted.
                for (int i = 0; i < this.LoggerStatus.Rows.Count; i++)
                {
                    if (this.LoggerStatus.Rows[i].Visible)
                        numVisible++;
                }
                // Rectangle is a struct, so the height is changed on a copy, and the copy must be
                // assigned back for the change to take effect.
                System.Drawing.Rectangle setupCoordinate = lg.SetupGUICoordinate;
                // For example, 12 visible rows give (12 + 2) × 21 = 294 px.
                setupCoordinate.Height = (numVisible + 2) * 21;
                lg.SetupGUICoordinate = setupCoordinate;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, (MethodBase.GetCurrentMethod().DeclaringType).Name);
                // The error is shown first and then passed on to the caller of the event.
                throw ex;
            }
        }
    }
}
