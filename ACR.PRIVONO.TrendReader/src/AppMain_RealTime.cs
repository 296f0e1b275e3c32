/*
 * Runs the realtime side of the main form: it polls a connection's loggers, pushes their readings
 * into RealtimeDisplay child forms, opens, extends and closes those forms, switches realtime on
 * and off per logger, and applies site settings before a connection is scanned. State is shared
 * through tree node Tags, which hold MainConnection or MainLogger objects and are read, changed
 * and assigned back; through driver flags such as XIsRealtiming, AIsRealtimeFailing and
 * XCommsProcessStatus; and through Preferences.PrefsSingleton.ChildFormsCollection. A polling pass
 * runs GetRealtimeValues, which calls SetRealtimeStrings and then DisplayRealtime, which starts a
 * background thread handed DisplayRealtimeValues. That method finds the matching RealtimeLogger
 * entry and calls SetRealtime on its form. RealtimeLoad adds an entry, and CloseRTD removes one.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TrendReader
{
    public partial class AppMain : Form
    {
        #region Methods (16)
        #region Private  Methods (16)

        /// <summary>
        /// Removes one logger from whichever RealtimeDisplay shows it, matching connection ID and
        /// logger ID case-insensitively. Only the first match across all forms is handled. A form
        /// that still has other loggers keeps running, while a form whose last logger is closed is
        /// disposed.
        /// </summary>
        private void CloseRTD(String connID, String loggerID)
        {
            // An InvalidOperationException is swallowed silently. Any other exception, including a
            // null connID, is reported through PromptErrorMsg with this method's name and type.
            try
            {
                Boolean isFound = false;

                foreach (Form myForm in Preferences.PrefsSingleton.ChildFormsCollection)
                {
                    if (myForm is RealtimeDisplay)
                    {
                        RealtimeDisplay rtdForm = (RealtimeDisplay) myForm;

                        foreach (RealtimeLogger rtdLog in rtdForm.RealtimeLoggers)
                        {
                            // ToUpper on both sides makes "Conn1" and "CONN1" match.
                            if (connID.ToUpper() == rtdLog.ConnectionID.ToUpper() && loggerID.ToUpper() == rtdLog.LoggerID.ToUpper())
                            {
                                isFound = true;

                                if (rtdForm.RealtimeLoggers.Count > 1)
                                {
                                    // The break that follows leaves the loop straight after the
                                    // list changes, so the enumerator never moves on over the
                                    // altered list.
                                    rtdForm.RealtimeLoggers.Remove(rtdLog);
                                    rtdForm.RefreshRealtimeDisplay();
                                    break;
                                }
                                else
                                {
                                    // Disposing the form is used instead of emptying it, so no
                                    // RealtimeDisplay is left open with zero loggers.
                                    rtdForm.Dispose();
                                    break;
                                }
                            }
                        }

                        // The inner break only leaves the logger loop, so isFound is needed to
                        // stop scanning the remaining forms.
                        if (isFound)
                            break;
                    }
                }
            }
            catch (InvalidOperationException) { }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }
        }

        /// <summary>
        /// Runs one polling pass over the logger child nodes of a connection node. The pass starts
        /// only if no pass is already running and GetIsRealtimeAvailable approves the connection.
        /// Each logger whose capability is Enabled is read with SetRealtimeStrings. A success
        /// refreshes the logger and may send the values to a display, and a failure queues a
        /// one-off prompt.
        /// </summary>
        private void GetRealtimeValues(ref TreeNode connNode)
        {
            try
            {
                MainConnection connM = (MainConnection)connNode.Tag;

                if (!connM.XDriver.XIsRealtiming)
                {
                    if (GetIsRealtimeAvailable(connM))
                    {
                        // XIsRealtiming marks the connection as busy with a pass, so an
                        // overlapping call returns at the check above instead of running a second
                        // pass. It is set back to false at the end of the pass, even when an
                        // exception is thrown inside the loop.
                        connM.XDriver.XIsRealtiming = true;
                        // Each change to the MainConnection is written back to the node's Tag,
                        // following the read, change and assign pattern used throughout this file.
                        connNode.Tag = connM;

                        try
                        {
                        foreach (TreeNode loggerNode in connNode.Nodes)
                        {
                            // The connection is re-read from the Tag and re-checked before every
                            // logger. A cancel, a status update or a comms status change made
                            // during the pass therefore stops the remaining loggers: with three
                            // loggers and a cancel after the first, loggers two and three are
                            // skipped. GetIsRealtimeAvailable does not look at XIsRealtiming, so
                            // the flag set above does not trip this check.
                            connM = (MainConnection)connNode.Tag;
                            if (!GetIsRealtimeAvailable(connM)) break;

                            MainLogger loggerM = (MainLogger)loggerNode.Tag;

                            // Loggers switched off by RealtimeToggle, or by a Yes answer in
                            // RealtimeFailedCheck, are skipped here.
                            if (loggerM.XDriver.RealtimeCapabilityStatus == BaseLoggerRealtimeKey.Enabled)
                            {
                                SRealtimeLogger srRT = new SRealtimeLogger();

                                // The false argument marks a live read. DisplayOldRealtimeValues
                                // makes the same call with true.
                                if (loggerM.XDriver.SetRealtimeStrings(ref srRT, false))
                                {
                                    // RefreshLoggerRealtime runs on every successful read, whether
                                    // or not the values are displayed below.
                                    RefreshLoggerRealtime(loggerM.XDriver);

                                    // The reading time is taken in UTC after the refresh and
                                    // travels with the values to SetRealtime.
                                    DateTime dtUTC = DateTime.UtcNow;

                                    // Values are sent to a display only when IsExistings[12] is
                                    // true.
                                    if (IsExistings[12])
                                        DisplayRealtime(connM, loggerM, srRT, dtUTC);
                                }
                                else
                                {
                                    // The logger is re-read from its Tag before the failure flag
                                    // is checked.
                                    loggerM = (MainLogger)loggerNode.Tag;

                                    // AIsRealtimeFailing lets only one prompt be queued per
                                    // logger. Later failing passes queue nothing until
                                    // RealtimeFailedCheck clears the flag.
                                    if (loggerM.XDriver.RealtimeCapabilityStatus == BaseLoggerRealtimeKey.Enabled && !loggerM.XDriver.AIsRealtimeFailing)
                                    {
                                        loggerM.XDriver.AIsRealtimeFailing = true;
                                        loggerNode.Tag = loggerM;
                                        // The prompt is queued, so the modal box does not hold up
                                        // the other loggers in this pass.
                                        ThreadPool.QueueUserWorkItem(RealtimeFailedCheck, loggerNode);
                                    }
                                }
                            }
                        }

                        }
                        finally
                        {
                        // Runs in the finally block, so the connection is released for the next
                        // pass even if a logger read throws.
                        connM.XDriver.XIsRealtiming = false;
                        connNode.Tag = connM;
                        }
                    }
                }
            }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }
        }

        /// <summary>
        /// Returns true only when all of these hold: retries are not cancelled, XRealtimeStatus is
        /// Enabled, no status update is in progress, and the comms status is None or Busy. Any
        /// other comms status, such as ScanningLogger set by LoggerContact, returns false. An
        /// exception, for example from a null connM, is reported and returns false.
        /// </summary>
        private Boolean GetIsRealtimeAvailable(MainConnection connM)
        {
            Boolean isAvailable = false;

            try
            {
                if (!connM.XDriver.XIsCancelledRetries)
                {
                    if (connM.XDriver.XRealtimeStatus == BaseLoggerRealtimeKey.Enabled && !connM.XDriver.XIsStatusUpdating)
                    {
                        if (connM.XDriver.XCommsProcessStatus == CommsProcessKey.None || connM.XDriver.XCommsProcessStatus == CommsProcessKey.Busy)
                        {
                            isAvailable = true;
                        }
                    }

                }
            }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }

            return isAvailable;
        }

        /// <summary>
        /// Queued on a pool thread and passed on to the UI thread. The failure is always logged. The Yes/No box appears only in
        /// Normal app mode, and whatever the answer, the failing flag is cleared at the end so a
        /// later failure can prompt again.
        /// </summary>
        private void RealtimeFailedCheck(Object argO)
        {
            try
            {
                if (InvokeRequired)
                {
                    // Re-posts this same method and argument to the UI thread and returns at once,
                    // so the pool thread never waits on the dialog.
                    BeginInvoke(new WaitCallback(RealtimeFailedCheck), argO);
                    return;
                }

                TreeNode argLoggerNode = (TreeNode) argO;
                MainLogger loggerM = (MainLogger)argLoggerNode.Tag;

                // The failure is written to the output with ErrorsOnly before any dialog, whatever
                // the app mode.
                Preferences.PrefsSingleton.PromptMsg(loggerM.XDriver.LoggerName, loggerM.XDriver.LocalName, myMessages.LoggerRTFailure.DefaultValue, myMessages.LoggerRTFailure.ResourcedValue, OutputKey.ErrorsOnly);

                if (Preferences.PrefsSingleton.AppMode == AppModeKey.Normal)
                    if (MBox.Show(this, myMessages.LoggerRTFailure.ResourcedValue, loggerM.XDriver.LocalName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, true) == DialogResult.Yes)
                    {
                        // For the selected node, RealtimeToggle also resets the command buttons
                        // and display controls, and loggerM is re-read because RealtimeToggle
                        // writes its own copy back to the Tag. For any other node, only the
                        // capability flag is changed, which is enough to make GetRealtimeValues
                        // skip it.
                        if (argLoggerNode.IsSelected)
                        {
                            RealtimeToggle(ref argLoggerNode, false);
                            loggerM = (MainLogger)argLoggerNode.Tag;
                        }
                        else
                        {
                            loggerM.XDriver.RealtimeCapabilityStatus = BaseLoggerRealtimeKey.Disabled;
                        }
                    }

                loggerM.XDriver.AIsRealtimeFailing = false;
                argLoggerNode.Tag = loggerM;
            }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }
        }

        /// <summary>
        /// Copies the connection, logger, readings and time into a DisplayRealtimeThreader and
        /// starts a background thread on its StartDisplay, with DisplayRealtimeValues as
        /// StartDelegate. The polling pass does not wait for the display work. As a background
        /// thread, it does not keep the process alive when the app exits.
        /// </summary>
        private void DisplayRealtime(MainConnection argConnM, MainLogger argLoggerM, SRealtimeLogger srgRealtimeInfo, DateTime srgDtOfReadings)
        {
            try
            {
                DisplayRealtimeThreader tDisplayRT = new DisplayRealtimeThreader();
                tDisplayRT.ConnM = argConnM;
                tDisplayRT.LoggerM = argLoggerM;
                tDisplayRT.RealtimeInfo = srgRealtimeInfo;
                tDisplayRT.DtOfReadings = srgDtOfReadings;
                tDisplayRT.StartDelegate = DisplayRealtimeValues;

                Thread tDisplayRTStarter = new Thread(tDisplayRT.StartDisplay);
                tDisplayRTStarter.IsBackground = true;
                tDisplayRTStarter.Start();
            }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }
        }

        /// <summary>
        /// This overload matches the StartDelegate signature and forwards the call with isOldData
        /// false, so live readings are never flagged as old.
        /// </summary>
        private void DisplayRealtimeValues(MainConnection threadedConnM, MainLogger threadedLoggerM, SRealtimeLogger threadedRealtimeInfo, DateTime threadedDtOfReadings)
        {
            try
            {
                DisplayRealtimeValues(threadedConnM, threadedLoggerM, threadedRealtimeInfo, threadedDtOfReadings, false);
            }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }
        }

        /// <summary>
        /// Finds the first RealtimeDisplay entry whose IDs match the driver's ConnectionName and
        /// LoggerName, ignoring case. It copies the current LocalName values into that entry, so a
        /// rename made by SiteSwitch shows on the next reading, and then calls SetRealtime. If no
        /// form shows the logger, nothing happens.
        /// </summary>
        private void DisplayRealtimeValues(MainConnection connM, MainLogger loggerM, SRealtimeLogger realtimeInfo, DateTime dtOfReadings, Boolean isOldData)
        {
            try
            {
                Boolean foundDisplay = false;
                foreach (Form myForm in Preferences.PrefsSingleton.ChildFormsCollection)
                {
                    if (myForm is RealtimeDisplay)
                    {
                        RealtimeDisplay rtdForm = (RealtimeDisplay) myForm;

                        foreach (RealtimeLogger rtLogger in rtdForm.RealtimeLoggers)
                        {
                            // The IDs are compared with driver names rather than local names,
                            // matching how RealtimeLoad builds each RealtimeLogger: ConnectionName
                            // and LoggerName go in as IDs, and LocalName values as display names.
                            if (connM.XDriver.ConnectionName.ToUpper() == rtLogger.ConnectionID.ToUpper() &&
                                loggerM.XDriver.LoggerName.ToUpper() == rtLogger.LoggerID.ToUpper())
                            {
                                foundDisplay = true;
                                rtLogger.ConnectionName = connM.XDriver.LocalName;
                                rtLogger.LoggerName = loggerM.XDriver.LocalName;

                                rtdForm.SetRealtime(rtLogger, realtimeInfo, dtOfReadings, isOldData);
                                break;
                            }
                        }

                        // The inner break only ends the logger loop, so foundDisplay stops the
                        // form loop after the first update.
                        if (foundDisplay)
                            break;
                    }
                }
            }
            catch (InvalidOperationException) { }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }
        }

        /// <summary>
        /// Switching on enables the logger and also its parent connection's XRealtimeStatus, which
        /// GetIsRealtimeAvailable requires, so the node must have a parent. Switching off disables
        /// only the logger and leaves the connection status alone, so other loggers on that
        /// connection keep polling. Either way, exactly one of the On and Off commands is left
        /// visible.
        /// </summary>
        private void RealtimeToggle(ref TreeNode loggerNode, Boolean realtimeOn)
        {
            try
            {
                MainLogger loggerM = (MainLogger)loggerNode.Tag;

                if (realtimeOn)
                {
                    loggerM.XDriver.RealtimeCapabilityStatus = BaseLoggerRealtimeKey.Enabled;
                    ((MainConnection)loggerNode.Parent.Tag).XDriver.XRealtimeStatus = BaseLoggerRealtimeKey.Enabled;
                    // The Maximize command is shown only while realtime is on.
                    c1CommandActionsMaximizeRealtime.Visible = true;
                    c1CommandActionsRealtimeOn.Visible = false;
                    c1CommandActionsRealtimeOff.Visible = true;
                    loggerM.XDriver.LoggerDisplay.UpdateDisplayControls(BaseLoggerRealtimeKey.Enabled);
                }
                else
                {
                    loggerM.XDriver.RealtimeCapabilityStatus = BaseLoggerRealtimeKey.Disabled;
                    c1CommandActionsMaximizeRealtime.Visible = false;
                    c1CommandActionsRealtimeOn.Visible = true;
                    c1CommandActionsRealtimeOff.Visible = false;
                    loggerM.XDriver.LoggerDisplay.UpdateDisplayControls(BaseLoggerRealtimeKey.Disabled);
                }

                // The changed logger is written back to the node so later reads of the Tag see the
                // new status.
                loggerNode.Tag = loggerM;
            }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }
        }

        /// <summary>
        /// Builds a RealtimeLogger entry for the node's logger and stops if RealtimeLoadCheck finds
        /// it already shown. Otherwise it picks the enabled channels, attaches the entry to a form,
        /// and fills it with the last stored values.
        /// </summary>
        private void RealtimeLoad(ref TreeNode loggerNode, Boolean isContextCalled)
        {
            try
            {
                MainConnection connM = (MainConnection)loggerNode.Parent.Tag;
                MainLogger loggerM = (MainLogger)loggerNode.Tag;
                Boolean foundDisplay = false;

                RealtimeLogger rtLog = new RealtimeLogger(connM.XDriver.ConnectionName, connM.XDriver.LocalName, loggerM.XDriver.LoggerName, loggerM.XDriver.LocalName, loggerM.XDriver.RealtimeFrameLogger.NumberOfChannels);
                // When a match is found, RealtimeLoadCheck sets foundDisplay, focuses the form
                // that already shows the logger, and logs AlreadyDisplayed.
                RealtimeLoadCheck(ref foundDisplay, ref rtLog);

                if (!foundDisplay)
                {
                    if (isContextCalled)
                    {
                        // The single-channel mode from a context menu is kept only when focus is
                        // on LoggerStatusGUI and a channel is chosen. An index of -1 or other
                        // focus falls back to each channel's own ChannelEnabled flag.
                        if (myTrackerInfo.ControlFocus != TrackerKey.LoggerStatusGUI || LoggerGUIChannelIndex == -1)
                            isContextCalled = false;
                    }

                    for (int i = 0; i < loggerM.XDriver.RealtimeFrameLogger.Channel.Length; i++)
                    {
                        Boolean isChannelEnabled;
                        // For example, with LoggerGUIChannelIndex 2, only the channel at index 2
                        // is enabled and every other channel is disabled, even if its own flag is
                        // set.
                        if (isContextCalled) isChannelEnabled = (i == LoggerGUIChannelIndex);
                        else isChannelEnabled = loggerM.XDriver.RealtimeFrameLogger.Channel[i].ChannelEnabled;

                        rtLog.SetChannel(i,
                            loggerM.XDriver.RealtimeFrameLogger.Channel[i].ChannelNumber,
                            loggerM.XDriver.RealtimeFrameLogger.Channel[i].ChannelDescription, isChannelEnabled);
                    }

                    // With SingleRealtime on, the entry joins the first RealtimeDisplay found. If
                    // none is open, foundDisplay stays false and a new form is made below.
                    if (Preferences.PrefsSingleton.SingleRealtime)
                    {
                        foreach (Form myForm in Preferences.PrefsSingleton.ChildFormsCollection)
                        {
                            if (myForm is RealtimeDisplay)
                            {
                                RealtimeDisplay rtDisForm = (RealtimeDisplay) myForm;

                                foundDisplay = true;
                                rtDisForm.RealtimeLoggers.Add(rtLog);
                                rtDisForm.RefreshRealtimeDisplay();
                                break;
                            }
                        }
                    }

                    if (!foundDisplay)
                    {
                        // A new form gets a one-entry list, passed by ref, with this form as the
                        // second argument.
                        RealtimeLoggerList rtLoggers = new RealtimeLoggerList();
                        rtLoggers.Add(rtLog);
                        RealtimeDisplay rtDisForm = new RealtimeDisplay(ref rtLoggers, this);
                        rtDisForm.Show();
                    }

                    // Reached both when the entry joins an existing form and when a new form is
                    // made. The entry gets values at once, flagged through isOldData true, before
                    // the next polling pass.
                    DisplayOldRealtimeValues(connM, loggerM);
                }
            }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }
        }

        /// <summary>
        /// Does the work of one polling iteration for a single logger, but calls SetRealtimeStrings
        /// with true, runs on the calling thread instead of a background thread, and passes
        /// isOldData true. A failed read is ignored here: no failure flag is set and no prompt is
        /// queued.
        /// </summary>
        private void DisplayOldRealtimeValues(MainConnection connM, MainLogger loggerM)
        {
            try
            {
                SRealtimeLogger srRT = new SRealtimeLogger();

                if (loggerM.XDriver.SetRealtimeStrings(ref srRT, true))
                {
                    RefreshLoggerRealtime(loggerM.XDriver);

                    DateTime dtUTC = DateTime.UtcNow;

                    if (IsExistings[12])
                        DisplayRealtimeValues(connM, loggerM, srRT, dtUTC, true);
                }
            }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }
        }

        /// <summary>
        /// Sets foundDisplay to true when any RealtimeDisplay already holds an entry with the same
        /// connection and logger IDs, ignoring case. It leaves foundDisplay unchanged otherwise, so
        /// callers must start it as false.
        /// </summary>
        private void RealtimeLoadCheck(ref Boolean foundDisplay, ref RealtimeLogger rtLogger)
        {
            try
            {
                foreach (Form myForm in Preferences.PrefsSingleton.ChildFormsCollection)
                {
                    if (myForm is RealtimeDisplay)
                    {
                        RealtimeDisplay rtdForm = (RealtimeDisplay) myForm;

                        foreach (RealtimeLogger realtimeLogger in rtdForm.RealtimeLoggers)
                        {
                            if (rtLogger.ConnectionID.ToUpper() == realtimeLogger.ConnectionID.ToUpper() &&
                                rtLogger.LoggerID.ToUpper() == realtimeLogger.LoggerID.ToUpper())
                            {
                                foundDisplay = true;
                                rtdForm.Focus();

                                Preferences.PrefsSingleton.PromptMsg(rtLogger.LoggerID, rtLogger.LoggerName, myMessages.AlreadyDisplayed.DefaultValue, myMessages.AlreadyDisplayed.ResourcedValue, OutputKey.ErrorsOnly);
                                break;
                            }
                        }

                        if (foundDisplay)
                            break;
                    }
                }
            }
            catch (InvalidOperationException) { }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }
        }

        /// <summary>
        /// Sweeps ChildFormsCollection for hidden forms and disposes them. It returns true only
        /// when the collection still has entries afterwards, and false when the collection was
        /// empty at the start or an exception occurred.
        /// </summary>
        private bool RealtimeAndGraphCheck()
        {
            bool bool_Return = false;

            try
            {
                bool all_disposed = false;
                int count = 0;
                if (Preferences.PrefsSingleton.ChildFormsCollection.Count > 0)
                {
                    count = Preferences.PrefsSingleton.ChildFormsCollection.Count;
                    // Each pass disposes at most one hidden form and then restarts the
                    // enumeration. The loop ends on a pass that finds no hidden form, or once
                    // count, which starts at the collection size, reaches zero. That cap ends the
                    // loop even if a disposed form stays in the collection.
                    while (!all_disposed)
                    {
                        all_disposed = true;
                        count--;
                        foreach (Form frmChild in Preferences.PrefsSingleton.ChildFormsCollection)
                        {
                            if (!frmChild.Visible)
                            {
                                all_disposed = false;
                                frmChild.Dispose();
                                break;
                            }
                        }
                        if (count <= 0)
                            break;
                    }
                    if (Preferences.PrefsSingleton.ChildFormsCollection.Count > 0)
                    {
                        bool_Return = true;
                    }
                }
            }
            catch (InvalidOperationException) { }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }

            return bool_Return;
        }

        /// <summary>
        /// SiteSwitch selects the site's connection node first, so treeLeft.SelectedNode read
        /// afterwards is that node. It is copied to a local because a property cannot be passed by
        /// ref.
        /// </summary>
        private void ScanSiteForLoggers(TreeNode siteNode, Boolean isUserCalledScan, Int32 timedInterval)
        {
            try
            {
                if (SiteSwitch(siteNode))
                {
                    TreeNode selectNode = treeLeft.SelectedNode;
                    ScanPortForLoggers(ref selectNode, isUserCalledScan, timedInterval);
                }
            }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }
        }

        /// <summary>
        /// Finds the connection node whose ConnectionName matches the site's NameFromDriver,
        /// ignoring case. It applies the site's user name, app info and device info, then
        /// reconfigures the driver, marks the site as selected, renames the node and updates its
        /// icon. Finally it selects the node. Only the first match is used, and true is returned
        /// only if one was found.
        /// </summary>
        private Boolean SiteSwitch(TreeNode siteNode)
        {
            Boolean connIsFound = false;

            try
            {
                MainConnection connM;
                SConnection site = (SConnection)siteNode.Tag;

                foreach (TreeNode connNode in trNodes.Connections.Node.Nodes)
                {
                    connM = (MainConnection)connNode.Tag;

                    if (site.NameFromDriver.ToUpper() == connM.XDriver.ConnectionName.ToUpper())
                    {
                        // Always make sure that we look at the connection in the System Tree View when setting up a site otherwise focus may not be there.
                        if (c1OBarLeft.SelectedPage != c1OBarLeftPgTRS)
                            c1OBarLeft.SelectedPage = c1OBarLeftPgConnections;

                        // LocalName comes from the site, so the node text and any display names
                        // refreshed later follow the site's user name.
                        connM.XDriver.LocalName = site.NameFromUser;
                        connM.XDriver.XAppInfo = site.AppInfo;
                        connM.XDriver.XDeviceInfo = site.DeviceInfo;
                        connM.XDriver.ConfigureInfo(false, false);
                        ACR.PRIVONO.Sites.Site.SiteSingleton.SetAsSelectedSite(connM.XDriver.LocalName, connM.XDriver.ConnectionName);

                        // ConnectionsNameChange receives the old node text before that text is
                        // overwritten, so this order has to stay.
                        ConnectionsNameChange(connNode.Text, connM.XDriver.LocalName);
                        connNode.Text = connM.XDriver.LocalName;
                        connNode.Tag = connM;

                        // The icon and page button are updated only when the BusyNotScanning index
                        // differs from the current image.
                        Int32 imageIndex = connM.XDriver.GetIconIndex(BaseConnectionIconIndexKey.BusyNotScanning);
                        if (imageIndex != connNode.ImageIndex)
                        {
                            connNode.ImageIndex = connNode.SelectedImageIndex = imageIndex;
                            PageConnectionsButtonImager(connNode.Text, connM.XDriver.GetIconIndex(BaseConnectionIconIndexKey.Closed));
                        }

                        treeLeft.SelectedNode = connNode;
                        connIsFound = true;
                        break;
                    }
                }
            }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }

            return connIsFound;
        }

        /// <summary>
        /// Reapplies a site's app and device info to a connection without renaming or selecting it.
        /// Unlike SiteSwitch, the site must match both the driver name and the local name. A null
        /// Tag or no matching site leaves the connection unchanged.
        /// </summary>
        private void SiteRefreshSwitch(ref TreeNode connNode)
        {
            try
            {
                if (connNode.Tag != null)
                {
                    MainConnection connM = (MainConnection)connNode.Tag;

                    SConnection site;
                    foreach (TreeNode siteNode in trNodes.Sites.Node.Nodes)
                    {
                        site = (SConnection)siteNode.Tag;

                        if (site.NameFromDriver.ToUpper() == connM.XDriver.ConnectionName.ToUpper() && site.NameFromUser.ToUpper() == connM.XDriver.LocalName.ToUpper())
                        {
                            connM.XDriver.XAppInfo = site.AppInfo;
                            connM.XDriver.XDeviceInfo = site.DeviceInfo;
                            connM.XDriver.ConfigureInfo(false, false);
                            connNode.Tag = connM;

                            Int32 imageIndex = connM.XDriver.GetIconIndex(BaseConnectionIconIndexKey.BusyNotScanning);
                            if (imageIndex != connNode.ImageIndex)
                            {
                                connNode.ImageIndex = connNode.SelectedImageIndex = imageIndex;
                                PageConnectionsButtonImager(connNode.Text, connM.XDriver.GetIconIndex(BaseConnectionIconIndexKey.Closed));
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }
        }

        private void LoggerContact(ref TreeNode connNode, TreeNode loggerNode)
        {
            try
            {
                // A null Tag on either node is logged instead of cast. A null loggerNode itself
                // throws on its Text and lands in the catch.
                if (connNode.Tag == null || loggerNode.Tag == null)
                {
                    Preferences.PrefsSingleton.PromptMsg("null", "null", myMessages.Logger.DefaultValue + ": " + loggerNode.Text, myMessages.Logger.ResourcedValue + ": " + loggerNode.Text, OutputKey.ErrorsOnly);
                }
                else if (connNode.Tag.GetType() != typeof(MainConnection) || loggerNode.Tag.GetType() != typeof(MainLogger))
                {
                    // The exact GetType comparison rejects subclasses as well as other types, and
                    // logs both type names.
                    Preferences.PrefsSingleton.PromptMsg(connNode.Tag.GetType() + ", " + loggerNode.Tag.GetType(), connNode.Tag.GetType() + ", " + loggerNode.Tag.GetType(), myMessages.Logger.DefaultValue + ": " + loggerNode.Text, myMessages.Logger.ResourcedValue + ": " + loggerNode.Text, OutputKey.ErrorsOnly);
                }
                else
                {
                    // Site info is refreshed before the connection is re-read from the Tag, so the
                    // status check and the scan see the updated driver.
                    SiteRefreshSwitch(ref connNode);
                    MainConnection connM = (MainConnection)connNode.Tag;

                    // A scan starts only when the connection is idle (None). Busy, which still
                    // allows realtime polling, and every other status go to the busy branch.
                    if (connM.XDriver.XCommsProcessStatus == CommsProcessKey.None)
                    {
                        // Setting ScanningLogger makes GetIsRealtimeAvailable return false, so
                        // polling passes stop at their per-logger check while the scan runs. The
                        // cancel and closing flags are reset and XLoggerDriver is cleared before
                        // ScanLogger is called.
                        connM.XDriver.XCommsProcessStatus = CommsProcessKey.ScanningLogger;
                        connM.XDriver.XIsCancelledRetries = false;
                        connM.XDriver.XIsClosingConnection = false;
                        connM.XLoggerDriver = null;
                        connNode.Tag = connM;

                        connNode.ImageIndex = connNode.SelectedImageIndex = connM.XDriver.GetIconIndex(BaseConnectionIconIndexKey.BusyScanning);
                        PageConnectionsButtonImager(connNode.Text, connM.XDriver.GetIconIndex(BaseConnectionIconIndexKey.Error));
                        Preferences.PrefsSingleton.PromptMsg(connM.XDriver.LocalName, connM.XDriver.LocalName, myMessages.Logger.DefaultValue + ": " + loggerNode.Text, myMessages.Logger.ResourcedValue + ": " + loggerNode.Text, OutputKey.NormalFull);
                        Communication.CommsSingleton.ScanLogger(ref connNode, loggerNode);
                    }
                    else
                    {
                        // A busy connection is logged with its current comms status, then the user
                        // gets a modal warning.
                        Preferences.PrefsSingleton.PromptMsg(connM.XDriver.LocalName + ": " + myMessages.Busy.ResourcedValue + ", " + connM.XDriver.XCommsProcessStatus, connM.XDriver.LocalName + ": " + myMessages.Busy.DefaultValue + ", " + connM.XDriver.XCommsProcessStatus, myMessages.ConnectionBusy.DefaultValue, myMessages.ConnectionBusy.ResourcedValue, OutputKey.NormalFull);
                        MBox.Show(this, connM.XDriver.LocalName + ": " + myMessages.ConnectionBusy.ResourcedValue, connM.XDriver.LocalName + ": " + myMessages.Busy.ResourcedValue, MessageBoxButtons.OK, MessageBoxIcon.Warning, true);
                        // Lets pending window messages run after the modal box closes.
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception exc) { Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name); }
        }
        #endregion Private  Methods (16)
        #endregion Methods (16)
    }
}
