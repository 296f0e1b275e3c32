/*
 * Carries the MacroBegin file name, and a fileName that a handler assigns is returned to the
 * caller.
 */
using System.Windows.Forms;

namespace AxVELBENIA
{
    public class _DBasicNoUICtlEvents_MacroBeginEvent
    {
        public string fileName;
        public _DBasicNoUICtlEvents_MacroBeginEvent(string fileName)
        {
            this.fileName = fileName;
        }
    }
}
