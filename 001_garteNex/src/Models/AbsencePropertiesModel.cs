/*
 * Holds absence settings as plain properties with defaults: target starts at 100, dimTime and
 * baseTime at 15, and dimLvl at 50.
 */
namespace garteNex.Models
{
    public class AbsencePropertiesModel : PropertyModel
    {
        public int group { get; set; }
        public byte target { get; set; } = 100;
        public byte dimTime { get; set; } = 15;
        public byte dimLvl { get; set; } = 50;
        public byte baseline { get; set; }
        public byte baseTime { get; set; } = 15;
        public byte transition { get; set; }
    }
}
