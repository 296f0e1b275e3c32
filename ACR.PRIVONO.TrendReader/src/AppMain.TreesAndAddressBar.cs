using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Management;
using System.Xml.Serialization;
using System.Reflection;
using Microsoft.Win32;
using System.Windows.Forms;
using C1.Win.C1Command;
using AxSHDocVw;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.LegacyFiles;

namespace ACR.PRIVONO.TrendReader
{
	public partial class AppMain : System.Windows.Forms.Form
	{
		#region Left Tree Methods
		#region "Left Tree Methdods  Complete"
		
		//Function:	TreeLeftHighlightItem
		//Description:	When mouse is moved over left tree, some items are highlighted.
		//Parameters:cancelAll - if true, reset highlight item to the system colors
		//Example:    cancelAll = true;
		//            TreeLeftHighlightItem(cancelAll);
		//Returns:	None
		//Assumptions:	None
		//Side Effects:	        From treeLeft_MouseWheel
		//Language:	Microsoft Visual C# .NET
		private void TreeLeftHighlightItem(bool cancelAll)
		{
			// Hover highlighting keeps one node at a time in myTrackerInfo.HighlightFocus and
			// paints it with control colors. Passing cancelAll restores window colors, clears the
			// focus and resets the hover counter, so the next call starts fresh.
			try
			{
				bool hasHighlight = false;
				bool changeHighlight = false;
				if(myTrackerInfo.HighlightFocus != null)
				{
					hasHighlight = true;
				}
				if(cancelAll)
				{
					if(hasHighlight)
					{
						myTrackerInfo.HighlightFocus.BackColor = SystemColors.Window;
						myTrackerInfo.HighlightFocus.ForeColor = SystemColors.WindowText;
						myTrackerInfo.HighlightFocus = null;
						myTrackerInfo.HighlightCount = 0;
					}
				}
				else
				{
					if(hasHighlight == true)
					{
						// The node under the cursor is looked up again on every call, so moving to
						// another node or to empty space restores the old node's colors and resets
						// the counter before the new node is picked.
						if(myTrackerInfo.HighlightFocus != treeLeft.GetNodeAt(treeLeft.PointToClient(Control.MousePosition)))
						{
							myTrackerInfo.HighlightFocus.BackColor = SystemColors.Window;
							myTrackerInfo.HighlightFocus.ForeColor = SystemColors.WindowText;
							myTrackerInfo.HighlightCount = 0;
							changeHighlight = true;
						}
						else // still same
						{
							if(treeLeft.GetNodeAt(treeLeft.PointToClient(Control.MousePosition)) != null)
							{
								// The same node staying under the cursor counts up once per call.
								// On the 32nd call in a row (count 0 through 31) the node expands
								// and the counter drops back to 0, so hovering while dragging
								// opens folders one level at a time.
								if(myTrackerInfo.HighlightCount > 30) //resonable amount
								{
									myTrackerInfo.HighlightCount = 0;
									treeLeft.GetNodeAt(treeLeft.PointToClient(Control.MousePosition)).Expand();								
								}
								else
								{
									myTrackerInfo.HighlightCount++;
								}
							}
						}
					}
					else //no previous high lights
					{
						changeHighlight = true;
					}
					if(changeHighlight == true)
					{
						// This can be null when the cursor is over empty tree space. Then no node
						// is painted, and the next call takes the "no previous highlight" branch
						// again.
						myTrackerInfo.HighlightFocus = treeLeft.GetNodeAt(treeLeft.PointToClient(Control.MousePosition));
						if(myTrackerInfo.HighlightFocus != null)
						{
							myTrackerInfo.HighlightFocus.BackColor = SystemColors.Control;
							myTrackerInfo.HighlightFocus.ForeColor = SystemColors.ControlText;
						}
					}
				}				
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}	
		}

