// Stands in for the ProEssentials graph control (Gigasoft.ProEssentials.Pego), a renderer: a plain
// control that keeps the data and the settings the graph form gives it, returns them when read, and
// draws the subsets plainly as lines scaled to each axis range, with titles, axis numbers, the time
// labels, the comments and a legend. A drag on the graph zooms and a scroll bar pans a zoomed view.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Gigasoft.ProEssentials.Enums;
using Gigasoft.ProEssentials.EventArg;

namespace Gigasoft.ProEssentials
{
	/// <summary>An indexed property: reading past the end gives the default, writing past it grows it.</summary>
	public class PeArray<T>
	{
		readonly List<T> items = new List<T>();

		public T this[int index]
		{
			get { return index >= 0 && index < items.Count ? items[index] : default(T); }
			set { while (items.Count <= index) items.Add(default(T)); items[index] = value; }
		}

		internal int Count { get { return items.Count; } }

		public void Clear() { items.Clear(); }
	}

	public class Pego : Control
	{
		public delegate void GraphAnnotHotSpotEventHandler(object sender, GraphAnnotHotSpotEventArgs e);
		public delegate void ZoomInEventHandler(object sender, EventArgs e);
		public delegate void ZoomOutEventHandler(object sender, EventArgs e);
		public delegate void HorzScrollEventHandler(object sender, EventArg.ScrollEventArgs e);
		public delegate void CustomGridNumberEventHandler(object sender, CustomGridNumberEventArgs e);

		public event GraphAnnotHotSpotEventHandler PeGraphAnnotHotSpot;
		public event ZoomInEventHandler PeZoomIn;
		public event ZoomOutEventHandler PeZoomOut;
		public event HorzScrollEventHandler PeHorzScroll;
		public event CustomGridNumberEventHandler PeCustomGridNumber;

		static readonly Dictionary<int, Pego> charts = new Dictionary<int, Pego>();
		static int lastHandle;
		internal int subsets, points;
		/// <summary>The Y data, subset after subset, points values each.</summary>
		internal float[] y = new float[0];
		internal Size imageSize;
		internal Image meta;
		internal Structs.HotSpotData hotSpot;
		readonly Dictionary<string, object> axisValues = new Dictionary<string, object>();
		readonly HScrollBar bar = new HScrollBar { Dock = DockStyle.Bottom, Visible = false };
		System.Drawing.Point? dragFrom;
		System.Drawing.Point dragTo;

		public Pego()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			PeGrid = new GridGroup(this);
			PePlot = new PlotGroup(this);
			PeString = new StringGroup(this);
			PeUserInterface = new UserInterfaceGroup(this);
			PeFunction = new FunctionGroup(this);
			PeData = new DataGroup(this);
			bar.Scroll += (sender, e) =>
			{
				if (e.NewValue == PeUserInterface.Scrollbar.HorzScrollPos)
					return;
				PeUserInterface.Scrollbar.HorzScrollPos = e.NewValue;
				PeHorzScroll?.Invoke(this, new EventArg.ScrollEventArgs());
				Invalidate();
			};
			Controls.Add(bar);
			lock (charts)
			{
				// HObject here is a count of the charts made in this process, starting at 1, used
				// only as the key into charts; in ProEssentials it is the handle of the library's
				// own chart object, which the DLL calls take.
				PeSpecial.HObject = ++lastHandle;
				charts[PeSpecial.HObject] = this;
			}
		}

		internal static Pego Find(int hObject) { lock (charts) return charts[hObject]; }

		protected override void Dispose(bool disposing)
		{
			lock (charts) charts.Remove(PeSpecial.HObject);
			if (meta != null) meta.Dispose();
			base.Dispose(disposing);
		}

		public AnnotationGroup PeAnnotation { get; } = new AnnotationGroup();
		public ColorGroup PeColor { get; } = new ColorGroup();
		public ConfigureGroup PeConfigure { get; } = new ConfigureGroup();
		public DataGroup PeData { get; }
		public FontGroup PeFont { get; } = new FontGroup();
		public FunctionGroup PeFunction { get; }
		public GridGroup PeGrid { get; }
		public LegendGroup PeLegend { get; } = new LegendGroup();
		public PlotGroup PePlot { get; }
		public SpecialGroup PeSpecial { get; } = new SpecialGroup();
		public StringGroup PeString { get; }
		public UserInterfaceGroup PeUserInterface { get; }

		#region Property groups

		public class AnnotationGroup
		{
			public GraphAnnotations Graph { get; } = new GraphAnnotations();
			public LineAnnotations Line { get; } = new LineAnnotations();
			public bool InFront { get; set; }
			public bool Show { get; set; }
		}

