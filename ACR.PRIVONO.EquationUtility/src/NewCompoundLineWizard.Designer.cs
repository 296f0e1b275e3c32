using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using QWhale.Editor;
using QWhale.Syntax;
using QWhale.Syntax.Parsers;
using C1.C1Zip;
using System.Windows.Forms.Design;

namespace ACR.PRIVONO.EquationUtility
{
	public partial class NewCompoundLineWizard : System.Windows.Forms.Form
	{
		#region Designer Code
		/// <summary>
		/// Each control's layout, text and help values are read from the form's resources, so
		/// change them there rather than here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NewCompoundLineWizard));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelBaseBottom = new System.Windows.Forms.Panel();
			this.splitterBaseBottomRight = new System.Windows.Forms.Splitter();
			this.panelBaseBottomRight = new System.Windows.Forms.Panel();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdNext = new System.Windows.Forms.Button();
			this.cmdBack = new System.Windows.Forms.Button();
			this.splitterBaseBottomLeft = new System.Windows.Forms.Splitter();
			this.panelBaseBottomLeft = new System.Windows.Forms.Panel();
			this.cmdHelp = new System.Windows.Forms.Button();
			this.splitterBaseBottomTop = new System.Windows.Forms.Splitter();
			this.panelBaseBottomTop = new System.Windows.Forms.Panel();
			this.bevelLine1 = new BevelLine();
			this.panelCategory = new System.Windows.Forms.Panel();
			this.panelCategoryTop = new System.Windows.Forms.Panel();
			this.labelWelcome = new System.Windows.Forms.Label();
			this.radioButtonEdit = new System.Windows.Forms.RadioButton();
			this.radioButtonNew = new System.Windows.Forms.RadioButton();
			this.panelUnit = new System.Windows.Forms.Panel();
			this.panelUnitTop = new System.Windows.Forms.Panel();
			this.labelOutputUnit = new System.Windows.Forms.Label();
			this.groupBoxNewUnit = new System.Windows.Forms.GroupBox();
			this.textUserSubunit = new System.Windows.Forms.TextBox();
			this.textUserUnit = new System.Windows.Forms.TextBox();
			this.textUserSubunitSymbol = new System.Windows.Forms.TextBox();
			this.labelNewUnitSymbol = new System.Windows.Forms.Label();
			this.labelNewSubunit = new System.Windows.Forms.Label();
			this.labelNewUnitCategory = new System.Windows.Forms.Label();
			this.textUserSubunitOffset = new System.Windows.Forms.TextBox();
			this.labelNewUnitOffset = new System.Windows.Forms.Label();
			this.textUserSubunitScale = new System.Windows.Forms.TextBox();
			this.labelNewUnitScale = new System.Windows.Forms.Label();
			this.radioUserUnit = new System.Windows.Forms.RadioButton();
			this.radioSysUnit = new System.Windows.Forms.RadioButton();
			this.groupBoxSystemUnit = new System.Windows.Forms.GroupBox();
			this.comboBoxSysSubunit = new System.Windows.Forms.ComboBox();
			this.comboBoxSysUnit = new System.Windows.Forms.ComboBox();
			this.labelSysSubunit = new System.Windows.Forms.Label();
			this.labelSysUnitCategory = new System.Windows.Forms.Label();
			this.textSysSubunitOffset = new System.Windows.Forms.TextBox();
			this.labelSysUnitOffset = new System.Windows.Forms.Label();
			this.textSysSubunitScale = new System.Windows.Forms.TextBox();
			this.textSysSubunitSymbol = new System.Windows.Forms.TextBox();
			this.labelSysUnitScale = new System.Windows.Forms.Label();
			this.labelSysUnitSymbol = new System.Windows.Forms.Label();
			this.panelInput = new System.Windows.Forms.Panel();
			this.panelInputTop = new System.Windows.Forms.Panel();
			this.labelSelectEqu = new System.Windows.Forms.Label();
			this.listBoxEqulist = new System.Windows.Forms.ListBox();
			this.panelFinish = new System.Windows.Forms.Panel();
			this.panelFinishTop = new System.Windows.Forms.Panel();
			this.labelFinish = new System.Windows.Forms.Label();
			this.panelVerification = new System.Windows.Forms.Panel();
			this.textBoxDescOut = new System.Windows.Forms.TextBox();
			this.labelDescOut = new System.Windows.Forms.Label();
			this.panelVerificationTop = new System.Windows.Forms.Panel();
			this.labelVerification = new System.Windows.Forms.Label();
			this.labelVerificationContent = new System.Windows.Forms.Label();
			this.panelEditor = new System.Windows.Forms.Panel();
			this.panelEditorCentre = new System.Windows.Forms.Panel();
			this.panelEditCenterLeft = new System.Windows.Forms.Panel();
			this.syntaxEditor = new QWhale.Editor.SyntaxEdit(this.components);
			this.splitterEditorCentreRight = new System.Windows.Forms.Splitter();
			this.panelEditCenterRight = new System.Windows.Forms.Panel();
			this.syntaxEditor2 = new QWhale.Editor.SyntaxEdit(this.components);
			this.splitterEditorCentreTop = new System.Windows.Forms.Splitter();
			this.panelEditorCentreTop = new System.Windows.Forms.Panel();
			this.labelPara = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.splitterEditCenterRight = new System.Windows.Forms.Splitter();
			this.panelEditorBottom = new System.Windows.Forms.Panel();
			this.splitterEditorBottomRight = new System.Windows.Forms.Splitter();
			this.panelEditorBottomRight = new System.Windows.Forms.Panel();
			this.buttonTest = new System.Windows.Forms.Button();
			this.splitterEditorBottomLeft = new System.Windows.Forms.Splitter();
			this.panelEditorBottomLeft = new System.Windows.Forms.Panel();
			this.splitterEditorTop = new System.Windows.Forms.Splitter();
			this.panelEditorBaseTop = new System.Windows.Forms.Panel();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelEditEqu = new System.Windows.Forms.Label();
			this.labelDesc = new System.Windows.Forms.Label();
			this.textSource1 = new QWhale.Editor.TextSource(this.components);
			this.textSource2 = new QWhale.Editor.TextSource(this.components);
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.panelBaseBottom.SuspendLayout();
			this.panelBaseBottomRight.SuspendLayout();
			this.panelBaseBottomLeft.SuspendLayout();
			this.panelBaseBottomTop.SuspendLayout();
			this.panelCategory.SuspendLayout();
			this.panelCategoryTop.SuspendLayout();
			this.panelUnit.SuspendLayout();
			this.panelUnitTop.SuspendLayout();
			this.groupBoxNewUnit.SuspendLayout();
			this.groupBoxSystemUnit.SuspendLayout();
			this.panelInput.SuspendLayout();
			this.panelInputTop.SuspendLayout();
			this.panelFinish.SuspendLayout();
			this.panelFinishTop.SuspendLayout();
			this.panelVerification.SuspendLayout();
			this.panelVerificationTop.SuspendLayout();
			this.panelEditor.SuspendLayout();
			this.panelEditorCentre.SuspendLayout();
			this.panelEditCenterLeft.SuspendLayout();
			this.panelEditCenterRight.SuspendLayout();
			this.panelEditorCentreTop.SuspendLayout();
			this.panelEditorBottom.SuspendLayout();
			this.panelEditorBottomRight.SuspendLayout();
			this.panelEditorBaseTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.AccessibleDescription = resources.GetString("pictureBox1.AccessibleDescription");
			this.pictureBox1.AccessibleName = resources.GetString("pictureBox1.AccessibleName");
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBox1.Anchor")));
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBox1.Dock")));
			this.pictureBox1.Enabled = ((bool)(resources.GetObject("pictureBox1.Enabled")));
			this.pictureBox1.Font = ((System.Drawing.Font)(resources.GetObject("pictureBox1.Font")));
			this.helpProvider.SetHelpKeyword(this.pictureBox1, resources.GetString("pictureBox1.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.pictureBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox1.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.pictureBox1, resources.GetString("pictureBox1.HelpString"));
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureBox1.ImeMode")));
			this.pictureBox1.Location = ((System.Drawing.Point)(resources.GetObject("pictureBox1.Location")));
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureBox1.RightToLeft")));
			this.helpProvider.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
			this.pictureBox1.Size = ((System.Drawing.Size)(resources.GetObject("pictureBox1.Size")));
			this.pictureBox1.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBox1.SizeMode")));
			this.pictureBox1.TabIndex = ((int)(resources.GetObject("pictureBox1.TabIndex")));
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Text = resources.GetString("pictureBox1.Text");
			this.pictureBox1.Visible = ((bool)(resources.GetObject("pictureBox1.Visible")));
			// 
			// splitter1
			// 
			this.splitter1.AccessibleDescription = resources.GetString("splitter1.AccessibleDescription");
			this.splitter1.AccessibleName = resources.GetString("splitter1.AccessibleName");
			this.splitter1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitter1.Anchor")));
			this.splitter1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitter1.BackgroundImage")));
			this.splitter1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitter1.Dock")));
			this.splitter1.Enabled = ((bool)(resources.GetObject("splitter1.Enabled")));
			this.splitter1.Font = ((System.Drawing.Font)(resources.GetObject("splitter1.Font")));
			this.helpProvider.SetHelpKeyword(this.splitter1, resources.GetString("splitter1.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.splitter1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("splitter1.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.splitter1, resources.GetString("splitter1.HelpString"));
			this.splitter1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitter1.ImeMode")));
			this.splitter1.Location = ((System.Drawing.Point)(resources.GetObject("splitter1.Location")));
			this.splitter1.MinExtra = ((int)(resources.GetObject("splitter1.MinExtra")));
			this.splitter1.MinSize = ((int)(resources.GetObject("splitter1.MinSize")));
			this.splitter1.Name = "splitter1";
			this.splitter1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitter1.RightToLeft")));
			this.helpProvider.SetShowHelp(this.splitter1, ((bool)(resources.GetObject("splitter1.ShowHelp"))));
			this.splitter1.Size = ((System.Drawing.Size)(resources.GetObject("splitter1.Size")));
			this.splitter1.TabIndex = ((int)(resources.GetObject("splitter1.TabIndex")));
			this.splitter1.TabStop = false;
			this.splitter1.Visible = ((bool)(resources.GetObject("splitter1.Visible")));
			// 
			// panelBaseBottom
			// 
			this.panelBaseBottom.AccessibleDescription = resources.GetString("panelBaseBottom.AccessibleDescription");
			this.panelBaseBottom.AccessibleName = resources.GetString("panelBaseBottom.AccessibleName");
			this.panelBaseBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelBaseBottom.Anchor")));
			this.panelBaseBottom.AutoScroll = ((bool)(resources.GetObject("panelBaseBottom.AutoScroll")));
			this.panelBaseBottom.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelBaseBottom.AutoScrollMargin")));
			this.panelBaseBottom.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelBaseBottom.AutoScrollMinSize")));
			this.panelBaseBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelBaseBottom.BackgroundImage")));
			this.panelBaseBottom.Controls.Add(this.splitterBaseBottomRight);
			this.panelBaseBottom.Controls.Add(this.panelBaseBottomRight);
			this.panelBaseBottom.Controls.Add(this.splitterBaseBottomLeft);
			this.panelBaseBottom.Controls.Add(this.panelBaseBottomLeft);
			this.panelBaseBottom.Controls.Add(this.splitterBaseBottomTop);
			this.panelBaseBottom.Controls.Add(this.panelBaseBottomTop);
			this.panelBaseBottom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelBaseBottom.Dock")));
			this.panelBaseBottom.Enabled = ((bool)(resources.GetObject("panelBaseBottom.Enabled")));
			this.panelBaseBottom.Font = ((System.Drawing.Font)(resources.GetObject("panelBaseBottom.Font")));
			this.helpProvider.SetHelpKeyword(this.panelBaseBottom, resources.GetString("panelBaseBottom.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.panelBaseBottom, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelBaseBottom.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.panelBaseBottom, resources.GetString("panelBaseBottom.HelpString"));
			this.panelBaseBottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelBaseBottom.ImeMode")));
			this.panelBaseBottom.Location = ((System.Drawing.Point)(resources.GetObject("panelBaseBottom.Location")));
			this.panelBaseBottom.Name = "panelBaseBottom";
			this.panelBaseBottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelBaseBottom.RightToLeft")));
			this.helpProvider.SetShowHelp(this.panelBaseBottom, ((bool)(resources.GetObject("panelBaseBottom.ShowHelp"))));
			this.panelBaseBottom.Size = ((System.Drawing.Size)(resources.GetObject("panelBaseBottom.Size")));
			this.panelBaseBottom.TabIndex = ((int)(resources.GetObject("panelBaseBottom.TabIndex")));
			this.panelBaseBottom.Text = resources.GetString("panelBaseBottom.Text");
			this.panelBaseBottom.Visible = ((bool)(resources.GetObject("panelBaseBottom.Visible")));
			// 
			// splitterBaseBottomRight
			// 
			this.splitterBaseBottomRight.AccessibleDescription = resources.GetString("splitterBaseBottomRight.AccessibleDescription");
			this.splitterBaseBottomRight.AccessibleName = resources.GetString("splitterBaseBottomRight.AccessibleName");
			this.splitterBaseBottomRight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitterBaseBottomRight.Anchor")));
			this.splitterBaseBottomRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitterBaseBottomRight.BackgroundImage")));
			this.splitterBaseBottomRight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitterBaseBottomRight.Dock")));
			this.splitterBaseBottomRight.Enabled = ((bool)(resources.GetObject("splitterBaseBottomRight.Enabled")));
			this.splitterBaseBottomRight.Font = ((System.Drawing.Font)(resources.GetObject("splitterBaseBottomRight.Font")));
			this.helpProvider.SetHelpKeyword(this.splitterBaseBottomRight, resources.GetString("splitterBaseBottomRight.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.splitterBaseBottomRight, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("splitterBaseBottomRight.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.splitterBaseBottomRight, resources.GetString("splitterBaseBottomRight.HelpString"));
			this.splitterBaseBottomRight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitterBaseBottomRight.ImeMode")));
			this.splitterBaseBottomRight.Location = ((System.Drawing.Point)(resources.GetObject("splitterBaseBottomRight.Location")));
			this.splitterBaseBottomRight.MinExtra = ((int)(resources.GetObject("splitterBaseBottomRight.MinExtra")));
			this.splitterBaseBottomRight.MinSize = ((int)(resources.GetObject("splitterBaseBottomRight.MinSize")));
			this.splitterBaseBottomRight.Name = "splitterBaseBottomRight";
			this.splitterBaseBottomRight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitterBaseBottomRight.RightToLeft")));
			this.helpProvider.SetShowHelp(this.splitterBaseBottomRight, ((bool)(resources.GetObject("splitterBaseBottomRight.ShowHelp"))));
			this.splitterBaseBottomRight.Size = ((System.Drawing.Size)(resources.GetObject("splitterBaseBottomRight.Size")));
			this.splitterBaseBottomRight.TabIndex = ((int)(resources.GetObject("splitterBaseBottomRight.TabIndex")));
			this.splitterBaseBottomRight.TabStop = false;
			this.splitterBaseBottomRight.Visible = ((bool)(resources.GetObject("splitterBaseBottomRight.Visible")));
			// 
			// panelBaseBottomRight
			// 
			this.panelBaseBottomRight.AccessibleDescription = resources.GetString("panelBaseBottomRight.AccessibleDescription");
			this.panelBaseBottomRight.AccessibleName = resources.GetString("panelBaseBottomRight.AccessibleName");
			this.panelBaseBottomRight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelBaseBottomRight.Anchor")));
			this.panelBaseBottomRight.AutoScroll = ((bool)(resources.GetObject("panelBaseBottomRight.AutoScroll")));
			this.panelBaseBottomRight.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelBaseBottomRight.AutoScrollMargin")));
			this.panelBaseBottomRight.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelBaseBottomRight.AutoScrollMinSize")));
			this.panelBaseBottomRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelBaseBottomRight.BackgroundImage")));
			this.panelBaseBottomRight.Controls.Add(this.cmdCancel);
			this.panelBaseBottomRight.Controls.Add(this.cmdNext);
			this.panelBaseBottomRight.Controls.Add(this.cmdBack);
			this.panelBaseBottomRight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelBaseBottomRight.Dock")));
			this.panelBaseBottomRight.Enabled = ((bool)(resources.GetObject("panelBaseBottomRight.Enabled")));
			this.panelBaseBottomRight.Font = ((System.Drawing.Font)(resources.GetObject("panelBaseBottomRight.Font")));
			this.helpProvider.SetHelpKeyword(this.panelBaseBottomRight, resources.GetString("panelBaseBottomRight.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.panelBaseBottomRight, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelBaseBottomRight.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.panelBaseBottomRight, resources.GetString("panelBaseBottomRight.HelpString"));
			this.panelBaseBottomRight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelBaseBottomRight.ImeMode")));
			this.panelBaseBottomRight.Location = ((System.Drawing.Point)(resources.GetObject("panelBaseBottomRight.Location")));
			this.panelBaseBottomRight.Name = "panelBaseBottomRight";
			this.panelBaseBottomRight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelBaseBottomRight.RightToLeft")));
			this.helpProvider.SetShowHelp(this.panelBaseBottomRight, ((bool)(resources.GetObject("panelBaseBottomRight.ShowHelp"))));
			this.panelBaseBottomRight.Size = ((System.Drawing.Size)(resources.GetObject("panelBaseBottomRight.Size")));
			this.panelBaseBottomRight.TabIndex = ((int)(resources.GetObject("panelBaseBottomRight.TabIndex")));
			this.panelBaseBottomRight.Text = resources.GetString("panelBaseBottomRight.Text");
			this.panelBaseBottomRight.Visible = ((bool)(resources.GetObject("panelBaseBottomRight.Visible")));
			// 
			// cmdCancel
			// 
			this.cmdCancel.AccessibleDescription = resources.GetString("cmdCancel.AccessibleDescription");
			this.cmdCancel.AccessibleName = resources.GetString("cmdCancel.AccessibleName");
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmdCancel.Anchor")));
			this.cmdCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdCancel.BackgroundImage")));
			this.cmdCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmdCancel.Dock")));
			this.cmdCancel.Enabled = ((bool)(resources.GetObject("cmdCancel.Enabled")));
			this.cmdCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cmdCancel.FlatStyle")));
			this.cmdCancel.Font = ((System.Drawing.Font)(resources.GetObject("cmdCancel.Font")));
			this.helpProvider.SetHelpKeyword(this.cmdCancel, resources.GetString("cmdCancel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.cmdCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cmdCancel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.cmdCancel, resources.GetString("cmdCancel.HelpString"));
			this.cmdCancel.Image = ((System.Drawing.Image)(resources.GetObject("cmdCancel.Image")));
			this.cmdCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cmdCancel.ImageAlign")));
			this.cmdCancel.ImageIndex = ((int)(resources.GetObject("cmdCancel.ImageIndex")));
			this.cmdCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmdCancel.ImeMode")));
			this.cmdCancel.Location = ((System.Drawing.Point)(resources.GetObject("cmdCancel.Location")));
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmdCancel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.cmdCancel, ((bool)(resources.GetObject("cmdCancel.ShowHelp"))));
			this.cmdCancel.Size = ((System.Drawing.Size)(resources.GetObject("cmdCancel.Size")));
			this.cmdCancel.TabIndex = ((int)(resources.GetObject("cmdCancel.TabIndex")));
			this.cmdCancel.Text = resources.GetString("cmdCancel.Text");
			this.cmdCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cmdCancel.TextAlign")));
			this.cmdCancel.Visible = ((bool)(resources.GetObject("cmdCancel.Visible")));
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// cmdNext
			// 
			this.cmdNext.AccessibleDescription = resources.GetString("cmdNext.AccessibleDescription");
			this.cmdNext.AccessibleName = resources.GetString("cmdNext.AccessibleName");
			this.cmdNext.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmdNext.Anchor")));
			this.cmdNext.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdNext.BackgroundImage")));
			this.cmdNext.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmdNext.Dock")));
			this.cmdNext.Enabled = ((bool)(resources.GetObject("cmdNext.Enabled")));
			this.cmdNext.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cmdNext.FlatStyle")));
			this.cmdNext.Font = ((System.Drawing.Font)(resources.GetObject("cmdNext.Font")));
			this.helpProvider.SetHelpKeyword(this.cmdNext, resources.GetString("cmdNext.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.cmdNext, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cmdNext.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.cmdNext, resources.GetString("cmdNext.HelpString"));
			this.cmdNext.Image = ((System.Drawing.Image)(resources.GetObject("cmdNext.Image")));
			this.cmdNext.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cmdNext.ImageAlign")));
			this.cmdNext.ImageIndex = ((int)(resources.GetObject("cmdNext.ImageIndex")));
			this.cmdNext.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmdNext.ImeMode")));
			this.cmdNext.Location = ((System.Drawing.Point)(resources.GetObject("cmdNext.Location")));
			this.cmdNext.Name = "cmdNext";
			this.cmdNext.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmdNext.RightToLeft")));
			this.helpProvider.SetShowHelp(this.cmdNext, ((bool)(resources.GetObject("cmdNext.ShowHelp"))));
			this.cmdNext.Size = ((System.Drawing.Size)(resources.GetObject("cmdNext.Size")));
			this.cmdNext.TabIndex = ((int)(resources.GetObject("cmdNext.TabIndex")));
			this.cmdNext.Text = resources.GetString("cmdNext.Text");
			this.cmdNext.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cmdNext.TextAlign")));
			this.cmdNext.Visible = ((bool)(resources.GetObject("cmdNext.Visible")));
			this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
			// 
			// cmdBack
			// 
			this.cmdBack.AccessibleDescription = resources.GetString("cmdBack.AccessibleDescription");
			this.cmdBack.AccessibleName = resources.GetString("cmdBack.AccessibleName");
			this.cmdBack.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmdBack.Anchor")));
			this.cmdBack.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdBack.BackgroundImage")));
			this.cmdBack.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmdBack.Dock")));
			this.cmdBack.Enabled = ((bool)(resources.GetObject("cmdBack.Enabled")));
			this.cmdBack.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cmdBack.FlatStyle")));
			this.cmdBack.Font = ((System.Drawing.Font)(resources.GetObject("cmdBack.Font")));
			this.helpProvider.SetHelpKeyword(this.cmdBack, resources.GetString("cmdBack.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.cmdBack, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cmdBack.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.cmdBack, resources.GetString("cmdBack.HelpString"));
			this.cmdBack.Image = ((System.Drawing.Image)(resources.GetObject("cmdBack.Image")));
			this.cmdBack.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cmdBack.ImageAlign")));
			this.cmdBack.ImageIndex = ((int)(resources.GetObject("cmdBack.ImageIndex")));
			this.cmdBack.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmdBack.ImeMode")));
			this.cmdBack.Location = ((System.Drawing.Point)(resources.GetObject("cmdBack.Location")));
			this.cmdBack.Name = "cmdBack";
			this.cmdBack.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmdBack.RightToLeft")));
			this.helpProvider.SetShowHelp(this.cmdBack, ((bool)(resources.GetObject("cmdBack.ShowHelp"))));
			this.cmdBack.Size = ((System.Drawing.Size)(resources.GetObject("cmdBack.Size")));
			this.cmdBack.TabIndex = ((int)(resources.GetObject("cmdBack.TabIndex")));
			this.cmdBack.Text = resources.GetString("cmdBack.Text");
			this.cmdBack.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cmdBack.TextAlign")));
			this.cmdBack.Visible = ((bool)(resources.GetObject("cmdBack.Visible")));
			this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
			// 
			// splitterBaseBottomLeft
			// 
			this.splitterBaseBottomLeft.AccessibleDescription = resources.GetString("splitterBaseBottomLeft.AccessibleDescription");
			this.splitterBaseBottomLeft.AccessibleName = resources.GetString("splitterBaseBottomLeft.AccessibleName");
			this.splitterBaseBottomLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitterBaseBottomLeft.Anchor")));
			this.splitterBaseBottomLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitterBaseBottomLeft.BackgroundImage")));
			this.splitterBaseBottomLeft.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitterBaseBottomLeft.Dock")));
			this.splitterBaseBottomLeft.Enabled = ((bool)(resources.GetObject("splitterBaseBottomLeft.Enabled")));
			this.splitterBaseBottomLeft.Font = ((System.Drawing.Font)(resources.GetObject("splitterBaseBottomLeft.Font")));
			this.helpProvider.SetHelpKeyword(this.splitterBaseBottomLeft, resources.GetString("splitterBaseBottomLeft.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.splitterBaseBottomLeft, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("splitterBaseBottomLeft.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.splitterBaseBottomLeft, resources.GetString("splitterBaseBottomLeft.HelpString"));
			this.splitterBaseBottomLeft.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitterBaseBottomLeft.ImeMode")));
			this.splitterBaseBottomLeft.Location = ((System.Drawing.Point)(resources.GetObject("splitterBaseBottomLeft.Location")));
			this.splitterBaseBottomLeft.MinExtra = ((int)(resources.GetObject("splitterBaseBottomLeft.MinExtra")));
			this.splitterBaseBottomLeft.MinSize = ((int)(resources.GetObject("splitterBaseBottomLeft.MinSize")));
			this.splitterBaseBottomLeft.Name = "splitterBaseBottomLeft";
			this.splitterBaseBottomLeft.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitterBaseBottomLeft.RightToLeft")));
			this.helpProvider.SetShowHelp(this.splitterBaseBottomLeft, ((bool)(resources.GetObject("splitterBaseBottomLeft.ShowHelp"))));
			this.splitterBaseBottomLeft.Size = ((System.Drawing.Size)(resources.GetObject("splitterBaseBottomLeft.Size")));
			this.splitterBaseBottomLeft.TabIndex = ((int)(resources.GetObject("splitterBaseBottomLeft.TabIndex")));
			this.splitterBaseBottomLeft.TabStop = false;
			this.splitterBaseBottomLeft.Visible = ((bool)(resources.GetObject("splitterBaseBottomLeft.Visible")));
			// 
			// panelBaseBottomLeft
			// 
			this.panelBaseBottomLeft.AccessibleDescription = resources.GetString("panelBaseBottomLeft.AccessibleDescription");
			this.panelBaseBottomLeft.AccessibleName = resources.GetString("panelBaseBottomLeft.AccessibleName");
			this.panelBaseBottomLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelBaseBottomLeft.Anchor")));
			this.panelBaseBottomLeft.AutoScroll = ((bool)(resources.GetObject("panelBaseBottomLeft.AutoScroll")));
			this.panelBaseBottomLeft.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelBaseBottomLeft.AutoScrollMargin")));
			this.panelBaseBottomLeft.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelBaseBottomLeft.AutoScrollMinSize")));
			this.panelBaseBottomLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelBaseBottomLeft.BackgroundImage")));
			this.panelBaseBottomLeft.Controls.Add(this.cmdHelp);
			this.panelBaseBottomLeft.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelBaseBottomLeft.Dock")));
			this.panelBaseBottomLeft.Enabled = ((bool)(resources.GetObject("panelBaseBottomLeft.Enabled")));
			this.panelBaseBottomLeft.Font = ((System.Drawing.Font)(resources.GetObject("panelBaseBottomLeft.Font")));
			this.helpProvider.SetHelpKeyword(this.panelBaseBottomLeft, resources.GetString("panelBaseBottomLeft.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.panelBaseBottomLeft, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelBaseBottomLeft.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.panelBaseBottomLeft, resources.GetString("panelBaseBottomLeft.HelpString"));
			this.panelBaseBottomLeft.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelBaseBottomLeft.ImeMode")));
			this.panelBaseBottomLeft.Location = ((System.Drawing.Point)(resources.GetObject("panelBaseBottomLeft.Location")));
			this.panelBaseBottomLeft.Name = "panelBaseBottomLeft";
			this.panelBaseBottomLeft.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelBaseBottomLeft.RightToLeft")));
			this.helpProvider.SetShowHelp(this.panelBaseBottomLeft, ((bool)(resources.GetObject("panelBaseBottomLeft.ShowHelp"))));
			this.panelBaseBottomLeft.Size = ((System.Drawing.Size)(resources.GetObject("panelBaseBottomLeft.Size")));
			this.panelBaseBottomLeft.TabIndex = ((int)(resources.GetObject("panelBaseBottomLeft.TabIndex")));
			this.panelBaseBottomLeft.Text = resources.GetString("panelBaseBottomLeft.Text");
			this.panelBaseBottomLeft.Visible = ((bool)(resources.GetObject("panelBaseBottomLeft.Visible")));
			// 
			// cmdHelp
			// 
			this.cmdHelp.AccessibleDescription = resources.GetString("cmdHelp.AccessibleDescription");
			this.cmdHelp.AccessibleName = resources.GetString("cmdHelp.AccessibleName");
			this.cmdHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmdHelp.Anchor")));
			this.cmdHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdHelp.BackgroundImage")));
			this.cmdHelp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmdHelp.Dock")));
			this.cmdHelp.Enabled = ((bool)(resources.GetObject("cmdHelp.Enabled")));
			this.cmdHelp.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cmdHelp.FlatStyle")));
			this.cmdHelp.Font = ((System.Drawing.Font)(resources.GetObject("cmdHelp.Font")));
			this.helpProvider.SetHelpKeyword(this.cmdHelp, resources.GetString("cmdHelp.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.cmdHelp, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cmdHelp.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.cmdHelp, resources.GetString("cmdHelp.HelpString"));
			this.cmdHelp.Image = ((System.Drawing.Image)(resources.GetObject("cmdHelp.Image")));
			this.cmdHelp.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cmdHelp.ImageAlign")));
			this.cmdHelp.ImageIndex = ((int)(resources.GetObject("cmdHelp.ImageIndex")));
			this.cmdHelp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmdHelp.ImeMode")));
			this.cmdHelp.Location = ((System.Drawing.Point)(resources.GetObject("cmdHelp.Location")));
			this.cmdHelp.Name = "cmdHelp";
			this.cmdHelp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmdHelp.RightToLeft")));
			this.helpProvider.SetShowHelp(this.cmdHelp, ((bool)(resources.GetObject("cmdHelp.ShowHelp"))));
			this.cmdHelp.Size = ((System.Drawing.Size)(resources.GetObject("cmdHelp.Size")));
			this.cmdHelp.TabIndex = ((int)(resources.GetObject("cmdHelp.TabIndex")));
			this.cmdHelp.Text = resources.GetString("cmdHelp.Text");
			this.cmdHelp.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cmdHelp.TextAlign")));
			this.cmdHelp.Visible = ((bool)(resources.GetObject("cmdHelp.Visible")));
			this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
			// 
			// splitterBaseBottomTop
			// 
			this.splitterBaseBottomTop.AccessibleDescription = resources.GetString("splitterBaseBottomTop.AccessibleDescription");
			this.splitterBaseBottomTop.AccessibleName = resources.GetString("splitterBaseBottomTop.AccessibleName");
			this.splitterBaseBottomTop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitterBaseBottomTop.Anchor")));
			this.splitterBaseBottomTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitterBaseBottomTop.BackgroundImage")));
			this.splitterBaseBottomTop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitterBaseBottomTop.Dock")));
			this.splitterBaseBottomTop.Enabled = ((bool)(resources.GetObject("splitterBaseBottomTop.Enabled")));
			this.splitterBaseBottomTop.Font = ((System.Drawing.Font)(resources.GetObject("splitterBaseBottomTop.Font")));
			this.helpProvider.SetHelpKeyword(this.splitterBaseBottomTop, resources.GetString("splitterBaseBottomTop.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.splitterBaseBottomTop, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("splitterBaseBottomTop.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.splitterBaseBottomTop, resources.GetString("splitterBaseBottomTop.HelpString"));
			this.splitterBaseBottomTop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitterBaseBottomTop.ImeMode")));
			this.splitterBaseBottomTop.Location = ((System.Drawing.Point)(resources.GetObject("splitterBaseBottomTop.Location")));
			this.splitterBaseBottomTop.MinExtra = ((int)(resources.GetObject("splitterBaseBottomTop.MinExtra")));
			this.splitterBaseBottomTop.MinSize = ((int)(resources.GetObject("splitterBaseBottomTop.MinSize")));
			this.splitterBaseBottomTop.Name = "splitterBaseBottomTop";
			this.splitterBaseBottomTop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitterBaseBottomTop.RightToLeft")));
			this.helpProvider.SetShowHelp(this.splitterBaseBottomTop, ((bool)(resources.GetObject("splitterBaseBottomTop.ShowHelp"))));
			this.splitterBaseBottomTop.Size = ((System.Drawing.Size)(resources.GetObject("splitterBaseBottomTop.Size")));
			this.splitterBaseBottomTop.TabIndex = ((int)(resources.GetObject("splitterBaseBottomTop.TabIndex")));
			this.splitterBaseBottomTop.TabStop = false;
			this.splitterBaseBottomTop.Visible = ((bool)(resources.GetObject("splitterBaseBottomTop.Visible")));
			// 
			// panelBaseBottomTop
			// 
			this.panelBaseBottomTop.AccessibleDescription = resources.GetString("panelBaseBottomTop.AccessibleDescription");
			this.panelBaseBottomTop.AccessibleName = resources.GetString("panelBaseBottomTop.AccessibleName");
			this.panelBaseBottomTop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelBaseBottomTop.Anchor")));
			this.panelBaseBottomTop.AutoScroll = ((bool)(resources.GetObject("panelBaseBottomTop.AutoScroll")));
			this.panelBaseBottomTop.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelBaseBottomTop.AutoScrollMargin")));
			this.panelBaseBottomTop.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelBaseBottomTop.AutoScrollMinSize")));
			this.panelBaseBottomTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelBaseBottomTop.BackgroundImage")));
			this.panelBaseBottomTop.Controls.Add(this.bevelLine1);
			this.panelBaseBottomTop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelBaseBottomTop.Dock")));
			this.panelBaseBottomTop.Enabled = ((bool)(resources.GetObject("panelBaseBottomTop.Enabled")));
			this.panelBaseBottomTop.Font = ((System.Drawing.Font)(resources.GetObject("panelBaseBottomTop.Font")));
			this.helpProvider.SetHelpKeyword(this.panelBaseBottomTop, resources.GetString("panelBaseBottomTop.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.panelBaseBottomTop, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelBaseBottomTop.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.panelBaseBottomTop, resources.GetString("panelBaseBottomTop.HelpString"));
			this.panelBaseBottomTop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelBaseBottomTop.ImeMode")));
			this.panelBaseBottomTop.Location = ((System.Drawing.Point)(resources.GetObject("panelBaseBottomTop.Location")));
			this.panelBaseBottomTop.Name = "panelBaseBottomTop";
			this.panelBaseBottomTop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelBaseBottomTop.RightToLeft")));
			this.helpProvider.SetShowHelp(this.panelBaseBottomTop, ((bool)(resources.GetObject("panelBaseBottomTop.ShowHelp"))));
			this.panelBaseBottomTop.Size = ((System.Drawing.Size)(resources.GetObject("panelBaseBottomTop.Size")));
			this.panelBaseBottomTop.TabIndex = ((int)(resources.GetObject("panelBaseBottomTop.TabIndex")));
			this.panelBaseBottomTop.Text = resources.GetString("panelBaseBottomTop.Text");
			this.panelBaseBottomTop.Visible = ((bool)(resources.GetObject("panelBaseBottomTop.Visible")));
			// 
			// bevelLine1
			// 
			this.bevelLine1.AccessibleDescription = resources.GetString("bevelLine1.AccessibleDescription");
			this.bevelLine1.AccessibleName = resources.GetString("bevelLine1.AccessibleName");
			this.bevelLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bevelLine1.Anchor")));
			this.bevelLine1.Angle = 90;
			this.bevelLine1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bevelLine1.BackgroundImage")));
			this.bevelLine1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bevelLine1.Dock")));
			this.bevelLine1.Enabled = ((bool)(resources.GetObject("bevelLine1.Enabled")));
			this.bevelLine1.Font = ((System.Drawing.Font)(resources.GetObject("bevelLine1.Font")));
			this.helpProvider.SetHelpKeyword(this.bevelLine1, resources.GetString("bevelLine1.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.bevelLine1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("bevelLine1.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.bevelLine1, resources.GetString("bevelLine1.HelpString"));
			this.bevelLine1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bevelLine1.ImeMode")));
			this.bevelLine1.Location = ((System.Drawing.Point)(resources.GetObject("bevelLine1.Location")));
			this.bevelLine1.Name = "bevelLine1";
			this.bevelLine1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bevelLine1.RightToLeft")));
			this.helpProvider.SetShowHelp(this.bevelLine1, ((bool)(resources.GetObject("bevelLine1.ShowHelp"))));
			this.bevelLine1.Size = ((System.Drawing.Size)(resources.GetObject("bevelLine1.Size")));
			this.bevelLine1.TabIndex = ((int)(resources.GetObject("bevelLine1.TabIndex")));
			this.bevelLine1.Text = resources.GetString("bevelLine1.Text");
			this.bevelLine1.Visible = ((bool)(resources.GetObject("bevelLine1.Visible")));
			// 
			// panelCategory
			// 
			this.panelCategory.AccessibleDescription = resources.GetString("panelCategory.AccessibleDescription");
			this.panelCategory.AccessibleName = resources.GetString("panelCategory.AccessibleName");
			this.panelCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelCategory.Anchor")));
			this.panelCategory.AutoScroll = ((bool)(resources.GetObject("panelCategory.AutoScroll")));
			this.panelCategory.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelCategory.AutoScrollMargin")));
			this.panelCategory.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelCategory.AutoScrollMinSize")));
			this.panelCategory.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelCategory.BackgroundImage")));
			this.panelCategory.Controls.Add(this.panelCategoryTop);
			this.panelCategory.Controls.Add(this.radioButtonEdit);
			this.panelCategory.Controls.Add(this.radioButtonNew);
			this.panelCategory.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelCategory.Dock")));
			this.panelCategory.Enabled = ((bool)(resources.GetObject("panelCategory.Enabled")));
			this.panelCategory.Font = ((System.Drawing.Font)(resources.GetObject("panelCategory.Font")));
			this.helpProvider.SetHelpKeyword(this.panelCategory, resources.GetString("panelCategory.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.panelCategory, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelCategory.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.panelCategory, resources.GetString("panelCategory.HelpString"));
			this.panelCategory.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelCategory.ImeMode")));
			this.panelCategory.Location = ((System.Drawing.Point)(resources.GetObject("panelCategory.Location")));
			this.panelCategory.Name = "panelCategory";
			this.panelCategory.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelCategory.RightToLeft")));
			this.helpProvider.SetShowHelp(this.panelCategory, ((bool)(resources.GetObject("panelCategory.ShowHelp"))));
			this.panelCategory.Size = ((System.Drawing.Size)(resources.GetObject("panelCategory.Size")));
			this.panelCategory.TabIndex = ((int)(resources.GetObject("panelCategory.TabIndex")));
			this.panelCategory.Text = resources.GetString("panelCategory.Text");
			this.panelCategory.Visible = ((bool)(resources.GetObject("panelCategory.Visible")));
			// 
			// panelCategoryTop
			// 
			this.panelCategoryTop.AccessibleDescription = resources.GetString("panelCategoryTop.AccessibleDescription");
			this.panelCategoryTop.AccessibleName = resources.GetString("panelCategoryTop.AccessibleName");
			this.panelCategoryTop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelCategoryTop.Anchor")));
			this.panelCategoryTop.AutoScroll = ((bool)(resources.GetObject("panelCategoryTop.AutoScroll")));
			this.panelCategoryTop.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelCategoryTop.AutoScrollMargin")));
			this.panelCategoryTop.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelCategoryTop.AutoScrollMinSize")));
			this.panelCategoryTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelCategoryTop.BackgroundImage")));
			this.panelCategoryTop.Controls.Add(this.labelWelcome);
			this.panelCategoryTop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelCategoryTop.Dock")));
			this.panelCategoryTop.Enabled = ((bool)(resources.GetObject("panelCategoryTop.Enabled")));
			this.panelCategoryTop.Font = ((System.Drawing.Font)(resources.GetObject("panelCategoryTop.Font")));
			this.helpProvider.SetHelpKeyword(this.panelCategoryTop, resources.GetString("panelCategoryTop.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.panelCategoryTop, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panelCategoryTop.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.panelCategoryTop, resources.GetString("panelCategoryTop.HelpString"));
			this.panelCategoryTop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelCategoryTop.ImeMode")));
			this.panelCategoryTop.Location = ((System.Drawing.Point)(resources.GetObject("panelCategoryTop.Location")));
			this.panelCategoryTop.Name = "panelCategoryTop";
			this.panelCategoryTop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelCategoryTop.RightToLeft")));
			this.helpProvider.SetShowHelp(this.panelCategoryTop, ((bool)(resources.GetObject("panelCategoryTop.ShowHelp"))));
			this.panelCategoryTop.Size = ((System.Drawing.Size)(resources.GetObject("panelCategoryTop.Size")));
			this.panelCategoryTop.TabIndex = ((int)(resources.GetObject("panelCategoryTop.TabIndex")));
			this.panelCategoryTop.Text = resources.GetString("panelCategoryTop.Text");
			this.panelCategoryTop.Visible = ((bool)(resources.GetObject("panelCategoryTop.Visible")));
			// 
			// labelWelcome
			// 
			this.labelWelcome.AccessibleDescription = resources.GetString("labelWelcome.AccessibleDescription");
			this.labelWelcome.AccessibleName = resources.GetString("labelWelcome.AccessibleName");
			this.labelWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelWelcome.Anchor")));
			this.labelWelcome.AutoSize = ((bool)(resources.GetObject("labelWelcome.AutoSize")));
			this.labelWelcome.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelWelcome.Dock")));
			this.labelWelcome.Enabled = ((bool)(resources.GetObject("labelWelcome.Enabled")));
			this.labelWelcome.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelWelcome.Font = ((System.Drawing.Font)(resources.GetObject("labelWelcome.Font")));
			this.helpProvider.SetHelpKeyword(this.labelWelcome, resources.GetString("labelWelcome.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelWelcome, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelWelcome.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.labelWelcome, resources.GetString("labelWelcome.HelpString"));
			this.labelWelcome.Image = ((System.Drawing.Image)(resources.GetObject("labelWelcome.Image")));
			this.labelWelcome.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWelcome.ImageAlign")));
			this.labelWelcome.ImageIndex = ((int)(resources.GetObject("labelWelcome.ImageIndex")));
			this.labelWelcome.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelWelcome.ImeMode")));
			this.labelWelcome.Location = ((System.Drawing.Point)(resources.GetObject("labelWelcome.Location")));
			this.labelWelcome.Name = "labelWelcome";
			this.labelWelcome.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelWelcome.RightToLeft")));
			this.helpProvider.SetShowHelp(this.labelWelcome, ((bool)(resources.GetObject("labelWelcome.ShowHelp"))));
			this.labelWelcome.Size = ((System.Drawing.Size)(resources.GetObject("labelWelcome.Size")));
			this.labelWelcome.TabIndex = ((int)(resources.GetObject("labelWelcome.TabIndex")));
			this.labelWelcome.Text = resources.GetString("labelWelcome.Text");
			this.labelWelcome.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWelcome.TextAlign")));
			this.labelWelcome.Visible = ((bool)(resources.GetObject("labelWelcome.Visible")));
			// 
			// radioButtonEdit
			// 
			this.radioButtonEdit.AccessibleDescription = resources.GetString("radioButtonEdit.AccessibleDescription");
			this.radioButtonEdit.AccessibleName = resources.GetString("radioButtonEdit.AccessibleName");
			this.radioButtonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonEdit.Anchor")));
			this.radioButtonEdit.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonEdit.Appearance")));
			this.radioButtonEdit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonEdit.BackgroundImage")));
			this.radioButtonEdit.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonEdit.CheckAlign")));
			this.radioButtonEdit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonEdit.Dock")));
			this.radioButtonEdit.Enabled = ((bool)(resources.GetObject("radioButtonEdit.Enabled")));
			this.radioButtonEdit.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonEdit.FlatStyle")));
			this.radioButtonEdit.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonEdit.Font")));
			this.helpProvider.SetHelpKeyword(this.radioButtonEdit, resources.GetString("radioButtonEdit.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.radioButtonEdit, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("radioButtonEdit.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.radioButtonEdit, resources.GetString("radioButtonEdit.HelpString"));
			this.radioButtonEdit.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonEdit.Image")));
			this.radioButtonEdit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonEdit.ImageAlign")));
			this.radioButtonEdit.ImageIndex = ((int)(resources.GetObject("radioButtonEdit.ImageIndex")));
			this.radioButtonEdit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonEdit.ImeMode")));
			this.radioButtonEdit.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonEdit.Location")));
			this.radioButtonEdit.Name = "radioButtonEdit";
			InitializeComponentPart2();
			InitializeComponentPart3();
			InitializeComponentPart4();
			
			InitializeComponentPart5();
		}

	}
	#endregion
}
