/*
 * Saves a graph template read from a GraphSettingsUC into the preferences Access database, and
 * reads logger and equation data back from it; each database method creates, opens and closes its
 * own OleDbCommand connection. Saving walks four tables in turn: template, graph group, per-line
 * and per-axis. For each row it tries an UPDATE first and falls back to an INSERT when no row was
 * affected. Equation lookups either use the logger-and-probe overload of GetApplicableEquations
 * that fills an ArrayList or, for a probe value of zero, go through the logger's resolution, and
 * the string and dictionary overloads build on that list. Most methods catch failures and report
 * them through PromptErrorMsg instead of throwing, so callers see default or partial results.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Specialized;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRPublic.GraphSettingsControl;

namespace ACR.PRIVONO.TRPublic {
  public partial class Preferences {
    /// <summary>
    /// Works as an upsert keyed on TemplateNumber: the affected-row count from each UPDATE decides
    /// whether an INSERT follows, so saving the same number again overwrites rows instead of
    /// duplicating them. GUC is only read from here; the ref is never reassigned.
    /// </summary>
    public void SaveOrUpdateOlympiaTemplate(int TemplateNumber, string TemplateName, bool TemplateDefault, ref GraphSettingsUC GUC) {
      OleDbCommand Command = new OleDbCommand();

      // The connection is opened before the try, so a failure to open escapes to the caller
      // instead of reaching PromptErrorMsg, and the finally relies on Connection being set.
      Command.Connection = OpenConnection();
      try {
        // Turn off existing Default setting before making a new one
        if (TemplateDefault) {
          // Booleans concatenated into SQL become the words True and False. Clearing every default
          // first means a template flagged as default does not share the flag with an older one;
          // nothing changes here when TemplateDefault is false.
          Command.CommandText = "UPDATE TBL_TEM SET TEM_DEFAULT =" + false + " WHERE TEM_DEFAULT=" + true;
          Command.ExecuteNonQuery();
        }
        // Template table
        Command.CommandText = "UPDATE TBL_TEM SET TEM_NAME = ?, TEM_DEFAULT =" + TemplateDefault + " WHERE TEM_NUMBER=" + TemplateNumber;
        // The same Command object is reused for every statement, so leftover parameters would
        // otherwise be bound to the next text.
        Command.Parameters.Clear();
        // A null name is stored as an empty string; this value fills the single ? placeholder.
        Command.Parameters.AddWithValue("@TemplateName", TemplateName ?? "");

        if (Command.ExecuteNonQuery() == 0) {
          // Zero affected rows means no template row with this number exists yet.
          InsertTemplateTable(TemplateNumber, TemplateName, TemplateDefault);
        }
        // Group table
        int GridInFront;

        // The shadows flag is stored as a number, 3 when on and 0 when off, in GRP_DATASHADOWS,
        // while the separate GRP_GRIDINFRONT column takes GetGridInFront directly.
        if (GUC.GetDataShadows()) {
          GridInFront = 3;
        } else {
          // Base Grid
          GridInFront = 0;
        }

        Font GRP_MainTitleFont = GUC.GetFontMainTitle();
        Font GRP_SubTitleFont = GUC.GetFontSubTitle();
        Font GRP_LegendFont = GUC.GetFontLegendPointAxis();
        String GRP_LOGOFILE = GUC.GetLogoFilename();

        // An empty or null logo file name is stored as a single space, so this code never writes
        // null or an empty string to the column.
        if ((GRP_LOGOFILE == null) || (GRP_LOGOFILE == "")) {
          GRP_LOGOFILE = " ";
        }

        // Font sizes use the invariant culture so a size such as 10.5 is written with a dot; a
        // comma-decimal culture would write 10,5 and split the value across the comma-separated
        // SET list. Colors are written as their 32-bit ARGB integers.
        Command.CommandText = "UPDATE TBL_GRP SET " +
        "GRP_MARKDATAPOINTS = " + GUC.GetMarkDataPoints() +
        ", GRP_HIDECOMMENTS = " + GUC.GetHideComments() +
      ", GRP_HIDEYAXIS = " + GUC.GetHideYAxis() +
        ", GRP_DATASHADOWS = " + GridInFront +  // is also GridInFront
      ", GRP_GRIDINFRONT = " + GUC.GetGridInFront() +
        ", GRP_GRIDLINETYPE = " + (int)GUC.GetGridLineType() +
        ", GRP_GRIDLINESTYLE = " + (int)(GUC.GetGridLineStyle()) +
      ", GRP_GRIDLINESX = " + (ushort)GUC.GetXDivisions() +
      ", GRP_GRIDLINESY = " + (ushort)GUC.GetYDivisions() +
        ", GRP_VIEWINGSTYLE = " + (int)(GUC.GetViewingStyle()) +
        ", GRP_BORDERSTYLE = " + (int)(GUC.GetGraphBorderStyle()) +
        ", GRP_LEGENDSTYLE = " + (int)GUC.GetLegendStyle() +
        ", GRP_ZOOMINGSTYLE = " + (int)GUC.GetZoomStyle() +
      ", GRP_MAINTITLEFONTNAME = ?" +
        ", GRP_MAINTITLEFONTSIZE = " + GRP_MainTitleFont.Size.ToString(System.Globalization.CultureInfo.InvariantCulture) +
        ", GRP_MAINTITLEFONTBOLD = " + GRP_MainTitleFont.Bold +
        ", GRP_MAINTITLEFONTITALIC = " + GRP_MainTitleFont.Italic +
        ", GRP_MAINTITLEFONTUNDERLINE = " + GRP_MainTitleFont.Underline +
      ", GRP_SUBTITLEFONTNAME = ?" +
        ", GRP_SUBTITLEFONTSIZE = " + GRP_SubTitleFont.Size.ToString(System.Globalization.CultureInfo.InvariantCulture) +
        ", GRP_SUBTITLEFONTBOLD = " + GRP_SubTitleFont.Bold +
        ", GRP_SUBTITLEFONTITALIC = " + GRP_SubTitleFont.Italic +
        ", GRP_SUBTITLEFONTUNDERLINE = " + GRP_SubTitleFont.Underline +
      ", GRP_LEGENDAXISFONTNAME = ?" +
        ", GRP_LEGENDAXISFONTSIZE = " + GRP_LegendFont.Size.ToString(System.Globalization.CultureInfo.InvariantCulture) +
        ", GRP_LEGENDAXISFONTBOLD = " + GRP_LegendFont.Bold +
      ", GRP_LEGENDAXISFONTITALIC = " + GRP_LegendFont.Italic +
        ", GRP_LEGENDAXISFONTUNDERLINE = " + GRP_LegendFont.Underline +
      ", GRP_COLORGRAPHBACK = " + GUC.GetColorGraphBackground().ToArgb() +
        ", GRP_COLORDESKBACK = " + GUC.GetColorDesktopBackground().ToArgb() +
      ", GRP_COLORAXESGRIDLINE = " + GUC.GetColorGraphAxisGrid().ToArgb() +
      ", GRP_COLORGRAPHTEXT = " + GUC.GetColorGraphText().ToArgb() +
      ", GRP_COLORGRAPHSHADOW = " + GUC.GetColorGraphShadow().ToArgb() +
      ", GRP_COLORDTBACK  = " + GUC.GetColorDTBackground().ToArgb() +
        ", GRP_SHOWLOGO  = " + GUC.GetShowLogo() +
        ", GRP_LOGOFILE  = ?" +
      ", GRP_COLORDTFORE = " + GUC.GetColorDTForeground().ToArgb() +
        ", GRP_XDIVAUTO = " + GUC.GetXDivAuto() +
      " WHERE GRP_TEMPLATE=" + TemplateNumber;
        // OleDb binds ? placeholders by position and ignores the names, so these four additions
        // must stay in the order the placeholders appear in the text: main title font, subtitle
        // font, legend font, logo file.
        Command.Parameters.Clear();
        Command.Parameters.AddWithValue("@MainTitleFontName", GRP_MainTitleFont.Name);
        Command.Parameters.AddWithValue("@SubTitleFontName", GRP_SubTitleFont.Name);
        Command.Parameters.AddWithValue("@LegendAxisFontName", GRP_LegendFont.Name);
        Command.Parameters.AddWithValue("@LogoFile", GRP_LOGOFILE);

        // No group row exists for this template, so the same values are inserted in the listed
        // column order; a new template gets its group row on its first save.
        if (Command.ExecuteNonQuery() == 0) {
          //Insert insted 
          Command.CommandText = "INSERT INTO TBL_GRP " +
           "(GRP_TEMPLATE,GRP_BORDERSTYLE,GRP_VIEWINGSTYLE,GRP_LEGENDSTYLE,GRP_GRIDLINESTYLE,GRP_GRIDLINETYPE,GRP_GRIDLINESX,GRP_GRIDLINESY,GRP_GRIDINFRONT,GRP_DATASHADOWS,GRP_ZOOMINGSTYLE,GRP_HIDECOMMENTS,GRP_MARKDATAPOINTS,GRP_HIDEYAXIS,GRP_COLORGRAPHBACK,GRP_COLORDESKBACK,GRP_COLORGRAPHTEXT,GRP_COLORAXESGRIDLINE,GRP_COLORGRAPHSHADOW,GRP_COLORDTBACK,GRP_COLORDTFORE,GRP_MAINTITLEFONTNAME,GRP_MAINTITLEFONTSIZE,GRP_MAINTITLEFONTBOLD,GRP_MAINTITLEFONTITALIC,GRP_MAINTITLEFONTUNDERLINE,GRP_SUBTITLEFONTNAME,GRP_SUBTITLEFONTSIZE,GRP_SUBTITLEFONTBOLD,GRP_SUBTITLEFONTITALIC,GRP_SUBTITLEFONTUNDERLINE,GRP_LEGENDAXISFONTNAME,GRP_LEGENDAXISFONTSIZE,GRP_LEGENDAXISFONTBOLD,GRP_LEGENDAXISFONTITALIC,GRP_LEGENDAXISFONTUNDERLINE,GRP_SHOWLOGO,GRP_LOGOFILE,GRP_XDIVAUTO) " +
           "VALUES (" +
           TemplateNumber + "," +
           (int)GUC.GetGraphBorderStyle() + "," +
           (int)GUC.GetViewingStyle() + "," +
           (int)(GUC.GetLegendStyle()) + "," +
           (int)(GUC.GetGridLineStyle()) + "," +
           (int)GUC.GetGridLineType() + "," +
           (ushort)GUC.GetXDivisions() + "," +
           (ushort)GUC.GetYDivisions() + "," +
           GUC.GetGridInFront() + "," +
           GridInFront + "," +
           (int)GUC.GetZoomStyle() + "," +
           GUC.GetHideComments() + "," +
           GUC.GetMarkDataPoints() + "," +
         GUC.GetHideYAxis() + "," +
           GUC.GetColorGraphBackground().ToArgb() + "," +
           GUC.GetColorDesktopBackground().ToArgb() + "," +
         GUC.GetColorGraphText().ToArgb() + "," +
         GUC.GetColorGraphAxisGrid().ToArgb() + "," +
         GUC.GetColorGraphShadow().ToArgb() + "," +
           GUC.GetColorDTBackground().ToArgb() + "," +
           GUC.GetColorDTForeground().ToArgb() + "," +
           "?," +
           GRP_MainTitleFont.Size.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," +
           GRP_MainTitleFont.Bold + "," +
           GRP_MainTitleFont.Italic + "," +
           GRP_MainTitleFont.Underline + "," +
           "?," +
           GRP_SubTitleFont.Size.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," +
           GRP_SubTitleFont.Bold + "," +
           GRP_SubTitleFont.Italic + "," +
           GRP_SubTitleFont.Underline + "," +
           "?," +
           GRP_LegendFont.Size.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," +
           GRP_LegendFont.Bold + "," +
           GRP_LegendFont.Italic + "," +
           GRP_LegendFont.Underline + "," +
           GUC.GetShowLogo() + "," +
           "?," +
           GUC.GetXDivAuto() +
            ")";
          // The parameters are added again in the order the ? placeholders appear in VALUES, which
          // matches the UPDATE's order.
          Command.Parameters.Clear();
          Command.Parameters.AddWithValue("@MainTitleFontName", GRP_MainTitleFont.Name);
          Command.Parameters.AddWithValue("@SubTitleFontName", GRP_SubTitleFont.Name);
          Command.Parameters.AddWithValue("@LegendAxisFontName", GRP_LegendFont.Name);
          Command.Parameters.AddWithValue("@LogoFile", GRP_LOGOFILE);
          Command.ExecuteNonQuery();
        }
        // Later statements have no placeholders, so the list is emptied to keep the font and logo
        // values from being sent with them.
        Command.Parameters.Clear();

        // Line table - up to 16 rows
        int GridRows = 0;
        GridRows = GUC.GetNumberOfChannelSWInfoRows();
        for (int I = 0; I < GridRows; I++) {
          ACR.PRIVONO.TRPublic.GraphSettingsControl.GraphLineType LineStyle = GraphLineType.MediumThinSolid; // default
          System.Drawing.Color C = DefaultLineColor(I); // default, get from line grid
          // LineStyle and C start at defaults and are passed by ref for the grid to overwrite.
          // When the call returns false the row is skipped, and any existing database row for that
          // index keeps its old values.
          if (GUC.GetRowFromLineGrid(I, ref LineStyle, ref C)) {
            // Plot style is stored as its enum integer and color as ARGB; the row is matched on
            // both template and line number.
            Command.CommandText = "UPDATE TBL_LIN SET " +
                "LIN_PLOTSTYLE=" + (ushort)(int)(LineStyle) +
            ", LIN_COLOR=" + C.ToArgb() +
                " WHERE LIN_TEMPLATE=" + TemplateNumber + " AND LIN_NUMBER=" + I;

            // Inserts the line row when none exists yet for this template and index.
            if (Command.ExecuteNonQuery() == 0) {
              //Insert instead
              Command.CommandText =
                "INSERT INTO TBL_LIN " +
                "(LIN_TEMPLATE, LIN_NUMBER, LIN_PLOTSTYLE, LIN_COLOR) VALUES (" +
                TemplateNumber + "," +
                I + "," +
                (short)(int)(LineStyle) + "," +
                C.ToArgb() +
                ")";
              Command.ExecuteNonQuery();
            }
          } // if row
        } // for

        // Axes table - up to 5 rows
        GridRows = GUC.GetNumberOfRowsAxesGrid();
        // Axis rows are keyed by the unit value read from the grid, not by the row index, so two
        // grid rows with the same unit write to the same database row.
        for (int row = 0; row < GridRows; row++) {
          int AxUnit = 0;
          int AxDefMajorUnit = 0;
          ACR.PRIVONO.TRPublic.GraphSettingsControl.GraphAxisPlotStyle AxPlotStyle = GraphAxisPlotStyle.Line;
          int AxPrecision = 2;
          ACR.PRIVONO.TRPublic.GraphSettingsControl.AxisScale AxScale = AxisScale.Auto;
          float AxMax = 0;
          float AxMin = 0;
          // The locals hold defaults (line plot style, precision 2, automatic scale, zero limits)
          // that the grid call may replace; rows for which it returns false are not written.
          if (GUC.GetRowFromAxesGrid(row,
                                         ref AxUnit,
                                         ref AxDefMajorUnit,
                                         ref AxPlotStyle,
                                         ref AxPrecision,
                                         ref AxScale,
                                         ref AxMax,
                                         ref AxMin)) {
            // make sure max > min
            if (AxMax < AxMin) {
              // Example: a max of 10 and a min of 50 are stored as max 50 and min 10. Equal limits
              // are left as they are.
              float temp;
              temp = AxMax;
              AxMax = AxMin;
              AxMin = temp;
            }
            // The database holds the value returned by MapPlotStylesToProEssentials, not the raw
            // enum integer, so code that reads AXS_PLOTSTYLE gets the mapped value.
            int PEAxPlotStyle = MapPlotStylesToProEssentials((int)AxPlotStyle, true);
            // Limits use the invariant culture for the same reason as the font sizes.
            // AxDefMajorUnit goes into AXS_DEFSUBUNIT.
            Command.CommandText = "UPDATE TBL_AXS SET " +
                  "AXS_DEFSUBUNIT=" + AxDefMajorUnit +
                  ", AXS_PRECISION=" + AxPrecision +
                  ", AXS_SCALE=" + ((int)(AxScale)) +
                  ", AXS_PLOTSTYLE=" + PEAxPlotStyle +
                  ", AXS_MAX=" + AxMax.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                  ", AXS_MIN=" + AxMin.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                  " WHERE AXS_TEMPLATE=" + TemplateNumber +
                  " AND AXS_UNIT=" + AxUnit;

            // Inserts the axis row when none matches this template and unit.
            if (Command.ExecuteNonQuery() == 0) {
              //Insert instead
              Command.CommandText =
                  "INSERT INTO TBL_AXS " +
                  "(AXS_TEMPLATE, AXS_UNIT, AXS_DEFSUBUNIT, AXS_PRECISION, AXS_SCALE, AXS_MAX, AXS_MIN, AXS_PLOTSTYLE) VALUES (" +
                  TemplateNumber + "," +
                  AxUnit + "," +
                  AxDefMajorUnit + "," +
                  AxPrecision + "," +
                  (int)AxScale + "," +
                  AxMax.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," +
                  AxMin.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," +
                  PEAxPlotStyle +
                  ")";
              Command.ExecuteNonQuery();
            }
          }
        } // for all rows
      }  // try
      catch (Exception e) {
        // An error stops the remaining statements, and statements that already ran are not undone;
        // the method reports the method and class names and returns normally.
        PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
      }
      finally {
        // Closing in finally releases the connection whether or not a statement failed.
        Command.Connection.Close();
        Command.Dispose();
      }
    }

    /// <summary>
    /// Compacts the preferences database into a separate file through the Jet Replication Objects
    /// engine. It then copies that file over the database named by PreferencesDBName(true) and
    /// deletes the intermediate file.
    /// </summary>
    internal void CompactRepair() {
      // The Jet engine COM object stuff came from:
      // http://www.devx.com/dbzone/Article/29286
      // Hard to find!
      try {
        // The destination of CompactDatabase is removed first, because JRO compaction fails when
        // the destination file already exists.
        FileInfo fi = new FileInfo(PreferencesPath() + PreferencesDBName(false));
        if (fi.Exists) {
          fi.Delete();
        }

        Type jetConnectionType = null;
        object jetConnection = null;
        // The JRO engine is created from its type and called through reflection.
        jetConnectionType = typeof(JRO.JetEngine);
        // The engine is created and called late-bound through InvokeMember, so a wrong member name
        // or argument count fails only at run time and lands in the catch.
        jetConnection = Activator.CreateInstance(jetConnectionType);
        // The first argument is the source connection string and the second the destination; the
        // added Engine Type setting selects the file format of the compacted copy.
        object[] prm = {
                               PreferencesConnectionString(true),
                               PreferencesConnectionString(false) + ";Jet OLEDB:Engine Type=5"};
        jetConnection.GetType().InvokeMember("CompactDatabase", BindingFlags.InvokeMethod, null, jetConnection,
                      prm);
        // Refresh reloads the cached file state, which still reflects the deletion above, before
        // the new file is copied.
        fi.Refresh();
        // Overwrite is true, so the compacted file replaces the existing file at the
        // PreferencesDBName(true) name.
        fi.CopyTo(PreferencesPath() + PreferencesDBName(true), true);
        fi.Delete();
        // cleanup everything
        fi = null;
        jetConnection = null;
        return;
      }
      catch (Exception e) {
        // A failure skips the later steps, so the copy over the PreferencesDBName(true) file
        // happens only after compaction succeeded.
        PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
      }
    }

    /// <summary>
    /// Empties the template, group, line and axis tables in that order, then deletes the XML file
    /// named by OlympiaXmlFileName.
    /// </summary>
    internal void DeleteAllTemplates() {
      OleDbCommand Command = new OleDbCommand();
      try {
        Command.Connection = OpenConnection();

        // DELETE * FROM is the Access SQL form. The tables are cleared one statement at a time, so
        // a failure part way leaves the later tables untouched.
        Command.CommandText = "DELETE * FROM TBL_TEM";
        Command.ExecuteNonQuery();
        Command.CommandText = "DELETE * FROM TBL_GRP";
        Command.ExecuteNonQuery();
        Command.CommandText = "DELETE * FROM TBL_LIN";
        Command.ExecuteNonQuery();
        Command.CommandText = "DELETE * FROM TBL_AXS";
        Command.ExecuteNonQuery();

        FileInfo fi = new FileInfo(OlympiaXmlFileName());
        // FileInfo.Delete does nothing when the file does not exist, so a missing XML file is not
        // an error.
        fi.Delete();
        return;
      }  // end try
      catch (Exception e) {
        PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
      }
      finally {
        // The connection is opened inside the try, so it may still be null here if OpenConnection
        // failed.
        if (Command.Connection != null)
          Command.Connection.Close();
        Command.Dispose();
      }
    }

    /// <summary>
    /// Returns a list of equation numbers and descriptions based on 
    /// Logger Type and Channel type
    /// </summary>
    /// <param name="LoggerType">Logger ID in logger database table</param>
    /// <param name="ChannelType">Channle type, the "Probe" column in the logger table</param>
    /// <param name="EquationNumbers">Equation numbers separated by the "|" character</param>
    /// <param name="EquationDescriptions">Equation descriptions separated by the "|" character</param>
    /// <returns>True if successful</returns>
    public bool GetApplicableEquations(int LoggerType, int ChannelType, ref string EquationNumbers, ref string EquationDescriptions) {
      // Both outputs are reset first, so they are empty whenever the lookup reports false.
      EquationNumbers = EquationDescriptions = "";
      ArrayList SES = new ArrayList();
      bool result;
      result = GetApplicableEquations(LoggerType, ChannelType, ref SES);
      if (result) {
        // Removes later entries that repeat an equation number and keeps the first one. After a
        // removal, x is stepped back so the same entry is checked again against the shortened
        // list. Example: numbers 5, 7, 5 lose the last 5 and become 5, 7. This also keeps the
        // dictionary overload from adding a key twice.
        for (int x = 0; x < SES.Count - 1; x++) {
          StruShortEquationInfo ES = (StruShortEquationInfo)SES[x];
          for (int y = x + 1; y < SES.Count; y++) {
            StruShortEquationInfo ES1 = (StruShortEquationInfo)SES[y];
            if (ES.EqnNumber == ES1.EqnNumber) {
              SES.RemoveAt(y);
              x--;
              break;
            }
          }
        }
        // Each entry appends its number and description followed by '|', so the two strings stay
        // aligned by position. Example: equations 3 and 5 with descriptions A and B give "3|5" and
        // "A|B" once the trailing separators are cut below.
        for (int x = 0; x < SES.Count; x++) {
          EquationNumbers += ((StruShortEquationInfo)SES[x]).EqnNumber.ToString() + "|";
          EquationDescriptions += ((StruShortEquationInfo)SES[x]).EqnDescription + "|";
        }

        if (EquationNumbers.Length > 0) {
          EquationNumbers = EquationNumbers.Remove(EquationNumbers.Length - 1, 1);
        }
        if (EquationDescriptions.Length > 0) {
          EquationDescriptions = EquationDescriptions.Remove(EquationDescriptions.Length - 1, 1);
        }
      }
      // Only the local list is emptied; the outputs are strings that are already built.
      SES.Clear();
      return result;
    }

    /// <summary>
    /// Fills the caller's ListDictionary by splitting the two '|' strings from the string overload
    /// and pairing numbers with descriptions by index. The list is cleared first, so it is empty
    /// when false is returned.
    /// </summary>
    public bool GetApplicableEquations(int LoggerType, int ChannelType, ref ListDictionary EquNumDescList) {

      string EquationNumbers = "";
      string EquationDescriptions = "";

      EquNumDescList.Clear();

      bool result;
      result = GetApplicableEquations(LoggerType, ChannelType, ref EquationNumbers, ref EquationDescriptions);
      if (result) {
        String[] sTemp = EquationNumbers.Split('|');
        String[] dTemp = EquationDescriptions.Split('|');

        for (int x = 0; x < sTemp.Length; x++) {
          // Keys are boxed UInt16 values, so lookups must use a UInt16 key; an int key with the
          // same number does not match.
          EquNumDescList.Add(UInt16.Parse(sTemp[x]), dTemp[x]);
        }
        return true;
      }

      return false;
    }

    /// <summary>
    /// Returns the logger resolution from the logger ID
    /// </summary>
    /// <param name="LoggerType">Logger ID </param>
    /// <param name="Resolution">Resolution returned</param>
    private bool GetLoggerResolution(int LoggerType, ref int Resolution) {
      bool result = false;
      OleDbCommand Command = new OleDbCommand();

      try {

        Command.Connection = OpenConnection();
        // Only the first matching row is read.
        Command.CommandText = "SELECT tbl_logger.LOGGER_RES "
                        + "FROM tbl_logger "
                        + "WHERE tbl_logger.LOGGER_ID=" + LoggerType.ToString();


        OleDbDataReader rdr = Command.ExecuteReader();
        if (rdr.Read()) {
          // GetInt32 expects LOGGER_RES to be a 32-bit integer column. When no row matches,
          // Resolution is left unchanged and false is returned.
          Resolution = rdr.GetInt32(rdr.GetOrdinal("LOGGER_RES"));
          result = true;
        }
        rdr.Close();

      }  // end try
      catch (Exception e) {
        result = false;
        PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
      }
      finally {
        if (Command.Connection != null)
          Command.Connection.Close();
        Command.Dispose();
      }
      return result;
    }

    /// <summary>
    /// Returns a sorted list of equation definitions based on logger type and probe type
    /// </summary>
    /// <param name="lg">Logger ID from Logger table</param>
    /// <param name="ch">Probe number from the logger table</param>
    /// <param name="distinct">Leave out equation duplictates or not</param>
    /// <returns>Sorted list of equation definitions</returns>
    public ArrayList GetLoggerEquationList(int lg, int ch, bool distinct) {
      ArrayList equationDefinitions = new ArrayList();
      OleDbCommand Command = new OleDbCommand();

      try {
        // A nonzero probe value uses the logger-and-probe lookup, where distinct has no effect;
        // zero lists every equation whose resolution matches the logger's.
        if (ch != 0) {
          // Get the equations from teh specific logger
          ArrayList ES = new ArrayList();
          GetApplicableEquations(lg, ch, ref ES);
          for (int I = 0; I < ES.Count; I++) {
            ACR.PRIVONO.TRPublic.StruShortEquationInfo E = (ACR.PRIVONO.TRPublic.StruShortEquationInfo)ES[I];
            equationDefinitions.Add(E);
          }
        } else {
          // Get the logger resolution and show any equations with this resolution
          int Resolution = 0;
          if (GetLoggerResolution(lg, ref Resolution)) {
            // A connection is opened only on this branch, which is why the finally closes it only
            // when ch is zero.
            Command.Connection = OpenConnection();
            if (distinct) {
              // DISTINCT applies to the whole selected row, so entries that differ in channel or
              // equation ID are still listed separately; both queries order by equation number.
              Command.CommandText = "SELECT DISTINCT tbl_equ.EQU_EQUATION,tbl_equ.EQU_CHANNEL,tbl_equ.EQU_EQUID, tbl_equlist.EQULIST_DESC"
                                    + " FROM tbl_equ "
                                    + " INNER JOIN tbl_equlist ON tbl_equlist.EQULIST_ID = tbl_equ.EQU_EQUID "
                                    + " WHERE tbl_equlist.EQULIST_RES = " + Resolution.ToString()
                                    + " ORDER BY tbl_equ.EQU_EQUATION ASC";
            } else {
              Command.CommandText = "SELECT tbl_equ.EQU_CHANNEL,tbl_equ.EQU_EQUATION,tbl_equ.EQU_EQUID, tbl_equlist.EQULIST_DESC"
                                    + " FROM tbl_equ "
                                    + " INNER JOIN tbl_equlist ON tbl_equlist.EQULIST_ID = tbl_equ.EQU_EQUID "
                                    + " WHERE tbl_equlist.EQULIST_RES = " + Resolution.ToString()
                                    + " ORDER BY tbl_equ.EQU_EQUATION ASC";
            }

            OleDbDataReader rdr = Command.ExecuteReader();
            if (rdr.HasRows) {
              while (rdr.Read()) {
                ACR.PRIVONO.TRPublic.StruShortEquationInfo E = new ACR.PRIVONO.TRPublic.StruShortEquationInfo();
                // GetInt16 and GetInt32 expect the columns to be 16-bit and 32-bit integers.
                E.EqnNumber = rdr.GetInt16(rdr.GetOrdinal("EQU_EQUATION"));
                E.EqnDescription = rdr.GetString(rdr.GetOrdinal("EQULIST_DESC"));
                E.ChannelType = rdr.GetInt32(rdr.GetOrdinal("EQU_CHANNEL"));
                E.EqnGUID = rdr.GetString(rdr.GetOrdinal("EQU_EQUID"));
                equationDefinitions.Add(E);
              }
              rdr.Close();
            }
            // Empty results
            else {
              rdr.Close();
            }
          }  // if got resolution
        }  // else (channle ID is NOT "Default"

        // The finally runs before this return. If resolution lookup failed, the list is returned
        // empty.
        return equationDefinitions;
      }  // end try
      catch (Exception e) {
        PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
      }
      finally {
        if (ch == 0 && Command.Connection != null) {
          Command.Connection.Close();
        }
        Command.Dispose();
      }
      // Reached only after a caught error; the list holds whatever entries were added before it.
      return equationDefinitions;
    } // end GetLoggerEquationList

    /// <summary>
    /// Returns the next available equation number from 101 to 199 for customer equations
    /// </summary>
    /// <param name="lg">Logger item number</param>
    /// <param name="ch">Logger Channel type number (probe)</param>
    /// <returns>Equation number 101 - 199, or 200 if none is free</returns>
    public int GetNextAvailableEquationtNumber(int lg, int ch) {
      int nextavail;
      ArrayList usedequations = new ArrayList();
      usedequations = GetEquationList(lg, ch);
      // Returns the first number from 101 to 199 not in use; if all are taken, the loop ends with
      // nextavail at 200. Example: with 101, 102 and 104 used, 103 is returned.
      for (nextavail = 101; nextavail < 200; nextavail++) {
        if (!usedequations.Contains(nextavail)) {
          break;
        }
      }
      return nextavail;
    }

    /// <summary>
    /// Returns a list of equation numbers from logger type and probe type
    /// </summary>
    /// <param name="lg">Logger ID from Logger table</param>
    /// <param name="ch">Probe number from the logger table</param>
    /// <returns>list of equation numbers</returns>
    public ArrayList GetEquationList(int lg, int ch) {

      ArrayList equationNumbers = new ArrayList();
      OleDbCommand Command = new OleDbCommand();

      try {
        // Follows the same branches as GetLoggerEquationList but returns only numbers, and the
        // resolution query always uses DISTINCT.
        if (ch != 0) {
          // Get the equations from teh specific logger
          ArrayList ES = new ArrayList();
          GetApplicableEquations(lg, ch, ref ES);
          for (int I = 0; I < ES.Count; I++) {
            ACR.PRIVONO.TRPublic.StruShortEquationInfo E = (ACR.PRIVONO.TRPublic.StruShortEquationInfo)ES[I];
            equationNumbers.Add(E.EqnNumber);
          }
        } else {
          // Get the logger resolution and show any equations with this resolution
          int Resolution = 0;
          if (GetLoggerResolution(lg, ref Resolution)) {
            Command.Connection = OpenConnection();
            Command.CommandText = "SELECT DISTINCT tbl_equ.EQU_EQUATION "
                                  + " FROM tbl_equ "
                                  + " INNER JOIN tbl_equlist ON tbl_equlist.EQULIST_ID = tbl_equ.EQU_EQUID "
                                  + " WHERE tbl_equlist.EQULIST_RES = " + Resolution.ToString()
                                  + " ORDER BY tbl_equ.EQU_EQUATION ASC";

            OleDbDataReader rdr = Command.ExecuteReader();
            if (rdr.HasRows) {
              while (rdr.Read()) {
                // The short is cast to int before boxing because ArrayList.Contains compares with
                // Equals, and a boxed short never equals a boxed int such as the one
                // GetNextAvailableEquationtNumber passes.
                equationNumbers.Add((int)rdr.GetInt16(rdr.GetOrdinal("EQU_EQUATION")));
              }
              rdr.Close();
            }
            // Empty results
            else {
              rdr.Close();
            }
          }  // if resolution
        }  // else (channel ID is NOT "Default"

        return equationNumbers;
      }  // end try
      catch (Exception e) {
        PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
      }
      finally {
        // Only the ch == 0 branch opens a connection, so only then is it closed here.
        if (ch == 0 && Command.Connection != null) {
          Command.Connection.Close();
        }
        Command.Dispose();
      }
      return equationNumbers;
    } // end GetEquationList
  }
}
