#region "System Imports"

using System;
using System.Text;
using System.Reflection;
using System.Management;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing.Imaging;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.XConnections;
using ACR.PRIVONO.XLoggers;
using ACR.PRIVONO.Calibration;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.LegacyFiles;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.Communications;

using AxSHDocVw;
using C1.Win.C1Command;

#endregion "System Imports"

namespace ACR.PRIVONO.TrendReader
{
    /// <summary>
    /// Provides the main PRIVONO system menu interface
    /// </summary>
    public partial class AppMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handles the c1CommandViewRefresh Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">ClickEventArgs - Event arguments</param>
        private void c1CommandViewRefresh_Click(object sender, ClickEventArgs e)
        {
            try
            {
                // Pending window messages are processed first so the menu finishes closing and
                // repainting before the work starts.
                Application.DoEvents();
                RefreshDisplays();
            }
            catch (Exception exc)
            {
                // Every handler routes exceptions to PromptErrorMsg with the method and class
                // names taken by reflection. Errors are logged and shown instead of escaping the
                // event handler.
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandViewGoToHome Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">ClickEventArgs - Event arguments</param>
        private void c1CommandViewGoToHome_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                // With the embedded browser enabled, Home navigates inside it. Otherwise the home
                // page is handed to LaunchWebsite.
                if (WebEnabled)
                {
                    axWBrowser.GoHome();
                }
                else
                {
                    LaunchWebsite(myValues.HomePage);                
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandViewGoToSearch Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">ClickEventArgs - Event arguments</param>
        private void c1CommandViewGoToSearch_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                // The search action runs only while its command is visible. A click reaching a
                // hidden command is ignored.
                if(c1CommandViewGoToSearch.Visible == true)
                {
                    if (WebEnabled)
                    {
                        axWBrowser.GoSearch();
                    }
                    else
                    {
                        // With the web disabled, Search falls back to opening Explorer on the data
                        // folder. The /n,/e, switches come before the path, separated by a space.
                        string item = @"/n,/e,";
                        item = item + " " + Preferences.PrefsSingleton.DataFolder;

                        Process Proc = Process.Start("Explorer.exe", item);
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandGoDesktop Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">ClickEventArgs - Event arguments</param>
        private void c1CommandGoDesktop_Click(object sender, ClickEventArgs e)
        {
            try
            {
                // Each Go command only switches the outbar to its section, given by LimbKey.
                ToggleOutbar(LimbKey.Desktop);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }
        
        /// <summary>
        /// Handles the c1CommandGoMyData Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">ClickEventArgs - Event arguments</param>
        private void c1CommandGoMyData_Click(object sender, ClickEventArgs e)
        {
            try
            {
                ToggleOutbar(LimbKey.MyData);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }
        
        /// <summary>
        /// Handles the c1CommandGoConnections Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">ClickEventArgs - Event arguments</param>
        private void c1CommandGoConnections_Click(object sender, ClickEventArgs e)
        {
            try
            {
                ToggleOutbar(LimbKey.Connections);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }
        
        /// <summary>
        /// Handles the c1CommandGoSites Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">ClickEventArgs - Event arguments</param>
        private void c1CommandGoSites_Click(object sender, ClickEventArgs e)
        {
            try
            {
                ToggleOutbar(LimbKey.Sites);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandGoScheduler Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">ClickEventArgs - Event arguments</param>
        private void c1CommandGoScheduler_Click(object sender, ClickEventArgs e)
        {
            try
            {
                ToggleOutbar(LimbKey.Scheduler);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandGoTRS Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">ClickEventArgs - Event arguments</param>
        private void c1CommandGoTRS_Click(object sender, ClickEventArgs e)
        {
            try
            {
                // The TRS command maps to the TrendReaderRoot section.
                ToggleOutbar(LimbKey.TrendReaderRoot);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandToolsLoggerCal Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">object - Event arguments</param>
        private void c1CommandToolsLoggerCal_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                bool isExisting = true;

                if (!isExisting)
                {
                    MBox.Show(this, myMessages.CalibCalcAlreadyOpen.ResourcedValue, myMessages.AlreadyDisplayed.ResourcedValue, MessageBoxButtons.OK, MessageBoxIcon.None, true);
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }
        
        /// <summary>
        /// Handles the c1CommandToolsLoggersSettings Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">object - Event arguments</param>
        private void c1CommandToolsLoggersSettings_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                // Logger names are refreshed only when SetLoggerNames reports true.
                if (SetLoggerNames() == true)
                {
                    LoggerNamesRefresh();
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }
        
        /// <summary>
        /// Handles the c1CommandToolsPreferred Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">Event arguments</param>
        private void c1CommandToolsPreferred_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                SetLoggerPreferences();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandToolsMultiConnLoggerActs Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">Event arguments</param>
        private void c1CommandToolsMultiConnLoggerActs_Click(object sender, ClickEventArgs e)
        {
            StringBuilder sbPrecode = null;
            try
            {
                Application.DoEvents();

                // Build a precode
                sbPrecode = new StringBuilder(1000);
                // The precode is an XML document built as a string and passed to RunPrecode of the
                // selected connection's XDriver. Attribute values use single quotes so they need
                // no escaping inside the C# literals. The Identifier, Originator, Sender and
                // Receiver values must match what the driver expects, or it will not recognise the
                // document.
                sbPrecode.Append("<?xml version= \"1.0\" encoding=\"UTF-8\" ?>");
                sbPrecode.Append("<PrecodeDocument");
                sbPrecode.Append(" Identifier='UpdateFirmware'");
                sbPrecode.Append(" Originator='SRXLogger'");
                sbPrecode.Append(" Sender='SRXLogger'");
                sbPrecode.Append(" Receiver='IC102Connection'");
                sbPrecode.Append(" >");
                sbPrecode.Append("<Precode>");
                sbPrecode.Append("<Firmware>");
                sbPrecode.Append(@"J:\Documents and Settings\Operator.Local\My Documents\My Data\PM-0009-PE.HEX");
                sbPrecode.Append("</Firmware>");
                sbPrecode.Append("<Parity>0</Parity>");
                sbPrecode.Append("<StopBits>1</StopBits>");
                sbPrecode.Append("<DataBits>8</DataBits>");
                sbPrecode.Append("<ReadTimeout>50</ReadTimeout>");
                sbPrecode.Append("<WriteTimeout>500</WriteTimeout>");
                sbPrecode.Append("<DtrEnable>True</DtrEnable>");
                sbPrecode.Append("<RtsEnable>True</RtsEnable>");
                sbPrecode.Append("<SerialNumber>");
                // 16777215 is 0xFFFFFF, the largest value that fits in 24 bits (2^24 - 1).
                sbPrecode.Append("16777215");  //Broadcast
                sbPrecode.Append("</SerialNumber>");
                // SendTimeout and ProcessTimeout are passed through as text. Their units are
                // decided by the driver that reads the document.
                sbPrecode.Append("<SendTimeout>1000</SendTimeout>");
                sbPrecode.Append("<ProcessTimeout>30</ProcessTimeout>");
                sbPrecode.Append("</Precode>");
                sbPrecode.Append("</PrecodeDocument>");

                // With no tree selection the document is built but never sent.
                if(treeLeft.SelectedNode != null)
                {
                    // This is an exact type comparison, so a node whose Tag is a subclass of
                    // MainConnection is not matched. Only connection nodes receive the precode,
                    // and logger nodes are ignored. A null Tag on the selected node throws, and
                    // the catch block below reports it.
                    if(treeLeft.SelectedNode.Tag.GetType() == typeof(MainConnection))
                    {
                        bool retVal = ((MainConnection)treeLeft.SelectedNode.Tag).XDriver.RunPrecode(sbPrecode.ToString());
                        // The boolean result is logged as "True" or "False" under the caption
                        // "RunPrecode". No message box is shown for it.
                        Preferences.PrefsSingleton.PromptMsg("RunPrecode", retVal.ToString(), OutputKey.LogAndIncrement);
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
            finally
            {
                // Dropping the reference in finally runs on both the success path and the error
                // path.
                sbPrecode = null;
            }
        }

        /// <summary>
        /// Handles the c1CommandToolsUnits Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">Event arguments</param>
        private void c1CommandToolsUnits_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();

                // true opens preferences for units. The Options command passes false for the
                // general options.
                DisplayPreferences(true);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandToolsOptions Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">Event arguments</param>
        private void c1CommandToolsOptions_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                DisplayPreferences(false);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandToolsCustomize Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">Event arguments</param>
        private void c1CommandToolsCustomize_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandEquationsImport Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">Event arguments</param>
        private void c1CommandEquationsImport_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                EquationUtility.EquationUtility.EqnUtilitySingleton.ImportEquation(this);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandEquationsExport Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">Event arguments</param>
        private void c1CommandEquationsExport_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                EquationUtility.EquationUtility.EqnUtilitySingleton.ExportEquation();
                // Folders are refreshed after export so the folder view reflects the export's
                // result.
                RefreshFolders();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandEquationsWizard Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">Event arguments</param>
        private void c1CommandEquationsWizard_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                EquationUtility.EquationUtility.EqnUtilitySingleton.AddNewEquation(this);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandEquationsEdit Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">Event arguments</param>
        private void c1CommandEquationsEdit_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                EquationUtility.EquationUtility.EqnUtilitySingleton.EditEquation(this);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandEquationsCompound Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">Event arguments</param>
        private void c1CommandEquationsCompound_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                EquationUtility.EquationUtility.EqnUtilitySingleton.CompoundLineWizard(this);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }
        
        /// <summary>
        /// Handles the c1CommandEquationsDelete Control Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">Event arguments</param>
        private void c1CommandEquationsDelete_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                EquationUtility.EquationUtility.EqnUtilitySingleton.DeleteEquation();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandActions Popup event, occurs when the Command Action Popup menu is about to open
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">Event arguments</param>
        private void c1CommandActions_Popup(object sender, EventArgs e)
        {
            try
            {
                Application.DoEvents();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }
        
        /// <summary>
        /// Handles the c1CommandActions Select event, occurs when the Command Action Popup menu opens
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">Event arguments</param>
        private void c1CommandActions_Select(object sender, EventArgs e)
        {
            try
            {
                Application.DoEvents();
                // Opening the Actions menu clears the logger channel selection. -1 marks that no
                // channel is chosen.
                LoggerGUIChannelIndex = -1;
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandActions Settings Control's Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">ClickEventArgs</param>
        private void c1CommandActionsSettings_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                if(treeLeft.SelectedNode != null)
                {
                    // UserData is unboxed straight to int, so whatever opened the Actions menu
                    // must have stored a boxed int there. Any other type throws
                    // InvalidCastException, which the catch block reports.
                    int intActionType = (int)c1CommandActions.UserData;

                    switch (intActionType)
                    {
                        // Folder and graph nodes have no settings dialog, so a Settings click on
                        // them does nothing.
                        case AppMain.ACTION_TYPE_FOLDER_NODE:
                        case AppMain.ACTION_TYPE_GRAPH_NODE:
                            break;
                        case AppMain.ACTION_TYPE_MAIN:
                            DisplayPreferences(false);
                            break;
                        case AppMain.ACTION_TYPE_CONNECTION_NODE_FOLDER:
                        // Connection folder nodes and connection nodes share this branch. The
                        // connection name comes either from a MainConnection Tag or from the
                        // BConnection of a MainLogger Tag.
                        case AppMain.ACTION_TYPE_CONNECTION_NODE:
                            {
                                string connName = "";
                                if (treeLeft.SelectedNode.Tag.GetType() == typeof(MainConnection))
                                {
                                    connName = ((MainConnection)(treeLeft.SelectedNode.Tag)).XDriver.ConnectionName;
                                }
                                else if (treeLeft.SelectedNode.Tag.GetType() == typeof(MainLogger))
                                {
                                    connName = ((MainLogger)(treeLeft.SelectedNode.Tag)).XDriver.BConnection.ConnectionName;
                                }
                                // connName stays empty when the Tag is neither MainConnection nor
                                // MainLogger. In that case no edit-settings event is raised.
                                if (connName != null && connName.Length > 0)
                                {
                                    ConnectionEventArgs evtArg = new ConnectionEventArgs();
                                    // The event ID is cast to int because ConnectionEventID is
                                    // assigned an int here.
                                    evtArg.ConnectionEventID = (int)BaseConnectionEventKey.EditSettingsEvent;
                                    evtArg.ConnectionName = connName;
                                    OnConnectionEditSettingsHandler(evtArg);
                                }
                            }
                            break;
                        case AppMain.ACTION_TYPE_SITE_NODE_FOLDER:
                            {
                                TreeNode currentNode = treeLeft.SelectedNode;
                                EditSiteSettings(ref currentNode);
                            }
                            break;
                        case AppMain.ACTION_TYPE_SITE_NODE:
                            {
                                TreeNode currentNode = treeLeft.SelectedNode;
                                // When the logger settings edit returns false, the parent site is
                                // selected and its settings are edited instead. This means a site
                                // node click always ends in some settings dialog. The parent must
                                // exist for this fallback, otherwise Parent is null and the call
                                // throws.
                                bool retVal = EditSiteLoggerSettings(ref currentNode);
                                if (retVal == false)
                                {
                                    currentNode = treeLeft.SelectedNode.Parent;
                                    // The tree selection is moved to the parent as well, so the
                                    // tree matches the node being edited.
                                    treeLeft.SelectedNode = treeLeft.SelectedNode.Parent;
                                    EditSiteSettings(ref currentNode);
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1Command ActionsToggle Control's Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">ClickEventArgs</param>
        private void c1CommandActionsToggle_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                TreeNode treeNode = treeLeft.SelectedNode;
                ToggleFolderExpansion(ref treeNode);
                // The data tree and list are refreshed only when the sites program is present, as
                // recorded at ProgramSitesIdx in IsExistings. The folder toggle itself always
                // runs.
                if (IsExistings[FXProgramVariables.ProgramSitesIdx] == true)
                {
                    RefreshDataTree(ref treeNode, myTrackerInfo.IndexFocus);
                    RefreshDataList();
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1CommandActionsNewFolder Control's Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">ClickEventArgs</param>
        private void c1CommandActionsNewFolder_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                TreeNode treeNode = treeLeft.SelectedNode;
                // Adding a folder and refreshing both depend on the sites program being present.
                // Without it the click has no effect.
                if (IsExistings[FXProgramVariables.ProgramSitesIdx] == true)
                {
                    AddFolder(ref treeNode);
                    RefreshDataTree(ref treeNode, myTrackerInfo.IndexFocus);
                    RefreshDataList();
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        
        /// <summary>
        /// Handles the c1CommandActionsLogViewer Control's Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">ClickEventArgs</param>
        private void c1CommandActionsLogViewer_Click(object sender, ClickEventArgs e)
        {
            // The form is created outside the try so that finally can always dispose it.
            ACR.PRIVONO.DataFolders.LogViewer myForm = new ACR.PRIVONO.DataFolders.LogViewer();
            try
            {
                Application.DoEvents();
                // Realtime windows are taken out of topmost before the modal log viewer opens, so
                // they cannot cover it.
                Cursor.Current = Cursors.WaitCursor;
                Preferences.PrefsSingleton.RealtimeTopMostOff();
                myForm.ShowDialog(this);
                Application.DoEvents();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
            finally
            {
                // The finally block disposes the form, resets the cursor and turns realtime
                // topmost back on, even when ShowDialog throws. This keeps realtime windows from
                // being left non-topmost.
                myForm.Dispose();
                Cursor.Current = Cursors.Default;
                Preferences.PrefsSingleton.RealtimeTopMostOn();
            }
        }

        /// <summary>
        /// Handles the c1Command ActionsImport Control's Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">ClickEventArgs</param>
        private void c1CommandActionsImport_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                TreeNode treeNode = treeLeft.SelectedNode;
                // Equation import from the tree is likewise limited to when the sites program is
                // present.
                if (IsExistings[FXProgramVariables.ProgramSitesIdx] == true)
                {
                    ImportEquationFile(ref treeNode);
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1Command ActionsAddGraph Control's Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">EventArgs</param>
        private void c1CommandActionsAddGraph_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                // Focus is recorded as the left tree before the drop handler runs, so the handler
                // treats the left tree selection as the source of the new graph.
                myTrackerInfo.ControlFocus = AppMain.TrackerKey.TreeLeft;
                TreeRightDragDropHandler();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1Command ActionsOpen Control's Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">EventArgs</param>
        private void c1CommandActionsOpen_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                TreeNode treeNode = treeLeft.SelectedNode;
                // Graphing the selected node requires the sites program to be present.
                if (IsExistings[FXProgramVariables.ProgramSitesIdx] == true)
                {
                    GraphSelectedNode(ref treeNode);
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1Command ActionsSetSchedule Control's Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">EventArgs</param>
        private void c1CommandActionsSetSchedule_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1Command ActionsScheduleOff Control's Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">EventArgs</param>
        private void c1CommandActionsScheduleOff_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1Command ActionsScheduleOn Control's Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">EventArgs</param>
        private void c1CommandActionsScheduleOn_Click(object sender, ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1Command ActionsMaximizeRealtime Control's Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">EventArgs</param>
        private void c1CommandActionsMaximizeRealtime_Click(object sender, ClickEventArgs e)
        {
            try
            {
                TreeNode treeNode = treeLeft.SelectedNode;
                Application.DoEvents();
                // One handler serves more than one link. The link that raised the click decides
                // whether the realtime display opens maximized (true) or not (false).
                if (object.Equals(c1CLinkActionsMaximizeRealtime, e.CallerLink))
                {
                    RealtimeLoad(ref treeNode, true);
                }
                else
                {
                    RealtimeLoad(ref treeNode, false);
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1Command ActionsRealtimeOff Control's Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">EventArgs</param>
        private void c1CommandActionsRealtimeOff_Click(object sender, ClickEventArgs e)
        {
            try
            {
                TreeNode treeNode = treeLeft.SelectedNode;
                // false turns realtime off for the selected node. The RealtimeOn handler passes
                // true for the same node.
                RealtimeToggle(ref treeNode, false);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

        /// <summary>
        /// Handles the c1Command ActionsRealtimeOn Control's Click event
        /// </summary>
        /// <param name="sender">object - Object that fired the event</param>
        /// <param name="e">EventArgs</param>
        private void c1CommandActionsRealtimeOn_Click(object sender, ClickEventArgs e)
        {
            try
            {
                TreeNode treeNode = treeLeft.SelectedNode;
                RealtimeToggle(ref treeNode, true);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.BothFullControlLogAndIncrement, true, false);
            }
        }

    }
}
