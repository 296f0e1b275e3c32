/*
 * Window that shows one logger data document as a graph with a statistics grid and a data grid,
 * working on the CFileFrame handed to its constructor. The constructor refuses a document whose
 * GraphReady is false, then sets the dirty state, localizes command and toolbar texts through
 * UpdateUI, sets up help and restores the window state from preferences. The DirtyFlag setter
 * rebuilds the window title, the print document name and the enabled state of one command.
 * Clipboard access goes through shared flags, and the ClipboardStr getter waits until loading is
 * marked done. Dispose releases the grids, toolbars and menu, and it removes the form from the
 * preferences child-form list.
 */
namespace ACR.PRIVONO.Graph
{
    #region Using Directives
    using System;
    using System.IO;
    using System.Drawing;
    using System.Threading;
    using System.Drawing.Printing;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Forms;
    using System.Resources;
    using System.Reflection;

    using C1.Win.C1Command;
    using C1.Win.C1FlexGrid;

    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;
    using ACR.PRIVONO.TRFileFrames;
    using ACR.PRIVONO.TRPublic;
    	
    #endregion

    #region MAIN Graph Class
    public partial class GraphForm : Form
	{
        #region Global Declarations
		/// <summary>
		/// While this is false, any read of ClipboardStr blocks. It starts as true, so reads return
		/// at once until something sets it false.
		/// </summary>
		public bool ClipboardStrLoadDone
		{
			set{clipboardStrLoadDone=value;} 
			get{return clipboardStrLoadDone;} 
		}
		public string ClipboardStr 
		{
			set{clipboardStr=value;} 
			// Polls every 100 ms and calls Application.DoEvents so the window keeps handling
			// messages while it waits. The value is returned only after ClipboardStrLoadDone
			// becomes true. Assigning through the setter never waits, so Dispose can clear the
			// field without blocking.
			get{while (!ClipboardStrLoadDone) {Thread.Sleep(100);Application.DoEvents();};return clipboardStr;}
		}
		/// <summary>
		/// Read-only. Within this code it is cleared only by ClipboardStrRefresh and is never set
		/// true here.
		/// </summary>
		public bool ClipboardStrReady
		{
			get{ return clipboardStrReady; } 
		}
		public bool ClipboardStrRefresh
		{
			// Only an assignment of true does anything: it raises the cancel flag and marks the
			// string as not ready. Assigning false is ignored.
			set{if (value) {clipboardStrThreadCancel=true; clipboardStrReady=false;}}
		}
		public bool DirtyFlag
		{
			get{ return dirtyFlag; }
			// Every assignment rebuilds the title, even when the value does not change, so the
			// setter also serves to refresh the caption.
			set
			{
				dirtyFlag = value;
				this.Text = myDoc.FileName;
				// With no file name, the trimmed graph main title is used. For example, FileName
				// "" and MainTitle " Test " with the flag set give "Test" plus two spaces and the
				// localized "notsaved" text.
				if (this.Text.Length == 0)
				{
					this.Text = myDoc.Graph.MainTitle.Trim();
				}
				if (dirtyFlag)
				{
					this.Text = this.Text + "  " + MyResource.GetString("notsaved",MyCI);
				}
				printDocument1.DocumentName = this.Text;
				// The & operator binds more loosely than >, so this reads as dirtyFlag & (Length >
				// 0). An unnamed document therefore never enables c1Command53, even when it is
				// dirty.
				c1Command53.Enabled = dirtyFlag & myDoc.FileName.Length > 0;
			}
		}
		public bool MultiLoggerGraph
		{
			get{ return myDoc.NumberOfLoggers > 1; }
		}
		internal int DeltaMinimum
		{
			// With one logger the increment is 1, so 10 X grid lines give a minimum of 10. A
			// multi-logger graph scales this by its sample-rate ratio.
			get{ return DeltaIncrement * myDoc.Graph.GridLinesX; }
		}
		private int DeltaIncrement
		{
			get
			{
				if (MultiLoggerGraph)
				{
					// The cast to int drops any fraction. For example, a longest sample rate of 60
					// and a delta X of 10 give 6, and with 10 grid lines DeltaMinimum becomes 60.
					return (int)(myDoc.LongestSampleRate / myDoc.Graph.GetDeltaX());
				}
				return 1;
			}
		}
        private const ushort MAXGRIDLINES = 62;
        private const ushort WHEEL_DELTA = 120;			// standard wheel "notch"
		private bool IsDateTimeZoom = false;
		private int FocusedControl = 0;
		private DateTime TBStartTime;
		private DateTime TBEndTime;
		private long HighlightedRows;
		private bool IsMaxTableView = false;
		/// <summary>
		/// Shared with the caller. Dispose drops this reference but does not dispose the document.
		/// </summary>
		internal CFileFrame myDoc = null;
        bool m_FirstLoadGraph = true;
		static public bool IsLoaded=false;
		private C1CommandMenu c1CommandMenu1;
		private C1CommandLink c1CommandLink2;
		private C1CommandMenu c1CommandMenu2;
		private C1CommandLink c1CommandLink4;
		private C1CommandMenu c1CommandMenu3;
		private C1CommandLink c1CommandLink6;
		private C1CommandMenu c1CommandMenu4;
		private C1CommandLink c1CommandLink7;
		private C1Command c1Command1;
		private C1CommandLink c1CommandLink8;
		private C1Command c1Command2;
		private C1CommandLink c1CommandLink9;
		private C1Command c1Command3;
		private C1CommandLink c1CommandLink10;
		private C1CommandMenu c1CommandMenu5;
		private C1CommandLink c1CommandLink11;
		private C1Command c1Command4;
		private C1CommandLink c1CommandLink12;
		private C1Command c1Command5;
		private C1CommandLink c1CommandLink13;
		private C1Command c1Command6;
		private C1CommandLink c1CommandLink14;
		private C1Command c1Command7;
		private C1CommandLink c1CommandLink15;
		private C1CommandMenu c1CommandMenu6;
		private C1CommandLink c1CommandLink16;
		private C1Command c1Command8;
		private C1CommandLink c1CommandLink17;
		private C1Command c1Command9;
		private C1CommandLink c1CommandLink18;
		private C1Command c1Command10;
		private C1CommandLink c1CommandLink19;
		private C1Command c1Command11;
		private C1CommandLink c1CommandLink20;
		private C1Command c1Command12;
		private C1CommandLink c1CommandLink22;
		private C1CommandMenu c1CommandMenu7;
		private C1CommandLink c1CommandLink23;
		private C1Command c1Command14;
		private C1CommandLink c1CommandLink25;
		private C1Command c1Command16;
		private C1CommandLink c1CommandLink26;
		private C1Command c1Command17;
		private C1CommandLink c1CommandLink27;
		private C1Command c1Command18;
		private C1CommandLink c1CommandLink28;
		private C1Command c1Command19;
		private C1CommandLink c1CommandLink30;
		private C1Command c1Command21;
		private C1CommandLink c1CommandLink31;
		private C1Command c1Command22;
		private C1CommandLink c1CommandLink32;
		private C1Command c1Command23;
		private C1CommandLink c1CommandLink33;
		private C1Command c1Command24;
		private C1CommandLink c1CommandLink34;
		private C1Command c1Command25;
		private C1CommandLink c1CommandLink35;
		private C1Command c1Command26;
		private C1CommandLink c1CommandLink37;
		private C1CommandMenu c1CommandMenu8;
		private C1CommandLink c1CommandLink38;
		private C1Command c1Command28;
		private C1CommandLink c1CommandLink39;
		private C1Command c1Command29;
		private C1CommandLink c1CommandLink40;
		private C1Command c1Command30;
		private C1CommandLink c1CommandLink41;
		private C1Command c1Command31;
		private C1Command c1Command33;
		private C1CommandLink c1CommandLink45;
		private C1CommandLink c1CommandLink47;
		private C1Command c1Command38;
		private C1CommandLink c1CommandLink48;
		private C1Command c1Command39;
		private C1CommandLink c1CommandLink49;
		private C1Command c1Command40;
		private C1CommandLink c1CommandLink50;
		private C1Command c1Command41;
		private C1ContextMenu c1ContextMenu;
		private C1CommandLink c1CommandLink52;
		private C1CommandLink c1CommandLink51;
		private C1Command c1Command42;
		private C1Command c1Command43;
		private C1CommandLink c1CommandLink53;
		private C1Command c1Command45;
		private C1CommandLink c1CLinkCMAddCL;
		private C1Command c1CommandCMAddCL;
		private C1CommandLink c1CommandLink54;
		private C1CommandMenu c1CommandMenu9;
		private C1CommandLink c1CommandLink55;
		private C1Command c1Command46;
		private C1CommandLink c1CommandLink56;
		private C1Command c1Command47;
		private C1CommandLink c1CommandLink58;
		private C1Command c1Command51;
		private C1CommandLink c1CommandLink59;
		private C1Command c1Command52;
		private System.Windows.Forms.ImageList imageList1;
		private C1Command c1Command36;
		private Gigasoft.ProEssentials.Pego peGraph;
		private C1Command c1Command53;
		private C1CommandLink c1CommandLink60;
		private C1Command c1Command54;
		private C1CommandLink c1CommandLink62;
		private C1Command c1Command56;
		private C1CommandLink c1CommandLink64;
		private C1Command c1Command58;
		private C1Command c1Command59;
		private C1ToolBar c1ToolBar1;
		private C1CommandLink c1CommandLink65;
		private C1CommandLink c1CommandLink66;
		private C1CommandLink c1CommandLink67;
		private C1CommandLink c1CommandLink68;
		private C1MainMenu c1MainMenu1;
		private C1CommandLink c1CommandLink1;
		private C1CommandLink c1CommandLink3;
		private C1CommandLink c1CommandLink5;
		private C1CommandDock c1CommandDock1;
		private System.Windows.Forms.StatusBar statusBar;
		private C1ToolBar c1ToolBar2;
		private C1CommandLink c1CommandLink80;
		private C1CommandLink c1CommandLink70;
		private C1ToolBar c1ToolBar3;
		private C1CommandLink c1CommandLink69;
		private C1CommandLink c1CommandLink81;
		private C1CommandLink c1CommandLink82;
		private C1CommandLink c1CommandLink83;
		private C1CommandLink c1CommandLink72;
		private C1CommandMenu c1CommandMenu10;
		private C1CommandLink c1CommandLink73;
		private C1Command c1Command60;
		private C1CommandLink c1CommandLink74;
		private C1CommandMenu c1CommandMenu11;
		private C1CommandLink c1CommandLink75;
		private C1CommandMenu c1CommandMenu12;
		private C1CommandLink c1CommandLink84;
		private C1Command c1Command61;
		private C1CommandLink c1CommandLink85;
		private C1Command c1Command62;
		private C1CommandLink c1CommandLink86;
		private C1Command c1Command63;
		private C1CommandLink c1CommandLink88;
		private C1Command c1Command65;
		private C1Command c1Command66;
		private C1Command c1Command67;
		private C1Command c1Command69;
		private C1Command c1Command70;
		private C1Command c1Command68;
		private C1CommandLink c1CommandLink79;
		private C1Command c1Command71;
		private PageSetupDialog pageSetupDialog1;
		private PrintDocument printDocument1;
		private PrintDialog printDialog1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.StatusBarPanel StatusBarPanel1;
		private C1CommandLink c1CommandLink71;
		private C1CommandLink c1CommandLink87;
		private C1CommandLink c1CommandLink90;
		private C1Command c1Command64;
		private C1CommandLink c1CommandLink91;
		private C1CommandLink c1CommandLink92;
		private C1CommandHolder c1CommandHolderGraph;
		private C1CommandLink c1CommandLink21;
		private C1CommandMenu c1CommandMenu13;
		private C1CommandLink c1CommandLink43;
		private C1CommandLink c1CommandLink24;
		private C1Command c1Command72;
		private C1CommandLink c1CommandLink29;
		private C1CommandLink c1CommandLink89;
		private C1CommandLink c1CommandLink42;
		private C1Command c1Command73;
		private C1ContextMenu c1ContextMenuTable;
		private C1CommandLink c1CommandLink36;
		private C1Command c1Command74;
		private HelpProvider helpProvider;
        private Panel pnlMain;
        private System.ComponentModel.IContainer components = null;
		private C1CommandDock c1CommandDock3;
		private C1CommandDock c1CommandDock4;
		private C1CommandDock c1CommandDock2;
		private C1DockingTab c1DockingTab1;
		private C1DockingTabPage c1DockingTabPage1;
		private C1FlexGrid fgStats;
		private C1DockingTabPage c1DockingTabPage2;
		private C1FlexGrid fgData;
		private VScrollBar vScrollBarDT;
		private C1CommandLink c1CommandLink44;
		private C1Command c1Command13;
		private C1Command c1CommandUnit;
		private C1CommandLink c1CommandLinkUnit;
		private C1CommandLink c1CommandLinkMenuUnit;
		private C1Command c1Command75;
        /// <summary>
        /// Stored without side effects. The DirtyFlag setter is the path that also updates the
        /// title and commands.
        /// </summary>
        bool dirtyFlag = false;
        internal CCommentInfoClass CommentInfo = new CCommentInfoClass();
        /// <summary>
        /// Captured once from the thread that builds the form and used for every resource lookup
        /// here, so later culture changes do not relabel this window.
        /// </summary>
        CultureInfo MyCI = System.Threading.Thread.CurrentThread.CurrentCulture;
        ResourceManager MyResource = new ResourceManager( "ACR.PRIVONO.Graph.LocString", Assembly.GetExecutingAssembly() );
        internal string clipboardStrIR = "";
        private string clipboardStr = "";
        private bool clipboardStrReady = false;
        /// <summary>
        /// Starts true, so the clipboard state begins as cancelled, not ready and done loading.
        /// </summary>
        private bool clipboardStrThreadCancel = true;
        private bool clipboardStrLoadDone = true;
		private DraggingInfoStruct DraggingInfo = new DraggingInfoStruct();
        #endregion

