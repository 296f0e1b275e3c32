/*
 * Shows a modal dialog that collects a description, a symbol, a scale and an offset for a
 * sub-unit. The constructor builds the controls, then replaces their texts with localized strings
 * and fills the symbol list from Preferences. Scale and offset share one key filter. OK runs every
 * check in btnOK_Click and sets DialogResult to OK only when none fails, while Cancel and Esc
 * close the dialog without any checks. The entered values stay in the internal text boxes and the
 * public combo box.
 */
namespace ACR.PRIVONO.TRPublic
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Reflection;
    using System.Resources;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog for a sub-unit's description, symbol, scale and offset. OK has no DialogResult of
    /// its own: btnOK_Click closes the form with OK unless a check sets myCancelClosing.
    /// </summary>
    public class InputSubUnit : Form
    {
        /// <summary>
        /// Set by btnOK_Click when a check fails, which keeps the dialog open.
        /// </summary>
        private bool myCancelClosing;
        private Button btnOK;
        private Button btnCancel;
        private Button btnMap;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        /// <summary>
        /// Internal, so other code in the same assembly can prefill or read these boxes. Their
        /// MaxLength caps are 30, 15 and 15 characters.
        /// </summary>
        internal TextBox txtDesc;
        internal TextBox txtScale;
        internal TextBox txtOffset;
        /// <summary>
        /// The style is left as the default, so a symbol can be typed as well as picked, up to 10
        /// characters.
        /// </summary>
        public ComboBox cmbSymbols;
        /// <summary>
        /// Nothing ever assigns this field, so the null check in Dispose skips it.
        /// </summary>
        private Container components = null;

        public InputSubUnit()
        {
            this.InitializeComponent();
            this.UpdateUI();
            this.myCancelClosing = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton is btnOK, so Enter runs the same checks as a click. CancelButton is
        /// btnCancel, whose DialogResult is Cancel, so Esc closes the dialog without any checks.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager manager = new ResourceManager(typeof(InputSubUnit));
            this.txtDesc = new TextBox();
            this.txtScale = new TextBox();
            this.txtOffset = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.btnMap = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.cmbSymbols = new ComboBox();
            base.SuspendLayout();
            this.txtDesc.Location = new Point(8, 0x18);
            this.txtDesc.MaxLength = 30;
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.Size = new Size(0x120, 20);
            this.txtDesc.TabIndex = 0;
            this.txtDesc.Text = "";
            this.txtScale.Location = new Point(0xa8, 0x48);
            this.txtScale.MaxLength = 15;
            this.txtScale.Name = "txtScale";
            this.txtScale.Size = new Size(0x88, 20);
            this.txtScale.TabIndex = 2;
            this.txtScale.Text = "";
            this.txtScale.TextAlign = HorizontalAlignment.Right;
            this.txtScale.KeyPress += new KeyPressEventHandler(this.NumberOnlyBox_KeyPress);
            this.txtScale.Validating += new CancelEventHandler(this.txtScale_Validating);
            this.txtScale.TextChanged += new EventHandler(this.txtScale_TextChanged);
            this.txtOffset.Location = new Point(0x138, 0x48);
            this.txtOffset.MaxLength = 15;
            this.txtOffset.Name = "txtOffset";
            this.txtOffset.Size = new Size(0x70, 20);
            this.txtOffset.TabIndex = 3;
            this.txtOffset.Text = "";
            this.txtOffset.TextAlign = HorizontalAlignment.Right;
            this.txtOffset.KeyPress += new KeyPressEventHandler(this.NumberOnlyBox_KeyPress);
            this.txtOffset.Validating += new CancelEventHandler(this.txtOffset_Validating);
            this.btnOK.FlatStyle = FlatStyle.System;
            this.btnOK.Location = new Point(0xd0, 0x68);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x68, 0x17);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatStyle = FlatStyle.System;
            this.btnCancel.Location = new Point(320, 0x68);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x68, 0x17);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnMap.FlatStyle = FlatStyle.System;
            this.btnMap.Location = new Point(8, 0x68);
            this.btnMap.Name = "btnMap";
            this.btnMap.Size = new Size(0xb0, 0x18);
            this.btnMap.TabIndex = 4;
            this.btnMap.TabStop = false;
            this.btnMap.Text = "Character &Map";
            this.btnMap.Click += new EventHandler(this.btnMap_Click);
            this.label1.AutoSize = true;
            this.label1.FlatStyle = FlatStyle.System;
            this.label1.Location = new Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x3d, 0x10);
            this.label1.TabIndex = 7;
            this.label1.Text = "Description";
            this.label1.TextAlign = ContentAlignment.BottomLeft;
            this.label2.FlatStyle = FlatStyle.System;
            this.label2.Location = new Point(0x138, 8);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x70, 0x10);
            this.label2.TabIndex = 8;
            this.label2.Text = "Symbol";
            this.label2.TextAlign = ContentAlignment.BottomLeft;
            this.label3.FlatStyle = FlatStyle.System;
            this.label3.Location = new Point(0xa8, 0x38);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x80, 0x10);
            this.label3.TabIndex = 9;
            this.label3.Text = "Scale";
            this.label3.TextAlign = ContentAlignment.BottomLeft;
            this.label4.FlatStyle = FlatStyle.System;
            this.label4.Location = new Point(0x138, 0x38);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x70, 0x10);
            this.label4.TabIndex = 10;
            this.label4.Text = "Offset";
            this.label4.TextAlign = ContentAlignment.BottomLeft;
            this.cmbSymbols.Location = new Point(0x138, 0x18);
            this.cmbSymbols.MaxLength = 10;
            this.cmbSymbols.Name = "cmbSymbols";
            this.cmbSymbols.Size = new Size(0x70, 0x15);
            this.cmbSymbols.TabIndex = 1;
            base.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.CancelButton = this.btnCancel;
            base.ClientSize = new Size(0x1b2, 0x8a);
            base.Controls.Add(this.cmbSymbols);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.txtOffset);
            base.Controls.Add(this.txtScale);
            base.Controls.Add(this.txtDesc);
            base.Controls.Add(this.btnMap);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "InputSubUnit";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Does nothing. The dialog closes because btnCancel's DialogResult is Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the system character map so a special symbol can be copied into the symbol box.
        /// </summary>
        private void btnMap_Click(object sender, EventArgs e)
        {
            // Unlike btnOK_Click, this handler has no try/catch, so a failure to start the process
            // leaves the click handler as an exception.
            Process.Start("charmap.exe");
        }

        /// <summary>
        /// Each failed check sets myCancelClosing, which keeps the dialog open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // If an exception happens before the last step, DialogResult stays unset, so the
            // dialog stays open after the error prompt.
            try
            {
                // Reset on each click so that a failure from an earlier click does not block a
                // corrected attempt.
                this.myCancelClosing = false;
                // Only the first empty field is reported and focused. The chain does not return,
                // so the numeric checks below still run.
                if (this.txtDesc.Text.Length == 0)
                {
                    MessageBox.Show(Preferences.RM.GetString("EmptyDesc", Preferences.CI), Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.myCancelClosing = true;
                    this.txtDesc.Focus();
                }
                else if (this.cmbSymbols.Text.Length == 0)
                {
                    MessageBox.Show(Preferences.RM.GetString("EmptySymbol", Preferences.CI), Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.myCancelClosing = true;
                    this.cmbSymbols.Focus();
                }
                else if (this.txtScale.Text.Length == 0)
                {
                    MessageBox.Show(Preferences.RM.GetString("EmptyScale", Preferences.CI), Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.myCancelClosing = true;
                    this.txtScale.Focus();
                }
                else if (this.txtOffset.Text.Length == 0)
                {
                    MessageBox.Show(Preferences.RM.GetString("EmptyOffset", Preferences.CI), Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.myCancelClosing = true;
                    this.txtOffset.Focus();
                }
                // Offset may be zero, but scale may not. For example, scale "0" and offset "0"
                // rejects, while scale "1" and offset "0" passes.
                double result = 0.0;
                double num2 = 0.0;
                // An offset or scale that does not parse sets the flag, but this method shows no
                // message for it.
                if (!Preferences.GetSafeIsNumeric(this.txtOffset.Text, ref result))
                {
                    this.myCancelClosing = true;
                }
                if (!Preferences.GetSafeIsNumeric(this.txtScale.Text, ref num2))
                {
                    this.myCancelClosing = true;
                }
                else if (num2 == 0.0)
                {
                    MessageBox.Show(Preferences.RM.GetString("ZeroScale", Preferences.CI), Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.myCancelClosing = true;
                }
                // Setting DialogResult on a form shown modally closes it. After a failed
                // empty-field check, the form stays open with focus on the first empty field.
                if (!this.myCancelClosing)
                {
                    base.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception exception)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exception, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
            }
        }

        /// <summary>
        /// Drops every key except digits, '.', ',', '-' and backspace. Position and count are not
        /// checked, so "1-2" can be typed and is left to the parse in btnOK_Click.
        /// </summary>
        private void NumberOnlyBox_KeyPress(object sender, KeyPressEventArgs kpe)
        {
            char keyChar = kpe.KeyChar;
            // Setting Handled to true keeps the character out of the box. For example, 'a' is
            // above '9' and is not one of the allowed symbols, so it is dropped, while '7' is
            // kept. Text pasted from the context menu does not raise KeyPress.
            kpe.Handled = (((keyChar < '0') || (keyChar > '9')) && (((keyChar != '.') && (keyChar != '-')) && (keyChar != ',')) && (keyChar != '\b'));
        }

        /// <summary>
        /// Wired to txtOffset's Validating event but empty, so focus can leave the box with any
        /// text. All checks wait for btnOK_Click.
        /// </summary>
        private void txtOffset_Validating(object sender, CancelEventArgs e)
        {
        }

        private void txtScale_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtScale_Validating(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Must run after InitializeComponent, because it writes to the controls that method
        /// creates. Every loaded entry must be a string, or the cast throws.
        /// </summary>
        private void UpdateUI()
        {
            // These localized strings replace the texts set in InitializeComponent.
            this.Text = Preferences.RM.GetString("SUnitInput", Preferences.CI);
            this.btnOK.Text = Preferences.RM.GetString("button1", Preferences.CI);
            this.btnCancel.Text = Preferences.RM.GetString("button2", Preferences.CI);
            this.btnMap.Text = Preferences.RM.GetString("btnmap", Preferences.CI);
            this.label1.Text = Preferences.RM.GetString("Col0", Preferences.CI);
            this.label2.Text = Preferences.RM.GetString("Col1", Preferences.CI);
            this.label3.Text = Preferences.RM.GetString("Col2", Preferences.CI);
            this.label4.Text = Preferences.RM.GetString("Col3", Preferences.CI);
            ArrayList symbols = new ArrayList();
            // The method fills the list passed by ref, and the loop below copies each entry into
            // the combo box.
            Preferences.PrefsSingleton.LoadAllSubunitsSymbols(ref symbols);
            for (int i = 0; i < symbols.Count; i++)
            {
                this.cmbSymbols.Items.Add((string) symbols[i]);
            }
            // Clearing the list after the copy leaves the combo box's items in place.
            symbols.Clear();
        }
    }
}
