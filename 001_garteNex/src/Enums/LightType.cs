/*
 * Light colour types: single colour, CCT, and RGB, numbered 0 to 2.
 */
namespace garteNex.Enums
{
    public enum LightType
    {
        singleColour = 0,
        cctColour = 1,
        rgbColour = 2
    }
}
