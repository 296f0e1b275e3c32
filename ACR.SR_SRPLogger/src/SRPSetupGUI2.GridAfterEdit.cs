/*
 * Applies each finished cell edit in the LoggerStatus grid to the logger object lg, then writes
 * lg's value back to the grid or reformats the grid so it shows what lg now holds. Rows above
 * ROW_CHANNEL hold logger-wide settings: description, sample mode and interval, memory use and
 * alarm dial-out. Rows from ROW_CHANNEL down form repeated blocks of CHANNEL_ROW_COUNT rows, one
 * block per channel. Most branches compare the new cell value with lg and return early when
 * nothing changed, so an unchanged value usually leaves IsDirty alone. Sample-rate and memory
 * edits finish by refreshing the interval controls and the end-time cell; channel edits may also
 * push equation and alarm changes through lg.
 */
namespace ACR.SR_SRPLogger {
   using System;
   using ACR.PRIVONO.TRPublic;
   using System.Windows.Forms;
   using ACR.PRIVONO.TRDrivers;
   using System.Reflection;
   using C1.Win.C1FlexGrid;
   using System.Collections;
   using ACR.PRIVONO.TRFileFrames;
   using System.Collections.Specialized;
   
   /// <summary>
   /// Summary description for SRPSetupGUI2.
   /// </summary>
   public partial class SRPSetupGUI2 : UserControl {

