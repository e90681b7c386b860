/*
 * Turns the devices placed in one group (input, output and policy buttons) into a mode byte and
 * three byte arrays: TaskConfig, TaskParams and TaskMap. PrepareRDM first picks a group mode from
 * the device types it finds. It then allocates arrays laid out for that mode, copies each policy's
 * settings into fixed slots, and ORs each device's bit masks into the map. It ends by closing
 * every array with a checksum byte. PopulateDCCT supplies a default daily curve when a dynamic CCT
 * policy carries none. Callers fill the three lists and CCTValues first; the arrays stay null
 * until PrepareRDM has run once.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using garteNex.UIObjects;
using Enums = garteNex.Enums;
using garteNex.PropertiesViews;
using Xamarin.Essentials;

namespace garteNex.Models
{
    /// <summary>
    /// One group's devices and the encoded task built from them. The three lists and CCTValues are
    /// the inputs; groupMode, TaskMode and the three arrays are outputs that PrepareRDM rewrites on
    /// every call.
    /// </summary>
    public class WhiteBoardConglomerate
    {

        /// <summary>
        /// Input devices. Only occupancy and switchType entries are read, and only in the onOff and
        /// CCT modes, where they set bits in TaskMap; the rgbCycle branch never reads this list.
        /// </summary>
        public List<WhiteBoardBtn> inputs { get; set; } = new List<WhiteBoardBtn>();
        /// <summary>
        /// Output devices. The types read depend on the mode: singleColour in onOff, cctColour in
        /// both CCT modes (a cctColour output is also what selects cctStatic), and rgbLight in
        /// rgbCycle.
        /// </summary>
        public List<WhiteBoardBtn> outputs { get; set; } = new List<WhiteBoardBtn>();
        /// <summary>
        /// Policy devices. Each recognised type fills its own slice of TaskParams and sets flags in
        /// TaskConfig; cctDynamic and rgbCycle entries here also decide the group mode.
        /// </summary>
        public List<WhiteBoardBtn> policies { get; set; } = new List<WhiteBoardBtn>();
        public int groupNo { get; set; }
        /// <summary>
        /// Overwritten at the start of every PrepareRDM call from the device types, so a value set
        /// beforehand does not survive the call.
        /// </summary>
        public Enums.GroupMode groupMode { get; set; }
        /// <summary>
        /// The byte value of groupMode, stored alongside the arrays it describes.
        /// </summary>
        public byte TaskMode { get; set; }
        /// <summary>
        /// Always 5 bytes: flags in bytes 0 to 2, byte 3 never written and so left zero, checksum
        /// in byte 4.
        /// </summary>
        public byte[] TaskConfig { get; set; }
        /// <summary>
        /// Length depends on mode (57 onOff, 61 cctStatic, 129 cctDynamic, 9 rgbCycle); the last
        /// byte is always the checksum.
        /// </summary>
        public byte[] TaskParams { get; set; }
        /// <summary>
        /// Length depends on mode (18 onOff, 24 in both CCT modes, 19 rgbCycle); the last byte is
        /// the checksum and the rest hold device bit masks at positions taken from each device's
        /// properties.
        /// </summary>
        public byte[] TaskMap { get; set; }
        /// <summary>
        /// Temperatures are multiplied by 100 before encoding, and they are read only in the two
        /// CCT branches.
        /// </summary>
        public CCTValues CCTValues { get; set; } = new CCTValues
        {
            maxTemp = 65,
            minTemp = 27,
            selTemp = 40
        };

        /// <summary>
        /// Precondition: each button's properties object must be the model that matches its
        /// deviceType, or the cast throws InvalidCastException. Byte positions stored in the
        /// properties must lie inside the map for the chosen mode, or indexing throws. Device types
        /// a branch does not list are skipped.
        /// </summary>
        public void PrepareRDM()
        {

            // Both CCT branches dereference CCTValues, so a cleared value is restored to the
            // defaults rather than failing later.
            if (CCTValues == null)
            {
                CCTValues = new CCTValues
                {
                    maxTemp = 65,
                    minTemp = 27,
                    selTemp = 40
                };
            }


            // The three scans run in order and a later match overwrites an earlier one, so
            // precedence is rgbCycle, then cctDynamic, then cctStatic, then onOff. Example: a
            // cctColour output plus an rgbCycle policy yields rgbCycle.
            groupMode = Enums.GroupMode.onOff;
            foreach (WhiteBoardBtn putput in outputs)
            {
                if (putput.deviceType == Enums.DeviceType.cctColour)
                    groupMode = Enums.GroupMode.cctStatic;
            }
            // This scan reads the policies list, so cctDynamic is chosen even when there is no
            // cctColour output at all.
            foreach (WhiteBoardBtn putput in policies)
            {
                if (putput.deviceType == Enums.DeviceType.cctDynamic)
                    groupMode = Enums.GroupMode.cctDynamic;
            }
            // Runs last, so an rgbCycle policy wins over every other mode.
            foreach (WhiteBoardBtn policy in policies)
            {
                if (policy.deviceType == Enums.DeviceType.rgbCycle)
                    groupMode = Enums.GroupMode.rgbCycle;
            }
            // Each branch allocates fresh arrays, so nothing from a previous call carries over.
            // The layouts differ, so every offset below is valid only inside its own branch.
            switch (groupMode)
            {
                case Enums.GroupMode.onOff:

                    TaskMode = (byte)groupMode;
                    TaskConfig = new byte[5];
                    TaskParams = new byte[57];
                    TaskMap = new byte[18];

                    // In this mode level values are scaled by 2.55, while transition and time
                    // values are copied unchanged.
                    foreach (WhiteBoardBtn policy in policies)
                    {
                        switch (policy.deviceType)
                        {

                            case Enums.DeviceType.presence:
                                // Worked scaling: 50 gives 127.5, which the cast truncates to 127.
                                // 100 gives 254.99999999999997 because 2.55 is not exact in
                                // binary, so it becomes 254.
                                TaskParams[0] = (byte)(((PresencePropertiesModel)policy.properties).target * 2.55);
                                TaskParams[1] = (byte)(((PresencePropertiesModel)policy.properties).baseline * 2.55);
                                TaskParams[2] = ((PresencePropertiesModel)policy.properties).transition;
                                TaskParams[3] = ((PresencePropertiesModel)policy.properties).dimTime;
                                TaskParams[4] = (byte)(((PresencePropertiesModel)policy.properties).dimLvl * 2.55);
                                TaskParams[5] = ((PresencePropertiesModel)policy.properties).baseTime;
                                // Presence and absence both set bit 1 of byte 0, so byte 1 tells
                                // them apart: 1 for presence, 2 for absence, 3 when both are
                                // present.
                                TaskConfig[0] |= (byte)1;
                                TaskConfig[1] |= (byte)1;
                                TaskConfig[2] |= (byte)4;
                                break;
                            // Uses slots 6 to 11 with the same field order as presence. Slots 12
                            // and 13 are never written in this mode and stay zero.
                            case Enums.DeviceType.absence:
                                TaskParams[6] = (byte)(((AbsencePropertiesModel)policy.properties).target * 2.55);
                                TaskParams[7] = (byte)(((AbsencePropertiesModel)policy.properties).baseline * 2.55);
                                TaskParams[8] = ((AbsencePropertiesModel)policy.properties).transition;
                                TaskParams[9] = ((AbsencePropertiesModel)policy.properties).dimTime;
                                TaskParams[10] = (byte)(((AbsencePropertiesModel)policy.properties).dimLvl * 2.55);
                                TaskParams[11] = ((AbsencePropertiesModel)policy.properties).baseTime;
                                TaskConfig[0] |= (byte)1;
                                TaskConfig[1] |= (byte)2;
                                TaskConfig[2] |= (byte)4;
                                break;
                            // The target lux arrives already split into two bytes and is copied as
                            // is; only the up and down deltas and the threshold are scaled.
                            case Enums.DeviceType.dlh:
                                TaskParams[14] = ((DayLightPropertiesModel)policy.properties).targetLuxL[0];
                                TaskParams[15] = ((DayLightPropertiesModel)policy.properties).targetLuxL[1];

                                TaskParams[16] = (byte)(((DayLightPropertiesModel)policy.properties).dimUp * 2.55);
                                TaskParams[17] = (byte)(((DayLightPropertiesModel)policy.properties).dimDown * 2.55);
                                TaskParams[18] = (byte)(((DayLightPropertiesModel)policy.properties).treshold * 2.55);
                                TaskConfig[0] |= (byte)2;
                                break;
                            // Fills slots 19 to 45 in field groups; levels are scaled and
                            // transition and time bytes are raw. Sets bit 4 in both byte 0 and
                            // byte 2 of the config.
                            case Enums.DeviceType.wallSwitch:
                                TaskParams[19] = (byte)(((WSwitchPropertiesModel)policy.properties).switched_Upper * 2.55);
                                TaskParams[20] = (byte)(((WSwitchPropertiesModel)policy.properties).switched_Lower * 2.55);
                                TaskParams[21] = ((WSwitchPropertiesModel)policy.properties).switched_Trans;
                                TaskParams[22] = (byte)(((WSwitchPropertiesModel)policy.properties).go2_Target * 2.55);
                                TaskParams[23] = (byte)(((WSwitchPropertiesModel)policy.properties).go2_Target2 * 2.55);
                                TaskParams[24] = (byte)(((WSwitchPropertiesModel)policy.properties).go2_Target3 * 2.55);
                                TaskParams[25] = (byte)(((WSwitchPropertiesModel)policy.properties).go2_Target4 * 2.55);
                                TaskParams[26] = (byte)(((WSwitchPropertiesModel)policy.properties).go2_Target5 * 2.55);
                                TaskParams[27] = (byte)(((WSwitchPropertiesModel)policy.properties).go2_Target6 * 2.55);
                                TaskParams[28] = (byte)(((WSwitchPropertiesModel)policy.properties).go2_Target7 * 2.55);
                                TaskParams[29] = (byte)(((WSwitchPropertiesModel)policy.properties).go2_Target8 * 2.55);
                                TaskParams[30] = ((WSwitchPropertiesModel)policy.properties).go2_Trans;

                                TaskParams[31] = (byte)(((WSwitchPropertiesModel)policy.properties).go2O_Target * 2.55);
                                TaskParams[32] = ((WSwitchPropertiesModel)policy.properties).go2O_Trans;
                                TaskParams[33] = ((WSwitchPropertiesModel)policy.properties).go2O_OvTime;

                                TaskParams[34] = (byte)(((WSwitchPropertiesModel)policy.properties).go2T_Target * 2.55);
                                TaskParams[35] = (byte)(((WSwitchPropertiesModel)policy.properties).go2T_BaseL * 2.55);
                                TaskParams[36] = ((WSwitchPropertiesModel)policy.properties).go2T_Trans;
                                TaskParams[37] = ((WSwitchPropertiesModel)policy.properties).go2T_DimTime;
                                TaskParams[38] = (byte)(((WSwitchPropertiesModel)policy.properties).go2T_DimLvl * 2.55);
                                TaskParams[39] = ((WSwitchPropertiesModel)policy.properties).go2T_BaseT;

                                TaskParams[40] = (byte)(((WSwitchPropertiesModel)policy.properties).stepDUp_Upper * 2.55);
                                TaskParams[41] = (byte)(((WSwitchPropertiesModel)policy.properties).stepDUp_Step * 2.55);
                                TaskParams[42] = ((WSwitchPropertiesModel)policy.properties).stepDUp_Trans;

                                TaskParams[43] = (byte)(((WSwitchPropertiesModel)policy.properties).stepDDown_Base * 2.55);
                                TaskParams[44] = (byte)(((WSwitchPropertiesModel)policy.properties).stepDDown_Step * 2.55);
                                TaskParams[45] = ((WSwitchPropertiesModel)policy.properties).stepDDown_Trans;
                                TaskConfig[0] |= (byte)4;
                                TaskConfig[2] |= (byte)4;
                                break;

                            // Times fill three bytes each (on at 46 to 48, off at 49 to 51). The
                            // on and off targets are copied without the 2.55 scaling used for
                            // other levels.
                            case Enums.DeviceType.rtcPolicy:
                                TaskParams[46] = ((RTCPropertiesModel)policy.properties).DailyOnTime[0];
                                TaskParams[47] = ((RTCPropertiesModel)policy.properties).DailyOnTime[1];
                                TaskParams[48] = ((RTCPropertiesModel)policy.properties).DailyOnTime[2];
                                TaskParams[49] = ((RTCPropertiesModel)policy.properties).DailyOffTime[0];
                                TaskParams[50] = ((RTCPropertiesModel)policy.properties).DailyOffTime[1];
                                TaskParams[51] = ((RTCPropertiesModel)policy.properties).DailyOffTime[2];
                                TaskParams[52] = ((RTCPropertiesModel)policy.properties).DailyOnTarget;
                                TaskParams[53] = ((RTCPropertiesModel)policy.properties).DailyOffTarget;
                                TaskParams[54] = ((RTCPropertiesModel)policy.properties).DailyTrans;
                                TaskParams[55] = ((RTCPropertiesModel)policy.properties).WeeklyDays;
                                // Byte 2 gets bit 2 for a non-zero weekly mask, otherwise bit 1.
                                // Because it is ORed, other policies can add to it: weekly mask 0
                                // plus a presence policy gives 4 | 1 = 5.
                                if (((RTCPropertiesModel)policy.properties).WeeklyDays != 0)
                                    TaskConfig[2] |= (byte)2;
                                else
                                    TaskConfig[2] |= (byte)1;
                                TaskConfig[0] |= (byte)8;
                                break;
                            default:
                                break;
                        }
                        // Runs inside the policy loop, so it is recomputed after each policy and
                        // the last pass covers every write. With no policies it never runs, but an
                        // all-zero array already sums to zero. Byte 56 makes all 57 bytes sum to 0
                        // mod 256: if only 127 and 255 are set, 0 - 127 - 255 wraps to 130, and
                        // 127 + 255 + 130 = 512.
                        byte checkSumC = 0;
                        for (int i = 0; i < TaskParams.Length - 1; i++)
                        {
                            checkSumC -= TaskParams[i];
                        }
                        TaskParams[56] = Convert.ToByte(checkSumC);
                        checkSumC = 0;
                    }


                    // Each light ORs its bit mask into its own byte, so lights that share a byte
                    // keep each other's bits: positions 1 and 4 at one index give 5.
                    foreach (WhiteBoardBtn putput in outputs)
                    {
                        if (putput.deviceType == Enums.DeviceType.singleColour)
                        {
                            TaskMap[((SLightPropertiesModel)putput.properties).byteIndex] |= ((SLightPropertiesModel)putput.properties).position;
                        }
                    }
                    // Occupancy sensors set a bit at their own byte index; switches are also
                    // encoded into bytes 8 to 16.
                    foreach (WhiteBoardBtn outToSave in inputs)
                    {
                        switch (outToSave.deviceType)
                        {
                            case Enums.DeviceType.occupancy:
                                TaskMap[((OCCPropertiesModel)outToSave.properties).byteIndex] |= ((OCCPropertiesModel)outToSave.properties).position;
                                break;
                            case Enums.DeviceType.switchType:
                                // Every switch shares byte 8. Group 0's activation bytes go to 9
                                // to 12 and any other group number goes to 13 to 16. These are
                                // assigned rather than ORed, so a later switch in the same group
                                // replaces the earlier one's four bytes; the CCT branches OR them
                                // instead.
                                TaskMap[8] |= ((MPDPropertiesModel)outToSave.properties).position;
                                if (((MPDPropertiesModel)outToSave.properties).mpdGroup == 0)
                                {
                                    TaskMap[9] = ((MPDPropertiesModel)outToSave.properties).activationType[0];
                                    TaskMap[10] = ((MPDPropertiesModel)outToSave.properties).activationType[1];
                                    TaskMap[11] = ((MPDPropertiesModel)outToSave.properties).activationType[2];
                                    TaskMap[12] = ((MPDPropertiesModel)outToSave.properties).activationType[3];
                                }
                                else
                                {
                                    TaskMap[13] = ((MPDPropertiesModel)outToSave.properties).activationType[0];
                                    TaskMap[14] = ((MPDPropertiesModel)outToSave.properties).activationType[1];
                                    TaskMap[15] = ((MPDPropertiesModel)outToSave.properties).activationType[2];
                                    TaskMap[16] = ((MPDPropertiesModel)outToSave.properties).activationType[3];
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    // The config and map checksums come after every write to those arrays, since
                    // any later change would break them. Config covers bytes 0 to 3 into byte 4,
                    // and the map covers bytes 0 to 16 into byte 17.
                    byte checkSum = 0;
                    for (int i = 0; i < TaskConfig.Length - 1; i++)
                    {
                        checkSum -= TaskConfig[i];
                    }
                    TaskConfig[4] = Convert.ToByte(checkSum);

                    byte checkSum1 = 0;
                    for (int i = 0; i < TaskMap.Length - 1; i++)
                    {
                        checkSum1 -= TaskMap[i];
                    }
                    TaskMap[17] = Convert.ToByte(checkSum1);
                    break;
                // Reached only when some output is cctColour and no policy is cctDynamic or
                // rgbCycle, so the temperature bytes 0 to 5 are always filled in this mode.
                case Enums.GroupMode.cctStatic:
                    TaskMode = (byte)groupMode;
                    TaskConfig = new byte[5];
                    TaskParams = new byte[61];
                    TaskMap = new byte[24];
                    foreach (WhiteBoardBtn policy in policies)
                    {
                        switch (policy.deviceType)
                        {
                            // Here levels are copied without the 2.55 scaling, and the presence
                            // slots begin at 6 because 0 to 5 hold temperatures. No bit 4 is set
                            // in config byte 2 in this mode.
                            case Enums.DeviceType.presence:
                                TaskParams[6] = ((PresencePropertiesModel)policy.properties).target;  //Target lux %
                                TaskParams[7] = ((PresencePropertiesModel)policy.properties).baseline;//Baseline %
                                TaskParams[8] = ((PresencePropertiesModel)policy.properties).transition;//Preset transition time
                                TaskParams[9] = ((PresencePropertiesModel)policy.properties).dimTime;//Dim time
                                TaskParams[10] = ((PresencePropertiesModel)policy.properties).dimLvl;//Dim level
                                TaskParams[11] = ((PresencePropertiesModel)policy.properties).baseTime;//Time to go dl

                                TaskConfig[0] |= (byte)1;//Active
                                TaskConfig[1] |= (byte)1;//Sel
                                break;

                            case Enums.DeviceType.absence:
                                TaskParams[12] = ((AbsencePropertiesModel)policy.properties).target;  //Target lux %
                                TaskParams[13] = ((AbsencePropertiesModel)policy.properties).baseline;//Baseline %
                                TaskParams[14] = ((AbsencePropertiesModel)policy.properties).transition;//Preset transition time
                                TaskParams[15] = ((AbsencePropertiesModel)policy.properties).dimTime;//Dim time
                                TaskParams[16] = ((AbsencePropertiesModel)policy.properties).dimLvl;//Dim level
                                TaskParams[17] = ((AbsencePropertiesModel)policy.properties).baseTime;//Time to go dl

                                TaskConfig[0] |= (byte)1;//Active
                                TaskConfig[1] |= (byte)2;//Sel
                                break;
                            // Daylight settings use slots 18 to 22, copied unscaled; bit 2 of
                            // config byte 0 marks it.
                            case Enums.DeviceType.dlh:
                                TaskParams[18] = ((DayLightPropertiesModel)policy.properties).targetLuxL[0];//Target Lux byte 0
                                TaskParams[19] = ((DayLightPropertiesModel)policy.properties).targetLuxL[1];//Target Lux byte 1

                                TaskParams[20] = ((DayLightPropertiesModel)policy.properties).dimUp;//Dim up lux delta %
                                TaskParams[21] = ((DayLightPropertiesModel)policy.properties).dimDown;//Dim down lux delta %
                                TaskParams[22] = ((DayLightPropertiesModel)policy.properties).treshold;//Hysteresis


                                TaskConfig[0] |= (byte)2;
                                break;

                            // The same field order as onOff, moved to slots 23 to 49 and unscaled.
                            // Only bit 4 of config byte 0 is set here.
                            case Enums.DeviceType.wallSwitch:
                                TaskParams[23] = ((WSwitchPropertiesModel)policy.properties).switched_Upper;
                                TaskParams[24] = ((WSwitchPropertiesModel)policy.properties).switched_Lower;
                                TaskParams[25] = ((WSwitchPropertiesModel)policy.properties).switched_Trans;
                                TaskParams[26] = ((WSwitchPropertiesModel)policy.properties).go2_Target;
                                TaskParams[27] = ((WSwitchPropertiesModel)policy.properties).go2_Target2;
                                TaskParams[28] = ((WSwitchPropertiesModel)policy.properties).go2_Target3;
                                TaskParams[29] = ((WSwitchPropertiesModel)policy.properties).go2_Target4;
                                TaskParams[30] = ((WSwitchPropertiesModel)policy.properties).go2_Target5;
                                TaskParams[31] = ((WSwitchPropertiesModel)policy.properties).go2_Target6;
                                TaskParams[32] = ((WSwitchPropertiesModel)policy.properties).go2_Target7;
                                TaskParams[33] = ((WSwitchPropertiesModel)policy.properties).go2_Target8;
                                TaskParams[34] = ((WSwitchPropertiesModel)policy.properties).go2_Trans;
                                TaskParams[35] = ((WSwitchPropertiesModel)policy.properties).go2O_Target;
                                TaskParams[36] = ((WSwitchPropertiesModel)policy.properties).go2O_Trans;
                                TaskParams[37] = ((WSwitchPropertiesModel)policy.properties).go2O_OvTime;
                                TaskParams[38] = ((WSwitchPropertiesModel)policy.properties).go2T_Target;
                                TaskParams[39] = ((WSwitchPropertiesModel)policy.properties).go2T_BaseL;
                                TaskParams[40] = ((WSwitchPropertiesModel)policy.properties).go2T_Trans;
                                TaskParams[41] = ((WSwitchPropertiesModel)policy.properties).go2T_DimTime;
                                TaskParams[42] = ((WSwitchPropertiesModel)policy.properties).go2T_DimLvl;
                                TaskParams[43] = ((WSwitchPropertiesModel)policy.properties).go2T_BaseT;
                                TaskParams[44] = ((WSwitchPropertiesModel)policy.properties).stepDUp_Upper;
                                TaskParams[45] = ((WSwitchPropertiesModel)policy.properties).stepDUp_Step;
                                TaskParams[46] = ((WSwitchPropertiesModel)policy.properties).stepDUp_Trans;
                                TaskParams[47] = ((WSwitchPropertiesModel)policy.properties).stepDDown_Base;
                                TaskParams[48] = ((WSwitchPropertiesModel)policy.properties).stepDDown_Step;
                                TaskParams[49] = ((WSwitchPropertiesModel)policy.properties).stepDDown_Trans;
                                TaskConfig[0] |= (byte)4;
                                break;

                            // Uses slots 50 to 59 with the same byte 2 rule as onOff. This switch
                            // has no default case, so other types simply match nothing.
                            case Enums.DeviceType.rtcPolicy:
                                TaskParams[50] = ((RTCPropertiesModel)policy.properties).DailyOnTime[0];
                                TaskParams[51] = ((RTCPropertiesModel)policy.properties).DailyOnTime[1];
                                TaskParams[52] = ((RTCPropertiesModel)policy.properties).DailyOnTime[2];
                                TaskParams[53] = ((RTCPropertiesModel)policy.properties).DailyOffTime[0];
                                TaskParams[54] = ((RTCPropertiesModel)policy.properties).DailyOffTime[1];
                                TaskParams[55] = ((RTCPropertiesModel)policy.properties).DailyOffTime[2];
                                TaskParams[56] = ((RTCPropertiesModel)policy.properties).DailyOnTarget;
                                TaskParams[57] = ((RTCPropertiesModel)policy.properties).DailyOffTarget;
                                TaskParams[58] = ((RTCPropertiesModel)policy.properties).DailyTrans;
                                TaskParams[59] = ((RTCPropertiesModel)policy.properties).WeeklyDays;
                                if (((RTCPropertiesModel)policy.properties).WeeklyDays != 0)
                                    TaskConfig[2] |= (byte)2;
                                else
                                    TaskConfig[2] |= (byte)1;
                                TaskConfig[0] |= (byte)8;
                                break;
                        }
                    }

                    // Occupancy indexes are shifted by 6 compared with onOff, and switch bytes
                    // move to 14 to 22. Activation bytes are ORed here, so several switches in one
                    // group combine their bits.
                    foreach (WhiteBoardBtn outToSave in inputs)
                    {
                        switch (outToSave.deviceType)
                        {
                            case Enums.DeviceType.occupancy:
                                TaskMap[((OCCPropertiesModel)outToSave.properties).byteIndex + 6] |= ((OCCPropertiesModel)outToSave.properties).position;
                                break;
                            case Enums.DeviceType.switchType:
                                TaskMap[14] |= ((MPDPropertiesModel)outToSave.properties).position;
                                if (((MPDPropertiesModel)outToSave.properties).mpdGroup == 0)
                                {
                                    TaskMap[15] |= ((MPDPropertiesModel)outToSave.properties).activationType[0];
                                    TaskMap[16] |= ((MPDPropertiesModel)outToSave.properties).activationType[1];
                                    TaskMap[17] |= ((MPDPropertiesModel)outToSave.properties).activationType[2];
                                    TaskMap[18] |= ((MPDPropertiesModel)outToSave.properties).activationType[3];
                                }
                                else
                                {
                                    TaskMap[19] |= ((MPDPropertiesModel)outToSave.properties).activationType[0];
                                    TaskMap[20] |= ((MPDPropertiesModel)outToSave.properties).activationType[1];
                                    TaskMap[21] |= ((MPDPropertiesModel)outToSave.properties).activationType[2];
                                    TaskMap[22] |= ((MPDPropertiesModel)outToSave.properties).activationType[3];
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    // The warm and cold channel bits each go into their own byte. The temperatures
                    // come from the group's CCTValues, so every cctColour output writes the same
                    // values to slots 0 to 5.
                    foreach (WhiteBoardBtn putput in outputs)
                    {
                        if (putput.deviceType == Enums.DeviceType.cctColour)
                        {
                            TaskMap[((CctPropertiesModel)putput.properties).warmByte] |= ((CctPropertiesModel)putput.properties).WPosition;
                            TaskMap[((CctPropertiesModel)putput.properties).coldByte] |= ((CctPropertiesModel)putput.properties).CPosition;

                            byte[] selTempBytArr = new byte[2];
                            byte[] minBytArr = new byte[2];
                            byte[] maxBytArr = new byte[2];

                            // GetBytes returns the bytes of the product's type in machine byte
                            // order, and only the first two are kept. For an integer temperature,
                            // 40 becomes 4000 = 0x0FA0, which gives 160 then 15 on a little-endian
                            // device. The two-byte arrays allocated above are replaced by the
                            // returned ones.
                            selTempBytArr = BitConverter.GetBytes(CCTValues.selTemp * 100);
                            minBytArr = BitConverter.GetBytes(CCTValues.minTemp * 100);
                            maxBytArr = BitConverter.GetBytes(CCTValues.maxTemp * 100);

                            // Order is selected, then maximum, then minimum, each with the first
                            // GetBytes byte first.
                            TaskParams[0] = selTempBytArr[0];
                            TaskParams[1] = selTempBytArr[1];
                            TaskParams[2] = maxBytArr[0];
                            TaskParams[3] = maxBytArr[1];
                            TaskParams[4] = minBytArr[0];
                            TaskParams[5] = minBytArr[1];
                        }
                    }

                    // These must follow the outputs loop because it writes temperature bytes and
                    // map bits. The map covers bytes 0 to 22 into byte 23, and the params cover
                    // bytes 0 to 59 into byte 60.
                    byte checkSuma = 0;
                    for (int i = 0; i < TaskMap.Length - 1; i++)
                    {
                        checkSuma -= TaskMap[i];
                    }
                    TaskMap[23] = Convert.ToByte(checkSuma);

                    byte checkSumb = 0;
                    for (int i = 0; i < TaskParams.Length - 1; i++)
                    {
                        checkSumb -= TaskParams[i];
                    }
                    TaskParams[60] = Convert.ToByte(checkSumb);


                    byte checkSumc = 0;
                    for (int i = 0; i < TaskConfig.Length - 1; i++)
                    {
                        checkSumc -= TaskConfig[i];
                    }
                    TaskConfig[4] = Convert.ToByte(checkSumc);
                    break;
                // Params layout: 0 to 3 hold the max and min temperatures, 4 to 123 the schedule,
                // 124 the weekly mask, 125 to 127 three transitions, and 128 the checksum.
                case Enums.GroupMode.cctDynamic:
                    TaskParams = new byte[129];
                    TaskMap = new byte[24];
                    TaskMode = (byte)groupMode;
                    TaskConfig = new byte[5];

                    // Inputs use exactly the cctStatic map layout.
                    foreach (WhiteBoardBtn outToSave in inputs)
                    {
                        switch (outToSave.deviceType)
                        {
                            case Enums.DeviceType.occupancy:
                                TaskMap[((OCCPropertiesModel)outToSave.properties).byteIndex + 6] |= ((OCCPropertiesModel)outToSave.properties).position;
                                break;
                            case Enums.DeviceType.switchType:
                                TaskMap[14] |= ((MPDPropertiesModel)outToSave.properties).position;
                                if (((MPDPropertiesModel)outToSave.properties).mpdGroup == 0)
                                {
                                    TaskMap[15] |= ((MPDPropertiesModel)outToSave.properties).activationType[0];
                                    TaskMap[16] |= ((MPDPropertiesModel)outToSave.properties).activationType[1];
                                    TaskMap[17] |= ((MPDPropertiesModel)outToSave.properties).activationType[2];
                                    TaskMap[18] |= ((MPDPropertiesModel)outToSave.properties).activationType[3];
                                }
                                else
                                {
                                    TaskMap[19] |= ((MPDPropertiesModel)outToSave.properties).activationType[0];
                                    TaskMap[20] |= ((MPDPropertiesModel)outToSave.properties).activationType[1];
                                    TaskMap[21] |= ((MPDPropertiesModel)outToSave.properties).activationType[2];
                                    TaskMap[22] |= ((MPDPropertiesModel)outToSave.properties).activationType[3];
                                }
                                break;
                            default:
                                break;
                        }
                    }

                    // Most policies shrink to a single byte here. Daylight has no case and falls
                    // to the default, so it writes nothing in this mode.
                    foreach (WhiteBoardBtn policy in policies)
                    {
                        switch (policy.deviceType)
                        {
                            case Enums.DeviceType.presence:
                                TaskParams[125] = ((PresencePropertiesModel)policy.properties).transition;
                                TaskConfig[0] |= (byte)1;
                                TaskConfig[1] |= (byte)1;
                                break;

                            case Enums.DeviceType.absence:
                                TaskParams[126] = ((AbsencePropertiesModel)policy.properties).transition;
                                TaskConfig[0] |= (byte)1;
                                TaskConfig[1] |= (byte)2;
                                break;
                            case Enums.DeviceType.wallSwitch:
                                TaskParams[127] = ((WSwitchPropertiesModel)policy.properties).switched_Trans;
                                TaskConfig[0] |= (byte)4;
                                break;

                            // Only the weekly mask is stored, and bit 2 of byte 2 is set whatever
                            // its value. The cctDynamic case sets bit 1, so both bits can end up
                            // set.
                            case Enums.DeviceType.rtcPolicy:
                                TaskParams[124] = ((RTCPropertiesModel)policy.properties).WeeklyDays;
                                TaskConfig[2] |= (byte)2;
                                break;

                            case Enums.DeviceType.cctDynamic:
                                List<DCCTConfiguration> dCCTconfigs = ((DCCTPropertiesModel)policy.properties).dCCTs;

                                // A null list falls back to the default curve. An empty list gives
                                // Count - 1 = -1, so the loop below writes nothing.
                                if (dCCTconfigs == null)
                                    dCCTconfigs = PopulateDCCT();



                                // Stops before the final entry. The default list has 25 entries,
                                // so i runs 0 to 23 and writes bytes 4 to 123, ending just before
                                // the weekly slot at 124. Example: i = 2 fills bytes 14 to 18.
                                for (int i = 0; i < dCCTconfigs.Count - 1; i++)
                                {
                                    // Each entry takes five bytes: hour, minute (seconds are
                                    // dropped), intensity, then temperature times 100 as two
                                    // bytes. For an integer temperature, 9:00 / 80 / 36 gives 9,
                                    // 0, 80, then 3600 = 0x0E10, which is 16 and 14 on a
                                    // little-endian device.
                                    TaskParams[4 + (5 * i)] = (byte)dCCTconfigs[i].time.Hour;
                                    TaskParams[5 + (5 * i)] = (byte)dCCTconfigs[i].time.Minute;
                                    TaskParams[6 + (5 * i)] = (byte)dCCTconfigs[i].intensity;
                                    TaskParams[7 + (5 * i)] = BitConverter.GetBytes(dCCTconfigs[i].temperature * 100)[0];
                                    TaskParams[8 + (5 * i)] = BitConverter.GetBytes(dCCTconfigs[i].temperature * 100)[1];
                                }
                                TaskConfig[0] |= (byte)8;
                                TaskConfig[2] |= (byte)1;
                                break;
                            default:
                                break;
                        }
                    }

                    // Only max and min go into bytes 0 to 3; the selected temperature has no slot
                    // in this layout. Because this mode can be reached without a cctColour output,
                    // bytes 0 to 3 may stay zero.
                    foreach (WhiteBoardBtn putput in outputs)
                    {
                        if (putput.deviceType == Enums.DeviceType.cctColour)
                        {
                            TaskMap[((CctPropertiesModel)putput.properties).warmByte] |= ((CctPropertiesModel)putput.properties).WPosition;
                            TaskMap[((CctPropertiesModel)putput.properties).coldByte] |= ((CctPropertiesModel)putput.properties).CPosition;

                            byte[] maxByteArr = new byte[2];
                            byte[] minByteArr = new byte[2];
                            byte[] selTempByteArr = new byte[2];

                            selTempByteArr = BitConverter.GetBytes(CCTValues.selTemp * 100);
                            minByteArr = BitConverter.GetBytes(CCTValues.minTemp * 100);
                            maxByteArr = BitConverter.GetBytes(CCTValues.maxTemp * 100);

                            TaskParams[0] = maxByteArr[0];
                            TaskParams[1] = maxByteArr[1];
                            TaskParams[2] = minByteArr[0];
                            TaskParams[3] = minByteArr[1];
                        }
                    }

                    // The checksums run after all branch writes: map 0 to 22 into 23, params 0 to
                    // 127 into 128, config 0 to 3 into 4.
                    byte checkSumd = 0;
                    for (int i = 0; i < TaskMap.Length - 1; i++)
                    {
                        checkSumd -= TaskMap[i];
                    }
                    TaskMap[23] = Convert.ToByte(checkSumd);

                    byte checkSume = 0;
                    for (int i = 0; i < TaskParams.Length - 1; i++)
                    {
                        checkSume -= TaskParams[i];
                    }
                    TaskParams[128] = Convert.ToByte(checkSume);


                    byte checkSumf = 0;
                    for (int i = 0; i < TaskConfig.Length - 1; i++)
                    {
                        checkSumf -= TaskConfig[i];
                    }
                    TaskConfig[4] = Convert.ToByte(checkSumf);
                    break;

                // Fixed sizes. Config bytes 0 and 2 are assigned outright to 8 and 1 instead of
                // being built from ORed policy flags.
                case Enums.GroupMode.rgbCycle:
                    TaskMode = (byte)groupMode;
                    TaskConfig = new byte[5];
                    TaskParams = new byte[9];
                    TaskMap = new byte[19];

                    TaskConfig[0] = 8;
                    TaskConfig[2] = (byte)1;

                    // Default on time 0, 0, 1 and off time 23, 59, 59 fill the same slots an
                    // rtcInput policy would overwrite. Without one, weekly slot 7 stays 0.
                    TaskParams[1] = 0;
                    TaskParams[2] = 0;
                    TaskParams[3] = 1;
                    TaskParams[4] = 23;
                    TaskParams[5] = 59;
                    TaskParams[6] = 59;
                    foreach (WhiteBoardBtn policy in policies)
                    {
                        // This branch matches rtcInput, not rtcPolicy. A positive weekly mask
                        // assigns 2 to config byte 2, which replaces the earlier 1 instead of
                        // adding to it.
                        if (policy.deviceType == Enums.DeviceType.rtcInput)
                        {
                            TaskParams[1] = ((RTCPropertiesModel)policy.properties).DailyOnTime[0];
                            TaskParams[2] = ((RTCPropertiesModel)policy.properties).DailyOnTime[1];
                            TaskParams[3] = ((RTCPropertiesModel)policy.properties).DailyOnTime[2];
                            TaskParams[4] = ((RTCPropertiesModel)policy.properties).DailyOffTime[0];
                            TaskParams[5] = ((RTCPropertiesModel)policy.properties).DailyOffTime[1];
                            TaskParams[6] = ((RTCPropertiesModel)policy.properties).DailyOffTime[2];
                            TaskParams[7] = ((RTCPropertiesModel)policy.properties).WeeklyDays;
                            if (((RTCPropertiesModel)policy.properties).WeeklyDays > 0)
                                TaskConfig[2] = (byte)2;
                        }
                        // Any rgbCycle policy here is what selected this mode, so slot 0 is always
                        // written.
                        if (policy.deviceType == Enums.DeviceType.rgbCycle)
                        {
                            TaskParams[0] = (byte)((CycleRGBPropertiesModel)policy.properties).PhaseTime;
                        }
                    }
                    // Each RGB light ORs three channel masks, each at its own byte position, so
                    // lights that share a byte keep each other's bits.
                    foreach (WhiteBoardBtn rgbLight in outputs)
                    {
                        if (rgbLight.deviceType == Enums.DeviceType.rgbLight)
                        {
                            TaskMap[((RGBLightPropertiesModel)rgbLight.properties).RBytePosition] |= (byte)((RGBLightPropertiesModel)rgbLight.properties).RChannelByte;
                            TaskMap[((RGBLightPropertiesModel)rgbLight.properties).GBytePosition] |= (byte)((RGBLightPropertiesModel)rgbLight.properties).GChannelByte;
                            TaskMap[((RGBLightPropertiesModel)rgbLight.properties).BBytePosition] |= (byte)((RGBLightPropertiesModel)rgbLight.properties).BChannelByte;
                        }
                    }
                    // Map bytes 0 to 17 go into 18 and params 0 to 7 into 8, followed by the
                    // config checksum.
                    byte checkSumg = 0;
                    for (int i = 0; i < TaskMap.Length - 1; i++)
                    {
                        checkSumg -= TaskMap[i];
                    }
                    TaskMap[18] = Convert.ToByte(checkSumg);

                    byte checkSumh = 0;
                    for (int i = 0; i < TaskParams.Length - 1; i++)
                    {
                        checkSumh -= TaskParams[i];
                    }
                    TaskParams[8] = Convert.ToByte(checkSumh);


                    byte checkSumi = 0;
                    for (int i = 0; i < TaskConfig.Length - 1; i++)
                    {
                        checkSumi -= TaskConfig[i];
                    }
                    TaskConfig[4] = Convert.ToByte(checkSumi);
                    break;
            }
        }

        /// <summary>
        /// Builds a 25-point default curve at hourly steps from midnight. The first point is added
        /// again at the end, so the curve closes where it starts; PrepareRDM skips that final entry
        /// and writes 24 hourly points. Hours 0 to 7 and 20 to 23 sit at intensity 10 and
        /// temperature 27, and the middle of the day climbs to 85 and 60 at hour 13.
        /// </summary>
        private List<DCCTConfiguration> PopulateDCCT()
        {
            // Only Hour and Minute are read from each point, so the date part has no effect on the
            // encoding.
            DateTime d = new DateTime(2000, 1, 1, 0, 0, 0);
            List<DCCTConfiguration> dCCTconfigs = new List<DCCTConfiguration>();
            DCCTConfiguration b = new DCCTConfiguration { intensity = 10, temperature = 27, time = d.AddHours(0) };
            dCCTconfigs.Add(b);
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 10, temperature = 27, time = d.AddHours(1) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 10, temperature = 27, time = d.AddHours(2) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 10, temperature = 27, time = d.AddHours(3) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 10, temperature = 27, time = d.AddHours(4) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 10, temperature = 27, time = d.AddHours(5) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 10, temperature = 27, time = d.AddHours(6) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 10, temperature = 27, time = d.AddHours(7) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 80, temperature = 30, time = d.AddHours(8) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 80, temperature = 36, time = d.AddHours(9) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 80, temperature = 40, time = d.AddHours(10) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 77, temperature = 50, time = d.AddHours(11) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 85, temperature = 55, time = d.AddHours(12) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 85, temperature = 60, time = d.AddHours(13) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 85, temperature = 58, time = d.AddHours(14) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 80, temperature = 54, time = d.AddHours(15) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 80, temperature = 47, time = d.AddHours(16) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 75, temperature = 42, time = d.AddHours(17) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 70, temperature = 35, time = d.AddHours(18) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 70, temperature = 32, time = d.AddHours(19) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 10, temperature = 27, time = d.AddHours(20) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 10, temperature = 27, time = d.AddHours(21) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 10, temperature = 27, time = d.AddHours(22) });
            dCCTconfigs.Add(new DCCTConfiguration { intensity = 10, temperature = 27, time = d.AddHours(23) });
            // The same instance as the first entry, so a change made through either list position
            // affects both.
            dCCTconfigs.Add(b);
            return dCCTconfigs;
        }
    }
}
