/*
 * Couples a ProEssentials chart (peGraph) to the document model myDoc: it configures the chart
 * from document settings and lets the user drag comment annotations with the mouse. A drag starts
 * in the annotation hot-spot handler, which records the annotation in DraggingInfo. Each mouse
 * move then converts the cursor pixel into a point and value per axis, moves the dragged
 * annotation, and writes a time-stamped scale readout to the status bar. Mouse-up ends the drag.
 * The Apply methods copy fixed and document-dependent settings onto the chart, and GetBestTimeSpan
 * picks a spacing for the X grid lines from fixed step tables.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRFileFrames;
using Gigasoft.ProEssentials;

using CFontConverter = ACR.PRIVONO.TRPublic.CFontConverter;


namespace ACR.PRIVONO.Graph
{
  public partial class GraphForm : Form
  {
    private void peGraph_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      string szStatusText = ""; // used to assemble the Scale text in the Status bar.
      int xPixel = peGraph.PeUserInterface.Cursor.LastMouseMove.X;
      int yPixel = peGraph.PeUserInterface.Cursor.LastMouseMove.Y;

      Rectangle RectGraph = new Rectangle();
      RectGraph = peGraph.PeFunction.GetRectGraph();
      // Only a cursor inside the plotting rectangle produces a readout; otherwise szStatusText
      // stays empty and the status bar is cleared.
      if ((xPixel >= RectGraph.Left) && (xPixel <= RectGraph.Width) && (yPixel >= RectGraph.Top) && (yPixel <= RectGraph.Height))
      {
        double dbPts = 0;
        double dbUnits = 0;
        // The whole loop reuses dbPts and dbUnits, so after it ends they hold the last axis's
        // conversion; the timestamp below uses that dbPts. With no axes dbPts stays 0.
        for (int i = 0; i < myDoc.Graph.GetNumberOfAxes(); i++)
        {
          // A copy is passed because the API takes the axis by ref, which keeps the loop counter i
          // out of its reach.
          int iAx = i;
          // Converts the pixel position into a point position (dbPts) and a value on axis iAx
          // (dbUnits).
          Api.PEconvpixeltograph(peGraph.PeSpecial.HObject, ref iAx, ref xPixel, ref yPixel, ref dbPts, ref dbUnits, 0, 0, 0);
          // WorkingAxis is switched to axis i only so its ShowYAxis option can be read, then set
          // back to 0 so later chart calls address the first axis.
          peGraph.PeGrid.WorkingAxis = i;
          // Axes drawn without a Y axis add nothing to the readout. Each value uses that axis's
          // precision, e.g. precision 2 gives format "F2", so 3.14159 shows as "3.14", followed by
          // the sub-unit symbol.
          if(peGraph.PeGrid.Option.ShowYAxis != Gigasoft.ProEssentials.Enums.ShowAxis.NoAxisYAxisOnly)
            szStatusText += "  " + dbUnits.ToString("F" + myDoc.Graph.GraphAxis[i].AxisPrecision.ToString()) + myDoc.Graph.GraphAxis[i].AxisSubUnitSymbol;
          peGraph.PeGrid.WorkingAxis = 0;
          if (DraggingInfo.draggingComment)
          {
            // Only the axis that owns the dragged annotation moves it, so dbPts and dbUnits are in
            // that axis's units.
            if (i == peGraph.PeAnnotation.Graph.Axis[DraggingInfo.draggingCommentIndex])
            {
              string szDraggedText = peGraph.PeAnnotation.Graph.Text[DraggingInfo.draggingCommentIndex];
              // The annotation text may begin with '|'-separated position fields; only the part
              // after the last '|' is kept, e.g. "|H1.00|2.00|Note" becomes "Note". A single '|'
              // at index 0 is not stripped.
              int iLastFormat = szDraggedText.LastIndexOf('|');
              if (iLastFormat > 0)
              {
                iLastFormat++;
                szDraggedText = szDraggedText.Substring(iLastFormat, szDraggedText.Length - iLastFormat);
              }
              SizeF textCommentSize = Text2Length(szDraggedText, myDoc.Graph.FontLegendAxes);

              // The move is applied only while the comment's text height fits below the top of the
              // graph and the cursor stays at least 5 pixels inside the Width limit; otherwise the
              // annotation keeps its last position.
              if ((yPixel >= (RectGraph.Top + textCommentSize.Height)) && (xPixel <= (RectGraph.Width - 5)))
              {
                // Only default-type comments get new X/Y coordinates; other types only have their
                // text rebuilt below.
                if (DraggingInfo.draggingType == CommentTypeKey.CGKdefault)
                {
                  peGraph.PeAnnotation.Graph.X[DraggingInfo.draggingCommentIndex] = dbPts;
                  peGraph.PeAnnotation.Graph.Y[DraggingInfo.draggingCommentIndex] = dbUnits;
                }

                NumberFormatInfo NFInfo = NumberFormatInfo.CurrentInfo;
                string xInvariantString = dbPts.ToString("F2");
                string yInvariantString = dbUnits.ToString("F2");
                // Replacing the culture's separator puts period decimals in the text, so in a
                // comma culture "12,50" becomes "12.50".
                xInvariantString = xInvariantString.Replace(NFInfo.CurrencyDecimalSeparator, ".");
                yInvariantString = yInvariantString.Replace(NFInfo.CurrencyDecimalSeparator, ".");

                peGraph.PeAnnotation.Graph.Text[DraggingInfo.draggingCommentIndex] = "|H" + xInvariantString + "|" + yInvariantString + "|" + szDraggedText;
                // Invalidating and pumping messages repaints the annotation while the drag is
                // still in progress.
                peGraph.Invalidate(RectGraph);
                Application.DoEvents();
              }
              szDraggedText = "";
            }
          }
        }
        DateTime PointTime = myDoc.Graph.GetGraphStartTime();
        // Point positions are 1-based, hence dbPts - 1. Example: start 10:00:00, dt = 2 s, dbPts =
        // 6 gives 10:00:10.
        double dt = myDoc.Graph.GetDeltaX(); // determine the time of that specific index: GraphStartTime + offset
        bool bProtected = false;
        if (this.MultiLoggerGraph)
          bProtected = this.AdjustXPointToGaps(dbPts - 1, ref PointTime);
        else
        {
          bProtected = false;
          PointTime = PointTime.AddSeconds(dt * (dbPts - 1)); // where's index
        }
        if (bProtected)
          szStatusText = "";
        else
        {
          // The time stamp is converted to local time and placed in front of the axis values.
          szStatusText = myDoc.GetTimeStamp(PointTime.ToLocalTime(), " ") + szStatusText;
        }
      }
      StatusBarPanel1.Text = szStatusText;
    }

    private void peGraph_PeGraphAnnotHotSpot(object sender, Gigasoft.ProEssentials.EventArg.GraphAnnotHotSpotEventArgs e)
    {
      if (!e.DoubleClick)
      {
        // During a drag the hourglass threshold is raised above the chart's total data count
        // (points × subsets, plus subsets); peGraph_MouseUp puts it back to 10000.
        peGraph.PeUserInterface.Cursor.HourGlassThreshold = myDoc.Graph.PointsX * myDoc.Graph.GetNumberOfSubsets() + myDoc.Graph.GetNumberOfSubsets();
        peGraph.Cursor = Cursors.Hand;

        // Only type-0 annotations can be dragged.
        if (peGraph.PeAnnotation.Graph.Type[e.AnnotationIndex] == 0) // its a custom comment or default
        {
          CGraph.CComments sel = new CGraph.CComments();
          // The annotation index is used directly as the document comment index, so the two lists
          // must stay in the same order; a drag starts only if the document has a comment there.
          if (myDoc.Graph.GetComment(e.AnnotationIndex, ref sel))
          {
            DraggingInfo.draggingComment = true;
            DraggingInfo.draggingCommentIndex = e.AnnotationIndex;
            DraggingInfo.draggingType = sel.Type;
          }
        }
      }
    }

    private void peGraph_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // Runs on every mouse-up, so the cursor and threshold are restored even when no drag took
      // place.
      peGraph.PeUserInterface.Cursor.HourGlassThreshold = 10000;
      peGraph.Cursor = Cursors.Default;
      if (DraggingInfo.draggingComment)
      {
        DraggingInfo.draggingComment = false;
        // An index of -1 marks that no annotation is being dragged.
        DraggingInfo.draggingCommentIndex = -1;
        // The document is refreshed and DirtyFlag is set only when a drag actually ended.
        RefreshDocumentComments();
        DirtyFlag = true;
      }
    }

    private void ApplyBasicGraphProperties()
    {
      try
      {
        // installs invariant features of the chart
        // we must do this because it's much faster to manipulate Pego object when set
        peGraph.PeSpecial.Custom = false;
        peGraph.PeAnnotation.Show = false;
        peGraph.PeAnnotation.Graph.Moveable = true;
        peGraph.PeAnnotation.Graph.TextDodge = 0;
        // This is the negative of the largest float value; data points equal to it are treated by
        // the chart as missing.
        peGraph.PeData.NullDataValue = -3.4028234663852886E+38;
        peGraph.PeConfigure.PrepareImages = true;
        peGraph.PeConfigure.CacheBmp = true;
        peGraph.PeConfigure.TextShadows = Gigasoft.ProEssentials.Enums.TextShadows.Off;
        peGraph.PeFont.Fixed = true;
        peGraph.PeFont.FontSize = Gigasoft.ProEssentials.Enums.FontSize.Medium;
        peGraph.PeFont.SizeGlobalCntl = 1.0F;
        peGraph.PeFont.GraphAnnotationTextSize = 100;
        peGraph.PeAnnotation.Line.TextSize = 100;
        peGraph.PeGrid.Configure.GridLineMultiples = false;
        peGraph.PeGrid.ForceVerticalPoints = Gigasoft.ProEssentials.Enums.ForceVerticalPoints.Adjust;
        peGraph.PeGrid.Option.MultiAxisStyle = Gigasoft.ProEssentials.Enums.MultiAxisStyle.Standard;
        // This value is overwritten by the branch below, which uses 230 when the Y axis is hidden
        // and 50 otherwise.
        peGraph.PeConfigure.ImageAdjustLeft = 50;
        if (myDoc.Graph.HideYAxis)
        {
          peGraph.PeConfigure.ImageAdjustLeft = 230;
        }
        else
        {
          peGraph.PeConfigure.ImageAdjustLeft = 50;
        }
        peGraph.PeConfigure.ImageAdjustRight = 210;
        peGraph.PeLegend.SimplePoint = true;
        peGraph.PeLegend.SimpleLine = true;
        peGraph.PePlot.Option.PointPadding = 0.000F;
        peGraph.PePlot.Option.LineShadows = true;
        peGraph.PePlot.Option.Clipping = false;
        peGraph.PeString.SubTitle = "";
        peGraph.PeString.XAxisLabel = "";
        peGraph.PeString.PointLabelRows = 2;
        peGraph.PeUserInterface.Allow.ZoomStyle = Gigasoft.ProEssentials.Enums.ZoomStyle.Rectangular;
        peGraph.PeUserInterface.Allow.Customization = false;
        peGraph.PeUserInterface.Allow.UserInterface = Gigasoft.ProEssentials.Enums.AllowUserInterface.HotSpotVertScrolling;
        peGraph.PeUserInterface.Allow.FocalRect = false;
        peGraph.PeUserInterface.HotSpot.Title = false;
        peGraph.PeUserInterface.HotSpot.Point = false;
        peGraph.PeUserInterface.HotSpot.Graph = false;
        peGraph.PeUserInterface.Menu.Show = false;
        peGraph.PeUserInterface.Scrollbar.MouseWheelFunction = Gigasoft.ProEssentials.Enums.MouseWheelFunction.ZoomVert;
        peGraph.PeUserInterface.Scrollbar.ScrollingVertZoom = false;

        if (this.MultiLoggerGraph)
        {
          // The gap threshold is measured in points. For example, a longest sample rate of 60 s
          // with a delta X of 10 s gives 12, so lines are broken only across gaps larger than
          // that.
          peGraph.PePlot.Option.LineGapThreshold = myDoc.LongestSampleRate / myDoc.Graph.GetDeltaX() * 2;
        }

      }
      catch (Exception ee)
      {
        // Errors are shown and not rethrown, so every setting after the failing one is skipped.
        MessageBox.Show(this, "ApplyBasicGraphProperties :" + ee.Message);
      }
    }

    private void ApplyDocumentGraphProperties(bool refresh)
    /* the graph properties depend on the underlying document */
    {
      try
      {
        // Grid and annotations share a single front/back setting.
        peGraph.PeGrid.InFront = peGraph.PeAnnotation.InFront = myDoc.Graph.GridInFront;
        peGraph.PeGrid.Option.YAxisOnRight = myDoc.Graph.YAxisOnRight;

        peGraph.PeAnnotation.Graph.Show = !myDoc.Graph.HideComments;

        // Hiding comments also turns off the annotation hot spots, so peGraph_PeGraphAnnotHotSpot
        // cannot start a drag.
        peGraph.PeUserInterface.HotSpot.GraphAnnotation = !myDoc.Graph.HideComments;
        peGraph.PeUserInterface.HotSpot.Data = !myDoc.Graph.HideComments;

        peGraph.PeColor.BitmapGradientMode = myDoc.Graph.BitmapGradientMode;
        peGraph.PeLegend.Show = myDoc.Graph.ShowLegend;
        peGraph.PePlot.MarkDataPoints = myDoc.Graph.MarkDataPoints;
        // These casts take the stored integers directly as chart enum values, so the document must
        // store them in the chart's numbering.
        peGraph.PeConfigure.BorderTypes = (Gigasoft.ProEssentials.Enums.TABorder)myDoc.Graph.BorderStyle;
        peGraph.PeGrid.Style = (Gigasoft.ProEssentials.Enums.GridStyle)myDoc.Graph.GridLineStyle;
        peGraph.PeGrid.LineControl = (Gigasoft.ProEssentials.Enums.GridLineControl)myDoc.Graph.GridLineControl;
        peGraph.PePlot.DataShadows = (Gigasoft.ProEssentials.Enums.DataShadows)myDoc.Graph.DataShadows;
        peGraph.PeColor.QuickStyle = (Gigasoft.ProEssentials.Enums.QuickStyle)myDoc.Graph.QuickStyle;
        peGraph.PeUserInterface.Allow.Zooming = (Gigasoft.ProEssentials.Enums.AllowZooming)myDoc.Graph.ZoomStyle;
        peGraph.PeLegend.Location = (Gigasoft.ProEssentials.Enums.LegendLocation)myDoc.Graph.LegendLocation;
        peGraph.PeColor.GraphBackground = myDoc.Graph.ColorGraphBackground;
        peGraph.PeColor.GraphForeground = myDoc.Graph.ColorGraphForeground;
        peGraph.PeColor.Text = myDoc.Graph.ColorDeskForeground;
        peGraph.PeColor.Desk = myDoc.Graph.ColorDeskBackground;
        peGraph.PeColor.Shadow = myDoc.Graph.ColorGraphShadow;
        peGraph.PeColor.ViewingStyle = (Gigasoft.ProEssentials.Enums.ViewingStyle)myDoc.Graph.ViewingStyle;

        // One converter is reused for three fonts; each ConvertToProEssentials call overwrites its
        // properties, so they must be read before the next call.
        CFontConverter myFontConversion = new CFontConverter();
        myFontConversion.ConvertToProEssentials(myDoc.Graph.FontMainTitle, true);
        peGraph.PeFont.MainTitle.Font = myFontConversion.FontName;
        peGraph.PeFont.SizeTitleCntl = myFontConversion.FontSize;
        peGraph.PeFont.MainTitle.Bold = myFontConversion.FontBold;
        peGraph.PeFont.MainTitle.Italic = myFontConversion.FontItalic;
        peGraph.PeFont.MainTitle.Underline = myFontConversion.FontUnderline;
        peGraph.PeString.MainTitle = myDoc.Graph.MainTitle;
        myFontConversion.ConvertToProEssentials(myDoc.Graph.FontSubTitles, false);
        peGraph.PeFont.SubTitle.Font = myFontConversion.FontName;
        peGraph.PeFont.SizeMultiSubTitleCntl = myFontConversion.FontSize;
        peGraph.PeFont.SubTitle.Bold = myFontConversion.FontBold;
        peGraph.PeFont.SubTitle.Italic = myFontConversion.FontItalic;
        peGraph.PeFont.SubTitle.Underline = myFontConversion.FontUnderline;
        peGraph.PeString.MultiSubTitles[0] = "|" + myDoc.Graph.SubTitleTop + "|";  // Multilines subtitles text justification
        if (myDoc.Graph.SubTitleBottom.Length > 0)
        {
          // The bottom title is set only when text exists, so an earlier bottom title stays in
          // place when the text is empty.
          peGraph.PeString.MultiBottomTitles[0] = myDoc.Graph.SubTitleBottom + "||";
        }
        myFontConversion.ConvertToProEssentials(myDoc.Graph.FontLegendAxes, false);
        peGraph.PeFont.Label.Font = myFontConversion.FontName;
        peGraph.PeFont.SizeAxisLabelCntl = myFontConversion.FontSize;
        peGraph.PeFont.Label.Bold = myFontConversion.FontBold;
        peGraph.PeFont.Label.Italic = myFontConversion.FontItalic;
        peGraph.PeFont.Label.Underline = myFontConversion.FontUnderline;

        peGraph.PeUserInterface.Scrollbar.HorzScrollPos = myDoc.Graph.ZoomHorScrollPos;
        peGraph.PeUserInterface.Scrollbar.PointsToGraph = myDoc.Graph.ZoomPointsToGraph;
        peGraph.PePlot.Option.Clipping = true;

        // With refresh false the caller is expected to redraw; only a refresh syncs the menus and
        // sets DirtyFlag.
        if (refresh)
        {
          peGraph.Refresh();
          this.SynchronizeMenuToolbar(GraphForm.GraphMenuArea.ALL);
          DirtyFlag = true;
        }
      }
      catch (Exception ee)
      {
        MessageBox.Show(this, "ApplyDocumentGraphProperties: " + ee.Message);
      }
    }

    private void ApplyDynamicChanges()
    {
      // Bottom titles follow the subtitle size, and legend and grid numbers follow the axis label
      // size.
      peGraph.PeFont.SizeMultiBottomTitleCntl = peGraph.PeFont.SizeMultiSubTitleCntl;
      // Adjust line scale
      peGraph.PeFont.SizeLegendCntl = peGraph.PeFont.SizeAxisLabelCntl;
      peGraph.PeFont.SizeGridNumberCntl = peGraph.PeFont.SizeAxisLabelCntl;
      // The annotation text size is the axis label scale in percent, e.g. 0.85 becomes 85.2, which
      // rounds to 85.
      peGraph.PeAnnotation.Graph.TextSize = (int)Math.Round(peGraph.PeFont.SizeAxisLabelCntl * 100.0F + 0.2);
      peGraph.PeAnnotation.Line.TextSize = peGraph.PeAnnotation.Graph.TextSize;
    }

    private void ApplyDocumentLinesProperties()
    {
      try
      {
        int index1 = 0;
        int index2 = 0;
        int index3 = 0;
        // index3 counts only the shown channels, so the legend lists visible subsets contiguously
        // while hidden ones still get a label, colour, line type and symbol.
        peGraph.PeLegend.SubsetsToLegend.Clear(); // We re-create everything
        for (int i = 0; i < myDoc.Graph.GetNumberOfSubsets(); i++)
        {
          // If a subset cannot be mapped to a logger and channel, that subset keeps its previous
          // settings.
          if (myDoc.LocateSubSetInfo(i, ref index1, ref index2))
          {
            if (myDoc.Logger[index1].Channel[index2].Show)
            {
              peGraph.PeLegend.SubsetsToLegend[index3++] = i;
            }
            peGraph.PeString.SubsetLabels[i] = myDoc.Logger[index1].Channel[index2].ChannelDescription;
            peGraph.PeColor.SubsetColors[i] = myDoc.Logger[index1].Channel[index2].LineColor;
            peGraph.PeLegend.SubsetLineTypes[i] = (Gigasoft.ProEssentials.Enums.LineType)myDoc.Logger[index1].Channel[index2].LineStyle;
            peGraph.PeLegend.SubsetPointTypes[i] = (Gigasoft.ProEssentials.Enums.PointType)myDoc.Logger[index1].Channel[index2].LineSymbol;
          } // can not locate this channel
        }
      }
      catch (Exception ee)
      {
        MessageBox.Show(this, "ApplyDocumentLinesProperties: " + ee.Message);
      }
    }

    private TimeSpan GetBestTimeSpan(TimeSpan span)
    {
      bool bAutoSet = myDoc.Graph.XDivAuto;
      long[] aryMilliSec = { 1, 5, 10, 20, 50, 100, 200, 500, 1000, 1500, 2000, 5000, 10000, 20000, 30000, 60000, 120000, 180000, 240000, 300000, 360000, 420000, 480000, 540000, 600000 };
      long[] arySec = { 1, 5, 10, 30, 60, 120, 300, 600, 900, 1800, 2700, 3600, 5400, 7200, 14400, 21600, 32400, 43200, 86400, 172800, 432000, 864000, 2592000, 15552000, 31536000 };
      // The first estimate is the span divided by GridLinesX, which must be non-zero for the
      // division to work.
      TimeSpan LN = new TimeSpan(span.Ticks / (long)myDoc.Graph.GridLinesX);
      double dt = myDoc.Graph.GetDeltaX();
      // A delta X below one second selects the millisecond table.
      bool bMilliSeconds = (dt < 1) ? true : false;
      peGraph.PeAnnotation.Line.XAxisShow = true;
      peGraph.PeAnnotation.Line.BottomMargin = "AA"; // Dim in width of Old bottom margin
      // Side effect: any existing X-axis line annotations are cleared and the line-annotation X
      // axis is shown.
      peGraph.PeAnnotation.Line.XAxis.Clear();
      int i, j;
      long LnTicks, adjfactor;
      i = j = 0;
      LnTicks = adjfactor = 1;
      // Spacings of 600 s or more always use the seconds table, whatever the delta X.
      if (LN.TotalSeconds < 600)
      {
        if (bMilliSeconds)
        {
          if (bAutoSet)
          {
            // The multiplier j widens the search in manual mode: with j = 8 the loop stops at the
            // first entry whose eightfold value exceeds the estimate.
            j = 1;
          }
          else
          {
            j = 8;
          }
          for (i = 0; i < aryMilliSec.Length; i++)
          {
            if (LN.TotalMilliseconds < aryMilliSec[i] * j)
            {
              break;
            }
          }
          // After stepping back, i is the largest entry whose j-fold value does not exceed the
          // estimate; if the loop ran to the end, this is the last entry.
          if (i > 0)
            i--;
          if (bAutoSet)
          {
            // TimeSpan ticks are 100 ns, so one millisecond is 10,000 ticks.
            LN = new TimeSpan(aryMilliSec[i] * 10000);
            if (((span.TotalMilliseconds / LN.TotalMilliseconds) > (myDoc.Graph.GridLinesX + 1)) && (i < (aryMilliSec.Length - 1)))
              LN = new TimeSpan(aryMilliSec[i + 1] * 10000);
          }
          else
          {
            LnTicks = aryMilliSec[i];
            // Manual mode rounds the estimate to the nearest multiple of the chosen step, e.g. 37
            // ms with step 5 rounds to 35.
            if (((long)LN.TotalMilliseconds % LnTicks) > (LnTicks / 2f))
              adjfactor = LnTicks - (long)LN.TotalMilliseconds % LnTicks; // Round up
            else
              adjfactor = 0 - (long)LN.TotalMilliseconds % LnTicks; // Round down
            LN = new TimeSpan(((long)LN.TotalMilliseconds + adjfactor) * 10000);
          }
        }
        else // seconds
        {
          if (bAutoSet)
          {
            j = 1;
          }
          else
          {
            j = 8;
          }
          for (i = 0; i < arySec.Length; i++)
          {
            if (LN.TotalSeconds < arySec[i] * j)
            {
              break;
            }
          }
          if (i > 0)
            i--;
          if (bAutoSet)
          {
            // One second is 10,000,000 ticks.
            LN = new TimeSpan(arySec[i] * 10000000);
            if (((span.TotalSeconds / LN.TotalSeconds) > (myDoc.Graph.GridLinesX + 1)) && (i < (arySec.Length - 1)))
              LN = new TimeSpan(arySec[i + 1] * 10000000);
          }
          else
          {
            LnTicks = arySec[i];
            // For example, 380 s with step 30 has remainder 20, which is more than 15, so it
            // rounds up to 390; 370 s rounds down to 360.
            if (((long)LN.TotalSeconds % LnTicks) > (LnTicks / 2f))
              adjfactor = LnTicks - (long)LN.TotalSeconds % LnTicks; // Round up
            else
              adjfactor = 0 - (long)LN.TotalSeconds % LnTicks; // Round down
            LN = new TimeSpan(((long)LN.TotalSeconds + adjfactor) * 10000000);
          }
        }
      }
      else
      {
        if (bAutoSet)
        {
          j = 1;
        }
        else
        {
          j = 8;
        }
        for (i = 0; i < arySec.Length; i++)
        {
          if (LN.TotalSeconds < arySec[i] * j)
          {
            break;
          }
        }
        if (i > 0)
          i--;
        if (bAutoSet)
        {
          // Example: a 3600 s span with 10 grid lines gives 360 s. The first entry above that is
          // 600, so the step falls back to 300, but 3600/300 = 12 exceeds 11, so 600 s is
          // returned.
          LN = new TimeSpan(arySec[i] * 10000000);
          if (((span.TotalSeconds / LN.TotalSeconds) > (myDoc.Graph.GridLinesX + 1)) && (i < (arySec.Length - 1)))
            LN = new TimeSpan(arySec[i + 1] * 10000000);
        }
        else
        {
          LnTicks = arySec[i];
          if (((long)LN.TotalSeconds % LnTicks) > (LnTicks / 2f))
            adjfactor = LnTicks - (long)LN.TotalSeconds % LnTicks; // Round up
          else
            adjfactor = 0 - (long)LN.TotalSeconds % LnTicks; // Round down
          LN = new TimeSpan(((long)LN.TotalSeconds + adjfactor) * 10000000);
        }
      }
      // If rounding produced a zero spacing, half the span is used instead, so the result is never
      // zero for a non-zero span.
      if (LN.TotalSeconds == 0)
        LN = new TimeSpan((long)(span.TotalSeconds / 2 * 10000000));
      return LN;
    }
  }
}
