/*
 * Persists and reads unit, subunit, channel and equation definitions in an OLE DB database for the
 * Preferences class. Each method opens its own connection through OpenConnection, builds SQL text
 * and runs it. Any exception is reported through PromptErrorMsg, and the connection is closed in a
 * finally block. GangUpdateUnitsSubUnits walks a list of edited units and deletes, adds or
 * modifies each one; for additions it calls AddUnitToDB, which opens a second connection while the
 * outer one is still open. The read methods fill StruUnitInfo and StruSubUnitInfo from tbl_uni and
 * tbl_sun, passing stored text through TranslateFactoryInformation.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.Globalization;
using System.Collections;

namespace ACR.PRIVONO.TRPublic
{
    public partial class Preferences
    {
        #region Methods
        /// <summary>
        /// 
        ///     Gang save operations
        ///     
        ///     this saves ALL:
        ///     deleted units, added units, and modified units
        /// 
        /// </summary>
        internal bool GangUpdateUnitsSubUnits(ref ArrayList UnitsSubUnitsInfo)
        {
            // RetVal stays true unless an exception is caught. The loop stops at the first
            // exception, and statements already executed for earlier units stay applied.
            bool RetVal = true;
            OleDbCommand OleDbCmd = new OleDbCommand();
            OleDbCmd.Connection = OpenConnection();
            try
            {
                // Each entry's Unit.Dirty flag picks one branch below. Entries carrying any other
                // flag are skipped.
                for (int i = 0; i < UnitsSubUnitsInfo.Count; i++)
                {
                    // Every element must be a CUnit; any other type throws InvalidCastException,
                    // which the catch below reports.
                    OlympiaPreferencesForm.CUnit CUnit = (OlympiaPreferencesForm.CUnit)UnitsSubUnitsInfo[i];
                    StruUnitInfo uinfo = CUnit.Unit;
                    if (uinfo.Dirty == DirtyFlags.DELETED) //*************Deleted Units**************
                    {
                        // Units numbered at or below MAXFACTORYUNITS stay in the database even
                        // when flagged DELETED.
                        if (uinfo.Unit > MAXFACTORYUNITS)
                        {
                            // Axis rows and subunit rows for the unit are removed before the unit
                            // row itself, so no TBL_AXS or TBL_SUN row is left pointing at a
                            // missing unit.
                            OleDbCmd.CommandText = "DELETE FROM TBL_AXS WHERE AXS_UNIT =" + uinfo.Unit;
                            OleDbCmd.ExecuteNonQuery();
                            OleDbCmd.CommandText = "DELETE FROM TBL_SUN WHERE SUN_UNIT =" + uinfo.Unit;
                            OleDbCmd.ExecuteNonQuery();
                            OleDbCmd.CommandText = "DELETE FROM TBL_UNI WHERE UNI_UNIT =" + uinfo.Unit;
                            OleDbCmd.ExecuteNonQuery();
                        }
                    }
                    else if (uinfo.Dirty == DirtyFlags.ADDED) //*************Added Units**************
                    {
                        // The new number is one past the current highest unit number; a maximum of
                        // 1005 gives 1006.
                        OleDbCmd.CommandText = "SELECT MAX([UNI_UNIT]) FROM TBL_UNI";
                        OleDbDataReader recordset = OleDbCmd.ExecuteReader();
                        int newunit = 0;
                        if (recordset.Read())
                        {
                            newunit = recordset.GetInt32(0);
                            newunit++;
                        }
                        recordset.Close();
                        // This keeps new units out of the range up to MAXFACTORYUNITS: if the
                        // computed number is below it, the unit gets MAXFACTORYUNITS + 1.
                        if (newunit < MAXFACTORYUNITS)
                        {
                            newunit = MAXFACTORYUNITS + 1;
                        }
                        // A number already set on the unit is kept when it is at least newunit;
                        // otherwise it is raised to newunit.
                        if (uinfo.Unit < newunit)
                            uinfo.Unit = newunit;

                        //process the subunits
                        ArrayList sublist = new ArrayList();
                        // Subunits that are not deleted are renumbered 1, 2, 3 in list order. For
                        // example, three subunits with the second one deleted get numbers 1 and 2.
                        int newsunit = 0;

                        for (int j = 0; j < CUnit.SubUnitsList.Count; j++)
                        {
                            OlympiaPreferencesForm.CUnit.CSubUnit CSubUnit = (OlympiaPreferencesForm.CUnit.CSubUnit)CUnit.SubUnitsList[j];
                            StruSubUnitInfo subunitinfo = CSubUnit.SubUnit;
                            if (subunitinfo.Dirty != DirtyFlags.DELETED) //added or modified
                            {
                                subunitinfo.Unit = uinfo.Unit;
                                subunitinfo.SubUnit = newsunit = newsunit + 1;
                                sublist.Add(subunitinfo);
                            }
                        }
                        // AddUnitToDB inserts the unit, these subunits, and one axis row per
                        // template on its own connection.
                        AddUnitToDB(ref uinfo, ref sublist);
                        sublist.Clear();
                    }
                    else if (uinfo.Dirty == DirtyFlags.MODIFIED) //*************Modified Units**************
                    {
                        // A modified unit's subunit list is processed in three passes (deletions,
                        // then edits, then additions) and is then renumbered from 1.
                        int i2;

                        //deletions
                        for (i2 = 0; i2 < CUnit.SubUnitsList.Count; i2++)
                        {
                            if ((((OlympiaPreferencesForm.CUnit.CSubUnit)(CUnit.SubUnitsList[i2])).SubUnit.Dirty == DirtyFlags.DELETED))
                            {
                                OlympiaPreferencesForm.CUnit.CSubUnit CSubUnit = (OlympiaPreferencesForm.CUnit.CSubUnit)CUnit.SubUnitsList[i2];
                                // Subunits flagged SubFactory, or numbered -1, are not touched in
                                // the database.
                                if (!CSubUnit.SubUnit.SubFactory && CSubUnit.SubUnit.SubUnit != -1)
                                {
                                    OleDbCmd.CommandText = "DELETE FROM TBL_SUN WHERE SUN_UNIT =" + uinfo.Unit + " AND SUN_SUBUNIT =" + CSubUnit.SubUnit.SubUnit;
                                    OleDbCmd.ExecuteNonQuery();

                                    // Axis rows whose default subunit was the one just deleted
                                    // fall back to subunit 1, with scale, max and min reset to 0.
                                    OleDbCmd.CommandText = "UPDATE TBL_AXS SET AXS_DEFSUBUNIT=1, AXS_SCALE=0, AXS_MAX=0, AXS_MIN=0 WHERE AXS_UNIT = " + uinfo.Unit + " AND AXS_DEFSUBUNIT=" + CSubUnit.SubUnit.SubUnit;
                                    OleDbCmd.ExecuteNonQuery();
                                }
                            }
                        }

                        //modifications
                        for (i2 = 0; i2 < CUnit.SubUnitsList.Count; i2++)
                        {
                            if ((((OlympiaPreferencesForm.CUnit.CSubUnit)(CUnit.SubUnitsList[i2])).SubUnit.Dirty == DirtyFlags.MODIFIED))
                            {
                                OlympiaPreferencesForm.CUnit.CSubUnit CSubUnit = (OlympiaPreferencesForm.CUnit.CSubUnit)CUnit.SubUnitsList[i2];
                                if (!CSubUnit.SubUnit.SubFactory && CSubUnit.SubUnit.SubUnit != -1)
                                {
                                    // Single quotes in the text are doubled so each literal stays
                                    // intact. Numbers use the invariant format, so the decimal
                                    // separator is a period whatever the locale. SUN_FACTORY
                                    // receives the string form of the C# value false.
                                    OleDbCmd.CommandText = "UPDATE TBL_SUN SET " +
                                                "SUN_DESCRIPTION=" + CharQuote + CSubUnit.SubUnit.SubUnitDescription.Replace("'", "''") + CharQuote +
                                                ",SUN_SYMBOL=" + CharQuote + CSubUnit.SubUnit.SubUnitSymbol.Replace("'", "''") + CharQuote +
                                                ",SUN_SCALE=" + CSubUnit.SubUnit.SubUnitScale.ToString(CultureInfo.InvariantCulture.NumberFormat) +
                                                ",SUN_OFFSET=" + CSubUnit.SubUnit.SubUnitOffset.ToString(CultureInfo.InvariantCulture.NumberFormat) +
                                                ",SUN_FACTORY=" + false +
                                                " WHERE SUN_UNIT=" + uinfo.Unit + " AND SUN_SUBUNIT=" + CSubUnit.SubUnit.SubUnit;
                                    OleDbCmd.ExecuteNonQuery();
                                }
                            }
                        }

                        //additions
                        int newsunit = 999;
                        for (int j = 0; j < CUnit.SubUnitsList.Count; j++)
                        {
                            OlympiaPreferencesForm.CUnit.CSubUnit CSubUnit = (OlympiaPreferencesForm.CUnit.CSubUnit)CUnit.SubUnitsList[j];
                            StruSubUnitInfo subunitinfo = CSubUnit.SubUnit;
                            if (subunitinfo.Dirty == DirtyFlags.ADDED)
                            {
                                // Added subunits flagged SubFactory are not inserted.
                                if (!CSubUnit.SubUnit.SubFactory)
                                {
                                    OleDbCmd.CommandText = "INSERT INTO tbl_sun (SUN_UNIT,SUN_SUBUNIT,SUN_DESCRIPTION,SUN_SYMBOL,SUN_SCALE,SUN_OFFSET,SUN_FACTORY) VALUES (" +
                                                uinfo.Unit + "," + (newsunit = newsunit + 1) + "," + CharQuote + CSubUnit.SubUnit.SubUnitDescription.Replace("'", "''") + CharQuote + "," + CharQuote +
                                                CSubUnit.SubUnit.SubUnitSymbol.Replace("'", "''") + CharQuote + "," + CSubUnit.SubUnit.SubUnitScale.ToString(CultureInfo.InvariantCulture.NumberFormat) +
                                                "," + CSubUnit.SubUnit.SubUnitOffset.ToString(CultureInfo.InvariantCulture.NumberFormat) + "," + false + ")";
                                    OleDbCmd.ExecuteNonQuery();
                                }
                            }
                        }

                        //renumber the subunits starting from 1
                        DataSet DS = new DataSet();
                        // OleDbCommandBuilder derives the UPDATE statements from this SELECT. For
                        // that it needs the query to return a primary key or unique column.
                        OleDbDataAdapter TaValues = new OleDbDataAdapter("SELECT * FROM tbl_sun WHERE sun_unit=" + uinfo.Unit + " ORDER BY SUN_SUBUNIT", OleDbCmd.Connection);
                        OleDbCommandBuilder DA_CB = new OleDbCommandBuilder(TaValues);
                        TaValues.Fill(DS, "TBL_SUN");
                        for (int j = 0; j < DS.Tables[0].Rows.Count; j++)
                        {
                            DataRow row = DS.Tables[0].Rows[j];
                            // Rows are renumbered to match their sorted position, so numbers 1, 3,
                            // 1000 become 1, 2, 3. Only rows whose number changes are modified,
                            // and Update sends statements just for those.
                            if ((int)row["SUN_SUBUNIT"] != j + 1)
                            {
                                row["SUN_SUBUNIT"] = j + 1;
                            }
                        }
                        TaValues.Update(DS, "TBL_SUN");

                        DS.Dispose();
                        TaValues.Dispose();
                        DA_CB.Dispose();
                    }
                }
            }
            catch (Exception errMsg)
            {
                RetVal = false;
                // The failing method and type names are taken through reflection and passed to
                // PromptErrorMsg.
                PromptErrorMsg(errMsg, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                // The connection is closed here on both the success and the error path.
                OleDbCmd.Connection.Close();
                OleDbCmd.Dispose();
            }
            return RetVal;
        }

        /// <summary>
        /// 
        /// For Graph Unit Editor
        /// 
        /// </summary>
        public int GetNextAvailableUnitNumber()
        {
            // 1000 is returned when the query fails or returns no row.
            int RetVal = 1000;
            OleDbCommand OleDbCmd = new OleDbCommand();
            OleDbCmd.Connection = OpenConnection();
            try
            {
                OleDbCmd.CommandText = "SELECT MAX([UNI_UNIT]) FROM TBL_UNI";
                OleDbDataReader recordset = OleDbCmd.ExecuteReader();
                if (recordset.Read())
                {
                    RetVal = recordset.GetInt32(0);
                }
                recordset.Close();
            }
            catch (Exception errMsg)
            {
                PromptErrorMsg(errMsg, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                OleDbCmd.Connection.Close();
                OleDbCmd.Dispose();
            }

            // The result is always at least 1000. A maximum of 1005 gives 1006, while a maximum of
            // 12 gives 1000.
            if (RetVal < 1000)
                return 1000;

            return RetVal+1;
        }

        public bool AddChannelToDB(int ID, string Desc, int Unit)
        {
            bool RetVal = true;
            string existingDescription = "";
            int existingUnit = 0;

            // If GetChannelInfo reports a channel with this ID, the method returns false without
            // writing anything.
            if (GetChannelInfo(ID, ref existingDescription, ref existingUnit))
                return (false);

            OleDbCommand OleDbCmd = new OleDbCommand();
            OleDbCmd.Connection = OpenConnection();
            try
            {
                // Only the description needs quote doubling, because ID and Unit are integers.
                OleDbCmd.CommandText = "INSERT INTO tbl_channel (CH_ID,CH_DESC, CH_UNIT) VALUES (" + ID + ",'" + Desc.Replace("'", "''") + "'," + Unit + " )";
                OleDbCmd.ExecuteNonQuery();
            }
            catch (Exception errMsg)
            {
                RetVal = false;
                PromptErrorMsg(errMsg, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                OleDbCmd.Connection.Close();
                OleDbCmd.Dispose();
            }
            return RetVal;
        }

        /// <summary>
        /// Each element of subunitlist must be a StruSubUnitInfo whose SubUnit number is already
        /// set; the callers in this file number them 1, 2, 3. The unit row is inserted first, then
        /// its subunits.
        /// </summary>
        public bool AddUnitToDB(ref StruUnitInfo UnitInfo, ref ArrayList subunitlist)
        {
            bool RetVal = true;
            OleDbCommand OleDbCmd = new OleDbCommand();
            OleDbCmd.Connection = OpenConnection();
            try
            {
                OleDbCmd.CommandText = "INSERT INTO tbl_uni (UNI_UNIT,UNI_DESCRIPTION) VALUES (" +
                    UnitInfo.Unit + ",'" + UnitInfo.UnitDescription.Replace("'", "''") + "')";
                OleDbCmd.ExecuteNonQuery();

                int i;
                for (i = 0; i < subunitlist.Count; i++)
                {
                    StruSubUnitInfo subunitinfo;
                    subunitinfo = (StruSubUnitInfo)subunitlist[i];
                    OleDbCmd.CommandText = "INSERT INTO tbl_sun (SUN_UNIT,SUN_SUBUNIT,SUN_DESCRIPTION,SUN_SYMBOL,SUN_SCALE,SUN_OFFSET,SUN_FACTORY) VALUES (" +
                        UnitInfo.Unit + "," + subunitinfo.SubUnit + ",'" + subunitinfo.SubUnitDescription.Replace("'", "''") + "','" + subunitinfo.SubUnitSymbol.Replace("'", "''") + "'," +
                        subunitinfo.SubUnitScale.ToString(CultureInfo.InvariantCulture.NumberFormat) + "," + subunitinfo.SubUnitOffset.ToString(CultureInfo.InvariantCulture.NumberFormat) + "," + subunitinfo.SubFactory + ")";
                    OleDbCmd.ExecuteNonQuery();
                }

                // Template numbers are all collected and the reader is closed first, because the
                // same command and connection are reused for the inserts that follow.
                OleDbCmd.CommandText = "SELECT tem_number FROM tbl_tem";
                OleDbDataReader OleRecordset = OleDbCmd.ExecuteReader();

                ArrayList tlist = new ArrayList();

                while (OleRecordset.Read())
                {
                    tlist.Add(OleRecordset.GetInt32(0));
                }
                OleRecordset.Close();

                for (i = 0; i < tlist.Count; i++)
                {
                    // Every template gets an axis row for the new unit: default subunit 1,
                    // precision 2, and scale, max, min and plot style set to 0.
                    OleDbCmd.CommandText = "INSERT INTO tbl_axs( AXS_TEMPLATE, AXS_UNIT, AXS_DEFSUBUNIT, AXS_PRECISION, AXS_SCALE, AXS_MAX, AXS_MIN, AXS_PLOTSTYLE) VALUES (" +
                        (int)tlist[i] + "," + UnitInfo.Unit + "," + 1 + "," + 2 + "," + 0 + "," + 0 + "," + 0 + "," + 0 + ")";
                    OleDbCmd.ExecuteNonQuery();
                }
                tlist.Clear();


            }
            catch (Exception errMsg)
            {
                RetVal = false;
                PromptErrorMsg(errMsg, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                OleDbCmd.Connection.Close();
                OleDbCmd.Dispose();
            }
            return RetVal;
        }

        public bool AddEquationToDB(StruEquationInfo equinfo)
        {
            bool RetVal = true;
            OleDbCommand OleDbCmd = new OleDbCommand();
            OleDbCmd.Connection = OpenConnection();
            // Quotes are doubled once, before any query, so both inserts below use the escaped
            // text. The escaped values also stay in equinfo.
            equinfo.EqnSource = equinfo.EqnSource.Replace("'", "''");
            equinfo.EqnDescription = equinfo.EqnDescription.Replace("'", "''");
            try
            {
                // An EqnNumber of 0 asks for a new number, one past the highest equation number on
                // channel 0 with resolution 0. A maximum of 4 gives 5; when no such equation
                // exists, the number is 1.
                if (equinfo.EqnNumber == 0)
                {
                    OleDbCmd.CommandText = "SELECT tbl_equ.EQU_EQUATION FROM tbl_equ INNER JOIN tbl_equlist ON tbl_equlist.EQULIST_ID = tbl_equ.EQU_EQUID WHERE tbl_equ.EQU_CHANNEL=0 AND tbl_equlist.EQULIST_RES=0";
                    OleDbDataReader OleRecordset = OleDbCmd.ExecuteReader();
                    // This first query only checks that matching rows exist; the second one
                    // fetches the maximum.
                    if (OleRecordset.HasRows)
                    {
                        OleRecordset.Close();
                        OleDbCmd.CommandText = "SELECT MAX([EQU_EQUATION]) FROM tbl_equ INNER JOIN tbl_equlist ON tbl_equlist.EQULIST_ID = tbl_equ.EQU_EQUID WHERE tbl_equ.EQU_CHANNEL=0 AND tbl_equlist.EQULIST_RES=0";
                        OleRecordset = OleDbCmd.ExecuteReader();
                        if (OleRecordset.HasRows)
                        {
                            if (OleRecordset.Read())
                            {
                                // GetInt16 requires EQU_EQUATION to come back as a 16-bit integer.
                                equinfo.EqnNumber = OleRecordset.GetInt16(0);
                                equinfo.EqnNumber = equinfo.EqnNumber + 1;
                            }
                        }
                        else
                        {
                            equinfo.EqnNumber = 1;
                        }
                        OleRecordset.Close();
                    }
                    else
                    {
                        OleRecordset.Close();
                        equinfo.EqnNumber = 1;
                    }
                }
                // Existing rows with the same GUID are deleted from both tables before the inserts
                // below. Saving an equation therefore replaces any earlier entry with that
                // EqnGUID.
                OleDbCmd.CommandText = "SELECT * FROM tbl_equlist WHERE tbl_equlist.EQULIST_ID='" + equinfo.EqnGUID + "'";
                OleDbDataReader OleRecordset2 = OleDbCmd.ExecuteReader();
                if (OleRecordset2.HasRows)
                {
                    OleRecordset2.Close();
                    OleDbCmd.CommandText = "DELETE FROM tbl_equlist WHERE tbl_equlist.EQULIST_ID ='" + equinfo.EqnGUID + "'";
                    OleDbCmd.ExecuteNonQuery();
                }
                else
                {
                    OleRecordset2.Close();
                }

                OleDbCmd.CommandText = "SELECT * FROM tbl_equ WHERE tbl_equ.EQU_EQUID='" + equinfo.EqnGUID + "'";
                OleDbDataReader OleRecordset3 = OleDbCmd.ExecuteReader();
                if (OleRecordset3.HasRows)
                {
                    OleRecordset3.Close();
                    OleDbCmd.CommandText = "DELETE FROM tbl_equ WHERE tbl_equ.EQU_EQUID ='" + equinfo.EqnGUID + "'";
                    OleDbCmd.ExecuteNonQuery();
                }
                else
                {
                    OleRecordset3.Close();
                }

                // EqnFactory is written as the string form of its value, and the resolution is
                // stored with the list entry.
                OleDbCmd.CommandText = "INSERT INTO tbl_equlist (EQULIST_ID,EQULIST_FACTORY,EQULIST_DESC,EQULIST_SOURCE,EQULIST_UNIT, EQULIST_RES) VALUES ('" +
                    equinfo.EqnGUID + "'," + equinfo.EqnFactory + ",'" + equinfo.EqnDescription + "','" + equinfo.EqnSource + "'," + equinfo.EqnUnitNumber + "," + equinfo.LoggerResolution + ")";
                OleDbCmd.ExecuteNonQuery();
                // This link row ties the channel type and equation number to the GUID of the list
                // entry just inserted.
                OleDbCmd.CommandText = "INSERT INTO tbl_equ (EQU_CHANNEL,EQU_EQUATION,EQU_EQUID) VALUES (" + equinfo.EqnChannelType + "," + equinfo.EqnNumber + ",'" + equinfo.EqnGUID + "')";
                OleDbCmd.ExecuteNonQuery();
            }
            catch (Exception errMsg)
            {
                RetVal = false;
                PromptErrorMsg(errMsg, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                OleDbCmd.Connection.Close();
                OleDbCmd.Dispose();
            }
            return RetVal;
        }

        public bool GetUnitListFromDB(ref ArrayList unitlist)
        {
            bool RetVal = true;
            OleDbCommand OleDbCmd = new OleDbCommand();
            OleDbCmd.Connection = OpenConnection();
            // Sorting happens on the raw stored descriptions, before TranslateFactoryInformation
            // changes them, so the returned order follows the stored text.
            OleDbCmd.CommandText = "SELECT tbl_uni.UNI_UNIT, tbl_uni.UNI_DESCRIPTION FROM tbl_uni ORDER BY tbl_uni.UNI_DESCRIPTION";
            try
            {
                OleDbDataReader OleRecordset = OleDbCmd.ExecuteReader();
                while (OleRecordset.Read())
                {
                    StruUnitInfo unitinfo = new StruUnitInfo();
                    unitinfo.Unit = OleRecordset.GetInt32(OleRecordset.GetOrdinal("UNI_UNIT"));
                    // Stored text is translated, trimmed, and has doubled quotes collapsed back to
                    // single ones, undoing the escaping used when writing.
                    unitinfo.UnitDescription = TranslateFactoryInformation(OleRecordset.GetString(OleRecordset.GetOrdinal("UNI_DESCRIPTION"))).Trim().Replace("''", "'");
                    // Results are appended to the caller's list, which is not cleared first.
                    unitlist.Add(unitinfo);
                }
                OleRecordset.Close();
            }
            catch (Exception errMsg)
            {
                RetVal = false;
                PromptErrorMsg(errMsg, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                OleDbCmd.Connection.Close();
                OleDbCmd.Dispose();
            }
            return RetVal;
        }

        public bool GetUnitListFromUnitSymbol(string unitsymbol, ref ArrayList unitlist)
        {
            bool RetVal = true;
            OleDbCommand OleDbCmd = new OleDbCommand();
            OleDbCmd.Connection = OpenConnection();
            // The list is cleared up front. When nothing matches, the caller gets an empty list;
            // if reading fails partway, it holds the rows read so far.
            unitlist.Clear();
            // The ? placeholder is positional: OleDb binds parameters by order, not by name. A
            // null symbol is sent as an empty string.
            OleDbCmd.CommandText = "SELECT DISTINCT  tbl_uni.UNI_UNIT, tbl_uni.UNI_DESCRIPTION FROM tbl_uni INNER JOIN tbl_sun ON tbl_uni.UNI_UNIT = tbl_sun.SUN_UNIT WHERE (((tbl_sun.SUN_SYMBOL)=?))";
            OleDbCmd.Parameters.AddWithValue("@symbol", unitsymbol ?? "");
            try
            {
                OleDbDataReader OleRecordset = OleDbCmd.ExecuteReader();
                // When no subunit has this symbol, the method returns false with an empty list.
                if (!OleRecordset.HasRows)
                {
                    OleRecordset.Close();
                    RetVal = false;
                }
                else
                {
                    while (OleRecordset.Read())
                    {
                        StruUnitInfo unitinfo = new StruUnitInfo();
                        unitinfo.Unit = OleRecordset.GetInt32(OleRecordset.GetOrdinal("UNI_UNIT"));
                        unitinfo.UnitDescription = TranslateFactoryInformation(OleRecordset.GetString(OleRecordset.GetOrdinal("UNI_DESCRIPTION"))).Trim().Replace("''", "'");
                        unitlist.Add(unitinfo);
                    }
                    OleRecordset.Close();
                }
            }
            catch (Exception errMsg)
            {
                RetVal = false;
                PromptErrorMsg(errMsg, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                OleDbCmd.Connection.Close();
                OleDbCmd.Dispose();
            }
            return RetVal;
        }

        public bool GetSubUnitInfo(int Unit, int SubUnit, ref StruSubUnitInfo SubUnitInfo)
        {
            bool RetVal = true;
            OleDbCommand OleDbCmd = new OleDbCommand();
            OleDbCmd.Connection = OpenConnection();
            // Only the first matching row is read.
            OleDbCmd.CommandText = "SELECT * FROM TBL_SUN WHERE SUN_UNIT =" + Unit + " AND SUN_SUBUNIT =" + SubUnit;
            try
            {
                OleDbDataReader recordset = OleDbCmd.ExecuteReader();
                if (recordset.Read())
                {
                    SubUnitInfo.Unit = recordset.GetInt32(recordset.GetOrdinal("SUN_UNIT"));
                    SubUnitInfo.SubUnit = recordset.GetInt32(recordset.GetOrdinal("SUN_SUBUNIT"));
                    // Description and symbol get the same translation, trimming and quote
                    // collapsing as the unit lists. SubFactory is not read from the row.
                    SubUnitInfo.SubUnitDescription = TranslateFactoryInformation(recordset.GetString(recordset.GetOrdinal("SUN_DESCRIPTION"))).Trim().Replace("''", "'");
                    SubUnitInfo.SubUnitSymbol = TranslateFactoryInformation(recordset.GetString(recordset.GetOrdinal("SUN_SYMBOL"))).Trim().Replace("''", "'");
                    SubUnitInfo.SubUnitScale = recordset.GetDouble(recordset.GetOrdinal("SUN_SCALE"));
                    SubUnitInfo.SubUnitOffset = recordset.GetDouble(recordset.GetOrdinal("SUN_OFFSET"));
                }
                else
                {
                    // When no row matches, the method returns false and SubUnitInfo keeps its
                    // previous values.
                    RetVal = false;
                }
                recordset.Close();
            }
            catch (Exception errMsg)
            {
                RetVal = false;
                PromptErrorMsg(errMsg, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                OleDbCmd.Connection.Close();
                OleDbCmd.Dispose();
            }
            return RetVal;
        }
        #endregion Methods
    }
}