		/// <summary>Comments: one entry of each array per annotation.</summary>
		public class GraphAnnotations
		{
			public PeArray<int> Axis { get; } = new PeArray<int>();
			public PeArray<Color> Color { get; } = new PeArray<Color>();
			public PeArray<string> Text { get; } = new PeArray<string>();
			public PeArray<int> TextLocation { get; } = new PeArray<int>();
			public PeArray<int> Type { get; } = new PeArray<int>();
			public PeArray<double> X { get; } = new PeArray<double>();
			public PeArray<double> Y { get; } = new PeArray<double>();
			public bool Moveable { get; set; }
			public bool Show { get; set; }
			public int TextDodge { get; set; }
			public int TextSize { get; set; }
		}

		/// <summary>Vertical lines at X positions, with their labels under the graph.</summary>
		public class LineAnnotations
		{
			public PeArray<double> XAxis { get; } = new PeArray<double>();
			public PeArray<string> XAxisText { get; } = new PeArray<string>();
			public PeArray<LineAnnotationType> XAxisType { get; } = new PeArray<LineAnnotationType>();
			public bool XAxisShow { get; set; }
			public string BottomMargin { get; set; }
			public int TextSize { get; set; }
		}

		public class ColorGroup
		{
			public PeArray<Color> SubsetColors { get; } = new PeArray<Color>();
			public bool BitmapGradientMode { get; set; }
			public Color Desk { get; set; }
			public Color GraphBackground { get; set; }
			public Color GraphForeground { get; set; }
			public Color Shadow { get; set; }
			public Color Text { get; set; }
			public QuickStyle QuickStyle { get; set; }
			public ViewingStyle ViewingStyle { get; set; }
		}

		public class ConfigureGroup
		{
			public TABorder BorderTypes { get; set; }
			public bool CacheBmp { get; set; }
			public int ImageAdjustLeft { get; set; }
			public int ImageAdjustRight { get; set; }
			public bool PrepareImages { get; set; }
			public TextShadows TextShadows { get; set; }
		}

		public class DataGroup
		{
			readonly Pego o;
			internal DataGroup(Pego o) { this.o = o; }
			public double NullDataValue { get; set; }
			/// <summary>Points per subset, set through Api.PEnset.</summary>
			public int Points => o.points;
		}

		public class FontGroup
		{
			public TitleFont Label { get; } = new TitleFont();
			public TitleFont MainTitle { get; } = new TitleFont();
			public TitleFont SubTitle { get; } = new TitleFont();
			public bool Fixed { get; set; }
			public FontSize FontSize { get; set; }
			public int GraphAnnotationTextSize { get; set; }
			public float SizeAxisLabelCntl { get; set; }
			public float SizeGlobalCntl { get; set; }
			public float SizeGridNumberCntl { get; set; }
			public float SizeLegendCntl { get; set; }
			public float SizeMultiBottomTitleCntl { get; set; }
			public float SizeMultiSubTitleCntl { get; set; }
			public float SizeTitleCntl { get; set; }
		}

		public class TitleFont
		{
			public string Font { get; set; }
			public bool Bold { get; set; }
			public bool Italic { get; set; }
			public bool Underline { get; set; }
		}

		public class FunctionGroup
		{
			readonly Pego o;
			internal FunctionGroup(Pego o) { this.o = o; Image = new ImageFunctions(o); }
			public ImageFunctions Image { get; }

			/// <summary>Finds what lies under the last mouse position, for Api.PEvget.</summary>
			public void GetHotSpot() { o.FindHotSpot(); }

			/// <summary>The plot area; Width and Height carry its right and bottom edges, as the graph form reads them.</summary>
			public Rectangle GetRectGraph()
			{
				Rectangle r = o.Plot(o.ChartBounds);
				return new Rectangle(r.Left, r.Top, r.Right, r.Bottom);
			}

			public void ReinitializeResetImage() { o.Invalidate(); }

			/// <summary>Width and height 0 go back to the control's size.</summary>
			public void ResetImage(int width, int height) { o.imageSize = new Size(width, height); o.Invalidate(); }

			/// <summary>Sets the size the next picture (Api.PEgetmeta) is drawn at.</summary>
			public void ResetImageEx(int width, int height, int left, int top) { o.imageSize = new Size(width, height); }

			/// <summary>Back to all points; raises PeZoomOut.</summary>
			public void UndoZoom()
			{
				o.PeUserInterface.Scrollbar.HorzScrollPos = 1;
				o.PeGrid.PointsToGraph = o.points;
				o.PeZoomOut?.Invoke(o, EventArgs.Empty);
				o.Invalidate();
			}
		}

		public class ImageFunctions
		{
			readonly Pego o;
			internal ImageFunctions(Pego o) { this.o = o; }
			public Image BitmapToImage(int width, int height) { return o.Render(width, height); }
		}

