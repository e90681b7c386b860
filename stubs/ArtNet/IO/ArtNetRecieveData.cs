// Stand-in for the Art-Net library's receive buffer: one fresh zero-filled buffer per datagram,
// with the received length and the opcode from bytes 8-9.
namespace ArtNet.IO
{
    public class ArtNetRecieveData
    {
        public byte[] buffer = new byte[1500];

        public int bufferSize = 1500;

        /// <summary>
        /// Set by the receiver to the number of bytes received.
        /// </summary>
        public int DataLength;

        public bool Valid
        {
            get { return DataLength > 12; }
        }

        /// <summary>
        /// Bytes 8-9, high byte first.
        /// </summary>
        public int OpCode
        {
            get { return buffer[8] << 8 | buffer[9]; }
        }
    }
}
