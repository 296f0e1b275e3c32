/*
 * A WinForms panel that holds a logger and up to four sub-controls (setup, status, toolbar, VC
 * wizard), each gated by its own flag. The logger constructor creates only the toolbar and raises
 * the toolbar and VC wizard flags; other sub-controls must be assigned through the Control
 * properties after their flag is set. The update and preference methods forward to the status and
 * toolbar controls when flagged and pass any exception to the preferences singleton's error
 * prompt, tagged with the logger name.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;
using static ACR.PRIVONO.TRPublic.Preferences;

namespace ACR.PRIVONO.TRDrivers {
/// <summary>
/// BaseLoggerDisplay.cs
/// 
/// Description
/// 
/// This object serves as a blank display panel. When constructed with a logger, it creates
/// the common toolbar and sets both its IsUsingBaseLoggerToolBarUC and
/// IsUsingBaseLoggerVCWizardUC flags.
/// 
/// Use Cases
/// 
/// 1.  For Table and Param based loggers, any one of their respective classes may inherit
///     from this object should they wish to use of the common toolbar and VCWizard.
///     
/// 2.  Otherwise, you must explicitly tell this object to use the corresponding setup,
///     status, toolbar and/or VCWizard objects through its flags.
/// </summary>
public class BaseLoggerDisplay : Panel {
    /// <summary>
    /// Flags decide whether the public Control properties expose and accept each sub-control and
    /// whether update calls reach it.
    /// </summary>
    protected  BaseLogger   m_BLogger                           = null;
    protected  bool         m_IsUsingBaseLoggerSetupUC          = false;
    protected  bool         m_IsUsingBaseLoggerStatusUC         = false;
    protected  bool         m_IsUsingBaseLoggerToolBarUC        = false;
    protected  bool         m_IsUsingBaseLoggerVCWizardUC       = false;

    /// <summary>
    /// Of these fields, only the toolbar is created in this class; the rest stay null until
    /// assigned through a flagged setter or the private accessors.
    /// </summary>
    private    BaseLoggerSetupUC m_LoggerSetupUC                = null;
    private    BaseLoggerStatusUC m_LoggerStatusUC              = null;
    private    BaseLoggerToolBarUC m_LoggerToolBarUC            = null;
    private    BaseLoggerVCWizardUC m_LoggerVCWizardUC          = null;
    public BaseLoggerDisplay() {
        InitializeComponent();
    }
    /// <summary>
    /// Sets the VC wizard flag without creating a wizard, so VCWizardControl returns null until one
    /// is assigned.
    /// </summary>
    public BaseLoggerDisplay(BaseLogger argBLogger) {
        InitializeComponent();

        m_BLogger                           = argBLogger;

        m_LoggerToolBarUC                   = new BaseLoggerToolBarUC(this);
        m_IsUsingBaseLoggerToolBarUC        = true;
        // The toolbar is pushed to the back so the status control, brought to the front in
        // UpdateDisplayControls, stays above it.
        this.m_LoggerToolBarUC.SendToBack();

        m_IsUsingBaseLoggerVCWizardUC       = true;
    }
    private void InitializeComponent() {
        this.SuspendLayout();

        this.ResumeLayout(false);
    }
    public virtual BaseLogger BLogger {
        get { return this.m_BLogger; }
        set { this.m_BLogger = value; }
    }
    /// <summary>
    /// Appended to error-prompt method names: a logger named "X" yields " (X)", and a null logger
    /// throws inside the try, which is caught and yields " ()".
    /// </summary>
    public virtual string ExcptInfo {
        get {
            try { return " (" + BLogger.LoggerName + ")"; }
            catch(Exception) { return " ()"; }
        }
    }
    public virtual bool IsUsingBaseLoggerSetupUC {
        get { return this.m_IsUsingBaseLoggerSetupUC; }
        set { this.m_IsUsingBaseLoggerSetupUC = value; }
    }
    public virtual bool IsUsingBaseLoggerStatusUC {
        get { return this.m_IsUsingBaseLoggerStatusUC; }
        set { this.m_IsUsingBaseLoggerStatusUC = value; }
    }
    public virtual bool IsUsingBaseLoggerToolBarUC {
        get { return this.m_IsUsingBaseLoggerToolBarUC; }
        set { this.m_IsUsingBaseLoggerToolBarUC = value; }
    }
    public virtual bool IsUsingBaseLoggerVCWizardUC {
        get { return this.m_IsUsingBaseLoggerVCWizardUC; }
        set { this.m_IsUsingBaseLoggerVCWizardUC = value; }
    }
    /// <summary>
    /// The getter returns null while the flag is off, even if a control is stored. The setter
    /// silently drops the value while the flag is off, so set the flag first. A value of another
    /// type throws InvalidCastException; null passes the cast.
    /// </summary>
    public virtual Control SetupControl {
        get {
            if (IsUsingBaseLoggerSetupUC) { return this.m_LoggerSetupUC; }
            return null;       
        }
        set { if (IsUsingBaseLoggerSetupUC) { this.m_LoggerSetupUC = (BaseLoggerSetupUC) value; } }
    }
    public virtual Control StatusControl {
        get {
            if (IsUsingBaseLoggerStatusUC) { return this.m_LoggerStatusUC; }
            return null;       
        }
        set { if (IsUsingBaseLoggerStatusUC) { this.m_LoggerStatusUC = (BaseLoggerStatusUC) value; } }
    }
    public virtual Control ToolBarControl {
        get {
            if (IsUsingBaseLoggerToolBarUC) { return this.m_LoggerToolBarUC; }
            return null;       
        }
        set { if (IsUsingBaseLoggerToolBarUC) { this.m_LoggerToolBarUC = (BaseLoggerToolBarUC) value; } }
    }
    public virtual Control VCWizardControl {
        get {
            if (IsUsingBaseLoggerVCWizardUC) { return this.m_LoggerVCWizardUC; }
            return null;       
        }
        set { if (IsUsingBaseLoggerVCWizardUC) { this.m_LoggerVCWizardUC = (BaseLoggerVCWizardUC) value; } }
    }
    /// <summary>
    /// These private accessors bypass the flags and are used by the forwarding methods below.
    /// </summary>
    private BaseLoggerSetupUC LoggerSetupUC {
        get { return this.m_LoggerSetupUC; } 
        set { this.m_LoggerSetupUC = value; }
    }
    private BaseLoggerStatusUC LoggerStatusUC {
        get { return this.m_LoggerStatusUC; } 
        set { this.m_LoggerStatusUC = value; }
    }
    private BaseLoggerToolBarUC LoggerToolBarUC {
        get { return this.m_LoggerToolBarUC; } 
        set { this.m_LoggerToolBarUC = value; }
    }
    private BaseLoggerVCWizardUC LoggerVCWizardUC {
        get { return this.m_LoggerVCWizardUC; } 
        set { this.m_LoggerVCWizardUC = value; }
    }
    /// <summary>
    /// If a flag is on but its control was never assigned, the NullReferenceException is caught and
    /// reported rather than thrown.
    /// </summary>
    public virtual void ApplyGlobalPreferences() {
        try {
            if (IsUsingBaseLoggerStatusUC)       { LoggerStatusUC.ApplyGlobalPreferences(); }
            if (IsUsingBaseLoggerToolBarUC)       { LoggerToolBarUC.ApplyGlobalPreferences(); }
        } catch (Exception exc) { PrefsSingleton.PromptErrorMsg (exc, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.CONSOLE_MESSAGE, true, false); }
    }
    /// <summary>
    /// Reaches only the status control; the toolbar is refreshed by the overload taking a realtime
    /// key.
    /// </summary>
    public virtual void UpdateDisplayControls(bool isFreshStatusDisplay) {
        try {
            if (IsUsingBaseLoggerStatusUC)       { LoggerStatusUC.UpdateControls(isFreshStatusDisplay); }
        } catch (Exception exc) { PrefsSingleton.PromptErrorMsg (exc, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.CONSOLE_MESSAGE, true, false); }
    }
    /// <summary>
    /// Reaches only the toolbar control.
    /// </summary>
    public virtual void UpdateDisplayControls(BaseLoggerRealtimeKey argRealtimeKey) {
        try {
            if (IsUsingBaseLoggerToolBarUC)       { LoggerToolBarUC.UpdateControls(argRealtimeKey); }
        } catch (Exception exc) { PrefsSingleton.PromptErrorMsg (exc, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.CONSOLE_MESSAGE, true, false); }
    }
    /// <summary>
    /// Each inner overload has its own try, so a failing status update still lets the toolbar
    /// update run. The z-order is then restored, with the toolbar at the back and the status
    /// control at the front.
    /// </summary>
    public virtual void UpdateDisplayControls(BaseLoggerRealtimeKey argRealtimeKey, bool isFreshStatusDisplay) {
        try {
            UpdateDisplayControls(isFreshStatusDisplay);
            UpdateDisplayControls(argRealtimeKey);
            if (IsUsingBaseLoggerToolBarUC)       { this.LoggerToolBarUC.SendToBack(); }
            if (IsUsingBaseLoggerStatusUC)       { this.LoggerStatusUC.BringToFront(); }
        } catch (Exception exc) { PrefsSingleton.PromptErrorMsg (exc, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.CONSOLE_MESSAGE, true, false); }
    }
}
}
