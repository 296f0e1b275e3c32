/*
 * Part of the graph window: it loads the form and its saved geometry, runs the close-time save
 * prompt, and lays out the docked tabular area. It also keeps menu and toolbar states in step with
 * the chart and turns menu clicks into document changes. GraphForm_Load restores the window, sizes
 * the table dock through c1Command69_Click, pushes the document into the chart through the Apply*
 * methods and then calls ShowGraph. Style handlers write a value into myDoc.Graph and re-apply it,
 * and SynchronizeMenuToolbar reads the chart back into button and check states. The form's
 * position, size and state are shared with the preferences singleton, which the move, resize and
 * close handlers update.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace ACR.PRIVONO.Graph
{
	public partial class GraphForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds the window's whole first display. The table dock is sized before the document is
		/// applied. The chart is only shown at the end, through ShowGraph.
		/// </summary>
		private void GraphForm_Load(object sender, EventArgs e)
		{
			//Position and size the window accordingly. Done here, after the form has scaled itself
			//to its font, so the saved size is not scaled again at every opening.
			if (this.WindowState == FormWindowState.Normal) 
			{
				// Only a normal window takes the saved bounds; a maximized or minimized start
				// keeps the bounds the system gives it.
				this.Top	= ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.GraphWindowTop;
				this.Left	= ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.GraphWindowLeft;
				this.Width	= ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.GraphWindowWidth;
				this.Height	= ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.GraphWindowHeight;
			}
			// m_FirstLoadGraph is true only while the setup calls below run, and is cleared before
			// ShowGraph.
			this.m_FirstLoadGraph = true;
			this.FocusedControl = 2;
			// The busy cursor lasts through the document and grid setup and is reset before the
			// move and size handlers are attached.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.AppStarting;
			this.DraggingInfo.draggingComment = false;
			// -1 means no comment is being dragged.
			this.DraggingInfo.draggingCommentIndex = -1;
			// Registers this form with the shared child-form list; GraphForm_Closing counts this
			// list to decide whether closing ends the application.
			ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.ChildFormsCollection.Add(this);
			// A null event argument makes c1Command69_Click skip SendTabsToBottomControl and only
			// set the table dock to a quarter of the client height.
			this.c1Command69_Click(null, null);
			this.label3.Focus();
			// Compound lines are calculated before the data set and line properties are applied.
			this.CalculateCompoundLines();
			this.ApplyDocumentDataSet();
			this.ApplyBasicGraphProperties();
			this.ApplyDocumentGraphProperties(false);
			this.ApplyDocumentLinesProperties();
			this.ApplyDocumentAxesProperties(GraphForm.GraphAxesConfiguration.ALL);
			this.ApplyDynamicChanges();
			this.ApplyDocumentComments();
			this.SynchronizeMenuToolbar(GraphForm.GraphMenuArea.ALL);
			this.PrepareTabularAreaGrids();
			this.StartTabularAreaThreads();
			// These dock, wheel, move and size handlers are attached only after the setup above
			// and are detached again in GraphForm_Closing.
			this.c1CommandDock1.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.c1CommandDock1_Added);
			this.c1CommandDock3.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.c1CommandDock_GeneralFloatTweak);
			this.c1CommandDock4.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.c1CommandDock_GeneralFloatTweak);
			this.c1DockingTabPage2.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.vScrollBarDT_MouseWheel);
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			this.LocationChanged += new System.EventHandler(this.GraphForm_LocationChanged);
			this.SizeChanged += new System.EventHandler(this.GraphForm_SizeChanged);
			this.peGraph.SizeChanged += new System.EventHandler(this.peGraph_SizeChanged);
			this.m_FirstLoadGraph = false;
			this.ShowGraph();
		}
		/// <summary>
		/// Resets the chart image with the main menu and all three toolbars disabled, then enables
		/// them again and hides the label that held focus during loading. Any exception is shown in
		/// a message box prefixed with the method name and is not rethrown.
		/// </summary>
		private void ShowGraph()
		{
			try
			{
				// The chained assignments give all four bars the same value, false here and true
				// two lines down.
				this.c1MainMenu1.Enabled = (this.c1ToolBar1.Enabled = (this.c1ToolBar2.Enabled = (this.c1ToolBar3.Enabled = false)));
				// The chart's working axis is set back to the first axis before the image is
				// reset.
				this.peGraph.PeGrid.WorkingAxis = 0;
				this.peGraph.PeFunction.ReinitializeResetImage();
				this.c1MainMenu1.Enabled = (this.c1ToolBar1.Enabled = (this.c1ToolBar2.Enabled = (this.c1ToolBar3.Enabled = true)));
				this.label3.Visible = false;
				this.label3.Text = "";
				this.Activate();
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(this, "ShowGraph: " + ex.Message);
			}
		}
		/// <summary>
		/// Returns true when the close must be cancelled. A clean document returns false at once.
		/// For a dirty one the user is asked: Cancel returns true, No returns false so the window
		/// closes without saving. Yes runs the c1Command53 handler and then returns DirtyFlag, so
		/// if the document is still dirty afterwards the close is cancelled.
		/// </summary>
		public bool Form_QueryUnload()
		{
			bool result = false;
			if (this.dirtyFlag)
			{
				// Top-most mode is switched off around the message box and back on after it.
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.RealtimeTopMostOff();
				System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(this, MyResource.GetString("closenotsaved", this.MyCI), ACR.PRIVONO.TRPublic.Preferences.AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.RealtimeTopMostOn();
				if (dialogResult == System.Windows.Forms.DialogResult.Cancel)
				{
					result = true;
				}
				else
				{
					if (dialogResult == System.Windows.Forms.DialogResult.Yes)
					{
						this.c1Command53_Click(null, null);
						result = this.DirtyFlag;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Handles the window closing. It saves the geometry and asks Form_QueryUnload whether to
		/// go on. Only a close that goes ahead detaches the handlers, clears help settings, and may
		/// exit the application.
		/// </summary>
		private void GraphForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Called directly so the final position and size are written to the preferences even
			// if no move or resize event fired.
			this.GraphForm_LocationChanged(null, null);
			// Form_QueryUnload decides the cancel; a cancelled close leaves every handler attached.
			e.Cancel = this.Form_QueryUnload();
			if (e.Cancel)
			{
				return;
			}
			// From here on the close goes ahead; every event handler the form or its designer
			// attached is removed, so the controls no longer call back into this form.
			this.c1CommandDock1.ControlAdded -= new System.Windows.Forms.ControlEventHandler(this.c1CommandDock1_Added);
			this.c1CommandDock3.ControlAdded -= new System.Windows.Forms.ControlEventHandler(this.c1CommandDock_GeneralFloatTweak);
			this.c1CommandDock4.ControlAdded -= new System.Windows.Forms.ControlEventHandler(this.c1CommandDock_GeneralFloatTweak);
			this.c1DockingTabPage2.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.vScrollBarDT_MouseWheel);
			this.c1DockingTabPage2.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.c1DockingTabPage2_KeyDown);
			this.LocationChanged -= new System.EventHandler(this.GraphForm_LocationChanged);
			this.SizeChanged -= new System.EventHandler(this.GraphForm_SizeChanged);
			this.peGraph.SizeChanged -= new System.EventHandler(this.peGraph_SizeChanged);
			this.peGraph.PeGraphAnnotHotSpot -= new Gigasoft.ProEssentials.Pego.GraphAnnotHotSpotEventHandler(this.peGraph_PeGraphAnnotHotSpot);
			this.peGraph.PeZoomIn -= new Gigasoft.ProEssentials.Pego.ZoomInEventHandler(this.peGraph_PeZoomIn);
			this.peGraph.Enter -= new System.EventHandler(this.TabularArea_Leave);
			this.peGraph.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.peGraph_MouseDown);
			this.peGraph.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.peGraph_MouseMove);
			this.peGraph.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.peGraph_MouseUp);
			this.peGraph.PeHorzScroll -= new Gigasoft.ProEssentials.Pego.HorzScrollEventHandler(this.peGraph_PeHorzScroll);
			this.peGraph.PeCustomGridNumber -= new Gigasoft.ProEssentials.Pego.CustomGridNumberEventHandler(this.peGraph_PeCustomGridNumber);
			this.peGraph.PeZoomOut -= new Gigasoft.ProEssentials.Pego.ZoomOutEventHandler(this.peGraph_PeZoomOut);
			this.peGraph.Click -= new System.EventHandler(this.peGraph_Click);
			this.c1CommandHolderGraph.LayoutLoad -= new System.EventHandler(c1CommandHolderGraph_LayoutLoad);
			this.c1ContextMenu.Popup -= new System.EventHandler(this.c1ContextMenu_Popup);
			this.c1Command38.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command38_Click);
			this.c1Command13.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command13_Click);
			this.c1Command39.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command38_Click);
			this.c1Command40.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command40_Click);
			this.c1Command41.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command41_Click);
			this.c1Command51.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command51_Click);
			this.c1Command46.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command28_Click);
			this.c1Command47.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command29_Click);
			this.c1Command64.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command64_Click);
			this.c1Command42.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command30_Click);
			this.c1Command43.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command31_Click);
			this.c1Command73.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command60_Click);
			this.c1Command45.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command36_Click);
			this.c1CommandCMAddCL.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command33_Click);
			this.c1Command53.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command53_Click);
			this.c1Command54.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command54_Click);
			this.c1Command71.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command71_Click);
			this.c1Command56.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command56_Click);
			this.c1Command58.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command58_Click);
			this.c1Command1.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command1_Click);
			this.c1Command2.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command2_Click);
			this.c1Command3.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command3_Click);
			this.c1Command4.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command4_Click);
			this.c1Command5.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command5_Click);
			this.c1Command6.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command6_Click);
			this.c1Command7.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command7_Click);
			this.c1Command8.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command8_Click);
			this.c1Command9.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command9_Click);
			this.c1Command10.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command10_Click);
			this.c1Command11.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command11_Click);
			this.c1Command12.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command12_Click);
			this.c1Command14.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command14_Click);
			this.c1Command16.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command16_Click);
			this.c1Command17.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command17_Click);
			this.c1Command18.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command18_Click);
			this.c1Command19.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command19_Click);
			this.c1Command21.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command21_Click);
			this.c1Command22.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command22_Click);
			this.c1Command23.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command23_Click);
			this.c1Command24.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command24_Click);
			this.c1Command25.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command25_Click);
			this.c1Command26.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command26_Click);
			this.c1Command52.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command52_Click);
			this.c1Command28.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command28_Click);
			this.c1Command29.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command29_Click);
			this.c1Command30.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command30_Click);
			this.c1Command31.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command31_Click);
			this.c1CommandMenu13.Popup -= new System.EventHandler(this.c1CommandMenu13_Popup);
			this.c1Command33.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command33_Click);
			this.c1Command72.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command72_Click);
			this.c1CommandUnit.Click -= new C1.Win.C1Command.ClickEventHandler(this.ChangeUnit_Click);
			this.c1Command36.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command36_Click);
			this.c1Command59.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command59_Click);
			this.c1Command60.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command60_Click);
			this.c1CommandMenu11.Popup -= new System.EventHandler(this.c1CommandMenu11_Popup);
			this.c1Command68.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command68_Click);
			this.c1Command69.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command69_Click);
			this.c1Command70.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command70_Click);
			this.c1CommandMenu12.Popup -= new System.EventHandler(this.c1CommandMenu12_Popup);
			this.c1Command61.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command61_Click);
			this.c1Command62.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command62_Click);
			this.c1Command63.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command63_Click);
			this.c1Command65.Click -= new C1.Win.C1Command.ClickEventHandler(this.c1Command65_Click);
			this.c1DockingTab1.Click -= new System.EventHandler(this.c1DockingTab1_Click);
			this.fgStats.AfterCollapse -= new C1.Win.C1FlexGrid.RowColEventHandler(this.fgStats_AfterCollapse);
			this.fgStats.Click -= new System.EventHandler(this.fgStats_Click);
			this.fgStats.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.fgStats_MouseDown);
			this.fgStats.AfterCollapse -= new C1.Win.C1FlexGrid.RowColEventHandler(this.fgStats_AfterCollapse);
			this.fgData.Click -= new System.EventHandler(this.fgData_Click);
			this.fgData.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.fgData_MouseDown);
			this.fgData.Enter -= new System.EventHandler(this.TabularArea_Enter);
			this.fgData.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.fgData_KeyDown);
			this.vScrollBarDT.Scroll -= new System.Windows.Forms.ScrollEventHandler(this.vScrollBarDT_Scroll);
			this.c1ToolBar1.SizeChanged -= new System.EventHandler(this.Update_Toolbars);
			this.c1ToolBar2.SizeChanged -= new System.EventHandler(this.Update_Toolbars);
			this.c1ToolBar3.SizeChanged -= new System.EventHandler(this.Update_Toolbars);
			this.statusBar.TextChanged -= new System.EventHandler(this.statusBar_TextChanged);
			this.printDocument1.PrintPage -= new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			this.pnlMain.Resize -= new System.EventHandler(this.pnlMain_Resize);
			this.Closing -= new System.ComponentModel.CancelEventHandler(this.GraphForm_Closing);
			this.Load -= new System.EventHandler(this.GraphForm_Load);
			// The controls are copied into an array first, and the loop walks the copy rather than
			// the live collection.
			System.Windows.Forms.Control.ControlCollection controls = this.Controls;
			System.Windows.Forms.Control[] array = new System.Windows.Forms.Control[controls.Count];
			controls.CopyTo(array, 0);
			System.Windows.Forms.Control[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				System.Windows.Forms.Control ctrl = array2[i];
				// Each top-level control has its help keyword cleared and its ShowHelp flag reset
				// on the help provider.
				this.helpProvider.SetHelpKeyword(ctrl, null);
				this.helpProvider.ResetShowHelp(ctrl);
			}
			// When the main window is hidden and only one child form is registered, closing it
			// ends the application with Application.Exit.
			if (!e.Cancel && ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.ChildFormsCollection.IsMainHidden && ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.ChildFormsCollection.Count == 1)
			{
				System.Windows.Forms.Application.Exit();
			}
		}
		/// <summary>
		/// A resize is recorded the same way as a move, so width and height are saved with the
		/// position.
		/// </summary>
		private void GraphForm_SizeChanged(object sender, System.EventArgs e)
		{
			this.GraphForm_LocationChanged(null, null);
		}
		/// <summary>
		/// Copies the window state and its bounds into the preferences that GraphForm_Load reads at
		/// the next opening.
		/// </summary>
		private void GraphForm_LocationChanged(object sender, System.EventArgs e)
		{
			// A minimized window is skipped, so the saved geometry keeps the last normal or
			// maximized bounds instead of the minimized position.
			if (base.WindowState != System.Windows.Forms.FormWindowState.Minimized)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.GraphWindowState = base.WindowState;
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.GraphWindowTop = base.Top;
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.GraphWindowLeft = base.Left;
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.GraphWindowWidth = base.Width;
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.GraphWindowHeight = base.Height;
			}
		}
		/// <summary>
		/// Returns the tabular area to the bottom dock. All controls except toolbars are removed
		/// from c1CommandDock1, c1CommandDock3 and c1CommandDock4. Then c1CommandDock2 is emptied,
		/// both tab pages are put back into c1DockingTab1, and that tab control is placed in
		/// c1CommandDock2 and shown.
		/// </summary>
		private void SendTabsToBottomControl()
		{
			// i picks the dock: 0 is c1CommandDock1, 1 is c1CommandDock3, 2 is c1CommandDock4.
			for (int i = 0; i < 3; i++)
			{
				C1.Win.C1Command.C1CommandDock c1CommandDock;
				if (i == 0)
				{
					c1CommandDock = this.c1CommandDock1;
				}
				else
				{
					if (i == 1)
					{
						c1CommandDock = this.c1CommandDock3;
					}
					else
					{
						c1CommandDock = this.c1CommandDock4;
					}
				}
				// Walks from the last index down, so removing a control does not shift the ones
				// still to be visited. With three controls it reads index 2, then 1, then 0.
				for (int j = c1CommandDock.Controls.Count; j > 0; j--)
				{
					System.Windows.Forms.Control control = c1CommandDock.Controls[j - 1];
					if (!(control is C1.Win.C1Command.C1ToolBar))
					{
						c1CommandDock.Controls.Remove(control);
					}
				}
			}
			this.c1CommandDock2.Controls.Clear();
			this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
			this.c1DockingTab1.Controls.Add(this.c1DockingTabPage2);
			this.c1CommandDock2.Controls.Add(this.c1DockingTab1);
			this.c1DockingTab1.Visible = true;
		}
		/// <summary>
		/// Collapses the table dock to a fixed 30 pixels after moving the tabs back to the bottom.
		/// </summary>
		private void c1Command70_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			this.IsMaxTableView = false;
			// Pending window messages are processed before the layout is rebuilt.
			System.Windows.Forms.Application.DoEvents();
			this.SendTabsToBottomControl();
			this.c1CommandDock2.Height = 30;
		}
		/// <summary>
		/// Sets the table dock to a quarter of the client height. Load calls this with null
		/// arguments to skip the tab move.
		/// </summary>
		private void c1Command69_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			this.IsMaxTableView = false;
			System.Windows.Forms.Application.DoEvents();
			// The height is rounded down; for a client height of 803 pixels, 803 times 0.25 is
			// 200.75 and the dock gets 200.
			int tableHeight = (int)System.Math.Floor((float)(base.ClientSize.Height) * 0.25);
			if (e != null)
			{
				this.SendTabsToBottomControl();
			}
			this.c1CommandDock2.Height = tableHeight;
		}
		/// <summary>
		/// Gives the table almost the whole client area and sets IsMaxTableView.
		/// </summary>
		private void c1Command68_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			this.IsMaxTableView = true;
			System.Windows.Forms.Application.DoEvents();
			this.SendTabsToBottomControl();
			// The dock takes the client height less 20 pixels, the main menu and the top dock. For
			// example, 800 - 20 - 24 - 56 leaves 696 pixels.
			this.c1CommandDock2.Height = base.ClientSize.Height - 20 - this.c1MainMenu1.Height - this.c1CommandDock1.Size.Height;
		}
		/// <summary>
		/// Attached to the chart's Enter event, so moving focus to the chart gives the tab control
		/// a 3D border.
		/// </summary>
		private void TabularArea_Leave(object sender, System.EventArgs e)
		{
			this.c1DockingTab1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		}
		/// <summary>
		/// Attached to the data grid's Enter event; the single-line border marks the table as
		/// focused.
		/// </summary>
		private void TabularArea_Enter(object sender, System.EventArgs e)
		{
			this.c1DockingTab1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		}
		/// <summary>
		/// Sets command states from the chart and the document. ROOT and ZOOM each refresh their
		/// own group, and ALL refreshes both plus the style, border, legend and grid groups. Other
		/// values refresh nothing.
		/// </summary>
		private void SynchronizeMenuToolbar(GraphForm.GraphMenuArea whatArea)
		{
			if (whatArea == GraphForm.GraphMenuArea.ALL || whatArea == GraphForm.GraphMenuArea.ROOT)
			{
				this.c1Command25.Pressed = this.peGraph.PePlot.MarkDataPoints;
				// The button is pressed when graph annotations are hidden, hence the negation.
				this.c1Command26.Pressed = !this.peGraph.PeAnnotation.Graph.Show;
				this.c1Command52.Checked = this.myDoc.Graph.HideYAxis;
				// The c1Command30 button is enabled only while at least one zoom level is stored
				// in the document.
				this.c1Command30.Enabled = this.myDoc.ZoomLevels.Count >= 1;
				int pointsToGraph = this.peGraph.PeGrid.PointsToGraph;
				// Enabled only when a point window is set and differs from the total. With 500
				// points it is enabled at 100, and disabled at 0 or 500.
				this.c1Command31.Enabled = (pointsToGraph != 0 && pointsToGraph != this.peGraph.PeData.Points);
			}
			if (whatArea == GraphForm.GraphMenuArea.ALL || whatArea == GraphForm.GraphMenuArea.ZOOM)
			{
				this.c1Command28.Pressed = (this.peGraph.PeUserInterface.Allow.Zooming == Gigasoft.ProEssentials.Enums.AllowZooming.HorzAndVert);
				this.c1Command29.Pressed = (this.peGraph.PeUserInterface.Allow.Zooming == Gigasoft.ProEssentials.Enums.AllowZooming.Horizontal);
				// The zoom commands show the same state both as pressed buttons and as checked
				// menu items.
				this.c1Command28.Checked = this.c1Command28.Pressed;
				this.c1Command29.Checked = this.c1Command29.Pressed;
			}
			if (whatArea == GraphForm.GraphMenuArea.ALL)
			{
				this.c1Command1.Pressed = (this.peGraph.PeColor.ViewingStyle == Gigasoft.ProEssentials.Enums.ViewingStyle.Color);
				this.c1Command2.Pressed = (this.peGraph.PeColor.ViewingStyle == Gigasoft.ProEssentials.Enums.ViewingStyle.Monochrome);
				this.c1Command3.Pressed = (this.peGraph.PeColor.ViewingStyle == Gigasoft.ProEssentials.Enums.ViewingStyle.MonoWithSymbols);
				this.c1Command4.Checked = (this.peGraph.PeConfigure.BorderTypes == Gigasoft.ProEssentials.Enums.TABorder.NoBorder);
				this.c1Command5.Checked = (this.peGraph.PeConfigure.BorderTypes == Gigasoft.ProEssentials.Enums.TABorder.SingleLine);
				this.c1Command6.Checked = (this.peGraph.PeConfigure.BorderTypes == Gigasoft.ProEssentials.Enums.TABorder.DropShadow);
				this.c1Command7.Checked = (this.peGraph.PeConfigure.BorderTypes == Gigasoft.ProEssentials.Enums.TABorder.Inset);
				this.c1Command8.Checked = !this.peGraph.PeLegend.Show;
				// Each legend position is checked only while the legend is shown; a hidden legend
				// checks c1Command8 alone.
				this.c1Command9.Checked = (this.peGraph.PeLegend.Show && this.peGraph.PeLegend.Location == Gigasoft.ProEssentials.Enums.LegendLocation.Top);
				this.c1Command10.Checked = (this.peGraph.PeLegend.Show && this.peGraph.PeLegend.Location == Gigasoft.ProEssentials.Enums.LegendLocation.Bottom);
				this.c1Command11.Checked = (this.peGraph.PeLegend.Show && this.peGraph.PeLegend.Location == Gigasoft.ProEssentials.Enums.LegendLocation.Left);
				this.c1Command12.Checked = (this.peGraph.PeLegend.Show && this.peGraph.PeLegend.Location == Gigasoft.ProEssentials.Enums.LegendLocation.Right);
				// This is an assignment, not a comparison: the annotations take the grid's InFront
				// value, and the command is checked with that value.
				this.c1Command14.Checked = (this.peGraph.PeAnnotation.InFront = this.peGraph.PeGrid.InFront);
				this.c1Command16.Checked = (this.peGraph.PeGrid.LineControl == Gigasoft.ProEssentials.Enums.GridLineControl.Both);
				this.c1Command17.Checked = (this.peGraph.PeGrid.LineControl == Gigasoft.ProEssentials.Enums.GridLineControl.YAxis);
				this.c1Command18.Checked = (this.peGraph.PeGrid.LineControl == Gigasoft.ProEssentials.Enums.GridLineControl.XAxis);
				this.c1Command19.Checked = (this.peGraph.PeGrid.LineControl == Gigasoft.ProEssentials.Enums.GridLineControl.None);
				this.c1Command21.Checked = (this.peGraph.PeGrid.Style == Gigasoft.ProEssentials.Enums.GridStyle.Thin);
				this.c1Command22.Checked = (this.peGraph.PeGrid.Style == Gigasoft.ProEssentials.Enums.GridStyle.Thick);
				this.c1Command23.Checked = (this.peGraph.PeGrid.Style == Gigasoft.ProEssentials.Enums.GridStyle.Dot);
				this.c1Command24.Checked = (this.peGraph.PeGrid.Style == Gigasoft.ProEssentials.Enums.GridStyle.Dash);
			}
		}
		/// <summary>
		/// This handler and the next two each write one viewing style code (0, 1 or 2) into the
		/// document. They refresh the statistics grid colors and re-apply graph properties only
		/// when the code changes.
		/// </summary>
		private void c1Command1_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			System.Windows.Forms.Application.DoEvents();
			if (this.myDoc.Graph.ViewingStyle != 0)
			{
				this.myDoc.Graph.ViewingStyle = 0;
				this.RefreshStatsGridColor();
				this.ApplyDocumentGraphProperties(true);
			}
		}
		private void c1Command2_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			System.Windows.Forms.Application.DoEvents();
			if (this.myDoc.Graph.ViewingStyle != 1)
			{
				this.myDoc.Graph.ViewingStyle = 1;
				this.RefreshStatsGridColor();
				this.ApplyDocumentGraphProperties(true);
			}
		}
		private void c1Command3_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			System.Windows.Forms.Application.DoEvents();
			if (this.myDoc.Graph.ViewingStyle != 2)
			{
				this.myDoc.Graph.ViewingStyle = 2;
				this.RefreshStatsGridColor();
				this.ApplyDocumentGraphProperties(true);
			}
		}
		/// <summary>
		/// This handler and the next three each set the border code (2, 1, 0 or 3) and re-apply
		/// graph properties only when the value changes.
		/// </summary>
		private void c1Command4_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			System.Windows.Forms.Application.DoEvents();
			if (this.myDoc.Graph.BorderStyle != 2)
			{
				this.myDoc.Graph.BorderStyle = 2;
				this.ApplyDocumentGraphProperties(true);
			}
		}
		private void c1Command5_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			System.Windows.Forms.Application.DoEvents();
			if (this.myDoc.Graph.BorderStyle != 1)
			{
				this.myDoc.Graph.BorderStyle = 1;
				this.ApplyDocumentGraphProperties(true);
			}
		}
		private void c1Command6_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			System.Windows.Forms.Application.DoEvents();
			if (this.myDoc.Graph.BorderStyle != 0)
			{
				this.myDoc.Graph.BorderStyle = 0;
				this.ApplyDocumentGraphProperties(true);
			}
		}
		private void c1Command7_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			System.Windows.Forms.Application.DoEvents();
			if (this.myDoc.Graph.BorderStyle != 3)
			{
				this.myDoc.Graph.BorderStyle = 3;
				this.ApplyDocumentGraphProperties(true);
			}
		}
		/// <summary>
		/// Flips the document's data-point marking and always re-applies graph properties, even if
		/// the chart already matched.
		/// </summary>
		private void c1Command25_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			System.Windows.Forms.Application.DoEvents();
			this.myDoc.Graph.MarkDataPoints = !this.myDoc.Graph.MarkDataPoints;
			this.ApplyDocumentGraphProperties(true);
		}
		/// <summary>
		/// The stored code is cast straight to the chart's zooming enum, so it must use that enum's
		/// numbers. Here 3 and, in c1Command29_Click, 1 are read back as HorzAndVert and
		/// Horizontal.
		/// </summary>
		private void c1Command28_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			System.Windows.Forms.Application.DoEvents();
			this.myDoc.Graph.ZoomStyle = 3;
			this.peGraph.PeUserInterface.Allow.Zooming = (Gigasoft.ProEssentials.Enums.AllowZooming)this.myDoc.Graph.ZoomStyle;
			// Only the zoom commands are resynchronized after the change.
			this.SynchronizeMenuToolbar(GraphForm.GraphMenuArea.ZOOM);
		}
		/// <summary>
		/// Sets the document and the chart to code 1, horizontal-only zooming in the chart's enum,
		/// then refreshes the zoom commands.
		/// </summary>
		private void c1Command29_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			System.Windows.Forms.Application.DoEvents();
			this.myDoc.Graph.ZoomStyle = 1;
			this.peGraph.PeUserInterface.Allow.Zooming = (Gigasoft.ProEssentials.Enums.AllowZooming)this.myDoc.Graph.ZoomStyle;
			this.SynchronizeMenuToolbar(GraphForm.GraphMenuArea.ZOOM);
		}
	}
}
