/*
 * Reads equation, unit and sub-unit records and graph template settings from an OLE DB database,
 * and copies them into a caller's struct, list, string or GraphSettingsUC. It also marks which
 * template is the default. Each method opens its own connection through OpenConnection and runs
 * its queries one after another on a single OleDbCommand. Each reader is closed before that
 * command runs its next query, and the connection is closed and the command disposed in a finally
 * block. Exceptions go to PromptErrorMsg and are not rethrown, so callers learn of trouble only
 * from return values or partly filled output.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Reflection;
using ACR.PRIVONO.TRPublic.GraphSettingsControl;
using System.Linq;
using System.Windows.Forms;
using System.Resources;

namespace ACR.PRIVONO.TRPublic
{
    public partial class Preferences
    {
        #region Public methods
        /// <summary>
        /// Fills EquationInfo in three lookups: the equation list joined to the equation table by
        /// GUID, then sub-unit 1 of the equation's unit, then the unit's description. If any lookup
        /// finds no row, the method returns false at once, and the fields already copied stay in
        /// the caller's struct.
        /// </summary>
        public bool GetEquationSource(string GUID, ref StruEquationInfo EquationInfo)
        {
            string strSQL1 = RM.GetString("GetEqua1", CI);
            strSQL1 = string.Format(strSQL1, GUID);
            bool blnRV = false;
            OleDbCommand cmdConfig = new OleDbCommand();
            cmdConfig.Connection = OpenConnection();
            cmdConfig.CommandText = "SELECT * FROM tbl_equlist INNER JOIN tbl_equ ON tbl_equlist.EQULIST_ID = tbl_equ.EQU_EQUID WHERE tbl_equlist.EQULIST_ID=?";
            // OLE DB binds the '?' placeholder by position, not by the "@GUID" name, so this
            // single parameter fills it. A null GUID is sent as DBNull.
            cmdConfig.Parameters.AddWithValue("@GUID", (object)GUID ?? DBNull.Value);
            try
            {
                OleDbDataReader thisReader = cmdConfig.ExecuteReader();
                if (thisReader.Read())
                {
                    // Each column is located by name, so the column order of the joined SELECT *
                    // does not matter. A typed getter throws on a NULL or mismatched column, and
                    // that exception lands in the catch below.
                    EquationInfo.LoggerResolution = thisReader.GetInt32(thisReader.GetOrdinal("EQULIST_RES"));
                    EquationInfo.EqnGUID = thisReader.GetString(thisReader.GetOrdinal("EQULIST_ID"));
                    EquationInfo.EqnFactory = thisReader.GetBoolean(thisReader.GetOrdinal("EQULIST_FACTORY"));
                    EquationInfo.EqnDescription = TranslateFactoryInformation(thisReader.GetString(thisReader.GetOrdinal("EQULIST_DESC")));
                    EquationInfo.EqnUnitNumber = thisReader.GetInt32(thisReader.GetOrdinal("EQULIST_UNIT"));
                    EquationInfo.EqnChannelType = thisReader.GetInt32(thisReader.GetOrdinal("EQU_CHANNEL"));
                    EquationInfo.EqnNumber = thisReader.GetInt16(thisReader.GetOrdinal("EQU_EQUATION"));
                    //Needed for the Expression Constructor
                    //sSF=LT|f|c|Cu|LnCu|1|4|h [|Hr|H|hx]
                    if (!thisReader.IsDBNull(thisReader.GetOrdinal("EQULIST_SOURCE")))
                    {
                        // EQULIST_SOURCE is the only column checked for NULL. When it is NULL,
                        // EqnSource keeps whatever value the caller's struct already held.
                        EquationInfo.EqnSource = thisReader.GetString(thisReader.GetOrdinal("EQULIST_SOURCE")).Trim();
                    }
                    // The later lookups are guarded by this flag, so they run only after an
                    // equation row has been found.
                    blnRV = true;
                    thisReader.Close();
                }
                else
                {
                    // No equation matches the GUID. The reader is closed here, and the finally
                    // block still closes the connection.
                    thisReader.Close();
                    return false;
                }
                // The following queries put their values straight into the SQL text and use no '?'
                // placeholders, so the GUID parameter is removed first.
                cmdConfig.Parameters.Clear();
                //get the default subunit
                if (blnRV)
                {
                    // The default sub-unit is fixed at 1 and stored before the query runs, so
                    // DefSubUnit reads 1 even if the lookup then fails. For unit 5 the filter
                    // becomes SUN_UNIT=5 AND SUN_SUBUNIT=1.
                    EquationInfo.DefSubUnit = 1;
                    cmdConfig.CommandText = "SELECT tbl_sun.SUN_DESCRIPTION, tbl_sun.SUN_SYMBOL , tbl_sun.SUN_OFFSET,tbl_sun.SUN_SCALE  FROM tbl_sun  WHERE tbl_sun.SUN_UNIT=" + EquationInfo.EqnUnitNumber + " AND tbl_sun.SUN_SUBUNIT=" + EquationInfo.DefSubUnit;
                    thisReader = cmdConfig.ExecuteReader();
                    if (thisReader.Read())
                    {
                        EquationInfo.DefSubUnitDescription = TranslateFactoryInformation(thisReader.GetString(thisReader.GetOrdinal("SUN_DESCRIPTION")));
                        EquationInfo.DefSubUnitSymbol = TranslateFactoryInformation(thisReader.GetString(thisReader.GetOrdinal("SUN_SYMBOL")));
                        EquationInfo.DefSubUnitOffset = thisReader.GetDouble(thisReader.GetOrdinal("SUN_OFFSET"));
                        EquationInfo.DefSubUnitScale = thisReader.GetDouble(thisReader.GetOrdinal("SUN_SCALE"));
                    }
                    else
                    {
                        // The unit has no sub-unit 1 row, so the equation is reported as not
                        // found.
                        thisReader.Close();
                        return false;
                    }
                    thisReader.Close();
                }
                //get the default unit
                if (blnRV)
                {
                    cmdConfig.CommandText = "SELECT tbl_uni.UNI_DESCRIPTION  FROM tbl_uni  WHERE tbl_uni.UNI_UNIT=" + EquationInfo.EqnUnitNumber;
                    thisReader = cmdConfig.ExecuteReader();
                    if (thisReader.Read())
                    {
                        // The reader is closed on both branches because the same command would
                        // otherwise still have an open reader.
                        EquationInfo.EqnUnitDescription = TranslateFactoryInformation(thisReader.GetString(thisReader.GetOrdinal("UNI_DESCRIPTION")));
                        thisReader.Close();
                    }
                    else
                    {
                        thisReader.Close();
                        return false;
                    }
                }
            }
            catch (System.Exception e)
            {
                this.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                // This runs on every exit path, including the early return false statements above.
                cmdConfig.Connection.Close();
                cmdConfig.Dispose();
            }
            return blnRV;
        }

        /// <summary>
        /// Replaces the contents of RetList with every distinct sub-unit symbol across all units.
        /// The symbols are sorted by their stored text before translation, so the translated list
        /// may not be in alphabetical order. The return value stays true on every path, and errors
        /// surface only through PromptErrorMsg.
        /// </summary>
        public bool LoadAllSubunitsSymbols(ref ArrayList RetList)
        {
            bool blnRV = true;
            OleDbCommand cmdConfig = new OleDbCommand();
            cmdConfig.Connection = OpenConnection();

            try
            {
                // The list is cleared before the query runs, so after an error it holds only the
                // symbols read before the failure.
                RetList.Clear();
                cmdConfig.CommandText = "SELECT DISTINCT SUN_SYMBOL FROM TBL_SUN ORDER BY SUN_SYMBOL";
                OleDbDataReader thisReader = cmdConfig.ExecuteReader();
                while (thisReader.Read())
                {
                    // Column 0 is the only column selected. Each symbol is passed through
                    // TranslateFactoryInformation before it is stored.
                    RetList.Add(TranslateFactoryInformation(thisReader.GetString(0)));
                }
                thisReader.Close();
                // Shrinks the list's capacity to its count once all rows are added.
                RetList.TrimToSize();
            }
            catch (System.Exception e)
            {
                this.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                cmdConfig.Connection.Close();
                cmdConfig.Dispose();
            }
            return blnRV;
        }

        /// <summary>
        /// Builds one string of the unit's sub-unit symbols, ordered by SUN_SUBUNIT and separated
        /// by '|'. For example, sub-units 1, 2 and 3 with symbols A, B and C give "A|B|C". The
        /// result is an empty string when the unit has no sub-units or the query fails.
        /// </summary>
        public string LoadSubUnitsSymbolsString(int UnitNumber)
        {
            String aString = "";
            OleDbCommand cmdConfig = new OleDbCommand();
            cmdConfig.Connection = OpenConnection();
            cmdConfig.CommandText = "SELECT * FROM TBL_SUN WHERE SUN_UNIT =" + UnitNumber + " ORDER BY SUN_SUBUNIT";
            try
            {
                OleDbDataReader thisReader = cmdConfig.ExecuteReader();
                while (thisReader.Read())
                {
                    string tmp = TranslateFactoryInformation(thisReader.GetString(thisReader.GetOrdinal("SUN_SYMBOL"))).Trim();
                    // The separator is added before every symbol except the first. If the first
                    // symbol trims to empty, the string is still empty at the next row, so that
                    // symbol also gets no leading '|'.
                    if (aString.Length > 0)
                    {
                        tmp = tmp.Insert(0, "|");
                    }
                    aString += tmp;
                }
            }
            catch (System.Exception e)
            {
                this.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                cmdConfig.Connection.Close();
                cmdConfig.Dispose();
            }
            return aString;
        }

        public void LoadOlympiaTemplateIntoUC(ref GraphSettingsUC GUC)
        {
            // Starts at template 1, and GetDefaultPreferencesTemplate may overwrite the number
            // through ref. The value 1 is used if that call leaves it unchanged.
            int TemplateNumber = 1;
            this.GetDefaultPreferencesTemplate(ref TemplateNumber);
            this.LoadOlympiaTemplateIntoUC(ref GUC, TemplateNumber);
        }

        /// <summary>
        /// Loads a template into the control in four steps: one TBL_GRP row of graph-wide settings,
        /// TBL_LIN rows for the line grid, the whole TBL_SUN table cached in memory, and TBL_AXS
        /// rows joined with their units for the axis grid. If no TBL_GRP row exists, the graph-wide
        /// settings are left as they were, but the lines and axes still load. GUC.Mode chooses
        /// between appending grid rows (false) and replacing existing ones (true).
        /// </summary>
        public void LoadOlympiaTemplateIntoUC(ref GraphSettingsUC GUC, int templateNumber)
        {
            OleDbCommand cmdConfig = new OleDbCommand();
            cmdConfig.Connection = OpenConnection();

            cmdConfig.CommandText = "SELECT * FROM TBL_GRP WHERE GRP_TEMPLATE =" + templateNumber;
            try
            {
                OleDbDataReader thisReader = cmdConfig.ExecuteReader();
                if (thisReader.Read())
                {
                    // Each stored integer is cast straight to its enum with no range check, so the
                    // numbers in the database must match the enum values.
                    int storedStyle = 0;
                    CFontConverter FC = new CFontConverter();

                    //Set graph preferences
                    GUC.SetMarkDataPoints(thisReader.GetBoolean(thisReader.GetOrdinal("GRP_MARKDATAPOINTS")));
                    GUC.SetHideComments(thisReader.GetBoolean(thisReader.GetOrdinal("GRP_HIDECOMMENTS")));
                    GUC.SetHideYAxis(thisReader.GetBoolean(thisReader.GetOrdinal("GRP_HIDEYAXIS")));
                    // Shadows are stored as an integer, not a boolean. Any nonzero value, such as
                    // 2, turns them on, and 0 turns them off.
                    GUC.SetDataShadows(!(thisReader.GetInt32(thisReader.GetOrdinal("GRP_DATASHADOWS")) == 0));
                    GUC.SetGridInFront(thisReader.GetBoolean(thisReader.GetOrdinal("GRP_GRIDINFRONT")));
                    storedStyle = thisReader.GetInt32(thisReader.GetOrdinal("GRP_GRIDLINETYPE"));
                    GUC.SetGridLineType((GridLineType)storedStyle);
                    storedStyle = thisReader.GetInt32(thisReader.GetOrdinal("GRP_GRIDLINESTYLE"));
                    GUC.SetGridLineStyle((GridLineStyle)storedStyle);
                    GUC.SetXDivisions(thisReader.GetInt16(thisReader.GetOrdinal("GRP_GRIDLINESX")));
                    GUC.SetYDivisions(thisReader.GetInt16(thisReader.GetOrdinal("GRP_GRIDLINESY")));
                    storedStyle = thisReader.GetInt32(thisReader.GetOrdinal("GRP_VIEWINGSTYLE"));
                    GUC.SetViewingStyle((ViewingStyle)storedStyle);
                    storedStyle = thisReader.GetInt32(thisReader.GetOrdinal("GRP_BORDERSTYLE"));
                    GUC.SetGraphBorderStyle((GraphBorderStyle)storedStyle);
                    storedStyle = thisReader.GetInt32(thisReader.GetOrdinal("GRP_LEGENDSTYLE"));
                    GUC.SetLegendStyle((LegendStyle)storedStyle);
                    storedStyle = thisReader.GetInt32(thisReader.GetOrdinal("GRP_ZOOMINGSTYLE"));
                    GUC.SetZoomStyle((ZoomStyle)storedStyle);

                    // The same converter is reused for all three fonts. Each block sets all five
                    // font fields before converting, so no value carries over from the previous
                    // font.
                    FC.FontName = thisReader.GetString(thisReader.GetOrdinal("GRP_MAINTITLEFONTNAME"));
                    FC.FontSize = thisReader.GetFloat(thisReader.GetOrdinal("GRP_MAINTITLEFONTSIZE"));
                    FC.FontBold = thisReader.GetBoolean(thisReader.GetOrdinal("GRP_MAINTITLEFONTBOLD"));
                    FC.FontItalic = thisReader.GetBoolean(thisReader.GetOrdinal("GRP_MAINTITLEFONTITALIC"));
                    FC.FontUnderline = thisReader.GetBoolean(thisReader.GetOrdinal("GRP_MAINTITLEFONTUNDERLINE"));
                    GUC.SetFontMainTitle(FC.ConvertDBFieldsToFont());

                    FC.FontName = thisReader.GetString(thisReader.GetOrdinal("GRP_SUBTITLEFONTNAME"));
                    FC.FontSize = thisReader.GetFloat(thisReader.GetOrdinal("GRP_SUBTITLEFONTSIZE"));
                    FC.FontBold = thisReader.GetBoolean(thisReader.GetOrdinal("GRP_SUBTITLEFONTBOLD"));
                    FC.FontItalic = thisReader.GetBoolean(thisReader.GetOrdinal("GRP_SUBTITLEFONTITALIC"));
                    FC.FontUnderline = thisReader.GetBoolean(thisReader.GetOrdinal("GRP_SUBTITLEFONTUNDERLINE"));
                    GUC.SetFontSubTitle(FC.ConvertDBFieldsToFont());

                    FC.FontName = thisReader.GetString(thisReader.GetOrdinal("GRP_LEGENDAXISFONTNAME"));
                    FC.FontSize = thisReader.GetFloat(thisReader.GetOrdinal("GRP_LEGENDAXISFONTSIZE"));
                    FC.FontBold = thisReader.GetBoolean(thisReader.GetOrdinal("GRP_LEGENDAXISFONTBOLD"));
                    FC.FontItalic = thisReader.GetBoolean(thisReader.GetOrdinal("GRP_LEGENDAXISFONTITALIC"));
                    FC.FontUnderline = thisReader.GetBoolean(thisReader.GetOrdinal("GRP_LEGENDAXISFONTUNDERLINE"));
                    GUC.SetFontLegendPointAxis(FC.ConvertDBFieldsToFont());

                    // Colors are stored as 32-bit ARGB integers, with alpha in the high byte. For
                    // example, -1 (0xFFFFFFFF) becomes opaque white.
                    GUC.SetColorGraphBackground(Color.FromArgb(thisReader.GetInt32(thisReader.GetOrdinal("GRP_COLORGRAPHBACK"))));
                    GUC.SetColorDesktopBackground(Color.FromArgb(thisReader.GetInt32(thisReader.GetOrdinal("GRP_COLORDESKBACK"))));
                    GUC.SetColorGraphAxisGrid(Color.FromArgb(thisReader.GetInt32(thisReader.GetOrdinal("GRP_COLORAXESGRIDLINE"))));
                    GUC.SetColorGraphText(Color.FromArgb(thisReader.GetInt32(thisReader.GetOrdinal("GRP_COLORGRAPHTEXT"))));
                    GUC.SetColorGraphShadow(Color.FromArgb(thisReader.GetInt32(thisReader.GetOrdinal("GRP_COLORGRAPHSHADOW"))));
                    GUC.SetColorDTBackground(Color.FromArgb(thisReader.GetInt32(thisReader.GetOrdinal("GRP_COLORDTBACK"))));
                    GUC.SetColorDTForeground(Color.FromArgb(thisReader.GetInt32(thisReader.GetOrdinal("GRP_COLORDTFORE"))));

                    Object oRV = thisReader.GetBoolean(thisReader.GetOrdinal("GRP_SHOWLOGO"));
                    if (oRV != null && oRV.GetType() != typeof(DBNull))
                    {
                        GUC.SetShowLogo((bool)oRV);
                    }
                    else
                    {
                        GUC.SetShowLogo(false);
                    }
                    // GetValue returns DBNull for a NULL logo file, and that case sets an empty
                    // filename.
                    oRV = thisReader.GetValue(thisReader.GetOrdinal("GRP_LOGOFILE"));
                    if (oRV != null && oRV.GetType() != typeof(DBNull))
                    {
                        GUC.SetLogoFilename(oRV.ToString());
                    }
                    else
                    {
                        GUC.SetLogoFilename("");
                    }
                    oRV = thisReader.GetBoolean(thisReader.GetOrdinal("GRP_XDIVAUTO"));
                    if (oRV != null && oRV.GetType() != typeof(DBNull))
                    {
                        GUC.SetXDivAuto((bool)oRV);
                    }
                    else
                    {
                        GUC.SetXDivAuto(false);
                    }
                }
                // Closed before the same command is pointed at the line table.
                thisReader.Close();

                // This query has no ORDER BY, so lines reach the grid in whatever order the
                // database returns them.
                cmdConfig.CommandText = "SELECT * FROM TBL_LIN WHERE LIN_TEMPLATE =" + templateNumber;
                thisReader = cmdConfig.ExecuteReader();

                while (thisReader.Read())
                {
                    int iNo = thisReader.GetInt32(thisReader.GetOrdinal("LIN_NUMBER"));
                    Color c = Color.FromArgb(thisReader.GetInt32(thisReader.GetOrdinal("LIN_COLOR")));
                    GraphLineType g = (GraphLineType)thisReader.GetInt32(thisReader.GetOrdinal("LIN_PLOTSTYLE"));
                    // In replace mode, rows are matched by LIN_NUMBER. The first replace that
                    // returns false stops the loop, and the remaining line rows are skipped.
                    if (!GUC.Mode)
                        GUC.AddRowToLineGrid(iNo, c, g);
                    else
                    { //Replace
                        if (!GUC.ReplaceRowInLineGrid(iNo, c, g))
                            break;
                    }
                }
                thisReader.Close();

                //This method is here in order to avoid query the DB over and over again
                //Load all the labels for the subunits in a dataset
                OleDbDataAdapter SunUDA = new OleDbDataAdapter("SELECT * FROM TBL_SUN", cmdConfig.Connection);
                // Sub-unit rows for all units are read once over the same connection. Each axis
                // then filters them in memory instead of running its own query.
                DataSet SunDS = new DataSet();
                SunUDA.Fill(SunDS, "TBL_SUN");
                DataTable SunTable = SunDS.Tables[0];

                // Axes are ordered by the untranslated unit description, and iNumber counts rows
                // in that order. As a result, axis grid indexes 0, 1, 2… follow the alphabetical
                // order of the descriptions.
                cmdConfig.CommandText = "SELECT tbl_uni.UNI_DESCRIPTION, tbl_axs.* FROM tbl_uni  INNER JOIN tbl_axs ON tbl_uni.UNI_UNIT = tbl_axs.AXS_UNIT WHERE TBL_AXS.AXS_TEMPLATE =" + templateNumber + " ORDER BY tbl_uni.UNI_DESCRIPTION";
                thisReader = cmdConfig.ExecuteReader();
                int iNumber = 0;
                while (thisReader.Read())
                {
                    int MyUnit = thisReader.GetInt32(thisReader.GetOrdinal("AXS_UNIT"));
                    //get pre-defined symbols
                    int MyDef = thisReader.GetInt32(thisReader.GetOrdinal("AXS_DEFSUBUNIT"));
                    string axisSymbols = "";
                    string MyDefSymbol = "";
                    // Example: sub-units 1 "A" and 2 "B" with AXS_DEFSUBUNIT 2 give axisSymbols
                    // "A|B" and MyDefSymbol "B". If no sub-unit matches the default number,
                    // MyDefSymbol stays empty.
                    foreach (DataRow SunRow in SunTable.Select("SUN_UNIT=" + MyUnit, "SUN_SUBUNIT ASC"))
                    {
                        string subUnitSymbol = TranslateFactoryInformation((string)SunRow["SUN_SYMBOL"]).Trim();
                        // The unboxing cast needs SUN_SUBUNIT to be filled as Int32 in the
                        // DataTable, or it throws into the catch below.
                        if ((int)SunRow["SUN_SUBUNIT"] == MyDef)
                        {
                            MyDefSymbol = subUnitSymbol;
                        }
                        if (axisSymbols.Length > 0)
                        {
                            subUnitSymbol = subUnitSymbol.Insert(0, "|");
                        }
                        axisSymbols += subUnitSymbol;
                    }
                    //get mapped value to GCSU when passing to GraphSettingsUC
                    int MyPlotStyle = thisReader.GetInt32(thisReader.GetOrdinal("AXS_PLOTSTYLE"));
                    // The stored style is converted by MapPlotStylesToProEssentials with its
                    // second argument false, and only then cast to GraphAxisPlotStyle.
                    MyPlotStyle = MapPlotStylesToProEssentials(MyPlotStyle, false);
                    // Append mode passes a running row index, and replace mode matches rows by
                    // unit number. AXS_MAX and AXS_MIN are read as double and narrowed to float.
                    if (!GUC.Mode)
                        GUC.AddRowToAxisGrid(iNumber++, MyUnit, TranslateFactoryInformation(thisReader.GetString(thisReader.GetOrdinal("UNI_DESCRIPTION"))), axisSymbols, MyDefSymbol, thisReader.GetInt32(thisReader.GetOrdinal("AXS_PRECISION")), (AxisScale)thisReader.GetInt32(thisReader.GetOrdinal("AXS_SCALE")), (float)thisReader.GetDouble(thisReader.GetOrdinal("AXS_MAX")), (float)thisReader.GetDouble(thisReader.GetOrdinal("AXS_MIN")), (GraphAxisPlotStyle)MyPlotStyle);
                    else
                        GUC.ReplaceRowInAxisGrid(MyUnit, TranslateFactoryInformation(thisReader.GetString(thisReader.GetOrdinal("UNI_DESCRIPTION"))), axisSymbols, MyDefSymbol, thisReader.GetInt32(thisReader.GetOrdinal("AXS_PRECISION")), (AxisScale)thisReader.GetInt32(thisReader.GetOrdinal("AXS_SCALE")), (float)thisReader.GetDouble(thisReader.GetOrdinal("AXS_MAX")), (float)thisReader.GetDouble(thisReader.GetOrdinal("AXS_MIN")), (GraphAxisPlotStyle)MyPlotStyle);
                }
                thisReader.Close();
                // These are disposed only on the success path. After an exception, only the
                // command and connection are cleaned up in finally.
                SunTable.Dispose();
                SunDS.Dispose();
                SunUDA.Dispose();

            }
            catch (System.Exception e)
            {
                this.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                cmdConfig.Connection.Close();
                cmdConfig.Dispose();
            }
        }

        /// <summary>
        /// Clears the default flag on every template first, then sets it on rows with this number.
        /// Doing the steps in the other order would wipe the new default. The clearing call uses
        /// its own connection, and if it fails its error is reported and this update still runs.
        /// </summary>
        public void SetACRTemplateAsDefault(int myTemplateNumber)
        {
            this.SetAllACRTemplateAsNotDefault();
            OleDbCommand cmdConfig = new OleDbCommand();
            cmdConfig.Connection = OpenConnection();

            try
            {
                // C# turns true into the text "True" when concatenating. For template 3 the SQL
                // reads "UPDATE TBL_TEM SET TEM_DEFAULT =True WHERE TEM_NUMBER=3".
                cmdConfig.CommandText = "UPDATE TBL_TEM SET TEM_DEFAULT =" + true + " WHERE TEM_NUMBER=" + myTemplateNumber;
                cmdConfig.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                this.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                cmdConfig.Connection.Close();
                cmdConfig.Dispose();
            }
        }

        /// <summary>
        /// This update has no WHERE clause, so every template row gets TEM_DEFAULT set to the text
        /// "False".
        /// </summary>
        internal void SetAllACRTemplateAsNotDefault()
        {
            OleDbCommand cmdConfig = new OleDbCommand();
            cmdConfig.Connection = OpenConnection();

            try
            {
                cmdConfig.CommandText = "UPDATE TBL_TEM SET TEM_DEFAULT =" + false;
                cmdConfig.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                this.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                cmdConfig.Connection.Close();
                cmdConfig.Dispose();
            }
        }
        #endregion
    }
}
