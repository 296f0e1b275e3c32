/*
 * Recognises USB device-arrival IDs and rebuilds the tree of connection nodes on background
 * threads. GetIsUSBEvent checks an ID for the quoted USB marker. A matching ID is recorded with a
 * UTC time by SetAsAcrUSBEvent, and a bus-style ID arriving 2 to 7 seconds later is linked back to
 * it through SetAltUSBID. Each public scan method stores the tree root in ConnectionsNode, gives a
 * threader its arguments and a private worker as a delegate, and starts a background thread. Each
 * worker clones ConnectionsNode and compares the clone's children with the ports reported by the
 * TRDriver singleton's default drivers, matching on ConnectionName without regard to case. It then
 * removes, keeps or adds nodes, prompts the removed, current and new names, and passes the changed
 * clone and the newly created connections to ScanConnectionsEnd in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ACR.PRIVONO.TRDrivers;
using DriverIconIndex = ACR.PRIVONO.TRDrivers.BaseConnectionIconIndexKey;
using TRPreferences = ACR.PRIVONO.TRPublic.Preferences;
using TRPublic = ACR.PRIVONO.TRPublic;
using TRSites = ACR.PRIVONO.Sites;

namespace ACR.PRIVONO.Communications
{
	public partial class Communication
	{
        //Interfaces
        public bool GetIsUSBEvent(string argID, ref string argIDAlt)
        {
            //Declarations
            bool xResult = false;
            string xTest;
            string xScan;
            TimeSpan xTimeSpan;

            // The result is true only when argID contains the marker after its first character. A
            // non-matching ID can still fill argIDAlt, so callers must read argIDAlt even when
            // false is returned. On an exception the error is logged and the value reached so far
            // is returned.
            try
            {
                // The literal is a double quote, then USB, then one backslash, so it matches only
                // where the token is quoted inside the ID text. Because argID is upper-cased
                // first, lower-case input also matches.
                xScan = "\"USB\\";
                xTest = argID.ToUpper();
                // An ID no longer than the marker returns false and leaves the recorded insert
                // state untouched.
                if (xTest.Length > xScan.Length)
                {
                    // IndexOf > 0 treats a marker at position 0 as absent, so at least one
                    // character must come before it.
                    if (xTest.IndexOf(xScan) > 0)
                    {
                        xResult = true;
                        // The upper-cased text is passed on, which is why the patterns in
                        // SetAsAcrUSBEvent are written in upper case.
                        this.SetAsAcrUSBEvent(xTest);
                    }
                    else
                    {
                        // This is the age of the last insert recorded by SetAsAcrUSBEvent. UTC is
                        // used so that local clock shifts do not move the window.
                        xTimeSpan = DateTime.UtcNow.Subtract(this.myUSBInsertDT);
                        // Only an ID arriving at least 2 and under 7 seconds after the insert is
                        // linked. For example, an ID at 1.5 s or at 7.0 s leaves argIDAlt
                        // unchanged.
                        if (xTimeSpan.TotalSeconds < 7 && xTimeSpan.TotalSeconds >= 2)
                        {
                            SetAltUSBID(xTest, ref argIDAlt);
                        }
                    }
                }

                return xResult;
            }
            catch (Exception ex)
            {
                PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Log);
                return xResult;
            }
        }

		//Other
		private void SetAsAcrUSBEvent(string argID)
		{
			// Records the ID and the current UTC time only when argID contains one of two fixed
			// patterns. Any other USB ID keeps the earlier record, so GetIsUSBEvent's window keeps
			// counting from the last matching insert.
			try
			{
				// In these literals each pattern holds two backslashes, so they match ID text in
				// which the backslash appears doubled. The patterns are upper case to suit the
				// upper-cased argument.
				string[] xUSBArray = new string[] { "USB\\\\VID_0403&PID_E540", "USB\\\\VID_0403&PID_E541" };
				for (int i = 0; i < xUSBArray.Length; i++)
				{
					// As in GetIsUSBEvent, a pattern found at index 0 does not count.
					if (argID.IndexOf(xUSBArray[i]) > 0)
					{
						myUSBInsertID = argID;
						myUSBInsertDT = DateTime.UtcNow;
						// The loop stops at the first match, so the ID and time are set once per
						// call.
						break;
					}
				}
			}
			catch (Exception ex)
			{
				PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Log);
			}
		}

		/// <summary>
		/// Copies the ID recorded by SetAsAcrUSBEvent into argIDAlt when argID contains one of two
		/// bus-style patterns; otherwise argIDAlt keeps the caller's value. The stored ID is not
		/// checked here, so the pairing depends on the time window applied by GetIsUSBEvent.
		/// </summary>
		private void SetAltUSBID(string argID, ref string argIDAlt)
		{
			try
			{
				// These patterns use '+' as the separator and a doubled backslash after the
				// prefix, and they are upper case to match the upper-cased argument.
				string[] xUSBArray = new string[] { "FTDIBUS\\\\VID_0403+PID_E540+", "FTDIBUS\\\\VID_0403+PID_E541+" };
				for (int i = 0; i < xUSBArray.Length; i++)
				{
					if (argID.IndexOf(xUSBArray[i]) > 0)
					{
						// This second notification is reported under the earlier USB insert's ID
						// rather than its own text.
						argIDAlt = myUSBInsertID;
						break;
					}
				}
			}
			catch (Exception ex)
			{
				PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Log);
			}
		}

		/// <summary>
		/// Starts a background rescan for one USB arrival or removal identified by id and returns
		/// at once. The resulting tree changes reach ScanConnectionsEnd later, from
		/// ScanUSBConnectionNode.
		/// </summary>
		public void ScanUSBConnection(ref TreeNode connectionsNode, string id, bool isInsert)
		{
			try
			{
				// The worker reads this field rather than its own parameter, so it must be set
				// before the thread starts.
				ConnectionsNode = connectionsNode;

				ScanUSBConnectionThreader xThreader = new ScanUSBConnectionThreader();
				xThreader.ConnectionsNode = connectionsNode;
				xThreader.ID = id;
				xThreader.IsInsert = isInsert;

				// ThreadStart takes no arguments, so the threader carries id, isInsert, the node
				// and this delegate into the new thread.
				xThreader.StartDelegate = new StartScanUSBConnectionDelegate(ScanUSBConnectionNode);
				// ConnectionsThread is shared with ScanConnection and ScanConnections, and it
				// refers only to the most recently started scan thread.
				ConnectionsThread = new Thread(new ThreadStart(xThreader.StartScanning));

				// A background thread does not keep the process running when the application
				// exits.
				ConnectionsThread.IsBackground = true;
				ConnectionsThread.Start();
			}
			catch (Exception ex)
			{
				PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Log);
			}
		}

		/// <summary>
		/// Builds a fresh set of nodes for the drivers concerned and merges them into a clone of
		/// ConnectionsNode. On a removal, old nodes of those driver types whose ConnectionName is
		/// no longer reported are deleted. On an insert or a removal, reported connections missing
		/// from the clone are added.
		/// </summary>
		private void ScanUSBConnectionNode(ref TreeNode connectionsNode, string id, bool isInsert)
		{
			// TreeNode.Clone copies the child nodes too, so changes here do not touch the live
			// tree. xNode and xWorkArray are declared outside the try so the finally block can
			// pass them on even after an error.
			TreeNode xNode = (TreeNode)ConnectionsNode.Clone();
			System.Collections.ArrayList xWorkArray = new System.Collections.ArrayList();
			try
			{
				string xAddNames = "";
				string xStillNames = "";
				string xRemoveNames = "";
				// This second clone is emptied below and only collects the newly built nodes, so
				// they can be compared with the old ones.
				TreeNode xNewNode = (TreeNode)ConnectionsNode.Clone();
				System.Collections.ArrayList xInstalledPlugIns = new System.Collections.ArrayList();
				BaseConnectionIDInfo xConnIDInfo;
				BaseConnectionIDInfoList xPorts;
				bool xIsMatch = false;
				xNewNode.Nodes.Clear();

				// In the first pass, a driver limited to one USB device claims id through
				// GetConnection. The first driver that returns non-null ends the loop, so at most
				// one Max1 driver is used.
				foreach (BaseConnection xConnection in TRDriver.TRDriverSingleton.DefaultConnections)
				{
					if (xConnection.UsbLimitation == UsbLimitationKey.Max1)
					{
						xConnIDInfo = xConnection.GetConnection(id);
						if (xConnIDInfo != null)
						{
							xIsMatch = true;

							//See if there are connections available for this connection driver
							xPorts = xConnection.GetAvailable();
							// The type is recorded even when the driver reports no ports. In that
							// case a removal scan drops every old node of this type.
							xInstalledPlugIns.Add(xConnection.PlugInInfo.TypeString);

							//Create connection driver
							if (xPorts != null && xPorts.Count > 0)
							{
								for (int i = 0; i < xPorts.Count; i++)
								{
									// Each port gets its own driver instance, its display name
									// starts as its ConnectionName, and ConfigureInfo receives
									// (false, true).
									BaseConnection xConnDriver = InitializeConnectionDriver(xConnection, xPorts[i]);
									MainConnection xMainConComponents = new MainConnection();
									TreeNode xConnNode = null;

									//Initialize devices
									xMainConComponents.XDriver = xConnDriver;
									xMainConComponents.XDriver.LocalName = xMainConComponents.XDriver.ConnectionName;
									xMainConComponents.XDriver.ConfigureInfo(false, true);

									//Create a node for this connection
									xConnNode = new TreeNode(xMainConComponents.XDriver.LocalName);
									xConnNode.Tag = xMainConComponents;
									xNewNode.Nodes.Add(xConnNode);
								}
							}
							break;
						}
					}
				}

				//Check multiple usb possibilities
				if (!xIsMatch)
				{
					// This pass runs only when no Max1 driver claimed id. Every MaxMulti driver is
					// then queried without checking id, and a node is built for each port it
					// reports.
					foreach (BaseConnection xConnection in TRDriver.TRDriverSingleton.DefaultConnections)
					{
						if (xConnection.UsbLimitation == UsbLimitationKey.MaxMulti)
						{
							xIsMatch = true;

							//See if there are connections available for this connection driver
							xPorts = xConnection.GetAvailable();
							xInstalledPlugIns.Add(xConnection.PlugInInfo.TypeString);

							//Create connection driver
							if (xPorts != null && xPorts.Count > 0)
							{
								for (int i = 0; i < xPorts.Count; i++)
								{
									BaseConnection xConnDriver = InitializeConnectionDriver(xConnection, xPorts[i]);
									MainConnection xMainConComponents = new MainConnection();
									TreeNode xConnNode = null;

									//Initialize devices
									xMainConComponents.XDriver = xConnDriver;
									xMainConComponents.XDriver.LocalName = xMainConComponents.XDriver.ConnectionName;
									xMainConComponents.XDriver.ConfigureInfo(false, true);

									//Create a node for this connection
									xConnNode = new TreeNode(xMainConComponents.XDriver.LocalName);
									xConnNode.Tag = xMainConComponents;
									xNewNode.Nodes.Add(xConnNode);
								}
							}
						}
					}
				}

				//Remove instances of old connections
				string xName;
				// Nodes are deleted only when the event is a removal; an insert can only add
				// nodes.
				if (!isInsert)
				{
					if (xInstalledPlugIns != null && xInstalledPlugIns.Count > 0)
					{
						for (int i = 0; i < xInstalledPlugIns.Count; i++)
						{
							xName = (string)xInstalledPlugIns[i];
							if (xName != null && xName.Length > 0)
							{
								// j runs from 1 with x = j - 1, and after a removal j-- makes the
								// next pass read index x again, which now holds the following
								// node. For example, with nodes [A, B, C] and B gone, j=2 removes
								// B, and j returns to 2 to read C at index 1.
								for (int j = 1; j <= xNode.Nodes.Count; j++)
								{
									int x = j - 1;
									bool xIsInBoth = false;
									MainConnection xConnectionOld = (MainConnection)xNode.Nodes[x].Tag;
									// Only old nodes of the recorded plug-in types are candidates,
									// compared without regard to case, so nodes of other drivers
									// survive a removal scan.
									if (xName.ToUpper() == xConnectionOld.XDriver.PlugInInfo.TypeString.ToUpper())
									{
										//Test if this new connection exists in the connectins driver
										for (int k = 1; k <= xNewNode.Nodes.Count; k++)
										{
											int y = k - 1;
											MainConnection xConnectionNew = (MainConnection)xNewNode.Nodes[y].Tag;
											// A connection is identified by its ConnectionName,
											// ignoring case; the node text and LocalName play no
											// part in the match.
											if (xConnectionOld.XDriver.ConnectionName.ToUpper() == xConnectionNew.XDriver.ConnectionName.ToUpper())
											{
												xIsInBoth = true;
												break;
											}
										}
										if (!xIsInBoth)
										{
											if (xRemoveNames.Length > 0)
											{
												xRemoveNames += ", ";
											}
											xRemoveNames += xNode.Nodes[x].Text;
											xNode.Nodes[x].Remove();
											j--;

										}
									}
								}
							}
						}
					}
				}

				//Update local connection
				for (int i = 1; i <= xNewNode.Nodes.Count; i++)
				{
					//Put the retrieved HIDs in the node
					int x = i - 1;
					// A rebuilt node whose ConnectionName already exists in the clone is reported
					// as current and left as it is; otherwise it is added.
					bool xIsInBoth = false;
					MainConnection xConnectionNew = (MainConnection)xNewNode.Nodes[x].Tag;
					for (int j = 1; j <= xNode.Nodes.Count; j++)
					{
						int y = j - 1;
						MainConnection xConnectionOld = (MainConnection)xNode.Nodes[y].Tag;
						if (xConnectionNew.XDriver.ConnectionName.ToUpper() == xConnectionOld.XDriver.ConnectionName.ToUpper())
						{
							xIsInBoth = true;
							if (xStillNames.Length > 0)
							{
								xStillNames += ", ";
							}
							xStillNames += xNewNode.Nodes[x].Text;
							break;
						}
					}
					if (!xIsInBoth)
					{
						if (xAddNames.Length > 0)
						{
							xAddNames += ", ";
						}
						xAddNames += xNewNode.Nodes[x].Text;

						// A newly added connection starts with no realtime activity, no work
						// thread and the driver's ZeroIndex icon.
						xConnectionNew.XDriver.XRealtimeStatus = BaseLoggerRealtimeKey.NotRealtiming;
						xConnectionNew.XDriver.XIsRealtiming = false;
						xConnectionNew.XWorkThread = null;
						xNewNode.Nodes[x].Tag = xConnectionNew;
						xNewNode.Nodes[x].ImageIndex = xNewNode.Nodes[x].SelectedImageIndex = xConnectionNew.XDriver.GetIconIndex(BaseConnectionIconIndexKey.ZeroIndex);
						xNode.Nodes.Add(xNewNode.Nodes[x]);
						// Only added connections go into xWorkArray; existing ones are not passed
						// on as new.
						xWorkArray.Add(xConnectionNew);
					}
				}

				//Messages
				if (xRemoveNames.Length > 0)
				{
					// Each of the three lists is prompted separately and only when it is
					// non-empty, prefixed by its resourced label: removed with " - ", current with
					// " : " and new with " + ".
					xRemoveNames = myMessages.Removed.ResourcedValue + " - " + xRemoveNames;
					PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(myMessages.ConnectionsScan.DefaultValue, myMessages.ConnectionsScan.ResourcedValue, xRemoveNames, xRemoveNames, TRPublic.OutputKey.User);
				}
				if (xStillNames.Length > 0)
				{
					xStillNames = myMessages.Current.ResourcedValue + " : " + xStillNames;
					PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(myMessages.ConnectionsScan.DefaultValue, myMessages.ConnectionsScan.ResourcedValue, xStillNames, xStillNames, TRPublic.OutputKey.User);
				}
				if (xAddNames.Length > 0)
				{
					xAddNames = myMessages.New.ResourcedValue + " + " + xAddNames;
					PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(myMessages.ConnectionsScan.DefaultValue, myMessages.ConnectionsScan.ResourcedValue, xAddNames, xAddNames, TRPublic.OutputKey.User);
				}
			}
			catch (Exception ex)
			{
				PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Log);
			}
			finally
			{
				// This runs after success or failure, so the clone as changed so far, and any
				// connections added before an error, are always passed on.
				ScanConnectionsEnd(xNode, xWorkArray);
			}
		}

		/// <summary>
		/// Starts a background rescan of a single connection node, set up like ScanUSBConnection,
		/// with ScanConnectionNode as the worker.
		/// </summary>
		public void ScanConnection(ref TreeNode connectionsNode, TreeNode connectionNode)
		{
			try
			{
				// This must be set before the thread starts, because the worker clones this field.
				ConnectionsNode = connectionsNode;

				ScanConnectionThreader xThreader = new ScanConnectionThreader();
				xThreader.ConnectionsNode = connectionsNode;
				xThreader.ConnectionNode = connectionNode;

				xThreader.StartDelegate = new StartScanConnectionDelegate(ScanConnectionNode);
				ConnectionsThread = new Thread(new ThreadStart(xThreader.StartScanning));

				ConnectionsThread.IsBackground = true;
				ConnectionsThread.Start();
			}
			catch (Exception ex)
			{
				PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Log);
			}
		}

		/// <summary>
		/// Rebuilds the driver for one connection. It finds the port whose ConnectionName matches
		/// connectionNode's driver and builds a new connection for it. It then swaps that
		/// connection into the matching child of a clone of ConnectionsNode, carrying over the old
		/// name, display, status flags and work thread.
		/// </summary>
		private void ScanConnectionNode(ref TreeNode connectionsNode, TreeNode connectionNode)
		{
			//Declarations
			TreeNode xNode = (TreeNode)ConnectionsNode.Clone();
			ArrayList xWorkArray = new ArrayList();
			try
			{
				MainConnection xConnectionNew;
				MainConnection xConnectionOld;
				string xStillNames = "";
				string xAddNames = "";
				string xRemoveNames = "";
				TreeNode xNewNode = (TreeNode)ConnectionsNode.Clone();
				xNewNode.Nodes.Clear();
				// connectionNode is read only for its Tag; which child of the clone is updated is
				// decided by ConnectionName, not by node identity.
				MainConnection xConnectionNodeTag = (MainConnection)connectionNode.Tag;
				BaseConnectionIDInfoList xPorts;

				//Create only one connection driver
				foreach (BaseConnection xConnection in TRDriver.TRDriverSingleton.DefaultConnections)
				{
					// Driver types are matched by TypeString, ignoring case.
					if (xConnectionNodeTag.XDriver.PlugInInfo.TypeString.ToUpper() == xConnection.PlugInInfo.TypeString.ToUpper())
					{
						xPorts = xConnection.GetAvailable();

						//Create connection driver
						if (xPorts != null && xPorts.Count > 0)
						{
							for (int i = 0; i < xPorts.Count; i++)
							{
								string xName = xPorts[i].ConnectionName.ToUpper();
								if (xConnectionNodeTag.XDriver.ConnectionName.ToUpper() == xName.ToUpper())
								{
									BaseConnection xConnDriver = InitializeConnectionDriver(xConnection, xPorts[i]);
									MainConnection xMainConComponents = new MainConnection();
									TreeNode xConnNode = null;

									//Initialize devices
									xMainConComponents.XDriver = xConnDriver;
									// Unlike the full scans, the rebuilt driver keeps the existing
									// LocalName instead of resetting it to the ConnectionName.
									xMainConComponents.XDriver.LocalName = xConnectionNodeTag.XDriver.LocalName;
									xMainConComponents.XDriver.ConfigureInfo(false, true);

									//Create a node for this connection
									xConnNode = new TreeNode(xMainConComponents.XDriver.LocalName);
									xConnNode.Tag = xMainConComponents;
									xNewNode.Nodes.Add(xConnNode);

									break;
								}
							}
							// The search stops at the first same-type driver that reports any
							// ports, even when none of them has the name. So xNewNode ends with at
							// most one node, and if the port is gone it stays empty and the tree
							// is left unchanged.
							break;
						}
					}
				}
				//Update local connection
				for (int i = 1; i <= xNode.Nodes.Count; i++)
				{
					//Put the retrieved HIDs in connection node
					int x = i - 1;
					xConnectionOld = (MainConnection)xNode.Nodes[x].Tag;
					for (int j = 1; j <= xNewNode.Nodes.Count; j++)
					{
						int y = j - 1;
						xConnectionNew = (MainConnection)xNewNode.Nodes[y].Tag;
						if (xConnectionOld.XDriver.ConnectionName.ToUpper() == xConnectionNew.XDriver.ConnectionName.ToUpper())
						{
							// When the old node has children, the new connection adopts the old
							// driver object so its state stays with them. The copies below then
							// assign that driver's values to itself.
							if (xNode.Nodes[x].Nodes != null && xNode.Nodes[x].Nodes.Count > 0)
							{
								xConnectionNew.XDriver = xConnectionOld.XDriver;
							}
							else
							{
								//Release thread
								xConnectionOld.XDriver.CloseConnection();
								// Without children, the old driver's connection is closed and its
								// flags cleared before they are copied. The new connection
								// therefore inherits XIsRealtiming false and a null work thread.
								xConnectionOld.XDriver.XIsRealtiming = false;
								xConnectionOld.XWorkThread = null;

								xNode.Nodes[x].Tag = xConnectionOld;
							}

							//Update drive variables
							xNewNode.Nodes[y].Text = xConnectionOld.XDriver.LocalName;
							xConnectionNew.XDriver.LocalName = xConnectionOld.XDriver.LocalName;
							xConnectionNew.XDriver.ConnectionDisplay = xConnectionOld.XDriver.ConnectionDisplay;
							xConnectionNew.XDriver.XRealtimeStatus = xConnectionOld.XDriver.XRealtimeStatus;
							xConnectionNew.XDriver.XCommsProcessStatus = xConnectionOld.XDriver.XCommsProcessStatus;
							xConnectionNew.XDriver.XAutoscanSetting = xConnectionOld.XDriver.XAutoscanSetting;
							xConnectionNew.XDriver.XIsRealtiming = xConnectionOld.XDriver.XIsRealtiming;
							xConnectionNew.XDriver.XIsStatusUpdating = xConnectionOld.XDriver.XIsStatusUpdating;
							xConnectionNew.XWorkThread = xConnectionOld.XWorkThread;
							// The existing node in the clone keeps its position and children; only
							// its Tag and icon change.
							xNode.Nodes[x].Tag = xConnectionNew;
							xNode.Nodes[x].ImageIndex = xNode.Nodes[x].SelectedImageIndex = xConnectionNew.XDriver.GetIconIndex(DriverIconIndex.ZeroIndex);

							break;
						}
					}
				}

				//Add items that are not in the connection node yet
				bool xIsMatch;
				// The first pass has already matched by ConnectionName, so a rebuilt connection
				// normally lands in the current list. It is added as a new child only if the clone
				// has no node with that name.
				for (int j = 1; j <= xNewNode.Nodes.Count; j++)
				{
					int y = j - 1;
					xIsMatch = false;
					xConnectionNew = (MainConnection)xNewNode.Nodes[y].Tag;
					for (int k = 1; k <= xNode.Nodes.Count; k++)
					{
						int z = k - 1;
						xConnectionOld = (MainConnection)xNode.Nodes[z].Tag;
						if (xConnectionNew.XDriver.ConnectionName.ToUpper() == xConnectionOld.XDriver.ConnectionName.ToUpper())
						{
							xIsMatch = true;
							if (xStillNames.Length > 0)
							{
								xStillNames += ", ";
							}
							xStillNames += xConnectionNew.XDriver.LocalName;
							break;
						}
					}
					if (!xIsMatch)
					{
						if (xAddNames.Length > 0)
						{
							xAddNames += ", ";
						}
						xAddNames += xConnectionNew.XDriver.LocalName;

						//Set some variable to keep record of this item.
						xConnectionNew.XDriver.XRealtimeStatus = BaseLoggerRealtimeKey.NotRealtiming;
						xConnectionNew.XDriver.XIsRealtiming = false;
						xConnectionNew.XWorkThread = null;
						xNewNode.Nodes[y].Tag = xConnectionNew;
						xNewNode.Nodes[y].ImageIndex = xNewNode.Nodes[y].SelectedImageIndex = xConnectionNew.XDriver.GetIconIndex(BaseConnectionIconIndexKey.ZeroIndex);
						xNode.Nodes.Add(xNewNode.Nodes[y]);
						xWorkArray.Add(xConnectionNew);
					}
				}

				//Messages
				if (xRemoveNames.Length > 0)
				{
					xRemoveNames = myMessages.Removed.ResourcedValue + " - " + xRemoveNames;
					PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(myMessages.ConnectionsScan.DefaultValue, myMessages.ConnectionsScan.ResourcedValue, xRemoveNames, xRemoveNames, TRPublic.OutputKey.User);
				}
				if (xStillNames.Length > 0)
				{
					xStillNames = myMessages.Current.ResourcedValue + " : " + xStillNames;
					PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(myMessages.ConnectionsScan.DefaultValue, myMessages.ConnectionsScan.ResourcedValue, xStillNames, xStillNames, TRPublic.OutputKey.User);
				}
				if (xAddNames.Length > 0)
				{
					xAddNames = myMessages.New.ResourcedValue + " + " + xAddNames;
					PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(myMessages.ConnectionsScan.DefaultValue, myMessages.ConnectionsScan.ResourcedValue, xAddNames, xAddNames, TRPublic.OutputKey.User);
				}
			}
			catch (Exception ex)
			{
				PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Log);
			}
			finally
			{
				// This always runs, passing the clone and any added connection, even when the
				// rebuild threw.
				ScanConnectionsEnd(xNode, xWorkArray);
			}
		}

		/// <summary>
		/// Starts a background rescan of every driver, with ScanConnectionsNode as the worker, and
		/// shares ConnectionsNode and ConnectionsThread with the other scans.
		/// </summary>
		public void ScanConnections(ref TreeNode connectionsNode)
		{
			try
			{
				ConnectionsNode = connectionsNode;

				ScanConnectionsThreader xThreader = new ScanConnectionsThreader();
				xThreader.ConnectionsNode = connectionsNode;

				xThreader.StartDelegate = new StartScanConnectionsDelegate(ScanConnectionsNode);
				ConnectionsThread = new Thread(new ThreadStart(xThreader.StartScanning));

				//Thread stuff
				ConnectionsThread.IsBackground = true;
				ConnectionsThread.Start();
			}
			catch (Exception ex)
			{
				PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Log);
			}
		}

		/// <summary>
		/// Runs a full rescan. It asks every default driver for its ports and removes clone
		/// children whose ConnectionName no driver reports. Matching children are refreshed in
		/// place through SetConnection, and new connections are created for ports with no node.
		/// </summary>
		private void ScanConnectionsNode(ref TreeNode connectionsNode)
		{
			TreeNode xNode = (TreeNode)ConnectionsNode.Clone();
			ArrayList xWorkArray = new System.Collections.ArrayList();
			try
			{
				string xAddNames = "";
				string xStillNames = "";
				string xRemoveNames = "";

				TreeNode xNewNode = (TreeNode)ConnectionsNode.Clone();
				MainConnection xConnection;

				//Find out how many connection drives are available
				int xMaxConns = 0;
				// The arrays are sized to the driver count, which is 0 when the list is empty, and
				// only the first xCount slots get filled.
				if (TRDriver.TRDriverSingleton.DefaultConnections != null && TRDriver.TRDriverSingleton.DefaultConnections.Count > 0)
				{
					xMaxConns = TRDriver.TRDriverSingleton.DefaultConnections.Count;
				}
				BaseConnectionIDInfoList[] xArrayPortOpts = new BaseConnectionIDInfoList[xMaxConns];
				TRPublic.PlugIn[] xArrayInstalledPlugIns = new ACR.PRIVONO.TRPublic.PlugIn[xMaxConns];
				BaseConnectionIDInfoList xPortOpts;

				//Work
				xNewNode.Nodes.Clear();
				int xCount = 0;

				foreach (BaseConnection xConnDriver in TRDriver.TRDriverSingleton.DefaultConnections)
				{
					// A progress prompt naming the driver is shown before each GetAvailable call.
					TRPreferences.PrefsSingleton.PromptMsg(myMessages.ConnectionsScan.DefaultValue, myMessages.ConnectionsScan.ResourcedValue, xConnDriver.PlugInInfo.Description, xConnDriver.PlugInInfo.WorkingNames);
					xPortOpts = xConnDriver.GetAvailable();

					//See if there are connections available for this connection driver
					if (xPortOpts != null && xPortOpts.Count > 0 && xConnDriver.PlugInInfo != null)
					{
						// Drivers with ports are packed into consecutive slots, so index j pairs a
						// port list with its PlugIn. For example, with drivers P (2 ports), Q (0)
						// and R (1), xCount ends at 2 with P at 0 and R at 1.
						xArrayPortOpts[xCount] = xPortOpts;
						xArrayInstalledPlugIns[xCount] = xConnDriver.PlugInInfo;
						xCount++;
					}
				}

				//Remove the deleted via simple elimination.
				//Loop through old connection nodes, compare against available ports retured.
				//If the connection name is no longer available, delete the node.
				for (int i = 0; i < xNode.Nodes.Count; i++)
				{
					// A node survives if any driver reports a port with its ConnectionName,
					// whatever that driver's plug-in type.
					bool xIncludeInBoth = false;
					xConnection = (MainConnection)xNode.Nodes[i].Tag;
					//Find the single connection driver for this node
					for (int j = 0; j < xCount; j++)
					{
						for (int k = 0; k < xArrayPortOpts[j].Count; k++)
						{
							if (xConnection.XDriver.ConnectionName.ToUpper() == xArrayPortOpts[j][k].ConnectionName.ToUpper())
							{
								xIncludeInBoth = true;
								break;
							}
						}
						if (xIncludeInBoth)
						{
							break;
						}
					}

					if (!xIncludeInBoth)
					{
						if (xRemoveNames.Length > 0)
						{
							xRemoveNames += ", ";
						}
						xRemoveNames += xNode.Nodes[i].Text;
						// Remove shifts the next node into index i, so the i-- below makes the
						// loop read it. For example, with [A, B, C] and B gone, B is removed at
						// i=1, i returns to 1, and C is checked.
						xNode.Nodes[i].Remove();

						//Offest by 1 for the loop
						i--;
					}
				}

				//Update local connection
				for (int j = 0; j < xCount; j++)
				{
					for (int k = 0; k < xArrayPortOpts[j].Count; k++)
					{
						bool xIsInBoth = false;
						for (int i = 0; i < xNode.Nodes.Count; i++)
						{
							//Put the retrieved HIDs in the node
							xConnection = (MainConnection)xNode.Nodes[i].Tag;
							// A node matched by name is refreshed in place: it gets the new port
							// info through SetConnection, ConfigureInfo(false, true) and its icon,
							// and its LocalName is listed as current.
							if (xArrayPortOpts[j][k].ConnectionName.ToUpper() == xConnection.XDriver.ConnectionName.ToUpper())
							{
								xConnection.XDriver.SetConnection(xArrayPortOpts[j][k]);
								xConnection.XDriver.ConfigureInfo(false, true);
								xNode.Nodes[i].ImageIndex = xNode.Nodes[i].SelectedImageIndex = xConnection.XDriver.GetIconIndex(BaseConnectionIconIndexKey.ZeroIndex);
								xNode.Nodes[i].Tag = xConnection;
								xIsInBoth = true;
								if (xStillNames.Length > 0)
								{
									xStillNames += ", ";
								}
								xStillNames += xConnection.XDriver.LocalName;
								break;
							}
						}

						if (!xIsInBoth)
						{
							//Create a new connection component if this connection does not exist in the old connections.
							foreach (BaseConnection xConnDriver in TRDriver.TRDriverSingleton.DefaultConnections)
							{
								// The driver is found again in DefaultConnections by the recorded
								// plug-in's TypeString, and the first driver of that type is used.
								if (xConnDriver.PlugInInfo.TypeString.ToUpper() == xArrayInstalledPlugIns[j].TypeString.ToUpper())
								{
									BaseConnection xConnTemp = InitializeConnectionDriver(xConnDriver, xArrayPortOpts[j][k]);
									MainConnection xMainConComponents = new MainConnection();
									TreeNode xConnNode = null;

									//Initialize devices
									xMainConComponents.XDriver = xConnTemp;
									xMainConComponents.XDriver.LocalName = xMainConComponents.XDriver.ConnectionName;
									// Here ConfigureInfo receives true as its first argument,
									// whereas the other scan paths pass false.
									xMainConComponents.XDriver.ConfigureInfo(true, true);

									//Set the selected site
									TRSites.Site.SiteSingleton.SetAsSelectedSite(xMainConComponents.XDriver.LocalName, xMainConComponents.XDriver.ConnectionName);

									//Create a node for this connection
									xConnNode = new TreeNode(xMainConComponents.XDriver.LocalName);
									xMainConComponents.XDriver.XRealtimeStatus = BaseLoggerRealtimeKey.NotRealtiming;
									xMainConComponents.XDriver.XIsRealtiming = false;
									xMainConComponents.XWorkThread = null;
									xConnNode.Tag = xMainConComponents;
									xConnNode.ImageIndex = xConnNode.SelectedImageIndex = xMainConComponents.XDriver.GetIconIndex(BaseConnectionIconIndexKey.ZeroIndex);
									xNode.Nodes.Add(xConnNode);
									xWorkArray.Add(xMainConComponents);

									if (xAddNames.Length > 0)
									{
										xAddNames += ", ";
									}
									xAddNames += xMainConComponents.XDriver.LocalName;
									break;
								}
							}
						}
					}
				}

				//Messages
				if (xRemoveNames.Length > 0)
				{
					xRemoveNames = myMessages.Removed.ResourcedValue + " - " + xRemoveNames;
					PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(myMessages.ConnectionsScan.DefaultValue, myMessages.ConnectionsScan.ResourcedValue, xRemoveNames, xRemoveNames, TRPublic.OutputKey.User);
				}
				if (xStillNames.Length > 0)
				{
					xStillNames = myMessages.Current.ResourcedValue + " : " + xStillNames;
					PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(myMessages.ConnectionsScan.DefaultValue, myMessages.ConnectionsScan.ResourcedValue, xStillNames, xStillNames, TRPublic.OutputKey.User);
				}
				if (xAddNames.Length > 0)
				{
					xAddNames = myMessages.New.ResourcedValue + " + " + xAddNames;
					PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(myMessages.ConnectionsScan.DefaultValue, myMessages.ConnectionsScan.ResourcedValue, xAddNames, xAddNames, TRPublic.OutputKey.User);
				}
			}
			catch (Exception ex)
			{
				PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Log);
			}
			finally
			{
				// This always runs, so nodes removed or added before an error still reach
				// ScanConnectionsEnd.
				ScanConnectionsEnd(xNode, xWorkArray);
			}
		}

		/// <summary>
		/// Starts a background logger scan for one connection node, with ScanLoggerNode as the
		/// worker. The thread is kept in that connection's XWorkThread rather than in
		/// ConnectionsThread, so each connection holds its own.
		/// </summary>
		public void ScanLogger(ref TreeNode connNode, TreeNode loggerNode)
		{
			try
			{
				// If Tag is not a MainConnection, the cast throws, the error is logged and no
				// thread starts.
				MainConnection xConn = (MainConnection)connNode.Tag;

				ScanLoggerThreader xThreader = new ScanLoggerThreader();
				xThreader.ConnNode = connNode;
				xThreader.LoggerNode = loggerNode;

				xThreader.StartDelegate = new StartScanLoggerDelegate(ScanLoggerNode);
				xConn.XWorkThread = new Thread(new ThreadStart(xThreader.StartScanning));

				xConn.XWorkThread.IsBackground = true;
				xConn.XWorkThread.Start();

				// If MainConnection is a value type, Tag holds a boxed copy, and this write-back
				// is what stores the new XWorkThread.
				connNode.Tag = xConn;
			}
			catch (Exception ex)
			{
				PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Log);
			}
		}
    }
}
