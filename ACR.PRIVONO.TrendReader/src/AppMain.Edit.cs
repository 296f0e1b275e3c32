/*
 * Sets the enabled state of the Edit menu's five commands from a flag array.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TrendReader
{
    public partial class AppMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Flags map in order to cut, copy, paste, select all and delete. An array shorter than
        /// five throws, which is reported and leaves the earlier commands already set.
        /// </summary>
        private void EditToggle(bool[] enables)
        {
            try
            {
                c1CommandEditCut.Enabled = enables[0];
                c1CommandEditCopy.Enabled = enables[1];
                c1CommandEditPaste.Enabled = enables[2];
                c1CommandEditSelectAll.Enabled = enables[3];
                c1CommandEditDelete.Enabled = enables[4];
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.ViewLogFileOnly, true);
            }
        }
    }
}
