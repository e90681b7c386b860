// Stand-in for the Art-Net library's ArtTodRequest (opcode 0x8000): the header, then bytes
// 12-23 (filler, spare, Net, Command, AdCount) all zero.
using ArtNet.Enums;
using ArtNet.IO;

namespace ArtNet.Packets
{
    public class ArtTodRequestPacket : ArtNetPacket
    {
        public ArtTodRequestPacket() : base(ArtNetOpCodes.TodRequest)
        {
        }

        public ArtTodRequestPacket(ArtNetRecieveData data) : base(data)
        {
        }

        public override void WriteData(ArtNetBinaryWriter data)
        {
            base.WriteData(data);
            data.Write(new byte[12]);
        }
    }
}
