/*
 * Shows a dialog where the user picks, and in one mode orders, the logger types to scan for on a
 * single connection, then stores that choice. The caller sets ConnType, SiteName and ScanOption
 * before the form loads, because the Load handler and the event handlers read them. On load,
 * LoadGridInfo finds the connection's preferred-loggers entry, and LoadEntryInfo and
 * AddDriverHolder turn it into SiteDriverHolder controls, which LoadLoggerDriverInfo puts into
 * panelDrivers. Holder events are posted back through BeginInvoke to handlers that reorder or
 * deselect holders or accept the dialog. ProcessInputs reads the selected holders in on-screen
 * order into PreferredList and writes defaults to the matching connection. Every method catches
 * its own exceptions and reports them through PromptErrorMsg instead of throwing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.Reflection;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRDrivers;

namespace ACR.PRIVONO.Sites
{
	/// <summary>
	/// Modal selector form; after it closes, the caller reads DialogResponse, PreferredList and
	/// IsAppliedDefaults.
	/// </summary>
	public class SiteDriverSelector : System.Windows.Forms.Form
	{
		#region Member_Variables

		private System.ComponentModel.IContainer components;
        private HelpProvider helpPro;
        private PictureBox pictureTop;
        private Panel panelBottom;
        private GroupBox groupButtons;
        private Button buttonCancel;
        private Button buttonHelp;
        private Panel panelCenter;
        private Button buttonApply;
        private Button buttonOK;
        private Panel panelDrivers;
        private Panel panelOptions;
        private ImageList imagesDrivers;
		private ImageList imagesDriverLogos;
        private CheckBox checkDoNotShow;
        private CheckBox checkDoNotSave;
        private Label labelSelectionTitle;
        private ToolTip toolTip1;

		// Member variables
		private SiteScanOptionsKey m_ScanOption = SiteScanOptionsKey.ShowOnlySelected;
		/// <summary>
		/// Exposed through ConnectionDriverHolder but never assigned or read by this form itself.
		/// </summary>
		private SiteDriverHolder m_ConnectionDriverHolder = null;
		/// <summary>
		/// Connection driver type; it is compared case-insensitively against default-app entries,
		/// connections and each logger's connection type string.
		/// </summary>
		private string m_ConnType = "";
		/// <summary>
		/// User-given connection name; together with ConnType it picks which connection's settings
		/// are read and written.
		/// </summary>
		private string m_SiteName = "";
		/// <summary>
		/// Starts as Cancel, so closing through Cancel reports Cancel; only OK or a double-click on
		/// a holder sets it to OK.
		/// </summary>
		private System.Windows.Forms.DialogResult m_DialogResponse = System.Windows.Forms.DialogResult.Cancel;
		/// <summary>
		/// Becomes true once ProcessInputs has found a matching connection and written preferred
		/// loggers or the scan option to it.
		/// </summary>
		private bool m_IsAppliedDefaults = false;
		/// <summary>
		/// Holder controls in load order; it stays null until LoadLoggerDriverInfo runs.
		/// </summary>
		private SiteDriverHolder[] m_LoggerDriverHolders = null;
		/// <summary>
		/// Hash keys of the selected loggers in display order, rebuilt on each ProcessInputs call
		/// and empty when nothing is selected.
		/// </summary>
		private ArrayList m_PreferredList = new ArrayList();

		#endregion Member_Variables	

		#region Properties

		public SiteDriverHolder ConnectionDriverHolder
		{
			get
			{ return m_ConnectionDriverHolder; }
			set
			{ m_ConnectionDriverHolder = value; }
		}
		public string ConnType
		{
			get
			{ return m_ConnType; }
			set
			{ m_ConnType = value; }
		}
		public System.Windows.Forms.DialogResult DialogResponse
		{
			get
			{ return m_DialogResponse; }
			set
			{ m_DialogResponse = value; }
		}
		public bool IsAppliedDefaults
		{
			get
			{ return m_IsAppliedDefaults; }
			set
			{ m_IsAppliedDefaults = value; }
		}
		public SiteDriverHolder[] LoggerDriverHolders
		{
			get
			{ return m_LoggerDriverHolders; }
			set
			{ m_LoggerDriverHolders = value; }
		}
		public ArrayList PreferredList
		{
			get
			{ return m_PreferredList; }
			set
			{ m_PreferredList = value; }
		}
		public SiteScanOptionsKey ScanOption
		{
			get
			{ return m_ScanOption; }
			set
			{ m_ScanOption = value; }
		}
		public string SiteName
		{
			get
			{ return m_SiteName; }
			set
			{ m_SiteName = value; }
		}

		#endregion Properties

		#region Constructor_and_Destructor

		/// <summary>
		/// InitializeComponent has to run first, because LoadResources and ConfigureHelp read the
		/// control names, texts and helpPro that it creates.
		/// </summary>
		public SiteDriverSelector()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			LoadResources();
			// Used as the help file name when no "HelpFile" resource text is found.
			ConfigureHelp("TRS2.chm");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released on an explicit dispose; the base class then
			// disposes the form and its controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion Constructor_and_Destructor

		#region Windows_Form_Designer_generated_code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SiteDriverSelector));
            this.helpPro = new System.Windows.Forms.HelpProvider();
            this.pictureTop = new System.Windows.Forms.PictureBox();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.groupButtons = new System.Windows.Forms.GroupBox();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelCenter = new System.Windows.Forms.Panel();
            this.panelDrivers = new System.Windows.Forms.Panel();
            this.labelSelectionTitle = new System.Windows.Forms.Label();
            this.panelOptions = new System.Windows.Forms.Panel();
            this.checkDoNotShow = new System.Windows.Forms.CheckBox();
            this.checkDoNotSave = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imagesDrivers = new System.Windows.Forms.ImageList(this.components);
            this.imagesDriverLogos = new System.Windows.Forms.ImageList(this.components);
            this.panelBottom.SuspendLayout();
            this.groupButtons.SuspendLayout();
            this.panelCenter.SuspendLayout();
            this.panelOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureTop
            // 
            this.pictureTop.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.pictureTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureTop.Image")));
            this.pictureTop.Location = new System.Drawing.Point(0, 0);
            this.pictureTop.Name = "pictureTop";
            this.pictureTop.Size = new System.Drawing.Size(474, 15);
            this.pictureTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureTop.TabIndex = 23;
            this.pictureTop.TabStop = false;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.groupButtons);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 407);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(474, 48);
            this.panelBottom.TabIndex = 24;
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
            this.groupButtons.Size = new System.Drawing.Size(474, 48);
            this.groupButtons.TabIndex = 4;
            this.groupButtons.TabStop = false;
            // 
            // buttonHelp
            // 
            this.buttonHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonHelp.Location = new System.Drawing.Point(8, 16);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.TabIndex = 3;
            this.buttonHelp.Text = "&Help";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCancel.Location = new System.Drawing.Point(376, 16);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonApply.Location = new System.Drawing.Point(288, 16);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.TabIndex = 1;
            this.buttonApply.Text = "&Apply";
            this.buttonApply.Visible = false;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonOK.Location = new System.Drawing.Point(200, 16);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelCenter
            // 
            this.panelCenter.AutoScroll = true;
            this.panelCenter.BackColor = System.Drawing.SystemColors.Control;
            this.panelCenter.Controls.Add(this.panelDrivers);
            this.panelCenter.Controls.Add(this.labelSelectionTitle);
            this.panelCenter.Controls.Add(this.panelOptions);
            this.panelCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCenter.Location = new System.Drawing.Point(0, 15);
            this.panelCenter.Name = "panelCenter";
            this.panelCenter.Size = new System.Drawing.Size(474, 392);
            this.panelCenter.TabIndex = 25;
            // 
            // panelDrivers
            // 
            this.panelDrivers.AutoScroll = true;
            this.panelDrivers.BackColor = System.Drawing.SystemColors.Control;
            this.panelDrivers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDrivers.Location = new System.Drawing.Point(0, 32);
            this.panelDrivers.Name = "panelDrivers";
            this.panelDrivers.Size = new System.Drawing.Size(474, 288);
            this.panelDrivers.TabIndex = 3;
            // 
            // labelSelectionTitle
            // 
            this.labelSelectionTitle.BackColor = System.Drawing.SystemColors.Control;
            this.labelSelectionTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelSelectionTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelSelectionTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSelectionTitle.Location = new System.Drawing.Point(0, 0);
            this.labelSelectionTitle.Name = "labelSelectionTitle";
            this.labelSelectionTitle.Size = new System.Drawing.Size(474, 32);
            this.labelSelectionTitle.TabIndex = 1;
            this.labelSelectionTitle.Text = "Select the type of logger to scan for.";
            this.labelSelectionTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelOptions
            // 
            this.panelOptions.BackColor = System.Drawing.SystemColors.Control;
            this.panelOptions.Controls.Add(this.checkDoNotShow);
            this.panelOptions.Controls.Add(this.checkDoNotSave);
            this.panelOptions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOptions.Location = new System.Drawing.Point(0, 320);
            this.panelOptions.Name = "panelOptions";
            this.panelOptions.Size = new System.Drawing.Size(474, 72);
            this.panelOptions.TabIndex = 4;
            // 
            // checkDoNotShow
            // 
            this.checkDoNotShow.BackColor = System.Drawing.SystemColors.Control;
            this.checkDoNotShow.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkDoNotShow.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkDoNotShow.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkDoNotShow.Location = new System.Drawing.Point(0, 36);
            this.checkDoNotShow.Name = "checkDoNotShow";
            this.checkDoNotShow.Size = new System.Drawing.Size(474, 36);
            this.checkDoNotShow.TabIndex = 12;
            this.checkDoNotShow.Text = "Do not show this form again for this connection.";
            this.checkDoNotShow.CheckedChanged += new System.EventHandler(this.checkDoNotShow_CheckedChanged);
            // 
            // checkDoNotSave
            // 
            this.checkDoNotSave.BackColor = System.Drawing.SystemColors.Control;
            this.checkDoNotSave.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkDoNotSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkDoNotSave.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkDoNotSave.Location = new System.Drawing.Point(0, 0);
            this.checkDoNotSave.Name = "checkDoNotSave";
            this.checkDoNotSave.Size = new System.Drawing.Size(474, 36);
            this.checkDoNotSave.TabIndex = 13;
            this.checkDoNotSave.Text = "Do not save settings.";
            this.checkDoNotSave.Visible = false;
            this.checkDoNotSave.CheckedChanged += new System.EventHandler(this.checkDoNotSave_CheckedChanged);
            // 
            // imagesDrivers
            // 
            this.imagesDrivers.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imagesDrivers.ImageSize = new System.Drawing.Size(128, 64);
            this.imagesDrivers.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // imagesDriverLogos
            // 
            this.imagesDriverLogos.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imagesDriverLogos.ImageSize = new System.Drawing.Size(192, 64);
            this.imagesDriverLogos.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // SiteDriverSelector
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(474, 455);
            this.ControlBox = false;
            this.Controls.Add(this.panelCenter);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.pictureTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.helpPro.SetHelpKeyword(this, "introductiontouserinterface.htm");
            this.helpPro.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SiteDriverSelector";
            this.helpPro.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Logger Scanning Selection";
            this.Load += new System.EventHandler(this.SiteDriverSelector_Load);
            this.panelBottom.ResumeLayout(false);
            this.groupButtons.ResumeLayout(false);
            this.panelCenter.ResumeLayout(false);
            this.panelOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion Windows_Form_Designer_generated_code

		#region Event_Handlers

		private void SiteDriverSelector_Load(object sender, 
            System.EventArgs e)
        {
            try
            {
                // Apply and DoNotSave are hidden by the designer, so OK moves into Apply's slot,
                // DoNotShow takes DoNotSave's spot, and the options panel shrinks by one checkbox
                // height (72 - 36 = 36).
                this.buttonOK.Left = this.buttonApply.Left;
                this.checkDoNotShow.Top = this.checkDoNotSave.Top;
                this.panelOptions.Height -= this.checkDoNotSave.Height;

                // The first list is passed to LoadGridInfo but never filled; only loggerDriverList
                // receives holders.
                ArrayList connectionDriverList = new ArrayList();
                ArrayList loggerDriverList = new ArrayList();
                LoadGridInfo(ref connectionDriverList, ref loggerDriverList);
                // LoggerDriverHolders stays null when no logger entries were found; GetSelectedDrivers
                // allows for that, the other methods that walk it run only from holder events.
                if (loggerDriverList != null && loggerDriverList.Count > 0)
                {
                    LoadLoggerDriverInfo(loggerDriverList);
                    // Runs only after the holders are in panelDrivers, so each holder can set its
                    // arrow pictures against its final place.
                    SetDriversUpDownImages();
                }

            }

            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, 
                    MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.MsgBoxOnly, true, false);
            }
        }

		private void buttonHelp_Click(object sender, 
            System.EventArgs e)
        {
            try
            {
                // Opens the help file set by ConfigureHelp at the keyword given to helpPro for
                // this form, with the owning form as parent.
                Help.ShowHelp(this.Owner, this.helpPro.HelpNamespace, 
                    this.helpPro.GetHelpKeyword(this));
            }

            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, 
                    MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.MsgBoxOnly, true, false);
            }
        }


		private void buttonOK_Click(object sender, 
            System.EventArgs e)
		{
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // Set before ProcessInputs; that method reports its own errors rather than
                // throwing, so the form still closes with OK if saving fails.
                DialogResponse = System.Windows.Forms.DialogResult.OK;
                this.ProcessInputs();
                this.Close();
            }

            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, 
                    MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.MsgBoxOnly, true, false);
            }

            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
		}


		private void buttonApply_Click(object sender, 
            System.EventArgs e)
        {
            try
            {
                this.ProcessInputs();
            }

            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, 
                    MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.MsgBoxOnly, true, false);
            }
        }

		private void buttonCancel_Click(object sender, 
            System.EventArgs e)
		{

            try
            {
                // Leaves DialogResponse at its Cancel default and writes no settings.
                this.Close();
            }

            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, 
                    MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.MsgBoxOnly, true, false);
            }
		}

		private void checkDoNotSave_CheckedChanged(object sender, 
            System.EventArgs e)
        {
            try
            {
                // Apply is disabled only when settings would not be saved and the form would still
                // show next time; for example, DoNotSave checked with DoNotShow unchecked gives
                // false.
                this.buttonApply.Enabled = (!this.checkDoNotSave.Checked || 
                    this.checkDoNotShow.Checked);
            }

            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, 
                    MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.MsgBoxOnly, true, false);
            }
        }


		private void checkDoNotShow_CheckedChanged(object sender, 
            System.EventArgs e)
        {
            try
            {
                // The same rule as the DoNotSave handler, re-run because either checkbox can
                // change the outcome.
                this.buttonApply.Enabled = (!this.checkDoNotSave.Checked || 
                    this.checkDoNotShow.Checked);
            }

            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, 
                    MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.MsgBoxOnly, true, false);
            }
        }


		#endregion Event_Handlers

		#region Methods

		/// <summary>
		/// Fills loggerDriverList from the preferred-loggers entry stored in this connection's
		/// AppInfo XML.
		/// </summary>
		private void LoadGridInfo(ref ArrayList connectionDriverList, 
            ref ArrayList loggerDriverList)
		{
			try
			{
                ArrayList connectionList = ACR.PRIVONO.Sites.Site.SiteSingleton.GetSites(true);
                ArrayList defaultAppList = ACR.PRIVONO.Sites.Site.SiteSingleton.GetDefaultAppList();

                string driverType = "";
                // Only the first default-app entry whose type (element 1) matches ConnType is
                // used; the break at the end of the if ends the outer loop.
                for (int i = 0; i < defaultAppList.Count; i++)
				{
                    ArrayList oldEntryList = new ArrayList();
                    ArrayList transList = new ArrayList();
                    string[] oldFileInfo = { "", "", "" };
                    XmlDocument oldDoc = new XmlDocument();
                    ArrayList oldNodeList = new ArrayList();
                    bool haveOldEntries = false;
                    string[] sArray = (string[])defaultAppList[i];

                    driverType = sArray[1];
                    if (driverType.ToUpper() == this.ConnType.ToUpper())
					{
                        oldEntryList = ACR.PRIVONO.Sites.Site.SiteSingleton.
                            InfoDefaultAppAndDeviceList(driverType);

						// When default entries exist for this driver type, the first entry's XML
						// is parsed into reference nodes, and the connection's own nodes are later
						// matched and translated against them.
						if (oldEntryList.Count > 0)
						{
							transList = ACR.PRIVONO.Sites.Site.SiteSingleton.GetInfoTranslateList(
							    "App", TabKey.App);

                            oldFileInfo = (string[])oldEntryList[0];
							// Element 0 of the first default entry holds an XML string, and its
							// first child node is the root handed to NodeParser.
							oldDoc.LoadXml(oldFileInfo[0]);
							ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref oldNodeList, 
                                oldDoc.ChildNodes[0], 0);
							haveOldEntries = true;
                        }

						for (int j = 0; j < connectionList.Count; j++)
						{
							SConnection connection = (SConnection)connectionList[j];
							// Both the driver type and the user name are compared
							// case-insensitively, so "Site1" and "SITE1" are the same connection.
							if (connection.DriverType.ToUpper() == this.ConnType.ToUpper() && 
                                connection.NameFromUser.ToUpper() == this.SiteName.ToUpper())
							{
								// Load connection's specific drivers.
								XmlDocument thisDoc = new XmlDocument();
								ArrayList nodeList = new ArrayList();
								ArrayList fileEntryList = new ArrayList();
								thisDoc.LoadXml(connection.AppInfo);
								ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref nodeList, 
                                    thisDoc.ChildNodes[0], 0);

								// With no default entries, the connection's parsed nodes are used
								// directly, with no matching or translation.
								if (haveOldEntries)
								{
									fileEntryList = ACR.PRIVONO.Sites.Site.SiteSingleton.MatchEntryInfo(
									    oldNodeList, nodeList);
									fileEntryList = ACR.PRIVONO.Sites.Site.SiteSingleton.TranslateEntryInfo(
									    fileEntryList, transList);
								}
								else
								{
									fileEntryList = nodeList;
								}
								for (int k = 0; k < fileEntryList.Count; k++)
								{
									EntryInfo ei = (EntryInfo)fileEntryList[k];
									// Only the first entry tagged as preferred loggers is loaded
									// for a connection; later ones are ignored.
									if (ei.TagName == ACR.PRIVONO.Sites.Site.SiteSingleton.
                                        PreferredLoggersTag)
									{
										this.LoadEntryInfo(ref loggerDriverList, ei);
										break;
									}
								}
							}
						}
						break;
					}
				}
			}
			catch (System.Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, 
				    System.Reflection.MethodInfo.GetCurrentMethod().Name ,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name ,
				    OutputKey.MsgBoxOnly, true, false);
			}
		}


		/// <summary>
		/// Builds holders from eiInput.Options, the comma list of offered logger types, and
		/// eiInput.Value, the comma list of chosen types in order. If Options is empty, nothing is
		/// added, even when Value has entries.
		/// </summary>
		private void LoadEntryInfo(ref System.Collections.ArrayList driverList, 
            EntryInfo eiInput)
		{
			try
			{
				bool didFirstEntry = false;
                if (eiInput.Options.Length > 0)
                {
                    string driverTypeString = "";
                    ArrayList loadedList = new ArrayList();
					string[] stemp = eiInput.Options.Split(',');
					// First pass: chosen names that also appear in Options are added in Value
					// order. For example, Options "A, B, C" and Value "C, A" give C and then A,
					// and C alone starts selected unless ScanOption is ShowAllInOrder, where both
					// start selected.
					if (eiInput.Value.Length > 0)
					{
						string[] ftemp = eiInput.Value.Split(',');
						for (int i = 0; i < ftemp.Length; i++)
						{
							// Entries are trimmed before the case-insensitive comparison, so " a"
							// in Value matches "A" in Options.
							ftemp[i] = ftemp[i].Trim();
							for (int j = 0; j < stemp.Length; j++)
							{
								stemp[j] = stemp[j].Trim();
								if (ftemp[i].ToUpper() == stemp[j].ToUpper())
								{
									driverTypeString = ftemp[i];
									if (TRDriver.TRDriverSingleton.LoggerDriversHash.
                                        ContainsKey(driverTypeString))
									{
										driverTypeString = (string)TRDriver.TRDriverSingleton.
                                            LoggerDriversHash[driverTypeString];
									}
                                    if (this.ScanOption != 
                                        SiteScanOptionsKey.ShowAllInOrder)
									{
										this.AddDriverHolder(ref driverList, 
                                            ftemp[i], false, !didFirstEntry);
									}
									else
									{
										this.AddDriverHolder(ref driverList, 
                                            ftemp[i], false, true);
									}
									didFirstEntry = true;
									// Stored in upper case so the second pass can compare against
									// Options without regard to case.
									loadedList.Add(ftemp[i].ToUpper());
									break;
								}
							}
						}
					}
					// Second pass: every offered name not loaded in the first pass is added
					// unselected after the chosen ones; in the example above, B is added last.
					for (int i = 0; i < stemp.Length; i++)
					{
						bool isLoaded = false;
						stemp[i] = stemp[i].Trim();
						for (int j = 0; j < loadedList.Count; j++)
						{
							if (stemp[i].ToUpper() == (string)loadedList[j])
							{
								isLoaded = true;
								break;
							}
						}
						if (!isLoaded)
						{
							driverTypeString = stemp[i];
							if (TRDriver.TRDriverSingleton.LoggerDriversHash.
                                ContainsKey(driverTypeString))
							{
							    driverTypeString = (string)TRDriver.TRDriverSingleton.
                                    LoggerDriversHash[driverTypeString];
							}
							// The holder is named with the raw option text; the mapped
							// driverTypeString is not passed on.
							this.AddDriverHolder(ref driverList, 
                                stemp[i], false, false);
						}
					}
				}
			}
			catch (System.Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, 
				    System.Reflection.MethodInfo.GetCurrentMethod().Name ,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name ,
				    OutputKey.MsgBoxOnly, true, false);
			}
		}

		/// <summary>
		/// Creates holders for loggerTypeName and appends them to driverList. isConn true builds a
		/// single non-selectable holder for the connection itself, using connection images.
		/// </summary>
		private void AddDriverHolder(ref ArrayList driverList, 
            string loggerTypeName, bool isConn, bool isSelected)
		{
			try
			{
				string connName = this.ConnType;

				if (isConn)
				{
					SiteDriverHolder node = new SiteDriverHolder();
					node.DriverHolder.Name = connName;
                    int iconIndex = ACR.PRIVONO.Sites.Site.SiteSingleton.GetConnectionImageIndex(connName, 
                        BaseConnectionImageIndexKey.DisplaySmall);
					node.DriverImage.Image = Preferences.PrefsSingleton.ImageListDrivers.Images[iconIndex];
                    int iconLogoIndex = ACR.PRIVONO.Sites.Site.SiteSingleton.GetConnectionImageIndex(connName, 
                        BaseConnectionImageIndexKey.BottomLogo);
					node.DriverLogoImage.Image = Preferences.PrefsSingleton.ImageListDriverLogos.Images[iconLogoIndex];
					node.DriverUpDownHolder.Visible = false;
					node.IsSelectable = false;
					driverList.Add(node);
				}
				else
				{
					// A holder is made for each default logger whose connection type matches
					// ConnType and whose own type matches loggerTypeName; a name with no such
					// logger adds nothing.
					foreach (BaseLogger lgr in TRDriver.TRDriverSingleton.DefaultLoggers)
					{
                        if (connName.ToUpper() == lgr.BConnection.PlugInInfo.TypeString.ToUpper() &&
                            loggerTypeName.ToUpper() == lgr.PlugInInfo.TypeString.ToUpper())
                        {
                            SiteDriverHolder node = new SiteDriverHolder(isSelected, this.ScanOption);
                            node.DriverHolder.Name = loggerTypeName;
                            // These subscriptions are how the holder reports double-click, move
                            // and selection changes back to this form.
                            node.HolderDoubleClicked += new SiteDriverHolder.HolderDoubleClickedHandler(DriverDoubleClicked);
                            node.HolderMoved += new SiteDriverHolder.HolderMovedHandler(DriverMoved);
                            node.HolderSelectionChanged += new SiteDriverHolder.HolderSelectionChangedHandler(DriverSelectionChanged);
                            int iconIndex = ACR.PRIVONO.Sites.Site.SiteSingleton.
                                GetLoggerImageIndex(loggerTypeName,
                                BaseLoggerImageIndexKey.DisplaySmall);
                            // The image indexes come from the Site helper and select entries in
                            // the shared Preferences image lists, not in this form's own image
                            // lists.
                            node.DriverImage.Image = Preferences.PrefsSingleton.
                                ImageListDrivers.Images[iconIndex];
                            int iconLogoIndex = ACR.PRIVONO.Sites.Site.SiteSingleton.
                                GetLoggerImageIndex(loggerTypeName,
                                BaseLoggerImageIndexKey.BottomLogo);
                            node.DriverLogoImage.Image = Preferences.PrefsSingleton.ImageListDriverLogos.Images[iconLogoIndex];
                            node.IsSelectable = true;
                            // Up/down arrows show only in ShowAllInOrder, the only mode where
                            // order matters for several selections.
                            if (this.ScanOption == SiteScanOptionsKey.ShowAllInOrder)
                            {
                                node.DriverUpDownHolder.Visible = true;
                            }
                            else
                            {
                                node.DriverUpDownHolder.Visible = false;
                            }
                            driverList.Add(node);
                        }
					}
				}
			}
			catch (System.Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, 
				    System.Reflection.MethodInfo.GetCurrentMethod().Name ,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name ,
				    OutputKey.MsgBoxOnly, true, false);
			}
		}

		/// <summary>
		/// Copies the holders into LoggerDriverHolders and adds their controls to panelDrivers,
		/// which contains nothing else.
		/// </summary>
		private void LoadLoggerDriverInfo(ArrayList driverList)
		{
			try
			{
				this.LoggerDriverHolders = new SiteDriverHolder[driverList.Count];
				for (int i = 0; i < driverList.Count; i++)
				{
					this.LoggerDriverHolders[i] = (SiteDriverHolder)driverList[i];
					this.panelDrivers.Controls.Add(
                        this.LoggerDriverHolders[i].DriverHolder);
					// BringToFront gives each new control child index 0, so the first-loaded
					// holder ends up with the highest index; for C, A, B the indexes become C=2,
					// A=1, B=0.
					this.LoggerDriverHolders[i].DriverHolder.BringToFront();
				}
			}
			catch (System.Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, 
				    System.Reflection.MethodInfo.GetCurrentMethod().Name ,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name ,
				    OutputKey.MsgBoxOnly, true, false);
			}
		}

        /// <summary>
        /// Collects the selected holders in display order, converts each name to its key in
        /// LoggerDriversHash, and saves the result.
        /// </summary>
        private void ProcessInputs()
		{
			try
			{
                ArrayList selectedDriversList = new ArrayList();
                ArrayList preferredList = new ArrayList();
                string decodedList = "";

                // GetSelectedDrivers returns nothing, and does not throw, when no holders were
                // loaded.
                this.GetSelectedDrivers(ref selectedDriversList);
                if (selectedDriversList != null &&
                    selectedDriversList.Count > 0)
				{
					for (int i = 0; i < selectedDriversList.Count; i++)
					{
						string theDriver = (string)selectedDriversList[i];
						if (theDriver != null &&
                            theDriver.Length > 0)
						{
							// GetHashKeyFromValue finds the key whose value equals the holder
							// name; selected "X" and "Y" with keys kx and ky build "kx, ky, ", and
							// the trailing ", " is then cut off.
							decodedList = decodedList +
                                ACR.PRIVONO.Sites.Site.SiteSingleton.GetHashKeyFromValue(
                                TRDriver.TRDriverSingleton.LoggerDriversHash,
                                theDriver) + ", ";
							preferredList.Add(ACR.PRIVONO.Sites.Site.SiteSingleton.GetHashKeyFromValue(
                                TRDriver.TRDriverSingleton.LoggerDriversHash,
                                theDriver));
						}
					}
					if (decodedList.Length > 0 &&
                        decodedList.EndsWith(", "))
					{
						decodedList = decodedList.Remove(decodedList.Length - 2, 2);
					}
				}
				// Replaced even when nothing is selected, so callers then see an empty list.
				this.PreferredList = preferredList;

				if (!this.checkDoNotSave.Checked)
				{
					// This runs even with an empty decodedList, so a confirmed empty selection is
					// stored as well.
					this.SetAsPreferredDefaults(decodedList);
				}
				if (this.checkDoNotShow.Checked)
				{
					// The enum's numeric value is written as text; the option is only set, never
					// cleared, from this form.
					this.SetAsScanOptionsDefaults(
                        ((int)SiteScanOptionsKey.DoNotShow).ToString());
				}
			}
			catch (System.Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, 
				    System.Reflection.MethodInfo.GetCurrentMethod().Name ,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name ,
				    OutputKey.MsgBoxOnly, true, false);
			}
		}

		/// <summary>
		/// Writes preferredValue into the AppInfo of the first connection matching ConnType and
		/// SiteName, and marks IsAppliedDefaults.
		/// </summary>
		private void SetAsPreferredDefaults(string preferredValue)
		{
			try
			{
				ArrayList connectionList = ACR.PRIVONO.Sites.Site.SiteSingleton.GetSites(true);
				for (int i = 0; i < connectionList.Count; i++)
				{
					SConnection connection = (SConnection)connectionList[i];
					if (connection.DriverType.ToUpper() == this.ConnType.ToUpper() && 
                        connection.NameFromUser.ToUpper() == this.SiteName.ToUpper())
					{
						// Set before the write call, so it is already true if
						// SetPreferredLoggersEdit fails and its exception is caught below.
						this.IsAppliedDefaults = true;
						ACR.PRIVONO.Sites.Site.SiteSingleton.SetPreferredLoggersEdit(preferredValue, 
						    connection.AppInfo, connection.DriverType, 
                            connection.NameFromUser);
						break;
					}
				}
			}
			catch (System.Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, 
				    System.Reflection.MethodInfo.GetCurrentMethod().Name ,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name ,
				    OutputKey.MsgBoxOnly, true, false);
			}
		}

        /// <summary>
        /// Same lookup as SetAsPreferredDefaults, but it writes the scan-option setting instead.
        /// </summary>
        private void SetAsScanOptionsDefaults(string scanOptionValue)
		{
			try
			{
				ArrayList connectionList = ACR.PRIVONO.Sites.Site.SiteSingleton.GetSites(true);
				for (int i = 0; i < connectionList.Count; i++)
				{
					SConnection connection = (SConnection)connectionList[i];
					if (connection.DriverType.ToUpper() == this.ConnType.ToUpper() && 
                        connection.NameFromUser.ToUpper() == this.SiteName.ToUpper())
					{
						this.IsAppliedDefaults = true;
						ACR.PRIVONO.Sites.Site.SiteSingleton.SetScanOptionsSettingEdit(scanOptionValue, 
						    connection.AppInfo, connection.DriverType, 
                            connection.NameFromUser);
						break;
					}
				}
			}
			catch (System.Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, 
				    System.Reflection.MethodInfo.GetCurrentMethod().Name ,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name ,
				    OutputKey.MsgBoxOnly, true, false);
			}
		}

        private void DriverDoubleClicked(string driverTypeName)
		{
			try
			{
				DriverDoubleClickedDelegate myDD = 
                    new DriverDoubleClickedDelegate(
					this.DriverDoubleClickedHandler);
				// BeginInvoke posts the handler to the form's message queue, so closing the form
				// happens after the holder's own event code has returned.
				this.BeginInvoke(myDD, new object[] {driverTypeName});
			}
			catch (System.Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, 
				    System.Reflection.MethodInfo.GetCurrentMethod().Name ,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name ,
				    OutputKey.MsgBoxOnly, true, false);
			}
		}

        private void DriverMoved(string driverTypeName, bool isMovedUp)
		{
			try
			{
				DriverMovedDelegate myDM = new DriverMovedDelegate(
					this.DriverMovedHandler);
				// Posted rather than called directly, so the holder controls are reordered only
				// after the raising holder's event returns.
				this.BeginInvoke(myDM, new object[] {driverTypeName, isMovedUp});
			}
			catch (System.Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, 
				    System.Reflection.MethodInfo.GetCurrentMethod().Name ,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name ,
				    OutputKey.MsgBoxOnly, true, false);
			}
		}

		/// <summary>
		/// Moves the named holder one step in panelDrivers' child order. A higher index comes
		/// earlier in GetSelectedDrivers, so "up" adds 1 and "down" subtracts 1. Returns true only
		/// if the index changed.
		/// </summary>
		private bool SetDriversChildIndex(string driverTypeName, bool isMovedUp)
		{
            bool didChange = false;
			try
			{
                int minControlIndex = 0;

                foreach (SiteDriverHolder holder in this.LoggerDriverHolders)
				{
					if (holder.DriverHolder.Name.ToUpper() == driverTypeName.ToUpper())
					{
                        int curControlIndex = holder.DriverHolder.Parent.Controls.
                            GetChildIndex(holder.DriverHolder, false);
                        int maxControlIndex = holder.DriverHolder.Parent.
                            Controls.Count - 1;

						if (isMovedUp)
						{
                            // Already at the top (the highest index, Count - 1), so the call does
                            // nothing and returns false.
                            if (curControlIndex >= maxControlIndex) break;

                            didChange = true;
							// move the selected panel up
                            holder.DriverHolder.Parent.Controls.
                                SetChildIndex(holder.DriverHolder, 
                                curControlIndex + 1);
							break;
						}
						else
						{
                            // Already at index 0, the last position, so nothing moves.
                            if (curControlIndex <= minControlIndex) break;

                            didChange = true;
							// move the selected panel down
                            holder.DriverHolder.Parent.Controls.
                                SetChildIndex(holder.DriverHolder, 
                                curControlIndex - 1);
							break;
						}
					}
				}
			}
			catch (System.Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, 
				    System.Reflection.MethodInfo.GetCurrentMethod().Name,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
				    OutputKey.MsgBoxOnly, true, false);
			}
            return didChange;
		}

		/// <summary>
		/// Asks every holder to update its up/down pictures; it is called after loading and after
		/// each move that actually changed the order.
		/// </summary>
		private void SetDriversUpDownImages()
		{
			try
			{
                foreach (SiteDriverHolder holder in this.LoggerDriverHolders)
				{
                    holder.ToggleUpDownPictures();
				}
			}
			catch (System.Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, 
				    System.Reflection.MethodInfo.GetCurrentMethod().Name,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
				    OutputKey.MsgBoxOnly, true, false);
			}
		}


        /// <summary>
        /// Posted through BeginInvoke like the other holder events, so deselecting the other
        /// holders happens after the clicked holder finishes its own update.
        /// </summary>
        private void DriverSelectionChanged(string driverTypeName)
        {
            try
            {
                DriverSelectionChangedDelegate myDSC = 
                    new DriverSelectionChangedDelegate(
                    this.DriverSelectionChangedHandler);
                this.BeginInvoke(myDSC, new object[] { driverTypeName });
            }
            catch (System.Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, 
                    System.Reflection.MethodInfo.GetCurrentMethod().Name,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.MsgBoxOnly, true, false);
            }
        }

        /// <summary>
        /// Gives single selection: every holder except the named one gets its normal back color and
        /// IsDisplaySelected false. The named holder's own state is left as the holder set it.
        /// </summary>
        private void SetSelectedDrivers(string driverTypeName)
		{
            try
            {
                foreach (SiteDriverHolder holder in this.LoggerDriverHolders)
				{
                    if (holder.DriverHolder.Name.ToUpper() != driverTypeName.ToUpper())
                    {
                        holder.SetHolderBackColor(false);
                        holder.IsDisplaySelected = false;
                    }
				}
			}
			catch (System.Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, 
				    System.Reflection.MethodInfo.GetCurrentMethod().Name,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
				    OutputKey.MsgBoxOnly, true, false);
			}
		}


		/// <summary>
		/// Walks child indexes from highest to lowest and appends each selected holder's name,
		/// which gives top-to-bottom display order. With C=2, A=1, B=0 and C and A selected, the
		/// result is C, A.
		/// </summary>
		private void GetSelectedDrivers(ref ArrayList selectedDriversList)
		{
			try
			{
                if (this.LoggerDriverHolders == null) return;
                for (int i = this.LoggerDriverHolders.Length; i > 0; i--)
				{
					foreach (SiteDriverHolder holder in this.LoggerDriverHolders)
					{
						// Each pass looks for the one holder at index i - 1; this relies on
						// panelDrivers holding only the holder controls, so the indexes run 0 to
						// Length - 1.
						if (holder.DriverHolder.Parent.Controls.GetChildIndex(
                            holder.DriverHolder, false) == i - 1)
						{
							if (holder.IsDisplaySelected)
							{
								selectedDriversList.Add(holder.DriverHolder.Name);
							}
							break;
						}
					}
				}
			}
			catch (System.Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, 
				    System.Reflection.MethodInfo.GetCurrentMethod().Name,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
				    OutputKey.MsgBoxOnly, true, false);
			}
		}


        /// <summary>
        /// Returns the text stored under resourceName, or resourceDefault when the lookup gives
        /// null or empty text or throws.
        /// </summary>
        private string GetResource(string resourceName, string resourceDefault)
        {
            string resEntry = resourceDefault;

            try
            {
                string thisString = "";

                thisString = ACR.PRIVONO.Sites.Site.RM.GetString(resourceName, ACR.PRIVONO.Sites.Site.CI);
                if (thisString != null &&
                    thisString.Length > 0)
                {
                    resEntry = thisString;
                }
            }
            catch (System.Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.MsgBoxOnly, true, false);
            }
            return resEntry;
        }

        // Method LoadResources
        // This method loads the Resource entries into the forms components
        private void LoadResources()
        {
            try
            {
                // Each control's Name is the resource key, and its designer text is the fallback.
                this.Text = GetResource(this.Name, this.Text);

                this.labelSelectionTitle.Text = GetResource(
                    this.labelSelectionTitle.Name, 
                    this.labelSelectionTitle.Text);
                this.checkDoNotSave.Text = GetResource(
                    this.checkDoNotSave.Name, 
                    this.checkDoNotSave.Text);
                this.checkDoNotShow.Text = GetResource(
                    this.checkDoNotShow.Name, 
                    this.checkDoNotShow.Text);
                this.buttonHelp.Text = GetResource(
                    this.buttonHelp.Name, 
                    this.buttonHelp.Text);
                this.buttonOK.Text = GetResource(
                    this.buttonOK.Name, 
                    this.buttonOK.Text);
                this.buttonApply.Text = GetResource(
                    this.buttonApply.Name, 
                    this.buttonApply.Text);
                this.buttonCancel.Text = GetResource(
                    this.buttonCancel.Name, 
                    this.buttonCancel.Text);
            }
            catch (System.Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.MsgBoxOnly, true, false);
            }
        }

        // Method ConfigureHelp
        // This method reads the Resource entry "HelpFile"
        // to set the name of this forms Help file.
        private void ConfigureHelp(string defaultName)
        {
            try
            {
                // The help path and file name are joined with no separator added between them.
                this.helpPro.HelpNamespace = Preferences.PathToHelpFiles() +
                    GetResource("HelpFile", defaultName);
            }
            catch (System.Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc,
                    MethodInfo.GetCurrentMethod().Name,
                    MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.MsgBoxOnly, true, false);
            }
        }

        #endregion Methods


        #region Delegates

        private delegate void DriverMovedDelegate(
            string driverTypeName, bool isMovedUp);
        /// <summary>
        /// Refreshes the arrow pictures only when SetDriversChildIndex reports that a holder
        /// actually moved, for example not when the top holder is moved up.
        /// </summary>
        private void DriverMovedHandler(string driverTypeName, bool isMovedUp)
		{
			try
			{
                if (this.SetDriversChildIndex(driverTypeName, isMovedUp))
                {
                    this.SetDriversUpDownImages();
                }
			}
			catch (System.Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, 
				    System.Reflection.MethodInfo.GetCurrentMethod().Name ,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name ,
				    OutputKey.MsgBoxOnly, true, false);
			}
		}

        private delegate void DriverSelectionChangedDelegate(string driverTypeName);
        private void DriverSelectionChangedHandler(string driverTypeName)
        {
            try
            {
                // In ShowAllInOrder several holders may stay selected, so the other holders are
                // not cleared.
                if (this.ScanOption != SiteScanOptionsKey.ShowAllInOrder)
                {
                    this.SetSelectedDrivers(driverTypeName);
                }
            }
            catch (System.Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, 
                    System.Reflection.MethodInfo.GetCurrentMethod().Name ,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name ,
                    OutputKey.MsgBoxOnly, true, false);
            }
        }

        private delegate void DriverDoubleClickedDelegate(string driverTypeName);
        private void DriverDoubleClickedHandler(string driverTypeName)
		{
			try
			{
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // Same path as the OK button: a double-click on a holder accepts its current
                // selection at once and closes the form.
                this.DialogResponse = System.Windows.Forms.DialogResult.OK;
                this.ProcessInputs();
                this.Close();
			}
			catch (System.Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, 
				    System.Reflection.MethodInfo.GetCurrentMethod().Name ,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name ,
				    OutputKey.MsgBoxOnly, true, false);
			}
            finally
            {
                // Restored even if ProcessInputs or Close fails, so the wait cursor does not stay
                // on.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        #endregion Delegates
	}
}