		//Function:	TreeLeftDeleteItem
		//Description:	This function deletes data or desktop folders and files
		//Parameters:   selectedNode - the node to be deleted
		//              itemKey - depending on data folder or desktop or data file otherwise
		//Example:  TreeLeftDeleteItem(ref selectedNode, LimbIndexKey.DataFolder);
		//          TreeLeftDeleteItem(ref selectedNode, LimbIndexKey.DataFileGPW);
		//Returns:  None
		//Assumptions:	Must call using a LimbIndexKey of data folder or desktop folder or datafile or desktopfile
		//Side Effects:	From treeLeft_DeleteKeyHandler
		//Language:	Microsoft Visual C# .NET
		private void TreeLeftDeleteItem(ref TreeNode selectedNode, LimbIndexKey itemKey)
		{
			try
			{
				//Variables
				bool itemFound = false;
				bool deleteSucceeded = false;
				int folderIndex;
				int fileIndex;
				LimbIndexKey[] folderKeys = new LimbIndexKey[]{LimbIndexKey.DataFolder,
															  LimbIndexKey.DesktopFolder};

				LimbIndexKey[] fileKeys = new LimbIndexKey[]{LimbIndexKey.DataFileDLForTRW,
																LimbIndexKey.DesktopFileDLForTRW,
																LimbIndexKey.DataFileGPW,
																LimbIndexKey.DesktopFileGPW,
																LimbIndexKey.DataFileEQU,
																LimbIndexKey.DesktopFileEQU};

				for(folderIndex = 0; folderIndex <= folderKeys.GetUpperBound(0); folderIndex++)
				{
					if(itemKey == folderKeys[folderIndex])
					{
						// Setting the index to the upper bound makes the loop end right after the
						// match, so the rest of the keys are skipped.
						folderIndex = folderKeys.GetUpperBound(0);
						itemFound = true;
						deleteSucceeded = DataFolder.DataFolderSingleton.DeleteDataFolder(ref selectedNode);
					}
				}
				if(!itemFound)
				{
					for(fileIndex = 0; fileIndex <= fileKeys.GetUpperBound(0); fileIndex++)
					{
						if(itemKey == fileKeys[fileIndex])
						{
							fileIndex = fileKeys.GetUpperBound(0);
							itemFound = true;
							deleteSucceeded = DataFolder.DataFolderSingleton.DeleteDataFile(ref selectedNode);
						}
					}
				}
				// A matched key whose delete returned false is reported to the user. The trees are
				// only refreshed after a delete that succeeded, and only when IsExistings[6] is
				// set.
				if(itemFound && !deleteSucceeded) //delete failed user access denied
				{
					Preferences.PrefsSingleton.PromptMsg(myMessages.DeleteItem.DefaultValue, myMessages.DeleteItem.ResourcedValue,
						myMessages.DeleteItemFailed.DefaultValue, myMessages.DeleteItemFailed.ResourcedValue, 1);
				}
				else if(deleteSucceeded && IsExistings[6]) //refresh trees success
				{
					RefreshDataTree(ref selectedNode, itemKey, true);
					RefreshDataList();
				}
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}	
		}


		#endregion
		#endregion
		
		#region Right Tree Methods
		#region "Right Tree Methods  Complete"
		
