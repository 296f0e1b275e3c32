/*
 * Handles user interaction with the logger setup grid and its button bar. It decides which cells
 * may be edited, opens the start-time and end-capacity dialogs, works out which channel a mouse
 * press lands on, shows channel-type tooltips, swallows Tab, sizes the columns and lays out the
 * buttons. The grid is a set of fixed rows followed by blocks of CHANNEL_ROW_COUNT rows starting
 * at ROW_CHANNEL. Each block's first row has the channel check box in column 0, and columns 0–1
 * carry the channel index as UserData. Most handlers work on the shared logger object lg, and
 * ClickItem is set in BeforeMouseDown and read back in MouseDown.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;

namespace ACR.SR_SRPLogger
{
	public partial class SRPSetupGUI2 : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Reacts to cell buttons on the memory row only. Columns 3 and 4 edit the delayed start
        /// time, and column 5 or the last column edits the end capacity; clicks on any other cell
        /// do nothing.
        /// </summary>
        private void LoggerStatus_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                if (e.Row == ROW_MEMORY_CONTENT)
                {
                    // Start Time
                    if (e.Col == 3 || e.Col == 4)
                    {
                        DTPK frmst = new DTPK(lg, SR_SRPLogger.RM.GetString("LoggerStart", SR_SRPLogger.CI), false);
                        if (frmst.ShowDialog() == DialogResult.OK)
                        {
                            // The time is stored on the logger first, so the grid shows the value
                            // the logger now holds.
                            lg.TimeDelayStart = frmst.GetTime();
                            // Writing through a two-column range puts the new start time in both
                            // start-time cells, columns 3 and 4.
                            CellRange cr = LoggerStatus.GetCellRange(e.Row, 3, e.Row, 4);
                            cr.Data = lg.TimeDelayStart;
                        }
                    }

                    // End Time
                    else if (e.Col == 5 || e.Col == LoggerStatus.Cols.Count - 1)
                    {
                        // The end-capacity dialog opens only when at least one channel is active;
                        // with zero active channels the user gets an error message and nothing
                        // changes.
                        if (lg.NumberOfActiveChannels != 0)
                        {
                            // capacity
                            frmEndTime fet = new frmEndTime(lg, SR_SRPLogger.RM.GetString("LoggerEndCapacity", SR_SRPLogger.CI));
                            if (fet.ShowDialog() == DialogResult.OK)
                            {
                                // The block count chosen in the dialog goes straight onto the
                                // logger, and UpdateEndTimeCell is then called so the grid
                                // reflects the new count.
                                lg.m_NumBlocks = fet.GetNumBlocks();
                                UpdateEndTimeCell();
                            }
                        }
                        else // no channel on
                        {
                            MessageBox.Show(this, SR_SRPLogger.RM.GetString("Error_NeedOneChannelOn", SR_SRPLogger.CI));
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Every handler reports failures this way: the exception, the method name with the
                // logger's ExcptInfo appended, and the declaring class name.
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToUserAndToUserDebug, true, false);
            }
        }

        /// <summary>
        /// Forwards the press to the logger along with the mouse button, the logger serial number,
        /// the channel stored in ClickItem by BeforeMouseDown, and the pointer coordinates.
        /// </summary>
        private void LoggerStatus_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int currentClickedRow = LoggerStatus.MouseRow;
            int currentClickedRow2 = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).MouseRow;
            LoggerMouseClickArgs args = new LoggerMouseClickArgs(
                e.Button, lg.SerialNumber, ClickItem, e.X, e.Y);

            lg.SetupGUIMouseClicked(args);
        }

        /// <summary>
        /// Resolves which channel, if any, a press belongs to and stores it in ClickItem. ClickItem
        /// stays -1 for fixed rows, for unchecked channels, or when the check fails.
        /// </summary>
        private void LoggerStatus_BeforeMouseDown(object sender, C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e)
        {
            try
            {
                ClickItem = -1;
                int currentClickedRow = LoggerStatus.MouseRow;

                // The CHANNEL_ROW_COUNT > 0 test guards the integer division below against a
                // divide by zero.
                if (currentClickedRow >= ROW_CHANNEL && CHANNEL_ROW_COUNT > 0)
                {
                    // Integer division maps any row of a block to its block index. For example,
                    // with ROW_CHANNEL 10 and CHANNEL_ROW_COUNT 4, row 17 gives (17-10)/4 = 1.
                    int channel = (((currentClickedRow - (this.ROW_CHANNEL)) / CHANNEL_ROW_COUNT));
                    if (channel >= 0)
                    {
                        // Converts the block index back to the block's first row; in that example,
                        // 1*4+10 = 14.
                        int row = ((int)channel) * (int)CHANNEL_ROW_COUNT + (int)ROW_CHANNEL;
                        CellRange cr = LoggerStatus.GetCellRange(row, 0, row, 1);
                        CheckEnum ce = LoggerStatus.GetCellCheck(row, 0);

                        // Only a checked channel is reported; an unchecked one leaves ClickItem at
                        // -1.
                        if (ce == CheckEnum.Checked)
                        {
                            // UserData must hold a boxed int for this double cast; any other type
                            // throws and is reported by the catch block.
                            ClickItem = (short)(int)cr.UserData;
                        }
                        else
                        {
                            ClickItem = -1;
                        }
                    }
                    else
                    {
                        ClickItem = (short)channel;
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToUserAndToUserDebug, true, false);
            }
        }

        /// <summary>
        /// Cancels edits cell by cell according to row and column. A first chain covers the fixed
        /// rows and channel header rows, and a second pass covers channel sub-rows. The root row is
        /// never editable.
        /// </summary>
        private void LoggerStatus_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                if (e.Row == this.ROW_ROOT)
                    e.Cancel = true;
                if (e.Row == ROW_SAMPLING_CONTENT)
                {
                    // Without fast-sample support, column 2 of the sampling row is locked, and the
                    // early return skips all further checks.
                    if (!lg.IsFastSampleSupported && e.Col == 2)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (lg.IsBatterySwitchSupported)
                    {
                        // The sampling mode shown in column 2 sets how many columns are open.
                        // Battery-only allows columns 2 through 6, and any other mode allows only
                        // 2 and 3.
                        SampleMode sampleMode = (SampleMode)LoggerStatus[e.Row, 2];

                        switch (sampleMode)
                        {
                            // batteries only
                            case SampleMode.BATTERY_ONLY:
                                if (e.Col > 6 || e.Col < 2)
                                    e.Cancel = true;
                                break;

                            // battery or external
                            default:
                                if (e.Col > 3 || e.Col < 2)
                                    e.Cancel = true;
                                break;
                        }
                    }
                    else
                    {
                        if (e.Col > 3 || e.Col < 2)
                            e.Cancel = true;
                    }
                }
                else if (e.Row == ROW_DESCRIPTION)
                {
                    if (e.Col < 2)
                        e.Cancel = true;
                }
                else if (e.Row == ROW_MEMORY_CONTENT)
                {
                    if (e.Col < 2)
                        e.Cancel = true;
                }
                else if (e.Row == this.ROW_INTERVAL_CONTENT)
                {
                    // The interval row allows columns 2 to 5, but column 5 stays editable only
                    // while fast sampling is both supported and active. The empty branch lets
                    // every other case fall through unchanged.
                    if (e.Col > 5 || e.Col < 2)
                        e.Cancel = true;

                    if ((lg.IsFastSampleSupported && lg.IsFastSampleMode) || e.Col != 5)
                    {
                    }
                    else
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else if (e.Row >= ROW_CHANNEL && ((e.Row - ROW_CHANNEL) % CHANNEL_ROW_COUNT) == 0)
                {
                    if (e.Col != 0)
                        e.Cancel = true;
                }
                else if (e.Row == ROW_ALARM_CAP)
                {
                    if (e.Col != 0)
                        e.Cancel = true;
                }
                else if (e.Row == ROW_ALARM_BAUD_CONTENT)
                {
                    if (e.Col < 2)
                        e.Cancel = true;
                }
                else if (e.Row == this.ROW_ALARM_TIMING_CONTENT)
                {
                    // Alarm timing takes values only in columns 2, 4 and 6, so the columns between
                    // them are locked.
                    if (e.Col < 2)
                        e.Cancel = true;
                    else if (e.Col != 2 && e.Col != 4 && e.Col != 6)
                        e.Cancel = true;
                }


                // This second pass runs after the first chain and can add further cancellations.
                // Each sub-row is recognised by its offset within the block; for example, with
                // ROW_CHANNEL 10, CHANNEL_ROW_COUNT 4 and a sub-row offset of 2, it matches rows
                // 12, 16, 20 and so on.
                if (e.Row >= ROW_CHANNEL && CHANNEL_ROW_COUNT > 0) // available only in the scope of the 'channels'data
                {
                    // The alarm sub-row gets the 2/4/6 column rule only when alarm dial-out is
                    // supported; otherwise it drops through to the remaining sub-row tests.
                    if ((e.Row - (ROW_CHANNEL + SUBROW_CHANNEL_ALARM_CONTENT)) % CHANNEL_ROW_COUNT == 0 && lg.IsAlarmDialoutSupported)
                    {
                        int type = (int)LoggerStatus.GetCellRange(e.Row - SUBROW_CHANNEL_ALARM_CONTENT, 0, e.Row - SUBROW_CHANNEL_ALARM_CONTENT, 1).UserData;

                        //alarm edit
                        if (e.Col < 2)
                            e.Cancel = true;
                        else if (e.Col != 2 && e.Col != 4 && e.Col != 6)
                            e.Cancel = true;
                    }
                    else if ((e.Row - (ROW_CHANNEL + SUBROW_CHANNEL_CALI_CONTENT)) % CHANNEL_ROW_COUNT == 0)
                    {
                        // Calibration sub-rows allow columns 2 to 5.
                        if (e.Col < 2 || e.Col > 5)
                            e.Cancel = true;
                    }
                    else if ((e.Row - (ROW_CHANNEL + SUBROW_CHANNEL_DESC_CONTENT)) % CHANNEL_ROW_COUNT == 0)
                    {
                        // Description sub-rows allow columns 2 and 3 only.
                        if (e.Col < 2 || e.Col > 3)
                            e.Cancel = true;
                    }
                    else if ((e.Row - (ROW_CHANNEL + SUBROW_CHANNEL_MODE_CONTENT)) % CHANNEL_ROW_COUNT == 0)
                    {
                        if (e.Col < 2)
                            e.Cancel = true;

                        // Column 4 of the mode sub-row depends on the channel type. The channel
                        // index comes from the block's header-row UserData, and the edit is
                        // allowed only if CFileFrame reports that type as configurable.
                        if (e.Col == 4)
                        {
                            CellRange cr = LoggerStatus.GetCellRange(e.Row - SUBROW_CHANNEL_MODE_CONTENT, 0, e.Row - SUBROW_CHANNEL_MODE_CONTENT, 1);
                            int channel = (int)cr.UserData;

                            e.Cancel = !CFileFrame.GetIsChannelConfigurable((lg.Channels[channel]).ChannelType);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToUserAndToUserDebug, true, false);
            }
        }

        private void LoggerStatus_ChangeEdit(object sender, EventArgs e)
        {
            try
            {
                // While a description-row cell from column 2 to the last column is being edited,
                // the text editor is capped at 100 characters.
                if (LoggerStatus.RowSel == ROW_DESCRIPTION && (LoggerStatus.ColSel >= 2 && LoggerStatus.ColSel <= LoggerStatus.Cols.Count - 1))
                {
                    (LoggerStatus.Editor as TextBox).MaxLength = 100;
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToUserAndToUserDebug, true, false);
            }
        }

        private void LoggerStatus_Resize(object sender, System.EventArgs e)
        {
            try
            {
                // With more than two columns, columns 0 and 1 each get Width/(n+2), and the rest
                // share what remains minus 4. For example, a width of 800 with 6 columns gives
                // 800/8 = 100 each, then (800-200)/4-4 = 146 for each of the others.
                if (LoggerStatus.Cols.Count > 2)
                {
                    for (int index = 0; index < LoggerStatus.Cols.Count; index++)
                    {
                        if (index == 0 || index == 1)
                            LoggerStatus.Cols[index].Width = (this.Width / (LoggerStatus.Cols.Count + 2));
                        else
                            LoggerStatus.Cols[index].Width = (this.Width - (LoggerStatus.Cols[0].Width * 2)) / (LoggerStatus.Cols.Count - 2) - 4;
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToUserAndToUserDebug, true, false);
            }
        }

        private void LoggerStatus_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                int currentRow = LoggerStatus.MouseRow;

                // Tooltips appear only while the preference is on. When it is off, the ToolTipOn
                // flag is cleared and the current tooltip is left as it is.
                if (Preferences.PrefsSingleton.ToolTips)
                {
                    // any other channels
                    if (currentRow >= ROW_CHANNEL && ((currentRow - ROW_CHANNEL) % CHANNEL_ROW_COUNT) == 0)
                    {
                        if (LoggerStatus.MouseCol == 0 || LoggerStatus.MouseCol == 1)
                        {
                            int channel = (currentRow - (int)this.ROW_CHANNEL) / CHANNEL_ROW_COUNT;

                            // The tooltip shows the channel type only over columns 0–1 of a header
                            // row whose index is within lg.Channels. Every other position clears
                            // the tooltip text.
                            if (channel >= 0 && channel < lg.Channels.Count)
                            {
                                string defineInfo = this.ChtypeCaption + ": " + lg.Channels[channel].ChannelTypeDescription;
                                toolTip1.SetToolTip(LoggerStatus, defineInfo);
                            }
                            else
                                toolTip1.SetToolTip(LoggerStatus, "");
                        }
                        else
                            toolTip1.SetToolTip(LoggerStatus, "");
                    }
                    else
                        toolTip1.SetToolTip(LoggerStatus, "");
                }
                else
                    ToolTipOn = false;
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToUserAndToUserDebug, true, false);
            }
        }

        /// <summary>
        /// Tab is marked handled here, in the editor's KeyDown and in KeyPressEdit, so pressing Tab
        /// never takes effect inside the grid. Only security exceptions are caught, and they are
        /// shown under the logger name.
        /// </summary>
        private void LoggerStatus_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Tab)
                    e.Handled = true;
            }
            catch (System.Security.SecurityException se)
            {
                Preferences.PrefsSingleton.PromptMsg(lg.LoggerName, se.Message, (int)OutputKey.ToUserAndToUserDebug);
            }
        }

        private void LoggerStatus_KeyDownEdit(object sender, C1.Win.C1FlexGrid.KeyEditEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Tab)
                    e.Handled = true;
            }
            catch (System.Security.SecurityException se)
            {
                Preferences.PrefsSingleton.PromptMsg(lg.LoggerName, se.Message, (int)OutputKey.ToUserAndToUserDebug);
            }
        }

        private void LoggerStatus_KeyPressEdit(object sender, C1.Win.C1FlexGrid.KeyPressEditEventArgs e)
        {
            try
            {
                if (e.KeyChar == '\t')
                    e.Handled = true;
            }
            catch (System.Security.SecurityException se)
            {
                Preferences.PrefsSingleton.PromptMsg(lg.LoggerName, se.Message, (int)OutputKey.ToUserAndToUserDebug);
            }
        }

        /// <summary>
        /// Each button handler does no work itself and passes its matching BaseLoggerEventKey to
        /// the logger's BLogger.OnLoggerEvent.
        /// </summary>
        private void buttonVChannelWizard_Click(object sender, System.EventArgs e)
        {
            try
            {
                lg.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.VirtualChannelWizard);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToUserAndToUserDebug, true, false);
            }
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                lg.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.OK);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToUserAndToUserDebug, true, false);
            }
        }

        private void buttonApply_Click(object sender, System.EventArgs e)
        {
            try
            {
                lg.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.Apply);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToUserAndToUserDebug, true, false);
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                lg.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.Cancel);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToUserAndToUserDebug, true, false);
            }
        }

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            try
            {
                lg.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.Help);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToUserAndToUserDebug, true, false);
            }
        }

        /// <summary>
        /// Lays out the buttons from right to left: Cancel sits 13 pixels from the right edge, and
        /// each next button sits its own width plus 13 to the left of the previous one. For
        /// example, a width of 500 with 75-pixel buttons gives Cancel 412, Apply 324, OK 236,
        /// wizard 148 and Help 16.
        /// </summary>
        private void groupButtons_Resize(object sender, System.EventArgs e)
        {
            try
            {
                int buttonCancelLeft = 0;
                int buttonApplyLeft = 0;
                int buttonOKLeft = 0;
                int buttonVChannelLeft = 0;
                int buttonHelpLeft = 0;

                buttonCancelLeft = groupButtons.Width - (buttonCancel.Width + 13);

                // If Cancel itself does not fit, every button is placed at 0, because the other
                // positions keep their initial value.
                if (buttonCancelLeft < 0)
                    buttonCancelLeft = 0;
                else
                {
                    buttonApplyLeft = buttonCancelLeft - (buttonApply.Width + 13);

                    // A button that would start left of 0 is instead placed 13 pixels left of the
                    // previous button, or at 0 if that button is already at 0, so buttons may
                    // overlap in a narrow group.
                    if (buttonApplyLeft < 0)
                    {
                        if (buttonCancelLeft > 0)
                            buttonApplyLeft = buttonCancelLeft - 13;
                        else
                            buttonApplyLeft = 0;
                    }

                    buttonOKLeft = buttonApplyLeft - (buttonOK.Width + 13);

                    if (buttonOKLeft < 0)
                    {
                        if (buttonApplyLeft > 0)
                            buttonOKLeft = buttonApplyLeft - 13;
                        else
                            buttonOKLeft = 0;
                    }

                    buttonVChannelLeft = buttonOKLeft - (buttonVChannelWizard.Width + 13);

                    if (buttonVChannelLeft < 0)
                    {
                        if (buttonOKLeft > 0)
                            buttonVChannelLeft = buttonOKLeft - 13;
                        else
                            buttonVChannelLeft = 0;
                    }

                    // Help is pinned 16 pixels from the left. It moves only when the wizard button
                    // has been pushed left of 16, and then goes 13 pixels left of the wizard
                    // button or to 0.
                    buttonHelpLeft = 16;

                    if (buttonVChannelLeft < buttonHelpLeft)
                    {
                        if (buttonVChannelLeft > 0)
                            buttonHelpLeft = buttonVChannelLeft - 13;
                        else
                            buttonHelpLeft = 0;
                    }
                }

                // Positions are all computed before any button is moved, so every button is placed
                // in one pass from the final values.
                buttonCancel.Left = buttonCancelLeft;
                buttonApply.Left = buttonApplyLeft;
                buttonOK.Left = buttonOKLeft;
                buttonVChannelWizard.Left = buttonVChannelLeft;
                buttonHelp.Left = buttonHelpLeft;
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name + lg.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ToUserAndToUserDebug, true, false);
            }
        }
    }
}
