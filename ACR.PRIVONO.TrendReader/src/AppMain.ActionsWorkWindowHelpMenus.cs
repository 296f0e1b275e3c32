/*
 * Handles clicks on the Actions, List Actions, Work, Window and Help menus of the main form. Each
 * handler reads the current selection from treeLeft, treeRight or the tracked work list and passes
 * it to a worker method of AppMain. Every handler calls Application.DoEvents inside a try block,
 * and its catch sends the exception, the method name and the declaring type name to
 * Preferences.PrefsSingleton.PromptErrorMsg. The connection commands share one pattern: they
 * resolve a connection name from the selected node's Tag, put it in a ConnectionEventArgs with a
 * fixed event ID, and call the matching OnConnection handler. The Work commands walk
 * myTrackerInfo.WorkList and act on each item according to its IndexKey.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using System.Security;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.Sites;

namespace ACR.PRIVONO.TrendReader
{
#region Overview
	
	public partial class AppMain : Form
	{
		
		/// <summary>
		/// Closes the logger selected in the left tree by marking its driver's realtime status and
		/// then handing the node and its parent to CloseLogger.
		/// </summary>
		private void c1CommandActionsCloseLogger_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				// Processes queued window messages before the selection is read, as every handler
				// in this file does first.
				Application.DoEvents();
				// Only a node with a Tag that sits at least two levels below a root is handled. A
				// root node or a direct child of a root is ignored. The Tag is cast to MainLogger,
				// so any other Tag type throws InvalidCastException, which the catch below
				// reports.
				if(treeLeft.SelectedNode != null && treeLeft.SelectedNode.Tag != null && treeLeft.SelectedNode.Parent != null && treeLeft.SelectedNode.Parent.Parent != null)
				{
					MainLogger ML = (MainLogger)treeLeft.SelectedNode.Tag;
					// The status is set to RTCLOSE before CloseLogger runs, so the driver already
					// carries the close status when CloseLogger handles the node.
					ML.XDriver.RealtimeCapabilityStatus = BaseLoggerRealtimeKey.RTCLOSE;
					// Writes the logger back into the node's Tag before the node is passed on.
					treeLeft.SelectedNode.Tag = ML;
					CloseLogger(treeLeft.SelectedNode, treeLeft.SelectedNode.Parent);
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsLoggerSetup_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				TreeNode SelectedNode = treeLeft.SelectedNode;
				// The node is passed by ref through a local copy. If LoggerSetup assigns a
				// different node, only this local changes; treeLeft.SelectedNode is not reassigned
				// here. The same holds for the other ref calls in this file.
				LoggerSetup(ref SelectedNode);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsBackup_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				TreeNode SelectedNode = treeLeft.SelectedNode;
				LoggerBackup(ref SelectedNode);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsContact_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				// LoggerContact needs a selected node that has a parent. The parent goes by ref
				// and the selected node by value, so a root node is ignored.
				if(treeLeft.SelectedNode != null && treeLeft.SelectedNode.Parent != null)
				{
					TreeNode SelectedNodeParent = treeLeft.SelectedNode.Parent;
					LoggerContact(ref SelectedNodeParent, treeLeft.SelectedNode);
				}
			}	
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsLoggerClear_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				TreeNode SelectedNode = treeLeft.SelectedNode;
				LoggerClear(ref SelectedNode);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		/// <summary>
		/// The wizard, OK, Apply and Cancel handlers that follow pass nothing from the tree. Each
		/// one only forwards to its LoggerSetup method.
		/// </summary>
		private void c1CommandActionsLoggerVChannelWizard_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				LoggerSetupVChannelWizard();
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsLoggerOK_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				LoggerSetupOK();
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsLoggerApply_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				LoggerSetupApply();
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsLoggerCancel_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				LoggerSetupCancel();
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsLoggerHelp_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				TreeNode CurrentNode = treeLeft.SelectedNode;
				// The selection is passed even when it is null; what happens then is decided by
				// ShowLoggerHelp.
				Communication.CommsSingleton.ShowLoggerHelp(CurrentNode);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsScanConnections_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				// Runs ScanForConnections with the fixed arguments true and 0 and does not read
				// the tree selection.
				ScanForConnections(true, 0);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsScanPort_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				// Only the selected node is checked for null, not its Tag. A node without a Tag
				// throws at GetType, and the catch reports it.
				if(treeLeft.SelectedNode != null)
				{
					string CName = "";
					// The exact type comparison means a Tag whose type derives from MainConnection
					// or MainLogger matches neither branch. CName then stays empty and nothing is
					// raised. A logger node yields the name of the connection its driver belongs
					// to.
					if(treeLeft.SelectedNode.Tag.GetType() == typeof(MainConnection))
						CName = ((MainConnection)treeLeft.SelectedNode.Tag).XDriver.ConnectionName;
					else if(treeLeft.SelectedNode.Tag.GetType() == typeof(MainLogger))
						CName = ((MainLogger)treeLeft.SelectedNode.Tag).XDriver.BConnection.ConnectionName;
					// An empty or null name ends the command without calling the handler.
					if(CName != null && CName.Length > 0)
					{
						TRDrivers.ConnectionEventArgs CArgs = new TRDrivers.ConnectionEventArgs();
						// Event ID 1 is set together with the name. The add, refresh and
						// system-settings handlers below use 4, 5 and 6, and close uses 2.
						CArgs.ConnectionEventID = 1;
						CArgs.ConnectionName = CName;
						OnConnectionScanHandler(CArgs);
					}
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsCloseConnection_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				if(treeLeft.SelectedNode != null)
				{
					string CName = "";
					if(treeLeft.SelectedNode.Tag.GetType() == typeof(MainConnection))
						CName = ((MainConnection)treeLeft.SelectedNode.Tag).XDriver.ConnectionName;
					else if(treeLeft.SelectedNode.Tag.GetType() == typeof(MainLogger))
						CName = ((MainLogger)treeLeft.SelectedNode.Tag).XDriver.BConnection.ConnectionName;
					if(CName != null && CName.Length > 0)
					{
						TRDrivers.ConnectionEventArgs CArgs = new TRDrivers.ConnectionEventArgs();
						// Event ID 2 is set for the close request; the name is resolved exactly as
						// in the port scan above.
						CArgs.ConnectionEventID = 2;
						CArgs.ConnectionName = CName;
						OnConnectionCloseHandler(CArgs);
					}
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsApplySettings_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				if(treeLeft.SelectedNode != null)
				{
					TreeNode loggernode = treeLeft.SelectedNode;
					// Applying settings hands the selected node, whatever its level, to
					// SiteSwitch.
					SiteSwitch(loggernode);
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsScanSite_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				TreeNode siteNode = treeLeft.SelectedNode;
				// The selection is passed even when it is null, with the fixed arguments true and
				// 0.
				ScanSiteForLoggers(siteNode, true, 0);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsReloadSites_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				// Reloads every site through LoadAllSites without looking at the selection.
				LoadAllSites();
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsRename_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				if(treeLeft.SelectedNode != null)
				{
					TreeNode NodeRecord = treeLeft.SelectedNode;
					// UserData on the Actions menu is unboxed as int and used as the rename index.
					// If UserData is null or not a boxed int, the cast throws and the catch
					// reports it.
					int Index = (int)c1CommandActions.UserData;
					IndexedRename(ref NodeRecord, Index);
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsAddSite_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				if(treeLeft.SelectedNode != null)
				{
					string CName = "";
					if(treeLeft.SelectedNode.Tag.GetType() == typeof(MainConnection))
						CName = ((MainConnection)treeLeft.SelectedNode.Tag).XDriver.ConnectionName;
					else if(treeLeft.SelectedNode.Tag.GetType() == typeof(MainLogger))
						CName = ((MainLogger)treeLeft.SelectedNode.Tag).XDriver.BConnection.ConnectionName;
					if(CName != null && CName.Length > 0)
					{
						TRDrivers.ConnectionEventArgs CArgs = new TRDrivers.ConnectionEventArgs();
						// Event ID 4 goes to OnConnectionAddNewSettingsHandler with the resolved
						// connection name.
						CArgs.ConnectionEventID = 4;
						CArgs.ConnectionName = CName;
						OnConnectionAddNewSettingsHandler(CArgs);
					}
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsSiteDelete_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				TreeNode SelectedNode = treeLeft.SelectedNode;
				// The selected node is handed to RemoveSite through a local copy, even when
				// nothing is selected.
				RemoveSite(ref SelectedNode);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsRefreshConnection_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				if(treeLeft.SelectedNode != null)
				{
					string CName = "";
					if(treeLeft.SelectedNode.Tag.GetType() == typeof(MainConnection))
						CName = ((MainConnection)treeLeft.SelectedNode.Tag).XDriver.ConnectionName;
					else if(treeLeft.SelectedNode.Tag.GetType() == typeof(MainLogger))
						CName = ((MainLogger)treeLeft.SelectedNode.Tag).XDriver.BConnection.ConnectionName;
					if(CName != null && CName.Length > 0)
					{
						TRDrivers.ConnectionEventArgs CArgs = new TRDrivers.ConnectionEventArgs();
						// Event ID 5 goes to OnConnectionRefreshHandler with the resolved
						// connection name.
						CArgs.ConnectionEventID = 5;
						CArgs.ConnectionName = CName;
						OnConnectionRefreshHandler(CArgs);
					}
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandActionsSystemSettings_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				if(treeLeft.SelectedNode != null)
				{
					string CName = "";
					if(treeLeft.SelectedNode.Tag.GetType() == typeof(MainConnection))
						CName = ((MainConnection)treeLeft.SelectedNode.Tag).XDriver.ConnectionName;
					else if(treeLeft.SelectedNode.Tag.GetType() == typeof(MainLogger))
						CName = ((MainLogger)treeLeft.SelectedNode.Tag).XDriver.BConnection.ConnectionName;
					if(CName != null && CName.Length > 0)
					{
						TRDrivers.ConnectionEventArgs CArgs = new TRDrivers.ConnectionEventArgs();
						// Event ID 6 goes to OnConnectionApplySystemSettingsHandler with the
						// resolved connection name.
						CArgs.ConnectionEventID = 6;
						CArgs.ConnectionName = CName;
						OnConnectionApplySystemSettingsHandler(CArgs);
					}
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandListActionsClearFile_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				// Removes the topmost node among the selection, its parent and its grandparent. A
				// root selection removes itself, a child of a root removes that root, and anything
				// deeper removes its grandparent. For example, a node four levels deep removes the
				// node two levels above it, not the root.
				if(treeRight.SelectedNode != null)
				{
					if(treeRight.SelectedNode.Parent != null)
					{
						if(treeRight.SelectedNode.Parent.Parent != null)
						{
							treeRight.SelectedNode.Parent.Parent.Remove();
						}
						else
						{
							treeRight.SelectedNode.Parent.Remove();
						}
					}
					else
					{
						treeRight.SelectedNode.Remove();
					}
					// The list actions are refreshed after any removal so the menu matches the
					// reduced right tree.
					SetListActions();
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}
 
		private void c1CommandListActionsClearList_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				// Empties the whole right tree regardless of selection, then refreshes the list
				// actions.
				treeRight.Nodes.Clear();
				SetListActions();
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandListActionsGraphList_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				// Graphing is gated on the flag at index 6 of IsExistings. When the flag is false,
				// the click does nothing.
				if(IsExistings[6])
				{
					GraphLoad(true);
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandWork_Popup(Object sender, EventArgs e)
		{
			try
			{
				Application.DoEvents();
				if(treeLeft.SelectedNode != null)
				{
					TreeNode _node = treeLeft.SelectedNode;
					// The Work menu is prepared from the left-tree selection just before it opens.
					// When nothing is selected, the menu keeps its earlier state.
					ListDataPopupPrep(ref _node);
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandWorkOpen_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				bool CheckValues = false;
				// Walks every tracked work item once. The items are graphed one at a time, or
				// merely flagged so that one combined graph load can follow the loop.
				for(int i = 0; i < myTrackerInfo.WorkList.Count; i++)
				{
					WorkListInfo _item = ((WorkListInfo)myTrackerInfo.WorkList[i]);
					switch(_item.IndexKey)
					{
						// With the IsExistings[6] flag set, these items only set CheckValues.
						// Otherwise they are skipped and, unlike the default case, stay selected.
						case LimbIndexKey.DesktopFileDLForTRW:
						case LimbIndexKey.DataFileDLForTRW:
							if(IsExistings[6])
							{
								CheckValues = true;
								break;
							}
							break;
						// These items are graphed one by one. The node is passed by ref, so
						// GraphSelectedNode may replace the node held in the item.
						case LimbIndexKey.DataFileGPW:
						case LimbIndexKey.DesktopFileGPW:
							if(IsExistings[6])
							{
								GraphSelectedNode(ref _item.WorkNode);
								break;
							}
							break;
						// Any other kind of item is deselected in the work view, so only openable
						// items stay selected.
						default:
							_item.WorkItem.Selected = false;
							break;
					}
				}
				// GraphLoad runs at most once per click, no matter how many flagged items were
				// found. For example, three flagged items still give a single GraphLoad(false)
				// call.
				if(CheckValues)
				{
					GraphLoad(false);
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandWorkAddGraph_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				// Copies the work view's items into the right tree through TreeRightFromListView.
				TreeRightFromListView();
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandWorkImport_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				// Imports each equation item when the IsExistings[6] flag is set, and deselects
				// every item of any other kind.
				for(int i = 0; i < myTrackerInfo.WorkList.Count; i++)
				{
					WorkListInfo _item = ((WorkListInfo)myTrackerInfo.WorkList[i]);
					switch(_item.IndexKey)
					{
						case LimbIndexKey.DataFileEQU:
						case LimbIndexKey.DesktopFileEQU:
							if(IsExistings[6])
							{
								// Equation items are left selected even when the flag is false and
								// nothing is imported.
								ImportEquationFile(ref _item.WorkNode);
							}
							break;
						default:
							_item.WorkItem.Selected = false;
							break;
					}
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandWindowCascade_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandWindowTile_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandWindowRecentWindow_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandHelpHelp_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				// Opens the help file named by the HelpProvider's HelpNamespace, with this form as
				// parent.
				Help.ShowHelp(this, helpPro.HelpNamespace);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandHelpEnterNumber_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				// The registration number is entered through CheckRegistration.
				CheckRegistration();
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}

		private void c1CommandHelpSearch_Click(Object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				// HelpNavigator.Find with an empty keyword opens the help file's search page
				// without a preset term.
				Help.ShowHelp(this, helpPro.HelpNamespace, HelpNavigator.Find, "");
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.DEBUG, true, false);
			}
		}
	
	}
#endregion
}
