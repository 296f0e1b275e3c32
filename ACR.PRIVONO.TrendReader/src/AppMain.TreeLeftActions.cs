/*
 * Tree-view actions for the main form: turning a selected node's path into keys, running the
 * command chosen for that node, and handling drops onto tree folders. A drop comes either from the
 * tree itself or from the middle list's WorkList. The drop handler saves the entry selection and
 * moves the selection to myTrackerInfo.NodeFocus. The action comes from myTrackerInfo.Action, set
 * by a context-menu click (right drag) or by the drag key state (left drag). Per-item helpers then
 * pick a DataFolder singleton folder or file operation, and the tree and list are refreshed.
 * Errors are reported through PromptErrorMsg and not rethrown, so callers always carry on.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using AxSHDocVw;
using SHDocVw;
using TimeZone = System.TimeZone;

using C1.Win.C1Command;

using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.Calibration;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.LegacyFiles;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.XConnections;
using ACR.PRIVONO.XLoggers;

namespace ACR.PRIVONO.TrendReader
{
	/// <summary>
	/// AppMain : main application instant.
	///		1) focus TrendReader applicaion on UI.
	///		2) start splash.
	///		3) instant all windows forms.
	///		4) setup users preferences for initial operation.
	///		5) public class, public enumerators.
	///		6) general region applicaion functions.
	///		7) deal with application installer and graph button animation.
	/// </summary>
	public partial class AppMain : System.Windows.Forms.Form
	{
		#region TreeView Actions

		/// <summary>
		/// Invokes LimbKey indicating the index values of the selected LimbData.
		/// </summary>
		/// <returns>LimbKey</returns>
		private LimbKey LimbPointer(System.Windows.Forms.TreeNode selected)
		{
			// Root key is the result when the path has no separator or when parsing throws.
			LimbKey returnKey = LimbKey.TrendReaderRoot;
			try
			{
				string fullPath = selected.FullPath;
				string delimitor = treeLeft.PathSeparator;
				string searchKey = "";
				// FullPath joins node texts with PathSeparator, so the first segment is the root
				// node's text and is skipped.
				int iFoundAt = fullPath.IndexOf(delimitor);
				int iLenDelimiter = delimitor.Length;

				if (iFoundAt != -1)
				{
					// Example with separator "\": "TrendReader\Data\Sub" has the separator at 11,
					// so Substring(12, 8) leaves "Data\Sub" and the key becomes "Data".
					fullPath = fullPath.Substring(iFoundAt + iLenDelimiter, fullPath.Length - iFoundAt - iLenDelimiter);
					iFoundAt = fullPath.IndexOf(delimitor);
					if (iFoundAt == -1)
					{
						searchKey = fullPath;
					}
					else
					{
						searchKey = fullPath.Substring(0, iFoundAt);
					}
					// Only the second-level node text decides the key, however deep the selected
					// node is.
					returnKey = trNodes.GetLimbKeyFromString(trNodes, searchKey);
				}
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
			return returnKey;
		}




		/// <summary>
		/// Invokes string array for the paritial of data to its corresponding full path.
		/// </summary>
		/// <returns>string[]</returns>
		private string[] LimbLifter(System.Windows.Forms.TreeNode selected)
		{
			// Slots are root, show and file keys; levels the path doesn't reach stay empty, and an
			// exception before the final assignments returns all three empty.
			string[] returnDataInfo = new string[]{"", "", ""};
			try 
			{
				string fullPath = selected.FullPath;
				string delimitor = treeLeft.PathSeparator;
				string rootKey = "";
				string showKey = "";
				string fileKey = "";
				int iFoundAt = fullPath.IndexOf(delimitor);
				int iLenDelimiter = delimitor.Length;

				if (iFoundAt != -1)
				{
					// Drops the root segment, exactly as LimbPointer does, so rootKey here matches
					// LimbPointer's searchKey.
					fullPath = fullPath.Substring(iFoundAt + iLenDelimiter, fullPath.Length - iFoundAt - iLenDelimiter);
					iFoundAt = fullPath.IndexOf(delimitor);
					if (iFoundAt == -1)
					{
						rootKey = fullPath;
					}
					else
					{
						rootKey = fullPath.Substring(0, iFoundAt);
						// Example "Root\A\B\C\D": rootKey "A", showKey "B", and the remainder
						// "C\D" is what reaches the file level.
						fullPath = fullPath.Substring(iFoundAt + iLenDelimiter, fullPath.Length - iFoundAt - iLenDelimiter);
						iFoundAt = fullPath.IndexOf(delimitor);
						if (iFoundAt == -1)
						{
							showKey = fullPath;
						}
						else
						{
							showKey = fullPath.Substring(0, iFoundAt);
							
							fullPath = fullPath.Substring(iFoundAt + iLenDelimiter, fullPath.Length - iFoundAt - iLenDelimiter);
							iFoundAt = fullPath.IndexOf(delimitor);
							if (iFoundAt == -1)
							{
								fileKey = fullPath;
							}
							else
							{
								// Both branches assign the whole remainder, so for deeper paths
								// fileKey keeps its inner separators, e.g. "C\D".
								fileKey = fullPath;
							}
						}
					}
				}
				returnDataInfo[0] = rootKey;
				returnDataInfo[1] = showKey;
				returnDataInfo[2] = fileKey;
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
			return returnDataInfo;
		}




		/// <summary>
		/// Actions to the selected item from treeView.
		/// </summary>
		/// <param name="keyCalled"></param>
		private void TreeLeftAction(bool keyCalled)
		{
			try
			{
				bool promptKey = false;
				if (treeLeft.SelectedNode != null)
				{
					// Only leaf nodes act on their own; keyCalled lets a keyboard call act on a
					// node that has children.
					if (treeLeft.SelectedNode.Nodes.Count <= 0  ||  keyCalled)
					{
						promptKey = true;
					}
				}
				if (promptKey)
				{
					System.Windows.Forms.TreeNode selectedNode = treeLeft.SelectedNode;
					// The command index is stored in c1CommandActions.UserData and cast to int to
					// match the TreeNodeKey values below.
					int iIndex = (int) c1CommandActions.UserData;
					switch(iIndex)
					{
						// Do the node.
						case ((int) TreeNodeKey.MenuFileOpen):
						{
							// Opening a file and opening logger settings both go through
							// IndexedSettings, which tells them apart by the index.
							IndexedSettings(iIndex);
							break;
						}
						case ((int) TreeNodeKey.MenuFileScanSites):
						{
							// Both scan calls pass true and 0; the node-based scans also hand over
							// the selected node, one of them by ref.
							ScanForConnections(true, 0);
							break;
						}
						case ((int) TreeNodeKey.MenuFileScanLoggersComm):
						{
							ScanPortForLoggers(ref selectedNode, true, 0);
							break;
						}
						case ((int) TreeNodeKey.MenuFileMemoryBackup):
						{
							LoggerBackup(ref selectedNode);
							break;
						}
						case ((int) TreeNodeKey.LoggerLoadAll):
						{
							LoadAllSites();
							break;
						}
						case ((int) TreeNodeKey.MenuFileScanLoggersNode):
						{
							ScanSiteForLoggers(selectedNode, true, 0);
							break;
						}
						case ((int) TreeNodeKey.LoggerSettings):
						{
							IndexedSettings(iIndex);
							break;
						}
						case ((int) TreeNodeKey.DataFolderOpen):
						case ((int) TreeNodeKey.DataFolderCollapseAll):
						case ((int) TreeNodeKey.DataRecycleBinOpen):
						case ((int) TreeNodeKey.DesktopFolderOpen):
						case ((int) TreeNodeKey.DesktopFolderCollapseAll):
						case ((int) TreeNodeKey.DesktopRecycleBinOpen):
						{
							// All six folder and recycle-bin commands toggle expansion of the
							// selected node.
							ToggleFolderExpansion(ref selectedNode);
							break;
						}
						case ((int) TreeNodeKey.DataFileDLForTRWDisplay):
						case ((int) TreeNodeKey.DataFileGPWDisplayReal):
						case ((int) TreeNodeKey.DesktopFileDLForTRWDisplay):
						case ((int) TreeNodeKey.DesktopFileGPWDisplayReal):
						{
							// Graphing is skipped when IsExistings[6] is false; the same flag
							// gates the equation import and every drag-drop.
							if (IsExistings[6])
							{
								GraphSelectedNode(ref selectedNode);
							}
							break;
						}
						case ((int) TreeNodeKey.HomePageVisit):
						case ((int) TreeNodeKey.InformationPageVisit):
						{
							// Both page commands open the same myValues.HomePage address.
							LaunchWebsite(myValues.HomePage);
							break;
						}
						case ((int) TreeNodeKey.DataFileEQULoad):
						case ((int) TreeNodeKey.DesktopFileEQULoad):
						{
							if (IsExistings[6])
							{
								ImportEquationFile(ref selectedNode);
							}
							break;
						}
						default:
						{
							// Indexes with no case do nothing.
							break;
						}
					}
				}
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
		}




		private void TreeLeftDragDropHandler(System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				// When IsExistings[6] is false no drop work runs, but the finally block still
				// resets the tracker state.
				if (IsExistings[6])
				{
					// Tree-to-tree drops go to TreeLeftDragDropLeft; list-to-tree drops need at
					// least one WorkList entry and go to TreeLeftDragDropMid.
					if (TrackerControlFocus(TrackerKey.TreeLeft))	// Current mouse location drags from tree
					{
						TreeLeftDragDropLeft(e);
					}
					else if (TrackerControlFocus(TrackerKey.ListMid) && myTrackerInfo.WorkList.Count > 0) // Current mouse location drags from list
					{
						TreeLeftDragDropMid(e);
					}
				}
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
			finally  
			{
				// Runs on every path, failures included: restores the highlight, clears PathInfo
				// and refreshes actions and view for the current IndexFocus.
				TreeLeftHighlightItem(true);
				myTrackerInfo.PathInfo = "";
				ToggleActionsAndView((int) myTrackerInfo.IndexFocus);

			}
		}




		private void TreeLeftDragDropLeft(System.Windows.Forms.DragEventArgs e)
		{
			DataFolder dataFolder = DataFolder.DataFolderSingleton;
			try
			{
				// The node selected on entry supplies the source path, and the IndexFocus saved
				// below supplies its item key.
				string pathFromFile = dataFolder.GetPath(treeLeft.SelectedNode);	
				// A fresh detached node stands in when the selection is a root; its null Parent
				// later forces the operation to be skipped.
				System.Windows.Forms.TreeNode SavedDropSelectedNode = new System.Windows.Forms.TreeNode();
				if (treeLeft.SelectedNode.Parent != null)
				{
					SavedDropSelectedNode = treeLeft.SelectedNode;
				}
				// Holds the grandparent, so it stays null for nodes fewer than two levels below a
				// root.
				System.Windows.Forms.TreeNode SavedDropSelectedNodeBase = null;	
				if (treeLeft.SelectedNode.Parent != null)
				{
					if (treeLeft.SelectedNode.Parent.Parent != null)
					{
						SavedDropSelectedNodeBase = treeLeft.SelectedNode.Parent.Parent;
					}
				}
				System.Windows.Forms.TreeNode SavedDragSelectedNode = new System.Windows.Forms.TreeNode();	
				LimbIndexKey SavedDropIndexFocus = myTrackerInfo.IndexFocus;

				// Selection switches to the tracker's NodeFocus, whose path becomes the
				// destination and whose type is tested by TrackerIndexFocus below.
				treeLeft.SelectedNode = myTrackerInfo.NodeFocus;
				if (treeLeft.SelectedNode.Parent != null)
				{
					SavedDragSelectedNode = treeLeft.SelectedNode;
				}
				ToggleActionsAndViewByFlag();

				string nextPath = dataFolder.GetPath(treeLeft.SelectedNode);	
				bool wasValidMove = false;
				bool wasToRecycleBin = false;
				bool isMouseRight = false;
				// A source without parent or grandparent is given the destination path, so the
				// inequality test below skips all work.
				if (SavedDropSelectedNode.Parent == null  ||  SavedDropSelectedNodeBase == null)
				{
					pathFromFile = nextPath;
				}
				if (pathFromFile != nextPath)
				{
					LimbIndexKey[] dropKey = new LimbIndexKey[]{
																		  LimbIndexKey.DataFolder,
																		  LimbIndexKey.DesktopFolder,
																		  LimbIndexKey.DataRecycleBin,
																		  LimbIndexKey.DesktopRecycleBin};

					// Only the first folder or recycle-bin key that matches the focus handles the
					// drop; the break at the end ends the loop.
					for (int m=0; m<dropKey.Length; m++)
					{
						if (TrackerIndexFocus(dropKey[m])) // Current tree location is a folder
						{
							// A recycle-bin destination turns every chosen action into a delete of
							// the saved source node.
							if (TrackerIndexFocus(LimbIndexKey.DataRecycleBin) || TrackerIndexFocus(LimbIndexKey.DesktopRecycleBin))
							{
								wasToRecycleBin = true;
							}
							// Action is cleared first so a dismissed menu or an unlisted key state
							// leaves None and no branch runs.
							myTrackerInfo.Action = TrackerActionsKey.None;
							if (TrackerMouseFocus(System.Windows.Forms.MouseButtons.Right))	// Current mouse is a right button
							{
								// A right drag shows the context menu and marks the drag as
								// right-button; a left drag takes the action from the key state.
								TreeLeftActionSetter();
								isMouseRight = true;
							}
							else if (TrackerMouseFocus(System.Windows.Forms.MouseButtons.Left))	// Current mouse is a left button
							{
								TreeLeftActionSetter(e);
							}
							// Pending messages are pumped here so a menu click can set Action
							// before it is read below.
							Application.DoEvents();

							if (!wasToRecycleBin  &&  myTrackerInfo.Action == TrackerActionsKey.CopyItem)
							{
								TreeLeftCopyItem(SavedDropIndexFocus, dropKey[m], pathFromFile, nextPath);
								wasValidMove = true;
							}
							else if (!wasToRecycleBin  &&  myTrackerInfo.Action == TrackerActionsKey.MoveItem)
							{
								// Only a move passes on isMouseRight, forwarded as isRightDrag to
								// the DataFolder move calls.
								TreeLeftMoveItem(SavedDropIndexFocus, dropKey[m], pathFromFile, nextPath, isMouseRight);
								wasValidMove = true;
							}
							else if (!wasToRecycleBin  &&  myTrackerInfo.Action == TrackerActionsKey.CreateShortcutItem)
							{
								TreeLeftCreateShortcutItem(SavedDropIndexFocus, dropKey[m], pathFromFile, nextPath);
								wasValidMove = true;
							}
							else if (wasToRecycleBin  &&  myTrackerInfo.Action == TrackerActionsKey.CopyItem)
							{
								// Copy, move and shortcut onto a recycle bin all end in the same
								// delete.
								TreeLeftDeleteItem(ref SavedDropSelectedNode, SavedDropIndexFocus);
								wasValidMove = true;
							}
							else if (wasToRecycleBin  &&  myTrackerInfo.Action == TrackerActionsKey.MoveItem)
							{
								TreeLeftDeleteItem(ref SavedDropSelectedNode, SavedDropIndexFocus);
								wasValidMove = true;
							}
							else if (wasToRecycleBin  &&  myTrackerInfo.Action == TrackerActionsKey.CreateShortcutItem)
							{
								TreeLeftDeleteItem(ref SavedDropSelectedNode, SavedDropIndexFocus);
								wasValidMove = true;
							}
							if (wasToRecycleBin)
							{
								if (wasValidMove)
								{
									// After a delete only the drag-side node is refreshed; a
									// normal drop refreshes the drop-side node with true and the
									// drag side with false, then the list.
									RefreshDataTree(ref SavedDragSelectedNode, myTrackerInfo.IndexFocus, false);
									RefreshDataList();
								}
							}
							else
							{
								if (wasValidMove)
								{
									RefreshDataTree(ref SavedDropSelectedNode, SavedDropIndexFocus, true);
									RefreshDataTree(ref SavedDragSelectedNode, myTrackerInfo.IndexFocus, false);
									RefreshDataList();
								}
							}
							break;
						}//END if (TrackerIndexFocus(dropKey[m])) 
					}//END for (int m=0; m<dropKey.Length; m++)
				}//END if (pathFromFile != nextPath) 
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
		}




		private void TreeLeftDragDropMid(System.Windows.Forms.DragEventArgs e)
		{
			DataFolder dataFolder = DataFolder.DataFolderSingleton;
			try
			{
				// Path of the selection taken on entry; each list item's own path replaces it
				// inside the item loop.
				string pathFromFile = dataFolder.GetPath(treeLeft.SelectedNode);	
				System.Windows.Forms.TreeNode SavedDropSelectedNode = new System.Windows.Forms.TreeNode();
				System.Windows.Forms.TreeNode SavedDropSelectedNodeBase = null;	
				if (treeLeft.SelectedNode != null)
				{
					SavedDropSelectedNode = treeLeft.SelectedNode;
					if (treeLeft.SelectedNode.Parent != null)
					{
						// Base here is the direct parent, one level up, where the tree-to-tree
						// drop uses the grandparent.
						SavedDropSelectedNodeBase = treeLeft.SelectedNode.Parent;
					}
				}
				System.Windows.Forms.TreeNode savedDragSelectedNode = new System.Windows.Forms.TreeNode();
				LimbIndexKey SavedDropIndexFocus = myTrackerInfo.IndexFocus;

				// As in the tree drop, selection moves to NodeFocus before the destination type is
				// tested.
				treeLeft.SelectedNode = myTrackerInfo.NodeFocus;
				if (treeLeft.SelectedNode.Parent != null)
				{
					savedDragSelectedNode = treeLeft.SelectedNode;
				}
				ToggleActionsAndViewByFlag();

				LimbIndexKey[] dropKey = new LimbIndexKey[]{
																	  LimbIndexKey.DataFolder,
																	  LimbIndexKey.DesktopFolder,
																	  LimbIndexKey.DataRecycleBin,
																	  LimbIndexKey.DesktopRecycleBin};

				for (int m=0; m<dropKey.Length; m++)
				{
					if (TrackerIndexFocus(dropKey[m])) // Current tree location is a folder
					{
						string nextPath = dataFolder.GetPath(treeLeft.SelectedNode);	
						// Same skip rule: a source without parent or base gets the destination
						// path, and equal paths end the loop with no action.
						if (SavedDropSelectedNode.Parent == null  ||  SavedDropSelectedNodeBase == null)
						{
							pathFromFile = nextPath;
						}
						if (pathFromFile == nextPath)
						{
							break;
						}
						bool wasValidMove = false;
						bool wasToRecycleBin = false;
						bool isMouseRight = false;
						if (TrackerIndexFocus(LimbIndexKey.DataRecycleBin) || TrackerIndexFocus(LimbIndexKey.DesktopRecycleBin))
						{
							wasToRecycleBin = true;
						}
						// Action is chosen once, before the item loop, and applied to every
						// WorkList entry.
						myTrackerInfo.Action = TrackerActionsKey.None;
						if (TrackerMouseFocus(System.Windows.Forms.MouseButtons.Right))	// Current mouse is a right button
						{
							TreeLeftActionSetter();
							isMouseRight = true;
						}
						else if (TrackerMouseFocus(System.Windows.Forms.MouseButtons.Left))	// Current mouse is a left button
						{
							TreeLeftActionSetter(e);
						}
						Application.DoEvents();

						int m_nPos;
						// Each entry's source path and item key come from its own WorkNode and
						// IndexKey, so one drop can mix folders and files.
						for (m_nPos=0; m_nPos<myTrackerInfo.WorkList.Count; m_nPos++)
						{
							AppMain.WorkListInfo dragLocale = (AppMain.WorkListInfo) myTrackerInfo.WorkList[m_nPos];
							pathFromFile = dataFolder.GetPath(dragLocale.WorkNode);	
							if (!wasToRecycleBin  &&  myTrackerInfo.Action == TrackerActionsKey.CopyItem)
							{
								TreeLeftCopyItem(dragLocale.IndexKey, dropKey[m], pathFromFile, nextPath);
								wasValidMove = true;
							}
							else if (!wasToRecycleBin  &&  myTrackerInfo.Action == TrackerActionsKey.MoveItem)
							{
								TreeLeftMoveItem(dragLocale.IndexKey, dropKey[m], pathFromFile, nextPath, isMouseRight);
								wasValidMove = true;
							}
							else if (!wasToRecycleBin  &&  myTrackerInfo.Action == TrackerActionsKey.CreateShortcutItem)
							{
								TreeLeftCreateShortcutItem(dragLocale.IndexKey, dropKey[m], pathFromFile, nextPath);
								wasValidMove = true;
							}
							else if (wasToRecycleBin  &&  myTrackerInfo.Action == TrackerActionsKey.CopyItem)
							{
								// The entry's WorkNode field is passed by ref to the delete.
								TreeLeftDeleteItem(ref dragLocale.WorkNode, dragLocale.IndexKey);
								wasValidMove = true;
							}
							else if (wasToRecycleBin  &&  myTrackerInfo.Action == TrackerActionsKey.MoveItem)
							{
								TreeLeftDeleteItem(ref dragLocale.WorkNode, dragLocale.IndexKey);
								wasValidMove = true;
							}
							else if (wasToRecycleBin  &&  myTrackerInfo.Action == TrackerActionsKey.CreateShortcutItem)
							{
								TreeLeftDeleteItem(ref dragLocale.WorkNode, dragLocale.IndexKey);
								wasValidMove = true;
							}
						}//END for (m_nPos=0; m_nPos<myTrackerInfo.WorkList.Count; m_nPos++)
						// Tree and list are refreshed once after all entries, not per item.
						if (wasToRecycleBin)
						{
							if (wasValidMove)
							{
								RefreshDataTree(ref savedDragSelectedNode, myTrackerInfo.IndexFocus, false);
								RefreshDataList();
							}
						}
						else
						{
							if (wasValidMove)
							{
								RefreshDataTree(ref SavedDropSelectedNode, SavedDropIndexFocus, true);
								RefreshDataTree(ref savedDragSelectedNode, myTrackerInfo.IndexFocus, false);
								RefreshDataList();
							}
						}
						break;
					}//if (TrackerIndexFocus(dropKey[m])) 
				}//for (int m=0; m<dropKey.Length; m++)
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
		}




		private void TreeLeftActionSetter()
		{
			try
			{
				// Menu is shown at the cursor, converted from screen to tree-client coordinates.
				contextExplore.Show(treeLeft, treeLeft.PointToClient(System.Windows.Forms.Cursor.Position));
				Application.DoEvents();
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
		}




		private void TreeLeftActionSetter(System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				// KeyState is the standard bit set (4 Shift, 8 Ctrl, 32 Alt, 1 and 2 left and
				// right buttons) and is matched exactly, e.g. Ctrl+Shift is 8+4=12 and gives a
				// shortcut.
				switch(e.KeyState)
				{
					case 0: // no key
					case 4: // shift key
					case 38: // alt and shift keys with right button
					case 40: // ctrl and alt keys
					case 44: // ctrl, alt and shift keys
					{
						// No modifier, Shift, and the listed Alt combinations all mean move; 38 is
						// Alt+Shift+right button (32+4+2).
						myTrackerInfo.Action = TrackerActionsKey.MoveItem;
						break;
					}
					case 8: // ctrl key
					{
						myTrackerInfo.Action = TrackerActionsKey.CopyItem;
						break;
					}
					case 12: // ctrl and shift keys
					case 32: // alt key
					{
						myTrackerInfo.Action = TrackerActionsKey.CreateShortcutItem;
						break;
					}
					default:
					{
						// Any unlisted value, e.g. 9 for Ctrl with the left button still flagged,
						// gives None, so the drop does nothing.
						myTrackerInfo.Action = TrackerActionsKey.None;
						break;
					}
				}
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
		}




		private void contextItemCopy_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The menu handlers only set the shared Action, which the drop code reads after
				// the menu closes.
				myTrackerInfo.Action = TrackerActionsKey.CopyItem;
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
		}




		private void contextItemMove_Click(object sender, System.EventArgs e)
		{
			try
			{
				myTrackerInfo.Action = TrackerActionsKey.MoveItem;
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
		}




		private void contextItemShortcuts_Click(object sender, System.EventArgs e)
		{
			try
			{
				myTrackerInfo.Action = TrackerActionsKey.CreateShortcutItem;
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
		}




		private void contextItemCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				// None leaves every action branch false, so no operation or refresh follows.
				myTrackerInfo.Action = TrackerActionsKey.None;
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
		}




		/// <summary>
		/// The indexKey argument is not read; itemKey alone decides between a folder move and a
		/// file move.
		/// </summary>
		private void TreeLeftMoveItem(LimbIndexKey itemKey, LimbIndexKey indexKey, string pathFromFile, string nextPath, bool isRightDrag)
		{
			try
			{
				bool isKeyFound = false;
				bool wasValidMove = false;

				LimbIndexKey[] dropDirKey = new LimbIndexKey[]{
																		 LimbIndexKey.DataFolder,
																		 LimbIndexKey.DesktopFolder};

				LimbIndexKey[] dropFileKey = new LimbIndexKey[]{
																		  LimbIndexKey.DataFileDLForTRW,
																		  LimbIndexKey.DesktopFileDLForTRW,
																		  LimbIndexKey.DataFileGPW,
																		  LimbIndexKey.DesktopFileGPW,
																		  LimbIndexKey.DataFileEQU,
																		  LimbIndexKey.DesktopFileEQU};

				// Setting m to the upper bound ends the loop after the first match, since m++ then
				// passes it.
				for (int m=0; m<=dropDirKey.GetUpperBound(0); m++)
				{
					if (itemKey == dropDirKey[m])
					{
						m = dropDirKey.GetUpperBound(0);
						isKeyFound = true;
						wasValidMove = DataFolder.DataFolderSingleton.MoveDataFolder(pathFromFile, nextPath, isRightDrag); // DataFolder OK or not
					}
				}
				// The file list is checked only when itemKey is not a folder key.
				if (!isKeyFound)
				{
					for (int m=0; m<=dropFileKey.GetUpperBound(0); m++)
					{
						if (itemKey == dropFileKey[m])
						{
							m = dropFileKey.GetUpperBound(0);
							isKeyFound = true;
							wasValidMove = DataFolder.DataFolderSingleton.MoveDataFile(pathFromFile, nextPath, isRightDrag); // Only if files are of .DataFileDLForTRW, .DataFileEQU, .DataFileGPW
						}
					}
				}
				// The failure prompt appears both when the DataFolder call returns false and when
				// itemKey is in neither list.
				if (!wasValidMove)
				{
					Preferences.PrefsSingleton.PromptMsg(myMessages.MoveItem.DefaultValue, 
						myMessages.MoveItem.ResourcedValue, 
						myMessages.MoveItemFailed.DefaultValue, 
						myMessages.MoveItemFailed.ResourcedValue, 1);
				}
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
		}




		private void TreeLeftCopyItem(LimbIndexKey itemKey, LimbIndexKey indexKey, string pathFromFile, string nextPath)
		{
			try
			{
				bool isKeyFound = false;
				bool wasValidMove = false;

				LimbIndexKey[] dropDirKey = new LimbIndexKey[]{
																		 LimbIndexKey.DataFolder,
																		 LimbIndexKey.DesktopFolder};

				LimbIndexKey[] dropFileKey = new LimbIndexKey[]{
																		  LimbIndexKey.DataFileDLForTRW,
																		  LimbIndexKey.DesktopFileDLForTRW,
																		  LimbIndexKey.DataFileGPW,
																		  LimbIndexKey.DesktopFileGPW,
																		  LimbIndexKey.DataFileEQU,
																		  LimbIndexKey.DesktopFileEQU};

				for (int m=0; m<=dropDirKey.GetUpperBound(0); m++)
				{
					if (itemKey == dropDirKey[m])
					{
						m = dropDirKey.GetUpperBound(0);
						isKeyFound = true;
						// Copies take no drag-button flag, unlike moves.
						wasValidMove = DataFolder.DataFolderSingleton.CopyDataFolder(pathFromFile, nextPath); // DataFolder OK or not
					}
				}
				if (!isKeyFound)
				{
					for (int m=0; m<=dropFileKey.GetUpperBound(0); m++)
					{
						if (itemKey == dropFileKey[m])
						{
							m = dropFileKey.GetUpperBound(0);
							isKeyFound = true;
							wasValidMove = DataFolder.DataFolderSingleton.CopyDataFile(pathFromFile, nextPath); // Only if files are of .DataFileDLForTRW, .DataFileEQU, .DataFileGPW
						}
					}
				}
				// The same failure rule as the move: a false result or an unknown key shows the
				// copy-failed message.
				if (!wasValidMove)
				{
					Preferences.PrefsSingleton.PromptMsg(myMessages.CopyItem.DefaultValue, 
						myMessages.CopyItem.ResourcedValue, 
						myMessages.CopyItemFailed.DefaultValue, 
						myMessages.CopyItemFailed.ResourcedValue, 1);
				}
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
		}




		private void TreeLeftCreateShortcutItem(LimbIndexKey itemKey, LimbIndexKey indexKey, string pathFromFile, string nextPath)
		{
			try
			{
				bool isKeyFound = false;
				bool wasValidMove = false;

				LimbIndexKey[] dropDirKey = new LimbIndexKey[]{
																		 LimbIndexKey.DataFolder,
																		 LimbIndexKey.DesktopFolder};

				LimbIndexKey[] dropFileKey = new LimbIndexKey[]{
																		  LimbIndexKey.DataFileDLForTRW,
																		  LimbIndexKey.DesktopFileDLForTRW,
																		  LimbIndexKey.DataFileGPW,
																		  LimbIndexKey.DesktopFileGPW,
																		  LimbIndexKey.DataFileEQU,
																		  LimbIndexKey.DesktopFileEQU};

				for (int m=0; m<=dropDirKey.GetUpperBound(0); m++)
				{
					if (itemKey == dropDirKey[m])
					{
						m = dropDirKey.GetUpperBound(0);
						isKeyFound = true;
						// Shortcut creation uses the same folder and file split as copy and move.
						wasValidMove = DataFolder.DataFolderSingleton.CreateShortcutDataFolder(pathFromFile, nextPath); // DataFolder OK or not
					}
				}
				if (!isKeyFound)
				{
					for (int m=0; m<=dropFileKey.GetUpperBound(0); m++)
					{
						if (itemKey == dropFileKey[m])
						{
							m = dropFileKey.GetUpperBound(0);
							isKeyFound = true;
							wasValidMove = DataFolder.DataFolderSingleton.CreateShortcutDataFile(pathFromFile, nextPath); // Only if files are of .DataFileDLForTRW, .DataFileEQU, .DataFileGPW
						}
					}
				}
				// The failure prompt uses the shortcut messages, with 1 as the last argument, like
				// the move and copy prompts.
				if (!wasValidMove)
				{
					Preferences.PrefsSingleton.PromptMsg(myMessages.CreateShortcutItem.DefaultValue, 
						myMessages.CreateShortcutItem.ResourcedValue, 
						myMessages.CreateShortcutItemFailed.DefaultValue, 
						myMessages.CreateShortcutItemFailed.ResourcedValue, 1);
				}
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
		}




		/// <summary>
		/// Passes the expanding node by ref to DataFolder.BeforeExpand, so it can change the node
		/// before it opens.
		/// </summary>
		private void TreeLeftPreExpand(ref System.Windows.Forms.TreeNode expandingNode)
		{
			try
			{
				DataFolder.DataFolderSingleton.BeforeExpand(ref expandingNode);
			}
			catch (Exception x)
			{				
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptMuteFn, true, false);
			}
		}




		#endregion
	}
}
