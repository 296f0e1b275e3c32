/*
 * Runs a modal backup dialog. The constructor copies the logger's stored file name, titles and
 * time range into BackupSettingsUC and hands it the tree. The tree then picks which page of that
 * control shows. OK checks the sample count before writing the choices back. The caller reads
 * Proceed or DialogResult, then StartTime and EndTime; after Cancel those still hold the logger's
 * stored range.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.Communications
{
	/// <summary>
	/// Asks for the file, titles and (for a partial-capable logger) the time range of a backup,
	/// through BackupSettingsUC. OK sets Proceed and hands the choices back through LoggerM,
	/// StartTime and EndTime.
	/// </summary>
	public class BackupDisplay : Form
	{
		private TreeView treeSettings;
		private BackupSettingsUC backupSettingsUC;
		private Panel panelBottom;
		private Button buttonOK;
		private Button buttonCancel;
		private bool m_IsPartial;
		private string m_NotEnoughSamples;
		private string m_NumberOfSamples;

		public MainLogger LoggerM;
		public DateTime StartTime;
		public DateTime EndTime;
		public bool Proceed = false;

		public BackupDisplay(MainLogger loggerM, TreeNode loggerNode, double sampleRate, bool partialBackup, string notEnoughSamples, string numberOfSamples)
		{
			InitializeComponent();
			LoggerM = loggerM;
			StartTime = loggerM.XStartTime;
			EndTime = loggerM.XEndTime;
			m_IsPartial = partialBackup;
			m_NotEnoughSamples = notEnoughSamples;
			m_NumberOfSamples = numberOfSamples;
			this.Text = loggerNode.Text;
			backupSettingsUC.Logger = loggerNode.Text;
			backupSettingsUC.Filename = loggerM.XFilename;
			backupSettingsUC.GraphTitle = loggerM.XGraphTitle;
			backupSettingsUC.SubTitle = loggerM.XSubTitle;
			// Init is handed the tree by ref along with the range and sample rate, so it has to
			// run after InitializeComponent has created treeSettings.
			backupSettingsUC.Init(ref treeSettings, partialBackup, loggerM.XStartTime, loggerM.XEndTime, sampleRate);
		}

		private void InitializeComponent()
		{
			this.treeSettings = new TreeView();
			this.backupSettingsUC = new BackupSettingsUC();
			this.panelBottom = new Panel();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			this.treeSettings.Dock = DockStyle.Left;
			this.treeSettings.HideSelection = false;
			this.treeSettings.Width = 160;
			this.treeSettings.AfterSelect += new TreeViewEventHandler(this.treeSettings_AfterSelect);
			this.backupSettingsUC.Dock = DockStyle.Fill;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Location = new System.Drawing.Point(8, 8);
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(96, 8);
			this.panelBottom.Dock = DockStyle.Bottom;
			this.panelBottom.Height = 40;
			this.panelBottom.Controls.Add(this.buttonOK);
			this.panelBottom.Controls.Add(this.buttonCancel);
			this.ClientSize = new System.Drawing.Size(560, 320);
			this.Controls.Add(this.backupSettingsUC);
			this.Controls.Add(this.treeSettings);
			this.Controls.Add(this.panelBottom);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The first node shows the file and titles page, the second the time range page.
		/// </summary>
		private void treeSettings_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// The node's position, not its text, picks the page, so reordering the tree's nodes
			// changes which page each one opens.
			backupSettingsUC.TabIndex = e.Node.Index;
		}

		/// <summary>
		/// A partial range holding fewer samples than a backup needs is refused with the
		/// message, and the dialog stays open.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				double samples = backupSettingsUC.GetSamplesSelected();
				if (m_IsPartial && samples < Communication.MinimumBackupSamples)
				{
					// The format gets the selected count as {0} and the minimum as {1}; e.g. 40
					// selected against a minimum of 100 is refused.
					MBox.Show(this, string.Format(m_NumberOfSamples, samples, Communication.MinimumBackupSamples), m_NotEnoughSamples, MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
					return;
				}
				// The logger is written only after the check passes, so a refused range leaves its
				// stored file name and titles untouched.
				LoggerM.XFilename = backupSettingsUC.Filename;
				LoggerM.XGraphTitle = backupSettingsUC.GraphTitle;
				LoggerM.XSubTitle = backupSettingsUC.SubTitle;
				StartTime = backupSettingsUC.StartTime;
				EndTime = backupSettingsUC.EndTime;
				Proceed = true;
				// The OK button has no DialogResult of its own, so setting it here is what closes
				// the dialog; a thrown error is reported and leaves the dialog open.
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
	}
}
