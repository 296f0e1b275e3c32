/*
 * Lets the user add, edit, retype and delete comments on the ProEssentials graph through its
 * context menu, and keeps the document's zoom, scroll and axis state in step with the graph's own
 * zoom and scroll events. The context-menu popup inspects the hot spot under the mouse and fills
 * the shared CommentInfo record, which the command click handlers then read to know which comment,
 * subset and X point they act on. So the popup must run before any of those handlers. Comment
 * changes go into myDoc.Graph, are pushed back to the control by ApplyDocumentComments, and set
 * DirtyFlag. Gap helpers convert between graph X points and real sample times or scroll positions.
 */
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using Gigasoft.ProEssentials.EventArg;
using Gigasoft.ProEssentials.Structs;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace ACR.PRIVONO.Graph
{
	public partial class GraphForm : Form
	{
		private void c1ContextMenu_Popup(object sender, EventArgs e)
		{
			// Every comment and zoom command starts hidden, and only the branch matching the hot
			// spot shows its own items, so nothing from the last popup stays visible.
			c1Command38.Visible = false;
			c1Command13.Visible = false;
			c1Command39.Visible = false;
			c1Command40.Visible = false;
			c1Command41.Visible = false;
			c1Command51.Visible = false;
			c1CommandMenu9.Visible = false;
			c1CommandLink54.Delimiter = false;
			c1Command42.Visible = false;
			c1Command43.Visible = false;
			c1Command73.Visible = false;
			c1Command45.Visible = false;
			c1CommandCMAddCL.Visible = false;
			// GetHotSpot has to run before the hot-spot data is read, so that the read gives the
			// item under the current mouse position rather than a stale one.
			peGraph.PeFunction.GetHotSpot();
			RefreshDocumentComments();
			Gigasoft.ProEssentials.Structs.HotSpotData item = default(Gigasoft.ProEssentials.Structs.HotSpotData);
			// Reads the hot-spot record found above into item; Type selects the branch below, and
			// Data1 and Data2 mean different things in each branch.
			Api.PEvget(peGraph.PeSpecial.HObject, 2610, ref item);

			switch (item.Type)
			{
				case HotSpotType.Annotation:
					CGraph.CComments gComment = new CGraph.CComments();
					// For an annotation, Data1 is used as the comment index; if the document has
					// no such comment the menu keeps only the defaults.
					if (myDoc.Graph.GetComment(item.Data1, ref gComment))
					{
						CommentInfo.myAddingComment = false;
						CommentInfo.myCommentPointX = gComment.X;
						CommentInfo.myCommentIndex = item.Data1;
						CommentInfo.myCommentText = gComment.Text;
						// The two type commands show opposite to the current type (Regular shows
						// c1Command40, SubString shows c1Command41), so each click toggles between
						// the two types.
						c1Command39.Visible = (gComment.Type != CommentTypeKey.ModifiedByMouse);
						c1Command40.Visible = (gComment.Type == CommentTypeKey.Regular);
						c1Command41.Visible = (gComment.Type == CommentTypeKey.SubString);
						c1Command51.Visible = true;
						c1CommandLink58.Delimiter = c1Command39.Visible;
						return;
					}
					break;

				case HotSpotType.DataPoint:
					bool flag = false;
					int loggerIndex = int.MinValue;
					int channelIndex = int.MinValue;
					// Maps the subset number to its logger and channel; if that fails, the popup
					// returns with every comment item still hidden.
					flag = myDoc.LocateSubSetInfo(item.Data1, ref loggerIndex, ref channelIndex);
					if (!flag)
					{
						return;
					}
					// Hot-spot point indices are zero-based while comment X values are one-based,
					// so Data2 = 0 becomes pointX 1; later, c1Command13_Click subtracts 1 again to
					// index engDataSet.
					int pointX = item.Data2 + 1;
					if (MultiLoggerGraph)
					{
						// In a multi-logger graph the graph's X is remapped to this logger's own
						// sample number and then clamped to [1, engDataSet.Count]; for example, a
						// remapped 0 becomes 1.
						pointX = RemapXPoint(loggerIndex, pointX, GraphForm.GraphXPointCalculation.FROMGRAPHTODOC);
						if (pointX > myDoc.Logger[loggerIndex].Channel[channelIndex].engDataSet.Count)
						{
							pointX = myDoc.Logger[loggerIndex].Channel[channelIndex].engDataSet.Count;
						}
						if (pointX < 1)
						{
							pointX = 1;
						}
					}
					CGraph.CComments cComments = new CGraph.CComments();
					flag = false;
					int i;
					// Looks for an existing comment on the same X point, logger and channel; on a
					// match the loop breaks, so i keeps that comment's index.
					for (i = 0; i < myDoc.Graph.NumberOfComments; i++)
					{
						if (myDoc.Graph.GetComment(i, ref cComments) && pointX == cComments.X && loggerIndex == cComments.LoggerNumber && channelIndex == cComments.ChannelNumber)
						{
							flag = true;
							break;
						}
					}
					// With no match the point is in add mode (index -1, empty text), and only the
					// add items c1Command38 and c1Command13 are shown.
					CommentInfo.myAddingComment = !flag;
					CommentInfo.myCommentPointX = pointX;
					CommentInfo.mySubsetIndex = item.Data1;
					if (flag)
					{
						CommentInfo.myCommentIndex = i;
						CommentInfo.myCommentText = cComments.Text;
					}
					else
					{
						CommentInfo.myCommentIndex = -1;
						CommentInfo.myCommentText = "";
					}
					c1Command39.Visible = (flag && cComments.Type != CommentTypeKey.ModifiedByMouse);
					c1Command40.Visible = (flag && cComments.Type == CommentTypeKey.Regular);
					c1Command41.Visible = (flag && cComments.Type == CommentTypeKey.SubString);
					c1Command51.Visible = flag;
					c1CommandLink58.Delimiter = c1Command39.Visible;
					c1Command38.Visible = !flag;
					c1Command13.Visible = !flag;
					return;

				default:
					c1CommandMenu9.Visible = true;
					// The two zoom-style items act as a radio pair: c1Command46 is pressed only
					// when ZoomStyle is 3, and c1Command47 takes the opposite state.
					c1Command46.Pressed = (myDoc.Graph.ZoomStyle == 3);
					c1Command47.Pressed = !c1Command46.Pressed;
					c1Command42.Visible = true;
					c1Command43.Visible = true;
					// The first zoom command needs at least one saved zoom level to pop, and the
					// second only enables when the graph shows a partial range, meaning
					// PointsToGraph is neither 0 nor the full point count.
					c1Command42.Enabled = (myDoc.ZoomLevels.Count >= 1);
					c1Command73.Visible = true;
					int pointsToGraph = peGraph.PeGrid.PointsToGraph;
					c1Command43.Enabled=(pointsToGraph != 0 && pointsToGraph != peGraph.PeData.Points);
					c1Command45.Visible = true;
					c1CommandCMAddCL.Visible = true;
					if (!myDoc.Graph.HideComments)
					{
						Rectangle rectGraph = peGraph.PeFunction.GetRectGraph();
						int mouseX = peGraph.PeUserInterface.Cursor.LastMouseMove.X;
						int mouseY = peGraph.PeUserInterface.Cursor.LastMouseMove.Y;
						// A free-floating comment is offered only when comments are not hidden and
						// the last mouse position passes this bounds check against the plot
						// rectangle. The -1 subset index later tells c1Command38_Click to attach
						// the comment to a channel on axis 0.
						if (mouseX > rectGraph.Left && mouseX < rectGraph.Width && mouseY > rectGraph.Top && mouseY < rectGraph.Height)
						{
							c1CommandLink54.Delimiter = true;
							c1Command38.Visible = true;
							CommentInfo.myAddingComment = true;
							CommentInfo.mySubsetIndex = -1;
							CommentInfo.myCommentIndex = -1;
							CommentInfo.myCommentText = "";
						}
					}
					break;
			}
		}

		private void c1Command41_Click(object sender, ClickEventArgs e)
		{
			// DoEvents lets the closing context menu finish repainting before the comment change
			// and refresh.
			Application.DoEvents();
			CGraph.CComments cComments = new CGraph.CComments();
			// Turns the selected SubString comment back to Regular, then reapplies every document
			// comment to the control so that the new type shows.
			if (myDoc.Graph.GetComment(CommentInfo.myCommentIndex, ref cComments))
			{
				cComments.Type = CommentTypeKey.Regular;
				ApplyDocumentComments();
				peGraph.Refresh();
			}
		}

		private void c1Command40_Click(object sender, ClickEventArgs e)
		{
			Application.DoEvents();
			CGraph.CComments cComments = new CGraph.CComments();
			if (myDoc.Graph.GetComment(CommentInfo.myCommentIndex, ref cComments))
			{
				// Turns the selected Regular comment into a SubString comment, the opposite of
				// c1Command41_Click.
				cComments.Type = CommentTypeKey.SubString;
				ApplyDocumentComments();
				peGraph.Refresh();
			}
		}

		private void c1Command51_Click(object sender, ClickEventArgs e)
		{
			Application.DoEvents();
			// All annotation arrays in the control are cleared first, so the entries left after
			// removal are rebuilt from scratch. DirtyFlag is set even when RemoveComment returns
			// false.
			peGraph.PeAnnotation.Graph.Axis.Clear();
			peGraph.PeAnnotation.Graph.X.Clear();
			peGraph.PeAnnotation.Graph.Y.Clear();
			peGraph.PeAnnotation.Graph.TextLocation.Clear();
			peGraph.PeAnnotation.Graph.Type.Clear();
			peGraph.PeAnnotation.Graph.Color.Clear();
			peGraph.PeAnnotation.Graph.Text.Clear();
			if (myDoc.Graph.RemoveComment(CommentInfo.myCommentIndex))
			{
				ApplyDocumentComments();
				peGraph.Refresh();
			}
			DirtyFlag = true;
		}

		private void c1Command38_Click(object sender, ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				DialogResult dialogResult = default(DialogResult);
				int mouseX = peGraph.PeUserInterface.Cursor.LastMouseMove.X;
				int mouseY = peGraph.PeUserInterface.Cursor.LastMouseMove.Y;
				// The dialog receives CommentInfo by ref and the mouse position, and it edits
				// myAddingComment and myCommentText, which the code below reads after OK.
				CommentsForm commentsForm = new CommentsForm(ref CommentInfo, mouseX, mouseY, Width);
				commentsForm.Owner = this;
				// Realtime top-most mode is turned off while the modal dialog is open, so the
				// dialog is not hidden behind a top-most window, and is turned back on afterwards.
				Preferences.PrefsSingleton.RealtimeTopMostOff();
				dialogResult = commentsForm.ShowDialog();
				Preferences.PrefsSingleton.RealtimeTopMostOn();
				((Component)commentsForm).Dispose();
				Application.DoEvents();
				if (dialogResult == DialogResult.OK)
				{
					if (CommentInfo.myAddingComment)
					{
						if (CommentInfo.myCommentText.Length > 0)
						{
							int loggerIndex = int.MinValue;
							int channelIndex = int.MinValue;
							// A subset index of -1 means the comment was started on empty plot
							// area. It is then tied to the first logger and channel found on axis
							// 0 (loggers first, then channels), and it is dropped if no channel
							// uses axis 0.
							if (CommentInfo.mySubsetIndex == -1)
							{
								double graphX = 0.0;
								double graphY = 0.0;
								int axisNumber = 0;
								int subsetNumber = int.MinValue;
								for (int i = 0; i < myDoc.NumberOfLoggers; i++)
								{
									for (int j = 0; j < myDoc.Logger[i].NumberOfChannels; j++)
									{
										if (myDoc.Logger[i].Channel[j].GetAxisNumber() == axisNumber)
										{
											loggerIndex = i;
											channelIndex = j;
											subsetNumber = myDoc.Logger[i].Channel[j].GetSubsetNumber();
											break;
										}
									}
									if (subsetNumber != int.MinValue)
									{
										break;
									}
								}
								if (subsetNumber != int.MinValue)
								{
									Rectangle rectGraph = peGraph.PeFunction.GetRectGraph();
									SizeF textSize = Text2Length(CommentInfo.myCommentText, myDoc.Graph.FontLegendAxes);
									// Clamps the anchor so the measured text box fits inside the
									// plot; for example, with a 400-pixel plot height, a text
									// height of 20 and mouseY 395, the anchor becomes 380.
									mouseY = (int)Math.Min((float)mouseY, rectGraph.Height - textSize.Height);
									mouseX = (int)Math.Min((float)mouseX, rectGraph.Width - textSize.Width);
									Api.PEconvpixeltograph(peGraph.PeSpecial.HObject, ref axisNumber, ref mouseX, ref mouseY, ref graphX, ref graphY, 0, 0, 0);
									myDoc.Graph.AddGraphComment(loggerIndex, channelIndex, CommentInfo.myCommentText, graphX, graphY);
								}
							}
							else if (myDoc.LocateSubSetInfo(CommentInfo.mySubsetIndex, ref loggerIndex, ref channelIndex))
							{
								double graphX = 0.0;
								double graphY = 0.0;
								int axisNumber = myDoc.Logger[loggerIndex].Channel[channelIndex].GetAxisNumber();
								Rectangle rectGraph2 = peGraph.PeFunction.GetRectGraph();
								SizeF size = Text2Length(CommentInfo.myCommentText, myDoc.Graph.FontLegendAxes);
								// For a data-point comment the anchor is moved 10 pixels down from
								// the mouse before the same clamping.
								mouseY = (int)Math.Min((float)(mouseY + 10), rectGraph2.Height - size.Height);
								mouseX = (int)Math.Min((float)mouseX, rectGraph2.Width - size.Width);
								Api.PEconvpixeltograph(peGraph.PeSpecial.HObject, ref axisNumber, ref mouseX, ref mouseY, ref graphX, ref graphY, 0, 0, 0);
								string xText = graphX.ToString();
								string yText = graphY.ToString();
								// Graph coordinates use two decimals, and the culture's currency
								// decimal separator is replaced by a period, so under a comma
								// culture 12,50 becomes 12.50.
								xText = graphX.ToString("F2");
								yText = graphY.ToString("F2");
								NumberFormatInfo currentInfo = NumberFormatInfo.CurrentInfo;
								xText = xText.Replace(currentInfo.CurrencyDecimalSeparator, ".");
								yText = yText.Replace(currentInfo.CurrencyDecimalSeparator, ".");
								// The stored text begins with |H, then the X and Y graph position,
								// then the user's text, all separated by pipes, and it is added as
								// a SubString comment at the one-based point X.
								CommentInfo.myCommentText = string.Format("|H{0}|{1}|{2}", xText, yText, CommentInfo.myCommentText);
								myDoc.Graph.AddComment(loggerIndex, channelIndex, CommentInfo.myCommentText, CommentInfo.myCommentPointX, 
									CommentTypeKey.SubString, 305);
							}
						}
					}
					else
					{
						// When an existing comment is edited down to empty text, it is deleted
						// through the delete handler, and the TransferComments call below is
						// skipped.
						if (CommentInfo.myCommentText.Length == 0)
						{
							c1Command51_Click(sender, e);
							return;
						}
						CGraph.CComments cComments = new CGraph.CComments();
						// The text is written only when it differs; TransferComments then runs in
						// either case.
						if (myDoc.Graph.GetComment(CommentInfo.myCommentIndex, ref cComments) && cComments.Text != CommentInfo.myCommentText)
						{
							cComments.Text = CommentInfo.myCommentText;
						}
					}
					TransferComments();
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}

		/// <summary>
		/// Marks the document as changed and pushes its comments to the control. TextDodge is 2
		/// only for this apply-and-refresh pass and is set back to 0 afterwards.
		/// </summary>
		private void TransferComments()
		{
			DirtyFlag = true;
			peGraph.PeAnnotation.Graph.TextDodge = 2;
			ApplyDocumentComments();
			peGraph.Refresh();
			peGraph.PeAnnotation.Graph.TextDodge = 0;
		}

		private void ChangeUnit_Click(object sender, ClickEventArgs e)
		{
			try
			{
				Application.DoEvents();
				// Reads the comments back from the control into the document before the
				// preferences dialog opens, so that any dialog changes start from the current
				// comment state.
				RefreshDocumentComments();
				Cursor = Cursors.AppStarting;
				GraphPreferences graphPreferences = new GraphPreferences(ref myDoc, ACR.PRIVONO.TRPublic.GraphSettingsControl.GraphSettingsTabKey.DisplayAttributes);
				graphPreferences.Owner = this;
				// The refresh handlers are attached only while the modal dialog is open and
				// detached before Dispose, so the disposed dialog keeps no references to this
				// form.
				graphPreferences.DataChanges_Required += RefreshGraphDATAAfterPreferences;
				graphPreferences.UIChanges_Required += RefreshGraphUIAfterPreferences;
				Cursor = Cursors.Default;
				Preferences.PrefsSingleton.RealtimeTopMostOff();
				graphPreferences.ShowDialog();
				Preferences.PrefsSingleton.RealtimeTopMostOn();
				Application.DoEvents();
				graphPreferences.DataChanges_Required -= RefreshGraphDATAAfterPreferences;
				graphPreferences.UIChanges_Required -= RefreshGraphUIAfterPreferences;
				((Component)graphPreferences).Dispose();
				GC.Collect();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}

		private void c1Command13_Click(object sender, ClickEventArgs e)
		{
			int loggerIndex = 0;
			int channelIndex = 0;
			try
			{
				if (myDoc.LocateSubSetInfo(CommentInfo.mySubsetIndex, ref loggerIndex, ref channelIndex))
				{
					int mouseX = peGraph.PeUserInterface.Cursor.LastMouseMove.X;
					int mouseY = peGraph.PeUserInterface.Cursor.LastMouseMove.Y;
					double graphX = 0.0;
					double graphY = 0.0;
					int axisNumber = myDoc.Logger[loggerIndex].Channel[channelIndex].GetAxisNumber();
					Rectangle rectGraph = peGraph.PeFunction.GetRectGraph();
					// Reads the engineering value at the one-based comment point by converting it
					// to a zero-based index.
					float pointValue = (float)myDoc.Logger[loggerIndex].Channel[channelIndex].engDataSet[(int)CommentInfo.myCommentPointX - 1];
					string format = "F" + myDoc.Graph.GraphAxis[axisNumber].AxisPrecision;
					// The date, time, value and unit string is measured only to keep its box
					// inside the plot; the comment stored below holds just the converted |H X|Y|
					// position and uses the ModifiedByMouse type.
					string text = "" + DateTime.UtcNow.ToLocalTime().ToShortDateString() + " " + DateTime.UtcNow.ToLocalTime().ToLongTimeString() + " : " + pointValue.ToString(format) + myDoc.Graph.GraphAxis[axisNumber].AxisSubUnitSymbol;
					SizeF size = Text2Length(text, myDoc.Graph.FontLegendAxes);
					mouseY = (int)Math.Min((float)mouseY, rectGraph.Height - size.Height);
					mouseX = (int)Math.Min((float)mouseX, rectGraph.Width - size.Width);
					Api.PEconvpixeltograph(peGraph.PeSpecial.HObject, ref axisNumber, ref mouseX, ref mouseY, ref graphX, ref graphY, 0, 0, 0);
					string xText = graphX.ToString();
					string yText = graphY.ToString();
					xText = graphX.ToString("F2");
					yText = graphY.ToString("F2");
					NumberFormatInfo currentInfo = NumberFormatInfo.CurrentInfo;
					xText = xText.Replace(currentInfo.CurrencyDecimalSeparator, ".");
					yText = yText.Replace(currentInfo.CurrencyDecimalSeparator, ".");
					text = string.Format("|H{0}|{1}|", xText, yText);
					myDoc.Graph.AddComment(loggerIndex, channelIndex, text, CommentInfo.myCommentPointX, 
						CommentTypeKey.ModifiedByMouse, 305);
					TransferComments();
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}

		private void peGraph_MouseDown(object sender, MouseEventArgs e)
		{
			// Any mouse press on the graph clears IsDateTimeZoom, so a later zoom-in event goes
			// through AdjustZoomInInformation unless something sets the flag again.
			IsDateTimeZoom = false;
		}

		private void peGraph_SizeChanged(object sender, EventArgs e)
		{
		}

		private void peGraph_PeHorzScroll(object sender, Gigasoft.ProEssentials.EventArg.ScrollEventArgs e)
		{
			// Saves the new scroll position and visible point count in the document before the X
			// grid lines are rebuilt from them.
			myDoc.Graph.ZoomHorScrollPos = peGraph.PeUserInterface.Scrollbar.HorzScrollPos;
			myDoc.Graph.ZoomPointsToGraph = peGraph.PeUserInterface.Scrollbar.PointsToGraph;
			ApplyDocumentAxesProperties(GraphForm.GraphAxesConfiguration.XAXISGRIDLINES);
			if (peGraph.PeUserInterface.Allow.Zooming == AllowZooming.Horizontal)
			{
				ApplyDocumentAxesProperties(GraphForm.GraphAxesConfiguration.AXESSCALING);
			}
			// For each axis, from last to first, the graph's current zoom Y range is fixed as the
			// manual range and copied into the document, so the axis keeps that range after
			// redraws and when saved.
			for (int axisIndex = myDoc.Graph.GetNumberOfAxes() - 1; axisIndex >= 0; axisIndex--)
			{
				peGraph.PeGrid.WorkingAxis = axisIndex;
				peGraph.PeGrid.Configure.ManualMaxY = peGraph.PeGrid.Zoom.MaxY;
				peGraph.PeGrid.Configure.ManualMinY = peGraph.PeGrid.Zoom.MinY;
				myDoc.Graph.GraphAxis[axisIndex].AxisZoomMaxY = peGraph.PeGrid.Configure.ManualMaxY;
				myDoc.Graph.GraphAxis[axisIndex].AxisZoomMinY = peGraph.PeGrid.Configure.ManualMinY;
			}
			ApplyDocumentAxesProperties(GraphForm.GraphAxesConfiguration.YAXESGRIDLINES);
			SynchronizeMenuToolbar(GraphForm.GraphMenuArea.ROOT);
			StartTabularAreaThreads();
			DirtyFlag = true;
			peGraph.Refresh();
		}

		/// <summary>
		/// Records the zoom state being left. It is called at the start of peGraph_PeZoomIn, before
		/// the document's zoom fields are overwritten, so it saves the previous view.
		/// </summary>
		private void PushZoomStack()
		{
            CFileFrame.ZoomStruct zoomStruct;

            // If the top entry already has the graph's current point count and scroll position,
            // nothing is pushed, which keeps repeated zooms from stacking identical levels.
            if (myDoc.ZoomLevels.Count > 0)
			{
				zoomStruct = (CFileFrame.ZoomStruct)myDoc.ZoomLevels.Peek();
				if (zoomStruct.pointsX == peGraph.PeGrid.PointsToGraph && zoomStruct.positionX == peGraph.PeUserInterface.Scrollbar.HorzScrollPos)
				{
					return;
				}
			}
			CFileFrame.ZoomStruct item = new CFileFrame.ZoomStruct(true);
			item.pointsX = myDoc.Graph.ZoomPointsToGraph;
			item.positionX = myDoc.Graph.ZoomHorScrollPos;
			// Stores one entry per axis, last axis first, holding the axis unit number and the
			// zoomed Y min and max already kept in the document.
			for (int axisIndex = myDoc.Graph.GetNumberOfAxes() - 1; axisIndex >= 0; axisIndex--)
			{
				peGraph.PeGrid.WorkingAxis = axisIndex;
				CFileFrame.ZoomAxesStruct zoomAxesStruct = default(CFileFrame.ZoomAxesStruct);
				zoomAxesStruct.axisUnit = myDoc.Graph.GraphAxis[axisIndex].AxisUnitNumber;
				zoomAxesStruct.yMax = myDoc.Graph.GraphAxis[axisIndex].AxisZoomMaxY;
				zoomAxesStruct.yMin = myDoc.Graph.GraphAxis[axisIndex].AxisZoomMinY;
				item.zoomAxes.Add(zoomAxesStruct);
			}
			myDoc.ZoomLevels.Push(item);
		}

		private void peGraph_PeZoomIn(object sender, EventArgs e)
		{
			PushZoomStack();
			// AdjustZoomInInformation runs only when IsDateTimeZoom is false, and a mouse press on
			// the graph resets that flag.
			if (!IsDateTimeZoom)
			{
				AdjustZoomInInformation();
			}
			ApplyDocumentAxesProperties(GraphForm.GraphAxesConfiguration.XAXISGRIDLINES);
			myDoc.Graph.ZoomPointsToGraph = peGraph.PeGrid.PointsToGraph;
			myDoc.Graph.ZoomHorScrollPos = peGraph.PeUserInterface.Scrollbar.HorzScrollPos;
			if (peGraph.PeUserInterface.Allow.Zooming == AllowZooming.Horizontal)
			{
				ApplyDocumentAxesProperties(GraphForm.GraphAxesConfiguration.AXESSCALING);
			}
			for (int axisIndex = myDoc.Graph.GetNumberOfAxes() - 1; axisIndex >= 0; axisIndex--)
			{
				peGraph.PeGrid.WorkingAxis = axisIndex;
				peGraph.PeGrid.Configure.ManualMaxY = peGraph.PeGrid.Zoom.MaxY;
				peGraph.PeGrid.Configure.ManualMinY = peGraph.PeGrid.Zoom.MinY;
				myDoc.Graph.GraphAxis[axisIndex].AxisZoomMaxY = peGraph.PeGrid.Configure.ManualMaxY;
				myDoc.Graph.GraphAxis[axisIndex].AxisZoomMinY = peGraph.PeGrid.Configure.ManualMinY;
			}
			ApplyDocumentAxesProperties(GraphForm.GraphAxesConfiguration.YAXESGRIDLINES);
			SynchronizeMenuToolbar(GraphForm.GraphMenuArea.ROOT);
			StartTabularAreaThreads();
			DirtyFlag = true;
		}

		private void peGraph_PeZoomOut(object sender, EventArgs e)
		{
			// Resetting to scroll position 1 and the full point count shows the whole data set.
			// Every axis is marked scale-dirty before the scaling pass and the two grid-line
			// passes.
			myDoc.Graph.ZoomHorScrollPos = 1;
			myDoc.Graph.ZoomPointsToGraph = peGraph.PeData.Points;
			peGraph.PeUserInterface.Scrollbar.HorzScrollPos = 1;
			peGraph.PeUserInterface.Scrollbar.PointsToGraph = peGraph.PeData.Points;
			SynchronizeMenuToolbar(GraphForm.GraphMenuArea.ROOT);
			for (int i = 0; i < myDoc.Graph.GetNumberOfAxes(); i++)
			{
				myDoc.Graph.GraphAxis[i].AxisScaleDirty = true;
			}
			ApplyDocumentAxesProperties(GraphForm.GraphAxesConfiguration.AXESSCALING);
			ApplyDocumentAxesProperties(GraphForm.GraphAxesConfiguration.YAXESGRIDLINES);
			ApplyDocumentAxesProperties(GraphForm.GraphAxesConfiguration.XAXISGRIDLINES);
		}

		private void peGraph_PeCustomGridNumber(object sender, CustomGridNumberEventArgs e)
		{
			CustomGridNumberEventArgs customGridNumberEventArgs = e;
			double numberValue = e.NumberValue;
			// Formats each grid label with its axis precision; for example, precision 2 turns
			// 3.14159 into 3.14.
			customGridNumberEventArgs.NumberString = numberValue.ToString("F" + myDoc.Graph.GraphAxis[e.AxisIndex].AxisPrecision.ToString());
		}

		/// <summary>
		/// Turns a graph X point into a sample time by adding back the samples removed by each
		/// Normal gap it lies past, then returning start time plus DeltaX seconds times the
		/// adjusted point.
		/// </summary>
		private bool AdjustXPointToGaps(double xPoint, ref DateTime loggerSampleTime)
		{
			bool result = false;
			CGraph.GapStruct gap = default(CGraph.GapStruct);
			for (int i = 0; i < myDoc.Graph.NumberOfGraphGaps; i++)
			{
				myDoc.Graph.GetGraphGap(i, ref gap);
				// Gaps are checked in order against the already-shifted xPoint, and result is
				// reset for each gap passed, so the return value tells whether the last gap passed
				// is a Normal gap whose window, offset + MAXGRAPHGAPINDELTAS, contains the point.
				if (xPoint > gap.OffSet + 1.0)
				{
					result = false;
					if (gap.Type == GapTypeKey.Normal && xPoint < gap.OffSet + myDoc.Graph.MAXGRAPHGAPINDELTAS)
					{
						result = true;
					}
					if (gap.Type == GapTypeKey.Normal)
					{
						xPoint += gap.DeltasRemoved;
					}
				}
			}
			// Example: with DeltaX 60, one Normal gap at offset 10 removing 5 deltas, and xPoint
			// 20, the point becomes 25 and the time is start plus 1500 seconds.
			loggerSampleTime = myDoc.Graph.GetGraphStartTime().AddSeconds(myDoc.Graph.GetDeltaX() * xPoint);
			return result;
		}

		/// <summary>
		/// Converts a gap offset into a scroll index by subtracting the removed deltas of each
		/// Normal gap with a smaller offset. Every gap is compared with the original offset: for
		/// offset 30 with gaps at 10 removing 5 and at 20 removing 3, the result is 22.
		/// </summary>
		private double GapOffset2ScrollIndex(double GapOffset)
		{
			double result = GapOffset;
			CGraph.GapStruct gap = default(CGraph.GapStruct);
			for (int i = 0; i < myDoc.Graph.NumberOfGraphGaps; i++)
			{
				myDoc.Graph.GetGraphGap(i, ref gap);
				if (GapOffset > gap.OffSet && gap.Type == GapTypeKey.Normal)
				{
					result -= gap.DeltasRemoved;
				}
			}
			return result;
		}
	}
}
