/*
 * Event data for a finished backup: logger name, total data set count, a position, and a success
 * flag that defaults to false.
 */
using System;

namespace ACR.PRIVONO.TRFileFrames {
  public class BackUpFinishedArgs : EventArgs {
    public long TotalDataSet;
    public string LoggerName;
    public long Position=0;
    public bool Success = false;

    public BackUpFinishedArgs() : base() {
    }

    public BackUpFinishedArgs(string LoggerName, long TotalDataSet) : base(){
      this.TotalDataSet = TotalDataSet;
      this.LoggerName = LoggerName;
    }
  }
}
