using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using ACR.PRIVONO.TRPublic.GraphSettingsControl;

namespace ACR.PRIVONO.TRPublic
{
  public partial class OlympiaPreferencesForm : Form
  { 
    #region Event handlers: help  =======================================================================================
    private void buttonHelp_Click(object sender, EventArgs e)
    {
      try {
        Help.ShowHelp((Control)Owner, helpProvider.HelpNamespace, "introductiontopreferences.htm");
      }
      catch  (Exception ex) {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ErrorOutput, true, false);
      }
    }
    #endregion Event handlers: help  ====================================================================================
    #region Event handlers: buttons  ====================================================================================
    #region "Revert" button
    private void button3_Click(object sender, EventArgs e)
    {
      // Keep track of the node and graph-subnode-tab that were selected
      int saveTreeNode = CurrentNode;
      int saveTreeSubNode = CurrentSubNode;
      int saveGraphTab = -1;
      // CurrentNode 2 is the Graph Templates branch; the open tab is only captured when a template
      // sub-node is selected, because CurrentSubNode is -1 on the folder node itself.
      if (CurrentNode == 2 && saveTreeSubNode >= 0) {
        // The sub-node index doubles as the index into myGraphSettingsUCList, so the two must stay
        // in the same order.
        saveGraphTab = ((GraphSettingsUC)myGraphSettingsUCList[saveTreeSubNode]).GetTabSelectedIndex();
      }

      this.Cursor = Cursors.WaitCursor;
      // Buttons are disabled so a second click cannot start another apply while the controls are
      // being rebuilt; only OK and Apply come back, Revert stays off until something is dirtied
      // again.
      button1.Enabled = button2.Enabled = button3.Enabled = false;
      SuspendLayout();
      // apply changes, to memory
      ApplyChanges();

      // Repopulate screen
      treeSettings.BeginUpdate();
      listBox1.BeginUpdate();
      // The old template controls must be disposed before PopulateTreeTemplates builds new ones,
      // otherwise two sets of controls would stay subscribed to the dirty events.
      DisposeArrayListItems();
      PopulateTreeTemplates();
      PopulateListTemplates();
      PopulateUnitInformation();
      listBox1.EndUpdate();
      treeSettings.EndUpdate();
      ResumeLayout();

      button1.Enabled = button2.Enabled = true;
      // ApplyChanges has already written everything, so the dirty state is cleared only after the
      // repopulate, leaving the freshly loaded screen unchanged.
      ClearDirty();

      // Re-select the node and graph-subnode-tab that were active before the 'Revert' click
      if (saveTreeNode == 2 && saveTreeSubNode >= 0 && treeSettings.Nodes[0].Nodes[saveTreeNode].Nodes.Count > saveTreeSubNode) {
        treeSettings.SelectedNode = treeSettings.Nodes[0].Nodes[saveTreeNode].Nodes[saveTreeSubNode];
        // The tab is restored only when one was captured before the apply.
        if (saveGraphTab >= 0) {
          ((GraphSettingsUC)myGraphSettingsUCList[saveTreeSubNode]).SetTabPage((GraphSettingsTabKey)saveGraphTab);
        }
      }

      this.Cursor = Cursors.Default;
    }

