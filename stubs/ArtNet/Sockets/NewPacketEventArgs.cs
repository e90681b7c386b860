// Stand-in for the Art-Net library's packet event data: the sender's endpoint and the packet.
using System;
using System.Net;

namespace ArtNet.Sockets
{
    public class NewPacketEventArgs<T> : EventArgs
    {
        public NewPacketEventArgs(IPEndPoint source, T packet)
        {
            Source = source;
            Packet = packet;
        }

        public IPEndPoint Source { get; private set; }

        public T Packet { get; private set; }
    }
}
