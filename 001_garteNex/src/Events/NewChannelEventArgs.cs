/*
 * Event data that carries a channel number, which can still be changed after construction.
 */
using System;

namespace garteNex.Events
{
    public class NewChannelEventArgs : EventArgs
    {
        public int Channel { get; set; }

        public NewChannelEventArgs(int channel)
        {
            Channel = channel;
        }
    }
}
