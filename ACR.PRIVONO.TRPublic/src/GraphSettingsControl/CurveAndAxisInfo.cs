using System.Drawing;
using System.Drawing.Drawing2D;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRPublic.TRMessageBox.Controls;
using ACR.PRIVONO.TRPublic.GraphSettingsControl;



namespace ACR.PRIVONO.TRPublic.GraphSettingsControl
{
	/// <summary>
	/// Customisable line type enum
	/// </summary>
	public enum GraphLineType 
	{
		/// <summary>
		/// Values skip 7 and 8, so do not treat them as a contiguous index.
		/// </summary>
		ThinSolid = 0,		//	(0) - Default
		Dash = 1, 
		Dot = 2,
		DashDot = 3,
		DashDotDot = 4,
		MediumSolid = 5, 	//	(5) - Default for curves
		ThickSolid = 6,
		T1EEG = 7,
		T2EEG = 8,
		MediumThinSolid = 9,
		MediumThickSolid = 10,
		ExtraThickSolid = 11
	}

	/// <summary>
	/// Customisable grid line type enum
	/// </summary>
	public enum GridLineStyle 
	{
		/// <summary>
		/// Zero is the default an unset field falls back to.
		/// </summary>
		Thin = 0,			//	(0) - Default
		Thick = 1, 		
		Dot = 2,
		Dash = 3
	}

	public enum GridLineType
	{
		Both = 0,			//	(0) - Default
		YAxis = 1,
		XAxis = 2,
		None = 3
	}

	public enum GraphAxisPlotStyle
	{
		Line = 0,			//	(0) - Default
		Spline = 1,
		Bar = 2,
		Point = 3,
		Area = 4
	}
}
