/*
 * Handles the graph window's view and tools menu commands: stepwise and full zoom undo, legend,
 * comment, grid and Y-axis display options, the preferences dialog, date-time zoom, and adding or
 * removing compound lines. Most handlers change a setting on myDoc.Graph and then call
 * ApplyDocumentGraphProperties or ApplyDocumentAxesProperties, so the document holds the state and
 * the peGraph chart control is updated from it. Zoom handlers read or clear myDoc.ZoomLevels and
 * restart the tabular area threads afterwards. Modal dialogs are wrapped in RealtimeTopMostOff and
 * RealtimeTopMostOn calls. Adding a compound line creates a logger and recalculates the graph; on
 * failure it removes that logger and rebuilds through RemoveCompoundLines(true).
 */
using System;
using System.Resources;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.Graph
{
    public partial class GraphForm : Form
    {
        /// <summary>
        /// Undoes one zoom step by popping the newest saved ZoomStruct and restoring first the X
        /// window (points shown and horizontal scroll position), then the Y range of each saved
        /// axis. An empty zoom stack returns at once. Saved axes whose unit number no longer
        /// matches an axis in the document are skipped.
        /// </summary>
        private void c1Command30_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            if (myDoc.ZoomLevels.Count == 0) return;
            Application.DoEvents();
            TRFileFrames.CFileFrame.ZoomStruct currentzoom = new TRFileFrames.CFileFrame.ZoomStruct(true);
            // The Count check above keeps Pop from running on an empty collection; the popped
            // object is cast back to ZoomStruct.
            currentzoom = (TRFileFrames.CFileFrame.ZoomStruct)myDoc.ZoomLevels.Pop();
            myDoc.Graph.ZoomPointsToGraph = currentzoom.pointsX;
            myDoc.Graph.ZoomHorScrollPos = currentzoom.positionX;
            // The X values are stored in the document first and then copied to the control, so a
            // saved document matches what is displayed.
            peGraph.PeGrid.PointsToGraph = myDoc.Graph.ZoomPointsToGraph;
            peGraph.PeUserInterface.Scrollbar.HorzScrollPos = myDoc.Graph.ZoomHorScrollPos;
            // now N-number of Y axes
            ApplyDocumentAxesProperties(GraphAxesConfiguration.XAXISGRIDLINES);
            TRFileFrames.CFileFrame.ZoomAxesStruct az = new TRFileFrames.CFileFrame.ZoomAxesStruct();
            int nindex;
            for (int a = 0; a < currentzoom.zoomAxes.Count; a++)
            {
                az = (TRFileFrames.CFileFrame.ZoomAxesStruct)currentzoom.zoomAxes[a];
                nindex = 0;
                if (myDoc.Graph.FindAxisByUnitNumber(az.axisUnit, out nindex))
                {
                    // WorkingAxis selects which Y axis the following Zoom and Configure settings
                    // apply to. Each restored range is written to the control's zoom, its manual
                    // range and the document axis, so all three agree.
                    peGraph.PeGrid.WorkingAxis = nindex;
                    peGraph.PeGrid.Zoom.MaxY = az.yMax;
                    peGraph.PeGrid.Zoom.MinY = az.yMin;
                    peGraph.PeGrid.Configure.ManualMaxY = az.yMax;
                    peGraph.PeGrid.Configure.ManualMinY = az.yMin;
                    myDoc.Graph.GraphAxis[nindex].AxisZoomMaxY = az.yMax;
                    myDoc.Graph.GraphAxis[nindex].AxisZoomMinY = az.yMin;
                }
            }
            // The working axis is set back to 0 so the control is not left pointing at the last
            // axis restored in the loop.
            peGraph.PeGrid.WorkingAxis = 0;
            ApplyDocumentAxesProperties(GraphAxesConfiguration.YAXESGRIDLINES);
            peGraph.Refresh();
            SynchronizeMenuToolbar(GraphMenuArea.ROOT);
            StartTabularAreaThreads();
            // Marks the document as modified, because the zoom state is part of the document.
            DirtyFlag = true;
        }

        /// <summary>
        /// Undoes every zoom at once: the control returns to its full view, and ZoomLevels is
        /// cleared so stepwise undo has nothing left to pop. A wait cursor is shown meanwhile.
        /// </summary>
        private void c1Command31_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            this.Cursor = Cursors.WaitCursor;
            peGraph.PeFunction.UndoZoom();
            peGraph.Refresh();
            myDoc.ZoomLevels.Clear();
            StartTabularAreaThreads();
            SynchronizeMenuToolbar(GraphMenuArea.ROOT);
            DirtyFlag = true;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Toggles the legend on or off and reapplies the graph properties.
        /// </summary>
        private void c1Command8_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            myDoc.Graph.ShowLegend = !myDoc.Graph.ShowLegend;
            ApplyDocumentGraphProperties(true);
        }

        /// <summary>
        /// The four legend location handlers share one pattern: if the legend is hidden or at
        /// another location, it is shown and moved to this handler's code (0 here). If it is
        /// already visible there, nothing is reapplied.
        /// </summary>
        private void c1Command9_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            if (myDoc.Graph.LegendLocation != 0 || !myDoc.Graph.ShowLegend)
            {
                myDoc.Graph.ShowLegend = true;
                myDoc.Graph.LegendLocation = 0;
                ApplyDocumentGraphProperties(true);
            }
        }

        /// <summary>
        /// Same pattern as the handler above, with legend location 1.
        /// </summary>
        private void c1Command10_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            if (myDoc.Graph.LegendLocation != 1 || !myDoc.Graph.ShowLegend)
            {
                myDoc.Graph.ShowLegend = true;
                myDoc.Graph.LegendLocation = 1;
                ApplyDocumentGraphProperties(true);
            }
        }

        /// <summary>
        /// Same pattern, with legend location 2.
        /// </summary>
        private void c1Command11_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            if (myDoc.Graph.LegendLocation != 2 || !myDoc.Graph.ShowLegend)
            {
                myDoc.Graph.ShowLegend = true;
                myDoc.Graph.LegendLocation = 2;
                ApplyDocumentGraphProperties(true);
            }
        }

        /// <summary>
        /// Same pattern, with legend location 3.
        /// </summary>
        private void c1Command12_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            if (myDoc.Graph.LegendLocation != 3 || !myDoc.Graph.ShowLegend)
            {
                myDoc.Graph.ShowLegend = true;
                myDoc.Graph.LegendLocation = 3;
                ApplyDocumentGraphProperties(true);
            }
        }

        /// <summary>
        /// Toggles whether comments are hidden on the graph.
        /// </summary>
        private void c1Command26_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            myDoc.Graph.HideComments = !myDoc.Graph.HideComments;
            ApplyDocumentGraphProperties(true);
        }

        /// <summary>
        /// Toggles whether the grid is drawn in front of the data.
        /// </summary>
        private void c1Command14_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            myDoc.Graph.GridInFront = !myDoc.Graph.GridInFront;
            ApplyDocumentGraphProperties(true);
        }

        /// <summary>
        /// The four grid line control handlers set GridLineControl to 0 to 3, and redraw only when
        /// the value actually changes.
        /// </summary>
        private void c1Command16_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            if (myDoc.Graph.GridLineControl != 0)
            {
                myDoc.Graph.GridLineControl = 0;
                ApplyDocumentGraphProperties(true);
            }
        }

        private void c1Command17_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            if (myDoc.Graph.GridLineControl != 1)
            {
                myDoc.Graph.GridLineControl = 1;
                ApplyDocumentGraphProperties(true);
            }
        }

        private void c1Command18_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            if (myDoc.Graph.GridLineControl != 2)
            {
                myDoc.Graph.GridLineControl = 2;
                ApplyDocumentGraphProperties(true);
            }
        }

        private void c1Command19_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            if (myDoc.Graph.GridLineControl != 3)
            {
                myDoc.Graph.GridLineControl = 3;
                ApplyDocumentGraphProperties(true);
            }
        }

        /// <summary>
        /// The four grid line style handlers set GridLineStyle to 0 to 3, likewise only when the
        /// value changes.
        /// </summary>
        private void c1Command21_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            if (myDoc.Graph.GridLineStyle != 0)
            {
                myDoc.Graph.GridLineStyle = 0;
                ApplyDocumentGraphProperties(true);
            }
        }

        private void c1Command22_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            if (myDoc.Graph.GridLineStyle != 1)
            {
                myDoc.Graph.GridLineStyle = 1;
                ApplyDocumentGraphProperties(true);
            }
        }

        private void c1Command23_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            if (myDoc.Graph.GridLineStyle != 2)
            {
                myDoc.Graph.GridLineStyle = 2;
                ApplyDocumentGraphProperties(true);
            }
        }

        private void c1Command24_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            if (myDoc.Graph.GridLineStyle != 3)
            {
                myDoc.Graph.GridLineStyle = 3;
                ApplyDocumentGraphProperties(true);
            }
        }

        /// <summary>
        /// Toggles Y axis visibility. Before axis visibility is applied, the left image adjustment
        /// switches between two fixed values that depend on the new state.
        /// </summary>
        private void c1Command52_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            myDoc.Graph.HideYAxis = !myDoc.Graph.HideYAxis;
            if (myDoc.Graph.HideYAxis)
            {
                peGraph.PeConfigure.ImageAdjustLeft = 230;
            }
            else
            {
                peGraph.PeConfigure.ImageAdjustLeft = 50;
            }
            ApplyDocumentAxesProperties(GraphAxesConfiguration.AXESVISIBILITY);
            SynchronizeMenuToolbar(GraphMenuArea.ROOT);
            peGraph.Refresh();
        }

        /// <summary>
        /// Opens the preferences dialog on the document, passed by ref. Comments are refreshed into
        /// the document before the dialog is built. While the dialog is open, its two events call
        /// the data and UI refresh handlers.
        /// </summary>
        private void c1Command36_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                RefreshDocumentComments();
                this.Cursor = Cursors.AppStarting;
                GraphPreferences prefsDlg = new GraphPreferences(ref myDoc);
                prefsDlg.Owner = this;
                prefsDlg.DataChanges_Required += new EventHandler(RefreshGraphDATAAfterPreferences);
                prefsDlg.UIChanges_Required += new EventHandler(RefreshGraphUIAfterPreferences);
                this.Cursor = Cursors.Default;
                // we show dialog
                Preferences.PrefsSingleton.RealtimeTopMostOff();
                prefsDlg.ShowDialog();
                Preferences.PrefsSingleton.RealtimeTopMostOn();
                Application.DoEvents();
                // Removing with a new delegate works because delegates compare equal by target and
                // method, so these lines undo the earlier subscriptions.
                prefsDlg.DataChanges_Required -= new EventHandler(RefreshGraphDATAAfterPreferences);
                prefsDlg.UIChanges_Required -= new EventHandler(RefreshGraphUIAfterPreferences);
                prefsDlg.Dispose();
                GC.Collect();
            }
            catch (Exception err)
            {
                // Any failure is reported with this method's name and its declaring type's name.
                Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true, false);
            }
        }

        /// <summary>
        /// Closes the graph window.
        /// </summary>
        private void c1Command58_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Turns local start and end times into point indices, then scrolls and zooms the chart to
        /// them. With one logger, indices come from elapsed time on a fixed DeltaX grid. With
        /// several loggers, each point's time is rebuilt with gaps taken into account, and the list
        /// is scanned.
        /// </summary>
        private void ApplyDateTimeZoom(DateTime startZoom, DateTime endZoom)
        {
            int actualStart, actualEnd;
            if (!MultiLoggerGraph)
            {
                DateTime theBeginningGMT = startZoom.ToUniversalTime();
                var elapse = theBeginningGMT.Subtract(myDoc.Graph.GetGraphStartTime());
                int elapseseconds = (int)elapse.TotalSeconds;
                // dx is DeltaX cut to whole seconds. When it is 0 (DeltaX below 1) no snapping is
                // done, and the division below still uses the full DeltaX.
                int dx = (int)myDoc.Graph.GetDeltaX();
                if (dx != 0)
                {
                    // The start is rounded down to the sample grid. Example: DeltaX 10 and a start
                    // 37 s after graph start give 37 % 10 = 7, elapse 30 and actualStart 3. A
                    // negative elapsed time gives a remainder that is not positive, so it is left
                    // unsnapped.
                    elapseseconds = elapseseconds % dx;
                    if (elapseseconds > 0)
                    {
                        elapse = new TimeSpan(0, 0, (int)elapse.TotalSeconds - elapseseconds);
                    }
                }
                actualStart = (int)Math.Floor(elapse.TotalSeconds / myDoc.Graph.GetDeltaX());

                DateTime theEndingGMT = endZoom.ToUniversalTime();
                var elapseEnd = theEndingGMT.Subtract(myDoc.Graph.GetGraphStartTime());
                elapseseconds = (int)elapseEnd.TotalSeconds;
                if (dx != 0)
                {
                    // The end is rounded up to the next sample. Example: 52 s with dx 10 gives
                    // remainder 2, so elapseEnd is 52 + 8 = 60 and actualEnd is 6.
                    elapseseconds = elapseseconds % dx;
                    if (elapseseconds > 0)
                    {
                        elapseEnd = new TimeSpan(0, 0, (int)elapseEnd.TotalSeconds + (dx - elapseseconds));
                    }
                }
                actualEnd = (int)Math.Floor(elapseEnd.TotalSeconds / myDoc.Graph.GetDeltaX());
            }
            else
            {
                TRFileFrames.CGraph.GapStruct thegapinformation = new TRFileFrames.CGraph.GapStruct();

                // int.MaxValue marks "not found yet" for both indices. The end is only searched on
                // points after the one where the start was found.
                actualStart = actualEnd = int.MaxValue;

                double deltas = 0;
                for (int i = 0; i < myDoc.Graph.PointsX; i++)
                {
                    deltas = i;
                    // Each gap whose OffSet is below the running delta count adds back its removed
                    // deltas. Example: a gap at OffSet 5 that removed 20 turns point 7 into delta
                    // 27, so its time is graph start plus 27 times DeltaX. Later gaps are compared
                    // against the value already shifted.
                    for (int j = 0; j < myDoc.Graph.NumberOfGraphGaps; j++)
                    {
                        // adjust for deltas removed
                        myDoc.Graph.GetGraphGap(j, ref thegapinformation);
                        if (deltas > thegapinformation.OffSet)
                        {
                            deltas += thegapinformation.DeltasRemoved;
                        }
                    }
                    DateTime thetimenow = myDoc.Graph.GetGraphStartTime();
                    thetimenow = thetimenow.AddSeconds(deltas * myDoc.Graph.GetDeltaX());
                    DateTime adjustedTime = thetimenow.ToLocalTime();
                    if (actualStart == int.MaxValue)
                    {
                        var el = adjustedTime - startZoom;

                        // A point becomes the start once its local time is later than startZoom
                        // minus one DeltaX, so the sample just before the requested time is not
                        // needed.
                        if (el.TotalSeconds > -1.0 * myDoc.Graph.GetDeltaX())
                        {
                            actualStart = i;
                        }
                    }
                    else if (actualEnd == int.MaxValue)
                    {
                        var el = adjustedTime - endZoom;

                        // The end is the first point near or past endZoom, or the last point if
                        // none is. actualEnd is one past it, and the scan stops there.
                        if (el.TotalSeconds > -1.0 * myDoc.Graph.GetDeltaX() || i == myDoc.Graph.PointsX - 1)
                        {
                            actualEnd = i + 1;
                            break;
                        }
                    }
                }
            }
            // The scroll position is 1-based, so the index is shifted by one and kept at least 1.
            // Example: start 3 and end 6 give scroll position 4 and min(Points, 4) points to
            // graph.
            peGraph.PeUserInterface.Scrollbar.HorzScrollPos = Math.Max(1, actualStart + 1);
            peGraph.PeGrid.PointsToGraph = Math.Min(peGraph.PeData.Points, actualEnd - actualStart + 1);
            // IsDateTimeZoom is set before the zoom-in handler is called directly, with null
            // sender and arguments.
            IsDateTimeZoom = true;
            peGraph_PeZoomIn(null, null);
        }

        /// <summary>
        /// Opens the date-time zoom dialog, but only when the graph spans enough time.
        /// </summary>
        private void c1Command64_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // The span is measured in whole seconds (tick division cuts off fractions) and must be
            // at least DeltaMinimum samples. Example: DeltaX 60 and DeltaMinimum 10 need 600 s.
            if ((myDoc.Graph.GetGraphEndTime().Ticks - myDoc.Graph.GetGraphStartTime().Ticks) / TimeSpan.TicksPerSecond < (DeltaMinimum) * myDoc.Graph.GetDeltaX())
            {
                MessageBox.Show(this, MyResource.GetString("NotEnoughSamples", MyCI));
                return;
            }
            GraphDateTimeZoom theZoomForm = new GraphDateTimeZoom(ref myDoc, DeltaMinimum);
            theZoomForm.Owner = this;
            Preferences.PrefsSingleton.RealtimeTopMostOff();
            DialogResult dr = theZoomForm.ShowDialog();
            Preferences.PrefsSingleton.RealtimeTopMostOn();
            if (dr == DialogResult.OK)
            {
                Application.DoEvents();
                DateTime start = theZoomForm.StartTime;
                // Milliseconds are removed from both chosen times. When DeltaX is at least 1 s,
                // the graph start's millisecond part is added back, so the times line up with
                // sample instants. Example: a start at .250 turns a chosen 12:05:00 into
                // 12:05:00.250.
                start = start.AddMilliseconds(-start.Millisecond);
                DateTime end = theZoomForm.EndTime;
                end = end.AddMilliseconds(-end.Millisecond);
                DateTime graphStart = myDoc.Graph.GetGraphStartTime().ToLocalTime();
                if (myDoc.Graph.GetDeltaX() >= 1)
                {
                    start = start.AddMilliseconds(graphStart.Millisecond);
                    end = end.AddMilliseconds(graphStart.Millisecond);
                }
                ApplyDateTimeZoom(start, end);
                peGraph.Refresh();
            }
            // The dialog is disposed whatever the user chose.
            theZoomForm.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// The remove-compound-lines command is enabled only while the document reports a compound
        /// line, that is, HasCompoundLine is not -1.
        /// </summary>
        private void c1CommandMenu13_Popup(object sender, EventArgs e)
        {
            c1Command72.Enabled = myDoc.HasCompoundLine != -1;
        }

        /// <summary>
        /// Asks for confirmation with No as the default button, and removes every compound line
        /// only on Yes.
        /// </summary>
        private void c1Command72_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Preferences.PrefsSingleton.RealtimeTopMostOff();
            if (MessageBox.Show(this, MyResource.GetString("warningrcl", MyCI), Preferences.AppName,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                this.Cursor = Cursors.WaitCursor;
                Application.DoEvents();
                RemoveCompoundLines(false);
                this.Cursor = Cursors.Default;
            }
            Preferences.PrefsSingleton.RealtimeTopMostOn();
        }

        /// <summary>
        /// With refreshOnly false, removes each compound logger and then rebuilds the graph. With
        /// refreshOnly true, it only rebuilds, which the add-compound-line handler uses after a
        /// failure. The rebuild order is X axis elements, subset count, data preferences, graph
        /// reset, data set, then UI.
        /// </summary>
        private void RemoveCompoundLines(bool refreshOnly)
        {
            bool someCLRemoved = false;
            if (!refreshOnly)
            {
                int cindex;
                // HasCompoundLine is read again after each removal, because removing a logger can
                // change the indices; the loop ends when it returns -1.
                while ((cindex = myDoc.HasCompoundLine) != -1)
                {
                    someCLRemoved = true;
                    myDoc.RemoveLogger(cindex);
                }
            }
            // Comments are reapplied and the chart refreshed here only if a logger was actually
            // removed.
            if (someCLRemoved)
            {
                ApplyDocumentComments();
                peGraph.Refresh();
            }
            myDoc.CalculateGraphXAxisElements();
            myDoc.Graph.SetNumberOfSubsets(myDoc.CalculateNumberOfSubsets());
            myDoc.RefreshAfterDataPreferencesChanges(true);
            ResetThisGraph(true);
            ApplyDocumentDataSet();
            RefreshGraphUIAfterPreferences(null, null);
            GC.Collect();
        }

        /// <summary>
        /// Builds a new compound line logger from the compound dialog. It sets the logger's time
        /// range from the visible points, adds one channel with the chosen equation and sources,
        /// and recalculates. Any failure sets updaterefileonerror, so the finally block removes the
        /// logger and rebuilds.
        /// </summary>
        private void c1Command33_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Application.DoEvents();
            int loggerindex = -1;

            // Without any compound line equation defined in preferences, an information message is
            // shown and nothing is created.
            if (Preferences.PrefsSingleton.CountCompoundLineEquations() == 0)
            {
                Preferences.PrefsSingleton.RealtimeTopMostOff();
                MessageBox.Show(this, MyResource.GetString("CLEqnNotFound", MyCI), Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Preferences.PrefsSingleton.RealtimeTopMostOn();
                return;
            }

            CompoundFrm ccdialog = new CompoundFrm(ref myDoc);
            ccdialog.Owner = this;
            bool updaterefileonerror = false;
            // The subset count is captured before the logger is added, and is used below to pick
            // the new line's default colour.
            int oldnumsubsets = myDoc.Graph.GetNumberOfSubsets();
            Preferences.PrefsSingleton.RealtimeTopMostOff();
            try
            {
                if (ccdialog.ShowDialog() == DialogResult.OK)
                {
                    Application.DoEvents();
                    this.Cursor = Cursors.AppStarting;
                    // add the logger
                    StatusBarPanel1.Text = MyResource.GetString("compoundMsg", MyCI);
                    // Counts the non-compound loggers before the new logger is added; a count of 1
                    // selects the simpler time calculation below.
                    int nloggers = myDoc.NumberOfLoggers - myDoc.NumberOfCompoudLineLoggers;
                    // add new logger
                    loggerindex = myDoc.AddLogger();
                    myDoc.Logger[loggerindex].LoggerType = 0;
                    myDoc.Logger[loggerindex].LoggerName = MyResource.GetString("clLogger", MyCI) + " " + myDoc.NumberOfCompoudLineLoggers.ToString();
                    myDoc.Logger[loggerindex].SampleRate = myDoc.Graph.GetDeltaX();
                    // Set start and end times
                    DateTime thestartnow, theendnow;
                    thestartnow = theendnow = new DateTime();
                    // A PointsToGraph of 0 means the whole data set is visible. The start index is
                    // zero-based from the 1-based scroll position. Example: scroll position 11
                    // with 50 points gives points 10 to 59.
                    int numPointsInVisualDomain = peGraph.PeUserInterface.Scrollbar.PointsToGraph;
                    if (numPointsInVisualDomain == 0)
                        numPointsInVisualDomain = peGraph.PeData.Points; // Zoom case
                    int iStartPoint = peGraph.PeUserInterface.Scrollbar.HorzScrollPos - 1;
                    int iEndPoint = peGraph.PeUserInterface.Scrollbar.HorzScrollPos - 1 + numPointsInVisualDomain - 1;
                    // With one source logger, a point's time is graph start plus index times
                    // sample rate. Example: rate 2 s and start point 10 give graph start plus 20
                    // s.
                    if (nloggers == 1)
                    {
                        // Special case: all channels originate from the same logger
                        // time = gstarttime + i(deltax)
                        double tmultip = iStartPoint * myDoc.Logger[loggerindex].SampleRate;
                        myDoc.Logger[loggerindex].SetStartTime(myDoc.Graph.GetGraphStartTime().AddSeconds(tmultip));
                        tmultip = iEndPoint * myDoc.Logger[loggerindex].SampleRate;
                        myDoc.Logger[loggerindex].SetEndTime(myDoc.Graph.GetGraphStartTime().AddSeconds(tmultip));
                    }
                    else
                    {
                        // All "general" cases here
                        bool outsider = false;
                        // Start is easy, we need the first non-gap point
                        while (outsider = AdjustXPointToGaps(iStartPoint, ref thestartnow))
                        {
                            if (++iStartPoint == iEndPoint)
                                break;
                        }
                        if (outsider)
                        {
                            MessageBox.Show(MyResource.GetString("compoundSTError", MyCI), Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            myDoc.RemoveLogger(loggerindex);
                            // This early return still runs the finally block. updaterefileonerror
                            // is false there, so it only restores topmost, clears the status and
                            // disposes the dialog; the logger was already removed above.
                            return;
                        }
                        myDoc.Logger[loggerindex].SetStartTime(thestartnow);
                        // For our end point we need to loop through all points until the last non gap x-value
                        DateTime dummy = new DateTime();
                        // Starting at the point after the start, theendnow keeps the time of the
                        // last point before AdjustXPointToGaps first returns true. If the very
                        // next point returns true, theendnow stays a default DateTime, which the
                        // check below rejects.
                        for (int i = iStartPoint; ++i <= iEndPoint;)
                        {
                            outsider = AdjustXPointToGaps(i, ref dummy);
                            if (outsider)
                            {
                                break;
                            }
                            theendnow = dummy; // last value  that was not nan
                        }
                        myDoc.Logger[loggerindex].SetEndTime(theendnow);
                        if (myDoc.Logger[loggerindex].GetEndTime() <= myDoc.Logger[loggerindex].GetStartTime())
                        {
                            Preferences.PrefsSingleton.RealtimeTopMostOff();
                            MessageBox.Show(this, MyResource.GetString("compoundTError", MyCI), Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            Preferences.PrefsSingleton.RealtimeTopMostOn();
                            myDoc.RemoveLogger(loggerindex);
                            return;
                        }
                    }
                    // The backup time is set to the current UTC time.
                    myDoc.Logger[loggerindex].BackupTime = DateTime.UtcNow;
                    // Add subsets
                    myDoc.SetNumberOfChannelsPerLogger(loggerindex, 1);
                    myDoc.Logger[loggerindex].Channel[0].ChannelDescription = ccdialog.CompoundLegend();
                    myDoc.Logger[loggerindex].Channel[0].ChannelType = 0;
                    myDoc.Logger[loggerindex].Channel[0].ChannelNumber = 0;
                    myDoc.Logger[loggerindex].Channel[0].Equation = ccdialog.GetCompoundEquationNumber();
                    myDoc.Logger[loggerindex].Channel[0].DirtyEquation = true;
                    myDoc.Logger[loggerindex].Channel[0].LineColor = Preferences.PrefsSingleton.DefaultLineColor(oldnumsubsets + 1);
                    // here we'll set the TRXFilename info for the source of the data
                    // first we'll clear out everything that's already in the logger's open file
                    myDoc.Logger[loggerindex].ClearCompoundInformation();
                    // now we add what is neccessary
                    for (int ogt = 0; ogt < ccdialog.NumberOfSources(); ogt++)
                    {
                        TRFileFrames.CCompoundLineInfo cclinfo = new TRFileFrames.CCompoundLineInfo();
                        if (ccdialog.GetSourceInformationFromGrid(ogt, ref cclinfo) == true)
                        {
                            myDoc.Logger[loggerindex].AddCompoundLineInfo(cclinfo);
                        }
                        else
                            throw new Exception(MyResource.GetString("GridFail", MyCI));
                    }
                    bool zoomcase = false; // has zoom had to remove data
                    // The axis count is taken before recalculation, so the code can detect whether
                    // the new line added an axis.
                    int axescount = myDoc.Graph.GraphAxis.Length;
                    myDoc.Graph.SetNumberOfSubsets(myDoc.CalculateNumberOfSubsets());
                    myDoc.RefreshAfterDataPreferencesChanges(false);
                    myDoc.CalculateGraphXAxisElements();
                    // If CalculateCompoundLines returns false, no exception is raised, but the
                    // flag is set so the finally block discards the logger.
                    if (CalculateCompoundLines())
                    {
                        // Graph everything
                        ResetThisGraph(true);
                        ApplyDocumentDataSet();
                        // zoomcase is set when a new axis appeared while zoom levels exist and
                        // ZoomStyle is 3; the CL UI refresh gets this flag.
                        if (myDoc.Graph.GraphAxis.Length > axescount && myDoc.ZoomLevels.Count > 0 && myDoc.Graph.ZoomStyle == 3)
                        {
                            zoomcase = true;
                        }
                        // if zoomcase we're actually already removing zooms and all the other information we need
                        if (!RefreshGraphUIAfterPreferencesCL(zoomcase))
                            throw new Exception(MyResource.GetString("CLFail", MyCI));
                    }
                    else
                        updaterefileonerror = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including the GridFail and CLFail ones thrown above, flags the
                // logger for removal and is reported with this method's name.
                updaterefileonerror = true;
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true, false);
            }
            finally
            {
                Preferences.PrefsSingleton.RealtimeTopMostOn();
                // On failure the new logger is removed and the graph rebuilt without removing any
                // other compound lines.
                if (updaterefileonerror)
                {
                    myDoc.RemoveLogger(loggerindex);
                    RemoveCompoundLines(true);
                }
                StatusBarPanel1.Text = "";
                this.Cursor = Cursors.Default;
                ccdialog.Dispose();
            }
        }
    }
}
