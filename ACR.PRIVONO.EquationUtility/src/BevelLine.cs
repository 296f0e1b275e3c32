using System;
using System.Drawing;
using System.Windows.Forms;

namespace ACR.PRIVONO.EquationUtility
{
	/// <summary>
	/// An etched line separating the wizards' header from their pages; Angle 0 draws it upright, 90 across.
	/// </summary>
	public class BevelLine : Control
	{
		private int angle;

		public BevelLine()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public int Angle
		{
			get { return angle; }
			set { angle = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (angle == 90)
			{
				e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
				e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, 1, Width, 1);
			}
			else
			{
				e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, 0, Height);
				e.Graphics.DrawLine(SystemPens.ControlLightLight, 1, 0, 1, Height);
			}
		}
	}
}
