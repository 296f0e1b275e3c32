/*
 * Event handlers for the main form's right-hand tree, status bar, output tabs, three rich text
 * boxes, the data list view and the URL and folder combo boxes. A drag starts in lvData_ItemDrag:
 * ListDataDragPrep matches each selected list item by name to a child of treeLeft's selected node
 * and classifies it with IdentifyFileIndex. Accepted items go into the shared
 * myTrackerInfo.WorkList, and rejected items are deselected. treeRight_DragEnter and
 * treeRight_DragOver then read myTrackerInfo, set by mouse-down and item-drag handlers, to decide
 * whether the tree accepts a Move. The rich text handlers recompute which edit commands are
 * enabled through RichEnabler. Each handler with a body reports exceptions through PromptErrorMsg
 * instead of letting them reach the message loop.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Management;

using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.Calibration;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.LegacyFiles;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.Sites;

using SHDocVw;

namespace ACR.PRIVONO.TrendReader
{
    public partial class AppMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// The drop is handed to TreeRightDragDropHandler, which receives none of the event data,
        /// so what it moves has to come from form state set during the drag, such as the WorkList
        /// built when the drag started.
        /// </summary>
        private void treeRight_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                TreeRightDragDropHandler();
            }
            catch (System.Exception ex)
            {
                // Passes the exception with the current method's name and its declaring type's
                // name, so the report identifies which handler failed; the same pattern appears in
                // every handler below.
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        /// <summary>
        /// Decides whether treeRight accepts the drag. There are two paths: a drag from the list
        /// view is accepted when the WorkList is non-empty, and a drag from a tracked control is
        /// accepted when the tracker's file key is one of the two listed kinds; otherwise e.Effect
        /// is left unset and the drop is refused.
        /// </summary>
        private void treeRight_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // Source controls and file kinds accepted by the second path, checked pairwise in
                // the loops below.
                AppMain.TrackerKey[] tmpTrackerKey = { AppMain.TrackerKey.ListMid, AppMain.TrackerKey.TreeMid };
                AppMain.LimbIndexKey[] tmpLimbIndexKey = { AppMain.LimbIndexKey.DataFileDLForTRW, AppMain.LimbIndexKey.DesktopFileDLForTRW };

                if (TrackerControlFocus(AppMain.TrackerKey.ListMid))
                {
                    // An empty WorkList means ListDataDragPrep accepted none of the selected
                    // items, so the tree refuses the drag.
                    if (myTrackerInfo.WorkList.Count <= 0) return;

                    e.Effect = DragDropEffects.Move;

                    // Control.MousePosition is in screen coordinates, so it is converted to
                    // treeRight client coordinates before TreeDragScroll uses it.
                    TreeDragScroll(ref treeRight, treeRight.PointToClient(Control.MousePosition));
                    return;
                }

                for (int ctlIdx = 0; ctlIdx < tmpTrackerKey.Length; ctlIdx++)
                {
                    if (TrackerControlFocus(tmpTrackerKey[ctlIdx]))
                    {
                        for (int FileIdx = 0; FileIdx < tmpLimbIndexKey.Length; FileIdx++)
                        {
                            if (TrackerIndexFocus(tmpLimbIndexKey[FileIdx]))
                            {
                                e.Effect = DragDropEffects.Move;

                                TreeDragScroll(ref treeRight, treeRight.PointToClient(Control.MousePosition));
                                return;
                            }
                        }
                        // Once a focused control matches, the search ends here even if neither
                        // file key matched, leaving the effect unset.
                        return;
                    }
                }
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        /// <summary>
        /// Repeats the DragEnter decision on every mouse move over the tree, so the effect and the
        /// scrolling are refreshed while the cursor moves; a change to the acceptance rules must be
        /// made in both handlers.
        /// </summary>
        private void treeRight_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                AppMain.TrackerKey[] tmpTrackerKey = { AppMain.TrackerKey.ListMid, AppMain.TrackerKey.TreeMid };
                AppMain.LimbIndexKey[] tmpLimbIndexKey = { AppMain.LimbIndexKey.DataFileDLForTRW, AppMain.LimbIndexKey.DesktopFileDLForTRW };

                if (TrackerControlFocus(AppMain.TrackerKey.ListMid))
                {
                    if (myTrackerInfo.WorkList.Count <= 0) return;

                    e.Effect = DragDropEffects.Move;

                    TreeDragScroll(ref treeRight, treeRight.PointToClient(Control.MousePosition));
                    return;
                }

                for (int ctlIdx = 0; ctlIdx < tmpTrackerKey.Length; ctlIdx++)
                {
                    if (TrackerControlFocus(tmpTrackerKey[ctlIdx]))
                    {
                        for (int FileIdx = 0; FileIdx < tmpLimbIndexKey.Length; FileIdx++)
                        {
                            if (TrackerIndexFocus(tmpLimbIndexKey[FileIdx]))
                            {
                                e.Effect = DragDropEffects.Move;

                                TreeDragScroll(ref treeRight, treeRight.PointToClient(Control.MousePosition));
                                return;
                            }
                        }
                        return;
                    }
                }
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        /// <summary>
        /// The try block is empty, so this handler has no effect on key presses.
        /// </summary>
        private void treeRight_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        /// <summary>
        /// Selects the node under the cursor and records the tree as the focused tracker control
        /// with the pressed button, which the drag handlers later test through myTrackerInfo. A
        /// click on empty space leaves the selection and the tracker unchanged.
        /// </summary>
        private void treeRight_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // GetNodeAt expects client coordinates, so the current screen cursor position is
                // converted before the lookup.
                System.Windows.Forms.TreeNode tmpSelectedNode = treeRight.GetNodeAt(treeRight.PointToClient(Control.MousePosition));

                if (tmpSelectedNode != null)
                {
                    treeRight.SelectedNode = tmpSelectedNode;
                    myTrackerInfo.ControlFocus = AppMain.TrackerKey.TreeRight;
                    myTrackerInfo.MouseButton = e.Button;
                }

                // Runs pending window messages before the handler returns, such as those caused by
                // the selection change.
                Application.DoEvents();
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        /// <summary>
        /// Mirrors every non-empty status bar text to PromptMsg. The title comes from
        /// statusMain.Tag when it is set, and otherwise from the resourced GraphMessage text.
        /// </summary>
        private void statusMain_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                string tmpMessage = myMessages.GraphMessage.ResourcedValue;

                string tmpStatusMsg = statusMain.Text;

                if (tmpStatusMsg != null && tmpStatusMsg.Length > 0)
                {
                    // Tag is cast directly, so a non-string Tag throws InvalidCastException, which
                    // is caught and reported below.
                    if (statusMain.Tag != null) tmpMessage = (string)statusMain.Tag;

                    // The title and the status text are each passed twice, once for each pair of
                    // parameters.
                    ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(tmpMessage, tmpMessage, tmpStatusMsg, tmpStatusMsg, 1);
                }
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        private void pictureInfo_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Remembers in preferences which log tab was last shown.
        /// </summary>
        private void tabOutput_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                int tmpTabIndex = tabOutput.SelectedIndex;

                // Only tab index 1 maps to Brief; any other index, including -1 when no tab is
                // selected, maps to Output.
                if (tmpTabIndex == 1) ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.MessageLastIndex = ACR.PRIVONO.TRPublic.MessageLogKey.Brief;
                else ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.MessageLastIndex = ACR.PRIVONO.TRPublic.MessageLogKey.Output;
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }

        /// <summary>
        /// The handlers below all pass false on Enter and SelectionChanged and true on Leave, so
        /// edit commands reflect the focused box's text and selection and are all disabled once
        /// focus leaves.
        /// </summary>
        private void richOverlay_Enter(object sender, System.EventArgs e)
        {
            try
            {
                RichEnabler(ref richOverlay, false);
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        private void richOverlay_Leave(object sender, System.EventArgs e)
        {
            try
            {
                RichEnabler(ref richOverlay, true);
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        /// <summary>
        /// The clicked link's text is passed unchanged to LaunchWebsite.
        /// </summary>
        private void richOverlay_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
        {
            try
            {
                LaunchWebsite(e.LinkText);
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        private void richOverlay_SelectionChanged(object sender, System.EventArgs e)
        {
            try
            {
                RichEnabler(ref richOverlay, false);
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        private void richOutput_Enter(object sender, System.EventArgs e)
        {
            try
            {
                RichEnabler(ref richOutput, false);
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        private void richOutput_Leave(object sender, System.EventArgs e)
        {
            try
            {
                RichEnabler(ref richOutput, true);
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        private void richOutput_SelectionChanged(object sender, System.EventArgs e)
        {
            try
            {
                RichEnabler(ref richOutput, false);
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        private void richBrief_Enter(object sender, System.EventArgs e)
        {
            try
            {
                RichEnabler(ref richBrief, false);
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        private void richBrief_Leave(object sender, System.EventArgs e)
        {
            try
            {
                RichEnabler(ref richBrief, true);
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        private void richBrief_SelectionChanged(object sender, System.EventArgs e)
        {
            try
            {
                RichEnabler(ref richBrief, false);
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }

        /// <summary>
        /// Computes five edit command flags from the box's text and selection and hands them to
        /// EditToggle. Only the Cut and Select All slots are ever set here; the other three always
        /// stay false. Example: with text "abc" and "ab" selected, Select All and Cut are enabled.
        /// With "abc" fully selected, only Cut is enabled. With nothing selected, only Select All
        /// is enabled. With empty text or isDisableAll true, nothing is enabled.
        /// </summary>
        private void RichEnabler(ref System.Windows.Forms.RichTextBox richTemp, bool isDisableAll)
        {
            try
            {
                // Its length must match the five slots EditToggle reads, indexed through
                // RichCommandKey.
                bool[] isEnabled = new bool[5];

                //0=Undo
                //1=Cut
                //2=Paste
                //3=Select All
                //4=Delete

                if (!isDisableAll && richTemp.Text.Length > 0)
                {
                    // Equal lengths mean the whole text is already selected, so Select All is left
                    // disabled and only Cut is offered.
                    if (richTemp.Text.Length == richTemp.SelectedText.Length)
                    {
                        isEnabled[(int)RichCommandKey.CutKey] = true;
                    }
                    else
                    {
                        isEnabled[(int)RichCommandKey.SelectAll] = true;
                        if (richTemp.SelectedText.Length > 0)
                        {
                            isEnabled[(int)RichCommandKey.CutKey] = true;
                        }
                    }
                }

                EditToggle(isEnabled);
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }

        /// <summary>
        /// Sorts the list by the clicked column, but only when the main data folder exists.
        /// Assigning ListViewItemSorter makes the ListView sort right away, and a new CompareLVI
        /// for the clicked column is built on each click.
        /// </summary>
        private void lvData_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            try
            {
                if (IsExistings[(int)FolderKey.MainDataFolder])
                {
                    this.lvData.ListViewItemSorter = new CompareLVI(e.Column);
                }
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        /// <summary>
        /// Moves treeLeft's selection down into the first child whose text matches a selected list
        /// item, ignoring case through ToUpper. Child order decides which match wins.
        /// </summary>
        private void lvData_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                bool isExisting = false;

                if (treeLeft.SelectedNode != null)
                {
                    for (int nodeIdx = 0; nodeIdx < treeLeft.SelectedNode.Nodes.Count; nodeIdx++)
                    {
                        for (int lviIdx = 0; lviIdx < this.lvData.SelectedItems.Count; lviIdx++)
                        {
                            if (treeLeft.SelectedNode.Nodes[nodeIdx].Text.ToUpper() == lvData.SelectedItems[lviIdx].Text.ToUpper())
                            {
                                // Once this runs, SelectedNode refers to the child, so both loops
                                // must stop at once; otherwise the outer loop's bounds would be
                                // read from the new node's children.
                                treeLeft.SelectedNode = treeLeft.SelectedNode.Nodes[nodeIdx];

                                isExisting = true;
                                break;
                            }
                        }

                        if (isExisting) break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        private void lvData_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
        }
        private void lvData_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
        }
        private void lvData_DragLeave(object sender, System.EventArgs e)
        {
        }
        private void lvData_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
        }
        /// <summary>
        /// Starts a drag from the list view. It records the list as the focused control with the
        /// pressed button, clears PathInfo, then builds the WorkList from treeLeft's selected node.
        /// DoDragDrop runs only when at least one item was accepted; it does not return until the
        /// drag ends, and it carries only the dragged item as data.
        /// </summary>
        private void lvData_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            try
            {
                myTrackerInfo.ControlFocus = AppMain.TrackerKey.ListMid;
                myTrackerInfo.MouseButton = e.Button;
                myTrackerInfo.PathInfo = "";

                if (treeLeft.SelectedNode != null)
                {
                    System.Windows.Forms.TreeNode tmpSelectedNode = treeLeft.SelectedNode;

                    ListDataDragPrep(ref tmpSelectedNode);

                    if (myTrackerInfo.WorkList.Count > 0)
                        this.DoDragDrop(e.Item, System.Windows.Forms.DragDropEffects.Move);
                }
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        private void lvData_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }
        private void lvData_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }
        /// <summary>
        /// Records the list view as the focused control, which the treeRight drag handlers test
        /// before accepting a drop.
        /// </summary>
        private void lvData_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                myTrackerInfo.ControlFocus = AppMain.TrackerKey.ListMid;
                myTrackerInfo.MouseButton = e.Button;
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        /// <summary>
        /// Rebuilds myTrackerInfo.WorkList from the list view's selection. Each selected item is
        /// matched by case-insensitive name to the first child of selectedNode with the same text,
        /// and that child is classified by IdentifyFileIndex. When the main data folder does not
        /// exist, limbIndex stays 0, which matches no accepting case, so every item is rejected.
        /// Rejected items, and items with no matching node, are deselected once the loop ends. The
        /// cursor shows a wait state until the finally block restores it.
        /// </summary>
        private void ListDataDragPrep(ref System.Windows.Forms.TreeNode selectedNode)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                bool isExisting = false;
                // Holds the list indexes of rejected items. They are deselected only after the
                // loop, because deselecting removes an item from SelectedItems and would shift the
                // positions the loop is indexing.
                ArrayList myInvalidCantons = new ArrayList();

                myTrackerInfo.WorkList.Clear();

                for (int lviIdx = 0; lviIdx < lvData.SelectedItems.Count; lviIdx++)
                {
                    isExisting = false;

                    for (int nodeIdx = 0; nodeIdx < selectedNode.Nodes.Count; nodeIdx++)
                    {
                        if (lvData.SelectedItems[lviIdx].Text.ToUpper() == selectedNode.Nodes[nodeIdx].Text.ToUpper())
                        {
                            System.Windows.Forms.TreeNode indexedNode = selectedNode.Nodes[nodeIdx];

                            int limbIndex = 0;

                            if (IsExistings[(int)FolderKey.MainDataFolder])
                                IdentifyFileIndex(ref indexedNode, ref limbIndex);

                            // The value is a limb key times ten plus a type offset from
                            // IdentifyFileIndex; for example, key 5 gives 50 for a directory and
                            // 51 for a data file. Only 50, 51, 55, 56, 60, 61, 65 and 66 accept
                            // the item; the listed others and any unlisted value leave isExisting
                            // false.
                            switch (limbIndex)
                            {
                                case 51: //DataFileDLForTRW
                                case 61: //DesktopFileDLForTRW
                                    isExisting = true;
                                    break;

                                case 55: //XConnLoggerLegacyChildForTRW
                                case 65: //XConnLoggerLegacyChildForTRW
                                    isExisting = true;
                                    break;

                                case 56: //XConnLoggerNativeChildForTRW
                                case 66: //XConnLoggerNativeChildForTRW
                                    isExisting = true;
                                    break;

                                case 50: //DataFileChildForTRW //0 value
                                case 60: //EquationFileChildForTRW //0 value
                                    isExisting = true;
                                    break;

                                case 52: //EquationFileLegacyForTRW
                                    break;
                                case 53: //EquationFileNativeForTRW
                                    break;

                                case 54: //XConnFileChildForTRW
                                    break;

                                case 62: //EquationFileLegacyForTRW
                                    break;
                                case 63: //EquationFileNativeForTRW
                                    break;

                                case 64:
                                    break;
                            }

                            // The name matched but the kind is refused, so the search over nodes
                            // stops and the item is recorded as rejected below.
                            if (!isExisting) break;

                            WorkListInfo tmpWorkList = new WorkListInfo();

                            // Numbers entries by their position in the WorkList before they are
                            // added, so they run 0, 1, 2 in selection order.
                            tmpWorkList.ListIndex = myTrackerInfo.WorkList.Count;
                            tmpWorkList.WorkNode = selectedNode.Nodes[nodeIdx];
                            // Fetches the item through Items by its index, which yields the same
                            // item as the selected one at this position.
                            tmpWorkList.WorkItem = lvData.Items[lvData.SelectedItems[lviIdx].Index];
                            tmpWorkList.IndexKey = (LimbIndexKey)limbIndex;

                            myTrackerInfo.WorkList.Add(tmpWorkList);

                            break;
                        }
                    }

                    if (!isExisting) myInvalidCantons.Add(lvData.SelectedItems[lviIdx].Index);
                }

                // The range check skips any stored index that no longer falls inside the list's
                // items.
                for (int myIdx = 0; myIdx < myInvalidCantons.Count; myIdx++)
                {
                    if (lvData.Items.Count > 0)
                    {
                        int listIndex = (int)myInvalidCantons[myIdx];

                        if (listIndex >= 0 && listIndex < lvData.Items.Count)
                        {
                            lvData.Items[(int)myInvalidCantons[myIdx]].Selected = false;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Does the same matching and WorkList rebuild as ListDataDragPrep, and also sets the
        /// visibility of the work menu commands. Visibility is the union over accepted items. For
        /// example, one item at 51 and one at 56 show Open, Add Graph and Import, and the Import
        /// link then gets a delimiter.
        /// </summary>
        private void ListDataPopupPrep(ref System.Windows.Forms.TreeNode selectedNode)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // One flag each for the Open, Add Graph and Import commands, indexed through
                // CommandKey.
                bool[] myVisible = new bool[3];

                bool isExisting = false;
                ArrayList myInvalidCantons = new ArrayList();

                myTrackerInfo.WorkList.Clear();

                for (int lviIdx = 0; lviIdx < lvData.SelectedItems.Count; lviIdx++)
                {
                    isExisting = false;

                    for (int nodeIdx = 0; nodeIdx < selectedNode.Nodes.Count; nodeIdx++)
                    {
                        if (lvData.SelectedItems[lviIdx].Text.ToUpper() == selectedNode.Nodes[nodeIdx].Text.ToUpper())
                        {
                            System.Windows.Forms.TreeNode indexedNode = selectedNode.Nodes[nodeIdx];

                            int limbIndex = 0;

                            if (IsExistings[(int)FolderKey.MainDataFolder])
                                IdentifyFileIndex(ref indexedNode, ref limbIndex);

                            switch (limbIndex)
                            {
                                case 51: //DataFileDLForTRW
                                case 61: //DesktopFileDLForTRW
                                    isExisting = true;
                                    myVisible[(int)CommandKey.Open] = true;
                                    myVisible[(int)CommandKey.AddGraph] = true;
                                    break;

                                case 55: //XConnLoggerLegacyChildForTRW
                                case 65: //XConnLoggerLegacyChildForTRW
                                    isExisting = true;
                                    myVisible[(int)CommandKey.Open] = true;
                                    break;

                                case 56: //XConnLoggerNativeChildForTRW
                                case 66: //XConnLoggerNativeChildForTRW
                                    isExisting = true;
                                    myVisible[(int)CommandKey.Import] = true;
                                    break;

                                // Directories are accepted into the WorkList but enable no
                                // command, so a selection of only directories leaves all three
                                // commands hidden even though the list is non-empty.
                                case 50: //DataFileChildForTRW //0 value
                                case 60: //EquationFileChildForTRW //0 value
                                    isExisting = true;
                                    break;

                                case 52: //EquationFileLegacyForTRW
                                    break;
                                case 53: //EquationFileNativeForTRW
                                    break;

                                case 54: //XConnFileChildForTRW
                                    break;

                                case 62: //EquationFileLegacyForTRW
                                    break;
                                case 63: //EquationFileNativeForTRW
                                    break;

                                case 64:
                                    break;
                            }

                            if (!isExisting) break;

                            WorkListInfo tmpWorkList = new WorkListInfo();

                            tmpWorkList.ListIndex = myTrackerInfo.WorkList.Count;
                            tmpWorkList.WorkNode = selectedNode.Nodes[nodeIdx];
                            tmpWorkList.WorkItem = lvData.Items[lvData.SelectedItems[lviIdx].Index];
                            tmpWorkList.IndexKey = (LimbIndexKey)limbIndex;

                            myTrackerInfo.WorkList.Add(tmpWorkList);

                            break;
                        }
                    }

                    if (!isExisting) myInvalidCantons.Add(lvData.SelectedItems[lviIdx].Index);
                }

                if (myTrackerInfo.WorkList.Count > 0)
                {
                    bool isDelimit = false;

                    c1CommandWorkOpen.Visible = myVisible[(int)CommandKey.Open];
                    c1CommandWorkAddGraph.Visible = myVisible[(int)CommandKey.AddGraph];
                    c1CommandWorkImport.Visible = myVisible[(int)CommandKey.Import];

                    // The delimiter on the Import link is set only when Import is shown together
                    // with Open or Add Graph.
                    if (myVisible[(int)CommandKey.Import])
                    {
                        if (myVisible[(int)CommandKey.Open] || myVisible[(int)CommandKey.AddGraph])
                        {
                            isDelimit = true;
                        }
                    }

                    c1CLinkWorkImport.Delimiter = isDelimit;
                }
                else
                {
                    c1CommandWorkOpen.Visible = false;
                    c1CommandWorkAddGraph.Visible = false;
                    c1CommandWorkImport.Visible = false;
                }

                for (int myIdx = 0; myIdx < myInvalidCantons.Count; myIdx++)
                {
                    if (lvData.Items.Count > 0)
                    {
                        int listIndex = (int)myInvalidCantons[myIdx];

                        if (listIndex >= 0 && listIndex < lvData.Items.Count)
                        {
                            lvData.Items[(int)myInvalidCantons[myIdx]].Selected = false;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Classifies a tree node into limbIndex, which starts at LimbPointer's key times ten. A
        /// directory keeps offset 0, and anything else gets +1. If IsAcrFile returns a non-empty
        /// message, data-file info that is found adds 4 more when IdentifyGPW holds, and missing
        /// info adds 5. Traced for key 5, the results are 55, 51 and 56 in that order; a
        /// non-empty-message miss gives 52 before IdentifySpecialFolder may change it. Because
        /// limbIndex is passed by ref, an exception caught below leaves the caller holding whatever
        /// partial value had been reached.
        /// </summary>
        private void IdentifyFileIndex(ref System.Windows.Forms.TreeNode indexedNode, ref int limbIndex)
        {
            try
            {
                LimbKey limbKey = LimbPointer(indexedNode);

                string currPath = DataFolder.DataFolderSingleton.GetPath(indexedNode);
                string uCurPath = currPath;
                string myMessage = "";

                // Convert.ToInt32 on the enum yields its underlying numeric value.
                limbIndex = System.Convert.ToInt32(limbKey) * 10;

                //*** 0=Dir, 1=File ***
                if (!System.IO.Directory.Exists(uCurPath))
                {
                    limbIndex = limbIndex + 1;

                    myMessage = DataFolder.DataFolderSingleton.IsAcrFile(uCurPath);
                    if (myMessage.Length > 0)
                    {
                        bool isExisting = false;
                        ACR.PRIVONO.TRPublic.Preferences.StruDLFTRWInfo tempFileInfo;

                        isExisting = ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.GetDataFileInfo(uCurPath, out tempFileInfo);
                        if (isExisting)
                        {
                            if (DataFolder.DataFolderSingleton.IdentifyGPW(uCurPath))
                                limbIndex = limbIndex + 4;
                        }
                        else
                        {
                            limbIndex = limbIndex + 5;

                            // The result of IdentifyEQN does not change limbIndex.
                            if (DataFolder.DataFolderSingleton.IdentifyEQN(uCurPath))
                            {
                            }
                        }
                    }
                    else
                    {
                        // This second +1, on top of the first, puts a file with an empty IsAcrFile
                        // message at offset 2 before IdentifySpecialFolder may adjust it.
                        limbIndex = limbIndex + 1;

                        currPath = treeLeft.SelectedNode.Text;
                        DataFolder.DataFolderSingleton.IdentifySpecialFolder(indexedNode, ref limbIndex);

                        switch (limbIndex)
                        {
                            case 53: //EquationFileNativeForTRW
                                break;

                            case 54: //XConnFileChildForTRW
                                break;

                            case 63: //EquationFileNativeForTRW
                                break;

                            case 64: //XConnFileChildForTRW
                                break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }

        /// <summary>
        /// On Enter, marks the key handled so the combo box does not process it further, then
        /// browses to the typed URL if there is text.
        /// </summary>
        private void comboUrl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == '\r')
                {
                    e.Handled = true;

                    if (comboUrl.Text != null && comboUrl.Text.Length > 0)
                    {
                        BrowseToUrl(comboUrl.Text, false);
                    }
                }
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        /// <summary>
        /// Posts the chosen URL under the application's short name and then browses to it. The
        /// FolderBrowseInfo.SuppressIndexChange flag lets the selection change without the prompt
        /// or the navigation.
        /// </summary>
        private void comboUrl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (comboUrl.Text != null && comboUrl.Text.Length > 0 && !FolderBrowseInfo.SuppressIndexChange)
                {
                    ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.CommonMessages.AppShort.DefaultValue, ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.CommonMessages.AppShort.ResourcedValue, comboUrl.Text, comboUrl.Text, 1);

                    BrowseToUrl(comboUrl.Text, false);
                }
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
        /// <summary>
        /// On Enter, browses to the typed folder path only when BrowseToPathCheck accepts it and
        /// the main data folder exists. The check is evaluated first, so BrowseToPathCheck runs
        /// even when the folder flag is false.
        /// </summary>
        private void comboFolder_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == '\r')
                {
                    e.Handled = true;

                    if (comboFolder.Text != null && comboFolder.Text.Length > 0)
                    {
                        if (BrowseToPathCheck(comboFolder.Text, false) && IsExistings[(int)FolderKey.MainDataFolder])
                        {
                            BrowseToPath(comboFolder.Text, false);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.PromptMsg, true, false);
            }
        }
    }
}
