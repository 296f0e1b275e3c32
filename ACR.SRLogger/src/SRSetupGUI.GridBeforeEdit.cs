/*
 * Decides, just before each SmartReaderGrid cell is edited, whether the edit may go ahead and
 * which combo-box choices the cell offers. Most decisions depend on the logger model
 * (IsLoggerPre20K), on other cells in row 3 and on per-channel settings. Rows 6 to 37 form eight
 * four-row blocks, one per channel: a title row, an equation row, a read-only row and a settings
 * row whose column 4 opens only when that channel is spanning. GetLoggerCapacity turns the
 * sampling settings into a recording duration string. Both methods report exceptions through
 * PromptMsg instead of throwing.
 */
using System;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRDrivers;
using System.Resources;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace ACR.SRLogger
{
	public partial class SRSetupGUI : System.Windows.Forms.UserControl
	{
		#region Smart Reader GUI

		//Before Edit SmartReaderGrid Values
		private void SmartReaderGrid_BeforeEdit(object sender, RowColEventArgs e)
		{
			// Builds a pipe-separated combo list for row 3. A cancelled case leaves it empty, so
			// that column's ComboList is cleared at the end of the row-3 branch.
			string SprStatusComboString = String.Empty;
			// Used only for the row 5, column 1 option list.
			string SprOptionsComboString = String.Empty;
			try 
			{
				switch (e.Row)
				{
					case 3:
						switch (e.Col)
						{
							case 1:
								if (m_objSmartReader.IsLoggerPre20K())
								{
									e.Cancel = true;
								}
								else
								{
									SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
									// Produces "0|1|2|3|4|5|", six choices with a trailing
									// separator; pre-20K loggers cannot edit this cell.
									for (int i=0;i<=5;i++) SprStatusComboString += String.Format("{0}|",i);
								}
								break;
							case 2:
								if (m_objSmartReader.IsLoggerPre20K())
								{
									e.Cancel = true;
								}
								else
								{
									SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
									// Offers 0 to 23, 24 choices.
									for (int i=0; i<24; i++) SprStatusComboString += String.Format("{0}|", i);
								}
								break;
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								// Pre-20K loggers get 0 to 34, and newer loggers 0 to 59.
								if (m_objSmartReader.IsLoggerPre20K())
								{
									for (int i=0;i<=34;i++) SprStatusComboString += String.Format("{0}|",i);
								}
								else
								{
									for (int i=0;i<=59;i++) SprStatusComboString += String.Format("{0}|",i);
								}
								break;
							case 4:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								// The non-short-circuit & reads all three cells. When columns 1 to
								// 3 are all "0", the list starts at 8 ("8|12|...|56|", 13
								// entries); otherwise it starts at 0 (15 entries, in steps of 4 up
								// to 56).
								if ((SmartReaderGrid[3,1].ToString()=="0" & SmartReaderGrid[3,2].ToString()=="0" & SmartReaderGrid[3,3].ToString()=="0"))
								{
									for (int i=8;i<=56;i=i+4) SprStatusComboString += String.Format("{0}|",i);
								}
								else
								{
									for (int i=0;i<=56;i=i+4) SprStatusComboString += String.Format("{0}|",i);
								}
								break;
                            case 5:
                                // Values of 1 or more offer localized Enabled/Disabled and 0
                                // blocks the edit. A negative value takes neither branch, which
                                // leaves the list empty and the edit allowed.
                                if (m_objSmartReader.m_IsQuestion >= 1)
                                {
                                    SmartReaderGrid.FocusRect = FocusRectEnum.Solid;
                                    SprStatusComboString = String.Format("{0}|{1}", SRLogger.RM.GetString("Enabled", SRLogger.CI), SRLogger.RM.GetString("Disabled", SRLogger.CI));
                                }
                                else if (m_objSmartReader.m_IsQuestion == 0)
                                {
                                    SmartReaderGrid.FocusRect = FocusRectEnum.None;
                                    e.Cancel=true;
                                }
                                break;
							case 0:
								SmartReaderGrid.FocusRect=FocusRectEnum.None; 
								e.Cancel=true;
								break;
						}
						// Runs for every row-3 column, cancelled ones included, so a blocked
						// column has its ComboList set to the empty string.
						SmartReaderGrid.Cols[e.Col].ComboList = SprStatusComboString;
						break;
					case 1:
					case 2:
					case 4:
						switch (e.Col)
						{
							case 0:case 1:case 2:case 3:case 4:case 5:
								SmartReaderGrid.FocusRect=FocusRectEnum.None; e.Cancel=true;
								break;
						}
						break;
					case 5:
						switch (e.Col)
						{
							case 1:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								// Pre-20K loggers only support FIFO, so the list is set and then
								// the edit is cancelled at the end of this case, leaving just that
								// one value in the column's list.
								if (m_objSmartReader.IsLoggerPre20K())
								{
									SprOptionsComboString = String.Format("{0}",SRLogger.RM.GetString("FIFO",SRLogger.CI));
								}
								else
								{
									SprOptionsComboString = String.Format("{0}|{1}",SRLogger.RM.GetString("SWF",SRLogger.CI),SRLogger.RM.GetString("FIFO",SRLogger.CI));
								}
								SmartReaderGrid.Cols[e.Col].ComboList = SprOptionsComboString;
								if (m_objSmartReader.IsLoggerPre20K()==true){e.Cancel=true;}
								break;
							case 2:
								if (m_objSmartReader.IsLoggerPre20K()==true)
								{
									e.Cancel=true;
								}
								else 
								{
									SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
									// In C1FlexGrid a ComboList of "..." shows an ellipsis button
									// instead of a drop-down list.
									SmartReaderGrid.Cols[e.Col].ComboList = "...";
								}
								break;
							case 0:
							case 3:
							case 4:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
					// Title row of each channel block: only column 0 is editable, with an empty
					// ComboList that gives a plain text editor.
					case 6:
					case 10:
					case 14:
					case 18:
					case 22:
					case 26:
					case 30:
					case 34:
						switch (e.Col)
						{
							case 0:
								SmartReaderGrid.Cols[e.Col].ComboList = "";
								break;
							case 1:
							case 2:
							case 3:
							case 4:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
					// Equation row of channel 0. Column 3 uses the channel's EquationDescription
					// as the combo list exactly as stored, and every other column is locked.
					case 7:
						switch (e.Col)
						{
							case 0:
							case 1:
							case 2:
							case 4:
							case 5:
								e.Cancel=true;
								break;
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList=m_objSmartReader.Channels[0].EquationDescription;
								break;
						}
						break;
					// Third row of each channel block; all six columns are read-only.
					case 8:
					case 12:
					case 16:
					case 20:
					case 24:
					case 28:
					case 32:
					case 36:
						switch (e.Col)
						{
							case 0:
							case 1:
							case 2:
							case 3:
							case 4:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
					// Settings row of channel 0. Columns 1 to 3 are edited as free text, and
					// column 4 opens only when the channel is spanning. The same pattern repeats
					// at rows 13, 17, ... 37 with indexes 1 to 7.
					case 9:
						switch (e.Col)
						{
							case 1:
							case 2:
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList="";
								break;
							case 4:
								// The indexer value grows by one per block: row 9 uses 0, row 13
								// uses 1, and so on up to row 37 using 7.
								if (m_objSmartReader[0].IsSpanning)
								{
									SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
									SmartReaderGrid.Cols[e.Col].ComboList="";
								}
								else 
								{
									e.Cancel=true;
								}
								break;
							case 0:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
					case 13:
						switch (e.Col)
						{
							case 1:
							case 2:
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList="";
								break;
							case 4:
								if(m_objSmartReader[1].IsSpanning)
								{
									SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
									SmartReaderGrid.Cols[e.Col].ComboList="";
								}
								else 
								{
									e.Cancel=true;
								}
								break;
							case 0:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
					case 17:
						switch (e.Col)
						{
							case 1:
							case 2:
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList="";
								break;
							case 4:
								if(m_objSmartReader[2].IsSpanning)
								{
									SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
									SmartReaderGrid.Cols[e.Col].ComboList="";
								}
								else 
								{
									e.Cancel=true;
								}
								break;
							case 0:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
					case 21:
						switch (e.Col)
						{
							case 1:
							case 2:
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList="";
								break;
							case 4:
								if(m_objSmartReader[3].IsSpanning)
								{
									SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
									SmartReaderGrid.Cols[e.Col].ComboList="";
								}
								else 
								{
									e.Cancel=true;
								}
								break;
							case 0:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
					case 25:
						switch (e.Col)
						{
							case 1:
							case 2:
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList="";
								break;
							case 4:
								if(m_objSmartReader[4].IsSpanning)
								{
									SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
									SmartReaderGrid.Cols[e.Col].ComboList="";
								}
								else 
								{
									e.Cancel=true;
								}
								break;
							case 0:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
					case 29:
						switch (e.Col)
						{
							case 1:
							case 2:
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList="";
								break;
							case 4:
								if(m_objSmartReader[5].IsSpanning)
								{
									SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
									SmartReaderGrid.Cols[e.Col].ComboList="";
								}
								else 
								{
									e.Cancel=true;
								}
								break;
							case 0:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
					case 33:
						switch (e.Col)
						{
							case 1:
							case 2:
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList="";
								break;
							case 4:
								if(m_objSmartReader[6].IsSpanning)
								{
									SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
									SmartReaderGrid.Cols[e.Col].ComboList="";
								}
								else 
								{
									e.Cancel=true;
								}
								break;
							case 0:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
					case 37:
						switch (e.Col)
						{
							case 1:
							case 2:
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList="";
								break;
							case 4:
								if(m_objSmartReader[7].IsSpanning)
								{
									SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
									SmartReaderGrid.Cols[e.Col].ComboList="";
								}
								else 
								{
									e.Cancel=true;
								}
								break;
							case 0:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
					// Equation rows 11 to 35 repeat row 7's logic for Channels[1] to Channels[7],
					// with a step of four rows per channel.
					case 11:
						switch (e.Col)
						{
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList=m_objSmartReader.Channels[1].EquationDescription;
								break;
							case 0:
							case 1:
							case 2:
							case 4:
							case 5:
                                e.Cancel = true;
								break;
						}
						break;
					case 15:
						switch (e.Col)
						{
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList=m_objSmartReader.Channels[2].EquationDescription;
								break;
							case 0:
							case 1:
							case 2:
							case 4:
							case 5:
								SmartReaderGrid.FocusRect=FocusRectEnum.None;
								e.Cancel=true;
								break;
						}
						break;
					case 19:
						switch (e.Col)
						{
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList=m_objSmartReader.Channels[3].EquationDescription;
								break;
							case 0:
							case 1:
							case 2:
							case 4:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
					case 23:
						switch (e.Col)
						{
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList=m_objSmartReader.Channels[4].EquationDescription;
								break;
							case 0:
							case 1:
							case 2:
							case 4:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
					case 27:
						switch (e.Col)
						{
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList=m_objSmartReader.Channels[5].EquationDescription;
								break;
							case 0:
							case 1:
							case 2:
							case 4:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
					case 31:
						switch (e.Col)
						{
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList=m_objSmartReader.Channels[6].EquationDescription;
								break;
							case 0:
							case 1:
							case 2:
							case 4:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
					case 35:
						switch (e.Col)
						{
							case 3:
								SmartReaderGrid.FocusRect=FocusRectEnum.Solid;
								SmartReaderGrid.Cols[e.Col].ComboList=m_objSmartReader.Channels[7].EquationDescription;
								break;
							case 0:
							case 1:
							case 2:
							case 4:
							case 5:
								e.Cancel=true;
								break;
						}
						break;
				}
			} 
			catch (Exception ex) 
			{
                // The exception is not rethrown. Whatever e.Cancel and ComboList were set to
                // before the failure stays in effect.
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(m_objSmartReader.LoggerName + " SmartReaderGrid_BeforeEdit", ex.Message, PromptType.Err);
			}
		}
		#endregion
		//Get Logger Capacity
		private string GetLoggerCapacity(long m_samplinginterval)
		{
			try
			{
				long m_capacity;
				int m_noActive = m_objSmartReader.NoActive;
				// Total sample storage, shared equally among the active channels.
				Int64 m_size = 32767; //data size in Samples

				//calc. logger sampling interval
				m_samplinginterval = m_objSmartReader.Period * m_objSmartReader.Interval * m_objSmartReader.Increment;
				// With no active channels the division would throw DivideByZeroException, so
				// capacity is forced to 0.
				if (m_noActive > 0) 
				{
					// Integer division comes first. With 4 active channels and an interval of 10:
					// 32767 / 4 = 8191, and 8191 × 10 = 81910.
					m_capacity = ((m_size / m_noActive) * m_samplinginterval);
				}
				else 
				{
					m_capacity = 0;
				}
				String m_time = m_objSmartReader.ConvertToTime(m_capacity);
				// A result of four blanks from ConvertToTime is shown as " 0" instead of an
				// empty-looking cell.
				if (m_time == "    ")
				{
					return " 0";
				}
				else
				{
					return m_time;
				}
			}
			
			catch(Exception ex)
			{

                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(m_objSmartReader.LoggerName + " GetLoggerCapacity", ex.Message, PromptType.Err);
				// Callers receive an empty string after a failure, once the error prompt has been
				// shown.
				return string.Empty;

			}
		}

		
    }
}
