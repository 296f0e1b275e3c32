// Stand-in for C1.Win.C1Command (menus, toolbars, docking tabs and outbar): commands and links shown through Windows Forms ToolStrips.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
	[Flags]
	public enum ButtonLookFlags
	{
		Text = 1,
		Image = 2,
		TextAndImage = Text | Image
	}

	// The first four are the choices the preferences form offers, in that order.
	public enum LookAndFeelEnum
	{
		Default,
		WindowsXP,
		VisualStudio2005,
		Office2007,
		OutlookXP,
		WinXP = WindowsXP
	}

	public enum TabSizeModeEnum
	{
		Flexible
	}

	public enum TabStyleEnum
	{
		Rounded
	}

	public enum ButtonLayoutEnum
	{
		TextAfterImage
	}

	public delegate void ClickEventHandler(object sender, ClickEventArgs e);

	public class ClickEventArgs : EventArgs
	{
		public ClickEventArgs(C1CommandLink callerLink)
		{
			CallerLink = callerLink;
		}

		/// <summary>The link (menu entry or toolbar button) that was clicked.</summary>
		public C1CommandLink CallerLink { get; private set; }
	}

	/// <summary>
	/// An action with its text, image and state. Every link to it shows these, and a click on
	/// any of them raises Click.
	/// </summary>
	public class C1Command
	{
		private string text = "";
		private bool enabled = true, visible = true, isChecked, pressed, showShortcut = true;
		private int imageIndex = -1;
		private Shortcut shortcut;
		private string toolTipText;
		internal C1CommandHolder Holder;
		internal readonly List<C1CommandLink> Links = new List<C1CommandLink>();

		public string Name { get; set; }
		public object UserData { get; set; }
		public string Text { get { return text; } set { Set(ref text, value); } }
		public bool Enabled { get { return enabled; } set { Set(ref enabled, value); } }
		public bool Visible { get { return visible; } set { Set(ref visible, value); } }
		public bool Checked { get { return isChecked; } set { Set(ref isChecked, value); } }
		public bool Pressed { get { return pressed; } set { Set(ref pressed, value); } }
		public int ImageIndex { get { return imageIndex; } set { Set(ref imageIndex, value); } }
		public Shortcut Shortcut { get { return shortcut; } set { Set(ref shortcut, value); } }
		public bool ShowShortcut { get { return showShortcut; } set { Set(ref showShortcut, value); } }
		public string ToolTipText { get { return toolTipText; } set { Set(ref toolTipText, value); } }

		public event ClickEventHandler Click;
		public event EventHandler Select;

		private void Set<T>(ref T field, T value)
		{
			field = value;
			Changed();
		}

		internal void Changed()
		{
			foreach(C1CommandLink link in Links)
				link.Changed();
		}

		internal void OnClick(C1CommandLink link)
		{
			if(Click != null)
				Click(this, new ClickEventArgs(link));
		}

		internal void OnSelect()
		{
			if(Select != null)
				Select(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A command that opens a list of links: a submenu where it is linked, or a context menu.
	/// </summary>
	public class C1CommandMenu : C1Command
	{
		private Font font;
		private ContextMenuStrip contextStrip;
		// Every drop-down and context strip that shows this menu's links.
		internal readonly List<ToolStrip> Strips = new List<ToolStrip>();

		public C1CommandMenu()
		{
			CommandLinks = new C1CommandLinks(() =>
			{
				foreach(ToolStrip strip in Strips.ToArray())
					LinkStrip.Fill(strip, CommandLinks);
			});
		}

		public C1CommandLinks CommandLinks { get; private set; }
		public bool HideNonRecentLinks { get; set; }

		public Font Font
		{
			get { return font; }
			set
			{
				font = value;
				foreach(ToolStrip strip in Strips)
					strip.Font = value;
			}
		}

		/// <summary>Raised when the menu opens, after Select.</summary>
		public event EventHandler Popup;

		internal void Attach(ToolStrip strip)
		{
			Strips.Add(strip);
			if(font != null)
				strip.Font = font;
			LinkStrip.Fill(strip, CommandLinks);
		}

		internal void OnOpening()
		{
			OnSelect();
			if(Popup != null)
				Popup(this, EventArgs.Empty);
		}

		internal ContextMenuStrip ContextStrip
		{
			get
			{
				if(contextStrip == null)
				{
					contextStrip = new ContextMenuStrip();
					contextStrip.Opening += (s, e) => OnOpening();
					Attach(contextStrip);
				}
				return contextStrip;
			}
		}
	}

	public class C1ContextMenu : C1CommandMenu
	{
	}

	/// <summary>
	/// One place where a command is shown. Delimiter puts a separator before it; Text, when set,
	/// replaces the command's text on this link only.
	/// </summary>
	public class C1CommandLink
	{
		private C1Command command;
		private string text;
		private bool delimiter;
		// The menu entries or buttons (and their separators) that show this link now.
		internal readonly List<ToolStripItem> Items = new List<ToolStripItem>();

		public C1CommandLink() { }

		public C1CommandLink(C1Command command)
		{
			Command = command;
		}

		public C1Command Command
		{
			get { return command; }
			set
			{
				if(command != null)
					command.Links.Remove(this);
				command = value;
				if(value != null)
					value.Links.Add(this);
				Changed();
			}
		}

		public string Text
		{
			get { return text ?? (command == null ? "" : command.Text); }
			set { text = value; Changed(); }
		}

		public bool Delimiter
		{
			get { return delimiter; }
			set { delimiter = value; Changed(); }
		}

		internal void Changed()
		{
			foreach(ToolStripItem item in Items.ToArray())
				LinkStrip.Apply(this, item);
		}
	}

	/// <summary>The commands of a holder; adding one gives it the holder's images.</summary>
	public class C1Commands : ArrayList
	{
		private C1CommandHolder holder;

		internal C1Commands(C1CommandHolder holder)
		{
			this.holder = holder;
		}

		public new C1Command this[int index] { get { return (C1Command)base[index]; } }

		public override int Add(object value)
		{
			int index = base.Add(value);
			((C1Command)value).Holder = holder;
			((C1Command)value).Changed();
			return index;
		}

		public override void AddRange(ICollection c)
		{
			foreach(object command in c)
				Add(command);
		}
	}

	/// <summary>The links of a menu or toolbar; every change rebuilds what shows them.</summary>
	public class C1CommandLinks : ArrayList
	{
		private Action changed;

		internal C1CommandLinks(Action changed)
		{
			this.changed = changed;
		}

		public override int Add(object value)
		{
			int index = base.Add(value);
			changed();
			return index;
		}

		public override void AddRange(ICollection c)
		{
			base.AddRange(c);
			changed();
		}

		public override void Clear()
		{
			base.Clear();
			changed();
		}
	}

	/// <summary>
	/// Holds a form's commands and their image list. LayoutLoad is raised when the owner form
	/// loads, after the form's own Load handlers, the point where the layout (kept in Layout) is in place.
	/// </summary>
	public class C1CommandHolder : Component, ISupportInitialize
	{
		private ImageList imageList;
		private Color imageTransparentColor;
		private ContainerControl owner;

		public C1CommandHolder()
		{
			Commands = new C1Commands(this);
		}

		public C1Commands Commands { get; private set; }
		public LookAndFeelEnum LookAndFeel { get; set; }
		public string Layout { get; set; }
		public string LayoutKeyName { get; set; }
		public C1MainMenu MainMenu { get; internal set; }

		public event EventHandler LayoutLoad;

		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; Refresh(); }
		}

		public Color ImageTransparentColor
		{
			get { return imageTransparentColor; }
			set { imageTransparentColor = value; Refresh(); }
		}

		public ContainerControl Owner
		{
			get { return owner; }
			set { owner = value; }
		}

		/// <summary>Right-clicking control opens menu.</summary>
		public void SetC1ContextMenu(Control control, C1ContextMenu menu)
		{
			control.ContextMenuStrip = menu.ContextStrip;
		}

		private void Refresh()
		{
			foreach(C1Command command in Commands)
				command.Changed();
		}

		public void BeginInit() { }
		// The designer ends the holder's initialization after it has hooked the form's Load.
		public void EndInit()
		{
			Form form = owner as Form;
			if(form != null)
				form.Load += (s, e) => { if(LayoutLoad != null) LayoutLoad(this, EventArgs.Empty); };
		}
	}

	/// <summary>Builds ToolStrip items from links and keeps them showing their commands.</summary>
	internal static class LinkStrip
	{
		internal static void Fill(ToolStrip strip, C1CommandLinks links)
		{
			Detach(strip);
			strip.Items.Clear();
			foreach(C1CommandLink link in links)
			{
				ToolStripItem item = strip is C1ToolBar ? (ToolStripItem)new ToolStripButton() : new ToolStripMenuItem();
				ToolStripSeparator separator = new ToolStripSeparator();
				item.Tag = separator.Tag = link;
				item.Click += (s, e) => { if(link.Command != null) link.Command.OnClick(link); };
				strip.Items.Add(separator);
				strip.Items.Add(item);
				link.Items.Add(separator);
				link.Items.Add(item);
				Apply(link, separator);
				Apply(link, item);
			}
		}

		private static void Detach(ToolStrip strip)
		{
			foreach(ToolStripItem item in strip.Items)
			{
				C1CommandLink link = (C1CommandLink)item.Tag;
				link.Items.Remove(item);
				C1CommandMenu menu = link.Command as C1CommandMenu;
				ToolStripMenuItem menuItem = item as ToolStripMenuItem;
				if(menu != null && menuItem != null && menu.Strips.Remove(menuItem.DropDown))
					Detach(menuItem.DropDown);
			}
		}

		internal static void Apply(C1CommandLink link, ToolStripItem item)
		{
			C1Command command = link.Command;
			bool shown = command != null && command.Visible;
			if(item is ToolStripSeparator)
			{
				item.Available = shown && link.Delimiter;
				return;
			}
			item.Available = shown;
			if(command == null)
				return;
			item.Text = link.Text;
			item.Enabled = command.Enabled;
			item.ToolTipText = command.ToolTipText;
			C1CommandHolder holder = command.Holder;
			ImageList images = holder == null ? null : holder.ImageList;
			item.Image = images != null && command.ImageIndex >= 0 && command.ImageIndex < images.Images.Count ? images.Images[command.ImageIndex] : null;
			if(holder != null)
				item.ImageTransparentColor = holder.ImageTransparentColor;
			ToolStripButton button = item as ToolStripButton;
			if(button != null)
			{
				button.Checked = command.Checked || command.Pressed;
				((C1ToolBar)button.Owner).ApplyLook(button);
			}
			ToolStripMenuItem menuItem = item as ToolStripMenuItem;
			if(menuItem != null)
			{
				menuItem.Checked = command.Checked;
				Keys keys = (Keys)command.Shortcut;
				if(ToolStripManager.IsValidShortcut(keys))
					menuItem.ShortcutKeys = keys;
				menuItem.ShowShortcutKeys = command.ShowShortcut;
				C1CommandMenu menu = command as C1CommandMenu;
				if(menu != null && !menu.Strips.Contains(menuItem.DropDown))
				{
					menu.Attach(menuItem.DropDown);
					menuItem.DropDownOpening += (s, e) => menu.OnOpening();
				}
			}
		}
	}
}
