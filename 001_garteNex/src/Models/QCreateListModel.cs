/*
 * Builds the fixed quick-create catalogue as three zones added in order: Sensors, Policies and
 * Lights. Each zone is a QCreateModel with a title, a list width and its own collection of
 * QCreateButton entries. Every button's listIndex equals its zone's position in this collection
 * (0, 1, 2), and its Config matches the zone: input, policy or output. Each button starts with
 * ValidateColour and ButtonBkColour set to the same hex colour for its zone, so its background
 * already matches what Validate would set.
 */
using garteNex.Enums;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace garteNex.Models
{
    /// <summary>
    /// Deriving from ObservableCollection lets a view bind directly to the zones; the whole list is
    /// filled in the constructor.
    /// </summary>
    public class QCreateListModel : ObservableCollection<QCreateModel>
    {
        public QCreateListModel()
        {
            // Zone 0, width 165, holds three input buttons that share the colour #843c3d.
            Add(new QCreateModel
            {
                ZoneTitle = "Sensors",
                ListWidth = 165,
                TypeButtons = new ObservableCollection<QCreateButton>
                {
                    new QCreateButton()
                    {
                        // listIndex is written by hand rather than computed, so reordering the Add
                        // calls would leave it out of step with the zone positions.
                        DeviceType = DeviceType.occupancy,
                        listIndex = 0,
                        Config = DropDownType.input,
                        ButtonTitle = "Sensor",
                        ValidateColour = Color.FromHex("#843c3d"),
                        ButtonBkColour = Color.FromHex("#843c3d")
                    },

                    new QCreateButton()
                    {
                        listIndex = 0,
                        Config = DropDownType.input,
                        DeviceType = DeviceType.switchType,
                        ButtonTitle = "Wall Switch",
                        ValidateColour = Color.FromHex("#843c3d"),
                        ButtonBkColour = Color.FromHex("#843c3d")
                    },

                    new QCreateButton()
                    {
                        DeviceType = DeviceType.cycleInput,
                        listIndex = 0,
                        Config = DropDownType.input,
                        ButtonTitle = "Cycle",
                        ValidateColour = Color.FromHex("#843c3d"),
                        ButtonBkColour = Color.FromHex("#843c3d")
                    }
                }
            });

            // Zone 1, width 310, holds six policy buttons that share #bcac93.
            Add(new QCreateModel
            {
                ZoneTitle = "Policies",
                ListWidth = 310,
                TypeButtons = new ObservableCollection<QCreateButton>
                {
                    new QCreateButton()
                    {
                        // Two buttons are titled "Wall Switch": the input one uses
                        // DeviceType.switchType and the policy one uses DeviceType.wallSwitch, so
                        // the title alone does not identify a button.
                        DeviceType = DeviceType.presence,
                        listIndex = 1,
                        Config = DropDownType.policy,
                        ButtonTitle = "Presence",
                        ValidateColour = Color.FromHex("#bcac93"),
                        ButtonBkColour = Color.FromHex("#bcac93")
                    },

                    new QCreateButton()
                    {
                        DeviceType = DeviceType.wallSwitch,
                        listIndex = 1,
                        Config = DropDownType.policy,
                        ButtonTitle = "Wall Switch",
                        ValidateColour = Color.FromHex("#bcac93"),
                        ButtonBkColour = Color.FromHex("#bcac93")
                    },

                    new QCreateButton()
                    {
                        DeviceType = DeviceType.dlh,
                        listIndex = 1,
                        Config = DropDownType.policy,
                        ButtonTitle = "Day Light Harvest",
                        ValidateColour = Color.FromHex("#bcac93"),
                        ButtonBkColour = Color.FromHex("#bcac93")
                    },

                    new QCreateButton()
                    {
                        DeviceType = DeviceType.rtcPolicy,
                        listIndex = 1,
                        Config = DropDownType.policy,
                        ButtonTitle = "Real Time Clock",
                        ValidateColour = Color.FromHex("#bcac93"),
                        ButtonBkColour = Color.FromHex("#bcac93")
                    },

                    new QCreateButton()
                    {
                        DeviceType = DeviceType.cctDynamic,
                        listIndex = 1,
                        Config = DropDownType.policy,
                        ButtonTitle = "Dynamic CCT",
                        ValidateColour = Color.FromHex("#bcac93"),
                        ButtonBkColour = Color.FromHex("#bcac93")
                    },

                    new QCreateButton()
                    {
                        DeviceType = DeviceType.rgbCycle,
                        listIndex = 1,
                        Config = DropDownType.policy,
                        ButtonTitle = "Cycle RGB N/A",
                        ValidateColour = Color.FromHex("#bcac93"),
                        ButtonBkColour = Color.FromHex("#bcac93")
                    }
                }
            });

            // Zone 2, width 165, holds three output light buttons that share #d4a86b.
            Add(new QCreateModel
            {
                ZoneTitle = "Lights",
                ListWidth = 165,
                TypeButtons = new ObservableCollection<QCreateButton>
                {
                    new QCreateButton()
                    {
                        // The order of properties in the initializers varies between buttons, with
                        // listIndex sometimes before DeviceType; this has no effect because each
                        // setter works independently.
                        DeviceType = DeviceType.singleColour,
                        listIndex = 2,
                        Config = DropDownType.output,
                        ButtonTitle = "S.Colour Light",
                        ValidateColour = Color.FromHex("#d4a86b"),
                        ButtonBkColour = Color.FromHex("#d4a86b")
                    },

                    new QCreateButton()
                    {
                        DeviceType = DeviceType.cctColour,
                        listIndex = 2,
                        Config = DropDownType.output,
                        ButtonTitle = "CCT Light",
                        ValidateColour = Color.FromHex("#d4a86b"),
                        ButtonBkColour = Color.FromHex("#d4a86b")
                    },

                    new QCreateButton()
                    {
                        listIndex = 2,
                        DeviceType = DeviceType.rgbLight,
                        Config = DropDownType.output,
                        ButtonTitle = "RGB Light N/A",
                        ValidateColour = Color.FromHex("#d4a86b"),
                        ButtonBkColour = Color.FromHex("#d4a86b")
                    }
                }
            });
        }
    }
}
