/*
 * Builds and parses a packet that holds RDM device UIDs after the shared header. The layout is a
 * version byte, a port byte, seven padding bytes, net, command, universe, a two-byte total, a
 * block count, a count byte and then six-byte UIDs from offset 28. ReadData and WriteData walk
 * this layout in the same order. The receive constructor also inspects up to four raw UIDs in the
 * buffer and uses their third and fourth bytes to fill one of four descriptor properties with a
 * display name and, for some models, an output port count.
 */
using ArtNet.IO;
using ArtNet.Rdm;
using garteNex.Enums;
using garteNex.Managers;
using System;
using System.Collections.Generic;

namespace ArtNet.Packets
{
	#region Using Directives

	#endregion

	public class ArtTodDataPacket : ArtNetPacket
	{
		private DriverType driverType;
		private DriverManager driverManager;

		#region Public Constructors

		/// <summary>
		/// Devices starts empty so WriteData can emit a count of zero; WriteData reads
		/// Devices.Count and would fail if it were null.
		/// </summary>
		public ArtTodDataPacket()
			: base(ArtNet.Enums.ArtNetOpCodes.TodData)
		{
			this.RdmVersion = 1;
			this.Devices = new List<UId>();
			if (driverManager == null)
				driverManager = DriverManager.GetInstance();
		}

