/*
 * Copies edited values from SmartReaderGrid back into m_objSmartReader: calibration and span for
 * each flagged channel, and a logging interval in seconds built from the day, hour, minute and
 * second cells. Both methods report any exception through PromptMsg and stop there.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ACR.PRIVONO.TRPublic;

namespace ACR.SRLogger
{
	public partial class SRSetupGUI : UserControl
	{
		public void GetSmartReaderGridValues ()
		{
			string strChannels = string.Empty; 
			string sbin = string.Empty;
			
			try
			{
				// Each character of sbin flags one channel; "1" means that channel's grid row is
				// read below.
				sbin = m_objSmartReader.ExtractFlagBits(m_objSmartReader.m_intChannels);
				
				//Checks to see which Channels are active
				for (int i=0; i <= 7; i++)
				{
					if (m_objSmartReader.Channels[i].IsActive)
					{
						strChannels = string.Format("{0}1", strChannels);
					}
					else
					{
						strChannels = string.Format("{0}0", strChannels);
					}
				}
				
				var row = 7;
				var index = 0;
				var nextRow = 9;
				
				// Eight passes (row 7 to 35 in steps of 4), one per channel index 0 to 7, reading
				// from nextRow, so index 2 reads grid row 17. A failed conversion or a flag string
				// under eight characters jumps to the catch, leaving earlier channels already
				// updated.
				while ( row <= 35 )
				{
					if ( string.Equals(sbin.Substring(index,1), "1"))
					{
						m_objSmartReader[index].CalibrationLow = System.Convert.ToDouble(SmartReaderGrid.GetDataDisplay(nextRow,1));
						m_objSmartReader[index].CalibrationMid = System.Convert.ToDouble(SmartReaderGrid.GetDataDisplay(nextRow,2));
						m_objSmartReader[index].CalibrationHigh = System.Convert.ToDouble(SmartReaderGrid.GetDataDisplay(nextRow,3));

						if (m_objSmartReader[index].IsSpanning)
						{
							m_objSmartReader[index].FactSpan = System.Convert.ToDouble(SmartReaderGrid.GetDataDisplay(nextRow,4));
						}
					}
					index += 1;
					nextRow += 4;
					row += 4;
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg(string.Format("{0} GetSmartReaderGridValues",m_objSmartReader.LoggerName), ex.Message, TitanFlags.MsgType.Err);
			}
		}

		private long SetIntervalTime ()
		{
			long lngDayInterval = 0L;
			long lngHrInterval = 0L;
			long lngMinInterval = 0L;
			long lngSecInterval = 0L;
			long lngTimerInterval = 0L;
			int intDay = 0;
			int intHr = 0;
			int intMin = 0;
			int intSec = 0;
			
			try
			{
				//Reads the values in the grid for the time interval
				intDay = System.Convert.ToInt32(SmartReaderGrid.GetDataDisplay(3,1).Trim());
				intHr = System.Convert.ToInt32(SmartReaderGrid.GetDataDisplay(3,2).Trim());
				intMin = System.Convert.ToInt32(SmartReaderGrid.GetDataDisplay(3,3).Trim());
				intSec = System.Convert.ToInt32(SmartReaderGrid.GetDataDisplay(3,4).Trim());
				
				// Days and hours count from 1 with no upper limit, while minutes and seconds count
				// only from 1 to 59, so 75 seconds adds nothing. Example: 1 day, 2 hours, 30
				// minutes gives 86400 + 7200 + 1800 = 95400.
				if (intDay >= 1)
				{
					lngDayInterval = intDay * 86400L;
				}
				if (intHr >=1)
				{
					lngHrInterval = intHr * 3600L;
				}
				if ((intMin >= 1) && (intMin <= 59))
				{
					lngMinInterval = intMin * 60L;
				}
				if ((intSec >= 1) && (intSec <= 59))
				{
					lngSecInterval = intSec;
				}
				
				lngTimerInterval = lngDayInterval + lngHrInterval + lngMinInterval + lngSecInterval;
				
				return lngTimerInterval;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptMsg(string.Format("{0} SetIntervalTime", m_objSmartReader.LoggerName), ex.Message, TitanFlags.MsgType.Err);
				return 0L;
			}
		}
	}
}
