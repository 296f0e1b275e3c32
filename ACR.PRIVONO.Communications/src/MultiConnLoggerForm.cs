/*
 * Runs a four-step wizard dialog. The user picks one action from a list the caller supplies, ticks
 * connections or loggers in a tree copied from the shared connections node, sees a confirm page,
 * and then sees a commence page. Back and Next switch on m_WizardStep and call a SetXxxStep
 * method. Each of those first calls SetWizardStep, which hides every page group and sets the
 * button states, and then docks and shows its own group. A true isNext means the step is entered
 * going forward, and only then is the list or tree rebuilt; going Back keeps what was already
 * there. The selections are held only in the controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.Communications
{
	/// <summary>
	/// Summary description for MultiConnLoggerForm.
	/// </summary>
	public class MultiConnLoggerForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// LoadResources may replace these three defaults. m_CloseText replaces the Cancel caption
		/// on the Commence step, and the other two fill the shared confirm/commence group on that
		/// step.
		/// </summary>
		private string m_CloseText = "&Close";
		private string m_CommenceText = "The selected Actions will commence once this form is closed";
		private string m_CommenceTitleText = "Commence";

		private System.Windows.Forms.HelpProvider helpPro;

		private System.Windows.Forms.PictureBox pictureTop;
		private System.Windows.Forms.GroupBox groupButtons;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonBack;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonCancel;

		private System.Windows.Forms.ListView lvActions;
		private System.Windows.Forms.GroupBox groupActions;

		private System.Windows.Forms.TreeView treeDrivers;
		private System.Windows.Forms.GroupBox groupConfirmCommence;
		private System.Windows.Forms.TextBox textConfirmCommence;
		private System.Windows.Forms.GroupBox groupDrivers;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// MultiConnLoggerFormActionsKey
		/// </summary>
		public enum MultiConnLoggerFormActionsKey
		{
			/// <summary>
			/// ActionsScanPort
			/// </summary>
			ActionsScanPort = 19,
			/// <summary>
			/// ActionsBackup
			/// </summary>
			ActionsBackup = 23,
			/// <summary>
			/// ActionsCloseLogger
			/// </summary>
			ActionsCloseLogger = 25,
			/// <summary>
			/// ActionsMaximizeRealtime
			/// </summary>
			ActionsMaximizeRealtime = 26,
			/// <summary>
			/// ActionsRealtimeOff
			/// </summary>
			ActionsRealtimeOff = 34,
			/// <summary>
			/// ActionsRealtimeOn
			/// </summary>
			ActionsRealtimeOn = 35,
			/// <summary>
			/// ActionsCloseConnection
			/// </summary>
			ActionsCloseConnection = 37, 
			/// <summary>
			/// ActionsLoggerClear
			/// </summary>
			ActionsLoggerClear = 71
		};

		/// <summary>
		/// MultiConnLoggerFormStep
		/// </summary>
		public enum MultiConnLoggerFormStep
		{
			/// <summary>
			/// ActionsStep
			/// </summary>
			ActionsStep,
			/// <summary>
			/// DriversStep
			/// </summary>
			DriversStep,
			/// <summary>
			/// ConfirmStep
			/// </summary>
			ConfirmStep,
			/// <summary>
			/// CommenceStep
			/// </summary>
			CommenceStep
		};
		/// <summary>
		/// The current page. The Back and Next handlers switch on it, and only SetWizardStep
		/// assigns it.
		/// </summary>
		private MultiConnLoggerFormStep m_WizardStep = MultiConnLoggerFormStep.ActionsStep;

		/// <summary>
		/// The caller's items. They are added to lvActions each time the Actions step is entered
		/// going forward.
		/// </summary>
		private ListViewItem[] m_LVItems = null;
		/// <summary>
		/// The child-node count of each connection node, filled in SetActionsStep in the same order
		/// as ConnectionsNode.Nodes.
		/// </summary>
		private int[] m_LoggersPerChannel = null;
		/// <summary>
		/// Becomes true once any connection has child nodes. No code here sets it back to false, so
		/// it stays true for the life of the form.
		/// </summary>
		private bool m_IsLoggers = false;

		/// <summary>
		/// Initializes the MultiConnLoggerForm class.
		/// </summary>
		/// <param name="argLVItems">Array of ListViewItems</param>
		public MultiConnLoggerForm(ListViewItem[] argLVItems)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// InitializeComponent must run before LoadResources, because LoadResources reads each
			// control's Name and Text as the lookup key and the default.
			m_LVItems = argLVItems;
			LoadResources();
			// The help file name comes from the "HelpFile" resource when one is present, and
			// "TRS2.chm" is the fallback.
			ConfigureHelp("TRS2.chm");
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// All three page groups start hidden and Back starts disabled. The step methods decide
		/// which group is shown.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MultiConnLoggerForm));
			this.helpPro = new System.Windows.Forms.HelpProvider();
			this.pictureTop = new System.Windows.Forms.PictureBox();
			this.groupButtons = new System.Windows.Forms.GroupBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonBack = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.groupActions = new System.Windows.Forms.GroupBox();
			this.lvActions = new System.Windows.Forms.ListView();
			this.treeDrivers = new System.Windows.Forms.TreeView();
			this.groupDrivers = new System.Windows.Forms.GroupBox();
			this.groupConfirmCommence = new System.Windows.Forms.GroupBox();
			this.textConfirmCommence = new System.Windows.Forms.TextBox();
			this.groupButtons.SuspendLayout();
			this.groupActions.SuspendLayout();
			this.groupDrivers.SuspendLayout();
			this.groupConfirmCommence.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureTop
			// 
			this.pictureTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureTop.Image")));
			this.pictureTop.Location = new System.Drawing.Point(0, 0);
			this.pictureTop.Name = "pictureTop";
			this.pictureTop.Size = new System.Drawing.Size(502, 72);
			this.pictureTop.TabIndex = 0;
			this.pictureTop.TabStop = false;
			// 
			// groupButtons
			// 
			this.groupButtons.BackColor = System.Drawing.SystemColors.Control;
			this.groupButtons.Controls.Add(this.buttonCancel);
			this.groupButtons.Controls.Add(this.buttonNext);
			this.groupButtons.Controls.Add(this.buttonBack);
			this.groupButtons.Controls.Add(this.buttonHelp);
			this.groupButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupButtons.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupButtons.Location = new System.Drawing.Point(0, 327);
			this.groupButtons.Name = "groupButtons";
			this.groupButtons.Size = new System.Drawing.Size(502, 48);
			this.groupButtons.TabIndex = 1;
			this.groupButtons.TabStop = false;
			this.groupButtons.Resize += new System.EventHandler(this.groupButtons_Resize);
			// 
			// buttonCancel
			// 
			this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(416, 16);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 0;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.BackColor = System.Drawing.SystemColors.Control;
			this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonNext.Location = new System.Drawing.Point(328, 16);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.TabIndex = 1;
			this.buttonNext.Text = "Next &>";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonBack
			// 
			this.buttonBack.BackColor = System.Drawing.SystemColors.Control;
			this.buttonBack.Enabled = false;
			this.buttonBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonBack.Location = new System.Drawing.Point(250, 16);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.TabIndex = 2;
			this.buttonBack.Text = "&< Back";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// buttonHelp
			// 
			this.buttonHelp.BackColor = System.Drawing.SystemColors.Control;
			this.buttonHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonHelp.Location = new System.Drawing.Point(16, 16);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.TabIndex = 3;
			this.buttonHelp.Text = "&Help";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// groupActions
			// 
			this.groupActions.BackColor = System.Drawing.SystemColors.Control;
			this.groupActions.Controls.Add(this.lvActions);
			this.groupActions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupActions.Location = new System.Drawing.Point(0, 74);
			this.groupActions.Name = "groupActions";
			this.groupActions.Size = new System.Drawing.Size(168, 70);
			this.groupActions.TabIndex = 2;
			this.groupActions.TabStop = false;
			this.groupActions.Text = "Select an Action";
			this.groupActions.Visible = false;
			// 
			// lvActions
			// 
			this.lvActions.AutoArrange = false;
			this.lvActions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvActions.HideSelection = false;
			this.lvActions.Location = new System.Drawing.Point(3, 16);
			this.lvActions.MultiSelect = false;
			this.lvActions.Name = "lvActions";
			this.lvActions.Size = new System.Drawing.Size(162, 51);
			this.lvActions.TabIndex = 1;
			this.lvActions.View = System.Windows.Forms.View.List;
			this.lvActions.DoubleClick += new System.EventHandler(this.lvActions_DoubleClick);
			this.lvActions.SelectedIndexChanged += new System.EventHandler(this.lvActions_SelectedIndexChanged);
			// 
			// treeDrivers
			// 
			this.treeDrivers.CheckBoxes = true;
			this.treeDrivers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeDrivers.ImageIndex = -1;
			this.treeDrivers.Location = new System.Drawing.Point(3, 16);
			this.treeDrivers.Name = "treeDrivers";
			this.treeDrivers.SelectedImageIndex = -1;
			this.treeDrivers.Size = new System.Drawing.Size(170, 61);
			this.treeDrivers.TabIndex = 0;
			this.treeDrivers.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeDrivers_AfterCheck);
			// 
			// groupDrivers
			// 
			this.groupDrivers.BackColor = System.Drawing.SystemColors.Control;
			this.groupDrivers.Controls.Add(this.treeDrivers);
			this.groupDrivers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupDrivers.Location = new System.Drawing.Point(0, 151);
			this.groupDrivers.Name = "groupDrivers";
			this.groupDrivers.Size = new System.Drawing.Size(176, 80);
			this.groupDrivers.TabIndex = 3;
			this.groupDrivers.TabStop = false;
			this.groupDrivers.Text = "Select Drivers";
			this.groupDrivers.Visible = false;
			// 
			// groupConfirmCommence
			// 
			this.groupConfirmCommence.BackColor = System.Drawing.SystemColors.Control;
			this.groupConfirmCommence.Controls.Add(this.textConfirmCommence);
			this.groupConfirmCommence.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupConfirmCommence.Location = new System.Drawing.Point(184, 149);
			this.groupConfirmCommence.Name = "groupConfirmCommence";
			this.groupConfirmCommence.Size = new System.Drawing.Size(288, 80);
			this.groupConfirmCommence.TabIndex = 5;
			this.groupConfirmCommence.TabStop = false;
			this.groupConfirmCommence.Text = "Confirm Selections";
			this.groupConfirmCommence.Visible = false;
			// 
			// textConfirmCommence
			// 
			this.textConfirmCommence.AutoSize = false;
			this.textConfirmCommence.Enabled = false;
			this.textConfirmCommence.Location = new System.Drawing.Point(88, 19);
			this.textConfirmCommence.Multiline = true;
			this.textConfirmCommence.Name = "textConfirmCommence";
			this.textConfirmCommence.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textConfirmCommence.Size = new System.Drawing.Size(336, 133);
			this.textConfirmCommence.TabIndex = 1;
			this.textConfirmCommence.Text = "";
			// 
			// MultiConnLoggerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(502, 375);
			this.Controls.Add(this.pictureTop);
			this.Controls.Add(this.groupDrivers);
			this.Controls.Add(this.groupActions);
			this.Controls.Add(this.groupConfirmCommence);
			this.Controls.Add(this.groupButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpPro.SetHelpKeyword(this, "introductiontouserinterface.htm");
			this.helpPro.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MultiConnLoggerForm";
			this.helpPro.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Multiple Connection and Logger Wizard";
			this.Load += new System.EventHandler(this.MultiConnLoggerForm_Load);
			this.groupButtons.ResumeLayout(false);
			this.groupActions.ResumeLayout(false);
			this.groupDrivers.ResumeLayout(false);
			this.groupConfirmCommence.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void MultiConnLoggerForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				// set properties of controls
				lvActions.SmallImageList = Preferences.PrefsSingleton.ImageListMainMenus;
				// Overrides the designer's List view. SetActionsStep then adds one headerless
				// column for Details mode to use.
				lvActions.View = System.Windows.Forms.View.Details;
				treeDrivers.ImageList = Preferences.PrefsSingleton.ImageListIcons;

				// When there are no connections, the wizard closes as soon as it loads.
				if (Communication.CommsSingleton.ConnectionsNode.Nodes.Count > 0)
				{
					// A true isNext fills the action list the first time.
					SetActionsStep(true);
				}
				else
				{
					this.Close();
				}
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc,
					MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Both, true, false);
			}
		}	// end of MultiConnLoggerForm_Load()

		/// <summary>
		/// Places the buttons from the right edge toward the left with 13-pixel gaps. For example,
		/// with the 502-pixel group and 75-pixel buttons: Cancel is at 502-88=414, Next at 326,
		/// Back at 238, and Help stays at 16.
		/// </summary>
		private void groupButtons_Resize(object sender, System.EventArgs e)
		{
			try
			{
				int l_CancelPos = 0;
				int l_NextPos = 0;
				int l_BackPos = 0;
				int l_HelpPos = 0;
				l_CancelPos = groupButtons.Width - (buttonCancel.Width + 13);
				// If the group is narrower than Cancel plus 13 pixels, all four positions stay 0,
				// because the others are only worked out in the else branch.
				if (l_CancelPos < 0)
				{
					l_CancelPos = 0;
				}
				else
				{
					l_NextPos = l_CancelPos - (buttonNext.Width + 13);
					if (l_NextPos < 0)
					{
						if (l_CancelPos > 0)
						{
							// When there is not enough room, Next falls back to 13 pixels left of
							// Cancel and overlaps it.
							l_NextPos = l_CancelPos - 13;
						}
						else
						{
							l_NextPos = 0;
						}
					}

					l_BackPos = l_NextPos - (buttonBack.Width + 13);
					if (l_BackPos < 0)
					{
						if (l_NextPos > 0)
						{
							l_BackPos = l_NextPos - 13;
						}
						else
						{
							l_BackPos = 0;
						}
					}

					l_HelpPos = 16;
					// Help keeps its 16-pixel margin unless Back has been pushed left of that
					// margin.
					if (l_BackPos < l_HelpPos)
					{
						if (l_BackPos > 0)
						{
							l_HelpPos = l_BackPos - 13;
						}
						else
						{
							l_HelpPos = 0;
						}
					}
				}

				buttonCancel.Left = l_CancelPos;
				buttonNext.Left = l_NextPos;
				buttonBack.Left = l_BackPos;
				buttonHelp.Left = l_HelpPos;
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc,
					MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Both, true, false);
			}
		}	// end of groupButtons_Resize


		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Passes false so the list or tree already built is kept. The Actions and Commence
				// steps have no Back case; Back is disabled on both of them.
				switch(m_WizardStep)
				{
					case MultiConnLoggerFormStep.DriversStep:
						SetActionsStep(false);
						break;
					case MultiConnLoggerFormStep.ConfirmStep:
						SetDriversStep(false);
						break;
				}
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc,
					MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Both, true, false);
			}
		}	// end of buttonBack_Click()

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				// There is no case for Commence, because SetWizardStep disables Next on that step.
				switch(m_WizardStep)
				{
					case MultiConnLoggerFormStep.ActionsStep:
						SetDriversStep(true);
						break;
					case MultiConnLoggerFormStep.DriversStep:
						SetConfirmStep(true);
						break;
					case MultiConnLoggerFormStep.ConfirmStep:
						SetCommenceStep(true);
						break;
				}
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc,
					MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Both, true, false);
			}
		}	// end of buttonNext_Click()

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Close();
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc,
					MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Both, true, false);
			}
		}	// end of buttonCancel_Click()

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Opens the help file path that ConfigureHelp assigned to HelpNamespace.
				Help.ShowHelp(this, helpPro.HelpNamespace);
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc,
					MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Both, true, false);
			}
		}	// end of buttonHelp_Click()


		private void lvActions_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// A double-click moves forward only when SelectedIndexChanged has enabled Next,
				// that is, when exactly one item is selected.
				if (buttonNext.Enabled == true)
				{
					SetDriversStep(true);
				}
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc,
					MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Both, true, false);
			}
		}	// end of lvActions_DoubleClick()

		private void lvActions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Enables Next only for exactly one selected index that lies inside the item
				// range.
				if ((lvActions.SelectedIndices.Count == 1) &&
					(lvActions.SelectedIndices[0] >= 0) &&
					(lvActions.SelectedIndices[0] < lvActions.Items.Count))
				{
					buttonNext.Enabled = true;
				}
				else
				{
					buttonNext.Enabled = false;
				}
			}
			catch(Exception exc)
			{
				// If the check throws, Next is disabled so the wizard cannot go on.
				buttonNext.Enabled = false;

				Preferences.PrefsSingleton.PromptErrorMsg(exc,
					MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Both, true, false);
			}
		}	// end of lvActions_SelectedIndexChanged()


		private void treeDrivers_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Starts false, so if the scan throws, the finally block disables Next.
			bool l_IsSelected = false;

			try
			{
				// The tree holds a single cloned root, so this loop looks at that root and at its
				// direct children only. Ticks deeper than that do not enable Next.
				foreach(TreeNode l_TreeNode in treeDrivers.Nodes)
				{
					if (l_TreeNode.Checked == true)
					{
						l_IsSelected = true;
						break;
					}
					else 
					{
						// if checking at logger level
						if (l_TreeNode.Nodes.Count > 0)
						{
							foreach(TreeNode l_SubTreeNode in l_TreeNode.Nodes)
							{
								if (l_SubTreeNode.Checked == true)
								{
									l_IsSelected = true;
									break;
								}
							}
							if (l_IsSelected == true)
							{
								break;
							}
						}
					}
				}
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc,
					MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Both, true, false);
			}
			finally
			{
				// Runs even after an exception, so Next always matches the scan result.
				buttonNext.Enabled = l_IsSelected;
			}
		}	// end of treeDrivers_AfterCheck()


		/// <summary>
		/// Sets the form to a specific action
		/// </summary>
		/// <param name="isNext">bool</param>
		/// <param name="argWizardStep">enum MultiConnLoggerFormStep</param>
		private void SetWizardStep(bool isNext,
			MultiConnLoggerFormStep argWizardStep)
		{
			try
			{
				// The step is stored before the groups are hidden. The calling SetXxxStep method
				// then shows only its own group.
				m_WizardStep = argWizardStep;
				groupActions.Visible = false;
				groupDrivers.Visible = false;
				groupConfirmCommence.Visible = false;

				switch(m_WizardStep)
				{
					case MultiConnLoggerFormStep.ActionsStep:
						buttonBack.Enabled = false;
						// Going forward, Next stays disabled until a selection or tick enables it.
						// Coming Back keeps the earlier list, so Next is turned on without
						// checking it again.
						buttonNext.Enabled = !isNext;
						break;
					case MultiConnLoggerFormStep.DriversStep:
						buttonBack.Enabled = true;
						buttonNext.Enabled = !isNext;
						break;
					case MultiConnLoggerFormStep.ConfirmStep:
						buttonBack.Enabled = true;
						// The Confirm step ignores isNext, so both buttons are enabled either way.
						buttonNext.Enabled = true;
						break;
					case MultiConnLoggerFormStep.CommenceStep:
						buttonBack.Enabled = false;
						buttonNext.Enabled = false;
						// Cancel becomes the Close button. Back and Next are both off, so this is
						// the last page.
						buttonCancel.Text = m_CloseText;
						break;
				}
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc,
					MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Both, true, false);
			}
		}	// end of SetWizardStep()

		/// <summary>
		/// Sets the form to show Step 1 of the 4, Actions step
		/// </summary>
		/// <param name="isNext">bool</param>
		private void SetActionsStep(bool isNext)
		{
			try
			{
				try
				{
					// call basic initialisation
					SetWizardStep(isNext, MultiConnLoggerFormStep.ActionsStep);

					// Fill docking lets the group take up the space between the picture and the
					// button bar. BringToFront puts it above the other docked groups.
					groupActions.Dock = System.Windows.Forms.DockStyle.Fill;
					groupActions.BringToFront();
					groupActions.Visible = true;

					if (isNext == true)
					{
						// BeginUpdate runs only when isNext is true. The finally block checks the
						// same flag, so EndUpdate is called only when BeginUpdate was.
						lvActions.BeginUpdate();

						// Clear removes the columns as well as the items, so the single column has
						// to be added again.
						lvActions.Clear();
						lvActions.Columns.Add("", lvActions.Width-10, HorizontalAlignment.Left);
						lvActions.HeaderStyle = ColumnHeaderStyle.None;
						lvActions.Items.AddRange(m_LVItems);

						// get how many loggers are under each channels
						m_LoggersPerChannel = new int[Communication.CommsSingleton.ConnectionsNode.Nodes.Count];
						for(int i=0; i<m_LoggersPerChannel.Length; i++)
						{
							// Counts the loggers under each channel, in connection order.
							m_LoggersPerChannel[i] = Communication.CommsSingleton.ConnectionsNode.Nodes[i].Nodes.Count;

							// if any channel contain logger, then assume channels contain loggers too
							if (m_IsLoggers == false && m_LoggersPerChannel[i] > 0)
							{
								m_IsLoggers = true;
							}
						}
						// Each item's Tag must hold an int. When no connection has child nodes,
						// items tagged above zero are removed, leaving those tagged zero or below.
						if (m_IsLoggers == false)
						{
							for(int i=0; i<lvActions.Items.Count; i++)
							{
								if ((int)lvActions.Items[i].Tag > 0)
								{
									lvActions.Items[i].Remove();
									// Removing an item shifts the next item down into index i.
									// Stepping back once makes sure it is checked; for example,
									// after removing index 2, the old index 3 is checked as index
									// 2.
									i--;
								}
							}
						}
					}
				}
				catch(Exception exc)
				{
					Preferences.PrefsSingleton.PromptErrorMsg(exc,
						MethodBase.GetCurrentMethod().Name,
						MethodBase.GetCurrentMethod().DeclaringType.Name, 
						OutputKey.Both, true, false);
				}
			}
			finally
			{
				// Pairs with the BeginUpdate above and also runs after an error.
				if (isNext == true)
				{
					lvActions.EndUpdate();
				}
			}
		}	// end of SetActionsStep()

		/// <summary>
		/// Sets the form to show Step 2 of the 4, Driver step
		/// </summary>
		/// <param name="isNext">bool</param>
		private void SetDriversStep(bool isNext)
		{
			try
			{
				try
				{
					// call basic initialisation
					SetWizardStep(isNext, MultiConnLoggerFormStep.DriversStep);

					// make visble and bring off page
					groupDrivers.Dock = System.Windows.Forms.DockStyle.Fill;
					groupDrivers.BringToFront();
					groupDrivers.Visible = true;

					if (isNext == true)
					{
						treeDrivers.BeginUpdate();

						treeDrivers.Nodes.Clear();
						// TreeNode.Clone copies the whole subtree. Ticks and pruning therefore
						// change only the copy, not the shared ConnectionsNode.
						TreeNode l_Node = (TreeNode)Communication.CommsSingleton.ConnectionsNode.Clone();
						// remove sub-nodes in loggers if this is not enabled (drivers don't support loggers)
						if (m_IsLoggers == false)
						{
							for(int i=0; i<l_Node.Nodes.Count; i++)
							{
								// Clears the children of each connection in the copy only, leaving
								// the tree just two levels deep.
								l_Node.Nodes[i].Nodes.Clear();
							}
						}
						// The tree holds this one root, which is why treeDrivers_AfterCheck scans
						// only the root and its direct children.
						treeDrivers.Nodes.Add(l_Node);
						// expand to show all the loggers
						treeDrivers.ExpandAll();
					}
				}
				catch(Exception exc)
				{
					Preferences.PrefsSingleton.PromptErrorMsg(exc,
						MethodBase.GetCurrentMethod().Name,
						MethodBase.GetCurrentMethod().DeclaringType.Name, 
						OutputKey.Both, true, false);
				}
			}
			finally
			{
				if (isNext == true)
				{
					treeDrivers.EndUpdate();
				}
			}
		}	// end of SetDriversStep()

		/// <summary>
		/// Sets the form to show Step 3 of the 4, Confirm step
		/// </summary>
		/// <param name="isNext">bool</param>
		private void SetConfirmStep(bool isNext)
		{
			try
			{
				// call basic initialisation
				SetWizardStep(isNext, MultiConnLoggerFormStep.ConfirmStep);

				// make visble and bring off page
				groupConfirmCommence.Dock = System.Windows.Forms.DockStyle.Fill;
				groupConfirmCommence.BringToFront();
				groupConfirmCommence.Visible = true;
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc,
					MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Both, true, false);
			}
		}	// end of SetConfirmStep()

		private void SetCommenceStep(bool isNext)
		{
			try
			{
				// call basic initialisation
				SetWizardStep(isNext, MultiConnLoggerFormStep.CommenceStep);

				// Replaces the Confirm title. Because Back is disabled on Commence, the Confirm
				// title never needs to be restored.
				groupConfirmCommence.Text = m_CommenceTitleText;
				textConfirmCommence.Text = m_CommenceText;

				// make visble and bring off page
				groupConfirmCommence.Dock = System.Windows.Forms.DockStyle.Fill;
				groupConfirmCommence.BringToFront();
				groupConfirmCommence.Visible = true;
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc,
					MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Both, true, false);
			}
		}	// end of SetCommenceStep()


		#region Resource Loading Functions
		/// <summary>
		/// Returns the resource string for the current culture. It keeps resourceDefault when the
		/// lookup gives null or an empty string, or when it throws, in which case the error is
		/// reported first.
		/// </summary>
		private string GetResource(string resourceName, string resourceDefault)
		{
			string l_Return = resourceDefault;

			try
			{
				// try get the resource
				string l_TempStr = Communication.RM.GetString(resourceName, Communication.CI);
				if (l_TempStr != null && l_TempStr.Length > 0)
				{
					l_Return = l_TempStr;
				}
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc,
					MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Both, true, false);
			}

			return l_Return;
		}	// end of GetResource() - String overload

		private void LoadResources()
		{
			try
			{
				// form text
				this.Text = GetResource(this.Name, this.Text);

				// group titles
				groupActions.Text = GetResource(groupActions.Name, groupActions.Text);
				groupDrivers.Text = GetResource(groupDrivers.Name, groupDrivers.Text);
				groupConfirmCommence.Text = GetResource(groupConfirmCommence.Name, groupConfirmCommence.Text);
				// Fields that have no control are looked up by their own field names as literal
				// keys.
				m_CommenceTitleText = GetResource("m_CommenceTitleText", m_CommenceTitleText);

				// confirm text
				m_CommenceText = GetResource("m_CommenceText", m_CommenceText);

				// button texts
				buttonHelp.Text = GetResource(buttonHelp.Name, buttonHelp.Text);
				buttonBack.Text = GetResource(buttonBack.Name, buttonBack.Text);
				buttonNext.Text = GetResource(buttonNext.Name, buttonNext.Text);
				buttonCancel.Text = GetResource(buttonCancel.Name, buttonCancel.Text);
				// Loaded here so that the Commence step shows the localized Close caption.
				m_CloseText = GetResource("m_CloseText", m_CloseText);
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc,
					MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Both, true, false);
			}
		}	// end of LoadResources()
		#endregion


		/// <summary>
		/// Selects help file to be used when the help button/F1 is pressed
		/// </summary>
		/// <param name="defaultName">string defaultName</param>
		private void ConfigureHelp(string defaultName)
		{
			try
			{
				// set the help file to default
				helpPro.HelpNamespace = Preferences.PathToHelpFiles() + GetResource("HelpFile", defaultName);
			}
			catch(Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc,
					MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, 
					OutputKey.Both, true, false);
			}
		}	// end of ConfigureHelp()
	}	// end of class MultiConnLoggerForm
}	// end of namespace ACR.PRIVONO.Communications
