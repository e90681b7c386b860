using System;

namespace TouchTracking
{
    /// <summary>
    /// Data of one touch action, handed to TouchActionEventHandler.
    /// </summary>
    public class TouchActionEventArgs : EventArgs
    {
    }
}
