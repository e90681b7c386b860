/*
 * Side menu item states: enabled, disabled, or highlighted.
 */
namespace garteNex.Enums
{
    public enum SideMenuState
    {
        Enabled = 0,
        Disabled = 1,
        Highlighted = 2
    }
}