		/// <summary>Settings of the Y axes are kept per axis: they apply to WorkingAxis.</summary>
		public class GridGroup
		{
			internal GridGroup(Pego o) { Configure = new GridConfigure(o); Option = new GridOption(o); Zoom = new GridZoom(o); }
			public GridConfigure Configure { get; }
			public GridOption Option { get; }
			public GridZoom Zoom { get; }
			/// <summary>Number of subsets on each axis, in subset order.</summary>
			public PeArray<int> MultiAxesSubsets { get; } = new PeArray<int>();
			public PeArray<int> OverlapMultiAxes { get; } = new PeArray<int>();
			public ForceVerticalPoints ForceVerticalPoints { get; set; }
			public bool InFront { get; set; }
			public GridLineControl LineControl { get; set; }
			/// <summary>Points shown from Scrollbar.HorzScrollPos on; 0 shows all.</summary>
			public int PointsToGraph { get; set; }
			public GridStyle Style { get; set; }
			public int WorkingAxis { get; set; }
		}

		public class GridConfigure
		{
			readonly Pego o;
			internal GridConfigure(Pego o) { this.o = o; }
			public bool GridLineMultiples { get; set; }
			public double ManualMaxY { get => o.Axis<double>(nameof(ManualMaxY)); set => o.SetAxis(nameof(ManualMaxY), value); }
			public double ManualMinY { get => o.Axis<double>(nameof(ManualMinY)); set => o.SetAxis(nameof(ManualMinY), value); }
			public ManualScaleControl ManualScaleControlY { get => o.Axis<ManualScaleControl>(nameof(ManualScaleControlY)); set => o.SetAxis(nameof(ManualScaleControlY), value); }
			/// <summary>Step between Y grid lines.</summary>
			public double ManualYAxisLine { get => o.Axis<double>(nameof(ManualYAxisLine)); set => o.SetAxis(nameof(ManualYAxisLine), value); }
			public double ManualYAxisTick { get => o.Axis<double>(nameof(ManualYAxisTick)); set => o.SetAxis(nameof(ManualYAxisTick), value); }
			public bool ManualYAxisTicknLine { get => o.Axis<bool>(nameof(ManualYAxisTicknLine)); set => o.SetAxis(nameof(ManualYAxisTicknLine), value); }
		}

		public class GridOption
		{
			readonly Pego o;
			internal GridOption(Pego o) { this.o = o; }
			public double AxisNumberSpacing { get => o.Axis<double>(nameof(AxisNumberSpacing)); set => o.SetAxis(nameof(AxisNumberSpacing), value); }
			/// <summary>Raise PeCustomGridNumber for each Y number.</summary>
			public bool CustomGridNumbersY { get => o.Axis<bool>(nameof(CustomGridNumbersY)); set => o.SetAxis(nameof(CustomGridNumbersY), value); }
			public ShowAxis ShowYAxis { get => o.Axis<ShowAxis>(nameof(ShowYAxis)); set => o.SetAxis(nameof(ShowYAxis), value); }
			public MultiAxisStyle MultiAxisStyle { get; set; }
			public ShowAxis ShowXAxis { get; set; }
			public bool YAxisOnRight { get; set; }
		}

		public class GridZoom
		{
			readonly Pego o;
			internal GridZoom(Pego o) { this.o = o; }
			public double MaxY { get => o.Axis<double>("ZoomMaxY"); set => o.SetAxis("ZoomMaxY", value); }
			public double MinY { get => o.Axis<double>("ZoomMinY"); set => o.SetAxis("ZoomMinY", value); }
		}

		public class LegendGroup
		{
			public PeArray<LineType> SubsetLineTypes { get; } = new PeArray<LineType>();
			public PeArray<PointType> SubsetPointTypes { get; } = new PeArray<PointType>();
			/// <summary>The subsets the legend lists; empty lists all.</summary>
			public PeArray<int> SubsetsToLegend { get; } = new PeArray<int>();
			public LegendLocation Location { get; set; }
			public bool Show { get; set; }
			public bool SimpleLine { get; set; }
			public bool SimplePoint { get; set; }
		}

		public class PlotGroup
		{
			readonly Pego o;
			internal PlotGroup(Pego o) { this.o = o; }
			public PlotAllow Allow { get; } = new PlotAllow();
			public PlotOption Option { get; } = new PlotOption();
			public DataShadows DataShadows { get; set; }
			/// <summary>Draw each point's symbol.</summary>
			public bool MarkDataPoints { get; set; }
			/// <summary>Kept per axis, for WorkingAxis.</summary>
			public GraphPlottingMethod Method { get => o.Axis<GraphPlottingMethod>(nameof(Method)); set => o.SetAxis(nameof(Method), value); }
		}

