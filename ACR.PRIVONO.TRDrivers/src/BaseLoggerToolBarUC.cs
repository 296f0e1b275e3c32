/*
 * Puts a ComponentOne toolbar at the top of a logger display and turns its button clicks into
 * events on that display's logger. InitializeComponent builds thirteen commands, registers each in
 * the command holder and links it onto the toolbar with its own Click handler. LoadResources then
 * replaces command texts and tool tips with localized resources, UpdateControls shows or hides
 * commands for the current realtime state, and ApplyGlobalPreferences sizes and styles the bar
 * from the shared preferences singleton. Each command handler raises ClickEvent first and then one
 * specific BaseLoggerEventKey on BLoggerDisplay.BLogger; most methods report exceptions through
 * PromptErrorMsg, tagged with the method name and ExcptInfo.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;
using C1.Win.C1Command;

namespace ACR.PRIVONO.TRDrivers
{
	/// <summary>
	/// Summary description for BaseLoggerToolBarUC.
	/// </summary>
	public class BaseLoggerToolBarUC : UserControl
	{
		/// <summary>
		/// Owns every command; LoadResources walks this holder's Commands collection, so a command
		/// not added here gets no localized text or tool tip.
		/// </summary>
		private C1CommandHolder c1HolderMain;		
		private C1ToolBar c1ToolBarActions;
		private C1.Win.C1Command.C1Command c1CommandActionsContact;
		private C1.Win.C1Command.C1Command c1CommandActionsBackup;
		private C1.Win.C1Command.C1Command c1CommandActionsLoggerSetup;		
		private C1.Win.C1Command.C1Command c1CommandActionsCloseLogger;		
		private C1.Win.C1Command.C1Command c1CommandActionsMaximizeRealtime;
		private C1.Win.C1Command.C1Command c1CommandActionsRealtimeOn;
		private C1.Win.C1Command.C1Command c1CommandActionsRealtimeOff;		
		private C1.Win.C1Command.C1Command c1CommandActionsLoggerHelp;
		/// <summary>
		/// Each link places one command on c1ToolBarActions; buttons appear in the order the links
		/// are added to CommandLinks in InitializeComponent.
		/// </summary>
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsContact;
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsBackup;
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsLoggerSetup;		
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsCloseLogger;		
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsMaximizeRealtime;
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsRealtimeOn;
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsRealtimeOff;		
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsLoggerHelp;
		private System.Windows.Forms.ImageList imageListMenu;
		private System.ComponentModel.IContainer components;
		private C1.Win.C1Command.C1Command c1CommandActionsLoggerClear;
		private C1.Win.C1Command.C1Command c1CommandActionsLoggerOK;
		private C1.Win.C1Command.C1Command c1CommandActionsLoggerApply;
		private C1.Win.C1Command.C1Command c1CommandActionsLoggerCancel;
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsLoggerClear;
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsLoggerOK;
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsLoggerApply;
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsLoggerCancel;
		private C1.Win.C1Command.C1Command c1CommandActionsLoggerVChannelWizard;
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsLoggerVChannelWizard;
		/// <summary>
		/// Stays null after the parameterless constructor; ExcptInfo and every handler go through
		/// it to reach the logger.
		/// </summary>
		protected BaseLoggerDisplay m_BLoggerDisplay = null;
		
		#region Construction

		/// <summary>
		/// Construction
		/// </summary>
		public BaseLoggerToolBarUC()
		{
			// Does not attach to a display, call UpdateControls or apply preferences, so commands
			// keep the visibility and look set in InitializeComponent.
			InitializeComponent();
			LoadResources();
		}

		/// <summary>
		/// Construction
		/// </summary>
		public BaseLoggerToolBarUC(BaseLoggerDisplay argBLoggerDisplay)
		{
			// InitializeComponent has to run first because every later step touches the command
			// fields. The display is stored before LoadResources so that any error it reports can
			// already name the logger through ExcptInfo.
			InitializeComponent();			
			m_BLoggerDisplay = argBLoggerDisplay;		
			m_BLoggerDisplay.Controls.Add(this);
			Dock = DockStyle.Top;
			LoadResources();
			// Starts in the Incapable state, which hides Maximize, Start and Stop Realtime until
			// the caller reports another state.
			UpdateControls(BaseLoggerRealtimeKey.Incapable);
			ApplyGlobalPreferences();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds imageListMenu, which InitializeComponent creates with this
			// container.
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Base Logger Property
		/// </summary>
		public virtual BaseLoggerDisplay BLoggerDisplay
		{
			get{return m_BLoggerDisplay;}
			set{m_BLoggerDisplay = value;}
		}

		#endregion

		#region Retrieve procedures

		/// <summary>
		/// Returns primarily base logger name for exception message purposes
		/// </summary>
		public virtual string ExcptInfo
		{
			// Any exception while reaching the name, such as a null display or logger, yields "
			// ()"; a logger named L1 yields " (L1)".
			get
			{
				try
				{
					return " (" + BLoggerDisplay.BLogger.LoggerName + ")";
				}
				catch(Exception)
				{
					return " ()";
				}				
			}
		}

		/// <summary>
		/// Apply global preferences.
		/// </summary>		
		public virtual void ApplyGlobalPreferences()
		{
			try
			{								
				// Look and feel, tool tips, button size and style all come from
				// Preferences.PrefsSingleton, so calling this again after preferences change
				// restyles the bar.
				c1HolderMain.LookAndFeel = Preferences.PrefsSingleton.LookAndFeel;
				c1ToolBarActions.ShowToolTips = Preferences.PrefsSingleton.ToolTips;
				// The control's height follows the button size: if GetToolBarSize returns 32, the
				// designer height of 24 becomes 32.
				c1ToolBarActions.MinButtonSize = Preferences.PrefsSingleton.GetToolBarSize();
				if(Height != c1ToolBarActions.MinButtonSize)
					Height = c1ToolBarActions.MinButtonSize;
				// The Normal style shows image-only buttons and every other style shows text and
				// image; horizontal and vertical looks are always set to the same value.
				if(Preferences.PrefsSingleton.ToolBarStyle == ToolBarStylesEnum.Normal)
					c1ToolBarActions.ButtonLookHorz = c1ToolBarActions.ButtonLookVert = ButtonLookFlags.Image;
				else
					c1ToolBarActions.ButtonLookHorz = c1ToolBarActions.ButtonLookVert = ButtonLookFlags.TextAndImage;
				// Pins the bar to the top-left corner and gives the control the bar's background
				// colour, so any area the bar does not cover matches it.
				c1ToolBarActions.Top = 0;
				c1ToolBarActions.Left = 0;
				BackColor = c1ToolBarActions.BackColor;				
			}
			catch(Exception excp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}			
		}

		/// <summary>
		/// Loads localized command texts and tool tips.
		/// </summary>
		public virtual void LoadResources()
		{
			try
			{
				// Tool tip keys are this prefix plus the command name, for example
				// "ztipc1CommandActionsBackup".
				string tipPrefix = "ztip";
				for(int i = 0; i < c1HolderMain.Commands.Count; i++)
				{
					// The resource key is the command's Name, such as "c1CommandActionsBackup",
					// passed with its current Text, such as "&Backup".
					c1HolderMain.Commands[i].Text = Preferences.GetResource(c1HolderMain.Commands[i].Name, c1HolderMain.Commands[i].Text, TRDriver.RM, TRDriver.CI);
					// The Text passed here is the value assigned on the line above, so the tool
					// tip lookup receives the localized text rather than the designer text.
					c1HolderMain.Commands[i].ToolTipText = Preferences.GetResource(tipPrefix + c1HolderMain.Commands[i].Name, c1HolderMain.Commands[i].Text, TRDriver.RM, TRDriver.CI);
				}
			}
			catch(Exception excp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// Updates menu control icon states based on actual realtime state.
		/// </summary>
		public virtual void UpdateControls(BaseLoggerRealtimeKey argRealtimeKey)
		{
			// Every call first resets the fixed commands: six are shown, while the wizard and the
			// OK, Apply and Cancel commands are hidden again, so code that shows them has to do so
			// after this method runs.
			try
			{
				// Tool bar
				c1CommandActionsContact.Visible = true;
				c1CommandActionsBackup.Visible = true;
				c1CommandActionsLoggerSetup.Visible = true;
				c1CommandActionsLoggerClear.Visible = true;
				c1CommandActionsCloseLogger.Visible = true;
				c1CommandActionsLoggerHelp.Visible = true;
				// Internal use
				c1CommandActionsLoggerVChannelWizard.Visible = false;
				// Tool bar				
				c1CommandActionsLoggerOK.Visible = false;
				c1CommandActionsLoggerApply.Visible = false;
				c1CommandActionsLoggerCancel.Visible = false;				
				// On and any value not listed show Maximize and Stop Realtime and hide Start; Off
				// shows only Start Realtime; Incapable hides all three.
				switch(argRealtimeKey)
				{
					case BaseLoggerRealtimeKey.On:
					default:
						c1CommandActionsMaximizeRealtime.Visible = true;
						c1CommandActionsRealtimeOff.Visible = true;
						c1CommandActionsRealtimeOn.Visible = false;
						break;
					case BaseLoggerRealtimeKey.Off:						
						c1CommandActionsMaximizeRealtime.Visible = false;
						c1CommandActionsRealtimeOff.Visible = false;
						c1CommandActionsRealtimeOn.Visible = true;
						break;
					case BaseLoggerRealtimeKey.Incapable:						
						c1CommandActionsMaximizeRealtime.Visible = false;
						c1CommandActionsRealtimeOff.Visible = false;
						c1CommandActionsRealtimeOn.Visible = false;
						break;
				}				
			}
			catch(Exception excp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);				
			}
		}

		#endregion

		#region Event procedures

		/// <summary>
		/// Contact
		/// </summary>
		private void c1CommandActionsContact_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{							
			// ClickEvent is always raised before the specific event, and if it throws, the
			// specific event is not raised and the error is reported instead.
			try
			{
				// Click
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickEvent);
				// Contact
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ContactEvent);					
			}
			catch(Exception excp)
			{	
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);				
			}			
		}

		/// <summary>
		/// Backup
		/// </summary>
		private void c1CommandActionsBackup_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{			
			// Raises BackupEvent after the click.
			try
			{
				// Click
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickEvent);
				// Backup
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.BackupEvent);					
			}
			catch(Exception excp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);				
			}					
		}

		/// <summary>
		/// Logger Setup
		/// </summary>
		private void c1CommandActionsLoggerSetup_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{			
			// The setup command maps to EditEvent, not to one of the Setup events used by OK,
			// Apply and Cancel.
			try
			{
				// Click
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickEvent);
				// Setup
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.EditEvent);				
			}
			catch(Exception excp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);				
			}	
		}

		/// <summary>
		/// Clear
		/// </summary>
		private void c1CommandActionsLoggerClear_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{			
			// Raises ClearEvent after the click.
			try
			{
				// Click
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickEvent);
				// Clear
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClearEvent);				
			}
			catch(Exception excp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);				
			}	
		}

		/// <summary>
		/// Close logger
		/// </summary>
		private void c1CommandActionsCloseLogger_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			// Raises CloseEvent after the click.
			try
			{
				// Click
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickEvent);
				// Close Logger
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.CloseEvent);				
			}
			catch(Exception excp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);				
			}
		}
		
		/// <summary>
		/// Maximize realtime
		/// </summary>
		private void c1CommandActionsMaximizeRealtime_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{			
			// This button is visible only in the On state or for an unlisted state, as set by
			// UpdateControls.
			try
			{
				// Click
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickEvent);
				// Maximize Realtime
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.MaximizeRealtimeEvent);					
			}
			catch(Exception excp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);				
			}			
		}

		/// <summary>
		/// Realtime On
		/// </summary>
		private void c1CommandActionsRealtimeOn_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{			
			// Start Realtime is visible only when UpdateControls received Off.
			try
			{
				// Click
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickEvent);
				// Start realtime
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.StartRealtimeEvent);				
			}
			catch(Exception excp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);				
			}			
		}	

		/// <summary>
		/// Stop Realtime
		/// </summary>
		private void c1CommandActionsRealtimeOff_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{			
			// Stop Realtime is visible in the same states as Maximize Realtime.
			try
			{
				// Click
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickEvent);
				// Stop realtime
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.StopRealtimeEvent);				
			}
			catch(Exception excp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);				
			}	
		}

		/// <summary>
		/// Virtual Channel Wizard
		/// </summary>
		private void c1CommandActionsLoggerVChannelWizard_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{			
			// Click
			BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickEvent);
			// Channel wizard
			BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.SetupVChannelWizardEvent);
		}

		#endregion

		#region Setup mode

		/// <summary>
		/// Setup OK
		/// </summary>
		private void c1CommandActionsLoggerOK_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{			
			// UpdateControls hides OK, Apply and Cancel, so these three handlers run only after
			// something makes those commands visible again.
			try
			{
				// Click
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickEvent);
				// Setup OK
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.SetupOKEvent);				
			}
			catch(Exception excp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);				
			}	
		}

		/// <summary>
		/// Setup Apply
		/// </summary>
		private void c1CommandActionsLoggerApply_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{	
			// Raises SetupApplyEvent after the click.
			try
			{
				// Click
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickEvent);
				// Setup Apply
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.SetupApplyEvent);				
			}
			catch(Exception excp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);				
			}			
		}

		/// <summary>
		/// Setup Cancel
		/// </summary>
		private void c1CommandActionsLoggerCancel_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{			
			// Raises SetupCancelEvent after the click.
			try
			{
				// Click
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickEvent);
				// Setup Cancel
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.SetupCancelEvent);				
			}
			catch(Exception excp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);				
			}	
		}

		/// <summary>
		/// Help
		/// </summary>
		private void c1CommandActionsLoggerHelp_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			// Raises HelpEvent after the click.
			try
			{
				// Click
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickEvent);
				// Help
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.HelpEvent);					
			}
			catch(Exception excp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);				
			}			
		}

		/// <summary>
		/// MouseDown
		/// </summary>
		private void BaseLoggerToolBarUC_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{		
			// Fires for mouse presses on the control itself, not on its child toolbar, and raises
			// only ClickEvent with no specific event.
			try
			{
				// Click
				BLoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ClickEvent);				
			}
			catch(Exception excp)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excp, MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name);				
			}
		}

		#endregion

		#region Component Designer generated code

		#region Vertical Component Designer Generated Code
		/// <summary>
		/// Creates the commands and links, adds them to the holder and toolbar in matching order,
		/// and hooks each Click handler inside BeginInit and EndInit on the holder. ImageIndex
		/// values 0 to 12 pick 24 by 24 icons from imageListMenu, which is loaded from the
		/// "imageListMenu.ImageStream" resource; Clear uses 8, Help 7, OK, Apply and Cancel 9 to
		/// 11, and the wizard 12.
		/// </summary>
		private void InitializeComponent()
		{						
			components = new System.ComponentModel.Container();
			ResourceManager resources = new System.Resources.ResourceManager(typeof(ACR.PRIVONO.TRDrivers.BaseLoggerToolBarUC));
			c1ToolBarActions = new C1.Win.C1Command.C1ToolBar();
			c1HolderMain = new C1.Win.C1Command.C1CommandHolder();
			c1CommandActionsContact = new C1.Win.C1Command.C1Command();
			c1CommandActionsBackup = new C1.Win.C1Command.C1Command();
			c1CommandActionsLoggerSetup = new C1.Win.C1Command.C1Command();
			c1CommandActionsLoggerClear = new C1.Win.C1Command.C1Command();
			c1CommandActionsCloseLogger = new C1.Win.C1Command.C1Command();
			c1CommandActionsMaximizeRealtime = new C1.Win.C1Command.C1Command();
			c1CommandActionsRealtimeOn = new C1.Win.C1Command.C1Command();
			c1CommandActionsRealtimeOff = new C1.Win.C1Command.C1Command();
			c1CommandActionsLoggerVChannelWizard = new C1.Win.C1Command.C1Command();
			c1CommandActionsLoggerOK = new C1.Win.C1Command.C1Command();
			c1CommandActionsLoggerApply = new C1.Win.C1Command.C1Command();
			c1CommandActionsLoggerCancel = new C1.Win.C1Command.C1Command();
			c1CommandActionsLoggerHelp = new C1.Win.C1Command.C1Command();
			imageListMenu = new System.Windows.Forms.ImageList(components);
			c1TLinkActionsContact = new C1.Win.C1Command.C1CommandLink();
			c1TLinkActionsBackup = new C1.Win.C1Command.C1CommandLink();
			c1TLinkActionsLoggerSetup = new C1.Win.C1Command.C1CommandLink();
			c1TLinkActionsLoggerClear = new C1.Win.C1Command.C1CommandLink();
			c1TLinkActionsCloseLogger = new C1.Win.C1Command.C1CommandLink();
			c1TLinkActionsMaximizeRealtime = new C1.Win.C1Command.C1CommandLink();
			c1TLinkActionsRealtimeOn = new C1.Win.C1Command.C1CommandLink();
			c1TLinkActionsRealtimeOff = new C1.Win.C1Command.C1CommandLink();
			c1TLinkActionsLoggerVChannelWizard = new C1.Win.C1Command.C1CommandLink();
			c1TLinkActionsLoggerOK = new C1.Win.C1Command.C1CommandLink();
			c1TLinkActionsLoggerApply = new C1.Win.C1Command.C1CommandLink();
			c1TLinkActionsLoggerCancel = new C1.Win.C1Command.C1CommandLink();
			c1TLinkActionsLoggerHelp = new C1.Win.C1Command.C1CommandLink();
			((System.ComponentModel.ISupportInitialize)(this.c1HolderMain)).BeginInit();
			this.SuspendLayout();
			//
			// c1ToolBarActions
			//
			this.c1ToolBarActions.ButtonLookHorz = C1.Win.C1Command.ButtonLookFlags.TextAndImage;
			this.c1ToolBarActions.ButtonLookVert = C1.Win.C1Command.ButtonLookFlags.Image;
			this.c1ToolBarActions.CommandHolder = this.c1HolderMain;
			((System.Collections.ArrayList)(this.c1ToolBarActions.CommandLinks)).Add(this.c1TLinkActionsContact);
			((System.Collections.ArrayList)(this.c1ToolBarActions.CommandLinks)).Add(this.c1TLinkActionsBackup);
			((System.Collections.ArrayList)(this.c1ToolBarActions.CommandLinks)).Add(this.c1TLinkActionsLoggerSetup);
			((System.Collections.ArrayList)(this.c1ToolBarActions.CommandLinks)).Add(this.c1TLinkActionsLoggerClear);
			((System.Collections.ArrayList)(this.c1ToolBarActions.CommandLinks)).Add(this.c1TLinkActionsCloseLogger);
			((System.Collections.ArrayList)(this.c1ToolBarActions.CommandLinks)).Add(this.c1TLinkActionsMaximizeRealtime);
			((System.Collections.ArrayList)(this.c1ToolBarActions.CommandLinks)).Add(this.c1TLinkActionsRealtimeOn);
			((System.Collections.ArrayList)(this.c1ToolBarActions.CommandLinks)).Add(this.c1TLinkActionsRealtimeOff);
			((System.Collections.ArrayList)(this.c1ToolBarActions.CommandLinks)).Add(this.c1TLinkActionsLoggerVChannelWizard);
			((System.Collections.ArrayList)(this.c1ToolBarActions.CommandLinks)).Add(this.c1TLinkActionsLoggerOK);
			((System.Collections.ArrayList)(this.c1ToolBarActions.CommandLinks)).Add(this.c1TLinkActionsLoggerApply);
			((System.Collections.ArrayList)(this.c1ToolBarActions.CommandLinks)).Add(this.c1TLinkActionsLoggerCancel);
			((System.Collections.ArrayList)(this.c1ToolBarActions.CommandLinks)).Add(this.c1TLinkActionsLoggerHelp);
			this.c1ToolBarActions.Location = new System.Drawing.Point(0, 0);
			this.c1ToolBarActions.Movable = false;
			this.c1ToolBarActions.Name = "c1ToolBarActions";
			this.c1ToolBarActions.ShowToolTips = false;
			this.c1ToolBarActions.Size = new System.Drawing.Size(1299, 24);
			this.c1ToolBarActions.Text = "Logger ToolBar";
			//
			// c1HolderMain
			//
			((System.Collections.ArrayList)(this.c1HolderMain.Commands)).Add(this.c1CommandActionsContact);
			((System.Collections.ArrayList)(this.c1HolderMain.Commands)).Add(this.c1CommandActionsBackup);
			((System.Collections.ArrayList)(this.c1HolderMain.Commands)).Add(this.c1CommandActionsLoggerSetup);
			((System.Collections.ArrayList)(this.c1HolderMain.Commands)).Add(this.c1CommandActionsLoggerClear);
			((System.Collections.ArrayList)(this.c1HolderMain.Commands)).Add(this.c1CommandActionsCloseLogger);
			((System.Collections.ArrayList)(this.c1HolderMain.Commands)).Add(this.c1CommandActionsMaximizeRealtime);
			((System.Collections.ArrayList)(this.c1HolderMain.Commands)).Add(this.c1CommandActionsRealtimeOn);
			((System.Collections.ArrayList)(this.c1HolderMain.Commands)).Add(this.c1CommandActionsRealtimeOff);
			((System.Collections.ArrayList)(this.c1HolderMain.Commands)).Add(this.c1CommandActionsLoggerVChannelWizard);
			((System.Collections.ArrayList)(this.c1HolderMain.Commands)).Add(this.c1CommandActionsLoggerOK);
			((System.Collections.ArrayList)(this.c1HolderMain.Commands)).Add(this.c1CommandActionsLoggerApply);
			((System.Collections.ArrayList)(this.c1HolderMain.Commands)).Add(this.c1CommandActionsLoggerCancel);
			((System.Collections.ArrayList)(this.c1HolderMain.Commands)).Add(this.c1CommandActionsLoggerHelp);
			this.c1HolderMain.ImageList = this.imageListMenu;
			this.c1HolderMain.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.c1HolderMain.LookAndFeel = C1.Win.C1Command.LookAndFeelEnum.WindowsXP;
			this.c1HolderMain.Owner = this;
			//
			// c1CommandActionsContact
			//
			this.c1CommandActionsContact.ImageIndex = 0;
			this.c1CommandActionsContact.Name = "c1CommandActionsContact";
			this.c1CommandActionsContact.Text = "&Contact";
			this.c1CommandActionsContact.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsContact_Click);
			//
			// c1CommandActionsBackup
			//
			this.c1CommandActionsBackup.ImageIndex = 1;
			this.c1CommandActionsBackup.Name = "c1CommandActionsBackup";
			this.c1CommandActionsBackup.Text = "&Backup";
			this.c1CommandActionsBackup.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsBackup_Click);
			//
			// c1CommandActionsLoggerSetup
			//
			this.c1CommandActionsLoggerSetup.ImageIndex = 2;
			this.c1CommandActionsLoggerSetup.Name = "c1CommandActionsLoggerSetup";
			this.c1CommandActionsLoggerSetup.Text = "Logger Set&up";
			this.c1CommandActionsLoggerSetup.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsLoggerSetup_Click);
			//
			// c1CommandActionsLoggerClear
			//
			this.c1CommandActionsLoggerClear.ImageIndex = 8;
			this.c1CommandActionsLoggerClear.Name = "c1CommandActionsLoggerClear";
			this.c1CommandActionsLoggerClear.Text = "Clear &Data";
			this.c1CommandActionsLoggerClear.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsLoggerClear_Click);
			//
			// c1CommandActionsCloseLogger
			//
			this.c1CommandActionsCloseLogger.ImageIndex = 3;
			this.c1CommandActionsCloseLogger.Name = "c1CommandActionsCloseLogger";
			this.c1CommandActionsCloseLogger.Text = "Close &Logger";
			this.c1CommandActionsCloseLogger.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsCloseLogger_Click);
			//
			// c1CommandActionsMaximizeRealtime
			//
			this.c1CommandActionsMaximizeRealtime.ImageIndex = 4;
			this.c1CommandActionsMaximizeRealtime.Name = "c1CommandActionsMaximizeRealtime";
			this.c1CommandActionsMaximizeRealtime.Text = "&Maximize Realtime";
			this.c1CommandActionsMaximizeRealtime.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsMaximizeRealtime_Click);
			//
			// c1CommandActionsRealtimeOn
			//
			this.c1CommandActionsRealtimeOn.ImageIndex = 5;
			this.c1CommandActionsRealtimeOn.Name = "c1CommandActionsRealtimeOn";
			this.c1CommandActionsRealtimeOn.Text = "St&art Realtime";
			this.c1CommandActionsRealtimeOn.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsRealtimeOn_Click);
			//
			// c1CommandActionsRealtimeOff
			//
			this.c1CommandActionsRealtimeOff.ImageIndex = 6;
			this.c1CommandActionsRealtimeOff.Name = "c1CommandActionsRealtimeOff";
			this.c1CommandActionsRealtimeOff.Text = "St&op Realtime";
			this.c1CommandActionsRealtimeOff.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsRealtimeOff_Click);
			//
			// c1CommandActionsLoggerVChannelWizard
			//
			this.c1CommandActionsLoggerVChannelWizard.ImageIndex = 12;
			this.c1CommandActionsLoggerVChannelWizard.Name = "c1CommandActionsLoggerVChannelWizard";
			this.c1CommandActionsLoggerVChannelWizard.Text = "&Virtual Channel Wizard";
			this.c1CommandActionsLoggerVChannelWizard.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsLoggerVChannelWizard_Click);
			//
			// c1CommandActionsLoggerOK
			//
			this.c1CommandActionsLoggerOK.ImageIndex = 9;
			this.c1CommandActionsLoggerOK.Name = "c1CommandActionsLoggerOK";
			this.c1CommandActionsLoggerOK.Text = "Setup OK";
			this.c1CommandActionsLoggerOK.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsLoggerOK_Click);
			//
			// c1CommandActionsLoggerApply
			//
			this.c1CommandActionsLoggerApply.ImageIndex = 10;
			this.c1CommandActionsLoggerApply.Name = "c1CommandActionsLoggerApply";
			this.c1CommandActionsLoggerApply.Text = "Setup Apply";
			this.c1CommandActionsLoggerApply.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsLoggerApply_Click);
			//
			// c1CommandActionsLoggerCancel
			//
			this.c1CommandActionsLoggerCancel.ImageIndex = 11;
			this.c1CommandActionsLoggerCancel.Name = "c1CommandActionsLoggerCancel";
			this.c1CommandActionsLoggerCancel.Text = "Setup Cancel";
			this.c1CommandActionsLoggerCancel.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsLoggerCancel_Click);
			//
			// c1CommandActionsLoggerHelp
			//
			this.c1CommandActionsLoggerHelp.ImageIndex = 7;
			this.c1CommandActionsLoggerHelp.Name = "c1CommandActionsLoggerHelp";
			this.c1CommandActionsLoggerHelp.Text = "Logger &Help";
			this.c1CommandActionsLoggerHelp.Click += new C1.Win.C1Command.ClickEventHandler(this.c1CommandActionsLoggerHelp_Click);
			//
			// imageListMenu
			//
			this.imageListMenu.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListMenu.ImageSize = new System.Drawing.Size(24, 24);
			this.imageListMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMenu.ImageStream")));
			this.imageListMenu.TransparentColor = System.Drawing.Color.Magenta;
			//
			// c1TLinkActionsContact
			//
			this.c1TLinkActionsContact.Command = this.c1CommandActionsContact;
			//
			// c1TLinkActionsBackup
			//
			this.c1TLinkActionsBackup.Command = this.c1CommandActionsBackup;
			//
			// c1TLinkActionsLoggerSetup
			//
			this.c1TLinkActionsLoggerSetup.Command = this.c1CommandActionsLoggerSetup;
			//
			// c1TLinkActionsLoggerClear
			//
			this.c1TLinkActionsLoggerClear.Command = this.c1CommandActionsLoggerClear;
			//
			// c1TLinkActionsCloseLogger
			//
			this.c1TLinkActionsCloseLogger.Command = this.c1CommandActionsCloseLogger;
			//
			// c1TLinkActionsMaximizeRealtime
			//
			this.c1TLinkActionsMaximizeRealtime.Command = this.c1CommandActionsMaximizeRealtime;
			//
			// c1TLinkActionsRealtimeOn
			//
			this.c1TLinkActionsRealtimeOn.Command = this.c1CommandActionsRealtimeOn;
			//
			// c1TLinkActionsRealtimeOff
			//
			this.c1TLinkActionsRealtimeOff.Command = this.c1CommandActionsRealtimeOff;
			//
			// c1TLinkActionsLoggerVChannelWizard
			//
			this.c1TLinkActionsLoggerVChannelWizard.Command = this.c1CommandActionsLoggerVChannelWizard;
			//
			// c1TLinkActionsLoggerOK
			//
			this.c1TLinkActionsLoggerOK.Command = this.c1CommandActionsLoggerOK;
			//
			// c1TLinkActionsLoggerApply
			//
			this.c1TLinkActionsLoggerApply.Command = this.c1CommandActionsLoggerApply;
			//
			// c1TLinkActionsLoggerCancel
			//
			this.c1TLinkActionsLoggerCancel.Command = this.c1CommandActionsLoggerCancel;
			//
			// c1TLinkActionsLoggerHelp
			//
			this.c1TLinkActionsLoggerHelp.Command = this.c1CommandActionsLoggerHelp;
			//
			// BaseLoggerToolBarUC
			//
			this.Controls.Add(this.c1ToolBarActions);
			this.Name = "BaseLoggerToolBarUC";
			this.Size = new System.Drawing.Size(1184, 24);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BaseLoggerToolBarUC_MouseDown);
			((System.ComponentModel.ISupportInitialize)(this.c1HolderMain)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#endregion
	}
}
