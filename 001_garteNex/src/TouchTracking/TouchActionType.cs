/*
 * Touch stages, from entered and pressed through moved and released to exited or cancelled.
 */
namespace TouchTracking
{
    public enum TouchActionType
    {
        Entered = 0,
        Pressed = 1,
        Moved = 2,
        Released = 3,
        Exited = 4,
        Cancelled = 5
    }
}
