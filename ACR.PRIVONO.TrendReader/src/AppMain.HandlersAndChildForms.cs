/*
 * Routes messages, errors and user commands from the tree view, menus and background events to the
 * right dialogs, child windows and log output. Events raised off the UI thread are queued onto it
 * with BeginInvoke, and their matching handlers run later on that thread. Realtime display windows
 * lose their always-on-top state while modal dialogs are open, through a counter shared by the off
 * and on handlers. Renames and name refreshes update the tag objects and node text in both the
 * connections and sites branches, then rebuild the sites view. Graph files are opened by turning a
 * file extension into a filter index that matches the open-file dialog's filter order.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Resources;
using System.Reflection;
using System.IO;

using Management = System.Management;

using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.Calibration;
using ACR.PRIVONO.LegacyFiles;
using ACR.PRIVONO.XConnections;
using ACR.PRIVONO.XLoggers;

using C1.Win.C1Command;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.TRFileFrames;


namespace ACR.PRIVONO.TrendReader {
	public partial class AppMain : System.Windows.Forms.Form {
		// ===================================================================================
		// Specific Class Members
		// ===================================================================================

		#region Event_Handlers
		// EVENTS HANDLERS  -----------------------------------------

		void OnConnectionIconify(object sender, ConnectionEventArgs e) {
			try {
				// Queues OnConnectionIconifyHandler on the form's UI thread with the original
				// sender and arguments, so the caller does not wait for it. An
				// InvalidOperationException, as BeginInvoke raises when the form has no window
				// handle, is ignored without a prompt.
				OnConnectionIconifyDelegate cid = new OnConnectionIconifyDelegate(OnConnectionIconifyHandler);
				object[] paramList = new object[2] { sender, e };
				this.BeginInvoke(cid, paramList);
			}
			catch (System.InvalidOperationException) { }
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}


		void OutputErrorMessage(object sender, System.EventArgs e) {
			try {
				// The exact type is compared, so a subclass of MessageLogErrorArgs falls to the
				// else branch. Any other argument type fails the cast there and is swallowed by
				// the empty catch.
				if (e.GetType() == typeof(MessageLogErrorArgs)) {
					MessageLogErrorArgs ev = (MessageLogErrorArgs)e;
					Preferences.PrefsSingleton.PromptMsg(ev.ErrorMessageHeader, ev.ErrorMessageHeaderResourced, ev.ErrorException.Message, ev.ErrorException.Message, ev.MessagePriority);
					// Detailed errors also send the full formatted exception text to the log only,
					// under the same header as the short message.
					if (ev.IsDetailed) {
						string errorDetail = "";
						Preferences.PrefsSingleton.GetFormattedErrorText(ev.ErrorException, ref errorDetail);
						Preferences.PrefsSingleton.PromptMsg(ev.ErrorMessageHeader, ev.ErrorMessageHeaderResourced, errorDetail, ev.ErrorException.Message, OutputKey.LogOnly);
					}
					if (ev.IsBoxed) {
						MBox.ShowError(ev.ErrorException);
					}
				}
				else {
					OutputErrorMsgArgs ev = (OutputErrorMsgArgs)e;
					Preferences.PrefsSingleton.PromptMsg(ev.ErrorMessageHeader, ev.ErrorMessageHeaderResourced, ev.ErrorException.Message, ev.ErrorException.Message, ev.MessagePriority);
					if (ev.IsBoxed) {
						MBox.ShowError(ev.ErrorException);
					}
				}
			}
			catch (System.Exception) { }
		}

		void OutputMessage(object sender, EventArgs e) {
			try {
				// Both branches queue OutputMessageHandler on the UI thread with five arguments.
				// Only the MessageLogArgs priority is cast to int. As with errors, the exact type
				// decides the branch and a failed cast is swallowed.
				if (e.GetType() == typeof(MessageLogArgs)) {
					MessageLogArgs ev = (MessageLogArgs)e;
					this.BeginInvoke(new OutputMessageDelegate(OutputMessageHandler), new object[5] {
						ev.MessageHeader, ev.MessageHeaderResourced, 
						ev.Message, ev.MessageResourced, (int)ev.MessagePriority 
					});
				}
				else {
					OutputMsgArgs ev = (OutputMsgArgs)e;
					this.BeginInvoke(new OutputMessageDelegate(OutputMessageHandler), new object[5] { 
						ev.MessageHeader, ev.MessageHeaderResourced,
						ev.Message, ev.MessageResourced, ev.MessagePriority 
					});
				}
			}
			catch (System.InvalidOperationException) { }
			catch (System.Exception) { }
		}

		void OutputMessageToLog(string fullMsg, string debugMsg, bool isResourced) {
			try {
				// FieldText is the text read from the splash screen in SetFieldText, passed with
				// every log line. If that has not run yet, the log gets whatever FieldText holds.
				DataFolder.DataFolderSingleton.AppendToLog(fullMsg, FieldText); 
				// Resourced messages are logged twice: first the full message, then the debug text
				// with Preferences.DebugSuffix appended.
				if (isResourced) {
					debugMsg += Preferences.DebugSuffix;
					DataFolder.DataFolderSingleton.AppendToLog(debugMsg, FieldText);
				}
			}
			catch (System.ObjectDisposedException) { }
			catch (System.Exception) { }
		}

		void SetRTDTopMostOff(object sender, EventArgs e) {
			try {
				// RealtimeOffCount works as a nesting counter, and a negative value is treated as
				// a fresh start at one. For example, two Off calls give 2. The first On gives 1
				// and the windows stay off top-most; the second On gives 0 and restores them.
				if (RealtimeOffCount < 0) {
					RealtimeOffCount = 1;
				}
				else {
					RealtimeOffCount++;
				}
				// Windows are changed only when IsExistings[12] is set. The count still changes
				// either way.
				if (IsExistings[12]) {
					SetRTDTopMost(false);
				}
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}

		void SetRTDTopMostOn(object sender, EventArgs e) {
			try {
				RealtimeOffCount = RealtimeOffCount - 1;
				// The on-top settings are restored only once every earlier Off has been matched,
				// that is at zero or below.
				if ((RealtimeOffCount <= 0) && IsExistings[12]) {
					SetRTDTopMost(true);
				}
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}

		void SetRTDTopMost(bool toggleOn) {
			try {
				RealtimeDisplay aForm;
				foreach (Form Formx in Preferences.PrefsSingleton.ChildFormsCollection) {
					if (Formx is RealtimeDisplay) {
						aForm = (RealtimeDisplay)Formx;
						if (toggleOn) {
							// Each realtime display returns to its own saved top-most setting
							// rather than a forced true, so windows that were never top-most stay
							// that way.
							aForm.TopMost = aForm.GetTopMostSetting();
						}
						else {
							aForm.TopMost = false;
						}
					}
				}
			}
			catch (System.InvalidOperationException) { }
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}

		void IndexedRename(ref TreeNode selectedNode, int limbIndex) {
			try {
				string curName = selectedNode.Text;
				// Only site and site-logger nodes can be renamed here. Any other limb index leaves
				// the node unchanged.
				switch (limbIndex) {
					case (int)LimbIndexKey.TreeSites: 
						SiteRename(ref selectedNode, curName);
						break;
					case (int)LimbIndexKey.TreeSitesLoggers: 
						LoggerRename(ref selectedNode, curName);
						break;
				}
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}

		void IndexedSettings(int limbIndex) {
			try {
				// settingsNode stays null when nothing is selected. The editors get that null for
				// the connection and site cases.
				TreeNode settingsNode = null;
				if (treeLeft.SelectedNode != null) {
					settingsNode = treeLeft.SelectedNode;
				}
				switch (limbIndex) {
					case (int)LimbIndexKey.DesktopControlPanel: 
						DisplayPreferences(false);
						break;
					case (int)LimbIndexKey.TreeConnections: 
						EditConnSettings(ref settingsNode);
						break;
					case (int)LimbIndexKey.TreeSites: 
						EditSiteSettings(ref settingsNode);
						break;
					case (int)LimbIndexKey.TreeSitesLoggers: // show the PARENT settings
						// For a logger under a site, the selection moves up to its parent site,
						// and that site's settings editor opens.
						settingsNode = treeLeft.SelectedNode.Parent;
						treeLeft.SelectedNode = treeLeft.SelectedNode.Parent;
						EditSiteSettings(ref settingsNode);
						break;
					// Redirector nodes and their loggers have no settings editor, so nothing
					// happens for them.
					case (int)LimbIndexKey.TreeConnectionsRedirectors:
						break;
					case (int)LimbIndexKey.TreeConnectionsRedirectorLoggers:
						break;
				}
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}

		void SiteRename(ref TreeNode selectedNode, string originalName) {
			try {
				// The connection branch is updated only if the communications layer accepts the
				// rename.
				if (Communication.CommsSingleton.RenameSite(ref selectedNode, originalName)) {
					// change the NAME and TAG in the connections node
					foreach (TreeNode cNode in trNodes.Connections.Node.Nodes) {
						// A connection node must match on its shown name and also on the driver
						// name, both case-insensitively, so a node with the same text from another
						// driver is not changed. Only the first match is updated.
						if (cNode.Text.ToUpper() == originalName.ToUpper()) {
							SConnection conn = (SConnection)selectedNode.Tag;
							MainConnection mconn = (MainConnection)cNode.Tag;
							if (mconn.XDriver.ConnectionName.ToUpper() == conn.NameFromDriver.ToUpper()) {
								mconn.XDriver.LocalName = conn.NameFromUser;
								// ConnectionsNameChange gets the old node text before cNode.Text
								// is overwritten, so it can still find entries under the previous
								// name.
								ConnectionsNameChange(cNode.Text, mconn.XDriver.LocalName);
								cNode.Text = mconn.XDriver.LocalName;
								cNode.Tag = mconn;
								break;
							}
						}
					}
					// look for GRAPHS, just load everything
					LoadAllSites();
				}
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}

		void LoggerRename(ref TreeNode selectedNode, string originalName) {
			try {
				if (Communication.CommsSingleton.RenameLogger(ref selectedNode, originalName)) {
					// change the NAME and TAG in the connections node
					foreach (TreeNode cNode in trNodes.Connections.Node.Nodes) {
						// There is no break in this pass, so every logger node under every
						// connection that matches both names takes the new local name.
						foreach (TreeNode sNode in cNode.Nodes) {
							if (sNode.Text.ToUpper() == originalName.ToUpper()) {
								SLogger logger = (SLogger)selectedNode.Tag;
								MainLogger mlogger = (MainLogger)sNode.Tag;
								if (mlogger.XDriver.LoggerName.ToUpper() == logger.NameFromDriver.ToUpper()) {
									mlogger.XDriver.LocalName = logger.NameFromUser;
									sNode.Text = mlogger.XDriver.LocalName;
									sNode.Tag = mlogger;
								}
							}
						}
					}
					// change the NAME and TAG in the sites node
					foreach (TreeNode cNode in trNodes.Sites.Node.Nodes) {
						foreach (TreeNode lNode in cNode.Nodes) {
							if (lNode.Text.ToUpper() == originalName.ToUpper()) {
								SLogger logger = (SLogger)selectedNode.Tag;
								SLogger slogger = (SLogger)lNode.Tag;
								if (slogger.NameFromDriver.ToUpper() == logger.NameFromDriver.ToUpper()) {
									slogger.NameFromUser = logger.NameFromUser;
									lNode.Text = slogger.NameFromUser;
									lNode.Tag = slogger;
									// The break leaves only the inner loop, so at most one logger
									// per site node is renamed, but the search goes on under the
									// other sites.
									break;
								}
							}
						}
					}
					// look for GRAPHS, just load everything
					LoadAllSites();
				}
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}

		void LoggerNamesRefresh() {
			try {
				string defName;
				foreach (TreeNode cNode in trNodes.Connections.Node.Nodes) {
					foreach (TreeNode sNode in cNode.Nodes) {
						MainLogger mlogger = (MainLogger)sNode.Tag;
						// An empty or null default name from preferences makes the logger fall
						// back to its driver name. The connections and sites branches follow the
						// same rule.
						defName = Preferences.PrefsSingleton.GetDefaultLoggerName(mlogger.XDriver.LoggerName);
						if (defName != null && defName.Length > 0) {
							mlogger.XDriver.LocalName = defName;
						}
						else {
							mlogger.XDriver.LocalName = mlogger.XDriver.LoggerName;
						}
						sNode.Text = mlogger.XDriver.LocalName;
						sNode.Tag = mlogger;
					}
				}
				foreach (TreeNode cNode in trNodes.Sites.Node.Nodes) {
					foreach (TreeNode lNode in cNode.Nodes) {
						SLogger slogger = (SLogger)lNode.Tag;
						defName = Preferences.PrefsSingleton.GetDefaultLoggerName(slogger.NameFromDriver);
						if (defName != null && defName.Length > 0) {
							slogger.NameFromUser = defName;
						}
						else {
							slogger.NameFromUser = slogger.NameFromDriver;
						}
						lNode.Text = slogger.NameFromUser;
						lNode.Tag = slogger;
					}
				}
				// The sites tree is rebuilt after all nodes are renamed so dependent views match.
				LoadAllSites();
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}

		void RefreshDisplays() {
			try {
				// Commands are refreshed only while the refresh command is visible.
				if (c1CommandViewRefresh.Visible) {
					bool gpwOn = false;
					switch (myTrackerInfo.IndexFocus) {
						case LimbIndexKey.DesktopFolder: 
						case LimbIndexKey.DesktopFileDLForTRW:
						case LimbIndexKey.DesktopDriveFolder:
						case LimbIndexKey.DesktopIE: 
						case LimbIndexKey.DesktopRecycleBin: 
						case LimbIndexKey.DesktopFileGPW:
						case LimbIndexKey.DesktopFileEQU:
							// gpwOn is true only when the focus is on one of these desktop, file
							// or browser items, and false for tree limbs.
							gpwOn = true; 
							break;
					}
					BrowserNavigateHandler(CommandStateChangeKey.UpdateCommands, panelInfo.Visible, gpwOn);
				}
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}

		}

		void SetCursors(bool isAppStart) {
			try {
				if (isAppStart) {
					Cursor.Current = Cursors.AppStarting;
					this.Cursor = Cursors.AppStarting;
					richBrief.Cursor = Cursors.AppStarting;
					richOutput.Cursor = Cursors.AppStarting;
				}
				else {
					// Text boxes return to the I-beam cursor rather than the default arrow, so
					// text selection still shows the usual pointer.
					Cursor.Current = Cursors.Default;
					this.Cursor = Cursors.Default;
					richBrief.Cursor = Cursors.IBeam;
					richOutput.Cursor = Cursors.IBeam;
				}
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}

		void SetFieldText() {
			//
			// DON'T REMOVE instance reminder components
			//
			Application.DoEvents();
			// The splash screen is built only to read FieldText from it, and the finally block
			// disposes it even when reading fails.
			AsplashScreen aSplashScreen = new AsplashScreen(IsDemoState, DaysLeftCount);
			try {
				FieldText = aSplashScreen.GetFieldText();
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
			finally {
				aSplashScreen.Dispose();
			}
		}

		void LoggerGUIClick(LoggerMouseClickArgs lgargs) {
			try {
				// The click is handled later on the UI thread, so the caller's thread never
				// touches controls directly.
				LoggerGUIClickDelegate gui = new LoggerGUIClickDelegate(LoggerGUIClickHandler);
				object[] paramList = new object[1] { lgargs };
				this.BeginInvoke(gui, paramList);
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}

		void SetSettings(ref TreeNode settingsNode, bool isConn) {
			try {
				SetSettingsDelegate ss = new SetSettingsDelegate(SetSettingsHandler);
				// The node reference is boxed when called, and the handler gets that reference.
				// Changes the handler makes to which node is chosen do not flow back through the
				// ref parameter.
				object[] paramList = new object[2] { settingsNode, isConn };
				this.BeginInvoke(ss, paramList);
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}
		#endregion Event_Handlers

		#region Handy_Functions
		// HANDY FUNCTIONS  -----------------------------------------

		bool TrackerControlFocus(AppMain.TrackerKey key) {
			// All three tracker checks return false when the comparison throws, after reporting
			// the error.
			bool conf = false;
			try {
				if (myTrackerInfo.ControlFocus == key) {
					conf = true;
				}
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
			return conf;
		}
		bool TrackerIndexFocus(AppMain.LimbIndexKey key) {
			bool conf = false;
			try {
				if (myTrackerInfo.IndexFocus == key) {
					conf = true;
				}
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
			return conf;
		}
		bool TrackerMouseFocus(MouseButtons key) {
			bool conf = false;
			try {
				if (myTrackerInfo.MouseButton == key) {
					conf = true;
				}
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
			return conf;
		}

		#endregion Handy_Functions

		#region Child_Form_Handlers
		// CHILD FORM HANDLERS  -------------------------------------

		void DisplayPreferences(bool isChangeUnits) {
			OlympiaPreferencesForm blah = new OlympiaPreferencesForm();
			try {
				if (isChangeUnits) {
					// Setting the Units page and IsChangeUnits opens the dialog straight on unit
					// settings.
					blah.PrefTreeKey = TRPublic.PrefLimbKey.Units;
					blah.IsChangeUnits = true;
				}
				// The handler stays attached only while the dialog is modal, so Apply can update
				// open graphs while it is shown. Removing it with a new delegate instance works
				// because delegates with the same target and method compare equal.
				blah.Apply_Pressed += new EventHandler(On_PreferencesApplyPressed);
				// Realtime windows are taken off top-most so they cannot cover the modal dialog.
				// The finally block puts them back even when the dialog throws.
				Preferences.PrefsSingleton.RealtimeTopMostOff();
				blah.ShowDialog(this);
				Application.DoEvents();
				blah.Apply_Pressed -= new EventHandler(On_PreferencesApplyPressed);
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
			finally {
				blah.Dispose();
				Preferences.PrefsSingleton.RealtimeTopMostOn();
			}
		}

		void On_PreferencesApplyPressed(object sender, System.EventArgs e) {
			try {
				// The main window's preferences are applied first, then each open graph window's.
				// An InvalidOperationException, such as the child collection changing during the
				// loop, is ignored.
				ApplyGlobalPreferences();
				foreach (Form Formx in Preferences.PrefsSingleton.ChildFormsCollection) {
					if (Formx is GraphForm) {
						((GraphForm)Formx).ApplyGlobalPreferences();
					}
				}
			}
			catch (System.InvalidOperationException) { }
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}

		void GraphFromOpenDialog() {
			OpenFileDialog ofd = new OpenFileDialog();
			try {
				// The data folder becomes the start directory only the first time. After that the
				// dialog keeps its own last-used directory.
				if (!Preferences.PrefsSingleton.IsCurrentDirectoryUsed) {
					Preferences.PrefsSingleton.IsCurrentDirectoryUsed = true;
					ofd.InitialDirectory = Preferences.PrefsSingleton.DataFolder;
				}
				ofd.AddExtension = false;
				ofd.Multiselect = true;
				// The order of these six filters must match the extension array in
				// SimulateFileFilterIndex, since both sides share the same one-based index.
				ofd.Filter = "Data Logger File(*.dlf)|*.dlf|TRW Data File(*.trw)|*.trw|GPW Graph File(*.gpw)|*.gpw"; 
				ofd.Filter += "|IR DataTrend File(*.dtr)|*.dtr|SmartButton File(*.smt)|*.smt|SB Data File(*.dta)|*.dta"; 
				ofd.FilterIndex = 0; // always need to start at the first one
				ofd.ValidateNames = true;
				Preferences.PrefsSingleton.RealtimeTopMostOff();
				if (ofd.ShowDialog() == DialogResult.OK) {
					Application.DoEvents();
					// Files are graphed only when IsExistings[6] is set. Otherwise the selection
					// is dropped without a message.
					if (IsExistings[6]) {
						GraphLoad(ofd.FileNames, ofd.FilterIndex);
					}
				}
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
			finally {
				ofd.Dispose();
				Preferences.PrefsSingleton.RealtimeTopMostOn();
			}
		}

		void GraphSelectedNode(ref TreeNode selectedNode) {
			try {
				string filename = DataFolder.DataFolderSingleton.GetPath(selectedNode);
				// A path whose extension is not supported returns -1, and the node is skipped
				// without loading anything.
				int ndx = SimulateFileFilterIndex(filename);
				if (ndx != -1) {
					string[] fname = { filename };
					GraphLoad(fname, ndx);
				}
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}

		int SimulateFileFilterIndex(string filename) {
			int retVal = -1;
			try {
				// Every extension is four characters, so comparing the last four characters of the
				// name is enough. For example, "run.trw" ends in ".TRW", which is at position 1,
				// so the result is 2: the same index as the TRW entry in the dialog filter.
				string[] exts = { ".dlf", ".trw", ".gpw", ".dtr", ".smt", ".dta" };
				foreach (string ext in exts) {
					// A name shorter than four characters makes Substring throw. The catch reports
					// it and the method returns -1.
					if (ext.ToUpper() == filename.Substring(filename.Length - 4, 4).ToUpper()) {
						retVal = Array.IndexOf(exts, ext) + 1;
						break;
					}
				}
			}
			catch (Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
			return retVal;
		}

		void GraphLoad(string filename) {
			try {
				// Wraps a single path in an array with the index of its extension. Unlike the
				// dialog path, this does not check IsExistings[6] before calling GraphLoad.
				int ndx = SimulateFileFilterIndex(filename);
				if (ndx != -1) {
					string[] fname = { filename };
					GraphLoad(fname, ndx);
				}
			}
			catch (System.Exception objError) {
				Preferences.PrefsSingleton.PromptErrorMsg(objError, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}
		#endregion Child_Form_Handlers
	}
}