		/// <summary>
		/// The base constructor calls the overridden ReadData before this body runs, so Port, Net,
		/// Devices and the rest are already filled from the buffer when the UID scan below starts.
		/// </summary>
		public ArtTodDataPacket(ArtNetRecieveData data)
			: base(data)
		{
			if (driverManager == null)
				driverManager = DriverManager.GetInstance();
			int i = 0;
			// Scans at most four UIDs of six bytes each, starting at offset 28. The bound i * 6 +
			// 33 < length keeps the last byte in range, e.g. UID 0 needs a buffer of at least 34
			// bytes and UID 3 at least 52.
			while (i < 4 && data.buffer != null && i * 6 + 28 + 5 < data.buffer.Length)
			{
				byte[] buffer = new byte[] { data.buffer[i * 6 + 28], data.buffer[i * 6 + 28 + 1],
					data.buffer[i * 6 + 28 + 2], data.buffer[i * 6 + 28 + 3], data.buffer[i * 6 + 28 + 4],
					data.buffer[i * 6 + 28 + 5] };
				// The third UID byte picks the branch. For 252 to 255 the fourth byte then picks
				// the model, and unmatched values leave every descriptor untouched.
				var manufacturerString = buffer[2];

				switch (manufacturerString)
				{
					case 235:
                        {
							break;
						}
					case 236:
                        {
							// Each match overwrites the same property, so when several scanned
							// UIDs match, the last one in the buffer wins.
							occPH = new OccPH("Sensor Hub- OCC", buffer);
							break;
						}
					case 237:
                        {
							mpdPH = new MpdPH("Sensor Hub- MPD", buffer);
							break;
						}
					case 234:
                        {
							mpaPH = new MpaPH("Sensor Hub- MPA", buffer);
							break;
						}
					case 252:
						{
							switch (buffer[3])
							{
								case 18:
									{
										// OutputPortCount is set only for some models; for the
										// rest it keeps whatever value the DevicePH constructor
										// gives.
										devicePH = new DevicePH("Force 12", buffer, driverType);
										devicePH.OutputPortCount = 12;
										break;
									}
								case 22:
									{
										// Thor models pass DriverType.ConstantVoltage explicitly,
										// while most other models pass the driverType field.
										devicePH = new DevicePH("Thor 16", buffer, DriverType.ConstantVoltage);
										devicePH.OutputPortCount = 16;
										break;
									}
								case 36:
									{
										devicePH = new DevicePH("Force 24", buffer, driverType);
										devicePH.OutputPortCount = 24;
										break;
									}
								case 49:
									{
										devicePH = new DevicePH("Uno CC", buffer, driverType);
										break;
									}
								case 50:
									{
										devicePH = new DevicePH("White Knight 32", buffer, driverType);
										devicePH.OutputPortCount = 32;
										break;
									}
								case 54:
									{
										devicePH = new DevicePH("Thor 36", buffer, DriverType.ConstantVoltage);
										devicePH.OutputPortCount = 36;
										break;
									}
								case 64:
									{
										devicePH = new DevicePH("Quattro CVL", buffer, driverType);
										break;
									}
								case 66:
									{
										devicePH = new DevicePH("Duo CV", buffer, driverType);
										break;
									}
								case 68:
									{
										devicePH = new DevicePH("Quattro CV", buffer, driverType);
										break;
									}
								case 70:
									{
										devicePH = new DevicePH("White Knight 36", buffer, driverType);
										devicePH.OutputPortCount = 36;
										break;
									}
								case 76:
									{
										devicePH = new DevicePH("Lumicolour", buffer, driverType);
										break;
									}
								case 81:
									{
										devicePH = new DevicePH("Uno CCL", buffer, driverType);
										break;
									}
								case 34:
									{
										devicePH = new DevicePH("Duo CC", buffer, driverType);
										break;
									}
								case 48:
									{
										devicePH = new DevicePH("Quattro CCL", buffer, driverType);
										break;
									}
								case 52:
									{
										devicePH = new DevicePH("Quattro CC", buffer, driverType);
										break;
									}
								case 65:
									{
										devicePH = new DevicePH("Uno CV", buffer, driverType);
										break;
									}
								case 195:
									{
										devicePH = new DevicePH("Contoso", buffer, driverType);
										break;
									}
								case 4:
									{
										devicePH = new DevicePH("Quad 120W", buffer, driverType);
										break;
									}
								case 8:
									{
										devicePH = new DevicePH("Thor 8", buffer, DriverType.ConstantVoltage);
										devicePH.OutputPortCount = 8;
										break;
									}
                                default:
                                    {
										break;
                                    }
                            }
							break;
						}
					case 253:
						{
							switch (buffer[3])
							{
								case 18:
									{
										devicePH = new DevicePH("White Knight 12", buffer, driverType);
										devicePH.OutputPortCount = 12;
										break;
									}
								case 22:
									{
										devicePH = new DevicePH("Thor 16 Silent 500W AC", buffer, DriverType.ConstantVoltage);
										devicePH.OutputPortCount = 16;
										break;
									}
								case 36:
									{
										devicePH = new DevicePH("White Knight 24", buffer, driverType);
										devicePH.OutputPortCount = 24;
										break;
									}
								case 72:
									{
										devicePH = new DevicePH("White Knight 48", buffer, driverType);
										devicePH.OutputPortCount = 48;
										break;
									}
								case 54:
									{
										devicePH = new DevicePH("White Knight 36 - 1600W", buffer, driverType);
										devicePH.OutputPortCount = 36;
										break;
									}
                                default:
                                    {
										break;
                                    }

							}
							break;
						}
					case 254:
						{
							switch (buffer[3])
							{
								case 36:
									{
										devicePH = new DevicePH("White Knight 24 Emergency", buffer, driverType);
										devicePH.OutputPortCount = 24;
										break;
									}
								case 72:
									{
										devicePH = new DevicePH("White Knight 48 DC", buffer, driverType);
										devicePH.OutputPortCount = 48;
										break;
									}
                                default:
                                    {
										break;
                                    }
                            }
							break;
						}
					case 255:
						{
							switch (buffer[3])
							{
								case 36:
									{
										// These models and the top-level case 68 use the
										// constructor without a driver type.
										devicePH = new DevicePH("Sentinel 24", buffer);
										break;
									}
								case 64:
									{
										devicePH = new DevicePH("Sensor Node", buffer);
										break;
									}
                                default:
                                    {
										break;
                                    }
                            }
							break;
						}
					case 68:
						{
							devicePH = new DevicePH("DALI +", buffer);
							break;
						}
					default:
                        {
							break;
                        }
				}
				i++;
			}
		}
		public byte RdmVersion { get; set; }

		#endregion Public Constructors

		#region Public Properties
		public byte Port { get; set; }

		/// <summary>
		/// the network this node is associated with
		/// as per ArtNet.Packets.ArtPollReplyPacket.Net
		/// </summary>
		public byte Net { get; set; }

