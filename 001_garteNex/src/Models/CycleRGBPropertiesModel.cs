/*
 * Extends PropertyModel with one integer, PhaseTime, and no logic.
 */
namespace garteNex.Models
{
    public class CycleRGBPropertiesModel : PropertyModel
    {
        public int PhaseTime { get; set; }
    }
}