        #region Graph Class Constructor 
		/// <summary>
		/// The ref parameter is only copied into myDoc, and the caller's variable is never
		/// reassigned. InitializeComponent must run first because the lines below touch controls
		/// that it creates.
		/// </summary>
		public GraphForm(ref CFileFrame OlympiaDoc) 
		{
			InitializeComponent();
			Cursor.Current = Cursors.AppStarting;
			((Control)c1CommandDock1).Visible = false;
			myDoc = OlympiaDoc;

			// Throws with a localized message before any UI setup, so the form is never shown for
			// a graph that is not ready.
			if (!myDoc.GraphReady)
			{
				this.Cursor = Cursors.Default;
      			string DisplayMessageCx = MyResource.GetString("GraphFo1",MyCI);
				throw new Exception(DisplayMessageCx);
			}

			fgData.ClipSeparators = "\t\n";		// enable ctrl+c format as per Excel
			//	Empty File Name indicates brand new file, but flush it first.
			DirtyFlag = (myDoc.FileName.Trim().Length == 0)?true:DirtyFlag;
			// Needs myDoc to be assigned, because it reads the logger counts and graph points.
			UpdateUI();

			//Load Help File. 
			ConfigureHelp();

			//Maximize window if it was previously maximized.
			this.WindowState = Preferences.PrefsSingleton.GraphWindowState;
				
			//If this graph was Minimized when closing, then reopen it maximized.
			if (this.WindowState == FormWindowState.Minimized)
			{
				this.WindowState = FormWindowState.Maximized;
			}
			Cursor.Current = Cursors.Default;
		}
        #endregion

