#region Namespaces

#region Using

using System;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Command;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.Calibration;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.LegacyFiles;
using ACR.PRIVONO.XConnections;
using ACR.PRIVONO.XLoggers;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.EquationUtility;

#endregion

#endregion

namespace ACR.PRIVONO.TrendReader
{
    public partial class AppMain : System.Windows.Forms.Form
    {
        private void SetVisibleActionsAndView(ref bool[] actionsVisibles, ref bool[] viewVisibles, int limbIndex)
        {
            try
            {
                const int _1st = 0;
                const int _2nd = 1;
                const int _4th = 3;

                bool[] editVisibles = new bool[5];

                bool[] commPortInfo = new bool[2];
                bool[] commConnInfo = new bool[2];

                bool isLoggerSetup        = false;
                bool isPlaybackGrid      = false;
                bool isPlaybackGraph     = false;
                bool isPlaybackRealtime  = false;
                bool isFromAllCalibration = false;

#if !DUMMY
                switch (limbIndex)
                {
                    #region AllLogger

                    case (int)HierarchySiteLimbIndex.AllLoggers:

                        viewVisibles[(int)ViewKey.Connection]  = true;
                        viewVisibles[(int)ViewKey.Logger]      = true;
                        viewVisibles[(int)ViewKey.Folder]      = true;
                        viewVisibles[(int)ViewKey.View]        = true;

                        actionsVisibles[(int)ActionKey.LoggerSetup] = true;

                        isLoggerSetup = true;

                        break;

                    #endregion

                    #region AllConnection

                    case (int)HierarchyCommsLimbIndex.AllConnections:

                        viewVisibles[(int)ViewKey.Connection]  = true;
                        viewVisibles[(int)ViewKey.Logger]      = true;
                        viewVisibles[(int)ViewKey.Folder]      = true;
                        viewVisibles[(int)ViewKey.View]        = true;


                        actionsVisibles[(int)ActionKey.ComPortSelect] = true;

                        commConnInfo[_2nd] = true;

                        break;

                    #endregion

                    #region Comm Port

                    case (int)HierarchyCommsLimbIndex.CommPort:

                        viewVisibles[(int)ViewKey.Connection]  = true;
                        viewVisibles[(int)ViewKey.Logger]      = true;
                        viewVisibles[(int)ViewKey.Folder]      = true;
                        viewVisibles[(int)ViewKey.View]        = true;


                        actionsVisibles[(int)ActionKey.ConnectionSelect] = true;

                        commPortInfo[_1st] = true;
                        commPortInfo[_2nd] = true;

                        break;

                    #endregion

                    #region Existing Connection

                    case (int)HierarchyCommsLimbIndex.Connection:

                        actionsVisibles[(int)ActionKey.LoggerTypeSelect] = true;
                        actionsVisibles[(int)ActionKey.LoggerIdSelect]   = true;
                        actionsVisibles[(int)ActionKey.Disconnect]       = true;
                        actionsVisibles[(int)ActionKey.LoggerGotoSetup]  = true;
                        actionsVisibles[(int)ActionKey.ComPortInspect]   = true;
                        actionsVisibles[(int)ActionKey.ConnectionDelete] = true;
                        actionsVisibles[(int)ActionKey.ConnectionInfo]   = true;
                        actionsVisibles[(int)ActionKey.AddNewLogger]     = true;

                        commConnInfo[_1st] = true;
                        commConnInfo[_2nd] = true;
                        
                        break;

                    #endregion

                    #region Logger

                    case (int)HierarchyCommsLimbIndex.Logger:


                        actionsVisibles[(int)ActionKey.LoggerBackup]     = true;
                        actionsVisibles[(int)ActionKey.LoggerDownload]   = true;
                        actionsVisibles[(int)ActionKey.LoggerClear]      = true;
                        actionsVisibles[(int)ActionKey.LoggerGotoSetup]  = true;
                        actionsVisibles[(int)ActionKey.LoggerTypeSelect] = true;
                        actionsVisibles[(int)ActionKey.LoggerIdSelect]   = true;
                        actionsVisibles[(int)ActionKey.Disconnect]       = true;
                        actionsVisibles[(int)ActionKey.ConnectionInfo]   = true;

                        commConnInfo[_1st] = true;
                        commConnInfo[_2nd] = true;

                        break;

                    #endregion

                    #region Setup Logger

                    case (int)HierarchyCommsLimbIndex.SetupLogger:

                        actionsVisibles[(int)ActionKey.LoggerRevert]       = true;
                        actionsVisibles[(int)ActionKey.LoggerOK]           = true;
                        actionsVisibles[(int)ActionKey.LoggerApply]        = true;
                        actionsVisibles[(int)ActionKey.LoggerCancel]       = true;
                        actionsVisibles[(int)ActionKey.LoggerBackup]       = true;
                        actionsVisibles[(int)ActionKey.LoggerDownload]     = true;
                        actionsVisibles[(int)ActionKey.LoggerClear]        = true;
                        actionsVisibles[(int)ActionKey.VChannelWizard]     = true;
                        actionsVisibles[(int)ActionKey.LoggerGotoSetup]    = true;
                        actionsVisibles[(int)ActionKey.LoggerTypeSelect]   = true;
                        actionsVisibles[(int)ActionKey.LoggerIdSelect]     = true;
                        actionsVisibles[(int)ActionKey.Disconnect]         = true;
                        actionsVisibles[(int)ActionKey.FormsShowHide]      = true;
                        actionsVisibles[(int)ActionKey.ConnectionInfo]     = true;

                        isLoggerSetup = true;
                        commConnInfo[_1st] = true;
                        commConnInfo[_2nd] = true;

                        break;

                    #endregion

                    #region Setup CG

                    case (int)HierarchyCommsLimbIndex.SetupCG:

                        actionsVisibles[(int)ActionKey.LoggerBackup]     = true;
                        actionsVisibles[(int)ActionKey.LoggerDownload]   = true;
                        actionsVisibles[(int)ActionKey.LoggerClear]      = true;
                        actionsVisibles[(int)ActionKey.LoggerGotoSetup]  = true;
                        actionsVisibles[(int)ActionKey.LoggerTypeSelect] = true;
                        actionsVisibles[(int)ActionKey.LoggerIdSelect]   = true;
                        actionsVisibles[(int)ActionKey.Disconnect]       = true;
                        actionsVisibles[(int)ActionKey.ConnectionInfo]   = true;

                        commConnInfo[_1st] = true;
                        commConnInfo[_2nd] = true;

                        break;

                    #endregion

                    #region Logger View

                    case (int)HierarchyCommsLimbIndex.LoggerView:
                    case (int)LimbIndexKey.DataFileGPW:
                    case (int)LimbIndexKey.DesktopFileDLForTRW:
                    case (int)LimbIndexKey.DesktopFileGPW:

                        viewVisibles[(int)ViewKey.Connection]   = true;
                        viewVisibles[(int)ViewKey.Logger]       = true;
                        viewVisibles[(int)ViewKey.View]         = true;

                        actionsVisibles[(int)ActionKey.GridGenerate]     = true;
                        actionsVisibles[(int)ActionKey.GridGenerateAll]  = true;
                        actionsVisibles[(int)ActionKey.GridOpenLoad]     = true;

                        break;

                    #endregion

                    #region Playback Grid

                    case (int)HierarchyPlaybackLimbIndex.Grid:
                    case (int)HierarchyPlaybackLimbIndex.GridVChannel:

                        viewVisibles[(int)ViewKey.Connection] = true;
                        viewVisibles[(int)ViewKey.Logger]     = true;
                        viewVisibles[(int)ViewKey.Folder]     = true;
                        viewVisibles[(int)ViewKey.Data]       = true;
                        
                        actionsVisibles[(int)ActionKey.GridRemove] = true;


                        isPlaybackGrid = true;

                        break;

                    #endregion

                    #region Playback Graph

                    case (int)HierarchyPlaybackLimbIndex.Graph:

                        viewVisibles[(int)ViewKey.Connection] = true;
                        viewVisibles[(int)ViewKey.Logger]     = true;
                        viewVisibles[(int)ViewKey.Folder]     = true;
                        viewVisibles[(int)ViewKey.Data]       = true;
                        
                        actionsVisibles[(int)ActionKey.GridRemove]  = true;
                        actionsVisibles[(int)ActionKey.GraphOpen]   = true;


                        isPlaybackGraph = true;

                        break;

                    #endregion

                    #region Playback Realtime

                    case (int)HierarchyPlaybackLimbIndex.Realtime:

                        viewVisibles[(int)ViewKey.Connection] = true;
                        viewVisibles[(int)ViewKey.Logger]     = true;
                        viewVisibles[(int)ViewKey.Folder]     = true;
                        viewVisibles[(int)ViewKey.Data]       = true;
                        
                        actionsVisibles[(int)ActionKey.GridRemove] = true;

                        editVisibles[_4th] = true;

                        isPlaybackRealtime = true;

                        break;

                    #endregion

                    #region Existing File

                    case (int)HierarchyPlaybackLimbIndex.File:

                        viewVisibles[(int)ViewKey.Connection] = true;
                        viewVisibles[(int)ViewKey.Logger]     = true;
                        viewVisibles[(int)ViewKey.Folder]     = true;
                        viewVisibles[(int)ViewKey.Data]       = true;

                        actionsVisibles[(int)ActionKey.GridRemove] = true;


                        isPlaybackGrid = true;

                        break;

                    #endregion

                    #region Calibration Grid

                    case (int)HierarchyPlaybackLimbIndex.CalibGrid:

                        viewVisibles[(int)ViewKey.Connection] = true;
                        viewVisibles[(int)ViewKey.Logger]     = true;
                        viewVisibles[(int)ViewKey.Folder]     = true;
                        viewVisibles[(int)ViewKey.Data]       = true;

                        actionsVisibles[(int)ActionKey.GridRemove]  = true;
                        actionsVisibles[(int)ActionKey.CalibDetail] = true;
                        actionsVisibles[(int)ActionKey.CalibCancel] = true;
                        actionsVisibles[(int)ActionKey.CalibSubmit] = true;


                        isPlaybackGrid = true;

                        break;

                    #endregion

                    #region Calibration AllCalib

                    case (int)HierarchyCalibrationLimbIndex.AllCalibData:

                        viewVisibles[(int)ViewKey.Grid]       = true;
                        viewVisibles[(int)ViewKey.Connection] = true;
                        viewVisibles[(int)ViewKey.Logger]     = true;
                        viewVisibles[(int)ViewKey.Folder]     = true;
                        viewVisibles[(int)ViewKey.Data]       = true;

                        actionsVisibles[(int)ActionKey.CalibMethod]     = true;
                        actionsVisibles[(int)ActionKey.CalibManipulate] = true;
                        actionsVisibles[(int)ActionKey.CalibFile]       = true;
                        actionsVisibles[(int)ActionKey.CalibEnter]      = true;

                        isFromAllCalibration = true;

                        break;

                    #endregion

                    #region Calibration Metda

                    case (int)HierarchyCalibrationLimbIndex.MetaData:


                        actionsVisibles[(int)ActionKey.CalibMethod] = true;
                        actionsVisibles[(int)ActionKey.CalibFile]   = true;
                        actionsVisibles[(int)ActionKey.CalibEnter]  = true;

                        break;

                    #endregion

                    #region Client-Managed Calibration

                    case (int)HierarchyCalibrationLimbIndex.ClientManaged:


                        actionsVisibles[(int)ActionKey.CalibMethod]     = true;
                        actionsVisibles[(int)ActionKey.CalibManipulate] = true;
                        actionsVisibles[(int)ActionKey.CalibFile]       = true;
                        actionsVisibles[(int)ActionKey.CalibEnter]      = true;

                        break;

                    #endregion

                    #region Factory Calibration

                    case (int)HierarchyCalibrationLimbIndex.FactoryManaged:


                        actionsVisibles[(int)ActionKey.CalibMethod] = true;
                        actionsVisibles[(int)ActionKey.CalibView]   = true;
                        actionsVisibles[(int)ActionKey.CalibFile]   = true;
                        actionsVisibles[(int)ActionKey.CalibEnter]  = true;

                        break;

                    #endregion

                    #region Calibration Analog

                    case (int)HierarchyCalibrationLimbIndex.AnalogCalibs:


                        actionsVisibles[(int)ActionKey.CalibManipulate] = true;
                        actionsVisibles[(int)ActionKey.CalibFile]       = true;
                        actionsVisibles[(int)ActionKey.CalibSubmit]     = true;
                        actionsVisibles[(int)ActionKey.CalibCancel]     = true;

                        break;

                    #endregion

                    #region Calibration Analogs

                    case (int)HierarchyCalibrationLimbIndex.AnalogCalib:


                        actionsVisibles[(int)ActionKey.CalibManipulate] = true;
                        actionsVisibles[(int)ActionKey.CalibFile]       = true;

                        break;

                    #endregion

                    #region Calibration New (adding)

                    case (int)HierarchyCalibrationLimbIndex.AnalogCalibsNew:


                        actionsVisibles[(int)ActionKey.CalibManipulate] = true;
                        actionsVisibles[(int)ActionKey.CalibFile]       = true;
                        actionsVisibles[(int)ActionKey.CalibSubmit]     = true;
                        actionsVisibles[(int)ActionKey.CalibCancel]     = true;

                        break;

                    #endregion

                    #region Calibration Wizard

                    case (int)HierarchyCalibrationLimbIndex.AnalogCalibWizard:

                        actionsVisibles[(int)ActionKey.CalibManipulate] = true;
                        actionsVisibles[(int)ActionKey.CalibFile]       = true;

                        break;

                    #endregion

                    #region Calibration Selecting for Master 

                    case (int)HierarchyCalibrationLimbIndex.AnalogCalibsMaster:


                        actionsVisibles[(int)ActionKey.CalibManipulate] = true;
                        actionsVisibles[(int)ActionKey.CalibFile]       = true;

                        break;

                    #endregion

                    #region Calibration Single Analog

                    case (int)HierarchyCalibrationLimbIndex.AnalogCalib1Point:
                    case (int)HierarchyCalibrationLimbIndex.AnalogCalib2Point:
                    case (int)HierarchyCalibrationLimbIndex.AnalogCalibMultiPoint:

                        actionsVisibles[(int)ActionKey.CalibManipulate] = true;

                        break;

                    #endregion

                    #region Calibration File

                    case (int)HierarchyCalibrationLimbIndex.CalibrationFile:

                        commConnInfo[_1st] = true;
                        commConnInfo[_2nd] = true;

                        actionsVisibles[(int)ActionKey.CalibHis]    = true;
                        actionsVisibles[(int)ActionKey.CalibRevert] = true;
                        actionsVisibles[(int)ActionKey.CalibSubmit] = true;
                        actionsVisibles[(int)ActionKey.CalibCancel] = true;
                        actionsVisibles[(int)ActionKey.CalibFile]   = true;

                        break;

                        #endregion

                        #region Calibration Client-Managed File

                    case (int)HierarchyCalibrationLimbIndex.CalibrationClient:

                        commConnInfo[_1st] = true;
                        commConnInfo[_2nd] = true;

                        actionsVisibles[(int)ActionKey.CalibHis]    = true;
                        actionsVisibles[(int)ActionKey.CalibRevert] = true;
                        actionsVisibles[(int)ActionKey.CalibSubmit] = true;
                        actionsVisibles[(int)ActionKey.CalibCancel] = true;
                        actionsVisibles[(int)ActionKey.CalibFile]   = true;

                        break;

                    #endregion

                    #region Calibration (Client-Managed) Grid

                    case (int)HierarchyPlaybackLimbIndex.CalibClientGrid:

                        viewVisibles[(int)ViewKey.Grid]       = true;
                        viewVisibles[(int)ViewKey.Connection] = true;
                        viewVisibles[(int)ViewKey.Logger]     = true;
                        viewVisibles[(int)ViewKey.Folder]     = true;
                        viewVisibles[(int)ViewKey.Data]       = true;
                        
                        actionsVisibles[(int)ActionKey.GridRemove]  = true;
                        actionsVisibles[(int)ActionKey.CalibDetail] = true;
                        actionsVisibles[(int)ActionKey.CalibCancel] = true;
                        actionsVisibles[(int)ActionKey.CalibSubmit] = true;

                        break;

                    #endregion

                    #region Calibration History

                    case (int)HierarchyCalibrationLimbIndex.CalibHistory:


                        actionsVisibles[(int)ActionKey.CalibFile] = true;

                        break;

                    #endregion
                }
#endif

                this.EditToggle(editVisibles);

                this.c1CLinkActionsScanPort.Delimiter      = commPortInfo[_1st];
                this.c1TLinkActionsScanPort.Delimiter      = commPortInfo[_2nd];
                this.c1CLinkActionsScanConnections.Delimiter = commConnInfo[_1st];
                this.c1TLinkActionsScanConnections.Delimiter = commConnInfo[_2nd];
                this.c1TLinkActionsLogViewer.Delimiter     = isLoggerSetup;
                this.c1TLinkActionsReloadSites.Delimiter   = isFromAllCalibration;
                this.c1TLinkActionsNewFolder.Delimiter     = isPlaybackGraph;
                this.c1TLinkActionsOpen.Delimiter          = isPlaybackGrid;
                this.c1TLinkActionsImport.Delimiter        = isPlaybackRealtime;
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void KeywordCheck(string keyword, bool isDesktop)
        {
            try
            {
                string[] arr = new string[]{ @"acr"}; 
                int result = -1;

                if (Preferences.GetEngMode())
                {
                    int i;
                    for (i = 0; i < arr.Length; i++ )
                    {
                        if (arr[i].ToUpper() == keyword.ToUpper())
                        {
                            result = i;
                            break;
                        }
                    }
                    switch(result)
                    {
                        case 0:

                            if (isDesktop)
                            {
                                WebEnabled = !WebEnabled;
                                Preferences.PrefsSingleton.PromptMsg(arr[result], WebEnabled.ToString(), 1);
                            }

                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void SetListActions()
        {
            try
            {
                if((treeRight.Nodes != null) && (treeRight.Nodes.Count > 0))
                {
                    this.c1CommandListActionsGraphList.Enabled = true;
                    this.c1CommandListActionsClearList.Enabled = true;
                    if(treeRight.SelectedNode != null)
                    {
                        this.c1CommandListActionsClearFile.Enabled = true;
                    }
                    else
                    {
                        this.c1CommandListActionsClearFile.Enabled = false;
                    }
                }
                else
                {
                    this.c1CommandListActionsGraphList.Enabled = false;
                    this.c1CommandListActionsClearList.Enabled = false;
                    this.c1CommandListActionsClearFile.Enabled = false;
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void LoggerBackup(ref TreeNode loggerNode)
        {
            try
            {
                TreeNode connNode = loggerNode.Parent;

                if((connNode.Tag == null) || (loggerNode.Tag == null))
                {
                    Preferences.PrefsSingleton.PromptMsg(
                        @"null", @"null",
                        string.Format(@"{0}: {1}", 
                            myMessages.Logger.DefaultValue, 
                            loggerNode.Text),
                        string.Format(@"{0}: {1}", 
                            myMessages.Logger.ResourcedValue, 
                            loggerNode.Text),
                        1); 
                }
                else if((connNode.Tag.GetType() != typeof(MainConnection)) ||
                    (loggerNode.Tag.GetType() != typeof(MainLogger)))
                {
                    Preferences.PrefsSingleton.PromptMsg(
                        string.Format(@"{0}, {1}", 
                            connNode.Tag.GetType().ToString(), 
                            loggerNode.Tag.GetType().ToString()),
                        string.Format(@"{0}, {1}", 
                            connNode.Tag.GetType().ToString(), 
                            loggerNode.Tag.GetType().ToString()),
                        string.Format(@"{0}: {1}", 
                            myMessages.Logger.DefaultValue, 
                            loggerNode.Text),
                        string.Format(@"{0}: {1}", 
                            myMessages.Logger.ResourcedValue, 
                            loggerNode.Text),
                        1);
                }
                else
                {
                    SiteRefreshSwitch(ref connNode);

                    MainConnection connObj = (MainConnection)(connNode.Tag);
                    if(connObj.XDriver.XCommsProcessStatus == CommsProcessKey.Idle)
                    {
                        connObj.XDriver.XCommsProcessStatus = CommsProcessKey.Backup;
                        connObj.XDriver.XIsCancelledRetries = false;
                        connObj.XDriver.XIsClosingConnection = false;
                        connObj.XLoggerDriver = null;

                        connNode.Tag = connObj;
                        connNode.ImageIndex = connNode.SelectedImageIndex = connObj.XDriver.GetIconIndex(
                            BaseConnectionIconIndexKey.ConnectionOpenA);
                        PageConnectionsButtonImager(
                            connNode.Text,
                            connObj.XDriver.GetIconIndex(BaseConnectionIconIndexKey.ConnectionOpenB));

                        Preferences.PrefsSingleton.PromptMsg(connObj.XDriver.LocalName, connObj.XDriver.LocalName,
                            string.Format(@"{0}: {1}", myMessages.Logger.DefaultValue, loggerNode.Text),
                            string.Format(@"{0}: {1}", myMessages.Logger.ResourcedValue, loggerNode.Text),
                            0);

                        Communication.CommsSingleton.EditLoggerBackup(ref loggerNode, ref connNode);
                    }
                    else
                    {
                        Preferences.PrefsSingleton.PromptMsg(
                            string.Format(@"{0}: {1}, {2}", 
                                connObj.XDriver.LocalName,
                                myMessages.Busy.ResourcedValue,
                                connObj.XDriver.XCommsProcessStatus.ToString()), 
                            string.Format(@"{0}: {1}, {2}", 
                                connObj.XDriver.LocalName,
                                myMessages.Busy.DefaultValue,
                                connObj.XDriver.XCommsProcessStatus.ToString()), 
                            myMessages.ConnectionBusy.DefaultValue,
                            myMessages.ConnectionBusy.ResourcedValue,
                            0);
                        
                        MBox.Show(
                            this,
                            string.Format(@"{0}: {1}", 
                                connObj.XDriver.LocalName,
                                myMessages.ConnectionBusy.ResourcedValue),
                            string.Format(@"{0}: {1}", 
                                connObj.XDriver.LocalName,
                                myMessages.Busy.ResourcedValue),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation, false);

                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void LoggerSetup(ref TreeNode loggerNode)
        {
            try
            {
                TreeNode connNode = loggerNode.Parent;

                if((connNode.Tag == null) || (loggerNode.Tag == null))
                {
                    Preferences.PrefsSingleton.PromptMsg(
                        @"null", @"null",
                        string.Format(@"{0}: {1}", 
                            myMessages.Logger.DefaultValue, 
                            loggerNode.Text),
                        string.Format(@"{0}: {1}", 
                            myMessages.Logger.ResourcedValue, 
                            loggerNode.Text),
                        1); 
                }
                else if((connNode.Tag.GetType() != typeof(MainConnection)) ||
                    (loggerNode.Tag.GetType() != typeof(MainLogger)))
                {
                    Preferences.PrefsSingleton.PromptMsg(
                        string.Format(@"{0}, {1}", 
                            connNode.Tag.GetType().ToString(), 
                            loggerNode.Tag.GetType().ToString()),
                        string.Format(@"{0}, {1}", 
                            connNode.Tag.GetType().ToString(), 
                            loggerNode.Tag.GetType().ToString()),
                        string.Format(@"{0}: {1}", 
                            myMessages.Logger.DefaultValue, 
                            loggerNode.Text),
                        string.Format(@"{0}: {1}", 
                            myMessages.Logger.ResourcedValue, 
                            loggerNode.Text),
                        1);
                }
                else
                {
                    SiteRefreshSwitch(ref connNode);

                    MainConnection connObj = (MainConnection)(connNode.Tag);
                    if(connObj.XDriver.XCommsProcessStatus == CommsProcessKey.Idle)
                    {
                        connObj.XDriver.XCommsProcessStatus = CommsProcessKey.Edit;
                        connObj.XDriver.XIsCancelledRetries = false;
                        connObj.XDriver.XIsClosingConnection = false;
                        connObj.XLoggerDriver = null;

                        connNode.Tag = connObj;
                        connNode.ImageIndex = connNode.SelectedImageIndex = connObj.XDriver.GetIconIndex(
                            BaseConnectionIconIndexKey.ConnectionOpenA);
                        PageConnectionsButtonImager(
                            connNode.Text,
                            connObj.XDriver.GetIconIndex(BaseConnectionIconIndexKey.ConnectionOpenB));

                        Preferences.PrefsSingleton.PromptMsg(connObj.XDriver.LocalName, connObj.XDriver.LocalName,
                            string.Format(@"{0}: {1}", myMessages.Logger.DefaultValue, loggerNode.Text),
                            string.Format(@"{0}: {1}", myMessages.Logger.ResourcedValue, loggerNode.Text),
                            0);

                        Communication.CommsSingleton.EditLoggerSetup(ref loggerNode, ref connNode, false);
                    }
                    else
                    {
                        Preferences.PrefsSingleton.PromptMsg(
                            string.Format(@"{0}: {1}, {2}", 
                                connObj.XDriver.LocalName,
                                myMessages.Busy.ResourcedValue,
                                connObj.XDriver.XCommsProcessStatus.ToString()), 
                            string.Format(@"{0}: {1}, {2}", 
                                connObj.XDriver.LocalName,
                                myMessages.Busy.DefaultValue,
                                connObj.XDriver.XCommsProcessStatus.ToString()), 
                            myMessages.ConnectionBusy.DefaultValue,
                            myMessages.ConnectionBusy.ResourcedValue,
                            0);
                        
                        MBox.Show(
                            this,
                            string.Format(@"{0}: {1}", 
                                connObj.XDriver.LocalName,
                                myMessages.ConnectionBusy.ResourcedValue),
                            string.Format(@"{0}: {1}", 
                                connObj.XDriver.LocalName,
                                myMessages.Busy.ResourcedValue),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation, false);

                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void LoggerClear(ref TreeNode loggerNode)
        {
            try
            {
                TreeNode connNode = loggerNode.Parent;

                if((connNode.Tag == null) || (loggerNode.Tag == null))
                {
                    Preferences.PrefsSingleton.PromptMsg(
                        @"null", @"null",
                        string.Format(@"{0}: {1}", 
                            myMessages.Logger.DefaultValue, 
                            loggerNode.Text),
                        string.Format(@"{0}: {1}", 
                            myMessages.Logger.ResourcedValue, 
                            loggerNode.Text),
                        1); 
                }
                else if((connNode.Tag.GetType() != typeof(MainConnection)) ||
                    (loggerNode.Tag.GetType() != typeof(MainLogger)))
                {
                    Preferences.PrefsSingleton.PromptMsg(
                        string.Format(@"{0}, {1}", 
                            connNode.Tag.GetType().ToString(), 
                            loggerNode.Tag.GetType().ToString()),
                        string.Format(@"{0}, {1}", 
                            connNode.Tag.GetType().ToString(), 
                            loggerNode.Tag.GetType().ToString()),
                        string.Format(@"{0}: {1}", 
                            myMessages.Logger.DefaultValue, 
                            loggerNode.Text),
                        string.Format(@"{0}: {1}", 
                            myMessages.Logger.ResourcedValue, 
                            loggerNode.Text),
                        1);
                }
                else
                {
                    SiteRefreshSwitch(ref connNode);

                    MainConnection connObj = (MainConnection)(connNode.Tag);
                    if(connObj.XDriver.XCommsProcessStatus == CommsProcessKey.Idle)
                    {
                        connObj.XDriver.XCommsProcessStatus = CommsProcessKey.Edit;
                        connObj.XDriver.XIsCancelledRetries = false;
                        connObj.XDriver.XIsClosingConnection = false;
                        connObj.XLoggerDriver = null;

                        connNode.Tag = connObj;
                        connNode.ImageIndex = connNode.SelectedImageIndex = connObj.XDriver.GetIconIndex(
                            BaseConnectionIconIndexKey.ConnectionOpenA);
                        PageConnectionsButtonImager(
                            connNode.Text,
                            connObj.XDriver.GetIconIndex(BaseConnectionIconIndexKey.ConnectionOpenB));

                        Preferences.PrefsSingleton.PromptMsg(connObj.XDriver.LocalName, connObj.XDriver.LocalName,
                            string.Format(@"{0}: {1}", myMessages.Logger.DefaultValue, loggerNode.Text),
                            string.Format(@"{0}: {1}", myMessages.Logger.ResourcedValue, loggerNode.Text),
                            0);

                        Communication.CommsSingleton.EditLoggerSetup(ref loggerNode, ref connNode, true);
                    }
                    else
                    {
                        Preferences.PrefsSingleton.PromptMsg(
                            string.Format(@"{0}: {1}, {2}", 
                                connObj.XDriver.LocalName,
                                myMessages.Busy.ResourcedValue,
                                connObj.XDriver.XCommsProcessStatus.ToString()), 
                            string.Format(@"{0}: {1}, {2}", 
                                connObj.XDriver.LocalName,
                                myMessages.Busy.DefaultValue,
                                connObj.XDriver.XCommsProcessStatus.ToString()), 
                            myMessages.ConnectionBusy.DefaultValue,
                            myMessages.ConnectionBusy.ResourcedValue,
                            0);
                        
                        MBox.Show(
                            this,
                            string.Format(@"{0}: {1}", 
                                connObj.XDriver.LocalName,
                                myMessages.ConnectionBusy.ResourcedValue),
                            string.Format(@"{0}: {1}", 
                                connObj.XDriver.LocalName,
                                myMessages.Busy.ResourcedValue),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation, false);

                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void LoggerSetupOK()
        {
            try
            {
                myLoggerSetupForm.OnSetupOK();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void LoggerSetupApply()
        {
            try
            {
                myLoggerSetupForm.OnSetupApply();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void LoggerSetupCancel()
        {
            try
            {
                myLoggerSetupForm.OnSetupCancel();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void LoggerSetupVChannelWizard()
        {
            try
            {
                myLoggerSetupForm.OnSetupVChannelWizard();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void LoggerGetChannelStatus(LoggerEventArgs e)
        {
            try
            {
                myLoggerSetupForm.OnGetChannelStatus(e);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void PrepTimers()
        {
            try
            {
                // One tick a second: realtime every 2 ticks, loggers every 60, connections every
                // 300; the count wraps at 300, a multiple of each.
                MainTimerPeriod = 1000;
                MainIntervalRealtimes = 2;
                MainIntervalLoggers = 60;
                MainIntervalConnections = 300;
                MainTimerMaximum = 300;
                myCallBack = new TimerCallback(OnMainTimerTick);
                myScanTimer = new System.Threading.Timer(myCallBack, null, 0, MainTimerPeriod);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void OnMainTimerTick(object state)
        {
            Int32 intervalToScan = 0;
            try
            {
                if(FirstScanState == FirstScanKey.CompletedAndChecked)
                {
                    if(MainTimerCount >= MainTimerMaximum)
                        MainTimerCount = 0;
                    MainTimerCount += 1;

                    intervalToScan = MainTimerCount;

                    if (!(GetIsMainInterval(intervalToScan, MainIntervalRealtimes)) && 
                        !(GetIsMainInterval(intervalToScan, MainIntervalLoggers)) && 
                        !(GetIsMainInterval(intervalToScan, MainIntervalConnections)))
                        intervalToScan = 0;
                }
                else
                {
                    if(FirstScanState == FirstScanKey.Completed)
                    {
                        CheckNewDrivers();
                        
                        MainTimerCount = MainIntervalLoggers;
                        intervalToScan = MainIntervalLoggers;
                        FirstScanState = FirstScanKey.CompletedAndChecked;
                    }
                }

                if(intervalToScan > 0)
                    ScanForConnections(false, intervalToScan);
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void PrepNewDrivers()
        {
            SiteDriverSelector siteForm = new SiteDriverSelector();

            try
            {
                Preferences.PrefsSingleton.RealtimeTopMostOff();
                siteForm.ShowDialog(this);
                
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            finally
            {
                siteForm.Dispose();
                Preferences.PrefsSingleton.RealtimeTopMostOn();
            }
        }

        private bool GetIsMainInterval(int timedInterval, int intervalCheck)
        {
            bool result = false;
            try
            {
                if((timedInterval > 0) &&
                    (timedInterval >= intervalCheck))
                {
                    int remainder;
                    int quotient = Math.DivRem(timedInterval, intervalCheck, out remainder);

                    if(remainder == 0)
                        result = true;
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
            return result;
        }

        private void PrepScanning()
        {
            try
            {
                Preferences.PrefsSingleton.AutoScanConnections = false;
                if(AppMain.IsExistings[5])
                {
                    SetConnectionsNode();
                    ScanForConnections(true, 0);
                }
                else
                {
                    SetCursors(false);
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }

        private void SetConnectionsNode()
        {
            try
            {
                Communication.CommsSingleton.ConnectionsNode = this.trNodes.Connections.Node;
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
    }
}
