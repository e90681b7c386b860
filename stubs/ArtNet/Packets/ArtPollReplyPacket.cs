// Stand-in for the Art-Net library's ArtPollReply (opcode 0x2100); only the firmware version
// is read: bytes 16-17 high byte first (the reply has no version field, 10-13 IP, 14-15 port).
using ArtNet.IO;

namespace ArtNet.Packets
{
    public class ArtPollReplyPacket : ArtNetPacket
    {
        public ArtPollReplyPacket(ArtNetRecieveData data) : base(data)
        {
        }

        public short FirmwareVersion { get; private set; }

        public override void ReadData(ArtNetBinaryReader data)
        {
            base.ReadData(data);
            data.ReadBytes(6);
            FirmwareVersion = data.ReadNetwork16();
        }
    }
}
