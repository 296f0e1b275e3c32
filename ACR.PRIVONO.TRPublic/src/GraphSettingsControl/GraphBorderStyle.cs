using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ACR.PRIVONO.TRPublic.TRMessageBox.Controls;

namespace ACR.PRIVONO.TRPublic.GraphSettingsControl
{
	public enum GraphBorderStyle
	{
		Shadow = 0,
		Thin = 1,
		/// <summary>
		/// Zero is Shadow, so an unset border style shows a shadow, not NoBorder.
		/// </summary>
		NoBorder = 2, // 'NoBorder' appears to behave like a thin line with a very light color rather than no border at all.
		Inset = 3
	}
}
