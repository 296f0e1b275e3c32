/*
 * Builds delimited text from the part of the graph shown in the current zoom, one timestamped row
 * per data point, in three column layouts. The first is a five-column layout filled by
 * ValidateColumnIR2 and preceded by a short device header. The second is a seven-column layout
 * whose columns are matched to channels by unit, type and channel number. The third has one column
 * per shown channel. Each builder reads the span to export from the ProEssentials scrollbar and
 * the document's zoom position. For multi-logger graphs it reads values from the chart's cells,
 * where float.MinValue marks a gap; otherwise it reads each channel's engineering data and
 * computes times from the logger start time. The general builder can run on a worker thread and
 * shares the clipboardStrReady, clipboardStrLoadDone and clipboardStrThreadCancel flags with its
 * caller, while the grid handlers at the end recolour the statistics grid.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;           // DialogResult

using C1.Win.C1FlexGrid;             // C1FlexGrid
using C1.Win.C1FlexGrid.Util;        // MergableLabel class
using C1.Win.C1Command;              // C1CommandMenu, C1ToolbarController

// ACR

using ACR.PRIVONO.TRPublic;              // modPublic


using ACR.PRIVONO.TRFileFrames;          // modConstants

using Gigasoft.ProEssentials; // Pego
using Gigasoft.ProEssentials.Enums;  // ExcelButtonState

using System.Diagnostics.Eventing.Reader;



namespace ACR.PRIVONO.Graph
{
    public partial class GraphForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the zoomed span as text in a five-column layout: three header lines, then one
        /// row per point with a "MM-dd-yy HH:mm:ss" time and five values joined by ColumnSeparator.
        /// Hidden columns and missing values are written as formatted zeros, so every row keeps the
        /// same number of separators. It returns an empty string when no column is shown or when
        /// any exception is caught.
        /// </summary>
        public string ZoomedDataToStringIR(char ColumnSeparator)
        {
            // s stays empty unless the whole text is built, so every error path returns "".
            string s = "";
            // temp receives the serial number of the first shown column's logger and is written
            // into the "Serial #" header line.
            string temp = "";
            bool serialNumberFound = false;
            // The firmware and battery texts are fixed here and copied into the header unchanged;
            // nothing in this method reads them from a logger.
            string firmwareVersion = "2.00";
            string backupBattery = "99%";

            try
            {
                // One slot per output column; ValidateColumnIR2 fills each slot's logger, channel
                // and show fields before any data is read.
                IRStruct[] IR = new IRStruct[5];

                // Create data stringBuilder
                StringBuilder dataStringBuilder = new StringBuilder();

                int horScrollbarPos;
                int pointsToGraph;
                // HorzScrollPos is 1-based and PointsToGraph is the number of points in view; the
                // two are combined below to get the count of points per screen.
                horScrollbarPos = peGraph.PeUserInterface.Scrollbar.HorzScrollPos;     // 1-based
                pointsToGraph = peGraph.PeUserInterface.Scrollbar.PointsToGraph;
                // A PointsToGraph of zero is treated as "all points in view", so the total point
                // count of the chart is used instead.
                if (pointsToGraph == 0)
                    pointsToGraph = peGraph.PeData.Points;
                // Worked example: with HorzScrollPos 11 and PointsToGraph 100, pointsToGraph
                // becomes 110, then horScrollbarPos 10 and pointsToGraph 109, giving
                // pointsPerScreen = 109 - 10 + 1 = 100, the same as PointsToGraph.
                pointsToGraph += horScrollbarPos - 1;
                horScrollbarPos -= 1;
                pointsToGraph -= 1;
                // Added one for the last point
                int pointsPerScreen = pointsToGraph - horScrollbarPos + 1;    // 1-based

                // deltaX is passed to AddSeconds below, so it is the spacing between points in
                // seconds; only the single-logger branch uses it.
                double deltaX = myDoc.Graph.GetDeltaX();
                // The first exported point comes from the document's stored zoom position,
                // converted from 1-based to 0-based, not from the scrollbar value read above.
                int startPosition = myDoc.Graph.ZoomHorScrollPos - 1;
                // This is only an initial value; both branches overwrite pointTime before it is
                // written to a row.
                DateTime pointTime = DateTime.UtcNow;
                int numberOfLoggers = 0;
                int subsetNumber = 0;
                // Written, with the column's format, for hidden columns and for shown columns that
                // have no value at a point.
                double zeroValue = 0.0;

                // Each column is configured in order 0 to 4, and the header serial number comes
                // from the lowest-numbered shown column.
                for (int i = 0; i < IR.Length; i++)
                {
                    IR[i] = new IRStruct();
                    // The array is passed whole with the column index; whether the column is
                    // counted depends on the show flag left by this call.
                    ValidateColumnIR2(ref IR, i);

                    if (IR[i].show == true)
                    {
                        // "F2" prints two decimals, so a value of 3.14159 is written as "3.14".
                        IR[i].format = "F" + 2;
                        numberOfLoggers++;

                        // serialNumberFound makes only the first shown column set the header
                        // serial number; later shown columns are counted but do not change it.
                        if (!serialNumberFound)
                        {
                            serialNumberFound = true;
                            temp = myDoc.Logger[IR[i].logger].SerialNumber.ToString();
                        }
                    }
                    else
                    {
                        // Hidden columns get the same "F2" format so their zero placeholder prints
                        // as "0.00", matching the shown columns.
                        IR[i].format = "F" + 2;
                    }

                } // End of 'for(i)'

                // Check valid channel found
                if (numberOfLoggers == 0)
                {
                    // numberOfLoggers counts shown columns; with none shown the user gets an error
                    // and the method returns before reading any data.
                    MessageBox.Show(this, "no visible/valid channel found", "Error");
                    return "";
                }

                int j = 0;
                // Multi-logger graphs read values and times from the chart itself, because the
                // points of several loggers are aligned there, including gaps.
                if (MultiLoggerGraph)
                {
                    // The loop stops at the end of the view or at the end of the data, whichever
                    // comes first: with startPosition 10, pointsPerScreen 100 and PointsX 50,
                    // points 10 to 49 are exported, 40 rows.
                    int countLimit = Math.Min(startPosition + pointsPerScreen, myDoc.Graph.PointsX);

                    // Capacity is a size estimate of about 20 characters per cell, including the
                    // time column; with 4 subsets and 100 points that is 20 * 5 * 100 = 10000
                    // characters.
                    dataStringBuilder.Capacity = 20 * (myDoc.Graph.GetNumberOfSubsets() + 1) * pointsPerScreen;

                    // One value per output column, refilled for every point.
                    float[] lineBufferSet = new float[IR.Length];

                    // Three header lines, each ended with CRLF, come before the data rows.
                    dataStringBuilder.Append("Serial #: " + temp);
                    dataStringBuilder.Append("\r\n");

                    dataStringBuilder.Append("Firmware Ver: " + firmwareVersion);
                    dataStringBuilder.Append("\r\n");

                    dataStringBuilder.Append("Backup Battery: ~ " + backupBattery);
                    dataStringBuilder.Append("\r\n");

                    // Build data StringBuilder for all data values
                    while (startPosition < countLimit)
                    {
                        // 全設成無資料點
                        for (int k = 0; k < lineBufferSet.Length; k++)
                        {
                            // float.MinValue marks "no value" for this point; cells that are not
                            // read or that hold a gap keep it.
                            lineBufferSet[k] = float.MinValue;
                        }

                        

                        // Retrieve data value from all plotters
                        for (int l = 0; l < IR.Length; l++)
                        {
                            // isFirstPoint is declared inside the column loop, so it starts as
                            // true for each column.
                            bool isFirstPoint = true;

                            // Show status
                            if (IR[l].show == true)
                            {
                                // The channel's own subset number selects the chart row, and the
                                // cell at (subset, point) is read straight into the column's slot
                                // in the buffer.
                                subsetNumber = myDoc.Logger[IR[l].logger].Channel[IR[l].channel].GetSubsetNumber();
                                Api.PEvgetcellEx(peGraph.PeSpecial.HObject, 2140, subsetNumber, startPosition, ref lineBufferSet[l]);

                                // A gap leaves float.MinValue in the slot, so only real values go
                                // on to set the row time.
                                if (lineBufferSet[l] != float.MinValue)
                                {
                                    if (isFirstPoint != false)
                                    {
                                        // The row time comes from AdjustXPointToGaps for this
                                        // point index and is then turned into local time for
                                        // printing.
                                        AdjustXPointToGaps(startPosition, ref pointTime);
                                        pointTime = pointTime.ToLocalTime();
                                        isFirstPoint = false;
                                    }
                                }

                            }

                        } // End of 'for(l)'

                        //    檢查無資料點
                        bool noData = true;
                        // A row is written only if at least one column has a value; hidden columns
                        // always hold float.MinValue here.
                        for (int k = 0; k < IR.Length; k++)
                        {
                            if (lineBufferSet[k] != float.MinValue)
                            {
                                noData = false;
                                break;
                            }
                        }
                        
                        // The index can move on before the row is appended, because the row is
                        // built only from lineBufferSet and pointTime, which are already filled.
                        startPosition++;     // add at the end



                        // Append new data string
                        if (noData == false)
                        {
                            // The time is written first, and each value after it is preceded by
                            // the separator.
                            dataStringBuilder.Append(pointTime.ToString("MM-dd-yy HH:mm:ss"));

                            // Display actual value in data grid
                            for (int k = 0; k < IR.Length; k++)
                            {
                                if (IR[k].show == true)
                                {
                                    // A shown column with no value at this point is written as
                                    // zero, not left empty.
                                    if (lineBufferSet[k] != float.MinValue)
                                        dataStringBuilder.Append(ColumnSeparator + lineBufferSet[k].ToString(IR[k].format));
                                    else
                                        dataStringBuilder.Append(ColumnSeparator + zeroValue.ToString(IR[k].format));
                                }
                                else
                                {
                                    // 2016-11-27, add zero for invisible channel due to missing Double Quote in .csv
                                    // 會缺', ,'
                                    dataStringBuilder.Append(ColumnSeparator + zeroValue.ToString(IR[k].format));
                                }

                            }
                            // Each row ends with CRLF, the same as the header lines.
                            dataStringBuilder.Append("\r\n");
                        } // noData == false

                    } // End of 'while'

                }
                else
                {
                    // Single-logger graphs read each channel's stored engineering data, and every
                    // point in the range becomes a row.
                    int countLimit = Math.Min(startPosition + pointsPerScreen, myDoc.Graph.PointsX);

                    // The estimate uses the five columns plus the time column, so with 100 points
                    // it is 20 * 6 * 100 = 12000 characters.
                    dataStringBuilder.Capacity = 20 * (IR.Length + 1) * pointsPerScreen;

                    dataStringBuilder.Append("Serial #: " + temp);
                    dataStringBuilder.Append("\r\n");

                    dataStringBuilder.Append("Firmware Ver: " + firmwareVersion);
                    dataStringBuilder.Append("\r\n");

                    dataStringBuilder.Append("Backup Battery: ~ " + backupBattery);
                    dataStringBuilder.Append("\r\n");


                    // Build data StringBuilder for all data values
                    while (startPosition < countLimit)
                    {
                        // Get point time
                        DateTime point = myDoc.Logger[IR[0].logger].GetStartTime();

                        // Times are evenly spaced from the logger start: with deltaX 60 and
                        // startPosition 10, the point lies 600 seconds after the start time of the
                        // first column's logger.
                        point = point.AddSeconds(deltaX * startPosition);
                        pointTime = point.ToLocalTime();

                        dataStringBuilder.Append(pointTime.ToString("MM-dd-yy HH:mm:ss"));

                        float data;
                        // Display actual value in data grid
                        for (j = 0; j < IR.Length; j++)
                        {
                            if (IR[j].show == true)
                            {
                                // Values are read by point index with no gap check, so every point
                                // in the range produces a value for each shown column.
                                data = (float)myDoc.Logger[IR[j].logger].Channel[IR[j].channel].engDataSet[startPosition];
                                dataStringBuilder.Append(ColumnSeparator + data.ToString(IR[j].format));
                            }
                            else
                            {
                                // 2016-11-27, add zero for invisible channel due to missing Double Quote in .csv
                                // 會缺', ,'
                                dataStringBuilder.Append(ColumnSeparator + zeroValue.ToString(IR[j].format));
                            }
                        }

                        // Append new data string

                        dataStringBuilder.Append("\r\n");

                        startPosition++;
                    }
                } // End of 'else of MultiLoggerGraph)' 

                // The text is taken only after every row has been appended; an exception before
                // this leaves s empty.
                s = dataStringBuilder.ToString();
            }
            catch (Exception ex)
            {
                // clipboardStrLoadDone is set even here so that a caller waiting on the flag sees
                // the build as finished; the error is reported through the shared preferences
                // prompt, and "" is returned.
                clipboardStrLoadDone = true;
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ID_FORMLIST,
                    true, false);
                s = "";
            }

            return s;
        }

        /// <summary>
        /// Finds the single shown channel that matches column col of the seven-column layout and
        /// stores its logger and channel indices in IR. It returns false after showing a message if
        /// a subset cannot be located or if two channels match the same column. It returns true
        /// with IR.show false when nothing matches, and returns false with no message for a col
        /// outside 0 to 6.
        /// </summary>
        bool ValidateColumnIRSearay(ref IRStruct IR, int col)
        {
            int logger = 0;
            int channel = 0;
            bool channelFound = false;

            // The seven cases run the same scan and differ only in the unit, type and
            // channel-number tests.
            switch (col)
            {

                case 0:
                    {
                        // Every subset of the graph is checked, not just up to the first match, so
                        // that a second match can be found and rejected.
                        for (int i = 0; i < myDoc.Graph.GetNumberOfSubsets(); i++)
                        {
                            // LocateSubSetInfo turns a subset index into logger and channel
                            // indices; if it fails for any subset, the whole column check fails.
                            if (myDoc.LocateSubSetInfo(i, ref logger, ref channel))
                            {
                                // Column 0 accepts channel number 0 with unit 12 and type 1 or 51,
                                // and only if the channel is shown.
                                if (myDoc.Logger[logger].Channel[channel].UnitNumber == 12
                                    && myDoc.Logger[logger].Channel[channel].Show
                                    && myDoc.Logger[logger].Channel[channel].ChannelNumber == 0
                                    && (myDoc.Logger[logger].Channel[channel].ChannelType == 1
                                        || myDoc.Logger[logger].Channel[channel].ChannelType == 51))
                                {
                                    // A second match means the column would be ambiguous, so the
                                    // check stops with an error instead of choosing one.
                                    if (channelFound)
                                    {
                                        MessageBox.Show(this, "Duplicated channels", "Error");
                                        return false;
                                    }

                                    channelFound = true;
                                    IR.logger = logger;
                                    IR.channel = channel;
                                    IR.show = true;

                                }
                            }
                            else
                            {
                                MessageBox.Show(this, "Invalid graph", "Error");
                                return false;
                            }
                        }

                        // No match is not an error; the column is simply hidden and the check
                        // still succeeds.
                        if (!channelFound)
                            IR.show = false;
                        break;
                    }

                // Column 1 accepts only unit 10, type 50 and channel number 1.
                case 1:
                    {
                        for (int i = 0; i < myDoc.Graph.GetNumberOfSubsets(); i++)
                        {
                            if (myDoc.LocateSubSetInfo(i, ref logger, ref channel))
                            {
                                if (myDoc.Logger[logger].Channel[channel].UnitNumber == 10
                                    && myDoc.Logger[logger].Channel[channel].ChannelType == 50
                                    && myDoc.Logger[logger].Channel[channel].Show
                                    && myDoc.Logger[logger].Channel[channel].ChannelNumber == 1)
                                {
                                    if (channelFound)
                                    {
                                        MessageBox.Show(this, "Duplicated channels", "Error");
                                        return false;
                                    }

                                    channelFound = true;
                                    IR.logger = logger;
                                    IR.channel = channel;
                                    IR.show = true;

                                }
                            }
                            else
                            {
                                MessageBox.Show(this, "Invalid graph", "Error");
                                return false;
                            }
                        }

                        if (!channelFound)
                            IR.show = false;
                        break;
                    }

                // Column 2 accepts only unit 3, type 23 and channel number 2.
                case 2:
                    {
                        for (int i = 0; i < myDoc.Graph.GetNumberOfSubsets(); i++)
                        {
                            if (myDoc.LocateSubSetInfo(i, ref logger, ref channel))
                            {
                                if (myDoc.Logger[logger].Channel[channel].UnitNumber == 3 &&
                                    myDoc.Logger[logger].Channel[channel].ChannelType == 23 &&
                                    myDoc.Logger[logger].Channel[channel].Show &&
                                    myDoc.Logger[logger].Channel[channel].ChannelNumber == 2)
                                {
                                    if (channelFound)
                                    {
                                        MessageBox.Show(this, "Duplicated channels", "Error");
                                        return false;
                                    }

                                    channelFound = true;
                                    IR.logger = logger;
                                    IR.channel = channel;
                                    IR.show = true;

                                }
                            }
                            else
                            {
                                MessageBox.Show(this, "Invalid graph", "Error");
                                return false;
                            }
                        }

                        if (!channelFound)
                            IR.show = false;
                        break;
                    }
                // Column 3 accepts unit 2, type 1003 and channel number 3.
                case 3:
                    {
                        for (int i = 0; i < myDoc.Graph.GetNumberOfSubsets(); i++)
                        {
                            if (myDoc.LocateSubSetInfo(i, ref logger, ref channel))
                            {
                                if (myDoc.Logger[logger].Channel[channel].UnitNumber == 2
                                    && myDoc.Logger[logger].Channel[channel].ChannelType == 1003
                                    && myDoc.Logger[logger].Channel[channel].Show
                                    && myDoc.Logger[logger].Channel[channel].ChannelNumber == 3)
                                {
                                    if (channelFound)
                                    {
                                        MessageBox.Show(this, "Duplicated channels", "Error");
                                        return false;
                                    }

                                    channelFound = true;
                                    IR.logger = logger;
                                    IR.channel = channel;
                                    IR.show = true;

                                }
                            }
                            else
                            {
                                MessageBox.Show(this, "Invalid graph", "Error");
                                return false;
                            }
                        }

                        if (!channelFound)
                            IR.show = false;
                        break;
                    }
                // Column 4 also uses channel number 3 but with unit 1 and type 1003 or 1005, so it
                // cannot match the same channel as column 3.
                case 4:
                    {
                        for (int i = 0; i < myDoc.Graph.GetNumberOfSubsets(); i++)
                        {
                            if (myDoc.LocateSubSetInfo(i, ref logger, ref channel))
                            {
                                if (myDoc.Logger[logger].Channel[channel].UnitNumber == 1
                                    && (myDoc.Logger[logger].Channel[channel].ChannelType == 1003
                                        || myDoc.Logger[logger].Channel[channel].ChannelType == 1005)
                                    && myDoc.Logger[logger].Channel[channel].Show
                                    && myDoc.Logger[logger].Channel[channel].ChannelNumber == 3)
                                {
                                    if (channelFound)
                                    {
                                        MessageBox.Show(this, "Duplicated channels", "Error");
                                        return false;
                                    }

                                    channelFound = true;
                                    IR.logger = logger;
                                    IR.channel = channel;
                                    IR.show = true;
                                }
                            }
                            else
                            {
                                MessageBox.Show(this, "Invalid graph", "Error");
                                return false;
                            }
                        }

                        if (!channelFound)
                            IR.show = false;
                        break;
                    }

                // Column 5 accepts any channel number from 4 to 7 inclusive, so if two shown
                // channels with unit 4 and type 1006 or 1008 are both in that range, the duplicate
                // rule makes the check fail.
                case 5:
                    {
                        for (int i = 0; i < myDoc.Graph.GetNumberOfSubsets(); i++)
                        {
                            if (myDoc.LocateSubSetInfo( i, ref logger, ref channel ))
                            {
                                if( myDoc.Logger[logger].Channel[channel].UnitNumber == 4
                                  &&
                                  (    myDoc.Logger[logger].Channel[channel].ChannelType == 1008
                                    || myDoc.Logger[logger].Channel[channel].ChannelType == 1006
                                  )
                                  && myDoc.Logger[logger].Channel[channel].Show
                                  && ( myDoc.Logger[logger].Channel[channel].ChannelNumber >= 4
                                       && myDoc.Logger[logger].Channel[channel].ChannelNumber <= 7
                                  )
                                )
                                {
                                    if (channelFound)
                                    {
                                        MessageBox.Show( this, "Duplicated channels", "Error" );
                                        return false;
                                    }

                                    channelFound = true;
                                    IR.logger = logger;
                                    IR.channel = channel;
                                    IR.show = true;

                                }
                            }
                            else
                            {
                                MessageBox.Show( this, "Invalid graph", "Error" );
                                return false;
                            }
                        }

                        if (!channelFound)
                            IR.show = false;
                        break;
                    }

                // Column 6 accepts unit 2 or 20 with type 1006 and channel numbers 4 to 7; the
                // loop variable is named j here, but the scan is the same.
                case 6:
                    {
                        for (int j = 0; j < myDoc.Graph.GetNumberOfSubsets(); j++)
                        {
                            if (myDoc.LocateSubSetInfo(j, ref logger, ref channel))
                            {
                                if ((myDoc.Logger[logger].Channel[channel].UnitNumber == 2
                                    || myDoc.Logger[logger].Channel[channel].UnitNumber == 20)
                                    && (myDoc.Logger[logger].Channel[channel].ChannelType == 1006
                                    && myDoc.Logger[logger].Channel[channel].Show
                                    && (myDoc.Logger[logger].Channel[channel].ChannelNumber >= 4
                                       && myDoc.Logger[logger].Channel[channel].ChannelNumber <= 7))
                                    )
                                {
                                    if (channelFound)
                                    {
                                        MessageBox.Show(this, "Duplicated channels", "Error");
                                        return false;
                                    }

                                    channelFound = true;
                                    IR.logger = logger;
                                    IR.channel = channel;
                                    IR.show = true;

                                }
                            }
                            else
                            {
                                MessageBox.Show(this, "Invalid graph", "Error");
                                return false;
                            }
                        }

                        if (!channelFound)
                            IR.show = false;
                        break;
                    }
                // Only columns 0 to 6 are defined; the caller passes exactly these seven indices.
                default:
                    return false;
            }


            // Reached for every defined column whose scan finished without a duplicate or a lookup
            // failure, whether or not a channel matched.
            return true;
        }

        /// <summary>
        /// Returns the zoomed span as text in the fixed seven-column layout: a row of logger serial
        /// numbers, a row of column names, then one row per point with a "yyyy-MM-dd HH:mm:ss"
        /// time. Unlike the five-column builder, hidden columns and missing values are left as
        /// empty cells, and column 0 is converted to Fahrenheit when its channel's SubUnitNumber is
        /// 1.
        /// </summary>
        public string ZoomedDataToStringIRSearay( char ColumnSeparator ) 
        {
            string s = "";
            
            try  
            {
                // Channelnumber for mapping ch
                //      0 =   IR - temperature °F  {i.e. unitnumber == 12 && channeltype == 1 | 51 && channelnumber == 0
                //      1 =   IR - pressure PSI    {i.e. unitnumber == 10 && channeltype = 50(ST3 PSI 4-20) && channelnumber == 1
                //      2 =   IR - valve open %    {i.e. unitnumber == 3 && channeltype == 23(420US valve) && channelnumber == 2
                //      3 =   IR - valve open V    {i.e. unitnumber == 2 && channeltype == 1003(VDC-CT5) && channelnumber == 3
                //      4 =   IR - current, A      {i.e. unitnumber == 1 && channeltype == 1003/1005 && channelnumber == 3
                //      5 =   Analog 3-7           {i.e. unitnumber == 4 && channeltype == 1008(ACR HWCM-15-5-DC) | 1006 (ACR HWCM-0-5-AC) && 4 <= channelnumber <= 7
                //      6 =   Analog 3-7           {i.e. unitnumber == 2 | 20 && channeltype == 1006 (ACR HWCM-0-20-AC) && 4 <= channelnumber <= 7
                //
                IRStruct[] IR = new IRStruct[7];

                // Create data stringBuilder
                StringBuilder dataStringBuilder = new StringBuilder();

                int horScrollbarPos;
                int pointsToGraph;
                // Same span arithmetic as the other builders: pointsPerScreen ends up equal to
                // PointsToGraph, or to the total point count when PointsToGraph is zero.
                horScrollbarPos = peGraph.PeUserInterface.Scrollbar.HorzScrollPos;     // 1-based
                pointsToGraph = peGraph.PeUserInterface.Scrollbar.PointsToGraph;
                if (pointsToGraph == 0)
                    pointsToGraph = peGraph.PeData.Points;
                pointsToGraph += horScrollbarPos - 1;
                horScrollbarPos -= 1;
                pointsToGraph -= 1;
                // Added one for the last point
                int pointsPerScreen = pointsToGraph - horScrollbarPos + 1;    // 1-based

                double deltaX = myDoc.Graph.GetDeltaX();
                // The export starts at the document's zoom position, converted from 1-based to
                // 0-based.
                int startPosition = myDoc.Graph.ZoomHorScrollPos - 1;
                DateTime pointTime = DateTime.UtcNow;
                int loggerIndex = 0;
                int subsetNumber = 0;
                int visible = 0;
                int showChannel = 0;

                // Each of the seven slots is validated in order; the first failure ends the export
                // with "", and the validator has already shown the message.
                for (int i = 0; i < IR.Length; i++)
                {
                    IR[i] = new IRStruct();
                    if (! ValidateColumnIRSearay(ref IR[i], i) )
                        return "";

                    if (IR[i].show == true)
                    {
                        // The format comes from the precision of the channel's graph axis: an
                        // AxisPrecision of 1 gives "F1", so 72.46 is written as "72.5".
                        IR[i].format = "F" + myDoc.Graph.GraphAxis[myDoc.Logger[IR[i].logger].Channel[IR[i].channel].GetAxisNumber()].AxisPrecision.ToString();
                        visible++;
                    }
                }

                // Check channel is more than spreay channel
                for (int i = 0; i < myDoc.Graph.GetNumberOfSubsets(); i++)
                {
                    // Counts every shown subset of the graph; loggerIndex and subsetNumber are
                    // used here only as scratch outputs of LocateSubSetInfo.
                    if( myDoc.LocateSubSetInfo( i, ref loggerIndex, ref subsetNumber )
                        &&
                        myDoc.Logger[loggerIndex].Channel[subsetNumber].Show
                    )
                        ++showChannel;
                    
                }
                // The export is refused when more columns are matched than there are shown
                // subsets.
                if( visible > showChannel )
                {
                    MessageBox.Show( this, "showing channels in csv file should not more than available active channels", "Error" );
                    return "";
                }
                // With no matched column there is nothing to export, so the user gets an error and
                // "" is returned.
                if( visible == 0 )
                {
                    MessageBox.Show( this, "no visible/valid channel found", "Error" );
                    return "";
                }

                int countLimit;
                float[] lineBufferSet;
                int j;

                // Multi-logger graphs read values and times from the chart cells; the
                // single-logger branch reads stored data instead.
                if ( MultiLoggerGraph )
                {
                    countLimit = Math.Min( startPosition + pointsPerScreen, myDoc.Graph.PointsX );

                    // This estimate uses the number of graph subsets, not the seven columns, as
                    // the column count.
                    dataStringBuilder.Capacity = 20 * ( myDoc.Graph.GetNumberOfSubsets() + 1 ) * pointsPerScreen;

                    // One value per fixed column, refilled for every point.
                    lineBufferSet = new float[IR.Length];

                    // set channel number
                    dataStringBuilder.Append( "Logger SN" );
                    // The serial-number row has one cell per column; hidden columns still get a
                    // separator so the serials line up under the names below.
                    for( int i = 0; i < IR.Length; i++ )
                    {
                        if( IR[ i ].show )
                        {
                            dataStringBuilder.Append( ColumnSeparator + myDoc.Logger[ IR[ i ].logger ].SerialNumber.ToString() );
                        }
                        else
                            dataStringBuilder.Append( ColumnSeparator );
                    }
                    dataStringBuilder.Append( "\r\n" );
                    // set channel NAME
                    dataStringBuilder.Append( "Time" );
                    // The seven names are in the same order as columns 0 to 6 checked by
                    // ValidateColumnIRSearay.
                    dataStringBuilder.Append( ColumnSeparator + "Temp(°F)" );
                    dataStringBuilder.Append( ColumnSeparator + "Pressure(PSI)" );
                    dataStringBuilder.Append( ColumnSeparator + "Valve(%)" );
                    dataStringBuilder.Append( ColumnSeparator + "Valve(Vdc)" );
                    dataStringBuilder.Append( ColumnSeparator + "Current(A)" );
                    dataStringBuilder.Append( ColumnSeparator + "Amps" );
                    dataStringBuilder.Append( ColumnSeparator + "KW" );
                    dataStringBuilder.Append("\r\n");

                    // Build data StringBuilder for all data values
                    while (startPosition < countLimit)
                    {
                        // 全設成無資料點
                        for (int k = 0; k < lineBufferSet.Length; k++)
                        {
                            // float.MinValue marks "no value"; hidden columns keep it for the
                            // whole row.
                            lineBufferSet[k] = float.MinValue;
                        }

                        // Retrieve data value from all plotters
                        for (int l = 0; l < IR.Length; l++)
                        {
                            bool isFirstPoint = true;

                            // Show status
                            if (IR[l].show == true)
                            {
                                subsetNumber = myDoc.Logger[IR[l].logger].Channel[IR[l].channel].GetSubsetNumber();
                                // The cell at (channel subset, point) is read into the column's
                                // slot; a gap leaves float.MinValue there.
                                Api.PEvgetcellEx(peGraph.PeSpecial.HObject, 2140, subsetNumber, startPosition, ref lineBufferSet[l]);

                                if (lineBufferSet[l] != float.MinValue)
                                {
                                    if (isFirstPoint != false)
                                    {
                                        // The row time comes from the first value found, through
                                        // AdjustXPointToGaps, and is then turned into local time.
                                        AdjustXPointToGaps(startPosition, ref pointTime);
                                        pointTime = pointTime.ToLocalTime();
                                        isFirstPoint = false;
                                    }

                                    // Only the temperature column is converted, and only when its
                                    // channel's SubUnitNumber is 1, so that the value matches the
                                    // "Temp(°F)" heading; for example 25 becomes 9/5 * 25 + 32 =
                                    // 77.
                                    if (l == 0
                                        && !isFirstPoint
                                        && myDoc.Logger[IR[l].logger].Channel[IR[l].channel].SubUnitNumber == 1)
                                    {
                                        lineBufferSet[l] = (9.0f / 5.0f) * lineBufferSet[l] + 32.0f;
                                    }
                                }

                            }

                        } // End of 'for(l)'

                        //    檢查無資料點
                        bool noData = true;
                        // A row is written only if at least one column holds a value.
                        for (int k = 0; k < IR.Length; k++)
                        {
                            if (lineBufferSet[k] != float.MinValue)
                            {
                                noData = false;
                                break;
                            }
                        }
                        
                        // The index can advance here because the row is built only from the buffer
                        // and pointTime.
                        startPosition++;     // add at the end



                        // Append new data string
                        if (noData == false)
                        {
                            // The full four-digit year is written here, unlike the two-digit year
                            // in the five-column builder.
                            dataStringBuilder.Append( pointTime.ToString( "yyyy-MM-dd HH:mm:ss" ) );

                            // Display actual value in data grid
                            for( int k = 0; k < IR.Length; k++ )
                            {
                                if( IR[ k ].show == true )
                                {
                                    // A shown column with no value is written as an empty cell,
                                    // not as zero.
                                    if( lineBufferSet[ k ] != float.MinValue )
                                        dataStringBuilder.Append( ColumnSeparator + lineBufferSet[ k ].ToString( IR[ k ].format ) );
                                    else
                                        dataStringBuilder.Append( ColumnSeparator );
                                }
                                else
                                {
                                    dataStringBuilder.Append( ColumnSeparator );
                                }

                            }
                            dataStringBuilder.Append("\r\n");
                        } // noData == false

                    } // End of 'while'

                }
                else
                {
                    // Single-logger graphs write every point in the range, with times computed
                    // from the logger start time.
                    countLimit = Math.Min( startPosition + pointsPerScreen, myDoc.Graph.PointsX );

                    // Estimate for the seven columns plus the time column: with 100 points, 20 * 8
                    // * 100 = 16000 characters.
                    dataStringBuilder.Capacity = 20 * ( IR.Length + 1 ) * pointsPerScreen;

                    // Header rows are identical to those of the multi-logger branch.
                    dataStringBuilder.Append( "Logger SN" );
                    for( int i = 0; i < IR.Length; i++ )
                    {
                        if( IR[ i ].show )
                        { 
                            dataStringBuilder.Append( ColumnSeparator + myDoc.Logger[ IR[ i ].logger ].SerialNumber.ToString() );
                        }
                        else
                            dataStringBuilder.Append( ColumnSeparator );
                    }
                    dataStringBuilder.Append( "\r\n" );
                    // set channel NAME
                    dataStringBuilder.Append( "Time" );
                    dataStringBuilder.Append( ColumnSeparator + "Temp(°F)" );
                    dataStringBuilder.Append( ColumnSeparator + "Pressure(PSI)" );
                    dataStringBuilder.Append( ColumnSeparator + "Valve(%)" );
                    dataStringBuilder.Append( ColumnSeparator + "Valve(Vdc)" );
                    dataStringBuilder.Append( ColumnSeparator + "Current(A)" );
                    dataStringBuilder.Append( ColumnSeparator + "Amps" );
                    dataStringBuilder.Append( ColumnSeparator + "KW" );
                    dataStringBuilder.Append("\r\n");


                    // Build data StringBuilder for all data values
                    while (startPosition < countLimit)
                    {
                        // Get point time
                        DateTime point = myDoc.Logger[IR[0].logger].GetStartTime();

                        // Times are evenly spaced: the logger start time plus deltaX seconds for
                        // each point, so with deltaX 10 and index 30 the point lies 300 seconds
                        // after the start.
                        point = point.AddSeconds(deltaX * startPosition);
                        pointTime = point.ToLocalTime();

                        dataStringBuilder.Append( pointTime.ToString( "yyyy-MM-dd HH:mm:ss" ) );

                        float data;
                        // Display actual value in data grid
                        for (j = 0; j < IR.Length; j++)
                        {
                            if (IR[j].show == true)
                            {
                                // Read by point index from the channel's engineering data, with no
                                // gap marker, so every shown column gets a number.
                                data = (float)myDoc.Logger[IR[j].logger].Channel[IR[j].channel].engDataSet[startPosition];

                                // Convert Celsius to Fahrenheit for the temperature column
                                if (j == 0 
                                    && myDoc.Logger[ IR[ j ].logger ].Channel[ IR[ j ].channel ].SubUnitNumber == 1 )
                                {
                                    // Same conversion as in the multi-logger branch: 100 becomes
                                    // 212 and 0 becomes 32.
                                    data = 9f / 5.0f * data + 32.0f;
                                }

                                dataStringBuilder.Append( ColumnSeparator + data.ToString( IR[ j ].format ) );
                            }
                            else
                            {
                                dataStringBuilder.Append( ColumnSeparator );
                            }
                        }

                        // Append new data string

                        dataStringBuilder.Append("\r\n");

                        startPosition++;
                    }
                } // End of 'else of MultiLoggerGraph)' 


                // The result is taken only after all rows are built.
                s = dataStringBuilder.ToString();
            }
            catch (Exception ex)
            {
                // clipboardStrLoadDone is set so that a waiting caller sees the build as finished,
                // and the error is reported through the shared preferences prompt.
                clipboardStrLoadDone = true;
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ID_FORMLIST,
                    true, false);
                return "";
            }

            return s;
        }

        /// <summary>
        /// Returns the zoomed span as text with one column per shown channel, in the graph's subset
        /// order, each headed by its channel description and sub-unit symbol and printed with its
        /// axis precision. When RunningAsThread is true it reports progress through
        /// clipboardStrReady and clipboardStrLoadDone and checks clipboardStrThreadCancel while it
        /// works; a cancel returns "" with LoadDone true and Ready still false.
        /// </summary>
        public string ZoomedDataToString( char ColumnSeparator, bool RunningAsThread )
        {
            string s = "";
            
            try
            {
                // Both flags are cleared at the start so that a caller polling them does not see a
                // result left from an earlier run.
                if ( RunningAsThread )
                {
                    clipboardStrReady = false;       // clipboard string is not ready 
                    clipboardStrLoadDone = false;    // Clipboard string is constructed in string variable clipboardStr (can be from the thread)
                }

                // Create data stringBuilder
                StringBuilder dataStringBuilder = new StringBuilder();


                int horScrollbarPos;
                int pointsToGraph;
                // Span arithmetic as in the other builders; pointsPerScreen equals PointsToGraph,
                // or the total point count when PointsToGraph is zero.
                horScrollbarPos = peGraph.PeUserInterface.Scrollbar.HorzScrollPos;     // 1-based
                pointsToGraph = peGraph.PeUserInterface.Scrollbar.PointsToGraph;
                if (pointsToGraph == 0)
                    pointsToGraph = peGraph.PeData.Points;
                pointsToGraph += horScrollbarPos - 1;
                horScrollbarPos -= 1;
                pointsToGraph -= 1;
                // Added one for the last point
                int pointsPerScreen = pointsToGraph - horScrollbarPos + 1;    // 1-based

                double deltaX = myDoc.Graph.GetDeltaX();
                // The export starts at the document's zoom position, converted from 1-based to
                // 0-based.
                int startPosition = myDoc.Graph.ZoomHorScrollPos - 1;
                DateTime pointTime = DateTime.UtcNow;

                int loggerIndex;
                int subsetNumber;

                // 用在 MultiLoggerGraph
                if ( MultiLoggerGraph )
                {
                    loggerIndex = 0;
                    subsetNumber = 0;

                    int countLimit = Math.Min( startPosition + pointsPerScreen, myDoc.Graph.PointsX );


                    // Holds one myStrc for each shown subset, in subset order; the header and
                    // every data row walk this list, so the columns stay aligned.
                    ArrayList outList = new ArrayList();

                    int tempIndex = 0;
                    for ( int subsetCount = 0; subsetCount < myDoc.Graph.GetNumberOfSubsets(); subsetCount++ )
                    {
                        // The second output of LocateSubSetInfo is used as a channel index into
                        // Logger[loggerIndex].Channel.
                        if ( myDoc.LocateSubSetInfo( subsetCount, ref loggerIndex, ref subsetNumber )
                             && myDoc.Logger[ loggerIndex ].Channel[ subsetNumber ].Show )
                        {
                            // Precision comes from the channel's axis, for example AxisPrecision 2
                            // gives "F2".
                            string frmt = "F" + myDoc.Graph.GraphAxis[ myDoc.Logger[ loggerIndex ].Channel[ subsetNumber ].GetAxisNumber() ].AxisPrecision.ToString();

                            myStrc item = new myStrc();
                            item.lg = loggerIndex;
                            item.ch = subsetNumber;
                            item.frmt = frmt;
                            item.show = true;

                            // The heading is the channel description plus the axis sub-unit
                            // symbol, for example "Temp (°C)" when SubUnitParentheses is set and
                            // "Temp °C" when it is not.
                            item.description = myDoc.Logger[ loggerIndex ].Channel[ subsetNumber ].ChannelDescription;
                            if ( ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.SubUnitParentheses ) {
                                item.description += " (" + myDoc.Graph.GraphAxis[ myDoc.Logger[ loggerIndex ].Channel[ subsetNumber ].GetAxisNumber() ].AxisSubUnitSymbol + ")";
                            } else {
                                item.description += " " + myDoc.Graph.GraphAxis[ myDoc.Logger[ loggerIndex ].Channel[ subsetNumber ].GetAxisNumber() ].AxisSubUnitSymbol;
                            }

                            // tempIndex always equals the list count, so each Insert appends to
                            // the end.
                            outList.Insert( tempIndex++, item );
                        }
                    }


                    // Save each subset in array
                    float[] myDataSet = new float[ outList.Count ];
                    // About 20 characters per cell: with 3 shown channels and 100 points, 20 * 4 *
                    // 100 = 8000 characters.
                    dataStringBuilder.Capacity = 20 * ( outList.Count + 1 ) * pointsPerScreen;

                    // The time column heading is read from the resources for the current culture.
                    dataStringBuilder.Append( MyResource.GetString( "DataGridCol1", MyCI ) );  //  "Time" );

                    for ( int subsetCount = 0; subsetCount < outList.Count; subsetCount++ )
                    {
                        myStrc item = new myStrc();
                        item = (myStrc)outList[ subsetCount ];
                        dataStringBuilder.Append( ColumnSeparator + item.description );
                    }
                    dataStringBuilder.Append( "\r\n" );


                    // Build data StringBuilder for all data values
                    while ( startPosition < countLimit )
                    {
                        // Cancellation is checked once per row; LoadDone is set so the caller
                        // stops waiting, and the partial text is discarded.
                        if( RunningAsThread && clipboardStrThreadCancel )
                        {
                            clipboardStrLoadDone = true;
                            return "";
                        }

                        // isFirstPoint also tells whether the row has any value: it stays true
                        // only when every column is a gap at this point.
                        bool isFirstPoint = true;

                        for ( int l = 0; l < myDataSet.Length; l++ )
                        {
                            // Every slot starts as float.MinValue, the gap marker, so a column
                            // whose cell read leaves it unchanged is written as empty.
                            myDataSet[ l ] = float.MinValue;
                        }

                        // Retrieve actual data
                        for ( int subsetCount = 0; subsetCount < outList.Count; subsetCount++ )
                        {
                            myStrc item = new myStrc();
                            item = (myStrc)outList[ subsetCount ];

                            // subsetNumber is reused here to hold the channel's chart subset,
                            // which selects the cell to read for this point.
                            subsetNumber = myDoc.Logger[ item.lg ].Channel[ item.ch ].GetSubsetNumber();
                            Api.PEvgetcellEx(peGraph.PeSpecial.HObject, 2140, subsetNumber, startPosition, ref myDataSet[ subsetCount ]);

                            if ( myDataSet[ subsetCount ] != float.MinValue )
                            {
                                if ( isFirstPoint )
                                {
                                    // The first column with a value sets the row time through
                                    // AdjustXPointToGaps; later columns in the same row do not
                                    // change it.
                                    AdjustXPointToGaps(startPosition, ref pointTime );
                                    pointTime = pointTime.ToLocalTime();
                                    isFirstPoint = false;
                                }
                            }
                        }

                        // Points with no value in any column are left out of the output.
                        if ( ! isFirstPoint )
                        {
                            // The time text comes from the document's GetTimeStamp with a space
                            // between its parts.
                            dataStringBuilder.Append( myDoc.GetTimeStamp( pointTime, " " ) );

                            for ( int subsetCount = 0; subsetCount < outList.Count; subsetCount++ )
                            {
                                myStrc item = new myStrc();
                                item = (myStrc)outList[ subsetCount ];

                                // Display actual value in data grid
                                if ( myDataSet[ subsetCount ] != float.MinValue )
                                {
                                    // Each column uses the format stored for it in outList; a gap
                                    // becomes an empty cell.
                                    dataStringBuilder.Append( ColumnSeparator + myDataSet[ subsetCount ].ToString( item.frmt ) );
                                }
                                else
                                    dataStringBuilder.Append(ColumnSeparator);
                            }
                            dataStringBuilder.Append( "\r\n" );
                        } // isFirstPoint == false 

                        // The index advances whether or not a row was written.
                        startPosition++;     // add at the end
                    }


                } // End of - if( MultiLoggerGraph ) 
                else
                {
                    // Single-logger graphs write every point in the range from the stored
                    // engineering data.
                    loggerIndex = 0;
                    subsetNumber = 0;

                    int countLimit = Math.Min( startPosition + pointsPerScreen, myDoc.Graph.PointsX );


                    ArrayList outList = new ArrayList();

                    int tempIndex = 0;
                    for ( int subsetCount = 0; subsetCount < myDoc.Graph.GetNumberOfSubsets(); subsetCount++ )
                    {
                        if ( myDoc.LocateSubSetInfo( subsetCount, ref loggerIndex, ref subsetNumber )
                             && myDoc.Logger[ loggerIndex ].Channel[ subsetNumber ].Show )
                        {
                            // Column setup is the same as in the multi-logger branch: axis
                            // precision format and a description with the sub-unit symbol.
                            string frmt = "F" + myDoc.Graph.GraphAxis[ myDoc.Logger[ loggerIndex ].Channel[ subsetNumber ].GetAxisNumber() ].AxisPrecision.ToString();

                            myStrc item = new myStrc();
                            item.show = true;
                            item.lg = loggerIndex;
                            item.ch = subsetNumber;
                            item.frmt = frmt;
                            item.description = myDoc.Logger[ loggerIndex ].Channel[ subsetNumber ].ChannelDescription;
                            if ( ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.SubUnitParentheses ) {
                                item.description += " (" + myDoc.Graph.GraphAxis[ myDoc.Logger[ loggerIndex ].Channel[ subsetNumber ].GetAxisNumber() ].AxisSubUnitSymbol + ")";
                            } else {
                                item.description += " " + myDoc.Graph.GraphAxis[ myDoc.Logger[ loggerIndex ].Channel[ subsetNumber ].GetAxisNumber() ].AxisSubUnitSymbol;
                            }

                            outList.Insert( tempIndex++, item );
                        }
                    }

                    // About 20 characters per cell, counting the time column.
                    dataStringBuilder.Capacity = 20 * ( outList.Count + 1 ) * pointsPerScreen;

                    dataStringBuilder.Append( MyResource.GetString( "DataGridCol1", MyCI ) );  //  "Time" );

                    for ( int subsetCount = 0; subsetCount < outList.Count; subsetCount++ )
                    {
                        myStrc item = new myStrc();
                        item = (myStrc)outList[ subsetCount ];
                        dataStringBuilder.Append( ColumnSeparator + item.description );
                    }
                    dataStringBuilder.Append( "\r\n" );


                    // Build data StringBuilder for all data values
                    while ( startPosition < countLimit )
                    {
                        // Cancellation is checked at the start of every row.
                        if( RunningAsThread && clipboardStrThreadCancel )
                        {
                            clipboardStrLoadDone = true;
                            return "";
                        }


                        // Get point time
                        DateTime point = myDoc.Logger[ loggerIndex ].GetStartTime();

                        // The start time is taken from loggerIndex, which still holds the value
                        // from the last LocateSubSetInfo call in the column loop, plus deltaX
                        // seconds for each point, so index 5 with deltaX 2 is 10 seconds after the
                        // start.
                        point = point.AddSeconds(deltaX * startPosition);

                        pointTime = point.ToLocalTime();

                        dataStringBuilder.Append( myDoc.GetTimeStamp( pointTime, " " ) );


                        // 注意， 做好 both frmt precision & unit
                        for ( int subsetCount = 0; subsetCount < outList.Count; subsetCount++ )
                        {
                            // Cancellation is also checked before each column, so a long row can
                            // be stopped part-way.
                            if( RunningAsThread && clipboardStrThreadCancel )
                            {
                                clipboardStrLoadDone = true;
                                return "";
                            }

                            myStrc item = new myStrc();
                            item = (myStrc)(outList[ subsetCount ]);

                            // Values are read by point index with no gap marker, so each row has a
                            // number for every column.
                            float data = (float)(myDoc.Logger[ item.lg ].Channel[ item.ch ].engDataSet[ startPosition ]);
                            dataStringBuilder.Append( ColumnSeparator + data.ToString( item.frmt ) );
                        }

                        // Append new data string

                        dataStringBuilder.Append( "\r\n" );

                        startPosition++;
                    }

                } // End of 'MultiLoggerGraph == false

                // The text is complete at this point; only after this are the thread flags set.
                s = dataStringBuilder.ToString();

                // Ready is set before LoadDone so that a caller that waits on LoadDone and then
                // checks Ready sees the finished string.
                if ( RunningAsThread )
                {
                    clipboardStrReady = true;
                    clipboardStrLoadDone = true;
                }
            }
            catch (Exception ex)
            {
                // LoadDone is set even when not running as a thread, so a caller waiting on it is
                // released; Ready stays false and "" is returned.
                clipboardStrLoadDone = true;
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ID_FORMLIST,
                    true, false);
                return "";
            }

            return s;
        }

        #region C1 Grid event

        /// <summary>
        /// Repaints column 3 of the statistics grid, one cell per channel, to match the current
        /// viewing style: the line colour in single view, black in multiple view, and otherwise a
        /// white cell holding the name of the channel's symbol. The row walk assumes each logger
        /// block starts with four rows before its channel rows.
        /// </summary>
        void RefreshStatsGridColor()
        {
            int gridRow = 0;

            for ( int loggerCount = 0; loggerCount < myDoc.NumberOfLoggers; loggerCount++ )
            {
                // Skips the four rows that come before each logger's channels; with two loggers of
                // two channels each, the cells are in rows 4, 5, 10 and 11.
                gridRow += 4;
                for ( int chCount = 0; chCount < myDoc.Logger[ loggerCount ].NumberOfChannels; chCount++ )
                {
                    // Column 3 holds the channel's colour or symbol cell, and its text is cleared
                    // before the style is chosen.
                    CellRange crg = fgStats.GetCellRange(gridRow,3);
                    crg.Data = "";
                    // In single view the cell shows the channel's own line colour.
                    if ( myDoc.Graph.ViewingStyle == (int)modConstants.GraphView.ID_SINGLE )
                    {
                        crg.StyleNew.BackColor = myDoc.Logger[loggerCount].Channel[chCount].LineColor;
                    }
                    else if ( myDoc.Graph.ViewingStyle == (int)modConstants.GraphView.ID_MULTIPLE )
                    {
                        // In multiple view every channel cell is black.
                        crg.StyleNew.BackColor = Color.Black;
                    }
                    else // Symbols
                    {
                        // In any other viewing style the cell is white and shows a symbol name.
                        crg.StyleNew.BackColor = Color.White;
                        // The channel's LineSymbol number is cast to the ProEssentials PointType
                        // enum, and the enum name is used as a resource key to get the text shown
                        // in the cell.
                        crg.Data = MyResource.GetString(((Gigasoft.ProEssentials.Enums.PointType)myDoc.Logger[loggerCount].Channel[chCount].LineSymbol).ToString().Trim(), MyCI);
                    }

                    // Moves to the next channel's row within the logger block.
                    gridRow++;
                }
            }
        }


        /// <summary>
        /// When a statistics node row is collapsed, its text is hidden by painting it in its own
        /// background colour; when it is expanded, the text is painted black again.
        /// </summary>
        private void fgStats_AfterCollapse( object sender, RowColEventArgs e )
        {
            // The range runs from the default statistics column to the last column of the row that
            // raised the event.
            CellRange crg = fgStats.GetCellRange(e.Row, (int)STATCol.ID_COL_DEFAULT, e.Row, fgStats.Cols.Count-1);
            if (fgStats.Rows[e.Row].Node.Collapsed)
            {
                // Setting the text colour to the background colour hides the text without changing
                // the data.
                crg.StyleNew.ForeColor = crg.StyleNew.BackColor;
            }
            else
            {
                // Black is restored here, not any earlier text colour, so a row that had another
                // text colour becomes black after it is expanded.
                crg.StyleNew.ForeColor = Color.Black;
            }
        }



        private void fgData_BeforeScroll( object sender, RangeEventArgs e )
        {
        } 
        #endregion
    }
}
