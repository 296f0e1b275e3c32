/*
 * A borderless, skinned window shows the transfer progress of one logger: a caption line, a
 * percentage, a progress bar and an estimated time remaining. The constructor registers the
 * instance in Communication.ProgressDisplays, and Dispose removes it again. A caller sets Maximum,
 * then calls DisplayPrep with a skin index. It then feeds ProgressPoll from any thread, which
 * marshals onto the UI thread and passes each step to ProgressRate for the rate and remaining
 * time. ProgressComplete records success and closes the window. Closing before success raises
 * BackupCancel with the logger ID.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.

Communications
{
	/// <summary>
	/// Progress Dialog for tracking a logger transfer
	/// </summary>
	public partial class ProgressDisplay : System.Windows.Forms.Form
	{
		/// <summary>
		/// Signature of the BackupCancel event; the argument is the LoggerID of the display being
		/// closed before completion.
		/// </summary>
		public delegate void BackupCancelHandler( string loggerID );
		private System.Globalization.DateTimeFormatInfo myDTFIremaining;
        // Declare our variables.
        public event BackupCancelHandler BackupCancel;
		/// <summary>
		/// Negated client-area point grabbed at MouseDown; adding it to the screen cursor position
		/// gives the new form Location while dragging.
		/// </summary>
		private Point myMouseOffset;
		private string myComplete = "Complete";
		/// <summary>
		/// Separate number formats per precision; each comes from its own new CultureInfo so that
		/// changing its digit counts cannot affect the others or the shared Communication.CI.
		/// </summary>
		private System.Globalization.NumberFormatInfo myNFI0Decimals;
		private System.Globalization.NumberFormatInfo myNFI1Decimals;
		private System.Globalization.NumberFormatInfo myNFI2Decimals;
		/// <summary>
		/// Index 0 is the time-remaining caption and index 1 the rate unit. LoadResources
		/// overwrites both with localized text, and these defaults serve as the fallbacks.
		/// </summary>
		private string[] myTitles = new string[] { "Time Remaining", "r/s" };
		#region Private Declarations
			/// <summary>
			/// Picks which alarm image ToggleSkin puts on pictureAlarm after reloading a skin;
			/// SetAlarmImage keeps it in step.
			/// </summary>
			bool m_AlarmOn = false;
			/// <summary>
			/// Set by ProgressComplete before closing; while false, ProgressDisplay_Closing treats
			/// the close as a cancel and raises BackupCancel.
			/// </summary>
			bool m_Completed = false;
			string m_Connection = "";
			string m_ConnectionID = "";
			string m_Logger = "";
			string m_LoggerID = "";
			/// <summary>
			/// DisplayPrep copies this into the progress bar, so it must be set before that call;
			/// afterwards ProgressPoll overwrites it with the bar's maximum after each update.
			/// </summary>
			int m_Maximum = 0;
			int m_Minimum = 0;
			int m_Position = 0;
			/// <summary>
			/// Time of the last ProgressRate call; the next call measures elapsed time from here to
			/// compute units per second.
			/// </summary>
			DateTime m_PreviousTime = DateTime.UtcNow;
			/// <summary>
			/// Last skin index passed to SetSkin or DisplayPrep.
			/// </summary>
			int m_SkinIndex = 0;
			DateTime m_StartingTime = DateTime.UtcNow;
		#endregion
		#region Public Properties
			public bool AlarmOn
			{
				get	{return m_AlarmOn;}
				set {m_AlarmOn = value;}
			}
			public bool Completed
			{
				get	{return m_Completed;}
				set {m_Completed = value;}
			}
			public string Connection
			{
				get	{return m_Connection;}
				set {m_Connection = value;}
			}
			public string ConnectionID
			{
				get {return m_ConnectionID;}
				set {m_ConnectionID = value;}
			}
			public string Logger
			{
				get	{return m_Logger;}
				set {m_Logger = value;}
			}
			public string LoggerID
			{
				get {return m_LoggerID;}
				set {m_LoggerID = value;}
			}
			public int Maximum
			{
				get	{return m_Maximum;}
				set	{m_Maximum = value;}
			}
			public int Minimum
			{
				get	{return m_Minimum;}
				set	{m_Minimum = value;}
			}
			public int Position
			{
				get	{return m_Position;}
				set	{m_Position = value;}
			}
			public DateTime PreviousTime
			{
				get	{return m_PreviousTime;}
				set	{m_PreviousTime = value;}
			}
			public int SkinIndex
			{
				get	{return m_SkinIndex;}
				set {m_SkinIndex = value;}
			}
			public DateTime StartingTime
			{
				get	{return m_StartingTime;}
				set {m_StartingTime = value;}
			}
		#endregion Public Properties
        private Label labelBottom;
        private Label labelTop;
        private PictureBox pictureClose;
        private PictureBox pictureMinimize;
        private PictureBox pictureAlarm;
        private PictureBox pictureUp;
        private PictureBox pictureDown;
        /// <summary>
        /// The hidden pictureSkin* boxes only hold images loaded for the current skin; the visible
        /// buttons copy their Image from them, and the mouse-enter and mouse-leave handlers swap
        /// between the normal and Hot images.
        /// </summary>
        private PictureBox pictureSkinAlarmOff;
        private PictureBox pictureSkinMinimize;
        private PictureBox pictureSkinMinimizeHot;
        private PictureBox pictureSkinAlarmOn;
        private PictureBox pictureSkinClose;
        private PictureBox pictureSkinCloseHot;
        private HelpProvider helpPro;
        private PictureBox pictureSkinUp;
        private PictureBox pictureSkinUpHot;
        private PictureBox pictureSkinDown;
        private PictureBox pictureSkinDownHot;
        private PictureBox pictureTop;
        private PictureBox pictureBottom;
        private PictureBox pictureSkinCaption;
        private PictureBox pictureSkinDisplay;
        private ToolTip toolTip1;
        private Panel panelMiddle;
        private PictureBox pictureMiddle;
        private Label labelMiddle;
        private Label labelDisplay;
        private ProgressBar progressBar1;

		/// <summary>
		/// Registration in the shared collection happens right after InitializeComponent, so the
		/// instance is listed even if later setup steps report an error.
		/// </summary>
		public ProgressDisplay(string connName, string connID, string loggerName, string loggerID) {
			InitializeComponent();
			// Add this instance to the collection of progressbars so that
			// they can be referenced from any particular instance
			Communications.Communication.ProgressDisplays.Add(this);
			// Store the passed in connection name and then logger name so that
			// they can be displayed in the respective Strings when loaded
			this.Connection = connName;
			// These values are only shown later, when DisplayPrep builds the caption "Connection:
			// Logger".
			this.ConnectionID = connID;
			this.Logger = loggerName;
			this.LoggerID = loggerID;
			// As there are multiple instances possible, the data needs to be
			// bound to the class Strings instead of created here.
			LoadResources();
			// Localization Considerations:
			// The following CultureInfo statements were moved here as they have little if
			// any value in being dynamically reset, or called once per iteration of the
			// ProgressPoll function.
			myNFI0Decimals = new System.Globalization.CultureInfo(Communication.CI.Name, true).NumberFormat;
			// PercentDecimalDigits controls the "P" format: with 0, a ratio of 0.256 shows as
			// about "26 %"; with 2 (below) it shows as about "25.60 %". The exact layout follows
			// the culture.
			myNFI0Decimals.PercentDecimalDigits = 0;
			myNFI2Decimals = new System.Globalization.CultureInfo(Communication.CI.Name, true).NumberFormat;
			myNFI2Decimals.PercentDecimalDigits = 2;
			myNFI1Decimals = new System.Globalization.CultureInfo(Communication.CI.Name, true).NumberFormat;
			// Only NumberDecimalDigits changes here because this format is used with "N" for the
			// transfer rate, e.g. 12.345 becomes "12.3".
			myNFI1Decimals.NumberDecimalDigits = 1;
			myDTFIremaining = new System.Globalization.CultureInfo(Communication.CI.Name, true).DateTimeFormat;
			// The help file name can be overridden by the "HelpFile" resource; "TRS2.chm" is only
			// the fallback.
			ConfigureHelp("TRS2.chm");
		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			// The instance is removed from Communication.ProgressDisplays only after the base form
			// disposal, so it stays listed while its controls are being torn down.
			base.Dispose( disposing );
			// Remove this instance from the collection of progressbars
			Communications.Communication.ProgressDisplays.Remove(this);
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProgressDisplay));
            this.pictureSkinAlarmOff = new System.Windows.Forms.PictureBox();
            this.labelBottom = new System.Windows.Forms.Label();
            this.labelTop = new System.Windows.Forms.Label();
            this.pictureClose = new System.Windows.Forms.PictureBox();
            this.pictureMinimize = new System.Windows.Forms.PictureBox();
            this.pictureSkinClose = new System.Windows.Forms.PictureBox();
            this.pictureSkinMinimize = new System.Windows.Forms.PictureBox();
            this.pictureSkinCloseHot = new System.Windows.Forms.PictureBox();
            this.pictureSkinMinimizeHot = new System.Windows.Forms.PictureBox();
            this.pictureSkinAlarmOn = new System.Windows.Forms.PictureBox();
            this.pictureSkinUp = new System.Windows.Forms.PictureBox();
            this.pictureSkinUpHot = new System.Windows.Forms.PictureBox();
            this.pictureSkinDown = new System.Windows.Forms.PictureBox();
            this.pictureSkinDownHot = new System.Windows.Forms.PictureBox();
            this.pictureAlarm = new System.Windows.Forms.PictureBox();
            this.pictureUp = new System.Windows.Forms.PictureBox();
            this.pictureDown = new System.Windows.Forms.PictureBox();
            this.pictureTop = new System.Windows.Forms.PictureBox();
            this.pictureBottom = new System.Windows.Forms.PictureBox();
            this.panelMiddle = new System.Windows.Forms.Panel();
            this.labelDisplay = new System.Windows.Forms.Label();
            this.labelMiddle = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.pictureMiddle = new System.Windows.Forms.PictureBox();
            this.pictureSkinCaption = new System.Windows.Forms.PictureBox();
            this.pictureSkinDisplay = new System.Windows.Forms.PictureBox();
            this.helpPro = new System.Windows.Forms.HelpProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelMiddle.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureSkinAlarmOff
            // 
            this.pictureSkinAlarmOff.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinAlarmOff.Image")));
            this.pictureSkinAlarmOff.Location = new System.Drawing.Point(144, 16);
            this.pictureSkinAlarmOff.Name = "pictureSkinAlarmOff";
            this.pictureSkinAlarmOff.Size = new System.Drawing.Size(16, 16);
            this.pictureSkinAlarmOff.TabIndex = 17;
            this.pictureSkinAlarmOff.TabStop = false;
            this.pictureSkinAlarmOff.Visible = false;
            // 
            // labelBottom
            // 
            this.labelBottom.BackColor = System.Drawing.Color.Transparent;
            this.labelBottom.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelBottom.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelBottom.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelBottom.Image = ((System.Drawing.Image)(resources.GetObject("labelBottom.Image")));
            this.labelBottom.Location = new System.Drawing.Point(28, 28);
            this.labelBottom.Name = "labelBottom";
            this.labelBottom.Size = new System.Drawing.Size(296, 14);
            this.labelBottom.TabIndex = 14;
            this.labelBottom.Text = "Time remaining: (r/s)";
            // 
            // labelTop
            // 
            this.labelTop.BackColor = System.Drawing.Color.Transparent;
            this.labelTop.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelTop.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelTop.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelTop.Image = ((System.Drawing.Image)(resources.GetObject("labelTop.Image")));
            this.labelTop.Location = new System.Drawing.Point(28, 14);
            this.labelTop.Name = "labelTop";
            this.labelTop.Size = new System.Drawing.Size(296, 14);
            this.labelTop.TabIndex = 13;
            this.labelTop.Text = "Connection: Logger";
            // 
            // pictureClose
            // 
            this.pictureClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureClose.Image = ((System.Drawing.Image)(resources.GetObject("pictureClose.Image")));
            this.pictureClose.Location = new System.Drawing.Point(357, 13);
            this.pictureClose.Name = "pictureClose";
            this.pictureClose.Size = new System.Drawing.Size(15, 15);
            this.pictureClose.TabIndex = 20;
            this.pictureClose.TabStop = false;
            this.pictureClose.Click += new System.EventHandler(this.pictureClose_Click);
            this.pictureClose.MouseEnter += new System.EventHandler(this.pictureClose_MouseEnter);
            this.pictureClose.MouseLeave += new System.EventHandler(this.pictureClose_MouseLeave);
            // 
            // pictureMinimize
            // 
            this.pictureMinimize.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureMinimize.Image = ((System.Drawing.Image)(resources.GetObject("pictureMinimize.Image")));
            this.pictureMinimize.Location = new System.Drawing.Point(342, 13);
            this.pictureMinimize.Name = "pictureMinimize";
            this.pictureMinimize.Size = new System.Drawing.Size(15, 15);
            this.pictureMinimize.TabIndex = 21;
            this.pictureMinimize.TabStop = false;
            this.pictureMinimize.Click += new System.EventHandler(this.pictureMinimize_Click);
            this.pictureMinimize.MouseEnter += new System.EventHandler(this.pictureMinimize_MouseEnter);
            this.pictureMinimize.MouseLeave += new System.EventHandler(this.pictureMinimize_MouseLeave);
            // 
            // pictureSkinClose
            // 
            this.pictureSkinClose.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinClose.Image")));
            this.pictureSkinClose.Location = new System.Drawing.Point(192, 16);
            this.pictureSkinClose.Name = "pictureSkinClose";
            this.pictureSkinClose.Size = new System.Drawing.Size(15, 15);
            this.pictureSkinClose.TabIndex = 22;
            this.pictureSkinClose.TabStop = false;
            this.pictureSkinClose.Visible = false;
            // 
            // pictureSkinMinimize
            // 
            this.pictureSkinMinimize.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinMinimize.Image")));
            this.pictureSkinMinimize.Location = new System.Drawing.Point(176, 16);
            this.pictureSkinMinimize.Name = "pictureSkinMinimize";
            this.pictureSkinMinimize.Size = new System.Drawing.Size(15, 15);
            this.pictureSkinMinimize.TabIndex = 24;
            this.pictureSkinMinimize.TabStop = false;
            this.pictureSkinMinimize.Visible = false;
            // 
            // pictureSkinCloseHot
            // 
            this.pictureSkinCloseHot.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinCloseHot.Image")));
            this.pictureSkinCloseHot.Location = new System.Drawing.Point(224, 16);
            this.pictureSkinCloseHot.Name = "pictureSkinCloseHot";
            this.pictureSkinCloseHot.Size = new System.Drawing.Size(15, 15);
            this.pictureSkinCloseHot.TabIndex = 26;
            this.pictureSkinCloseHot.TabStop = false;
            this.pictureSkinCloseHot.Visible = false;
            // 
            // pictureSkinMinimizeHot
            // 
            this.pictureSkinMinimizeHot.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinMinimizeHot.Image")));
            this.pictureSkinMinimizeHot.Location = new System.Drawing.Point(208, 16);
            this.pictureSkinMinimizeHot.Name = "pictureSkinMinimizeHot";
            this.pictureSkinMinimizeHot.Size = new System.Drawing.Size(15, 15);
            this.pictureSkinMinimizeHot.TabIndex = 28;
            this.pictureSkinMinimizeHot.TabStop = false;
            this.pictureSkinMinimizeHot.Visible = false;
            // 
            // pictureSkinAlarmOn
            // 
            this.pictureSkinAlarmOn.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinAlarmOn.Image")));
            this.pictureSkinAlarmOn.Location = new System.Drawing.Point(160, 16);
            this.pictureSkinAlarmOn.Name = "pictureSkinAlarmOn";
            this.pictureSkinAlarmOn.Size = new System.Drawing.Size(16, 16);
            this.pictureSkinAlarmOn.TabIndex = 32;
            this.pictureSkinAlarmOn.TabStop = false;
            this.pictureSkinAlarmOn.Visible = false;
            // 
            // pictureSkinUp
            // 
            this.pictureSkinUp.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinUp.Image")));
            this.pictureSkinUp.Location = new System.Drawing.Point(240, 16);
            this.pictureSkinUp.Name = "pictureSkinUp";
            this.pictureSkinUp.Size = new System.Drawing.Size(19, 19);
            this.pictureSkinUp.TabIndex = 33;
            this.pictureSkinUp.TabStop = false;
            this.pictureSkinUp.Visible = false;
            // 
            // pictureSkinUpHot
            // 
            this.pictureSkinUpHot.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinUpHot.Image")));
            this.pictureSkinUpHot.Location = new System.Drawing.Point(272, 16);
            this.pictureSkinUpHot.Name = "pictureSkinUpHot";
            this.pictureSkinUpHot.Size = new System.Drawing.Size(19, 19);
            this.pictureSkinUpHot.TabIndex = 34;
            this.pictureSkinUpHot.TabStop = false;
            this.pictureSkinUpHot.Visible = false;
            // 
            // pictureSkinDown
            // 
            this.pictureSkinDown.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinDown.Image")));
            this.pictureSkinDown.Location = new System.Drawing.Point(256, 16);
            this.pictureSkinDown.Name = "pictureSkinDown";
            this.pictureSkinDown.Size = new System.Drawing.Size(19, 19);
            this.pictureSkinDown.TabIndex = 35;
            this.pictureSkinDown.TabStop = false;
            this.pictureSkinDown.Visible = false;
            // 
            // pictureSkinDownHot
            // 
            this.pictureSkinDownHot.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinDownHot.Image")));
            this.pictureSkinDownHot.Location = new System.Drawing.Point(288, 16);
            this.pictureSkinDownHot.Name = "pictureSkinDownHot";
            this.pictureSkinDownHot.Size = new System.Drawing.Size(19, 19);
            this.pictureSkinDownHot.TabIndex = 36;
            this.pictureSkinDownHot.TabStop = false;
            this.pictureSkinDownHot.Visible = false;
            // 
            // pictureAlarm
            // 
            this.pictureAlarm.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureAlarm.Image = ((System.Drawing.Image)(resources.GetObject("pictureAlarm.Image")));
            this.pictureAlarm.Location = new System.Drawing.Point(349, 30);
            this.pictureAlarm.Name = "pictureAlarm";
            this.pictureAlarm.Size = new System.Drawing.Size(16, 16);
            this.pictureAlarm.TabIndex = 44;
            this.pictureAlarm.TabStop = false;
            this.pictureAlarm.Visible = false;
            // 
            // pictureUp
            // 
            this.pictureUp.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureUp.Image = ((System.Drawing.Image)(resources.GetObject("pictureUp.Image")));
            this.pictureUp.Location = new System.Drawing.Point(344, 46);
            this.pictureUp.Name = "pictureUp";
            this.pictureUp.Size = new System.Drawing.Size(19, 19);
            this.pictureUp.TabIndex = 45;
            this.pictureUp.TabStop = false;
            this.pictureUp.Visible = false;
            this.pictureUp.MouseEnter += new System.EventHandler(this.pictureUp_MouseEnter);
            this.pictureUp.MouseLeave += new System.EventHandler(this.pictureUp_MouseLeave);
            // 
            // pictureDown
            // 
            this.pictureDown.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureDown.Image = ((System.Drawing.Image)(resources.GetObject("pictureDown.Image")));
            this.pictureDown.Location = new System.Drawing.Point(344, 66);
            this.pictureDown.Name = "pictureDown";
            this.pictureDown.Size = new System.Drawing.Size(19, 19);
            this.pictureDown.TabIndex = 46;
            this.pictureDown.TabStop = false;
            this.pictureDown.Visible = false;
            this.pictureDown.MouseEnter += new System.EventHandler(this.pictureDown_MouseEnter);
            this.pictureDown.MouseLeave += new System.EventHandler(this.pictureDown_MouseLeave);
            // 
            // pictureTop
            // 
            this.pictureTop.BackColor = System.Drawing.SystemColors.Control;
            this.pictureTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureTop.Image")));
            this.pictureTop.Location = new System.Drawing.Point(0, 0);
            this.pictureTop.Name = "pictureTop";
            this.pictureTop.Size = new System.Drawing.Size(378, 51);
            this.pictureTop.TabIndex = 47;
            this.pictureTop.TabStop = false;
            this.pictureTop.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureTop_MouseMove);
            this.pictureTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureTop_MouseDown);
            // 
            // pictureBottom
            // 
            this.pictureBottom.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBottom.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureBottom.Image = ((System.Drawing.Image)(resources.GetObject("pictureBottom.Image")));
            this.pictureBottom.Location = new System.Drawing.Point(0, 89);
            this.pictureBottom.Name = "pictureBottom";
            this.pictureBottom.Size = new System.Drawing.Size(378, 22);
            this.pictureBottom.TabIndex = 48;
            this.pictureBottom.TabStop = false;
            // 
            // panelMiddle
            // 
            this.panelMiddle.Controls.Add(this.labelDisplay);
            this.panelMiddle.Controls.Add(this.labelMiddle);
            this.panelMiddle.Controls.Add(this.progressBar1);
            this.panelMiddle.Controls.Add(this.pictureMiddle);
            this.panelMiddle.Cursor = System.Windows.Forms.Cursors.Default;
            this.panelMiddle.Location = new System.Drawing.Point(0, 51);
            this.panelMiddle.Name = "panelMiddle";
            this.panelMiddle.Size = new System.Drawing.Size(378, 38);
            this.panelMiddle.TabIndex = 68;
            // 
            // labelDisplay
            // 
            this.labelDisplay.BackColor = System.Drawing.Color.Transparent;
            this.labelDisplay.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelDisplay.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelDisplay.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelDisplay.Image = ((System.Drawing.Image)(resources.GetObject("labelDisplay.Image")));
            this.labelDisplay.Location = new System.Drawing.Point(28, 12);
            this.labelDisplay.Name = "labelDisplay";
            this.labelDisplay.Size = new System.Drawing.Size(292, 12);
            this.labelDisplay.TabIndex = 112;
            this.labelDisplay.Text = "-";
            this.labelDisplay.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelDisplay.Visible = false;
            // 
            // labelMiddle
            // 
            this.labelMiddle.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelMiddle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelMiddle.Image = ((System.Drawing.Image)(resources.GetObject("labelMiddle.Image")));
            this.labelMiddle.Location = new System.Drawing.Point(28, 0);
            this.labelMiddle.Name = "labelMiddle";
            this.labelMiddle.Size = new System.Drawing.Size(96, 12);
            this.labelMiddle.TabIndex = 110;
            this.labelMiddle.Text = "Progress:";
            this.labelMiddle.Visible = false;
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.Color.Magenta;
            this.progressBar1.Location = new System.Drawing.Point(28, 24);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(292, 10);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 116;
            this.progressBar1.Visible = false;
            // 
            // pictureMiddle
            // 
            this.pictureMiddle.BackColor = System.Drawing.SystemColors.Control;
            this.pictureMiddle.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureMiddle.Image = ((System.Drawing.Image)(resources.GetObject("pictureMiddle.Image")));
            this.pictureMiddle.Location = new System.Drawing.Point(0, 0);
            this.pictureMiddle.Name = "pictureMiddle";
            this.pictureMiddle.Size = new System.Drawing.Size(378, 38);
            this.pictureMiddle.TabIndex = 77;
            this.pictureMiddle.TabStop = false;
            this.pictureMiddle.Visible = false;
            // 
            // pictureSkinCaption
            // 
            this.pictureSkinCaption.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinCaption.Image")));
            this.pictureSkinCaption.Location = new System.Drawing.Point(320, 16);
            this.pictureSkinCaption.Name = "pictureSkinCaption";
            this.pictureSkinCaption.Size = new System.Drawing.Size(16, 16);
            this.pictureSkinCaption.TabIndex = 69;
            this.pictureSkinCaption.TabStop = false;
            this.pictureSkinCaption.Visible = false;
            // 
            // pictureSkinDisplay
            // 
            this.pictureSkinDisplay.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinDisplay.Image")));
            this.pictureSkinDisplay.Location = new System.Drawing.Point(304, 16);
            this.pictureSkinDisplay.Name = "pictureSkinDisplay";
            this.pictureSkinDisplay.Size = new System.Drawing.Size(16, 16);
            this.pictureSkinDisplay.TabIndex = 72;
            this.pictureSkinDisplay.TabStop = false;
            this.pictureSkinDisplay.Visible = false;
            // 
            // ProgressDisplay
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScale = false;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(378, 111);
            this.Controls.Add(this.pictureSkinDisplay);
            this.Controls.Add(this.pictureSkinCaption);
            this.Controls.Add(this.pictureDown);
            this.Controls.Add(this.pictureUp);
            this.Controls.Add(this.pictureAlarm);
            this.Controls.Add(this.pictureSkinDownHot);
            this.Controls.Add(this.pictureSkinDown);
            this.Controls.Add(this.pictureSkinUpHot);
            this.Controls.Add(this.pictureSkinUp);
            this.Controls.Add(this.pictureSkinAlarmOn);
            this.Controls.Add(this.pictureSkinMinimizeHot);
            this.Controls.Add(this.pictureSkinCloseHot);
            this.Controls.Add(this.pictureSkinMinimize);
            this.Controls.Add(this.pictureSkinClose);
            this.Controls.Add(this.pictureMinimize);
            this.Controls.Add(this.pictureClose);
            this.Controls.Add(this.pictureSkinAlarmOff);
            this.Controls.Add(this.labelBottom);
            this.Controls.Add(this.labelTop);
            this.Controls.Add(this.pictureTop);
            this.Controls.Add(this.pictureBottom);
            this.Controls.Add(this.panelMiddle);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.helpPro.SetHelpKeyword(this, "introductiontouserinterface.htm");
            this.helpPro.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressDisplay";
            this.helpPro.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ProgressDisplay";
            this.Resize += new System.EventHandler(this.ProgressDisplay_Resize);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProgressDisplay_MouseDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ProgressDisplay_Closing);
            this.Load += new System.EventHandler(this.ProgressDisplay_Load);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ProgressDisplay_MouseMove);
            this.panelMiddle.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
        #region ProgressDisplay Events
        private void ProgressDisplay_Load(object sender, System.EventArgs e) {
		}
		/// <summary>
		/// Closing logic: an uncanceled close of an unfinished transfer notifies BackupCancel
		/// subscribers with this logger's ID. When the main window is hidden and this is the only
		/// child form left in the counted collection, the application exits. Any exception,
		/// including one from raising the event, is reported through PromptErrorMsg rather than
		/// stopping the close.
		/// </summary>
		private void ProgressDisplay_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			try {
				if(e.Cancel == false) {
					if(Completed == false)
                        BackupCancel(this.LoggerID);
					if(Preferences.PrefsSingleton.ChildFormsCollection.IsMainHidden && 
						Preferences.PrefsSingleton.ChildFormsCollection.Count == 1)
						Application.Exit();
				}
			}
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Dragging from the form body: while the left button is held, the window follows the
		/// cursor using the offset recorded in ProgressDisplay_MouseDown.
		/// </summary>
		private void ProgressDisplay_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			try {
				if(e.Button == MouseButtons.Left) {
					Point ptNewLocation = Control.MousePosition;
					ptNewLocation.Offset(myMouseOffset.X, myMouseOffset.Y);
					this.Location = ptNewLocation;
				}
			}
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// A full Refresh on resize repaints the skin images, which the borderless form otherwise
		/// draws only from its picture boxes.
		/// </summary>
		private void ProgressDisplay_Resize(object sender, System.EventArgs e) {
			try {
				this.Refresh();
			}
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		#endregion ProgressDisplay Events
		#region Display Functions
		/// <summary>
		/// Prepares the window for a new transfer. It applies the skin and resets the bar to
		/// 0..Maximum. It restarts both timers, writes the caption and placeholder texts and shows
		/// the middle panel. It then stacks the three image strips vertically and sizes the form to
		/// fit them.
		/// </summary>
		public void DisplayPrep(int index) {
			try {
				SkinIndex = index;
				// Set the skins here first to allow for certain
				// text to be colored properly on one theme but to
				// have the "skinned" skin settings adhered to.
				SetSkin(index);
                // Maximum must have been set by the caller; with the default 0 the bar has an
                // empty range until ProgressPoll sets a real total.
                progressBar1.Maximum = Maximum;
                progressBar1.Minimum = 0;
                progressBar1.Value = 0;
                // Resetting PreviousTime here makes the first ProgressRate call measure from the
                // start of this transfer rather than from object creation.
                StartingTime = DateTime.UtcNow;
                PreviousTime = DateTime.UtcNow;
                labelTop.Text = Connection + ": " + Logger;
                toolTip1.SetToolTip(labelTop, labelTop.Text);
                // Placeholder such as "Time Remaining:  (r/s)" until the first ProgressRate call
                // replaces it with an actual hh:mm:ss value.
                labelBottom.Text = myTitles[0] + ":  (" + myTitles[1] + ")";
                toolTip1.SetToolTip(labelBottom, labelBottom.Text);

				// Layout with the designer heights: top strip 51, middle panel 38 and bottom strip
				// 22 give panelMiddle.Top 51, pictureBottom.Top 51 + 38 = 89 and form Height 89 +
				// 22 = 111.
				panelMiddle.Top = pictureTop.Height;
				pictureMiddle.Visible = true;
				labelMiddle.Visible = true;
				labelMiddle.Tag = null;
                // The integer Value 0 is formatted as a percentage, giving "0.00 %" in this label.
                // The window title uses 0 decimals here, while ProgressPoll later reverses the two
                // precisions.
                labelDisplay.Text = progressBar1.Value.ToString("P", myNFI2Decimals);
                labelDisplay.Visible = true;
                labelDisplay.Tag = null;
                toolTip1.SetToolTip(labelDisplay, labelDisplay.Text);
				this.Text = progressBar1.Value.ToString("P", myNFI0Decimals) + " " + labelBottom.Text;
                progressBar1.Visible = true; //Required called to set Visisble now
				progressBar1.Tag = null;
				pictureBottom.Top = panelMiddle.Top + panelMiddle.Height;
				this.Height = pictureBottom.Top + pictureBottom.Height;
                // ToggleSkin runs a second time after the middle panel and labels are made
                // visible, so the images and colors set on the labels and panel are applied to
                // their final state before repainting.
                ToggleSkin(index);
            }
			catch(Exception e) {
				Preferences.PrefsSingleton.PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Public entry to change the skin at any time; it records the index and reloads all images
		/// and text colors through ToggleSkin.
		/// </summary>
		public void SetSkin(int index) {
			try {
				SkinIndex = index;
				ToggleSkin(index);
			}
			catch(Exception e) {
				Preferences.PrefsSingleton.PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Applies a skin in two steps. First the switch picks text colors: 0 uses all white; 1 and
		/// 4 use white captions with black display text; 2 uses black with lime green; 3 uses black
		/// with red. Any other index forces the global skin setting to Skinned and uses white with
		/// orange-red. Then every skin image is loaded from the resource manager under its base
		/// name plus a two-digit index.
		/// </summary>
		private void ToggleSkin(int index)
		{
			try {
				string sIndex = "";
				// Themes 0-98 are reserved for use in the main dialog,
				// theme 99+ is reserved use in the logger/progress dialogs,
				// aka non-base app themes.
				switch(index) {
				case 0:
					// Text Color White
					labelTop.ForeColor = labelBottom.ForeColor = Color.White;
					labelDisplay.ForeColor = labelMiddle.ForeColor = Color.White;
					break;
				case 1:
				case 4:
					// Text Color White
					labelTop.ForeColor = labelBottom.ForeColor = Color.White;
					// Text Color Black
					labelDisplay.ForeColor = labelMiddle.ForeColor = Color.Black;
					break;
				case 2:
					// Text Color Black
					labelTop.ForeColor = labelBottom.ForeColor = Color.Black;
					labelDisplay.ForeColor = labelMiddle.ForeColor = Color.LimeGreen;
					break;
				case 3:
					// Text Color Black
					labelTop.ForeColor = labelBottom.ForeColor = Color.Black;
					labelDisplay.ForeColor = labelMiddle.ForeColor = Color.Red;
					break;
				default:
					// Never allow a classic skin setting as this dialog should be
					// using the "skinned" skin settings
					Preferences.PrefsSingleton.SkinSetting = SkinKey.Skinned;
					// Text Color White
					labelTop.ForeColor = labelBottom.ForeColor = Color.White;
					labelDisplay.ForeColor = labelMiddle.ForeColor = Color.OrangeRed;
					break;
				}
				//###################################################################################
				// Bounds Checking
				#region Bounds Checking
				if(index < 0 || index > 99)
					index = 0;
				// The index is clamped after the color switch, so out-of-range values still get
				// the default colors but load the "00" images. Padding gives index 7 the names
				// "Top07", "Close07" and so on; index 150 or -3 falls back to "Top00".
				sIndex = index.ToString();
				while(sIndex.Length < 2)
					sIndex = "0" + sIndex;
				#endregion
				//------------------------------------------------------------------------------------
				LoadResourceImage(ref pictureTop, "Top" + sIndex);
				// A name the resource manager cannot find leaves that picture box without an
				// image; a failed cast or lookup is reported by LoadResourceImage and the
				// remaining images still load.
				LoadResourceImage(ref pictureBottom, "Bottom" + sIndex);
				LoadResourceImage(ref pictureMiddle, "Middle" + sIndex);
				LoadResourceImage(ref pictureSkinMinimize, "Minimize" + sIndex);
				LoadResourceImage(ref pictureSkinMinimizeHot, "MinimizeHot" + sIndex);
				LoadResourceImage(ref pictureSkinClose, "Close" + sIndex);
				LoadResourceImage(ref pictureSkinCloseHot, "CloseHot" + sIndex);
				LoadResourceImage(ref pictureSkinUp, "Up" + sIndex);
				LoadResourceImage(ref pictureSkinUpHot, "UpHot" + sIndex);
				LoadResourceImage(ref pictureSkinDown, "Down" + sIndex);
				LoadResourceImage(ref pictureSkinDownHot, "DownHot" + sIndex);
				LoadResourceImage(ref pictureSkinAlarmOff, "AlarmOff" + sIndex);	//Alarm_Off
				LoadResourceImage(ref pictureSkinAlarmOn, "AlarmOn" + sIndex);	//Alarm_On
				// The visible buttons take the normal, not the Hot, image after a skin change,
				// even if the cursor is over one of them.
				pictureMinimize.Image = pictureSkinMinimize.Image;
				pictureClose.Image = pictureSkinClose.Image;
				pictureUp.Image = pictureSkinUp.Image;
				pictureDown.Image = pictureSkinDown.Image;
				// The alarm image follows the stored AlarmOn flag so a skin change keeps the
				// current alarm state.
				if(AlarmOn)
					pictureAlarm.Image = pictureSkinAlarmOn.Image;
				else
					pictureAlarm.Image = pictureSkinAlarmOff.Image;
				LoadResourceImage(ref pictureSkinCaption, "Caption" + sIndex);
				LoadResourceImage(ref pictureSkinDisplay, "Display" + sIndex);
				// Both caption labels share the Caption image, and both middle-panel labels share
				// the Display image as their background.
				labelTop.Image = pictureSkinCaption.Image;
				labelBottom.Image = pictureSkinCaption.Image;
				labelDisplay.Image = pictureSkinDisplay.Image;
				labelMiddle.Image = pictureSkinDisplay.Image;
				labelMiddle.ForeColor = labelDisplay.ForeColor;
				// Apply the middle image to any picture boxes in the middle panel,
				// and the display skin to any labels they hold
				for(int i = 0; i < panelMiddle.Controls.Count; i++) {
					// The exact type test skips subclasses of PictureBox and Label. Each matching
					// picture box in the middle panel gets the middle-strip image, and each label
					// nested inside it gets the display image and the display text color.
					if(panelMiddle.Controls[i].GetType() == typeof(PictureBox)) {
						PictureBox middlePicture = (PictureBox)panelMiddle.Controls[i];
						middlePicture.Image = pictureMiddle.Image;
						for(int j = 0; j < middlePicture.Controls.Count; j++) {
							if(middlePicture.Controls[j].GetType() == typeof(Label)) {
								Label middleLabel = (Label)middlePicture.Controls[j];
								middleLabel.Image = pictureSkinDisplay.Image;
								middleLabel.ForeColor = labelDisplay.ForeColor;
							}
						}
					}
				}
				// Repaints once after all images and colors are assigned.
				this.Refresh();
			}
			catch(Exception e) {
				Preferences.PrefsSingleton.PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		#endregion Display Functions
		#region Control Button Events
		private void pictureMinimize_Click(object sender, System.EventArgs e) {
			try {
				this.WindowState = FormWindowState.Minimized;
			}
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Closing goes through ProgressDisplay_Closing, so a manual close while Completed is false
		/// raises BackupCancel.
		/// </summary>
		private void pictureClose_Click(object sender, System.EventArgs e) {
			try {
				this.Close();
			}
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// The Up and Down buttons are hidden by the designer; these handlers only swap their hover
		/// images.
		/// </summary>
		private void pictureUp_MouseEnter(object sender, System.EventArgs e) {
			try {
				pictureUp.Image = pictureSkinUpHot.Image;
			}
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		private void pictureUp_MouseLeave(object sender, System.EventArgs e) {
			try {
				pictureUp.Image = pictureSkinUp.Image;
			}
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		private void pictureDown_MouseEnter(object sender, System.EventArgs e) {
			try {
				pictureDown.Image = pictureSkinDownHot.Image;
			}
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		private void pictureDown_MouseLeave(object sender, System.EventArgs e) {
			try {
				pictureDown.Image = pictureSkinDown.Image;
			}
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		private void pictureMinimize_MouseEnter(object sender, System.EventArgs e) {
			try {
				pictureMinimize.Image = pictureSkinMinimizeHot.Image;
			}
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		private void pictureMinimize_MouseLeave(object sender, System.EventArgs e) {
			try {
				pictureMinimize.Image = pictureSkinMinimize.Image;
			}
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		private void pictureClose_MouseEnter(object sender, System.EventArgs e) {
			try {
				pictureClose.Image = pictureSkinCloseHot.Image;
			}
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		private void pictureClose_MouseLeave(object sender, System.EventArgs e) {
			try {
				pictureClose.Image = pictureSkinClose.Image;
			}
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		#endregion Control Button Events
		#region Move/Drag Events
		/// <summary>
		/// Same drag logic as ProgressDisplay_MouseMove. It is needed because pictureTop covers the
		/// top strip and receives the mouse events there instead of the form.
		/// </summary>
		private void pictureTop_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			try {
				if(e.Button == MouseButtons.Left) {
					Point ptNewLocation = Control.MousePosition;
					ptNewLocation.Offset(myMouseOffset.X, myMouseOffset.Y);
					this.Location = ptNewLocation;
				}
			}
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Starts a drag from the form or the top picture. The offset is the grabbed point in the
		/// client area, negated, so the MouseMove handlers keep that point under the cursor.
		/// </summary>
		private void ProgressDisplay_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			try {
				// e.Location is relative to the sender. Converting it to screen and back to form
				// coordinates gives the same offset whether the press was on the form or on
				// pictureTop. Example: a press at client (40, 10) stores (-40, -10); with the
				// cursor later at screen (500, 300), the form moves to (460, 290).
				Point clientPoint = this.PointToClient(((Control)sender).PointToScreen(e.Location));
				myMouseOffset = new Point(-clientPoint.X, -clientPoint.Y);
			}
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Forwards to the form handler with pictureTop as sender, so the coordinate conversion
		/// there uses pictureTop's position.
		/// </summary>
		private void pictureTop_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			ProgressDisplay_MouseDown(sender, e);
		}
		#endregion Move/Drag Events

		#region Progress
		/// <summary>
		/// Updates the display with the current position out of totalDataSet units. Calls from
		/// another thread are queued onto the UI thread with BeginInvoke and return at once without
		/// waiting.
		/// </summary>
		public void ProgressPoll(int position, int totalDataSet) {
			try {
				double percentageComplete;
				// Updates may come from a worker thread, therefore
				// check for invoke required
				if(this.InvokeRequired) {
					// The same method is queued with the original arguments, so the clamping below
					// always runs on the UI thread.
					ProgressPollDelegate theDelegate = new ProgressPollDelegate(ProgressPoll);
					object[] args = new object[] { position, totalDataSet };
					this.BeginInvoke(theDelegate, args);
					return;
				}
				// A total below 1 becomes a maximum of 1, which keeps the percentage division
				// below from dividing by zero. The position is then clamped into Minimum..Maximum,
				// so 150 out of 120 shows as 120, or 100 %.
				percentageComplete = 0;
				// Set the maximum and current position for the progress bar
				if(totalDataSet < 1)
					progressBar1.Maximum = 1;
				else
					progressBar1.Maximum = totalDataSet;
				if(position > progressBar1.Maximum)
					position = progressBar1.Maximum;
                if (position < progressBar1.Minimum)
                    position = progressBar1.Minimum;
                // ProgressRate receives the old bar value before it is overwritten, so the
                // difference between the two arguments is the progress made since the previous
                // poll.
                ProgressRate(progressBar1.Value, position);
                progressBar1.Value = position;
                // Example: position 30 of 120 gives 0.25, shown in the label as "25 %" with 0
                // decimals and in the window title as "25.00 %" with 2 decimals, followed by the
                // time-remaining caption.
                percentageComplete = Convert.ToDouble(position) / Convert.ToDouble(progressBar1.Maximum);
                labelDisplay.Text = percentageComplete.ToString("P", myNFI0Decimals);
                toolTip1.SetToolTip(labelDisplay, labelDisplay.Text);
                this.Text = percentageComplete.ToString("P", myNFI2Decimals) + " "
                    + labelBottom.Text;
                // The public properties mirror the bar after clamping, so readers see the adjusted
                // values, not the raw arguments.
                Maximum = progressBar1.Maximum;
                Minimum = progressBar1.Minimum;
                Position = progressBar1.Value;
			}
			catch(System.Threading.ThreadAbortException) { }
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// Calculates the remaining amount of time to fill in the 'timeRemaining' progressbar.
		/// </summary>
		/// <param name="lastValue">The last progressbar Value (i.e. position).</param>
		/// <param name="nextValue">The prospective next progressbar Value (i.e. position).</param>
		public void ProgressRate(int lastValue, int nextValue) {
			// Computes the rate from the step size and the time since the previous call, then the
			// remaining seconds from the rate, and writes the result into labelBottom and its
			// tooltip. PreviousTime is replaced on every call.
			try {
				double transferRate = 0;
				// Negative if the position went backwards, which gives a negative rate and a
				// negative remaining time.
				int scratchCount = nextValue - lastValue;
				TimeSpan timeSpanCalc, remainingTimeSpan;
				DateTime localDT;
				int remainingSeconds = 0;
				// Get the current date and time
				localDT = DateTime.UtcNow;
				// Subtract the previous date and time from the current date and time to get 
				// the duration of the transfer
				timeSpanCalc = localDT.Subtract(PreviousTime);
				// Example: from 100 to 150 in 500 ms, the rate is 50 * (1 / 0.5) = 100 units per
				// second. With a maximum of 1000, the remaining time is (1000 - 150) / 100 = 8.5,
				// which becomes 8 seconds, shown as "00:00:08".
				remainingSeconds = 0;
				// Storing the previous time allows for the next progress value to enter more 
				// accurately.  We don’t know how fast the file transfer was going, simply updating 
				// the value of the progress bar. So as we update the value we are note the time it
				// happened so we can calculate the rate at which the file was transferring.
				PreviousTime = DateTime.UtcNow;
				// With zero elapsed milliseconds, the step count itself serves as the rate, which
				// avoids dividing by zero.
				if(timeSpanCalc.TotalMilliseconds != 0)
					// The delta between the two values is used as numerator to show how many 
					// progressbar units (in this case we are using files for this) we are working 
					// with, and denominator for the amount of time used to transfer that many 
					// units, and then multiply by 1000 because we are dealing with milliseconds, 
					// for actual rate per second.
					transferRate = scratchCount * (1 / (Convert.ToDouble(timeSpanCalc.TotalMilliseconds) / 1000));
				else
					// If the time that passed was 0 milliseconds then we cannot divide by 0, so 
					// simply increase the counter by the amount and continue on.
					transferRate = scratchCount;

				// Get the remainder of what is left in the progressbar and calculate how much time
				// would be required to "fill the rest of it up"
				CalculateRemainingSeconds(ref remainingSeconds, nextValue, transferRate);

				//Convert the secs variable to a TimeSpan object
				remainingTimeSpan = new TimeSpan(0, 0, remainingSeconds);

				// Store the display text for the remaining time, and also tooltip display text for the next double value item
				labelBottom.Text = myTitles[0] + ": " + string.Format(@"{0:hh\:mm\:ss}", remainingTimeSpan);
				// Store the display text for the double value item, then show it's tooltip
				toolTip1.SetToolTip(labelBottom, labelBottom.Text + " (" +
					transferRate.ToString("N", myNFI1Decimals) + " " + myTitles[1] + ")");
			}
			catch(System.Threading.ThreadAbortException) { }
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Divides the units left by the rate and rounds to whole seconds; Convert.ToInt32 rounds
		/// halves to even, so 8.5 gives 8. A zero rate yields an infinite or NaN quotient, whose
		/// conversion raises OverflowException. That exception is swallowed, and remainingSeconds
		/// stays 0 because it was zeroed first.
		/// </summary>
		private void CalculateRemainingSeconds(ref int remainingSeconds, int nextValue, double transferRate) {
			try {
				double secs = 0;
				remainingSeconds = 0;
				secs = (progressBar1.Maximum - nextValue) / transferRate;
				remainingSeconds = Convert.ToInt32(secs);
			}
			catch(System.OverflowException) { }
			catch(Exception err) {
				Preferences.PrefsSingleton.PromptErrorMsg(err, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Ends the display. On the UI thread it stores success in Completed and closes; from
		/// another thread it queues itself with BeginInvoke. Passing false makes the close count as
		/// a cancel, so BackupCancel is raised.
		/// </summary>
		public void ProgressComplete(bool success) {
			try {
				// The display isn't closed by a thread, therefore
				// check for invoke required
				if(this.InvokeRequired) {
					ProgressCompleteDelegate theDelegate = new ProgressCompleteDelegate(ProgressComplete);
                    object[] args = new object[] { success };
                    this.BeginInvoke(theDelegate, args);
				}
				else {
					Completed = success;
					this.Close();
				}
			}
			catch(Exception e) {
				Preferences.PrefsSingleton.PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Delegate types matching ProgressPoll and ProgressComplete, needed to queue those calls
		/// with BeginInvoke.
		/// </summary>
		private delegate void ProgressPollDelegate(int position, int totalDataSet);
		private delegate void ProgressCompleteDelegate(bool success);
		#endregion Progress
		#region Alarm Visibility or Image
		/// <summary>
		/// Changes the visiblity of the alarm button image
		/// </summary>
		/// <param name="visibleAlarm">True for showing the alarm marker</param>
		public void SetAlarmVisiblity(bool visibleAlarm)
		{
			// pictureAlarm starts hidden by the designer; visibility is independent of which alarm
			// image is shown.
			try
			{
				pictureAlarm.Visible = visibleAlarm;
			}
			catch(Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Changes the image of the alarm button
		/// </summary>
		/// <param name="alarmOn">True if using the "RED" alarm image</param>
		public void SetAlarmImage(bool alarmOn)
		{
			try
			{
				// The flag is stored first, so later ToggleSkin calls keep this alarm image when
				// the skin is reloaded.
				AlarmOn = alarmOn;
				if(AlarmOn)
					pictureAlarm.Image = pictureSkinAlarmOn.Image;
				else
					pictureAlarm.Image = pictureSkinAlarmOff.Image;
			}
			catch(Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		#endregion Alarm Visibility or Image
		#region Resource Functions
		/// <summary>
		/// Looks a string up with the shared resource manager and culture. The supplied default is
		/// returned when the lookup yields null or an empty string, and also after any exception,
		/// which is reported.
		/// </summary>
		private string GetResource(string resourceName, string resourceDefault) {
			string retValue = resourceDefault;
			try {
				string stemp = "";
				stemp = Communications.Communication.RM.GetString(resourceName, Communications.Communication.CI);
				if(stemp != null && stemp.Length > 0)
					retValue = stemp;
			}
			catch(Exception e) {
				Preferences.PrefsSingleton.PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return retValue;
		}
		/// <summary>
		/// Called from the constructor after the properties are set. It replaces the window title,
		/// the "Progress:" caption and both myTitles entries with localized text, keeping the
		/// built-in text wherever no resource exists.
		/// </summary>
		private void LoadResources() {
			try {
				this.Text = GetResource("ProgressDisplay", "Progress Display");
				myComplete = GetResource("Complete", "Complete");
				labelMiddle.Text = GetResource("msgProgress", "Progress:");
				myTitles[0] = GetResource("msgTimeRemaining", myTitles[0]);
				myTitles[1] = GetResource("msgRate", myTitles[1]);
			}
			catch(Exception e) {
				Preferences.PrefsSingleton.PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Gives the picture box the skin image stored under the resource name.
		/// </summary>
		private void LoadResourceImage(ref PictureBox argPicture, string resourceName) {
			try {
				// The image comes from the shared Communication resource manager for the current
				// culture, not from this form's own designer resources.
				argPicture.Image = (Image)Communications.Communication.RM.GetObject(resourceName, Communications.Communication.CI);
			}
			catch(Exception e) {
				Preferences.PrefsSingleton.PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		#endregion Resource Functions
		#region Help File Configuration
		/// <summary>
		/// The help namespace is the application's help folder path joined directly with the file
		/// name, so the path is expected to end with a separator.
		/// </summary>
		private void ConfigureHelp(string defaultName) {
			try {
				// Determine where current Help Files should be.
				helpPro.HelpNamespace = Preferences.PathToHelpFiles() + GetResource("HelpFile", defaultName);
			}
			catch(Exception e) {
				Preferences.PrefsSingleton.PromptErrorMsg(e, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		#endregion Help File Configuration
	}
}
