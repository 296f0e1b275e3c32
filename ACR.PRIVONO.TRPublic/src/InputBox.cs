/*
 * Runs a modal single-line text prompt built in code. The short constructor passes an empty set of
 * invalid characters. The full constructor stores the set and fills the title, prompt, starting
 * text and localized button captions. OK trims and checks the text, and the caller reads
 * textBox1.Text after an OK result.
 */
namespace ACR.PRIVONO.TRPublic.TRMessageBox.Controls
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Asks for one line of text: a title, a prompt, the text to start with and its greatest
	/// length. With invalid characters given, OK refuses text that holds any of them.
	/// </summary>
	public class InputBox : Form
	{
		private Label label1;
		public TextBox textBox1;
		private Button button1;
		private Button button2;
		private char[] myInvalidChars;

		public InputBox(string title, string prompt, string defaultText, int maxLength)
			: this(title, prompt, defaultText, maxLength, new char[0])
		{
		}

		public InputBox(string title, string prompt, string defaultText, int maxLength, char[] invalidChars)
		{
			this.InitializeComponent();
			// A null set is replaced with an empty one so IndexOfAny always has an array to
			// search; an empty set accepts any text.
			this.myInvalidChars = (invalidChars == null) ? new char[0] : invalidChars;
			this.Text = title;
			this.label1.Text = prompt;
			this.textBox1.MaxLength = maxLength;
			this.textBox1.Text = defaultText;
			this.button1.Text = Preferences.GetResource("button1", "&OK");
			this.button2.Text = Preferences.GetResource("button2", "&Cancel");
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.textBox1 = new TextBox();
			this.button1 = new Button();
			this.button2 = new Button();
			base.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(8, 16);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.textBox1.Location = new Point(8, 40);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new Size(256, 20);
			this.textBox1.TabIndex = 1;
			this.button1.Location = new Point(96, 72);
			this.button1.Name = "button1";
			this.button1.TabIndex = 2;
			this.button1.Click += new EventHandler(this.button1_Click);
			this.button2.DialogResult = DialogResult.Cancel;
			this.button2.Location = new Point(184, 72);
			this.button2.Name = "button2";
			this.button2.TabIndex = 3;
			base.AcceptButton = this.button1;
			base.CancelButton = this.button2;
			base.ClientSize = new Size(274, 106);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.textBox1);
			base.Controls.Add(this.button1);
			base.Controls.Add(this.button2);
			base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			base.Name = "InputBox";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// The text is trimmed; OK closes the box only when it holds none of the invalid characters.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			// The trim is written back to the box, so the caller sees the trimmed text, and the
			// box shows it even when the text is refused.
			this.textBox1.Text = this.textBox1.Text.Trim();
			int index = this.textBox1.Text.IndexOfAny(this.myInvalidChars);
			if (index < 0)
			{
				base.DialogResult = DialogResult.OK;
				return;
			}
			string invalids = "";
			foreach (char c in this.myInvalidChars)
			{
				invalids += " " + c;
			}
			// The message names the first offending character and lists the whole set; the box
			// stays open because no DialogResult is set.
			MessageBox.Show(this, Preferences.GetResource("zmsgInvalidMessage", "Invalid character") + ": " + this.textBox1.Text[index]
				+ "\n\n" + Preferences.GetResource("zmsgInvalidHeader", "Invalid characters") + ":" + invalids,
				Preferences.GetResource("zmsgInvalidHeader", "Invalid characters"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
	}
}
