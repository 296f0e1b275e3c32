/*
 * Shows modal message boxes through a wrapper whose owner window falls back to the main form held
 * by the preferences singleton when one exists, and can be forced to none. Every static Show
 * overload ends in the full overload, which builds an MBox, calls ShowDialog and returns the
 * Result field that ShowDialog fills in. ShowDialog moves itself onto the owner's UI thread when
 * needed. Around the box it turns the singleton's realtime top-most mode off, then turns it back
 * on. ShowError turns an exception into localized text for that same path.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace ACR.PRIVONO.TRPublic
{
    /// <summary>
    /// This class just allows the MsgBox class to be defined without an owner form.
    /// It's just for the old code that does not specify an owner form for
    /// calls to MsgBox. This it to avoid errors when MsgBox is called
    /// to display an error message before PrefsSingleton.FormMain
    /// has been defined.
    /// </summary>
    public class MBox
    {
        /// <summary>
        /// The instance carries every MessageBox.Show argument so that ShowDialog can take no
        /// parameters and be re-invoked through a delegate on another thread; Result is written
        /// there and read back by the static Show.
        /// </summary>
        public MessageBoxButtons Buttons;
        public string Caption;
        public MessageBoxDefaultButton DefaultButton;
        public MessageBoxIcon Icon;
        public Form Owner;
        public DialogResult Result;
        public string Text;

        #region Ctors

        /// <summary>
        /// Owner becomes FormMain only when both the singleton and its form exist; otherwise it
        /// stays null, so building an MBox before the main form is set up does not fail.
        /// </summary>
        public MBox()
        {
            if ((Preferences.PrefsSingleton != null) && (Preferences.PrefsSingleton.FormMain != null))
            {
                Owner = Preferences.PrefsSingleton.FormMain;
            }
            else
            {
                Owner = null;
            }

            Text = "";
            Caption = "";
            Buttons = MessageBoxButtons.OK;
            Icon = MessageBoxIcon.None;
            DefaultButton = MessageBoxDefaultButton.Button1;
            Result = DialogResult.None;
        }

        /// <summary>
        /// An explicit owner always wins. A null owner falls back to FormMain unless
        /// argIsEnforceNullOwner is true, in which case Owner stays null even when FormMain exists.
        /// </summary>
        public MBox(Form argOwner, string argText,
            string argCaption, MessageBoxButtons argButtons,
            MessageBoxIcon argIcon, MessageBoxDefaultButton argDefaultButton,
            bool argIsEnforceNullOwner, DialogResult argResult)
        {
            if (argOwner != null)
            {
                Owner = argOwner;
            }
            else if ((!argIsEnforceNullOwner)
                && (Preferences.PrefsSingleton != null)
                && (Preferences.PrefsSingleton.FormMain != null))
            {
                Owner = Preferences.PrefsSingleton.FormMain;
            }
            else
            {
                Owner = null;
            }

            Text = argText;
            Caption = argCaption;
            Buttons = argButtons;
            Icon = argIcon;
            DefaultButton = argDefaultButton;
            Result = argResult;
        }

        #endregion


        #region instance methods top level 
        #region sync instance methods top level 
        /// <summary>
        /// These overloads fill omitted arguments with 0, which for these enums means OK, None and
        /// Button1. With no owner given, null is passed on, so the owner rule of the constructor
        /// decides.
        /// </summary>
        public static DialogResult Show(string argText, bool argIsEnforceNullOwner)
        {
            return Show(null, argText, "", 0, 0, 0, argIsEnforceNullOwner);
        }
        public static DialogResult Show(Form argOwner,
            string argText, bool argIsEnforceNullOwner)
        {
            return Show(argOwner, argText, "", 0, 0, 0, argIsEnforceNullOwner);
        }
        public static DialogResult Show(string argText,
            string argCaption, bool argIsEnforceNullOwner)
        {
            return Show(null, argText, argCaption, 0, 0, 0, argIsEnforceNullOwner);
        }
        public static DialogResult Show(Form argOwner, string argText,
            string argCaption, bool argIsEnforceNullOwner)
        {
            return Show(argOwner, argText, argCaption, 0, 0, 0, argIsEnforceNullOwner);
        }
        public static DialogResult Show(string argText,
            string argCaption, MessageBoxButtons argButtons,
            bool argIsEnforceNullOwner)
        {
            return Show(null, argText, argCaption, argButtons, 0, 0, argIsEnforceNullOwner);
        }
        public static DialogResult Show(Form argOwner, string argText,
            string argCaption, MessageBoxButtons argButtons,
            bool argIsEnforceNullOwner)
        {
            return Show(argOwner, argText, argCaption, argButtons, 0, 0, argIsEnforceNullOwner);
        }
        public static DialogResult Show(string argText,
            string argCaption, MessageBoxButtons argButtons,
            MessageBoxIcon argIcon, bool argIsEnforceNullOwner)
        {
            return Show(null, argText, argCaption, argButtons, argIcon, 0, argIsEnforceNullOwner);
        }
        public static DialogResult Show(Form argOwner, string argText, string argCaption,
            MessageBoxButtons argButtons, MessageBoxIcon argIcon, bool argIsEnforceNullOwner)
        {
            return Show(argOwner, argText, argCaption, argButtons, argIcon, 0, argIsEnforceNullOwner);
        }
        public static DialogResult Show(string argText, string argCaption,
            MessageBoxButtons argButtons, MessageBoxIcon argIcon,
            MessageBoxDefaultButton argDefaultButton, bool argIsEnforceNullOwner)
        {
            return Show(null, argText, argCaption, argButtons, argIcon, argDefaultButton,
                argIsEnforceNullOwner);
        }
        /// <summary>
        /// Returns DialogResult.None when building or showing fails, after the error has been
        /// reported through the singleton. The constructor gets 0 (DialogResult.None) as the
        /// starting Result, so a box that never appears also yields None.
        /// </summary>
        public static DialogResult Show(Form argOwner, string argText, string argCaption,
            MessageBoxButtons argButtons, MessageBoxIcon argIcon,
            MessageBoxDefaultButton argDefaultButton, bool argIsEnforceNullOwner)
        {
            try
            {
                MBox M = new MBox(argOwner, argText, argCaption, argButtons,
                    argIcon, argDefaultButton, argIsEnforceNullOwner, 0);
                // This may run on a worker thread; ShowDialog then marshals itself, but it still
                // writes into this same instance, so M.Result holds the user's choice once the
                // call returns.
                M.ShowDialog();

                return M.Result;
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name,
                        MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
                return DialogResult.None;
            }
        }
        /// <summary>
        /// Resets the wait cursor so the box is usable. It then joins three resource-formatted
        /// lines (exception message, target site, stack trace), each followed by blank-line
        /// separators, under the ErrorTitle caption.
        /// </summary>
        public static void ShowError(Exception excpt)
        {
            Cursor.Current = Cursors.Default;
            string argText;
            string StackLine = string.Format(Preferences.RM.GetString("ErrorLine2", Preferences.CI), excpt.Message) + '\n' + '\n';
            string SiteLine = string.Format(Preferences.RM.GetString("ErrorLine1", Preferences.CI), excpt.TargetSite) + '\n' + '\n';
            string TraceLine = string.Format(Preferences.RM.GetString("ErrorLine3", Preferences.CI), excpt.StackTrace + '\n' + '\n');
            string argCaption = Preferences.RM.GetString("ErrorTitle", Preferences.CI);
            argText = StackLine + SiteLine + TraceLine;
            // Passing false lets the box attach to FormMain when it exists.
            Show(argText, argCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
        }
        #endregion // sync instance methods top level 
        #endregion // instance methods top level

        #region instance methods with new methodish names (for consistency elsewhere in the Rb processor)
        #region sync new instance methods with new methodish names
        private delegate void ShowDialogDelegate();
        private void ShowDialog()
        {
            bool iswindowadded = false;

            try
            {
                // Calling a form from a thread other than its own is not allowed, so the method
                // queues itself on the owner's thread. It blocks on the wait handle until that run
                // has shown and closed the box, then returns without touching the top-most state
                // itself.
                if ((Owner != null) && Owner.InvokeRequired)
                {
                    IAsyncResult iar = Owner.BeginInvoke(new ShowDialogDelegate(ShowDialog));
                    iar.AsyncWaitHandle.WaitOne();
                    Owner.EndInvoke(iar);

                    return;
                }

                // The flag is set before RealtimeTopMostOff so the finally block restores top-most
                // mode even if turning it off or showing the box throws. The marshalling path
                // above never sets it, so only the run that actually shows the box toggles the
                // mode.
                iswindowadded = true;
                if (Preferences.PrefsSingleton != null)
                {
                    // Top-most mode is turned off first, which keeps other windows from staying
                    // above the message box while it waits for the user.
                    Preferences.PrefsSingleton.RealtimeTopMostOff();
                }
                Result = MessageBox.Show(this.Owner, this.Text, this.Caption, this.Buttons, 
                    this.Icon, this.DefaultButton);
            }

            catch (Exception exc)
            {
                if (Preferences.PrefsSingleton != null)
                {
                    Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodInfo.GetCurrentMethod().Name,
                            MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
                }
            }
            finally
            {
                if (iswindowadded && (Preferences.PrefsSingleton != null))
                {
                    Preferences.PrefsSingleton.RealtimeTopMostOn();
                }
            }
        }
        #endregion // sync new instance methods with new methodish names
        #endregion // instance methods with new methodish names
    }
}
