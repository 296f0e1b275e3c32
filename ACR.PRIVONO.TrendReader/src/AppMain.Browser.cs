/*
 * Keeps back, forward and refresh state for two location histories, desktop and folder, each held
 * in a browse-info object as a NodeList with a ListIndex cursor. BrowserNavigatePreToggle clears
 * histories and their combo boxes. For folder navigation it then records the new location through
 * AddToNodeList and calls BrowserNavigateToggle. BrowserNavigateToggle clamps the cursor and sets
 * the enabled state of the Back, Forward and Refresh commands from it. BrowserRefreshHandler
 * either reloads the web browser control or uses BrowserNavigateNodeCheck to validate the cursor
 * before putting the current entry into the combo text and refreshing the data tree and list.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using AxSHDocVw;
using SHDocVw;
using C1.Win.C1Command;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TrendReader
{
    public partial class AppMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true only when the chosen history's ListIndex points at an existing entry,
        /// telling the caller it may read NodeList[ListIndex]. Otherwise it repairs the index and
        /// returns false, so the caller skips reading the list on this call. Forward decrements the
        /// index and Back increments it, undoing a step that went past an end. For example, with 3
        /// entries and ListIndex 3 after Forward, the index becomes 2; with ListIndex -1 after
        /// Back, it becomes 0. An empty list sets the index to -1.
        /// </summary>
        private bool BrowserNavigateNodeCheck(CommandStateChangeKey browseDirection, bool isDesktop)
        {
            bool isRefresh = false;
            try
            {
                if (isDesktop)
                {
                    if (myDesktopBrowseInfo.NodeList.Count > 0)
                    {
                        if ((myDesktopBrowseInfo.ListIndex >= 0) && (myDesktopBrowseInfo.ListIndex < myDesktopBrowseInfo.NodeList.Count))
                        {
                            // index okay
                            isRefresh = true;
                        }
                        else
                        {
                            switch (browseDirection)
                            {
                                case CommandStateChangeKey.NavigateForward: myDesktopBrowseInfo.ListIndex--; break;
                                case CommandStateChangeKey.NavigateBack: myDesktopBrowseInfo.ListIndex++; break;
                            }
                            // Any direction other than Forward or Back leaves the index unchanged,
                            // so an out-of-range index reaches here and snaps to the last entry.
                            // For example, with 3 entries and index 5, the index becomes 2; with
                            // an empty list it would be -1, but that case never reaches this
                            // branch.
                            if ((myDesktopBrowseInfo.ListIndex < 0) || (myDesktopBrowseInfo.ListIndex >= myDesktopBrowseInfo.NodeList.Count))
                            {
                                myDesktopBrowseInfo.ListIndex = myDesktopBrowseInfo.NodeList.Count - 1;
                                // adjust index
                            }
                        }
                    }
                    else
                    {
                        myDesktopBrowseInfo.ListIndex = -1;
                    }
                }
                else
                {
                    if (myFolderBrowseInfo.NodeList.Count > 0)
                    {
                        if ((myFolderBrowseInfo.ListIndex >= 0) && (myFolderBrowseInfo.ListIndex < myFolderBrowseInfo.NodeList.Count))
                        {
                            // index okay
                            isRefresh = true;
                        }
                        else
                        {
                            switch (browseDirection)
                            {
                                case CommandStateChangeKey.NavigateForward: myFolderBrowseInfo.ListIndex--; break;
                                case CommandStateChangeKey.NavigateBack: myFolderBrowseInfo.ListIndex++; break;
                            }
                            if ((myFolderBrowseInfo.ListIndex < 0) || (myFolderBrowseInfo.ListIndex >= myFolderBrowseInfo.NodeList.Count))
                            {
                                myFolderBrowseInfo.ListIndex = myFolderBrowseInfo.NodeList.Count - 1;
                                // adjust index
                            }
                        }
                    }
                    else
                    {
                        myFolderBrowseInfo.ListIndex = -1;
                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ViewLogFileOnly, true);
            }
            return isRefresh;
        }
        /// <summary>
        /// Non-folder navigation clears both histories. Folder navigation keeps the history
        /// selected by isDesktop and clears the other one: desktop clears the folder history,
        /// folder clears the desktop history. It then appends the new location to the kept history.
        /// </summary>
        private void BrowserNavigatePreToggle(bool isFolderNavigation, bool isDesktop)
        {
            try
            {
                if ((isFolderNavigation == false) || (isDesktop == true))
                {
                    comboFolder.Items.Clear();
                    myFolderBrowseInfo.NodeList.Clear();
                    myFolderBrowseInfo.ListIndex = -1;
                }
                if ((isFolderNavigation == false) || (isDesktop == false))
                {
                    comboDesktop.Items.Clear();
                    myDesktopBrowseInfo.NodeList.Clear();
                    myDesktopBrowseInfo.ListIndex = -1;
                }
                if (isFolderNavigation)
                {
                    // AddToNodeList has to run before BrowserNavigateToggle so that the button
                    // states and the index clamp take the new entry into account.
                    AddToNodeList(isDesktop);
                    BrowserNavigateToggle(isDesktop);
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ViewLogFileOnly, true);
            }
            return;
        }
        /// <summary>
        /// Slot 0 of enables drives Back, slot 1 Forward and slot 2 Refresh. Refresh ends up
        /// enabled in every branch. With more than one entry, the index is clamped into range, Back
        /// is enabled unless the index is first and Forward unless it is last. For example, with 4
        /// entries, index 0 enables only Forward, and index 3 enables only Back. A single entry
        /// forces index 0 with both arrows off, and an empty list sets index -1.
        /// </summary>
        private void BrowserNavigateToggle(bool isDesktop)
        {
            try
            {
                bool[] enables = new bool[3];
                if (isDesktop)
                {
                    if (myDesktopBrowseInfo.NodeList.Count > 1)
                    {
                        enables[2] = true;
                        if (myDesktopBrowseInfo.ListIndex < 0)
                        {
                            myDesktopBrowseInfo.ListIndex = 0;
                            // adjust index
                        }
                        else if (myDesktopBrowseInfo.ListIndex >= myDesktopBrowseInfo.NodeList.Count)
                        {
                            myDesktopBrowseInfo.ListIndex = myDesktopBrowseInfo.NodeList.Count - 1;
                            // adjust index
                        }
                        if (myDesktopBrowseInfo.ListIndex > 0)
                        {
                            enables[0] = true;
                        }
                        if (myDesktopBrowseInfo.ListIndex < (myDesktopBrowseInfo.NodeList.Count - 1))
                        {
                            enables[1] = true;
                        }
                    }
                    else if (myDesktopBrowseInfo.NodeList.Count == 1)
                    {
                        enables[2] = true;
                        myDesktopBrowseInfo.ListIndex = 0;
                        // adjust and disable
                    }
                    else
                    {
                        enables[2] = true;
                        myDesktopBrowseInfo.ListIndex = -1;
                        // disable
                    }
                }
                else
                {
                    if (myFolderBrowseInfo.NodeList.Count > 1)
                    {
                        enables[2] = true;
                        if (myFolderBrowseInfo.ListIndex < 0)
                        {
                            myFolderBrowseInfo.ListIndex = 0;
                            // adjust index
                        }
                        else if (myFolderBrowseInfo.ListIndex >= myFolderBrowseInfo.NodeList.Count)
                        {
                            myFolderBrowseInfo.ListIndex = myFolderBrowseInfo.NodeList.Count - 1;
                            // adjust index
                        }
                        if (myFolderBrowseInfo.ListIndex > 0)
                        {
                            enables[0] = true;
                        }
                        if (myFolderBrowseInfo.ListIndex < (myFolderBrowseInfo.NodeList.Count - 1))
                        {
                            enables[1] = true;
                        }
                    }
                    else if (myFolderBrowseInfo.NodeList.Count == 1)
                    {
                        enables[2] = true;
                        myFolderBrowseInfo.ListIndex = 0;
                        // adjust and disable
                    }
                    else
                    {
                        enables[2] = true;
                        myFolderBrowseInfo.ListIndex = -1;
                        // disable
                    }
                }
                // These run after either branch, so the three commands always reflect the history
                // that was just examined.
                c1CommandViewGoToBack.Enabled = enables[0];
                c1CommandViewGoToForward.Enabled = enables[1];
                c1CommandViewRefresh.Enabled = enables[2];
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ViewLogFileOnly, true);
            }
            return;
        }
        /// <summary>
        /// Any exception in this method is ignored without a prompt, unlike the other navigation
        /// methods.
        /// </summary>
        private void BrowserRefreshHandler(CommandStateChangeKey browseDirection, bool isWeb, bool isDesktop)
        {
            try
            {
                if (isWeb)
                {
                    // The refresh level must be boxed in an object because Refresh2 takes it by
                    // reference; 3 is the WebBrowser REFRESH_COMPLETELY level, which reloads
                    // without using cached content.
                    object oRefreshLevel = 3;
                    axWBrowser.Refresh2(ref oRefreshLevel);
                }
                else
                {
                    // Only a valid index leads to the combo text being set. An invalid one is
                    // repaired by the check, but the combo keeps its old text.
                    if (BrowserNavigateNodeCheck(browseDirection, isDesktop))
                    {
                        if (isDesktop)
                        {
                            // The combo text is set to the current history entry, cast to string,
                            // because NodeList holds untyped objects.
                            comboDesktop.Text = (string)myDesktopBrowseInfo.NodeList[myDesktopBrowseInfo.ListIndex];
                        }
                        else
                        {
                            comboFolder.Text = (string)myFolderBrowseInfo.NodeList[myFolderBrowseInfo.ListIndex];
                        }
                    }
                    // The tree and list refresh runs whether or not the history index was valid,
                    // but only when a left-tree node is selected.
                    if (treeLeft.SelectedNode != null)
                    {
                        TreeNode trvNode = treeLeft.SelectedNode;
                        // Both refresh calls depend on flag 6 of IsExistings; when it is false,
                        // nothing is redrawn.
                        if (IsExistings[6] == true)
                        {
                            // The node is copied to a local first because RefreshDataTree takes it
                            // by reference and a property cannot be passed that way.
                            RefreshDataTree(ref trvNode, myTrackerInfo.IndexFocus);
                            RefreshDataList();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return;
        }
    }
}
