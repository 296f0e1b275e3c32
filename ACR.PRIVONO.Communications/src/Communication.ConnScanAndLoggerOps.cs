/*
 * Scans a connection for attached loggers and keeps its logger child nodes in step with what
 * answered, and also closes connection and logger drivers, shows logger status and help, applies
 * stored connection and logger settings, starts logger editing on a worker thread and renames a
 * site. The scan runs on a tree node whose Tag holds the MainConnection. It waits for realtime and
 * status work to stop, then tries each driver in a preferred list, once per network entry or once
 * in all, and collects each logger that identifies itself. It then compares those loggers with the
 * node's existing children, removes the missing ones, keeps the known ones and adds the new ones.
 * The scan re-reads the node's cancel and closing flags between steps, and it always hands its
 * result to ScanConnEnd.
 */
#region " Using "
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRPublic.TRMessageBox.Controls;
#endregion

namespace ACR.PRIVONO.Communications {
	public partial class Communication {
#region " Logger "
		#region " Scan Connection "
		/// <summary>
		/// Works on a clone of the node, so the live node's children stay unchanged during the
		/// scan; only ScanConnEnd receives the reconciled copy, the loggers to keep and the two
		/// warning flags.
		/// </summary>
		private void ScanConnNode(TreeNode threadedConnNode,ArrayList threadedPreferredList) {
			MainConnection mainConn=(MainConnection)threadedConnNode.Tag;
			bool isCancelledRetries=false;
			bool isClosingConnection=false;
			#region " Logger Nodes "
			// TreeNode.Clone copies the child nodes but shares each Tag, so the copy starts with
			// the previously known loggers as its children.
			TreeNode copyConnNode=(TreeNode)threadedConnNode.Clone();
			// Collects the MainLogger objects that survive the scan: existing ones for loggers
			// found again and fresh ones for new loggers.
			ArrayList workLoggerNodes=new ArrayList();
			#endregion
			#region " Preferred List "
			ArrayList selectedPreferredList=new ArrayList();
			#endregion
			#region " Show Warn Msg "
			// Set when at least one new logger is added; passed on to ScanConnEnd.
			bool isShowWarnMsg=false;
			// Set when SaveLoggerInfo reports either serial number warning for any identified
			// logger.
			bool isShowSerialWarnMsg=false;
			#region " Serial Numbers "
			bool isShowSerialNumberWarning=false;
			bool isHoldNewSerialMessages=false;
			bool isShowNewSerialNumberWarning=false;
			#endregion
			#endregion
			try {
				#region " Start Contact "
				mainConn.XDriver.XCommsProcessStatus=CommsProcessKey.Scanning;
				// The updated connection is written back to the Tag, and every later check reads
				// the connection from the Tag again.
				threadedConnNode.Tag=mainConn;
				#endregion
				copyConnNode.Tag=mainConn;
				#region " Wait Loop "
				// Polls at most CommsWaitCount times, sleeping CommsWaitInterval between checks,
				// and stops early once retries are cancelled or the connection is neither
				// realtiming nor status updating. If the count runs out, the scan goes ahead
				// anyway.
				for(int i=0;i<this.CommsWaitCount;i++) {
					mainConn=(MainConnection)threadedConnNode.Tag;
					isCancelledRetries=mainConn.XDriver.XIsCancelledRetries;
					if(isCancelledRetries||(!mainConn.XDriver.XIsRealtiming&&!mainConn.XDriver.XIsStatusUpdating)) {
						break;
					}
					Thread.Sleep(this.CommsWaitInterval);
				}
				#endregion
				#region " Ready to Scan "
				// Takes the cancel and closing flags again after the wait, because either may have
				// changed while the loop slept.
				mainConn=(MainConnection)threadedConnNode.Tag;
				isCancelledRetries=mainConn.XDriver.XIsCancelledRetries;
				isClosingConnection=mainConn.XDriver.XIsClosingConnection;
				#region " Private "
				if(!isCancelledRetries) {
					#region " Messages"
					// The resourced and default tags are built side by side, so every PromptMsg
					// call below receives both the localized and the default text.
					string useTag=threadedConnNode.Text+": "+this.myMessages.Scanning.ResourcedValue;
					string useTagDefault=threadedConnNode.Text+": "+this.myMessages.Scanning.DefaultValue;
					string msgResult="";
					string msgScanning="";
					string msgContactResult="";
					string msgTitle="";
					string msgTextResult="";
					#endregion
					MainConnection copyConn=(MainConnection)copyConnNode.Tag;
					#region " Loggers "
					MainLogger mainLogger;
					#region " Active "
					// A cleared clone of the connection node, used only as a holder for nodes of
					// loggers that answer during this scan.
					TreeNode activeLoggerNodes=(TreeNode)threadedConnNode.Clone();
					activeLoggerNodes.Nodes.Clear();
					#endregion
					#region " Connect "
					ArrayList allAvailableList=new ArrayList();
					// Makes sure GetAllAvailable is called at most once per scan, however many
					// drivers load networks.
					bool isAllAvail=false;
					#endregion
					#endregion
					#region " Preferred Lists "
					// An explicit list passed by the caller wins over the driver's stored list. If
					// both are null or empty, the list stays empty, no driver is tried, and the
					// reconciliation below removes every existing logger node.
					if(threadedPreferredList!=null&&threadedPreferredList.Count>0) {
						selectedPreferredList=threadedPreferredList;
					} else if(copyConn.XDriver.XPreferredList!=null&&copyConn.XDriver.XPreferredList.Count>0) {
						selectedPreferredList=copyConn.XDriver.XPreferredList;
					}
					#endregion
					#region " Connect "
					mainConn=(MainConnection)threadedConnNode.Tag;
					isCancelledRetries=mainConn.XDriver.XIsCancelledRetries;
					isClosingConnection=mainConn.XDriver.XIsClosingConnection;
					#region " Private "
					if(!isCancelledRetries) {
						#region " Connect "
						#region " Driver List "
						// Each entry names a logger driver. A probe logger is built for it first
						// to read its settings and networks. If InitializeLoggerDriver returns
						// null, that entry is skipped.
						for(int driverList=0;driverList<selectedPreferredList.Count;driverList++) {
							mainLogger=new MainLogger();
							mainLogger.XDriver=this.InitializeLoggerDriver(
								copyConn.XDriver,
								(string)selectedPreferredList[driverList]);
							if(mainLogger.XDriver!=null) {
								#region " Logger Settings "
								// Loads the stored connection and logger settings into the probe;
								// each per-network logger below copies them from it.
								SetInfoConnAndLogger(ref copyConn,ref mainLogger);
								#endregion
								#region " Private "
								mainConn=(MainConnection)threadedConnNode.Tag;
								isCancelledRetries=mainConn.XDriver.XIsCancelledRetries;
								isClosingConnection=mainConn.XDriver.XIsClosingConnection;
								if(isCancelledRetries) {
									break;
								}
								#region " Setup "
								ArrayList activeLoggerList=new ArrayList();
								ArrayList networkList=new ArrayList();
								string loggerListNetworked=GetNetworkedList(copyConn,(string)selectedPreferredList[driverList]);
								#region " ID Driver "
								string loggerName=mainLogger.XDriver.GetType().Name;
								string loggerType=loggerName;
								// loggerType is the display name from LoggerDriversHash and falls
								// back to the driver class name, while loggerName stays the class
								// name and is used for site flags and default text.
								if(TRDriver.TRDriverSingleton.LoggerDriversHash.ContainsKey(loggerName)) {
									loggerType=(string)TRDriver.TRDriverSingleton.LoggerDriversHash[loggerName];
								}
								#endregion
								int startInterval=0;
								bool isNetworkMode=false;
								bool isShowNetworks=Site.SiteSingleton.GetLoggerDriverIsFlag(loggerName,LoggerDriverIsKey.Network);
								bool isAllowStandalone=Site.SiteSingleton.GetLoggerDriverIsFlag(loggerName,LoggerDriverIsKey.Standalone);
								bool isLoadFromComFileNetwork=Site.SiteSingleton.GetLoggerDriverIsFlag(loggerName,LoggerDriverIsKey.LoadFromNetwork);
								#endregion
								#region " Scan "
								mainConn=(MainConnection)threadedConnNode.Tag;
								isCancelledRetries=mainConn.XDriver.XIsCancelledRetries;
								isClosingConnection=mainConn.XDriver.XIsClosingConnection;
								if(!isCancelledRetries) {
									#region " Network "
									if(isShowNetworks) {
										#region " Standalone "
										// Networks are detected live only when the driver is
										// flagged to load from network and the connection does not
										// use an exclusive list. The driver's filtered result is
										// merged into the stored comma-separated list.
										if(isLoadFromComFileNetwork) {
											#region " Detect Networks "
											// Network mode is set here even if nothing is found.
											// An empty list then gives zero passes, so this driver
											// makes no contact attempt.
											isNetworkMode=true;
											if(!copyConn.XDriver.XIsExclusiveList) {
												if(!isAllAvail) {
													allAvailableList=mainLogger.XDriver.GetAllAvailable();
													isAllAvail=true;
												}
												string loggerListTemp=mainLogger.XDriver.GetAvailable(allAvailableList);
												GetNetworkedListChecked(ref loggerListNetworked,loggerListTemp);
											}
											#endregion
										}
										#endregion
										#region " Networks "
										if(loggerListNetworked!=null&&loggerListNetworked.Length>0) {
											isNetworkMode=true;
											// Each comma-separated entry, trimmed, becomes one
											// network to contact; the startInterval counted here
											// is replaced just below.
											string[] networkedListTemp=loggerListNetworked.Split(new char[] { ',' });
											if(networkedListTemp!=null&&networkedListTemp.Length>0) {
												for(int element=0;element<networkedListTemp.Length;element++) {
													networkList.Add(networkedListTemp[element].Trim());
													startInterval++;
												}
											}
										}
										#endregion
									}
									#endregion
									#region " Setup Scan Run Loop "
									// Sets the number of passes, for example 3 for the list "A, B,
									// C" in network mode and 1 without it.
									if(isNetworkMode) {
										startInterval=networkList.Count;
									} else {
										startInterval=1;
									}
									#endregion
									MainLogger driverLogger=mainLogger;
									#region " Scan Loop "
									// The driverList test lets a quick autoscan end both this loop
									// and the driver loop at once, after it sets driverList to the
									// list count.
									for(int interval=0;interval<startInterval&&driverList<selectedPreferredList.Count;interval++) {
										#region " Private "
										mainConn=(MainConnection)threadedConnNode.Tag;
										isCancelledRetries=mainConn.XDriver.XIsCancelledRetries;
										isClosingConnection=mainConn.XDriver.XIsClosingConnection;
										if(isCancelledRetries) {
											break;
										}
										// Each pass builds a fresh driver instance, so every
										// network entry becomes its own MainLogger, and copies the
										// probe's connection and logger settings into it.
										mainLogger=new MainLogger();
										mainLogger.XConnInfo=driverLogger.XConnInfo;
										mainLogger.XLoggerInfo=driverLogger.XLoggerInfo;
										mainLogger.XDriver=this.InitializeLoggerDriver(
											copyConn.XDriver,
											(string)selectedPreferredList[driverList]);
										if(mainLogger.XDriver!=null) {
											#region " Setup "
											if(isAllowStandalone) {
												mainLogger.XDriver.RealtimeCapabilityStatus=BaseLoggerRealtimeKey.StandaloneAllowed;
											} else {
												mainLogger.XDriver.RealtimeCapabilityStatus=BaseLoggerRealtimeKey.StandaloneDenied;
											}
											if(isNetworkMode) {
												// Uses the text after the last space as the network
												// serial number. For example "ab cd" gives "cd".
												// With no space the index becomes 0, so the whole
												// entry is kept.
												string networkModeName=((string)networkList[interval]).Trim();
												int networkModeTrimIdx=networkModeName.LastIndexOf(" ")+1;
												if(networkModeTrimIdx>=0&&networkModeTrimIdx<networkModeName.Length) {
													networkModeName=networkModeName.Substring(networkModeTrimIdx);
												}
												mainLogger.XDriver.IsNetworkMode=true;
												mainLogger.XDriver.NetworkSerialNumber=networkModeName;
												mainLogger.XDriver.LoggerName=((string)networkList[interval]).Trim();
											} else {
												mainLogger.XDriver.IsNetworkMode=false;
											}
											#endregion
											#region " Logger Setting "
											// Settings are applied again only when the probe
											// carried logger settings text.
											if(mainLogger.XLoggerInfo!=null&&mainLogger.XLoggerInfo.Length>0) {
												SetInfoConnAndLogger(ref copyConn,ref mainLogger);
												SetInfoLogger(ref mainLogger,mainLogger.XLoggerInfo);
											}
											#endregion
											#region " Scanning Message "
											// The resourced text names loggerType and the default
											// text names the class name. In network mode both add
											// the entry and a pass counter such as "2 / 3".
											msgScanning=this.myMessages.ContactAttempt.ResourcedValue+" "+loggerType+">";
											msgResult=this.myMessages.ContactAttempt.DefaultValue+" "+loggerName+">";
											string loggerProper="";
											if(networkList.Count>0) {
												loggerProper=(string)networkList[interval];
												if(TRDriver.TRDriverSingleton.LoggerDriversHash.ContainsKey(loggerProper)) {
													loggerProper=(string)TRDriver.TRDriverSingleton.LoggerDriversHash[loggerProper];
												}
												int interval1Start=interval+1;
												msgScanning+=(string)networkList[interval]+", ";
												msgScanning+=interval1Start.ToString()+" / "+startInterval.ToString();
												msgResult+=(string)networkList[interval]+", ";
												msgResult+=interval1Start.ToString()+" / "+startInterval.ToString();
											}
											Preferences.PrefsSingleton.PromptMsg(useTagDefault,useTag,msgResult,msgScanning,OutputKey.Verbose);
											#endregion
											#region " Contact Loop "
											mainConn=(MainConnection)threadedConnNode.Tag;
											isCancelledRetries=mainConn.XDriver.XIsCancelledRetries;
											isClosingConnection=mainConn.XDriver.XIsClosingConnection;
											// The connection records the driver being contacted,
											// and the node is updated before the status call so
											// other readers of the Tag see it.
											mainConn.XLoggerDriver=mainLogger.XDriver;
											threadedConnNode.Tag=mainConn;
											if(!isCancelledRetries) {
												#region " Setup and Status "
												BaseContactResultKey baseResult;
												// One quick status read decides whether a logger is
												// present; only BaseContactResultKey.Success with a
												// non-empty LoggerName yields a node.
												baseResult=mainLogger.XDriver.GetLoggerStatus(
													BaseLoggerFileFrameKey.None,
													ParseOptionsKey.Quick,
													true);
												#region " Identified "
												if(baseResult==BaseContactResultKey.Success) {
													if(mainLogger.XDriver.LoggerName!=null&&mainLogger.XDriver.LoggerName.Length>0) {
														TreeNode copyLoggerNode;
														#region " Private "
														copyLoggerNode=null;
														#region " Logger Name "
														#region " Serial Number "
														string serialNumber;
														#region " Logger Name "
														serialNumber=mainLogger.XDriver.SerialNumber;
														loggerProper=mainLogger.XDriver.LoggerDescription;
														// The node label is the serial number, a space and
														// the description. SaveLoggerInfo may replace it
														// through ref and sets the three serial warning
														// flags.
														loggerProper=serialNumber+" "+loggerProper;
														#endregion
														Site.SiteSingleton.SaveLoggerInfo(
															ref isShowSerialNumberWarning,
															ref isHoldNewSerialMessages,
															ref isShowNewSerialNumberWarning,
															ref loggerProper,
															mainLogger.XDriver.LoggerName,
															loggerName);
														if(isShowSerialNumberWarning||isShowNewSerialNumberWarning) {
															isShowSerialWarnMsg=true;
														}
														#endregion
														#endregion
														mainLogger.XDriver.LoggerName=mainLogger.XDriver.LoggerName;
														mainLogger.XDriver.LocalName=loggerProper;
														// The new node's Tag carries the whole MainLogger,
														// so the reconciliation can read its LoggerName and
														// LocalName.
														copyLoggerNode=new TreeNode(mainLogger.XDriver.LocalName);
														copyLoggerNode.Tag=mainLogger;
														activeLoggerNodes.Nodes.Add(copyLoggerNode);
														// In quick autoscan the first identified logger ends
														// the whole scan, because driverList is pushed to
														// the list count.
														if(copyConn.XDriver.XAutoscanSetting==AutoscanKey.Quick) {
															driverList=selectedPreferredList.Count;
														}
														#endregion
													} else {
														// A logger that answered without a name is reported
														// under SerialNumber and falls to the default Failed
														// text in the switch below.
														baseResult=BaseContactResultKey.SerialNumber;
													}
												}
												msgContactResult=this.myMessages.ContactResult.ResourcedValue+" "+loggerType+">";
												msgTextResult=this.myMessages.ContactResult.DefaultValue+" "+loggerType+"> ("+baseResult.ToString()+") ";
												#region " Setup and Status Messages "
												// Success adds the label, the XML status length and
												// the equation pass note. EquationFail and XMLLength
												// add their own notes. Every other result,
												// SerialNumber included, adds Failed.
												switch(baseResult) {
													case BaseContactResultKey.Success: {
															msgContactResult+=loggerProper;
															msgTextResult+=loggerProper;
															msgContactResult+=", "+myMessages.XMLParsed.ResourcedValue+" ("+mainLogger.XDriver.RealtimeFrameLogger.XMLStatus.Length.ToString()+")";
															msgTextResult+=", "+myMessages.XMLParsed.DefaultValue+" ("+mainLogger.XDriver.RealtimeFrameLogger.XMLStatus.Length.ToString()+")";
															msgContactResult+=", "+myMessages.EquationInitializationPassed.ResourcedValue;
															msgTextResult+=", "+myMessages.EquationInitializationPassed.DefaultValue;
															break;
														}
													case BaseContactResultKey.EquationFail: {
															msgContactResult+=", "+myMessages.EquationInitializationFailed.ResourcedValue;
															msgTextResult+=", "+myMessages.EquationInitializationFailed.DefaultValue;
															break;
														}
													case BaseContactResultKey.XMLLength: {
															msgContactResult+=", "+myMessages.XMLLength.ResourcedValue+" ("+mainLogger.XDriver.RealtimeFrameLogger.XMLStatus.Length.ToString()+")";
															msgTextResult+=", "+myMessages.XMLLength.DefaultValue+" ("+mainLogger.XDriver.RealtimeFrameLogger.XMLStatus.Length.ToString()+")";
															break;
														}
													default: {
															msgContactResult+=myMessages.Failed.ResourcedValue;
															msgTextResult+=myMessages.Failed.DefaultValue;
															break;
														}
												}
												Preferences.PrefsSingleton.PromptMsg(useTagDefault,useTag,msgTextResult,msgContactResult,OutputKey.Verbose);
												#endregion
												#endregion
											}
											#endregion
										}
										#endregion
									}
									#endregion
								}
								#endregion
							}
						}
						#endregion
						#endregion
						#region " List Active "
						mainConn=(MainConnection)threadedConnNode.Tag;
						isCancelledRetries=mainConn.XDriver.XIsCancelledRetries;
						isClosingConnection=mainConn.XDriver.XIsClosingConnection;
						if(!isCancelledRetries) {
							/* need to remove these node's out of the copied connNode */
							string removed="";
							string current="";
							string newLogger="";
							// First pass: a previously known child survives only if some answering
							// logger has the same LoggerName, compared without regard to case
							// through ToUpper. Otherwise its realtime work is closed and the node
							// is removed.
							for(int t=1;t<=copyConnNode.Nodes.Count;t++) {
								int tIdx=t-1;
								bool isInactive=false;
								MainLogger loggerM2=(MainLogger)copyConnNode.Nodes[tIdx].Tag;
								for(int d=1;d<=activeLoggerNodes.Nodes.Count;d++) {
									int dIdx=d-1;
									MainLogger dataLoggerM=(MainLogger)activeLoggerNodes.Nodes[dIdx].Tag;
									if(dataLoggerM.XDriver.LoggerName.ToUpper()==loggerM2.XDriver.LoggerName.ToUpper()) {
										isInactive=true;
										break;
									}
								}
								if(!isInactive) {
									#region " Removed "
									if(removed.Length>0) {
										removed+=", ";
									}
									removed+=copyConnNode.Nodes[tIdx].Text;
									CloseRealtimeOrphans(copyConn.XDriver.ConnectionName,loggerM2.XDriver.LoggerName);
									copyConnNode.Nodes[tIdx].Remove();
									// Removing a node shifts the ones after it down by one. For
									// children A, B, C with B gone, t drops back to 1 after
									// removing B, and the next pass reads C at index 1.
									t--;
									#endregion
								}
							}
							// Second pass: an answering logger that matches a kept child reuses
							// that child's existing MainLogger, and the fresh one is dropped. A
							// logger with no match is new.
							for(int newIdx=1;newIdx<=activeLoggerNodes.Nodes.Count;newIdx++) {
								int newI=newIdx-1;
								bool isActive=false;
								MainLogger loggerM1=(MainLogger)activeLoggerNodes.Nodes[newI].Tag;
								for(int s=1;s<=copyConnNode.Nodes.Count;s++) {
									int sIdx=s-1;
									MainLogger logger1=(MainLogger)copyConnNode.Nodes[sIdx].Tag;
									if(loggerM1.XDriver.LoggerName.ToUpper()==logger1.XDriver.LoggerName.ToUpper()) {
										isActive=true;
										if(current.Length>0) {
											current+=", ";
										}
										current+=loggerM1.XDriver.LocalName;
										workLoggerNodes.Add(logger1);
										break;
									}
								}
								if(!isActive) {
									#region " Added "
									if(newLogger.Length>0) {
										newLogger+=", ";
									}
									newLogger+=loggerM1.XDriver.LocalName;
									isShowWarnMsg=true;
									// A new logger's data file path is the preferences data folder
									// joined with its LoggerName.
									loggerM1.XFilename=Preferences.PrefsSingleton.DataFolder+"\\"+loggerM1.XDriver.LoggerName;
									workLoggerNodes.Add(loggerM1);
									activeLoggerNodes.Nodes[newI].Tag=loggerM1;
									// Both icons come from the new logger's own driver before the
									// node joins the copied connection node.
									activeLoggerNodes.Nodes[newI].SelectedImageIndex=loggerM1.XDriver.GetIconIndex(BaseLoggerIconIndexKey.Logger);
									activeLoggerNodes.Nodes[newI].ImageIndex=loggerM1.XDriver.GetIconIndex(BaseLoggerIconIndexKey.Logger);
									copyConnNode.Nodes.Add(activeLoggerNodes.Nodes[newI]);
									#endregion
								}
							}
							// Stores the copied connection, with the settings applied during the
							// scan, on the node passed to ScanConnEnd.
							copyConnNode.Tag=copyConn;
							if(removed.Length>0) {
								removed=this.myMessages.Removed.ResourcedValue+" - "+removed;
								Preferences.PrefsSingleton.PromptMsg(useTagDefault,useTag,removed,removed,OutputKey.Verbose);
							}
							if(current.Length>0) {
								current=this.myMessages.Current.ResourcedValue+" : "+current;
								Preferences.PrefsSingleton.PromptMsg(useTagDefault,useTag,current,current,OutputKey.Verbose);
							}
							if(newLogger.Length>0) {
								newLogger=this.myMessages.New.ResourcedValue+" + "+newLogger;
								Preferences.PrefsSingleton.PromptMsg(useTagDefault,useTag,newLogger,newLogger,OutputKey.Verbose);
							}
						}
					}
					#endregion
					#endregion
				}
				#endregion
				#endregion
				#endregion
				#endregion
				#endregion
				// On a cancel that closes the connection, the copy loses all children, so
				// ScanConnEnd receives no loggers under it.
				if(isCancelledRetries) {
					#region " Show Cancel Result "
					if(isClosingConnection) {
						copyConnNode.Nodes.Clear();
					}
					#endregion
				}
			} catch(System.Exception myException) {
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			} finally {
				// Runs after success, cancel or exception, so the scan is always ended with
				// whatever was gathered up to that point.
				this.ScanConnEnd(copyConnNode,workLoggerNodes,isShowWarnMsg,isShowSerialWarnMsg);
			}
		}

