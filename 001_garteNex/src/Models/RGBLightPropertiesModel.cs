/*
 * RGB light settings that hold, for each of red, green and blue, a channel, a channel byte and a
 * byte position, all starting at zero.
 */
namespace garteNex.Models
{
    public class RGBLightPropertiesModel : PropertyModel
    {
        public int RChannel { get; set; }
        public int RChannelByte { get; set; }
        public int RBytePosition { get; set; }
        public int GChannel { get; set; }
        public int GChannelByte { get; set; }
        public int GBytePosition { get; set; }
        public int BChannel { get; set; }
        public int BChannelByte { get; set; }
        public int BBytePosition { get; set; }
    }
}
