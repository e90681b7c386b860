/*
 * Parses an Art-Net packet carrying an OSC-style address into an ArtOscRDMPacket. Create accepts
 * only opcode 0x3037 and turns a FormatException or OverflowException into null, so callers test
 * for null rather than catch. The constructor splits the text before the first comma on '/'. It
 * then reads a signature, a language, a dotted path of six UID bytes and a subdevice, a sensor
 * number and a parameter name, and takes the argument from the bytes that follow.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using ArtNet.IO;
using garteNex.Enums;

namespace garteNex.Packets
{
    public class ArtOscPacket
    {
        internal static ArtOscRDMPacket Create(ArtNetRecieveData data)
        {
            if (data.OpCode == 0x3037)
            {
                try
                {
                    return new ArtOscRDMPacket(data);
                }
                catch (FormatException)
                {
                    return null;
                }
                catch (OverflowException)
                {
                    return null;
                }
            }
            return null;
        }
    }

    public class ArtOscRDMPacket : ArtOscPacket
    {
        public byte[] Uid { get; }
        public string Argument { get; }
        /// <summary>
        /// Keeps the received packet so that ToArray can hand the same buffer back.
        /// </summary>
        private ArtNetRecieveData data;
        private byte[] buffer;
        public string Signature;
        public string Language;
        public int SensorNumber;
        public int Subdevice;
        public OscParameterEnum Parameter;

        public ArtOscRDMPacket(ArtNetRecieveData data)
        {
            this.data = data;
            buffer = data.buffer;
            // Checks DataLength against the buffer before any indexing, so the loops bounded by
            // DataLength below stay inside the buffer.
            if (buffer == null || data.DataLength < 0 || data.DataLength > buffer.Length)
            {
                throw new FormatException("Invalid OSC packet length.");
            }
            // The comma search runs over the whole buffer, so the next check rejects a comma found
            // past DataLength. A comma at exactly DataLength passes but leaves an empty argument,
            // which the length check below rejects.
            var end = Encoding.ASCII.GetString(buffer).IndexOf(',');
            if (end < 0 || end > data.DataLength)
            {
                throw new FormatException("OSC packet has no type tag.");
            }
            var messageBuffer = new byte[end];
            for (int i = 0; i < messageBuffer.Length; i++)
            {
                messageBuffer[i] = data.buffer[i];
            }
            // An address like /s/l/p/4/N splits into six parts, the first one empty, and indexes 1
            // to 5 are read below.
            string[] messageSplit = Encoding.ASCII.GetString(messageBuffer).Split('/');
            if (messageSplit.Length < 6)
            {
                throw new FormatException("OSC address has too few parts.");
            }
            Signature = messageSplit[1];
            Language = messageSplit[2];
            // Needs six UID values followed by the subdevice; for example, 1.2.3.4.5.6.0 gives Uid
            // {1,2,3,4,5,6} and Subdevice 0, and any extra pieces are ignored.
            var parameterPath = messageSplit[3].Split('.');
            if (parameterPath.Length < 7)
            {
                throw new FormatException("OSC parameter path has too few parts.");
            }

            //Unique id (0x00 0x01 0x02 0x03 0x04 0x05)
            Uid = new byte[] {
                (byte)Convert.ToInt32(parameterPath[0]),
                (byte)Convert.ToInt32(parameterPath[1]),
                (byte)Convert.ToInt32(parameterPath[2]),
                (byte)Convert.ToInt32(parameterPath[3]),
                (byte)Convert.ToInt32(parameterPath[4]),
                (byte)Convert.ToInt32(parameterPath[5])
            };

            Subdevice = Convert.ToInt32(parameterPath[6]);
            // A non-numeric sensor part is ignored, and SensorNumber keeps its default of 0.
            try
            {
                SensorNumber = Convert.ToInt32(messageSplit[4]);
            }
            catch (Exception) { }

            //Argument
            var argsBuffer = new byte[data.DataLength - messageBuffer.Length];
            // The argument bytes start at the comma itself and run up to DataLength.
            for (int i = messageBuffer.Length; i < data.DataLength; i++)
            {
                argsBuffer[i - messageBuffer.Length] = data.buffer[i];
            }
            string dataS = Encoding.ASCII.GetString(argsBuffer);
            // Each null byte, along with any whitespace before it, becomes one space, and then the
            // first two characters are dropped. For example, ",s\0\0hi\0" becomes ",s  hi " and
            // yields an Argument of "  hi ".
            var argumentText = Regex.Replace(dataS, @"\s*\0", " ");
            if (argumentText.Length < 2)
            {
                throw new FormatException("OSC packet has no argument.");
            }
            Argument = argumentText.Substring(2);
            
            //Set type
            switch (Regex.Replace(messageSplit[5], @"\s*\0", ""))
            {
                case "SENSOR_F":
                    Parameter = OscParameterEnum.SensorTrigger;
                    break;

                case "LAMP_STATE_S":
                    Parameter = OscParameterEnum.LampWarning;
                    break;

                case "STATUS_MESSAGES_S":
                    Parameter = OscParameterEnum.Status;
                    break;
            }
        }

        /// <summary>
        /// Returns the same array the packet was parsed from, at its full length, which may extend
        /// past DataLength.
        /// </summary>
        public byte[] ToArray()
        {
            return data.buffer;
        }
    }
}
