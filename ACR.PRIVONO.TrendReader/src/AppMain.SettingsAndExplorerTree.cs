/*
 * Builds and maintains the main form's left explorer tree, and opens the settings dialogs for
 * connections, sites and loggers. PrepExplorerTree attaches the root and each existing limb from
 * trNodes in a fixed order and labels the left bar's pages in that order. TreeInitLimb and
 * TreeInitLimbExplorer fill the data-folder limbs. Connection and site nodes hold MainConnection
 * and SConnection objects in their Tag. The set, edit and remove methods pair these by comparing
 * LocalName with NameFromUser case-insensitively, write the updated objects back, refresh icons
 * and reload the Sites limb through LoadAllSites. Exceptions raised inside each method's try block
 * are reported through PromptErrorMsg rather than rethrown.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using System.Security.Permissions;
using System.Collections;
using System.ComponentModel;
using System.Management;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using C1.Win.C1Command;
using AxSHDocVw;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.DataFolders;
using SB = System.Text.StringBuilder;
namespace ACR.PRIVONO.TrendReader
{
    /*************************************************************************************
    * AppMain class, The Trend Reader application class
    ***********************************************************************************/
    public partial class AppMain : Form
    {
        #region Form_AppMain
        /// <summary>
        /// Reloads the My Data limb from the folder currently stored in preferences, and refreshes
        /// the tree and list views when flag 6 of IsExistings is set.
        /// </summary>
        private void ApplyDataFolder()
        {
            try
            {
                // Painting of the tree is suspended while nodes are rebuilt. The matching
                // EndUpdate sits in finally, so painting resumes even when loading throws.
                treeLeft.BeginUpdate();
                if (treeLeft.Nodes != null && treeLeft.Nodes.Count > 0)
                {
                    if (trNodes.TrendReaderRoot.Node.Nodes != null && trNodes.MyData.Node != null)
                    {
                        System.Windows.Forms.TreeNode activeNode = trNodes.MyData.Node;
                        // DataTreeLoad receives the limb node by reference and fills it from the
                        // given folder. DataFolderPath is updated only when it reports success, so
                        // a failed load keeps the previous path.
                        if (DataFolder.DataFolderSingleton.DataTreeLoad(ref activeNode, Preferences.PrefsSingleton.DataFolder))
                        {
                            DataFolderPath = Preferences.PrefsSingleton.DataFolder;
                        }

                        // The refresh runs whether or not the load above succeeded, as long as
                        // this flag is set.
                        if (IsExistings[6])
                        {
                            RefreshDataTree(ref activeNode, LimbIndexKey.DataFolder, false);
                            RefreshDataList();
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
            finally
            {
                treeLeft.EndUpdate();
            }
        }
        /// <summary>
        /// Reads optional overrides for help, home, registration and quick-start pages from
        /// Reconfig.xml in the image-file folder and copies the non-empty ones into myValues.
        /// Fields with no matching element keep whatever value they held before.
        /// </summary>
        private void SetOemInfo()
        {
            try
            {
                XmlTextReader Reader = null;
                XmlDocument oemDoc = new XmlDocument();
                string oemReconfigFile = Preferences.PathToImageFiles() + "Reconfig.xml";
                // selector and resources are parallel arrays. Index n of selector names the
                // element whose text lands in resources[n], and the switch below maps that same n
                // to a myValues property. For example, a HomePage element fills resources[2] and
                // then myValues.HomePage. Adding a key means extending both arrays and the switch
                // together.
                string[] selector = new string[]
                {
                    "HelpFile", "HelpPage", "HomePage", "RegistrationPage", "QSGConnections", "QSGScheduler", "QSGSites", "QSGTrendReader", "QSGWebsite"
                };
                // Empty strings mark keys not found in the file. The length check below skips
                // them, so those myValues fields are left untouched.
                string[] resources = new string[]
                {
                    "", "", "", "", "" , "", "", "", ""
                };
                FileInfo finfo = new FileInfo(oemReconfigFile);
                if (finfo.Exists)
                {
                    // Only reached when the file exists. Otherwise oemDoc stays empty, DocumentElement
                    // is null and the loop below is skipped.
                    Reader = new XmlTextReader(oemReconfigFile);
                    if (Reader != null)
                    {
                        // With no resolver, references to external resources in the file are not
                        // fetched while it is parsed.
                        Reader.XmlResolver = null;
                        oemDoc.Load(Reader);
                        Reader.Close();
                    }
                }
                // Only the children of the document's root element are read. Element names are
                // compared case-insensitively, so "helpfile" also matches "HelpFile".
                if (oemDoc.DocumentElement != null && oemDoc.DocumentElement.HasChildNodes)
                {
                    // Walks the direct children of the root element only. Text, comments and
                    // whitespace nodes are passed over by the element check.
                    for (int ndx = 0; ndx < oemDoc.DocumentElement.ChildNodes.Count; ndx++)
                    {
                        if (oemDoc.DocumentElement.ChildNodes.Item(ndx).NodeType != XmlNodeType.Whitespace && oemDoc.DocumentElement.ChildNodes.Item(ndx).NodeType == XmlNodeType.Element)
                        {
                            for (int ndy = 0; ndy < selector.Length; ndy++)
                            {
                                if (oemDoc.DocumentElement.ChildNodes.Item(ndx).Name.ToUpper() == selector[ndy].ToUpper())
                                {
                                    // When a name appears twice, the later element's text
                                    // overwrites the earlier one, so the last occurrence wins.
                                    resources[ndy] = oemDoc.DocumentElement.ChildNodes.Item(ndx).InnerText;
                                }
                                // This check runs for every selector index on every child element,
                                // not only for the one just matched. Values found earlier are
                                // therefore assigned again with the same text, which leaves the
                                // result unchanged.
                                if (resources[ndy] != null && resources[ndy].Length > 0)
                                {
                                    switch (ndy)
                                    {
                                        case 0:
                                            myValues.HelpFile = resources[ndy];
                                            break;
                                        case 1:
                                            myValues.HelpPage = resources[ndy];
                                            break;
                                        case 2:
                                            myValues.HomePage = resources[ndy];
                                            break;
                                        case 3:
                                            myValues.RegistrationPage = resources[ndy];
                                            break;
                                        case 4:
                                            myValues.QSGConnections = resources[ndy];
                                            break;
                                        case 5:
                                            myValues.QSGScheduler = resources[ndy];
                                            break;
                                        case 6:
                                            myValues.QSGSites = resources[ndy];
                                            break;
                                        case 7:
                                            myValues.QSGTrendReader = resources[ndy];
                                            break;
                                        case 8:
                                            myValues.QSGWebsite = resources[ndy];
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
        }
        /// <summary>
        /// Resets the navigation state for the data-folder and desktop browse histories and the
        /// tracker work list. The static suppress flags are cleared so that index changes and new
        /// browse entries are recorded again.
        /// </summary>
        private void PrepBrowseInfo()
        {
            try
            {
                FolderBrowseInfo.SuppressIndexChange = false;
                FolderBrowseInfo.SuppressBrowseAddition = false;
                myFolderBrowseInfo.NodeList = new ArrayList();
                // The history starts empty, and the index -1 sits before its first entry.
                myFolderBrowseInfo.ListIndex = -1;
                myDesktopBrowseInfo.NodeList = new ArrayList();
                myDesktopBrowseInfo.ListIndex = -1;
                myTrackerInfo.WorkList = new ArrayList();
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
        }
        #endregion
        #region Utilies
        /// <summary>
        /// Shows the driver dialog opened on its scheduled-item view. Nothing is read back from it.
        /// </summary>
        private void SetLoggerPreferences()
        {
            // The dialog is created outside the try block, so a failure in its constructor is not
            // reported here. Disposal and restoring topmost realtime windows happen in finally
            // after the modal call.
            SiteDriverDisplay msg = new SiteDriverDisplay();
            try
            {
                msg.SiteDriverTreeKey = SiteDriverDisplayKey.SCHEDULED_ITEM;
                // Topmost realtime windows are switched off while the modal dialog is open, and
                // switched back on in finally.
                Preferences.PrefsSingleton.RealtimeTopMostOff();
                msg.ShowDialog(this);
                Application.DoEvents();
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
            finally
            {
                msg.Dispose();
                Preferences.PrefsSingleton.RealtimeTopMostOn();
            }
        }
        /// <summary>
        /// Opens the same driver dialog on its scheduler view. Returns true only when the dialog
        /// reports that logger settings were edited; an exception leaves the result false.
        /// </summary>
        private bool SetLoggerNames()
        {
            bool isEditted = false;
            SiteDriverDisplay msg = new SiteDriverDisplay();
            try
            {
                msg.SiteDriverTreeKey = SiteDriverDisplayKey.SCHEDULER;
                Preferences.PrefsSingleton.RealtimeTopMostOff();
                msg.ShowDialog(this);
                Application.DoEvents();
                isEditted = msg.IsLoggersSettingsEditted;
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
            finally
            {
                msg.Dispose();
                Preferences.PrefsSingleton.RealtimeTopMostOn();
            }
            return isEditted;
        }
        #endregion
        #region Connections and Sites
        /// <summary>
        /// Removes the connection node whose driver LocalName equals id, ignoring case, together
        /// with the first site node whose NameFromUser equals the same id. When no connection
        /// matches, nothing changes, including the sites.
        /// </summary>
        private void RemoveConnection(string id)
        {
            try
            {
                MainConnection mainConn;
                SConnection sConn;
                foreach (System.Windows.Forms.TreeNode mainNode in trNodes.Connections.Node.Nodes)
                {
                    mainConn = (MainConnection)mainNode.Tag;
                    if (id.ToUpper() == mainConn.XDriver.LocalName.ToUpper())
                    {
                        // The node is removed from the collection being enumerated. The break
                        // below ends the outer loop straight after, so enumeration does not
                        // continue over the changed collection.
                        mainNode.Remove();
                        // An index loop is used here and stops at the first matching site. Only
                        // one site is removed even if several share the name.
                        for (int siteNdx = 0; siteNdx < trNodes.Sites.Node.Nodes.Count; siteNdx++)
                        {
                            System.Windows.Forms.TreeNode siteNode = trNodes.Sites.Node.Nodes[siteNdx];
                            sConn = (SConnection)siteNode.Tag;
                            if (id.ToUpper() == sConn.NameFromUser.ToUpper())
                            {
                                RemoveSite(ref siteNode);
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
        }
        /// <summary>
        /// Deletes a site through the communications layer and removes its node. If connections
        /// need a rescan, it starts one when no scan thread is running. It then reloads the Sites
        /// limb and renames the connection that carried the site's name back to its own connection
        /// name.
        /// </summary>
        private void RemoveSite(ref System.Windows.Forms.TreeNode siteNode)
        {
            try
            {
                // DeleteSite fills this with the connection to rescan. An empty value means no
                // scan is needed.
                string ConnectionsToScanOfOldSiteName = "";
                // All tree changes below happen only when DeleteSite returns true. On false the
                // node stays in the tree.
                if (Communication.CommsSingleton.DeleteSite(siteNode, ref ConnectionsToScanOfOldSiteName))
                {
                    // The site object is read from the Tag before the node is removed, because its
                    // NameFromUser is still needed for the rename pass below.
                    SConnection sConn = (SConnection)siteNode.Tag;
                    siteNode.Remove();
                    // check conns avail if multiple sites with that conn
                    if (ConnectionsToScanOfOldSiteName != null && ConnectionsToScanOfOldSiteName.Length > 0)
                    {
                        System.Windows.Forms.TreeNode connectionsNode = trNodes.Connections.Node;
                        // A new scan starts only when there is no connections thread or the
                        // existing one has finished, so two scans never run at once from this
                        // path. If a scan is already running, no message is shown and nothing is
                        // started.
                        if (Communication.CommsSingleton.ConnectionsThread == null || !Communication.CommsSingleton.ConnectionsThread.IsAlive)
                        {
                            Preferences.PrefsSingleton.PromptMsg(myMessages.Connections.DefaultValue, myMessages.Connections.ResourcedValue,
                                myMessages.ScanConnections.DefaultValue, myMessages.ScanConnections.ResourcedValue, 0);
                            Communication.CommsSingleton.ScanSystemSite(ref connectionsNode, ConnectionsToScanOfOldSiteName, false);
                        }
                    }
                    // The Sites limb is rebuilt before the rename pass, so the deleted site no
                    // longer appears.
                    LoadAllSites();
                    // now what happens to the CONNECTION left behind after deletion of a site?  rename it to site name
                    MainConnection mainConn;
                    foreach (System.Windows.Forms.TreeNode mainNode in trNodes.Connections.Node.Nodes)
                    {
                        mainConn = (MainConnection)mainNode.Tag;
                        // Finds the connection whose LocalName still equals the deleted site's
                        // user name, ignoring case. Example: with a connection named by its driver
                        // as "Port1" and shown as site "Line A", LocalName "Line A" becomes
                        // "Port1", and the node text and selected-site record follow.
                        if (sConn.NameFromUser.ToUpper() == mainConn.XDriver.LocalName.ToUpper())
                        {
                            mainConn.XDriver.LocalName = mainConn.XDriver.ConnectionName;
                            mainNode.Text = mainConn.XDriver.ConnectionName;
                            mainConn.XDriver.ConfigureInfo(false, false);
                            ACR.PRIVONO.Sites.Site.SiteSingleton.SetAsSelectedSite(mainConn.XDriver.LocalName, mainConn.XDriver.ConnectionName);
                            // The old and new names are passed so that other references to the old
                            // name can be updated.
                            ConnectionsNameChange(sConn.NameFromUser, mainConn.XDriver.LocalName);
                            mainNode.Tag = mainConn;
                            int imageNdx = mainConn.XDriver.GetIconIndex(BaseConnectionIconIndexKey.ENABLE_ICON);
                            // The enable icon is recomputed after ConfigureInfo. The node and the
                            // page button, keyed by the node text, are redrawn only when the index
                            // actually changed.
                            if (imageNdx != mainNode.ImageIndex)
                            {
                                mainNode.ImageIndex = mainNode.SelectedImageIndex = imageNdx;
                                PageConnectionsButtonImager(mainNode.Text, mainConn.XDriver.GetIconIndex(BaseConnectionIconIndexKey.SMALL_ICON));
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
        }
        /// <summary>
        /// Reloads the Sites limb from the communications layer.
        /// </summary>
        private void LoadAllSites()
        {
            try
            {
                // The limb is taken by position as the root's second child. This matches the Sites
                // limb when both Connections and Sites exist, because PrepExplorerTree adds them
                // in that order.
                System.Windows.Forms.TreeNode siteNode = treeLeft.Nodes[0].Nodes[1];
                Communication.CommsSingleton.LoadSites(siteNode);
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
        }
        /// <summary>
        /// Opens the settings dialog for a connection node. If the dialog returns Proceed and the
        /// node is selected, it updates the enabled state of the scan-port and system-settings
        /// commands.
        /// </summary>
        private void EditConnSettings(ref System.Windows.Forms.TreeNode connNode)
        {
            try
            {
                MainConnection conn = (MainConnection)connNode.Tag;
                // The connection's LocalName and the driver's runtime class name are passed as the
                // site and driver names, with isConn set to true.
                if (EditConnSiteSettings(ref connNode, conn.XDriver.LocalName, conn.XDriver.GetType().Name, true))
                {
                    if (connNode.IsSelected)
                    {
                        // The commands are updated only while the scan-port command is visible, so
                        // hidden commands keep their earlier state.
                        if (c1CommandActionsScanPort.Visible)
                        {
                            // The Tag is read again after the dialog, because the dialog received
                            // the node by reference; the check then uses whatever the node holds
                            // now.
                            conn = (MainConnection)connNode.Tag;
                            // Port scanning is enabled only when the driver's autoscan setting is
                            // the user-option value. Every other setting disables it.
                            if (conn.XDriver.XAutoscanSetting == AutoscanKey.USER_OPTION)
                            {
                                c1CommandActionsScanPort.Enabled = true;
                            }
                            else
                            {
                                c1CommandActionsScanPort.Enabled = false;
                            }
                            c1CommandActionsSystemSettings.Enabled = GetIsUserDefinedSettings(connNode);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
        }
        /// <summary>
        /// Opens the settings dialog for a site node, passing its user name and driver type with
        /// isConn set to false. The Proceed result is ignored.
        /// </summary>
        private void EditSiteSettings(ref System.Windows.Forms.TreeNode siteNode)
        {
            try
            {
                SConnection site = (SConnection)siteNode.Tag;
                EditConnSiteSettings(ref siteNode, site.NameFromUser, site.DriverType, false);
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
        }
        /// <summary>
        /// Shows the site or connection settings dialog for settingsNode and returns its Proceed
        /// flag. The result is false when the dialog throws before that flag is read.
        /// </summary>
        private bool EditConnSiteSettings(ref System.Windows.Forms.TreeNode settingsNode, string siteName, string driverName, bool isConn)
        {
            bool isParentConnectionExists = false;
            SiteDisplay settingsDisplay = new SiteDisplay(ref settingsNode, siteName, driverName, isConn);
            try
            {
                // SetSettings is wired before ShowDialog, so settings the dialog transfers while
                // it is open reach this form.
                settingsDisplay.TransferSettings += new SiteDisplay.TransferSettingsHandler(SetSettings);
                Preferences.PrefsSingleton.RealtimeTopMostOff();
                settingsDisplay.ShowDialog(this);
                isParentConnectionExists = settingsDisplay.Proceed;
                Application.DoEvents();
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
            finally
            {
                // The dialog is disposed and topmost realtime windows are restored whether or not
                // ShowDialog threw.
                settingsDisplay.Dispose();
                Preferences.PrefsSingleton.RealtimeTopMostOn();
            }
            return isParentConnectionExists;
        }
        /// <summary>
        /// Finds the default logger whose connection type and logger type match the selected site
        /// logger, ignoring case. It verifies that logger's info settings and opens the logger info
        /// dialog with them.
        /// </summary>
        private bool EditSiteLoggerSettings(ref System.Windows.Forms.TreeNode siteLoggerNode)
        {
            bool IsEdited = false;
            try
            {
                // The node's parent must hold an SConnection and the node itself an SLogger. Any
                // other Tag types throw here and are reported by the catch block.
                SConnection sConn = (SConnection)siteLoggerNode.Parent.Tag;
                SLogger sLogger = (SLogger)siteLoggerNode.Tag;
                string connType = sConn.DriverType.ToUpper();
                string loggerType = sLogger.DriverType.ToUpper();
                foreach (BaseLogger logger in TRDriver.TRDriverSingleton.DefaultLoggers)
                {
                    // Only the first default logger matching both type strings is used, because
                    // every path inside this branch ends the loop.
                    if (connType == logger.BConnection.PlugInInfo.TypeString.ToUpper() && loggerType == logger.PlugInInfo.TypeString.ToUpper())
                    {
                        // we have found it, move on     
                        string settings = logger.GetLoggerInfoSettings();
                        // When verification fails, the loop stops and the method returns false
                        // without opening a dialog.
                        if (!logger.VerifyLoggerInfoSettings(settings))
                        {
                            break; // can't open
                        }
                        // True means the dialog was opened, not that anything changed. The
                        // dialog's own edited flag is discarded.
                        IsEdited = true;
                        EditLoggerInfoSettingsDisplay(settings, sConn.DriverType, sLogger.DriverType, sLogger.NameFromDriver, sLogger.NameFromUser);
                        break;
                    }
                }
                return IsEdited;
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
                return IsEdited;
            }
        }
        /// <summary>
        /// Shows the driver dialog on its site-item view, preloaded with the given logger info
        /// settings and names. Returns the dialog's edited flag, which is false if an exception
        /// occurs first.
        /// </summary>
        private bool EditLoggerInfoSettingsDisplay(string argInfoSettings, string argConnType, string argLoggerType, string argLoggerName, string argLocalName)
        {
            bool isEditted = false;
            SiteDriverDisplay msg = new SiteDriverDisplay();
            try
            {
                // The view key and the five LoggerInfoSettings values must be set before
                // ShowDialog, so the dialog opens with them.
                msg.SiteDriverTreeKey = SiteDriverDisplayKey.SITE_ITEM;
                msg.LoggerInfoSettingsDefaults = argInfoSettings;
                msg.LoggerInfoSettingsConnType = argConnType;
                msg.LoggerInfoSettingsLoggerType = argLoggerType;
                msg.LoggerInfoSettingsLoggerName = argLoggerName;
                msg.LoggerInfoSettingsLocalName = argLocalName;
                Preferences.PrefsSingleton.RealtimeTopMostOff();
                msg.ShowDialog(this);
                Application.DoEvents();
                isEditted = msg.IsLoggersSettingsEditted;
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
            finally
            {
                msg.Dispose();
                Preferences.PrefsSingleton.RealtimeTopMostOn();
            }
            return isEditted;
        }
        /// <summary>
        /// Applies changed connection settings through the whole tree. It reconfigures the driver,
        /// updates the matching site and each logger under the connection, refreshes the icon when
        /// needed and reloads the Sites limb.
        /// </summary>
        private void SetConnSettings(ref System.Windows.Forms.TreeNode connNode)
        {
            try
            {
                MainConnection mainConn = (MainConnection)connNode.Tag;
                mainConn.XDriver.ConfigureInfo(false, false);
                connNode.Tag = mainConn;
                SConnection sConn;
                foreach (System.Windows.Forms.TreeNode siteNode in trNodes.Sites.Node.Nodes)
                {
                    sConn = (SConnection)siteNode.Tag;
                    // The site is paired with the connection by comparing its NameFromUser with
                    // the driver's LocalName, ignoring case. Only the first match is updated.
                    if (mainConn.XDriver.LocalName.ToUpper() == sConn.NameFromUser.ToUpper())
                    {
                        Communication.CommsSingleton.SetSiteAppAndDevice(ref sConn);
                        siteNode.Tag = sConn;
                        break;
                    }
                }
                MainLogger mainLogger;
                foreach (System.Windows.Forms.TreeNode loggerNode in connNode.Nodes)
                {
                    mainLogger = (MainLogger)loggerNode.Tag;
                    // Both objects are passed by reference and written back into the Tags, so any
                    // replacement objects the call produces reach the tree.
                    Communication.CommsSingleton.SetInfoConnAndLogger(ref mainConn, ref mainLogger);
                    loggerNode.Tag = mainLogger;
                }
                connNode.Tag = mainConn;
                int imageNdx = mainConn.XDriver.GetIconIndex(BaseConnectionIconIndexKey.ENABLE_ICON);
                if (imageNdx != connNode.ImageIndex)
                {
                    connNode.ImageIndex = connNode.SelectedImageIndex = imageNdx;
                    PageConnectionsButtonImager(connNode.Text, mainConn.XDriver.GetIconIndex(BaseConnectionIconIndexKey.SMALL_ICON));
                }
                // The Sites limb is rebuilt last, after the connection and logger Tags hold their
                // updated objects.
                LoadAllSites();
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
        }
        /// <summary>
        /// Applies changed site settings in the other direction. It updates the site, then
        /// reconfigures the first connection whose LocalName matches the site's user name, updates
        /// that connection's loggers and icon, and finally reloads the Sites limb.
        /// </summary>
        private void SetSiteSettings(ref System.Windows.Forms.TreeNode siteNode)
        {
            try
            {
                SConnection sConn = (SConnection)siteNode.Tag;
                Communication.CommsSingleton.SetSiteAppAndDevice(ref sConn);
                siteNode.Tag = sConn;
                MainConnection mainConn;
                MainLogger mainLogger;
                foreach (System.Windows.Forms.TreeNode connNode in trNodes.Connections.Node.Nodes)
                {
                    mainConn = (MainConnection)connNode.Tag;
                    // When no connection matches, only the site Tag is updated before the reload.
                    if (sConn.NameFromUser.ToUpper() == mainConn.XDriver.LocalName.ToUpper())
                    {
                        mainConn.XDriver.ConfigureInfo(false, false);
                        foreach (System.Windows.Forms.TreeNode loggerNode in connNode.Nodes)
                        {
                            mainLogger = (MainLogger)loggerNode.Tag;
                            Communication.CommsSingleton.SetInfoConnAndLogger(ref mainConn, ref mainLogger);
                            loggerNode.Tag = mainLogger;
                        }
                        connNode.Tag = mainConn;
                        int imageNdx = mainConn.XDriver.GetIconIndex(BaseConnectionIconIndexKey.ENABLE_ICON);
                        if (imageNdx != connNode.ImageIndex)
                        {
                            connNode.ImageIndex = connNode.SelectedImageIndex = imageNdx;
                            PageConnectionsButtonImager(connNode.Text, mainConn.XDriver.GetIconIndex(BaseConnectionIconIndexKey.SMALL_ICON));
                        }
                        break;
                    }
                }
                LoadAllSites();
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
        }
        #endregion
        #region Left_Side_Explorer_Tree
        /// <summary>
        /// Rebuilds the explorer tree from the root outward. It clears the view, adds the root,
        /// then adds Connections, Sites, Communication Drivers, Scheduler, My Data and Desktop in
        /// that order, each only if it exists. Each added limb's text goes on the next left-bar
        /// page.
        /// </summary>
        private void PrepExplorerTree()
        {
            try
            {
                if (trNodes.TrendReaderRoot.IsExists)
                {
                    System.Windows.Forms.TreeNode nextNode;
                    System.Windows.Forms.TreeNode rootNode = trNodes.TrendReaderRoot.Node;
                    // Clearing first ensures that calling this again does not leave limbs from an
                    // earlier build in the view.
                    treeLeft.Nodes.Clear();
                    treeLeft.Nodes.Add(rootNode);
                    c1OBarLeft.Pages[0].Text = rootNode.Text;
                    // Page 0 holds the root, so limb pages start at 1. Absent limbs do not leave
                    // gaps: if Connections is missing, Sites goes on page 1 and Communication
                    // Drivers on page 2.
                    int ButtonCount = 1;
                    // The root's Tag is replaced with fresh display info on every build.
                    rootNode.Tag = GetDisplayInfo(true);
                    if (trNodes.Connections.IsExists)
                    {
                        nextNode = trNodes.Connections.Node;
                        rootNode.Nodes.Add(nextNode);
                        c1OBarLeft.Pages[ButtonCount].Text = nextNode.Text;
                        ButtonCount++;
                        // The expand step below acts on the node TreeInitLimb returns. For
                        // Connections that is the limb itself.
                        nextNode = TreeInitLimb(trNodes.Connections.Key, nextNode);
                        if (trNodes.Connections.IsExpandedAtStart)
                        {
                            nextNode.Expand();
                        }
                    }
                    if (trNodes.Sites.IsExists)
                    {
                        nextNode = trNodes.Sites.Node;
                        rootNode.Nodes.Add(nextNode);
                        c1OBarLeft.Pages[ButtonCount].Text = nextNode.Text;
                        ButtonCount++;
                        // TreeInitLimb has no case for the Sites key, so the node it returns is a
                        // new node not placed in the tree, rather than this limb.
                        nextNode = TreeInitLimb(trNodes.Sites.Key, nextNode);
                        if (trNodes.Sites.IsExpandedAtStart)
                        {
                            nextNode.Expand();
                        }
                    }
                    if (trNodes.CommunicationDrivers.IsExists)
                    {
                        nextNode = trNodes.CommunicationDrivers.Node;
                        rootNode.Nodes.Add(nextNode);
                        c1OBarLeft.Pages[ButtonCount].Text = nextNode.Text;
                        ButtonCount++;
                        nextNode = TreeInitLimb(trNodes.CommunicationDrivers.Key, nextNode);
                        if (trNodes.CommunicationDrivers.IsExpandedAtStart)
                        {
                            nextNode.Expand();
                        }
                    }
                    if (trNodes.Scheduler.IsExists)
                    {
                        nextNode = trNodes.Scheduler.Node;
                        rootNode.Nodes.Add(nextNode);
                        c1OBarLeft.Pages[ButtonCount].Text = nextNode.Text;
                        ButtonCount++;
                        nextNode = TreeInitLimb(trNodes.Scheduler.Key, nextNode);
                        if (trNodes.Scheduler.IsExpandedAtStart)
                        {
                            nextNode.Expand();
                        }
                    }
                    if (trNodes.MyData.IsExists)
                    {
                        nextNode = trNodes.MyData.Node;
                        rootNode.Nodes.Add(nextNode);
                        c1OBarLeft.Pages[ButtonCount].Text = nextNode.Text;
                        ButtonCount++;
                        nextNode = TreeInitLimb(trNodes.MyData.Key, nextNode);
                        if (trNodes.MyData.IsExpandedAtStart)
                        {
                            nextNode.Expand();
                        }
                    }
                    if (trNodes.Desktop.IsExists)
                    {
                        nextNode = trNodes.Desktop.Node;
                        rootNode.Nodes.Add(nextNode);
                        c1OBarLeft.Pages[ButtonCount].Text = nextNode.Text;
                        ButtonCount++;
                        nextNode = TreeInitLimb(trNodes.Desktop.Key, nextNode);
                        // The Desktop limb and its page are always added and its folder contents
                        // loaded when it exists, but it is expanded only when desktop shortcuts are
                        // enabled in preferences.
                        if(Preferences.PrefsSingleton.ShortcutsDesktop)
                        { 
                            if (trNodes.Desktop.IsExpandedAtStart)
                            {
                                nextNode.Expand();
                            }
                        }
                    }
                    // The root is expanded last, after all its child limbs have been attached.
                    if (trNodes.TrendReaderRoot.IsExpandedAtStart)
                    {
                        rootNode.Expand();
                    }
                }
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
        }
        /// <summary>
        /// Returns the node to use for a limb after its initial content is set up. For Connections
        /// it is the node passed in. For My Data and Desktop it is the passed node once their
        /// folder load succeeds and flag 6 of IsExistings is set. In every other case it is the new
        /// node created below.
        /// </summary>
        private System.Windows.Forms.TreeNode TreeInitLimb(LimbKey keyIndex, System.Windows.Forms.TreeNode nextNode)
        {
            // This new node is the result for keys with no case and for failed or skipped folder
            // loads.
            System.Windows.Forms.TreeNode activeNode = new System.Windows.Forms.TreeNode();
            try
            {
                switch (keyIndex)
                {
                    case LimbKey.Connections:
                        activeNode = nextNode;
                        break;
                    case LimbKey.MyData:
                    case LimbKey.Desktop:
                        if (IsExistings[6])
                        {
                            TreeInitLimbExplorer(keyIndex, ref nextNode, ref activeNode);
                        }
                        break;
                }
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
            return activeNode;
        }
        /// <summary>
        /// Loads folder contents into the My Data or Desktop limb. request is set to the filled
        /// limb only when DataTreeLoad reports success; otherwise it keeps the value the caller
        /// passed.
        /// </summary>
        private void TreeInitLimbExplorer(LimbKey keyIndex, ref System.Windows.Forms.TreeNode nextNode, ref System.Windows.Forms.TreeNode request)
        {
            try
            {
                switch (keyIndex)
                {
                    case LimbKey.MyData:
                        // My Data is filled from the preferences data folder, and DataFolderPath
                        // is recorded only on success, as in ApplyDataFolder.
                        if (DataFolder.DataFolderSingleton.DataTreeLoad(ref nextNode, Preferences.PrefsSingleton.DataFolder))
                        {
                            DataFolderPath = Preferences.PrefsSingleton.DataFolder;
                            request = nextNode;
                        }
                        break;
                    case LimbKey.Desktop:
                        // Desktop is loaded with an empty folder argument rather than the data
                        // folder.
                        if (DataFolder.DataFolderSingleton.DataTreeLoad(ref nextNode, ""))
                        {
                            request = nextNode;
                        }
                        break;
                }
            }
            catch (Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(Ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ERROR, true);
            }
        }
        #endregion
    }
}
