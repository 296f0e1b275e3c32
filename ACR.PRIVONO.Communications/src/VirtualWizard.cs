 /*
  * Builds a fixed-size dialog whose header image, bottom button bar and four panels (radio-button
  * groups, a drop-down list and a label) are all created hidden by InitializeComponent. The
  * constructor runs InitializeComponent first. It then keeps the caller's CommunicationDisplay and
  * copies the driver's exception text into m_ExcptInfo, which the private ExcptInfo property
  * wraps. The BackupKey enum is also declared here; four of its names reuse earlier values:
  * NotFinished 0, CannotStart 1, Failed 2, Successful 4.
  */
 using System;
using System.Windows.Forms;
using System.Drawing;

namespace ACR.PRIVONO.Communications
{
	/// <summary>
	/// Virtual Logger Channel Builder Wizard
	/// </summary>
	public class VChannelWizardForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Subscribed to Load at the end of InitializeComponent, so it runs once, just before the
		/// form is first shown.
		/// </summary>
		private void VChannelWizardForm_Load(object sender, System.EventArgs e)
		{

		}
		private System.Windows.Forms.HelpProvider helpPro;
		private System.Windows.Forms.PictureBox pictureTop;
		private System.Windows.Forms.GroupBox groupButtons;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonBack;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonCancel;

		private System.Windows.Forms.GroupBox groupIntro;
		private System.Windows.Forms.RadioButton radioIntroEdit;
		private System.Windows.Forms.RadioButton radioIntroAdd;
		private System.Windows.Forms.RadioButton radioIntroRemove;

		private System.Windows.Forms.GroupBox groupSource;
		private System.Windows.Forms.RadioButton radioSourceType;
		private System.Windows.Forms.RadioButton radioSourceDB;
		private System.Windows.Forms.RadioButton radioSourceLogger;

		private System.Windows.Forms.GroupBox groupList;
		private System.Windows.Forms.ComboBox comboListSelection;

