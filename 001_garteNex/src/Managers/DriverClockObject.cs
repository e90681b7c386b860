/*
 * Holds two TimeSpan values, DriverTime and ReceiveTime, and has no logic of its own.
 */
using System;

namespace garteNex.Managers
{
    public class DriverClockObject
    {
        public TimeSpan DriverTime { get; set; }
        public TimeSpan ReceiveTime { get; set; }
    }
}
