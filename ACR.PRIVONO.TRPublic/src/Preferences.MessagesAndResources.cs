using System;
using System.IO;
using System.Drawing.Text;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;

namespace ACR.PRIVONO.TRPublic
{
    /// <summary>
    /// Maintains persistent storage retrieval for user and application settings.
    /// </summary>
    public partial class Preferences
    {
        private partial struct structUIPreferences
        {
            private AppModeKey m_AppMode;
            //Recent Touched
            public bool GraphList;
            //Tooltips
            public bool Tooltips;
            //Embankment Partial Backup
            public bool PartialBackup;
            //Open multiple files in one graph window
            public bool OpenGraph;
            //Connect to sites with no Trends
            public bool AutoScanConnections;
            //Skin selections
            public SkinKey SkinSetting;
            //RealTime Graph always visible
            public bool RealtimeOnTop;
            //Collect single realtime
            public bool SingleRealtime;
            //Show RealTime Alarms
            public bool ShowRealtimeAlarms;
            //Show sub-unit parentheses
            public bool SubUnitParentheses;
            //Show Channel Numbers
            public bool UseChannelNums;
            //L&F
            public LookAndFeelEnum LookAndFeel;
            //Number of items in recent file list
            public int NumberRecentFiles;
            //ToolBar Style
            public ToolBarStylesEnum ToolbarStyle;
            public ToolBarSizeEnum ToolbarSize;
            //Shortcuts
            public bool ShortcutsExplorer;
            public bool ShortcutsConnections;
            public bool ShortcutsSites;
            public bool ShortcutsData;
            public bool ShortcutsDesktop;
            //Starting Shortcut Page
            public ShortcutsBarKey ShortcutsBarIndex;
            public ShortcutsBarKey ShortcutsBarLastIndex;
            //Messages
            public bool MessagesStatus;
            public bool MessagesDiagnostic;
            //Last Message Tab
            public MessageLogKey MessageLogIndex;
            public MessageLogKey MessageLogLastIndex;
            //Selected data folder
            public string DataFolder;
            //Show/Hide StatusBar
            public bool StatusBarMain, StatusBarGraph;
            //Dock Windows Placements
            public int DockLeftMinimum, DockBottomMinimum, DockRightMinimum;
            public int DockLeft, DockBottom, DockRight;
            //Form Sizes
            public FormWindowState WindowState;
            public int Width, Height, Left, Top;
            //Graph Form Sizes
            public FormWindowState GraphWindowState;
            public int GraphWidth, GraphHeight, GraphLeft, GraphTop;
            //ToolBar State
            public ToolBarStateKey ToolBarStateMainFile;
            public ToolBarStateKey ToolBarStateMainEdit;
            public ToolBarStateKey ToolBarStateMainView;
            public ToolBarStateKey ToolBarStateMainTools;
            public ToolBarStateKey ToolBarStateMainEquations;
            public ToolBarStateKey ToolBarStateMainHelp;
            //Recent Files
            public ArrayList RecentFileList;

            /// <summary>
            /// The parameter value is not used; this constructor exists so the struct can be given
            /// its defaults, which a parameterless struct constructor cannot do.
            /// </summary>
            public structUIPreferences(bool initialize)
            {
                m_AppMode = AppModeKey.None;
                GraphList = true;
                Tooltips = true;
                PartialBackup = true;
                OpenGraph = true;
                AutoScanConnections = false;
                SkinSetting = SkinKey.Gray_Blue_White;
                RealtimeOnTop = true;
                SingleRealtime = false;
                ShowRealtimeAlarms = false;
                SubUnitParentheses = false;
                UseChannelNums = false;
                LookAndFeel = LookAndFeelEnum.Office2007;
                // By default the recent-file list holds five entries.
                NumberRecentFiles = 5;
                ToolbarStyle = ToolBarStylesEnum.GRAPHANDTEXT;
                ToolbarSize = ToolBarSizeEnum.SMALL;
                ShortcutsExplorer = true;
                ShortcutsConnections = true;
                ShortcutsSites = true;
                ShortcutsData = true;
                ShortcutsDesktop = false;
                ShortcutsBarIndex = ShortcutsBarKey.LastAccessed;
                ShortcutsBarLastIndex = ShortcutsBarKey.TrendReaderTree;
                MessagesStatus = true;
                MessagesDiagnostic = true;
                MessageLogIndex = MessageLogKey.LastAccessed;
                MessageLogLastIndex = MessageLogKey.StatusLog;
                DataFolder = "";
                StatusBarMain = false;
                StatusBarGraph = true;
                // These are the smallest widths the docked panels can shrink to. DockLeft,
                // DockBottom and DockRight below are the starting widths.
                DockLeftMinimum = 40;
                DockBottomMinimum = 20;
                DockRightMinimum = 10;
                DockLeft = 228;
                DockBottom = 120;
                DockRight = 200;
                WindowState = FormWindowState.Maximized;
                Width = 800;
                Height = 600;
                Left = 0;
                Top = 0;
                GraphWindowState = FormWindowState.Maximized;
                GraphWidth = 800;
                GraphHeight = 600;
                GraphLeft = 0;
                GraphTop = 0;
                ToolBarStateMainFile = ToolBarStateKey.DockedVisible;
                ToolBarStateMainEdit = ToolBarStateKey.DockedVisible;
                ToolBarStateMainView = ToolBarStateKey.DockedVisible;
                ToolBarStateMainTools = ToolBarStateKey.DockedVisible;
                ToolBarStateMainEquations = ToolBarStateKey.DockedVisible;
                ToolBarStateMainHelp = ToolBarStateKey.DockedVisible;
                // The recent file list starts empty rather than null, so callers can add to it
                // without a null check.
                RecentFileList = new ArrayList();
            }
        }


