/*
 * Decodes a dynamic-CCT map packet into channel and sub lists. Bytes 0-5 give cool channels, bytes
 * 6-11 warm channels and bytes 12-13 subs. Byte 14 holds two 4-bit values, and bytes 15-22 hold
 * two lists of nonzero 4-bit activations. Unlike the static map, Breakdown does not check the
 * packet type.
 */
using System.Collections.Generic;

namespace garteNex.Models
{
    public class PacketDynamicCCTMap : PacketModel
    {
        public List<int> WarmChannels { get; set; }
        public List<int> CoolChannels { get; set; }
        public List<int> OCCSubs { get; set; }
        public int MPD_1 { get; set; }
        public int MPD_2 { get; set; }
        public List<int> MPD_1_Activation { get; set; }
        public List<int> MPD_2_Activation { get; set; }

        /// <summary>
        /// Every list is rebuilt on each call, so earlier results are dropped. Data needs at least
        /// 23 bytes.
        /// </summary>
        public override void Breakdown(Enums.PacketType packetType)
        {
            base.Breakdown(packetType);
            CoolChannels = new List<int>();
            WarmChannels = new List<int>();
            OCCSubs = new List<int>();
            MPD_1_Activation = new List<int>();
            MPD_2_Activation = new List<int>();
            for (int i = 0; i <= 5; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // Channel numbers are 1-based across the six bytes: byte i with index j gives
                    // i*8+j+1. For example, byte 1 with index 2 yields 11, and the full range is 1
                    // to 48.
                    if (Converters.Convertor.Bit2Int_Channel(Data[i], j)) CoolChannels.Add((i * 8) + (j + 1));
                }
            }

            for (int i = 0; i <= 5; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if (Converters.Convertor.Bit2Int_Channel(Data[i + 6], j)) 
                        WarmChannels.Add((i * 8) + (j + 1));
                }
            }

            for (int i = 0; i <= 1; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if (Converters.Convertor.Bit2Int_Channel(Data[i + 12], j))
                        OCCSubs.Add((i * 8) + (j + 1));
                }
            }

            MPD_1 = Data[14] & 0x0F;
            MPD_2 = (Data[14] & 0xF0)>>4;

            for (int i = 0; i <= 3; i++)
            {
                // Zero nibbles are skipped, so each activation list holds 0 to 8 entries. A byte
                // of 0x30 adds only 3, taken from the high nibble.
                if ((Data[i + 15] & 0x0F) > 0)
                    MPD_1_Activation.Add(Data[i + 15] & 0x0F);
                if ((Data[i + 15] & 0xF0) > 0)
                    MPD_1_Activation.Add(Data[i + 15] >> 4);
                if ((Data[i + 19] & 0x0F) > 0)
                    MPD_2_Activation.Add(Data[i + 19] & 0x0F);
                if ((Data[i + 19] & 0xF0) > 0)
                    MPD_2_Activation.Add(Data[i + 19] >> 4);
            }
        }
    }
}
