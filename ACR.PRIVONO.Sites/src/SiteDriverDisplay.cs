/*
 * Settings dialog that shows one of three editable two-column grids, chosen by SiteDriverTreeKey:
 * the logger list, preferred loggers per site connection, or the info settings of one logger. On
 * load it picks a help topic, fetches data with RetrieveInfo, adds a single tree node and builds
 * the grid through TreeStep. Each row keeps its EntryInfo in the row's UserData. Clicking a
 * setting cell opens a SiteInput dialog, copies the edited values back into the row and enables
 * Apply. Apply, OK, or closing with Apply enabled writes the grid back through ProcessInputs,
 * which then fetches the data again; the public properties must be set before the form loads
 * because Load reads them.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Xml;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.Sites
{
	/// <summary>
	/// Summary description for SiteDriverDisplay.
	/// </summary>
	public class SiteDriverDisplay : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.HelpProvider helpPro;
		private System.Windows.Forms.PictureBox pictureTop;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.GroupBox groupButtons;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Panel panelCenter;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.GroupBox groupEdit;
		private System.Windows.Forms.Label labelEdit;
		private System.Windows.Forms.Panel panelEdit;
		private System.Windows.Forms.TreeView treeSettings;
		private System.Windows.Forms.ToolTip toolTip1;
		#endregion

		#region Local Variables
		/// <summary>
		/// Header text for column 0 in PreferredLoggers mode; LoadResources replaces it with the
		/// "ConnectionTitle" resource when one is found.
		/// </summary>
		private string m_ConnectionTitle = "Connection";
		/// <summary>
		/// Help topic passed to Help.ShowHelp; the Load handler overwrites it according to
		/// SiteDriverTreeKey, so this initial value matters only if Load never runs.
		/// </summary>
		private string m_HelpTag = "ToolsPreferredLoggers.htm";
		/// <summary>
		/// Set to true by ProcessInputsGrid(LoggerEntryInfo) whenever a logger row is matched and
		/// saved; nothing in this class sets it back to false, so a caller can read it after the
		/// dialog closes.
		/// </summary>
		private bool m_IsLoggersSettingsEditted = false;
		/// <summary>
		/// Filled by RetrieveInfo in LoggersName mode; every item is cast to LoggerEntryInfo by
		/// LoadGridLoggers and ProcessInputs.
		/// </summary>
		private ArrayList m_LoggerEntryInfoList = new ArrayList();
		/// <summary>
		/// Settings string fetched by RetrieveInfo in info-settings mode and passed to
		/// GetInfoSettingsTransMatchList when the grid is built.
		/// </summary>
		private string m_LoggerInfoSettings = String.Empty;
		private string m_LoggerInfoSettingsConnType = String.Empty;
		private string m_LoggerInfoSettingsDefaults = String.Empty;
		private string m_LoggerInfoSettingsLocalName = String.Empty;
		private string m_LoggerInfoSettingsLoggerName = String.Empty;
		private string m_LoggerInfoSettingsLoggerType = String.Empty;
		/// <summary>
		/// Opening tag at index 0 and closing tag at index 1, taken from the first entry of the
		/// info-settings list and used to wrap the rows serialized by
		/// ProcessInputsGrid(C1FlexGrid).
		/// </summary>
		private string[] m_LoggerInfoSettingsTags = {String.Empty, String.Empty};
		private string m_LoggerTitle = "Logger";
		/// <summary>
		/// Resource keys paired by index with m_NodeTitles; LoadResources looks up
		/// NodeTitleNames[i] to replace NodeTitles[i], so both arrays must keep the same length and
		/// order.
		/// </summary>
		private string[] m_NodeTitleNames = {"NodeTitleLoggers", "NodeTitlePreferred"};
		/// <summary>
		/// Indexed by the numeric value of SiteDriverTreeKey in SettingsTreeInit, so the order has
		/// to follow the values of LoggersName and PreferredLoggers.
		/// </summary>
		private string[] m_NodeTitles = {"Logger List", "Preferred Loggers"};
		/// <summary>
		/// Header text for column 1; LoadResources sets it to the "SettingTitle" resource or
		/// "Setting".
		/// </summary>
		private string m_SettingTitle = "";
		/// <summary>
		/// Mode switch read by Load, RetrieveInfo, TreeStep, ProcessInputs, LoadGridFixedTitles and
		/// the cell handler; any value other than LoggersName or PreferredLoggers is treated as
		/// LoggersInfoSettings.
		/// </summary>
		private SiteDriverDisplayKey m_SiteDriverTreeKey = SiteDriverDisplayKey.LoggersName;
		/// <summary>
		/// Site connections (SConnection) fetched by RetrieveInfo in PreferredLoggers mode;
		/// LoadGrid shows them and ProcessInputs saves them.
		/// </summary>
		private ArrayList m_SitesList = new ArrayList();
		#endregion

		#region Constructors
		/// <summary>
		/// Builds the controls, attaches the shared icon list to the tree, localizes the texts and
		/// points the help provider at the help file.
		/// </summary>
		public SiteDriverDisplay()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Initialize Resources
			treeSettings.ImageList = Preferences.PrefsSingleton.ImageListIcons;
			// LoadResources reads the Name and Text of controls created by InitializeComponent, so
			// it has to run after it.
			LoadResources();
			// "TRS2.chm" is only the fallback used when no "HelpFile" resource exists.
			ConfigureHelp("TRS2.chm");
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components such as the tooltip are disposed only on an explicit Dispose, not
			// when finalizing.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code (REQUIRED)
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SiteDriverDisplay));
			this.helpPro = new System.Windows.Forms.HelpProvider();
			this.pictureTop = new System.Windows.Forms.PictureBox();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.groupButtons = new System.Windows.Forms.GroupBox();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.panelCenter = new System.Windows.Forms.Panel();
			this.groupEdit = new System.Windows.Forms.GroupBox();
			this.panelEdit = new System.Windows.Forms.Panel();
			this.labelEdit = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.treeSettings = new System.Windows.Forms.TreeView();
			this.panelBottom.SuspendLayout();
			this.groupButtons.SuspendLayout();
			this.panelCenter.SuspendLayout();
			this.groupEdit.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureTop
			// 
			this.pictureTop.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.pictureTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureTop.Image")));
			this.pictureTop.Location = new System.Drawing.Point(0, 0);
			this.pictureTop.Name = "pictureTop";
			this.pictureTop.Size = new System.Drawing.Size(698, 68);
			this.pictureTop.TabIndex = 23;
			this.pictureTop.TabStop = false;
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.groupButtons);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(160, 370);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(538, 48);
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
			this.buttonCancel.Location = new System.Drawing.Point(448, 16);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonApply
			// 
			this.buttonApply.Enabled = false;
			this.buttonApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonApply.Location = new System.Drawing.Point(368, 16);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.TabIndex = 1;
			this.buttonApply.Text = "&Apply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(288, 16);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// panelCenter
			// 
			this.panelCenter.AutoScroll = true;
			this.panelCenter.BackColor = System.Drawing.SystemColors.Control;
			this.panelCenter.Controls.Add(this.groupEdit);
			this.panelCenter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelCenter.Location = new System.Drawing.Point(160, 68);
			this.panelCenter.Name = "panelCenter";
			this.panelCenter.Size = new System.Drawing.Size(538, 302);
			this.panelCenter.TabIndex = 25;
			// 
			// groupEdit
			// 
			this.groupEdit.Controls.Add(this.panelEdit);
			this.groupEdit.Controls.Add(this.labelEdit);
			this.groupEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupEdit.Location = new System.Drawing.Point(0, 0);
			this.groupEdit.Name = "groupEdit";
			this.groupEdit.Size = new System.Drawing.Size(538, 302);
			this.groupEdit.TabIndex = 2;
			this.groupEdit.TabStop = false;
			// 
			// panelEdit
			// 
			this.panelEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEdit.Location = new System.Drawing.Point(3, 48);
			this.panelEdit.Name = "panelEdit";
			this.panelEdit.Size = new System.Drawing.Size(532, 251);
			this.panelEdit.TabIndex = 3;
			// 
			// labelEdit
			// 
			this.labelEdit.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEdit.Location = new System.Drawing.Point(3, 16);
			this.labelEdit.Name = "labelEdit";
			this.labelEdit.Size = new System.Drawing.Size(532, 32);
			this.labelEdit.TabIndex = 2;
			this.labelEdit.Text = "Select an entry to edit";
			this.labelEdit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// treeSettings
			// 
			this.treeSettings.Dock = System.Windows.Forms.DockStyle.Left;
			this.treeSettings.ImageIndex = -1;
			this.treeSettings.Location = new System.Drawing.Point(0, 68);
			this.treeSettings.Name = "treeSettings";
			this.treeSettings.SelectedImageIndex = -1;
			this.treeSettings.Size = new System.Drawing.Size(160, 350);
			this.treeSettings.TabIndex = 26;
			this.treeSettings.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeSettings_AfterSelect);
			// 
			// SiteDriverDisplay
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
			this.helpPro.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SiteDriverDisplay";
			this.helpPro.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Settings";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SiteDriverDisplay_Closing);
			this.Load += new System.EventHandler(this.SiteDriverDisplay_Load);
			this.panelBottom.ResumeLayout(false);
			this.groupButtons.ResumeLayout(false);
			this.panelCenter.ResumeLayout(false);
			this.groupEdit.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events

		// Form Open
		private void SiteDriverDisplay_Load(object sender, EventArgs e)
		{
			try
			{
				// Setting Helpfile additional information
				switch (SiteDriverTreeKey)
				{
					// The logger list has its own help topic; every other key, including
					// LoggersInfoSettings, falls through to the preferred loggers topic.
					case SiteDriverDisplayKey.LoggersName:
						HelpTag = "ToolsLoggerList.htm";
						break;
					case SiteDriverDisplayKey.PreferredLoggers:
					default:
						HelpTag = "ToolsPreferredLoggers.htm";
						break;
				}

				// The grid loaders read the lists that RetrieveInfo fills, so the fetch must come
				// before TreeStep or the grid would be built from empty data.
				RetrieveInfo();
				SettingsTreeInit();
				TreeStep();
			}
			catch (Exception ex)
			{
				// Errors are only reported, and the form still opens, possibly with an empty grid.
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}

		// Form Close
		private void SiteDriverDisplay_Closing(object sender, CancelEventArgs e)
		{
			try
			{
				// An enabled Apply button is the only marker of unsaved edits; when it is disabled
				// the form closes without asking.
				if (buttonApply.Enabled)
				{
					DialogResult dr = MBox.Show(this,
						Preferences.GetUnappliedRequest(),
						Preferences.AppName,
						MessageBoxButtons.YesNoCancel,
						MessageBoxIcon.Question,
						false);
					// Processes pending window messages so the form repaints after the message box
					// before any save starts.
					Application.DoEvents();
					// Cancel keeps the form open, Yes saves and then closes, and No closes and
					// discards the edits.
					if (dr == DialogResult.Cancel)
					{
						e.Cancel = true;
					}
					else if (dr == DialogResult.Yes)
					{
						// Apply is still enabled here, so OkChanges really saves.
						OkChanges();
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}

		#region Tree
		// Node Selected
		private void treeSettings_AfterSelect(object sender, TreeViewEventArgs e)
		{
		}

		#endregion

		#region Buttons
		// Help
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Opens the help file set in ConfigureHelp at the topic chosen in Load, owned by
				// the form that owns this dialog.
				Help.ShowHelp(Owner, helpPro.HelpNamespace, HelpTag);
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}

		// OK Button
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// OkChanges disables Apply before saving, so the Closing handler raised by Close
				// does not ask again.
				OkChanges();
				Close();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}

		// Apply Button
		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Disabled before saving so a later close does not prompt. ProcessInputs fetches
				// the data again in its finally block, and TreeStep then rebuilds the grid from
				// that fresh data.
				buttonApply.Enabled = false;
				ProcessInputs();
				TreeStep();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}

		// Cancel Button
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Closing still runs the unapplied-changes prompt when Apply is enabled.
				Close();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}
		#endregion

		#region C1FlexGrid 
		/// <summary>
		/// Handles every mouse press on a grid, ignoring presses outside the row and column range,
		/// such as the empty area below the last row.
		/// </summary>
		private void c1FGrid_BeforeMouseDown(object sender, C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e)
		{
			try
			{
				// locals
				C1.Win.C1FlexGrid.C1FlexGrid fgTemp = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
				bool mouseOK = false;
				// assign grid for cleaner code
				if (fgTemp.MouseRow >= 0 &&
					fgTemp.MouseCol >= 0 &&
					fgTemp.MouseRow < fgTemp.Rows.Count &&
					fgTemp.MouseCol < fgTemp.Cols.Count)
				{
					mouseOK = true; 
				}

				if(mouseOK == true)
				{
					// Row 0 holds the titles and column 0 the names; both are fixed and never
					// editable, so presses there are cancelled.
					if (fgTemp.MouseRow == 0 || fgTemp.MouseCol == 0)
					{
						e.Cancel = true;
					}
						//check and set all checked radio buttons
					else 
					{
						// For check cells the grid's own handling of the press is cancelled, so
						// the checkbox changes only through the SiteInput dialog below.
						if (fgTemp.GetCellCheck(fgTemp.MouseRow, fgTemp.MouseCol) != C1.Win.C1FlexGrid.CheckEnum.None)
						{
							e.Cancel = true;
						}
						
						// Every data cell press selects the cell and goes to the handler; the
						// handler acts only on column 1 rows that carry UserData.
						fgTemp.Select(fgTemp.MouseRow, fgTemp.MouseCol);
						c1FGridButtonHandler(ref fgTemp, fgTemp.MouseRow, fgTemp.MouseCol);
					}		 
				}				
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}

		private void c1FGrid_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				C1.Win.C1FlexGrid.C1FlexGrid fgTemp = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
				// Raised by the "..." button that the text and check styles show in column 1; the
				// bounds check skips negative indexes.
				if (e.Row >= 0 && e.Col >= 0)
				{
					c1FGridButtonHandler(ref fgTemp, e.Row, e.Col);
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}
		#endregion

		#endregion

		#region C1FlexGrid minor procedures

		/// <summary>
		/// Edits one setting cell through a SiteInput dialog and writes the result back into the
		/// grid rows and their UserData.
		/// </summary>
		private void c1FGridButtonHandler(ref C1.Win.C1FlexGrid.C1FlexGrid fgTemp, int row, int col)
		{
			try
			{
				// Only column 1 of rows that carry an EntryInfo is editable; header rows and name
				// cells are ignored.
				if (fgTemp.Rows[row].UserData != null &&
					col == 1)
				{
					ArrayList tempList = new ArrayList();
					EntryInfo wiRow = (EntryInfo)fgTemp.Rows[row].UserData;
					string tempString = fgTemp.GetDataDisplay(row, col);
					// Only the logger list allows a blank value, which then marks the name cell as
					// blank.
					bool allowBlank = (SiteDriverTreeKey == SiteDriverDisplayKey.LoggersName);

					bool forceRefresh = false;

					EntryInfo element;

					// Control values of 10 or more group rows: every row with the same Control
					// value is edited in one dialog. For example, rows 2, 4 and 5 with Control 12
					// all go into tempList in grid order.
					if (wiRow.Control >= 10)
					{
						for (int rowCount = 1; rowCount < fgTemp.Rows.Count; rowCount++)
						{
							element = (EntryInfo)fgTemp.Rows[rowCount].UserData;
							if (element.Control == wiRow.Control)
							{
								tempList.Add(element);
							}
						}
					}
					else
					{
						// The GraphFilename setting in info-settings mode gets a save-file picker
						// before each showing of the dialog.
						if (SiteDriverTreeKey == SiteDriverDisplayKey.LoggersInfoSettings &&
							wiRow.TagName == "GraphFilename")
						{
							forceRefresh = true;
						}
						tempList.Add(wiRow);
					}

					// Built once from the entries, the cell's display text and the blank flag,
					// then reused on every Retry pass.
					SiteInput input = new SiteInput(tempList, tempString, allowBlank);
					DialogResult dr = new DialogResult();
					dr = DialogResult.Retry;
					// Top-most mode is turned off so the dialogs can come to the front; the
					// finally block turns it back on even after an error.
					Preferences.PrefsSingleton.RealtimeTopMostOff();

					// The dialog is shown again for as long as it returns Retry. Retry is not
					// Cancel, so each Retry pass also copies its values back into the grid.
					while (dr == DialogResult.Retry)
					{
						if (forceRefresh)
						{
							// May replace the Value of tempList[0] with the file chosen in the
							// picker; cancelling the picker leaves it unchanged.
							GetFilePath(ref tempList);
						}
						dr = input.ShowDialog();
						// Every result except Cancel, including Retry and Abort, is treated as an
						// edit and enables Apply.
						if (dr != DialogResult.Cancel)
						{
							// Apply button should be refreshed now
							buttonApply.Enabled = true;
							Application.DoEvents();

							bool grdRefreshedFully = true;
							ArrayList list = new ArrayList();
							if (SiteDriverTreeKey == SiteDriverDisplayKey.LoggersInfoSettings)
							{
								input.ProcessInputs(true, true); // be sure to also get Gui values and force LoggerName check
							}
							else
							{
								input.ProcessInputs(true);
							}
							// The returned entries are assumed to be in the same order as the
							// entries passed in.
							list = input.EntryList;

							EntryInfo gridInfo;
							EntryInfo dlgInfo;

							if (wiRow.Control >= 10)
							{
								// listCount walks the dialog's list in step with the matching grid
								// rows; for example, grid rows 2, 4 and 5 map to list[0], list[1]
								// and list[2], and matching rows beyond list.Count stay unchanged.
								int listCount = 0;
								bool match = true;

								for (int rowCount = 1; rowCount < fgTemp.Rows.Count; rowCount++)
								{
									gridInfo = (EntryInfo)fgTemp.Rows[rowCount].UserData;
									match = true;

									if (gridInfo.Control == wiRow.Control &&
										listCount < list.Count)
									{
										dlgInfo = (EntryInfo)list[listCount];
										listCount += 1;
										// A row is rewritten only when its tag or value differs.
										// In that case the tag, header, prompt, options and value
										// are all copied, and the cell is redrawn.
										if (gridInfo.TagName != dlgInfo.TagName)
										{   //verify tag
											match = false;
										}
										else if (gridInfo.Value != dlgInfo.Value)
										{   //verify value
											match = false;
										}

										if (!match)
										{
											grdRefreshedFully = false;
											gridInfo.TagName = dlgInfo.TagName;
											gridInfo.Header = dlgInfo.Header;
											gridInfo.Prompt = dlgInfo.Prompt;
											gridInfo.Options = dlgInfo.Options;
											gridInfo.Value = dlgInfo.Value;
											LoadGridControl(ref fgTemp, rowCount, gridInfo);
											fgTemp.Rows[rowCount].UserData = gridInfo;
										}
									}
								}
							}
							else
							{
								// A single-entry edit compares the clicked row with the first
								// returned entry.
								gridInfo = (EntryInfo)fgTemp.Rows[row].UserData;
								dlgInfo = (EntryInfo)list[0];

								// In the logger list, Abort or a value of only spaces (for example
								// "  ") clears the value to "" and strikes out the name cell. A
								// non-empty value sets the plain style again.
								if (allowBlank)
								{
									if (dr == DialogResult.Abort || dlgInfo.Value.Trim() == "")
									{
										dlgInfo.Value = "";
										fgTemp.SetCellStyle(row, 0,
											(fgTemp.Styles[CellStyleType.GridBlank.ToString()]));
									}
									else
									{
										if (dlgInfo.Value != "")
										{
											fgTemp.SetCellStyle(row, 0,
												(fgTemp.Styles[CellStyleType.GridNoButton.ToString()]));
										}
									}
								}

								// The value is written back and column 1 redrawn only when it
								// changed; an unchanged value leaves the row untouched.
								if (gridInfo.Value != dlgInfo.Value)
								{
									grdRefreshedFully = false;
									gridInfo.Value = dlgInfo.Value;
									LoadGridControl(ref fgTemp, row, gridInfo);
									fgTemp.Rows[row].UserData = gridInfo;
								}
							}
						}
					}
					// The dialog is disposed only after the Retry loop has ended.
					input.Dispose();
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
			finally
			{
				// Runs on every exit, including errors and the early return for non-editable
				// cells, so top-most mode is always turned back on.
				Preferences.PrefsSingleton.RealtimeTopMostOn();
			}
		}
		#endregion

		#region Subroutines

		/// <summary>
		/// Saves only when Apply is enabled, and disables it first so a later Closing does not
		/// prompt again.
		/// </summary>
		private void OkChanges()
		{
			try
			{
				if (buttonApply.Enabled)
				{
					buttonApply.Enabled = false;
					ProcessInputs();
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}

		// Set Log File Path
		private void GetFilePath(ref ArrayList argEntryInfoList)
		{
			// Lets the user choose a log file path for the first entry in the list and stores the
			// chosen name in that entry's Value.
			SaveFileDialog dlg = new SaveFileDialog();
			EntryInfo element;
			DialogResult savedFileRequest;
			string strtempDLF = "Data Logger Format(*.dlf)|*.dlf";

			try
			{
				element = (EntryInfo)argEntryInfoList[0];

				if (element.Value != null &&
					element.Value.Length > 0)
				{
					dlg.FileName = element.Value;
					// For example, "C:\logs\a.dlf" gives slashIndex 7 and InitialDirectory
					// "C:\logs". A value with no backslash (-1) or a leading one (0) keeps the
					// dialog's default folder.
					int slashIndex = element.Value.LastIndexOf("\\");
					if (slashIndex > 0)
					{
						dlg.InitialDirectory = element.Value.Substring(0, slashIndex);
					}
				}
				else
				{
					dlg.FileName = LoggerInfoSettingsLoggerName;
				}

				// A "SiteDriverDisplaySaveAsExt" resource replaces the built-in filter when it is
				// present.
				strtempDLF = GetResource("SiteDriverDisplaySaveAsExt", 
					strtempDLF);

				// The default extension is the last four characters of the filter, ".dlf" for the
				// built-in one; a replacement filter must also end with a dot and a three-letter
				// extension for this to hold.
				dlg.DefaultExt = strtempDLF.Substring(strtempDLF.Length - 4);
				dlg.Filter = strtempDLF;
				dlg.FilterIndex = 0;
				dlg.RestoreDirectory = false;
				dlg.ValidateNames = true;
				dlg.AddExtension = true;
				dlg.OverwritePrompt = false;// prompt manually later
				savedFileRequest = dlg.ShowDialog();
				// only process if we have a filename
				if (savedFileRequest == DialogResult.OK)
				{
					Application.DoEvents();
					// Only OK stores the path; any other result leaves the entry unchanged. The
					// updated entry is then put back into slot 0 of the list.
					element.Value = dlg.FileName;
					argEntryInfoList[0] = element;
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
			finally
			{
				if (dlg != null)
					dlg.Dispose();
			}
		}

		#endregion

		#region Grid minor routines
		// Fill Grid for Preferred Loggers
		private void LoadGrid()
		{
			// Builds the preferred loggers grid. For each default application it takes the driver
			// type and a filter from the type's default entries. It then adds one row for each
			// site connection of that type that has a preferred loggers entry.
			try
			{
				int rowIndex = 0;
				int colIndex = 0;
				C1.Win.C1FlexGrid.C1FlexGrid fg = new C1.Win.C1FlexGrid.C1FlexGrid();

				// Wire Events
				fg.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(c1FGrid_CellButtonClick);
				fg.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(c1FGrid_BeforeMouseDown);

				PrepGrid(ref fg);
				// Row 0 must exist before LoadGridFixedTitles, which writes titles only when the
				// grid has at least one row.
				fg.Rows.Add();

				// Retrieve list of sites to display
				LoadGridFixedTitles(ref fg);
				ArrayList defaultApps = ACR.PRIVONO.Sites.Site.SiteSingleton.GetDefaultAppList();
				string tempDriverType = "";
				for (int i = 0; i < defaultApps.Count; i++)
				{
					ArrayList defaultEntryInfoList = new ArrayList();
					ArrayList defaultTranslateList = new ArrayList();
					string[] defaultValues = {"", "", ""};
					XmlDocument defaultDoc = new XmlDocument();
					ArrayList defaultFilter = new ArrayList();
					bool translateProcessed = false;

					// Element 1 of each record is the driver type; the other elements are not read
					// here.
					string[] driverRecord = (string[])defaultApps[i];
					tempDriverType = driverRecord[1];
					defaultEntryInfoList = ACR.PRIVONO.Sites.Site.SiteSingleton.InfoDefaultAppAndDeviceList(tempDriverType);

					// Without default entries for the type, no filter or translation is built, and
					// the connection's parsed entries are used as they are (see the else branch
					// below).
					if (defaultEntryInfoList.Count > 0)
					{
						defaultTranslateList = ACR.PRIVONO.Sites.Site.SiteSingleton.GetInfoTranslateList("App", TabKey.App);
						defaultValues = (string[])defaultEntryInfoList[0];
						// Only the first default entry's XML is parsed into the filter.
						defaultDoc.LoadXml(defaultValues[0]); // select first value
						ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref defaultFilter, defaultDoc.ChildNodes[0], 0);
						translateProcessed = true;
					}

					for (int j = 0; j < SitesList.Count; j++)
					{
						SConnection connectionX = (SConnection)SitesList[j];
						// Driver types are compared without regard to case.
						if (connectionX.DriverType.ToUpper() == tempDriverType.ToUpper())
						{
							XmlDocument tempDoc = new XmlDocument();
							ArrayList tempEntryInfoList = new ArrayList();
							ArrayList tempEntryInfoListMatched = new ArrayList();
							tempDoc.LoadXml(connectionX.AppInfo);
							ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref tempEntryInfoList, tempDoc.ChildNodes[0],
								0);
							if (translateProcessed)
							{
								tempEntryInfoListMatched =
									ACR.PRIVONO.Sites.Site.SiteSingleton.MatchEntryInfo(defaultFilter, tempEntryInfoList);
								tempEntryInfoListMatched = ACR.PRIVONO.Sites.Site.SiteSingleton.TranslateEntryInfo(
									tempEntryInfoListMatched,
									defaultTranslateList);
							}
							else
							{
								tempEntryInfoListMatched = tempEntryInfoList;
							}
							for (int k = 0; k < tempEntryInfoListMatched.Count; k++)
							{
								EntryInfo connection = (EntryInfo)tempEntryInfoListMatched[k];
								// Only the first entry with the preferred loggers tag makes a row,
								// and a connection without one gets none. Column 0 holds
								// NameFromUser, which ProcessInputsGrid(SConnection) later matches
								// to save the row.
								if (connection.TagName ==
									ACR.PRIVONO.Sites.Site.SiteSingleton.PreferredLoggersTag)
								{
									rowIndex = fg.Rows.Count;
									colIndex = 0;
									fg.Rows.Add();
									fg[rowIndex, colIndex] =
										connectionX.NameFromUser;
									fg.Rows[rowIndex].AllowEditing = false;
									fg.SetCellStyle(rowIndex, colIndex,
										fg.Styles[CellStyleType.GridNoButton.ToString()]);
									ResetColumnWidth(ref fg, colIndex);

									LoadGridControl(ref fg, rowIndex, connection);
									fg.Rows[rowIndex].UserData = connection;
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}
		
		// Fill Grid for Loggers
		private void LoadGridLoggers()
		{
			// Builds the logger list grid with one row per LoggerEntryInfo: the logger name in
			// column 0 and an editable local name in column 1.
			try
			{
				int rowIndex = 0;
				int colIndex = 0;
				C1.Win.C1FlexGrid.C1FlexGrid fg = new C1.Win.C1FlexGrid.C1FlexGrid();

				// Wire Events
				fg.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(c1FGrid_CellButtonClick);
				fg.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(c1FGrid_BeforeMouseDown);

				PrepGrid(ref fg);
				fg.Rows.Add();
				LoadGridFixedTitles(ref fg);

				for (int loggerCounter = 0; loggerCounter < LoggerEntryInfoList.Count; loggerCounter++)
				{
					// Set Name Cell
					LoggerEntryInfo loggerStruct = (LoggerEntryInfo)LoggerEntryInfoList[loggerCounter];

					// Set Logger Id Cell
					EntryInfo loggerEntry = new EntryInfo();
					loggerEntry.TagName = "LoggersSettings";
					loggerEntry.Header = GetResource("msgLoggerName", "Logger Name");
					loggerEntry.Prompt = GetResource("SiteDriverDisplay", "Edit Settings");
					// Control 1 makes LoadGridControl show the value as a text cell with the "..."
					// edit button.
					loggerEntry.Control = 1;
					loggerEntry.Options = "50"; // logger name max length
					loggerEntry.Value = loggerStruct.LocalName;

					// Options carries the maximum name length: 50 by default, or 200 when the site
					// uses local names.
					if (ACR.PRIVONO.Sites.Site.SiteSingleton.IsLocalName)
					{
						loggerEntry.Options = "200";
					}

					rowIndex = fg.Rows.Count;
					colIndex = 0;
					fg.Rows.Add();
					// ProcessInputsGrid(LoggerEntryInfo) finds this row again by comparing this
					// text with LoggerName, ignoring case.
					fg[rowIndex, colIndex] =
						loggerStruct.LoggerName;
					fg.Rows[rowIndex].AllowEditing = false;
					fg.SetCellStyle(rowIndex, colIndex,
						fg.Styles[CellStyleType.GridNoButton.ToString()]);
					ResetColumnWidth(ref fg, colIndex);

					LoadGridControl(ref fg, rowIndex, loggerEntry);
					fg.Rows[rowIndex].UserData = loggerEntry;
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}

		// Fill Grid for Loggers Info Settings
		private void LoadGridLoggersInfoSettings()
		{
			// Builds the info-settings grid for one logger from the connection type, logger type,
			// defaults and settings set on the form before loading.
			try
			{
				C1.Win.C1FlexGrid.C1FlexGrid fg = new C1.Win.C1FlexGrid.C1FlexGrid();
				int rowIndex = 0;
				int colIndex = 0;
				ArrayList loggersInfoList = new ArrayList();

				// Wire Events
				fg.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(c1FGrid_CellButtonClick);
				fg.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(c1FGrid_BeforeMouseDown);

				PrepGrid(ref fg);
				fg.Rows.Add();
				LoadGridFixedTitles(ref fg);
				loggersInfoList =
					ACR.PRIVONO.Sites.Site.SiteSingleton.GetInfoSettingsTransMatchList(LoggerInfoSettingsConnType,
					LoggerInfoSettingsLoggerType,
					LoggerInfoSettingsDefaults,
					LoggerInfoSettings, false);

				for (int loggerInfoCounter = 0; loggerInfoCounter < loggersInfoList.Count; loggerInfoCounter++)
				{
					EntryInfo loggerInfo = (EntryInfo)loggersInfoList[loggerInfoCounter];

					// Entry 0 is the enclosing element: it gives no row, only the wrapper tags,
					// and entries 1 onward become rows with their Header in column 0.
					if (loggerInfoCounter == 0)
					{
						// For example, TagName "Root" stores "<Root>" and "</Root>". If the list
						// is empty, the tags keep their earlier values.
						SetLoggerInfoSettingsTags("<" + loggerInfo.TagName + ">", 0);
						SetLoggerInfoSettingsTags("</" + loggerInfo.TagName + ">", 1);
					}
					else
					{
						rowIndex = fg.Rows.Count;
						colIndex = 0;
						fg.Rows.Add();
						fg[rowIndex, colIndex] =
							loggerInfo.Header;
						fg.Rows[rowIndex].AllowEditing = false;
						fg.SetCellStyle(rowIndex, colIndex,
							fg.Styles[CellStyleType.GridNoButton.ToString()]);
						ResetColumnWidth(ref fg, colIndex);

						LoadGridControl(ref fg, rowIndex, loggerInfo);
						fg.Rows[rowIndex].UserData = loggerInfo;
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}

		/// <summary>
		/// Writes the column titles into row 0 and fixes the first row and column; it does nothing
		/// unless the grid already has a row and a column.
		/// </summary>
		private void LoadGridFixedTitles(ref C1.Win.C1FlexGrid.C1FlexGrid fgLoad)
		{
			try
			{
				if (fgLoad.Rows.Count > 0 &&
					fgLoad.Cols.Count > 0)
				{
					switch (SiteDriverTreeKey)
					{
						case SiteDriverDisplayKey.LoggersName:
							fgLoad[0, 0] = LoggerTitle;
							break;
						case SiteDriverDisplayKey.PreferredLoggers:
							fgLoad[0, 0] = ConnectionTitle;
							break;
						case SiteDriverDisplayKey.LoggersInfoSettings:
						default:
							// Info-settings mode titles column 0 with the logger's local name.
							fgLoad[0, 0] = LoggerInfoSettingsLocalName;
							break;
					}
					fgLoad.SetCellStyle(0, 0, 
						fgLoad.Styles[CellStyleType.GridHeaderNormal.ToString()]);

					fgLoad[0, 1] = SettingTitle;
					fgLoad.SetCellStyle(0, 1, 
						fgLoad.Styles[CellStyleType.GridHeaderNormal.ToString()]);

					// The fixed row and column hold titles and names; this is why every loop over
					// data rows starts at row 1.
					fgLoad.Rows.Fixed = 1;
					fgLoad.Cols.Fixed = 1;
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}

		// Set Control within Cell
		private void LoadGridControl(ref C1.Win.C1FlexGrid.C1FlexGrid fgLoad, int row, EntryInfo eiLoad)
		{
			// Shows an entry in column 1 according to its Control code and then widens the column
			// to fit.
			try
			{
				int col = 1;
				string anEntry;
				int anIndex;
				string fileLine;
				string[] flds;
				int iCount;

				switch (eiLoad.Control)
				{
					case 1:
					case 2:
						fgLoad.SetCellStyle(row, col, 
							fgLoad.Styles[CellStyleType.GridTextBox.ToString()]);
						fgLoad[row, col] = eiLoad.Value;
						break;
					case 3:
						fgLoad.SetCellStyle(row, col, 
							fgLoad.Styles[CellStyleType.GridTextBox.ToString()]);
						if (eiLoad.Options.Length > 0) 
						{
							char[] comboDelimiter = {'|'};
							string[] viewAs = eiLoad.Options.Split(comboDelimiter);
							
							// Value indexes the options split on '|'. For example, Options
							// "Low|Mid|High" with Value "2" shows "High", while "5" or "-1" shows
							// "Low". A non-numeric Value throws and leaves the cell unset.
							anIndex = Convert.ToInt32(eiLoad.Value);
							if (anIndex <= viewAs.GetUpperBound(0) &&
								anIndex >= 0)
							{
								fgLoad[row, col] = viewAs[anIndex];
							}
							else
							{
								fgLoad[row, col] = viewAs[0];
							}
						}
						else
						{
							fgLoad[row, col] = eiLoad.Value;
						}
						break;
					case 4:
					case 5:
					case 6:
						fgLoad.SetCellStyle(row, col, 
							fgLoad.Styles[CellStyleType.GridNoButton.ToString()]);
						break;
					case 7:
						fgLoad.SetCellStyle(row, col, 
							fgLoad.Styles[CellStyleType.GridTextBox.ToString()]);
						// For example, "a|b|c" is shown as "a, b, c".
						anEntry = eiLoad.Value.Replace("|", ", ");
						fgLoad[row, col] = anEntry;
						break;
					case 8:
						fgLoad.SetCellStyle(row, col, 
							fgLoad.Styles[CellStyleType.GridTextBox.ToString()]);
						fileLine = "";
						if (eiLoad.Value != null &&
							eiLoad.Value.Length > 0)
						{
							char[] loggerListDelimiter = {','};
							// Each comma-separated item is trimmed and, when it is a key of
							// LoggerDriversHash, replaced by the mapped text. For example, " k1,
							// x" becomes "<mapped k1>, x" once the trailing ", " is removed.
							flds = eiLoad.Value.Split(loggerListDelimiter);
							for (iCount = 0; iCount < flds.Length; iCount++) 
							{
								flds[iCount] = flds[iCount].Trim();
								anEntry = flds[iCount];

								if (TRDriver.TRDriverSingleton.LoggerDriversHash.ContainsKey(
									anEntry))
								{
									anEntry = (string)TRDriver.TRDriverSingleton.LoggerDriversHash[
										anEntry];
								}
					
								fileLine +=  anEntry + ", ";
							}

							if (fileLine.Length > 0 && fileLine.EndsWith(", "))
							{
								fileLine = fileLine.Remove(fileLine.Length - 2, 2);
							}
						}
						fgLoad[row, col] = fileLine;
						break;
					case 0:
						break;
					default:
						fgLoad.SetCellStyle(row, col,
							fgLoad.Styles[CellStyleType.GridVerifyBox.ToString()]);
						fgLoad[row, col] = eiLoad.TagName;

						// Convert.ToBoolean accepts "True" or "False" in any case; a null Value
						// shows unchecked, and any other text throws.
						if (eiLoad.Value != null &&
							Convert.ToBoolean(eiLoad.Value))
						{
							fgLoad.SetCellCheck(row, col, 
								C1.Win.C1FlexGrid.CheckEnum.Checked);
						}
						else
						{
							fgLoad.SetCellCheck(row, col, 
								C1.Win.C1FlexGrid.CheckEnum.Unchecked);
						}
						break;
				}
				// Runs for every Control code, including 0, so column 1 grows to fit the widest
				// value loaded so far.
				ResetColumnWidth(ref fgLoad, col);
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}

		// Grid Column Width Correction
		private void ResetColumnWidth(ref C1.Win.C1FlexGrid.C1FlexGrid fgLoad, int col)
		{
			// Auto-sizes the column but never makes it narrower than it was. For example, a width
			// of 120 that auto-sizes to 90 is put back to 120.
			try
			{
				int theWidth = 0;
				theWidth = fgLoad.Cols[col].Width;
				fgLoad.AutoSizeCol(col);

				if (fgLoad.Cols[col].Width < theWidth)
				{
					fgLoad.Cols[col].Width = theWidth;
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}

		// Prepare Info Areas
		private void PrepGrid(ref C1.Win.C1FlexGrid.C1FlexGrid fgLoad)
		{
			// Only one grid ever lives in panelEdit. The ProcessInputsGrid overloads rely on this,
			// because they take the first C1FlexGrid they find there.
			try
			{
				panelEdit.Controls.Clear();
				panelEdit.Controls.Add(fgLoad);

				PrepGridCellStyles(ref fgLoad);
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}

		// Prepare Cell Styles
		private void PrepGridCellStyles(ref C1.Win.C1FlexGrid.C1FlexGrid fgLoad)
		{
			try
			{
				// Clears all rows and fixes the grid at two columns: names or headers in column 0
				// and values in column 1.
				fgLoad.Rows.Count = 0;
				fgLoad.Cols.Count = 2;

				fgLoad.Cols[0].AllowSorting = false;
				fgLoad.Cols[1].AllowSorting = false;
				fgLoad.Dock = DockStyle.Fill;
				fgLoad.ExtendLastCol = true;
				fgLoad.Visible = true;
				fgLoad.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Columns;
				fgLoad.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Default;

				// Header and Textbox
				C1.Win.C1FlexGrid.CellStyle style1;
				style1 = fgLoad.Styles.Normal;
				// Styles are registered under CellStyleType names, and SetCellStyle looks them up
				// by the same names, so these names must match.
				style1 = fgLoad.Styles.Add(CellStyleType.GridNoButton.ToString());
				style1.DataType = typeof(string);
				style1.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Raised;
				style1.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
				style1.WordWrap = false;
				style1.BackColor = SystemColors.Control;
				style1.ForeColor = SystemColors.ControlText;

				// Normal
				C1.Win.C1FlexGrid.CellStyle style2;
				style2 = fgLoad.Styles.Normal;
				style2 = fgLoad.Styles.Add(CellStyleType.GridTextBox.ToString());
				style2.DataType = typeof(string);
				style2.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Inset;
				style2.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
				style2.WordWrap = false;
				style2.BackColor = SystemColors.Window;
				style2.ForeColor = SystemColors.WindowText;
				// The "..." combo list shows an ellipsis button in the cell, which raises
				// CellButtonClick.
				style2.ComboList = "...";

				// Verify
				C1.Win.C1FlexGrid.CellStyle style3;
				style3 = fgLoad.Styles.Normal;
				style3 = fgLoad.Styles.Add(CellStyleType.GridVerifyBox.ToString());
				style3.DataType = typeof(string);
				style3.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Inset;
				style3.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
				style3.WordWrap = false;
				style3.BackColor = SystemColors.Window;
				style3.ForeColor = SystemColors.WindowText;
				style3.ComboList = "...";

				// Empty
				C1.Win.C1FlexGrid.CellStyle style4;
				style4 = fgLoad.Styles.EmptyArea;
				style4 = fgLoad.Styles.Add(CellStyleType.GridEmptyArea.ToString());
				style4.BackColor = SystemColors.Control;

				// Header Area
				C1.Win.C1FlexGrid.CellStyle style5;
				style5 = fgLoad.Styles.Normal;
				style5 = fgLoad.Styles.Add(CellStyleType.GridHeaderNormal.ToString());
				style5.DataType = typeof(string);
				style5.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Raised;
				style5.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
				style5.WordWrap = false;
				style5.Font = new System.Drawing.Font(fgLoad.Font, System.Drawing.FontStyle.Bold);
				style5.BackColor = SystemColors.Control;
				style5.ForeColor = SystemColors.ControlText;

				C1.Win.C1FlexGrid.CellStyle style6;
				style6 = fgLoad.Styles.Normal;
				// Strikeout style applied to a logger's name cell when its value is blanked.
				style6 = fgLoad.Styles.Add(CellStyleType.GridBlank.ToString());
				style6.DataType = typeof(string);
				style6.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Raised;
				style6.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
				style6.WordWrap = false;
				style6.Font = new System.Drawing.Font(fgLoad.Font, System.Drawing.FontStyle.Strikeout);
				style6.BackColor = SystemColors.Control;
				style6.ForeColor = SystemColors.ControlText;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}
		#endregion

		#region General Subroutines
		// Retrieve Setting Data
		private void RetrieveInfo()
		{
			// Fetches the data for the current mode. It runs on load and again after every save
			// from ProcessInputs, so the grid is rebuilt from stored values.
			try
			{
				switch (SiteDriverTreeKey)
				{
					case SiteDriverDisplayKey.LoggersName:
						LoggerEntryInfoList = ACR.PRIVONO.Sites.Site.SiteSingleton.InfoLoggerList();
						break;
					case SiteDriverDisplayKey.PreferredLoggers:
						SitesList = ACR.PRIVONO.Sites.Site.SiteSingleton.GetSites(true);
						break;
					case SiteDriverDisplayKey.LoggersInfoSettings:
					default:
						// Uses the logger name and local name set on the form by the caller.
						LoggerInfoSettings = ACR.PRIVONO.Sites.Site.SiteSingleton.GetLoggerInfoSettingsQuery(
							LoggerInfoSettingsLoggerName,
							LoggerInfoSettingsLocalName);
						break;
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}

		/// <summary>
		/// Adds a single root node titled by mode; no child nodes are created.
		/// </summary>
		private void SettingsTreeInit()
		{
			try
			{
				string nodeTitle = "";
				switch (SiteDriverTreeKey)
				{
					case SiteDriverDisplayKey.LoggersName:
					case SiteDriverDisplayKey.PreferredLoggers:
						int tKey = (int)SiteDriverTreeKey;
						// A key beyond the array leaves the title empty instead of failing.
						if (tKey < NodeTitles.Length)
						{
							nodeTitle = NodeTitles[tKey];
						}
						break;
					case SiteDriverDisplayKey.LoggersInfoSettings:
					default:
						nodeTitle = LoggerInfoSettingsLoggerName;
						break;
				}
					
				TreeNode tempNode = new TreeNode(nodeTitle);
				// Both states use the same icon from the shared image list.
				tempNode.ImageIndex = 16;
				tempNode.SelectedImageIndex = 16;
				treeSettings.Nodes.Add(tempNode);
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name, 
					MethodInfo.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Console, 
					true, 
					false);
			}
		}

		// Table Refresh
		private void TreeStep()
		{
			// Shows a wait cursor while the grid for the current mode is rebuilt, and restores the
			// default cursor in the finally block even if loading fails.
			try
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					switch (SiteDriverTreeKey)
					{
						case SiteDriverDisplayKey.LoggersName:
							LoadGridLoggers();
							break;
						case SiteDriverDisplayKey.PreferredLoggers:
							LoadGrid(); 
							break;
						case SiteDriverDisplayKey.LoggersInfoSettings:
						default:
							LoadGridLoggersInfoSettings();
							break;
					}
				}
				catch (Exception ex)
				{
					Preferences.PrefsSingleton.PromptErrorMsg(ex,
						MethodInfo.GetCurrentMethod().Name,
						MethodInfo.GetCurrentMethod().DeclaringType.Name,
						OutputKey.Console,
						true,
						false);
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Writes the grid back using the save routine for the current mode. The logger list and
		/// preferred loggers modes call one overload per item, and each call searches the grid for
		/// that item's row.
		/// </summary>
		private void ProcessInputs()
		{
			try
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					switch (SiteDriverTreeKey)
					{
						case SiteDriverDisplayKey.LoggersName:
							for (int i = 0; i < LoggerEntryInfoList.Count; i++)
							{
								LoggerEntryInfo loggerStruct = (LoggerEntryInfo)LoggerEntryInfoList[i];

								ProcessInputsGrid(loggerStruct);
							}
							break;
						case SiteDriverDisplayKey.PreferredLoggers:
							for (int i = 0; i < SitesList.Count; i++)
							{
								SConnection siteX = (SConnection)SitesList[i];

								ProcessInputsGrid(siteX);
							}
							break;
						case SiteDriverDisplayKey.LoggersInfoSettings:
						default:
							ProcessInputsGrid();
							break;
					}
				}
				catch (Exception ex)
				{
					Preferences.PrefsSingleton.PromptErrorMsg(ex,
						MethodInfo.GetCurrentMethod().Name,
						MethodInfo.GetCurrentMethod().DeclaringType.Name,
						OutputKey.Console,
						true,
						false);
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
				// Runs even after a failed save, so the lists always hold the stored state
				// afterwards.
				RetrieveInfo();
			}
		}

		// Save Changes
		private void ProcessInputsGrid(SConnection siteX)
		{
			// Finds the grid in panelEdit, using the new instance only for its type. It then saves
			// the value of the first row whose name matches this site, ignoring case; a site with
			// no matching row is skipped.
			try
			{
				C1.Win.C1FlexGrid.C1FlexGrid fgEdit = new C1.Win.C1FlexGrid.C1FlexGrid();
				EntryInfo iteration = new EntryInfo();
				string name = "";
				for (int index = 0; index < panelEdit.Controls.Count; index++)
				{
					if (panelEdit.Controls[index].GetType() == fgEdit.GetType())
					{
						fgEdit = (C1.Win.C1FlexGrid.C1FlexGrid)panelEdit.Controls[index];

						for (int count = 1; count < fgEdit.Rows.Count; count++)
						{
							name = fgEdit.GetDataDisplay(count, 0);

							// Each site scans the rows from 1, so saving n sites over n rows takes
							// about n squared comparisons.
							if (name.ToUpper() == siteX.NameFromUser.ToUpper())
							{
								iteration = (EntryInfo)fgEdit.Rows[count].UserData;
								ACR.PRIVONO.Sites.Site.SiteSingleton.SetPreferredLoggersEdit(
									iteration.Value, siteX.AppInfo, siteX.DriverType, siteX.NameFromUser);
								break;
							}
						}
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name,
					MethodInfo.GetCurrentMethod().DeclaringType.Name,
					OutputKey.Console,
					true,
					false);
			}
		}

		/// <summary>
		/// Saves the edited local name of one logger. The row is matched by comparing column 0 with
		/// LoggerName, ignoring case, and the value is saved even when it was not changed.
		/// </summary>
		private void ProcessInputsGrid(LoggerEntryInfo leiStruct)
		{
			try
			{
				C1.Win.C1FlexGrid.C1FlexGrid fgEdit = new C1.Win.C1FlexGrid.C1FlexGrid();
				EntryInfo iteration = new EntryInfo();
				string name = "";
				
				for (int index = 0; index < panelEdit.Controls.Count; index++)
				{
					if (panelEdit.Controls[index].GetType() == fgEdit.GetType())
					{
						fgEdit = (C1.Win.C1FlexGrid.C1FlexGrid)panelEdit.Controls[index];

						for (int count = 1; count < fgEdit.Rows.Count; count++)
						{
							name = fgEdit.GetDataDisplay(count, 0);

							if (name.ToUpper() == leiStruct.LoggerName.ToUpper())
							{
								// Flagged before the save call, so it is also true when that call
								// throws.
								IsLoggersSettingsEditted = true;
								iteration = (EntryInfo)fgEdit.Rows[count].UserData;
								ACR.PRIVONO.Sites.Site.SiteSingleton.SetLoggersSettingsEdit(
									iteration.Value, leiStruct.LocalName, leiStruct.LoggerName);
								break;
							}
						}
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name,
					MethodInfo.GetCurrentMethod().DeclaringType.Name,
					OutputKey.Console,
					true,
					false);
			}
		}

		/// <summary>
		/// Serializes the info-settings grid and saves it; if no grid is in panelEdit, nothing is
		/// written.
		/// </summary>
		private void ProcessInputsGrid()
		{
			try
			{
				C1.Win.C1FlexGrid.C1FlexGrid fgEdit = new C1.Win.C1FlexGrid.C1FlexGrid();
				string updateResult = "";
				bool resultFound = false;

				for (int index = 0; index < panelEdit.Controls.Count; index++)
				{
					if (panelEdit.Controls[index].GetType() == fgEdit.GetType())
					{
						fgEdit = (C1.Win.C1FlexGrid.C1FlexGrid)panelEdit.Controls[index];
						updateResult = ProcessInputsGrid(fgEdit);
						resultFound = true;
						break;
					}
				}

				// The update runs even when the serialized string is empty because the grid had no
				// data rows.
				if (resultFound)
				{
					ACR.PRIVONO.Sites.Site.SiteSingleton.LoggerInfoSettingsUpdateQuery(
						updateResult,
						LoggerInfoSettingsLoggerName,
						LoggerInfoSettingsLocalName);
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name,
					MethodInfo.GetCurrentMethod().DeclaringType.Name,
					OutputKey.Console,
					true,
					false);
			}
		}

		/// <summary>
		/// Rebuilds the settings XML from the grid rows, in grid order, and wraps it in the stored
		/// tags. For example, one row gives &lt;Root&gt;&lt;T Header="h" Prompt="p" Control="1"
		/// Options="o"&gt;v&lt;/T&gt;&lt;/Root&gt;.
		/// </summary>
		private string ProcessInputsGrid(C1.Win.C1FlexGrid.C1FlexGrid fgGrid)
		{
			string updateResult = "";

			try
			{
				EntryInfo iteration = new EntryInfo();
				string tempString = "";
				string tempString2 = "";

				for (int count = 1; count < fgGrid.Rows.Count; count++)
				{
					iteration = (EntryInfo)fgGrid.Rows[count].UserData;

					tempString2 = "";
					// The tag name is written as it is, while header, prompt, options and value go
					// through Preferences.ReplaceXmlInvalids.
					tempString2 = tempString2 + "<" + iteration.TagName + " ";
					tempString2 = tempString2 + "Header=\"" +
						Preferences.ReplaceXmlInvalids(true, iteration.Header) + "\" ";
					tempString2 = tempString2 + "Prompt=\"" +
						Preferences.ReplaceXmlInvalids(true, iteration.Prompt) + "\" ";
					tempString2 = tempString2 + "Control=\"" +
						iteration.Control.ToString() + "\" ";
					tempString2 = tempString2 + "Options=\"" +
						Preferences.ReplaceXmlInvalids(true, iteration.Options) + "\" ";

					tempString += tempString2;

					tempString = tempString + ">" +
						Preferences.ReplaceXmlInvalids(true, iteration.Value);
				
					tempString = tempString + "</" + iteration.TagName + ">";
				}

				// With no data rows the result stays "", without wrapper tags.
				if (tempString.Length > 0)
				{
					updateResult = GetLoggerInfoSettingsTags(0) +
						tempString + GetLoggerInfoSettingsTags(1);
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name,
					MethodInfo.GetCurrentMethod().DeclaringType.Name,
					OutputKey.Console,
					true,
					false);
			}
			return updateResult;
		}
		#endregion


		#region Properties

		public string ConnectionTitle
		{
			get { return m_ConnectionTitle; }
			set { m_ConnectionTitle = value; }
		}

		public string HelpTag
		{
			get { return m_HelpTag; }
			set { m_HelpTag = value; }
		}

		/// <summary>
		/// Readable by the caller after the dialog closes, to learn whether any logger name was
		/// saved.
		/// </summary>
		public bool IsLoggersSettingsEditted
		{
			get { return m_IsLoggersSettingsEditted;}
			set { m_IsLoggersSettingsEditted = value;}
		}

		public ArrayList LoggerEntryInfoList
		{
			get { return m_LoggerEntryInfoList; }
			set { m_LoggerEntryInfoList = value; }
		}
		
		public string LoggerInfoSettings
		{
			get { return m_LoggerInfoSettings; }
			set { m_LoggerInfoSettings = value; }
		}

		public string LoggerInfoSettingsConnType
		{
			get { return m_LoggerInfoSettingsConnType; }
			set { m_LoggerInfoSettingsConnType = value; }
		}

		public string LoggerInfoSettingsDefaults
		{
			get { return m_LoggerInfoSettingsDefaults; }
			set { m_LoggerInfoSettingsDefaults = value; }
		}

		public string LoggerInfoSettingsLocalName
		{
			get { return m_LoggerInfoSettingsLocalName; }
			set { m_LoggerInfoSettingsLocalName = value; }
		}

		public string LoggerInfoSettingsLoggerName
		{
			get { return m_LoggerInfoSettingsLoggerName; }
			set { m_LoggerInfoSettingsLoggerName = value; }
		}

		public string LoggerInfoSettingsLoggerType
		{
			get { return m_LoggerInfoSettingsLoggerType; }
			set { m_LoggerInfoSettingsLoggerType = value; }
		}

		public string LoggerTitle
		{
			get { return m_LoggerTitle; }
			set { m_LoggerTitle = value; }
		}

		public string[] NodeTitleNames
		{
			get { return m_NodeTitleNames; }
			set { m_NodeTitleNames = value; }
		}
		
		/// <summary>
		/// LoadResources replaces the entries of this array in place with localized titles.
		/// </summary>
		public string[] NodeTitles
		{
			get { return m_NodeTitles; }
			set { m_NodeTitles = value; }
		}

		public string SettingTitle
		{
			get { return m_SettingTitle; }
			set { m_SettingTitle = value; }
		}

		/// <summary>
		/// Must be set before the form loads; changing it later does not rebuild the grid until
		/// Apply is pressed.
		/// </summary>
		public SiteDriverDisplayKey SiteDriverTreeKey
		{
			get { return m_SiteDriverTreeKey; }
			set { m_SiteDriverTreeKey = value; }
		}

		public ArrayList SitesList
		{
			get { return m_SitesList; }
			set { m_SitesList = value; }
		}
		#endregion

		#region  Subsstitutuable resources
		/// <summary>
		/// Index 0 returns the opening tag and 1 the closing tag; any other index returns an empty
		/// string.
		/// </summary>
		public string GetLoggerInfoSettingsTags(int argIndex)
		{
			string result = String.Empty;
			try
			{
				if (argIndex >= 0 && argIndex < m_LoggerInfoSettingsTags.Length)
				{
					result = m_LoggerInfoSettingsTags[argIndex];
				}
				return result;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name,
					MethodInfo.GetCurrentMethod().DeclaringType.Name,
					OutputKey.Console,
					true,
					false);
				return result;
			}
		}

		/// <summary>
		/// Indexes outside 0 and 1 are ignored without error.
		/// </summary>
		public void SetLoggerInfoSettingsTags(string argValue, int argIndex)
		{
			try
			{
				if (argIndex >= 0 && argIndex < m_LoggerInfoSettingsTags.Length)
				{
					m_LoggerInfoSettingsTags[argIndex] = argValue;
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name,
					MethodInfo.GetCurrentMethod().DeclaringType.Name,
					OutputKey.Console,
					true,
					false);
			}
		}

		/// <summary>
		/// Looks up a string in Site.RM for culture Site.CI and returns resourceDefault when the
		/// lookup gives null, an empty string or an error.
		/// </summary>
		private string GetResource(string resourceName, string resourceDefault)
		{
			string result = resourceDefault;
			try
			{
				string resourceFound = "";
				resourceFound = ACR.PRIVONO.Sites.Site.RM.GetString(resourceName, ACR.PRIVONO.Sites.Site.CI);
				if (resourceFound != null &&
					resourceFound.Length > 0)
				{
					result = resourceFound;
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name,
					MethodInfo.GetCurrentMethod().DeclaringType.Name,
					OutputKey.Console,
					true,
					false);
			}
			return result;
		}

		private void LoadResources()
		{
			try
			{
				this.Text = GetResource("SiteDriverDisplay", "Edit Settings");
				// Each control's Name doubles as its resource key, and its designer text is the
				// fallback.
				labelEdit.Text = GetResource(labelEdit.Name, labelEdit.Text);

				ConnectionTitle = GetResource("ConnectionTitle", ConnectionTitle);
				LoggerTitle = GetResource("LoggerTitle", LoggerTitle);
				SettingTitle = GetResource("SettingTitle", "Setting");

				// NodeTitleNames must have at least as many entries as NodeTitles; otherwise the
				// loop throws, and the remaining titles and button texts stay untranslated.
				for (int i = 0; i < NodeTitles.Length; i++)
				{
					NodeTitles[i] = GetResource(NodeTitleNames[i], NodeTitles[i]);
				}
				
				buttonHelp.Text = GetResource(buttonHelp.Name, buttonHelp.Text);
				buttonOK.Text = GetResource(buttonOK.Name, buttonOK.Text);
				buttonApply.Text = GetResource(buttonApply.Name, buttonApply.Text);
				buttonCancel.Text = GetResource(buttonCancel.Name, buttonCancel.Text);
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name,
					MethodInfo.GetCurrentMethod().DeclaringType.Name,
					OutputKey.Console,
					true,
					false);
			}
		}

		private void ConfigureHelp(string defaultName)
		{
			try
			{
				// The file name is appended directly to PathToHelpFiles, so any separator has to
				// come from that path.
				helpPro.HelpNamespace = Preferences.PathToHelpFiles() + GetResource("HelpFile", defaultName);
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,
					MethodInfo.GetCurrentMethod().Name,
					MethodInfo.GetCurrentMethod().DeclaringType.Name,
					OutputKey.Console,
					true,
					false);
			}
		}
		#endregion
	}
}
