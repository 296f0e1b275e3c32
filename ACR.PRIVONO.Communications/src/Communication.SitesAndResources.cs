/*
 * Site and logger management for the connections tree: renaming a logger, adding and deleting
 * sites (optionally also as system connections), building logger child nodes from networked-logger
 * data, reading channel numbers, and loading localized message text. The public operations show
 * dialogs, call Site.SiteSingleton or a driver, update the selected TreeNode's Tag and Text, and
 * finally report the outcome through PrefsSingleton.PromptMsg. Every method catches its own
 * exceptions, reports them via PromptErrorMsg as diagnostics and returns whatever value it held at
 * that point. The prompts read myMessages' ResourcedValue and DefaultValue pairs, which
 * LoadResourcesStructs fills, so they depend on it having run first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Globalization;
using System.Resources;

using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRPublic.TRMessageBox.Controls;
using static ACR.PRIVONO.TRPublic.Preferences;
using ACR.PRIVONO.TRDrivers;

namespace ACR.PRIVONO.Communications
{
	public partial class Communication 
	{
		/// <summary>
		/// Asks for a new name, applies it through Site.SiteSingleton.ResetLoggerName, and on
		/// success writes it into the node's SLogger tag and the node text. Returns true only when
		/// the dialog ends with OK, the text is non-empty and the rename succeeds. The node passed
		/// in is modified in place.
		/// </summary>
		public bool RenameLogger( ref TreeNode selectedNode, string originalName )
		{
			bool result = false;

			try
			{
				string defaultMsgTitle = myMessages.Rename.DefaultValue;
				string resourcedMsgTitle = myMessages.Rename.ResourcedValue;
				string messagePrompt = myMessages.RenameItem.ResourcedValue;

				// Starts as the old name so a cancel or failure report names the original logger;
				// it is replaced by the new name only on success.
				string msgText = originalName;
				// The message starts in its "Failed" form and is switched to "Passed" only on
				// success, so cancel and empty input are also reported as failures.
				string defaultMsgText = defaultMsgTitle + ": " + myMessages.Failed.DefaultValue;
				string resourcedMsgText = resourcedMsgTitle + ": " + myMessages.Failed.ResourcedValue;

				string result_String = "";
				// The 30-character limit and Site.SiteSingleton.InvalidSiteChars are both handed
				// to InputBox with an empty initial text.
				int descriptionMaxLength = 30;
				// Paired with RealtimeTopMostOn in finally, so the topmost state is restored on
				// every path, including exceptions.
				PrefsSingleton.RealtimeTopMostOff();
				InputBox input = new InputBox( resourcedMsgTitle, messagePrompt, result_String, descriptionMaxLength, Site.SiteSingleton.InvalidSiteChars );
				if( input.ShowDialog() == DialogResult.OK )
				{
					Application.DoEvents();
					// Empty text is handled like a cancel: no rename is attempted and result stays
					// false.
					if( input.textBox1.Text.Length > 0 )
					{
						result_String = input.textBox1.Text;

						result = Site.SiteSingleton.ResetLoggerName( result_String, originalName );
						if( result )
						{
							// The node's Tag must be an SLogger; any other type throws here and is
							// caught below.
							SLogger sLoggerNodeTag = (SLogger)(selectedNode.Tag);
							sLoggerNodeTag.NameFromUser = result_String;
							selectedNode.Text = result_String;
							// Writes the modified SLogger back to the node's Tag.
							selectedNode.Tag = sLoggerNodeTag;

							defaultMsgText = defaultMsgTitle + ": " + myMessages.Passed.DefaultValue;
							resourcedMsgText = resourcedMsgTitle + ": " + myMessages.Passed.ResourcedValue;

							msgText = result_String;
						}
					}
				}
				// Disposed only after textBox1.Text has been read above.
				input.Dispose();

				PrefsSingleton.PromptMsg( msgText, msgText, defaultMsgText, resourcedMsgText, OutputKey.Both );
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
			finally
			{
				PrefsSingleton.RealtimeTopMostOn();
			}
			return result;
		}


		/// <summary>
		/// Asks for a site name and adds a site for the driver of the selected MainConnection node.
		/// If the driver is user-addable as a system connection and the user answers Yes, the site
		/// is added with the system flag and SetSystemConnection is called. id receives the new
		/// name only when that call also succeeds. Returns true whenever SiteAdd succeeds.
		/// </summary>
		public bool AddSite( TreeNode selectedNode, ref string id )
		{
			bool result = false;

			try
			{
				string defaultMsgTitle = myMessages.AddSiteFailed.DefaultValue;
				string resourcedMsgTitle = myMessages.AddSiteFailed.ResourcedValue;
				string addSiteTitle = myMessages.AddSiteTitle.ResourcedValue;
				string addSitePrompt = myMessages.AddSitePrompt.ResourcedValue;
				string addAsASystemConnection = myMessages.AddAsASystemConnection.ResourcedValue;

				string result_String = "";
				int descriptionMaxLength = 30;

				PrefsSingleton.RealtimeTopMostOff();
				// Same 30-character limit and invalid-character set as RenameLogger.
				InputBox input = new InputBox( addSiteTitle, addSitePrompt, result_String, descriptionMaxLength, Site.SiteSingleton.InvalidSiteChars );
				if( input.ShowDialog() == DialogResult.OK )
				{
					Application.DoEvents();
					if( input.textBox1.Text.Length > 0 )
					{
						// Holds the driver's app info, device info and connection name, in that
						// order, for SiteAdd.
						string[] info = new string[] { "", "", "" };
						// Stays No when the question is not shown, which selects the plain SiteAdd
						// path below.
						DialogResult msgResult = DialogResult.No;
						result_String = input.textBox1.Text;

						// The node's Tag must be a MainConnection; any other type throws and is
						// reported below.
						MainConnection connM = (MainConnection)(selectedNode.Tag);
						info[0] = connM.XDriver.XAppInfo;
						info[1] = connM.XDriver.XDeviceInfo;
						info[2] = connM.XDriver.ConnectionName;

						// The system-connection question is asked only for drivers that report
						// IsSystemAddableByUser.
						if( connM.XDriver.IsSystemAddableByUser )
						{
							msgResult = MBox.Show( addAsASystemConnection, addSiteTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, false );
							Application.DoEvents();
						}

						if( msgResult == DialogResult.Yes )
						{
							// For a system connection the user's name replaces the driver's
							// connection name, e.g. name "North" gives info = { app info, device
							// info, "North" }.
							info[2] = result_String;
							if( Site.SiteSingleton.SiteAdd( result_String, connM.XDriver.GetType().Name, true, info ) )
							{
								// Set before SetSystemConnection runs, so the add is reported as
								// passed even if that call fails; id then keeps its incoming
								// value.
								result = true;
								if( connM.XDriver.SetSystemConnection( result_String, true ) )
								{
									id = result_String;
								}
							}
						}
						else
						{
							result = Site.SiteSingleton.SiteAdd( result_String, connM.XDriver.GetType().Name, info );
						}

						// The title is switched to the "passed" message only on success; cancel,
						// empty input and failed adds all keep AddSiteFailed.
						if( result == true )
						{
							defaultMsgTitle = myMessages.AddSitePassed.DefaultValue;
							resourcedMsgTitle = myMessages.AddSitePassed.ResourcedValue;
						}
					}
				}
				input.Dispose();

				PrefsSingleton.PromptMsg( myMessages.AddSite.DefaultValue, myMessages.AddSite.ResourcedValue, defaultMsgTitle, resourcedMsgTitle, OutputKey.Both );
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
			finally
			{
				PrefsSingleton.RealtimeTopMostOn();
			}
			return result;
		}



		/// <summary>
		/// Confirms with an OK/Cancel warning and then deletes the site named by the node's
		/// NameFromUser. For a flagged connection it may also remove the driver's system
		/// connection, and id receives NameFromDriver only when the user says Yes and
		/// SetSystemConnection(name, false) succeeds. Returns true when SiteDelete succeeds. Unlike
		/// RenameLogger and AddSite, it does not switch off the realtime topmost state.
		/// </summary>
		public bool DeleteSite( TreeNode siteNode, ref string id )
		{
			bool result = false;

			try
			{
				string messageTitle = myMessages.DeleteSiteWarning.DefaultValue;
				string messageDescription = myMessages.DeleteSiteWarning.ResourcedValue;
				string deleteAsASystemConnection = myMessages.DeleteAsASystemConnection.ResourcedValue;
				
				// The cast runs before any dialog, so a Tag that is not an SConnection fails
				// without prompting.
				SConnection conS = (SConnection)siteNode.Tag;
				if( MBox.Show( messageDescription, myMessages.DeleteSiteTitle.ResourcedValue, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, false ) == DialogResult.OK )
				{
					DialogResult msgResult = DialogResult.No;
					// The site is deleted by its user name, but the system connection is addressed
					// by the driver name captured here.
					string name = conS.NameFromDriver;
					if( Site.SiteSingleton.SiteDelete( conS.NameFromUser ) )
					{
						result = true;

						if( conS.IsFlagged )
						{
							// The loop stops at the first default connection whose plugin type
							// matches DriverType, compared case-insensitively; on every branch it
							// breaks, so later matches are never examined.
							foreach( BaseConnection con in TRDriver.TRDriverSingleton.DefaultConnections )
							{
								if( ( conS.DriverType.ToUpper() == con.PlugInInfo.TypeString.ToUpper() ) )
								{
									// A matching driver that is not user-addable ends the search
									// without asking, leaving id unchanged.
									if( con.IsSystemAddableByUser == false )
									{
										break;
									}

									msgResult = MBox.Show( deleteAsASystemConnection, myMessages.DeleteSiteTitle.ResourcedValue, MessageBoxButtons.YesNo, MessageBoxIcon.Question, false );
									Application.DoEvents();
									if( ( msgResult == DialogResult.Yes ) && ( con.SetSystemConnection( name, false ) ) )
									{
										id = name;
										break;
									}
									break;
								}
							}
						}
						// Reported as passed once SiteDelete succeeds, whatever happened with the
						// system connection.
						messageTitle = myMessages.DeleteSitePassed.DefaultValue;
						messageDescription = myMessages.DeleteSitePassed.ResourcedValue;
					}
					else
					{
						messageTitle = myMessages.DeleteSiteFailed.DefaultValue;
						messageDescription = myMessages.DeleteSiteFailed.ResourcedValue;
					}
				}
				else
				{
					// Cancel skips deletion entirely; result stays false.
					messageTitle = myMessages.DeleteSiteCancelled.DefaultValue;
					messageDescription = myMessages.DeleteSiteCancelled.ResourcedValue;
				}

				PrefsSingleton.PromptMsg( myMessages.DeleteSiteTitle.DefaultValue, myMessages.DeleteSiteTitle.ResourcedValue, messageTitle, messageDescription, OutputKey.Both );
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
			return result;
		}



		/// <summary>
		/// Passes the tree node, id and insert flag unchanged to ScanUSBConnectionNode and adds
		/// only error reporting.
		/// </summary>
		public void ScanSystemSite( ref TreeNode connectionsNode, string id, bool isInsert )
		{
			try
			{
				ScanUSBConnectionNode( ref connectionsNode, id, isInsert );
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
		}


		/// <summary>
		/// Parses xmlInfo into a list of entries through Site.SiteSingleton.GetNetworkLists and
		/// expands each entry into SLogger objects with AddNetworkLoggers. Returns an empty list,
		/// never null, when parsing yields null or throws. AddNetworkLoggers catches its own
		/// errors, so one bad entry does not stop the rest.
		/// </summary>
		private ArrayList GetNetworkedLoggers( string xmlInfo )
		{
			ArrayList resultList = new ArrayList();

			try
			{
				ArrayList networkList = new ArrayList();
				networkList = Site.SiteSingleton.GetNetworkLists( xmlInfo );

				if( networkList != null )
				{
					for( int index = 0; index < networkList.Count; index++ )
					{
						AddNetworkLoggers( ref resultList, networkList, index );
					}
				}
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
			return resultList;
		}


		/// <summary>
		/// Merges the comma-separated advancedList into networkList in place, adding only items not
		/// already present. With both lists non-empty, each trimmed advanced item is compared
		/// case-insensitively against the original network items, so network "A, B" and advanced
		/// "b, C" give "A, B, C". Repeats inside advancedList are not checked against each other:
		/// "C, c" would add both. With networkList null or empty, the trimmed advanced items are
		/// joined with ", ", e.g. " x ,y" gives "x, y". A null or empty advancedList leaves
		/// networkList unchanged, except that null becomes "".
		/// </summary>
		private void GetNetworkedListChecked( ref string networkList, string advancedList )
		{
			try
			{
				bool doneNetworkList = false;
				bool doneAdvancedList = false;

				if( networkList != null )
				{
					if( networkList.Length > 0 )
					{
						doneNetworkList = true;
					}
				}
				else
				{
					networkList = "";
				}

				if( ( advancedList != null ) && ( advancedList.Length > 0 ) )
				{
					doneAdvancedList = true;
				}

				if( doneAdvancedList )
				{
					if( doneNetworkList )
					{
						// The network items are split once, before any appends, so later
						// comparisons see only the original entries.
						string[] networkListArray = networkList.Split( new char[] { ',' } );
						string[] advancedListArray = advancedList.Split( new char[] { ',' } );

						bool foundDuplicate = false;
						for( int advIndex = 0; advIndex < advancedListArray.Length; advIndex++ )
						{
							foundDuplicate = false;
							for( int netIndex = 0; netIndex < networkListArray.Length; netIndex++ )
							{
								if( ( advancedListArray[advIndex].Trim().ToUpper() ) == ( networkListArray[netIndex].Trim().ToUpper() ) )
								{
									foundDuplicate = true;
									break; //--- Found duplicate
								}
							}

							if( !foundDuplicate )
							{
								networkList = networkList + ", " + advancedListArray[advIndex].Trim();
							}
						}
					}
					else
					{
						string[] advancedListArray = advancedList.Split( new char[] { ',' } );
						for( int advIndex = 0; advIndex < advancedListArray.Length; advIndex++ )
						{
							if( advIndex > 0 )
							{
								networkList = networkList + ", ";
							}
							networkList = networkList + advancedListArray[advIndex].Trim();
						}
					}
				}
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
		}

		/// <summary>
		/// Joins the NameFromDriver of each logger in the driver's XNetworkedList with ", " and
		/// skips null or empty names, e.g. names "L1", "" and "L2" give "L1, L2". A null
		/// XNetworkedList is replaced on the driver with an empty list, so the result is "". Each
		/// element must be an SLogger.
		/// </summary>
		private string GetNetworkedList( MainConnection connM )
		{
			string list = "";
			try
			{
				if( connM.XDriver.XNetworkedList == null )
				{
					connM.XDriver.XNetworkedList = new ArrayList();
				}

				SLogger sLogger;
				for( int index = 0; index < connM.XDriver.XNetworkedList.Count; index++ )
				{
					sLogger = (SLogger)( connM.XDriver.XNetworkedList[index] );
					if( ( sLogger.NameFromDriver != null ) && ( sLogger.NameFromDriver.Length > 0 ) )
					{
						list = list + sLogger.NameFromDriver + ", ";
					}
				}
				// Each name is appended with a trailing ", ", so the final separator is removed
				// here.
				if( ( list.Length > 0 ) && ( list.EndsWith( ", " ) ) )
				{
					list = list.Remove( list.Length - 2, 2 );
				}
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
			return list;
		}

		/// <summary>
		/// Same as the overload above, but keeps only loggers whose DriverType equals loggerType,
		/// ignoring case. If loggerType is null, the first logger with a name throws before
		/// anything is added, and "" is returned after the error is reported.
		/// </summary>
		private string GetNetworkedList( MainConnection connM, string loggerType )
		{
			string list = "";
			try
			{
				if( connM.XDriver.XNetworkedList == null )
				{
					connM.XDriver.XNetworkedList = new ArrayList();
				}

				SLogger sLogger;
				for( int index = 0; index < connM.XDriver.XNetworkedList.Count; index++ )
				{
					sLogger = (SLogger)( connM.XDriver.XNetworkedList[index] );
					if( ( sLogger.NameFromDriver != null ) && ( sLogger.NameFromDriver.Length > 0 ) && ( sLogger.DriverType.ToUpper() == loggerType.ToUpper() ) )
					{
						list = list + sLogger.NameFromDriver + ", ";
					}
				}
				if( ( list.Length > 0 ) && ( list.EndsWith( ", " ) ) )
				{
					list = list.Remove( list.Length - 2, 2 );
				}
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
			return list;
		}

		/// <summary>
		/// Expands one parsed entry into SLogger objects appended to resultList. The entry must be
		/// a string[] with at least two elements: [0] is the driver type and [1] holds names
		/// separated by '|'. For example { "T", "A|B" } becomes "A, B", which splits into "A" and "
		/// B" and gives two loggers, A and B, both of type T. Commas already inside [1] also split
		/// names, and an empty [1] yields one logger with an empty name.
		/// </summary>
		private void AddNetworkLoggers( ref ArrayList resultList, ArrayList networkList, int index )
		{
			try
			{
				string[] networkListA = (string[])networkList[index];
				SLogger sLogger;
				string resourcedName = "";

				// Entries with fewer than two elements are skipped silently.
				if( ( networkListA != null ) && ( networkListA.GetUpperBound( 0 ) > 0 ) )
				{
					string tempName = networkListA[1].Replace( "|", ", " );
					string[] nameList = tempName.Split( new char[] { ',' } );
					for( int nameIndex = 0; nameIndex <= nameList.GetUpperBound( 0 ); nameIndex++ )
					{
						sLogger = new SLogger();
						sLogger.NameFromDriver = nameList[nameIndex].Trim();
						// A non-empty default name from preferences becomes the user-facing name;
						// otherwise the driver name is used.
						resourcedName = PrefsSingleton.GetDefaultLoggerName( sLogger.NameFromDriver );
						if( ( resourcedName != null ) && ( resourcedName.Length > 0 ) )
						{
							sLogger.NameFromUser = resourcedName;
						}
						else
						{
							sLogger.NameFromUser = sLogger.NameFromDriver;
						}
						sLogger.DriverType = networkListA[0];

						resultList.Add( sLogger );
					}
				}
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
		}


		/// <summary>
		/// Adds one child node under siteNode for each networked logger whose driver type is in the
		/// preferences defaults list, and skips the rest. Each node shows NameFromUser, uses the
		/// Normal icon index for both image and selected image, and carries its SLogger as Tag. An
		/// exception stops further additions, but nodes already added remain.
		/// </summary>
		public void AddSiteLoggers( ref TreeNode siteNode, string xmlInfo )
		{
			try
			{
				ArrayList networkedLoggerList = new ArrayList();
				networkedLoggerList = this.GetNetworkedLoggers( xmlInfo );

				if( networkedLoggerList != null )
				{
					for( int index = 0; index < networkedLoggerList.Count; index++ )
					{
						SLogger sLogger = (SLogger)networkedLoggerList[index];
						if( PrefsSingleton.GetIsDriverInDefaultsList( sLogger.DriverType ) )
						{
							TreeNode newNode = new TreeNode( sLogger.NameFromUser, Site.SiteSingleton.GetLoggerIconIndex( sLogger.DriverType, BaseLoggerIconIndexKey.Normal ), Site.SiteSingleton.GetLoggerIconIndex( sLogger.DriverType, BaseLoggerIconIndexKey.Normal ) );
							newNode.Tag = sLogger;
							siteNode.Nodes.Add( newNode );
						}
					}
				}
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
		}


		/// <summary>
		/// Reads the channel count from the realtime frame logger of the node's MainLogger tag;
		/// returns 0 if anything along that chain fails.
		/// </summary>
		public int GetLoggerChannelCount( TreeNode loggerNode )
		{
			int channelCount = 0;

			try
			{
				MainLogger mainLoggerNodeTag = (MainLogger)loggerNode.Tag;
				channelCount = mainLoggerNodeTag.XDriver.RealtimeFrameLogger.NumberOfChannels;
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
			return channelCount;
		}

		/// <summary>
		/// Writes the channel number and enabled flag of the logger channel at index into slot 0 of
		/// both arrays. Nothing is written when channels is null or empty, and isChannelsEnabled
		/// must have at least one element.
		/// </summary>
		public void SetLoggerChannelNumber( TreeNode loggerNode, ref int[] channels, ref bool[] isChannelsEnabled, int index )
		{
			try
			{
				MainLogger mainLoggerNodeTag = (MainLogger)loggerNode.Tag;
				if( ( channels != null ) && ( channels.Length > 0 ) )
				{
					channels[0] = mainLoggerNodeTag.XDriver.RealtimeFrameLogger.GetChannelNumberByIndex( index );
					isChannelsEnabled[0] = mainLoggerNodeTag.XDriver.RealtimeFrameLogger.Channel[index].ChannelEnabled;
				}
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
		}

		/// <summary>
		/// Fills both arrays slot by slot for logger indices 0 to channels.Length - 1. The length
		/// of channels sets how many channels are read, and isChannelsEnabled must be at least as
		/// long. If an index has no matching channel, the exception is reported after the earlier
		/// slots have been filled.
		/// </summary>
		public void SetLoggerChannelNumbers( TreeNode loggerNode, ref int[] channels, ref bool[] isChannelsEnabled )
		{
			try
			{
				MainLogger mainLoggerNodeTag = (MainLogger)loggerNode.Tag;
				if( ( channels != null ) && ( channels.Length > 0 ) )
				{
					for( int index = 0; index < channels.Length; index++ )
					{
						channels[index] = mainLoggerNodeTag.XDriver.RealtimeFrameLogger.GetChannelNumberByIndex( index );
						isChannelsEnabled[index] = mainLoggerNodeTag.XDriver.RealtimeFrameLogger.Channel[index].ChannelEnabled;
					}
				}
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
		}

		/// <summary>
		/// For each message, ResourcedValue receives the current-culture text and DefaultValue is
		/// overwritten with the invariant text through GetResettingResource. A name missing from
		/// the resources leaves both at the default already in the field. GetResource and
		/// GetDefaultResource catch their own errors, so one bad lookup affects only that entry.
		/// </summary>
		private void LoadResourcesStructs()
		{
			try
			{
				this.myMessages.AddAsASystemConnection.ResourcedValue = this.GetResettingResource( this.myMessages.AddAsASystemConnection.NameValue, ref this.myMessages.AddAsASystemConnection.DefaultValue );
				this.myMessages.AddSite.ResourcedValue = this.GetResettingResource( this.myMessages.AddSite.NameValue, ref this.myMessages.AddSite.DefaultValue );
				this.myMessages.AddSiteFailed.ResourcedValue = this.GetResettingResource( this.myMessages.AddSiteFailed.NameValue, ref this.myMessages.AddSiteFailed.DefaultValue );
				this.myMessages.AddSitePassed.ResourcedValue = this.GetResettingResource( this.myMessages.AddSitePassed.NameValue, ref this.myMessages.AddSitePassed.DefaultValue );
				this.myMessages.AddSitePrompt.ResourcedValue = this.GetResettingResource( this.myMessages.AddSitePrompt.NameValue, ref this.myMessages.AddSitePrompt.DefaultValue );
				this.myMessages.AddSiteTitle.ResourcedValue = this.GetResettingResource( this.myMessages.AddSiteTitle.NameValue, ref this.myMessages.AddSiteTitle.DefaultValue );
				this.myMessages.BackingUp.ResourcedValue = this.GetResettingResource( this.myMessages.BackingUp.NameValue, ref this.myMessages.BackingUp.DefaultValue );
				this.myMessages.BackupCancelled.ResourcedValue = this.GetResettingResource( this.myMessages.BackupCancelled.NameValue, ref this.myMessages.BackupCancelled.DefaultValue );
				this.myMessages.BackupComplete.ResourcedValue = this.GetResettingResource( this.myMessages.BackupComplete.NameValue, ref this.myMessages.BackupComplete.DefaultValue );
				this.myMessages.BackupPosition.ResourcedValue = this.GetResettingResource( this.myMessages.BackupPosition.NameValue, ref this.myMessages.BackupPosition.DefaultValue );
				this.myMessages.BackupStarted.ResourcedValue = this.GetResettingResource( this.myMessages.BackupStarted.NameValue, ref this.myMessages.BackupStarted.DefaultValue );
				this.myMessages.BackupStartFailure.ResourcedValue = this.GetResettingResource( this.myMessages.BackupStartFailure.NameValue, ref this.myMessages.BackupStartFailure.DefaultValue );
				this.myMessages.ConnectionsScan.ResourcedValue = this.GetResettingResource( this.myMessages.ConnectionsScan.NameValue, ref this.myMessages.ConnectionsScan.DefaultValue );
				this.myMessages.ContactAttempt.ResourcedValue = this.GetResettingResource( this.myMessages.ContactAttempt.NameValue, ref this.myMessages.ContactAttempt.DefaultValue );
				this.myMessages.ContactFailure.ResourcedValue = this.GetResettingResource( this.myMessages.ContactFailure.NameValue, ref this.myMessages.ContactFailure.DefaultValue );
				this.myMessages.ContactResult.ResourcedValue = this.GetResettingResource( this.myMessages.ContactResult.NameValue, ref this.myMessages.ContactResult.DefaultValue );
				this.myMessages.Current.ResourcedValue = this.GetResettingResource( this.myMessages.Current.NameValue, ref this.myMessages.Current.DefaultValue );
				this.myMessages.DeleteAsASystemConnection.ResourcedValue = this.GetResettingResource( this.myMessages.DeleteAsASystemConnection.NameValue, ref this.myMessages.DeleteAsASystemConnection.DefaultValue );
				this.myMessages.DeleteSiteCancelled.ResourcedValue = this.GetResettingResource( this.myMessages.DeleteSiteCancelled.NameValue, ref this.myMessages.DeleteSiteCancelled.DefaultValue );
				this.myMessages.DeleteSiteFailed.ResourcedValue = this.GetResettingResource( this.myMessages.DeleteSiteFailed.NameValue, ref this.myMessages.DeleteSiteFailed.DefaultValue );
				this.myMessages.DeleteSitePassed.ResourcedValue = this.GetResettingResource( this.myMessages.DeleteSitePassed.NameValue, ref this.myMessages.DeleteSitePassed.DefaultValue );
				this.myMessages.DeleteSiteTitle.ResourcedValue = this.GetResettingResource( this.myMessages.DeleteSiteTitle.NameValue, ref this.myMessages.DeleteSiteTitle.DefaultValue );
				this.myMessages.DeleteSiteWarning.ResourcedValue = this.GetResettingResource( this.myMessages.DeleteSiteWarning.NameValue, ref this.myMessages.DeleteSiteWarning.DefaultValue );
				this.myMessages.EquationInitializationFailed.ResourcedValue = this.GetResettingResource( this.myMessages.EquationInitializationFailed.NameValue, ref this.myMessages.EquationInitializationFailed.DefaultValue );
				this.myMessages.EquationInitializationPassed.ResourcedValue = this.GetResettingResource( this.myMessages.EquationInitializationPassed.NameValue, ref this.myMessages.EquationInitializationPassed.DefaultValue );
				this.myMessages.Failed.ResourcedValue = this.GetResettingResource( this.myMessages.Failed.NameValue, ref this.myMessages.Failed.DefaultValue );
				this.myMessages.LoggerEvent.ResourcedValue = this.GetResettingResource( this.myMessages.LoggerEvent.NameValue, ref this.myMessages.LoggerEvent.DefaultValue );
				this.myMessages.New.ResourcedValue = this.GetResettingResource( this.myMessages.New.NameValue, ref this.myMessages.New.DefaultValue );
				this.myMessages.NotEnoughSamples.ResourcedValue = this.GetResettingResource( this.myMessages.NotEnoughSamples.NameValue, ref this.myMessages.NotEnoughSamples.DefaultValue );
				this.myMessages.NumberOfSamples.ResourcedValue = this.GetResettingResource( this.myMessages.NumberOfSamples.NameValue, ref this.myMessages.NumberOfSamples.DefaultValue );
				this.myMessages.ParsedFailure.ResourcedValue = this.GetResettingResource( this.myMessages.ParsedFailure.NameValue, ref this.myMessages.ParsedFailure.DefaultValue );
				this.myMessages.Passed.ResourcedValue = this.GetResettingResource( this.myMessages.Passed.NameValue, ref this.myMessages.Passed.DefaultValue );
				this.myMessages.Removed.ResourcedValue = this.GetResettingResource( this.myMessages.Removed.NameValue, ref this.myMessages.Removed.DefaultValue );
				this.myMessages.Rename.ResourcedValue = this.GetResettingResource( this.myMessages.Rename.NameValue, ref this.myMessages.Rename.DefaultValue );
				this.myMessages.RenameItem.ResourcedValue = this.GetResettingResource( this.myMessages.RenameItem.NameValue, ref this.myMessages.RenameItem.DefaultValue );
				this.myMessages.Scan.ResourcedValue = this.GetResettingResource( this.myMessages.Scan.NameValue, ref this.myMessages.Scan.DefaultValue );
				this.myMessages.Scanning.ResourcedValue = this.GetResettingResource( this.myMessages.Scanning.NameValue, ref this.myMessages.Scanning.DefaultValue );
				this.myMessages.SitesLoad.ResourcedValue = this.GetResettingResource( this.myMessages.SitesLoad.NameValue, ref this.myMessages.SitesLoad.DefaultValue );
				this.myMessages.StatusFailure.ResourcedValue = this.GetResettingResource( this.myMessages.StatusFailure.NameValue, ref this.myMessages.StatusFailure.DefaultValue );
				this.myMessages.UnmatchedFailure.ResourcedValue = this.GetResettingResource( this.myMessages.UnmatchedFailure.NameValue, ref this.myMessages.UnmatchedFailure.DefaultValue );
				this.myMessages.UserCancelled.ResourcedValue = this.GetResettingResource( this.myMessages.UserCancelled.NameValue, ref this.myMessages.UserCancelled.DefaultValue ); 
				this.myMessages.XMLLength.ResourcedValue = this.GetResettingResource( this.myMessages.XMLLength.NameValue, ref this.myMessages.XMLLength.DefaultValue );
				this.myMessages.XMLParsed.ResourcedValue = this.GetResettingResource( this.myMessages.XMLParsed.NameValue, ref this.myMessages.XMLParsed.DefaultValue );
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
		}

		/// <summary>
		/// Looks up resourceName in Communication.RM for culture Communication.CI, falling back to
		/// resourceDefault when the lookup returns null or an empty string.
		/// </summary>
		private string GetResource( string resourceName, string resourceDefault )
		{
			string returnStr = resourceDefault;
			try
			{
				string tempStr = "";
				tempStr = Communication.RM.GetString( resourceName, Communication.CI );
				if( ( tempStr != null ) && ( tempStr.Length > 0 ) )
				{
					returnStr = tempStr;
				}
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
			return returnStr;
		}

		/// <summary>
		/// Same as GetResource, but looks up the invariant culture, which reads the neutral
		/// resources.
		/// </summary>
		private string GetDefaultResource( string resourceName, string resourceDefault )
		{
			string returnStr = resourceDefault;
			try
			{
				string tempStr = "";
				tempStr = Communication.RM.GetString( resourceName, CultureInfo.InvariantCulture );
				if( ( tempStr != null ) && ( tempStr.Length > 0 ) )
				{
					returnStr = tempStr;
				}
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
			return returnStr;
		}

		/// <summary>
		/// Returns the localized text and also rewrites the caller's default with the invariant
		/// text. If both lookups succeed, the result is localized and the default holds the neutral
		/// string; if neither finds the name, both keep the original default. The order matters:
		/// the GetResource call uses the default before it is overwritten.
		/// </summary>
		private string GetResettingResource( string resourceName, ref string resourceDefault )
		{
			string returnStr = resourceDefault;
			try
			{
				returnStr = this.GetResource( resourceName, resourceDefault );

				resourceDefault = this.GetDefaultResource( resourceName, resourceDefault );
			}
			catch( Exception exception )
			{
				PrefsSingleton.PromptErrorMsg( exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Diagnostic, true, false );
			}
			return returnStr;
		}

		public string Caption
		{
			get { return this.m_Caption; }
			set { this.m_Caption = value; }
		}

		/// <summary>
		/// Plain accessor for m_ConnectionsNode with no validation; setting it replaces the stored
		/// node reference.
		/// </summary>
		public TreeNode ConnectionsNode
		{
			get { return this.m_ConnectionsNode; }
			set { this.m_ConnectionsNode = value; }
		}

	}
}
