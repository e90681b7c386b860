/*
 * Builds and parses a packet that carries a network byte, a command and an address after the
 * shared header, with nine zero bytes between them, so the three fields sit at offsets 21, 22 and
 * 23.
 */
using System;

namespace ArtNet.Packets
{
	using ArtNet.Enums;
	using ArtNet.IO;
	using System.IO;

	public class ArtTodControlPacket : ArtNetPacket
	{
		#region Public Constructors

		public ArtTodControlPacket()
			: base(ArtNetOpCodes.TodControl)
		{
		}

		public ArtTodControlPacket(ArtNetRecieveData data)
			: base(data)
		{
		}

		#endregion Public Constructors

		#region Public Properties

		public Byte Net { get; set; }
		public ArtTodControlCommand Command { get; set; }
		public Byte Address { get; set; }

		#endregion Public Properties

		#region Public Methods

		public override void ReadData(ArtNetBinaryReader data)
		{
			base.ReadData(data);

			// Skips the nine padding bytes without checking them, matching the nine zeros that
			// WriteData emits.
			data.BaseStream.Seek(9, SeekOrigin.Current);
			this.Net = data.ReadByte();
			this.Command = (ArtTodControlCommand)data.ReadByte();
			this.Address = data.ReadByte();
		}

		public override void WriteData(ArtNetBinaryWriter data)
		{
			base.WriteData(data);

			data.Write(new byte[9]);
			data.Write(this.Net);
			data.Write((byte)this.Command);
			data.Write(this.Address);
		}

		#endregion Public Methods
	}

}
