// Stands in for the enums, structs and event arguments of the ProEssentials charting library
// (Gigasoft.ProEssentials): only those the graph form names. Numbers of enum members follow the
// values the graph form stores and compares (GraphForm.FormEventsAndStyles, .ViewCommands, .GraphProperties, .ApplyDocument).
using System;
using Gigasoft.ProEssentials.Enums;

namespace Gigasoft.ProEssentials.Enums
{
	public enum AllowUserInterface { HotSpotVertScrolling }
	/// <summary>0 turns mouse zooming off.</summary>
	public enum AllowZooming { Horizontal = 1, HorzAndVert = 3 }
	public enum DataShadows { }
	public enum FontSize { Small, Medium }
	public enum ForceVerticalPoints { Adjust }
	public enum GraphPlottingMethod { }
	public enum GridLineControl { Both, YAxis, XAxis, None }
	public enum GridStyle { Thin, Thick, Dot, Dash }
	public enum HotSpotType { None, DataPoint, Annotation }
	public enum LegendLocation { Top, Bottom, Left, Right }
	public enum LineAnnotationType { GridLine }
	public enum LineType { }
	public enum ManualScaleControl { MinMax }
	public enum MouseWheelFunction { ZoomVert }
	public enum MultiAxisStyle { Standard }
	/// <summary>The symbol drawn at each point; a channel's LineSymbol (0 to 11) is one of these.</summary>
	public enum PointType { Square, SquareSolid, Circle, CircleSolid, Diamond, DiamondSolid, TriangleUp, TriangleUpSolid, TriangleDown, TriangleDownSolid, Plus, Cross }
	public enum QuickStyle { }
	/// <summary>All shows an axis with its numbers; an axis no channel uses gets NoAxisYAxisOnly.</summary>
	public enum ShowAxis { All = 0, NoAxisYAxisOnly = 5 }
	public enum TABorder { DropShadow, SingleLine, NoBorder, Inset }
	public enum TextShadows { Off }
	public enum ViewingStyle { Color, Monochrome, MonoWithSymbols }
	public enum ZoomStyle { Rectangular }
}

namespace Gigasoft.ProEssentials.Structs
{
	public struct Point { public int X; public int Y; }
	public struct Rect { public int Left; public int Top; public int Right; public int Bottom; }
	/// <summary>What lies under the mouse: Data1 is the subset or annotation index, Data2 the zero-based point.</summary>
	public struct HotSpotData { public HotSpotType Type; public int Data1; public int Data2; }
}

namespace Gigasoft.ProEssentials.EventArg
{
	public class GraphAnnotHotSpotEventArgs : EventArgs
	{
		public GraphAnnotHotSpotEventArgs(int annotationIndex, bool doubleClick) { AnnotationIndex = annotationIndex; DoubleClick = doubleClick; }
		public int AnnotationIndex { get; }
		public bool DoubleClick { get; }
	}

	public class ScrollEventArgs : EventArgs
	{
	}

	/// <summary>Raised for each Y grid number; the handler may replace NumberString.</summary>
	public class CustomGridNumberEventArgs : EventArgs
	{
		public CustomGridNumberEventArgs(int axisIndex, double numberValue, string numberString) { AxisIndex = axisIndex; NumberValue = numberValue; NumberString = numberString; }
		public int AxisIndex { get; }
		public double NumberValue { get; }
		public string NumberString { get; set; }
	}
}
