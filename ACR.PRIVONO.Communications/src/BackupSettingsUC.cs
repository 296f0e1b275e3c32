/*
 * A WinForms user control that gathers the settings for writing a .dlf backup: a graph title, a
 * sub-title, a filename picked through a save dialog, and a start and end time picked with two
 * track bars. Init must run before the sliders are used. It fills the caller's settings tree,
 * localizes the labels, and scales both track bars so that each tick stands for PointsModifier
 * samples from the given start time. Init stores the start time and sample rate in the track bars'
 * Tag values, and the ValueChanged handlers cast them back to turn ticks into times. The control's
 * TabIndex picks which of its two panels is visible, and callers read the results through the
 * properties and GetSamplesSelected.
 */
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace ACR.PRIVONO.Communications
{
	public class BackupSettingsUC : UserControl
	{
		// Fields
		private IContainer components;
		private TrackBar trackStart;
		private TrackBar trackEnd;
		private Label labelStartTitle;
		private Label labelEndTitle;
		private Label labelStart;
		private Label labelEnd;
		private HelpProvider helpPro;
		private Label labelFilenameTitle;
		private Label labelFilename;
		private Label labelGraphTitle;
		private Label labelSubTitle;
		private TextBox textGraphTitle;
		private TextBox textSubTitle;
		private Button buttonFilename;
		private ImageList imageList1;
		private ToolTip toolTip1;
		private Panel panelInfo;
		private GroupBox groupStartEndTop;
		private GroupBox groupStartEndBottom;
		private GroupBox groupStartEndMid;
		private GroupBox groupInfoGraphTitle;
		private GroupBox groupInfoFilename;
		private GroupBox groupInfoSubTitle;
		private GroupBox groupInfoSpacer1;
		private GroupBox groupInfo;
		private GroupBox groupInfoSpacer2;
		private GroupBox groupInfoSpacer3;
		private Panel panelStartEnd;
		/// <summary>
		/// Image index that Init gives the "FileSettings" tree node, for both its normal and
		/// selected icon.
		/// </summary>
		private int m_BackupSettingsIndex;
		private string m_Connection;
		private DateTime m_EndTime;
		/// <summary>
		/// Image index that Init gives the partial-backup tree node.
		/// </summary>
		private int m_ExtraInfoIndex;
		private string m_Filename;
		private string m_GraphTitle;
		/// <summary>
		/// Characters removed from a filename chosen in the save dialog; by default only ';'.
		/// </summary>
		private char[] m_InvalidBackupChars;
		private string m_Logger;
		/// <summary>
		/// Samples per track bar tick; it is raised above 1 only when Init finds more ticks than an
		/// int can hold.
		/// </summary>
		private int m_PointsModifier = 1;
		private DateTime m_StartTime;
		private string m_SubTitle;

		// Methods
		public BackupSettingsUC()
		{
			this.m_BackupSettingsIndex = 0x16;
			this.m_Connection = "";
			// Both times are placeholders in UTC until Init overwrites them with the caller's
			// range.
			this.m_EndTime = DateTime.UtcNow;
			this.m_ExtraInfoIndex = 0x12;
			this.m_Filename = "";
			this.m_GraphTitle = "";
			this.m_InvalidBackupChars = new char[] { ';' };
			this.m_Logger = "";
			this.m_StartTime = DateTime.UtcNow;
			this.m_SubTitle = "";
			this.InitializeComponent();
			// Runs after InitializeComponent because helpPro is created there.
			this.ConfigureHelp("TRS2.chm");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Looks up a localized string through Communication.RM for culture Communication.CI and
		/// returns the default if the string is missing or empty; if the lookup throws, the error
		/// is shown and the default is still returned.
		/// </summary>
		private string GetResource(string resourceName, string resourceDefault)
		{
			string str = resourceDefault;
			try
			{
				string str2 = "";
				str2 = Communication.RM.GetString(resourceName, Communication.CI);
				if ((str2 != null) && (str2.Length > 0))
				{
					str = str2;
				}
			}
			catch (Exception exception)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgBox, true, false);
			}
			return str;
		}

		private void ConfigureHelp(string defaultName)
		{
			try
			{
				// The help file path is the help folder plus the localized "HelpFile" name,
				// falling back to defaultName.
				this.helpPro.HelpNamespace = Preferences.PathToHelpFiles() + this.GetResource("HelpFile", defaultName);
			}
			catch (Exception exception)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgBox, true, false);
			}
		}

		/// <summary>
		/// The first attempt opens the dialog with the label's current text; success stays false
		/// only if that attempt threw, for example when the text is not a usable path, and the
		/// dialog then reopens with an empty name.
		/// </summary>
		private void labelFilename_Click(object sender, EventArgs e)
		{
			try
			{
				bool success = false;
				this.SelectFilename(ref success, true);
				if (!success)
				{
					this.SelectFilename(ref success, false);
				}
			}
			catch (Exception exception)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgBox, true, false);
			}
		}

		/// <summary>
		/// Same two-attempt flow as labelFilename_Click.
		/// </summary>
		private void buttonFilename_Click(object sender, EventArgs e)
		{
			try
			{
				bool success = false;
				this.SelectFilename(ref success, true);
				if (!success)
				{
					this.SelectFilename(ref success, false);
				}
			}
			catch (Exception exception)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgBox, true, false);
			}
		}

		/// <summary>
		/// Shows a save dialog for a .dlf file and stores the chosen name in Filename and
		/// labelFilename; success reports whether the attempt finished without an exception.
		/// </summary>
		private void SelectFilename(ref bool success, bool fromLabelFilename)
		{
			try
			{
				SaveFileDialog dialog = new SaveFileDialog();
				dialog.AddExtension = true;
				dialog.DefaultExt = "dlf";
				if (fromLabelFilename)
				{
					dialog.FileName = this.labelFilename.Text;
				}
				else
				{
					dialog.FileName = "";
				}
				// The data folder is offered only on the first use recorded by the preferences
				// flag; after that, RestoreDirectory false lets the dialog keep the last folder
				// used.
				if (!Preferences.PrefsSingleton.IsCurrentDirectoryUsed)
				{
					Preferences.PrefsSingleton.IsCurrentDirectoryUsed = true;
					dialog.InitialDirectory = Preferences.PrefsSingleton.DataFolder;
				}
				dialog.Filter = "DLF file(*.dlf)|*.dlf";
				dialog.FilterIndex = 1;
				dialog.RestoreDirectory = false;
				dialog.ValidateNames = true;
				// Top-most mode is switched off so the dialog can appear above it; the finally
				// block switches it back on on every path.
				Preferences.PrefsSingleton.RealtimeTopMostOff();
				DialogResult result = dialog.ShowDialog();
				Application.DoEvents();
				if (result == DialogResult.OK)
				{
					string fileName = dialog.FileName;
					// Names of four characters or fewer are ignored, so ".dlf" alone is not
					// accepted. Each invalid character is removed, so "a;b.dlf" becomes "ab.dlf".
					if ((fileName != null) && (fileName.Length > 4))
					{
						foreach (char ch in this.InvalidBackupChars)
						{
							string oldValue = ch.ToString();
							fileName = fileName.Replace(oldValue, "");
						}
						this.Filename = fileName;
						this.labelFilename.Text = this.Filename;
					}
				}
				// Also set when the user cancels, so a cancel does not trigger the caller's retry.
				success = true;
			}
			catch (NotSupportedException)
			{
				Preferences.PrefsSingleton.PromptMsg("SelectFilename", "System.NotSupportedException", OutputKey.MsgBox);
			}
			catch (PathTooLongException)
			{
				Preferences.PrefsSingleton.PromptMsg("SelectFilename", "System.IO.PathTooLongException", OutputKey.MsgBox);
			}
			catch (Exception exception)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgBox, true, false);
			}
			finally
			{
				Preferences.PrefsSingleton.RealtimeTopMostOn();
			}
		}

		private void BackupSettingsUC_Load(object sender, EventArgs e)
		{
			try
			{
				// Changing TabIndex to 0 fires BackupSettingsUC_TabIndexChanged, which shows the
				// info panel.
				base.TabIndex = 0;
			}
			catch (Exception exception)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgBox, true, false);
			}
		}

		/// <summary>
		/// Rebuilds treeSettings, localizes the labels, copies the stored titles and filename into
		/// their fields, and sets the track bar range so that tick 0 is startTime and the maximum
		/// tick is close to endTime.
		/// </summary>
		public void Init(ref TreeView treeSettings, bool isPartial, DateTime startTime, DateTime endTime, double sampleRate)
		{
			try
			{
				double num = 1.0;
				double num2 = 1.0;
				int num3 = 1;
				TreeNode node = new TreeNode(this.GetResource("FileSettings", "FileSettings"), this.BackupSettingsIndex, this.BackupSettingsIndex);
				TreeNode node2 = new TreeNode(this.GetResource("PartialBackupSettings", "Partial Backup Settings"), this.ExtraInfoIndex, this.ExtraInfoIndex);
				treeSettings.Nodes.Clear();
				treeSettings.Nodes.Add(node);
				// The partial-backup node is added only for partial backups.
				if (isPartial)
				{
					treeSettings.Nodes.Add(node2);
				}
				this.labelGraphTitle.Text = this.GetResource("labelGraphTitle", "Graph Title");
				this.labelSubTitle.Text = this.GetResource("labelSubTitle", "Sub-Title");
				this.labelFilenameTitle.Text = this.GetResource("msgFilename", "Filename");
				this.labelStartTitle.Text = this.GetResource("msgStartTime", "Start Time");
				this.labelEndTitle.Text = this.GetResource("msgEndTime", "End Time");
				this.StartTime = startTime;
				this.EndTime = endTime;
				this.labelFilename.Text = this.Filename;
				this.textGraphTitle.Text = this.GraphTitle;
				this.textSubTitle.Text = this.SubTitle;
				this.labelStart.Text = startTime.ToLocalTime().ToLongDateString() + " " + startTime.ToLocalTime().ToLongTimeString();
				this.labelEnd.Text = endTime.ToLocalTime().ToLongDateString() + " " + endTime.ToLocalTime().ToLongTimeString();
				// The tick count is the span divided by the sample rate, rounded; for example a
				// one-hour span at 2 s gives 1800. With a rate of zero or less the count stays 1.
				TimeSpan span = endTime - startTime;
				if (sampleRate > 0.0)
				{
					num = Math.Round((double) (span.TotalSeconds / sampleRate));
				}
				// When the count exceeds int.MaxValue, several samples share a tick. For example,
				// 5,000,000,000 samples give a ratio of about 2.33, so PointsModifier becomes 3
				// and the maximum becomes 1,666,666,667.
				if (num > Convert.ToDouble(0x7fffffff))
				{
					num2 = num / Convert.ToDouble(0x7fffffff);
					this.PointsModifier = Convert.ToInt32(Math.Ceiling(num2));
					num = Math.Ceiling(num / Convert.ToDouble(this.PointsModifier));
				}
				// Page steps are 10 ticks when there are more than 10 ticks; otherwise they are 1.
				if (num > 10.0)
				{
					num3 = 10;
				}
				this.trackStart.Minimum = 0;
				this.trackEnd.Minimum = 0;
				this.trackStart.Maximum = Convert.ToInt32(num);
				this.trackEnd.Maximum = Convert.ToInt32(num);
				this.trackStart.SmallChange = 1;
				this.trackEnd.SmallChange = 1;
				this.trackStart.LargeChange = num3;
				this.trackEnd.LargeChange = num3;
				// These Tag values are the base time and seconds per sample that both ValueChanged
				// handlers cast back, so they must stay a DateTime and a double.
				this.trackStart.Tag = startTime;
				this.trackEnd.Tag = sampleRate;
				// The whole recorded range starts out selected.
				this.trackStart.Value = this.trackStart.Minimum;
				this.trackEnd.Value = this.trackEnd.Maximum;
			}
			catch (Exception exception)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgBox, true, false);
			}
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ResourceManager manager = new ResourceManager(typeof(BackupSettingsUC));
			this.trackStart = new TrackBar();
			this.trackEnd = new TrackBar();
			this.labelStartTitle = new Label();
			this.labelEndTitle = new Label();
			this.labelStart = new Label();
			this.labelEnd = new Label();
			this.labelFilenameTitle = new Label();
			this.labelGraphTitle = new Label();
			this.helpPro = new HelpProvider();
			this.groupStartEndMid = new GroupBox();
			this.groupStartEndBottom = new GroupBox();
			this.groupStartEndTop = new GroupBox();
			this.groupInfoGraphTitle = new GroupBox();
			this.labelFilename = new Label();
			this.groupInfoFilename = new GroupBox();
			this.buttonFilename = new Button();
			this.imageList1 = new ImageList(this.components);
			this.groupInfoSubTitle = new GroupBox();
			this.textSubTitle = new TextBox();
			this.labelSubTitle = new Label();
			this.textGraphTitle = new TextBox();
			this.toolTip1 = new ToolTip(this.components);
			this.panelStartEnd = new Panel();
			this.panelInfo = new Panel();
			this.groupInfo = new GroupBox();
			this.groupInfoSpacer3 = new GroupBox();
			this.groupInfoSpacer2 = new GroupBox();
			this.groupInfoSpacer1 = new GroupBox();
			this.trackStart.BeginInit();
			this.trackEnd.BeginInit();
			this.groupStartEndMid.SuspendLayout();
			this.groupStartEndBottom.SuspendLayout();
			this.groupStartEndTop.SuspendLayout();
			this.panelStartEnd.SuspendLayout();
			this.panelInfo.SuspendLayout();
			this.groupInfo.SuspendLayout();
			base.SuspendLayout();
			this.trackStart.Dock = DockStyle.Top;
			this.trackStart.Location = new Point(3, 0x10);
			this.trackStart.Maximum = 100;
			this.trackStart.Name = "trackStart";
			this.trackStart.Size = new Size(0x204, 0x2a);
			this.trackStart.TabIndex = 4;
			this.trackStart.ValueChanged += new EventHandler(this.trackStart_ValueChanged);
			this.trackEnd.Dock = DockStyle.Bottom;
			this.trackEnd.Location = new Point(3, 0x41);
			this.trackEnd.Maximum = 100;
			this.trackEnd.Name = "trackEnd";
			this.trackEnd.Size = new Size(0x204, 0x2a);
			this.trackEnd.TabIndex = 5;
			this.trackEnd.TickStyle = TickStyle.TopLeft;
			this.trackEnd.Value = 100;
			this.trackEnd.ValueChanged += new EventHandler(this.trackEnd_ValueChanged);
			this.labelStartTitle.Dock = DockStyle.Left;
			this.labelStartTitle.FlatStyle = FlatStyle.System;
			this.labelStartTitle.Location = new Point(3, 0x10);
			this.labelStartTitle.Name = "labelStartTitle";
			this.labelStartTitle.Size = new Size(0xe8, 0x1d);
			this.labelStartTitle.TabIndex = 3;
			this.labelStartTitle.Text = "Start Time";
			this.labelStartTitle.TextAlign = ContentAlignment.MiddleLeft;
			this.labelEndTitle.Dock = DockStyle.Left;
			this.labelEndTitle.FlatStyle = FlatStyle.System;
			this.labelEndTitle.Location = new Point(3, 0x10);
			this.labelEndTitle.Name = "labelEndTitle";
			this.labelEndTitle.Size = new Size(0xe8, 0x1d);
			this.labelEndTitle.TabIndex = 4;
			this.labelEndTitle.Text = "End Time";
			this.labelEndTitle.TextAlign = ContentAlignment.MiddleLeft;
			this.labelStart.BackColor = SystemColors.Control;
			this.labelStart.BorderStyle = BorderStyle.Fixed3D;
			this.labelStart.Dock = DockStyle.Fill;
			this.labelStart.FlatStyle = FlatStyle.System;
			this.labelStart.Location = new Point(0xeb, 0x10);
			this.labelStart.Name = "labelStart";
			this.labelStart.Size = new Size(0x11c, 0x1d);
			this.labelStart.TabIndex = 5;
			this.labelStart.TextAlign = ContentAlignment.MiddleRight;
			this.labelEnd.BackColor = SystemColors.Control;
			this.labelEnd.BorderStyle = BorderStyle.Fixed3D;
			this.labelEnd.Dock = DockStyle.Fill;
			this.labelEnd.FlatStyle = FlatStyle.System;
			this.labelEnd.Location = new Point(0xeb, 0x10);
			this.labelEnd.Name = "labelEnd";
			this.labelEnd.Size = new Size(0x11c, 0x1d);
			this.labelEnd.TabIndex = 6;
			this.labelEnd.TextAlign = ContentAlignment.MiddleRight;
			this.labelFilenameTitle.Dock = DockStyle.Top;
			this.labelFilenameTitle.FlatStyle = FlatStyle.System;
			this.labelFilenameTitle.Location = new Point(3, 0x73);
			this.labelFilenameTitle.Name = "labelFilenameTitle";
			this.labelFilenameTitle.Size = new Size(0x204, 0x18);
			this.labelFilenameTitle.TabIndex = 7;
			this.labelFilenameTitle.Text = "Filename";
			this.labelFilenameTitle.TextAlign = ContentAlignment.MiddleCenter;
			this.labelGraphTitle.Dock = DockStyle.Top;
			this.labelGraphTitle.FlatStyle = FlatStyle.System;
			this.labelGraphTitle.Location = new Point(3, 0x10);
			this.labelGraphTitle.Name = "labelGraphTitle";
			this.labelGraphTitle.Size = new Size(0x204, 0x18);
			this.labelGraphTitle.TabIndex = 8;
			this.labelGraphTitle.Text = "Graph Title";
			this.labelGraphTitle.TextAlign = ContentAlignment.MiddleCenter;
			this.groupStartEndMid.Controls.Add(this.trackEnd);
			this.groupStartEndMid.Controls.Add(this.trackStart);
			this.groupStartEndMid.Dock = DockStyle.Fill;
			this.groupStartEndMid.FlatStyle = FlatStyle.System;
			this.groupStartEndMid.Location = new Point(0, 0x30);
			this.groupStartEndMid.Name = "groupStartEndMid";
			this.groupStartEndMid.Size = new Size(0x20a, 110);
			this.groupStartEndMid.TabIndex = 15;
			this.groupStartEndMid.TabStop = false;
			this.groupStartEndBottom.Controls.Add(this.labelEnd);
			this.groupStartEndBottom.Controls.Add(this.labelEndTitle);
			this.groupStartEndBottom.Dock = DockStyle.Bottom;
			this.groupStartEndBottom.FlatStyle = FlatStyle.System;
			this.groupStartEndBottom.Location = new Point(0, 0x9e);
			this.groupStartEndBottom.Name = "groupStartEndBottom";
			this.groupStartEndBottom.Size = new Size(0x20a, 0x30);
			this.groupStartEndBottom.TabIndex = 0x18;
			this.groupStartEndBottom.TabStop = false;
			this.groupStartEndTop.Controls.Add(this.labelStart);
			this.groupStartEndTop.Controls.Add(this.labelStartTitle);
			this.groupStartEndTop.Dock = DockStyle.Top;
			this.groupStartEndTop.FlatStyle = FlatStyle.System;
			this.groupStartEndTop.Location = new Point(0, 0);
			this.groupStartEndTop.Name = "groupStartEndTop";
			this.groupStartEndTop.Size = new Size(0x20a, 0x30);
			this.groupStartEndTop.TabIndex = 0x17;
			this.groupStartEndTop.TabStop = false;
			this.groupInfoGraphTitle.FlatStyle = FlatStyle.System;
			this.groupInfoGraphTitle.Location = new Point(0, 0);
			this.groupInfoGraphTitle.Name = "groupInfoGraphTitle";
			this.groupInfoGraphTitle.Size = new Size(0x20a, 0x58);
			this.groupInfoGraphTitle.TabIndex = 0x10;
			this.groupInfoGraphTitle.TabStop = false;
			this.labelFilename.BackColor = SystemColors.Window;
			this.labelFilename.BorderStyle = BorderStyle.Fixed3D;
			this.labelFilename.Dock = DockStyle.Fill;
			this.labelFilename.FlatStyle = FlatStyle.System;
			this.labelFilename.Location = new Point(3, 0x8b);
			this.labelFilename.Name = "labelFilename";
			this.labelFilename.Size = new Size(0x204, 0x1f);
			this.labelFilename.TabIndex = 3;
			this.labelFilename.TextAlign = ContentAlignment.TopCenter;
			this.labelFilename.Click += new EventHandler(this.labelFilename_Click);
			this.groupInfoFilename.FlatStyle = FlatStyle.System;
			this.groupInfoFilename.Location = new Point(0, 0x90);
			this.groupInfoFilename.Name = "groupInfoFilename";
			this.groupInfoFilename.Size = new Size(0x204, 4);
			this.groupInfoFilename.TabIndex = 0x17;
			this.groupInfoFilename.TabStop = false;
			this.buttonFilename.Dock = DockStyle.Bottom;
			this.buttonFilename.FlatStyle = FlatStyle.Popup;
			this.buttonFilename.ImageAlign = ContentAlignment.MiddleRight;
			this.buttonFilename.ImageIndex = 0;
			this.buttonFilename.ImageList = this.imageList1;
			this.buttonFilename.Location = new Point(3, 0xab);
			this.buttonFilename.Name = "buttonFilename";
			this.buttonFilename.Size = new Size(0x204, 0x20);
			this.buttonFilename.TabIndex = 0x13;
			this.buttonFilename.Visible = false;
			this.buttonFilename.Click += new EventHandler(this.buttonFilename_Click);
			this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
			this.imageList1.ImageSize = new Size(0x18, 0x18);
			this.imageList1.ImageStream = (ImageListStreamer) manager.GetObject("imageList1.ImageStream");
			this.imageList1.TransparentColor = Color.Magenta;
			this.groupInfoSubTitle.FlatStyle = FlatStyle.System;
			this.groupInfoSubTitle.Location = new Point(8, 0x88);
			this.groupInfoSubTitle.Name = "groupInfoSubTitle";
			this.groupInfoSubTitle.Size = new Size(0x204, 4);
			this.groupInfoSubTitle.TabIndex = 0x16;
			this.groupInfoSubTitle.TabStop = false;
			this.textSubTitle.AutoSize = false;
			this.textSubTitle.Dock = DockStyle.Top;
			this.textSubTitle.Location = new Point(3, 90);
			this.textSubTitle.Name = "textSubTitle";
			this.textSubTitle.Size = new Size(0x204, 0x18);
			this.textSubTitle.TabIndex = 2;
			this.textSubTitle.Text = "";
			this.textSubTitle.TextAlign = HorizontalAlignment.Center;
			this.textSubTitle.TextChanged += new EventHandler(this.textSubTitle_TextChanged);
			this.labelSubTitle.Dock = DockStyle.Top;
			this.labelSubTitle.FlatStyle = FlatStyle.System;
			this.labelSubTitle.Location = new Point(3, 0x42);
			this.labelSubTitle.Name = "labelSubTitle";
			this.labelSubTitle.Size = new Size(0x204, 0x18);
			this.labelSubTitle.TabIndex = 11;
			this.labelSubTitle.Text = "Sub-Title";
			this.labelSubTitle.TextAlign = ContentAlignment.MiddleCenter;
			this.textGraphTitle.AutoSize = false;
			this.textGraphTitle.Dock = DockStyle.Top;
			this.textGraphTitle.Location = new Point(3, 40);
			this.textGraphTitle.Name = "textGraphTitle";
			this.textGraphTitle.Size = new Size(0x204, 0x18);
			this.textGraphTitle.TabIndex = 1;
			this.textGraphTitle.Text = "";
			this.textGraphTitle.TextAlign = HorizontalAlignment.Center;
			this.textGraphTitle.TextChanged += new EventHandler(this.textGraphTitle_TextChanged);
			this.panelStartEnd.AutoScroll = true;
			this.panelStartEnd.Controls.Add(this.groupStartEndMid);
			this.panelStartEnd.Controls.Add(this.groupStartEndTop);
			this.panelStartEnd.Controls.Add(this.groupStartEndBottom);
			this.panelStartEnd.Dock = DockStyle.Fill;
			this.panelStartEnd.Location = new Point(0, 0);
			this.panelStartEnd.Name = "panelStartEnd";
			this.panelStartEnd.Size = new Size(0x20a, 0xce);
			this.panelStartEnd.TabIndex = 0x11;
			this.panelInfo.AutoScroll = true;
			this.panelInfo.Controls.Add(this.groupInfo);
			this.panelInfo.Dock = DockStyle.Fill;
			this.panelInfo.Location = new Point(0, 0);
			this.panelInfo.Name = "panelInfo";
			this.panelInfo.Size = new Size(0x20a, 0xce);
			this.panelInfo.TabIndex = 0x12;
			this.groupInfo.Controls.Add(this.labelFilename);
			this.groupInfo.Controls.Add(this.groupInfoSpacer3);
			this.groupInfo.Controls.Add(this.buttonFilename);
			this.groupInfo.Controls.Add(this.labelFilenameTitle);
			this.groupInfo.Controls.Add(this.groupInfoSpacer2);
			this.groupInfo.Controls.Add(this.textSubTitle);
			this.groupInfo.Controls.Add(this.labelSubTitle);
			this.groupInfo.Controls.Add(this.groupInfoSpacer1);
			this.groupInfo.Controls.Add(this.textGraphTitle);
			this.groupInfo.Controls.Add(this.labelGraphTitle);
			this.groupInfo.Dock = DockStyle.Fill;
			this.groupInfo.FlatStyle = FlatStyle.System;
			this.groupInfo.Location = new Point(0, 0);
			this.groupInfo.Name = "groupInfo";
			this.groupInfo.Size = new Size(0x20a, 0xce);
			this.groupInfo.TabIndex = 0;
			this.groupInfo.TabStop = false;
			this.groupInfoSpacer3.Dock = DockStyle.Bottom;
			this.groupInfoSpacer3.FlatStyle = FlatStyle.System;
			this.groupInfoSpacer3.Location = new Point(3, 170);
			this.groupInfoSpacer3.Name = "groupInfoSpacer3";
			this.groupInfoSpacer3.Size = new Size(0x204, 2);
			this.groupInfoSpacer3.TabIndex = 1;
			this.groupInfoSpacer3.TabStop = false;
			this.groupInfoSpacer2.Dock = DockStyle.Top;
			this.groupInfoSpacer2.FlatStyle = FlatStyle.System;
			this.groupInfoSpacer2.Location = new Point(3, 0x72);
			this.groupInfoSpacer2.Name = "groupInfoSpacer2";
			this.groupInfoSpacer2.Size = new Size(0x204, 2);
			this.groupInfoSpacer2.TabIndex = 0;
			this.groupInfoSpacer2.TabStop = false;
			this.groupInfoSpacer1.Dock = DockStyle.Top;
			this.groupInfoSpacer1.FlatStyle = FlatStyle.System;
			this.groupInfoSpacer1.Location = new Point(3, 0x40);
			this.groupInfoSpacer1.Name = "groupInfoSpacer1";
			this.groupInfoSpacer1.Size = new Size(0x204, 2);
			this.groupInfoSpacer1.TabIndex = 0x15;
			this.groupInfoSpacer1.TabStop = false;
			this.BackColor = SystemColors.Control;
			this.Controls.Add(this.panelInfo);
			this.Controls.Add(this.panelStartEnd);
			this.helpPro.SetHelpKeyword(this, "Logger.htm");
			this.helpPro.SetHelpNavigator(this, HelpNavigator.Topic);
			this.Name = "BackupSettingsUC";
			this.helpPro.SetShowHelp(this, true);
			base.Size = new Size(0x20a, 0xce);
			base.TabIndexChanged += new EventHandler(this.BackupSettingsUC_TabIndexChanged);
			base.Load += new EventHandler(this.BackupSettingsUC_Load);
			this.trackStart.EndInit();
			this.trackEnd.EndInit();
			this.groupStartEndMid.ResumeLayout(false);
			this.groupStartEndBottom.ResumeLayout(false);
			this.groupStartEndTop.ResumeLayout(false);
			this.panelStartEnd.ResumeLayout(false);
			this.panelInfo.ResumeLayout(false);
			this.groupInfo.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// A TabIndex of 1 shows the start and end time panel; any other value shows the title and
		/// filename panel.
		/// </summary>
		private void BackupSettingsUC_TabIndexChanged(object sender, EventArgs e)
		{
			try
			{
				int tabIndex = base.TabIndex;
				if (tabIndex == 1)
				{
					this.panelStartEnd.Visible = true;
					this.panelInfo.Visible = false;
				}
				else
				{
					this.panelInfo.Visible = true;
					this.panelStartEnd.Visible = false;
				}
			}
			catch (Exception exception)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgBox, true, false);
			}
		}

		/// <summary>
		/// Returns the sample count between the two sliders, which is the tick difference times
		/// PointsModifier; for example ticks 600 to 1800 with a modifier of 1 give 1200. If an
		/// error occurs, it returns 0 after showing it.
		/// </summary>
		public double GetSamplesSelected()
		{
			double num = 0.0;
			try
			{
				int num2 = this.trackEnd.Value - this.trackStart.Value;
				num = Convert.ToDouble(num2) * Convert.ToDouble(this.PointsModifier);
			}
			catch (Exception exception)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgBox, true, false);
			}
			return num;
		}

		/// <summary>
		/// Keeps GraphTitle in step with every edit, so callers can read it without touching the
		/// TextBox.
		/// </summary>
		private void textGraphTitle_TextChanged(object sender, EventArgs e)
		{
			try
			{
				this.GraphTitle = this.textGraphTitle.Text;
			}
			catch (Exception exception)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgBox, true, false);
			}
		}

		/// <summary>
		/// Keeps SubTitle in step with every edit, in the same way.
		/// </summary>
		private void textSubTitle_TextChanged(object sender, EventArgs e)
		{
			try
			{
				this.SubTitle = this.textSubTitle.Text;
			}
			catch (Exception exception)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgBox, true, false);
			}
		}

		/// <summary>
		/// EndTime is the base start time plus the sample rate times the tick times PointsModifier,
		/// in seconds; for example tick 900 at 2 s gives 30 minutes after the start. The label
		/// shows this time in local time.
		/// </summary>
		private void trackEnd_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				DateTime dateTime = (DateTime) this.trackStart.Tag;
				double num = (double) this.trackEnd.Tag;
				this.EndTime = dateTime.AddSeconds((num * Convert.ToDouble(this.trackEnd.Value)) * ((double) this.PointsModifier));
				this.labelEnd.Text = this.EndTime.ToLocalTime().ToLongDateString() + " " + this.EndTime.ToLocalTime().ToLongTimeString();
			}
			catch (Exception exception)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgBox, true, false);
			}
		}

		/// <summary>
		/// StartTime uses the same tick-to-time rule as trackEnd_ValueChanged, measured from the
		/// base start time stored in trackStart.Tag.
		/// </summary>
		private void trackStart_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				DateTime dateTime = (DateTime) this.trackStart.Tag;
				double num = (double) this.trackEnd.Tag;
				this.StartTime = dateTime.AddSeconds((num * Convert.ToDouble(this.trackStart.Value)) * ((double) this.PointsModifier));
				this.labelStart.Text = this.StartTime.ToLocalTime().ToLongDateString() + " " + this.StartTime.ToLocalTime().ToLongTimeString();
			}
			catch (Exception exception)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exception, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MsgBox, true, false);
			}
		}

		public int BackupSettingsIndex
		{
			get
			{
				return this.m_BackupSettingsIndex;
			}
			set
			{
				this.m_BackupSettingsIndex = value;
			}
		}

		public string Connection
		{
			get
			{
				return this.m_Connection;
			}
			set
			{
				this.m_Connection = value;
			}
		}

		public DateTime EndTime
		{
			get
			{
				return this.m_EndTime;
			}
			set
			{
				this.m_EndTime = value;
			}
		}

		public int ExtraInfoIndex
		{
			get
			{
				return this.m_ExtraInfoIndex;
			}
			set
			{
				this.m_ExtraInfoIndex = value;
			}
		}

		public string Filename
		{
			get
			{
				return this.m_Filename;
			}
			set
			{
				this.m_Filename = value;
			}
		}

		public string GraphTitle
		{
			get
			{
				return this.m_GraphTitle;
			}
			set
			{
				this.m_GraphTitle = value;
			}
		}

		public char[] InvalidBackupChars
		{
			get
			{
				return this.m_InvalidBackupChars;
			}
			set
			{
				this.m_InvalidBackupChars = value;
			}
		}

		public string Logger
		{
			get
			{
				return this.m_Logger;
			}
			set
			{
				this.m_Logger = value;
			}
		}

		/// <summary>
		/// The slider handlers and GetSamplesSelected all multiply by this value, so changing it
		/// after Init changes how ticks map to samples and times.
		/// </summary>
		public int PointsModifier
		{
			get
			{
				return this.m_PointsModifier;
			}
			set
			{
				this.m_PointsModifier = value;
			}
		}

		public DateTime StartTime
		{
			get
			{
				return this.m_StartTime;
			}
			set
			{
				this.m_StartTime = value;
			}
		}

		public string SubTitle
		{
			get
			{
				return this.m_SubTitle;
			}
			set
			{
				this.m_SubTitle = value;
			}
		}
	}
}