		private System.Windows.Forms.Label labelConfirmSelection;
		private System.Windows.Forms.GroupBox groupConfirm;
		/// <summary>
		/// Button captions for the changing steps, matching the designer's initial Back and Next
		/// texts.
		/// </summary>
		private string m_AgainText="Again";
		private string m_BackText="< Back";
		private string m_CloseText="Close";
		private string m_ConfirmationText="Confirm selections and tasks";
		private string m_ConfirmationTitleText="Confirmation";
		private string m_CompletionText="You can choose to close the wizard or use it again";
		private string m_CompletionTitleText="Completion";
		private string m_ExcptInfo=string.Empty;
		private string m_NextText="Next >";
		/// <summary>
		/// Held as ushort, so this count ranges from 0 to 65535.
		/// </summary>
		private ushort m_NumberOfLoggerVChannels=0;
		private string m_SaveText="Save";
		/// <summary>
		/// Numbered in declaration order, from IntroStep = 0 to CompleteStep = 5.
		/// </summary>
		private enum VChannelWizardFormStep{IntroStep,SourceStep,ListStep,EditStep,ConfirmStep,CompleteStep};
		/// <summary>
		/// Also a ushort, so this count ranges from 0 to 65535.
		/// </summary>
		private ushort m_NumberOfDatabaseVChannels=0;
		private CommunicationDisplay m_SetupForm=null;
		/// <summary>
		/// The wizard always opens on the introductory step.
		/// </summary>
		private VChannelWizardForm.VChannelWizardFormStep m_WizardStep = VChannelWizardFormStep.IntroStep;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Requires a non-null setup form, which is kept for the life of the wizard.
		/// </summary>
		public VChannelWizardForm(CommunicationDisplay argm_SetupForm)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_SetupForm=argm_SetupForm;
			// The setup form, its LoggerM and its XDriver must all be non-null, or construction
			// throws. The exception text is read once here, so a later change on the driver is not
			// seen by this form.
			m_ExcptInfo = m_SetupForm.LoggerM.XDriver.ExcptInfo;
			return;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is false, this runs from the finalizer and must not touch other
			// managed objects.
			if( disposing )
			{
				// InitializeComponent never assigns components, so it stays null here and this
				// guard skips the call.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base Form disposes the controls added to its Controls collection, including the
			// group boxes and, through them, their child controls.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VChannelWizardForm));
			this.helpPro = new System.Windows.Forms.HelpProvider();
			this.pictureTop = new System.Windows.Forms.PictureBox();
			this.groupButtons = new System.Windows.Forms.GroupBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonBack = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.groupIntro = new System.Windows.Forms.GroupBox();
			this.radioIntroRemove = new System.Windows.Forms.RadioButton();
			this.radioIntroEdit = new System.Windows.Forms.RadioButton();
			this.radioIntroAdd = new System.Windows.Forms.RadioButton();
			this.groupSource = new System.Windows.Forms.GroupBox();
			this.radioSourceType = new System.Windows.Forms.RadioButton();
			this.radioSourceDB = new System.Windows.Forms.RadioButton();
			this.radioSourceLogger = new System.Windows.Forms.RadioButton();
			this.groupList = new System.Windows.Forms.GroupBox();
			this.comboListSelection = new System.Windows.Forms.ComboBox();
			this.groupConfirm = new System.Windows.Forms.GroupBox();
			this.labelConfirmSelection = new System.Windows.Forms.Label();
			this.groupButtons.SuspendLayout();
			this.groupIntro.SuspendLayout();
			this.groupSource.SuspendLayout();
			this.groupList.SuspendLayout();
			this.groupConfirm.SuspendLayout();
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
			this.pictureTop.Visible = false;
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
			this.groupButtons.Location = new System.Drawing.Point(0, 230);
			this.groupButtons.Name = "groupButtons";
			this.groupButtons.Size = new System.Drawing.Size(502, 48);
			this.groupButtons.TabIndex = 1;
			this.groupButtons.TabStop = false;
			this.groupButtons.Visible = false;
			this.groupButtons.Resize += new System.EventHandler(this.groupButtons_Resize);
			// 
			// buttonCancel
			// 
			this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCancel.Location = new System.Drawing.Point(416, 16);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 0;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.BackColor = System.Drawing.SystemColors.Control;
			this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonNext.Location = new System.Drawing.Point(328, 16);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.TabIndex = 1;
			this.buttonNext.Text = "Next >";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonBack
			// 
			this.buttonBack.BackColor = System.Drawing.SystemColors.Control;
			this.buttonBack.Enabled = false;
			this.buttonBack.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonBack.Location = new System.Drawing.Point(250, 16);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.TabIndex = 2;
			this.buttonBack.Text = "< Back";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// buttonHelp
			// 
			this.buttonHelp.BackColor = System.Drawing.SystemColors.Control;
			this.buttonHelp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonHelp.Location = new System.Drawing.Point(16, 16);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.TabIndex = 3;
			this.buttonHelp.Text = "Help";			
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// groupIntro
			// 
			this.groupIntro.BackColor = System.Drawing.SystemColors.Control;
			this.groupIntro.Controls.Add(this.radioIntroRemove);
			this.groupIntro.Controls.Add(this.radioIntroEdit);
			this.groupIntro.Controls.Add(this.radioIntroAdd);
			this.groupIntro.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupIntro.Location = new System.Drawing.Point(0, 74);
			this.groupIntro.Name = "groupIntro";
			this.groupIntro.Size = new System.Drawing.Size(176, 78);
			this.groupIntro.TabIndex = 2;
			this.groupIntro.TabStop = false;
			this.groupIntro.Text = "Introductory selection";
			this.groupIntro.Visible = false;
			// 
			// radioIntroRemove
			// 
			this.radioIntroRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioIntroRemove.Location = new System.Drawing.Point(150, 67);
			this.radioIntroRemove.Name = "radioIntroRemove";
			this.radioIntroRemove.Size = new System.Drawing.Size(152, 18);
			this.radioIntroRemove.TabIndex = 2;
			this.radioIntroRemove.TabStop = true;
			this.radioIntroRemove.Text = "Remove a virtual channel";
			this.radioIntroRemove.Visible = false;
			// 
			// radioIntroEdit
			// 
			this.radioIntroEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioIntroEdit.Location = new System.Drawing.Point(150, 43);
			this.radioIntroEdit.Name = "radioIntroEdit";
			this.radioIntroEdit.Size = new System.Drawing.Size(130, 18);
			this.radioIntroEdit.TabIndex = 1;
			this.radioIntroEdit.TabStop = true;
			this.radioIntroEdit.Text = "Edit a virtual channel";
			this.radioIntroEdit.Visible = false;
			// 
			// radioIntroAdd
			// 
			this.radioIntroAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioIntroAdd.Location = new System.Drawing.Point(150, 19);
			this.radioIntroAdd.Name = "radioIntroAdd";
			this.radioIntroAdd.Size = new System.Drawing.Size(131, 18);
			this.radioIntroAdd.TabIndex = 0;
			this.radioIntroAdd.TabStop = true;
			this.radioIntroAdd.Text = "Add a virtual channel";
			this.radioIntroAdd.Visible = false;
			// 
			// groupSource
			// 
			this.groupSource.BackColor = System.Drawing.SystemColors.Control;
			this.groupSource.Controls.Add(this.radioSourceType);
			this.groupSource.Controls.Add(this.radioSourceDB);
			this.groupSource.Controls.Add(this.radioSourceLogger);
			this.groupSource.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupSource.Location = new System.Drawing.Point(0, 151);
			this.groupSource.Name = "groupSource";
			this.groupSource.Size = new System.Drawing.Size(176, 80);
			this.groupSource.TabIndex = 3;
			this.groupSource.TabStop = false;
			this.groupSource.Text = "Source selection";
			this.groupSource.Visible = false;
			// 
			// radioSourceType
			// 
			this.radioSourceType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioSourceType.Location = new System.Drawing.Point(150, 67);
			this.radioSourceType.Name = "radioSourceType";
			this.radioSourceType.Size = new System.Drawing.Size(283, 18);
			this.radioSourceType.TabIndex = 2;
			this.radioSourceType.TabStop = true;
			this.radioSourceType.Text = "Select a channel type to create a new virtual channel";
			this.radioSourceType.Visible = false;
			// 
			// radioSourceDB
			// 
			this.radioSourceDB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioSourceDB.Location = new System.Drawing.Point(150, 43);
			this.radioSourceDB.Name = "radioSourceDB";
			this.radioSourceDB.Size = new System.Drawing.Size(235, 18);
			this.radioSourceDB.TabIndex = 1;
			this.radioSourceDB.TabStop = true;
			this.radioSourceDB.Text = "Select a virtual channel from your database";
			this.radioSourceDB.Visible = false;
			// 
			// radioSourceLogger
			// 
			this.radioSourceLogger.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioSourceLogger.Location = new System.Drawing.Point(150, 19);
			this.radioSourceLogger.Name = "radioSourceLogger";
			this.radioSourceLogger.Size = new System.Drawing.Size(215, 18);
			this.radioSourceLogger.TabIndex = 0;
			this.radioSourceLogger.TabStop = true;
			this.radioSourceLogger.Text = "Select a virtual channel from the logger";
			this.radioSourceLogger.Visible = false;
			// 
			// groupList
			// 
			this.groupList.BackColor = System.Drawing.SystemColors.Control;
			this.groupList.Controls.Add(this.comboListSelection);
			this.groupList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupList.Location = new System.Drawing.Point(183, 72);
			this.groupList.Name = "groupList";
			this.groupList.Size = new System.Drawing.Size(177, 80);
			this.groupList.TabIndex = 4;
			this.groupList.TabStop = false;
			this.groupList.Text = "List selection";
			this.groupList.Visible = false;
			// 
			// comboListSelection
			// 
			this.comboListSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboListSelection.Location = new System.Drawing.Point(150, 19);
			this.comboListSelection.Name = "comboListSelection";
			this.comboListSelection.Size = new System.Drawing.Size(215, 21);
			this.comboListSelection.TabIndex = 1;
			// 
			// groupConfirm
			// 
			this.groupConfirm.BackColor = System.Drawing.SystemColors.Control;
			this.groupConfirm.Controls.Add(this.labelConfirmSelection);
			this.groupConfirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupConfirm.Location = new System.Drawing.Point(184, 149);
			this.groupConfirm.Name = "groupConfirm";
			this.groupConfirm.Size = new System.Drawing.Size(177, 80);
			this.groupConfirm.TabIndex = 5;
			this.groupConfirm.TabStop = false;
			this.groupConfirm.Text = "Confirmation";
			this.groupConfirm.Visible = false;
			// 
			// labelConfirmSelection
			// 
			this.labelConfirmSelection.AutoSize = true;
			this.labelConfirmSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelConfirmSelection.Location = new System.Drawing.Point(150, 19);
			this.labelConfirmSelection.Name = "labelConfirmSelection";
			this.labelConfirmSelection.Size = new System.Drawing.Size(149, 16);
			this.labelConfirmSelection.TabIndex = 0;
			this.labelConfirmSelection.Text = "Confirm selections and tasks";
			// 
			// VChannelWizardForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(502, 278);
			this.Controls.Add(this.groupSource);
			this.Controls.Add(this.groupIntro);
			this.Controls.Add(this.groupConfirm);
			this.Controls.Add(this.groupList);
			this.Controls.Add(this.groupButtons);
			this.Controls.Add(this.pictureTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpPro.SetHelpKeyword(this, "introductiontouserinterface.htm");
			this.helpPro.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VChannelWizardForm";
			this.helpPro.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.Text = "Virtual Channel Wizard";
			this.Load += new System.EventHandler(this.VChannelWizardForm_Load);
			this.groupButtons.ResumeLayout(false);
			this.groupIntro.ResumeLayout(false);
			this.groupSource.ResumeLayout(false);
			this.groupList.ResumeLayout(false);
			this.groupConfirm.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// Being private, only this class can read or replace the copy taken in the constructor.
		/// </summary>
		private string ExcptInfo
		{
			get{return m_ExcptInfo;}
			set{m_ExcptInfo=value;}
		}

		/// <summary>
		/// groupButtons is docked to the bottom, so its width follows the form's client width; the
		/// fixed-dialog border keeps the user from resizing the form.
		/// </summary>
		private void groupButtons_Resize(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// buttonBack starts disabled in InitializeComponent, so a click reaches this handler only
		/// after other code enables the button.
		/// </summary>
		private void buttonBack_Click(object sender, System.EventArgs e)
		{
		
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
	
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{

		}
		#endregion
	}
	/// <summary>
	/// Values follow declaration order, Started = 0 to Finished = 4, so reordering changes any
	/// stored or compared number.
	/// </summary>
	public enum BackupKey{Started,FailedToStart,ProgressCancelled,CloseLogger,Finished,NotFinished=Started,CannotStart=FailedToStart,Failed=ProgressCancelled,Successful=Finished};
}