		/// <summary>
		/// command class
		///<para/> 00 - command processed OK
		///<para/> 01 - tod updated
		///<para/> 02 - max size reached
		///<para/> 03 - tod still incoming
		///<para/> 04-0E - reserved
		///<para/> 0F - bad command received
		/// </summary>
		public byte Command { get; set; }

		/// <summary>
		/// the address of the node
		///<para/> as per ArtNet.Packets.ArtPollReplyPacket.Address> 9:0
		/// </summary>
		public byte Universe { get; set; }
		/// <summary>
		/// UIdTotal is written and read as a network-order 16-bit value at offsets 24-25.
		/// </summary>
		public short UIdTotal { get; set; }
		public byte BlockCount { get; set; }
		/// <summary>
		/// Holds the UIDs carried by this packet only; their number goes into the single count byte
		/// at offset 27.
		/// </summary>
		public List<ArtNet.Rdm.UId> Devices { get; set; }                       


		/// <summary>
		/// These are get-only, so only the receive constructor sets them; they stay null when no
		/// scanned UID matches.
		/// </summary>
		public OccPH occPH { get; }
		public MpdPH mpdPH { get; }
		public MpaPH mpaPH { get; }
		public DevicePH devicePH { get; }

		#endregion Public Properties

		#region Public Methods
        public override void ReadData(ArtNetBinaryReader data)
        {
			// A second reader wraps the same stream, so a read through either one advances the
			// same position. UIdTotal and the UIDs are read through it, and the single bytes
			// through data.
			ArtNetBinaryReader reader = new ArtNetBinaryReader(data.BaseStream);
			base.ReadData(data);
			RdmVersion = data.ReadByte();
			Port = data.ReadByte();
			// Skips offsets 14-20, the seven bytes that WriteData fills with zeros.
			data.BaseStream.Seek(7, System.IO.SeekOrigin.Current);
			Net = data.ReadByte();
			Command = data.ReadByte();
			Universe = data.ReadByte();
			UIdTotal = reader.ReadNetwork16();
			BlockCount = data.ReadByte();
			Devices = new List<ArtNet.Rdm.UId>();
			// The count byte, not UIdTotal or BlockCount, decides how many six-byte UIDs are read,
			// from 0 to 255.
			int num = (int)data.ReadByte();
			for (int i = 0; i < num; i++)
			{
				Devices.Add(reader.ReadUId());
			}
		}

		public override void WriteData(ArtNetBinaryWriter data)
		{
			base.WriteData(data);
			// writer wraps the same stream as data, so the network-order total and the UIDs land
			// between the single bytes written through data.
			ArtNetBinaryWriter writer = new ArtNetBinaryWriter(data.BaseStream);
			data.Write(RdmVersion);                 //[ArtNet.Packets.ArtNetPacket.kid (12)]
			data.Write(this.Port);                  //[ArtNet.Packets.ArtNetPacket.kid (13)]            
			data.Write(new byte[7]);                //[ArtNet.Packets.ArtNetPacket.kid (14-20)]
			data.Write(this.Net);                   //[ArtNet.Packets.ArtNetPacket.kid (21)]
			data.Write(Command);                    //[ArtNet.Packets.ArtNetPacket.kid (22)]
			data.Write(Universe);                   //[ArtNet.Packets.ArtNetPacket.kid (23)]
			writer.WriteNetwork(UIdTotal);      //[ArtNet.Packets.ArtNetPacket.kid (24-25)]
			data.Write(BlockCount);                 //[ArtNet.Packets.ArtNetPacket.kid (26)]
			// Only the low eight bits of the count are written; ReadData reads back exactly this
			// many UIDs.
			data.Write((Byte)this.Devices.Count);   //[ArtNet.Packets.ArtNetPacket.kid (27)]
			foreach (Rdm.UId uId in this.Devices)
			{
				// Each UID adds six bytes, so n devices end at offset 27 + 6n; e.g. two devices
				// fill offsets 28-39.
				writer.Write(uId);                                  //[ArtNet.Packets.ArtNetPacket.kid (28 -> 27+6n)]
			}
		}
		#endregion Public Methods
	}


}
