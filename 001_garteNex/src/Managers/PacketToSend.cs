using garteNex.Enums;
using garteNex.Models;
using LiteDB;

namespace garteNex.Managers
{
    /// <summary>
    /// Holds a packet that is to be sent to a driver.
    /// </summary>
    class PacketToSend
    {
        /// <summary>
        /// All members are get-only, so a packet's target, pid and payload are fixed once it is
        /// queued.
        /// </summary>
        public Driver driverInfo { get; }
        public byte pid { get; }
        public byte[] config { get; }

        public PacketToSend(Driver driverInfo, byte pid, byte[] config)
        {
            this.driverInfo = driverInfo;
            this.pid = pid;
            this.config = config;
        }
    }
    
}
