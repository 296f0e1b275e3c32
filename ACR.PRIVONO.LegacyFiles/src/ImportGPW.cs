/*
 * Reads a binary GPW graph-printout file, loads the TRW data files it lists into the document, and
 * then applies the file's zoom, comments, cursor, axis scaling, title font, line styles and
 * channel descriptions to that document's graph. LoadGPW reads a header (version, zoom start and
 * end as OLE dates, layout), a string of file names with channel digits, typed records ending at a
 * zero byte, and a trailer of key/value strings. Missing TRW files are looked for through
 * SetSearchPath and GetDefaultSearchPath before ImportTRW.LoadTRW fills the document. The graph
 * must be initialized before any record is applied. Exceptions are reported through PromptErrorMsg
 * and make LoadGPW return false.
 */
#region TopLevelNameSpaceDefnitions
using System;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
#endregion TopLevelNameSpaceDefnitions
namespace ACR.PRIVONO.LegacyFiles {
	public class ImportGPW {
		#region GPWStructures
		/// <summary>
		/// Holds the header values in the order LoadGPW reads them. Record 83 overwrites the layout
		/// fields later.
		/// </summary>
		private struct GPW_Header {
			public short Version;
			public double StartTime;
			public double EndTime;
			public byte ElementType;
			public short WindowState;
			public float Left;
			public float Top;
			public float Width;
			public float Height;
		}

		/// <summary>
		/// One font block as ReadFontInfo reads it. FnameSize is the number of characters of Fname
		/// that follow it in the file.
		/// </summary>
		private struct GPW_FontInfo {
			public float Fsize;
			public short FnameSize;
			public string Fname;
			public short Fprop;
			public int FColour;
		}
		#endregion GPWStructures

		private const float gpw_graph_width = 6500f;

		/// <summary>
		/// Shared between LoadGPW, which fills it, and the StartZoom and EndZoom properties, which
		/// read it.
		/// </summary>
		private GPW_Header gpwHeader = new GPW_Header();


		public ImportGPW() {
		}

		
		/// <summary>
		/// Converts the header's OLE-date start time. Before LoadGPW has run, it converts the
		/// default value 0.
		/// </summary>
		public DateTime StartZoom {
			get {
				return DateTime.FromOADate(this.gpwHeader.StartTime);
			}
		}


		public DateTime EndZoom {
			get {
				return DateTime.FromOADate(this.gpwHeader.EndTime);
			}
		}


