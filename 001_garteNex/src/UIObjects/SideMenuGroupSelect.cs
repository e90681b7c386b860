/*
 * Defines a menu section titled Group Select, with the group drop-down type and no device entries.
 * It replaces the inherited arrowHead with another white icon from the same FontAwesomeSolid
 * resource, so like the base it needs that resource to be an OnPlatform<string>.
 */
using garteNex.Enums;
using Xamarin.Forms;

namespace garteNex.UIObjects
{
    public class SideMenuGroupSelect : SideMenuObject
    {
        public SideMenuGroupSelect()
        {
            /// Set up the menu item
            title     = "Group Select";
            downType  = DropDownType.group;
            arrowHead = new FontImageSource
                        {
                            Color      = Color.White,
                            Glyph      = "\uf0da",
                            FontFamily = (string)
                                         (OnPlatform<string>)
                                             Application.Current
                                                         .Resources[
                                                              "FontAwesomeSolid"
                                                          ]
                        };
        }
    }
}
