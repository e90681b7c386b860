/*
 * Rebuilds the driver options page's four group whiteboards from a configuration packet that has
 * already been broken down into a PacketBreakdownModel. ConfigurationReceivedComplete runs on the
 * main thread. It resets the view model's board list and hands each group index from 0 to 3, with
 * that group's GroupMode, to GetGroupConfiguration, which picks the mode's map and parameter
 * records. MappingOutput places the light outputs and MappingInput places the sensor, clock and
 * wall switch inputs. One of the CreateWhiteBoard methods adds the policy blocks, and
 * SetPropertiesPolicies copies parameter values into those policies. Each item drawn is positioned
 * from its board's column x and next-row counters, and is added to the board from a main-thread
 * callback; outputs also mark their channels in StaticInformation.
 */
using System;
using System.Linq;
using garteNex.Enums;
using garteNex.Interfaces;
using garteNex.Models;
using garteNex.UIObjects;
using garteNex.PropertiesViews;
using garteNex.ViewModels;
using garteNex.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using static System.String;

namespace garteNex.Managers
{
    /// <summary>
    /// Its only state is the packet given to the constructor and the board list read at the start
    /// of ConfigurationReceivedComplete. The row counters that place items belong to each board,
    /// not to this class.
    /// </summary>
    public class ReconfigurationManager
    {
        /// <summary>
        /// Decoded configuration packet that the whole class reads from: the group modes, the
        /// per-group task configs, and separate map and parameter arrays for on/off, static CCT,
        /// dynamic CCT and RGB cycle modes, all indexed by group number.
        /// </summary>
        private PacketBreakdownModel BreakPacket;

        /// <summary>
        /// Board list taken from the view model when ConfigurationReceivedComplete starts. Every
        /// method indexes it by group number, so it must hold entries for groups 0 to 3 before any
        /// group is built.
        /// </summary>
        public WhiteBoards WhiteBoardBtnList { get; set; }
        /// <summary>
        /// Shared StaticInformation instance. MappingOutput records each light channel it places
        /// through SetChInUse.
        /// </summary>
        private StaticInformation staticInformation;

        /// <summary>
        /// Keeps the packet and fetches StaticInformation. Nothing is drawn until
        /// ConfigurationReceivedComplete is called, and WhiteBoardBtnList stays unset until then.
        /// </summary>
        public ReconfigurationManager(PacketBreakdownModel packet)
        {
            BreakPacket = packet;
            staticInformation = StaticInformation.GetInstance();
        }

        /// <summary>
        /// Entry point once a full configuration has arrived. All the work happens inside one
        /// main-thread callback because it creates and adds canvas items. When the method is called
        /// from another thread, it can return before the boards are rebuilt.
        /// </summary>
        public void ConfigurationReceivedComplete()
        {
            //This should run on MainThread in order to manipulate the object on the UI
            MainThread.BeginInvokeOnMainThread(() =>
            {
                //then start invoking the actual configuration receiving
                WhiteBoardBtnList = DriverOptionPageViewModel.ThisInstance.WhiteBoardBtnList;
                // The list reference is read before the reset, and the groups below are built into
                // the boards of this captured list.
                DriverOptionPageViewModel.ThisInstance.ResetWhiteBoardList();

                // TaskMode carries one GroupMode per group, and these four values decide which map
                // and parameter arrays each group reads.
                var packet = BreakPacket.TaskMode;
                var Gr1 = packet.Gr1Mode;
                var Gr2 = packet.Gr2Mode;
                var Gr3 = packet.Gr3Mode;
                var Gr4 = packet.Gr4Mode;

                // Groups are built in order from 0 to 3. The index is both the position in the
                // packet arrays and the position in WhiteBoardBtnList.
                GetGroupConfiguration(0, Gr1);
                GetGroupConfiguration(1, Gr2);
                GetGroupConfiguration(2, Gr3);
                GetGroupConfiguration(3, Gr4);
            });

        }

        /// <summary>
        /// Builds one group's board. v selects the config, map and parameter entries and the target
        /// board. grMode picks the arrays and the type tag ('single', 'cct' or 'rgb') that
        /// MappingOutput and MappingInput switch on. Outputs are added first, then inputs, then
        /// policies, so items reach the board in that order.
        /// </summary>
        private void GetGroupConfiguration(int v, GroupMode grMode)
        {
            // The task config's flags (OCC, RTC, MPD, Presence, Absence, AMB) decide which inputs
            // and policies the on/off and static CCT paths create.
            PacketTaskConfig config = BreakPacket.TaskConfigs[v];
            // These are placeholders that each case below replaces. A mode with no matching case
            // builds nothing for the group, but the board selection after the switch still runs.
            PacketModel map = new PacketModel();
            PacketModel param = new PacketModel();

            switch (grMode)
            {
                // On/off groups use the plain task map and parameters. They produce single-colour
                // light outputs plus the flag-driven inputs and policies.
                case GroupMode.onOff:
                    map = BreakPacket.TaskMaps[v];
                    param = BreakPacket.TaskParams[v];
                    MappingOutput("single", v, map, param);
                    MappingInput("single", v, map, config, param);
                    CreateWhiteBoard(v, config, map, param);
                    break;
                // Static CCT shares the flag-driven input and policy path with on/off, but
                // MappingOutput and MappingInput read the static CCT map layout.
                case GroupMode.cctStatic:
                    map = BreakPacket.StaticCCTMaps[v];
                    param = BreakPacket.StaticCCTParams[v];
                    MappingOutput("cct", v, map, param);
                    MappingInput("cct", v, map, config, param);
                    CreateWhiteBoard(v, config, map, param);
                    break;
                // Dynamic CCT places CCT outputs as the static case does. MappingInput's cct
                // branch acts only on staticParam parameters, so this group's clock and policies
                // come from CreateWhiteBoard_Dynamic instead of the config flags.
                case GroupMode.cctDynamic:

                    map = BreakPacket.DynamicCCTMaps[v];
                    param = BreakPacket.DynamicCCTParams[v];
                    //Dynamic
                    MappingOutput("cct", v, map, param);
                    MappingInput("cct", v, map, config, param);
                    CreateWhiteBoard_Dynamic(v, config, map, param);
                    break;
                // RGB cycle skips MappingInput entirely. CreateWhiteBoard_Cycle then adds a fixed
                // set of policy and clock items.
                case GroupMode.rgbCycle:
                    map = BreakPacket.CycleMaps[v];
                    param = BreakPacket.CycleParams[v];
                    //Cycle
                    MappingOutput("rgb", v, map, param);
                    CreateWhiteBoard_Cycle(v, config, map, param);
                    break;
            }

            //Select a whiteboard
            DriverOptionPageViewModel.CurrentBoard = WhiteBoardBtnList[0];
            // This runs after every group, so once all four are built, board 0 is current and
            // GroupChanged has run four times.
            DriverOptionPageViewModel.ThisInstance.GroupChanged();
            // NonStaticCheckRules runs after GroupChanged, with CurrentBoard already set to board
            // 0.
            DriverOptionPageViewModel.ThisInstance.NonStaticCheckRules();
        }

        /// <summary>
        /// Builds the fixed RGB cycle layout without looking at the config flags: a Cycle RGB
        /// policy, a Clock input and a Real Time Clock policy. Both policies go through
        /// SetPropertiesPolicies with the cycle parameters, so the first receives PhaseTime and the
        /// second receives the RTC day flags and daily on and off times.
        /// </summary>
        private void CreateWhiteBoard_Cycle(int groupNumber, PacketTaskConfig config, PacketModel map, PacketModel param)
        {
            WhiteBoardPolicy obj = new WhiteBoardPolicy(DriverOptionPage.GetInstance().canvasView)
            {
                deviceTitle = "Cycle RGB",
                deviceType = DeviceType.rgbCycle,
                type = DropDownType.policy
            };

            // The item starts at the policy column's x and the board's next free policy row. The
            // three x fields start equal, and so do the three y fields.
            obj.newX = obj.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionPolicy;
            obj.touchPointX = obj.newX;
            obj.newY = obj.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowPolicy;
            obj.touchPointY = obj.newY;
            // Advancing the counter by 200 reserves this row, so the next policy on this board
            // lands below it. Outputs advance their own counter by only 50.
            WhiteBoardBtnList[groupNumber].whiteBoard.nextRowPolicy += 200;

            obj.propertiesTable();
            // SetPropertiesPolicies casts obj.properties to the model for obj.deviceType, so the
            // device type must already be set when it is called. propertiesTable is called before
            // it, as for every policy built here.
            SetPropertiesPolicies(obj, param);

            obj.confirmationClr = Color.Green;

            // The Count check and the Add share one main-thread callback. On a board that already
            // holds items, the new item is passed to ConnectButtons with the group's connected
            // list before it is appended. The first item on an empty board is simply added.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                {
                    DriverOptionPage.GetInstance().ConnectButtons(obj, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                }
                WhiteBoardBtnList[groupNumber].whiteBoard.Add(obj);
            });

