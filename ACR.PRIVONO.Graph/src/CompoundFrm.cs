/*
 * Builds a modal compound line editor in code. The constructor loads the compound line equations
 * from the preferences into a combo and lists every channel of every logger in the document as a
 * line choice. It also fills a fixed grid of source rows. After OK the caller reads the legend and
 * the equation number. It reads the sources by calling NumberOfSources, then
 * GetSourceInformationFromGrid for each index.
 */
namespace ACR.PRIVONO.Graph
{
	using System;
	using System.Collections;
	using System.Globalization;
	using System.Resources;
	using System.Reflection;
	using System.Windows.Forms;
	using ACR.PRIVONO.TRPublic;
	using ACR.PRIVONO.TRFileFrames;

	/// <summary>
	/// Defines a compound line: one of the compound line equations, its legend, and up to ten
	/// sources X0 to X9, each a line of the document (logger and channel) or a constant value.
	/// </summary>
	public class CompoundFrm : Form
	{
		private const int MAXSOURCES = 10;		// CalculateCompoundLines holds the sources in double[10]
		private ComboBox cboEquation = new ComboBox();
		private TextBox txtLegend = new TextBox();
		private DataGridView grdSources = new DataGridView();
		private Button btnOK = new Button();
		private Button btnCancel = new Button();
		/// <summary>
		/// Kept in the same order as cboEquation's items, so the selected index finds the matching
		/// equation.
		/// </summary>
		private ArrayList equations = new ArrayList();
		private ArrayList lines = new ArrayList();		// int[] { logger, channel } per line name
		private string typeLine, typeConst;
		CultureInfo MyCI = System.Threading.Thread.CurrentThread.CurrentCulture;
		ResourceManager MyResource = new ResourceManager("ACR.PRIVONO.Graph.LocString", Assembly.GetExecutingAssembly());

		public CompoundFrm(ref CFileFrame myDoc)
		{
			Text = MyResource.GetString("CompoundTitle", MyCI);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(460, 370);
			typeLine = MyResource.GetString("CompoundLine", MyCI);
			typeConst = MyResource.GetString("CompoundConst", MyCI);

			Preferences.PrefsSingleton.GetCompoundLineEquations(ref equations);
			foreach (StruEquationInfo eqn in equations)
			{
				cboEquation.Items.Add(eqn.EqnDescription);
			}
			cboEquation.DropDownStyle = ComboBoxStyle.DropDownList;
			cboEquation.SetBounds(10, 10, 440, 21);
			cboEquation.SelectedIndexChanged += new EventHandler(cboEquation_SelectedIndexChanged);
			txtLegend.SetBounds(10, 40, 440, 20);

			DataGridViewComboBoxColumn colLine = new DataGridViewComboBoxColumn();
			// Each line item added here is paired with the int pair at the same position in lines;
			// e.g. loggers of 3 and 2 channels give items 0 to 4, and item 3 is logger 1, channel
			// 0.
			for (int i = 0; i < myDoc.NumberOfLoggers; i++)
			{
				for (int j = 0; j < myDoc.Logger[i].NumberOfChannels; j++)
				{
					colLine.Items.Add(myDoc.Logger[i].LoggerName + ": " + myDoc.Logger[i].Channel[j].ChannelDescription);
					lines.Add(new int[] { i, j });
				}
			}
			DataGridViewComboBoxColumn colType = new DataGridViewComboBoxColumn();
			// The empty entry lets a row be left out; SourceType treats any text other than the
			// two localized types as no source.
			colType.Items.AddRange(new object[] { "", typeLine, typeConst });
			grdSources.Columns.Add("Source", MyResource.GetString("CompoundSource", MyCI));
			grdSources.Columns.Add(colType);
			grdSources.Columns.Add(colLine);
			grdSources.Columns.Add("Value", MyResource.GetString("CompoundValue", MyCI));
			colType.HeaderText = MyResource.GetString("CompoundType", MyCI);
			colLine.HeaderText = typeLine;
			colLine.Width = 200;
			// Columns are read by position elsewhere (1 type, 2 line, 3 value), so the order they
			// are added in must stay as it is.
			grdSources.Columns[0].ReadOnly = true;
			grdSources.AllowUserToAddRows = grdSources.AllowUserToDeleteRows = false;
			grdSources.RowHeadersVisible = false;
			for (int i = 0; i < MAXSOURCES; i++)
			{
				// A row's index becomes its SourceNumber, so a source keeps its X number even when
				// rows above it are blank.
				grdSources.Rows.Add("X" + i.ToString(), "", null, "");
			}
			grdSources.SetBounds(10, 70, 440, 255);

			btnOK.Text = MyResource.GetString("btnOK", MyCI);
			btnCancel.Text = MyResource.GetString("btnCancel", MyCI);
			btnOK.SetBounds(290, 335, 75, 25);
			btnCancel.SetBounds(375, 335, 75, 25);
			btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.Click += new EventHandler(btnOK_Click);
			Controls.AddRange(new Control[] { cboEquation, txtLegend, grdSources, btnOK, btnCancel });
			CancelButton = btnCancel;
			if (cboEquation.Items.Count > 0)
			{
				// Selecting the first equation raises SelectedIndexChanged, which seeds the legend
				// with its description; with no equations the selection stays -1 and OK refuses.
				cboEquation.SelectedIndex = 0;
			}
		}

