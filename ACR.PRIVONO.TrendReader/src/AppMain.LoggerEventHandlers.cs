/*
 * Routes logger events from the communications layer to the main form's connection tree. Most
 * handlers find a logger by walking the connection nodes under trNodes.Connections.Node. They
 * match the connection name, then the logger name, both case-insensitively, and pass the matching
 * TreeNode to a form method such as LoggerSetup, LoggerBackup, RealtimeToggle or CloseLogger. When
 * backup or setup work ends, the connection node's driver flags are cleared, its status returns to
 * Ready and its icons are redrawn. Setup shows a modal CommunicationDisplay held in
 * myLoggerSetupForm, while a backup still in progress is handed to a thread-pool work item.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;

namespace ACR.PRIVONO.TrendReader
{
	public partial class AppMain : System.Windows.Forms.Form
	{
    #region "Communications"

    #region "COMMUNICATIONS HANDLERS"
    /// <summary>
    /// Reacts to a backup status report by finding the logger node it belongs to and updating the
    /// progress display or the finished state. Matching is by logger name alone across every
    /// connection, so the first logger with that name in tree order is the one updated.
    /// </summary>
    private void BackedUpLoggerHandler(ACR.PRIVONO.Communications.BackupKey backupStatus, ACR.PRIVONO.TRFileFrames.BackUpFinishedArgs lgargs)
    {
      try
      {
        // Set once a logger matches, so the outer connection loop can stop after the inner loop
        // breaks.
        bool bIsFoundIt = false;
        // A null or empty logger name can match nothing, so the whole search is skipped and
        // nothing is updated.
        if (lgargs.LoggerName != null && lgargs.LoggerName.Length > 0)
        {
          // Connection nodes sit directly under the connections root, and their child nodes are
          // the loggers on that connection; each node's Tag holds its MainConnection or MainLogger
          // object.
          foreach (TreeNode connNode in this.trNodes.Connections.Node.Nodes)
          {
            foreach (TreeNode ltNode in connNode.Nodes)
            {
              // Names are compared by upper-casing both sides, so "Logger1" and "LOGGER1" count as
              // the same logger.
              ACR.PRIVONO.Communications.MainLogger loggerNode = (ACR.PRIVONO.Communications.MainLogger)(ltNode.Tag);
              if (loggerNode.XDriver.LoggerName.ToUpper() == lgargs.LoggerName.ToUpper())
              {
                bIsFoundIt = true;
                ACR.PRIVONO.Communications.MainConnection connNodeTag = (ACR.PRIVONO.Communications.MainConnection)(connNode.Tag);
                // The status enum's name is shown as the message text with the logger name before
                // it, before any per-status handling runs.
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(lgargs.LoggerName, backupStatus.ToString(), 0);
                // Each case's break only leaves the switch; the checks below decide whether the
                // connection is reset.
                switch (backupStatus)
                {
                  case Communications.BackupKey.NotFinished:
                    {
                      // While the backup is still running, only the progress display is updated,
                      // using the total data set count and the connection and logger display
                      // names.
                      Communications.Communication.CommsSingleton.DisplayLoggerBackupProgress(lgargs.TotalDataSet, connNodeTag.XDriver.LocalName, loggerNode.XDriver.LocalName, loggerNode.XDriver.LoggerName);
                      break;
                    }
                  case Communications.BackupKey.CannotStart:
                    {
                      // The logger and connection tags are passed by ref, so CommsSingleton may
                      // replace the local references used by the reset steps below.
                      Communications.Communication.CommsSingleton.BackupLoggerFailedToStart(ref loggerNode, ref connNodeTag);
                      break;
                    }
                  case Communications.BackupKey.Successful:
                    {
                      // Success and failure run the same pair of calls and differ only in the
                      // boolean passed to BackupLoggerFinished.
                      Communications.Communication.CommsSingleton.BackupLoggerCompleted(lgargs);
                      Communications.Communication.CommsSingleton.BackupLoggerFinished(ref loggerNode, ref connNodeTag, true, lgargs);
                      break;
                    }
                  case Communications.BackupKey.Failed:
                    {
                      Communications.Communication.CommsSingleton.BackupLoggerCompleted(lgargs);
                      Communications.Communication.CommsSingleton.BackupLoggerFinished(ref loggerNode, ref connNodeTag, false, lgargs);
                      break;
                    }
                }
                // This break leaves the inner logger loop, not the switch. A NotFinished report
                // therefore leaves the connection busy, and its flags and icons stay as they are
                // until a final status arrives.
                if (backupStatus == Communications.BackupKey.NotFinished)
                  break;
                // Final statuses free the connection: the worker thread reference is dropped, the
                // status returns to Ready and the realtime, status-update, cancelled-retries and
                // closing flags are cleared.
                connNodeTag.XWorkThread = null;
                connNodeTag.XDriver.XCommsProcessStatus = ACR.PRIVONO.TRPublic.CommsProcessKey.Ready;
                connNodeTag.XDriver.XIsRealtiming = false;
                connNodeTag.XDriver.XIsStatusUpdating = false;
                connNodeTag.XDriver.XIsCancelledRetries = false;
                connNodeTag.XDriver.XIsClosingConnection = false;
                // The updated connection object is stored back on the tree node so later lookups
                // through Tag read these values.
                connNode.Tag = connNodeTag;
                // The tree icon and its selected-state icon are both set to the driver's
                // AllFinished index, while the connections page button gets the Closed index.
                connNode.ImageIndex = connNode.SelectedImageIndex = connNodeTag.XDriver.GetIconIndex(TRDrivers.BaseConnectionIconIndexKey.AllFinished);
                this.PageConnectionsButtonImager(connNode.Text, connNodeTag.XDriver.GetIconIndex(TRDrivers.BaseConnectionIconIndexKey.Closed));
                // For Failed and CannotStart the search ends here; only a Successful backup goes
                // on to refresh the folder view, so newly saved data appears.
                if (backupStatus != Communications.BackupKey.Successful)
                    break;
                this.RefreshFolders();
                break;
              }
            }
            // Stops scanning the remaining connections once the logger has been handled on this
            // one.
            if (bIsFoundIt)
              break;
          }
        }
      }
      catch (Exception er)
      {
        // Reports the exception with the current method and class names and an Error output key,
        // instead of letting it escape the event handler.
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }

    /// <summary>
    /// Called after a backup edit. If the connection is still in Backup state and retries were not
    /// cancelled, the backup runs on a pool thread; otherwise the connection is reset to Ready at
    /// once.
    /// </summary>
    private void EditedLoggerBackupHandler(ref TreeNode loggerNode, ref TreeNode connNode)
    {
      try
      {
        ACR.PRIVONO.Communications.MainConnection loggerNodeTag = (ACR.PRIVONO.Communications.MainConnection)(connNode.Tag);
        // The local named loggerNodeTag holds the connection's MainConnection tag, not the
        // logger's, and both the state check and the reset below act on the connection.
        if (loggerNodeTag.XDriver.XCommsProcessStatus == ACR.PRIVONO.TRPublic.CommsProcessKey.Backup && !loggerNodeTag.XDriver.XIsCancelledRetries)
        {
          // The two nodes are packed in a fixed order, logger first and connection second, because
          // DisplayLoggerBackup unpacks them by index 0 and 1.
          ArrayList nodesList = new ArrayList();
          nodesList.Add(loggerNode);
          nodesList.Add(connNode);
          //I use a ThreadPool here specifically for LoggerBackup
          //since the LoggerBackup threads appears to hog a resource, eg. Autodial resource, that stops other threads from working until its completion.
          //Why use the ThreadPool and not spawn a thread? Because ThreadPool is an automatic and efficient way to manage threads.
          ThreadPool.QueueUserWorkItem(new WaitCallback(this.DisplayLoggerBackup), nodesList);
        }
        else
        {
          // Same reset as in BackedUpLoggerHandler: the connection's flags are cleared, its status
          // set to Ready and its icons switched to the finished and closed images.
          loggerNodeTag.XWorkThread = null;
          loggerNodeTag.XDriver.XCommsProcessStatus = ACR.PRIVONO.TRPublic.CommsProcessKey.Ready;
          loggerNodeTag.XDriver.XIsRealtiming = false;
          loggerNodeTag.XDriver.XIsStatusUpdating = false;
          loggerNodeTag.XDriver.XIsCancelledRetries = false;
          loggerNodeTag.XDriver.XIsClosingConnection = false;
          connNode.Tag = loggerNodeTag;
          connNode.ImageIndex = connNode.SelectedImageIndex = loggerNodeTag.XDriver.GetIconIndex(TRDrivers.BaseConnectionIconIndexKey.AllFinished);
          this.PageConnectionsButtonImager(connNode.Text, loggerNodeTag.XDriver.GetIconIndex(TRDrivers.BaseConnectionIconIndexKey.Closed));
        }
      }
      catch (Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }

    /// <summary>
    /// Thread-pool callback queued by EditedLoggerBackupHandler. It unpacks the node pair and runs
    /// the backup process through CommsSingleton.BackupLoggerNode, off the UI thread.
    /// </summary>
    private void DisplayLoggerBackup(object argO)
    {
      try
      {
        // The state object must be the two-item ArrayList built by EditedLoggerBackupHandler; any
        // other shape fails the cast and is reported through PromptErrorMsg.
        ArrayList nodesList = (ArrayList)argO;
        TreeNode loggerNode = (TreeNode)nodesList[0];
        TreeNode connNode = (TreeNode)nodesList[1];
        //Run the Backup process
        ACR.PRIVONO.Communications.Communication.CommsSingleton.BackupLoggerNode(ref loggerNode, ref connNode);
      }
      catch (Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }

    /// <summary>
    /// Finishes a setup or clear-logger request. It may show the setup dialog, start or stop
    /// realtime if the dialog changed it, then always reset the connection to Ready and refresh
    /// logger names if a description changed.
    /// </summary>
    private void EditedLoggerSetupHandler(ref TreeNode loggerNode, ref TreeNode connNode, bool isClearLogger)
    {
      try
      {
        bool isDescriptionChanged = false;
        bool isStartLogging;
        bool isRealtimeOn;
        ACR.PRIVONO.Communications.MainConnection loggerNodeTag = (ACR.PRIVONO.Communications.MainConnection)(connNode.Tag);
        // The dialog is shown only while the connection is in Setup state and retries have not
        // been cancelled; otherwise the method goes straight to the reset.
        if (loggerNodeTag.XDriver.XCommsProcessStatus == ACR.PRIVONO.TRPublic.CommsProcessKey.Setup && !loggerNodeTag.XDriver.XIsCancelledRetries)
        {
          ACR.PRIVONO.Communications.MainLogger lgNodeTag = (ACR.PRIVONO.Communications.MainLogger)(loggerNode.Tag);
          // Both flags start from the same value: true when the logger's realtime capability is
          // On. isRealtimeOn keeps the value from before the dialog, and isStartLogging is
          // overwritten by DisplayLoggerSetup through its ref parameter.
          isRealtimeOn = isStartLogging = (lgNodeTag.XDriver.RealtimeCapabilityStatus == TRDrivers.BaseLoggerRealtimeKey.On);
          this.DisplayLoggerSetup(ref loggerNode, ref connNode, ref isDescriptionChanged, ref isStartLogging, isClearLogger);
          // Realtime is toggled only when the dialog changed the setting. For example, On before
          // (true) and Off after (false) raises the stop event, while Off before and On after
          // raises the start event.
          if (isRealtimeOn != isStartLogging)
          {
            //we need to start logging a realtime routine
            TRDrivers.LoggerEventArgs e = new TRDrivers.LoggerEventArgs();
            // The event args carry just the connection and logger names, which the start and stop
            // realtime handlers later use to find the node again.
            e.ConnectionName = loggerNodeTag.XDriver.ConnectionName;
            e.LoggerName = lgNodeTag.XDriver.LoggerName;
            if (isStartLogging)
            {
              //make the call to logger start realtime
              this.OnLoggerStartRealtime(e);
            }
            else
            {
              //make the call to logger stop realtime
              this.OnLoggerStopRealtime(e);
            }
          }
        }
        // This reset runs whether or not the dialog was shown, so the connection always leaves
        // this method Ready and unflagged unless an exception skips it.
        loggerNodeTag.XWorkThread = null;
        loggerNodeTag.XDriver.XCommsProcessStatus = ACR.PRIVONO.TRPublic.CommsProcessKey.Ready;
        loggerNodeTag.XDriver.XIsRealtiming = false;
        loggerNodeTag.XDriver.XIsStatusUpdating = false;
        loggerNodeTag.XDriver.XIsCancelledRetries = false;
        loggerNodeTag.XDriver.XIsClosingConnection = false;
        connNode.Tag = loggerNodeTag;
        connNode.ImageIndex = connNode.SelectedImageIndex = loggerNodeTag.XDriver.GetIconIndex(TRDrivers.BaseConnectionIconIndexKey.AllFinished);
        this.PageConnectionsButtonImager(connNode.Text, loggerNodeTag.XDriver.GetIconIndex(TRDrivers.BaseConnectionIconIndexKey.Closed));
        // Logger names are refreshed only when the dialog reported a changed description;
        // isDescriptionChanged stays false if the dialog never ran.
        if (isDescriptionChanged)
        {
          this.LoggerNamesRefresh();
        }
      }
      catch (Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }

    /// <summary>
    /// Shows the setup dialog, or in clear mode a confirmation box, for one logger. It reports back
    /// through the ref parameters whether realtime should be on and whether the description
    /// changed.
    /// </summary>
    private void DisplayLoggerSetup(ref TreeNode loggerNode, ref TreeNode connNode, ref bool isDescriptionChanged, ref bool isRealtimeOn, bool isClearLogger)
    {
      // The dialog is created before the try block and kept in a form field, so the finally block
      // can dispose it and clear the field whatever happens inside.
      this.myLoggerSetupForm = new ACR.PRIVONO.Communications.CommunicationDisplay(ref loggerNode, ref connNode);
      try
      {
        string dlgTitle = "";
        string dlgMsg = "";
        // Realtime windows lose their top-most setting while the modal UI is up, and the finally
        // block turns it back on.
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.RealtimeTopMostOff();
        // In clear mode no setup dialog appears: the form supplies the title and text, and the
        // user's OK or Cancel goes to ProcessClearLogger as true or false.
        if (isClearLogger)
        {
          this.myLoggerSetupForm.SetClearLoggerMessage(ref dlgTitle, ref dlgMsg);
          if (ACR.PRIVONO.TRPublic.MBox.Show(this, dlgMsg, dlgTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, false) == DialogResult.OK)
          {
            this.myLoggerSetupForm.ProcessClearLogger(true);
          }
          else
          {
            this.myLoggerSetupForm.ProcessClearLogger(false);
          }
        }
        else
        {
          this.myLoggerSetupForm.ShowDialog(this);
        }
        // Pending window messages are processed after the modal UI closes, before the logger tag
        // is read.
        System.Windows.Forms.Application.DoEvents();
        ACR.PRIVONO.Communications.MainLogger lgNodeTag = (ACR.PRIVONO.Communications.MainLogger)(loggerNode.Tag);

        //Set the logger to turn off realtime if the commsnode does not support this for high speed sampling.
        bool isHighSampleRateEnabled = lgNodeTag.XDriver.IsFastSampleSupported == false && lgNodeTag.XDriver.IsFastSampleMode == true ? true : false;
        // A NoChange capability is settled here. It becomes On unless the driver is in fast-sample
        // mode without fast-sample support, for example IsFastSampleSupported false and
        // IsFastSampleMode true, in which case it becomes Off.
        if (lgNodeTag.XDriver.RealtimeCapabilityStatus == TRDrivers.BaseLoggerRealtimeKey.NoChange)
        {
          if (isHighSampleRateEnabled == false)
            lgNodeTag.XDriver.RealtimeCapabilityStatus = TRDrivers.BaseLoggerRealtimeKey.On;
          else
            lgNodeTag.XDriver.RealtimeCapabilityStatus = TRDrivers.BaseLoggerRealtimeKey.Off;
          loggerNode.Tag = lgNodeTag;
        }
        
        // The caller passes its isStartLogging variable here, so this value is what
        // EditedLoggerSetupHandler compares against the realtime state from before the dialog.
        isRealtimeOn = lgNodeTag.XDriver.RealtimeCapabilityStatus == TRDrivers.BaseLoggerRealtimeKey.On;
        // If an exception is thrown before this point, both ref outputs keep the values the caller
        // passed in.
        isDescriptionChanged = this.myLoggerSetupForm.IsDescriptionChanged;
      }
      catch (Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
      finally
      {
        ((System.IDisposable)myLoggerSetupForm).Dispose();
        this.myLoggerSetupForm = null;
        // Runs even after an exception, so top-most realtime windows are always restored once the
        // dialog is gone.
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.RealtimeTopMostOn();
      }
    }

    #endregion "COMMUNICATIONS DISPLAY METHODS"

    #region "COMMUNICATIONS EVENT HANDLERS" //========================================
    /// <summary>
    /// Finds the logger named in the event args and hands it to LoggerContact together with its
    /// connection node. A null name in the args throws on ToUpper and is reported through the catch
    /// block.
    /// </summary>
    private void OnLoggerContactHandler(ACR.PRIVONO.TRDrivers.LoggerEventArgs e)
    {
      try
      {
        //find the logger
        ACR.PRIVONO.Communications.MainConnection connTag;
        ACR.PRIVONO.Communications.MainLogger loggerTag;
        for (int i = 0; i < this.trNodes.Connections.Node.Nodes.Count; i++)
        {
          connTag = (ACR.PRIVONO.Communications.MainConnection)this.trNodes.Connections.Node.Nodes[i].Tag;
          // Connection names are matched case-insensitively; only the first connection with a
          // matching name is searched.
          if (connTag.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
          {
            //found the connection
            TreeNode connNode = this.trNodes.Connections.Node.Nodes[i];
            for (int j = 0; j < connNode.Nodes.Count; j++)
            {
              loggerTag = (ACR.PRIVONO.Communications.MainLogger)connNode.Nodes[j].Tag;
              if (loggerTag.XDriver.LoggerName.ToUpper() == e.LoggerName.ToUpper())
              {
                //found the logger;
                TreeNode loggerNode = connNode.Nodes[j];
                // LoggerContact takes the connection node by ref and the logger node by value,
                // unlike the other handlers, which pass only the logger node.
                this.LoggerContact(ref connNode, loggerNode);
                break;
              }
            }
            // This break leaves the connection loop even if no logger matched, so a logger with
            // the same name under a later connection of the same name is never reached.
            break;
          }
        }
      }
      catch (System.Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }


    /// <summary>
    /// Same two-level lookup as OnLoggerContactHandler; the matched logger node goes to
    /// LoggerBackup.
    /// </summary>
    private void OnLoggerBackupHandler(ACR.PRIVONO.TRDrivers.LoggerEventArgs e)
    {
      try
      {
        //find the logger
        ACR.PRIVONO.Communications.MainConnection connTag;
        ACR.PRIVONO.Communications.MainLogger loggerTag;
        for (int i = 0; i < this.trNodes.Connections.Node.Nodes.Count; i++)
        {
          connTag = (ACR.PRIVONO.Communications.MainConnection)this.trNodes.Connections.Node.Nodes[i].Tag;
          if (connTag.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
          {
            //found the connection
            TreeNode connNode = this.trNodes.Connections.Node.Nodes[i];
            for (int j = 0; j < connNode.Nodes.Count; j++)
            {
              loggerTag = (ACR.PRIVONO.Communications.MainLogger)connNode.Nodes[j].Tag;
              if (loggerTag.XDriver.LoggerName.ToUpper() == e.LoggerName.ToUpper())
              {
                //found the logger
                TreeNode loggerNode = connNode.Nodes[j];
                // LoggerBackup receives the logger node by ref, and the connection node is not
                // passed.
                this.LoggerBackup(ref loggerNode);
                break;
              }
            }
            break;
          }
        }
      }
      catch (System.Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }


    /// <summary>
    /// Same lookup as the other handlers; the matched logger node goes to LoggerSetup, which opens
    /// setup for it.
    /// </summary>
    private void OnLoggerEditHandler(ACR.PRIVONO.TRDrivers.LoggerEventArgs e)
    {
      try
      {
        //find the logger
        ACR.PRIVONO.Communications.MainConnection connTag;
        ACR.PRIVONO.Communications.MainLogger loggerTag;
        for (int i = 0; i < this.trNodes.Connections.Node.Nodes.Count; i++)
        {
          connTag = (ACR.PRIVONO.Communications.MainConnection)this.trNodes.Connections.Node.Nodes[i].Tag;
          if (connTag.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
          {
            //found the connection
            TreeNode connNode = this.trNodes.Connections.Node.Nodes[i];
            for (int j = 0; j < connNode.Nodes.Count; j++)
            {
              loggerTag = (ACR.PRIVONO.Communications.MainLogger)connNode.Nodes[j].Tag;
              if (loggerTag.XDriver.LoggerName.ToUpper() == e.LoggerName.ToUpper())
              {
                //found the logger
                TreeNode loggerNode = connNode.Nodes[j];
                this.LoggerSetup(ref loggerNode);
                break;
              }
            }
            break;
          }
        }
      }
      catch (System.Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }


    /// <summary>
    /// Same lookup as the other handlers; the matched logger node goes to LoggerClear.
    /// </summary>
    private void OnLoggerClearHandler(ACR.PRIVONO.TRDrivers.LoggerEventArgs e)
    {
      try
      {
        //find the logger
        ACR.PRIVONO.Communications.MainConnection connTag;
        ACR.PRIVONO.Communications.MainLogger loggerTag;
        for (int i = 0; i < this.trNodes.Connections.Node.Nodes.Count; i++)
        {
          connTag = (ACR.PRIVONO.Communications.MainConnection)this.trNodes.Connections.Node.Nodes[i].Tag;
          if (connTag.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
          {
            //found the connection
            TreeNode connNode = this.trNodes.Connections.Node.Nodes[i];
            for (int j = 0; j < connNode.Nodes.Count; j++)
            {
              loggerTag = (ACR.PRIVONO.Communications.MainLogger)connNode.Nodes[j].Tag;
              if (loggerTag.XDriver.LoggerName.ToUpper() == e.LoggerName.ToUpper())
              {
                //found the logger
                TreeNode loggerNode = connNode.Nodes[j];
                this.LoggerClear(ref loggerNode);
                break;
              }
            }
            break;
          }
        }
      }
      catch (System.Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }



    /// <summary>
    /// Same lookup as the other handlers, but the logger's realtime capability is set to Stop
    /// before the logger is closed.
    /// </summary>
    private void OnLoggerCloseHandler(ACR.PRIVONO.TRDrivers.LoggerEventArgs e)
    {
      try
      {
        //find the logger
        ACR.PRIVONO.Communications.MainConnection connTag;
        ACR.PRIVONO.Communications.MainLogger loggerTag;
        for (int i = 0; i < this.trNodes.Connections.Node.Nodes.Count; i++)
        {
          connTag = (ACR.PRIVONO.Communications.MainConnection)this.trNodes.Connections.Node.Nodes[i].Tag;
          if (connTag.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
          {
            //found the connection
            TreeNode connNode = this.trNodes.Connections.Node.Nodes[i];
            for (int j = 0; j < connNode.Nodes.Count; j++)
            {
              loggerTag = (ACR.PRIVONO.Communications.MainLogger)connNode.Nodes[j].Tag;
              if (loggerTag.XDriver.LoggerName.ToUpper() == e.LoggerName.ToUpper())
              {
                //found the logger
                TreeNode loggerNode = connNode.Nodes[j];
                // Stop is stored on the tag and written back to the node before CloseLogger runs,
                // so CloseLogger sees the stopped state.
                loggerTag.XDriver.RealtimeCapabilityStatus = TRDrivers.BaseLoggerRealtimeKey.Stop;
                loggerNode.Tag = loggerTag;
                this.CloseLogger(loggerNode, connNode);
                break;
              }
            }
            break;
          }
        }
      }
      catch (System.Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }

    /// <summary>
    /// Same lookup as the other handlers; the matched logger's realtime view is loaded through
    /// RealtimeLoad with false as its second argument.
    /// </summary>
    private void OnLoggerMaximizeRealtimeHandler(ACR.PRIVONO.TRDrivers.LoggerEventArgs e)
    {
      try
      {
        //find the logger
        ACR.PRIVONO.Communications.MainConnection connTag;
        ACR.PRIVONO.Communications.MainLogger loggerTag;
        for (int i = 0; i < this.trNodes.Connections.Node.Nodes.Count; i++)
        {
          connTag = (ACR.PRIVONO.Communications.MainConnection)this.trNodes.Connections.Node.Nodes[i].Tag;
          if (connTag.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
          {
            //found the connection
            TreeNode connNode = this.trNodes.Connections.Node.Nodes[i];
            for (int j = 0; j < connNode.Nodes.Count; j++)
            {
              loggerTag = (ACR.PRIVONO.Communications.MainLogger)connNode.Nodes[j].Tag;
              if (loggerTag.XDriver.LoggerName.ToUpper() == e.LoggerName.ToUpper())
              {
                //found the logger
                TreeNode loggerNode = connNode.Nodes[j];
                this.RealtimeLoad(ref loggerNode, false);
                break;
              }
            }
            break;
          }
        }
      }
      catch (System.Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }

    /// <summary>
    /// Same lookup as the other handlers; calls RealtimeToggle with true. EditedLoggerSetupHandler
    /// raises this path when setup turns realtime on.
    /// </summary>
    private void OnLoggerStartRealtimeHandler(ACR.PRIVONO.TRDrivers.LoggerEventArgs e)
    {
      try
      {
        //find the logger
        ACR.PRIVONO.Communications.MainConnection connTag;
        ACR.PRIVONO.Communications.MainLogger loggerTag;
        for (int i = 0; i < this.trNodes.Connections.Node.Nodes.Count; i++)
        {
          connTag = (ACR.PRIVONO.Communications.MainConnection)this.trNodes.Connections.Node.Nodes[i].Tag;
          if (connTag.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
          {
            //found the connection
            TreeNode connNode = this.trNodes.Connections.Node.Nodes[i];
            for (int j = 0; j < connNode.Nodes.Count; j++)
            {
              loggerTag = (ACR.PRIVONO.Communications.MainLogger)connNode.Nodes[j].Tag;
              if (loggerTag.XDriver.LoggerName.ToUpper() == e.LoggerName.ToUpper())
              {
                //found the logger
                TreeNode loggerNode = connNode.Nodes[j];
                this.RealtimeToggle(ref loggerNode, true);
                break;
              }
            }
            break;
          }
        }
      }
      catch (System.Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }

    /// <summary>
    /// Same lookup as the other handlers; calls RealtimeToggle with false, the opposite of
    /// OnLoggerStartRealtimeHandler.
    /// </summary>
    private void OnLoggerStopRealtimeHandler(ACR.PRIVONO.TRDrivers.LoggerEventArgs e)
    {
      try
      {
        //find the logger
        ACR.PRIVONO.Communications.MainConnection connTag;
        ACR.PRIVONO.Communications.MainLogger loggerTag;
        for (int i = 0; i < this.trNodes.Connections.Node.Nodes.Count; i++)
        {
          connTag = (ACR.PRIVONO.Communications.MainConnection)this.trNodes.Connections.Node.Nodes[i].Tag;
          if (connTag.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
          {
            //found the connection
            TreeNode connNode = this.trNodes.Connections.Node.Nodes[i];
            for (int j = 0; j < connNode.Nodes.Count; j++)
            {
              loggerTag = (ACR.PRIVONO.Communications.MainLogger)connNode.Nodes[j].Tag;
              if (loggerTag.XDriver.LoggerName.ToUpper() == e.LoggerName.ToUpper())
              {
                //found the logger
                TreeNode loggerNode = connNode.Nodes[j];
                this.RealtimeToggle(ref loggerNode, false);
                break;
              }
            }
            break;
          }
        }
      }
      catch (System.Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }

    /// <summary>
    /// Ignores the event args and forwards the setup dialog's OK action to LoggerSetupOK.
    /// </summary>
    private void OnLoggerSetupOKHandler(ACR.PRIVONO.TRDrivers.LoggerEventArgs e)
    {
      try
      {
        this.LoggerSetupOK();
      }
      catch (System.Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }
    /// <summary>
    /// Ignores the event args and forwards the setup dialog's Apply action to LoggerSetupApply.
    /// </summary>
    private void OnLoggerSetupApplyHandler(ACR.PRIVONO.TRDrivers.LoggerEventArgs e)
    {
      try
      {
        this.LoggerSetupApply();
      }
      catch (System.Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }
    /// <summary>
    /// Ignores the event args and forwards the setup dialog's Cancel action to LoggerSetupCancel.
    /// </summary>
    private void OnLoggerSetupCancelHandler(ACR.PRIVONO.TRDrivers.LoggerEventArgs e)
    {
      try
      {
        this.LoggerSetupCancel();
      }
      catch (System.Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }
    /// <summary>
    /// Ignores the event args and opens the setup wizard through LoggerSetupVChannelWizard.
    /// </summary>
    private void OnLoggerSetupVChannelWizardHandler(ACR.PRIVONO.TRDrivers.LoggerEventArgs e)
    {
      try
      {
        this.LoggerSetupVChannelWizard();
      }
      catch (System.Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }

    /// <summary>
    /// Same lookup as the other handlers; the matched logger node is passed to
    /// CommsSingleton.ShowLoggerHelp.
    /// </summary>
    private void OnLoggerHelpHandler(ACR.PRIVONO.TRDrivers.LoggerEventArgs e)
    {
      try
      {
        //find the logger
        ACR.PRIVONO.Communications.MainConnection connTag;
        ACR.PRIVONO.Communications.MainLogger loggerTag;
        for (int i = 0; i < this.trNodes.Connections.Node.Nodes.Count; i++)
        {
          connTag = (ACR.PRIVONO.Communications.MainConnection)this.trNodes.Connections.Node.Nodes[i].Tag;
          if (connTag.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
          {
            //found the connection
            TreeNode connNode = this.trNodes.Connections.Node.Nodes[i];
            for (int j = 0; j < connNode.Nodes.Count; j++)
            {
              loggerTag = (ACR.PRIVONO.Communications.MainLogger)connNode.Nodes[j].Tag;
              if (loggerTag.XDriver.LoggerName.ToUpper() == e.LoggerName.ToUpper())
              {
                //found the logger
                TreeNode loggerNode = connNode.Nodes[j];
                ACR.PRIVONO.Communications.Communication.CommsSingleton.ShowLoggerHelp(loggerNode);
                break;
              }
            }
            break;
          }
        }
      }
      catch (System.Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }

    /// <summary>
    /// Same lookup as the other handlers; the matched logger node becomes the selected node in
    /// treeLeft.
    /// </summary>
    private void OnLoggerClickHandler(ACR.PRIVONO.TRDrivers.LoggerEventArgs e)
    {
      try
      {
        //find the logger
        ACR.PRIVONO.Communications.MainConnection connTag;
        ACR.PRIVONO.Communications.MainLogger loggerTag;
        for (int i = 0; i < this.trNodes.Connections.Node.Nodes.Count; i++)
        {
          connTag = (ACR.PRIVONO.Communications.MainConnection)this.trNodes.Connections.Node.Nodes[i].Tag;
          if (connTag.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
          {
            //found the connection
            TreeNode connNode = this.trNodes.Connections.Node.Nodes[i];
            for (int j = 0; j < connNode.Nodes.Count; j++)
            {
              loggerTag = (ACR.PRIVONO.Communications.MainLogger)connNode.Nodes[j].Tag;
              if (loggerTag.XDriver.LoggerName.ToUpper() == e.LoggerName.ToUpper())
              {
                //found the logger
                TreeNode loggerNode = connNode.Nodes[j];
                this.treeLeft.SelectedNode = loggerNode;
                break;
              }
            }
            break;
          }
        }
      }
      catch (System.Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }

    /// <summary>
    /// Unlike the lookup handlers, this one uses the sender, which must be a BaseLogger, and
    /// refreshes its icon indices before its image indices; the event args are ignored.
    /// </summary>
    private void OnLoggerIconifyHandler(object sender, ACR.PRIVONO.TRDrivers.LoggerEventArgs e)
    {
      try
      {
        ((ACR.PRIVONO.TRDrivers.BaseLogger)sender).SetIconIndices();
        ((ACR.PRIVONO.TRDrivers.BaseLogger)sender).SetImageIndices();
      }
      catch (System.Exception er)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(er, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.Error, true);
      }
    }
    #endregion "COMMUNICATIONS EVENT HANDLERS"

    #endregion "Communications"
  }
}