		public class PlotAllow
		{
			public bool StackedData { get; set; }
		}

		public class PlotOption
		{
			public bool Clipping { get; set; }
			public double LineGapThreshold { get; set; }
			public bool LineShadows { get; set; }
			public float PointPadding { get; set; }
		}

		public class SpecialGroup
		{
			public bool Custom { get; set; }
			/// <summary>The handle the Api calls take.</summary>
			public int HObject { get; internal set; }
		}

		public class StringGroup
		{
			readonly Pego o;
			internal StringGroup(Pego o) { this.o = o; }
			public PeArray<string> MultiBottomTitles { get; } = new PeArray<string>();
			public PeArray<string> MultiSubTitles { get; } = new PeArray<string>();
			public PeArray<string> SubsetLabels { get; } = new PeArray<string>();
			public string MainTitle { get; set; }
			public string SubTitle { get; set; }
			public int PointLabelRows { get; set; }
			public string XAxisLabel { get; set; }
			/// <summary>Kept per axis, for WorkingAxis.</summary>
			public string YAxisLabel { get => o.Axis<string>(nameof(YAxisLabel)); set => o.SetAxis(nameof(YAxisLabel), value); }
		}

		public class UserInterfaceGroup
		{
			internal UserInterfaceGroup(Pego o) { Scrollbar = new UserInterfaceScrollbar(o); }
			public UserInterfaceAllow Allow { get; } = new UserInterfaceAllow();
			public UserInterfaceCursor Cursor { get; } = new UserInterfaceCursor();
			public UserInterfaceHotSpot HotSpot { get; } = new UserInterfaceHotSpot();
			public UserInterfaceMenu Menu { get; } = new UserInterfaceMenu();
			public UserInterfaceScrollbar Scrollbar { get; }
		}

		public class UserInterfaceAllow
		{
			public bool Customization { get; set; }
			public bool FocalRect { get; set; }
			public AllowUserInterface UserInterface { get; set; }
			public ZoomStyle ZoomStyle { get; set; }
			/// <summary>0 turns the mouse zoom off.</summary>
			public AllowZooming Zooming { get; set; }
		}

		public class UserInterfaceCursor
		{
			public int HourGlassThreshold { get; set; }
			public System.Drawing.Point LastMouseMove { get; internal set; }
		}

		/// <summary>What GetHotSpot and a click look for: Data points and GraphAnnotation comments.</summary>
		public class UserInterfaceHotSpot
		{
			public bool Data { get; set; }
			public bool Graph { get; set; }
			public bool GraphAnnotation { get; set; }
			public bool Point { get; set; }
			public bool Title { get; set; }
		}

		public class UserInterfaceMenu
		{
			public bool Show { get; set; }
		}

		public class UserInterfaceScrollbar
		{
			readonly Pego o;
			internal UserInterfaceScrollbar(Pego o) { this.o = o; }
			/// <summary>The first point shown, one-based.</summary>
			public int HorzScrollPos { get; set; }
			/// <summary>
			/// This value is stored, but the control takes no action on the mouse wheel whatever it
			/// holds; ProEssentials zooms or scrolls on the wheel as this setting says.
			/// </summary>
			public MouseWheelFunction MouseWheelFunction { get; set; }
			/// <summary>The same value as PeGrid.PointsToGraph.</summary>
			public int PointsToGraph { get => o.PeGrid.PointsToGraph; set => o.PeGrid.PointsToGraph = value; }
			public bool ScrollingVertZoom { get; set; }
		}

		#endregion

		#region Scales

		internal T Axis<T>(string name, int axis = -1)
		{
			object value;
			return axisValues.TryGetValue((axis < 0 ? PeGrid.WorkingAxis : axis) + ":" + name, out value) ? (T)value : default(T);
		}

		internal void SetAxis(string name, object value, int axis = -1) { axisValues[(axis < 0 ? PeGrid.WorkingAxis : axis) + ":" + name] = value; }

		int AxisCount => Math.Max(1, PeGrid.MultiAxesSubsets.Count);

		int AxisOf(int subset)
		{
			PeArray<int> counts = PeGrid.MultiAxesSubsets;
			for (int a = 0; a < counts.Count; a++)
				if ((subset -= counts[a]) < 0)
					return a;
			return AxisCount - 1;
		}

		int First => Math.Max(1, PeUserInterface.Scrollbar.HorzScrollPos);
		int Last => Math.Min(points, First + (PeGrid.PointsToGraph > 0 ? PeGrid.PointsToGraph : points) - 1);

		bool IsNull(float value) { return value == (float)PeData.NullDataValue; }

