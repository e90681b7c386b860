/*
 * Decodes a cycle-parameter packet. Breakdown records the packet type through the base class, then
 * copies fixed byte positions of Data into the phase time, the daily on and off times, and seven
 * day flags.
 */
namespace garteNex.Models
{
    public class PacketCycleParam : PacketModel
    {
        public int PhaseTime { get; set; }
        public int RTCDailyOnHour { get; set; }
        public int RTCDailyOnMinute { get; set; }
        public int RTCDailyOnSecond { get; set; }
        public int RTCDailyOffHour { get; set; }
        public int RTCDailyOffMinute { get; set; }
        public int RTCDailyOffSecond { get; set; }
        public bool RTCMonday { get; set; } = false;
        public bool RTCTuesday { get; set; } = false;
        public bool RTCWednesday { get; set; } = false;
        public bool RTCThursday { get; set; } = false;
        public bool RTCFriday { get; set; } = false;
        public bool RTCSaturday { get; set; } = false;
        public bool RTCSunday { get; set; } = false;

        /// <summary>
        /// Data must already be set and hold at least 8 bytes, or the indexer throws. Bytes 0 to 6
        /// are copied as they are, so each of those values lies in 0 to 255.
        /// </summary>
        public override void Breakdown(Enums.PacketType packetType)
        {
            base.Breakdown(packetType);
            PhaseTime = Data[0];
            RTCDailyOnHour = Data[1];
            RTCDailyOnMinute = Data[2];
            RTCDailyOnSecond = Data[3];
            RTCDailyOffHour = Data[4];
            RTCDailyOffMinute = Data[5];
            RTCDailyOffSecond = Data[6];
            // All seven day flags come from Bit2Int_Channel on byte 7, with index 0 for Sunday
            // rising to 6 for Saturday.
            RTCSunday = Converters.Convertor.Bit2Int_Channel(Data[7], 0);
            RTCMonday = Converters.Convertor.Bit2Int_Channel(Data[7], 1);
            RTCTuesday = Converters.Convertor.Bit2Int_Channel(Data[7], 2);
            RTCWednesday = Converters.Convertor.Bit2Int_Channel(Data[7], 3);
            RTCThursday = Converters.Convertor.Bit2Int_Channel(Data[7], 4);
            RTCFriday = Converters.Convertor.Bit2Int_Channel(Data[7], 5);
            RTCSaturday = Converters.Convertor.Bit2Int_Channel(Data[7], 6);
        }
    }
}
