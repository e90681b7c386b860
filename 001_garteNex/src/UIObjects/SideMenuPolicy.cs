/*
 * Builds the Policies section of the side menu, tagged with the policy drop-down type, and adds
 * six policy entries in display order: Presence, Day Light Harvesting, Real Time Clock, Wall
 * Switch, Dynamic CCT and Cycle RGB.
 */
using garteNex.Enums;
using Xamarin.Forms;

namespace garteNex.UIObjects
{
    public class SideMenuPolicy : SideMenuObject
    {
        public SideMenuPolicy()
        {
            /// Set up the menu item
            title    = "Policies";
            downType = DropDownType.policy;

            /// Set up the contained devices
            device.Add(new SideMenuDevice
                       {
                           deviceTitle   = "Presence",
                           deviceType    = DeviceType.presence,
                           type          = DropDownType.policy,
                           btnBkColour   = Color.FromHex("#bcac93")
                       });

            device.Add(new SideMenuDevice
                       {
                           deviceTitle = "Day Light Harvesting",
                           deviceType  = DeviceType.dlh,
                           type        = DropDownType.policy,
                           btnBkColour = Color.FromHex("#bcac93")
                       });

            device.Add(new SideMenuDevice
                       {
                           deviceTitle = "Real Time Clock",
                           deviceType  = DeviceType.rtcPolicy,
                           type        = DropDownType.policy,
                           btnBkColour = Color.FromHex("#bcac93")
                       });

            // The title Wall Switch also appears in the Controllers section, but there it uses
            // DeviceType.switchType while this entry uses DeviceType.wallSwitch. Code that must
            // tell them apart should read deviceType or type, not deviceTitle.
            device.Add(new SideMenuDevice
                       {
                           deviceTitle = "Wall Switch",
                           deviceType  = DeviceType.wallSwitch,
                           type        = DropDownType.policy,
                           btnBkColour = Color.FromHex("#bcac93")
                       });

            device.Add(new SideMenuDevice
                       {
                           deviceTitle = "Dynamic CCT",
                           deviceType  = DeviceType.cctDynamic,
                           type        = DropDownType.policy,
                           btnBkColour = Color.FromHex("#bcac93")
                       });

            device.Add(new SideMenuDevice
                       {
                           deviceTitle = "Cycle RGB",
                           deviceType  = DeviceType.rgbCycle,
                           type        = DropDownType.policy,
                           btnBkColour = Color.FromHex("#bcac93")
                       });
        }
    }
}
