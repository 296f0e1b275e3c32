/*
 * Event handlers of the main form for the folder, desktop and URL navigation boxes, the command
 * dock layout, and the File, Edit and View menus and toolbars. Navigation handlers pass the combo
 * text to BrowseToPath or BrowseToUrl. The folder and desktop paths are browsed only while the
 * flag IsExistings[6] is set, so that shared flag gates every path browse and recent-file load
 * here. Most menu handlers first pump pending window messages with DoEvents, and the edit commands
 * all go through EditAction, which picks the target RichTextBox. Every handler except File Exit
 * catches exceptions and reports them through PrefsSingleton.PromptErrorMsg with the method and
 * declaring type names, so errors become prompts instead of leaving the event handler.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.Realtime;
using C1.Win.C1Command;
using AxSHDocVw;
using TRComm=ACR.PRIVONO.Communications;
using ACR.PRIVONO.XConnections;
using ACR.PRIVONO.XLoggers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.LegacyFiles;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using static ACR.PRIVONO.TRPublic.Preferences;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.Calibration;

namespace ACR.PRIVONO.TrendReader
{
	///<summary>
	///The Trendreader GUI Class
	///</summary>
	///<remarks>This represents all of the fundemental properties and methods needed
	///by the GUI
	///</remarks>
	public partial class AppMain : System.Windows.Forms.Form
	{
		//************************
		//  FOLDER NAV CONTROLS
		//************************
		private void comboFolder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Selection changes are skipped while FolderBrowseInfo.SuppressIndexChange is set,
				// so setting the combo's selection from code can avoid starting a browse. Unlike
				// the Go button and Enter key paths, this path does not call BrowseToPathCheck
				// first. The false argument marks the folder combo; the desktop handlers pass
				// true.
				if(comboFolder.Text != null && comboFolder.Text.Length > 0 && !FolderBrowseInfo.SuppressIndexChange 
					&& IsExistings[6])
				{
					BrowseToPath(comboFolder.Text, false);
				}
			}
			catch(System.Exception eR)
			{
				// Reflection supplies the handler and class names, so the error prompt identifies
				// where the exception came from without hard-coded strings.
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void comboDesktop_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				// Only Enter triggers a browse; other keys fall through to normal combo editing.
				if(e.KeyChar == '\r')
				{
					// Marking the key handled stops the carriage return from being processed
					// further by the combo, since Enter has been turned into a browse here.
					e.Handled = true;

					// BrowseToPathCheck is evaluated before the IsExistings[6] flag, so it runs
					// even when the browse is then skipped. Typed text is validated here, while a
					// pick from the list in SelectedIndexChanged is not.
					if(comboDesktop.Text != null && comboDesktop.Text.Length > 0 && BrowseToPathCheck(comboDesktop.Text, true) 
						&& IsExistings[6])
					{
						BrowseToPath(comboDesktop.Text, true);
					}
				}
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void comboDesktop_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Same gate as the folder combo: empty text or a suppressed index change leaves
				// the current view unchanged.
				if(comboDesktop.Text != null && comboDesktop.Text.Length > 0 && !FolderBrowseInfo.SuppressIndexChange
					&& IsExistings[6])
				{
					BrowseToPath(comboDesktop.Text, true);
				}
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void buttonGoToGo_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Only a non-empty URL is passed on; an empty combo makes the button do nothing.
				if(comboUrl.Text != null && comboUrl.Text.Length > 0)
				{
					BrowseToUrl(comboUrl.Text, false);
				}
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void buttonGoToFolder_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Mirrors the desktop Enter key path but for the folder combo, so the path check
				// and the IsExistings[6] flag must both pass before browsing.
				if(comboFolder.Text != null && comboFolder.Text.Length > 0 && BrowseToPathCheck(comboFolder.Text, false) 
					&& IsExistings[6])
				{
					BrowseToPath(comboFolder.Text, false);
				}
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void buttonGoToDesktop_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(comboDesktop.Text != null && comboDesktop.Text.Length > 0 && BrowseToPathCheck(comboDesktop.Text, true) 
					&& IsExistings[6])
				{
					BrowseToPath(comboDesktop.Text, true);
				}
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}

		//***************
		// GENERAL
		//***************
		private void c1CommandHolderMain_LayoutLoad(object sender, System.EventArgs e)
		{
			try
			{
				//Make sure that the C1CommandDock is always as wide as the applied form
				c1CDockMain.Width = this.Width;
				// Preferences are applied after the dock is sized to the form, and the dock is
				// made visible only at the end, so it appears already sized and configured.
				ApplyGlobalPreferences();
				c1CDockMain.Visible = true;
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}

		//***************
		// FILE TOOLBAR
		//***************
		private void c1CommandFileOpen_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				// Pending window messages are processed first so the menu can close and the form
				// repaint before the open dialog is shown.
				System.Windows.Forms.Application.DoEvents();
				GraphFromOpenDialog();
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandFile_Popup(object sender, System.EventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				// The recent-files list is rebuilt each time the File menu opens, so its entries
				// reflect the current list at that moment.
				RecentFilesUpdate();
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandFileRecentFile_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				// The clicked menu link's caption is expected to be a prefix, a space, then the
				// full file path.
				string fileName = e.CallerLink.Text;
				//This is a fust and dirty way to find out it if the selected item is a recent path item
				bool doShowFileMissing = false;
				// IndexOf returns -1 when there is no space, which makes indexStart 0 and fails
				// the range test below. For example, "2 C:\Data\a.trw" gives indexStart 2 and the
				// path "C:\Data\a.trw". A caption ending in its first space gives indexStart equal
				// to Length, which also counts as missing.
				int indexStart = fileName.IndexOf(" ") + 1;
				if(indexStart > 0 && indexStart < fileName.Length)
				{
					fileName = fileName.Substring(indexStart);
					if(System.IO.File.Exists(fileName))
					{
						// An existing file is loaded only when IsExistings[6] is set; otherwise
						// the click does nothing and no message is shown.
						if(IsExistings[6])
						{
							GraphLoad(fileName);
						}
					}
					else
					{
						doShowFileMissing = true;
					}
				}
				else
				{
					doShowFileMissing = true;
				}

				// The error shows the stripped path when a prefix was found, or the whole caption
				// when it was not.
				if(doShowFileMissing)
				{
					//if not found or invalid, notify the user
					string title = myMessages.FileNotFound.ResourcedValue;
					MBox.Show(this, title + ": " + fileName, title, MessageBoxButtons.OK, MessageBoxIcon.Error, false);
				}
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandFileExit_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			// This is the only handler without a try/catch, so any exception raised while the form
			// closes propagates from here.
			System.Windows.Forms.Application.DoEvents();
			this.Close();
		}
		private void c1CommandFilePrintPreview_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandFilePrint_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandFileMail_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandFileSave_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}

		//**************
		// EDIT TOOLBAR
		//**************
		private void c1CommandEditCut_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				EditAction(EditToggleKey.CutEdit);
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandEditCopy_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				EditAction(EditToggleKey.CopyEdit);
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandEditPaste_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				EditAction(EditToggleKey.PasteEdit);
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandEditDelete_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				EditAction(EditToggleKey.DeleteEdit);
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandEditSelectAll_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				EditAction(EditToggleKey.SelectAllEdit);
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void EditAction(EditToggleKey editKey)
		{
			try
			{
				// The edit target is chosen by focus in a fixed order: richOutput, then richBrief,
				// then richOverlay.
				System.Windows.Forms.RichTextBox editRich = null;
				//Check for which RichTextBox is enabled, so we can apply the edit action to it
				if(richOutput.Focused)
				{
					editRich = richOutput;
				}
				else if(richBrief.Focused)
				{
					editRich = richBrief;
				}
				else if(richOverlay.Focused)
				{
					editRich = richOverlay;
				}
				else if((int)c1CommandActions.UserData == (int)LimbIndexKey.DesktopFileCSV || (int)c1CommandActions.UserData == (int)LimbIndexKey.DesktopFileCustom)
				{
					//Allow editing for .CSV and .Custom files, since we will be using the edit boxes for those file for our viewer
					editRich = richOverlay;
				}

				//if an edit box was identified, then execute the edit function
				if(editRich != null)
				{
					switch(editKey)
					{
						case EditToggleKey.CopyEdit:
							// Copy places only the selected text on the clipboard as plain text,
							// not the formatted rich text.
							System.Windows.Forms.Clipboard.SetDataObject(editRich.SelectedText);
							break;
						case EditToggleKey.SelectAllEdit:
							editRich.SelectAll();
							break;
					}
				}
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}

		//***************
		// VIEW TOOLBAR
		//***************
		private void c1CommandView_Popup(object sender, System.EventArgs e)
		{
			try
			{
				// The check mark is read from the status bar's actual visibility each time the
				// View menu opens, not from the stored preference.
				c1CommandViewStatusBar.Checked = statusMain.Visible;
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandViewToolbars_Popup(object sender, System.EventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				// Each toolbar's check mark is refreshed from its current visibility on every
				// popup, so the marks stay right even when a toolbar was hidden some other way.
				c1CommandViewToolbarFile.Checked = c1ToolBarFile.Visible;
				c1CommandViewToolbarEdit.Checked = c1ToolBarEdit.Visible;
				c1CommandViewToolbarView.Checked = c1ToolBarView.Visible;
				c1CommandViewToolbarTools.Checked = c1ToolBarTools.Visible;
				c1CommandViewToolbarEquations.Checked = c1ToolBarEquations.Visible;
				c1CommandViewToolbarHelp.Checked = c1ToolBarHelp.Visible;
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandViewToolbarEdit_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				// Each toolbar item simply inverts the toolbar's visibility; the check marks are
				// corrected on the next popup, not here.
				c1ToolBarEdit.Visible = !c1ToolBarEdit.Visible;
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandViewToolbarFile_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				c1ToolBarFile.Visible = !c1ToolBarFile.Visible;
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandViewToolbarView_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				c1ToolBarView.Visible = !c1ToolBarView.Visible;
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandViewToolbarTools_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				c1ToolBarTools.Visible = !c1ToolBarTools.Visible;
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandViewToolbarEquations_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				c1ToolBarEquations.Visible = !c1ToolBarEquations.Visible;
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandViewToolbarHelp_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				c1ToolBarHelp.Visible = !c1ToolBarHelp.Visible;
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandViewConnectionTree_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandViewBackupList_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandViewStatusBar_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				// The preference is flipped first and then applied, so the status bar's visibility
				// always follows the stored setting.
				PrefsSingleton.StatusBarMain = !PrefsSingleton.StatusBarMain;
				statusMain.Visible = PrefsSingleton.StatusBarMain;
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandViewLogs_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			// The viewer is created outside the try so the finally block can always dispose it.
			LogViewer logInfo = new LogViewer();
			try
			{
				System.Windows.Forms.Application.DoEvents();
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				// The realtime top-most setting is turned off before the modal log dialog opens,
				// and the finally block turns it back on even if showing the dialog throws.
				PrefsSingleton.RealtimeTopMostOff();
				logInfo.ShowDialog(this);
				System.Windows.Forms.Application.DoEvents();
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
			finally
			{
				logInfo.Dispose();
				// The wait cursor set before the dialog is reset here on both the normal and the
				// error path.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				PrefsSingleton.RealtimeTopMostOn();
			}
		}
		private void c1CommandViewGoToBack_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				//Check whether Browse Go Back command should be disabled
				bool disableCommand = false;
				// For the listed desktop views the back command is reported as disabled. The flag
				// and the info panel's visibility are passed to BrowserNavigateHandler, which
				// decides what happens next.
				switch(myTrackerInfo.IndexFocus)
				{
					case LimbIndexKey.DesktopFolder:
					case LimbIndexKey.DesktopFileDLForTRW:
					case LimbIndexKey.DesktopDriveFolder:
					case LimbIndexKey.DesktopIE:
					case LimbIndexKey.DesktopRecycleBin:
					case LimbIndexKey.DesktopFileGPW:
					case LimbIndexKey.DesktopFileEQU:
						disableCommand = true;
						break;
				}
				BrowserNavigateHandler(CommandStateChangeKey.NavigateBack, panelInfo.Visible, disableCommand);
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandViewGoToForward_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				//Check whether Browse Go Forward command should be disabled
				bool disableCommand = false;
				// Uses the same set of views as the Back handler, so the two lists must be kept in
				// step when a view kind is added.
				switch(myTrackerInfo.IndexFocus)
				{
					case LimbIndexKey.DesktopFolder:
					case LimbIndexKey.DesktopFileDLForTRW:
					case LimbIndexKey.DesktopDriveFolder:
					case LimbIndexKey.DesktopIE:
					case LimbIndexKey.DesktopRecycleBin:
					case LimbIndexKey.DesktopFileGPW:
					case LimbIndexKey.DesktopFileEQU:
						disableCommand = true;
						break;
				}
				BrowserNavigateHandler(CommandStateChangeKey.NavigateForward, panelInfo.Visible, disableCommand);
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandViewGoToUp_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				//Check whether tree node for left tree is to bump up to parent
				if(treeLeft.SelectedNode != null && treeLeft.SelectedNode.Parent != null)
				{
					treeLeft.SelectedNode = treeLeft.SelectedNode.Parent;
				}
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
		private void c1CommandViewStop_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			try
			{
				System.Windows.Forms.Application.DoEvents();
				// Stops any navigation or download in progress in the embedded web browser
				// control.
				axWBrowser.Stop();
			}
			catch(System.Exception eR)
			{
				PrefsSingleton.PromptErrorMsg(eR, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBoxErrorPromptCaller);
			}
		}
	}
}