		//Function:	TreeRightCheckDownHandler
		//Description:	Handling applying checkmark from parnt to child nodes in the check tree
		//Parameters:  checkingNode - used for recursion
		//Example:  treeRight_AfterCheck(object sender, TreeViewEventArgs e)
		//            {
		//                if(e.Node.Checked)
		//                {
		//                    TreeRightCheckDownHandler(ref e.Node);
		//                }
		//            } 
		//Returns:	None
		//Assumptions:	None
		//Side Effects:	None
		//Language:		Microsoft Visual C# .NET
		private void TreeRightCheckDownHandler(ref TreeNode checkingNode)
		{
			try
			{
				//rachet much if checked then give check to all child nodes 
				for(int i = 0; i< checkingNode.Nodes.Count; i++)
				{
					checkingNode.Nodes[i].Checked = checkingNode.Checked;
					if(checkingNode.Nodes[i].Nodes.Count > 0)
					{
						TreeNode subNode = checkingNode.Nodes[i];
						TreeRightCheckDownHandler(ref subNode);
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}
		}

		//Function:	TreeRightCheckUpHandler
		//Description:	Handling checkmark bubbing up from child to parent nodes in the check tree
		//Parameters:  checkingNode - used for recursion start at child level
		//Example:  treeRight_AfterCheck(object sender, TreeViewEventArgs e)
		//            {
		//                TreeRightCheckUpHandler(ref e.Node);
		//            }
		//Returns:	None
		//Assumptions:	None
		//Side Effects:	None
		//Language:		Microsoft Visual C# .NET
		private void TreeRightCheckUpHandler(ref TreeNode checkingNode)
		{
			try
			{
				if(checkingNode.Parent != null) //if not at root level
				{
					checkingNode.Parent.Checked = checkingNode.Checked;
					// After the child is unchecked, this scan puts the parent's check mark back if
					// any sibling is still checked.
					if(!checkingNode.Parent.Checked) //check other sibling checkmarks
					{
						for(int i = 0; i < checkingNode.Parent.Nodes.Count; i++)
						{
							if(checkingNode.Parent.Nodes[i].Checked)
							{
								checkingNode.Parent.Checked = true;
								break;
							}
						}
					}
					// Recursion only goes on while the parent has its own parent, so a node
					// directly under a top node ends the walk.
					if(checkingNode.Parent.Parent != null) //if not at root level
					{
						TreeNode subNode = checkingNode.Parent;
						TreeRightCheckUpHandler(ref subNode);
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}
		}
		#region Drag and Drop to Right Tree
		//Function:	TreeRightDragDropHandler
		//Description:	Drag and drop a tree or leaf node onto the right check tree
		//Parameters:  None
		//Example:  treeLeft_DoubleClick(object sender, EventArgs e)
		//          treeRight_DragDrop(object sender, DragEventArgs e)
		//Returns:	None
		//Assumptions:	Appropriate node is being dragged from the left tree or midlle tree 
		//Side Effects:	None
		//Language:		Microsoft Visual C# .NET
		private void TreeRightDragDropHandler()
		{
			try
			{
				try
				{
					// A drop from the middle list view copies every work-list item. A drop from
					// either tree adds only the single node held in the Tag of the middle tree's
					// first node.
					if(TrackerControlFocus(TrackerKey.ListMid))
					{
						if(myTrackerInfo.WorkList.Count > 0)
						{
							TreeRightFromListView();
						}
					}
					else
					{
						TreeNode tntSelectedNode = null;
						TreeNode tntTopNode = null;
						bool allowDragDrop = false;
						if(TrackerControlFocus(TrackerKey.TreeLeft) || 
							TrackerControlFocus(TrackerKey.TreeMid))
						{
							// The Tag must itself be a TreeNode, which is checked by type, before
							// it is cast. Otherwise the drop is ignored.
							if(treeMiddle.Nodes.Count > 0 && treeMiddle.Nodes[0].Tag != null &&
								treeMiddle.Nodes[0].Tag.GetType() == treeMiddle.Nodes[0].GetType())
							{
								tntSelectedNode = (TreeNode)treeMiddle.Nodes[0].Tag;
								if(tntSelectedNode != null && 
									tntSelectedNode.Tag != null && tntSelectedNode.Tag != null)
								{
									// A clone is added, so the source tree keeps its own node. The
									// right tree gets a separate copy that it can check and
									// expand.
									tntTopNode = (TreeNode)tntSelectedNode.Clone();
									allowDragDrop = true;
								}
							}
						}
						if(allowDragDrop)
						{
							treeRight.Nodes.Add(tntTopNode);
					
							bool hasHighlight = false;
							tntTopNode.ExpandAll();
							// When the drag came from the middle tree, the child or grandchild
							// whose full path matches PathInfo, compared without case, is the only
							// one checked. The search goes no deeper than two levels.
							if(TrackerControlFocus(TrackerKey.TreeMid) && myTrackerInfo.PathInfo.Length > 0)
							{
								//check single node
								for(int i = 0; i < tntTopNode.Nodes.Count; i++)
								{
									if(tntTopNode.Nodes[i].FullPath.ToUpper() == myTrackerInfo.PathInfo.ToUpper())
									{
										tntTopNode.Nodes[i].Checked = true;
										hasHighlight = true;
										break;
									}
									//check branch nodes
									for(int j = 0; j < tntTopNode.Nodes[i].Nodes.Count; j++)
									{
										if(tntTopNode.Nodes[i].Nodes[j].FullPath.ToUpper() == myTrackerInfo.PathInfo.ToUpper())
										{
											tntTopNode.Nodes[i].Nodes[j].Checked = true;
											hasHighlight = true;
											break;
										}
									}
									if(hasHighlight)
									{
										break;
									}
								}
							}
							// If no path matched, or the drag came from the left tree, the whole
							// clone is checked from its top node.
							if(!hasHighlight)
							{
								tntTopNode.Checked = true;
							}
							SetListActions();
						}
					}
				} 
				catch (Exception ex)
				{
					Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
				}
			}
			finally
			{
				myTrackerInfo.PathInfo = "";
			}
		}
		
		//Function:	TreeRightFromListView
		//Description:	Drag and drop a file from the middle data list onto the right check tree
		//Parameters:  None
		//Example:  treeLeft_DoubleClick(object sender, EventArgs e)
		//          treeRight_DragDrop(object sender, DragEventArgs e)
		//Returns:	None
		//Assumptions:	Appropriate node is being dragged from the left tree or midlle tree 
		//Side Effects:	None
		//Language:		Microsoft Visual C# .NET
		private void TreeRightFromListView()
		{
			try
			{
				//Variables
				string fileNamePath;
				AppMain.WorkListInfo workInfo;
				Preferences.StruDLFTRWInfo dlfileTRfileInfo;
				TreeNode fileNode;
				TreeNode topNode;

				// Only data-logger TRW files from the data or desktop folders are moved to the
				// right tree. Any other item is deselected in the list and left out.
				for(int i = 0; i < myTrackerInfo.WorkList.Count; i++)
				{
					workInfo = (AppMain.WorkListInfo)myTrackerInfo.WorkList[i];
					switch(workInfo.IndexKey)
					{
						case AppMain.LimbIndexKey.DataFileDLForTRW:
						case AppMain.LimbIndexKey.DesktopFileDLForTRW:
							fileNamePath = "";
							if(IsExistings[6])
							{
								SetPathFromListView(ref fileNamePath, workInfo);
								if(Preferences.PrefsSingleton.GetDataFileInfo(fileNamePath, out dlfileTRfileInfo))
								{
									fileNode = (TreeNode)workInfo.WorkNode.Clone();
									topNode = null;
									DisplayDataFilesFileInfo(ref fileNode, ref workInfo.WorkNode, ref dlfileTRfileInfo);
									// DisplayDataFilesFileInfo is expected to leave the node to
									// show in fileNode.Tag. When the Tag stays null, nothing is
									// added, but the list actions are still refreshed.
									if(fileNode.Tag != null)
									{
										topNode = (TreeNode)fileNode.Tag;
										if(topNode != null)
										{
											treeRight.Nodes.Add(topNode);
											topNode.ExpandAll();
											topNode.Checked = true;
										}
									}
									SetListActions();
								}
							}
							break;
						default:
							workInfo.WorkItem.Selected = false;
							break;
					}
				}
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}
		}
		//Function:	SetPathFromListView
		//Description:	Function to retreive a path from a file item in the data list treeview
		//Parameters:   pathFromFile - the path and file name for the file items in the data list view
		//              workInfo - the work list item of the data file in the data list view
		//Example:  string fileNamePath = "";
		//          SetPathFromListView(ref fileNamePath, workInfo); 
		//Returns:	None
		//Assumptions:	None
		//Side Effects:	None
		//Language:	Microsoft Visual C# .NET
		private void SetPathFromListView(ref string pathFromFile, AppMain.WorkListInfo workInfo)
		{
			try
			{
				// If GetPath throws, the error is reported and pathFromFile keeps the value the
				// caller passed in.
				pathFromFile = DataFolder.DataFolderSingleton.GetPath(workInfo.WorkNode);
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}
		}
		//Function:	TreeDragScroll
		//Description:	When dragging a node over the top or bottom of the visible treeview control
		//              a timer is activated to initiate scrolling up and down
		//Parameters:   tView - the treeview control to have the timer activated
		//              cursorPt - the location inside the treeview control 
		//Example:      
		//          TreeDragScroll(ref tView, cursorPt);
		//Returns:	None
		//Assumptions:	The treeview control must be visible not disabled	 
		//Side Effects:	None
		//Language:	Microsoft Visual C# .NET
		public void TreeDragScroll(ref TreeView tView, Point cursorPt)
		{
			try
			{
				// The scroll band is 30 pixels, or the whole height for shorter views. Example:
				// with Height 200 and Top 0, Y below 30 scrolls up and Y above 170 scrolls down.
				int scrollRegion = Math.Min(30, tView.Height);
				bool offRange = false;
				int direction = 0;
				// direction 0 is sent as SB_LINEUP and 1 as SB_LINEDOWN in the WM_VSCROLL wParam,
				// so each call scrolls one line.
				if (cursorPt.Y < tView.Top + scrollRegion)
				{
					offRange = true;
				}
				else if (cursorPt.Y + scrollRegion > tView.Height)
				{
					offRange = true;
					direction = 1;
				}
				if(offRange)
				{
					//scroll here
					MessageClerk.SendMessage(tView.Handle, AppMain.WM_VSCROLL, direction, 0);
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}
		}
		#endregion

		#endregion
		#endregion

		#region "File Methods  Complete"
		#region Active X in WebBrowser Control
		private void axWBrowser_BeforeNavigate2(object sender, DWebBrowserEvents2_BeforeNavigate2Event e)
		{
			try
			{
				// Stop is only enabled while a navigation is pending. NavigateComplete2 turns it
				// off again.
				c1CommandViewStop.Enabled = true;
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}		
		}

		private void axWBrowser_CommandStateChange(object sender, DWebBrowserEvents2_CommandStateChangeEvent e)
		{
			try
			{
				switch(e.command)
				{
					// In the WebBrowser CommandStateChange event, command 1 is CSC_NAVIGATEFORWARD
					// and 2 is CSC_NAVIGATEBACK. Other commands, such as toolbar updates, are
					// ignored.
					case 1:
						c1CommandViewGoToForward.Enabled = e.enable;
						break;
					case 2:
						c1CommandViewGoToBack.Enabled = e.enable;
						break;
				}
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}		
		}

		private void axWBrowser_NavigateComplete2(object sender, DWebBrowserEvents2_NavigateComplete2Event e)
		{
			try
			{
				c1CommandViewStop.Enabled = false;
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}		
		}

		private void axWBrowser_NavigateError(object sender, DWebBrowserEvents2_NavigateErrorEvent e)
		{

		}
		#endregion
		#region AddressBar methods
		//Function:	BrowseToFilePathCheck
		//Description:	a check mechanism to prevent a rooted path to navigate
		//Parameters:   path - the text of the address bar
		//              isDesktop - this is true if the path is for the desktop folder rather than the data folder
		//Example:	
		//			if(BrowseToPathCheck(tntFilePath, true))
		//          {
		//              BrowseToPathHandler(tntFilePath, true);	
		//          }    		
		//Returns:		TRUE if path is not a rooted device path
		//
		//Assumptions:	Dual Use - this handles the data folder and the desktop folder
		//				Cascaded function BrowseToText to handle a rooted path
		//				Cascaded function BrowseToPathNotFound if path not found
		//Side Effects:	Nondestructive	
		//Language:	Microsoft Visual C# .NET
		private bool BrowseToPathCheck(string path, bool isDesktop)
		{
			//Variables
			bool navigateToPath = false;
			try
			{
				// Null or strings of 2 characters or fewer return false, so the length-3 checks
				// below are always safe.
				if(path != null && path.Length > 2) // to avoid crash on string searches
				{
					//remove all trailing "\"
					for(; path.Length > 3 && path.EndsWith("\\"); path = path.Remove(path.Length - 1 ,1))
					{
					}
					// A 3-character text without a trailing backslash, such as a short keyword, is
					// passed to KeywordCheck. The method then still returns false, so the caller
					// does not navigate.
					if(path.Length == 3)
					{
						if(path.EndsWith("\\"))
						{
							navigateToPath = true;
						}
						else
						{
							//check for special desktop folder text c:, or MyDesktop
							KeywordCheck(path, isDesktop);
						}
					}
					else if(path.Length > 3) //test for C:\MyData
					{
						navigateToPath = true;
					}
				}
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}
			return navigateToPath;
		}
		//Function:	BrowseToPath
		//Description:	this methode looks for and selects the topnode of the path input into the address bar
		//Parameters:   target - the text inputted in the address bar
		//              isDesktop, true - use desktop folder, false - use data folder
		//Example:	    BrowseToPath(path, isDesktop);
		//Returns:		None
		//Assumptions:	Dual Use - this handles the data folder and the desktop folder
		//				cascaded function RecursiveBrowse to find the script's folder name
		//              cascaded function BrowseToText, if folder name not found
		//Side Effects:	Nondestructive	
		//Language:	Microsoft Visual C# .NET
		private void BrowseToPath(string target, bool isDesktop)
		{
			try
			{
				// Nothing happens unless a non-root node is selected, because the search starts
				// from the selection and climbs through its parents.
				if(treeLeft.SelectedNode != null && treeLeft.SelectedNode.Parent != null)
				{
					TreeNode parentNode = treeLeft.SelectedNode;
					bool found = false;
					bool isFolder = false;
					bool isFile = false;
					// The target is upper-cased once, and every comparison below uses this copy,
					// so matching ignores case.
					string upperTarget = target.ToUpper();

					if(DataFolder.DataFolderSingleton.IsFolder(upperTarget)) //if valid folder 
					{
						isFolder = true;
					}
					else if(DataFolder.DataFolderSingleton.IsFile(upperTarget)//otherwise check if file
						&& DataFolder.DataFolderSingleton.IsAcrFile(upperTarget).Length > 0)	//and valid acr file type
					{
						isFile = true;
					}
					if(isFolder ||isFile)
					{
						// A folder that equals the Desktop or MyData special-folder path is
						// selected directly. This is only tried when the TrendReader root has more
						// than one child.
						if(isFolder && trNodes.TrendReaderRoot.Node.Nodes.Count > 1)
						{
							TreeNode specialFolder = new TreeNode(); ;
							if(isDesktop)
							{
								specialFolder = trNodes.Desktop.Node;
							}
							else
							{
								specialFolder = trNodes.MyData.Node;
							}
							if(DataFolder.DataFolderSingleton.GetPath(specialFolder).ToUpper() == upperTarget)
							{
								found = true;
								treeLeft.SelectedNode = specialFolder;
								treeLeft.SelectedNode.EnsureVisible();
							}
						}
						if(!found) //data source root can pick up path first if folder exists in data source aswell
						{
							// When the selection sits two or more levels down, the search starts
							// one level higher, so siblings of the selected node are searched too.
							if(parentNode.Parent.Parent != null) //if script file selected only partially expanded
							{
								parentNode = parentNode.Parent;
							}
							RecursiveBrowse(ref parentNode, ref found, isFolder, upperTarget);
						}
					}
					// If the path matched nothing, the raw text is tried as the name of a root
					// folder or one of its direct children. If that also fails, the matching root
					// folder is selected instead.
					if(!found)//if default root folder First
					{
						//if user inputted one of two root folder names
						BrowseToText(ref parentNode, ref found, isDesktop, target);
					}
					if(!found)
					{
						BrowseToPathNotFound(target, isDesktop);
					}
				}
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}	
		}

		//Function:	BrowseToPathNotFound
		//Description:	this method was probably invoked when user inputs anything into the address bar and all matching took place for a folder name
		//Parameters:   target - the text contained in the address bar
		//              isDesktop - true if the path is to the desktop folder rather than the data folder
		//Example:	BrowseToPathNotFound(target, isDesktop);
		//Returns:		None
		//Assumptions:	the address path name not found in the tree
		//Side Effects:	sonetimes some shuffling of the tree node selection	
		//Language:	Microsoft Visual C# .NET
		private void BrowseToPathNotFound(string target, bool isDesktop)
		{
			try
			{
				if(isDesktop)
				{
					// Re-selecting an already selected node raises no selection change, so in that
					// case the browser view is toggled directly.
					if(treeLeft.SelectedNode != null && treeLeft.SelectedNode == trNodes.Desktop.Node)
					{
						BrowserNavigatePreToggle(true, isDesktop);
					}
					else
					{
						treeLeft.SelectedNode = trNodes.Desktop.Node;
					}
				}
				else
				{
					if(treeLeft.SelectedNode != null && treeLeft.SelectedNode == trNodes.MyData.Node)
					{
						BrowserNavigatePreToggle(true, isDesktop);
					}
					else
					{
						treeLeft.SelectedNode = trNodes.MyData.Node;
					}
				}
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}
		}

		//Function:	BrowseToText
		//Description:	find a top node in the tree that matches the inputted address bar text
		//Parameters:   selectedNode - currently selected node in teh tree
		//              found - flag to return whether the node has been found or not
		//              target - inputted text from the address bar
		//Example:	    BrowseToText(ref parentNode, ref found, target);
		//Returns:		None
		//Assumptions:	Nothing on both the desktop and data folder, this is an overload whe function that does not include a flag for desktop 
		//Side Effects:	none	
		//Language:		Microsoft Visual C# .NET
		private void BrowseToText(ref TreeNode selectedNode, ref bool found, string target)
		{
			try
			{
				// Desktop is tried first, then MyData by name. If neither matches, only the direct
				// children of Desktop are searched, or of MyData when there is no Desktop node.
				if(trNodes.MyData.Node != null)
				{
					if(trNodes.Desktop.Node != null)
					{
						selectedNode = trNodes.Desktop.Node;
						if(selectedNode.Text.ToUpper() == target.ToUpper()) //check desktop text
						{
							found = true;
							treeLeft.SelectedNode = selectedNode;						
						}
					}
					else
					{
						selectedNode = trNodes.MyData.Node;						
					}
					if(!found)
					{
						if(trNodes.MyData.Node.Text.ToUpper() == target.ToUpper())
						{
							found = true;
							treeLeft.SelectedNode = trNodes.MyData.Node;						
						}
					}
					if(!found)
					{
						foreach(TreeNode test in selectedNode.Nodes)
						{
							if(test.Text.ToUpper() == target.ToUpper())
							{
								found = true;
								treeLeft.SelectedNode = test;						
								break;
							}
						}
					}
				}
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}
		}

		//Function:	BrowseToText
		//Description:	find a top node in the tree that matches the inputted address bar text
		//Parameters:   selectedNode - currently selected node in teh tree
		//              found - flag to return whether the node has been found or not
		//              useDesktop - true if desktop folder needs to be selected, false if data folder selected
		//              target - inputted text from the address bar
		//Example:	    BrowseToText(ref parentNode, ref found, isDesktop, target);
		//Returns:		None
		//Assumptions:	Nothing on both the desktop and data folder, this is an overload whe function that does includes a flag for desktop
		//Side Effects:	none	
		//Language:		Microsoft Visual C# .NET
		private void BrowseToText(ref TreeNode selectedNode, ref bool found, bool useDesktop, string target)
		{
			try
			{
				// Only the root picked by useDesktop and its direct children are compared,
				// case-insensitively. The first match is selected and found is set.
				if(useDesktop && trNodes.Desktop.Node != null)
				{
					selectedNode = trNodes.Desktop.Node;
					if(selectedNode.Text.ToUpper() == target.ToUpper()) //check desktop text
					{
						found = true;
						treeLeft.SelectedNode = selectedNode;						
					}
					if(!found)
					{
						foreach(TreeNode test in selectedNode.Nodes)
						{
							if(test.Text.ToUpper() == target.ToUpper())
							{
								found = true;
								treeLeft.SelectedNode = test;						
								break;
							}
						}
					}
				}
				else if(!useDesktop && trNodes.MyData.Node != null)
				{
					selectedNode = trNodes.MyData.Node;						
					if(trNodes.MyData.Node.Text.ToUpper() == target.ToUpper())
					{
						found = true;
						treeLeft.SelectedNode = selectedNode;						
					}
					if(!found)
					{
						foreach(TreeNode test in selectedNode.Nodes)
						{
							if(test.Text.ToUpper() == target.ToUpper())
							{
								found = true;
								treeLeft.SelectedNode = test;						
								break;
							}
						}
					}
				}
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}
		}

		//Function:	RecursiveBrowse
		//Description:	find the node by text in the tree, if found then jump out of recursive, a single trend script
		//Parameters:   selectedNode - the node to select and check if its child scripts is the same name for a script or folder
		//              found - a flag to return whether the node was found, this method is recursive so need to monitor this 
		//              isFolder - direction, true going down the tree ie: from folder to scripts, false going back up the tree eg: script to folder
		//              upperTarget - text of the node being searched, in upper case
		//Example:	    RecursiveBrowse(ref parentNode, ref found, isFolder, upperTarget);
		//Returns:		None
		//Assumptions:	This recursive function cascades upward only if user inputs a script name instead a folder name
		//Side Effects:	none	
		//Language:		Microsoft Visual C# .NET
		private void RecursiveBrowse(ref TreeNode selectedNode, ref bool found, bool isFolder, string upperTarget)
		{
			try
			{
				// Each level searches the children of selectedNode. On a miss it moves one parent
				// up and searches again, and it stops below the root. Because selectedNode is
				// passed by ref, the caller sees the level where the search ended.
				if(isFolder)
				{
					DataFolder.DataFolderSingleton.RecursiveGoToFolder(selectedNode.Nodes, upperTarget, ref found);
				}
				else
				{
					DataFolder.DataFolderSingleton.RecursiveGoToFile(selectedNode.Nodes, upperTarget, upperTarget, ref found);
				}
				if(!found && selectedNode.Parent.Parent != null)
				{
					selectedNode = selectedNode.Parent; //if not at root level
					RecursiveBrowse(ref selectedNode, ref found, isFolder, upperTarget);
				}
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}
		}

		//Function:	BrowseToUrl
		//Description:	Search the web script for the best html file match with the same name as the web script
		//Parameters:   target - path of web script or pathname of web html file
		//              isSystem - true if the target is for system, false if for internet url
		//Example:	    BrowseToUrl(url, true)
		//                BrowseUrlCheck(url);
		//Returns:		None
		//Language:	Microsoft Visual C# .NET
		private void BrowseToUrl(string target, bool isSystem)
		{
			try
			{
				if(isSystem)
				{
					// Local files are only opened when they exist. The address bar is then synced
					// to the file's path. Web targets are opened unchecked with null optional
					// arguments.
					object flag = 0;
					object dummy = "";
					FileInfo info = new FileInfo(target);
					if(info.Exists)
					{
						axWBrowser.Navigate(target, ref flag, ref dummy, ref dummy, ref dummy);
						AddToUrlList(target);
						BrowseToUrlCheck(target);
					}
				}
				else
				{
					object nulls = null;
					axWBrowser.Navigate(target, ref nulls, ref nulls, ref nulls, ref nulls);
					AddToUrlList(target);
				}
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}
		}

		//Function:	BrowseToUrlCheck
		//Description:	check to see if the address bar is displaying the correct output otherwise things can get confusing
		//Parameters:   path - path inputted into the address bar
		//Example:	    BrowseToUrlCheck(path);
		//Returns:		None
		//Assumptions:	This method needs to be manually tested very thoroughly as everything is done so much by hand that odd things happen everytime 
		//Side Effects:	none	
		//Language:		Microsoft Visual C# .NET
		private void BrowseToUrlCheck(string path)
		{
			try
			{
				// The flag is raised while the combo text is set, so the index-change handler can
				// skip this change made by code. The finally always lowers it again.
				FolderBrowseInfo.SuppressIndexChange = true;
				if(comboUrl.Text == null || comboUrl.Text == "")
				{
					comboUrl.Text = path;
				}
				else if(comboUrl.Text != path)
				{
					comboUrl.Text = path;
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}
			finally
			{
				FolderBrowseInfo.SuppressIndexChange = false;
			}		
		}
		#endregion
		#region Browser Button Event Methods
		//Function:	BrowserNavigateHandler
		//Description:	Handling mouse clicked left or right navigation or refreshing (reset) from the address bar
		//Parameters:   browseDirection - the command naviagte right, left or refresh
		//              isWeb - a flag for navigating web or system
		//              isDesktop - a flag for desktop folder or data folder if set false
		//Example:	        	BrowserNavigateButton("Forward", false, true);
		//				Description: Use the webBrowser backward command (note not used by desktop or folder functioanlity)
		//				BrowserNavigateButton("Backward", false, true);
		//				Description: Use the webBrowser backward command (note not used by desktop or folder functioanlity)
		//				BrowserNavigateButton("Back", true, true);
		//				Description: Used in web navigation only		
		//Returns:		None
		//Assumptions:	The web url is different from the system url as the the user may only wish to put in a subset of the web page
		//Side Effects:	none	
		//Language:	Microsoft Visual C# .NET
		private void BrowserNavigateHandler(CommandStateChangeKey browseDirection, bool isWeb, bool isDesktop)
		{
			try
			{
				try
				{
					// The flag stays raised during back, forward or refresh, so moving through
					// history does not add new history entries. The finally always clears it, even
					// after an error.
					FolderBrowseInfo.SuppressBrowseAddition = true;
					switch(browseDirection)
					{
						case CommandStateChangeKey.NavigateForward:
							if(isWeb)
							{
								axWBrowser.GoForward();
							}
							else
							{
								BrowserNavigateNodePaths(browseDirection, isDesktop);							
							}
							break;
						case CommandStateChangeKey.NavigateBack:
							if(isWeb)
							{
								axWBrowser.GoBack();
							}
							else
							{
								BrowserNavigateNodePaths(browseDirection, isDesktop);							
							}
							break;
						default: //user keyed in an address
							BrowserRefreshHandler(browseDirection, isWeb, isDesktop);					
							break;
					}
				} 
				catch (Exception ex)
				{
					Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
				}
			}
			finally
			{
				FolderBrowseInfo.SuppressBrowseAddition = false;
			}
		}
		//Function:	BrowserNavigateNodePaths
		//Description:	Using the method BrowseToPath is overkill in forcing addressbar to be entered manually so instead
		//              node traversal allowed for selection when '<' '>' buttons clicked, data is kept in browserinfo struct
		//Parameters:   direction - the user command left or right button for left or right navigation
		//              isDesktop, isMultiple are flags for stuff
		//Example:	        	BrowserNavigateNodePaths(direction, isDesktop);
		//Returns:	None
		//Assumptions:  Note must be used after BrowserRefreshHandler initializes the browserinfo struct (normally 
		//Side Effects:	None	
		//Language:		Microsoft Visual C# .NET
		private void BrowserNavigateNodePaths(CommandStateChangeKey browseDirection, bool isDesktop)
		{
			try
			{
				//Variables
				string idNodePath = "";

				//Navigate through paths taken by the node and removed by the addressbar
				if(browseDirection == CommandStateChangeKey.NavigateBack)
				{
					// The list index is moved before BrowserNavigateNodeCheck runs, so the check
					// sees the target position and not the current one.
					if(isDesktop)
					{
						myDesktopBrowseInfo.ListIndex--;
					}
					else
					{
						myFolderBrowseInfo.ListIndex--;
					}
				}
				else if(browseDirection == CommandStateChangeKey.NavigateForward)
				{
					if(isDesktop)
					{
						myDesktopBrowseInfo.ListIndex++;
					}
					else
					{
						myFolderBrowseInfo.ListIndex++;
					}
				}
				if(BrowserNavigateNodeCheck(browseDirection, isDesktop))
				{
					//node selector
					if(isDesktop)
					{
						// Full paths from the history list are compared exactly, including case,
						// first against the root and then through every node below it.
						idNodePath = (string)myDesktopBrowseInfo.NodeList[myDesktopBrowseInfo.ListIndex];
						//check top branches first
						if(trNodes.Desktop.Node.FullPath == idNodePath)
						{
							treeLeft.SelectedNode = trNodes.Desktop.Node;
						}
						else
						{
							TreeNode rootNode = trNodes.Desktop.Node;
							RecursiveNodeSelect(rootNode, idNodePath);
						}
					}
					else
					{
						idNodePath = (string)myFolderBrowseInfo.NodeList[myFolderBrowseInfo.ListIndex];
						//check top branches first
						if(trNodes.MyData.Node.FullPath == idNodePath)
						{
							treeLeft.SelectedNode = trNodes.MyData.Node;
						}
						else
						{
							TreeNode rootNode = trNodes.MyData.Node;
							RecursiveNodeSelect(rootNode, idNodePath);
						}
					}
				}
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}
		}
		//Function:	RecursiveNodeSelect
		//Description:	Find a node in teh tree that matches the supplied selected path, root node is required to go 
		//              through recursively w/o root then nothing to recurse
		//Parameters:   searchNode - the node being searched for the selected path node
		//              selectedPath - the node path to be found
		//Example:	        	   RecursiveNodeSelect(rootNode, idNodePath);
		//Returns:	None
		//Assumptions:  Note must be used after BrowserRefreshHandler initializes the browserinfo struct (normally 
		//Side Effects:	None	
		//Language:		Microsoft Visual C# .NET
		private void RecursiveNodeSelect(TreeNode searchNode, string selectedPath)
		{
			//call Root Node
			try
			{
				// The break only ends the loop at the level where the match is found. Outer levels
				// keep searching their remaining siblings, so a later node with the same full path
				// would be selected last.
				foreach(TreeNode childNode in searchNode.Nodes)
				{
					if(childNode.FullPath == selectedPath)
					{
						treeLeft.SelectedNode = childNode;
						break;
					}
					RecursiveNodeSelect(childNode, selectedPath);
				}
			} 
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, (MethodInfo.GetCurrentMethod().DeclaringType).Name, OutputKey.Both, true, false);
			}
		}
		#endregion
		#endregion
	}
}
