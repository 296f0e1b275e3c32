/*
 * Restores the main window's saved layout at startup, keeps dock sizes in line with preferences,
 * and writes the layout back at close. It also creates the process-wide equation, driver, site and
 * communications singletons. PrepGui and AdjustGui read window geometry, dock sizes, toolbar
 * states and the last shortcut and message tabs from Preferences.PrefsSingleton; CloseGui writes
 * the same dock sizes and toolbar states back, so the next PrepGui shows them again.
 * PrepCommunications calls PrepDriverDefaults, which uses TRDriver.TRDriverSingleton and
 * Site.SiteSingleton, so PrepDriverBases and PrepSites need to have created those first. Each
 * method catches its own exceptions and reports them through PromptErrorMsg instead of rethrowing.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;

using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.Calibration;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TrendReader
{
    public partial class AppMain : System.Windows.Forms.Form
    {

        #region PrepGUI
        /// <summary>
        /// Applies saved preferences to the form in a fixed order: window state and bounds, dock
        /// sizes, command availability, toolbars, z-order, the selected tree node and outbar page,
        /// and finally the output tab. An exception at any step skips every later step but is only
        /// reported, so the form still opens with whatever was applied so far.
        /// </summary>
        private void PrepGui()
        {
            try
            {
                // sk and ml start with fallback keys, but both are always overwritten further down
                // from the fixed or remembered preference.
                FormWindowState fws = Preferences.PrefsSingleton.MainWindowState;
                ShortcutsBarKey sk = ShortcutsBarKey.TrendReaderSiteKey;
                MessageLogKey ml = MessageLogKey.Status;


                // The state is set first. Saved size and position are applied only when the
                // restored state is Normal; a maximized or minimized window leaves its bounds
                // untouched here.
                this.WindowState = fws;
                if (fws == FormWindowState.Normal)
                {
                    this.Width = Preferences.PrefsSingleton.MainWindowWidth;
                    this.Height = Preferences.PrefsSingleton.MainWindowHeight;
                    this.Left = Preferences.PrefsSingleton.MainWindowLeft;
                    this.Top = Preferences.PrefsSingleton.MainWindowTop;
                }

                // The left dock always takes its saved width. The bottom dock takes its full saved
                // height only when at least one message log (status or diagnostic) is enabled,
                // otherwise it collapses to its minimum. The right dock follows the same rule with
                // GraphList.
                this.c1CDockLeft.Width = Preferences.PrefsSingleton.DockLeft;
                if (Preferences.PrefsSingleton.MessagesStatus || Preferences.PrefsSingleton.MessagesDiagnostic)
                {
                    this.c1CDockBottom.Height = Preferences.PrefsSingleton.DockBottom;
                }
                else
                {
                    this.c1CDockBottom.Height = Preferences.PrefsSingleton.DockBottomMinimum;
                }
                if (Preferences.PrefsSingleton.GraphList)
                {
                    this.c1CDockRight.Width = Preferences.PrefsSingleton.DockRight;
                }
                else
                {
                    this.c1CDockRight.Width = Preferences.PrefsSingleton.DockRightMinimum;
                }

                // IsExistings is indexed by the integer value of a ToolExecKey, so it must hold an
                // entry for every key used. The options and units commands depend on the Settings
                // tool being present.
                if (AppMain.IsExistings[(int)ToolExecKey.Settings])
                {
                    this.c1CommandToolsOptions.Enabled = true;
                    this.c1CommandToolsUnits.Enabled = true;
                }
                else
                {
                    this.c1CommandToolsOptions.Enabled = false;
                    this.c1CommandToolsUnits.Enabled = false;
                }

                // The maximize-realtime action is offered only when the AsPLashRTD tool was found.
                if (AppMain.IsExistings[(int)ToolExecKey.AsPLashRTD])
                {
                    this.c1CommandActionsMaximizeRealtime.Enabled = true;
                }
                else
                {
                    this.c1CommandActionsMaximizeRealtime.Enabled = false;
                }


                // Toolbars are only ever made visible here, never hidden. A bar saved as
                // FloatingNotVisible or NotVisibleNotFloating keeps the visibility it already had.
                // Application.DoEvents lets pending window messages run before the next bar is
                // shown.
                if (Preferences.PrefsSingleton.ToolBarStateMainFile == ToolBarStateKey.Docked || Preferences.PrefsSingleton.ToolBarStateMainFile == ToolBarStateKey.FloatingVisible)
                {
                    this.c1ToolBarFile.Visible = true;
                    Application.DoEvents();
                }
                if (Preferences.PrefsSingleton.ToolBarStateMainEdit == ToolBarStateKey.Docked || Preferences.PrefsSingleton.ToolBarStateMainEdit == ToolBarStateKey.FloatingVisible)
                {
                    this.c1ToolBarEdit.Visible = true;
                    Application.DoEvents();
                }
                if (Preferences.PrefsSingleton.ToolBarStateMainView == ToolBarStateKey.Docked || Preferences.PrefsSingleton.ToolBarStateMainView == ToolBarStateKey.FloatingVisible)
                {
                    this.c1ToolBarView.Visible = true;
                    Application.DoEvents();
                }
                if (Preferences.PrefsSingleton.ToolBarStateMainTools == ToolBarStateKey.Docked || Preferences.PrefsSingleton.ToolBarStateMainTools == ToolBarStateKey.FloatingVisible)
                {
                    this.c1ToolBarTools.Visible = true;
                    Application.DoEvents();
                }
                if (Preferences.PrefsSingleton.ToolBarStateMainEquations == ToolBarStateKey.Docked || Preferences.PrefsSingleton.ToolBarStateMainEquations == ToolBarStateKey.FloatingVisible)
                {
                    this.c1ToolBarEquations.Visible = true;
                    Application.DoEvents();
                }
                if (Preferences.PrefsSingleton.ToolBarStateMainHelp == ToolBarStateKey.Docked || Preferences.PrefsSingleton.ToolBarStateMainHelp == ToolBarStateKey.FloatingVisible)
                {
                    this.c1ToolBarHelp.Visible = true;
                    Application.DoEvents();
                }

                // Each SendToBack moves its control to the back of the z-order, so afterwards the
                // order from the back is statusMain, c1CDockMain, c1CDockLeft, c1CDockBottom,
                // c1CDockRight. Windows Forms lays out docked controls by z-order, so reordering
                // these calls changes which panel claims edge space first.
                this.c1CDockRight.SendToBack();
                this.c1CDockBottom.SendToBack();
                this.c1CDockLeft.SendToBack();
                this.c1CDockMain.SendToBack();
                this.statusMain.SendToBack();

                // A fixed shortcut preference wins; only RememberLast restores the index that was
                // last in use.
                if (Preferences.PrefsSingleton.ShortcutsIndex != ShortcutsBarKey.RememberLast)
                {
                    sk = Preferences.PrefsSingleton.ShortcutsIndex;
                }
                else
                {
                    sk = Preferences.PrefsSingleton.ShortcutsLastIndex;
                }

                // Tree selection runs only when the root node has been built; otherwise sk keeps
                // the preference value and only the outbar page below reflects it.
                if (null != this.trNodes.TrendReaderRoot.Node)
                {
                    this.trNodes.TrendReaderRoot.Node.EnsureVisible();
                    // The sites' rebuild also turns the toggling on, but it may run after this
                    // selection and select the same node again, which raises no AfterSelect.
                    IsToggleActionsAndView = true;
                    // The first top-level node is selected first, so there is a selection even
                    // when no shortcut child is restored below.
                    this.treeLeft.SelectedNode = this.treeLeft.Nodes[0];

                    // A shortcut key maps to root child number (int)sk - 1. For example, a key
                    // whose integer value is 3 shows and selects Nodes[2]. Keys with value 0 or
                    // less keep the first node selected.
                    if (this.trNodes.TrendReaderRoot.Node.Nodes.Count > 0 && (int)sk > 0)
                    {
                        if (null != this.trNodes.TrendReaderRoot.Node.Nodes[(int)sk - 1])
                        {
                            this.trNodes.TrendReaderRoot.Node.Nodes[(int)sk - 1].EnsureVisible();
                            this.treeLeft.SelectedNode = this.trNodes.TrendReaderRoot.Node.Nodes[(int)sk - 1];
                        }
                        else
                        {
                            // Without a node for the key, sk falls back to TrendReaderSiteKey.
                            // That key has no case in the switch below, so it lands in the default
                            // branch and shows the TRS page.
                            sk = ShortcutsBarKey.TrendReaderSiteKey;
                        }
                    }
                }

                // set the outbar pages to visible first
                switch (sk)
                {
                    case ShortcutsBarKey.ConnectionsKey:
                        this.c1OBarLeftPgConnections.Visible = true;
                        Application.DoEvents();
                        break;
                    case ShortcutsBarKey.SiteKey:
                        this.c1OBarLeftPgSites.Visible = true;
                        Application.DoEvents();
                        break;
                    case ShortcutsBarKey.MyDataKey:
                        this.c1OBarLeftPgMyData.Visible = true;
                        Application.DoEvents();
                        break;
                    case ShortcutsBarKey.DesktopKey:
                        this.c1OBarLeftPgDesktop.Visible = true;
                        Application.DoEvents();
                        break;
                    default:
                        this.c1OBarLeftPgTRS.Visible = true;
                        Application.DoEvents();
                        break;
                }


                // The message tab follows the same rule as the shortcuts: a fixed preference, or
                // the remembered index when RememberLast is set.
                if (Preferences.PrefsSingleton.MessageIndex != MessageLogKey.RememberLast)
                {
                    ml = Preferences.PrefsSingleton.MessageIndex;
                }
                else
                {
                    ml = Preferences.PrefsSingleton.MessageLastIndex;
                }

                // Only Diagnostic selects the second tab (index 1); Status and any other key
                // select the first.
                switch (ml)
                {
                    case MessageLogKey.Diagnostic:
                        this.tabOutput.SelectedIndex = 1;
                        break;
                    default:
                        this.tabOutput.SelectedIndex = 0;
                        break;
                }

            }
            catch (System.Exception ex)
            {
                // The failing method and type names are taken by reflection for the report. The
                // exception is not rethrown, so the caller goes on to its next step.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageLog, true, false);
            }

        }
        #endregion

        #region AdjustGui
        /// <summary>
        /// Re-applies the dock sizes using the same rules as PrepGui, but assigns a size only when
        /// it differs from the current one, so unchanged panels are not resized. When the info
        /// panel is showing, it then reloads the URL in the combo box.
        /// </summary>
        private void AdjustGui()
        {
            try
            {

                // Same target sizes as PrepGui: full sizes when their feature is enabled, minimums
                // when it is off.
                if (this.c1CDockLeft.Width != Preferences.PrefsSingleton.DockLeft)
                {
                    this.c1CDockLeft.Width = Preferences.PrefsSingleton.DockLeft;
                }
                if (Preferences.PrefsSingleton.MessagesStatus || Preferences.PrefsSingleton.MessagesDiagnostic)
                {
                    if (this.c1CDockBottom.Height != Preferences.PrefsSingleton.DockBottom)
                    {
                        this.c1CDockBottom.Height = Preferences.PrefsSingleton.DockBottom;
                    }
                        
                }
                else
                {
                    if (this.c1CDockBottom.Height != Preferences.PrefsSingleton.DockBottomMinimum)
                    {
                        this.c1CDockBottom.Height = Preferences.PrefsSingleton.DockBottomMinimum;
                    }
                }
                if (Preferences.PrefsSingleton.GraphList)
                {
                    if (this.c1CDockRight.Width != Preferences.PrefsSingleton.DockRight)
                    {
                        this.c1CDockRight.Width = Preferences.PrefsSingleton.DockRight;
                    }
                }
                else
                {
                    if (this.c1CDockRight.Width != Preferences.PrefsSingleton.DockRightMinimum)
                    {
                        this.c1CDockRight.Width = Preferences.PrefsSingleton.DockRightMinimum;
                    }
                }

                // An empty or null URL skips navigation. The second argument of BrowseToUrl is
                // passed as false here.
                if (this.panelInfo.Visible && this.comboUrl.Text != null && this.comboUrl.Text.Length > 0)
                {
                    this.BrowseToUrl(this.comboUrl.Text, false);
                }

            }
            catch (System.Exception ex)
            {
                // Errors are reported the same way as in PrepGui and are not rethrown.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageLog, true, false);
            }
        }
        #endregion

        #region CloseGui
        /// <summary>
        /// Stores the current dock sizes and the state of every toolbar into the preferences that
        /// PrepGui reads. It only changes the in-memory preference values; no saving happens in
        /// this method.
        /// </summary>
        private void CloseGui()
        {
            try
            {
                // DockBottom and DockRight are saved only while their feature is on. When it is
                // off, PrepGui and AdjustGui have shrunk that dock to its minimum, and saving it
                // would overwrite the full size that should come back once the feature is
                // re-enabled.
                Preferences.PrefsSingleton.DockLeft = this.c1CDockLeft.Width;
                if (Preferences.PrefsSingleton.MessagesStatus || Preferences.PrefsSingleton.MessagesDiagnostic)
                {
                    Preferences.PrefsSingleton.DockBottom = this.c1CDockBottom.Height;
                }
                if (Preferences.PrefsSingleton.GraphList)
                {
                    Preferences.PrefsSingleton.DockRight = this.c1CDockRight.Width;
                }

                // Each bar is reduced to one of four states from Floating and Visible: floating
                // and shown gives FloatingVisible, floating and hidden gives FloatingNotVisible,
                // docked and shown gives Docked, docked and hidden gives NotVisibleNotFloating.
                // Floating position is not stored.
                if (this.c1ToolBarFile.Floating)
                {
                    if (this.c1ToolBarFile.Visible)
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainFile = ToolBarStateKey.FloatingVisible;
                    }
                    else
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainFile = ToolBarStateKey.FloatingNotVisible;
                    }
                }
                else
                {
                    if (this.c1ToolBarFile.Visible)
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainFile = ToolBarStateKey.Docked;
                    }
                    else
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainFile = ToolBarStateKey.NotVisibleNotFloating;
                    }
                }

                // Same four-way mapping for the Edit bar. Only Docked and FloatingVisible make
                // PrepGui show it again.
                if (this.c1ToolBarEdit.Floating)
                {
                    if (this.c1ToolBarEdit.Visible)
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainEdit = ToolBarStateKey.FloatingVisible;
                    }
                    else
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainEdit = ToolBarStateKey.FloatingNotVisible;
                    }
                }
                else
                {
                    if (this.c1ToolBarEdit.Visible)
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainEdit = ToolBarStateKey.Docked;
                    }
                    else
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainEdit = ToolBarStateKey.NotVisibleNotFloating;
                    }
                }

                // Same mapping for the View bar.
                if (this.c1ToolBarView.Floating)
                {
                    if (this.c1ToolBarView.Visible)
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainView = ToolBarStateKey.FloatingVisible;
                    }
                    else
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainView = ToolBarStateKey.FloatingNotVisible;
                    }
                }
                else
                {
                    if (this.c1ToolBarView.Visible)
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainView = ToolBarStateKey.Docked;
                    }
                    else
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainView = ToolBarStateKey.NotVisibleNotFloating;
                    }
                }

                // Same mapping for the Tools bar.
                if (this.c1ToolBarTools.Floating)
                {
                    if (this.c1ToolBarTools.Visible)
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainTools = ToolBarStateKey.FloatingVisible;
                    }
                    else
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainTools = ToolBarStateKey.FloatingNotVisible;
                    }
                }
                else
                {
                    if (this.c1ToolBarTools.Visible)
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainTools = ToolBarStateKey.Docked;
                    }
                    else
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainTools = ToolBarStateKey.NotVisibleNotFloating;
                    }
                }

                // Same mapping for the Equations bar.
                if (this.c1ToolBarEquations.Floating)
                {
                    if (this.c1ToolBarEquations.Visible)
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainEquations = ToolBarStateKey.FloatingVisible;
                    }
                    else
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainEquations = ToolBarStateKey.FloatingNotVisible;
                    }
                }
                else
                {
                    if (this.c1ToolBarEquations.Visible)
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainEquations = ToolBarStateKey.Docked;
                    }
                    else
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainEquations = ToolBarStateKey.NotVisibleNotFloating;
                    }
                }

                // Same mapping for the Help bar, the last of the six bars that PrepGui restores in
                // this order.
                if (this.c1ToolBarHelp.Floating)
                {
                    if (this.c1ToolBarHelp.Visible)
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainHelp = ToolBarStateKey.FloatingVisible;
                    }
                    else
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainHelp = ToolBarStateKey.FloatingNotVisible;
                    }
                }
                else
                {
                    if (this.c1ToolBarHelp.Visible)
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainHelp = ToolBarStateKey.Docked;
                    }
                    else
                    {
                        Preferences.PrefsSingleton.ToolBarStateMainHelp = ToolBarStateKey.NotVisibleNotFloating;
                    }
                }

            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageLog, true, false);
            }
        }
        


        #endregion

        #region PrepEquationUtility
        /// <summary>
        /// Creates a fresh equation utility and stores it in its static singleton field. Calling
        /// this again replaces the instance held there with a new one.
        /// </summary>
        private void PrepEquationUtility()
        {
            try
            {
                ACR.PRIVONO.EquationUtility.EquationUtility.EqnUtilitySingleton = new ACR.PRIVONO.EquationUtility.EquationUtility();
            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageLog, true, false);
            }
        }
        #endregion


        #region PrepDriverBases
        /// <summary>
        /// Creates the driver singleton, then loads the plug-in driver lists through a local
        /// PlugInUtility. The logger list is loaded only if the connection list succeeded, and the
        /// loggers hash is built only if both succeeded. A false result from either call is not
        /// reported, and the driver singleton is left without a loggers hash.
        /// </summary>
        private void PrepDriverBases()
        {
            try
            {
                //Instantiate the Logger because it will need some PRIVONO dlls
                TRDriver.TRDriverSingleton = new TRDriver();

                // The utility is used only for these two calls and is not kept.
                PlugInUtility puu = new PlugInUtility();

                if (puu.SetConnectionDriverList(true))
                {
                    if (puu.SetLoggerDriverList(true))
                    {
                        TRDriver.TRDriverSingleton.SetLoggersHash();
                    }
                }

            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageLog, true, false);
            }
        }
        #endregion

        #region PrepSites
        /// <summary>
        /// Creates the site singleton and checks whether any sites exist. AreThereSites is only
        /// ever set to true here: a null or empty list leaves it at whatever value it already had.
        /// </summary>
        private void PrepSites()
        {
            try
            {
                //Instantiate the Site because it will need some PRIVONO dlls
                ACR.PRIVONO.Sites.Site.SiteSingleton = new Site();
                // The false argument is passed straight to GetSites; only the returned list's size
                // is used.
                ArrayList siteList = ACR.PRIVONO.Sites.Site.SiteSingleton.GetSites(false);

                if (null != siteList && siteList.Count > 0)
                {
                    this.AreThereSites = true;
                }

            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageLog, true, false);
            }
        }
        #endregion

        #region PrepCommunications
        /// <summary>
        /// Creates the communications singleton, sets up driver and site defaults, then attaches
        /// form handlers to its events. The handlers are attached only after PrepDriverDefaults
        /// returns, so any of these events raised during that call reach no form handler.
        /// isSplashing is passed on to decide whether splash progress is shown.
        /// </summary>
        private void PrepCommunications(bool isSplashing)
        {
            try
            {
                //Instantiate the Communications because it will need some PRIVONO dlls and local registry entries
                Communication.CommsSingleton = new Communication(true);

                this.PrepDriverDefaults(isSplashing);

                // Each subscription is on the instance just created. If one throws, the catch
                // skips every subscription after it, and those events stay unhandled by this form.
                Communication.CommsSingleton.LoadSitesEnd += new Communication.LoadSitesEndHandler(this.LoadedSites);
                Communication.CommsSingleton.MultipleActionsWizardEnd += new Communication.MultipleActionsWizardEndHandler(this.MultipleActs);
                Communication.CommsSingleton.ScanConnectionsEnd += new Communication.ScanConnectionsEndHandler(this.ScannedConnections);
                Communication.CommsSingleton.ScanConnEnd += new Communication.ScanConnEndHandler(this.ScannedConn);
                Communication.CommsSingleton.BackedupGraphShow += new Communication.BackedupGraphShowHandler(this.GraphShow);
                Communication.CommsSingleton.LoggerClick += new Communication.LoggerClickHandler(this.LoggerGUIClick);
                Communication.CommsSingleton.CloseRealtimeOrphans += new Communication.CloseRealtimeOrphansHandler(this.CloseRTDOrphans);
                Communication.CommsSingleton.BackupLoggerEnd += new Communication.BackupLoggerEndHandler(this.BackedUpLogger);
                Communication.CommsSingleton.EditLoggerBackupEnd += new Communication.EditLoggerBackupEndHandler(this.EditedLoggerBackup);
                Communication.CommsSingleton.EditLoggerSetupEnd += new Communication.EditLoggerSetupEndHandler(this.EditedLoggerSetup);
                Communication.CommsSingleton.ContactLoggerEvent += new Communication.ContactLoggerEventHandler(this.OnLoggerContact);
                Communication.CommsSingleton.BackupLoggerEvent += new Communication.BackupLoggerEventHandler(this.OnLoggerBackup);
                Communication.CommsSingleton.EditLoggerEvent += new Communication.EditLoggerEventHandler(this.OnLoggerEdit);
                Communication.CommsSingleton.ClearLoggerEvent += new Communication.ClearLoggerEventHandler(this.OnLoggerClear);
                Communication.CommsSingleton.CloseLoggerEvent += new Communication.CloseLoggerEventHandler(this.OnLoggerClose);
                Communication.CommsSingleton.MaximizeRealtimeLoggerEvent += new Communication.MaximizeRealtimeLoggerEventHandler(this.OnLoggerMaximizeRealtime);
                Communication.CommsSingleton.StartRealtimeLoggerEvent += new Communication.StartRealtimeLoggerEventHandler(this.OnLoggerStartRealtime);
                Communication.CommsSingleton.StopRealtimeLoggerEvent += new Communication.StopRealtimeLoggerEventHandler(this.OnLoggerStopRealtime);
                Communication.CommsSingleton.SetupOKLoggerEvent += new Communication.SetupOKLoggerEventHandler(this.OnLoggerSetupOK);
                Communication.CommsSingleton.SetupApplyLoggerEvent += new Communication.SetupApplyLoggerEventHandler(this.OnLoggerSetupApply);
                Communication.CommsSingleton.SetupCancelLoggerEvent += new Communication.SetupCancelLoggerEventHandler(this.OnLoggerSetupCancel);
                Communication.CommsSingleton.SetupVChannelWizardLoggerEvent += new Communication.SetupVChannelWizardLoggerEventHandler(this.OnLoggerSetupVChannelWizard);
                Communication.CommsSingleton.HelpLoggerEvent += new Communication.HelpLoggerEventHandler(this.OnLoggerHelp);
                Communication.CommsSingleton.ClickLoggerEvent += new Communication.ClickLoggerEventHandler(this.OnLoggerClick);
                Communication.CommsSingleton.IconifyLoggerEvent += new Communication.IconifyLoggerEventHandler(this.OnLoggerIconify);
                Communication.CommsSingleton.GetChannelStatusLoggerEvent += new Communication.GetChannelStatusLoggerEventHandler(this.OnLoggerGetChannelStatus);

                // The connection-level events follow the logger-level ones and are wired the same
                // way.
                Communication.CommsSingleton.ScanConnectionEvent += new Communication.ScanConnectionEventHandler(this.OnConnectionScan);
                Communication.CommsSingleton.CloseConnectionEvent += new Communication.CloseConnectionEventHandler(this.OnConnectionClose);
                Communication.CommsSingleton.EditSettingsConnectionEvent += new Communication.EditSettingsConnectionEventHandler(this.OnConnectionEditSettings);
                Communication.CommsSingleton.AddNewSettingsConnectionEvent += new Communication.AddNewSettingsConnectionEventHandler(this.OnConnectionAddNewSettings);
                Communication.CommsSingleton.RefreshConnectionEvent += new Communication.RefreshConnectionEventHandler(this.OnConnectionRefresh);
                Communication.CommsSingleton.ApplySystemSettingsConnectionEvent +=new Communication.ApplySystemSettingsConnectionEventHandler(this.OnConnectionApplySystemSettings);
                Communication.CommsSingleton.ClickConnectionEvent += new Communication.ClickConnectionEventHandler(this.OnConnectionClick);
                Communication.CommsSingleton.IconifyConnectionEvent += new Communication.IconifyConnectionEventHandler(this.OnConnectionIconify);
            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageLog, true, false);
            }
        }

        /// <summary>
        /// Walks the default connections and their loggers, setting icon and image indices and
        /// seeding site defaults keyed by plug-in type strings. While splashing, it also advances
        /// the splash progress. Application info defaults are set at the end even when there are no
        /// plug-ins.
        /// </summary>
        private void PrepDriverDefaults(bool isSplashing)
        {
            try
            {
                //These must always exist because they were set at installed time
                if(null != Preferences.PrefsSingleton.PlugIns && Preferences.PrefsSingleton.PlugIns.Count > 0)
                {
                    // DefaultConnections, which the loop below walks, is filled here.
                    TRDriver.TRDriverSingleton.SetDefaultConnections();

                    // Splash progress runs from 21 and stops before 80, so the highest value shown
                    // is 79. Each connection and each matching logger adds ptDelta.
                    int ptBound = 80;
                    int ptVal = 21;
                    int ptDelta = 1;

                        
                    // With fewer than 5 connections each step counts 2 instead of 1. For example,
                    // with 3 connections of 2 matching loggers each, the shown values are 21, then
                    // 23, 25, 27, 29, 31, 33, 35, 37, 39.
                    if (isSplashing)
                    {
                        Splash.SetSplashScreenProgress(ptVal);
                        if (TRDriver.TRDriverSingleton.DefaultConnections.Count < 5)
                        {
                            ptDelta = 2;
                        }
                        ptVal += ptDelta;
                    }

                    // Per connection: its own indices first, then the exclusive-list and
                    // scan-option site defaults for its type, then the loggers that belong to it.
                    foreach (BaseConnection bc in TRDriver.TRDriverSingleton.DefaultConnections)
                    {
                        if(isSplashing)
                        { 
                            // Once ptVal reaches 80, the splash stops updating but the defaults
                            // loop carries on.
                            if (ptVal < ptBound)
                            {
                                Splash.SetSplashScreenProgress(ptVal);
                                ptVal += ptDelta;
                            }
                        }

                        bc.SetIconIndices();
                        bc.SetImageIndices();

                        ACR.PRIVONO.Sites.Site.SiteSingleton.SetExclusiveListDefaults(bc.PlugInInfo.TypeString);
                        ACR.PRIVONO.Sites.Site.SiteSingleton.SetScanOptionsSettingDefaults(bc.PlugInInfo.TypeString);

                        // SetDefaultLoggers is called for this connection right before
                        // DefaultLoggers is walked. The type-string check below limits the work to
                        // loggers whose connection type equals this connection's.
                        TRDriver.TRDriverSingleton.SetDefaultLoggers(bc);

                        foreach (BaseLogger bl in TRDriver.TRDriverSingleton.DefaultLoggers)
                        {
                            if (bc.PlugInInfo.TypeString == bl.BConnection.PlugInInfo.TypeString)
                            {
                                if (isSplashing)
                                {
                                    if (ptVal < ptBound)
                                    {
                                        Splash.SetSplashScreenProgress(ptVal);
                                        ptVal += ptDelta;
                                    }
                                }

                                bl.SetIconIndices();
                                bl.SetImageIndices();

                                // Network defaults are seeded only for network-capable loggers.
                                // Preferred-logger defaults are seeded for every matching logger,
                                // keyed by both the logger type and the connection type.
                                if (bl.IsNetworkCapable)
                                {
                                    ACR.PRIVONO.Sites.Site.SiteSingleton.SetNetworkLoggerDefaults(bl.PlugInInfo.TypeString);
                                }
                                ACR.PRIVONO.Sites.Site.SiteSingleton.SetPreferredLoggerDefaults(bl.PlugInInfo.TypeString, bc.PlugInInfo.TypeString);
                            }
                        }

                    }
                }

                // Runs whether or not plug-ins exist, but is skipped if anything above threw.
                ACR.PRIVONO.Sites.Site.SiteSingleton.SetAppInfoDefaults();

            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageLog, true, false);
            }
        }
        #endregion


    }

}
