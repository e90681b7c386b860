/*
 * Decodes a static-CCT parameter packet of at least 60 bytes into flat properties. These cover
 * three 16-bit CCT values, presence and absence timing blocks, daylight settings, switched,
 * go-to-level and step settings for the MPD inputs, and a daily RTC schedule with day flags.
 * Breakdown copies most bytes one to one, so those values lie in 0 to 255; only the 16-bit fields
 * combine two bytes. No packet type check is made, and every property is overwritten on each call.
 */
using System;

namespace garteNex.Models
{
    public class PacketStaticCCTParam : PacketModel
    {
        public int CCTLevel { get; set; }
        public int CCTMin { get; set; }
        public int CCTMax { get; set; }

        public int PresenceTargetLvl { get; set; }
        public int PresenceBaselineLvl { get; set; }
        public int PresenceTransitionTime { get; set; }
        public int PresenceTimeToDim { get; set; }
        public int PresenceDimLvl { get; set; }
        public int PresenceTimeToBase { get; set; }

        public int AbsenceTargetLvl { get; set; }
        public int AbsenceBaselineLvl { get; set; }
        public int AbsenceTransitionTime { get; set; }
        public int AbsenceTimeToDim { get; set; }
        public int AbsenceDimLvl { get; set; }
        public int AbsenceTimeToBase { get; set; }

        public int DLHTargetLux { get; set; }
        public int DLHDimUpRate { get; set; }
        public int DLHDimDownRate { get; set; }
        public int DLHTresholdLvl { get; set; }


        public int MPDSwitchedUpperLvl { get; set; }
        public int MPDSwitchedLowerLvl { get; set; }
        public int MPDSwitchedTransitionTime { get; set; }

        public int MPDGoToLvl1 { get; set; }
        public int MPDGoToLvl2 { get; set; }
        public int MPDGoToLvl3 { get; set; }
        public int MPDGoToLvl4 { get; set; }
        public int MPDGoToLvl5 { get; set; }
        public int MPDGoToLvl6 { get; set; }
        public int MPDGoToLvl7 { get; set; }
        public int MPDGoToLvl8 { get; set; }

        public int MPDGoToLvlTransitionTime { get; set; }
        public int MPDGoToLvlOverrideTargetLvl { get; set; }
        public int MPDGoToLvlOverrideTransitionTime { get; set; }
        public int MPDGoToLvlOverrideOverrideTime { get; set; }
        public int MPDGoToLvlTimerTargetLvl { get; set; }
        public int MPDGoToLvlTimerBaselineLvl { get; set; }
        public int MPDGoToLvlTimerTransitionTime { get; set; }
        public int MPDGoToLvlTimerTimeToDim { get; set; }
        public int MPDGoToLvlTimerDimLvl { get; set; }
        public int MPDGoToLvlTimerTimeToBase { get; set; }

        public int MPDStepUpperLvl { get; set; }
        public int MPDStepUpperStep { get; set; }
        public int MPDStepLowerLvl { get; set; }
        public int MPDStepLowerStep { get; set; }
        public int MPDStepUpperTransitionTime { get; set; }
        public int MPDStepLowerTransitionTime { get; set; }

        public int RTCDailyOnHour { get; set; }
        public int RTCDailyOnMinute { get; set; }
        public int RTCDailyOnSecond { get; set; }
        public int RTCDailyOffHour { get; set; }
        public int RTCDailyOffMinute { get; set; }
        public int RTCDailyOffSecond { get; set; }
        public int RTCOnTargetLvl { get; set; }
        public int RTCOffTargetLvl { get; set; }
        public int RTCTransitionTime { get; set; }
        public bool RTCMonday { get; set; } = false;
        public bool RTCTuesday { get; set; } = false;
        public bool RTCWednesday { get; set; } = false;
        public bool RTCThursday { get; set; } = false;
        public bool RTCFriday { get; set; } = false;
        public bool RTCSaturday { get; set; } = false;
        public bool RTCSunday { get; set; } = false;