            // The Clock input is placed from the input column's x and nextRowInput. It gets no
            // channel or bit position.
            WhiteBoardInput in5 = new WhiteBoardInput(DriverOptionPage.GetInstance().canvasView)
            {
                deviceTitle = "Clock",
                deviceType = DeviceType.clock,
                type = DropDownType.input
            };

            in5.newX = in5.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionInput;
            in5.touchPointX = in5.newX;
            in5.newY = in5.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput;
            in5.touchPointY = in5.newY;
            WhiteBoardBtnList[groupNumber].whiteBoard.nextRowPolicy += 200;

            in5.propertiesTable();
            in5.confirmationClr = Color.Green;

            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                {
                    DriverOptionPage.GetInstance().ConnectButtons(in5, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                }
                WhiteBoardBtnList[groupNumber].whiteBoard.Add(in5);
            });

            //RTC
            WhiteBoardPolicy pol2 = new WhiteBoardPolicy(DriverOptionPage.GetInstance().canvasView)
            {
                deviceTitle = "Real Time Clock",
                deviceType = DeviceType.rtcPolicy,
                type = DropDownType.policy
            };

            // Real Time Clock policy that uses the cycle parameters. The cycleParam branch of
            // SetPropertiesPolicies copies the seven day flags and the daily on and off times, but
            // no on or off target levels.
            pol2.newX = pol2.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionPolicy;
            pol2.touchPointX = pol2.newX;
            pol2.newY = pol2.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowPolicy;
            pol2.touchPointY = pol2.newY;
            WhiteBoardBtnList[groupNumber].whiteBoard.nextRowPolicy += 200;

            pol2.propertiesTable();
            SetPropertiesPolicies(pol2, param);

            pol2.confirmationClr = Color.Green;

            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                {
                    DriverOptionPage.GetInstance().ConnectButtons(pol2, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                }
                WhiteBoardBtnList[groupNumber].whiteBoard.Add(pol2);
            });
        }

        /// <summary>
        /// Adds a group's input items. With type 'cct', only staticParam parameters produce inputs,
        /// in this order: occupancy sensors, clock, wall switch. With 'single' the order is wall
        /// switch, sensors, clock, and any other type adds nothing. The map is cast to
        /// PacketStaticCCTMap or PacketTaskMap to match the tag, so the tag must agree with the map
        /// passed in.
        /// </summary>
        private void MappingInput(string type, int groupNumber, PacketModel map, PacketTaskConfig config, PacketModel param)
        {

            if (type == "cct")
            {
                // Dynamic CCT parameters pass through here without creating any inputs.
                if (param.packetType == PacketType.staticParam)
                {
                    if (config.OCC)
                    {
                        // One occupancy input is created per entry in OCCSubs, and each entry is a
                        // 1-based sensor number.
                        for (int i = 0; i < ((PacketStaticCCTMap)map).OCCSubs.Count; i++)
                        {
                            WhiteBoardInput in0 = new WhiteBoardInput(DriverOptionPage.GetInstance().canvasView)
                            {
                                deviceTitle = "Sensor",
                                deviceType = DeviceType.occupancy,
                                type = DropDownType.input
                            };

                            // Each sensor takes the next input row and moves the counter down 200,
                            // so several sensors stack vertically.
                            in0.newX = in0.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionInput;
                            in0.touchPointX = in0.newX;
                            in0.newY = in0.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput;
                            in0.touchPointY = in0.newY;
                            WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput += 200;

                            in0.propertiesTable();
                            // groupNo holds the sensor number as text, and intPosition holds its
                            // 0-based index.
                            in0.groupNo = ((PacketStaticCCTMap)map).OCCSubs[i].ToString();
                            ((OCCPropertiesModel)in0.properties).intPosition = ((PacketStaticCCTMap)map).OCCSubs[i] - 1;

                            // Sensors 1 to 8 map into byte 6 and sensors 9 upward map into byte 7.
                            // position is the single bit for that sensor inside its byte. For
                            // example, sub 3 gives intPosition 2, byteIndex 6 and position 4, and
                            // sub 10 gives intPosition 9, byteIndex 7 and position 2. Math.Pow
                            // returns a double, and the byte cast holds the result for exponents 0
                            // to 7.
                            if (((PacketStaticCCTMap)map).OCCSubs[i] - 1 < 8)
                            {
                                ((OCCPropertiesModel)in0.properties).byteIndex = 6;
                                ((OCCPropertiesModel)in0.properties).position = (byte)Math.Pow(2, (((PacketStaticCCTMap)map).OCCSubs[i] - 1));
                            }
                            else
                            {
                                ((OCCPropertiesModel)in0.properties).byteIndex = 7;
                                ((OCCPropertiesModel)in0.properties).position = (byte)Math.Pow(2, (((PacketStaticCCTMap)map).OCCSubs[i] - 9));
                            }

                            // Items rebuilt from a received packet get the green confirmation
                            // colour, just as policies do at the end of SetPropertiesPolicies.
                            in0.confirmationClr = Color.Green;

                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                                {
                                    DriverOptionPage.GetInstance().ConnectButtons(in0, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                                }
                                WhiteBoardBtnList[groupNumber].whiteBoard.Add(in0);
                            });
                        }
                    }

                    // The clock input for this group is only added when the RTC flag is set.
                    // Unlike a sensor, it gets no channel or bit fields.
                    if (config.RTC)
                    {
                        WhiteBoardInput in5 = new WhiteBoardInput(DriverOptionPage.GetInstance().canvasView)
                        {
                            deviceTitle = "Clock",
                            deviceType = DeviceType.clock,
                            type = DropDownType.input
                        };

                        in5.newX = in5.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionInput;
                        in5.touchPointX = in5.newX;
                        in5.newY = in5.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput;
                        in5.touchPointY = in5.newY;
                        WhiteBoardBtnList[groupNumber].whiteBoard.nextRowPolicy += 200;

                        in5.propertiesTable();

                        in5.confirmationClr = Color.Green;

                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                            {
                                DriverOptionPage.GetInstance().ConnectButtons(in5, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                            }
                            WhiteBoardBtnList[groupNumber].whiteBoard.Add(in5);
                        });
                    }

                    // Only one wall switch input is created. MPD_1 is used when it is above zero,
                    // and MPD_2 only otherwise. If both are zero, no switch is added even though
                    // the MPD flag is set.
                    if (config.MPD)
                    {
                        if (((PacketStaticCCTMap)map).MPD_1 > 0)
                        {

                            WhiteBoardInput wbMPD = new WhiteBoardInput(DriverOptionPage.GetInstance().canvasView)
                            {
                                deviceTitle = "Wall Switch",
                                deviceType = DeviceType.switchType,
                                type = DropDownType.input
                            };

                            // The wall switch takes the next input row, below any sensors and the
                            // clock already placed for this group.
                            wbMPD.newX = wbMPD.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionInput;
                            wbMPD.touchPointX = wbMPD.newX;
                            wbMPD.newY = wbMPD.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput;
                            wbMPD.touchPointY = wbMPD.newY;
                            WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput += 200;

                            wbMPD.propertiesTable();
                            // groupNo holds the switch number as text and intPosition holds its
                            // 0-based index. mpdGroup 0 marks the first switch slot, while MPD_2
                            // uses 1. activationType takes the whole activation byte, and the loop
                            // below copies the per-button entries.
                            wbMPD.groupNo = ((PacketStaticCCTMap)map).MPD_1.ToString();
                            ((MPDPropertiesModel)wbMPD.properties).intPosition = ((PacketStaticCCTMap)map).MPD_1 - 1;
                            ((MPDPropertiesModel)wbMPD.properties).mpdGroup = 0;

                            ((MPDPropertiesModel)wbMPD.properties).activationType = ((PacketStaticCCTMap)map).MPD_1_ActivationByte;

                            // Exactly eight activation entries are copied for MPD_1, so both
                            // MPD_1_Activation and activationTypeBtns need at least eight
                            // elements. position is then intPosition + 1 as a byte; for example,
                            // MPD_1 = 5 gives intPosition 4 and position 5.
                            for (int i = 0; i < 8; i++)
                            {
                                ((MPDPropertiesModel)wbMPD.properties).activationTypeBtns[i] = ((PacketStaticCCTMap)map).MPD_1_Activation[i];
                            }
                            ((MPDPropertiesModel)wbMPD.properties).position = (byte)(((MPDPropertiesModel)wbMPD.properties).intPosition + 1);

                            wbMPD.confirmationClr = Color.Green;

                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                                {
                                    DriverOptionPage.GetInstance().ConnectButtons(wbMPD, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                                }
                                WhiteBoardBtnList[groupNumber].whiteBoard.Add(wbMPD);
                            });

                        }
                        else if (((PacketStaticCCTMap)map).MPD_2 > 0)
                        {
                            // Second switch slot, reached only when MPD_1 is not above zero. It is
                            // built the same way, but with mpdGroup 1.
                            WhiteBoardInput wbMPD2 = new WhiteBoardInput(DriverOptionPage.GetInstance().canvasView)
                            {
                                deviceTitle = "Wall Switch",
                                deviceType = DeviceType.switchType,
                                type = DropDownType.input
                            };

                            wbMPD2.newX = wbMPD2.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionInput;
                            wbMPD2.touchPointX = wbMPD2.newX;
                            wbMPD2.newY = wbMPD2.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput;
                            wbMPD2.touchPointY = wbMPD2.newY;
                            WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput += 200;

                            wbMPD2.propertiesTable();
                            // Unlike the MPD_1 switch, buttonCount is set from the length of
                            // MPD_2_Activation. The loop then copies that many entries, so
                            // activationTypeBtns must be at least that long.
                            wbMPD2.groupNo = ((PacketStaticCCTMap)map).MPD_2.ToString();

                            ((MPDPropertiesModel)wbMPD2.properties).intPosition = ((PacketStaticCCTMap)map).MPD_2 - 1;
                            ((MPDPropertiesModel)wbMPD2.properties).mpdGroup = 1;
                            ((MPDPropertiesModel)wbMPD2.properties).buttonCount = ((PacketStaticCCTMap)map).MPD_2_Activation.Count();
                            ((MPDPropertiesModel)wbMPD2.properties).activationType = ((PacketStaticCCTMap)map).MPD_2_ActivationByte;

                            for (int j = 0; j < ((PacketStaticCCTMap)map).MPD_2_Activation.Count(); j++)
                            {
                                ((MPDPropertiesModel)wbMPD2.properties).activationTypeBtns[j] = ((PacketStaticCCTMap)map).MPD_2_Activation[j];
                            }

                            ((MPDPropertiesModel)wbMPD2.properties).position = (byte)(((MPDPropertiesModel)wbMPD2.properties).intPosition + 1);
                            wbMPD2.confirmationClr = Color.Green;

                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                                {
                                    DriverOptionPage.GetInstance().ConnectButtons(wbMPD2, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                                }
                                WhiteBoardBtnList[groupNumber].whiteBoard.Add(wbMPD2);
                            });
                        }
                    }
                }
            }
            else if (type == "single")
            {
                // The 'single' branch reads the same fields from PacketTaskMap. Its steps match
                // the static CCT branch, except that the wall switch is placed before the sensors.
                if (config.MPD)
                {
                    // The same precedence applies here: MPD_1 above zero wins, and MPD_2 is used
                    // only otherwise.
                    if (((PacketTaskMap)map).MPD_1 > 0)
                    {

                        WhiteBoardInput wbMPD = new WhiteBoardInput(DriverOptionPage.GetInstance().canvasView)
                        {
                            deviceTitle = "Wall Switch",
                            deviceType = DeviceType.switchType,
                            type = DropDownType.input
                        };

                        // The wall switch gets the first free input row, because in this branch it
                        // is created before any sensor.
                        wbMPD.newX = wbMPD.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionInput;
                        wbMPD.touchPointX = wbMPD.newX;
                        wbMPD.newY = wbMPD.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput;
                        wbMPD.touchPointY = wbMPD.newY;
                        WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput += 200;

                        wbMPD.propertiesTable();
                        wbMPD.groupNo = ((PacketTaskMap)map).MPD_1.ToString();
                        ((MPDPropertiesModel)wbMPD.properties).intPosition = ((PacketTaskMap)map).MPD_1 - 1;
                        ((MPDPropertiesModel)wbMPD.properties).mpdGroup = 0;

                        ((MPDPropertiesModel)wbMPD.properties).activationType = ((PacketTaskMap)map).MPD_1_ActivationByte;

                        for (int i = 0; i < 8; i++)
                        {
                            ((MPDPropertiesModel)wbMPD.properties).activationTypeBtns[i] = ((PacketTaskMap)map).MPD_1_Activation[i];
                        }
                        ((MPDPropertiesModel)wbMPD.properties).position = (byte)(((MPDPropertiesModel)wbMPD.properties).intPosition + 1);

                        wbMPD.confirmationClr = Color.Green;

                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                            {
                                DriverOptionPage.GetInstance().ConnectButtons(wbMPD, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                            }
                            WhiteBoardBtnList[groupNumber].whiteBoard.Add(wbMPD);
                        });

                    }
                    else if (((PacketTaskMap)map).MPD_2 > 0)
                    {
                        WhiteBoardInput wbMPD2 = new WhiteBoardInput(DriverOptionPage.GetInstance().canvasView)
                        {
                            deviceTitle = "Wall Switch",
                            deviceType = DeviceType.switchType,
                            type = DropDownType.input
                        };

                        wbMPD2.newX = wbMPD2.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionInput;
                        wbMPD2.touchPointX = wbMPD2.newX;
                        wbMPD2.newY = wbMPD2.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput;
                        wbMPD2.touchPointY = wbMPD2.newY;
                        WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput += 200;

                        wbMPD2.propertiesTable();
                        wbMPD2.groupNo = ((PacketTaskMap)map).MPD_2.ToString();

                        ((MPDPropertiesModel)wbMPD2.properties).intPosition = ((PacketTaskMap)map).MPD_2 - 1;
                        ((MPDPropertiesModel)wbMPD2.properties).mpdGroup = 1;
                        ((MPDPropertiesModel)wbMPD2.properties).buttonCount = ((PacketTaskMap)map).MPD_2_Activation.Count();
                        ((MPDPropertiesModel)wbMPD2.properties).activationType = ((PacketTaskMap)map).MPD_2_ActivationByte;

                        // This copies as many entries as MPD_2_Activation holds. For example,
                        // three entries set buttonCount to 3 and fill activationTypeBtns at
                        // indexes 0 to 2.
                        for (int i = 0; i < ((PacketTaskMap)map).MPD_2_Activation.Count(); i++)
                        {
                            ((MPDPropertiesModel)wbMPD2.properties).activationTypeBtns[i] = ((PacketTaskMap)map).MPD_2_Activation[i];
                        }

                        ((MPDPropertiesModel)wbMPD2.properties).position = (byte)(((MPDPropertiesModel)wbMPD2.properties).intPosition + 1);
                        wbMPD2.confirmationClr = Color.Green;

                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                            {
                                DriverOptionPage.GetInstance().ConnectButtons(wbMPD2, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                            }
                            WhiteBoardBtnList[groupNumber].whiteBoard.Add(wbMPD2);
                        });
                    }
                }

                // Sensors follow the same byte 6 / byte 7 split as in the static CCT branch.
                if (config.OCC)
                {
                    for (int i = 0; i < ((PacketTaskMap)map).OCCSubs.Count; i++)
                    {
                        WhiteBoardInput in0 = new WhiteBoardInput(DriverOptionPage.GetInstance().canvasView)
                        {
                            deviceTitle = "Sensor",
                            deviceType = DeviceType.occupancy,
                            type = DropDownType.input
                        };

                        in0.newX = in0.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionInput;
                        in0.touchPointX = in0.newX;
                        in0.newY = in0.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput;
                        in0.touchPointY = in0.newY;
                        WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput += 200;

                        in0.propertiesTable();
                        in0.groupNo = ((PacketTaskMap)map).OCCSubs[i].ToString();
                        ((OCCPropertiesModel)in0.properties).intPosition = ((PacketTaskMap)map).OCCSubs[i] - 1;

                        // Sub 8 is the last sensor in byte 6, where 8 - 1 = 7 gives position 128.
                        // Sub 9 starts byte 7, where 9 - 9 = 0 gives position 1.
                        if (((PacketTaskMap)map).OCCSubs[i] - 1 < 8)
                        {
                            ((OCCPropertiesModel)in0.properties).byteIndex = 6;
                            ((OCCPropertiesModel)in0.properties).position = (byte)Math.Pow(2, (((PacketTaskMap)map).OCCSubs[i] - 1));
                        }
                        else
                        {
                            ((OCCPropertiesModel)in0.properties).byteIndex = 7;
                            ((OCCPropertiesModel)in0.properties).position = (byte)Math.Pow(2, (((PacketTaskMap)map).OCCSubs[i] - 9));
                        }

                        in0.confirmationClr = Color.Green;

                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                            {
                                DriverOptionPage.GetInstance().ConnectButtons(in0, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                            }
                            WhiteBoardBtnList[groupNumber].whiteBoard.Add(in0);
                        });

                    }
                }

                // The clock is the last input in the 'single' order, after the wall switch and the
                // sensors.
                if (config.RTC)
                {
                    WhiteBoardInput in5 = new WhiteBoardInput(DriverOptionPage.GetInstance().canvasView)
                    {
                        deviceTitle = "Clock",
                        deviceType = DeviceType.clock,
                        type = DropDownType.input
                    };

                    in5.newX = in5.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionInput;
                    in5.touchPointX = in5.newX;
                    in5.newY = in5.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput;
                    in5.touchPointY = in5.newY;
                    WhiteBoardBtnList[groupNumber].whiteBoard.nextRowPolicy += 200;

                    in5.propertiesTable();

                    in5.confirmationClr = Color.Green;

                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                        {
                            DriverOptionPage.GetInstance().ConnectButtons(in5, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                        }
                        WhiteBoardBtnList[groupNumber].whiteBoard.Add(in5);
                    });

                }
            }
        }

        /// <summary>
        /// Builds the dynamic CCT layout without looking at the config flags: a Dynamic CCT policy
        /// carrying the parameter's DCCTConfig entries, a Clock input, and a Real Time Clock policy
        /// whose day flags come from the parameter's Days. SetPropertiesPolicies is not used here;
        /// the fields are assigned directly from PacketDynamicCCTParam.
        /// </summary>
        private void CreateWhiteBoard_Dynamic(int groupNumber, PacketTaskConfig config, PacketModel map, PacketModel param)
        {
            WhiteBoardPolicy obj = new WhiteBoardPolicy(DriverOptionPage.GetInstance().canvasView)
            {
                deviceTitle = "Dynamic CCT",
                deviceType = DeviceType.cctDynamic,
                type = DropDownType.policy
            };

            // The Dynamic CCT policy takes the policy column and the next policy row, then
            // reserves 200 below it.
            obj.newX = obj.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionPolicy;
            obj.touchPointX = obj.newX;
            obj.newY = obj.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowPolicy;
            obj.touchPointY = obj.newY;
            WhiteBoardBtnList[groupNumber].whiteBoard.nextRowPolicy += 200;

            obj.propertiesTable();

            obj.confirmationClr = Color.Green;

            // The add is scheduled before dCCTs is filled after this block. Because the policy is
            // the same object, that later assignment still reaches the item on the board. ToList
            // gives the properties a new list built from DCCTConfig.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                {
                    DriverOptionPage.GetInstance().ConnectButtons(obj, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                }
                WhiteBoardBtnList[groupNumber].whiteBoard.Add(obj);
            });

            ((DCCTPropertiesModel)obj.properties).dCCTs = ((PacketDynamicCCTParam)param).DCCTConfig.ToList();

            // The Clock input is placed from the input column's x and nextRowInput, as in the
            // other layouts.
            WhiteBoardInput in5 = new WhiteBoardInput(DriverOptionPage.GetInstance().canvasView)
            {
                deviceTitle = "Clock",
                deviceType = DeviceType.clock,
                type = DropDownType.input
            };

            in5.newX = in5.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionInput;
            in5.touchPointX = in5.newX;
            in5.newY = in5.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowInput;
            in5.touchPointY = in5.newY;
            WhiteBoardBtnList[groupNumber].whiteBoard.nextRowPolicy += 200;

            in5.propertiesTable();
            in5.confirmationClr = Color.Green;

            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                {
                    DriverOptionPage.GetInstance().ConnectButtons(in5, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                }
                WhiteBoardBtnList[groupNumber].whiteBoard.Add(in5);
            });

            //RTC
            WhiteBoardPolicy pol2 = new WhiteBoardPolicy(DriverOptionPage.GetInstance().canvasView)
            {
                deviceTitle = "Real Time Clock",
                deviceType = DeviceType.rtcPolicy,
                type = DropDownType.policy
            };

            // The Real Time Clock policy takes the next policy row after the Dynamic CCT policy.
            pol2.newX = pol2.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionPolicy;
            pol2.touchPointX = pol2.newX;
            pol2.newY = pol2.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowPolicy;
            pol2.touchPointY = pol2.newY;
            WhiteBoardBtnList[groupNumber].whiteBoard.nextRowPolicy += 200;

            // boolDays is replaced by the parameter's Days as a whole, not filled element by
            // element as SetPropertiesPolicies does. Only the day flags are taken from the dynamic
            // parameters.
            pol2.propertiesTable();

            ((RTCPropertiesModel)pol2.properties).boolDays = ((PacketDynamicCCTParam)param).Days;

            pol2.confirmationClr = Color.Green;

            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                {
                    DriverOptionPage.GetInstance().ConnectButtons(pol2, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                }
                WhiteBoardBtnList[groupNumber].whiteBoard.Add(pol2);
            });
        }

        /// <summary>
        /// Adds a group's light output items and records every channel used in StaticInformation.
        /// 'cct' handles dynamic or static CCT maps according to the parameter's packet type,
        /// 'single' handles single-colour lights, and 'rgb' handles RGB lights. Outputs use the
        /// output column and advance nextRowOutput by 50 per light, a quarter of the input and
        /// policy spacing.
        /// </summary>
        private void MappingOutput(string type, int groupNumber, PacketModel map, PacketModel param)
        {
            if (type == "cct")
            {
                // Dynamic CCT creates one CCT Light per cool channel, paired by index with a warm
                // channel, so WarmChannels must be at least as long as CoolChannels. The warm and
                // cool temperatures come from the parameter's CCTMin and CCTMax.
                if (param.packetType == PacketType.dynamicParam)
                {
                    for (int i = 0; i < ((PacketDynamicCCTMap)map).CoolChannels.Count; i++)
                    {
                        WhiteBoardOutput out1 = new WhiteBoardOutput(DriverOptionPage.GetInstance().canvasView)
                        {
                            deviceTitle = "CCT Light",
                            deviceType = DeviceType.cctColour,
                            type = DropDownType.output
                        };

                        // Outputs call propertiesTable before placement, while inputs and policies
                        // call it after placement. Either way it comes before any write to
                        // properties.
                        out1.propertiesTable();

                        out1.newX = out1.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionOutput;
                        out1.touchPointX = out1.newX;
                        out1.newY = out1.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowOutput;
                        out1.touchPointY = out1.newY;
                        // Lights step by 50, so three CCT pairs starting at row r sit at r, r + 50
                        // and r + 100.
                        WhiteBoardBtnList[groupNumber].whiteBoard.nextRowOutput += 50;

                        ((CctPropertiesModel)out1.properties).wTemperature = ((PacketDynamicCCTParam)param).CCTMin;
                        ((CctPropertiesModel)out1.properties).cTemperature = ((PacketDynamicCCTParam)param).CCTMax;
                        ((CctPropertiesModel)out1.properties).wIntPosition = ((PacketDynamicCCTMap)map).WarmChannels[i];
                        ((CctPropertiesModel)out1.properties).cIntPosition = ((PacketDynamicCCTMap)map).CoolChannels[i];
                        // groupNo and groupNo2 hold the warm and cool channel numbers as text, and
                        // the bit positions below parse the numbers back from these strings.
                        out1.groupNo = ((PacketDynamicCCTMap)map).WarmChannels[i].ToString();
                        out1.groupNo2 = ((PacketDynamicCCTMap)map).CoolChannels[i].ToString();
                        out1.Channel1 = ((PacketDynamicCCTMap)map).WarmChannels[i];
                        out1.Channel2 = ((PacketDynamicCCTMap)map).CoolChannels[i];

                        // Both channels of the pair are marked in use. The following lines give
                        // each channel a byte and a bit: warmByte is 6 + (warm - 1) / 8, coldByte
                        // is (cool - 1) / 8, and each position is 2 to the power (channel - 1) %
                        // 8. For example, warm 10 and cool 3 give warmByte 7, coldByte 0,
                        // WPosition 2 and CPosition 4.
                        staticInformation.SetChInUse(out1.Channel1);
                        staticInformation.SetChInUse(out1.Channel2);

                        ((CctPropertiesModel)out1.properties).warmByte = 6 + ((((PacketDynamicCCTMap)map).WarmChannels[i] - 1) / 8);
                        ((CctPropertiesModel)out1.properties).coldByte = ((((PacketDynamicCCTMap)map).CoolChannels[i] - 1) / 8);
                        ((CctPropertiesModel)out1.properties).WPosition = (byte)Math.Pow(2, (Convert.ToInt32(out1.groupNo) - 1) % 8);
                        ((CctPropertiesModel)out1.properties).CPosition = (byte)Math.Pow(2, (Convert.ToInt32(out1.groupNo2) - 1) % 8);

                        out1.confirmationClr = Color.Green;

                        // As with every item here, ConnectButtons is used only when the board
                        // already holds something, and then the light is appended.
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                            {
                                DriverOptionPage.GetInstance().ConnectButtons(out1, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                            }
                            WhiteBoardBtnList[groupNumber].whiteBoard.Add(out1);
                        });

                    }

                }
                else if (param.packetType == PacketType.staticParam)
                {
                    // Static CCT adds no lights when CoolChannels is null. Each pair also gets
                    // sTemperature from CCTLevel, a field the dynamic branch does not set.
                    if (((PacketStaticCCTMap)map).CoolChannels != null)
                    {
                        for (int i = 0; i < ((PacketStaticCCTMap)map).CoolChannels.Count; i++)
                        {
                            WhiteBoardOutput out1 = new WhiteBoardOutput(DriverOptionPage.GetInstance().canvasView)
                            {
                                deviceTitle = "CCT Light",
                                deviceType = DeviceType.cctColour,
                                type = DropDownType.output
                            };

                            out1.propertiesTable();

                            out1.newX = out1.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionOutput;
                            out1.touchPointX = out1.newX;
                            out1.newY = out1.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowOutput;
                            out1.touchPointY = out1.newY;
                            // Same 50-unit row step as the dynamic branch.
                            WhiteBoardBtnList[groupNumber].whiteBoard.nextRowOutput += 50;

                            ((CctPropertiesModel)out1.properties).wTemperature = ((PacketStaticCCTParam)param).CCTMin;
                            ((CctPropertiesModel)out1.properties).cTemperature = ((PacketStaticCCTParam)param).CCTMax;
                            ((CctPropertiesModel)out1.properties).sTemperature = ((PacketStaticCCTParam)param).CCTLevel;
                            ((CctPropertiesModel)out1.properties).wIntPosition = ((PacketStaticCCTMap)map).WarmChannels[i];
                            ((CctPropertiesModel)out1.properties).cIntPosition = ((PacketStaticCCTMap)map).CoolChannels[i];
                            out1.groupNo = ((PacketStaticCCTMap)map).WarmChannels[i].ToString();
                            out1.groupNo2 = ((PacketStaticCCTMap)map).CoolChannels[i].ToString();
                            out1.Channel1 = ((PacketStaticCCTMap)map).WarmChannels[i];
                            out1.Channel2 = ((PacketStaticCCTMap)map).CoolChannels[i];

                            // The channel marking and byte and bit math match the dynamic branch.
                            // For example, warm 1 and cool 9 give warmByte 6, coldByte 1 and a
                            // position of 1 for each.
                            staticInformation.SetChInUse(out1.Channel1);
                            staticInformation.SetChInUse(out1.Channel2);

                            ((CctPropertiesModel)out1.properties).warmByte = 6 + ((((PacketStaticCCTMap)map).WarmChannels[i] - 1) / 8);
                            ((CctPropertiesModel)out1.properties).coldByte = ((((PacketStaticCCTMap)map).CoolChannels[i] - 1) / 8);
                            ((CctPropertiesModel)out1.properties).WPosition = (byte)Math.Pow(2, (Convert.ToInt32(out1.groupNo) - 1) % 8);
                            ((CctPropertiesModel)out1.properties).CPosition = (byte)Math.Pow(2, (Convert.ToInt32(out1.groupNo2) - 1) % 8);

                            out1.confirmationClr = Color.Green;

                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                                {
                                    DriverOptionPage.GetInstance().ConnectButtons(out1, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                                }
                                WhiteBoardBtnList[groupNumber].whiteBoard.Add(out1);
                            });
                        }
                    }
                }
            }
            else if (type == "single")
            {
                // Single-colour lights: one output per entry in LightChannels, and none when the
                // list is null.
                if (((PacketTaskMap)map).LightChannels != null)
                {
                    for (int i = 0; i < ((PacketTaskMap)map).LightChannels.Count; i++)
                    {
                        WhiteBoardOutput out1 = new WhiteBoardOutput(DriverOptionPage.GetInstance().canvasView)
                        {
                            deviceTitle = "S.Colour Light",
                            deviceType = DeviceType.singleColour,
                            type = DropDownType.output
                        };

                        out1.propertiesTable();

                        out1.newX = out1.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionOutput;
                        out1.touchPointX = out1.newX;
                        out1.newY = out1.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowOutput;
                        out1.touchPointY = out1.newY;
                        WhiteBoardBtnList[groupNumber].whiteBoard.nextRowOutput += 50;

                        // groupNo holds the light's channel number as text, and Channel1 holds the
                        // same number.
                        out1.groupNo = ((PacketTaskMap)map).LightChannels[i].ToString();
                        out1.Channel1 = ((PacketTaskMap)map).LightChannels[i];

                        // After the channel is marked, the lines below split it into byteIndex =
                        // (ch - 1) / 8, intPosition = (ch - 1) % 8 and position = 2 to the power
                        // intPosition. For example, channel 12 gives byteIndex 1, intPosition 3
                        // and position 8. Unlike the CCT warm byte and the sensor bytes, no offset
                        // of 6 is added to the byte index here.
                        staticInformation.SetChInUse(out1.Channel1);

                        ((SLightPropertiesModel)out1.properties).intPosition = (((PacketTaskMap)map).LightChannels[i] - 1) % 8;
                        ((SLightPropertiesModel)out1.properties).position = (byte)Math.Pow(2, (((((PacketTaskMap)map).LightChannels[i]) - 1) % 8));
                        ((SLightPropertiesModel)out1.properties).byteIndex = (((PacketTaskMap)map).LightChannels[i] - 1) / 8;
                        out1.confirmationClr = Color.Green;

                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                            {
                                DriverOptionPage.GetInstance().ConnectButtons(out1, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                            }
                            WhiteBoardBtnList[groupNumber].whiteBoard.Add(out1);
                        });
                    }
                }
            }
            else if (type == "rgb")
            {
                // RGB lights: one output per red channel, with green and blue taken at the same
                // index, so GreenChannels and BlueChannels must be at least as long as
                // RedChannels.
                if (((PacketCycleMap)map).RedChannels != null)
                {
                    for (int i = 0; i < ((PacketCycleMap)map).RedChannels.Count; i++)
                    {
                        WhiteBoardOutput out1 = new WhiteBoardOutput(DriverOptionPage.GetInstance().canvasView)
                        {
                            deviceTitle = "RGB Light",
                            deviceType = DeviceType.rgbLight,
                            type = DropDownType.output
                        };

                        out1.propertiesTable();

                        out1.newX = out1.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionOutput;
                        out1.touchPointX = out1.newX;
                        out1.newY = out1.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowOutput;
                        out1.touchPointY = out1.newY;
                        // RGB lights share the output column and the 50-unit step with the other
                        // light types.
                        WhiteBoardBtnList[groupNumber].whiteBoard.nextRowOutput += 50;

                        ((RGBLightPropertiesModel)out1.properties).RChannel = ((PacketCycleMap)map).RedChannels[i];
                        ((RGBLightPropertiesModel)out1.properties).GChannel = ((PacketCycleMap)map).GreenChannels[i];
                        ((RGBLightPropertiesModel)out1.properties).BChannel = ((PacketCycleMap)map).BlueChannels[i];
                        // Channel1 to Channel3 mirror the red, green and blue channel numbers, and
                        // all three are marked in use.
                        out1.Channel1 = ((RGBLightPropertiesModel)out1.properties).RChannel;
                        out1.Channel2 = ((RGBLightPropertiesModel)out1.properties).GChannel;
                        out1.Channel3 = ((RGBLightPropertiesModel)out1.properties).BChannel;
                        staticInformation.SetChInUse(out1.Channel1);
                        staticInformation.SetChInUse(out1.Channel2);
                        staticInformation.SetChInUse(out1.Channel3);
                        // The channel numbers are turned into text, then parsed back for the bit
                        // masks. Each colour gets bit (ch - 1) % 8 and a byte position of (ch - 1)
                        // / 8, offset by 0 for red, 6 for green and 12 for blue. For example, R 1,
                        // G 2 and B 9 give masks 1, 2 and 1 and byte positions 0, 6 and 13.
                        out1.groupNo = ((RGBLightPropertiesModel)out1.properties).RChannel.ToString();
                        out1.groupNo2 = ((RGBLightPropertiesModel)out1.properties).GChannel.ToString();
                        out1.groupNo3 = ((RGBLightPropertiesModel)out1.properties).BChannel.ToString();
                        ((RGBLightPropertiesModel)out1.properties).RChannelByte = (byte)Math.Pow(2, (Convert.ToInt32(out1.groupNo) - 1) % 8);
                        ((RGBLightPropertiesModel)out1.properties).GChannelByte = (byte)Math.Pow(2, (Convert.ToInt32(out1.groupNo2) - 1) % 8);
                        ((RGBLightPropertiesModel)out1.properties).BChannelByte = (byte)Math.Pow(2, (Convert.ToInt32(out1.groupNo3) - 1) % 8);
                        ((RGBLightPropertiesModel)out1.properties).RBytePosition = (byte)((((RGBLightPropertiesModel)out1.properties).RChannel - 1) / 8);
                        ((RGBLightPropertiesModel)out1.properties).GBytePosition = (byte)((((RGBLightPropertiesModel)out1.properties).GChannel - 1) / 8 + 6);
                        ((RGBLightPropertiesModel)out1.properties).BBytePosition = (byte)((((RGBLightPropertiesModel)out1.properties).BChannel - 1) / 8 + 12);
                        out1.confirmationClr = Color.Green;

                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                            {
                                DriverOptionPage.GetInstance().ConnectButtons(out1, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                            }
                            WhiteBoardBtnList[groupNumber].whiteBoard.Add(out1);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Builds the flag-driven policies for on/off and static CCT groups from the Presence,
        /// Absence, AMB, MPD and RTC flags, checked in that order. Each call creates and places one
        /// policy, takes the first flag still set, clears it and recurses with the same group, map
        /// and parameters. A call that finds no flag set still reserves a policy row but draws
        /// nothing.
        /// </summary>
        private void CreateWhiteBoard(int groupNumber, PacketTaskConfig config, PacketModel map, PacketModel param)
        {
            // The policy is created without a title. Its title and device type come only from a
            // flag handled below, and the check at the end uses the title to decide whether to
            // draw it.
            WhiteBoardPolicy pol = new WhiteBoardPolicy(DriverOptionPage.GetInstance().canvasView);
            pol.type = DropDownType.policy;

            // Placement and the 200-unit row advance happen before any flag is checked, so the
            // final call, which finds no flag, also moves nextRowPolicy down.
            pol.newX = pol.transX = WhiteBoardBtnList[groupNumber].whiteBoard.XPositionPolicy;
            pol.touchPointX = pol.newX;
            pol.newY = pol.transY = WhiteBoardBtnList[groupNumber].whiteBoard.nextRowPolicy;
            pol.touchPointY = pol.newY;
            WhiteBoardBtnList[groupNumber].whiteBoard.nextRowPolicy += 200;

            //Presence
            if (config.Presence)
            {
                // The title and device type are set before propertiesTable and
                // SetPropertiesPolicies, because the latter casts properties by device type.
                pol.deviceTitle = "Presence";
                pol.deviceType = DeviceType.presence;
                pol.propertiesTable();
                SetPropertiesPolicies(pol, param);
                // Clearing the flag before recursing makes the deeper call skip Presence and pick
                // the next set flag. Without the clear, the recursion would hit Presence again and
                // never end.
                config.Presence = false;
                // The deeper call places its own policy one row below this one.
                CreateWhiteBoard(groupNumber, config, map, param);
            }

            //Absence
            if (config.Absence)
            {
                // Absence is handled the same way, becoming the second policy when Presence was
                // also set.
                pol.deviceTitle = "Absence";
                pol.deviceType = DeviceType.absence;
                pol.propertiesTable();
                SetPropertiesPolicies(pol, param);
                config.Absence = false;
                CreateWhiteBoard(groupNumber, config, map, param);
            }

            //DLH
            if (config.AMB)
            {
                // The AMB flag produces the Day Light Harvesting policy.
                pol.deviceTitle = "Day Light Harvesting";
                pol.deviceType = DeviceType.dlh;
                pol.propertiesTable();
                SetPropertiesPolicies(pol, param);
                config.AMB = false;
                CreateWhiteBoard(groupNumber, config, map, param);
            }

            //wall Switch
            if (config.MPD)
            {
                // The MPD flag adds a Wall Switch policy of type wallSwitch. This is separate from
                // the Wall Switch input that MappingInput builds from the switch numbers.
                pol.deviceTitle = "Wall Switch";
                pol.deviceType = DeviceType.wallSwitch;
                pol.propertiesTable();
                SetPropertiesPolicies(pol, param);
                config.MPD = false;
                CreateWhiteBoard(groupNumber, config, map, param);
            }

            //RTC
            if (config.RTC)
            {
                // RTC is the last flag checked, so its policy gets the lowest row of the
                // flag-driven policies.
                pol.deviceTitle = "Real Time Clock";
                pol.deviceType = DeviceType.rtcPolicy;
                pol.propertiesTable();
                SetPropertiesPolicies(pol, param);
                config.RTC = false;
                CreateWhiteBoard(groupNumber, config, map, param);
            }

            //Draw last one
            if (!IsNullOrEmpty(pol.deviceTitle))
            {
                // Only a policy that received a title is added. This add is requested after the
                // recursive call has returned, so deeper levels add their policies first. As a
                // result, later flags reach the board before earlier ones, even though the earlier
                // ones got the earlier rows.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The first item on an empty board is added without calling ConnectButtons.
                    if (WhiteBoardBtnList[groupNumber].whiteBoard.Count > 0)
                    {
                        DriverOptionPage.GetInstance().ConnectButtons(pol, WhiteBoardBtnList[groupNumber].connected, WhiteBoardBtnList[groupNumber].whiteBoard);
                    }
                    WhiteBoardBtnList[groupNumber].whiteBoard.Add(pol);
                });
            }
        }

        /// <summary>
        /// Copies parameter values into a policy's properties model, picking the parameter class by
        /// param.packetType and the properties class by button.deviceType. Most values are cast to
        /// byte. Combinations with no case, such as dynamicParam packets or device types not
        /// listed, leave the properties unchanged.
        /// </summary>
        internal void SetPropertiesPolicies(WhiteBoardPolicy button, PacketModel param)
        {
            switch (param.packetType)
            {
                // PacketTaskParam, the record that GetGroupConfiguration takes from TaskParams for
                // on/off groups.
                case PacketType.taskParam:
                    switch (button.deviceType)
                    {
                        // Presence and absence copy the same six fields: target, baseline, time to
                        // base, dim level, time to dim and transition, each narrowed to a byte.
                        case DeviceType.presence:
                            ((PresencePropertiesModel)button.properties).target = (byte)((PacketTaskParam)param).PresenceTargetLvl;
                            ((PresencePropertiesModel)button.properties).baseline = (byte)((PacketTaskParam)param).PresenceBaselineLvl;
                            ((PresencePropertiesModel)button.properties).baseTime = (byte)((PacketTaskParam)param).PresenceTimeToBase;
                            ((PresencePropertiesModel)button.properties).dimLvl = (byte)((PacketTaskParam)param).PresenceDimLvl;
                            ((PresencePropertiesModel)button.properties).dimTime = (byte)((PacketTaskParam)param).PresenceTimeToDim;
                            ((PresencePropertiesModel)button.properties).transition = (byte)((PacketTaskParam)param).PresenceTransitionTime;
                            break;
                        case DeviceType.absence:
                            ((AbsencePropertiesModel)button.properties).target = (byte)((PacketTaskParam)param).AbsenceTargetLvl;
                            ((AbsencePropertiesModel)button.properties).baseline = (byte)((PacketTaskParam)param).AbsenceBaselineLvl;
                            ((AbsencePropertiesModel)button.properties).baseTime = (byte)((PacketTaskParam)param).AbsenceTimeToBase;
                            ((AbsencePropertiesModel)button.properties).dimLvl = (byte)((PacketTaskParam)param).AbsenceDimLvl;
                            ((AbsencePropertiesModel)button.properties).dimTime = (byte)((PacketTaskParam)param).AbsenceTimeToDim;
                            ((AbsencePropertiesModel)button.properties).transition = (byte)((PacketTaskParam)param).AbsenceTransitionTime;
                            break;
                        // Daylight harvesting stores the target lux as two bytes, low then high,
                        // in targetLuxL. The static CCT branch below writes a single byte to
                        // targetLuxH instead.
                        case DeviceType.dlh:
                            ((DayLightPropertiesModel)button.properties).targetLuxL = new byte[] { ((PacketTaskParam)param).DLHTargetLuxL, ((PacketTaskParam)param).DLHTargetLuxH };
                            ((DayLightPropertiesModel)button.properties).dimDown = (byte)((PacketTaskParam)param).DLHDimDownRate;
                            ((DayLightPropertiesModel)button.properties).dimUp = (byte)((PacketTaskParam)param).DLHDimUpRate;
                            ((DayLightPropertiesModel)button.properties).treshold = (byte)((PacketTaskParam)param).DLHTresholdLvl;
                            break;
                        // The wall switch policy receives the switched upper and lower levels,
                        // eight go-to levels with a transition time, the go-to override and timer
                        // settings, and the step-up and step-down settings.
                        case DeviceType.wallSwitch:
                            ((WSwitchPropertiesModel)button.properties).switched_Upper = (byte)((PacketTaskParam)param).MPDSwitchedUpperLvl;
                            ((WSwitchPropertiesModel)button.properties).switched_Lower = (byte)((PacketTaskParam)param).MPDSwitchedLowerLvl;
                            ((WSwitchPropertiesModel)button.properties).switched_Trans = (byte)((PacketTaskParam)param).MPDSwitchedTransitionTime;
                            ((WSwitchPropertiesModel)button.properties).go2_Target = (byte)((PacketTaskParam)param).MPDGoToLvl1;
                            ((WSwitchPropertiesModel)button.properties).go2_Target2 = (byte)((PacketTaskParam)param).MPDGoToLvl2;
                            ((WSwitchPropertiesModel)button.properties).go2_Target3 = (byte)((PacketTaskParam)param).MPDGoToLvl3;
                            ((WSwitchPropertiesModel)button.properties).go2_Target4 = (byte)((PacketTaskParam)param).MPDGoToLvl4;
                            ((WSwitchPropertiesModel)button.properties).go2_Target5 = (byte)((PacketTaskParam)param).MPDGoToLvl5;
                            ((WSwitchPropertiesModel)button.properties).go2_Target6 = (byte)((PacketTaskParam)param).MPDGoToLvl6;
                            ((WSwitchPropertiesModel)button.properties).go2_Target7 = (byte)((PacketTaskParam)param).MPDGoToLvl7;
                            ((WSwitchPropertiesModel)button.properties).go2_Target8 = (byte)((PacketTaskParam)param).MPDGoToLvl8;
                            ((WSwitchPropertiesModel)button.properties).go2_Trans = (byte)((PacketTaskParam)param).MPDGoToLvlTransitionTime;
                            ((WSwitchPropertiesModel)button.properties).go2O_Target = (byte)((PacketTaskParam)param).MPDGoToLvlOverrideTargetLvl;
                            ((WSwitchPropertiesModel)button.properties).go2O_Trans = (byte)((PacketTaskParam)param).MPDGoToLvlOverrideTransitionTime;
                            ((WSwitchPropertiesModel)button.properties).go2O_OvTime = (byte)((PacketTaskParam)param).MPDGoToLvlOverrideOverrideTime;
                            ((WSwitchPropertiesModel)button.properties).go2T_Target = (byte)((PacketTaskParam)param).MPDGoToLvlTimerTargetLvl;
                            ((WSwitchPropertiesModel)button.properties).go2T_BaseL = (byte)((PacketTaskParam)param).MPDGoToLvlTimerBaselineLvl;
                            ((WSwitchPropertiesModel)button.properties).go2T_Trans = (byte)((PacketTaskParam)param).MPDGoToLvlTimerTransitionTime;
                            ((WSwitchPropertiesModel)button.properties).go2T_DimTime = (byte)((PacketTaskParam)param).MPDGoToLvlTimerTimeToDim;
                            ((WSwitchPropertiesModel)button.properties).go2T_DimLvl = (byte)((PacketTaskParam)param).MPDGoToLvlTimerDimLvl;
                            ((WSwitchPropertiesModel)button.properties).go2T_BaseT = (byte)((PacketTaskParam)param).MPDGoToLvlTimerTimeToBase;
                            ((WSwitchPropertiesModel)button.properties).stepDUp_Upper = (byte)((PacketTaskParam)param).MPDStepUpperLvl;
                            ((WSwitchPropertiesModel)button.properties).stepDUp_Step = (byte)((PacketTaskParam)param).MPDStepUpperStep;
                            ((WSwitchPropertiesModel)button.properties).stepDUp_Trans = (byte)((PacketTaskParam)param).MPDStepUpperTransitionTime;
                            ((WSwitchPropertiesModel)button.properties).stepDDown_Base = (byte)((PacketTaskParam)param).MPDStepLowerLvl;
                            ((WSwitchPropertiesModel)button.properties).stepDDown_Step = (byte)((PacketTaskParam)param).MPDStepLowerStep;
                            ((WSwitchPropertiesModel)button.properties).stepDDown_Trans = (byte)((PacketTaskParam)param).MPDStepLowerTransitionTime;
                            break;
                        // boolDays runs from Sunday at index 0 to Saturday at index 6, and
                        // DailyOnTime and DailyOffTime hold hour, minute and second at indexes 0
                        // to 2. These arrays are written in place, so they must already exist with
                        // at least seven and three elements.
                        case DeviceType.rtcPolicy:
                            ((RTCPropertiesModel)button.properties).boolDays[0] = ((PacketTaskParam)param).RTCSunday;
                            ((RTCPropertiesModel)button.properties).boolDays[1] = ((PacketTaskParam)param).RTCMonday;
                            ((RTCPropertiesModel)button.properties).boolDays[2] = ((PacketTaskParam)param).RTCTuesday;
                            ((RTCPropertiesModel)button.properties).boolDays[3] = ((PacketTaskParam)param).RTCWednesday;
                            ((RTCPropertiesModel)button.properties).boolDays[4] = ((PacketTaskParam)param).RTCThursday;
                            ((RTCPropertiesModel)button.properties).boolDays[5] = ((PacketTaskParam)param).RTCFriday;
                            ((RTCPropertiesModel)button.properties).boolDays[6] = ((PacketTaskParam)param).RTCSaturday;
                            ((RTCPropertiesModel)button.properties).DailyOnTarget = (byte)((PacketTaskParam)param).RTCOnTargetLvl;
                            ((RTCPropertiesModel)button.properties).DailyOffTarget = (byte)((PacketTaskParam)param).RTCOffTargetLvl;
                            ((RTCPropertiesModel)button.properties).DailyOnTime[0] = (byte)((PacketTaskParam)param).RTCDailyOnHour;
                            ((RTCPropertiesModel)button.properties).DailyOnTime[1] = (byte)((PacketTaskParam)param).RTCDailyOnMinute;
                            ((RTCPropertiesModel)button.properties).DailyOnTime[2] = (byte)((PacketTaskParam)param).RTCDailyOnSecond;
                            ((RTCPropertiesModel)button.properties).DailyOffTime[0] = (byte)((PacketTaskParam)param).RTCDailyOffHour;
                            ((RTCPropertiesModel)button.properties).DailyOffTime[1] = (byte)((PacketTaskParam)param).RTCDailyOffMinute;
                            ((RTCPropertiesModel)button.properties).DailyOffTime[2] = (byte)((PacketTaskParam)param).RTCDailyOffSecond;
                            ((RTCPropertiesModel)button.properties).DailyTrans = (byte)((PacketTaskParam)param).RTCTransitionTime;
                            break;
                    }
                    break;
                // Static CCT parameters fill the same properties as taskParam, field for field,
                // except for daylight harvesting.
                case PacketType.staticParam:
                    switch (button.deviceType)
                    {
                        case DeviceType.presence:
                            ((PresencePropertiesModel)button.properties).target = (byte)((PacketStaticCCTParam)param).PresenceTargetLvl;
                            ((PresencePropertiesModel)button.properties).baseline = (byte)((PacketStaticCCTParam)param).PresenceBaselineLvl;
                            ((PresencePropertiesModel)button.properties).baseTime = (byte)((PacketStaticCCTParam)param).PresenceTimeToBase;
                            ((PresencePropertiesModel)button.properties).dimLvl = (byte)((PacketStaticCCTParam)param).PresenceDimLvl;
                            ((PresencePropertiesModel)button.properties).dimTime = (byte)((PacketStaticCCTParam)param).PresenceTimeToDim;
                            ((PresencePropertiesModel)button.properties).transition = (byte)((PacketStaticCCTParam)param).PresenceTransitionTime;
                            break;
                        case DeviceType.absence:
                            ((AbsencePropertiesModel)button.properties).target = (byte)((PacketStaticCCTParam)param).AbsenceTargetLvl;
                            ((AbsencePropertiesModel)button.properties).baseline = (byte)((PacketStaticCCTParam)param).AbsenceBaselineLvl;
                            ((AbsencePropertiesModel)button.properties).baseTime = (byte)((PacketStaticCCTParam)param).AbsenceTimeToBase;
                            ((AbsencePropertiesModel)button.properties).dimLvl = (byte)((PacketStaticCCTParam)param).AbsenceDimLvl;
                            ((AbsencePropertiesModel)button.properties).dimTime = (byte)((PacketStaticCCTParam)param).AbsenceTimeToDim;
                            ((AbsencePropertiesModel)button.properties).transition = (byte)((PacketStaticCCTParam)param).AbsenceTransitionTime;
                            break;
                        // A single DLHTargetLux value is cast to byte and stored in targetLuxH,
                        // and targetLuxL is not written.
                        case DeviceType.dlh:
                            ((DayLightPropertiesModel)button.properties).targetLuxH = (byte)((PacketStaticCCTParam)param).DLHTargetLux;
                            ((DayLightPropertiesModel)button.properties).dimDown = (byte)((PacketStaticCCTParam)param).DLHDimDownRate;
                            ((DayLightPropertiesModel)button.properties).dimUp = (byte)((PacketStaticCCTParam)param).DLHDimUpRate;
                            ((DayLightPropertiesModel)button.properties).treshold = (byte)((PacketStaticCCTParam)param).DLHTresholdLvl;
                            break;
                        case DeviceType.wallSwitch:
                            ((WSwitchPropertiesModel)button.properties).switched_Upper = (byte)((PacketStaticCCTParam)param).MPDSwitchedUpperLvl;
                            ((WSwitchPropertiesModel)button.properties).switched_Lower = (byte)((PacketStaticCCTParam)param).MPDSwitchedLowerLvl;
                            ((WSwitchPropertiesModel)button.properties).switched_Trans = (byte)((PacketStaticCCTParam)param).MPDSwitchedTransitionTime;
                            ((WSwitchPropertiesModel)button.properties).go2_Target = (byte)((PacketStaticCCTParam)param).MPDGoToLvl1;
                            ((WSwitchPropertiesModel)button.properties).go2_Target2 = (byte)((PacketStaticCCTParam)param).MPDGoToLvl2;
                            ((WSwitchPropertiesModel)button.properties).go2_Target3 = (byte)((PacketStaticCCTParam)param).MPDGoToLvl3;
                            ((WSwitchPropertiesModel)button.properties).go2_Target4 = (byte)((PacketStaticCCTParam)param).MPDGoToLvl4;
                            ((WSwitchPropertiesModel)button.properties).go2_Target5 = (byte)((PacketStaticCCTParam)param).MPDGoToLvl5;
                            ((WSwitchPropertiesModel)button.properties).go2_Target6 = (byte)((PacketStaticCCTParam)param).MPDGoToLvl6;
                            ((WSwitchPropertiesModel)button.properties).go2_Target7 = (byte)((PacketStaticCCTParam)param).MPDGoToLvl7;
                            ((WSwitchPropertiesModel)button.properties).go2_Target8 = (byte)((PacketStaticCCTParam)param).MPDGoToLvl8;
                            ((WSwitchPropertiesModel)button.properties).go2_Trans = (byte)((PacketStaticCCTParam)param).MPDGoToLvlTransitionTime;
                            ((WSwitchPropertiesModel)button.properties).go2O_Target = (byte)((PacketStaticCCTParam)param).MPDGoToLvlOverrideTargetLvl;
                            ((WSwitchPropertiesModel)button.properties).go2O_Trans = (byte)((PacketStaticCCTParam)param).MPDGoToLvlOverrideTransitionTime;
                            ((WSwitchPropertiesModel)button.properties).go2O_OvTime = (byte)((PacketStaticCCTParam)param).MPDGoToLvlOverrideOverrideTime;
                            ((WSwitchPropertiesModel)button.properties).go2T_Target = (byte)((PacketStaticCCTParam)param).MPDGoToLvlTimerTargetLvl;
                            ((WSwitchPropertiesModel)button.properties).go2T_BaseL = (byte)((PacketStaticCCTParam)param).MPDGoToLvlTimerBaselineLvl;
                            ((WSwitchPropertiesModel)button.properties).go2T_Trans = (byte)((PacketStaticCCTParam)param).MPDGoToLvlTimerTransitionTime;
                            ((WSwitchPropertiesModel)button.properties).go2T_DimTime = (byte)((PacketStaticCCTParam)param).MPDGoToLvlTimerTimeToDim;
                            ((WSwitchPropertiesModel)button.properties).go2T_DimLvl = (byte)((PacketStaticCCTParam)param).MPDGoToLvlTimerDimLvl;
                            ((WSwitchPropertiesModel)button.properties).go2T_BaseT = (byte)((PacketStaticCCTParam)param).MPDGoToLvlTimerTimeToBase;
                            ((WSwitchPropertiesModel)button.properties).stepDUp_Upper = (byte)((PacketStaticCCTParam)param).MPDStepUpperLvl;
                            ((WSwitchPropertiesModel)button.properties).stepDUp_Step = (byte)((PacketStaticCCTParam)param).MPDStepUpperStep;
                            ((WSwitchPropertiesModel)button.properties).stepDUp_Trans = (byte)((PacketStaticCCTParam)param).MPDStepUpperTransitionTime;
                            ((WSwitchPropertiesModel)button.properties).stepDDown_Base = (byte)((PacketStaticCCTParam)param).MPDStepLowerLvl;
                            ((WSwitchPropertiesModel)button.properties).stepDDown_Step = (byte)((PacketStaticCCTParam)param).MPDStepLowerStep;
                            ((WSwitchPropertiesModel)button.properties).stepDDown_Trans = (byte)((PacketStaticCCTParam)param).MPDStepLowerTransitionTime;
                            break;
                        case DeviceType.rtcPolicy:
                            ((RTCPropertiesModel)button.properties).boolDays[0] = ((PacketStaticCCTParam)param).RTCSunday;
                            ((RTCPropertiesModel)button.properties).boolDays[1] = ((PacketStaticCCTParam)param).RTCMonday;
                            ((RTCPropertiesModel)button.properties).boolDays[2] = ((PacketStaticCCTParam)param).RTCTuesday;
                            ((RTCPropertiesModel)button.properties).boolDays[3] = ((PacketStaticCCTParam)param).RTCWednesday;
                            ((RTCPropertiesModel)button.properties).boolDays[4] = ((PacketStaticCCTParam)param).RTCThursday;
                            ((RTCPropertiesModel)button.properties).boolDays[5] = ((PacketStaticCCTParam)param).RTCFriday;
                            ((RTCPropertiesModel)button.properties).boolDays[6] = ((PacketStaticCCTParam)param).RTCSaturday;
                            ((RTCPropertiesModel)button.properties).DailyOnTarget = (byte)((PacketStaticCCTParam)param).RTCOnTargetLvl;
                            ((RTCPropertiesModel)button.properties).DailyOffTarget = (byte)((PacketStaticCCTParam)param).RTCOffTargetLvl;
                            ((RTCPropertiesModel)button.properties).DailyOnTime[0] = (byte)((PacketStaticCCTParam)param).RTCDailyOnHour;
                            ((RTCPropertiesModel)button.properties).DailyOnTime[1] = (byte)((PacketStaticCCTParam)param).RTCDailyOnMinute;
                            ((RTCPropertiesModel)button.properties).DailyOnTime[2] = (byte)((PacketStaticCCTParam)param).RTCDailyOnSecond;
                            ((RTCPropertiesModel)button.properties).DailyOffTime[0] = (byte)((PacketStaticCCTParam)param).RTCDailyOffHour;
                            ((RTCPropertiesModel)button.properties).DailyOffTime[1] = (byte)((PacketStaticCCTParam)param).RTCDailyOffMinute;
                            ((RTCPropertiesModel)button.properties).DailyOffTime[2] = (byte)((PacketStaticCCTParam)param).RTCDailyOffSecond;
                            ((RTCPropertiesModel)button.properties).DailyTrans = (byte)((PacketStaticCCTParam)param).RTCTransitionTime;
                            break;
                    }
                    break;
                // Cycle parameters serve the two policies made by CreateWhiteBoard_Cycle: the
                // Cycle RGB policy gets PhaseTime and the RTC policy gets the days and times.
                case PacketType.cycleParam:
                    switch (button.deviceType)
                    {
                        case DeviceType.rgbCycle:
                            ((CycleRGBPropertiesModel)button.properties).PhaseTime = ((PacketCycleParam)param).PhaseTime;
                            break;
                        // No DailyOnTarget, DailyOffTarget or DailyTrans is written for cycle
                        // groups, so those properties keep their current values.
                        case DeviceType.rtcPolicy:
                            ((RTCPropertiesModel)button.properties).boolDays[0] = ((PacketCycleParam)param).RTCSunday;
                            ((RTCPropertiesModel)button.properties).boolDays[1] = ((PacketCycleParam)param).RTCMonday;
                            ((RTCPropertiesModel)button.properties).boolDays[2] = ((PacketCycleParam)param).RTCTuesday;
                            ((RTCPropertiesModel)button.properties).boolDays[3] = ((PacketCycleParam)param).RTCWednesday;
                            ((RTCPropertiesModel)button.properties).boolDays[4] = ((PacketCycleParam)param).RTCThursday;
                            ((RTCPropertiesModel)button.properties).boolDays[5] = ((PacketCycleParam)param).RTCFriday;
                            ((RTCPropertiesModel)button.properties).boolDays[6] = ((PacketCycleParam)param).RTCSaturday;
                            ((RTCPropertiesModel)button.properties).DailyOnTime[0] = (byte)((PacketCycleParam)param).RTCDailyOnHour;
                            ((RTCPropertiesModel)button.properties).DailyOnTime[1] = (byte)((PacketCycleParam)param).RTCDailyOnMinute;
                            ((RTCPropertiesModel)button.properties).DailyOnTime[2] = (byte)((PacketCycleParam)param).RTCDailyOnSecond;
                            ((RTCPropertiesModel)button.properties).DailyOffTime[0] = (byte)((PacketCycleParam)param).RTCDailyOffHour;
                            ((RTCPropertiesModel)button.properties).DailyOffTime[1] = (byte)((PacketCycleParam)param).RTCDailyOffMinute;
                            ((RTCPropertiesModel)button.properties).DailyOffTime[2] = (byte)((PacketCycleParam)param).RTCDailyOffSecond;
                            break;
                    }
                    break;
            }

            // This is set after the switch whatever the packet and device types, so a policy
            // passed here is marked green even when no field was copied.
            button.confirmationClr = Color.Green;
        }
    }
}
