/*
 * Imports multi-channel logger files with a sequential binary header into a CFileFrame, adding one
 * logger per file and one channel per channel record. The private LoadTRW reads the header, the
 * fixed-size channel records, the null-terminated strings at their stored offsets and each
 * channel's block of 16-bit samples, then closes the file before building the logger. Each
 * channel's equation is matched against Preferences, and a single frmDuplicateEqn dialog is shown
 * per file when any channel is missing an equation or numbered 100–199. FindLoggerType derives the
 * logger type from header fields. After all files, equations are initialised and every logger in
 * the frame is recalculated.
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
	public class ImportTRW
	{
		/// <summary>
		/// One channel record in file order, taking 100 bytes. Both Format branches consume 12
		/// bytes at its end, which keeps the next record aligned. Description is not part of the
		/// record; it is filled later from TitleOffset.
		/// </summary>
		struct TRW_Channel
		{
			public byte ChannelNumber;
			public byte Format;
			public ushort Measurand;
			public uint DataOffset;
			public double LowAlarm;
			public double HighAlarm;
			public uint TitleOffset;
			public double Minimum;
			public double Maximum;
			public ushort EquationNumber;
			public string EquFile;
			public double Low;
			public double Mid;
			public double High;
			public double Span;
			public short TComp;
			public string Unused;
			public float OwlRange;
			public float OwlGain;
			public float OwlOffset;
			public string Description;
		}

		/// <summary>
		/// Header fields in file order, taking 96 bytes; Title and SampleRate are not stored in the
		/// header but filled in after reading.
		/// </summary>
		struct TRW_Header
		{
			public short Version;
			public string Password;
			public byte Rights;
			public byte Format;
			public short Logger;
			public int SerialNo;
			public System.DateTime BackupTime;
			public System.DateTime FirstTime;
			public System.DateTime LastTime;
			public uint Readings;
			public uint TitleOffset;
			public int Interval;
			public double Period;
			public ushort NumberOfChannels;
			public string Unused;
			public string Title;
			public double SampleRate;
		}

		public ImportTRW()
		{
		}
        /// <summary>
        /// Loads with every channel shown, then clears and trims the list and forces a garbage
        /// collection before returning the result.
        /// </summary>
        public bool LoadTRW(String[] FileNames, ref CFileFrame myDoc, ref StatusBar sbPanel)
		{
			CFileFrame.StruFileOpen llA_File2Open = new CFileFrame.StruFileOpen();

			ArrayList llFilesChannelsInStructure = new ArrayList();
			llFilesChannelsInStructure.Capacity = FileNames.Length;

			for (int lbsInCnt = 0; lbsInCnt < FileNames.Length; lbsInCnt++)
			{
				llA_File2Open.FileName = FileNames[lbsInCnt];
				llFilesChannelsInStructure.Add(llA_File2Open);
			}

			bool loadSucceeded = LoadTRW(llFilesChannelsInStructure, ref myDoc, ref sbPanel, true);
			llFilesChannelsInStructure.Clear();
            llFilesChannelsInStructure.TrimToSize();

            GC.Collect();
			return loadSucceeded;
		}

        /// <summary>
        /// With loadEverything false, channel visibility comes from each entry's
        /// LoggerToOpen[0].Channels.
        /// </summary>
        public bool LoadTRW(System.Collections.ArrayList FilesChannelsInStructure,
			ref CFileFrame myDoc,
			ref StatusBar sbPanel)
		{
			return LoadTRW(FilesChannelsInStructure, ref myDoc, ref sbPanel, false);
		}

		/// <summary>
		/// Returns false on any caught exception, or at once if the user cancels the equation
		/// dialog; loggers added for earlier files remain in the frame in that case. The cursor is
		/// reset in finally on every path.
		/// </summary>
		private bool LoadTRW(System.Collections.ArrayList FileNamesStructList, ref CFileFrame myDoc,
			ref StatusBar sbPanel, bool loadEverything)
		{
			bool blLoadResult = true;
			Cursor.Current = Cursors.AppStarting;

			BinaryReader lloBR;

			var notFoundEquations = new ArrayList();
             
			//	Set us so that we always build the graph
			myDoc.BuildGraphInternally = true;

			try
			{
				sbPanel.Text = ImportDTA.RM.GetString("LoadingTRW", ImportDTA.CI);

				//	For each file (and indirectly each logger) add the file to the documents graph and grid
				
				for (int llI = 0; llI < FileNamesStructList.Count; llI++)
				{
					var llFile2Open = (CFileFrame.StruFileOpen) FileNamesStructList[llI];
					var llFN = llFile2Open.FileName;

					var llHeader = new TRW_Header();

					//	Open the file and import the logger header
					
					lloBR = new BinaryReader(File.OpenRead(llFN), Encoding.GetEncoding("iso-8859-1"));

					llHeader.Version					= lloBR.ReadInt16();
					// ReadChars decodes using the reader's single-byte encoding, so each char
					// consumes exactly one byte.
					llHeader.Password					= new StringBuilder().Append(lloBR.ReadChars(10)).ToString();
					
					llHeader.Rights						= lloBR.ReadByte();
					
					llHeader.Format						= lloBR.ReadByte();
					llHeader.Logger						= lloBR.ReadInt16();

					llHeader.SerialNo					= lloBR.ReadInt32();

					llHeader.BackupTime					= DateTime.FromOADate(lloBR.ReadDouble());
					llHeader.BackupTime					= llHeader.BackupTime.ToUniversalTime(); // convert OA time to ticks assuming local time

					llHeader.FirstTime					= DateTime.FromOADate(lloBR.ReadDouble());
					llHeader.FirstTime					= llHeader.FirstTime.ToUniversalTime();

					llHeader.LastTime					= DateTime.FromOADate(lloBR.ReadDouble());
					llHeader.LastTime					= llHeader.LastTime.ToUniversalTime();

					llHeader.Readings					= lloBR.ReadUInt32();

					llHeader.TitleOffset				= lloBR.ReadUInt32();

					llHeader.Interval					= lloBR.ReadInt32();
					llHeader.Period						= lloBR.ReadDouble();

					llHeader.NumberOfChannels			= lloBR.ReadUInt16();

					llHeader.Unused						= new StringBuilder().Append(lloBR.ReadChars(30)).ToString();

                    // The sample rate is Period times Interval. The FirstTime read from the file
                    // is then replaced by LastTime minus (Readings - 1) rates, counted as seconds:
                    // 100 readings at a rate of 60 put the start 5940 seconds before the last
                    // reading.
                    llHeader.SampleRate                 = llHeader.Period * ((double) llHeader.Interval); // '(New: 2/8/2004)

                    //	While it appears NO PRIVONO/3 file actually contains last time and backup time
                    //	are the same value, we want to calculate the Start Time, and set LastTime and BackupTime to the same.
                    // '(New: 2/8/2004)
                    llHeader.FirstTime = llHeader.LastTime.AddSeconds(-1 * ((llHeader.Readings - 1) * (llHeader.SampleRate)));
				

					// Channel records are read back to back, starting right after the 96-byte
					// header.
					var llChannelHeader = new TRW_Channel[llHeader.NumberOfChannels];

					//	Import the channel headers
					
					for (int lbsChanHdrCnt = 0; lbsChanHdrCnt < llHeader.NumberOfChannels; lbsChanHdrCnt++)
					{
						llChannelHeader[lbsChanHdrCnt].ChannelNumber		= lloBR.ReadByte();

						llChannelHeader[lbsChanHdrCnt].Format				= lloBR.ReadByte();

						llChannelHeader[lbsChanHdrCnt].Measurand			= lloBR.ReadUInt16();

						llChannelHeader[lbsChanHdrCnt].DataOffset			= lloBR.ReadUInt32();

						llChannelHeader[lbsChanHdrCnt].LowAlarm				= lloBR.ReadDouble();

						llChannelHeader[lbsChanHdrCnt].HighAlarm			= lloBR.ReadDouble();

						llChannelHeader[lbsChanHdrCnt].TitleOffset			= lloBR.ReadUInt32();
						
						llChannelHeader[lbsChanHdrCnt].Minimum				= lloBR.ReadDouble();
						
						llChannelHeader[lbsChanHdrCnt].Maximum				= lloBR.ReadDouble();
						
						llChannelHeader[lbsChanHdrCnt].EquationNumber		= lloBR.ReadUInt16();
						
						llChannelHeader[lbsChanHdrCnt].EquFile				= new StringBuilder().Append(lloBR.ReadChars(8)).ToString();
						
						llChannelHeader[lbsChanHdrCnt].Low					= lloBR.ReadDouble();
						
						llChannelHeader[lbsChanHdrCnt].Mid					= lloBR.ReadDouble();
						
						llChannelHeader[lbsChanHdrCnt].High					= lloBR.ReadDouble();
						
						llChannelHeader[lbsChanHdrCnt].Span					= lloBR.ReadDouble();
						
						llChannelHeader[lbsChanHdrCnt].TComp				= lloBR.ReadInt16();

						//	FFFFH = 65535 means no alarm
						if (llChannelHeader[lbsChanHdrCnt].LowAlarm == 65535D)
						{
							llChannelHeader[lbsChanHdrCnt].LowAlarm = 0;
						}

						if (llChannelHeader[lbsChanHdrCnt].HighAlarm == 65535D)
						{
							llChannelHeader[lbsChanHdrCnt].HighAlarm = 0;
						}
						
						// Format 2 records end with three singles for range, gain and offset;
						// other formats carry 12 filler bytes and set those values to zero.
						if (llHeader.Format == 2)
						{
							llChannelHeader[lbsChanHdrCnt].OwlRange				= lloBR.ReadSingle();
							
							llChannelHeader[lbsChanHdrCnt].OwlGain				= lloBR.ReadSingle();
							
							llChannelHeader[lbsChanHdrCnt].OwlOffset			= lloBR.ReadSingle();
						}
						else
						{
							llChannelHeader[lbsChanHdrCnt].Unused				= new StringBuilder().Append(lloBR.ReadChars(12)).ToString();
							
							llChannelHeader[lbsChanHdrCnt].OwlRange				= 0;
							
							llChannelHeader[lbsChanHdrCnt].OwlGain				= 0;
							
							llChannelHeader[lbsChanHdrCnt].OwlOffset			= 0;
						}
					} // next channel header

					//	Read the main logger title
					
					var loSB = new System.Text.StringBuilder();
					// Reads from TitleOffset until the next char is null, always reading at least
					// one char and dropping nulls. If no null follows, PeekChar returns -1 at the
					// end of the stream and the next ReadChar throws, which the catch below
					// reports.
					lloBR.BaseStream.Position = (long) llHeader.TitleOffset;
					char loChr;			

					do
					{
						loChr = lloBR.ReadChar();

						//	Just drop nulls
						if (loChr != 0)
						{
							loSB.Append(loChr);
						}

					} while (lloBR.PeekChar() != 0);

					llHeader.Title = loSB.ToString();

					//	Read channel descriptions
					for (int lbsCh = 0; lbsCh < llHeader.NumberOfChannels; lbsCh++)
					{
						var llSB = new System.Text.StringBuilder();
						// Descriptions are read the same way, except that the first character is
						// kept even if it is null.
						lloBR.BaseStream.Position = (long) llChannelHeader[lbsCh].TitleOffset;

						do
						{
							llSB.Append(lloBR.ReadChar());
						} while (lloBR.PeekChar() != 0);

						llChannelHeader[lbsCh].Description = llSB.ToString();
					}

					//	Before closing the file, read all data from it
					if ((long) llHeader.NumberOfChannels * llHeader.Readings * sizeof(ushort) > lloBR.BaseStream.Length)
					{
						lloBR.Close();
						throw new InvalidDataException();
					}

					var llDynUnSignedIntegerArray = new ushort[llHeader.NumberOfChannels, llHeader.Readings];

					// Each channel's samples are contiguous from its own DataOffset and are stored
					// as [channel, reading].
					for (int llJ = 0; llJ < llHeader.NumberOfChannels; llJ++)
					{
						lloBR.BaseStream.Position = (long) llChannelHeader[llJ].DataOffset;
						for (int llRdgCtr = 0; llRdgCtr < llHeader.Readings; llRdgCtr++)
						{
							llDynUnSignedIntegerArray[llJ, llRdgCtr] = lloBR.ReadUInt16();
						}
					}

					//	Close the file
					
					lloBR.Close();

					//	Create our logger and channels

					var llNewLogNum = myDoc.AddLogger();
					// The type must be set before the per-channel equation lookup, which is
					// queried by it.
					myDoc.Logger[llNewLogNum].LoggerType = FindLoggerType(ref llHeader);

					var llEquationsList = new ArrayList();
					var llIsDup = false;

					for (int channelCounter = 0; channelCounter < llHeader.NumberOfChannels; channelCounter++)
					{
						// A fresh list is fetched for each channel, and the clone keeps the full
						// set for the Missing case.
						var llequationListOrg = Preferences.PrefsSingleton.GetLoggerEquationList(myDoc.Logger[llNewLogNum].LoggerType, 0, false);
						var llequationList = (ArrayList) llequationListOrg.Clone();
						var llCh = new ChElement {Description = llChannelHeader[channelCounter].Description};

						// Ensure we only process channels that have the equation we need/want, given
						// GetLoggerEquationList(myDoc.Logger(llNewLogNum).LoggerType) contains ALL valid equations for
						// the logger type.
						for (int counter = 0; counter < llequationListOrg.Count; counter++)
						{
							var llE = (StruShortEquationInfo) llequationListOrg[counter];
							
							// Keeps only entries whose number equals the channel's equation and
							// whose ChannelType is at most 255. Stepping the index back makes sure
							// the element that shifts into the freed slot is still checked.
							if (llE.EqnNumber != llChannelHeader[channelCounter].EquationNumber || llE.ChannelType > 255)
							{
								llequationListOrg.RemoveAt(counter);
								counter--;
							}
						}


						if (llequationListOrg.Count > 0)
						{
							var llA_EquList = new ArrayList();

							for (int iRowI = 0; iRowI < llequationListOrg.Count; iRowI++) 
							{
								var jnk = 0;
								var lloS = new StruExtShortEquation();

								var llE = (StruShortEquationInfo)llequationListOrg[iRowI];
								lloS.EquInfo = llE;
								Preferences.PrefsSingleton.GetChannelInfo(llE.ChannelType, ref lloS.ChannelDesc, ref jnk);
								llA_EquList.Add(lloS);

							}
						
							// Equation numbers 100–199 mark the channel Duplicated. Any such
							// channel, or any Missing one, sets llIsDup, which opens one dialog
							// for the whole file.
							if (llChannelHeader[channelCounter].EquationNumber >= 100 && llChannelHeader[channelCounter].EquationNumber < 200)
							{
								llIsDup = true;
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
							llCh.Status = ChStatus.Missing;
							llIsDup = true;

							var llA_EquList = new ArrayList();

							for (int iRowI = 0; iRowI < llequationList.Count; iRowI++) 
							{
								var jnk = 0;
								var lloS = new StruExtShortEquation();

								var llE = (StruShortEquationInfo)llequationList[iRowI];
								lloS.EquInfo = llE;
								Preferences.PrefsSingleton.GetChannelInfo(llE.ChannelType, ref lloS.ChannelDesc, ref jnk);
								llA_EquList.Add(lloS);

							}

							llCh.EquList = llA_EquList;
						}

						llEquationsList.Add(llCh);
					}

					// The dialog edits the list by reference; cancelling returns false from the
					// whole load.
					if (llIsDup)
					{
						var llF = new frmDuplicateEqn(ref llEquationsList);
						if (llF.ShowDialog() != DialogResult.OK)
						{
							return false;
						}

						Application.DoEvents();
					}

					myDoc.Logger[llNewLogNum].SerialNumber    = llHeader.SerialNo;
					myDoc.Logger[llNewLogNum].LoggerName      = llHeader.SerialNo.ToString();
					myDoc.Logger[llNewLogNum].SampleRate      = llHeader.SampleRate;

					myDoc.Logger[llNewLogNum].SetStartTime(llHeader.FirstTime);
					myDoc.Logger[llNewLogNum].SetEndTime(llHeader.LastTime);
					myDoc.Logger[llNewLogNum].BackupTime = llHeader.BackupTime;

					// Range values come from channel 0's record only, and RangeSize is set to 0.
					if (llHeader.Format == 2)
					{
						myDoc.Logger[llNewLogNum].RangeSize = 0;
						myDoc.Logger[llNewLogNum].RangeResistor = llChannelHeader[0].OwlRange; 
                        myDoc.Logger[llNewLogNum].RangeGain = (double) llChannelHeader[0].OwlGain; 
                        myDoc.Logger[llNewLogNum].RangeOffset = (double) llChannelHeader[0].OwlOffset; 
					}

					for (int llJ = 0; llJ < llHeader.NumberOfChannels; llJ++)
					{
						bool llAddec;

						// With loadEverything set, the channel is shown. Otherwise it is shown
						// only when LoggerToOpen[0].Channels contains -1 or this zero-based record
						// index, and an empty LoggerToOpen leaves it hidden. Hidden channels are
						// still added and filled with data.
						if (loadEverything)
						{
							llAddec = true;
						}
						else
						{
							llAddec = false;

							if (llFile2Open.LoggerToOpen.Length > 0)
							{
								var lbsChCnt = llFile2Open.LoggerToOpen[0].Channels.Length;
								for (int lbsChCtr = 0; lbsChCtr < lbsChCnt; lbsChCtr++)
								{
									if (llFile2Open.LoggerToOpen[0].Channels[lbsChCtr] == -1 || 
										llFile2Open.LoggerToOpen[0].Channels[lbsChCtr] == llJ)
									{
										llAddec = true;
										break;
									}
								}
							}
						}

						//	Create the channel and set its parameters
						var llCIndex = myDoc.Logger[llNewLogNum].AddChannel();
						myDoc.Logger[llNewLogNum].Channel[llCIndex].ChannelEnabled          = true;
						myDoc.Logger[llNewLogNum].Channel[llCIndex].ChannelNumber = llChannelHeader[llJ].ChannelNumber;
						myDoc.Logger[llNewLogNum].Channel[llCIndex].Show					= llAddec;
						myDoc.Logger[llNewLogNum].Channel[llCIndex].ChannelDescription		= llChannelHeader[llJ].Description;
						// A 65535 sentinel was turned into 0 above, and an alarm is enabled only
						// when it is non-zero, so a stored limit of exactly 0 is also treated as
						// off.
						myDoc.Logger[llNewLogNum].Channel[llCIndex].AlarmLowEnabled			= (llChannelHeader[llJ].LowAlarm != 0D);
						myDoc.Logger[llNewLogNum].Channel[llCIndex].AlarmLow				= (float) llChannelHeader[llJ].LowAlarm;
						myDoc.Logger[llNewLogNum].Channel[llCIndex].AlarmHighEnabled		= (llChannelHeader[llJ].HighAlarm != 0D);
						myDoc.Logger[llNewLogNum].Channel[llCIndex].AlarmHigh				= (float) llChannelHeader[llJ].HighAlarm;
						myDoc.Logger[llNewLogNum].Channel[llCIndex].AlarmPlotLine			= myDoc.Logger[llNewLogNum].Channel[llCIndex].AlarmLowEnabled | myDoc.Logger[llNewLogNum].Channel[llCIndex].AlarmHighEnabled;
						myDoc.Logger[llNewLogNum].Channel[llCIndex].Equation				= (int) llChannelHeader[llJ].EquationNumber;
						myDoc.Logger[llNewLogNum].Channel[llCIndex].EquationGUID				= "";
						myDoc.Logger[llNewLogNum].Channel[llCIndex].SetCompensationChannel((int) llChannelHeader[llJ].TComp);
						
                        myDoc.Logger[llNewLogNum].Channel[llCIndex].HighCalibration			= llChannelHeader[llJ].High;
						myDoc.Logger[llNewLogNum].Channel[llCIndex].MidCalibration			= llChannelHeader[llJ].Mid;
						myDoc.Logger[llNewLogNum].Channel[llCIndex].LowCalibration			= llChannelHeader[llJ].Low;
						myDoc.Logger[llNewLogNum].Channel[llCIndex].ExtCalibration			= llChannelHeader[llJ].Span;
						myDoc.Logger[llNewLogNum].Channel[llCIndex].FactZero				= 0;
						myDoc.Logger[llNewLogNum].Channel[llCIndex].FactSpan				= 1;

						// llEquationsList holds one ChElement per channel in record order, so
						// index llJ matches this channel.
						var llCh = (ChElement) llEquationsList[llJ];
						var lloEquList = llCh.EquList;

						if (lloEquList.Count > 0)
						{
							var lloStrEquInfo = (StruExtShortEquation) lloEquList[0];
							var lloEquInfo = lloStrEquInfo.EquInfo;

							myDoc.Logger[llNewLogNum].Channel[llCIndex].ChannelType = lloEquInfo.ChannelType;
							myDoc.Logger[llNewLogNum].Channel[llCIndex].Equation = lloEquInfo.EqnNumber;

							// For raw voltage input, LowCalibration is multiplied by 6.4. This
							// must come after LowCalibration is set from Low above, or the scaling
							// would be overwritten.
							if (lloEquInfo.ChannelType == (int) ePublicChannelTypes.ChannelType_RawVoltageInput)
							{
								myDoc.Logger[llNewLogNum].Channel[llCIndex].LowCalibration *= 6.4;
							}
						}
						else
						{
							// A channel with no equation is recorded, hidden even if selected, and
							// typed unknown, while Equation keeps the header's number.
							var llMissing = new StruMissingEqn
							{
								LoggerNo = myDoc.Logger[llNewLogNum].SerialNumber,
								ChannelNo = myDoc.Logger[llNewLogNum].Channel[llCIndex].ChannelNumber,
								Description = myDoc.Logger[llNewLogNum].Channel[llCIndex].ChannelDescription,
								Equation = myDoc.Logger[llNewLogNum].Channel[llCIndex].Equation
							};

							notFoundEquations.Add(llMissing);
							myDoc.Logger[llNewLogNum].Channel[llCIndex].Show = false;
							myDoc.Logger[llNewLogNum].Channel[llCIndex].ChannelType = (int) ePublicChannelTypes.ChannelType_Unknown;
						}

						myDoc.Logger[llNewLogNum].Channel[llCIndex].DirtyEquation		= true;
					}

					// Titles are joined with " -" between files, as in the SMT import, and an
					// empty title falls back to the serial number.
					if (myDoc.Graph.MainTitle.Length > 0)
					{
						myDoc.Graph.MainTitle += " -";
					}

					if (llHeader.Title.Length > 0)
					{
						myDoc.Graph.MainTitle += " " + llHeader.Title;
					}
					else
					{
						myDoc.Graph.MainTitle += " " + llHeader.SerialNo;
					}

					//	Add data
					for (int llRdg = 0; llRdg < llHeader.Readings; llRdg++)
					{
						for (int llChCtr = 0; llChCtr < llHeader.NumberOfChannels; llChCtr++)
						{
							myDoc.Logger[llNewLogNum].AddRawUShorts(llDynUnSignedIntegerArray[llChCtr, llRdg]);
						}
					}

				}

				notFoundEquations.Clear();

				// Perform datalogger calculations
				if (myDoc.InitializeEquations())
				{
					// Runs once after all files; the recalculation covers every logger in the
					// frame, including any that were there before this call.
					sbPanel.Text = string.Format(ImportDTA.RM.GetString("CalcMsg", ImportDTA.CI));

					for (int llCntLog = 0; llCntLog < myDoc.NumberOfLoggers; llCntLog++)
					{
						myDoc.Logger[llCntLog].RecalculateEngineeringData();
					}

					sbPanel.Text = ImportDTA.RM.GetString("Done", ImportDTA.CI);
				}
			}
			catch (Exception e)
			{
				// Any exception clears the status, sets the result to false and is reported
				// through PromptErrorMsg with this method's and class's names.
				sbPanel.Text = "";
				blLoadResult = false;
				Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			return blLoadResult;
		}

		/// <summary>
		/// Format 12 and any format other than 0 or 2 give type 2.
		/// </summary>
		private int FindLoggerType(ref TRW_Header Header)
		{
			int returnId;

			if (Header.Format == 2)
			{
				// Logger minus 240 selects one of five types: 243 gives 3 and so 705. A difference
				// outside 0–4 is returned as it is, so 250 gives 10.
				returnId = Header.Logger - 240;
				int llSel = returnId;
				
				switch (llSel)
				{
					case 0:
						returnId = 701;
						break;
					case 1:
						returnId = 702;
						break;
					case 2:
						returnId = 704;
						break;
					case 3:
						returnId = 705;
						break;
					case 4:
						returnId = 703;
						break;
				}

			}
			else if (Header.Format == 12)
			{
				returnId = 2;
			}
			else if (Header.Format == 0)
			{
				// For Logger 1042 with two channels, a Period of exactly 8 gives 805 and any other
				// Period gives 806. Logger 1042 with any other channel count gives 1, and any
				// other logger gives 201.
				if (Header.Logger == 1042)
				{
					if (Header.NumberOfChannels == 2)
					{
						if (Header.Period == 8D)
						{
							returnId = 805;
						}
						else
						{
							returnId = 806;
						}				
					}
				    else
				    {
				        returnId = 1;
				    }
				}
				else
				{
					returnId = 201;
				}		
			}
			else
			{
				returnId = 2;
			}

			return returnId;
		}
    }
}
