/*
 * Switches the main form's work area between its panels and fills them for the connections and
 * sites branches of the left tree. DisplayByKey shows at most one of five panels.
 * DisplayConnections and DisplaySites read the selected node through LimbLifter to choose between
 * a help page in the browser and a connection, site or logger view. Both then pass a display code
 * of limb value times ten plus node depth to ToggleActionsAndView. For sites, a clone of the site
 * node gets settings child nodes and becomes the only root of treeMiddle. Errors are reported
 * through PromptErrorMsg, except in small helpers that ignore them.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Xml;
using System.Reflection;
using C1.Win.C1Command;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.Sites;
using EntryInfo = ACR.PRIVONO.Sites.EntryInfo;
using ACR.PRIVONO.LegacyFiles;

namespace ACR.PRIVONO.TrendReader
{
    public partial class AppMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Each case raises one flag, and the five Visible assignments below then hide every other
        /// panel. A key not handled by the switch hides all five. PictureWorkView also disables
        /// Stop and shows the browse bar only when WebEnabled is true.
        /// </summary>
        private void DisplayByKey(DisplayKey display)
        {
            try
            {
                bool[] displays = new bool[5];
                switch (display)
                {
                    case DisplayKey.ConnsWorkView:
                        displays[0] = true;
                        break;
                    case DisplayKey.TreeWorkView:
                        displays[1] = true;
                        break;
                    case DisplayKey.ListWorkView:
                        displays[2] = true;
                        break;
                    case DisplayKey.PanelWorkView:
                        displays[3] = true;
                        break;
                    case DisplayKey.PictureWorkView:
                        c1CommandViewStop.Enabled = false;
                        if (WebEnabled == true)
                        {
                            panelBrowse.Visible = true;
                        }
                        else
                        {
                            panelBrowse.Visible = false;
                        }
                        displays[4] = true;
                        break;
                }
                panelConns.Visible = displays[0];
                panelMidTree.Visible = displays[1];
                panelData.Visible = displays[2];
                panelOverlay.Visible = displays[3];
                panelInfo.Visible = displays[4];
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ViewLogFileOnly, true);
            }
        }
        /// <summary>
        /// When IsToggleActionsAndView is false, nothing happens. The display code is limb value
        /// times ten for the limb root, plus 1 for a connection node and plus 2 for a logger node.
        /// For example, a limb value of 1 gives 10, 11 or 12. The later checks for 11 and 12
        /// therefore match only a limb whose value is 1.
        /// </summary>
        private void DisplayConnections(TreeNode selectedNode, LimbKey limb, bool displayInfoOnly)
        {
            try
            {
                MainConnection conn = null;
                MainLogger logger = null;
                AutoscanKey autoscan = AutoscanKey.None;
                BaseLoggerRealtimeKey realtime = BaseLoggerRealtimeKey.No;
                int iDisplay = 0;
                string[] lifter = new string[3] { "", "", "" };
                string connectionId = "";
                string selectLoggerMessage = "";
                if (IsToggleActionsAndView == true)
                {
                    lifter = LimbLifter(selectedNode);
                    iDisplay = Convert.ToInt32(limb) * 10;
                    // An empty second LimbLifter entry means the limb root itself is selected, so
                    // a help page is shown instead of a connection panel.
                    if (lifter[1] == "")
                    {
                        DisplayByKey(DisplayKey.PictureWorkView);
                        BrowseToUrl(Preferences.PathToHtmlFiles() + myValues.QSGConnections, true);
                    }
                    else
                    {
                        DisplayByKey(DisplayKey.ConnsWorkView);
                        iDisplay++;
                        // An empty third entry means the node is one level down, a connection.
                        // Otherwise the node is a logger under a connection.
                        if (lifter[2] == "") // connection node
                        {
                            // The Tag must be a MainConnection; any other type throws here and the
                            // error is reported.
                            conn = (MainConnection)selectedNode.Tag;

                            // Making sure the loggers panel is displayed
                            // This will also refresh the display screen
                            conn.XDriver.ConnectionDisplay.LoggersHolder.Visible = true;

                            autoscan = conn.XDriver.XAutoscanSetting;
                            connectionId = Communication.CommsSingleton.GetConnectionID(selectedNode);
                            // Children of panelConns are matched to the connection by Name,
                            // compared case-insensitively through ToUpper. The matching panel is
                            // shown and every other panel is hidden, so only the selected
                            // connection's panel stays visible.
                            for (int i = 0; i < panelConns.Controls.Count; i++)
                            {
                                if (
                                    (panelConns.Controls[i].Name != null)
                                    && (panelConns.Controls[i].Name.Length > 0)
                                    && (panelConns.Controls[i].Name.ToUpper() == connectionId.ToUpper())
                                    )
                                {
                                    panelConns.Controls[i].Visible = true;
                                    // Scroll into view
                                    if (panelConns.Controls[i].Controls.Count > 0)
                                    {
                                        bool isScrolled = false;
                                        for (int j = 0; j < panelConns.Controls[i].Controls.Count; j++)
                                        {
                                            // Each child of the matching panel is handed to the
                                            // scroll helper, which scrolls it within its parent
                                            // panel.
                                            DisplayConnectionsScrollIntoView(panelConns.Controls[i].Controls[j], ref isScrolled);
                                            if (isScrolled == true)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    panelConns.Controls[i].Visible = false;
                                }
                            }

                            // The select-logger hint is built only for connection nodes and is
                            // appended to the middle title further down.
                            DisplaySelectLoggerMessage(selectedNode, ref selectLoggerMessage);
                        }
                        else // logger node
                        {
                            iDisplay++;
                            logger = (MainLogger)selectedNode.Tag;

                            // Making sure the logger panel is displayed
                            // This will also refresh the display screen
                            logger.XDriver.LoggerDisplay.Parent.Visible = true;

                            realtime = logger.XDriver.RealtimeCapabilityStatus;
                            // A logger node's parent is its connection node, so the connection ID
                            // is taken from the parent.
                            connectionId = Communication.CommsSingleton.GetConnectionID(selectedNode.Parent);

                            for (int i = 0; i < panelConns.Controls.Count; i++)
                            {
                                if (panelConns.Controls[i].Name.ToUpper() == connectionId.ToUpper())
                                {
                                    panelConns.Controls[i].Visible = true;

                                    bool isScrolled = false;
                                    for (int j = 0; j < panelConns.Controls[i].Controls.Count; j++)
                                    {
                                        // Within the connection panel, only children named like
                                        // the logger, compared case-insensitively, are scrolled
                                        // into view.
                                        if (panelConns.Controls[i].Controls[j].Name.ToUpper() == logger.XDriver.LoggerName.ToUpper())
                                        {
                                            DisplayConnectionsScrollIntoView(panelConns.Controls[i].Controls[j], ref isScrolled);
                                            if (isScrolled == true)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    panelConns.Controls[i].Visible = false;
                                }
                            }
                        }
                    }
                    // With displayInfoOnly set, the panels are switched but commands and titles
                    // are left as they were.
                    if (displayInfoOnly == false)
                    {
                        ToggleActionsAndView(iDisplay);
                        // The left title gets this value unless a connection or logger is
                        // available below to supply its working description.
                        labelTitleLeftDisplay.Text = ".";
                        labelTitleMid.Text += selectLoggerMessage;
                        if (iDisplay == 12)
                        {
                            // No hides both the maximise and realtime-off commands. Yes also shows
                            // realtime-on. Any other status leaves their visibility unchanged.
                            switch (realtime)
                            {
                                case BaseLoggerRealtimeKey.No:
                                    c1CommandActionsMaximizeRealtime.Visible = false;
                                    c1CommandActionsRealtimeOff.Visible = false;
                                    break;
                                case BaseLoggerRealtimeKey.Yes:
                                    c1CommandActionsMaximizeRealtime.Visible = false;
                                    c1CommandActionsRealtimeOff.Visible = false;
                                    c1CommandActionsRealtimeOn.Visible = true;
                                    break;
                            }
                            if (logger != null)
                            {
                                labelTitleLeftDisplay.Text = " " + logger.XDriver.GetWorkingDescription();
                                logger.XDriver.LoggerDisplay.UpdateDisplayControls(realtime, false);
                            }
                        }
                        else if (iDisplay == 11)
                        {
                            // Scan Port is enabled only when the connection has no autoscan
                            // setting.
                            if (autoscan == AutoscanKey.None)
                            {
                                c1CommandActionsScanPort.Enabled = true;
                            }
                            else
                            {
                                c1CommandActionsScanPort.Enabled = false;
                            }
                            // System Settings is enabled only when the connection's name differs
                            // from its local name.
                            c1CommandActionsSystemSettings.Enabled = GetIsUserDefinedSettings(selectedNode);
                            // In offline mode a site cannot be added.
                            if (Preferences.PrefsSingleton.AppMode == AppModeKey.Offline)
                            {
                                c1CommandActionsAddSite.Enabled = false;
                            }
                            else
                            {
                                c1CommandActionsAddSite.Enabled = true;
                            }
                            if (conn != null)
                            {
                                labelTitleLeftDisplay.Text = " " + conn.XDriver.GetWorkingDescription();
                                conn.XDriver.ConnectionDisplay.UpdateDisplayControls(autoscan, c1CommandActionsSystemSettings.Enabled, false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ViewLogFileOnly, true);
            }
        }
        /// <summary>
        /// Writes to the ref string only when the connection node has children. A leading space
        /// separates the hint from the existing title, and the resource text is formatted with the
        /// child count as its first argument. For example, 3 loggers fill {0} with 3. With no
        /// children, the string stays empty. Failures are ignored.
        /// </summary>
        private void DisplaySelectLoggerMessage(TreeNode argConnNode, ref string argSelectLoggerMessage)
        {
            try
            {
                if ((argConnNode.Nodes != null) && (argConnNode.Nodes.Count > 0))
                {
                    argSelectLoggerMessage = " ";
                    argSelectLoggerMessage += myMessages.SelectLogger.ResourcedValue;
                    argSelectLoggerMessage = string.Format(argSelectLoggerMessage, argConnNode.Nodes.Count);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Casts the control and its parent to Panel and asks the parent to scroll the control into
        /// view. If either is not a Panel, the cast throws and the error is ignored.
        /// </summary>
        private void DisplayConnectionsScrollIntoView(Control ctlPanel, ref bool isScrolled)
        {
            try
            {
                ((Panel)((Panel)ctlPanel).Parent).ScrollControlIntoView(ctlPanel);
            }
            catch (Exception)
            {
                // this is a negligible error
            }
        }
        /// <summary>
        /// Returns true when the connection's ConnectionName and LocalName differ, ignoring case.
        /// For example, "COM1" and "com1" give false. A node without a Tag gives false, and a Tag
        /// that is not a MainConnection is reported and also gives false.
        /// </summary>
        private bool GetIsUserDefinedSettings(TreeNode selectedNode)
        {
            bool isUserDefinedSettings = false;
            try
            {
                if (selectedNode.Tag != null)
                {
                    MainConnection conn = (MainConnection)selectedNode.Tag;
                    if (conn.XDriver.ConnectionName.ToUpper() != conn.XDriver.LocalName.ToUpper())
                    {
                        isUserDefinedSettings = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ViewLogFileOnly, true);
            }
            return isUserDefinedSettings;
        }

        private void DisplaySites(TreeNode selectedNode, LimbKey limb)
        {
            try
            {
                // Passing 0 to ToggleActionsAndView never happens, because the code is computed
                // from the limb before the check below.
                int iDisplay = 0;
                int iNodeIndex = -1;
                string[] lifter = new string[3] { "", "", "" };
                string siteMessage = "";
                XmlDocument doc = new XmlDocument();
                // The code is set before the IsToggleActionsAndView check, so ToggleActionsAndView
                // and the title update still run when that flag is false, using the limb value
                // times ten and an empty title.
                iDisplay = Convert.ToInt32(limb) * 10;
                if (IsToggleActionsAndView == true)
                {
                    lifter = LimbLifter(selectedNode);
                    iDisplay = Convert.ToInt32(limb) * 10;
                    // Both entries empty means the sites limb root is selected. A help page is
                    // shown, and ".." becomes the left title.
                    if ((lifter[2] == "") && (lifter[1] == ""))
                    {
                        DisplayByKey(DisplayKey.PictureWorkView);
                        BrowseToUrl(Preferences.PathToHtmlFiles() + myValues.QSGSites, true);
                        siteMessage = "..";
                    }
                    else
                    {
                        DisplayByKey(DisplayKey.TreeWorkView);
                        iDisplay++;
                        TreeNode siteNode = new TreeNode();
                        if (lifter[2] == "")
                        {
                            // The node is cloned together with its children so that adding
                            // settings nodes changes only the copy shown in treeMiddle, not the
                            // left tree.
                            siteNode = (TreeNode)selectedNode.Clone();
                        }
                        else
                        {
                            // For a logger, the parent site is cloned instead, and the logger's
                            // position is passed on so its name becomes the title. For a site
                            // node, iNodeIndex stays -1 and matches no logger.
                            iDisplay++;
                            siteNode = (TreeNode)selectedNode.Parent.Clone();
                            iNodeIndex = selectedNode.Index;
                        }
                        DisplaySiteInfo(ref siteNode, ref siteMessage, iNodeIndex);
                        // Clearing first leaves the cloned site as the only root in treeMiddle.
                        treeMiddle.Nodes.Clear();
                        treeMiddle.Nodes.Add(siteNode);
                    }
                }
                ToggleActionsAndView(iDisplay);
                labelTitleLeftDisplay.Text = siteMessage;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ViewLogFileOnly, true);
            }
        }
        /// <summary>
        /// The title starts as the site's name and is replaced by the logger at nodeIndex, if one
        /// matches. Each logger node gets a settings subtree and is expanded. The site settings
        /// node is inserted at position 0 only after the loop, so during the loop the logger
        /// positions still match nodeIndex.
        /// </summary>
        private void DisplaySiteInfo(ref TreeNode siteNode, ref string titleLeftDisplay, int nodeIndex)
        {
            try
            {
                SConnection sConn = (SConnection)siteNode.Tag;
                titleLeftDisplay = " " + sConn.NameFromDriver;
                TreeNode loggerNode;
                for (int ndx = 0; ndx < siteNode.Nodes.Count; ndx++)
                {
                    loggerNode = siteNode.Nodes[ndx];
                    if (ndx == nodeIndex)
                    {
                        LoadSiteLoggerInfo(ref loggerNode, ref titleLeftDisplay, sConn.DriverType, true);
                    }
                    else
                    {
                        LoadSiteLoggerInfo(ref loggerNode, ref titleLeftDisplay, sConn.DriverType, false);
                    }
                    siteNode.Nodes[ndx].Expand();
                }
                string nodeText = myMessages.SiteSettingsTitle.ResourcedValue;
                // The settings header uses image 16, the same image LoadSiteLoggerInfo uses for
                // its logger settings header.
                int nodeImageType = 16;
                TreeNode siteInfoNode = new TreeNode(nodeText, nodeImageType, nodeImageType);
                siteNode.Nodes.Insert(0, siteInfoNode);
                // Application and device details are added to the site settings node before
                // connection and logger details, which sets their order under it.
                DisplayInfoAppAndDevice(ref siteInfoNode, sConn);
                DisplayInfoConnAndLoggers(ref siteInfoNode, sConn);
                siteInfoNode.Expand();
                siteNode.Expand();
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ViewLogFileOnly, true);
            }
        }
        /// <summary>
        /// Adds a settings header (image 16) under the logger node. Under that header it adds the
        /// serial number, the driver type and the matched settings, each with image 18. The header
        /// text gets a status name appended when the site singleton reports IsStatusName.
        /// </summary>
        private void LoadSiteLoggerInfo(ref TreeNode loggerNode, ref string titleLeftDisplay, string argConnType, bool isTitleLeftDisplay)
        {
            try
            {
                SLogger sLogger = (SLogger)loggerNode.Tag;
                int nodeImageType = 16;
                string nodeText = myMessages.SiteLoggerSettingsTitle.ResourcedValue;
                if (isTitleLeftDisplay)
                {
                    titleLeftDisplay = " " + sLogger.NameFromDriver;
                }
                if (ACR.PRIVONO.Sites.Site.SiteSingleton.IsStatusName)
                {
                    nodeText += ": " + ACR.PRIVONO.Sites.Site.SiteSingleton.GetDefaultStatusName(sLogger.NameFromDriver);
                }
                TreeNode loggerInfoNode = new TreeNode(nodeText, nodeImageType, nodeImageType);

                // add the logger node into the node tree
                loggerNode.Nodes.Add(loggerInfoNode);

                nodeImageType = 18;
                nodeText = myMessages.SerialNumber.ResourcedValue + ": " + sLogger.NameFromDriver;
                TreeNode loggerInfoNode2 = new TreeNode(nodeText, nodeImageType, nodeImageType);
                loggerInfoNode.Nodes.Add(loggerInfoNode2);

                nodeText = myMessages.DriverType.ResourcedValue;
                string driverType = sLogger.DriverType;
                // Driver types found in LoggerDriversHash are replaced by their mapped text;
                // unknown types are shown as stored.
                if (TRDriver.TRDriverSingleton.LoggerDriversHash.ContainsKey(driverType))
                {
                    driverType = (string)TRDriver.TRDriverSingleton.LoggerDriversHash[driverType];
                }
                nodeText = myMessages.DriverType.ResourcedValue + ": " + driverType;
                TreeNode loggerInfoNode3 = new TreeNode(nodeText, nodeImageType, nodeImageType);
                loggerInfoNode.Nodes.Add(loggerInfoNode3);

                // The header is passed by reference so that the settings entries are added beneath
                // it, after the serial number and driver type lines.
                LSLInfoSettings(ref loggerInfoNode, argConnType, sLogger.DriverType, sLogger.NameFromDriver, sLogger.NameFromUser);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ViewLogFileOnly, true);
            }
        }
        /// <summary>
        /// Adds one child per returned entry, with the entry's Header followed by ": " as its text.
        /// LoadSiteSetting then fills in the value. Nothing is added when LSLGetInfoSettings
        /// returns false.
        /// </summary>
        private void LSLInfoSettings(ref TreeNode argTreeNode, string argConnType, string argLoggType, string argLoggerName, string argLocalName)
        {
            try
            {
                ArrayList eiList = new ArrayList();
                if (LSLGetInfoSettings(ref eiList, argConnType, argLoggType, argLoggerName, argLocalName) == true)
                {
                    TreeNode loggerSettingsNode;
                    EntryInfo entryInfo;
                    string nodeText;
                    int nodeImageType = 18;
                    // Entry 0 is skipped. Because LSLGetInfoSettings succeeds only with more than
                    // one entry, at least one settings node is added whenever this loop runs.
                    for (int i = 1; i < eiList.Count; i++)
                    {
                        entryInfo = (EntryInfo)eiList[i];
                        nodeText = entryInfo.Header + ": ";
                        loggerSettingsNode = new TreeNode(nodeText, nodeImageType, nodeImageType);
                        LoadSiteSetting(ref loggerSettingsNode, entryInfo);
                        argTreeNode.Nodes.Add(loggerSettingsNode);
                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ViewLogFileOnly, true);
            }
        }
        /// <summary>
        /// Builds a query from the logger's driver name and local name and replaces the ref list
        /// with the matching entries for the connection and logger types. Returns true only when
        /// the list is non-null and holds more than one entry. After an exception, it reports the
        /// error and returns false.
        /// </summary>
        private bool LSLGetInfoSettings(ref ArrayList argEIList, string argConnType, string argLoggType, string argLoggerName, string argLocalName)
        {
            bool retVal = false;
            try
            {
                string eiQuery = ACR.PRIVONO.Sites.Site.SiteSingleton.GetLoggerInfoSettingsQuery(argLoggerName, argLocalName);
                argEIList = ACR.PRIVONO.Sites.Site.SiteSingleton.GetInfoSettingsTransMatchList(argConnType, argLoggType, "", eiQuery, true);
                if ((argEIList != null) && argEIList.Count > 1)
                {
                    retVal = true;
                }
                return retVal;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ViewLogFileOnly, true);
                return retVal;
            }
        }
    }
}