		/// <summary>The axis' manual range, else the range of its data on the points shown.</summary>
		void Range(int axis, out double low, out double high)
		{
			low = Axis<double>("ManualMinY", axis);
			high = Axis<double>("ManualMaxY", axis);
			if (high > low)
				return;
			low = double.MaxValue;
			high = double.MinValue;
			for (int s = 0; s < subsets; s++)
				if (AxisOf(s) == axis)
					for (int p = First; p <= Last; p++)
					{
						float v = y[s * points + p - 1];
						if (!IsNull(v)) { low = Math.Min(low, v); high = Math.Max(high, v); }
					}
			if (high <= low)
			{
				low = (low == double.MaxValue ? 0 : low) - 1;
				high = low + 2;
			}
		}

		internal Rectangle ChartBounds => new Rectangle(0, 0, Width, Height - (bar.Visible ? bar.Height : 0));

		/// <summary>A title without its '|' justification marks; null when nothing is left.</summary>
		static string Title(string text)
		{
			text = (text ?? "").Replace("|", "");
			return text.Trim().Length > 0 ? text : null;
		}

		List<string> Titles()
		{
			var titles = new List<string>();
			foreach (string t in new[] { PeString.MainTitle, PeString.SubTitle, PeString.MultiSubTitles[0] })
				if (Title(t) != null)
					titles.Add(Title(t));
			return titles;
		}

		bool Legend => PeLegend.Show && subsets > 0;

		/// <summary>The plot area inside the given bounds of the whole chart.</summary>
		internal Rectangle Plot(Rectangle b)
		{
			int line = Font.Height, axes = 0;
			for (int a = 0; a < AxisCount; a++)
				if (Axis<ShowAxis>("ShowYAxis", a) == ShowAxis.All)
					axes++;
			LegendLocation at = PeLegend.Location;
			int top = b.Top + line * (Titles().Count + 1) + (Legend && at == LegendLocation.Top ? line + 4 : 0);
			int bottom = b.Bottom - line * (PeAnnotation.Line.XAxisShow ? 5 : 1) - (Title(PeString.MultiBottomTitles[0]) == null ? 0 : line)
				- (Legend && at == LegendLocation.Bottom ? line + 4 : 0);
			int left = b.Left + 10 + axes * 60 + (Legend && at == LegendLocation.Left ? 130 : 0);
			int right = b.Right - 15 - (Legend && at == LegendLocation.Right ? 130 : 0);
			return Rectangle.FromLTRB(left, top, Math.Max(left + 1, right), Math.Max(top + 1, bottom));
		}

		internal double PointAt(Rectangle r, int x) { return First + (double)(x - r.Left) * Math.Max(1, Last - First) / Math.Max(1, r.Width); }

		internal double ValueAt(Rectangle r, int axis, int y)
		{
			double low, high;
			Range(axis, out low, out high);
			return low + (r.Bottom - y) * (high - low) / Math.Max(1, r.Height);
		}

		float XPixel(Rectangle r, double point) { return Clamp(r.Left + (point - First) * r.Width / Math.Max(1, Last - First)); }

		float YPixel(Rectangle r, double low, double high, double value) { return Clamp(r.Bottom - (value - low) * r.Height / (high - low)); }

		static float Clamp(double pixel) { return (float)Math.Max(-100000, Math.Min(100000, pixel)); }

		internal static Color Or(Color color, Color fallback) { return color.IsEmpty ? fallback : color; }

		#endregion

		#region Drawing

		internal Bitmap Render(int width, int height)
		{
			Bitmap picture = new Bitmap(Math.Max(1, width), Math.Max(1, height));
			using (Graphics g = Graphics.FromImage(picture))
				Draw(g, new Rectangle(0, 0, picture.Width, picture.Height));
			return picture;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			UpdateScrollBar();
			Draw(e.Graphics, ChartBounds);
			if (dragFrom.HasValue)
				e.Graphics.DrawRectangle(Pens.Gray, Frame(dragFrom.Value, dragTo));
		}

		void UpdateScrollBar()
		{
			int shown = Last - First + 1;
			bool zoomed = points > 1 && shown < points;
			if (zoomed)
			{
				bar.Minimum = 1;
				bar.Maximum = points;
				bar.LargeChange = Math.Max(1, shown);
				bar.Value = Math.Min(First, points);
			}
			if (bar.Visible != zoomed)
				bar.Visible = zoomed;
		}

