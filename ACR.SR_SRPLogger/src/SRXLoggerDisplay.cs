/*
 * Shows an SR_SRPLogger through one SRPStatusGUI2 status control and sends display refreshes to
 * it. The logger constructor stores the logger in m_BLogger and builds the shared toolbar.
 * StatusControl and LoggerStatusUC read and write the same field. A realtime refresh updates the
 * status control, then the realtime key, then puts the toolbar behind the status control.
 * PromptErrorMsg reports any exception instead of letting it leave the method.
 */
using System;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using System.Reflection;
using System.Windows.Forms;

namespace ACR.SR_SRPLogger
{
	public class SRXLoggerDisplay : BaseLoggerDisplay
	{
		private SRPStatusGUI2 m_LoggerStatusUC = null;

		public SRXLoggerDisplay()
		{
			InitializeComponent();
		}

		public SRXLoggerDisplay(SR_SRPLogger argSRXLogger) : this()
		{
			InitializeComponent();

			m_BLogger = argSRXLogger;
			m_IsUsingBaseLoggerToolBarUC = true;
			ToolBarControl = new BaseLoggerToolBarUC(this);
		}

		private void InitializeComponent()
		{
		}

		public override System.Windows.Forms.Control StatusControl
		{
			get
			{
				return this.m_LoggerStatusUC;
			}
			set
			{
				// Casting through object throws InvalidCastException for any control that is not
				// an SRPStatusGUI2, while null passes through.
				this.m_LoggerStatusUC = ((SRPStatusGUI2)(object)value);
			}
		}

		internal SRPStatusGUI2 LoggerStatusUC
		{
			get
			{
				return this.m_LoggerStatusUC;
			}
			set
			{
				this.m_LoggerStatusUC = value;
			}
		}

		public override void UpdateDisplayControls(bool isFreshStatusDisplay)
		{
			try
			{
				if (LoggerStatusUC != null)
				{
					this.LoggerStatusUC.UpdateControls(isFreshStatusDisplay);
				}
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + this.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.None, true, false);
			}
		}

		public override void UpdateDisplayControls(BaseLoggerRealtimeKey argRealtimeKey, bool isFreshStatusDisplay)
		{
			try
			{
				this.UpdateDisplayControls(isFreshStatusDisplay);
				this.UpdateDisplayControls(argRealtimeKey);
				this.ToolBarControl.SendToBack();
				// With no status control assigned this throws NullReferenceException, which the
				// catch below reports.
				this.LoggerStatusUC.BringToFront();
			}
			catch (Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name + this.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.None, true, false);
			}
		}
	}
}
