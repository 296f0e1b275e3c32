/*
 * Shows a dialog for editing one site's settings: a SiteSettingsUC fills the center panel and is
 * handed the form's tree view, the site name and the driver name. The control raises
 * ButtonsOnDelegate to enable Apply, so an enabled Apply button marks edits not yet transferred.
 * Apply and OK both go through ProcessSettings, which calls ProcessXmls on the control and then
 * raises TransferSettings with the stored settings node and IsConn. Closing while Apply is enabled
 * asks whether to keep the edits; myUserResponse records which action is in progress so
 * ProcessSettings can decide whether to reset it afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace ACR.PRIVONO.Sites
{
	/// <summary>
	/// Dialog for editing the settings of a site.
	/// </summary>
	public class SiteDisplay : Form
	{
		/// <summary>
		/// Cancel by default; OkChanges sets OK and Apply sets Retry, and PrepForEdit(true) puts it
		/// back to Cancel.
		/// </summary>
		DialogResult myUserResponse = DialogResult.Cancel;
		/// <summary>
		/// Reference received in the constructor and passed by ref to TransferSettings handlers, so
		/// a handler can replace the node this form holds.
		/// </summary>
		TreeNode mySettingsNode;
		SiteSettingsUC mySiteUC;

		/// <summary>
		/// Container that receives the settings control on Load; it is set to panelCenter in the
		/// constructor.
		/// </summary>
		Panel myTarget;

		string m_DriverName = "";
		/// <summary>
		/// Help topic opened inside the help namespace set by ConfigureHelp when the Help button is
		/// clicked.
		/// </summary>
		string m_HelpTag = "EditSettings.htm";
		bool m_IsConn = false;
		bool m_Proceed = false;
		string m_SiteName = "";


		#region properties
		public string DriverName
		{
			get{return m_DriverName;}
			set{m_DriverName = value;}
		}
		public string HelpTag
		{
			get{return m_HelpTag;}
			set{m_HelpTag = value;}
		}
		public bool IsConn
		{
			get{return m_IsConn;}
			set{m_IsConn = value;}
		}
		/// <summary>
		/// Set to true after settings have gone through Apply or OK.
		/// </summary>
		public bool Proceed
		{
			get{return m_Proceed;}
			set{m_Proceed = value;}
		}
		public string SiteName
		{
			get{return m_SiteName;}
			set{m_SiteName = value;}
		}
		#endregion
	
		/// <summary>
		/// Handlers get the settings node by ref together with the connection flag given to the
		/// constructor.
		/// </summary>
		public delegate void TransferSettingsHandler (ref TreeNode settingsNode, bool isConn);

		public event TransferSettingsHandler TransferSettings;


		#region designer variables
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private PictureBox pictureTop;
		private Panel panelBottom;
		private Panel panelCenter;
		private Button buttonHelp;
		private Button buttonCancel;
		private Button buttonApply;
		private Button buttonOK;
		private HelpProvider helpPro;
		private ToolTip toolTip1;
		private TreeView treeSettings;
		private GroupBox groupButtons;
		#endregion


		public SiteDisplay(ref TreeNode settingsNode, string siteName, string driverName, bool isConn)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must follow InitializeComponent because it writes to the button texts.
			LoadResources();

			mySettingsNode = settingsNode;

			treeSettings.ImageList = TRPublic.Preferences.PrefsSingleton.ImageListIcons;

			SiteName = siteName;
			DriverName = driverName;
			IsConn = isConn;

			// The control is created here, but it is docked into the center panel only on Load.
			mySiteUC = new SiteSettingsUC(ref treeSettings, SiteName, DriverName);
			myTarget = panelCenter;

			// The help file name comes from the "HelpFile" resource, with this name as the
			// fallback.
			ConfigureHelp("TRS2.chm");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SiteDisplay));
			this.pictureTop = new System.Windows.Forms.PictureBox();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.groupButtons = new System.Windows.Forms.GroupBox();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.panelCenter = new System.Windows.Forms.Panel();
			this.helpPro = new System.Windows.Forms.HelpProvider();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.treeSettings = new System.Windows.Forms.TreeView();
			this.panelBottom.SuspendLayout();
			this.groupButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureTop
			// 
			this.pictureTop.BackColor = System.Drawing.Color.White;
			this.pictureTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureTop.Image")));
			this.pictureTop.Location = new System.Drawing.Point(0, 0);
			this.pictureTop.Name = "pictureTop";
			this.pictureTop.Size = new System.Drawing.Size(698, 68);
			this.pictureTop.TabIndex = 2;
			this.pictureTop.TabStop = false;
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.groupButtons);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(160, 370);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(538, 48);
			this.panelBottom.TabIndex = 3;
			// 
			// groupButtons
			// 
			this.groupButtons.Controls.Add(this.buttonHelp);
			this.groupButtons.Controls.Add(this.buttonCancel);
			this.groupButtons.Controls.Add(this.buttonApply);
			this.groupButtons.Controls.Add(this.buttonOK);
			this.groupButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupButtons.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupButtons.Location = new System.Drawing.Point(0, 0);
			this.groupButtons.Name = "groupButtons";
			this.groupButtons.Size = new System.Drawing.Size(538, 48);
			this.groupButtons.TabIndex = 4;
			this.groupButtons.TabStop = false;
			// 
			// buttonHelp
			// 
			this.buttonHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonHelp.Location = new System.Drawing.Point(8, 16);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.TabIndex = 2;
			this.buttonHelp.Text = "&Help";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(440, 16);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonApply
			// 
			this.buttonApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonApply.Location = new System.Drawing.Point(360, 16);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.TabIndex = 1;
			this.buttonApply.Text = "&Apply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(280, 16);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// panelCenter
			// 
			this.panelCenter.AutoScroll = true;
			this.panelCenter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelCenter.Location = new System.Drawing.Point(160, 68);
			this.panelCenter.Name = "panelCenter";
			this.panelCenter.Size = new System.Drawing.Size(538, 302);
			this.panelCenter.TabIndex = 4;
			// 
			// treeSettings
			// 
			this.treeSettings.Dock = System.Windows.Forms.DockStyle.Left;
			this.treeSettings.HideSelection = false;
			this.treeSettings.ImageIndex = -1;
			this.treeSettings.ItemHeight = 18;
			this.treeSettings.Location = new System.Drawing.Point(0, 68);
			this.treeSettings.Name = "treeSettings";
			this.treeSettings.SelectedImageIndex = -1;
			this.treeSettings.Size = new System.Drawing.Size(160, 350);
			this.treeSettings.TabIndex = 5;
			this.treeSettings.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeSettings_AfterSelect);
			// 
			// SiteDisplay
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(698, 418);
			this.ControlBox = false;
			this.Controls.Add(this.panelCenter);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.treeSettings);
			this.Controls.Add(this.pictureTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.helpPro.SetHelpKeyword(this, "introductiontouserinterface.htm");
			this.helpPro.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SiteDisplay";
			this.helpPro.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Connection Settings";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SiteDisplay_Closing);
			this.Load += new System.EventHandler(this.SiteDisplay_Load);
			this.panelBottom.ResumeLayout(false);
			this.groupButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		#region Display and Closing Events

		private void SiteDisplay_Load(object sender, EventArgs e)
		{
			try
			{
				// Appends to the title that LoadResources already set from resources.
				this.Text += " " + SiteName;

				ButtonsReposition();

				// After this, any ButtonsOnDelegate call from the control enables Apply, and that
				// drives the unsaved-changes prompt when the form closes.
				mySiteUC.ButtonsOnDelegate += new System.EventHandler(this.ButtonsOn);

				myTarget.Controls.Clear();

				mySiteUC.Dock = System.Windows.Forms.DockStyle.Fill;
				myTarget.Controls.Add(mySiteUC);

				// Starts with Apply disabled, so opening and then closing without edits skips the
				// prompt.
				PrepForEdit(true);

				if (treeSettings.Nodes.Count > 0)
				{
					for (int i = 0; i < treeSettings.Nodes.Count; i++)
					{
						// Only top-level nodes that have a matching entry in IconIndices get an
						// icon; with three nodes and two indices, the third node keeps the tree
						// default.
						if (i < mySiteUC.IconIndices.Count)
						{
							int n = (int)mySiteUC.IconIndices[i];
							treeSettings.Nodes[i].ImageIndex = n;
							treeSettings.Nodes[i].SelectedImageIndex = n;
						}
					}

					treeSettings.ExpandAll();
					// Selecting the first node raises AfterSelect, which updates the TabIndex of
					// the hosted control.
					treeSettings.SelectedNode = treeSettings.Nodes[0];						
				}
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}
		}

		private void SiteDisplay_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// An enabled Apply means there are edits that ProcessSettings has not transferred
				// yet.
				if (buttonApply.Enabled == true)
				{
					DialogResult userResponse = TRPublic.MBox.Show(this, TRPublic.Preferences.GetUnappliedRequest(), TRPublic.Preferences.AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, false);
					Application.DoEvents();
				
					// Cancel keeps the form open, Yes saves through OkChanges before closing, and
					// No closes without transferring.
					if (userResponse == DialogResult.Cancel)
						e.Cancel = true;
					else if (userResponse == DialogResult.Yes)
						OkChanges();
				}
				else
					ProcessSettings(true);
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}
		}

		private void PrepForEdit(bool isResetDialogResult)
		{
			try
			{
				ButtonsOff();

				if (isResetDialogResult == true)
					myUserResponse = DialogResult.Cancel;
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}
		}

		private void ProcessSettings(bool isClosing)
		{
			try
			{
				// Transfers only when there are pending edits; pressing OK with Apply disabled
				// just closes the form.
				if (isClosing == false && buttonApply.Enabled == true)
				{
					Application.DoEvents();
					Cursor.Current = Cursors.WaitCursor;
				
					mySiteUC.ProcessXmls();

					TransferSettings(ref mySettingsNode, IsConn);					
				}
				else if (myUserResponse == DialogResult.Cancel)
				{
					Cursor.Current = Cursors.WaitCursor;
				}

				// After Apply (Retry), the response goes back to Cancel, while after OK it stays
				// OK; in both cases Apply is disabled again.
				if (isClosing == false)
				{
					if (myUserResponse == DialogResult.Retry)
						PrepForEdit(true);
					else
						PrepForEdit(false);

				}
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion


		#region Event Handlers

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// OkChanges disables Apply, so the Closing handler raised by Close takes the
				// no-prompt branch.
				OkChanges();
				Close();
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}
		}

		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Retry tells ProcessSettings to reset myUserResponse once it has transferred the
				// settings.
				myUserResponse = DialogResult.Retry;
				ProcessSettings(false);
				Proceed = true;
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				myUserResponse = DialogResult.Cancel;
				Close();
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Opens HelpTag within the file set by ConfigureHelp, with the owner form as the
				// parent window.
				Help.ShowHelp(Owner, helpPro.HelpNamespace, HelpTag);
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}
		}

		#endregion


		#region Private Functions


		private void OkChanges()
		{
			try
			{
				myUserResponse = DialogResult.OK;
				ProcessSettings(false);
				Proceed = true;
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}
		}

		private void ButtonsReposition()
		{
			try
			{
				// Right-aligns the buttons with 10-pixel gaps. For example, with a 538-wide panel
				// and 75-wide buttons, Cancel goes to 538-85=453.
				buttonCancel.Left = panelBottom.Width - (buttonCancel.Width + 10);
				if (buttonCancel.Left < 0) buttonCancel.Left = 0;
				// The gap between Cancel and the group's right edge is 538-(453+75)=10, so Apply
				// goes to 453-(75+10)=368.
				buttonApply.Left = buttonCancel.Left - (buttonApply.Width + (groupButtons.Width - (buttonCancel.Left + buttonCancel.Width)));
				// The Apply-to-Cancel gap is 453-(368+75)=10, so OK goes to 368-85=283.
				buttonOK.Left = buttonApply.Left - (buttonOK.Width + (buttonCancel.Left - (buttonApply.Left + buttonApply.Width)));
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}
		}

		/// <summary>
		/// Subscribed to the control's ButtonsOnDelegate on Load; this is the only place here that
		/// enables Apply.
		/// </summary>
		private void ButtonsOn(object sender, System.EventArgs e)
		{
			try
			{
				buttonApply.Enabled = true;
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}
		}

		public void ButtonsOff()
		{
			try
			{
				buttonApply.Enabled = false;
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}
		}

		private void treeSettings_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			try
			{
				// e.Node.Index is the node's position among its siblings, so a child node and a
				// top-level node can yield the same TabIndex.
				if (myTarget.Controls.Count > 0)
					myTarget.Controls[0].TabIndex = e.Node.Index;
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}
		}
		#endregion


		#region ApplicationResources
		/// <summary>
		/// Returns the default when the lookup gives null, an empty string or throws; in the last
		/// case the error is reported first.
		/// </summary>
		string GetResource(string resourceName, string resourceDefault)
		{
			string strResult = resourceDefault;
			try
			{
				string strResource = "";
				strResource = ACR.PRIVONO.Sites.Site.RM.GetString(resourceName, ACR.PRIVONO.Sites.Site.CI);
				if (strResource != null && strResource.Length > 0)
					strResult = strResource;
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}

			return strResult;
		}

		void LoadResources()
		{
			try
			{
				// These lookups use no fallback, unlike GetResource.
				this.Text = ACR.PRIVONO.Sites.Site.RM.GetString("SiteDisplay", ACR.PRIVONO.Sites.Site.CI);

				buttonApply.Text = ACR.PRIVONO.Sites.Site.RM.GetString("buttonApply", ACR.PRIVONO.Sites.Site.CI);
				buttonCancel.Text = ACR.PRIVONO.Sites.Site.RM.GetString("buttonCancel", ACR.PRIVONO.Sites.Site.CI);
				buttonOK.Text = ACR.PRIVONO.Sites.Site.RM.GetString("buttonOK", ACR.PRIVONO.Sites.Site.CI);
				buttonHelp.Text = ACR.PRIVONO.Sites.Site.RM.GetString("buttonHelp", ACR.PRIVONO.Sites.Site.CI);
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}
		}
		#endregion


		#region Help Functions

		void ConfigureHelp(string defaultName)
		{
			try
			{
				// The result is the help directory path followed by the file name.
				helpPro.HelpNamespace = TRPublic.Preferences.PathToHelpFiles() + GetResource("HelpFile", defaultName);
			}
			catch(Exception ex)
			{
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, TRPublic.OutputKey.Forms, true, false);
			}
		}
		#endregion
	}
}
