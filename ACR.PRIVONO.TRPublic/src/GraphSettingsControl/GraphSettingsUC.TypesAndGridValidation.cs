/*
 * Partial of the graph settings user control that holds its row and buffer types, its state fields
 * and the checks run while its two grids are edited. The axes grid handlers set up a number-only
 * editor for the MIN and MAX cells and keep MIN below MAX in each row. The lines grid handlers act
 * only when mode is true: they style the editor by row type, refuse blank descriptions and hide
 * the text of collapsed software-channel headers. Logo browsing and the Locked, Mode and Dirty
 * properties share the mode, dirty and locked flags with the rest of the class.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Linq;

using C1.Win.C1FlexGrid;

namespace ACR.PRIVONO.TRPublic.GraphSettingsControl
{
    public partial class GraphSettingsUC : UserControl
    {
        /// <summary>
        /// Limits of one axis row, stored in m_MaxMinArray; Index records which row the pair
        /// belongs to.
        /// </summary>
        private struct MaxMinValues
        {
            public float Max;
            public float Min;
            public Int32 Index;

            public MaxMinValues(Int32 index, float max, float min)
            {
                this.Index = index;
                this.Max = max;
                this.Min = min;
            }
        }

        /// <summary>
        /// Flat copy of one lines grid row, pairing the logger it comes from (index, type, number,
        /// description) with one channel's visibility, texts, four range values, color and line
        /// type.
        /// </summary>
        public struct LoggerLineGridBuffer
        {
            public Int32 LoggerIndex;
            public Int32 LoggerType;
            public Int64 LoggerNumber;
            public String LoggerDescription;

            public Int32 ChannelNumber;

            public Boolean ChannelShow;

            public String ChannelDescription;
            public String ChannelEquationDesc;
            public String ChannelEquationList;
            public Double ChannelLow;
            public Double ChannelMid;
            public Double ChannelHigh;
            public Double ChannelExt;
            public Color ChannelColor;
            public GraphLineType ChannelLine;
        }

        #region Declarations

        /// <summary>
        /// Kind of a lines grid row, kept in each row's UserData; the handlers below cast UserData
        /// back to RowType, so every row they reach must carry one.
        /// </summary>
        private enum RowType
        {
            NOINFO,
            CHANNELSWHEADER,
            CHANNELSWDATA,
            CHANNELHWHEADER,
            CHANNELHWDATA,
            LOGGERHEADER
        }

        /// <summary>
        /// Logger models whose range rows differ. Their type ids appear nowhere in this tree, so
        /// they take values that no logger type uses.
        /// </summary>
        private enum LoggerType
        {
            LOG1000 = -1000,
            PPS200 = -200
        }

        // true when the control sits in a graph's settings dialog (logger/channel line grid),
        // false when it edits a stored graph template (see SetMode).
        private bool mode;
        /// <summary>
        /// Set when the user changes something here, such as picking a new logo; read and cleared
        /// through the Dirty property.
        /// </summary>
        private bool dirty;
        /// <summary>
        /// Backing field of Locked; only the setter changes it, and it also drives the grids'
        /// editing and the tab pages.
        /// </summary>
        private bool locked;
        // Display lists for the line type, axis plot style and axis scale cells, keyed by enum.
        private ListDictionary ldGraphLineTypes;
        private ListDictionary ldAxesPlotStyles;
        private ListDictionary ldAxesScaling;
        // MaxMinValues per axis row, element 0 for grid row 1.
        private ArrayList m_MaxMinArray = new ArrayList();
        // '|'-separated precision choices, "0|0.0|0.00|..."; filled by LoadGraphSettingsUCAxes.
        private string sAxesPrecision = "";
        // Collapsed state of each node row of the lines grid, in grid order.
        private ArrayList alTreeNodesStatus = new ArrayList();
        // Cell value captured at StartEdit, compared after the edit.
        private object TempGridCell;

        #endregion // declarations

        #region Event Handlers

        /// <summary>
        /// Runs before a MIN or MAX edit is committed; setting e.Cancel keeps the editor open so
        /// the user must correct the value. Other columns pass unchecked.
        /// </summary>
        private void c1FlexGridAxes_ValidateEdit(Object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
        {
            try
            {
                // MIN  MAX
                if (e.Col == c1FlexGridAxes.Cols["MIN"].Index || e.Col == c1FlexGridAxes.Cols["MAX"].Index)
                {
                    // at least blank is acceptable which we assume to be 0
                    c1FlexGridAxes.Editor.Text = c1FlexGridAxes.Editor.Text.Trim();

                    // A trimmed empty entry is replaced by "0" here, so it is then checked like
                    // any other number.
                    if (c1FlexGridAxes.Editor.Text.Length == 0)
                    {
                        c1FlexGridAxes.Editor.Text = "0";
                    }

                    // validate number range when blank first
                    if (e.Col == c1FlexGridAxes.Cols["MIN"].Index)
                    {
                        // The new MIN is compared with the MAX already stored in the row, which
                        // must hold a Single for the cast to work. Example: MAX is 100, typing 150
                        // or 100 is refused with msgMin, typing 99.5 passes.
                        Single minValue = Preferences.GetSafeParsedSingle(c1FlexGridAxes.Editor.Text, Single.MinValue);
                        Single maxValue = (Single)c1FlexGridAxes[e.Row, "MAX"];

                        if (minValue >= maxValue)
                        {
                            MessageBox.Show(Preferences.RM.GetString("msgMin", Preferences.CI), this.Parent.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            e.Cancel = true;
                        }
                        else if (Single.IsNegativeInfinity(minValue))
                        {
                            MessageBox.Show(Preferences.RM.GetString("msgInputNotAccepted", Preferences.CI), this.Parent.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        // Mirror of the MIN branch: the new MAX must be strictly above the stored
                        // MIN, so with MIN 0 a blank entry (made "0") is refused with msgMax.
                        Single maxValue = Preferences.GetSafeParsedSingle(c1FlexGridAxes.Editor.Text, Single.MaxValue);
                        Single minValue = (Single)c1FlexGridAxes[e.Row, "MIN"];

                        if (maxValue <= minValue)
                        {
                            MessageBox.Show(Preferences.RM.GetString("msgMax", Preferences.CI), this.Parent.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            e.Cancel = true;
                        }
                        else if (Single.IsPositiveInfinity(maxValue))
                        {
                            MessageBox.Show(Preferences.RM.GetString("msgInputNotAccepted", Preferences.CI), this.Parent.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast of the stored cell, is reported through
                // the shared error prompt and the edit goes ahead uncancelled.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        }

        private void c1FlexGridLines_ValidateEdit(Object sender, ValidateEditEventArgs e)
        {
            try
            {
                // In template mode (mode false) no description check is made.
                if (mode == true)
                {
                    if (e.Col == c1FlexGridLines.Cols["DESCRIPTION"].Index)
                    {
                        // don't allow blank descriptions
                        c1FlexGridLines.Editor.Text = c1FlexGridLines.Editor.Text.Trim();

                        if (c1FlexGridLines.Editor.Text.Length == 0)
                        {
                            // Cancelling keeps the editor open, so a description made only of
                            // spaces can't be committed.
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        }

        private void c1FlexGridLines_AfterCollapse(Object sender, RowColEventArgs e)
        {
            try
            {
                // Collapsing or expanding software-channel header rows only matters in the
                // settings dialog mode.
                if (mode == true)
                {
                    // so the user doesn't try to edit something since we collapsed the node
                    CellRange row = c1FlexGridLines.GetCellRange(e.Row, 1, e.Row, c1FlexGridLines.Cols.Count - 1);

                    if ((RowType)c1FlexGridLines.Rows[e.Row].UserData == RowType.CHANNELSWHEADER)
                    {
                        if (c1FlexGridLines.Rows[e.Row].Node.Collapsed == true)
                        {
                            // Painting the text in the back color hides the header's values while
                            // its node is collapsed, so they don't look editable; expanding
                            // restores black text.
                            row.StyleNew.ForeColor = row.StyleNew.BackColor;
                        }
                        else
                        {
                            row.StyleNew.ForeColor = Color.Black;
                        }
                    }

                    // so the expanded row doesn't have its columns out of whack
                    c1FlexGridLines.AutoSizeCols(2);
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        }

        private void c1FlexGridLines_SetupEditor(Object sender, RowColEventArgs e)
        {
            try
            {
                // The two row types get different editors; other row types keep the default
                // editor.
                if (mode == true)
                {
                    if ((RowType)c1FlexGridLines.Rows[e.Row].UserData == RowType.CHANNELSWDATA)
                    {
                        if (e.Col == c1FlexGridLines.Cols["DESCRIPTION"].Index)
                        {
                            TextBox edit = (TextBox)c1FlexGridLines.Editor;
                            edit.Font = new Font(edit.Font, FontStyle.Bold);
                            // Channel descriptions are limited to 20 characters typed in the
                            // editor.
                            edit.MaxLength = 20;
                            edit.BorderStyle = BorderStyle.Fixed3D;
                            edit.Height += 6;

                            // The grid reuses one text editor from cell to cell, so a number
                            // filter attached for a numeric cell is detached here, or letters
                            // could not be typed into the description.
                            edit.KeyPress -= new KeyPressEventHandler(this.NumberOnlyBox_KeyPress);
                        }
                    }

                    if ((RowType)c1FlexGridLines.Rows[e.Row].UserData == RowType.CHANNELHWDATA)
                    {
                        // Hardware channel range cells (LINE, MID, HIGH, EXT) get a 70 pixel wide
                        // editor that accepts number characters only.
                        if (e.Col == c1FlexGridLines.Cols["LINE"].Index
                            || e.Col == c1FlexGridLines.Cols["MID"].Index
                            || e.Col == c1FlexGridLines.Cols["HIGH"].Index
                            || e.Col == c1FlexGridLines.Cols["EXT"].Index)
                        {
                            TextBox edit = (TextBox)c1FlexGridLines.Editor;
                            edit.Font = new Font(edit.Font, FontStyle.Bold);
                            edit.Width = 70;
                            edit.Height += 6;
                            edit.BorderStyle = BorderStyle.Fixed3D;

                            // Removing before adding keeps exactly one subscription; removing a
                            // handler that isn't attached does nothing, and without it each edit
                            // would add another copy.
                            edit.KeyPress -= new KeyPressEventHandler(this.NumberOnlyBox_KeyPress);
                            edit.KeyPress += new KeyPressEventHandler(this.NumberOnlyBox_KeyPress);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        }

        private void c1FlexGridAxes_SetupEditor(Object sender, RowColEventArgs e)
        {
            try
            {
                if (e.Col == c1FlexGridAxes.Cols["MIN"].Index || e.Col == c1FlexGridAxes.Cols["MAX"].Index)
                {
                    TextBox edit = (TextBox)c1FlexGridAxes.Editor;
                    edit.Font = new Font(edit.Font, FontStyle.Bold);
                    edit.Height += 6;
                    edit.BorderStyle = BorderStyle.Fixed3D;

                    // Same remove-then-add pairing as in the lines grid, so MIN and MAX cells
                    // always get one number filter.
                    edit.KeyPress -= new KeyPressEventHandler(this.NumberOnlyBox_KeyPress);
                    edit.KeyPress += new KeyPressEventHandler(this.NumberOnlyBox_KeyPress);
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        }

        private void NumberOnlyBox_KeyPress(object sender, KeyPressEventArgs kpe)
        {
            try
            {
                Int32 key = kpe.KeyChar;

                // 48-57 = 0 to 9
                // 46 = .
                // 45 = -
                // 44 = ,
                // 8 = backspace
                kpe.Handled = ((key < 48 || key > 57) && key != 46 && key != 45 && key != 44 && key != 8);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        }

        #endregion // event handlers

        #region Methods

        /// <summary>
        /// Casts the key straight to a tab index, so the enum's order must match the tab pages; an
        /// index out of range throws, and the exception goes to the error prompt.
        /// </summary>
        public void SetTabPage(GraphSettingsTabKey tabKey)
        {
            try
            {
                tabControl1.SelectedIndex = (Int32)tabKey;
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        }

        #endregion // methods

        #region EventMethods

        private void c1FlexGridAxes_Click(object sender, EventArgs e)
        {
        }

        private void c1FlexGridLines_Click(object sender, EventArgs e)
        {
        }

        private void tabControl1_TabIndexChanged(object sender, EventArgs e)
        {
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                // A logo path already shown starts the dialog on that file.
                if (labelLogo.Text.Length > 0)
                {
                    openFileDialog1.FileName = labelLogo.Text;
                }

                openFileDialog1.Filter = "Picture files (*.BMP)|*.BMP";

                // Only an OK with a non-empty file name takes the new path; cancelling also
                // unchecks checkBoxLogo, so the logo option is off unless a file was chosen.
                if (openFileDialog1.ShowDialog(this) == DialogResult.OK && openFileDialog1.FileName.Length > 0)
                {
                    labelLogo.Text = openFileDialog1.FileName;
                    this.dirty = true;

                    // let parent window's tabcontrol know that we loaded a new logo (dirty) and update it's UI accordingly
                    this.OnDirtyFlagUpdateUI(null);
                }
                else
                {
                    checkBoxLogo.Checked = false;
                }
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        }

        #endregion

        #region mypublic properties

        /// <summary>
        /// Editing in both grids and every tab page except the last two follow the lock; with fewer
        /// than three pages the loop does nothing to the tabs.
        /// </summary>
        public Boolean Locked
        {
            set
            {
                locked = value;
                this.c1FlexGridLines.AllowEditing = !value;
                this.c1FlexGridAxes.AllowEditing = !value;

                for (Int32 pageIndex = 0; pageIndex < this.tabControl1.TabPages.Count - 2; pageIndex++)
                {
                    this.tabControl1.TabPages[pageIndex].Enabled = !value;
                }
            }
            get
            {
                return locked;
            }
        }

        /// <summary>
        /// Read-only here; true selects the settings dialog behaviour of the lines grid handlers
        /// above.
        /// </summary>
        public Boolean Mode
        {
            get
            {
                return mode;
            }
        }

        /// <summary>
        /// Also set to true by buttonBrowse_Click; the setter just stores the value and raises no
        /// update.
        /// </summary>
        public Boolean Dirty
        {
            get
            {
                return dirty;
            }
            set
            {
                dirty = value;
            }
        }
        #endregion // mypublic properties
    }
}