        #region Graph Class Destructor 
		/// <summary>
		/// The clean-up steps run only when disposing is true. Clearing myDoc and removing the form
		/// from ChildFormsCollection happen on both paths.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// Uses the setter, which does not wait on ClipboardStrLoadDone the way the getter
				// does.
				ClipboardStr = null;
				clipboardStrIR = null;
				peGraph = null;
				CommentInfo = null;
				fgStats.Dispose();
				fgData.Dispose();
				fgStats = null;
				fgData = null;
				c1ToolBar1.Dispose();
				c1ToolBar2.Dispose();
				c1ToolBar3.Dispose();
				c1MainMenu1.Dispose();
				helpProvider.Dispose();
				helpProvider = null;
				if (components != null) 
				{
					components.Dispose();
					components=null;
				}
			}
			myDoc = null;	//do not dispose, myDoc is not owned by this form
			//tell preferences instance that this window is closed.
			Preferences.PrefsSingleton.ChildFormsCollection.Remove(this);

			base.Dispose( disposing );
			// Forces a full garbage collection after every dispose of this form.
			GC.Collect();
		}
        #endregion

        #region Help 
		/// <summary>
		/// Any failure while building the path, such as a preferences or resource error, is
		/// swallowed and leaves HelpNamespace unchanged, so the window still opens without help.
		/// </summary>
		private void ConfigureHelp()
		{
			try
			{
				helpProvider.HelpNamespace = ACR.PRIVONO.TRPublic.Preferences.PathToHelpFiles()
											+ MyResource.GetString("HelpFile",MyCI);	
			}
			catch (System.Exception)
			{ }
		}
        #endregion

		#region Dockable Toolbar 
		/// <summary>
		/// This pairs with the constructor hiding the dock: the dock is sized to the form width and
		/// given its toolbar preferences before it becomes visible.
		/// </summary>
		private void c1CommandHolderGraph_LayoutLoad(object sender, System.EventArgs e)
		{
			((Control)c1CommandDock1).Width = this.Width;
			ApplyGlobalPreferences();
			((Control)c1CommandDock1).Visible = true;
		}
		#endregion

		#region ApplyGlobalPreferences 
		/// <summary>
		/// Public, so it can be called again from outside the form to push changed global
		/// preferences onto the status bar, tooltips, look and feel, and the three toolbars.
		/// </summary>
		public void ApplyGlobalPreferences()
		{
			((Control)statusBar).Visible = Preferences.PrefsSingleton.StatusBarGraph;
			c1ToolBar1.ShowToolTips = c1ToolBar2.ShowToolTips = c1ToolBar3.ShowToolTips
								= Preferences.PrefsSingleton.ToolTips;
			c1CommandHolderGraph.LookAndFeel = Preferences.PrefsSingleton.LookAndFeel;
			// The stdLook style shows images only. Any other style shows both image and text.
			ButtonLookFlags ButtonLooking = (Preferences.PrefsSingleton.ToolBarStyle == ToolBarStylesEnum.stdLook)?
											ButtonLookFlags.Image: ButtonLookFlags.Image | ButtonLookFlags.Text;
			c1ToolBar1.MinButtonSize = c1ToolBar2.MinButtonSize = c1ToolBar3.MinButtonSize = Preferences.PrefsSingleton.GetToolBarSize();
			// A chained assignment gives the same look to both orientations of all three toolbars.
			c1ToolBar1.ButtonLookHorz = c1ToolBar1.ButtonLookVert =
			c1ToolBar2.ButtonLookHorz = c1ToolBar2.ButtonLookVert =
			c1ToolBar3.ButtonLookHorz = c1ToolBar3.ButtonLookVert = ButtonLooking;
		}
		#endregion

		#region UpdateUI 
		private void UpdateUI()
		{
			((Control)c1DockingTabPage1).Text = MyResource.GetString( "tabPage2",MyCI );
			((Control)c1DockingTabPage2).Text = MyResource.GetString( "tabPage1",MyCI );

			// Shrinks each collection's capacity to its count. Contents and order stay the same.
			c1ToolBar1.CommandLinks.TrimToSize();
			c1ToolBar2.CommandLinks.TrimToSize();
			c1ToolBar3.CommandLinks.TrimToSize();
			c1CommandHolderGraph.Commands.TrimToSize();
			c1MainMenu1.CommandLinks.TrimToSize();
			
			C1Command oCommand;
			// Each command's text is looked up using the command's Name as the resource key.
			// ResourceManager.GetString returns null for a key it does not find.
			for (int i=0; i < c1CommandHolderGraph.Commands.Count; i++)
			{
				oCommand = c1CommandHolderGraph.Commands[i];
				oCommand.Text = MyResource.GetString( oCommand.Name, MyCI );
			}
		   	((Control)c1ToolBar1).Text = MyResource.GetString( "c1ToolBar1",MyCI );
		   	((Control)c1ToolBar2).Text = MyResource.GetString( "c1ToolBar2",MyCI );
		   	((Control)c1ToolBar3).Text = MyResource.GetString( "c1ToolBar3",MyCI );
			// Totals samples times channels over all loggers. For example, 1000 samples by 4
			// channels plus 500 by 2 gives 4000 + 1000 = 5000. The label format receives this
			// total and the graph's PointsX as its two arguments.
			int DataPoints = 0;
			for (int ch=0; ch < myDoc.NumberOfLoggers; ch++) { DataPoints += myDoc.Logger[ch].NumberOfSamples * myDoc.Logger[ch].NumberOfChannels; }
		   	((Control)label3).Text = string.Format(MyResource.GetString( "label3",MyCI), DataPoints, myDoc.Graph.PointsX );
		}
		#endregion
    }
    #endregion
}