    #endregion "Revert" button
    #region DisposeArrayListItems
    /// <summary>
    /// Unhooks and disposes every template settings control and empties the list; callers
    /// repopulate it afterwards when the form stays open.
    /// </summary>
    private void DisposeArrayListItems()
    {
      for (int i = 0; i < myGraphSettingsUCList.Count; ++i) {
        GraphSettingsUC myGSUC = (GraphSettingsUC)myGraphSettingsUCList[i];
        // Gotta remove this event handler 1st, otherwise the script manager
        // will re-load the script when it's disposed!
        myGSUC.DirtyFlagUpdateUI -= new System.EventHandler(GUC_DirtyFlagUpdateUI);
        // Both events were wired to the same handler, so both are unhooked before Dispose.
        myGSUC.DirtyFlagUpdateDATA -= new System.EventHandler(GUC_DirtyFlagUpdateUI);
        myGSUC.Dispose();
      }
      myGraphSettingsUCList.Clear();
    }
    #endregion DisposeArrayListItems
    #region "OK" button
    private void button1_Click(object sender, EventArgs e)
    {
      OkChanges();
      this.Close();
    }
    #endregion "OK" button
    #region OkChanges
    /// <summary>
    /// Shared finish for OK: writes to memory, clears dirty flags, then disposes the template
    /// controls because the form is about to close.
    /// </summary>
    private void OkChanges()
    {
      this.Cursor = Cursors.WaitCursor;
      // apply changes, to memory
      ApplyChanges();
      ClearDirty();
      DisposeArrayListItems(); // this page is closing, so we gotta clean these up!
      this.Cursor = Cursors.Default;
    }
    #endregion OkChanges
    #region ApplyChanges
    private void ApplyChanges()
    {
      // General, data folder and config folder settings are written only when the form-level dirty
      // flag is set; templates and units keep their own dirty flags below.
      if (myDirty) {

        ApplyBasicSettings();
        ApplyDataFolderSettings();
        ApplyConfigFolderSettings();
      }

      // Indexing element 0 assumes at least one template control exists; an empty list throws
      // here.
      GraphSettingsUC myGSUC = (GraphSettingsUC)myGraphSettingsUCList[0];
      int nTreeNodeTag;
      bool bIsTreeNodeDIP;
      string sTreeNodeName;

      // Each template tree node carries its template id in Tag, and its ImageIndex encodes state:
      // 1 marks the default (DIP), 4 marks a template pending deletion, 0 a regular one.
      foreach (TreeNode tn in GraphNode().Nodes) {
        nTreeNodeTag = (int)tn.Tag;
        bIsTreeNodeDIP = tn.ImageIndex == 1;
        sTreeNodeName = tn.Text;
        // Nodes marked for deletion are removed from the database and skipped, so their settings
        // controls are never saved.
        if (tn.ImageIndex == 4) {
          // Delete template from DB
          Preferences.PrefsSingleton.DeleteTemplate(nTreeNodeTag);
          continue;
        }
        
        // The settings control is looked up by template id rather than by position in the tree.
        myGSUC = PositionGraphSettingsControl(nTreeNodeTag);

        // Factory templates are never overwritten; the only change written for them is making one
        // the default.
        if (Preferences.PrefsSingleton.GetIsGraphTemplateFactory(nTreeNodeTag)) {
          // Factory Template; only allowed to change GraphDIP (make it the DIP)
          if (bIsTreeNodeDIP && myGSUC.Dirty) {
            Preferences.PrefsSingleton.SetACRTemplateAsDefault(nTreeNodeTag);
            // Dirty flags are reset after each save so that a later apply does not write the same
            // template twice.
            myGSUC.Dirty = false;
          }
        }
        else {
          // Regular user template
          if (myGSUC.Dirty) {
            // Update template (along with GraphDIP if necessary)
            Preferences.PrefsSingleton.SaveOrUpdateOlympiaTemplate(nTreeNodeTag, sTreeNodeName, bIsTreeNodeDIP, ref myGSUC);
            myGSUC.Dirty = false;
          }
        }
      }

      // Write Units&SubUnits changes to database
      if (myDirtyunitspage) {
        // All unit and subunit edits are written in one call only when the units page was touched.
        Preferences.PrefsSingleton.GangUpdateUnitsSubUnits(ref UnitsSubUnitsList);
      }

      // Listeners are notified on every apply, even when nothing was dirty.
      OnApply_Pressed(null);
    }
    #endregion ApplyChanges
    #endregion Event handlers: buttons  =================================================================================
    #region Event handler: Advanced UI validation
    private void checkBox6_CheckedChanged(object sender, EventArgs e)
    {
      this.groupBoxAdvInner.Enabled = checkBox6.Checked;
    }
    #endregion Event handler: Advanced UI validation

