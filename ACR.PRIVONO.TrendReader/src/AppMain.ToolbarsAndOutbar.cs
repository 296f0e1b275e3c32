using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Security.Principal;

using ACR.PRIVONO.Communications;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.Asplash;
using C1.Win.C1Command;
using AxSHDocVw;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.LegacyFiles;
using ACR.PRIVONO.XConnections;
using ACR.PRIVONO.XLoggers;
using ACR.PRIVONO.Calibration;

namespace ACR.PRIVONO.TrendReader
{
    /// <summary>
    /// Summary description for AppMain.
    /// </summary>
    public partial class AppMain : System.Windows.Forms.Form
    {
        #region Events
        #region C1 Menu Events
        #region Help Menu
        #region Help Web
        /// <summary>
        /// Event handler for the Help|Web... menu selection.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="C1.Win.C1Command.ClickEventArgs"/> instance containing the event data.</param>
        private void c1CommandHelpWeb_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            try
            {
                // This pumps pending messages so the menu can close and repaint before the help
                // page is launched.
                Application.DoEvents();

                LaunchWebsite(myValues.HelpPage);

            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }

        #endregion
        #region Help About
        /// <summary>
        /// Event handler for the Help|About TrendReader... menu selection.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="C1.Win.C1Command.ClickEventArgs"/> instance containing the event data.</param>
        private void c1CommandHelpAbout_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            try
            {
                Application.DoEvents();
                // The splash screen is reused in about mode. IsAbout is set before Show, and Owner
                // keeps the dialog above this form and closes it together with the form. Show is
                // modeless, so this handler returns right away.
                AsplashScreen aSplash = new AsplashScreen(IsDemoState, DaysLeftCount);
                aSplash.IsAbout = true;
                aSplash.Owner = this;
                aSplash.Show();
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        #endregion
        #endregion
        #region Size Change
        /// <summary>
        /// Event handler for the File Toolbars Size Changed events.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void c1TLinkFile_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // A change in any toolbar's size reruns the full layout, so that wrapping tracks
                // the new widths. The File, Edit, View, Tools, Equations, Window and Help handlers
                // all route here.
                ToolbarsRelocater (sender, e);

            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Event handler for the Edit Toolbars Size Changed events.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void c1TLinkEdit_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                ToolbarsRelocater (sender, e);

            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Event handler for the View Toolbars Size Changed events.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void c1TLinkView_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                ToolbarsRelocater (sender, e);

            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Event handler for the Tools Toolbars Size Changed events.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void c1TLinkTools_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                ToolbarsRelocater (sender, e);

            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Event handler for the Equations Toolbars Size Changed events.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void c1TLinkEquations_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                ToolbarsRelocater (sender, e);

            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Event handler for the Window Toolbars Size Changed events.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void c1TLinkWindow_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                ToolbarsRelocater (sender, e);

            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Event handler for the Help Toolbars Size Changed events.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void c1TLinkHelp_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                ToolbarsRelocater (sender, e);

            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Relocates the toolbars
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ToolbarsRelocater(object sender, EventArgs e)
        {
            try
            {
                // The event arguments are not used. The overload without parameters does the work,
                // so it can also be called outside an event.
                ToolbarsRelocater ();

            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Relocates the toolbars
        /// </summary>
        private void ToolbarsRelocater()
        {
            try
            {
                Point pt = new Point (0,0);
                bool ckF = false,ckE = false,ckV = false,ckT = false,ckQ = false,ckA = false,ckL = false,ckW = false,ckHLP=false;

                // Every control docked in c1CDockMain is cast to C1ToolBar. Any other control type
                // there throws, and the catch below ends the whole layout pass. The flags record
                // which bars are currently docked, so floating or undocked bars are left where
                // they are.
                foreach (C1.Win.C1Command.C1ToolBar c in c1CDockMain.Controls)
                {
                    if (c.Name == c1ToolBarFile.Name) { ckF = true; }
                    if (c.Name == c1ToolBarEdit.Name) { ckE = true; }
                    if (c.Name == c1ToolBarView.Name) { ckV = true; }
                    if (c.Name == c1ToolBarTools.Name) { ckT = true; }
                    if (c.Name == c1ToolBarEquations.Name) { ckQ = true; }
                    if (c.Name == c1ToolBarActions.Name) { ckA = true; }
                    if (c.Name == c1ToolBarListActions.Name) { ckL = true; }
                    if (c.Name == c1ToolBarWindow.Name) { ckW = true; }
                    if (c.Name == c1ToolBarHelp.Name) { ckHLP = true; }
                }

                // This is a flow layout from left to right, in the fixed order File, Edit, View,
                // Tools, Equations, Window, Help. After each bar is placed, pt.X moves to that
                // bar's right edge. For example, with a dock 500 wide: File (200 wide) goes at
                // (0,0) and X becomes 200. Edit (250) goes at (200,0), since 450 < 500, and X
                // becomes 450. View (100) would reach 550, so it wraps to (0, View's height).
                if (ckF) { ToolbarRelocation (ref pt, c1ToolBarFile.Size); c1ToolBarFile.Location = pt; pt.X = c1ToolBarFile.Left + c1ToolBarFile.Width; }
                if (ckE) { ToolbarRelocation (ref pt, c1ToolBarEdit.Size); c1ToolBarEdit.Location = pt; pt.X = c1ToolBarEdit.Left + c1ToolBarEdit.Width; }
                if (ckV) { ToolbarRelocation (ref pt, c1ToolBarView.Size); c1ToolBarView.Location = pt; pt.X = c1ToolBarView.Left + c1ToolBarView.Width; }
                if (ckT) { ToolbarRelocation (ref pt, c1ToolBarTools.Size); c1ToolBarTools.Location = pt; pt.X = c1ToolBarTools.Left + c1ToolBarTools.Width; }
                if (ckQ) { ToolbarRelocation (ref pt, c1ToolBarEquations.Size); c1ToolBarEquations.Location = pt; pt.X = c1ToolBarEquations.Left + c1ToolBarEquations.Width; }
                if (ckW) { ToolbarRelocation (ref pt, c1ToolBarWindow.Size); c1ToolBarWindow.Location = pt; pt.X = c1ToolBarWindow.Left + c1ToolBarWindow.Width; }
                if (ckHLP) { ToolbarRelocation (ref pt, c1ToolBarHelp.Size); c1ToolBarHelp.Location = pt; pt.X = c1ToolBarHelp.Left + c1ToolBarHelp.Width; }
                
                // Actions and ListActions are not part of the flow. Each is put at the dock
                // origin, so if both are docked they sit at the same spot.
                pt = new Point (0,0);

                if (ckA) { c1ToolBarActions.Location = pt; }
                if (ckL) { c1ToolBarListActions.Location = pt; }

            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Toolbar Reloacation
        /// </summary>
        /// <param name="pt">The point to set the location of the toolbar.</param>
        /// <param name="barSize">The size of the bar.</param>
        private void ToolbarRelocation(ref Point pt, Size barSize)
        {
            try
            {
                // The test is >=, so a bar that would end exactly at the dock's right edge also
                // wraps. The row step uses the height of the bar being placed, not the tallest bar
                // in the current row. A bar wider than the whole dock still wraps even when X is
                // already 0, so it moves down one row.
                if ((pt.X + barSize.Width) >= c1CDockMain.Width)
                {
                    pt.X = 0;
                    pt.Y += barSize.Height;
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        #endregion
        #endregion
        #region Outbar event handlers
        /// <summary>
        /// Event handler for when the mouse clicks on the outbar.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void c1OBarLeft_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                bool found = false;
                // A shortcut page is tied to a top-level child of the TrendReader root by
                // comparing texts without regard to case. If nothing matches, the root itself is
                // selected. A null SelectedPage throws here and is reported by the catch.
                for (int i = 0; i < trNodes.TrendReaderRoot.Node.Nodes.Count; i++)
                {
                    if (trNodes.TrendReaderRoot.Node.Nodes[i].Text.ToUpper() == c1OBarLeft.SelectedPage.Text.ToUpper())
                    {
                        treeLeft.SelectedNode = trNodes.TrendReaderRoot.Node.Nodes[i];
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    treeLeft.SelectedNode = trNodes.TrendReaderRoot.Node;
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Event handler for the Outbar selection change event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void c1OBarLeft_SelectedPageChanged(object sender, EventArgs e)
        {
            try
            {
                // The last shortcut page is stored only once preferences are loaded, because this
                // event can fire before that point. Index 1 maps to Connections, 2 to Sites, 3 to
                // MyData and 4 to Desktop. Index 0 and any other value map to TrendReader.
                if (Preferences.IsPreferencesLoaded)
                {
                    switch (c1OBarLeft.SelectedIndex)
                    {
                        case 1:
                            Preferences.PrefsSingleton.ShortcutsLastIndex = ShortcutsBarKey.Connections;
                            break;
                        case 2:
                            Preferences.PrefsSingleton.ShortcutsLastIndex = ShortcutsBarKey.Sites;
                            break;
                        case 3:
                            Preferences.PrefsSingleton.ShortcutsLastIndex = ShortcutsBarKey.MyData;
                            break;
                        case 4:
                            Preferences.PrefsSingleton.ShortcutsLastIndex = ShortcutsBarKey.Desktop;
                            break;
                        default:
                            Preferences.PrefsSingleton.ShortcutsLastIndex = ShortcutsBarKey.TrendReader;
                            break;
                    }
                }
                //If the left treeview control has any nodes then find the selected node in the treeview and select it
                if (treeLeft.Nodes.Count > 0)
                {
                    //Find Match in trNodes and select treeview node       
                    bool found = false;
                    // i is the position of the matching child under the tree root, not the outbar
                    // index. PageChangeMatch switches on that tree position.
                    for (int i = 0; i < trNodes.TrendReaderRoot.Node.Nodes.Count; i++)
                    {
                        if (c1OBarLeft.SelectedPage != null)
                        {
                            if (trNodes.TrendReaderRoot.Node.Nodes[i].Text.ToUpper() == c1OBarLeft.SelectedPage.Text.ToUpper())
                            {
                                treeLeft.SelectedNode = trNodes.TrendReaderRoot.Node.Nodes[i];
                                PageChangeMatch (i);
                                found = true;
                                break;
                            }
                        }
                    }
                    if (!found)
                    {                        
                        treeLeft.SelectedNode = trNodes.TrendReaderRoot.Node;
                    }
                }
                
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Executes the Page Change match logic
        /// </summary>
        /// <param name="index">The index.</param>
        private void PageChangeMatch(int index)
        {
            try
            {
                switch (index)
                {
                    // Only Connections and Sites have buttons to highlight. The name passed in
                    // matches no button unless a button carries that same name, so in practice
                    // every connection button is set back to regular.
                    case 0: //Connections
                        //Highlight Matching Driver
                        PageConnectionsButtonSelect ("");
                        break;

                    case 1: //Sites
                        //Highlight Matching Site
                        PageSitesButtonSelect ("");
                        break;

                    case 2: //My Data
                        break;

                    case 3: //Desktop
                        break;
                } //End of Switch Statement           

            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Find matches for outbar selection upon tree view selection
        /// </summary>
        /// <param name="tempNode">Temporary node.</param>
        /// <param name="index">The index.</param>
        /// <returns>Boolean.  True found a match.</returns>
        private bool PageChangeFindMatch (TreeNode tempNode, int index)
        {
            bool bFound = false;
            try
            {
                // This walks up from tempNode until its parent is a root node. A node counts as a
                // match when its parent is a direct child of a root and that parent's text equals
                // the selected page's text. In other words, the matched node sits one level below
                // the page's tree node. A tempNode without a parent throws, and the method then
                // returns false.
                while (tempNode.Parent.Parent != null)
                {
                    if (tempNode.Parent.Parent.Parent == null && tempNode.Parent.Text.ToUpper() == c1OBarLeft.SelectedPage.Text.ToUpper())
                    {
                        bFound = true;

                        switch (index)
                        {
                            case 0: //Connections
                                // The matched node's text is used as the button name. For
                                // connections, that text has to equal the button's Name, which is
                                // the driver's LocalName, for the highlight to apply.
                                PageConnectionsButtonSelect (tempNode.Text);
                                break;

                            case 1: //Sites
                                PageSitesButtonSelect (tempNode.Text);
                                break;
                        } //End of Switch Statement                  
                    }
                    // Checking continues up the chain after a match. Because of the condition
                    // above, at most one ancestor level can satisfy it.
                    tempNode = tempNode.Parent;
                }

            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
            return bFound;
        }
        #endregion
        #endregion
        #region Public Methods

        #region Modifications
        /// <summary>
        /// Connectionses the name change.
        /// </summary>
        /// <param name="connName">The name of the driver whose treenode or treenode children may need to be changed.</param>
        /// <param name="siteName">The site name.</param>
        private void ConnectionsNameChange(string connName, string siteName)
        {
            try
            {
                //Change the connections panel button names
                PictureBox pb;
                Label sl;
                // Every control in panelLeftConns is assumed to be a PictureBox, as created by
                // PageConnectionsButtonAdder. A control of another type makes the cast throw and
                // stops the rename.
                for (int j = 0; j < panelLeftConns.Controls.Count; j++)
                {
                    pb = (PictureBox)panelLeftConns.Controls[j];
                    // The old name is matched without regard to case, and every button with that
                    // name is renamed, not only the first one.
                    if (pb.Name.ToUpper() == connName.ToUpper())
                    {
                        pb.Name = siteName;
                        if (pb.Controls.Count > 0)
                        {
                            // The label is expected at Controls[0], as added by
                            // PageConnectionsButtonAdder. Its Name is kept equal to the picture
                            // box's Name, because the click handlers may receive either control as
                            // the sender.
                            sl = ((Label)(pb.Controls[0]));
                            sl.Name = siteName;
                            sl.Text = siteName;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        #endregion
        #region Toggle Outbar

        /// <summary>
        /// If the outbar is closed, then open it. Set the focus to whatever.
        /// </summary>
        /// <param name="sendKey">The send key.</param>
        private void ToggleOutbar(LimbKey sendKey)
        {
            try
            {
                switch (sendKey)
                {
                    case LimbKey.TrendReaderRoot:
                        //Open the outbar and focus it on the TrendReaderRoot page              
                        if (c1OBarLeftPgTRS.PageVisible)
                        {
                            c1OBarLeftPgTRS.Visible = true;
                        }
                        else
                        {
                            if(treeLeft.Nodes != null && trNodes.TrendReaderRoot.Node != null)
                                treeLeft.SelectedNode = trNodes.TrendReaderRoot.Node;
                        }
                        break;
                    case LimbKey.Connections:
                        //Open the outbar and focus it on the Connections page
                        if (c1OBarLeftPgConnections.PageVisible)
                        {
                            c1OBarLeftPgConnections.Visible = true;
                        }
                        else
                        {
                            if (treeLeft.Nodes != null && trNodes.Connections.Node != null)
                                treeLeft.SelectedNode = trNodes.Connections.Node;
                        }
                        break;
                    case LimbKey.Sites:
                        //Open the outbar and focus it on the Sites page
                        if (c1OBarLeftPgSites.PageVisible)
                        {
                            c1OBarLeftPgSites.Visible = true;
                        }
                        else
                        {
                            if (treeLeft.Nodes != null && trNodes.Sites.Node != null)
                                treeLeft.SelectedNode = trNodes.Sites.Node;
                        }
                        break;
                    case LimbKey.MyData:
                        //Open the outbar and focus it on the MyData page
                        if (c1OBarLeftPgTRS.PageVisible)
                        {
                            c1OBarLeftPgMyData.Visible = true;
                        }
                        else
                        {
                            if (treeLeft.Nodes != null && trNodes.MyData.Node != null)
                                treeLeft.SelectedNode = trNodes.MyData.Node;
                        }
                        break;
                    case LimbKey.Desktop:
                        //Open the outbar and focus it on the Desktop page
                        if (c1OBarLeftPgDesktop.PageVisible)
                        {
                            c1OBarLeftPgDesktop.Visible = true;
                        }
                        else
                        {
                            // Desktop is selected only when the first root node has more than
                            // three children, meaning the Desktop node is present as a fourth
                            // child.
                            if (treeLeft.Nodes != null && trNodes.Desktop.Node != null && treeLeft.Nodes[0].Nodes.Count > 3)
                                treeLeft.SelectedNode = trNodes.Desktop.Node;
                        }
                        break;
                    default:
                        //Open the outbar and focus it on the TrendReaderRoot page              
                        if (c1OBarLeftPgTRS.PageVisible)
                        {
                            c1OBarLeftPgTRS.Visible = true;
                        }
                        else
                        {
                            if (treeLeft.Nodes != null && trNodes.TrendReaderRoot.Node != null)
                                treeLeft.SelectedNode = trNodes.TrendReaderRoot.Node;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        #endregion
        #region Panel Handlers

        #region Panel Buttons
        /// <summary>
        /// Event handler For the connections page panel controls mouse down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void PageConnectionsMouseDownHandler(object sender, MouseEventArgs e)
        {
            try
            {
                PageConnectionsNodeSelector (ref sender);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Event handler For the connections page panel controls click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PageConnectionsClickHandler(object sender, EventArgs e)
        {
            try
            {
                PageConnectionsNodeSelector (ref sender);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Event handler For the connections page panel controls double click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PageConnectionsDoubleClickHandler(object sender, EventArgs e)
        {
            try
            {
                // The node is selected first, so the scan below runs on the tree's SelectedNode.
                // If no connection matches the clicked button, the selection stays unchanged and
                // the scan uses whatever node was already selected.
                PageConnectionsNodeSelector(ref sender);
                TreeNode temp = treeLeft.SelectedNode;
                //Scan the port for loggers
                ScanPortForLoggers(ref temp, true, 0);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Adds the button.
        /// </summary>
        /// <param name="connM">The driver M index for the button.</param>
        /// <param name="connImageIndex">The image index.</param>
        private void PageConnectionsButtonAdder(MainConnection connM, int connImageIndex)
        {
            try
            {
                //Top Panel
                PictureBox pb = new PictureBox();
                pb.SizeMode = PictureBoxSizeMode.CenterImage;
                pb.Image = this.imageListIconL.Images[connImageIndex];
                pb.Height = 64;
                pb.Dock = DockStyle.Top;
                // Name holds the driver's LocalName and is the key that
                // PageConnectionsNodeSelector and the highlight methods compare without regard to
                // case. Tag keeps the ConnectionName.
                pb.Name = connM.XDriver.LocalName;
                pb.Tag = connM.XDriver.ConnectionName;
                // Label
                Label lbl = new Label();
                lbl.Height = 16;
                // The label is docked at the bottom inside the 64-high picture box, which leaves a
                // 16-high caption strip under the centred icon.
                lbl.Dock = DockStyle.Bottom;
                lbl.Text = connM.XDriver.LocalName;
                lbl.TextAlign = ContentAlignment.MiddleCenter;
                lbl.Name = connM.XDriver.LocalName;
                lbl.Tag = connM.XDriver.ConnectionName;
                // Add Controls
                pb.Controls.Add(lbl);
                panelLeftConns.Controls.Add(pb);
                // With DockStyle.Top, the z-order decides where a docked control stacks.
                // BringToFront sets this button's place relative to the buttons already in the
                // panel.
                pb.BringToFront();
                // Add Event Handlers
                pb.Click += new EventHandler(PageConnectionsClickHandler);
                pb.DoubleClick += new EventHandler(PageConnectionsDoubleClickHandler);
                pb.MouseDown += new MouseEventHandler(PageConnectionsMouseDownHandler);
                lbl.Click += new EventHandler(PageConnectionsClickHandler);
                lbl.DoubleClick += new EventHandler(PageConnectionsDoubleClickHandler);
                lbl.MouseDown += new MouseEventHandler(PageConnectionsMouseDownHandler);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Marks the connection's button as pressed
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void PageConnectionsButtonPressed(ref object sender)
        {
            try
            {
                Control ctrl = (Control)sender;
                PictureBox pb;

                FontStyle regular = System.Drawing.FontStyle.Regular;
                FontStyle bold = System.Drawing.FontStyle.Bold;

                // After this loop exactly the buttons whose Name matches the sender's Name are
                // bold, and all others are regular. A button without a label is skipped.
                for (int i = 0; i < panelLeftConns.Controls.Count; i++)
                {
                    pb = (PictureBox)panelLeftConns.Controls[i];
                    if (pb.Controls.Count > 0)
                    {
                        if (ctrl.Name.ToUpper() == pb.Name.ToUpper())
                        {
                            // A new Font is built from the label's current font, with only the
                            // style changed.
                            pb.Controls[0].Font = new System.Drawing.Font(pb.Controls[0].Font, bold);
                        }
                        else
                        {
                            pb.Controls[0].Font = new System.Drawing.Font(pb.Controls[0].Font, regular);
                        }
                    }
                    
                }

            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        /// <summary>
        /// Select the specified button .
        /// </summary>
        /// <param name="name">The connection name.</param>
        private void PageConnectionsButtonSelect(string name)
        {
            try
            {
                PictureBox pb;

                FontStyle regular = System.Drawing.FontStyle.Regular;
                FontStyle bold = System.Drawing.FontStyle.Bold;

                for (int i = 0; i < panelLeftConns.Controls.Count; i++)
                {
                    pb = (PictureBox)panelLeftConns.Controls[i];
                    if (pb.Controls.Count > 0)
                    {
                        if (name.ToUpper() == pb.Name.ToUpper())
                        {                            
                            pb.Controls[0].Font = new System.Drawing.Font(pb.Controls[0].Font, bold);
                        }
                        else
                        {
                            pb.Controls[0].Font = new System.Drawing.Font(pb.Controls[0].Font, regular);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        #endregion
        #region Node Selector
        /// <summary>
        /// Handles the outbar connetions pane controls click and double click events.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void PageConnectionsNodeSelector(ref object sender)
        {
            try
            {
                Control ctrl = (Control)sender;

                MainConnection connM;
                // Each child of the Connections node must carry a MainConnection in Tag. Any other
                // tag makes the cast throw, and the catch stops the search. The first node whose
                // driver LocalName matches the sender's Name wins, and only then is the button
                // shown as pressed.
                foreach (TreeNode Node in trNodes.Connections.Node.Nodes)
                {
                    connM = (MainConnection)Node.Tag;
                    if (connM.XDriver.LocalName.ToUpper() == ctrl.Name.ToUpper())
                    {
                        treeLeft.SelectedNode = Node;
                        PageConnectionsButtonPressed(ref sender);

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.TextBox, true);
            }
        }
        #endregion 

        #endregion        
        #endregion
    }
}