		/// <summary>
		/// Resets the same realtiming and status updating flags that the scan's wait loop polls,
		/// and writes the connection back to the node's Tag.
		/// </summary>
		public void CloseConnDriver(ref TreeNode connNode) {
			try {
				MainConnection connM=(MainConnection)connNode.Tag;
				#region " Close Port "
				connM.XDriver.CloseConnection();
				#endregion
				#region " Clear "
				// Drops the reference to the connection's worker thread, such as the one
				// EditLoggerSetup starts; the thread itself is not stopped here.
				connM.XWorkThread=null;
				#endregion
				#region " Reset "
				connM.XDriver.XCommsProcessStatus=CommsProcessKey.Disconnected;
				connM.XDriver.XIsRealtiming=false;
				connM.XDriver.XIsStatusUpdating=false;
				#endregion
				connNode.Tag=connM;
			} catch(System.Exception myException) {
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		#endregion
#region " Logger Methods "
		#region " Close "
		/// <summary>
		/// Wraps the driver's cancel so that a failure is reported instead of escaping into
		/// CloseLoggerDriver's search loop.
		/// </summary>
		private void CancelLoggerBackupData(ref MainLogger loggerM) {
			try {
				loggerM.XDriver.CancelBackupData();
			} catch(System.Exception myException) {
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		#endregion
		/// <summary>
		/// Sets the driver's cancel flag and stops the first progress display whose LoggerID
		/// matches the logger name, compared without regard to case. BackupLoggerEnd always runs
		/// with CloseLogger. If no display matches, the args keep an empty LoggerName.
		/// </summary>
		public void CloseLoggerDriver(ref MainLogger loggerM) {
			BackUpFinishedArgs args=new BackUpFinishedArgs();
			args.LoggerName="";
			try {
				#region " Key Off "
				loggerM.XDriver.IsCancelRetries=true;
				foreach(ProgressDisplay progress1 in Communication.ProgressDisplays) {
					if(progress1.LoggerID.ToUpper()==loggerM.XDriver.LoggerName.ToUpper()) {
						CancelLoggerBackupData(ref loggerM);
						args.LoggerName=progress1.LoggerID;
						// The args report how far the backup got, the position out of the
						// display's maximum, and mark it as not successful.
						args.Position=progress1.Position;
						args.TotalDataSet=progress1.Maximum;
						args.Success=false;
						progress1.ProgressComplete(false);
						break;
					}
				}
				#endregion
			} catch(System.Exception myException) {
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			} finally {
				this.BackupLoggerEnd(BackupKey.CloseLogger,args);
			}
		}
		#endregion
#region " Data Methods "
		/// <summary>
		/// Returns true only when ShowStatusGUI completes without throwing; the panel area drawn is
		/// taken from the logger's StatusGUICoordinate.
		/// </summary>
		public bool DrawLoggerStatusGUI(BaseLogger bLogger,Panel canvas) {
			bool isDrawn=false;
			try {
				Rectangle sR=new Rectangle(0,0,688,300);
				sR=bLogger.StatusGUICoordinate;
				bLogger.ShowStatusGUI(canvas,sR);
				isDrawn=true;
			} catch(System.Exception myException) {
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return isDrawn;
		}

		public void ShowLoggerHelp(TreeNode loggerNode) {
			try {
				// The logger node's Tag must hold a MainLogger; any other Tag throws and is
				// reported.
				MainLogger loggerM=(MainLogger)loggerNode.Tag;
				loggerM.XDriver.ShowHelp();
				loggerNode.Tag=loggerM;
			} catch(System.Exception myException) {
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
#endregion
		#region " Common "
		/// <summary>
		/// Asks the connection driver for stored settings by the connection's local name and both
		/// driver class names. GetUpperBound(0) greater than 0 requires at least two entries: entry
		/// 0 is connection text for the logger driver and entry 1 is logger text.
		/// </summary>
		public void SetInfoConnAndLogger(ref MainConnection connM,ref MainLogger loggerM) {
			try {
				string[] info=connM.XDriver.InfoConnAndLogger(
					connM.XDriver.LocalName,
					loggerM.XDriver.GetType().Name,
					connM.XDriver.GetType().Name);
				if(info!=null&&info.GetUpperBound(0)>0) {
					#region " Conn "
					// A null or empty entry leaves the logger's current setting unchanged.
					if(info[0]!=null&&info[0].Length>0) {
						SetInfoConn(ref connM,ref loggerM,info[0]);
					}
					#endregion
					#region " Logger "
					if(info[1]!=null&&info[1].Length>0) {
						SetInfoLogger(ref loggerM,info[1]);
					}
					#endregion
				}
			} catch(System.Exception myException) {
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// The connection text is stored on the logger's driver; the connection itself is not
		/// changed here.
		/// </summary>
		private void SetInfoConn(ref MainConnection connM,ref MainLogger loggerM,string xmlInfo) {
			try {
				loggerM.XDriver.ConnInfo=xmlInfo;
			} catch(System.Exception myException) {
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		private void SetInfoLogger(ref MainLogger loggerM,string xmlInfo) {
			try {
				// Keeping the text on the MainLogger as well lets ScanConnNode copy it to each
				// per-network logger before that logger gets a driver.
				loggerM.XLoggerInfo=xmlInfo;
				loggerM.XDriver.SetLoggerInfo(xmlInfo);
			} catch(System.Exception myException) {
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		public void SetSiteAppAndDevice(ref TRPublic.SConnection siteX) {
			try {
				// Uses the same two-entry layout by the site's user name: entry 0 becomes AppInfo
				// and entry 1 becomes DeviceInfo, and an empty entry keeps the existing value.
				string[] infoReturn=Site.SiteSingleton.SiteInfoAppAndDevice(siteX.NameFromUser);
				if(infoReturn!=null&&infoReturn.GetUpperBound(0)>0) {
					if(infoReturn[0].Length>0) {
						siteX.AppInfo=infoReturn[0];
					}
					if(infoReturn[1].Length>0) {
						siteX.DeviceInfo=infoReturn[1];
					}
				}
			} catch(System.Exception myException) {
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		#endregion
		#region " Logger"
		#region " Edit"
		/// <summary>
		/// Packs the nodes and flag into a threader and runs EditLoggerSetupDisplay through it on a
		/// background thread, which does not keep the process alive. The thread is stored on the
		/// connection so CloseConnDriver can clear it.
		/// </summary>
		public void EditLoggerSetup(
			ref TreeNode argLoggerNode,
			ref TreeNode argConnNode,
			bool argIsClearLogger) {
			try {
				#region " Connection "
				MainConnection connM=(MainConnection)argConnNode.Tag;
				#endregion
				#region " Info "
				EditLoggerSetupThreader workThread=new EditLoggerSetupThreader();
				workThread.LoggerNode=argLoggerNode;
				workThread.ConnNode=argConnNode;
				workThread.IsClearLogger=argIsClearLogger;
				#endregion
				#region " Threading "
				workThread.StartDelegate=new StartEditLoggerSetupDelegate(EditLoggerSetupDisplay);
				connM.XWorkThread=new Thread(new ThreadStart(workThread.StartDisplay));
				connM.XWorkThread.IsBackground=true;
				connM.XWorkThread.Start();
				#endregion
				#region " Update Settings "
				argConnNode.Tag=connM;
				#endregion
			} catch(System.Exception myException) {
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Runs on the worker thread and moves the connection into editing unless retries are
		/// cancelled; EditLoggerSetupEnd runs afterwards in every case.
		/// </summary>
		private void EditLoggerSetupDisplay(
			ref TreeNode threadedLoggerNode,
			ref TreeNode threadedConnNode,
			bool isClearLogger) {
			try {
				#region " Dev Setup "
				MainConnection connM=(MainConnection)threadedConnNode.Tag;
				if(!connM.XDriver.XIsCancelledRetries) {
					connM.XDriver.XCommsProcessStatus=CommsProcessKey.EnterEditing;
					threadedConnNode.Tag=connM;
				}
				#endregion
			} catch(System.Exception myException) {
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			} finally {
				this.EditLoggerSetupEnd(ref threadedLoggerNode,ref threadedConnNode,isClearLogger);
			}
		}
		#endregion
		#endregion
		#endregion
#region " Site "
		/// <summary>
		/// Asks for a new name and applies it only when the dialog returns OK with non-empty text
		/// and ResetSiteName succeeds. It always reports the result, defaulting to failed. Returns
		/// whether the rename happened.
		/// </summary>
		public bool RenameSite(ref TreeNode selectedNode,string originalName) {
			bool isRenamed=false;
			try {
				string notePassed=this.myMessages.Rename.DefaultValue;
				string noteResults=this.myMessages.Rename.ResourcedValue;

				string noteItemChange=this.myMessages.RenameItem.ResourcedValue;

				string noteSiteName=originalName;
				string noteItemPassed=notePassed+": "+this.myMessages.Failed.DefaultValue;
				string noteItemResults=noteResults+": "+this.myMessages.Failed.ResourcedValue;
				string inputName="";
				// Input is limited to 30 characters, and the site's invalid characters are passed
				// to the input box.
				int inputNameLength=30;
				#region " Rename "
				// Turns off the realtime top-most state so the dialog can come to the front; the
				// finally block turns it back on whatever happens.
				Preferences.PrefsSingleton.RealtimeTopMostOff();
				InputBox inputReturn=new InputBox(
					noteResults,
					noteItemChange,
					inputName,
					inputNameLength,
					Site.SiteSingleton.InvalidSiteChars);
				if(inputReturn.ShowDialog()==DialogResult.OK) {
					// Lets pending window messages run after the dialog closes and before the
					// rename work starts.
					Application.DoEvents();
					if(inputReturn.textBox1.Text.Length>0) {
						inputName=inputReturn.textBox1.Text;
						isRenamed=Site.SiteSingleton.ResetSiteName(inputName,originalName);
						if(isRenamed) {
							// The node's Tag holds the site's SConnection; its NameFromUser and
							// the node text both take the new name, and the message then names the
							// new site.
							SConnection connSite=(SConnection)selectedNode.Tag;
							connSite.NameFromUser=inputName;
							selectedNode.Text=inputName;
							selectedNode.Tag=connSite;

							noteItemPassed=notePassed+": "+this.myMessages.Passed.DefaultValue;
							noteItemResults=noteResults+": "+this.myMessages.Passed.ResourcedValue;
							noteSiteName=inputName;
						}
					}
				}
				inputReturn.Dispose();
				Preferences.PrefsSingleton.PromptMsg(noteSiteName,noteSiteName,noteItemPassed,noteItemResults,OutputKey.Verbose);
				#endregion
			} catch(System.Exception myException) {
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			} finally {
				Preferences.PrefsSingleton.RealtimeTopMostOn();
			}
			return isRenamed;
		}
#endregion
	}
}