		void Draw(Graphics g, Rectangle b)
		{
			Rectangle r = Plot(b);
			int line = Font.Height;
			Color text = Or(PeColor.Text, Color.Black);
			bool mono = PeColor.ViewingStyle != ViewingStyle.Color;
			var center = new StringFormat { Alignment = StringAlignment.Center };
			var right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
			using (Brush desk = new SolidBrush(Or(PeColor.Desk, SystemColors.Control)))
				g.FillRectangle(desk, b);
			using (Brush back = new SolidBrush(Or(PeColor.GraphBackground, Color.White)))
				g.FillRectangle(back, r);
			// All text here uses the control's own Font, made bold only for the first title; the
			// PeFont settings are kept but never read, whereas ProEssentials applies them to its
			// titles, labels and grid numbers.
			using (Font bold = new Font(Font, FontStyle.Bold))
			using (Brush ink = new SolidBrush(text))
			using (Pen grid = new Pen(Or(PeColor.GraphForeground, Color.Gray), PeGrid.Style == GridStyle.Thick ? 2 : 1))
			{
				grid.DashStyle = PeGrid.Style == GridStyle.Dot ? DashStyle.Dot : PeGrid.Style == GridStyle.Dash ? DashStyle.Dash : DashStyle.Solid;
				List<string> titles = Titles();
				for (int i = 0; i < titles.Count; i++)
					g.DrawString(titles[i], i == 0 ? bold : Font, ink, new RectangleF(b.Left, b.Top + 4 + i * line, b.Width, line), center);
				if (Title(PeString.MultiBottomTitles[0]) != null)
					g.DrawString(Title(PeString.MultiBottomTitles[0]), Font, ink, new RectangleF(b.Left, r.Bottom + line * (PeAnnotation.Line.XAxisShow ? 5 : 1), b.Width, line), center);

				// Y axes: numbers of each shown axis in its own column left of the plot.
				int column = 0;
				for (int a = 0; a < AxisCount; a++)
				{
					if (Axis<ShowAxis>("ShowYAxis", a) != ShowAxis.All)
						continue;
					double low, high;
					Range(a, out low, out high);
					double step = Axis<double>("ManualYAxisLine", a);
					if (step <= 0 || (high - low) / step > 20)
						step = (high - low) / 5;
					float x = r.Left - 4 - column * 60;
					g.DrawString(Axis<string>("YAxisLabel", a) ?? "", Font, ink, new RectangleF(x - 56, r.Top - line - 2, 60, line), right);
					for (double v = low; v <= high + step / 1000; v += step)
					{
						float py = YPixel(r, low, high, v);
						string number = v.ToString("G5");
						if (Axis<bool>("CustomGridNumbersY", a) && PeCustomGridNumber != null)
						{
							var args = new CustomGridNumberEventArgs(a, v, number);
							PeCustomGridNumber(this, args);
							number = args.NumberString;
						}
						g.DrawString(number, Font, ink, new RectangleF(x - 56, py - line / 2f, 56, line), right);
						if (column == 0 && (PeGrid.LineControl == GridLineControl.Both || PeGrid.LineControl == GridLineControl.YAxis))
							g.DrawLine(grid, r.Left, py, r.Right, py);
					}
					column++;
				}

				// X axis: the line annotations, labels without their leading "|h" code.
				if (PeAnnotation.Line.XAxisShow)
					for (int i = 0; i < PeAnnotation.Line.XAxis.Count; i++)
					{
						float x = XPixel(r, PeAnnotation.Line.XAxis[i]);
						if (x < r.Left - 1 || x > r.Right + 1)
							continue;
						// The line annotation is drawn with the grid pen, and only when
						// LineControl allows X grid lines, whatever XAxisType holds; ProEssentials
						// draws each line annotation in the style its type names.
						if (PeGrid.LineControl == GridLineControl.Both || PeGrid.LineControl == GridLineControl.XAxis)
							g.DrawLine(grid, x, r.Top, x, r.Bottom);
						string label = PeAnnotation.Line.XAxisText[i] ?? "";
						g.DrawString(label.StartsWith("|") ? label.Substring(Math.Min(2, label.Length)) : label, Font, ink, x, r.Bottom + 2, center);
					}

				// Subsets.
				g.SetClip(r);
				// Every subset is drawn as a polyline here, whatever PePlot.Method holds for its
				// axis; in ProEssentials the plotting method chooses between lines, bars, points,
				// areas and its other styles.
				for (int s = 0; s < subsets; s++)
				{
					double low, high;
					Range(AxisOf(s), out low, out high);
					using (Pen pen = new Pen(mono ? text : Or(PeColor.SubsetColors[s], Color.Blue)))
					{
						var run = new List<PointF>();
						int nulls = 0;
						for (int p = First; p <= Last + 1; p++)
						{
							float v = p <= Last ? y[s * points + p - 1] : 0;
							if (p <= Last && !IsNull(v))
							{
								nulls = 0;
								run.Add(new PointF(XPixel(r, p), YPixel(r, low, high, v)));
								if (PePlot.MarkDataPoints || PeColor.ViewingStyle == ViewingStyle.MonoWithSymbols)
									Symbol(g, pen, PeLegend.SubsetPointTypes[s], run[run.Count - 1]);
								continue;
							}
							// Null points are bridged: the line breaks only where values lie more than LineGapThreshold points apart.
							if (p <= Last && ++nulls < PePlot.Option.LineGapThreshold)
								continue;
							if (run.Count > 1)
								g.DrawLines(pen, run.ToArray());
							run.Clear();
						}
					}
				}

				// Comments: the text after the last '|', beside a mark at their point.
				if (PeAnnotation.Graph.Show)
					for (int i = 0; i < PeAnnotation.Graph.X.Count; i++)
					{
						// Every comment gets the same small square mark, whatever
						// PeAnnotation.Graph.Type holds for it; ProEssentials draws the symbol,
						// line or other shape that the annotation type names.
						Rectangle box = AnnotationBox(r, i);
						using (Brush brush = new SolidBrush(Or(PeAnnotation.Graph.Color[i], text)))
						{
							g.FillRectangle(brush, box.Left, box.Bottom - 3, 3, 3);
							g.DrawString(AnnotationText(i), Font, brush, box.Left + 4, box.Top);
						}
					}
				g.ResetClip();

				if (Legend)
					DrawLegend(g, b, r, mono ? text : Color.Empty, ink);
				// Any border type other than NoBorder gets the same thin frame in the grid pen
				// here; ProEssentials draws each border type, such as a drop shadow or an inset,
				// in its own style.
				if (PeConfigure.BorderTypes != TABorder.NoBorder)
					g.DrawRectangle(grid, b.Left, b.Top, b.Width - 1, b.Height - 1);
			}
		}

