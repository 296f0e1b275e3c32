/*
 * Event data for a backup in progress: logger name, total data set count, a position and an
 * optional block of raw ushort data, null by default.
 */
using System;

namespace ACR.PRIVONO.TRFileFrames {
  public class LoggerBackingUpArgs : EventArgs {
    public long TotalDataSet;
    public string LoggerName;
    public long Position=0;
    public ushort[] data=null;

    public LoggerBackingUpArgs() : base() {
    }

    public LoggerBackingUpArgs(string LoggerName, long TotalDataSet) : base(){
      this.TotalDataSet = TotalDataSet;
      this.LoggerName = LoggerName;
    }
  }
}
