/*
 * Lays out two C1FlexGrid controls, a line grid and an axes grid, and reads and writes line-grid
 * rows. PrepareGrids picks the line-grid layout from the mode flag: a flat three-column numbered
 * list when mode is false, or a sixteen-column tree of logger and channel rows when it is true. It
 * loads captions and widths from resources. The two GetRowFromLineGrid overloads read back a row,
 * either by position or by logger and channel. AddRowToLineGrid writes into the flat list and
 * grows it as needed. All of them look cells up by the column names set in PrepareGrids, so it has
 * to run before them.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Resources;
using C1.Win.C1FlexGrid;
using C1.Win.C1Command;

namespace ACR.PRIVONO.TRPublic.GraphSettingsControl
{
	public partial class GraphSettingsUC : System.Windows.Forms.UserControl
  {
    #region private methods
    private void PrepareGrids()
    {
      try
      {
        string[] sCaptions;
        // Flat list: one fixed header row and a fixed NUMBER column, with no rows for data yet.
        if (mode == false)
        {
          c1FlexGridLines.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.None;
          c1FlexGridLines.Rows.Count = 1;
          c1FlexGridLines.Rows.Fixed = 1;
          c1FlexGridLines.Cols.Count = 3;
          c1FlexGridLines.Cols.Fixed = 1;
          c1FlexGridLines.Cols[0].Name = "NUMBER";
          c1FlexGridLines.Cols[1].Name = "COLOR";
          c1FlexGridLines.Cols[2].Name = "LINE";
          // The resource string holds caption and width pairs split on '|', so "A|30|B|60"
          // captions columns 0 and 1 with widths 30 and 60. An odd count of parts or a width that
          // is not a number throws, and the throw falls to the catch below.
          sCaptions = Preferences.RM.GetString("lineGridColCaptions", Preferences.CI).Split('|');
          for (int i = 0, j = 0; i < sCaptions.Length; i += 2, j++)
          {
            c1FlexGridLines[0, j] = sCaptions[i];
            c1FlexGridLines.Cols[j].Width = Int32.Parse(sCaptions[i + 1]);
          }
          c1FlexGridLines.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
        }
        else
        {
          // Tree layout: nothing is fixed and cells may merge freely, so logger header rows can
          // span columns.
          c1FlexGridLines.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Free;
          c1FlexGridLines.Rows.Count = 1;
          c1FlexGridLines.Rows.Fixed = 0;
          c1FlexGridLines.Cols.Fixed = 0;
          c1FlexGridLines.Cols.Count = 16;
          c1FlexGridLines.ExtendLastCol = true;
          c1FlexGridLines.Rows.Fixed = c1FlexGridLines.Cols.Fixed = 0;
          c1FlexGridLines.Styles.Normal.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.None;
          c1FlexGridLines.Cols[0].Name = "CHANNEL";
          c1FlexGridLines.Cols[1].Name = "SHOW";
          c1FlexGridLines.Cols[2].Name = "DESCRIPTION";
          c1FlexGridLines.Cols[3].Name = "COLOR";
          c1FlexGridLines.Cols[4].Name = "LINE";
          // S0 to S3 are hidden columns set between the visible MID, HIGH and EXT values; LOGGER
          // and TYPE are hidden and are read back by the logger and channel lookup.
          c1FlexGridLines.Cols[5].Name = "S0";
          c1FlexGridLines.Cols[5].Visible = false;
          c1FlexGridLines.Cols[6].Name = "MID";
          c1FlexGridLines.Cols[7].Name = "S1";
          c1FlexGridLines.Cols[7].Visible = false;
          c1FlexGridLines.Cols[8].Name = "HIGH";
          c1FlexGridLines.Cols[9].Name = "S2";
          c1FlexGridLines.Cols[9].Visible = false;
          c1FlexGridLines.Cols[10].Name = "EXT";
          c1FlexGridLines.Cols[11].Name = "S3";
          c1FlexGridLines.Cols[11].Visible = false;
          c1FlexGridLines.Cols[12].Name = "LASTCOL";
          c1FlexGridLines.Cols[13].Name = "EQUATIONLIST";
          c1FlexGridLines.Cols[13].Visible = false;
          c1FlexGridLines.Cols[14].Name = "LOGGER";
          c1FlexGridLines.Cols[14].Visible = false;
          c1FlexGridLines.Cols[15].Name = "TYPE";
          c1FlexGridLines.Cols[15].Visible = false;
          // The tree is drawn in column 0, CHANNEL.
          c1FlexGridLines.Tree.Column = 0;
          c1FlexGridLines.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Simple | C1.Win.C1FlexGrid.TreeStyleFlags.Leaf;
        }
        // The axes grid gets the same layout in both modes, with one header row and a hidden
        // UNITNUMBER key column.
        c1FlexGridAxes.Cols.Count = 9;
        c1FlexGridAxes.Cols.Fixed = 1;
        c1FlexGridAxes.Rows.Count = 1;
        c1FlexGridAxes.Rows.Fixed = 1;
        c1FlexGridAxes.Cols[0].Name = "UNITNUMBER";
        c1FlexGridAxes.Cols[0].Visible = false;        
        c1FlexGridAxes.Cols[1].Name = "DESCRIPTION";
        c1FlexGridAxes.Cols[1].Visible = true;
        c1FlexGridAxes.Cols[1].AllowEditing = false;
        c1FlexGridAxes.Cols[2].Name = "SUBUNIT";
        c1FlexGridAxes.Cols[2].Visible = true;
        c1FlexGridAxes.Cols[3].Name = "PRECISION";
        c1FlexGridAxes.Cols[3].Visible = true;
        c1FlexGridAxes.Cols[4].Name = "STYLE";
        c1FlexGridAxes.Cols[4].Visible = true;
        c1FlexGridAxes.Cols[5].Name = "SCALE";
        c1FlexGridAxes.Cols[5].Visible = true;
        c1FlexGridAxes.Cols[6].Name = "MAX";
        c1FlexGridAxes.Cols[6].Visible = true;
        c1FlexGridAxes.Cols[7].Name = "MIN";
        c1FlexGridAxes.Cols[7].Visible = true;
        c1FlexGridAxes.Cols[8].Name = "SUBUNITSTRING";
        c1FlexGridAxes.Cols[8].Visible = false;
        // The resource pairs are applied from column 0 in order, so the widths cover hidden
        // columns too.
        sCaptions = Preferences.RM.GetString("axesGridColCaptions", Preferences.CI).Split('|');
        for (int i = 0, j = 0; i < sCaptions.Length; i += 2, j++)
        {
          c1FlexGridAxes[0, j] = sCaptions[i];
          c1FlexGridAxes.Cols[j].Width = Int32.Parse(sCaptions[i + 1]);
        }
      }
      catch (System.Exception ex)
      {
        // Errors are reported instead of thrown, so a failure here leaves the grids only partly
        // set up.
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
      }
    }
    #endregion private methods
		#region public methods    
    /// <summary>
    /// Flat-layout read: nRow counts data rows from zero. On false, glType and cLineColor keep the
    /// values passed in. positionLineGrid takes the row by reference, so the row read is whatever
    /// it leaves in nRow.
    /// </summary>
    public bool GetRowFromLineGrid(int nRow, ref GraphLineType glType, ref System.Drawing.Color cLineColor)
    {
      nRow++;		// skip over header row
      bool bRet = false;
      try
      {
        if (positionLineGrid(ref nRow))
        {
          bRet = true;
          // The color is taken from the flood fill drawn in the cell, not from the cell value.
          glType = (GraphLineType)c1FlexGridLines[nRow, "LINE"];
          cLineColor = getFloodCellColor(nRow, c1FlexGridLines.Cols["COLOR"].Index);
        }
      }//end try
      catch (System.Exception ex)
      {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
      }//end catch
      return bRet;
    }
    /// <summary>
    /// Tree-layout read: rows are told apart by the RowType in UserData, so every row must carry
    /// one for the casts to work. LoggerIndex counts LOGGERHEADER rows from zero. The search stops
    /// at the next header, so a channel is only found under its own logger. There is no try here,
    /// so parse and cast errors reach the caller.
    /// </summary>
    public bool GetRowFromLineGrid(int LoggerIndex, int Channel, ref GraphSettingsUC.LoggerLineGridBuffer GridLine)
    {
      bool bRet = false;
      bool bLoggerFound = false;
      int nCurrentLogger = 0;

      int nRow;
      for (nRow = 0; nRow < c1FlexGridLines.Rows.Count; nRow++)
      {
        if ((RowType)c1FlexGridLines.Rows[nRow].UserData == RowType.LOGGERHEADER)
        {
          // found the Logger we were looking for, record its place in the grid
          if (LoggerIndex == nCurrentLogger++)
          {
            bLoggerFound = true;
            break;
          }
        }// end if Logger header row
      }//end for each row

      if (bLoggerFound)
      {
        // increment past current Logger header row
        nRow++;

        // now loop through this Logger's rows
        for (; nRow < c1FlexGridLines.Rows.Count; nRow++)
        {
          // we ran into the next Logger, stop search
          if ((RowType)c1FlexGridLines.Rows[nRow].UserData == RowType.LOGGERHEADER)
            break;
          
          if ((RowType)c1FlexGridLines.Rows[nRow].UserData == RowType.CHANNELSWDATA &&
            Int32.Parse(c1FlexGridLines[nRow, "CHANNEL"].ToString()) == Channel)
          {
            bRet = true;

            GridLine.LoggerIndex = LoggerIndex;
            GridLine.LoggerNumber = Int64.Parse(c1FlexGridLines[nRow, "LOGGER"].ToString());
            GridLine.LoggerType = Int32.Parse(c1FlexGridLines[nRow, "TYPE"].ToString());
            GridLine.LoggerDescription = "";
            GridLine.ChannelNumber = Channel;
            GridLine.ChannelShow = (bool)c1FlexGridLines[nRow, "SHOW"];
            GridLine.ChannelDescription = c1FlexGridLines[nRow, "DESCRIPTION"].ToString();
            GridLine.ChannelColor = getFloodCellColor(nRow, c1FlexGridLines.Cols["COLOR"].Index);
            GridLine.ChannelLine = (GraphLineType)c1FlexGridLines[nRow, "LINE"];
            // The equation data sits two rows below the channel row. For example, a channel at row
            // 5 has its equation description and values read from row 7.
            nRow += 2;
            GridLine.ChannelEquationDesc = c1FlexGridLines[nRow, "DESCRIPTION"].ToString();
            // A logger of type 0 gets zeros and its equation cells are never read.
            if (GridLine.LoggerType == 0)
            {
              GridLine.ChannelLow = 0;
              GridLine.ChannelMid = 0;
              GridLine.ChannelHigh = 0;
              GridLine.ChannelExt = 0;
            }
            else
            {
              // The low value is kept in the LINE column of the equation row.
              GridLine.ChannelLow = (double)c1FlexGridLines.GetData(nRow, "LINE");
              GridLine.ChannelMid = (double)c1FlexGridLines.GetData(nRow, "MID");
              GridLine.ChannelHigh = (double)c1FlexGridLines.GetData(nRow, "HIGH");
              GridLine.ChannelExt = (double)c1FlexGridLines.GetData(nRow, "EXT");
            }
            break;
          }// end if right Logger and Channel row
        }//end for each row
      }//end if Logger found
      return bRet;
    }
    /// <summary>
    /// Flat-layout write: nRow counts data rows from zero. The method returns false in tree mode or
    /// for a rejected line type. It also returns true when an exception was caught and reported.
    /// </summary>
    public bool AddRowToLineGrid(int nRow, System.Drawing.Color cLineColor, GraphLineType glType)
    {
      try
      {
        if(mode)
        {        
          MessageBox.Show(Preferences.RM.GetString("msgBox1", Preferences.CI));
          return false;
        }
        // For example, with Rows.Count 1 there are 0 data rows. nRow 2 becomes 3, so three rows
        // are added and row 3 exists.
        int nHowManyRows = c1FlexGridLines.Rows.Count - 1;        // subtract one for header column names row
        // Only values 0 to 11 pass, and the two single-EEG types are refused.
        if ((int)glType < 0 || (int)glType > 11 ||	// 0-11 are the good values 
          glType == GraphLineType.T1EEG ||                        // but not individual eeg
          glType == GraphLineType.T2EEG)
        {
          MessageBox.Show(Preferences.RM.GetString("msgBox2", Preferences.CI));
          return false;
        }
        nRow++;		// increment over column description row

        if (nHowManyRows < nRow)
        {
          for (int i = 0; i < (nRow - nHowManyRows); i++)
          {
						c1FlexGridLines.AddItem("", c1FlexGridLines.Rows.Count);
          }
        }
        // NUMBER holds the grid row index, which is one more than the nRow passed in.
        c1FlexGridLines[nRow, "NUMBER"] = nRow;
        // The column settings are applied again on each call. The "..." combo list gives the cell
        // an ellipsis button for picking a color.
        c1FlexGridLines.Cols["COLOR"].DataType = cLineColor.GetType();
        c1FlexGridLines.Cols["COLOR"].AllowEditing = true;
        c1FlexGridLines.Cols["COLOR"].ComboList = "...";
				setFloodCellColor(nRow, c1FlexGridLines.Cols["COLOR"].Index, cLineColor);
        c1FlexGridLines.Cols["LINE"].DataType = glType.GetType();
        // The data map shows each GraphLineType value in the LINE cell as its mapped text.
        c1FlexGridLines.Cols["LINE"].DataMap = ldGraphLineTypes;
        c1FlexGridLines[nRow, "LINE"] = glType;

      }
      catch (System.Exception ex)
      {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
      }
      return true;
    }
    #endregion public methods		
  }
}
