/*
 * Holds the settings and data for one chart: titles and fonts, legend, zoom, grid, style and
 * colour options, an array of Y axes keyed by unit number, a list of text comments placed at X/Y
 * positions, and a list of gaps along the X axis. The axis array is created by SetNumberOfAxes,
 * then grown by AddAxis or AddAxisByUnitNumber and shrunk by RemoveAxisByUnitNumber, and each of
 * these keeps numberOfAxes equal to the array length. Comments and gaps are kept in untyped
 * ArrayLists and read back by index through methods that return false when the index is past the
 * end. UpdateCommentYCoordinate rewrites the stored Y values and '|'-delimited comment text of one
 * logger channel when its scale and offset change.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace ACR.PRIVONO.TRFileFrames
{
	public class CGraph
	{
		private String mainTitle = "";

		private Font fontMainTitle = new Font("Times", 14, FontStyle.Bold);

		private String subTitleTop = "";

		private String subTitleBottom = "";

		private Font fontSubTitles = new Font("Times", 12, FontStyle.Regular);

		private Font fontLegendAxes = new Font("Arial", 9, FontStyle.Italic);

		private int legendLocation = 0;

		private bool hideYAxis = false;

		private bool showLegend = true;

		private int zoomStyle = 1;

		private int zoomHorScrollPos = 1;

		private int zoomPointsToGraph = 0;

		private int gridLineControl = 0;

		private int gridLineStyle = 2;

		private bool gridInFront = false;

		private ushort gridLinesX = 10;

		private ushort gridLinesY = 10;

		private ushort gridlinesMinorY = 5;

		private int dataShadows = 0;

		private int borderStyle = 1;

		private int viewingStyle = 0;

		private int quickStyle = 0;

		private bool markDataPoints = false;

		private bool xDivAuto = false;

		private bool showLogo = false;

		private String logoFilename = "";

		private bool hideComments = false;

		private bool yAxisOnRight = false;

		private Color colorDeskForeground = Color.Black;

		private Color colorDeskBackground = Color.White;

		private Color colorGraphForeground = Color.Red;

		private Color colorGraphBackground = Color.White;

		private Color colorGraphShadow = Color.Gray;

		private Color colorTableForeground = Color.Black;

		private Color colorTableBackground = Color.SteelBlue;

		private int numberOfSubsets = 0;

		private int numberOfAxes = 0;

		/// <summary>
		/// Stays -1 until SetDeltaX stores a real spacing between X points.
		/// </summary>
		private double deltaX = -1;

		/// <summary>
		/// Stays -1 until PointsX is assigned.
		/// </summary>
		private int pointsX = -1;		
		
		/// <summary>
		/// Null until SetNumberOfAxes or AddAxis creates the array, so FindAxisByUnitNumber and
		/// AddAxisByUnitNumber throw a NullReferenceException if they are called first.
		/// </summary>
		public CGraphAxis[] GraphAxis =null; 

		/// <summary>
		/// Holds CComments objects. Callers get the same instances back, so a change made to a
		/// returned comment changes the stored one.
		/// </summary>
		internal ArrayList Comments = new ArrayList();
		/// <summary>
		/// Until a setter runs, the start time is later than the end time, so the default range is
		/// empty.
		/// </summary>
		private DateTime graphStartTime=DateTime.MaxValue;
		private DateTime graphEndTime=DateTime.MinValue;		
		/// <summary>
		/// Holds boxed GapStruct values in the order they were added. Duplicates are kept.
		/// </summary>
		internal ArrayList  GraphGaps = new ArrayList();
		
		/// <summary>
		/// Describes one gap on the X axis: where it starts, how many X steps were taken out, which
		/// logger it belongs to, and its kind.
		/// </summary>
		public struct GapStruct
		{
			public GapStruct(double offset, double deltasRemoved, int loggerNumber, GapTypeKey type)
			{
				this.OffSet = offset;
				this.DeltasRemoved = deltasRemoved;
				this.LoggerNumber = loggerNumber;
				this.Type = type;
			}

			public double OffSet;
			public double DeltasRemoved;
			public int LoggerNumber;
			public GapTypeKey Type;
		}

		/// <summary>
		/// Per-axis settings. MaxY and MinY hold the data bounds, GetGraphMaxY and GetGraphMinY pad
		/// them for drawing, and the two dirty flags mark an axis for later processing.
		/// </summary>
		public class CGraphAxis
		{
			#region Axis Constants
			private int axisNumber;

			public int AxisNumber
			{
				get{return axisNumber;}
				set{axisNumber = value;}
			}

			private int axisUnitNumber = -1;

			public int AxisUnitNumber
			{
				get{return axisUnitNumber;}
				set{axisUnitNumber = value;}
			}

			private String axisUnitName = "";

			public String AxisUnitName
			{
				get{return axisUnitName;}
				set
				{
					// The '|' character is the field separator in comment text, so it is replaced
					// here as well. The name is then capped at 32 characters, and trimming after
					// the cut can make it shorter still.
					axisUnitName=value.Replace("|"," ").Trim();
					if(axisUnitName.Length>32)
						axisUnitName=axisUnitName.Substring(0,32).Trim();
				}
			}

			private int axisSubUnitNumber = 1;

			public int AxisSubUnitNumber
			{
				get{return axisSubUnitNumber;}
				set{axisSubUnitNumber = value;}
			}

			private String axisSubUnitSymbol = "";

			public String AxisSubUnitSymbol
			{
				get{return axisSubUnitSymbol;}
				set{axisSubUnitSymbol = value;}
			}

			private String axisSubUnitName = "";

			public String AxisSubUnitName
			{
				get{return axisSubUnitName;}
				set{axisSubUnitName = value;}
			}

			private byte axisPrecision = 2;

			public byte AxisPrecision
			{
				get{return axisPrecision;}
				set{axisPrecision = value;}
			}

			private double axisSubUnitScale = 1;

			public double AxisSubUnitScale
			{
				get{return axisSubUnitScale;}
				set{axisSubUnitScale = value;}
			}

			private double axisSubUnitOffset = 0;

			public double AxisSubUnitOffset
			{
				get{return axisSubUnitOffset;}
				set{axisSubUnitOffset = value;}
			}

			private int axisPlotStyle = 0;

			public int AxisPlotStyle
			{
				get{return axisPlotStyle;}
				set{axisPlotStyle = value;}
			}

			private AxisScaleKey axisScale = AxisScaleKey.Auto;

			public AxisScaleKey AxisScale
			{
				get{return axisScale;}
				set{axisScale = value;}
			}

			/// <summary>
			/// Max starts at the lowest double and min at the highest, so the bounds are inverted
			/// until real values are stored.
			/// </summary>
			private double axisMaxY = Double.MinValue;

			public double AxisMaxY
			{
				get{return axisMaxY;}
				set{axisMaxY = value;}
			}

			private double axisMinY = Double.MaxValue;

			public double AxisMinY
			{
				get{return axisMinY;}
				set{axisMinY = value;}
			}

			private double axisZoomMaxY = 0;
			public double AxisZoomMaxY
			{
				get{return axisZoomMaxY;}
				set{axisZoomMaxY = value;}
			} 

			private double axisZoomMinY = 0;
			public double AxisZoomMinY
			{
				get{return axisZoomMinY;}
				set{axisZoomMinY = value;}
			}

			private bool axisDirty = false;

			public bool DirtyAxis
			{
				get{return axisDirty;}
				set{axisDirty = value;}
			}

			private bool axisScaleDirty = true;

			public bool AxisScaleDirty
			{
				get{return axisScaleDirty;}
				set{axisScaleDirty = value;}
			}

			public double  GetGraphMaxY()
			{
				// Pads the range by 10 percent. For MinY 0 and MaxY 50 the padding is 5, so the
				// graph top is 55. When max equals min, a fixed 0.1 is used so the axis still has
				// height.
				double val =(AxisMaxY - AxisMinY) * 0.1;
				if(val ==0 )
					val = 0.1;
				return AxisMaxY + val;
			}

			public double  GetGraphMinY()
			{
				// This mirrors GetGraphMaxY. With MinY 0 and MaxY 50 the graph bottom is -5, and a
				// flat series with both bounds at 3 gives 2.9.
				double val = (AxisMaxY - AxisMinY) * 0.1;
				if(val ==0 )
					val = 0.1;
				return AxisMinY - val;
			}

			#endregion

			public CGraphAxis()
			{
				
			}
		}

		/// <summary>
		/// Stores the comment information within the graph to aid in drawing.
		/// </summary>
		public class CComments
		{
			public int LoggerNumber;

			public int ChannelNumber;

			public String Text;

			public double X;

			public double Y;

			public CommentTypeKey Type;

			public int TextLocation;

			/// <summary>
			/// These MinValue fields mark a blank comment. Type keeps its default value and
			/// TextLocation is 0.
			/// </summary>
			public CComments()
			{
				LoggerNumber = int.MinValue;
				ChannelNumber = int.MinValue;
				Text = "";
				X = double.MinValue;
				Y = Double.MinValue;
			}

			public CComments(int initialLoggerNumber, int initialChannelNumber, String initialText, double initialX, double initialY, CommentTypeKey initialType, int textLocation )
			{
				LoggerNumber = initialLoggerNumber;
				ChannelNumber = initialChannelNumber;
				Text = initialText;
				X = initialX;
				Y = initialY;
				Type = initialType;
				TextLocation = textLocation;
			}
		}

		#region Constructor

		public CGraph()
		{
		}
		#endregion 

		#region Title Methods

		public String MainTitle
		{
			get {return mainTitle;}
			set 
			{
				// The cut at 255 characters happens after the '|' replacement and trim, and a
				// second trim removes any space left at the cut.
				mainTitle = value.Replace("|", " ").Trim();
				if(mainTitle.Length>255)
					mainTitle = mainTitle.Substring(0,255).Trim();
			}
		}

		public Font FontMainTitle
		{
			get {return fontMainTitle;}
			set {fontMainTitle = value;}
		}

		public String SubTitleTop
		{
			get {return subTitleTop;}
			set 
			{
				subTitleTop = value.Replace("|"," ").Trim();
				if(subTitleTop.Length>128)
					subTitleTop = subTitleTop.Substring(0,128).Trim();
			}
		}

		public String SubTitleBottom
		{
			get {return subTitleBottom;}
			set 
			{
				subTitleBottom = value.Replace("|"," ").Trim();
				// Note that the bottom subtitle is capped at 256 characters, while the top
				// subtitle is capped at 128.
				if(subTitleBottom.Length > 256)
					subTitleBottom = subTitleBottom.Substring(0,256).Trim();
			}
		}

		public Font FontSubTitles
		{
			get{return fontSubTitles;}
			set{fontSubTitles = value;}
		}

		public Font FontLegendAxes
		{
			get{return fontLegendAxes;}
			set{fontLegendAxes = value;}
		}
		#endregion

		#region Legend & Axes Methods
		public int LegendLocation
		{
			get {return legendLocation;}
			set {legendLocation = value;}
		}

		public bool HideYAxis
		{
			get {return hideYAxis;}
			set {hideYAxis = value;}
		}

		public bool ShowLegend
		{
			get {return showLegend;}
			set {showLegend = value;}
		}
		#endregion

		#region Zoom Methods
		public int ZoomStyle
		{
			get {return zoomStyle;}
			set 
			{
				int val = value;
				if(val ==0 || val==2)
					val = 3;
				zoomStyle = value;
			}
		}

		public int ZoomHorScrollPos
		{
			get {return zoomHorScrollPos;}
			set{zoomHorScrollPos = value;}
		}

		public int ZoomPointsToGraph
		{
			get {return zoomPointsToGraph;}
			set {zoomPointsToGraph = value;}
		}
		#endregion

		#region Style Methods

		public int GridLineControl
		{
			get {return gridLineControl;}
			set {gridLineControl = value;}
		}

		public int GridLineStyle
		{
			get {return gridLineStyle;}
			set {gridLineStyle = value;}
		}

		public bool GridInFront
		{
			get {return gridInFront;}
			set {gridInFront = value;}
		}

		public ushort GridLinesX
		{
			get {return gridLinesX;}
			set {gridLinesX = value;}
		}

		public ushort GridLinesY
		{
			get {return gridLinesY;}
			set {gridLinesY = value;}
		}

		public ushort GridlinesMinorY
		{
			get{return gridlinesMinorY;}
			set{gridlinesMinorY = value;}
		}

		public int DataShadows
		{
			get {return dataShadows;}
			set {dataShadows = value;}
		}

		public int BorderStyle
		{
			get {return borderStyle;}
			set {borderStyle = value;}
		}

		public int ViewingStyle
		{
			get {return viewingStyle;}
			set {viewingStyle = value;}
		}

		public int QuickStyle
		{
			get {return quickStyle;}
			set {quickStyle = value;}
		}

		public bool MarkDataPoints
		{
			get {return markDataPoints;}
			set {markDataPoints = value;}
		}

		public bool XDivAuto
		{
			get {return xDivAuto;}
			set {xDivAuto = value;}
		}

		public bool ShowLogo
		{
			get {return showLogo;}
			set {showLogo = value;}
		}

		public String LogoFilename
		{
			get {return logoFilename;}
			set {logoFilename = value;}
		}

		public bool HideComments
		{
			get {return hideComments;}
			set {hideComments = value;}
		}

		public bool YAxisOnRight
		{
			get {return yAxisOnRight;}
			set {yAxisOnRight = value;}
		}
		#endregion

		#region Colors Methods

		public Color ColorDeskForeground
		{
			get {return colorDeskForeground;}
			set {colorDeskForeground = value;}
		}

		public Color ColorDeskBackground
		{
			get {return colorDeskBackground;}
			set {colorDeskBackground = value;}
		}

		public Color ColorGraphForeground
		{
			get {return colorGraphForeground;}
			set {colorGraphForeground = value;}
		}

		public Color ColorGraphBackground
		{
			get{return colorGraphBackground;}
			set{colorGraphBackground = value;}
		}

		public Color ColorGraphShadow
		{
			get{return colorGraphShadow;}
			set {colorGraphShadow = value;}
		}

		public Color ColorTableForeground
		{
			get {return colorTableForeground;}
			set {colorTableForeground = value;}
		}

		public Color ColorTableBackground
		{
			get {return colorTableBackground;}
			set {colorTableBackground = value;}
		}
		#endregion

		#region Get-Set Methods

		public int PointsX
		{
			get {return pointsX;}
			set {pointsX = value;}
		}

		public int NumberOfComments
		{
			get {return Comments.Count;}
		}

		public bool BitmapGradientMode
		{
			get
			{
				// The result is false only when there are no data shadows and the border style is
				// 1 or 2. With the defaults (0 and 1) it is false, and any shadow setting makes it
				// true.
				bool bitmapMode = true;
				if(this.dataShadows == 0)
				{
					if(this.borderStyle == 1 || this.borderStyle == 2)
					{
						bitmapMode = false;
					}
				}
				return bitmapMode;
			}
		}

		public int MAXGRAPHGAPINDELTAS
		{
			// A fixed value of 60, returned the same on every call.
			get{return 60;}
		}

		public int NumberOfGraphGaps
		{
			get{return GraphGaps.Count;}
		}
		#endregion 
 
		#region New methods
		
		public void SetNumberOfSubsets(int val)
		{
			numberOfSubsets = val;
		}

		public int GetNumberOfSubsets()
		{
			return numberOfSubsets;
		}

		public void SetNumberOfAxes(int val)
		{
			numberOfAxes = val;
			// Replaces any existing axes, and their settings are lost. Each new axis gets its
			// index as AxisNumber and the unit number -1. A value of 0 gives an empty array, and a
			// negative value makes the array allocation throw.
			GraphAxis = new CGraphAxis[val];
			for(int i = 0; i< val; i++)
			{
				GraphAxis[i]=new CGraphAxis();
				GraphAxis[i].AxisNumber = i;
			}
		}

		public int GetNumberOfAxes()
		{
			return numberOfAxes;
		}

		public bool FindAxisByUnitNumber(int unitNumber, out int axis)
		{
			bool bReturn = false;
			axis = -1;
			// Returns the first match only. New axes carry unit -1, so a search for -1 finds the
			// first axis that has no unit yet.
			for(int i =0; i< GraphAxis.Length; i ++)
			{
				if(GraphAxis[i].AxisUnitNumber == unitNumber)
				{
					bReturn = true;
					axis = i;
					break;
				}
			}

			return bReturn;
		}

		internal void RemoveAxisByUnitNumber(int unitNumber)
		{
			// The new array is exactly one slot shorter, so exactly one existing axis must carry
			// unitNumber. FindAxisByUnitNumber can be used to check this first.
			CGraphAxis[] NewArray = new CGraphAxis[numberOfAxes-1];

			int j = 0;

			for(int i = 0; i < GraphAxis.Length; i++)
			{
				if(GraphAxis[i].AxisUnitNumber != unitNumber)
				{
					NewArray[j] = GraphAxis[i];
					// Survivors are renumbered to stay contiguous. For units [4, 7, 9], removing 7
					// leaves [4, 9] with AxisNumber 0 and 1.
					NewArray[j].AxisNumber = j;
					j++;
				}
			}

			GraphAxis = NewArray;
			numberOfAxes = NewArray.Length;
		}

		internal void AddAxisByUnitNumber(int unitNumber)
		{
			// need a new element added to the graphaxis array
			CGraphAxis[] NewArray = new CGraphAxis[numberOfAxes+1];

			// Unlike AddAxis, this has no null check, so the array must already exist.
			// numberOfAxes is also taken as the index of the free last slot, which relies on it
			// matching the old array length.
			GraphAxis.CopyTo(NewArray,0);

			GraphAxis = NewArray;

			GraphAxis[numberOfAxes] = new CGraphAxis();

			GraphAxis[numberOfAxes].AxisNumber = numberOfAxes;

			GraphAxis[numberOfAxes].AxisUnitNumber = unitNumber;

			// Flags the new axis as dirty so its settings are known to still need filling in.
			GraphAxis[numberOfAxes].DirtyAxis = true;

			numberOfAxes = NewArray.Length;
		}
		///<summary>
		///Adds a new axes with default values.
		///Returns the index of the new axes.
		///</summary>
		internal int AddAxis()
		{
			// need a new element added to the graphaxis array
			CGraphAxis[] NewArray = new CGraphAxis[numberOfAxes+1];

			// Here a null array is allowed, so this can create the first axis.
			if(GraphAxis!=null)
				GraphAxis.CopyTo(NewArray,0);

			GraphAxis = NewArray;

			GraphAxis[numberOfAxes] = new CGraphAxis();

			// The post-increment returns the index of the new slot and then updates the count.
			// AxisNumber and the unit are not set here, so the caller fills them in through the
			// returned index.
			return numberOfAxes++;
		}

		public void SetDeltaX(double val)
		{
			deltaX = val;
		}

		public double GetDeltaX()
		{
			return deltaX;
		}

		internal void SetGraphStartTime(DateTime val)
		{
			this.graphStartTime = val;
		}

		public DateTime GetGraphStartTime()
		{
			return graphStartTime;
		}

		internal void SetGraphEndTime(DateTime val)
		{
			this.graphEndTime = val;
		}

		public DateTime GetGraphEndTime()
		{
			return graphEndTime;
		}

		public void AddComment(int LoggerNumber, int ChannelNumber, String Text, double X, CommentTypeKey Type, int TextLocation )
		{
			// Y is stored as 0 for this overload. TrimToSize after every add shrinks the list's
			// capacity to its count, so each later add has to grow the list again.
			Comments.Add(new CComments(LoggerNumber, ChannelNumber, Text, X, 0, Type, TextLocation));
			Comments.TrimToSize();
		}

		public void AddComment(CComments Comment)
		{
			// Copies the fields into a new object, so later changes to the caller's instance do
			// not reach the stored comment.
			Comments.Add(new CComments(Comment.LoggerNumber
				, Comment.ChannelNumber
				, Comment.Text
				, Comment.X
				, Comment.Y
				, Comment.Type
				, Comment.TextLocation));

			Comments.TrimToSize();
		}

		public void AddGraphComment(int LoggerNumber, int ChannelNumber, String Text, double X, double Y)
		{
			Comments.Add(new CComments(LoggerNumber, ChannelNumber, Text, X, Y,CommentTypeKey.GraphComment,0));
			Comments.TrimToSize();
		}

		public bool GetComment(int index, ref CComments comment)
		{
			bool bReturn = false;

			// When the index is past the end, false is returned and the ref argument is left as it
			// was.
			if(index < Comments.Count)
			{
				bReturn =true;
				comment = (CComments)Comments[index];
			}
			
			return bReturn;
		}
		/// <summary>
		/// Returns the fisrt comment of Unknown type, Ignores Graph comments.
		/// </summary>
		public bool GetFirstCommentUnknown(ref CComments comment)
		{
			bool bReturn =false;
			for(int i=0;i<Comments.Count;i++)
			{
				// The ref argument is overwritten with every comment visited. When none is
				// Unknown, it ends up holding the last comment, or is left unchanged if the list
				// is empty.
				comment = (CComments)Comments[i];
				if(comment.Type==CommentTypeKey.Unknown)
				{					
					bReturn =true;
					break;
				}
			}
			return bReturn;
		}

		public bool UpdateCommentYCoordinate(int logger, int channel, double oldscale, double oldoffset, double newscale, double newoffset)
		{
			bool bReturn = true;
			try
			{
				CComments comment;
				string buildLabel;
				int indexes,i;
				string value1 = "";

				for(i=0;i<this.NumberOfComments;i++)
				{
					comment=(CComments)this.Comments[i];
                    if((comment.LoggerNumber == logger) && (comment.ChannelNumber == channel))
					{
						bool EmbeddedComment=false;
						string worklabel = comment.Text;
						string tempstr2="";
						string MoveString = "";
						char c;
						double YValue=0;
						//get the contents between the start marker and the embedded marker
						indexes = worklabel.LastIndexOf("|");
						if(indexes >= 0)
						{	
							indexes++;
							buildLabel = worklabel.Substring(0, indexes);
							tempstr2 = worklabel.Remove(0, indexes);
							indexes = 0;
							ArrayList HitIndex = new ArrayList();
							//get the fields, may be more than one
							for(int index =0; index < buildLabel.Length; index++)
							{
								c = (char)buildLabel[index];
								if( c == '|')
								{
									HitIndex.Add(index);
									indexes++;
								}
							}
							// Exactly three separators means the prefix has the form "|A|B|". For
							// "|A|B|note", value1 becomes "A" and B is parsed as the Y value.
							if(indexes == 3)
							{
								EmbeddedComment = true;
								value1 = buildLabel.Substring(0, ((int)(HitIndex[1])));										
								value1 = value1.Replace("|", "");
								MoveString = buildLabel.Remove(0,((int)(HitIndex[1])));
								MoveString = MoveString.Replace("|", "");											
								// Parsing follows the current culture, and text that does not
								// parse throws into the catch block. Because comments are
								// rewritten in place, any comments updated before the failure stay
								// changed.
								YValue = (double)Convert.ToDouble(MoveString);							
								//remove offset
								YValue -= oldoffset;
								//divide scale down
								YValue /= oldscale;
								//multiply by new scale
								YValue *= newscale;
								//add offset								
								YValue += newoffset;
							}
							HitIndex.Clear();
						}

						// For graph comments, the stored Y is rescaled and used instead of any Y
						// parsed from the text. The text is rebuilt as "|H", X, Y and the visible
						// text, and without embedded fields the whole old text becomes the visible
						// part.
						if(comment.Type == CommentTypeKey.GraphComment)
						{
							if(!EmbeddedComment)
							{
								tempstr2 = worklabel;
							}
							comment.Y -= oldoffset;
							comment.Y /= oldscale;
							comment.Y *= newscale;
							comment.Y += newoffset;
							// X and Y are turned into text with the default double formatting of
							// the current culture.
							comment.Text = "|H" + comment.X + "|" + comment.Y + "|" + tempstr2;
						}
						else if(EmbeddedComment)
						{
							comment.Text = "|" + value1 + "|" + YValue + "|" + tempstr2;
						}
						worklabel = "";
					}
				}
			}
			catch(Exception )
			{
				bReturn=false;
			}
			return bReturn;
		}

		public bool RemoveComment(int index)
		{
			bool bReturn = false;

			if(index < Comments.Count)
			{
				bReturn = true;
				Comments.RemoveAt(index);
			}

			// Runs even when nothing was removed.
			Comments.TrimToSize();
			return bReturn;
		}

		public void AddGraphGap(double offset, double deltas, int logger, GapTypeKey type)
		{
			// Gaps are appended with no ordering or check for duplicates. ClearGraphGaps is the
			// only way shown here to remove them.
			GraphGaps.Add(new GapStruct(offset, deltas, logger, type));

		}

		public void ClearGraphGaps()
		{
			GraphGaps.Clear();
		}

		public bool GetGraphGap(int index, ref GapStruct stru)
		{
			bool bReturn = false;
			if(index < GraphGaps.Count)
			{
				bReturn = true;
				// This unboxes a copy, so changes made to stru do not reach the stored gap.
				stru = (GapStruct)GraphGaps[index];
			}
			return bReturn;
		}
		#endregion
	}
}
