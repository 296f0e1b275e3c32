/*
 * Window state values: minimized is 0, normal is 1 and maximized is 2.
 */
namespace VELBENIA
{
    public enum BasicWindowStateConstants
    {
        sbwMaximized = 2,
        sbwMinimized = 0,
        sbwNormal = 1
    }

}
