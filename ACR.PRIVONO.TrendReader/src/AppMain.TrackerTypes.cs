/*
 * Declares private nested helper types for AppMain. TrackerInfo records which explorer control,
 * index, tree node and highlighted node have focus, together with the mouse button, the pending
 * action and a work list. WorkListInfo pairs a list position with a tree node, a list item and an
 * index key. Two delegates give call signatures, and small enums name view commands, tracked
 * controls and item actions.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime.Versioning;
using System.Security.Permissions;
using System.Security.Policy;
using System.Security.Principal;
using System.Timers;
using System.Windows.Forms;
using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.Calibration;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.LegacyFiles;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TrendReader;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.XConnections;
using ACR.PRIVONO.XLoggers;
using AxSHDocVw;
using C1.Win.C1Command;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
namespace ACR.PRIVONO.TrendReader;

public partial class AppMain : System.Windows.Forms.Form
{
	/// <summary>
	/// TrackerInfo is a value type, so assigning or passing it copies every field, and changes made
	/// to a copy do not reach the original.
	/// </summary>
	private struct TrackerInfo
	{
		public TrackerKey ControlFocus;

		public LimbIndexKey IndexFocus;

		public System.Windows.Forms.TreeNode NodeFocus;

		public System.Windows.Forms.TreeNode HighlightFocus;

		public int HighlightCount;

		public string PathInfo;

		public System.Windows.Forms.MouseButtons MouseButton;

		public TrackerActionsKey Action;

		/// <summary>
		/// This is an untyped ArrayList, so each entry must be cast back to its own type when it is
		/// read.
		/// </summary>
		public System.Collections.ArrayList WorkList;
	}

	private struct WorkListInfo
	{
		public int ListIndex;

		public System.Windows.Forms.TreeNode WorkNode;

		public System.Windows.Forms.ListViewItem WorkItem;

		public LimbIndexKey IndexKey;
	}

	private delegate void SetSettingsDelegate(ref System.Windows.Forms.TreeNode settingsNode, bool isConn);

	private enum ViewToggleKey
	{
		GoBack,
		GoForward,
		GoHome,
		Refresh,
		Stop,
		GoSearch,
		GoUp
	}

	private enum TrackerKey
	{
		TreeLeft,
		TreeMid,
		TreeRight,
		ListMid,
		LoggerStatusGUI
	}

	/// <summary>
	/// None is the first member, so a default TrackerInfo has no pending action.
	/// </summary>
	private enum TrackerActionsKey
	{
		None,
		CopyItem,
		MoveItem,
		CreateShortcutItem
	}

	private delegate void StartDisplayRealtimeDelegate(MainConnection threadedConnM, MainLogger threadedLoggerM, SRealtimeLogger threadedRealtimeInfo, DateTime threadedDtOfReadings);
}
