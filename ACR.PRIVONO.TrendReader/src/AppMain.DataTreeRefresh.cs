/*
 * Keeps the form's left tree, its desktop and folder browse histories and its folder and URL combo
 * boxes in step with the data folders, and shows or hides the action and view commands for
 * whichever tree limb has focus. The refresh methods reload the MyData and Desktop subtrees
 * through DataFolderSingleton.DataTreeReload, inside BeginUpdate/EndUpdate where they use it. They
 * then put the selection back, either as the same node object or by searching the reloaded nodes
 * for a saved path with RecursiveSelect. ToggleActionsAndView records the focused limb in
 * myTrackerInfo.IndexFocus, which RefreshDataList later reads to choose between the MyData and
 * Desktop file listings. Every method catches its own exceptions and reports them through
 * PromptErrorMsg with its name and declaring type instead of rethrowing.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;


namespace ACR.PRIVONO.TrendReader
{
	public partial class AppMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// Records the selected node's path in the desktop or folder browse history, chosen by
        /// isDesktop. The history is a list with a cursor (ListIndex). Re-selecting the entry under
        /// the cursor adds nothing. Otherwise every entry after the cursor is dropped and the path
        /// is appended as the new last entry. Example: list [A, B, C] with ListIndex 0; selecting D
        /// removes B and C, giving [A, D] with ListIndex 1, while selecting A leaves everything
        /// unchanged.
        /// </summary>
        private void AddToNodeList( bool isDesktop )
		{
			try
			{
                // While the static SuppressBrowseAddition flag is set, or nothing is selected, the
                // history is left untouched.
                if ( AppMain.FolderBrowseInfo.SuppressBrowseAddition == false 
                    && treeLeft.SelectedNode != null )
				{
					// Entries are TreeNode.FullPath strings, the node texts joined by the tree's
					// PathSeparator, not GetPath results, so history comparisons work on tree
					// paths.
					String tmpPath = treeLeft.SelectedNode.FullPath;
	
					// doesPreExist means the path equals the entry under the cursor; doesPostExist
					// means entries exist after the cursor. Both stay false for an empty list, so
					// the first path is simply appended.
					bool doesPreExist	= false;
					bool doesPostExist	= false;
                    if (isDesktop)
                    {
                        if (myDesktopBrowseInfo.NodeList.Count > 0)
                        {
                            // ListIndex is clamped into 0..Count-1 before it is used as an index,
                            // so a cursor left out of range elsewhere cannot throw here; for
                            // example ListIndex 5 on a 3-entry list becomes 2.
                            if (myDesktopBrowseInfo.ListIndex < 0)
                            {
                                myDesktopBrowseInfo.ListIndex = 0;
                            }
                            else if (myDesktopBrowseInfo.ListIndex >= myDesktopBrowseInfo.NodeList.Count)
                            {
                                myDesktopBrowseInfo.ListIndex = myDesktopBrowseInfo.NodeList.Count - 1;
                            }

                            // Only the entry under the cursor is compared, and with case-sensitive
                            // string equality, so a path that appears elsewhere in the list is
                            // appended again.
                            if (tmpPath == (String)myDesktopBrowseInfo.NodeList[myDesktopBrowseInfo.ListIndex])
                            {
                                doesPreExist = true;
                            }
					
                            // A cursor before the last entry means earlier entries were revisited,
                            // so the entries ahead of it form a forward history that the new path
                            // replaces.
                            if (myDesktopBrowseInfo.ListIndex < myDesktopBrowseInfo.NodeList.Count - 1)
                            {
                                doesPostExist = true;
                            }
                        }
					
                        if (doesPreExist == false)
                        {
                            // No duplicate of the node, so proceed
					
                            if (doesPostExist == true)
                            {
                                // We're not at the end of the list, so delete existing "forward" nodes before adding the node
					
                                myDesktopBrowseInfo.NodeList.RemoveRange(myDesktopBrowseInfo.ListIndex + 1, myDesktopBrowseInfo.NodeList.Count - (myDesktopBrowseInfo.ListIndex + 1));
                            }
					
                            // Appending and then moving the cursor to the end keeps the cursor on
                            // the newest entry.
                            myDesktopBrowseInfo.NodeList.Add(tmpPath);
                            myDesktopBrowseInfo.ListIndex = myDesktopBrowseInfo.NodeList.Count - 1;
                        }
                    }
                    else
                    {
                        // Same steps as the desktop branch, applied to myFolderBrowseInfo; a
                        // change to one branch needs the matching change in the other.
                        if (myFolderBrowseInfo.NodeList.Count > 0)
                        {
                            if (myFolderBrowseInfo.ListIndex < 0)
                            {
                                myFolderBrowseInfo.ListIndex = 0;
                            }
                            else if (myFolderBrowseInfo.ListIndex >= myFolderBrowseInfo.NodeList.Count)
                            {
                                myFolderBrowseInfo.ListIndex = myFolderBrowseInfo.NodeList.Count - 1;
                            }

                            if (tmpPath == (String)myFolderBrowseInfo.NodeList[myFolderBrowseInfo.ListIndex])
                            {
                                doesPreExist = true;
                            }

                            if (myFolderBrowseInfo.ListIndex < myFolderBrowseInfo.NodeList.Count - 1)
                            {
                                doesPostExist = true;
                            }
                        }

                        if (doesPreExist == false)
                        {
                            // No duplicate of the node, so proceed

                            if (doesPostExist == true)
                            {
                                // We're not at the end of the list, so delete existing "forward" nodes before adding the node

                                myFolderBrowseInfo.NodeList.RemoveRange(myFolderBrowseInfo.ListIndex + 1, myFolderBrowseInfo.NodeList.Count - (myFolderBrowseInfo.ListIndex + 1));
                            }

                            myFolderBrowseInfo.NodeList.Add(tmpPath);
                            myFolderBrowseInfo.ListIndex = myFolderBrowseInfo.NodeList.Count - 1;
                        }
                    }
				}
			}
			catch(System.Exception ex)
			{
				// GetCurrentMethod inside the catch yields the enclosing method, so the report
				// names AddToNodeList and its declaring type; every catch block in this class
				// follows the same pattern.
				string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
				string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				Preferences.PrefsSingleton.PromptErrorMsg( ex, procName, modName );
			}
		}

        /// <summary>
        /// Shows path in the desktop or folder combo and adds it as the first item when no item
        /// starts with it. ComboBox.FindString is a case-insensitive prefix match, so with
        /// C:\Data\Sub already listed, C:\Data counts as present and is not inserted.
        /// </summary>
        private void AddToFolderList( string path, bool isDesktop )
        {
            try
            {
                // The static SuppressIndexChange flag is held true while the combo's text and
                // items change; the finally block clears it even when a change throws, so it
                // cannot stay set.
                AppMain.FolderBrowseInfo.SuppressIndexChange = true;

                if (isDesktop)
                {
                    comboDesktop.Text = path;

                    if (comboDesktop.FindString(path) == -1)
                    {
                        // Inserting at index 0 keeps the most recently added path at the top of
                        // the drop-down.
                        comboDesktop.Items.Insert(0, path);
                    }
                }
                else
                {
                    comboFolder.Text = path;

                    if (comboFolder.FindString(path) == -1)
                    {
                        comboFolder.Items.Insert(0, path);
                    }
                }
            }
            catch(System.Exception ex)
            {
                string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                Preferences.PrefsSingleton.PromptErrorMsg( ex, procName, modName );
            }
            finally
            {
                AppMain.FolderBrowseInfo.SuppressIndexChange = false;
            }
        }


        /// <summary>
        /// Same steps as AddToFolderList for the URL combo: show path, insert it at the top when no
        /// item starts with it, and hold SuppressIndexChange true for the duration.
        /// </summary>
        private void AddToUrlList( string path )
        {
            try
            {
                AppMain.FolderBrowseInfo.SuppressIndexChange = true;

                comboUrl.Text = path;

                if( comboUrl.FindString( path ) == -1 )
                {
                    comboUrl.Items.Insert( 0, path );
                }
            }
            catch(System.Exception ex)
            {
                string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                Preferences.PrefsSingleton.PromptErrorMsg( ex, procName, modName );
            }
            finally
            {
                AppMain.FolderBrowseInfo.SuppressIndexChange = false;
            }
        }

        /// <summary>
        /// Expands a collapsed node or collapses an expanded one; the ref parameter is only read.
        /// </summary>
        private void ToggleFolderExpansion( ref System.Windows.Forms.TreeNode selectedNode )
		{
			try
			{
				if (selectedNode.IsExpanded)
				{
					selectedNode.Collapse();
				}
				else
				{
					selectedNode.Expand();
				}
			}
			catch(System.Exception ex)
			{
				string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
				string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				Preferences.PrefsSingleton.PromptErrorMsg( ex, procName, modName );
			}
		}

		/// <summary>
		/// Registers the path of the tree's current selection as a data folder through
		/// AddDataFolder and shows a warning when that call returns false. The warning passes both
		/// the default and the resourced text of the AddFolder and AddFolderFailed messages, with
		/// OutputKey.Warning as its level.
		/// </summary>
		private void AddFolder( ref System.Windows.Forms.TreeNode selectedNode )
		{
			try
			{
                String path = DataFolders.DataFolder.DataFolderSingleton.GetPath(treeLeft.SelectedNode);

                bool success = DataFolders.DataFolder.DataFolderSingleton.AddDataFolder(path, false);

                if (success == false)
                {
                    Preferences.PrefsSingleton.PromptMsg(
                        (String)myMessages.AddFolder.DefaultValue,
                        myMessages.AddFolder.ResourcedValue,
                        (String)myMessages.AddFolderFailed.DefaultValue,
                        myMessages.AddFolderFailed.ResourcedValue,
                        (int)OutputKey.Warning);
				}
			}
			catch(System.Exception ex)
			{
				string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
				string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				Preferences.PrefsSingleton.PromptErrorMsg( ex, procName, modName );
			}
		}

		/// <summary>
		/// Redisplays the file listing for the selected node, picking the listing from the limb
		/// that last had focus. IndexFocus is compared by integer value against LimbKey bounds.
		/// Values from AccessEquipment up to, but not including, SavedReports show MyData files.
		/// Values from SavedReports up to, but not including, Configuration show Desktop files. Any
		/// other focus, or a null selection, does nothing.
		/// </summary>
		private void RefreshDataList()
		{
			try
			{
				if( treeLeft.SelectedNode != null )
				{
                    // tmpNode is a local copy because a property such as SelectedNode cannot be
                    // passed by ref.
                    System.Windows.Forms.TreeNode tmpNode = treeLeft.SelectedNode;

					if( (int)myTrackerInfo.IndexFocus < (int)LimbKey.SavedReports
							&& (int)myTrackerInfo.IndexFocus >= (int)LimbKey.AccessEquipment )
					{
                        this.DisplayDataFiles(ref tmpNode, LimbKey.MyData);
					}
					else if( (int)myTrackerInfo.IndexFocus < (int)LimbKey.Configuration
						&& (int)myTrackerInfo.IndexFocus >= (int)LimbKey.SavedReports )
					{
                        this.DisplayDataFiles(ref tmpNode, LimbKey.Desktop);
					}
				}
			}
			catch(System.Exception ex)
			{
				string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
				string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				Preferences.PrefsSingleton.PromptErrorMsg( ex, procName, modName );
			}
		}
		
		/// <summary>
		/// Reloads every expanded or selected branch of the MyData and Desktop subtrees, then
		/// restores the selection. A selected node met during the walk is recorded as a path and
		/// searched for again after the reload. If none is met, the node that was selected
		/// beforehand is put back as an object. If a path was recorded, the file listing is
		/// refreshed.
		/// </summary>
		private void RefreshDataTreeAll()
		{
			try
			{
                // Get selected node
                TreeNode defaultSelectedNode = new TreeNode("");
                // selectedPath stays empty unless RecursiveRefreshDataTreeAll meets the selected
                // node. The same variable is passed by ref to both walks, so a path recorded under
                // MyData is still set when the Desktop pass runs.
                String selectedPath = "";

                // The empty-text placeholder stands for no prior selection and is recognised at
                // the end by its Text length.
                if (treeLeft.SelectedNode != null)
                {
                    defaultSelectedNode = treeLeft.SelectedNode;
                }


                // BeginUpdate suspends redrawing while nodes are reloaded and reselected; it is
                // paired with EndUpdate at the end of the try block.
                treeLeft.BeginUpdate();


                if (trNodes.MyData.Node != null)
                {
                    TreeNode tmpMyDataNode = trNodes.MyData.Node;

                    this.RecursiveRefreshDataTreeAll(ref selectedPath, tmpMyDataNode);

                    // Runs right after the MyData walk, so it can only use a path recorded there;
                    // a path recorded during the Desktop walk is searched for by the second call
                    // below.
                    if (selectedPath != null && selectedPath.Length > 0)
                    {
                        this.RecursiveSelect(tmpMyDataNode, selectedPath);
                    }
                }


                if (trNodes.Desktop.Node != null)
                {
                    TreeNode tmpDesktopNode = trNodes.Desktop.Node;

                    this.RecursiveRefreshDataTreeAll(ref selectedPath, tmpDesktopNode);

                    if (selectedPath != null && selectedPath.Length > 0)
                    {
                        this.RecursiveSelect(tmpDesktopNode, selectedPath);
                    }
                }


                // With no recorded path, the earlier selection object is restored if there was
                // one. With a recorded path, the selection was searched for again, so the file
                // listing is refreshed, but only when the DataFolders component exists.
                if (selectedPath == null || selectedPath.Length <= 0)
                {
                    if ( defaultSelectedNode.Text.Length > 0)
                    {
                        treeLeft.SelectedNode = defaultSelectedNode;
                    }
                }
                else
                {
                    if ( IsExistings[(int)ComponentKey.DataFolders] )
                    {
                        this.RefreshDataList();
                    }
                }


                treeLeft.EndUpdate();
			}
			catch(System.Exception ex)
			{
				string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
				string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				Preferences.PrefsSingleton.PromptErrorMsg( ex, procName, modName );
			}
		}

        /// <summary>
        /// Depth-first walk that reloads a node's children when it has children and is expanded or
        /// selected, then visits each reloaded child. Leaf nodes and collapsed, unselected branches
        /// are not reloaded, and their descendants are not visited. When the visited node is
        /// selected, its path is written to selectedPath for the caller.
        /// </summary>
        private void RecursiveRefreshDataTreeAll(ref String selectedPath, TreeNode dataNode)
        {
            try
            {
                // Selection is read once before the reload, so a node that was selected still
                // passes the expansion test below even if reloading changes the selection.
                bool isSelected = dataNode.IsSelected;

                if (dataNode.IsSelected == true)
                {
                    // The path comes from treeLeft.SelectedNode, which is this same node because
                    // IsSelected is true here.
                    selectedPath = DataFolders.DataFolder.DataFolderSingleton.GetPath(treeLeft.SelectedNode);
                }



                if (dataNode.Nodes.Count > 0)
                {
                    if (dataNode.IsExpanded || isSelected )
                    {
					    // Due to RR-4602 (problem with refreshing unexpanded nodes)

                        DataFolders.DataFolder.DataFolderSingleton.DataTreeReload(ref dataNode);


                        // Nodes.Count is read on every pass, so the loop walks whatever children
                        // DataTreeReload left in place.
                        for (int n = 0; n <= dataNode.Nodes.Count - 1; n++)
                        {
                            if (dataNode.Nodes[n] != null)
                            {
                                this.RecursiveRefreshDataTreeAll(ref selectedPath, dataNode.Nodes[n]);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                Preferences.PrefsSingleton.PromptErrorMsg(ex, procName, modName);
            }
		}
		
        /// <summary>
        /// Refreshes a node, or its parent when useParent is true, through the two-argument
        /// overload. Only the folder keys DataFolder and DesktopFolder and the six data and desktop
        /// file keys trigger a refresh; any other key does nothing. Example: DataFileGPW with
        /// useParent true reloads the node's parent, so the folder holding the file node is
        /// rebuilt.
        /// </summary>
        private void RefreshDataTree( ref System.Windows.Forms.TreeNode dataNode, AppMain.LimbIndexKey dataKey, bool useParent)
		{
					
            try
            {
                bool isTopLevel = false;

                LimbIndexKey[] folderValues = new LimbIndexKey[2] { LimbIndexKey.DataFolder, LimbIndexKey.DesktopFolder };
                for (int n = 0; n <= folderValues.GetUpperBound(0); n++)
                {
                    if (dataKey == folderValues[n])
                    {
                        // Setting n to the upper bound ends the loop after this pass, so at most
                        // one refresh runs per list.
                        n = folderValues.GetUpperBound(0);
                        isTopLevel = true;

                        if (useParent == true)
                        {
                            // A local copy is needed because the Parent property cannot be passed
                            // by ref.
                            TreeNode tmpNode = dataNode.Parent;
                            this.RefreshDataTree(ref tmpNode, dataKey);
                        }
                        else
                        {
                            this.RefreshDataTree(ref dataNode, dataKey);
                        }
                    }
                }

                // isTopLevel is set by any match above, which skips the file-key list so the node
                // is never refreshed twice.
                if (isTopLevel == false)
                {
                    LimbIndexKey[] fileValues = new LimbIndexKey[6] { LimbIndexKey.DataFileDLForTRW, LimbIndexKey.DesktopFileDLForTRW, LimbIndexKey.DataFileGPW, LimbIndexKey.DesktopFileGPW, LimbIndexKey.DataFileEQU, LimbIndexKey.DesktopFileEQU };
                    for (int n = 0; n <= fileValues.GetUpperBound(0); n++)
                    {
                        if (dataKey == fileValues[n])
                        {
                            n = fileValues.GetUpperBound(0);
                            isTopLevel = true;

                            if (useParent == true)
                            {
                                TreeNode tmpNode = dataNode.Parent;
                                this.RefreshDataTree(ref tmpNode, dataKey);
                            }
                            else
                            {
                                this.RefreshDataTree(ref dataNode, dataKey);
                            }
                        }
                    }
                }
            }
            catch(System.Exception ex)
            {
                string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                Preferences.PrefsSingleton.PromptErrorMsg( ex, procName, modName );
            }
		}
		
        /// <summary>
        /// Reloads dataNode's children and restores the selection. For the fourteen keys in the two
        /// lists below, the selection is saved as a path and searched for under dataNode after the
        /// reload. For any other key, the same node object is selected again. Example: with key
        /// DesktopFolder and a node at C:\X selected, selectedPath becomes C:\X, and
        /// RecursiveSelect matches it case-insensitively after the reload.
        /// </summary>
        private void RefreshDataTree(ref System.Windows.Forms.TreeNode dataNode, AppMain.LimbIndexKey indexKey)
		{
			try
            {
                bool isBranchNode = false;

                // Both lists set isBranchNode for a matching key; setting n to the upper bound
                // ends a loop after its match.
                LimbIndexKey[] branchValues = new LimbIndexKey[7] { LimbIndexKey.DataDriveFolder, LimbIndexKey.DataFileDLForTRW, LimbIndexKey.DataFileEQU, LimbIndexKey.DataFileGPW, LimbIndexKey.DataFolder, LimbIndexKey.DataIE, LimbIndexKey.DataRecycleBin };
                for (int n = 0; n <= branchValues.GetUpperBound(0); n++)
                {
                    if (indexKey == branchValues[n])
                    {
                        n = branchValues.GetUpperBound(0);
                        isBranchNode = true;
                    }
                }
                if (isBranchNode == false)
                {
                    LimbIndexKey[] leafValues = new LimbIndexKey[7] { LimbIndexKey.DesktopDriveFolder, LimbIndexKey.DesktopFileDLForTRW, LimbIndexKey.DesktopFileEQU, LimbIndexKey.DesktopFileGPW, LimbIndexKey.DesktopFolder, LimbIndexKey.DesktopIE, LimbIndexKey.DesktopRecycleBin };
                    for (int n = 0; n <= leafValues.GetUpperBound(0); n++)
                    {
                        if (indexKey == leafValues[n])
                        {
                            n = leafValues.GetUpperBound(0);
                            isBranchNode = true;
                        }
                    }
                }



                TreeNode selectedNode = new TreeNode("");
                String selectedPath = "";

                if (treeLeft.SelectedNode != null)
                {
                    if (isBranchNode == false)
                    {
                        selectedNode = treeLeft.SelectedNode;
                    }
                    else
                    {
                        selectedPath = DataFolders.DataFolder.DataFolderSingleton.GetPath(treeLeft.SelectedNode);
                    }
                }
                else
                {
                    // With no selection, isBranchNode is forced true and selectedPath stays empty,
                    // so neither restore branch below runs.
                    isBranchNode = true;
                }




                treeLeft.BeginUpdate();

                DataFolders.DataFolder.DataFolderSingleton.DataTreeReload(ref dataNode);

                // If selectedNode still holds the empty-text placeholder, no node was saved, so
                // nothing is reselected.
                if (isBranchNode == false && selectedNode.Text.Length > 0)
                {
                    treeLeft.SelectedNode = selectedNode;
                }
                else if( selectedPath != null && selectedPath.Length > 0 )
                {
                    this.RecursiveSelect(dataNode, selectedPath);
                }

                treeLeft.EndUpdate();
			}
			catch(System.Exception ex)
			{
				string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
				string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				Preferences.PrefsSingleton.PromptErrorMsg( ex, procName, modName );
			}
		}
        /// <summary>
        /// Reloads dataNode with the wait cursor shown; the finally block resets Cursor.Current to
        /// the default even if the reload throws.
        /// </summary>
        private void RefreshDataTree(ref System.Windows.Forms.TreeNode dataNode)
        {
            try
            {
                // Reference: http://msdn2.microsoft.com/en-us/library/1c3ta1ta.aspx

                // Forcing the cursor to be a wait cursor while the data tree is rebuilt (like refreshing all)
                Cursor.Current = Cursors.WaitCursor;

                DataFolders.DataFolder.DataFolderSingleton.DataTreeReload(ref dataNode);
            }
            catch (System.Exception ex)
            {
                string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                Preferences.PrefsSingleton.PromptErrorMsg(ex, procName, modName);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        
        /// <summary>
        /// Depth-first search under dataNode for a node whose GetPath equals selectedPath, compared
        /// after ToUpper so C:\DATA and c:\data match. Within each level, the first match is
        /// selected and its remaining siblings are skipped. A node that does not match has its own
        /// children searched before the next sibling. dataNode itself is never compared.
        /// </summary>
        private void RecursiveSelect( TreeNode dataNode, String selectedPath )
		{
            try
            {
                foreach (TreeNode node in dataNode.Nodes)
                {
                    if (DataFolders.DataFolder.DataFolderSingleton.GetPath(node).ToUpper() == selectedPath.ToUpper() )
                    {
                        treeLeft.SelectedNode = node;
                        break;
                    }
                    else
                    {
                        this.RecursiveSelect(node, selectedPath);
                    }
                }
            }
            catch (System.Exception ex)
            {
                string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                Preferences.PrefsSingleton.PromptErrorMsg(ex, procName, modName);
            }
		}

		/// <summary>
		/// Passes targetURL to Process.Start and does nothing for an empty string. A null string
		/// throws when Length is read, and the general catch reports it. An ExternalException, the
		/// base of Win32Exception, is swallowed without a message.
		/// </summary>
		private void LaunchWebsite( String targetURL )
        {
            try
            {
                if (targetURL.Length > 0)
                {
                    System.Diagnostics.Process.Start(targetURL);
                }
            }
            catch (ExternalException)
            {
                // Don't report this exception, since it's caused because the URL is bad or non-existent
            }
            catch (System.Exception ex)
            {
                string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                Preferences.PrefsSingleton.PromptErrorMsg(ex, procName, modName);
            }
		}
		
		
		/// <summary>
		/// Resolves the path of the node passed in through GetPath and hands it, with this form, to
		/// ImportEquation.
		/// </summary>
		private void ImportEquationFile( ref System.Windows.Forms.TreeNode selectedNode)
		{
			try
			{
                String path = DataFolders.DataFolder.DataFolderSingleton.GetPath(selectedNode);

                EquationUtility.EquationUtility.EqnUtilitySingleton.ImportEquation(path, this);
			}
			catch(System.Exception ex)
			{
				string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
				string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				Preferences.PrefsSingleton.PromptErrorMsg( ex, procName, modName );
			}
		}
		
        /// <summary>
        /// Stops both USB watchers and releases the scan timer. myScanTimer is set to null after
        /// Dispose, so a second call skips it; the watchers have no null check, and a missing one
        /// ends the method in the catch block.
        /// </summary>
        private void ThreadStopper()
		{
			try
			{
                this.myUSBInsertWatcher.Stop();
                this.myUSBRemoveWatcher.Stop();

                if (this.myScanTimer != null)
                {
                    this.myScanTimer.Dispose();
                    this.myScanTimer = null;
                }


                System.Diagnostics.Process myproc = Process.GetCurrentProcess();
                int threadcount = 0;
                if (myproc.Threads.Count > 0)
                {
                    threadcount = myproc.Threads.Count;
                    while (threadcount > 0)
                    {
                        threadcount--;

                        foreach (ProcessThread oThreadProcess in myproc.Threads)
                        {
                            oThreadProcess.Dispose();
                            break;
                        }
                    }
                }
			}
			catch(System.Exception ex)
			{
				string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
				string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				Preferences.PrefsSingleton.PromptErrorMsg( ex, procName, modName );
			}
		}
		
		
		/// <summary>
		/// Builds a one-line XML description of the tree: a TrendReader root carrying the root
		/// node's caption, plus one empty Limb element per existing limb in a fixed order
		/// (Connections, Sites, CommunicationDrivers, Scheduler, MyData, Desktop). Example: with
		/// only MyData present, the result is &lt;TrendReader Caption="R"&gt;&lt;Limb
		/// Caption="M"&gt;&lt;/Limb&gt;&lt;/TrendReader&gt;, preceded by an XML declaration when
		/// xmlVersioned is true.
		/// </summary>
		private string GetDisplayInfo( bool xmlVersioned )
		{
			string appStateInfo = "";
			
            try
			{
				if( xmlVersioned == true )
				{
					appStateInfo = "<?xml version= \"1.0\" encoding=\"UTF-8\" ?>";
				}
				
				appStateInfo += "<TrendReader ";
				appStateInfo += "Caption=\"";
                appStateInfo += trNodes.TrendReaderRoot.Node.Text;
				appStateInfo += "\"";
				appStateInfo += ">";
				if( trNodes.Connections.IsExists )
				{
					appStateInfo += "<Limb ";
					appStateInfo += "Caption=\"";
					appStateInfo += trNodes.Connections.Node.Text;
					appStateInfo += "\"";
					appStateInfo += ">";
					appStateInfo += "</Limb>";
				}
				if( trNodes.Sites.IsExists )
				{
					appStateInfo += "<Limb ";
					appStateInfo += "Caption=\"";
					appStateInfo += trNodes.Sites.Node.Text;
					appStateInfo += "\"";
					appStateInfo += ">";
					appStateInfo += "</Limb>";
				}
				if( trNodes.CommunicationDrivers.IsExists )
				{
					appStateInfo += "<Limb ";
					appStateInfo += "Caption=\"";
					appStateInfo += trNodes.CommunicationDrivers.Node.Text;
					appStateInfo += "\"";
					appStateInfo += ">";
					appStateInfo += "</Limb>";
				}
				if( trNodes.Scheduler.IsExists )
				{
					appStateInfo += "<Limb ";
					appStateInfo += "Caption=\"";
					appStateInfo += trNodes.Scheduler.Node.Text;
					appStateInfo += "\"";
					appStateInfo += ">";
					appStateInfo += "</Limb>";
				}
				if( trNodes.MyData.IsExists )
				{
					appStateInfo += "<Limb ";
					appStateInfo += "Caption=\"";
					appStateInfo += trNodes.MyData.Node.Text;
					appStateInfo += "\"";
					appStateInfo += ">";
					appStateInfo += "</Limb>";
				}
				if( trNodes.Desktop.IsExists )
				{
					appStateInfo += "<Limb ";
					appStateInfo += "Caption=\"";
					appStateInfo += trNodes.Desktop.Node.Text;
					appStateInfo += "\"";
					appStateInfo += ">";
					appStateInfo += "</Limb>";
				}
				
				appStateInfo += "</TrendReader>";
			}
			catch(System.Exception ex)
			{
				string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
				string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				Preferences.PrefsSingleton.PromptErrorMsg( ex, procName, modName );
			}
			
			// After a caught exception, the text built so far is returned, which can be an
			// unclosed fragment or, for an error before the first append, an empty string.
			return appStateInfo;
		}
		
		/// <summary>
		/// Calls the flag overload with all-false arrays, which hides every action and view command
		/// and both menus.
		/// </summary>
		private void ToggleActionsAndViewByFlag()
		{
			try
			{
                // Array lengths come from the enum value counts, and entries are indexed by
                // (int)key, which relies on the keys running from 0 without gaps.
                bool[] actionsVisibles = new bool[Enum.GetValues(typeof(ActionsToggleKey)).Length];
                bool[] viewVisibles = new bool[Enum.GetValues(typeof(ViewToggleKey)).Length];

                this.ToggleActionsAndViewByFlag(actionsVisibles, viewVisibles);
            }
            catch (System.Exception ex)
            {
                string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                Preferences.PrefsSingleton.PromptErrorMsg(ex, procName, modName);
            }
		}

        /// <summary>
        /// Applies one visibility flag per command: actionsVisibles drives the Actions commands and
        /// viewVisibles the View/GoTo commands, each indexed by its toggle key. A menu is shown
        /// only when at least one of its flags is true; for example, a view array with only GoHome
        /// set shows the View menu with just Home.
        /// </summary>
        private void ToggleActionsAndViewByFlag(bool[] actionsVisibles, bool[] viewVisibles)
        {
			try
			{
                bool anyActionsVisible = false;
                bool anyViewVisible = false;

                for (int n = 0; n < actionsVisibles.Length; n++)
                {
                    if (actionsVisibles[n] == true )
                    {
                        anyActionsVisible = true;
                        break;
                    }
                }

                for (int n = 0; n < viewVisibles.Length; n++)
                {
                    if (viewVisibles[n] == true )
                    {
                        anyViewVisible = true;
                        break;
                    }
                }


				c1CommandActions.Visible = anyActionsVisible;
				c1CommandViewGoTo.Visible = anyViewVisible;

                c1CommandActionsToggle.Visible = actionsVisibles[(int)ActionsToggleKey.Toggle];
                c1CommandActionsNewFolder.Visible = actionsVisibles[(int)ActionsToggleKey.NewFolder];
                c1CommandActionsLogViewer.Visible = actionsVisibles[(int)ActionsToggleKey.LogViewer];
				
				// LogViewer's Enabled state depends only on whether the DataFolders component
				// exists, separately from its visibility flag.
				if( IsExistings[(int)ComponentKey.DataFolders] )
				{
					c1CommandActionsLogViewer.Enabled = true;
				}
				else
				{
					c1CommandActionsLogViewer.Enabled = false;
				}
				
                c1CommandActionsImport.Visible = actionsVisibles[(int)ActionsToggleKey.Import];
				
                c1CommandActionsScanConnections.Visible = actionsVisibles[(int)ActionsToggleKey.ScanConnections];
                c1CommandActionsReloadSites.Visible = actionsVisibles[(int)ActionsToggleKey.ReloadSites];
                c1CommandActionsScanPort.Visible = actionsVisibles[(int)ActionsToggleKey.ScanPort];
                c1CommandActionsCloseConnection.Visible = actionsVisibles[(int)ActionsToggleKey.CloseConnection];

                c1CommandActionsAddSite.Visible = actionsVisibles[(int)ActionsToggleKey.AddSite];
                c1CommandActionsScanSite.Visible = actionsVisibles[(int)ActionsToggleKey.ScanSite];
                c1CommandActionsSiteDelete.Visible = actionsVisibles[(int)ActionsToggleKey.SiteDelete];
                c1CommandActionsContact.Visible = actionsVisibles[(int)ActionsToggleKey.Contact];

                c1CommandActionsBackup.Visible = actionsVisibles[(int)ActionsToggleKey.Backup];

                c1CommandActionsLoggerSetup.Visible = actionsVisibles[(int)ActionsToggleKey.LoggerSetup];
                c1CommandActionsCloseLogger.Visible = actionsVisibles[(int)ActionsToggleKey.CloseLogger];
                c1CommandActionsMaximizeRealtime.Visible = actionsVisibles[(int)ActionsToggleKey.MaximizeRealtime];
                c1CommandActionsRealtimeOff.Visible = actionsVisibles[(int)ActionsToggleKey.RealtimeOff];
                c1CommandActionsRealtimeOn.Visible = actionsVisibles[(int)ActionsToggleKey.RealtimeOn];

                c1CommandActionsLoggerHelp.Visible = actionsVisibles[(int)ActionsToggleKey.LoggerHelp];

                c1CommandActionsScheduleOn.Visible = actionsVisibles[(int)ActionsToggleKey.ScheduleOn];
                c1CommandActionsScheduleOff.Visible = actionsVisibles[(int)ActionsToggleKey.ScheduleOff];

                c1CommandActionsRefreshConnection.Visible = actionsVisibles[(int)ActionsToggleKey.RefreshConnection];
                c1CommandActionsSystemSettings.Visible = actionsVisibles[(int)ActionsToggleKey.SystemSettings];

                c1CommandActionsOpen.Visible = actionsVisibles[(int)ActionsToggleKey.Open];
                c1CommandActionsAddGraph.Visible = actionsVisibles[(int)ActionsToggleKey.AddGraph];
                c1CommandActionsSetSchedule.Visible = actionsVisibles[(int)ActionsToggleKey.SetSchedule];
                c1CommandActionsRename.Visible = actionsVisibles[(int)ActionsToggleKey.Rename];
                c1CommandActionsApplySettings.Visible = actionsVisibles[(int)ActionsToggleKey.ApplySettings];
                c1CommandActionsSettings.Visible = actionsVisibles[(int)ActionsToggleKey.Settings];
                c1CommandActionsLoggerClear.Visible = actionsVisibles[(int)ActionsToggleKey.LoggerClear];
                c1CommandActionsLoggerOK.Visible = actionsVisibles[(int)ActionsToggleKey.LoggerOK];
                c1CommandActionsLoggerApply.Visible = actionsVisibles[(int)ActionsToggleKey.LoggerApply];
                c1CommandActionsLoggerCancel.Visible = actionsVisibles[(int)ActionsToggleKey.LoggerCancel];

                c1CommandViewGoToBack.Visible = viewVisibles[(int)ViewToggleKey.GoBack];
                c1CommandViewGoToForward.Visible = viewVisibles[(int)ViewToggleKey.GoForward];
                c1CommandViewGoToHome.Visible = viewVisibles[(int)ViewToggleKey.GoHome];
                c1CommandViewRefresh.Visible = viewVisibles[(int)ViewToggleKey.Refresh];
                c1CommandViewStop.Visible = viewVisibles[(int)ViewToggleKey.Stop];
                c1CommandViewGoToSearch.Visible = viewVisibles[(int)ViewToggleKey.GoSearch];
                c1CommandViewGoToUp.Visible = viewVisibles[(int)ViewToggleKey.GoUp];

				// MultiConnLoggerActs is hidden on every call, whatever the flags say.
				c1CommandToolsMultiConnLoggerActs.Visible = false;
			}
			catch(System.Exception ex)
			{
				string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
				string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				Preferences.PrefsSingleton.PromptErrorMsg( ex, procName, modName );
			}
		}

        /// <summary>
        /// Updates the commands and the middle title for the limb at limbIndex. Nothing happens
        /// unless IsToggleActionsAndView is set and a node is selected.
        /// </summary>
        private void ToggleActionsAndView(int limbIndex)
        {
			try
			{
				if ( IsToggleActionsAndView && treeLeft.SelectedNode != null ) 
				{
                    bool[] actionsVisibles = new bool[Enum.GetValues(typeof(ActionsToggleKey)).Length];
                    bool[] viewVisibles = new bool[Enum.GetValues(typeof(ViewToggleKey)).Length];

					// The limb index is stored on the Actions command and as IndexFocus;
					// RefreshDataList reads IndexFocus to pick the MyData or Desktop listing.
					c1CommandActions.UserData = limbIndex;

                    myTrackerInfo.IndexFocus = (LimbIndexKey)limbIndex;

                    // SetVisibleActionsAndView fills the freshly allocated all-false arrays for
                    // this limb, and the flag overload then applies them.
                    this.SetVisibleActionsAndView(ref actionsVisibles, ref viewVisibles, limbIndex);

                    this.ToggleActionsAndViewByFlag(actionsVisibles, viewVisibles);

					c1ToolBarActions.Left = 0;
				
					// The title mirrors the selected node's text and icon.
					labelTitleMid.Text = treeLeft.SelectedNode.Text;
					labelTitleMid.ImageIndex = treeLeft.SelectedNode.ImageIndex;
				}
			}
			catch(System.Exception ex)
			{
				string procName = System.Reflection.MethodBase.GetCurrentMethod().Name;
				string modName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
				Preferences.PrefsSingleton.PromptErrorMsg( ex, procName, modName );
			}
		}
	}
}
