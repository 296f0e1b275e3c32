/*
 * Dialog that links an end time and a memory amount for the logger: a scroll bar measured in
 * readings, stepping one 2048-reading block at a time, and a date picker spanning now to now plus
 * a full-memory duration. Moving either control converts its value through SampleRate and the
 * active channel count and moves the other. m_bNeedUpdate is cleared around each programmatic
 * update so the two ValueChanged handlers do not bounce off each other, and it stays false until
 * Load has set the initial values. Load clamps the logger's block count into 1..m_MaxBlocks, and
 * the chosen count is read back through GetNumBlocks.
 */
namespace ACR.SR_SRPLogger
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System;

	public class frmEndTime : System.Windows.Forms.Form
	{
		private System.Windows.Forms.HScrollBar hScrollBarMemory;
		private System.Windows.Forms.Button buttonOK;
        private SR_SRPLogger lg;
        private System.Windows.Forms.DateTimePicker	 dateTimePickerTime;
        private System.Windows.Forms.Label labelReading;
        private bool m_bNeedUpdate=false;
        private System.Windows.Forms.Label	labelEndTime;
		private System.Windows.Forms.Label	labelMemusage;
		private System.Windows.Forms.Label	labelDuration;
		private System.Windows.Forms.Label labelTime;
		private System.Windows.Forms.Button buttonCancel;
		private string m_caption;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public frmEndTime(SR_SRPLogger logger, string newCaption)
		{
			m_bNeedUpdate=false;
			lg=logger;
			m_caption=newCaption;
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Writes the duration the scroll value covers (value×SampleRate/channels seconds,
		/// truncated) as days, hours, minutes and seconds, plus the reading count over the maximum.
		/// For 8192 readings, SampleRate 1 and 4 channels: 2048 s, shown as 0 hours, 34 minutes, 8
		/// seconds. Days are left out when zero; the other parts always appear, using the plural
		/// resource only above 1.
		/// </summary>
		private void UpdateLabels()
		{
			string usage="";

			double TmpMemUsage = hScrollBarMemory.Value*lg.SampleRate;
            TmpMemUsage = (TmpMemUsage/lg.NumberOfActiveChannels);
			TimeSpan Position = new TimeSpan((uint)TmpMemUsage*10000000L);
			if(Position.Days > 1)
				usage = string.Format("{0} {1},",Position.Days,SR_SRPLogger.RM.GetString("Days",SR_SRPLogger.CI ));
			else if(Position.Days == 1)
				usage = string.Format("{0} {1},",Position.Days,SR_SRPLogger.RM.GetString("Day",SR_SRPLogger.CI ));
			if(Position.Hours > 1)
				usage += string.Format("{0} {1},",Position.Hours,SR_SRPLogger.RM.GetString("Hours",SR_SRPLogger.CI ));
			else
				usage += string.Format("{0} {1},",Position.Hours,SR_SRPLogger.RM.GetString("Hour",SR_SRPLogger.CI ));
			if(Position.Minutes > 1)
				usage += string.Format("{0} {1},",Position.Minutes,SR_SRPLogger.RM.GetString("Minutes",SR_SRPLogger.CI ));
			else
				usage += string.Format("{0} {1},",Position.Minutes,SR_SRPLogger.RM.GetString("Minute",SR_SRPLogger.CI ));
			if(Position.Seconds > 1)
				usage += string.Format("{0} {1}",Position.Seconds,SR_SRPLogger.RM.GetString("Seconds",SR_SRPLogger.CI ));
			else
				usage += string.Format("{0} {1}",Position.Seconds,SR_SRPLogger.RM.GetString("Second",SR_SRPLogger.CI ));
            labelTime.Text = usage;
			labelReading.Text=string.Format("{0}/{1}",hScrollBarMemory.Value,hScrollBarMemory.Maximum);
		}
        /// <summary>
        /// Whole blocks in the scroll value, capped at m_MaxBlocks; it does not write the count to
        /// the logger.
        /// </summary>
        public uint GetNumBlocks()
        {
            uint retNumBlock;
            retNumBlock = (uint)(hScrollBarMemory.Value / 2048L);
            if (retNumBlock > lg.m_MaxBlocks)
                retNumBlock = lg.m_MaxBlocks;
            return retNumBlock;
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
            this.labelReading.Location = new System.Drawing.Point(88, 88);
            this.labelReading.Name = "labelReading";
            this.labelReading.Size = new System.Drawing.Size(120, 16);
            this.labelReading.TabIndex = 5;
            this.labelReading.Text = "21500 rds";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(192, 160);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(72, 24);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(112, 160);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(72, 24);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            // 
            // labelEndTime
            // 
            this.labelEndTime.Location = new System.Drawing.Point(8, 8);
            this.labelEndTime.Name = "labelEndTime";
            this.labelEndTime.Size = new System.Drawing.Size(136, 16);
            this.labelEndTime.TabIndex = 8;
            this.labelEndTime.Text = "End time:";
            // 
            // labelMemusage
            // 
            this.labelMemusage.Location = new System.Drawing.Point(8, 48);
            this.labelMemusage.Name = "labelMemusage";
            this.labelMemusage.Size = new System.Drawing.Size(200, 16);
            this.labelMemusage.TabIndex = 9;
            this.labelMemusage.Text = "Memory usage:";
            // 
            // labelDuration
            // 
            this.labelDuration.Location = new System.Drawing.Point(8, 112);
            this.labelDuration.Name = "labelDuration";
            this.labelDuration.Size = new System.Drawing.Size(152, 16);
            this.labelDuration.TabIndex = 10;
            this.labelDuration.Text = "Duration:";
            // 
            // labelTime
            // 
            this.labelTime.Location = new System.Drawing.Point(8, 128);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(248, 16);
            this.labelTime.TabIndex = 4;
            this.labelTime.Text = "2 hour 3 min";
            // 
            // frmEndTime
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(274, 194);
            this.Controls.Add(this.labelDuration);
            this.Controls.Add(this.labelMemusage);
            this.Controls.Add(this.labelEndTime);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelReading);
            this.Controls.Add(this.labelTime);
            this.Controls.Add(this.hScrollBarMemory);
            this.Controls.Add(this.dateTimePickerTime);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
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
			labelEndTime.Text	= SR_SRPLogger.RM.GetString("EndTime",SR_SRPLogger.CI)+":";
			labelMemusage.Text	= SR_SRPLogger.RM.GetString("MemoryUsage",SR_SRPLogger.CI)+":";
			labelDuration.Text	= SR_SRPLogger.RM.GetString("Duration",SR_SRPLogger.CI)+":";
			buttonOK.Text		= SR_SRPLogger.RM.GetString("OK",SR_SRPLogger.CI);
			buttonCancel.Text	= SR_SRPLogger.RM.GetString("Cancel",SR_SRPLogger.CI);
			
			this.Text=m_caption;
			// Clamps the logger's own block count, not just the display.
			if(lg.m_NumBlocks<1)
                lg.m_NumBlocks=1;
			if(lg.m_NumBlocks > lg.m_MaxBlocks)
                lg.m_NumBlocks=lg.m_MaxBlocks;
            double counter;
			// The scroll bar counts readings, from one block up to m_MaxBlocks blocks, moving one
			// block per step.
			hScrollBarMemory.Minimum=2048;
            counter=lg.m_MaxBlocks;
            counter*=2048;
            hScrollBarMemory.Maximum=(int)counter;
			hScrollBarMemory.Value=(int)(lg.m_NumBlocks*2048);
			hScrollBarMemory.SmallChange=2048;
			hScrollBarMemory.LargeChange=2048;
			
            // Seconds covered by the full memory: m_MaxBlocks×2048 readings × SampleRate /
            // channels.
            double temp=lg.m_MaxBlocks;
            temp*=2048;
            temp*=lg.SampleRate;
            temp/=lg.NumberOfActiveChannels;
			DateTime checkdatetimepiker = lg.TimeDelayStart;
			DateTime checkdatetime = DateTime.Now;
			if(checkdatetimepiker < checkdatetime)
				checkdatetimepiker = checkdatetime;
            // The picker range starts now and ends at now plus the full-memory duration. The shown
            // value is the later of now and TimeDelayStart, limited to MaxDate.
            dateTimePickerTime.MaxDate=checkdatetime.AddSeconds(temp);
			if(checkdatetimepiker > dateTimePickerTime.MaxDate)
				checkdatetimepiker = dateTimePickerTime.MaxDate;
			dateTimePickerTime.MinDate = checkdatetime;
			dateTimePickerTime.Value=checkdatetimepiker;
			UpdateLabels();
			// Enabled only now so the initial Value assignments above run neither handler; the two
			// controls start independently rather than derived from each other.
			m_bNeedUpdate=true;
		}

		/// <summary>
		/// Converts time since MinDate to readings (seconds × channels / SampleRate), rounds up to
		/// a whole block and moves the scroll bar if the result is in range. For 1000 s, 4 channels
		/// and SampleRate 1: 4000 readings, 1.95 blocks, so 4096. At MinDate itself the result is
		/// 0, below Minimum, so the scroll bar stays put.
		/// </summary>
		private void dateTimePickerTime_ValueChanged(object sender, System.EventArgs e)
		{
			if(!m_bNeedUpdate)
				return;
			TimeSpan totalSeconds = dateTimePickerTime.Value.Subtract(dateTimePickerTime.MinDate);
            double readingCount=totalSeconds.TotalSeconds*lg.NumberOfActiveChannels;
            readingCount/=lg.SampleRate;
			uint roundedCount=(uint)(readingCount/2048.0);
			if(readingCount>(double)roundedCount*2048)
				roundedCount=(uint)(readingCount/2048.0)+1;
			else
				roundedCount=(uint)(readingCount/2048.0);
			roundedCount*=2048;
			if((uint)roundedCount>=hScrollBarMemory.Minimum && (uint)roundedCount<=hScrollBarMemory.Maximum)
			{
				// Cleared so the scroll bar's handler does not recompute and overwrite the picked
				// time.
				m_bNeedUpdate=false;
				hScrollBarMemory.Value=(int)roundedCount;
				m_bNeedUpdate=true;
			}
			UpdateLabels();
		}

		private void hScrollBarMemory_ValueChanged(object sender, System.EventArgs e)
		{
			if(!m_bNeedUpdate)
				return;

			// A user drag stops at Maximum − LargeChange + 1, so anything within the last block is
			// pushed to Maximum to make full memory reachable.
			if(hScrollBarMemory.Value > (hScrollBarMemory.Maximum-2048))
				hScrollBarMemory.Value=hScrollBarMemory.Maximum;
			// Readings to whole seconds: for 6144 readings, SampleRate 1 and 4 channels, 1536 s,
			// so the picker shows MinDate plus 25:36.
			double num=hScrollBarMemory.Value*lg.SampleRate;
			num/=lg.NumberOfActiveChannels;
			num=(long)num;
			System.TimeSpan ts = new System.TimeSpan((long)(num*10000000));
			// Cleared so the picker's handler does not round the time back into the scroll bar.
			m_bNeedUpdate=false;
			dateTimePickerTime.Value=dateTimePickerTime.MinDate.Add(ts);
			m_bNeedUpdate=true;
			UpdateLabels();
		}
	}
}
