/*
 * Holds one SideMenuState for each of twelve side-menu entries, covering Sensor, WallSwitch and
 * Clock, the policy entries, and SingleClr, CCTClr and RGBClr.
 */
using garteNex.Enums;

namespace garteNex.Models
{
    public class SideMenuRuleModel
    {
        public SideMenuState Sensor { get; set; }
        public SideMenuState WallSwitch { get; set; }
        public SideMenuState Clock { get; set; }
        public SideMenuState Presence { get; set; }
        public SideMenuState DayLightHarvesting { get; set; }
        public SideMenuState RealTimeClock { get; set; }
        public SideMenuState SwitchPolicy { get; set; }
        public SideMenuState DynamicCCT { get; set; }
        public SideMenuState CycleRGB { get; set; }
        public SideMenuState SingleClr { get; set; }
        public SideMenuState CCTClr { get; set; }
        public SideMenuState RGBClr { get; set; }
    }
}
