/*
 * Runs a logger backup from the UI side and refreshes the sites tree from the stored site list.
 * BackupLoggerNode works on a logger tree node and a connection tree node, and their Tag objects
 * hold the shared state. It waits for realtime or status work on the connection to finish, builds
 * the target .dlf filename and titles, and queries the logger. It then checks that the logger
 * holds enough readings, either prepares an append to an existing contiguous file or asks the user
 * for a range in the backup settings dialog, starts the download, and always invokes
 * BackupLoggerEnd. DisplayLoggerBackupProgress shows a cancellable progress window near the
 * cursor, and BackupLoggerCompleted logs the position reached. LoadSites starts a thread that
 * merges the stored connections into a copy of the sites node by case-insensitive name and hands
 * the copy to LoadSitesEnd.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;
using System.Threading;

using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRDrivers;

namespace ACR.PRIVONO.Communications
{
	public partial class Communication
	{
		#region backup

		/// <summary>
		/// Both nodes are passed by ref, and their Tag objects are read and written back around
		/// each step, so the caller's nodes end up holding the updated logger and connection
		/// objects. The finally block invokes BackupLoggerEnd once per call, and it reports Started
		/// only when the driver said the download began.
		/// </summary>
		public void BackupLoggerNode(
			ref TreeNode threadedLoggerNode, 
			ref TreeNode threadedConnNode
		) {
			// Only StartBackupData sets this flag, and the finally block reports from it, so every
			// early exit (cancel, contact error, exception) is reported as FailedToStart.
			bool wasBackupStarted = false;
			bool wasUserCancelled = false;

			// Carries the logger name, which is set as soon as the logger object is read. It also
			// carries the reading total, but only after a successful start.
			BackUpFinishedArgs e = new BackUpFinishedArgs();

			try {
				MainLogger loggerM = (MainLogger)threadedLoggerNode.Tag;
				MainConnection connM = (MainConnection)threadedConnNode.Tag;

				e.LoggerName = loggerM.XDriver.LoggerName;

				// Update communication process status message
				connM.XDriver.XCommsProcessStatus = CommsProcessKey.BackingUp;
				// Writing the object back into Tag makes the BackingUp status visible to any code
				// that reads the connection node.
				threadedConnNode.Tag = connM;

				// Check if realtiming is still in progress
				for (int i = 0; i < CommsWaitCount; i++) {
					// Get existing instance of connection main
					connM = (MainConnection)threadedConnNode.Tag;
					// The Tag is read again on every pass, so a cancel or a change in realtime or
					// status work stored in the node by other code is seen. The loop waits about
					// CommsWaitCount times CommsWaitInterval at most, and then carries on even if
					// that work is still running.
					wasUserCancelled = connM.XDriver.XIsCancelledRetries;

					if (wasUserCancelled) {
						wasUserCancelled = true;
						break;
					}
					if (connM.XDriver.XIsRealtiming || connM.XDriver.XIsStatusUpdating) {
						Thread.Sleep(CommsWaitInterval);
					} else {
						break;
					}
				}

				// Get existing instance of connection main
				connM = (MainConnection)threadedConnNode.Tag;
				// Checked again after the loop, because the loop can also end by running out of
				// tries. Only a cancel stops the backup at this point.
				wasUserCancelled = connM.XDriver.XIsCancelledRetries;

				// Proceed with backing up logger if comm is not cancelled
				if (!wasUserCancelled) {
					// Show wait cursor before contact attempt
					Cursor.Current = Cursors.WaitCursor;

					// These start as the current time and zero. They are replaced from the driver
					// only when the logger passes the capability check.
					DateTime startLoggerM = System.DateTime.UtcNow;
					DateTime endLoggerM = System.DateTime.UtcNow;
					double sampleRate = 0;
					uint totalReadings = 0;

					// isProceed holds the result of GetBackupPartialSettings, which is true only
					// when the user changed the range of a partial-capable logger.
					// isShowSettingsDialog is set by the contiguous check to force the settings
					// dialog even when the PartialBackup preference is off.
					bool isProceed = false; 
					bool isContiguous = false;

					bool isPartial = false;
					bool isShowSettingsDialog = false;
					bool isCapable = false;

					string message = "";
					string errorDefault = "";
					string errorResource = "";
					// Every error and cancel prompt in this method uses the BackupCancelled
					// caption.
					string strCaption = myMessages.BackupCancelled.DefaultValue;
					string strCaptionTr = myMessages.BackupCancelled.ResourcedValue;

					string path = Preferences.PrefsSingleton.DataFolder;
					string extension = ".dlf";
					
					// message is used as the file path being built. The data folder gets a
					// trailing backslash, so C:\Data becomes C:\Data\ before the file name is
					// appended.
					if (!path.EndsWith(@"\")) {
						message = path + @"\";
					} else {
						message = path;
					}

					// Set the GraphSubTitle and GraphTitle for MainLogger, but default import to logger name and local name
					string strBackUpGraphTitle = "";
					string strBackUpSubTitle = "";


					// With contiguous backup on, the driver's stored title, subtitle and filename
					// are reused. Any that are empty are filled in with the local name, the logger
					// name, and the data folder plus logger name plus .dlf. The filled-in values
					// are saved back on the driver, so later backups target the same file.
					if ( loggerM.XDriver.IsContiguousBackupOn) {
						if (loggerM.XDriver.GraphTitle != null && loggerM.XDriver.GraphTitle.Length > 0) {
							strBackUpGraphTitle = loggerM.XDriver.GraphTitle;
						} else {
							strBackUpGraphTitle = loggerM.XDriver.LocalName;
							loggerM.XDriver.GraphTitle = strBackUpGraphTitle;
						}
						if (loggerM.XDriver.GraphSubtitle != null && loggerM.XDriver.GraphSubtitle.Length > 0) {
							strBackUpSubTitle = loggerM.XDriver.GraphSubtitle;
						} else {
							strBackUpSubTitle = loggerM.XDriver.LoggerName;
							loggerM.XDriver.GraphSubtitle = strBackUpSubTitle;
						}
						if (loggerM.XDriver.GraphFilename != null && loggerM.XDriver.GraphFilename.Length > 0) {
							message = loggerM.XDriver.GraphFilename;
						} else {
							message = message + loggerM.XDriver.LoggerName + extension;
							loggerM.XDriver.GraphFilename = message;
						}

					} else {
						// Otherwise each backup gets a new file. The title is the local name, and
						// the subtitle is the local name followed by the local time in brackets as
						// year-month-day hour.minute.second, with no zero padding. The file name
						// is that subtitle plus .dlf in the data folder.
						strBackUpSubTitle = strBackUpGraphTitle = loggerM.XDriver.LocalName;
						strBackUpSubTitle = strBackUpSubTitle + 
							" (" + DateTime.UtcNow.ToLocalTime().Year.ToString() +
							"-" + DateTime.UtcNow.ToLocalTime().Month.ToString() +
							"-" + DateTime.UtcNow.ToLocalTime().Day.ToString() +
							" " + DateTime.UtcNow.ToLocalTime().Hour.ToString() +
							"." + DateTime.UtcNow.ToLocalTime().Minute.ToString() +
							"." + DateTime.UtcNow.ToLocalTime().Second.ToString();
						strBackUpSubTitle += ")";

						message = message + strBackUpSubTitle + extension;
					}

					// These X values are what the settings dialog shows. The contiguous check
					// overwrites them with the driver's stored filename and titles.
					loggerM.XFilename = message;
					loggerM.XGraphTitle = strBackUpGraphTitle;
					loggerM.XSubTitle = strBackUpSubTitle;

					// Create GraphFrame anyway, either with cft file, or new instance
					loggerM.XDriver.GraphFrame = new CFileFrame();

					// Attempt to communicate with logger
					BaseContactResultKey commResult = loggerM.XDriver.GetLoggerStatus(BaseLoggerFileFrameKey.Backup, ParseOptionsKey.NoSave, false);

					// Only Success goes on to the capability check. Every other result picks a
					// message pair that is shown further down, and isCapable stays false, so no
					// download is tried.
					switch (commResult) {
						case BaseContactResultKey.Success:
							isCapable = BackupLoggerGetIsCapable(loggerM);
							break;
						case BaseContactResultKey.ContactFailure:
							errorDefault = myMessages.ContactFailure.DefaultValue;
							errorResource = myMessages.ContactFailure.ResourcedValue;
							break;
						case BaseContactResultKey.UnrecognisedFailure:
							errorDefault = myMessages.UnmatchedFailure.DefaultValue;
							errorResource = myMessages.UnmatchedFailure.ResourcedValue;
							break;
						case BaseContactResultKey.ParsingFailure:
							errorDefault = myMessages.ParsedFailure.DefaultValue;
							errorResource = myMessages.ParsedFailure.ResourcedValue;
							break;
						default:
							errorDefault = myMessages.StatusFailure.DefaultValue;
							errorResource = myMessages.StatusFailure.ResourcedValue;
							break;
					}

					// Proceed only if logger is capable of partial download
					if (isCapable) {
						// The logger's own time range, reading count and sample rate become the
						// defaults for the download range and the total reported to
						// BackupLoggerEnd.
						startLoggerM = loggerM.XDriver.TimeStart;
						endLoggerM = loggerM.XDriver.TimeEnd;
						totalReadings = loggerM.XDriver.NumberOfReadings;
						sampleRate = loggerM.XDriver.SampleRate;

						// Get values if logger settings and backup settings are contiguous
						if (loggerM.XDriver.IsContiguousBackupOn) {
							// This call may move startLoggerM forward to just after the end of the
							// existing file. It can also clear isCapable when there is nothing new
							// to append. endLoggerM is passed by value and does not change.
							isContiguous = GetBackupContiguousSettings(
								ref loggerM, ref isCapable, ref isShowSettingsDialog,
								ref startLoggerM, endLoggerM
							);
						}

						// Proceed with further checking if logger is not contiguous
						if (isCapable && !isContiguous) {
							// Check if backup form can be partially downloaded
							if (Preferences.PrefsSingleton.PartialBackup || isShowSettingsDialog) {
								// Show arrow cursor when form is shown
								Cursor.Current = Cursors.Default;

								// Get values from the user
								isProceed = GetBackupPartialSettings(
									ref loggerM, threadedLoggerNode, ref isCapable, ref isPartial,
									ref startLoggerM, ref endLoggerM, sampleRate
								);

								// Go back use wait cursor after form is closed
								Cursor.Current = Cursors.WaitCursor;
							}

						}

						// Check again if the user cancelled or aborted backup
						if (isCapable) {
							// Update communication process status
							connM.XDriver.XCommsProcessStatus = CommsProcessKey.BackupStarting;
							// Stored so the BackupStarting status is visible. The wait below
							// repeats the first one, since time may have passed while the dialogs
							// were open.
							threadedConnNode.Tag = connM;

							// Check if realtiming is still in progress
							for (int i = 0; i < CommsWaitCount; i++) {
								connM = (MainConnection)threadedConnNode.Tag;
								wasUserCancelled = connM.XDriver.XIsCancelledRetries;
								if (wasUserCancelled || (!connM.XDriver.XIsRealtiming && !connM.XDriver.XIsStatusUpdating)) {
									break;
								}
								Thread.Sleep(CommsWaitInterval);
							}

							// Get existing instance of connection main
							connM = (MainConnection)threadedConnNode.Tag;
							wasUserCancelled = connM.XDriver.XIsCancelledRetries;

							// Proceed with starting the download process if comm is not cancelled
							if (!wasUserCancelled) {	
								// The session flag is set before StartBackupData.
								// BackupLoggerFailedToStart clears it again.
								connM.XDriver.IsBackupSession = true;

								// A ranged download is requested in two cases: the contiguous
								// check succeeded (this includes when no file exists yet), or the
								// user changed the range of a partial-capable logger. In every
								// other case the whole logger is downloaded.
								if (isContiguous || (isPartial && isProceed)) {
									wasBackupStarted = loggerM.XDriver.StartBackupData(startLoggerM, endLoggerM);
								} else {
									wasBackupStarted = loggerM.XDriver.StartBackupData();
								}
							}

							// A cancel during the second wait also leaves wasBackupStarted false,
							// so it is reported as a start failure too.
							if (!wasBackupStarted) {
								errorDefault = myMessages.BackupStartFailure.DefaultValue;
								errorResource = myMessages.BackupStartFailure.ResourcedValue;
							} else {
								// Only a started backup records the reading total, which
								// BackupLoggerCompleted later prints after the slash of its
								// position.
								e.TotalDataSet = totalReadings;
							}

						} else {
							// Reached when the contiguous check or the settings dialog cleared
							// isCapable, for example when the dialog was closed without choosing
							// to proceed.
							Preferences.PrefsSingleton.PromptMsg(
								strCaption, strCaptionTr, 
								myMessages.UserCancelled.DefaultValue, myMessages.UserCancelled.ResourcedValue, 
								OutputKey.Normal
							);
						}
					}

					// errorResource is set only when contact failed or the download did not start.
					// A reading shortfall was already reported by BackupLoggerIsIncapableMsg and
					// leaves it empty.
					if (errorResource.Length > 0) {

						Preferences.PrefsSingleton.PromptMsg(
							strCaption, strCaptionTr, errorDefault, errorResource, OutputKey.Normal
						);

						MBox.Show(errorResource, strCaptionTr, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
					}

					// Update existing instance of connection main
					threadedConnNode.Tag = connM;

					// Written back so the node keeps the filename, titles and times set above.
					threadedLoggerNode.Tag = loggerM;

				}    // end if ( ! wasUserCancelled )
			} catch (Exception ex) {
				// Exceptions are reported and not rethrown, and the finally block still invokes
				// BackupLoggerEnd.
				Preferences.PrefsSingleton.PromptErrorMsg (
					ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name
				);
			} finally {
				// Resetting the cursor here means a wait cursor set before contact or after the
				// dialog does not stay on after an error.
				Cursor.Current = Cursors.Default;


					if (wasBackupStarted == false) {
						BackupLoggerEnd.Invoke(BackupKey.FailedToStart, e);
					} else {
						BackupLoggerEnd.Invoke(BackupKey.Started, e);
					}

			}
		}

		// Verify if logger and its settings (start and end dates) are contiguous (no gaps)
		private bool GetBackupContiguousSettings(
			ref MainLogger loggerM,
			ref bool isBackupProceed,
			ref bool isForceBackupSettingsForm,
			ref System.DateTime startTime,
			System.DateTime endTime
		) {
			// Returns true when an append is possible, or when no file exists yet under
			// GraphFilename. Every mismatch returns false and sets isForceBackupSettingsForm, so
			// the caller opens the settings dialog, where another filename or an overwrite can be
			// chosen.
			bool isContiguous = false;

			// Get existing file info 
			Preferences.StruDLFTRWInfo dfi;

			// The existing file's samples times channels is compared against this capacity.
			double fileCapacity = loggerM.XDriver.UserCapacity;
			double fileSamples = 0;

			// Always true here, so each warning goes to both the prompt log and a message box.
			bool isShowMessage = true;

			try {
				// Set default values.
				// In case prompted values do not match, and user OKs to proceed
				loggerM.XFilename = loggerM.XDriver.GraphFilename;
				loggerM.XGraphTitle = loggerM.XDriver.GraphTitle;
				loggerM.XSubTitle = loggerM.XDriver.GraphSubtitle;

				// Check if Graph filename exits
				if (Preferences.PrefsSingleton.GetDataFileInfo(loggerM.XDriver.GraphFilename.ToUpper(), out dfi)) {
					// Check if only one logger in graph
					if (dfi.Loggers.Count == 1) {
						// The file is appended to only when it holds exactly one logger and that
						// logger's serial number matches this driver's, compared as strings.
						Preferences.StruDLFTRWInfo.StruDLFTRWLogger dlrl = (Preferences.StruDLFTRWInfo.StruDLFTRWLogger)dfi.Loggers[0];

						// Check if serial numbers match
						if (dlrl.SerialNumber.ToString() == loggerM.XDriver.SerialNumber) {
							// Example: 1000 samples on 4 channels gives 4000, which passes a
							// UserCapacity of 5000 but fails one of 4000.
							fileSamples = dlrl.Samples * dlrl.Channels.Count;

							// Check if sample capacity has reached user capacity
							if (fileSamples < fileCapacity) {

								// Check if local start date falls within the data file dates
								if (startTime >= dlrl.StartTime && startTime <= dlrl.EndTime) {

									// Check if endTime has extended local end time
									DateTime dtNextTime = dlrl.EndTime.AddSeconds(loggerM.XDriver.SampleRate);

									// The first new reading falls one sample interval after the
									// file's last one, with SampleRate used as seconds. For
									// example, with SampleRate 60 and a file ending at 10:00:00,
									// this is 10:01:00. The download starts there only if the
									// logger's end time is later.
									if (dtNextTime < endTime) {						
										loggerM.XStartTime = startTime = dtNextTime;

										// Set isCongiguous = true
										isContiguous = loggerM.XDriver.GraphFrameLogger.IsContiguous = true;

									} else {
										// No newer readings exist, so the shortfall message shows
										// 0 of 1, the backup is stopped, and isContiguous stays
										// false.
										BackupLoggerIsIncapableMsg(loggerM.XDriver.LocalName, 0, 1, isShowMessage);
										isBackupProceed = false;
									}

								} else {
									Preferences.PrefsSingleton.PromptMsg(
										loggerM.XDriver.LocalName, 
										"Dates do not match up! Select a different filename or overwrite.",
										OutputKey.Normal
									);

									if (isShowMessage) {										
										MBox.Show(
											"Dates do not match up! Select a different filename or overwrite.", 
											loggerM.XDriver.LocalName, MessageBoxButtons.OK, MessageBoxIcon.Warning, false
										);
									}

									// Show backup settings form, and force enable overwrite button
									isForceBackupSettingsForm = true;
								}

							} else {
								Preferences.PrefsSingleton.PromptMsg(
									loggerM.XDriver.LocalName, 
									"The contiguous graph already contains " + fileSamples.ToString("N0") + 
									" readings! The limit is " + fileCapacity.ToString("N0") +
									" Select a different filename or overwrite.",
									OutputKey.Normal
								);

								if (isShowMessage) {										
										MBox.Show(
											"The contiguous graph already contains " + fileSamples.ToString("N0") + 
											" readings! The limit is " + fileCapacity.ToString("N0") + 
											" Select a different filename or overwrite.",
											loggerM.XDriver.LocalName, MessageBoxButtons.OK, MessageBoxIcon.Warning, false
									);
								}

								// Show backup settings form, and force enable overwrite button
								isForceBackupSettingsForm = true;
							}
						} else {
							Preferences.PrefsSingleton.PromptMsg(
								loggerM.XDriver.LocalName, 
								"The data file belongs to a different logger! Select a different filename or overwrite.",
								OutputKey.Normal
							);

							if (isShowMessage) {
								MBox.Show(
									"The data file belongs to a different logger! Select a different filename or overwrite.", 
									loggerM.XDriver.LocalName, MessageBoxButtons.OK, MessageBoxIcon.Warning, false
								);
							}

							// Show backup settings form, and force enable overwrite button
							isForceBackupSettingsForm = true;
						}
					} else {
						Preferences.PrefsSingleton.PromptMsg(
							loggerM.XDriver.LocalName, 
							"The data file holds more than one logger! Select a different filename or overwrite.",
							OutputKey.Normal
						);

						if (isShowMessage) {
							MBox.Show(
								"The data file holds more than one logger! Select a different filename or overwrite.", 
								loggerM.XDriver.LocalName, MessageBoxButtons.OK, MessageBoxIcon.Warning, false
							);
						}

						// Show backup settings form, and force enable overwrite button
						isForceBackupSettingsForm = true;
					}

				} else {
					// With no existing file, the backup writes a new one, and this counts as
					// contiguous.
					isContiguous = true;
				}

			} catch (Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg (
					ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name
				);

			}

			// An exception leaves isContiguous false, and the ref flags keep whatever they had
			// been set to so far.
			return isContiguous;
		}

		// Get backup information from user
		private bool GetBackupPartialSettings(
			ref MainLogger loggerM,
			TreeNode threadedLoggerNode, 
			ref bool isBackupProceed,
			ref bool isPartial,
			ref System.DateTime startTime,
			ref System.DateTime endTime,
			double sampleRate
		) {
			// The caller receives this as isProceed.
			bool isShowSettingsDialog = false;

			try {
				DateTime dtOrigStart, dtOrigEnd;

				// Cleared first, so an exception before the dialog returns counts as not
				// proceeding.
				loggerM.XIsBackupProceed = isBackupProceed = false;

				isPartial = loggerM.XDriver.IsPartialBackupCapable;
				// The original start and end are kept to detect whether the user edited the range.
				dtOrigStart = loggerM.XStartTime = startTime;
				dtOrigEnd = loggerM.XEndTime = endTime;

				// Blocks until the dialog closes, marshalling to the UI thread if needed, and
				// leaves the user's choices in loggerM.
				DisplayLoggerBackupSettings(ref loggerM, threadedLoggerNode, sampleRate, loggerM.XDriver.IsPartialBackupCapable);

				isBackupProceed = loggerM.XIsBackupProceed;
				startTime = loggerM.XStartTime;
				endTime = loggerM.XEndTime;

				// Check for partial settings
				if (isPartial) {
					// Example: if the user moves the end of a partial-capable logger earlier, this
					// returns true and the caller asks for a ranged download. An unchanged range
					// returns false, and the whole logger is read.
					if (dtOrigStart != startTime || dtOrigEnd != endTime) {
						isShowSettingsDialog = true;
					}
				}

			} catch (Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg (
					ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name
				);
			}

			return isShowSettingsDialog;
		}

		// Check if the logger is capable of backup based on the number of samples produced
		private bool BackupLoggerGetIsCapable(MainLogger loggerM) {

			bool isCapable = false;

			try {
				uint totalSamples = 0;
				ushort totalChannels = 0;
				double totalSeconds = 0;

				totalSamples = loggerM.XDriver.NumberOfReadings;
				totalChannels = loggerM.XDriver.NumberOfActiveChannels;
				// Readings are divided by active channels to get readings per channel before
				// comparing with MinimumBackupSamples. For example, 1200 readings on 4 channels
				// gives 300.
				totalSeconds = Convert.ToDouble(totalSamples)/Convert.ToDouble(totalChannels);
										
				// Download backup only if logger has stored more than minumum needed
				if (totalSeconds >= Communication.MinimumBackupSamples) {
					isCapable = true;
				} else {
					// The shortfall message is always shown in a message box here.
					BackupLoggerIsIncapableMsg(
						loggerM.XDriver.LocalName, totalSeconds, Communication.MinimumBackupSamples, true
					);
				}
			} catch (Exception ex) {
				
				Preferences.PrefsSingleton.PromptErrorMsg (
					ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name
				);
			}

			return isCapable;
		}

		// Tell user what the reading requirements are and if the unit can be downloaded
		private void BackupLoggerIsIncapableMsg(
			string argLoggerLocalName, 
			double argNumberOfSamples, 
			double argNumberRequired, 
			bool isShowMessage
		) {
			try {
				// The local name is prefixed so the caption identifies the logger. The
				// NumberOfSamples template gets the current and required counts as its two format
				// arguments.
				string errorDefault = argLoggerLocalName +  ": " + myMessages.NotEnoughSamples.DefaultValue;
				string errorResource = argLoggerLocalName + ": " + myMessages.NotEnoughSamples.ResourcedValue;
				string strDisplayD = myMessages.NumberOfSamples.DefaultValue;
				string strDisplayT = myMessages.NumberOfSamples.ResourcedValue;

				strDisplayD = string.Format(strDisplayD, argNumberOfSamples.ToString(), argNumberRequired.ToString());
				strDisplayT = string.Format(strDisplayT, argNumberOfSamples.ToString(), argNumberRequired.ToString());

				Preferences.PrefsSingleton.PromptMsg (
					errorDefault, errorResource, 
					strDisplayD, strDisplayT, OutputKey.Normal
				);
				if (isShowMessage) {
					MBox.Show(strDisplayT, errorResource, MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
				}
				
			} catch (Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg (
					ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name
				);
			}
		}

		// Clear the backup session flag on the connection
		public void BackupLoggerFailedToStart(ref MainLogger loggerM, ref MainConnection connM) {
			try {
				// Undoes the IsBackupSession flag that BackupLoggerNode set before starting.
				connM.XDriver.IsBackupSession = false;
			} catch (Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg(
					ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name
				);
			}
		}

		// Report the backup position once the backup has completed
		public void BackupLoggerCompleted(BackUpFinishedArgs lgargs) {
			try {
				string strPosition = myMessages.BackupPosition.DefaultValue;
				string strPositionTr = myMessages.BackupPosition.ResourcedValue;

				// Example text: the prefix, then Logger1:500/1200. Here 500 is the position
				// reached and 1200 is the TotalDataSet recorded when the backup started.
				strPosition = strPosition + " " + lgargs.LoggerName + ":" + lgargs.Position + "/" + lgargs.TotalDataSet;
				strPositionTr = strPositionTr + " " + lgargs.LoggerName + ":" + lgargs.Position + "/" + lgargs.TotalDataSet;

				Preferences.PrefsSingleton.PromptMsg(
					myMessages.BackupComplete.DefaultValue, myMessages.BackupComplete.ResourcedValue, 
					strPosition, strPositionTr, OutputKey.Normal
				);

			} catch (Exception ex) {

				Preferences.PrefsSingleton.PromptErrorMsg (
					ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name
				);
			}
		}

		#endregion backup

		#region Backup progress bar


		// Show pbar with backup settings form.
		private void DisplayLoggerBackupSettings(
			ref MainLogger loggerM, 
			TreeNode loggerNode,
			double sampleRate, 
			bool partialBackup
		) {
			try {
				// When called off the UI thread, this method posts itself to the main form's
				// thread and blocks on the wait handle until the dialog closes. On the UI thread
				// it shows the form directly.
				if (Preferences.PrefsSingleton.FormMain.InvokeRequired) {
					IAsyncResult result = Preferences.PrefsSingleton.FormMain.BeginInvoke(
						new DisplayLoggerBackupSettingsDelegate(this.DisplayLoggerBackupSettings), 
						new object[] { loggerM, loggerNode, sampleRate, partialBackup }
					);
					result.AsyncWaitHandle.WaitOne();
					Preferences.PrefsSingleton.FormMain.EndInvoke(result);
				} else {
					DisplayLoggerBackupSettingsForm(ref loggerM, loggerNode, sampleRate, partialBackup);
				}
			} catch (Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg (
					ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name
				);
			}
		}

		// Show pbar with backup settings form.
		private void DisplayLoggerBackupSettingsForm(
			ref MainLogger loggerM, 
			TreeNode loggerNode,
			double sampleRate, 
			bool partialBackup
		) {

			BackupDisplay bd = new BackupDisplay(
				loggerM, loggerNode, sampleRate, partialBackup, 
				myMessages.NotEnoughSamples.ResourcedValue, 
				myMessages.NumberOfSamples.ResourcedValue
			);
			try {
				// Top-most is switched off for the realtime display while the modal dialog is
				// open. The finally block restores it whether or not the dialog throws.
				Preferences.PrefsSingleton.RealtimeTopMostOff();						
				bd.ShowDialog(Preferences.PrefsSingleton.FormMain);
				Application.DoEvents();

				// Returning back properties for both startDate and endDate
				// Update LoggerM start and end dates
				loggerM.XFilename = bd.LoggerM.XFilename;
				loggerM.XGraphTitle = bd.LoggerM.XGraphTitle;
				loggerM.XSubTitle = bd.LoggerM.XSubTitle;

				if (partialBackup) {
					loggerM.XStartTime = bd.StartTime;
					loggerM.XEndTime = bd.EndTime;
				}

				// Proceed becomes the caller's isCapable through GetBackupPartialSettings, and
				// false means the backup is cancelled.
				loggerM.XIsBackupProceed = bd.Proceed;
		
			} catch (Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg (
					ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name
				);  
			} finally {
				bd.Dispose();
				Preferences.PrefsSingleton.RealtimeTopMostOn();
			}
		}
					
		/// <summary>
		/// Creates a non-modal progress window owned by the main form. Its BackupCancel event is
		/// handled by BackupLoggerCancelledHandler.
		/// </summary>
		public void DisplayLoggerBackupProgress(
			long argReadings, 
			string argConnName, 
			string argLoggerName,
			string argLoggerID
		) {
			try {
				ProgressDisplay pbar = new ProgressDisplay (
					argConnName, "", argLoggerName, argLoggerID
				);
				pbar.BackupCancel += new ProgressDisplay.BackupCancelHandler(this.BackupLoggerCancelledHandler);

				// The window's bottom-right corner is placed at the cursor, clamped to 1 when that
				// would go past the left or top edge. For example, cursor X 500 with width 300
				// gives Left 200, and cursor X 200 gives Left 1.
				if (Cursor.Position.X >= pbar.Width + 1) {
					pbar.Left = Cursor.Position.X - pbar.Width;
				} else {
					pbar.Left = 1;
				}

				if (Cursor.Position.Y >= pbar.Height + 1) {
					pbar.Top = Cursor.Position.Y - pbar.Height;
				} else {
					pbar.Top = 1;
				}
				// The reading count becomes the bar maximum through an int cast.
				pbar.Maximum = (int)argReadings;
				pbar.DisplayPrep((int)Preferences.PrefsSingleton.SkinSetting);
				pbar.Owner = Preferences.PrefsSingleton.FormMain;
				pbar.Show();
			} catch (Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg (
					ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name
				);
			}
		}

		#endregion Backup progress bar

		#region Load sites

		/// <summary>
		/// The merge runs on a new thread and reads the shared SitesNode field, so that field is
		/// set before the thread starts. The result comes back through LoadSitesEnd, not a return
		/// value.
		/// </summary>
		public void LoadSites(System.Windows.Forms.TreeNode sitesNode) {
			try {
				SitesNode = sitesNode;
				SitesThread = new System.Threading.Thread(new ThreadStart(LoadSitesNode));
				SitesThread.Start();	
			} catch (Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg(
					ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name
				);
			}
		}

		private void LoadSitesNode()
		{
			// All changes are made on this clone, which is always passed to LoadSitesEnd, so the
			// node shown on screen is not edited from this thread.
			TreeNode sitesNode = (TreeNode)SitesNode.Clone();
			try {
				string strAdded ="";
				string strCurrent ="";
				string strRemoved = "";

				// Update the sreen with the new node settings
				TreeNode newSitesrNode = (TreeNode)SitesNode.Clone();
				newSitesrNode.Nodes.Clear();

				ArrayList aray = new ArrayList();
				TreeNode newNode = null;
				// Reading all the devices, loggers and connections from the Sites file
				aray = Site.SiteSingleton.GetSites(true);

				for (int i = 0; i < aray.Count; i++) {
					SConnection sc = (SConnection)aray[i];
					newNode = new TreeNode(sc.NameFromUser);
					newNode.Tag = sc;
					newSitesrNode.Nodes.Add(newNode);
				}

				// First check: which device names got removed
				for (int i = 1; i <= sitesNode.Nodes.Count; i++) {
					int index = i - 1;
					bool isRemoved = false;

					SConnection currSco = (SConnection)sitesNode.Nodes[index].Tag;

					for (int j = 1; j <= newSitesrNode.Nodes.Count; j++) {
						int newIndex = j - 1;
						SConnection newSco = (SConnection)newSitesrNode.Nodes[newIndex].Tag;

						if (currSco.NameFromUser.ToUpper() == newSco.NameFromUser.ToUpper()) {
							isRemoved = true;
							break;
						}
					}

					if (isRemoved == false) {
						if (strRemoved.Length > 0) {
							strRemoved = strRemoved + ", ";
						}

						strRemoved = strRemoved + sitesNode.Nodes[index].Text;
						sitesNode.Nodes[index].Remove();

						// Stepping back after a removal keeps the loop on the node that moved into
						// the freed slot.
						i--;
					}
				}

				// Second check: write down which names are different (added)
				for (int i = 1; i <= newSitesrNode.Nodes.Count; i++) {
					// Each stored connection either updates the Tag of its matching old node,
					// which keeps that node, or is inserted as a new node at its index in the
					// stored list. Example: old A,B,C and stored A,C,D. B is removed, A and C are
					// current and get fresh tags, and D is inserted at index 2, giving A,C,D.
					int index = i - 1;
					bool isAdded = false;
					SConnection newSco = (SConnection)newSitesrNode.Nodes[index].Tag;

					for (int j = 1; j <= sitesNode.Nodes.Count; j++) {
						int oldIndex = j - 1;
						SConnection currSco = (SConnection)sitesNode.Nodes[oldIndex].Tag;
						if (newSco.NameFromUser.ToUpper() == currSco.NameFromUser.ToUpper()) {
							sitesNode.Nodes[oldIndex].Tag = newSco;
							isAdded = true;
							if (strCurrent.Length > 0) {
								strCurrent = strCurrent + ", ";
							}

							strCurrent = strCurrent + newSco.NameFromUser;
							break;
						}
					}

					if (isAdded == false) {
						if (strAdded.Length > 0) {
							strAdded = strAdded + ", ";
						}

						strAdded = strAdded + newSco.NameFromUser;

						// A new node's icon depends on IsFlagged and the driver type, and its
						// selected icon is set to the same one.
						if ( newSco.IsFlagged ) {
							newSitesrNode.Nodes[index].ImageIndex = ACR.PRIVONO.TRDrivers.TRDriver.TRDriverSingleton.GetDefaultConnectionsIconIndex(
								BaseConnectionIconIndexKey.Conn, 6,
								newSco.DriverType
							);
						} else {
							newSitesrNode.Nodes[index].ImageIndex = ACR.PRIVONO.TRDrivers.TRDriver.TRDriverSingleton.GetDefaultConnectionsIconIndex(
								BaseConnectionIconIndexKey.Conn, 15,
								newSco.DriverType
							);
						}

						newSitesrNode.Nodes[index].SelectedImageIndex = newSitesrNode.Nodes[index].ImageIndex;

						sitesNode.Nodes.Insert(index, newSitesrNode.Nodes[index]);
					}
				}

				// Each non-empty list becomes one prompt message, in the order removed, current,
				// new.
				if (strRemoved.Length > 0) {
					strRemoved = myMessages.Removed.ResourcedValue + " - " + strRemoved;	
					Preferences.PrefsSingleton.PromptMsg(
						myMessages.SitesLoad.DefaultValue, myMessages.SitesLoad.ResourcedValue, 
						strRemoved, strRemoved, OutputKey.Normal
					);
				}

				if (strCurrent.Length > 0) {
					strCurrent = myMessages.Current.ResourcedValue + " : " + strCurrent;
					Preferences.PrefsSingleton.PromptMsg(
						myMessages.SitesLoad.DefaultValue, myMessages.SitesLoad.ResourcedValue, 
						strCurrent, strCurrent, OutputKey.Normal
					);
				}

				if (strAdded.Length > 0) {
					strAdded = myMessages.New.ResourcedValue + " + " + strAdded;
					Preferences.PrefsSingleton.PromptMsg(
						myMessages.SitesLoad.DefaultValue, myMessages.SitesLoad.ResourcedValue, 
						strAdded, strAdded, OutputKey.Normal
					);
				}

			} catch (Exception ex) {
				Preferences.PrefsSingleton.PromptErrorMsg(
					ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name
				);
			} finally {
				// Invoked from the worker thread in every case. If an exception stopped the merge,
				// it receives the partly merged clone.
				this.LoadSitesEnd.Invoke(sitesNode);
			}
		}

		#endregion Load sites

	}		// end class Communication
}		// end namespace
