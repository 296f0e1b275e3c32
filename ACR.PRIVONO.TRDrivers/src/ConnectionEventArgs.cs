/*
 * A plain data carrier for connection events: a numeric event id and the name of the connection it
 * concerns.
 */
using System;
using System.IO.Ports;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using C1.Win.C1FlexGrid;

namespace ACR.PRIVONO.TRDrivers
{
	public class ConnectionEventArgs : EventArgs
	{
		public int ConnectionEventID;
		public string ConnectionName;
 
		public ConnectionEventArgs()
		{
			// Zero and empty string are the defaults for an args object before its fields are
			// filled.
			ConnectionEventID = 0;
			ConnectionName = "";
		}
	}
}