		private void cboEquation_SelectedIndexChanged(object sender, EventArgs e)
		{
			txtLegend.Text = cboEquation.Text;
		}

		public string CompoundLegend()
		{
			return txtLegend.Text.Trim();
		}

		public int GetCompoundEquationNumber()
		{
			// Valid only once an equation is selected; OK refuses to close without one.
			return ((StruEquationInfo)equations[cboEquation.SelectedIndex]).EqnNumber;
		}

		/// <summary>
		/// The sources are the rows given a type; rows left blank are not sources.
		/// </summary>
		public int NumberOfSources()
		{
			int count = 0;
			foreach (DataGridViewRow row in grdSources.Rows)
			{
				if (SourceType(row) != null) count++;
			}
			return count;
		}

		/// <summary>
		/// Fills Info from the Index-th source row. False when that row is incomplete: a line
		/// source with no line chosen, or a constant that is not a number.
		/// </summary>
		public bool GetSourceInformationFromGrid(int Index, ref CCompoundLineInfo Info)
		{
			foreach (DataGridViewRow row in grdSources.Rows)
			{
				// Index counts only typed rows, since blank rows skip before the decrement; e.g.
				// with X0 blank and X1 and X3 typed, index 1 passes X1 (Index drops to 0) and
				// stops at X3.
				if (SourceType(row) == null || Index-- > 0) continue;
				Info.SourceNumber = row.Index;
				if (SourceType(row) == typeConst)
				{
					double value;
					Info.SourceType = LineSourceTypeKey.ConstantValue;
					// Parsed in the current culture, so a constant typed as 1,5 reads as 1.5 where
					// the comma is the decimal separator.
					if (!double.TryParse(Convert.ToString(row.Cells[3].Value), NumberStyles.Float, MyCI, out value)) return false;
					Info.ConstValue = value;
					return true;
				}
				// The cell holds the item text, so its position among the column's items leads to
				// the matching int pair; an empty cell gives -1 and the row counts as incomplete.
				int line = ((DataGridViewComboBoxColumn)grdSources.Columns[2]).Items.IndexOf(row.Cells[2].Value);
				if (line < 0) return false;
				Info.SourceType = LineSourceTypeKey.SubsetValue;
				Info.SourceLogger = ((int[])lines[line])[0];
				Info.SourceChannel = ((int[])lines[line])[1];
				return true;
			}
			return false;
		}

		private string SourceType(DataGridViewRow row)
		{
			string type = Convert.ToString(row.Cells[1].Value);
			return (type == typeLine || type == typeConst) ? type : null;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// EndEdit commits a cell still being edited; without it, the last typed value or combo
			// choice would not be read.
			grdSources.EndEdit();
			CCompoundLineInfo info = new CCompoundLineInfo();
			bool complete = cboEquation.SelectedIndex >= 0 && NumberOfSources() > 0;
			// Every source is parsed into the same scratch info only to find an incomplete row;
			// the caller reads the sources again after OK.
			for (int i = 0; complete && i < NumberOfSources(); i++)
			{
				complete = GetSourceInformationFromGrid(i, ref info);
			}
			if (!complete)
			{
				// Returning before DialogResult is set keeps the dialog open for correction.
				MessageBox.Show(this, MyResource.GetString("GridFail", MyCI));
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
