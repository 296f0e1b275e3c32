namespace ACR.PRIVONO.Graph
{
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.Resources;
	using System.Windows.Forms;
	using ACR.PRIVONO;
	using ACR.PRIVONO.TRFileFrames;
	using ACR.PRIVONO.TRPublic;
	using Gigasoft.ProEssentials;
	using Gigasoft.ProEssentials.Enums;
	using Gigasoft.ProEssentials.Structs;
	using C1.Win.C1FlexGrid;
	using C1.Win.C1Command;
	 
    public partial class GraphForm : System.Windows.Forms.Form
    {
        #region Local Functions

        /// <summary>
        /// Populates the compound lines after the logger has been loaded
        /// </summary>
        private bool CalculateCompoundLines()
        {
            // Exit early if no compound line information is found in the Recording File
            if (myDoc.HasCompoundLine == -1)
            {
                return true;
            }

            // Set up so that function can return value if it fails.
            bool retVal = true;
            // Check to see if compound line has at least one good point
            bool foundGoodPoint = false;
            double[] prevXVal = new double[12];
            try
            {
	            // Cycle through each logger; any logger order is possible with D compound line
	            CCompoundLineInfo cplInfo = new CCompoundLineInfo();
	            int numSimpleLogger = myDoc.NumberOfLoggers - myDoc.NumberOfCompoudLineLoggers;

	            for (int i = 0; i < myDoc.NumberOfLoggers; i++)
	            {
		            foundGoodPoint = false;
		            // ReSharper disable once InvertIf
		            if (myDoc.Logger[i].LoggerType == 0)
		            {
			            // Clear and prepare for new data
			            myDoc.Logger[i].ClearData();
			            // This array will store the X values from the current logger that have been used
			            //  before. Compound lines can use a variable in more than one place in the equation.
			            for (int j = 0; j < prevXVal.Length; j++)
			            {
				            prevXVal[j] = Convert.ToDouble(float.MinValue);
			            }

			            double[] constValues = new double[10];

			            // Graph is using Continuous (G) Graph Mode
			            if (numSimpleLogger == 1)
			            {
				            int startIndex =
					            (int) ((myDoc.Logger[i].GetStartTime() - myDoc.Graph.GetGraphStartTime()).TotalSeconds /
					           myDoc.Graph.GetDeltaX());
				            int loopTo = (int) ((myDoc.Logger[i].GetEndTime() - myDoc.Graph.GetGraphStartTime()).TotalSeconds /
				                                myDoc.Graph.GetDeltaX());
				            for (int j = startIndex; j <= loopTo; j++)
				            {
					            bool goodRec = true;
					            double[] xValues = new double[10];
					            for (int k = 0; k < myDoc.Logger[i].NumberOfCompoundLineSources; k++)
					            {
						            if (myDoc.Logger[i].GetCompoundLineInfoByIndex(k, ref cplInfo))
						            {
							            // Check if Const Value, if so then no more work to do
							            if (cplInfo.SourceType == LineSourceTypeKey.GLine_ConstValue)
							            {
								            xValues[cplInfo.SourceNumber] = cplInfo.ConstValue;
							            }
							            else
							            {
								            // Check for d graphs
								            if (myDoc.Logger[cplInfo.SourceLogger].LoggerType != 0)
								            {
									            // C type logger; only support simple setups with offsets and gains
									            xValues[cplInfo.SourceNumber] = Convert.ToDouble(myDoc
										            .Logger[cplInfo.SourceLogger].Channel[cplInfo.SourceChannel].engDataSet[j]);
								            }
								            else
								            {
									            // X-axis time of first logger data
									            // Index of the logger whose sample we need
									            int requestedIndex =
										            (int) ((myDoc.Graph.GetGraphStartTime() - myDoc.Logger[cplInfo.SourceLogger]
											            .GetStartTime()).TotalSeconds / myDoc.Graph.GetDeltaX()) + j;

									            if (requestedIndex < 0)
									            {
										            // compound line X value must be in the data
										            goodRec = false;
										            break;
									            }

									            if (requestedIndex < myDoc.Logger[cplInfo.SourceLogger].Channel[cplInfo.SourceChannel]
										                .engDataSet.Count)
									            {
										            prevXVal[cplInfo.SourceNumber] = Convert.ToDouble(myDoc
											            .Logger[cplInfo.SourceLogger].Channel[cplInfo.SourceChannel]
											            .engDataSet[requestedIndex]);
										            xValues[cplInfo.SourceNumber] = prevXVal[cplInfo.SourceNumber];
									            }
									            else
									            {
										            if (prevXVal[cplInfo.SourceNumber] == // Have we used this one before?
										                Convert.ToDouble(float.MinValue))
										            {
											            // compound line X value must be in the data
											            goodRec = false;
											            break;
										            }

										            xValues[cplInfo.SourceNumber] = prevXVal[cplInfo.SourceNumber];
									            }
								            }
							            }
						            }
					            }

					            float xsingle;
					            if (goodRec)
					            {
						            object[] args = {xValues, constValues};
						            var x = (double) myDoc.Logger[i].OlympiaEqn.GetType()
							            .GetMethod("CalculateCompoundLineEquation")
							            .Invoke(myDoc.Logger[i].OlympiaEqn, args);
						            xsingle = (float) x;
						            if (float.IsInfinity(xsingle))
						            {
							            xsingle = float.MinValue; // Bad point do not use in graphs or stats
						            }
						            else
						            {
							            foundGoodPoint = true;
						            }
					            }
					            else
					            {
						            xsingle = float.MinValue; // Bad point do not use in graphs or stats
					            }

					            myDoc.Logger[i].Channel[0].engDataSet.Add(xsingle);
				            }
			            }
			            else // Graphs are using (X) and (10) Mode - Points with a numeric axis
			            {
				            // Number of seconds in the logger at the Graph Interval Rate/Data Compression Rate
				            decimal dataLen = ((decimal)(myDoc.Logger[i].GetEndTime() - myDoc.Logger[i].GetStartTime())
				                .TotalSeconds / (decimal)myDoc.Graph.GetDeltaX());
				            int initXPoint = RemapXPoint(i, 1, GraphXPointCalculation.FROMDOCTOGRAPH);
				            initXPoint--;
				            int finalXPoint = RemapXPoint(i, (int)dataLen, GraphXPointCalculation.FROMDOCTOGRAPH);
				            for (int j = 0; j < myDoc.Graph.PointsX; j++)
				            {
					            for (int k = 0; k < myDoc.Logger[i].NumberOfCompoundLineSources; k++)
					            {
						            if (myDoc.Logger[i].GetCompoundLineInfoByIndex(k, ref cplInfo) && cplInfo.SourceType == LineSourceTypeKey.XYMode_Logger)
						            {
						            // Translate source position into point number
						            int requestedIndex = RemapXPoint(cplInfo.SourceLogger, j + 1, GraphXPointCalculation.FROMGRAPHTODOC);
						            requestedIndex--;
						            if(requestedIndex >= 0 && requestedIndex < myDoc.Logger[cplInfo.SourceLogger].NumberOfSamples)
						            {
							            prevXVal[cplInfo.SourceNumber] = Convert.ToDouble(myDoc.Logger[cplInfo.SourceLogger].Channel[cplInfo.SourceChannel].engDataSet[ requestedIndex]);
						            }
						            }
					            }

					            if (j < initXPoint || j > finalXPoint)
					            {
						            continue;
					            }

					            double[] xValues = new double[10];
					            bool goodRec = true;
					            for (int k = 0; k < myDoc.Logger[i].NumberOfCompoundLineSources; k++)
					            {
						            if (myDoc.Logger[i].GetCompoundLineInfoByIndex(k, ref cplInfo))
						            {
							            // Check if Const Value, if so then no more work to do
							            if (cplInfo.SourceType == LineSourceTypeKey.GLine_ConstValue)
							            {
								            xValues[cplInfo.SourceNumber] = cplInfo.ConstValue;
							            }
							            else
							            {
								            if (prevXVal[cplInfo.SourceNumber] ==
								                Convert.ToDouble(float.MinValue)) // Have we used this one before?
								            {
									            // compound line X value must be in the data
									            goodRec = false;
									            break;
								            }

								            xValues[cplInfo.SourceNumber] = prevXVal[cplInfo.SourceNumber];
							            }
						            }
						            else
						            {
							            goodRec = false;
							            break;
						            }
					            }

					            float xsingle;
					            if (goodRec)
					            {
						            object[] args = {xValues, constValues};
						            var answer = (double) myDoc.Logger[i].OlympiaEqn.GetType()
							            .GetMethod("CalculateCompoundLineEquation")
							            .Invoke(myDoc.Logger[i].OlympiaEqn, args);
						            xsingle = (float) answer;
						            if (float.IsInfinity(xsingle))
						            {
							            xsingle = float.MinValue; // Bad point do not use in graphs or stats
						            }
						            else
						            {
							            foundGoodPoint = true;
						            }
					            }
					            else
					            {
						            xsingle = float.MinValue; // Bad point do not use in graphs or stats
					            }

					            myDoc.Logger[i].Channel[0].engDataSet.Add(xsingle);
				            }
			            }

			            if (!foundGoodPoint)
			            {
				            // bad CL channel
				            Preferences.PrefsSingleton.RealtimeTopMostOff();
				            MessageBox.Show(this, MyResource.GetString("invalidCL", MyCI), Preferences.AppName,
					            MessageBoxButtons.OK, MessageBoxIcon.Information);
				            Preferences.PrefsSingleton.RealtimeTopMostOn();
				            Application.DoEvents();
				            retVal = false;
				            break;
			            }

			            myDoc.Logger[i].TrimData();
		            }
	            }
            }
            catch (Exception ex)
            {
	            throw ex;
            }

            return retVal;
        }

        #endregion
        #region Events
        #region c1CommandMenu12_Popup

        private void c1CommandMenu12_Popup(object sender, EventArgs e)
        {
	        c1Command61.Checked = c1ToolBar1.Visible;
	        c1Command62.Checked = c1ToolBar2.Visible;
	        c1Command63.Checked = c1ToolBar3.Visible;
        }

        private void c1Command61_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            HideOrShowToolBar(c1ToolBar1);
        }

        private void c1Command62_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
	        HideOrShowToolBar(c1ToolBar2);
        }

        private void c1Command63_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
	        HideOrShowToolBar(c1ToolBar3);
        }

        private void HideOrShowToolBar(C1ToolBar myToolBar)
        {
	        bool showit = !myToolBar.Visible;
	        myToolBar.Visible = showit;
	        if (!showit)
	        {
		        if (!(myToolBar.Parent is C1CommandDock))
		        {
			        c1CommandDock1.Controls.Add(myToolBar);
		        }
	        }
	        else
	        {
		        myToolBar.Parent.Refresh();
	        }
        }

        #endregion
        #region c1CommandMenu11_Popup

        private void c1CommandMenu11_Popup(object sender, EventArgs e)
        {
            c1Command65.Checked = statusBar.Visible;
        }

        private void c1Command65_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
	        Application.DoEvents();
	        statusBar.Visible = !statusBar.Visible;
	        Preferences.PrefsSingleton.StatusBarGraph = statusBar.Visible;
        }
        #endregion
        #region c1Command60_Click
        private void c1Command60_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                Cursor = Cursors.WaitCursor;
                StatusBarPanel1.Text = MyResource.GetString("clipmsg", MyCI);

                // Determine which part of the form has the focus (FlexGrid1, FlexGrid2, or the Graph and copy
                //  the appropriate information to the clipboard

                // ReSharper disable once ConvertIfStatementToSwitchStatement
                if (FocusedControl == 0)
                {
                    // Copy the summary data of FlexGrid_1 to the clipboard as tab-delimited text
                    string sb = "";
                    for (int rows = 0; rows < fgStats.Rows.Count; rows++)
                    {
	                    bool fhandtbd = fgStats.Rows[rows].AllowMerging; // Footer, Heaer, Title, Blank, Delimited
	                    string lastrow = "";
	                    for (int cols = 0; cols < fgStats.Cols.Count; cols++)
	                    {
		                    string mycell = " ";
		                    // ReSharper disable once RedundantCheckBeforeAssignment, CommentTypo
		                    if ((fgStats[rows, cols] != null) && fgStats[rows, cols].GetType() == typeof(string))
		                    {
			                    mycell = (string) fgStats[rows, cols];
		                    }

		                    if (fhandtbd && !(fhandtbd && (lastrow != mycell)))
		                    {
			                    continue;
		                    }

		                    if (fgStats[rows, cols] != null)
		                    {
			                    // ReSharper disable once ConvertIfStatementToSwitchStatement
			                    if (typeof(string) == fgStats[rows, cols].GetType())
			                    {
				                    lastrow = (string) fgStats[rows, cols];
				                    sb += lastrow + "\t";
			                    }
			                    else
			                    {
				                    sb += " \t";
			                    }
		                    }
		                    else
		                    {
			                    sb += " \t";
		                    }
	                    }

	                    sb += "\r\n";
                    }

                    Clipboard.SetDataObject(sb, false);
                    sb = "";
                }
                else if (FocusedControl == 1)
                {
                    // Copy the RTF document string to the clipboard
                    Clipboard.SetDataObject(ClipboardStr, false);
                }
                else
                {
                    // Copy the .Net control wrapper bitmap to the clipboard
                    Gigasoft.ProEssentials.Structs.Point sizeBitmap = new Gigasoft.ProEssentials.Structs.Point();

                    sizeBitmap.X = peGraph.Size.Width;
                    sizeBitmap.Y = peGraph.Size.Height;
                    Api.PEcopybitmaptoclipboard(peGraph.PeSpecial.HObject, ref sizeBitmap);
                }
                Cursor = Cursors.Default;
                StatusBarPanel1.Text = MyResource.GetString("donemsg", MyCI);
            }
            catch (Exception ex)
            {
	            Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
		            MethodBase.GetCurrentMethod().DeclaringType.Name,
		            OutputKey.Both, true, false);
            }
        }

        #endregion
        #region RemoveHiddenHeaders

        private void RemoveHiddenHeaders(ref string str, bool ReplaceRowSep)
        {
            try
            {
	            int found = 0;

	            const int firstCol = 1;     // First non-fixed column
	            string[] myClipSep = new string[2];
	            myClipSep[0] = fgData.ClipSeparators.Substring(0, 1);   // ColSep
	            myClipSep[1] = fgData.ClipSeparators.Substring(1, 1);   // RowSep

	            int tempCol = 1;     // First non-fixed column
	            for (int col = firstCol; col < fgData.Cols.Count; col++)
	            {
		            if (fgData.Cols[col].Visible)
		            {
			            continue;
		            }

		            if (col < fgData.Cols.Count - 1)
		            {
			            while (tempCol < col)   // Move to the column to remove
			            {
				            found = str.IndexOf(myClipSep[0], found + 1);  //  Move to the beginning of next string
				            tempCol++;
			            }
		            }
		            else
		            {
			            // If last column, skip over any more text in the row
			            while (found < str.IndexOf(myClipSep[1], 0))
			            {
				            int temp = str.IndexOf(myClipSep[0], found + 1);
				            if (temp > str.IndexOf(myClipSep[1], 0))
				            {
					            break;
				            }

				            found = temp;
			            }
		            }

		            // Passed a column, delete its data
		            if (col == fgData.Cols.Count - 1)           // If last column
		            {
			            str = str.Remove(found, str.Substring(found, str.IndexOf(myClipSep[1], found) -  found).Length); // Delete data
		            }
		            else
		            {
			            str = str.Remove(found, str.Substring(found, str.IndexOf(myClipSep[0], found + 1) - found).Length); // Delete data
		            }
	            }

	            str = str.Replace(myClipSep[0] + myClipSep[0],myClipSep[0]);

	            if (ReplaceRowSep)
	            {
		            str = str.Replace(myClipSep[1], "\r\n");
	            }
            }
            catch (Exception)
            {
            }
        }

        #endregion
        #region SaveDocToFileMenuItem
        private void c1Command53_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Save the current file
            Application.DoEvents();
            RefreshDocumentComments();
            if (myDoc.Save(ref statusBar))
            {
                // File was succesfully saved so no dirty work
                DirtyFlag =false;
            }
        }
        #endregion
        #endregion
    }
}
