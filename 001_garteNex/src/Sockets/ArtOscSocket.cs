/*
 * Listens for UDP datagrams on local port 8000 and raises NewPacket for each valid one, parsed as
 * an ArtOscPacket. The constructor binds the socket and starts the first asynchronous receive.
 * Each completion in Receive reads the data, records the arrival time in LastPacket and hands the
 * packet to ProcessPacket. Its finally block then starts the next receive, so receives follow one
 * after another. An exception inside a receive does not end this loop, because the next receive is
 * still started in finally.
 */
using ArtNet.IO;
using garteNex.Packets;
using System;
using ArtNet.Sockets;
using System.Net;
using System.Net.Sockets;

namespace garteNex.Sockets
{
    public class ArtOscSocket : UdpClient
    {
        public event EventHandler<NewPacketEventArgs<ArtOscPacket>> NewPacket;

        public const int LocalPort = 8000;
        public const int RemotePort = 7000;

        public EndPoint RemoteEndPoint;
        public EndPoint LocalEndPoint { get; set; }
        public DateTime LastPacket { get; private set; }

        public ArtOscSocket(IPAddress LocalIP, IPAddress RemoteIP)
        {
            LocalEndPoint = new IPEndPoint(LocalIP, LocalPort);
            RemoteEndPoint = new IPEndPoint(RemoteIP, RemotePort);
            Client.Bind(LocalEndPoint);
            StartReceiving();
        }

        private void StartReceiving()
        {
            try
            {
                ArtNetRecieveData state = new ArtNetRecieveData();
                if (Client != null)
                    Client.BeginReceiveFrom(state.buffer, 0, state.bufferSize, SocketFlags.None, ref RemoteEndPoint, Receive, state);
            }
            catch (Exception)
            { }
        }

        private void Receive(IAsyncResult ar)
        {
            // This endpoint is local to the callback and hides the field of the same name.
            // EndReceiveFrom writes the sender's address into it, so the RemoteEndPoint field
            // keeps its value.
            EndPoint RemoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
            try
            {
                ArtNetRecieveData state = (ArtNetRecieveData)ar.AsyncState;
                if (state != null && Client != null)
                {
                    state.DataLength = Client.EndReceiveFrom(ar, ref RemoteEndPoint);
                    if (LocalEndPoint != RemoteEndPoint)
                        if (state.Valid)
                        {
                            LastPacket = DateTime.Now;
                            ProcessPacket((IPEndPoint)RemoteEndPoint, ArtOscPacket.Create(state));
                        }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                StartReceiving();
            }
        }


        private void ProcessPacket(IPEndPoint remoteEndPoint, ArtOscRDMPacket packet)
        {
            if (packet != null)
                if (NewPacket != null)
                    this.NewPacket(Client, new NewPacketEventArgs<ArtOscPacket>(remoteEndPoint, packet));
        }
    }
}
