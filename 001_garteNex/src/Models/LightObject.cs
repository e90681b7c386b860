/*
 * Pairs a channel number with a flag saying whether it is used.
 */
namespace garteNex.Models
{
    public class LightObject
    {
        public int channel { get; set; }
        public bool used { get; set; }
    }
}
