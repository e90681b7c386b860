/*
 * Decodes a task-mode packet. Each of the first four bytes of Data gives one group's mode through
 * GetMode, so Data needs at least 4 bytes.
 */
namespace garteNex.Models
{
    public class PacketTaskMode : PacketModel
    {
        public Enums.GroupMode Gr1Mode { get; set; }
        public Enums.GroupMode Gr2Mode { get; set; }
        public Enums.GroupMode Gr3Mode { get; set; }
        public Enums.GroupMode Gr4Mode { get; set; }

        public override void Breakdown(Enums.PacketType packetType)
        {
            base.Breakdown(packetType);
            Gr1Mode = GetMode(Data[0]);
            Gr2Mode = GetMode(Data[1]);
            Gr3Mode = GetMode(Data[2]);
            Gr4Mode = GetMode(Data[3]);
        }

        Enums.GroupMode GetMode(byte mode)
        {
            // Codes 0 to 3 map to onOff, rgbCycle, cctStatic and cctDynamic. Any other byte, such
            // as 7, gives _null instead of throwing.
            switch (mode)
            {
                case 0:
                    return Enums.GroupMode.onOff;
                case 1:
                    return Enums.GroupMode.rgbCycle;
                case 2:
                    return Enums.GroupMode.cctStatic;
                case 3:
                    return Enums.GroupMode.cctDynamic;
                default:
                    return Enums.GroupMode._null;
            }
        }
    }
}
