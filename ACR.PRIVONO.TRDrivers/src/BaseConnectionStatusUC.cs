/*
 * Shows a connection's public properties in a collapsible status strip built on a flex grid. The
 * argument constructor adds the control to the given display, docks it at the top and calls
 * UpdateControls(true). That call builds a heading row holding the connection name, then adds one
 * row per public BaseConnection property, with its name in column 1 and its current value in
 * column 2. Later calls with false rewrite names and values into the rows that already exist. The
 * strip's height is recomputed from its visible rows after each update and after the heading node
 * changes state. Most grid writes go through PrefsSingleton.C1Extended helpers, and most failures
 * are reported through PrefsSingleton.PromptErrorMsg instead of being thrown.
 */
namespace ACR.PRIVONO.TRDrivers
{	
	using System;
	using System.Reflection;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using TRPublic;
	using static TRPublic.Preferences;
	using C1.Win.C1FlexGrid;
	using C1.Win.C1FlexGrid.Util;

	public class BaseConnectionStatusUC : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTipStatus;
		private C1.Win.C1FlexGrid.C1FlexGrid c1FGridMain;

		/// <summary>
		/// Supplies the connection whose properties are listed; it stays null with the
		/// parameterless constructor.
		/// </summary>
		protected BaseConnectionDisplay m_BConnectionDisplay = null;

