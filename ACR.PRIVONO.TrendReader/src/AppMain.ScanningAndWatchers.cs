/*
 * Drives scanning for connections and their loggers, reacts to USB plug and unplug events, handles
 * request files dropped in the preferences folder, and closes connections. On timed ticks,
 * ScanForConnections may rescan connections and then hands each connection node to
 * ScanPortForLoggers, which uses the driver's CommsProcessStatus and the tick's intervals to start
 * a logger scan or poll realtime values. Each connection lives in a tree node whose Tag holds a
 * MainConnection; methods read it, change its driver flags and write it back to Tag. Closing sets
 * the closing and cancel flags, waits for the driver to go idle, joins the work thread, closes
 * each child logger and only then closes the connection driver.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using System.Management;
using System.Security.Principal;
using System.Threading;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.LegacyFiles;
using ACR.PRIVONO.TRDrivers;
using C1.Win.C1Command;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.XConnections;

namespace ACR.PRIVONO.TrendReader {
	public partial class AppMain : Form
    {
        #region OPERATIONS
        
		#region Main Timer Methods
		/// <summary>
		/// isUserCalledScan forces a connection scan. A timed call scans only when
		/// GetIsMainInterval matches timedInterval against MainIntervalConnections and
		/// AutoScanConnections is on.
		/// </summary>
		private void ScanForConnections(bool isUserCalledScan, int timedInterval) {
			try {
				TreeNode connections = this.trNodes.Connections.Node;
				// A user scan clears the unloading flag that CloseAllConnections can set, so the
				// USB handlers stop ignoring events again.
				if(isUserCalledScan) { TRDrivers.TRDriver.TRDriverSingleton.IsUnloadingAllDrivers = false; }
				if(isUserCalledScan || GetIsMainInterval(timedInterval, this.MainIntervalConnections)) {
					if(isUserCalledScan || Preferences.PrefsSingleton.AutoScanConnections) {
						// A new connection scan starts only when no ConnectionsThread is alive, so
						// scans never overlap.
						if(Communication.CommsSingleton.ConnectionsThread == null || !Communication.CommsSingleton.ConnectionsThread.IsAlive) {
							// A user scan shows the message and the status, while a timed scan
							// updates only the status.
							if(isUserCalledScan) {
								Preferences.PrefsSingleton.PromptMsg(this.myMessages.Connections.DefaultValue, this.myMessages.Connections.ResourcedValue, this.myMessages.ScanConnections.DefaultValue, this.myMessages.ScanConnections.ResourcedValue, PromptKey.MsgStatus);
							}
							else {
								Preferences.PrefsSingleton.PromptMsg(this.myMessages.Connections.DefaultValue, this.myMessages.Connections.ResourcedValue, this.myMessages.ScanConnections.DefaultValue, this.myMessages.ScanConnections.ResourcedValue, PromptKey.StatusOnly);
							}
							Communication.CommsSingleton.ScanConnections(ref connections);
						}
					}
				}
				// Only timed ticks go on to visit every connection node, so each connection can
				// start a logger autoscan or poll realtime values on the same tick.
				if(!isUserCalledScan) {
					for(int i = 0; i < connections.Nodes.Count; i++) {
						TreeNode node = connections.Nodes[i];
						// Passing false makes ScanPortForLoggers apply the interval and autoscan
						// rules and skip the driver selector dialog.
						ScanPortForLoggers (ref node, false, timedInterval);
					}
				}
			}
			catch(Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgAndOutputFile, true);
			}
		}

		/// <summary>
		/// Resets one connection's driver to an idle, non-realtiming state, refreshes its site view
		/// and then rescans just that connection.
		/// </summary>
		private void ConnectionRefresh(ref TreeNode connNode) {
			try {
				TreeNode connections = this.trNodes.Connections.Node;
				// A null or foreign Tag is only reported in the status; the rescan below still
				// runs.
				if(connNode.Tag == null) {
					Preferences.PrefsSingleton.PromptMsg("null", "null", this.myMessages.ScanningConn.DefaultValue, this.myMessages.ScanningConn.ResourcedValue, PromptKey.StatusOnly);
				}
				else if(connNode.Tag.GetType() != typeof(MainConnection)) {
					Preferences.PrefsSingleton.PromptMsg(connNode.Tag.GetType().ToString(), connNode.Tag.GetType().ToString(), this.myMessages.ScanningConn.DefaultValue, this.myMessages.ScanningConn.ResourcedValue, PromptKey.StatusOnly);
				}
				else {
					MainConnection connM = (MainConnection) connNode.Tag;
					// The work thread reference is dropped without being joined; only the flags
					// below are reset.
					connM.XWorkThread = null;
					connM.XDriver.XCommsProcessStatus = CommsProcessKey.Idle;
					connM.XDriver.XIsRealtiming = false;
					connM.XDriver.XIsStatusUpdating = false;
					connM.XDriver.XIsCancelledRetries = false;
					connM.XDriver.XIsClosingConnection = false;
					connNode.Tag = connM;
					SiteRefreshSwitch(ref connNode);
				}
				// As in ScanForConnections, the single-connection scan is skipped while a
				// ConnectionsThread is still running.
				if(Communication.CommsSingleton.ConnectionsThread == null || !Communication.CommsSingleton.ConnectionsThread.IsAlive) {
					Preferences.PrefsSingleton.PromptMsg(this.myMessages.Connections.DefaultValue, this.myMessages.Connections.ResourcedValue, this.myMessages.ScanConnections.DefaultValue, this.myMessages.ScanConnections.ResourcedValue, PromptKey.MsgStatus);
					Communication.CommsSingleton.ScanConnection(ref connections, connNode);
				}
			}
			catch(Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgAndOutputFile, true);
			}
		}

		#region USB Scanning
		/// <summary>
		/// Starts two WMI watchers in root\CIMV2, one for the creation and one for the deletion of
		/// Win32_USBControllerDevice instances, which route to the insert and remove handlers.
		/// </summary>
		private void PrepUSBWatchers() {
			try {
				ManagementScope scope = new ManagementScope("root\\CIMV2");
				// Enabling privileges lets the WMI calls on this scope use the privileges that the
				// process token holds.
				scope.Options.EnablePrivileges = true;
				WqlEventQuery q1 = new WqlEventQuery();
				q1.EventClassName = "__InstanceCreationEvent";
				// WITHIN 1 makes WMI poll for these instance events once a second, so an event can
				// arrive up to about a second after the device changes.
				q1.WithinInterval = new TimeSpan(0, 0, 1);
				q1.Condition = "TargetInstance ISA 'Win32_USBControllerDevice' ";
				myUSBInsertWatcher = new ManagementEventWatcher(scope, q1);
				// If anything here throws, for example when the second Start fails, the error is
				// reported and any watcher already started keeps running.
				myUSBInsertWatcher.EventArrived += new EventArrivedEventHandler(this.USBInsertEvent);
				myUSBInsertWatcher.Start();
				WqlEventQuery q2 = new WqlEventQuery();
				q2.EventClassName = "__InstanceDeletionEvent";
				q2.WithinInterval = new TimeSpan(0, 0, 1);
				q2.Condition = "TargetInstance ISA 'Win32_USBControllerDevice' ";
				myUSBRemoveWatcher = new ManagementEventWatcher(scope, q2);
				myUSBRemoveWatcher.EventArrived += new EventArrivedEventHandler(this.USBRemoveEvent);
				myUSBRemoveWatcher.Start();
			}
			catch(Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgAndOutputFile, true);
			}
		}

		/// <summary>
		/// USB events are ignored until the first scan reaches CompletedAndChecked and while all
		/// drivers are being unloaded.
		/// </summary>
		private void USBInsertEvent(object sender, EventArrivedEventArgs e) {
			try {
				if(this.FirstScanState == FirstScanKey.CompletedAndChecked && !TRDrivers.TRDriver.TRDriverSingleton.IsUnloadingAllDrivers) {
					USBEventProcessor(true, e);
				}
			}
			catch(Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgAndOutputFile, true);
			}
		}

		/// <summary>
		/// Same guard as the insert handler, passing false so the processor treats the event as a
		/// removal.
		/// </summary>
		private void USBRemoveEvent(object sender, EventArrivedEventArgs e) {
			try {
				if(this.FirstScanState == FirstScanKey.CompletedAndChecked && !TRDrivers.TRDriver.TRDriverSingleton.IsUnloadingAllDrivers) {
					USBEventProcessor(false, e);
				}
			}
			catch(Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgAndOutputFile, true);
			}
		}

		/// <summary>
		/// Walks the event's properties; only object-valued ones such as TargetInstance pass the
		/// cast. Each non-null property of that instance is turned into text and tested with
		/// GetIsUSBEvent, and each match may start a USB connection scan.
		/// </summary>
		private void USBEventProcessor(bool isInsert, EventArrivedEventArgs e) {
			try {
				foreach(PropertyData eventProperty in e.NewEvent.Properties) {
					ManagementBaseObject targetInstance = eventProperty.Value as ManagementBaseObject;
					if(targetInstance != null) {
						foreach(PropertyData instanceProperty in targetInstance.Properties) {
							if(instanceProperty.Value != null) {
								string deviceText = instanceProperty.Value.ToString();
								string alternateText = "";
								bool isUSBEvent = false;
								if(deviceText != null && deviceText.Length > 0) {
									// GetIsUSBEvent can hand back an alternate text through the
									// ref argument; when the first test fails, that text is tested
									// once more and, on a match, becomes the device text.
									isUSBEvent = Communication.CommsSingleton.GetIsUSBEvent(deviceText, ref alternateText);
									if(!isUSBEvent && alternateText != null && alternateText.Length > 0) {
										deviceText = alternateText;
										alternateText = "";
										isUSBEvent = Communication.CommsSingleton.GetIsUSBEvent(deviceText, ref alternateText);
									}
									if(isUSBEvent) {
										TreeNode connections = this.trNodes.Connections.Node;
										// Each matching property tries to start a scan, but if an
										// earlier match left ConnectionsThread running, later
										// matches in the same event are skipped.
										if(Communication.CommsSingleton.ConnectionsThread == null || !Communication.CommsSingleton.ConnectionsThread.IsAlive) {
											Preferences.PrefsSingleton.PromptMsg(this.myMessages.Connections.DefaultValue, this.myMessages.Connections.ResourcedValue, this.myMessages.ScanConnections.DefaultValue, this.myMessages.ScanConnections.ResourcedValue, PromptKey.MsgStatus);
											Communication.CommsSingleton.ScanUSBConnection(ref connections, deviceText, isInsert);
										}
									}
								}
							}
						}
					}
				}
			}
			catch(Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgAndOutputFile, true);
			}
		}
		#endregion

		#region Command Line File Scanning
		/// <summary>
		/// Watches the preferences folder, with any trailing backslash trimmed, and routes the
		/// watcher's WatchedFileChangedEnd event to OnFileChanged.
		/// </summary>
		private void PrepFileWatchers() {
			try {
				string path = Preferences.PreferencesPath();
				myCommandLineFileWatcher = new CommandLineFileWatcher(path.TrimEnd('\\'));
				myCommandLineFileWatcher.WatchedFileChangedEnd += new CommandLineFileWatcher.WatchedFileChangedEndHandler(this.OnFileChanged);
			} catch(Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgAndOutputFile, true);
			}
		}

		/// <summary>
		/// Reads a request file in the watched folder, skipping its first line and passing each
		/// later non-empty line to LoadCommandLineFile. If reading throws, the catch reports it and
		/// the file stays in place.
		/// </summary>
		private void OnFileChanged(System.Object sender, System.IO.FileSystemEventArgs e) {
			try {
				System.IO.StreamReader myFile = System.IO.File.OpenText(e.FullPath);
				string myLine = null;
				int myCount = 0;
				while((myLine = myFile.ReadLine()) != null) {
					myCount++;
					if(myCount == 1) { }
					else {
						if(myLine != null && myLine.Length > 0) {
							Preferences.PrefsSingleton.PromptMsg(myLine, e.Name, OutputKey.MsgStatusDebug);
							LoadCommandLineFile(myLine);
						}
					}
				}
                // A file with zero or one lines carries no entries, so it only brings the main
                // window forward: shown, restored from minimized to maximized and activated.
                if (myCount <= 1)
                {
                    if (Visible == false) { Visible = true; }
                        if (WindowState == FormWindowState.Minimized)
                        {
                            WindowState = FormWindowState.Maximized;
                        }
                        // The shared child form collection is told the main form is no longer
                        // hidden, keeping it in step with the Visible change above.
                        Preferences.PrefsSingleton.ChildFormsCollection.IsMainHidden = false;
                        this.Activate();
                        this.BringToFront();
                }
				// The reader must be closed first, because the open stream holds the file and
				// Delete would fail. Deleting it keeps the same requests from being processed
				// twice.
				myFile.Close();
				System.IO.File.Delete(e.FullPath);
			}
			catch(Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgAndOutputFile, true);
			}
		}
		#endregion
		#endregion

		#region Scanning
		/// <summary>
		/// Shows the driver selector for one connection and returns true only when it closes with
		/// OK. preferredList is replaced only if the dialog supplies a non-null list; otherwise the
		/// caller's empty list stays.
		/// </summary>
		private bool SelectLoggerDrivers(ref TreeNode connNode, ref ArrayList preferredList, MainConnection connM) {
			bool _openOK = false;
			SiteDriverSelector frmDrivers = new SiteDriverSelector();
			try {
				frmDrivers.ConnType = connM.XDriver.GetType().Name;
				frmDrivers.SiteName = connM.XDriver.LocalName;
				frmDrivers.ScanOption = connM.XDriver.XScanOptionsSetting;
				// Realtime top-most is switched off for the modal dialog, and the finally block
				// switches it back on even if the dialog throws.
				Preferences.PrefsSingleton.RealtimeTopMostOff();
                frmDrivers.ShowDialog(this);
				Application.DoEvents();
				// Applying defaults in the dialog refreshes the site view even when the dialog is
				// then cancelled.
				if(frmDrivers.IsAppliedDefaults) {
					SiteRefreshSwitch(ref connNode);
				}
				if(frmDrivers.DialogResponse == System.Windows.Forms.DialogResult.OK) {
					_openOK = true;
					if(frmDrivers.PreferredList != null) { preferredList = frmDrivers.PreferredList; }
				}
			}
			catch(Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgAndOutputFile, true);
			}
			finally {
				frmDrivers.Dispose();
				Preferences.PrefsSingleton.RealtimeTopMostOn();
            }
			return _openOK;
		}

		/// <summary>
		/// Decides per connection whether to start a logger scan, poll realtime values or report
		/// that it is busy. A user call on an idle connection scans, unless the selector is
		/// cancelled. A timed call on an idle connection autoscans or, failing that, polls realtime
		/// on realtime-interval ticks. A busy connection only polls when it is in Realtime or
		/// Closing.
		/// </summary>
		private void ScanPortForLoggers(ref TreeNode connNode, bool isUserCalledScan, int timedInterval) {
			try {
				if(connNode.Tag == null) {
					Preferences.PrefsSingleton.PromptMsg("null", "null", this.myMessages.ScanningConn.DefaultValue, this.myMessages.ScanningConn.ResourcedValue, PromptKey.StatusOnly);
				}
				else if(connNode.Tag.GetType() != typeof(MainConnection)) {
					Preferences.PrefsSingleton.PromptMsg(connNode.Tag.GetType().ToString(), connNode.Tag.GetType().ToString(), this.myMessages.ScanningConn.DefaultValue, this.myMessages.ScanningConn.ResourcedValue, PromptKey.StatusOnly);
				}
				else {
					MainConnection connM = (MainConnection) connNode.Tag;
					ArrayList preferredList = new ArrayList();
					bool isAutoScanOn = false;
					bool isSelectionCanceled = false;
					bool isScanning = false;
					bool isRealtiming = false;
					if(connM.XDriver.XCommsProcessStatus == CommsProcessKey.Idle) {
						// The selector is shown only for user scans whose scan option is not
						// DefaultMode; timed scans never open a dialog.
						if(isUserCalledScan && connM.XDriver.XScanOptionsSetting != SiteScanOptionsKey.DefaultMode) {
							isSelectionCanceled = !SelectLoggerDrivers(ref connNode, ref preferredList, connM);
							// The dialog pumps messages, so another action may have started on
							// this connection meanwhile; if it is no longer idle, the scan is
							// dropped as if cancelled.
							if(connM.XDriver.XCommsProcessStatus != CommsProcessKey.Idle) { isSelectionCanceled = true; }
						}
						if(!isSelectionCanceled) {
							// Autoscan is considered only on ticks that match the loggers interval
							// but not the connections interval, so on connection-scan ticks
							// nothing autoscans here.
							if(!isUserCalledScan && !GetIsMainInterval(timedInterval, this.MainIntervalConnections) && GetIsMainInterval(timedInterval, this.MainIntervalLoggers)) {
								// AutoOn scans on every such tick. AutoOnce and AutoScanLoad scan
								// only while LoggersHolder shows no logger controls, so with two
								// loggers displayed they fall through to the realtime check.
								if(connM.XDriver.XAutoscanSetting == AutoscanKey.AutoOn) { isAutoScanOn = true; }
								else if((connM.XDriver.XAutoscanSetting == AutoscanKey.AutoOnce || connM.XDriver.XAutoscanSetting == AutoscanKey.AutoScanLoad) && connM.XDriver.ConnectionDisplay.LoggersHolder.Controls.Count < 1) { isAutoScanOn = true; }
							}
							if(isUserCalledScan || isAutoScanOn) {
								isScanning = true;
								// Marking the connection AutoScanning before ScanConn runs makes
								// later ticks see it as not idle, so they won't start a second
								// scan.
								connM.XDriver.XCommsProcessStatus = CommsProcessKey.AutoScanning;
								connM.XDriver.XIsCancelledRetries = false;
								connM.XDriver.XIsClosingConnection = false;
								connM.XLoggerDriver = null;
								connNode.Tag = connM;
								connNode.ImageIndex = connNode.SelectedImageIndex = (int) connM.XDriver.GetIconIndex(BaseConnectionIconIndexKey.Scanning);
								PageConnectionsButtonImager(connNode.Text, (int) connM.XDriver.GetIconIndex(BaseConnectionIconIndexKey.PageScanning));
								if(isUserCalledScan) {
									Preferences.PrefsSingleton.PromptMsg(connM.XDriver.LocalName, connM.XDriver.LocalName, this.myMessages.ScanningConn.DefaultValue, this.myMessages.ScanningConn.ResourcedValue, PromptKey.MsgStatus);
								}
								else {
									Preferences.PrefsSingleton.PromptMsg(connM.XDriver.LocalName, connM.XDriver.LocalName, this.myMessages.ScanningConn.DefaultValue, this.myMessages.ScanningConn.ResourcedValue, PromptKey.StatusOnly);
								}
							}
							else if(GetIsMainInterval(timedInterval, this.MainIntervalRealtimes)) {
								isRealtiming = true;
							}
						}
					}
					else if(isUserCalledScan) {
						Preferences.PrefsSingleton.PromptMsg(connM.XDriver.LocalName + ": " + this.myMessages.Busy.ResourcedValue + ", " + connM.XDriver.XCommsProcessStatus.ToString(), connM.XDriver.LocalName + ": " + this.myMessages.Busy.DefaultValue + ", " + connM.XDriver.XCommsProcessStatus.ToString(), this.myMessages.ConnectionBusy.DefaultValue, this.myMessages.ConnectionBusy.ResourcedValue, PromptKey.MsgStatus);
						MBox.Show(this, connM.XDriver.LocalName + ": " + this.myMessages.ConnectionBusy.ResourcedValue, connM.XDriver.LocalName + ": " + this.myMessages.Busy.ResourcedValue, MessageBoxButtons.OK, MessageBoxIcon.Warning, true);
						Application.DoEvents();
					}
					else if(connM.XDriver.XCommsProcessStatus == CommsProcessKey.Realtime || connM.XDriver.XCommsProcessStatus == CommsProcessKey.Closing) {
						if(GetIsMainInterval(timedInterval, this.MainIntervalRealtimes)) {
							isRealtiming = true;
						}
					}
					else {
						// Any other busy state on a timed tick is just written to the message
						// output and file.
						Preferences.PrefsSingleton.PromptMsg(connM.XDriver.LocalName + ": " + this.myMessages.Busy.ResourcedValue, connM.XDriver.LocalName + ": " + this.myMessages.Busy.DefaultValue, this.myMessages.ConnectionBusy.DefaultValue + ", " + connM.XDriver.XCommsProcessStatus.ToString(), this.myMessages.ConnectionBusy.ResourcedValue + ", " + connM.XDriver.XCommsProcessStatus.ToString(), PromptKey.MsgAndFile);
					}
					if(isScanning) {
						Communication.CommsSingleton.ScanConn(ref connNode, preferredList);
					}
					else if(isRealtiming && connNode.Nodes != null && connNode.Nodes.Count > 0) {
						GetRealtimeValues(ref connNode);
					}
				}
			}
			catch(Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgAndOutputFile, true);
			}
		}

		/// <summary>
		/// Closes one connection, asking the user before forcing it if it is still busy. The wait
		/// loop blocks the calling thread: a wait count of 10 with an interval of 500 gives up to
		/// ten 500 ms sleeps.
		/// </summary>
		private void CloseConnection(ref TreeNode connNode) {
			try {
				MainConnection connM = (MainConnection) connNode.Tag;
				System.Windows.Forms.DialogResult res = DialogResult.No;
				bool isNotBusy = false;
				connM.XDriver.XIsClosingConnection = true;
				connM.XDriver.XIsCancelledRetries = true;
				connNode.Tag = connM;
                // Each pass re-reads Tag and asserts the closing and cancel flags again. The
                // connection counts as free only when it is idle and neither realtiming nor
                // status-updating.
                for (int i = 0; i < Communication.CommsSingleton.CommsWaitCount; i++)
                {
                    connM = (MainConnection)connNode.Tag;
                    connM.XDriver.XIsClosingConnection = true;
                    connM.XDriver.XIsCancelledRetries = true;
                    connNode.Tag = connM;
                    if (connM.XDriver.XCommsProcessStatus != CommsProcessKey.Idle || connM.XDriver.XIsRealtiming || connM.XDriver.XIsStatusUpdating)
                    {
                        System.Threading.Thread.Sleep(Communication.CommsSingleton.CommsWaitInterval);
                    }
                    else
                    {
                        isNotBusy = true;
                        break;
                    }
                }
				// If the wait loop ran out, the user chooses whether to close anyway; a connection
				// that became free skips the question.
				if(!isNotBusy) {
					res = MBox.Show(this, this.myMessages.BusyQuery.ResourcedValue, connM.XDriver.LocalName + ": " + this.myMessages.Busy.ResourcedValue + ", " + connM.XDriver.XCommsProcessStatus.ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, true);
					Application.DoEvents();
				}
				else { res = DialogResult.Yes; }
				if(res == DialogResult.Yes) {
					connM.XDriver.XIsClosingConnection = true;
					connM.XDriver.XIsCancelledRetries = true;
					connNode.Tag = connM;
					// The join waits at most one wait interval, after which Tag is read again to
					// pick up any change from the worker.
					if(connM.XWorkThread != null && connM.XWorkThread.IsAlive) { connM.XWorkThread.Join(Communication.CommsSingleton.CommsWaitInterval); }
					connM = (MainConnection) connNode.Tag;
					// Any logger driver still attached is told to cancel retries and is then
					// detached from the connection.
					if(connM.XLoggerDriver != null) {
						connM.XLoggerDriver.IsCancelRetries = true;
						connM.XLoggerDriver = null;
						connNode.Tag = connM;
					}

					// Children are visited from last to first, so indexes stay valid if
					// CloseLogger removes nodes. Each logger's realtime capability is reset to
					// Null before it is closed.
					for(int j = connNode.Nodes.Count - 1; j >= 0; j--) {
						TreeNode node = connNode.Nodes[j];
						MainLogger loggerM = (MainLogger) node.Tag;
						loggerM.XDriver.RealtimeCapabilityStatus = BaseLoggerRealtimeKey.Null;
						node.Tag = loggerM;
						CloseLogger(node, connNode);
						Application.DoEvents();
					}

					// The connection driver is closed only after all its loggers, and then the
					// node and page button icons go back to Ready.
					Communication.CommsSingleton.CloseConnDriver(ref connNode);
					connNode.ImageIndex = connNode.SelectedImageIndex = (int) connM.XDriver.GetIconIndex(BaseConnectionIconIndexKey.Ready);
					PageConnectionsButtonImager(connNode.Text, (int) connM.XDriver.GetIconIndex(BaseConnectionIconIndexKey.PageReady));
				}
			}
			catch(Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgAndOutputFile, true);
			}
        }

		/// <summary>
		/// Applies the single-connection close sequence to every connection node, last to first.
		/// isUnloadingAllDrivers also sets the global flag that makes the USB handlers ignore
		/// events.
		/// </summary>
		private void CloseAllConnections(bool isUnloadingAllDrivers) {
			try {
				TRDrivers.TRDriver.TRDriverSingleton.IsUnloadingAllDrivers = isUnloadingAllDrivers;
				if(this.trNodes.Connections.Node != null && this.trNodes.Connections.Node.Nodes.Count > 0) {
					for(int i = this.trNodes.Connections.Node.Nodes.Count - 1; i >= 0; i--) {
						TreeNode connNode = this.trNodes.Connections.Node.Nodes[i];
						MainConnection connM = (MainConnection) connNode.Tag;
						System.Windows.Forms.DialogResult res = DialogResult.No;
						bool isNotBusy = false;
						connM.XDriver.XIsClosingConnection = true;
						connM.XDriver.XIsCancelledRetries = true;
						connNode.Tag = connM;
						for(int j = 0; j < Communication.CommsSingleton.CommsWaitCount; j++) {
							connM = (MainConnection) connNode.Tag;
							connM.XDriver.XIsClosingConnection = true;
							connM.XDriver.XIsCancelledRetries = true;
							connNode.Tag = connM;
							if(connM.XDriver.XCommsProcessStatus != CommsProcessKey.Idle || connM.XDriver.XIsRealtiming || connM.XDriver.XIsStatusUpdating) {
								System.Threading.Thread.Sleep(Communication.CommsSingleton.CommsWaitInterval);
							}
							else {
								isNotBusy = true;
								break;
							}
						}
						// When unloading all drivers, busy connections are closed without asking,
						// and Ready icon updates are skipped.
						if(!isNotBusy && !isUnloadingAllDrivers) {
							res = MBox.Show(this, this.myMessages.BusyQuery.ResourcedValue, connM.XDriver.LocalName + ": " + this.myMessages.Busy.ResourcedValue + ", " + connM.XDriver.XCommsProcessStatus.ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, true);
							Application.DoEvents();
						}
						else { res = DialogResult.Yes; }
						if(res == DialogResult.Yes) {
							connM.XDriver.XIsClosingConnection = true;
							connM.XDriver.XIsCancelledRetries = true;
							connNode.Tag = connM;
							if(connM.XWorkThread != null && connM.XWorkThread.IsAlive) { connM.XWorkThread.Join(Communication.CommsSingleton.CommsWaitInterval); }
							connM = (MainConnection) connNode.Tag;
							if(connM.XLoggerDriver != null) {
								connM.XLoggerDriver.IsCancelRetries = true;
								connM.XLoggerDriver = null;
								connNode.Tag = connM;
							}

							for(int j = connNode.Nodes.Count - 1; j >= 0; j--) {
								TreeNode node = connNode.Nodes[j];
								MainLogger loggerM = (MainLogger) node.Tag;
								loggerM.XDriver.RealtimeCapabilityStatus = BaseLoggerRealtimeKey.Null;
								node.Tag = loggerM;
								CloseLogger(node, connNode);
								Application.DoEvents();
							}

							Communication.CommsSingleton.CloseConnDriver(ref connNode);
							if(!isUnloadingAllDrivers) {
								connNode.ImageIndex = connNode.SelectedImageIndex = (int) connM.XDriver.GetIconIndex(BaseConnectionIconIndexKey.Ready);
								PageConnectionsButtonImager(connNode.Text, (int) connM.XDriver.GetIconIndex(BaseConnectionIconIndexKey.PageReady));
							}
						}
					}
				}
			}
			catch(Exception ex) {
				// Any exception stops the remaining closes. During a full unload it is not
				// reported; otherwise it goes to the message and output file.
				if(!isUnloadingAllDrivers) {
					Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgAndOutputFile, true);
				}
			}
		}
        #endregion
        #endregion
    }
}
