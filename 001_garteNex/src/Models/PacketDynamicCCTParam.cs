/*
 * Decodes a dynamic-CCT parameter packet into a CCT range, a 25-point hourly intensity and
 * temperature curve, seven day flags and three transition values. Breakdown needs Data of at least
 * 128 bytes. It rebuilds DCCTConfig on each call, while Days keeps the same array and has its
 * contents overwritten.
 */
using System;
using System.Collections.ObjectModel;

namespace garteNex.Models
{
    public class PacketDynamicCCTParam : PacketModel
    {
        public int CCTMin { get; set; }
        public int CCTMax { get; set; }
        public ObservableCollection<PropertiesViews.DCCTConfiguration> DCCTConfig { get; set; }
        public int PresenceTransition { get; set; } = 0;
        public int AbsenceTransition { get; set; } = 0;
        public int SwitchedTransition { get; set; } = 0;
        public bool[] Days { get; set; } = new bool[7] { false, false, false, false, false, false, false };
        public override void Breakdown(Enums.PacketType packetType)
        {
            base.Breakdown(packetType);

            DCCTConfig = new ObservableCollection<PropertiesViews.DCCTConfiguration>();
            // BitConverter follows machine byte order, so on little-endian hosts the first byte is
            // the low byte. For example, 0x70,0x17 gives 6000, and integer division by 100 gives
            // 60.
            CCTMax = BitConverter.ToUInt16(new byte[] { Data[0], Data[1] }, 0) / 100;
            CCTMin = BitConverter.ToUInt16(new byte[] { Data[2], Data[3] }, 0) / 100;
            DateTime today = new DateTime(2000, 1, 1, 0, 0, 0);

            PropertiesViews.DCCTConfiguration config24 = new PropertiesViews.DCCTConfiguration
            {
                intensity = Data[6],
                temperature = BitConverter.ToUInt16(new byte[] { Data[7], Data[8] }, 0) / 100,
                time = today.AddHours(0)
            };
            DCCTConfig.Add(config24);
            // Hour i reads a 5-byte record starting at offset i*5+6 and uses its first three
            // bytes; hour 23 reads bytes 121 to 123.
            for (int i = 1; i < 24; i++)
            {
                DCCTConfig.Add(new PropertiesViews.DCCTConfiguration
                {
                    intensity = Data[(i * 5) + 6],
                    temperature = (BitConverter.ToUInt16(new byte[] { Data[(i * 5) + 7], Data[(i * 5) + 8] }, 0) / 100),
                    time = today.AddHours(i)
                });
            }
            // The same hour-0 object is added again as the 25th entry, so its time is also
            // midnight, and an edit to either entry shows in both.
            DCCTConfig.Add(config24);
            Days[0] = Converters.Convertor.Byte2Bool(Data[ 124], 6);
            Days[1] = Converters.Convertor.Byte2Bool(Data[124], 5);
            Days[2] = Converters.Convertor.Byte2Bool(Data[124], 4);
            Days[3] = Converters.Convertor.Byte2Bool(Data[124], 3);
            Days[4] = Converters.Convertor.Byte2Bool(Data[124], 2);
            Days[5] = Converters.Convertor.Byte2Bool(Data[124], 1);
            Days[6] = Converters.Convertor.Byte2Bool(Data[124], 0);
            PresenceTransition = Data[125];
            AbsenceTransition = Data[126];
            SwitchedTransition = Data[127];

        }
    }
}
