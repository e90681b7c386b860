/*
 * Round-trips an RDM request through ToArray and ArtNetPacket.Create, then checks the parsed
 * fields and fixed offsets of the raw buffer.
 */
using ArtNet.IO;
using ArtNet.Packets;
using syvaLor.ArtNet.Packets;
using Xunit;

namespace garteNex.Tests
{
    public class RdmPacketTests
    {
        [Fact]
        public void RequestParsedBackKeepsUidPidSubDeviceAndData()
        {
            byte[] driverUid = { 0x12, 0x34, 252, 18, 0, 1 };
            byte[] sourceUid = { 0x49, 0x53, 0x49, 0x4D, 0, 0 };
            var request = new ArtRdmPacket(driverUid, sourceUid, 7, 0x30, 0x81, 0x70, 0, 0, new byte[] { 0x01, 0x5E }) { Subdevice = 3 };
            byte[] wire = request.ToArray();

            // DataLength matches the serialized length, so the buffer holds exactly the wire
            // bytes.
            var received = new ArtNetRecieveData { DataLength = wire.Length };
            wire.CopyTo(received.buffer, 0);
            var parsed = Assert.IsType<ArtRdmPacket>(ArtNetPacket.Create(received));

            Assert.Equal(ArtNet.Enums.ArtNetOpCodes.Rdm, parsed.OpCode);
            Assert.Equal(driverUid, received.buffer[26..32]);
            Assert.Equal(sourceUid, parsed.Uid);
            // Expects the 0x81 and 0x70 constructor bytes joined high byte first.
            Assert.Equal(0x8170, parsed.pIDInt);
            // Subdevice 3 is expected as two big-endian bytes.
            Assert.Equal(new byte[] { 0, 3 }, received.buffer[41..43]);
            Assert.Equal(0x30, received.buffer[43]);
            // Holds 2, the length of the data at 47..49.
            Assert.Equal(2, received.buffer[46]);
            Assert.Equal(new byte[] { 0x01, 0x5E }, received.buffer[47..49]);
        }
    }
}
