namespace garteNex.Models
{
    /// <summary>
    /// Default schedule: on at 07:30:00 at 100%, off at 18:30:00 at 0%, weekdays only.
    /// </summary>
    public class RTCPropertiesModel : PropertyModel
    {
        public int group { get; set; }
        /// <summary>
        /// Each time is stored as three bytes: hour, minute, second.
        /// </summary>
        public byte[] DailyOnTime { get; set; } = { 7, 30, 0 };
        public byte[] DailyOffTime { get; set; } = { 18, 30, 0 };
        public byte DailyOnTarget { get; set; } = 100;
        public byte DailyOffTarget { get; set; }
        public byte DailyTrans { get; set; }
        /// <summary>
        /// 62 is binary 0111110, which sets bits 1 to 5 (Monday to Friday) with bit 0 as Sunday,
        /// the same order PacketTaskParam uses.
        /// </summary>
        public byte WeeklyDays { get; set; } = 62; //Default Monday through Friday
        //Can't have just 5 bits for weekday / weekend, hence whole Byte
        public bool[] boolDays { get; set; } = { false, true, true, true, true, true, false };
    }
}
