// Stand-in for the Art-Net library's writer: network-order (big-endian) writes on top of
// BinaryWriter, whose own writes stay little-endian.
using System.IO;
using System.Text;
using ArtNet.Rdm;

namespace ArtNet.IO
{
    public class ArtNetBinaryWriter : BinaryWriter
    {
        public ArtNetBinaryWriter(Stream output) : base(output)
        {
        }

        public void WriteNetwork(short value)
        {
            Write((byte)(value >> 8));
            Write((byte)value);
        }

        /// <summary>
        /// Writes exactly length bytes: the text cut to length, padded with NULs.
        /// </summary>
        public void WriteNetwork(string value, int length)
        {
            byte[] field = new byte[length];
            Encoding.ASCII.GetBytes(value, 0, System.Math.Min(value.Length, length), field, 0);
            Write(field);
        }

        /// <summary>
        /// 16-bit manufacturer then 32-bit device, both high byte first (6 bytes).
        /// </summary>
        public void Write(UId uid)
        {
            WriteNetwork((short)uid.ManufacturerId);
            Write((byte)(uid.DeviceId >> 24));
            Write((byte)(uid.DeviceId >> 16));
            Write((byte)(uid.DeviceId >> 8));
            Write((byte)uid.DeviceId);
        }
    }
}
