/*
 * Group operating modes numbered 0 to 4; _null is the last one.
 */
namespace garteNex.Enums
{
    public enum GroupMode
    {
        onOff = 0,
        rgbCycle = 1,
        cctStatic = 2,
        cctDynamic = 3,
        _null = 4
    }
}
