/*
 * Works out which side-menu device entries can still be picked, given the device types already on
 * a whiteboard. It also declares a small property model with position fields. CheckRulesNonStatic
 * and CheckRules follow the same steps: every device entry in the menu is set to Enabled, then
 * each whiteboard entry's device type picks a fixed list of menu device types to set to Disabled.
 * The second pass only ever writes Disabled, so the result is the union of the lists for all types
 * on the board. Board order does not matter, and an empty board leaves everything Enabled. The two
 * methods use the same tables except in the wallSwitch, clock and rtcPolicy cases.
 */
using garteNex.Enums;
using garteNex.UIObjects;
using garteNex.ViewModels;

namespace garteNex.Models
{
    /// <summary>
    /// The compatibility tables are hard-coded as switch statements, not stored as data. Adding or
    /// changing a DeviceType rule means editing the outer and inner switches of both rule methods.
    /// </summary>
    public class SideMenuRules
    {
        //Update UI for side Menu based on whiteboard
        public SideMenu CheckRulesNonStatic(WhiteBoard whiteBoard, SideMenu sideMenu)
        {
            // Instance form of the rule check. It reads no instance state and takes the same
            // arguments as CheckRules. newSide is just the sideMenu argument under another name;
            // no new menu is built, and every StateInMenu write below goes through entries reached
            // from that argument.
            SideMenu newSide = sideMenu;

            //StateInMenu for newSide to Enabled
            for (int i = 0; i < newSide.Count; i++)
            {
                // Reset pass over every device of every menu group; a group with an empty device
                // list is skipped by the inner loop. The disabling pass below never writes
                // Enabled, so without this reset a type disabled on an earlier call would stay
                // Disabled after its device left the board.
                SideMenuObject item = newSide[i];

                for (int f = 0; f < item.device.Count; f++)
                {
                    item.device[f].StateInMenu = SideMenuState.Enabled;
                }
            }

            //Based on the whiteboard object that is of which ever type, loop through the sidemenu list and check against business rules for disabling and return result to sidemenu object returned
            //newSide should be a disabling list
            for (int i = 0; i < whiteBoard.Count; i++)
            {
                // Each board entry is handled on its own, and entries of the same type repeat
                // identical writes, so duplicates change nothing. Example: a board holding
                // switchType and singleColour disables occupancy, switchType, rgbLight, presence,
                // absence, dlh, rgbCycle and cctDynamic through the first entry. The second entry
                // adds cctColour. wallSwitch, singleColour, clock and rtcPolicy are left Enabled.
                DeviceType type = whiteBoard[i].deviceType;

                switch (type)
                {
                    // A switch on the board disables its own type as well as the sensor and
                    // dynamic entries listed. wallSwitch, singleColour, cctColour, clock and
                    // rtcPolicy are not in the list, so this entry leaves them unchanged.
                    case DeviceType.switchType:
                                // The outer for has no braces; its body is the inner for. Both
                                // loops together visit every device of every group, because a
                                // matching type can sit in any group.
                                for (int item = 0; item < newSide.Count; item++)
                                for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                                {
                                    SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                    // The inner switch only chooses between writing Disabled and
                                    // doing nothing. It never restores Enabled, which is what lets
                                    // rules from several board entries add up.
                                    switch (sideMenuDevice.deviceType)
                            {
                                        case DeviceType.occupancy:
                                        case DeviceType.switchType:
                                        case DeviceType.rgbLight:
                                        case DeviceType.presence:
                                        case DeviceType.absence:
                                        case DeviceType.dlh:
                                        case DeviceType.rgbCycle:
                                        case DeviceType.cctDynamic:
                                    sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                            break;
                        default:
                            break;
                    }
                }

                        break;
                    // Stacked labels give presence and absence one shared rule set. A presence
                    // device on the board therefore also disables the absence entry, and the
                    // reverse. occupancy, dlh, clock, rtcPolicy, singleColour and cctColour are
                    // untouched by this case.
                    case DeviceType.presence:
                    case DeviceType.absence:
                        for (int item=0; item < newSide.Count; item++)
                        for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                            switch (sideMenuDevice.deviceType)
                            {
                                    case DeviceType.switchType:
                                    case DeviceType.rgbLight:
                                    case DeviceType.presence:
                                    case DeviceType.absence:
                                    case DeviceType.wallSwitch:
                                    case DeviceType.rgbCycle:
                                    case DeviceType.cctDynamic:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                    break;
                                default:
                                    break;
                            }

                            
                        }
                        break;
                    // A dlh on the board marks the dlh menu entry itself Disabled. occupancy,
                    // presence, absence, clock, rtcPolicy, singleColour and cctColour keep their
                    // current state.
                    case DeviceType.dlh:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.switchType:
                                    case DeviceType.rgbLight:
                                    case DeviceType.dlh:
                                    case DeviceType.wallSwitch:
                                    case DeviceType.rgbCycle:
                                    case DeviceType.cctDynamic:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }


                            }