      /// <summary>
      /// Handles the grid's after-edit event, using e.Row to choose between logger-wide rows and
      /// channel blocks. The channel part reads RowSel and ColSel rather than e.Row and e.Col, so
      /// it depends on the selection still being on the edited cell. Every exception inside the
      /// handler ends in the catch block at the bottom, so a bad cast on an empty or unexpected
      /// cell produces an error prompt and never reaches the grid control.
      /// </summary>
      private void LoggerStatus_AfterEdit(object sender, RowColEventArgs e) {
         try {
            // Every row index below ROW_CHANNEL is a logger-wide setting; the else branch handles
            // the per-channel blocks.
            if (e.Row < this.ROW_CHANNEL) {
               //Description
               if ((e.Row == this.ROW_DESCRIPTION) && (e.Col >= 2)
                  && (e.Col <= this.LoggerStatus.Cols.Count - 1)) {
                  // The description spans columns 2 through the last column as one range, so the
                  // whole range is read as a single string.
                  CellRange range = this.LoggerStatus.GetCellRange(e.Row,
                     2, 
                     e.Row,
                     this.LoggerStatus.Cols.Count - 1);

                  // Storing into lg and then writing lg's value back makes the grid show what the
                  // logger object kept, which may differ from the typed text.
                  this.lg.LoggerDescription = (string)range.Data;
                  range.Data = this.lg.LoggerDescription;
               }

               // The sampling row holds the sample-mode selector in columns 2 and 3 and the
               // battery-switch checkbox in columns 4 and 5.
               if (e.Row == this.ROW_SAMPLING_CONTENT) {

                  if ((e.Col == 4) || (e.Col == 5)) {
                     // Columns 4 and 5 are read together as one range, and its data is the
                     // battery-switch checkbox value.
                     CellRange range = this.LoggerStatus.GetCellRange(e.Row, 4, e.Row, 5);
                     this.lg.IsBatterySwitchEnabled = (bool)range.Data;
                     //special case for battery switch logger
                     if (this.lg.IsBatterySwitchSupported == true &&
                        this.lg.IsBatterySwitchEnabled == true &&
                        this.lg.SampleRate < 1) {
                        // With a supported and enabled battery switch the sample rate is kept at 1
                        // or more; for example, a rate of 0.5 becomes 1.
                        this.lg.SampleRate = 1;
                     }
                  } else if ((e.Col == 2) || (e.Col == 3)) {
                     // Leaving when the chosen mode already matches IsFastSampleMode avoids
                     // marking the logger dirty and recomputing a rate that is already correct.
                     SampleMode sm = (SampleMode)this.LoggerStatus[e.Row, e.Col];

                     if (sm == SampleMode.Fast && this.lg.IsFastSampleMode)
                        return;
                     else if (sm == SampleMode.Normal && !this.lg.IsFastSampleMode)
                        return;

                     this.lg.IsDirty = true;

                     if (sm == SampleMode.Fast) {
                        // Fast mode uses this fixed period, and the rate is the product of
                        // interval, reads-before-save and period, as in the normal branch.
                        this.lg.m_Period = 2.712673611111111e-007; ;
                        this.lg.SampleRate = this.lg.m_Interval * this.lg.m_ReadsB4Save * this.lg.m_Period;
                        //Sample rate has to be in one of the defined range
                        for (int ii = 0; ii < this.lg.m_FastSampleList.Length; ii++) {
                           if (this.lg.SampleRate < lg.m_FastSampleList[ii]) {
                              this.lg.SampleRate = this.lg.m_FastSampleList[ii > 0 ? ii - 1 : 0];
                              break;
                           }
                        }
                        // Whatever the list gives, fast mode never goes below 0.025.
                        if (this.lg.SampleRate < 0.025)
                           this.lg.SampleRate = 0.025;

                        this.lg.IsFastSampleMode = true;
                        // Entering fast mode turns off the logger alarm and the battery switch in
                        // lg, and the following lines clear the matching grid cells so the grid
                        // agrees with lg.
                        this.lg.LoggerAlarm.IsEnabled = false;
                        this.lg.IsBatterySwitchEnabled = false;
                        if (this.lg.IsBatterySwitchSupported) {
                           // The battery-switch checkbox cells only change when the logger
                           // supports the switch.
                           CellRange range = this.LoggerStatus.GetCellRange(e.Row, 4, e.Row, 5);
                           range.Data = false;
                        }
                        // The alarm was set to false just above, so the grid checkbox is tested
                        // and cleared when it is still checked.
                        if (this.lg.IsAlarmDialoutSupported && this.LoggerStatus.GetCellCheck(this.ROW_ALARM_CAP, 0) == CheckEnum.Checked) {
                           this.LoggerStatus.SetCellCheck(this.ROW_ALARM_CAP, 0, CheckEnum.Unchecked);
                        }
                     } else {
                        // Normal mode uses a period of 1/4096 (about 0.000244) and a floor of 1;
                        // for example, interval 2048 with 1 read before save gives 0.5, which is
                        // raised to 1.
                        this.lg.IsFastSampleMode = false;
                        this.lg.m_Period = (double)1 / (double)4096;
                        this.lg.SampleRate = this.lg.m_Interval * this.lg.m_ReadsB4Save * this.lg.m_Period;
                        if (this.lg.SampleRate < (double)1)
                           this.lg.SampleRate = (double)1;
                     }
                  }

                  // These two refreshes also run after a battery-switch edit, so the interval
                  // cells and the end time follow any rate that was forced up.
                  this.UpdateSampleIntervalControls();
                  this.UpdateEndTimeCell();
               }

               // The interval row holds hours in column 2, minutes in 3, seconds in 4 and
               // milliseconds in 5, each kept in a Sample_ field. Normal mode adds hours, minutes
               // and seconds with a floor of 1, while fast mode adds minutes, seconds and
               // milliseconds with a floor of 0.025.
               if (e.Row == this.ROW_INTERVAL_CONTENT) {

                  if (e.Col == 2) {
                     this.lg.IsDirty = true;
                     // Hours only enter the normal-mode sum; for example, 1 hour, 2 minutes and 3
                     // seconds give 3600 + 120 + 3 = 3723.
                     this.Sample_Hour = (ushort)this.LoggerStatus[e.Row, e.Col];
                     double interval = this.Sample_Sec + this.Sample_Hour * 3600 + this.Sample_Min * 60;
                     if (interval < 1)
                        interval = 1;
                     this.lg.SampleRate = interval;
                  } else if (e.Col == 3) {
                     this.lg.IsDirty = true;
                     // In fast mode the milliseconds count and the hours do not; for example, 0
                     // minutes, 0 seconds and 10 milliseconds give 0.01, which is raised to 0.025.
                     if (this.lg.IsFastSampleMode) {
                        this.Sample_Min = (ushort)this.LoggerStatus[e.Row, e.Col];
                        double interval = this.Sample_Min * 60 + this.Sample_Sec + this.Sample_MilliSec / 1000;
                        if (interval < 0.025)
                           interval = 0.025;
                        this.lg.SampleRate = interval;
                     } else {
                        // Normal-mode sum with a floor of 1, so 0 hours, 0 minutes and 0 seconds
                        // give 1.
                        this.Sample_Min = (ushort)this.LoggerStatus[e.Row, e.Col];
                        double interval = this.Sample_Sec + this.Sample_Hour * 3600 + this.Sample_Min * 60;
                        if (interval < 1)
                           interval = 1;
                        this.lg.SampleRate = interval;
                     }
                  } else if (e.Col == 4) {
                     this.lg.IsDirty = true;
                     if (this.lg.IsFastSampleMode) {
                        this.Sample_Sec = (ushort)this.LoggerStatus[e.Row, e.Col];
                        // Casting to double keeps the fractional part of the milliseconds, so 250
                        // milliseconds add 0.25.
                        double interval = this.Sample_Min * 60 + this.Sample_Sec + (double)this.Sample_MilliSec / 1000;
                        if (interval < 0.025)
                           interval = 0.025;
                        this.lg.SampleRate = interval;
                     } else {
                        this.Sample_Sec = (ushort)this.LoggerStatus[e.Row, e.Col];
                        double interval = this.Sample_Sec + this.Sample_Hour * 3600 + this.Sample_Min * 60;
                        if (interval < 1)
                           interval = 1;
                        this.lg.SampleRate = interval;
                     }
                  } else if (e.Col == 5) {
                     this.lg.IsDirty = true;
                     // The milliseconds column always uses the fast-mode formula, whatever
                     // IsFastSampleMode holds.
                     this.Sample_MilliSec = (double)this.LoggerStatus[e.Row, e.Col];
                     double interval = this.Sample_Min * 60 + this.Sample_Sec + this.Sample_MilliSec / 1000;
                     if (interval < 0.025)
                        interval = 0.025;
                     this.lg.SampleRate = interval;
                  }

                  // These refreshes run for every edit on the interval row, including columns that
                  // changed nothing.
                  this.UpdateSampleIntervalControls();
                  this.UpdateEndTimeCell();
               } else if (e.Row == this.ROW_MEMORY_CONTENT) {

                  if (e.Col == 2) {
                     // Memory use is a two-way choice between StopWhenFull and FIFO, mirrored in
                     // lg.IsStopWhenFullMode; an unchanged choice returns before anything is
                     // marked dirty.
                     MemoryUsage memoryUse = (MemoryUsage)this.LoggerStatus[e.Row, e.Col];

                     if (memoryUse == MemoryUsage.StopWhenFull && this.lg.IsStopWhenFullMode)
                        return;
                     else if (memoryUse == MemoryUsage.FIFO && !this.lg.IsStopWhenFullMode)
                        return;

                     this.lg.IsDirty = true;

                     if (memoryUse == MemoryUsage.StopWhenFull) {
                        this.lg.IsStopWhenFullMode = true;
                        // The caption cells from column 5 to the end of the memory caption row
                        // switch between the localized "EndTime" and "Capacity" texts to match the
                        // chosen mode.
                        CellRange range = this.LoggerStatus.GetCellRange(this.ROW_MEMORY_CAP,
                           5,
                           this.ROW_MEMORY_CAP,
                           this.LoggerStatus.Cols.Count - 1);
                        range.Data = SR_SRPLogger.RM.GetString("EndTime", SR_SRPLogger.CI);
                     } else {
                        this.lg.IsStopWhenFullMode = false;
                        CellRange range = this.LoggerStatus.GetCellRange(this.ROW_MEMORY_CAP,
                           5,
                           this.ROW_MEMORY_CAP,
                           this.LoggerStatus.Cols.Count - 1);
                        range.Data = SR_SRPLogger.RM.GetString("Capacity", SR_SRPLogger.CI);
                     }

                     // The end-time cell is recalculated because it depends on the memory mode
                     // just chosen.
                     this.UpdateEndTimeCell();
                  }
               } else if (e.Row == this.ROW_ALARM_CAP) {

                  // Column 0 of the alarm caption row is the dial-out enable checkbox.
                  if (e.Col == 0) {
                     bool active = this.LoggerStatus.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked;
                     // Leaving when the checkbox already matches LoggerAlarm.IsEnabled also covers
                     // the case where fast mode cleared the checkbox after turning the alarm off
                     // itself.
                     if (active == this.lg.LoggerAlarm.IsEnabled)
                        return;
                     this.lg.IsDirty = true;

                     if (this.LoggerStatus.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked) {
                        this.lg.LoggerAlarm.IsEnabled = true;
                     } else {
                        this.lg.LoggerAlarm.IsEnabled = false;
                     }

                     // The rows one and three below the caption hold the alarm settings, and they
                     // are only editable while the alarm is enabled.
                     if (this.lg.LoggerAlarm.IsEnabled) {
                        this.LoggerStatus.Rows[e.Row + 1].AllowEditing = true;
                        this.LoggerStatus.Rows[e.Row + 3].AllowEditing = true;
                     } else {
                        this.LoggerStatus.Rows[e.Row + 1].AllowEditing = false;
                        this.LoggerStatus.Rows[e.Row + 3].AllowEditing = false;
                     }
                  }
               } else if (e.Row == this.ROW_ALARM_TIMING_CONTENT) {
                  // The timing row is marked dirty on any edit, before the column is checked.
                  this.lg.IsDirty = true;

                  if (e.Col == 2) {
                     // The first-call delay is stored as entered; writing it back shows lg's
                     // stored value.
                     this.lg.LoggerAlarm.DelayBeforeFirstCalls = (uint)this.LoggerStatus[e.Row, e.Col];
                     this.LoggerStatus[e.Row, e.Col] = this.lg.LoggerAlarm.DelayBeforeFirstCalls;
                  } else if (e.Col == 4) {
                     // The grid value is multiplied by 60 for storage and divided by 60 for
                     // display; for example, 5 is stored as 300 and shown again as 5.
                     this.lg.LoggerAlarm.DelayBetweenCalls = (uint)this.LoggerStatus[e.Row, e.Col] * 60;
                     this.LoggerStatus[e.Row, e.Col] = this.lg.LoggerAlarm.DelayBetweenCalls / 60;
                  } else if (e.Col == 6) {
                     this.lg.LoggerAlarm.DelayAfterBackup = (uint)this.LoggerStatus[e.Row, e.Col] * 60;
                     this.LoggerStatus[e.Row, e.Col] = this.lg.LoggerAlarm.DelayAfterBackup / 60;
                  }
               } else if (e.Row == this.ROW_ALARM_BAUD_CONTENT) {
                  this.lg.IsDirty = true;
                  if (e.Col == 2) {
                     // The baud rate sits in column 2, and setting it needs the SRX-specific alarm
                     // type, so the cast fails for any other alarm class.
                     SRXBaudRate srxBaud = (SRXBaudRate)this.LoggerStatus[e.Row, e.Col];
                     ((CSRXLoggerAlarm)this.lg.LoggerAlarm).BaudRateSRX = srxBaud;
                  } else if ((e.Col >= 3)
                              && (e.Col <= this.LoggerStatus.Cols.Count - 1)) {
                     // The phone number spans columns 3 through the last column as one range.
                     CellRange range = this.LoggerStatus.GetCellRange(e.Row,
                        3,
                        e.Row,
                        this.LoggerStatus.Cols.Count - 1);

                     this.lg.LoggerAlarm.PhoneNumber = (string)range.Data;
                     range = this.LoggerStatus.GetCellRange(e.Row,
                        3,
                        e.Row,
                        this.LoggerStatus.Cols.Count - 1);
                     // The range is fetched again and given lg's stored phone number, so the grid
                     // shows what the alarm object kept.
                     range.Data = this.lg.LoggerAlarm.PhoneNumber;
                  }
               }
            } else {
               int channel;
               // Finds the first row of the block holding the selection by integer division. With
               // ROW_CHANNEL 10, CHANNEL_ROW_COUNT 6 and RowSel 19, (19 - 10) / 6 = 1, so the
               // block starts at row 16.
               int channelRow = ((this.LoggerStatus.RowSel - this.ROW_CHANNEL) / this.CHANNEL_ROW_COUNT) * this.CHANNEL_ROW_COUNT +
                  this.ROW_CHANNEL;
               CellRange range = this.LoggerStatus.GetCellRange(channelRow, 0, channelRow, 1);
               // The channel index is kept as UserData on the first two cells of the block's first
               // row, and it is used to index lg.Channels below.
               channel = (int)range.UserData;

               if (this.CHANNEL_ROW_COUNT > 0) {
                  // A remainder of 0 means the selection is on the block's first row, where column
                  // 0 is the channel's enable checkbox.
                  if ((this.LoggerStatus.RowSel - this.ROW_CHANNEL) % this.CHANNEL_ROW_COUNT == 0) {
                     if (this.LoggerStatus.ColSel == 0) {
                        CheckEnum abled = this.LoggerStatus.GetCellCheck(this.LoggerStatus.RowSel,
                           this.LoggerStatus.ColSel);
                        // The two early returns leave when the checkbox already matches IsActive,
                        // so only a real toggle marks the logger dirty.
                        if (abled == CheckEnum.Checked && this.lg.Channels[channel].IsActive)
                           return;

                        if (abled != CheckEnum.Checked && !this.lg.Channels[channel].IsActive)
                           return;

                        //Warn user if this channel is compensation for other channels
                        //before disable it
                        if (abled == CheckEnum.Unchecked) {
                           // Looks for another channel that uses this one as its compensation
                           // channel. The index stops below Channels.Count only when one is found,
                           // and the warning is shown then, but the channel is still disabled
                           // afterward.
                           int i;
                           for (i = 0; i < this.lg.Channels.Count; i++) {
                              if (channel == i)
                                 continue;
                              if (((CSRXChannel)this.lg.Channels[i]).CompensateChannel == channel)
                                 break;
                           }
                           if (i < this.lg.Channels.Count)
                              MessageBox.Show(this,
                                 SR_SRPLogger.RM.GetString("DisableChannelWarning", SR_SRPLogger.CI),
                                 this.lg.LoggerName,
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Warning);
                        }
                        this.lg.IsDirty = true;
                        // The active state follows the checkbox: only Checked counts as active.
                        this.lg.Channels[channel].IsActive = (abled == CheckEnum.Checked);
                     }
                  } else if ((this.LoggerStatus.RowSel - (this.ROW_CHANNEL + this.SUBROW_CHANNEL_DESC_CONTENT)) % 
                     this.CHANNEL_ROW_COUNT == 0) {
                     // The channel description spans columns 2 and 3, so they are read as one
                     // range; an unchanged text returns without marking the logger dirty.
                     if (this.LoggerStatus.ColSel == 2) {
                        range = this.LoggerStatus.GetCellRange(this.LoggerStatus.RowSel,
                           2,
                           this.LoggerStatus.RowSel, 
                           3);
                        if ((string)range.Data == this.lg.Channels[channel].Description)
                           return;
                        this.lg.IsDirty = true;
                        this.lg.Channels[channel].Description = (string)range.Data;
                        // Writing back the stored description makes the grid show what the channel
                        // kept.
                        range.Data = this.lg.Channels[channel].Description;
                     }
                  } else {
                     if ((this.LoggerStatus.RowSel - (this.ROW_CHANNEL + this.SUBROW_CHANNEL_MODE_CONTENT)) % 
                        this.CHANNEL_ROW_COUNT == 0) {
                        // On the mode row, columns 5 through the end hold the equation selector,
                        // whose cell value is an equation number read as ushort.
                        if (this.LoggerStatus.ColSel == 5 || this.LoggerStatus.ColSel == 6) {
                           range = this.LoggerStatus.GetCellRange(this.LoggerStatus.RowSel,
                              5,
                              this.LoggerStatus.RowSel, 
                              this.LoggerStatus.Cols.Count - 1);
                           // An equation change records the old and new numbers and passes them to
                           // ChangeEquation; the channel itself stores the number as a byte.
                           if (this.lg.Channels[channel].Equation != (ushort)range.Data) {
                              this.lg.IsDirty = true;
                              LoggerEquationChangedArgs eqArgs;
                              eqArgs = new LoggerEquationChangedArgs();

                              eqArgs.OldEquation = this.lg.Channels[channel].Equation;
                              this.lg.Channels[channel].Equation = (byte)(ushort)range.Data;
                              eqArgs.NewEquation = (ushort)range.Data;
                              eqArgs.LoggerName = this.lg.LoggerName;
                              eqArgs.Channel = channel;
                              this.lg.ChangeEquation(ACR.PRIVONO.TRDrivers.FileFrameKey.eqpSR,
                                 eqArgs, true);
                              // Dial-out alarm limits depend on the equation, so they are
                              // recomputed with the channel's temperature compensation and the
                              // alarm cells are redrawn.
                              if (this.lg.IsAlarmDialoutSupported) {
                                 this.lg.UpdateAlarms(channel, this.GetChannelTempComp(channel));
                                 this.UpdateAlarm(channel);
                              }
                           }
                        } else if (this.LoggerStatus.ColSel == 2 ||
                              this.LoggerStatus.ColSel == 3) {
                           // Columns 2 and 3 hold the spot-read checkbox, read as one range.
                           range = this.LoggerStatus.GetCellRange(this.LoggerStatus.RowSel,
                              2,
                              this.LoggerStatus.RowSel, 
                              3);
                           this.lg.IsDirty = true;
                           this.lg.Channels[channel].IsSpotRead = (bool)range.Data;
                        } else if (this.LoggerStatus.ColSel == 4) {
                           // Column 4 holds the range/gain choice as an integer order, which is
                           // only applied when the channel type is configurable and the order
                           // actually changes.
                           range = this.LoggerStatus.GetCellRange(this.LoggerStatus.RowSel,
                              4,
                              this.LoggerStatus.RowSel, 
                              4);
                           CSRXChannel chSR = (CSRXChannel)this.lg.Channels[channel];
                           if (CFileFrame.GetIsChannelConfigurable(chSR.ChannelType)) {
                              int info = (int)range.Data;
                              if (chSR.RangeGainMapping.Order != info) {
                                 this.lg.IsDirty = true;
                                 CSRXRangeGainMapping tmp = new CSRXRangeGainMapping(chSR);
                                 // GetChannelConfigInfo supplies the new mapping; a null result
                                 // leaves the channel as it was, apart from the dirty flag set
                                 // above.
                                 tmp = this.lg.GetChannelConfigInfo(chSR, info);
                                 if (tmp != null) {
                                    // A new setup is needed only when the new mapping names a
                                    // different channel type number than the current one; this is
                                    // decided before the mapping is replaced.
                                    this.NeedSetup[channel] = !(tmp.ChannelTypeNumber ==
                                       chSR.RangeGainMapping.ChannelTypeNumber);
                                    chSR.RangeGainMapping = tmp;
                                    chSR.RangeGainMapping.Description = this.lg.GetChannelDescription(tmp.ChannelTypeNumber);
                                    if (this.NeedSetup[channel]) {
                                       LoggerEventArgs evtArgs = new LoggerEventArgs();

                                       // The status request carries the serial number, the channel
                                       // number and the high byte of the channel flags produced by
                                       // the SRX protocol object.
                                       evtArgs.LoggerSN = this.lg.SerialNumber;
                                       evtArgs.LoggerChannelNumber = Convert.ToByte(this.lg.Channels[channel].ChannelNumber);
                                       evtArgs.LoggerChannelFlagsHiByte = this.lg.m_ProtocolSRX.ConvertChannelFlag(chSR)[1];

                                       this.lg.RequestGetChannelStatus(evtArgs);
                                       range = this.LoggerStatus.GetCellRange(this.LoggerStatus.RowSel,
                                          5,
                                          this.LoggerStatus.RowSel, 
                                          this.LoggerStatus.Cols.Count - 1);
                                       ListDictionary map = new ListDictionary();
                                       // Equations valid for the new channel type are fetched into
                                       // map, copied into a new dictionary and set as the data map
                                       // of this channel's equation column style, so the dropdown
                                       // lists only those equations.
                                       bool retrieved = this.lg.RetrieveAvailableEquationsFromDB((ChannelTypeKey)chSR.RangeGainMapping.ChannelTypeNumber,
                                          ref map);
                                       if (retrieved) {
                                          ListDictionary eqMap = new ListDictionary();
                                          bool gotData = false;

                                          foreach (DictionaryEntry mapItem in map) {
                                             eqMap.Add(mapItem.Key, mapItem.Value);
                                          }
                                          this.EquationStyles[channel].DataMap = (System.Collections.IDictionary)eqMap;

                                          // The first key in the new map becomes the selected
                                          // equation; the loop exists only to take that one entry.
                                          foreach (DictionaryEntry item in eqMap) {
                                             range.Data = (ushort)item.Key;
                                             gotData = true;
                                             break;
                                          }
                                          if (!gotData) {
                                             // With an empty map, an "Unknown" entry for the
                                             // current equation is added so the cell still has a
                                             // label, and no equation change is sent.
                                             eqMap.Add((ushort)chSR.Equation, String.Format("{0}: Unknown", chSR.Equation));
                                          } else {
                                             LoggerEquationChangedArgs eqArgs = new LoggerEquationChangedArgs();

                                             // Old equation 0 is passed because the channel type
                                             // changed, so no earlier equation applies to the new
                                             // type.
                                             eqArgs.OldEquation = 0;
                                             this.lg.Channels[channel].Equation = (byte)(ushort)range.Data;
                                             eqArgs.NewEquation = (ushort)range.Data;
                                             eqArgs.LoggerName = this.lg.LoggerName;
                                             eqArgs.Channel = channel;

                                             this.lg.ChangeEquation(FileFrameKey.eqpSR,
                                                eqArgs, true);
                                             if (this.lg.IsAlarmDialoutSupported) {
                                                this.lg.UpdateAlarms(channel, this.GetChannelTempComp(channel));
                                                this.UpdateAlarm(channel);
                                             }
                                          }
                                       }
                                    } //if (this.NeedSetup[channel])
                                 }
                              }
                           }
                        }
                     } else if ((this.LoggerStatus.RowSel - (this.ROW_CHANNEL + this.SUBROW_CHANNEL_ALARM_CAP)) % 
                                 this.CHANNEL_ROW_COUNT == 0) {

                        // On the alarm caption row, column 2 enables the high alarm and column 4
                        // the low alarm; each returns early when the checkbox already matches the
                        // stored flag.
                        if (this.LoggerStatus.ColSel == 2) {
                           CheckEnum aboveEnabled = this.LoggerStatus.GetCellCheck(this.LoggerStatus.RowSel,
                              this.LoggerStatus.ColSel);
                           if (aboveEnabled == CheckEnum.Checked && this.lg.Channels[channel].ChannelAlarm.IsHighAlarmEnabled)
                              return;
                           if (aboveEnabled != CheckEnum.Checked && !this.lg.Channels[channel].ChannelAlarm.IsHighAlarmEnabled)
                              return;

                           this.lg.IsDirty = true;
                           this.lg.Channels[channel].ChannelAlarm.IsHighAlarmEnabled = (aboveEnabled == CheckEnum.Checked);
                        } else if (this.LoggerStatus.ColSel == 4) {
                           CheckEnum belowEnabled = this.LoggerStatus.GetCellCheck(this.LoggerStatus.RowSel,
                              this.LoggerStatus.ColSel);
                           if (belowEnabled == CheckEnum.Checked && this.lg.Channels[channel].ChannelAlarm.IsLowAlarmEnabled)
                              return;
                           if (belowEnabled != CheckEnum.Checked && !this.lg.Channels[channel].ChannelAlarm.IsLowAlarmEnabled)
                              return;

                           this.lg.IsDirty = true;
                           this.lg.Channels[channel].ChannelAlarm.IsLowAlarmEnabled = (belowEnabled == CheckEnum.Checked);
                        }
                     } else if ((this.LoggerStatus.RowSel - (this.ROW_CHANNEL + this.SUBROW_CHANNEL_ALARM_CONTENT)) % 
                                 this.CHANNEL_ROW_COUNT == 0) {

                        if (this.LoggerStatus.ColSel == 2) {
                           //above this level
                           double aboveValue;

                           // An empty cell returns before the cast to double, leaving the alarm
                           // unchanged.
                           if (this.LoggerStatus[e.Row, e.Col] == null)
                              return;
                           aboveValue = (double)this.LoggerStatus[e.Row, e.Col];

                           // The low limit sits two columns to the right, and the high limit must
                           // stay above it.
                           double belowValue = (double)this.LoggerStatus[e.Row, e.Col + 2];

                           // When the high value is not above the low one, a warning is shown. If
                           // the stored high alarm is still above the low one the cell goes back
                           // to it and nothing else changes; otherwise the cell becomes the low
                           // value and processing goes on. For example, with low 10 and a typed 8,
                           // a stored 15 is restored, while a stored 5 gives 10.
                           if (aboveValue <= belowValue) {
                              MessageBox.Show(this,
                                 SR_SRPLogger.RM.GetString("HighAlarmLowerThanLowAlarm", SR_SRPLogger.CI),
                                 this.lg.LoggerName,
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Warning);
                              if (this.lg.Channels[channel].ChannelAlarm.HighAlarmEng > belowValue) {
                                 this.LoggerStatus[e.Row, e.Col] = this.lg.Channels[channel].ChannelAlarm.HighAlarmEng;
                                 return;
                              }
                              this.LoggerStatus[e.Row, e.Col] = belowValue;
                           }

                           this.lg.IsDirty = true;
                           LoggerEngRawArgs argHigh = new LoggerEngRawArgs();

                           argHigh.Channel = channel;
                           argHigh.ChannelType = this.lg.Channels[channel].ChannelType;
                           argHigh.LoggerName = this.lg.LoggerName;
                           argHigh.Eng = (double)this.LoggerStatus[e.Row, e.Col];
                           argHigh.EventID = 3;
                           argHigh.UseArgsMaxMinLimits = true;
                           // The raw limits come from the channel's resolution mask: RawMax is its
                           // low 16 bits, and RawMin is 0 for a full 0xFFFF mask or the mask's top
                           // nibble otherwise. For mask 0xFFF0 this gives RawMax 0xFFF0 and RawMin
                           // 0xF000.
                           argHigh.RawMax = (ushort)(0xFFFF & this.lg.Channels[channel].ResolutionMask);
                           if (this.lg.Channels[channel].ResolutionMask == 0xFFFF)
                              argHigh.RawMin = 0;
                           else
                              argHigh.RawMin = (ushort)(0xF000 & this.lg.Channels[channel].ResolutionMask);
                           argHigh.Raw = argHigh.RawMin;
                           argHigh.TempComp = this.GetChannelTempComp(channel);
                           // The engineering value is converted to raw with these limits, the
                           // alarms are recomputed, and the resulting HighAlarmEng is stored as
                           // HighAlarmEngOrg and shown in the cell. Keeping the Org value lets a
                           // later temperature-compensation change start again from the entered
                           // value.
                           this.lg.ConvertEng2Raw(argHigh);
                           this.lg.UpdateAlarms(channel, argHigh.TempComp);
                           this.LoggerStatus[e.Row, e.Col] =
                                 ((CSRXChannel)this.lg.Channels[channel]).ChannelAlarm.HighAlarmEngOrg =
                                 this.lg.Channels[channel].ChannelAlarm.HighAlarmEng;
                        } else if (this.LoggerStatus.ColSel == 4) {
                           //below this level
                           double belowValue;

                           if (this.LoggerStatus[e.Row, e.Col] == null)
                              return;
                           belowValue = (double)this.LoggerStatus[e.Row, e.Col];

                           // The high limit sits two columns to the left, and the low limit must
                           // stay below it.
                           double aboveValue = (double)this.LoggerStatus[e.Row, e.Col - 2];

                           // Mirrors the high-limit check: a stored low alarm still below the high
                           // one is restored with an immediate grid refresh; otherwise the cell
                           // becomes the high value and is converted.
                           if (aboveValue <= belowValue) {
                              MessageBox.Show(this,
                                 SR_SRPLogger.RM.GetString("HighAlarmLowerThanLowAlarm", SR_SRPLogger.CI),
                                 this.lg.LoggerName,
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Warning);
                              if (this.lg.Channels[channel].ChannelAlarm.LowAlarmEng < aboveValue) {
                                 this.LoggerStatus[e.Row, e.Col] = this.lg.Channels[channel].ChannelAlarm.LowAlarmEng;
                                 this.LoggerStatus.Update();
                                 return;
                              }
                              this.LoggerStatus[e.Row, e.Col] = aboveValue;
                           }

                           this.lg.IsDirty = true;
                           LoggerEngRawArgs argLow = new LoggerEngRawArgs();

                           argLow.Channel = channel;
                           argLow.ChannelType = this.lg.Channels[channel].ChannelType;
                           argLow.LoggerName = this.lg.LoggerName;
                           argLow.Eng = (double)this.LoggerStatus[e.Row, e.Col];
                           // EventID 2 marks the low alarm here, while the high-alarm conversions
                           // use 3.
                           argLow.EventID = 2;
                           argLow.UseArgsMaxMinLimits = true;
                           argLow.RawMax = (ushort)(0xFFFF & this.lg.Channels[channel].ResolutionMask);
                           if (this.lg.Channels[channel].ResolutionMask == 0xFFFF)
                              argLow.RawMin = 0;
                           else
                              argLow.RawMin = (ushort)(0xF000 & this.lg.Channels[channel].ResolutionMask);
                           argLow.Raw = argLow.RawMin;
                           argLow.TempComp = this.GetChannelTempComp(channel);
                           this.lg.ConvertEng2Raw(argLow);
                           this.lg.UpdateAlarms(channel, argLow.TempComp);
                           // The low result is kept in LowAlarmEngOrg for the same reason as the
                           // high one.
                           this.LoggerStatus[e.Row, e.Col] =
                                 ((CSRXChannel)this.lg.Channels[channel]).ChannelAlarm.LowAlarmEngOrg =
                                 this.lg.Channels[channel].ChannelAlarm.LowAlarmEng;
                        } else if (this.LoggerStatus.ColSel == 6) {
                           //temperature compensation
                           if (this.LoggerStatus[e.Row, e.Col] == null)
                              return;
                           this.lg.IsDirty = true;
                           double tempBase;
                           // The entered value is turned into the base unit by removing the
                           // display offset and dividing by the scale; for example, offset 10,
                           // scale 2 and an entry of 50 give 20.
                           tempBase = ((double)this.LoggerStatus[e.Row, e.Col] - this.lg.m_TempCompDisplayUnitOffset)/
                              this.lg.m_TempCompDisplayUnitScale;
                           // Every channel that shares this channel's compensation channel,
                           // provided it is non-negative, has its high and low alarms converted
                           // again from their Org values with the new base temperature. A channel
                           // with a negative compensation channel is skipped.
                           for (int i = 0; i < this.lg.Channels.Count; i++) {
                              if (((CSRXChannel)this.lg.Channels[i]).CompensateChannel ==
                                 ((CSRXChannel)this.lg.Channels[channel]).CompensateChannel
                                 && ((CSRXChannel)this.lg.Channels[i]).CompensateChannel >= 0) {

                                 LoggerEngRawArgs argHigh = new LoggerEngRawArgs();

                                 argHigh.Channel = i;
                                 argHigh.ChannelType = this.lg.Channels[i].ChannelType;
                                 argHigh.LoggerName = this.lg.LoggerName;
                                 argHigh.Eng = ((CSRXChannel)this.lg.Channels[i]).ChannelAlarm.HighAlarmEngOrg;
                                 argHigh.EventID = 3;
                                 argHigh.UseArgsMaxMinLimits = true;
                                 argHigh.RawMax = (ushort)(0xFFFF & this.lg.Channels[i].ResolutionMask);
                                 if (this.lg.Channels[i].ResolutionMask == 0xFFFF)
                                    argHigh.RawMin = 0;
                                 else
                                    argHigh.RawMin = (ushort)(0xF000 & this.lg.Channels[i].ResolutionMask);
                                 argHigh.Raw = argHigh.RawMin;
                                 argHigh.TempComp = tempBase;
                                 this.lg.ConvertEng2Raw(argHigh);
                           
                                 LoggerEngRawArgs argLow = new LoggerEngRawArgs();

                                 argLow.Channel = i;
                                 argLow.ChannelType = this.lg.Channels[i].ChannelType;
                                 argLow.LoggerName = this.lg.LoggerName;
                                 argLow.Eng = ((CSRXChannel)this.lg.Channels[i]).ChannelAlarm.LowAlarmEngOrg;
                                 argLow.EventID = 2;
                                 argLow.UseArgsMaxMinLimits = true;
                                 argLow.RawMax = (ushort)(0xFFFF & this.lg.Channels[i].ResolutionMask);
                                 if (this.lg.Channels[i].ResolutionMask == 0xFFFF)
                                    argLow.RawMin = 0;
                                 else
                                    argLow.RawMin = (ushort)(0xF000 & this.lg.Channels[i].ResolutionMask);
                                 argLow.Raw = argLow.RawMin;
                                 argLow.TempComp = tempBase;
                                 this.lg.ConvertEng2Raw(argLow);
                                 // Each affected channel's alarms are recomputed and redrawn
                                 // inside the loop, not only the edited one.
                                 this.lg.UpdateAlarms(i, tempBase);
                                 this.UpdateAlarm(i);
                              }
                           }
                        }
                     } else if ((this.LoggerStatus.RowSel - (this.ROW_CHANNEL + this.SUBROW_CHANNEL_CALI_CONTENT)) %
                                 this.CHANNEL_ROW_COUNT == 0) {
                        // Calibration columns 2 to 5 hold the low, mid, high and extended points;
                        // each returns early when the float value is unchanged and writes lg's
                        // stored value back.
                        if (this.LoggerStatus.ColSel == 2) {
                           if (this.LoggerStatus[e.Row, e.Col] == null)
                              return;
                           if (this.lg.Channels[channel].CalibrationLow == (float)this.LoggerStatus[e.Row, e.Col])
                              return;

                           this.lg.IsDirty = true;
                           this.lg.Channels[channel].CalibrationLow = (float)this.LoggerStatus[e.Row, e.Col];
                           this.LoggerStatus[e.Row, e.Col] = this.lg.Channels[channel].CalibrationLow;
                        } else if (this.LoggerStatus.ColSel == 3) {
                           if (this.lg.Channels[channel].CalibrationMid == (float)this.LoggerStatus[e.Row, e.Col])
                              return;

                           this.lg.Channels[channel].CalibrationMid = (float)this.LoggerStatus[e.Row, e.Col];
                           this.LoggerStatus[e.Row, e.Col] = this.lg.Channels[channel].CalibrationMid;
                        } else if (this.LoggerStatus.ColSel == 4) {
                           if (this.lg.Channels[channel].CalibrationHigh == (float)this.LoggerStatus[e.Row, e.Col])
                              return;

                           this.lg.Channels[channel].CalibrationHigh = (float)this.LoggerStatus[e.Row, e.Col];
                           this.LoggerStatus[e.Row, e.Col] = this.lg.Channels[channel].CalibrationHigh;
                        } else if (this.LoggerStatus.ColSel == 5) {
                           if (this.lg.Channels[channel].CalibrationExt == (float)this.LoggerStatus[e.Row, e.Col])
                              return;

                           this.lg.Channels[channel].CalibrationExt = (float)this.LoggerStatus[e.Row, e.Col];
                           this.LoggerStatus[e.Row, e.Col] = this.lg.Channels[channel].CalibrationExt;
                        }
                        // This runs after any calibration edit that did not return early,
                        // including other columns. It marks the logger dirty and sends a status
                        // update with the logger's XML so listeners get the new calibration.
                        this.lg.IsDirty = true;
                        LoggerStatusUpdatedArgs statusArgs = new LoggerStatusUpdatedArgs();
                        statusArgs.LoggerName = this.lg.LoggerName;
                        this.lg.MakeXML(ref statusArgs.StatusXML);
                        this.lg.StatusUpdated(statusArgs);
                     }
                  }
               }
               // Any channel edit that gets this far refreshes the end-time cell.
               this.UpdateEndTimeCell();
            } // if (e.Row >= ROW_CHANNEL)
         } catch (Exception ex) {
            // The error prompt gets the method name joined with lg's ExcptInfo and the declaring
            // type's name.
            Preferences.PrefsSingleton.PromptErrorMsg(ex,
               MethodBase.GetCurrentMethod().Name + this.lg.ExcptInfo,
               MethodBase.GetCurrentMethod().DeclaringType.Name,
               OutputKey.OUTPUT_OPERATION,
               true,
               false);
         }
      }
   }
}
