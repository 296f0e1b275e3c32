/*
 * A plain data carrier for a mouse click on a logger: which button, which logger and item, and
 * where the click happened.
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
	public class LoggerMouseClickArgs : EventArgs
	{
		public string LoggerName;
		public int X;
		public int Y;
		public short Item;
		public MouseButtons Mouse;
 
		/// <summary>
		/// Leaves LoggerName null and the numbers at zero until the caller assigns them.
		/// </summary>
		public LoggerMouseClickArgs()
		{
		}

		/// <summary>
		/// Parameters share the field names, so "this." is what keeps each assignment going to the
		/// field.
		/// </summary>
		public LoggerMouseClickArgs( MouseButtons Mouse, string LoggerName, short Item, int X, int Y )
		{
			this.LoggerName = LoggerName;
			this.X = X;
			this.Y = Y;
			this.Item = Item;
			this.Mouse = Mouse;
		}
	}
}
