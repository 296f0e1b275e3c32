/*
 * Loads each control's layout, help and display settings from the form's resources, nests panels,
 * splitters and two syntax editors, and attaches resize, splitter and link handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using QWhale.Common;
using QWhale.Editor;
using QWhale.Syntax;
using QWhale.Syntax.Parsers;
using ACR.PRIVONO.TRPublic;
using ADOX;


namespace ACR.PRIVONO.EquationUtility
{
	public partial class NewCompoundLineWizard : System.Windows.Forms.Form
	{
		private void InitializeComponentPart4()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NewCompoundLineWizard));
			// 
			// labelDescOut
			// 
			this.labelDescOut.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDescOut.Anchor")));
			this.labelDescOut.AutoSize = ((bool)(resources.GetObject("labelDescOut.AutoSize")));
			this.labelDescOut.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelDescOut.Dock")));
			this.labelDescOut.Enabled = ((bool)(resources.GetObject("labelDescOut.Enabled")));
			this.labelDescOut.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelDescOut.Font = ((System.Drawing.Font)(resources.GetObject("labelDescOut.Font")));
			this.helpProvider.SetHelpKeyword(this.labelDescOut, resources.GetString("labelDescOut.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelDescOut, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelDescOut.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.labelDescOut, resources.GetString("labelDescOut.HelpString"));
			this.labelDescOut.Image = ((System.Drawing.Image)(resources.GetObject("labelDescOut.Image")));
			this.labelDescOut.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDescOut.ImageAlign")));
			this.labelDescOut.ImageIndex = ((int)(resources.GetObject("labelDescOut.ImageIndex")));
			this.labelDescOut.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDescOut.ImeMode")));
			this.labelDescOut.Location = ((System.Drawing.Point)(resources.GetObject("labelDescOut.Location")));
			this.labelDescOut.Name = "labelDescOut";
			this.labelDescOut.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDescOut.RightToLeft")));
			this.helpProvider.SetShowHelp(this.labelDescOut, ((bool)(resources.GetObject("labelDescOut.ShowHelp"))));
			this.labelDescOut.Size = ((System.Drawing.Size)(resources.GetObject("labelDescOut.Size")));
			this.labelDescOut.TabIndex = ((int)(resources.GetObject("labelDescOut.TabIndex")));
			this.labelDescOut.Text = resources.GetString("labelDescOut.Text");
			this.labelDescOut.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDescOut.TextAlign")));
			this.labelDescOut.Visible = ((bool)(resources.GetObject("labelDescOut.Visible")));
			// 
			// panelVerificationTop
			// 
			this.panelVerificationTop.AccessibleDescription = resources.GetString("panelVerificationTop.AccessibleDescription");
			this.panelVerificationTop.AccessibleName = resources.GetString("panelVerificationTop.AccessibleName");
			this.panelVerificationTop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelVerificationTop.Anchor")));
			this.panelVerificationTop.AutoScroll = ((bool)(resources.GetObject("panelVerificationTop.AutoScroll")));
			this.panelVerificationTop.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelVerificationTop.AutoScrollMargin")));
			this.panelVerificationTop.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelVerificationTop.AutoScrollMinSize")));
			this.panelVerificationTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelVerificationTop.BackgroundImage")));
			this.panelVerificationTop.Controls.Add(this.labelVerification);
			this.panelVerificationTop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelVerificationTop.Dock")));
			this.panelVerificationTop.Enabled = ((bool)(resources.GetObject("panelVerificationTop.Enabled")));
			this.panelVerificationTop.Font = ((System.Drawing.Font)(resources.GetObject("panelVerificationTop.Font")));
			this.helpProvider.SetHelpKeyword(this.panelVerificationTop, resources.GetString("panelVerificationTop.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.panelVerificationTop, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelVerificationTop.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.panelVerificationTop, resources.GetString("panelVerificationTop.HelpString"));
			this.panelVerificationTop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelVerificationTop.ImeMode")));
			this.panelVerificationTop.Location = ((System.Drawing.Point)(resources.GetObject("panelVerificationTop.Location")));
			this.panelVerificationTop.Name = "panelVerificationTop";
			this.panelVerificationTop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelVerificationTop.RightToLeft")));
			this.helpProvider.SetShowHelp(this.panelVerificationTop, ((bool)(resources.GetObject("panelVerificationTop.ShowHelp"))));
			this.panelVerificationTop.Size = ((System.Drawing.Size)(resources.GetObject("panelVerificationTop.Size")));
			this.panelVerificationTop.TabIndex = ((int)(resources.GetObject("panelVerificationTop.TabIndex")));
			this.panelVerificationTop.Text = resources.GetString("panelVerificationTop.Text");
			this.panelVerificationTop.Visible = ((bool)(resources.GetObject("panelVerificationTop.Visible")));
			// 
			// labelVerification
			// 
			this.labelVerification.AccessibleDescription = resources.GetString("labelVerification.AccessibleDescription");
			this.labelVerification.AccessibleName = resources.GetString("labelVerification.AccessibleName");
			this.labelVerification.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelVerification.Anchor")));
			this.labelVerification.AutoSize = ((bool)(resources.GetObject("labelVerification.AutoSize")));
			this.labelVerification.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelVerification.Dock")));
			this.labelVerification.Enabled = ((bool)(resources.GetObject("labelVerification.Enabled")));
			this.labelVerification.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelVerification.Font = ((System.Drawing.Font)(resources.GetObject("labelVerification.Font")));
			this.helpProvider.SetHelpKeyword(this.labelVerification, resources.GetString("labelVerification.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelVerification, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelVerification.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.labelVerification, resources.GetString("labelVerification.HelpString"));
			this.labelVerification.Image = ((System.Drawing.Image)(resources.GetObject("labelVerification.Image")));
			this.labelVerification.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelVerification.ImageAlign")));
			this.labelVerification.ImageIndex = ((int)(resources.GetObject("labelVerification.ImageIndex")));
			this.labelVerification.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelVerification.ImeMode")));
			this.labelVerification.Location = ((System.Drawing.Point)(resources.GetObject("labelVerification.Location")));
			this.labelVerification.Name = "labelVerification";
			this.labelVerification.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelVerification.RightToLeft")));
			this.helpProvider.SetShowHelp(this.labelVerification, ((bool)(resources.GetObject("labelVerification.ShowHelp"))));
			this.labelVerification.Size = ((System.Drawing.Size)(resources.GetObject("labelVerification.Size")));
			this.labelVerification.TabIndex = ((int)(resources.GetObject("labelVerification.TabIndex")));
			this.labelVerification.Text = resources.GetString("labelVerification.Text");
			this.labelVerification.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelVerification.TextAlign")));
			this.labelVerification.Visible = ((bool)(resources.GetObject("labelVerification.Visible")));
			// 
			// labelVerificationContent
			// 
			this.labelVerificationContent.AccessibleDescription = resources.GetString("labelVerificationContent.AccessibleDescription");
			this.labelVerificationContent.AccessibleName = resources.GetString("labelVerificationContent.AccessibleName");
			this.labelVerificationContent.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelVerificationContent.Anchor")));
			this.labelVerificationContent.AutoSize = ((bool)(resources.GetObject("labelVerificationContent.AutoSize")));
			this.labelVerificationContent.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelVerificationContent.Dock")));
			this.labelVerificationContent.Enabled = ((bool)(resources.GetObject("labelVerificationContent.Enabled")));
			this.labelVerificationContent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelVerificationContent.Font = ((System.Drawing.Font)(resources.GetObject("labelVerificationContent.Font")));
			this.helpProvider.SetHelpKeyword(this.labelVerificationContent, resources.GetString("labelVerificationContent.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelVerificationContent, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelVerificationContent.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.labelVerificationContent, resources.GetString("labelVerificationContent.HelpString"));
			this.labelVerificationContent.Image = ((System.Drawing.Image)(resources.GetObject("labelVerificationContent.Image")));
			this.labelVerificationContent.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelVerificationContent.ImageAlign")));
			this.labelVerificationContent.ImageIndex = ((int)(resources.GetObject("labelVerificationContent.ImageIndex")));
			this.labelVerificationContent.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelVerificationContent.ImeMode")));
			this.labelVerificationContent.Location = ((System.Drawing.Point)(resources.GetObject("labelVerificationContent.Location")));
			this.labelVerificationContent.Name = "labelVerificationContent";
			this.labelVerificationContent.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelVerificationContent.RightToLeft")));
			this.helpProvider.SetShowHelp(this.labelVerificationContent, ((bool)(resources.GetObject("labelVerificationContent.ShowHelp"))));
			this.labelVerificationContent.Size = ((System.Drawing.Size)(resources.GetObject("labelVerificationContent.Size")));
			this.labelVerificationContent.TabIndex = ((int)(resources.GetObject("labelVerificationContent.TabIndex")));
			this.labelVerificationContent.Text = resources.GetString("labelVerificationContent.Text");
			this.labelVerificationContent.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelVerificationContent.TextAlign")));
			this.labelVerificationContent.Visible = ((bool)(resources.GetObject("labelVerificationContent.Visible")));
			// 
			// panelEditor
			// 
			this.panelEditor.AccessibleDescription = resources.GetString("panelEditor.AccessibleDescription");
			this.panelEditor.AccessibleName = resources.GetString("panelEditor.AccessibleName");
			this.panelEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelEditor.Anchor")));
			this.panelEditor.AutoScroll = ((bool)(resources.GetObject("panelEditor.AutoScroll")));
			this.panelEditor.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelEditor.AutoScrollMargin")));
			this.panelEditor.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelEditor.AutoScrollMinSize")));
			this.panelEditor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelEditor.BackgroundImage")));
			this.panelEditor.Controls.Add(this.panelEditorCentre);
			this.panelEditor.Controls.Add(this.panelEditorBottom);
			this.panelEditor.Controls.Add(this.splitterEditorTop);
			this.panelEditor.Controls.Add(this.panelEditorBaseTop);
			this.panelEditor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelEditor.Dock")));
			this.panelEditor.Enabled = ((bool)(resources.GetObject("panelEditor.Enabled")));
			this.panelEditor.Font = ((System.Drawing.Font)(resources.GetObject("panelEditor.Font")));
			this.helpProvider.SetHelpKeyword(this.panelEditor, resources.GetString("panelEditor.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.panelEditor, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelEditor.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.panelEditor, resources.GetString("panelEditor.HelpString"));
			this.panelEditor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelEditor.ImeMode")));
			this.panelEditor.Location = ((System.Drawing.Point)(resources.GetObject("panelEditor.Location")));
			this.panelEditor.Name = "panelEditor";
			this.panelEditor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelEditor.RightToLeft")));
			this.helpProvider.SetShowHelp(this.panelEditor, ((bool)(resources.GetObject("panelEditor.ShowHelp"))));
			this.panelEditor.Size = ((System.Drawing.Size)(resources.GetObject("panelEditor.Size")));
			this.panelEditor.TabIndex = ((int)(resources.GetObject("panelEditor.TabIndex")));
			this.panelEditor.Text = resources.GetString("panelEditor.Text");
			this.panelEditor.Visible = ((bool)(resources.GetObject("panelEditor.Visible")));
			this.panelEditor.Resize += new System.EventHandler(this.panelEditor_Resize);
			// 
			// panelEditorCentre
			// 
			this.panelEditorCentre.AccessibleDescription = resources.GetString("panelEditorCentre.AccessibleDescription");
			this.panelEditorCentre.AccessibleName = resources.GetString("panelEditorCentre.AccessibleName");
			this.panelEditorCentre.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelEditorCentre.Anchor")));
			this.panelEditorCentre.AutoScroll = ((bool)(resources.GetObject("panelEditorCentre.AutoScroll")));
			this.panelEditorCentre.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelEditorCentre.AutoScrollMargin")));
			this.panelEditorCentre.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelEditorCentre.AutoScrollMinSize")));
			this.panelEditorCentre.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelEditorCentre.BackgroundImage")));
			this.panelEditorCentre.Controls.Add(this.panelEditCenterLeft);
			this.panelEditorCentre.Controls.Add(this.splitterEditorCentreRight);
			this.panelEditorCentre.Controls.Add(this.panelEditCenterRight);
			this.panelEditorCentre.Controls.Add(this.splitterEditorCentreTop);
			this.panelEditorCentre.Controls.Add(this.panelEditorCentreTop);
			this.panelEditorCentre.Controls.Add(this.splitterEditCenterRight);
			this.panelEditorCentre.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelEditorCentre.Dock")));
			this.panelEditorCentre.Enabled = ((bool)(resources.GetObject("panelEditorCentre.Enabled")));
			this.panelEditorCentre.Font = ((System.Drawing.Font)(resources.GetObject("panelEditorCentre.Font")));
			this.helpProvider.SetHelpKeyword(this.panelEditorCentre, resources.GetString("panelEditorCentre.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.panelEditorCentre, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelEditorCentre.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.panelEditorCentre, resources.GetString("panelEditorCentre.HelpString"));
			this.panelEditorCentre.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelEditorCentre.ImeMode")));
			this.panelEditorCentre.Location = ((System.Drawing.Point)(resources.GetObject("panelEditorCentre.Location")));
			this.panelEditorCentre.Name = "panelEditorCentre";
			this.panelEditorCentre.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelEditorCentre.RightToLeft")));
			this.helpProvider.SetShowHelp(this.panelEditorCentre, ((bool)(resources.GetObject("panelEditorCentre.ShowHelp"))));
			this.panelEditorCentre.Size = ((System.Drawing.Size)(resources.GetObject("panelEditorCentre.Size")));
			this.panelEditorCentre.TabIndex = ((int)(resources.GetObject("panelEditorCentre.TabIndex")));
			this.panelEditorCentre.Text = resources.GetString("panelEditorCentre.Text");
			this.panelEditorCentre.Visible = ((bool)(resources.GetObject("panelEditorCentre.Visible")));
			// 
			// panelEditCenterLeft
			// 
			this.panelEditCenterLeft.AccessibleDescription = resources.GetString("panelEditCenterLeft.AccessibleDescription");
			this.panelEditCenterLeft.AccessibleName = resources.GetString("panelEditCenterLeft.AccessibleName");
			this.panelEditCenterLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelEditCenterLeft.Anchor")));
			this.panelEditCenterLeft.AutoScroll = ((bool)(resources.GetObject("panelEditCenterLeft.AutoScroll")));
			this.panelEditCenterLeft.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelEditCenterLeft.AutoScrollMargin")));
			this.panelEditCenterLeft.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelEditCenterLeft.AutoScrollMinSize")));
			this.panelEditCenterLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelEditCenterLeft.BackgroundImage")));
			this.panelEditCenterLeft.Controls.Add(this.syntaxEditor);
			this.panelEditCenterLeft.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelEditCenterLeft.Dock")));
			this.panelEditCenterLeft.Enabled = ((bool)(resources.GetObject("panelEditCenterLeft.Enabled")));
			this.panelEditCenterLeft.Font = ((System.Drawing.Font)(resources.GetObject("panelEditCenterLeft.Font")));
			this.helpProvider.SetHelpKeyword(this.panelEditCenterLeft, resources.GetString("panelEditCenterLeft.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.panelEditCenterLeft, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelEditCenterLeft.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.panelEditCenterLeft, resources.GetString("panelEditCenterLeft.HelpString"));
			this.panelEditCenterLeft.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelEditCenterLeft.ImeMode")));
			this.panelEditCenterLeft.Location = ((System.Drawing.Point)(resources.GetObject("panelEditCenterLeft.Location")));
			this.panelEditCenterLeft.Name = "panelEditCenterLeft";
			this.panelEditCenterLeft.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelEditCenterLeft.RightToLeft")));
			this.helpProvider.SetShowHelp(this.panelEditCenterLeft, ((bool)(resources.GetObject("panelEditCenterLeft.ShowHelp"))));
			this.panelEditCenterLeft.Size = ((System.Drawing.Size)(resources.GetObject("panelEditCenterLeft.Size")));
			this.panelEditCenterLeft.TabIndex = ((int)(resources.GetObject("panelEditCenterLeft.TabIndex")));
			this.panelEditCenterLeft.Text = resources.GetString("panelEditCenterLeft.Text");
			this.panelEditCenterLeft.Visible = ((bool)(resources.GetObject("panelEditCenterLeft.Visible")));
			// 
			// syntaxEditor
			// 
			this.syntaxEditor.AccessibleDescription = resources.GetString("syntaxEditor.AccessibleDescription");
			this.syntaxEditor.AccessibleName = resources.GetString("syntaxEditor.AccessibleName");
			this.syntaxEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("syntaxEditor.Anchor")));
			this.syntaxEditor.BackColor = System.Drawing.SystemColors.Window;
			this.syntaxEditor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("syntaxEditor.BackgroundImage")));
			this.syntaxEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.syntaxEditor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("syntaxEditor.Dock")));
			this.syntaxEditor.Enabled = ((bool)(resources.GetObject("syntaxEditor.Enabled")));
			this.syntaxEditor.Font = ((System.Drawing.Font)(resources.GetObject("syntaxEditor.Font")));
			this.helpProvider.SetHelpKeyword(this.syntaxEditor, resources.GetString("syntaxEditor.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.syntaxEditor, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("syntaxEditor.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.syntaxEditor, resources.GetString("syntaxEditor.HelpString"));
			this.syntaxEditor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("syntaxEditor.ImeMode")));
			this.syntaxEditor.Location = ((System.Drawing.Point)(resources.GetObject("syntaxEditor.Location")));
			this.syntaxEditor.Name = "syntaxEditor";
			this.syntaxEditor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("syntaxEditor.RightToLeft")));
			this.helpProvider.SetShowHelp(this.syntaxEditor, ((bool)(resources.GetObject("syntaxEditor.ShowHelp"))));
			this.syntaxEditor.Size = ((System.Drawing.Size)(resources.GetObject("syntaxEditor.Size")));
			this.syntaxEditor.TabIndex = ((int)(resources.GetObject("syntaxEditor.TabIndex")));
			this.syntaxEditor.Text = resources.GetString("syntaxEditor.Text");
			this.syntaxEditor.UseDefaultMenu = false;
			this.syntaxEditor.Visible = ((bool)(resources.GetObject("syntaxEditor.Visible")));
			// 
			// splitterEditorCentreRight
			// 
			this.splitterEditorCentreRight.AccessibleDescription = resources.GetString("splitterEditorCentreRight.AccessibleDescription");
			this.splitterEditorCentreRight.AccessibleName = resources.GetString("splitterEditorCentreRight.AccessibleName");
			this.splitterEditorCentreRight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitterEditorCentreRight.Anchor")));
			this.splitterEditorCentreRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitterEditorCentreRight.BackgroundImage")));
			this.splitterEditorCentreRight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitterEditorCentreRight.Dock")));
			this.splitterEditorCentreRight.Enabled = ((bool)(resources.GetObject("splitterEditorCentreRight.Enabled")));
			this.splitterEditorCentreRight.Font = ((System.Drawing.Font)(resources.GetObject("splitterEditorCentreRight.Font")));
			this.helpProvider.SetHelpKeyword(this.splitterEditorCentreRight, resources.GetString("splitterEditorCentreRight.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.splitterEditorCentreRight, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("splitterEditorCentreRight.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.splitterEditorCentreRight, resources.GetString("splitterEditorCentreRight.HelpString"));
			this.splitterEditorCentreRight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitterEditorCentreRight.ImeMode")));
			this.splitterEditorCentreRight.Location = ((System.Drawing.Point)(resources.GetObject("splitterEditorCentreRight.Location")));
			this.splitterEditorCentreRight.MinExtra = ((int)(resources.GetObject("splitterEditorCentreRight.MinExtra")));
			this.splitterEditorCentreRight.MinSize = ((int)(resources.GetObject("splitterEditorCentreRight.MinSize")));
			this.splitterEditorCentreRight.Name = "splitterEditorCentreRight";
			this.splitterEditorCentreRight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitterEditorCentreRight.RightToLeft")));
			this.helpProvider.SetShowHelp(this.splitterEditorCentreRight, ((bool)(resources.GetObject("splitterEditorCentreRight.ShowHelp"))));
			this.splitterEditorCentreRight.Size = ((System.Drawing.Size)(resources.GetObject("splitterEditorCentreRight.Size")));
			this.splitterEditorCentreRight.TabIndex = ((int)(resources.GetObject("splitterEditorCentreRight.TabIndex")));
			this.splitterEditorCentreRight.TabStop = false;
			this.splitterEditorCentreRight.Visible = ((bool)(resources.GetObject("splitterEditorCentreRight.Visible")));
			this.splitterEditorCentreRight.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitterEditCenterRight_SplitterMoved);
			// 
			// panelEditCenterRight
			// 
			this.panelEditCenterRight.AccessibleDescription = resources.GetString("panelEditCenterRight.AccessibleDescription");
			this.panelEditCenterRight.AccessibleName = resources.GetString("panelEditCenterRight.AccessibleName");
			this.panelEditCenterRight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelEditCenterRight.Anchor")));
			this.panelEditCenterRight.AutoScroll = ((bool)(resources.GetObject("panelEditCenterRight.AutoScroll")));
			this.panelEditCenterRight.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelEditCenterRight.AutoScrollMargin")));
			this.panelEditCenterRight.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelEditCenterRight.AutoScrollMinSize")));
			this.panelEditCenterRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelEditCenterRight.BackgroundImage")));
			this.panelEditCenterRight.Controls.Add(this.syntaxEditor2);
			this.panelEditCenterRight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelEditCenterRight.Dock")));
			this.panelEditCenterRight.Enabled = ((bool)(resources.GetObject("panelEditCenterRight.Enabled")));
			this.panelEditCenterRight.Font = ((System.Drawing.Font)(resources.GetObject("panelEditCenterRight.Font")));
			this.helpProvider.SetHelpKeyword(this.panelEditCenterRight, resources.GetString("panelEditCenterRight.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.panelEditCenterRight, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelEditCenterRight.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.panelEditCenterRight, resources.GetString("panelEditCenterRight.HelpString"));
			this.panelEditCenterRight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelEditCenterRight.ImeMode")));
			this.panelEditCenterRight.Location = ((System.Drawing.Point)(resources.GetObject("panelEditCenterRight.Location")));
			this.panelEditCenterRight.Name = "panelEditCenterRight";
			this.panelEditCenterRight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelEditCenterRight.RightToLeft")));
			this.helpProvider.SetShowHelp(this.panelEditCenterRight, ((bool)(resources.GetObject("panelEditCenterRight.ShowHelp"))));
			this.panelEditCenterRight.Size = ((System.Drawing.Size)(resources.GetObject("panelEditCenterRight.Size")));
			this.panelEditCenterRight.TabIndex = ((int)(resources.GetObject("panelEditCenterRight.TabIndex")));
			this.panelEditCenterRight.Text = resources.GetString("panelEditCenterRight.Text");
			this.panelEditCenterRight.Visible = ((bool)(resources.GetObject("panelEditCenterRight.Visible")));
			// 
			// syntaxEditor2
			// 
			this.syntaxEditor2.AccessibleDescription = resources.GetString("syntaxEditor2.AccessibleDescription");
			this.syntaxEditor2.AccessibleName = resources.GetString("syntaxEditor2.AccessibleName");
			this.syntaxEditor2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("syntaxEditor2.Anchor")));
			this.syntaxEditor2.BackColor = System.Drawing.SystemColors.Window;
			this.syntaxEditor2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("syntaxEditor2.BackgroundImage")));
			this.syntaxEditor2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.syntaxEditor2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("syntaxEditor2.Dock")));
			this.syntaxEditor2.Enabled = ((bool)(resources.GetObject("syntaxEditor2.Enabled")));
			this.syntaxEditor2.Font = ((System.Drawing.Font)(resources.GetObject("syntaxEditor2.Font")));
			this.helpProvider.SetHelpKeyword(this.syntaxEditor2, resources.GetString("syntaxEditor2.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.syntaxEditor2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("syntaxEditor2.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.syntaxEditor2, resources.GetString("syntaxEditor2.HelpString"));
			this.syntaxEditor2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("syntaxEditor2.ImeMode")));
			this.syntaxEditor2.Location = ((System.Drawing.Point)(resources.GetObject("syntaxEditor2.Location")));
			this.syntaxEditor2.Name = "syntaxEditor2";
			this.syntaxEditor2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("syntaxEditor2.RightToLeft")));
			this.helpProvider.SetShowHelp(this.syntaxEditor2, ((bool)(resources.GetObject("syntaxEditor2.ShowHelp"))));
			this.syntaxEditor2.Size = ((System.Drawing.Size)(resources.GetObject("syntaxEditor2.Size")));
			this.syntaxEditor2.TabIndex = ((int)(resources.GetObject("syntaxEditor2.TabIndex")));
			this.syntaxEditor2.Text = resources.GetString("syntaxEditor2.Text");
			this.syntaxEditor2.Visible = ((bool)(resources.GetObject("syntaxEditor2.Visible")));
			// 
			// splitterEditorCentreTop
			// 
			this.splitterEditorCentreTop.AccessibleDescription = resources.GetString("splitterEditorCentreTop.AccessibleDescription");
			this.splitterEditorCentreTop.AccessibleName = resources.GetString("splitterEditorCentreTop.AccessibleName");
			this.splitterEditorCentreTop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitterEditorCentreTop.Anchor")));
			this.splitterEditorCentreTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitterEditorCentreTop.BackgroundImage")));
			this.splitterEditorCentreTop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitterEditorCentreTop.Dock")));
			this.splitterEditorCentreTop.Enabled = ((bool)(resources.GetObject("splitterEditorCentreTop.Enabled")));
			this.splitterEditorCentreTop.Font = ((System.Drawing.Font)(resources.GetObject("splitterEditorCentreTop.Font")));
			this.helpProvider.SetHelpKeyword(this.splitterEditorCentreTop, resources.GetString("splitterEditorCentreTop.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.splitterEditorCentreTop, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("splitterEditorCentreTop.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.splitterEditorCentreTop, resources.GetString("splitterEditorCentreTop.HelpString"));
			this.splitterEditorCentreTop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitterEditorCentreTop.ImeMode")));
			this.splitterEditorCentreTop.Location = ((System.Drawing.Point)(resources.GetObject("splitterEditorCentreTop.Location")));
			this.splitterEditorCentreTop.MinExtra = ((int)(resources.GetObject("splitterEditorCentreTop.MinExtra")));
			this.splitterEditorCentreTop.MinSize = ((int)(resources.GetObject("splitterEditorCentreTop.MinSize")));
			this.splitterEditorCentreTop.Name = "splitterEditorCentreTop";
			this.splitterEditorCentreTop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitterEditorCentreTop.RightToLeft")));
			this.helpProvider.SetShowHelp(this.splitterEditorCentreTop, ((bool)(resources.GetObject("splitterEditorCentreTop.ShowHelp"))));
			this.splitterEditorCentreTop.Size = ((System.Drawing.Size)(resources.GetObject("splitterEditorCentreTop.Size")));
			this.splitterEditorCentreTop.TabIndex = ((int)(resources.GetObject("splitterEditorCentreTop.TabIndex")));
			this.splitterEditorCentreTop.TabStop = false;
			this.splitterEditorCentreTop.Visible = ((bool)(resources.GetObject("splitterEditorCentreTop.Visible")));
			// 
			// panelEditorCentreTop
			// 
			this.panelEditorCentreTop.AccessibleDescription = resources.GetString("panelEditorCentreTop.AccessibleDescription");
			this.panelEditorCentreTop.AccessibleName = resources.GetString("panelEditorCentreTop.AccessibleName");
			this.panelEditorCentreTop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelEditorCentreTop.Anchor")));
			this.panelEditorCentreTop.AutoScroll = ((bool)(resources.GetObject("panelEditorCentreTop.AutoScroll")));
			this.panelEditorCentreTop.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelEditorCentreTop.AutoScrollMargin")));
			this.panelEditorCentreTop.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelEditorCentreTop.AutoScrollMinSize")));
			this.panelEditorCentreTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelEditorCentreTop.BackgroundImage")));
			this.panelEditorCentreTop.Controls.Add(this.labelPara);
			this.panelEditorCentreTop.Controls.Add(this.linkLabel1);
			this.panelEditorCentreTop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelEditorCentreTop.Dock")));
			this.panelEditorCentreTop.Enabled = ((bool)(resources.GetObject("panelEditorCentreTop.Enabled")));
			this.panelEditorCentreTop.Font = ((System.Drawing.Font)(resources.GetObject("panelEditorCentreTop.Font")));
			this.helpProvider.SetHelpKeyword(this.panelEditorCentreTop, resources.GetString("panelEditorCentreTop.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.panelEditorCentreTop, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelEditorCentreTop.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.panelEditorCentreTop, resources.GetString("panelEditorCentreTop.HelpString"));
			this.panelEditorCentreTop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelEditorCentreTop.ImeMode")));
			this.panelEditorCentreTop.Location = ((System.Drawing.Point)(resources.GetObject("panelEditorCentreTop.Location")));
			this.panelEditorCentreTop.Name = "panelEditorCentreTop";
			this.panelEditorCentreTop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelEditorCentreTop.RightToLeft")));
			this.helpProvider.SetShowHelp(this.panelEditorCentreTop, ((bool)(resources.GetObject("panelEditorCentreTop.ShowHelp"))));
			this.panelEditorCentreTop.Size = ((System.Drawing.Size)(resources.GetObject("panelEditorCentreTop.Size")));
			this.panelEditorCentreTop.TabIndex = ((int)(resources.GetObject("panelEditorCentreTop.TabIndex")));
			this.panelEditorCentreTop.Text = resources.GetString("panelEditorCentreTop.Text");
			this.panelEditorCentreTop.Visible = ((bool)(resources.GetObject("panelEditorCentreTop.Visible")));
			// 
			// labelPara
			// 
			this.labelPara.AccessibleDescription = resources.GetString("labelPara.AccessibleDescription");
			this.labelPara.AccessibleName = resources.GetString("labelPara.AccessibleName");
			this.labelPara.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPara.Anchor")));
			this.labelPara.AutoSize = ((bool)(resources.GetObject("labelPara.AutoSize")));
			this.labelPara.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPara.Dock")));
			this.labelPara.Enabled = ((bool)(resources.GetObject("labelPara.Enabled")));
			this.labelPara.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelPara.Font = ((System.Drawing.Font)(resources.GetObject("labelPara.Font")));
			this.helpProvider.SetHelpKeyword(this.labelPara, resources.GetString("labelPara.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelPara, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelPara.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.labelPara, resources.GetString("labelPara.HelpString"));
			this.labelPara.Image = ((System.Drawing.Image)(resources.GetObject("labelPara.Image")));
			this.labelPara.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPara.ImageAlign")));
			this.labelPara.ImageIndex = ((int)(resources.GetObject("labelPara.ImageIndex")));
			this.labelPara.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPara.ImeMode")));
			this.labelPara.Location = ((System.Drawing.Point)(resources.GetObject("labelPara.Location")));
			this.labelPara.Name = "labelPara";
			this.labelPara.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPara.RightToLeft")));
			this.helpProvider.SetShowHelp(this.labelPara, ((bool)(resources.GetObject("labelPara.ShowHelp"))));
			this.labelPara.Size = ((System.Drawing.Size)(resources.GetObject("labelPara.Size")));
			this.labelPara.TabIndex = ((int)(resources.GetObject("labelPara.TabIndex")));
			this.labelPara.Text = resources.GetString("labelPara.Text");
			this.labelPara.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPara.TextAlign")));
			this.labelPara.Visible = ((bool)(resources.GetObject("labelPara.Visible")));
			// 
			// linkLabel1
			// 
			this.linkLabel1.AccessibleDescription = resources.GetString("linkLabel1.AccessibleDescription");
			this.linkLabel1.AccessibleName = resources.GetString("linkLabel1.AccessibleName");
			this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabel1.Anchor")));
			this.linkLabel1.AutoSize = ((bool)(resources.GetObject("linkLabel1.AutoSize")));
			this.linkLabel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.linkLabel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabel1.Dock")));
			this.linkLabel1.Enabled = ((bool)(resources.GetObject("linkLabel1.Enabled")));
			this.linkLabel1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.linkLabel1.Font = ((System.Drawing.Font)(resources.GetObject("linkLabel1.Font")));
			this.helpProvider.SetHelpKeyword(this.linkLabel1, resources.GetString("linkLabel1.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.linkLabel1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("linkLabel1.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.linkLabel1, resources.GetString("linkLabel1.HelpString"));
			this.linkLabel1.Image = ((System.Drawing.Image)(resources.GetObject("linkLabel1.Image")));
			this.linkLabel1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabel1.ImageAlign")));
			this.linkLabel1.ImageIndex = ((int)(resources.GetObject("linkLabel1.ImageIndex")));
			this.linkLabel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabel1.ImeMode")));
			this.linkLabel1.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabel1.LinkArea")));
			this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.linkLabel1.LinkColor = System.Drawing.Color.DimGray;
			this.linkLabel1.Location = ((System.Drawing.Point)(resources.GetObject("linkLabel1.Location")));
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabel1.RightToLeft")));
			this.helpProvider.SetShowHelp(this.linkLabel1, ((bool)(resources.GetObject("linkLabel1.ShowHelp"))));
			this.linkLabel1.Size = ((System.Drawing.Size)(resources.GetObject("linkLabel1.Size")));
			this.linkLabel1.TabIndex = ((int)(resources.GetObject("linkLabel1.TabIndex")));
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = resources.GetString("linkLabel1.Text");
			this.linkLabel1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabel1.TextAlign")));
			this.linkLabel1.Visible = ((bool)(resources.GetObject("linkLabel1.Visible")));
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// splitterEditCenterRight
			// 
			this.splitterEditCenterRight.AccessibleDescription = resources.GetString("splitterEditCenterRight.AccessibleDescription");
			this.splitterEditCenterRight.AccessibleName = resources.GetString("splitterEditCenterRight.AccessibleName");
			this.splitterEditCenterRight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitterEditCenterRight.Anchor")));
			this.splitterEditCenterRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitterEditCenterRight.BackgroundImage")));
			this.splitterEditCenterRight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitterEditCenterRight.Dock")));
			this.splitterEditCenterRight.Enabled = ((bool)(resources.GetObject("splitterEditCenterRight.Enabled")));
			this.splitterEditCenterRight.Font = ((System.Drawing.Font)(resources.GetObject("splitterEditCenterRight.Font")));
			this.helpProvider.SetHelpKeyword(this.splitterEditCenterRight, resources.GetString("splitterEditCenterRight.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.splitterEditCenterRight, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("splitterEditCenterRight.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.splitterEditCenterRight, resources.GetString("splitterEditCenterRight.HelpString"));
			this.splitterEditCenterRight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitterEditCenterRight.ImeMode")));
			this.splitterEditCenterRight.Location = ((System.Drawing.Point)(resources.GetObject("splitterEditCenterRight.Location")));
			this.splitterEditCenterRight.MinExtra = ((int)(resources.GetObject("splitterEditCenterRight.MinExtra")));
			this.splitterEditCenterRight.MinSize = ((int)(resources.GetObject("splitterEditCenterRight.MinSize")));
			this.splitterEditCenterRight.Name = "splitterEditCenterRight";
			this.splitterEditCenterRight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitterEditCenterRight.RightToLeft")));
			this.helpProvider.SetShowHelp(this.splitterEditCenterRight, ((bool)(resources.GetObject("splitterEditCenterRight.ShowHelp"))));
			this.splitterEditCenterRight.Size = ((System.Drawing.Size)(resources.GetObject("splitterEditCenterRight.Size")));
			this.splitterEditCenterRight.TabIndex = ((int)(resources.GetObject("splitterEditCenterRight.TabIndex")));
			this.splitterEditCenterRight.TabStop = false;
			this.splitterEditCenterRight.Visible = ((bool)(resources.GetObject("splitterEditCenterRight.Visible")));
			// 
			// panelEditorBottom
			// 
			this.panelEditorBottom.AccessibleDescription = resources.GetString("panelEditorBottom.AccessibleDescription");
			this.panelEditorBottom.AccessibleName = resources.GetString("panelEditorBottom.AccessibleName");
			this.panelEditorBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelEditorBottom.Anchor")));
			this.panelEditorBottom.AutoScroll = ((bool)(resources.GetObject("panelEditorBottom.AutoScroll")));
			this.panelEditorBottom.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelEditorBottom.AutoScrollMargin")));
			this.panelEditorBottom.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelEditorBottom.AutoScrollMinSize")));
			this.panelEditorBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelEditorBottom.BackgroundImage")));
			this.panelEditorBottom.Controls.Add(this.splitterEditorBottomRight);
			this.panelEditorBottom.Controls.Add(this.panelEditorBottomRight);
			this.panelEditorBottom.Controls.Add(this.splitterEditorBottomLeft);
			this.panelEditorBottom.Controls.Add(this.panelEditorBottomLeft);
			this.panelEditorBottom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelEditorBottom.Dock")));
			this.panelEditorBottom.Enabled = ((bool)(resources.GetObject("panelEditorBottom.Enabled")));
			this.panelEditorBottom.Font = ((System.Drawing.Font)(resources.GetObject("panelEditorBottom.Font")));
			this.helpProvider.SetHelpKeyword(this.panelEditorBottom, resources.GetString("panelEditorBottom.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.panelEditorBottom, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelEditorBottom.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.panelEditorBottom, resources.GetString("panelEditorBottom.HelpString"));
			this.panelEditorBottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelEditorBottom.ImeMode")));
			this.panelEditorBottom.Location = ((System.Drawing.Point)(resources.GetObject("panelEditorBottom.Location")));
			this.panelEditorBottom.Name = "panelEditorBottom";
			this.panelEditorBottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelEditorBottom.RightToLeft")));
			this.helpProvider.SetShowHelp(this.panelEditorBottom, ((bool)(resources.GetObject("panelEditorBottom.ShowHelp"))));
			this.panelEditorBottom.Size = ((System.Drawing.Size)(resources.GetObject("panelEditorBottom.Size")));
			this.panelEditorBottom.TabIndex = ((int)(resources.GetObject("panelEditorBottom.TabIndex")));
			this.panelEditorBottom.Text = resources.GetString("panelEditorBottom.Text");
			this.panelEditorBottom.Visible = ((bool)(resources.GetObject("panelEditorBottom.Visible")));
			// 
			// splitterEditorBottomRight
			// 
			this.splitterEditorBottomRight.AccessibleDescription = resources.GetString("splitterEditorBottomRight.AccessibleDescription");
			this.splitterEditorBottomRight.AccessibleName = resources.GetString("splitterEditorBottomRight.AccessibleName");
			this.splitterEditorBottomRight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitterEditorBottomRight.Anchor")));
			this.splitterEditorBottomRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitterEditorBottomRight.BackgroundImage")));
			this.splitterEditorBottomRight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitterEditorBottomRight.Dock")));
			this.splitterEditorBottomRight.Enabled = ((bool)(resources.GetObject("splitterEditorBottomRight.Enabled")));
			this.splitterEditorBottomRight.Font = ((System.Drawing.Font)(resources.GetObject("splitterEditorBottomRight.Font")));
			this.helpProvider.SetHelpKeyword(this.splitterEditorBottomRight, resources.GetString("splitterEditorBottomRight.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.splitterEditorBottomRight, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("splitterEditorBottomRight.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.splitterEditorBottomRight, resources.GetString("splitterEditorBottomRight.HelpString"));
			this.splitterEditorBottomRight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitterEditorBottomRight.ImeMode")));
			this.splitterEditorBottomRight.Location = ((System.Drawing.Point)(resources.GetObject("splitterEditorBottomRight.Location")));
			this.splitterEditorBottomRight.MinExtra = ((int)(resources.GetObject("splitterEditorBottomRight.MinExtra")));
			this.splitterEditorBottomRight.MinSize = ((int)(resources.GetObject("splitterEditorBottomRight.MinSize")));
			this.splitterEditorBottomRight.Name = "splitterEditorBottomRight";
			this.splitterEditorBottomRight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitterEditorBottomRight.RightToLeft")));
			this.helpProvider.SetShowHelp(this.splitterEditorBottomRight, ((bool)(resources.GetObject("splitterEditorBottomRight.ShowHelp"))));
			this.splitterEditorBottomRight.Size = ((System.Drawing.Size)(resources.GetObject("splitterEditorBottomRight.Size")));
			this.splitterEditorBottomRight.TabIndex = ((int)(resources.GetObject("splitterEditorBottomRight.TabIndex")));
			this.splitterEditorBottomRight.TabStop = false;
			this.splitterEditorBottomRight.Visible = ((bool)(resources.GetObject("splitterEditorBottomRight.Visible")));
			// 
			// panelEditorBottomRight
			// 
			this.panelEditorBottomRight.AccessibleDescription = resources.GetString("panelEditorBottomRight.AccessibleDescription");
			this.panelEditorBottomRight.AccessibleName = resources.GetString("panelEditorBottomRight.AccessibleName");
			this.panelEditorBottomRight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelEditorBottomRight.Anchor")));
			this.panelEditorBottomRight.AutoScroll = ((bool)(resources.GetObject("panelEditorBottomRight.AutoScroll")));
			this.panelEditorBottomRight.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelEditorBottomRight.AutoScrollMargin")));
			this.panelEditorBottomRight.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelEditorBottomRight.AutoScrollMinSize")));
			this.panelEditorBottomRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelEditorBottomRight.BackgroundImage")));
			this.panelEditorBottomRight.Controls.Add(this.buttonTest);
			this.panelEditorBottomRight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelEditorBottomRight.Dock")));
			this.panelEditorBottomRight.Enabled = ((bool)(resources.GetObject("panelEditorBottomRight.Enabled")));
			this.panelEditorBottomRight.Font = ((System.Drawing.Font)(resources.GetObject("panelEditorBottomRight.Font")));
			this.helpProvider.SetHelpKeyword(this.panelEditorBottomRight, resources.GetString("panelEditorBottomRight.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.panelEditorBottomRight, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelEditorBottomRight.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.panelEditorBottomRight, resources.GetString("panelEditorBottomRight.HelpString"));
			this.panelEditorBottomRight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelEditorBottomRight.ImeMode")));
			this.panelEditorBottomRight.Location = ((System.Drawing.Point)(resources.GetObject("panelEditorBottomRight.Location")));
			this.panelEditorBottomRight.Name = "panelEditorBottomRight";
			this.panelEditorBottomRight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelEditorBottomRight.RightToLeft")));
			this.helpProvider.SetShowHelp(this.panelEditorBottomRight, ((bool)(resources.GetObject("panelEditorBottomRight.ShowHelp"))));
			this.panelEditorBottomRight.Size = ((System.Drawing.Size)(resources.GetObject("panelEditorBottomRight.Size")));
			this.panelEditorBottomRight.TabIndex = ((int)(resources.GetObject("panelEditorBottomRight.TabIndex")));
			this.panelEditorBottomRight.Text = resources.GetString("panelEditorBottomRight.Text");
			this.panelEditorBottomRight.Visible = ((bool)(resources.GetObject("panelEditorBottomRight.Visible")));
			// 
			// buttonTest
			// 
			this.buttonTest.AccessibleDescription = resources.GetString("buttonTest.AccessibleDescription");
			this.buttonTest.AccessibleName = resources.GetString("buttonTest.AccessibleName");
			this.buttonTest.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonTest.Anchor")));
			this.buttonTest.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonTest.BackgroundImage")));
			this.buttonTest.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonTest.Dock")));
			this.buttonTest.Enabled = ((bool)(resources.GetObject("buttonTest.Enabled")));
			this.buttonTest.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonTest.FlatStyle")));
		}
	}
}
