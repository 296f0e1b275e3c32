/*
 * Reads DTA text files, each holding one logger's header and one column of numbered readings, and
 * adds each file to the given CFileFrame as a logger with one channel. Both public LoadDTA
 * overloads pass into one private loader. For each file it parses the lines by position and packs
 * each reading into a raw ushort. It then asks the preferences store for a matching equation and,
 * when the equation is missing or numbered 100–199, lets the user choose one through
 * frmDuplicateEqn. After all files are added it initializes equations and recalculates engineering
 * values for every logger in the frame. CI and RM are shared with frmDuplicateEqn for its
 * localized text.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.LegacyFiles
{
	/// <summary>
	/// Load DTA file
	/// </summary>
	public class ImportDTA
	{
		
		/// <summary>
		/// Culture is captured once, when the class is first used, from whichever thread triggers
		/// that; later culture changes on other threads are not seen here.
		/// </summary>
		internal static CultureInfo CI = Thread.CurrentThread.CurrentCulture; 
		/// <summary>
		/// Localized strings for the status bar and for frmDuplicateEqn are looked up here by key,
		/// together with CI.
		/// </summary>
		internal static ResourceManager RM = new ResourceManager("ACR.PRIVONO.LegacyFiles.LocString",Assembly.GetExecutingAssembly());
		/// <summary>
		/// Determines if the data is loaded or not
		/// </summary>
		public static bool IsLoaded = false;
		/// <summary>
		/// Largest number of readings the reader takes from one file (header lines end at line 16, reading stops after line 2064)
		/// </summary>
		private const int MaxReadings = 2064 - 16;
		//------------------------------------------------------------------------------
		//------------------------------------------------------------------------------
		//------------------------------------------------------------------------------
		//------------------------------------------------------------------------------

		#region Load(string[],ref CFileFrame, ref StatusBar)
		//------------------------------------------------------------------------------
		//------------------------------------------------------------------------------
		//------------------------------------------------------------------------------
		//------------------------------------------------------------------------------
		/// <param name="aa_Filenames">String Array of the files to open</param>
		public bool LoadDTA(string[] aa_Filenames, ref CFileFrame aa_CFileFrame, ref StatusBar aa_StatusBar)
		{
			// Each name is wrapped in a StruFileOpen so the string overload can reuse the
			// list-based loader; only FileName is set.
			ArrayList holder = new ArrayList(aa_Filenames.Length);
			CFileFrame.StruFileOpen holderStruct = new CFileFrame.StruFileOpen();
			for(int x=0;x<aa_Filenames.Length;x++)
			{
				holderStruct.FileName = aa_Filenames[x];
				holder.Add(holderStruct);
			}
			return LoadDTA(holder, ref aa_CFileFrame, ref aa_StatusBar, true);
		}

		/// <summary>
		/// Callers that already hold StruFileOpen entries come through here; the loader reads only
		/// FileName from each entry.
		/// </summary>
		public bool LoadDTA(System.Collections.ArrayList aa_File2OpenList, ref CFileFrame aa_CFileFrame, ref StatusBar aa_StatusBar)
		{
			return LoadDTA(aa_File2OpenList, ref aa_CFileFrame, ref aa_StatusBar, false);
		}

		/// <summary>
		/// Returns false if any file fails to parse or the user cancels the equation dialog; in
		/// both cases the loggers already added for earlier files in the list stay in
		/// aa_CFileFrame.
		/// </summary>
		private bool LoadDTA(System.Collections.ArrayList aa_File2OpenList, ref CFileFrame aa_CFileFrame, ref StatusBar aa_StatusBar, bool loadEverything)
		{
			bool ll_ReturnValue = true;
			System.Collections.ArrayList missingChannelsList = new ArrayList();//This will hold the channels that are missing.
			
			try
			{
				Cursor.Current = Cursors.AppStarting;
			
				aa_CFileFrame.BuildGraphInternally = true;

				aa_StatusBar.Text = RM.GetString("LoadingTRW",CI);

				for(int i=0;i<aa_File2OpenList.Count;i++)
				{
					CFileFrame.StruFileOpen struMyFile = (CFileFrame.StruFileOpen)aa_File2OpenList[i];

					string	ls_OpenFileName	= struMyFile.FileName;
					string	ls_TR2File		= "";
					string	ls_Title		= "";
					// The logger type, equation and channel description are fixed, so every DTA
					// file is imported as one channel under logger type 101 and equation 330.
					int		ll_Chtype		= 101;
					long	ll_SerialID		= 0;
					DateTime ldt_Start		= DateTime.MinValue;
					DateTime ldt_Finish		= DateTime.MinValue;
					float	ll_SampleRate	= (float)0.0;
					int		ll_Data			= 0;
					int		ll_Method		= 1;
					// Span 1 and zero 0 leave the reading unscaled in the packing formula below.
					float	ldc_FactSpan	= (float)1.0;
					float	ldc_FactZero	= (float)0.0;
					string	ls_ChDesc		= "Temperature";
					int		ll_Equation		= 330;
					int		ll_ChNumber		= 0;

					ushort[,] max2 = new ushort[1,1];

					// Counts every line read, blank ones included, so header fields are found by
					// their position in the file.
					int lineCount	        = 0;

					int secondMulti = 1;

					StreamReader sR			= new StreamReader(ls_OpenFileName);

					try
					{
						System.Text.StringBuilder stbMyBuild = new System.Text.StringBuilder(21);
						string line;
						
						while((line = sR.ReadLine()) != null)
						{
							// Blank lines skip parsing but still advance lineCount below. A blank
							// line therefore shifts a header field out of its slot, or leaves a
							// reading slot at 0.
							if(line!= String.Empty && line != null)
							{
								switch(lineCount)//Here is where we are reading the header information
								{
									case 0:
									case 11:
									case 12:
									case 13:
									case 14:
									case 15:
									case 16:
										break;
									case 1:
										ls_TR2File = ls_Title = line.Trim();
										ll_SerialID = Preferences.PrefsSingleton.ParseSerialNumberFromSMTDTA(ls_Title);
										//This will pull out the serial number and then we'll work it into a long for later.
										break;
									case 2:
										if(line.ToUpper()=="HRS" ) //Hours
										{
											secondMulti = 3600;
										}
										else if(line.ToUpper() == "MIN")//Minutes
										{
											secondMulti = 60;
										}
										break;
									case 3:
										// Sample interval in seconds: for example, unit MIN and
										// value 5 give 300.
										ll_SampleRate = secondMulti * System.Convert.ToInt32(line);
										break;
									case 4:
										ll_Data = System.Convert.ToInt32(line);
										// Keeps the count within the 2048 readings the loop below
										// can reach, so max2 can hold every reading row.
										if (ll_Data < 0 || ll_Data > MaxReadings)
											throw new InvalidDataException("Number of readings is out of range: " + ll_Data.ToString());
										max2 = new ushort[1,ll_Data];
										 
										break;
									case 5:
										stbMyBuild.Append(line);
										break;
									case 6:
										stbMyBuild.Append("/");
										stbMyBuild.Append(line);
										break;
									case 7:
										stbMyBuild.Append("/");
										stbMyBuild.Append(line);
										break;
									case 8:
										stbMyBuild.Append(" ");
										stbMyBuild.Append(line);
										break;
									case 9:
										stbMyBuild.Append(":");
										stbMyBuild.Append(line);
										break;
									case 10:
										//Here's the end of the Header info.
										stbMyBuild.Append(":");
										stbMyBuild.Append(line);
										stbMyBuild.Append(" ");
										// The parts are joined as 5/6/7 8:9:10 and parsed month
										// first on every machine, then treated as local time and
										// converted to UTC.
										ldt_Start = System.Convert.ToDateTime(stbMyBuild.ToString().Trim(), CultureInfo.InvariantCulture).ToUniversalTime();
										// Finish is the time of the last reading: with 300 s
										// between readings and 100 readings it is start plus 29700
										// s. A count of 0 puts it one interval before start.
										ldt_Finish  = ldt_Start.AddSeconds(ll_SampleRate*(ll_Data-1));
										break;
									default://Here we'll start pulling out the individual reading, and add it with the header info constructed for now.
										int subString = lineCount - 16;
						
	
										string [] separatee;
										// A tab after the first character selects tab splitting;
										// otherwise the line is split on whitespace. With
										// whitespace splitting, leading or repeated spaces produce
										// empty fields, and the first field then fails to parse as
										// the reading number.
										if(line.IndexOf("\t") > 0)
											separatee = line.Split('\t');
										else
											separatee = line.Split(null);

										float currentValue = GetValueFromSeparatee(separatee,subString);
										// Packs the value into half-unit steps offset by 40,
										// placed in the high byte: 20.5 gives 2 × 60.5 = 121,
										// stored as 121 × 256 = 30976.
										ushort holderConverted = (ushort)(2.0 * (((currentValue) - ldc_FactZero) / ldc_FactSpan + 40.0));
										// Values of 85.5 or more give over 250 steps (90 gives
										// 260) and are stored as 64000 instead.
										if(holderConverted>250)
											max2[0,subString-1] = 64000;
										else
											max2[0,subString-1] = (ushort)(holderConverted*256);
										break;
								}
							}

							lineCount++;

							if(lineCount > 4)
								if(lineCount > ll_Data + 16 || lineCount>2064)
									break;
						}
						stbMyBuild.Length =0;
					}
					finally
					{
						// Also runs when a header line fails to parse, so the file is closed
						// before the outer catch reports the error.
						if (sR != null) sR.Dispose();
					}

					// The logger is created only after the whole file has parsed, so a file that
					// throws adds nothing to the frame.
					int ll_NewLog = aa_CFileFrame.AddLogger();

					// Header
					aa_CFileFrame.Logger[ll_NewLog].LoggerType = ll_Chtype;

					ArrayList errList = new ArrayList(); //This will be the list of duplicate channels that have been selected
						
					// Candidate equations for this logger type; the clone keeps the unfiltered
					// list to offer the user if none matches.
					ArrayList equlist = Preferences.PrefsSingleton.GetLoggerEquationList(aa_CFileFrame.Logger[ll_NewLog].LoggerType,ll_Equation,false);
					ArrayList equbeforelist = (ArrayList)equlist.Clone();
					ChElement curElem = new PRIVONO.LegacyFiles.ChElement();

					curElem.Description = ls_ChDesc;
					bool showFormat = false;
					// Removes entries with a different equation number; stepping iIdx back after
					// RemoveAt keeps the next entry from being skipped.
					for(int iIdx = 0; iIdx < equlist.Count; iIdx++)
					{
						StruShortEquationInfo shortequ = (StruShortEquationInfo)equlist[iIdx];
						if (shortequ.EqnNumber != ll_Equation)
						{
							equlist.RemoveAt(iIdx);
							iIdx--;
						}
					}

					if (equlist.Count > 0)
					{
						ArrayList chlist = new ArrayList();
						for(int iIdx = 0; iIdx< equlist.Count; iIdx++)
						{
							int status = 0;

							StruExtShortEquation structure = new StruExtShortEquation();
							StruShortEquationInfo curObj = (StruShortEquationInfo)equlist[iIdx];
							structure.EquInfo = curObj;
							Preferences.PrefsSingleton.GetChannelInfo(curObj.ChannelType, ref structure.ChannelDesc, ref status);
							chlist.Add(structure);
						}

						// Equations numbered 100–199 are marked Duplicated and go to the dialog
						// even when they match.
						if (ll_Equation >= 100 && ll_Equation < 200)
						{
							showFormat = true;
							curElem.Status = ChStatus.Duplicated;
						}
						else
						{
							curElem.Status = ChStatus.OK;
						}
						curElem.EquList = chlist;
					}
					else
					{
						// With no match, every candidate is offered and the channel is marked
						// Missing.
						curElem.Status = ChStatus.Missing;
						showFormat=true;
						ArrayList beforelist = new ArrayList();
						for(int iIdx = 0; iIdx< equbeforelist.Count; iIdx++)
						{
							int status = 0;
							StruExtShortEquation structure = new StruExtShortEquation();
							StruShortEquationInfo curObj = (StruShortEquationInfo)equbeforelist[iIdx];
							structure.EquInfo = curObj;
							Preferences.PrefsSingleton.GetChannelInfo(curObj.ChannelType,ref structure.ChannelDesc, ref status);
							beforelist.Add(structure);
						}

						curElem.EquList = beforelist;
					}

					// errList holds a single element. The dialog edits that element's EquList in
					// place, and the list is read back below.
					errList.Add(curElem);


					if (showFormat)
					{
						frmDuplicateEqn dlg = new frmDuplicateEqn(ref errList);

						// Cancel ends the whole load with false. The logger for this file has
						// already been added, and the finally block still restores the cursor.
						if (dlg.ShowDialog() != DialogResult.OK)
						{
							ll_ReturnValue = false;
							return ll_ReturnValue;
						}

						// Processes pending window messages before the channel is built.
						Application.DoEvents();
					}
					// ==========================================
					// Assign logger
					// ==========================================
					aa_CFileFrame.Logger[ll_NewLog].SerialNumber = ll_SerialID;
					aa_CFileFrame.Logger[ll_NewLog].LoggerName = ls_TR2File;
					aa_CFileFrame.Logger[ll_NewLog].SampleRate = ll_SampleRate;
					aa_CFileFrame.Logger[ll_NewLog].SetStartTime(ldt_Start);
					aa_CFileFrame.Logger[ll_NewLog].SetEndTime(ldt_Finish);
					aa_CFileFrame.Logger[ll_NewLog].BackupTime = ldt_Finish;

					int ll_NewChannel = aa_CFileFrame.Logger[ll_NewLog].AddChannel();
					
					aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].ChannelEnabled = true;
					aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].ChannelNumber =	ll_ChNumber;
					aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].Show = true;
					aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].ChannelDescription = ls_ChDesc;
					aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].AlarmLowEnabled = false;
					aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].AlarmLow = -40.0f;
					aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].AlarmHighEnabled = false;
					aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].AlarmHigh = 85.0f;
					aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].AlarmPlotLine = false;
					aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].Equation = ll_Equation;
					aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].EquationGUID = "";
					aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].FactZero = ldc_FactZero;
					aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].FactSpan = ldc_FactSpan;
					// EquList now holds the single chosen equation, or nothing if the user chose
					// none, or the untouched candidates if no dialog ran. Its first entry sets the
					// channel type and equation.
					ChElement elem = (ChElement)errList[0];
					if (elem.EquList.Count>0)
					{
						StruExtShortEquation eqElem = (StruExtShortEquation)elem.EquList[0];
						StruShortEquationInfo equInfo = eqElem.EquInfo;
						aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].ChannelType = equInfo.ChannelType;
						aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].Equation = equInfo.EqnNumber;
					}
					else
					{
						// With no equation left, the channel is recorded as missing, hidden and
						// given channel type 0, but it keeps the equation set above.
						StruMissingEqn struMissingEqn = new StruMissingEqn();
						struMissingEqn.LoggerNo = aa_CFileFrame.Logger[ll_NewLog].SerialNumber;
						struMissingEqn.ChannelNo = aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].ChannelNumber;
						struMissingEqn.Description = aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].ChannelDescription;
						struMissingEqn.Equation = aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].Equation;
						missingChannelsList.Add(struMissingEqn);
						aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].Show = false;
						aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].ChannelType = 0;
					}
					aa_CFileFrame.Logger[ll_NewLog].Channel[ll_NewChannel].DirtyEquation = true;

					// Titles of several files are chained: an existing title "A" and this file's
					// title "B" give "A - B". An empty title gives " B" with a leading space.
					if (aa_CFileFrame.Graph.MainTitle.Length>0)
						aa_CFileFrame.Graph.MainTitle += " -";

					if (ls_Title.Length>0)
						aa_CFileFrame.Graph.MainTitle += " " +ls_Title;
					else
						aa_CFileFrame.Graph.MainTitle += " " + ll_SerialID.ToString();

					// Readings are added in file order; slots with no matching data line stay 0.
					for(int readingNumber = 0; readingNumber < ll_Data;readingNumber++)
					{
						aa_CFileFrame.Logger[ll_NewLog].AddRawUShorts(max2[0,readingNumber]);
					}

				}//for
			
				missingChannelsList.Clear();

				//Set the reading ranges and Calculate engineering values for all the DTA's loggers
				if (aa_CFileFrame.InitializeEquations())
				{
					// Runs only when InitializeEquations succeeds. Otherwise the status bar keeps
					// the loading text and the method still returns true.
					aa_StatusBar.Text = String.Format(RM.GetString("CalcMsg",CI),new Object[]{});

					// Recalculates every logger in the frame, including any loaded before this
					// call.
					for(int logNumber=0;logNumber<aa_CFileFrame.NumberOfLoggers;logNumber++)
					{
						aa_CFileFrame.Logger[logNumber].RecalculateEngineeringData();
					}
					aa_StatusBar.Text = RM.GetString("Done",CI);
				}



			}
			catch(Exception ex)
			{
				// A parse or range error in any file lands here: the status text is cleared and
				// the error is shown through the preferences prompt.
				aa_StatusBar.Text = "";
				ll_ReturnValue = false;
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.STOUT_DM_LOGGER_INTERACT,true,false);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			return ll_ReturnValue;
		}
		#endregion

		#region Private Procedures
		/// <summary>
		/// Returns the second field as a float only when the first field parses to the expected
		/// reading number. A mismatch, or a line with fewer than two fields, yields 0. A parse
		/// error is reported and also yields 0, so loading goes on. Both parses use the current
		/// culture, so the decimal separator follows the machine's settings.
		/// </summary>
		private float GetValueFromSeparatee(string [] aa_Separatee, int aa_ReadingNumber)
		{
		
			float holder = (float)0.0;
			try
			{
				if(aa_Separatee != null && aa_Separatee.Length > 1)
				{
					if(System.Int32.Parse(aa_Separatee[0]) == aa_ReadingNumber)
					{
						holder = float.Parse(aa_Separatee[1]);
					}
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.STOUT_DM_LOGGER_INTERACT,true,false);
			}
			return holder;
		}


		#endregion 
	}
}
