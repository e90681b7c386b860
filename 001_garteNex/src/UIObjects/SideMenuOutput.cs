/*
 * Builds the Lights section of the side menu with the output drop-down type and three device
 * entries: S.Colour Light, CCT Light and RGB Light.
 */
using garteNex.Enums;
using Xamarin.Forms;

namespace garteNex.UIObjects
{
    public class SideMenuOutput : SideMenuObject
    {
        public SideMenuOutput()
        {
            /// Set up the menu item
            title    = "Lights";
            downType = DropDownType.output;

            /// Set up the contained devices
            device.Add(new SideMenuDevice
                       {
                           deviceTitle   = "S.Colour Light",
                           deviceType    = DeviceType.singleColour,
                           type          = DropDownType.output,
                           btnBkColour   = Color.FromHex("#d4a86b")
                       });

            device.Add(new SideMenuDevice
                       {
                           deviceTitle   = "CCT Light",
                           deviceType    = DeviceType.cctColour,
                           type          = DropDownType.output,
                           btnBkColour   = Color.FromHex("#d4a86b")
                       });

            device.Add(new SideMenuDevice
                       {
                           deviceTitle   = "RGB Light",
                           deviceType    = DeviceType.rgbLight,
                           type          = DropDownType.output,
                           btnBkColour   = Color.FromHex("#d4a86b")
                       });
        }
    }
}
