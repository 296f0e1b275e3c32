using System;
using System.Windows.Forms;
using System.Reflection;

using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;

using C1.Win.C1FlexGrid;

namespace ACR.SRPLogger
{
	/// <summary>
	/// Display part of the SRP logger: hosts the status control and the toolbar.
	/// </summary>
	public class SRPLoggerDisplay : BaseLoggerDisplay
	{
		#region Private constants, Readonly statics and Statics
		//none
		#endregion Private constants, Readonly statics and Statics

		#region Private data Members
		private SRPStatusGUI2 m_LoggerStatusUC = null;
		#endregion Private data Members

		#region Constructors/Destructors
		public SRPLoggerDisplay()
			: base()
		{
			// The parameterised constructor chains here and calls InitializeComponent again; it is
			// empty, so calling it twice does nothing.
			this.InitializeComponent();
		}

		/// <param name="argSRPLogger">The logger this display belongs to.</param>
		public SRPLoggerDisplay(SRPLogger argSRPLogger)
			: this()
		{
			this.InitializeComponent();
			this.m_BLogger = argSRPLogger;
			m_IsUsingBaseLoggerToolBarUC = true;
			// The toolbar is built only when a logger is given; the parameterless constructor
			// leaves ToolBarControl unset.
			this.ToolBarControl = new BaseLoggerToolBarUC(this);
		}
		/// <summary>
		/// Private definition to get past the designer limitations - 
		/// necessary to get this getting compiled when library first opened
		/// in visual studio for the first time.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion Constructors/Destructors

		#region Properties

		#region Window Controls
		public override Control StatusControl
		{
			get { return this.m_LoggerStatusUC; }
			// The cast throws if the control is not an SRPStatusGUI2.
			set { this.m_LoggerStatusUC = (SRPStatusGUI2)value; }
		}

		internal SRPStatusGUI2 LoggerStatusUC
		{
			get { return this.m_LoggerStatusUC; }
			set { this.m_LoggerStatusUC = value; }
		}
		#endregion Window Controls

		#endregion Properties

		#region Methods
		/// <summary>
		/// This updates everything visible on the screen for a selected logger.
		/// </summary>
		/// <param name="isFreshStatusDisplay">Whether the status display is freshly shown.</param>
		public override void UpdateDisplayControls(bool isFreshStatusDisplay)
		{
			try
			{
				// The status control may not have been assigned yet, so a missing control is
				// skipped rather than treated as an error.
				if (LoggerStatusUC != null)
				{
					LoggerStatusUC.UpdateControls(isFreshStatusDisplay);
				}
			}
			catch (Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e, MethodInfo.GetCurrentMethod().Name,
					MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.PopupOnlyIfErrorLogging, true, false);
			}
		}
		/// <summary>
		/// This updates everything visible on the screen for a selected logger.
		/// </summary>
		/// <param name="argRealtimeKey">Realtime state of the logger.</param>
		/// <param name="isFreshStatusDisplay">Whether the status display is freshly shown.</param>
		public override void UpdateDisplayControls(BaseLoggerRealtimeKey argRealtimeKey, bool isFreshStatusDisplay)
		{
			try
			{
				UpdateDisplayControls(isFreshStatusDisplay);
				UpdateDisplayControls(argRealtimeKey);
				// This runs after both updates so the status control ends up in front of the
				// toolbar; a null status control throws here, and the error is reported.
				ToolBarControl.SendToBack();
				LoggerStatusUC.BringToFront();
			}
			catch (Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e, MethodInfo.GetCurrentMethod().Name,
					MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.PopupOnlyIfErrorLogging, true, false);
			}
		}

		#endregion Methods

	}
}
