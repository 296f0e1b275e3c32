/*
 * Manages the graph-template part of the preferences form through three parallel structures: a
 * fixed branch of the settings tree, a list box that holds the same TreeNode objects, and one
 * hidden settings control per template, kept in myGraphSettingsUCList and on panel1. Each node's
 * Tag holds a template number, and the matching control carries the same number in its own Tag,
 * which is how a node finds its control. A node's ImageIndex carries its state: 1 marks the
 * default template, 4 a deleted one and 0 any other. Adding, renaming, making default and deleting
 * change these nodes and controls, set Dirty on the affected controls and enable button3.
 * DetectChanges combines those flags with the form-level ones. The context-menu variants first
 * select the right-clicked node in the list box, then run the same routine the buttons use.
 */
#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using ACR.PRIVONO.TRPublic.TRMessageBox.Controls;

#endregion

namespace ACR.PRIVONO.TRPublic
{
	public partial class OlympiaPreferencesForm : System.Windows.Forms.Form
	{
		#region Methods:Event

		/// <summary>
		/// Sets the form-level change flag and enables button3 in one chained assignment. The
		/// sender and event arguments are not read, so the code also calls it with nulls.
		/// </summary>
		private void SetDirty(object sender, System.EventArgs e)
		{
			this.myDirty = this.button3.Enabled = true;
		}
		/// <summary>
		/// Works like SetDirty but sets the separate units-page flag, which DetectChanges checks as
		/// well.
		/// </summary>
		private void SetDirtyUnitsPage()
		{
			this.myDirtyunitspage = this.button3.Enabled= true;
		}
		/// <summary>
		/// Acts only when the sender is checked. A radio button that is losing its check is
		/// ignored, so SetModeSettings and the dirty flag react only to the newly checked button.
		/// </summary>
		private void SetDirtyModes(object sender, EventArgs e)
		{
			RadioButton rb = (RadioButton) sender;
			if (rb.Checked)
			{
				this.SetModeSettings();
				this.SetDirty(sender, e);
			}
		}
		/// <summary>
		/// Clears both form-level flags and disables button3. The Dirty flags on the settings
		/// controls are left as they are, so DetectChanges can still return true after this.
		/// </summary>
		private void ClearDirty()
		{
			this.myDirtyunitspage = this.myDirty = this.button3.Enabled = false;
		}
        #endregion  // Events

