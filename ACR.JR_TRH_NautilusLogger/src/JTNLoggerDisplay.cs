/*
 * Provides the display for a JR_TRH_NautilusLogger on top of the base logger display, pairing the
 * shared base toolbar with a JR_TRH_NAUTILUSStatusGUI2 status control. The constructor that takes
 * a logger stores it and builds the toolbar around this display. The status control is assigned
 * afterwards through either property, and both properties share one field. Refresh calls are
 * passed on to the status control, and any exception is reported through the preferences singleton
 * instead of being thrown.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using static ACR.PRIVONO.TRPublic.Preferences;

namespace ACR.JR_TRH_NautilusLogger
{
    public class JTNLoggerDisplay : BaseLoggerDisplay
    {
        /// <summary>
        /// Null until a status control is assigned, and updates skip it while it is null.
        /// </summary>
        JR_TRH_NAUTILUSStatusGUI2 m_LoggerStatusUC = null;

        public JTNLoggerDisplay()
        {
            InitializeComponent();
        }

        public JTNLoggerDisplay(JR_TRH_NautilusLogger argJTNLogger)
            : this()
        {
            InitializeComponent();
            m_BLogger = argJTNLogger;
            m_IsUsingBaseLoggerToolBarUC = true;
            ToolBarControl = new BaseLoggerToolBarUC(this);
        }

        void InitializeComponent()
        {
        }

        // --------------------- PUBLIC PROPERTIES ---------------------

        #region PUBLIC PROPERTIES

        public override Control StatusControl
        {
            get { return m_LoggerStatusUC; }
            // The cast accepts null but throws InvalidCastException for any other Control type.
            set { m_LoggerStatusUC = (JR_TRH_NAUTILUSStatusGUI2)value; }
        }

        internal JR_TRH_NAUTILUSStatusGUI2 LoggerStatusUC
        {
            get { return m_LoggerStatusUC; }
            set { m_LoggerStatusUC = value; }
        }
        #endregion PUBLIC PROPERTIES

        // -------------------------- PUBLIC METHODS -------------------------

        #region PUBLIC METHODS
        public override void UpdateDisplayControls(bool isFreshStatusDisplay)
        {
            try
            {
                if (LoggerStatusUC != null)
                {
                    LoggerStatusUC.UpdateControls(isFreshStatusDisplay);
                }
            }
            catch (Exception exc)
            {
                PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Other, true, false);
            }
        }

        public override void UpdateDisplayControls(BaseLoggerRealtimeKey argRealtimeKey, bool isFreshStatusDisplay)
        {
            try
            {
                // The status control is refreshed first, then the key-based overload runs; after
                // that the toolbar is sent back and the status control is brought to the front so
                // it stays drawn over the toolbar.
                UpdateDisplayControls(isFreshStatusDisplay);
                UpdateDisplayControls(argRealtimeKey);
                ToolBarControl.SendToBack();
                if (LoggerStatusUC != null)
                {
                    LoggerStatusUC.BringToFront();
                }
            }
            catch (Exception exc)
            {
                PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Other, true, false);
            }
        }
        #endregion PUBLIC METHODS
    }
}
