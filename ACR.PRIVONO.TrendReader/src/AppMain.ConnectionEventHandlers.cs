/*
 * Routes connection and logger events raised elsewhere to actions on the main form's connection
 * tree. Each connection handler walks the direct children of the connections root node and casts
 * each child's Tag to MainConnection. It compares that connection's driver name with the event's
 * name, ignoring case, then passes the first matching TreeNode by ref to a form method (scan,
 * close, edit, add site, refresh, apply system settings or select) and stops. Every handler
 * catches its own exceptions and reports them through the preferences singleton, so no failure
 * propagates back to the code that raised the event. The iconify handler works on the sender
 * directly, and Dispose releases the designer components before the base form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Command;
using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.Calibration;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.LegacyFiles;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.XConnections;
using ACR.PRIVONO.XLoggers;

namespace ACR.PRIVONO.TrendReader
{
	/// <summary>
	/// Summary description for AppMain.
	/// </summary>
	public partial class AppMain : System.Windows.Forms.Form
	{
        #region On Logger Handlers

		/// <summary>
		/// Wraps LoggerGetChannelStatus so that a failure is reported here instead of being thrown
		/// back to the logger that raised the event.
		/// </summary>
		private void OnLoggerGetChannelStatusHandler(LoggerEventArgs e)
		{
			try
			{
				LoggerGetChannelStatus(e);
			}
			catch(Exception ex)
			{
                // The reflected method and type names tag the report with this handler's name;
                // output goes to a message box, the log file and the event viewer.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxAndLogFileAndEventViewer, true, false);
			}
		}

        #endregion
		
		#region On Connection Handlers
		
		/// <summary>
		/// Scans the matching connection's port for loggers; if no child node's name matches, the
		/// loop ends and nothing happens.
		/// </summary>
		private void OnConnectionScanHandler(ConnectionEventArgs e)
		{
			try
			{
				// Get connection node
				for (int n = 0;n < this.trNodes.Connections.Node.Nodes.Count; ++n)
				{
					// A child whose Tag is not a MainConnection makes this cast throw, which ends
					// the search and is reported by the catch below.
					MainConnection igoodConnection = (MainConnection)this.trNodes.Connections.Node.Nodes[n].Tag;
					// Both sides are upper-cased so the match ignores case, e.g. an event name
					// "com1" matches a driver named "COM1"; a null name on either side throws and
					// is reported.
					if(igoodConnection.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
					{
						TreeNode connectionNode = (TreeNode)this.trNodes.Connections.Node.Nodes[n];
						
						// Scan port for loggers
						ScanPortForLoggers(ref connectionNode, true, 0);
						// Only the first matching node is acted on, even if two connections share
						// a name.
						break;
					}
				}
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxAndLogFileAndEventViewer, true, false);
			}
		}
		
		/// <summary>
		/// Closes the connection whose tree node matches the event's name, using the same lookup as
		/// the scan handler.
		/// </summary>
		private void OnConnectionCloseHandler(ConnectionEventArgs e)
		{
			try
			{
				// Get connection node
				for (int n = 0;n < this.trNodes.Connections.Node.Nodes.Count; ++n)
				{
					MainConnection igoodConnection = (MainConnection)this.trNodes.Connections.Node.Nodes[n].Tag;
					if(igoodConnection.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
					{
						TreeNode connectionNode = (TreeNode)this.trNodes.Connections.Node.Nodes[n];
						
						CloseConnection(ref connectionNode);
						break;
					}
				}
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxAndLogFileAndEventViewer, true, false);
			}
		}

		/// <summary>
		/// Opens the settings editor for the connection whose node matches the event's name.
		/// </summary>
		private void OnConnectionEditSettingsHandler(ConnectionEventArgs e)
		{
			try
			{
				// Get connection node
				for (int n = 0;n < this.trNodes.Connections.Node.Nodes.Count; ++n)
				{
					MainConnection igoodConnection = (MainConnection)this.trNodes.Connections.Node.Nodes[n].Tag;
					if(igoodConnection.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
					{
						TreeNode connectionNode = (TreeNode)this.trNodes.Connections.Node.Nodes[n];

						// Edit connection settings
						EditConnSettings(ref connectionNode);
						break;
					}
				}
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxAndLogFileAndEventViewer, true, false);
			}
		}
		
		/// <summary>
		/// Adds a site under the matching connection, may scan it, then reloads all sites; nothing
		/// after AddSite runs if AddSite returns false.
		/// </summary>
		private void OnConnectionAddNewSettingsHandler(ConnectionEventArgs e)
		{
			try
			{
                MainConnection igoodConnection;
                TreeNode connectionNode;
                // Starts empty and is filled through ref by AddSite; it stays empty when no new
                // site name comes back.
                string NewSiteName = "";
                
                // Get connection node
				for (int n = 0;n < this.trNodes.Connections.Node.Nodes.Count; ++n)
				{
					igoodConnection = (MainConnection)this.trNodes.Connections.Node.Nodes[n].Tag;
					if (igoodConnection.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
					{
						connectionNode = (TreeNode)this.trNodes.Connections.Node.Nodes[n];

						// Add new site node
						if (Communication.CommsSingleton.AddSite(connectionNode, ref NewSiteName)==false)
                        {
                            // Leaves the loop at once, so LoadAllSites is skipped when adding the
                            // site fails or is declined.
                            break;
                        }
						if((NewSiteName != null) && (NewSiteName.Length > 0))
                        {
							// The whole connections root is passed by ref to the site scan,
							// together with the new site's name.
							TreeNode systemNode = this.trNodes.Connections.Node;

                            // Scan site for logger
                            if ((Communication.CommsSingleton.ConnectionsThread == null) || !Communication.CommsSingleton.ConnectionsThread.IsAlive)
                            {
                                // Reached only when no connections thread exists or the existing
                                // one has finished, so a new scan never starts while that thread
                                // is alive; in that case the site is still loaded below but not
                                // scanned here.
                                Preferences.PrefsSingleton.PromptMsg(myMessages.Connections.DefaultValue, myMessages.Connections.ResourcedValue, myMessages.ScanConnections.DefaultValue, myMessages.ScanConnections.ResourcedValue, (int)PromptPriority.Low);
                                Communication.CommsSingleton.ScanSystemSite(ref systemNode, NewSiteName, true);
                            }
                        }
						// Runs whenever AddSite succeeded, whether or not it returned a site name.
						LoadAllSites();
						break;
					}
				}
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxAndLogFileAndEventViewer, true, false);
			}
		}

        /// <summary>
        /// Refreshes the connection whose node matches the event's name.
        /// </summary>
        private void OnConnectionRefreshHandler(ConnectionEventArgs e)
        {
            try
            {
                // Get connection node
                for (int n = 0; n < this.trNodes.Connections.Node.Nodes.Count; ++n)
                {
                    MainConnection igoodConnection = (MainConnection)this.trNodes.Connections.Node.Nodes[n].Tag;
                    if (igoodConnection.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
                    {
                        TreeNode connectionNode = (TreeNode)this.trNodes.Connections.Node.Nodes[n];

                        this.ConnectionRefresh(ref connectionNode);
                        break;

                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxAndLogFileAndEventViewer, true, false);
            }
        }
		
		/// <summary>
		/// Applies the current system settings to the sites under the matching connection.
		/// </summary>
		private void OnConnectionApplySystemSettingsHandler(ConnectionEventArgs e)
		{
			try
			{
				// Get connection node
				for (int n = 0;n < this.trNodes.Connections.Node.Nodes.Count; ++n)
				{
					MainConnection igoodConnection = (MainConnection)this.trNodes.Connections.Node.Nodes[n].Tag;
					if(igoodConnection.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
					{
						TreeNode connectionNode = (TreeNode)this.trNodes.Connections.Node.Nodes[n];
						
						// Do system switch for site setup to align to current System Settings
						SiteSystemSwitch(ref connectionNode);
						break;
					}
				}
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxAndLogFileAndEventViewer, true, false);
			}
		}

		private void OnConnectionClickHandler(ConnectionEventArgs e)
		{
			try
			{
				// Get connection node
				for (int n = 0;n < this.trNodes.Connections.Node.Nodes.Count; ++n)
				{
					MainConnection igoodConnection = (MainConnection)this.trNodes.Connections.Node.Nodes[n].Tag;
					if(igoodConnection.XDriver.ConnectionName.ToUpper() == e.ConnectionName.ToUpper())
					{
						TreeNode connectionNode = (TreeNode)this.trNodes.Connections.Node.Nodes[n];

						// Select the node to kick off the paint of the property grid
						this.treeLeft.SelectedNode = connectionNode;
						break;
					}
				}
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxAndLogFileAndEventViewer, true, false);
			}
		}
		
		/// <summary>
		/// Does not search by name; the sender itself must be a BaseConnection, or the cast throws
		/// and is reported below. Icon indices are set before image indices.
		/// </summary>
		private void OnConnectionIconifyHandler(object sender, ConnectionEventArgs e)
		{
			try
			{
				((BaseConnection)sender).SetIconIndices();
				((BaseConnection)sender).SetImageIndices();
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxAndLogFileAndEventViewer, true, false);
			}
		}
		
		#endregion
		
		#region Dispose
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only for an explicit Dispose call; the designer components are
			// released only on that path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base form's cleanup runs on both paths, whether or not disposing is true.
			base.Dispose( disposing );
		}
		
		#endregion
	}
}
