using System;

namespace syvaLor.ArtNet.Packets
{
	#region Using Directives

	#endregion

	/// <summary>
	/// RDM message carried in Art-Net. It is built for sending with the nine-argument constructor.
	/// When parsed from received bytes, only pID, pIDInt and Uid are filled, and they come from the
	/// raw buffer.
	/// </summary>
	public class ArtRdmPacket : global::ArtNet.Packets.ArtNetPacket
	{
		#region Fields

		public global::ArtNet.IO.ArtNetRecieveData data { get; }
		public int Address { get; }
		public System.Net.IPAddress IP;

		public int Net { get; }
		private byte[] paramData;
		private int parameter;
		private byte[] pid;
		private int length;

		private byte[] sourceUID;
		private int transactionNo = 0;



		public byte[] checkSourceUId { get; private set;}

		public short UIdTotal
		{
			get;
			private set;
		}

		public System.Collections.Generic.List<byte[]> Devices
		{
			get;
			private set;
		}

		public bool Confirmation
		{
			get;
			private set;
		}

		public byte[] universe { get; }
		public short actualvalue { get; }
		public TimeSpan driverTime { get; }

		public short RdmVer = 1;
		public byte[] spare = new byte[7];

		#endregion Fields

		#region Constructors
		/// <summary>
		/// base(data) runs ReadData over the whole buffer before this body, so this.data is still
		/// unset while ReadData runs.
		/// </summary>
		public ArtRdmPacket(global::ArtNet.IO.ArtNetRecieveData data) : base(data)
		{
			this.data = data;
			// Buffers of 45 bytes or fewer leave pID, pIDInt and Uid unset.
			if (data.buffer == null || data.buffer.Length <= 45)
			{
				return;
			}
			// These offsets match WriteData's layout when the source UID is 6 bytes: 44 is the PID
			// high byte and 45 the low byte.
			pID = new byte[] { data.buffer[44], data.buffer[45] };
			byte[] pid = new byte[] { pID[1], pID[0] };
			// On little-endian hosts the reversed copy gives high*256+low. For example, 0x80, 0x01
			// at 44-45 gives 0x8001.
			pIDInt = BitConverter.ToUInt16(pid, 0);
			// WriteData puts the source UID at bytes 32-37, so on a reply this is the sender's
			// UID.
			Uid = new byte[] { data.buffer[32], data.buffer[33], data.buffer[34], data.buffer[35], data.buffer[36], data.buffer[37] };
		}

		/// <summary>
		/// Sets only the opcode. Uid, sourceUID, pid and paramData stay null, so WriteData needs
		/// the nine-argument constructor.
		/// </summary>
		public ArtRdmPacket(string s) : base(global::ArtNet.Enums.ArtNetOpCodes.Rdm)
		{
			
		}

		public ArtRdmPacket() : base(global::ArtNet.Enums.ArtNetOpCodes.Rdm)
		{
			
		}

		/// <summary>
		/// uId must hold at least 6 bytes and paramData must not be null. pid keeps high-first
		/// order for the wire, while pID is stored low-first.
		/// </summary>
		public ArtRdmPacket(byte[] uId, byte[] sourceUID, int transactionNo, int Parameter, byte pidHigh, byte pidLow, int Net, int Address, byte[] paramData) : base(global::ArtNet.Enums.ArtNetOpCodes.Rdm)
		{
			parameter = Parameter;
			Uid = uId;
			this.sourceUID = sourceUID;
			this.transactionNo = transactionNo;
			this.Net = Net;
			this.Address = Address;
			pid = new byte[] { pidHigh, pidLow};
			pID = new byte[] { pidLow, pidHigh };
			// length is written as one byte and 24 + length as another. Up to 231 bytes of
			// paramData keeps 24 + 231 = 255 within a byte.
			length = paramData.Length;
			this.paramData = paramData;
		}
		#endregion Constructors

