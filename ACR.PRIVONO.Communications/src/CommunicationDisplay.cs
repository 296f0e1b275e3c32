/*
 * Hosts a logger driver's own setup control in a dialog, and from there applies the logger setup,
 * cancels it or rolls it back. The dialog reads a MainLogger and a MainConnection out of two tree
 * node tags and writes them back after changing their states. On load it snapshots the driver's
 * realtime frame logger. The OK, Apply, Cancel and clear-logger entry points all lead into
 * ProcessSettings, which uses myUserResponse to choose between applying through the driver,
 * reporting a cancel and restoring the snapshot. Around each setup or channel-status exchange, the
 * connection is switched to communication mode and realtime capability is suspended, and both are
 * put back afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.Sites;

namespace ACR.PRIVONO.Communications
{
    public partial class CommunicationDisplay : Form
    {
        /// <summary>
        /// Holds three strings for each message this dialog shows: the resource key, the invariant
        /// default text and the localized text. The two texts feed the two message arguments of
        /// PromptMsg.
        /// </summary>
        private struct ResourcedMessagesInfo
        {
            public ResourcedInfo Cancelled;
            public ResourcedInfo LoggerSettings;
            public ResourcedInfo Settings;
            public ResourcedInfo SettingsApplied;
            public ResourcedInfo SettingsNotApplied;
            public ResourcedInfo SetupWarning;

            public ResourcedMessagesInfo(bool setDefaults)
            {
                // Assigning a fresh value first clears every field, so each ResourcedInfo starts
                // empty before its three strings are filled in.
                this = new ResourcedMessagesInfo();
                Cancelled.NameValue = "Cancelled";
                Cancelled.DefaultValue = "Cancelled";
                Cancelled.ResourcedValue = Cancelled.DefaultValue;
                LoggerSettings.NameValue = "msgLoggerSettings";
                LoggerSettings.DefaultValue = "Logger Settings";
                LoggerSettings.ResourcedValue = LoggerSettings.DefaultValue;
                Settings.NameValue = "Settings";
                Settings.DefaultValue = "Settings";
                Settings.ResourcedValue = Settings.DefaultValue;
                SettingsApplied.NameValue = "msgSettingsApplied";
                SettingsApplied.DefaultValue = "Settings Applied";
                SettingsApplied.ResourcedValue = SettingsApplied.DefaultValue;
                SettingsNotApplied.NameValue = "msgSettingsNotApplied";
                SettingsNotApplied.DefaultValue = "Settings were not applied";
                SettingsNotApplied.ResourcedValue = SettingsNotApplied.DefaultValue;

                SetupWarning.NameValue = "msgSetupWarning";
                SetupWarning.DefaultValue = "All data on the logger will be cleared!";
                SetupWarning.ResourcedValue = SetupWarning.DefaultValue;
            }
        }

        #region Public Fields

        /// <summary>
        /// Taken from myLoggerNode.Tag when the dialog is made, whenever a snapshot is taken and
        /// again on load.
        /// </summary>
        public MainLogger LoggerM;

        #endregion Public Fields

        #region Private Fields

        /// <summary>
        /// Clone of the driver's RealtimeFrameLogger, taken by PrepForEdit(true). It is put back
        /// into the driver when the dialog closes with myUserResponse set to Abort.
        /// </summary>
        private CLogger myCLoggerCopy;
        /// <summary>
        /// Connection node. Its Text names the port in every message, and its Tag holds the
        /// MainConnection whose comms status is switched around each exchange.
        /// </summary>
        private TreeNode myConnNode;
        /// <summary>
        /// Setup area the driver reported before its control was shown; the control is asked to
        /// fill this rectangle.
        /// </summary>
        private Rectangle myLoggerBound;
        /// <summary>
        /// Logger node. Its Text labels messages, and its Tag holds the MainLogger, which is
        /// written back after realtime status changes.
        /// </summary>
        private TreeNode myLoggerNode;
        private ResourcedMessagesInfo myMessages;
        /// <summary>
        /// Steers ProcessSettings. It is Cancel after each snapshot, OK from OkChanges, Retry from
        /// Apply or a failed setup, and Abort when the user discards edits while closing.
        /// </summary>
        private DialogResult myUserResponse;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureTop;
        private System.Windows.Forms.Panel panelCenter;
        private System.Windows.Forms.HelpProvider helpPro;
        private System.Windows.Forms.ToolTip toolTip1;

        #endregion Private Fields

        /// <summary>
        /// Edits the setup of the logger in loggerNode, reached through the connection in connNode.
        /// </summary>
        public CommunicationDisplay(ref TreeNode loggerNode, ref TreeNode connNode)
        {
            // InitializeComponent must run first: LoadResources then replaces its fixed title, and
            // ConfigureHelp sets the help file on the provider it creates.
            InitializeComponent();
            myLoggerNode = loggerNode;
            myConnNode = connNode;
            // Taken here so LoggerM is usable before Load; Load and PrepForEdit take it again from
            // the node.
            LoggerM = (MainLogger)loggerNode.Tag;
            myMessages = new ResourcedMessagesInfo(true);
            LoadResources();
            // Replaces both the localized and the default text of each message; see
            // GetResettingResource.
            LoadResourcesStructs();
            ConfigureHelp("TRS2.chm");
        }

        /// <summary>
        /// Puts the driver's setup control into the center panel, then sizes the form around the
        /// setup size the control has given the driver.
        /// </summary>
        private void DrawLoggerSetupGUI()
        {
            myLoggerBound = LoggerM.XDriver.SetupGUICoordinate;
            LoggerM.XDriver.ShowSetupGUI(panelCenter, myLoggerBound);
            Resizer(LoggerM.XDriver.SetupGUICoordinate.Size);
        }

        #region Protected Destructors

        /// <summary>
        /// Disposes the designer container, which owns the tooltip, then lets the base form release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion Protected Destructors

        /// <summary>
        /// Builds the banner image, the fill panel and the help provider. The 692x362 client size
        /// is overwritten on load by Resizer, and the title is overwritten by LoadResources in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CommunicationDisplay));
            this.pictureTop = new System.Windows.Forms.PictureBox();
            this.panelCenter = new System.Windows.Forms.Panel();
            this.helpPro = new System.Windows.Forms.HelpProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // pictureTop
            // 
            this.pictureTop.BackColor = System.Drawing.Color.White;
            this.pictureTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureTop.Image")));
            this.pictureTop.Location = new System.Drawing.Point(0, 0);
            this.pictureTop.Name = "pictureTop";
            this.pictureTop.Size = new System.Drawing.Size(692, 15);
            this.pictureTop.TabIndex = 1;
            this.pictureTop.TabStop = false;
            // 
            // panelCenter
            // 
            this.panelCenter.BackColor = System.Drawing.SystemColors.Control;
            this.panelCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCenter.Location = new System.Drawing.Point(0, 15);
            this.panelCenter.Name = "panelCenter";
            this.panelCenter.Size = new System.Drawing.Size(692, 347);
            this.panelCenter.TabIndex = 2;
            // 
            // CommunicationDisplay
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(692, 362);
            this.Controls.Add(this.panelCenter);
            this.Controls.Add(this.pictureTop);
            this.helpPro.SetHelpKeyword(this, "introductiontouserinterface.htm");
            this.helpPro.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "CommunicationDisplay";
            this.helpPro.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Communication Settings";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.CommunicationDisplay_Closing);
            this.Load += new System.EventHandler(this.CommunicationDisplay_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Starts the editing session in a fixed order. First comes the snapshot with a cleared
        /// dirty flag. Then the driver's control is drawn while panel layout is suspended. Last, a
        /// logger display is created if the driver has none.
        /// </summary>
        private void CommunicationDisplay_Load(object sender, EventArgs e)
        {
            try
            {
                PrepForEdit(true);
                // Layout is resumed in finally, so a draw that throws still leaves the panel laid
                // out again.
                panelCenter.SuspendLayout();
                DrawLoggerSetupGUI();
                LoggerM = (MainLogger)myLoggerNode.Tag;
                // A missing display is created once, named after the logger and docked to the top
                // without scrolling.
                if (LoggerM.XDriver.LoggerDisplay == null)
                {
                    LoggerM.XDriver.SetNewLoggerDisplay(true);
                    LoggerM.XDriver.LoggerDisplay.Name = LoggerM.XDriver.LoggerName;
                    LoggerM.XDriver.LoggerDisplay.AutoScroll = false;
                    LoggerM.XDriver.LoggerDisplay.Dock = DockStyle.Top;
                    LoggerM.XDriver.LoggerDisplay.Visible = true;
                }
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
            finally
            {
                panelCenter.ResumeLayout();
            }
        }

        /// <summary>
        /// Runs on every close, including those from OnSetupOK and OnSetupCancel. Unapplied edits
        /// prompt Yes/No/Cancel. Cancel keeps the form open, Yes applies through OkChanges, and No
        /// sets Abort so that ProcessSettings restores the snapshot.
        /// </summary>
        private void CommunicationDisplay_Closing(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (LoggerM.XDriver.IsDirty)
                {
                    DialogResult resultSave = MBox.Show(this, Preferences.GetUnappliedRequest(), Preferences.AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, false);
                    Application.DoEvents();
                    if (resultSave == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                    else if (resultSave == DialogResult.Yes)
                    {
                        OkChanges();
                    }
                    else
                    {
                        myUserResponse = DialogResult.Abort;
                        ProcessSettings(true, false, true);
                    }
                }
                else
                {
                    // With nothing unapplied, the closing path only reports. Cancel adds the
                    // cancelled note, while OK or Retry leaves the plain header, e.g.
                    // "Settings(Logger1)".
                    ProcessSettings(true, false, true);
                }
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
        }

        /// <summary>
        /// With true, it takes LoggerM again from the node, clones its frame logger as the restore
        /// point and resets myUserResponse to Cancel. With false, it only clears IsDirty, which is
        /// what OnSetupOK needs after a successful apply.
        /// </summary>
        private void PrepForEdit(bool isResetDialogResult)
        {
            try
            {
                if (isResetDialogResult)
                {
                    LoggerM = (MainLogger)myLoggerNode.Tag;
                    myCLoggerCopy = (CLogger)LoggerM.XDriver.RealtimeFrameLogger.Clone();
                    myUserResponse = DialogResult.Cancel;
                }
                // With the flag cleared, the Closing handler will not prompt until the driver
                // marks new edits.
                LoggerM.XDriver.IsDirty = false;
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
        }

        /// <summary>
        /// Gives a caller the header and warning text in the current culture, so it can confirm a
        /// clear itself and then call ProcessClearLogger(true).
        /// </summary>
        public void SetClearLoggerMessage(ref string msgHeader, ref string msg)
        {
            try
            {
                msgHeader = myMessages.LoggerSettings.ResourcedValue;
                msg = myMessages.SetupWarning.ResourcedValue;
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
        }

        /// <summary>
        /// With approval, it applies the setup without the warning prompt. The second call follows
        /// the closing path with no message: it restores the snapshot only if myUserResponse is
        /// Abort. Its finally block always returns the connection to monitoring and may re-enable
        /// realtime.
        /// </summary>
        public void ProcessClearLogger(bool isPreApproved)
        {
            try
            {
                if (isPreApproved)
                {
                    ProcessSettings(false, true, true);
                }
                ProcessSettings(true, false, false);
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
        }

        /// <summary>
        /// Central step behind every button. isClosing picks the closing branches, isPreApproved
        /// skips the warning, and isShowMessage sends the result to PromptMsg. When not closing,
        /// the user must accept the clear warning, or else the response becomes Cancel. When
        /// closing, Abort restores the snapshot and Cancel only notes the cancel.
        /// </summary>
        private void ProcessSettings(bool isClosing, bool isPreApproved, bool isShowMessage)
        {
            try
            {
                string commPortName = myConnNode.Text;
                // Two texts are built side by side, the invariant default and the localized one,
                // e.g. "Settings(Logger1)", with ": Cancelled" added when cancelled.
                string msg = myMessages.Settings.DefaultValue + "(" + myLoggerNode.Text + ")";
                string msgResourced = myMessages.Settings.ResourcedValue + "(" + myLoggerNode.Text + ")";

                if (!isClosing && !isPreApproved)
                {
                    if (MBox.Show(this, myMessages.SetupWarning.ResourcedValue, myMessages.LoggerSettings.ResourcedValue, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, false) == DialogResult.OK)
                    {
                        isPreApproved = true;
                    }
                }

                if (!isClosing && (isPreApproved == true))
                {
                    Application.DoEvents();
                    Cursor.Current = Cursors.WaitCursor;
                    ProcessSetup(ref msg, ref msgResourced);
                }
                else if (!isClosing)
                {
                    myUserResponse = DialogResult.Cancel;
                }
                else if (myUserResponse == DialogResult.Abort)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    msg = msg + ": " + myMessages.Cancelled.DefaultValue;
                    msgResourced = msgResourced + ": " + myMessages.Cancelled.ResourcedValue;
                    // The snapshot goes back into the driver before its equations are initialised
                    // for all frame keys and its setup is cancelled.
                    LoggerM.XDriver.RealtimeFrameLogger = myCLoggerCopy;
                    LoggerM.XDriver.InitializeEquations(BaseLoggerFileFrameKey.All, true);
                    LoggerM.XDriver.CancelSetup();
                }
                else if (myUserResponse == DialogResult.Cancel)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    msg = msg + ": " + myMessages.Cancelled.DefaultValue;
                    msgResourced = msgResourced + ": " + myMessages.Cancelled.ResourcedValue;
                }

                if (isShowMessage)
                {
                    Preferences.PrefsSingleton.PromptMsg(commPortName, commPortName, msg, msgResourced, OutputKey.General);
                }

                // Retry here comes from Apply or from a failed setup. The fresh snapshot makes a
                // later Abort return to this point and resets the response to Cancel.
                if (!isClosing && (myUserResponse == DialogResult.Retry))
                {
                    PrepForEdit(true);
                }
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                // Runs whatever happened above: the cursor is reset, the connection goes back to
                // Monitor and the tag is written back.
                MainConnection cM = (MainConnection)myConnNode.Tag;
                // True when the logger is in fast sample mode that the driver reports as
                // unsupported; realtime then stays suspended.
                bool isFastSample = (!LoggerM.XDriver.IsFastSampleSupported && LoggerM.XDriver.IsFastSampleMode);
                cM.XDriver.XCommsProcessStatus = CommsProcessKey.Monitor;
                myConnNode.Tag = cM;
                // Only a suspended realtime status is turned back on, so a status that was never
                // enabled stays as it was.
                if ((LoggerM.XDriver.RealtimeCapabilityStatus == BaseLoggerRealtimeKey.Suspended) && (isFastSample == false))
                {
                    LoggerM.XDriver.RealtimeCapabilityStatus = BaseLoggerRealtimeKey.Enabled;
                    myLoggerNode.Tag = LoggerM;
                }
            }
        }

        /// <summary>
        /// Set by ProcessSetup when the description saved for the logger differs from its local
        /// name. Nothing in this class sets it back to false; callers can clear it through the
        /// setter.
        /// </summary>
        private bool isDescriptionChanged = false;

        public bool IsDescriptionChanged
        {
            get { return isDescriptionChanged; }
            set { isDescriptionChanged = value; }
        }


        /// <summary>
        /// Switches the connection to communication mode, waits for realtime and status polling to
        /// stop, suspends realtime, then runs SetupLogger. On failure it tries once more. A second
        /// failure sets myUserResponse to Retry, so ProcessSettings takes a new snapshot. The
        /// outcome is appended to msg and msgResourced.
        /// </summary>
        private void ProcessSetup(ref string msg, ref string msgResourced)
        {
            try
            {
                MainConnection cM = (MainConnection)myConnNode.Tag;
                cM.XDriver.XCommsProcessStatus = CommsProcessKey.Communication;
                myConnNode.Tag = cM;
                // Waits at most CommsWaitCount times CommsWaitInterval; with a count of 10 and an
                // interval of 100 ms, that is about one second. If the connection is still busy
                // after the last try, setup runs anyway.
                for (int counterSetup = 0; counterSetup < Communication.CommsSingleton.CommsWaitCount; counterSetup++)
                {
                    cM = (MainConnection)myConnNode.Tag;
                    if (!cM.XDriver.XIsRealtiming && !cM.XDriver.XIsStatusUpdating)
                    {
                        break;
                    }
                    Thread.Sleep(Communication.CommsSingleton.CommsWaitInterval);
                }
                cM = (MainConnection)myConnNode.Tag;
                // Only an enabled status is suspended; the finally in ProcessSettings turns a
                // suspended one back on.
                if (LoggerM.XDriver.RealtimeCapabilityStatus == BaseLoggerRealtimeKey.Enabled)
                {
                    LoggerM.XDriver.RealtimeCapabilityStatus = BaseLoggerRealtimeKey.Suspended;
                    myLoggerNode.Tag = LoggerM;
                }
                bool isApplied = LoggerM.XDriver.SetupLogger();
                // Pending window messages are handled between the first attempt and the retry.
                Application.DoEvents();
                if (!isApplied && LoggerM != null && LoggerM.XDriver != null)
                {
                    isApplied = LoggerM.XDriver.SetupLogger();
                }
                if (isApplied)
                {
                    msg = msg + ": " + myMessages.SettingsApplied.DefaultValue;
                    msgResourced = msgResourced + ": " + myMessages.SettingsApplied.ResourcedValue;
                    string oldSerial = "";
                    string oldDesc = "";
                    string oldName = LoggerM.XDriver.LoggerName;
                    string oldLocalName = LoggerM.XDriver.LocalName;
                    // oldName was just read from LoggerName, so this holds whenever the name is
                    // not empty.
                    if ((oldName.Length > 0) && (oldName.ToUpper() == LoggerM.XDriver.LoggerName.ToUpper()))
                    {
                        oldSerial = LoggerM.XDriver.SerialNumber;
                        oldDesc = LoggerM.XDriver.LoggerDescription;
                        // The combined text is serial plus description, e.g. "123" and "Tank" give
                        // "123 Tank". It goes to SaveLoggerInfo by ref and can come back changed.
                        oldDesc = oldSerial + " " + oldDesc;
                        bool isNewLogger = false;
                        bool isNewSerial = false;
                        bool isNewCal = false;
                        //now conforming to use site saveloggerinfo
                        ACR.PRIVONO.Sites.Site.SiteSingleton.SaveLoggerInfo(ref isNewLogger, ref isNewSerial, ref isNewCal,
                                                         ref oldDesc, LoggerM.XDriver.LoggerName,
                                                         LoggerM.XDriver.GetType().Name);
                        // Compares the local name read before the save with the text as it stands
                        // after SaveLoggerInfo.
                        if (oldLocalName != oldDesc)
                        {
                            IsDescriptionChanged = true;
                        }
                    }
                }
                else
                {

                    msg = msg + ": " + myMessages.SettingsNotApplied.DefaultValue;
                    msgResourced = msgResourced + ": " + myMessages.SettingsNotApplied.ResourcedValue;
                    myUserResponse = DialogResult.Retry;
                }
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
        }

        /// <summary>
        /// Same wait-and-suspend sequence as ProcessSetup, but it asks the driver for channel
        /// status. It always reports, and its result text is fixed English in both strings rather
        /// than resourced. OnGetChannelStatus restores the connection and realtime state.
        /// </summary>
        private void ProcessGetChannelStatus(LoggerEventArgs e)
        {
            try
            {
                string commPortName = myConnNode.Text;
                string msg = myMessages.Settings.DefaultValue + "(" + myLoggerNode.Text + ")";
                string msgResourced = myMessages.Settings.ResourcedValue + "(" + myLoggerNode.Text + ")";
                MainConnection cM = (MainConnection)myConnNode.Tag;
                cM.XDriver.XCommsProcessStatus = CommsProcessKey.Communication;
                myConnNode.Tag = cM;
                for (int counterSetup = 0; counterSetup < Communication.CommsSingleton.CommsWaitCount; counterSetup++)
                {
                    cM = (MainConnection)myConnNode.Tag;
                    if (!cM.XDriver.XIsRealtiming && !cM.XDriver.XIsStatusUpdating)
                    {
                        break;
                    }
                    Thread.Sleep(Communication.CommsSingleton.CommsWaitInterval);
                }
                cM = (MainConnection)myConnNode.Tag;
                if (LoggerM.XDriver.RealtimeCapabilityStatus == BaseLoggerRealtimeKey.Enabled)
                {
                    LoggerM.XDriver.RealtimeCapabilityStatus = BaseLoggerRealtimeKey.Suspended;
                    myLoggerNode.Tag = LoggerM;
                }
                bool isApplied = LoggerM.XDriver.GetChannelStatus(e);
                if (isApplied)
                {
                    msg = msg + ": new calibration values retrieved";
                    msgResourced = msgResourced + ": new calibration values retrieved";
                }
                else
                {
                    msg = msg + ": new calibration values were not retrieved";
                    msgResourced = msgResourced + ": new calibration values were not retrieved";
                }
                Preferences.PrefsSingleton.PromptMsg(commPortName, commPortName, msg, msgResourced, OutputKey.General);
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
        }

        /// <summary>
        /// Shows the virtual channel wizard modally over this form, passing the form itself in. The
        /// wizard is disposed in finally even if ShowDialog throws.
        /// </summary>
        public void OnSetupVChannelWizard()
        {
            VChannelWizardForm wizard = new VChannelWizardForm(this);

            try
            {
                wizard.ShowDialog(this);
                Application.DoEvents();
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
            finally
            {
                wizard.Dispose();
                wizard = null;
            }

        }

        public void OnSetupOK()
        {
            try
            {
                // Close raises Closing. The flag is cleared after a successful apply, so the
                // handler only asks again when changes remain unapplied.
                OkChanges();
                // OK survives only a successful apply. A declined warning leaves Cancel with
                // IsDirty still set, so Closing asks again. A failed setup ends as Cancel after
                // the fresh snapshot, which has already cleared IsDirty.
                if (myUserResponse == DialogResult.OK)
                {
                    PrepForEdit(false);
                }
                this.Close();
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
        }

        /// <summary>
        /// Applies without closing. Retry is set first so that getting past the warning always ends
        /// with a new snapshot. Declining the warning turns it into Cancel and keeps the old
        /// snapshot.
        /// </summary>
        public void OnSetupApply()
        {
            try
            {
                myUserResponse = DialogResult.Retry;
                ProcessSettings(false, false, true);
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
        }

        /// <summary>
        /// Cancel alone does not restore the snapshot: the Closing handler restores only when
        /// unapplied edits exist and the user answers No.
        /// </summary>
        public void OnSetupCancel()
        {
            try
            {
                myUserResponse = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
        }

        public void OnSetupHelp()
        {
            try
            {
                LoggerM.XDriver.ShowHelp();
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
        }

        /// <summary>
        /// Applies with the warning prompt. ProcessSettings turns OK into Cancel if the warning is
        /// declined, or into Retry and then Cancel if setup fails.
        /// </summary>
        private void OkChanges()
        {
            try
            {
                myUserResponse = DialogResult.OK;
                ProcessSettings(false, false, true);
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
        }

        /// <summary>
        /// Pumps messages and shows the wait cursor before the channel status exchange.
        /// </summary>
        public void OnGetChannelStatus(LoggerEventArgs e)
        {
            try
            {
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
                ProcessGetChannelStatus(e);
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                MainConnection cM = (MainConnection)myConnNode.Tag;
                cM.XDriver.XCommsProcessStatus = CommsProcessKey.Monitor;
                myConnNode.Tag = cM;

                // Unlike ProcessSettings, realtime is re-enabled here without checking fast sample
                // mode.
                if (LoggerM.XDriver.RealtimeCapabilityStatus == BaseLoggerRealtimeKey.Suspended)
                {
                    LoggerM.XDriver.RealtimeCapabilityStatus = BaseLoggerRealtimeKey.Enabled;
                    myLoggerNode.Tag = LoggerM;
                }
            }
        }

        /// <summary>
        /// Fits the form to the driver's control. Height is banner + control + 20, with a floor of
        /// banner + 20; width is control + 10, with a floor of 400. A 600x300 control under a
        /// 15-pixel banner gives 610x335, and a 300x0 control gives 400x35.
        /// </summary>
        public void Resizer(Size ucSize)
        {
            try
            {
                int heightExtender = 20;
                int widthExtender = 10;
                int minHeight = this.pictureTop.Height + heightExtender;
                int minWidth = 400;
                this.Height = this.pictureTop.Height + ucSize.Height + heightExtender;
                if (minHeight > this.Height)
                {
                    this.Height = minHeight;
                }
                this.Width = ucSize.Width + widthExtender;
                if (minWidth > this.Width)
                {
                    this.Width = minWidth;
                }
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
        }

        private void LoadResources()
        {
            try
            {
                this.Text = GetResource("EditLoggerSetup", "Edit Logger Setup");
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
        }

        private void LoadResourcesStructs()
        {
            try
            {
                //Messages
                myMessages.Cancelled.ResourcedValue = GetResettingResource(myMessages.Cancelled.NameValue, ref myMessages.Cancelled.DefaultValue);
                myMessages.LoggerSettings.ResourcedValue = GetResettingResource(myMessages.LoggerSettings.NameValue, ref myMessages.LoggerSettings.DefaultValue);
                myMessages.Settings.ResourcedValue = GetResettingResource(myMessages.Settings.NameValue, ref myMessages.Settings.DefaultValue);
                myMessages.SettingsApplied.ResourcedValue = GetResettingResource(myMessages.SettingsApplied.NameValue, ref myMessages.SettingsApplied.DefaultValue);
                myMessages.SettingsNotApplied.ResourcedValue = GetResettingResource(myMessages.SettingsNotApplied.NameValue, ref myMessages.SettingsNotApplied.DefaultValue);

                myMessages.SetupWarning.ResourcedValue = GetResettingResource(myMessages.SetupWarning.NameValue, ref myMessages.SetupWarning.DefaultValue);
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
        }

        /// <summary>
        /// Looks up the key in Communication.RM for culture Communication.CI. A null or empty
        /// result, or an exception, leaves the given default.
        /// </summary>
        private string GetResource(string resourceName, string resourceDefault)
        {
            string resourcedString = resourceDefault;
            try
            {
                string tempString = "";
                tempString = Communication.RM.GetString(resourceName, Communication.CI);
                if ((tempString != null) && (tempString.Length > 0))
                {
                    resourcedString = tempString;
                }
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
            return resourcedString;
        }

        /// <summary>
        /// Same lookup against the invariant culture, giving the text used in the unlocalized msg
        /// strings.
        /// </summary>
        private string GetDefaultResource(string resourceName, string resourceDefault)
        {
            string resourcedString = resourceDefault;
            try
            {
                string tempString = "";
                tempString = Communication.RM.GetString(resourceName, CultureInfo.InvariantCulture);
                if ((tempString != null) && (tempString.Length > 0))
                {
                    resourcedString = tempString;
                }
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
            return resourcedString;
        }

        /// <summary>
        /// Returns the localized text. Through the ref argument, it also replaces the stored
        /// default with the invariant-culture resource when one exists, so DefaultValue follows the
        /// resource file rather than the fixed English.
        /// </summary>
        private string GetResettingResource(string resourceName, ref string resourceDefault)
        {
            string resourcedString = resourceDefault;
            try
            {
                resourcedString = GetResource(resourceName, resourceDefault);
                resourceDefault = GetDefaultResource(resourceName, resourceDefault);
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
            return resourcedString;
        }

        /// <summary>
        /// The HelpFile resource can override the help file name, which is appended directly to
        /// PathToHelpFiles().
        /// </summary>
        private void ConfigureHelp(string defaultName)
        {
            try
            {
                helpPro.HelpNamespace = Preferences.PathToHelpFiles() + GetResource("HelpFile", defaultName);
            }
            catch (Exception err)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Comms, true);
            }
        }
    }
}
