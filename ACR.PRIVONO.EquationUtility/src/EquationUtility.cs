/*
 * Starts the equation wizards and reads one equation's details from a password-protected Jet
 * database file, which it can also create with an empty five-table schema. Each wizard launcher
 * builds a form and shows it either modally or modeless. Any exception goes to the preferences
 * singleton's error prompt, and the Boolean launchers then return false. GetEquationInfo opens and
 * closes the shared PreferencesConnection through OpenConnection and CloseConnection, so calls on
 * one instance must not overlap: OpenConnection returns null while that connection is already
 * open. Unit and subunit lookups depend on the tbl_equlist row being read first.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Resources;
using System.Reflection;
using QWhale.Common;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.EquationUtility
{
    /// <summary>
    /// Equation utility class
    /// </summary>
    public class EquationUtility
    {
        /// <summary>
        /// Set once by the static initializer from the culture of the thread that first touches the
        /// class; later culture changes on any thread are not picked up.
        /// </summary>
        internal static CultureInfo CI = Thread.CurrentThread.CurrentCulture;
        /// <summary>
        /// Resources are looked up by name only on demand, so a base name that does not match the
        /// embedded resource fails at the first lookup, not here.
        /// </summary>
        internal static System.Resources.ResourceManager RM = new System.Resources.ResourceManager("ACR.PRIVONO.EquationUtility.LocString", Assembly.GetExecutingAssembly());

        /// <summary>
        /// database connection for dealing with preferences
        /// </summary>
        internal OleDbConnection PreferencesConnection = new OleDbConnection();

        /// <summary>
        /// flag indicating that the equation utility dll is loaded or not
        /// </summary>
        public static bool IsLoaded = false;

        /// <summary>
        /// enty point of equation utilty assembly
        /// </summary>
        public static EquationUtility EqnUtilitySingleton = null;

        #region Constructors
        /// <summary>
        ///constructor for EquationUtility 
        /// </summary>
        public EquationUtility()
        {
        }
        #endregion	// Constructors

        /// <summary>
        /// Import equation utility
        /// </summary>
        public Boolean ImportEquation(Form parent)
        {
            // True means only that nothing threw, not that an import happened. Any exception from
            // the wizards, including one raised while opening the follow-up editors, is reported
            // and turns into false.
            try
            {
                NewImportEquWizard importwizard = new NewImportEquWizard();

                // Cancelling the import dialog skips all follow-up editing and still returns true.
                if (importwizard.ShowDialog() == DialogResult.OK)
                {
                    // Follow-up editors open only when the wizard reports a failed compilation.
                    if (!importwizard.IsCompilationPassed())
                    {
                        // Each failed equation gets its own modeless wizard, so several windows
                        // can open at once. Compound equations (logger type 0 on channel 0) are
                        // found by number alone, others by logger type, channel type and number,
                        // and the wizard moves on a page only when that lookup succeeds.
                        ArrayList failedEquations = importwizard.GetFailedEquations();
                        for (int i = 0; i < failedEquations.Count; i++)
                        {
                            // Elements are unboxed as StruEquationInfo. Any other element type
                            // throws InvalidCastException, which ends the loop and leaves the
                            // remaining failed equations without an editor.
                            StruEquationInfo info = (StruEquationInfo)failedEquations[i];
                            if (info.EqnLoggerType == (int)EnumEqnLoggerType.COMPOUND && info.EqnChannelType == 0)
                            {
                                NewCompoundLineWizard wizard = new NewCompoundLineWizard();
                                wizard.Show();

                                wizard.JumptoEditor(info.EqnNumber);
                            }
                            else
                            {
                                NewEditEquWizard wizard = new NewEditEquWizard();
                                wizard.Show();

                                if (wizard.LocateEquation(info.EqnLoggerType, info.EqnChannelType, info.EqnNumber)) wizard.ShowNextPage();

                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception exc)
            {
                // The current method name and declaring type name are passed so the prompt can
                // name where the error arose.
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name,
                                    MethodInfo.GetCurrentMethod().DeclaringType.Name
                                    , OutputKey.EQUATION, true, false);
                return false;
            }

        }

        /// <summary>
        /// Import equation utility
        /// </summary>
        public Boolean ImportEquation(String filepath, Form parent)
        {
            try
            {
                // Same flow as the parameterless overload, except the import wizard is constructed
                // with filepath.
                NewImportEquWizard importwizard = new NewImportEquWizard(filepath);

                if (importwizard.ShowDialog() == DialogResult.OK)
                {
                    if (!importwizard.IsCompilationPassed())
                    {
                        ArrayList failedEquations = importwizard.GetFailedEquations();
                        for (int i = 0; i < failedEquations.Count; i++)
                        {
                            StruEquationInfo info = (StruEquationInfo)failedEquations[i];
                            if (info.EqnLoggerType == (int)EnumEqnLoggerType.COMPOUND && info.EqnChannelType == 0)
                            {
                                NewCompoundLineWizard wizard = new NewCompoundLineWizard();
                                wizard.Show();

                                wizard.JumptoEditor(info.EqnNumber);
                            }
                            else
                            {
                                NewEditEquWizard wizard = new NewEditEquWizard();
                                wizard.Show();
                                if (wizard.LocateEquation(info.EqnLoggerType, info.EqnChannelType, info.EqnNumber)) wizard.ShowNextPage();
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name,
                                    MethodInfo.GetCurrentMethod().DeclaringType.Name
                                    , OutputKey.EQUATION, true, false);
                return false;
            }

        }

        /// <summary>
        /// Edit Equation Utility
        /// </summary>
        public void EditEquation(Form parent)
        {
            // The editor is modeless, so this returns as soon as the form appears. A failure is
            // only reported, because the method returns nothing.
            try
            {
                NewEditEquWizard editequation = new NewEditEquWizard();
                editequation.Show();

            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name,
                                    MethodInfo.GetCurrentMethod().DeclaringType.Name
                                    , OutputKey.EQUATION, true, false);

            }
        }

        /// <summary>
        /// Add new Equation Utility
        /// </summary>
        public Boolean AddNewEquation(Form parent)
        {
            try
            {
                DialogResult dlgResult = DialogResult.Cancel;

                NewEquWizard addequation = new NewEquWizard();

                dlgResult = addequation.ShowDialog();

                // Editing follows only when the wizard reports the equation as empty and the
                // dialog was accepted. In every other case the method returns true and shows
                // nothing more.
                if (addequation.IsEmptyEquation() && dlgResult == DialogResult.OK)
                {
                    NewEditEquWizard editequation = new NewEditEquWizard();
                    StruEquationInfo equinfo = addequation.GetEquationInfo();

                    editequation.Show();

                    // Lookup is tried first with the selected subgroup plus the equation info,
                    // then with logger type, channel type and number. If both fail, the editor
                    // stays on its opening page.
                    if (editequation.LocateEquation(addequation.SelectedSubGroupInfo, equinfo))
                        editequation.ShowNextPage();
                    else if (editequation.LocateEquation(equinfo.EqnLoggerType, equinfo.EqnChannelType, equinfo.EqnNumber))
                        editequation.ShowNextPage();
                }
                return true;
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name,
                                    MethodInfo.GetCurrentMethod().DeclaringType.Name
                                    , OutputKey.EQUATION, true, false);
                return false;
            }
        }

        /// <summary>
        /// Compound line configuration wizard
        /// </summary>
        public Boolean CompoundLineWizard(Form parent)
        {
            try
            {
                // Shown modeless. True means only that the form was created and shown.
                NewCompoundLineWizard wizard = new NewCompoundLineWizard();
                wizard.Show();

                return true;
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name,
                                    MethodInfo.GetCurrentMethod().DeclaringType.Name
                                    , OutputKey.EQUATION, true, false);
                return false;
            }
        }

        /// <summary>
        /// Export equation utility
        /// </summary>
        public Boolean ExportEquation()
        {
            try
            {
                ExportEquWizard wizard = new ExportEquWizard();
                // Modal, and its result is not checked, so true does not mean anything was
                // exported.
                wizard.ShowDialog();

                return true;
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name,
                                    MethodInfo.GetCurrentMethod().DeclaringType.Name
                                    , OutputKey.EQUATION, true, false);
                return false;
            }
        }


        /// <summary>
        /// Shows the delete wizard modally and returns true once it closes, whatever the dialog
        /// result. False comes only from a reported exception.
        /// </summary>
        public Boolean DeleteEquation()
        {
            try
            {
                DeleteEquWizard wizard = new DeleteEquWizard();
                wizard.ShowDialog();

                return true;
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name,
                                    MethodInfo.GetCurrentMethod().DeclaringType.Name
                                    , OutputKey.EQUATION, true, false);
                return false;
            }
        }

        /// <summary>
        /// Get equation informaion
        /// </summary>
        public Boolean GetEquationInfo(String filename, ref StruEquationInfo equinfo)
        {
            // Ends true only when tbl_equlist has a row. A missing tbl_equ row leaves channel,
            // number and GUID untouched but does not make the result false.
            Boolean rval = false;
            int subnitCount = 0;
            object objConn;
            string strSQL;
            OleDbCommand cmd = new OleDbCommand();


            // Returns false with equinfo untouched when the shared connection is already open,
            // because OpenConnection then returns null.
            objConn = this.OpenConnection(filename);
            if (objConn == null) return false;

            cmd.Connection = (OleDbConnection)objConn;


            cmd.CommandText = "SELECT * FROM tbl_equ";
            try
            {
                // Only the first tbl_equ row is read; any further rows are ignored.
                OleDbDataReader rsequ = cmd.ExecuteReader();

                if (rsequ.Read())
                {
                    // GetInt32 and GetString throw on DBNull or on a column of another type. The
                    // exception leaves the method after the finally block has closed the
                    // connection.
                    equinfo.EqnChannelType = rsequ.GetInt32(rsequ.GetOrdinal("EQU_CHANNEL"));
                    equinfo.EqnNumber = rsequ.GetInt32(rsequ.GetOrdinal("EQU_EQUATION"));
                    equinfo.EqnGUID = rsequ.GetString(rsequ.GetOrdinal("EQU_EQUID"));
                }
                // Each reader is closed before the command runs its next query, because an
                // OleDbConnection allows only one open reader at a time.
                rsequ.Close();

                cmd.CommandText = "SELECT * FROM tbl_equlist";

                OleDbDataReader rsequlist = cmd.ExecuteReader();
                rval = rsequlist.Read();

                if (rval)
                {
                    equinfo.EqnSource = rsequlist.GetString(rsequlist.GetOrdinal("EQULIST_SOURCE"));
                    equinfo.EqnFactory = rsequlist.GetBoolean(rsequlist.GetOrdinal("EQULIST_FACTORY"));
                    equinfo.EqnDescription = rsequlist.GetString(rsequlist.GetOrdinal("EQULIST_DESC"));
                    equinfo.EqnUnitNumber = rsequlist.GetInt32(rsequlist.GetOrdinal("EQULIST_UNIT"));
                    equinfo.LoggerResolution = rsequlist.GetInt32(rsequlist.GetOrdinal("EQULIST_RES"));
                }
                rsequlist.Close();

                if (rval)
                {

                    // Example: EQULIST_RES 12 gives LOGGER_12BIT, 8 gives LOGGER_8BIT, and any
                    // other value, such as 10 or 0, falls to LOGGER_LEGACY.
                    if (equinfo.LoggerResolution == 12)           // 12-bit
                        equinfo.EqnLoggerType = (int)EnumEqnLoggerType.LOGGER_12BIT;
                    else if (equinfo.LoggerResolution == 8)       // 8-bit
                        equinfo.EqnLoggerType = (int)EnumEqnLoggerType.LOGGER_8BIT;
                    else                                          // Legacy
                        equinfo.EqnLoggerType = (int)EnumEqnLoggerType.LOGGER_LEGACY;

                    // Get unit
                    strSQL = "SELECT * FROM tbl_uni WHERE tbl_uni.UNI_UNIT=" + equinfo.EqnUnitNumber;

                    cmd.CommandText = strSQL;
                    OleDbDataReader rsuni = cmd.ExecuteReader();

                    // If no tbl_uni row matches the unit number, EqnUnitDescription keeps whatever
                    // value equinfo already held.
                    if (rsuni.Read())
                    {
                        equinfo.EqnUnitDescription = rsuni.GetString(rsuni.GetOrdinal("UNI_DESCRIPTION"));
                    }

                    rsuni.Close();

                    // Get unit, subunit
                    if (equinfo.EqnUnitNumber >= 1000)
                    {
                        // Subunits are fetched only for unit numbers of 1000 or more. Unit 999,
                        // for example, skips this block and leaves the DefSubUnit fields
                        // unchanged.
                        strSQL = "SELECT * FROM tbl_sun WHERE tbl_sun.SUN_UNIT=" + equinfo.EqnUnitNumber +
                                 " ORDER BY tbl_sun.SUN_SUBUNIT ASC";

                        cmd.CommandText = strSQL;
                        OleDbDataReader rssun = cmd.ExecuteReader();

                        subnitCount = 0;
                        while (rssun.Read())
                        {
                            StruSubUnitInfo info = new StruSubUnitInfo();
                            info.Unit = equinfo.EqnUnitNumber;
                            info.UnitDescription = equinfo.EqnUnitDescription;

                            // Get default subunit
                            if (subnitCount == 0)
                            {
                                // Because rows come sorted by SUN_SUBUNIT, the default is the
                                // lowest-numbered subunit. For example, stored subunits 3, 1 and 2
                                // give default 1 with that row's symbol, scale and offset.
                                equinfo.DefSubUnit = rssun.GetInt32(rssun.GetOrdinal("SUN_SUBUNIT"));
                                equinfo.DefSubUnitDescription = rssun.GetString(rssun.GetOrdinal("SUN_DESCRIPTION"));
                                equinfo.DefSubUnitSymbol = rssun.GetString(rssun.GetOrdinal("SUN_SYMBOL"));
                                equinfo.DefSubUnitScale = rssun.GetDouble(rssun.GetOrdinal("SUN_SCALE"));
                                equinfo.DefSubUnitOffset = rssun.GetDouble(rssun.GetOrdinal("SUN_OFFSET"));
                            }

                            // The count serves only to pick the first row as the default.
                            subnitCount++;
                        }

                        rssun.Close();
                    }

                }

            }
            catch (Exception exc)
            {
                rval = false;
                throw exc;
            }
            finally
            {
                // Runs on success and on failure. Closing cmd.Connection closes
                // PreferencesConnection itself, so the CloseConnection call that follows finds it
                // closed and does nothing.
                cmd.Connection.Close();
                cmd.Dispose();

                this.CloseConnection();
            }

            return rval;
        }

        /// <summary>
        /// Create new MS Access Database to store equation
        /// </summary>
        internal Boolean CreateEquationFile(String filename)
        {
            try
            {
                // Delete file if it already exists
                if (File.Exists(filename))
                {
                    // Any existing file at the path is deleted first, so calling this on an
                    // existing equation file discards all its contents.
                    File.Delete(filename);
                }

                ADOX.Catalog cat = new ADOX.Catalog();
                // Create a new database’s Connection. 
                string cnnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";Jet OLEDB:Database Password=<DB_PASSWORD>";


                // Creates the database with the Jet 4.0 provider and the same password string that
                // OpenConnection supplies. The two strings must stay identical, or GetEquationInfo
                // cannot open files made here.
                cat.Create(cnnStr);

                // Creat tbl_equlist
                ADOX.Table ADOX_table = new ADOX.Table();
                // Column names in all these tables must match the names GetEquationInfo passes to
                // GetOrdinal. EQULIST_ID is created but not read there.
                ADOX_table.Name = "tbl_equlist";
                ADOX_table.Columns.Append("EQULIST_ID", ADOX.DataTypeEnum.adVarWChar, 255);
                ADOX_table.Columns.Append("EQULIST_FACTORY", ADOX.DataTypeEnum.adBoolean, 1);
                ADOX_table.Columns.Append("EQULIST_DESC", ADOX.DataTypeEnum.adVarWChar, 255);
                // adLongVarWChar makes EQULIST_SOURCE a long text column, unlike the 255-character
                // adVarWChar columns beside it.
                ADOX_table.Columns.Append("EQULIST_SOURCE", ADOX.DataTypeEnum.adLongVarWChar, 1);
                ADOX_table.Columns.Append("EQULIST_UNIT", ADOX.DataTypeEnum.adInteger, 4);
                ADOX_table.Columns.Append("EQULIST_RES", ADOX.DataTypeEnum.adInteger, 4);
                cat.Tables.Append(ADOX_table);

                // Creat tbl_sun
                ADOX.Table ADOX_table1 = new ADOX.Table();
                ADOX_table1.Name = "tbl_sun";
                ADOX_table1.Columns.Append("SUN_UNIT", ADOX.DataTypeEnum.adInteger, 4);
                ADOX_table1.Columns.Append("SUN_SUBUNIT", ADOX.DataTypeEnum.adInteger, 4);
                ADOX_table1.Columns.Append("SUN_DESCRIPTION", ADOX.DataTypeEnum.adVarWChar, 255);
                ADOX_table1.Columns.Append("SUN_SYMBOL", ADOX.DataTypeEnum.adVarWChar, 255);
                ADOX_table1.Columns.Append("SUN_SCALE", ADOX.DataTypeEnum.adDouble, 8);
                ADOX_table1.Columns.Append("SUN_OFFSET", ADOX.DataTypeEnum.adDouble, 8);
                cat.Tables.Append(ADOX_table1);



                // Createt tbl_uni
                ADOX.Table ADOX_table2 = new ADOX.Table();
                ADOX_table2.Name = "tbl_uni";
                ADOX_table2.Columns.Append("UNI_UNIT", ADOX.DataTypeEnum.adInteger, 4);
                ADOX_table2.Columns.Append("UNI_DESCRIPTION", ADOX.DataTypeEnum.adVarWChar, 255);
                cat.Tables.Append(ADOX_table2);

                // Creat tbl_equ
                ADOX.Table ADOX_table3 = new ADOX.Table();
                // tbl_equ also gets logger description, channel description and channel unit
                // columns that GetEquationInfo does not read.
                ADOX_table3.Name = "tbl_equ";
                ADOX_table3.Columns.Append("EQU_CHANNEL", ADOX.DataTypeEnum.adInteger, 4);
                ADOX_table3.Columns.Append("EQU_EQUATION", ADOX.DataTypeEnum.adInteger, 4);
                ADOX_table3.Columns.Append("EQU_EQUID", ADOX.DataTypeEnum.adVarWChar, 255);
                ADOX_table3.Columns.Append("EQU_LOGGERDESC", ADOX.DataTypeEnum.adVarWChar, 255);
                ADOX_table3.Columns.Append("EQU_CHANNELDESC", ADOX.DataTypeEnum.adVarWChar, 255);
                ADOX_table3.Columns.Append("EQU_CHANNELUNIT", ADOX.DataTypeEnum.adInteger, 4);
                cat.Tables.Append(ADOX_table3);

                // Creat tbl_version
                ADOX.Table ADOX_table4 = new ADOX.Table();
                ADOX_table4.Name = "tbl_version";
                ADOX_table4.Columns.Append("VERSION_ID", ADOX.DataTypeEnum.adInteger, 4);
                cat.Tables.Append(ADOX_table4);


                // All tables are left empty; this method writes no rows.
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Open connection to equation file
        /// </summary>
        internal Object OpenConnection(String filename)
        {
            // conn stays null unless this call opens the connection. A connection that is already
            // open, connecting or executing therefore yields null, and callers treat null as
            // failure.
            Object conn = null;

            try
            {
                // A broken connection has to be closed before it can be reopened. Closing sets the
                // state to Closed, so the check below then reopens it.
                if (PreferencesConnection.State == ConnectionState.Broken)
                {
                    PreferencesConnection.Close();
                }

                if (PreferencesConnection.State == ConnectionState.Closed)
                {
                    // OleDbConnection rejects a change to ConnectionString while it is open, so
                    // the string is set only inside this Closed branch.
                    PreferencesConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";Jet OLEDB:Database Password=<DB_PASSWORD>";
                    PreferencesConnection.Open();
                    conn = PreferencesConnection;
                }

            }
            catch (Exception exc)
            {
                throw exc;
            }

            return conn;
        }

        /// <summary>
        /// Closes the shared connection only if it is not already closed, so repeated calls do
        /// nothing.
        /// </summary>
        internal void CloseConnection()
        {
            if (PreferencesConnection.State != ConnectionState.Closed)
                PreferencesConnection.Close();
        }



    }
}
