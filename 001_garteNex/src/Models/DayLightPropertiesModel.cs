/*
 * Holds daylight settings: a group field, a two-byte targetLuxL array with preset contents, and
 * single bytes that start at 255.
 */
namespace garteNex.Models
{
    public class DayLightPropertiesModel : PropertyModel
    {
        public int group;
        public byte[] targetLuxL { get; set; } = new byte[] { 0x20, 0x27 };
        public byte targetLuxH { get; set; } = 255;
        public byte dimUp { get; set; } = 255;
        public byte dimDown { get; set; } = 255;
        public byte treshold { get; set; } = 255;
    }
}
