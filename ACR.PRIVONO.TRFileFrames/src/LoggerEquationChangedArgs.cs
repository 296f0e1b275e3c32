/*
 * Event data naming a logger and channel with new and old equation numbers, all zero or empty by
 * default.
 */
using System;

namespace ACR.PRIVONO.TRFileFrames {
  public class LoggerEquationChangedArgs : EventArgs {
    public string LoggerName;
    public int Channel;
    public ushort NewEquation;
    public ushort OldEquation;

    public LoggerEquationChangedArgs(): base(){
      LoggerName = "";
      Channel = 0;
      NewEquation = 0;
      OldEquation = 0;
    }
  }
}
