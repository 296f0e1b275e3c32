/*
 * Runs a three-page Windows Forms wizard: pick a logger, a channel unless the logger's resolution
 * ID is 0, and a non-factory equation, then confirm and delete it through
 * TRPublic.Preferences.PrefsSingleton. The Load handler docks the page panels over one area, fills
 * the logger combo and shows the first page. Each combo handler rebuilds the lists below it,
 * keeping m_lglist, m_chlist and m_equlist in combo item order so a combo index picks the matching
 * record. Choosing an equation fills m_equinfo and enables Next, which leads to confirmation,
 * where the deletion runs, then to the finish page, where it closes the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized ;
using ACR.PRIVONO.TRPublic ;
using System.Resources;
using System.Reflection;
using QWhale.Editor;
using System.Threading ;

namespace ACR.PRIVONO.EquationUtility
{
	public class DeleteEquWizard : System.Windows.Forms.Form
	{
		/// <summary>
		/// EqnNumber is set when an equation is picked and the rest comes from the two preference
		/// lookups; the whole record is then passed to DeleteEquation on the confirmation page.
		/// </summary>
		private StruEquationInfo	m_equinfo = new StruEquationInfo ( ) ;	// Store open equation information
		/// <summary>
		/// Taken from the chosen logger's SubGroup_Resolution_ID, not its SubGroup_ID.
		/// </summary>
		private ushort				m_LgIndex ;	// The logger index
		/// <summary>
		/// Set from the channel combo's key, and set again from the chosen EquationEntry; it is 0
		/// for loggers without a channel step.
		/// </summary>
		private ushort				m_ChIndex ;	// The channel index
		private ushort				m_EquIndex ;	// The equation index
		/// <summary>
		/// Logger subgroup records filled by GetLoggerSubGroupList, in the same order as the
		/// comboLogger items.
		/// </summary>
		private ArrayList			m_lglist = new ArrayList ( ) ;
		/// <summary>
		/// Maps channel key to description and is refilled by GetChannelList on every logger pick;
		/// its enumeration order is the comboChannel item order.
		/// </summary>
		private ListDictionary		m_chlist = new ListDictionary ( ) ;
		/// <summary>
		/// EquationEntry records in comboEquationNumber order, rebuilt on each channel pick, or on
		/// a logger pick when the resolution ID is 0.
		/// </summary>
		private ArrayList			m_equlist = new ArrayList ( ) ;
		private ArrayList			m_CompoundlineEquList = new ArrayList ( ) ;
		/// <summary>
		/// The values start at 1, so the default value 0 never names a page.
		/// </summary>
		private enum enumPageIndex
		{
			PageLgch = 1 ,
			PageVerification = 2 ,
			PageFinish = 3
		}
		/// <summary>
		/// new enumPageIndex() is 0, which matches no page. The real start page is set in the Load
		/// handler.
		/// </summary>
		private enumPageIndex	m_CurPage = new enumPageIndex ( ) ; 
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdNext;
		private System.Windows.Forms.Button cmdBack;
		private System.Windows.Forms.Button cmdHelp;
		private System.Windows.Forms.TextBox textUnit;
		private System.Windows.Forms.Label labelUnit;
		private System.Windows.Forms.TextBox textEquContent;
		private System.Windows.Forms.ComboBox comboEquationNumber;
		private System.Windows.Forms.Label labelSelectEqu;
		private System.Windows.Forms.Label labelEquation;
		private System.Windows.Forms.Label lblEquDescription;
		private System.Windows.Forms.ComboBox comboChannel;
		private System.Windows.Forms.Label labelChannelType;
		private System.Windows.Forms.ComboBox comboLogger;
		private System.Windows.Forms.Label labelLoggerType;
		private System.Windows.Forms.Panel panelLgch;
		private System.Windows.Forms.Panel panelFinish;
		private System.Windows.Forms.Panel panelVerification;
		private System.Windows.Forms.Label labelFinish;
		private System.Windows.Forms.Label labelVerification;
		private System.Windows.Forms.Label labelVerificationContent;
		private System.Windows.Forms.HelpProvider helpProvider;
		private BevelLine bevelLine1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// ConfigureHelp must come after InitializeComponent, because it sets a property on
		/// helpProvider, which InitializeComponent creates.
		/// </summary>
		public DeleteEquWizard()
		{
			// Required designer support.
			// This call is required by the Win Forms Designer.
			InitializeComponent() ;

			// Setup help buttons for our help pages
			ConfigureHelp() ;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer,
			// while base.Dispose runs in both cases.
			if ( disposing )
			{
				if (components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeleteEquWizard));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdNext = new System.Windows.Forms.Button();
			this.cmdBack = new System.Windows.Forms.Button();
			this.cmdHelp = new System.Windows.Forms.Button();
			this.textUnit = new System.Windows.Forms.TextBox();
			this.labelUnit = new System.Windows.Forms.Label();
			this.textEquContent = new System.Windows.Forms.TextBox();
			this.comboEquationNumber = new System.Windows.Forms.ComboBox();
			this.labelSelectEqu = new System.Windows.Forms.Label();
			this.labelEquation = new System.Windows.Forms.Label();
			this.lblEquDescription = new System.Windows.Forms.Label();
			this.comboChannel = new System.Windows.Forms.ComboBox();
			this.labelChannelType = new System.Windows.Forms.Label();
			this.comboLogger = new System.Windows.Forms.ComboBox();
			this.labelLoggerType = new System.Windows.Forms.Label();
			this.panelLgch = new System.Windows.Forms.Panel();
			this.panelFinish = new System.Windows.Forms.Panel();
			this.labelFinish = new System.Windows.Forms.Label();
			this.panelVerification = new System.Windows.Forms.Panel();
			this.labelVerification = new System.Windows.Forms.Label();
			this.labelVerificationContent = new System.Windows.Forms.Label();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.bevelLine1 = new BevelLine();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panelLgch.SuspendLayout();
			this.panelFinish.SuspendLayout();
			this.panelVerification.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(502, 72);
			this.pictureBox1.TabIndex = 27;
			this.pictureBox1.TabStop = false;
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmdCancel.Location = new System.Drawing.Point(176, 8);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(72, 24);
			this.cmdCancel.TabIndex = 31;
			this.cmdCancel.Text = "Cancel";
			// 
			// cmdNext
			// 
			this.cmdNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmdNext.Location = new System.Drawing.Point(96, 8);
			this.cmdNext.Name = "cmdNext";
			this.cmdNext.Size = new System.Drawing.Size(72, 24);
			this.cmdNext.TabIndex = 30;
			this.cmdNext.Text = "Next >";
			this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
			// 
			// cmdBack
			// 
			this.cmdBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmdBack.Location = new System.Drawing.Point(24, 8);
			this.cmdBack.Name = "cmdBack";
			this.cmdBack.Size = new System.Drawing.Size(72, 24);
			this.cmdBack.TabIndex = 29;
			this.cmdBack.Text = "< Back";
			this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
			// 
			// cmdHelp
			// 
			this.cmdHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmdHelp.Location = new System.Drawing.Point(8, 8);
			this.cmdHelp.Name = "cmdHelp";
			this.cmdHelp.Size = new System.Drawing.Size(72, 24);
			this.cmdHelp.TabIndex = 28;
			this.cmdHelp.Text = "Help";
			this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
			// 
			// textUnit
			// 
			this.textUnit.Location = new System.Drawing.Point(16, 184);
			this.textUnit.Name = "textUnit";
			this.textUnit.ReadOnly = true;
			this.textUnit.Size = new System.Drawing.Size(184, 20);
			this.textUnit.TabIndex = 38;
			this.textUnit.Text = "";
			// 
			// labelUnit
			// 
			this.labelUnit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.labelUnit.Location = new System.Drawing.Point(16, 168);
			this.labelUnit.Name = "labelUnit";
			this.labelUnit.Size = new System.Drawing.Size(176, 16);
			this.labelUnit.TabIndex = 37;
			this.labelUnit.Text = "Unit:";
			// 
			// textEquContent
			// 
			this.textEquContent.Location = new System.Drawing.Point(216, 48);
			this.textEquContent.Multiline = true;
			this.textEquContent.Name = "textEquContent";
			this.textEquContent.ReadOnly = true;
			this.textEquContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textEquContent.Size = new System.Drawing.Size(272, 168);
			this.textEquContent.TabIndex = 36;
			this.textEquContent.Text = "";
			this.textEquContent.WordWrap = false;
			// 
			// comboEquationNumber
			// 
			this.comboEquationNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboEquationNumber.ItemHeight = 13;
			this.comboEquationNumber.Location = new System.Drawing.Point(16, 136);
			this.comboEquationNumber.Name = "comboEquationNumber";
			this.comboEquationNumber.Size = new System.Drawing.Size(184, 21);
			this.comboEquationNumber.TabIndex = 35;
			this.comboEquationNumber.SelectedIndexChanged += new System.EventHandler(this.comboEquationNumber_SelectedIndexChanged);
			// 
			// labelSelectEqu
			// 
			this.labelSelectEqu.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelSelectEqu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.labelSelectEqu.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSelectEqu.Location = new System.Drawing.Point(4, 4);
			this.labelSelectEqu.Name = "labelSelectEqu";
			this.labelSelectEqu.Size = new System.Drawing.Size(494, 24);
			this.labelSelectEqu.TabIndex = 34;
			this.labelSelectEqu.Text = "Select Equation";
			// 
			// labelEquation
			// 
			this.labelEquation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.labelEquation.Location = new System.Drawing.Point(16, 120);
			this.labelEquation.Name = "labelEquation";
			this.labelEquation.Size = new System.Drawing.Size(184, 16);
			this.labelEquation.TabIndex = 32;
			this.labelEquation.Text = "Equation:";
			// 
			// lblEquDescription
			// 
			this.lblEquDescription.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblEquDescription.Location = new System.Drawing.Point(216, 32);
			this.lblEquDescription.Name = "lblEquDescription";
			this.lblEquDescription.Size = new System.Drawing.Size(264, 16);
			this.lblEquDescription.TabIndex = 31;
			// 
			// comboChannel
			// 
			this.comboChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboChannel.ItemHeight = 13;
			this.comboChannel.Location = new System.Drawing.Point(16, 88);
			this.comboChannel.Name = "comboChannel";
			this.comboChannel.Size = new System.Drawing.Size(184, 21);
			this.comboChannel.TabIndex = 1;
			this.comboChannel.SelectedIndexChanged += new System.EventHandler(this.comboChannel_SelectedIndexChanged);
			// 
			// labelChannelType
			// 
			this.labelChannelType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.labelChannelType.Location = new System.Drawing.Point(16, 72);
			this.labelChannelType.Name = "labelChannelType";
			this.labelChannelType.Size = new System.Drawing.Size(184, 16);
			this.labelChannelType.TabIndex = 27;
			this.labelChannelType.Text = "Channel type:";
			// 
			// comboLogger
			// 
			this.comboLogger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboLogger.ItemHeight = 13;
			this.comboLogger.Location = new System.Drawing.Point(16, 48);
			this.comboLogger.Name = "comboLogger";
			this.comboLogger.Size = new System.Drawing.Size(184, 21);
			this.comboLogger.TabIndex = 0;
			this.comboLogger.SelectedIndexChanged += new System.EventHandler(this.comboLogger_SelectedIndexChanged);
			// 
			// labelLoggerType
			// 
			this.labelLoggerType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.labelLoggerType.Location = new System.Drawing.Point(16, 32);
			this.labelLoggerType.Name = "labelLoggerType";
			this.labelLoggerType.Size = new System.Drawing.Size(184, 16);
			this.labelLoggerType.TabIndex = 25;
			this.labelLoggerType.Text = "Logger type:";
			// 
			// panelLgch
			// 
			this.panelLgch.Controls.Add(this.textUnit);
			this.panelLgch.Controls.Add(this.labelUnit);
			this.panelLgch.Controls.Add(this.textEquContent);
			this.panelLgch.Controls.Add(this.comboEquationNumber);
			this.panelLgch.Controls.Add(this.labelSelectEqu);
			this.panelLgch.Controls.Add(this.labelEquation);
			this.panelLgch.Controls.Add(this.lblEquDescription);
			this.panelLgch.Controls.Add(this.comboChannel);
			this.panelLgch.Controls.Add(this.labelChannelType);
			this.panelLgch.Controls.Add(this.comboLogger);
			this.panelLgch.Controls.Add(this.labelLoggerType);
			this.panelLgch.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelLgch.DockPadding.All = 4;
			this.panelLgch.Location = new System.Drawing.Point(0, 75);
			this.panelLgch.Name = "panelLgch";
			this.panelLgch.Size = new System.Drawing.Size(502, 234);
			this.panelLgch.TabIndex = 26;
			// 
			// panelFinish
			// 
			this.panelFinish.Controls.Add(this.labelFinish);
			this.panelFinish.DockPadding.All = 4;
			this.panelFinish.Location = new System.Drawing.Point(144, 88);
			this.panelFinish.Name = "panelFinish";
			this.panelFinish.Size = new System.Drawing.Size(200, 144);
			this.panelFinish.TabIndex = 33;
			// 
			// labelFinish
			// 
			this.labelFinish.AutoSize = true;
			this.labelFinish.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelFinish.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.labelFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelFinish.Location = new System.Drawing.Point(4, 4);
			this.labelFinish.Name = "labelFinish";
			this.labelFinish.Size = new System.Drawing.Size(310, 25);
			this.labelFinish.TabIndex = 15;
			this.labelFinish.Text = "Equation was deleted successfully!";
			// 
			// panelVerification
			// 
			this.panelVerification.Controls.Add(this.labelVerification);
			this.panelVerification.Controls.Add(this.labelVerificationContent);
			this.panelVerification.DockPadding.All = 4;
			this.panelVerification.Location = new System.Drawing.Point(8, 72);
			this.panelVerification.Name = "panelVerification";
			this.panelVerification.Size = new System.Drawing.Size(96, 88);
			this.panelVerification.TabIndex = 34;
			// 
			// labelVerification
			// 
			this.labelVerification.AutoSize = true;
			this.labelVerification.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelVerification.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.labelVerification.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelVerification.Location = new System.Drawing.Point(4, 4);
			this.labelVerification.Name = "labelVerification";
			this.labelVerification.Size = new System.Drawing.Size(109, 25);
			this.labelVerification.TabIndex = 29;
			this.labelVerification.Text = "Verification:";
			// 
			// labelVerificationContent
			// 
			this.labelVerificationContent.AutoSize = true;
			this.labelVerificationContent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.labelVerificationContent.Location = new System.Drawing.Point(8, 32);
			this.labelVerificationContent.Name = "labelVerificationContent";
			this.labelVerificationContent.Size = new System.Drawing.Size(411, 16);
			this.labelVerificationContent.TabIndex = 28;
			this.labelVerificationContent.Text = "The equation will be deleted from database, please click on Next button to delete" +
				".";
			// 
			// bevelLine1
			// 
			this.bevelLine1.Angle = 90;
			this.bevelLine1.Dock = System.Windows.Forms.DockStyle.Top;
			this.bevelLine1.Location = new System.Drawing.Point(0, 0);
			this.bevelLine1.Name = "bevelLine1";
			this.bevelLine1.Size = new System.Drawing.Size(502, 2);
			this.bevelLine1.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Enabled = false;
			this.splitter1.Location = new System.Drawing.Point(0, 72);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(502, 3);
			this.splitter1.TabIndex = 35;
			this.splitter1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.splitter2);
			this.panel1.Controls.Add(this.bevelLine1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 309);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(502, 48);
			this.panel1.TabIndex = 36;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.cmdCancel);
			this.panel3.Controls.Add(this.cmdNext);
			this.panel3.Controls.Add(this.cmdBack);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel3.Location = new System.Drawing.Point(246, 5);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(256, 43);
			this.panel3.TabIndex = 3;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.cmdHelp);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(0, 5);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(104, 43);
			this.panel2.TabIndex = 2;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(0, 2);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(502, 3);
			this.splitter2.TabIndex = 1;
			this.splitter2.TabStop = false;
			// 
			// DeleteEquWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(502, 357);
			this.Controls.Add(this.panelLgch);
			this.Controls.Add(this.panelFinish);
			this.Controls.Add(this.panelVerification);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.helpProvider.SetHelpKeyword(this, "/deleteequationwizard.htm");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeleteEquWizard";
			this.helpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Delete Equation Wizard";
			this.Load += new System.EventHandler(this.DeleteEquWizard_Load);
			this.panelLgch.ResumeLayout(false);
			this.panelFinish.ResumeLayout(false);
			this.panelVerification.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region initialize
		private void DeleteEquWizard_Load(object sender, System.EventArgs e)
		{
			// Get the string resources
			LoadResources() ;

			// panelVerification is left visible here; ShowPage hides it when it shows the first
			// page.
			panelFinish.Visible = false ;
			panelLgch.Visible = false ;
			// The designer leaves these panels at small fixed positions. They are docked to fill
			// the client area only here, and ShowPage then decides which one is visible.
			panelFinish.Dock = DockStyle.Fill ;
			panelLgch.Dock = DockStyle.Fill ;
			panelVerification.Dock = DockStyle.Fill ;

			// From first page to getting start
			m_CurPage = enumPageIndex.PageLgch ;
			
			// This must run before ShowPage. It disables Next, and the first page never enables
			// it, so Next stays off until an equation is picked.
			LoadLoggerChannel ( ) ;
			
			ShowPage ( m_CurPage ) ;
			
		}

		/// <summary>
		/// Every text is looked up in EquationUtility.RM with culture EquationUtility.CI. cmdNext
		/// is not set here because ShowPage gives it the Next or Finish string for each page.
		/// </summary>
		private void LoadResources()
		{
			this.Text = EquationUtility.RM.GetString("DeleteEquWizard", EquationUtility.CI) ;
			labelFinish.Text = EquationUtility.RM.GetString("DeleteEqu_Finish", EquationUtility.CI) ;
			labelSelectEqu.Text = EquationUtility.RM.GetString("SelectEquation", EquationUtility.CI) ;
			labelLoggerType.Text = EquationUtility.RM.GetString("Type", EquationUtility.CI) ;
			labelChannelType.Text = EquationUtility.RM.GetString("ChannelType", EquationUtility.CI) ;
			labelEquation.Text = EquationUtility.RM.GetString("Equation", EquationUtility.CI) ;
			labelUnit.Text = EquationUtility.RM.GetString("Unit", EquationUtility.CI) ;
			labelVerification.Text = EquationUtility.RM.GetString("Confirmation", EquationUtility.CI) ;
			labelVerificationContent.Text = EquationUtility.RM.GetString("DeleteEqu_VerificationContent", EquationUtility.CI) ;

			cmdHelp.Text = EquationUtility.RM.GetString("Help", EquationUtility.CI) ;
			cmdCancel.Text = EquationUtility.RM.GetString("Cancel", EquationUtility.CI) ;
			cmdBack.Text = EquationUtility.RM.GetString("Back", EquationUtility.CI) ;
		}
		#endregion

		#region show
		/// <summary>
		/// Shows exactly one of the three panels and sets Back, Cancel and the Next caption to
		/// match; a value that matches no case, such as 0, changes nothing.
		/// </summary>
		private void ShowPage(enumPageIndex index)
		{
			switch ( index )
			{
				// This case leaves Cancel as it was. Cancel is disabled only on the finish page,
				// and the wizard never comes back here from that page.
				case enumPageIndex.PageLgch :
					panelLgch.Visible = true ;
					panelVerification.Visible = false ;
					panelFinish.Visible = false ;
					cmdBack.Enabled = false ;
					cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI) ;
					break ;
				case enumPageIndex.PageVerification :
					panelLgch.Visible = false ;
					panelVerification.Visible = true ;
					panelFinish.Visible = false ;
					cmdBack.Enabled = true ;
					cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI) ;
					cmdCancel.Enabled = true ;
					break ;
				case enumPageIndex.PageFinish :
					panelLgch.Visible = false ;
					panelVerification.Visible = false ;
					panelFinish.Visible = true ;
					cmdBack.Enabled = false ;
					cmdNext.Text = EquationUtility.RM.GetString("Finish", EquationUtility.CI) ;
					cmdCancel.Enabled = false ;
					break ;
			}
		}
		#endregion

		#region Load Functions
		/// <summary>
		/// Returns false if the preferences call reports failure, which leaves the logger combo
		/// empty and Next disabled. Any exception is passed on to the caller.
		/// </summary>
		private bool LoadLoggerChannel ( )
		{
			try
			{
				// Default + selections later
				cmdNext.Enabled = false ;
				comboLogger.Items.Clear ( ) ;
				comboChannel.Items.Clear ( ) ;
				// Load up all logger subgroup numbers
				bool retval = TRPublic.Preferences.PrefsSingleton.GetLoggerSubGroupList ( ref m_lglist , false ) ; // Find only installed loggers
				if ( retval == true )
				{
					for ( int i = 0 ; i < m_lglist.Count ; i ++ )
					{
						StruLoggerSubGroupInfo info = ( StruLoggerSubGroupInfo ) m_lglist [ i ] ;
						comboLogger.Items.Add ( info.SubGroup_Description ) ;
					}
					// With no logger selected, nothing below is loaded until the user picks one,
					// which runs comboLogger_SelectedIndexChanged.
					comboLogger.SelectedIndex = -1 ;
					return true ;
				}
				else
					return false ;
			}
			catch( Exception ex )
			{
				throw ex ;
			}
		}
		#endregion

		/// <summary>
		/// Works as a small state machine on m_CurPage: the first page leads to confirmation,
		/// confirmation runs the deletion and leads to finish, and finish closes the form.
		/// Exceptions are reported through PromptErrorMsg and not passed on.
		/// </summary>
		private void cmdNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				// On the finish page Cancel and Back are disabled, so Next, relabelled Finish, is
				// the way out.
				if ( m_CurPage == enumPageIndex.PageFinish )
				{
					Close ( ) ;
					return ;
				}

				if ( m_CurPage == enumPageIndex.PageLgch )
				{
					// Without a selected equation the first page is simply shown again.
					if ( comboEquationNumber.SelectedIndex >= 0 )
					{
						m_CurPage = enumPageIndex.PageVerification ;
					}
					ShowPage ( m_CurPage ) ;
					return;
				}
				if ( m_CurPage == enumPageIndex.PageVerification )
				{
					// m_equinfo was filled when the equation was picked. It is the record passed
					// for deletion.
					bool bret = TRPublic.Preferences.PrefsSingleton.DeleteEquation(m_equinfo);
					
					// On failure the wizard stays on the confirmation page, so the user can retry
					// or go back.
					if ( bret == false )
					{
						MessageBox.Show ( this , EquationUtility.RM.GetString("DeleteEquFailure", EquationUtility.CI) , 
							this.Text , 
							MessageBoxButtons.OK , 
							MessageBoxIcon.Warning );
						return;
					}
					// m_equinfo is not cleared after a successful deletion; the finish page only
					// offers closing the form.
					m_CurPage = enumPageIndex.PageFinish ;
					ShowPage(m_CurPage);
					return;
				}
				// This is reached only when m_CurPage matches no page branch.
				ShowPage(m_CurPage);
			}
			catch ( Exception ex )
			{
				// The error is reported only when the preferences singleton exists.
				if( TRPublic.Preferences.PrefsSingleton != null )
					TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name , OutputKey.ModalDialog , true , false);
			}
		}

		private void cmdBack_Click(object sender, System.EventArgs e)
		{
			// Back only works from the confirmation page. The first page has nothing before it,
			// and the finish page disables Back.
			if ( m_CurPage == enumPageIndex.PageVerification )
			{
				m_CurPage = enumPageIndex.PageLgch ;
			}
			// ShowPage runs on every click, so on the first page it just applies that page's
			// settings again.
			ShowPage(m_CurPage);
		}

		/// <summary>
		/// Resets the equation details and Next. It then either lists equations straight away
		/// (resolution ID 0) or enables the channel step, and in both cases reloads the channel
		/// list.
		/// </summary>
		private void comboLogger_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The handlers return early on -1, so clearing a selection does not reload
				// anything.
				if ( comboLogger.SelectedIndex < 0 ) 
					return ;
				// refresh
				textEquContent.Text = "" ;
				lblEquDescription.Text = "" ;
				textUnit.Text = "" ;
				cmdNext.Enabled = false ;

				// The combo index maps straight into m_lglist because LoadLoggerChannel added the
				// items in that order.
				StruLoggerSubGroupInfo prg = ( StruLoggerSubGroupInfo ) m_lglist [ comboLogger.SelectedIndex ] ;
				// The resolution ID, cast to ushort, is the logger index passed to the equation
				// lookups, while the channel list below is looked up by SubGroup_ID.
				m_LgIndex = ( ushort ) prg.SubGroup_Resolution_ID;
				
				comboEquationNumber.Items.Clear ( ) ;
				// A logger whose resolution ID is 0 has no channel step. Its user equations are
				// listed straight away, asked for with channel 0 and not filtered by channel type.
				if ( m_LgIndex == 0 )
				{
					// The channel combo is disabled but is still filled below, so the user sees
					// the channels but cannot pick one.
					comboChannel.Enabled = false ;
					// get aixs equations
					m_equlist.Clear ( );
					ArrayList appeqs = new ArrayList ( ) ;
					// Each non-factory result becomes an EquationEntry with channel 0, so the
					// equation handler later looks up details with channel 0.
					TRPublic.Preferences.PrefsSingleton.GetApplicableEquations((int)m_LgIndex, 0, ref appeqs);
					for ( int i = 0 ; i < appeqs.Count ; i ++ )
					{
						StruShortEquationInfo eqinfo = ( StruShortEquationInfo ) appeqs [ i ] ;
						if ( eqinfo.Factory == false )
						{
							EquationEntry eqentry = new EquationEntry ( ) ;
							eqentry.logger = m_LgIndex ;
							eqentry.channel = 0 ;
							eqentry.equnumber = eqinfo.EqnNumber ; 
							eqentry.equGUID = eqinfo.EqnGUID ;
							eqentry.description = eqinfo.EqnDescription ;
							m_equlist.Add ( eqentry ) ;
						}
					}
					
					comboEquationNumber.Items.Clear ( ) ;
					for ( int i = 0 ; i < m_equlist.Count ; i ++ )
					{
						EquationEntry eqentry = ( EquationEntry ) m_equlist [ i ] ;
						comboEquationNumber.Items.Add ( string.Format ( "{0}" , eqentry.description ) ) ;
					}
					comboEquationNumber.SelectedIndex = -1 ;
					cmdNext.Enabled = false ;
				}
				else
				{
					// Enable to select channel
					comboChannel.Enabled = true ;
				}

				// Set up the channel information list
				TRPublic.Preferences.PrefsSingleton.GetChannelList( (int)prg.SubGroup_ID , ref m_chlist  ) ;
				
				comboChannel.Items.Clear ( ) ;
				foreach ( DictionaryEntry entry in m_chlist )
				{
					// Each item is shown as "description  [key]", for example "Voltage  [3]".
					comboChannel.Items.Add ( string.Format ( "{0}  [{1}]" , entry.Value , entry.Key ) ) ;
				}
				// No channel is preselected. For a logger with a nonzero resolution ID, the
				// equation list stays empty until a channel is picked.
				comboChannel.SelectedIndex = -1 ;
			}
			catch ( Exception ex )
			{
				// The exception goes back to the code that raised the event; this handler shows no
				// message.
				throw ex ;
			}
		}

		/// <summary>
		/// Turns the chosen channel into its key, then rebuilds the equation list from the
		/// equations that apply to the current logger and that channel.
		/// </summary>
		private void comboChannel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if ( comboChannel.SelectedIndex < 0 ) 
					return ;
				// The combo was filled by walking m_chlist, and ListDictionary keeps insertion
				// order. So the combo position is also the position in the key array. The keys
				// must be boxed ints, or CopyTo into an int array throws.
				int[] chindexes = new int [ m_chlist.Count ] ;
				m_chlist.Keys.CopyTo( chindexes , 0 ) ;
				// For example, if m_chlist holds keys 1, 3 and 7 in that order and the second item
				// is picked, chindexes is [1, 3, 7] and m_ChIndex becomes 3.
				m_ChIndex = ( ushort ) chindexes [ comboChannel.SelectedIndex ] ;
				// Clear the current channel equation list
				comboEquationNumber.Items.Clear ( ) ;
				textEquContent.Text = "" ;
				lblEquDescription.Text = "" ;
				// Select out all the "normal" equations only
			
				m_equlist.Clear ( );
				ArrayList appeqs = new ArrayList ( ) ;
				// get all the applicable equations
				TRPublic.Preferences.PrefsSingleton.GetApplicableEquations((int)m_LgIndex, (int)m_ChIndex, ref appeqs);
				for ( int i = 0 ; i < appeqs.Count ; i ++ )
				{
					StruShortEquationInfo eqinfo = ( StruShortEquationInfo ) appeqs [ i ] ;
					// Factory equations are never offered for deletion. Only user equations whose
					// channel type matches the chosen channel are kept.
					if ( eqinfo.Factory == false && eqinfo.ChannelType == m_ChIndex )
					{
						EquationEntry eqentry = new EquationEntry ( ) ;
						eqentry.logger = m_LgIndex ;
						eqentry.channel = m_ChIndex ;
						eqentry.equnumber = eqinfo.EqnNumber ; 
						eqentry.description = eqinfo.EqnDescription ;
						eqentry.equGUID = eqinfo.EqnGUID ;
						m_equlist.Add ( eqentry ) ;
					}
				}
				
				for ( int i = 0 ; i < m_equlist.Count ; i ++ )
				{
					EquationEntry eqentry = ( EquationEntry ) m_equlist [ i ] ;
					comboEquationNumber.Items.Add ( string.Format ( "{0}" , eqentry.description ) ) ;
				}
				// Next stays disabled until an equation is chosen, since the list was just rebuilt
				// with no selection.
				cmdNext.Enabled = false ;
				comboEquationNumber.SelectedIndex = -1 ;
			}
			catch ( Exception ex )
			{
				throw ex ;
			}

		}

		/// <summary>
		/// Copies the chosen entry's number and channel and fills m_equinfo through two preference
		/// lookups. It then shows the source, description and unit, and enables Next.
		/// </summary>
		private void comboEquationNumber_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if ( comboEquationNumber.SelectedIndex < 0 ) 
					return ;
				//Clear data
				textEquContent.Text = "" ;
				bool bret ;
				
				// The combo items were added in m_equlist order, so the same index selects the
				// matching entry.
				EquationEntry eqentry = ( EquationEntry ) m_equlist [ comboEquationNumber.SelectedIndex ] ;
				// The equation number is truncated to ushort and stored in both the field and the
				// info record.
				m_equinfo.EqnNumber = m_EquIndex = ( ushort ) eqentry.equnumber ;
				// The channel is taken from the chosen entry, so the lookup uses the channel the
				// list was built with.
				m_ChIndex = ( ushort ) eqentry.channel ;
				// The result of this call is overwritten. Only the source lookup below decides
				// whether the details are shown.
				bret = TRPublic.Preferences.PrefsSingleton.GetEquationInfoWithoutAxis((int)m_LgIndex , (int)m_ChIndex , (int)m_EquIndex , ref m_equinfo ) ;
				// Get the rest of the details
				bret = TRPublic.Preferences.PrefsSingleton.GetEquationSource(eqentry.equGUID,  ref m_equinfo);
				// Next is enabled after this either way. A failed lookup just shows blank fields.
				if ( bret == true )
				{
					// The source text goes into the read-only multiline box, which scrolls both
					// ways without word wrap.
					textEquContent.Text = m_equinfo.EqnSource ;
					lblEquDescription.Text = m_equinfo.EqnDescription ;
					textUnit.Text = m_equinfo.DefSubUnitSymbol ;
				}
				else
				{
					textEquContent.Text = "" ;
					lblEquDescription.Text = "" ;
					textUnit.Text = "" ;
					
				}
				// Hook up next
				cmdNext.Enabled = true ;
			}
			catch ( Exception ex )
			{
				// The exception is rethrown, as in the other combo handlers, and no message is
				// shown here.
				throw ex ;
			}
		}

		/// <summary>
		/// Opens the file in helpProvider.HelpNamespace at the keyword and Topic navigator set on
		/// the form in InitializeComponent. HelpNamespace holds whatever ConfigureHelp managed to
		/// set.
		/// </summary>
		private void cmdHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpKeyword(this));
			}
			catch ( Exception ex )
			{
				// Errors are shown as a modal dialog through PromptErrorMsg, named with this
				// method and its class.
				TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name , MethodBase.GetCurrentMethod().DeclaringType.Name , OutputKey.ModalDialog , true , false);
			}		
		}

		/// <summary>
		/// Builds the help file path once, from the preferences help folder plus a localized file
		/// name from the resources; it runs from the constructor, before the form loads.
		/// </summary>
		private void ConfigureHelp()
		{
			// Errors are ignored so the wizard still opens when the help path cannot be resolved.
			try
			{
				// This uses the thread culture, unlike the other strings, which use
				// EquationUtility.CI.
				helpProvider.HelpNamespace = TRPublic.Preferences.PathToHelpFiles() + EquationUtility.RM.GetString("HelpFile", Thread.CurrentThread.CurrentCulture);
			}
			catch( System.Exception )
			{
			}
		}
	}
}
