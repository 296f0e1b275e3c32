/*
 * Backs a WinForms settings panel for graphs: grid edit handlers track whether a change happened
 * and whether it touches data or only appearance, and get/set pairs move each setting in and out
 * of its control. Each StartEdit handler stores the cell value before editing, and the matching
 * SetDirtyLines or SetDirtyAxes handler compares the edited cell against it, sets dirty and raises
 * OnDirtyFlagUpdateUI or OnDirtyFlagUpdateDATA. LoadGraphSettingsUC sets default fonts, clears
 * mode and fills the line-type combo and lookup dictionaries from resource strings. SetMode later
 * switches between dialog and exported-graph layouts and prepares the grids. Most non-trivial
 * methods catch exceptions and report them through PromptErrorMsg instead of rethrowing.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Data;
using C1.Win.C1FlexGrid;
using C1.Win.C1Command;
using System.Windows.Forms;
using System.Reflection;

namespace ACR.PRIVONO.TRPublic.GraphSettingsControl
{
    public partial class GraphSettingsUC : UserControl
    {
        #region GridXXXX events

        /// <summary>
        /// Saves the value of the cell about to be edited in TempGridCell, so that SetDirtyLines
        /// can spot an edit that left the value the same and skip it.
        /// </summary>
        private void c1FlexGridLines_StartEdit(object sender, RowColEventArgs e)
        {
            try
            {
                TempGridCell = c1FlexGridLines[e.Row, e.Col];
            }
            catch (System.Exception ex)
            {
                // The exception goes no further: it is reported with this method's name and its
                // class name, and the caller continues as if the call returned normally.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name,  OutputKey.ErrorOutput );
            }
        }

        /// <summary>
        /// Decides whether a line-grid edit needs a data refresh or only a UI refresh. In the
        /// dialog (mode true), the row's RowType decides. For a software channel row, only the SHOW
        /// column counts as a data change. For a hardware channel row, every column does. Other
        /// rows, and every edit when mode is false, only refresh the UI.
        /// </summary>
        private void SetDirtyLines(object sender, RowColEventArgs e)
        {
            try
            {
                bool UpdateData = false;
                bool UpdateUI = false;
                if (mode)
                {
                    // Edits in the COLOR column never take this early return, so they always mark
                    // the control dirty, even when the cell value compares equal to the saved one.
                    if ((e as RowColEventArgs).Col != c1FlexGridLines.Cols["COLOR"].Index && c1FlexGridLines[(e as RowColEventArgs).Row, (e as RowColEventArgs).Col] == this.TempGridCell)
                        return;
                    // TempGridCell is cleared once it has been compared, so a later edit that had
                    // no StartEdit is not compared with an old value.
                    this.TempGridCell = null;
                    // Rows carry their RowType in UserData. A row without one makes this cast
                    // throw, which lands in the catch, so dirty is not set.
                    if ((RowType)c1FlexGridLines.Rows[(e as RowColEventArgs).Row].UserData == RowType.CHANNELSWDATA)
                    {
                        // Example: on a CHANNELSWDATA row, editing SHOW raises only the DATA
                        // notification, while editing COLOR raises only the UI one.
                        if ((e as RowColEventArgs).Col == c1FlexGridLines.Cols["SHOW"].Index)
                            UpdateData = true;
                        else
                            UpdateUI = true;
                    }
                    else if ((RowType)c1FlexGridLines.Rows[(e as RowColEventArgs).Row].UserData == RowType.CHANNELHWDATA)
                        UpdateData = true;
                    else
                        UpdateUI = true;
                }
                else
                    UpdateUI = true;

                // dirty is set before either notification, so it is already true when they run.
                // Each branch above sets exactly one flag, so exactly one notification follows.
                dirty = true;

                if (UpdateUI)
                    OnDirtyFlagUpdateUI(null);
                if (UpdateData)
                    OnDirtyFlagUpdateDATA(null);
            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name,  OutputKey.ErrorOutput );
            }
        }

        /// <summary>
        /// Same role as c1FlexGridLines_StartEdit, but the saved value is compared in SetDirtyAxes.
        /// </summary>
        private void c1FlexGridAxes_StartEdit(object sender, RowColEventArgs e)
        {
            try
            {
                TempGridCell = c1FlexGridAxes[e.Row, e.Col];
            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name,  OutputKey.ErrorOutput );
            }
        }

        /// <summary>
        /// Handles edits in the axes grid. Unlike SetDirtyLines, every column takes the
        /// unchanged-value return, and mode plays no part. SCALE, MAX and MIN edits keep the grid
        /// cells and m_MaxMinArray in step, where grid row r matches array element r - 1.
        /// </summary>
        private void SetDirtyAxes(object sender, RowColEventArgs e)
        {
            try
            {
                if (c1FlexGridAxes[(e as RowColEventArgs).Row, (e as RowColEventArgs).Col] == this.TempGridCell)
                    return;
                this.TempGridCell = null;
                if ((e as RowColEventArgs).Col == c1FlexGridAxes.Cols["SUBUNIT"].Index)//analog subunit changed
                    OnDirtyFlagUpdateDATA(null);
                else if ((e as RowColEventArgs).Col == c1FlexGridAxes.Cols["SCALE"].Index)//scaling changed
                {
                    // The cast assumes the SCALE cell holds an AxisScale. Any other content throws
                    // and goes to the catch before dirty is set.
                    if ((AxisScale)c1FlexGridAxes[(e as RowColEventArgs).Row, "SCALE"] == AxisScale.Manual)
                    {
                        // The guard keeps Row - 1 inside m_MaxMinArray. Example: with 3 entries,
                        // rows 1 to 3 map to elements 0 to 2, and an edit on row 4 updates nothing
                        // and raises no notification, though dirty is still set below.
                        if ((e as RowColEventArgs).Row <= m_MaxMinArray.Count)
                        {
                            // Switching back to Manual puts the last stored limits back into the
                            // MIN and MAX cells.
                            MaxMinValues mmValue = (MaxMinValues)m_MaxMinArray[(e as RowColEventArgs).Row - 1];
                            c1FlexGridAxes[(e as RowColEventArgs).Row, "MIN"] = mmValue.Min;
                            c1FlexGridAxes[(e as RowColEventArgs).Row, "MAX"] = mmValue.Max;
                            OnDirtyFlagUpdateUI(null);
                        }
                    }
                    else
                    {
                        // For non-manual scaling the MIN and MAX cells are shown as 0.
                        // m_MaxMinArray is left untouched, so the manual limits come back if the
                        // row is set to Manual again.
                        c1FlexGridAxes[(e as RowColEventArgs).Row, "MIN"] = 0;
                        c1FlexGridAxes[(e as RowColEventArgs).Row, "MAX"] = 0;
                        OnDirtyFlagUpdateUI(null);
                    }
                }
                else if ((e as RowColEventArgs).Col == c1FlexGridAxes.Cols["MAX"].Index)//max value changed
                {
                    if ((e as RowColEventArgs).Row <= m_MaxMinArray.Count)
                    {
                        MaxMinValues mmValue = (MaxMinValues)m_MaxMinArray[(e as RowColEventArgs).Row - 1];
                        // Unboxing as float requires the MAX cell to hold a float. Otherwise the
                        // cast throws, and the array and dirty flag stay unchanged.
                        mmValue.Max = (float)c1FlexGridAxes[(e as RowColEventArgs).Row, "MAX"];
                        // The changed entry is assigned back into its slot, so the array holds the
                        // new limit.
                        m_MaxMinArray[(e as RowColEventArgs).Row - 1] = mmValue;
                        OnDirtyFlagUpdateUI(null);
                    }
                }
                else if ((e as RowColEventArgs).Col == c1FlexGridAxes.Cols["MIN"].Index)//min value changed
                {
                    if ((e as RowColEventArgs).Row <= m_MaxMinArray.Count)
                    {
                        MaxMinValues mmValue = (MaxMinValues)m_MaxMinArray[(e as RowColEventArgs).Row - 1];
                        // Mirrors the MAX branch: the edited MIN cell value becomes the Min of
                        // element Row - 1.
                        mmValue.Min = (float)c1FlexGridAxes[(e as RowColEventArgs).Row, "MIN"];
                        m_MaxMinArray[(e as RowColEventArgs).Row - 1] = mmValue;
                        OnDirtyFlagUpdateUI(null);
                    }
                }
                else //any other column changed
                    OnDirtyFlagUpdateUI(null);

                // dirty is set only after the column branch finishes. So the early return, or an
                // exception in any branch, leaves dirty as it was.
                dirty = true;
            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name,  OutputKey.ErrorOutput );
            }
        }

        /// <summary>
        /// General handler for the other settings controls: any change marks the control dirty and
        /// refreshes only the UI, never the data.
        /// </summary>
        private void SetDirty(object sender, System.EventArgs e)
        {
            try
            {
                dirty = true;
                OnDirtyFlagUpdateUI(null);
            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name,  OutputKey.ErrorOutput );
            }
        }
        #endregion GridXXXX events

        #region GraphSettingsControlUC Functions

        /// <summary>
        /// Defaults come first: fonts, then mode false, then the line-style and axis lookup tables.
        /// A failure in one step skips the steps after it, because they share one try block.
        /// </summary>
        private void LoadGraphSettingsUC()
        {
            try
            {
                LoadGraphSettingsUCFont();
                mode = false;
                LoadGraphSettingsUCLineStyles();
                LoadGraphSettingsUCAxes();
            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name,  OutputKey.ErrorOutput );
            }
            return;
        }

        private void LoadGraphSettingsUCFont()
        {
            try
            {
                // Each font setter also writes the font name into its text box, so all three boxes
                // show the default Arial at 10 points.
                SetFontMainTitle(new Font("Arial", 10.0F));
                SetFontSubTitle(new Font("Arial", 10.0F));
                SetFontLegendPointAxis(new Font("Arial", 10.0F));
            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name,  OutputKey.ErrorOutput );
            }
            return;
        }

        private void LoadGraphSettingsUCLineStyles()
        {
            int i;
            try
            {
                // Four blank entries are added. GetGridLineStyle and SetGridLineStyle use the
                // combo's index as the GridLineStyle value, so the item positions 0 to 3 are what
                // carry meaning.
                comboLineType.Items.Clear();
                for (i = 0; i <= 3; ++i)
                    comboLineType.Items.Add("");

                ldGraphLineTypes = new ListDictionary();
                // The resource string is split on '|' and must give at least 12 parts. With fewer,
                // indexing throws and the dictionary keeps only the entries added so far.
                string[] astrLineTypes = Preferences.RM.GetString("strGraphLineTypes", Preferences.CI).Split('|');
                for (i = 0; i <= 11; ++i)//don't add septa and auto
                {
                    // Indexes 7 and 8 are skipped, leaving 10 entries. The resource index always
                    // equals the GraphLineType value, so the later strings stay matched to their
                    // enum values.
                    if (i <= 6 || i >= 9)
                        ldGraphLineTypes.Add((GraphLineType)i, astrLineTypes[i]);
                }
            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name,  OutputKey.ErrorOutput );
            }
        }

        //axes plotting styles and axes max/min scaling
        private void LoadGraphSettingsUCAxes()
        {
            string[] astrAxes;
            int i;
            try
            {
                //Initialize the precision strings (for instance, to get 5 decimal places =>  "0.00000")
                for (i = 0; i < 6; ++i)
                    sAxesPrecision += (0.0F).ToString("F" + i.ToString()) + "|";
                // Removes the trailing '|'. The loop gives six masks for 0 to 5 decimals, for
                // example "0|0.0|0.00|0.000|0.0000|0.00000", with the decimal separator of the
                // current culture. The loop appends to the existing sAxesPrecision.
                sAxesPrecision = sAxesPrecision.Substring(0, sAxesPrecision.Length - 1);

                ldAxesPlotStyles = new ListDictionary();
                // The five parts are matched by position to GraphAxisPlotStyle values 0 to 4, so
                // the resource order must follow the enum order.
                astrAxes = Preferences.RM.GetString("sGraphAxisPlotStyle", Preferences.CI).Split('|');
                for (i = 0; i <= 4; ++i)
                    ldAxesPlotStyles.Add((GraphAxisPlotStyle)i, astrAxes[i]);

                ldAxesScaling = new ListDictionary();
                astrAxes = Preferences.RM.GetString("sGraphAxisScale", Preferences.CI).Split('|');
                // Only the first two parts are used, mapped to AxisScale values 0 and 1.
                for (i = 0; i <= 1; ++i)
                    ldAxesScaling.Add((AxisScale)i, astrAxes[i]);
            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name,  OutputKey.ErrorOutput );
            }
        }

        /// <summary>
        /// These accessors keep no fields of their own. Each setting lives only in its control, so
        /// a value read back is whatever the control holds at that moment.
        /// </summary>
        public void SetMainTitle(string variable) { this.txtMainTitle.Text = variable; }
        public string GetMainTitle() { return this.txtMainTitle.Text; }

        public void SetSubTitle(string variable) { this.txtSubTitle.Text = variable; }
        public string GetSubTitle() { return this.txtSubTitle.Text; }

        /// <summary>
        /// Values other than Thin, Shadow and Inset select the None button. GetGraphBorderStyle
        /// reports NoBorder when none of the other three is checked.
        /// </summary>
        public void SetGraphBorderStyle(GraphBorderStyle variable)
        {
            switch (variable)
            {
                case GraphBorderStyle.Thin:
                    this.radioBorderThin.Checked = true;
                    break;
                case GraphBorderStyle.Shadow:
                    this.radioBorderShadow.Checked = true;
                    break;
                case GraphBorderStyle.Inset:
                    this.radioBorderInset.Checked = true;
                    break;
                default:
                    this.radioBorderNone.Checked = true;
                    break;
            }
        }
        /// <summary>
        /// Buttons are checked in the order Inset, Shadow, Thin. The first checked one wins, and if
        /// none is checked the result is NoBorder.
        /// </summary>
        public GraphBorderStyle GetGraphBorderStyle()
        {
            if (this.radioBorderInset.Checked == true)
                return GraphBorderStyle.Inset;
            else if (this.radioBorderShadow.Checked == true)
                return GraphBorderStyle.Shadow;
            else if (this.radioBorderThin.Checked == true)
                return GraphBorderStyle.Thin;
            else
                return GraphBorderStyle.NoBorder;
        }

        /// <summary>
        /// Any value other than Box selects horizontal zoom.
        /// </summary>
        public void SetZoomStyle(ZoomStyle variable)
        {
            if (variable == ZoomStyle.Box)
                this.radioZoomBox.Checked = true;
            else
                this.radioZoomHorz.Checked = true;
        }
        public ZoomStyle GetZoomStyle()
        {
            if (this.radioZoomBox.Checked == true)
                return ZoomStyle.Box;
            else
                return ZoomStyle.Horizontal;
        }
        /// <summary>
        /// There is no default case. A value not listed leaves the current legend selection as it
        /// is.
        /// </summary>
        public void SetLegendStyle(LegendStyle variable)
        {
            switch (variable)
            {
                case LegendStyle.Bottom:
                    this.radioLegendBottom.Checked = true;
                    break;
                case LegendStyle.Left:
                    this.radioLegendLeft.Checked = true;
                    break;
                case LegendStyle.NoLegend:
                    this.radioLegendNone.Checked = true;
                    break;
                case LegendStyle.Right:
                    this.radioLegendRight.Checked = true;
                    break;
                case LegendStyle.Top:
                    this.radioLegendTop.Checked = true;
                    break;
            }
        }
        /// <summary>
        /// If no legend button is checked, the result falls through to Top rather than NoLegend.
        /// </summary>
        public LegendStyle GetLegendStyle()
        {
            if (this.radioLegendNone.Checked == true)
                return LegendStyle.NoLegend;
            else if (this.radioLegendBottom.Checked == true)
                return LegendStyle.Bottom;
            else if (this.radioLegendLeft.Checked == true)
                return LegendStyle.Left;
            else if (this.radioLegendRight.Checked == true)
                return LegendStyle.Right;
            else
                return LegendStyle.Top;
        }
        /// <summary>
        /// Any value other than Mono or MonoPlusSymbol selects the colour style.
        /// </summary>
        public void SetViewingStyle(ViewingStyle variable)
        {
            switch (variable)
            {
                case ViewingStyle.Mono:
                    this.radioStyleMono.Checked = true;
                    break;
                case ViewingStyle.MonoPlusSymbol:
                    this.radioStyleMonoPlusSymbol.Checked = true;
                    break;
                default:
                    this.radioStyleColor.Checked = true;
                    break;
            }
        }
        public ViewingStyle GetViewingStyle()
        {
            if (this.radioStyleMono.Checked == true)
                return ViewingStyle.Mono;
            else if (this.radioStyleMonoPlusSymbol.Checked == true)
                return ViewingStyle.MonoPlusSymbol;
            else
                return ViewingStyle.Color;
        }
        /// <summary>
        /// Values other than Both, XAxis and YAxis select the no-grid button.
        /// </summary>
        public void SetGridLineType(GridLineType variable)
        {
            switch (variable)
            {
                case GridLineType.Both:
                    this.radioGridBoth.Checked = true;
                    break;
                case GridLineType.XAxis:
                    this.radioGridX.Checked = true;
                    break;
                case GridLineType.YAxis:
                    this.radioGridY.Checked = true;
                    break;
                default:
                    this.radioGridNone.Checked = true;
                    break;
            }
        }
        public GridLineType GetGridLineType()
        {
            if (this.radioGridX.Checked == true)
                return GridLineType.XAxis;
            else if (this.radioGridY.Checked == true)
                return GridLineType.YAxis;
            else if (this.radioGridBoth.Checked == true)
                return GridLineType.Both;
            else
                return GridLineType.None;
        }

        /// <summary>
        /// The enum value is used directly as the combo index. Example: value 5 with four items
        /// selects index 0. While the combo is still empty, before LoadGraphSettingsUCLineStyles
        /// runs, the call does nothing.
        /// </summary>
        public void SetGridLineStyle(GridLineStyle variable)
        {
            try
            {
                int i = (int)variable;
                if (comboLineType.Items.Count > 0)
                {
                    if (comboLineType.Items.Count > i)
                        comboLineType.SelectedIndex = i;
                    else
                        comboLineType.SelectedIndex = 0;
                }
            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name,  OutputKey.ErrorOutput );
            }
        }
        /// <summary>
        /// When nothing is selected, SelectedIndex is -1, and that is returned cast to
        /// GridLineStyle.
        /// </summary>
        public GridLineStyle GetGridLineStyle() { return (GridLineStyle)this.comboLineType.SelectedIndex; }

        public void SetHideYAxis(bool variable) { this.checkYAxis.Checked = variable; }
        public bool GetHideYAxis() { return this.checkYAxis.Checked; }
        public void SetHideComments(bool variable) { this.checkComments.Checked = variable; }
        public bool GetHideComments() { return this.checkComments.Checked; }
        public void SetDataShadows(bool variable) { this.checkDataShadows.Checked = variable; }
        public bool GetDataShadows() { return this.checkDataShadows.Checked; }
        public void SetGridInFront(bool variable) { this.checkGridInFront.Checked = variable; }
        public bool GetGridInFront() { return this.checkGridInFront.Checked; }
        public void SetMarkDataPoints(bool variable) { this.checkMark.Checked = variable; }
        public void SetXDivAuto(bool variable) { this.checkBoxXDivAuto.Checked = variable; }
        public bool GetXDivAuto() { return this.checkBoxXDivAuto.Checked; }
        public void SetShowLogo(bool variable) { this.checkBoxLogo.Checked = variable; }
        public bool GetShowLogo() { return this.checkBoxLogo.Checked; }
        public void SetLogoFilename(string variable) { this.labelLogo.Text = variable; }
        public string GetLogoFilename() { return this.labelLogo.Text; }
        public bool GetMarkDataPoints() { return this.checkMark.Checked; }
        /// <summary>
        /// The int is assigned to Value as is. These one-line accessors have no try block, so an
        /// exception from the control reaches the caller.
        /// </summary>
        public void SetXDivisions(int variable) { this.numXDivisions.Value = variable; }
        public int GetXDivisions() { return (int)this.numXDivisions.Value; }
        public void SetYDivisions(int variable) { this.numYDivisions.Value = variable; }
        public int GetYDivisions() { return (int)this.numYDivisions.Value; }

        /// <summary>
        /// The chosen font is stored as the text box's own Font, and the getter returns that Font.
        /// A null argument throws at variable.Name, and nothing here catches it.
        /// </summary>
        public void SetFontLegendPointAxis(Font variable)
        {
            this.textBoxFontLegends.Font = variable;
            this.textBoxFontLegends.Text = variable.Name;
        }
        public Font GetFontLegendPointAxis() { return this.textBoxFontLegends.Font; }

        public void SetFontSubTitle(Font variable)
        {
            this.textBoxFontSubTitle.Font = variable;
            this.textBoxFontSubTitle.Text = variable.Name;
        }
        public Font GetFontSubTitle() { return this.textBoxFontSubTitle.Font; }

        public void SetFontMainTitle(Font variable)
        {
            this.textBoxFontMainTitle.Font = variable;
            this.textBoxFontMainTitle.Text = variable.Name;
        }
        public Font GetFontMainTitle() { return this.textBoxFontMainTitle.Font; }

        /// <summary>
        /// Colours are kept as the BackColor of their picker buttons, so each button also displays
        /// its current colour.
        /// </summary>
        public void SetColorGraphShadow(Color variable) { this.buttonShadowColor.BackColor = variable; }
        public Color GetColorGraphShadow() { return this.buttonShadowColor.BackColor; }
        public void SetColorGraphAxisGrid(Color variable) { this.buttonAxisGridColor.BackColor = variable; }
        public Color GetColorGraphAxisGrid() { return this.buttonAxisGridColor.BackColor; }
        public void SetColorGraphText(Color variable) { this.buttonTextColor.BackColor = variable; }
        public Color GetColorGraphText() { return this.buttonTextColor.BackColor; }
        public void SetColorDesktopBackground(Color variable) { this.buttonDeskBgColor.BackColor = variable; }
        public Color GetColorDesktopBackground() { return this.buttonDeskBgColor.BackColor; }
        public void SetColorGraphBackground(Color variable) { this.buttonGraphBgColor.BackColor = variable; }
        public Color GetColorGraphBackground() { return this.buttonGraphBgColor.BackColor; }
        public void SetColorDTBackground(Color variable) { this.buttonDTBackColor.BackColor = variable; }
        public Color GetColorDTBackground() { return this.buttonDTBackColor.BackColor; }
        public void SetColorDTForeground(Color variable) { this.buttonDTForeColor.BackColor = variable; }
        public Color GetColorDTForeground() { return this.buttonDTForeColor.BackColor; }

        /// <summary>
        /// Shows the title controls only in the dialog. For the exported-graph layout, it moves the
        /// controls below them up by 30 pixels.
        /// </summary>
        public void SetMode(bool variable)//sets whether this control is used from the graph settings dialog (mode=1) or whether its part of an exported graph (0)
        {
            try
            {
                this.mode = variable;
                this.lblMainTitle.Visible = mode;
                this.lblSubTitle.Visible = mode;
                this.txtMainTitle.Visible = mode;
                this.txtSubTitle.Visible = mode;

                if (!mode)//if this is part of an exported graph
                {
                    // The shifts are relative to the current Top, so each call with false moves
                    // these controls another 30 pixels, and a call with true does not move them
                    // back.
                    this.checkMark.Top -= 30;
                    this.checkComments.Top -= 30;
                    this.checkYAxis.Top -= 30;
                    this.checkDataShadows.Top -= 30;
                    this.groupBoxGridLines.Top -= 30;
                }
                // PrepareGrids runs after mode is stored and the layout is adjusted, so it sees
                // the new mode value.
                this.PrepareGrids();
            }
            catch (System.Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name,  OutputKey.ErrorOutput );
            }
        }
        #endregion GraphSettingsControlUC Functions
    }

}