		void DrawLegend(Graphics g, Rectangle b, Rectangle r, Color mono, Brush ink)
		{
			int line = Font.Height;
			LegendLocation at = PeLegend.Location;
			bool row = at == LegendLocation.Top || at == LegendLocation.Bottom;
			float x = row ? r.Left : at == LegendLocation.Left ? b.Left + 5 : r.Right + 15;
			float y = row ? (at == LegendLocation.Top ? r.Top - line - 4 : b.Bottom - line - 2) : r.Top;
			int count = PeLegend.SubsetsToLegend.Count > 0 ? PeLegend.SubsetsToLegend.Count : subsets;
			for (int i = 0; i < count; i++)
			{
				int s = PeLegend.SubsetsToLegend.Count > 0 ? PeLegend.SubsetsToLegend[i] : i;
				string label = PeString.SubsetLabels[s] ?? "";
				using (Pen pen = new Pen(Or(mono, Or(PeColor.SubsetColors[s], Color.Blue)), 2))
					g.DrawLine(pen, x, y + line / 2f, x + 16, y + line / 2f);
				g.DrawString(label, Font, ink, x + 20, y);
				if (row)
					x += 30 + g.MeasureString(label, Font).Width;
				else
					y += line;
			}
		}

		/// <summary>Draws one symbol; odd members other than Cross are filled.</summary>
		static void Symbol(Graphics g, Pen pen, PointType type, PointF at)
		{
			const float d = 3;
			float x = at.X, y = at.Y;
			int k = (int)type;
			if (k == (int)PointType.Plus || k == (int)PointType.Cross)
			{
				float c = k == (int)PointType.Cross ? d : 0;
				g.DrawLine(pen, x - d, y - c, x + d, y + c);
				g.DrawLine(pen, x - c, y + d, x + c, y - d);
				return;
			}
			bool solid = k % 2 == 1;
			using (Brush fill = new SolidBrush(pen.Color))
			{
				if (k / 2 == 1)
				{
					if (solid) g.FillEllipse(fill, x - d, y - d, 2 * d, 2 * d); else g.DrawEllipse(pen, x - d, y - d, 2 * d, 2 * d);
					return;
				}
				PointF[] shape;
				switch (k / 2)
				{
					case 2: shape = new[] { new PointF(x, y - d), new PointF(x + d, y), new PointF(x, y + d), new PointF(x - d, y) }; break;
					case 3: shape = new[] { new PointF(x, y - d), new PointF(x + d, y + d), new PointF(x - d, y + d) }; break;
					case 4: shape = new[] { new PointF(x - d, y - d), new PointF(x + d, y - d), new PointF(x, y + d) }; break;
					default: shape = new[] { new PointF(x - d, y - d), new PointF(x + d, y - d), new PointF(x + d, y + d), new PointF(x - d, y + d) }; break;
				}
				if (solid) g.FillPolygon(fill, shape); else g.DrawPolygon(pen, shape);
			}
		}

		string AnnotationText(int i)
		{
			string t = PeAnnotation.Graph.Text[i] ?? "";
			return t.Substring(t.LastIndexOf('|') + 1);
		}

