/*
 * Event handlers for the main form react to scan results and other notifications. They rebuild the
 * Connections and Sites branches of treeLeft, fill the connection and logger display panels, and
 * write timestamped messages to the output boxes and the log. The rest pass calls on to other
 * members. While nodes are replaced, the tree is held between BeginUpdate and EndUpdate and
 * IsToggleActionsAndView stays false. The previously selected node is then found again by
 * case-insensitive text and reselected. Feature-dependent steps are gated by IsExistings flags,
 * and almost every handler reports exceptions through PromptErrorMsg instead of letting them
 * escape.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Management;
using System.Reflection;
using System.Windows.Forms;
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
	public partial class AppMain : Form
	{
		#region AppMain event handlers

		/// <summary>
		/// Rebuilds the Sites branch from sitesNode and gives each site an icon and a page button
		/// from the matching connection's driver. It reads trNodes.Connections, so connection nodes
		/// must already be in place to get driver icons.
		/// </summary>
		private void LoadedSitesHandler(TreeNode sitesNode)
		{
			try
			{
				TreeNode currentNode = treeLeft.SelectedNode;
				bool isFound = false;

				// isFound starts false only when the selection is a child node whose Tag type name
				// starts with SConnection, ignoring case, so only a selected site or logger is
				// searched for again. A null selection, a root node, or any other tag type skips
				// the search.
				if (null != currentNode)
				{
					if ((currentNode.Parent != null) && (currentNode.Tag != null))
					{
						if (!currentNode.Tag.GetType().Name.ToUpper().StartsWith("SConnection".ToUpper()))
						{
							isFound = true;
						}
					}
					else
					{
						isFound = true;
					}
				}
				else
				{
					isFound = true;
				}

				// Stays false until the rebuild and EndUpdate finish below.
				IsToggleActionsAndView = false;

				treeLeft.BeginUpdate();
				// Old site nodes and page buttons are dropped here and re-created once per site in
				// the loop.
				trNodes.Sites.Node.Nodes.Clear();
				panelLeftSites.Controls.Clear();

				SConnection siteConnection = default;
				foreach (TreeNode nodeSite in sitesNode.Nodes)
				{
					bool isDriverExist = false;

					//1- make sure loggers are refreshed after scan from list of sites - by deselecting selectednode
					if ((!isFound) && (currentNode != null) && (nodeSite.Text.ToUpper() == currentNode.Text.ToUpper()))
					{
						isFound = true;
						currentNode = nodeSite;	//to be selected at the end
					}

					//2-
					siteConnection = (SConnection)nodeSite.Tag;
					// Finds the first connection whose driver ConnectionName equals the site's
					// NameFromDriver, ignoring case. The site then takes that driver's SelectList
					// icon and a PageIdle button icon.
					foreach (TreeNode nodeConn in trNodes.Connections.Node.Nodes)
					{
						MainConnection mConnection = (MainConnection)nodeConn.Tag;
						if (mConnection.XDriver.ConnectionName.ToUpper() == siteConnection.NameFromDriver.ToUpper())
						{
							isDriverExist = true;
							nodeSite.ImageIndex = nodeSite.SelectedImageIndex
								= mConnection.XDriver.GetIconIndex(BaseConnectionIconIndexKey.SelectList);


							PageSitesButtonAdder(siteConnection,
								mConnection.XDriver.GetIconIndex(BaseConnectionIconIndexKey.PageIdle));
							break;
						}
					}

					// With no matching connection, the button icon comes from the driver
					// singleton's defaults for the site's DriverType, and the node's own image
					// index is left as it was.
					if (!isDriverExist)
					{
						PageSitesButtonAdder(siteConnection,
							TRDriver.TRDriverSingleton.GetDefaultConnectionsIconIndex(
								BaseConnectionIconIndexKey.PageIdle,
								15,
								siteConnection.DriverType));
					}

					//3- Site may have logger children
					TreeNode siteNode = new TreeNode();
					Communication.CommsSingleton.AddSiteLoggers(ref siteNode, siteConnection.AppInfo);
					nodeSite.Nodes.Clear();
					for (int loggerIndex = 0; loggerIndex < siteNode.Nodes.Count; loggerIndex++)
					{
						nodeSite.Nodes.Add(siteNode.Nodes[loggerIndex]);
					}

					trNodes.Sites.Node.Nodes.Add(nodeSite);

					if (nodeSite.Nodes.Count > 0)
					{
						// Logger names are searched only when no site matched, so a selected
						// logger keeps its selection across the rebuild.
						if (!isFound)
						{
							foreach (TreeNode nodeLogger in nodeSite.Nodes)
							{
								//2-
								if ((!isFound) && (currentNode != null) &&
									(nodeLogger.Text.ToUpper() == currentNode.Text.ToUpper()))
								{
									isFound = true;
									currentNode = nodeLogger;	//to be selected at the end
								}
							}
						}

						nodeSite.Expand();
					}
				}
				trNodes.Sites.Node.Expand();

				treeLeft.EndUpdate();

				IsToggleActionsAndView = true;


				//Display the last selected node in the list
				if (null != currentNode)
				{
					treeLeft.SelectedNode = currentNode;
				}


				// Message priority is 0 when auto-scan is off and 1 when it is on. In
				// OutputMessageHandler, a priority of 0 or less also writes to the brief pane.
				if (!Preferences.PrefsSingleton.AutoScanConnections)
				{
					Preferences.PrefsSingleton.PromptMsg(
						myMessages.SiteSettingsTitle.DefaultValue, myMessages.SiteSettingsTitle.ResourcedValue,
						myMessages.LoadingSitesComplete.DefaultValue, myMessages.LoadingSitesComplete.ResourcedValue,
						0);
				}
				else
				{
					Preferences.PrefsSingleton.PromptMsg(
						myMessages.SiteSettingsTitle.DefaultValue, myMessages.SiteSettingsTitle.ResourcedValue,
						myMessages.LoadingSitesComplete.DefaultValue, myMessages.LoadingSitesComplete.ResourcedValue,
						1);
				}

			}
			catch (Exception err)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}


		/// <summary>
		/// Only emits a fixed diagnostic message through PromptMsg.
		/// </summary>
		private void MultipleActsHandler(TreeNode actionsNode)
		{
			try
			{
				Preferences.PrefsSingleton.PromptMsg("MultipleActsHandler", "Here", OutputKey.Diagnostic);
			}
			catch (Exception err)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}


		/// <summary>
		/// Takes the scanned MainConnection list and places each driver's ConnectionDisplay in
		/// panelConns. It then rebuilds the Connections branch with coloured page buttons, restores
		/// the selection, refreshes the right panel, loads the sites, and reports completion.
		/// </summary>
		private void ScannedConnectionsHandler(TreeNode connectionsNode, ArrayList connsList)
		{
			try
			{
				#region Load Driver Displays into current ones
				for (int connIndex = 0; connIndex < connsList.Count; connIndex++)
				{
					MainConnection mConnection = (MainConnection)connsList[connIndex];

					// Only the first control whose Name equals the connection name, ignoring case,
					// is removed. The same display is added back below, so panelConns holds one
					// display per connection name.
					for (int controlIndex = 0; controlIndex < panelConns.Controls.Count; controlIndex++)
					{
						if ((panelConns.Controls[controlIndex].Name != null) && (panelConns.Controls[controlIndex].Name.Length > 0)
							&& (panelConns.Controls[controlIndex].Name.ToUpper() == mConnection.XDriver.ConnectionName.ToUpper()))
						{
							panelConns.Controls.RemoveAt(controlIndex);
							break;
						}
					}

					// A display is created only once per driver and reused on later scans. Its
					// Name is set to ConnectionName so the removal lookup above finds it next
					// time.
					if (null == mConnection.XDriver.ConnectionDisplay)
					{
						mConnection.XDriver.SetNewConnectionDisplay(true);
						mConnection.XDriver.ConnectionDisplay.Name = mConnection.XDriver.ConnectionName;
						mConnection.XDriver.ConnectionDisplay.AutoScroll = true;
						mConnection.XDriver.ConnectionDisplay.Dock = DockStyle.Fill;
						mConnection.XDriver.ConnectionDisplay.BackColor = panelConns.BackColor;
						mConnection.XDriver.ConnectionDisplay.Height = panelConns.Height;
						mConnection.XDriver.ConnectionDisplay.Width = panelConns.Width;
						mConnection.XDriver.ConnectionDisplay.Visible = panelConns.Visible;

						mConnection.XDriver.ConnectionDisplay.LoggersHolder.Name = mConnection.XDriver.ConnectionName;
						mConnection.XDriver.ConnectionDisplay.LoggersHolder.AutoScroll = true;
						mConnection.XDriver.ConnectionDisplay.LoggersHolder.Dock = DockStyle.Fill;
						mConnection.XDriver.ConnectionDisplay.LoggersHolder.BackColor = panelConns.BackColor;
						mConnection.XDriver.ConnectionDisplay.LoggersHolder.Visible = panelConns.Visible;
						mConnection.XDriver.ConnectionDisplay.SetStatusUCName(mConnection.XDriver.ConnectionName);
					}

					//Load Driver Displays into current ones
					panelConns.Controls.Add(mConnection.XDriver.ConnectionDisplay);
				}
				#endregion


				TreeNode currentNode = treeLeft.SelectedNode;
				bool isFound = false;

				// Update treeview with current connections
				IsToggleActionsAndView = false;

				treeLeft.BeginUpdate();
				trNodes.Connections.Node.Nodes.Clear();
				panelLeftConns.Controls.Clear();
				foreach (TreeNode nodeConn in connectionsNode.Nodes)
				{
					//1- make sure loggers are refreshed after scan from list of sites - by deselecting selectednode
					if ((!isFound) && (currentNode != null) && (nodeConn.Text.ToUpper() == currentNode.Text.ToUpper()))
					{
						isFound = true;
						currentNode = nodeConn;	//to be selected at the end
					}

					trNodes.Connections.Node.Nodes.Add(nodeConn);

					MainConnection mConnection = (MainConnection)nodeConn.Tag;


					//2- Set Icon
					if (nodeConn.ImageIndex == mConnection.XDriver.GetIconIndex(BaseConnectionIconIndexKey.ConnFail))
					{
						//Retries failed
						PageConnectionsButtonAdder(mConnection,
							mConnection.XDriver.GetIconIndex(BaseConnectionIconIndexKey.ButtonRedLight));
					}
					else
					{
						//Normal
						PageConnectionsButtonAdder(mConnection,
							mConnection.XDriver.GetIconIndex(BaseConnectionIconIndexKey.ButtonGreenLight));
					}

					//3- Expand loggers
					if (nodeConn.Nodes.Count > 0)
					{
						if (!isFound)
						{
							foreach (TreeNode nodeLogger in nodeConn.Nodes)
							{
								//2-
								if ((!isFound) && (currentNode != null) &&
									(nodeLogger.Text.ToUpper() == currentNode.Text.ToUpper()))
								{
									isFound = true;
									currentNode = nodeLogger;	//to be selected at the end
								}
							}
						}
						nodeConn.Expand();
					}

				}
				trNodes.Connections.Node.Expand();
				treeLeft.EndUpdate();

				IsToggleActionsAndView = true;


				//Display the last selected node in the list
				if (null != currentNode)
				{
					treeLeft.SelectedNode = currentNode;
				}

				//Finish with left-panel and right-panel - by validating then dispatching
				if (trNodes.Connections.Node.IsSelected && (null != treeLeft.SelectedNode))
				{
					bool isOldNode = true;
					if (currentNode != null)
					{
						if (currentNode.Text != treeLeft.SelectedNode.Text)
						{
							isOldNode = false;
						}
					}

					if (isOldNode)
					{
						DisplayConnections(treeLeft.SelectedNode, LimbKey.Connections, true);
					}
					else
					{
						DisplayConnections(treeLeft.SelectedNode, LimbKey.Connections, false);
					}

				}


				#region Load sites
				// Sites are loaded only after the connection nodes and buttons are rebuilt.
				LoadAllSites();
				#endregion

				// The first completed scan moves FirstScanState to Completed, always shows the
				// message at priority 0, and calls SetCursors(false). Later scans choose priority
				// 0 or 1 by AutoScanConnections, as the sites handler does.
				if (FirstScanKey.NotCompleted == FirstScanState)
				{
					FirstScanState = FirstScanKey.Completed;

					Preferences.PrefsSingleton.PromptMsg(
						myMessages.Connections.DefaultValue, myMessages.Connections.ResourcedValue,
						myMessages.ScanConnectionsComplete.DefaultValue, 
						myMessages.ScanConnectionsComplete.ResourcedValue, 0);

					SetCursors(false);
				}
				else if (!Preferences.PrefsSingleton.AutoScanConnections)
				{
					Preferences.PrefsSingleton.PromptMsg(
						myMessages.Connections.DefaultValue, myMessages.Connections.ResourcedValue,
						myMessages.ScanConnectionsComplete.DefaultValue,
						myMessages.ScanConnectionsComplete.ResourcedValue, 0);
				}
				else
				{
					Preferences.PrefsSingleton.PromptMsg(
						myMessages.Connections.DefaultValue, myMessages.Connections.ResourcedValue,
						myMessages.ScanConnectionsComplete.DefaultValue,
						myMessages.ScanConnectionsComplete.ResourcedValue, 1);
				}
			}
			catch (ObjectDisposedException)
			{
			}
			catch (Exception err)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}


		/// <summary>
		/// Refreshes one connection after its scan. It finds the tree node whose text matches
		/// connNode ignoring case, moves connNode's loggers under it, and rebuilds that
		/// connection's logger displays. If no node matches, only the description refresh and the
		/// message run.
		/// </summary>
		private void ScannedConnHandler(TreeNode connNode, ArrayList loggersList, bool isNewLoggers, bool isDescriptionChanged)
		{
			try
			{

				string message = connNode.Text;
				bool isNotAutoscan = false;
				TreeNode currentNode = null;
				bool isFound = false;
				bool isNoTreeViewNodes = false;

				foreach (TreeNode nodeConn in trNodes.Connections.Node.Nodes)
				{
					if (nodeConn.Text.ToUpper() == connNode.Text.ToUpper())
					{
						treeLeft.BeginUpdate();

						currentNode = treeLeft.SelectedNode;
						IsToggleActionsAndView = false;

						//if there are no loggers, then it causes problems
						if (0 >= nodeConn.Nodes.Count)
						{
							isNoTreeViewNodes = true;
							isFound = true;
						}

						nodeConn.Nodes.Clear();
						// This check runs after Clear, so a selected logger of this connection is
						// no longer a child here. It is found again by text in the loop below.
						if ((currentNode != null) && (nodeConn == currentNode))   //this is a connection node
						{
							isFound = true;
						}
						else if (isNoTreeViewNodes)
						{
							isNoTreeViewNodes = false;
							isFound = false;
						}

						foreach (TreeNode nodeLogger in connNode.Nodes)
						{
							//1- make sure loggers are refreshed after scan from list of sites - by deselecting selectednode
							if ((!isFound) && (currentNode != null) && (nodeLogger.Text.ToUpper() == currentNode.Text.ToUpper()))
							{
								isFound = true;
								currentNode = nodeLogger;	//to be selected at the end
							}

							nodeConn.Nodes.Add(nodeLogger);
						}

						if ((isNoTreeViewNodes) && (nodeConn.Nodes.Count > 0))
						{
							currentNode = nodeConn.Nodes[0];
						}


						// The MainConnection comes from connNode's Tag. It is written back to both
						// nodes below, so both trees share the same object.
						MainConnection mConnection = (MainConnection)connNode.Tag;

						if (mConnection.XDriver.XAutoscanSetting == AutoscanKey.None)
						{
							isNotAutoscan = true;
						}


						nodeConn.ImageIndex = nodeConn.SelectedImageIndex =
							mConnection.XDriver.GetIconIndex(BaseConnectionIconIndexKey.Connected);

						PageConnectionsButtonImager(nodeConn.Text,
							mConnection.XDriver.GetIconIndex(BaseConnectionIconIndexKey.ButtonGreenLight));

						nodeConn.Expand();

						IsToggleActionsAndView = true;
						treeLeft.EndUpdate();



						// Layout is suspended while every logger display is removed and re-added,
						// and resumed after the loop.
						mConnection.XDriver.ConnectionDisplay.LoggersHolder.SuspendLayout();
						mConnection.XDriver.ConnectionDisplay.LoggersHolder.Controls.Clear();


						#region Add Each logger to the Connection Display
						for (int loggerIndex = 0; loggerIndex < loggersList.Count; loggerIndex++)
						{
							MainLogger mLogger = (MainLogger)loggersList[loggerIndex];

							// Each logger display is created once, docked to the top, and reused
							// on later scans.
							if (null == mLogger.XDriver.LoggerDisplay)
							{
								mLogger.XDriver.SetNewLoggerDisplay(true);
								mLogger.XDriver.LoggerDisplay.Name = mLogger.XDriver.LoggerName;
								mLogger.XDriver.LoggerDisplay.AutoScroll = false;
								mLogger.XDriver.LoggerDisplay.Dock = DockStyle.Top;

								mLogger.XDriver.LoggerDisplay.Visible = true;
							}
							mConnection.XDriver.ConnectionDisplay.LoggersHolder.Controls.Add(mLogger.XDriver.LoggerDisplay);


							//Display GUI from here, because this is when loggers scan
							//is done after communication-loop
							bool isLanDrawn = Communication.CommsSingleton.DrawLoggerStatusGUI(mLogger.XDriver, mLogger.XDriver.LoggerDisplay);
							if (isLanDrawn)
							{
								mLogger.XDriver.LoggerDisplay.UpdateDisplayControls(mLogger.XDriver.RealtimeCapabilityStatus, false);
							}


							// With Top docking, the front control docks last. Bringing each
							// display to the front in turn stacks them top to bottom in
							// loggersList order.
							mLogger.XDriver.LoggerDisplay.BringToFront();
						}
						#endregion


						mConnection.XDriver.ConnectionDisplay.LoggersHolder.ResumeLayout();
						// Scrolling is turned on for the holder, while each logger display keeps
						// AutoScroll false.
						mConnection.XDriver.ConnectionDisplay.LoggersHolder.AutoScroll = true;


						#region Reinitialize important driver variables
						// Clears the work thread reference and the updating, realtime,
						// retry-cancel and closing flags, so the connection starts the next
						// operation from a not-updating state.
						mConnection.XWorkThread = null;
						(mConnection).XDriver.XCommsProcessStatus = CommsProcessKey.NotUpdating;
						(mConnection).XDriver.XIsRealtiming = false;
						(mConnection).XDriver.XIsStatusUpdating = false;

						(mConnection).XDriver.XIsCancelledRetries = false;
						(mConnection).XDriver.XIsClosingConnection = false;
						nodeConn.Tag = mConnection;

						connNode.Tag = mConnection;
						#endregion


						if (currentNode != null)
						{
							//Display the last selected node in the list
							treeLeft.SelectedNode = currentNode;
						}

						// The right panel is redrawn only if this connection node is selected,
						// using the same isOldNode rule as the whole-scan handler.
						if (nodeConn.IsSelected && (null != treeLeft.SelectedNode))
						{
							bool isOldNode = true;
							if (currentNode != null)
							{
								if (currentNode.Text != treeLeft.SelectedNode.Text)
								{
									isOldNode = false;
								}
							}

							if (isOldNode)
							{
								DisplayConnections(treeLeft.SelectedNode, LimbKey.Connections, true);
							}
							else
							{
								DisplayConnections(treeLeft.SelectedNode, LimbKey.Connections, false);
							}
						}

						break;
					}
				}

				// Runs after the tree is rebuilt, so renamed loggers get their new descriptions.
				if (isDescriptionChanged)
				{
					//somehow there is a gap between the time when the loggers nodes are added and the new description is added
					LoggerNamesRefresh();
				}


				// The message priority is 0 when the driver's autoscan setting is None, otherwise
				// 1.
				if (isNotAutoscan)
				{
					Preferences.PrefsSingleton.PromptMsg(
						message, message,
						myMessages.ScanConnComplete.DefaultValue, myMessages.ScanConnComplete.ResourcedValue,
						0);
				}
				else
				{
					Preferences.PrefsSingleton.PromptMsg(
						message, message,
						myMessages.ScanConnComplete.DefaultValue, myMessages.ScanConnComplete.ResourcedValue,
						1);
				}
			}
			catch (Exception err)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}


		private void ImportEquationByPathHandler(string filepath, Form parentform)
		{
			try
			{
				//import method removes the extra step
				ACR.PRIVONO.EquationUtility.EquationUtility.EqnUtilitySingleton.ImportEquation(filepath, parentform);
			}
			catch (Exception err)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}


		/// <summary>
		/// Opens the graph as a modeless form that receives the frame by reference. Only a
		/// non-empty file name is passed to RecentFileList.
		/// </summary>
		private void GraphShowHandler(CFileFrame gFrame)
		{
			try
			{
				ACR.PRIVONO.Graph.GraphForm graf = new ACR.PRIVONO.Graph.GraphForm(ref gFrame);
				graf.Show();

				//add to list
				if ((gFrame.FileName != null) && (gFrame.FileName.Length > 0))
				{
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.RecentFileList = gFrame.FileName;
				}
			}
			catch (Exception err)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}


		private void RefreshFoldersHandler()
		{
			try
			{
				// Refreshes the data tree only when the folders feature exists.
				if (IsExistings[(int)IsExistingKey.Folders])
				{
					RefreshDataTreeAll();
				}
			}
			catch (Exception err)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}


		/// <summary>
		/// General output
		/// </summary>
		/// <param name="msg"></param>
		private void OutputMessageHandler(string msgHeader, string msgHeaderResourced, string msg, string msgResourced, int priority)
		{
			try
			{
				//set the flag to write to log
				bool isOld = false;

				string dtStrTemp, msgResStr, dateMsgStrTemp;

				// because some cachine problem apparently with ToString(),
				// making sure each new message is correct
				DateTime dtTemp = DateTime.UtcNow;
				dtTemp = dtTemp.ToLocalTime();
				string dateStrTemp = dtTemp.ToShortDateString();
				dtTemp = DateTime.UtcNow;
				dtTemp = dtTemp.ToLocalTime();
				dtStrTemp = dateStrTemp + " "
					+ dtTemp.ToLongTimeString()
					+ "\t";



				// msgResStr holds the resourced header and text, and dateMsgStrTemp the default
				// ones. isOld is true only when they differ; for example, a header "Connections"
				// with identical texts gives false. Both strings and the flag go to
				// OutputMessageToLog.
				msgResStr = dtStrTemp + msgHeaderResourced + ": " + msgResourced;

				//check to decide output of log
				dateMsgStrTemp = dtStrTemp + msgHeader + ": " + msg;
				if (msgResStr != dateMsgStrTemp)
				{
					isOld = true;
				}

				//clears, like sweeping banding cleaning
				if (richOutput.TextLength >= m_MaxOutputLength)
				{
					richOutput.Clear();
					Application.DoEvents();
				}
				richOutput.SelectionStart = richOutput.TextLength;


				if (priority <= 0)
				{
					//show
					if (richBrief.TextLength >= m_MaxOutputLength)
					{
						richBrief.Clear();
						Application.DoEvents();
					}
					richBrief.SelectionStart = richBrief.TextLength;


					//message
					richBrief.SelectionColor = Color.Black;
					richBrief.AppendText(msgResStr + "\n");
				}


				switch (priority)
				{
					case (int)OutputKey.Diagnostic:
						richOutput.SelectionColor = Color.Navy;
						richOutput.AppendText(msgResStr + "\n");

						//write the just arrived mesage for diagnostic
						msgResStr += Preferences.DiagnosticSuffix;
						dateMsgStrTemp += Preferences.DiagnosticSuffix;
						break;
					case (int)OutputKey.NoMessage:	//the contributored has already sent the message
						break;
					// SelectedText inserts at the SelectionStart that was moved to the end above,
					// so it appends just like AppendText.
					case (int)OutputKey.Error:
						richOutput.SelectionColor = Color.MediumVioletRed;
						richOutput.SelectedText = msgResStr + "\n";

						//write the just arrived mesage for diagnostic
						msgResStr += Preferences.ErrorSuffix;
						dateMsgStrTemp += Preferences.ErrorSuffix;
						break;
					case (int)OutputKey.Success:
						richOutput.SelectionColor = Color.Green;		
						richOutput.AppendText(msgResStr + "\n");
						break;

					//drop through - display for the other cases
					default:		
						richOutput.SelectionColor = Color.Black;
						richOutput.AppendText(msgResStr + "\n");
						break;
				}


				//write to log
				if ((IsExistings[(int)IsExistingKey.Folders]
					&& (priority != (int)OutputKey.Success)))
				{
					OutputMessageToLog(msgResStr, dateMsgStrTemp, isOld);
				}

				// Every exception from this handler is swallowed, so output failures are never
				// reported from here.
				System.Windows.Forms.Application.DoEvents();
			}
			catch (ObjectDisposedException)
			{
			}
			catch (Exception)
			{
			}
		}


		private void SetSettingsHandler(ref TreeNode settingsNode, bool isConn)
		{
			try
			{
				// isConn picks the connection settings path; otherwise the site settings path
				// runs.
				if (isConn)
				{
					SetConnSettings(ref settingsNode);
				}
				else
				{
					SetSiteSettings(ref settingsNode);
				}
			}
			catch (Exception err)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}


		private void CloseRTDOrphansHandler(string connID, string loggerID)
		{
			try
			{
				// Closes realtime displays only when the realtime graphing feature exists.
				if (IsExistings[(int)IsExistingKey.RealtimeGraphing])
				{
					CloseRTD(connID, loggerID);
				}
			}
			catch (Exception err)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}


		private void RefreshLoggerRealtimeHandler(BaseLogger bLogger)
		{
			try
			{
				bLogger.RefreshRealtime();
			}
			catch (Exception err)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}


		private void RealtimeFailedHandler(TreeNode loggerNode)
		{
			try
			{
				RealtimeFailedCheck(loggerNode);
			}
			catch (Exception err)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}


		private void FileChangedHandler(object sender, FileSystemEventArgs e)
		{
			try
			{
				OnFileChanged(sender, e);
			}
			catch (Exception err)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}


		/// <summary>
		/// Selects the first logger node, under any connection, whose LoggerName matches the
		/// clicked one ignoring case. The nested breaks stop at that first match.
		/// </summary>
		private void LoggerGUIClickHandler(LoggerMouseClickArgs lgargs)
		{
			try
			{
				bool projTreeClicked = false;
				MainLogger mLogger;
				foreach (TreeNode nodeConn in trNodes.Connections.Node.Nodes)
				{
					foreach (TreeNode nodeLogger in nodeConn.Nodes)
					{
						mLogger = (MainLogger)nodeLogger.Tag;
						if (mLogger.XDriver.LoggerName.ToUpper() == lgargs.LoggerName.ToUpper())
						{
							treeLeft.SelectedNode = nodeLogger;
							projTreeClicked = true;
							break;
						}
					}
					if (projTreeClicked)
					{
						break;
					}
				}


				//Set Tracker
				if (MouseButtons.Right == lgargs.Mouse)
				{
					myTrackerInfo.ControlFocus = TrackerKey.LoggerStatusGUI;
					myTrackerInfo.MouseButton = lgargs.Mouse;

					LoggerGUIChannelIndex = Convert.ToInt32(lgargs.Item);
				}
			}
			catch (Exception err)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}


		/// <summary>
		/// Used to kill realtime per logger per connection
		/// </summary>
		/// <param name="loggerNode"></param>
		/// <param name="connNode"></param>
		private void CloseLoggerHandler(TreeNode loggerNode, TreeNode connNode)
		{
			try
			{
				//First: logger
				MainConnection mConnection = (MainConnection)connNode.Tag;
				MainLogger mLogger = (MainLogger)loggerNode.Tag;

				// Order is: close the realtime display if that feature exists, close the driver,
				// dispose the logger display, then remove the node. If any step throws, the later
				// steps are skipped and the node stays in the tree.
				if (IsExistings[(int)IsExistingKey.RealtimeGraphing])
				{
					CloseRTD(mConnection.XDriver.ConnectionName, mLogger.XDriver.LoggerName);
				}

				Communication.CommsSingleton.CloseLoggerDriver(ref mLogger);

				mLogger.XDriver.LoggerDisplay.Dispose();

				//This removes the node - that is the important part of this method
				loggerNode.Remove();
			}
			catch (Exception err)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(err, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}	

		#endregion
	}
}
