/*
 * A wizard control that steps a user through adding, editing or removing virtual channels on a
 * logger display, one group box per step. Back and Next switch on m_WizardStep and call one of the
 * Set*Step methods. Each of these calls SetWizardStep to record the new step, hide every step
 * group and enable Back, then docks and shows its own group. The constructor needs a non-null
 * BaseLoggerDisplay and fills control text from resources before the Load event opens the intro
 * step. Most methods catch every exception and report it through PrefsSingleton.PromptErrorMsg,
 * passing the method name plus ExcptInfo.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using static ACR.PRIVONO.TRPublic.Preferences;

namespace ACR.PRIVONO.TRDrivers
{
  // Summary description for BaseLoggerVCWizardUC
  public class BaseLoggerVCWizardUC : UserControl
  {
    /// <summary>
    /// Display whose BLogger supplies channel counts, help and exception context; the constructor
    /// dereferences it directly, so passing null there throws before any try block can catch it.
    /// </summary>
    protected BaseLoggerDisplay  m_BLoggerDisplay = null;

    /// <summary>
    /// Forward order is Intro, Source, List, then Edit only when GetIsEditMode is true, then
    /// Confirm; Next at Complete restarts at Intro, and Back at Complete closes the host form.
    /// </summary>
    private enum VChannelWizardFormStep
    {
      IntroStep    = 0,
      SourceStep   = 1,
      ListStep     = 2,
      EditStep     = 3,
      ConfirmStep  = 4,
      CompleteStep = 5
    };
    

    /// <summary>
    /// Default English strings; LoadResources replaces each one with a localized resource when a
    /// non-empty one exists under the matching key.
    /// </summary>
    private   string                 m_AgainText        = "Again";
    private   string                 m_BackText         = "< Back";
    private   string                 m_CloseText        = "Close";
    private   string                 m_ConfirmationText = "Confirm selections and tasks";
    private   string                 m_ConfirmationTitleText = "Confirmation";
    private   string                 m_CompletionText        = "You can choose to close the wizard or use it again";
    private   string                 m_CompletionTitleText   = "Completion";
    /// <summary>
    /// Suffix added to the method name in every error prompt; copied once from BLogger in the
    /// constructor and not refreshed when BLoggerDisplay is reassigned.
    /// </summary>
    private   string                 m_ExcptInfo        = string.Empty;
    private   string                 m_NextText         = "Next >";
    /// <summary>
    /// Virtual channel count on the logger, refreshed by SetIntroStep each time the intro step is
    /// entered; SetSourceStep reads it to decide which source options to show.
    /// </summary>
    private   ushort                 m_NumberOfLoggerVChannels   = 0;
    private   string                 m_SaveText         = "Save";
    /// <summary>
    /// SetIntroStep sets this to 1, so the test "logger count &gt; 0 or database count &gt; 0" in
    /// the intro and source steps passes once that method has run.
    /// </summary>
    private   ushort                 m_NumberOfDatabaseVChannels     = 0;

    /// <summary>
    /// Host form closed by Cancel and by Back on the complete step; when null those buttons do
    /// nothing.
    /// </summary>
    Form                             m_WizardDisplayForm = null;
    /// <summary>
    /// Current step, read by the Back and Next switches; only SetWizardStep changes it after
    /// construction.
    /// </summary>
    VChannelWizardFormStep           m_WizardStep        = VChannelWizardFormStep.IntroStep;

            

    /// <summary>
    /// One group box per step; the Set*Step methods keep at most one of these visible at a time.
    /// </summary>
    private System.Windows.Forms.GroupBox groupSource;
    private System.Windows.Forms.RadioButton radioSourceType;
    private System.Windows.Forms.RadioButton radioSourceDB;
    private System.Windows.Forms.RadioButton radioSourceLogger;
    private System.Windows.Forms.GroupBox groupIntro;
    private System.Windows.Forms.RadioButton radioIntroRemove;
    private System.Windows.Forms.RadioButton radioIntroEdit;
    private System.Windows.Forms.RadioButton radioIntroAdd;
    private System.Windows.Forms.GroupBox groupList;
    private System.Windows.Forms.ComboBox comboListSelection;
    private System.Windows.Forms.GroupBox groupConfirm;
    private System.Windows.Forms.Label labelConfirmSelection;
    private System.Windows.Forms.PictureBox pictureTop;
    private System.Windows.Forms.GroupBox groupButtons;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonNext;
    private System.Windows.Forms.Button buttonBack;
    private System.Windows.Forms.Button buttonHelp;
    private System.Windows.Forms.HelpProvider helpPro;

    // Required designer variable.
    private System.ComponentModel.Container components = null;


    //--------------------------------------------------------------
    // Constructor.
    //--------------------------------------------------------------
    public BaseLoggerVCWizardUC(BaseLoggerDisplay argBLoggerDisplay, Form argWizardDisplayForm)
    {
      // Must run first: LoadResources and ConfigureHelp read the Name and Text of the controls and
      // helpPro that it creates.
      InitializeComponent();
      m_BLoggerDisplay = argBLoggerDisplay;

      if(argWizardDisplayForm != null)
      {
        m_WizardDisplayForm = argWizardDisplayForm;
      }

      // Unguarded dereference, so a null argBLoggerDisplay raises NullReferenceException out of
      // the constructor.
      m_ExcptInfo = m_BLoggerDisplay.BLogger.ExcptInfo;

      // Resources load before help, so the "HelpFile" lookup in ConfigureHelp falls back to the
      // default name here when it is missing.
      LoadResources();
      ConfigureHelp("TRS2.chm");
    }
    //--------------------------------------------------------------
    protected override void Dispose(bool disposing)
    {
      // The container is disposed only on an explicit Dispose call and not from the finalizer
      // path.
      if(disposing && (components != null))
      {
        components.Dispose();
      } // If we called Dispose of the Components class..

      base.Dispose(disposing);
    }
    //--------------------------------------------------------------
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BaseLoggerVCWizardUC));
      this.groupSource = new System.Windows.Forms.GroupBox();
      this.radioSourceType = new System.Windows.Forms.RadioButton();
      this.radioSourceDB = new System.Windows.Forms.RadioButton();
      this.radioSourceLogger = new System.Windows.Forms.RadioButton();
      this.groupIntro = new System.Windows.Forms.GroupBox();
      this.radioIntroRemove = new System.Windows.Forms.RadioButton();
      this.radioIntroEdit = new System.Windows.Forms.RadioButton();
      this.radioIntroAdd = new System.Windows.Forms.RadioButton();
      this.groupList = new System.Windows.Forms.GroupBox();
      this.comboListSelection = new System.Windows.Forms.ComboBox();
      this.groupConfirm = new System.Windows.Forms.GroupBox();
      this.labelConfirmSelection = new System.Windows.Forms.Label();
      this.pictureTop = new System.Windows.Forms.PictureBox();
      this.groupButtons = new System.Windows.Forms.GroupBox();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonNext = new System.Windows.Forms.Button();
      this.buttonBack = new System.Windows.Forms.Button();
      this.buttonHelp = new System.Windows.Forms.Button();
      this.helpPro = new System.Windows.Forms.HelpProvider();
      this.groupSource.SuspendLayout();
      this.groupIntro.SuspendLayout();
      this.groupList.SuspendLayout();
      this.groupConfirm.SuspendLayout();
      this.groupButtons.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupSource
      // 
      this.groupSource.Controls.Add(this.radioSourceType);
      this.groupSource.Controls.Add(this.radioSourceDB);
      this.groupSource.Controls.Add(this.radioSourceLogger);
      this.groupSource.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.groupSource.Location = new System.Drawing.Point(0, 151);
      this.groupSource.Name = "groupSource";
      this.groupSource.Size = new System.Drawing.Size(176, 80);
      this.groupSource.TabIndex = 9;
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
      // groupIntro
      // 
      this.groupIntro.Controls.Add(this.radioIntroRemove);
      this.groupIntro.Controls.Add(this.radioIntroEdit);
      this.groupIntro.Controls.Add(this.radioIntroAdd);
      this.groupIntro.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.groupIntro.Location = new System.Drawing.Point(0, 74);
      this.groupIntro.Name = "groupIntro";
      this.groupIntro.Size = new System.Drawing.Size(176, 78);
      this.groupIntro.TabIndex = 8;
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
      // groupList
      // 
      this.groupList.Controls.Add(this.comboListSelection);
      this.groupList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.groupList.Location = new System.Drawing.Point(183, 72);
      this.groupList.Name = "groupList";
      this.groupList.Size = new System.Drawing.Size(177, 80);
      this.groupList.TabIndex = 10;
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
      this.groupConfirm.Controls.Add(this.labelConfirmSelection);
      this.groupConfirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.groupConfirm.Location = new System.Drawing.Point(184, 149);
      this.groupConfirm.Name = "groupConfirm";
      this.groupConfirm.Size = new System.Drawing.Size(177, 80);
      this.groupConfirm.TabIndex = 11;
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
      // pictureTop
      // 
      this.pictureTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.pictureTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureTop.Image")));
      this.pictureTop.Location = new System.Drawing.Point(0, 0);
      this.pictureTop.Name = "pictureTop";
      this.pictureTop.Size = new System.Drawing.Size(502, 72);
      this.pictureTop.TabIndex = 6;
      this.pictureTop.TabStop = false;
      // 
      // groupButtons
      // 
      this.groupButtons.Controls.Add(this.buttonCancel);
      this.groupButtons.Controls.Add(this.buttonNext);
      this.groupButtons.Controls.Add(this.buttonBack);
      this.groupButtons.Controls.Add(this.buttonHelp);
      this.groupButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.groupButtons.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupButtons.Location = new System.Drawing.Point(0, 230);
      this.groupButtons.Name = "groupButtons";
      this.groupButtons.Size = new System.Drawing.Size(502, 48);
      this.groupButtons.TabIndex = 7;
      this.groupButtons.TabStop = false;
      this.groupButtons.Resize += new System.EventHandler(this.groupButtons_Resize);
      // 
      // buttonCancel
      // 
      this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonCancel.Location = new System.Drawing.Point(416, 16);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.TabIndex = 0;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // buttonNext
      // 
      this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonNext.Location = new System.Drawing.Point(328, 16);
      this.buttonNext.Name = "buttonNext";
      this.buttonNext.TabIndex = 1;
      this.buttonNext.Text = "Next >";
      this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
      // 
      // buttonBack
      // 
      this.buttonBack.Enabled = false;
      this.buttonBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonBack.Location = new System.Drawing.Point(250, 16);
      this.buttonBack.Name = "buttonBack";
      this.buttonBack.TabIndex = 2;
      this.buttonBack.Text = "< Back";
      this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
      // 
      // buttonHelp
      // 
      this.buttonHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonHelp.Location = new System.Drawing.Point(16, 16);
      this.buttonHelp.Name = "buttonHelp";
      this.buttonHelp.TabIndex = 3;
      this.buttonHelp.Text = "Help";
      this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
      // 
      // BaseLoggerVCWizardUC
      // 
      this.Controls.Add(this.groupIntro);
      this.Controls.Add(this.groupList);
      this.Controls.Add(this.groupConfirm);
      this.Controls.Add(this.pictureTop);
      this.Controls.Add(this.groupButtons);
      this.Controls.Add(this.groupSource);
      this.Name = "BaseLoggerVCWizardUC";
      this.Size = new System.Drawing.Size(502, 278);
      this.Load += new System.EventHandler(this.BaseLoggerVCWizardUC_Load);
      this.groupSource.ResumeLayout(false);
      this.groupIntro.ResumeLayout(false);
      this.groupList.ResumeLayout(false);
      this.groupConfirm.ResumeLayout(false);
      this.groupButtons.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    //--------------------------------------------------------------
    #region Methods (properties) ...

    //--------------------------------------------------------------
    // Properties for the logger as a whole.
    //--------------------------------------------------------------
    public virtual BaseLoggerDisplay BLoggerDisplay
    {
      // Replacing the display affects later channel counts and help calls but not ExcptInfo, which
      // the constructor copied.
      set
      {
        m_BLoggerDisplay = value;
      }
      get
      {
        return m_BLoggerDisplay;
      }
    }
    //--------------------------------------------------------------
    // Extra information appended to error messages.
    //--------------------------------------------------------------
    private  string ExcptInfo 
    {
      // Private, and used only to build error prompt text.
      get
      {
        return m_ExcptInfo;
      }
      set
      {
        m_ExcptInfo = value;
      }
    }

    #endregion
    //--------------------------------------------------------------
    private void BaseLoggerVCWizardUC_Load(object sender, System.EventArgs e)
    {
      try
      {
        // isNext is true, so the intro radio buttons are cleared and shown on the first display.
        SetIntroStep(true);
      }
      catch(Exception excpt)
      {
        // Same reporting call as in the other handlers: the method name with ExcptInfo, the
        // declaring type's name, and output to both targets with the exception logged.
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
    }
    //--------------------------------------------------------------
    /// <summary>
    /// Center the buttons based on the size of group.
    /// </summary>
    //--------------------------------------------------------------
    private void groupButtons_Resize(object sender, System.EventArgs e)
    {
      try
      {
        // Starting at zero means that when Cancel cannot fit, all four buttons end up at the left
        // edge.
        int cancelButtonLeft = 0;
        int nextButtonLeft   = 0;
        int backButtonLeft   = 0;
        int helpButtonLeft   = 0;

        // Definitions ...
        cancelButtonLeft = groupButtons.Width - (buttonCancel.Width + 13);

        // Can not place.
        if(cancelButtonLeft < 0)
        {
          // The else branch is skipped here, so Next, Back and Help keep their zero values.
          cancelButtonLeft = 0;
        }// Can not place button..

        // Continue ... Gotta start from the bottom!
        // Align next - first calc.
        else
        {
          // Each button sits one button width plus a 13-pixel gap to the left of its right-hand
          // neighbour.
          nextButtonLeft     = cancelButtonLeft - (buttonNext.Width + 13);

          // Squeeze it over!
          if(nextButtonLeft < 0)
          {
            // push from left of cancel button.
            if(cancelButtonLeft > 0)
            {
              // When the full offset would go negative, the button is placed just 13 pixels left
              // of Cancel and overlaps it.
              nextButtonLeft = cancelButtonLeft - 13;
            }
            // No room to squeeze.
            else
            {
              nextButtonLeft = 0;
            }
          }// If we were to far to the right..

          // Align back - first calc.
          backButtonLeft     = nextButtonLeft - (buttonBack.Width + 13);

          // Squeeze it over!
          if(backButtonLeft < 0)
          {
            // Push from left of next button.
            if(nextButtonLeft > 0)
            {
              backButtonLeft = nextButtonLeft - 13;
            }
            // nothing left to squeeze.
            else
            {
              backButtonLeft = 0;
            }
          }// If we were too far to the right..

          // Align help - first calc.
          helpButtonLeft     = 16;

          // Squeeze it over!
          if(backButtonLeft < helpButtonLeft)
          {
            // left on help + width + space.
            if(backButtonLeft > 0)
            {
              helpButtonLeft = backButtonLeft - 13;
            }
            // No room left, park it.
            else
            {
              helpButtonLeft = 0;
            }
          }// If we were too far to the right..
        }// Else we can place left button on the line!

        // Positions are assigned only after all four are computed, so a throw partway through
        // moves none of the buttons.
        buttonCancel.Left = cancelButtonLeft;
        buttonNext.Left   = nextButtonLeft;
        buttonBack.Left   = backButtonLeft;
        buttonHelp.Left   = helpButtonLeft;
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
    }
    //--------------------------------------------------------------
    /// <summary>
    /// Back button event handler.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    //--------------------------------------------------------------
    private void buttonBack_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Steps backward with isNext false, so the Set*Step methods keep the user's earlier radio
        // selections instead of clearing them; Intro has no case because Back is disabled there.
        switch(m_WizardStep)
        {
          case VChannelWizardFormStep.SourceStep:
            SetIntroStep(false);
            break;
          case VChannelWizardFormStep.ListStep:
            SetSourceStep(false);
            break;
          case VChannelWizardFormStep.EditStep:
            SetListStep(false);
            break;
          case VChannelWizardFormStep.ConfirmStep:
            // Mirrors the Next path: Confirm returns to Edit only if the Edit step was used on the
            // way forward.
            if(this.GetIsEditMode() == true)
            {
              SetEditStep(false);
            }
            else
            {
              SetListStep(false);
            }
            break;
          case VChannelWizardFormStep.CompleteStep:
            // On the complete step Back acts as a close button rather than stepping back.
            if(m_WizardDisplayForm != null)
            {
              m_WizardDisplayForm.Close();
            }

            break;
        }
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
    }
    //--------------------------------------------------------------
    /// <summary>
    /// Next button event handler.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    //--------------------------------------------------------------
    private void buttonNext_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Advances with isNext true, which resets the selections on the intro and source steps.
        switch(m_WizardStep)
        {
          case VChannelWizardFormStep.IntroStep:
            SetSourceStep(true);
            break;
          case VChannelWizardFormStep.SourceStep:
            SetListStep(true);
            break;
          case VChannelWizardFormStep.ListStep:
            // Example: Add with Logger source gives false, so List goes straight to Confirm; Edit
            // always gives true and inserts the Edit step.
            if(this.GetIsEditMode() == true)
            {
              SetEditStep(true);
            }
            else
            {
              SetConfirmStep(true);
            }
            break;
          case VChannelWizardFormStep.EditStep:
            SetConfirmStep(true);
            break;
          case VChannelWizardFormStep.ConfirmStep:
            // The step is not changed here, so the wizard stays on Confirm after CollateResults
            // returns.
            CollateResults();
            break;
          case VChannelWizardFormStep.CompleteStep:
            // Restarting from Complete reruns SetIntroStep, which recounts the logger channels and
            // clears the intro choices.
            SetIntroStep(true);
            break;
        }
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
    }
    //--------------------------------------------------------------
    /// <summary>
    /// Cancel button event handler.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    //--------------------------------------------------------------
    private void buttonCancel_Click(object sender, System.EventArgs e)
    {
      try
      {
        // With no host form this handler does nothing, and the control stays open.
        if(m_WizardDisplayForm != null)
        {
          m_WizardDisplayForm.Close();
        }
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
    }
    //--------------------------------------------------------------
    /// <summary>
    /// Help button event handler needs to pop up dialog box.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    //--------------------------------------------------------------
    private void buttonHelp_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Help comes from the logger's ShowHelp; helpPro's namespace, set in ConfigureHelp, is not
        // used here.
        this.BLoggerDisplay.BLogger.ShowHelp();
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
    }
    //--------------------------------------------------------------
    private void CollateResults()
    {
    }
    //--------------------------------------------------------------
    /// <summary>
    /// Determine whether the selections require the edit step.
    /// </summary>
    /// <returns></returns>
    //--------------------------------------------------------------
    private bool GetIsEditMode()
    {
      bool returnValue = false;

      try
      {
        // True when editing, or when adding from a channel type; adding from the logger or
        // database and removing both skip the Edit step.
        returnValue =         (radioIntroAdd.Checked  == true && radioSourceType.Checked == true) 
                      || (radioIntroEdit.Checked == true);
        return returnValue;
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
        // On failure returns false, so navigation skips the Edit step.
        return returnValue;
      }
    }
    //--------------------------------------------------------------
    private void SetWizardStep(bool isNext, VChannelWizardFormStep argWizardStep)
    {
      try
      {
        // The step is stored before anything is hidden, so the Back and Next switches see the new
        // step even if a later line throws.
        m_WizardStep = argWizardStep;

        // Definitions ..
        groupIntro.Visible  = groupSource.Visible  = groupList.Visible    = groupConfirm.Visible = false;
        foreach(Control control in this.Controls)
        {
          // Exact type comparison, so only plain Panel children are hidden here and subclasses of
          // Panel are not.
          if(control.GetType() == typeof(Panel))
          {
            control.Visible = false;
          }
        }
        // Back is enabled on every step after the intro.
        buttonBack.Enabled = m_WizardStep != VChannelWizardFormStep.IntroStep;

        switch(m_WizardStep)
        {
          case VChannelWizardFormStep.IntroStep:
            groupIntro.Visible  = false;
            break;
          case VChannelWizardFormStep.SourceStep:
            groupSource.Visible  = false;
            break;
          case VChannelWizardFormStep.ListStep:
            groupList.Visible  = false;
            break;
          case VChannelWizardFormStep.EditStep:
            break;
          case VChannelWizardFormStep.ConfirmStep:
            groupConfirm.Visible = false;
            break;
          case VChannelWizardFormStep.CompleteStep:
            groupConfirm.Visible = false;
            break;
        }
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
    }
    //--------------------------------------------------------------
    private void SetIntroStep(bool isNext)
    {
      try
      {
        // Recounted on every entry to the intro step, so channels added or removed since the last
        // pass change which options appear.
        m_NumberOfLoggerVChannels   = BLoggerDisplay.BLogger.GetNumberOfChannels(ChannelSourceTypeKey.VIRTUALLOGGER);
        m_NumberOfDatabaseVChannels = 1;

        // Prompt the user for introductory operations..
        if(m_NumberOfLoggerVChannels > 0 || m_NumberOfDatabaseVChannels > 0)
        {
          this.SetWizardStep(isNext, VChannelWizardFormStep.IntroStep);

          // Reset the introductory selection.
          if(isNext == true)
          {
            // Only forward moves clear and reshow the three options; coming back keeps the
            // previous choice.
            radioIntroAdd.Checked = radioIntroEdit.Checked = radioIntroRemove.Checked = false;
            radioIntroAdd.Visible = radioIntroEdit.Visible = radioIntroRemove.Visible = true;
          }

          // Show and align to front.
          groupIntro.Dock = DockStyle.Fill;
          groupIntro.BringToFront();
          groupIntro.Visible  = true;
        }
        // Short cut to source step, only one option to select.
        else
        {
          // With no channels anywhere, Add is the only meaningful choice, so it is preselected and
          // the intro step is skipped.
          radioIntroAdd.Checked = true;
          SetSourceStep(true);
        }
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
    }
    //--------------------------------------------------------------
    private void SetSourceStep(bool isNext)
    {
      try
      {
        // Prompt the user for source of virtual channels..
        if(m_NumberOfLoggerVChannels > 0 || m_NumberOfDatabaseVChannels > 0)
        {
          this.SetWizardStep(isNext, VChannelWizardFormStep.SourceStep);

          // Reset the source selection.
          if(isNext == true)
          {
            radioSourceLogger.Checked = radioSourceDB.Checked = radioSourceType.Checked = false;
            // Each source option shows only if that source has channels; the channel-type option
            // shows only for Add, since editing or removing needs an existing channel.
            radioSourceLogger.Visible = m_NumberOfLoggerVChannels > 0;
            radioSourceDB.Visible     = m_NumberOfDatabaseVChannels > 0;
            radioSourceType.Visible   = radioIntroAdd.Checked;
          }

          // Show and align to front.
          groupSource.Dock = DockStyle.Fill;
          groupSource.BringToFront();
          groupSource.Visible   = true;
        }
        // Short cut to list step, only one option to select.
        else
        {
          // Preselecting the type source makes GetIsEditMode return true when Add is also checked,
          // so Next from the list step leads to Edit.
          radioSourceType.Checked = true;
          SetListStep(true);
        }
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
    }
    //--------------------------------------------------------------
    private void SetListStep(bool isNext)
    {
      try
      {
        // No isNext check here, so Back from Edit or Confirm and Next from Source both reshow the
        // list group with its current combo selection.
        this.SetWizardStep(isNext, VChannelWizardFormStep.ListStep);

        // Show and align to front.
        groupList.Dock = DockStyle.Fill;
        groupList.BringToFront();
        groupList.Visible = true;
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
    }
    //--------------------------------------------------------------
    /// <summary>
    /// Set the edit step when moving forward.
    /// </summary>
    /// <param name="isNext"></param>
    //--------------------------------------------------------------
    private void SetEditStep(bool isNext)
    {
      try
      {
        // Only a forward move changes the step; SetWizardStep hides all groups and there is no
        // Edit group to show.
        if(isNext == true)
        {
          this.SetWizardStep(isNext, VChannelWizardFormStep.EditStep);
        }
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
    }
    //--------------------------------------------------------------
    private void SetConfirmStep(bool isNext)
    {
      try
      {
        // Reached from List or Edit; the label text set by LoadResources stays the same whichever
        // path was taken.
        this.SetWizardStep(isNext, VChannelWizardFormStep.ConfirmStep);

        // Show and align to front.
        groupConfirm.Dock = DockStyle.Fill;
        groupConfirm.BringToFront();
        groupConfirm.Visible = true;
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
    }
    //--------------------------------------------------------------
    private void SetCompleteStep(bool isNext)
    {
      try
      {
        // Reuses groupConfirm for the completion step; this method does not change its title or
        // label.
        this.SetWizardStep(isNext, VChannelWizardFormStep.CompleteStep);

        // Show and align to front.
        groupConfirm.Dock = DockStyle.Fill;
        groupConfirm.BringToFront();
        groupConfirm.Visible = true;
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
    }


    //--------------------------------------------------------------
    /// <summary>
    /// Get resource string using resource name or default if not found.
    /// </summary>
    /// <param name="resourceName">Name of resource to find.</param>
    /// <param name="resourceDefault">Value of resource to return if not found or unable to load.</param>
    /// <returns>String loaded from TRDriver.RM and culture or defalt</returns>
    //--------------------------------------------------------------
    public virtual string GetResource(string resourceName, string resourceDefault)
    {
      // The caller's default is returned when the resource is missing, empty, or the lookup
      // throws. Example: GetResource("buttonNext", "Next >") gives "Next >" unless a non-empty
      // "buttonNext" string exists.
      string returnValue = resourceDefault;  // Base default on parameter, now if not found it will use parameter!!

      try
      {
        // The lookup key is the name passed in, looked up through TRDriver.RM with TRDriver.CI.
        string resourceString = TRDriver.RM.GetString(resourceName, TRDriver.CI);

        // An empty resource string is treated as missing, so it cannot blank out a control's text.
        if((resourceString != null) && (resourceString.Length > 0))
        {
          returnValue = resourceString;
        }
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
      return returnValue;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// Load resources from TRDriver.RM using TRDriver.CI
    /// </summary>
    //--------------------------------------------------------------
    public virtual void LoadResources()
    {
      try
      {
        // Load controls ...

        this.Text                    = this.GetResource(this.Name, this.Text); //Base default to Name.

        groupIntro.Text              = this.GetResource(groupIntro.Name, groupIntro.Text);
        radioIntroAdd.Text           = this.GetResource(radioIntroAdd.Name, radioIntroAdd.Text);
        radioIntroEdit.Text          = this.GetResource(radioIntroEdit.Name, radioIntroEdit.Text);
        radioIntroRemove.Text        = this.GetResource(radioIntroRemove.Name, radioIntroRemove.Text);

        groupSource.Text             = this.GetResource(groupSource.Name, groupSource.Text);
        radioSourceDB.Text           = this.GetResource(radioSourceDB.Name, radioSourceDB.Text);
        radioSourceLogger.Text       = this.GetResource(radioSourceLogger.Name, radioSourceLogger.Text);
        radioSourceType.Text         = this.GetResource(radioSourceType.Name, radioSourceType.Text);

        groupList.Text               = this.GetResource(groupList.Name, groupList.Text);

        // The chained assignment keeps the field and the control text the same, so later code can
        // reuse the field without reading the control.
        m_ConfirmationTitleText = groupConfirm.Text = this.GetResource(groupConfirm.Name, m_ConfirmationTitleText);
        m_ConfirmationText      = labelConfirmSelection.Text = this.GetResource(labelConfirmSelection.Name, m_ConfirmationText);

        // These keys are literal field names with no matching control, so the field value is both
        // the default and the result.
        m_CompletionTitleText = this.GetResource("m_CompletionTitleText",  m_CompletionTitleText);
        m_CompletionText      = this.GetResource("m_CompletionText",  m_CompletionText);

        // Back and Next take their defaults from the fields, not the button text, so the two stay
        // in step.
        m_BackText = buttonBack.Text = this.GetResource(buttonBack.Name, m_BackText);
        buttonHelp.Text               = this.GetResource(buttonHelp.Name, buttonHelp.Text);
        m_NextText = buttonNext.Text  = this.GetResource(buttonNext.Name, m_NextText);

        m_SaveText    = this.GetResource("m_SaveText",  m_SaveText);
        m_AgainText    = this.GetResource("m_AgainText",  m_AgainText);

        buttonCancel.Text = this.GetResource(buttonCancel.Name, buttonCancel.Text);
        m_CloseText    = this.GetResource("m_CloseText",  m_CloseText);
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
    }

    //--------------------------------------------------------------
    public virtual void ConfigureHelp(string defaultName)
    {
      try
      {
        // The path and the file name are joined with no separator added here; the file name is the
        // "HelpFile" resource, or defaultName when that resource is missing or empty.
        helpPro.HelpNamespace = Preferences.PathToHelpFiles() + this.GetResource("HelpFile", defaultName);
      }
      catch(Exception excpt)
      {
        PrefsSingleton.PromptErrorMsg(excpt, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ToBothWithExceptLog, true, false);
      }
    }
  }
}
