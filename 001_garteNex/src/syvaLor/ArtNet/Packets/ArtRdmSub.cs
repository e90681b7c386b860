/*
 * Builds and parses a sub-device RDM packet. The receive constructor pulls a UID and a two-byte
 * parameter ID from fixed buffer offsets, and WriteData emits a fixed 20-byte body after the
 * shared header.
 */
using ArtNet.IO;
using ArtNet.Packets;
using System;

namespace syvaLor.ArtNet.Packets
{
    public class ArtRdmSub : global::ArtNet.Packets.ArtNetPacket
    {
		public byte pid { get; }
		public byte numberOfSubs { get; }
		public ArtNetRecieveData data { get; }
		public int[] dmxAddresses { get; }
		public ArtRdmSub(byte[] uid, byte[] pid) : base(global::ArtNet.Enums.ArtNetOpCodes.RdmSub)
		{
			this.Uid = uid;
			this.pID = pid;
		}

		public ArtRdmSub(ArtNetRecieveData data) : base(data)
        {
			this.data = data;
			if (data.buffer == null || data.buffer.Length <= 23)
			{
				return;
			}
			// Casting to byte keeps only buffer[23]; e.g. bytes 0x12 and 0x34 give pid 0x34, while
			// pIDInt on a little-endian host becomes 0x1234 from the reversed pID.
			pid = (byte)((data.buffer[22] << 0x08) + data.buffer[23]);
			pID = new byte[] { data.buffer[23], data.buffer[22] };
			pIDInt = BitConverter.ToUInt16(pID, 0);
			this.Uid = new byte[] { data.buffer[14], data.buffer[15], data.buffer[16], data.buffer[17], data.buffer[18], data.buffer[19] };
		}

		public override void WriteData(ArtNetBinaryWriter data)
        {
			base.WriteData(data);
			byte[] bytes = new byte[20];
			bytes[0] = (byte)1; //rdm version
			bytes[1] = 0x00; //padding
			//UID
			bytes[2] = Uid[0];
			bytes[3] = Uid[1];
			bytes[4] = Uid[2];
			bytes[5] = Uid[3];
			bytes[6] = Uid[4];
			bytes[7] = Uid[5];
			//
			bytes[8] = 0x00;
			bytes[9] = 0x20;
			// pID is written high index first, so a pID filled by the receive constructor goes out
			// in its received order, byte 22 then byte 23.
			bytes[10] = pID[1];
			bytes[11] = pID[0];
			bytes[12] = 0x00;
			bytes[13] = 1; //number of subs
			bytes[14] = 0x01;
			bytes[15] = 0x00;
			bytes[16] = 0x00;
			bytes[17] = 0x00;
			bytes[18] = 0x00;
			bytes[19] = 0x00;

			data.Write(bytes);
		}

		public override void ReadData(ArtNetBinaryReader data)
        {
			ArtNetBinaryReader reader = new ArtNetBinaryReader(data.BaseStream);
			base.ReadData(data);
        }

	}
}
