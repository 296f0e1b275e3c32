/*
 * Builds the on-screen display for one channel: a picture-box holder that carries a title label, a
 * reading label and an alarm icon as child controls, plus per-channel state kept in plain fields.
 * Construction creates the four controls and then nests the other three inside the holder. The
 * Prep methods copy look and layout from template controls: with isToggleSkin false they apply
 * size, position, cursor, font and visibility, and with it true they only swap images and colours.
 * Mouse handlers on the holder drag the holder's grandparent window, with MouseDown arming a flag,
 * MouseMove moving the window and MouseUp disarming it.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
//
using ACR.PRIVONO.TRPublic;
#endregion

#region ChannelDisplay Object

namespace ACR.PRIVONO.Realtime
{
    /// <summary>
    /// The ChannelDisplay Object, holds a combination of display related members, properties and methods
    /// </summary>
    public partial class ChannelDisplay : Component
    {

        #region Variable Declarations

        /// <summary>
        /// Placeholder reading, used as the starting value of m_LastReading.
        /// </summary>
        private const string DEFAULT_CHANNEL_READING = "-";
        private bool m_AlarmHighEnabled = false;
        private bool m_AlarmLowEnabled = false;
        private AlarmStateKey m_AlarmState = AlarmStateKey.Off;
        private string m_ChannelDescription = "";
        private int m_ChannelNumber = 0;
        private bool m_IsChannelDisplayed = false;
        /// <summary>
        /// Set by MouseDown and cleared by MouseUp; MouseMove moves the window only while it is
        /// true.
        /// </summary>
        private bool m_IsFormDragging = false;
        private string m_LastReading = DEFAULT_CHANNEL_READING;
        /// <summary>
        /// Negated client-area coordinates of the grabbed point, written in MouseDown and read in
        /// MouseMove.
        /// </summary>
        private System.Drawing.Point myMouseOffset;

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// After AddControls this is the parent of the other three controls, and its Parent.Parent
        /// is the window that dragging moves.
        /// </summary>
        internal System.Windows.Forms.PictureBox DisplayHolder;
        internal System.Windows.Forms.Label DisplayTitle;
        internal System.Windows.Forms.Label DisplayReading;
        internal System.Windows.Forms.PictureBox DisplayAlarm;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Adding the component to the container ties its disposal to the container's disposal.
        /// </summary>
        public ChannelDisplay(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            // InitializeComponent must run before AddControls, because AddControls reads the
            // control fields it creates.
            InitializeComponent();
            this.AddControls();
        }

        /// <summary>
        /// Public constructor.
        /// </summary>
        public ChannelDisplay()
        {
            // This call is required by the Windows.Forms Component Designer.
            InitializeComponent();

            // Add any constructor code after InitializeComponent call
            this.AddControls();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
        }

        /// <summary>
        /// Initialize Form Controls
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChannelDisplay));
            this.DisplayHolder = new System.Windows.Forms.PictureBox();
            this.DisplayTitle = new System.Windows.Forms.Label();
            this.DisplayReading = new System.Windows.Forms.Label();
            this.DisplayAlarm = new System.Windows.Forms.PictureBox();

            // 
            // DisplayHolder
            // 
            this.DisplayHolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DisplayHolder.Location = new System.Drawing.Point(17, 17);
            this.DisplayHolder.Name = "DisplayHolder";
            this.DisplayHolder.TabIndex = 0;
            this.DisplayHolder.TabStop = false;
            this.DisplayHolder.MouseUp +=
                new System.Windows.Forms.MouseEventHandler(DisplayHolder_MouseUp);
            this.DisplayHolder.MouseMove +=
                new System.Windows.Forms.MouseEventHandler(DisplayHolder_MouseMove);
            this.DisplayHolder.MouseDown +=
                new System.Windows.Forms.MouseEventHandler(DisplayHolder_MouseDown);
            // 
            // DisplayTitle
            // 
            this.DisplayTitle.Location = new System.Drawing.Point(137, 17);
            this.DisplayTitle.Name = "DisplayTitle";
            this.DisplayTitle.TabIndex = 0;
            // 
            // DisplayReading
            // 
            this.DisplayReading.Location = new System.Drawing.Point(239, 17);
            this.DisplayReading.Name = "DisplayReading";
            this.DisplayReading.TabIndex = 0;
            // 
            // DisplayAlarm
            // 
            this.DisplayAlarm.Image =
                ((System.Drawing.Image)(resources.GetObject("DisplayAlarm.Image")));
            this.DisplayAlarm.Location = new System.Drawing.Point(366, 17);
            this.DisplayAlarm.Name = "DisplayAlarm";
            this.DisplayAlarm.Size = new System.Drawing.Size(16, 16);
            this.DisplayAlarm.TabIndex = 0;
            this.DisplayAlarm.TabStop = false;
            this.DisplayAlarm.Visible = false;
        }

        private void DisplayHolder_MouseDown
            (/* in */ object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The Parent.Parent chain throws if the holder is not nested two levels deep; the
            // catch then only asserts, and dragging is never armed.
            try
            {
                // The offset is the grabbed point in the window's client area, negated, so
                // MouseMove keeps that point under the cursor.
                System.Drawing.Point clientPoint = this.DisplayHolder.Parent.Parent.PointToClient(
                    this.DisplayHolder.PointToScreen(e.Location));
                myMouseOffset = new System.Drawing.Point(-clientPoint.X, -clientPoint.Y);
                m_IsFormDragging = true;
            }
            catch (System.Exception)
            {
                Debug.Assert(false);
            }
        }

        private void DisplayHolder_MouseMove
            (/* in */ object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Moving requires a prior MouseDown, the left button held and a grandparent window
                // to move; other buttons leave the window where it is.
                if (m_IsFormDragging == true
                    && (System.Windows.Forms.MouseButtons)e.Button
                    == System.Windows.Forms.MouseButtons.Left
                    && this.DisplayHolder.Parent.Parent != null
                    )
                {
                    System.Drawing.Point MousePos = Control.MousePosition;
                    // The offset keeps the grabbed point under the cursor, less an allowance for
                    // the frame and caption. For example, with the cursor at screen (500,300), a
                    // grab at client (40,20), BorderSize (1,1) and CaptionHeight 23, the window
                    // moves to (500-40-3, 300-20-23-3) = (457,254).
                    MousePos.Offset(
                        myMouseOffset.X
                        - (SystemInformation.BorderSize.Width * 3),
                        myMouseOffset.Y
                        - SystemInformation.CaptionHeight
                        - (SystemInformation.BorderSize.Height * 3)
                        );
                    this.DisplayHolder.Parent.Parent.Location = MousePos;
                }
            }
            catch (System.Exception)
            {
                Debug.Assert(false);
            }
        }

        private void DisplayHolder_MouseUp
            (/* in */ object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Cleared whatever button was released, so the next move does nothing until a new
                // MouseDown.
                m_IsFormDragging = false;
            }
            catch (System.Exception)
            {
                Debug.Assert(false);
            }
        }

        /// <summary>
        /// Nesting makes the child positions set later by the Prep methods relative to the holder,
        /// not to the form.
        /// </summary>
        private void AddControls()
        {
            try
            {
                this.DisplayHolder.Controls.Add(this.DisplayTitle);
                this.DisplayHolder.Controls.Add(this.DisplayReading);
                this.DisplayHolder.Controls.Add(this.DisplayAlarm);
            }
            catch (System.Exception)
            {
                Debug.Assert(false);
            }
        }

        /// <summary>
        /// Sets up the alarm icon from a template picture box and decides whether it is shown; the
        /// visibility rule runs in both skin modes.
        /// </summary>
        internal void PrepDisplayAlarm(
            /* in */ System.Windows.Forms.PictureBox byExample,
            /* in */ bool isShowRealtimeAlarms,
            /* in */ bool isToggleSkin)
        {
            try
            {
                if (isToggleSkin == false)
                {
                    // The size and cursor come from the template, but the position is fixed at
                    // (349,9) and ignores where the template sits.
                    this.DisplayAlarm.Size = byExample.Size;
                    this.DisplayAlarm.Top = 9;
                    this.DisplayAlarm.Left = 349;
                    this.DisplayAlarm.Cursor = byExample.Cursor;
                }
                else
                {
                    this.DisplayAlarm.Image = byExample.Image;
                }
                // The icon shows only when realtime alarms are on and at least one of the high or
                // low alarms is enabled; for example, alarms on with only the low alarm enabled
                // shows it, and alarms off always hides it. The alarm flags must therefore be set
                // before this call for it to take effect.
                if (isShowRealtimeAlarms == true)
                {
                    if (AlarmHighEnabled == true
                        || AlarmLowEnabled == true
                        )
                    {
                        this.DisplayAlarm.Visible = true;
                    }
                    else
                    {
                        this.DisplayAlarm.Visible = false;
                    }
                }
                else
                {
                    this.DisplayAlarm.Visible = false;
                }
            }
            catch (System.Exception)
            {
                Debug.Assert(false);
            }
        }

        /// <summary>
        /// Prepares the Display Holder control
        /// </summary>
        /// <param name="byExample">Control parameter previously assigned property values</param>
        internal void PrepDisplayHolder(
            /* in */ System.Windows.Forms.PictureBox byExample,
            /* in */ bool isToggleSkin)
        {
            try
            {
                // A full preparation sets size, colour, cursor and visibility and pins the holder
                // to the left edge, leaving Top unchanged; a skin toggle skips all of this.
                if (isToggleSkin == false)
                {
                    this.DisplayHolder.Size = byExample.Size;
                    this.DisplayHolder.BackColor = byExample.BackColor;
                    this.DisplayHolder.Left = 0;
                    this.DisplayHolder.Cursor = byExample.Cursor;
                    this.DisplayHolder.Visible = true;
                }
                // The image is copied in both modes, so a skin toggle can restyle the holder
                // without moving it.
                this.DisplayHolder.Image = byExample.Image;
            }
            catch (System.Exception)
            {
                Debug.Assert(false);
            }
        }

        /// <summary>
        /// Prepares the Display Reading control
        /// </summary>
        /// <param name="byExample">Control parameter previously assigned property values</param>
        /// <param name="isLogger">Flag determining for logger or realtime mode</param>
        internal void PrepDisplayReading(
            /* in */ System.Windows.Forms.Label byExample, /* in */ bool isLogger,
            /* in */ bool isToggleSkin)
        {
            try
            {
                if (isToggleSkin == false)
                {
                    this.DisplayReading.Size = byExample.Size;
                    // Placing the reading directly below the title depends on the title's current
                    // height, so PrepDisplayTitle should run first for its new size to be used.
                    this.DisplayReading.Top = this.DisplayTitle.Height;
                    this.DisplayReading.Left = byExample.Left;
                    this.DisplayReading.Cursor = byExample.Cursor;
                    if (isLogger == true)
                    {
                        // In logger mode the font is a regular-weight copy of the title's current
                        // font rather than the template's, which again depends on the title having
                        // been prepared first.
                        this.DisplayReading.Font =
                            new System.Drawing.Font(
                            this.DisplayTitle.Font, System.Drawing.FontStyle.Regular);
                    }
                    else
                    {
                        this.DisplayReading.Font = byExample.Font;
                    }
                    this.DisplayReading.TextAlign = byExample.TextAlign;
                    this.DisplayReading.Visible = true;
                }
                // Image and colour are applied in both modes, which is all a skin toggle changes
                // on the reading.
                this.DisplayReading.Image = byExample.Image;
                this.DisplayReading.ForeColor = byExample.ForeColor;
            }
            catch (System.Exception)
            {
                Debug.Assert(false);
            }
        }

        /// <summary>
        /// Prepares the Display Title control
        /// </summary>
        /// <param name="byExample">Control parameter previously assigned property values</param>
        /// <param name="isLogger">Flag determining for logger or realtime mode</param>
        internal void PrepDisplayTitle(
            /* in */ System.Windows.Forms.Label byExample, /* in */ bool isLogger,
            /* in */ bool isToggleSkin)
        {
            try
            {
                if (isToggleSkin == false)
                {
                    this.DisplayTitle.Size = byExample.Size;
                    // The title sits at the top of the holder, and the reading is stacked under
                    // it.
                    this.DisplayTitle.Top = 0;
                    this.DisplayTitle.Left = byExample.Left;
                    this.DisplayTitle.Cursor = byExample.Cursor;
                    // In logger mode the title takes a bold version of the template's font, and
                    // the reading later derives its regular font from this one.
                    if (isLogger == true)
                    {
                        this.DisplayTitle.Font =
                            new System.Drawing.Font(
                            byExample.Font, System.Drawing.FontStyle.Bold);
                    }
                    else
                    {
                        this.DisplayTitle.Font = byExample.Font;
                    }
                    this.DisplayTitle.TextAlign = byExample.TextAlign;
                    this.DisplayTitle.Visible = true;
                }
                // As with the reading, only the image and colour follow a skin toggle.
                this.DisplayTitle.Image = byExample.Image;
                this.DisplayTitle.ForeColor = byExample.ForeColor;
            }
            catch (System.Exception)
            {
                Debug.Assert(false);
            }
        }

        #endregion

        #region Interesting Members

        /// <summary>
        /// Read together with AlarmLowEnabled by PrepDisplayAlarm to decide whether the alarm icon
        /// is visible.
        /// </summary>
        internal bool AlarmHighEnabled
        {
            get { return m_AlarmHighEnabled; }
            set { m_AlarmHighEnabled = value; }
        }

        internal bool AlarmLowEnabled
        {
            get { return m_AlarmLowEnabled; }
            set { m_AlarmLowEnabled = value; }
        }

        /// <summary>
        /// Plain stored value that starts as Off; nothing in this component changes it on its own.
        /// </summary>
        internal AlarmStateKey AlarmState
        {
            get { return m_AlarmState; }
            set { m_AlarmState = value; }
        }

        internal string ChannelDescription
        {
            get { return m_ChannelDescription; }
            set { m_ChannelDescription = value; }
        }

        internal int ChannelNumber
        {
            get { return m_ChannelNumber; }
            set { m_ChannelNumber = value; }
        }

        internal bool IsChannelDisplayed
        {
            get { return m_IsChannelDisplayed; }
            set { m_IsChannelDisplayed = value; }
        }

        /// <summary>
        /// Starts as the placeholder dash until a caller stores a reading.
        /// </summary>
        internal string LastReading
        {
            get { return m_LastReading; }
            set { m_LastReading = value; }
        }

        #endregion
    }
}

#endregion
