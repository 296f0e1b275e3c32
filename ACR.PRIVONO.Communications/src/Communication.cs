/*
 * Connects driver objects from the TRDriver singleton to the rest of the program and passes their
 * events on as events of this class. InitializeConnectionDriver and InitializeLoggerDriver build a
 * connection or logger on a given connection. They subscribe this object's handlers, then announce
 * the new object through its iconify handler. Backup handling uses shared state: the
 * ConnectionsNode tree (connection nodes tagged with MainConnection, whose child nodes carry
 * MainLogger), the ProgressDisplays list and the resourced message texts in myMessages. Every
 * backup path, cancelled or finished, ends by raising BackupLoggerEnd from a finally block.
 * Failures are caught and reported through Preferences.PrefsSingleton.PromptErrorMsg rather than
 * thrown to the caller.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;

using ACR.PRIVONO;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.Communications
{
	public partial class Communication
	{
		public static bool IsLoaded = false;
		public static Communication CommsSingleton;

		//Resources
		private ResourcedMessagesInfo myMessages;
		private DateTime myUSBInsertDT;
		private string myUSBInsertID;
		
		public event LoadSitesEndHandler LoadSitesEnd;

		public event MultipleActionsWizardEndHandler MultipleActionsWizardEnd;

		public event ScanConnectionsEndHandler ScanConnectionsEnd;

		public event ScanConnEndHandler ScanConnEnd;

		public event BackedupGraphShowHandler BackedupGraphShow;

		public event CloseRealtimeOrphansHandler CloseRealtimeOrphans;

		private string m_Caption;
		private TreeNode m_ConnectionsNode;
		private Thread m_ConnectionsThread;
		private int m_Image;
		private string m_Name;
		private int m_CommsWaitInterval;
		private int m_CommsWaitCount;
		private int m_SelectedImage;
		private TreeNode m_SitesNode;
		private Thread m_SitesThread;

		/// <summary>
		/// Made once by the main program (AppMain.PrepCommunications). The bool is not read, as in
		/// ResourcedMessagesInfo. Communications are waited on in up to 10 passes of 500 ms.
		/// </summary>
		public Communication(bool setDefaults)
		{
			myMessages = new ResourcedMessagesInfo(true);
			LoadResourcesStructs();
			m_CommsWaitInterval = 500;
			m_CommsWaitCount = 10;
		}

		//Logger side
		public event LoggerClickHandler LoggerClick;

		public event EditLoggerSetupEndHandler EditLoggerSetupEnd;

		public event EditLoggerBackupEndHandler EditLoggerBackupEnd;

		/// <summary>
		/// Raised with BackupKey.ProgressCancelled by BackupLoggerCancelledHandler and with
		/// BackupKey.Finished by OnBackupFinished, so one subscriber sees how every backup ended.
		/// </summary>
		public event BackupLoggerEndHandler BackupLoggerEnd;

		/// <summary>
		/// Finds the logger whose driver name equals loggerID, ignoring case, by walking each
		/// connection node and its logger child nodes. It cancels that driver's backup, turns a
		/// realtiming logger back to realtime capable, clears the parent connection's realtiming
		/// and backup-session flags, and shows a cancel prompt. When no logger matches, nothing is
		/// changed and no prompt appears, but the end event is still raised.
		/// </summary>
		public void BackupLoggerCancelledHandler(string loggerID)
		{
			BackUpFinishedArgs e = new BackUpFinishedArgs();
			e.LoggerName = loggerID;

			try 
			{
				bool logFound = false;
				foreach (TreeNode tn in ConnectionsNode.Nodes)
				{
					foreach (TreeNode ctn in tn.Nodes)
					{
						// Every child of a connection node must hold a MainLogger in Tag; any
						// other tag throws InvalidCastException, which ends the search and is
						// reported by the catch below.
						MainLogger ml = (MainLogger)ctn.Tag;
						// Both sides are upper-cased, so "log1" and "LOG1" count as the same
						// logger.
						if (ml.XDriver.LoggerName.ToUpper() == loggerID.ToUpper())
						{
							ml.XDriver.CancelBackupData();

							//If the driver was realtiming then we need to set it back to realtime capable and pass the change back
							if (ml.XDriver.RealtimeCapabilityStatus == BaseLoggerRealtimeKey.xIsRealtiming)
							{
								ml.XDriver.RealtimeCapabilityStatus = BaseLoggerRealtimeKey.xRealtimeCapable;
								ctn.Tag = ml;
							}
							logFound = true;

							// The parent connection is reset whether or not the logger itself was
							// realtiming.
							MainConnection mc = (MainConnection)ctn.Parent.Tag;
							mc.XDriver.XIsRealtiming = false;
							ctn.Parent.Tag = mc;

							mc.XDriver.IsBackupSession = false;
							// This break only leaves the logger loop; logFound makes the
							// connection loop stop after the prompt below.
							break;
						}
					}
					if (logFound)
					{
						Preferences.PrefsSingleton.PromptMsg(myMessages.LoggerEvent.DefaultValue, myMessages.LoggerEvent.ResourcedValue, 
							myMessages.BackupCancelled.DefaultValue, myMessages.BackupCancelled.ResourcedValue, OutputKey.Device);
						break;
					}
				}

			}
			catch(System.Exception ex)
			{
				// Reports the exception with this method's and type's names, the same pattern
				// every handler in this class uses.
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Full, true, false);
			}
			finally 
			{
				// Raised from finally, so the cancelled result reaches listeners whether or not a
				// matching logger was found and whether or not cancelling threw. The status passed
				// is BackupKey.ProgressCancelled, so handlers tell cancel from finish by it.
				BackupLoggerEnd(BackupKey.ProgressCancelled, e);
			}
		}

		//Log arriving on the tr app side
		public event ContactLoggerEventHandler ContactLoggerEvent;
	
		/// <summary>
		/// Events in this group are raised by this class's handlers that are subscribed to each
		/// logger driver in InitializeLoggerDelegates.
		/// </summary>
		public event BackupLoggerEventHandler BackupLoggerEvent;

		public event EditLoggerEventHandler EditLoggerEvent;

		public event ClearLoggerEventHandler ClearLoggerEvent;

		public event CloseLoggerEventHandler CloseLoggerEvent;

		public event MaximizeRealtimeLoggerEventHandler MaximizeRealtimeLoggerEvent;

		public event StartRealtimeLoggerEventHandler StartRealtimeLoggerEvent;

		public event StopRealtimeLoggerEventHandler StopRealtimeLoggerEvent;

		public event SetupOKLoggerEventHandler SetupOKLoggerEvent;

		public event SetupApplyLoggerEventHandler SetupApplyLoggerEvent;

		public event SetupCancelLoggerEventHandler SetupCancelLoggerEvent;

		public event SetupVChannelWizardLoggerEventHandler SetupVChannelWizardLoggerEvent;

		public event HelpLoggerEventHandler HelpLoggerEvent;

		public event ClickLoggerEventHandler ClickLoggerEvent;

		public event IconifyLoggerEventHandler IconifyLoggerEvent;

		public event GetChannelStatusLoggerEventHandler GetChannelStatusLoggerEvent;

		//Connection side
		public event ScanConnectionEventHandler ScanConnectionEvent;

		/// <summary>
		/// Events in this group are raised by this class's handlers that are subscribed to each
		/// connection driver in InitializeConnectionDelegates.
		/// </summary>
		public event CloseConnectionEventHandler CloseConnectionEvent;

		public event EditSettingsConnectionEventHandler EditSettingsConnectionEvent;

		public event AddNewSettingsConnectionEventHandler AddNewSettingsConnectionEvent;

		public event RefreshConnectionEventHandler RefreshConnectionEvent;

		public event ApplySystemSettingsConnectionEventHandler ApplySystemSettingsConnectionEvent;

		public event ClickConnectionEventHandler ClickConnectionEvent;

		public event IconifyConnectionEventHandler IconifyConnectionEvent;


		//Construct the logger object from tr driver
		private BaseLogger InitializeLoggerDriver(BaseConnection bConn, string loggerTypeName)
		{
			BaseLogger bLogger = null;
			try 
			{
				foreach (BaseLogger tempLogger in TRDriver.TRDriverSingleton.DefaultLoggers)
				{
					if (loggerTypeName.ToUpper() == tempLogger.PlugInInfo.TypeString.ToUpper()
						&& bConn.PlugInInfo.TypeString.ToUpper() == tempLogger.BConnection.PlugInInfo.TypeString.ToUpper())
					{
						bLogger = TRDriver.TRDriverSingleton.CreateBaseLogger(bConn, tempLogger.PlugInInfo);

						if (bLogger != null)
						{
							InitializeLoggerDelegates(bLogger);

							LoggerEventArgs e = new LoggerEventArgs();
							e.LoggerEventID = 14;
							e.LoggerName = bLogger.LoggerName;

							// The announcement is made by calling the iconify handler directly,
							// after the delegates are hooked, so the new logger is treated like
							// one that raised its own iconify event.
							OnLoggerIconify(bLogger, e);
						}
					}
				}
			}
			catch(Exception e) 
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Full, true, false);
			}

			return bLogger;
		}

		//Hook up the logger driver events
		private void InitializeLoggerDelegates(BaseLogger bLogger)
		{
			try 
			{
				bLogger.BackupFinished += new BaseLogger.BackupFinishedHandler(OnBackupFinished);
				bLogger.LoggerBackingUp += new BaseLogger.LoggerBackingUpHandler(OnLoggerBackingUp);
				bLogger.LoggerSetupMouseClick += new BaseLogger.LoggerSetupMouseClickHandler(this.OnLoggerSetupMouseClick);
				bLogger.LoggerStatusMouseClick += new BaseLogger.LoggerStatusMouseClickHandler(this.OnLoggerStatusMouseClick);
				bLogger.ContactEvent += new BaseLogger.ContactEventHandler(OnLoggerContact);
				bLogger.BackupEvent += new BaseLogger.BackupEventHandler(OnLoggerBackup);
				bLogger.EditEvent += new BaseLogger.EditEventHandler(OnLoggerEdit);
				bLogger.ClearEvent += new BaseLogger.ClearEventHandler(OnLoggerClear);
				bLogger.CloseEvent += new BaseLogger.CloseEventHandler(OnLoggerClose);
				bLogger.MaximizeRealtimeEvent += new BaseLogger.MaximizeRealtimeEventHandler(OnLoggerMaximizeRealtime);
				bLogger.StartRealtimeEvent += new BaseLogger.StartRealtimeEventHandler(OnLoggerStartRealtime);
				bLogger.StopRealtimeEvent += new BaseLogger.StopRealtimeEventHandler(OnLoggerStopRealtime);
				bLogger.SetupOKEvent += new BaseLogger.SetupOKEventHandler(OnLoggerSetupOK);
				bLogger.SetupApplyEvent += new BaseLogger.SetupApplyEventHandler(OnLoggerSetupApply);
				bLogger.SetupCancelEvent += new BaseLogger.SetupCancelEventHandler(OnLoggerSetupCancel);
				bLogger.SetupVChannelWizardEvent += new BaseLogger.SetupVChannelWizardEventHandler(OnLoggerSetupVChannelWizard);
				bLogger.HelpEvent += new BaseLogger.HelpEventHandler(OnLoggerHelp);
				bLogger.ClickEvent += new BaseLogger.ClickEventHandler(OnLoggerClick);
				bLogger.IconifyEvent += new BaseLogger.IconifyEventHandler(OnLoggerIconify);
				bLogger.GetChannelStatusEvent += new BaseLogger.GetChannelStatusEventHandler(OnLoggerGetChannelStatus);
			}
			catch(Exception e) 
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Full, true, false);
			}
		}

		//Construct the connection object from tr driver
		private BaseConnection InitializeConnectionDriver(BaseConnection bConn, BaseConnectionIDInfo argConnectionIDInfo)
		{
			BaseConnection bConnDriver = null;
			try 
			{
				bConnDriver = TRDriver.TRDriverSingleton.CreateBaseConnection(bConn.PlugInInfo, argConnectionIDInfo);
					
				if (bConnDriver != null)
				{
					InitializeConnectionDelegates(bConnDriver);
						
					ConnectionEventArgs e = new ConnectionEventArgs();
					e.ConnectionEventID = 8;
					e.ConnectionName = bConnDriver.ConnectionName;

					OnConnectionIconify(bConnDriver, e);
				}
			}
			catch(Exception e) 
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Full, true, false);
			}

			return bConnDriver;
		}

		/// <summary>
		/// Subscribes the eight connection driver events to this object's handlers, mirroring
		/// InitializeLoggerDelegates for loggers.
		/// </summary>
		private void InitializeConnectionDelegates(BaseConnection bConn)
		{
			try 
			{
				bConn.ScanEvent += new BaseConnection.ScanEventHandler(OnConnectionScan);
				bConn.CloseEvent += new BaseConnection.CloseEventHandler(OnConnectionClose);
				bConn.EditSettingsEvent += new BaseConnection.EditSettingsEventHandler(OnConnectionEditSettings);
				bConn.AddNewSettingsEvent += new BaseConnection.AddNewSettingsEventHandler(OnConnectionAddNewSettings);
				bConn.RefreshEvent += new BaseConnection.RefreshEventHandler(OnConnectionRefresh);
				bConn.ApplySystemSettingsEvent += new BaseConnection.ApplySystemSettingsEventHandler(OnConnectionApplySystemSettings);
				bConn.ClickEvent += new BaseConnection.ClickEventHandler(OnConnectionClick);
				bConn.IconifyEvent += new BaseConnection.IconifyEventHandler(OnConnectionIconify);
			}
			catch(Exception e) 
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Full, true, false);
			}
		}
		
		/// <summary>
		/// Marks the matching progress display complete and then raises BackupLoggerEnd with
		/// BackupKey.Finished, even if no display was found or an error occurred. The calling
		/// thread is blocked while it waits.
		/// </summary>
		private void OnBackupFinished(object sender, BackUpFinishedArgs e)
		{
			try 
			{
				bool progressFound = false;
			
				// If no display matches, it sleeps and searches again, so a display added to
				// ProgressDisplays during the wait is still completed. With a count of 10 and an
				// interval of 500 ms, this is up to 100 passes, about 50 seconds of sleeping.
				for(int i = 0; i < (CommsWaitCount * 10); i++)
				{
					foreach(ProgressDisplay pd in ProgressDisplays)
					{
						if(pd.LoggerID.ToUpper() == e.LoggerName.ToUpper())
						{
							pd.ProgressComplete(true);
							progressFound = true;
							break;
						}
					}
					if(progressFound == true) break;

					Thread.Sleep(CommsWaitInterval);
				}
			}
			catch(Exception ex) 
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Full, true, false);
			}
			finally
			{
				BackupLoggerEnd(BackupKey.Finished, e);
			}
		}

		/// <summary>
		/// Sends the backup position and total to the first progress display whose logger ID
		/// matches, ignoring case. It then shows a status prompt in both default and resourced
		/// text, such as "&lt;BackupPosition text&gt; LOG1:120/500".
		/// </summary>
		private void OnLoggerBackingUp(object sender, LoggerBackingUpArgs e)
		{
			try 
			{
				foreach(ProgressDisplay pd in ProgressDisplays)
				{
					if(pd.LoggerID.ToUpper() == e.LoggerName.ToUpper())
					{
						// Convert.ToInt32 throws OverflowException for values outside the Int32
						// range; the general catch reports it, and the prompt is then skipped.
						pd.ProgressPoll(Convert.ToInt32(e.Position),
							Convert.ToInt32(e.TotalDataSet));
						break;
					}
				}

				string prompt = myMessages.BackupPosition.DefaultValue;
				string rPrompt = myMessages.BackupPosition.ResourcedValue;
				prompt = prompt + " " + e.LoggerName + ":" + e.Position.ToString() + "/" + e.TotalDataSet.ToString();
				rPrompt = rPrompt + " " + e.LoggerName + ":" + e.Position.ToString() + "/" + e.TotalDataSet.ToString();
				Preferences.PrefsSingleton.PromptMsg(myMessages.BackingUp.DefaultValue, myMessages.BackingUp.ResourcedValue, 
					prompt, rPrompt, OutputKey.Device);
			}
			catch(ThreadAbortException)
			{
			}
			catch(Exception ex) 
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Full, true, false);
			}
		}

		/// <summary>
		/// Passes a status-area click from a logger driver straight on to LoggerClick subscribers.
		/// </summary>
		private void OnLoggerStatusMouseClick(object sender, LoggerMouseClickArgs e)
		{
			try
			{
				LoggerClick(e);
			}
			catch(Exception ex) 
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Full, true, false);
			}
		}
		
		/// <summary>
		/// Subscribed in InitializeLoggerDelegates; setup-area clicks reach this handler and are
		/// ignored.
		/// </summary>
		private void OnLoggerSetupMouseClick(object sender, LoggerMouseClickArgs e)
		{
		}
	}
}
