/*
 * Lets the user pick a logging start or end time for an SRPLogger and, for end times, ties that
 * time to the logger's block count. The constructor saves the logger's block count and derives the
 * initial time. DTPK_Load localizes the controls and enables either the picker or the
 * hour/minute/second combos, depending on end-time and stop-when-full mode. Edits are converted to
 * blocks and written straight into lg.m_NumBlocks, and the combos and percentage are then
 * re-derived from it, so the logger changes while the dialog is open. Cancel, or a close without
 * OK, restores the saved count; OK stores the picker value for GetTime.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace ACR.SRPLogger
{
	/// <summary>
	/// Summary description for DTPK.
	/// </summary>
	internal class DTPK : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DateTimePicker DTPK1;
		string caption;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOK;
		/// <summary>
		/// Time returned by GetTime; set in the constructor and replaced with the picker value only
		/// when OK is clicked.
		/// </summary>
		DateTime mytime;
		private System.Windows.Forms.Label lblCapacity;
		private System.Windows.Forms.Label lblHour;
		private System.Windows.Forms.Label lblMinute;
		private System.Windows.Forms.Label lblSecond;
		private System.Windows.Forms.ComboBox comboHour;
		private System.Windows.Forms.ComboBox comboMinute;
		private System.Windows.Forms.ComboBox comboSecond;
		bool swf;
		private System.Windows.Forms.Label lblMemUsg;
		private SRPLogger lg;
		private System.Windows.Forms.Label lblPercent;
		private bool isendtime;
		/// <summary>
		/// False while UpdateHourMinSecControl refills and selects the combos, so their
		/// SelectedIndexChanged handlers don't feed those selections back into
		/// UpdateLoggerNumBlock.
		/// </summary>
		private bool Initialized = false;
		/// <summary>
		/// Block count at construction, written back to the logger on Cancel or on a close without
		/// OK.
		/// </summary>
		private uint LoggerOrgNumBlock;


		public DateTime GetTime()
		{
			return mytime;
		}
		private System.ComponentModel.Container components = null;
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

		public DTPK(SRPLogger logger, string newCaption, bool end)
		{
			lg = logger;
			LoggerOrgNumBlock = lg.m_NumBlocks;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			caption = newCaption;
			if(!end)
			{
				mytime = lg.TimeDelayStart;
			}
			else
			{
				DateTime t = lg.TimeDelayStart;
				// End time is start plus blocks*500*SampleRate/channels seconds; e.g. 2 blocks at
				// SampleRate 10 with 4 channels gives 2*500*10/4 = 2500 s after TimeDelayStart.
				t = t.AddSeconds(lg.m_NumBlocks * 500u * lg.SampleRate / lg.NumberOfActiveChannels);
				mytime = t;
			}
			swf = lg.IsStopWhenFullMode;
			isendtime = end;
			Initialized = false;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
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
			this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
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
			this.btOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btOK.Location = new System.Drawing.Point(184, 128);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(72, 24);
			this.btOK.TabIndex = 2;
			this.btOK.Text = "OK";
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			// 
			// lblMemUsg
			// 
			this.lblMemUsg.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblMemUsg.Location = new System.Drawing.Point(8, 104);
			this.lblMemUsg.Name = "lblMemUsg";
			this.lblMemUsg.Size = new System.Drawing.Size(88, 16);
			this.lblMemUsg.TabIndex = 3;
			this.lblMemUsg.Text = "Memory Usage:";
			// 
			// lblCapacity
			// 
			this.lblCapacity.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblCapacity.Location = new System.Drawing.Point(8, 59);
			this.lblCapacity.Name = "lblCapacity";
			this.lblCapacity.Size = new System.Drawing.Size(48, 16);
			this.lblCapacity.TabIndex = 4;
			this.lblCapacity.Text = "Capacity:";
			// 
			// lblHour
			// 
			this.lblHour.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblHour.Location = new System.Drawing.Point(64, 40);
			this.lblHour.Name = "lblHour";
			this.lblHour.Size = new System.Drawing.Size(56, 16);
			this.lblHour.TabIndex = 5;
			this.lblHour.Text = "Hour";
			// 
			// lblMinute
			// 
			this.lblMinute.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblMinute.Location = new System.Drawing.Point(128, 40);
			this.lblMinute.Name = "lblMinute";
			this.lblMinute.Size = new System.Drawing.Size(56, 16);
			this.lblMinute.TabIndex = 6;
			this.lblMinute.Text = "Minute";
			// 
			// lblSecond
			// 
			this.lblSecond.FlatStyle = System.Windows.Forms.FlatStyle.System;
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
			this.lblPercent.FlatStyle = System.Windows.Forms.FlatStyle.System;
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
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "DTPK";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.DTPK_Load);
			this.Closed += new System.EventHandler(this.DTPK_Closed);
			this.ResumeLayout(false);

		}
		#endregion
		private void UpdateLoggerNumBlock()
		{
			// Combo items are 0..n in order, so each SelectedIndex equals the hour, minute or
			// second it shows.
			double secs = comboHour.SelectedIndex * 3600 + comboMinute.SelectedIndex * 60 + comboSecond.SelectedIndex;
			secs /= lg.SampleRate;
			secs *= lg.NumberOfActiveChannels;
			// Rounds up so the chosen time is never cut short: 60 s at SampleRate 1 with 4
			// channels is 240/500 = 0.48, giving 1 block; the result is then capped at
			// m_MaxBlocks.
			uint block = (uint)(secs / 500);
			if(secs / 500 > block) block++;

			if(block > lg.m_MaxBlocks) block = lg.m_MaxBlocks;
			lg.m_NumBlocks = block;
			// Re-derives the combos from the stored block count, which snaps the shown time to a
			// whole block (1 block in the example above shows 0:02:05).
			UpdateHourMinSecControl();
		}
		private void DTPK_Load(object sender, EventArgs e)
		{
			DTPK1.CustomFormat = SRPLogger.CI.DateTimeFormat.ShortDatePattern + " " 
				+ SRPLogger.CI.DateTimeFormat.LongTimePattern;
			lblCapacity.Text = SRPLogger.RM.GetString("Capacity", SRPLogger.CI);
			lblHour.Text = SRPLogger.RM.GetString("Hour", SRPLogger.CI);
			lblMinute.Text = SRPLogger.RM.GetString("Minute", SRPLogger.CI);
			lblSecond.Text = SRPLogger.RM.GetString("Second", SRPLogger.CI);
			lblMemUsg.Text = SRPLogger.RM.GetString("MemoryUsage", SRPLogger.CI);
			btOK.Text = SRPLogger.RM.GetString("OK", SRPLogger.CI);
			btCancel.Text = SRPLogger.RM.GetString("Cancel", SRPLogger.CI);
			this.Text = caption;

			DTPK1.Value = mytime;
			DTPK1.MinDate = lg.TimeDelayStart;
			if(isendtime)
			{
				// The latest selectable end time is the one that fills all m_MaxBlocks.
				DTPK1.MaxDate = lg.TimeDelayStart.AddSeconds(lg.m_MaxBlocks * 500u * lg.SampleRate / lg.NumberOfActiveChannels);
				// In stop-when-full mode the picker is used; otherwise the duration combos are,
				// and only that case fills the combos here.
				comboHour.Enabled = !lg.IsStopWhenFullMode;
				comboMinute.Enabled = comboHour.Enabled;
				comboSecond.Enabled = comboHour.Enabled;
				DTPK1.Enabled = !comboHour.Enabled;
				if(!lg.IsStopWhenFullMode)
				{
					UpdateHourMinSecControl();
				}
			}
			else
			{
				comboHour.Enabled = false;
				comboMinute.Enabled = false;
				comboSecond.Enabled = false;
				DTPK1.Enabled = true;
				lblMemUsg.Visible = false;
				lblPercent.Visible = false;
			}
		}
		void UpdateHourMinSecControl()
		{
			
			Initialized = false;
			double secs = lg.m_NumBlocks;
			secs *= 500;
			secs /= lg.NumberOfActiveChannels;
			// Readings per channel are truncated before scaling: 1 block with 4 channels is 500/4
			// = 125, and times SampleRate 1 gives 125 s.
			secs = (long)secs;
			secs *= lg.SampleRate;

			// The same conversion of lg.Capacity gives the full duration, which sets the
			// percentage and the range of hours offered.
			double totalsecs = lg.Capacity;
			totalsecs /= lg.NumberOfActiveChannels;
			totalsecs = (long)totalsecs;
			totalsecs *= lg.SampleRate;

			lblPercent.Text = string.Format("{0}%", (int)(secs * 100 / totalsecs));
			comboHour.Items.Clear();
			for(int i = 0; i <= totalsecs / 3600; i++)
			{
				comboHour.Items.Add(string.Format("{0}", i));
			}
			comboMinute.Items.Clear();
			for(int i = 0; i <= 59; i++)
			{
				comboMinute.Items.Add(string.Format("{0}", i));
			}
			comboSecond.Items.Clear();
			for(int i = 0; i <= 59; i++)
			{
				comboSecond.Items.Add(string.Format("{0}", i));
			}

			int rem;
			// Splits the duration into hours, minutes and seconds; 125 s gives 0, 2 and 5.
			comboHour.SelectedIndex = (int)(secs / 3600);
			rem = (int)(((long)secs) % 3600);
			comboMinute.SelectedIndex = rem / 60;
			rem %= 60;
			comboSecond.SelectedIndex = rem;
			Initialized = true;
		}

		private void btOK_Click(object sender, System.EventArgs e)
		{
			mytime = DTPK1.Value;
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			lg.m_NumBlocks = LoggerOrgNumBlock;
		}

		private void DTPK_Closed(object sender, System.EventArgs e)
		{
			// Undoes block changes when the dialog closes without OK.
			if(this.DialogResult != DialogResult.OK)
				lg.m_NumBlocks = LoggerOrgNumBlock;
		}

		private void comboHour_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(Initialized)
			{
				this.UpdateLoggerNumBlock();
			}
		}

		private void comboMinute_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(Initialized)
			{
				UpdateLoggerNumBlock();
			}
		}

		private void comboSecond_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(Initialized)
			{
				UpdateLoggerNumBlock();
			}
		}

		private void DTPK1_ValueChanged(object sender, System.EventArgs e)
		{
			// Only end-time dialogs in stop-when-full mode turn a picked time into blocks.
			if(isendtime && lg.IsStopWhenFullMode)
			{
				DateTime dt = (sender as DateTimePicker).Value;
				double secs = dt.Ticks - lg.TimeDelayStart.Ticks;
				//the ticks are 100 nanoseconds.
				secs /= 10000000;
				secs = (uint)secs;
				secs /= lg.SampleRate;
				secs = (uint)secs;
				secs *= lg.NumberOfActiveChannels;
				secs /= 500;
				// Rounds the block count up, then clamps it to 1..m_MaxBlocks; e.g. 2500 s after
				// start at SampleRate 10 with 4 channels is 2500/10*4/500 = 2 blocks.
				if(secs > (uint)secs) secs = (uint)secs + 1;
				else secs = (uint)secs;
				if(secs < 1) secs = 1;
				if(secs > lg.m_MaxBlocks) secs = lg.m_MaxBlocks;
				lg.m_NumBlocks = (uint)secs;
				UpdateHourMinSecControl();
			}
		}


	}
}