		public byte[] ToArray()
		{
			var stream = new System.IO.MemoryStream();
			global::ArtNet.IO.ArtNetBinaryWriter writter = new global::ArtNet.IO.ArtNetBinaryWriter(stream);
			WriteData(writter);

			return stream.ToArray();
		}
		// 0  'A'
		// 1  'r'
		// 2  't'
		// 3  '-'
		// 4  'N'
		// 5  'e'
		// 6  't'
		// 7  0x00...7
		// 8  Opcode OpTodreset...15 OpPollreply
		// 9  Opcode High
		// 10 ProtVerH...17 proto ver
		// 11 ProtVerL...18 proto ver
		// 12 RdmVer...19 version of RDM 1 == RDM standard EPI-29
		// 13 filler...20
		// 14 filler...21
		// 15 filler...22
		// 16 filler...23
		// 17 filler...24
		// 18 filler...25
		// 19 filler...26
		// 20 Net...35 Art-Net to RDM "net"; zero for rdm to artnet direction
		// 21 Address...36 Art-Net to RDM "address"; zero for rdm to artnet direction
		// 22 CommandResponse...37 TOD flush, rdm command; 0 command, 1 flush TOD
		// 23 Address...38 Art-Net to RDM "Port-Address"; zero for rdm to artnet direction
		// 24 RdmPacket Length...53 Length of packet starting at 25
		// 25 Destination UID...55 Art to Rdm - Destination UID of message
		// 26 Destination UID 2...56 Art to Rdm - 
		// 27 Destination UID 3...57 Art to Rdm -
		// 28 Destination UID 4
		// 29 Destination UID 5
		// 30 Destination UID 6
		// 31 Source UID...61 Art to Rdm - Unique Id of transmitting device
		// 32 Source UID 2...62 Art to Rdm - 
		// 33 Source UID 3...63 Art to Rdm - 
		// 34 Source UID 4
		// 35 Source UID 5
		// 36 Source UID 6
		// 37 Transaction Number...67 Incremental by 1
		// 38 Port ID...68 PortID 1 (1 - 32) for universe 1, portID 2 for universe 2, etc.
		// 39 Message count...69
		// 40 sub-device...70 0-511 most devices use 0
		// 41 Command Class...71 Destination response of 21 or < and source command of 20
		// 42 Parameter ID High...72
		// 43 Parameter ID Low...73
		// 44 PD Length...74 0-231
		// 45 PR data...75
		// 46 PR Data
		// 47 PR Data
		// and so on
		// last byte is checksum
		public override void ReadData(global::ArtNet.IO.ArtNetBinaryReader data)
		{
			// This runs from the base constructor after field initializers, so the RdmVer read
			// here replaces the initial 1. Both readers sit on one stream, so their reads continue
			// in order.
			global::ArtNet.IO.ArtNetBinaryReader reader = new global::ArtNet.IO.ArtNetBinaryReader(data.BaseStream);
			base.ReadData(data);
			UIdTotal = reader.ReadNetwork16();
			RdmVer = data.ReadByte();
		}

