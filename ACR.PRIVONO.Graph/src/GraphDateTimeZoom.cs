/*
 * Runs a modal zoom range dialog. The constructor turns a minimum point count into seconds using
 * the graph's spacing, and limits both pickers to the graph's span in local time. It opens the
 * pickers at the span's ends, and OK refuses a span shorter than the minimum. The caller reads
 * StartTime and EndTime after an OK result.
 */
namespace ACR.PRIVONO.Graph
{
	using System;
	using System.Globalization;
	using System.Resources;
	using System.Reflection;
	using System.Windows.Forms;
	using ACR.PRIVONO.TRFileFrames;

	/// <summary>
	/// Asks for the start and end time of a zoom, within the graph's time span. The span chosen
	/// must hold at least DeltaMinimum graph points.
	/// </summary>
	public class GraphDateTimeZoom : Form
	{
		private DateTimePicker dtpStart = new DateTimePicker();
		private DateTimePicker dtpEnd = new DateTimePicker();
		private Button btnOK = new Button();
		private Button btnCancel = new Button();
		private double minimumSeconds;
		CultureInfo MyCI = System.Threading.Thread.CurrentThread.CurrentCulture;
		ResourceManager MyResource = new ResourceManager("ACR.PRIVONO.Graph.LocString", Assembly.GetExecutingAssembly());

		public DateTime StartTime
		{
			get { return dtpStart.Value; }
		}
		public DateTime EndTime
		{
			get { return dtpEnd.Value; }
		}

		public GraphDateTimeZoom(ref CFileFrame myDoc, int DeltaMinimum)
		{
			// E.g. DeltaMinimum 10 with a GetDeltaX of 60 gives 600 seconds, so the span must be
			// at least ten minutes.
			minimumSeconds = DeltaMinimum * myDoc.Graph.GetDeltaX();
			Text = MyResource.GetString("ZoomDateTime", MyCI);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(300, 110);
			foreach (DateTimePicker dtp in new DateTimePicker[] { dtpStart, dtpEnd })
			{
				dtp.Format = DateTimePickerFormat.Custom;
				dtp.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
				// Graph times are converted to local time for the pickers, so StartTime and
				// EndTime also come back in local time.
				dtp.MinDate = myDoc.Graph.GetGraphStartTime().ToLocalTime();
				dtp.MaxDate = myDoc.Graph.GetGraphEndTime().ToLocalTime();
				dtp.Width = 280;
				dtp.Left = 10;
				Controls.Add(dtp);
			}
			dtpStart.Top = 10;
			dtpEnd.Top = 40;
			// Starting at the bounds offers the whole graph, which passes the check whenever the
			// graph itself is long enough.
			dtpStart.Value = dtpStart.MinDate;
			dtpEnd.Value = dtpEnd.MaxDate;
			btnOK.Text = MyResource.GetString("btnOK", MyCI);
			btnCancel.Text = MyResource.GetString("btnCancel", MyCI);
			btnOK.SetBounds(130, 75, 75, 25);
			btnCancel.SetBounds(215, 75, 75, 25);
			btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.Click += new EventHandler(btnOK_Click);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// An end before the start gives a negative span, which also fails here, so this single
			// check also rejects reversed times.
			if ((EndTime - StartTime).TotalSeconds < minimumSeconds)
			{
				MessageBox.Show(this, MyResource.GetString("NotEnoughSamples", MyCI));
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
