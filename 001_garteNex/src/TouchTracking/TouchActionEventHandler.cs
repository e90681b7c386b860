/*
 * Signature for touch handlers: a sender plus TouchActionEventArgs.
 */
namespace TouchTracking
{
    public delegate void TouchActionEventHandler(object sender, TouchActionEventArgs args);
}
