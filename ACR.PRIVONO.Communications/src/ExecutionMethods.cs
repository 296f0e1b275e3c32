using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.Communications
{
	/// <summary>
	/// Represent the communication between the site and PRIVONO
	/// </summary>
	public partial class Communication
	{
		#region '   Declarations  '
			/// <summary>
			/// Minimum sample count a logger must hold before a backup goes ahead; it is a double
			/// so it can be compared with sample totals without a cast, and it matches the {1} slot
			/// of the NumberOfSamples message.
			/// </summary>
			public static double MinimumBackupSamples = 3;
			/// <summary>
			/// Shared by every Communication instance, so progress windows opened by any connection
			/// are tracked in one list.
			/// </summary>
			public static ProgressCollection ProgressDisplays = new ProgressCollection();

			/// <summary>
			/// Captured once, from whichever thread first touches this class, and not refreshed
			/// afterwards; a later change to the thread culture does not reach it.
			/// </summary>
			internal static System.Globalization.CultureInfo CI = System.Threading.Thread.CurrentThread.CurrentCulture;
			/// <summary>
			/// The base name must match the embedded resource in this assembly exactly, or every
			/// lookup misses and only the default texts can be used.
			/// </summary>
			internal static ResourceManager RM = new ResourceManager("ACR.PRIVONO.Communications.LocString", Assembly.GetExecutingAssembly());

			/// <summary>
			/// Message table for user-facing texts: each entry pairs a resource key with an English
			/// default, and the resourced value starts as that default so a text is always there
			/// even when no translation is found.
			/// </summary>
			private struct ResourcedMessagesInfo
			{
				/// <summary>
				/// Entries are kept in alphabetical order of field name so a new message can be
				/// found and placed without scanning the whole constructor.
				/// </summary>
				public ResourcedInfo AddAsASystemConnection;
				public ResourcedInfo AddSite;
				public ResourcedInfo AddSiteFailed;
				public ResourcedInfo AddSitePassed;
				public ResourcedInfo AddSitePrompt;
				public ResourcedInfo AddSiteTitle;
				public ResourcedInfo BackingUp;
				public ResourcedInfo BackupCancelled;
				public ResourcedInfo BackupComplete;
				public ResourcedInfo BackupPosition;
				public ResourcedInfo BackupStarted;
				public ResourcedInfo BackupStartFailure;
				public ResourcedInfo ConnectionsScan;
				public ResourcedInfo ContactAttempt;
				public ResourcedInfo ContactFailure;
				public ResourcedInfo ContactResult;
				public ResourcedInfo Current;
				public ResourcedInfo DeleteAsASystemConnection;
				public ResourcedInfo DeleteSiteCancelled;
				public ResourcedInfo DeleteSiteFailed;
				public ResourcedInfo DeleteSitePassed;
				public ResourcedInfo DeleteSiteTitle;
				public ResourcedInfo DeleteSiteWarning;
				public ResourcedInfo EquationInitializationFailed;
				public ResourcedInfo EquationInitializationPassed;
				public ResourcedInfo Failed;
				public ResourcedInfo LoggerEvent;
				public ResourcedInfo New;
				public ResourcedInfo NotEnoughSamples;
				public ResourcedInfo NumberOfSamples;
				public ResourcedInfo ParsedFailure;
				public ResourcedInfo Passed;
				public ResourcedInfo Removed;
				public ResourcedInfo Rename;
				public ResourcedInfo RenameItem;
				public ResourcedInfo Scan;
				public ResourcedInfo Scanning;
				public ResourcedInfo SitesLoad;
				public ResourcedInfo StatusFailure;
				public ResourcedInfo UnmatchedFailure;
				public ResourcedInfo UserCancelled;
				public ResourcedInfo XMLLength;
				public ResourcedInfo XMLParsed;

				/// <summary>
				/// The bool argument is never read; it exists only because a struct cannot declare
				/// its own parameterless constructor before C# 10.
				/// </summary>
				public ResourcedMessagesInfo(bool setDefaults)
				{
					// Clears every field first, because a struct constructor must assign the whole
					// struct before any member can be set.
					this = default(ResourcedMessagesInfo);
					// Every entry follows the same three steps: the resource key, the English
					// default, then the resourced value copied from the default as the fallback.
					AddAsASystemConnection.NameValue = "AddAsASystemConnection";
					AddAsASystemConnection.DefaultValue = "Add as a System Connection?";
					AddAsASystemConnection.ResourcedValue = AddAsASystemConnection.DefaultValue;
					AddSite.NameValue = "AddSite";
					AddSite.DefaultValue = "Add connection settings";
					AddSite.ResourcedValue = AddSite.DefaultValue;
					AddSiteFailed.NameValue = "AddSiteFailed";
					AddSiteFailed.DefaultValue = "New connection settings not added";
					AddSiteFailed.ResourcedValue = AddSiteFailed.DefaultValue;
					AddSitePassed.NameValue = "AddSitePassed";
					AddSitePassed.DefaultValue = "New connection settings added";
					AddSitePassed.ResourcedValue = AddSitePassed.DefaultValue;
					AddSitePrompt.NameValue = "AddSitePrompt";
					AddSitePrompt.DefaultValue = "Enter the name of the new connection settings";
					AddSitePrompt.ResourcedValue = AddSitePrompt.DefaultValue;
					AddSiteTitle.NameValue = "AddSiteTitle";
					AddSiteTitle.DefaultValue = "New connection settings name";
					AddSiteTitle.ResourcedValue = AddSiteTitle.DefaultValue;
					// Resource keys do not all follow the field names; some carry a "msg" or
					// "zmsg" prefix, and the key string is what the resource lookup matches, so it
					// must not be renamed together with the field.
					BackingUp.NameValue = "msgBackingUp";
					BackingUp.DefaultValue = "Logger Backing Up";
					BackingUp.ResourcedValue = BackingUp.DefaultValue;
					BackupCancelled.NameValue = "msgBackupCancelled";
					BackupCancelled.DefaultValue = "Backup Cancelled";
					BackupCancelled.ResourcedValue = BackupCancelled.DefaultValue;
					BackupComplete.NameValue = "msgBackupComplete";
					BackupComplete.DefaultValue = "Logger Backup Complete";
					BackupComplete.ResourcedValue = BackupComplete.DefaultValue;
					BackupPosition.NameValue = "msgBackupPosition";
					BackupPosition.DefaultValue = "(Position/Total)";
					BackupPosition.ResourcedValue = BackupPosition.DefaultValue;
					BackupStarted.NameValue = "msgBackupStarted";
					BackupStarted.DefaultValue = "Backup Started";
					BackupStarted.ResourcedValue = BackupStarted.DefaultValue;
					BackupStartFailure.NameValue = "msgBackupStartFailure";
					BackupStartFailure.DefaultValue = "Backup Start Failure";
					BackupStartFailure.ResourcedValue = BackupStartFailure.DefaultValue;
					// The "zmsg" prefix is part of the key itself and must stay as written for the
					// lookup to succeed.
					ConnectionsScan.NameValue = "zmsgConnectionsScan";
					ConnectionsScan.DefaultValue = "Connections Scan";
					ConnectionsScan.ResourcedValue = ConnectionsScan.DefaultValue;
					ContactAttempt.NameValue = "ContactAttempt";
					ContactAttempt.DefaultValue = "Contact Attempt";
					ContactAttempt.ResourcedValue = ContactAttempt.DefaultValue;
					ContactFailure.NameValue = "msgContactFailure";
					ContactFailure.DefaultValue = "Contact Failure";
					ContactFailure.ResourcedValue = ContactFailure.DefaultValue;
					ContactResult.NameValue = "ContactResult";
					ContactResult.DefaultValue = "Contact Result";
					ContactResult.ResourcedValue = ContactResult.DefaultValue;
					Current.NameValue = "msgCurrent";
					Current.DefaultValue = "Current";
					Current.ResourcedValue = Current.DefaultValue;
					DeleteAsASystemConnection.NameValue = "DeleteAsASystemConnection";
					DeleteAsASystemConnection.DefaultValue = "Delete as a System Connection?";
					DeleteAsASystemConnection.ResourcedValue = DeleteAsASystemConnection.DefaultValue;

					DeleteSiteCancelled.NameValue = "DeleteSiteCancelled";
					DeleteSiteCancelled.DefaultValue = "Delete connection settings cancelled";
					DeleteSiteCancelled.ResourcedValue = DeleteSiteCancelled.DefaultValue;
					DeleteSiteFailed.NameValue = "DeleteSiteFailed";
					DeleteSiteFailed.DefaultValue = "The connection settings were not deleted";
					DeleteSiteFailed.ResourcedValue = DeleteSiteFailed.DefaultValue;
					DeleteSitePassed.NameValue = "DeleteSitePassed";
					DeleteSitePassed.DefaultValue = "Connection settings deleted";
					DeleteSitePassed.ResourcedValue = DeleteSitePassed.DefaultValue;
					DeleteSiteTitle.NameValue = "DeleteSiteTitle";
					DeleteSiteTitle.DefaultValue = "Delete connection settings";
					DeleteSiteTitle.ResourcedValue = DeleteSiteTitle.DefaultValue;
					DeleteSiteWarning.NameValue = "DeleteSiteWarning";
					DeleteSiteWarning.DefaultValue = "Are you sure you want to delete the connection settings?";
					DeleteSiteWarning.ResourcedValue = DeleteSiteWarning.DefaultValue;
					EquationInitializationFailed.NameValue = "msgEquationInitializationFailed";
					EquationInitializationFailed.DefaultValue = "Equations Failed Initialization";
					EquationInitializationFailed.ResourcedValue = EquationInitializationFailed.DefaultValue;
					EquationInitializationPassed.NameValue = "msgEquationInitializationPassed";
					EquationInitializationPassed.DefaultValue = "Equations Initialized";
					EquationInitializationPassed.ResourcedValue = EquationInitializationPassed.DefaultValue;
					Failed.NameValue = "msgFailed";
					Failed.DefaultValue = "Failed";
					Failed.ResourcedValue = Failed.DefaultValue;
					LoggerEvent.NameValue = "zmsgLoggerEvent";
					LoggerEvent.DefaultValue = "Logger Event";
					LoggerEvent.ResourcedValue = LoggerEvent.DefaultValue;
					New.NameValue = "msgNew";
					New.DefaultValue = "New";
					New.ResourcedValue = New.DefaultValue;
					NotEnoughSamples.NameValue = "NotEnoughSamples";
					NotEnoughSamples.DefaultValue = "Not Enough Samples";
					NotEnoughSamples.ResourcedValue = NotEnoughSamples.DefaultValue;
					NumberOfSamples.NameValue = "NumberOfSamples";
					// Takes two format arguments: {0} is the current sample count and {1} is the
					// required minimum, such as 2 and 3 giving "The current number of samples is
					// 2. At least 3 samples are required."
					NumberOfSamples.DefaultValue = "The current number of samples is {0}. At least {1} samples are required.";
					NumberOfSamples.ResourcedValue = NumberOfSamples.DefaultValue;
					ParsedFailure.NameValue = "msgParsedFailure";
					ParsedFailure.DefaultValue = "Parsed Status Failure";
					ParsedFailure.ResourcedValue = ParsedFailure.DefaultValue;
					Passed.NameValue = "msgPassed";
					Passed.DefaultValue = "Passed";
					Passed.ResourcedValue = Passed.DefaultValue;
					Removed.NameValue = "msgRemoved";
					Removed.DefaultValue = "Removed";
					Removed.ResourcedValue = Removed.DefaultValue;
					Rename.NameValue = "zmsgRename";
					Rename.DefaultValue = "Rename";
					Rename.ResourcedValue = Rename.DefaultValue;
					RenameItem.NameValue = "zmsgRenameItem";
					RenameItem.DefaultValue = "Rename the item";
					RenameItem.ResourcedValue = RenameItem.DefaultValue;
					Scan.NameValue = "msgScan";
					Scan.DefaultValue = "Scan";
					Scan.ResourcedValue = Scan.DefaultValue;
					Scanning.NameValue = "Scanning";
					Scanning.DefaultValue = "Scanning";
					Scanning.ResourcedValue = Scanning.DefaultValue;
					SitesLoad.NameValue = "zmsgSitesLoad";
					SitesLoad.DefaultValue = "Connection Settings Load";
					SitesLoad.ResourcedValue = SitesLoad.DefaultValue;
					StatusFailure.NameValue = "msgStatusFailure";
					StatusFailure.DefaultValue = "Status Failure";
					StatusFailure.ResourcedValue = StatusFailure.DefaultValue;
					UnmatchedFailure.NameValue = "msgUnmatchedFailure";
					UnmatchedFailure.DefaultValue = "Unmatched Logger Failure";
					UnmatchedFailure.ResourcedValue = UnmatchedFailure.DefaultValue;
					UserCancelled.NameValue = "msgUserCancelled";
					UserCancelled.DefaultValue = "User Cancelled Backup";
					UserCancelled.ResourcedValue = UserCancelled.DefaultValue;
					XMLLength.NameValue = "msgXMLLength";
					XMLLength.DefaultValue = "XML Length";
					XMLLength.ResourcedValue = XMLLength.DefaultValue;
					XMLParsed.NameValue = "msgXMLParsed";
					XMLParsed.DefaultValue = "XML Parsed";
					XMLParsed.ResourcedValue = XMLParsed.DefaultValue;
				}
			}

		#endregion

		#region '   Properties  '
			/// <summary>
			/// Background thread that runs the connections scan; this holds the reference only and
			/// does not start or stop the thread.
			/// </summary>
			public System.Threading.Thread ConnectionsThread
			{
				get { return m_ConnectionsThread; }
				set { m_ConnectionsThread = value; }
			}

			public int Image
			{
				get { return m_Image; }
				set { m_Image = value; }
			}

			public string Name
			{
				get { return m_Name; }
				set { m_Name = value; }
			}

			/// <summary>
			/// Together with CommsWaitCount this sets how long communications are waited on; for
			/// example an interval of 500 and a count of 10 allows ten waits of 500 each.
			/// </summary>
			public int CommsWaitInterval
			{
				get { return m_CommsWaitInterval; }
				set { m_CommsWaitInterval = value; }
			}

			public int CommsWaitCount
			{
				get { return m_CommsWaitCount; }
				set { m_CommsWaitCount = value; }
			}

			public int SelectedImage
			{
				get { return m_SelectedImage; }
				set { m_SelectedImage = value; }
			}

			public TreeNode SitesNode
			{
				get { return m_SitesNode; }
				set { m_SitesNode = value; }
			}

			/// <summary>
			/// Background thread that loads the connection settings; like ConnectionsThread, this
			/// only stores the reference.
			/// </summary>
			public System.Threading.Thread SitesThread
			{
				get { return m_SitesThread; }
				set { m_SitesThread = value; }
			}
		#endregion

		#region '   Events  '
			#region '      Connections  '
				public delegate void AddNewSettingsConnectionEventHandler(ConnectionEventArgs e);
				public delegate void ApplySystemSettingsConnectionEventHandler(ConnectionEventArgs e);
				public delegate void ClickConnectionEventHandler(ConnectionEventArgs e);
				public delegate void CloseConnectionEventHandler(ConnectionEventArgs e);
				public delegate void EditSettingsConnectionEventHandler(ConnectionEventArgs e);
				public delegate void IconifyConnectionEventHandler(object sender, ConnectionEventArgs e);
				public delegate void RefreshConnectionEventHandler(ConnectionEventArgs e);
				public delegate void ScanConnectionEventHandler(ConnectionEventArgs e);
				/// <summary>
				/// Called when a full connections scan ends, with the tree node that was scanned
				/// and the list of connections found.
				/// </summary>
				public delegate void ScanConnectionsEndHandler(TreeNode connectionsNode, ArrayList connsList);
				/// <summary>
				/// The two flags report whether the scan found loggers not seen before and whether
				/// a description changed.
				/// </summary>
				public delegate void ScanConnEndHandler(TreeNode connNode, ArrayList loggersList, bool isNewLoggers, bool isDescriptionChanged);
			#endregion

			#region '      Loggers  '
				public delegate void BackupLoggerEventHandler(LoggerEventArgs e);
				public delegate void ClearLoggerEventHandler(LoggerEventArgs e);
				public delegate void ClickLoggerEventHandler(LoggerEventArgs e);
				public delegate void CloseLoggerEventHandler(LoggerEventArgs e);
				public delegate void CloseRealtimeOrphansHandler(string connID, string loggerID);
				public delegate void ContactLoggerEventHandler(LoggerEventArgs e);
				/// <summary>
				/// The nodes are passed by ref so the handler can replace the node objects the
				/// caller holds.
				/// </summary>
				public delegate void EditLoggerBackupEndHandler(ref TreeNode threadedLoggerNode, ref TreeNode threadedConnNode);
				public delegate void EditLoggerEventHandler(LoggerEventArgs e);
				public delegate void EditLoggerSetupEndHandler(ref TreeNode threadedLoggerNode, ref TreeNode threadedConnNode, bool isClearLogger);
				public delegate void GetChannelStatusLoggerEventHandler(LoggerEventArgs e);
				public delegate void HelpLoggerEventHandler(LoggerEventArgs e);
				public delegate void IconifyLoggerEventHandler(object sender, LoggerEventArgs e);
				public delegate void LoggerClickHandler(LoggerMouseClickArgs lgargs);
				public delegate void MaximizeRealtimeLoggerEventHandler(LoggerEventArgs e);
				public delegate void SetupApplyLoggerEventHandler(LoggerEventArgs e);
				public delegate void SetupCancelLoggerEventHandler(LoggerEventArgs e);
				public delegate void SetupOKLoggerEventHandler(LoggerEventArgs e);
				public delegate void SetupVChannelWizardLoggerEventHandler(LoggerEventArgs e);
				public delegate void StartRealtimeLoggerEventHandler(LoggerEventArgs e);
				public delegate void StopRealtimeLoggerEventHandler(LoggerEventArgs e);
			#endregion

			#region '      Backup  '
				/// <summary>A delegate that represents the BackupLoggerEnd thread result.</summary>
				public delegate void BackupLoggerEndHandler(BackupKey backupStatus, BackUpFinishedArgs lgargs);
				/// <summary>A delegate that represents the canceled thread result.</summary>
				public delegate void BackupLoggerCancelledDelegate(string loggerID);
				public delegate void BackedupGraphShowHandler(CFileFrame gFrame);
			#endregion

			#region '      Sites  '
				/// <summary>A delegate that represents the Sites load end thread result.</summary>
				public delegate void LoadSitesEndHandler(TreeNode sitesNode);
			#endregion

			#region '      Multiple actions  '
				/// <summary>A delegate that represents the Multiple actions end thread result.</summary>
				public delegate void MultipleActionsWizardEndHandler(TreeNode actionsNode);
			#endregion
		#endregion

		#region '   A delegate method class  '

			#region '      Connections  '
				/// <summary>A delegate that represents the ScanUSBConnection start thread.</summary>
				private delegate void StartScanUSBConnectionDelegate(ref TreeNode threadedConnectionsNode, string id, bool isInsert);
				/// <summary>A delegate that represents the ScanConnection start thread.</summary>
				private delegate void StartScanConnectionDelegate(ref TreeNode threadedConnectionsNode, TreeNode threadedConnectionNode);
				/// <summary>A delegate that represents the ScanConnections start thread.</summary>
				private delegate void StartScanConnectionsDelegate(ref TreeNode threadedConnectionsNode);
				/// <summary>Wrapper class for the delegate that loads the loggers of a connection and shows/scans the selected logger settings</summary>
				private class ScanUSBConnectionThreader
				{
					#region '   Variables  '

						/// <summary>Where to scan connections</summary>
						public TreeNode ConnectionsNode;
						public string ID;
						/// <summary>
						/// Passed straight through to the scan delegate together with ID.
						/// </summary>
						public bool IsInsert;

						/// <summary>Delegate used to Start Scanning</summary>
						public StartScanUSBConnectionDelegate StartDelegate;
					#endregion

				#region '   Methods  '

					//----------------------------
					// Method:   StartScanning
					// Class:    ScanUSBConnectionThreader
					// Purpose:  Start the call to the delegate.
					// Parameters:
					// Returns:  Void
					//----------------------------
					//
					public void StartScanning()
					{
						// Because ConnectionsNode is passed by ref, a node the delegate assigns is
						// written back into this field and can be read from the threader once the
						// thread has finished.
						StartDelegate(ref ConnectionsNode, ID, IsInsert);
					}

				#endregion
				}
				/// <summary>Wrapper class for the delegate that loads the loggers of a connection and shows/scans the selected logger settings</summary>
				private class ScanConnectionThreader
				{
					#region '   Variables  '

						/// <summary>Where to scan connections</summary>
						public TreeNode ConnectionsNode;
						/// <summary>The connection whose logger is being asked for</summary>
						public TreeNode ConnectionNode;

						/// <summary>Delegate used to Start Scanning</summary>
						public StartScanConnectionDelegate StartDelegate;
					#endregion

				#region '   Methods  '

					//----------------------------
					// Method:   StartScanning
					// Class:    ScanConnectionThreader
					// Purpose:  Start the call to the delegate.
					// Parameters:
					// Returns:  Void
					//----------------------------
					//
					public void StartScanning()
					{
						// Only the connections node is passed by ref; the connection node goes in
						// by value, so a new node assigned to it is not seen here.
						StartDelegate(ref ConnectionsNode, ConnectionNode);
					}

				#endregion
				}
				/// <summary>Wrapper class for the delegate that Loads all connections</summary>
				private class ScanConnectionsThreader
				{
					#region '   Variables  '

						/// <summary>Where to load connections</summary>
						public TreeNode ConnectionsNode;
						/// <summary>Delegate used to Start Scanning</summary>
						public StartScanConnectionsDelegate StartDelegate;

					#endregion

					#region '   Methods  '

						//----------------------------
						// Method:   StartScanning
						// Class:    ScanConnectionsThreader
						// Purpose:  Start the call to the delegate.
						// Parameters:
						// Returns:  Void
						//----------------------------
						//
						public void StartScanning()
						{
							// Any node the delegate assigns is written back into ConnectionsNode.
							StartDelegate(ref ConnectionsNode);
						}

					#endregion
				}
			#endregion

			#region '      Loggers  '
				/// <summary>Wrapper class for the delegate that loads the loggers of a connection and shows/scans the selected logger settings</summary>
				private delegate void StartScanLoggerDelegate(TreeNode threadedConnNode, TreeNode threadedLoggerNode);
				/// <summary>Wrapper class for the delegate that loads the loggers of a connection and shows/scans the selected logger settings</summary>
				private class ScanLoggerThreader
				{
					#region '   Variables  '

						/// <summary>Where this TreeNode is to load the loggers into</summary>
						public TreeNode ConnNode;
						/// <summary>
						/// The logger within ConnNode to scan; both nodes are passed by value.
						/// </summary>
						public TreeNode LoggerNode;

						/// <summary>Delegate used to Start Scanning</summary>
						public StartScanLoggerDelegate StartDelegate;

					#endregion

					#region '   Methods  '

						//----------------------------
						// Method:   StartScanning
						// Class:    ScanLoggerThreader
						// Purpose:  Start the call to the delegate.
						// Parameters:
						// Returns:  Void
						//----------------------------
						//
						public void StartScanning()
						{
							StartDelegate(ConnNode, LoggerNode);
						}

					#endregion
				}
			#endregion

			#region '      Connect  '
				/// <summary>Wrapper class for the delegate that loads the loggers of a connection and shows/scans the selected logger settings</summary>
				private delegate void StartScanConnDelegate(TreeNode threadedConnNode, ArrayList threadedPreferredList);
				/// <summary>Wrapper class for the delegate that loads the loggers of a connection and shows/scans the selected logger settings</summary>
				private class ScanConnThreader
				{
					#region '   Variables  '

						/// <summary>Where this TreeNode is to load the loggers into</summary>
						public TreeNode ConnNode;
						/// <summary>
						/// Passed as-is to the delegate; the threader keeps no copy, so changes the
						/// caller makes to the list while the thread runs are visible to the
						/// delegate.
						/// </summary>
						public ArrayList PreferredList;

						/// <summary>Delegate used to Start Scanning</summary>
						public StartScanConnDelegate StartDelegate;
					#endregion

				#region '   Methods  '

					//----------------------------
					// Method:   StartScanning
					// Class:    ScanConnThreader
					// Purpose:  Start the call to the delegate.
					// Parameters:
					// Returns:  Void
					//----------------------------
					//
					public void StartScanning()
					{
						StartDelegate(ConnNode, PreferredList);
					}

				#endregion
				}
			#endregion

			#region '      Edit Setup  '
				/// <summary>A delegate that represents the EditLoggerSetup start thread.</summary>
				private delegate void StartEditLoggerSetupDelegate(ref TreeNode threadedLoggerNode, ref TreeNode threadedConnNode, bool isClearLogger);
				/// <summary>Wrapper class for the delegate that Display the logger setup settings.</summary>
				private class EditLoggerSetupThreader
				{
					#region '   Variables  '

						/// <summary>The selected logger node</summary>
						public TreeNode LoggerNode;
						/// <summary>The selected logger's connection node</summary>
						public TreeNode ConnNode;
						/// <summary>
						/// Passed by value to the setup delegate, while both nodes go by ref.
						/// </summary>
						public bool IsClearLogger;

						/// <summary>Delegate used to Start Scanning</summary>
						public StartEditLoggerSetupDelegate StartDelegate;
					#endregion

				#region '   Methods  '

					//----------------------------
					// Method:   StartDisplay
					// Class:    EditLoggerSetupThreader
					// Purpose:  Start the call to the delegate.
					// Parameters:
					// Returns:  Void
					//----------------------------
					//
					public void StartDisplay()
					{
						// Both nodes are passed by ref, so the values the delegate assigns come
						// back into LoggerNode and ConnNode and can be handed on to
						// EditLoggerSetupEndHandler, which takes the same ref parameters.
						StartDelegate(ref LoggerNode, ref ConnNode, IsClearLogger);
					}

				#endregion
				}
			#endregion

			#region '      Edit Backup  '
				/// <summary>A delegate that represents the EditLoggerBackup start thread.</summary>
				private delegate void StartEditLoggerBackupDelegate(ref TreeNode threadedLoggerNode, ref TreeNode threadedConnNode);
				/// <summary>Wrapper class for the delegate that Display the logger Backup settings.</summary>
				private class EditLoggerBackupThreader
				{
					#region '   Variables  '

						/// <summary>The selected logger node</summary>
						public TreeNode LoggerNode;
						/// <summary>The selected logger's connection node</summary>
						public TreeNode ConnNode;

						/// <summary>Delegate used to Start Scanning</summary>
						public StartEditLoggerBackupDelegate StartDelegate;
					#endregion

				#region '   Methods  '

					//----------------------------
					// Method:   StartBackingUp
					// Class:    EditLoggerBackupThreader
					// Purpose:  Start the call to the delegate.
					// Parameters:
					// Returns:  Void
					//----------------------------
					//
					public void StartBackingUp()
					{
						// Both nodes come back through the ref parameters, in the same shape
						// EditLoggerBackupEndHandler expects.
						StartDelegate(ref LoggerNode, ref ConnNode);
					}

				#endregion
				}
				/// <summary>A delegate that represents the EditLoggerSetupEx Display delegate.</summary>
				private delegate void DisplayLoggerBackupSettingsDelegate(ref MainLogger loggerM, TreeNode loggerNode, double sampleRate, bool partialBackup);
			#endregion

			#region '      Multiple actions  '
				/// <summary>A delegate that represents the multiple actions on the selected list items.</summary>
				private delegate void MultiActionsDelegate(ListViewItem[] argLVItems);
			#endregion
		#endregion
	}

	/// <summary>
	/// Untyped collection of open progress windows; the only members it adds are Add and Remove,
	/// both taking Form.
	/// </summary>
	public class ProgressCollection : CollectionBase
	{
		/// <summary>
		/// Returns the form it was given, so a window can be created, shown and registered in one
		/// expression.
		/// </summary>
		public  Form Add(Form FormObject) 
		{
			// Nothing stops the same form from being added twice; it would then be listed twice.
			this.List.Add(FormObject);
			return FormObject;
		}

		public void Remove(Form FormObject)
		{
			// Removes only the first matching entry, and does nothing if the form is not in the
			// list.
			this.List.Remove(FormObject);
		}
	}
}
