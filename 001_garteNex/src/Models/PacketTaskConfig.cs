/*
 * Decodes a task-configuration packet into eight flags, each read by Byte2Bool from the first
 * three bytes of Data. Data must hold at least 3 bytes.
 */
namespace garteNex.Models
{
    public class PacketTaskConfig : PacketModel
    {
        public bool OCC { get; set; }
        public bool AMB { get; set; }
        public bool MPD { get; set; }
        public bool RTC { get; set; }
        public bool Presence { get; set; }
        public bool Absence { get; set; }
        public bool Daily { get; set; }
        public bool Weekly { get; set; }
        public override void Breakdown(Enums.PacketType packetType)
        {
            base.Breakdown(packetType);

            // Only positions 7 to 4 of byte 0, and positions 7 and 6 of bytes 1 and 2, are passed
            // to Byte2Bool. All eight flags are rewritten on each call.
            OCC = Converters.Convertor.Byte2Bool(Data[0], 7);
            AMB = Converters.Convertor.Byte2Bool(Data[0], 6);
            MPD = Converters.Convertor.Byte2Bool(Data[0], 5);
            RTC = Converters.Convertor.Byte2Bool(Data[0], 4);

            Presence = Converters.Convertor.Byte2Bool(Data[1], 7);
            Absence = Converters.Convertor.Byte2Bool(Data[1], 6);

            Daily = Converters.Convertor.Byte2Bool(Data[2], 7);
            Weekly = Converters.Convertor.Byte2Bool(Data[2], 6);
        }
    }
}
