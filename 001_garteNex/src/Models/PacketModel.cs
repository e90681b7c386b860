/*
 * Base for decoded packets: it holds raw Data, a group and a received flag, and its Breakdown
 * records packetType.
 */
namespace garteNex.Models
{
    public class PacketModel
    {
        public Enums.PacketType packetType { get; private set; }
        public bool Received { get; set; }
        public int Group { get; set; }
        public byte[] Data { get; set; }
        public virtual void Breakdown(Enums.PacketType packetType) { this.packetType = packetType; }
    }
}
