/*
 * Decodes a task-parameter packet into named settings for presence and absence, daylight
 * harvesting, wall-switch dimming and a real-time clock. Breakdown first hands the packet type to
 * the base model, then reads the Data bytes at fixed positions 0 through 55 into the properties
 * below. Level bytes are scaled from 0–255 to roughly 0–100 with Math.Ceiling(b / 2.55), time
 * bytes are copied unchanged, and byte 55 is split into seven day flags. The properties are plain
 * auto-properties, so they only hold packet values after Breakdown has run.
 */
using garteNex.Converters;
using garteNex.Enums;
using System;

namespace garteNex.Models
{
    public class PacketTaskParam : PacketModel
    {
        #region Pres/abs parameters
        /// <summary>
        /// Level properties hold the scaled value of about 0 to 100; time and override properties
        /// hold the raw byte.
        /// </summary>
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
        public int PresenceOverride { get; set; }
        public int AbsenceOverride { get; set; }
        #endregion

        #region Day Light Harvesting parameters
        /// <summary>
        /// These two are byte-typed because Breakdown copies bytes 14 and 15 unchanged.
        /// </summary>
        public byte DLHTargetLuxL { get; set; }
        public byte DLHTargetLuxH { get; set; }
        public int DLHDimUpRate { get; set; }
        public int DLHDimDownRate { get; set; }
        public int DLHTresholdLvl { get; set; }
        #endregion

        #region Wall Switch Dim parameters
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
        #endregion

        #region Real Time Clock Parameters
        public int RTCDailyOnHour { get; set; }
        public int RTCDailyOnMinute { get; set; }
        public int RTCDailyOnSecond { get; set; }
        public int RTCDailyOffHour { get; set; }
        public int RTCDailyOffMinute { get; set; }
        public int RTCDailyOffSecond { get; set; }
        public int RTCOnTargetLvl { get; set; }
        public int RTCOffTargetLvl { get; set; }
        public int RTCTransitionTime { get; set; }
        public bool RTCMonday { get; set; }
        public bool RTCTuesday { get; set; }
        public bool RTCWednesday { get; set; }
        public bool RTCThursday { get; set; }
        public bool RTCFriday { get; set; }
        public bool RTCSaturday { get; set; }
        public bool RTCSunday { get; set; }
        #endregion

