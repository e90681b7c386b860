/*
 * Decodes a task map packet into one light channel list, a sub list and two 4-bit values, plus
 * four raw activation bytes and their eight nibbles for each value. Its layout is the static map's
 * without the warm block: light channels at 0-5, subs at 6-7, byte 8 split into nibbles, and
 * activations at 9-12 and 13-16.
 */
using System.Collections.Generic;

namespace garteNex.Models
{
    public class PacketTaskMap : PacketModel
    {
        public List<int> LightChannels { get; set; }
        public List<int> OCCSubs { get; set; }
        public int MPD_1 { get; set; }
        public int MPD_2 { get; set; }
        public List<int> MPD_1_Activation { get; set; }
        public List<int> MPD_2_Activation { get; set; }
        public byte[] MPD_1_ActivationByte { get; internal set; }
        public byte[] MPD_2_ActivationByte { get; internal set; }

        /// <summary>
        /// No packet type check is made. All lists and arrays are replaced on each call, and Data
        /// needs at least 17 bytes.
        /// </summary>
        public override void Breakdown(Enums.PacketType packetType)
        {
            base.Breakdown(packetType);
            LightChannels = new List<int>();
            OCCSubs = new List<int>();
            MPD_1_Activation = new List<int>();
            MPD_2_Activation = new List<int>();

            MPD_1_ActivationByte = new byte[4];
            MPD_2_ActivationByte = new byte[4];

            for (int i = 0; i <= 5; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if (Converters.Convertor.Bit2Int_Channel(Data[i], j))
                        LightChannels.Add((i * 8) + (j + 1));
                }
            }

            for (int i = 0; i <= 1; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if (Converters.Convertor.Bit2Int_Channel(Data[i + 6], j))
                        OCCSubs.Add((i * 8) + (j + 1));
                }
            }

            // The low nibble gives MPD_1 and the high nibble gives MPD_2, so 0x31 yields 1 and 3.
            MPD_1 = Data[8] & 0x0F;
            MPD_2 = (Data[8] & 0xf0) >> 4;

            for (int i = 0; i < 4; i++)
            {
                MPD_1_ActivationByte[i] = Data[9 + i];
                MPD_2_ActivationByte[i] = Data[13 + i];
            }

            for (int i = 0; i <= 3; i++)
            {
                // Zero nibbles are kept, so each list has 8 entries, with the low nibble first.
                MPD_1_Activation.Add(Data[i + 9] & 0x0F);
                MPD_1_Activation.Add((Data[i + 9] & 0xF0) >> 4);
                MPD_2_Activation.Add(Data[i + 13] & 0x0F);
                MPD_2_Activation.Add((Data[i + 13] & 0xF0) >> 4);
            }


        }
    }
}
