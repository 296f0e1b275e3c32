// Stands in for the ProEssentials low-level calls (Gigasoft.ProEssentials.Api) and the GDI calls the
// library passes through (Gigasoft.ProEssentials.Win32). They work on the stand-in chart (Pego) whose
// handle PeSpecial.HObject gives, and on System.Drawing in place of device contexts and metafiles.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Gigasoft.ProEssentials.Structs;

namespace Gigasoft.ProEssentials
{
	public static class Api
	{
		const int Subsets = 2115, Points = 2120, YData = 2140, HotSpot = 2610;

		/// <summary>Sets the number of subsets or of points per subset; the flat Y data follows the new size.</summary>
		public static int PEnset(int hObject, int property, int value)
		{
			Pego c = Pego.Find(hObject);
			if (property == Subsets)
				c.subsets = value;
			else if (property == Points)
				c.points = value;
			else
				return 0;
			float[] y = c.y;
			Array.Resize(ref y, Math.Max(0, c.subsets * c.points));
			c.y = y;
			c.Invalidate();
			return 1;
		}

		/// <summary>Writes count values of data into the flat Y data (subset n starts at n * points) from start on.</summary>
		public static int PEvsetEx(int hObject, int property, int start, int count, float[] data, ref float value)
		{
			Pego c = Pego.Find(hObject);
			if (property != YData)
				return 0;
			Array.Copy(data, 0, c.y, start, count);
			c.Invalidate();
			return 1;
		}

		/// <summary>Reads the Y value of a subset at a zero-based point.</summary>
		public static int PEvgetcellEx(int hObject, int property, int subset, int point, ref float value)
		{
			Pego c = Pego.Find(hObject);
			if (property != YData || point < 0 || point >= c.points || subset < 0 || subset >= c.subsets)
				return 0;
			value = c.y[subset * c.points + point];
			return 1;
		}

		/// <summary>Reads the hot spot that PeFunction.GetHotSpot found.</summary>
		public static int PEvget(int hObject, int property, ref HotSpotData data)
		{
			if (property != HotSpot)
				return 0;
			data = Pego.Find(hObject).hotSpot;
			return 1;
		}

		/// <summary>Turns a pixel of the control into a one-based point position and a value on the given axis.</summary>
		public static int PEconvpixeltograph(int hObject, ref int axis, ref int x, ref int y, ref double graphX, ref double graphY, int rightAxis, int topAxis, int viceVersa)
		{
			Pego c = Pego.Find(hObject);
			Rectangle r = c.Plot(c.ChartBounds);
			graphX = c.PointAt(r, x);
			graphY = c.ValueAt(r, axis, y);
			return 1;
		}

		public static int PEcopybitmaptofile(int hObject, ref Structs.Point size, string file)
		{
			using (Bitmap b = Pego.Find(hObject).Render(size.X, size.Y))
				b.Save(file, ImageFormat.Bmp);
			return 1;
		}

		public static int PEcopyjpegtofile(int hObject, ref Structs.Point size, string file)
		{
			using (Bitmap b = Pego.Find(hObject).Render(size.X, size.Y))
				b.Save(file, ImageFormat.Jpeg);
			return 1;
		}

		public static int PEcopybitmaptoclipboard(int hObject, ref Structs.Point size)
		{
			Clipboard.SetImage(Pego.Find(hObject).Render(size.X, size.Y));
			return 1;
		}

		/// <summary>
		/// Draws the chart at the size ResetImageEx set (else the control's) and returns a handle to
		/// that picture for Win32.PlayMetaFile. The handle is the chart's own; each call replaces the
		/// chart's previous picture.
		/// </summary>
		public static int PEgetmeta(int hObject)
		{
			Pego c = Pego.Find(hObject);
			Size s = c.imageSize;
			if (s.IsEmpty)
				s = c.ChartBounds.Size;
			if (c.meta != null)
				c.meta.Dispose();
			c.meta = c.Render(s.Width, s.Height);
			return hObject;
		}

		/// <summary>The stand-in draws no bitmaps or gradients: it fills the rectangle with the desk colour the picture starts with.</summary>
		public static int PEbitmapandgradients(int hObject, IntPtr hdc, IntPtr hdcAttrib, ref Rect rect)
		{
			using (Graphics g = Graphics.FromHdc(hdc))
			using (Brush b = new SolidBrush(Pego.Or(Pego.Find(hObject).PeColor.Desk, SystemColors.Control)))
				g.FillRectangle(b, Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom));
			return 1;
		}
	}

	/// <summary>Map mode and viewport of each device context, as PlayMetaFile reads them.</summary>
	public static class Win32
	{
		const int MM_TEXT = 1, MM_ANISOTROPIC = 8;
		static readonly Dictionary<IntPtr, int[]> contexts = new Dictionary<IntPtr, int[]>();

		/// <summary>{ map mode, origin x, origin y, extent x, extent y }</summary>
		static int[] State(IntPtr hdc)
		{
			lock (contexts)
			{
				int[] s;
				if (!contexts.TryGetValue(hdc, out s))
					contexts[hdc] = s = new[] { MM_TEXT, 0, 0, 1, 1 };
				return s;
			}
		}

		public static int SetMapMode(IntPtr hdc, int mode)
		{
			int[] s = State(hdc);
			int old = s[0];
			s[0] = mode;
			return old;
		}

		public static int SetViewportOrgEx(IntPtr hdc, int x, int y, ref Structs.Point old)
		{
			return Exchange(hdc, 1, x, y, ref old);
		}

		public static int SetViewportExtEx(IntPtr hdc, int x, int y, ref Structs.Point old)
		{
			return Exchange(hdc, 3, x, y, ref old);
		}

		/// <summary>Puts (x, y) into the state at index and index + 1, handing back the pair it held in old.</summary>
		static int Exchange(IntPtr hdc, int index, int x, int y, ref Structs.Point old)
		{
			int[] s = State(hdc);
			old.X = s[index];
			old.Y = s[index + 1];
			s[index] = x;
			s[index + 1] = y;
			return 1;
		}

		/// <summary>Draws the picture of PEgetmeta at the viewport origin, stretched to the viewport extent in MM_ANISOTROPIC.</summary>
		public static int PlayMetaFile(IntPtr hdc, int hMetaFile)
		{
			Image picture = Pego.Find(hMetaFile).meta;
			int[] s = State(hdc);
			using (Graphics g = Graphics.FromHdc(hdc))
				g.DrawImage(picture, new Rectangle(s[1], s[2], s[0] == MM_ANISOTROPIC ? s[3] : picture.Width, s[0] == MM_ANISOTROPIC ? s[4] : picture.Height));
			return 1;
		}
	}
}
