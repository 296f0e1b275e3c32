/*
 * Manages the layout and navigation helpers of a page-based equation wizard. A link label toggles
 * a second editor pane beside the main one, and the splitter and resize handlers keep that pane's
 * width proportional to the editor panel through the shared Editor2WidthRatio. The description
 * text boxes enable or disable the Next button. JumptoEditor loads the equation list, finds an
 * equation by number, fills the description, units and source, and then shows the equation page
 * directly.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Data;
using ACR.PRIVONO.TRPublic;
using QWhale.Syntax;
using QWhale.Common;
using QWhale.Syntax.Parsers;
using QWhale.Editor;


namespace ACR.PRIVONO.EquationUtility
{
	public partial class NewCompoundLineWizard : System.Windows.Forms.Form
	{
        /// <summary>
        /// Numbering starts at 1, so PageInput is 2 and PageFinish is 6.
        /// </summary>
        private enum enumPageIndex : int
        {
            PageCategory = 1,
            PageInput,
            PageEquation,
            PageUnit,
            PageVerification,
            PageFinish
        }

        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
			// Collapsing sets the width to 1 instead of hiding the pane, and the labels are moved
			// next to the left pane's right edge.
			if (m_SecondEditExtended)
			{
                this.panelEditCenterRight.Width = 1;
				this.linkLabel1.Text = "<<";
				this.linkLabel1.Left = this.panelEditCenterLeft.Right - 20; 
				this.labelPara.Left = this.linkLabel1.Left - 20 - this.labelPara.Width;
				this.splitterEditCenterRight.Visible = false;
				this.splitterEditorCentreRight.Enabled = false;

			}
			else
			{
                this.panelEditCenterRight.Width = (int)(this.Editor2WidthRatio * this.panelEditor.Width);
				this.linkLabel1.Text = ">>";
				this.linkLabel1.Left = this.panelEditCenterRight.Left;
				this.labelPara.Left = this.linkLabel1.Right + 5;
				this.labelPara.Visible = true;
				this.splitterEditCenterRight.Visible = true;
				this.splitterEditorCentreRight.Enabled = true;
			}
            // The flag is flipped only after the layout changes, so it holds the new state that
            // panelEditor_Resize reads.
            m_SecondEditExtended = !m_SecondEditExtended;
		}

        private void panelEditor_Resize(object sender, System.EventArgs e)
        {
			// When the pane is extended, its width follows the stored ratio: 0.3 with a 1000-pixel
			// editor gives 300.
			if (m_SecondEditExtended)
			{
                this.panelEditCenterRight.Width = (int)(this.Editor2WidthRatio * this.panelEditor.Width);
                this.panelEditCenterRight.Width = (int)(this.Editor2WidthRatio * this.panelEditor.Width);
                this.linkLabel1.Left = this.panelEditCenterRight.Left;
                this.labelPara.Left = this.linkLabel1.Right + 5;
                this.labelPara.Visible = true;
			}
			else
			{
				this.linkLabel1.Left = this.panelEditCenterLeft.Right - 20; 
				this.labelPara.Left = this.linkLabel1.Left - 30 - this.labelPara.Width;
			}
		}

        private void splitterEditCenterRight_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // The ratio is recomputed from the width the splitter just set, for example 250 / 1000
            // = 0.25, so that later resizes keep this proportion.
            this.Editor2WidthRatio = (float)this.panelEditCenterRight.Width / (float)this.panelEditor.Width;
            this.panelEditCenterRight.Width = (int)(this.Editor2WidthRatio * this.panelEditor.Width);
            this.linkLabel1.Left = this.panelEditCenterRight.Left;
            this.labelPara.Left = this.linkLabel1.Right + 5;
        }

        private void textBoxDescOut_TextChanged(object sender, System.EventArgs e)
        {
			// Unlike the trimmed check on textBoxDescription, whitespace alone counts as text
			// here.
			if (this.textBoxDescOut.Text.Length==0)
			{
				this.cmdNext.Enabled = false;
				return;
			}
			this.cmdNext.Enabled = true;
		}

        private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
        {
			if (this.textBoxDescription.Text.Trim().Length==0)
			{
				this.cmdNext.Enabled = false;
				return;
			}
			this.cmdNext.Enabled = true;
		}

        private void ConfigureHelp()
        {
			// If building the path or looking up the resource throws, the error is ignored and the
			// help namespace is left unset.
			try
			{
				helpProvider.HelpNamespace = Preferences.PathToHelpFiles() + 
					EquationUtility.RM.GetString("HelpFile", System.Threading.Thread.CurrentThread.CurrentCulture);
			}
			catch(System.Exception)
			{
			}
		}

		public void JumptoEditor(int EquNumber)
		{
			// If loading fails, a warning is shown and the wizard stays on its current page.
			if(!LoadEquationsFromDB())
			{
				System.Windows.Forms.MessageBox.Show(this, EquationUtility.RM.GetString("NoEquation", 
					EquationUtility.CI),
					this.Text, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			this.radioButtonNew.Checked = false;
			for (int i = 0; i < m_EquList.Count; i++)
			{
				ACR.PRIVONO.TRPublic.StruShortEquationInfo o = 
					(ACR.PRIVONO.TRPublic.StruShortEquationInfo)m_EquList[i];
				// The search is linear and stops at the first match; if no number matches, the
				// method returns with only the radio button changed.
				if (EquNumber != o.EqnNumber)
					continue;
				if (!Preferences.PrefsSingleton.GetEquationSource(o.EqnGUID, ref m_EquInfo))
				{
					System.Windows.Forms.MessageBox.Show(this, EquationUtility.RM.GetString("NoEquation",
						EquationUtility.CI),
						this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				this.textBoxDescription.Text = m_EquInfo.EqnDescription;
				// If the unit controls fail to update, the method returns before the source is
				// loaded or the page changes.
				if (!UpdateUnitControls())
					return;
				textSource1.Text = m_EquInfo.EqnSource;
				m_CurPage = enumPageIndex.PageEquation;
				this.cmdNext.Enabled = true;
				ShowPage(m_CurPage);
				return;
			}
		}
        private string GetSourceCodeFromScriptControl()
        {
			// This reads syntaxEditor, not textSource1, which JumptoEditor fills.
			return this.syntaxEditor.Text;
        }
    }
}
