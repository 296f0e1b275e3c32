/*
 * Three process display modes: none (0), only (1) and both (2).
 */
namespace VELBENIA
{
    public enum BasicProcDisplayModeConstants
    {
        sbcProcBoth = 2,
        sbcProcNone = 0,
        sbcProcOnly = 1
    }

}