        #region Methods
        /// <summary>
        /// Selects the root's child at index PrefTreeKey, or the root itself when that child does
        /// not exist. For the graph-template key with IsChangeUnits set, it then moves the
        /// selection to the first template node with ImageIndex 1 and opens that template's
        /// settings control on its Axis tab.
        /// </summary>
        private void NodeSelect()
        {
            try
            {
                bool bSelected = false;
                if (treeSettings.Nodes != null && this.treeSettings.Nodes.Count > 0)
                {
                    // The count check keeps the enum-to-index cast from reaching a child that is
                    // not there. If any part of the condition fails, bSelected stays false and the
                    // root is selected instead.
                    if (this.treeSettings.Nodes[0].Nodes != null && this.treeSettings.Nodes[0].Nodes.Count > 0 && (int)this.PrefTreeKey < treeSettings.Nodes[0].Nodes.Count)
                    {
                        bSelected = true;
                        this.treeSettings.SelectedNode = this.treeSettings.Nodes[0].Nodes[(int)this.PrefTreeKey];
                        if (PrefTreeKey == PrefLimbKey.GraphTem && IsChangeUnits)
                        {
                            // Walks the children of the selected branch in order and stops at the
                            // first one with ImageIndex 1, so only a single template is acted on.
                            for (int i = 0; i < this.treeSettings.Nodes[0].Nodes[(int)this.PrefTreeKey].Nodes.Count; i++)
                            {
                                if (this.treeSettings.Nodes[0].Nodes[(int)this.PrefTreeKey].Nodes[i].ImageIndex == 1)
                                {
                                    treeSettings.SelectedNode = this.treeSettings.Nodes[0].Nodes[(int)this.PrefTreeKey].Nodes[i];
                                    TreeNode tnSelected = (TreeNode)this.listBox1.SelectedItem;
                                    int tnTag = (int)treeSettings.Nodes[0].Nodes[(int)this.PrefTreeKey].Nodes[i].Tag;
                                    // Matching is by Tag. For example, if the default node carries
                                    // Tag 5, only the child of GraphNode whose Tag is 5 has
                                    // ImageIndex 1 set again and its control switched to the Axis
                                    // tab. PositionGraphSettingsControl runs for every child, but
                                    // its result is used only for the match.
                                    foreach (TreeNode tn in GraphNode().Nodes)
                                    {
                                        GraphSettingsControl.GraphSettingsUC gsucRef = PositionGraphSettingsControl((int)tn.Tag);
                                        if ((int)tn.Tag == tnTag)
                                        {
                                            tn.ImageIndex = 1;
                                            gsucRef.SetTabPage(GraphSettingsControl.GraphSettingsTabKey.Axis);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    if (!bSelected)
                    {
                        treeSettings.SelectedNode = this.treeSettings.Nodes[0];
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors go to PromptErrorMsg with this method's and class's names instead of
                // being rethrown, so a failure keeps whatever selection was already made.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        }
        /// <summary>
        /// Rebuilds the template branch and the control list from the string returned by
        /// GetAllPreferencesTemplates. That string is read as consecutive triples of number, name
        /// and default flag. For example, "3|Mine|True|4|Copy|False" produces two nodes: Tag 3 with
        /// ImageIndex 1 and Tag 4 with ImageIndex 0.
        /// </summary>
        private void PopulateTreeTemplates()
        {
            try
            {
                TreeNode tnGraph = GraphNode();
                tnGraph.Nodes.Clear();
                // The branch and the control list are cleared together, so each node created below
                // gets exactly one control with the same number.
                this.myGraphSettingsUCList.Clear();
                string AppTabNames = Preferences.PrefsSingleton.GetAllPreferencesTemplates();
                string[] tabs = AppTabNames.Split('|');
                AppTabNames = "";
                // The index steps by three. A list whose length is not a multiple of three, or
                // whose number or flag field does not parse, throws. The catch then keeps the
                // nodes built up to that point.
                for (int i = 0; i < tabs.Length; i += 3)
                {
                    int iTemplateNumber = Int32.Parse(tabs[i]);
                    GraphTemplatesKey graphTemplatesKey = Preferences.PrefsSingleton.GetGraphTemplateKey(iTemplateNumber, false);

                    string sTemplateName = tabs[i + 1];
                    bool bIsDefault = bool.Parse(tabs[i + 2]);
                    // Factory templates get a localized read-only suffix on the displayed name
                    // only; the Tag still holds the plain number.
                    if (Preferences.PrefsSingleton.GetIsGraphTemplateFactory(iTemplateNumber))
                    {
                        sTemplateName = sTemplateName + " " + Preferences.PrefsSingleton.CommonMessages.TemplateReadOnly.ResourcedValue;
                    }
                    TreeNode tn = new TreeNode(sTemplateName);
                    tn.Tag = iTemplateNumber;
                    if (bIsDefault)
                    {
                        tn.ImageIndex = 1;
                    }
                    else
                    {
                        tn.ImageIndex = 0;
                    }
                    // Copying ImageIndex into SelectedImageIndex keeps the node's icon the same
                    // when it is selected.
                    tn.SelectedImageIndex = tn.ImageIndex;
                    tnGraph.Nodes.Add(tn);
                    // loadDefault is false here, so the control is loaded from the stored template
                    // with this number and starts with Dirty false.
                    InstantiateAndPopulateUC(Int32.Parse(tabs[i]), false);
                }
                tnGraph.ExpandAll();
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        }

        /// <summary>
        /// Builds the control for a newly added template. It copies settings from baseTemplate but
        /// is tagged and locked by templateNumber. If the base resolves to FactoryACR, the
        /// parameterless load is used; otherwise the base template's stored settings are loaded.
        /// Dirty is set up front because the new template exists only in these in-memory
        /// structures.
        /// </summary>
        private void InstantiateAndPopulateUC(int templateNumber, int baseTemplate)
        {
            try
            {
                GraphSettingsControl.GraphSettingsUC gUC = new GraphSettingsControl.GraphSettingsUC();
                // The control is added hidden and docked to fill panel1, so it takes the whole
                // panel once shown. HideAllPanel1 hides it together with every other control on
                // the panel.
                this.panel1.Controls.Add(gUC);
                gUC.Visible = false;
                gUC.BackColor = SystemColors.Control;
                gUC.Location = new Point(1, 1);
                // The template number in Tag is the key PositionGraphSettingsControl compares
                // against a node's Tag.
                gUC.Tag = templateNumber;
                gUC.Size = new Size(this.panel1.Size.Width, this.panel1.Size.Height);
                gUC.DockPadding.Top = 5;
                gUC.TabIndex = 1;
                gUC.Dock = DockStyle.Fill;
                gUC.SetMode(false);
                gUC.Dirty = true;
                if (Preferences.PrefsSingleton.GetGraphTemplateKey(baseTemplate, true) == GraphTemplatesKey.FactoryACR)
                {
                    Preferences.PrefsSingleton.LoadOlympiaTemplateIntoUC(ref gUC);
                }
                else
                {
                    Preferences.PrefsSingleton.LoadOlympiaTemplateIntoUC(ref gUC, baseTemplate);
                }
                // The lock comes from the new number, not the base, so a copy of a factory
                // template is editable unless the new number itself counts as factory.
                gUC.Locked = Preferences.PrefsSingleton.GetIsGraphTemplateFactory(templateNumber);
                // Both dirty events go to one handler that only enables button3. DetectChanges
                // reads the control's own Dirty flag instead.
                gUC.DirtyFlagUpdateUI += new EventHandler(GUC_DirtyFlagUpdateUI);
                gUC.DirtyFlagUpdateDATA += new EventHandler(GUC_DirtyFlagUpdateUI);
                this.myGraphSettingsUCList.Add(gUC);
                this.myGraphSettingsUCList.TrimToSize();
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        }
        /// <summary>
        /// Builds the control for an existing template. With loadDefault true, the parameterless
        /// default is loaded and the control is marked Dirty. With false, the stored template with
        /// this number is loaded and the control starts clean.
        /// </summary>
        private void InstantiateAndPopulateUC(int templateNumber, bool loadDefault)
        {
            try
            {
                GraphSettingsControl.GraphSettingsUC gUC = new GraphSettingsControl.GraphSettingsUC();
                this.panel1.Controls.Add(gUC);
                gUC.Visible = false;
                gUC.BackColor = SystemColors.Control;
                gUC.Location = new Point(1, 1);
                gUC.Tag = templateNumber;
                gUC.Size = new Size(this.panel1.Size.Width, this.panel1.Size.Height);
                gUC.DockPadding.Top = 5;
                gUC.TabIndex = 1;
                gUC.Dock = DockStyle.Fill;
                gUC.SetMode(false);
                if (loadDefault)
                {
                    Preferences.PrefsSingleton.LoadOlympiaTemplateIntoUC(ref gUC);
                    gUC.Dirty = true;
                }
                else
                {
                    Preferences.PrefsSingleton.LoadOlympiaTemplateIntoUC(ref gUC, templateNumber);
                    gUC.Dirty = false;
                }
                gUC.Locked = Preferences.PrefsSingleton.GetIsGraphTemplateFactory(templateNumber);
                gUC.DirtyFlagUpdateUI += new EventHandler(GUC_DirtyFlagUpdateUI);
                gUC.DirtyFlagUpdateDATA += new EventHandler(GUC_DirtyFlagUpdateUI);
                this.myGraphSettingsUCList.Add(gUC);
                this.myGraphSettingsUCList.TrimToSize();
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        }
        /// <summary>
        /// Shared by every settings control for both dirty events. It enables button3 without
        /// touching myDirty.
        /// </summary>
        private void GUC_DirtyFlagUpdateUI(object sender, EventArgs e)
        {
            this.button3.Enabled = true;
        }
        /// <summary>
        /// The template branch is fixed as the third child of the root. Every method here that
        /// reaches the templates goes through this index.
        /// </summary>
        private TreeNode GraphNode()
        {
            return this.treeSettings.Nodes[0].Nodes[2];
        }
        /// <summary>
        /// Hides every control on panel1, the settings controls included, and removes the panel
        /// border.
        /// </summary>
        private void HideAllPanel1()
        {
            for (int i = 0; i < this.panel1.Controls.Count; i++)
            {
                this.panel1.Controls[i].Visible = false;
            }
            this.panel1.BorderStyle = BorderStyle.None;
        }
		/// <summary>
		/// The list box receives the same TreeNode references as the branch, in the same order. A
		/// change to a node's Text or ImageIndex therefore shows in both places.
		/// </summary>
		private void PopulateListTemplates()
		{
			this.listBox1.Items.Clear();
			foreach (TreeNode tn in GraphNode().Nodes)
			{
				this.listBox1.Items.Add(tn);
			}
		}

		#endregion Methods


		// Draw the default template in bold, deleted ones struck out, and highlight the selected item
		private void listBox1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// Owner drawing reads the node's ImageIndex: 1 draws bold, 4 draws struck out, and
			// anything else draws regular. The selected row is drawn white on the system highlight
			// color; every other row is black on white.
			TreeNode tn = (TreeNode) this.listBox1.Items[e.Index];
			FontStyle fontStyle = FontStyle.Regular;
			if (tn.ImageIndex == 1)
			{
				fontStyle = FontStyle.Bold;
			}
			else if (tn.ImageIndex == 4)
			{
				fontStyle = FontStyle.Strikeout;
			}
			// The font and both brushes are created for each item and disposed at the end of the
			// call, because GDI+ objects hold native handles.
			Font font = new Font("Microsoft Sans Serif", 8.25F, fontStyle);

			SolidBrush solidBrush = null;
			SolidBrush solidBrushBackGround = null;
			if (e.Index == this.listBox1.SelectedIndex)
			{
				solidBrush = new SolidBrush(Color.White);
				solidBrushBackGround = new SolidBrush(Color.FromKnownColor(KnownColor.Highlight));
			}
			else
			{
				
				solidBrush = new SolidBrush(Color.Black);
				solidBrushBackGround = new SolidBrush(Color.White);
			}
			e.Graphics.FillRectangle(solidBrushBackGround, e.Bounds);
			e.Graphics.DrawString(tn.Text, font, solidBrush, e.Bounds, System.Drawing.StringFormat.GenericDefault);
			solidBrushBackGround.Dispose();
			solidBrush.Dispose();
			font.Dispose();
		}

		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected. Returning here avoids casting a null
			// SelectedItem.
			if (this.listBox1.SelectedIndex == -1)
			{
				return;
			}

			// Redraw templates
			this.listBox1.BeginUpdate();
			// Repainting every item moves the highlight drawn by listBox1_DrawItem from the
			// previous row to the new one.
			this.listBox1.Refresh();
			this.listBox1.EndUpdate();

			TreeNode tn= (TreeNode) this.listBox1.SelectedItem;
            int tnTag = (int)tn.Tag;
            bool bdefault = tn.ImageIndex == 1;
            bool bFactory = Preferences.PrefsSingleton.GetIsGraphTemplateFactory(tnTag);
            bool bDeleted = tn.ImageIndex == 4;
            // Rename, delete and edit need a template that is neither factory nor deleted. Making
            // a template default needs one that is neither already default nor deleted. For
            // example, a factory template that is not the default enables only the default button.
            this.buttonTemplateRename.Enabled = !bFactory & !bDeleted;
            this.buttonTemplateDelete.Enabled = !bFactory & !bDeleted;
            // Disable if it is default
            this.buttonTemplateDefault.Enabled = !bdefault & !bDeleted;
            this.buttonTemplateEdit.Enabled = !bFactory & !bDeleted;
		}

		private void listBox1_DoubleClick(object sender, System.EventArgs e)
		{
            // The list items are the tree nodes themselves, so assigning one selects that exact
            // node in the tree.
            this.treeSettings.SelectedNode = (TreeNode) this.listBox1.SelectedItem;
		}

		#region Helper Methods
		/// <summary>
		/// Returns true when any settings control is Dirty or either form-level flag is set. The
		/// loop does not stop at the first dirty control, but the result is the same.
		/// </summary>
		private bool DetectChanges()
		{
			bool isDirty = false;
			for (int i = 0; i < this.myGraphSettingsUCList.Count; i++)
			{
                GraphSettingsControl.GraphSettingsUC gUC = (GraphSettingsControl.GraphSettingsUC)this.myGraphSettingsUCList[i];
				if (gUC.Dirty )
				{
					isDirty = true;
				}
			}
			if (this.myDirty || this.myDirtyunitspage)
			{
				isDirty = true;
			}
			return isDirty;
		}

        /// <summary>
        /// Searches the list in order for the control whose Tag equals the number. When nothing
        /// matches, the loop ends on the last control in the list and returns it; an empty list
        /// returns null.
        /// </summary>
        private GraphSettingsControl.GraphSettingsUC PositionGraphSettingsControl(int TemplateNumber)
        {
            GraphSettingsControl.GraphSettingsUC gUC = null;
            for (int i = 0; i < this.myGraphSettingsUCList.Count; i++)
            {
                gUC = (GraphSettingsControl.GraphSettingsUC)this.myGraphSettingsUCList[i];
                if ((int)gUC.Tag == TemplateNumber)
                {
                    break;
                }
            }
            return gUC;
        }

		#endregion Helper Methods

		#region Event Handlers for Template Manager
		private void button4_Click(object sender, System.EventArgs e)
		{
			// New Template
			try
			{
				// AddNewGraphTemplate catches its own exceptions, so this outer catch only covers
				// what escapes that routine.
				this.AddNewGraphTemplate();
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Makes the template selected in the list box the default.
				this.SetDefaultGraphTemplate();
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			// Rename Template
			try
			{
				this.RenameGraphTemplate();
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		private void button7_Click(object sender, System.EventArgs e)
		{
			// Delete Template
			try
			{
				this.DeleteGraphTemplate();
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		private void button13_Click(object sender, System.EventArgs e)
		{
			// Edit Template
			try
			{
                // Edit does the same as a double-click: it selects the chosen template node in the
                // tree.
                this.treeSettings.SelectedNode = (TreeNode)this.listBox1.SelectedItem;
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}
		#endregion Event Handlers for Template Manager

		#region Methods Context Menu
		private void AddNewGraphTemplateByMenuItem()
		{
			// New Template
			try
			{
				this.AddNewGraphTemplate();
				// The right-clicked node is cleared after use, so a later menu action cannot act
				// on a stale node.
				this.myContextMenuTreeNode = null;
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}
		private void AddNewGraphTemplate()
		{
			// New Template
			try
			{
				string newGraphTemplateString = Preferences.RM.GetString("NewTemplate", Preferences.CI);
                string newGraphTemplateString2 = newGraphTemplateString;
				bool looping = true;
				int i = 0;
                while (looping)
                {
                    looping = false;
                    if (!this.DetectDuplicateNode(
                        newGraphTemplateString2, currentTag: -1))
                    {
                        break;
                    }
                    else
                    {
                        looping = true;
                        ++i;
                        newGraphTemplateString2 = newGraphTemplateString + " " + i.ToString();
                    }
                }

                char[] MyChar = {'|'};
                string sAllTemplateStrings = Preferences.PrefsSingleton.GetAllPreferencesTemplates();
				// The dialog receives the full '|'-separated template list, the separator and
				// localized labels. It returns the typed name in textBox1 and the chosen base
				// template number in SelectedBaseTemplate.
				InputTemplate inputTemplateForm = new InputTemplate(sAllTemplateStrings, MyChar, Preferences.RM.GetString("labelInputBox", Preferences.CI), Preferences.RM.GetString("BaseTemplate", Preferences.CI));
				DialogResult dlgResult = inputTemplateForm.ShowDialog();
				if(dlgResult == DialogResult.OK)
				{
					Application.DoEvents();
					// A cancelled dialog or an empty name adds nothing. A name that matches any
					// existing node, deleted ones included, or the reserved factory template name
					// is refused with a message.
					if (inputTemplateForm.textBox1.Text.Length > 0)
					{
                        if (DetectDuplicateNode(inputTemplateForm.textBox1.Text, currentTag: -1))
                        {
                            MessageBox.Show(Preferences.RM.GetString("duplicate", Preferences.CI), Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            int IBaseTemplate = inputTemplateForm.SelectedBaseTemplate;
                            this.SetDirty(null, null);
                            // The number is taken before the node is added, so the new node's own
                            // Tag does not affect the search for a free number.
                            int tag = this.GetNextTemplateNumberByNode();
                            TreeNode tn = new TreeNode();
                            tn.Text = inputTemplateForm.textBox1.Text;
                            tn.ImageIndex = 0;
                            tn.SelectedImageIndex = tn.ImageIndex;
                            tn.Tag = tag;
                            this.listBox1.BeginUpdate();
                            this.treeSettings.BeginUpdate();
                            // The same node object goes into both the list box and the branch, and
                            // its control is created right after. This keeps the list, the branch
                            // and myGraphSettingsUCList growing in the same order.
                            this.listBox1.Items.Add(tn);
                            GraphNode().Nodes.Add(tn);
                            this.InstantiateAndPopulateUC(tag, IBaseTemplate);
                            this.treeSettings.EndUpdate();
                            this.listBox1.EndUpdate();
                        }
					}
				}
				// The dialog is disposed on the OK path and the cancel path alike, since a modal
				// form shown with ShowDialog is not disposed when it closes.
				inputTemplateForm.Dispose();

			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}
		private void SetDefaultGraphTemplateByMenuItem()
		{
			// Context Menu - Set Template as Default
			try
			{
				bool looping = false;
				// The selection handler is detached while the right-clicked node is selected in
				// the list, so the programmatic selection does not trigger the repaint and button
				// updates. Matching is by reference, and if the node is not in the list, nothing
				// is changed.
				this.listBox1.SelectedIndexChanged -= new EventHandler(listBox1_SelectedIndexChanged);
				// Find the node from the list box
				for (int i = 0; i < this.listBox1.Items.Count; i++)
				{
					if ((TreeNode) this.listBox1.Items[i] == this.myContextMenuTreeNode)
					{
						this.listBox1.SelectedItem = this.listBox1.Items[i];
						looping = true;
						break;
					}
				}
				this.listBox1.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);
				if(looping)
				{
					SetDefaultGraphTemplate();
				}
				this.myContextMenuTreeNode = null;
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}
		/// <summary>
		/// Gives the selected template ImageIndex 1 and demotes any other node that had ImageIndex
		/// 1 to 0. Both affected controls are marked Dirty so DetectChanges reports the change. For
		/// example, moving the default from Tag 3 to Tag 5 marks the controls for 3 and 5 and
		/// leaves the others untouched.
		/// </summary>
		private void SetDefaultGraphTemplate()
		{
			try
			{
				TreeNode currentSelectedTemplate = (TreeNode) this.listBox1.SelectedItem;
                int currectTag = (int)currentSelectedTemplate.Tag;
                // Reset the image of all nodes to deselected and remove highlight
                GraphSettingsControl.GraphSettingsUC gsucRef;
                foreach (TreeNode tn in GraphNode().Nodes)
                {
                    gsucRef = this.PositionGraphSettingsControl((int)tn.Tag);
                    if ((int)tn.Tag == currectTag)
                    {
                        tn.ImageIndex = 1;
                        gsucRef.Dirty = true;
                    }
                    else
                    {
                        if (tn.ImageIndex == 1)
                        {
                            tn.ImageIndex = 0;
                            gsucRef.Dirty = true;
                        }

                    }
                    tn.SelectedImageIndex = tn.ImageIndex;
                }
                // The list is refilled from the branch, which keeps its order, so the saved index
                // points back at the same node. Setting the selection again raises
                // SelectedIndexChanged, which now disables the default button for this template.
                int iSelectedIndex = this.listBox1.SelectedIndex;
                this.listBox1.BeginUpdate();
                this.PopulateListTemplates();
                this.listBox1.EndUpdate();
                this.listBox1.SelectedItem = this.listBox1.Items[iSelectedIndex];
                this.SetDirty(null, null);
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}
		private void RenameGraphTemplateByMenuItem()
		{
			// Context Menu - Rename Template
			try
			{
				bool looping = false;
				// The handler is detached for the same reason as in
				// SetDefaultGraphTemplateByMenuItem: selecting the right-clicked node in code
				// should not rerun the repaint and button updates.
				this.listBox1.SelectedIndexChanged -= new EventHandler(listBox1_SelectedIndexChanged);
				// Find the node from the list box
				for (int i = 0; i < this.listBox1.Items.Count; i++)
				{
					if ((TreeNode) this.listBox1.Items[i] == this.myContextMenuTreeNode)
					{
						this.listBox1.SelectedItem = this.listBox1.Items[i];
						looping = true;
						break;
					}
				}
				this.listBox1.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);
				if(looping)
				{
					RenameGraphTemplate();
				}
				this.myContextMenuTreeNode = null;
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}
		private void RenameGraphTemplate()
		{
			// Rename Template
			try
			{
				// The template to rename is the one selected in the list box. The menu variant
				// selects the right-clicked node before calling this routine.
				TreeNode currentSelectedTemplate = (TreeNode) this.listBox1.SelectedItem;
				char[] MyChar = {'|'};
				// The input box is given the title, the label, the current name, the value 30 and
				// the '|' character. That character is the field separator of the template list
				// parsed in PopulateTreeTemplates.
				InputBox inputBoxForm = new InputBox(Preferences.RM.GetString("EditInputBox", Preferences.CI), Preferences.RM.GetString("labelInputBox", Preferences.CI), currentSelectedTemplate.Text, 30, MyChar);
				DialogResult dlgResult = inputBoxForm.ShowDialog();
				if(dlgResult == DialogResult.OK)
				{
					Application.DoEvents();
					if (inputBoxForm.textBox1.Text.Length > 0)
					{
                        // Passing this node's own Tag excludes it from the check. Keeping the
                        // current name is therefore accepted, while a name used by any other node
                        // is refused.
                        if (this.DetectDuplicateNode(inputBoxForm.textBox1.Text, (int)currentSelectedTemplate.Tag))
                        {
                            MessageBox.Show(Preferences.RM.GetString("duplicate", Preferences.CI), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            this.SetDirty(null, null);
                            for (int i = 0; i < GraphNode().Nodes.Count; i++)
                            {
                                // The search is by reference. The list item and the branch child
                                // are the same object, so the new text shows in both, and the
                                // matching control is marked Dirty so DetectChanges sees the
                                // rename.
                                if (GraphNode().Nodes[i] == currentSelectedTemplate)
                                {
                                    GraphNode().Nodes[i].Text = inputBoxForm.textBox1.Text;
                                    currentSelectedTemplate.Text = inputBoxForm.textBox1.Text;
                                    int templateTag = (int)currentSelectedTemplate.Tag;
                                    GraphSettingsControl.GraphSettingsUC gsucTemp = this.PositionGraphSettingsControl(templateTag);
                                    gsucTemp.Dirty = true;
                                    break;
                                }
                            }
                            this.listBox1.SuspendLayout();
                            // Repaints the owner-drawn list so the new name appears.
                            this.listBox1.Refresh();
                            this.listBox1.ResumeLayout();
                        }
					}
				}
				inputBoxForm.Dispose();
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		private void DeleteGraphTemplateByMenuItem()
		{
			// Context Menu - Delete Template
			try
			{
				bool looping = false;
				// Detached while the right-clicked node is selected, as in the other menu
				// variants, and reattached before the delete runs.
				this.listBox1.SelectedIndexChanged -= new EventHandler(listBox1_SelectedIndexChanged);
				// Find the node from the list box
				for (int i = 0; i < this.listBox1.Items.Count; i++)
				{
					if ((TreeNode) this.listBox1.Items[i] == this.myContextMenuTreeNode)
					{
						this.listBox1.SelectedItem = this.listBox1.Items[i];
						looping = true;
						break;
					}
				}
				this.listBox1.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);
				if(looping)
				{
					DeleteGraphTemplate();
				}
				this.myContextMenuTreeNode = null;
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// Deletes without removing anything: the node gets ImageIndex 4 and its control is locked.
		/// Because the node stays in the tree, the list and the control list, its number remains
		/// taken for GetNextTemplateNumberByNode. A deleted node also counts in
		/// DetectDuplicateNode, and its list buttons stay disabled.
		/// </summary>
		private void DeleteGraphTemplate()
		{
            // Don't really delete.  Simply mark the template as deleted.
			try
			{
				TreeNode currentSelectedTemplate = (TreeNode) this.listBox1.SelectedItem;
				if (MessageBox.Show(string.Format(Preferences.RM.GetString("Delete", Preferences.CI), currentSelectedTemplate.Text), Preferences.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					this.SuspendLayout();
					this.Refresh();
					this.ResumeLayout(false);

					// The form is marked dirty only after the user confirms with Yes.
					this.SetDirty(null, null);
					for (int i = 0; i < GraphNode().Nodes.Count; i++)
					{
						if (GraphNode().Nodes[i] == currentSelectedTemplate)
						{
                            // Make the first template default if the default is deleted
                            if (GraphNode().Nodes[i].ImageIndex == 1)
                            {
                                // The promotion uses index 0 in the branch, the list box and
                                // myGraphSettingsUCList at the same time. This relies on the three
                                // collections sharing the order set by PopulateTreeTemplates and
                                // AddNewGraphTemplate.
                                GraphNode().Nodes[0].ImageIndex = 1;
                                GraphNode().Nodes[0].SelectedImageIndex = 1;
                                TreeNode tn2 = (TreeNode)this.listBox1.Items[0];
                                tn2.ImageIndex = 1;
                                tn2.SelectedImageIndex= 1;
                                GraphSettingsControl.GraphSettingsUC gsucRef = (GraphSettingsControl.GraphSettingsUC)this.myGraphSettingsUCList[0];
                                gsucRef.Dirty = true;                            
                            }
                            GraphNode().Nodes[i].ImageIndex = 4;
                            GraphNode().Nodes[i].SelectedImageIndex = 4;
                            currentSelectedTemplate.ImageIndex = 4;
                            currentSelectedTemplate.SelectedImageIndex = 4;
							break;
						}
                        this.listBox1.BeginUpdate();
                        this.listBox1.Refresh();
                        this.listBox1.EndUpdate();
					}
                    // The lock is applied after the loop by a Tag lookup, so it does not depend on
                    // how the loop ended.
                    GraphSettingsControl.GraphSettingsUC gsucTemp = this.PositionGraphSettingsControl((int)currentSelectedTemplate.Tag);
                    gsucTemp.Locked = true;
                  
				}
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// With currentTag -1, the name is compared against every node; any other value skips the
		/// node carrying that Tag. The comparison is exact and case-sensitive. The localized
		/// factory template name always counts as taken. If an exception is caught, the result
		/// found so far is returned.
		/// </summary>
		private bool DetectDuplicateNode(string NodeText, int currentTag)
		{
			bool duplicate = false;
			try
			{
				foreach (TreeNode tn in GraphNode().Nodes)
				{
					if (currentTag == -1 || currentTag != (int)tn.Tag)
					{
						if (tn.Text == NodeText)
						{
							duplicate = true;
						}
					}
				}

                if (!duplicate)
                {
                    duplicate = NodeText == Preferences.RM.GetString("ACRTemplate", Preferences.CI);
                }
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
			return duplicate;

		}
		/// <summary>
		/// Returns the lowest number from 3 upward that no template below 100000 uses. The tags are
		/// sorted, tags of 2 or less are skipped, and each tag equal to the running candidate
		/// raises it by one. The first gap, or the first tag of 100000 or more, ends the walk. For
		/// example, tags 1, 2, 3, 4, 6 and 100001 move the candidate 3→4→5, then 6 ≠ 5 stops the
		/// walk, so the result is 5. The method returns 0 if an exception is caught.
		/// </summary>
		private int GetNextTemplateNumberByNode()
		{
			int i = 0;
			try
			{
				// Assumption Factory is up to 2, User Defined is below 100000 and 
				// Retired templates are numbered from 100000.
				int iFactory = 2;
				int iUserDefinedStart = 100000; 
				int MinTagSoFar = iFactory + 1;
				int currentTag = 0;
                var sortTabPageIndex = new ArrayList(); 
				foreach (TreeNode tn in GraphNode().Nodes)
				{
					// A node without a Tag is added as 0, the starting value of currentTag, so the
					// walk below skips it like a factory number.
					if (tn.Tag != null)
					{
						sortTabPageIndex.Add(tn.Tag);
					}
					else
					{
                        sortTabPageIndex.Add(currentTag);
					}

				}
                // Sorting puts the tags in ascending order so the walk can detect the first gap. A
                // repeated tag is harmless: for 3, 3, the candidate goes 3→4, then the second 3 ≠
                // 4 stops the walk with 4.
                sortTabPageIndex.Sort();
                foreach (int indexTemplate in sortTabPageIndex)
					{
                        currentTag = indexTemplate;
                        // Bypass Predefined and Retired templates
                        if (currentTag > iFactory)
                        {
                            // Loop until it finds a gap sequentially that is not retired.
                            if (currentTag < iUserDefinedStart )
                            {
                                if (currentTag == MinTagSoFar)
                                {
                                    MinTagSoFar++;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                i = MinTagSoFar;
			}
			catch(Exception ex)
			{
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name,
                    MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
			return i;
		}

		#endregion Methods Context Menu


	}
}
