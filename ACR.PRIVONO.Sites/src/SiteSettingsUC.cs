/*
 * Builds a site settings editor from XML held by the Site singleton, showing one page per settings
 * section. On Load, the default XML templates for the connection type are parsed with NodeParser,
 * merged with the site's stored entries through MatchEntryInfo, and translated. Each resulting
 * EntryInfo list becomes a GroupBox in panelHolder holding a prompt label and a two-column
 * C1FlexGrid. The caller's TreeView is then refilled with one node per GroupBox, and ToggleView
 * shows the page whose panel index matches. A value cell click opens a SiteInput dialog, and
 * changed values are written back into the row's EntryInfo before ButtonsOnDelegate is raised.
 * ProcessXmls walks the same GroupBoxes in panel order, turns each row's EntryInfo back into XML
 * text and passes it to the Site singleton to save.
 */
namespace ACR.PRIVONO.Sites
{
	/// <summary>
	/// SiteSettingsUC shows the current site properties and user defined settings. The structure of the
	/// user interface is defined by individual XML documents for each tab. The SiteSettingsUC uses
	/// a C1FlexGrid combined with additional controls to enable the user to set device and network
	/// specific settings. Instead of having to resort to site specific code, SiteSettingsUC relies wholly on the
	/// XML document to confer the configuration the site and its specific settings.
	/// </summary>
	public class SiteSettingsUC : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Prefix for network tag names: a tag that starts with this text (compared
		/// case-insensitively) and is longer than it carries a driver key in the rest, so a tag
		/// such as "NetworkListABC" yields the key "ABC".
		/// </summary>
		private const string NetworkXmlKey = "NetworkList";
		/// <summary>
		/// Separator inside Network values; it is shown as ", " in the grid, so a stored value
		/// "A|B" displays as "A, B".
		/// </summary>
		private const string NetworkXmlDelimiter = "|";
		/// <summary>
		/// Control codes at or above this value mark multi-entry rows. A click on such a row
		/// gathers every row with the same code into one dialog. On Device pages, rows whose code
		/// is exactly this value are hidden.
		/// </summary>
		private const int MultiEntryControl = 10;
		/// <summary>
		/// Grid columns: the label is column 0 and the value control column 1.
		/// </summary>
		private enum GridColumns { Control = 1 }
		/// <summary>
		/// Tree supplied by the caller; Load clears it and adds one node per GroupBox in panel
		/// order, so a node's index is the page index that ToggleView expects.
		/// </summary>
		private System.Windows.Forms.TreeView myTreeSettings;
		/// <summary>
		/// Raised with null event args after a dialog pass that changed at least one row value, so
		/// the host can react to unsaved edits.
		/// </summary>
		public event System.EventHandler ButtonsOnDelegate;
		/// <summary>
		/// The null check lets the event be raised when no handler is attached.
		/// </summary>
		protected virtual void ButtonsOnHandler(System.EventArgs e) {if (ButtonsOnDelegate != null) ButtonsOnDelegate(this, e);}
		/// <summary>
		/// Created hidden; the pages are GroupBoxes added to panelHolder, not tab pages.
		/// </summary>
		private System.Windows.Forms.TabControl tabHolder;
		private string m_ConnType = "";
		/// <summary>
		/// One icon index is appended each time a grid page is built, so entry n belongs to the
		/// GroupBox at panel index n.
		/// </summary>
		private System.Collections.ArrayList m_IconIndices = new System.Collections.ArrayList();
		private string m_PropertyTitle = "";
		private string m_SettingTitle = "";
		private string m_SiteName = "";
		/// <summary>
		/// Holds the docked GroupBoxes, one per page; their order is the page index shared by the
		/// tree nodes, IconIndices, ToggleView and ProcessXmls.
		/// </summary>
		private System.Windows.Forms.Panel panelHolder;
		private System.Windows.Forms.HelpProvider helpPro;
		private System.ComponentModel.Container components = null;
		///<summary>
		///SiteSettingsUC constructor; 
		///</summary> 
		///<param>ref TreeView argTreeSettings represents the settings TreeView located in the site properties.</param> 
		///<param>string argSiteName; represents the selected site.</param> 
		///<param>string argConnType; represents the current connection type.</param>
		///<tpuble>
		///Description: Constructor for class SiteSettingsUC and calls the InitializeComponent method.
		///</tpuble>
		public SiteSettingsUC(ref System.Windows.Forms.TreeView argTreeSettings, string argSiteName, string argConnType)
		{
			// InitializeComponent has to run first, because ConfigureHelp uses helpPro, which it
			// creates.
			InitializeComponent();
			SiteName = argSiteName;
			ConnType = argConnType;
			// Only the reference is kept here; the nodes are rebuilt on Load, once the grids
			// exist.
			myTreeSettings = argTreeSettings;
			// The given name is only a fallback: GetResource returns the "HelpFile" resource when
			// it is present and not empty.
			ConfigureHelp("TRS2.chm");
		}
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.tabHolder = new System.Windows.Forms.TabControl();
			this.helpPro = new System.Windows.Forms.HelpProvider();
			this.panelHolder = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// tabHolder
			// 
			this.tabHolder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabHolder.Location = new System.Drawing.Point(0, 0);
			this.tabHolder.Name = "tabHolder";
			this.tabHolder.SelectedIndex = 0;
			this.tabHolder.Size = new System.Drawing.Size(690, 298);
			this.tabHolder.TabIndex = 1;
			this.tabHolder.Visible = false;
			// 
			// panelHolder
			// 
			this.panelHolder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelHolder.Location = new System.Drawing.Point(0, 0);
			this.panelHolder.Name = "panelHolder";
			this.panelHolder.Size = new System.Drawing.Size(690, 298);
			this.panelHolder.TabIndex = 2;
			// 
			// SiteSettingsUC
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.panelHolder);
			this.Controls.Add(this.tabHolder);
			this.helpPro.SetHelpKeyword(this, "introductiontouserinterface.htm");
			this.helpPro.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "SiteSettingsUC";
			this.helpPro.SetShowHelp(this, true);
			this.Size = new System.Drawing.Size(690, 298);
			this.TabIndexChanged += new System.EventHandler(this.SiteSettingsUC_TabIndexChanged);
			this.Load += new System.EventHandler(this.SiteSettingsUC_Load);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// All pages are built here rather than in the constructor, so the titles, grids and tree
		/// are filled when the control is first loaded.
		/// </summary>
		private void SiteSettingsUC_Load(object sender, System.EventArgs e)
		{
			try
			{
				PropertyTitle = GetResource("PropertyTitle", "Property");
				SettingTitle = GetResource("TitleSetting", "Setting");
				// With an empty site name no pages are built and the tree keeps its current nodes.
				if (SiteName.Length > 0)
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					// App and Device pages are created before the connection and logger pages, so
					// they take the lowest panel indices and the first tree nodes.
					LoadInfoAppAndDevice();
					LoadInfoConnAndLoggers();
					// The tree is cleared only after all grids exist, so the node count matches
					// the GroupBox count.
					myTreeSettings.Nodes.Clear();
					for (int index = 0; index < panelHolder.Controls.Count; index++)
					{
						// The cast relies on every panel child being a GroupBox added by PrepGrid.
						System.Windows.Forms.GroupBox tempGroupBox = (System.Windows.Forms.GroupBox) panelHolder.Controls[index];
						System.Windows.Forms.TreeNode tempNode = new System.Windows.Forms.TreeNode(tempGroupBox.Text);
						// The caption moves to the tree node and is blanked on the GroupBox, so
						// the page title is not shown twice.
						tempGroupBox.Text = "";
						myTreeSettings.Nodes.Add(tempNode);
						// A node whose text is a driver key shows that driver's display name from
						// LoggerDriversHash; the lookup uses the text exactly as stored, and any
						// other text is left unchanged.
						if (ACR.PRIVONO.TRDrivers.TRDriver.TRDriverSingleton.LoggerDriversHash.ContainsKey(tempNode.Text))
						{
							tempNode.Text = (string) ACR.PRIVONO.TRDrivers.TRDriver.TRDriverSingleton.LoggerDriversHash[tempNode.Text];
						}
					}
					// Starts on the first page; the other GroupBoxes are hidden.
					ToggleView(0);
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				}
			}
			catch (System.Exception excep)
			{
				// Exceptions are reported through PromptErrorMsg with the method and type names
				// and are not rethrown, so a failure partway leaves the control partly built.
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		private void SiteSettingsUC_TabIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The control's own TabIndex value is used as the page index; an index with no
				// matching page hides all pages.
				ToggleView(TabIndex);
			}
			catch (System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		/// <summary>
		/// Builds the App page and the Device pages from the first entry of each list. Each entry
		/// is a string array: [0] holds the App XML, [1] the Device XML and [2] the page title. The
		/// defaults give the structure, the site's stored entries supply the values through
		/// MatchEntryInfo, and TranslateEntryInfo applies the translate lists.
		/// </summary>
		private void LoadInfoAppAndDevice()
		{
			try
			{
				System.Collections.ArrayList arlTempXml = new System.Collections.ArrayList();
				System.Collections.ArrayList arlDefault = new System.Collections.ArrayList();
				System.Collections.ArrayList arlDatabase = new System.Collections.ArrayList();
				System.Collections.ArrayList arlTranslate = new System.Collections.ArrayList();
				System.Collections.ArrayList arlNetwork = new System.Collections.ArrayList();
				System.Collections.ArrayList arlTranslateNetwork;
				System.Collections.ArrayList arlRaw = new System.Collections.ArrayList();
				System.Collections.ArrayList arlOriginal = new System.Collections.ArrayList();
				System.Xml.XmlDocument docCurrent = new System.Xml.XmlDocument();
				System.Xml.XmlDocument docOriginal = new System.Xml.XmlDocument();
				string[] parts = {"", "", ""};
				string[] partsDefault = {"", "", ""};
				arlTempXml = ACR.PRIVONO.Sites.Site.SiteSingleton.InfoAppAndDeviceList(SiteName);
				arlDefault = ACR.PRIVONO.Sites.Site.SiteSingleton.InfoDefaultAppAndDeviceList(ConnType);
				// Without a default entry for the connection type no App or Device page is built,
				// even when the site has stored data.
				if (arlDefault.Count > 0)
				{
					// App entries are translated with the list keyed by the App tab name; Device
					// entries use a list keyed by the connection type, fetched further down.
					arlTranslate = ACR.PRIVONO.Sites.Site.SiteSingleton.GetInfoTranslateList(TabKey.App.ToString(), TabKey.App);
					partsDefault = (string[]) arlDefault[0];
					// The first child of the defaults document is its root, and NodeParser
					// flattens it into arlOriginal.
					docOriginal.LoadXml(partsDefault[0]);
					ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref arlOriginal, docOriginal.ChildNodes[0], 0);
					// Stored values are merged only when the site has a stored entry; otherwise
					// the defaults are used as they are.
					if (arlTempXml.Count > 0)
					{
						parts = (string[]) arlTempXml[0];
						docCurrent.LoadXml(parts[0]);
						ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref arlRaw, docCurrent.ChildNodes[0], 0);
						arlDatabase = ACR.PRIVONO.Sites.Site.SiteSingleton.MatchEntryInfo(arlOriginal, arlRaw);
					}
					else
					{
						// This is the same list object as arlOriginal, not a copy, so later
						// additions to arlDatabase go into it as well.
						arlDatabase = arlOriginal;
					}
					arlDatabase = ACR.PRIVONO.Sites.Site.SiteSingleton.TranslateEntryInfo(arlDatabase, arlTranslate);
					arlNetwork = ACR.PRIVONO.Sites.Site.SiteSingleton.GetInfoTranslateList(ConnType, TabKey.Device);
					docCurrent = new System.Xml.XmlDocument();
					// Without a stored site entry, parts stays {"", "", ""}: the document stays
					// empty, no stored device values are found, and the pages get an empty title
					// from parts[2].
					if (parts[1].Length > 0)
					{
						docCurrent.LoadXml(parts[1]);
					}
					arlRaw = new System.Collections.ArrayList();
					// Only an element root is walked. Each of its non-text children is parsed into
					// the one arlRaw list, so stored values from every device section are pooled
					// and matched against each default section below.
					if (docCurrent.ChildNodes.Count > 0
						&& docCurrent.ChildNodes.Item(0).NodeType == System.Xml.XmlNodeType.Element)
					{
						System.Xml.XmlNode root = docCurrent.ChildNodes.Item(0);
						for (int child = 0; child < root.ChildNodes.Count; child++)
						{
							if (root.ChildNodes[child].NodeType != System.Xml.XmlNodeType.Text)
							{
								ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref arlRaw, root.ChildNodes[child], 0);
							}
						}
					}
					// Counts the non-text sections and is passed to the icon lookup as the
					// section's position.
					int iconIndex = 0;
					// Each non-text child of the default Device root is one section; it is matched
					// against the pooled stored values and translated on its own.
					docOriginal.LoadXml(partsDefault[1]);
					if (docOriginal.ChildNodes.Count > 0
						&& docOriginal.ChildNodes.Item(0).NodeType == System.Xml.XmlNodeType.Element)
					{
						System.Xml.XmlNode root = docOriginal.ChildNodes.Item(0);
						for (int child = 0; child < root.ChildNodes.Count; child++)
						{
							if (root.ChildNodes[child].NodeType != System.Xml.XmlNodeType.Text)
							{
								arlTranslateNetwork = new System.Collections.ArrayList();
								arlOriginal = new System.Collections.ArrayList();
								ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref arlOriginal, root.ChildNodes[child], 0);
								arlTranslateNetwork = ACR.PRIVONO.Sites.Site.SiteSingleton.MatchEntryInfo(arlOriginal, arlRaw);
								arlTranslateNetwork = ACR.PRIVONO.Sites.Site.SiteSingleton.TranslateEntryInfo(arlTranslateNetwork, arlNetwork);
								// The test uses the raw child index. Section 0 is appended to the
								// App list, and the App grid is built from both, titled parts[2].
								// Every later section gets its own Device grid. If child 0 is a
								// text node, nothing is merged and no App grid is built.
								if (child == 0)
								{
									for (int k = 0; k < arlTranslateNetwork.Count; k++)
									{
										arlDatabase.Add(arlTranslateNetwork[k]);
									}
									LoadGrid(parts[2], TabKey.App, arlDatabase);
									// One icon index is added per grid built, which keeps
									// IconIndices aligned with the GroupBoxes in panelHolder.
									IconIndices.Add(ACR.PRIVONO.Sites.Site.SiteSingleton.GetConnectionIconIndex(ConnType, ACR.PRIVONO.TRDrivers.BaseConnectionIconIndexKey.Application, iconIndex));
								}
								else
								{
									LoadGrid(parts[2], TabKey.Device, arlTranslateNetwork);
									IconIndices.Add(ACR.PRIVONO.Sites.Site.SiteSingleton.GetConnectionIconIndex(ConnType, ACR.PRIVONO.TRDrivers.BaseConnectionIconIndexKey.Application, iconIndex));
								}
								// Incremented only for non-text children, so the icon position
								// counts sections, not raw child nodes.
								iconIndex++;
							}
						}
					}
				}
			}
			catch (System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		/// <summary>
		/// Builds one connection or logger page per default entry. In each entry, [0] holds the
		/// main settings XML, [1] the extra settings XML and [2] the logger key. The stored site
		/// entry with the same key (compared case-insensitively) supplies the values. Both parts
		/// are merged and translated, then shown in one grid, but only for keys in the preferences
		/// defaults list.
		/// </summary>
		private void LoadInfoConnAndLoggers()
		{
			try
			{
				System.Collections.ArrayList arlTempXml = new System.Collections.ArrayList();
				System.Collections.ArrayList arlDefault = new System.Collections.ArrayList();
				System.Collections.ArrayList arlTranslate = new System.Collections.ArrayList();
				System.Collections.ArrayList arlTranslateLogger = new System.Collections.ArrayList();
				System.Collections.ArrayList arlOriginalSurplus;
				System.Collections.ArrayList arlOriginalLogger = new System.Collections.ArrayList();
				System.Collections.ArrayList arlSetting = new System.Collections.ArrayList();
				System.Xml.XmlDocument docCurrent = new System.Xml.XmlDocument();
				System.Xml.XmlDocument docOriginal = new System.Xml.XmlDocument();
				string[] parts = {"", "", ""};
				string[] partsDefault = {"", "", ""};
				string loggerKey = "";
				string defaultConn = "";
				arlTempXml = ACR.PRIVONO.Sites.Site.SiteSingleton.InfoConnAndLoggerList(SiteName);
				arlDefault = ACR.PRIVONO.Sites.Site.SiteSingleton.InfoDefaultConnAndLoggerList(ConnType);
				// One translate list, keyed by connection type, is applied to the main settings of
				// every logger; the extra settings use a list keyed by the logger key.
				arlTranslate = ACR.PRIVONO.Sites.Site.SiteSingleton.GetInfoTranslateList(ConnType, TabKey.ConnLogger);
				for (int dCount = 0; dCount < arlDefault.Count; dCount++)
				{
					arlOriginalSurplus = new System.Collections.ArrayList();
					arlOriginalLogger = new System.Collections.ArrayList();
					arlSetting = new System.Collections.ArrayList();
					partsDefault = (string[]) arlDefault[dCount];
					defaultConn = partsDefault[2];
					docOriginal.LoadXml(partsDefault[0]);
					ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref arlSetting, docOriginal.ChildNodes[0], 0);
					// Linear search of the stored entries; the break means the first entry whose
					// key matches wins.
					for (int cCount = 0; cCount < arlTempXml.Count; cCount++)
					{
						arlOriginalSurplus = new System.Collections.ArrayList();
						parts = (string[]) arlTempXml[cCount];
						loggerKey = parts[2];
						if (defaultConn.ToUpper() == loggerKey.ToUpper())
						{
							docCurrent.LoadXml(parts[0]);
							ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref arlOriginalSurplus, docCurrent.ChildNodes[0], 0);
							arlOriginalLogger = ACR.PRIVONO.Sites.Site.SiteSingleton.MatchEntryInfo(arlSetting, arlOriginalSurplus);
							break;
						}
					}
					// The list is empty here when no stored entry matched or the match produced
					// nothing. loggerKey still holds the last stored key the loop visited, so it
					// is reset to the default key and the unmerged defaults are used.
					if (arlOriginalLogger.Count <= 0)
					{
						loggerKey = defaultConn;
						arlOriginalLogger = arlSetting;
					}
					arlOriginalLogger = ACR.PRIVONO.Sites.Site.SiteSingleton.TranslateEntryInfo(arlOriginalLogger, arlTranslate);
					// Keyed by the logger key after the fallback, so an unmatched logger still
					// gets its own translations.
					arlTranslateLogger = ACR.PRIVONO.Sites.Site.SiteSingleton.GetInfoTranslateList(loggerKey, TabKey.ConnLogger);
					arlSetting = new System.Collections.ArrayList();
					// Repeats the same search and merge for the second default part; parts[1] of
					// the matching stored entry supplies its values.
					docOriginal.LoadXml(partsDefault[1]);
					ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref arlSetting, docOriginal.ChildNodes[0], 0);
					for (int cCount = 0; cCount < arlTempXml.Count; cCount++)
					{
						arlOriginalSurplus = new System.Collections.ArrayList();
						parts = (string[]) arlTempXml[cCount];
						loggerKey = parts[2];
						if (defaultConn.ToUpper() == loggerKey.ToUpper())
						{
							docCurrent.LoadXml(parts[1]);
							ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref arlOriginalSurplus, docCurrent.ChildNodes[0], 0);
							arlOriginalSurplus = ACR.PRIVONO.Sites.Site.SiteSingleton.MatchEntryInfo(arlSetting, arlOriginalSurplus);
							break;
						}
					}
					// Same fallback for the extra settings: the default key and the unmerged
					// defaults.
					if (arlOriginalSurplus.Count <= 0)
					{
						loggerKey = defaultConn;
						arlOriginalSurplus = arlSetting;
					}
					// On the first pass arlOriginalSurplus is replaced by its translated version
					// before any item is read, and Count is read again from the new list each
					// time. Its entries are appended after the main settings, so three main and
					// two extra entries give a five-row grid.
					for (int k = 0; k < arlOriginalSurplus.Count; k++)
					{
						if (k == 0)
						{
							arlOriginalSurplus = ACR.PRIVONO.Sites.Site.SiteSingleton.TranslateEntryInfo(arlOriginalSurplus, arlTranslateLogger);
						}
						arlOriginalLogger.Add(arlOriginalSurplus[k]);
					}
					// Keys not in the defaults list get neither a grid nor an icon, so IconIndices
					// still matches the panel pages.
					if (ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.GetIsDriverInDefaultsList(loggerKey))
					{
						LoadGrid(loggerKey, TabKey.ConnLogger, arlOriginalLogger);
						IconIndices.Add(ACR.PRIVONO.Sites.Site.SiteSingleton.GetLoggerIconIndex(loggerKey, ACR.PRIVONO.TRDrivers.BaseLoggerIconIndexKey.Logger));
					}
				}
			}
			catch(System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		/// <summary>
		/// Creates the page GroupBox docked in panelHolder, titled titleTab, with the prompt label
		/// first and then a new grid. The grid passed by ref is replaced, so the caller ends up
		/// holding the grid that is actually shown.
		/// </summary>
		private void PrepGrid(ref C1.Win.C1FlexGrid.C1FlexGrid fgLoad, ref System.Windows.Forms.Label labelTitlePrompt, string titleTab)
		{
			try
			{
				System.Windows.Forms.GroupBox tempGroupBox = new System.Windows.Forms.GroupBox();
				tempGroupBox.Text = titleTab;
				tempGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
				this.panelHolder.Controls.Add(tempGroupBox);
				tempGroupBox.Controls.Add(labelTitlePrompt);
				fgLoad = new C1.Win.C1FlexGrid.C1FlexGrid();
				// Both mouse paths lead to c1FGridButtonHandler, the only way values are edited,
				// because LoadGridHeaderAndTitle turns off editing on every row.
				fgLoad.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(c1FGrid_CellButtonClick);
				fgLoad.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(c1FGrid_BeforeMouseDown);
				tempGroupBox.Controls.Add(fgLoad);
				// WinForms docks controls from the back of the z-order forward. Bringing the grid
				// to the front makes the top-docked label dock first, and the Fill grid then takes
				// only the space below it.
				fgLoad.BringToFront();
				// The named styles must exist before rows are loaded, because the loaders fetch
				// them by CellStyleType name.
				PrepGridCellStyles(ref fgLoad);
			}
			catch (System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		/// <summary>
		/// Resets the grid to zero rows and two columns: column 0 for labels and column 1 for
		/// values. It then registers the named styles that the loaders apply. Each style is created
		/// by Styles.Add under a CellStyleType name, so the lookups elsewhere depend on these exact
		/// names.
		/// </summary>
		private void PrepGridCellStyles(ref C1.Win.C1FlexGrid.C1FlexGrid fgLoad)
		{
			try
			{
				fgLoad.Rows.Count = 0;
				fgLoad.Cols.Count = 2;
				fgLoad.Cols[0].AllowSorting = false;
				fgLoad.Cols[1].AllowSorting = false;
				fgLoad.Dock = System.Windows.Forms.DockStyle.Fill;
				fgLoad.ExtendLastCol = true;
				fgLoad.Visible = true;
				fgLoad.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Columns;
				fgLoad.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Default;
				C1.Win.C1FlexGrid.CellStyle cs = fgLoad.Styles.Normal;
				cs = fgLoad.Styles.Add(ACR.PRIVONO.TRPublic.CellStyleType.Left.ToString());
				cs.DataType = typeof(string);
				cs.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Raised;
				cs.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
				cs.WordWrap = false;
				cs.BackColor = System.Drawing.SystemColors.Control;
				cs.ForeColor = System.Drawing.SystemColors.ControlText;
				cs = fgLoad.Styles.Normal;
				// In C1FlexGrid, a ComboList of "..." shows an ellipsis button in the cell, which
				// raises CellButtonClick and so opens the edit dialog.
				cs = fgLoad.Styles.Add(ACR.PRIVONO.TRPublic.CellStyleType.CenterButton.ToString());
				cs.DataType = typeof(string);
				cs.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Inset;
				cs.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
				cs.WordWrap = false;
				cs.BackColor = System.Drawing.SystemColors.Window;
				cs.ForeColor = System.Drawing.SystemColors.WindowText;
				cs.ComboList = "...";
				cs = fgLoad.Styles.Normal;
				// The checkbox style carries the ellipsis button as well, so checkbox rows are
				// edited through the same dialog.
				cs = fgLoad.Styles.Add(ACR.PRIVONO.TRPublic.CellStyleType.CenterCheckbox.ToString());
				cs.DataType = typeof(string);
				cs.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Inset;
				cs.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
				cs.WordWrap = false;
				cs.BackColor = System.Drawing.SystemColors.Window;
				cs.ForeColor = System.Drawing.SystemColors.WindowText;
				cs.ComboList = "...";
				cs = fgLoad.Styles.EmptyArea;
				cs = fgLoad.Styles.Add(ACR.PRIVONO.TRPublic.CellStyleType.EmptyArea.ToString());
				cs.BackColor = System.Drawing.SystemColors.Control;
				cs = fgLoad.Styles.Normal;
				// Bold, centred style for the fixed title cells set by LoadGridFixedTitles.
				cs = fgLoad.Styles.Add(ACR.PRIVONO.TRPublic.CellStyleType.LeftHeader.ToString());
				cs.DataType = typeof(string);
				cs.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Raised;
				cs.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
				cs.WordWrap = false;
				cs.Font = new System.Drawing.Font(fgLoad.Font, System.Drawing.FontStyle.Bold);
				cs.BackColor = System.Drawing.SystemColors.Control;
				cs.ForeColor = System.Drawing.SystemColors.ControlText;
			}
			catch (System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		/// <summary>
		/// Sizes the prompt label to 48 pixels and docks it at the top of the GroupBox above the
		/// grid.
		/// </summary>
		private void PrepLabelTitlePrompt(ref System.Windows.Forms.Label labelTitlePrompt)
		{
			try
			{
				labelTitlePrompt.Height = 48;
				labelTitlePrompt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				labelTitlePrompt.Dock = System.Windows.Forms.DockStyle.Top;
			}
			catch(System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		/// <summary>
		/// Auto-sizes a column without ever letting it shrink. With a width of 120 and an autosize
		/// result of 80, the width goes back to 120; a result of 150 is kept. Calling it after
		/// every row therefore fits the widest content loaded so far.
		/// </summary>
		private void ResetColumnWidth(ref C1.Win.C1FlexGrid.C1FlexGrid fgLoad, int col)
		{
			try
			{
				int columnWidth = 0;
				columnWidth = fgLoad.Cols[col].Width;
				fgLoad.AutoSizeCol(col);
				if (fgLoad.Cols[col].Width < columnWidth)
				{
					fgLoad.Cols[col].Width = columnWidth;
				}
			}
			catch (System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		/// <summary>
		/// Adds one row per EntryInfo in list order and stores the entry in the row's UserData,
		/// which the click handler and the Process*Xml methods later read and rewrite. Row 0 is the
		/// first entry's row, and LoadGridFixedTitles then overwrites its cells with the column
		/// titles.
		/// </summary>
		private void LoadGrid(string titleTab, TabKey tabKey, System.Collections.ArrayList xmlDatabaseList)
		{
			try
			{
				C1.Win.C1FlexGrid.C1FlexGrid fgLoad = new C1.Win.C1FlexGrid.C1FlexGrid();
				System.Windows.Forms.Label labelTitlePrompt = new System.Windows.Forms.Label();
				EntryInfo eiLoad;
				int rowCount = 0;
				bool hasNetwork = false;
				string hasNetworkIgnoreTag = "ExclusiveList";
				int ignoreRow = 0;
				PrepLabelTitlePrompt(ref labelTitlePrompt);
				PrepGrid(ref fgLoad, ref labelTitlePrompt, titleTab);
				// The GroupBox Tag holds the tab kind and the grid Tag holds the title;
				// ProcessXmls reads both to choose the save path and the key.
				fgLoad.Parent.Tag = tabKey;
				fgLoad.Tag = titleTab;
				for (int k = 0; k < xmlDatabaseList.Count; k++)
				{
					eiLoad = (EntryInfo) xmlDatabaseList[k];
					rowCount = fgLoad.Rows.Count;
					fgLoad.Rows.Add();
					LoadGridHeaderAndTitle(ref fgLoad, ref labelTitlePrompt, rowCount, eiLoad);
					LoadGridControl(ref fgLoad, rowCount, eiLoad);
					fgLoad.Rows[rowCount].UserData = eiLoad;
					// Visibility rules for network rows apply to Device pages only.
					if (tabKey == TabKey.Device)
					{
						switch(eiLoad.Control)
						{
							case (int) ControlType.Network:
							{
								// A network row whose driver key is not in the defaults list is
								// hidden. Among the rest, the first driver for which
								// CheckNetworkAdvanced is true sets hasNetwork.
								if (eiLoad.TagName.ToUpper().StartsWith(NetworkXmlKey.ToUpper())
									&& eiLoad.TagName.Length > NetworkXmlKey.Length)
								{
									if (!ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.GetIsDriverInDefaultsList(eiLoad.TagName.Remove(0, NetworkXmlKey.Length)))
									{
										fgLoad.Rows[rowCount].Visible = false;
										// This break leaves the switch, not the loop, so loading
										// continues with the next entry.
										break;
									}
									if (!hasNetwork)
									{
										if (ACR.PRIVONO.Sites.Site.SiteSingleton.CheckNetworkAdvanced(eiLoad.TagName.Remove(0, NetworkXmlKey.Length)))
										{
											hasNetwork = true;
										}
									}
								}
								break;
							}
							case MultiEntryControl:
							{
								// The hidden row keeps its UserData, so ProcessDeviceXml still
								// writes it out.
								fgLoad.Rows[rowCount].Visible = false;
								break;
							}
							default:
							{
								// Remembers the ExclusiveList row (tag compared
								// case-insensitively); if there are several, the last one wins.
								if (eiLoad.TagName.ToUpper() == hasNetworkIgnoreTag.ToUpper())
								{
									ignoreRow = rowCount;
								}
								break;
							}
						}
					}
				}
				// That row is hidden when no advanced network driver was found. The ignoreRow > 0
				// test means row 0, which becomes the title row, is never hidden here.
				if (!hasNetwork && ignoreRow > 0)
				{
					fgLoad.Rows[ignoreRow].Visible = false;
				}
				// The titles are set after the rows are loaded, because LoadGridFixedTitles needs
				// at least two rows.
				LoadGridFixedTitles(ref fgLoad);
				if (tabKey == TabKey.ConnLogger)
				{
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.GetIsDriverInDefaultsList(titleTab);
				}
			}
			catch (System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		/// <summary>
		/// Needs at least two rows and two columns. A page with a single entry gets no title row
		/// and no frozen row or column.
		/// </summary>
		private void LoadGridFixedTitles(ref C1.Win.C1FlexGrid.C1FlexGrid fgLoad)
		{
			try
			{
				if (fgLoad.Rows.Count > 1 && fgLoad.Cols.Count > 1)
				{
					fgLoad[0,0] = PropertyTitle;
					fgLoad.SetCellStyle(0, 0, fgLoad.Styles[ACR.PRIVONO.TRPublic.CellStyleType.LeftHeader.ToString()]);
					fgLoad[0,1] = SettingTitle;
					fgLoad.SetCellStyle(0, 1, fgLoad.Styles[ACR.PRIVONO.TRPublic.CellStyleType.LeftHeader.ToString()]);
					// Freezing row 0 and column 0 keeps the titles and labels in view while
					// scrolling; the mouse handler also cancels clicks on them.
					fgLoad.Rows.Fixed = 1;
					fgLoad.Cols.Fixed = 1;
				}
			}
			catch(System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		/// <summary>
		/// Fills the label cell in column 0 according to the control type. List headers are stored
		/// but hidden. Title rows put their prompt into the label above the grid, and a page-header
		/// row also renames the GroupBox, whose text Load then moves to the tree node.
		/// </summary>
		private void LoadGridHeaderAndTitle(ref C1.Win.C1FlexGrid.C1FlexGrid fgLoad, ref System.Windows.Forms.Label labelTitlePrompt, int row, EntryInfo eiLoad)
		{
			try
			{
				int col = 0;
				switch (eiLoad.Control)
				{
					case (int) ControlType.ListHeader:
					{
						fgLoad[row, col] = eiLoad.Prompt;
						fgLoad.Rows[row].Visible = false;
						break;
					}
					case (int) ControlType.TitlePromptFixed:
					{
						labelTitlePrompt.Text = eiLoad.Prompt;
						break;
					}
					case (int) ControlType.TitlePromptPageHeader:
					{
						labelTitlePrompt.Text = eiLoad.Prompt;
						fgLoad.Parent.Text = eiLoad.Header;
						break;
					}
					// For a network tag the driver key inside the header is replaced by its
					// display name: with key "ABC" mapped to "Abc Logger", the header "ABC port"
					// becomes "Abc Logger port". A key without a mapping, or a tag without the
					// prefix, shows the plain header.
					case (int) ControlType.Network:
					{
						string networkKey = "";
						string networkValue = "";
						if (eiLoad.TagName.ToUpper().StartsWith(NetworkXmlKey.ToUpper())
							&& eiLoad.TagName.Length > NetworkXmlKey.Length)
						{
							networkKey = eiLoad.TagName.Remove(0, NetworkXmlKey.Length);
							networkValue = networkKey;
							if (ACR.PRIVONO.TRDrivers.TRDriver.TRDriverSingleton.LoggerDriversHash.ContainsKey(networkKey))
							{
								networkValue = (string) ACR.PRIVONO.TRDrivers.TRDriver.TRDriverSingleton.LoggerDriversHash[networkKey];
								fgLoad[row, col] = eiLoad.Header.Replace(networkKey, networkValue);
							}
							else
							{
								fgLoad[row, col] = eiLoad.Header;
							}
						}
						else
						{
							fgLoad[row, col] = eiLoad.Header;
						}
						// When the prefix test failed, networkKey is still empty, so this check
						// writes the plain header.
						if (eiLoad.Control == (int) ControlType.Network && networkKey.Length > 0)
						{
							networkValue = networkKey;
							if (ACR.PRIVONO.TRDrivers.TRDriver.TRDriverSingleton.LoggerDriversHash.ContainsKey(networkKey))
							{
								networkValue = (string) ACR.PRIVONO.TRDrivers.TRDriver.TRDriverSingleton.LoggerDriversHash[networkKey];
								fgLoad[row, col] = eiLoad.Header.Replace(networkKey, networkValue);
							}
							else
							{
								fgLoad[row, col] = eiLoad.Header;
							}
						}
						else
						{
							fgLoad[row, col] = eiLoad.Header;
						}
						break;
					}
					default:
					{
						fgLoad[row, col] = eiLoad.Header;
						break;
					}
				}
				// Editing is turned off for the whole row, including the value cell, so values
				// change only through the dialog in c1FGridButtonHandler.
				fgLoad.Rows[row].AllowEditing = false;
				fgLoad.SetCellStyle(row, col, fgLoad.Styles[ACR.PRIVONO.TRPublic.CellStyleType.Left.ToString()]);
				ResetColumnWidth(ref fgLoad, col);
			}
			catch(System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		/// <summary>
		/// Writes the value cell in column 1 according to the control type. It is also called again
		/// after a dialog edit to refresh a row from its updated EntryInfo.
		/// </summary>
		private void LoadGridControl(ref C1.Win.C1FlexGrid.C1FlexGrid fgLoad, int row, EntryInfo eiLoad)
		{
			try
			{
				int col = 1;
				string[] combos;
				int indexCombo;
				string networkValue = "";
				string networkText;
				string[] networkValueArray;
				int networkValueIndex;
				switch (eiLoad.Control)
				{
					case (int) ControlType.Text:
					{
						fgLoad.SetCellStyle(row, col, fgLoad.Styles[ACR.PRIVONO.TRPublic.CellStyleType.CenterButton.ToString()]);
						fgLoad[row, col] = eiLoad.Value;
						break;
					}
					case (int) ControlType.TextFixed:
					{
						fgLoad.SetCellStyle(row, col, fgLoad.Styles[ACR.PRIVONO.TRPublic.CellStyleType.CenterButton.ToString()]);
						fgLoad[row, col] = eiLoad.Value;
						break;
					}
					case (int) ControlType.List:
					{
						fgLoad.SetCellStyle(row, col, fgLoad.Styles[ACR.PRIVONO.TRPublic.CellStyleType.CenterButton.ToString()]);
						// Options hold the choices separated by "|", and Value is an index. With
						// "a|b|c", the value "1" shows "b", while "5" or "-1" falls back to "a".
						// Text that is not numeric makes Convert.ToInt32 throw, which the catch
						// reports.
						if (eiLoad.Options.Length > 0)
						{
							combos = eiLoad.Options.Split('|');
							indexCombo = System.Convert.ToInt32(eiLoad.Value);
							if (indexCombo <= combos.GetUpperBound(0) && indexCombo >= 0)
							{
								fgLoad[row, col] = combos[indexCombo];
							}
							else
							{
								fgLoad[row, col] = combos[0];
							}
						}
						else
						{
							fgLoad[row, col] = eiLoad.Value;
						}
						break;
					}
					case (int) ControlType.ListHeader:
					case (int) ControlType.TitlePromptFixed:
					case (int) ControlType.TitlePromptPageHeader:
					{
						// no value should be loaded
						fgLoad.SetCellStyle(row, col, fgLoad.Styles[ACR.PRIVONO.TRPublic.CellStyleType.Left.ToString()]);
						break;
					}
					case (int) ControlType.Network:
					{ // 7
						fgLoad.SetCellStyle(row, col, fgLoad.Styles[ACR.PRIVONO.TRPublic.CellStyleType.CenterButton.ToString()]);
						// Network values are stored with "|" separators and shown with ", ".
						networkText = eiLoad.Value.Replace(NetworkXmlDelimiter, ", ");
						fgLoad[row, col] = networkText;
						break;
					}
					// The value is a comma-separated list of driver keys. Each key is trimmed and
					// mapped to its display name when LoggerDriversHash has it, so "A, B" with A
					// mapped to "Alpha" shows "Alpha, B"; the trailing ", " is then cut off.
					case (int) ControlType.ListMulti:
					{ // 8
						fgLoad.SetCellStyle(row, col, fgLoad.Styles[ACR.PRIVONO.TRPublic.CellStyleType.CenterButton.ToString()]);
						networkText = "";
						if (eiLoad.Value != null && eiLoad.Value.Length > 0)
						{
							networkValueArray = eiLoad.Value.Split(',');
							for (networkValueIndex = 0; networkValueIndex < networkValueArray.Length; networkValueIndex++)
							{
								networkValueArray[networkValueIndex] = networkValueArray[networkValueIndex].Trim();
								networkValue = networkValueArray[networkValueIndex];
								if (ACR.PRIVONO.TRDrivers.TRDriver.TRDriverSingleton.LoggerDriversHash.ContainsKey(networkValue))
								{
									networkValue = (string) ACR.PRIVONO.TRDrivers.TRDriver.TRDriverSingleton.LoggerDriversHash[networkValue];
								}
								networkText += networkValue + ", ";
							}
							if (networkText.Length > 0 && networkText.EndsWith(", "))
							{
								networkText = networkText.Remove(networkText.Length - 2, 2);
							}
						}
						fgLoad[row, col] = networkText;
						break;
					}
					case (int) ControlType.Comment:
					{
						// no controls or headers in use
						break;
					}
					default:
					{ // supposed to equal to (int) ControlType.Logger:
						// Checkbox cells show the tag name as text. Convert.ToBoolean accepts
						// "True" or "False" in any case and throws on other text, which the catch
						// reports.
						fgLoad.SetCellStyle(row, col, fgLoad.Styles[ACR.PRIVONO.TRPublic.CellStyleType.CenterCheckbox.ToString()]);
						fgLoad[row, col] = eiLoad.TagName;
						if (eiLoad.Value != null && System.Convert.ToBoolean(eiLoad.Value))
						{
							fgLoad.SetCellCheck(row, col, C1.Win.C1FlexGrid.CheckEnum.Checked);
						}
						else
						{
							fgLoad.SetCellCheck(row, col, C1.Win.C1FlexGrid.CheckEnum.Unchecked);
						}
						break;
					}
				}
				// Only the value column is resized here; LoadGridHeaderAndTitle resizes the label
				// column.
				ResetColumnWidth(ref fgLoad, col);
			}
			catch(System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		/// <summary>
		/// Any mouse-down on a value cell opens the edit dialog, not only a click on the ellipsis
		/// button. Clicks on the title row or the label column are cancelled.
		/// </summary>
		private void c1FGrid_BeforeMouseDown(object sender, C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e)
		{
			try
			{
				C1.Win.C1FlexGrid.C1FlexGrid fgTemp = (C1.Win.C1FlexGrid.C1FlexGrid) sender;
				bool gotSelection = false;
				// The mouse position is checked against the row and column counts, so a click
				// outside the cells neither selects nor opens anything.
				if (fgTemp.MouseRow >= 0 && fgTemp.MouseCol >= 0
					&& fgTemp.MouseRow < fgTemp.Rows.Count && fgTemp.MouseCol < fgTemp.Cols.Count)
				{
					gotSelection = true;
				}
				if (gotSelection)
				{
					if(fgTemp.MouseRow == 0 || fgTemp.MouseCol == 0)
					{
						e.Cancel = true;
					}
					else
					{
						// For checkbox cells the default click is cancelled so the grid does not
						// toggle the check itself; the cell is still selected and the dialog
						// decides the value.
						if (fgTemp.GetCellCheck(fgTemp.MouseRow, fgTemp.MouseCol) != C1.Win.C1FlexGrid.CheckEnum.None)
						{
							e.Cancel = true;
						}
						fgTemp.Select(fgTemp.MouseRow, fgTemp.MouseCol);
						c1FGridButtonHandler(ref fgTemp, fgTemp.MouseRow, fgTemp.MouseCol);
					}
				}
			}
			catch (System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		private void c1FGrid_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				C1.Win.C1FlexGrid.C1FlexGrid fgTemp = (C1.Win.C1FlexGrid.C1FlexGrid) sender;
				if (e.Row >= 0 && e.Col >= 0)
				{
					c1FGridButtonHandler(ref fgTemp, e.Row, e.Col);
				}
			}
			catch (System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		/// <summary>
		/// Opens the SiteInput dialog for a value cell and applies what it returns. Rows without
		/// UserData and columns other than the value column are ignored.
		/// </summary>
		private void c1FGridButtonHandler(ref C1.Win.C1FlexGrid.C1FlexGrid fgTemp, int row, int col)
		{
			try
			{
				if (fgTemp.Rows[row].UserData != null && col == (int) GridColumns.Control)
				{
					System.Collections.ArrayList arlTempXml = new System.Collections.ArrayList();
					EntryInfo eiLoad = (EntryInfo) fgTemp.Rows[row].UserData;
					string oldInput = fgTemp.GetDataDisplay(row, col);
					EntryInfo eiTempLoad;
					// A multi-entry row collects every row with the same control code, in grid
					// order. The dialog results are later paired with those rows by position.
					if (eiLoad.Control >= MultiEntryControl)
					{
						for (int rowCount = 0; rowCount < fgTemp.Rows.Count; rowCount++)
						{
							eiTempLoad = (EntryInfo) fgTemp.Rows[rowCount].UserData;
							if (eiTempLoad.Control == eiLoad.Control)
							{
								arlTempXml.Add(eiTempLoad);
							}
						}
					}
					else
					{
						arlTempXml.Add(eiLoad);
					}
					SiteInput dlgSI = new SiteInput(arlTempXml, oldInput);
					System.Windows.Forms.DialogResult dlgResult = System.Windows.Forms.DialogResult.None;
					// Starting at Retry makes the loop run at least once. The dialog is shown
					// again for as long as it returns Retry, and each pass that is not cancelled
					// applies its results.
					dlgResult = System.Windows.Forms.DialogResult.Retry;
					// Topmost mode is off while the modal dialog is open; the finally block turns
					// it back on even if an exception occurs.
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.RealtimeTopMostOff();
					while (dlgResult == System.Windows.Forms.DialogResult.Retry)
					{
						dlgResult = dlgSI.ShowDialog();
						if (dlgResult != System.Windows.Forms.DialogResult.Cancel)
						{
							// Pending window messages are handled before the dialog's results are
							// read.
							System.Windows.Forms.Application.DoEvents();
							bool isSame = true;
							System.Collections.ArrayList arlTranslateLogger = new System.Collections.ArrayList();
							// ProcessInputs(false) fills EntryList, which is read on the next
							// step.
							dlgSI.ProcessInputs(false);
							arlTranslateLogger = dlgSI.EntryList;
							if (eiLoad.Control >= MultiEntryControl)
							{
								// arlIndex moves through the dialog list in step with the matching
								// rows. If the dialog returns fewer entries than there are rows,
								// the later rows stay as they were.
								int arlIndex = 0;
								bool isChange = true;
								for (int rowCount = 0; rowCount < fgTemp.Rows.Count; rowCount++)
								{
									eiTempLoad = (EntryInfo) fgTemp.Rows[rowCount].UserData;
									isChange = true;
									if (eiTempLoad.Control == eiLoad.Control
										&& arlIndex < arlTranslateLogger.Count)
									{
										EntryInfo eiDialog = (EntryInfo) arlTranslateLogger[arlIndex];
										arlIndex += 1;
										// Only TagName and Value are compared to detect a change.
										// When either differs, Header, Prompt and Options are
										// copied too and the row is redrawn.
										if (eiTempLoad.TagName != eiDialog.TagName)
										{
											isChange = false;
										}
										else if (eiTempLoad.Value != eiDialog.Value)
										{
											isChange = false;
										}
										if (!isChange)
										{
											isSame = false;
											eiTempLoad.TagName = eiDialog.TagName;
											eiTempLoad.Header = eiDialog.Header;
											eiTempLoad.Prompt = eiDialog.Prompt;
											eiTempLoad.Options = eiDialog.Options;
											eiTempLoad.Value = eiDialog.Value;
											LoadGridControl(ref fgTemp, rowCount, eiTempLoad);
											fgTemp.Rows[rowCount].UserData = eiTempLoad;
										}
									}
								}
							}
							else
							{
								eiTempLoad = (EntryInfo) fgTemp.Rows[row].UserData;
								EntryInfo eiDialog = (EntryInfo) arlTranslateLogger[0];
								// Edited Text values are checked against the dialog's limits. On
								// rejection CheckBoxLimits sets eiDialog.Value back to the old
								// value, so the comparison below finds no change.
								if (eiLoad.Control == (int) ControlType.Text
									&& eiTempLoad.Value != eiDialog.Value)
								{
									// The limit order is what CheckBoxLimits expects: [0] the text
									// length limit, [1] the minimum and [2] the maximum for
									// integer input.
									int[] limits = new int[] { dlgSI.MaxLength, dlgSI.MinInput, dlgSI.MaxInput };
									string[] messageList = new string[] { "Input not accepted", "({0}, {1}, {2})" };
									messageList[0] = GetResource("msgInputNotAccepted", messageList[0]);
									CheckBoxLimits(ref eiTempLoad.Value, ref eiDialog.Value, messageList, limits, dlgSI.IsIntegerText);
								}
								if (eiTempLoad.Value != eiDialog.Value)
								{
									isSame = false;
									eiTempLoad.Value = eiDialog.Value;
									LoadGridControl(ref fgTemp, row, eiTempLoad);
									fgTemp.Rows[row].UserData = eiTempLoad;
								}
							}
							if (!isSame)
							{
								// Raised once per dialog pass that changed something, not once per
								// changed row.
								ButtonsOnHandler(null);
							}
						}
					}
					dlgSI.Dispose();
				}
			}
			catch (System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
			finally
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.RealtimeTopMostOn();
			}
		}
		/// <summary>
		/// Shows only the GroupBox at the given index and hides all others; an index out of range
		/// hides every page.
		/// </summary>
		private void ToggleView(int index)
		{
			try
			{
				for (int k = 0; k < panelHolder.Controls.Count; k++)
				{
					if (k == index)
					{
						panelHolder.Controls[k].Visible = true;
					}
					else
					{
						panelHolder.Controls[k].Visible = false;
					}
				}
			}
			catch(System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		/// <summary>
		/// Checks an edited value and, when it is out of limits, puts the old value back into
		/// inputValue and warns the user. Integer text passes when min &lt;= value &lt;= max: with
		/// limits 1 and 100, "150" gives the too-high message naming 100 and "0" the too-low
		/// message naming 1. Other text passes when its length is at most the text limit, so nine
		/// characters against a limit of 8 are rejected.
		/// </summary>
		private void CheckBoxLimits(ref string tempValue, ref string inputValue, string[] messageList, int[] limitValues, bool isIntegerText)
		{
			bool isWithinLimits = false;
			try
			{
				string processError = "A process error occurred using the Value {0} ({1}). The original value of {2} will be restored.";
				// The generic process-error message is set first, so text that fails to convert
				// still has a message when the finally block shows the warning.
				messageList[1] = GetResource("zmsgProcessError", processError);
				messageList[1] = string.Format(messageList[1], inputValue, "!", tempValue);
				if (isIntegerText)
				{
					// Text that is not a number throws here. isWithinLimits stays false, so the
					// old value is restored with the generic message.
					int newValue = System.Convert.ToInt32(inputValue);
					if (newValue >= limitValues[1] && newValue <= limitValues[2])
					{
						isWithinLimits = true;
					}
					else if (newValue > limitValues[2])
					{
						processError = "The Value {0} is above the set limit of {1}. The original value of {2} will be restored.";
						messageList[1] = GetResource("zmsgTooHigh", processError);
						messageList[1] = string.Format(messageList[1], inputValue, limitValues[2].ToString(), tempValue);
					}
					else
					{
						processError = "The Value {0} is below the set limit of {1}. The original value of {2} will be restored.";
						messageList[1] = GetResource("zmsgTooLow", processError);
						messageList[1] = string.Format(messageList[1], inputValue, limitValues[1].ToString(), tempValue);
					}
				}
				else
				{
					if (inputValue.Length <= limitValues[0])
					{
						isWithinLimits = true;
					}
					else
					{
						processError = "The Value {0} is beyond the set text limit of {1}. The original value of {2} will be restored.";
						messageList[1] = GetResource("zmsgTooLong", processError);
						messageList[1] = string.Format(messageList[1], inputValue, limitValues[0].ToString(), tempValue);
					}
				}
			}
			catch(System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
			finally
			{
				// The old value is restored and the warning shown for any rejection, whether it
				// came from a limit or from an exception.
				if (!isWithinLimits)
				{
					inputValue = tempValue;
					ACR.PRIVONO.TRPublic.MBox.Show(this.FindForm(), messageList[1], messageList[0], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, false);
				}
			}
		}
		/// <summary>
		/// Saves every page in panel order, using the first grid with a Tag in each GroupBox. An
		/// App page is split into two parts: the first part goes to SaveAppInfo straight away, and
		/// the second joins the device list. Each Device page adds one XML string to the same list,
		/// which is saved once after the loop with SaveDeviceInfo. Each connection or logger page
		/// is saved at once under its grid Tag as the key.
		/// </summary>
		public void ProcessXmls()
		{
			try
			{
				TabKey appDevKey = TabKey.App;
				System.Windows.Forms.GroupBox tempGroupBox = new System.Windows.Forms.GroupBox();
				C1.Win.C1FlexGrid.C1FlexGrid fgTemp = new C1.Win.C1FlexGrid.C1FlexGrid();
				string tempTag = "";
				System.Collections.ArrayList arlTempXml = new System.Collections.ArrayList();
				System.Collections.ArrayList arlSaveStateList = new System.Collections.ArrayList();
				System.Collections.ArrayList arlConn = new System.Collections.ArrayList();
				for (int index = 0; index < panelHolder.Controls.Count; index++)
				{
					tempGroupBox = (System.Windows.Forms.GroupBox) panelHolder.Controls[index];
					// The tab kind comes from the GroupBox Tag that LoadGrid set.
					appDevKey = (TabKey) tempGroupBox.Tag;
					for (int child = 0; child < tempGroupBox.Controls.Count; child++)
					{
						if (tempGroupBox.Controls[child].GetType() == fgTemp.GetType()
							&& tempGroupBox.Controls[child].Tag != null)
						{
							fgTemp = (C1.Win.C1FlexGrid.C1FlexGrid) tempGroupBox.Controls[child];
							switch (appDevKey)
							{
								case TabKey.App:
								{
									string[] partsApplication = {"", ""};
									partsApplication = ProcessAppXml(fgTemp);
									arlSaveStateList.Add(partsApplication[1]);
									arlConn.Add(partsApplication[0]);
									// arlConn grows with each App page, and SaveAppInfo receives
									// the whole list collected so far.
									ACR.PRIVONO.Sites.Site.SiteSingleton.SaveAppInfo(SiteName, arlConn);
									break;
								}
								case TabKey.Device:
								{
									arlSaveStateList.Add (ProcessDeviceXml(fgTemp));
									break;
								}
								case TabKey.ConnLogger:
								{
									arlTempXml = new System.Collections.ArrayList();
									tempTag = (string) fgTemp.Tag;
									arlTempXml.Add(ProcessConnAndLoggerXml(fgTemp));
									ACR.PRIVONO.Sites.Site.SiteSingleton.SaveConnAndLoggerInfo(SiteName, tempTag, arlTempXml);
									break;
								}
							}
							// Only one grid per GroupBox is processed.
							break;
						}
					}
				}
				// Called even when no page was processed, in which case the list is empty.
				ACR.PRIVONO.Sites.Site.SiteSingleton.SaveDeviceInfo(SiteName, arlSaveStateList);
			}
			catch (System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
		private void ProcessXmlLists()
		{
		}
		/// <summary>
		/// Writes each row as an XML element whose Header, Prompt, Control and Options are
		/// attributes, with attribute and value text passed through ReplaceXmlInvalids. A value row
		/// becomes a complete element. A list-header or title row opens a container, and its
		/// closing tag waits in strTagName until the next list header or the end. Each list header
		/// moves the text built so far, with its closing tag, into strAppXmlConn and starts again.
		/// So rows [ListHeader A, Text x, ListHeader B, Text y] give nodes[0] = "&lt;A ...&gt;&lt;x
		/// ...&gt;v&lt;/x&gt;&lt;/A&gt;" and nodes[1] = "&lt;B ...&gt;&lt;y
		/// ...&gt;v&lt;/y&gt;&lt;/B&gt;".
		/// </summary>
		private string[] ProcessAppXml(C1.Win.C1FlexGrid.C1FlexGrid fgGrid)
		{
			string[] nodes = { "", "" };
			try
			{
				EntryInfo eiTemp = new EntryInfo();
				string strAppXmlConn = "";
				string strAppXml = "";
				string strTemp = "";
				string strTagName = "";
				int control = 0;
				for (int index = 0; index < fgGrid.Rows.Count; index++)
				{
					eiTemp = (EntryInfo) fgGrid.Rows[index].UserData;
					strTemp = "";
					strTemp += "<" + eiTemp.TagName + " ";
					strTemp += "Header=\"" + ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, eiTemp.Header) + "\" ";
					strTemp += "Prompt=\"" + ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, eiTemp.Prompt) + "\" ";
					strTemp += "Control=\"" + eiTemp.Control.ToString() + "\" ";
					control = System.Convert.ToInt32(eiTemp.Control);
					strTemp += "Options=\"" + ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, eiTemp.Options) + "\" ";
					switch(control)
					{
						case (int) ControlType.ListHeader:
						case (int) ControlType.TitlePromptFixed:
						case (int) ControlType.TitlePromptPageHeader:
							{
								if (control == (int) ControlType.ListHeader)
								{
									// strAppXmlConn is replaced here, not appended to, so it holds
									// only the section that the latest list header closed.
									strAppXmlConn = strAppXml + strTagName;
									strAppXml = "";
								}
								strAppXml += strTemp;
								strAppXml += ">";
								strTagName = "</" + eiTemp.TagName + ">";
								break;
							}
						default:
							{
								strAppXml += strTemp;
								strAppXml += ">" + ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, eiTemp.Value);
								strAppXml += "</" + eiTemp.TagName + ">";
								break;
							}
					}
				}
				if (strAppXmlConn.Length > 0)
				{
					nodes[0] = strAppXmlConn;
				}
				if (strAppXml.Length > 0)
				{
					// The last container's closing tag is added only at the end, after all of its
					// rows.
					nodes[1] = strAppXml + strTagName;
				}
			}
			catch (System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
			return nodes;
		}
		/// <summary>
		/// Writes the rows with the same element scheme as ProcessAppXml but never splits. Title
		/// rows open the wrapper element, whose closing tag is added after the last row.
		/// List-header rows are written as ordinary value elements, and an empty grid returns "".
		/// </summary>
		private string ProcessDeviceXml(C1.Win.C1FlexGrid.C1FlexGrid fgGrid)
		{
			string devXml = "";
			try
			{
				EntryInfo eiTemp = new EntryInfo();
				string strDevXml = "";
				string strTemp = "";
				string strTagName = "";
				int control = 0;
				for (int index = 0; index < fgGrid.Rows.Count; index++)
				{
					eiTemp = (EntryInfo) fgGrid.Rows[index].UserData;
					strTemp = "";
					strTemp += "<" + eiTemp.TagName + " ";
					strTemp += "Header=\"" + ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, eiTemp.Header) + "\" ";
					strTemp += "Prompt=\"" + ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, eiTemp.Prompt) + "\" ";
					strTemp += "Control=\"" + eiTemp.Control.ToString() + "\" ";
					control = System.Convert.ToInt32(eiTemp.Control);
					strTemp += "Options=\"" + ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, eiTemp.Options) + "\" ";
					switch(control)
					{
						case (int) ControlType.TitlePromptFixed:
						case (int) ControlType.TitlePromptPageHeader:
							{
								strDevXml += strTemp;
								strDevXml += ">";
								strTagName = "</" + eiTemp.TagName + ">";
								break;
							}
						default:
							{
								strDevXml += strTemp;
								strDevXml += ">" + ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, eiTemp.Value);
								strDevXml += "</" + eiTemp.TagName + ">";
								break;
							}
					}
				}
				if (strDevXml.Length > 0)
				{
					devXml = strDevXml + strTagName;
				}
			}
			catch (System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
			return devXml;
		}
		/// <summary>
		/// Same split as ProcessAppXml, but only list-header and fixed-title rows open containers;
		/// page-header title rows are written as value elements. nodes[0] gets the section closed
		/// by the latest list header, and nodes[1] gets the rest with its closing tag.
		/// </summary>
		private string[] ProcessConnAndLoggerXml(C1.Win.C1FlexGrid.C1FlexGrid fgGrid)
		{
			string[] nodes = { "", "" };
			try
			{
				EntryInfo eiTemp = new EntryInfo();
				string strConnSetXml = "";
				string strConnXml = "";
				string strTemp = "";
				string strTagName = "";
				int control = 0;
				for (int index = 0; index < fgGrid.Rows.Count; index++)
				{
					eiTemp = (EntryInfo) fgGrid.Rows[index].UserData;
					strTemp = "";
					strTemp += "<" + eiTemp.TagName + " ";
					strTemp += "Header=\"" + ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, eiTemp.Header) + "\" ";
					strTemp += "Prompt=\"" + ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, eiTemp.Prompt) + "\" ";
					strTemp += "Control=\"" + eiTemp.Control.ToString() + "\" ";
					control = System.Convert.ToInt32(eiTemp.Control);
					strTemp += "Options=\"" + ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, eiTemp.Options) + "\" ";
					switch(control)
					{
						case (int) ControlType.ListHeader:
						case (int) ControlType.TitlePromptFixed:
						{
							if (control == (int) ControlType.ListHeader)
							{
								strConnSetXml = strConnXml + strTagName;
								strConnXml = "";
							}
							strConnXml += strTemp;
							strConnXml += ">";
							strTagName = "</" + eiTemp.TagName + ">";
							break;
						}
						default:
						{
							strConnXml += strTemp;
							strConnXml += ">" + ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, eiTemp.Value);
							strConnXml += "</" + eiTemp.TagName + ">";
							break;
						}
					}
				}
				if (strConnSetXml.Length > 0)
				{
					nodes[0] = strConnSetXml;
				}
				if (strConnXml.Length > 0)
				{
					nodes[1] = strConnXml + strTagName;
				}
			}
			catch (System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
			return nodes;
		}
		public string ConnType
		{
			get {return m_ConnType;}
			set { m_ConnType = value;}
		}
		/// <summary>
		/// Filled during Load with one icon index per page, in panel order.
		/// </summary>
		public System.Collections.ArrayList IconIndices
		{
			get {return m_IconIndices;}
			set { m_IconIndices = value;}
		}
		public string PropertyTitle
		{
			get {return m_PropertyTitle;}
			set { m_PropertyTitle = value;}
		}
		public string SettingTitle
		{
			get {return m_SettingTitle;}
			set { m_SettingTitle = value;}
		}
		/// <summary>
		/// An empty name makes Load skip building the pages.
		/// </summary>
		public string SiteName
		{
			get {return m_SiteName;}
			set { m_SiteName = value;}
		}
		/// <summary>
		/// Returns the resource string for the current culture. The default is returned when the
		/// resource is missing or empty, or when the lookup throws, in which case the exception is
		/// reported first.
		/// </summary>
		private string GetResource(string resourceName, string resourceDefault)
		{
			string returnValue = resourceDefault;
			try
			{
				string tempReturn = "";
				tempReturn = ACR.PRIVONO.Sites.Site.RM.GetString(resourceName, ACR.PRIVONO.Sites.Site.CI);
				if (tempReturn != null && tempReturn.Length > 0)
				{
					returnValue = tempReturn;
				}
			}
			catch(System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
			return returnValue;
		}
		private void ConfigureHelp(string defaultName)
		{
			try
			{
				// The help file is looked up in the preferences help folder, using the localized
				// file name when one is present and the default otherwise.
				helpPro.HelpNamespace = ACR.PRIVONO.TRPublic.Preferences.PathToHelpFiles() + GetResource("HelpFile", defaultName);
			}
			catch(System.Exception excep)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(excep, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, ACR.PRIVONO.TRPublic.OutputKey.ProcessError, true, false);
			}
		}
	}
}
