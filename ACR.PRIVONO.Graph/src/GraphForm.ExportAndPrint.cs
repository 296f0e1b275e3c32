using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text;

using Microsoft.Win32;

using ACR.PRIVONO.TRPublic;

using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using Gigasoft.ProEssentials.Enums; 

namespace ACR.PRIVONO.Graph {
	/// <summary>ACR.PRIVONO.Graph: GraphForm Class</summary>
	/// <remarks>This class deals with displaying the Graph. It also deals with all 
	/// functionalities of the Graph (i.e.; save, print, zoom, copy, auto scroll, etc...)</remarks>
	public partial class GraphForm
		: Form { 

		private void c1Command54_Click(object sender, C1.Win.C1Command.ClickEventArgs e) {
			Application.DoEvents();
			// Realtime top-most is turned off so the dialogs below can show, and the finally block
			// turns it back on on every path.
			Preferences.PrefsSingleton.RealtimeTopMostOff();
			try {
				//save the global string seperators
				string listsep = fgData.ClipSeparators; fgData.ClipSeparators = "\t";

				//declare local variables
				int filterindex = 1;
				SaveFileDialog saveFile = new SaveFileDialog();
				// Only the first save starts in the data folder. After that, RestoreDirectory is
				// false, so the dialog opens where the last save went.
				if(!Preferences.PrefsSingleton.IsCurrentDirectoryUsed) {
					Preferences.PrefsSingleton.IsCurrentDirectoryUsed = true;
					saveFile.InitialDirectory = Preferences.PrefsSingleton.DataFolder;
				}
				saveFile.FileName = "";

				//display save file dialog
				if(Preferences.PrefsSingleton.OemVersion == OemKey.BatchCorrection) {
					saveFile.Filter = MyResource.GetString("SaveAsExtIR",MyCI) + MyResource.GetString("SaveAsExtExtended",MyCI);
					filterindex = 3;
					// In the batch-correction build the dialog preselects the third filter entry
					// and proposes a default IR file name.
					saveFile.FileName = "IR0000";
					saveFile.DefaultExt = "csv";
				} else {
					saveFile.Filter = MyResource.GetString("SaveAsExt",MyCI) + MyResource.GetString("SaveAsExtExtended",MyCI);
				}
				saveFile.FilterIndex = filterindex;
				saveFile.RestoreDirectory = false;
				saveFile.ValidateNames = true;
				saveFile.AddExtension = true;
				saveFile.OverwritePrompt = true;//prompt for overwrite

				//establish the extensions
				string sFilters = saveFile.Filter;
				// A filter string alternates description and pattern, so every second entry is a
				// pattern. Removing "*" turns "*.txt" into ".txt", giving one extension per filter
				// index.
				string[] sFilter = sFilters.Split(new Char[] {Convert.ToChar("|")});
				ArrayList extensions = new ArrayList();
				for(int i = 0; i < sFilter.Length; i += 2)
					extensions.Add(sFilter[i+1].Replace("*",""));

				//set the cursor to wait and save the file
				if (saveFile.ShowDialog() == DialogResult.OK) {
					//set the saving cursor
					Application.DoEvents();//process any mouse or key events now
					StatusBarPanel1.Text = MyResource.GetString("savemsg",MyCI);
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

					//ensure the file name ends with the appropriate extension
					string fileExt = (string)extensions[saveFile.FilterIndex-1];
					// Only the last four characters are compared, so only a dot plus three letters
					// is recognised as a known extension.
					for(int i = 0; i < extensions.Count; i++)
						if(saveFile.FileName.Substring(saveFile.FileName.Length - 4,4).ToUpper()==((string)extensions[i]).ToUpper()) {
							// A known extension is removed and the one for the chosen filter is
							// appended. For example, "run.txt" saved with the PDF entry becomes
							// "run.pdf".
							saveFile.FileName = saveFile.FileName.Remove(saveFile.FileName.Length - 4, 4);
							break;
						}
					saveFile.FileName += fileExt;
					// FilterIndex is 1-based, and the branches below use the batch-correction
					// numbering.
					filterindex = saveFile.FilterIndex;

					//without the IR filter entry the remaining indexes are shifted by one
					if((Preferences.PrefsSingleton.OemVersion != OemKey.BatchCorrection) && (filterindex > 2))
						filterindex++;

					//save the data file
					if(filterindex==1) {
						// The dirty flag is cleared only when the document reports a successful
						// save.
						if(myDoc.Save(saveFile.FileName,ref statusBar))
							DirtyFlag=false;
					}
					//save zoomed data, IR data, or extended data using the default encoding
					else if ((filterindex == 2) || (filterindex == 3) || (filterindex == 4)) {
						Stream myStream;
						if((myStream = saveFile.OpenFile())!=null) {
							StreamWriter streamWriter = new StreamWriter(myStream,Encoding.Default);
                            char tabdel = Convert.ToChar("\t");
							char listsep0 = Convert.ToChar(",");
							// The comma is kept unless the preference call replaces it with the
							// configured list separator.
							Preferences.GetListSeparatorChar(ref listsep0);
							switch(filterindex) {
								case 2://save the zoomed data
									string sZoomedData = ClipboardStr;
									// The grid text is tab-delimited, so tabs become the list
									// separator in the written file.
									sZoomedData = sZoomedData.Replace(tabdel,listsep0);
									streamWriter.Write(sZoomedData);
									sZoomedData = "";
									break;
								case 3://save the IR data (From Graph Form)
									string sIRData = ZoomedDataToStringIR(tabdel);
									if(sIRData.Length > 0) {
										sIRData = sIRData.Replace(tabdel,listsep0);
										streamWriter.Write(sIRData);
										sIRData = "";
									}
									break;
								case 4://save extended data- don't filter the clipboard string so it won't contain the clipping oder
									// Extended data is written unchanged, still tab-delimited.
									streamWriter.Write(ClipboardStr);
									break;
							}
							streamWriter.Close();
							myStream.Close();											
						}
					}
					//save PDF, summary, and data grid
					else if(filterindex >= 7 && filterindex <= 13) {
						Stream myStream;
						if((myStream = saveFile.OpenFile())!=null) {
							//turn off collapsed row notification
							Preferences.PrefsSingleton.PromptCollapsedRows = false;

							//save the summary to PDF
							bool IsPageCreated = false;
							int PageCount = 1;
							StatusBarPanel1.Text = string.Format(MyResource.GetString("savePDF",MyCI),PageCount);
							C1.C1Pdf.C1PdfDocument pdf;
							pdf = new C1.C1Pdf.C1PdfDocument();
							pdf.Clear();
							pdf.ImageQuality = C1.C1Pdf.ImageQualityEnum.High;
							pdf.Compression = C1.C1Pdf.CompressionEnum.Default;
							pdf.DocumentInfo.Author = "Example Vendor";
							pdf.DocumentInfo.Title = myDoc.Graph.MainTitle;
							pdf.PaperKind = System.Drawing.Printing.PaperKind.Letter;
							pdf.Security.AllowCopyContent = true;
							pdf.Security.AllowEditAnnotations = true;
							pdf.Security.AllowEditContent = false;
							pdf.Security.AllowPrint = true;

							//retrieve the page size as defined by the pdf object
							RectangleF rect = pdf.PageRectangle;

							//print the graph image with 1 inch inside margin spacing
							if(filterindex <= 10) {
								IsPageCreated = true;
								pdf.Landscape = true;
								rect = pdf.PageRectangle;
								// PDF units are points, 72 per inch, so this leaves one inch on
								// each side. A landscape Letter page of 792 x 612 becomes a 648 x
								// 468 area at offset 72,72.
								rect.Inflate(-72.0f,-72.0f);
								pdf.DrawImage(peGraph.PeFunction.Image.BitmapToImage(peGraph.Width,peGraph.Height),rect,System.Drawing.ContentAlignment.MiddleCenter,C1.C1Pdf.ImageSizeModeEnum.Scale);
							}

							//add a new page for the rest of the PDF doc
							switch(filterindex) {
								// These variants carry no stats page.
								case 8://data to pdf
								case 10://reading to pdf
								case 13://data grid to pdf
								break;

								default://populate and format the PDF doc
									if(fgStats != null)
										if((fgStats.Rows != null) && (fgStats.Rows.Count > 0)) {
											// The first page already exists, so a new page is
											// added only once something has been drawn.
											if(IsPageCreated) {
												PageCount++;
												StatusBarPanel1.Text = string.Format(MyResource.GetString("savePDF",MyCI),PageCount);
												pdf.NewPage();//new page for the stats
											} else
												IsPageCreated = true;
											pdf.Landscape = false;

											//............................................................
											//expand all rows to include all info
											bool[] wasCollapsed = new bool[fgStats.Rows.Count];
											for(int i = 0; i < fgStats.Rows.Count; i++) {
												wasCollapsed[i] = fgStats.Rows[i].Node.Collapsed;
												fgStats.Rows[i].Node.Expanded = true;
											}

											//............................................................
											//draw the stats grid as an image
											rect = pdf.PageRectangle;
											rect.Inflate(-72.0f,-72.0f);
											CellRange cellRange = fgStats.GetCellRange(0,0,fgStats.Rows.Count-1,fgStats.Cols.Count-1);
											pdf.DrawImage(fgStats.CreateImage(cellRange),rect,System.Drawing.ContentAlignment.TopLeft,C1.C1Pdf.ImageSizeModeEnum.Scale);

											//............................................................
											//unexpand all the rows to original state
											for(int i = 0; i < fgStats.Rows.Count; i++)
												if(fgStats.Rows[i].IsNode)
													fgStats.Rows[i].Node.Collapsed = wasCollapsed[i];
										}//(fgStats.Rows.Count > 0)
									break;
							}//switch

							//............................................................
							if((filterindex != 8) && (filterindex != 9) && (filterindex != 11)) {
								//create a new flex doc object
								C1.Win.C1FlexGrid.C1FlexGrid updatedDoc = new C1.Win.C1FlexGrid.C1FlexGrid();
								updatedDoc.Visible = false;
								updatedDoc.Redraw = false;
								// Row 0 is the fixed, bold header. Reducing the row count to 1
								// below empties the page body but keeps the header.
								updatedDoc.Rows.Count = 1;
								updatedDoc.Cols.Count = 0;
								updatedDoc.Rows.Fixed = 1;

								//parse the tab delimited string
								string sData = ClipboardStr;
								int iStart = 0, iFind = 0, iLen = 0;
								CellStyle cellStyle;
								// Header fields are read tab by tab until the next tab lies past
								// the first line break. The last header field ends at that line
								// break.
								while(iLen < sData.IndexOf(Environment.NewLine,0)) {
									updatedDoc.Cols.Add();
									iFind = sData.IndexOf(Convert.ToChar("\t"),iStart);
									updatedDoc[0,updatedDoc.Cols.Count-1] = sData.Substring(iStart,iFind-iStart);
									iStart = iFind + 1;
									iLen = sData.IndexOf(Convert.ToChar("\t"),iStart);
								}
								updatedDoc.Cols.Add();
								iFind = sData.IndexOf(Environment.NewLine,iStart);
								updatedDoc[0,updatedDoc.Cols.Count-1] = sData.Substring(iStart,iFind-iStart);
								iStart = iFind + Environment.NewLine.Length;
								cellStyle = updatedDoc.Styles.Add("Bold");
								cellStyle.Font = new Font(updatedDoc.Font,FontStyle.Bold);
								updatedDoc.Rows[0].Style = cellStyle;

								while((iFind < sData.Length) && (iFind > 0)) {
									//insert a new page
									if(updatedDoc.Rows.Count == 1) {
										//insert a new page
										if(IsPageCreated) {
											PageCount++;
											StatusBarPanel1.Text = string.Format(MyResource.GetString("savePDF",MyCI),PageCount);
											pdf.NewPage();
										} else
											IsPageCreated = true;
										// Fewer than 8 columns fit portrait; wider tables are
										// drawn landscape. Orientation is chosen again for every
										// new page.
										if(updatedDoc.Cols.Count < 8)
											pdf.Landscape = false;
										else
											pdf.Landscape = true;
										rect = pdf.PageRectangle;
										rect.Inflate(-72.0f,-72.0f);
									}

									//parse the data
									updatedDoc.Rows.Add();
									for(int i = 0; i < updatedDoc.Cols.Count; i++) {
										if(i == updatedDoc.Cols.Count-1)
											iFind = sData.IndexOf(Environment.NewLine,iStart);
										else
											iFind = sData.IndexOf(Convert.ToChar("\t"),iStart);
										// A missing delimiter means the text ran out, so parsing
										// stops at the end of the string.
										if(iFind == -1) {
											iStart = sData.Length;
											break;
										}
										updatedDoc[updatedDoc.Rows.Count-1,i] = sData.Substring(iStart,iFind-iStart);
										if(i == updatedDoc.Cols.Count-1)
											iStart = iFind + Environment.NewLine.Length;
										else
											iStart = iFind + 1;
										iFind = sData.IndexOf(Convert.ToChar("\t"),iStart);
									}

									//is the page full or last line
									if(((updatedDoc.Rows.Count) > 60 && !pdf.Landscape) ||
										((updatedDoc.Rows.Count) > 49 && pdf.Landscape) || iFind < 0) {
										//size the cells to fit the string
										updatedDoc.AutoSizeCols();
										// The short last page is padded with empty rows so its
										// image has the same row count as a full page and is
										// scaled the same way.
										if((updatedDoc.Rows.Count < 61) && !pdf.Landscape)
											updatedDoc.Rows.Count = 61;
										else if ((updatedDoc.Rows.Count < 50) && pdf.Landscape)
											updatedDoc.Rows.Count = 50;

										//convert the doc to an image
										CellRange cellRange = updatedDoc.GetCellRange(1,0,updatedDoc.Rows.Count-1,updatedDoc.Cols.Count-1);
										cellRange.StyleNew.BackColor = updatedDoc.Styles.Normal.BackColor;
										cellRange.StyleNew.ForeColor = updatedDoc.Styles.Normal.ForeColor;
										updatedDoc.Select(0,0);
										
										//save the image in the pdf
										pdf.DrawImage(updatedDoc.CreateImage(cellRange),rect,System.Drawing.ContentAlignment.TopLeft,C1.C1Pdf.ImageSizeModeEnum.Scale);
										Application.DoEvents();
										// Dropping back to the header row makes the next loop pass
										// start a new page.
										updatedDoc.Rows.Count = 1;
									}
								}
								//close the data and data grid strings
								sData = "";
							}//if
							// The document is saved to the stream before it is cleared and
							// disposed.
							pdf.Save(myStream);
							pdf.Clear();
							myStream.Close();
							pdf.Dispose();
						}//filterindex=7
					}//if
					//save jpeg or bitmap
					else {
						//grab the image and save it in a bitmap file
						Gigasoft.ProEssentials.Structs.Point ImageSize;
						ImageSize.X = peGraph.Width;
						ImageSize.Y = peGraph.Height;
						// Index 5 is the bitmap entry. Any other index reaching this branch is
						// saved as JPEG.
						if(filterindex == 5)
							Gigasoft.ProEssentials.Api.PEcopybitmaptofile(peGraph.PeSpecial.HObject,ref ImageSize,saveFile.FileName);
						else
							Gigasoft.ProEssentials.Api.PEcopyjpegtofile(peGraph.PeSpecial.HObject,ref ImageSize,saveFile.FileName);
					}//else
				}//if

				//set the done cursor and change the status bar
				StatusBarPanel1.Text = MyResource.GetString("donemsg",MyCI);

				//restore the global string seperators
				fgData.ClipSeparators = listsep;
			} catch(Exception error) {
				// Errors are reported here, and the finally block still restores the cursor and
				// top-most state.
				Preferences.PrefsSingleton.PromptErrorMsg(error,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.Console, true);
			} finally {
				this.Cursor = System.Windows.Forms.Cursors.Default;
				Preferences.PrefsSingleton.RealtimeTopMostOn();
				GC.Collect();//release the memory
			}//try
		}//c1Command54_Click

		private void c1Command71_Click(object sender, C1.Win.C1Command.ClickEventArgs e) {
			try {
				Application.DoEvents();
				Preferences.PrefsSingleton.RealtimeTopMostOff();
				pageSetupDialog1.ShowDialog();
				Preferences.PrefsSingleton.RealtimeTopMostOn();
			} catch(Exception error) {
				Preferences.PrefsSingleton.PromptErrorMsg(error,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.Console, true);
			}
		}

		private void c1Command56_Click(object sender, C1.Win.C1Command.ClickEventArgs e) {
			//display print dialog
			try {
				Application.DoEvents();
				Preferences.PrefsSingleton.RealtimeTopMostOff();
				if(printDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					printDocument1.Print();
					this.Cursor = System.Windows.Forms.Cursors.Default;
				}
				Preferences.PrefsSingleton.RealtimeTopMostOn();
			} catch(Exception error) {
				Preferences.PrefsSingleton.PromptErrorMsg(error,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.Console, true);
			}
		}

		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
			//calculate the page size
			try {
				System.Drawing.Graphics graph = e.Graphics;
				// PageBounds are in hundredths of an inch, so dividing by 100 and multiplying by
				// DPI gives device pixels. For example, (850 - 50) / 100 x 600 dpi = 4800.
				int width = (int)(e.Graphics.DpiX * (float)((e.PageBounds.Width-50)/100.0));
				int height = (int)(e.Graphics.DpiY * (float)((e.PageBounds.Height-45)/100.0));

				//setup the graph size
				int left = (int)(e.Graphics.DpiX * (float)((e.MarginBounds.Location.X)/100.0)), rightoffset = (int)(e.Graphics.DpiX * (float)((e.PageBounds.Right - e.MarginBounds.Right)/100.0));
				int top = (int)(e.Graphics.DpiY * (float)((e.MarginBounds.Location.Y)/100.0)), bottomoffset = (int)(e.Graphics.DpiY * (float)((e.PageBounds.Bottom - e.MarginBounds.Bottom)/100.0));
				// The graph area is the trimmed page minus both side margins. With one-inch
				// margins at 600 dpi: 4800 - (600 + 600) = 3600.
				int ImageWidth = width - (left + rightoffset), ImageHeight = height - (top + bottomoffset);
				// Printing uses small, non-fixed fonts. Lines 418 to 420 restore the screen
				// settings.
				peGraph.PeFont.FontSize = FontSize.Small;
				peGraph.PeFont.SizeGlobalCntl = 1;
				peGraph.PeFont.Fixed = false;

				//convert the size of the graph's X Axis Values
				int iXAxisWidth;
				System.DateTime XValue = myDoc.Graph.GetGraphStartTime();
				// The time at the right edge is start + deltaX x (scroll position - 1) + deltaX x
				// (points shown - 1). With deltaX 1 s, scroll position 11 and 100 points, that is
				// start + 109 s.
				XValue = XValue.AddSeconds(myDoc.Graph.GetDeltaX() * (peGraph.PeUserInterface.Scrollbar.HorzScrollPos-1));
				XValue = XValue.AddSeconds(myDoc.Graph.GetDeltaX() * (peGraph.PeGrid.PointsToGraph-1));
				SizeF iTextXAxisSize = Text2Length(((DateTime)XValue).ToLongTimeString(),(Font)myDoc.Graph.FontLegendAxes);
				// One label width times (grid lines + 2) estimates the total width of the X-axis
				// labels.
				iXAxisWidth = (int)(iTextXAxisSize.Width * (myDoc.Graph.GridLinesX+2));

				//convert the size of the graph's Y Axis Values
				Rectangle rGraphRect;
				bool IsXAxisMinMax;
				rGraphRect = peGraph.PeFunction.GetRectGraph();

				//Estimate the Y Axis Value Widths
				double dScaleImage = (double)(rGraphRect.Width-rGraphRect.X)/(double)peGraph.Bounds.Width;
				// The image width is converted back to hundredths of an inch and scaled by the
				// plot's share of the control width.
				double dPageWidthLegend = dScaleImage * (ImageWidth*100/e.Graphics.DpiX);
				// When the estimated labels are wider than the space, the X axis is switched to
				// its min/max form.
				IsXAxisMinMax = (iXAxisWidth > dPageWidthLegend) ? true : false;
				UpdateXAxis(IsXAxisMinMax);

				//size and draw the graph image
				peGraph.PeFunction.ResetImageEx(ImageWidth,ImageHeight,left,top);
				int hPeMetafile = Gigasoft.ProEssentials.Api.PEgetmeta(peGraph.PeSpecial.HObject);
				IntPtr hDC =  graph.GetHdc();
				// In colour mode with bitmap gradients, the bitmap and gradient parts are drawn
				// onto the device context before the metafile is played.
				if(peGraph.PeColor.ViewingStyle == ViewingStyle.Color && peGraph.PeColor.BitmapGradientMode) {
					peGraph.PeConfigure.PrepareImages = true;
					Gigasoft.ProEssentials.Structs.Rect ImageRect;
					ImageRect.Left = left;
					ImageRect.Top = top;
					ImageRect.Right = left + ImageWidth;
					ImageRect.Bottom = top + ImageHeight;
                    Gigasoft.ProEssentials.Api.PEbitmapandgradients(peGraph.PeSpecial.HObject,hDC,hDC,ref ImageRect);
				}
				// Map mode 8 is MM_ANISOTROPIC, which lets the viewport extent below stretch the
				// metafile into the image rectangle.
				int iMapModeGet = Gigasoft.ProEssentials.Win32.SetMapMode(hDC,8);
				Gigasoft.ProEssentials.Structs.Point PointSet,PointGetOrg;
                PointSet = new Gigasoft.ProEssentials.Structs.Point();
                PointGetOrg = new Gigasoft.ProEssentials.Structs.Point();
				Gigasoft.ProEssentials.Structs.Point PointGetExt;
                PointGetExt = new Gigasoft.ProEssentials.Structs.Point();
				Gigasoft.ProEssentials.Win32.SetViewportOrgEx(hDC,left,top,ref PointGetOrg);
				Gigasoft.ProEssentials.Win32.SetViewportExtEx(hDC,ImageWidth,ImageHeight,ref PointGetExt);
				Gigasoft.ProEssentials.Win32.PlayMetaFile(hDC,hPeMetafile);                 
				// The previous map mode, origin and extent are restored before the handle is
				// released, so later drawing on this Graphics is not scaled.
				Gigasoft.ProEssentials.Win32.SetMapMode(hDC,iMapModeGet);
				Gigasoft.ProEssentials.Win32.SetViewportOrgEx(hDC,PointGetOrg.X,PointGetOrg.Y,ref PointSet);
				Gigasoft.ProEssentials.Win32.SetViewportExtEx(hDC,PointGetExt.X,PointGetExt.Y,ref PointSet);
				// GetHdc must be paired with ReleaseHdc before the Graphics object is used again.
				graph.ReleaseHdc(hDC);

				//ensure the objects on the host window are updated
				peGraph.PeFont.FontSize = FontSize.Medium;
				peGraph.PeFont.SizeGlobalCntl = 1f;
				peGraph.PeFont.Fixed = true;
				// Resetting the image and rerunning the size handler returns the on-screen chart
				// to the window size after the print layout.
				peGraph.PeFunction.ResetImage(0,0);
				peGraph_SizeChanged(null,null);
				peGraph.Refresh();
			} catch(Exception error) {
				Preferences.PrefsSingleton.PromptErrorMsg(error,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.Console, true);}
		}

		private void c1Command59_Click(object sender, C1.Win.C1Command.ClickEventArgs e) {
			// Opens the help file named by the help provider.
			Help.ShowHelp(this,helpProvider.HelpNamespace);
		}
	}
}
