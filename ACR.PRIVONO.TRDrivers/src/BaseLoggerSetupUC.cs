/*
 * A WinForms user control for a logger setup screen that shows one read-only C1FlexGrid filling
 * the control. The constructor that takes a BaseLoggerDisplay runs InitializeComponent and
 * attaches the control to that display's Controls, docked to fill. It then calls
 * UpdateControls(true) and then ApplyGlobalPreferences. Because both are virtual, any override
 * runs before a derived constructor body has run. UpdateControls reports failures through
 * PrefsSingleton.PromptErrorMsg and tags them with ExcptInfo.
 */
using System.Windows.Forms;
using static ACR.PRIVONO.TRPublic.Preferences;
using C1.Win.C1FlexGrid;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TRDrivers
{
	/// <summary>
	/// A generic logger's setup screen for display, modification, setting of properties/fields.
	/// </summary>
	public class BaseLoggerSetupUC : UserControl
	{
		#region FIELDS

		/// <summary>
		/// InitializeComponent creates this grid with zero rows, editing, sorting and dragging off,
		/// and whole-row selection.
		/// </summary>
		private C1FlexGrid c1FGridMain;
		/// <summary>
		/// Owns toolTipSetup, so disposing it in Dispose also releases the tooltip.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private ToolTip toolTipSetup;
		/// <summary>
		/// Null after the parameterless constructor. ExcptInfo then falls back to " ()".
		/// </summary>
		protected BaseLoggerDisplay m_BLoggerDisplay		=	null;

		#endregion


		#region CONSTRUCTORS

		public BaseLoggerSetupUC()
		{

			InitializeComponent();
		}

		/// <summary>
		/// InitializeComponent must come first so the grid exists when UpdateControls(true) runs. A
		/// null argument throws at the Controls.Add call.
		/// </summary>
		public BaseLoggerSetupUC(BaseLoggerDisplay argBLoggerDisplay)
		{

			InitializeComponent();
			m_BLoggerDisplay = argBLoggerDisplay;
			m_BLoggerDisplay.Controls.Add(this);
			this.Dock				=	DockStyle.Fill;
			UpdateControls(true);
			ApplyGlobalPreferences();
		}

		#endregion


		#region PROPERTIES

		public virtual BaseLoggerDisplay BLoggerDisplay
		{
			get { return m_BLoggerDisplay; }
			set { m_BLoggerDisplay = value; }
		}
		public virtual string ExcptInfo
		{
			get
			{
				try
				{
					// A null display or logger throws inside the try and yields " ()". For a
					// LoggerName of "A1" the result is " (A1)".
					return (" (" + BLoggerDisplay.BLogger.LoggerName + ")");
				}
				catch (Exception)
				{
					return (" ()");
				}
			}
		}
		#endregion


		#region METHODS

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Releases the components container only on an explicit dispose (disposing true), not
			// on a finalizer pass.
			if (disposing) 
				if (components != null) 
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.c1FGridMain = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.toolTipSetup = new System.Windows.Forms.ToolTip(this.components);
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
			this.c1FGridMain.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.c1FGridMain.ScrollTrack = false;
			this.c1FGridMain.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.c1FGridMain.ShowSort = false;
			this.c1FGridMain.Size = new System.Drawing.Size(808, 150);
			this.c1FGridMain.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Normal{Font:Microsoft Sans Serif, 8.25pt;}\tFixed{BackColor:Control;ForeColor:Co" +
				"ntrolText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeCo" +
				"lor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen" +
				"{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDa" +
				"rk,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:Cont" +
				"rolDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:Whi" +
				"te;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:" +
				"ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor" +
				":White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
			this.c1FGridMain.TabIndex = 1;
			this.c1FGridMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1FGridMain_MouseDown);
			this.c1FGridMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1FGridMain_MouseMove);
			this.c1FGridMain.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.c1FGridMain_AfterSelChange);
			this.c1FGridMain.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FGridMain_AfterCollapse);
			this.c1FGridMain.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(this.c1FGridMain_BeforeMouseDown);
			// 
			// BaseLoggerSetupUC
			// 
			this.Controls.Add(this.c1FGridMain);
			this.Name = "BaseLoggerSetupUC";
			this.Size = new System.Drawing.Size(808, 150);
			this.Load += new System.EventHandler(this.BaseLoggerSetupUC_Load);
			((System.ComponentModel.ISupportInitialize)(this.c1FGridMain)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Empty in this class; the constructor calls it last, after the first UpdateControls pass.
		/// </summary>
		public virtual void ApplyGlobalPreferences()
		{
		}


		/// <summary>
		/// Derived classes should define exactly what cells to paint,
		/// how to update the logger associated w/this UC display...
		/// </summary>
		/// <param name="isFreshSetupDisplay">Should the whole thing be repainted from scratch? Or just certain cells? (after a write to logger...)</param>
		public virtual void UpdateControls(bool isFreshSetupDisplay)
		{
			try
			{
				if (c1FGridMain == null)
				{
					c1FGridMain = new C1FlexGrid();
					// Forcing a fresh pass ensures a newly created grid gets the docking step
					// below.
					isFreshSetupDisplay = true;
				}
				if (isFreshSetupDisplay)
				{
					c1FGridMain.Dock				= DockStyle.Fill;
				}
			}
			catch (Exception exc)
			{
				// The exception is reported, not rethrown, so a failure here does not abort the
				// constructor.
				PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		#endregion METHODS


		#region C1_FGRID_EVENTS

		private void c1FGridMain_AfterCollapse(object sender, RowColEventArgs e)
		{
		}

		private void c1FGridMain_AfterSelChange(object sender, RangeEventArgs e)
		{
		}

		private void c1FGridMain_BeforeMouseDown(object sender, BeforeMouseDownEventArgs e)
		{
		}

		private void c1FGridMain_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void c1FGridMain_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void BaseLoggerSetupUC_Load(object sender, EventArgs e)
		{
		}
		#endregion C1_FGRID_EVENTS
	}
}
