using System;

using System.Threading;
using System.Windows.Forms;
using System.Reflection;
    
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.Sites;

namespace ACR.PRIVONO.Communications
{
	/// <summary>
    /// Class to create and maintain the Communications Object
	/// </summary>    
    public partial class Communication
    {

        #region Event routing

        /// <summary>
        /// Handler to route logger contact messages to the system's
        /// shared logger contact receiving events (with exception handling)
        /// </summary>
        /// <param name="sender">The logger object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerContact(object sender, LoggerEventArgs e)
        {
            // Exceptions from the shared handler are reported here instead of propagating back
            // into the logger that raised the event. Every routing handler below follows the same
            // rule.
            try
            { ContactLoggerEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }                

        /// <summary>
        /// Handler to route logger backup messages to the system's
        /// shared logger backup receiving events (with exception handling)
        /// </summary>
        /// <param name="sender">The logger object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerBackup(object sender, LoggerEventArgs e)
        {
            try
            { BackupLoggerEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

		/// <summary>
        /// Handler to route logger contact edit messages to the system's
        /// shared logger contact editing receiving events (with exception handling)
		/// </summary>
		/// <param name="sender">The logger object tied to the event being routed</param>
		/// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerEdit(object sender, LoggerEventArgs e)
        {
            try
            { EditLoggerEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Handler to route logger contact clear messages to the system's
        /// shared logger contact clearing receiving events (with exception handling)
        /// </summary>
        /// <param name="sender">The logger object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerClear(object sender, LoggerEventArgs e)
        {
            try
            { ClearLoggerEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Handler to route logger close messages to the system's
        /// shared logger closing receiving events (with exception handling)
        /// </summary>
        /// <param name="sender">The logger object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerClose(object sender, LoggerEventArgs e)
        {
            try
            { CloseLoggerEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Handler to route logger realtime maximize messages to the system's
        /// shared logger realtime maximizing receiving events (with exception handling)
        /// </summary>
        /// <param name="sender">The logger object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerMaximizeRealtime(object sender, LoggerEventArgs e)
        {
            try
            { MaximizeRealtimeLoggerEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Handler to route logger realtime start messages to the system's
        /// shared logger realtime starting receiving events (with exception handling)
        /// </summary>
        /// <param name="sender">The logger object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerStartRealtime(object sender, LoggerEventArgs e)
        {
            try
            { StartRealtimeLoggerEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Handler to route logger realtime stop messages to the system's
        /// shared logger realtime stopping receiving events (with exception handling)
        /// </summary>
        /// <param name="sender">The logger object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerStopRealtime(object sender, LoggerEventArgs e)
        {
            try
            { StopRealtimeLoggerEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

		/// <summary>
        /// Handler to route logger setup OK messages to the system's
        /// shared logger setup OK receiving events (with exception handling)
		/// </summary>
		/// <param name="sender">The logger object tied to the event being routed</param>
		/// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerSetupOK(object sender, LoggerEventArgs e)
        {
            try
            { SetupOKLoggerEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

		/// <summary>
        /// Handler to route logger setup APPLY messages to the system's
        /// shared logger setup APPLY receiving events (with exception handling)
		/// </summary>
		/// <param name="sender">The logger object tied to the event being routed</param>
		/// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerSetupApply(object sender, LoggerEventArgs e)
        {
            try
            { SetupApplyLoggerEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

		/// <summary>
        /// Handler to route logger setup CANCEL messages to the system's
        /// shared logger setup CANCEL receiving events (with exception handling)
		/// </summary>
		/// <param name="sender">The logger object tied to the event being routed</param>
		/// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerSetupCancel(object sender, LoggerEventArgs e)
        {
            try
            { SetupCancelLoggerEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

		/// <summary>
        /// Handler to route logger setup Virtual Channel Wizard messages to the system's
        /// shared logger setup Virtual Channel Wizard receiving events (with exception handling)
		/// </summary>
		/// <param name="sender">The logger object tied to the event being routed</param>
		/// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerSetupVChannelWizard(object sender, LoggerEventArgs e)
        {
            try
            { SetupVChannelWizardLoggerEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Handler to route logger help messages to the system's
        /// shared logger help receiving events (with exception handling)
        /// </summary>
        /// <param name="sender">The logger object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerHelp(object sender, LoggerEventArgs e)
        {
            try
            { HelpLoggerEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Handler to route logger click (for selection) messages to the system's
        /// shared logger clicking receiving events (with exception handling)
        /// </summary>
        /// <param name="sender">The logger object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerClick(object sender, LoggerEventArgs e)
        {
            try
            { ClickLoggerEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Handler to route logger iconification messages to the system's
        /// shared logger iconifying receiving events (with exception handling)
        /// </summary>
        /// <param name="sender">The logger object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerIconify(object sender, LoggerEventArgs e)
        {
            // This handler passes the sender through as well as the arguments, unlike most routing
            // handlers.
            try
            { IconifyLoggerEvent(sender, e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Handler to route the fetching of information on a channel 
        /// messages to the system's
        /// shared fetching event (with exception handling)
        /// </summary>
        /// <param name="sender">The logger object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnLoggerGetChannelStatus(object sender, LoggerEventArgs e)
        {
            try
            { GetChannelStatusLoggerEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

		/// <summary>
        /// Handler to route connection scan messages to the system's
        /// shared connection ports scanning receiving events (with exception handling)
		/// </summary>
		/// <param name="sender">The connection object tied to the event being routed</param>
		/// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnConnectionScan(object sender, ConnectionEventArgs e)
        {
            try
            { ScanConnectionEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Handler to route connection close messages to the system's
        /// shared connection closing receiving events (with exception handling)
        /// </summary>
        /// <param name="sender">The connection object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnConnectionClose(object sender, ConnectionEventArgs e)
        {
            try
            { CloseConnectionEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

		/// <summary>
        /// Handler to route connection edit settings messages to the system's
        /// shared connection editing settings receiving events (with exception handling)
		/// </summary>
		/// <param name="sender">The connection object tied to the event being routed</param>
		/// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnConnectionEditSettings(object sender, ConnectionEventArgs e)
        {
            try
            { EditSettingsConnectionEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

		/// <summary>
        /// Handler to route connection add new settings messages to the system's
        /// shared connection adding new settings receiving events (with exception handling)
		/// </summary>
		/// <param name="sender">The connection object tied to the event being routed</param>
		/// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnConnectionAddNewSettings(object sender, ConnectionEventArgs e)
        {
            try
            { AddNewSettingsConnectionEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Handler to route connection refresh messages to the system's
        /// shared connection refreshing receiving events (with exception handling)
        /// </summary>
        /// <param name="sender">The connection object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnConnectionRefresh(object sender, ConnectionEventArgs e)
        {
            try
            { RefreshConnectionEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Handler to route connection apply system settings messages to the system's
        /// shared connection apply system settings receiving events (with exception handling)
        /// </summary>
        /// <param name="sender">The connection object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnConnectionApplySystemSettings(object sender, ConnectionEventArgs e)
        {
            try
            { ApplySystemSettingsConnectionEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Handler to route connection click (for selection) messages to the system's
        /// shared connection clicking receiving events (with exception handling)
        /// </summary>
        /// <param name="sender">The connection object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnConnectionClick(object sender, ConnectionEventArgs e)
        {
            try
            { ClickConnectionEvent(e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Handler to route connection iconification messages to the system's
        /// shared connection iconifying receiving events (with exception handling)
        /// </summary>
        /// <param name="sender">The connection object tied to the event being routed</param>
        /// <param name="e">The System.EventArgs arguments passed internally through the event by the .NET framework</param>
        private void OnConnectionIconify(object sender, ConnectionEventArgs e)
        {
            // This handler also forwards the sender together with the arguments.
            try
            { IconifyConnectionEvent(sender, e); }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        #endregion

        #region routed to driver

        #region initial connection driver setup 

        /// <summary>
        /// Sets the defaults for the drivers from the software and user available connections
        /// (with exception handling)
        /// </summary>
        public void SetDriverAndDefaultInfo()
        {
            try
            {
                // Connection and logger defaults are set only when at least one plug-in is loaded.
                // Application defaults are set in either case.
                if (Preferences.PrefsSingleton.PlugIns != null &&
                    Preferences.PrefsSingleton.PlugIns.Count > 0)
                {
                    TRDriver.TRDriverSingleton.SetDefaultConnections();

                    foreach (BaseConnection bConn in TRDriver.TRDriverSingleton.DefaultConnections)
                    {
                        // Set the connection's default image indices 
                        bConn.SetIconIndices();
                        bConn.SetImageIndices();

                        // Set the system default exclusion list for this connection
                        Site.SiteSingleton.SetExclusiveListDefaults(bConn.PlugInInfo.TypeString);

                        // Set the system default settings for this connection
                        Site.SiteSingleton.SetScanOptionsSettingDefaults(bConn.PlugInInfo.TypeString);

                        // Associate the default loggers supported by this connnection
                        TRDriver.TRDriverSingleton.SetDefaultLoggers(bConn);

                        // DefaultLoggers is filtered by connection type string, so each connection
                        // only configures loggers whose connection type matches its own.
                        foreach (BaseLogger bLog in TRDriver.TRDriverSingleton.DefaultLoggers)
                        {
                            if (bConn.PlugInInfo.TypeString == bLog.BConnection.PlugInInfo.TypeString)
                            {
                                // Set the logger's default image indices
                                bLog.SetIconIndices();
                                bLog.SetImageIndices();

                                // Set the network logger settings
                                if (bLog.IsNetworkCapable)
                                { Site.SiteSingleton.SetNetworkLoggerDefaults(bLog.PlugInInfo.TypeString); }

                                // Set the system default exclusion lists for common preferred communication data
                                Site.SiteSingleton.SetPreferredLoggerDefaults(bLog.PlugInInfo.TypeString, bConn.PlugInInfo.TypeString);
                            }
                        }
                    }
                }

                Site.SiteSingleton.SetAppInfoDefaults();
            }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        #endregion

        #region connection node methods

        /// <summary>
        /// Translates a passed in tree node to return a string indicating the connection
        /// object identification (with exception handling)
        /// </summary>
        /// <param name="connNode">The connection tree node</param>
        /// <returns>The connection identification string</returns>
        public string GetConnectionID(TreeNode connNode)
        {
            // An empty string is returned when the node is null, when its Tag is not a
            // MainConnection, or when the lookup throws.
            string strID = "";
            try
            {
                MainConnection mConn = (MainConnection)connNode.Tag;
                strID = mConn.XDriver.ConnectionName;
            }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
            return strID;
        }

        /// <summary>
        /// get the maximum points from interval/maximum figured code (with exception handling)
        /// </summary>
        /// <param name="interval">The interval to use to count the maximum</param>
        /// <param name="maximum">The current maximum</param>
        /// <returns>The adjusted maximum</returns>
        public int GetMaximumFromInterval(int interval, int maximum)
        {
            int max = 1;
            
            try
            {
                // When the interval is at least the maximum, the interval itself is returned.
                // Otherwise the maximum is rounded down to a multiple of the interval. For
                // example, interval 5 and maximum 23 give 20, interval 30 and maximum 20 give 30,
                // and interval 5 and maximum 25 give 25.
                if (interval >= maximum)
                { max = interval; }
                else if (maximum % interval != 0)
                {
                    // maximum / interval is integer division, so the value is already a whole
                    // multiple before it is converted to double. Math.Floor leaves it unchanged.
                    double dMax = maximum / interval * interval;
                    max = Convert.ToInt32(Math.Floor(dMax));
                }
                else
                { max = maximum; }
            }
            catch (Exception xCall)
            {
                // A zero interval below the maximum throws on the modulo. That case is reported
                // here, and the initial value of 1 is returned.
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
            return max;
        }

        #endregion

        #region multi logger actions

        /// <summary>
        /// Multi logger action execution
        /// </summary>
        /// <param name="argLVItems">The involved list items</param>
        public void MultiActions(ListViewItem[] argLVItems)
        {
            try
            {
                // When the call arrives from a worker thread, it is re-posted to the main form's
                // UI thread and this call returns at once. The wizard is therefore always created
                // on the UI thread.
                if (Preferences.PrefsSingleton.FormMain.InvokeRequired)
                {
                    Preferences.PrefsSingleton.FormMain.BeginInvoke(new MultiActionsDelegate(MultiActions),
                        new object[] { argLVItems });
                    return;
                }
               MultiActionsWizard(argLVItems);
            }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Multiple actions wizard invocation (with exception handling)
        /// </summary>
        /// <param name="argLVItems">The involved list items</param>
        private void MultiActionsWizard(ListViewItem[] argLVItems)
        {
            // The form is created outside the try. A failure in its constructor therefore skips
            // the finally block, and b(null) is not called.
            MultiConnLoggerForm frmMultiActionsWizard = new MultiConnLoggerForm(argLVItems);
            try
            {
                // Open the connected processing for all
                frmMultiActionsWizard.ShowDialog();
                Application.DoEvents();
            }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
            finally
            {
                // Disposal and b(null) run on every path once the form exists, including when
                // ShowDialog throws.
                if (frmMultiActionsWizard != null)
                { frmMultiActionsWizard.Dispose();}
                MultipleActionsWizardEnd(null);
            }
        }

        #endregion

        #region Backing up loggers

        /// <summary>
        /// The Backup file method to call at the end of collecting the backup
        /// data from the logger (with exception handling)
        /// </summary>
        /// <param name="loggerM">The logger</param>
        /// <param name="connM">The connection</param>
        /// <param name="isClosingLogger">Flag as true if this is an invokation to close the file</param>
        /// <param name="lgargs">The finished logger frame</param>
        public void BackupLoggerFinished(ref MainLogger loggerM,
            ref MainConnection connM, bool isClosingLogger, BackUpFinishedArgs lgargs)
        {
            // Runs once a logger has finished sending backup data. A negative Position skips all
            // graph and file work. The backup-session flag on the connection is still cleared
            // first, so the connection leaves backup mode whatever the outcome.
            try
            {
                DateTime dtStartX = DateTime.UtcNow;
                DateTime dtEndX = DateTime.UtcNow;
                int horzPointsToGraph = 0;
                int horzScrollPos = 0;


                DialogResult dgrX = DialogResult.No;
                CFileFrame argFrame = null;
                connM.XDriver.IsBackupSession = false;
                if (lgargs.Position >= 0)
                {
                    // A contiguous logger continues an earlier download. The file already on disk
                    // is loaded, and the newly received points are appended to it rather than
                    // replacing it.
                    if (loggerM.XDriver.GraphFrameLogger.IsContiguous)
                    {
                        // The flag is cleared before the load is attempted. If the load fails, the
                        // next block falls back to treating the download as a standalone
                        // recording.
                        loggerM.XDriver.GraphFrameLogger.IsContiguous = false;
                        argFrame = new CFileFrame();
                        if (argFrame.Load(new string[] { loggerM.XDriver.GraphFilename }, true))
                        {
                            // This records the point just past the visible window of the saved
                            // graph. The window is then placed at the end of the merged data
                            // further down.
                            horzScrollPos = argFrame.Graph.ZoomHorScrollPos + argFrame.Graph.ZoomPointsToGraph;

                            argFrame.Logger[0].RawDataSet.AddRange(loggerM.XDriver.GraphFrame.Logger[0].RawDataSet);
                            // This trims the list's spare capacity after the append, so the merged
                            // data set holds no unused slots.
                            argFrame.Logger[0].RawDataSet.Capacity = argFrame.Logger[0].RawDataSet.Count;
                            dtEndX = loggerM.XDriver.TimeBackupEnd;
                            argFrame.Logger[0].SetEndTime(dtEndX);
                            // Derived values are recalculated only after the new end time is set,
                            // so they cover the merged range.
                            argFrame.LoadingCalculateAll();
                            argFrame.Logger[0].IsContiguous = true;
                            loggerM.XDriver.GraphFrame = argFrame;
                        }
                    }
                    // This block runs for a standalone recording. It also runs when the contiguous
                    // merge did not take place.
                    if (!loggerM.XDriver.GraphFrameLogger.IsContiguous)
                    {
                        dtStartX = loggerM.XDriver.TimeBackupStart;
                        dtEndX = loggerM.XDriver.TimeBackupEnd;
                        loggerM.XDriver.GraphFrameLogger.SetStartTime(dtStartX);
                        loggerM.XDriver.GraphFrameLogger.SetEndTime(dtEndX);
                        loggerM.XDriver.GraphFrame.BuildGraphInternally = true;
                        loggerM.XDriver.GraphFrame.FileName = loggerM.XFilename;
                        loggerM.XDriver.GraphFrame.Graph.MainTitle = loggerM.XGraphTitle;
                        loggerM.XDriver.GraphFrame.Graph.SubTitleTop = loggerM.XSubTitle;                        
                    }

                    if (loggerM.XDriver.GraphFrame.InitializeFileFrameGraph())
                    {
                        // The graph is shown only when the preference is on. A failed backup shows
                        // it only if the user agrees to a prompt. No prompt is raised while all
                        // drivers are unloading. In every other case dgrX stays No and the file is
                        // only saved.
                        if (Preferences.PrefsSingleton.OpenGraphAfterDownload )
                        {
                            if (lgargs.Success) 
                            { dgrX = DialogResult.Yes; }                            
                            else if (!TRDriver.TRDriverSingleton.IsUnloadingAllDrivers)
                            {
                                string caption = GetResource("BackupUnsuccessful", "Backup Unsuccessful");
                                string message = GetResource("AttemptToGraph", "Attempt to graph with the data available?");
                                dgrX = MBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, false);
                            }
                        }
                        bool isFileSaved = false;
                        if (dgrX == DialogResult.Yes)
                        {
                            // For a merged file, the zoom window is moved to cover the newly
                            // appended points. For example, with PointsX 500 and a previous end of
                            // 400, 101 points are shown starting at 400. With PointsX 401 the
                            // count would be 2, so it is raised to the minimum of 3 and the start
                            // becomes 399.
                            if (loggerM.XDriver.GraphFrameLogger.IsContiguous)
                            {
                                horzPointsToGraph = loggerM.XDriver.GraphFrame.Graph.PointsX - horzScrollPos + 1;
                                horzPointsToGraph = Math.Max(horzPointsToGraph, 3);
                                horzScrollPos = loggerM.XDriver.GraphFrame.Graph.PointsX - horzPointsToGraph + 1;
                                loggerM.XDriver.GraphFrame.Graph.ZoomPointsToGraph = horzPointsToGraph;
                                loggerM.XDriver.GraphFrame.Graph.ZoomHorScrollPos = horzScrollPos;
                                // The save happens before the graph is shown, so the stored file
                                // carries the adjusted zoom. isFileSaved prevents a second save
                                // below.
                                loggerM.XDriver.GraphFrame.Save(loggerM.XFilename);
                                isFileSaved = true;
                            }
                            BackedupGraphShow(loggerM.XDriver.GraphFrame);
                            Application.DoEvents();
                        }
                        // The file is saved exactly once on every path that reaches this point,
                        // whether or not the graph was shown.
                        if (!isFileSaved)
                        { loggerM.XDriver.GraphFrame.Save(loggerM.XFilename); }                        
                    }
                }
            }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        #region edit logger backup methods

        /// <summary>
        /// Edits the logger to backup down to the database (with exception handling)
        /// </summary>
        /// <param name="argLoggerNode">The logger tree node host</param>
        /// <param name="argConnNode">The connection tree node host</param>
        public void EditLoggerBackup(ref TreeNode argLoggerNode, ref TreeNode argConnNode)
        {
            try
            {
                MainConnection mConn = (MainConnection)argConnNode.Tag;

                // The threader carries the nodes and the callback onto the worker thread.
                // EditLoggerBackupSettings then runs off the UI thread.
                EditLoggerBackupThreader threader = new EditLoggerBackupThreader();
                threader.LoggerNode = argLoggerNode;
                threader.ConnNode = argConnNode;
                threader.StartDelegate = new StartEditLoggerBackupDelegate(EditLoggerBackupSettings);

                mConn.XWorkThread = new Thread(threader.StartBackingUp);
                // As a background thread, it does not keep the process alive when the application
                // exits. It is stored on the connection as its work thread.
                mConn.XWorkThread.IsBackground = true;
                mConn.XWorkThread.Start();

                // The Tag is written back after XWorkThread is assigned.
                argConnNode.Tag = mConn;
            }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
        }

        /// <summary>
        /// Edits the logger to backup down to the database (with exception handling)
        /// </summary>
        /// <param name="threadedLoggerNode">The logger node host</param>
        /// <param name="threadedConnNode">The connection node host</param>
        private void EditLoggerBackupSettings(ref TreeNode threadedLoggerNode, ref TreeNode threadedConnNode)
        {
            try
            {
                MainConnection mConnNode = (MainConnection)threadedConnNode.Tag;
                // The status is marked completely done only when retries were not cancelled. A
                // cancelled connection keeps its status.
                if (!mConnNode.XDriver.XIsCancelledRetries)
                {
                    // Do this incase another node showed the collection of data was cancelled
                    mConnNode.XDriver.XCommsProcessStatus = CommsProcessKey.COMPLETELY_DONE;
                    threadedConnNode.Tag = mConnNode;
                }
            }
            catch (Exception xCall)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(xCall,
                    MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.BOTH_WITH_MSGBOX);
            }
            finally
            { EditLoggerBackupEnd(ref threadedLoggerNode, ref threadedConnNode); }
        }

        #endregion

        #endregion

        #endregion
	}
}
