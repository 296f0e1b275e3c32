/*
 * Scans a connection's logger in the background and merges the result into a copy of the
 * connection's tree node. ScanConn starts a background thread that runs ScanConnNode through a
 * ScanConnThreader. ScanLoggerNode first waits for realtime or status-update activity on the
 * connection to finish. It then builds a fresh MainLogger with its own driver, contacts the device
 * and, on success, makes a tree node for it. That node replaces the entry with the same logger
 * name (ignoring case) in a clone of the connection node, or is appended to it; the cancel and
 * closing flags are rechecked between steps, and ScanConnEnd always receives the clone and the
 * gathered loggers.
 */
using System.IO.Ports;
using System;
using System.Collections;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;
using System.Xml.Schema;
//
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.Sites;

namespace ACR.PRIVONO.Communications
{
    public partial class Communication
    {
        #region methods
        /// <summary>
        /// Runs on a worker thread. All edits go to origConnNode, a clone of threadedConnNode taken
        /// before any change, so the live node's children are not touched here. The finally block
        /// hands the clone, the gathered logger list and the default-key and advisory flags to
        /// ScanConnEnd whether the scan succeeded, was cancelled or threw.
        /// </summary>
        private void ScanLoggerNode(TreeNode threadedConnNode, TreeNode threadedLoggerNode)//...v1.63
        {
            MainConnection conn = (MainConnection)threadedConnNode.Tag;

            bool isCancelled = false;
            bool isClosing = false;
            TreeNode origConnNode = (TreeNode)threadedConnNode.Clone();
            ArrayList origAllLoggers = new ArrayList();
            // Set only once a scanned logger has been merged in as the default, so ScanConnEnd can
            // tell whether that merge happened.
            Boolean isDefaultAccessKeySet = false;
            // Becomes true when SaveLoggerInfo reports that the stored info or description was
            // touched; passed on to ScanConnEnd.
            bool isAdvisory = false;
            // Output flags filled by SaveLoggerInfo through ref; they are declared outside the
            // loop, so once set they stay set for the rest of the scan.
            Boolean nodetouchedInfo = false;
            Boolean nodetouchedInterval = false;
            Boolean nodetouchedDescription = false;

            try
            {
                // The driver is marked as scanning before any waiting. Assigning conn back to both
                // Tags makes the clone refer to the same MainConnection as the live node.
                conn.XDriver.XCommsProcessStatus = CommsProcessKey.Scanning;//...v1.51.12          
                threadedConnNode.Tag = conn;
                origConnNode.Tag = conn;
                //
                for (int waitcycle = 0; waitcycle < CommsWaitCount; waitcycle++)
                {
                    // Waits up to CommsWaitCount sleeps of CommsWaitInterval, re-reading the
                    // connection from the live node on each cycle. It stops early on cancellation,
                    // or as soon as neither realtime polling nor status updating is active; if the
                    // count runs out, the scan carries on anyway.
                    conn = (MainConnection)threadedConnNode.Tag;
                    isCancelled = conn.XDriver.XIsCancelledRetries;
                    isClosing = conn.XDriver.XIsClosingConnection;
                    //
                    if (isCancelled == true) break;
                    if (conn.XDriver.XIsRealtiming == false && conn.XDriver.XIsStatusUpdating == false) break; //...v1.52.16
                    Thread.Sleep(this.CommsWaitInterval);
                }
                //
                conn = (MainConnection)threadedConnNode.Tag;
                // Flags are read again after the wait. The same recheck is repeated before each
                // costly step below, so a cancellation raised in the meantime stops further work.
                isCancelled = conn.XDriver.XIsCancelledRetries;
                isClosing = conn.XDriver.XIsClosingConnection;
                //session is still alive ?
                if (isCancelled == false)
                {
                    //
                    string test = origConnNode.Text;
                    //connection details...v1.63
                    MainLogger mn;
                    //other members
                    String msgAll = "";
                    // msgRemovedAll collects the texts of entries replaced by the scan, and msgAll
                    // the final list of loggers; each is reported once after the merge.
                    String msgRemovedAll = "";
                    String msgStart = "";
                    String msgEnd = "";
                    //networked outstation
                    TreeNode threadedNewNode = (TreeNode)threadedLoggerNode.Clone();
                    MainLogger newLoggerInfo = (MainLogger)threadedNewNode.Tag;
                    //
                    MainConnection newConnInfo = (MainConnection)origConnNode.Tag;
                    TreeNode newConnNode = (TreeNode)threadedConnNode.Clone();
                    // newConnNode starts as a copy of the connection node with no children and
                    // collects only loggers that answer during this scan.
                    newConnNode.Nodes.Clear();
                    //v2.03.3...
                    isCancelled = conn.XDriver.XIsCancelledRetries;
                    isClosing = conn.XDriver.XIsClosingConnection;
                    // Past this check SetInfoConnAndLogger receives the connection and the default
                    // logger by ref, so every step below uses whatever it leaves in newConnInfo
                    // and newLoggerInfo.
                    if (isCancelled == false)
                    {
                        //register original default logger for editing...v1.63
                        SetInfoConnAndLogger(ref newConnInfo, ref newLoggerInfo);
                        //...v1.63
                        conn = (MainConnection)threadedConnNode.Tag;
                        isCancelled = conn.XDriver.XIsCancelledRetries;
                        isClosing = conn.XDriver.XIsClosingConnection;
                        //
                        //v2.03.3...
                        if (isCancelled == false)
                        {
                            //preferred list for network(s)
                            ArrayList newNetworkedLoggers = new ArrayList();
                            GetNetworkedList(newConnInfo, newLoggerInfo.XDriver.PlugInInfo.TypeString);
                            //
                            string prefString = (newLoggerInfo.XDriver.PlugInInfo.TypeString);
                            // logString is the display name used in resourced messages. It falls
                            // back to the driver type string when LoggerDriversHash has no entry,
                            // while prefString stays the raw type string for default-language
                            // messages and flag lookups.
                            string logString = prefString;
                            //v2.53...new logger file naming conventions and display
                            if (TRDriver.TRDriverSingleton.LoggerDriversHash.ContainsKey(prefString))
                            {
                                logString = (string)TRDriver.TRDriverSingleton.LoggerDriversHash[prefString];
                            }

                            int countLoggers = 0;
                            //Toggling of networked logger options too, not just scan unique serial nos... 
                            bool isNetworkingAvailable = false;
                            // Per-driver flags from the site settings: the battery-check flag
                            // switches on network mode below, and the realtime flag decides
                            // whether the original driver's realtime capability is carried over.
                            bool isBatteryCheckRequired = Site.SiteSingleton.GetLoggerDriverIsFlag(prefString, LoggerDriverIsKey.BatteryCheck);
                            bool isTemperatureCheckRequired = Site.SiteSingleton.GetLoggerDriverIsFlag(prefString, LoggerDriverIsKey.TemperatureCheck);
                            bool isRealtimeCheckRequired = Site.SiteSingleton.GetLoggerDriverIsFlag(prefString, LoggerDriverIsKey.RealtimeCheck);

                            //...v1.63
                            conn = (MainConnection)threadedConnNode.Tag;
                            isCancelled = conn.XDriver.XIsCancelledRetries;
                            isClosing = conn.XDriver.XIsClosingConnection;
                            //
                            if (isCancelled == false)
                            {
                                if (isBatteryCheckRequired == true)
                                {
                                    // In network mode the list holds only the default logger's own
                                    // trimmed name. Either way countLoggers ends up as 1, so the
                                    // loop makes a single pass.
                                    newNetworkedLoggers.Add(newLoggerInfo.XDriver.LoggerName.Trim());//...v2.03.3
                                    isNetworkingAvailable = true;
                                }
                                //
                                if (isNetworkingAvailable == true) countLoggers = newNetworkedLoggers.Count;
                                else countLoggers = 1;

                                //
                                for (int ncount = 0; ncount < countLoggers; ncount++)
                                {
                                    conn = (MainConnection)threadedConnNode.Tag;
                                    isCancelled = conn.XDriver.XIsCancelledRetries;
                                    isClosing = conn.XDriver.XIsClosingConnection;

                                    //...v1.63
                                    if (isCancelled == true) break;
                                    //
                                    mn = new MainLogger();
                                    // Each pass builds a new MainLogger that reuses the default
                                    // logger's connection and logger info. It gets its own driver
                                    // from InitializeLoggerDriver, built on the connection's
                                    // driver.
                                    mn.XDriver = null;

                                    //existing active default logger...v1.54.19
                                    mn.XConnInfo = newLoggerInfo.XConnInfo;
                                    mn.XLoggerInfo = newLoggerInfo.XLoggerInfo;
                                    //
                                    mn.XDriver = InitializeLoggerDriver(newConnInfo.XDriver, newLoggerInfo.XDriver.PlugInInfo.TypeString);
                                    //
                                    if (isRealtimeCheckRequired == true)
                                    {
                                        mn.XDriver.RealtimeCapabilityStatus = newLoggerInfo.XDriver.RealtimeCapabilityStatus;
                                    }
                                    else
                                    {
                                        // Without the realtime flag the new driver is marked
                                        // Unsupported, whatever the original driver's status.
                                        mn.XDriver.RealtimeCapabilityStatus = BaseLoggerRealtimeKey.Unsupported;
                                    }
                                    //
                                    if (isNetworkingAvailable == true)
                                    {
                                        string testSz = ((string)newNetworkedLoggers[ncount]).Trim();
                                        // The network serial number is the last space-separated
                                        // word of the name: "Site Pump 42017" gives LastIndexOf 9,
                                        // lindex 10 and serial "42017". With no space lindex is 0
                                        // and the whole name is kept; an empty name fails the
                                        // length test and stays empty.
                                        int lindex = testSz.LastIndexOf(" ") + 1;
                                        if ((lindex >= 0) && (lindex < testSz.Length))
                                        {
                                            testSz = testSz.Substring(lindex);
                                        }
                                        mn.XDriver.IsNetworkMode = true;
                                        mn.XDriver.NetworkSerialNumber = testSz;
                                        mn.XDriver.LoggerName = ((string)newNetworkedLoggers[ncount]).Trim();
                                    }
                                    else
                                    {
                                        mn.XDriver.IsNetworkMode = false;
                                    }
                                    // Logger info is applied to the new logger only when the
                                    // default logger had some; a null or empty XLoggerInfo leaves
                                    // the fresh driver as initialised.
                                    if ((mn.XLoggerInfo != null) && (mn.XLoggerInfo.Length > 0))
                                    {
                                        SetInfoConnAndLogger(ref newConnInfo, ref mn);
                                    }

                                    //event...v1.63
                                    msgStart = myMessages.ContactAttempt.ResourcedValue + " " + logString + ">";
                                    // The resourced text uses the display name and the default
                                    // text uses the raw type string; PromptMsg receives the
                                    // default text before the resourced one.
                                    msgEnd = myMessages.ContactAttempt.DefaultValue + " " + prefString + ">";//...v2.02.3
                                    Preferences.PrefsSingleton.PromptMsg(test, test, msgEnd, msgStart, OutputKey.Telarite);
                                    //
                                    conn = (MainConnection)threadedConnNode.Tag;
                                    isCancelled = conn.XDriver.XIsCancelledRetries;
                                    isClosing = conn.XDriver.XIsClosingConnection;
                                    //v2.03.3...preserve connection driver registration throughout...
                                    conn.XLoggerDriver = mn.XDriver;
                                    threadedConnNode.Tag = conn;
                                    //register...v1.63
                                    if (isCancelled == false)
                                    {
                                        //Scan each found logger (i.e. Check for any RTU)
                                        string loggerLocalName = "";
                                        // Runs a full status check on the data frame. Only
                                        // ContactSuccess with a non-empty logger name yields a
                                        // tree node; any other outcome adds nothing to
                                        // newConnNode.
                                        BaseContactResultKey result = mn.XDriver.GetLoggerStatus(BaseLoggerFileFrameKey.Data, ParseOptionsKey.FullCheck, true);//v1.58.21

                                        if (result == BaseContactResultKey.ContactSuccess)//Is Friendly
                                        {
                                            if ((mn.XDriver.LoggerName != null) && (mn.XDriver.LoggerName.Length > 0))
                                            {
                                                TreeNode loggerNode = null;
                                                //
                                                string SerialNumber = mn.XDriver.SerialNumber;//...v1.24.3
                                                loggerLocalName = mn.XDriver.LoggerDescription;
                                                //
                                                loggerLocalName = SerialNumber + " " + loggerLocalName;
                                                Site.SiteSingleton.SaveLoggerInfo(ref nodetouchedInfo, ref nodetouchedInterval, ref nodetouchedDescription, ref loggerLocalName, mn.XDriver.LoggerName, mn.XDriver.GetType().Name);
                                                if (nodetouchedInfo == true || nodetouchedDescription == true) { isAdvisory = true; }
                                                //
                                                mn.XDriver.LoggerName = mn.XDriver.LoggerName;
                                                mn.XDriver.LocalName = loggerLocalName;
                                                // The node's text is the final local name and its
                                                // Tag is the new MainLogger. It waits in newConnNode
                                                // for the merge below.
                                                loggerNode = new TreeNode(mn.XDriver.LocalName); ;
                                                loggerNode.Tag = mn;
                                                newConnNode.Nodes.Add(loggerNode);
                                            }
                                            else
                                            {
                                                // A successful contact that returns no logger name
                                                // is downgraded, so the message switch reports it as
                                                // a failure through the default branch.
                                                result = BaseContactResultKey.ContactExceptionCaught;
                                            }
                                        }
                                        //...message
                                        msgStart = myMessages.ContactResult.ResourcedValue + " " + logString + ">";
                                        // Only the default-language text carries the name of the
                                        // result value.
                                        msgEnd = myMessages.ContactResult.DefaultValue + " " + logString + "> "
                                            + "(" + result.ToString() + ") ";//...v2.02.3

                                        // Success appends the local name, the length of the
                                        // realtime frame's XML status and an equation-passed note.
                                        // RawMode appends only the XML length. Any other result,
                                        // including the downgraded one, appends the failed text
                                        // directly, with no separator.
                                        switch (result)
                                        {
                                            case BaseContactResultKey.ContactSuccess:
                                                msgStart += loggerLocalName;
                                                msgEnd += loggerLocalName;
                                                msgStart += ", " + myMessages.XMLParsed.ResourcedValue + " (" + mn.XDriver.RealtimeFrameLogger.XMLStatus.Length.ToString() + ")";
                                                msgEnd += ", " + myMessages.XMLParsed.DefaultValue + " (" + mn.XDriver.RealtimeFrameLogger.XMLStatus.Length.ToString() + ")";//...v2.02.3
                                                msgStart += ", " + myMessages.EquationInitializationPassed.ResourcedValue;
                                                msgEnd += ", " + myMessages.EquationInitializationPassed.DefaultValue;
                                                break;
                                            case BaseContactResultKey.ParseInitializationFailed:
                                                msgStart += ", " + myMessages.EquationInitializationFailed.ResourcedValue;
                                                msgEnd += ", " + myMessages.EquationInitializationFailed.DefaultValue;
                                                break;
                                            case BaseContactResultKey.RawMode://v1.3
                                                msgStart += ", " + myMessages.XMLLength.ResourcedValue + " (" + mn.XDriver.RealtimeFrameLogger.XMLStatus.Length.ToString() + ")";
                                                msgEnd += ", " + myMessages.XMLLength.DefaultValue + " (" + mn.XDriver.RealtimeFrameLogger.XMLStatus.Length.ToString() + ")";
                                                break;
                                            default:
                                                msgStart += myMessages.Failed.ResourcedValue;
                                                msgEnd += myMessages.Failed.DefaultValue;
                                                break;
                                        }
                                        Preferences.PrefsSingleton.PromptMsg(test, test, msgEnd, msgStart, OutputKey.Telarite);
                                    }
                                }// end for-do loop
                            }
                        }
                        //anything else new new networked mode ???...v2.03.3
                        conn = (MainConnection)threadedConnNode.Tag;
                        // Merging runs after the scan even when the scan loop broke early, as long
                        // as cancellation is not set at this point.
                        isCancelled = conn.XDriver.XIsCancelledRetries;
                        isClosing = conn.XDriver.XIsClosingConnection;
                        if (isCancelled == false)
                        {
                            int newDefaultPos = -1;
                            // newConnNode holds at most one node because the scan loop makes a
                            // single pass; that first node becomes the connection's default
                            // logger.
                            if (newConnNode.Nodes.Count >= 1)
                            {
                                int ncount = 0;
                                bool isFound = false;
                                //previous default logger from search only
                                mn = (MainLogger)newConnNode.Nodes[ncount].Tag;
                                //all connected loggers
                                //...for removed updates...
                                for (int j = 1; j <= origConnNode.Nodes.Count; j++)
                                {
                                    // Looks for an existing entry with the same logger name,
                                    // ignoring case. The match is removed from the clone, its text
                                    // is recorded as removed, and its index is kept so the new
                                    // node takes the same place. For example, with entries A, B, C
                                    // and a new node named "b", index 1 is freed and reused,
                                    // giving A, new b, C.
                                    int i = j - 1;
                                    MainLogger old = (MainLogger)origConnNode.Nodes[i].Tag;
                                    if (old.XDriver.LoggerName.ToUpper() == mn.XDriver.LoggerName.ToUpper())
                                    {
                                        isFound = true;
                                        newDefaultPos = i;
                                        if (msgRemovedAll.Length > 0)
                                        {
                                            msgRemovedAll += ", ";
                                        }
                                        msgRemovedAll += origConnNode.Nodes[i].Text;//..v1.70
                                        origConnNode.Nodes[i].Remove();
                                        break;
                                    }
                                }
                                if (isFound == false)
                                {
                                    // With no match, the new node is appended after all existing
                                    // entries.
                                    newDefaultPos = origConnNode.Nodes.Count;
                                }
                                //...set default logger ACCES_KEY while removing...v3.33...
                                mn = (MainLogger)newConnNode.Nodes[ncount].Tag;
                                isDefaultAccessKeySet = true;
                                // The data file path is the preferences data folder, a backslash
                                // and the logger name. The driver's connected short-name icon is
                                // set for both the normal and the selected state.
                                mn.XFilename = Preferences.PrefsSingleton.DataFolder + "\\" + mn.XDriver.LoggerName;
                                newConnNode.Nodes[ncount].Tag = mn;
                                newConnNode.Nodes[ncount].SelectedImageIndex = newConnNode.Nodes[ncount].ImageIndex = mn.XDriver.GetIconIndex(BaseLoggerIconIndexKey.ShortnameConnected);
                                //...insert a text node...
                                origConnNode.Nodes.Insert(newDefaultPos, newConnNode.Nodes[ncount]);
                            }
                            // Walks the merged clone in order to build the comma-separated list of
                            // current local names and the origAllLoggers list handed to
                            // ScanConnEnd. If no logger answered, this lists the clone's previous
                            // entries unchanged.
                            for (int j = 1; j <= origConnNode.Nodes.Count; j++)
                            {
                                int i = j - 1;
                                mn = (MainLogger)origConnNode.Nodes[i].Tag;
                                if (msgAll.Length > 0)
                                {
                                    msgAll += ", ";
                                }
                                msgAll += mn.XDriver.LocalName;
                                //full list copying...v1.12
                                origAllLoggers.Add(mn);

                            }
                            // The clone's Tag becomes the connection info as left by
                            // SetInfoConnAndLogger, in place of the live node's connection.
                            origConnNode.Tag = newConnInfo;
                            //final registrations for UI
                            if (msgRemovedAll.Length > 0)
                            {
                                msgRemovedAll = myMessages.Removed.ResourcedValue + " - " + msgRemovedAll;
                                // Both text arguments here are the resourced message, unlike the
                                // contact messages, which pass the default text and the resourced
                                // text.
                                Preferences.PrefsSingleton.PromptMsg(test, test, msgRemovedAll, msgRemovedAll, OutputKey.Telarite);
                            }
                            if (msgAll.Length > 0)
                            {
                                msgAll = myMessages.Current.ResourcedValue + " : " + msgAll;
                                Preferences.PrefsSingleton.PromptMsg(test, test, msgAll, msgAll, OutputKey.Telarite);
                            }
                        }
                    }
                }
                if (isCancelled == true)
                {
                    // On cancellation the clone keeps its children, unless the last read showed
                    // the connection closing; in that case ScanConnEnd receives an empty node.
                    if (isClosing == true) origConnNode.Nodes.Clear();
                }
            }
            catch (Exception ex)
            {
                // Any exception is reported to console output and control falls through to
                // finally, so ScanConnEnd still runs with whatever state had been reached.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Console, true, false);//...v2.1.11
            }
            finally
            {
                this.ScanConnEnd(origConnNode, origAllLoggers, isDefaultAccessKeySet, isAdvisory);
            }
        }
      
        /// <summary>
        /// Returns as soon as the worker starts. The scan itself runs ScanConnNode on a thread
        /// whose Thread object is stored on the connection; as a background thread it does not keep
        /// the process alive at exit.
        /// </summary>
        public void ScanConn(ref TreeNode argConnNode, ArrayList argPreferredList)
        {
            try
            {
                MainConnection conn = (MainConnection)argConnNode.Tag;
                //threading
                ScanConnThreader myScanner = new ScanConnThreader();
                myScanner.ConnNode = argConnNode;
                myScanner.PreferredList = argPreferredList;
                myScanner.StartDelegate = new StartScanConnDelegate(ScanConnNode);
                //
                conn.XWorkThread = new Thread(new ThreadStart(myScanner.StartScanning));
                conn.XWorkThread.IsBackground = true;
                conn.XWorkThread.Start();
                //
                argConnNode.Tag = conn;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Console, true, false);//...v2.1.11
            }
        }
        #endregion
    }
}
