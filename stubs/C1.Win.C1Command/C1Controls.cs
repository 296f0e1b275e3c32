// Stand-in for C1.Win.C1Command (menus, toolbars, docking tabs and outbar): the controls, over MenuStrip, ToolStrip, TabControl and Panel.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
	/// <summary>The form's menu bar, showing its links as menus.</summary>
	public class C1MainMenu : MenuStrip
	{
		private C1CommandHolder holder;

		public C1MainMenu()
		{
			CommandLinks = new C1CommandLinks(() => LinkStrip.Fill(this, CommandLinks));
		}

		public C1CommandLinks CommandLinks { get; private set; }

		public C1CommandHolder CommandHolder
		{
			get { return holder; }
			set { holder = value; value.MainMenu = this; }
		}

		public bool CanMerge
		{
			get { return AllowMerge; }
			set { AllowMerge = value; }
		}
	}

	/// <summary>
	/// A toolbar showing its links as buttons. It is placed by Location in its dock, and never
	/// floats here.
	/// </summary>
	public class C1ToolBar : ToolStrip
	{
		private ButtonLookFlags lookHorz = ButtonLookFlags.Image, lookVert = ButtonLookFlags.Image;
		private int minButtonSize;
		private StringAlignment buttonAlign = StringAlignment.Center;

		public C1ToolBar()
		{
			Dock = DockStyle.None;
			GripStyle = ToolStripGripStyle.Hidden;
			CommandLinks = new C1CommandLinks(() => LinkStrip.Fill(this, CommandLinks));
		}

		public C1CommandLinks CommandLinks { get; private set; }
		public C1CommandHolder CommandHolder { get; set; }
		public bool Movable { get; set; }
		public bool Floating { get { return false; } }
		// Vertical bars always show the image before the text.
		public ButtonLayoutEnum ButtonLayoutVert { get; set; }

		public bool ShowToolTips
		{
			get { return ShowItemToolTips; }
			set { ShowItemToolTips = value; }
		}

		public ButtonLookFlags ButtonLookHorz
		{
			get { return lookHorz; }
			set { lookHorz = value; Relook(); }
		}

		public ButtonLookFlags ButtonLookVert
		{
			get { return lookVert; }
			set { lookVert = value; Relook(); }
		}

		public bool Horizontal
		{
			get { return LayoutStyle != ToolStripLayoutStyle.VerticalStackWithOverflow; }
			set { LayoutStyle = value ? ToolStripLayoutStyle.HorizontalStackWithOverflow : ToolStripLayoutStyle.VerticalStackWithOverflow; Relook(); }
		}

		public StringAlignment ButtonAlign
		{
			get { return buttonAlign; }
			set { buttonAlign = value; Relook(); }
		}

		/// <summary>Buttons are at least this wide and high.</summary>
		public int MinButtonSize
		{
			get { return minButtonSize; }
			set { minButtonSize = value; Relook(); }
		}

		private void Relook()
		{
			foreach(ToolStripItem item in Items)
				if(item is ToolStripButton)
					ApplyLook((ToolStripButton)item);
		}

		internal void ApplyLook(ToolStripButton button)
		{
			ButtonLookFlags look = Horizontal ? lookHorz : lookVert;
			button.DisplayStyle = look == ButtonLookFlags.Image ? ToolStripItemDisplayStyle.Image
				: look == ButtonLookFlags.Text ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
			button.TextImageRelation = Horizontal ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
			button.TextAlign = button.ImageAlign = buttonAlign == StringAlignment.Near ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter;
			button.ImageScaling = ToolStripItemImageScaling.None;
			button.AutoSize = true;
			if(minButtonSize > 0)
			{
				Size size = button.GetPreferredSize(Size.Empty);
				button.AutoSize = false;
				button.Size = new Size(Math.Max(size.Width, minButtonSize), Math.Max(size.Height, minButtonSize));
			}
			// Sizing a button alone does not lay the bar out again, which fits it to the bar's height.
			PerformLayout();
		}
	}

	/// <summary>A docking area for toolbars and docking tabs; a docking tab in it fills it.</summary>
	public class C1CommandDock : Panel, ISupportInitialize
	{
		public C1CommandDock()
		{
			Dock = DockStyle.Top;
		}

		public bool AllowFloat { get; set; }
		public bool AutoDockBottom { get; set; }
		public bool AutoDockLeft { get; set; }
		public bool AutoDockRight { get; set; }
		public bool AutoDockTop { get; set; }
		public int Id { get; set; }

		protected override void OnControlAdded(ControlEventArgs e)
		{
			if(e.Control is C1DockingTab)
				e.Control.Dock = DockStyle.Fill;
			base.OnControlAdded(e);
		}

		public void BeginInit() { }
		public void EndInit() { }
	}

	/// <summary>Tabbed pages; the look settings are kept only.</summary>
	public class C1DockingTab : TabControl, ISupportInitialize
	{
		public bool Animate { get; set; }
		public BorderStyle BorderStyle { get; set; }
		public bool CanAutoHide { get; set; }
		public bool ShowSingleTab { get; set; }
		public int SplitterWidth { get; set; }
		public bool TabsCanFocus { get; set; }
		public ButtonLookFlags TabLook { get; set; }
		public TabSizeModeEnum TabSizeMode { get; set; }
		public TabStyleEnum TabStyle { get; set; }

		public void BeginInit() { }
		public void EndInit() { }

		protected override Control.ControlCollection CreateControlsInstance()
		{
			return new PageCollection(this);
		}

		/// <summary>A page added again stays where it is (a TabControl would hide it).</summary>
		private class PageCollection : TabControl.ControlCollection
		{
			public PageCollection(C1DockingTab owner) : base(owner) { }

			public override void Add(Control value)
			{
				if(!Contains(value))
					base.Add(value);
			}
		}
	}

	public class C1DockingTabPage : TabPage
	{
		public string CaptionText { get; set; }
	}

	/// <summary>
	/// Pages stacked under header buttons; the selected page's body takes the space left over.
	/// </summary>
	public class C1OutBar : Panel, ISupportInitialize
	{
		private int selectedIndex;

		public bool Animate { get; set; }
		public bool ShowScrollButtons { get; set; }
		public LookAndFeelEnum LookAndFeel { get; set; }

		public event EventHandler SelectedPageChanged;

		public List<C1OutPage> Pages { get { return Controls.OfType<C1OutPage>().ToList(); } }

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				if(value == selectedIndex)
					return;
				selectedIndex = value;
				PerformLayout();
				if(SelectedPageChanged != null)
					SelectedPageChanged(this, EventArgs.Empty);
			}
		}

		public C1OutPage SelectedPage
		{
			get
			{
				List<C1OutPage> pages = Pages;
				return selectedIndex >= 0 && selectedIndex < pages.Count ? pages[selectedIndex] : null;
			}
			set { SelectedIndex = Pages.IndexOf(value); }
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			C1OutPage page = e.Control as C1OutPage;
			if(page != null)
			{
				Controls.Add(page.Header);
				page.Header.Click += (s, a) => SelectedPage = page;
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			List<C1OutPage> shown = Pages.FindAll(p => p.PageVisible);
			C1OutPage selected = SelectedPage;
			int width = ClientSize.Width, headerHeight = Font.Height + 8, y = 0;
			int bodyHeight = Math.Max(0, ClientSize.Height - shown.Count * headerHeight);
			foreach(C1OutPage page in shown)
			{
				page.Header.SetBounds(0, y, width, headerHeight);
				y += headerHeight;
				int height = page == selected ? bodyHeight : 0;
				page.SetBounds(0, y, width, height);
				y += height;
			}
		}

		public void BeginInit() { }
		public void EndInit() { }
	}

	/// <summary>
	/// A page of the outbar. PageVisible shows or hides it in the bar; setting Visible to true
	/// selects it.
	/// </summary>
	public class C1OutPage : Panel
	{
		internal readonly Button Header = new Button();
		private bool pageVisible = true;

		public bool PageVisible
		{
			get { return pageVisible; }
			set
			{
				pageVisible = value;
				base.Visible = value;
				Header.Visible = value;
				if(Parent != null)
					Parent.PerformLayout();
			}
		}

		public new bool Visible
		{
			get { return base.Visible; }
			set
			{
				base.Visible = value;
				C1OutBar bar = Parent as C1OutBar;
				if(value && bar != null)
					bar.SelectedPage = this;
			}
		}

		public bool IsSelected
		{
			get { C1OutBar bar = Parent as C1OutBar; return bar != null && bar.SelectedPage == this; }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			Header.Text = Text;
			base.OnTextChanged(e);
		}
	}
}
