/*
 * Collects every IPv4 unicast address and its mask from the machine's non-loopback network
 * interfaces into IPsets. DiscoverIPs appends without clearing, so calling it twice lists each
 * address twice.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace garteNex.Sockets
{
    public class LocalAddress
    {
        public List<IPCouples> IPsets { get; private set; } = new List<IPCouples>();

        public LocalAddress()
        {
        }

        public void DiscoverIPs()
        {
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface adapter in adapters)
            {
                if (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    IPInterfaceProperties properties = adapter.GetIPProperties();
                    foreach (UnicastIPAddressInformation ip in properties.UnicastAddresses)
                    {
                        // Only IPv4 addresses are kept, and IPv6 entries on the same adapter are
                        // skipped.
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            IPsets.Add(new IPCouples(ip.Address, ip.IPv4Mask));
                        }
                    }
                }
            }
        }
    }
}
