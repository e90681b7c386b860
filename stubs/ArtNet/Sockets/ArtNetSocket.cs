// Stand-in for the Art-Net library's socket: UDP on port 6454 bound to one local address, one
// receive kept pending, each datagram parsed by ArtNetPacket.Create and raised as NewPacket.
using System;
using System.Net;
using System.Net.Sockets;
using ArtNet.IO;
using ArtNet.Packets;
using garteNex.Managers;

namespace ArtNet.Sockets
{
    public class ArtNetSocket : Socket
    {
        private const int Port = 6454;

        private volatile bool closed;

        public ArtNetSocket() : base(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp)
        {
        }

        /// <summary>
        /// Raised on a thread-pool thread, once per datagram that parses to a packet.
        /// </summary>
        public event EventHandler<NewPacketEventArgs<ArtNetPacket>> NewPacket;

        public IPAddress LocalIP { get; private set; }

        /// <summary>
        /// LocalIP with every host bit of the mask set.
        /// </summary>
        public IPAddress BroadcastAddress { get; private set; }

        public void Open(IPAddress localIP, IPAddress subnetMask)
        {
            LocalIP = localIP;
            byte[] address = localIP.GetAddressBytes();
            byte[] mask = subnetMask.GetAddressBytes();
            for (int i = 0; i < address.Length; i++)
            {
                address[i] = (byte)(address[i] | ~mask[i]);
            }
            BroadcastAddress = new IPAddress(address);

            SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            Bind(new IPEndPoint(localIP, Port));
            SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
            StartReceive();
        }

        /// <summary>
        /// Broadcasts the packet to BroadcastAddress:6454.
        /// </summary>
        public void Send(ArtNetPacket packet)
        {
            SendTo(packet.ToArray(), new IPEndPoint(BroadcastAddress, Port));
        }

        /// <summary>
        /// Sends to ip:6454 and hands the send to StaticInformation, which resends it on
        /// artNet until a reply with the same sub-device, UID and PID arrives.
        /// </summary>
        public void SendTo(ArtNetSocket artNet, ArtNetPacket packet, IPAddress ip)
        {
            StaticInformation information = StaticInformation.GetInstance2();
            if (information != null)
            {
                // pID is stored low byte first; a reply's pIDInt is high * 256 + low.
                ushort pid = packet.pID != null ? (ushort)(packet.pID[1] << 8 | packet.pID[0]) : packet.pIDInt;
                information.SentPacket(new SentPacket
                {
                    Packet = packet,
                    ArtNet = artNet,
                    DriverIP = ip,
                    Subdevice = packet.Subdevice,
                    Pid = pid,
                    Uid = packet.Uid
                });
            }
            SendFromSI(packet, ip);
        }

        public void SendDMXTo(ArtNetDmxPacket packet, IPAddress ip)
        {
            SendTo(packet.ToArray(), new IPEndPoint(ip, Port));
        }

        /// <summary>
        /// Sends to ip:6454 without registering the send (the resend path).
        /// </summary>
        public void SendFromSI(ArtNetPacket packet, IPAddress ip)
        {
            SendTo(packet.ToArray(), new IPEndPoint(ip, Port));
        }

        protected override void Dispose(bool disposing)
        {
            closed = true;
            base.Dispose(disposing);
        }

        private void StartReceive()
        {
            // A fresh zero-filled buffer each time: handlers parse it later on the UI thread.
            ArtNetRecieveData data = new ArtNetRecieveData();
            EndPoint remote = new IPEndPoint(IPAddress.Any, 0);
            try
            {
                BeginReceiveFrom(data.buffer, 0, data.bufferSize, SocketFlags.None, ref remote, OnReceive, data);
            }
            catch (Exception) when (closed)
            {
                // Closed: the receive loop ends.
            }
        }

        private void OnReceive(IAsyncResult result)
        {
            ArtNetRecieveData data = (ArtNetRecieveData)result.AsyncState;
            EndPoint remote = new IPEndPoint(IPAddress.Any, 0);
            try
            {
                data.DataLength = EndReceiveFrom(result, ref remote);
            }
            catch (Exception) when (closed)
            {
                // Closed: the receive loop ends.
                return;
            }
            catch (SocketException)
            {
                // This datagram failed; wait for the next one.
                StartReceive();
                return;
            }

            try
            {
                if (data.Valid)
                {
                    ArtNetPacket packet = ArtNetPacket.Create(data);
                    if (packet != null && NewPacket != null)
                    {
                        NewPacket(this, new NewPacketEventArgs<ArtNetPacket>((IPEndPoint)remote, packet));
                    }
                }
            }
            catch (Exception ex)
            {
                // A packet that fails to parse or to be handled is dropped; receiving goes on.
                Console.Error.WriteLine("ArtNetSocket: packet from " + remote + " dropped: " + ex);
            }
            StartReceive();
        }
    }
}
