/*
 * A modal dialog that edits one setting, or a group of check-list settings, passed in as an
 * ArrayList of EntryInfo records. On load, the first record's Control value decides which single
 * input is shown: a combo box of text options, a combo box of indexed options, a pair of lists for
 * building a capped list of connected logger names, a checked driver list, a reorderable check
 * list, or a plain text box. Event handlers keep the arrow images and the tooltips in step with
 * the selection while the user edits. The public ProcessInputs method reads the visible control
 * back into the records and replaces EntryList only when it produced one record per input record.
 * For the dual-list case it also saves newly typed logger names through the Site singleton.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

using System.IO;
using System.Text;
using System.Resources;

using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRDrivers;

namespace ACR.PRIVONO.Sites
{
	/// <summary>
	/// Summary description for SiteInput.
	/// </summary>
	public class SiteInput : System.Windows.Forms.Form
	{
		/// <summary>
		/// Container owned by the form; it holds toolTip1 and is released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureTop;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Panel panelCenter;
		private System.Windows.Forms.TextBox textInput;
		private System.Windows.Forms.Label labelPrompt;
		private System.Windows.Forms.ComboBox comboInput;
		private System.Windows.Forms.CheckedListBox checkedInput;
		private System.Windows.Forms.PictureBox pictureUp;
		private System.Windows.Forms.PictureBox pictureDown;
		private System.Windows.Forms.PictureBox pictureUpOver;
		private System.Windows.Forms.PictureBox pictureUpOff;
		private System.Windows.Forms.PictureBox pictureMinimizeOver;
		private System.Windows.Forms.PictureBox pictureMinimizeOff;
		private System.Windows.Forms.PictureBox pictureDownOver;
		private System.Windows.Forms.PictureBox pictureDownOff;
		private System.Windows.Forms.ListBox listLeft;
		private System.Windows.Forms.ListBox listRight;
		private System.Windows.Forms.PictureBox pictureRight;
		private System.Windows.Forms.PictureBox pictureLeft;
		private System.Windows.Forms.TextBox textCenter;
		private System.Windows.Forms.PictureBox pictureRightOff;
		private System.Windows.Forms.PictureBox pictureRightOver;
		private System.Windows.Forms.PictureBox pictureLeftOff;
		private System.Windows.Forms.HelpProvider helpPro;
		private System.Windows.Forms.Label labelCenter;
		private System.Windows.Forms.Label labelLeft;
		private System.Windows.Forms.Label labelRight;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.PictureBox pictureLeftOver;
		private System.Windows.Forms.ToolTip toolTip1;

		string m_CellDefault = "";
		/// <summary>
		/// The EntryInfo records being edited. Element 0 decides the control shown and how
		/// ProcessInputs reads it back. ProcessInputs may swap in a new ArrayList, so callers
		/// should read the result through EntryList.
		/// </summary>
		ArrayList m_EntryList = new ArrayList();
		/// <summary>
		/// Maps each logger name shown in listLeft (logger[1] from InfoLoggerList) to logger[0].
		/// ToggleToolTips shows that value as the tooltip for both lists.
		/// </summary>
		Hashtable m_HashLeftLoggers = new Hashtable();
		/// <summary>
		/// Keys are the connected names parsed from the entry Value at load. A key's value is
		/// filled with logger[0] when the same name appears in the family's logger list.
		/// </summary>
		Hashtable m_HashRightLoggers = new Hashtable();
		/// <summary>
		/// Tab, line feed and carriage return. textInput's key filter rejects these, and so do
		/// ProcessInputs and ToggleLeftRight when they are not checking a connected logger name.
		/// </summary>
		char[] m_InvalidSiteInputChars = {Convert.ToChar("\t"), Convert.ToChar("\n"), Convert.ToChar("\r")};
		/// <summary>
		/// Read only in SiteInput_Load, where it decides whether the Delete button
		/// (DialogResult.Abort) is visible.
		/// </summary>
		bool m_IsDelete = false;
		/// <summary>
		/// This value and the three limits below are set by SetBoxLimits from the Options of a
		/// text-box entry.
		/// </summary>
		bool m_IsIntegerText = false;
		int m_MaxInput = Int32.MaxValue;
		int m_MaxLength = 30; // site and location variables can only be 30 chars in Create New ...dbf file [24 July 2007]
		int m_MinInput = Int32.MinValue;
		/// <summary>
		/// In the check-list cases, the row whose TagName matches this value, ignoring case, starts
		/// out selected.
		/// </summary>
		string m_SelectedSortItem = "";

		/// <summary>
		/// InitializeComponent must run first, because LoadResources reads the controls' Name and
		/// Text and ConfigureHelp writes to helpPro.
		/// </summary>
		public SiteInput(ArrayList entryList, string selectedSortItem)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// local variables
			EntryList = entryList;
			SelectedSortItem = selectedSortItem;

			// load external resource strings
			LoadResources();

			// setup help file configuration
			ConfigureHelp("TRS2.chm");
		}

		public SiteInput(ArrayList entryList, string selectedSortItem, bool isDelete)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// local variables
			EntryList = entryList;
			SelectedSortItem = selectedSortItem;

			// load external resource strings
			LoadResources();

			// setup help file configuration
			ConfigureHelp("TRS2.chm");

			// Setting IsDelete after the shared setup still works, because it is only read when
			// the Load event fires.
			IsDelete = isDelete;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds every input control hidden. The *Over and *Off picture boxes are never shown;
		/// they only store the lit and dim images that are copied into pictureUp, pictureDown,
		/// pictureLeft and pictureRight. Each bottom button has a DialogResult (OK, Retry for
		/// Apply, Cancel, Abort for Delete), so clicking one closes the modal dialog with that
		/// result.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SiteInput));
			this.pictureTop = new System.Windows.Forms.PictureBox();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.panelCenter = new System.Windows.Forms.Panel();
			this.pictureUp = new System.Windows.Forms.PictureBox();
			this.pictureDown = new System.Windows.Forms.PictureBox();
			this.listRight = new System.Windows.Forms.ListBox();
			this.listLeft = new System.Windows.Forms.ListBox();
			this.labelRight = new System.Windows.Forms.Label();
			this.labelLeft = new System.Windows.Forms.Label();
			this.labelCenter = new System.Windows.Forms.Label();
			this.pictureRightOff = new System.Windows.Forms.PictureBox();
			this.pictureRightOver = new System.Windows.Forms.PictureBox();
			this.pictureLeftOff = new System.Windows.Forms.PictureBox();
			this.pictureLeftOver = new System.Windows.Forms.PictureBox();
			this.pictureLeft = new System.Windows.Forms.PictureBox();
			this.pictureRight = new System.Windows.Forms.PictureBox();
			this.textCenter = new System.Windows.Forms.TextBox();
			this.pictureDownOff = new System.Windows.Forms.PictureBox();
			this.pictureDownOver = new System.Windows.Forms.PictureBox();
			this.pictureMinimizeOff = new System.Windows.Forms.PictureBox();
			this.pictureMinimizeOver = new System.Windows.Forms.PictureBox();
			this.pictureUpOff = new System.Windows.Forms.PictureBox();
			this.pictureUpOver = new System.Windows.Forms.PictureBox();
			this.comboInput = new System.Windows.Forms.ComboBox();
			this.labelPrompt = new System.Windows.Forms.Label();
			this.textInput = new System.Windows.Forms.TextBox();
			this.checkedInput = new System.Windows.Forms.CheckedListBox();
			this.helpPro = new System.Windows.Forms.HelpProvider();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panelBottom.SuspendLayout();
			this.panelCenter.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureTop
			// 
			this.pictureTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureTop.Image")));
			this.pictureTop.Location = new System.Drawing.Point(0, 0);
			this.pictureTop.Name = "pictureTop";
			this.pictureTop.Size = new System.Drawing.Size(436, 15);
			this.pictureTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureTop.TabIndex = 2;
			this.pictureTop.TabStop = false;
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.buttonDelete);
			this.panelBottom.Controls.Add(this.buttonCancel);
			this.panelBottom.Controls.Add(this.buttonApply);
			this.panelBottom.Controls.Add(this.buttonOK);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 162);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(436, 40);
			this.panelBottom.TabIndex = 3;
			// 
			// buttonDelete
			// 
			this.buttonDelete.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonDelete.Location = new System.Drawing.Point(16, 9);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.TabIndex = 4;
			this.buttonDelete.Text = "&Delete";
			this.buttonDelete.Visible = false;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(352, 8);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "&Cancel";
			// 
			// buttonApply
			// 
			this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.buttonApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonApply.Location = new System.Drawing.Point(264, 8);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.TabIndex = 1;
			this.buttonApply.Text = "&Apply";
			this.buttonApply.Visible = false;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(176, 8);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "&OK";
			// 
			// panelCenter
			// 
			this.panelCenter.AutoScroll = true;
			this.panelCenter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelCenter.Controls.Add(this.pictureUp);
			this.panelCenter.Controls.Add(this.pictureDown);
			this.panelCenter.Controls.Add(this.listRight);
			this.panelCenter.Controls.Add(this.listLeft);
			this.panelCenter.Controls.Add(this.labelRight);
			this.panelCenter.Controls.Add(this.labelLeft);
			this.panelCenter.Controls.Add(this.labelCenter);
			this.panelCenter.Controls.Add(this.pictureRightOff);
			this.panelCenter.Controls.Add(this.pictureRightOver);
			this.panelCenter.Controls.Add(this.pictureLeftOff);
			this.panelCenter.Controls.Add(this.pictureLeftOver);
			this.panelCenter.Controls.Add(this.pictureLeft);
			this.panelCenter.Controls.Add(this.pictureRight);
			this.panelCenter.Controls.Add(this.textCenter);
			this.panelCenter.Controls.Add(this.pictureDownOff);
			this.panelCenter.Controls.Add(this.pictureDownOver);
			this.panelCenter.Controls.Add(this.pictureMinimizeOff);
			this.panelCenter.Controls.Add(this.pictureMinimizeOver);
			this.panelCenter.Controls.Add(this.pictureUpOff);
			this.panelCenter.Controls.Add(this.pictureUpOver);
			this.panelCenter.Controls.Add(this.comboInput);
			this.panelCenter.Controls.Add(this.labelPrompt);
			this.panelCenter.Controls.Add(this.textInput);
			this.panelCenter.Controls.Add(this.checkedInput);
			this.panelCenter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelCenter.Location = new System.Drawing.Point(0, 15);
			this.panelCenter.Name = "panelCenter";
			this.panelCenter.Size = new System.Drawing.Size(436, 147);
			this.panelCenter.TabIndex = 4;
			// 
			// pictureUp
			// 
			this.pictureUp.Image = ((System.Drawing.Image)(resources.GetObject("pictureUp.Image")));
			this.pictureUp.Location = new System.Drawing.Point(400, 52);
			this.pictureUp.Name = "pictureUp";
			this.pictureUp.Size = new System.Drawing.Size(16, 16);
			this.pictureUp.TabIndex = 13;
			this.pictureUp.TabStop = false;
			this.pictureUp.Visible = false;
			this.pictureUp.Click += new System.EventHandler(this.pictureUp_Click);
			// 
			// pictureDown
			// 
			this.pictureDown.Image = ((System.Drawing.Image)(resources.GetObject("pictureDown.Image")));
			this.pictureDown.Location = new System.Drawing.Point(400, 80);
			this.pictureDown.Name = "pictureDown";
			this.pictureDown.Size = new System.Drawing.Size(16, 16);
			this.pictureDown.TabIndex = 14;
			this.pictureDown.TabStop = false;
			this.pictureDown.Visible = false;
			this.pictureDown.Click += new System.EventHandler(this.pictureDown_Click);
			// 
			// listRight
			// 
			this.listRight.Location = new System.Drawing.Point(248, 112);
			this.listRight.Name = "listRight";
			this.listRight.Size = new System.Drawing.Size(176, 17);
			this.listRight.TabIndex = 16;
			this.listRight.Visible = false;
			this.listRight.SelectedIndexChanged += new System.EventHandler(this.listRight_SelectedIndexChanged);
			// 
			// listLeft
			// 
			this.listLeft.Location = new System.Drawing.Point(8, 112);
			this.listLeft.Name = "listLeft";
			this.listLeft.Size = new System.Drawing.Size(176, 17);
			this.listLeft.TabIndex = 15;
			this.listLeft.Visible = false;
			this.listLeft.SelectedIndexChanged += new System.EventHandler(this.listLeft_SelectedIndexChanged);
			// 
			// labelRight
			// 
			this.labelRight.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelRight.Location = new System.Drawing.Point(256, 72);
			this.labelRight.Name = "labelRight";
			this.labelRight.Size = new System.Drawing.Size(168, 32);
			this.labelRight.TabIndex = 26;
			this.labelRight.Text = "Network Loggers";
			this.labelRight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelRight.Visible = false;
			// 
			// labelLeft
			// 
			this.labelLeft.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelLeft.Location = new System.Drawing.Point(8, 72);
			this.labelLeft.Name = "labelLeft";
			this.labelLeft.Size = new System.Drawing.Size(168, 32);
			this.labelLeft.TabIndex = 25;
			this.labelLeft.Text = "Databased Loggers";
			this.labelLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelLeft.Visible = false;
			// 
			// labelCenter
			// 
			this.labelCenter.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelCenter.Location = new System.Drawing.Point(8, 48);
			this.labelCenter.Name = "labelCenter";
			this.labelCenter.Size = new System.Drawing.Size(208, 20);
			this.labelCenter.TabIndex = 24;
			this.labelCenter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelCenter.Visible = false;
			// 
			// pictureRightOff
			// 
			this.pictureRightOff.Image = ((System.Drawing.Image)(resources.GetObject("pictureRightOff.Image")));
			this.pictureRightOff.Location = new System.Drawing.Point(264, 0);
			this.pictureRightOff.Name = "pictureRightOff";
			this.pictureRightOff.Size = new System.Drawing.Size(16, 16);
			this.pictureRightOff.TabIndex = 23;
			this.pictureRightOff.TabStop = false;
			this.pictureRightOff.Visible = false;
			// 
			// pictureRightOver
			// 
			this.pictureRightOver.Image = ((System.Drawing.Image)(resources.GetObject("pictureRightOver.Image")));
			this.pictureRightOver.Location = new System.Drawing.Point(240, 0);
			this.pictureRightOver.Name = "pictureRightOver";
			this.pictureRightOver.Size = new System.Drawing.Size(16, 16);
			this.pictureRightOver.TabIndex = 22;
			this.pictureRightOver.TabStop = false;
			this.pictureRightOver.Visible = false;
			// 
			// pictureLeftOff
			// 
			this.pictureLeftOff.Image = ((System.Drawing.Image)(resources.GetObject("pictureLeftOff.Image")));
			this.pictureLeftOff.Location = new System.Drawing.Point(216, 0);
			this.pictureLeftOff.Name = "pictureLeftOff";
			this.pictureLeftOff.Size = new System.Drawing.Size(16, 16);
			this.pictureLeftOff.TabIndex = 21;
			this.pictureLeftOff.TabStop = false;
			this.pictureLeftOff.Visible = false;
			// 
			// pictureLeftOver
			// 
			this.pictureLeftOver.Image = ((System.Drawing.Image)(resources.GetObject("pictureLeftOver.Image")));
			this.pictureLeftOver.Location = new System.Drawing.Point(192, 0);
			this.pictureLeftOver.Name = "pictureLeftOver";
			this.pictureLeftOver.Size = new System.Drawing.Size(16, 16);
			this.pictureLeftOver.TabIndex = 20;
			this.pictureLeftOver.TabStop = false;
			this.pictureLeftOver.Visible = false;
			// 
			// pictureLeft
			// 
			this.pictureLeft.Image = ((System.Drawing.Image)(resources.GetObject("pictureLeft.Image")));
			this.pictureLeft.Location = new System.Drawing.Point(224, 120);
			this.pictureLeft.Name = "pictureLeft";
			this.pictureLeft.Size = new System.Drawing.Size(16, 16);
			this.pictureLeft.TabIndex = 19;
			this.pictureLeft.TabStop = false;
			this.pictureLeft.Visible = false;
			this.pictureLeft.Click += new System.EventHandler(this.pictureLeft_Click);
			// 
			// pictureRight
			// 
			this.pictureRight.Image = ((System.Drawing.Image)(resources.GetObject("pictureRight.Image")));
			this.pictureRight.Location = new System.Drawing.Point(192, 120);
			this.pictureRight.Name = "pictureRight";
			this.pictureRight.Size = new System.Drawing.Size(16, 16);
			this.pictureRight.TabIndex = 18;
			this.pictureRight.TabStop = false;
			this.pictureRight.Visible = false;
			this.pictureRight.Click += new System.EventHandler(this.pictureRight_Click);
			// 
			// textCenter
			// 
			this.textCenter.Location = new System.Drawing.Point(216, 48);
			this.textCenter.Name = "textCenter";
			this.textCenter.Size = new System.Drawing.Size(208, 20);
			this.textCenter.TabIndex = 17;
			this.textCenter.Text = "";
			this.textCenter.Visible = false;
			this.textCenter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textCenter_KeyPress);
			this.textCenter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textCenter_KeyUp);
			// 
			// pictureDownOff
			// 
			this.pictureDownOff.Image = ((System.Drawing.Image)(resources.GetObject("pictureDownOff.Image")));
			this.pictureDownOff.Location = new System.Drawing.Point(168, 0);
			this.pictureDownOff.Name = "pictureDownOff";
			this.pictureDownOff.Size = new System.Drawing.Size(16, 16);
			this.pictureDownOff.TabIndex = 12;
			this.pictureDownOff.TabStop = false;
			this.pictureDownOff.Visible = false;
			// 
			// pictureDownOver
			// 
			this.pictureDownOver.Image = ((System.Drawing.Image)(resources.GetObject("pictureDownOver.Image")));
			this.pictureDownOver.Location = new System.Drawing.Point(144, 0);
			this.pictureDownOver.Name = "pictureDownOver";
			this.pictureDownOver.Size = new System.Drawing.Size(16, 16);
			this.pictureDownOver.TabIndex = 11;
			this.pictureDownOver.TabStop = false;
			this.pictureDownOver.Visible = false;
			// 
			// pictureMinimizeOff
			// 
			this.pictureMinimizeOff.Image = ((System.Drawing.Image)(resources.GetObject("pictureMinimizeOff.Image")));
			this.pictureMinimizeOff.Location = new System.Drawing.Point(120, 0);
			this.pictureMinimizeOff.Name = "pictureMinimizeOff";
			this.pictureMinimizeOff.Size = new System.Drawing.Size(16, 16);
			this.pictureMinimizeOff.TabIndex = 10;
			this.pictureMinimizeOff.TabStop = false;
			this.pictureMinimizeOff.Visible = false;
			// 
			// pictureMinimizeOver
			// 
			this.pictureMinimizeOver.Image = ((System.Drawing.Image)(resources.GetObject("pictureMinimizeOver.Image")));
			this.pictureMinimizeOver.Location = new System.Drawing.Point(96, 0);
			this.pictureMinimizeOver.Name = "pictureMinimizeOver";
			this.pictureMinimizeOver.Size = new System.Drawing.Size(16, 16);
			this.pictureMinimizeOver.TabIndex = 9;
			this.pictureMinimizeOver.TabStop = false;
			this.pictureMinimizeOver.Visible = false;
			// 
			// pictureUpOff
			// 
			this.pictureUpOff.Image = ((System.Drawing.Image)(resources.GetObject("pictureUpOff.Image")));
			this.pictureUpOff.Location = new System.Drawing.Point(72, 0);
			this.pictureUpOff.Name = "pictureUpOff";
			this.pictureUpOff.Size = new System.Drawing.Size(16, 16);
			this.pictureUpOff.TabIndex = 8;
			this.pictureUpOff.TabStop = false;
			this.pictureUpOff.Visible = false;
			// 
			// pictureUpOver
			// 
			this.pictureUpOver.Image = ((System.Drawing.Image)(resources.GetObject("pictureUpOver.Image")));
			this.pictureUpOver.Location = new System.Drawing.Point(48, 0);
			this.pictureUpOver.Name = "pictureUpOver";
			this.pictureUpOver.Size = new System.Drawing.Size(16, 16);
			this.pictureUpOver.TabIndex = 7;
			this.pictureUpOver.TabStop = false;
			this.pictureUpOver.Visible = false;
			// 
			// comboInput
			// 
			this.comboInput.Location = new System.Drawing.Point(16, 56);
			this.comboInput.Name = "comboInput";
			this.comboInput.Size = new System.Drawing.Size(400, 21);
			this.comboInput.TabIndex = 2;
			this.comboInput.Visible = false;
			// 
			// labelPrompt
			// 
			this.labelPrompt.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelPrompt.Location = new System.Drawing.Point(8, 8);
			this.labelPrompt.Name = "labelPrompt";
			this.labelPrompt.Size = new System.Drawing.Size(416, 32);
			this.labelPrompt.TabIndex = 1;
			this.labelPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// textInput
			// 
			this.textInput.Location = new System.Drawing.Point(8, 56);
			this.textInput.Name = "textInput";
			this.textInput.Size = new System.Drawing.Size(416, 20);
			this.textInput.TabIndex = 0;
			this.textInput.Text = "";
			this.textInput.Visible = false;
			this.textInput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textInput_KeyPress);
			// 
			// checkedInput
			// 
			this.checkedInput.Location = new System.Drawing.Point(8, 40);
			this.checkedInput.Name = "checkedInput";
			this.checkedInput.Size = new System.Drawing.Size(392, 94);
			this.checkedInput.TabIndex = 3;
			this.checkedInput.Visible = false;
			this.checkedInput.SelectedIndexChanged += new System.EventHandler(this.checkedInput_SelectedIndexChanged);
			// 
			// SiteInput
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(436, 202);
			this.ControlBox = false;
			this.Controls.Add(this.panelCenter);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.pictureTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.helpPro.SetHelpKeyword(this, "introductiontouserinterface.htm");
			this.helpPro.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SiteInput";
			this.helpPro.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Site Input";
			this.Load += new System.EventHandler(this.SiteInput_Load);
			this.panelBottom.ResumeLayout(false);
			this.panelCenter.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Configures the dialog for the first entry. Any exception, such as a non-numeric Options
		/// or Value where a number is expected, is reported and stops the remaining setup, so the
		/// chosen control may stay hidden.
		/// </summary>
		private void SiteInput_Load(object sender, System.EventArgs e)
		{
			try
			{
				// assume we're either on Prefs UI or Mapping UI which have two different Apply buttons locations
				buttonOK.Left = buttonApply.Left;
				// Delete is shown only for dialogs built with isDelete true; Apply stays hidden.
				buttonDelete.Visible = IsDelete;

				EntryInfo entryInfo = new EntryInfo();
				// With an empty EntryList nothing below runs: only the prompt area and the
				// resource title are shown.
				if(EntryList.Count > 0)
				{
					entryInfo = (EntryInfo)EntryList[0];

					// set default modal invisible controls
					textInput.Visible = false;
					// Everything is hidden first, so the case chosen below alone decides what
					// becomes visible.
					comboInput.Visible = false;
					checkedInput.Visible = false;
					pictureUp.Visible = false;
					pictureDown.Visible = false;
					listLeft.Visible = false;
					listRight.Visible = false;
					labelLeft.Visible = false;
					labelRight.Visible = false;
					labelCenter.Visible = false;
					textCenter.Visible = false;
					pictureLeft.Visible = false;
					pictureRight.Visible = false;

					// set all controls to input data specifics
					this.Text = entryInfo.Header;
					// The entry Header replaces the resource title that LoadResources set.
					labelPrompt.Text = entryInfo.Prompt;

					// set specific items to modal visible controls and post behavior
					switch (entryInfo.Control)
					{
						// Options is a '|' list of texts, and the entry whose text equals Value,
						// ignoring case, is selected. Example: Options "Low|Medium|High" with
						// Value "medium" selects index 1. If several options match, the last one
						// wins. Empty Options leaves the combo hidden.
						case (int)SiteControl.ComboBox:
							if(entryInfo.Options.Length > 0)
							{
								string[] options = entryInfo.Options.Split('|');
								for(int x = 0; x <= options.GetUpperBound(0); x++)
								{
									comboInput.Items.Add(options[x]);
									if(options[x].ToUpper() == entryInfo.Value.ToUpper())
									{
										comboInput.SelectedIndex = x;
									}
								}
								comboInput.Visible = true;
							}
							break;
						// Value here is an option index, not text. Example: Options "A|B|C" with
						// Value "2" selects C. An index outside the list selects nothing, and
						// non-numeric Value throws inside the try block.
						case (int)SiteControl.PickList:
							if(entryInfo.Options.Length > 0)
							{
								string[] options = entryInfo.Options.Split('|');
								int tempPickListIndex = Convert.ToInt32(entryInfo.Value);
								for(int x = 0; x < options.Length; x++)
								{
									// do not show GPS device type within a project calibration equation if not Standard Field Scout logging driver
									if((entryInfo.TagName.ToUpper() == ACR.PRIVONO.Sites.Site.SiteSingleton.ScanOptionsSettingTag.ToUpper()) && (x > 1))
									{
										// For the scan-options tag the loop stops at x = 2, so
										// only the first two options are offered.
										break;
									}

									comboInput.Items.Add(options[x]);
									if(x == tempPickListIndex)
									{
										comboInput.SelectedIndex = x;
									}
								}
								comboInput.Visible = true;
							}
							break;
						// Options holds the maximum number of connected names, and Value holds the
						// current names separated by '|' or ','.
						case (int)SiteControl.DualList:
							int connectionMaximum = 0;
							HashLeftLoggers = new Hashtable();
							HashRightLoggers = new Hashtable();

							if(entryInfo.Options.Length > 0)
							{
								connectionMaximum = Convert.ToInt32(entryInfo.Options);
							}
							// The cap is stored in listRight.Tag; ToggleLeftRight and
							// ToggleLeftRightPictures cast it back to int. An empty Options gives
							// a cap of 0, which blocks every addition.
							listRight.Tag = connectionMaximum;

							if(entryInfo.Value.Length > 0)
							{
								// Rewriting '|' as ", " lets one split on ',' handle both
								// separators. Example: "A|B, C" becomes "A, B, C", which splits
								// and trims to A, B, C. With a cap of 2 only A and B are kept. A
								// trailing comma yields an empty name, which is also added if it
								// is within the cap.
								entryInfo.Value = entryInfo.Value.Replace("|", ", ");
								string[] rightLoggerInitializeInformation = entryInfo.Value.Split(',');
								for(int z = 0; z < rightLoggerInitializeInformation.Length; z++)
								{
									rightLoggerInitializeInformation[z] = rightLoggerInitializeInformation[z].Trim();
									if(connectionMaximum > z)
									{
										listRight.Items.Add(rightLoggerInitializeInformation[z]);
										// Hashtable.Add throws on a repeated key, so the same name
										// twice in Value ends the setup through the catch block.
										HashRightLoggers.Add(rightLoggerInitializeInformation[z], "");
									}
								}
							}

							string tagName = entryInfo.TagName;
							// "NetworkList" is 11 characters. Removing it leaves the family tag,
							// for example "NetworkListABC" gives "ABC", which is passed to the
							// family-name and logger-list lookups.
							if(tagName.ToUpper().StartsWith("NetworkList".ToUpper()) && tagName.Length > 11)
							{
								ArrayList loggerList = new ArrayList();
								tagName = tagName.Remove(0, 11);
								// The family name plus a space becomes the prefix that
								// ToggleLeftRight puts in front of every typed name.
								labelCenter.Text = ACR.PRIVONO.Sites.Site.SiteSingleton.GetLoggerFamilyName(tagName) + " ";
								loggerList = ACR.PRIVONO.Sites.Site.SiteSingleton.InfoLoggerList(tagName);
								for(int m = 0; m < loggerList.Count; m++)
								{
									string[] logger = (string[])loggerList[m];
									if(logger != null && logger.GetUpperBound(0) >= 0)
									{
										listLeft.Items.Add(logger[1]);
										HashLeftLoggers.Add(logger[1], logger[0]);
										if(HashRightLoggers.ContainsKey(logger[1]))
										{
											HashRightLoggers[logger[1]] = logger[0];
										}
									}
								}
							}

							// Records how many names the left list started with; ProcessLoggers
							// saves the list only when it has grown past this count.
							listLeft.Tag = listLeft.Items.Count;
							ToggleLeftRightPictures();
							// Doubles the form height and moves the lists and arrows down by one
							// label height before the labels double in height. Each list becomes
							// 13 times its height: 17 + 17 * 12 = 221 pixels.
							this.Height += this.Height;
							listLeft.Top = listLeft.Top + labelLeft.Height;
							listRight.Top = listRight.Top + labelRight.Height;
							pictureLeft.Top = pictureLeft.Top + labelLeft.Height;
							pictureRight.Top = pictureRight.Top + labelRight.Height;
							labelLeft.Height = labelLeft.Height + labelLeft.Height;
							labelRight.Height = labelRight.Height + labelRight.Height;
							listLeft.Height = listLeft.Height + (listLeft.Height * 12);
							listRight.Height = listRight.Height + (listRight.Height * 12);
							listLeft.Visible = true;
							listRight.Visible = true;
							labelLeft.Visible = true;
							labelRight.Visible = true;
							labelCenter.Visible = true;
							textCenter.Visible = true;
							pictureLeft.Visible = true;
							pictureRight.Visible = true;
							break;
						// Options lists every driver, comma separated, and Value lists the checked
						// ones. Checked drivers are added first in Value order, then the unchecked
						// ones in Options order. Drivers outside the defaults list are left out,
						// and names in Value that are not in Options are ignored. A name listed
						// twice in Value is added twice.
						case (int)SiteControl.CheckDriversList:

							if(entryInfo.Options.Length > 0)
							{
								ArrayList rightList = new ArrayList();
								string[] allDrivers = entryInfo.Options.Split(',');
								
								if(entryInfo.Value.Length > 0)
								{
									string[] leftDrivers = entryInfo.Value.Split(',');
									for(int u = 0; u < leftDrivers.Length; u++)
									{
										leftDrivers[u] = leftDrivers[u].Trim();
										for(int v = 0; v < allDrivers.Length; v++)
										{
											// Options entries are trimmed here and again in the
											// second pass, so comparisons also work when Value is
											// empty and this loop never runs.
											allDrivers[v] = allDrivers[v].Trim();
											if(leftDrivers[u].ToUpper() == allDrivers[v].ToUpper())
											{
												if(!Preferences.PrefsSingleton.GetIsDriverInDefaultsList(leftDrivers[u]))
												{
													// A checked driver that is not in the defaults list
													// is dropped here. It also fails the defaults check
													// in the second pass, so it never appears.
													break;
												}
												string rawDriverName = leftDrivers[u];
												if(TRDriver.TRDriverSingleton.LoggerDriversHash.ContainsKey(rawDriverName))
												{
													// Rows show the value that LoggerDriversHash maps
													// the raw name to; ProcessInputs maps it back with
													// GetHashKeyFromValue.
													rawDriverName = (string)TRDriver.TRDriverSingleton.LoggerDriversHash[rawDriverName];
												}
												checkedInput.Items.Add(rawDriverName, true);
												// Stored in upper case so the second pass can skip
												// already added drivers with an ignore-case
												// comparison.
												rightList.Add(leftDrivers[u].ToUpper());
												break;
											}
										}
									}
								}

								for(int w = 0; w < allDrivers.Length; w++)
								{
									bool skipDriver = false;
									allDrivers[w] = allDrivers[w].Trim();
									for(int x = 0; x < rightList.Count; x++)
									{
										if(allDrivers[w].ToUpper() == ((string)rightList[x]))
										{
											skipDriver = true;
											break;
										}
									}

									if(!skipDriver && Preferences.PrefsSingleton.GetIsDriverInDefaultsList(allDrivers[w]))
									{
										string rawDriverName = allDrivers[w];
										if(TRDriver.TRDriverSingleton.LoggerDriversHash.ContainsKey(rawDriverName))
										{
											rawDriverName = (string)TRDriver.TRDriverSingleton.LoggerDriversHash[rawDriverName];
										}
										checkedInput.Items.Add(rawDriverName, false);
									}
								}
							}

							if(checkedInput.Items.Count > 0)
							{
								// Selecting the first row gives the arrow images a defined
								// starting state.
								checkedInput.SelectedIndex = 0;
							}

							checkedInput.Visible = true;
							pictureUp.Visible = true;
							pictureDown.Visible = true;
							ToggleUpDownPictures();
							break;
						// This case and the ten Control values after it all show every record in
						// EntryList, one row each, labelled with its TagName and checked when
						// Value converts to true. A Value such as "yes" makes Convert.ToBoolean
						// throw inside the try block.
						case (int)SiteControl.CheckList:
						case (int)SiteControl.CheckList + 1:
						case (int)SiteControl.CheckList + 2:
						case (int)SiteControl.CheckList + 3:
						case (int)SiteControl.CheckList + 4:
						case (int)SiteControl.CheckList + 5:
						case (int)SiteControl.CheckList + 6:
						case (int)SiteControl.CheckList + 7:
						case (int)SiteControl.CheckList + 8:
						case (int)SiteControl.CheckList + 9:
						case (int)SiteControl.CheckList + 10:
							bool eachDriverIsItemChecked = false;
							for(int y = 0; y < EntryList.Count; y++)
							{
								eachDriverIsItemChecked = false;
								entryInfo = (EntryInfo)EntryList[y];
								if((entryInfo.Value != null) && (Convert.ToBoolean(entryInfo.Value)))
								{
									eachDriverIsItemChecked = true;
								}
								checkedInput.Items.Add(entryInfo.TagName, eachDriverIsItemChecked);
								if(entryInfo.TagName.ToUpper() == SelectedSortItem.ToUpper())
								{
									// Rows are added in record order, so y is also the row index.
									checkedInput.SelectedIndex = y;
								}
							}
							checkedInput.Visible = true;
							pictureUp.Visible = true;
							pictureDown.Visible = true;
							ToggleUpDownPictures();
							break;
						// Plain text entry. Options, if given, is either "min|max" or a single
						// maximum length; see SetBoxLimits.
						default:
							if(entryInfo.Options != null)
							{
								if(entryInfo.Options.Length > 0)
								{
									SetBoxLimits(entryInfo.Options);
								}
							}
							textInput.Text = entryInfo.Value;
							textInput.Visible = true;
							break;
					}
				}
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Moves the selected check-list row up one place.
		/// </summary>
		private void pictureUp_Click(object sender, System.EventArgs e)
		{
			try
			{
				ToggleUpDown(true);
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Moves the selected check-list row down one place.
		/// </summary>
		private void pictureDown_Click(object sender, System.EventArgs e)
		{
			try
			{
				ToggleUpDown(false);
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Moves a row by inserting a copy of its text and removing the original. The check state
		/// is saved first, because the inserted copy starts unchecked. Example up from index 3:
		/// insert at 2, the original shifts to 4, remove 4, check and select 2. Example down from
		/// 3: insert at 5, remove 3, the copy shifts to 4, select 4. Changing SelectedIndex raises
		/// SelectedIndexChanged, which refreshes the arrow images.
		/// </summary>
		private void ToggleUpDown(bool toggleUp)
		{
			try
			{
				int itemIndex = 0;
				bool isItemChecked = false;
				if(toggleUp && checkedInput.SelectedIndex > 0)
				{
					itemIndex = checkedInput.SelectedIndex;
					isItemChecked = checkedInput.GetItemChecked(itemIndex);
					checkedInput.Items.Insert(itemIndex - 1, checkedInput.GetItemText(checkedInput.SelectedItem));
					checkedInput.Items.RemoveAt(itemIndex + 1);
					checkedInput.SetItemChecked(itemIndex - 1, isItemChecked);
					checkedInput.SelectedIndex = itemIndex - 1;
				}
				else if(!toggleUp && checkedInput.SelectedIndex >= 0 && checkedInput.Items.Count >= checkedInput.SelectedIndex + 2)
				{
					itemIndex = checkedInput.SelectedIndex;
					isItemChecked = checkedInput.GetItemChecked(itemIndex);
					checkedInput.Items.Insert(itemIndex + 2, checkedInput.GetItemText(checkedInput.SelectedItem));
					checkedInput.Items.RemoveAt(itemIndex);
					checkedInput.SetItemChecked(itemIndex + 1, isItemChecked);
					checkedInput.SelectedIndex = itemIndex + 1;
				}
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Dims Up when no row or the first row is selected. Dims Down at the last row, and also
		/// for an empty list, since -1 &gt;= -1.
		/// </summary>
		private void ToggleUpDownPictures()
		{
			try
			{
				if(checkedInput.SelectedIndex <= 0)
				{
					pictureUp.Image = pictureUpOff.Image;
				}
				else
				{
					pictureUp.Image = pictureUpOver.Image;
				}

				if(checkedInput.SelectedIndex >= checkedInput.Items.Count - 1)
				{
					pictureDown.Image = pictureDownOff.Image;
				}
				else
				{
					pictureDown.Image = pictureDownOver.Image;
				}
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Left arrow removes the selected connected name.
		/// </summary>
		private void pictureLeft_Click(object sender, System.EventArgs e)
		{
			try
			{
				ToggleLeftRight(true, true);
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Right arrow adds a typed name or the selected available name.
		/// </summary>
		private void pictureRight_Click(object sender, System.EventArgs e)
		{
			try
			{
				ToggleLeftRight(false, true);
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Every caller in this class passes isConnLoggerName true, so typed names are checked
		/// against the Site singleton's InvalidSiteChars.
		/// </summary>
		private void ToggleLeftRight(bool toggleLeft, bool isConnLoggerName)
		{
			try
			{
				// Removal touches only listRight; the name is not put back into listLeft. The
				// selection stays at the same index or moves to the new last row. Example: 3
				// items, remove index 2, select index 1.
				if(toggleLeft && listRight.SelectedIndex >= 0)
				{
					int selectedIndex = listRight.SelectedIndex;
					listRight.Items.RemoveAt(listRight.SelectedIndex);
					if(listRight.Items.Count > 0)
					{
						if(selectedIndex < listRight.Items.Count)
						{
							listRight.SelectedIndex = selectedIndex;
						}
						else
						{
							listRight.SelectedIndex = listRight.Items.Count - 1;
						}
					}
					ToggleLeftRightPictures();
				}
				else if(!toggleLeft && listRight.Items.Count < (int)listRight.Tag)
				{
					bool includeInAvailableList = false;
					string itemToAdd = "";
					// Typed text takes priority over the left-list selection. It is cleared
					// whether or not it was accepted.
					if(textCenter.Text.Length > 0)
					{
						if(!isConnLoggerName)
						{
							if(textCenter.Text.IndexOfAny(this.InvalidSiteInputChars) == -1)
							{
								// A typed name is stored with the family prefix, for example
								// "Family " + "X" gives "Family X".
								itemToAdd = labelCenter.Text + textCenter.Text;
								includeInAvailableList = true;
							}
							else
							{
								InvalidPrompt();
							}
						}
						else
						{
							if(textCenter.Text.IndexOfAny(ACR.PRIVONO.Sites.Site.SiteSingleton.InvalidSiteChars) == -1)
							{
								itemToAdd = labelCenter.Text + textCenter.Text;
								includeInAvailableList = true;
							}
							else
							{
								InvalidPrompt();
							}
						}
						textCenter.Text = "";
					}
					else if(listLeft.SelectedIndex >= 0)
					{
						itemToAdd = listLeft.GetItemText(listLeft.SelectedItem);
					}

					// Duplicates are detected ignoring case and are silently not added.
					if(itemToAdd.Length > 0)
					{
						bool isAddingExistingItemInList = false;
						for(int x = 0; x < listRight.Items.Count; x++)
						{
							if((listRight.GetItemText(listRight.Items[x])).ToUpper() == itemToAdd.ToUpper())
							{
								isAddingExistingItemInList = true;
								break;
							}
						}

						if(!isAddingExistingItemInList)
						{
							// first add to items of highlighted list
							listRight.Items.Add(itemToAdd);
							// Typed names are also added to the available list unless already
							// present. This raises its count above listLeft.Tag, which is what
							// makes ProcessLoggers save it.
							if(includeInAvailableList)
							{
								bool checkDupItemInAvail = false;
								for(int z = 0; z < listLeft.Items.Count; z++)
								{
									if((listLeft.GetItemText(listLeft.Items[z])).ToUpper() == itemToAdd.ToUpper())
									{
										checkDupItemInAvail = true;
										break;
									}
								}

								if(!checkDupItemInAvail)
								{
									listLeft.Items.Add(itemToAdd);
								}
							}
							ToggleLeftRightPictures();
						}
					}
				}
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Left arrow lights when the connected list has a selection. Right arrow lights only below
		/// the cap and when a name is selected on the left or text is typed. At the cap the text
		/// box is disabled, for example 2 of 2 connections.
		/// </summary>
		private void ToggleLeftRightPictures()
		{
			try
			{
				if(this.listRight.Items.Count > 0 && listRight.SelectedIndex >= 0)
				{
					pictureLeft.Image = pictureLeftOver.Image;
				}
				else
				{
					pictureLeft.Image = pictureLeftOff.Image;
				}

				// listRight.Tag must already hold the cap; SiteInput_Load sets it before the first
				// call.
				int connectionMaximum = (int)listRight.Tag;
				if(listRight.Items.Count < connectionMaximum)
				{
					pictureRight.Image = pictureRightOver.Image;
					textCenter.Enabled = true;

					if(listLeft.SelectedIndex >= 0 || (textCenter.Text != null && textCenter.Text.Length > 0))
					{
						pictureRight.Image = pictureRightOver.Image;
					}
					else
					{
						pictureRight.Image = pictureRightOff.Image;
					}
				}
				else
				{
					textCenter.Enabled = false;
					pictureRight.Image = pictureRightOff.Image;
				}
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Both tooltips look up HashLeftLoggers, so a name without a key, such as a typed one,
		/// shows its own text as the tooltip.
		/// </summary>
		private void ToggleToolTips()
		{
			try
			{
				string logger = "";

				// print tooltip message to inform data processing users what family logger belongs to
				if(this.listLeft.SelectedIndex >= 0)
				{
					logger = listLeft.GetItemText(this.listLeft.SelectedItem);
					if(HashLeftLoggers.ContainsKey(logger))
					{
						logger = (string)HashLeftLoggers[logger];
					}

					toolTip1.SetToolTip(this.listLeft, logger);
				}

				// print tooltip message to inform data processing users what family logger belongs to
				if(this.listRight.SelectedIndex >= 0)
				{
					logger = listRight.GetItemText(this.listRight.SelectedItem);
					if(HashLeftLoggers.ContainsKey(logger))
					{
						logger = (string)HashLeftLoggers[logger];
					}

					toolTip1.SetToolTip(this.listRight, logger);
				}
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Keeps the arrows and the tooltip current when the available selection changes.
		/// </summary>
		private void listLeft_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				ToggleLeftRightPictures();
				ToggleToolTips();
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Same refresh for the connected list.
		/// </summary>
		private void listRight_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				ToggleLeftRightPictures();
				ToggleToolTips();
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Updates the up and down arrows after the row selection changes, including changes made
		/// by ToggleUpDown.
		/// </summary>
		private void checkedInput_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				ToggleUpDownPictures();
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Enter (character 13) is handled before the filter and closes the modal dialog with
		/// DialogResult.OK. Other characters in InvalidSiteInputChars are swallowed.
		/// </summary>
		private void textInput_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				if(Convert.ToInt32(e.KeyChar) == 13)
				{
					e.Handled = true;
					this.DialogResult = DialogResult.OK;
				}
				else
				{
					for(int x = 0; x < this.InvalidSiteInputChars.Length; x++)
					{
						if(this.InvalidSiteInputChars[x] == e.KeyChar)
						{
							e.Handled = true;
							break;
						}
					}
				}
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Enter adds the typed name, the same as the right arrow. Characters in InvalidSiteChars
		/// are swallowed before they reach the box.
		/// </summary>
		private void textCenter_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				if(Convert.ToInt32(e.KeyChar) == 13)
				{
					e.Handled = true;
					ToggleLeftRight(false, true);
				}
				else
				{
					for(int x = 0; x < ACR.PRIVONO.Sites.Site.SiteSingleton.InvalidSiteChars.Length; x++)
					{
						if(ACR.PRIVONO.Sites.Site.SiteSingleton.InvalidSiteChars[x] == e.KeyChar)
						{
							e.Handled = true;
							break;
						}
					}
				}
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Handled on KeyUp because the text has already changed by then, so the right arrow lights
		/// as soon as there is typed text.
		/// </summary>
		private void textCenter_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				ToggleLeftRightPictures();
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Same as the two-argument form with isLoggerInfoSettings false.
		/// </summary>
		public void ProcessInputs(bool isConnLoggerName)
		{
			ProcessInputs(isConnLoggerName, false);
		}

		/// <summary>
		/// Reads the visible control back into the records. Any exception is reported and leaves
		/// EntryList unchanged.
		/// </summary>
		public void ProcessInputs(bool isConnLoggerName, bool isLoggerInfoSettings)
		{
			try
			{
				if(EntryList.Count > 0)
				{
					ArrayList newEntry = new ArrayList();
					EntryInfo entryInfo = new EntryInfo();

					entryInfo = (EntryInfo)EntryList[0];
					switch (entryInfo.Control)
					{
						case (int)SiteControl.ComboBox:
							// With no selection nothing is added, so the counts differ and
							// EntryList keeps its old value.
							if(comboInput.SelectedIndex >= 0)
							{
								if((comboInput.SelectedItem.ToString()).Length > 0)
								{
									entryInfo.Value = comboInput.SelectedItem.ToString();
									newEntry.Add(entryInfo);
								}
							}
							break;
						case (int)SiteControl.PickList:
							if(comboInput.SelectedIndex >= 0)
							{
								int iLayoutIndex = comboInput.SelectedIndex;
								// The stored value is the option index as text, for example "2",
								// matching how SiteInput_Load reads it.
								entryInfo.Value = iLayoutIndex.ToString();
								newEntry.Add(entryInfo);
							}
							break;
						case (int)SiteControl.DualList:
							// Joins the connected names with ", ": ["A", "B"] gives "A, B". An
							// empty list stores "".
							string leftList = "";
							if(listRight.Items.Count > 0)
							{
								for(int x = 0; x < listRight.Items.Count; x++)
								{
									if((listRight.GetItemText(listRight.Items[x])).Length > 0)
									{
										leftList = leftList + listRight.GetItemText(listRight.Items[x]) + ", ";
									}
								}
							}

							if(leftList.Length > 0 && leftList.EndsWith(", "))
							{
								leftList = leftList.Remove(leftList.Length - 2, 2);
							}
							entryInfo.Value = leftList;
							newEntry.Add(entryInfo);
							// Saves typed additions to the available list for the family.
							ProcessLoggers(entryInfo.TagName);
							break;
						case (int)SiteControl.CheckDriversList:
							leftList = "";
							if(checkedInput.Items.Count > 0)
							{
								for(int x = 0; x < checkedInput.Items.Count; x++)
								{
									if(checkedInput.GetItemChecked(x))
									{
										// Maps each checked row's shown text back to its raw
										// driver key. Rows are read in their current order, so
										// moves made with the arrows are kept.
										leftList = leftList + ACR.PRIVONO.Sites.Site.SiteSingleton.GetHashKeyFromValue(TRDriver.TRDriverSingleton.LoggerDriversHash, checkedInput.GetItemText(checkedInput.Items[x])) + ", ";
									}
								}
							}

							if(leftList.Length > 0 && leftList.EndsWith(", "))
							{
								leftList = leftList.Remove(leftList.Length - 2, 2);
							}
							entryInfo.Value = leftList;
							newEntry.Add(entryInfo);
							break;
						// Record y takes the text and check state of whatever row is now at
						// position y, so reordering the rows reorders the records. A row "X" gives
						// Header "XPreferred Logger" and Value "True" or "False". Records beyond
						// the row count are added unchanged.
						case (int)SiteControl.CheckList:
						case (int)SiteControl.CheckList + 1:
						case (int)SiteControl.CheckList + 2:
						case (int)SiteControl.CheckList + 3:
						case (int)SiteControl.CheckList + 4:
						case (int)SiteControl.CheckList + 5:
						case (int)SiteControl.CheckList + 6:
						case (int)SiteControl.CheckList + 7:
						case (int)SiteControl.CheckList + 8:
						case (int)SiteControl.CheckList + 9:
						case (int)SiteControl.CheckList + 10:
							bool eachDriverIsItemChecked = false;
							for(int y = 0; y < EntryList.Count; y++)
							{
								entryInfo = (EntryInfo)EntryList[y];
								if(checkedInput.Items.Count > y)
								{
									if((checkedInput.GetItemText(checkedInput.Items[y])).Length > 0)
									{
										entryInfo.TagName = checkedInput.GetItemText(checkedInput.Items[y]);
										entryInfo.Header = entryInfo.TagName + "Preferred Logger";
									}

									if(checkedInput.GetItemChecked(y))
									{
										eachDriverIsItemChecked = true;
										entryInfo.Value = eachDriverIsItemChecked.ToString();
									}
									else
									{
										eachDriverIsItemChecked = false;
										entryInfo.Value = eachDriverIsItemChecked.ToString();
									}
								}
								newEntry.Add(entryInfo);
							}

							break;
						default:
							if(textInput.Text.Length > 0)
							{
								string newInput = textInput.Text;
								// Outside connected-name mode only tab, line feed and carriage
								// return are rejected. On rejection the old Value is kept and the
								// user sees both values, but the record is still added.
								if(!isConnLoggerName)
								{
									if(newInput.IndexOfAny(this.InvalidSiteInputChars) == -1)
									{
										entryInfo.Value = newInput;
									}
									else
									{
										string[] invalidArray = new string[2];
										invalidArray[0] = "";
										invalidArray[1] = "";
										if(newInput != null && newInput.Length > 0)
										{
											invalidArray[0] = newInput;
										}
										if(entryInfo.Value != null && entryInfo.Value.Length > 0)
										{
											invalidArray[1] = entryInfo.Value;
										}
										this.InvalidValuePrompt(invalidArray);
									}
								}
								else
								{
									// Connected names are cut to 50 characters unless Options
									// parses as an integer. Example: Options "30" keeps the first
									// 30 of a 40-character input. A limit of 0 or below disables
									// cutting.
									int maxLengthOption = 50;
									if(entryInfo.Options != null)
									{
										if(entryInfo.Options.Length > 0)
										{
											SetMaxLengthOption(ref maxLengthOption, entryInfo.Options);
										}
									}

									if((newInput.Length > maxLengthOption) && maxLengthOption > 0)
									{
										newInput = newInput.Substring(0, maxLengthOption);
									}

									// Logger-info settings are checked only for path-invalid
									// characters; other names must also avoid InvalidSiteChars.
									if(isLoggerInfoSettings && (newInput.IndexOfAny(System.IO.Path.InvalidPathChars) == -1))
									{
										entryInfo.Value = newInput;
									}
									else if(!isLoggerInfoSettings && (newInput.IndexOfAny(ACR.PRIVONO.Sites.Site.SiteSingleton.InvalidSiteChars) == -1) && (newInput.IndexOfAny(System.IO.Path.InvalidPathChars) == -1))
									{
										entryInfo.Value = newInput;
									}
									else
									{
										string[] invalidArray = new string[2];
										invalidArray[0] = "";
										invalidArray[1] = "";
										if(newInput != null && newInput.Length > 0)
										{
											invalidArray[0] = newInput;
										}
										if(entryInfo.Value != null && entryInfo.Value.Length > 0)
										{
											invalidArray[1] = entryInfo.Value;
										}
										this.InvalidValuePrompt(invalidArray);
									}
								}
							}
							else
							{
								// Empty text clears the stored value.
								entryInfo.Value = "";
							}
							newEntry.Add(entryInfo);
							break;
					}

					// Replaced only when there is one output record per input record, so a combo
					// with no selection leaves EntryList as it was.
					if(newEntry.Count == EntryList.Count)
					{
						EntryList = newEntry;
					}
				}
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
		}

		/// <summary>
		/// A FormatException leaves the caller's value unchanged without a message. Other failures,
		/// such as overflow from "99999999999", are reported and also leave it unchanged.
		/// </summary>
		private void SetMaxLengthOption(ref int maxLengthOption, string maxLengthOptionText)
		{
			try
			{
				maxLengthOption = Int32.Parse(maxLengthOptionText);
			}
			catch(FormatException)
			{
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
		}

		/// <summary>
		/// Uses resource strings, falling back to the English defaults given here.
		/// </summary>
		private void InvalidPrompt()
		{
			try
			{
				string resourceMessage = GetResource("zmsgInvalidMsg", "The string cannot contain invalid characters");
				string resourceHeader = GetResource("zmsgInvalidHeader", "Invalid Characters");
				PRIVONO.TRPublic.MBox.Show(this, resourceMessage, resourceHeader, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
		}

		/// <summary>
		/// invalidValues[0] is the rejected input and [1] the previous value; "!" fills placeholder
		/// {1}. A resource format with a placeholder beyond {2} makes String.Format throw, and the
		/// error is then reported instead.
		/// </summary>
		private void InvalidValuePrompt(string[] invalidValues)
		{
			try
			{
				string[] compositeMessageArray = {"Input not accepted", "({0}, {1}, {2})"};
				string defaultMessage = "A process error occurred using the Value {0} ({1}). The original value of {2} will be restored.";

				compositeMessageArray[0] = GetResource("msgInputNotAccepted", compositeMessageArray[0]);
				compositeMessageArray[1] = GetResource("zmsgProcessError", defaultMessage);
				compositeMessageArray[1] = String.Format(compositeMessageArray[1], invalidValues[0], "!", invalidValues[1]);

				PRIVONO.TRPublic.MBox.Show(this, compositeMessageArray[1], compositeMessageArray[0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
		}

		/// <summary>
		/// "1|99" sets MinInput 1 and MaxInput 99 and turns on IsIntegerText; "20" sets MaxLength
		/// 20. Parts after the second are ignored. A non-numeric part throws and is reported, and
		/// any limit set before it stays changed.
		/// </summary>
		private void SetBoxLimits(string inputOptions)
		{
			try
			{
				string[] limits = inputOptions.Split('|');
				if(limits.Length > 1)
				{
					MinInput = Convert.ToInt32(limits[0]);
					MaxInput = Convert.ToInt32(limits[1]);
					IsIntegerText = true;
				}
				else if(limits.Length > 0)
				{
					MaxLength = Convert.ToInt32(limits[0]);
				}
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
		}

		/// <summary>
		/// Only NetworkList tags are handled. The whole available list is joined with ", " and
		/// saved for the family, but only when typed names have raised its count past the starting
		/// count in listLeft.Tag. The saved and changed flags that SaveLoggerInfo returns are not
		/// used here.
		/// </summary>
		private void ProcessLoggers(string tagName)
		{
			try
			{
				string familyTag = tagName;
				bool isLoggerInfoSaved = false;
				bool isLoggerInfoChanged = false;
				if(familyTag.ToUpper().StartsWith("NetworkList".ToUpper()) && familyTag.Length > 11)
				{
					familyTag = familyTag.Remove(0, 11);
					string availableList = "";
					if(listLeft.Items.Count > 0 && listLeft.Items.Count > (int)listLeft.Tag)
					{
						for(int x = 0; x < listLeft.Items.Count; x++)
						{
							if((listLeft.GetItemText(listLeft.Items[x])).Length > 0)
							{
								availableList = availableList + listLeft.GetItemText(listLeft.Items[x]) + ", ";
							}
						}
					}

					if(availableList.Length > 0)
					{
						if(availableList.EndsWith(", "))
						{
							availableList = availableList.Remove(availableList.Length - 2, 2);
						}
						ACR.PRIVONO.Sites.Site.SiteSingleton.SaveLoggerInfo(ref isLoggerInfoSaved, ref isLoggerInfoChanged, availableList, familyTag);
					}
				}
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
		}

		public string CellDefault
		{
			get{return m_CellDefault;}
			set{m_CellDefault = value;}
		}

		/// <summary>
		/// May be a different ArrayList from the one passed to the constructor after ProcessInputs
		/// runs.
		/// </summary>
		public ArrayList EntryList
		{
			get{return m_EntryList;}
			set{m_EntryList = value;}
		}

		private Hashtable HashLeftLoggers
		{
			get{return m_HashLeftLoggers;}
			set{m_HashLeftLoggers = value;}
		}

		private Hashtable HashRightLoggers
		{
			get{return m_HashRightLoggers;}
			set{m_HashRightLoggers = value;}
		}

		/// <summary>
		/// Replacing this array changes both the textInput key filter and the checks in
		/// ProcessInputs and ToggleLeftRight.
		/// </summary>
		public char[] InvalidSiteInputChars
		{
			get{return m_InvalidSiteInputChars;}
			set{m_InvalidSiteInputChars = value;}
		}
		
		public bool IsDelete
		{
			get{return m_IsDelete;}
			set{m_IsDelete = value;}
		}

		public bool IsIntegerText
		{
			get{return m_IsIntegerText;}
			set{m_IsIntegerText = value;}
		}

		public int MaxInput
		{
			get{return m_MaxInput;}
			set{m_MaxInput = value;}
		}

		public int MaxLength
		{
			get{return m_MaxLength;}
			set{m_MaxLength = value;}
		}

		public int MinInput
		{
			get{return m_MinInput;}
			set{m_MinInput = value;}
		}

		public string SelectedSortItem
		{
			get{return m_SelectedSortItem;}
			set{m_SelectedSortItem = value;}
		}

		/// <summary>
		/// Returns the localized string for resourceName, or resourceDefault when the lookup
		/// returns null or an empty string, or throws. A failed lookup is reported before the
		/// default is returned.
		/// </summary>
		private string GetResource(string resourceName, string resourceDefault)
		{
			string resource = resourceDefault;
			try
			{
				string tempResource = "";
				tempResource = ACR.PRIVONO.Sites.Site.RM.GetString(resourceName, ACR.PRIVONO.Sites.Site.CI);
				if(tempResource != null && tempResource.Length > 0)
				{
					resource = tempResource;
				}
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
			return resource;
		}

		private void LoadResources()
		{
			try
			{
				// Resource keys are the control names, for example "buttonOK". The title set here
				// is later replaced by the entry Header when EntryList is not empty.
				this.Text = GetResource(this.Name, this.Text);

				this.buttonApply.Text = GetResource(this.buttonApply.Name, this.buttonApply.Text);
				this.buttonCancel.Text = GetResource(this.buttonCancel.Name, this.buttonCancel.Text);
				this.buttonOK.Text = GetResource(this.buttonOK.Name, this.buttonOK.Text);
				this.buttonDelete.Text = GetResource(this.buttonDelete.Name, this.buttonDelete.Text);

				this.labelLeft.Text = GetResource(this.labelLeft.Name, this.labelLeft.Text);
				this.labelRight.Text = GetResource(this.labelRight.Name, this.labelRight.Text);
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
		}

		private void ConfigureHelp(string defaultName)
		{
			try
			{
				// The folder from PathToHelpFiles and the file name are joined by plain
				// concatenation, with no separator added.
				helpPro.HelpNamespace = ACR.PRIVONO.TRPublic.Preferences.PathToHelpFiles() + GetResource("HelpFile", defaultName);
			}
			catch(Exception ex)
			{
				// show message
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.PromptUserAndWriteDebugLogFile, true, false);
			}
		}
	}
}
