namespace ACR.PRIVONO.Communications
{
  using System;
  using ACR.PRIVONO.TRDrivers;
  using System.Windows.Forms;

  /// <summary>Transaction Record logger class.</summary>
  public class MainLogger {
    /// <summary>Loggers loaded setting.</summary>
    public static bool IsLoaded;
    /// <summary>Connect information for logger.</summary>
    public string XConnInfo;
    /// <summary>Download Driver.</summary>
    public BaseLogger XDriver;
    /// <summary>End time of a transaction.</summary>
    public DateTime XEndTime;
    /// <summary>Logger file name.</summary>
    public string XFilename;
    /// <summary>Graph title.</summary>
    public string XGraphTitle;
    /// <summary>Help provider.</summary>
    public HelpProvider XHelpPro;
    /// <summary>Backup proceed setting.</summary>
    public bool XIsBackupProceed;
    /// <summary>Main logger information.</summary>
    public string XLoggerInfo;
    /// <summary>Start time of a transaction.</summary>
    public DateTime XStartTime;
    /// <summary>Graph sub-titles.</summary>
    public string XSubTitle;
  }
}
