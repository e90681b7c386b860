/*
 * OSC parameter kinds, numbered 0 to 4 in the order they are declared.
 */
namespace garteNex.Enums
{
    public enum OscParameterEnum
    {
        Triggered = 0,
        Status = 1,
        LampS = 2,
        LampWarning = 3,
        SensorTrigger = 4
    }
}
