/*
 * Eight taskbar icon modes, valued 0 through 7, each named for an icon choice paired with a system
 * menu choice.
 */
namespace VELBENIA
{
    public enum BasicTaskbarIconModeConstants
    {
        sbcIconBothSysmenuBoth = 7,
        sbcIconBothSysmenuNone = 3,
        sbcIconEndSysmenuEnd = 6,
        sbcIconEndSysmenuNone = 2,
        sbcIconNoneSysmenuBoth = 4,
        sbcIconNoneSysmenuNone = 0,
        sbcIconPauseSysmenuNone = 1,
        sbcIconPauseSysmenuPause = 5
    }

}
