/*
 * Carries the MacroEnd file name, and a handler's change to fileName flows back to the caller.
 */
using System.Windows.Forms;

namespace AxVELBENIA
{
    public class _DBasicNoUICtlEvents_MacroEndEvent
    {
        public string fileName;
        public _DBasicNoUICtlEvents_MacroEndEvent(string fileName)
        {
            this.fileName = fileName;
        }
    }
}
