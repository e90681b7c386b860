/*
 * Pairs a sensor number with a selected-sensor value.
 */
namespace garteNex.Models
{
    public class SensorObject
    {
        public int SensorNo { get; set; }
        public int SelectedSensor { get; set; }
    }
}
