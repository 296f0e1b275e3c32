/*
 * Shows a modal dialog that asks for a name of up to 30 characters and a base template chosen from
 * a drop-down list. The constructor splits a pipe-separated list into groups of three (numeric id,
 * display text, boolean) and fills the combo box from them, marking factory templates as
 * read-only. OK is enabled only while the trimmed text is non-empty. Clicking it runs NoInvalids,
 * which trims the text, rejects the supplied invalid characters and requires a selection before
 * setting DialogResult.OK. Afterwards callers read textBox1 and SelectedBaseTemplate, which maps
 * the chosen row back to its id.
 */
namespace ACR.PRIVONO.TRPublic
{
    using System;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class InputTemplate : Form
    {
        private string templistsource;
        /// <summary>
        /// Flat result of splitting the template list, where entry row*3 holds the id for combo row
        /// "row", so combo items and triples must stay in the same order.
        /// </summary>
        private string[] strTemplates;
        private char[] myInvalidChars;
        private string myInvalidHeader = "Invalid Characters";
        private string myInvalidMsg = "The string cannot contain invalid characters";
        private Label label1;
        public TextBox textBox1;
        private Button button2;
        private Button button1;
        private ComboBox comboBox1;
        private Label label2;
        private System.ComponentModel.Container components = null;

        public InputTemplate(string BaseTemplateList, char[] InvalidChars, string CaptionOne, string CaptionTwo)
        {
            try
            {
                this.InitializeComponent();
                this.myInvalidChars = InvalidChars;
                this.label1.Text = CaptionOne;
                this.label2.Text = CaptionTwo;
                this.templistsource = BaseTemplateList;
                this.button1.Text = Preferences.RM.GetString("button1", Preferences.CI);
                this.button2.Text = Preferences.RM.GetString("button2", Preferences.CI);
                this.Text = Preferences.RM.GetString("NewInputBox", Preferences.CI);
                this.textBox1.MaxLength = 30;
                this.button1.Enabled = false;
                // Example: "1|Basic|true|7|Custom|false" splits into six entries and gives two
                // combo rows. A count that is not a multiple of three makes the loop index past
                // the end. That error and any int.Parse or bool.Parse failure reach the caller
                // through the rethrowing catch.
                this.strTemplates = (BaseTemplateList.Length > 0) ? BaseTemplateList.Split(new char[] { '|' }) : new string[0];
                for (int i = 0; i < this.strTemplates.Length; i += 3)
                {
                    int num2 = int.Parse(this.strTemplates[i]);
                    string item = this.strTemplates[i + 1];
                    bool flag = bool.Parse(this.strTemplates[i + 2]);
                    // Factory templates keep their row but get the resourced read-only suffix
                    // appended to their display text.
                    if (Preferences.PrefsSingleton.GetIsGraphTemplateFactory(num2))
                    {
                        item = item + " " + Preferences.PrefsSingleton.CommonMessages.TemplateReadOnly.ResourcedValue;
                    }
                    this.comboBox1.Items.Add(item);
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ResourceManager manager = new ResourceManager(typeof(InputTemplate));
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.button2 = new Button();
            this.button1 = new Button();
            this.comboBox1 = new ComboBox();
            this.label2 = new Label();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.FlatStyle = FlatStyle.System;
            this.label1.Location = new Point(8, 0x10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x23, 0x10);
            this.label1.TabIndex = 5;
            this.label1.Text = "label1";
            this.textBox1.Location = new Point(8, 0x20);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(0x100, 20);
            this.textBox1.TabIndex = 4;
            this.textBox1.Text = "";
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.FlatStyle = FlatStyle.System;
            this.button2.Location = new Point(0xb8, 0x80);
            this.button2.Name = "button2";
            this.button2.TabIndex = 7;
            this.button2.Text = "&Cancel";
            this.button2.Click += new EventHandler(this.button2_Click);
            this.button1.FlatStyle = FlatStyle.System;
            this.button1.Location = new Point(0x60, 0x80);
            this.button1.Name = "button1";
            this.button1.TabIndex = 6;
            this.button1.Text = "&OK";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(8, 0x58);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(0x100, 0x15);
            this.comboBox1.TabIndex = 8;
            this.label2.AutoSize = true;
            this.label2.FlatStyle = FlatStyle.System;
            this.label2.Location = new Point(8, 0x48);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x23, 0x10);
            this.label2.TabIndex = 9;
            this.label2.Text = "label2";
            this.AutoScaleBaseSize = new Size(5, 13);
            base.ClientSize = new Size(0x112, 0xa2);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.comboBox1);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.textBox1);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.Name = "InputTemplate";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "InputTemplate";
            base.Load += new EventHandler(this.InputTemplate_Load);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Appends the character at invalidIndex of myInvalidChars. An out-of-range index is
        /// swallowed and leaves invalidOutput unchanged.
        /// </summary>
        private void AddInvalidsByIndex(ref string invalidOutput, int invalidIndex)
        {
            try
            {
                string str = this.myInvalidChars[invalidIndex].ToString();
                invalidOutput = invalidOutput + str;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same as the overload above, but takes the character from sourceText. It is used to
        /// report the first offending character the user typed.
        /// </summary>
        private void AddInvalidsByIndex(ref string invalidOutput, string sourceText, int invalidIndex)
        {
            try
            {
                string str = sourceText[invalidIndex].ToString();
                invalidOutput = invalidOutput + str;
            }
            catch (Exception)
            {
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                string invalidOutput = "";
                // Only a passing check sets DialogResult.OK, which closes the modal form.
                // Otherwise the dialog stays open after the warning.
                if (this.NoInvalids(ref invalidOutput))
                {
                    base.DialogResult = DialogResult.OK;
                }
                else
                {
                    // Example message: the resourced prefix, ": " and the offending character,
                    // followed, when several characters are invalid, by a blank line and the full
                    // list.
                    this.myInvalidMsg = Preferences.RM.GetString("zmsgInvalidMessage", Preferences.CI) + ": " + invalidOutput;
                    this.myInvalidHeader = Preferences.RM.GetString("zmsgInvalidHeader", Preferences.CI);
                    MessageBox.Show(this, this.myInvalidMsg, this.myInvalidHeader, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception)
            {
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        private void InputTemplate_Load(object sender, EventArgs e)
        {
            if (this.comboBox1.Items.Count > 0)
            {
                this.comboBox1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns true only when the trimmed text contains none of myInvalidChars and a template
        /// is selected. It also writes the trimmed text back into textBox1.
        /// </summary>
        private bool NoInvalids(ref string invalidOutput)
        {
            bool flag = false;
            try
            {
                int index = 0;
                this.textBox1.Text = this.textBox1.Text.Trim();
                if ((this.textBox1.Text != null) && (this.textBox1.Text.Length > 0))
                {
                    // Only the first offending character is reported. For example, with '/' and
                    // ':' invalid, "a/b:c" reports '/'.
                    index = this.textBox1.Text.IndexOfAny(this.myInvalidChars);
                    if (index >= 0)
                    {
                        this.AddInvalidsByIndex(ref invalidOutput, this.textBox1.Text, index);
                        // With more than one invalid character, the whole set is listed after a
                        // blank line and the header, each preceded by a space.
                        if (this.myInvalidChars.Length > 1)
                        {
                            invalidOutput = invalidOutput + "\n";
                            invalidOutput = invalidOutput + "\n";
                            invalidOutput = invalidOutput + Preferences.RM.GetString("zmsgInvalidHeader", Preferences.CI) + ":";
                            for (int i = 0; i < this.myInvalidChars.Length; i++)
                            {
                                invalidOutput = invalidOutput + " ";
                                this.AddInvalidsByIndex(ref invalidOutput, i);
                            }
                        }
                    }
                    else
                    {
                        flag = true;
                    }
                }
                else
                {
                    // Empty text passes this step. The OK button is normally kept disabled for it
                    // by textBox1_TextChanged.
                    this.textBox1.Text = "";
                    flag = true;
                }
                // Even valid text fails when no base template is selected.
                if (flag && (this.comboBox1.SelectedIndex < 0))
                {
                    flag = false;
                }
            }
            catch (Exception)
            {
            }
            return flag;
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only input keeps OK disabled.
            this.button1.Enabled = this.textBox1.Text.Trim().Length > 0;
        }

        public int SelectedBaseTemplate
        {
            get
            {
                try
                {
                    if (this.comboBox1.SelectedIndex >= 0)
                    {
                        // Maps the combo row back to its id. Row 1 reads strTemplates[3], the id
                        // of the second triple. No selection or a parse failure yields 1.
                        return int.Parse(this.strTemplates[this.comboBox1.SelectedIndex * 3]);
                    }
                    return 1;
                }
                catch (Exception)
                {
                    return 1;
                }
            }
        }
    }
}
