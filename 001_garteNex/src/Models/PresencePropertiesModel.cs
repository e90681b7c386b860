/*
 * Presence policy settings with defaults of target 100, dim time 15, dim level 50 and base time
 * 15; group, baseline and transition start at zero.
 */
namespace garteNex.Models
{
    public class PresencePropertiesModel : PropertyModel
    {
        public int group { get; set; }
        public byte target { get; set; } = 100;
        public byte baseline { get; set; }
        public byte transition { get; set; }
        public byte dimTime { get; set; } = 15;
        public byte dimLvl { get; set; } = 50;
        public byte baseTime { get; set; } = 15;
    }
}
