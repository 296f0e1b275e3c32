// Stand-in for QWhale.Editor (the code editor control) over a TextBox: what is typed is what is read, a TextSource
// shown in it follows its text both ways, and Readonly (its own or its source's) holds. Line numbers and
// highlighting are rendering and are not drawn; the gutter keeps its settings.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QWhale.Common;
using QWhale.Syntax;

namespace QWhale.Editor
{
	[Flags]
	public enum GutterOptions
	{
		PaintLineNumbers = 1,
	}

	public class Gutter
	{
		public GutterOptions Options { get; set; }
		public Color LineNumbersBackColor { get; set; }
		public int LineNumbersRightIndent { get; set; }
	}

	public class TextSource : Component
	{
		private string text = "";
		private bool readOnly;

		internal event EventHandler Changed;

		public TextSource(IContainer container)
		{
			container?.Add(this);
		}

		public Lexer Lexer { get; set; }

		public string Text
		{
			get { return text; }
			set { text = value ?? ""; Changed?.Invoke(this, EventArgs.Empty); }
		}

		public bool Readonly
		{
			get { return readOnly; }
			set { readOnly = value; Changed?.Invoke(this, EventArgs.Empty); }
		}
	}

	public class Selection
	{
		private readonly SyntaxEdit owner;

		internal Selection(SyntaxEdit owner) { this.owner = owner; }

		public void NewLine() { InsertString("\r\n"); }

		/// <summary>Replaces the selected text (or inserts at the caret) unless the editor is read-only.</summary>
		public void InsertString(string text)
		{
			if (!owner.ReadOnly)
				owner.SelectedText = text;
		}
	}

	public class SyntaxEdit : TextBox
	{
		private readonly ContextMenu defaultMenu = new ContextMenu();
		private TextSource source;
		private bool readOnly;
		private Color readonlyBackColor = Color.Empty;

		public SyntaxEdit(IContainer container)
		{
			container?.Add(this);
			Multiline = true;
			AcceptsReturn = true;
			AcceptsTab = true;
			WordWrap = false;
			ScrollBars = ScrollBars.Both;
			Gutter = new Gutter();
			Selection = new Selection(this);
			defaultMenu.Popup += DefaultMenuPopup;
			ContextMenu = defaultMenu;
		}

		public Gutter Gutter { get; private set; }
		public Selection Selection { get; private set; }
		public Lexer Lexer { get; set; }

		public bool UseDefaultMenu
		{
			get { return ContextMenu == defaultMenu; }
			set { ContextMenu = value ? defaultMenu : null; }
		}

		public bool Readonly
		{
			get { return readOnly; }
			set { readOnly = value; ApplyReadonly(); }
		}

		public Color ReadonlyBackColor
		{
			get { return readonlyBackColor; }
			set { readonlyBackColor = value; ApplyReadonly(); }
		}

		public TextSource Source
		{
			get { return source; }
			set
			{
				if (source != null)
					source.Changed -= SourceChanged;
				source = value;
				if (source != null)
				{
					source.Changed += SourceChanged;
					SourceChanged(source, EventArgs.Empty);
				}
			}
		}

		private void SourceChanged(object sender, EventArgs e)
		{
			if (Text != source.Text)
				Text = source.Text;
			ApplyReadonly();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (source != null && source.Text != Text)
				source.Text = Text;
			base.OnTextChanged(e);
		}

		private void ApplyReadonly()
		{
			ReadOnly = readOnly || (source != null && source.Readonly);
			if (ReadOnly && !readonlyBackColor.IsEmpty)
				BackColor = readonlyBackColor;
		}

		/// <summary>A TextBox keeps no redo step, so the menu has no Redo; the captions are read each time it opens.</summary>
		private void DefaultMenuPopup(object sender, EventArgs e)
		{
			defaultMenu.MenuItems.Clear();
			defaultMenu.MenuItems.Add(StringConsts.MenuUndoCaption, delegate { Undo(); }).Enabled = CanUndo && !ReadOnly;
			defaultMenu.MenuItems.Add("-");
			defaultMenu.MenuItems.Add(StringConsts.MenuCutCaption, delegate { Cut(); }).Enabled = SelectionLength > 0 && !ReadOnly;
			defaultMenu.MenuItems.Add(StringConsts.MenuCopyCaption, delegate { Copy(); }).Enabled = SelectionLength > 0;
			defaultMenu.MenuItems.Add(StringConsts.MenuPasteCaption, delegate { Paste(); }).Enabled = !ReadOnly;
			defaultMenu.MenuItems.Add(StringConsts.MenuDeleteCaption, delegate { SelectedText = ""; }).Enabled = SelectionLength > 0 && !ReadOnly;
			defaultMenu.MenuItems.Add("-");
			defaultMenu.MenuItems.Add(StringConsts.MenuSelectAllCaption, delegate { SelectAll(); });
		}
	}
}
