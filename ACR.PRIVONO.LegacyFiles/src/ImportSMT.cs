/*
 * Imports single-channel logger files, whose fields sit at fixed byte offsets, into a CFileFrame,
 * adding one logger with one channel per file. Both public overloads pass their files to the
 * private LoadSMT. For each file it reads the header fields and the sample block, and turns each
 * stored float temperature into a 16-bit raw value. It then matches the channel against the
 * equation list from Preferences, asking the user through frmDuplicateEqn when no equation
 * matches. Once every file is added, the frame's equations are initialised and every logger in it
 * is recalculated.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRFileFrames;

namespace ACR.PRIVONO.LegacyFiles
{
	public class ImportSMT
	{
		public ImportSMT()
		{
		}

		/// <summary>
		/// Wraps each name in its own StruFileOpen entry, sets only FileName, and loads with
		/// loadEverything set to true.
		/// </summary>
		public bool LoadSMT(String[] aa_Filenames, ref CFileFrame aa_CFileFrame, ref StatusBar aa_StatusBar)
		{
			ArrayList llA_File2Open = new ArrayList(aa_Filenames.Length);
			CFileFrame.StruFileOpen lstrA_File2Open = new CFileFrame.StruFileOpen();

			for (int lbsA_InCnt = 0; lbsA_InCnt < aa_Filenames.Length; lbsA_InCnt++)
			{
				lstrA_File2Open.FileName = aa_Filenames[lbsA_InCnt];
				llA_File2Open.Add(lstrA_File2Open);
			}

			return (LoadSMT(llA_File2Open, ref aa_CFileFrame, ref aa_StatusBar, true));
		}

		/// <summary>
		/// Loads entries the caller has already built; of each entry, only FileName is read here.
		/// </summary>
		public bool LoadSMT(ArrayList aa_File2OpenList, ref CFileFrame aa_CFileFrame, ref StatusBar aa_StatusBar)
		{
			return LoadSMT(aa_File2OpenList, ref aa_CFileFrame, ref aa_StatusBar, false);
		}

		/// <summary>
		/// Returns false if any exception is caught, or at once if the user cancels the equation
		/// dialog. In that case the loggers already added for this file and earlier ones remain in
		/// the frame. The outer finally restores the cursor on every path.
		/// </summary>
		private bool LoadSMT(ArrayList aa_File2OpenList, ref CFileFrame aa_CFileFrame, ref StatusBar aa_StatusBar, bool loadEverything)
		{
			bool blLoadResult = true;
			
			try
			{
				Cursor.Current = Cursors.AppStarting;
				
				/*Dimension local variables*/
				ArrayList                    llMissingEqnsList;
				int                          lbsReadings;
				string                       lsTitle;
				string                       lsID;
				string                       lsDescr;
				long                         llSNum;
				System.DateTime              loStartDate;
				System.DateTime              loEndDate;
				float                        lblRate;
				int                          llDataStart;
				short                        lscTempScale;
				float                        lblLowAlarm;
				float                        lblHighAlarm;
				
				/*Dimension arrays*/
				ushort[,]                    llDynUShortArray;

				try
				{
					llMissingEqnsList = new ArrayList();

					aa_CFileFrame.BuildGraphInternally = true;
					aa_StatusBar.Text = ImportDTA.RM.GetString("LoadingTRW", ImportDTA.CI);

					for (int sFileArrayIndex = 0; sFileArrayIndex < aa_File2OpenList.Count; sFileArrayIndex++)
					{
						CFileFrame.StruFileOpen	lstrFileOpen	= (CFileFrame.StruFileOpen) aa_File2OpenList[sFileArrayIndex];
						string					sFileName		= lstrFileOpen.FileName;

						int              lblLoggerType        = 101;							//	Logger type = STR35
						int              lblEquation2Try      = 1;							//	Temp (C 1=>Rel)
						float            llC1Torel            = 0F;							//	Temperature conversion factors
						float            llReltoC2            = 1F;
						int              lblChannel           = 330;
						int              lbsChannelNumber     = 0;

						//	Set up binary reader and open file
						
						var loBR = new BinaryReader(File.OpenRead(sFileName));
						try
						{
							// Header fields sit at fixed offsets: the byte and Int16 after
							// position 3 are skipped, so the title starts at byte 6.
							loBR.BaseStream.Position = 3;

							loBR.ReadByte();
							loBR.ReadInt16();

							// Read logger title
							var loSB = new StringBuilder(32);
							// Each byte becomes one character; reading stops at the first zero
							// byte or after 32 bytes, and Trim removes surrounding whitespace.
							for (int sCounter = 0; sCounter < 32; sCounter++)
							{
								if (loBR.PeekChar() == 0)
									break;

								loSB.Append(Convert.ToChar(loBR.ReadByte()));
							}
							lsTitle = loSB.ToString().Trim();

							// Read logger ID
							loSB = new StringBuilder(16);
							loBR.BaseStream.Position = 297;
							for (int sCounter = 0; sCounter < 16; sCounter++)
							{
								if (loBR.PeekChar() == 0)
									break;

								loSB.Append(Convert.ToChar(loBR.ReadByte()));
							}
							lsID = loSB.ToString().Trim();
							llSNum = Preferences.PrefsSingleton.ParseSerialNumberFromSMTDTA(lsID);

							// Start and end are OLE Automation dates read back to back at 345 and
							// 353; ToUniversalTime treats them as local time.
							loBR.BaseStream.Position = 345;
							loStartDate = DateTime.FromOADate(loBR.ReadDouble()).ToUniversalTime();  // convert OA time to ticks assuming local time
							loEndDate = DateTime.FromOADate(loBR.ReadDouble()).ToUniversalTime();

							// The interval is stored as a fraction of a day, and 1440 minutes
							// times 60 gives seconds: a stored 1/1440 becomes 60. The Int32
							// reading count follows at 369.
							lblRate = (float) (loBR.ReadDouble() * 1440 * 60);
							lbsReadings = loBR.ReadInt32();

							loBR.BaseStream.Position = 377;
							// Scale 1 sets offset 32 and divisor 1.8, scale 2 sets offset 273.15,
							// and any other value keeps 0 and 1. The sample conversion below
							// therefore reduces every scale to the same base: 68 with scale 1
							// gives (68-32)/1.8 = 20.
							lscTempScale = loBR.ReadByte();
							if (lscTempScale == 1)
							{
								llC1Torel = 32F;
								llReltoC2 = 1.8F;
							}
							else if (lscTempScale == 2)
							{
								llC1Torel = 273.15F;
							}

							// Data start, high alarm and low alarm directly follow the scale byte,
							// at 378, 382 and 386.
							llDataStart = loBR.ReadInt32();
							lblHighAlarm = loBR.ReadSingle();
							lblLowAlarm = loBR.ReadSingle();

							loBR.BaseStream.Position = 416;
							// Read logger description
							loSB = new StringBuilder(16);
							for (int sCounter = 0; sCounter < 16; sCounter++)
							{
								if (loBR.PeekChar() == 0)
									break;

								loSB.Append(Convert.ToChar(loBR.ReadByte()));
							}
							lsDescr = loSB.ToString().Trim();
							loSB.Length = 0;

							// Read data
							if (lbsReadings < 0 || (long) lbsReadings * sizeof(float) > loBR.BaseStream.Length)
							{
								throw new InvalidDataException();
							}

							llDynUShortArray = new ushort[1, lbsReadings];
							// The stream is positioned one byte before the stored start, so a
							// stored 500 begins reading at byte 499.
							loBR.BaseStream.Position = llDataStart - 1;
							for (int llA_Read = 0; llA_Read < lbsReadings; llA_Read++)
							{
								// Stored as a Single temperature value, needs to be converted to a 16 bit UShort.
								var llTempU = (ushort) (2 * ((loBR.ReadSingle() - llC1Torel)/llReltoC2 + 40)); 
								llDynUShortArray[0, llA_Read] = llTempU > 250 ? (ushort) 64000 : (ushort) (llTempU * 256);
							}
						}
						finally
						{
							// The file is closed here even when reading throws, and before any
							// logger is created.
							loBR?.Dispose();
						}

						// Create our logger and channel
						var llLogNum = aa_CFileFrame.AddLogger();
						// The type must be set before GetLoggerEquationList, which is queried by
						// it.
						aa_CFileFrame.Logger[llLogNum].LoggerType = lblLoggerType;
						var llEquationsList = new ArrayList();
						var llequationListOrg = Preferences.PrefsSingleton.GetLoggerEquationList(aa_CFileFrame.Logger[llLogNum].LoggerType, lblChannel, false);
						// The full list is cloned before filtering, so it can still be offered
						// when nothing matches.
						var lloECh = (ArrayList)llequationListOrg.Clone();
						var llCh = new ChElement {Description = lsDescr};
						var llDup = false;

						// Ensure we only process channels that have the equation we need/want.
						for (int sCounter = 0; sCounter < llequationListOrg.Count; sCounter++)
						{
							var llE = (StruShortEquationInfo)llequationListOrg[sCounter];
							if (llE.EqnNumber != lblEquation2Try)
							{
								llequationListOrg.RemoveAt(sCounter);
								sCounter--;
							}
						}


						if (llequationListOrg.Count > 0)
						{
							var llA_EquList = new ArrayList();

							for (int iRowI = 0; iRowI < llequationListOrg.Count; iRowI++)
							{
								var jnk = 0;
								StruExtShortEquation lloS = new StruExtShortEquation();

								var llE = (StruShortEquationInfo)llequationListOrg[iRowI];
								lloS.EquInfo = llE;
								Preferences.PrefsSingleton.GetChannelInfo(llE.ChannelType, ref lloS.ChannelDesc, ref jnk);
								llA_EquList.Add(lloS);
							}

							if (lblEquation2Try >= 100 && lblEquation2Try < 200)
							{
								llDup = true;
								llCh.Status = ChStatus.Duplicated;
							}
							else
							{
								llCh.Status = ChStatus.OK;
							}

							llCh.EquList = llA_EquList;
						}
						else
						{
							// With no matching equation, the channel is marked Missing and every
							// equation for the logger type is offered for the user to choose from.
							llCh.Status = ChStatus.Missing;
							llDup = true;
							var llA_EquList = new ArrayList();

							for (int iRowI = 0; iRowI < lloECh.Count; iRowI++) 
							{
								var jnk = 0;
								StruExtShortEquation lloS = new StruExtShortEquation();

								var llE = (StruShortEquationInfo)lloECh[iRowI];
								lloS.EquInfo = llE;
								Preferences.PrefsSingleton.GetChannelInfo(llE.ChannelType, ref lloS.ChannelDesc, ref jnk);
								llA_EquList.Add(lloS);
							}

							llCh.EquList = llA_EquList;
						}

						llEquationsList.Add(llCh);

						// The dialog receives the list by reference, and the choice is read
						// afterwards from element 0. Cancelling ends the whole load with false.
						if (llDup)
						{
							var llF = new frmDuplicateEqn(ref llEquationsList);
							if (llF.ShowDialog() != DialogResult.OK)
							{
								return false;
							}

							Application.DoEvents();
						}

						//	Create logger and channel arrangement and fill with data obtained by reading the file
						
						aa_CFileFrame.Logger[llLogNum].SerialNumber    = llSNum;
						aa_CFileFrame.Logger[llLogNum].LoggerName      = lsID;
						aa_CFileFrame.Logger[llLogNum].SampleRate      = lblRate;
						aa_CFileFrame.Logger[llLogNum].SetStartTime(loStartDate);
						aa_CFileFrame.Logger[llLogNum].SetEndTime(loEndDate);
						aa_CFileFrame.Logger[llLogNum].BackupTime      = loEndDate;

						//	Create the channel and set its parameters
						
						int llCIndex = aa_CFileFrame.Logger[llLogNum].AddChannel();
						aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].ChannelEnabled			= true;
						aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].ChannelNumber				= lbsChannelNumber;
						aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].Show						= true;
						aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].ChannelDescription			= lsDescr;				//New (23/2/2010): saving channel description directly into the Channel structure
						// The low alarm is enabled only above -40 and the high alarm only below
						// 85, the ends of the range the conversion above can hold. The plot line
						// is drawn when either alarm is enabled.
						aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].AlarmLowEnabled			= (lblLowAlarm > -40F);
						aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].AlarmLow					= lblLowAlarm;
						aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].AlarmHighEnabled			= (lblHighAlarm < 85F);
						aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].AlarmHigh					= lblHighAlarm;
						aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].AlarmPlotLine				= aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].AlarmLowEnabled | aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].AlarmHighEnabled;
						aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].Equation					= lblEquation2Try;
						aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].EquationGUID				= "";
						aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].FactZero					= 0;
						aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].FactSpan					= 1;

						// The first equation of the possibly user-edited list sets the channel
						// type and replaces the equation number 1 assigned above. With an empty
						// list, the channel is hidden, typed unknown and recorded in
						// llMissingEqnsList.
						var llChSelected = (ChElement) llEquationsList[0];

						if (llChSelected.EquList.Count > 0)
						{
							var lloStrEquInfo = (StruExtShortEquation) llChSelected.EquList[0];
							var lloEquInfo = lloStrEquInfo.EquInfo;

							aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].ChannelType = lloEquInfo.ChannelType;
							aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].Equation = lloEquInfo.EqnNumber;
						}
						else
						{
							var llMissing = new StruMissingEqn
							{
								LoggerNo = aa_CFileFrame.Logger[llLogNum].SerialNumber,
								ChannelNo = aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].ChannelNumber, 
								Description = aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].ChannelDescription,
								Equation = aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].Equation
							};

							llMissingEqnsList.Add(llMissing);
							aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].Show = false;
							aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].ChannelType = (int) ePublicChannelTypes.ChannelType_Unknown;
						}

						// Every channel is flagged DirtyEquation, whether or not an equation was
						// found.
						aa_CFileFrame.Logger[llLogNum].Channel[llCIndex].DirtyEquation = true;

						// Titles are joined with " -": a first file titled "Box A" gives " Box A",
						// and a second titled "Box B" gives " Box A - Box B". An empty title falls
						// back to the serial number.
						if (aa_CFileFrame.Graph.MainTitle.Length > 0)
						{
							aa_CFileFrame.Graph.MainTitle = aa_CFileFrame.Graph.MainTitle + " -";
						}

						if (lsTitle.Length > 0)
						{
							aa_CFileFrame.Graph.MainTitle = aa_CFileFrame.Graph.MainTitle + " " + lsTitle;
						}
						else
						{
							aa_CFileFrame.Graph.MainTitle = aa_CFileFrame.Graph.MainTitle + " " + llSNum.ToString();
						}

						// Samples are added in file order, only after the channel exists.
						for (int llA_Read = 0; llA_Read < lbsReadings; llA_Read++)
						{
							aa_CFileFrame.Logger[llLogNum].AddRawUShorts(llDynUShortArray[0, llA_Read]);
						}
					}

					llMissingEqnsList.Clear();

					//	Perform datalogger calculations

					if (aa_CFileFrame.InitializeEquations())
					{
						aa_StatusBar.Text = string.Format(ImportDTA.RM.GetString("CalcMsg", ImportDTA.CI));

						for (int lbsLogs = 0; lbsLogs < aa_CFileFrame.NumberOfLoggers; lbsLogs++)
						{
							aa_CFileFrame.Logger[lbsLogs].RecalculateEngineeringData();
						}

						aa_StatusBar.Text = ImportDTA.RM.GetString("Done", ImportDTA.CI);
					}
				}
				catch (Exception e)
				{
					// Any exception, including InvalidDataException and file errors, clears the
					// status, makes the result false and is shown through PromptErrorMsg with this
					// method's and class's names.
					aa_StatusBar.Text = "";
					blLoadResult = false;
					Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);

				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			return blLoadResult;
		}
	}
}
