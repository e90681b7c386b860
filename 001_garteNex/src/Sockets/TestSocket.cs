/*
 * Wraps a UDP socket that Open binds to a chosen local address on port 11000, with address reuse
 * and broadcast enabled, and that then keeps posting asynchronous receives. Open sets PortOpen
 * only after binding succeeds. A SocketException leaves PortOpen false and starts no receive.
 * Failures to start a receive are reported through UnhandledException rather than thrown, and each
 * completion in OnRecieve starts the next receive.
 */
using ArtNet.IO;
using ArtNet.Packets;
using ArtNet.Sockets;
using System;
using System.Net;
using System.Net.Sockets;

namespace garteNex.Sockets
{
    public class TestSocket : Socket
    {
        public const int Port = 11000;

        public IPAddress LocalIP { get; private set; }

        public bool PortOpen { get; private set; }

        public event UnhandledExceptionEventHandler UnhandledException;

        public event EventHandler<NewPacketEventArgs<byte[]>> NewPacket;

        public TestSocket() : base(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp)
        { }

        public void Open(IPAddress localIp)
        {
            LocalIP = localIp;
            try
            {
                // ReuseAddress is set before Bind because the option only takes effect at bind
                // time, which lets another socket share port 11000.
                SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                Bind(new IPEndPoint(LocalIP, Port));
                SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                PortOpen = true;
                StartRecieve();
            }
            catch (SocketException)
            { }
        }

        public void StartRecieve()
        {
            try
            {
                EndPoint endpoint = new IPEndPoint(IPAddress.Any, Port);
                ArtNetRecieveData state = new ArtNetRecieveData();
                BeginReceiveFrom(state.buffer, 0, state.bufferSize, SocketFlags.None, ref endpoint, OnRecieve, state);
            }
            catch (Exception e)
            {
                // Wrapping the exception keeps the original one as the inner exception for
                // handlers.
                OnUnhandledException(new ApplicationException(
                    "An error ocurred while trying to start recieving ArtNet.", e));
            }
        }
        protected void OnUnhandledException(Exception ex)
        {
            // With no subscriber the exception is dropped, and IsTerminating is passed as false.
            if (UnhandledException != null)
                this.UnhandledException(this, new UnhandledExceptionEventArgs(ex, false));
        }

        void OnRecieve(IAsyncResult state)
        {
            // A new receive is started here when the port is not open, so listening continues even
            // when PortOpen is false.
            if (!PortOpen)
                StartRecieve();
            if (PortOpen)
            {
                try
                {
                }
                catch (Exception ex)
                {
                    OnUnhandledException(ex);
                }
                finally
                {
                    StartRecieve();
                }
            }
        }
    }
}
