/*
 * A logger display panel that holds an OWLStatusGUI status control and a base toolbar, and
 * forwards refresh requests to the status control when one has been assigned. The full refresh
 * also pushes the toolbar behind the status control so the status view is on top. Any exception is
 * shown in a message box through the preferences singleton.
 */
using System;
using System.Windows.Forms;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using static ACR.PRIVONO.TRPublic.Preferences;
using System.Reflection;

namespace ACR.OwlLogger
{
    public class OwlLoggerDisplay : BaseLoggerDisplay
    {
        #region private fields
        private OWLStatusGUI m_LoggerStatusUC = null;
        #endregion

        public OwlLoggerDisplay()
        {

            InitializeComponent();
        }

        public OwlLoggerDisplay(OwlLogger argOwlLogger)
            : this()
        {
            // InitializeComponent already ran through this() and has an empty body, so this second
            // call changes nothing.
            InitializeComponent();
            m_BLogger = argOwlLogger;
            m_IsUsingBaseLoggerToolBarUC = true;
            // The toolbar is built with this display passed in, and the flag set just above marks
            // that the base toolbar control is in use.
            this.ToolBarControl = new BaseLoggerToolBarUC(this);
        }

        private void InitializeComponent()
        {
        }

        #region Properties
        public override Control StatusControl
        {
            get
            {
                return (m_LoggerStatusUC);
            }
            set
            {
                // Casts to OWLStatusGUI, so assigning any other Control type throws
                // InvalidCastException. Null is accepted and clears the status control.
                m_LoggerStatusUC = (OWLStatusGUI)value;
            }
        }

        internal OWLStatusGUI LoggerStatusUC
        {
            get
            {
                return (m_LoggerStatusUC);
            }
            set
            {
                m_LoggerStatusUC = value;
            }
        }
        #endregion

        #region Public method
        public override void UpdateDisplayControls(bool isFreshStatusDisplay)
        {
            try
            {
                // With no status control assigned, the refresh does nothing.
                if (LoggerStatusUC != null)
                {
                    LoggerStatusUC.UpdateControls(isFreshStatusDisplay);
                }
            }
            catch (Exception exp)
            {
                PrefsSingleton.PromptErrorMsg(exp, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true, false);
            }
        }

        public override void UpdateDisplayControls(BaseLoggerRealtimeKey argRealtimeKey, bool isFreshStatusDisplay)
        {
            try
            {
                // The status refresh runs first, then the overload taking the realtime key, and
                // only then the z-order change.
                UpdateDisplayControls(isFreshStatusDisplay);
                UpdateDisplayControls(argRealtimeKey);

                // Bring up the status interface
                ToolBarControl.SendToBack();

                if (LoggerStatusUC != null)
                {
                    LoggerStatusUC.BringToFront();
                }
            }
            catch (Exception exp)
            {
                PrefsSingleton.PromptErrorMsg(exp, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true, false);

            }
        }
        #endregion
    }
}
