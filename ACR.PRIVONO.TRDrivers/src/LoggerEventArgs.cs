/*
 * A plain data carrier for logger events: the connection and logger that were involved, plus a
 * serial number and channel details.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using Microsoft.Win32;
using C1.Win.C1FlexGrid;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRFileFrames;

namespace ACR.PRIVONO.TRDrivers
{
	public class LoggerEventArgs : EventArgs
	{
		public string ConnectionName;
		public int LoggerEventID;
		public string LoggerName;
		public string LoggerSN;
		public byte LoggerChannelFlagsHiByte;
		public byte LoggerChannelNumber;
 
		/// <summary>
		/// Every field starts as zero or an empty string, so a consumer never meets a null string.
		/// </summary>
		public LoggerEventArgs()
		{
			ConnectionName = "";
			LoggerEventID = 0;
			LoggerName = "";
			LoggerSN = "";
			LoggerChannelFlagsHiByte = 0;
			LoggerChannelNumber = 0;
		}
	}
}
