namespace ArtNet.Packets
{
	#region Using Directives

	using ArtNet.Enums;
	using ArtNet.IO;

	#endregion

	/// <summary>
	/// DMX level packet: sequence, physical, universe, length, then the level bytes after the
	/// header.
	/// </summary>
	public class ArtNetDmxPacket : ArtNetPacket
	{
		#region Private Fields

		private byte sequence;
		private byte physical;
		private short universe;
		private byte[] dmxData;

		#endregion Private Fields

		#region Constructors

		public ArtNetDmxPacket() : base(ArtNetOpCodes.Dmx)
		{
		}

		public ArtNetDmxPacket(ArtNetRecieveData data)
			: base(data)
		{
		}

		#endregion Constructors

		#region Public Properties
		/// <summary>
		/// Gets or sets the sequence.
		/// </summary>
		/// <value>
		/// The sequence.
		/// </value>
		public byte Sequence
		{
			get
			{
				return this.sequence;
			}
			set
			{
				this.sequence = value;
			}
		}


		/// <summary>
		/// Gets or sets the physical.
		/// </summary>
		/// <value>
		/// The physical.
		/// </value>
		public byte Physical
		{
			get
			{
				return this.physical;
			}
			set
			{
				this.physical = value;
			}
		}

		/// <summary>
		/// Gets or sets the universe.
		/// </summary>
		/// <value>
		/// The universe.
		/// </value>
		public short Universe
		{
			get
			{
				return this.universe;
			}
			set
			{
				this.universe = value;
			}
		}

		/// <summary>
		/// Gets the length.
		/// </summary>
		/// <value>
		/// The length.
		/// </value>
		public short Length
		{
			get
			{
				// No data counts as length 0.
				if (this.dmxData == null)
				{
					return 0;
				}

				return (short)this.dmxData.Length;
			}
		}

		/// <summary>
		/// Gets or sets the dmx data.
		/// </summary>
		/// <value>
		/// The dmx data.
		/// </value>
		public byte[] DmxData
		{
			get
			{
				return this.dmxData;
			}
			set
			{
				this.dmxData = value;
			}
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Universe uses the plain 16-bit read and write, while length uses network order. Change
		/// both sides together, or the universe is read with its bytes swapped.
		/// </summary>
		public override void ReadData(ArtNetBinaryReader data)
		{
			base.ReadData(data);
			this.Sequence = data.ReadByte();
			this.Physical = data.ReadByte();
			this.Universe = data.ReadInt16();
			var length = data.ReadNetwork16();
			// Reads as many bytes as the length field states, not however many remain in the
			// packet.
			this.DmxData = data.ReadBytes(length);
		}

		public override void WriteData(ArtNetBinaryWriter data)
		{
			base.WriteData(data);

			data.Write(this.Sequence);				   // Sequence
			data.Write(this.Physical);				   // Physical
			data.Write(this.Universe);				   // Universe
			// Length is taken from DmxData, so the length field always matches the bytes written
			// next.
			data.WriteNetwork(this.Length);			   // Length
			data.Write(this.DmxData);				   // DMX Data
		}
		#endregion Public Methods
	}
}
