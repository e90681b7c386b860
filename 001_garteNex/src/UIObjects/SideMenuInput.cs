/*
 * Builds the Controllers section of the side menu, tagged with the input drop-down type, and fills
 * its inherited device collection with three entries: Sensor, Wall Switch and Clock.
 */
using garteNex.Enums;
using Xamarin.Forms;

namespace garteNex.UIObjects
{
    public class SideMenuInput : SideMenuObject
    {
        public SideMenuInput()
        {
            /// Set up the menu item
            title    = "Controllers";
            downType = DropDownType.input;

            /// Set up the contained devices
            device.Add(new SideMenuDevice
                       {
                           deviceTitle   = "Sensor",
                           deviceType    = DeviceType.occupancy,
                           type          = DropDownType.input,
                           btnBkColour   = Color.FromHex("#843c3d")
                       });

            device.Add(new SideMenuDevice
                       {
                           deviceTitle   = "Wall Switch",
                           deviceType    = DeviceType.switchType,
                           type          = DropDownType.input,
                           btnBkColour   = Color.FromHex("#843c3d")
                       });

            device.Add(new SideMenuDevice
                       {
                           deviceTitle   = "Clock",
                           deviceType    = DeviceType.clock,
                           type          = DropDownType.input,
                           btnBkColour   = Color.FromHex("#843c3d")
                       });
        }
    }
}
