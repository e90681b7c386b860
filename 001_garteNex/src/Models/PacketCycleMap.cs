/*
 * Turns a packet's Data into red, green and blue channel lists, each drawn from six bitmap bytes
 * covering channels 1 to 48.
 */
using System.Collections.Generic;
using garteNex.Converters;
using garteNex.Enums;

namespace garteNex.Models
{
    public class PacketCycleMap : PacketModel
    {
        public List<int> RedChannels { get; set; }
        public List<int> GreenChannels { get; set; }
        public List<int> BlueChannels { get; set; }



        public override void Breakdown(PacketType packetType)
        {
            base.Breakdown(packetType);
            RedChannels = new List<int>();
            GreenChannels = new List<int>();
            BlueChannels = new List<int>();
            // Data needs at least 18 bytes or indexing throws. Red uses Data[0..5], green
            // Data[6..11] and blue Data[12..17]. A channel is i*8+b+1 whenever Bit2Int_Channel
            // returns true for bit b; for example, b=2 in Data[1] gives channel 11. The lists are
            // rebuilt on each call, so results never accumulate.
            for (var i = 0; i < 6; i++)
            {
                for (var b = 0; b < 8; b++)
                {
                    if (Convertor.Bit2Int_Channel(Data[i], b))
                    {
                        RedChannels.Add(i * 8 + (b + 1));
                    }
                    if (Convertor.Bit2Int_Channel(Data[i + 6], b))
                    {
                        GreenChannels.Add(i * 8 + (b + 1));
                    }
                    if (Convertor.Bit2Int_Channel(Data[i + 12], b))
                    {
                        BlueChannels.Add(i * 8 + (b + 1));
                    }
                }
            }
        }
    }
}
