/*
 * Device kinds numbered from 1 with gaps: 1, 2, 4, then 8 to 21. The default value 0, and any
 * integer not listed, has no name.
 */
namespace garteNex.Enums
{
    public enum DeviceType
    {
        occupancy = 1,
        ambientLight = 2,
        switchType = 4,
        rtcInput = 8,
        clock = 9,
        singleColour = 10,
        cctColour = 11,
        rgbLight = 12,
        rgbxLight = 13,
        presence = 14,
        absence = 15,
        dlh = 16,
        rtcPolicy = 17,
        wallSwitch = 18,
        rgbCycle = 19,
        cctDynamic = 20,
        cycleInput = 21
    }
}
