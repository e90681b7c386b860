/*
 * Driver output types: constant current is 0 and constant voltage is 1.
 */
namespace garteNex.Enums
{
    public enum DriverType
    {
        ConstantCurrent = 0,
        ConstantVoltage = 1
    }
}
