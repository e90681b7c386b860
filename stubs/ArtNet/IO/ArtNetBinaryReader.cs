// Stand-in for the Art-Net library's reader: network-order (big-endian) reads on top of
// BinaryReader, whose own reads stay little-endian.
using System.IO;
using System.Text;
using ArtNet.Rdm;

namespace ArtNet.IO
{
    public class ArtNetBinaryReader : BinaryReader
    {
        public ArtNetBinaryReader(Stream input) : base(input)
        {
        }

        public short ReadNetwork16()
        {
            int high = ReadByte();
            int low = ReadByte();
            return (short)(high << 8 | low);
        }

        /// <summary>
        /// Reads a fixed field of length bytes; the text ends at the first NUL.
        /// </summary>
        public string ReadNetworkString(int length)
        {
            string text = Encoding.ASCII.GetString(ReadBytes(length));
            int end = text.IndexOf('\0');
            return end < 0 ? text : text.Substring(0, end);
        }

        /// <summary>
        /// 16-bit manufacturer then 32-bit device, both high byte first.
        /// </summary>
        public UId ReadUId()
        {
            ushort manufacturer = (ushort)ReadNetwork16();
            uint device = 0;
            for (int i = 0; i < 4; i++)
            {
                device = device << 8 | ReadByte();
            }
            return new UId { ManufacturerId = manufacturer, DeviceId = device };
        }
    }
}