		/// <summary>Where comment i is drawn: its text just above and right of its point.</summary>
		Rectangle AnnotationBox(Rectangle r, int i)
		{
			double low, high;
			Range(PeAnnotation.Graph.Axis[i], out low, out high);
			Size size = TextRenderer.MeasureText(AnnotationText(i), Font);
			int x = (int)XPixel(r, PeAnnotation.Graph.X[i]), y = (int)YPixel(r, low, high, PeAnnotation.Graph.Y[i]);
			return new Rectangle(x, y - size.Height, size.Width + 4, size.Height);
		}

		static Rectangle Frame(System.Drawing.Point a, System.Drawing.Point b)
		{
			return Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
		}

		#endregion

		#region Mouse

		int AnnotationAt(System.Drawing.Point m)
		{
			if (!PeUserInterface.HotSpot.GraphAnnotation || !PeAnnotation.Graph.Show)
				return -1;
			Rectangle r = Plot(ChartBounds);
			for (int i = PeAnnotation.Graph.X.Count - 1; i >= 0; i--)
				if (Rectangle.Inflate(AnnotationBox(r, i), 3, 3).Contains(m))
					return i;
			return -1;
		}

		/// <summary>
		/// Only comments (with HotSpot.GraphAnnotation) and data points (with HotSpot.Data) are
		/// found here, and the Point, Title and Graph flags are stored but never read;
		/// ProEssentials also reports hot spots for point labels and titles when those flags are
		/// set.
		/// </summary>
		internal void FindHotSpot()
		{
			System.Drawing.Point m = PeUserInterface.Cursor.LastMouseMove;
			hotSpot = new Structs.HotSpotData();
			int annotation = AnnotationAt(m);
			if (annotation >= 0)
			{
				hotSpot.Type = HotSpotType.Annotation;
				hotSpot.Data1 = annotation;
				return;
			}
			if (!PeUserInterface.HotSpot.Data)
				return;
			Rectangle r = Plot(ChartBounds);
			for (int s = 0; s < subsets; s++)
			{
				double low, high;
				Range(AxisOf(s), out low, out high);
				for (int p = First; p <= Last; p++)
				{
					float v = y[s * points + p - 1];
					if (!IsNull(v) && Math.Abs(XPixel(r, p) - m.X) <= 4 && Math.Abs(YPixel(r, low, high, v) - m.Y) <= 4)
					{
						hotSpot.Type = HotSpotType.DataPoint;
						hotSpot.Data1 = s;
						hotSpot.Data2 = p - 1;
						return;
					}
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			PeUserInterface.Cursor.LastMouseMove = e.Location;
			if (dragFrom.HasValue)
			{
				dragTo = e.Location;
				Invalidate();
			}
			base.OnMouseMove(e);
		}

		/// <summary>A press on a comment raises PeGraphAnnotHotSpot; elsewhere in the plot it starts a zoom frame.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			PeUserInterface.Cursor.LastMouseMove = e.Location;
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			int annotation = AnnotationAt(e.Location);
			if (annotation >= 0)
				PeGraphAnnotHotSpot?.Invoke(this, new GraphAnnotHotSpotEventArgs(annotation, e.Clicks > 1));
			else if (PeUserInterface.Allow.Zooming != 0 && Plot(ChartBounds).Contains(e.Location))
				dragFrom = dragTo = e.Location;
		}

		/// <summary>
		/// Ends a zoom frame: the points under it become the points shown and, for HorzAndVert, its
		/// height the zoom range of each axis (else each axis keeps its range). Raises PeZoomIn.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (dragFrom.HasValue)
			{
				Rectangle frame = Frame(dragFrom.Value, e.Location), r = Plot(ChartBounds);
				dragFrom = null;
				Invalidate();
				if (frame.Width > 4 && points > 1)
				{
					bool vertical = PeUserInterface.Allow.Zooming == AllowZooming.HorzAndVert && frame.Height > 4;
					for (int a = 0; a < AxisCount; a++)
					{
						double low, high;
						Range(a, out low, out high);
						SetAxis("ZoomMaxY", vertical ? ValueAt(r, a, frame.Top) : high, a);
						SetAxis("ZoomMinY", vertical ? ValueAt(r, a, frame.Bottom) : low, a);
					}
					int from = Math.Max(1, (int)Math.Round(PointAt(r, frame.Left)));
					int to = Math.Min(points, (int)Math.Round(PointAt(r, frame.Right)));
					PeUserInterface.Scrollbar.HorzScrollPos = from;
					PeGrid.PointsToGraph = Math.Max(2, to - from + 1);
					PeZoomIn?.Invoke(this, EventArgs.Empty);
				}
			}
			base.OnMouseUp(e);
		}

		#endregion
	}
}
