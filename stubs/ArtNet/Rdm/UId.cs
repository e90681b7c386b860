// Stand-in for the Art-Net library's RDM UID: a 16-bit manufacturer and a 32-bit device id
// (6 bytes on the wire, see ArtNetBinaryReader.ReadUId and ArtNetBinaryWriter.Write).
namespace ArtNet.Rdm
{
    public class UId
    {
        public ushort ManufacturerId { get; set; }

        public uint DeviceId { get; set; }
    }
}
