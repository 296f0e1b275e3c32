/*
 * Runs a preferences dialog that copies the application's settings from the Preferences singleton
 * into its controls, lets the user edit them, and writes them back. The constructor localizes
 * captions and fills the look-and-feel and skin combo items before Load runs, because
 * PopulateBasicSettings indexes those items by enum value. The shortcut and message checkbox
 * handlers keep the start-page radios consistent with the checked items and stop the user from
 * unchecking the last remaining item. The mode radios drive SetModeSettings, which enables, loads
 * or resets those groups according to the chosen mode. Closing with unapplied edits asks whether
 * to apply them, discard them or keep the dialog open.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using C1.Win.C1Command;
using ToolStripButton = System.Windows.Forms.ToolStripButton;
using ToolStripProgressBar = System.Windows.Forms.ToolStripProgressBar;

namespace ACR.PRIVONO.TRPublic
{
	/// <summary>
	/// Summary description for OlympiaPreferences.
	/// </summary>
	public partial class OlympiaPreferencesForm : Form
	{
		#region Members
		/// <summary>
		/// Raised at the end of every apply (OK, Apply, or Yes on closing), so the main window can
		/// take up the new preferences.
		/// </summary>
		public event EventHandler Apply_Pressed;
		// Unapplied edits on the general pages, and on the units page.
		private bool myDirty;
		private bool myDirtyunitspage;
		// One GraphSettingsUC per graph template node, in tree order.
		private System.Collections.ArrayList myGraphSettingsUCList = new System.Collections.ArrayList();
		// The node last right-clicked in the tree; the context menu commands act on it.
		private TreeNode myContextMenuTreeNode;
		// The page (child index under the root) and template list index last shown; -1 for none.
		private int CurrentNode = -1;
		private int CurrentSubNode = -1;
		// CUnit per unit, and the units' StruUnitInfo in combo order.
		private System.Collections.ArrayList UnitsSubUnitsList = new System.Collections.ArrayList();
		private System.Collections.ArrayList myUnitsList = new System.Collections.ArrayList();
		// Index into UnitsSubUnitsList of the unit shown in the grid.
		private int myCurrentUnitIndex;
		// Page to open on; Pref (out of the children's range) opens the root page.
		private PrefLimbKey m_PrefTreeKey = PrefLimbKey.Pref;
		private bool m_IsChangeUnits;
		#endregion Members

		/// <summary>
		/// InitializeComponent must run first so the controls exist; UpdateUI then fills
		/// comboMenusLookAndFeel and comboBasicsSkinSetting, whose items PopulateBasicSettings
		/// later reads by index during Load.
		/// </summary>
		public OlympiaPreferencesForm()
		{
			InitializeComponent();
			UpdateUI();
			ConfigureHelp();
			InitializeSubUnitsGrid();
		}

		/// <summary>
		/// Raises Apply_Pressed only when at least one handler is attached; it is virtual so a
		/// derived form can add to or replace the notification.
		/// </summary>
		protected virtual void OnApply_Pressed(EventArgs e)
		{
			if (Apply_Pressed != null)
				Apply_Pressed(this, e);
		}

		/// <summary>
		/// Each caption is replaced by the resource string found under the control's Name in the
		/// Preferences culture; tree nodes are instead looked up by their designer text. Tree nodes
		/// get negative tags in depth-first order: with two roots of two children each, the tags
		/// are -1, -2, -3 for the first root and its children, then -4, -5, -6.
		/// </summary>
		private void UpdateUI()
		{
			this.Text = Preferences.RM.GetString("Caption",Preferences.CI);
			int counter = -1;
			foreach (TreeNode myNode in treeSettings.Nodes)
			{
				myNode.Text = Preferences.RM.GetString(myNode.Text,Preferences.CI) + "                                ";
				myNode.Tag = counter;
				counter--;
				foreach (TreeNode myChildNode in myNode.Nodes)
				{
					myChildNode.Text = Preferences.RM.GetString(myChildNode.Text,Preferences.CI);
					myChildNode.Tag = counter;
					counter--;
				}
			}
			foreach (Control myCtrl in panel3.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name,Preferences.CI);
			}
			foreach (Control myCtrl in groupGeneral.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name,Preferences.CI);
			}
			foreach (Control myCtrl in groupBoxAdv.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name,Preferences.CI);
			}
			foreach (Control myCtrl in groupBoxAdvInner.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name,Preferences.CI);
			}
			foreach (Control myCtrl in groupGraph.Controls)
			{
				// Setting Text on a ListBox selects a matching item rather than changing a
				// caption, so controls whose name contains "listBox" are skipped.
				if (!(myCtrl.Name.IndexOf("listBox") > -1))
					myCtrl.Text = Preferences.RM.GetString(myCtrl.Name,Preferences.CI);
			}
			foreach (Control myCtrl in groupBoxBasic.Controls)
			{
				// Controls in groupBoxBasic whose name contains "nu" keep their designer text.
				if (myCtrl.Name.IndexOf("nu") == -1)
					myCtrl.Text = Preferences.RM.GetString(myCtrl.Name,Preferences.CI);
			}
			labelShortcuts.Text = Preferences.RM.GetString(labelShortcuts.Name,Preferences.CI);
			labelMessages.Text = Preferences.RM.GetString(labelMessages.Name,Preferences.CI);
			for (int t = 0; t < tabBasic.TabPages.Count; t++)
			{
				// Tab page captions go through GetResource, which is passed the designer text as
				// well as the page name.
				tabBasic.TabPages[t].Text = Preferences.GetResource(tabBasic.TabPages[t].Name, tabBasic.TabPages[t].Text);
			}
			foreach (Control myCtrl in groupMenus.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name,Preferences.CI);
			}
			foreach (Control myCtrl in panelMenusToolbars.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name,Preferences.CI);
			}
			foreach (Control myCtrl in panelMenusImages.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name,Preferences.CI);
			}
			// Adds four entries keyed "L&F0" to "L&F3". Their order must match LookAndFeelEnum,
			// because PopulateBasicSettings and ApplyBasicSettings convert between that enum and
			// the combo index by a plain cast.
			for (int y = 0; y < 4; y++)
			{
				comboMenusLookAndFeel.Items.Add(Preferences.RM.GetString("L&F" + y.ToString(),Preferences.CI));
			}
			foreach (Control myCtrl in groupDataFolder.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name,Preferences.CI);
			}
			foreach (Control myCtrl in groupDataFolderTarget.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name,Preferences.CI);
			}
			foreach (Control myCtrl in groupConfigFolderTarget.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name,Preferences.CI);
			}
			foreach (Control myCtrl in groupBasics.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name, Preferences.CI);
			}
			foreach (Control myCtrl in groupShortcutsStart.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name, Preferences.CI);
			}
			foreach (Control myCtrl in groupShortcutsAvail.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name, Preferences.CI);
			}
			foreach (Control myCtrl in groupMessagesStart.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name, Preferences.CI);
			}
			foreach (Control myCtrl in groupMessagesAvail.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name, Preferences.CI);
			}
			foreach (Control myCtrl in groupModes.Controls)
			{
				myCtrl.Text = Preferences.RM.GetString(myCtrl.Name, Preferences.CI);
			}
			foreach (Control myCtrl in groupUnits.Controls)
			{
				if (!(myCtrl.Name.IndexOf("listBox") > -1))
					myCtrl.Text = Preferences.RM.GetString(myCtrl.Name,Preferences.CI);
			}
			// Each graph context-menu item copies the localized caption of its matching command,
			// so the two always show the same text.
			c1Command1.Text = Preferences.RM.GetString("c1Command1", Preferences.CI);
			itemGraphsAddNew.Text = c1Command1.Text;
			c1Command2.Text = Preferences.RM.GetString("c1Command2", Preferences.CI);
			itemGraphsSetDefault.Text = c1Command2.Text;
			c1Command5.Text = Preferences.RM.GetString("c1Command5", Preferences.CI);
			itemGraphsRename.Text = c1Command5.Text;
			c1Command3.Text = Preferences.RM.GetString("c1Command3", Preferences.CI);
			itemGraphsDelete.Text = c1Command3.Text;
			// Skin names come from SkinKey and not from resources, and they are listed in enum
			// order; the populate and apply code both treat the combo index and the SkinKey value
			// as interchangeable.
			string[] SkinNameList = Enum.GetNames( typeof( SkinKey ) );
			for( int i = 0; i < SkinNameList.Length; i++ )
			{
				comboBasicsSkinSetting.Items.Add( SkinNameList[ i ] );
			}
		}
		/// <summary>
		/// Close goes through the Closing handler, so unapplied edits still trigger the apply
		/// prompt.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Filling the controls sets Checked values, which raises the change handlers and marks the
		/// form dirty, so ClearDirty must come last for the dialog to open clean. A failure
		/// part-way through is reported, which leaves the later pages unfilled, and the finally
		/// block always restores the cursor.
		/// </summary>
		private void OlympiaPreferencesForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.AppStarting;
				c1CommandHolderTree.LookAndFeel = Preferences.PrefsSingleton.LookAndFeel;
				PopulateBasicSettings();
				PopulateDataFolderSettings();
				PopulateConfigFolderSettings();
				PopulateTreeTemplates();
				PopulateListTemplates();
				PopulateUnitInformation();
				NodeSelect();
				ClearDirty();
			}
			catch(Exception myException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.ErrorOutput, true, false);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Yes applies the edits through OkChanges and then lets the close go ahead, No closes and
		/// discards them, and Cancel sets e.Cancel so the dialog stays open. Application.DoEvents
		/// lets pending window messages be processed after the box closes and before any apply
		/// runs.
		/// </summary>
		private void OlympiaPreferencesForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (DetectChanges())
			{
				DialogResult myResult = MBox.Show(this, Preferences.GetUnappliedRequest(), Preferences.AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning,false);
				Application.DoEvents();
				if (myResult == DialogResult.Cancel)
				{
					e.Cancel = true;
					return;
				}
				else if (myResult == DialogResult.Yes)
				{
					OkChanges();
				}
			}
		}

		/// <summary>
		/// Unchecking the diagnostic log disables its start radio. If that radio was the selected
		/// start log, the selection moves to radioMessagesLast so the start choice never names a
		/// log that is switched off. SetLastMessagesCheck then works out again which checkbox must
		/// stay locked.
		/// </summary>
		private void checkMessagesDiagnostic_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (checkMessagesDiagnostic.Checked)
				{
					radioMessagesDiagnostic.Enabled = true;
				}
				else
				{
					radioMessagesDiagnostic.Enabled = false;
					if (radioMessagesDiagnostic.Checked)
					{
						radioMessagesLast.Checked = true;
					}
				}
				SetLastMessagesCheck();
				SetDirty(sender, e);
			}
			catch(Exception myException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// Uses the same rule as the diagnostic handler, applied to the status log and its start
		/// radio.
		/// </summary>
		private void checkMessagesStatus_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (checkMessagesStatus.Checked)
				{
					radioMessagesStatus.Enabled = true;
				}
				else
				{
					radioMessagesStatus.Enabled = false;
					if (radioMessagesStatus.Checked)
					{
						radioMessagesLast.Checked = true;
					}
				}
				SetLastMessagesCheck();
				SetDirty(sender, e);
			}
			catch(Exception myException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// Unchecking a shortcut disables its start radio and, if that radio was selected, falls
		/// back to radioShortcutsLast. SetLastShortcutsCheck then locks the last shortcut left
		/// checked.
		/// </summary>
		private void checkShortcutsConnections_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (checkShortcutsConnections.Checked)
				{
					radioShortcutsConnections.Enabled = true;
				}
				else
				{
					radioShortcutsConnections.Enabled = false;
					if (radioShortcutsConnections.Checked)
					{
						radioShortcutsLast.Checked = true;
					}
				}
				SetLastShortcutsCheck();
				SetDirty(sender, e);
			}
			catch(Exception myException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// Uses the same pattern as the connections handler, applied to the data shortcut.
		/// </summary>
		private void checkShortcutsData_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (checkShortcutsData.Checked)
				{
					radioShortcutsData.Enabled = true;
				}
				else
				{
					radioShortcutsData.Enabled = false;
					if (radioShortcutsData.Checked)
					{
						radioShortcutsLast.Checked = true;
					}
				}
				SetLastShortcutsCheck();
				SetDirty(sender, e);
			}
			catch(Exception myException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// Uses the same pattern as the connections handler, applied to the desktop shortcut.
		/// </summary>
		private void checkShortcutsDesktop_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (checkShortcutsDesktop.Checked)
				{
					radioShortcutsDesktop.Enabled = true;
				}
				else
				{
					radioShortcutsDesktop.Enabled = false;
					if (radioShortcutsDesktop.Checked)
					{
						radioShortcutsLast.Checked = true;
					}
				}
				SetLastShortcutsCheck();
				SetDirty(sender, e);
			}
			catch(Exception myException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// Uses the same pattern as the connections handler, applied to the explorer shortcut.
		/// </summary>
		private void checkShortcutsExplorer_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (checkShortcutsExplorer.Checked)
				{
					radioShortcutsExplorer.Enabled = true;
				}
				else
				{
					radioShortcutsExplorer.Enabled = false;
					if (radioShortcutsExplorer.Checked)
					{
						radioShortcutsLast.Checked = true;
					}
				}
				SetLastShortcutsCheck();
				SetDirty(sender, e);
			}
			catch(Exception myException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// Uses the same pattern as the connections handler, applied to the sites shortcut.
		/// </summary>
		private void checkShortcutsSites_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (checkShortcutsSites.Checked)
				{
					radioShortcutsSites.Enabled = true;
				}
				else
				{
					radioShortcutsSites.Enabled = false;
					if (radioShortcutsSites.Checked)
					{
						radioShortcutsLast.Checked = true;
					}
				}
				SetLastShortcutsCheck();
				SetDirty(sender, e);
			}
			catch(Exception myException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// shortcutList records which of the five shortcuts are checked. counterList acts as a
		/// count capped at two: element 0 means at least one is checked, and element 1 means at
		/// least two are.
		/// </summary>
		private void SetLastShortcutsCheck()
		{
			try
			{
				bool[] shortcutList = new bool[5];
				bool[] counterList = new bool[2];
				for (int t = 0; t < shortcutList.Length; t++)
				{
					bool gotItem = false;
					switch (t)
					{
							case 0:
							{
							if (checkShortcutsConnections.Checked)
							{
								gotItem = true;
							}
								break;
							}
							case 1:
							{
							if (checkShortcutsData.Checked)
							{
								gotItem = true;
							}
								break;
							}
							case 2:
							{
							if (checkShortcutsDesktop.Checked)
							{
								gotItem = true;
							}
								break;
							}
							case 3:
							{
							if (checkShortcutsExplorer.Checked)
							{
								gotItem = true;
							}
								break;
							}
							case 4:
							{
							if (checkShortcutsSites.Checked)
							{
								gotItem = true;
							}
								break;
							}
					}
					if (gotItem)
					{
						shortcutList[t] = true;
						if (counterList[0])
						{
							counterList[1] = true;
						}
						else
						{
							counterList[0] = true;
						}
					}
				}
				// When two or more shortcuts are checked, all five stay enabled. When exactly one
				// is checked, only that one is disabled, so it cannot be unchecked; for example,
				// with only Data checked, checkShortcutsData is disabled and the other four are
				// enabled. When none is checked, neither branch runs and the enabled states stay
				// as they were.
				if (counterList[1])
				{
					checkShortcutsConnections.Enabled = true;
					checkShortcutsData.Enabled = true;
					checkShortcutsDesktop.Enabled = true;
					checkShortcutsExplorer.Enabled = true;
					checkShortcutsSites.Enabled = true;
				}
				else if (counterList[0])
				{
					checkShortcutsConnections.Enabled = !shortcutList[0];
					checkShortcutsData.Enabled = !shortcutList[1];
					checkShortcutsDesktop.Enabled = !shortcutList[2];
					checkShortcutsExplorer.Enabled = !shortcutList[3];
					checkShortcutsSites.Enabled = !shortcutList[4];
				}
			}
			catch(Exception myException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// Applies the same last-item lock to the two message logs. For example, with Status
		/// checked and Diagnostic unchecked, checkMessagesStatus is disabled and
		/// checkMessagesDiagnostic stays enabled.
		/// </summary>
		private void SetLastMessagesCheck()
		{
			try
			{
				bool[] shortcutList = new bool[2];
				bool[] counterList = new bool[2];
				for (int t = 0; t < shortcutList.Length; t++)
				{
					bool gotItem = false;
					switch (t)
					{
						case 0:
						{
							if (checkMessagesStatus.Checked)
							{
								gotItem = true;
							}
							break;
						}
						case 1:
						{
							if (checkMessagesDiagnostic.Checked)
							{
								gotItem = true;
							}
							break;
						}
					}
					if (gotItem)
					{
						shortcutList[t] = true;
						if (counterList[0])
						{
							counterList[1] = true;
						}
						else
						{
							counterList[0] = true;
						}
					}
				}
				if (counterList[1])
				{
					checkMessagesStatus.Enabled = true;
					checkMessagesDiagnostic.Enabled = true;
				}
				else if (counterList[0])
				{
					checkMessagesStatus.Enabled = !shortcutList[0];
					checkMessagesDiagnostic.Enabled = !shortcutList[1];
				}
			}
			catch(Exception myException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// The installation level from RegistryUtility limits the modes offered. At Express level
		/// the whole mode group is disabled, and the Pro radio is enabled only at Professional
		/// level.
		/// </summary>
		private void PopulateBasicSettings()
		{
			if (RegistryUtility.GetLevel() == AppModeKey.Express)
			{
				groupModes.Enabled = false;
			}
			else
			{
				groupModes.Enabled = true;
				if (RegistryUtility.GetLevel() == AppModeKey.Professional)
				{
					radioModesPro.Enabled = true;
				}
				else
				{
					radioModesPro.Enabled = false;
				}
			}
			// Setting Checked on a radio that is already checked raises no CheckedChanged event,
			// so SetModeSettings is called directly in that case to fill the dependent groups.
			switch (Preferences.PrefsSingleton.AppMode)
			{
				case AppModeKey.Express:
				{
					if (radioModesExpress.Checked)
					{
						SetModeSettings();
					}
					else
					{
						radioModesExpress.Checked = true;					
					}
					break;
				}
				case AppModeKey.Professional:
				{
					if (radioModesPro.Checked)
					{
						SetModeSettings();
					}
					else
					{
						radioModesPro.Checked = true;					
					}
					break;
				}
				// A stored Standard mode and any unrecognized mode both select the Standard radio.
				case AppModeKey.Standard:
				default:
				{
					if (radioModesStandard.Checked)
					{
						SetModeSettings();
					}
					else
					{
						radioModesStandard.Checked = true;					
					}
					break;
				}
			}
			checkBasicsTooltips.Checked = Preferences.PrefsSingleton.ToolTips;
			checkBasicsBackupSettings.Checked = Preferences.PrefsSingleton.PartialBackup;
			checkBasicsGraphOpen.Checked = Preferences.PrefsSingleton.OpenGraphAfterDownload;
			checkBasicsContinuous.Checked = Preferences.PrefsSingleton.AutoScanConnections;
			// Uses the stored enum value as an index into the items that UpdateUI added. A value
			// outside that list throws, and the error is reported by the Load handler.
			comboBasicsSkinSetting.Text = ( string ) comboBasicsSkinSetting.Items[ ( int )Preferences.PrefsSingleton.SkinSetting ];
			checkBasicsOnTop.Checked = Preferences.PrefsSingleton.RealtimeOnTop;
			checkBasicsSingleRealtime.Checked = Preferences.PrefsSingleton.SingleRealtime;
			checkBasicsShowRealtimeAlarms.Checked = Preferences.PrefsSingleton.ShowRealtimeAlarms;
			checkBasicsUseChannelNums.Checked = Preferences.PrefsSingleton.UseChannelNums;
			comboMenusLookAndFeel.Text = (string)comboMenusLookAndFeel.Items[(int)Preferences.PrefsSingleton.LookAndFeel];
			numericMenusRecentFiles.Value = (decimal)Preferences.PrefsSingleton.NumberOfRecentFiles;
			// Any nonzero stored toolbar style selects image-with-text, and any nonzero toolbar
			// size selects big icons.
			if ((int)Preferences.PrefsSingleton.ToolBarStyle == 0)
			{
				radioImageWithoutText.Checked = true;
			}
			else
			{
				radioImageWithText.Checked = true;
			}
			if ((int)Preferences.PrefsSingleton.ToolBarSize == 0)
			{
				radioToolbarsSmall.Checked = true;
			}
			else
			{
				radioToolbarsBig.Checked = true;
			}
		}

		/// <summary>
		/// status is true for any mode other than Express. current is true when the selected radio
		/// matches the stored AppMode; the Standard radio counts as a match for any stored mode
		/// other than Professional and Express. For example, if Standard is stored and the Pro
		/// radio is selected, current is false and the shortcut and message groups are reset to
		/// defaults instead of loading the stored values.
		/// </summary>
		private void SetModeSettings()
		{
			bool status = false;
			bool current = false;
			if (!radioModesExpress.Checked)
			{
				status = true;
				if (radioModesPro.Checked)
				{
					if (Preferences.PrefsSingleton.AppMode == AppModeKey.Professional)
					{
						current = true;
					}
				}
				else
				{
					if ((Preferences.PrefsSingleton.AppMode != AppModeKey.Professional) && (Preferences.PrefsSingleton.AppMode != AppModeKey.Express))
					{
						current = true;
					}
				}
			}
			else 
			{
				if (Preferences.PrefsSingleton.AppMode == AppModeKey.Express)
				{
					current = true;
				}
			}
			checkBasicsShowGraphList.Enabled = status;
			groupShortcutsAvail.Enabled = status;
			groupShortcutsStart.Enabled = status;
			groupMessagesAvail.Enabled = status;
			groupMessagesStart.Enabled = status;
			// If the mode is unchanged, the saved shortcut and message choices are loaded. If it
			// has changed, the graph list, the Explorer, Connections, Sites and Data shortcuts and
			// both logs are checked, and both start radios move to last accessed.
			if (status)
			{
				if (current)
				{
					checkBasicsShowGraphList.Checked = Preferences.PrefsSingleton.GraphList;
					checkShortcutsExplorer.Checked = Preferences.PrefsSingleton.ShortcutsExplorer;
					checkShortcutsConnections.Checked = Preferences.PrefsSingleton.ShortcutsConnections;
					checkShortcutsSites.Checked = Preferences.PrefsSingleton.ShortcutsSites;
					checkShortcutsData.Checked = Preferences.PrefsSingleton.ShortcutsData;
					checkShortcutsDesktop.Checked = Preferences.PrefsSingleton.ShortcutsDesktop;
					// A stored index that matches none of these cases, such as last accessed,
					// selects radioShortcutsLast.
					switch (Preferences.PrefsSingleton.ShortcutsIndex)
					{
							case ShortcutsBarKey.TrendReaderTree:
							{
								radioShortcutsExplorer.Checked = true;
								break;
							}
							case ShortcutsBarKey.Connections:
							{
								radioShortcutsConnections.Checked = true;
								break;
							}
							case ShortcutsBarKey.Sites:
							{
								radioShortcutsSites.Checked = true;
								break;
							}
							case ShortcutsBarKey.MyData:
							{
								radioShortcutsData.Checked = true;
								break;
							}
							case ShortcutsBarKey.Desktop:
							{
								radioShortcutsDesktop.Checked = true;
								break;
							}
							default:
							{
								radioShortcutsLast.Checked = true;
								break;
							}
					}
					checkMessagesStatus.Checked = Preferences.PrefsSingleton.MessagesStatus;
					checkMessagesDiagnostic.Checked = Preferences.PrefsSingleton.MessagesDiagnostic;
					switch (Preferences.PrefsSingleton.MessageIndex)
					{
							case MessageLogKey.StatusLog:
							{
								radioMessagesStatus.Checked = true;
								break;
							}
							case MessageLogKey.DiagnosticLog:
							{
								radioMessagesDiagnostic.Checked =  true;
								break;
							}
							default:
							{
								radioMessagesLast.Checked = true;
								break;
							}
					}
				}
				else
				{
					checkBasicsShowGraphList.Checked = true;
					checkShortcutsExplorer.Checked = true;
					checkShortcutsConnections.Checked = true;
					checkShortcutsSites.Checked = true;
					checkShortcutsData.Checked = true;
					radioShortcutsLast.Checked = true;
					checkMessagesStatus.Checked = true;
					checkMessagesDiagnostic.Checked = true;
					radioMessagesLast.Checked = true;
				}
			}
			else
			{
				// In Express mode the groups are disabled and fixed: only Connections and Data can
				// remain as shortcuts, the start radios are Connections and Status, and Diagnostic
				// is cleared. The stored values for those three checkboxes are used only when
				// Express was already the saved mode.
				checkBasicsShowGraphList.Checked = false;
				checkShortcutsExplorer.Checked = false;
				checkShortcutsSites.Checked = false;
				checkShortcutsDesktop.Checked = false;
				radioShortcutsConnections.Checked = true;
				checkMessagesDiagnostic.Checked = false;
				radioMessagesStatus.Checked = true;
				if (current)
				{
					checkShortcutsConnections.Checked = Preferences.PrefsSingleton.ShortcutsConnections;
					checkShortcutsData.Checked = Preferences.PrefsSingleton.ShortcutsData;
					checkMessagesStatus.Checked = Preferences.PrefsSingleton.MessagesStatus;
				}
				else
				{
					checkShortcutsConnections.Checked = true;
					checkShortcutsData.Checked = true;
					checkMessagesStatus.Checked = true;
				}
			}
		}

		/// <summary>
		/// Writes every control on the basic, menu, shortcut, message and mode pages back to the
		/// Preferences singleton. Combo indexes are cast back to SkinKey and LookAndFeelEnum, which
		/// relies on the item order set up in UpdateUI.
		/// </summary>
		private void ApplyBasicSettings()
		{
			Preferences.PrefsSingleton.GraphList = checkBasicsShowGraphList.Checked;
			Preferences.PrefsSingleton.ToolTips = checkBasicsTooltips.Checked;
			Preferences.PrefsSingleton.PartialBackup = checkBasicsBackupSettings.Checked;
			Preferences.PrefsSingleton.OpenGraphAfterDownload = checkBasicsGraphOpen.Checked;
			Preferences.PrefsSingleton.AutoScanConnections = checkBasicsContinuous.Checked;
			Preferences.PrefsSingleton.SkinSetting = ( SkinKey ) comboBasicsSkinSetting.SelectedIndex;
			Preferences.PrefsSingleton.RealtimeOnTop = checkBasicsOnTop.Checked;
			Preferences.PrefsSingleton.SingleRealtime = checkBasicsSingleRealtime.Checked;
			Preferences.PrefsSingleton.ShowRealtimeAlarms = checkBasicsShowRealtimeAlarms.Checked;
			Preferences.PrefsSingleton.UseChannelNums = checkBasicsUseChannelNums.Checked;
			Preferences.PrefsSingleton.LookAndFeel = (C1.Win.C1Command.LookAndFeelEnum)comboMenusLookAndFeel.SelectedIndex;
			// Applies the new look to this dialog's own tree straight away, so the change shows
			// without reopening it.
			c1CommandHolderTree.LookAndFeel = Preferences.PrefsSingleton.LookAndFeel;
			Preferences.PrefsSingleton.NumberOfRecentFiles = (int)numericMenusRecentFiles.Value;
			if (radioImageWithoutText.Checked)
			{
				Preferences.PrefsSingleton.ToolBarStyle = ToolBarStylesEnum.GRAPH;
			}
			else
			{
				Preferences.PrefsSingleton.ToolBarStyle = ToolBarStylesEnum.GRAPHANDTEXT;
			}
			if (radioToolbarsSmall.Checked)
			{
				Preferences.PrefsSingleton.ToolBarSize = ToolBarSizeEnum.SMALL;
			}
			else
			{
				Preferences.PrefsSingleton.ToolBarSize = ToolBarSizeEnum.BIG;
			}
			Preferences.PrefsSingleton.ShortcutsExplorer = checkShortcutsExplorer.Checked;
			Preferences.PrefsSingleton.ShortcutsConnections = checkShortcutsConnections.Checked;
			Preferences.PrefsSingleton.ShortcutsSites = checkShortcutsSites.Checked;
			Preferences.PrefsSingleton.ShortcutsData = checkShortcutsData.Checked;
			Preferences.PrefsSingleton.ShortcutsDesktop = checkShortcutsDesktop.Checked;
			// The radios are tested in a fixed order and the first checked one wins. If none of
			// the five is checked, the stored index becomes LastAccessed.
			if (radioShortcutsExplorer.Checked)
			{
				Preferences.PrefsSingleton.ShortcutsIndex = ShortcutsBarKey.TrendReaderTree;
			}
			else if (radioShortcutsConnections.Checked)
			{
				Preferences.PrefsSingleton.ShortcutsIndex = ShortcutsBarKey.Connections;
			}
			else if (radioShortcutsSites.Checked)
			{
				Preferences.PrefsSingleton.ShortcutsIndex = ShortcutsBarKey.Sites;
			}
			else if (radioShortcutsData.Checked)
			{
				Preferences.PrefsSingleton.ShortcutsIndex = ShortcutsBarKey.MyData;
			}
			else if (radioShortcutsDesktop.Checked)
			{
				Preferences.PrefsSingleton.ShortcutsIndex = ShortcutsBarKey.Desktop;
			}
			else
			{
				Preferences.PrefsSingleton.ShortcutsIndex = ShortcutsBarKey.LastAccessed;
			}
			Preferences.PrefsSingleton.MessagesStatus = checkMessagesStatus.Checked;
			Preferences.PrefsSingleton.MessagesDiagnostic = checkMessagesDiagnostic.Checked;
			if (radioMessagesStatus.Checked)
			{
				Preferences.PrefsSingleton.MessageIndex = MessageLogKey.StatusLog;
			}
			else if (radioMessagesDiagnostic.Checked)
			{
				Preferences.PrefsSingleton.MessageIndex = MessageLogKey.DiagnosticLog;
			}
			else
			{
				Preferences.PrefsSingleton.MessageIndex = MessageLogKey.LastAccessed;
			}
			// The mode becomes Standard whenever neither the Express nor the Pro radio is checked.
			if (radioModesExpress.Checked)
			{
				Preferences.PrefsSingleton.AppMode = AppModeKey.Express;
			}
			else if (radioModesPro.Checked)
			{
				Preferences.PrefsSingleton.AppMode = AppModeKey.Professional;
			}
			else
			{
				Preferences.PrefsSingleton.AppMode = AppModeKey.Standard;
			}			
		}

		private void PopulateDataFolderSettings()
		{
			textDataFolder.Text = Preferences.PrefsSingleton.DataFolder;
		}

		/// <summary>
		/// Reads the folder back after assigning it, so the box shows whatever value Preferences
		/// now holds.
		/// </summary>
		private void ApplyDataFolderSettings()
		{
			Preferences.PrefsSingleton.DataFolder = textDataFolder.Text;
			textDataFolder.Text = Preferences.PrefsSingleton.DataFolder;
		}

		private void PopulateConfigFolderSettings()
		{
			try
			{
				textConfigFolder.Text = Preferences.PreferencesPath(true);
			}
			catch (Exception myException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// Creates the configuration path from the typed text, then refreshes the box from
		/// Preferences. Errors are reported here and not rethrown, so the caller carries on after a
		/// failure.
		/// </summary>
		private void ApplyConfigFolderSettings()
		{
			try
			{
				Preferences.PrefsSingleton.CreatePreferencesPath(textConfigFolder.Text);
				textConfigFolder.Text = Preferences.PreferencesPath(true);
			}
			catch (Exception myException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(myException,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.ErrorOutput, true, false);
			}
		}
	}
}
