/*
 * Part of the main form that runs the startup checks and applies preferences. PrepDataFolders
 * creates the shared DataFolder singleton. CheckRegistrationLaunch decides whether the app may run
 * from the demo flag and the trial days left, and falls back to CheckRegistration, which offers
 * serial-number entry only to administrators. CheckNewDrivers walks the pending logger/connection
 * pairs, looks up each distinct connection type once through CheckNewDriversBySite and
 * CheckSiteList, and reports every pair. ApplyGlobalPreferences pushes the preferences singleton
 * onto menus, docks, toolbars, left-bar pages, message tabs, the data folder and every driver in
 * the explorer tree, and CheckRegistration calls it again when a serial changes the app mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using AxSHDocVw;
using System.Management;
using System.Net.NetworkInformation;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.XConnections;
using ACR.PRIVONO.XLoggers;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.Calibration;


namespace ACR.PRIVONO.TrendReader
{
    /// <summary>Summary description for AppMain.</summary>
    public partial class AppMain : System.Windows.Forms.Form
    {
        #region Functions

        /// <summary>Prepare DataFolder.</summary>
        private void PrepDataFolders()
        {
            // If the DataFolder constructor throws, the assignment never happens, so
            // DataFolderSingleton keeps its previous value and startup carries on after the error
            // is reported.
            try
            {
                DataFolder.DataFolderSingleton = new DataFolder();
            }
            catch(Exception e)
            {
                // Every method here handles errors the same way: it passes the exception to
                // PromptErrorMsg with its own method name and declaring type name, then falls
                // through to its default return value.
                Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both);
            }
        }

        /// <summary>CheckRegistration.</summary>
        private bool CheckRegistrationLaunch()
        {
            // Starts false so that an exception caught below blocks the launch; only the explicit
            // success branches set it to true.
            bool returnValue = false;
            
            try
            {
                // The result goes into the IsDemoState field, which CheckRegistration also clears
                // when a serial number is accepted.
                IsDemoState = RegistryUtility.GetIsDemo(true);
                if (IsDemoState == true)
                {
                    // nowD and expD are filled by reference as OLE Automation date doubles and are
                    // used only in the expiry message below.
                    double nowD = 0.0;
                    double expD = 0.0;
                    DaysLeftCount = RegistryUtility.GetTrialDaysLeft(true, ref nowD, ref expD);
                    // Zero or negative days left means the trial has run out. The user then gets
                    // one chance to register here, and the launch goes ahead only if that
                    // succeeds.
                    if (DaysLeftCount <= 0)
                    {
                        if (CheckRegistration() == true)
                        {
                            returnValue = true;
                            // CheckRegistration already clears the flag on success, and this keeps
                            // it cleared on the launch path.
                            IsDemoState = false;
                        }
                        else
                        {
                            // FromOADate gives a DateTime of unspecified kind, which ToLocalTime
                            // treats as UTC, so the run and expiry dates are shifted by the local
                            // offset just as the current date is.
                            DateTime nowDt = DateTime.FromOADate(nowD);
                            DateTime expDt = DateTime.FromOADate(expD);
                            // After this warning returnValue is still false, so the caller is told
                            // not to launch.
                            MessageBox.Show(this, "Now Date: " + DateTime.UtcNow.ToLocalTime().ToShortDateString() + Environment.NewLine +
                                "Run Date: " + nowDt.ToLocalTime().ToShortDateString() + Environment.NewLine +
                                "Expiry Date: " + expDt.ToLocalTime().ToShortDateString(),
                                "Demo Expired", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        // The trial still has days left, so the demo is allowed to run.
                        returnValue = true;
                    }
                }
                else
                {
                    // This is not a demo install, so the launch is allowed without checking trial
                    // days.
                    returnValue = true;
                }
            }
            catch(Exception e)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both);
            }
            // True for a non-demo copy, an unexpired trial or a successful late registration.
            // False for an expired, unregistered trial or for any caught exception.
            return returnValue;
        }

        /// <summary>CheckRegistration.</summary>
        private bool CheckRegistration()
        {
            bool requiredRoles = false;
            bool returnValue = false;
            
            try
            {
                // Serial entry is offered only when the current Windows identity is in the
                // built-in Administrators role. Under UAC, a token without elevation normally
                // fails this test.
                WindowsPrincipal user = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                requiredRoles = user.IsInRole(WindowsBuiltInRole.Administrator);
                if(requiredRoles == true)
                {
                    // The mode is captured before EnterSerialNumber runs so that it can be
                    // compared afterwards and any mode change picked up.
                    AppModeKey currentAppMode = Preferences.PrefsSingleton.AppMode;
                    if(RegistryUtility.EnterSerialNumber(currentAppMode, true))
                    {
                        returnValue = true;
                        IsDemoState = false;
                        // Asks whether to open the registration page. Either answer leaves
                        // returnValue true.
                        DialogResult dr = MBox.Show(this, myMessages.ValidSerialNumber.ResourcedValue, myMessages.ValidSerialNumberHeader.ResourcedValue, MessageBoxButtons.YesNo, MessageBoxIcon.Question, true);
                        if(dr == DialogResult.Yes)
                        {
                            LaunchWebsite(myValues.RegistrationPage);
                        }
                        // if app mode changed
                        if(currentAppMode != Preferences.PrefsSingleton.AppMode)
                        {
                            // Reapplies all preferences so that the commands enabled for Basic and
                            // for other modes match the new mode.
                            ApplyGlobalPreferences();
                        }
                    }
                }
                else
                {
                    // Non-administrators only see a warning, and returnValue stays false.
                    MessageBox.Show(this, Preferences.MsgRunAs, Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // Lets the form handle pending window messages, such as repaints after the dialogs
                // above close, before returning to the caller.
                Application.DoEvents();
            }
            catch(Exception e)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both);
            }
            return returnValue;
        }

        /// <summary>CheckNewDrivers.</summary>
        private bool CheckNewDrivers()
        {
            // Becomes true when at least one distinct connection type in the new logger driver
            // list is used by an existing site.
            bool returnValue = false;

            try
            {
                // driverName collects default-language text for the log, and driverNameResourced
                // collects the localised text for display; the two are built in parallel.
                string driverName = "";
                string driverNameResourced = "";
                // array of the connections checked
                ArrayList checks = new ArrayList();
                
                #region NewLoggerDrivers
                // Each entry is cast to a string array. Element 0 is shown as the logger name, and
                // element 1 is the connection type searched for in the sites.
                for(int i = 0; i < ACR.PRIVONO.Sites.Site.SiteSingleton.NewLoggerDrivers.Count; i++)
                {
                    bool check = false;
                    string[] selection = (string[])ACR.PRIVONO.Sites.Site.SiteSingleton.NewLoggerDrivers[i];
                    // Entries with fewer than two elements are skipped without any message.
                    if(selection != null && selection.Length > 1)
                    {
                        // Length > 1 treats a single-character name the same as a missing one; for
                        // example, "A" is reported as NoLoggerName.
                        if(selection[0] != null && selection[0].Length > 1)
                        {
                            driverName = selection[0];
                            driverNameResourced = selection[0];
                            // An entry becomes checkable only when both names are longer than one
                            // character; for example, {"LoggerX","Modem"} gives "LoggerX / Modem"
                            // with check true.
                            if(selection[1] != null && selection[1].Length > 1)
                            {
                                driverName += " / " + selection[1];
                                driverNameResourced += " / " + selection[1];
                                check = true;
                            }
                            else
                            {
                                // A missing connection name gets a placeholder and check stays
                                // false, so the entry takes the warning path below.
                                driverName += " / " + myMessages.NoConnectionName.DefaultValue;
                                driverNameResourced += " / " + myMessages.NoConnectionName.ResourcedValue;
                            }
                        }
                        else
                        {
                            // A missing logger name replaces the whole text with NoLoggerName, and
                            // the connection name is not shown.
                            driverName = myMessages.NoLoggerName.DefaultValue;
                            driverNameResourced = myMessages.NoLoggerName.ResourcedValue;
                        }
                        
                        if(check == true)
                        {
                            // This scan uses ordinal, case-sensitive string equality, so "Modem"
                            // and "MODEM" are each searched once, while CheckSiteList itself
                            // compares without regard to case.
                            for(int j = 0; j < checks.Count; j++)
                            {
                                // check for name match
                                if(selection[1] == (string)(checks[j]))
                                {
                                    check = false;
                                    break;
                                }
                            }
                            
                            if(check == true)
                            {
                                // The type is recorded before the search, so later duplicates skip
                                // it whether or not this search found a site.
                                checks.Add(selection[1]);
                                bool thisResult = CheckNewDriversBySite(selection[1]);
                                if (thisResult == true)
                                {
                                    // returnValue is only ever set to true and never reset, so one
                                    // match is enough. The remaining entries are still processed
                                    // so that each one gets its message.
                                    returnValue = true;
                                }
                            }
                            
                            // Complete entries, duplicates included, are reported to the status
                            // output only.
                            Preferences.PrefsSingleton.PromptMsg(myMessages.NewLoggerDriver.DefaultValue, myMessages.NewLoggerDriver.ResourcedValue, driverName, driverNameResourced, OutputKey.Status);
                        }
                        else
                        {
                            // Incomplete entries are reported to both outputs and also raise a
                            // modal warning dialog, one per entry.
                            Preferences.PrefsSingleton.PromptMsg(myMessages.NewLoggerDriver.DefaultValue, myMessages.NewLoggerDriver.ResourcedValue, driverName, driverNameResourced, OutputKey.Both);
                            MBox.Show(this, driverNameResourced, myMessages.NewLoggerDriver.ResourcedValue, MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                        }
                    }
                }
                #endregion NewLoggerDrivers
            }
            catch(Exception e)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both);
            }
            // If an exception is raised partway through, the value reflects only the entries
            // processed before it.
            return returnValue;
        }

        /// <summary>CheckNewDriversBySite.</summary>
        private bool CheckNewDriversBySite(string connType)
        {
            bool returnValue = false;
            
            try
            {
                ArrayList sitesList = new ArrayList();
                // The empty list created above is replaced at once by the result of GetSites.
                sitesList = ACR.PRIVONO.Sites.Site.SiteSingleton.GetSites(false);
                // A null or empty site list returns false without calling CheckSiteList.
                if(sitesList != null && sitesList.Count > 0)
                {
                    bool found = CheckSiteList(sitesList, connType);
                    if (found == true) { returnValue = true; }
                }
            }
            catch(Exception e)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both);
            }
            return returnValue;
        }

        /// <summary>CheckSiteList.</summary>
        private bool CheckSiteList(ArrayList sitesList, string connType)
        {
            bool returnValue = false;
            
            try
            {
                for(int i = 0; i < sitesList.Count; i++)
                {
                    // Each element is cast to SConnection. A different element type or a null
                    // DriverType throws before any match is found, and the catch below then
                    // returns false.
                    string connectionDriverType = ((SConnection)(sitesList[i])).DriverType;
                    // The comparison ignores case through ToUpper, so "modem" matches "MODEM".
                    if (connectionDriverType.ToUpper() != connType.ToUpper()) { continue; }
                    // The first match ends the scan.
                    returnValue = true;
                    break;
                }
            }
            catch(Exception e)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both);
            }
            return returnValue;
        }

        /// <summary>ApplyGlobalPreferences.</summary>
        private void ApplyGlobalPreferences()
        {
            // An exception in any region stops the regions after it, while settings already
            // applied stay in place.
            try
            {
                #region Middle App Mode Controls
                
                // Basic mode disables the equation commands and the TRS, Sites and Desktop go-to
                // commands and keeps Connections and My Data enabled; any other mode enables all
                // eight.
                if(Preferences.PrefsSingleton.AppMode == AppModeKey.Basic)
                {
                    c1CommandEquationsCompound.Enabled = false;
                    c1CommandEquationsEdit.Enabled = false;
                    c1CommandEquationsWizard.Enabled = false;
                    c1CommandGoTRS.Enabled = false;
                    c1CommandGoConnections.Enabled = true;
                    c1CommandGoSites.Enabled = false;
                    c1CommandGoMyData.Enabled = true;
                    c1CommandGoDesktop.Enabled = false;
                }
                else
                {
                    c1CommandEquationsCompound.Enabled = true;
                    c1CommandEquationsEdit.Enabled = true;
                    c1CommandEquationsWizard.Enabled = true;
                    c1CommandGoTRS.Enabled = true;
                    c1CommandGoConnections.Enabled = true;
                    c1CommandGoSites.Enabled = true;
                    c1CommandGoMyData.Enabled = true;
                    c1CommandGoDesktop.Enabled = true;
                }

                #endregion Middle App Mode Controls

                #region Right Graph List

                ((Control)(c1DTabRightPgGraphList)).Visible = Preferences.PrefsSingleton.GraphList;
                // Hiding the graph list also clears the right tree, shrinks the right dock to its
                // minimum width and disables it.
                if (Preferences.PrefsSingleton.GraphList == false)
                {
                    treeRight.Nodes.Clear();
                    c1CDockRight.Width = Preferences.PrefsSingleton.DockRightMinimum;
                    c1CDockRight.Enabled = false;
                }
                else
                {
                    // When the list is shown again, the saved width is restored only if the dock
                    // is at or below the minimum, so a wider width the user set is kept.
                    if (c1CDockRight.Width <= Preferences.PrefsSingleton.DockRightMinimum)
                    {
                        c1CDockRight.Width = Preferences.PrefsSingleton.DockRight;
                    }
                    c1CDockRight.Enabled = true;
                }

                #endregion Right Graph List

                #region ToolTips

                // toolTip1 and all ten toolbars share the single ToolTips preference.
                toolTip1.Active = Preferences.PrefsSingleton.ToolTips;
                c1ToolBarHelp.ShowToolTips = c1ToolBarWindow.ShowToolTips = c1ToolBarListActions.ShowToolTips =
                    c1ToolBarActions.ShowToolTips = c1ToolBarEquations.ShowToolTips = c1ToolBarTools.ShowToolTips =
                    c1ToolBarGo.ShowToolTips = c1ToolBarView.ShowToolTips = c1ToolBarEdit.ShowToolTips = c1ToolBarFile.ShowToolTips =
                    Preferences.PrefsSingleton.ToolTips;

                #endregion ToolTips

                #region Look And Feel

                // With the VisualStudio2005 look, the left bar falls back to OutlookXP and the
                // title labels use Highlight colours. Any other look goes to both holders and uses
                // ControlDark with ControlLightLight text.
                if (Preferences.PrefsSingleton.LookAndFeel == LookAndFeelEnum.VisualStudio2005)
                {
                    c1OBarLeft.LookAndFeel = LookAndFeelEnum.OutlookXP; // since vs2005 not supported
                    c1CommandHolderMain.LookAndFeel = Preferences.PrefsSingleton.LookAndFeel; // know this is supported
                    panelTitleLeft.BackColor = panelTitleMid.BackColor = panelTitleRight.BackColor = c1ToolBarActions.BackColor;
                    panelTitleMidTitle.BackColor = SystemColors.Highlight;
                    // The left display label takes its font and colours from the main menu, so it
                    // follows whichever look was just chosen.
                    labelTitleLeftDisplay.Font = c1CommandHolderMain.MainMenu.Font;
                    labelTitleLeftDisplay.BackColor = c1CommandHolderMain.MainMenu.BackColor;
                    labelTitleLeftDisplay.ForeColor = c1CommandHolderMain.MainMenu.ForeColor;
                    labelTitleLeft.BackColor = SystemColors.Highlight;
                    labelTitleLeft.ForeColor = SystemColors.HighlightText;
                    labelTitleMid.BackColor = SystemColors.Highlight;
                    labelTitleMid.ForeColor = SystemColors.HighlightText;
                    labelTitleRight.BackColor = SystemColors.Highlight;
                    labelTitleRight.ForeColor = SystemColors.HighlightText;
                }
                else
                {
                    c1OBarLeft.LookAndFeel = Preferences.PrefsSingleton.LookAndFeel;
                    c1CommandHolderMain.LookAndFeel = Preferences.PrefsSingleton.LookAndFeel;
                    panelTitleLeft.BackColor = panelTitleMid.BackColor = panelTitleRight.BackColor = c1ToolBarActions.BackColor;
                    panelTitleMidTitle.BackColor = SystemColors.ControlDark;
                    labelTitleLeftDisplay.Font = c1CommandHolderMain.MainMenu.Font;
                    labelTitleLeftDisplay.BackColor = c1CommandHolderMain.MainMenu.BackColor;
                    labelTitleLeftDisplay.ForeColor = c1CommandHolderMain.MainMenu.ForeColor;
                    labelTitleLeft.BackColor = SystemColors.ControlDark;
                    labelTitleLeft.ForeColor = SystemColors.ControlLightLight;
                    labelTitleMid.BackColor = SystemColors.ControlDark;
                    labelTitleMid.ForeColor = SystemColors.ControlLightLight;
                    labelTitleRight.BackColor = SystemColors.ControlDark;
                    labelTitleRight.ForeColor = SystemColors.ControlLightLight;
                }
                
                #endregion Look And Feel

                #region Tool Bar Style, Size

                ButtonLookFlags barStyle;
                // Only NoText gives image-only buttons; every other style shows text and image.
                if(Preferences.PrefsSingleton.ToolBarStyle == ToolBarStylesEnum.NoText)
                {
                    barStyle = ButtonLookFlags.Image;
                }
                else
                {
                    barStyle = ButtonLookFlags.TextAndImage;
                }

                // Horizontal and vertical button looks are set on nine toolbars. c1ToolBarGo is
                // not in this list, so its look is not changed here.
                c1ToolBarHelp.ButtonLookHorz = c1ToolBarHelp.ButtonLookVert = c1ToolBarWindow.ButtonLookHorz = c1ToolBarWindow.ButtonLookVert =
                    c1ToolBarListActions.ButtonLookHorz = c1ToolBarListActions.ButtonLookVert = c1ToolBarActions.ButtonLookHorz =
                    c1ToolBarActions.ButtonLookVert = c1ToolBarEquations.ButtonLookHorz = c1ToolBarEquations.ButtonLookVert =
                    c1ToolBarTools.ButtonLookHorz = c1ToolBarTools.ButtonLookVert =
                    c1ToolBarView.ButtonLookHorz = c1ToolBarView.ButtonLookVert = c1ToolBarEdit.ButtonLookHorz =
                    c1ToolBarEdit.ButtonLookVert = c1ToolBarFile.ButtonLookHorz = c1ToolBarFile.ButtonLookVert =
                    barStyle;
                // All ten toolbars, c1ToolBarGo included, get the same minimum button size.
                c1ToolBarHelp.MinButtonSize = c1ToolBarWindow.MinButtonSize = c1ToolBarListActions.MinButtonSize =
                    c1ToolBarActions.MinButtonSize = c1ToolBarEquations.MinButtonSize = c1ToolBarTools.MinButtonSize =
                    c1ToolBarGo.MinButtonSize = c1ToolBarView.MinButtonSize = c1ToolBarEdit.MinButtonSize =
                    c1ToolBarFile.MinButtonSize = Preferences.PrefsSingleton.GetToolBarSize();

                // Make the ActionsBar the correct length
                if(panelTitleRight.Height != labelTitleRight.Height + c1ToolBarListActions.MinButtonSize)
                {
                    // The right title panel is sized to the label plus one button row; for
                    // example, a 20-pixel label and a 24-pixel button size give 44. The height is
                    // assigned only when it differs.
                    panelTitleRight.Height = labelTitleRight.Height + c1ToolBarListActions.MinButtonSize;
                }
                // Make the ActionsBar the correct length
                if(panelConns.Visible == true)
                {
                    // With panelConns visible, the middle title panel shrinks to its title alone;
                    // otherwise it also makes room for the actions toolbar.
                    if(panelTitleMid.Height != panelTitleMidTitle.Height)
                    {	
                        panelTitleMid.Height = panelTitleMidTitle.Height;
                    }
                }
                else
                {
                    if(panelTitleMid.Height != panelTitleMidTitle.Height + c1ToolBarActions.Height)
                    {	
                        panelTitleMid.Height = panelTitleMidTitle.Height + c1ToolBarActions.Height;
                    }
                }

                #endregion Tool Bar Style, Size

                #region Page Vanishing

                // Each of the five left-bar pages is shown or hidden by its own shortcut
                // preference.
                c1OBarLeftPgTRS.PageVisible = Preferences.PrefsSingleton.ShortcutsExplorer;
                c1OBarLeftPgConnections.PageVisible = Preferences.PrefsSingleton.ShortcutsConnections;
                c1OBarLeftPgSites.PageVisible = Preferences.PrefsSingleton.ShortcutsSites;
                c1OBarLeftPgMyData.PageVisible = Preferences.PrefsSingleton.ShortcutsData;
                c1OBarLeftPgDesktop.PageVisible = Preferences.PrefsSingleton.ShortcutsDesktop;

                // When all five pages are hidden, the Go menu command and the Go toolbar docked at
                // the top are shown instead; otherwise both are hidden.
                if(!Preferences.PrefsSingleton.ShortcutsExplorer &&
                   !Preferences.PrefsSingleton.ShortcutsConnections &&
                   !Preferences.PrefsSingleton.ShortcutsSites &&
                   !Preferences.PrefsSingleton.ShortcutsData &&
                   !Preferences.PrefsSingleton.ShortcutsDesktop)
                {
                    c1CommandGo.Visible = true;
                    c1ToolBarGo.Dock = DockStyle.Top;
                    c1ToolBarGo.Visible = true;
                }
                else
                {
                    c1CommandGo.Visible = false;
                    c1ToolBarGo.Visible = false;
                    // In Basic mode, if neither Connections nor My Data is both selected and
                    // visible, the selection moves to Connections when that page is visible, else
                    // to My Data. For example, a selected Sites page with Connections visible
                    // moves to Connections. Other modes leave the selection alone.
                    if(Preferences.PrefsSingleton.AppMode == AppModeKey.Basic)
                    {
                        if(c1OBarLeftPgConnections.PageVisible || c1OBarLeftPgMyData.PageVisible)
                        {
                            if(!c1OBarLeftPgConnections.IsSelected || !c1OBarLeftPgConnections.PageVisible)
                            {
                                if(!c1OBarLeftPgMyData.IsSelected || !c1OBarLeftPgMyData.PageVisible)
                                {
                                    if(c1OBarLeftPgConnections.PageVisible)
                                    {
                                        c1OBarLeft.SelectedPage = c1OBarLeftPgConnections;
                                    }
                                    else
                                    {   
                                        c1OBarLeft.SelectedPage = c1OBarLeftPgMyData;
                                    }
                                }
                            }
                        }
                    }
                }

                #endregion Page Vanishing

                #region Messages

                // The status preference controls richBrief, and the diagnostic preference controls
                // richOutput.
                richBrief.Visible = Preferences.PrefsSingleton.MessagesStatus;
                richOutput.Visible = Preferences.PrefsSingleton.MessagesDiagnostic;
                
                // With both kinds of message off, the tab control is hidden and the bottom dock
                // shrinks to its minimum height and is disabled.
                if(!Preferences.PrefsSingleton.MessagesStatus && !Preferences.PrefsSingleton.MessagesDiagnostic)
                {
                    tabOutput.Visible = false;
                    c1CDockBottom.Height = Preferences.PrefsSingleton.DockBottomMinimum;
                    c1CDockBottom.Enabled = false;
                }
                else
                {
                    tabOutput.Visible = true;
                    // The saved height is restored only when the dock is at or below the minimum,
                    // so a taller height the user chose is kept.
                    if(c1CDockBottom.Height <= Preferences.PrefsSingleton.DockBottomMinimum)
                    {
                        c1CDockBottom.Height = Preferences.PrefsSingleton.DockBottom;
                    }
                    c1CDockBottom.Enabled = true;
                    if(!Preferences.PrefsSingleton.MessagesStatus)
                    {
                        // A null Parent is used as the test for whether a page is currently in
                        // TabPages. This branch leaves only the diagnostic page.
                        if(tabOutputPgStatus.Parent != null)
                        {
                            tabOutput.TabPages.Remove(tabOutputPgStatus);
                        }
                        if(tabOutputPgDiagnostic.Parent == null)
                        {
                            tabOutput.TabPages.Add(tabOutputPgDiagnostic);
                        }
                    }
                    else if(!Preferences.PrefsSingleton.MessagesDiagnostic)
                    {
                        // This is the mirror case and leaves only the status page.
                        if(tabOutputPgDiagnostic.Parent != null)
                        {
                            tabOutput.TabPages.Remove(tabOutputPgDiagnostic);
                        }
                        if(tabOutputPgStatus.Parent == null)
                        {
                            tabOutput.TabPages.Add(tabOutputPgStatus);
                        }
                    }
                    else
                    {	
                        // both shown then put status messages first
                        if(tabOutput.TabPages != null && tabOutput.TabPages.Count > 0)
                        {
                            if(tabOutputPgDiagnostic.Parent != null)
                            {
                                // The diagnostic page is removed only when it is first, so it can
                                // be re-added after status; for example, [Diagnostic] becomes []
                                // and then [Status, Diagnostic]. If it sits at a later index it
                                // stays where it is.
                                if(tabOutput.TabPages.IndexOf(tabOutputPgDiagnostic) == 0)
                                {
                                    tabOutput.TabPages.Remove(tabOutputPgDiagnostic);
                                }
                            }
                        }
                        if(tabOutputPgStatus.Parent == null)
                        {
                            tabOutput.TabPages.Add(tabOutputPgStatus);
                        }
                        if(tabOutputPgDiagnostic.Parent == null)
                        {
                            tabOutput.TabPages.Add(tabOutputPgDiagnostic);
                        }
                    }
                }

                #endregion Messages

                #region Preferences Screen Check

                // The data folder is reapplied only when the preference is non-empty, differs from
                // DataFolderPath ignoring case, and IsExistings[6] is set.
                if(Preferences.PrefsSingleton.DataFolder.Length > 0 && Preferences.PrefsSingleton.DataFolder.ToUpper() != DataFolderPath.ToUpper() && IsExistings[6])
                {
                    ApplyDataFolder();
                }

                #endregion Preferences Screen Check

                #region Connection Drivers in Explorer

                // The tree is walked only when the node chain down to the connection nodes exists.
                if((trNodes != null) && (trNodes.Connections.Node != null) && (trNodes.Connections.Node.Nodes != null))
                {
                    for(int i = 0; i < trNodes.Connections.Node.Nodes.Count; i++)
                    {
                        // Top-level nodes carry a MainConnection in Tag and their children carry a
                        // MainLogger. Each driver gets its own ApplyGlobalPreferences call. A node
                        // with any other Tag throws, which skips the remaining nodes.
                        MainConnection thisConnection = (MainConnection)(trNodes.Connections.Node.Nodes[i].Tag);
                        thisConnection.XDriver.ApplyGlobalPreferences();
                        for(int j = 0; j < trNodes.Connections.Node.Nodes[i].Nodes.Count; j++)
                        {
                            MainLogger thisLogger = (MainLogger)(trNodes.Connections.Node.Nodes[i].Nodes[j].Tag);
                            thisLogger.XDriver.ApplyGlobalPreferences();
                        }
                    }
                }

                #endregion Connection Drivers in Explorer
            }
            catch(Exception e)
            {
                // Controls changed before the failure keep their new settings, since nothing is
                // rolled back.
                Preferences.PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both);
            }
        }

        #endregion Functions
    }
}