        /// <summary>
        /// Data must be set before the call. A shorter array makes the indexer throw partway
        /// through, leaving the earlier properties already updated.
        /// </summary>
        public override void Breakdown(Enums.PacketType packetType)
        {
            base.Breakdown(packetType);

            // Each CCT value is a 16-bit number in machine byte order, divided by 100 with
            // truncation. On little-endian hosts, 0x70,0x17 gives 6000 and therefore 60.
            CCTLevel = BitConverter.ToUInt16(new byte[] { Data[0], Data[1] }, 0) / 100;
            CCTMax = BitConverter.ToUInt16(new byte[] { Data[2], Data[3] }, 0) / 100;
            CCTMin = BitConverter.ToUInt16(new byte[] { Data[4], Data[5] }, 0) / 100;
            
            // Bytes 6-11 and 12-17 form two six-byte blocks in the same order: target, baseline,
            // transition time, time to dim, dim level, time to base.
            PresenceTargetLvl = Data[6];
            PresenceBaselineLvl = Data[7];
            PresenceTransitionTime = Data[8];
            PresenceTimeToDim = Data[9];
            PresenceDimLvl = Data[10];
            PresenceTimeToBase = Data[11];

            AbsenceTargetLvl = Data[12];
            AbsenceBaselineLvl = Data[13];
            AbsenceTransitionTime = Data[14];
            AbsenceTimeToDim = Data[15];
            AbsenceDimLvl = Data[16];
            AbsenceTimeToBase = Data[17];

            // Target lux is the only 16-bit field not divided by 100. On little-endian hosts,
            // bytes 0xF4,0x01 give 500, and the range is 0 to 65535.
            DLHTargetLux = BitConverter.ToUInt16(new byte[] { Data[18], Data[19] }, 0);
            DLHDimUpRate = Data[20];
            DLHDimDownRate = Data[21];
            DLHTresholdLvl = Data[22];
            

            MPDSwitchedUpperLvl = Data[23];
            MPDSwitchedLowerLvl = Data[24];
            MPDSwitchedTransitionTime = Data[25];
            
            // Bytes 26 to 33 hold the eight go-to levels in order, one byte each.
            MPDGoToLvl1 = Data[26];
            MPDGoToLvl2 = Data[27];
            MPDGoToLvl3 = Data[28];
            MPDGoToLvl4 = Data[29];
            MPDGoToLvl5 = Data[30];
            MPDGoToLvl6 = Data[31];
            MPDGoToLvl7 = Data[32];
            MPDGoToLvl8 = Data[33];

            // Bytes 34-43 hold a shared transition time, then an override block (target,
            // transition time, override time), then a timer block in the same order as the
            // presence block.
            MPDGoToLvlTransitionTime = Data[34];
            MPDGoToLvlOverrideTargetLvl = Data[35];
            MPDGoToLvlOverrideTransitionTime = Data[36];
            MPDGoToLvlOverrideOverrideTime = Data[37];
            MPDGoToLvlTimerTargetLvl = Data[38];
            MPDGoToLvlTimerBaselineLvl = Data[39];
            MPDGoToLvlTimerTransitionTime = Data[40];
            MPDGoToLvlTimerTimeToDim = Data[41];
            MPDGoToLvlTimerDimLvl = Data[42];
            MPDGoToLvlTimerTimeToBase = Data[43];

            // The byte order here differs from the property declarations. Upper level, upper step
            // and upper transition time come first at bytes 44-46, then the lower three at bytes
            // 47-49.
            MPDStepUpperLvl = Data[44];
            MPDStepUpperStep = Data[45];
            MPDStepUpperTransitionTime = Data[46];
            MPDStepLowerLvl = Data[47];
            MPDStepLowerStep = Data[48];
            MPDStepLowerTransitionTime = Data[49];

            // The on and off times take three separate bytes each, hour then minute then second.
            // They are followed at bytes 56-58 by the on and off target levels and a transition
            // time.
            RTCDailyOnHour = Data[50];
            RTCDailyOnMinute = Data[51];
            RTCDailyOnSecond = Data[52];
            RTCDailyOffHour = Data[53];
            RTCDailyOffMinute = Data[54];
            RTCDailyOffSecond = Data[55];
            RTCOnTargetLvl = Data[56];
            RTCOffTargetLvl = Data[57];
            RTCTransitionTime = Data[58];
            // Day flags come from Bit2Int_Channel on byte 59, with index 0 for Sunday through 6
            // for Saturday, the same layout as byte 7 of the cycle packet.
            RTCSunday = Converters.Convertor.Bit2Int_Channel(Data[59], 0);
            RTCMonday = Converters.Convertor.Bit2Int_Channel(Data[59], 1);
            RTCTuesday = Converters.Convertor.Bit2Int_Channel(Data[59], 2);
            RTCWednesday = Converters.Convertor.Bit2Int_Channel(Data[59], 3);
            RTCThursday = Converters.Convertor.Bit2Int_Channel(Data[59], 4);
            RTCFriday = Converters.Convertor.Bit2Int_Channel(Data[59], 5);
            RTCSaturday = Converters.Convertor.Bit2Int_Channel(Data[59], 6);
        }
    }
}
