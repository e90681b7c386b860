/*
 * A singleton that tracks outgoing Art-Net packets until a reply arrives, and holds the
 * descriptors for the driver's light output channels. Callers register each sent packet with
 * SentPacket. ReceivedPacket flags every pending entry whose subdevice, UID bytes and PID match
 * the reply. A static 3-second timer resends each unflagged entry. The channel methods find
 * descriptors by ChannelNo in LightOutputs, which only exists after SetLightValues has run.
 */
using ArtNet.Packets;
using ArtNet.Sockets;
using garteNex.Enums;
using garteNex.Events;
using garteNex.Models;
using System;
using System.Linq;
using System.Timers;
using Xamarin.Forms;

namespace garteNex.Managers
{
    public class StaticInformation
    {
        private static StaticInformation instance;

        /// <summary>
        /// Entries are only flagged as received here; none are ever removed. GetInstance replaces
        /// this collection on every call.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<SentPacket> Packets { get; private set; }

        public static System.Net.IPAddress DriverIP { get; private set; }
        public System.Collections.ObjectModel.ObservableCollection<ChannelDescr> LightOutputs { get; set; }

        private static Timer timer;
        private static ArtNetManager artnetManager;
        private static ArtNetSocket socket;

        /// <summary>
        /// The timer starts at construction with AutoReset on, so Elapsed fires every 3000 ms on a
        /// thread-pool thread.
        /// </summary>
        private StaticInformation()
        {
            artnetManager = ArtNetManager.GetInstance();

            timer = new Timer(3000);
            timer.Enabled = true;
            timer.Elapsed += Timer_Elapsed;
        }

        /// <summary>
        /// The new empty Packets collection is assigned even when an instance already exists, so
        /// every call drops all pending entries.
        /// </summary>
        public static StaticInformation GetInstance()
        {
            Packets = new System.Collections.ObjectModel.ObservableCollection<SentPacket>();
            if (instance == null)
            {
                instance = new StaticInformation();
            }

            return instance;
        }

        /// <summary>
        /// Returns the instance without creating it or resetting Packets. It is null until
        /// GetInstance has been called.
        /// </summary>
        public static StaticInformation GetInstance2()
        {
            return instance;
        }

        public void SentPacket(SentPacket sentPacket)
        {
            Packets.Add(sentPacket);
        }

        public void ReceivedPacket(ArtNetPacket RecPacket)
        {
            
            // Stop prevents a new tick during the scan, but a resend round already awaiting keeps
            // running. Start restarts the full 3-second interval.
            timer.Stop();
            for (int i = 0; i < Packets.Count; i++)
            {
                var pack = Packets[i];
                // All matching unflagged entries are marked, so duplicates are all marked
                // together. The reply's pIDInt is compared with the stored ushort Pid.
                if (pack != null && pack.Subdevice == RecPacket.Subdevice && pack.Uid.SequenceEqual(RecPacket.Uid) && pack.Pid == RecPacket.pIDInt && !pack.Received)
                {
                    pack.Received = true;
                }
            }
            
            timer.Start();
        }

        /// <summary>
        /// This method will set outputs light values.
        /// </summary>
        public void SetLightValues()
        {
            // Needs artnetManager.currentDriver to be set.
            int numberOfOutputs = artnetManager.currentDriver.devicePH.OutputPortCount;

            // Replaces the list with one NotSelected descriptor per output port, numbered from 1.
            // Example: 4 ports give channels 1 to 4. Zero ports give an empty list.
            LightOutputs = new System.Collections.ObjectModel.ObservableCollection<ChannelDescr>();

            for (int i = 1; i <= numberOfOutputs; i++)
            {
                ChannelDescr chdescr = new ChannelDescr() { ChannelNo = i, Status = ChannelStatus.NotSelected }; ;
                LightOutputs.Add(chdescr);
            }
        }

        /// <summary>
        /// Resends each pending packet through its own socket to its stored driver address.
        /// </summary>
        private async static void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (Packets.Count == 0)
                return;
            try
            {
                 for (int i = 0; i < Packets.Count; i++)
                {
                    var packet = Packets[i];
                    // SendCount is raised after every resend, so an entry that starts at 0 and
                    // never gets a reply is sent on six ticks and then skipped. An entry that
                    // starts at 6 or more is never resent.
                    if (packet != null && !packet.Received && packet.SendCount< 6)
                    {
                    packet.ArtNet.SendFromSI(packet.Packet, packet.DriverIP);
                    packet.SendCount++;
                    // The 130 ms pause follows each send, so a round with n pending packets takes
                    // about n × 130 ms. The timer keeps ticking every 3 s whatever the round
                    // length. Any exception ends the current round without reaching a caller; the
                    // next tick tries again.
                    await System.Threading.Tasks.Task.Delay(130);
                } 
                    
                } 
            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// Marks every descriptor with this channel number as InUse and makes its background
        /// transparent. An unknown channel changes nothing, and LightOutputs must already exist.
        /// </summary>
        internal void SetChInUse(int channel)
        {
            for (int i = 0; i < LightOutputs.Count; i++)
            {
                var chDescr = LightOutputs[i];
                if (chDescr.ChannelNo == channel)
                {
                    chDescr.Status = ChannelStatus.InUse;
                    chDescr.BackgroundClr = Color.Transparent;
                }
            }
        }

        /// <summary>
        /// Passes the device type and number to every descriptor whose ChannelNo matches. Its
        /// effect is defined in ChannelDescr.Selected.
        /// </summary>
        public void SetChSelected(int channel, DeviceType deviceType, int ChNo)
        {
            for (int i = 0; i < LightOutputs.Count; i++)
            {
                var chDescr = LightOutputs[i];
                if (chDescr.ChannelNo == channel)
                {
                    chDescr.Selected(deviceType, ChNo);
                }
            }
        }

        /// <summary>
        /// Calls Available with the channel number on every matching descriptor.
        /// </summary>
        public void SetAvailable(int channel)
        {
            for (int i = 0; i < LightOutputs.Count; i++)
            {
                var chDescr = LightOutputs[i];
                if (chDescr.ChannelNo == channel)
                {
                    chDescr.Available(channel);
                }
            }
        }
    }

    /// <summary>
    /// One tracked outgoing packet. Subdevice, Uid and Pid are the keys that replies are matched
    /// on. Received stops resends. SendCount caps them. ArtNet and DriverIP say where each resend
    /// goes.
    /// </summary>
    public class SentPacket
    {
        public int Subdevice { get; set; }
        public ushort Pid { get; set; }
        public bool Received { get; set; }
        public ArtNetPacket Packet { get; set; }
        public int SendCount { get; set; }
        public byte[] Uid { get; internal set; }
        public ArtNetSocket ArtNet { get; set; }
        public System.Net.IPAddress DriverIP { get; set; }
    }
}
