/*
 * Carries DebugTrace text, and the multicaster returns a handler's edited text to the caller.
 */
using System.Windows.Forms;

namespace AxVELBENIA
{
    public class _DBasicNoUICtlEvents_DebugTraceEvent
    {
        public string text;
        public _DBasicNoUICtlEvents_DebugTraceEvent(string text)
        {
            this.text = text;
        }
    }
}
