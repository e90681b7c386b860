using System;

namespace ArtNet.Packets
{
	#region Using Directives

	using ArtNet.Enums;
	using ArtNet.IO;

	#endregion

	/// <summary>
	/// Art-Net poll packet.
	/// </summary>
	public class ArtPollPacket : ArtNetPacket
	{
		#region Private Fields

		private byte talkToMe;

		#endregion Private Fields

		#region Public Constructors

		public ArtPollPacket() : base(ArtNetOpCodes.Poll)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtPollPacket"/> class.
		/// </summary>
		/// <param name="data">The data.</param>
		public ArtPollPacket(ArtNetRecieveData data) : base(data)
		{
		}

		#endregion Public Constructors

		#region Public Properties

		/// <summary>
		/// Talk to me flags
		/// </summary>
		public byte TalkToMe
		{
			get
			{
				return this.talkToMe;
			}
			set
			{
				this.talkToMe = value;
			}
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Reads the data.
		/// </summary>
		/// <param name="data">The data.</param>
		public override void ReadData(ArtNetBinaryReader data)
		{
			base.ReadData(data);

			// Only the flags byte is read; the priority byte that WriteData adds after it is not
			// parsed.
			this.TalkToMe = data.ReadByte();
		}

		/// <summary>
		/// Writes the data.
		/// </summary>
		/// <param name="data">The data.</param>
		public override void WriteData(ArtNetBinaryWriter data)
		{
			base.WriteData(data);

			// The flags byte is followed by a priority byte of 0, so a written poll is one byte
			// longer than what ReadData consumes.
			data.Write(this.TalkToMe);
			// Diagnostics Priority (not used so Low by default)
			data.Write((Byte)0);
		}

		#endregion Public Methods
	}
}
