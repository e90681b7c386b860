using ArtNet.IO;
using ArtNet.Rdm;
using System;

namespace ArtNet.Packets
{
	#region Using Directives

	using ArtNet.Enums;
	using System;
	using System.IO;

	#endregion

	/// <summary>
	/// Common header: an 8-byte protocol string, a 16-bit opcode, then a 16-bit version except on
	/// PollReply. Subclasses read and write their own fields after calling the base.
	/// </summary>
	public class ArtNetPacket
	{
		#region Private Fields

		private ArtNetOpCodes opCode;
		private string protocol = "Art-Net";
		private short version = 14;
		public byte[] Uid { get; set; }

		public ushort Subdevice { get; set; }
		public ushort pIDInt { get; set; }

		#endregion Private Fields

		#region Constructors

		public ArtNetPacket(ArtNetOpCodes opCode)
		{
			this.OpCode = opCode;
		}

		/// <summary>
		/// Calls the virtual ReadData, so a subclass override runs before the subclass constructor
		/// body. A null buffer throws from MemoryStream.
		/// </summary>
		public ArtNetPacket(ArtNetRecieveData data)
		{
			ArtNetBinaryReader binaryReader = new ArtNetBinaryReader(new MemoryStream(data.buffer));
			this.ReadData(binaryReader);
		}

		#endregion Constructors

		#region Public Properties

		public string Protocol
		{
			get
			{
				return this.protocol;
			}
			protected set
			{
				// Cut to the 8-character width of the protocol field.
				if (value.Length > 8)
				{
					this.protocol = value.Substring(0, 8);
				}
				else
				{
					this.protocol = value;
				}
			}
		}

		/// <summary>
		/// the source PID
		/// <para/>This is represented in 2 bytes where the Manufacturer ID is the high byte and specific device type is the low byte
		/// <para/>To parse one of Artnets top level PID it must use the top byte only
		/// </summary>
		public byte[] pID { get; set; }

		/// <summary>
		/// Gets or sets the version.
		/// </summary>
		/// <value>
		/// The version.
		/// </value>
		public short Version
		{
			get
			{
				return this.version;
			}
			protected set
			{
				this.version = value;
			}
		}

		#endregion Public Properties

		/// <summary>
		/// Gets the op code.
		/// </summary>
		/// <value>
		/// The op code.
		/// </value>
		public virtual ArtNetOpCodes OpCode
		{
			get { return this.opCode; }
			protected set { this.opCode = value; }
		}

		#region Public Methods
		public virtual void ReadData(ArtNetBinaryReader data)
		{
			this.Protocol = data.ReadNetworkString(8);
			this.OpCode = (ArtNetOpCodes)data.ReadNetwork16();
			// PollReply carries no version after the opcode, so its fields start 2 bytes earlier.
			if (this.OpCode != ArtNetOpCodes.PollReply)
			{
				this.Version = data.ReadNetwork16();
			}
		}
		public byte[] ToArray()
		{
			var stream = new MemoryStream();
			var writter = new ArtNetBinaryWriter(stream);
			WriteData(writter);

			return stream.ToArray();
		}
		public virtual void WriteData(ArtNetBinaryWriter data)
		{
			data.WriteNetwork(Protocol, 8);
			data.WriteNetwork((Int16)this.OpCode);
			if (this.OpCode != ArtNetOpCodes.PollReply)
			{
				data.WriteNetwork(this.Version);
			}
		}

		/// <summary>
		/// Returns null for any opcode not listed, so callers must check.
		/// </summary>
		public static ArtNetPacket Create(ArtNetRecieveData data)
		{
			switch ((ArtNetOpCodes)data.OpCode)
			{
				case ArtNetOpCodes.Poll:
					return new ArtPollPacket(data);
				case ArtNetOpCodes.PollReply:
					return new ArtPollReplyPacket(data);
				case ArtNetOpCodes.Dmx:
					return new ArtNetDmxPacket(data);
				case ArtNetOpCodes.TodRequest:
					return new ArtTodRequestPacket(data);
				case ArtNetOpCodes.TodData:
					return new ArtTodDataPacket(data);
				case ArtNetOpCodes.TodControl:
					return new ArtTodControlPacket(data);
				case ArtNetOpCodes.Rdm:
					return new syvaLor.ArtNet.Packets.ArtRdmPacket(data);
				case ArtNetOpCodes.RdmSub:
					return new syvaLor.ArtNet.Packets.ArtRdmSub(data);
				default:
					return null;
			}
		}

		#endregion Public Methods
	}
}
