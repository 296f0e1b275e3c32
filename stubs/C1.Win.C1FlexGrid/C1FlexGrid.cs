// Stands in for the ComponentOne FlexGrid control (C1.Win.C1FlexGrid): a grid over DataGridView
// in virtual mode. The grid keeps its own rows, columns, cell data, check boxes and styles; fixed
// rows and columns are ordinary cells drawn with the Fixed style. It draws the cells itself (styles,
// data maps and formats, check boxes, tree nodes, merged and spilled text). An edit lays a TextBox
// or ComboBox over the cell and raises BeforeEdit, StartEdit, SetupEditor, ValidateEdit (which can
// refuse the value) and AfterEdit; the edit of a "..." cell (its button, F2 or a key) raises
// CellButtonClick between StartEdit and AfterEdit in place of an editor; a selection change raises
// SelChange and AfterSelChange; a node collapsed or expanded, by a click or in code, raises
// AfterCollapse.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public delegate void RowColEventHandler(object sender, RowColEventArgs e);
	public delegate void RangeEventHandler(object sender, RangeEventArgs e);
	public delegate void ValidateEditEventHandler(object sender, ValidateEditEventArgs e);
	public delegate void BeforeMouseDownEventHandler(object sender, BeforeMouseDownEventArgs e);
	public delegate void KeyPressEditEventHandler(object sender, KeyPressEditEventArgs e);
	public delegate void KeyEditEventHandler(object sender, KeyEditEventArgs e);

	public class RowColEventArgs : EventArgs
	{
		public int Row, Col;
		public bool Cancel;
		public RowColEventArgs(int row, int col) { Row = row; Col = col; }
	}

	public class ValidateEditEventArgs : RowColEventArgs
	{
		public ValidateEditEventArgs(int row, int col) : base(row, col) { }
	}

	/// <summary>
	/// RangeEventArgs is empty in this stub, so AfterSelChange handlers get no ranges; the real
	/// class carries the OldRange and NewRange of the selection change.
	/// </summary>
	public class RangeEventArgs : EventArgs
	{
	}

	public class BeforeMouseDownEventArgs : EventArgs
	{
		public bool Cancel;
	}

	public class KeyPressEditEventArgs : KeyPressEventArgs
	{
		public int Row, Col;
		public KeyPressEditEventArgs(int row, int col, char keyChar) : base(keyChar) { Row = row; Col = col; }
	}

	public class KeyEditEventArgs : KeyEventArgs
	{
		public KeyEditEventArgs(Keys keyData) : base(keyData) { }
	}

	/// <summary>
	/// Only three alignments exist in this stub, so a designer string naming another one, such as
	/// GeneralCenter or LeftTop, makes Enum.Parse throw here; the real enum covers Left, Center,
	/// Right and General, each with Top, Center and Bottom.
	/// </summary>
	public enum TextAlignEnum { LeftCenter, CenterCenter, RightCenter }
	public enum BorderStyleEnum { None, Flat, Raised, Inset, Fillet, Etched }
	public enum DisplayEnum { TextOnly, ImageOnly, Overlay, Show, Blank, Hide, None }
	public enum ImageAlignEnum { CenterCenter }
	public enum CheckEnum { None, Checked, Unchecked }
	public enum AllowMergingEnum { None, Free, RestrictCols, RestrictAll, Spill }
	/// <summary>
	/// Only None exists in this stub and the grid never sorts, whatever this field or a column's
	/// AllowSorting says; the real enum also has modes such as Free, under which a click on a
	/// column heading sorts the rows.
	/// </summary>
	public enum AllowSortingEnum { None }
	public enum AllowDraggingEnum { None }
	public enum AllowResizingEnum { None, Columns }
	public enum SelectionModeEnum { Default, Cell, CellRange, Row }
	public enum HighLightEnum { Never, Always }
	public enum FocusRectEnum { None, Light, Solid }
	public enum KeyActionEnum { None, MoveAcross }
	[Flags]
	public enum TreeStyleFlags { Lines = 1, Symbols = 2, Leaf = 4, Simple = Lines | Symbols, SimpleLeaf = Simple | Leaf }

	public class CellBorder
	{
		public BorderStyleEnum Style;
		public int Width = 1;
		public Color Color = Color.Black;
	}

	/// <summary>A named style; what it leaves unset comes from the style it is based on (Normal).</summary>
	public class CellStyle
	{
		internal CellStyle BasedOn;
		Color? backColor, foreColor;
		Font font;
		TextAlignEnum? textAlign;
		string comboList;
		public string Name;
		public CellBorder Border = new CellBorder();
		public DisplayEnum Display;
		public ImageAlignEnum ImageAlign;
		public bool WordWrap;
		public System.Drawing.Printing.Margins Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
		public IDictionary DataMap;
		public Type DataType;
		public string Format;

		internal CellStyle(string name, CellStyle basedOn) { Name = name; BasedOn = basedOn; }

		internal bool HasBackColor { get { return backColor.HasValue; } }

		// Text is not drawn for these.
		internal bool HidesText { get { return Display == DisplayEnum.ImageOnly || Display == DisplayEnum.Blank || Display == DisplayEnum.Hide || Display == DisplayEnum.None; } }

		public Color BackColor { get { return backColor ?? (BasedOn != null ? BasedOn.BackColor : SystemColors.Window); } set { backColor = value; } }
		public Color ForeColor { get { return foreColor ?? (BasedOn != null ? BasedOn.ForeColor : SystemColors.WindowText); } set { foreColor = value; } }
		public Font Font { get { return font ?? BasedOn?.Font; } set { font = value; } } // none set: the grid's font
		public TextAlignEnum TextAlign { get { return textAlign ?? (BasedOn != null ? BasedOn.TextAlign : TextAlignEnum.LeftCenter); } set { textAlign = value; } }
		public string ComboList { get { return comboList ?? BasedOn?.ComboList; } set { comboList = value; } }

		// Reads "Key:Value;Key:Value;" as written by the designer.
		internal void Parse(string text)
		{
			foreach (string item in text.Split(';'))
			{
				int i = item.IndexOf(':');
				if (i < 0)
					continue;
				string key = item.Substring(0, i).Trim(), val = item.Substring(i + 1).Trim();
				// Only these five keys are read in this stub; others the designer writes, such as
				// Margins, WordWrap, DataType, Format or ImageAlign, are skipped silently, while
				// the real grid applies them to the style.
				switch (key)
				{
					case "BackColor": BackColor = (Color)new ColorConverter().ConvertFromInvariantString(val); break;
					case "ForeColor": ForeColor = (Color)new ColorConverter().ConvertFromInvariantString(val); break;
					case "Font": Font = (Font)new FontConverter().ConvertFromInvariantString(val); break;
					case "TextAlign": TextAlign = (TextAlignEnum)Enum.Parse(typeof(TextAlignEnum), val); break;
					// Only the border style is taken from the comma list, so the width and colour
					// that follow it keep their defaults in this stub; the real grid reads those
					// too.
					case "Border": Border.Style = (BorderStyleEnum)Enum.Parse(typeof(BorderStyleEnum), val.Split(',')[0]); break;
				}
			}
		}

	}

	public class CellStyleCollection : System.Collections.IEnumerable
	{
		readonly Dictionary<string, CellStyle> styles = new Dictionary<string, CellStyle>();

		public System.Collections.IEnumerator GetEnumerator() { return styles.Values.GetEnumerator(); }

		// "Name{Key:Value;...}\tName{...}\t" as the designer writes it.
		public CellStyleCollection(string text)
		{
			styles["Normal"] = new CellStyle("Normal", null);
			Fixed.BackColor = SystemColors.Control;
			Highlight.BackColor = SystemColors.Highlight;
			Highlight.ForeColor = SystemColors.HighlightText;
			foreach (string part in text.Split('\t'))
			{
				int i = part.IndexOf('{');
				if (i > 0)
					this[part.Substring(0, i)].Parse(part.Substring(i + 1).TrimEnd('}'));
			}
		}

		public CellStyle this[string name]
		{
			get
			{
				CellStyle s;
				if (!styles.TryGetValue(name, out s))
					styles[name] = s = new CellStyle(name, styles["Normal"]);
				return s;
			}
		}

		public CellStyle Normal { get { return this["Normal"]; } }
		public CellStyle Fixed { get { return this["Fixed"]; } }
		public CellStyle Highlight { get { return this["Highlight"]; } }
		public CellStyle Focus { get { return this["Focus"]; } }
		public CellStyle EmptyArea { get { return this["EmptyArea"]; } }

		public CellStyle Add(string name)
		{
			return this[name];
		}

		/// <summary>A new style of that name; what it leaves unset comes from basedOn.</summary>
		public CellStyle Add(string name, CellStyle basedOn)
		{
			return styles[name] = new CellStyle(name, basedOn);
		}
	}

	public class Node
	{
		readonly Row row;
		internal int level;
		internal bool collapsed;
		internal Node(Row row) { this.row = row; }

		public int Level { get { return level; } set { level = value; row.Grid.SyncRows(); } }
		public bool Collapsed { get { return collapsed; } set { if (collapsed == value) return; collapsed = value; row.Grid.CollapsedNodes += value ? 1 : -1; row.Grid.SyncRows(); row.Grid.OnAfterCollapse(row.Index); } }
		public bool Expanded { get { return !Collapsed; } set { Collapsed = !value; } }
	}

	/// <summary>What rows and columns share.</summary>
	public abstract class RowCol
	{
		internal C1FlexGridBase Grid;
		internal bool visible = true;
		public bool AllowEditing = true;
		public bool AllowMerging;
		public object UserData;
		public Type DataType;
		public string Format;
		public string ComboList;
		public IDictionary DataMap;
		public CellStyle Style;
		internal RowCol(C1FlexGridBase grid) { Grid = grid; }

		public abstract int Index { get; }
		public virtual bool Visible { get { return visible; } set { visible = value; Grid.SyncRows(); } }

		public CellStyle StyleNew
		{
			get { return Style ?? (Style = new CellStyle(null, Grid.Styles.Normal)); }
		}

		public TextAlignEnum TextAlign { get { return StyleNew.TextAlign; } set { StyleNew.TextAlign = value; } }
	}

	public class Row : RowCol
	{
		internal readonly Dictionary<Column, Cell> Cells = new Dictionary<Column, Cell>();
		internal int height = -1;
		Node node;
		public bool IsNode;
		internal Row(C1FlexGridBase grid) : base(grid) { }

		public override int Index { get { return Grid.Rows.IndexOf(this); } }
		/// <summary>A node row's own node; any other row's is its parent's, the nearest node row above it, or null where there is none.</summary>
		public Node Node
		{
			get
			{
				if (IsNode)
					return node ?? (node = new Node(this));
				for (int r = Index - 1; r >= 0; r--)
					if (Grid.Rows[r].IsNode)
						return Grid.Rows[r].Node;
				return null;
			}
		}
		public object this[int col] { get { return Grid.GetData(Index, col); } set { Grid.SetData(Index, col, value); } }
		public int Height { get { return height < 0 ? Grid.Rows.DefaultSize : height; } set { height = value; Grid.SyncRows(); } }

		/// <summary>A row under a collapsed node is hidden with it.</summary>
		public override bool Visible
		{
			get
			{
				if (Grid.CollapsedNodes == 0)
					return visible;
				int level = IsNode ? Node.level : int.MaxValue;
				for (int r = Index - 1; r >= 0 && level > 0; r--)
				{
					Row above = Grid.Rows[r];
					if (above.IsNode && above.Node.level < level)
					{
						if (above.Node.collapsed)
							return false;
						level = above.Node.level;
					}
				}
				return visible;
			}
			set { base.Visible = value; }
		}
	}

	public class Column : RowCol
	{
		internal int width = -1;
		public string Name;
		public bool AllowSorting = true;
		internal Column(C1FlexGridBase grid) : base(grid) { }

		public override int Index { get { return Grid.Cols.IndexOf(this); } }
		public int Width { get { return width < 0 ? Grid.Cols.DefaultSize : width; } set { width = value; Grid.SyncCols(); } }
	}

	internal class Cell
	{
		public object Data;
		public CellStyle Style;
		public CheckEnum Check;
	}

	public abstract class RowColCollection<T> where T : RowCol
	{
		internal readonly List<T> Items = new List<T>();
		internal readonly C1FlexGridBase Grid;
		int fixedCount;
		internal RowColCollection(C1FlexGridBase grid) { Grid = grid; }
		internal abstract T Create();
		internal abstract void Sync();

		public T this[int index] { get { return Items[index]; } }
		public int IndexOf(T item) { return Items.IndexOf(item); }
		public int Fixed { get { return fixedCount; } set { fixedCount = value; Sync(); } }
		/// <summary>
		/// Rows.Frozen is ignored in this stub, because SyncRows freezes only the fixed rows, while
		/// SyncCols honours Cols.Frozen; in the real grid this many scrollable rows also stay in
		/// place.
		/// </summary>
		public int Frozen;
		public int DefaultSize { get { return defaultSize; } set { defaultSize = value; Sync(); } }
		internal int defaultSize;

		public int Count
		{
			get { return Items.Count; }
			set
			{
				while (Items.Count > value)
					Items.RemoveAt(Items.Count - 1);
				while (Items.Count < value)
					Items.Add(Create());
				Sync();
			}
		}

		public T Add()
		{
			T item = Create();
			Items.Add(item);
			Sync();
			return item;
		}

		public T Insert(int index)
		{
			T item = Create();
			Items.Insert(index, item);
			Sync();
			return item;
		}

		public void Remove(int index)
		{
			Items.RemoveAt(index);
			Sync();
		}
	}

	public class RowCollection : RowColCollection<Row>
	{
		internal RowCollection(C1FlexGridBase grid) : base(grid) { defaultSize = 17; }
		internal override Row Create() { return new Row(Grid); }
		internal override void Sync() { Grid.SyncRows(); }
	}

	public class ColumnCollection : RowColCollection<Column>
	{
		internal ColumnCollection(C1FlexGridBase grid) : base(grid) { defaultSize = 85; }
		internal override Column Create() { return new Column(Grid); }
		internal override void Sync() { Grid.SyncCols(); }

		public Column this[string name]
		{
			get { return Items.Find(c => c.Name == name); }
		}
	}

	/// <summary>A block of cells from (r1, c1) to (r2, c2).</summary>
	public class CellRange
	{
		internal C1FlexGridBase Grid;
		public int r1, c1, r2, c2;

		public CellRange() { }

		internal CellRange(C1FlexGridBase grid, int row1, int col1, int row2, int col2)
		{
			Grid = grid;
			// Corners are put in order here, so r1 is never below r2 and c1 never right of c2; the
			// real CellRange keeps them as given, with r1 and c1 at the cursor, and offers
			// Normalize for this.
			r1 = Math.Min(row1, row2); r2 = Math.Max(row1, row2);
			c1 = Math.Min(col1, col2); c2 = Math.Max(col1, col2);
		}

		/// <summary>Reads the top-left cell; sets every cell of the range.</summary>
		public object Data
		{
			get { return Grid.GetData(r1, c1); }
			set { ForEach(c => c.Data = value); }
		}

		public CellStyle Style
		{
			get { return Grid.GetCell(r1, c1, false)?.Style; }
			set { ForEach(c => c.Style = value); }
		}

		/// <summary>A style of the range's own, based on the style its first cell had.</summary>
		public CellStyle StyleNew
		{
			get
			{
				CellStyle s = Style;
				if (s == null || s.Name != null)
					Style = s = new CellStyle(null, s ?? Grid.GetCellStyleDisplay(r1, c1));
				return s;
			}
		}

		public object UserData
		{
			get { return Grid.Rows[r1].UserData; }
			set { for (int r = r1; r <= r2; r++) Grid.Rows[r].UserData = value; }
		}

		void ForEach(Action<Cell> action)
		{
			for (int r = r1; r <= r2; r++)
				for (int c = c1; c <= c2; c++)
					action(Grid.GetCell(r, c, true));
			Grid.Invalidate();
		}
	}

	public class GridTree
	{
		readonly C1FlexGridBase grid;
		int column = -1;
		internal GridTree(C1FlexGridBase grid) { this.grid = grid; }
		public TreeStyleFlags Style = TreeStyleFlags.Simple;
		public int Indent = 16;
		public int Column { get { return column; } set { column = value; grid.Invalidate(); } }
	}

	public class C1FlexGridBase : DataGridView
	{
		readonly RowCollection rows;
		readonly ColumnCollection cols;
		CellStyleCollection styles = new CellStyleCollection("");
		readonly GridTree tree;
		bool redraw = true, syncing;
		CellRange lastSel = new CellRange();
		Control editor;
		int editRow = -1, editCol = -1;
		Point mouse, pressed = new Point(-1, -1);

		public event RowColEventHandler BeforeEdit, StartEdit, AfterEdit, SetupEditor, CellButtonClick, AfterCollapse;
		public event ValidateEditEventHandler ValidateEdit;
		public event RangeEventHandler AfterSelChange;
		public event EventHandler SelChange, ChangeEdit, EnterCell, LeaveCell;
		public event BeforeMouseDownEventHandler BeforeMouseDown;
		public event KeyPressEditEventHandler KeyPressEdit;
		public event KeyEditEventHandler KeyDownEdit;

		public C1FlexGridBase()
		{
			rows = new RowCollection(this);
			cols = new ColumnCollection(this);
			tree = new GridTree(this);
			VirtualMode = true;
			ReadOnly = true;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			AllowUserToResizeRows = false;
			ColumnHeadersVisible = false;
			RowHeadersVisible = false;
			BackgroundColor = SystemColors.AppWorkspace;
			base.SelectionMode = DataGridViewSelectionMode.CellSelect;
			rows.Count = 50;
			rows.Fixed = 1;
			cols.Count = 10;
			cols.Fixed = 1;
		}

		public new RowCollection Rows { get { return rows; } }
		public ColumnCollection Cols { get { return cols; } }
		public GridTree Tree { get { return tree; } }
		public CellStyleCollection Styles { get { return styles; } set { styles = value; Invalidate(); } }
		public Control Editor { get { return editor; } }

		public bool AllowEditing = true;
		public AllowMergingEnum AllowMerging;
		public AllowSortingEnum AllowSorting;
		public AllowDraggingEnum AllowDragging;
		public FocusRectEnum FocusRect;
		public HighLightEnum HighLight = HighLightEnum.Always;
		public KeyActionEnum KeyActionEnter, KeyActionTab;
		public bool ScrollTrack, ShowSort, ScrollTips, AutoResize;
		public string ClipSeparators = "\t\n";

		public AllowResizingEnum AllowResizing
		{
			get { return AllowUserToResizeColumns ? AllowResizingEnum.Columns : AllowResizingEnum.None; }
			set { AllowUserToResizeColumns = value == AllowResizingEnum.Columns; }
		}

		public new SelectionModeEnum SelectionMode
		{
			get { return selectionMode; }
			set
			{
				selectionMode = value;
				base.SelectionMode = value == SelectionModeEnum.Row ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
				MultiSelect = value != SelectionModeEnum.Cell && value != SelectionModeEnum.Row;
			}
		}
		SelectionModeEnum selectionMode;

		public new Util.BaseControls.BorderStyleEnum BorderStyle
		{
			get { return borderStyle; }
			set
			{
				borderStyle = value;
				base.BorderStyle = value == Util.BaseControls.BorderStyleEnum.None ? System.Windows.Forms.BorderStyle.None
					: System.Windows.Forms.BorderStyle.Fixed3D;
			}
		}
		Util.BaseControls.BorderStyleEnum borderStyle = Util.BaseControls.BorderStyleEnum.Light3D;

		public bool ExtendLastCol
		{
			get { return extendLastCol; }
			set { extendLastCol = value; SyncCols(); }
		}
		bool extendLastCol;

		public bool Redraw
		{
			get { return redraw; }
			set { redraw = value; if (value) { SyncRows(); Invalidate(); } }
		}

		/// <summary>"count,fixed,...,Columns:index{Key:Value;...}\t..." as the designer writes it.</summary>
		public string ColumnInfo
		{
			// Only TextAlign and AllowSorting are read from each column entry in this stub, and
			// the property cannot be read back; the real grid also restores entries such as Name,
			// Caption and Width from this string.
			set
			{
				string[] head = value.Split(',');
				cols.Count = int.Parse(head[0]);
				cols.Fixed = int.Parse(head[1]);
				int i = value.IndexOf("Columns:");
				foreach (string part in value.Substring(i + 8).Split('\t'))
				{
					int b = part.IndexOf('{');
					if (b <= 0)
						continue;
					Column col = cols[int.Parse(part.Substring(0, b))];
					foreach (string item in part.Substring(b + 1).TrimEnd('}').Split(';'))
					{
						string[] kv = item.Split(new[] { ':' }, 2);
						if (kv[0] == "TextAlign")
							col.TextAlign = (TextAlignEnum)Enum.Parse(typeof(TextAlignEnum), kv[1]);
						else if (kv[0] == "AllowSorting")
							col.AllowSorting = bool.Parse(kv[1]);
					}
				}
			}
		}

		// --- cells ---

		internal Cell GetCell(int row, int col, bool create)
		{
			Row r = rows[row];
			Column c = cols[col];
			Cell cell;
			if (!r.Cells.TryGetValue(c, out cell) && create)
				r.Cells[c] = cell = new Cell();
			return cell;
		}

		public new object this[int row, int col]
		{
			get { return GetData(row, col); }
			set { SetData(row, col, value); }
		}

		public object this[int row, string colName]
		{
			get { return GetData(row, cols[colName].Index); }
			set { SetData(row, cols[colName].Index, value); }
		}

		public object GetData(int row, int col)
		{
			return GetCell(row, col, false)?.Data;
		}

		public object GetData(int row, string colName) { return GetData(row, cols[colName].Index); }
		public bool SetData(int row, string colName, object value) { return SetData(row, cols[colName].Index, value); }

		/// <summary>
		/// The value is stored as given and true is returned every time; the real grid first
		/// converts it to the cell's DataType and returns false when that conversion fails.
		/// </summary>
		public bool SetData(int row, int col, object value)
		{
			GetCell(row, col, true).Data = value;
			Repaint(row, col);
			return true;
		}

		void Repaint(int row, int col)
		{
			if (row < base.Rows.Count && col < ColumnCount)
				InvalidateCell(col, row);
		}

		Font FontOf(CellStyle s) { return s.Font ?? Font; }

		public void SetData(CellRange range, object value) { GetCellRange(range.r1, range.c1, range.r2, range.c2).Data = value; }

		public string GetDataDisplay(int row, int col)
		{
			object data = GetData(row, col);
			if (data == null)
				return "";
			IDictionary map = GetDataMap(row, col);
			if (map != null && map.Contains(data))
				return Convert.ToString(map[data]);
			string format = GetCellStyleDisplay(row, col).Format ?? cols[col].Format ?? rows[row].Format;
			if (format != null && data is IFormattable)
				return ((IFormattable)data).ToString(format, CultureInfo.CurrentCulture);
			return Convert.ToString(data);
		}

		public CellRange GetCellRange(int row, int col) { return new CellRange(this, row, col, row, col); }
		public CellRange GetCellRange(int row1, int col1, int row2, int col2) { return new CellRange(this, row1, col1, row2, col2); }

		public CellStyle GetCellStyle(int row, int col) { return GetCell(row, col, false)?.Style; }

		public void SetCellStyle(int row, int col, CellStyle style)
		{
			GetCell(row, col, true).Style = style;
			Repaint(row, col);
		}

		// A Boolean cell without a data map shows its value as a check box.
		bool IsBoolCell(int row, int col)
		{
			return GetDataType(row, col) == typeof(bool) && GetDataMap(row, col) == null;
		}

		public CheckEnum GetCellCheck(int row, int col)
		{
			Cell cell = GetCell(row, col, false);
			if (cell != null && cell.Check != CheckEnum.None)
				return cell.Check;
			if (IsBoolCell(row, col))
				return true.Equals(cell?.Data) ? CheckEnum.Checked : CheckEnum.Unchecked;
			return CheckEnum.None;
		}

		public void SetCellCheck(int row, int col, CheckEnum check)
		{
			if (IsBoolCell(row, col))
				GetCell(row, col, true).Data = check == CheckEnum.Checked;
			else
				GetCell(row, col, true).Check = check;
			Repaint(row, col);
		}

		// The text drawn in a cell.
		string DisplayText(int row, int col)
		{
			return GetCellStyleDisplay(row, col).HidesText || IsBoolCell(row, col) ? "" : GetDataDisplay(row, col);
		}

		// The style a cell is drawn with: its own, else its row's, else its column's, else Fixed or Normal.
		internal CellStyle GetCellStyleDisplay(int row, int col)
		{
			return GetCellStyle(row, col) ?? rows[row].Style ?? cols[col].Style
				?? (row < rows.Fixed || col < cols.Fixed ? styles.Fixed : styles.Normal);
		}

		IDictionary GetDataMap(int row, int col)
		{
			return GetCellStyleDisplay(row, col).DataMap ?? cols[col].DataMap ?? rows[row].DataMap;
		}

		string GetComboList(int row, int col)
		{
			string list = GetCellStyleDisplay(row, col).ComboList;
			if (string.IsNullOrEmpty(list))
				list = cols[col].ComboList;
			if (string.IsNullOrEmpty(list))
				list = rows[row].ComboList;
			return list;
		}

		Type GetDataType(int row, int col)
		{
			return GetCellStyleDisplay(row, col).DataType ?? cols[col].DataType ?? rows[row].DataType;
		}

		public void Clear()
		{
			foreach (Row r in rows.Items)
				r.Cells.Clear();
			Invalidate();
		}

		public void AddItem(string item, int index)
		{
			// Splits at tabs only, ignoring ClipSeparators, which the real grid uses to find the
			// column breaks in the item.
			AddItem(item.Split('\t'), index);
		}

		public void AddItem(object[] items) { AddItem(items, rows.Count); }

		void AddItem(object[] items, int index)
		{
			rows.Insert(index);
			for (int c = 0; c < items.Length && c < cols.Count; c++)
				SetData(index, c, items[c]);
		}

		// --- sizing and pictures ---

		public void AutoSizeCol(int col) { AutoSizeCols(col, col, 0); }
		public void AutoSizeCols() { AutoSizeCols(0, cols.Count - 1, 0); }
		public void AutoSizeCols(int extraSpace) { AutoSizeCols(0, cols.Count - 1, extraSpace); }

		public void AutoSizeCols(int col1, int col2, int extraSpace)
		{
			for (int c = col1; c <= col2; c++)
			{
				int width = 0;
				for (int r = 0; r < rows.Count; r++)
					width = Math.Max(width, TextRenderer.MeasureText(GetDataDisplay(r, c), FontOf(GetCellStyleDisplay(r, c))).Width + TextOffset(r, c));
				cols[c].width = width + 6 + extraSpace;
			}
			SyncCols();
		}

		/// <summary>Draws the cells of a range (backgrounds, grid lines and text) into a new bitmap.</summary>
		public Image CreateImage(CellRange range)
		{
			int width = 0, height = 0;
			for (int c = range.c1; c <= range.c2; c++)
				if (cols[c].Visible)
					width += cols[c].Width;
			for (int r = range.r1; r <= range.r2; r++)
				if (Shown(r))
					height += rows[r].Height;
			Bitmap bmp = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
			using (Graphics g = Graphics.FromImage(bmp))
			{
				int y = 0;
				for (int r = range.r1; r <= range.r2; r++)
				{
					if (!Shown(r))
						continue;
					int x = 0;
					for (int c = range.c1; c <= range.c2; c++)
					{
						if (!cols[c].Visible)
							continue;
						CellStyle s = GetCellStyleDisplay(r, c);
						Rectangle rc = new Rectangle(x, y, cols[c].Width, rows[r].Height);
						using (Brush b = new SolidBrush(s.BackColor))
							g.FillRectangle(b, rc);
						g.DrawRectangle(SystemPens.ControlDark, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
						rc.X += TextOffset(r, c);
						rc.Width -= TextOffset(r, c);
						TextRenderer.DrawText(g, DisplayText(r, c), FontOf(s), rc, s.ForeColor, TextFlags(s));
						x += cols[c].Width;
					}
					y += rows[r].Height;
				}
			}
			return bmp;
		}

		bool Shown(int row) { return row < base.Rows.Count ? base.Rows[row].Visible : rows[row].Visible; }

		// --- selection ---

		public int Row
		{
			get { return CurrentCellAddress.Y; }
			set { Select(value, Col); }
		}

		public int Col
		{
			get { return CurrentCellAddress.X; }
			set { Select(Row, value); }
		}

		public int RowSel
		{
			get { return SelExtent(true); }
			set { Select(Row, Col, value, ColSel); }
		}

		public int ColSel
		{
			get { return SelExtent(false); }
			set { Select(Row, Col, RowSel, value); }
		}

		// The far corner of the selection, seen from the cursor cell.
		int SelExtent(bool row)
		{
			int cur = row ? Row : Col, min = cur, max = cur;
			foreach (DataGridViewCell cell in SelectedCells)
			{
				int i = row ? cell.RowIndex : cell.ColumnIndex;
				min = Math.Min(min, i);
				max = Math.Max(max, i);
			}
			return min < cur ? min : max;
		}

		public void Select(int row, int col) { Select(row, col, row, col); }

		public void Select(int row1, int col1, int row2, int col2)
		{
			if (row1 < 0 || col1 < 0 || row1 >= base.Rows.Count || col1 >= ColumnCount || !base.Rows[row1].Visible || !base.Columns[col1].Visible)
			{
				ClearSelection();
				return;
			}
			CurrentCell = base.Rows[row1].Cells[col1];
			ClearSelection();
			for (int r = Math.Min(row1, row2); r <= Math.Max(row1, row2) && r < base.Rows.Count; r++)
				for (int c = Math.Min(col1, col2); c <= Math.Max(col1, col2) && c < ColumnCount; c++)
					base.Rows[r].Cells[c].Selected = true;
			RaiseSelChange();
		}

		public int MouseRow { get { return HitTest(mouse.X, mouse.Y).RowIndex; } }
		public int MouseCol { get { return HitTest(mouse.X, mouse.Y).ColumnIndex; } }

		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);
			RaiseSelChange();
		}

		void RaiseSelChange()
		{
			if (syncing)
				return;
			CellRange sel = GetCellRange(Row, Col, RowSel, ColSel);
			if (sel.r1 == lastSel.r1 && sel.c1 == lastSel.c1 && sel.r2 == lastSel.r2 && sel.c2 == lastSel.c2)
				return;
			lastSel = sel;
			SelChange?.Invoke(this, EventArgs.Empty);
			AfterSelChange?.Invoke(this, new RangeEventArgs());
		}

		// The cursor moved: an edit in progress ends, then LeaveCell and EnterCell.
		protected override void OnCurrentCellChanged(EventArgs e)
		{
			base.OnCurrentCellChanged(e);
			if (syncing || CurrentCellAddress == lastCell)
				return;
			lastCell = CurrentCellAddress;
			FinishEditing(false);
			LeaveCell?.Invoke(this, EventArgs.Empty);
			EnterCell?.Invoke(this, EventArgs.Empty);
		}
		Point lastCell = new Point(-1, -1);

		// --- mouse: checks, tree nodes, cell buttons ---

		protected override void OnMouseMove(MouseEventArgs e)
		{
			mouse = e.Location;
			base.OnMouseMove(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			mouse = e.Location;
			pressed = new Point(-1, -1);
			if (BeforeMouseDown != null)
			{
				BeforeMouseDownEventArgs args = new BeforeMouseDownEventArgs();
				BeforeMouseDown(this, args);
				if (args.Cancel)
					return;
			}
			FinishEditing(false);
			if (editor != null)
				return;
			base.OnMouseDown(e);
			int row = MouseRow, col = MouseCol;
			if (row < 0 || col < 0 || e.Button != MouseButtons.Left)
				return;
			int x = e.X - GetCellDisplayRectangle(col, row, false).X;
			if (col == tree.Column && rows[row].IsNode && x < TreeOffset(row))
			{
				rows[row].Node.Collapsed = !rows[row].Node.Collapsed;
			}
			else if (GetCellCheck(row, col) != CheckEnum.None && x < TextOffset(row, col) && CanEdit(row, col))
			{
				RowColEventArgs args = new RowColEventArgs(row, col);
				BeforeEdit?.Invoke(this, args);
				if (args.Cancel)
					return;
				SetCellCheck(row, col, GetCellCheck(row, col) == CheckEnum.Checked ? CheckEnum.Unchecked : CheckEnum.Checked);
				AfterEdit?.Invoke(this, new RowColEventArgs(row, col));
			}
			else if (GetComboList(row, col) == "..." && x > cols[col].Width - 18)
			{
				pressed = new Point(col, row);
			}
		}

		// A cell button clicks when the press on it is released over it: an edit of the cell, as F2's.
		protected override void OnMouseUp(MouseEventArgs e)
		{
			mouse = e.Location;
			base.OnMouseUp(e);
			if (pressed.X >= 0 && pressed.X == MouseCol && pressed.Y == MouseRow && e.X - GetCellDisplayRectangle(pressed.X, pressed.Y, false).X > cols[pressed.X].Width - 18)
				StartEditing(pressed.Y, pressed.X, null);
			pressed = new Point(-1, -1);
		}

		protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
		{
			base.OnCellDoubleClick(e);
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && GetCellCheck(e.RowIndex, e.ColumnIndex) == CheckEnum.None)
				StartEditing(e.RowIndex, e.ColumnIndex, null);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F2 && Row >= 0 && Col >= 0)
				e.Handled = StartEditing(Row, Col, null);
			else
				base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!e.Handled && !char.IsControl(e.KeyChar) && Row >= 0 && Col >= 0 && GetCellCheck(Row, Col) == CheckEnum.None)
				StartEditing(Row, Col, e.KeyChar.ToString());
		}

		// --- editing ---

		bool CanEdit(int row, int col)
		{
			return AllowEditing && rows[row].AllowEditing && cols[col].AllowEditing && row >= rows.Fixed && col >= cols.Fixed;
		}

		// A merged run is one cell: the edit is its first cell's, the editor covers the run.
		bool StartEditing(int row, int col, string typed)
		{
			FinishEditing(false);
			int last;
			MergeRun(row, col, false, out col, out last);
			if (!CanEdit(row, col))
				return false;
			if (Row != row || Col != col)
				Select(row, col);
			RowColEventArgs args = new RowColEventArgs(row, col);
			BeforeEdit?.Invoke(this, args);
			if (!args.Cancel)
				StartEdit?.Invoke(this, args);
			if (args.Cancel)
				return false;
			string list = GetComboList(row, col);
			if (list == "...")
			{
				// The button's handler is the edit; it may restyle the cell, not only set its data.
				CellButtonClick?.Invoke(this, new RowColEventArgs(row, col));
				Invalidate();
				AfterEdit?.Invoke(this, new RowColEventArgs(row, col));
				return false;
			}
			IDictionary map = GetDataMap(row, col);
			Control ed;
			if (map != null || !string.IsNullOrEmpty(list))
			{
				ComboBox combo = new ComboBox();
				combo.DropDownStyle = map == null && list.StartsWith("|") ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
				if (map != null)
					foreach (object v in map.Values)
						combo.Items.Add(Convert.ToString(v));
				else
					foreach (string item in list.Split('|'))
						if (item.Length > 0)
							combo.Items.Add(item);
				ed = combo;
			}
			else
			{
				ed = new TextBox();
			}
			Rectangle rc = GetCellDisplayRectangle(col, row, false);
			for (int c = col + 1; c <= last; c++)
				if (cols[c].visible)
					rc.Width += base.Columns[c].Width;
			ed.Bounds = rc;
			ed.Font = FontOf(GetCellStyleDisplay(row, col));
			ed.Text = typed ?? GetDataDisplay(row, col);
			if (ed is ComboBox && ((ComboBox)ed).DropDownStyle == ComboBoxStyle.DropDownList)
				((ComboBox)ed).SelectedIndex = ((ComboBox)ed).FindStringExact(GetDataDisplay(row, col));
			ed.BindingContext = new BindingContext(); // else Mono's grid rebinds and moves the cursor when a list editor joins it
			editor = ed;
			editRow = row;
			editCol = col;
			ed.KeyDown += Editor_KeyDown;
			ed.KeyPress += Editor_KeyPress;
			ed.TextChanged += (s, e) => ChangeEdit?.Invoke(this, EventArgs.Empty);
			ed.Leave += (s, e) => FinishEditing(false);
			SetupEditor?.Invoke(this, new RowColEventArgs(row, col));
			Controls.Add(ed);
			ed.Focus();
			if (ed is TextBox)
				((TextBox)ed).SelectionStart = ed.Text.Length;
			return true;
		}

		void Editor_KeyDown(object sender, KeyEventArgs e)
		{
			KeyEditEventArgs args = new KeyEditEventArgs(e.KeyData);
			KeyDownEdit?.Invoke(this, args);
			if (args.Handled)
			{
				e.Handled = e.SuppressKeyPress = true;
				return;
			}
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
			{
				FinishEditing(e.KeyCode == Keys.Escape);
				e.Handled = e.SuppressKeyPress = true;
			}
		}

		void Editor_KeyPress(object sender, KeyPressEventArgs e)
		{
			KeyPressEditEventArgs args = new KeyPressEditEventArgs(editRow, editCol, e.KeyChar);
			KeyPressEdit?.Invoke(this, args);
			e.Handled = args.Handled;
		}

		/// <summary>Ends the edit. With cancel the editor's text is dropped; otherwise ValidateEdit may
		/// refuse it (the editor stays open), then the value is stored and AfterEdit is raised.</summary>
		public void FinishEditing(bool cancel)
		{
			if (editor == null)
				return;
			Control ed = editor;
			int row = editRow, col = editCol, first, last;
			if (!cancel)
			{
				ValidateEditEventArgs args = new ValidateEditEventArgs(row, col);
				ValidateEdit?.Invoke(this, args);
				if (editor != ed)
					return;
				if (args.Cancel)
				{
					ed.Focus();
					return;
				}
				object value = ed.Text;
				IDictionary map = GetDataMap(row, col);
				Type type = GetDataType(row, col);
				if (map != null)
				{
					// The chosen item's key, stored as the cell's data type.
					foreach (DictionaryEntry entry in map)
						if (Convert.ToString(entry.Value) == ed.Text)
							value = type != null && entry.Key is IConvertible ? Convert.ChangeType(entry.Key, type, CultureInfo.CurrentCulture) : entry.Key;
				}
				else
				{
					if (type != null && type != typeof(string))
					{
						try
						{
							value = ed.Text.Length == 0 ? null : Convert.ChangeType(ed.Text, type, CultureInfo.CurrentCulture);
						}
						catch (Exception)
						{
							ed.Focus();
							return;
						}
					}
				}
				MergeRun(row, col, false, out first, out last);
				SetData(GetCellRange(row, col, row, last), value);
			}
			editor = null;
			editRow = editCol = -1;
			Controls.Remove(ed);
			ed.Dispose();
			Focus();
			if (!cancel)
				AfterEdit?.Invoke(this, new RowColEventArgs(row, col));
		}

		// --- DataGridView plumbing ---

		// Nodes collapsed since the grid was made; while none is, no row is hidden under one.
		internal int CollapsedNodes;

		internal void OnAfterCollapse(int row)
		{
			AfterCollapse?.Invoke(this, new RowColEventArgs(row, tree.Column));
		}

		internal void SyncRows()
		{
			// Rows removed while Redraw is off leave the view at once, as they leave the real
			// grid's, so a click there finds no row; other changes wait for Redraw.
			if (!redraw && base.Rows.Count <= (cols.Count > 0 ? rows.Count : 0) || syncing)
				return;
			syncing = true;
			try
			{
				int count = cols.Count > 0 ? rows.Count : 0;
				if (base.Rows.Count != count)
				{
					// The current cell leaves before its row goes, while it still exists.
					if (CurrentCellAddress.Y >= count)
						CurrentCell = null;
					RowCount = count;
				}
				int hiddenBelow = int.MaxValue;
				for (int r = 0; r < count; r++)
				{
					Row row = rows[r];
					bool shown = true;
					if (row.IsNode)
					{
						if (row.Node.level <= hiddenBelow)
							hiddenBelow = int.MaxValue;
						shown = hiddenBelow == int.MaxValue;
						if (shown && row.Node.collapsed)
							hiddenBelow = row.Node.level;
					}
					else
						shown = hiddenBelow == int.MaxValue;
					DataGridViewRow dr = base.Rows[r];
					if (r == CurrentCellAddress.Y && !(shown && row.visible))
						CurrentCell = null;
					dr.Visible = shown && row.visible;
					dr.Height = Math.Max(row.Height, 2);
					dr.Frozen = r < rows.Fixed;
				}
			}
			finally
			{
				syncing = false;
			}
			Invalidate();
		}

		internal void SyncCols()
		{
			if (syncing)
				return;
			syncing = true;
			try
			{
				if (ColumnCount != cols.Count)
					ColumnCount = cols.Count;
				for (int c = 0; c < cols.Count; c++)
				{
					DataGridViewColumn dc = base.Columns[c];
					dc.Visible = cols[c].visible;
					dc.Width = Math.Max(cols[c].Width, dc.MinimumWidth);
					dc.Frozen = c < Math.Max(cols.Fixed, cols.Frozen);
					dc.SortMode = DataGridViewColumnSortMode.NotSortable;
					dc.AutoSizeMode = extendLastCol && c == cols.Count - 1 ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.NotSet;
				}
			}
			finally
			{
				syncing = false;
			}
			SyncRows();
		}

		protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
		{
			base.OnColumnWidthChanged(e);
			if (!syncing && e.Column.Index < cols.Count)
				cols[e.Column.Index].width = e.Column.Width;
		}

		protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
		{
			base.OnCellValueNeeded(e);
			if (e.RowIndex < rows.Count && e.ColumnIndex < cols.Count)
				e.Value = DisplayText(e.RowIndex, e.ColumnIndex);
		}

		// The cells of a row drawn as one with this one: equal neighbours when the row allows
		// merging and, with spill, the empty cells right of a text.
		void MergeRun(int row, int col, bool spill, out int first, out int last)
		{
			first = last = col;
			bool merge = AllowMerging != AllowMergingEnum.None && rows[row].AllowMerging;
			if (!merge && !spill || GetCellCheck(row, col) != CheckEnum.None || col == tree.Column)
				return;
			string text = DisplayText(row, col);
			if (spill && text.Length == 0)
			{
				while (first > 0 && DisplayText(row, first - 1).Length == 0)
					first--;
				if (first == 0 || first - 1 == tree.Column || GetCellCheck(row, first - 1) != CheckEnum.None)
				{
					first = col;
					return;
				}
				text = DisplayText(row, --first);
			}
			if (text.Length == 0)
				return;
			while (merge && first > 0 && first - 1 != tree.Column && DisplayText(row, first - 1) == text)
				first--;
			while (last < cols.Count - 1)
			{
				string next = DisplayText(row, last + 1);
				if (merge && next == text || spill && next.Length == 0)
					last++;
				else
					break;
			}
		}

		// Width taken at the left of a cell by the tree indent, node symbol and check box.
		int TreeOffset(int row)
		{
			return rows[row].IsNode ? rows[row].Node.level * tree.Indent + 12 : 0;
		}

		int TextOffset(int row, int col)
		{
			return (col == tree.Column ? TreeOffset(row) : 0) + (GetCellCheck(row, col) != CheckEnum.None ? 16 : 0);
		}

		static TextFormatFlags TextFlags(CellStyle s)
		{
			TextFormatFlags f = TextFormatFlags.VerticalCenter | (s.WordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.EndEllipsis);
			return s.TextAlign == TextAlignEnum.CenterCenter ? f | TextFormatFlags.HorizontalCenter : s.TextAlign == TextAlignEnum.RightCenter ? f | TextFormatFlags.Right : f;
		}

		protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
		{
			base.OnCellPainting(e);
			if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= rows.Count || e.ColumnIndex >= cols.Count)
				return;
			int row = e.RowIndex, col = e.ColumnIndex, first, last;
			Rectangle b = e.CellBounds;
			// Selected cells take the Highlight style, the cursor cell the Focus style's back colour.
			CellStyle own = GetCellStyleDisplay(row, col);
			bool cursor = row == Row && col == Col;
			bool high = (e.State & DataGridViewElementStates.Selected) != 0 && !cursor && HighLight != HighLightEnum.Never
				&& row >= rows.Fixed && col >= cols.Fixed;
			Color fore = high ? styles.Highlight.ForeColor : own.ForeColor;
			using (Brush back = new SolidBrush(high ? styles.Highlight.BackColor : cursor && styles.Focus.HasBackColor ? styles.Focus.BackColor : own.BackColor))
				e.Graphics.FillRectangle(back, b);
			using (Pen line = new Pen(GridColor))
			{
				e.Graphics.DrawLine(line, b.Left, b.Bottom - 1, b.Right - 1, b.Bottom - 1);
				e.Graphics.DrawLine(line, b.Right - 1, b.Top, b.Right - 1, b.Bottom - 1);
			}
			// A merged cell draws its slice of the text laid over the whole run.
			MergeRun(row, col, AllowMerging == AllowMergingEnum.Spill, out first, out last);
			Rectangle run = new Rectangle(b.X, b.Y, 0, b.Height);
			for (int c = first; c <= last; c++)
				if (cols[c].visible)
				{
					if (c < col)
						run.X -= base.Columns[c].Width;
					run.Width += base.Columns[c].Width;
				}
			CellStyle s = GetCellStyleDisplay(row, first);
			int left = TextOffset(row, first) + s.Margins.Left + 2;
			run = new Rectangle(run.X + left, run.Y + s.Margins.Top, run.Width - left - s.Margins.Right - 2, run.Height - s.Margins.Top - s.Margins.Bottom);
			Region clip = e.Graphics.Clip;
			e.Graphics.SetClip(b, System.Drawing.Drawing2D.CombineMode.Intersect);
			TextRenderer.DrawText(e.Graphics, DisplayText(row, first), FontOf(s), run, fore, TextFlags(s));
			e.Graphics.Clip = clip;
			int x = b.X;
			if (col == tree.Column && rows[row].IsNode)
			{
				x += rows[row].Node.level * tree.Indent;
				if ((tree.Style & TreeStyleFlags.Symbols) != 0)
				{
					Rectangle box = new Rectangle(x + 1, b.Y + (b.Height - 9) / 2, 8, 8);
					e.Graphics.FillRectangle(Brushes.White, box);
					e.Graphics.DrawRectangle(Pens.Gray, box);
					e.Graphics.DrawLine(Pens.Black, box.X + 2, box.Y + 4, box.X + 6, box.Y + 4);
					if (rows[row].Node.collapsed)
						e.Graphics.DrawLine(Pens.Black, box.X + 4, box.Y + 2, box.X + 4, box.Y + 6);
				}
				x += 12;
			}
			CheckEnum check = GetCellCheck(row, col);
			if (check != CheckEnum.None)
				ControlPaint.DrawCheckBox(e.Graphics, x + 1, b.Y + (b.Height - 13) / 2, 13, 13,
					check == CheckEnum.Checked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
			if (cursor && GetComboList(row, col) == "...")
				ControlPaint.DrawButton(e.Graphics, b.Right - 18, b.Y + 1, 17, b.Height - 3, ButtonState.Normal);
			if (cursor && FocusRect != FocusRectEnum.None && Focused)
				ControlPaint.DrawFocusRectangle(e.Graphics, new Rectangle(b.X, b.Y, b.Width - 1, b.Height - 1));
			e.Handled = true;
		}
	}

	public class C1FlexGrid : C1FlexGridBase
	{
	}
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
	public enum BorderStyleEnum { None, Light3D }
}
