using System; // For string concat and others basic VS stuff...
using System.ComponentModel; // Needed for Commpoment class
using System.Drawing; // For colors, fonts, etc...
using System.Xml.Serialization; // For XML serialization...
using System.Windows.Forms; // For using forms controls in tr2graph planning!!!
using Gigasoft.ProEssentials.Enums; // Needed for the .NET PEGO
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using System.Collections; // For ArrayList
using ACR.PRIVONO.TRFileFrames;
using System.Collections.Generic;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.Graph
{
	/// <summary>
	/// C1 version of GRAPH Form for GigaSoft Pego controls and using C1 widgets.
	/// </summary>
	public partial class GraphForm : Form
	{
		// Now this is a handy defintion of the CommentInfo...
		public class CCommentInfoClass
		{
			public bool myAddingComment; // Set when user may be adding a sizing rectangle

			public int myCommentIndex; // Index to the comment ...

			public double myCommentPointX; // Current X to locate the comment vertically

			public int mySubsetIndex; // Index to the data subset (original or graph channels)
			public string myCommentText; // Text to use
		}

		/// <summary>
		/// Returns false instead of throwing, so every caller gets a result and a message. When
		/// isForBoxZoomAnomaly is set, ZoomStyle is held at 1 while the document settings are
		/// applied and changed to 3 after the image reset.
		/// </summary>
		private bool RefreshGraphUIAfterPreferencesCL(bool isForBoxZoomAnomaly)
		{
			// The cursor is restored in finally, so a failure part-way through does not leave the
			// wait cursor showing.
			Cursor oldCursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;

			try
			{
				ApplyBasicGraphProperties();

				if (isForBoxZoomAnomaly)
				{
					// Set before the apply calls below, so those calls read ZoomStyle 1 rather
					// than the stored style.
					this.myDoc.Graph.ZoomStyle = 1;
				}

				// Apply here the appropriated settings that are robust, for instance, for existing documents.

				ApplyDocumentGraphProperties(false);
				SynchronizeMenuToolbar(GraphMenuArea.ALL);

				ApplyDocumentLinesProperties();
				ApplyDocumentAxesProperties(GraphAxesConfiguration.ALL);
				ApplyDynamicChanges();
				ApplyDocumentComments();

				// Apply the new configuration accordingly to whatever is new in preferences. We must first reinitialize the grid
				// since the pega appear to keep a single copy même if all the options are not set in a complete copy of the options
				// for the current graph.

				this.peGraph.PeFunction.ReinitializeResetImage();

				// We reset the Zoom stukff to drag and zoom after things are set.

				if (isForBoxZoomAnomaly)
				{
					// Changed only after ReinitializeResetImage. The new style is then pushed to
					// the control and to the zoom menu, so the menu and the control agree.
					this.myDoc.Graph.ZoomStyle = 3;
					this.peGraph.PeUserInterface.Allow.Zooming = (AllowZooming)this.myDoc.Graph.ZoomStyle;
					SynchronizeMenuToolbar(GraphMenuArea.ZOOM);
				}

				// Grids are prepared before the threads that fill them start.
				PrepareTabularAreaGrids();
				StartTabularAreaThreads();

				// Apply the new configuration accordingly to whatever is new in preferences.
				this.peGraph.Refresh();
				
				this.fgData.Refresh();
				this.fgStats.Refresh();
				
				// Reached only when every step succeeded; a failure leaves DirtyFlag as it was.
				this.DirtyFlag = true;
				return (true);
			}
			catch (Exception exc)
			{
				// The error is always shown here and false returned, whatever the caller.
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Code, true, false);
				return (false);
			}
			finally
			{
				this.Cursor = oldCursor;
				// Runs on both success and failure.
				GC.Collect();
			}
		}

		// This is invoked when user changes the preferences on the fly it refreshes all the views. What we need is to refresh here the
		// views only for GRAPH, not GRAPH.DATA which will become a several time process. Our SPEED requirement here is absolute.

		private void RefreshGraphUIAfterPreferences(System.Object sender, System.EventArgs e)
		{
			Cursor oldCursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;

			try
			{
				ApplyBasicGraphProperties();
				ApplyDocumentGraphProperties(false);
				SynchronizeMenuToolbar(GraphMenuArea.ALL);
				ApplyDocumentLinesProperties();
				ApplyDocumentAxesProperties(GraphAxesConfiguration.ALL);
				ApplyDynamicChanges();
				ApplyDocumentComments();

				// Apply the new configuration accordingly to whatever is new in preferences. We must first reinitialize the grid
				// since the pega appear to keep a single copy même if all the options are not set in a complete copy of the options
				// for the current graph.

				this.peGraph.PeFunction.ReinitializeResetImage();
				PrepareTabularAreaGrids();
				StartTabularAreaThreads();

				// Apply the new configuration accordingly to whatever is new in preferences.
				this.peGraph.Refresh();
				
				this.fgData.Refresh();
				this.fgStats.Refresh();

				this.DirtyFlag = true;
			}
			catch (Exception exc)
			{
				// A null sender marks a direct call from code: the exception goes back to that
				// caller. Calls from events show the message instead.
				if (sender == null)
					throw (exc);

				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Code, true, false);
			}
			finally
			{
				this.Cursor = oldCursor;
				GC.Collect();
			}
		}

		// This is invoked when user changes the preferences on the fly it refreshes all the views. What we need is to refresh here the
		// views only for GRAPH.DATA only. Our SPEED requirement here is absolute.

		private void RefreshGraphDATAAfterPreferences(System.Object sender, System.EventArgs e)
		{
			Cursor oldCursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;

			try
			{
				// Determine here if any of the pre-stored values of the document have changed. If any of the following, we proceed as follows:
				// 1. Refresh all pre-calibrated and pre-computed storage of data acc to new digits (logbook, minavgmax).
				// 2. Calculate here all CLS which depend on the data itself, minimum, whatever.
				// 3. No recalc of statistics which do not depend on the stored data but the one displaued.
				// 4. Redraw the pego the with min, and max in any one of them slots...

				bool TRFileDirty = false;

				// Changes in any of the channels calibrations or equations affects anything we have stored.

				for (int ld = 0; ld < this.myDoc.NumberOfLoggers; ld++)
				{
					for (int ch = 0; ch < this.myDoc.Logger[ld].NumberOfChannels; ch++)
					{
						// |= keeps the flag set once any channel has raised it. The
						// non-short-circuit | reads both flags of every channel.
						TRFileDirty |= this.myDoc.Logger[ld].Channel[ch].DirtyCalibration | this.myDoc.Logger[ld].Channel[ch].DirtyEquation;
					}
				}

				// Changes in any of the axes too, since they could re-scale or change digits at the moment.

				for (int ax = 0; ax < this.myDoc.Graph.GetNumberOfAxes(); ax++)
				{
					// Any single dirty axis is enough to force the stored data to be recomputed.
					TRFileDirty |= this.myDoc.Graph.GraphAxis[ax].DirtyAxis;
				}

				// If the PRIVONO's basic data is dirty we call to this class recalculation procedure
				if (TRFileDirty)
				{
					// Runs only when a calibration, equation or axis flag is set; otherwise the
					// stored data is reused as it is. ResetThisGraph and ApplyDocumentDataSet run
					// in either case.
					this.myDoc.RefreshAfterDataPreferencesChanges(false);
					this.CalculateCompoundLines();
				}

				// All the pre-stored data has changed so we recalculate everything.
				ResetThisGraph(false);

				// Apply the new configuration accordingly to whatever is new in preferences...

				ApplyDocumentDataSet();
			}
			catch (Exception exc)
			{
				if (sender == null)
					throw (exc);

				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Code, true, false);
			}
			finally
			{
				this.Cursor = oldCursor;
			}
		}

		#region Handlers for the events 

		// This handler moves all the toolbars docked in the first dock to its top left corner
		private void Update_Toolbars(System.Object sender, System.EventArgs e)
		{
			System.Drawing.Point pt = new Point(0, 0);

			foreach (Control ctl in this.c1CommandDock1.Controls)
			{
				if (ctl is C1ToolBar)
				{
					// Every toolbar gets the same point. Other controls in the dock are left where
					// they are.
					ctl.Location = pt;
				}
			}
		}

		private void statusBar_TextChanged(object sender, System.EventArgs e)
		{
			StatusBarPanel1.Text = statusBar.Text;
		}

		private void c1CommandDock1_Added(object sender, ControlEventArgs e)
		{
			// Keeps c1CommandDock1 for toolbars only: any other control added to it is moved to
			// c1CommandDock2.
			if (!(e.Control is C1ToolBar))
			{
				this.c1CommandDock1.Controls.Remove(e.Control);
				this.c1CommandDock2.Controls.Add(e.Control);
			}
		}

		/// <summary>
		/// The parent of the added control must be a C1CommandDock, or the cast throws. Floating is
		/// allowed only while the control just added is a toolbar.
		/// </summary>
		private void c1CommandDock_GeneralFloatTweak(object sender, ControlEventArgs e)
		{
			((C1CommandDock)(e.Control.Parent)).AllowFloat = (e.Control is C1ToolBar);
		}

		// Determine which control has the focus...
		private void c1DockingTab1_Click(object sender, EventArgs e)
		{
			// Tab 0 maps to 0 and tab 1 to 1, the same codes that the fgStats and fgData clicks
			// set. Any other index leaves FocusedControl unchanged. The graph uses 2.
			int i = ((C1DockingTab)sender).SelectedIndex;

			if (i == 0)
				FocusedControl = 0;
			else if (i == 1)
				FocusedControl = 1;
		}

		private void peGraph_Click(object sender, EventArgs e)
		{
			FocusedControl = 2;
		}

		private void fgData_Click(object sender, EventArgs e)
		{
			FocusedControl = 1;
		}

		private void fgStats_Click(object sender, EventArgs e)
		{
			FocusedControl = 0;
		}

		private void fgData_MouseDown(object sender, MouseEventArgs e)
		{
			FocusedControl = 1;
		}

		private void fgStats_MouseDown(object sender, MouseEventArgs e)
		{
			FocusedControl = 0;
		}

		private void fgData_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == System.Windows.Forms.Keys.Home)
				{
					// These keys drive vScrollBarDT instead of the grid. Handled = true stops the
					// grid from also moving its own cursor.
					vScrollBarDT_Scroll(sender, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.First, this.vScrollBarDT.Minimum));
					e.Handled = true;
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.PageUp)
				{
					// The target is passed unclamped: Value 5 with LargeChange 10 gives -5.
					vScrollBarDT_Scroll(sender, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.LargeDecrement,
						this.vScrollBarDT.Value - this.vScrollBarDT.LargeChange));
					e.Handled = true;
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.Up)
				{
					vScrollBarDT_Scroll(sender, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.SmallDecrement,
						this.vScrollBarDT.Value - this.vScrollBarDT.SmallChange));
					e.Handled = true;
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.Down)
				{
					vScrollBarDT_Scroll(sender, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.SmallIncrement,
						this.vScrollBarDT.Value + this.vScrollBarDT.SmallChange));
					e.Handled = true;
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.PageDown)
				{
					vScrollBarDT_Scroll(sender, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.LargeIncrement,
						this.vScrollBarDT.Value + this.vScrollBarDT.LargeChange));
					e.Handled = true;
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.End)
				{
					vScrollBarDT_Scroll(sender, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.Last, this.vScrollBarDT.Maximum));
					e.Handled = true;
				}
				else
				{
					e.Handled = false; // Other keys are left, like ALT-F4 which will do close window and PrintScreen...
				}
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Code, true, false);
			}
		}

		/// <summary>
		/// Same key mapping as fgData_KeyDown. Change both together so the tab page and the grid
		/// scroll alike.
		/// </summary>
		private void c1DockingTabPage2_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == System.Windows.Forms.Keys.Home)
				{
					vScrollBarDT_Scroll(sender, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.First, this.vScrollBarDT.Minimum));
					e.Handled = true;
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.PageUp)
				{
					vScrollBarDT_Scroll(sender, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.LargeDecrement,
						this.vScrollBarDT.Value - this.vScrollBarDT.LargeChange));
					e.Handled = true;
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.Up)
				{
					vScrollBarDT_Scroll(sender, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.SmallDecrement,
						this.vScrollBarDT.Value - this.vScrollBarDT.SmallChange));
					e.Handled = true;
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.Down)
				{
					vScrollBarDT_Scroll(sender, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.SmallIncrement,
						this.vScrollBarDT.Value + this.vScrollBarDT.SmallChange));
					e.Handled = true;
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.PageDown)
				{
					vScrollBarDT_Scroll(sender, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.LargeIncrement,
						this.vScrollBarDT.Value + this.vScrollBarDT.LargeChange));
					e.Handled = true;
				}
				else if (e.KeyCode == System.Windows.Forms.Keys.End)
				{
					vScrollBarDT_Scroll(sender, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.Last, this.vScrollBarDT.Maximum));
					e.Handled = true;
				}
				else
				{
					e.Handled = false; // Other keys are left, like ALT-F4 which will do close window and PrintScreen...
				}
			}
			catch (Exception exc)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name,
					System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Code, true, false);
			}
		}

		// This handler responds to any resizing made by the parent to the form and organize the worksheet...
		private void pnlMain_Resize(object sender, System.EventArgs e)
		{
			if (this.IsMaxTableView)
			{
				// Applied only in the maximised table view. Example: client height 600, a 24-pixel
				// menu and a 30-pixel toolbar dock give 600 - 20 - 24 - 30 = 526.
				this.c1CommandDock2.Height = this.ClientSize.Height - 20 - this.c1MainMenu1.Height - this.c1CommandDock1.Size.Height;
			}
		}

		private enum GraphXPointCalculation
		{
			FROMDOCTOGRAPH,
			FROMGRAPHTODOC
		}

		#endregion

		private struct DraggingInfoStruct
		{
			public bool draggingComment;
			public int draggingCommentIndex;
			public ACR.PRIVONO.TRFileFrames.CommentTypeKey draggingType;
		}

		// IR tools...
		private class IRStruct
		{
			public int logger;
			public int channel;

			public bool IsSet; // Set when user activates it and it is actually shown
			public bool show; // When user starts the app, only this value is loaded from IR to show in graph.

			public string format;
			public string description;
			/// <summary>
			/// Starts hidden and not set, with empty text and logger and channel 0.
			/// </summary>
			public IRStruct()
			{
				this.format = "";
				this.logger = 0;
				this.channel = 0;
				this.IsSet = false;
				this.show = false;
				this.description = "";
			}
		}

		private enum GraphMenuArea
		{
			ALL,
			ROOT,
			ZOOM
		}

		// So we can know what to redraw and what not in the axes configuration...
		internal enum GraphAxesConfiguration
		{
			/// <summary>
			/// ALL reapplies every axis area. The other values limit the work to one area.
			/// </summary>
			ALL,
			DOCUMENTAXES,
			AXESSTYLES,
			AXESSCALING,
			YAXESGRIDLINES,
			AXESVISIBILITY,
			XAXISGRIDLINES,
			XAXISPOINTLABELS
		}

		struct myStrc
		{
			public int lg;
			public int ch;
			public string frmt;
			public string description;
			public bool show;
		}
	}
}