        #region Load data files (DTA) to Data Exchange Graph Data Structures
        /// <summary>
        /// Prepares DL graph data to be transferred to the realtime graph.
        /// </summary>
        private void GetDataFileInfoDTA(String Filename, ref StruDLFTRWInfo DLFTRWStruct, ref bool ret)
        {
            try
            {
                // The DTA header is read by line position: line 1 is the description, line 2 the
                // time unit, line 3 the rate, line 4 the sample count, lines 5 to 10 the start
                // date and time parts. Line 0 is read but ignored, and reading stops once line 10
                // has been handled, so any sample data that follows is never read here.
                using (System.IO.StreamReader MyFile = new StreamReader(Filename))
                {
                    StruDLFTRWInfo.StruDLFTRWLogger MyDLLogger = new StruDLFTRWInfo.StruDLFTRWLogger();
                    DLFTRWStruct.Loggers = new System.Collections.ArrayList();
                    
                    StringBuilder _dateTime = new StringBuilder(21);
                    String line;
                    int x = 0;
                    int sampleRateMultiplier = 1;

                    while ((line = MyFile.ReadLine()) != null)
                    {
                        if (line != string.Empty && line != null)
                        {
                            switch (x)
                            {
                                case 1:
                                    // The description doubles as the graph title and as the hex
                                    // text the serial number is parsed from.
                                    DLFTRWStruct.GraphTitle = MyDLLogger.Description = line.Trim();
                                    // If the description is not valid hex, the serial number stays
                                    // 0 and an error is reported, but the import continues.
                                    MyDLLogger.SerialNumber = ParseSerialNumberFromSMTDTA(MyDLLogger.Description);
                                    break;
                                #region Sample Rate Line 2
                                case 2:
                                    // The comparison is case-insensitive but not trimmed, so "
                                    // HRS" or "HRS " with spaces falls through and the multiplier
                                    // stays 1.
                                    if (line.ToUpper() == "HRS")
                                    {
                                        // Any unit other than HRS or MIN leaves the multiplier at
                                        // 1, so the rate is taken as seconds.
                                        sampleRateMultiplier = 3600;
                                    }
                                    else if (line.ToUpper() == "MIN")
                                    {
                                        sampleRateMultiplier = 60;
                                    }
                                    break;
                                #endregion
                                #region Sample Rate (Always 1 NOW)
                                case 3:
                                    // The sample rate is stored in seconds. For example, "MIN"
                                    // followed by 5 gives 60 * 5 = 300 seconds. This relies on
                                    // line 2 having been read before line 3.
                                    MyDLLogger.SampleRate = (sampleRateMultiplier * System.Convert.ToInt32(line));
                                    break;
                                #endregion
                                #region Total Number Of Samples

                                case 4:
                                    MyDLLogger.Samples = System.Convert.ToInt32(line);
                                    break;
                                #endregion

                                #region Start Easy Date String
                                case 5:
                                    // Lines 5 to 10 build a date string in the form "a/b/c d:e:f",
                                    // read month first whatever the culture of the machine, as
                                    // local time that is kept in UTC.
                                    _dateTime.Append(line);
                                    break;
                                case 6:
                                    _dateTime.Append("/");
                                    _dateTime.Append(line);
                                    break;
                                case 7:
                                    _dateTime.Append("/");
                                    _dateTime.Append(line);
                                    break;
                                case 8:
                                    _dateTime.Append(" ");
                                    _dateTime.Append(line);
                                    break;
                                case 9:
                                    _dateTime.Append(":");
                                    _dateTime.Append(line);
                                    break;
                                case 10:
                                    _dateTime.Append(":");
                                    _dateTime.Append(line);
                                    _dateTime.Append(" ");
                                    // If any earlier numeric field failed to convert, the
                                    // exception has already jumped to the catch block, and this
                                    // line is never reached.
                                    MyDLLogger.StartTime = System.Convert.ToDateTime(_dateTime.ToString().Trim(), CultureInfo.InvariantCulture).ToUniversalTime();
                                    // The end time is the start time plus (Samples - 1) intervals.
                                    // For example, a rate of 60 seconds and 10 samples gives an
                                    // end time 540 seconds after the start. With 0 samples the end
                                    // time falls one interval before the start.
                                    MyDLLogger.EndTime = MyDLLogger.StartTime.AddSeconds(MyDLLogger.SampleRate * (MyDLLogger.Samples - 1));
                                    break;
                                #endregion

                                default:
                                    break;
                            }
                        }

                        // The line counter advances for blank lines as well, so a blank line in
                        // the header shifts every later field by one position and leaves that
                        // field unset.
                        x++;
                        // Once x passes 10 the loop exits, so at most eleven lines (0 to 10) are
                        // ever read from the file.
                        if (x > 10)
                        {
                            break;
                        }
                    }

                    // DTA files are treated as having a single temperature channel numbered 0.
                    StruDLFTRWInfo.StruDLFTRWLogger.StruDLFTRWChannels _myChan = new StruDLFTRWInfo.StruDLFTRWLogger.StruDLFTRWChannels();
                    _myChan.ChannelNumber = 0;
                    _myChan.ChannelDescription = "Temperature";

                    MyDLLogger.Channels = new ArrayList();
                    MyDLLogger.Channels.Add(_myChan);
                    MyDLLogger.Channels.TrimToSize();

                    // Each call replaces Loggers with a new list holding exactly one logger.
                    DLFTRWStruct.Loggers.Add(MyDLLogger);
                    DLFTRWStruct.Loggers.TrimToSize();

                    _dateTime.Length = 0;

                } //end using MyFile

            }
            catch (Exception ex)
            {
                // On any failure only ret is set to false. It is never set to true here, so the
                // caller must set it to true before calling, and DLFTRWStruct may be left partly
                // filled.
                ret = false;
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        } //closing Data Exchange GetDataFileInfoDTA Function

        #endregion

        #region SMT Database Related functions
        /// <summary>
        /// This receives a hex string from the SMT DTA file is converts is to a long (serial number).
        /// </summary>
        public long ParseSerialNumberFromSMTDTA(string aa_HexText)
        {
            long r_SerialNumber = 0;
            try
            {
                // AllowHexSpecifier accepts hex digits only, with no "0x" prefix, sign or
                // surrounding spaces, so any of those makes the parse fail.
                long HexSerialNumber = long.Parse(aa_HexText, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.NumberFormatInfo.InvariantInfo);
                r_SerialNumber = HexSerialNumber;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            // A return value of 0 means the parse failed. The failure has already been reported
            // through the error event.
            return r_SerialNumber;
        }
        #endregion

        #region Reading Strings from a backup file
        /// <summary>
        /// Reads a null terminated string from the binary file reader.
        /// </summary>
        /// <param name="binReader">The binary reader.</param>
        /// <returns>A null-terminated string.</returns>
        public string ReadStringFromLegacyFile(ref System.IO.BinaryReader binReader)
        {
            StringBuilder builder = new StringBuilder();
            // The loop checks for the terminator before it appends each character, so a string
            // that is empty in the file reads as empty text.
            while (binReader.PeekChar() != 0)
            {
                builder.Append(binReader.ReadChar());
            }
            // This consumes the zero terminator so the reader is left at the start of the next
            // field.
            binReader.ReadChar();
            return builder.ToString();
        }
        #endregion

        #region Compound Line Equation Related Functions

        /// <summary>
        /// Determines how many Registers we have for our Compound Line Equations
        /// The minimum results set from our table will be 1.
        /// </summary>
        public int CountCompoundLineEquations()
        {
            int _equCount = 0;

            OleDbCommand myCommand = new OleDbCommand();

            try
            {
                myCommand.Connection = this.OpenConnection();


                #region Console/Flash Equations
                myCommand.CommandText = "SELECT COUNT(*) as CNT FROM TBL_EQULIST WHERE EQULIST_RES=0";
              
                #endregion

                // COUNT(*) comes back from the OleDb provider as an int. If the cast fails, the
                // catch block turns the count into 0.
                _equCount = (int)myCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
                // Errors are not reported here; a count of 0 covers both "no rows" and "query
                // failed".
                _equCount = 0;
            }
            finally
            {
                // If OpenConnection threw before the assignment, Connection is still null and is
                // not closed.
                if (myCommand.Connection != null)
                {
                    myCommand.Connection.Close();
                }
                myCommand.Dispose();
            }
            return _equCount;

        }

        /// <summary>
        /// Gets the Compound Line Equations
        /// </summary>
        public bool GetCompoundLineEquations(ref ArrayList EquList)
        {
            bool retval = false;
            // The caller's list is cleared first, so even a failed call leaves it empty or partly
            // filled.
            EquList.Clear();
            OleDbCommand myCommand = new OleDbCommand();
            try
            {
                myCommand.Connection = this.OpenConnection();
                #region Console/Flash Equations
                // Only equations with EQULIST_RES = 0 are returned, which matches the filter used
                // by CountCompoundLineEquations.
                myCommand.CommandText = "SELECT tbl_equ.EQU_EQUATION, tbl_equ.EQU_EQUID, tbl_equlist.EQULIST_DESC, tbl_equlist.EQULIST_SOURCE FROM tbl_equlist INNER JOIN tbl_equ ON tbl_equlist.EQULIST_ID = tbl_equ.EQU_EQUID  WHERE tbl_equlist.EQULIST_RES=0";               
                #endregion

                OleDbDataReader MyDataReader;
                MyDataReader = myCommand.ExecuteReader();

                // With no rows, the method returns false even though the query itself succeeded.
                if (MyDataReader.HasRows)
                {
                    retval = true;
                    while (MyDataReader.Read())
                    {
                        StruEquationInfo _myEqnData = new StruEquationInfo();
                        // GetInt16 requires EQU_EQUATION to be a 16-bit column; any other type
                        // throws and ends the load.
                        _myEqnData.EqnNumber = MyDataReader.GetInt16(MyDataReader.GetOrdinal("EQU_EQUATION"));
                        _myEqnData.EqnDescription = TranslateFactoryInformation(MyDataReader.GetString(MyDataReader.GetOrdinal("EQULIST_DESC")).Trim());
                        _myEqnData.EqnGUID = MyDataReader.GetString(MyDataReader.GetOrdinal("EQU_EQUID"));
                        if (!MyDataReader.IsDBNull(MyDataReader.GetOrdinal("EQULIST_SOURCE")))
                        {
                            _myEqnData.EqnSource = MyDataReader.GetString(MyDataReader.GetOrdinal("EQULIST_SOURCE"));
                            // Doubled single quotes in the stored source are turned back into
                            // single quotes.
                            _myEqnData.EqnSource = _myEqnData.EqnSource.Replace("''", "'");
                        }
                        EquList.Add(_myEqnData);
                    }
                }
                MyDataReader.Close();
                EquList.TrimToSize();
            }
            catch (Exception ex)
            {
                retval = false;
                PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                if (myCommand.Connection != null)
                {
                    myCommand.Connection.Close();
                }
                myCommand.Dispose();
            }
            return retval;

        }

        #endregion

        /// <summary>
        /// Called by constructor to load error message resources into the appropriate accessor structures.
        /// </summary>
        private void LoadResourcesStructs()
        {
            try
            {
                // Each call stores the current-culture text and, through ref, overwrites
                // DefaultValue with the invariant text, so the default remains usable if the
                // culture lookup fails later.
                CommonMessages.ErrorLine1.ResourcedValue = GetResettingResource(CommonMessages.ErrorLine1.NameValue, ref CommonMessages.ErrorLine1.DefaultValue);
                CommonMessages.ErrorLine2.ResourcedValue = GetResettingResource(CommonMessages.ErrorLine2.NameValue, ref CommonMessages.ErrorLine2.DefaultValue);
                CommonMessages.ErrorLine3.ResourcedValue = GetResettingResource(CommonMessages.ErrorLine3.NameValue, ref CommonMessages.ErrorLine3.DefaultValue);
                CommonMessages.ErrorTitle.ResourcedValue = GetResettingResource(CommonMessages.ErrorTitle.NameValue, ref CommonMessages.ErrorTitle.DefaultValue);
                CommonMessages.AppName.ResourcedValue = GetResettingResource(CommonMessages.AppName.NameValue, ref CommonMessages.AppName.DefaultValue);
                CommonMessages.AppShort.ResourcedValue = GetResettingResource(CommonMessages.AppShort.NameValue, ref CommonMessages.AppShort.DefaultValue);
                CommonMessages.TemplateACR.ResourcedValue = GetResettingResource(CommonMessages.TemplateACR.NameValue, ref CommonMessages.TemplateACR.DefaultValue);
                CommonMessages.TemplateEditableACR.ResourcedValue = GetResettingResource(CommonMessages.TemplateEditableACR.NameValue, ref CommonMessages.TemplateEditableACR.DefaultValue);
                CommonMessages.TemplateFahrenheit.ResourcedValue = GetResettingResource(CommonMessages.TemplateFahrenheit.NameValue, ref CommonMessages.TemplateFahrenheit.DefaultValue);
                CommonMessages.TemplateEditableFahrenheit.ResourcedValue = GetResettingResource(CommonMessages.TemplateEditableFahrenheit.NameValue, ref CommonMessages.TemplateEditableFahrenheit.DefaultValue);
                CommonMessages.TemplateNew.ResourcedValue = GetResettingResource(CommonMessages.TemplateNew.NameValue, ref CommonMessages.TemplateNew.DefaultValue);
                CommonMessages.TemplateReadOnly.ResourcedValue = GetResettingResource(CommonMessages.TemplateReadOnly.NameValue, ref CommonMessages.TemplateReadOnly.DefaultValue);
            }
            catch (Exception ex)
            {
                PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
 
            }
        }

        #region XML Resource Handling Subroutines
        /// <summary>
        /// For use with xml text, replaces invalid characters like '<' (lt), with '&lt;'.
        /// Invalid characters cannot be entered as properties within the Visual Studio Designer
        /// because they confuse the parser.
        /// </summary>
        /// <param name="isReplaceInvalids">True for replacing invalids with normals, false for replacing normals with invalids. Useful when retrieving text from XML and takes up 1 extra space.</param>
        /// <param name="xmlStringInfo">The string to be modified.</param>
        /// <returns>A modified string with invalid characters removed.</returns>
        /// <remarks>This version of the function will update the text of normal characters it finds from its set
        /// with that of the invalid.  This is useful if manually editing the XML file, which is often helpful for
        /// seeing how the text will display.</remarks>
        public static string ReplaceXmlInvalids(bool isReplaceInvalids, string xmlStringInfo)
        {
            string _returnString = "";
             try
            {
                if (xmlStringInfo != null && xmlStringInfo.Length > 0)
                {
                    // XmlInvalids and XmlValids are parallel arrays, and entries at the same index
                    // form a pair. Replacements are applied in array order, so one pair's output
                    // can be matched again by a later pair.
                    for (int i = 0; i < XmlInvalids.Length; i++)
                    {
                   
                        if (isReplaceInvalids)
                        {
                            xmlStringInfo = xmlStringInfo.Replace(XmlInvalids[i], XmlValids[i]);
                        }
                        else
                        {
                            xmlStringInfo = xmlStringInfo.Replace(XmlValids[i], XmlInvalids[i]);
                        }
                    } //end for

                    // Null or empty input returns an empty string rather than null. Any exception
                    // also returns an empty string and loses the input.
                    _returnString = xmlStringInfo;
                } //end if
            }
            catch (Exception ex)
            {

            }
            return _returnString;
        } //end ReplaceXmlInvalids

        /// <summary>
        /// Used only for the special circumstance when we aren't sure what kind of
        /// hard text is necessary to replace.
        /// </summary>
        public static string ReplaceXmlInvalids(bool isReplaceInvalids, string xmlStringInfo, InvalidXmlCharKey invalidKey)
        {
            string _returnString = "";
            try
            {
                if (xmlStringInfo != null && xmlStringInfo.Length > 0)
                {
                        if (isReplaceInvalids)
                        {
                            // The enum value is used directly as an index into both arrays, so the
                            // order of InvalidXmlCharKey must match the order of the arrays.
                            xmlStringInfo = xmlStringInfo.Replace(XmlInvalids[(int)invalidKey], XmlValids[(int)invalidKey]);
                        }
                        else
                        {
                            xmlStringInfo = xmlStringInfo.Replace(XmlValids[(int)invalidKey], XmlInvalids[(int)invalidKey]);
                        }
                    _returnString = xmlStringInfo;
                } //end if
            }
            catch (Exception ex)
            {

            }
            return _returnString;
        } //end ReplaceXmlInvalids
        /// <summary>
        /// Used for retrieving resources from Resource XML files.
        /// </summary>
        /// <param name="resourceName">The string as it appears in the XML file.</param>
        /// <param name="resourceDefault">The default value to be returned in case of failure(English)</param>
        /// <returns>A string retrieved by resourceName, if retrieval failed, resourceDefault will be returned.</returns>
        public static string GetResource(string resourceName, string resourceDefault)
        {
            // A missing key, a missing resource file or any exception all fall back to
            // resourceDefault.
            string _returnString = resourceDefault;
            
            try
            {
                string resourceText = "";

                // An empty resource string is treated like a missing one, and the default is used
                // instead.
                resourceText = RM.GetString(resourceName, CI);

                if (resourceText != null && resourceText.Length > 0)
                {
                    _returnString = resourceText;
                }

            }
            catch (Exception ex)
            {
            }
            return _returnString;
        } //end Public GetResource

        /// <summary>
        /// Used for retrieving resources from Resource XML files.
        /// </summary>
        /// <param name="argResName">The string as it appears in the XML file.</param>
        /// <param name="argResDefault">The default value to be returned in case of failure(English)</param>
        /// <returns>A string retrieved by argResName, if retrieval failed, argResDefault will be returned.</returns>
        public static string GetResource(string argResName, string argResDefault, ResourceManager argRM, System.Globalization.CultureInfo argCI)
        {
            string _returnString = argResDefault;

            try
            {
                string resourceText = "";

                resourceText = argRM.GetString(argResName, argCI);

                if (resourceText != null && resourceText.Length > 0)
                {
                    _returnString = resourceText;
                }

            }
            catch (Exception ex)
            {
            }
            return _returnString;
        } //end Public GetResource



        /// <summary>
        /// Used to reset the default value structs to english based on current culture.
        /// </summary>
        /// <param name="resourceName">The string as it appears in the XML file.</param>
        /// <param name="resourceDefault">The default value to be returned in case of failure(English)</param>
        /// <returns>A string retrieved by resourceName, (in English), if retrieval failed, resourceDefault will be returned.</returns>
        public static string GetInvariantResource(string resourceName, string resourceDefault)
        {
            string _returnString = resourceDefault;

            try
            {
                string resourceText = "";

                // The invariant culture resolves to the neutral resources, giving the base text
                // whatever the user's culture is.
                resourceText = RM.GetString(resourceName, CultureInfo.InvariantCulture);

                if (resourceText != null && resourceText.Length > 0)
                {
                    _returnString = resourceText;
                }

            }
            catch (Exception ex)
            {
            }
            return _returnString;
        } //end Public GetInvariantResource

        /// <summary>
        /// Used to reset the default value structs to english based on current culture.
        /// </summary>
        /// <param name="resourceName">The string as it appears in the XML file.</param>
        /// <param name="resourceDefault">The default value to be returned in case of failure(English)</param>
        /// <returns>A string retrieved by resourceName, (in English), if retrieval failed, resourceDefault will be returned.</returns>
        public static string GetInvariantResource(string resourceName, string resourceDefault, ResourceManager argRM)
        {
            string _returnString = resourceDefault;

            try
            {
                string resourceText = "";

                resourceText = argRM.GetString(resourceName, CultureInfo.InvariantCulture);

                if (resourceText != null && resourceText.Length > 0)
                {
                    _returnString = resourceText;
                }

            }
            catch (Exception ex)
            {
            }
            return _returnString;
        } //end Public GetInvariantResource

        /// <summary>
        /// A convenience routine that calls GetResource for the current culture
        /// and resets the default to the invariant resource value.
        /// </summary>
        public static string GetResettingResource(string resourceName, ref string resourceDefault)
        {
            string _returnString = resourceDefault;

            try
            {
                // The culture lookup runs first, using the old default. The default is then
                // replaced with the invariant text.
                _returnString = GetResource(resourceName, resourceDefault);
                resourceDefault = GetInvariantResource(resourceName, resourceDefault);

            }
            catch (Exception ex)
            {
            }
            return _returnString;
        } //end GetResettingResource

        /// <summary>
        /// A convenience routine that calls GetResource for the given culture
        /// and resets the default to the invariant resource value.
        /// </summary>
        public static string GetResettingResource(string resourceName, ref string resourceDefault, ResourceManager argRM, System.Globalization.CultureInfo argCI)
        {
            string _returnString = resourceDefault;

            try
            {
                _returnString = GetResource(resourceName, resourceDefault, argRM, argCI);
                resourceDefault = GetInvariantResource(resourceName, resourceDefault, argRM);

            }
            catch (Exception ex)
            {
            }
            return _returnString;
        } //end GetResettingResource

        #endregion

        /// <summary>
        /// When given a specific logger name, returns the locally defined global name for that unit.
        /// </summary>
        public string GetDefaultLoggerName(string loggerName)
        {
            string _globalName = "";
            try
            {
                System.Collections.ArrayList _fieldsResults = new System.Collections.ArrayList();
                string[] _getTheseFields = {"*",
                                            "tbl_logger_settings",
                                            "tbl_logger_settings.LOGGER_NAME",
                                            "tbl_logger_settings.LOGGER_FLAG",
                                            "LOCAL_NAME"};
                // The array entries are, in order: the select list, the table, the name column,
                // the flag column, and the column to return. Only the first matching row is used.
                _fieldsResults = InfoQuery(_getTheseFields, loggerName, true);
                if (_fieldsResults.Count > 0)
                {
                    _globalName = (string)_fieldsResults[0];
                }
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            return _globalName;
        } //end public GetDefaultLoggerName

        /// <summary>
        /// Used as single point of access on TBL_LOGGER_SETTINGS table 
        /// Only strings will be returned no matter the data type
        /// </summary>
        private ArrayList InfoQuery(string[] argFields, string searchName, bool isFlagged)
        {
            ArrayList _retArr = new ArrayList();
            OleDbConnection cnnDb = new OleDbConnection();
            try
            {
                if (OpenDbConnection(ref cnnDb))
                {

                    OleDbCommand sqlCmd = new OleDbCommand();
                    sqlCmd.Connection = cnnDb;
                    sqlCmd.CommandType = CommandType.Text;
                    // Only the name is passed as a parameter; the other parts are joined into the
                    // SQL text. The bool becomes the text "True" or "False" in the SQL.
                    sqlCmd.CommandText = "SELECT " + argFields[0] + " FROM " + argFields[1] + " WHERE " + argFields[2] + " = ? AND " + argFields[3] + " = " + isFlagged;
                    // A null name is searched for as an empty string.
                    sqlCmd.Parameters.AddWithValue("?", searchName ?? string.Empty);
                    OleDbDataReader myResults = sqlCmd.ExecuteReader();
                    if (myResults.HasRows)
                    {
                        string _tmpRet;
                        while (myResults.Read())
                        {
                            _tmpRet = "";
                            // GetString throws InvalidCastException on a DBNull or non-string
                            // value. The catch block below swallows it and returns the rows
                            // collected so far.
                            _tmpRet = myResults.GetString(myResults.GetOrdinal(argFields[4]));
                            // Empty values are skipped, so the list holds only non-empty strings.
                            if (_tmpRet.Length > 0)
                            {
                                _retArr.Add(_tmpRet);
                            }
                        }
                    }
                    myResults.Close();
                }
            }
            catch (InvalidCastException cast)
            {
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            finally
            {
                // The connection is closed even if opening it failed. In that case Close does
                // nothing.
                cnnDb.Close();
            }
            return _retArr;
        } //end TBL_LOGGER Field Query

        #region OpenDatabaseConnection
        /// <summary>
        /// Opens a connection to the preferences database using the preferences connection string.
        /// </summary>
        /// <param name="dbConnection">A pre-initialized database connection object.</param>
        public bool OpenDbConnection(ref OleDbConnection dbConnection)
        {
            bool returnValue = false;
            try
            {
                // The current directory is reset before the connection string is built. This
                // suggests the string may depend on a relative path.
                PrefsSingleton.PresetCurrentDirectory("");
                dbConnection.ConnectionString = this.PreferencesConnectionString(true);
                dbConnection.Open();
                returnValue = true;
            }
            catch (Exception ex)
            {
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
            return returnValue;
        }

        #endregion

        #region OutputErrorMsg

        /// <summary>
        /// The add and remove accessors are synchronized on the instance, so subscribing and
        /// unsubscribing from different threads cannot lose a handler.
        /// </summary>
        public event EventHandler OutputErrorMsg
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                g = (EventHandler)Delegate.Combine(g, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                g = (EventHandler)Delegate.Remove(g, value);
            }
        }
        /// <summary>
        /// Creates the basic framework for an event to allow the OutputErrorMsg
        /// event to be called. From within this function, the current instance
        /// of OutputErrorMsg is called. If it is non-null, the subscriber(s) will be screaming
        /// for our info and will wire up to this function.
        /// This Function will be called by PromptErrorMsg subs.
        /// </summary>
        /// <param name="e">The message arguments to be output.</param>

        protected virtual void OnOutputErrorMsg(EventArgs e)
        {
            // g is read twice without a local copy, so removing a handler from another thread
            // between the check and the call can leave it null.
            if (g != null)
            {
                g(this, e);
            }
        }

        /// <summary>
        /// An implementation of the OnOutputErrorMessage function requiring a System.Exception and a basic message.
        /// Will return this information to subscribers. Last parameter is a flag as to whether or not to put the message
        /// in a message box (or stop it until there are no other messages showing).
        /// </summary>
        /// <param name="ex">The exception as received.</param>
        /// <param name="msgHeader">The custom message to add to the exceptions message</param>
        public void PromptErrorMsg(Exception ex, string msgHeader, OutputKey priority, bool argIsDetailed, bool boxed)
        {
            try
            {
                // This overload passes msgHeader as both the plain and the resourced header.
                MessageLogErrorArgs myErrLog = new MessageLogErrorArgs(ex, msgHeader, msgHeader, priority, argIsDetailed, boxed);
                OnOutputErrorMsg(myErrLog);
            }
            catch (Exception err)
            {
                // If the error report itself throws, this calls an overload that builds new args
                // and raises the same event. That overload does not report its own nested
                // failures again, so a handler that always throws nests only briefly.
                PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        } //end PromptErrorMsg (override)

        /// <summary>
        /// An implementation of the OnOutputErrorMessage function requiring a System.Exception and a basic message.
        /// Will return this information to subscribers. Last parameter is a flag as to whether or not to put the message
        /// in a message box (or stop it until there are no other messages showing).
        /// </summary>
        /// <param name="ex">The exception as received.</param>
        /// <param name="msgHeader">The custom message to add to the exceptions message</param>
        public void PromptErrorMsg(Exception ex, string msgHeader, string msgHeaderResourced, OutputKey priority, bool argIsDetailed, bool boxed)
        {
            try
            {
                MessageLogErrorArgs myErrLog = new MessageLogErrorArgs(ex, msgHeader, msgHeaderResourced, priority, argIsDetailed, boxed);
                OnOutputErrorMsg(myErrLog);
            }
            catch (Exception err)
            {
                if (msgHeader != MethodBase.GetCurrentMethod().Name)
                {
                    PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
                }
            }
        } //end PromptErrorMsg (override)

        /// <summary>
        /// The Pre-11 Style OutputErrorMsg that takes an ((int) Priority ) and a bool messageBoxFlag
        /// </summary>
        public void PromptErrorMsg(System.Exception ex, string msgHeader, int priority, bool boxed)
        {
            try
            {
                // The older int-priority overloads send OutputErrorMsgArgs, not
                // MessageLogErrorArgs, so subscribers must check which argument type they
                // received.
                OutputErrorMsgArgs myErrLog = new OutputErrorMsgArgs(ex, msgHeader, msgHeader, priority, boxed);
                OnOutputErrorMsg(myErrLog);
            }
            catch (Exception err)
            {
                PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        } //end PromptErrorMsg (override)

        /// <summary>
        /// The Pre-11 Style OutputErrorMsg that takes an ((int) Priority ) and a bool messageBoxFlag
        /// </summary>
        public void PromptErrorMsg(System.Exception ex, string msgHeader, string msgHeaderResourced, int priority, bool boxed)
        {
            try
            {
                OutputErrorMsgArgs myErrLog = new OutputErrorMsgArgs(ex, msgHeader, msgHeaderResourced, priority, boxed);
                OnOutputErrorMsg(myErrLog);
            }
            catch (Exception err)
            {
                PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        } //end PromptErrorMsg (override)

        #endregion

        #region OutputMsg
        public event EventHandler OutputMsg
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                h = (EventHandler)Delegate.Combine(h, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                h = (EventHandler)Delegate.Remove(h, value);
            }
        }
        /// <summary>
        /// Creates the basic framework for an event to allow the OutputMsg
        /// event to be called. From within this function, the current instance
        /// of OutputMsg is called. If it is non-null, the subscriber(s) will be screaming
        /// for our info and will wire up to this function.
        /// This Function will be called by PromptMsg subs.
        /// </summary>
        /// <param name="e">The message arguments to be output.</param>

        protected virtual void OnOutputMsg(EventArgs e)
        {
            if (h != null)
            {
                h(this, e);
            }
        }

        /// <summary>
        /// An implementation of the OnOutputMessage function requiring a message.
        /// Will return this information to subscribers.
        /// </summary>
        /// <param name="msg">The msg as received. This is the informational portion of the message.</param>
        /// <param name="priority">The message level as defined by ProcMessageLevel ms_Status.</param>
        public void PromptMsg(string msgHeader, string msg, OutputKey priority)
        {
            try
            {
                // msgHeader and msg are each used as both the plain and the resourced text.
                MessageLogArgs myMsg = new MessageLogArgs(msgHeader, msgHeader, msg, msg, priority);
                OnOutputMsg(myMsg);
            }
            catch (Exception err)
            {
                PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        } //end PromptMsg (override)

        /// <summary>
        /// An implementation of the OnOutputMessage function requiring a message.
        /// Will return this information to subscribers.
        /// </summary>
        /// <param name="msg">The msg as received. This is the informational portion of the message.</param>
        /// <param name="priority">The message level as defined by ProcMessageLevel ms_Status.</param>
        public void PromptMsg(string msgHeaderResourced, string msg, string msgResourced, OutputKey priority)
        {
            try
            {
                // The resourced header fills both header slots, so no separate unlocalized header
                // is sent.
                MessageLogArgs myMsg = new MessageLogArgs(msgHeaderResourced, msgHeaderResourced, msg, msgResourced, priority);
                OnOutputMsg(myMsg);
            }
            catch (Exception err)
            {
                PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        } //end PromptMsg (override)

        /// <summary>
        /// An implementation of the OnOutputMessage function requiring a message.
        /// Will return this information to subscribers.
        /// </summary>
        /// <param name="msg">The msg as received. This is the informational portion of the message.</param>
        /// <param name="priority">The message level as defined by ProcMessageLevel ms_Status.</param>
        public void PromptMsg(string msgHeader, string msgHeaderResourced, string msg, string msgResourced, OutputKey priority)
        {
            try
            {
                MessageLogArgs myMsg = new MessageLogArgs(msgHeader, msgHeaderResourced, msg, msgResourced, priority);
                OnOutputMsg(myMsg);
            }
            catch (Exception err)
            {
                PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        } //end PromptMsg (override)

        /// <summary>
        /// The Pre-11 Style OutputMsg that takes an ((int) Priority )
        /// </summary>
        public void PromptMsg(string msgHeader, string msg, int priority)
        {
            try
            {
                // The int-priority overloads send OutputMsgArgs rather than MessageLogArgs.
                OutputMsgArgs myOutput = new OutputMsgArgs(msgHeader, msgHeader, msg, msg, priority);
                OnOutputMsg(myOutput);
            }
            catch (Exception err)
            {
                PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        } //end PromptMsg (override)

        /// <summary>
        /// The Pre-11 Style OutputMsg that takes an ((int) Priority )
        /// </summary>
        public void PromptMsg(string msgHeaderResourced, string msg, string msgResourced, int priority)
        {
            try
            {
                OutputMsgArgs myOutput = new OutputMsgArgs(msgHeaderResourced, msgHeaderResourced, msg, msgResourced, priority);
                OnOutputMsg(myOutput);
            }
            catch (Exception err)
            {
                PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        } //end PromptMsg (override)

        /// <summary>
        /// The Pre-11 Style OutputMsg that takes an ((int) Priority )
        /// </summary>
        public void PromptMsg(string msgHeader, string msgHeaderResourced, string msg, string msgResourced, int priority)
        {
            try
            {
                OutputMsgArgs myOutput = new OutputMsgArgs(msgHeader, msgHeaderResourced, msg, msgResourced, priority);
                OnOutputMsg(myOutput);
            }
            catch (Exception err)
            {
                PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        } //end PromptMsg (override)

        #endregion
        /// <summary>
        /// Generator of error description text used by reporting forms.
        /// string msg = errorLine2 + errorLine1 + errorLine3.
        /// </summary>
        /// <param name="excpt">The received exception.</param>
        /// <param name="msg">The referenced message string to be output to the user.</param>
        public void GetFormattedErrorText(Exception excpt, ref string msg)
        {
            try
            {
                // The order here is line 2 (message), then line 1 (target site), then line 3
                // (stack trace). Each part is followed by two newlines.
                msg = string.Format(RM.GetString("ErrorLine2", CI),
                    excpt.Message) + '\n' + '\n';
                msg += string.Format(RM.GetString("ErrorLine1", CI),
                    excpt.TargetSite) + '\n' + '\n';
                msg += string.Format(RM.GetString("ErrorLine3", CI),
                    excpt.StackTrace) + '\n' + '\n';
            }
            catch (Exception ex)
            {
            }

        } //end public GetFormattedErrorText

        #region SetRealtimeTopMostOff

        public event EventHandler SetRealtimeTopMostOff
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                i = (EventHandler)Delegate.Combine(i, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                i = (EventHandler)Delegate.Remove(i, value);
            }
        }
        /// <summary>
        /// Listener to allow single-point control of the Realtime's top-most property.
        /// Intended for use with the File Open dialogs.
        /// </summary>

        protected virtual void OnSetRealtimeTopMostOff(EventArgs e)
        {
            if (i != null)
            {
                i(this, e);
            }
        }

        public void RealtimeTopMostOff()
        {
            try
            {
                // Handlers receive null EventArgs, so they must not dereference e.
                OnSetRealtimeTopMostOff(null);
            }
            catch (Exception ex)
            {
                PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        } //end RealtimeTopMostOff

        #endregion

        #region SetRealtimeTopMostOn

        public event EventHandler SetRealtimeTopMostOn
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                j = (EventHandler)Delegate.Combine(j, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                j = (EventHandler)Delegate.Remove(j, value);
            }
        }
        /// <summary>
        /// Listener to allow single-point control of the Realtime's top-most property.
        /// Intended for use with the File Open dialogs.
        /// </summary>

        protected virtual void OnSetRealtimeTopMostOn(EventArgs e)
        {
            if (j != null)
            {
                j(this, e);
            }
        }

        public void RealtimeTopMostOn()
        {
            try
            {
                // Handlers receive null EventArgs here too, so they must not dereference e.
                OnSetRealtimeTopMostOn(null);
            }
            catch (Exception ex)
            {
                PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        } //end RealtimeTopMostOn

        #endregion

    }//end class Preferences
}//end namespace
