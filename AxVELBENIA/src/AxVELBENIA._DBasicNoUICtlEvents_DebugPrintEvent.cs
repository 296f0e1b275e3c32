/*
 * Carries DebugPrint text, and text that a handler rewrites is copied back to the caller.
 */
using System.Windows.Forms;

namespace AxVELBENIA
{
    public class _DBasicNoUICtlEvents_DebugPrintEvent
    {
        public string text;
        public _DBasicNoUICtlEvents_DebugPrintEvent(string text)
        {
            this.text = text;
        }
    }
}