		/// <summary>
		/// Returns false if the version is below 102, if a TRW file is not found and the user
		/// cancels, if LoadTRW fails, if graph initialization fails, or if any exception is thrown.
		/// Otherwise it returns true.
		/// </summary>
		public bool LoadGPW(string FileName,
							ref CFileFrame myDoc,
							ref StatusBar sbPanel) {
			bool retVal = true;
			bool EOF = false;
			int FontCnt = 0;
			int ChannelCnt = 0;
			ArrayList HiddenLines = new ArrayList();
			StringBuilder strBuffer = new StringBuilder();
			try {
				CFileFrame.StruFileOpen StFileOpen = new CFileFrame.StruFileOpen();
				GPW_FontInfo GpwFontInfo = new GPW_FontInfo();
				FileStream fs = File.OpenRead(FileName);
				// With ISO-8859-1, ReadChar takes exactly one byte per character. Font name
				// lengths and trailer text are therefore byte counts.
				BinaryReader binReader = new BinaryReader(fs, Encoding.GetEncoding("iso-8859-1"));

				//Header Start
				this.gpwHeader.Version = binReader.ReadInt16();
				this.gpwHeader.StartTime = binReader.ReadDouble();
				this.gpwHeader.EndTime = binReader.ReadDouble();

				// A version 0 header skips 13 bytes in place of the font block and layout fields.
				// A non-zero version reads them, plus one byte that is not used.
				if (this.gpwHeader.Version == 0) {   //dummy header
					binReader.BaseStream.Position += 13;
				} else {
					ReadFontInfo(ref binReader, ref GpwFontInfo);
					this.gpwHeader.ElementType = binReader.ReadByte();
					this.gpwHeader.WindowState = binReader.ReadInt16();
					this.gpwHeader.Left = binReader.ReadSingle();
					this.gpwHeader.Top = binReader.ReadSingle();
					this.gpwHeader.Width = binReader.ReadSingle();
					this.gpwHeader.Height = binReader.ReadSingle();
					binReader.ReadByte();
				}

				//Archive of Datafiles
				if (this.gpwHeader.Version < 102) {
					// Any version below 102, including a version 0 header, stops the import here
					// with a message and returns false.
					MessageBox.Show(ImportDTA.RM.GetString("GPWVersion", ImportDTA.CI),
									Preferences.AppName,
									MessageBoxButtons.OK,
									MessageBoxIcon.Stop);
					binReader.Close();
					return false;
				}

				//File Names - (TRW File Name were only one file used in Graphical Printout)
				//			 - (GPX files when mulipt trw files used in Graphical Printout)
				string DSPath = "";
				string StrFileNames = "";
				// The string holds the data folder, a '\r', and then file names separated by '\r'.
				// If there is no '\r', Substring(0, -1) throws and the outer catch returns false.
				string StrFileBuff = Preferences.PrefsSingleton.ReadStringFromLegacyFile(ref binReader);
				DSPath = StrFileBuff.Substring(0, StrFileBuff.IndexOf('\r'));
				StrFileNames = StrFileBuff.Substring(StrFileBuff.IndexOf('\r') + 1);
				if (DSPath.Length > 0) {
					if (DSPath.LastIndexOf('\\') == DSPath.Length - 1) { // ends with '\\'
						DSPath = DSPath.Remove(DSPath.Length - 1, 1);
					}
				}

				bool FilesFound = true;
				string[] Files = StrFileNames.Split(new char[] {'\r'});
				ArrayList Channels = new ArrayList();
				for (int i = 0; i < Files.Length; i++) {
					// fp is the position just after ".TRW". The rest of the entry lists the
					// selected channels, one digit each. For example, "A.TRW135" becomes file
					// "A.TRW" with channels {1,3,5}, and "A.TRW" alone becomes {-1}.
					int fp = Files[i].ToUpper().IndexOf(".TRW") + 4;
					if (fp > 0) {
						string sChan = Files[i].Substring(fp,  Files[i].Length - fp);
						Files[i] = Files[i].Substring(0, fp);
						int[] iChan = new int[sChan.Length];
						if (iChan.Length > 0) {   //otherwise all selected
							for (int j = 0; j < iChan.Length; j++) {
								// Each character is parsed on its own, so only channels 0 to 9 can
								// be named. A non-digit throws, and the outer catch handles it.
								iChan[j] = int.Parse(sChan[j].ToString());
							}
							Channels.Add(iChan);
						} else {
							Channels.Add(new int[] {-1});
						}
					}
				}

				FolderBrowserDialog myFolderBrowser = new FolderBrowserDialog();
				myFolderBrowser.ShowNewFolderButton = false;

				myFolderBrowser.SelectedPath = this.GetDefaultSearchPath(FileName);
				// Until a file with the original name exists, the user is asked to pick a file.
				// The folder of the picked file is then tried with the original name, so picking a
				// file in a folder without that name asks again. Cancelling sets FilesFound to
				// false.
				for (int i = 0; i < Files.Length; i++) {
					string SearchPath = DSPath + "\\" + Files[i];
					string SearchText = String.Format(ImportDTA.RM.GetString("TRWFileNotFound", ImportDTA.CI), Files[i]);
					while (!File.Exists(SearchPath)) {
						myFolderBrowser.Description = SearchText;
						string filePath = "";
						if (this.SetSearchPath(ref filePath, SearchPath, SearchText)) {
							SearchPath = filePath;
							if (!SearchPath.EndsWith(@"\")) {
								SearchPath += @"\";
							}
							SearchPath += Files[i];
						} else {
							FilesFound = false;
							break;
						}
					}
					if (FilesFound) {
						Files[i] = SearchPath;
					}
				}

				myFolderBrowser.Dispose();

				if (!FilesFound) {
					binReader.Close();
					return false;
				}

				// Builds one open request per file, with LoggerNumber -1. Channels[i] is paired
				// with Files[i] by index, so both lists must keep the same order.
				ArrayList myOpenRequests = new ArrayList();
				for (int i = 0; i < Files.Length; i++) {
					StFileOpen.FileName = Files[i];
					StFileOpen.LoggerToOpen = new CFileFrame.StruFileOpen.StruLoggerFileOpen[1];
					StFileOpen.LoggerToOpen[0].LoggerNumber = -1;
					StFileOpen.LoggerToOpen[0].Channels = (int[])Channels[i];
					myOpenRequests.Add(StFileOpen);
				}

				ImportTRW myImportTRW = new ImportTRW();

				retVal = myImportTRW.LoadTRW(myOpenRequests, 
											  ref myDoc, 
											  ref sbPanel);

				myOpenRequests.Clear();
				Channels.Clear();
			 
				if (!retVal) {
					binReader.Close();
					return false;
				}
			
				// The graph must exist before the zoom, comments and styles below write into
				// myDoc.Graph.
				if (!myDoc.InitializeFileFrameGraph()) {
					binReader.Close();
					return false;
				}

				// The header times are converted to UTC so they can be compared with the logger
				// times. They are then clamped to the first logger's range.
				DateTime gpwStart = DateTime.FromOADate(this.gpwHeader.StartTime).ToUniversalTime();
				DateTime gpwEnd = DateTime.FromOADate(this.gpwHeader.EndTime).ToUniversalTime();

				if (gpwEnd > myDoc.Logger[0].GetEndTime()) {
					gpwEnd = myDoc.Logger[0].GetEndTime();
				}

				if (gpwStart < myDoc.Logger[0].GetStartTime()) {
					gpwStart = myDoc.Logger[0].GetStartTime();
				}

				// The zoom start and length are in samples: seconds divided by the first logger's
				// sample rate. For example, 120 s at a rate of 2 gives a start of 60, which the
				// graph's 1-based scroll position takes as 61.
				double gpwZoomStartPos = gpwStart.Subtract(myDoc.Logger[0].GetStartTime()).TotalSeconds /
										 myDoc.Logger[0].SampleRate;

				// Zoom length in points. For example, 600 s at a rate of 2 gives 300, which the +1
				// turns into 301.
				double gpwZoomPoints = gpwEnd.Subtract(gpwStart).TotalSeconds;
				gpwZoomPoints /= myDoc.Logger[0].SampleRate;
				gpwZoomPoints = (int) gpwZoomPoints + 1;  //1 seondOffset

				gpwZoomStartPos = (int) gpwZoomStartPos;  //round to int seconds for nice position during opening graph
			
				// Zoom is applied only when the start lies after the logger start and there is
				// more than one point. A file whose start equals the logger start leaves the graph
				// unzoomed.
				if ((gpwZoomStartPos > 0) && (gpwZoomPoints > 1)) {
					myDoc.Graph.ZoomHorScrollPos = (int)gpwZoomStartPos + 1;
					myDoc.Graph.ZoomPointsToGraph = (int)gpwZoomPoints;
					myDoc.Graph.ZoomStyle = 1;
					myDoc.NewGraph = false;
				}

				byte RecType;
				// Each record starts with a type byte, and a zero byte ends the list. There is no
				// length field, so each case must read exactly its record's bytes, and unknown
				// types read nothing more.
				while ((RecType = binReader.ReadByte()) != 0) {
					switch (RecType) {
						// This record overrides the window layout read in the header.
						case 83:   //SYSTEM(25)
							this.gpwHeader.WindowState = binReader.ReadInt16();
							this.gpwHeader.Left = binReader.ReadSingle();
							this.gpwHeader.Top = binReader.ReadSingle();
							this.gpwHeader.Width = binReader.ReadSingle();
							this.gpwHeader.Height = binReader.ReadSingle();
							break;
						// Comment record: the comment goes on the first channel, over all loggers,
						// whose axis number equals AxNum. If no channel matches, the record's
						// bytes are consumed and nothing is added.
						case 67:
							CGraph.CComments gpwCmt = new CGraph.CComments();
							GPW_FontInfo gpwFInfo = new GPW_FontInfo();
							this.ReadFontInfo(ref binReader, ref gpwFInfo);
							float gpwAxCol = binReader.ReadSingle();
							float AxPCol = binReader.ReadSingle();
							short AxFProp = binReader.ReadInt16();
							short AxNum = binReader.ReadInt16();
							float AxTop = binReader.ReadSingle();
							float AxBottom = binReader.ReadSingle();
							double AxTime = binReader.ReadDouble();
							string AxTag = Preferences.PrefsSingleton.ReadStringFromLegacyFile(ref binReader);
							int AxFgLogger = -1;
							int AxFgChannel = -1;
							for (int LCnt = 0; LCnt < myDoc.NumberOfLoggers && AxFgLogger == -1; LCnt++) {
								for (int ChCnt = 0; ChCnt < myDoc.Logger[LCnt].NumberOfChannels; ChCnt++) {
									if ((float)myDoc.Logger[LCnt].Channel[ChCnt].GetAxisNumber() == (float)AxNum) {
										AxFgChannel = ChCnt;
										AxFgLogger = LCnt;
										break;
									}
								}
							}
							if (AxFgLogger == -1) {
								break;
							}
							DateTime LogStart = myDoc.Logger[AxFgLogger].GetStartTime();
							double LogStartOD = LogStart.ToOADate();
							DateTime LogEnd = myDoc.Logger[AxFgLogger].GetEndTime();
							double LogEndOD = LogEnd.ToOADate();
							double GpwLogStart = LogStartOD;
							double GpwLogEnd = LogEndOD;
							double GpwLogTime = GpwLogEnd-GpwLogStart;
							double GpwMarkTime = DateTime.FromOADate(AxTime).ToUniversalTime().ToOADate()-GpwLogStart;
							if (GpwLogTime == 0) {
								GpwLogTime = 0.01;   //div by zero
							}
							// The mark time, local in the file and made UTC like the logger's
							// times, is turned into a sample index by its share of the
							// logger's duration. If the start and end times are equal, 0.01 is
							// used as the duration so the division still works.
							double MarkTimeByLogTime = (GpwMarkTime*myDoc.Logger[AxFgLogger].NumberOfSamples)/GpwLogTime;

							// Value at the comment's height on the axis. For example, AxTop 100,
							// AxBottom 0 and AxPCol 3250 give 100 - 100*3250/6500 = 50.
							float gpwValue = AxTop-(AxTop - AxBottom)*AxPCol/gpw_graph_width;
							// The text is "|H", the fractional sample position, "|", the value,
							// "|", and then the tag. X keeps only the truncated sample index.
							gpwCmt.Text = "|H" + (float)MarkTimeByLogTime + "|" + gpwValue + "|" + AxTag;
							gpwCmt.ChannelNumber = AxFgChannel;
							gpwCmt.LoggerNumber = AxFgLogger;
							gpwCmt.TextLocation = 270;  //z
							gpwCmt.X = (int)MarkTimeByLogTime;
							if (AxFProp == 0) {
								gpwCmt.Type = CommentTypeKey.Pointer;
							} else {
								gpwCmt.Type = CommentTypeKey.BarPointer;
							}
							myDoc.Graph.AddComment(gpwCmt);
							break;
						// Cursor record: only the first value is used, and the six values after it
						// are read and discarded. The cursor is turned into a marker on the
						// comment returned by GetFirstCommentUnknown, and if there is none the
						// record is skipped.
						case 65:
							float CurPos = binReader.ReadSingle();
							binReader.ReadSingle();
							binReader.ReadSingle();
							binReader.ReadSingle();
							binReader.ReadInt16();
							binReader.ReadSingle();
							binReader.ReadSingle();
							CGraph.CComments gpwCursor = new CGraph.CComments();
							if (!myDoc.Graph.GetFirstCommentUnknown(ref gpwCursor)) {
								break;
							}
							// The position is taken as a share of the header width minus 2100. For
							// example, width 8600 and CurPos 3250 give 0.5, which is sample 500 of
							// 1000. Results above the sample count become count - 1, and results
							// at or below 0 become 0.
							double CurRatio = (double)CurPos / (this.gpwHeader.Width - 2100f);
							double CurSamples = myDoc.Logger[gpwCursor.LoggerNumber].NumberOfSamples * CurRatio;
							int CurSample = (int)CurSamples;
							gpwCursor.Type = CommentTypeKey.Marker;
							if (CurSample > myDoc.Logger[gpwCursor.LoggerNumber].NumberOfSamples) {
								gpwCursor.X = myDoc.Logger[gpwCursor.LoggerNumber].NumberOfSamples - 1;
							} else if (CurSample <= 0) {
								gpwCursor.X = 0;
							} else {
								gpwCursor.X = CurSample;
							}
							break;
						// Legend record: the count and five shorts are read. With a non-zero
						// version, LegendCnt + 1 font blocks follow because of the <= comparison.
						// Nothing is applied.
						case 76:
							short LegendCnt = binReader.ReadInt16();
							binReader.ReadInt16();
							binReader.ReadInt16();
							binReader.ReadInt16();
							binReader.ReadInt16();
							binReader.ReadInt16();
							for (short LegIdx = 0; LegIdx <= LegendCnt; LegIdx++) {
								if (this.gpwHeader.Version != 0) {
									GPW_FontInfo gpwLegFont = new GPW_FontInfo();
									ReadFontInfo(ref binReader, ref gpwLegFont);
								}
							}
							break;
						// Axis record: axis numbers start at 1. Each axis within the graph's axis
						// count is set to auto scale, and its two stored doubles are ignored.
						case 97:
							short AxisCnt = binReader.ReadInt16();
							for (short AxIdx = 0; AxIdx < AxisCnt; AxIdx++) {
								short AxisNum = binReader.ReadInt16();
								binReader.ReadDouble();
								binReader.ReadDouble();
								if (AxisNum <= myDoc.Graph.GetNumberOfAxes()) {
									myDoc.Graph.GraphAxis[AxisNum - 1].AxisScale = AxisScaleKey.Auto;
								}
							}
							break;
						// Title record: all fields are read every time, but only the first title
						// sets the main title font. A size of 9 is raised to 14.
						case 84:   //TITLE(27);
							if (this.gpwHeader.Version == 0) {
								break;
							}
							short TiFontSize = binReader.ReadInt16();
							float TiTop = binReader.ReadSingle();
							float TiLeft = binReader.ReadSingle();
							GPW_FontInfo gpwTitle = new GPW_FontInfo();
							this.ReadFontInfo(ref binReader, ref gpwTitle);
							if (++FontCnt != 1) {   //only first title
								break;
							}
							if (gpwTitle.Fsize == 9) {
								gpwTitle.Fsize = 14;
							}
							myDoc.Graph.FontMainTitle = new Font(gpwTitle.Fname,
								gpwTitle.Fsize,
								this.TRWFontStyle(gpwTitle.Fprop)
							);
							break;
						case 108:  //LINE STYLE(19);
							short g_print_lnum = binReader.ReadInt16();
							short g_print_lstyle = binReader.ReadInt16();
							short g_print_lcol = binReader.ReadInt16();
							// The first line style record is the default and is skipped. Later
							// ones number the shown channels from 1 in logger and channel order;
							// a channel hidden by an earlier record still counts.
							if (ChannelCnt++ == 0) {   //default
								break;
							}
							int GPWCount = 0;
							bool StyleSet = false;
							for (int LCnt = 0; LCnt < myDoc.NumberOfLoggers && !StyleSet; LCnt++) {
								for (int ChCnt = 0; ChCnt < myDoc.Logger[LCnt].NumberOfChannels && !StyleSet; ChCnt++) {
									if (myDoc.Logger[LCnt].Channel[ChCnt].Show || HiddenLines.Contains(myDoc.Logger[LCnt].Channel[ChCnt])) {
										if (g_print_lnum == ++GPWCount) {
											// Style 0 hides the channel and records it in
											// HiddenLines so that later numbering still counts it.
											// Styles 2 to 5 map to line styles 1 to 4, and any
											// other value leaves the channel as it is.
											switch (g_print_lstyle) {
												case 0:
													myDoc.Logger[LCnt].Channel[ChCnt].Show = false;
													HiddenLines.Add(myDoc.Logger[LCnt].Channel[ChCnt]);
													break;
												case 2:
													myDoc.Logger[LCnt].Channel[ChCnt].LineStyle = 1;
													break;
												case 3:
													myDoc.Logger[LCnt].Channel[ChCnt].LineStyle = 2;
													break;
												case 4:
													myDoc.Logger[LCnt].Channel[ChCnt].LineStyle = 3;
													break;
												case 5:
													myDoc.Logger[LCnt].Channel[ChCnt].LineStyle = 4;
													break;
												default:
													break;
											}
											StyleSet = true;
										}
									}
								}
							}
							break;
						// Limit record: each entry holds a string ended by byte 255, with each
						// byte stored one higher, then a value byte shown in a warning, then a
						// second string ended by 255, and then one more byte. The strings are only
						// kept in strBuffer.
						case 99:
							short LimitCnt = binReader.ReadInt16();
							for (short LimIdx = 1; LimIdx <= LimitCnt; LimIdx++) {
								if (strBuffer.Length > 0) {
									strBuffer.Remove(0, strBuffer.Length);
								}
								byte LimByte;
								while ((LimByte = binReader.ReadByte()) != 255) {
									strBuffer.Append((char)(LimByte - 1));
								}
								byte LimValue = binReader.ReadByte();
								MessageBox.Show(String.Format(ImportDTA.RM.GetString("GPWLimitation", ImportDTA.CI), LimValue),
												Preferences.AppName,
												MessageBoxButtons.OK,
												MessageBoxIcon.Warning);
								if (strBuffer.Length > 0) {
									strBuffer.Remove(0, strBuffer.Length);
								}
								while ((LimByte = binReader.ReadByte()) != 255) {
									strBuffer.Append((char)LimByte);
								}
								binReader.ReadByte();
							}
							break;
						// Type 98 carries no payload, so nothing is read.
						case 98:	//GPW_SETCURSOR(23) - ?CURSORS
							break;
						default:	//later file version maybe (?)
							break;
					}

					// If fewer than two bytes remain, the trailer is not read.
					if (binReader.BaseStream.Position > (binReader.BaseStream.Length - 2)) {
						EOF = true;
						break;
					}
				}

				// The last two bytes hold the trailer size, and the trailer sits just before them.
				// For example, a length of 1000 and a size of 40 mean the reader starts at 958 and
				// stops at 998.
				if (!EOF) {
					binReader.BaseStream.Position = binReader.BaseStream.Length - 2;
					short TrailerSize = binReader.ReadInt16();
					binReader.BaseStream.Position -= TrailerSize + 2;
					if (strBuffer.Length > 0) {
						strBuffer.Remove(0, strBuffer.Length);
					}
					bool IsKey = true;
					bool PairComplete = false;
					string KeyText = "";
					string ValueText = "";
					// Strings in the trailer are separated by zero characters and alternate
					// between key and value. An empty string, from two zeros in a row, does not
					// flip the alternation.
					while (binReader.BaseStream.Position < binReader.BaseStream.Length - 2) {
						char TrailerChar = binReader.ReadChar();
						if (TrailerChar == 0) {
							if (strBuffer.Length > 0) {
								if (IsKey) {
									KeyText = strBuffer.ToString();
								} else {
									ValueText = strBuffer.ToString();
									PairComplete = true;
								}
								strBuffer.Remove(0, strBuffer.Length);
								IsKey = !IsKey;
							}
						} else {
							strBuffer.Append(TrailerChar);
						}
						if (PairComplete) {
							PairComplete = false;
							// Key -1 sets the main title. Any other key is a channel index counted
							// from 0 over all loggers' channels in order, including hidden ones,
							// and is applied only if it is below the subset count. A non-numeric
							// key throws and is handled by the outer catch.
							int SubsetNum = int.Parse(KeyText);
							if (SubsetNum == -1) {
								myDoc.Graph.MainTitle = ValueText;
							} else if (SubsetNum <= myDoc.Graph.GetNumberOfSubsets() - 1) {
								int SubsetCnt = 0;
								for (int LCnt = 0; LCnt < myDoc.NumberOfLoggers; LCnt++) {
									for (int ChCnt = 0; ChCnt < myDoc.Logger[LCnt].NumberOfChannels; ChCnt++) {
										if (SubsetNum == SubsetCnt++) {
											myDoc.Logger[LCnt].Channel[ChCnt].ChannelDescription = ValueText;
											break;
										}
									}
								}
							}
							KeyText = "";
							ValueText = "";
						}
					}
				}

				binReader.Close();
				
			} catch (Exception e) {
				// The status bar is cleared, the error is written to the console only, and false
				// is returned.
				sbPanel.Text = "";
				retVal = false;

				Preferences.PrefsSingleton.PromptErrorMsg(e,
											MethodBase.GetCurrentMethod().Name,
											MethodBase.GetCurrentMethod().DeclaringType.Name,
											OutputKey.TypeConsoleOnly,
											true,
											false);
			}
			return retVal;
		}

		/// <summary>
		/// Returns the folder of FileName. If FileInfo throws, it falls back to the preferences
		/// data folder.
		/// </summary>
		string GetDefaultSearchPath(string FileName) {
			string defaultPath = Preferences.PrefsSingleton.DataFolder;
			try {
				FileInfo fileInfo = new FileInfo(FileName);
				defaultPath = fileInfo.DirectoryName;
			} catch (Exception e) {
				Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TypeConsoleOnly, true, false);
			}
			return defaultPath;
		}


