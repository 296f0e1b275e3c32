/*
 * Shows live readings and alarm states for one or more loggers in a skinned window whose frame is
 * clipped away by a window region, so the stacked top, row and bottom images are all that is
 * visible. The constructor loads localized text, places the window near the mouse and calls
 * RefreshRealtimeDisplay. That call applies the skin to hidden template controls and then rebuilds
 * one panel row per logger and per visible channel, along with the context menu that toggles
 * channels or removes loggers. Each reading enters through SetRealtime, which starts a background
 * thread running SetRealtimeValues to update the logger and channel model. SetRealtimeValues then
 * queues SetRealtimeValuesEndHandler through BeginInvoke, so the controls change only on the UI
 * thread. The drag handlers share m_IsFormDragging and myMouseOffset, and the form is registered
 * in PrefsSingleton.ChildFormsCollection from construction until Dispose.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;
using static ACR.PRIVONO.TRPublic.Preferences;

namespace ACR.PRIVONO.Realtime
{
   public partial class RealtimeDisplay : System.Windows.Forms.Form
   {
      #region "FORM_STUFF"

      public static bool IsLoaded = false;
      /// <summary>
      /// The list given to the constructor. DisplayPrepChannels builds the rows and menu from it,
      /// SetRealtime and the rate code write into its loggers, and RemoveItemClicked removes
      /// entries from it through this reference.
      /// </summary>
      public RealtimeLoggerList RealtimeLoggers = null;
      private System.Windows.Forms.Label labelBottom;
      private System.Windows.Forms.Label labelTop;
      private System.Windows.Forms.ImageList imageListRealtime;
      private System.Windows.Forms.PictureBox pictureClose;
      private System.Windows.Forms.PictureBox pictureMinimize;
      private System.Windows.Forms.CheckBox checkCommanding;
      /// <summary>
      /// Hidden template for every alarm icon. DisplayPrepChannels passes it to PrepDisplayAlarm
      /// and copies its size and cursor, and ToggleSkin and SetAlarmImage set its image.
      /// </summary>
      private System.Windows.Forms.PictureBox pictureAlarm;

      private System.Windows.Forms.PictureBox pictureUp;
      private System.Windows.Forms.PictureBox pictureDown;
      /// <summary>
      /// The pictureSkin boxes are never made visible. ToggleSkin loads the current skin's images
      /// into them, and the visible buttons, hover handlers and alarm code copy images out of them.
      /// </summary>
      private System.Windows.Forms.PictureBox pictureSkinAlarmOff;

      private System.Windows.Forms.PictureBox pictureSkinMinimize;
      /// <summary>
      /// Hot variants hold the images that the MouseEnter handlers show while the cursor is over a
      /// button.
      /// </summary>
      private System.Windows.Forms.PictureBox pictureSkinMinimizeHot;

      private System.Windows.Forms.PictureBox pictureSkinAlarmOn;
      private System.Windows.Forms.PictureBox pictureSkinClose;
      private System.Windows.Forms.PictureBox pictureSkinCloseHot;

      private System.Windows.Forms.PictureBox pictureSkinUp;
      private System.Windows.Forms.PictureBox pictureSkinUpHot;

      private System.Windows.Forms.PictureBox pictureSkinDownHot;
      /// <summary>
      /// Top image of the window, and also a drag surface. DisplayPrepChannels starts panelMiddle
      /// at its height.
      /// </summary>
      private System.Windows.Forms.PictureBox pictureTop;
      /// <summary>
      /// Bottom image, also a drag surface. DisplayPrepChannels moves it to just below panelMiddle
      /// after every rebuild.
      /// </summary>
      private System.Windows.Forms.PictureBox pictureBottom;
      /// <summary>
      /// Caption background that ToggleSkin copies into labelTop and labelBottom.
      /// </summary>
      private System.Windows.Forms.PictureBox pictureSkinCaption;
      /// <summary>
      /// Display background that ToggleSkin copies into labelMiddle and labelDisplay, and from
      /// there into every title and reading label.
      /// </summary>
      private System.Windows.Forms.PictureBox pictureSkinDisplay;
      /// <summary>
      /// Holds the row holders of all loggers and visible channels. Its height is always the number
      /// of rows times the pictureMiddle height.
      /// </summary>
      private System.Windows.Forms.Panel panelMiddle;
      /// <summary>
      /// Hidden template for every reading label. Each row's DisplayReading copies its size, font,
      /// alignment, colour and image.
      /// </summary>
      private System.Windows.Forms.Label labelDisplay;
      /// <summary>
      /// Hidden template for every row holder. Its height is the row pitch used for each row's Top
      /// and for the panel height.
      /// </summary>
      private System.Windows.Forms.PictureBox pictureMiddle;
      /// <summary>
      /// Hidden template for every title label. Its text is the localized prefix placed before each
      /// channel number.
      /// </summary>
      private System.Windows.Forms.Label labelMiddle;
      private System.Windows.Forms.HelpProvider helpPro;
      /// <summary>
      /// Captured once, when the class is first initialized, from the thread that first touches it.
      /// Used for every resource lookup and as the base for myNFI1Decimals.
      /// </summary>
      internal static System.Globalization.CultureInfo CI = System.Threading.Thread.CurrentThread.CurrentCulture;
      /// <summary>
      /// One manager serves both localized strings and the skin images that ToggleSkin loads by
      /// name.
      /// </summary>
      internal static System.Resources.ResourceManager RM = new ResourceManager("ACR.PRIVONO.Realtime.LocString", System.Reflection.Assembly.GetExecutingAssembly());
      /// <summary>
      /// The main application window, shown again by cmiReturnToMainApp_Click.
      /// </summary>
      private System.Windows.Forms.Form m_Host;
      private System.Windows.Forms.ContextMenu contextRealtime;
      private System.Windows.Forms.MenuItem cmiAlwaysOnTop;
      private System.Windows.Forms.MenuItem cmiReturnToMainApp;
      private System.Windows.Forms.PictureBox pictureSkinDown;
      /// <summary>
      /// Rebuilt from scratch by each DisplayPrepChannels call. With one logger it holds the
      /// channel items directly and is renamed to Channels; with several it holds one submenu per
      /// logger.
      /// </summary>
      private System.Windows.Forms.MenuItem cmiLoggers;
      private System.Windows.Forms.PictureBox pictureSkinAlarmHigh;
      private System.Windows.Forms.PictureBox pictureSkinAlarmLow;
      private System.Windows.Forms.PictureBox pictureSkinAlarmHighAndLow;
      /// <summary>
      /// Negated client-area point of the last mouse-down, read by every MouseMove drag handler.
      /// </summary>
      System.Drawing.Point myMouseOffset;
      /// <summary>
      /// Number format used only by RealtimeRate, so the rate always shows one decimal place.
      /// </summary>
      System.Globalization.NumberFormatInfo myNFI1Decimals;
      /// <summary>
      /// Remembers the last SetAlarmImage value, so ToggleSkin can put back the matching alarm
      /// image.
      /// </summary>
      private bool m_AlarmActive = false;
      /// <summary>
      /// Format with one placeholder; LoadResources may replace it with a localized version.
      /// </summary>
      private string m_NumberOfLoggersTitle = "Number of Loggers: {0}";
      /// <summary>
      /// Format with two placeholders, shown channels and total channels. With the default text, 2
      /// and 5 give "Number of Channels: 2 / 5".
      /// </summary>
      private string m_NumberOfChannelsTitle = "Number of Channels: {0} / {1}";
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.ToolTip toolTip1;
      /// <summary>
      /// Shared by every drag handler: set by any mouse-down surface and cleared by any of the
      /// MouseUp handlers.
      /// </summary>
      private bool m_IsFormDragging = false;

      public RealtimeDisplay(ref RealtimeLoggerList argRealtimingList, System.Windows.Forms.Form argHost)
      {
         // Must run first, because the height adjustment and every later step read the designer
         // controls.
         InitializeComponent();

         // A label draws nothing under Mono when its line is taller than the label, so the title
         // and reading templates take at least their font's line height, and the row grows by as much.
         this.pictureMiddle.Height -= this.labelMiddle.Height + this.labelDisplay.Height;
         this.labelMiddle.Height = Math.Max(this.labelMiddle.Height, TextRenderer.MeasureText(this.labelMiddle.Text, this.labelMiddle.Font).Height);
         this.labelDisplay.Height = Math.Max(this.labelDisplay.Height, TextRenderer.MeasureText(this.labelDisplay.Text, this.labelDisplay.Font).Height);
         // For example, if labelMiddle grows from 12 to 13 and labelDisplay from 24 to 27,
         // pictureMiddle goes from 38 to 42. Each row in panelMiddle follows, because
         // DisplayPrepChannels uses this height as the row pitch.
         this.pictureMiddle.Height += this.labelMiddle.Height + this.labelDisplay.Height;

         // Added here and removed in Dispose. RealtimeDisplay_Closing uses the count of this
         // collection to decide whether the whole application should exit.
         PrefsSingleton.ChildFormsCollection.Add(this);

         // Stored before DisplayPrep, which reads the list through RefreshRealtimeDisplay.
         RealtimeLoggers = argRealtimingList;
         m_Host = argHost;

         // Builds a copy of the culture's number format with one decimal digit, for the "N" rate
         // string.
         this.myNFI1Decimals = new CultureInfo(CI.Name, true).NumberFormat;
         // Only the digit count changes; the decimal separator stays the culture's, so a 2.5
         // second rate may read "2,5".
         this.myNFI1Decimals.NumberDecimalDigits = 1;

         // Must run before DisplayPrep, so the localized title formats and the channel prefix are
         // in place when the rows and labels are first built.
         LoadResources();
         // Positions the window and performs the first full skin and layout pass.
         DisplayPrep();
         // The help file name can be overridden by the HelpFile resource; this name is only the
         // default.
         ConfigureHelp(@"Realtime.chm");
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);

         // Unregisters from ChildFormsCollection after base disposal. The Closing handler relies
         // on this form still being counted while it closes.
         PrefsSingleton.ChildFormsCollection.Remove(this);
      }

      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RealtimeDisplay));
         this.pictureSkinAlarmOff = new System.Windows.Forms.PictureBox();
         this.labelBottom = new System.Windows.Forms.Label();
         this.labelTop = new System.Windows.Forms.Label();
         this.imageListRealtime = new System.Windows.Forms.ImageList(this.components);
         this.pictureClose = new System.Windows.Forms.PictureBox();
         this.pictureMinimize = new System.Windows.Forms.PictureBox();
         this.pictureSkinClose = new System.Windows.Forms.PictureBox();
         this.pictureSkinMinimize = new System.Windows.Forms.PictureBox();
         this.pictureSkinCloseHot = new System.Windows.Forms.PictureBox();
         this.pictureSkinMinimizeHot = new System.Windows.Forms.PictureBox();
         this.checkCommanding = new System.Windows.Forms.CheckBox();
         this.pictureSkinAlarmOn = new System.Windows.Forms.PictureBox();
         this.pictureSkinUp = new System.Windows.Forms.PictureBox();
         this.pictureSkinUpHot = new System.Windows.Forms.PictureBox();
         this.pictureSkinDownHot = new System.Windows.Forms.PictureBox();
         this.pictureAlarm = new System.Windows.Forms.PictureBox();
         this.pictureUp = new System.Windows.Forms.PictureBox();
         this.pictureDown = new System.Windows.Forms.PictureBox();
         this.pictureTop = new System.Windows.Forms.PictureBox();
         this.pictureBottom = new System.Windows.Forms.PictureBox();
         this.panelMiddle = new System.Windows.Forms.Panel();
         this.pictureSkinCaption = new System.Windows.Forms.PictureBox();
         this.pictureSkinDisplay = new System.Windows.Forms.PictureBox();
         this.labelDisplay = new System.Windows.Forms.Label();
         this.pictureMiddle = new System.Windows.Forms.PictureBox();
         this.labelMiddle = new System.Windows.Forms.Label();
         this.helpPro = new System.Windows.Forms.HelpProvider();
         this.contextRealtime = new System.Windows.Forms.ContextMenu();
         this.cmiLoggers = new System.Windows.Forms.MenuItem();
         this.cmiAlwaysOnTop = new System.Windows.Forms.MenuItem();
         this.cmiReturnToMainApp = new System.Windows.Forms.MenuItem();
         this.pictureSkinDown = new System.Windows.Forms.PictureBox();
         this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
         this.pictureSkinAlarmHigh = new System.Windows.Forms.PictureBox();
         this.pictureSkinAlarmLow = new System.Windows.Forms.PictureBox();
         this.pictureSkinAlarmHighAndLow = new System.Windows.Forms.PictureBox();
         this.SuspendLayout();

         // pictureSkinAlarmOff
         this.pictureSkinAlarmOff.Cursor = System.Windows.Forms.Cursors.Default;
         this.pictureSkinAlarmOff.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinAlarmOff.Image")));
         this.pictureSkinAlarmOff.Location = new System.Drawing.Point(144, 16);
         this.pictureSkinAlarmOff.Name = "pictureSkinAlarmOff";
         this.pictureSkinAlarmOff.Size = new System.Drawing.Size(16, 16);
         this.pictureSkinAlarmOff.TabIndex = 17;
         this.pictureSkinAlarmOff.TabStop = false;
         this.pictureSkinAlarmOff.Visible = false;

         // labelBottom
         this.labelBottom.BackColor = System.Drawing.Color.Transparent;
         this.labelBottom.Cursor = System.Windows.Forms.Cursors.Hand;
         this.labelBottom.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
         this.labelBottom.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
         this.labelBottom.Image = ((System.Drawing.Image)(resources.GetObject("labelBottom.Image")));
         this.labelBottom.Location = new System.Drawing.Point(28, 28);
         this.labelBottom.Name = "labelBottom";
         this.labelBottom.Size = new System.Drawing.Size(296, 14);
         this.labelBottom.TabIndex = 14;
         this.labelBottom.Text = "Last Realtime:";
         this.labelBottom.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelBottom_MouseUp);
         this.labelBottom.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelBottom_MouseMove);
         this.labelBottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelBottom_MouseDown);

         // labelTop
         this.labelTop.BackColor = System.Drawing.Color.Transparent;
         this.labelTop.Cursor = System.Windows.Forms.Cursors.Hand;
         this.labelTop.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
         this.labelTop.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
         this.labelTop.Image = ((System.Drawing.Image)(resources.GetObject("labelTop.Image")));
         this.labelTop.Location = new System.Drawing.Point(28, 14);
         this.labelTop.Name = "labelTop";
         this.labelTop.Size = new System.Drawing.Size(296, 14);
         this.labelTop.TabIndex = 13;
         this.labelTop.Text = "Connection: Logger";
         this.labelTop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelTop_MouseUp);
         this.labelTop.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelTop_MouseMove);
         this.labelTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelTop_MouseDown);

         // imageListRealtime
         this.imageListRealtime.ImageSize = new System.Drawing.Size(16, 16);
         this.imageListRealtime.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListRealtime.ImageStream")));
         this.imageListRealtime.TransparentColor = System.Drawing.Color.Magenta;

         // pictureClose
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

         // pictureMinimize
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

         // pictureSkinClose
         this.pictureSkinClose.Cursor = System.Windows.Forms.Cursors.Default;
         this.pictureSkinClose.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinClose.Image")));
         this.pictureSkinClose.Location = new System.Drawing.Point(192, 16);
         this.pictureSkinClose.Name = "pictureSkinClose";
         this.pictureSkinClose.Size = new System.Drawing.Size(15, 15);
         this.pictureSkinClose.TabIndex = 22;
         this.pictureSkinClose.TabStop = false;
         this.pictureSkinClose.Visible = false;

         // pictureSkinMinimize
         this.pictureSkinMinimize.Cursor = System.Windows.Forms.Cursors.Default;
         this.pictureSkinMinimize.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinMinimize.Image")));
         this.pictureSkinMinimize.Location = new System.Drawing.Point(176, 16);
         this.pictureSkinMinimize.Name = "pictureSkinMinimize";
         this.pictureSkinMinimize.Size = new System.Drawing.Size(15, 15);
         this.pictureSkinMinimize.TabIndex = 24;
         this.pictureSkinMinimize.TabStop = false;
         this.pictureSkinMinimize.Visible = false;

         // pictureSkinCloseHot
         this.pictureSkinCloseHot.Cursor = System.Windows.Forms.Cursors.Default;
         this.pictureSkinCloseHot.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinCloseHot.Image")));
         this.pictureSkinCloseHot.Location = new System.Drawing.Point(224, 16);
         this.pictureSkinCloseHot.Name = "pictureSkinCloseHot";
         this.pictureSkinCloseHot.Size = new System.Drawing.Size(15, 15);
         this.pictureSkinCloseHot.TabIndex = 26;
         this.pictureSkinCloseHot.TabStop = false;
         this.pictureSkinCloseHot.Visible = false;

         // pictureSkinMinimizeHot
         this.pictureSkinMinimizeHot.Cursor = System.Windows.Forms.Cursors.Default;
         this.pictureSkinMinimizeHot.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinMinimizeHot.Image")));
         this.pictureSkinMinimizeHot.Location = new System.Drawing.Point(208, 16);
         this.pictureSkinMinimizeHot.Name = "pictureSkinMinimizeHot";
         this.pictureSkinMinimizeHot.Size = new System.Drawing.Size(15, 15);
         this.pictureSkinMinimizeHot.TabIndex = 28;
         this.pictureSkinMinimizeHot.TabStop = false;
         this.pictureSkinMinimizeHot.Visible = false;

         // checkCommanding
         this.checkCommanding.Enabled = false;
         this.checkCommanding.Location = new System.Drawing.Point(352, 96);
         this.checkCommanding.Name = "checkCommanding";
         this.checkCommanding.Size = new System.Drawing.Size(8, 8);
         this.checkCommanding.TabIndex = 30;
         this.checkCommanding.Visible = false;

         // pictureSkinAlarmOn
         this.pictureSkinAlarmOn.Cursor = System.Windows.Forms.Cursors.Default;
         this.pictureSkinAlarmOn.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinAlarmOn.Image")));
         this.pictureSkinAlarmOn.Location = new System.Drawing.Point(160, 16);
         this.pictureSkinAlarmOn.Name = "pictureSkinAlarmOn";
         this.pictureSkinAlarmOn.Size = new System.Drawing.Size(16, 16);
         this.pictureSkinAlarmOn.TabIndex = 32;
         this.pictureSkinAlarmOn.TabStop = false;
         this.pictureSkinAlarmOn.Visible = false;

         // pictureSkinUp
         this.pictureSkinUp.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinUp.Image")));
         this.pictureSkinUp.Location = new System.Drawing.Point(240, 16);
         this.pictureSkinUp.Name = "pictureSkinUp";
         this.pictureSkinUp.Size = new System.Drawing.Size(19, 19);
         this.pictureSkinUp.TabIndex = 33;
         this.pictureSkinUp.TabStop = false;
         this.pictureSkinUp.Visible = false;

         // pictureSkinUpHot
         this.pictureSkinUpHot.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinUpHot.Image")));
         this.pictureSkinUpHot.Location = new System.Drawing.Point(272, 16);
         this.pictureSkinUpHot.Name = "pictureSkinUpHot";
         this.pictureSkinUpHot.Size = new System.Drawing.Size(19, 19);
         this.pictureSkinUpHot.TabIndex = 34;
         this.pictureSkinUpHot.TabStop = false;
         this.pictureSkinUpHot.Visible = false;

         // pictureSkinDownHot
         this.pictureSkinDownHot.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinDownHot.Image")));
         this.pictureSkinDownHot.Location = new System.Drawing.Point(288, 16);
         this.pictureSkinDownHot.Name = "pictureSkinDownHot";
         this.pictureSkinDownHot.Size = new System.Drawing.Size(19, 19);
         this.pictureSkinDownHot.TabIndex = 36;
         this.pictureSkinDownHot.TabStop = false;
         this.pictureSkinDownHot.Visible = false;

         // pictureAlarm
         this.pictureAlarm.Cursor = System.Windows.Forms.Cursors.Default;
         this.pictureAlarm.Image = ((System.Drawing.Image)(resources.GetObject("pictureAlarm.Image")));
         this.pictureAlarm.Location = new System.Drawing.Point(349, 30);
         this.pictureAlarm.Name = "pictureAlarm";
         this.pictureAlarm.Size = new System.Drawing.Size(16, 16);
         this.pictureAlarm.TabIndex = 44;
         this.pictureAlarm.TabStop = false;
         this.pictureAlarm.Visible = false;

         // pictureUp
         this.pictureUp.Cursor = System.Windows.Forms.Cursors.Default;
         this.pictureUp.Image = ((System.Drawing.Image)(resources.GetObject("pictureUp.Image")));
         this.pictureUp.Location = new System.Drawing.Point(344, 46);
         this.pictureUp.Name = "pictureUp";
         this.pictureUp.Size = new System.Drawing.Size(19, 19);
         this.pictureUp.TabIndex = 45;
         this.pictureUp.TabStop = false;
         this.pictureUp.Visible = false;
         this.pictureUp.Click += new System.EventHandler(this.pictureUp_Click);
         this.pictureUp.MouseEnter += new System.EventHandler(this.pictureUp_MouseEnter);
         this.pictureUp.MouseLeave += new System.EventHandler(this.pictureUp_MouseLeave);

         // pictureDown
         this.pictureDown.Cursor = System.Windows.Forms.Cursors.Default;
         this.pictureDown.Image = ((System.Drawing.Image)(resources.GetObject("pictureDown.Image")));
         this.pictureDown.Location = new System.Drawing.Point(344, 66);
         this.pictureDown.Name = "pictureDown";
         this.pictureDown.Size = new System.Drawing.Size(19, 19);
         this.pictureDown.TabIndex = 46;
         this.pictureDown.TabStop = false;
         this.pictureDown.Visible = false;
         this.pictureDown.Click += new System.EventHandler(this.pictureDown_Click);
         this.pictureDown.MouseEnter += new System.EventHandler(this.pictureDown_MouseEnter);
         this.pictureDown.MouseLeave += new System.EventHandler(this.pictureDown_MouseLeave);

         // pictureTop
         this.pictureTop.BackColor = System.Drawing.SystemColors.Control;
         this.pictureTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureTop.Image")));
         this.pictureTop.Location = new System.Drawing.Point(0, 0);
         this.pictureTop.Name = "pictureTop";
         this.pictureTop.Size = new System.Drawing.Size(378, 51);
         this.pictureTop.TabIndex = 47;
         this.pictureTop.TabStop = false;
         this.pictureTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureTop_MouseDown);
         this.pictureTop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureTop_MouseUp);
         this.pictureTop.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureTop_MouseMove);

         // pictureBottom
         this.pictureBottom.BackColor = System.Drawing.SystemColors.Control;
         this.pictureBottom.Cursor = System.Windows.Forms.Cursors.Hand;
         this.helpPro.SetHelpKeyword(this.pictureBottom, "");
         this.pictureBottom.Image = ((System.Drawing.Image)(resources.GetObject("pictureBottom.Image")));
         this.pictureBottom.Location = new System.Drawing.Point(0, 89);
         this.pictureBottom.Name = "pictureBottom";
         this.helpPro.SetShowHelp(this.pictureBottom, true);
         this.pictureBottom.Size = new System.Drawing.Size(378, 22);
         this.pictureBottom.TabIndex = 48;
         this.pictureBottom.TabStop = false;
         this.pictureBottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBottom_MouseDown);
         this.pictureBottom.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBottom_MouseUp);
         this.pictureBottom.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBottom_MouseMove);

         // panelMiddle
         this.panelMiddle.Cursor = System.Windows.Forms.Cursors.Hand;
         this.panelMiddle.Location = new System.Drawing.Point(0, 51);
         this.panelMiddle.Name = "panelMiddle";
         this.panelMiddle.Size = new System.Drawing.Size(378, 38);
         this.panelMiddle.TabIndex = 68;

         // pictureSkinCaption
         this.pictureSkinCaption.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinCaption.Image")));
         this.pictureSkinCaption.Location = new System.Drawing.Point(320, 16);
         this.pictureSkinCaption.Name = "pictureSkinCaption";
         this.pictureSkinCaption.Size = new System.Drawing.Size(16, 16);
         this.pictureSkinCaption.TabIndex = 69;
         this.pictureSkinCaption.TabStop = false;
         this.pictureSkinCaption.Visible = false;

         // pictureSkinDisplay
         this.pictureSkinDisplay.Cursor = System.Windows.Forms.Cursors.Default;
         this.pictureSkinDisplay.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinDisplay.Image")));
         this.pictureSkinDisplay.Location = new System.Drawing.Point(304, 16);
         this.pictureSkinDisplay.Name = "pictureSkinDisplay";
         this.pictureSkinDisplay.Size = new System.Drawing.Size(16, 16);
         this.pictureSkinDisplay.TabIndex = 72;
         this.pictureSkinDisplay.TabStop = false;
         this.pictureSkinDisplay.Visible = false;

         // labelDisplay
         this.labelDisplay.BackColor = System.Drawing.Color.Transparent;
         this.labelDisplay.Cursor = System.Windows.Forms.Cursors.Default;
         this.labelDisplay.Font = new System.Drawing.Font("Lucida Console", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
         this.labelDisplay.ForeColor = System.Drawing.Color.WhiteSmoke;
         this.labelDisplay.Image = ((System.Drawing.Image)(resources.GetObject("labelDisplay.Image")));
         this.labelDisplay.Location = new System.Drawing.Point(24, 60);
         this.labelDisplay.Name = "labelDisplay";
         this.labelDisplay.Size = new System.Drawing.Size(296, 24);
         this.labelDisplay.TabIndex = 75;
         this.labelDisplay.Text = "-";
         this.labelDisplay.TextAlign = System.Drawing.ContentAlignment.TopRight;
         this.labelDisplay.Visible = false;

         // pictureMiddle
         this.pictureMiddle.BackColor = System.Drawing.SystemColors.Control;
         this.pictureMiddle.Cursor = System.Windows.Forms.Cursors.Hand;
         this.pictureMiddle.Image = ((System.Drawing.Image)(resources.GetObject("pictureMiddle.Image")));
         this.pictureMiddle.Location = new System.Drawing.Point(0, 51);
         this.pictureMiddle.Name = "pictureMiddle";
         this.pictureMiddle.Size = new System.Drawing.Size(378, 38);
         this.pictureMiddle.TabIndex = 76;
         this.pictureMiddle.TabStop = false;
         this.pictureMiddle.Visible = false;

         // labelMiddle
         this.labelMiddle.Cursor = System.Windows.Forms.Cursors.Default;
         this.labelMiddle.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
         this.labelMiddle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
         this.labelMiddle.Image = ((System.Drawing.Image)(resources.GetObject("labelMiddle.Image")));
         this.labelMiddle.Location = new System.Drawing.Point(24, 48);
         this.labelMiddle.Name = "labelMiddle";
         this.labelMiddle.Size = new System.Drawing.Size(296, 12);
         this.labelMiddle.TabIndex = 109;
         this.labelMiddle.Text = "Channel";
         this.labelMiddle.Visible = false;

         // contextRealtime
         this.contextRealtime.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.cmiLoggers,
                                                                                         this.cmiAlwaysOnTop,
                                                                                         this.cmiReturnToMainApp});
         this.contextRealtime.Popup += new System.EventHandler(this.contextRealtime_Popup);

         // cmiLoggers
         this.cmiLoggers.Index = 0;
         this.cmiLoggers.Text = "&Loggers";

         // cmiAlwaysOnTop
         this.cmiAlwaysOnTop.Index = 1;
         this.cmiAlwaysOnTop.Text = "Always On &Top";
         this.cmiAlwaysOnTop.Click += new System.EventHandler(this.cmiAlwaysOnTop_Click);

         // cmiReturnToMainApp
         this.cmiReturnToMainApp.Index = 2;
         this.cmiReturnToMainApp.Text = "&Return To Main Application";
         this.cmiReturnToMainApp.Click += new System.EventHandler(this.cmiReturnToMainApp_Click);

         // pictureSkinDown
         this.pictureSkinDown.Cursor = System.Windows.Forms.Cursors.Hand;
         this.pictureSkinDown.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinDown.Image")));
         this.pictureSkinDown.Location = new System.Drawing.Point(256, 16);
         this.pictureSkinDown.Name = "pictureSkinDown";
         this.pictureSkinDown.Size = new System.Drawing.Size(19, 19);
         this.pictureSkinDown.TabIndex = 35;
         this.pictureSkinDown.TabStop = false;
         this.pictureSkinDown.Visible = false;

         // toolTip1
         this.toolTip1.ShowAlways = true;

         // pictureSkinAlarmHigh
         this.pictureSkinAlarmHigh.Cursor = System.Windows.Forms.Cursors.Default;
         this.pictureSkinAlarmHigh.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinAlarmHigh.Image")));
         this.pictureSkinAlarmHigh.Location = new System.Drawing.Point(128, 16);
         this.pictureSkinAlarmHigh.Name = "pictureSkinAlarmHigh";
         this.pictureSkinAlarmHigh.Size = new System.Drawing.Size(16, 16);
         this.pictureSkinAlarmHigh.TabIndex = 111;
         this.pictureSkinAlarmHigh.TabStop = false;
         this.pictureSkinAlarmHigh.Visible = false;

         // pictureSkinAlarmLow
         this.pictureSkinAlarmLow.Cursor = System.Windows.Forms.Cursors.Default;
         this.pictureSkinAlarmLow.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinAlarmLow.Image")));
         this.pictureSkinAlarmLow.Location = new System.Drawing.Point(112, 16);
         this.pictureSkinAlarmLow.Name = "pictureSkinAlarmLow";
         this.pictureSkinAlarmLow.Size = new System.Drawing.Size(16, 16);
         this.pictureSkinAlarmLow.TabIndex = 110;
         this.pictureSkinAlarmLow.TabStop = false;
         this.pictureSkinAlarmLow.Visible = false;

         // pictureSkinAlarmHighAndLow
         this.pictureSkinAlarmHighAndLow.Cursor = System.Windows.Forms.Cursors.Default;
         this.pictureSkinAlarmHighAndLow.Image = ((System.Drawing.Image)(resources.GetObject("pictureSkinAlarmHighAndLow.Image")));
         this.pictureSkinAlarmHighAndLow.Location = new System.Drawing.Point(96, 16);
         this.pictureSkinAlarmHighAndLow.Name = "pictureSkinAlarmHighAndLow";
         this.pictureSkinAlarmHighAndLow.Size = new System.Drawing.Size(16, 16);
         this.pictureSkinAlarmHighAndLow.TabIndex = 112;
         this.pictureSkinAlarmHighAndLow.TabStop = false;
         this.pictureSkinAlarmHighAndLow.Visible = false;

         // RealtimeDisplay
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.AutoScale = false;
         this.BackColor = System.Drawing.SystemColors.Control;
         this.ClientSize = new System.Drawing.Size(378, 111);
         this.ContextMenu = this.contextRealtime;
         this.Controls.Add(this.pictureSkinAlarmHighAndLow);
         this.Controls.Add(this.pictureSkinAlarmHigh);
         this.Controls.Add(this.pictureSkinAlarmLow);
         this.Controls.Add(this.labelMiddle);
         this.Controls.Add(this.labelDisplay);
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
         this.Controls.Add(this.checkCommanding);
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
         this.Controls.Add(this.pictureMiddle);
         this.Cursor = System.Windows.Forms.Cursors.Hand;
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
         this.helpPro.SetHelpKeyword(this, "introductiontorealtime.htm");
         this.helpPro.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.MaximizeBox = false;
         this.Name = "RealtimeDisplay";
         this.helpPro.SetShowHelp(this, true);
         this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
         this.Text = "Realtime Display";
         this.Resize += new System.EventHandler(this.RealtimeDisplay_Resize);
         this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RealtimeDisplay_MouseDown);
         this.Closing += new System.ComponentModel.CancelEventHandler(this.RealtimeDisplay_Closing);
         this.Load += new System.EventHandler(this.RealtimeDisplay_Load);
         this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RealtimeDisplay_MouseUp);
         this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RealtimeDisplay_MouseMove);
         this.ResumeLayout(false);
      }

      #endregion
      #endregion
      #region "EVENT_HANDLERS"
      private void RealtimeDisplay_Load(object sender, System.EventArgs e)
      {
         try
         {
            // Applies the clipping region once more on load, using the Width and Height the form
            // has at that point.
            SetBorderlessForm();
         }
         // catch ergot
         catch (Exception rException)
         {
            // Exceptions are caught and reported through PrefsSingleton.PromptErrorMsg with this
            // method's name and class name, so a failure does not propagate out of the event; the
            // other methods of this form follow the same pattern.
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      /// <summary>
      /// Closing the last child form while the main window is hidden exits the whole application,
      /// since nothing would remain visible. Count is 1 here because Dispose has not yet removed
      /// this form from the collection.
      /// </summary>
      private void RealtimeDisplay_Closing(object sender, System.ComponentModel.CancelEventArgs e)
      {
         try
         {
            // if form isn't already closing
            if (!e.Cancel)
            {
               // if main application is hidden = no visual reason for the app to be running
               if (PrefsSingleton.ChildFormsCollection.IsMainHidden && PrefsSingleton.ChildFormsCollection.Count == 1)
               {
                  // close main application, which will pick up and exit all child forms
                  System.Windows.Forms.Application.Exit();
               }
            }
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void RealtimeDisplay_Resize(object sender, System.EventArgs e)
      {
         try
         {
            // Refresh invalidates the form and its children and repaints them at once, so the skin
            // images are redrawn after any size change.
            this.Refresh();
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      /// <summary>
      /// The same drag arithmetic is repeated in the pictureTop, pictureBottom, labelTop and
      /// labelBottom handlers, so every visible surface moves the frameless window; all copies must
      /// stay identical. The offset is relative to where the mouse went down, and the border and
      /// caption terms undo the hidden frame that SetBorderlessForm clips away.
      /// </summary>
      private void RealtimeDisplay_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         try
         {
            // Requires both the drag flag and a held left button, so a release that happens
            // outside the window cannot leave the form following the mouse.
            if (m_IsFormDragging == true && e.Button == MouseButtons.Left)
            {
               System.Drawing.Point location = Control.MousePosition;
               // For example, grabbing at client point (100, 20) gives an offset of (-100, -20).
               // With a 1-pixel border, an 18-pixel caption and the cursor at screen point (600,
               // 400), the location becomes (497, 359).
               location.Offset(this.myMouseOffset.X - SystemInformation.BorderSize.Width * 3,
                  this.myMouseOffset.Y - SystemInformation.CaptionHeight - SystemInformation.BorderSize.Height * 3);
               this.Location = location;
            }
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      /// <summary>
      /// Starts a drag from the form or any of the surfaces below. The offset is the grabbed point
      /// in the client area, negated, so the MouseMove handlers keep that point under the cursor.
      /// </summary>
      private void RealtimeDisplay_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         try
         {
            // The sender can be a child control such as labelTop, so its local point is converted
            // to screen and then to form client coordinates. Using e.Location directly would shift
            // the drag by the child's position within the form.
            System.Drawing.Point clientPoint = this.PointToClient(((Control)sender).PointToScreen(e.Location));
            this.myMouseOffset = new System.Drawing.Point(-clientPoint.X, -clientPoint.Y);
            // Set only after the offset is stored, so MouseMove never uses a stale offset with a
            // fresh drag.
            m_IsFormDragging = true;
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void pictureTop_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         // Passes the child control as sender, so RealtimeDisplay_MouseDown converts the point
         // from that control's coordinates.
         RealtimeDisplay_MouseDown(sender, e);
      }

      private void pictureBottom_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         RealtimeDisplay_MouseDown(sender, e);
      }

      /// <summary>
      /// labelTop lies over pictureTop and is in front of it, because it is added to Controls
      /// first, so presses on the label need their own forwarding to start a drag.
      /// </summary>
      private void labelTop_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         RealtimeDisplay_MouseDown(sender, e);
      }

      private void labelBottom_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         // labelBottom also sits in front of pictureBottom's area, for the same reason as
         // labelTop.
         RealtimeDisplay_MouseDown(sender, e);
      }

      private void RealtimeDisplay_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         try
         {
            // The control that received the press keeps mouse capture until release, so the
            // MouseUp arrives at that same control and one of these handlers clears the flag.
            m_IsFormDragging = false;
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void pictureMinimize_Click(object sender, System.EventArgs e)
      {
         try
         {
            // The real minimize box lies in the clipped-away frame, so this image stands in for it
            // by setting WindowState.
            this.WindowState = FormWindowState.Minimized;
         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void pictureClose_Click(object sender, System.EventArgs e)
      {
         try
         {
            // Close raises the Closing event, where the rule for exiting the application when this
            // is the last visible window is applied.
            this.Close();
         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void pictureUp_Click(object sender, System.EventArgs e)
      {
      }

      private void pictureDown_Click(object sender, System.EventArgs e)
      {
      }

      private void pictureUp_MouseEnter(object sender, System.EventArgs e)
      {
         try
         {
            // Shows the hot image from the hidden template. Because the templates are reloaded by
            // ToggleSkin, a hover after a skin change shows the new skin.
            pictureUp.Image = this.pictureSkinUpHot.Image;

         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void pictureUp_MouseLeave(object sender, System.EventArgs e)
      {
         try
         {
            // Restores the normal image from the template, matching what ToggleSkin assigned when
            // the skin was applied.
            pictureUp.Image = this.pictureSkinUp.Image;

         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void pictureDown_MouseEnter(object sender, System.EventArgs e)
      {
         try
         {
            // Same hover swap as pictureUp, using the Down templates.
            pictureDown.Image = this.pictureSkinDownHot.Image;

         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void pictureDown_MouseLeave(object sender, System.EventArgs e)
      {
         try
         {
            // Restores the normal Down image on leave.
            pictureDown.Image = this.pictureSkinDown.Image;

         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void pictureMinimize_MouseEnter(object sender, System.EventArgs e)
      {
         try
         {
            // Hot image for the minimize button while the cursor is over it.
            pictureMinimize.Image = this.pictureSkinMinimizeHot.Image;

         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void pictureMinimize_MouseLeave(object sender, System.EventArgs e)
      {
         try
         {
            // Restores the normal minimize image, the one ToggleSkin copied in.
            pictureMinimize.Image = this.pictureSkinMinimize.Image;

         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void pictureClose_MouseEnter(object sender, System.EventArgs e)
      {
         try
         {
            // Hot image for the close button while the cursor is over it.
            pictureClose.Image = this.pictureSkinCloseHot.Image;

         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void pictureClose_MouseLeave(object sender, System.EventArgs e)
      {
         try
         {
            // Restores the normal close image on leave.
            pictureClose.Image = this.pictureSkinClose.Image;

         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void pictureTop_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         try
         {
            // MouseMove keeps reaching this control during a drag because it captured the mouse on
            // the press. Control.MousePosition is in screen coordinates, so the result does not
            // depend on which control raised the event.
            if (m_IsFormDragging == true && e.Button == MouseButtons.Left)
            {
               System.Drawing.Point location = Control.MousePosition;
               location.Offset(this.myMouseOffset.X - SystemInformation.BorderSize.Width * 3,
                  this.myMouseOffset.Y - SystemInformation.CaptionHeight - SystemInformation.BorderSize.Height * 3);
               this.Location = location;
            }
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void pictureTop_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         try
         {
            // Ends a drag that began on pictureTop.
            m_IsFormDragging = false;
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void pictureBottom_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         try
         {
            // Same screen-based arithmetic as the other drag handlers, for drags started on
            // pictureBottom.
            if (m_IsFormDragging == true && e.Button == MouseButtons.Left)
            {
               System.Drawing.Point location = Control.MousePosition;
               location.Offset(this.myMouseOffset.X - SystemInformation.BorderSize.Width * 3,
                  this.myMouseOffset.Y - SystemInformation.CaptionHeight - SystemInformation.BorderSize.Height * 3);
               this.Location = location;
            }
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void pictureBottom_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         try
         {
            // Ends a drag that began on pictureBottom.
            m_IsFormDragging = false;
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void labelTop_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         try
         {
            // Same drag arithmetic, for drags started on labelTop.
            if (m_IsFormDragging == true && e.Button == MouseButtons.Left)
            {
               System.Drawing.Point location = Control.MousePosition;
               location.Offset(this.myMouseOffset.X - SystemInformation.BorderSize.Width * 3,
                  this.myMouseOffset.Y - SystemInformation.CaptionHeight - SystemInformation.BorderSize.Height * 3);
               this.Location = location;
            }
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void labelTop_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         try
         {
            // Ends a drag that began on labelTop.
            m_IsFormDragging = false;
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void labelBottom_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         try
         {
            // Same drag arithmetic, for drags started on labelBottom.
            if (m_IsFormDragging == true && e.Button == MouseButtons.Left)
            {
               System.Drawing.Point location = Control.MousePosition;
               location.Offset(this.myMouseOffset.X - SystemInformation.BorderSize.Width * 3,
                  this.myMouseOffset.Y - SystemInformation.CaptionHeight - SystemInformation.BorderSize.Height * 3);
               this.Location = location;
            }
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void labelBottom_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         try
         {
            // Ends a drag that began on labelBottom.
            m_IsFormDragging = false;
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      /// <summary>
      /// Refreshes the check mark from the actual TopMost value. The return item is shown only
      /// while the main window is hidden.
      /// </summary>
      private void contextRealtime_Popup(object sender, System.EventArgs e)
      {
         try
         {
            // Read at popup time because TopMost is also set from preferences in DisplayPrep, so
            // the check mark always reflects the window's current state.
            cmiAlwaysOnTop.Checked = this.TopMost;
            cmiReturnToMainApp.Visible = PrefsSingleton.ChildFormsCollection.IsMainHidden;

            // pulse system
            Application.DoEvents();
         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void cmiReturnToMainApp_Click(object sender, System.EventArgs e)
      {
         try
         {
            // pulse system
            Application.DoEvents();

            // Clears the hidden flag before showing the host, so the closing rule no longer treats
            // this as the last visible window.
            PrefsSingleton.ChildFormsCollection.IsMainHidden = false;

            // Shows the main window; this display stays open alongside it.
            m_Host.Show();
         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      /// <summary>
      /// The check mark is flipped first, and TopMost then follows it, so the menu and the window
      /// setting cannot disagree.
      /// </summary>
      private void cmiAlwaysOnTop_Click(object sender, System.EventArgs e)
      {
         try
         {
            // pulse system
            Application.DoEvents();

            cmiAlwaysOnTop.Checked = !cmiAlwaysOnTop.Checked;
            this.TopMost = cmiAlwaysOnTop.Checked;
            // Gives input focus back to this window after the menu has closed.
            this.Focus();
         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      /// <summary>
      /// Wired only to the channel items that DisplayPrepChannels creates, so the sender is always
      /// one of those MenuItems.
      /// </summary>
      private void ChannelItemClickHandler(object sender, System.EventArgs e)
      {
         try
         {
            // pulse system
            Application.DoEvents();

            MenuItem selectedItem = (MenuItem)sender;
            // Application.DoEvents above has already processed pending messages, so other handlers
            // may have run before this point.
            if (this.ChannelItemClicked(selectedItem))
            {
               // The flipped check is short-lived: RefreshRealtimeDisplay rebuilds the whole menu
               // with checks taken from IsChannelDisplayed, so menu and model end up the same.
               selectedItem.Checked = !selectedItem.Checked;
               this.RefreshRealtimeDisplay();
            }
         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      /// <summary>
      /// Toggles visibility of the channel that was clicked. With several loggers, the logger is
      /// matched by the parent menu's text, ignoring case. Returns true only when a channel
      /// matched, so the handler flips the check mark only after the model actually changed.
      /// </summary>
      private bool ChannelItemClicked(MenuItem clickedItem)
      {
         bool flag = false;
         try
         {
            bool multiLogChannel = false;
            // With several loggers the parent is that logger's submenu, whose text is the logger
            // name. With one logger the parent is cmiLoggers, whose text is ignored because the
            // single-logger branch below does not compare names.
            String multiLogName = ((MenuItem)clickedItem.Parent).Text;
            // The item text is "number description", as DisplayPrepChannels builds it, so "3
            // Temperature" yields channel 3.
            int channelNumber = 0;

            // Menu text without a space makes IndexOf return -1, and Substring then throws. The
            // error is prompted and false is returned.
            channelNumber = Convert.ToInt32(clickedItem.Text.Substring(0, clickedItem.Text.IndexOf(" ")));

            foreach (RealtimeLogger realtimingLogger in this.RealtimeLoggers)
            {
               // Once a logger has matched, multiLogChannel is never reset, so any later logger
               // would also be searched. The break on flag normally prevents that.
               if (this.RealtimeLoggers.Count > 1)
               {
                  // ToUpper uses the current culture. When two loggers' names differ only in case,
                  // the first in the list matches.
                  if (multiLogName.ToUpper() == realtimingLogger.LoggerName.ToUpper())
                  {
                     multiLogChannel = true;
                  }
               }
               else
               {
                  multiLogChannel = true;
               }

               if (multiLogChannel)
               {
                  // Only the first channel carrying the parsed number is toggled.
                  foreach (ChannelDisplay channelDisplay in realtimingLogger.ChannelDisplays)
                  {
                     if (channelNumber == channelDisplay.ChannelNumber)
                     {
                        channelDisplay.IsChannelDisplayed = !channelDisplay.IsChannelDisplayed;
                        flag = true;
                        break;
                     }
                  }

                  if (flag)
                  {
                     // exit method
                     break;
                  }
               }
            }
            // False when no logger or channel matched, so the caller leaves the menu and display
            // unchanged.
            return flag;
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
            return flag;
         }
         finally
         {
         }
      }

      private void RemoveItemClickHandler(object sender, System.EventArgs e)
      {
         try
         {
            // pulse system
            Application.DoEvents();

            // Wired only to the Remove items built for multi-logger menus.
            MenuItem selectedItem = (MenuItem)sender;
            if (this.RemoveItemClicked(selectedItem))
            {
               // The rebuild removes the logger's rows and menu entries and updates the logger
               // count in labelTop.
               this.RefreshRealtimeDisplay();
            }
         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      /// <summary>
      /// Removes the named logger only when more than one logger is present, so the last logger can
      /// never be removed. The loop breaks right after Remove so the enumerator is not advanced
      /// over a changed list.
      /// </summary>
      private bool RemoveItemClicked(MenuItem clickedItem)
      {
         bool flag = false;
         try
         {
            // The Remove item sits inside a logger submenu, so the parent's text is that logger's
            // name.
            String multiLogName = ((MenuItem)clickedItem.Parent).Text;

            foreach (RealtimeLogger realtimingLogger in this.RealtimeLoggers)
            {
               if (this.RealtimeLoggers.Count > 1 && multiLogName.ToUpper() == realtimingLogger.LoggerName.ToUpper())
               {
                  // Removal changes the list that is being enumerated, which is why the loop must
                  // stop right here.
                  RealtimeLoggers.Remove(realtimingLogger);
                  flag = true;
                  break;
               }
            }
            return flag;
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
            return flag;
         }
         finally
         {
         }
      }
      #endregion
      #region "PUBLIC_FUNCTIONS"

      #region "DISPLAY_PREP_FUNCTIONS"

      /// <summary>
      /// Setup all the display resources based on the Realtime List and the index selected
      /// </summary>
      private void DisplayPrep()
      {
         // Places the window with its left edge at the mouse and its vertical centre on the mouse.
         // For example, with a 140-pixel window and the mouse at y=300, Top becomes 230; with the
         // mouse at y=50, which is below 71, Top is 1. This uses the height before
         // RefreshRealtimeDisplay resizes the window.
         try
         {
            // force form display setup to appear always on top
            this.TopMost = PrefsSingleton.RealtimeOnTop;
            // set display context flag appropriately
            this.cmiAlwaysOnTop.Checked = PrefsSingleton.RealtimeOnTop;

            // reset the location of the limited window down left of mouse
            this.Left = Control.MousePosition.X;

            // reset the location of the limited window down center of mouse
            if (Control.MousePosition.Y >= this.Height / 2 + 1)
               this.Top = Control.MousePosition.Y - this.Height / 2;
            else
               this.Top = 1;

            // setup the skin
            this.RefreshRealtimeDisplay();
         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      public void RefreshRealtimeDisplay()
      {
         // The skin goes first, so the templates hold the current images and colours when
         // DisplayPrepChannels copies them into every row.
         try
         {
            // setup color
            this.ToggleSkin();

            // Resets both labels to zero counts; DisplayPrepChannels then writes the real counts.
            this.labelTop.Text = GetFormattedNumberOfTitleText(true, "0", "0");
            this.labelBottom.Text = GetFormattedNumberOfTitleText(false, "0", "0");

            // Rebuilds the rows, the menu and the counts, then resizes and reclips the window.
            DisplayPrepChannels();
         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      /// <summary>
      /// The title formats come from resources and may be localized. A format with more
      /// placeholders than the arguments given throws, and an empty string is returned.
      /// </summary>
      private string GetFormattedNumberOfTitleText(bool isNumberOfLoggers, string arg0, string arg1)
      {
         string resourceValue = "";

         try
         {
            string number = "";

            if (isNumberOfLoggers)
            {
               // Only arg0 is used for the logger title.
               number = String.Format(m_NumberOfLoggersTitle, arg0);
            }
            else
            {
               // With the default format, arguments "2" and "5" give "Number of Channels: 2 / 5".
               number = String.Format(m_NumberOfChannelsTitle, arg0, arg1);
            }

            if (number != null)
            {
               resourceValue = number;
            }

            return resourceValue;
         }
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
            return resourceValue;
         }
      }

      /// <summary>
      /// Setup channel visibility on the display
      /// </summary>
      private void DisplayPrepChannels()
      {
         try
         {
            // displayCount counts the rows placed so far, loggers plus visible channels, and sets
            // each next row's Top. channelCount counts visible channels. channelDisplayCount
            // counts all channels.
            int displayCount = 0;
            int channelCount = 0;
            int channelDisplayCount = 0;
            string channelText;
            // Paired with the ResumeLayout in finally, so layout resumes even when an exception
            // stops the rebuild partway.
            this.SuspendLayout();

            // The logger and channel display controls are reused between calls, so they are
            // removed from the panel before being added again in the new order.
            if (panelMiddle != null && panelMiddle.Controls.Count > 0)
               panelMiddle.Controls.Clear();

            // set starting location for rt panel
            this.panelMiddle.Top = this.pictureTop.Height;

            // Old items, and their Click subscriptions, are dropped here; the loop below creates
            // fresh ones.
            this.cmiLoggers.MenuItems.Clear();

            // Each logger contributes one header row followed by one row for each of its visible
            // channels, in list order.
            foreach (RealtimeLogger realtimingLogger in this.RealtimeLoggers)
            {
               #region "LOGGER_SETUP"

               #region "DISPLAY_TITLE"

               // The logger title copies the labelMiddle template but in bold, which sets it apart
               // from the channel titles.
               realtimingLogger.LoggerDisplay.DisplayTitle.Size = this.labelMiddle.Size;
               realtimingLogger.LoggerDisplay.DisplayTitle.Top = 0;
               realtimingLogger.LoggerDisplay.DisplayTitle.Left = this.labelMiddle.Left;
               realtimingLogger.LoggerDisplay.DisplayTitle.Cursor = this.labelMiddle.Cursor;
               realtimingLogger.LoggerDisplay.DisplayTitle.Font = new Font(this.labelMiddle.Font, FontStyle.Bold);
               realtimingLogger.LoggerDisplay.DisplayTitle.TextAlign = this.labelMiddle.TextAlign;
               realtimingLogger.LoggerDisplay.DisplayTitle.Visible = true;
               realtimingLogger.LoggerDisplay.DisplayTitle.Image = this.labelMiddle.Image;
               realtimingLogger.LoggerDisplay.DisplayTitle.ForeColor = this.labelMiddle.ForeColor;
               toolTip1.SetToolTip(realtimingLogger.LoggerDisplay.DisplayTitle, realtimingLogger.LoggerTooltip);

               #endregion

               #region "DISPLAY_READING"

               realtimingLogger.LoggerDisplay.DisplayReading.Size = this.labelDisplay.Size;
               // The reading sits directly below the title, so with a 12-pixel title it starts at
               // y=12.
               realtimingLogger.LoggerDisplay.DisplayReading.Top = realtimingLogger.LoggerDisplay.DisplayTitle.Height;
               realtimingLogger.LoggerDisplay.DisplayReading.Left = this.labelDisplay.Left;
               realtimingLogger.LoggerDisplay.DisplayReading.Cursor = this.labelDisplay.Cursor;
               // Derived from the title's font, so the logger reading uses the small labelMiddle
               // face and size in regular style rather than labelDisplay's large font.
               realtimingLogger.LoggerDisplay.DisplayReading.Font = new Font(realtimingLogger.LoggerDisplay.DisplayTitle.Font, FontStyle.Regular);
               realtimingLogger.LoggerDisplay.DisplayReading.TextAlign = this.labelDisplay.TextAlign;
               realtimingLogger.LoggerDisplay.DisplayReading.Visible = true;
               realtimingLogger.LoggerDisplay.DisplayReading.Image = this.labelDisplay.Image;
               realtimingLogger.LoggerDisplay.DisplayReading.ForeColor = this.labelDisplay.ForeColor;
               toolTip1.SetToolTip(realtimingLogger.LoggerDisplay.DisplayReading, realtimingLogger.LastTimeTooltip);

               #endregion

               #region "DISPLAY_HOLDER"

               // The holder takes the template row's size and image, so every row has the same
               // height as pictureMiddle.
               realtimingLogger.LoggerDisplay.DisplayHolder.Size = this.pictureMiddle.Size;
               realtimingLogger.LoggerDisplay.DisplayHolder.BackColor = this.pictureMiddle.BackColor;
               realtimingLogger.LoggerDisplay.DisplayHolder.Left = 0;
               realtimingLogger.LoggerDisplay.DisplayHolder.Cursor = this.pictureMiddle.Cursor;
               realtimingLogger.LoggerDisplay.DisplayHolder.Visible = true;
               realtimingLogger.LoggerDisplay.DisplayHolder.Image = this.pictureMiddle.Image;
               // The row position uses displayCount before it is incremented, so rows run 0, 1, 2,
               // and so on from the top of the panel.
               realtimingLogger.LoggerDisplay.DisplayHolder.Top = this.pictureMiddle.Height * displayCount;

               #endregion

               #region "DISPLAY_ALARM"

               // Called with false here, while ToggleSkin and the update handler pass true.
               realtimingLogger.LoggerDisplay.PrepDisplayAlarm(this.pictureAlarm, PrefsSingleton.ShowRealtimeAlarms, false);
               realtimingLogger.LoggerDisplay.DisplayAlarm.Size = this.pictureAlarm.Size;
               realtimingLogger.LoggerDisplay.DisplayAlarm.Top = 9;
               realtimingLogger.LoggerDisplay.DisplayAlarm.Left = 349;
               realtimingLogger.LoggerDisplay.DisplayAlarm.Cursor = this.pictureAlarm.Cursor;
               // The logger's two alarm flags both come from the same combined value in
               // SetRealtimeValues, so either check is enough.
               realtimingLogger.LoggerDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (realtimingLogger.LoggerDisplay.AlarmHighEnabled || realtimingLogger.LoggerDisplay.AlarmLowEnabled);

               #endregion

               displayCount++;
               this.panelMiddle.Controls.Add(realtimingLogger.LoggerDisplay.DisplayHolder);
               // For example, with a 38-pixel row, a logger with two visible channels gets rows at
               // 0, 38 and 76, and the panel ends 114 pixels high.
               this.panelMiddle.Height = this.pictureMiddle.Height * displayCount;

               #endregion

               #region "MENU_PREP"

               // setup menu item for the logger
               MenuItem loggerMenuItem;
               // With one logger, the channel items go straight under cmiLoggers, which is renamed
               // to Channels; no logger submenu and no Remove item are created. ChannelItemClicked
               // and RemoveItemClicked rely on this layout.
               if (this.RealtimeLoggers.Count > 1)
               {
                  // Count is the same on every pass, so every logger gets the same menu layout;
                  // the text is simply set again each time.
                  this.cmiLoggers.Text = this.GetResource("cmiLoggers", "&Loggers");
                  loggerMenuItem = new MenuItem(realtimingLogger.LoggerName);
                  this.cmiLoggers.MenuItems.Add(loggerMenuItem);
               }
               else
               {
                  this.cmiLoggers.Text = this.GetResource("msgChannels", "&Channels");
                  // Channel items are added straight into cmiLoggers, which is why
                  // ChannelItemClicked skips the name match when only one logger exists.
                  loggerMenuItem = this.cmiLoggers;
               }

               #endregion

               #region "CHANNEL_LOOP"

               foreach (ChannelDisplay channelDisplay in realtimingLogger.ChannelDisplays)
               {
                  // Counts every channel, shown or not, so the bottom label reads "shown / total".
                  channelDisplayCount++;
                  #region "CHANNEL_DISPLAY"

                  #region "VISIBLE_DISPLAY"
                  // Hidden channels are still counted and still get a menu item, but they get no
                  // row and are not added to panelMiddle.
                  if (channelDisplay.IsChannelDisplayed == true)
                  {
                     #region "DISPLAY_TITLE"

                     channelDisplay.DisplayTitle.Size = this.labelMiddle.Size;
                     channelDisplay.DisplayTitle.Top = 0;
                     channelDisplay.DisplayTitle.Left = this.labelMiddle.Left;
                     channelDisplay.DisplayTitle.Cursor = this.labelMiddle.Cursor;
                     channelDisplay.DisplayTitle.Font = this.labelMiddle.Font;
                     channelDisplay.DisplayTitle.TextAlign = this.labelMiddle.TextAlign;
                     channelDisplay.DisplayTitle.Visible = true;
                     channelDisplay.DisplayTitle.Image = this.labelMiddle.Image;
                     channelDisplay.DisplayTitle.ForeColor = this.labelMiddle.ForeColor;
                     // With the default prefix, channel 3 described as Temperature reads "Channel
                     // 3: Temperature".
                     channelDisplay.DisplayTitle.Text = this.labelMiddle.Text + " "
                        + channelDisplay.ChannelNumber.ToString() + ": "
                        + channelDisplay.ChannelDescription;
                     // The tooltip repeats the full title, which can be longer than the label
                     // shows.
                     toolTip1.SetToolTip(channelDisplay.DisplayTitle, channelDisplay.DisplayTitle.Text);

                     #endregion

                     #region "DISPLAY_READING"

                     channelDisplay.DisplayReading.Size = this.labelDisplay.Size;
                     channelDisplay.DisplayReading.Top = channelDisplay.DisplayTitle.Height;
                     channelDisplay.DisplayReading.Left = this.labelDisplay.Left;
                     channelDisplay.DisplayReading.Cursor = this.labelDisplay.Cursor;
                     channelDisplay.DisplayReading.Font = this.labelDisplay.Font;
                     channelDisplay.DisplayReading.TextAlign = this.labelDisplay.TextAlign;
                     channelDisplay.DisplayReading.Visible = true;
                     channelDisplay.DisplayReading.Image = this.labelDisplay.Image;
                     channelDisplay.DisplayReading.ForeColor = this.labelDisplay.ForeColor;
                     // LastReading is written by SetRealtimeValues on the worker thread, so this
                     // shows the latest stored value at rebuild time.
                     channelDisplay.DisplayReading.Text = channelDisplay.LastReading;
                     toolTip1.SetToolTip(channelDisplay.DisplayReading, channelDisplay.DisplayReading.Text);

                     #endregion

                     #region "DISPLAY_HOLDER"

                     channelDisplay.DisplayHolder.Size = this.pictureMiddle.Size;
                     channelDisplay.DisplayHolder.BackColor = this.pictureMiddle.BackColor;
                     channelDisplay.DisplayHolder.Left = 0;
                     channelDisplay.DisplayHolder.Cursor = this.pictureMiddle.Cursor;
                     channelDisplay.DisplayHolder.Visible = true;
                     channelDisplay.DisplayHolder.Image = this.pictureMiddle.Image;
                     // Uses displayCount before the increment below, like the logger rows, so rows
                     // stack with no gaps.
                     channelDisplay.DisplayHolder.Top = this.pictureMiddle.Height * displayCount;

                     #endregion

                     #region "DISPLAY_ALARM"

                     channelDisplay.PrepDisplayAlarm(this.pictureAlarm, PrefsSingleton.ShowRealtimeAlarms, false);

                     channelDisplay.DisplayAlarm.Size = this.pictureAlarm.Size;
                     channelDisplay.DisplayAlarm.Top = 9;
                     channelDisplay.DisplayAlarm.Left = 349;
                     channelDisplay.DisplayAlarm.Cursor = this.pictureAlarm.Cursor;
                     channelDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (channelDisplay.AlarmHighEnabled || channelDisplay.AlarmLowEnabled);

                     #endregion

                     channelCount++;
                     displayCount++;
                     this.panelMiddle.Controls.Add(channelDisplay.DisplayHolder);
                     // The panel grows by one row after each visible channel.
                     this.panelMiddle.Height = this.pictureMiddle.Height * displayCount;
                  }
                  #endregion

                  // number-channel-description
                  channelText = channelDisplay.ChannelNumber.ToString() + " " + channelDisplay.ChannelDescription;
                  // The number comes before the first space because ChannelItemClicked parses the
                  // number back from this text.
                  MenuItem channelDisplayItem = new MenuItem(channelText);
                  // The check mirrors IsChannelDisplayed, so hidden channels show unchecked.
                  channelDisplayItem.Checked = channelDisplay.IsChannelDisplayed;
                  // A new subscription on a new item; the old items were cleared at the top of
                  // this method.
                  channelDisplayItem.Click += new EventHandler(this.ChannelItemClickHandler);
                  loggerMenuItem.MenuItems.Add(channelDisplayItem);

                  #endregion
               }

               #region "LOGGER_FINAL"

               // add separator and remove logger item IF there are more then one logger
               if (this.RealtimeLoggers.Count > 1)
               {
                  // A MenuItem whose text is "-" is drawn as a separator line.
                  MenuItem separatorMenuItem = new MenuItem("-");
                  loggerMenuItem.MenuItems.Add(separatorMenuItem);
                  channelText = this.GetResource("msgRemoveLogger", "&Remove Logger");
                  MenuItem removeLoggerMenuItem = new MenuItem(channelText);
                  removeLoggerMenuItem.Click += new EventHandler(this.RemoveItemClickHandler);
                  // A Remove item is created only when several loggers are present, matching the
                  // Count check in RemoveItemClicked.
                  loggerMenuItem.MenuItems.Add(removeLoggerMenuItem);
               }

               #endregion

               #endregion
            }

            // The "0" argument is ignored by the logger format.
            this.labelTop.Text = GetFormattedNumberOfTitleText(true, this.RealtimeLoggers.Count.ToString(), "0");
            // Shown channels over all channels; for example, 2 shown out of 5 gives "2 / 5".
            this.labelBottom.Text = GetFormattedNumberOfTitleText(false, channelCount.ToString(), channelDisplayCount.ToString());

            #region "BUTTON_REFITTING"

            // reset the location of the bottom graphic
            this.pictureBottom.Top = this.panelMiddle.Top + this.panelMiddle.Height;

            // The window height adds the caption plus 6 border heights back onto the client
            // layout, so the clip from SetBorderlessForm leaves exactly the stacked images
            // visible. This must match the rectangle in SetBorderlessForm.
            this.Height = this.pictureBottom.Top + this.pictureBottom.Height + (SystemInformation.CaptionHeight + SystemInformation.BorderSize.Height * 6);

            // The Region must be rebuilt after every height change; otherwise the old clip cuts
            // off or leaves a gap below the bottom image.
            SetBorderlessForm();

            #endregion
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         {
            // In finally so that layout is resumed even after a failure during the rebuild.
            this.ResumeLayout();
         }
      }

      /// <summary>
      /// Sets the square edge display to the given ratio of the title height and Width
      /// </summary>
      private void SetBorderlessForm()
      {
         // The window keeps its FixedSingle frame and caption but clips them away with a Region.
         // The visible rectangle starts 3 border widths in from the left and at caption plus 3
         // border heights from the top. For example, with a 1-pixel border and an 18-pixel caption
         // on a 378×140 window, the visible rectangle is x=3, y=21, 372×116.
         try
         {
            GraphicsPath RTPath = new GraphicsPath();
            // Continuing a layout of pictureTop 51, two rows of 38 and pictureBottom 22,
            // DisplayPrepChannels sets Height to 51+76+22+18+6 = 173 with an 18-pixel caption and
            // 1-pixel borders. The rectangle then starts at y=21 and is 173-24 = 149 high, exactly
            // the stacked images.
            Rectangle RTRect = new Rectangle(
               SystemInformation.BorderSize.Width * 3,
               SystemInformation.CaptionHeight + SystemInformation.BorderSize.Height * 3,
               this.Width - SystemInformation.BorderSize.Width * 6,
               this.Height - (SystemInformation.CaptionHeight + SystemInformation.BorderSize.Height * 6));
            RTPath.AddRectangle(RTRect);
            // Outside the region the window is neither painted nor hit by the mouse, so the
            // clipped frame and caption cannot be seen or clicked.
            this.Region = new Region(RTPath);
         }

         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }

      }
      #endregion

      #region "SKIN_STATE_FUNCTIONS"

      private void ToggleSkin(SkinKey argSkin)
      {
         try
         {
            // Stored in the shared preferences first, so this window and later rebuilds both use
            // the new key.
            PrefsSingleton.SkinSetting = argSkin;

            this.ToggleSkin();
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      /// <summary>
      /// Applies the current skin. Label colours come from the switch, and images are loaded under
      /// names built from the skin key padded to two digits; for example, key 3 loads "Top03". An
      /// unknown key is reset to Dark_RT_White_Caption, with OrangeRed used for the reading colour.
      /// </summary>
      private void ToggleSkin()
      {
         try
         {
            string resourceName = "";

            switch (PrefsSingleton.SkinSetting)
            {
               // DARK REALTIME
               case SkinKey.Dark_RT_White_Caption:
                  this.labelTop.ForeColor = this.labelBottom.ForeColor =
                      this.labelDisplay.ForeColor = this.labelMiddle.ForeColor =
                      Color.White;
                  break;
               // DARK REALTIME
               case SkinKey.Dark_RT_Blue_Caption:
               // These two skins share the same label colours; they differ only in the images
               // loaded below.
               case SkinKey.Dark_RT_White_Display:
                  this.labelTop.ForeColor = this.labelBottom.ForeColor = Color.White;
                  this.labelDisplay.ForeColor = this.labelMiddle.ForeColor = Color.Black;
                  break;
               // GREEN LABELS
               case SkinKey.White_RT_Green:
                  this.labelTop.ForeColor = this.labelBottom.ForeColor = Color.Black;
                  this.labelDisplay.ForeColor = this.labelMiddle.ForeColor = Color.LimeGreen;
                  break;
               // RED LABELS
               case SkinKey.White_RT_Red:
                  this.labelTop.ForeColor = this.labelBottom.ForeColor = Color.Black;
                  this.labelDisplay.ForeColor = this.labelMiddle.ForeColor = Color.Red;
                  break;
               // 1999 RT
               default:
                  PrefsSingleton.SkinSetting = SkinKey.Dark_RT_White_Caption;
                  this.labelTop.ForeColor = this.labelBottom.ForeColor = Color.White;
                  this.labelDisplay.ForeColor = this.labelMiddle.ForeColor = Color.OrangeRed;
                  break;
            }

            // Computed after the switch, so a key reset by the default case loads the images of
            // Dark_RT_White_Caption rather than names built from the unknown key.
            resourceName = ((int)PrefsSingleton.SkinSetting).ToString();
            while (resourceName.Length < 2)
            {
               // Pads to two digits so that key 3 becomes "03". Keys of 100 or more are used as
               // they are.
               resourceName = "0" + resourceName;
            }

            // ResourceManager.GetObject returns null for a missing name, so a skin that lacks an
            // image leaves that box empty instead of throwing.
            LoadResourceImage(ref this.pictureTop, "Top" + resourceName);
            LoadResourceImage(ref this.pictureBottom, "Bottom" + resourceName);
            LoadResourceImage(ref this.pictureMiddle, "Middle" + resourceName);

            LoadResourceImage(ref this.pictureSkinMinimize, "Minimize" + resourceName);
            LoadResourceImage(ref this.pictureSkinMinimizeHot, "MinimizeHot" + resourceName);

            LoadResourceImage(ref this.pictureSkinClose, "Close" + resourceName);
            LoadResourceImage(ref this.pictureSkinCloseHot, "CloseHot" + resourceName);

            LoadResourceImage(ref this.pictureSkinUp, "Up" + resourceName);
            LoadResourceImage(ref this.pictureSkinUpHot, "UpHot" + resourceName);

            LoadResourceImage(ref this.pictureSkinDown, "Down" + resourceName);
            LoadResourceImage(ref this.pictureSkinDownHot, "DownHot" + resourceName);

            LoadResourceImage(ref this.pictureSkinAlarmOff, "AlarmOff" + resourceName);
            LoadResourceImage(ref this.pictureSkinAlarmOn, "AlarmOn" + resourceName);
            LoadResourceImage(ref this.pictureSkinAlarmHigh, "AlarmHigh" + resourceName);
            LoadResourceImage(ref this.pictureSkinAlarmLow, "AlarmLow" + resourceName);
            LoadResourceImage(ref this.pictureSkinAlarmHighAndLow, "AlarmHighAndLow" + resourceName);

            // The visible buttons copy their images only after the hidden skin templates have
            // loaded, because the hover handlers also swap images from those templates.
            this.pictureMinimize.Image = this.pictureSkinMinimize.Image;
            this.pictureClose.Image = this.pictureSkinClose.Image;
            this.pictureUp.Image = this.pictureSkinUp.Image;
            this.pictureDown.Image = this.pictureSkinDown.Image;
            // The form-level alarm icon shows the high-and-low image while alarmed and the off
            // image otherwise.
            if (m_AlarmActive)
            {
               pictureAlarm.Image = pictureSkinAlarmHighAndLow.Image;
            }
            else
            {
               pictureAlarm.Image = pictureSkinAlarmOff.Image;
            }

            // Loaded after the buttons; the four skin labels copy these two images next.
            LoadResourceImage(ref this.pictureSkinCaption, "Caption" + resourceName);
            LoadResourceImage(ref this.pictureSkinDisplay, "Display" + resourceName);

            this.labelTop.Image = this.pictureSkinCaption.Image;
            this.labelBottom.Image = this.pictureSkinCaption.Image;
            this.labelMiddle.Image = this.pictureSkinDisplay.Image;
            this.labelDisplay.Image = this.pictureSkinDisplay.Image;

            // Pushes the new images and colours into the existing logger and channel controls.
            // Otherwise they keep the old skin until DisplayPrepChannels runs again.
            foreach (RealtimeLogger realtimingLogger in this.RealtimeLoggers)
            {
               realtimingLogger.LoggerDisplay.DisplayTitle.Image = this.labelMiddle.Image;
               realtimingLogger.LoggerDisplay.DisplayTitle.ForeColor =
                   this.labelMiddle.ForeColor;

               realtimingLogger.LoggerDisplay.DisplayReading.Image = this.labelDisplay.Image;
               realtimingLogger.LoggerDisplay.DisplayReading.ForeColor =
                    this.labelDisplay.ForeColor;

               realtimingLogger.LoggerDisplay.DisplayHolder.Image =
                   this.pictureMiddle.Image;

               // The alarm image follows the logger's current state, so a skin change keeps a
               // raised alarm visible in the new skin.
               switch (realtimingLogger.LoggerDisplay.AlarmState)
               {
                  case AlarmStateKey.Off:
                     // set alarm
                     realtimingLogger.LoggerDisplay.PrepDisplayAlarm(pictureSkinAlarmOff, PrefsSingleton.ShowRealtimeAlarms, true);
                     realtimingLogger.LoggerDisplay.DisplayAlarm.Image = pictureSkinAlarmOff.Image;
                     realtimingLogger.LoggerDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (realtimingLogger.LoggerDisplay.AlarmHighEnabled || realtimingLogger.LoggerDisplay.AlarmLowEnabled);
                     break;
                  case AlarmStateKey.High:
                     // set alarm
                     realtimingLogger.LoggerDisplay.PrepDisplayAlarm(pictureSkinAlarmHigh, PrefsSingleton.ShowRealtimeAlarms, true);
                     realtimingLogger.LoggerDisplay.DisplayAlarm.Image = pictureSkinAlarmHigh.Image;
                     realtimingLogger.LoggerDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (realtimingLogger.LoggerDisplay.AlarmHighEnabled || realtimingLogger.LoggerDisplay.AlarmLowEnabled);
                     break;
                  case AlarmStateKey.Low:
                     // set alarm
                     realtimingLogger.LoggerDisplay.PrepDisplayAlarm(pictureSkinAlarmLow, PrefsSingleton.ShowRealtimeAlarms, true);
                     realtimingLogger.LoggerDisplay.DisplayAlarm.Image = pictureSkinAlarmLow.Image;
                     realtimingLogger.LoggerDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (realtimingLogger.LoggerDisplay.AlarmHighEnabled || realtimingLogger.LoggerDisplay.AlarmLowEnabled);
                     break;
                  case AlarmStateKey.HighAndLow:
                     // set alarm
                     realtimingLogger.LoggerDisplay.PrepDisplayAlarm(pictureSkinAlarmHighAndLow, PrefsSingleton.ShowRealtimeAlarms, true);
                     realtimingLogger.LoggerDisplay.DisplayAlarm.Image = pictureSkinAlarmHighAndLow.Image;
                     realtimingLogger.LoggerDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (realtimingLogger.LoggerDisplay.AlarmHighEnabled || realtimingLogger.LoggerDisplay.AlarmLowEnabled);
                     break;
                  // Any state other than the four named ones shows the generic alarm-on image.
                  default:
                     // set alarm
                     realtimingLogger.LoggerDisplay.PrepDisplayAlarm(pictureSkinAlarmOn, PrefsSingleton.ShowRealtimeAlarms, true);
                     realtimingLogger.LoggerDisplay.DisplayAlarm.Image = pictureSkinAlarmOn.Image;
                     realtimingLogger.LoggerDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (realtimingLogger.LoggerDisplay.AlarmHighEnabled || realtimingLogger.LoggerDisplay.AlarmLowEnabled);
                     break;
               }

               // Covers every channel, shown or hidden, so a channel that is shown later already
               // carries the current skin.
               foreach (ChannelDisplay channelDisplay in realtimingLogger.ChannelDisplays)
               {
                  channelDisplay.DisplayTitle.Image = this.labelMiddle.Image;
                  channelDisplay.DisplayTitle.ForeColor =
                      this.labelMiddle.ForeColor;

                  channelDisplay.DisplayReading.Image = this.labelDisplay.Image;
                  channelDisplay.DisplayReading.ForeColor =
                       this.labelDisplay.ForeColor;

                  channelDisplay.DisplayHolder.Image =
                      this.pictureMiddle.Image;

                  // Same state-to-image mapping as for the logger, applied to each channel.
                  switch (channelDisplay.AlarmState)
                  {
                     case AlarmStateKey.Off:
                        // set alarm
                        channelDisplay.PrepDisplayAlarm(pictureSkinAlarmOff, PrefsSingleton.ShowRealtimeAlarms, true);
                        channelDisplay.DisplayAlarm.Image = pictureSkinAlarmOff.Image;
                        channelDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (channelDisplay.AlarmHighEnabled || channelDisplay.AlarmLowEnabled);
                        break;
                     case AlarmStateKey.High:
                        // set alarm
                        channelDisplay.PrepDisplayAlarm(pictureSkinAlarmHigh, PrefsSingleton.ShowRealtimeAlarms, true);
                        channelDisplay.DisplayAlarm.Image = pictureSkinAlarmHigh.Image;
                        channelDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (channelDisplay.AlarmHighEnabled || channelDisplay.AlarmLowEnabled);
                        break;
                     case AlarmStateKey.Low:
                        // set alarm
                        channelDisplay.PrepDisplayAlarm(pictureSkinAlarmLow, PrefsSingleton.ShowRealtimeAlarms, true);
                        channelDisplay.DisplayAlarm.Image = pictureSkinAlarmLow.Image;
                        channelDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (channelDisplay.AlarmHighEnabled || channelDisplay.AlarmLowEnabled);
                        break;
                     case AlarmStateKey.HighAndLow:
                        // set alarm
                        channelDisplay.PrepDisplayAlarm(pictureSkinAlarmHighAndLow, PrefsSingleton.ShowRealtimeAlarms, true);
                        channelDisplay.DisplayAlarm.Image = pictureSkinAlarmHighAndLow.Image;
                        channelDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (channelDisplay.AlarmHighEnabled || channelDisplay.AlarmLowEnabled);
                        break;
                     default:
                        // set alarm
                        channelDisplay.PrepDisplayAlarm(pictureSkinAlarmOn, PrefsSingleton.ShowRealtimeAlarms, true);
                        channelDisplay.DisplayAlarm.Image = pictureSkinAlarmOn.Image;
                        channelDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (channelDisplay.AlarmHighEnabled || channelDisplay.AlarmLowEnabled);
                        break;
                  }
               }
            }

            // refresh the control
            this.Refresh();

         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }
      #endregion

      public bool GetTopMostSetting()
      {
         bool t = false;
         try
         {
            // The check mark tracks TopMost, because both are set together in DisplayPrep and
            // cmiAlwaysOnTop_Click.
            t = this.cmiAlwaysOnTop.Checked;

         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
         return t;
      }

      private delegate void RealtimeRateDelegate(RealtimeLogger realtimingLogger, DateTime dtOfReadings, bool isOldData);

      /// <summary>
      /// On a background thread this posts itself to the UI thread and returns at once, so the rate
      /// and time are applied asynchronously after SetRealtimeValues has continued.
      /// </summary>
      private void RealtimeRate(RealtimeLogger realtimingLogger, DateTime dtOfReadings, bool isOldData)
      {
         try
         {
            // True on the worker thread started by SetRealtime, so the first call only queues the
            // work and returns.
            if (InvokeRequired)
            {
               RealtimeRateDelegate d = new RealtimeRateDelegate(this.RealtimeRate);
               // The queued delegate calls this method again on the UI thread, where
               // InvokeRequired is false and the body below runs.
               this.BeginInvoke(d, new object[] { realtimingLogger, dtOfReadings, isOldData });
               return;
            }

            // The rate is the number of seconds since the previous reading of this logger, shown
            // to one decimal place. For example, readings 2500 ms apart give "2.5". On the first
            // reading, PreviousTime is whatever the logger started with, so the first value can be
            // large. A zero delta gives "0.0".
            double deltaDataSec = 0;
            TimeSpan deltaData = dtOfReadings.Subtract(realtimingLogger.PreviousTime);
            realtimingLogger.PreviousTime = dtOfReadings;
            if (deltaData.TotalMilliseconds != 0)
               deltaDataSec = deltaData.TotalMilliseconds / 1000;
            realtimingLogger.RealtimeRate = deltaDataSec.ToString("N", this.myNFI1Decimals);
            // ToLocalTime leaves a Local-kind value as it is and converts Utc or Unspecified
            // values as if they were UTC.
            realtimingLogger.LastTime = dtOfReadings.ToLocalTime().ToLongTimeString();
            // Sets the reading's tooltip again now that the rate and time have been stored.
            toolTip1.SetToolTip(realtimingLogger.LoggerDisplay.DisplayReading, realtimingLogger.LastTimeTooltip);

         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private delegate void SetRealtimeValuesEndDelegate(RealtimeLogger realtimingLogger);

      public  void SetRealtime(RealtimeLogger realtimingLogger, SRealtimeLogger realtimeInfo, DateTime dtOfReadings, bool isOldData)
      {
         try
         {
            // A fresh holder for each call, so each thread reads its own arguments and not those
            // of a later reading.
            SetRealtimeThreader myThreader = new SetRealtimeThreader();

            myThreader.RealtimingLogger = realtimingLogger;
            myThreader.RealtimeInfo = realtimeInfo;
            myThreader.DTOfReadings = dtOfReadings;
            myThreader.IsOldData = isOldData;
            // The thread runs SetRealtimeValues with the arguments stored above.
            myThreader.StartDelegate = new StartSetRealtimeDelegate(this.SetRealtimeValues);
            // A new thread is started for every reading and stored on the logger, replacing any
            // previous reference. Two readings that arrive close together can therefore run
            // SetRealtimeValues concurrently for the same logger. IsBackground lets the process
            // exit without waiting for these threads.
            myThreader.RealtimingLogger.RWorkThread = new Thread(new ThreadStart(myThreader.StartThreading));
            myThreader.RealtimingLogger.RWorkThread.IsBackground = true;
            myThreader.RealtimingLogger.RWorkThread.Start();

         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      /// <summary>
      /// Holds the arguments for one SetRealtimeValues call, because a ThreadStart delegate takes
      /// no parameters.
      /// </summary>
      private class SetRealtimeThreader
      {
         public  RealtimeLogger RealtimingLogger = null;
         public  SRealtimeLogger RealtimeInfo;
         public  DateTime DTOfReadings;
         public  bool IsOldData = false;

         public  StartSetRealtimeDelegate StartDelegate = null;
         public void StartThreading()
         {
            // Runs on the new background thread, so everything SetRealtimeValues does before
            // marshalling happens off the UI thread.
            StartDelegate(RealtimingLogger, RealtimeInfo, DTOfReadings, IsOldData);
         }
      }


      private delegate void StartSetRealtimeDelegate(RealtimeLogger realtimingLogger, SRealtimeLogger realtimeInfo, DateTime dtOfReadings, bool isOldData);

      /// <summary>
      /// Runs on the background thread started by SetRealtime, so it only updates model fields
      /// (readings, alarm flags, alarm states) and leaves control updates to
      /// SetRealtimeValuesEndHandler on the UI thread. The finally block always queues that
      /// handler, even when an exception cut the pass short, so the display is redrawn with
      /// whatever state was reached.
      /// </summary>
      private void SetRealtimeValues(RealtimeLogger realtimingLogger, SRealtimeLogger realtimeInfo, DateTime dtOfReadings, bool isOldData)
      {
         try
         {
            // alarmEnabled becomes true when any channel has an alarm enabled. alarmState merges
            // the channel conditions into one logger state.
            bool alarmEnabled = false;
            AlarmStateKey alarmState = AlarmStateKey.Off;
            bool anAlarmEnabled;
            AlarmConditionKey anAlarmCondition = AlarmConditionKey.Nothing;

            // RealtimeRate marshals itself to the UI thread and returns, so the rate is applied on
            // the UI thread while this loop continues.
            RealtimeRate(realtimingLogger, dtOfReadings, isOldData);

            // A logger without channels skips the whole summary, and its alarm state and flags
            // keep their previous values.
            if (realtimingLogger.ChannelDisplays != null &&
                realtimingLogger.ChannelDisplays.Length > 0)
            {
               // The loop bound is the incoming channel count, but ChannelDisplays is indexed with
               // the same counter, so realtimeInfo.Channels must never be longer than
               // ChannelDisplays. If it is longer, the index throws, the error is prompted, and
               // the remaining channels and the logger summary for this pass are skipped.
               for (int aChannel = 0; aChannel < realtimeInfo.Channels.Length; ++aChannel)
               {
                  #region "PER_CHANNEL"

                  // Both per-channel results are reset on every pass, so a channel with no alarm
                  // enabled contributes Nothing to the logger summary instead of carrying the
                  // previous channel's condition.
                  anAlarmEnabled = false;
                  anAlarmCondition = AlarmConditionKey.Nothing;

                  // Only model fields are written here; the labels are updated later by
                  // SetRealtimeValuesEndHandler.
                  realtimingLogger.ChannelDisplays[aChannel].LastReading = realtimeInfo.Channels[aChannel].FormattedValue;
                  realtimingLogger.ChannelDisplays[aChannel].AlarmHighEnabled = realtimeInfo.Channels[aChannel].AlarmHighEnabled;
                  realtimingLogger.ChannelDisplays[aChannel].AlarmLowEnabled = realtimeInfo.Channels[aChannel].AlarmLowEnabled;

                  if (realtimeInfo.Channels[aChannel].AlarmHighEnabled == false && realtimeInfo.Channels[aChannel].AlarmLowEnabled == false)
                  {
                     // no alarming
                     realtimingLogger.ChannelDisplays[aChannel].AlarmState = AlarmStateKey.Off;
                  }
                  else
                  {
                     // alarming
                     anAlarmEnabled = true;
                     // A channel that has alarms enabled but is itself disabled is forced to Off.
                     // It still counts toward anAlarmEnabled, so the logger's alarm icon stays
                     // visible.
                     if (realtimeInfo.Channels[aChannel].ChannelEnabled)
                     {
                        // high alarm?
                        if (realtimeInfo.Channels[aChannel].AlarmHighEnabled && realtimeInfo.Channels[aChannel].AlarmCondition == AlarmConditionKey.High)
                        {
                           // high alarm
                           anAlarmCondition = AlarmConditionKey.High;
                           // Writes the state only when it changes, so an unchanged condition
                           // leaves the stored value untouched.
                           if (realtimingLogger.ChannelDisplays[aChannel].AlarmState != AlarmStateKey.High)
                           {
                              realtimingLogger.ChannelDisplays[aChannel].AlarmState = AlarmStateKey.High;
                           }
                        }
                        // low alarm?
                        if (anAlarmCondition != AlarmConditionKey.High && realtimeInfo.Channels[aChannel].AlarmLowEnabled && realtimeInfo.Channels[aChannel].AlarmCondition == AlarmConditionKey.Low)
                        {
                           // Low is checked only when High was not set, so a channel reports at
                           // most one condition per pass.
                           anAlarmCondition = AlarmConditionKey.Low;
                           if (realtimingLogger.ChannelDisplays[aChannel].AlarmState != AlarmStateKey.Low)
                           {
                              realtimingLogger.ChannelDisplays[aChannel].AlarmState = AlarmStateKey.Low;
                           }
                        }
                        // no alarm?
                        if (anAlarmCondition == AlarmConditionKey.Nothing && realtimingLogger.ChannelDisplays[aChannel].AlarmState != AlarmStateKey.Off)
                        {
                           // A channel that is enabled with an alarm but reports neither condition
                           // returns to Off.
                           realtimingLogger.ChannelDisplays[aChannel].AlarmState = AlarmStateKey.Off;
                        }
                     }
                     else
                     {
                        // channel not enabled
                        realtimingLogger.ChannelDisplays[aChannel].AlarmState = AlarmStateKey.Off;
                     }
                  }
                  // alarm enabled on logger
                  if (anAlarmEnabled && alarmEnabled == false)
                  {
                     // Once set, it stays true for the rest of the channels in this pass.
                     alarmEnabled = true;
                  }

                  // is logger alarmed?
                  if (alarmState == AlarmStateKey.Off)
                  {
                     // For example, channels reporting High, Nothing and Low give High after the
                     // first channel, still High after the second, and HighAndLow after the third.
                     // HighAndLow then holds for the rest of the pass.
                     if (anAlarmCondition == AlarmConditionKey.High)
                     {
                        alarmState = AlarmStateKey.High;
                     }
                     else if (anAlarmCondition == AlarmConditionKey.Low)
                     {
                        alarmState = AlarmStateKey.Low;
                     }
                  }
                  else
                  {
                     if (alarmState == AlarmStateKey.High && anAlarmCondition == AlarmConditionKey.Low ||
                        alarmState == AlarmStateKey.Low && anAlarmCondition == AlarmConditionKey.High)
                     {
                        alarmState = AlarmStateKey.HighAndLow;
                     }
                  }

                  #endregion
               }

               // store alarm info regardless of states
               realtimingLogger.LoggerDisplay.AlarmHighEnabled = alarmEnabled;
               // Both logger flags receive the same combined value, which drives the icon's
               // visibility in the end handler.
               realtimingLogger.LoggerDisplay.AlarmLowEnabled = alarmEnabled;

               // The merged state is copied to the logger only when it differs from the stored
               // one.
               if (alarmState != AlarmStateKey.Off)
               {
                  if (alarmState == AlarmStateKey.High)
                  {
                     if (realtimingLogger.LoggerDisplay.AlarmState != AlarmStateKey.High)
                     {
                        realtimingLogger.LoggerDisplay.AlarmState = AlarmStateKey.High;
                     }
                  }
                  else if (alarmState == AlarmStateKey.Low)
                  {
                     if (realtimingLogger.LoggerDisplay.AlarmState != AlarmStateKey.Low)
                     {
                        realtimingLogger.LoggerDisplay.AlarmState = AlarmStateKey.Low;
                     }
                  }
                  else
                  {
                     if (realtimingLogger.LoggerDisplay.AlarmState != AlarmStateKey.HighAndLow)
                     {
                        realtimingLogger.LoggerDisplay.AlarmState = AlarmStateKey.HighAndLow;
                     }
                  }
               }
               else
               {
                  if (realtimingLogger.LoggerDisplay.AlarmState != AlarmStateKey.Off)
                  {
                     realtimingLogger.LoggerDisplay.AlarmState = AlarmStateKey.Off;
                  }
               }
            }

         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         {
            // Queues the UI update whether the pass finished or was cut short by an exception.
            SetRealtimeValuesEnd(realtimingLogger);
         }
      }

      /// <summary>
      /// Called from the worker thread, so it must marshal through BeginInvoke. BeginInvoke needs
      /// the window handle to exist; if the form is already closed, the call throws and the error
      /// is prompted.
      /// </summary>
      private void SetRealtimeValuesEnd(RealtimeLogger realtimingLogger)
      {
         try
         {
            SetRealtimeValuesEndDelegate d = new SetRealtimeValuesEndDelegate(this.SetRealtimeValuesEndHandler);
            // Queues the handler and returns, so the worker thread ends without waiting for the UI
            // to redraw.
            this.BeginInvoke(d, new object[] { realtimingLogger });
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      /// <summary>
      /// Copies the worker's results into the controls on the UI thread. Alarm images are picked by
      /// state, and an alarm icon is visible only when alarms are shown in preferences and either
      /// alarm flag is set.
      /// </summary>
      private void SetRealtimeValuesEndHandler(RealtimeLogger realtimingLogger)
      {
         try
         {
            // refresh the control
            this.SuspendLayout();

            // The logger's own icon is updated first, from the state merged in SetRealtimeValues.
            switch (realtimingLogger.LoggerDisplay.AlarmState)
            {
               case AlarmStateKey.Off:
                  // set alarm
                  realtimingLogger.LoggerDisplay.DisplayAlarm.Image = pictureSkinAlarmOff.Image;
                  realtimingLogger.LoggerDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (realtimingLogger.LoggerDisplay.AlarmHighEnabled || realtimingLogger.LoggerDisplay.AlarmLowEnabled);
                  break;
               case AlarmStateKey.High:
                  // set alarm
                  realtimingLogger.LoggerDisplay.DisplayAlarm.Image = pictureSkinAlarmHigh.Image;
                  realtimingLogger.LoggerDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (realtimingLogger.LoggerDisplay.AlarmHighEnabled || realtimingLogger.LoggerDisplay.AlarmLowEnabled);
                  break;
               case AlarmStateKey.Low:
                  // set alarm
                  realtimingLogger.LoggerDisplay.DisplayAlarm.Image = pictureSkinAlarmLow.Image;
                  realtimingLogger.LoggerDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (realtimingLogger.LoggerDisplay.AlarmHighEnabled || realtimingLogger.LoggerDisplay.AlarmLowEnabled);
                  break;
               case AlarmStateKey.HighAndLow:
                  // set alarm
                  realtimingLogger.LoggerDisplay.DisplayAlarm.Image = pictureSkinAlarmHighAndLow.Image;
                  realtimingLogger.LoggerDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (realtimingLogger.LoggerDisplay.AlarmHighEnabled || realtimingLogger.LoggerDisplay.AlarmLowEnabled);
                  break;
               default:
                  // set alarm
                  realtimingLogger.LoggerDisplay.DisplayAlarm.Image = pictureSkinAlarmOn.Image;
                  realtimingLogger.LoggerDisplay.DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (realtimingLogger.LoggerDisplay.AlarmHighEnabled || realtimingLogger.LoggerDisplay.AlarmLowEnabled);
                  break;
            }
            // Repaints the icon at once instead of waiting for the next paint cycle.
            realtimingLogger.LoggerDisplay.DisplayAlarm.Refresh();

            // Walks every ChannelDisplay, including hidden ones. Their controls are updated but
            // are not inside panelMiddle, so nothing appears on screen for them.
            for (int aChannel = 0; aChannel < realtimingLogger.ChannelDisplays.Length; ++aChannel)
            {
               #region "PER_CHANNEL"

               // Copies the value that the worker stored in LastReading into the label and its
               // tooltip.
               realtimingLogger.ChannelDisplays[aChannel].DisplayReading.Text = realtimingLogger.ChannelDisplays[aChannel].LastReading;
               toolTip1.SetToolTip(realtimingLogger.ChannelDisplays[aChannel].DisplayReading, realtimingLogger.ChannelDisplays[aChannel].LastReading);

               // Off only swaps the image and sets visibility; the alarm states call
               // PrepDisplayAlarm with their image before setting it.
               if (realtimingLogger.ChannelDisplays[aChannel].AlarmState == AlarmStateKey.Off)
               {
                  // set alarm
                  realtimingLogger.ChannelDisplays[aChannel].DisplayAlarm.Image = pictureSkinAlarmOff.Image;
                  realtimingLogger.ChannelDisplays[aChannel].DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (realtimingLogger.ChannelDisplays[aChannel].AlarmHighEnabled || realtimingLogger.ChannelDisplays[aChannel].AlarmLowEnabled);
               }
               else
               {
                  if (realtimingLogger.ChannelDisplays[aChannel].AlarmState == AlarmStateKey.High)
                  {
                     // set alarm
                     realtimingLogger.ChannelDisplays[aChannel].PrepDisplayAlarm(pictureSkinAlarmHigh, PrefsSingleton.ShowRealtimeAlarms, true);
                     realtimingLogger.ChannelDisplays[aChannel].DisplayAlarm.Image = pictureSkinAlarmHigh.Image;
                  }
                  else if (realtimingLogger.ChannelDisplays[aChannel].AlarmState == AlarmStateKey.Low)
                  {
                     // set alarm
                     realtimingLogger.ChannelDisplays[aChannel].PrepDisplayAlarm(pictureSkinAlarmLow, PrefsSingleton.ShowRealtimeAlarms, true);
                     realtimingLogger.ChannelDisplays[aChannel].DisplayAlarm.Image = pictureSkinAlarmLow.Image;
                  }
                  else if (realtimingLogger.ChannelDisplays[aChannel].AlarmState == AlarmStateKey.HighAndLow)
                  {
                     // set alarm
                     realtimingLogger.ChannelDisplays[aChannel].PrepDisplayAlarm(pictureSkinAlarmHighAndLow, PrefsSingleton.ShowRealtimeAlarms, true);
                     realtimingLogger.ChannelDisplays[aChannel].DisplayAlarm.Image = pictureSkinAlarmHighAndLow.Image;
                  }
                  else
                  {
                     // set alarm
                     realtimingLogger.ChannelDisplays[aChannel].PrepDisplayAlarm(pictureSkinAlarmOn, PrefsSingleton.ShowRealtimeAlarms, true);
                     realtimingLogger.ChannelDisplays[aChannel].DisplayAlarm.Image = pictureSkinAlarmOn.Image;
                  }

                  // Shared visibility rule for every alarm state: the preference is on and at
                  // least one alarm flag is enabled.
                  realtimingLogger.ChannelDisplays[aChannel].DisplayAlarm.Visible = PrefsSingleton.ShowRealtimeAlarms && (realtimingLogger.ChannelDisplays[aChannel].AlarmHighEnabled || realtimingLogger.ChannelDisplays[aChannel].AlarmLowEnabled);
               }
               #endregion

               // Each reading and alarm is repainted at once, so the new value shows without
               // waiting for the form to repaint.
               realtimingLogger.ChannelDisplays[aChannel].DisplayReading.Refresh();
               realtimingLogger.ChannelDisplays[aChannel].DisplayAlarm.Refresh();
            }

            this.ResumeLayout();

         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void SetAlarmVisiblity(bool visibleAlarm)
      {
         try
         {
            // Affects only the form-level alarm template, not the per-row icons.
            pictureAlarm.Visible = visibleAlarm;
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      /// <summary>
      /// m_AlarmActive is remembered so that ToggleSkin can restore the right alarm image after a
      /// skin change.
      /// </summary>
      private void SetAlarmImage(bool argAlarmActive)
      {
         try
         {
            // Stored before the image changes so ToggleSkin can restore the same state after a
            // skin change.
            m_AlarmActive = argAlarmActive;
            if (m_AlarmActive)
            {
               pictureAlarm.Image = this.pictureSkinAlarmHighAndLow.Image;
            }
            else
            {
               pictureAlarm.Image = this.pictureSkinAlarmOff.Image;
            }
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }




      #endregion
      #region Localization
      /// <summary>
      /// Falls back to the given default when the resource is missing or empty.
      /// </summary>
      private string GetResource(string resourceName, string resourceDefault)
      {
         string resourceValue = resourceDefault;
         try
         {
            string str = "";
            // GetString looks for the name in CI and falls back through the parent cultures to the
            // neutral resources.
            str = RM.GetString(resourceName, CI);
            // A missing or empty entry keeps the default; for example, a missing "msgChannels"
            // leaves "&Channels".
            if ((str != null) && (str.Length > 0))
            {
               resourceValue = str;
            }
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         {
         }
         return resourceValue;
      }

      /// <summary>
      /// Gives the picture box the skin image stored under the resource name.
      /// </summary>
      private void LoadResourceImage(ref PictureBox argPicture, string resourceName)
      {
         try
         {
            // A missing name gives null and empties the box; an entry that is not an Image makes
            // the cast throw, and that exception is reported.
            argPicture.Image = (Image)RM.GetObject(resourceName, CI);
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }

      private void LoadResources()
      {
         try
         {
            // The designer text serves as the fallback for each entry.
            this.Text = this.GetResource("RealtimeDisplay", this.Text);
            this.cmiReturnToMainApp.Text = this.GetResource("cmiReturnToMainApp", this.cmiReturnToMainApp.Text);
            this.cmiAlwaysOnTop.Text = this.GetResource("cmiAlwaysOnTop", this.cmiAlwaysOnTop.Text);
            // DisplayPrepChannels replaces this text on every rebuild, choosing Loggers or
            // Channels by logger count.
            this.cmiLoggers.Text = this.GetResource("cmiLoggers", this.cmiLoggers.Text);

            // Loaded before DisplayPrep builds the rows, because every channel title starts with
            // this prefix.
            this.labelMiddle.Text = this.GetResource("msgChannel", this.labelMiddle.Text);
            // A localized format must keep the same placeholders; more placeholders than
            // GetFormattedNumberOfTitleText supplies make String.Format throw.
            m_NumberOfLoggersTitle = GetResource("msgNumberOfLoggersTitle", m_NumberOfLoggersTitle);
            m_NumberOfChannelsTitle = GetResource("msgNumberOfChannelsTitle", m_NumberOfChannelsTitle);
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         {
         }
      }

      private void ConfigureHelp(string defaultName)
      {
         try
         {
            // The help path is built by plain concatenation, so the directory string needs its own
            // trailing separator.
            this.helpPro.HelpNamespace = Preferences.PathToHelpFiles() + this.GetResource("HelpFile", defaultName);
         }
         // catch ergot
         catch (Exception rException)
         {
            PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
         }
         finally
         { }
      }
      #endregion

   }
}
