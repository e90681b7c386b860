/*
 * Holds a pair of addresses, a local IP and a subnet IP, which only the constructor sets.
 */
using System.Net;

namespace garteNex.Sockets
{
    public class IPCouples
    {
        public IPAddress LocalIP { get; private set; }
        public IPAddress SubNetIP { get; private set; }

        public IPCouples(IPAddress LocalIP, IPAddress SubNetIP)
        {
            this.LocalIP = LocalIP;
            this.SubNetIP = SubNetIP;
        }
    }
}
