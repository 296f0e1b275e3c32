/*
 * Trace category values, each a single bit except sbtNone (0) and sbtAll (0xff, all eight low
 * bits).
 */
namespace VELBENIA
{
    public enum BasicTraceConstants
    {
        sbtAction = 1,
        sbtActionEvent = 4,
        sbtAll = 0xff,
        sbtExecution = 0x80,
        sbtInternal = 0x40,
        sbtNone = 0,
        sbtQuery = 2,
        sbtQueryEvent = 8
    }

}
