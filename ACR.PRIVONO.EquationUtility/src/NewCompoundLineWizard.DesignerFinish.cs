/*
 * Sets the wizard's controls from the form's resources, nests panels and labels, wires click,
 * text-change and load handlers, then resumes layout without forcing an immediate pass.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace ACR.PRIVONO.EquationUtility
{
    public partial class NewCompoundLineWizard : System.Windows.Forms.Form
    {
        #region Designer instructions

        /// <summary>
        /// Resource keys are built from control names, so renaming a control needs matching keys.
        /// </summary>
        private void InitializeComponentPart5()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NewCompoundLineWizard));
            this.buttonTest.Font = ((System.Drawing.Font)(resources.GetObject("buttonTest.Font")));
            this.helpProvider.SetHelpKeyword(this.buttonTest, resources.GetString("buttonTest.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.buttonTest, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("buttonTest.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.buttonTest, resources.GetString("buttonTest.HelpString"));
            this.buttonTest.Image = ((System.Drawing.Image)(resources.GetObject("buttonTest.Image")));
            this.buttonTest.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonTest.ImageAlign")));
            this.buttonTest.ImageIndex = ((int)(resources.GetObject("buttonTest.ImageIndex")));
            this.buttonTest.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonTest.ImeMode")));
            this.buttonTest.Location = ((System.Drawing.Point)(resources.GetObject("buttonTest.Location")));
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonTest.RightToLeft")));
            this.helpProvider.SetShowHelp(this.buttonTest, ((bool)(resources.GetObject("buttonTest.ShowHelp"))));
            this.buttonTest.Size = ((System.Drawing.Size)(resources.GetObject("buttonTest.Size")));
            this.buttonTest.TabIndex = ((int)(resources.GetObject("buttonTest.TabIndex")));
            this.buttonTest.Text = resources.GetString("buttonTest.Text");
            this.buttonTest.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonTest.TextAlign")));
            this.buttonTest.Visible = ((bool)(resources.GetObject("buttonTest.Visible")));
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // splitterEditorBottomLeft
            // 
            this.splitterEditorBottomLeft.AccessibleDescription = resources.GetString("splitterEditorBottomLeft.AccessibleDescription");
            this.splitterEditorBottomLeft.AccessibleName = resources.GetString("splitterEditorBottomLeft.AccessibleName");
            this.splitterEditorBottomLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitterEditorBottomLeft.Anchor")));
            this.splitterEditorBottomLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitterEditorBottomLeft.BackgroundImage")));
            this.splitterEditorBottomLeft.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitterEditorBottomLeft.Dock")));
            this.splitterEditorBottomLeft.Enabled = ((bool)(resources.GetObject("splitterEditorBottomLeft.Enabled")));
            this.splitterEditorBottomLeft.Font = ((System.Drawing.Font)(resources.GetObject("splitterEditorBottomLeft.Font")));
            this.helpProvider.SetHelpKeyword(this.splitterEditorBottomLeft, resources.GetString("splitterEditorBottomLeft.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.splitterEditorBottomLeft, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("splitterEditorBottomLeft.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.splitterEditorBottomLeft, resources.GetString("splitterEditorBottomLeft.HelpString"));
            this.splitterEditorBottomLeft.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitterEditorBottomLeft.ImeMode")));
            this.splitterEditorBottomLeft.Location = ((System.Drawing.Point)(resources.GetObject("splitterEditorBottomLeft.Location")));
            this.splitterEditorBottomLeft.MinExtra = ((int)(resources.GetObject("splitterEditorBottomLeft.MinExtra")));
            this.splitterEditorBottomLeft.MinSize = ((int)(resources.GetObject("splitterEditorBottomLeft.MinSize")));
            this.splitterEditorBottomLeft.Name = "splitterEditorBottomLeft";
            this.splitterEditorBottomLeft.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitterEditorBottomLeft.RightToLeft")));
            this.helpProvider.SetShowHelp(this.splitterEditorBottomLeft, ((bool)(resources.GetObject("splitterEditorBottomLeft.ShowHelp"))));
            this.splitterEditorBottomLeft.Size = ((System.Drawing.Size)(resources.GetObject("splitterEditorBottomLeft.Size")));
            this.splitterEditorBottomLeft.TabIndex = ((int)(resources.GetObject("splitterEditorBottomLeft.TabIndex")));
            this.splitterEditorBottomLeft.TabStop = false;
            this.splitterEditorBottomLeft.Visible = ((bool)(resources.GetObject("splitterEditorBottomLeft.Visible")));
            // 
            // panelEditorBottomLeft
            // 
            this.panelEditorBottomLeft.AccessibleDescription = resources.GetString("panelEditorBottomLeft.AccessibleDescription");
            this.panelEditorBottomLeft.AccessibleName = resources.GetString("panelEditorBottomLeft.AccessibleName");
            this.panelEditorBottomLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelEditorBottomLeft.Anchor")));
            this.panelEditorBottomLeft.AutoScroll = ((bool)(resources.GetObject("panelEditorBottomLeft.AutoScroll")));
            this.panelEditorBottomLeft.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelEditorBottomLeft.AutoScrollMargin")));
            this.panelEditorBottomLeft.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelEditorBottomLeft.AutoScrollMinSize")));
            this.panelEditorBottomLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelEditorBottomLeft.BackgroundImage")));
            this.panelEditorBottomLeft.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelEditorBottomLeft.Dock")));
            this.panelEditorBottomLeft.Enabled = ((bool)(resources.GetObject("panelEditorBottomLeft.Enabled")));
            this.panelEditorBottomLeft.Font = ((System.Drawing.Font)(resources.GetObject("panelEditorBottomLeft.Font")));
            this.helpProvider.SetHelpKeyword(this.panelEditorBottomLeft, resources.GetString("panelEditorBottomLeft.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.panelEditorBottomLeft, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelEditorBottomLeft.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.panelEditorBottomLeft, resources.GetString("panelEditorBottomLeft.HelpString"));
            this.panelEditorBottomLeft.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelEditorBottomLeft.ImeMode")));
            this.panelEditorBottomLeft.Location = ((System.Drawing.Point)(resources.GetObject("panelEditorBottomLeft.Location")));
            this.panelEditorBottomLeft.Name = "panelEditorBottomLeft";
            this.panelEditorBottomLeft.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelEditorBottomLeft.RightToLeft")));
            this.helpProvider.SetShowHelp(this.panelEditorBottomLeft, ((bool)(resources.GetObject("panelEditorBottomLeft.ShowHelp"))));
            this.panelEditorBottomLeft.Size = ((System.Drawing.Size)(resources.GetObject("panelEditorBottomLeft.Size")));
            this.panelEditorBottomLeft.TabIndex = ((int)(resources.GetObject("panelEditorBottomLeft.TabIndex")));
            this.panelEditorBottomLeft.Text = resources.GetString("panelEditorBottomLeft.Text");
            this.panelEditorBottomLeft.Visible = ((bool)(resources.GetObject("panelEditorBottomLeft.Visible")));
            // 
            // splitterEditorTop
            // 
            this.splitterEditorTop.AccessibleDescription = resources.GetString("splitterEditorTop.AccessibleDescription");
            this.splitterEditorTop.AccessibleName = resources.GetString("splitterEditorTop.AccessibleName");
            this.splitterEditorTop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitterEditorTop.Anchor")));
            this.splitterEditorTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitterEditorTop.BackgroundImage")));
            this.splitterEditorTop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitterEditorTop.Dock")));
            this.splitterEditorTop.Enabled = ((bool)(resources.GetObject("splitterEditorTop.Enabled")));
            this.splitterEditorTop.Font = ((System.Drawing.Font)(resources.GetObject("splitterEditorTop.Font")));
            this.helpProvider.SetHelpKeyword(this.splitterEditorTop, resources.GetString("splitterEditorTop.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.splitterEditorTop, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("splitterEditorTop.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.splitterEditorTop, resources.GetString("splitterEditorTop.HelpString"));
            this.splitterEditorTop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitterEditorTop.ImeMode")));
            this.splitterEditorTop.Location = ((System.Drawing.Point)(resources.GetObject("splitterEditorTop.Location")));
            this.splitterEditorTop.MinExtra = ((int)(resources.GetObject("splitterEditorTop.MinExtra")));
            this.splitterEditorTop.MinSize = ((int)(resources.GetObject("splitterEditorTop.MinSize")));
            this.splitterEditorTop.Name = "splitterEditorTop";
            this.splitterEditorTop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitterEditorTop.RightToLeft")));
            this.helpProvider.SetShowHelp(this.splitterEditorTop, ((bool)(resources.GetObject("splitterEditorTop.ShowHelp"))));
            this.splitterEditorTop.Size = ((System.Drawing.Size)(resources.GetObject("splitterEditorTop.Size")));
            this.splitterEditorTop.TabIndex = ((int)(resources.GetObject("splitterEditorTop.TabIndex")));
            this.splitterEditorTop.TabStop = false;
            this.splitterEditorTop.Visible = ((bool)(resources.GetObject("splitterEditorTop.Visible")));
            // 
            // panelEditorBaseTop
            // 
            this.panelEditorBaseTop.AccessibleDescription = resources.GetString("panelEditorBaseTop.AccessibleDescription");
            this.panelEditorBaseTop.AccessibleName = resources.GetString("panelEditorBaseTop.AccessibleName");
            this.panelEditorBaseTop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelEditorBaseTop.Anchor")));
            this.panelEditorBaseTop.AutoScroll = ((bool)(resources.GetObject("panelEditorBaseTop.AutoScroll")));
            this.panelEditorBaseTop.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelEditorBaseTop.AutoScrollMargin")));
            this.panelEditorBaseTop.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelEditorBaseTop.AutoScrollMinSize")));
            this.panelEditorBaseTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelEditorBaseTop.BackgroundImage")));
            this.panelEditorBaseTop.Controls.Add(this.textBoxDescription);
            this.panelEditorBaseTop.Controls.Add(this.labelEditEqu);
            this.panelEditorBaseTop.Controls.Add(this.labelDesc);
            this.panelEditorBaseTop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelEditorBaseTop.Dock")));
            this.panelEditorBaseTop.Enabled = ((bool)(resources.GetObject("panelEditorBaseTop.Enabled")));
            this.panelEditorBaseTop.Font = ((System.Drawing.Font)(resources.GetObject("panelEditorBaseTop.Font")));
            this.helpProvider.SetHelpKeyword(this.panelEditorBaseTop, resources.GetString("panelEditorBaseTop.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.panelEditorBaseTop, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelEditorBaseTop.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.panelEditorBaseTop, resources.GetString("panelEditorBaseTop.HelpString"));
            this.panelEditorBaseTop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelEditorBaseTop.ImeMode")));
            this.panelEditorBaseTop.Location = ((System.Drawing.Point)(resources.GetObject("panelEditorBaseTop.Location")));
            this.panelEditorBaseTop.Name = "panelEditorBaseTop";
            this.panelEditorBaseTop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelEditorBaseTop.RightToLeft")));
            this.helpProvider.SetShowHelp(this.panelEditorBaseTop, ((bool)(resources.GetObject("panelEditorBaseTop.ShowHelp"))));
            this.panelEditorBaseTop.Size = ((System.Drawing.Size)(resources.GetObject("panelEditorBaseTop.Size")));
            this.panelEditorBaseTop.TabIndex = ((int)(resources.GetObject("panelEditorBaseTop.TabIndex")));
            this.panelEditorBaseTop.Text = resources.GetString("panelEditorBaseTop.Text");
            this.panelEditorBaseTop.Visible = ((bool)(resources.GetObject("panelEditorBaseTop.Visible")));
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.AccessibleDescription = resources.GetString("textBoxDescription.AccessibleDescription");
            this.textBoxDescription.AccessibleName = resources.GetString("textBoxDescription.AccessibleName");
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxDescription.Anchor")));
            this.textBoxDescription.AutoSize = ((bool)(resources.GetObject("textBoxDescription.AutoSize")));
            this.textBoxDescription.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxDescription.BackgroundImage")));
            this.textBoxDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxDescription.Dock")));
            this.textBoxDescription.Enabled = ((bool)(resources.GetObject("textBoxDescription.Enabled")));
            this.textBoxDescription.Font = ((System.Drawing.Font)(resources.GetObject("textBoxDescription.Font")));
            this.helpProvider.SetHelpKeyword(this.textBoxDescription, resources.GetString("textBoxDescription.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.textBoxDescription, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("textBoxDescription.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.textBoxDescription, resources.GetString("textBoxDescription.HelpString"));
            this.textBoxDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxDescription.ImeMode")));
            this.textBoxDescription.Location = ((System.Drawing.Point)(resources.GetObject("textBoxDescription.Location")));
            this.textBoxDescription.MaxLength = ((int)(resources.GetObject("textBoxDescription.MaxLength")));
            this.textBoxDescription.Multiline = ((bool)(resources.GetObject("textBoxDescription.Multiline")));
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.PasswordChar = ((char)(resources.GetObject("textBoxDescription.PasswordChar")));
            this.textBoxDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxDescription.RightToLeft")));
            this.textBoxDescription.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxDescription.ScrollBars")));
            this.helpProvider.SetShowHelp(this.textBoxDescription, ((bool)(resources.GetObject("textBoxDescription.ShowHelp"))));
            this.textBoxDescription.Size = ((System.Drawing.Size)(resources.GetObject("textBoxDescription.Size")));
            this.textBoxDescription.TabIndex = ((int)(resources.GetObject("textBoxDescription.TabIndex")));
            this.textBoxDescription.Text = resources.GetString("textBoxDescription.Text");
            this.textBoxDescription.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxDescription.TextAlign")));
            this.textBoxDescription.Visible = ((bool)(resources.GetObject("textBoxDescription.Visible")));
            this.textBoxDescription.WordWrap = ((bool)(resources.GetObject("textBoxDescription.WordWrap")));
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            // 
            // labelEditEqu
            // 
            this.labelEditEqu.AccessibleDescription = resources.GetString("labelEditEqu.AccessibleDescription");
            this.labelEditEqu.AccessibleName = resources.GetString("labelEditEqu.AccessibleName");
            this.labelEditEqu.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelEditEqu.Anchor")));
            this.labelEditEqu.AutoSize = ((bool)(resources.GetObject("labelEditEqu.AutoSize")));
            this.labelEditEqu.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelEditEqu.Dock")));
            this.labelEditEqu.Enabled = ((bool)(resources.GetObject("labelEditEqu.Enabled")));
            this.labelEditEqu.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelEditEqu.Font = ((System.Drawing.Font)(resources.GetObject("labelEditEqu.Font")));
            this.helpProvider.SetHelpKeyword(this.labelEditEqu, resources.GetString("labelEditEqu.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelEditEqu, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelEditEqu.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelEditEqu, resources.GetString("labelEditEqu.HelpString"));
            this.labelEditEqu.Image = ((System.Drawing.Image)(resources.GetObject("labelEditEqu.Image")));
            this.labelEditEqu.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelEditEqu.ImageAlign")));
            this.labelEditEqu.ImageIndex = ((int)(resources.GetObject("labelEditEqu.ImageIndex")));
            this.labelEditEqu.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelEditEqu.ImeMode")));
            this.labelEditEqu.Location = ((System.Drawing.Point)(resources.GetObject("labelEditEqu.Location")));
            this.labelEditEqu.Name = "labelEditEqu";
            this.labelEditEqu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelEditEqu.RightToLeft")));
            this.helpProvider.SetShowHelp(this.labelEditEqu, ((bool)(resources.GetObject("labelEditEqu.ShowHelp"))));
            this.labelEditEqu.Size = ((System.Drawing.Size)(resources.GetObject("labelEditEqu.Size")));
            this.labelEditEqu.TabIndex = ((int)(resources.GetObject("labelEditEqu.TabIndex")));
            this.labelEditEqu.Text = resources.GetString("labelEditEqu.Text");
            this.labelEditEqu.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelEditEqu.TextAlign")));
            this.labelEditEqu.Visible = ((bool)(resources.GetObject("labelEditEqu.Visible")));
            // 
            // labelDesc
            // 
            this.labelDesc.AccessibleDescription = resources.GetString("labelDesc.AccessibleDescription");
            this.labelDesc.AccessibleName = resources.GetString("labelDesc.AccessibleName");
            this.labelDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDesc.Anchor")));
            this.labelDesc.AutoSize = ((bool)(resources.GetObject("labelDesc.AutoSize")));
            this.labelDesc.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelDesc.Dock")));
            this.labelDesc.Enabled = ((bool)(resources.GetObject("labelDesc.Enabled")));
            this.labelDesc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelDesc.Font = ((System.Drawing.Font)(resources.GetObject("labelDesc.Font")));
            this.helpProvider.SetHelpKeyword(this.labelDesc, resources.GetString("labelDesc.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelDesc, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelDesc.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelDesc, resources.GetString("labelDesc.HelpString"));
            this.labelDesc.Image = ((System.Drawing.Image)(resources.GetObject("labelDesc.Image")));
            this.labelDesc.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDesc.ImageAlign")));
            this.labelDesc.ImageIndex = ((int)(resources.GetObject("labelDesc.ImageIndex")));
            this.labelDesc.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDesc.ImeMode")));
            this.labelDesc.Location = ((System.Drawing.Point)(resources.GetObject("labelDesc.Location")));
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDesc.RightToLeft")));
            this.helpProvider.SetShowHelp(this.labelDesc, ((bool)(resources.GetObject("labelDesc.ShowHelp"))));
            this.labelDesc.Size = ((System.Drawing.Size)(resources.GetObject("labelDesc.Size")));
            this.labelDesc.TabIndex = ((int)(resources.GetObject("labelDesc.TabIndex")));
            this.labelDesc.Text = resources.GetString("labelDesc.Text");
            this.labelDesc.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDesc.TextAlign")));
            this.labelDesc.Visible = ((bool)(resources.GetObject("labelDesc.Visible")));
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = resources.GetString("helpProvider.HelpNamespace");
            // 
            // NewCompoundLineWizard
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.panelUnit);
            this.Controls.Add(this.panelEditor);
            this.Controls.Add(this.panelVerification);
            this.Controls.Add(this.panelFinish);
            this.Controls.Add(this.panelInput);
            this.Controls.Add(this.panelCategory);
            this.Controls.Add(this.panelBaseBottom);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pictureBox1);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "NewCompoundLineWizard";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.NewCompoundLineWizard_Load);
            this.panelBaseBottom.ResumeLayout(false);
            this.panelBaseBottomRight.ResumeLayout(false);
            this.panelBaseBottomLeft.ResumeLayout(false);
            this.panelBaseBottomTop.ResumeLayout(false);
            this.panelCategory.ResumeLayout(false);
            this.panelCategoryTop.ResumeLayout(false);
            this.panelUnit.ResumeLayout(false);
            this.panelUnitTop.ResumeLayout(false);
            this.groupBoxNewUnit.ResumeLayout(false);
            this.groupBoxSystemUnit.ResumeLayout(false);
            this.panelInput.ResumeLayout(false);
            this.panelInputTop.ResumeLayout(false);
            this.panelFinish.ResumeLayout(false);
            this.panelFinishTop.ResumeLayout(false);
            this.panelVerification.ResumeLayout(false);
            this.panelVerificationTop.ResumeLayout(false);
            this.panelEditor.ResumeLayout(false);
            this.panelEditorCentre.ResumeLayout(false);
            this.panelEditCenterLeft.ResumeLayout(false);
            this.panelEditCenterRight.ResumeLayout(false);
            this.panelEditorCentreTop.ResumeLayout(false);
            this.panelEditorBottom.ResumeLayout(false);
            this.panelEditorBottomRight.ResumeLayout(false);
            this.panelEditorBaseTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        
        #endregion
    }
}
