/*
 * A docked toolbar strip for one connection display: six ComponentOne commands whose clicks are
 * forwarded to the display's connection as events. Each command click first raises ClickEvent and
 * then one specific event, and a mouse-down on the strip itself raises only ClickEvent. The
 * display passed to the second constructor is kept in m_BConnectionDisplay, and every handler and
 * ExcptInfo reach the connection through it. Command texts come from resources, enabled states
 * from UpdateControls and appearance from the global preferences. Each method catches its own
 * exceptions and reports them through PromptErrorMsg, tagged with the connection name.
 */
using C1.Win.C1Command;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TRDrivers
{
	public class BaseConnectionToolBarUC : System.Windows.Forms.UserControl
	{
		#region Fields and Constructors 

		private C1.Win.C1Command.C1CommandHolder c1HolderMain;
		private C1.Win.C1Command.C1ToolBar c1ToolBarActions;
		private C1Command c1CommandActionsScanPort;
		private C1Command c1CommandActionsCloseConnection;
		private C1Command c1CommandActionsSettings;
		private C1Command c1CommandActionsAddSite;
		private C1Command c1CommandActionsRefreshConnection;
		private C1Command c1CommandActionsSystemSettings;
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsScanPort;
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsCloseConnection;
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsSettings;
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsAddSite;
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsRefreshConnection;
		private C1.Win.C1Command.C1CommandLink c1TLinkActionsSystemSettings;
		/// <summary>
		/// Stays null with the parameterless constructor until the BConnectionDisplay property is
		/// set; the click handlers dereference it and otherwise end in their catch blocks.
		/// </summary>
		protected ACR.PRIVONO.TRDrivers.BaseConnectionDisplay m_BConnectionDisplay = null;
		private System.Windows.Forms.ImageList imageListMenu;
		private System.ComponentModel.IContainer components;
// -----------------
// CTOR Section 
// -----------------
		public BaseConnectionToolBarUC()
		{
			InitializeComponent();
			// Runs after InitializeComponent because it rewrites texts of the commands that method
			// creates.
			LoadResources();
		}

		public BaseConnectionToolBarUC( BaseConnectionDisplay argBConnectionDisplay )
		{
			InitializeComponent();
			m_BConnectionDisplay = argBConnectionDisplay;
			// The control places itself inside the display it belongs to, so callers do not add it
			// themselves.
			m_BConnectionDisplay.Controls.Add( this );
			this.Dock = DockStyle.Top;
			LoadResources();
			// Initial state: scanning is enabled because of Inactive, and system settings are
			// disabled because of false.
			UpdateControls( AutoscanKey.Inactive, false );
			ApplyGlobalPreferences();
		}

		#endregion Fields and Constructors 

// -----------------
// Dispose Code 
// -----------------
		protected override void Dispose( bool disposing )
		{
			// components owns the image list, which is created with it in InitializeComponent, so
			// the images are released here.
			if ( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code 

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container( );
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BaseConnectionToolBarUC));
			this.c1ToolBarActions = new C1.Win.C1Command.C1ToolBar( );
			this.c1HolderMain = new C1.Win.C1Command.C1CommandHolder( );
			this.c1CommandActionsScanPort = new C1.Win.C1Command.C1Command( );
			this.c1CommandActionsCloseConnection = new C1.Win.C1Command.C1Command( );
			this.c1CommandActionsSettings = new C1.Win.C1Command.C1Command( );
			this.c1CommandActionsAddSite = new C1.Win.C1Command.C1Command( );
			this.c1CommandActionsRefreshConnection = new C1.Win.C1Command.C1Command( );
			this.c1CommandActionsSystemSettings = new C1.Win.C1Command.C1Command( );
			this.imageListMenu = new System.Windows.Forms.ImageList( this.components );
			this.c1TLinkActionsScanPort = new C1.Win.C1Command.C1CommandLink( );
			this.c1TLinkActionsCloseConnection = new C1.Win.C1Command.C1CommandLink( );
			this.c1TLinkActionsSettings = new C1.Win.C1Command.C1CommandLink( );
			this.c1TLinkActionsAddSite = new C1.Win.C1Command.C1CommandLink( );
			this.c1TLinkActionsRefreshConnection = new C1.Win.C1Command.C1CommandLink( );
			this.c1TLinkActionsSystemSettings = new C1.Win.C1Command.C1CommandLink( );
			((System.ComponentModel.ISupportInitialize)(this.c1HolderMain)).BeginInit( );
			this.SuspendLayout( );

			//------------------------------------------------------------

			// 
			//  c1ToolBarActions
			// 
 
			this.c1ToolBarActions.ButtonLookHorz = ( (C1.Win.C1Command.ButtonLookFlags)( C1.Win.C1Command.ButtonLookFlags.Text | C1.Win.C1Command.ButtonLookFlags.Image ) );
			this.c1ToolBarActions.ButtonLookVert = C1.Win.C1Command.ButtonLookFlags.Image;
			this.c1ToolBarActions.CommandHolder = this.c1HolderMain;
			this.c1ToolBarActions.CommandLinks.AddRange( new C1.Win.C1Command.C1CommandLink[] {
								this.c1TLinkActionsScanPort,
								this.c1TLinkActionsCloseConnection,
								this.c1TLinkActionsSettings,
								this.c1TLinkActionsAddSite,
								this.c1TLinkActionsRefreshConnection,
								this.c1TLinkActionsSystemSettings} );
			this.c1ToolBarActions.Location = new System.Drawing.Point( 0, 0 );
			this.c1ToolBarActions.Movable = false;
			this.c1ToolBarActions.Name = "c1ToolBarActions";
			this.c1ToolBarActions.ShowToolTips = false;
			this.c1ToolBarActions.Size = new System.Drawing.Size( 872, 24 );
			this.c1ToolBarActions.Text = "Connection ToolBar";

			//------------------------------------------------------------

			// 
			//  c1HolderMain
			// 
 
			this.c1HolderMain.Commands.AddRange( new C1.Win.C1Command.C1Command[] {
								this.c1CommandActionsScanPort,
								this.c1CommandActionsCloseConnection,
								this.c1CommandActionsSettings,
								this.c1CommandActionsAddSite,
								this.c1CommandActionsRefreshConnection,
								this.c1CommandActionsSystemSettings} );
			this.c1HolderMain.ImageList = this.imageListMenu;
			this.c1HolderMain.ImageTransparentColor = Color.Magenta;
			this.c1HolderMain.LookAndFeel = C1.Win.C1Command.LookAndFeelEnum.Default;
			this.c1HolderMain.Owner = this;

			//------------------------------------------------------------

			// 
			//  c1CommandActionsScanPort
			// 
 
			this.c1CommandActionsScanPort.ImageIndex = 0;
			this.c1CommandActionsScanPort.Name = "c1CommandActionsScanPort";
			this.c1CommandActionsScanPort.Text = "Scan &For Loggers";
			this.c1CommandActionsScanPort.Click += new C1.Win.C1Command.ClickEventHandler( this.c1CommandActionsScanPort_Click );

			//------------------------------------------------------------

			// 
			//  c1CommandActionsCloseConnection
			// 
 
			this.c1CommandActionsCloseConnection.ImageIndex = 1;
			this.c1CommandActionsCloseConnection.Name = "c1CommandActionsCloseConnection";
			this.c1CommandActionsCloseConnection.Text = "C&lose Connection";
			this.c1CommandActionsCloseConnection.Click += new C1.Win.C1Command.ClickEventHandler( this.c1CommandActionsCloseConnection_Click );

			//------------------------------------------------------------

			// 
			//  c1CommandActionsSettings
			// 
 
			this.c1CommandActionsSettings.ImageIndex = 2;
			this.c1CommandActionsSettings.Name = "c1CommandActionsSettings";
			this.c1CommandActionsSettings.Text = "Edit Connection Se&ttings...";
			this.c1CommandActionsSettings.Click += new C1.Win.C1Command.ClickEventHandler( this.c1CommandActionsSettings_Click );

			//------------------------------------------------------------

			// 
			//  c1CommandActionsAddSite
			// 
 
			this.c1CommandActionsAddSite.ImageIndex = 3;
			this.c1CommandActionsAddSite.Name = "c1CommandActionsAddSite";
			this.c1CommandActionsAddSite.Text = "&Add Connection Settings";
			this.c1CommandActionsAddSite.Click += new C1.Win.C1Command.ClickEventHandler( this.c1CommandActionsAddSite_Click );

			//------------------------------------------------------------

			// 
			//  c1CommandActionsRefreshConnection
			// 
 
			this.c1CommandActionsRefreshConnection.ImageIndex = 4;
			this.c1CommandActionsRefreshConnection.Name = "c1CommandActionsRefreshConnection";
			this.c1CommandActionsRefreshConnection.Text = "Refres&h Connection";
			this.c1CommandActionsRefreshConnection.Click += new C1.Win.C1Command.ClickEventHandler( this.c1CommandActionsRefreshConnection_Click );

			//------------------------------------------------------------

			// 
			//  c1CommandActionsSystemSettings
			// 
 
			this.c1CommandActionsSystemSettings.Enabled = false;
			this.c1CommandActionsSystemSettings.ImageIndex = 5;
			this.c1CommandActionsSystemSettings.Name = "c1CommandActionsSystemSettings";
			this.c1CommandActionsSystemSettings.Text = "Apply Syst&em Settings";
			this.c1CommandActionsSystemSettings.Click += new C1.Win.C1Command.ClickEventHandler( this.c1CommandActionsSystemSettings_Click );

			//------------------------------------------------------------

			// 
			//  imageListMenu
			// 
 
			this.imageListMenu.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListMenu.ImageSize = new System.Drawing.Size( 24, 24 );
			this.imageListMenu.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageListMenu.ImageStream" ) ) );
			this.imageListMenu.TransparentColor = Color.Magenta;

			//------------------------------------------------------------

			// 
			//  c1TLinkActionsScanPort
			// 
 
			this.c1TLinkActionsScanPort.Command = this.c1CommandActionsScanPort;

			//------------------------------------------------------------

			// 
			//  c1TLinkActionsCloseConnection
			// 
 
			this.c1TLinkActionsCloseConnection.Command = this.c1CommandActionsCloseConnection;

			//------------------------------------------------------------

			// 
			//  c1TLinkActionsSettings
			// 
 
			this.c1TLinkActionsSettings.Command = this.c1CommandActionsSettings;

			//------------------------------------------------------------

			// 
			//  c1TLinkActionsAddSite
			// 
 
			this.c1TLinkActionsAddSite.Command = this.c1CommandActionsAddSite;

			//------------------------------------------------------------

			// 
			//  c1TLinkActionsRefreshConnection
			// 
 
			this.c1TLinkActionsRefreshConnection.Command = this.c1CommandActionsRefreshConnection;

			//------------------------------------------------------------

			// 
			//  c1TLinkActionsSystemSettings
			// 
 
			this.c1TLinkActionsSystemSettings.Command = this.c1CommandActionsSystemSettings;

			//------------------------------------------------------------

			// 
			// BaseConnectionToolBarUC
			// 
			this.Controls.Add( this.c1ToolBarActions );
			this.Name = "BaseConnectionToolBarUC";
			this.Size = new System.Drawing.Size( 784, 24 );
			this.MouseDown += new System.Windows.Forms.MouseEventHandler( this.BaseConnectionToolBarUC_MouseDown );
			((System.ComponentModel.ISupportInitialize)(this.c1HolderMain)).EndInit( );
			this.ResumeLayout( false );
		}

		#endregion Component Designer generated code 

// ------------------------
// Property Section 
// ------------------------

		public virtual BaseConnectionDisplay BConnectionDisplay
		{
			set { m_BConnectionDisplay = value; }
			get { return m_BConnectionDisplay; }
		}

		public virtual string ExcptInfo
		{
			get { 
				try
				{
					// Throws if the display or its connection is null; for a connection named X
					// the text is " (X)".
					return( " (" + BConnectionDisplay.BConnection.ConnectionName + ")" ); 
				}
				catch( Exception )
				{
					// Any failure gives the empty marker " ()", so error reporting never throws
					// from here.
					return( " ()" ); 
				}
			}
		}

// ------------------------
// Method Section 
// ------------------------

		public virtual void ApplyGlobalPreferences()
		{
			try
			{
				c1HolderMain.LookAndFeel = Preferences.PrefsSingleton.LookAndFeel;
				c1ToolBarActions.ShowToolTips = Preferences.PrefsSingleton.ToolTips;
				c1ToolBarActions.MinButtonSize = Preferences.PrefsSingleton.GetToolBarSize();
				// Keeps the docked control exactly as tall as the toolbar buttons, for example 32
				// when the preference size is 32.
				if ( Height != c1ToolBarActions.MinButtonSize )
					Height = c1ToolBarActions.MinButtonSize;
				// The TextBelowImage style shows images only; every other style shows text
				// together with image.
				if ( Preferences.PrefsSingleton.ToolBarStyle == ToolBarStylesEnum.TextBelowImage )
					c1ToolBarActions.ButtonLookHorz = c1ToolBarActions.ButtonLookVert = ButtonLookFlags.Image;
				else
					c1ToolBarActions.ButtonLookHorz = c1ToolBarActions.ButtonLookVert = ButtonLookFlags.Text | ButtonLookFlags.Image;

				// Copies the toolbar's colour so any area of the control the toolbar does not
				// cover matches it.
				this.BackColor = c1ToolBarActions.BackColor;
			}
			catch( Exception e )
			{
				Preferences.PrefsSingleton.PromptErrorMsg( e, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.AppConsole, true, false);
			}
		}

		public virtual void LoadResources()
		{
			try
			{
				string zTip = "ztip";
				for( int i = 0; i < c1HolderMain.Commands.Count; ++i )
				{
					// The lookup is keyed by the command Name, and the designer text goes in as
					// the second argument.
					c1HolderMain.Commands[ i ].Text = Preferences.GetResource( c1HolderMain.Commands[ i ].Name, c1HolderMain.Commands[ i ].Text, TRDriver.RM, TRDriver.CI );
					// The tooltip key is "ztip" plus the Name, for example
					// "ztipc1CommandActionsScanPort". It runs after the line above, so the Text it
					// passes is the already-looked-up one.
					c1HolderMain.Commands[ i ].ToolTipText = Preferences.GetResource( zTip + c1HolderMain.Commands[ i ].Name, c1HolderMain.Commands[ i ].Text, TRDriver.RM, TRDriver.CI );
				}
			}
			catch( Exception e )
			{
				Preferences.PrefsSingleton.PromptErrorMsg( e, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.AppConsole, true, false);
			}
		}

		public virtual void UpdateControls( AutoscanKey argAutoscanKey, bool isUserDefinedSettings)
		{
			try
			{
				// Scanning is allowed only while autoscan is Inactive; any other key disables the
				// command.
				if ( argAutoscanKey == AutoscanKey.Inactive )
					c1CommandActionsScanPort.Enabled = true;
				else
					c1CommandActionsScanPort.Enabled = false;

				c1CommandActionsSystemSettings.Enabled = isUserDefinedSettings;

				// Adding connection settings is disabled in Advanced mode and enabled in every
				// other mode.
				if ( Preferences.PrefsSingleton.AppMode == AppModeKey.Advanced )
					c1CommandActionsAddSite.Enabled = false;
				else
					c1CommandActionsAddSite.Enabled = true;
			}
			catch( Exception e )
			{
				Preferences.PrefsSingleton.PromptErrorMsg( e, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.AppConsole, true, false);
			}
		}

// ------------------------
// Event Handler Section 
// ------------------------

		void c1CommandActionsScanPort_Click( object sender, ClickEventArgs e )
		{
			try
			{
				// ClickEvent always goes first so the connection sees the click before the
				// specific request, here ScanEvent.
				BConnectionDisplay.BConnection.OnConnectionEvent( BaseConnectionEventKey.ClickEvent );
				BConnectionDisplay.BConnection.OnConnectionEvent( BaseConnectionEventKey.ScanEvent );
			}
			catch( Exception ex )
			{
				Preferences.PrefsSingleton.PromptErrorMsg( ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.AppConsole, true, false);
			}
		}

		/// <summary>
		/// Same two-step pattern as the scan handler, with CloseEvent as the specific request.
		/// </summary>
		void c1CommandActionsCloseConnection_Click( object sender, ClickEventArgs e )
		{
			try
			{
				BConnectionDisplay.BConnection.OnConnectionEvent( BaseConnectionEventKey.ClickEvent );
				BConnectionDisplay.BConnection.OnConnectionEvent( BaseConnectionEventKey.CloseEvent );
			}
			catch( Exception ex )
			{
				Preferences.PrefsSingleton.PromptErrorMsg( ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.AppConsole, true, false);
			}
		}

		/// <summary>
		/// Sends ClickEvent, then EditSettingsEvent.
		/// </summary>
		void c1CommandActionsSettings_Click( object sender, ClickEventArgs e )
		{
			try
			{
				BConnectionDisplay.BConnection.OnConnectionEvent( BaseConnectionEventKey.ClickEvent );
				BConnectionDisplay.BConnection.OnConnectionEvent( BaseConnectionEventKey.EditSettingsEvent );
			}
			catch( Exception ex )
			{
				Preferences.PrefsSingleton.PromptErrorMsg( ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.AppConsole, true, false);
			}
		}

		/// <summary>
		/// Sends ClickEvent, then AddNewSettingsEvent; reachable only while UpdateControls has the
		/// command enabled.
		/// </summary>
		void c1CommandActionsAddSite_Click( object sender, ClickEventArgs e )
		{
			try
			{
				BConnectionDisplay.BConnection.OnConnectionEvent( BaseConnectionEventKey.ClickEvent );
				BConnectionDisplay.BConnection.OnConnectionEvent( BaseConnectionEventKey.AddNewSettingsEvent );
			}
			catch( Exception ex )
			{
				Preferences.PrefsSingleton.PromptErrorMsg( ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.AppConsole, true, false);
			}
		}

		/// <summary>
		/// Sends ClickEvent, then RefreshEvent.
		/// </summary>
		void c1CommandActionsRefreshConnection_Click( object sender, ClickEventArgs e )
		{
			try
			{
				BConnectionDisplay.BConnection.OnConnectionEvent( BaseConnectionEventKey.ClickEvent );
				BConnectionDisplay.BConnection.OnConnectionEvent( BaseConnectionEventKey.RefreshEvent );
			}
			catch( Exception ex )
			{
				Preferences.PrefsSingleton.PromptErrorMsg( ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.AppConsole, true, false);
			}
		}

		/// <summary>
		/// Sends ClickEvent, then ApplySystemSettingsEvent; the command starts disabled and is
		/// enabled only by UpdateControls with isUserDefinedSettings true.
		/// </summary>
		void c1CommandActionsSystemSettings_Click( object sender, ClickEventArgs e )
		{
			try
			{
				BConnectionDisplay.BConnection.OnConnectionEvent( BaseConnectionEventKey.ClickEvent );
				BConnectionDisplay.BConnection.OnConnectionEvent( BaseConnectionEventKey.ApplySystemSettingsEvent );
			}
			catch( Exception ex )
			{
				Preferences.PrefsSingleton.PromptErrorMsg( ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.AppConsole, true, false);
			}
		}

		/// <summary>
		/// Clicks on the strip outside the toolbar buttons raise only ClickEvent, with no follow-up
		/// request.
		/// </summary>
		void BaseConnectionToolBarUC_MouseDown( object sender, MouseEventArgs e )
		{
			try
			{
				BConnectionDisplay.BConnection.OnConnectionEvent( BaseConnectionEventKey.ClickEvent );
			}
			catch( Exception ex )
			{
				Preferences.PrefsSingleton.PromptErrorMsg( ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.AppConsole, true, false);
			}
		}
	}
}
