/*
 * Plain holder for one received package: sender IP, uid, subdevice, value, driver time, universe,
 * subdevice count and DMX addresses; all but IP and uid have setters internal to this assembly.
 */
using System;
using System.Net;

namespace garteNex.Models
{
    public class ReceivedPackageObj
    {
        public IPAddress IP { get; set; }
        public byte[] uid { get; set; }
        public short subdevice { get; internal set; }
        public byte actualvalue { get; internal set; }
        public TimeSpan driverTime { get; internal set; }
        public byte[] universe { get; internal set; }
        public int numberOfSubs { get; internal set; }
        public int[] dmxAddresses { get; internal set; }
    }
}
