/*
 * Records a light's type and number plus three selected channel numbers, as plain settable
 * properties.
 */
using garteNex.Enums;

namespace garteNex.Models
{
    public class LightChannel
    {
        public LightType LightType { get; set; }
        public int LightNo { get; set; }
        public int SelectedChannel1 { get; set; }
        public int SelectedChannel2 { get; set; }
        public int SelectedChannel3 { get; set; }
    }
}
