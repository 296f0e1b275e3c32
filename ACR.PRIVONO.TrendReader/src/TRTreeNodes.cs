/*
 * Holds one LimbInfo for each top-level branch of the explorer tree, each with its LimbKey, its
 * TreeNode and the IsExists and IsExpandedAtStart flags. The AppMain constructor builds each node
 * with text from AppMain.GetResource and one image index, used for both the normal and the
 * selected state. GetLimbKeyFromString maps display text back to a LimbKey.
 */
using System;
using System.Windows.Forms;
using ACR.PRIVONO.TrendReader;
using ACR.PRIVONO.TRPublic;
namespace ACR.PRIVONO.TrendReader;

internal class TRTreeNodes
{
	/// <summary>
	/// LimbInfo is a struct held in fields, so its members are set in place through the field. A
	/// copy taken out shares the same TreeNode but not the flags.
	/// </summary>
	public struct LimbInfo
	{
		public bool IsExists;

		public bool IsExpandedAtStart;

		public LimbKey Key;

		public TreeNode Node;
	}

	public LimbInfo TrendReaderRoot;

	public LimbInfo Connections;

	public LimbInfo Sites;

	public LimbInfo CommunicationDrivers;

	public LimbInfo Scheduler;

	public LimbInfo MyData;

	public LimbInfo Desktop;

	private AppMain myAppMain = null;

	/// <summary>
	/// Leaves every Node null, so GetLimbKeyFromString on such an instance throws inside its try
	/// block and returns Desktop.
	/// </summary>
	public TRTreeNodes()
	{
	}

	public TRTreeNodes(AppMain argAppMain)
	{
		myAppMain = argAppMain;
		TrendReaderRoot.IsExists = true;
		TrendReaderRoot.IsExpandedAtStart = true;
		TrendReaderRoot.Key = LimbKey.TrendReaderRoot;
		TrendReaderRoot.Node = new TreeNode(myAppMain.GetResource("zmsgTRS", "TrendReader Explorer"), 0, 0);
		Connections.IsExists = true;
		Connections.IsExpandedAtStart = true;
		Connections.Key = LimbKey.Connections;
		Connections.Node = new TreeNode(myAppMain.GetResource("zmsgConnections", "Connections"), 1, 1);
		Sites.IsExists = true;
		Sites.IsExpandedAtStart = false;
		Sites.Key = LimbKey.Sites;
		Sites.Node = new TreeNode(myAppMain.GetResource("zmsgSites", "Connection Settings"), 3, 3);
		// CommunicationDrivers and Scheduler get IsExists false but still have nodes, so
		// GetLimbKeyFromString can still match their text.
		CommunicationDrivers.IsExists = false;
		CommunicationDrivers.IsExpandedAtStart = false;
		CommunicationDrivers.Key = LimbKey.CommunicationDrivers;
		CommunicationDrivers.Node = new TreeNode(myAppMain.GetResource("zmsgDrivers", "Communication Drivers"), 17, 17);
		Scheduler.IsExists = false;
		Scheduler.IsExpandedAtStart = false;
		Scheduler.Key = LimbKey.Scheduler;
		Scheduler.Node = new TreeNode(myAppMain.GetResource("zmsgScheduler", "Scheduler"), 19, 19);
		MyData.IsExists = true;
		MyData.IsExpandedAtStart = false;
		MyData.Key = LimbKey.MyData;
		MyData.Node = new TreeNode(myAppMain.GetResource("zmsgMyData", "Data Folder"), 26, 26);
		Desktop.IsExists = true;
		Desktop.IsExpandedAtStart = false;
		Desktop.Key = LimbKey.Desktop;
		Desktop.Node = new TreeNode(myAppMain.GetResource("zmsgDesktop", "Desktop"), 27, 27);
	}

	/// <summary>
	/// Reads the limbs of argTreeNodes, not those of this instance. Matching is case-insensitive,
	/// and the first equal text wins, in the order the limbs are declared.
	/// </summary>
	internal LimbKey GetLimbKeyFromString(TRTreeNodes argTreeNodes, string argTextToMatch)
	{
		// Desktop is the fallback, so text that matches no limb, or an exception, gives the same
		// key as the Desktop node's own text.
		LimbKey result = LimbKey.Desktop;
		try
		{
			string text = argTextToMatch.ToUpper();
			if (argTreeNodes.TrendReaderRoot.Node.Text.ToUpper() == text)
			{
				result = LimbKey.TrendReaderRoot;
			}
			else if (argTreeNodes.Connections.Node.Text.ToUpper() == text)
			{
				result = LimbKey.Connections;
			}
			else if (argTreeNodes.Sites.Node.Text.ToUpper() == text)
			{
				result = LimbKey.Sites;
			}
			else if (argTreeNodes.CommunicationDrivers.Node.Text.ToUpper() == text)
			{
				result = LimbKey.CommunicationDrivers;
			}
			else if (argTreeNodes.Scheduler.Node.Text.ToUpper() == text)
			{
				result = LimbKey.Scheduler;
			}
			else if (argTreeNodes.MyData.Node.Text.ToUpper() == text)
			{
				result = LimbKey.MyData;
			}
			else if (argTreeNodes.Desktop.Node.Text.ToUpper() == text)
			{
				result = LimbKey.Desktop;
			}
		}
		catch (Exception ex)
		{
		}
		return result;
	}
}
