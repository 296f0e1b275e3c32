/*
 * Reads logger, channel, equation and template catalog data from an OLE DB database, and loads GUI
 * preference values from an XML config file into OlympiaUIPreferences. Each query opens its own
 * connection through OpenConnection and builds its SQL by concatenating values into the text. It
 * fills a ref collection or ref values, reports exceptions through PromptErrorMsg, closes the
 * connection in finally and returns a success flag. On the XML side, GetGuiPreferences makes sure
 * the file exists and then hands it to GetGuiPreferencesFromXml, which passes each element to
 * SetGuiPreferences. That method matches the element name against known name lists and routes the
 * typed value to a SetGuiPreference overload. A file that cannot be read is deleted, written again
 * by SaveGuiPreferences and read once more.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using C1.Win.C1Command;
using Microsoft.Win32;

namespace ACR.PRIVONO.TRPublic
{
    public partial class Preferences
    {
        #region Database Information

        /// <summary>
        /// Builds the equation choices for one logger type and channel type. The logger type is
        /// first turned into a resolution, and if that lookup fails the method returns false
        /// without querying and without touching EquList. EquList is cleared only when the query
        /// returns rows, so an empty result leaves the caller's previous list in place and returns
        /// false. Each item's description gets the equation number appended, for example
        /// "Thermistor" with number 12 becomes "Thermistor  [12]".
        /// </summary>
        public bool GetApplicableEquations(int LoggerType, int ChannelType, ref ArrayList EquList)
        {
            bool ret = false;
            int Resolution = int.MinValue;
            if (this.GetLoggerResolution(LoggerType, ref Resolution))
            {
                OleDbCommand selectCommand = new OleDbCommand();
                try
                {
                    selectCommand.Connection = OpenConnection();

                    // Rows with EQU_CHANNEL 0 match every channel type, so the result mixes
                    // channel-specific equations with those that apply to all channels. Sorting by
                    // equation number gives the duplicate removal below a stable order.
                    selectCommand.CommandText = "SELECT tbl_equ.EQU_CHANNEL, tbl_equ.EQU_EQUATION, tbl_equ.EQU_EQUID, tbl_equlist.EQULIST_DESC, tbl_equlist.EQULIST_FACTORY FROM tbl_equ INNER JOIN tbl_equlist ON tbl_equlist.EQULIST_ID = tbl_equ.EQU_EQUID  WHERE tbl_equlist.EQULIST_RES = " + Resolution.ToString() + " AND (tbl_equ.EQU_CHANNEL=" + ChannelType.ToString() + " OR tbl_equ.EQU_CHANNEL=0) ORDER BY tbl_equ.EQU_EQUATION ASC";

                    OleDbDataReader reader = selectCommand.ExecuteReader();
                    if (reader.HasRows)
                    {
                        ret = true;
                        EquList.Clear();
                        while (reader.Read())
                        {
                            StruShortEquationInfo item = new StruShortEquationInfo();

                            item.EqnGUID = reader.GetString(reader.GetOrdinal("EQU_EQUID")).Trim(); 
                            item.EqnNumber = reader.GetInt16(reader.GetOrdinal("EQU_EQUATION"));
                            string desc = reader.GetString(reader.GetOrdinal("EQULIST_DESC")).Trim();
                            desc = this.TranslateFactoryInformation(desc);
                            item.EqnDescription = desc + "  [" + item.EqnNumber.ToString() + "]";
                            item.Factory = reader.GetBoolean(reader.GetOrdinal("EQULIST_FACTORY"));
                            item.ChannelType = reader.GetInt32(reader.GetOrdinal("EQU_CHANNEL"));

                            EquList.Add(item);
                        }
                        // The reader is closed before the duplicate pass because the rest of the
                        // work happens only on the in-memory list.
                        reader.Close();

                        // Removes later entries that share an equation number with an earlier one,
                        // keeping the first. After a removal, i-- cancels the loop's i++ so the
                        // same item is checked again. Example with numbers [3,3,3,5]: i=0 removes
                        // index 1 giving [3,3,5], i=0 again removes index 1 giving [3,5], i=0
                        // finds no match, and the loop ends.
                        for (int i = 0; i < EquList.Count - 1; i++)
                        {
                            StruShortEquationInfo item = (StruShortEquationInfo)EquList[i];

                            for (int j = i + 1; j < EquList.Count; j++)
                            {
                                StruShortEquationInfo comparer = (StruShortEquationInfo)EquList[j];
                                if (item.EqnNumber == comparer.EqnNumber)
                                {
                                    EquList.RemoveAt(j);
                                    i--;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        reader.Close();
                    }
                }
                catch (Exception ex)
                {
                    ret = false;
                    this.PromptErrorMsg(ex, "GetApplicableEquations", "Preferences", OutputKey.ErrorOutput, true, false);  
                }
                finally
                {
                    // Connection is still null when an exception came from OpenConnection itself,
                    // hence the check before Close.
                    if (selectCommand.Connection != null)
                        selectCommand.Connection.Close();
                    selectCommand.Dispose();
                }
            }
            return ret;
        }

        /// <summary>
        /// Answers whether an equation number is already used by the other group of equations at
        /// the logger's resolution. For ChannelType 0 (the all-channel group) it looks for the
        /// number among channel-specific rows. For any other channel type it looks among the
        /// channel-0 rows. If the resolution lookup fails, no query runs and the result is false.
        /// </summary>
        public bool IsEqnNumberExistInOthers(int LoggerType, int ChannelType, int EqnNumber)
        {
            bool ret = false;
            OleDbCommand selectCommand = new OleDbCommand();
            try
            {
                int Resolution = -1;
                if (this.GetLoggerResolution(LoggerType, ref Resolution))
                {
                    selectCommand.Connection = OpenConnection();
                    // The two branches are deliberately asymmetric. A general equation conflicts
                    // with any specific channel's equation, while a specific channel's equation
                    // only conflicts with general ones and not with other channels.
                    if (ChannelType == 0)
                    {
                        selectCommand.CommandText = "SELECT DISTINCT tbl_equ.EQU_EQUATION FROM tbl_equ " +
                            " INNER JOIN tbl_equlist ON tbl_equlist.EQULIST_ID = tbl_equ.EQU_EQUID " +
                            " WHERE tbl_equlist.EQULIST_RES = " + Resolution.ToString() +
                            " AND tbl_equ.EQU_EQUATION = " + EqnNumber.ToString() +
                            " AND tbl_equ.EQU_CHANNEL <> " + ChannelType.ToString() +
                            " ORDER BY tbl_equ.EQU_EQUATION ASC";
                    }
                    else
                    {
                        selectCommand.CommandText = "SELECT DISTINCT tbl_equ.EQU_EQUATION FROM tbl_equ " +
                            " INNER JOIN tbl_equlist ON tbl_equlist.EQULIST_ID = tbl_equ.EQU_EQUID " +
                            " WHERE tbl_equlist.EQULIST_RES = " + Resolution.ToString() +
                            " AND tbl_equ.EQU_EQUATION = " + EqnNumber.ToString() +
                            " AND tbl_equ.EQU_CHANNEL = 0 ORDER BY tbl_equ.EQU_EQUATION ASC";
                    }

                    OleDbDataReader reader = selectCommand.ExecuteReader();
                    // Only the existence of a row matters; no column is read.
                    if (reader.HasRows)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                ret = false;
                this.PromptErrorMsg(ex, "IsEqnNumberExistInOthers", "Preferences", OutputKey.ErrorOutput, true, false);  
            }
            finally
            {
                if (selectCommand.Connection != null)
                {
                    selectCommand.Connection.Close();
                }
                selectCommand.Dispose();
            }
            return ret;
        }

        /// <summary>
        /// Reads one channel's description and unit code by channel id. Both ref values are written
        /// only when a row is found. Otherwise they keep the caller's values and the method returns
        /// false. The connection is opened before the try, so a failure in OpenConnection reaches
        /// the caller instead of PromptErrorMsg.
        /// </summary>
        public bool GetChannelInfo(int id, ref string description, ref int unit)
        {
            bool ret = false;
            OleDbCommand selectCommand = new OleDbCommand();
            selectCommand.Connection = OpenConnection();
            selectCommand.CommandText = "SELECT tbl_channel.CH_DESC, tbl_channel.CH_UNIT FROM tbl_channel WHERE tbl_channel.CH_ID=" + id;

            try
            {
                OleDbDataReader reader = selectCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    if (reader.Read())
                    {
                        ret = true;
                        // The description is trimmed and then passed through
                        // TranslateFactoryInformation, as every description read in this region is
                        // except the sub-group ones.
                        description = reader.GetString(reader.GetOrdinal("CH_DESC")).Trim();
                        description = this.TranslateFactoryInformation(description);
                        unit = reader.GetInt32(reader.GetOrdinal("CH_UNIT"));
                    }
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                ret = false;
                this.PromptErrorMsg(ex, "GetChannelInfo", "Preferences", OutputKey.ErrorOutput, true, false);  
            }
            finally
            {
                selectCommand.Connection.Close();
                selectCommand.Dispose();
            }

            return ret;
        }

        /// <summary>
        /// Reads one logger's description and resolution by logger id. The ref values are written
        /// only when a matching row exists, and a missing id returns false with them unchanged.
        /// </summary>
        public bool GetLoggerInfo(int id, ref string description, ref int resolution)
        {
            bool ret = false;
            OleDbCommand selectCommand = new OleDbCommand();

            try
            {
                selectCommand.Connection = OpenConnection();
                selectCommand.CommandText = "SELECT tbl_logger.LOGGER_DESC, tbl_logger.LOGGER_RES FROM tbl_logger WHERE tbl_logger.LOGGER_ID=" + id;

                OleDbDataReader reader = selectCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    if (reader.Read())
                    {
                        ret = true;
                        description = reader.GetString(reader.GetOrdinal("LOGGER_DESC")).Trim();
                        description = this.TranslateFactoryInformation(description);
                        resolution = reader.GetInt32(reader.GetOrdinal("LOGGER_RES"));
                    }
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                ret = false;
                this.PromptErrorMsg(ex, "GetLoggerInfo", "Preferences", OutputKey.ErrorOutput, true, false);  
            }
            finally
            {
                if (selectCommand.Connection != null)
                    selectCommand.Connection.Close();
                selectCommand.Dispose();
            }

            return ret;
        }

        /// <summary>
        /// Fills LoggerList with every logger, keyed by LOGGER_ID with the translated description
        /// as value, in ascending id order. The list is cleared before querying, so on failure or
        /// an empty table it ends empty or partly filled. The result is true only if at least one
        /// row was read.
        /// </summary>
        public bool GetCompleteLoggerList(ref ListDictionary LoggerList)
        {
            bool ret = false;
            LoggerList.Clear();
            OleDbCommand selectCommand = new OleDbCommand();

            try
            {
                selectCommand.Connection = OpenConnection();
                selectCommand.CommandText = "SELECT tbl_logger.LOGGER_ID, tbl_logger.LOGGER_DESC FROM tbl_logger ORDER BY tbl_logger.LOGGER_ID ASC";

                OleDbDataReader reader = selectCommand.ExecuteReader();
                while (reader.Read())
                {
                    ret = true;
                    string desc = reader.GetString(reader.GetOrdinal("LOGGER_DESC")).Trim();
                    desc = this.TranslateFactoryInformation(desc);
                    // ListDictionary.Add throws on a key already present. That exception lands in
                    // the catch, so the method returns false with the rows read so far kept.
                    LoggerList.Add(reader.GetInt32(reader.GetOrdinal("LOGGER_ID")), desc);
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                ret = false;
                this.PromptErrorMsg(ex, "GetCompleteLoggerList", "Preferences", OutputKey.ErrorOutput, true, false);  
            }
            finally
            {
                if (selectCommand.Connection != null)
                    selectCommand.Connection.Close();
                selectCommand.Dispose();
            }

            return ret;
        }
        /// <summary>
        /// Loads logger sub-group records ordered by SUB_LOGGER_RES_ID into LoggerList, which is
        /// cleared first. With isLoadAllTypes every row is kept. Otherwise only sub-group id 0 and
        /// the types accepted by PrefsSingleton.GetIsDriverInDefaultsList are kept. The result is
        /// true whenever any row was read, even if the filter kept none.
        /// </summary>
        public bool GetLoggerSubGroupList(ref ArrayList LoggerList, bool isLoadAllTypes)
        {
            bool ret = false;
            LoggerList.Clear();
            OleDbCommand selectCommand = new OleDbCommand();

            try
            {
                selectCommand.Connection = OpenConnection();
                selectCommand.CommandText = "SELECT " + 
                    "tbl_logger_subgroup.SUB_LOGGER_ID, " + 
                    "tbl_logger_subgroup.SUB_LOGGER_DESC, " +
                    "tbl_logger_subgroup.SUB_LOGGER_TYPE, " +
                    "tbl_logger_subgroup.SUB_LOGGER_RES, "+
                    "tbl_logger_subgroup.SUB_LOGGER_RES_ID "+
                    "FROM tbl_logger_subgroup ORDER BY tbl_logger_subgroup.SUB_LOGGER_RES_ID ASC";

                OleDbDataReader reader = selectCommand.ExecuteReader();
                while (reader.Read())
                {
                    ret = true;

                    StruLoggerSubGroupInfo item = new StruLoggerSubGroupInfo();
                    item.SubGroup_ID = reader.GetInt32(reader.GetOrdinal("SUB_LOGGER_ID"));
                    // Description and type are stored as read, without Trim or
                    // TranslateFactoryInformation.
                    item.SubGroup_Description = reader.GetString(reader.GetOrdinal("SUB_LOGGER_DESC"));
                    item.SubGroup_Type = reader.GetString(reader.GetOrdinal("SUB_LOGGER_TYPE"));
                    item.SubGroup_Resolution = reader.GetInt32(reader.GetOrdinal("SUB_LOGGER_RES"));
                    item.SubGroup_Resolution_ID = reader.GetInt32(reader.GetOrdinal("SUB_LOGGER_RES_ID"));
                    if (isLoadAllTypes)
                    {
                        LoggerList.Add(item);
                    }
                    else
                    {
                        // Sub-group id 0 bypasses the driver check, so it is present in the
                        // filtered list whenever the table has it.
                        if ((item.SubGroup_ID == 0) || Preferences.PrefsSingleton.GetIsDriverInDefaultsList(item.SubGroup_Type))
                        {
                            LoggerList.Add(item);
                        }
                    }
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                ret = false;
                this.PromptErrorMsg(ex, "GetLoggerSubGroupList", "Preferences", OutputKey.ErrorOutput, true, false);  
            }
            finally
            {
                if (selectCommand.Connection != null)
                    selectCommand.Connection.Close();
                selectCommand.Dispose();
            }

            return ret;
        }
        /// <summary>
        /// Same as GetCompleteLoggerList but limited to logger ids 0, 1 and 2, so the dictionary
        /// holds at most three entries.
        /// </summary>
        public bool GetLoggerList(ref ListDictionary LoggerList)
        {
            bool ret = false;
            LoggerList.Clear();
            OleDbCommand selectCommand = new OleDbCommand();
            try
            {
                selectCommand.Connection = OpenConnection();
                selectCommand.CommandText = "SELECT tbl_logger.LOGGER_ID, tbl_logger.LOGGER_DESC FROM tbl_logger WHERE tbl_logger.LOGGER_ID=0 OR tbl_logger.LOGGER_ID=1 OR tbl_logger.LOGGER_ID=2 ORDER BY tbl_logger.LOGGER_ID ASC";

                OleDbDataReader reader = selectCommand.ExecuteReader();
                while (reader.Read())
                {
                    ret = true;
                    string desc = reader.GetString(reader.GetOrdinal("LOGGER_DESC")).Trim();
                    desc = this.TranslateFactoryInformation(desc);
                    LoggerList.Add(reader.GetInt32(reader.GetOrdinal("LOGGER_ID")), desc);
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                ret = false;
                this.PromptErrorMsg(ex, "GetLoggerList", "Preferences", OutputKey.ErrorOutput, true, false);  
            }
            finally
            {
                if (selectCommand.Connection != null)
                    selectCommand.Connection.Close();
                selectCommand.Dispose();
            }

            return ret;
        }

        /// <summary>
        /// Lists the channels linked to a logger type through tbl_logger_channel, keyed by channel
        /// id with translated descriptions. The list is cleared first, and a logger type with no
        /// links returns false with an empty list.
        /// </summary>
        public bool GetChannelList(int LoggerType, ref ListDictionary ChannelList)
        {
            bool ret = false;
            OleDbCommand selectCommand = new OleDbCommand();
            ChannelList.Clear();
            try
            {
                selectCommand.Connection = OpenConnection();
                // DISTINCT collapses repeated link rows for the same channel. Without it, a
                // channel linked twice would make ListDictionary.Add throw and the method would
                // return false.
                selectCommand.CommandText =
                    "SELECT DISTINCT tbl_channel.CH_ID, tbl_channel.CH_DESC FROM tbl_channel " +
                    "INNER JOIN tbl_logger_channel ON tbl_logger_channel.CHANNEL_ID = tbl_channel.CH_ID " +
                    " WHERE tbl_logger_channel.LOGGER_ID = " + LoggerType.ToString();
                OleDbDataReader reader = selectCommand.ExecuteReader();
                while (reader.Read())
                {
                    ret = true;
                    // Unlike the logger lists, this description is not trimmed before translation.
                    string desc = reader.GetString(reader.GetOrdinal("CH_DESC"));
                    ChannelList.Add(reader.GetInt32(reader.GetOrdinal("CH_ID")), TranslateFactoryInformation(desc));
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                ret = false;
                this.PromptErrorMsg(ex, "GetChannelList", "Preferences", OutputKey.ErrorOutput, true, false);  
            }
            finally
            {
                if (selectCommand.Connection != null)
                    selectCommand.Connection.Close();
                selectCommand.Dispose();
            }
            return ret;
        }

        /// <summary>
        /// Creates a template record and its default graph core, line and axis rows, all under
        /// TemplateNumber. The template row is inserted first, and nothing here checks whether the
        /// number is free; GetNextTemplateNumber is the method that finds one.
        /// </summary>
        public void AddBlankTemplate(int TemplateNumber, string TemplateName, bool TemplateDefault)
        {
            this.InsertTemplateTable(TemplateNumber, TemplateName, TemplateDefault);
            this.InsertDefaultGraphCoreTable(TemplateNumber);
            this.InsertDefaultGraphLinesTable(TemplateNumber);
            this.InsertDefaultGraphAxesTable(TemplateNumber);
        }

        /// <summary>
        /// Finds the lowest unused template number above 2 by walking the sorted template numbers.
        /// If the table is empty it returns false and leaves TemplateNumber unchanged. On an
        /// exception it also returns false, and TemplateNumber keeps its old value.
        /// </summary>
        public bool GetNextTemplateNumber(ref int TemplateNumber)
        {
            bool ret = true;
            OleDbCommand selectCommand = new OleDbCommand();
            try
            {
                selectCommand.Connection = OpenConnection();
                selectCommand.CommandText = "SELECT * FROM tbl_tem ORDER BY tbl_tem.TEM_NUMBER ASC";

                OleDbDataReader reader = selectCommand.ExecuteReader();
                // Numbers up to tempID are skipped, so the candidate starts at 3 and the result is
                // never below 3 when rows exist.
                int tempID = 2;
                int MaxTemplateNumber = 100000;
                int probablyTemplateid = tempID + 1;
                int savedTempid = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        savedTempid = reader.GetInt32(reader.GetOrdinal("TEM_NUMBER"));
                        // Each stored number equal to the candidate pushes the candidate up by
                        // one, and the first gap stops the scan. Example with numbers 1,2,3,4,7: 1
                        // and 2 are skipped, 3 and 4 move the candidate to 5, 7 differs and
                        // breaks, so 5 is returned. A duplicate such as 4,4 breaks on the second
                        // 4, which still yields the right next number.
                        if (savedTempid > tempID)
                        {
                            // A stored number at or above MaxTemplateNumber ends the scan, so
                            // numbers in that range never move the candidate.
                            if (savedTempid < MaxTemplateNumber && savedTempid == probablyTemplateid)
                            {
                                  probablyTemplateid = probablyTemplateid + 1;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    TemplateNumber = probablyTemplateid;            
                }
                else
                {
                    ret = false;
                }

                reader.Close();
            }
            catch (Exception ex)
            {
                ret = false;
                this.PromptErrorMsg(ex, "GetNextTemplateNumber", "Preferences", OutputKey.ErrorOutput, true, false); 
            }
            finally
            {
                if (selectCommand.Connection != null)
                    selectCommand.Connection.Close();
                selectCommand.Dispose();
            }

            return ret;
        }

        #endregion

        #region Preferences as config file

        /// <summary>
        /// The file name is appended to the trimmed PreferencesPath without inserting a separator,
        /// so that path's own ending decides the final location.
        /// </summary>
        private static string OlympiaXmlFileName()
        {
            string fileName;
            fileName = PreferencesPath().Trim() + "Config.xml";
            return fileName;
        }

        /// <summary>
        /// Forwards forceUpMode unchanged to OlympiaUIPreferences.ConfirmSettings.
        /// </summary>
        public static void ConfrimSettingsModeCheck(bool forceUpMode)
        {
            OlympiaUIPreferences.ConfirmSettings(forceUpMode);
        }

        /// <summary>
        /// Loads GUI preferences from the XML config file. A missing file is first created by
        /// SaveGuiPreferences. If reading then fails, the file is deleted, saved again and read a
        /// second time. The outcome of that second read is not checked, so there is at most one
        /// retry.
        /// </summary>
        private void GetGuiPreferences()
        {
            try
            {
                bool isInitialized = false;
                string filenameXml = OlympiaXmlFileName();
                FileInfo fileXml = new FileInfo(filenameXml);
                if (!fileXml.Exists)
                {
                    this.PromptMsg("!fileXml.Exists", "this.SaveGuiPreferences()", OutputKey.DiagnosticOutput);
                    this.SaveGuiPreferences();
                }

                this.GetGuiPreferencesFromXml(ref isInitialized, filenameXml);
                if (!isInitialized)
                {
                    this.PromptMsg("!isInitialized", "this.SaveGuiPreferences()", OutputKey.DiagnosticOutput);
                    // The delete comes before the save so that the rewrite starts from no file
                    // rather than the one that failed to read.
                    fileXml.Delete();
                    this.SaveGuiPreferences();
                    this.GetGuiPreferencesFromXml(ref isInitialized, filenameXml);
                }
            }
            catch (Exception ex)
            {
                this.PromptErrorMsg(ex, "GetGuiPreferences", "Preferences", OutputKey.ErrorOutput, true, false);  
            }
        }

        /// <summary>
        /// Reads the preferences file element by element and applies each known setting.
        /// isInitialized becomes true only when the whole document was walked without an exception
        /// reaching this method. Value parse errors are caught inside SetGuiPreferences, so a bad
        /// value alone does not make isInitialized false.
        /// </summary>
        private void GetGuiPreferencesFromXml(ref bool isInitialized, string filenameXml)
        {
            XmlTextReader xmlReader = null;
            try
            {
                string[] boolPreferences =
                    {
                        "GraphList",
                        "Tooltips",
                        "PartialBackup",
                        "OpenGraphAfterDownload",
                        "AutoScanConnections",
                        "RealtimeOnTop",
                        "SingleRealtime",
                        "ShowRealtimeAlarms",
                        "SubUnitParentheses",
                        "UseChannelNums",
                        "ShortcutsExplorer",
                        "ShortcutsConnections",
                        "ShortcutsSites",
                        "ShortcutsData",
                        "ShortcutsDesktop",
                        "MessagesStatus",
                        "MessagesDiagnostic",
                        "StatusbarMain",
                        "StatusbarGraph"
                    };

                // Element names whose content is parsed as int and passed to SetGuiPreference.
                string[] intPreferences =
                    {
                        "AppMode",
                        "SkinSetting",
                        "LookAndFeel",
                        "RecentFiles",
                        "ToolbarStyle",
                        "ToolbarSize",
                        "ShortcutsBarIndex",
                        "ShortcutsBarLastIndex",
                        "MessageLogIndex",
                        "MessageLogLastIndex",
                        "DockLeftMinimum",
                        "DockBottomMinimum",
                        "DockRightMinimum",
                        "DockLeft",
                        "DockBottom",
                        "DockRight",
                        "WindowState",
                        "WindowWidth",
                        "WindowHeight",
                        "WindowLeft",
                        "WindowTop",
                        "GraphWindowState",
                        "GraphWindowWidth",
                        "GraphWindowHeight",
                        "GraphWindowLeft",
                        "GraphWindowTop",
                        "ToolBarStateMainFile",
                        "ToolBarStateMainEdit",
                        "ToolBarStateMainView",
                        "ToolBarStateMainTools",
                        "ToolBarStateMainEquations",
                        "ToolBarStateMainWindow",
                        "ToolBarStateMainHelp"
                    };

                string[] stringPreferences =
                    {
                        "DataFolder"
                    };

                // The recent-file entries are the elements File0 through File4.
                ArrayList recentList = new ArrayList();
                string str = "File";
                for (int k = 0; k < 5; k++)
                {
                    recentList.Add(str + k.ToString());
                }

                // One flag per known name, laid out in this order: 19 bool names (0-18), 33 int
                // names (19-51), DataFolder (52), then File0-File4 (53-57). SetGuiPreferences uses
                // these offsets to find which list a slot belongs to.
                bool[] isPreferencestSet = new bool[
                    boolPreferences.Length +
                    intPreferences.Length +
                    stringPreferences.Length +
                    recentList.Count];

                xmlReader = new XmlTextReader(filenameXml);
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                xmlReader.XmlResolver = null;
                while (xmlReader.Read())
                {
                    switch (xmlReader.NodeType)
                    {
                        // Only element start nodes are examined. Text and end tags are either
                        // consumed by ReadElementString or skipped by the loop.
                        case XmlNodeType.Element:
                            this.SetGuiPreferences(
                                ref xmlReader, ref isPreferencestSet, boolPreferences, intPreferences,
                                stringPreferences, recentList);
                            break;
                        default:
                            break;
                    }
                }
                isInitialized = true;
            }
            catch (Exception ex)
            {
                isInitialized = false;
                this.PromptErrorMsg(ex, "GetGuiPreferencesFromXml", "Preferences", OutputKey.ErrorOutput, true, false);  
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }
        
        /// <summary>
        /// Matches the current element name against every known name whose flag is not yet set. A
        /// match sets the flag, so a later element with the same name is ignored and the first
        /// occurrence wins. An empty element such as &lt;Tooltips/&gt; is marked as set but applies
        /// no value. ReadElementString consumes the element's text and end tag, moving xmlReader
        /// forward; this is why the reader is passed by ref.
        /// </summary>
        private void SetGuiPreferences(ref XmlTextReader xmlReader, ref bool[] isPreferencestSet, string[] boolPreferences, string[] intPreferences, string[] stringPreferences, ArrayList recentList)
        {
            try
            {
                string nodeName = xmlReader.Name;
                bool isEmptyElement = xmlReader.IsEmptyElement;

                // The loop does not stop after a match, so the remaining slots are still compared
                // with the same name.
                for (int j = 0; j < isPreferencestSet.Length; j++)
                {
                    if (!isPreferencestSet[j])
                    {
                        // The index range of j selects the list, using the offsets laid out in
                        // GetGuiPreferencesFromXml. For example, j = 20 falls in the int section
                        // and compares against intPreferences[1], "SkinSetting".
                        if (j < boolPreferences.Length)
                        {
                            if (nodeName == boolPreferences[j])
                            {
                                isPreferencestSet[j] = true;
                                if (!isEmptyElement)
                                {
                                    // bool.Parse accepts "true" or "false" in any letter case with
                                    // surrounding whitespace. Any other text throws, which is
                                    // caught below, skipping the remaining slots for this element.
                                    bool nodeValue = bool.Parse(xmlReader.ReadElementString(nodeName));
                                    this.SetGuiPreference(nodeName, nodeValue);
                                }
                            }
                        }
                        else if (j < boolPreferences.Length + intPreferences.Length)
                        {
                            if (nodeName == intPreferences[j - boolPreferences.Length])
                            {
                                isPreferencestSet[j] = true;
                                if (!isEmptyElement)
                                {
                                    // int.Parse throws on empty or non-numeric text. The flag has
                                    // already been set, so a later element with the same name
                                    // still cannot supply the value.
                                    int nodeValue = int.Parse(xmlReader.ReadElementString(nodeName));
                                    this.SetGuiPreference(nodeName, nodeValue);
                                }
                            }
                        }
                        else if (j < boolPreferences.Length + intPreferences.Length + stringPreferences.Length)
                        {
                            if (nodeName == stringPreferences[j - boolPreferences.Length - intPreferences.Length])
                            {
                                isPreferencestSet[j] = true;
                                if (!isEmptyElement)
                                {
                                    string nodeValue = xmlReader.ReadElementString(nodeName);
                                    if (nodeValue != null)
                                    {
                                        // The third argument is false for DataFolder and true for
                                        // the recent-file entries below.
                                        this.SetGuiPreference(nodeName, nodeValue, false);
                                    }
                                }
                            }
                        }
                        else if (nodeName == (string)recentList[j - boolPreferences.Length - intPreferences.Length - stringPreferences.Length])
                        {
                            isPreferencestSet[j] = true;
                            if (!isEmptyElement)
                            {
                                string nodeValue = xmlReader.ReadElementString(nodeName);
                                if (nodeValue != null)
                                {
                                    this.SetGuiPreference(nodeName, nodeValue, true);
                                }
                            }
                        }
                        else
                        {
                            this.PromptMsg(nodeName, "else", OutputKey.DiagnosticOutput);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.PromptErrorMsg(ex, "SetGuiPreferences", "Preferences", OutputKey.ErrorOutput, true, false);  
            }
        }
       
        /// <summary>
        /// Copies one boolean setting into the matching OlympiaUIPreferences property. Some XML
        /// names differ from the property names: OpenGraphAfterDownload sets OpenGraph, and
        /// StatusbarMain and StatusbarGraph set StatusBarMain and StatusBarGraph. An unknown name
        /// changes nothing but is still written to the diagnostic output with its value.
        /// </summary>
        private void SetGuiPreference(string nodeName, bool nodeValue)
        {
            try
            {
                switch (nodeName)
                {
                    case "GraphList":
                        OlympiaUIPreferences.GraphList = nodeValue;
                        break;
                    case "Tooltips":
                        OlympiaUIPreferences.Tooltips = nodeValue;
                        break;
                    case "PartialBackup":
                        OlympiaUIPreferences.PartialBackup = nodeValue;
                        break;
                    case "OpenGraphAfterDownload":
                        OlympiaUIPreferences.OpenGraph = nodeValue;
                        break;
                    case "AutoScanConnections":
                        OlympiaUIPreferences.AutoScanConnections = nodeValue;
                        break;
                    case "RealtimeOnTop":
                        OlympiaUIPreferences.RealtimeOnTop = nodeValue;
                        break;
                    case "SingleRealtime":
                        OlympiaUIPreferences.SingleRealtime = nodeValue;
                        break;
                    case "ShowRealtimeAlarms":
                        OlympiaUIPreferences.ShowRealtimeAlarms = nodeValue;
                        break;
                    case "SubUnitParentheses":
                        OlympiaUIPreferences.SubUnitParentheses = nodeValue;
                        break;
                    case "UseChannelNums":
                        OlympiaUIPreferences.UseChannelNums = nodeValue;
                        break;
                    case "ShortcutsExplorer":
                        OlympiaUIPreferences.ShortcutsExplorer = nodeValue;
                        break;
                    case "ShortcutsConnections":
                        OlympiaUIPreferences.ShortcutsConnections = nodeValue;
                        break;
                    case "ShortcutsSites":
                        OlympiaUIPreferences.ShortcutsSites = nodeValue;
                        break;
                    case "ShortcutsData":
                        OlympiaUIPreferences.ShortcutsData = nodeValue;
                        break;
                    case "ShortcutsDesktop":
                        OlympiaUIPreferences.ShortcutsDesktop = nodeValue;
                        break;
                    case "MessagesStatus":
                        OlympiaUIPreferences.MessagesStatus = nodeValue;
                        break;
                    case "MessagesDiagnostic":
                        OlympiaUIPreferences.MessagesDiagnostic = nodeValue;
                        break;
                    case "StatusbarMain":
                        OlympiaUIPreferences.StatusBarMain = nodeValue;
                        break;
                    case "StatusbarGraph":
                        OlympiaUIPreferences.StatusBarGraph = nodeValue;
                        break;
                    default:
                        break;
                }

                this.PromptMsg(nodeName, nodeValue.ToString(), OutputKey.DiagnosticOutput);
            }
            catch (Exception ex)
            {
                this.PromptErrorMsg(ex, "SetGuiPreference", "Preferences", OutputKey.ErrorOutput, true, false);  
            }
        }
        #endregion
    }
}