		/// <summary>
		/// Shows the description first, then an open-file dialog filtered to TRW files and starting
		/// at the missing path. On OK, outPath is set to the chosen file's folder, not the file
		/// itself. Cancel or an exception returns false, and the dialog is disposed in every case.
		/// </summary>
		bool SetSearchPath(ref string outPath, string filePath,
								string description) {
			bool retVal = false;

			OpenFileDialog myOpenFile = new OpenFileDialog();
			try {
				myOpenFile.InitialDirectory = filePath;
				myOpenFile.FileName = filePath;
				myOpenFile.AddExtension = false;
				myOpenFile.Multiselect = false;
				myOpenFile.Filter = "TRW Data File(*.trw)|*.trw";
				myOpenFile.FilterIndex = 0;
				myOpenFile.ValidateNames = true;
				MessageBox.Show(description, Preferences.AppName, MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				Application.DoEvents();
				if (myOpenFile.ShowDialog() == DialogResult.OK) {
					Application.DoEvents();
					outPath = GetDefaultSearchPath(myOpenFile.FileName);
					retVal = true;
				}
			} catch (Exception e) {
				Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.TypeConsoleOnly, true, false);
			} finally {
				myOpenFile.Dispose();
			}
			return retVal;
		}

		/// <summary>
		/// Maps style bits: 1 is bold, 2 is italic, 4 is strikeout and 16 is underline. Other bits
		/// are ignored. For example, 3 gives Bold | Italic.
		/// </summary>
		private FontStyle TRWFontStyle(int TRWStyle) {
			FontStyle myFontStyle = FontStyle.Regular;

			if ((TRWStyle & 1) != 0) {
				myFontStyle |= FontStyle.Bold;
			}
			if ((TRWStyle & 2) != 0)	{
				myFontStyle |= FontStyle.Italic;
			}
			if ((TRWStyle & 4) != 0)	{
				myFontStyle |= FontStyle.Strikeout;
			}
			if ((TRWStyle & 16) != 0) {
				myFontStyle |= FontStyle.Underline;
			}
			return myFontStyle;
		}

		/// <summary>
		/// Reads, in file order, a float size, a short name length, that many characters, a short
		/// style and an int colour. Callers rely on the reader being left just past the colour.
		/// </summary>
		private void ReadFontInfo(ref BinaryReader binReader,
								  ref GPW_FontInfo gpwFontInfo) {
			StringBuilder strBuf = new StringBuilder();
			
			gpwFontInfo.Fsize = binReader.ReadSingle();
			gpwFontInfo.FnameSize = binReader.ReadInt16();
			if (strBuf.Length > 0) {
				strBuf.Remove(0, strBuf.Length);
			}
			for (short i = 0; i < gpwFontInfo.FnameSize; i++) {
				strBuf.Append(binReader.ReadChar());
			}
			gpwFontInfo.Fname = strBuf.ToString();
			gpwFontInfo.Fprop = binReader.ReadInt16();
			gpwFontInfo.FColour = binReader.ReadInt32();
		}
	}
}
