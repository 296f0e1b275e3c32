/*
 * Event data carrying a logger name and a status XML string, both empty by default.
 */
using System;

namespace ACR.PRIVONO.TRFileFrames {
  public class LoggerStatusUpdatedArgs : EventArgs {
    public string StatusXML;
    public string LoggerName;

	public LoggerStatusUpdatedArgs(): base(){
	  StatusXML = "";
	  LoggerName = "";
    }
  }
}
