/*
 * Holds colour-temperature settings as settable properties; wIntPosition defaults to 1,
 * cIntPosition to 2, and intPosition can be set only inside the assembly.
 */
namespace garteNex.Models
{
    public class CctPropertiesModel: PropertyModel
    {
        public int warmByte { get; set; }
        public int coldByte { get; set; }
        public int wTemperature { get; set; }
        public int cTemperature { get; set; }
        public int sTemperature { get; set; }
        public byte WPosition { get; set; }
        public byte CPosition { get; set; }
        public int intPosition { get; internal set; }
        public int wIntPosition { get; set; } = 1;

        public int cIntPosition { get; set; } = 2;


    }
}
