/*
 * Moves driver and logger callbacks onto the form's UI thread, and turns a scanned connection node
 * into its configured site. Nearly every method wraps one matching *Handler method in a delegate
 * and queues it with Control.BeginInvoke, then returns without waiting for it. Most of them
 * silently drop InvalidOperationException; other exceptions, and that one too in RealtimeFailed
 * and FileChanged, go to Preferences.PrefsSingleton.PromptErrorMsg. SiteSystemSwitch runs at once
 * on the caller's thread. It matches the connection against the site nodes under
 * trNodes.Sites.Node, copies the site's data onto the driver, and saves the configuration. It then
 * selects the site, renames the node, and refreshes its icon and the menu commands.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

using C1.Win.C1Command;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.Communications;

using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.Realtime;
namespace ACR.PRIVONO.TrendReader
{
    public partial class AppMain : System.Windows.Forms.Form 
    {
        /// <summary>
        /// ACR.TrendReader.SiteSystemSwitch:
        /// Switch a 'online' site to a 'realsystem' connection.
        /// </summary>
        private void SiteSystemSwitch(ref System.Windows.Forms.TreeNode connNode)
        {
            // Any exception ends the method in the catch below, but steps already done stay done.
            // A failure after ConfigureInfo, for example, leaves the configuration saved while the
            // node keeps its old text.
            try
            {
                // A node with no Tag carries no connection object, so the method returns and
                // changes nothing.
                if (connNode.Tag != null)
                {
                    // The Tag must hold a MainConnection. Any other type throws
                    // InvalidCastException, which is reported by the catch.
                    MainConnection conn = (MainConnection)connNode.Tag;
                    // Declared outside the loop and reused for each site node. Only the node that
                    // matches is acted on.
                    SConnection sconn;
                    // t receives the driver's default icon index inside the comparison below, so
                    // the driver's GetIconIndex is called once for that value.
                    int t;
                    // Only the direct children of the sites node are searched. Sites nested deeper
                    // are never compared.
                    foreach (TreeNode snode in this.trNodes.Sites.Node.Nodes)
                    {
                        // Every child node is expected to carry an SConnection in its Tag. A null
                        // or different Tag makes the cast or the name reads below throw, which
                        // ends the whole search in the catch.
                        sconn = (SConnection)snode.Tag;
                        //check the system-name of a previously configured site connection and
                        //act accordingly.
                        if (sconn.NameFromDriver.ToUpper() == conn.XDriver.ConnectionName.ToUpper() && sconn.NameFromDriver.ToUpper() == sconn.NameFromUser.ToUpper())
                        {
                            //update the connection 'LocalName' property with site name
                            conn.XDriver.LocalName = sconn.NameFromUser;
                            // The site's application info is handed to the driver before
                            // ConfigureInfo runs, so the saved configuration includes it.
                            conn.XDriver.XAppInfo = sconn.AppInfo;
                            // The device info is copied the same way and must also be in place
                            // before ConfigureInfo.
                            conn.XDriver.XDeviceInfo = sconn.DeviceInfo;

                            //If in Autoscan-setting flag, disable the actions>>scan menu item.
                            //This fixes the problem when autoscan-enabled, and the TreeView
                            //selected node is a non-system site, and the 'scan site' menu item
                            //is active resulting in the site being warned then scanned anyway
                            //when it is designated a 'real site' after scanning. Now the user
                            //must click on the site to enabled the scan-site menu item.
                            //NOTE: since this block is only executed after a scan has been      
                            //performed for this site node, re-configure the connection's info:
                            
                            //first, force 'config.xml' to be stored:
                            conn.XDriver.ConfigureInfo(false, false);

                            //then, apply the new site singleton properties:
                            ACR.PRIVONO.Sites.Site.SiteSingleton.SetAsSelectedSite(conn.XDriver.LocalName, conn.XDriver.ConnectionName);
                            
                            //Now safe to update the node classifications:
                            ConnectionsNameChange(connNode.Text, conn.XDriver.LocalName);
                            // This must come after ConnectionsNameChange, which is passed the
                            // node's old text. Setting the text first would pass the new name as
                            // both the old and the new one.
                            connNode.Text = conn.XDriver.LocalName;
                            // The same connection object is stored back. Its driver now holds the
                            // site's local name and info.
                            connNode.Tag = conn;

                            // This compares the node's icon with the driver's default icon index
                            // and keeps that index in t. For example, with ImageIndex 3 and a
                            // default index of 5, both node images become 5 and the footer button
                            // is refreshed. With equal values, neither the node nor the footer
                            // changes.
                            if (connNode.ImageIndex != (t = (int)conn.XDriver.GetIconIndex(BaseConnectionIconIndexKey.Default)))
                            {
                                // Both images get the same index, so selecting the node does not
                                // swap its icon.
                                connNode.ImageIndex = connNode.SelectedImageIndex = t;
                                
                                //also set page-footer-imager to proper connection icon:
                                this.PageConnectionsButtonImager(connNode.Text, conn.XDriver.GetIconIndex(BaseConnectionIconIndexKey.Selected));
                            }

                            // The menu commands are changed only when this node is the selected
                            // one. For an unselected node they are left as they were, and clicking
                            // the site sets them.
                            if (connNode.IsSelected == true)
                            {
                                // Both sides are cast to int, so the setting is compared as a
                                // number rather than by enum type. Scan stays enabled only while
                                // autoscan is off.
                                if ((int)(conn.XDriver.XAutoscanSetting) == (int)AutoscanKey.None)
                                {                                    
                                    // Scanning is enabled only when the autoscan setting is off.
                                    // Otherwise the user cannot start a manual scan for this site.
                                    c1CommandActionsScanPort.Enabled = true;
                                }
                                else
                                {                                    
                                    // Any autoscan value other than off, including values outside
                                    // the enum, disables scanning.
                                    c1CommandActionsScanPort.Enabled = false;
                                }
                                //set the system settings accordingly:
                                c1CommandActionsSystemSettings.Enabled = false;
                            }
                            // The search stops at the first matching site node. Any later nodes
                            // with the same names are never updated.
                            break;
                        }
                    }                    
                }
            }
            catch (Exception ex)
            {
                // GetCurrentMethod, called inside this catch, returns this method, so the report
                // names SiteSystemSwitch and its declaring type AppMain.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
                
        /// <summary>
        /// ACR.TrendReader.RealtimeFailed:
        /// Delegate for initializing offline-realtime after online-realtime sensors/s failed.
        /// </summary>
        private void RealtimeFailed(System.Windows.Forms.TreeNode loggerNode)
        {
            // Unlike most wrappers here, this one has no separate InvalidOperationException catch.
            // A failed BeginInvoke here is reported to the user, not ignored.
            try
            {
                // RealtimeFailedHandler must take a single TreeNode, to match the one-element
                // argument array queued below.
                RealtimeFailedDelegate d = new RealtimeFailedDelegate(this.RealtimeFailedHandler);
                // BeginInvoke returns at once. The handler runs later on the thread that owns the
                // form's window handle, so any exception it throws appears there, not in this
                // catch.
                this.BeginInvoke(d, new object[] {loggerNode});
            }
            catch (Exception ex)
            {
                // This reports any queuing failure, including the InvalidOperationException that
                // Control.BeginInvoke throws when the form has no window handle.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }

        /// <summary>
        /// ACR.TrendReader.FileChanged:
        /// Delegate for monitoring FileSystemWatcher changes during post-processing.
        /// </summary>
        private void FileChanged(object sender, System.IO.FileSystemEventArgs e)
        {
            // FileSystemWatcher raises its events on thread-pool threads, so the watcher's change
            // is queued to the form's thread before any control is touched.
            try 
            {
                // FileChangedHandler is given the same sender and FileSystemEventArgs that the
                // watcher passed in.
                FileChangedDelegate d = new FileChangedDelegate(FileChangedHandler);
                // The argument order must match the handler's parameters, sender first and event
                // args second. A mismatch fails only when the delegate is invoked on the UI
                // thread.
                this.BeginInvoke(d, new object[] {sender, e});
            }
            catch (Exception ex)
            {
                // As with RealtimeFailed, every failure here, InvalidOperationException included,
                // is shown to the user.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
                
        /// <summary>
        /// ACR.TrendReader.LoadedSites:
        /// Delegate for loading operator configured remote system sites.
        /// </summary>
        private void LoadedSites(System.Windows.Forms.TreeNode sitesNode)
        {
            try
            {
                // LoadedSitesHandler receives the sites node itself, so it can rebuild that node's
                // children on the UI thread.
                LoadedSitesDelegate d = new LoadedSitesDelegate(this.LoadedSitesHandler);
                // Only the queuing can fail here. Problems inside LoadedSitesHandler are not
                // caught by this method.
                this.BeginInvoke(d, new object[] {sitesNode});
            }
            catch (System.InvalidOperationException)
            {
                //***INVALID ERROR INFO - caught only on occasion when version updated resulting in
                //logger and equations reset and lost ***
            }
            catch (Exception ex)
            {
                // Exceptions other than InvalidOperationException are reported with this method's
                // name and AppMain as the type.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
        
        /// <summary>
        /// ACR.TrendReader.MultipleActs:
        /// Delegate for executing subaction processing in 'ActionsNodeSingleton'.
        /// </summary>
        private void MultipleActs(System.Windows.Forms.TreeNode actionsNode)
        {
            try
            {
                // MultipleActsHandler is expected to take the actions node as its only parameter.
                MultipleActsDelegate d = new MultipleActsDelegate(this.MultipleActsHandler);
                // The node is queued and this method returns before MultipleActsHandler runs.
                this.BeginInvoke(d, new object[] { actionsNode });
            }
            catch (System.InvalidOperationException)
            {
                //***INVALID ERROR INFO - caught only on occasion when version updated resulting in
                //logger and equations reset and lost ***
            }
            catch (Exception ex)
            {
                // Exceptions other than InvalidOperationException still reach the user through
                // PromptErrorMsg.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }

        /// <summary>
        /// ACR.TrendReader.ScannedConnections:
        /// Delegate for returning all scanned connections.
        /// </summary>
        private void ScannedConnections(System.Windows.Forms.TreeNode connectionsNode, System.Collections.ArrayList connsList)
        {
            try
            {
                // ScannedConnectionsHandler takes the connections node and the list of scanned
                // connections, in that order.
                ScannedConnectionsDelegate d = new ScannedConnectionsDelegate(this.ScannedConnectionsHandler);
                // The array holds a reference to the same ArrayList, not a copy. Changes the
                // caller makes to it before the handler runs will be seen by the handler.
                this.BeginInvoke(d, new object[] {connectionsNode, connsList});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                // Here and in the wrappers below, an empty InvalidOperationException catch sits
                // above this one. Only other exception types reach this report.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
                        
        /// <summary>
        /// ACR.TrendReader.ScannedConn:
        /// Delegate for individual connections after scanning for all loggers connected.
        /// </summary>
        private void ScannedConn(System.Windows.Forms.TreeNode connNode, System.Collections.ArrayList loggersList, bool isNewLoggers, bool isDescriptionChanged)
        {
            try
            {
                // ScannedConnHandler takes four parameters: the node, the logger list, and two
                // flags.
                ScannedConnDelegate d = new ScannedConnDelegate(this.ScannedConnHandler);
                // The two bool values are boxed into the object array. The handler gets the values
                // they had at this moment.
                this.BeginInvoke(d, new object[] {connNode, loggersList, isNewLoggers, isDescriptionChanged});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                // Failures while queuing the scanned-connection update are reported under this
                // method's name.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
                
        /// <summary>
        /// ACR.TrendReader.BackedUpLogger:
        /// Delegate for updating all connections.
        /// </summary>
        private void BackedUpLogger(BackupKey backupStatus, BackUpFinishedArgs lgargs)
        {
            try
            {
                // BackedUpLoggerHandler receives the backup status key and the BackUpFinishedArgs
                // from the finished backup.
                BackedUpLoggerDelegate d = new BackedUpLoggerDelegate(this.BackedUpLoggerHandler);
                // The status is an enum value and is boxed as it stands when queued. The args
                // object is passed by reference.
                this.BeginInvoke(d, new object[] {backupStatus, lgargs});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                // Other exceptions raised while queuing the backup result are shown through
                // PromptErrorMsg.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
                
        /// <summary>
        /// ACR.TrendReader.EditedLoggerBackup:
        /// Delegate for updating connection when logger backed up after an edit.
        /// </summary>
        private void EditedLoggerBackup(ref System.Windows.Forms.TreeNode loggerNode, ref System.Windows.Forms.TreeNode connNode)
        {
            try 
            {
                // The two nodes arrive as ref parameters, but this method never assigns them.
                EditedLoggerBackupDelegate d = new EditedLoggerBackupDelegate(this.EditedLoggerBackupHandler);
                // The current node references go into the array. Whatever the handler later does,
                // the caller's ref variables are not written back.
                this.BeginInvoke(d, new object[] {loggerNode, connNode});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                // Queuing failures other than InvalidOperationException are reported to the user.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
                
        /// <summary>
        /// ACR.TrendReader.EditedLoggerSetup:
        /// Delegate for editing logger.
        /// </summary>
        private void EditedLoggerSetup(ref System.Windows.Forms.TreeNode loggerNode, ref System.Windows.Forms.TreeNode connNode, bool isClearLogger)
        {
            try
            {
                // EditedLoggerSetupHandler receives both nodes and the clear flag, in that order.
                EditedLoggerSetupDelegate d = new EditedLoggerSetupDelegate(this.EditedLoggerSetupHandler);
                // isClearLogger is boxed into the array, so the handler sees the flag's value at
                // the moment of the call.
                this.BeginInvoke(d, new object[] {loggerNode, connNode, isClearLogger});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                // Reports any non-InvalidOperationException failure from building or queuing the
                // delegate.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }

        #region Delegates-Logger

        /// <summary>
        /// ACR.TrendReader.OnLoggerContact:
        /// Event Delegate for making contact to a logger.
        /// </summary>
        private void OnLoggerContact(LoggerEventArgs e)
        {
            // Each logger wrapper in this region has the same form: one LoggerEventArgs in, one
            // handler queued, nothing returned.
            try
            {
                // OnLoggerContactHandler must accept a single LoggerEventArgs.
                OnLoggerContactDelegate d = new OnLoggerContactDelegate(this.OnLoggerContactHandler);
                // The event args object is queued, not copied. The handler sees any changes made
                // to it before it runs.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                // Contact-queuing failures other than InvalidOperationException are reported here.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
                
        /// <summary>
        /// ACR.TrendReader.OnLoggerBackup:
        /// Event Delegate for backing up a logger.
        /// </summary>
        private void OnLoggerBackup(LoggerEventArgs e)
        {
            try
            {
                // Routes the backup event to OnLoggerBackupHandler on the UI thread.
                OnLoggerBackupDelegate d = new OnLoggerBackupDelegate(this.OnLoggerBackupHandler);
                // This returns before the handler runs, so the caller cannot tell from this call
                // whether the backup handling succeeded.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
                
        /// <summary>
        /// ACR.TrendReader.OnLoggerEdit:
        /// Event Delegate for editing a logger.
        /// </summary>
        private void OnLoggerEdit(LoggerEventArgs e)
        {
            try
            {
                // The edit event goes to OnLoggerEditHandler with the same args instance.
                OnLoggerEditDelegate d = new OnLoggerEditDelegate(this.OnLoggerEditHandler);
                // This is queued behind any messages already waiting on the form's thread, so
                // earlier queued events are handled first.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
                
        /// <summary>
        /// ACR.TrendReader.OnLoggerClear:
        /// Event Delegate for clearing a logger.
        /// </summary>
        private void OnLoggerClear(LoggerEventArgs e)
        {
            try
            {
                // OnLoggerClearHandler gets the clear request on the form's thread.
                OnLoggerClearDelegate d = new OnLoggerClearDelegate(this.OnLoggerClearHandler);
                // The method returns immediately and does not wait for the clear to be handled.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
                
        /// <summary>
        /// ACR.TrendReader.OnLoggerClose:
        /// Event Delegate for closing a logger.
        /// </summary>
        private void OnLoggerClose(LoggerEventArgs e)
        {
            try
            {
                // Routes the close event to OnLoggerCloseHandler.
                OnLoggerCloseDelegate d = new OnLoggerCloseDelegate(this.OnLoggerCloseHandler);
                // Queued like the other logger events. Each call to this method queues its own
                // invocation.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }        
        }

        /// <summary>
        /// ACR.TrendReader.OnLoggerMaximizeRealtime:
        /// Delegate for restoring minimized root realtime dialog.
        /// </summary>
        private void OnLoggerMaximizeRealtime(LoggerEventArgs e)
        {
            try
            {
                // OnLoggerMaximizeRealtimeHandler receives the args for restoring the realtime
                // dialog.
                OnLoggerMaximizeRealtimeDelegate d = new OnLoggerMaximizeRealtimeDelegate(this.OnLoggerMaximizeRealtimeHandler);
                // Work on the dialog must run on the form's thread, which this call arranges.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }

        /// <summary>
        /// ACR.TrendReader.OnLoggerStartRealtime:
        /// Delegate for starting/initializing root sharedmemory realtime.
        /// </summary>
        private void OnLoggerStartRealtime(LoggerEventArgs e)
        {
            try
            {
                // The start-realtime request is handed to OnLoggerStartRealtimeHandler.
                OnLoggerStartRealtimeDelegate d = new OnLoggerStartRealtimeDelegate(this.OnLoggerStartRealtimeHandler);
                // Start and stop requests are queued in call order, so a start queued before a
                // stop is handled first.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }

        /// <summary>
        /// ACR.TrendReader.OnLoggerStopRealtime:
        /// Delegate for stopping root sharedmemory realtime.
        /// </summary>
        private void OnLoggerStopRealtime(LoggerEventArgs e)
        {
            try
            {
                // The stop-realtime request is handed to OnLoggerStopRealtimeHandler.
                OnLoggerStopRealtimeDelegate d = new OnLoggerStopRealtimeDelegate(this.OnLoggerStopRealtimeHandler);
                // This returns before the stop is handled.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }

        /// <summary>
        /// ACR.TrendReader.OnLoggerSetupOK:
        /// Event Delegate for okay event during logger setup.
        /// </summary>
        private void OnLoggerSetupOK(LoggerEventArgs e)
        {
            try
            {
                // OnLoggerSetupOKHandler receives the OK event from logger setup.
                OnLoggerSetupOKDelegate d = new OnLoggerSetupOKDelegate(this.OnLoggerSetupOKHandler);
                // Queued rather than called directly, so the setup code that raised the event can
                // finish its own work first.
                this.BeginInvoke(d, new object[] {e});
            } 
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }

        /// <summary>
        /// ACR.TrendReader.OnLoggerSetupApply:
        /// Event Delegate for apply event during logger setup.
        /// </summary>
        private void OnLoggerSetupApply(LoggerEventArgs e)
        {
            try
            {
                // The apply event goes to OnLoggerSetupApplyHandler.
                OnLoggerSetupApplyDelegate d = new OnLoggerSetupApplyDelegate(this.OnLoggerSetupApplyHandler);
                // Each apply click queues its own invocation. Repeated clicks are handled one
                // after another.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }

        /// <summary>
        /// ACR.TrendReader.OnLoggerSetupCancel:
        /// Event Delegate for cancel event during logger setup.
        /// </summary>
        private void OnLoggerSetupCancel(LoggerEventArgs e)
        {
            try
            {
                // The cancel event goes to OnLoggerSetupCancelHandler.
                OnLoggerSetupCancelDelegate d = new OnLoggerSetupCancelDelegate(this.OnLoggerSetupCancelHandler);
                // Queued on the form's thread like the OK and apply events, so all three are
                // handled in the order they were raised.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }

        /// <summary>
        /// ACR.TrendReader.OnLoggerSetupVChannelWizard:
        /// Event Delegate for v-channel wizard event during logger setup.
        /// </summary>
        private void OnLoggerSetupVChannelWizard(LoggerEventArgs e)
        {
            try
            {
                // The v-channel wizard event goes to OnLoggerSetupVChannelWizardHandler.
                OnLoggerSetupVChannelWizardDelegate d = new OnLoggerSetupVChannelWizardDelegate(this.OnLoggerSetupVChannelWizardHandler);
                // The event is queued with its args and the method returns at once.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
        
        /// <summary>
        /// ACR.TrendReader.OnLoggerHelp:
        /// Event Handler for help event during logger setup.
        /// </summary>
        private void OnLoggerHelp(LoggerEventArgs e)
        {
            try
            {
                // OnLoggerHelpHandler receives the help request.
                OnLoggerHelpDelegate d = new OnLoggerHelpDelegate(this.OnLoggerHelpHandler);
                // Queued onto the UI thread like the other setup events.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }

        /// <summary>
        /// ACR.TrendReader.OnLoggerClick:
        /// Event Delegate for clicking on a logger event.
        /// </summary>
        private void OnLoggerClick(LoggerEventArgs e)
        {
            try
            {
                // The click event goes to OnLoggerClickHandler.
                OnLoggerClickDelegate d = new OnLoggerClickDelegate(this.OnLoggerClickHandler);
                // The handler runs after this method returns, by which time the tree's selection
                // may already have changed.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }

        /// <summary>
        /// ACR.TrendReader.OnLoggerIconify:
        /// Event Delegate for iconizing root realtime window.
        /// </summary>
        private void OnLoggerIconify(object sender, LoggerEventArgs e)
        {
            try
            {
                // This is the only logger wrapper that also passes the sender.
                // OnLoggerIconifyHandler must take it first, before the args.
                OnLoggerIconifyDelegate d = new OnLoggerIconifyDelegate(this.OnLoggerIconifyHandler);
                // The sender and args order in the array must match the handler's parameters.
                this.BeginInvoke(d, new object[] {sender, e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }                               

        /// <summary>
        /// ACR.TrendReader.OnLoggerGetChannelStatus:
        /// Event Delegate for getting channel status during logger editing.
        /// </summary>
        private void OnLoggerGetChannelStatus(LoggerEventArgs e)                    
        {
            try
            {
                // OnLoggerGetChannelStatusHandler receives the channel-status request.
                OnLoggerGetChannelStatusDelegate d = new OnLoggerGetChannelStatusDelegate(this.OnLoggerGetChannelStatusHandler);
                // The status is produced by the handler later. Nothing is returned to this
                // method's caller.
                this.BeginInvoke(d, new object[] {e});                
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
        #endregion

        #region Delegates-Connections

        /// <summary>
        /// ACR.TrendReader.OnConnectionScan:
        /// Event Delegate for scanning a connection.
        /// </summary>
        private void OnConnectionScan(ConnectionEventArgs e)
        {
            // The connection wrappers in this region take ConnectionEventArgs and follow the same
            // queue-and-return form as the logger ones.
            try
            {
                // The scan request goes to OnConnectionScanHandler.
                OnConnectionScanDelegate d = new OnConnectionScanDelegate(this.OnConnectionScanHandler);
                // This returns before the scan handling starts.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
                
        /// <summary>
        /// ACR.TrendReader.OnConnectionClose:
        /// Event Delegate for closing a connection.
        /// </summary>
        private void OnConnectionClose(ConnectionEventArgs e)            
        {
            try
            {
                // The close request goes to OnConnectionCloseHandler.
                OnConnectionCloseDelegate d = new OnConnectionCloseDelegate(this.OnConnectionCloseHandler);
                // The args are queued and handled later on the form's thread.
                this.BeginInvoke(d, new object[] {e});
            }                                                             
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
                
        /// <summary>
        /// ACR.TrendReader.OnConnectionEditSettings:
        /// Event Delegate for editing settings of a connection.
        /// </summary>
        private void OnConnectionEditSettings(ConnectionEventArgs e)             
        {
            try
            {
                // The edit-settings request goes to OnConnectionEditSettingsHandler.
                OnConnectionEditSettingsDelegate d = new OnConnectionEditSettingsDelegate(this.OnConnectionEditSettingsHandler);
                // This is queued, so any settings UI the handler opens is created on the form's
                // thread.
                this.BeginInvoke(d, new object[] {e});
            }                                          
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }
                
        /// <summary>
        /// ACR.TrendReader.OnConnectionAddNewSettings:
        /// Event Delegate for adding new settings for a connection.
        /// </summary>
        private void OnConnectionAddNewSettings(ConnectionEventArgs e)               
        {
            try
            {
                // The add-new-settings request goes to OnConnectionAddNewSettingsHandler.
                OnConnectionAddNewSettingsDelegate d = new OnConnectionAddNewSettingsDelegate(this.OnConnectionAddNewSettingsHandler);
                // This is queued behind earlier connection events, which are handled first.
                this.BeginInvoke(d, new object[] {e});
            }                                                   
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }

        /// <summary>
        /// ACR.TrendReader.OnConnectionRefresh:
        /// Event Delegate for refreshing a connection.
        /// </summary>
        private void OnConnectionRefresh(ConnectionEventArgs e)       
        {
            try
            {
                // The refresh request goes to OnConnectionRefreshHandler.
                OnConnectionRefreshDelegate d = new OnConnectionRefreshDelegate(this.OnConnectionRefreshHandler);
                // Each call queues one refresh. Calls made close together are not merged.
                this.BeginInvoke(d, new object[] {e});
            }                                                         
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }

        /// <summary>
        /// ACR.TrendReader.OnConnectionApplySystemSettings:
        /// Event Delegate for settings to system-connections after their initial scan.
        /// </summary>
        private void OnConnectionApplySystemSettings(ConnectionEventArgs e)
        {
            try
            {
                // OnConnectionApplySystemSettingsHandler receives the request to apply system
                // settings to a connection.
                OnConnectionApplySystemSettingsDelegate d = new OnConnectionApplySystemSettingsDelegate(this.OnConnectionApplySystemSettingsHandler);
                // This is queued like the other connection events.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }

        /// <summary>
        /// ACR.TrendReader.OnConnectionClick:
        /// Event Delegate for when a user clicks a connection.
        /// </summary>
        private void OnConnectionClick(ConnectionEventArgs e)
        {
            try
            {
                // The click on a connection goes to OnConnectionClickHandler.
                OnConnectionClickDelegate d = new OnConnectionClickDelegate(this.OnConnectionClickHandler);
                // This is queued, so a click event raised off the UI thread is handled on it.
                this.BeginInvoke(d, new object[] {e});
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                // Other exceptions raised while queuing the click are reported under this method's
                // name and AppMain.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorMessageBox, true, false);
            }
        }

        #endregion
    }    
}
