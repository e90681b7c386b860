/*
 * Popup kinds: current is 0 and voltage is 1.
 */
namespace garteNex.Enums
{
    public enum PopupType
    {
        currentPopup = 0,
        voltagePopup = 1
    }
}
