/*
 * Static bit and index helpers. The bit readers turn a byte into an 8-character binary string
 * padded with zeros and read one character from it. The two switch tables map between a UI index
 * and an activation number; they are exact inverses over 0 to 15.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;

namespace garteNex.Converters
{
    public class Convertor
    {
        /// <summary>
        /// Index 0 is the most significant bit. Example: 5 becomes "00000101", so index 7 gives
        /// true and index 0 gives false. An index outside 0 to 7 throws IndexOutOfRangeException.
        /// </summary>
        public static bool Byte2Bool(byte b, int index)
        {          
            var ch= Convert.ToString(b, 2).PadLeft(8, '0').ToArray()[index];
            if (new string(ch, 1)=="0") 
            {
                return false;
            }
            else 
            {
                return true;
            }
        }

        public static bool Bit2Int_Channel(byte b, int bitIndex)
        {
          
            //reverse ba8 array, to get the correct format of ba1
            char[] ba8 = Convert.ToString(b, 2).PadLeft(8, '0').ToArray();
            bool value= false;
           
            // ba1 and ba8 refer to the same array, so the loop below reverses the digits in place.
            char[] ba1=ba8;

            // After the reversal, bitIndex 0 is the least significant bit. Example: 5 becomes
            // "10100000", so bitIndex 0 gives true and bitIndex 1 gives false. An index outside 0
            // to 7 throws.
            for (int i = 0, j = ba8.Length-1; i < j; i++, j--)
            {
                var temp = ba8[i];
                ba1[i] = ba1[j];
                ba1[j] = temp;
            }

            if (new string(ba1[bitIndex], 1) == "1")
            {

                value= true;
            }
            return value;
        }

        public static bool Bit2Int_FirstHalf(byte b, int index)
        {
            //replace the first half of bits in order to fit the occupancy channels
            char[] ba8 = Convert.ToString(b, 2).PadLeft(8, '0').ToArray();          
            var temp = ba8[4];

            int index2 = 7;
            for (int i = 4; i < 8 ; i++ )
            {
                ba8[i] = ba8[index2];
                index2--;
            }
            ba8[7] = temp;

            return true;
        }

        /// <summary>
        /// Indexes 0 to 2 map to themselves, 3 to 9 map to 9 to 15, and 10 to 15 map to 3 to 8.
        /// Example: index 10 gives 3. Any other input gives 0, the same result as index 0.
        /// </summary>
        public static int GetActiveFromIndex(int indexUp)
        {

            switch (indexUp)
            {
                case 0:
                    return 0;
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 9;
                case 4:
                    return 10;
                case 5:
                    return 11;
                case 6:
                    return 12;
                case 7:
                    return 13;
                case 8:
                    return 14;
                case 9:
                    return 15;
                case 10:
                    return 3;
                case 11:
                    return 4;
                case 12:
                    return 5;
                case 13:
                    return 6;
                case 14:
                    return 7;
                case 15:
                    return 8;
                default:
                    return 0;

            }            
        }

        /// <summary>
        /// Inverse of GetActiveFromIndex. Example: activation 3 gives 10, and
        /// GetActiveFromIndex(10) gives 3 again. Out-of-range input also gives 0.
        /// </summary>
        public static int GetIndexFromActivation(int activation)
        {
            switch (activation)
            {
                case 0:
                    return 0;
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 10;
                case 4:
                    return 11;
                case 5:
                    return 12;
                case 6:
                    return 13;
                case 7:
                    return 14;
                case 8:
                    return 15;
                case 9:
                    return 3;
                case 10:
                    return 4;
                case 11:
                    return 5;
                case 12:
                    return 6;
                case 13:
                    return 7;
                case 14:
                    return 8;
                case 15:
                    return 9;
                default:
                    return 0;

            }
        }
    }
}