        /// <summary>
        /// Data must hold at least 56 entries because index 55 is read; a shorter buffer throws
        /// part-way through, leaving the properties assigned before the failing index already
        /// overwritten.
        /// </summary>
        public override void Breakdown(PacketType packetType)
        {
            // The base handling of packetType runs before any byte is read below.
            base.Breakdown(packetType);

            // Level scaling divides by 2.55 and rounds up, so 128 gives 50.2 and becomes 51, 1
            // gives 0.39 and becomes 1, and 0 stays 0; any nonzero byte yields at least 1.
            PresenceTargetLvl = (int)Math.Ceiling(Data[0] / 2.55);
            PresenceBaselineLvl = (int)Math.Ceiling(Data[1] / 2.55);
            // Time values like this one keep the raw byte, 0 to 255, with no scaling.
            PresenceTransitionTime = Data[2];
            PresenceTimeToDim = Data[3];
            PresenceDimLvl = (int)Math.Ceiling(Data[4] / 2.55);
            PresenceTimeToBase = Data[5];
            AbsenceTargetLvl = (int)Math.Ceiling(Data[6] / 2.55);
            AbsenceBaselineLvl = (int)Math.Ceiling(Data[7] / 2.55);
            AbsenceTransitionTime = Data[8];
            AbsenceTimeToDim = Data[9];
            AbsenceDimLvl = (int)Math.Ceiling(Data[10] / 2.55);
            AbsenceTimeToBase = Data[11];
            PresenceOverride = Data[12];
            AbsenceOverride = Data[13];

            //DLH
            DLHTargetLuxL = Data[14];
            // The lux target arrives as two separate bytes, 14 and 15, which are kept apart and
            // not combined here; the three values that follow use the level scaling.
            DLHTargetLuxH = Data[15];
            DLHDimUpRate = (int)Math.Ceiling(Data[16] / 2.55);
            DLHDimDownRate = (int)Math.Ceiling(Data[17] / 2.55);
            DLHTresholdLvl = (int)Math.Ceiling(Data[18] / 2.55);

            //S.Clrs, GoToLvl
            MPDSwitchedUpperLvl = (int)Math.Ceiling(Data[19] / 2.55);
            // Bytes 19 to 45 fill the wall-switch dim group: levels and steps are scaled,
            // transition, override and dim times stay raw.
            MPDSwitchedLowerLvl = (int)Math.Ceiling(Data[20] / 2.55);
            MPDSwitchedTransitionTime = Data[21];
            MPDGoToLvl1 = (int)Math.Ceiling(Data[22] / 2.55);
            MPDGoToLvl2 = (int)Math.Ceiling(Data[23] / 2.55);
            MPDGoToLvl3 = (int)Math.Ceiling(Data[24] / 2.55);
            MPDGoToLvl4 = (int)Math.Ceiling(Data[25] / 2.55);
            MPDGoToLvl5 = (int)Math.Ceiling(Data[26] / 2.55);
            MPDGoToLvl6 = (int)Math.Ceiling(Data[27] / 2.55);
            MPDGoToLvl7 = (int)Math.Ceiling(Data[28] / 2.55);
            MPDGoToLvl8 = (int)Math.Ceiling(Data[29] / 2.55);
            MPDGoToLvlTransitionTime = Data[30];
            MPDGoToLvlOverrideTargetLvl = (int)Math.Ceiling(Data[31] / 2.55);
            MPDGoToLvlOverrideTransitionTime = Data[32];
            MPDGoToLvlOverrideOverrideTime = Data[33];
            MPDGoToLvlTimerTargetLvl = (int)Math.Ceiling(Data[34] / 2.55);
            MPDGoToLvlTimerBaselineLvl = (int)Math.Ceiling(Data[35] / 2.55);
            MPDGoToLvlTimerTransitionTime = Data[36];
            MPDGoToLvlTimerTimeToDim = Data[37];
            MPDGoToLvlTimerDimLvl = (int)Math.Ceiling(Data[38] / 2.55);
            MPDGoToLvlTimerTimeToBase = Data[39];
            // The step settings are read as upper level, upper step, upper transition time, then
            // lower level, lower step, lower transition time (bytes 40 to 45), which differs from
            // the order the properties are declared in.
            MPDStepUpperLvl = (int)Math.Ceiling(Data[40] / 2.55);
            MPDStepUpperStep = (int)Math.Ceiling(Data[41] / 2.55);
            MPDStepUpperTransitionTime = Data[42];
            MPDStepLowerLvl = (int)Math.Ceiling(Data[43] / 2.55);
            MPDStepLowerStep = (int)Math.Ceiling(Data[44] / 2.55);
            MPDStepLowerTransitionTime = Data[45];

            //RTC
            RTCDailyOnHour = Data[46];
            // Bytes 46 to 51 are the daily on and off times as hour, minute and second, copied as
            // raw bytes.
            RTCDailyOnMinute = Data[47];
            RTCDailyOnSecond = Data[48];
            RTCDailyOffHour = Data[49];
            RTCDailyOffMinute = Data[50];
            RTCDailyOffSecond = Data[51];
            // The clock's on and off target levels are copied as raw bytes, without the 2.55
            // scaling used for the other level fields.
            RTCOnTargetLvl = Data[52];
            RTCOffTargetLvl = Data[53];
            RTCTransitionTime = Data[54];
            // Byte 55 is passed to Convertor.Bit2Int_Channel with indices 0 to 6, mapped Sunday
            // first through Saturday last, so index 0 is Sunday even though the properties are
            // declared starting with Monday.
            RTCSunday = Convertor.Bit2Int_Channel(Data[55], 0);
            RTCMonday = Convertor.Bit2Int_Channel(Data[55], 1);
            RTCTuesday = Convertor.Bit2Int_Channel(Data[55], 2);
            RTCWednesday = Convertor.Bit2Int_Channel(Data[55], 3);
            RTCThursday = Convertor.Bit2Int_Channel(Data[55], 4);
            RTCFriday = Convertor.Bit2Int_Channel(Data[55], 5);
            RTCSaturday = Convertor.Bit2Int_Channel(Data[55], 6);
        }
    }
}
