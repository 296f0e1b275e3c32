using System;
using System.Drawing;
using System.Windows.Forms;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.Graph
{
    partial class GraphForm
    {
        #region ApplyDocumentToGraph
        /// <summary>
        /// configureWhat picks which blocks run. ALL runs every block in order: subsets, styles,
        /// scaling, Y grid lines, visibility, then X labels. The bottom X axis is set on every
        /// call, whatever the value.
        /// </summary>
        private void ApplyDocumentAxesProperties(GraphAxesConfiguration configureWhat)
        {
            try
            {
                // turn OFF x axis (bottom) because multiple axes are displayed on left size only
                peGraph.PeGrid.Option.ShowXAxis = (Gigasoft.ProEssentials.Enums.ShowAxis)4;    // values from developper guide
                if (configureWhat == GraphAxesConfiguration.ALL
                    || configureWhat == GraphAxesConfiguration.DOCUMENTAXES)
                {
                    // Entry n is the number of channels assigned to axis n, summed over all
                    // loggers. Hidden channels count too, because they still occupy a subset. An
                    // axis with no channels gets 0.
                    peGraph.PeGrid.MultiAxesSubsets.Clear();

                    // set overlapping axis
                    for (int axisNum = 0; axisNum < myDoc.Graph.GetNumberOfAxes(); axisNum++)
                    {
                        // compute number of channels for a given subset (number of points)
                        // a subset is a series of channels of the given axis (all logger included)
                        int numberOfChannelPerAxis = 0;
                        for (int lgrIndex = 0; lgrIndex < myDoc.NumberOfLoggers; lgrIndex++)
                            for (int chanIndex = 0; chanIndex < myDoc.Logger[lgrIndex].NumberOfChannels; chanIndex++)
                                if (myDoc.Logger[lgrIndex].Channel[chanIndex].GetAxisNumber() == axisNum)
                                    numberOfChannelPerAxis++;
                        peGraph.PeGrid.MultiAxesSubsets[axisNum] = numberOfChannelPerAxis;
                    }

                    // Define the axis offsets for overlapping axes layout.
                    // These are in graph pixels if the SmartCross is not used.

                    peGraph.PeGrid.OverlapMultiAxes[0] = myDoc.Graph.GetNumberOfAxes();
                }

                if (configureWhat == GraphAxesConfiguration.ALL
                    || configureWhat == GraphAxesConfiguration.AXESSTYLES)
                {
                    // check if any axis has stacked data, otherwise turn OFF stacking graph trace method
                    // because its implementation is memory computation consuming (loop on points in PERender)
                    bool stackIsUsed = false;
                    for (int axisNum = 0; axisNum < myDoc.Graph.GetNumberOfAxes(); axisNum++)
                    {
                        // WorkingAxis picks the axis that the following per-axis PePlot and PeGrid
                        // properties apply to, so it must be set before each axis is written.
                        peGraph.PeGrid.WorkingAxis = axisNum;
                        peGraph.PePlot.Method = (Gigasoft.ProEssentials.Enums.GraphPlottingMethod)(myDoc.Graph.GraphAxis[axisNum].AxisPlotStyle);
                        if (peGraph.PePlot.Method == (Gigasoft.ProEssentials.Enums.GraphPlottingMethod)3)
                            stackIsUsed = true;
                    }
                    // Stacking is enabled when at least one axis uses the plotting method compared
                    // above, and disabled otherwise.
                    peGraph.PePlot.Allow.StackedData = stackIsUsed;
                }
                if (configureWhat == GraphAxesConfiguration.ALL
                    || configureWhat == GraphAxesConfiguration.AXESSCALING)
                {
                    // compute bounds (not the zoomed ones, just the Max and Min of the displayed traces)
                    // only if ARM scaling is requested
                    for (int axisNum = 0; axisNum < myDoc.Graph.GetNumberOfAxes(); axisNum++)
                    {
                        // set values for axis current scaling (min, max and labels).
                        peGraph.PeGrid.WorkingAxis = axisNum;
                        peGraph.PeGrid.Configure.ManualScaleControlY = Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax;
                        // The dirty flag is cleared for every axis, whichever scaling branch runs.
                        myDoc.Graph.GraphAxis[axisNum].AxisScaleDirty = false;
                        if (myDoc.Graph.GraphAxis[axisNum].AxisScale == AxisScaleKey.AUTOMATICRELATIVETOMAXMIN)
                        {
                            // The max is seeded with the lowest value and the min with the
                            // highest, so the first defined sample replaces both.
                            myDoc.Graph.GraphAxis[axisNum].AxisMaxY = double.MinValue;
                            myDoc.Graph.GraphAxis[axisNum].AxisMinY = Double.MaxValue;

                            float tmpValue = 0;
                            bool allChannelsHidden = true;

                            for (int loggerNumber = 0; loggerNumber < myDoc.NumberOfLoggers; loggerNumber++)
                                for (int chanNum = 0; chanNum < myDoc.Logger[loggerNumber].NumberOfChannels; chanNum++)
                                    if (myDoc.Logger[loggerNumber].Channel[chanNum].GetAxisNumber() == axisNum
                                        && myDoc.Logger[loggerNumber].Channel[chanNum].Show)
                                    {
                                        allChannelsHidden = false;
                                        // investigate traces values (current points to graph only, for better perf)
                                        // The scroll position and tmpEndPoint are 1-based; the cells read are 0-based.
                                        int tmpEndPoint = peGraph.PeUserInterface.Scrollbar.HorzScrollPos
                                            + peGraph.PeUserInterface.Scrollbar.PointsToGraph - 1;

                                        for (int valIndex = peGraph.PeUserInterface.Scrollbar.HorzScrollPos - 1;
                                            valIndex < tmpEndPoint;
                                            valIndex++)
                                        {
                                            int subsetNumber = myDoc.Logger[loggerNumber].Channel[chanNum].GetSubsetNumber();
                                            // Reads one value of the flat data array written by
                                            // ApplyDocumentDataSet, into tmpValue.
                                            Gigasoft.ProEssentials.Api.PEvgetcellEx(peGraph.PeSpecial.HObject,
                                                2140,
                                                subsetNumber,
                                                valIndex,
                                                ref tmpValue);
                                            if (tmpValue != float.MinValue)   // undefined data due to x(t) plot
                                            {
                                                if (myDoc.Graph.GraphAxis[axisNum].AxisMaxY < tmpValue)
                                                    myDoc.Graph.GraphAxis[axisNum].AxisMaxY = tmpValue;

                                                if (myDoc.Graph.GraphAxis[axisNum].AxisMinY > tmpValue)
                                                    myDoc.Graph.GraphAxis[axisNum].AxisMinY = tmpValue;
                                            }
                                        }
                                    }
                            // With every channel of the axis hidden, the axis bounds become 0/0.
                            // ManualMaxY and ManualMinY keep their previous values, and the zoom
                            // copy below reuses them.
                            if (allChannelsHidden)
                            {
                                myDoc.Graph.GraphAxis[axisNum].AxisMaxY = 0;
                                myDoc.Graph.GraphAxis[axisNum].AxisMinY = 0;
                            }
                            else
                            {
                                // launching or reloading graph ... require zoom out
                                peGraph.PeGrid.Configure.ManualMaxY = myDoc.Graph.GraphAxis[axisNum].GetGraphMaxY();
                                peGraph.PeGrid.Configure.ManualMinY = myDoc.Graph.GraphAxis[axisNum].GetGraphMinY();
                            }
                        }
                        else
                        {
                            peGraph.PeGrid.Configure.ManualMaxY = myDoc.Graph.GraphAxis[axisNum].AxisMaxY;
                            peGraph.PeGrid.Configure.ManualMinY = myDoc.Graph.GraphAxis[axisNum].AxisMinY;
                        }
                        // define zoom level to match graphical range
                        peGraph.PeGrid.Zoom.MaxY = myDoc.Graph.GraphAxis[axisNum].AxisZoomMaxY = peGraph.PeGrid.Configure.ManualMaxY;
                        peGraph.PeGrid.Zoom.MinY = myDoc.Graph.GraphAxis[axisNum].AxisZoomMinY = peGraph.PeGrid.Configure.ManualMinY;
                    }
                }
                if (configureWhat == GraphAxesConfiguration.ALL
                    || configureWhat == GraphAxesConfiguration.YAXESGRIDLINES)
                {
                    for (int axisNum = 0; axisNum < myDoc.Graph.GetNumberOfAxes(); axisNum++)
                    {
                        peGraph.PeGrid.WorkingAxis = axisNum;
                        peGraph.PeGrid.Option.CustomGridNumbersY = true;
                        peGraph.PeGrid.Configure.ManualYAxisTicknLine = true;
                        peGraph.PeString.YAxisLabel = myDoc.Graph.GraphAxis[axisNum].AxisUnitName
                            + " (" + myDoc.Graph.GraphAxis[axisNum].AxisSubUnitSymbol + ")";
                        // apply grid line and tick settings
                        double tmpY = (peGraph.PeGrid.Configure.ManualMaxY
                            - peGraph.PeGrid.Configure.ManualMinY) / myDoc.Graph.GridLinesY;
                        peGraph.PeGrid.Configure.ManualYAxisLine = tmpY;
                        tmpY /= myDoc.Graph.GridlinesMinorY;
                        peGraph.PeGrid.Configure.ManualYAxisTick = tmpY;
                    }
                }
                if (configureWhat == GraphAxesConfiguration.ALL
                    || configureWhat == GraphAxesConfiguration.AXESVISIBILITY)
                {
                    for (int axisNum = 0; axisNum < myDoc.Graph.GetNumberOfAxes(); axisNum++)
                    {
                        // make chosen axis and labels visible or hide them (if unused only) but axis must always NOT be visible in Property (:|)
                        peGraph.PeGrid.WorkingAxis = axisNum;
                        Gigasoft.ProEssentials.Enums.ShowAxis tmpShowYAxis = (Gigasoft.ProEssentials.Enums.ShowAxis)5;    // values from developper guide
                        bool axisIsUsed = false;
                        // The loops stop at the first visible channel on this axis. Axes with none
                        // keep the default value set above.
                        for (int loggerNumber = 0; loggerNumber < myDoc.NumberOfLoggers && !axisIsUsed; loggerNumber++)
                            for (int chanNum = 0; chanNum < myDoc.Logger[loggerNumber].NumberOfChannels && !axisIsUsed; chanNum++)
                                if (myDoc.Logger[loggerNumber].Channel[chanNum].GetAxisNumber() == axisNum
                                    && myDoc.Logger[loggerNumber].Channel[chanNum].Show)
                                    axisIsUsed = true;
                        if (axisIsUsed)
                            tmpShowYAxis = (Gigasoft.ProEssentials.Enums.ShowAxis)0;   // values from developper guide

                        peGraph.PeGrid.Option.ShowYAxis = tmpShowYAxis;
                        // HideYAxis only alters axes that would otherwise be shown.
                        if (myDoc.Graph.HideYAxis && peGraph.PeGrid.Option.ShowYAxis == (Gigasoft.ProEssentials.Enums.ShowAxis)0)
                            peGraph.PeGrid.Option.ShowYAxis = (Gigasoft.ProEssentials.Enums.ShowAxis)3;   // values from developper guide
                    }
                }
                switch (configureWhat)
                {
                    case GraphAxesConfiguration.XAXISGRIDLINES:
                    case GraphAxesConfiguration.XAXISPOINTLABELS:
                    case GraphAxesConfiguration.ALL:
                        // x time axis labels
                        bool hasDoubleLines = false;
                        DateTime tmpTime = new DateTime();
                        // Point 1's time is used only to measure the width of a typical time
                        // label.
                        AdjustXPointToGaps(1, ref tmpTime);
                        Rectangle graphBounds = peGraph.PeFunction.GetRectGraph();
                        SizeF labelSize = Text2Length(tmpTime.ToLongTimeString(), myDoc.Graph.FontLegendAxes);
                        // Estimated label row width is the label width times (GridLinesX + 2).
                        // Example: a 60 px label with 8 grid lines needs 600 px; in a 500 px wide
                        // graph the labels go on two lines.
                        int testWidth = (int)(labelSize.Width * (myDoc.Graph.GridLinesX
                            + 2)); // 6 seemed very small on machine here ... estimated between labels
                        if (testWidth > graphBounds.Width)
                            hasDoubleLines = true;
                        else
                            hasDoubleLines = false;
                        UpdateXAxis(hasDoubleLines);
                        break;
                }
                // Leaves axis 0 as the working axis, so per-axis writes made after this method
                // apply to the first axis.
                peGraph.PeGrid.WorkingAxis = 0; // trick
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining blocks for this call and is shown in a message
                // box, not rethrown.
                MessageBox.Show(this, "ApplyDocumentAxesProperties: " + ex.Message);
            }
        }
        /// <summary>
        /// Returns without changing labels while the scroll position or the points-to-graph count
        /// is 0.
        /// </summary>
        private void UpdateXAxis(bool IsDoubleLine)
        {
            DateTime x1Time = DateTime.Now;
            DateTime x2Time = DateTime.Now;
            double tmpContext = 0;
            // prevent undesired behaviour when itialising OPG's through this function
            if (peGraph.PeUserInterface.Scrollbar.HorzScrollPos == 0 ||
                peGraph.PeGrid.PointsToGraph == 0)
                return;

            x1Time = myDoc.Graph.GetGraphStartTime();
            // The scroll position is 1-based, so the first and last visible points are
            // HorzScrollPos-1 and HorzScrollPos-2+PointsToGraph (0-based). Example: position 1
            // with 100 points gives 0 and 99.
            AdjustXPointToGaps(peGraph.PeUserInterface.Scrollbar.HorzScrollPos - 1, ref x1Time);
            AdjustXPointToGaps(peGraph.PeUserInterface.Scrollbar.HorzScrollPos - 2
                + peGraph.PeGrid.PointsToGraph, ref x2Time);

            if (MultiLoggerGraph)
            {
                // x axis gap handling code for loggers with staggered time components
                double tmpMin = peGraph.PeUserInterface.Scrollbar.HorzScrollPos - 1;
                double tmpMax = tmpMin + peGraph.PeGrid.PointsToGraph - 1;
                double[,] xAxisBounds;
                // define real offsets (getmin and getmax) em... that way it is just awful!!!
                CGraph.GapStruct[] tmpGapArray = new CGraph.GapStruct[myDoc.Graph.NumberOfGraphGaps];
                int numberOfPositiveGapsOnly = 0;
                CGraph.GapStruct aGap = new CGraph.GapStruct();
                for (int gapIndex = 0; gapIndex < myDoc.Graph.NumberOfGraphGaps; gapIndex++)
                {
                    CGraph.GapStruct tmpStruct = new CGraph.GapStruct();
                    myDoc.Graph.GetGraphGap(gapIndex, ref tmpStruct);
                    tmpGapArray[gapIndex] = tmpStruct; // because we changed it and gaps are filled in ... no worry about emptiness
                    if (aGap.Type == GapTypeKey.BREAK_IN)
                        numberOfPositiveGapsOnly++;
                }
                xAxisBounds = new double[numberOfPositiveGapsOnly + 1, 2];
                for (int index = 0; index < numberOfPositiveGapsOnly + 1; index++)
                {
                    xAxisBounds[index, 0] = -1;
                    xAxisBounds[index, 1] = -1;
                }
                int currentIndex = 0;
                for (int gapIndex = 0; gapIndex < myDoc.Graph.NumberOfGraphGaps; gapIndex++)
                {
                    aGap = tmpGapArray[gapIndex];
                    // BREAK_OUT gaps never split the x range.
                    if (aGap.Type != GapTypeKey.BREAK_OUT)
                    {
                        // The gap offset is converted to a scroll index so it can be compared with
                        // tmpMin and tmpMax.
                        tmpContext = GapOffset2ScrollIndex(aGap.OffSet);
                        if (tmpMin < tmpContext) // startScroll > startGap (time start scroll is bfr time start break)
                        {
                            xAxisBounds[currentIndex, 0] = tmpMin;
                            // (time end scroll is bfr time start break) or (gap is break off mode)
                            if (tmpMax <= tmpContext)
                            {
                                xAxisBounds[currentIndex, 1] = tmpMax;
                                // does it have previous gaps
                                if (currentIndex == 0)   // starting at the first position of the x axis
                                {
                                    // reset tmp array for gap detection
                                    xAxisBounds[0, 0] = -1;
                                    xAxisBounds[0, 1] = -1;
                                }
                                break;
                            }
                            else if (aGap.Type == GapTypeKey.BREAK_IN
                                && tmpMax < tmpContext + myDoc.Graph.MAXGRAPHGAPINDELTAS)
                            {
                                // gap is break in mode and break is too small to be artified
                                // (time end scroll is bfr time start break +
                                // artificial delta added by DT driver to fill gap)
                                xAxisBounds[currentIndex, 1] = tmpContext;   // find double lines for gap detection in called function
                                break;
                            }
                            else // (time end scroll is after time start break + artificial delta)
                            {
                                // to cut the gap off, break in mode and break big enough to be artified,
                                // or following gaps if a visual gap bigger than artificial gap
                                xAxisBounds[currentIndex, 1] = tmpContext;   // find double lines for gap detection in called function
                                currentIndex++;
                                // The next run starts after the gap's MAXGRAPHGAPINDELTAS points.
                                // Example: window 0..500, gap at 200, delta count 10 gives rows
                                // [0,200] and [210,500].
                                tmpMin = tmpContext + myDoc.Graph.MAXGRAPHGAPINDELTAS;   // rearrange looking at next gap behaviour
                                xAxisBounds[currentIndex, 0] = tmpMin;
                                xAxisBounds[currentIndex, 1] = tmpMax;
                                if (gapIndex + 1 == myDoc.Graph.NumberOfGraphGaps)   // corner case
                                    break;
                            }
                        }
                        else if (aGap.Type == GapTypeKey.BREAK_IN
                                && tmpMin < tmpContext + myDoc.Graph.MAXGRAPHGAPINDELTAS)  // but too small to be artified + diff
                        {
                            // option GraphGapTypeTYPE_BREAK_IN (and not defined output as for TS)
                            // time start scroll is bfr time end break artified delta     // artified deltas point nb are defined
                            xAxisBounds[currentIndex, 0] = tmpContext
                                + myDoc.Graph.MAXGRAPHGAPINDELTAS;

                            // time end scroll is after time start break artified delta, check end is inside this gap
                            if (tmpMax < tmpContext + myDoc.Graph.MAXGRAPHGAPINDELTAS)
                                return;
                            // rest of the curve after artified gap                    // check next gap, if any
                            if (gapIndex + 1 < myDoc.Graph.NumberOfGraphGaps)
                            {
                                aGap = tmpGapArray[gapIndex + 1];
                                tmpContext = GapOffset2ScrollIndex(aGap.OffSet);
                                if (tmpMax < tmpContext)        // isDrawn then next gap after scroll end
                                {
                                    // define current one from GAP to end of scroll
                                    xAxisBounds[currentIndex, 1] = tmpMax;
                                    break;
                                }
                                else if (tmpMax < tmpContext + myDoc.Graph.MAXGRAPHGAPINDELTAS)   // break to be drawn within gap
                                {
                                    // define current one from GAP to END of scroll or GAP
                                    xAxisBounds[currentIndex, 1] = tmpContext;
                                    break;
                                }
                                else    // add previous gap to new one after x(t) (bounds from tmpcontext)
                                {
                                    xAxisBounds[currentIndex, 1] = tmpContext;
                                    tmpMin = tmpContext + myDoc.Graph.MAXGRAPHGAPINDELTAS;   // rearrange looking at next gap behaviour
                                    xAxisBounds[currentIndex, 0] = tmpMin;
                                    xAxisBounds[currentIndex, 1] = tmpMax;
                                    currentIndex++;
                                }
                            }
                            else
                            {
                                // define current one from GAP to end of scroll
                                xAxisBounds[currentIndex, 1] = tmpMax;
                                break;  //or the code continues and add the gap when gaps points are offseted
                            }
                        }
                    }
                }
                // If the first row was never filled, no gap lies in the window, so the code falls
                // through to the single-range labels.
                if (xAxisBounds[0, 0] != -1)
                {
                    UpdateXAxisLabels4OverlapedGraph(xAxisBounds, IsDoubleLine);
                    return;
                }
            }
            // no overlapping segment (not multiloggers and/or no gaps) -> only one label
            Rectangle aRect = peGraph.PeFunction.GetRectGraph();
            UpdateXAxisLabels(x1Time, x2Time, IsDoubleLine);
        }
        /// <summary>
        /// Annotation slot n always corresponds to document comment n, and RefreshDocumentComments
        /// reads text back by that index. Non-graph comments on hidden channels get nothing written
        /// at their slot.
        /// </summary>
        private void ApplyDocumentComments()
        {
            try
            {
                CGraph.CComments aComment = new CGraph.CComments();
                for (int commentNum = 0; commentNum < myDoc.Graph.NumberOfComments; commentNum++)
                {
                    // check if comment pertain to a visible channel
                    myDoc.Graph.GetComment(commentNum, ref aComment);
                    // Document points are 1-based and X is truncated to an int. The data value is
                    // read at X - 1 so that the annotation sits on the trace.
                    int tmpDocXpoint = (int)aComment.X;

                    if (aComment.Type == CommentTypeKey.GRAPH) // commentary of graphical type
                    {
                        peGraph.PeAnnotation.Graph.Axis[commentNum] = myDoc.Logger[aComment.LoggerNumber].Channel[aComment.ChannelNumber].GetAxisNumber();
                        peGraph.PeAnnotation.Graph.X[commentNum] = aComment.X;
                        peGraph.PeAnnotation.Graph.Y[commentNum] = aComment.Y;
                        peGraph.PeAnnotation.Graph.Type[commentNum] = 0;
                        peGraph.PeAnnotation.Graph.Text[commentNum] = aComment.Text;
                        peGraph.PeAnnotation.Graph.Color[commentNum] = myDoc.Graph.ColorDeskForeground;
                    }
                    // visible channel commentary (tag and annotation)
                    else if (myDoc.Logger[aComment.LoggerNumber].Channel[aComment.ChannelNumber].Show)
                    {
                        peGraph.PeAnnotation.Graph.Axis[commentNum] = myDoc.Logger[aComment.LoggerNumber].Channel[aComment.ChannelNumber].GetAxisNumber();
                        // X coordonnay: use xpoint in positive scroll action (else LEADs may not be drawn)
                        peGraph.PeAnnotation.Graph.X[commentNum] = RemapXPoint(aComment.LoggerNumber, tmpDocXpoint, GraphXPointCalculation.FROMDOCTOGRAPH);

                        peGraph.PeAnnotation.Graph.Y[commentNum] = (float)myDoc.Logger[aComment.LoggerNumber].Channel[aComment.ChannelNumber].engDataSet[tmpDocXpoint - 1];
                        peGraph.PeAnnotation.Graph.TextLocation[commentNum] = aComment.TextLocation;
                        peGraph.PeAnnotation.Graph.Color[commentNum] = myDoc.Logger[aComment.LoggerNumber].Channel[aComment.ChannelNumber].LineColor;
                        if (aComment.Type == CommentTypeKey.DATA_TAG)
                        {
                            // keep non proccessed part of the string (leading management/identifier): |0x....|01/01|00:00:00| :|
                            string commentText = "";
                            // Keeps everything up to and including the last '|'. Example: "|a|b|
                            // 3.14" keeps "|a|b|". With no '|', the whole old text is replaced by
                            // the generated date and value.
                            int beginFormatLocation = aComment.Text.LastIndexOf("|");
                            if (beginFormatLocation >= 0)
                                commentText = aComment.Text.Substring(0, beginFormatLocation + 1);

                            int axisNumber = myDoc.Logger[aComment.LoggerNumber].Channel[aComment.ChannelNumber].GetAxisNumber();
                            // Example: AxisPrecision 2 gives "F2", so 3.14159 shows as 3.14.
                            string precisionFormat = "F" + myDoc.Graph.GraphAxis[axisNumber].AxisPrecision;
                            float displayedValue = (float)myDoc.Logger[aComment.LoggerNumber].Channel[aComment.ChannelNumber].engDataSet[tmpDocXpoint - 1];
                            peGraph.PeAnnotation.Graph.Type[commentNum] = 37;     // DT format Data tag at graph point
                            DateTime tmpTime = myDoc.Logger[aComment.LoggerNumber].GetStartTime();
                            // The point time is logger start + (point - 1) * SampleRate seconds.
                            // Example: rate 60 at point 3 gives start + 120 s. ToLocalTime treats
                            // an Unspecified DateTime as UTC.
                            tmpTime = tmpTime.AddSeconds((tmpDocXpoint - 1) * myDoc.Logger[aComment.LoggerNumber].SampleRate);
                            peGraph.PeAnnotation.Graph.Text[commentNum] = commentText
                                + tmpTime.ToLocalTime().ToShortDateString() + " "
                                + tmpTime.ToLocalTime().ToLongTimeString() + " : "
                                + displayedValue.ToString(precisionFormat)
                                + myDoc.Graph.GraphAxis[axisNumber].AxisSubUnitSymbol;
                        }
                        else
                        {
                            peGraph.PeAnnotation.Graph.Type[commentNum] = (int)aComment.Type;
                            peGraph.PeAnnotation.Graph.Text[commentNum] = aComment.Text;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The first failing comment stops the loop; later comments are not applied.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH, true, false);
            }
        }
        private void ApplyDocumentDataSet()
        {
            try
            {
                int subsetIndexInPEGraph = 0;
                float tmpValue = 0;
                int loggerNumber = 0;
                int chanNumber = 0;

                // The subset count and points per subset are set before any data is written, so
                // the flat offsets used below fall inside the data array.
                Gigasoft.ProEssentials.Api.PEnset(peGraph.PeSpecial.HObject, 2115, myDoc.Graph.GetNumberOfSubsets());

                Gigasoft.ProEssentials.Api.PEnset(peGraph.PeSpecial.HObject, 2120, myDoc.Graph.PointsX);

                float[] tmpDataSetIn = new float[myDoc.Graph.PointsX];
                if (!MultiLoggerGraph)
                {
                    for (int subsetIndex = 0; subsetIndex < myDoc.Graph.GetNumberOfSubsets(); subsetIndex++)
                    {
                        if (myDoc.LocateSubSetInfo(subsetIndex, ref loggerNumber, ref chanNumber))
                        {
                            if (myDoc.Logger[loggerNumber].Channel[chanNumber].Show)
                                myDoc.Logger[loggerNumber].Channel[chanNumber].engDataSet.CopyTo(tmpDataSetIn);
                            else
                            {
                                // Hidden channels keep their subset slot but are filled with
                                // float.MinValue. The axis scan in ApplyDocumentAxesProperties
                                // skips that value, and the subset count per axis still includes
                                // them.
                                for (int pointIndex = 0; pointIndex < tmpDataSetIn.Length; pointIndex++)
                                    tmpDataSetIn[pointIndex] = float.MinValue;   // to prevent drawing and remove from ccomments text list as here
                            }
                            Gigasoft.ProEssentials.Api.PEvsetEx(peGraph.PeSpecial.HObject,
                                    2140,
                                    subsetIndexInPEGraph,
                                    myDoc.Graph.PointsX,
                                    tmpDataSetIn,
                                    ref tmpValue);
                            // Subsets are written back to back in one flat array, so subset n
                            // starts at n * PointsX. Every write covers a full PointsX floats.
                            subsetIndexInPEGraph += myDoc.Graph.PointsX;
                        }
                    }
                }
                else    // overlayed graph that required x offsets management
                {
                    for (int subsetIndex = 0; subsetIndex < myDoc.Graph.GetNumberOfSubsets(); subsetIndex++)
                    {
                        // initialise single trace array
                        for (int index = 0; index < tmpDataSetIn.Length; index++)
                            tmpDataSetIn[index] = float.MinValue;

                        if (myDoc.LocateSubSetInfo(subsetIndex, ref loggerNumber, ref chanNumber)
                            && myDoc.Logger[loggerNumber].Channel[chanNumber].Show)
                        {
                            for (int pointIndex = 0; pointIndex < myDoc.Logger[loggerNumber].Channel[chanNumber].engDataSet.Count; pointIndex++)
                            {
                                int pointIndexInPEGraph = RemapXPoint(loggerNumber, pointIndex + 1, GraphXPointCalculation.FROMDOCTOGRAPH);
                                // Remapped points beyond the array are clamped to the last slot.
                                // When several document points map to the same graph point, the
                                // last one written wins.
                                if (pointIndexInPEGraph > tmpDataSetIn.Length)
                                    pointIndexInPEGraph = tmpDataSetIn.Length;
                                tmpDataSetIn[pointIndexInPEGraph - 1] = (float)myDoc.Logger[loggerNumber].Channel[chanNumber].engDataSet[pointIndex];
                            }
                        }
                        Gigasoft.ProEssentials.Api.PEvsetEx(peGraph.PeSpecial.HObject,
                                        2140,
                                        subsetIndexInPEGraph,
                                        myDoc.Graph.PointsX,
                                        tmpDataSetIn,
                                        ref tmpValue);
                        subsetIndexInPEGraph += myDoc.Graph.PointsX;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "ApplyDocumentDataSet: " + ex.Message);
            }
        }
        private SizeF Text2Length(string comment, System.Drawing.Font ft)
        {
            SizeF returnValue = new SizeF();
            // Measures the rendered size of the string in the given font on a 1x1 bitmap, without
            // drawing anything.
            Bitmap bmp = new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);  // faster method
            Graphics gr = Graphics.FromImage(bmp);
            returnValue = gr.MeasureString(comment, ft);
            return returnValue;
        }
        /// <summary>
        /// Before starting a new clipboard loader, a running one is asked to cancel. The UI thread
        /// keeps pumping messages every 100 ms until the loader sets its done flag.
        /// </summary>
        private void StartTabularAreaThreads()
        {
            try
            {
                RefreshStatsGrid();
                RefreshDataGrid(false);

                // Display forever this form, plot is filled and retreaved independently
                // but if clic on PEsave part then bug is created...
                if (!clipboardStrLoadDone)
                {
                    clipboardStrThreadCancel = true; // cancel clipboard if started previously
                    while (!clipboardStrLoadDone)
                    {
                        System.Threading.Thread.Sleep(100);
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                // The cancel flag is reset before the new thread starts; otherwise the new loader
                // would see the old request.
                clipboardStrThreadCancel = false;
                CClipboardStrClass clipboardStrThreadClass = new CClipboardStrClass();
                clipboardStrThreadClass.gf = this;
                System.Threading.Thread clipboardStrThread = new
                        System.Threading.Thread(new System.Threading.ThreadStart(clipboardStrThreadClass.LoadClipboardStrThread));
                // A background thread does not keep the process alive when the form's application
                // exits.
                clipboardStrThread.IsBackground = true;
                clipboardStrThread.Priority = System.Threading.ThreadPriority.Normal;
                clipboardStrThread.Start();
            }
            catch (Exception) { }
        }
        #endregion
        #region Post document refreshing
        private void RefreshDocumentComments()
        {
            CGraph.CComments aComment = new CGraph.CComments();
            for (int commentNum = 0; commentNum < myDoc.Graph.NumberOfComments; commentNum++)
            {
                // check if comment pertain to a visible channel
                if (myDoc.Graph.GetComment(commentNum, ref aComment))
                {
                    // Text is copied back for graph comments and comments on shown channels; a
                    // hidden channel's slot holds no text of its own. For data tags this includes the
                    // generated date and value, which the next ApplyDocumentComments strips back
                    // to the last '|'.
                    if (aComment.Type == CommentTypeKey.GRAPH
                        || myDoc.Logger[aComment.LoggerNumber].Channel[aComment.ChannelNumber].Show)
                        aComment.Text = peGraph.PeAnnotation.Graph.Text[commentNum];
                    // Only graph-type comments take their coordinates back. Other types hold a
                    // remapped graph X and a Y read from the data, which differ from the stored
                    // document values.
                    if (aComment.Type == CommentTypeKey.GRAPH) // commentary of graphical type
                    {
                        // why coordinates of comments ??? for maintance ????
                        aComment.X = peGraph.PeAnnotation.Graph.X[commentNum];
                        aComment.Y = peGraph.PeAnnotation.Graph.Y[commentNum];
                    }
                }
            }
        }
        #endregion
        #region Multilogger functions
        // overlayed multi-logger curve management of gaps (TS included)
        private int RemapXPoint(int loggerNumber, int xPoint, GraphXPointCalculation calcDirection)
        {
            if (!MultiLoggerGraph)
                return xPoint;
            double tmpPointDelta;
            CGraph.GapStruct aGap = new CGraph.GapStruct();
            GapTypeKey currentType = new GapTypeKey();
            double loggerSampleRate = myDoc.Logger[loggerNumber].SampleRate;  // local copy because may be changed into indexes in the code
            if (calcDirection == GraphXPointCalculation.FROMDOCTOGRAPH)
            {
                // Example: a logger starts 30 s after the graph start, with SampleRate 10 and
                // DeltaX 5. Document point 1 is 0 s into the logger, which is 30 / 5 = 6 deltas
                // into the graph. With no gaps that becomes graph point 7.
                tmpPointDelta = xPoint;
                // recompute counter index based on dt and graph DT range instead of xpoint index
                // compute current point in seconds from logger start time including crumbles and TS
                DateTime pointTime = myDoc.Logger[loggerNumber].GetStartTime().AddSeconds(loggerSampleRate * (tmpPointDelta - 1));
                TimeSpan dT = pointTime.Subtract(myDoc.Graph.GetGraphStartTime());
                // The division is done in decimal, so a whole number of deltas stays whole before
                // Math.Round. Decimal division by zero throws DivideByZeroException instead of
                // giving infinity.
                tmpPointDelta = (double)((decimal)dT.TotalSeconds / (decimal)(myDoc.Graph.GetDeltaX()));

                // handle gaps for shifting
                double numberOfDeltasToSubtract = 0;

                // Gaps are scanned once per type, from BREAK_IN through BREAK_OUT. A gap's removed
                // deltas are subtracted when the point lies past the gap's offset, or when the gap
                // belongs to this same logger.
                for (currentType = GapTypeKey.BREAK_IN; currentType <= GapTypeKey.BREAK_OUT; currentType++)
                    for (int gapIndex = 0; gapIndex < myDoc.Graph.NumberOfGraphGaps; gapIndex++)
                    {
                        myDoc.Graph.GetGraphGap(gapIndex, ref aGap);
                        if (aGap.Type == currentType)
                            if (tmpPointDelta > aGap.OffSet || aGap.LoggerNumber == loggerNumber)
                                numberOfDeltasToSubtract += aGap.DeltasRemoved;
                    }

                // Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5 becomes
                // 4.
                xPoint = (int)System.Math.Round(tmpPointDelta - numberOfDeltasToSubtract);
            }
            else
            {
                // recompute index only index to data index from DT TS value... gaps are skipped but in DT index are still there
                // because OPG offseted datavalues by one
                int offset = RemapXPoint(loggerNumber, 1, GraphXPointCalculation.FROMDOCTOGRAPH);
                tmpPointDelta = (double)((decimal)(xPoint - offset) /
                    ((decimal)myDoc.Logger[loggerNumber].SampleRate / (decimal)(myDoc.Graph.GetDeltaX())));
                xPoint = (int)System.Math.Round(tmpPointDelta);
            }
            return xPoint += 1; // DT index starts from 0
        }
        #endregion
        #region Zooming Methods
        /// <summary>
        /// Widens the visible window around its current position and writes the result to the
        /// scroll position and points-to-graph. Nothing changes when the total number of points
        /// does not exceed DeltaMinimum.
        /// </summary>
        private void AdjustZoomInInformation()
        {
            // DO NOT USE OPG's zooming mechanism ! (too much hazardous code)
            // this patch has been reviewed since version 2.41.0
            int minimumPointsNumber = DeltaMinimum;
            int deltaIncrement = DeltaIncrement;

            if (peGraph.PeData.Points > minimumPointsNumber)
            {
                int currentStartPoint = peGraph.PeUserInterface.Scrollbar.HorzScrollPos;
                int currentPointNumberDisplayed = peGraph.PeGrid.PointsToGraph;

                // zoom array size =  will zoom on scrolled zone of the graph
                int remainder = peGraph.PeGrid.PointsToGraph % minimumPointsNumber;
                // Example: minimum 10, increment 2 and 23 points give remainder 3, which becomes
                // 10 + 2 - 3 = 9. That adds 4 points before, 4 after and 1 odd point, for 32
                // points. A remainder of 1 adds nothing.
                if (remainder > 1)
                    remainder = minimumPointsNumber + deltaIncrement - remainder;
                else if (remainder == 0)
                    remainder += deltaIncrement;
                else if (remainder == 1)
                    remainder = 0; // even if 1 delta gap because artifishized

                // remainder + or - is proportionally distributed among borders + what is left on start

                int additionPointsFirst = remainder / 2;
                int additionPointsLast = additionPointsFirst;
                int remainderPointsOffset = remainder % 2;

                // The start never goes below point 1.
                if (currentStartPoint > additionPointsFirst)
                    currentStartPoint -= additionPointsFirst;
                else
                {
                    additionPointsFirst += (currentStartPoint - 1);
                    currentStartPoint = 1;
                }

                currentPointNumberDisplayed += additionPointsFirst + additionPointsLast + remainderPointsOffset;

                // if pointstograph < minimum, because of min(first,last) bad computation
                currentPointNumberDisplayed = Math.Max(currentPointNumberDisplayed, minimumPointsNumber + deltaIncrement);

                // not enough points in chosen scroll action range to fulfill change the offset
                // but points to graph is OK to zoom to last part of graph (but <4400 pts) (decimation would not be reduced)
                int offTopGraphPixelSize = currentStartPoint + currentPointNumberDisplayed - 1 - peGraph.PeData.Points;
                if (offTopGraphPixelSize > 0)
                {
                    int removedFirstCircumNumber = 0;
                    for (int index = 0; index < offTopGraphPixelSize; index++)
                    {
                        if (currentStartPoint <= 1)
                            break;
                        currentStartPoint--;
                        removedFirstCircumNumber++;
                    }
                    remainderPointsOffset = offTopGraphPixelSize - removedFirstCircumNumber;
                    currentPointNumberDisplayed -= remainderPointsOffset;
                }

                peGraph.PeUserInterface.Scrollbar.HorzScrollPos = currentStartPoint;
                peGraph.PeGrid.PointsToGraph = currentPointNumberDisplayed;
                // normally resetZoom never goes there, because both cases already take account of start at index point 1 :|
            }
        }
        private void ResetThisGraph(bool forceReScale)
        {
            int numberOfAxes = myDoc.Graph.GetNumberOfAxes();
            double[] valuesOfZoomIn = new double[numberOfAxes];
            double[] valuesOfZoomOut = new double[numberOfAxes];

            // A graph showing all its points in x is always rescaled.
            forceReScale |= myDoc.Graph.ZoomPointsToGraph == peGraph.PeData.Points;
            for (int axisIndex = 0; axisIndex < numberOfAxes; axisIndex++)
            {
                valuesOfZoomIn[axisIndex] = myDoc.Graph.GraphAxis[axisIndex].AxisZoomMaxY;
                valuesOfZoomOut[axisIndex] = myDoc.Graph.GraphAxis[axisIndex].AxisZoomMinY;
                // force rescale if no zoom (raw data does not overlap zoomed one which can be absurd)
                // but permits to recompute y axis constraints for stats if needed
                myDoc.Graph.GraphAxis[axisIndex].AxisScaleDirty |= forceReScale;
            }

            for (int axisIndex = 0; axisIndex < numberOfAxes; axisIndex++)
            {
                peGraph.PeGrid.WorkingAxis = axisIndex;
                peGraph.PeGrid.Configure.ManualScaleControlY = Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax;

                // Each axis's Y range and zoom are restored from the document's stored zoom
                // values.
                peGraph.PeGrid.Zoom.MaxY = peGraph.PeGrid.Configure.ManualMaxY = valuesOfZoomIn[axisIndex];
                peGraph.PeGrid.Zoom.MinY = peGraph.PeGrid.Configure.ManualMinY = valuesOfZoomOut[axisIndex];
            }
            peGraph.PeGrid.WorkingAxis = 0;
        }
        #endregion
        #region Mouse scrolling
        private void vScrollBarDT_Scroll(object sender, ScrollEventArgs e)
        {
            // adjust e.NewValue which can be out of range (scroll bar limitations with bool)
            if (e.NewValue == vScrollBarDT.Value)
                return;
            if (e.NewValue <= vScrollBarDT.Minimum)
                e.NewValue = vScrollBarDT.Minimum;
            else if (e.NewValue >= vScrollBarDT.Maximum)
                e.NewValue = vScrollBarDT.Maximum;

            // The document zoom window is moved to the scroll bar position only while
            // RefreshDataGrid runs, then restored, so the graph's own zoom state is unchanged.
            int storedHorzScrollPos = myDoc.Graph.ZoomHorScrollPos;
            int storedPointsToGraph = myDoc.Graph.ZoomPointsToGraph;
            if (e.NewValue > myDoc.Graph.ZoomHorScrollPos)
            {
                myDoc.Graph.ZoomHorScrollPos = e.NewValue;
                // Moving forward trims the count so position + count never exceeds PointsX.
                // Example: PointsX 1000, count 200, new position 900 gives count 100.
                if (myDoc.Graph.ZoomHorScrollPos + myDoc.Graph.ZoomPointsToGraph > myDoc.Graph.PointsX)
                    myDoc.Graph.ZoomPointsToGraph = myDoc.Graph.PointsX - myDoc.Graph.ZoomHorScrollPos;
            }
            else
            {
                myDoc.Graph.ZoomHorScrollPos = e.NewValue;
            }
            RefreshDataGrid(false);
            // restore values for actual graph
            myDoc.Graph.ZoomHorScrollPos = storedHorzScrollPos;
            myDoc.Graph.ZoomPointsToGraph = storedPointsToGraph;
        }
        private void vScrollBarDT_MouseWheel(object sender, MouseEventArgs e)
        {
            // 120 sec per scroll... it becomes hard to browse data by this way in 96DPI
            System.Windows.Forms.ScrollEventArgs tmpEvent;
            int newPosition;
            if (MultiLoggerGraph)
                newPosition = vScrollBarDT.Value - vScrollBarDT.LargeChange * (e.Delta / 120);
            else
                newPosition = vScrollBarDT.Value - vScrollBarDT.SmallChange * (e.Delta / 120);

            // A position within one SmallChange of the minimum snaps to it, and the upper end is
            // capped at Maximum - SmallChange.
            if (newPosition < vScrollBarDT.Minimum + vScrollBarDT.SmallChange)
                newPosition = vScrollBarDT.Minimum;
            else if (newPosition >= vScrollBarDT.Maximum - vScrollBarDT.SmallChange)
                newPosition = vScrollBarDT.Maximum - vScrollBarDT.SmallChange;

            // The Scroll handler ignores the event type, so SmallIncrement is passed for both
            // directions.
            tmpEvent = new ScrollEventArgs(ScrollEventType.SmallIncrement, newPosition);
            vScrollBarDT_Scroll(sender, tmpEvent);
        }
        #endregion
    }
}
