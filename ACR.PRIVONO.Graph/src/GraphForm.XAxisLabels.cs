/*
 * Builds the x-axis line annotations of a ProEssentials chart of time data: each annotation gets a
 * point position, a grid-line type and a two-line date and time text. UpdateXAxisLabels handles
 * one zoomed range that starts at the scrollbar position. UpdateXAxisLabels4OverlapedGraph walks a
 * list of point-index sections in turn and fills the annotation slots through one shared counter.
 * Both ask GetBestTimeSpan for a tick interval, align the first tick to a whole minute or hour,
 * turn time offsets into point offsets, and leave out ticks within half an interval of either
 * edge. Both also set the y-axis number spacing from the width of the date and time text against
 * the first shown y-axis maximum, and in double-line mode put odd-slot tick and end labels three
 * lines lower.
 */
namespace ACR.PRIVONO.Graph
{
    using C1.C1Pdf;
    using C1.Win.C1Command;
    using C1.Win.C1FlexGrid;
    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;
    using System;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    public partial class GraphForm : Form
    {
        /// <summary>
        /// Labels a chart made of several sections placed side by side. Each row of sections holds
        /// a first and a last point index, and a -1 in the first column ends the list early;
        /// otherwise every row is used. For each section the slots are filled in order: start
        /// label, inner ticks, then end label, all through labelIndex.
        /// </summary>
        private void UpdateXAxisLabels4OverlapedGraph(double[,] sections, bool IsDoubleLine)
        {
            bool labelAllSections = true;
            bool doubleLine = IsDoubleLine;
            DateTime firstTick;
            // One row of start and end times per section; rows after a -1 terminator keep
            // DateTime's default value and are never read.
            DateTime[,] sectionTimes = new DateTime[sections.Length / 2, 2];
            TimeSpan totalSpan = new TimeSpan(0L);
            for (int j = 0; j < (sections.Length / 2); j++)
            {
                if (sections[j, 0] == -1.0)
                {
                    break;
                }
                // AdjustXPointToGaps returns each index's time through the ref argument, so every
                // row must be filled here before spans or ticks are computed.
                this.AdjustXPointToGaps(sections[j, 0], ref sectionTimes[j, 0]);
                this.AdjustXPointToGaps(sections[j, 1], ref sectionTimes[j, 1]);
                totalSpan = totalSpan.Add(sectionTimes[j, 1].Subtract(sectionTimes[j, 0]));
            }
            // One gap width, MAXGRAPHGAPINDELTAS sample intervals in seconds, is added to the
            // summed section durations, and the same width is the unit of the test that follows.
            totalSpan = totalSpan.Add(TimeSpan.FromSeconds(this.myDoc.Graph.MAXGRAPHGAPINDELTAS * this.myDoc.Graph.GetDeltaX()));
            // Integer division counts the total span in whole gap widths. Under 9 widths, every
            // section shows its start and end text; from 9 up, only the first section's start and
            // the last section's end carry text and the rest are blank. For example, a 60 s gap
            // width and a 480 s total give 8, so every section is labelled.
            if ((totalSpan.Ticks / TimeSpan.FromSeconds(this.myDoc.Graph.MAXGRAPHGAPINDELTAS * this.myDoc.Graph.GetDeltaX()).Ticks) < 9L)
            {
                labelAllSections = true;
            }
            else
            {
                labelAllSections = false;
            }
            // One tick interval serves every section, chosen from the combined span and not from
            // each section's own length.
            TimeSpan bestTimeSpan = this.GetBestTimeSpan(totalSpan);
            int labelIndex = 0;
            for (int i = 0; i < (sectionTimes.Length / 2); i++)
            {
                // At the terminator the method ends, leaving labelIndex at the slot after the last
                // one written.
                if (sections[i, 0] == -1.0)
                {
                    return;
                }
                DateTime sectionStart = sectionTimes[i, 0];
                DateTime sectionEnd = sectionTimes[i, 1];
                // Aligns the first tick. An interval with a seconds part starts from the whole
                // minute, one with a minutes part from the whole hour, and hours or days from the
                // whole hour plus only that component. For a 10-minute interval and a start at
                // 08:37:20 this gives 08:00:00 + 10 min = 08:10:00, which lies before the start;
                // the half-interval test below skips ticks until 08:50:00, which is 12:40 after
                // the start.
                if (bestTimeSpan.Seconds != 0)
                {
                    DateTime truncated = sectionStart.AddSeconds((double) -sectionStart.Second);
                    firstTick = truncated.AddSeconds(bestTimeSpan.TotalSeconds);
                }
                else if (bestTimeSpan.Minutes != 0)
                {
                    DateTime truncated = sectionStart.AddSeconds((double) -((sectionStart.Minute * 60) + sectionStart.Second));
                    firstTick = truncated.AddSeconds(bestTimeSpan.TotalSeconds);
                }
                else if (bestTimeSpan.Hours != 0)
                {
                    DateTime truncated = sectionStart.AddSeconds((double) -((sectionStart.Minute * 60) + sectionStart.Second));
                    firstTick = truncated.AddHours((double) bestTimeSpan.Hours);
                }
                else if (bestTimeSpan.Days != 0)
                {
                    DateTime truncated = sectionStart.AddSeconds((double) -((sectionStart.Minute * 60) + sectionStart.Second));
                    firstTick = truncated.AddHours((double) (bestTimeSpan.Days * 0x18));
                }
                else
                {
                    // An interval with no days, hours, minutes or seconds part starts ticks right
                    // at the section start.
                    firstTick = sectionStart;
                }
                // Points per tick interval is the section's point count times the interval,
                // divided by its duration: points 0 to 99 lasting 100 s with a 10 s interval give
                // 100 × 10000 / 100000 = 10.
                double scaledMilliseconds = ((sections[i, 1] - sections[i, 0]) + 1.0) * bestTimeSpan.TotalMilliseconds;
                double pointsPerStep = scaledMilliseconds / sectionTimes[i, 1].Subtract(sectionTimes[i, 0]).TotalMilliseconds;
                // Distance from the section start to the first tick, counted in intervals. It can
                // be negative after truncation, and it shifts every tick position below.
                double firstTickOffset = firstTick.Subtract(sectionStart).TotalMilliseconds / bestTimeSpan.TotalMilliseconds;
                DateTime localStart = sectionStart.ToLocalTime();
                // labelWidth is the longer of the short-date and long-time texts of the section
                // start, in characters; it sets the padding and the y-axis spacing.
                int labelWidth = localStart.ToShortDateString().Length;
                localStart = sectionStart.ToLocalTime();
                if (labelWidth < localStart.ToLongTimeString().Length)
                {
                    localStart = sectionStart.ToLocalTime();
                    labelWidth = localStart.ToLongTimeString().Length;
                }
                // Start, tick and end positions are all shifted one past the section's point
                // indices.
                this.peGraph.PeAnnotation.Line.XAxis[labelIndex] = sections[i, 0] + 1;
                // When there are too many gap widths, sections after the first keep their grid
                // line but get blank text.
                if (!labelAllSections && (i != 0))
                {
                    this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = " ";
                }
                else
                {
                    // Adds trailing spaces after both the date line and the time line: labelWidth
                    // + 5 for the first section, 5 for later ones.
                    int padding = 5;
                    if (i == 0)
                    {
                        padding = labelWidth + 5;
                    }
                    localStart = sectionStart.ToLocalTime();
                    this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = "|h" + localStart.ToShortDateString();
                    for (int k = 0; k < padding; k++)
                    {
                        this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + " ";
                    }
                    localStart = sectionStart.ToLocalTime();
                    this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + "\n" + localStart.ToLongTimeString();
                    for (int k = 0; k < padding; k++)
                    {
                        this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + " ";
                    }
                }
                this.peGraph.PeAnnotation.Line.XAxisType[labelIndex] = LineAnnotationType.GridLine;
                labelIndex++;
                // Only the first axis with ShowYAxis == All sets yLabelWidth, from its maximum
                // formatted to its precision; for example, 1234.5 with precision 2 gives
                // "1234.50", 7 characters. visibleAxes counts every shown axis, and the loop
                // leaves WorkingAxis on the last axis.
                int yLabelWidth = 0;
                int visibleAxes = 0;
                for (int axis = 0; axis < this.myDoc.Graph.GetNumberOfAxes(); axis++)
                {
                    this.peGraph.PeGrid.WorkingAxis = axis;
                    if (this.peGraph.PeGrid.Option.ShowYAxis == ShowAxis.All)
                    {
                        if (visibleAxes == 0)
                        {
                            double axisMaxY = this.myDoc.Graph.GraphAxis[axis].AxisMaxY;
                            string format = string.Format("F{0}", this.myDoc.Graph.GraphAxis[axis].AxisPrecision);
                            string maxText = axisMaxY.ToString(format);
                            yLabelWidth = maxText.Length;
                        }
                        visibleAxes++;
                    }
                }
                // labelWidth is cut by 4 before the comparison and stays cut for the end-label
                // padding below. A width of 10 against yLabelWidth 4 gives spacing 10 − 4 − 4 = 2.
                // With more than one shown axis, or y text at least as wide, every shown axis gets
                // spacing 1.
                labelWidth -= 4;
                if ((visibleAxes > 1) || (labelWidth <= yLabelWidth))
                {
                    for (int axis = 0; axis < this.myDoc.Graph.GetNumberOfAxes(); axis++)
                    {
                        this.peGraph.PeGrid.WorkingAxis = axis;
                        if (this.peGraph.PeGrid.Option.ShowYAxis == ShowAxis.All)
                        {
                            this.peGraph.PeGrid.Option.AxisNumberSpacing = 1.0;
                        }
                    }
                }
                else
                {
                    // Sets the spacing only on the axis the loop above left as WorkingAxis.
                    this.peGraph.PeGrid.Option.AxisNumberSpacing = labelWidth - yLabelWidth;
                }
                // The bottom margin is changed only in double-line mode, where odd-slot labels
                // begin with three extra blank lines and so reach lower.
                if (doubleLine)
                {
                    this.peGraph.PeAnnotation.Line.BottomMargin = "AAAAA";
                }
                // Ticks step from firstTick in whole intervals while not past the section end. A
                // tick less than half an interval after the start is skipped, and the first one
                // less than half an interval before the end stops the loop. With a 10 s interval,
                // a tick 4 s after the start is dropped and one 4 s before the end ends the loop.
                for (int step = 0; firstTick.AddSeconds(step * bestTimeSpan.TotalSeconds) <= sectionEnd; step++)
                {
                    DateTime tick = firstTick.AddSeconds(step * bestTimeSpan.TotalSeconds);
                    if (tick.Subtract(sectionStart).TotalSeconds >= (bestTimeSpan.TotalSeconds / 2.0))
                    {
                        if (sectionEnd.Subtract(tick).TotalSeconds < (bestTimeSpan.TotalSeconds / 2.0))
                        {
                            break;
                        }
                        // Position is the section's first point + 1, plus (step + firstTickOffset)
                        // intervals of pointsPerStep points each.
                        this.peGraph.PeAnnotation.Line.XAxis[labelIndex] = (sections[i, 0] + 1.0) + (step * pointsPerStep) + (firstTickOffset * pointsPerStep);
                        this.peGraph.PeAnnotation.Line.XAxisType[labelIndex] = LineAnnotationType.GridLine;
                        // Odd slots get three leading blank lines, so neighbouring labels
                        // alternate between two heights. The parity carries over between sections
                        // because labelIndex is shared.
                        if (doubleLine && ((labelIndex % 2) != 0))
                        {
                            this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = "|h\n \n \n " + tick.ToLocalTime().ToShortDateString() + "\n" + tick.ToLocalTime().ToLongTimeString();
                        }
                        else
                        {
                            this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = "|h" + tick.ToLocalTime().ToShortDateString() + "\n" + tick.ToLocalTime().ToLongTimeString();
                        }
                        labelIndex++;
                    }
                }
                this.peGraph.PeAnnotation.Line.XAxis[labelIndex] = sections[i, 1] + 1.0;
                // The end label is written when all sections are labelled, or for the last
                // section before the array's end or a -1 terminator.
                if (labelAllSections || (i == ((sectionTimes.Length / 2) - 1)) || (sections[i + 1, 0] == -1.0))
                {
                    // End text puts spaces before the date and the time, mirroring the start
                    // label's trailing spaces. The final section pads by the reduced labelWidth +
                    // 5 (10 becomes 6, giving 11), and others by 5. On the last row the row-count
                    // test is already true, so sections[i + 1, 0] is never read past the array.
                    int endPadding = 5;
                    if ((i == ((sectionTimes.Length / 2) - 1)) || (sections[i + 1, 0] == -1.0))
                    {
                        endPadding = labelWidth + 5;
                    }
                    if (doubleLine && ((labelIndex % 2) != 0))
                    {
                        this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = "|h\n \n \n ";
                        for (int k = 0; k < endPadding; k++)
                        {
                            this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + " ";
                        }
                        this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + sectionEnd.ToLocalTime().ToShortDateString() + "  \n";
                        for (int k = 0; k < endPadding; k++)
                        {
                            this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + " ";
                        }
                        this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + sectionEnd.ToLocalTime().ToLongTimeString();
                    }
                    else
                    {
                        this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = "|h";
                        for (int k = 0; k < endPadding; k++)
                        {
                            this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + " ";
                        }
                        this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + sectionEnd.ToLocalTime().ToShortDateString() + "  \n";
                        for (int k = 0; k < endPadding; k++)
                        {
                            this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + " ";
                        }
                        this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + sectionEnd.ToLocalTime().ToLongTimeString();
                    }
                }
                else
                {
                    // A hidden end label still takes a slot and a grid line, so the counter moves
                    // the same way in both branches.
                    this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = " ";
                }
                this.peGraph.PeAnnotation.Line.XAxisType[labelIndex] = LineAnnotationType.GridLine;
                labelIndex++;
            }
        }

        /// <summary>
        /// Labels the visible range from zoomstart to zoomend. Slot 0 holds the start label at the
        /// first visible point, slots from 1 hold ticks, and the slot after the last tick holds the
        /// end label at the last visible point.
        /// </summary>
        private void UpdateXAxisLabels(DateTime zoomstart, DateTime zoomend, bool doubleline)
        {
            DateTime firstTick;
            TimeSpan zoomSpan = zoomend.Subtract(zoomstart);
            // The interval comes from the zoom span alone, and the first tick is aligned with the
            // same minute and hour rules as in the sectioned method.
            TimeSpan bestTimeSpan = this.GetBestTimeSpan(zoomSpan);
            if (bestTimeSpan.Seconds != 0)
            {
                DateTime truncated = zoomstart.AddSeconds((double) -zoomstart.Second);
                firstTick = truncated.AddSeconds(bestTimeSpan.TotalSeconds);
            }
            else if (bestTimeSpan.Minutes != 0)
            {
                DateTime truncated = zoomstart.AddSeconds((double) -((zoomstart.Minute * 60) + zoomstart.Second));
                firstTick = truncated.AddSeconds(bestTimeSpan.TotalSeconds);
            }
            else if (bestTimeSpan.Hours != 0)
            {
                DateTime truncated = zoomstart.AddSeconds((double) -((zoomstart.Minute * 60) + zoomstart.Second));
                firstTick = truncated.AddHours((double) bestTimeSpan.Hours);
            }
            else if (bestTimeSpan.Days != 0)
            {
                DateTime truncated = zoomstart.AddSeconds((double) -((zoomstart.Minute * 60) + zoomstart.Second));
                firstTick = truncated.AddHours((double) (bestTimeSpan.Days * 0x18));
            }
            else
            {
                firstTick = zoomstart;
            }
            // Points per interval come from the visible point count: PointsToGraph 61 over a
            // 60-minute span with a 10-minute interval gives 60 × 600000 / 3600000 = 10.
            double scaledMilliseconds = (this.peGraph.PeGrid.PointsToGraph - 1) * bestTimeSpan.TotalMilliseconds;
            double pointsPerStep = scaledMilliseconds / zoomSpan.TotalMilliseconds;
            TimeSpan offset = firstTick.Subtract(zoomstart);
            double firstTickOffset = offset.TotalMilliseconds / bestTimeSpan.TotalMilliseconds;
            // step is first the slot index 0 of the start label and then, still 0, the tick
            // counter of the loop below.
            int step = 0;
            DateTime localTime = zoomstart.ToLocalTime();
            int labelWidth = localTime.ToShortDateString().Length;
            localTime = zoomstart.ToLocalTime();
            if (labelWidth < localTime.ToLongTimeString().Length)
            {
                localTime = zoomstart.ToLocalTime();
                labelWidth = localTime.ToLongTimeString().Length;
            }
            // The start label sits at HorzScrollPos, the first point in view, and its date and
            // time lines each get labelWidth + 4 trailing spaces.
            this.peGraph.PeAnnotation.Line.XAxis[step] = this.peGraph.PeUserInterface.Scrollbar.HorzScrollPos;
            localTime = zoomstart.ToLocalTime();
            string text = localTime.ToShortDateString();
            this.peGraph.PeAnnotation.Line.XAxisText[step] = "|h" + text;
            for (int i = 0; i < (labelWidth + 4); i++)
            {
                this.peGraph.PeAnnotation.Line.XAxisText[step] = this.peGraph.PeAnnotation.Line.XAxisText[step] + " ";
            }
            localTime = zoomstart.ToLocalTime();
            text = localTime.ToLongTimeString();
            this.peGraph.PeAnnotation.Line.XAxisText[step] = this.peGraph.PeAnnotation.Line.XAxisText[step] + "\n" + text;
            for (int j = 0; j < (labelWidth + 4); j++)
            {
                this.peGraph.PeAnnotation.Line.XAxisText[step] = this.peGraph.PeAnnotation.Line.XAxisText[step] + " ";
            }
            this.peGraph.PeAnnotation.Line.XAxisType[step] = LineAnnotationType.GridLine;
            // Same y-axis spacing rule as in the sectioned method; the labelWidth cut by 4 is also
            // the end-label padding below.
            int yLabelWidth = 0;
            int visibleAxes = 0;
            for (int k = 0; k < this.myDoc.Graph.GetNumberOfAxes(); k++)
            {
                this.peGraph.PeGrid.WorkingAxis = k;
                if (this.peGraph.PeGrid.Option.ShowYAxis == ShowAxis.All)
                {
                    if (visibleAxes == 0)
                    {
                        double axisMaxY = this.myDoc.Graph.GraphAxis[k].AxisMaxY;
                        string format = string.Format("F{0}", this.myDoc.Graph.GraphAxis[k].AxisPrecision);
                        string maxText = axisMaxY.ToString(format);
                        yLabelWidth = maxText.Length;
                    }
                    visibleAxes++;
                }
            }
            labelWidth -= 4;
            if ((visibleAxes > 1) || (labelWidth <= yLabelWidth))
            {
                for (int axis = 0; axis < this.myDoc.Graph.GetNumberOfAxes(); axis++)
                {
                    this.peGraph.PeGrid.WorkingAxis = axis;
                    if (this.peGraph.PeGrid.Option.ShowYAxis == ShowAxis.All)
                    {
                        this.peGraph.PeGrid.Option.AxisNumberSpacing = 1.0;
                    }
                }
            }
            else
            {
                this.peGraph.PeGrid.Option.AxisNumberSpacing = labelWidth - yLabelWidth;
            }
            if (doubleline)
            {
                this.peGraph.PeAnnotation.Line.BottomMargin = "AAAAA";
            }
            // Tick slots start at 1 because slot 0 holds the start label.
            int labelIndex = 1;
            for (; firstTick.AddSeconds(step * bestTimeSpan.TotalSeconds) <= zoomend; step++)
            {
                localTime = firstTick.AddSeconds(step * bestTimeSpan.TotalSeconds);
                offset = localTime.Subtract(zoomstart);
                // Half-interval margins at both ends: ticks too close to zoomstart are skipped,
                // and the first one too close to zoomend stops the loop.
                if (offset.TotalSeconds >= (bestTimeSpan.TotalSeconds / 2.0))
                {
                    offset = zoomend.Subtract(firstTick.AddSeconds(step * bestTimeSpan.TotalSeconds));
                    if (offset.TotalSeconds < (bestTimeSpan.TotalSeconds / 2.0))
                    {
                        break;
                    }
                    // Position is HorzScrollPos + (step + firstTickOffset) × pointsPerStep.
                    this.peGraph.PeAnnotation.Line.XAxis[labelIndex] = (this.peGraph.PeUserInterface.Scrollbar.HorzScrollPos + (step * pointsPerStep)) + (firstTickOffset * pointsPerStep);
                    this.peGraph.PeAnnotation.Line.XAxisType[labelIndex] = LineAnnotationType.GridLine;
                    DateTime tick = firstTick.AddSeconds(step * bestTimeSpan.TotalSeconds).ToLocalTime();
                    if (doubleline && ((labelIndex % 2) != 0))
                    {
                        this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = "|h\n \n \n " + tick.ToShortDateString() + "\n" + tick.ToLongTimeString();
                    }
                    else
                    {
                        this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = "|h" + tick.ToShortDateString() + "\n" + tick.ToLongTimeString();
                    }
                    labelIndex++;
                }
            }
            // The end label goes at the last visible point, HorzScrollPos + PointsToGraph − 1, in
            // the slot after the last tick. It is padded on the left by the reduced labelWidth,
            // for example 10 − 4 = 6 spaces.
            this.peGraph.PeAnnotation.Line.XAxis[labelIndex] = this.peGraph.PeUserInterface.Scrollbar.HorzScrollPos + (this.peGraph.PeGrid.PointsToGraph - 1);
            // In double-line mode the end label is staggered like a tick when its slot is odd.
            if (doubleline && ((labelIndex % 2) != 0))
            {
                this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = "|h\n \n \n ";
                for (int k = 0; k < labelWidth; k++)
                {
                    this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + " ";
                }
                this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + zoomend.ToLocalTime().ToShortDateString() + "  \n";
                for (int k = 0; k < labelWidth; k++)
                {
                    this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + " ";
                }
                this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + zoomend.ToLocalTime().ToLongTimeString();
            }
            else
            {
                this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = "|h";
                for (int k = 0; k < labelWidth; k++)
                {
                    this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + " ";
                }
                this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + zoomend.ToLocalTime().ToShortDateString() + "  \n";
                for (int k = 0; k < labelWidth; k++)
                {
                    this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + " ";
                }
                this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] = this.peGraph.PeAnnotation.Line.XAxisText[labelIndex] + zoomend.ToLocalTime().ToLongTimeString();
            }
            this.peGraph.PeAnnotation.Line.XAxisType[labelIndex] = LineAnnotationType.GridLine;
        }
    }
}
