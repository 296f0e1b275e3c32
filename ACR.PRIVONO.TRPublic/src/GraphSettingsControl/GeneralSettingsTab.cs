using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TRPublic.GraphSettingsControl
{
	public enum LegendStyle
	{
		Top = 0,	// items side by side
		Bottom = 1,	// items after each other
		Left = 2,
		Right = 3,
		NoLegend = 4,
		HideLegend = NoLegend,
	}

	public enum ZoomStyle
	{
		/// <summary>
		/// Values are 1 and 3, with no zero member, so a default-initialised field matches neither.
		/// </summary>
		Horizontal = 1, // Use x and hide y range fields.
		Box = 3,
		Rectangular = Box,
	}
}