                        break;
                    // Unlike the switchType, presence, absence, dlh and wallSwitch cases, this
                    // case does not disable its own type, so further occupancy entries stay
                    // selectable. presence, absence and dlh are not touched either.
                    case DeviceType.occupancy:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.switchType:
                                    case DeviceType.rgbLight:
                                    case DeviceType.wallSwitch:
                                    case DeviceType.rgbCycle:
                                    case DeviceType.cctDynamic:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        break;
                    // In this method a wall switch also disables occupancy, which CheckRules does
                    // not. switchType, singleColour, cctColour, clock and rtcPolicy are the types
                    // this case leaves alone.
                    case DeviceType.wallSwitch:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.occupancy:                                    
                                    case DeviceType.rgbLight:
                                    case DeviceType.presence:
                                    case DeviceType.absence:
                                    case DeviceType.dlh:
                                    case DeviceType.wallSwitch:
                                    case DeviceType.rgbCycle:
                                    case DeviceType.cctDynamic:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }


                            }
                        break;
                    // This case reverses the usual shape. The listed labels only break out of the
                    // inner switch and fall through to the Disabled assignment below. The default
                    // continue skips that assignment. So a clock on the board disables clock,
                    // absence and dlh and nothing else; CheckRules leaves absence out of this set.
                    case DeviceType.clock:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.clock:
                                        break;
                                    case DeviceType.absence:
                                        break;
                                    case DeviceType.dlh:
                                        break;
                                    default:
                                        // Inside a switch, continue targets the enclosing inner
                                        // for loop, not the switch. Every type not listed above
                                        // moves on to the next menu device without being written.
                                        continue;
                                }

                                // Reached only by the clock, absence and dlh labels, whose break
                                // exits the switch but not the loop body.
                                sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                            }

                        break;
                    // Same break/continue shape as the clock case. An rtcPolicy entry disables
                    // absence, dlh and rtcPolicy here, whereas CheckRules disables only rtcPolicy.
                    case DeviceType.rtcPolicy:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.absence:
                                        break;
                                    case DeviceType.dlh:
                                        break;
                                    case DeviceType.rtcPolicy:
                                        break;
                                    default:
                                        continue;
                                }

                                // Reached only for absence, dlh and rtcPolicy menu entries; all
                                // other types were skipped by continue.
                                sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                            }

                        break;
                    // cctDynamic is one of three cases that each disable ten types, together with
                    // rgbCycle and rgbLight. This is the largest set in the method. cctDynamic
                    // leaves only cctColour, clock and rtcPolicy in the state they already had.
                    case DeviceType.cctDynamic:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.occupancy:
                                    case DeviceType.switchType:
                                    case DeviceType.singleColour:
                                    case DeviceType.rgbLight:
                                    case DeviceType.presence:
                                    case DeviceType.absence:
                                    case DeviceType.dlh:
                                    case DeviceType.wallSwitch:                                    
                                    case DeviceType.rgbCycle:
                                    case DeviceType.cctDynamic:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    // Differs from the cctDynamic case only by swapping rgbLight for cctColour.
                    // cctColour is disabled here, while rgbLight, clock and rtcPolicy are left as
                    // they were.
                    case DeviceType.rgbCycle:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.occupancy:
                                    case DeviceType.switchType:
                                    case DeviceType.singleColour:
                                    case DeviceType.cctColour:
                                    case DeviceType.presence:
                                    case DeviceType.absence:
                                    case DeviceType.dlh:
                                    case DeviceType.wallSwitch:                                    
                                    case DeviceType.rgbCycle:
                                    case DeviceType.cctDynamic:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    // singleColour disables four types. It leaves its own type and switchType,
                    // occupancy, presence, absence, dlh, wallSwitch, clock and rtcPolicy
                    // unchanged, so several singleColour entries can sit on the board together.
                    case DeviceType.singleColour:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.cctColour:
                                    case DeviceType.rgbCycle:
                                    case DeviceType.cctDynamic:
                                    case DeviceType.rgbLight:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    // singleColour and cctColour disable each other. Whichever is on the board
                    // first makes the other unavailable in the menu. cctDynamic is not in this
                    // list, and cctDynamic's own rule does not disable cctColour either.
                    case DeviceType.cctColour:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.singleColour:
                                    case DeviceType.rgbLight:
                                    case DeviceType.rgbCycle:                                        
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    // Apart from the rtcPolicy case itself, this is the only rule that disables
                    // rtcPolicy. It leaves rgbLight, rgbCycle and clock as they were.
                    case DeviceType.rgbLight:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.occupancy:
                                    case DeviceType.switchType:
                                    case DeviceType.singleColour:
                                    case DeviceType.cctColour:
                                    case DeviceType.presence:
                                    case DeviceType.absence:
                                    case DeviceType.dlh:
                                    case DeviceType.wallSwitch:
                                    case DeviceType.rtcPolicy:
                                    case DeviceType.cctDynamic:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    // A board type with no case here disables nothing, so the menu keeps the state
                    // set by the reset pass and the other board entries.
                    default:
                        break;
                }
            }

            // The returned menu is the argument, now holding the reset plus the combined Disabled
            // writes of every board entry.
            return newSide;
        }

        public static SideMenu CheckRules(WhiteBoard whiteBoard, SideMenu sideMenu)
        {
            // Static form of the rule check, callable without an instance. Example of where it
            // differs: for a board holding clock and rtcPolicy, this method disables clock, dlh
            // and rtcPolicy, while CheckRulesNonStatic also disables absence. newSide again is
            // only the argument under another name.
            SideMenu newSide = sideMenu;

            //StateInMenu for newSide to Enabled
            for (int i = 0; i < newSide.Count; i++)
            {
                // Same reset as the instance method. It must come before the board loop, because
                // the cases below only ever write Disabled.
                SideMenuObject item = newSide[i];

                for (int f = 0; f < item.device.Count; f++)
                {
                    item.device[f].StateInMenu = SideMenuState.Enabled;
                }
            }

            //Based on the whiteboard object that is of which ever type, loop through the sidemenu list and check against business rules for disabling and return result to sidemenu object returned
            //newSide should be a disabling list
            for (int i = 0; i < whiteBoard.Count; i++)
            {
                // Example: a board holding occupancy, occupancy and wallSwitch. The first
                // occupancy disables switchType, rgbLight, wallSwitch, rgbCycle and cctDynamic,
                // and the second repeats those writes. wallSwitch adds presence, absence and dlh.
                // occupancy, singleColour, cctColour, clock and rtcPolicy end Enabled; the
                // instance method would also disable occupancy.
                DeviceType type = whiteBoard[i].deviceType;

                switch (type)
                {
                    // From here on, each case's list matches the instance method, except
                    // wallSwitch, clock and rtcPolicy. Editing one table without the other makes
                    // the two methods disagree further.
                    case DeviceType.switchType:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.occupancy:
                                    case DeviceType.switchType:
                                    case DeviceType.rgbLight:
                                    case DeviceType.presence:
                                    case DeviceType.absence:
                                    case DeviceType.dlh:
                                    case DeviceType.rgbCycle:
                                    case DeviceType.cctDynamic:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    case DeviceType.presence:
                    case DeviceType.absence:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.switchType:
                                    case DeviceType.rgbLight:
                                    case DeviceType.presence:
                                    case DeviceType.absence:
                                    case DeviceType.wallSwitch:
                                    case DeviceType.rgbCycle:
                                    case DeviceType.cctDynamic:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    case DeviceType.dlh:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.switchType:
                                    case DeviceType.rgbLight:
                                    case DeviceType.dlh:
                                    case DeviceType.wallSwitch:
                                    case DeviceType.rgbCycle:
                                    case DeviceType.cctDynamic:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    case DeviceType.occupancy:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.switchType:
                                    case DeviceType.rgbLight:
                                    case DeviceType.wallSwitch:
                                    case DeviceType.rgbCycle:
                                    case DeviceType.cctDynamic:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    // Disables the same set as the instance method's wallSwitch case minus
                    // occupancy. A wall switch on the board therefore leaves occupancy selectable
                    // here.
                    case DeviceType.wallSwitch:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.rgbLight:
                                    case DeviceType.presence:
                                    case DeviceType.absence:
                                    case DeviceType.dlh:
                                    case DeviceType.wallSwitch:
                                    case DeviceType.rgbCycle:
                                    case DeviceType.cctDynamic:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    // Here the clock rule uses the ordinary disable-listed-types shape and marks
                    // only clock and dlh. absence keeps the state it had.
                    case DeviceType.clock:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.clock:
                                    case DeviceType.dlh:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    // Only another rtcPolicy entry is disabled. Apart from that, an rtcPolicy on
                    // the board leaves every other menu type as it was.
                    case DeviceType.rtcPolicy:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.rtcPolicy:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    // This case and the rgbCycle, singleColour, cctColour and rgbLight cases below
                    // carry the same lists as their counterparts in CheckRulesNonStatic. The
                    // ten-type sets of cctDynamic, rgbCycle and rgbLight are the largest here as
                    // well.
                    case DeviceType.cctDynamic:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.occupancy:
                                    case DeviceType.switchType:
                                    case DeviceType.singleColour:
                                    case DeviceType.rgbLight:
                                    case DeviceType.presence:
                                    case DeviceType.absence:
                                    case DeviceType.dlh:
                                    case DeviceType.wallSwitch:
                                    case DeviceType.rgbCycle:
                                    case DeviceType.cctDynamic:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    case DeviceType.rgbCycle:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.occupancy:
                                    case DeviceType.switchType:
                                    case DeviceType.singleColour:
                                    case DeviceType.cctColour:
                                    case DeviceType.presence:
                                    case DeviceType.absence:
                                    case DeviceType.dlh:
                                    case DeviceType.wallSwitch:
                                    case DeviceType.rgbCycle:
                                    case DeviceType.cctDynamic:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    case DeviceType.singleColour:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.cctColour:
                                    case DeviceType.rgbCycle:
                                    case DeviceType.cctDynamic:
                                    case DeviceType.rgbLight:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    // As in the instance method, cctColour disables only singleColour, rgbLight
                    // and rgbCycle, so most types stay selectable beside it.
                    case DeviceType.cctColour:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.singleColour:
                                    case DeviceType.rgbLight:
                                    case DeviceType.rgbCycle:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    // rgbLight leaves rgbLight, rgbCycle and clock untouched, and apart from the
                    // rtcPolicy case it is the only rule that disables rtcPolicy.
                    case DeviceType.rgbLight:
                        for (int item = 0; item < newSide.Count; item++)
                            for (int menuDevice = 0; menuDevice < newSide[item].device.Count; menuDevice++)
                            {
                                SideMenuDevice sideMenuDevice = newSide[item].device[menuDevice];
                                switch (sideMenuDevice.deviceType)
                                {
                                    case DeviceType.occupancy:
                                    case DeviceType.switchType:
                                    case DeviceType.singleColour:
                                    case DeviceType.cctColour:
                                    case DeviceType.presence:
                                    case DeviceType.absence:
                                    case DeviceType.dlh:
                                    case DeviceType.wallSwitch:
                                    case DeviceType.rtcPolicy:
                                    case DeviceType.cctDynamic:
                                        sideMenuDevice.StateInMenu = SideMenuState.Disabled;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        break;
                    default:
                        break;
                }
            }

            // Returns the argument with the reset and every board entry's Disabled writes applied.
            return newSide;
        }

        private static SideMenu FromWhiteboard(DeviceType type, WhiteBoard whiteBoard)
        {
            foreach (WhiteBoardBtn item in whiteBoard)
            {
            }

            return new SideMenu();
        }
    }

    /// <summary>
    /// Property bag derived from PropertyModel that adds three settable fields and a fourth with
    /// restricted writes. Nothing in this class checks or relates their values.
    /// </summary>
    public class SLightPropertiesModel : PropertyModel
    {
        public int group { get; set; }
        public int byteIndex { get; set; }
        /// <summary>
        /// Declared as byte, so it can only hold values from 0 to 255.
        /// </summary>
        public byte position { get; set; }


        /// <summary>
        /// The setter is internal: any caller can read this value, but only code in the same
        /// assembly can assign it. It is an int, unlike the byte-typed position above, and nothing
        /// here keeps the two in step.
        /// </summary>
        public int intPosition { get; internal set; }
    }
}
