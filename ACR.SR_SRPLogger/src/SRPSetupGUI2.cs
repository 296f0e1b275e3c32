/*
 * Keeps the setup grid LoggerStatus in step with the logger object lg, and reads some cells back
 * into lg. It writes the sample interval, battery switch count, memory end time, calibration,
 * alarm limits, temperature compensation and live readings into grid cells.
 * UpdateSampleIntervalControls is the main refresh path: it calls UpdateReadsB4Save before and
 * after its work, and ends with UpdateBatterySwitchDelay so the count is checked against the new
 * rate. Channel rows are found as ROW_CHANNEL plus channel index times CHANNEL_ROW_COUNT plus a
 * sub-row offset, and changes to lg set IsDirty. Exceptions are caught in each method and reported
 * through the preferences singleton instead of propagating.
 */
namespace ACR.SR_SRPLogger
{
	using System;
	using System.Collections.Specialized;
	using System.Reflection;
	using C1.Win.C1FlexGrid;
	using ACR.PRIVONO.TRPublic;
	using System.Windows.Forms;
	
	/// <summary>
	/// Setup User Control
	/// </summary>
	public partial class SRPSetupGUI2 : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Reads the count typed in the sampling row, column 6, and limits it so that count ×
		/// m_Period × 2 does not exceed SampleRate. An over-limit value is snapped down to a ladder
		/// of steps: 410, 820, 1230, 1640, 2048, then 4096 and its multiples up to 32768. For
		/// example, with m_Period 0.001 and SampleRate 2, an entry of 1500 gives a limit of 1000
		/// and the count becomes 820. The kept value is written back to the cell so the grid shows
		/// it.
		/// </summary>
		private void UpdateBatterySwitchDelay()
		{
			try{
				if(!lg.IsBatterySwitchSupported) {
					return;
				}
				UInt16 temp;

				CellRange TimesAtRange = LoggerStatus.GetCellRange(ROW_SAMPLING_CONTENT, 6);
				// The cell must hold a boxed UInt16; any other type makes the cast throw, and the
				// catch below reports it with lg left unchanged.
				temp = (UInt16)TimesAtRange.Data;
				if(temp*lg.m_Period*2 > lg.SampleRate)
				{

					// The limit is the largest count whose time, count × m_Period × 2, still fits
					// inside one sample interval.
					temp = (ushort)(lg.SampleRate/(lg.m_Period*2));
					int lastcount = 410;
					int retval = lastcount;
					// retval trails one step behind lastcount, so when lastcount first passes the
					// limit, retval is the last step at or below it. When the limit is below 410,
					// the first step, 410, is still chosen. When the limit is 36864 or more, no
					// step passes it and the counter keeps its old value.
					while(lastcount<=32768)
					{
						retval = lastcount;
						if(lastcount<2048) {
							lastcount+=410;
							// Steps of 410 reach 2050 on the fifth step, so that step is pinned to
							// 2048 and the next pass takes the exact-match branch to 4096.
							if(lastcount>2048) {
								lastcount = 2048;
							}
						} else if(lastcount == 2048) {
							lastcount = 4096;
						} else if(lastcount >= 4096) {
							lastcount += 4096;
						}

						if(lastcount>temp)
						{
							// Only a changed value marks lg dirty, so running again with the same
							// input does not flag unsaved changes.
							if(lg.BatterySwitchCounter == retval)
							{
								break;
							}
							else
							{
								lg.BatterySwitchCounter = (ushort)retval;
								lg.IsDirty = true;
								break;
							}
						}
					}

				}
				else
				{
					// A count within the limit is kept as typed, without snapping to the ladder.
					if(lg.BatterySwitchCounter!=temp)
					{
						lg.BatterySwitchCounter = temp;
						lg.IsDirty = true;
					}
				}

				
				TimesAtRange.Data = lg.BatterySwitchCounter;
				
			}catch(Exception ec)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ec,MethodInfo.GetCurrentMethod().Name+lg.ExcptInfo ,MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.PROMPT_DEBUG_ERROR, true,false);
			}
		}
		/// <summary>
		/// called when loggerstatus received and need to update Sample Interval filed
		/// </summary>
		private void UpdateSampleIntervalControls()
		{
			try{
				UpdateReadsB4Save();
				
				// On loggers with fast sampling, the header cell above the milliseconds column is
				// labelled and styled only while fast mode is on, and blanked otherwise.
				if(lg.IsFastSampleSupported) {
					CellRange UnitCell = LoggerStatus.GetCellRange(ROW_INTERVAL_CONTENT, 5,ROW_INTERVAL_CONTENT, 5);

					if(lg.IsFastSampleMode) {
						LoggerStatus[ROW_INTERVAL_CONTENT-1, 5] = string.Format("{0}", SR_SRPLogger.RM.GetString("Millisecond", SR_SRPLogger.CI));
						UnitCell.Style = LoggerStatus.Styles["SampleMilliSecStyle"];
					} else {
						UnitCell.Style = LoggerStatus.Styles["LeftBlank_Style"];
						LoggerStatus[ROW_INTERVAL_CONTENT-1, 5] = "";
					}
				}

				// Fast mode splits SampleRate, in seconds, into minutes, seconds and milliseconds
				// with hours held at zero; for example, 1.25 shows 0 min, 1 s, 250 ms and 75.5
				// shows 1 min, 15 s, 500 ms. Sample_Min, Sample_Sec and Sample_MilliSec are kept
				// equal to what the cells show.
				if(lg.IsFastSampleMode) {
					Sample_Hour		= 0;
					LoggerStatus[ROW_SAMPLING_CONTENT, 2]	= SampleMode.Fast;
					LoggerStatus[ROW_INTERVAL_CONTENT, 2]	= "0"; //hour
					LoggerStatus[ROW_INTERVAL_CONTENT, 3]	= "0 ";//min
					double tmpd = lg.SampleRate;
					if(tmpd >= 1) {//sec
						if(tmpd < 60) {
							   LoggerStatus[ROW_INTERVAL_CONTENT, 4]  =string.Format("{0}  ",(int)tmpd);
								Sample_Sec= (ushort)tmpd;
								Sample_Min = 0;
							// Casting to long drops the fraction, so subtracting from SampleRate
							// leaves only the sub-second part, which is scaled by 1000 for the
							// milliseconds cell.
							tmpd = (long)tmpd;
							tmpd = lg.SampleRate - tmpd;
							tmpd*=1000;
							LoggerStatus[ROW_INTERVAL_CONTENT, 5] = string.Format("{0}   ", Convert.ToInt16(tmpd));//mSec
								Sample_MilliSec = tmpd;
						}
						else{
							tmpd = (long)tmpd;
							tmpd = lg.SampleRate - tmpd;
							tmpd *=1000;
							LoggerStatus[ROW_INTERVAL_CONTENT, 5] = string.Format("{0}   ", Convert.ToInt16(tmpd));//mSec
								Sample_MilliSec = tmpd;
							Sample_Min = (ushort)(lg.SampleRate/60);
							LoggerStatus[ROW_INTERVAL_CONTENT, 3] = string.Format("{0} ",Sample_Min);
							Sample_Sec = (ushort)((int)lg.SampleRate%60);
							LoggerStatus[ROW_INTERVAL_CONTENT, 4] = string.Format("{0}  ", Sample_Sec);
						}
					}
					else				 {
						// Rates below one second go wholly to the milliseconds cell; for example,
						// 0.05 shows 0 min, 0 s, 50 ms.
						Sample_Sec = 0;
						Sample_Min = 0;
						tmpd *= 1000;
						LoggerStatus[ROW_INTERVAL_CONTENT, 3] = "0 ";
						LoggerStatus[ROW_INTERVAL_CONTENT, 4] = "0  ";
						LoggerStatus[ROW_INTERVAL_CONTENT, 5] = string.Format("{0}   ", Convert.ToInt16(tmpd));
							Sample_MilliSec = tmpd;
					}
				}
				else {
					// The seconds drop-down normally lists 0 to 59. When the battery switch is
					// enabled and its time, counter × m_Period × 2, exceeds the rate, the list
					// starts at that time rounded; for example, counter 410 with period 0.01 gives
					// 8.2, so the list runs from 8 to 59.
					ListDictionary listdict = new ListDictionary();

					if(lg.IsBatterySwitchEnabled)
					{
						if(lg.BatterySwitchCounter*lg.m_Period*2 > lg.SampleRate)
						{
							for(int i= (int)Math.Round(lg.BatterySwitchCounter*lg.m_Period*2,0);i<60;i++)
								listdict.Add(i, string.Format("{0} ", i));
							this.SampleSecStyle.DataMap = listdict;
						}
						else
						{
							for(int i=0; i< 60; i++)
								listdict.Add(i, string.Format("{0} ", i));
							this.SampleSecStyle.DataMap = listdict;
						}
					}
					else
					{
						for(int i=0; i< 60; i++)
							listdict.Add(i, string.Format("{0} ", i));
						this.SampleSecStyle.DataMap = listdict;
					}


					// Normal mode splits the whole seconds with integer division; for example,
					// 3725 gives 1 h, 2 min, 5 s. Any fraction of SampleRate is dropped, and the
					// milliseconds field is cleared.
					LoggerStatus[ROW_SAMPLING_CONTENT, 2]	= SampleMode.Normal;
					double lSampleInterval = lg.SampleRate;
					Int64 intvalue;
					intvalue	= (Int64)lSampleInterval/3600;
					Sample_Hour	= (ushort)intvalue;
					LoggerStatus[ROW_INTERVAL_CONTENT, 2]	= string.Format("{0}", intvalue); //hour
					intvalue	= (Int64)lSampleInterval%3600;
					LoggerStatus[ROW_INTERVAL_CONTENT, 3]	= string.Format("{0} ", intvalue/60); //min
					Sample_Min = (ushort)(intvalue/60);
					intvalue	%= 60; // change to sec
					LoggerStatus[ROW_INTERVAL_CONTENT, 4]	= string.Format("{0}  ", intvalue); //sec
					Sample_Sec = (ushort)(intvalue);
					Sample_MilliSec = 0;
					LoggerStatus[ROW_INTERVAL_CONTENT, 5]	= "   ";
		
				}

				// Runs after the new rate is shown so the battery switch count is limited against
				// it; UpdateReadsB4Save then runs a second time with both rate and count settled.
				UpdateBatterySwitchDelay();
				UpdateReadsB4Save();
			}
			catch(Exception ec) {
				Preferences.PrefsSingleton.PromptErrorMsg(ec,MethodInfo.GetCurrentMethod().Name+lg.ExcptInfo ,MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.PROMPT_DEBUG_ERROR, true,false);
			}
		}

		/// <summary>
		/// update other controls that depend on the memory stop/full mode and number of channel active
		/// </summary>
		private void UpdateEndTimeCell()
		{
			try{
				// The value spans the memory row from column 5 to the last column.
				CellRange EndTimeRange = LoggerStatus.GetCellRange(ROW_MEMORY_CONTENT, 5,ROW_MEMORY_CONTENT, LoggerStatus.Cols.Count-1);
				// In stop-when-full mode the cell shows the clock time when memory fills:
				// TimeDelayStart plus m_NumBlocks × 2048 × SampleRate seconds, divided among the
				// active channels. For example, 4 blocks at a 1 s rate with 2 channels gives 4096
				// s after the start; with no channels, 0.1 s is used.
				if(lg.IsStopWhenFullMode) {
					// The named style is shared, so setting its DataType affects every cell using
					// EndTimeStyle; the other branch switches it back to string.
					CellStyle lcs = LoggerStatus.Styles["EndTimeStyle"];
					lcs.DataType = typeof(System.DateTime);
					EndTimeRange.Style = lcs;
					if(lg.NumberOfActiveChannels == 0)
					{
						EndTimeRange.Data =lg.TimeDelayStart.AddSeconds(0.1);
					}
					else
					{
						System.DateTime epTime;
						epTime= lg.TimeDelayStart.AddSeconds((lg.m_NumBlocks * 2048u*lg.SampleRate)/(double)lg.NumberOfActiveChannels);
						//Fixed for situation when m_TimeDelayStart is 0 and time needed for sampling is to short for it to show
						if(epTime == lg.TimeDelayStart)
						{
							epTime = epTime.AddSeconds(0.5);
							EndTimeRange.Data = epTime;
						}
						else
						{
							EndTimeRange.Data = epTime;
						}
					}
				}else {

					// Otherwise the cell shows the same fill time as a duration string with a
					// leading space, or 0 seconds when no channel is active.
					double numofsec; 
					if(lg.NumberOfActiveChannels==0)
						numofsec = 0;
					else
						numofsec = (lg.m_NumBlocks * 2048u*lg.SampleRate)/lg.NumberOfActiveChannels;

					CellStyle lcs = LoggerStatus.Styles["EndTimeStyle"];
					lcs.DataType = typeof(System.String);
					EndTimeRange.Style = lcs;


					EndTimeRange.Data = lg.Second2DateTimeString((Int64)numofsec);
					EndTimeRange.Data=" "+EndTimeRange.Data;
				}
			}catch(Exception ec)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ec,MethodInfo.GetCurrentMethod().Name+lg.ExcptInfo ,MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.PROMPT_DEBUG_ERROR, true,false);
			}
		}
		/// <summary>
		/// Copies the four calibration values from srxCh to the lg channel with the same
		/// ChannelNumber, stops at the first match, and does nothing when none matches. Grid cells
		/// are written only where they already hold a value. lg is then marked dirty, its status
		/// XML is raised through StatusUpdated, and the end time is recomputed.
		/// </summary>
		internal void UpdateChannelCalibration(CSRXChannel srxCh) 
		{
			try {
				// Column indexes within the channel's calibration sub-row.
				const int LO_PERC = 2, MID_PERC = 3, HI_PERC = 4, HI_VALUE = 5;//sub items content offsets
				for(int i =0; i<lg.Channels.Count; i++) {
					if(lg.Channels[i].ChannelNumber==srxCh.ChannelNumber) {
						//Update
						lg.Channels[i].CalibrationLow  = srxCh.CalibrationLow;
						lg.Channels[i].CalibrationMid  = srxCh.CalibrationMid;
						lg.Channels[i].CalibrationHigh = srxCh.CalibrationHigh;
						lg.Channels[i].CalibrationExt  = srxCh.CalibrationExt;

						//Update GUI
						if(CHANNEL_ROW_COUNT>0) {//has item
							//child control update
							int rowindex = (i*CHANNEL_ROW_COUNT)+SUBROW_CHANNEL_CALI_CONTENT + ROW_CHANNEL;
							if(LoggerStatus[rowindex, LO_PERC]!=null)
							{
								LoggerStatus[rowindex, LO_PERC]  = lg.Channels[i].CalibrationLow;
							}							
							if(LoggerStatus[rowindex, MID_PERC]!=null)
							{
								LoggerStatus[rowindex, MID_PERC] = lg.Channels[i].CalibrationMid;
							}
							if(LoggerStatus[rowindex, HI_PERC]!=null)
							{
								LoggerStatus[rowindex, HI_PERC]  = lg.Channels[i].CalibrationHigh;
							}
							if(LoggerStatus[rowindex, HI_VALUE]!=null)
							{
								LoggerStatus[rowindex, HI_VALUE] = lg.Channels[i].CalibrationExt;
							}
						}
						lg.IsDirty = true;
						// MakeXML fills StatusXML by reference before the event is raised, so
						// listeners receive the updated calibration.
						ACR.PRIVONO.TRFileFrames.LoggerStatusUpdatedArgs e = new ACR.PRIVONO.TRFileFrames.LoggerStatusUpdatedArgs();
						e.LoggerName = lg.LoggerName;
						lg.MakeXML(ref e.StatusXML);
						lg.StatusUpdated(e);
						UpdateEndTimeCell();
						break;
					}
				}
			}catch(Exception ec) {
				Preferences.PrefsSingleton.PromptErrorMsg(ec,MethodInfo.GetCurrentMethod().Name+lg.ExcptInfo ,MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.PROMPT_DEBUG_ERROR, true,false);
			}
		}
		internal void UpdateChannelEquations(CSRXChannel srxCh) {
			try {

			} catch(Exception ec) {
				Preferences.PrefsSingleton.PromptErrorMsg(ec,MethodInfo.GetCurrentMethod().Name+lg.ExcptInfo ,MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.PROMPT_DEBUG_ERROR, true,false);
			}
		}
		/// <summary>
		/// Alarm part Display function 
		/// </summary>
		/// <param name="ch"></param>
		public void UpdateAlarm(int ch)
		{
			CellRange alarmrange;
			try{
				// Writes the high limit and unit to columns 2 and 3, and the low limit and unit to
				// columns 4 and 5, of the channel's alarm sub-row.
				if(CHANNEL_ROW_COUNT>0) {
					string unit = lg.Channels[ch].UnitStr;
					int rowIndex = (ch*CHANNEL_ROW_COUNT) + SUBROW_CHANNEL_ALARM_CONTENT + ROW_CHANNEL;
				
					alarmrange = LoggerStatus.GetCellRange(rowIndex, 2);
					alarmrange.Data = lg.Channels[ch].ChannelAlarm.HighAlarmEng;
					alarmrange = LoggerStatus.GetCellRange(rowIndex, 3);
					alarmrange.Data = unit;
				
					alarmrange = LoggerStatus.GetCellRange(rowIndex, 4);
					alarmrange.Data 	= lg.Channels[ch].ChannelAlarm.LowAlarmEng;
					alarmrange = LoggerStatus.GetCellRange(ch*CHANNEL_ROW_COUNT+SUBROW_CHANNEL_ALARM_CONTENT+ROW_CHANNEL, 5);
					alarmrange.Data = unit;
				}
				// Refresh runs even when there are no channel rows.
				this.LoggerStatus.Refresh();
			}
			catch(Exception ec)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ec,MethodInfo.GetCurrentMethod().Name+lg.ExcptInfo ,MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.PROMPT_DEBUG_ERROR, true,false);
			}
		}
		/// <summary>
		/// Alarm part Display function  
		/// </summary>
		/// <param name="ch"></param>
		public void UpdateAlarm(int ch, double TempCompInDegC)
		{
			CellRange alarmrange;
			try
			{
				if(CHANNEL_ROW_COUNT>0)
				{
					string unit = lg.Channels[ch].UnitStr;
					int rowIndex = (ch*CHANNEL_ROW_COUNT)+SUBROW_CHANNEL_ALARM_CONTENT+ROW_CHANNEL;
				
					alarmrange = LoggerStatus.GetCellRange(rowIndex, 2);
					alarmrange.Data = lg.Channels[ch].ChannelAlarm.HighAlarmEng;
					alarmrange = LoggerStatus.GetCellRange(rowIndex, 3);
					alarmrange.Data = unit;
				
					alarmrange = LoggerStatus.GetCellRange(rowIndex, 4);
					alarmrange.Data 	= lg.Channels[ch].ChannelAlarm.LowAlarmEng;
					alarmrange = LoggerStatus.GetCellRange(ch*CHANNEL_ROW_COUNT+SUBROW_CHANNEL_ALARM_CONTENT+ROW_CHANNEL, 5);
					alarmrange.Data = unit;

					// Temperature Compensation: Degree C, F
					if(lg.Channels[ch].CompensateChannel >= 0 && LoggerStatus[rowIndex, 6] != null)
					{
						alarmrange = LoggerStatus.GetCellRange(rowIndex, 6);
						alarmrange.Data = TempCompInDegC * lg.m_TempCompDisplayUnitScale + lg.m_TempCompDisplayUnitOffset;
					}
				}
				this.LoggerStatus.Refresh();
			}
			catch(Exception ec)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ec,MethodInfo.GetCurrentMethod().Name+lg.ExcptInfo ,MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.PROMPT_DEBUG_ERROR, true,false);
			}
		}
		/// <summary>
		/// get current displayed temperature compensation in degree C
		/// </summary>
		/// <returns> if not SRXII/IP67 or not in connect realtime, then return 25C as default</returns>
		public double GetChannelTempComp(int ChannelIndex)
		{
			int rowIndex = (ChannelIndex*CHANNEL_ROW_COUNT)+SUBROW_CHANNEL_ALARM_CONTENT+ROW_CHANNEL;
			double TempCompInDegC = 25.0; //will display default 25C in following GUI
			try
			{
				if(lg.IsAlarmDialoutSupported && LoggerStatus[rowIndex, 6] != null)
				{
					// Undoes the display conversion in UpdateAlarm: with scale 1.8 and offset 32,
					// a shown 77 gives 25. The cell must hold a boxed double; otherwise the cast
					// throws and the catch returns 25. The check here is IsAlarmDialoutSupported,
					// not CompensateChannel.
					TempCompInDegC = ((double)LoggerStatus[rowIndex, 6] - this.lg.m_TempCompDisplayUnitOffset) / lg.m_TempCompDisplayUnitScale;
				}
				else
					TempCompInDegC = 25.0;
			}
			catch(Exception ec)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ec,MethodInfo.GetCurrentMethod().Name+lg.ExcptInfo ,MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.PROMPT_DEBUG_ERROR, true,false);
				TempCompInDegC = 25.0;
			}
			return TempCompInDegC;
		}
		/// <summary>
		/// Poll logger Display function
		/// </summary>
		public void UpdateRealtime()
		{
			try{
				// Skipped entirely unless there are channel rows and ROW_CHANNEL is above zero;
				// the grid is still refreshed.
				if(CHANNEL_ROW_COUNT>0 && ROW_CHANNEL > 0) {
					for(int i=0 ; i<lg.Channels.Count ;i++) {
						bool bExpand = false;
						CellRange cellrange;
						// A collapsed channel shows its reading across its header row and first
						// sub-row from column 4 onward; an expanded one uses only the first
						// sub-row.
						if(LoggerStatus.Rows[ROW_CHANNEL + i*CHANNEL_ROW_COUNT].Node.Collapsed) {
							cellrange=LoggerStatus.GetCellRange(i*CHANNEL_ROW_COUNT + ROW_CHANNEL, 4,i*CHANNEL_ROW_COUNT + 1 + ROW_CHANNEL,LoggerStatus.Cols.Count-1); 
						}else {
							bExpand = true;
							cellrange=LoggerStatus.GetCellRange(i*CHANNEL_ROW_COUNT + 1 + ROW_CHANNEL, 4,i*CHANNEL_ROW_COUNT + 1 + ROW_CHANNEL,LoggerStatus.Cols.Count-1); 
						}

						// The style follows alarm state and expansion; a condition other than
						// HIGH, LOW or NOTHING keeps RealtimeNormalStyle.
						AlarmConditionKey AlarmCurCondt;
						CellStyle lcs = LoggerStatus.Styles["RealtimeNormalStyle"];
						AlarmCurCondt = lg.GetAlarmCondition(i);       
						if(AlarmCurCondt == AlarmConditionKey.HIGH) {
							if(bExpand) {
								lcs = LoggerStatus.Styles["RealtimeAlarmHighExpandStyle"];
							}else {
								lcs = LoggerStatus.Styles["RealtimeAlarmHighStyle"];
							}
						}else if(AlarmCurCondt == AlarmConditionKey.LOW) {
							if(bExpand) {
								lcs = LoggerStatus.Styles["RealtimeAlarmLowExpandStyle"];
							}else {
								lcs = LoggerStatus.Styles["RealtimeAlarmLowStyle"];
							}
						}
						else if(AlarmCurCondt == AlarmConditionKey.NOTHING) {
							if(bExpand) {
								lcs = LoggerStatus.Styles["RealtimeNormalExpandStyle"];
							}else {
								lcs = LoggerStatus.Styles["RealtimeNormalStyle"];
							}
						}
						cellrange.Style = lcs;
									
						if(i>=0 && i<lg.Channels.Count) {
							// Channels flagged in NeedSetup show the localized NeedSetup text
							// instead of a reading, so NeedSetup needs an entry for each channel.
							// The cast requires each channel to be a CSRXChannel.
							if(!NeedSetup[i]) {
								cellrange.Data=((CSRXChannel)lg.Channels[i]).EngString;
							} else {
								cellrange.Data = SR_SRPLogger.RM.GetString("NeedSetup", SR_SRPLogger.CI);
							}
						}else {
							Preferences.PrefsSingleton.PromptMsg(lg.LoggerName, "Setup: UpdateRealtime-> Invalid index", (int)OutputKey.PROMPT_DEBUG_ERROR) ;	
						}
					}
				}
				this.LoggerStatus.Refresh();
			}catch(Exception ec) {
				Preferences.PrefsSingleton.PromptErrorMsg(ec,MethodInfo.GetCurrentMethod().Name+lg.ExcptInfo ,MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.PROMPT_DEBUG_ERROR, true,false);
			}
		}
	}
}
