/*
 * Reads and edits two C1FlexGrid tables on the graph settings control: an axes grid and a lines
 * grid. The public readers turn one axes-grid row into typed axis settings, mapping text cells to
 * list positions through '|'-separated choice strings. The handlers load localized captions, open
 * color and font dialogs and write the choices back into button back colors, text box fonts or
 * grid cell styles. They also cancel grid edits in BeforeEdit, depending on the row kind and the
 * scale mode. The boolean mode field switches between two layouts of the lines grid, which changes
 * how rows are found and which cells may be edited, and most methods report caught exceptions
 * through the preferences error prompt instead of rethrowing.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace ACR.PRIVONO.TRPublic.GraphSettingsControl
{
	/// <summary>
	/// User Interface object for changing graph settings.
	/// </summary>
	public partial class GraphSettingsUC : System.Windows.Forms.UserControl
	{
        #region -- Public functions --
        // Public function to gain AxesGrid data
        public bool GetRowFromAxesGrid(int nRow, ref int AxisUnitNumber, ref int AxisSubUnitNumber, ref GraphAxisPlotStyle AxisPlotStyle, ref int AxisPrecision, ref AxisScale AxisAutoScale, ref float AxisScaleMax, ref float AxisScaleMin)
        {
            // The result stays true on every path, including after a caught exception; ref
            // arguments assigned before such an exception keep their new values and the rest keep
            // the caller's values.
            bool bRetVal = true;
            try
            {
                // Data index 0 reads grid row 1, so a caller that already holds a grid row must
                // subtract one first, as GetRowFromAxesGridByUnitNumber does.
                nRow++; // +1 Because AxesGrid has a header row
                AxisUnitNumber = (int)c1FlexGridAxes[nRow, "UNITNUMBER"];
                // SUBUNITSTRING holds the row's choices separated by '|', and SUBUNIT holds the
                // chosen text; the position is found by comparing trimmed text.
                string[] splitStrings = c1FlexGridAxes[nRow, "SUBUNITSTRING"].ToString().Split('|');
                // The sub-unit number is 1-based and falls back to 1 when no choice matches; with
                // choices "a | b" and SUBUNIT "b", the result is 2.
                AxisSubUnitNumber = 1;
                for (int i = 0; i < splitStrings.Length; i++)
                {
                    if (splitStrings[i].Trim() == c1FlexGridAxes[nRow, "SUBUNIT"].ToString().Trim())
                    {
                        AxisSubUnitNumber = i + 1;
                        break;
                    }
                }
                AxisPlotStyle = (GraphAxisPlotStyle)c1FlexGridAxes[nRow, "STYLE"];
                // Unlike the sub-unit, the precision is a 0-based position in sAxesPrecision; with
                // a list "a|b|c" and cell text "b" it becomes 1, and unmatched text keeps the
                // default 2.
                AxisPrecision = 2;
                string[] splitPrecStrings = sAxesPrecision.Split('|');
                for (int i = 0; i < splitPrecStrings.Length; i++)
                {
                    if (splitPrecStrings[i].Trim() == c1FlexGridAxes[nRow, "PRECISION"].ToString().Trim())
                    {
                        AxisPrecision = i;
                        break;
                    }
                }
                // Limits are read only for Manual scale, and the cells are unboxed directly as
                // float, so they must hold float values.
                AxisAutoScale = (AxisScale)c1FlexGridAxes[nRow, "SCALE"];
                if (AxisAutoScale == AxisScale.Manual)
                {
                    AxisScaleMax = (float)c1FlexGridAxes[nRow, "MAX"];
                    AxisScaleMin = (float)c1FlexGridAxes[nRow, "MIN"];
                    // Equal limits give an empty range, so the axis falls back to Auto while both
                    // limits keep that value; MAX 5 and MIN 5 return Auto with 5 and 5.
                    if (AxisScaleMax == AxisScaleMin)
                        AxisAutoScale = AxisScale.Auto;
                }
                else
                    AxisScaleMax = AxisScaleMin = 0f;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
            return bRetVal;
        }
        //
        //GetRowFromAxesGridByUnitnumber is different in that the passed in
        //paramater is the Axis-UNIT in UNITNUMBER, not the row of the grid
        //
        public bool GetRowFromAxesGridByUnitNumber(int AxisUnitNumber, ref int AxisSubUnitNumber, ref GraphAxisPlotStyle AxisPlotStyle, ref int AxisPrecision, ref AxisScale AxisAutoScale, ref float AxisScaleMax, ref float AxisScaleMin)
        {
            // The method returns false, with every ref argument untouched, when no row carries the
            // unit number.
            bool bRetVal = false;
            // The scan is linear and stops at the first match, so a unit number that appears on
            // several rows always resolves to the topmost one.
            for (int i = 1; i < c1FlexGridAxes.Rows.Count; i++)
            { // i = 1 because AxesGrid has a header row
                if ((int)c1FlexGridAxes[i, "UNITNUMBER"] == AxisUnitNumber)
                {
                    // The method passes i - 1 because GetRowFromAxesGrid adds the header offset
                    // back; the unit number is overwritten with the same value, and the called
                    // method's result is not used.
                    GetRowFromAxesGrid(i - 1, ref AxisUnitNumber, ref AxisSubUnitNumber, ref AxisPlotStyle, ref AxisPrecision, ref AxisAutoScale, ref AxisScaleMax, ref AxisScaleMin);
                    bRetVal = true;
                    break;
                }
            }
            return bRetVal;
        }
        // Clear grid data
        public void ClearTables()
        {
            try
            {
                // Before the rows are cleared, the collapsed state of each node row is stored in
                // row order, indexed by a count of nodes rather than by row number; an index past
                // the end of alTreeNodesStatus throws and is caught below, and then the grids are
                // not cleared.
                if (mode)
                { // S/W mode
                    // Collect nodes
                    int iColl = 0;
                    for (int i = 0; i < c1FlexGridLines.Rows.Count; i++)
                    {
                        if (c1FlexGridLines.Rows[i].IsNode)
                            alTreeNodesStatus[iColl++] = c1FlexGridLines.Rows[i].Node.Collapsed;
                    }
                }
                // The node states must be captured before these calls, because Clear removes the
                // rows they are read from; PrepareGrids then rebuilds both grids.
                c1FlexGridAxes.Clear();
                c1FlexGridLines.Clear();
                PrepareGrids();
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }

        }
        #endregion


		// User Interface handling
		#region -- User I/F Handlers --
		private void UpdateUI()
		{
            try
            {
                // Each resource key matches the control's own name and is looked up in the culture
                // Preferences.CI, so renaming a control also needs its resource entry renamed.
                tabStyles.Text = Preferences.RM.GetString("tabStyles", Preferences.CI);
                tabGeneral.Text = Preferences.RM.GetString("tabGeneral", Preferences.CI);
                tabFonts.Text = Preferences.RM.GetString("tabFonts", Preferences.CI);
                tabColor.Text = Preferences.RM.GetString("tabColor", Preferences.CI);
                tabLines.Text = Preferences.RM.GetString("tabLines", Preferences.CI);
                tabAxis.Text = Preferences.RM.GetString("tabAxis", Preferences.CI);
                checkComments.Text = Preferences.RM.GetString("checkComments", Preferences.CI);
                checkGridInFront.Text = Preferences.RM.GetString("checkGridInFront", Preferences.CI);
                checkMark.Text = Preferences.RM.GetString("checkMark", Preferences.CI);
                checkDataShadows.Text = Preferences.RM.GetString("checkDataShadows", Preferences.CI);
                checkYAxis.Text = Preferences.RM.GetString("checkYAxis", Preferences.CI);
                checkBoxLogo.Text = Preferences.RM.GetString("checkBoxLogo", Preferences.CI);
                buttonLogoBrowse.Text = Preferences.RM.GetString("buttonLogoBrowse", Preferences.CI);
                groupBoxGridLines.Text = Preferences.RM.GetString("groupBoxGridLines", Preferences.CI);
                groupBoxViewingStyle.Text = Preferences.RM.GetString("groupBoxViewingStyle", Preferences.CI);
                groupBoxBorderStyle.Text = Preferences.RM.GetString("groupBoxBorderStyle", Preferences.CI);
                groupBoxZoomStyle.Text = Preferences.RM.GetString("groupBoxZoomStyle", Preferences.CI);
                groupBoxLegend.Text = Preferences.RM.GetString("groupBoxLegend", Preferences.CI);
                radioGridNone.Text = Preferences.RM.GetString("radioGridNone", Preferences.CI);
                radioGridY.Text = Preferences.RM.GetString("radioGridY", Preferences.CI);
                radioGridX.Text = Preferences.RM.GetString("radioGridX", Preferences.CI);
                radioGridBoth.Text = Preferences.RM.GetString("radioGridBoth", Preferences.CI);
                radioStyleMonoPlusSymbol.Text = Preferences.RM.GetString("radioStyleMonoPlusSymbol", Preferences.CI);
                radioStyleMono.Text = Preferences.RM.GetString("radioStyleMono", Preferences.CI);
                radioStyleColor.Text = Preferences.RM.GetString("radioStyleColor", Preferences.CI);
                radioBorderInset.Text = Preferences.RM.GetString("radioBorderInset", Preferences.CI);
                radioBorderShadow.Text = Preferences.RM.GetString("radioBorderShadow", Preferences.CI);
                radioBorderThin.Text = Preferences.RM.GetString("radioBorderThin", Preferences.CI);
                radioBorderNone.Text = Preferences.RM.GetString("radioBorderNone", Preferences.CI);
                radioZoomBox.Text = Preferences.RM.GetString("radioZoomBox", Preferences.CI);
                radioZoomHorz.Text = Preferences.RM.GetString("radioZoomHorz", Preferences.CI);
                radioLegendBottom.Text = Preferences.RM.GetString("radioLegendBottom", Preferences.CI);
                radioLegendLeft.Text = Preferences.RM.GetString("radioLegendLeft", Preferences.CI);
                radioLegendNone.Text = Preferences.RM.GetString("radioLegendNone", Preferences.CI);
                radioLegendRight.Text = Preferences.RM.GetString("radioLegendRight", Preferences.CI);
                radioLegendTop.Text = Preferences.RM.GetString("radioLegendTop", Preferences.CI);
                lblLineType.Text = Preferences.RM.GetString("lblLineType", Preferences.CI);

                lblSubTitle.Text = Preferences.RM.GetString("lblSubTitle", Preferences.CI);
                lblMainTitle.Text = Preferences.RM.GetString("lblMainTitle", Preferences.CI);

                lblXDiv.Text = Preferences.RM.GetString("lblXDiv", Preferences.CI);
                lblYDiv.Text = Preferences.RM.GetString("lblYDiv", Preferences.CI);
                lblLegend.Text = Preferences.RM.GetString("lblLegend", Preferences.CI);
                lblSubTitle2.Text = Preferences.RM.GetString("lblSubTitle2", Preferences.CI);
                lblMainTitle2.Text = Preferences.RM.GetString("lblMainTitle2", Preferences.CI);
                lblShadowColor.Text = Preferences.RM.GetString("lblShadowColor", Preferences.CI);
                lblAxesAndGridlines.Text = Preferences.RM.GetString("lblAxesAndGridlines", Preferences.CI);
                lblTextColor.Text = Preferences.RM.GetString("lblTextColor", Preferences.CI);
                lblDeskBackground.Text = Preferences.RM.GetString("lblDeskBackground", Preferences.CI);
                lblGraphBackground.Text = Preferences.RM.GetString("lblGraphBackground", Preferences.CI);
                lblTableBack.Text = Preferences.RM.GetString("lblTableBack", Preferences.CI);
                lblTableFore.Text = Preferences.RM.GetString("lblTableFore", Preferences.CI);
                groupBox1.Text = Preferences.RM.GetString("groupBox1", Preferences.CI);
                groupBox2.Text = Preferences.RM.GetString("groupBox2", Preferences.CI);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
		}

		private void comboLineType_DrawItem(object sender, DrawItemEventArgs e)
		{
			// The preview pen uses the color currently shown on the axis/grid color button, so a
			// new color there shows up the next time the combo items are drawn. The pen is created
			// outside the try block so that finally can dispose it.
			Pen pen = new Pen(buttonAxisGridColor.BackColor);
			try
			{
				int nPenEndX = 1;
				// The line runs across the vertical middle of the item from x = 1 to the item
				// width; for bounds with top 20 and height 16, it is drawn at y = 28.
				Point Start = new Point(nPenEndX, e.Bounds.Top + e.Bounds.Height / 2);
				Point End = new Point(e.Bounds.Width, e.Bounds.Top + e.Bounds.Height / 2);

				pen.Width = 1.0F;
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
				// Index 1 draws a 3-pixel line, 2 a 3-on 3-off dash, and 3 an 18-on 6-off dash.
				// Index 0, and any other index including -1 when no item is drawn, keeps the solid
				// 1-pixel default; dash lengths scale with pen width, which is 1 for both dashed
				// styles.
				switch (e.Index)
				{
					case 1:
						pen.Width = 3.0F;
						break;
					case 2:
						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
						pen.DashPattern = new float[] { 3.0F, 3.0F };
						break;
					case 3:						
						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
						pen.DashPattern = new float[] { 18.0F, 6.0F };
						break;
				}
				// The background, including any selection highlight, is painted first so the
				// sample line is drawn on top of it.
				e.DrawBackground();
				e.Graphics.DrawLine(pen, Start, End);
			}
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
			finally
			{
				if (pen != null)
					pen.Dispose();
			}
		}

		private void setFloodCellColor(int nRow, int nCol, Color cBkgColor)
		{
            try
            {
                // StyleNew gives this single cell its own style, so the back color changes that
                // cell only and not the column or grid style.
                c1FlexGridLines.GetCellRange(nRow, nCol).StyleNew.BackColor = cBkgColor;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
		}

        /// <summary>
        /// There is no try block here, so exceptions reach the caller;
        /// c1FlexGridLines_CellButtonClick catches them.
        /// </summary>
        private Color getFloodCellColor(int nRow, int nCol)
        {
            return c1FlexGridLines.GetCellRange(nRow, nCol).StyleNew.BackColor;
        }

		/// <summary>
		/// The method returns the incoming color unchanged when the dialog is cancelled or throws,
		/// so callers can assign the result without checking it.
		/// </summary>
		private Color colorDiag(Color myColor)
		{
			try
			{
				ColorDialog cPalette = new ColorDialog();

				cPalette.AllowFullOpen = true;
				cPalette.ShowHelp = true;
				cPalette.Color = myColor;

				if (cPalette.ShowDialog() == DialogResult.OK)
				{
					myColor = cPalette.Color;
				}
				cPalette.Dispose();
			}
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
			return myColor;
		}

		/// <summary>
		/// Each color button's BackColor is both the visible swatch and the stored value; for
		/// example, comboLineType_DrawItem reads buttonAxisGridColor.BackColor.
		/// </summary>
		private void buttonGraphBgColor_Click(object sender, System.EventArgs e)
		{
			try
			{
				buttonGraphBgColor.BackColor = colorDiag(buttonGraphBgColor.BackColor);
			}
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
		}

		private void buttonDeskBgColor_Click(object sender, System.EventArgs e)
		{
			try
			{
				buttonDeskBgColor.BackColor = colorDiag(buttonDeskBgColor.BackColor);
			}
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
		}

		private void buttonTextColor_Click(object sender, System.EventArgs e)
		{
			try
			{
				buttonTextColor.BackColor = colorDiag(buttonTextColor.BackColor);
			}
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
		}

		/// <summary>
		/// Changing this color also changes the pen used for the line type previews.
		/// </summary>
		private void buttonAxisGridColor_Click(object sender, System.EventArgs e)
		{
			try
			{
				buttonAxisGridColor.BackColor = colorDiag(buttonAxisGridColor.BackColor);
			}
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
		}

		private void buttonShadowColor_Click(object sender, System.EventArgs e)
		{
			try
			{
				buttonShadowColor.BackColor = colorDiag(buttonShadowColor.BackColor);
			}
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
		}

		private void buttonDTForeColor_Click(object sender, System.EventArgs e)
		{
			try
			{
				buttonDTForeColor.BackColor = colorDiag(buttonDTForeColor.BackColor);
			}
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
		}

		private void buttonDTBackColor_Click(object sender, System.EventArgs e)
		{
			try
			{
				buttonDTBackColor.BackColor = colorDiag(buttonDTBackColor.BackColor);
			}
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
		}

		/// <summary>
		/// The sizes offered are limited to 8 through maxSize, and color, effects and Apply are
		/// hidden. The text box font is replaced only when the user confirms with OK, and the
		/// dialog is disposed in finally on every path.
		/// </summary>
		private void fontDiag(ref TextBox txt, int maxSize)
		{
			FontDialog cFont = new FontDialog();
			try
			{
				cFont.Font = txt.Font;
				cFont.FontMustExist = true;
				cFont.AllowVectorFonts = false;
				cFont.AllowVerticalFonts = false;
				cFont.AllowScriptChange = true;
				cFont.MinSize = 8;
				cFont.MaxSize = maxSize;
				cFont.ShowColor = false;
				cFont.ShowEffects = false;
				cFont.ShowApply = false;
				if (cFont.ShowDialog() == DialogResult.OK)
					txt.Font = cFont.Font;
			}
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
			finally
			{
				cFont.Dispose();
				
			}
		}


		private void textBoxFontMainTitle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Only a right click opens the font dialog, capped at 24 points for the main
				// title. SetFontMainTitle runs even when the dialog is cancelled, and then it
				// receives the unchanged font.
				if (e.Button == MouseButtons.Right)
				{
					fontDiag(ref textBoxFontMainTitle,24);
					SetFontMainTitle(textBoxFontMainTitle.Font);
				}
				// Focus moves to lblMainTitle2 after every mouse press, so the font text box does
				// not keep focus.
				lblMainTitle2.Focus();
			}
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
		}

		private void textBoxFontSubTitle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Right)
				{
					// The subtitle font is capped at 16 points.
					fontDiag(ref textBoxFontSubTitle, 16);
					SetFontSubTitle(textBoxFontSubTitle.Font);
				}
				lblMainTitle2.Focus();
			}
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
		}

		private void textBoxFontLegends_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Right)
				{
					// The legend font is also capped at 16 points, and the result goes to
					// SetFontLegendPointAxis.
					fontDiag(ref textBoxFontLegends, 16);
					SetFontLegendPointAxis(textBoxFontLegends.Font);
				}
				lblMainTitle2.Focus();
			}
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
		}

		private void c1FlexGridLines_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
            try
            {
                // The dialog starts from the cell's current back color; cancelling writes that
                // same color back.
                Color cFloodClr = getFloodCellColor(e.Row, e.Col);
                setFloodCellColor(e.Row, e.Col, colorDiag(cFloodClr));
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
		}

		private void c1FlexGridAxes_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
            try
            {
                // The SUBUNIT editor gets a combo list built from this row's SUBUNITSTRING, so
                // each row offers its own choices. A row with no choices cannot be edited in this
                // column.
                if (e.Col == (int)c1FlexGridAxes.Cols["SUBUNIT"].Index)
                {
                    string sList = c1FlexGridAxes.GetData(e.Row, "SUBUNITSTRING").ToString();
                    if (sList.Length > 0)
                        c1FlexGridAxes.GetCellRange(e.Row, e.Col).StyleNew.ComboList = sList;
                    else
                        e.Cancel = true;
                }
                // MIN and MAX are locked only while SCALE is Auto; this check runs independently
                // of the SUBUNIT check above.
                if (e.Col == (int)c1FlexGridAxes.Cols["MIN"].Index ||
                    e.Col == (int)c1FlexGridAxes.Cols["MAX"].Index)
                {
                    AxisScale sc = (AxisScale)c1FlexGridAxes[e.Row, "SCALE"]; 
                    if (sc == AxisScale.Auto)
                    { 
                        e.Cancel=true;
                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
		}

		private void c1FlexGridLines_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
            try
            {
                // Edits are restricted only when mode is true; when it is false, every cell passes
                // through unchanged.
                if (mode)
                { // S/W mode
                    // On CHANNELSWDATA rows, the CHANNEL cell is never editable.
                    if ((RowType)c1FlexGridLines.Rows[e.Row].UserData == RowType.CHANNELSWDATA &&
                        e.Col == (int)c1FlexGridLines.Cols["CHANNEL"].Index)
                        e.Cancel = true;
                    if ((RowType)c1FlexGridLines.Rows[e.Row].UserData == RowType.CHANNELHWDATA)
                    {
                        // On CHANNELHWDATA rows, CHANNEL can be edited only when EQUATIONLIST has
                        // text, and LASTCOL is always locked.
                        if (e.Col == (int)c1FlexGridLines.Cols["CHANNEL"].Index &&
                           c1FlexGridLines[e.Row, "EQUATIONLIST"].ToString().Length == 0)
                            e.Cancel = true;
                        if (e.Col == (int)c1FlexGridLines.Cols["LASTCOL"].Index)
                            e.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
		}

        /// <summary>
        /// Converts a 1-based line number into a grid row index in place. It returns false, leaving
        /// nRow unchanged, when the number is out of range or not found.
        /// </summary>
        private bool positionLineGrid(ref int nRow)
        {
            bool bRetVal = false;
            try
            {
                // The range check uses the total row count minus the header, so it only rejects
                // numbers that could not possibly exist; the search below decides whether the
                // number actually exists.
                if (nRow < 1 || nRow > c1FlexGridLines.Rows.Count - 1)
                    return bRetVal;
                if (!mode)
                {
                    // When mode is false, the row whose NUMBER cell equals the requested number is
                    // chosen, regardless of its position.
                    for (int i = 1; i < c1FlexGridLines.Rows.Count; i++)
                    {  // skipping header row
                        if (nRow == (int)c1FlexGridLines.GetData(i, "NUMBER"))
                        {
                            nRow = i;
                            bRetVal = true;
                            break;
                        }
                    }
                }
                else
                { // S/W mode
                    int iChanCount = 0;
                    // When mode is true, only CHANNELSWDATA rows are counted. For rows 0 header, 1
                    // node, 2 CHANNELSWDATA, 3 CHANNELHWDATA and 4 CHANNELSWDATA, the number 2
                    // resolves to row 4.
                    for (int i = 0; i < c1FlexGridLines.Rows.Count; i++)
                    {
                        if ((RowType)c1FlexGridLines.Rows[i].UserData == RowType.CHANNELSWDATA)
                            if (++iChanCount == nRow)
                            {
                                nRow = i;
                                bRetVal = true;
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput);
            }
            return bRetVal;
        }
    }
	#endregion
}
