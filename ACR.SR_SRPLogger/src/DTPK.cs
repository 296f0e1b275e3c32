/*
 * Dialog that lets the user pick a logger start or end time and, for the end time, ties that time
 * to the number of memory blocks the logger will record. The constructor snapshots the logger's
 * block count and derives the initial time. Load decides which controls are live, depending on
 * whether this is the end time and whether stop-when-full mode is on. In stop-when-full mode the
 * date picker drives lg.m_NumBlocks; otherwise the hour, minute and second combos do, and each
 * change writes a new block count back to the logger and redraws the combos and the usage
 * percentage. Because the logger's count changes live, Cancel or closing without OK restores the
 * snapshot.
 */
namespace ACR.SR_SRPLogger
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System;
	
	public class DTPK : System.Windows.Forms.Form
	{
        private System.Windows.Forms.DateTimePicker DTPK1;
        private string caption;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOK;
        /// <summary>
        /// Time handed back by GetTime; set in the constructor and overwritten from the picker only
        /// when OK is clicked.
        /// </summary>
        private DateTime	mytime;
        private System.Windows.Forms.Label lblCapacity;
        private System.Windows.Forms.Label lblHour;
        private System.Windows.Forms.Label lblMinute;
        private System.Windows.Forms.Label lblSecond;
        private System.Windows.Forms.ComboBox comboHour;
        private System.Windows.Forms.ComboBox comboMinute;
        private System.Windows.Forms.ComboBox comboSecond;
        private bool swf;
        private SR_SRPLogger lg;
        private System.Windows.Forms.Label lblMemUsg;
        private System.Windows.Forms.Label lblPercent;
        /// <summary>
        /// True when editing the end time; start-time mode disables the combos and hides the
        /// memory-usage labels.
        /// </summary>
        private bool isendtime;
        /// <summary>
        /// Guard that stops the combo SelectedIndexChanged handlers from writing a block count
        /// while UpdateHourMinSecControl is refilling the lists.
        /// </summary>
        private bool Initialized;
        /// <summary>
        /// Block count as it was when the dialog opened, written back on Cancel or on close without
        /// OK.
        /// </summary>
        private uint LoggerOrgNumBlock;

        /// <summary>
        /// Returns the constructor's computed time unless OK was clicked, in which case it holds
        /// the picker's value at that moment.
        /// </summary>
        public DateTime GetTime()
        {
            return mytime;
        }
      
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        public DTPK(SR_SRPLogger logger, string newCaption, bool end)
        {
            lg = logger;
            LoggerOrgNumBlock = lg.m_NumBlocks;
			InitializeComponent();
            caption = newCaption;
            if (!end)
            {
                mytime = lg.TimeDelayStart;
            }
            else
            {
                // End time is the start plus the recorded duration: blocks × 2048 readings ×
                // SampleRate seconds, spread across channels. For example 2 blocks, SampleRate 1
                // and 4 channels give 2×2048×1/4 = 1024 seconds.
                DateTime temptime=lg.TimeDelayStart.AddSeconds((double)lg.m_NumBlocks*2048*lg.SampleRate/lg.NumberOfActiveChannels);
                mytime = temptime;
            }
            swf = lg.IsStopWhenFullMode;
            isendtime = end;
            Initialized = false;
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        private void InitializeComponent()
        {
            this.DTPK1 = new System.Windows.Forms.DateTimePicker();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.lblMemUsg = new System.Windows.Forms.Label();
            this.lblCapacity = new System.Windows.Forms.Label();
            this.lblHour = new System.Windows.Forms.Label();
            this.lblMinute = new System.Windows.Forms.Label();
            this.lblSecond = new System.Windows.Forms.Label();
            this.comboHour = new System.Windows.Forms.ComboBox();
            this.comboMinute = new System.Windows.Forms.ComboBox();
            this.comboSecond = new System.Windows.Forms.ComboBox();
            this.lblPercent = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // DTPK1
            // 
            this.DTPK1.CustomFormat = "MM/dd/yyyy, H:mm:ss";
            this.DTPK1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPK1.Location = new System.Drawing.Point(64, 8);
            this.DTPK1.Name = "DTPK1";
            this.DTPK1.Size = new System.Drawing.Size(160, 20);
            this.DTPK1.TabIndex = 0;
            this.DTPK1.ValueChanged += new System.EventHandler(this.DTPK1_ValueChanged);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(104, 128);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(72, 24);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Location = new System.Drawing.Point(184, 128);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(72, 24);
            this.btOK.TabIndex = 2;
            this.btOK.Text = "OK";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // lblMemUsg
            // 
            this.lblMemUsg.Location = new System.Drawing.Point(8, 104);
            this.lblMemUsg.Name = "lblMemUsg";
            this.lblMemUsg.Size = new System.Drawing.Size(88, 16);
            this.lblMemUsg.TabIndex = 3;
            this.lblMemUsg.Text = "Memory Usage:";
            // 
            // lblCapacity
            // 
            this.lblCapacity.Location = new System.Drawing.Point(8, 59);
            this.lblCapacity.Name = "lblCapacity";
            this.lblCapacity.Size = new System.Drawing.Size(48, 16);
            this.lblCapacity.TabIndex = 4;
            this.lblCapacity.Text = "Capacity:";
            // 
            // lblHour
            // 
            this.lblHour.Location = new System.Drawing.Point(64, 40);
            this.lblHour.Name = "lblHour";
            this.lblHour.Size = new System.Drawing.Size(56, 16);
            this.lblHour.TabIndex = 5;
            this.lblHour.Text = "Hour";
            // 
            // lblMinute
            // 
            this.lblMinute.Location = new System.Drawing.Point(128, 40);
            this.lblMinute.Name = "lblMinute";
            this.lblMinute.Size = new System.Drawing.Size(56, 16);
            this.lblMinute.TabIndex = 6;
            this.lblMinute.Text = "Minute";
            // 
            // lblSecond
            // 
            this.lblSecond.Location = new System.Drawing.Point(192, 40);
            this.lblSecond.Name = "lblSecond";
            this.lblSecond.Size = new System.Drawing.Size(64, 16);
            this.lblSecond.TabIndex = 7;
            this.lblSecond.Text = "Second";
            // 
            // comboHour
            // 
            this.comboHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboHour.Location = new System.Drawing.Point(64, 56);
            this.comboHour.Name = "comboHour";
            this.comboHour.Size = new System.Drawing.Size(56, 21);
            this.comboHour.TabIndex = 8;
            this.comboHour.SelectedIndexChanged += new System.EventHandler(this.comboHour_SelectedIndexChanged);
            // 
            // comboMinute
            // 
            this.comboMinute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMinute.Location = new System.Drawing.Point(128, 56);
            this.comboMinute.Name = "comboMinute";
            this.comboMinute.Size = new System.Drawing.Size(56, 21);
            this.comboMinute.TabIndex = 9;
            this.comboMinute.SelectedIndexChanged += new System.EventHandler(this.comboMinute_SelectedIndexChanged);
            // 
            // comboSecond
            // 
            this.comboSecond.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSecond.Location = new System.Drawing.Point(192, 56);
            this.comboSecond.Name = "comboSecond";
            this.comboSecond.Size = new System.Drawing.Size(56, 21);
            this.comboSecond.TabIndex = 10;
            this.comboSecond.SelectedIndexChanged += new System.EventHandler(this.comboSecond_SelectedIndexChanged);
            // 
            // lblPercent
            // 
            this.lblPercent.Location = new System.Drawing.Point(112, 104);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(136, 16);
            this.lblPercent.TabIndex = 12;
            this.lblPercent.Text = "label1";
            // 
            // DTPK
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(266, 162);
            this.Controls.Add(this.lblPercent);
            this.Controls.Add(this.comboSecond);
            this.Controls.Add(this.comboMinute);
            this.Controls.Add(this.comboHour);
            this.Controls.Add(this.lblSecond);
            this.Controls.Add(this.lblMinute);
            this.Controls.Add(this.lblHour);
            this.Controls.Add(this.lblCapacity);
            this.Controls.Add(this.lblMemUsg);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.DTPK1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "DTPK";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.DTPK_Load);
            this.Closed += new System.EventHandler(this.DTPK_Closed);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Converts the combo duration into a block count: seconds divided by SampleRate times
        /// channels gives readings, rounded up to whole 2048-reading blocks and capped at
        /// m_MaxBlocks. For 1 h with SampleRate 1 and 4 channels, 3600×4 = 14400 readings is 7.03
        /// blocks, so 8. The combos are then rebuilt, so the shown time snaps to the block
        /// boundary, here 8×2048/4 = 4096 s, or 1:08:16.
        /// </summary>
        private void UpdateLoggerNumBlock()
        {
            double time=comboHour.SelectedIndex*3600+comboMinute.SelectedIndex*60+comboSecond.SelectedIndex;
            time=time/lg.SampleRate*lg.NumberOfActiveChannels;
            uint newNumBlocks=(uint)(time/2048);
            // Rounds up so the chosen duration always fits; an exact multiple keeps its count.
            if (time/2048 > newNumBlocks)
            {
                newNumBlocks ++;
            }
            if (newNumBlocks > lg.m_MaxBlocks)
            {
                newNumBlocks = lg.m_MaxBlocks;
            }
            lg.m_NumBlocks = newNumBlocks;
            UpdateHourMinSecControl();
        }

        private void DTPK_Load(object sender, System.EventArgs e)
        {
            // Replaces the designer's fixed format with the current culture's short date and long
            // time patterns.
            DTPK1.CustomFormat=SR_SRPLogger.CI.DateTimeFormat.ShortDatePattern+" "+SR_SRPLogger.CI.DateTimeFormat.LongTimePattern;
            lblCapacity.Text = SR_SRPLogger.RM.GetString("lblCapacity",SR_SRPLogger.CI);
            lblHour.Text	 = SR_SRPLogger.RM.GetString("Hour",SR_SRPLogger.CI);
            lblMinute.Text	 = SR_SRPLogger.RM.GetString("Minute",SR_SRPLogger.CI);    
            lblSecond.Text	 = SR_SRPLogger.RM.GetString("Second",SR_SRPLogger.CI);
            lblMemUsg.Text	 = SR_SRPLogger.RM.GetString("MemoryUsage",SR_SRPLogger.CI);
            btOK.Text		 = SR_SRPLogger.RM.GetString("OK",SR_SRPLogger.CI);
            btCancel.Text		 = SR_SRPLogger.RM.GetString("Cancel",SR_SRPLogger.CI);
            this.Text=this.caption;
            // Setting Value can raise ValueChanged, which in stop-when-full end mode recomputes
            // the block count from the picked time.
            DTPK1.Value=mytime;
            DTPK1.MinDate=lg.TimeDelayStart;
            if (isendtime)
            {
                // Latest selectable end time is the duration of a full memory, using the
                // constructor's formula with m_MaxBlocks.
                DTPK1.MaxDate=lg.TimeDelayStart.AddSeconds((double)lg.m_MaxBlocks*2048*lg.SampleRate/lg.NumberOfActiveChannels);
                // In stop-when-full mode the end time is picked on the calendar; otherwise the
                // duration combos are used and the picker is disabled.
                comboHour.Enabled=!lg.IsStopWhenFullMode;
                comboMinute.Enabled=comboHour.Enabled;
                comboSecond.Enabled=comboHour.Enabled;
                DTPK1.Enabled=!comboHour.Enabled;
                // Stop-when-full leaves before filling the combos; they are filled only when
                // DTPK1_ValueChanged runs.
                if (lg.IsStopWhenFullMode)
                    return;
                UpdateHourMinSecControl();
            }
            else
            {
                comboHour.Enabled=false;
                comboMinute.Enabled=false;
                comboSecond.Enabled=false;
                DTPK1.Enabled=true;
                lblMemUsg.Visible=false;
                lblPercent.Visible=false;
            }
        }
        /// <summary>
        /// Rebuilds the three combos and the usage percentage from the logger's current block
        /// count. temp is the recorded duration in seconds and NewCapacity the duration of the
        /// whole memory; for temp 5000 and capacity 10000 the label reads 50% and the combos show
        /// hour 1, minute 23, second 20. The hour list runs from 0 to the whole hours of capacity.
        /// Initialized stays false throughout so the SelectedIndex assignments do not call back
        /// into UpdateLoggerNumBlock.
        /// </summary>
        private void UpdateHourMinSecControl()
        {
            Initialized=false;
            Int64 temp=SampleRecordingCap();
            double NewCapacity=CapacityPossible;
            lblPercent.Text = string.Format("{0}%",(int)(temp/NewCapacity*100.0));
            comboHour.Items.Clear();
            for(int i=0 ; i <= NewCapacity/3600.0 ; i++)
            {
                comboHour.Items.Add(string.Format("{0}",i) );
            }
            // Item text equals its index, so SelectedIndex is the hour value itself;
            // UpdateLoggerNumBlock relies on this.
            comboHour.SelectedIndex=(int)(temp/3600.0);
            comboMinute.Items.Clear();
            for(int i=0 ; i<=59 ; i++)
            {
                comboMinute.Items.Add(string.Format("{0}",i) );
            }
            comboSecond.Items.Clear();
            for(int i=0 ; i<=59 ; i++)
            {
                comboSecond.Items.Add(string.Format("{0}",i) );
            }
            int tSec=(int)((temp%3600)%60);
            int tMin=(int)((temp%3600)/60);
            comboMinute.SelectedIndex=tMin;
            comboSecond.SelectedIndex=tSec;

            Initialized=true;
        }
        /// <summary>
        /// Seconds covered by the current blocks: readings per channel (m_NumBlocks×2048 /
        /// channels, truncated) times SampleRate seconds per reading, truncated to whole seconds.
        /// </summary>
        private Int64 SampleRecordingCap()
        {
            double returnValue = this.MemoryCap / this.NumberOfAcivatedChannels;
            returnValue = (Int64)returnValue;
            returnValue *= this.SampleRate;
            return (Int64)returnValue;
        }
        /// <summary>
        /// Same conversion as SampleRecordingCap applied to lg.Capacity, giving the seconds a full
        /// memory covers; used as the 100% reference.
        /// </summary>
        double CapacityPossible
        {
            get
            {
                double capacityValue = this.MaxMemoryAvail / this.NumberOfAcivatedChannels; ;
                capacityValue = (Int64)capacityValue;
                capacityValue *= this.SampleRate;
                return capacityValue;
            }
        }
        uint NumberOfAcivatedChannels
        {
            get
            {
                return this.lg.NumberOfActiveChannels;
            }
        }

        double MemoryCap
        {
            get
            {
                // Widened to double before multiplying by 2048 so the product is not computed in
                // uint arithmetic.
                double memCap = this.m_NumBlocks;
                memCap *= 2048;

                memCap = (Int64)memCap;
                return memCap;
            }
        }
        double MaxMemoryAvail
        {
            get
            {
                return lg.Capacity;
            }
        }
        private uint m_NumBlocks
        {
            get
            {
                return lg.m_NumBlocks;
            }
        }

        double SampleRate
        {
            get
            {
                return this.lg.SampleRate;
            }
        }

        /// <summary>
        /// The button's DialogResult closes the form; this only copies the picked time.
        /// </summary>
        private void btOK_Click(object sender, System.EventArgs e)
        {
            mytime=DTPK1.Value;
        }

        /// <summary>
        /// Writes back the block count captured in the constructor.
        /// </summary>
        private void btCancel_Click(object sender, System.EventArgs e)
        {
            lg.m_NumBlocks = LoggerOrgNumBlock;
        }

        private void DTPK_Closed(object sender, System.EventArgs e)
        {
            // Undoes block changes when the dialog closes without OK.
            if (this.DialogResult != DialogResult.OK)
                lg.m_NumBlocks = LoggerOrgNumBlock;
        }

        /// <summary>
        /// Each combo change recomputes the block count only once UpdateHourMinSecControl has
        /// finished filling the lists.
        /// </summary>
        private void comboHour_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (Initialized)
                UpdateLoggerNumBlock();
        }

        /// <summary>
        /// Same guard as comboHour_SelectedIndexChanged.
        /// </summary>
        private void comboMinute_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (Initialized)
                UpdateLoggerNumBlock();
        }

        /// <summary>
        /// Same guard as comboHour_SelectedIndexChanged.
        /// </summary>
        private void comboSecond_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (Initialized)
                UpdateLoggerNumBlock();
        }

        /// <summary>
        /// Only in end-time, stop-when-full mode does the picked time set the block count. Whole
        /// seconds since TimeDelayStart are divided by SampleRate and truncated to give readings
        /// per channel; times channels gives total readings, rounded up to 2048-reading blocks and
        /// kept between 1 and m_MaxBlocks. For 4100 s, SampleRate 1 and 4 channels: 16400/2048 =
        /// 8.008, so 9 blocks, and the combos then show 1:16:48.
        /// </summary>
        private void DTPK1_ValueChanged(object sender, System.EventArgs e)
        {
            if (isendtime && lg.IsStopWhenFullMode)
            {
                double newNumBlock;
                DateTime tempvalue=DTPK1.Value;
                DateTime tempMindate=lg.TimeDelayStart;
                newNumBlock=tempvalue.Ticks-tempMindate.Ticks;
                // Ticks are 100 ns, so dividing by 10,000,000 yields seconds.
                newNumBlock/=10000000;
                newNumBlock=(long)newNumBlock;
                newNumBlock/=lg.SampleRate;
                newNumBlock=(long)newNumBlock;
                newNumBlock*=lg.NumberOfActiveChannels;
                newNumBlock/=2048;
                if (newNumBlock>(long)newNumBlock)
                {
                    newNumBlock=(long)newNumBlock+1;
                }
                else
                {
                    newNumBlock=(long)newNumBlock;
                }
                if(newNumBlock<1)
                    newNumBlock=1;
                if (newNumBlock > lg.m_MaxBlocks)
                {
                    newNumBlock = lg.m_MaxBlocks;
                }
                lg.m_NumBlocks=(uint)newNumBlock;
                UpdateHourMinSecControl();
            }
        }
	}
}