		public BaseConnectionStatusUC()
		{
			InitializeComponent();
		}
		/// <summary>
		/// The field must be set before UpdateControls, which reads BConnection.ConnectionName for
		/// the heading and BConnection for every value.
		/// </summary>
		public BaseConnectionStatusUC(BaseConnectionDisplay argBConnectionDisplay)
		{
			InitializeComponent();

			m_BConnectionDisplay = argBConnectionDisplay;
			// Adding the control to the display comes before UpdateControls, which sizes the
			// grid's parent during a fresh build.
			this.m_BConnectionDisplay.Controls.Add(this);

			this.Dock = DockStyle.Top;

			UpdateControls(true);
			ApplyGlobalPreferences();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.c1FGridMain = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.toolTipStatus = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.c1FGridMain)).BeginInit();
			this.SuspendLayout();
			// 
			// c1FGridMain
			// 
			this.c1FGridMain.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.c1FGridMain.AllowEditing = false;
			this.c1FGridMain.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.c1FGridMain.ColumnInfo = "0,0,0,0,0,85,Columns:";
			this.c1FGridMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1FGridMain.Location = new System.Drawing.Point(0, 0);
			this.c1FGridMain.Name = "c1FGridMain";
			this.c1FGridMain.Rows.Count = 0;
			this.c1FGridMain.Rows.Fixed = 0;
			this.c1FGridMain.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
			this.c1FGridMain.ScrollTrack = false;
			this.c1FGridMain.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
			this.c1FGridMain.ShowSort = false;
			this.c1FGridMain.Size = new System.Drawing.Size(808, 24);
			this.c1FGridMain.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Normal{Font:Microsoft Sans Serif, 8.25pt;}\tFixed{BackColor:Control;ForeColor:Con" +
			"trolText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeCol" +
			"or:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen" +
			"{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDar" +
			"k,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:Contro" +
			"lDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;" +
			"}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:Cont" +
			"rolDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:Whit" +
			"e;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
			this.c1FGridMain.TabIndex = 1;
			this.c1FGridMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1FGridMain_MouseDown);
			this.c1FGridMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1FGridMain_MouseMove);
			this.c1FGridMain.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.c1FGridMain_AfterSelChange);
			this.c1FGridMain.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FGridMain_AfterCollapse);
			this.c1FGridMain.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(this.c1FGridMain_BeforeMouseDown);
			// 
			// BaseConnectionStatusUC
			// 
			this.Controls.Add(this.c1FGridMain);
			this.Name = "BaseConnectionStatusUC";
			this.Size = new System.Drawing.Size(808, 24);
			this.Load += new System.EventHandler(this.BaseConnectionStatusUC_Load);
			((System.ComponentModel.ISupportInitialize)(this.c1FGridMain)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Functionality

		public virtual BaseConnectionDisplay BConnectionDisplay
		{
			get
			{
				return m_BConnectionDisplay;
			}

			set
			{
				m_BConnectionDisplay = value;
			}
		}

		/// <summary>
		/// Suffix appended to method names in error prompts: a connection named "A" gives " (A)",
		/// and any exception, such as a null display or connection, gives " ()".
		/// </summary>
		public virtual string ExcptInfo
		{
			get
			{
				try
				{
					return (" (" + 
						this.BConnectionDisplay.BConnection.ConnectionName + ")");
				}
				catch (Exception)
				{
					return (" ()");
				}
			}
		}

		/// <summary>
		/// Empty hook for subclasses; the argument constructor calls it, and the Load handler calls
		/// it again.
		/// </summary>
		public virtual void ApplyGlobalPreferences()
		{
		}

		/// <summary>
		/// With true, sets up the grid layout and adds the rows; with false, only rewrites names,
		/// values and row styles into the existing rows. A property with a non-empty value is
		/// styled ConnectionAltA on even rows and ConnectionAltB on odd rows, so row 2 gets AltA
		/// and row 3 gets AltB; an empty value gets ConnectionStandard.
		/// </summary>
		public virtual void UpdateControls(bool isFreshStatusDisplay)
		{
			try
			{
				if (this.c1FGridMain == null)
				{
					this.c1FGridMain = new C1.Win.C1FlexGrid.C1FlexGrid();
					// A new grid has no rows or styles yet, so a full build is forced.
					isFreshStatusDisplay = true;
				}

				if (isFreshStatusDisplay)
				{
					// Copies the shared connection styles into this grid so the CellStyleType
					// names used below can be found.
					foreach (CellStyle cellStyle in PrefsSingleton.C1Extended.StylesCollection.ConnectionStyles)
					{
						this.c1FGridMain.Styles.Add(cellStyle.Name, cellStyle);        
					}

					this.c1FGridMain.AllowEditing = false;

					// Row 0 is the single fixed heading row. Four columns are used, with column 1
					// twice its default width to hold property names.
					this.c1FGridMain.Rows.Fixed = 1;
					this.c1FGridMain.Cols.Fixed = 0;

					// Spill merging lets the heading text run across the empty cells to its right.
					this.c1FGridMain.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
					this.c1FGridMain.Tree.Column = 0;
					this.c1FGridMain.Rows.Count = 1;
					this.c1FGridMain.Cols.Count = 4;
					this.c1FGridMain.Cols[0].AllowMerging = true;
					this.c1FGridMain.Cols[1].AllowMerging = true;
					this.c1FGridMain.Cols[2].AllowMerging = true;
					this.c1FGridMain.Cols[3].AllowMerging = true;
					this.c1FGridMain.Cols[1].Width *= 2;

					// Row 0 becomes a level-0 tree node in column 0, the node that the property
					// rows sit under.
					this.c1FGridMain.Rows[0].IsNode = true;
					this.c1FGridMain.Rows[0].Node.Level = 0;

					SetStatusCellData(0, 0, this.BConnectionDisplay.BConnection.ConnectionName);
					SetStatusRangeStyle(0, 0, 0, 3, CellStyleType.ConnectionHeading);
				}

                string propertyName = "";
                string propertyValue = "";

				int rowIndex = 0;
				// Property k, counting from 0, goes in row k+1, because rowIndex is incremented
				// before it is used. The refresh path writes to these same row indexes without
				// adding rows.
				foreach (PropertyInfo pInfo in typeof(BaseConnection).GetProperties())
				{
					if (isFreshStatusDisplay)
					{
						this.c1FGridMain.Rows.Add();
					}

					rowIndex++;

					propertyName = GetPropertyName(pInfo);
					if (propertyName != null && propertyName.Length > 0)
					{ 
						SetStatusCellData(rowIndex, 1, propertyName); 
					}
					else
					{
						SetStatusCellData(rowIndex, 1, "");
					}

					// An empty result also covers a value that could not be read (see
					// GetPropertyValue).
					propertyValue = GetPropertyValue(pInfo);
					if (propertyValue != null && propertyValue.Length > 0)
					{
						SetStatusCellData(rowIndex, 2, propertyValue);
							
						if (rowIndex % 2 == 0)
						{
							SetStatusRangeStyle(rowIndex, 0, rowIndex, 3, CellStyleType.ConnectionAltA);
						}
						else
						{
							SetStatusRangeStyle(rowIndex, 0, rowIndex, 3, CellStyleType.ConnectionAltB);
						}
					}
					else
					{
						SetStatusCellData(rowIndex, 2, "");
						SetStatusRangeStyle(rowIndex, 0, rowIndex, 3, CellStyleType.ConnectionStandard);
					}
				}

				if (isFreshStatusDisplay)
				{
					// A fresh strip starts collapsed, so only the heading is expected to show
					// until the node is expanded.
					this.c1FGridMain.Rows[0].Node.Expanded = false;
					this.c1FGridMain.Parent.Height = this.c1FGridMain.Height;

					this.c1FGridMain.Redraw = true;
				}

                // Height is one default row size plus one more per visible row. With only the
                // heading visible it is 2 × DefaultSize; with the heading and 10 property rows
                // visible it is 11 × DefaultSize.
                int heightActiveRows = this.c1FGridMain.Rows.DefaultSize;
                for (int iRow = 0; iRow < this.c1FGridMain.Rows.Count; iRow++)
                {
                    if (this.c1FGridMain.Rows[iRow].Visible == true)
                    { 
                        heightActiveRows += this.c1FGridMain.Rows.DefaultSize;
                    }
                }

				this.c1FGridMain.ScrollBars = ScrollBars.Horizontal;
				this.Height = heightActiveRows;
			}
			catch (Exception excpt)
			{
				PrefsSingleton.PromptErrorMsg(excpt,
                    MethodBase.GetCurrentMethod().Name + ExcptInfo,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// Like the other SetStatus wrappers below, hands the grid by ref to the shared helper,
		/// which may therefore replace the c1FGridMain field. Any exception is reported rather than
		/// rethrown.
		/// </summary>
		public virtual void SetStatusRowsCount(int numberOfRows)
		{
			try
			{
				PrefsSingleton.C1Extended.SetRowsCount(ref this.c1FGridMain, numberOfRows);
			}
			catch (System.Exception excpt)
			{
				PrefsSingleton.PromptErrorMsg(excpt,
					MethodBase.GetCurrentMethod().Name + ExcptInfo,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		
		public virtual void SetStatusColsCount(int numberOfCols)
		{
			try
			{
				PrefsSingleton.C1Extended.SetColsCount(ref this.c1FGridMain, numberOfCols);
			}
			catch (System.Exception excpt)
			{
				PrefsSingleton.PromptErrorMsg(excpt,
					MethodBase.GetCurrentMethod().Name + ExcptInfo,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		
		public virtual void SetStatusRowsFixed(int numberOfRowsFixed)
		{
			try
			{
				PrefsSingleton.C1Extended.SetRowsFixed(ref this.c1FGridMain, numberOfRowsFixed);
			}
			catch (System.Exception excpt)
			{
				PrefsSingleton.PromptErrorMsg(excpt,
					MethodBase.GetCurrentMethod().Name + ExcptInfo,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		
		public virtual void SetStatusColsFixed(int numberOfColsFixed)
		{
			try
			{
				PrefsSingleton.C1Extended.SetColsFixed(ref this.c1FGridMain, numberOfColsFixed);
			}
			catch (System.Exception excpt)
			{
				PrefsSingleton.PromptErrorMsg(excpt,
					MethodBase.GetCurrentMethod().Name + ExcptInfo,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		public virtual void SetStatusCellData(int rowIndex, int colIndex, object cellData)
		{
			try
			{
                PrefsSingleton.C1Extended.SetCellData(ref this.c1FGridMain, rowIndex, colIndex, cellData);
			}
			catch (System.Exception excpt)
			{
				PrefsSingleton.PromptErrorMsg(excpt,
					MethodBase.GetCurrentMethod().Name + ExcptInfo,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		public virtual void SetStatusRangeData(int rowStartIndex, int colStartIndex, int rowEndIndex, int colEndIndex, object cellData)
		{
			try
			{
                PrefsSingleton.C1Extended.SetRangeData(ref this.c1FGridMain,
                    rowStartIndex, colStartIndex, rowEndIndex, colEndIndex, cellData);
			}
			catch (System.Exception excpt)
			{
				PrefsSingleton.PromptErrorMsg(excpt,
					MethodBase.GetCurrentMethod().Name + ExcptInfo,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		public virtual void SetStatusCellStyle(int rowIndex, int colIndex, CellStyleType argCellStyleType)
		{
			try
			{
                PrefsSingleton.C1Extended.SetCellStyle(ref this.c1FGridMain,
                    rowIndex, colIndex, argCellStyleType);
			}
			catch (System.Exception excpt)
			{
				PrefsSingleton.PromptErrorMsg(excpt,
					MethodBase.GetCurrentMethod().Name + ExcptInfo,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		public virtual void SetStatusRangeStyle(int rowStartIndex, int colStartIndex, int rowEndIndex, int colEndIndex, CellStyleType argCellStyleType)
		{
			try
			{
                PrefsSingleton.C1Extended.SetRangeStyle(
					ref this.c1FGridMain, 
					rowStartIndex, colStartIndex, rowEndIndex, colEndIndex, 
					argCellStyleType);
			}
			catch (System.Exception excpt)
			{
				PrefsSingleton.PromptErrorMsg(excpt,
					MethodBase.GetCurrentMethod().Name + ExcptInfo,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		#endregion Functionality

		#region Utility Operations

		/// <summary>
		/// Returns the reflected property name, or "" after reporting an error.
		/// </summary>
		private string GetPropertyName(PropertyInfo pInfo)
		{
			string propName = "";

			try
			{
				propName = pInfo.Name;
			}
			catch (System.Exception excpt)
			{
				PrefsSingleton.PromptErrorMsg(excpt,
					MethodBase.GetCurrentMethod().Name + ExcptInfo,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}

			return (propName);
		}

        /// <summary>
        /// Reads the property from the current connection with no index arguments. A null value, a
        /// null connection, an indexed property or a getter that throws all yield "" with no
        /// report.
        /// </summary>
        private string GetPropertyValue(PropertyInfo pInfo)
        {
            string propValue = "";

            try
            {
                propValue = pInfo.GetValue(BConnectionDisplay.BConnection, null).ToString();
            }
            catch (System.Exception)
            { }

            return (propValue);
        }

		#endregion Utility Operations

		#region Event Handling
		
		/// <summary>
		/// Applies preferences again once the control has loaded.
		/// </summary>
		private void BaseConnectionStatusUC_Load(object sender, System.EventArgs e)
		{
			try
			{
				ApplyGlobalPreferences();
			}
			catch (System.Exception excpt)
			{
				PrefsSingleton.PromptErrorMsg(excpt,
					MethodBase.GetCurrentMethod().Name + ExcptInfo,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// Repeats the height calculation from the end of UpdateControls, so the strip shrinks or
		/// grows to fit the rows left visible after the node changes state.
		/// </summary>
		private void c1FGridMain_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				int heightActiveRows = this.c1FGridMain.Rows.DefaultSize;
				for (int iRow = 0; iRow < this.c1FGridMain.Rows.Count; iRow++)
				{
					if (this.c1FGridMain.Rows[iRow].Visible == true)
					{ 
						heightActiveRows += this.c1FGridMain.Rows.DefaultSize;
					}
				}

				this.c1FGridMain.ScrollBars = ScrollBars.Horizontal;
				this.Height = heightActiveRows;
			}
			catch (Exception excpt)
			{
				PrefsSingleton.PromptErrorMsg(excpt,
					MethodBase.GetCurrentMethod().Name + ExcptInfo,
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		private void c1FGridMain_AfterSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
		}

		private void c1FGridMain_BeforeMouseDown(object sender, C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e)
		{
		}

        /// <summary>
        /// Any mouse button press on the grid raises ClickEvent on the connection. There is no
        /// try/catch here, so a null display or connection throws from this handler.
        /// </summary>
        private void c1FGridMain_MouseDown(object sender, MouseEventArgs e)
        {
            this.BConnectionDisplay.BConnection.OnConnectionEvent(BaseConnectionEventKey.ClickEvent);
        }

		private void c1FGridMain_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		#endregion Event Handling
	}
}