    #region "Compact" button
    private void button8_Click(object sender, EventArgs e)
    {
      if (MessageBox.Show(Preferences.RM.GetString("msgCompact", Preferences.CI), Preferences.AppName,
                          MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
        this.SuspendLayout();

        // The selected node's tag is read before the reload, since OlympiaPreferencesForm_Load
        // rebuilds the tree and the old node object is gone afterwards.
        int nNode = (int)treeSettings.SelectedNode.Tag;
        // Refresh paints the dialog before the blocking database work starts.
        this.Refresh();
        Preferences.PrefsSingleton.CompactRepair();
        // Repopulate page; gotta Dispose this stuff first!
        DisposeArrayListItems();
        OlympiaPreferencesForm_Load(sender, e);
        // Reset treeview selection only for <0 nodes,
        // 'coz positive tree node is the highlighted GraphDIP (unless an actual change occurred)
        if (nNode < 0) {
          foreach (TreeNode tn in treeSettings.Nodes[0].Nodes) {
            if ((int)tn.Tag == nNode) {
              treeSettings.SelectedNode = tn;
              break;
            }
          }
        }
        this.ResumeLayout(true);
      }
    }
    #endregion "Compact" button
    #region "Reset" button
    private void button9_Click(object sender, EventArgs e)
    {
      if (MessageBox.Show(Preferences.RM.GetString("msgReset", Preferences.CI), Preferences.AppName,
                          MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
        this.SuspendLayout();
        // Same capture as in Compact: the tag is read before the tree is rebuilt.
        int nNode = (int)treeSettings.SelectedNode.Tag;
        this.Refresh();
        // All templates are deleted, then CheckACRTemplate runs so the factory template is in
        // place before the page reloads.
        Preferences.PrefsSingleton.DeleteAllTemplates();
        Preferences.PrefsSingleton.CheckACRTemplate();
        // Repopulate page; gotta Dispose this stuff first!
        DisposeArrayListItems();
        OlympiaPreferencesForm_Load(sender, e);
        // Reset treeview selection only for <0 nodes,
        // 'coz positive tree node is the highlighted GraphDIP (unless an actual change occurred)
        if (nNode < 0) {
          foreach (TreeNode tn in treeSettings.Nodes[0].Nodes) {
            if ((int)tn.Tag == nNode) {
              treeSettings.SelectedNode = tn;
              break;
            }
          }
        }
        this.ResumeLayout(true);
      }
    }
    #endregion "Reset" button

    #region treeSettings_AfterSelect
    private void treeSettings_AfterSelect(object sender, TreeViewEventArgs e)
    {
      this.SuspendLayout();
      try {
        // Every panel is hidden first so that exactly one settings group shows for the selected
        // node.
        HideAllPanel1();
        helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);

        // The children of the root node are matched by fixed position: 0 Basic, 1 Data Folder,
        // Graph Templates from GraphNode(), 3 Units, 4 Advanced. Reordering the tree breaks this
        // mapping and CurrentNode.
        if (e.Node == treeSettings.Nodes[0]) {
          // Olympia: root node selected
          helpProvider.SetHelpKeyword(this, "/introductiontopreferences.htm");
          groupGeneral.Visible = true;
        }
        else if (e.Node == treeSettings.Nodes[0].Nodes[0]) {
          // Olympia: Basic Settings node selected
          helpProvider.SetHelpKeyword(this, "/prefbasicsettings.htm");
          groupBoxBasic.Visible = true;
          CurrentNode = 0;
        }
        else if (e.Node == treeSettings.Nodes[0].Nodes[1]) {
          // Olympia: Data Folder node selected
          helpProvider.SetHelpKeyword(this, "/prefdatafolder.htm");
          groupDataFolder.Visible = true;
          CurrentNode = 1;
        }
        else if (e.Node == GraphNode()) {
          // Olympia: Graph Templates folder node selected
          helpProvider.SetHelpKeyword(this, "/prefgraphtemplates.htm");
          listBox1.ClearSelected();
          groupGraph.Visible = true;
          // Make sure these buttons are disabled
          buttonTemplateDefault.Enabled = buttonTemplateRename.Enabled
                                        = buttonTemplateDelete.Enabled = buttonTemplateEdit.Enabled = false;
          CurrentNode = 2;
          // -1 means no template is selected; Revert relies on this to skip restoring a tab.
          CurrentSubNode = -1;
        }
        else if (e.Node == treeSettings.Nodes[0].Nodes[3]) {
          // Olympia: Units node selected
          helpProvider.SetHelpKeyword(this, "/prefunitspreferences.htm");
          groupUnits.Visible = true;
          comboUnits.Focus();
          CurrentNode = 3;
        }
        else if (e.Node == treeSettings.Nodes[0].Nodes[4]) {
          // Olympia: Advanced node selected
          helpProvider.SetHelpKeyword(this, "/prefadvanced.htm");
          groupBoxAdv.Visible = true;
          CurrentNode = 4;
        }
        else if ((int)e.Node.Tag > 0) {
          // Olympia: Graph Templates sub-nodes (Graph Templates)
          helpProvider.SetHelpKeyword(this, "/prefgraphtemplates.htm");
          // All template controls share panel1; each one is resized, and only the control whose
          // Tag equals the node's id stays visible.
          for (int i = 0; i < myGraphSettingsUCList.Count; i++) {
            GraphSettingsUC myGSUC = (GraphSettingsUC)myGraphSettingsUCList[i];
            myGSUC.Dock = DockStyle.None;
            myGSUC.Left = 1; // must preceed resize code!
            myGSUC.Top = 1;
            myGSUC.Width = panel1.Width - 2;
            myGSUC.Height = panel1.Height - 2;
            myGSUC.Visible = (int)myGSUC.Tag == (int)e.Node.Tag;
            if (myGSUC.Visible) {
              CurrentNode = 2;
              // CurrentSubNode becomes the list index of the visible control, not the template id.
              CurrentSubNode = i;
            }
          }
        }
      }
      catch (Exception ex) {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ErrorOutput, true, false);
      }
      finally {
        // ResumeLayout runs in finally so an exception cannot leave the form's layout suspended.
        this.ResumeLayout(false);
      }
    }
    #endregion treeSettings_AfterSelect
    #region treeSettings_MouseDown
    private void treeSettings_MouseDown(object sender, MouseEventArgs e)
    {
      try {
        if (e.Button == MouseButtons.Right) {
          // Right-clicking selects the node under the cursor first, so the popup acts on that
          // node; on empty space GetNodeAt returns null.
          treeSettings.SelectedNode = treeSettings.GetNodeAt(e.X, e.Y);
          // Now, save the Tree node for C1ContextMenus to work their magic!
          myContextMenuTreeNode = treeSettings.SelectedNode;
        }
      }
      catch (Exception ex) {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ErrorOutput, true, false);
      }
    }
    #endregion treeSettings_MouseDown
    #region "Units" node code  =========================================================================
    #region c1ContextMenuTree_Popup, c1Command*_Click
    private void c1ContextMenuTree_Popup(object sender, EventArgs e)
    {
      try { OnContextMenuPopup(true); }
      catch (Exception ex) {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ErrorOutput, true, false);
      }
    }
    private void c1Command1_Click(object sender, ClickEventArgs e)
    {
      try { AddNewGraphTemplateByMenuItem(); }
      catch (Exception ex) {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ErrorOutput, true, false);
      }
    }
    private void c1Command2_Click(object sender, ClickEventArgs e)
    {
      try { SetDefaultGraphTemplateByMenuItem(); }
      catch (Exception ex) {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ErrorOutput, true, false);
      }
    }
    private void c1Command3_Click(object sender, ClickEventArgs e)
    {
      try { DeleteGraphTemplateByMenuItem(); }
      catch (Exception ex) {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ErrorOutput, true, false);
      }
    }
    private void c1Command5_Click(object sender, ClickEventArgs e)
    {
      try { RenameGraphTemplateByMenuItem(); }
      catch (Exception ex) {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ErrorOutput, true, false);
      }
    }
    #endregion c1ContextMenuTree_Popup, c1Command*_Click
    #region contextGraphs_Popup, itemGraphs*_Click
    private void contextGraphs_Popup(object sender, EventArgs e)
    {
      try { OnContextMenuPopup(false); }
      catch (Exception ex) {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ErrorOutput, true, false);
      }
    }
    private void itemGraphsAddNew_Click(object sender, EventArgs e)
    {
      try { AddNewGraphTemplateByMenuItem(); }
      catch (Exception ex) {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ErrorOutput, true, false);
      }
    }
    private void itemGraphsSetDefault_Click(object sender, EventArgs e)
    {
      try { SetDefaultGraphTemplateByMenuItem(); }
      catch (Exception ex) {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ErrorOutput, true, false);
      }
    }
    private void itemGraphsRename_Click(object sender, EventArgs e)
    {
      try { RenameGraphTemplateByMenuItem(); }
      catch (Exception ex) {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ErrorOutput, true, false);
      }
    }
    private void itemGraphsDelete_Click(object sender, EventArgs e)
    {
      try { DeleteGraphTemplateByMenuItem(); }
      catch (Exception ex) {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ErrorOutput, true, false);
      }
    }
    #endregion contextGraphs_Popup, itemGraphs*_Click
    #region OnContextMenuPopup
    /// <summary>
    /// Both context menus share one set of rules; the flag picks the ComponentOne menu or the
    /// standard one. Everything is hidden first so nothing from an earlier popup stays shown.
    /// </summary>
    private void OnContextMenuPopup(bool isC1ContextMenu)
    {
      try {
        if (isC1ContextMenu) {
          // Hide all C1 context menu commands, then selectively re-show the valid ones
          c1CLinkGraphsRename.Command.Visible = false;
          c1CLinkGraphsAddNew.Command.Visible = false;
          c1CLinkGraphsSetDefault.Command.Visible = false;
          c1CLinkGraphsDelete.Command.Visible = false;

          // myContextMenuTreeNode is set only by a right-click; it is null if none happened or the
          // click missed a node, and the Tag cast below then throws into the catch.
          if (myContextMenuTreeNode == GraphNode()) {
            // Add New is the only command on the "Graph Templates" node of the tree view
            c1CLinkGraphsAddNew.Command.Visible = true;
          }
          else if ((int)myContextMenuTreeNode.Tag > 0) {
            // Template id 1 is treated as the factory template, so it can never be renamed or
            // deleted, and neither can nodes already marked for deletion (image 4).
            bool bIsEditable = ((int)myContextMenuTreeNode.Tag != 1)
                && (myContextMenuTreeNode.ImageIndex != 4);
            // Only regular templates (image 0) can become the default; the current default and
            // nodes pending deletion cannot.
            bool bIsRegular = (myContextMenuTreeNode.ImageIndex == 0);

            c1CLinkGraphsSetDefault.Command.Visible = true;
            c1CLinkGraphsSetDefault.Command.Enabled = bIsRegular;
            c1CLinkGraphsDelete.Command.Visible = true;
            c1CLinkGraphsDelete.Command.Enabled = bIsEditable;
            c1CLinkGraphsRename.Command.Visible = true;
            c1CLinkGraphsRename.Command.Enabled = bIsEditable;
          }
        }
        else {
          // Set all standard context menu items to hidden, then selectively
          // re-show the valid ones. Calling 'Show' on a menu item only sets
          // 'Visible', and doesn't clear any other items that might be set.
          itemGraphsAddNew.Visible = false;
          itemGraphsSetDefault.Visible = false;
          itemGraphsRename.Visible = false;
          itemGraphsSpace0.Visible = false;
          // The separator is disabled as well as hidden, so it stays inert until a template node
          // re-enables it.
          itemGraphsSpace0.Enabled = false;
          itemGraphsDelete.Visible = false;

          if (myContextMenuTreeNode == GraphNode()) {
            // Add New is the only command on the "Graph Templates" node of the tree view
            itemGraphsAddNew.Visible = true;
          }
          else if ((int)myContextMenuTreeNode.Tag > 0) {
            // Otherwise, it's a Graph Template node
            //  Add New: disabled
            //  Set As Default: enabled if selected Graph template is not factory DIP
            //  Rename: enabled for any non-Factory graph template
            //  Delete: enabled if selected Graph template exists in database (is not deleted) and is not Factory template
            // We need to redefine these in case dispatch is for different Node!
            bool bIsDeleted = ((int)myContextMenuTreeNode.Tag == 1)
                || (myContextMenuTreeNode.ImageIndex == 4);
            bool bIsRegular = (myContextMenuTreeNode.ImageIndex == 0);

            // All these meny items will be visible
            itemGraphsSetDefault.Visible = true;
            itemGraphsRename.Visible = true;
            itemGraphsSpace0.Visible = true;
            itemGraphsDelete.Visible = true;
            // This item is enabled only if the graph template is not the default
            itemGraphsSetDefault.Enabled = bIsRegular;
            // All these meny items will be enabled only if the graph template is not factory & not deleted
            itemGraphsRename.Enabled = !bIsDeleted;
            itemGraphsSpace0.Enabled = !bIsDeleted;
            itemGraphsDelete.Enabled = !bIsDeleted;
          }
        }
      }
      catch (Exception ex) {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                MethodBase.GetCurrentMethod().DeclaringType.Name,
                OutputKey.ErrorOutput, true, false);
      }
    }
    #endregion OnContextMenuPopup  =========================================================================
    #region Data declaration, functions =====================================================================
    /// <summary>
    /// Reloads units and subunits from the database into UnitsSubUnitsList and the combo; any edits
    /// held in memory are discarded.
    /// </summary>
    private void PopulateUnitInformation()
    {
      // Load Unit and SubUnit information and keep it internally
      UnitsSubUnitsList.Clear();
      comboUnits.Items.Clear();
      comboUnits.Text = "";
      // Disable buttons
      btnAddSub.Enabled = btnEditSub.Enabled = btnDelSub.Enabled = btnDeleteUnit.Enabled = false;

      myUnitsList.Clear();
      Preferences.PrefsSingleton.GetUnitListFromDB(ref myUnitsList);

      for (int i = 0; i < myUnitsList.Count; ++i) {
        StruUnitInfo unitInfo = (StruUnitInfo)myUnitsList[i];
        // Every record is reset to UNCHANGED so that only edits made after this load reach the
        // gang update.
        unitInfo.Dirty = DirtyFlags.UNCHANGED; // Just set here to make sure they're unchanged
        ArrayList mySubUnitsList = new ArrayList();
        Preferences.PrefsSingleton.GetSubUnitListFromDB(((StruUnitInfo)myUnitsList[i]).Unit, ref mySubUnitsList);
        mySubUnitsList.TrimToSize(); // sets capacity to number of objects
        for (int j = 0; j < mySubUnitsList.Count; ++j) {
          StruSubUnitInfo subUnitInfo = (StruSubUnitInfo)mySubUnitsList[j];
          subUnitInfo.Dirty = DirtyFlags.UNCHANGED; // Just set here to make sure they're unchanged
        }
        // Unit codes up to 999 are flagged as factory units; higher codes are user units.
        CUnit u = new CUnit((StruUnitInfo)myUnitsList[i], (((StruUnitInfo)myUnitsList[i]).Unit <= Preferences.MAXFACTORYUNITS), mySubUnitsList);
        UnitsSubUnitsList.Add(u);
        comboUnits.Items.Add(u.Unit.UnitDescription.Trim());
      }
      // If there are more than 20 items in combo dropdown, make scrollbar
      comboUnits.MaxDropDownItems = Math.Min(20, comboUnits.Items.Count);
      // Always start with first unit (Unit Code = 0)
      comboUnits.SelectedIndex = 0;

    }
    private void comboUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
      try {
        c1FlexSubUnits.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
        // The selection is parked on the header cell while the grid is rebuilt.
        c1FlexSubUnits.Select(0, 0);
        if (comboUnits.SelectedIndex == -1) {
          // No units in list, disable edit/del buttons for subunits
          btnEditSub.Enabled = btnDelSub.Enabled = false;
          return;
        }
        this.Cursor = Cursors.WaitCursor;
        // Empty current grid
        c1FlexSubUnits.Rows.Count = 1;
        // Subunits button always enabled, no matter whether list is empty or not
        btnAddSub.Enabled = true;
        // Edit and delete buttons will be enabled. List is sorted by Unit Code.
        btnEditSub.Enabled = btnDelSub.Enabled = true;

        int nUnitToFind, i;
        nUnitToFind = comboUnits.SelectedIndex;
        for (i = 0; i < UnitsSubUnitsList.Count; ++i) {
          CUnit u = (CUnit)UnitsSubUnitsList[i];
          // The combo index lines up with myUnitsList, because both were filled in the same loop;
          // the matching CUnit is found by comparing unit codes.
          StruUnitInfo s = (StruUnitInfo)myUnitsList[nUnitToFind]; // These two lists contain Units sorted by Unit Code
          if (u.Unit.Unit == s.Unit) {
            break;
          }
        }
        // If no CUnit matches, the method returns with the grid empty and the wait cursor still
        // set.
        if (i >= UnitsSubUnitsList.Count) return;

        myCurrentUnitIndex = i;
        nUnitToFind = i;
        c1FlexSubUnits.Redraw = false;
        if (nUnitToFind != -1 && nUnitToFind < UnitsSubUnitsList.Count) {
          // Factory units can't be deleted
          btnDeleteUnit.Enabled = !((CUnit)UnitsSubUnitsList[nUnitToFind]).Unit.Factory;
          // Populate all the grid with this kind of unit's subunits
          for (i = 0; i < ((CUnit)UnitsSubUnitsList[nUnitToFind]).SubUnitsList.Count; ++i) {
            CUnit.CSubUnit v = (CUnit.CSubUnit)((CUnit)UnitsSubUnitsList[nUnitToFind]).SubUnitsList[i];
            // Subunits marked DELETED stay in memory until apply but are left out of the grid.
            if (v.SubUnit.Dirty != DirtyFlags.DELETED) {
              c1FlexSubUnits.Rows.Add();
              int r = c1FlexSubUnits.Rows.Count - 1;
              c1FlexSubUnits[r, 0] = v.SubUnit.SubUnitDescription;
              c1FlexSubUnits[r, 1] = v.SubUnit.SubUnitSymbol;
              c1FlexSubUnits[r, 2] = v.SubUnit.SubUnitScale;
              c1FlexSubUnits[r, 3] = v.SubUnit.SubUnitOffset;
              c1FlexSubUnits[r, 4] = v.SubUnit.SubFactory;

              C1.Win.C1FlexGrid.CellRange cr = c1FlexSubUnits.GetCellRange(r, 0, r, 1);
              cr.StyleNew.TextAlign = TextAlignEnum.LeftCenter;
            }
          }
          // All rows aren't selectable
          c1FlexSubUnits.Select(1, 1);
        }
        c1FlexSubUnits.AutoSizeCols(1);
        c1FlexSubUnits.Redraw = true;

        this.Cursor = Cursors.Default;
      }
      catch (Exception ex) {
        Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
            MethodBase.GetCurrentMethod().DeclaringType.Name,
            OutputKey.ErrorOutput, true, false);
      }
    }
    #endregion Data declaration, functions ==========================================================
    #region InitializeSubUnitsGrid and associated code ========================================================
    /// <summary>
    /// Builds the header row and column widths. Widths come from resource strings, so a missing or
    /// non-numeric value throws in Int32.Parse.
    /// </summary>
    private void InitializeSubUnitsGrid()
    {
      c1FlexSubUnits.Redraw = false;
      c1FlexSubUnits.Clear();

      c1FlexSubUnits.Rows.Count = 1;
      c1FlexSubUnits.Rows[0].AllowEditing = false;
      c1FlexSubUnits.Rows[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
      c1FlexSubUnits.Rows.Fixed = 1;
      c1FlexSubUnits.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
      c1FlexSubUnits.Select(0, 0);
      c1FlexSubUnits[0, 0] = Preferences.RM.GetString("Col0", Preferences.CI);
      c1FlexSubUnits[0, 1] = Preferences.RM.GetString("Col1", Preferences.CI);
      c1FlexSubUnits[0, 2] = Preferences.RM.GetString("Col2", Preferences.CI);
      c1FlexSubUnits[0, 3] = Preferences.RM.GetString("Col3", Preferences.CI);
      c1FlexSubUnits[0, 4] = Preferences.RM.GetString("Col4", Preferences.CI);
      c1FlexSubUnits.Cols[0].Width = Int32.Parse(Preferences.RM.GetString("Col0W", Preferences.CI));
      c1FlexSubUnits.Cols[1].Width = Int32.Parse(Preferences.RM.GetString("Col1W", Preferences.CI));
      c1FlexSubUnits.Cols[2].Width = Int32.Parse(Preferences.RM.GetString("Col2W", Preferences.CI));
      c1FlexSubUnits.Cols[3].Width = Int32.Parse(Preferences.RM.GetString("Col3W", Preferences.CI));
      c1FlexSubUnits.Cols[4].Width = Int32.Parse(Preferences.RM.GetString("Col4W", Preferences.CI));
      // Can't edit grid, update thru edition by buttons.
      c1FlexSubUnits.AllowEditing = false;
      // Column 4 holds the factory flag and is shown as a check box.
      c1FlexSubUnits.Cols[4].DataType = typeof(System.Boolean);
      c1FlexSubUnits.Redraw = true;
    }
    /// <summary>
    /// Row 0 is the header, so the scan starts at 1; nRowToIgnore lets an edited row skip its own
    /// name. Matching is exact and case-sensitive on the description column, and the message is
    /// shown for every duplicate found.
    /// </summary>
    private bool CheckSubUnitExists(string SubUnitToCheck, int nRowToIgnore)
    {
      bool bExists = false;
      for (int i = 1; i < c1FlexSubUnits.Rows.Count; ++i) {
        // Skip Header
        if (i == nRowToIgnore) {
          continue;
        }
        if (c1FlexSubUnits.GetData(i, 0).ToString() == SubUnitToCheck) {
          MessageBox.Show(
                string.Format(Preferences.RM.GetString("msgSubExists", Preferences.CI), SubUnitToCheck),
                Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
          bExists = true;
        }
      }
      return bExists;
    }
    #endregion InitializeSubUnitsGrid and associated code ===========================================
    #endregion "Units" node code  ==========================================================================
  }
}
