/*
 * Defines the two axis scale choices: automatic (0) and manual (1).
 */
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRPublic.TRMessageBox.Controls;

namespace ACR.PRIVONO.TRPublic.GraphSettingsControl
{
	public enum AxisScale
	{
		Auto = 0,
		Manual = 1
	}
};
