/*
 * Lets the user pick a logging start time in a small dialog and writes the choice back to the
 * setup window. The constructor limits the picker to the span from the moment of construction to
 * 524280 seconds later. Load shows the setup window's current start time, or the lower bound if
 * that time is not later, and localizes the text. OK stores the picked time, raised to the present
 * if it has already passed, as a string on the setup window and flags the logger as changed;
 * Cancel only closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ACR.OwlLogger
{
  public class frmDTPK : System.Windows.Forms.Form
  {
    #region Class Variables
    private System.ComponentModel.Container components = null;
    private System.Windows.Forms.GroupBox grpDTPK;
    private System.Windows.Forms.Button btOK;
    private System.Windows.Forms.Button btCancel;
    private System.Windows.Forms.DateTimePicker DTPK;
    private string strStartTime;

    private OWLSetupGUI m_objOWLSetupGUI = null;

    private OwlLogger mobjOWLLogger;
    private System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
    #endregion

    #region Constructors & Destructors
    /// <summary>
    /// Both references must be non-null, because Load reads the setup window's StartTimeString and
    /// OK writes it and the logger's IsDirty.
    /// </summary>
    public frmDTPK(OWLSetupGUI rfrmOWLSetup, OwlLogger robjOWLLogger)
    {
      try
      {
        InitializeComponent();
        m_objOWLSetupGUI = rfrmOWLSetup;
        mobjOWLLogger = robjOWLLogger;

        // MinDate is fixed when the form is built, so the lower bound falls behind the clock while
        // the dialog stays open. That is why OK and GetTime compare against DateTime.Now again.
        DateTime currTime = DateTime.Now;
        DTPK.MinDate = currTime;

        currTime = currTime.AddSeconds(524280d);
        DTPK.MaxDate = currTime;
      }
      catch (Exception)
      {
      }
    }
    #endregion

    #region Dispose Methods
    protected override void Dispose( bool disposing )
    {
      if (disposing)
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmDTPK));
      this.grpDTPK = new System.Windows.Forms.GroupBox();
      this.btOK = new System.Windows.Forms.Button();
      this.btCancel = new System.Windows.Forms.Button();
      this.DTPK = new System.Windows.Forms.DateTimePicker();
      this.grpDTPK.SuspendLayout();
      this.SuspendLayout();
      // 
      // grpDTPK
      // 
      this.grpDTPK.Controls.Add(this.btOK);
      this.grpDTPK.Controls.Add(this.btCancel);
      this.grpDTPK.Controls.Add(this.DTPK);
      this.grpDTPK.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.grpDTPK.Location = new System.Drawing.Point(1, 1);
      this.grpDTPK.Name = "grpDTPK";
      this.grpDTPK.Size = new System.Drawing.Size(166, 75);
      this.grpDTPK.TabIndex = 1;
      this.grpDTPK.TabStop = false;
      // 
      // btOK
      // 
      this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btOK.Location = new System.Drawing.Point(6, 44);
      this.btOK.Name = "btOK";
      this.btOK.Size = new System.Drawing.Size(72, 24);
      this.btOK.TabIndex = 4;
      this.btOK.Text = "&OK";
      this.btOK.Click += new System.EventHandler(this.btOK_Click);
      // 
      // btCancel
      // 
      this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btCancel.Location = new System.Drawing.Point(86, 44);
      this.btCancel.Name = "btCancel";
      this.btCancel.Size = new System.Drawing.Size(72, 24);
      this.btCancel.TabIndex = 5;
      this.btCancel.Text = "&Cancel";
      this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
      // 
      // DTPK
      // 
      this.DTPK.CustomFormat = "";
      this.DTPK.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.DTPK.Location = new System.Drawing.Point(6, 12);
      this.DTPK.Name = "DTPK";
      this.DTPK.Size = new System.Drawing.Size(155, 20);
      this.DTPK.TabIndex = 3;
      // 
      // frmDTPK
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(168, 77);
      this.Controls.Add(this.grpDTPK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmDTPK";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Start Time";
      this.Load += new System.EventHandler(this.frmDTPK_Load);
      this.grpDTPK.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    #region Setter/Getter Methods
    public string StartTimeString
    {
      set { strStartTime = value; }
      get { return strStartTime; }
    }
    #endregion
    #region Button Click Events
    private void btCancel_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    private void frmDTPK_Load(object sender, System.EventArgs e)
    {
      try
      {
        // The format joins the culture's short date and long time patterns, so the seconds can be
        // edited as well as the date.
        DTPK.CustomFormat = "" + OwlLogger.CI.DateTimeFormat.ShortDatePattern + " " + OwlLogger.CI.DateTimeFormat.LongTimePattern + "";
        // The stored string is parsed with the current culture. A value at or before MinDate, such
        // as a start time already in the past, is replaced by MinDate.
        if (Convert.ToDateTime(m_objOWLSetupGUI.StartTimeString) > DTPK.MinDate)
        {
          DTPK.Value = Convert.ToDateTime(m_objOWLSetupGUI.StartTimeString);
        }
        else
        {
          DTPK.Value = DTPK.MinDate;
        }
        SetToolTip();
        btOK.Text = OwlLogger.RM.GetString("OK", OwlLogger.CI);
        btCancel.Text = OwlLogger.RM.GetString("Cancel", OwlLogger.CI);
        this.Text = OwlLogger.RM.GetString("StartTime", OwlLogger.CI);
      }
      catch (Exception ex)
      {
        ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername+" frmDTPK_Load", ex.Message, ACR.PRIVONO.TRPublic.OutputKey.ErrorOutput);
      }
    }
    /// <summary>
    /// btOK carries DialogResult OK, so the form closes after this handler runs. The time is saved
    /// with DateTime.ToString, in current-culture format, which is the form Load parses back with
    /// Convert.ToDateTime.
    /// </summary>
    private void btOK_Click(object sender, System.EventArgs e)
    {
      if (DTPK.Value < DateTime.Now)
      {
        m_objOWLSetupGUI.StartTimeString = DateTime.Now.ToString();
      }
      else
      {
        m_objOWLSetupGUI.StartTimeString = DTPK.Value.ToString();
      }
      // Marks the logger's settings as modified.
      mobjOWLLogger.IsDirty = true;
    }
    #endregion

    #region Class Methods
    private void SetToolTip()
    {
      toolTip.AutomaticDelay = 200;
      toolTip.SetToolTip(btOK, OwlLogger.RM.GetString("ToolTipDateOK", OwlLogger.CI));
      toolTip.SetToolTip(btCancel, OwlLogger.RM.GetString("ToolTipCancel", OwlLogger.CI));
      toolTip.SetToolTip(DTPK, OwlLogger.RM.GetString("ToolTipDateTimePick", OwlLogger.CI));
    }

    /// <summary>
    /// Returns the same clamped time that OK stores, without writing anything to the setup window.
    /// </summary>
    public DateTime GetTime()
    {
      if (DTPK.Value < DateTime.Now)
      {
        return DateTime.Now;
      }
      else
      {
        return DTPK.Value;
      }
    }
    #endregion
  }
}
