/*
 * Lets the user step through range table entries for the current logger type with a scrollbar and
 * shows the resulting mid point and range. Load takes a snapshot of the logger's calibration,
 * range, mask and configuration values and of the setup window's range index. Each applied scroll
 * position loads resistor, gain and offset for that index from tbl_owlrng into the logger, then
 * calls CalculateRaw. OK copies the logger's values into the setup window and loads the mask and
 * configuration for the chosen index. Cancel writes the snapshot back, reloads the original
 * index's row and recalculates, because the logger is changed live while the dialog is open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using static ACR.PRIVONO.TRPublic.Preferences;

namespace ACR.OwlLogger
{
  public class frmRange : System.Windows.Forms.Form
  {
    #region Class Variables
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Label lblMid;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.GroupBox grpRangeFrom;
    private System.Windows.Forms.HScrollBar scrollRange;
    private System.Windows.Forms.Label lblRan;
    private System.Windows.Forms.Label txtMidPoint;
    private System.Windows.Forms.Label txtRange;
    private System.ComponentModel.Container components = null;
    private OWLSetupGUI m_objOWLSetupGUI;
    private System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();

    /// <summary>
    /// These hold the last resistor, gain and offset read by GetRangeValues, which also pushes them
    /// into the logger.
    /// </summary>
    private double m_RangeResistor;
    private double m_RangeGain;
    private double m_RangeOffset;

    private OwlLogger mobjOWLLogger;
    /// <summary>
    /// Holds the scrollbar position last applied to the logger. MouseLeave compares against it to
    /// skip repeated lookups.
    /// </summary>
    private int scrollValueHolder;
    private string strUnit;

    private OleDbCommand prefComm;
    private int intMask;
    private int intConfig;

    private double m_MidPoint;
    private double m_Range;
    private double m_HighTrigger;
    private double m_LowTrigger;

    /// <summary>
    /// This snapshot is taken in Load and written back by Cancel.
    /// </summary>
    private double dblTempHigh;
    private double dblTempLow;
    private double dblTempRange;
    private double dblTempMid;
    private int intTempMask;
    private int intTempConfig;
    private int intTempRangeIndex;
    #endregion

    #region Constructors & Destructors
    public frmRange(OWLSetupGUI rfrmOWLStatus, OwlLogger robjOWLLogger)
    {
      InitializeComponent();
      this.m_objOWLSetupGUI = rfrmOWLStatus;
      mobjOWLLogger = robjOWLLogger;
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
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmRange));
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.txtMidPoint = new System.Windows.Forms.Label();
      this.txtRange = new System.Windows.Forms.Label();
      this.lblRan = new System.Windows.Forms.Label();
      this.lblMid = new System.Windows.Forms.Label();
      this.grpRangeFrom = new System.Windows.Forms.GroupBox();
      this.scrollRange = new System.Windows.Forms.HScrollBar();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnOK = new System.Windows.Forms.Button();
      this.groupBox2.SuspendLayout();
      this.grpRangeFrom.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.txtMidPoint);
      this.groupBox2.Controls.Add(this.txtRange);
      this.groupBox2.Controls.Add(this.lblRan);
      this.groupBox2.Controls.Add(this.lblMid);
      this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBox2.Location = new System.Drawing.Point(4, 56);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(345, 69);
      this.groupBox2.TabIndex = 30;
      this.groupBox2.TabStop = false;
      // 
      // txtMidPoint
      // 
      this.txtMidPoint.BackColor = System.Drawing.SystemColors.HighlightText;
      this.txtMidPoint.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.txtMidPoint.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.txtMidPoint.Location = new System.Drawing.Point(9, 37);
      this.txtMidPoint.Name = "txtMidPoint";
      this.txtMidPoint.Size = new System.Drawing.Size(147, 18);
      this.txtMidPoint.TabIndex = 31;
      this.txtMidPoint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // txtRange
      // 
      this.txtRange.BackColor = System.Drawing.SystemColors.HighlightText;
      this.txtRange.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.txtRange.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.txtRange.Location = new System.Drawing.Point(169, 38);
      this.txtRange.Name = "txtRange";
      this.txtRange.Size = new System.Drawing.Size(161, 18);
      this.txtRange.TabIndex = 32;
      this.txtRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblRan
      // 
      this.lblRan.AutoSize = true;
      this.lblRan.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblRan.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblRan.Location = new System.Drawing.Point(166, 13);
      this.lblRan.Name = "lblRan";
      this.lblRan.Size = new System.Drawing.Size(38, 16);
      this.lblRan.TabIndex = 30;
      this.lblRan.Text = "Range";
      this.lblRan.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblRan.Click += new System.EventHandler(this.lblRan_Click);
      // 
      // lblMid
      // 
      this.lblMid.AutoSize = true;
      this.lblMid.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblMid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblMid.Location = new System.Drawing.Point(7, 12);
      this.lblMid.Name = "lblMid";
      this.lblMid.Size = new System.Drawing.Size(50, 16);
      this.lblMid.TabIndex = 28;
      this.lblMid.Text = "Mid point";
      this.lblMid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // grpRangeFrom
      // 
      this.grpRangeFrom.Controls.Add(this.scrollRange);
      this.grpRangeFrom.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.grpRangeFrom.Location = new System.Drawing.Point(4, 8);
      this.grpRangeFrom.Name = "grpRangeFrom";
      this.grpRangeFrom.Size = new System.Drawing.Size(345, 44);
      this.grpRangeFrom.TabIndex = 29;
      this.grpRangeFrom.TabStop = false;
      this.grpRangeFrom.Text = "Range Selection";
      // 
      // scrollRange
      // 
      this.scrollRange.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.scrollRange.LargeChange = 1;
      this.scrollRange.Location = new System.Drawing.Point(7, 19);
      this.scrollRange.Name = "scrollRange";
      this.scrollRange.Size = new System.Drawing.Size(331, 16);
      this.scrollRange.TabIndex = 3;
      this.scrollRange.TabStop = true;
      this.scrollRange.MouseEnter += new System.EventHandler(this.scrollRange_MouseEnter);
      this.scrollRange.KeyUp += new System.Windows.Forms.KeyEventHandler(this.scrollRange_KeyUp);
      this.scrollRange.ValueChanged += new System.EventHandler(this.scrollRange_ValueChanged);
      this.scrollRange.MouseLeave += new System.EventHandler(this.scrollRange_MouseLeave);
      // 
      // btnCancel
      // 
      this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btnCancel.Location = new System.Drawing.Point(266, 134);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(81, 23);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "&Cancel";
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnOK
      // 
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btnOK.Location = new System.Drawing.Point(176, 134);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(81, 23);
      this.btnOK.TabIndex = 1;
      this.btnOK.Text = "&OK";
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // frmRange
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(352, 166);
      this.Controls.Add(this.grpRangeFrom);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.btnCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.Name = "frmRange";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Range";
      this.Load += new System.EventHandler(this.frmRange_Load);
      this.groupBox2.ResumeLayout(false);
      this.grpRangeFrom.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    #region Setter/Getter Methods
    public double MidPoint
    {
      set { m_MidPoint = value; }
      get { return m_MidPoint; }
    }

    public double Range
    {
      set { m_Range = value; }
      get { return m_Range; }
    }
    public double HighTrigger
    {
      set { m_HighTrigger = value; }
      get { return m_HighTrigger; }
    }

    public double LowTrigger
    {
      set { m_LowTrigger = value; }
      get { return m_LowTrigger; }
    }
    #endregion

    #region Frame Events
    /// <summary>
    /// The snapshot has to be taken before any scroll handling, since the scroll handlers change
    /// the logger directly.
    /// </summary>
    private void frmRange_Load(object sender, System.EventArgs e)
    {
      try
      {
        dblTempHigh = mobjOWLLogger.Channels[0].CalibrationHigh;
        dblTempLow = mobjOWLLogger.Channels[0].CalibrationLow;
        dblTempRange = mobjOWLLogger.owlRange;
        dblTempMid = mobjOWLLogger.owlRangeMid;
        intTempMask = mobjOWLLogger.owlMask;
        intTempConfig = mobjOWLLogger.owlConfig;
        intTempRangeIndex = m_objOWLSetupGUI.RangeIndex;

        strUnit = mobjOWLLogger.strctEquationInfo.DefSubUnitSymbol;

        // Equation 208 locks the range selection, though the current index is still shown.
        if (mobjOWLLogger.owlEquation == 208)
        {
          scrollRange.Enabled = false;
        }
        else
        {
          scrollRange.Enabled = true;
        }
        // Minimum is set before Maximum and Value. Value must lie in 1..owlMaxRange, so a
        // RangeIndex outside that span throws and is reported by the catch.
        scrollRange.Minimum = 1;
        scrollRange.Maximum = mobjOWLLogger.owlMaxRange;
        scrollRange.Value = scrollValueHolder = m_objOWLSetupGUI.RangeIndex;
        // Values are shown with DefPrecision decimals. With precision 2, a mid point of 12.5
        // displays as "12.50", then a space and the unit symbol.
        txtMidPoint.Text = "" + mobjOWLLogger.owlRangeMid.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()) + " " + strUnit + "";
        txtRange.Text = "" + mobjOWLLogger.owlRange.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()) + " " + strUnit + "";
        SetToolTip();

        btnOK.Text = OwlLogger.RM.GetString("OK", OwlLogger.CI);
        btnCancel.Text = OwlLogger.RM.GetString("Cancel", OwlLogger.CI);
        this.Text = OwlLogger.RM.GetString("Range", OwlLogger.CI);
        grpRangeFrom.Text = OwlLogger.RM.GetString("RangeSelection", OwlLogger.CI);
        // Types 701 and 702 label the two boxes as mid point and plus/minus range; every other
        // type labels them Min and Max.
        if ((mobjOWLLogger.LoggerType == 701) ||
          (mobjOWLLogger.LoggerType == 702))
        {
          lblMid.Text = OwlLogger.RM.GetString("MidPoint", OwlLogger.CI);
          lblRan.Text = "+/-   " + OwlLogger.RM.GetString("Range", OwlLogger.CI);
        }
        else
        {
          lblMid.Text = OwlLogger.RM.GetString("Min", OwlLogger.CI);
          lblRan.Text = OwlLogger.RM.GetString("Max", OwlLogger.CI);
        }
      }
      catch (Exception ex)
      {
        PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername, ex.Message, ACR.PRIVONO.TRPublic.OutputKey.ErrorOutput);
      }
    }
    #endregion

    #region Button Click Events
    /// <summary>
    /// btnOK carries DialogResult OK, so the form closes after SetRangeValues. Errors inside it are
    /// reported but do not stop the close.
    /// </summary>
    private void btnOK_Click(object sender, System.EventArgs e)
    {
      SetRangeValues();
    }

    /// <summary>
    /// btnCancel has no DialogResult, so it closes itself. The order matters: the snapshot and
    /// original index are restored first, then GetRangeValues reloads that index's resistor, gain
    /// and offset, and only then does CalculateRaw recompute from them.
    /// </summary>
    private void btnCancel_Click(object sender, System.EventArgs e)
    {
      mobjOWLLogger.Channels[0].CalibrationHigh = dblTempHigh;
      mobjOWLLogger.Channels[0].CalibrationLow = dblTempLow;
      mobjOWLLogger.owlRange = dblTempRange;
      mobjOWLLogger.owlRangeMid = dblTempMid;
      mobjOWLLogger.owlMask = intTempMask;
      mobjOWLLogger.owlConfig = intTempConfig;
      m_objOWLSetupGUI.RangeIndex = intTempRangeIndex;
      GetRangeValues(intTempRangeIndex);
      mobjOWLLogger.CalculateRaw();
      this.Close();
    }
    #endregion

    #region Class Methods
    /// <summary>
    /// Publishes the logger's current calibration and range values and the chosen index to the
    /// setup window. It then replaces the logger's mask and configuration with the table entry for
    /// that index.
    /// </summary>
    private void SetRangeValues()
    {
      string strMask = string.Empty;
      string strConfig = string.Empty;
      try
      {
        // The current mask and configuration are formatted as hex first. If no table row matches,
        // the parse at the end writes them back unchanged, for example 255 becomes "FF" and then
        // 255 again.
        strMask = mobjOWLLogger.owlMask.ToString("X");
        strConfig = mobjOWLLogger.owlConfig.ToString("X");

        m_objOWLSetupGUI.High = mobjOWLLogger.Channels[0].CalibrationHigh;
        m_objOWLSetupGUI.Low = mobjOWLLogger.Channels[0].CalibrationLow;
        m_objOWLSetupGUI.Range = mobjOWLLogger.owlRange;
        m_objOWLSetupGUI.Mid = mobjOWLLogger.owlRangeMid;
        m_objOWLSetupGUI.RangeIndex = scrollRange.Value;

        prefComm = new OleDbCommand();
        prefComm.Connection = PrefsSingleton.OpenConnection();
        prefComm.CommandText = "SELECT RNG_MASK,RNG_CONFIG FROM tbl_owlrng WHERE " +
          "RNG_LOGGER = ? AND RNG_INDEX = ?";
        prefComm.Parameters.AddWithValue("@logger", mobjOWLLogger.LoggerType);
        prefComm.Parameters.AddWithValue("@index", scrollRange.Value);
        OleDbDataReader prefRead = prefComm.ExecuteReader();
        if (prefRead.HasRows)
        {
          prefRead.Read();
          // The table keeps mask and configuration as hex text, and this cast requires string
          // columns.
          strMask = (string)prefRead.GetValue(prefRead.GetOrdinal("RNG_MASK"));
          strConfig = (string)prefRead.GetValue(prefRead.GetOrdinal("RNG_CONFIG"));
          prefRead.Close();
        }
        prefComm.Connection.Close();
        prefComm.Dispose();

        mobjOWLLogger.owlMask = Convert.ToInt32(strMask, 16);
        mobjOWLLogger.owlConfig = Convert.ToInt32(strConfig, 16);
      }
      catch (Exception ex)
      {
        PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername, ex.Message, ACR.PRIVONO.TRPublic.OutputKey.ErrorOutput);
      }
    }

    /// <summary>
    /// Reads the row for the logger type and the given index and pushes its three values into the
    /// logger. When no row matches, the logger keeps its previous values. Callers follow this with
    /// CalculateRaw so the displayed values reflect the change.
    /// </summary>
    private void GetRangeValues(int RangeIndex)
    {
      bool blnConnOpen = false;
      try
      {
        prefComm = new OleDbCommand();
        prefComm.Connection = PrefsSingleton.OpenConnection();

        intMask = mobjOWLLogger.owlMask;
        intConfig = mobjOWLLogger.owlConfig;
        // The flag is set only after OpenConnection returns, so the finally block closes a
        // connection only when one was obtained.
        blnConnOpen = true;

        prefComm.CommandText = "SELECT RNG_RESISTOR,RNG_GAIN,RNG_OFFSET FROM tbl_owlrng WHERE " +
          "RNG_LOGGER = ? AND RNG_INDEX = ?";
        prefComm.Parameters.AddWithValue("@logger", mobjOWLLogger.LoggerType);
        prefComm.Parameters.AddWithValue("@index", RangeIndex);
        OleDbDataReader prefRead = prefComm.ExecuteReader();
        if (prefRead.HasRows)
        {
          prefRead.Read();
          m_RangeResistor = prefRead.GetDouble(prefRead.GetOrdinal("RNG_RESISTOR"));
          m_RangeGain = prefRead.GetDouble(prefRead.GetOrdinal("RNG_GAIN"));
          m_RangeOffset = prefRead.GetDouble(prefRead.GetOrdinal("RNG_OFFSET"));

          mobjOWLLogger.SetRangeResistor(m_RangeResistor);
          mobjOWLLogger.SetRangeGain(m_RangeGain);
          mobjOWLLogger.SetRangeOffset(m_RangeOffset);
          prefRead.Close();
        }
      }
      catch (Exception ex)
      {
        PrefsSingleton.PromptMsg(mobjOWLLogger.m_strLoggername, ex.Message, ACR.PRIVONO.TRPublic.OutputKey.ErrorOutput);
      }
      finally
      {
        if (blnConnOpen)
        {
          prefComm.Connection.Close();
        }
        prefComm.Dispose();
      }
    }

    private void SetToolTip()
    { // Set up the delays for the ToolTip.
      toolTip.AutomaticDelay = 200;
      toolTip.SetToolTip(btnOK, OwlLogger.RM.GetString("ToolTipRangeOK", OwlLogger.CI));
      toolTip.SetToolTip(btnCancel, OwlLogger.RM.GetString("ToolTipCancel", OwlLogger.CI));
      toolTip.SetToolTip(scrollRange, OwlLogger.RM.GetString("ToolTipRangeSelect", OwlLogger.CI));
    }
    #endregion

    #region Scroll Range Events
    /// <summary>
    /// Mouse changes take effect when the pointer leaves the scrollbar, and only if the position
    /// differs from the last one applied. The labels are refreshed from owlRangeMid and owlRange
    /// after CalculateRaw.
    /// </summary>
    private void scrollRange_MouseLeave(object sender, System.EventArgs e)
    {
      if (scrollValueHolder != scrollRange.Value)
      {
        scrollValueHolder = scrollRange.Value;
        GetRangeValues(scrollRange.Value);
        mobjOWLLogger.CalculateRaw();
        txtMidPoint.Text = "" + mobjOWLLogger.owlRangeMid.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()) + " " + strUnit + "";
        txtRange.Text = "" + mobjOWLLogger.owlRange.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()) + " " + strUnit + "";
      }
    }

    private void scrollRange_MouseEnter(object sender, System.EventArgs e)
    {

    }

    /// <summary>
    /// Keyboard changes are applied on every key release, even when the position did not change.
    /// </summary>
    private void scrollRange_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      GetRangeValues(scrollRange.Value);
      mobjOWLLogger.CalculateRaw();
      txtMidPoint.Text = "" + mobjOWLLogger.owlRangeMid.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()) + " " + strUnit + "";
      txtRange.Text = "" + mobjOWLLogger.owlRange.ToString("F" + mobjOWLLogger.strctEquationInfo.DefPrecision.ToString()) + " " + strUnit + "";
    }

    /// <summary>
    /// Assigning Value in Load raises this event. Because the handler does nothing, mouse drags and
    /// clicks only take effect in MouseLeave.
    /// </summary>
    private void scrollRange_ValueChanged(object sender, System.EventArgs e)
    {
    }
    #endregion

    private void lblRan_Click(object sender, EventArgs e)
    {

    }
  }
}
