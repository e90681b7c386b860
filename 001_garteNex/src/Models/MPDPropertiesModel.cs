/*
 * Holds settings in fixed-size arrays: activationType starts as 4 zero bytes and
 * activationTypeBtns as 8 zero integers, while group stays null until assigned.
 */
using System.Collections.Generic;
using garteNex.PropertiesViews;

namespace garteNex.Models
{
    public class MPDPropertiesModel : PropertyModel
    {
        public List<int> group {get;set;}
        public byte[] activationType { get; set; } = new byte[4];
        public byte position { get; set; }
        public int[] activationTypeBtns { get; set; } = new int[8];
		public int mpdGroup { get; set; }
		public int intPosition { get; set; }
		public int buttonCount { get; set; }
    }
}