		/// <summary>
		/// After the 12-byte header every byte goes into one list, so the checksum can be summed
		/// over it before the single write.
		/// </summary>
		public override void WriteData(global::ArtNet.IO.ArtNetBinaryWriter data)
		{
			base.WriteData(data);



			System.Collections.Generic.List<byte> list = new System.Collections.Generic.List<byte>();
			list.Add((byte)this.RdmVer);          //[global::ArtNet.Packets.ArtNetPacket.kid (12)]

			list.Add(0);    //[global::ArtNet.Packets.ArtNetPacket.kid (13)]            
			list.Add(0);    //[global::ArtNet.Packets.ArtNetPacket.kid (14)]
			list.Add(0);    //[global::ArtNet.Packets.ArtNetPacket.kid (15)]
			list.Add(0);    //[global::ArtNet.Packets.ArtNetPacket.kid (16)]
			list.Add(0);    //[global::ArtNet.Packets.ArtNetPacket.kid (17)]
			list.Add(0);    //[global::ArtNet.Packets.ArtNetPacket.kid (18)]
			list.Add(0);    //[global::ArtNet.Packets.ArtNetPacket.kid (19)]
			list.Add((byte)this.Net);       //[global::ArtNet.Packets.ArtNetPacket.kid (20)]
			list.Add((byte)Address);        //[global::ArtNet.Packets.ArtNetPacket.kid (21)]
			list.Add(0);    //[global::ArtNet.Packets.ArtNetPacket.kid (22)]
			list.Add(1);    //[global::ArtNet.Packets.ArtNetPacket.kid (23)]
			list.Add(0); // Packetlength High at Position 40
			// RDM message length is 24 fixed bytes plus the parameter data; for example, 2 data
			// bytes give 26.
			list.Add((byte)(24 + length));  //[global::ArtNet.Packets.ArtNetPacket.kid (24)]
			list.Add(Uid[0]);  //[global::ArtNet.Packets.ArtNetPacket.kid (25)]%
			list.Add(Uid[1]);  //[global::ArtNet.Packets.ArtNetPacket.kid (26)]
			list.Add(Uid[2]);  //[global::ArtNet.Packets.ArtNetPacket.kid (27)]
			list.Add(Uid[3]);  //[global::ArtNet.Packets.ArtNetPacket.kid (28)]
			list.Add(Uid[4]);  //[global::ArtNet.Packets.ArtNetPacket.kid (29)]
			list.Add(Uid[5]);  //[global::ArtNet.Packets.ArtNetPacket.kid (30)]
			// All of sourceUID is written. Any length other than 6 bytes shifts the PID away from
			// offsets 44-45, where it is read on receipt.
			for (int i = 0; i < sourceUID.Length; i++)
			{
				list.Add(sourceUID[i]);//[global::ArtNet.Packets.ArtNetPacket.kid (31)]... OK the source always stays the same, so set it in the class cstr
			}
			// Only the low 8 bits are sent; for example, 257 goes out as 1.
			list.Add((byte)transactionNo);  //[global::ArtNet.Packets.ArtNetPacket.kid (37)] - INCREASE ABOUT by 1... needs changing when sending multiple packets as it must not be 0
											//************************************
											// 0x00 for ACN device (always intended for universe port 1 for ACN)
											// 0x01..0x20 - universe port 1...32 for Art-net device, must be 0x00 if universe ports not supported
											//************************************
			list.Add(0x01);  //[global::ArtNet.Packets.ArtNetPacket.kid (38)] - this represents port 1 of the device
			list.Add(0);    //[global::ArtNet.Packets.ArtNetPacket.kid (39)]
			list.Add(0);    //[global::ArtNet.Packets.ArtNetPacket.kid (40)]
			// Only the low byte of Subdevice is written.
			list.Add((byte)Subdevice);    //[global::ArtNet.Packets.ArtNetPacket.kid (41)]
			list.Add((byte)parameter);    //[global::ArtNet.Packets.ArtNetPacket.kid (42)]
			list.Add(pid[0]);    //[global::ArtNet.Packets.ArtNetPacket.kid (43)]...pid High
			list.Add(pid[1]);    //[global::ArtNet.Packets.ArtNetPacket.kid (44)].... pid Low
			list.Add((byte)length);    //[global::ArtNet.Packets.ArtNetPacket.kid (45)] - length of all data to be sent starting at 45, to max 231
			for (int i = 0; i < paramData.Length; i++)
			{
				list.Add(paramData[i]);//[global::ArtNet.Packets.ArtNetPacket.kid (45)+7]
			}
			byte[] array = list.ToArray();
			// The sum starts at 204 and covers list index 12 (the zero before the length byte)
			// through the last parameter byte. The header and the first 12 list bytes are not
			// included.
			int num = 204;
			for (int j = 12; j < array.Length; j++)
			{
				num += (int)(array[j] & 255);
			}

			// Written high byte first, and bits above 16 are dropped. For example, a sum of
			// 0x10A3F sends 0x0A, 0x3F.
			byte high = (byte)((num >> 8 & 255));
			byte low = (byte)(num & 255);
			list.Add(high);
			list.Add(low);
			data.Write(list.ToArray());
		}
	}
}
