/*
 * Lets the user pick a logging end time and the matching memory usage, keeping a date-time picker
 * and a scroll bar in step. The scroll bar's value counts readings, in steps of 500 per block, and
 * readings convert to seconds as readings*SampleRate/channels. frmEndTime_Load clamps the logger's
 * block count into 1..m_MaxBlocks, sets both controls' ranges and values from it, and only then
 * sets m_bNeedUpdate so the change handlers start reacting. Each handler clears that flag while it
 * sets the other control, which stops the two from re-triggering each other. The caller reads the
 * chosen count through GetNumBlocks.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Resources;

namespace ACR.SRPLogger
{
	/// <summary>
	/// Summary description for frmEndTime.
	/// </summary>
	internal class frmEndTime : System.Windows.Forms.Form
	{
		private HScrollBar hScrollBarMemory;
		private Button buttonOK;
		private SRPLogger lg;
		private DateTimePicker dateTimePickerTime;
		private Label labelReading;
		/// <summary>
		/// True once Load has finished; cleared briefly while one handler sets the other control.
		/// </summary>
		private bool m_bNeedUpdate;
		private Label labelEndTime;
		private Label labelMemusage;
		private Label labelDuration;
		private Label labelTime;
		private Button buttonCancel;
		private string m_caption;
		private System.ComponentModel.Container components = null;

		public frmEndTime(SRPLogger logger, string newCaption)
		{
			m_bNeedUpdate = false;
			lg = logger;
			m_caption = newCaption;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dateTimePickerTime = new System.Windows.Forms.DateTimePicker();
			this.hScrollBarMemory = new System.Windows.Forms.HScrollBar();
			this.labelReading = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelEndTime = new System.Windows.Forms.Label();
			this.labelMemusage = new System.Windows.Forms.Label();
			this.labelDuration = new System.Windows.Forms.Label();
			this.labelTime = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// dateTimePickerTime
			// 
			this.dateTimePickerTime.CustomFormat = "MM/dd/yyyy, H:mm:ss";
			this.dateTimePickerTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerTime.Location = new System.Drawing.Point(8, 24);
			this.dateTimePickerTime.Name = "dateTimePickerTime";
			this.dateTimePickerTime.Size = new System.Drawing.Size(256, 20);
			this.dateTimePickerTime.TabIndex = 2;
			this.dateTimePickerTime.ValueChanged += new System.EventHandler(this.dateTimePickerTime_ValueChanged);
			// 
			// hScrollBarMemory
			// 
			this.hScrollBarMemory.Location = new System.Drawing.Point(8, 64);
			this.hScrollBarMemory.Name = "hScrollBarMemory";
			this.hScrollBarMemory.Size = new System.Drawing.Size(256, 20);
			this.hScrollBarMemory.TabIndex = 3;
			this.hScrollBarMemory.ValueChanged += new System.EventHandler(this.hScrollBarMemory_ValueChanged);
			// 
			// labelReading
			// 
			this.labelReading.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelReading.Location = new System.Drawing.Point(88, 88);
			this.labelReading.Name = "labelReading";
			this.labelReading.Size = new System.Drawing.Size(184, 16);
			this.labelReading.TabIndex = 5;
			this.labelReading.Text = "21500 rds";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(200, 184);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(120, 184);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(72, 24);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "OK";
			// 
			// labelEndTime
			// 
			this.labelEndTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEndTime.Location = new System.Drawing.Point(8, 8);
			this.labelEndTime.Name = "labelEndTime";
			this.labelEndTime.Size = new System.Drawing.Size(248, 16);
			this.labelEndTime.TabIndex = 8;
			this.labelEndTime.Text = "End time:";
			// 
			// labelMemusage
			// 
			this.labelMemusage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelMemusage.Location = new System.Drawing.Point(8, 48);
			this.labelMemusage.Name = "labelMemusage";
			this.labelMemusage.Size = new System.Drawing.Size(256, 16);
			this.labelMemusage.TabIndex = 9;
			this.labelMemusage.Text = "Memory usage:";
			// 
			// labelDuration
			// 
			this.labelDuration.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelDuration.Location = new System.Drawing.Point(8, 112);
			this.labelDuration.Name = "labelDuration";
			this.labelDuration.Size = new System.Drawing.Size(152, 16);
			this.labelDuration.TabIndex = 10;
			this.labelDuration.Text = "Duration:";
			// 
			// labelTime
			// 
			this.labelTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelTime.Location = new System.Drawing.Point(8, 128);
			this.labelTime.Name = "labelTime";
			this.labelTime.Size = new System.Drawing.Size(264, 48);
			this.labelTime.TabIndex = 4;
			this.labelTime.Text = "2 hour 3 min";
			// 
			// frmEndTime
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(282, 218);
			this.Controls.Add(this.labelDuration);
			this.Controls.Add(this.labelMemusage);
			this.Controls.Add(this.labelEndTime);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.labelReading);
			this.Controls.Add(this.labelTime);
			this.Controls.Add(this.hScrollBarMemory);
			this.Controls.Add(this.dateTimePickerTime);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEndTime";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmendtime";
			this.Load += new System.EventHandler(this.frmEndTime_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmEndTime_Load(object sender, System.EventArgs e)
		{
			labelEndTime.Text = SRPLogger.RM.GetString("EndTime", SRPLogger.CI) + ":";
			labelMemusage.Text = SRPLogger.RM.GetString("MemoryUsage", SRPLogger.CI) + ":";
			labelDuration.Text = SRPLogger.RM.GetString("Duration", SRPLogger.CI) + ":";
			buttonOK.Text = SRPLogger.RM.GetString("OK", SRPLogger.CI);
			buttonCancel.Text = SRPLogger.RM.GetString("Cancel", SRPLogger.CI);
			Text = m_caption;

			// Clamps the block count into 1..m_MaxBlocks; this writes to the logger itself.
			if(lg.m_NumBlocks < 1) lg.m_NumBlocks = 1;
			if(lg.m_NumBlocks > lg.m_MaxBlocks) lg.m_NumBlocks = lg.m_MaxBlocks;

			// The picker's range runs from TimeDelayStart to the time that fills m_MaxBlocks; the
			// ulong casts make the product be computed in 64 bits.
			double secs = ((ulong)lg.m_MaxBlocks * 500 * (ulong)lg.SampleRate);
			dateTimePickerTime.CustomFormat = SRPLogger.CI.DateTimeFormat.ShortDatePattern + " " + SRPLogger.CI.DateTimeFormat.LongTimePattern;

			secs /= lg.NumberOfActiveChannels;
			DateTime dt = lg.TimeDelayStart;
			dt = dt.AddSeconds(secs);
			dateTimePickerTime.MaxDate = dt;
			dateTimePickerTime.MinDate = lg.TimeDelayStart;

			secs = ((ulong)lg.m_NumBlocks * 500 * (ulong)lg.SampleRate);
			secs /= lg.NumberOfActiveChannels;
			dt = dateTimePickerTime.MinDate;
			dt = dt.AddSeconds(secs);
			dateTimePickerTime.Value = dt;

			// The minimum is one block, and each step moves by one block of 500 readings.
			hScrollBarMemory.Minimum = 500;
			hScrollBarMemory.Maximum = (int)lg.m_MaxBlocks * 500;
			hScrollBarMemory.Value = (int)lg.m_NumBlocks * 500;
			hScrollBarMemory.SmallChange = 500;
			hScrollBarMemory.LargeChange = 500;

			UpdateLabels();
			m_bNeedUpdate = true;
		}

		private void radioButtonDateTime_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		void UpdateLabels()
		{
			double secs = 0;
			TimeSpan span;
			string s = "";

			// Duration in whole seconds: 1000 readings at SampleRate 10 with 4 channels is 2500 s,
			// shown as 0 hours, 41 minutes, 40 seconds; days appear only when nonzero.
			secs = (ulong)hScrollBarMemory.Value * (ulong)(lg.SampleRate);
			secs /= lg.NumberOfActiveChannels;
			span = new TimeSpan((long)((ulong)secs * 10000000));
			if(span.Days > 0)
			{
				s += string.Format("{0} {1},", span.Days, SRPLogger.RM.GetString("Day", SRPLogger.CI));
			}

			s += string.Format("{0} {1},", span.Hours, SRPLogger.RM.GetString("Hour", SRPLogger.CI));
			s += string.Format("{0} {1},", span.Minutes, SRPLogger.RM.GetString("Minute", SRPLogger.CI));
			s += string.Format("{0} {1}", span.Seconds, SRPLogger.RM.GetString("Second", SRPLogger.CI));
			labelTime.Text = s;
			labelReading.Text = string.Format("{0}/{1}", hScrollBarMemory.Value, hScrollBarMemory.Maximum);
		}

		private void dateTimePickerTime_ValueChanged(object sender, System.EventArgs e)
		{
			if(!m_bNeedUpdate) return;
			TimeSpan span = dateTimePickerTime.Value.Subtract(dateTimePickerTime.MinDate);
			double secs = span.TotalSeconds * lg.NumberOfActiveChannels;
			secs /= lg.SampleRate;

			// Rounds the reading count up to a whole block: 2400 s with 4 channels at SampleRate
			// 10 is 960 readings, giving 2 blocks, or 1000 readings. A result outside the scroll
			// bar's range leaves the bar where it is.
			uint Blocks = (uint)(secs / 500);
			if(secs > (double)Blocks * 500) Blocks = (uint)(secs / 500) + 1;
			else Blocks = (uint)(secs / 500);
			Blocks *= 500;
			if(Blocks >= hScrollBarMemory.Minimum && Blocks <= hScrollBarMemory.Maximum)
			{
				m_bNeedUpdate = false;
				hScrollBarMemory.Value = (int)Blocks;
				m_bNeedUpdate = true;
			}
			UpdateLabels();
		}

		private void hScrollBarMemory_ValueChanged(object sender, System.EventArgs e)
		{
			if(!m_bNeedUpdate) return;
			// A WinForms scroll bar can be dragged only up to Maximum - LargeChange + 1, so a
			// value in the last block snaps to Maximum, which makes full capacity reachable.
			if(hScrollBarMemory.Value > hScrollBarMemory.Maximum - 500)
			{
				hScrollBarMemory.Value = hScrollBarMemory.Maximum;
			}
			double secs = (ulong)hScrollBarMemory.Value * (ulong)(lg.SampleRate);
			secs /= lg.NumberOfActiveChannels;
			TimeSpan span = new TimeSpan((long)((ulong)secs * 10000000));
			m_bNeedUpdate = false;
			// Moves the picker to the start time plus the duration of the chosen readings.
			dateTimePickerTime.Value = dateTimePickerTime.MinDate.Add(span);
			m_bNeedUpdate = true;
			UpdateLabels();
		}
		public uint GetNumBlocks()
		{
			// Integer division gives whole blocks, and the result is capped at m_MaxBlocks.
			uint num = (uint)(hScrollBarMemory.Value / 500);
			if(num > lg.m_MaxBlocks) num = lg.m_MaxBlocks;
			return num;
		}
	}
}
