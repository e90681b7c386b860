/*
 * Talks to lighting drivers over Art-Net. It finds drivers on each local network, sends RDM GET
 * and SET requests built from a two-byte PID, pushes DMX level frames, and turns replies into
 * model and view-model state. A single shared instance keeps the selected driver in currentDriver,
 * and most send methods read that driver's UID, socket and IP, so it must be set first. Replies
 * arrive on socket threads through Artnet_NewPacket. ReceivedPacket then switches on the PID on
 * the main thread and fills whichever driver, settings model or page view model an earlier request
 * stored. PacketReceivedCount counts 44 distinct reply kinds before reconfiguration starts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using ArtNet.Packets;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Pages;
using syvaLor.ArtNet.Packets;
using System.Net;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using System.Threading;
using garteNex.Views;
using garteNex.Enums;
using ArtNet.IO;
using ArtNet.Sockets;
using garteNex.Models;
using garteNex.Sockets;

namespace garteNex.Managers
{
    /// <summary>
    /// Raises PropertyChanged so pages can bind to the manager. The list and array properties
    /// notify only when the whole object is replaced through a setter. Adding items to them, as
    /// SendConfig does with RDMReplyList, raises nothing.
    /// </summary>
    public class ArtNetManager : INotifyPropertyChanged
    {
        static int portAddr;
        /// <summary>
        /// Transaction number shared by every packet this manager builds. Each constructor call
        /// reads it and then increments it. GetGroupConfiguration alone advances it by 37.
        /// </summary>
        static int transaction = 0;
        byte[] driversIPAdress;
        /// <summary>
        /// Backing field for the lazily created shared instance returned by GetInstance.
        /// </summary>
        private static ArtNetManager instance;
        /// <summary>
        /// Set from StaticInformation.GetInstance by GetStaticInformation, or by the first TodData
        /// or Rdm packet if it is still null. ReceivedPacket forwards every handled reply to it, so
        /// it must be assigned before any RDM reply is processed.
        /// </summary>
        StaticInformation staticInformation;
        /// <summary>
        /// Counts PID 0x0201 replies. When it reaches NumberOfChannels it resets to 0 and reports
        /// that the light values are complete.
        /// </summary>
        int lightCount;
        ArtPollPacket artPoll;
        ArtRdmPacket rdmPackage;
        Driver driver;
        private byte[] _dmxData = new byte[511];
        private byte thisPid;
        /// <summary>
        /// Channel count of the current driver, taken from byte 27 of the 0x00F0 reply.
        /// GetCurrentValues uses it as its loop bound, and the light and constant-value counters
        /// use it as their finish line. It stays 0 until that reply arrives, so GetCurrentValues
        /// sends nothing before then.
        /// </summary>
        int NumberOfChannels;
        /// <summary>
        /// View model captured by GetGroupNames. The group label handlers 0x8527–0x852A write
        /// titles into it, so GetGroupNames must run before those replies arrive.
        /// </summary>
        garteNex.ViewModels.DriverOptionPageViewModel driverOptionPageViewModel;
        /// <summary>
        /// View model told about each finished reply set through ReceivedMessage. It is assigned
        /// outside this class, and any handler that calls it fails silently (the exception is
        /// caught) while it is unset.
        /// </summary>
        internal garteNex.ViewModels.DriverInfoReceivePopupViewModel DriverInfoReceiveVM;
        /// <summary>
        /// Low bytes of the PIDs of every RDM reply received, added on the main thread.
        /// CheckReceive matches the entries of RDMReplyList against it, and ClearRDMReplyList
        /// empties it.
        /// </summary>
        ObservableCollection<byte> foundPids = new ObservableCollection<byte>();
        /// <summary>
        /// Counts 0x8170 GET replies. Once it equals NumberOfChannels it resets and the constant
        /// values are reported.
        /// </summary>
        int constantValueCount;
        /// <summary>
        /// Counts group label GET replies across PIDs 0x8527–0x852A. The label-complete message
        /// fires after the fourth.
        /// </summary>
        int groupLabelCount;
        /// <summary>
        /// Distinct reply ids collected by PacketReceivedCount. Ids 0–36 come from the task PIDs
        /// and 38–44 from the other replies, for 44 in total. This class never clears it or resets
        /// FinishedGroupReceive.
        /// </summary>
        public List<int> GroupPackets = new List<int>();
        /// <summary>
        /// Latch that lets the group-configuration completion in PacketReceivedCount run only once.
        /// It stays true after that.
        /// </summary>
        public bool FinishedGroupReceive;
        /// <summary>
        /// Drivers found during discovery, with one entry per device UID. Lookups by source IP in
        /// the reply handlers go through this list.
        /// </summary>
        private UIObjects.DriverList _driverUIs = new UIObjects.DriverList();
        /// <summary>
        /// One ArtNetSocket per local address that has been opened. DiscoverNetworkDevices compares
        /// each address against this list, so a repeated search reuses a socket instead of opening
        /// a second one.
        /// </summary>
        private List<ArtNetSocket> ArtnetList = new List<ArtNetSocket>();
        /// <summary>
        /// Number of discovery workers whose ClosePopup has run. When it equals
        /// Addresses.IPsets.Count, the search label shows completion and the counter goes back to
        /// 0.
        /// </summary>
        int finishedThreads;
        /// <summary>
        /// Discovery worker threads in start order. Each worker receives its own index here as
        /// threadNo, which ClosePopup uses to find and join it.
        /// </summary>
        private ObservableCollection<Thread> threads = new ObservableCollection<Thread>();
        /// <summary>
        /// Parallel to threads, with one flag per worker. ClosePopup sets a worker's flag to true
        /// when it handles that worker.
        /// </summary>
        private ObservableCollection<bool> joinedThreads = new ObservableCollection<bool>();
        /// <summary>
        /// Settings model captured by GetDriverSettings. The 0x0082, 0x8103, 0x810D, 0x81E0 and
        /// 0x81E4 reply handlers write into it. Except for the label handler they do not check for
        /// null, so GetDriverSettings must run first.
        /// </summary>
        garteNex.Models.PreDriverSettingsModel PreDriverSettingsModel;

        private Driver _currentDriver;
        /// <summary>
        /// Driver that almost every request and reply handler works on. The reply handlers read it
        /// when the reply is processed, not when the request was sent, so replies that arrive after
        /// a switch update the newly selected driver.
        /// </summary>
        public Driver currentDriver
        {
            get => _currentDriver;
            set
            {
                // Equals here uses whatever equality Driver defines, so setting the same driver
                // again raises no change notification.
                if (Equals(_currentDriver, value))
                {
                    return;
                }
                _currentDriver = value;
                OnPropertyChanged(nameof(currentDriver));
            }
        }

        /// <summary>
        /// Names passed to SetGroupName, indexed group minus one. They are applied to the UI and to
        /// currentDriver.GroupNames only when the driver answers the SET for 0x8527–0x852A.
        /// </summary>
        string[] tempGroupName = new string[4];
        /// <summary>
        /// Last amount and channel sent by ChangeConstantValue for a constant-current driver. The
        /// 0x8170 SET reply writes this pair into ConstantValues.
        /// </summary>
        int CurrentChangeAmount;
        ushort CurrentChangeChannel;
        /// <summary>
        /// Last amount sent for a constant-voltage driver. The 0x8173 SET reply stores it divided
        /// by 10.
        /// </summary>
        int VoltageChangeAmount;
        /// <summary>
        /// Day sent by ChangeSelectedDay, applied to currentDriver.SelectedDay when the 0x81EE SET
        /// reply arrives.
        /// </summary>
        int temporaryDaySet;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copies the delegate into a local first, so a handler removed on another thread
            // between the null check and the call cannot lead to a null invocation.
            var changed = PropertyChanged;
            if (changed != null)
            {
                changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public List<ArtNetPacket> rdmPacketList
        {
            get => _rdmPacketList;
            set
            {
                if (Equals(rdmPacketList, value))
                {
                    return;
                }
                _rdmPacketList = value;
                OnPropertyChanged(nameof(rdmPacketList));
            }
        }

        private byte[] _universe;
        public byte[] universe
        {
            get => _universe;
            private set
            {
                if (Equals(universe, value))
                {
                    return;
                }
                _universe = value;
                OnPropertyChanged(nameof(universe));
            }
        }

        /// <summary>
        /// Both values are only readable from outside and are never assigned in this class. Every
        /// packet built here therefore carries 0 for these two arguments.
        /// </summary>
        public static int Net { get; private set; }
        public static int SubUni { get; private set; }

        private short _subdevice;
        public short subdevice
        {
            get => _subdevice;
            private set
            {
                if (_subdevice == value)
                    return;

                _subdevice = value;
                OnPropertyChanged(nameof(subdevice));
            }
        }

        private short _actualValue;
        public short actualValue
        {
            get => _actualValue;
            private set
            {
                if (_actualValue == value)
                    return;

                _actualValue = value;
                OnPropertyChanged(nameof(actualValue));
            }
        }

        private TimeSpan _driverTime;
        public TimeSpan driverTime
        {
            get => _driverTime;
            private set
            {
                if (_driverTime.Equals(value))
                    return;

                _driverTime = value;
                OnPropertyChanged(nameof(driverTime));
            }
        }

        /// <summary>
        /// Six bytes passed as the source UID in every RDM packet built by this manager.
        /// </summary>
        private byte[] _SourceUID = new byte[] { 0x49, 0x53, 0x49, 0x4D, 0x00, 0x00 };
        public byte[] SourceUID
        {
            get => _SourceUID;
            private set
            {
                if (Equals(SourceUID, value))
                {
                    return;
                }
                _SourceUID = value;
                OnPropertyChanged(nameof(SourceUID));
            }
        }

        /// <summary>
        /// Read-only view of _driverUIs. Callers can change the list's contents but cannot replace
        /// the list itself.
        /// </summary>
        public UIObjects.DriverList driverUIs
        {
            get => _driverUIs;
        }

        private IPAddress localIP;
        public IPAddress LocalIP
        {
            get => localIP;
            private set
            {
                if (Equals(localIP, value))
                {
                    return;
                }
                localIP = value;
                OnPropertyChanged(nameof(LocalIP));
            }
        }

        private IPAddress localSubNet;
        public IPAddress LocalSubNet
        {
            get => localSubNet;
            private set
            {
                if (Equals(localSubNet, value))
                {
                    return;
                }
                localSubNet = value;
                OnPropertyChanged(nameof(LocalSubNet));
            }
        }

        LocalAddress addresses;
        public LocalAddress Addresses
        {
            get => addresses;
            private set
            {
                if (Equals(addresses, value))
                {
                    return;
                }
                addresses = value;
                OnPropertyChanged(nameof(Addresses));
            }
        }

        /// <summary>
        /// Expected replies added by SendConfig, each with the full two-byte PID it waits for.
        /// CheckReceive marks them confirmed, and ClearRDMReplyList empties the list.
        /// </summary>
        private List<RDMObject> _RDMReplyList = new List<RDMObject>();
        public List<RDMObject> RDMReplyList
        {
            get => _RDMReplyList;
            private set
            {
                if (Equals(RDMReplyList, value))
                {
                    return;
                }
                _RDMReplyList = value;
                OnPropertyChanged(nameof(RDMReplyList));
            }
        }

        private int[] _dmxAddresses;
        public int[] dmxAddresses
        {
            get => _dmxAddresses;
            private set
            {
                if (Equals(dmxAddresses, value))
                {
                    return;
                }
                _dmxAddresses = value;
                OnPropertyChanged(nameof(dmxAddresses));
            }
        }

        private TimeSpan _DriverTime;
        public TimeSpan DriverTime
        {
            get => _DriverTime;
            private set
            {
                if (_DriverTime.Equals(value))
                    return;

                _DriverTime = value;
                OnPropertyChanged(nameof(DriverTime));
            }
        }

        private object _ReceiveTime;
        public object ReceiveTime
        {
            get => _ReceiveTime;
            private set
            {
                if (Equals(_ReceiveTime, value))
                    return;

                _ReceiveTime = value;
                OnPropertyChanged(nameof(ReceiveTime));
            }
        }

        private List<ArtNetPacket> _rdmPacketList = new List<ArtNetPacket>();

        /// <summary>
        /// Creates the instance on first call and returns the same one afterwards. Reply handlers
        /// and other pages reach the shared state through this instance.
        /// </summary>
        public static ArtNetManager GetInstance()
        {
            if (instance == null)
            {
                instance = new ArtNetManager();
            }
            return instance;
        }

        /// <summary>
        /// Private, so GetInstance is the only way to obtain a manager.
        /// </summary>
        private ArtNetManager()
        {
            instance = this;
        }

        /// <summary>
        /// Uses the driver passed in rather than currentDriver, so a driver list entry can be
        /// toggled without selecting it. The new state is not written here. The 0x8120 handler
        /// flips s.Toggled when the driver's SET reply comes back.
        /// </summary>
        public void ChangeStaticEffectToggle(Driver s)
        {
            driver = s;
            // Bytes 129 and 32 form PID 0x8120, with command class 0x30 (SET). The payload is 1
            // when Toggled is currently false and 0 when it is true, so the request asks for the
            // opposite of the shown state.
            ArtRdmPacket rdmPacket = new ArtRdmPacket(s.devicePH.uid, SourceUID, transaction++, 0x30, (byte)129, (byte)32, Net, SubUni, new[] { Convert.ToByte(!s.Toggled) });
            s.artnet.SendTo(s.artnet, rdmPacket, s.IP);

            // A second SET follows on PID 0x8124 with a one-byte payload, sent right after the
            // first on the same socket.
            ArtRdmPacket rdmPacket1 = new ArtRdmPacket(s.devicePH.uid, SourceUID, transaction++, 0x30, (byte)129, (byte)36, Net, SubUni, new[] { (byte)32 });
            s.artnet.SendTo(s.artnet, rdmPacket1, s.IP);
        }

        /// <summary> Change static effects
        /// 
        /// </summary>
        /// Request changes of static values when pressing icons in options file
        public void ChangeStaticEffect(bool Bool)
        {
            // Same pair of SETs as ChangeStaticEffectToggle, but sent to currentDriver with the
            // caller's state instead of the inverse. Bool true sends 1 and false sends 0.
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x30, (byte)129, (byte)32, Net, SubUni, new[] { Convert.ToByte(Bool) });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);

            // The 0x8124 SET follows with the same one-byte payload used by
            // ChangeStaticEffectToggle.
            ArtRdmPacket rdmPacket1 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x30, (byte)129, (byte)36, Net, SubUni, new[] { (byte)32 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket1, currentDriver.IP);
        }

        /// <summary>
        /// The picker value is kept so that the 0x81EE SET reply can apply it. Casting to byte
        /// keeps only the low 8 bits, so 300 would be sent as 44.
        /// </summary>
        public void ChangeSelectedDay(int pickerInteger)
        {
            temporaryDaySet = pickerInteger;
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x30, (byte)129, (byte)238, Net, SubUni, new[] { (byte)pickerInteger });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
        }

        /// <summary>
        /// SET on PID 0x810D, with payload 1 for on and 0 for off. The current state is read back
        /// by GetDriverSettings through the 0x810D GET reply.
        /// </summary>
        public void ChangeDMXDali(bool switchToggle)
        {
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x30, (byte)129, (byte)13, Net, SubUni, new[] { Convert.ToByte(switchToggle) });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
        }

        /// <summary>
        /// SET on PID 0x81E0 with a 0 or 1 payload. The 0x81E0 GET reply later fills
        /// iMuneTimeOutBool.
        /// </summary>
        public void ChangeIMuneTO(bool switchToggle)
        {
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x30, (byte)129, (byte)224, Net, SubUni, new[] { Convert.ToByte(switchToggle) });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
        }

        /// <summary>
        /// SET on PID 0x8103. The value is cast to one byte, so values above 255 wrap, for example
        /// 256 becomes 0.
        /// </summary>
        public void ChangeDMXTimeout(int value)
        {
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x30, (byte)129, (byte)3, Net, SubUni, new[] { (byte)value });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
        }

        /// <summary>
        /// SET on PID 0x0082 with the text as ASCII bytes. Encoding.ASCII replaces characters
        /// outside ASCII with '?'. An empty string sends an empty payload.
        /// </summary>
        public void ChangeDriverLabel(string text)
        {
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x30, (byte)0, (byte)130, Net, SubUni, Encoding.ASCII.GetBytes(text));
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
        }

        /// <summary>
        /// GET on PID 0x0082. The reply is decoded by the 0x0082 case of ReceivedPacket, which
        /// updates the matching driverUIs entry and the settings model.
        /// </summary>
        public void GetDriverLabel()
        {
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0, (byte)130, Net, SubUni, new byte[] { 0 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
        }

        /// <summary> Get the static effect
        /// 
        /// </summary>
        /// Gets the current static effect by requesting pid 0x8120.
        public void GetStaticEffect(Driver driver)
        {
            // GET on PID 0x8120 for the given driver, so it also works on drivers that are not
            // selected. Artnet_NewPacket calls it for every newly reported driver.
            ArtRdmPacket rdmPacket = new ArtRdmPacket(driver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)129, (byte)32, Net, SubUni, new byte[] { 0 });
            driver.artnet.SendTo(driver.artnet, rdmPacket, driver.IP);
        }

        /// <summary> Get all the other driver settings
        /// 
        /// </summary>
        /// Requests the driver settings to be returned
        public void GetDriverSettings(Models.PreDriverSettingsModel PreDriverSettingsModel)
        {
            // The model is stored before any request goes out, so the replies have a target.
            this.PreDriverSettingsModel = PreDriverSettingsModel;
            // Five GETs in a row: 0x0082, 0x8103, 0x81E0, 0x810D and 0x81E4. Each reply fills one
            // field of the model through its own case in ReceivedPacket, in whatever order the
            // replies arrive.
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0, (byte)130, Net, SubUni, new byte[]{ 0 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);

            ArtRdmPacket rdmPacket1 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)129, (byte)3, Net, SubUni, new byte[] { 0 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket1, currentDriver.IP);

            ArtRdmPacket rdmPacket2 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)129, (byte)224, Net, SubUni, new byte[] { 0 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket2, currentDriver.IP);

            ArtRdmPacket rdmPacket3 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)129, (byte)13, Net, SubUni, new byte[] { 0 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket3, currentDriver.IP);

            ArtRdmPacket rdmPacket4 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)129, (byte)228, Net, SubUni, new byte[] { 0 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket4, currentDriver.IP);
        }

        /// <summary> Send IP to driver
        /// 
        /// </summary>
        /// adds the current ip to the driver to allow control of DMX out
        internal void StartArtOsc()
        {
            // SET on PID 0x81E2. The payload is the socket's BroadcastAddress rendered as
            // dotted-decimal text and encoded in ASCII, not as the four raw address bytes.
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x30, (byte)129, (byte)226, Net, SubUni, Encoding.ASCII.GetBytes(currentDriver.artnet.BroadcastAddress.ToString()));
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
        }

        /// <summary> Request the driver day
        /// </summary>
        /// Send the request of the currently selected driver day
        public void GetDriverDay()
        {
            // The literal 32 is 0x20, so this is a GET on 0x81EE. Its reply sets
            // currentDriver.SelectedDay from byte 47.
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 32, (byte)129, (byte)238, Net, SubUni, new byte[] { 0 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
        }

        public void GetStaticInformation()
        {
            // Gives the driver a fresh PacketBreakdown so that task replies from earlier reads do
            // not mix with the new ones.
            currentDriver.PacketBreakdown = new Models.PacketBreakdownModel();
            staticInformation = StaticInformation.GetInstance();
            staticInformation.SetLightValues();
        }

        public void SetImuneTimeOut(bool v)
        {
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x30, (byte)129, (byte)224, Net, SubUni, BitConverter.GetBytes(v));
        }

        public void GetUniverse()
        {
            // GET on PID 0x8110. The reply handler stores the universe on currentDriver, which the
            // DMX send methods need before they can send anything.
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)129, (byte)16, Net, SubUni, new byte[] { 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
        }

        public async void sendArtRdmSub(ArtRdmSub rdmsub)
        {
            // Waits 100 ms before sending. The method is async void, so the caller returns at once
            // and cannot wait for or observe the send.
            await Task.Delay(100);
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmsub, currentDriver.IP); 
        }

        /// <summary> Create a buffer for light values
        /// 
        /// </summary>
        /// produce buffer of light by sending0 * by amount of channels in driver
        public void LightValueBuffer(int count)
        {
            // Sends one GET per subdevice, numbered from 1 to count. For count 3 it sends three
            // packets for subdevices 1, 2 and 3 and advances transaction by 3. A count of 0 sends
            // nothing.
            for (int i = 1; i <= count; i++)
            {
                // PID 0x0201, addressed with 0 in place of SubUni. The reply handler writes each
                // returned level into lightBuffer at subdevice minus one.
                ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x02, (byte)0x01, Net, 0, new byte[] { 0x04 });
                // Subdevice is set after construction, so each packet in the loop targets its own
                // channel.
                rdmPacket.Subdevice = (ushort)i;
                currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
            }
        }

        /// <summary> Request driver to send current values
        /// 
        /// </summary>
        /// send 0x8170 for each channel of the driver
        public void GetCurrentValues()
        {
            // One GET on PID 0x8170 per channel. Each reply lands in ConstantValues at subdevice
            // minus one, and the 0x00F0 handler sizes that array just before calling this method.
            for (int i = 1; i <= NumberOfChannels; i++)
            {
                ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x81, (byte)0x70, Net, 0, new byte[] { 0x04 });
                rdmPacket.Subdevice =  (ushort)i;
                currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
            }
        }

        public void GetVoltageValues()
        {
            // A single GET on 0x8173 with no subdevice. Constant-voltage drivers report one value,
            // which the handler divides by 10.
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x81, (byte)0x73, Net, 0, new byte[] { 0x04 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
        }

        /// <summary> Get the quantity of occs
        /// 
        /// </summary>
        /// request the amount of occ outputs the driver is suppling
        public void GetOCCCount()
        {
            // GET on PID 0x0060 addressed to the OCC sub-device's UID. The reply handler tells
            // OCC, MPD and MPA answers apart by comparing the responder UID.
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.occPH.uid, SourceUID, transaction++, 0x20, (byte)0x00, (byte)0x60, Net, 0, new byte[] { 0x0F });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
        }

        /// <summary> Get the quantity of mpas
        /// 
        /// </summary>
        /// request the amount of mpa outputs the driver is suppling
        public void GetMPACount()
        {
            // Same request as GetOCCCount, addressed to the MPA sub-device UID with its own
            // payload byte.
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.mpaPH.uid, SourceUID, transaction++, 0x20, (byte)0x00, (byte)0x60, Net, 0, new byte[] { 0x0B });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
        }

        /// <summary> Get the quantity of mpds
        /// 
        /// </summary>
        /// request the amount of mpd outputs the driver is suppling
        public void GetMPDCount()
        {
            // Same request, addressed to the MPD sub-device UID.
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.mpdPH.uid, SourceUID, transaction++, 0x20, (byte)0x00, (byte)0x60, Net, 0, new byte[] { 0x0C });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
        }

        /// <summary>
        /// group must be 1 to 4. Any other value throws at the tempGroupName index before a packet
        /// is built or sent.
        /// </summary>
        internal void SetGroupName(int group, string newName)
        {
            // Placeholder packet. For groups 1–4 the switch below always replaces it.
            ArtRdmPacket rdmPacket = new ArtRdmPacket("Empty");
            var tempString = Encoding.ASCII.GetBytes(newName);

            // The name is kept until the SET reply for that group's PID arrives. The handler then
            // copies it into the button title and currentDriver.GroupNames.
            tempGroupName[group - 1] = newName;

            // Group n maps to PID 0x8526 + n. For example, group 3 uses 0x8529, the same PID that
            // GetGroupNames reads back.
            switch (group)
            {
                case 1:
                    rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x30, (byte)0x85, (byte)0x27, Net, 0, tempString);
                    break;
                case 2:
                    rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x30, (byte)0x85, (byte)0x28, Net, 0, tempString);
                    break;
                case 3:
                    rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x30, (byte)0x85, (byte)0x29, Net, 0, tempString);
                    break;
                case 4:
                    rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x30, (byte)0x85, (byte)0x2A, Net, 0, tempString);
                    break;
            }

            // Sends the chosen packet. The text is ASCII-encoded, so characters outside ASCII
            // become '?'.
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
        }

        /// <summary>
        /// Requests the whole group configuration as 37 GETs: PID 0x8500 and then 0x8503 through
        /// 0x8526, each with two zero bytes. Each reply is stored in PacketBreakdown and registers
        /// ids 0–36 with PacketReceivedCount.
        /// </summary>
        internal void GetGroupConfiguration()
        {
            // PID 0x8500 is the task mode. Its reply registers id 0.
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x00, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);

            // 0x8503–0x8506 are the four task configs. Their replies register ids 1–4.
            ArtRdmPacket rdmPacket1 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x03, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket1, currentDriver.IP);

            ArtRdmPacket rdmPacket2 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x04, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket2, currentDriver.IP);

            ArtRdmPacket rdmPacket3 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x05, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket3, currentDriver.IP);

            ArtRdmPacket rdmPacket4 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x06, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket4, currentDriver.IP);

            ArtRdmPacket rdmPacket5 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x07, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket5, currentDriver.IP);

            // 0x8507–0x850A are task params (ids 5–8), and 0x850B–0x850E that follow are task maps
            // (ids 9–12).
            ArtRdmPacket rdmPacket6 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x08, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket6, currentDriver.IP);

            ArtRdmPacket rdmPacket7 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x09, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket7, currentDriver.IP);

            ArtRdmPacket rdmPacket8 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x0A, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket8, currentDriver.IP);

            ArtRdmPacket rdmPacket9 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x0B, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket9, currentDriver.IP);

            ArtRdmPacket rdmPacket10 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x0C, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket10, currentDriver.IP);

            ArtRdmPacket rdmPacket11 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x0D, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket11, currentDriver.IP);

            ArtRdmPacket rdmPacket12 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x0E, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket12, currentDriver.IP);

            ArtRdmPacket rdmPacket13 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x0F, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket13, currentDriver.IP);

            // 0x850F–0x8512 are cycle params (ids 13–16), and 0x8513–0x8516 are cycle maps (ids
            // 17–20).
            ArtRdmPacket rdmPacket14 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x10, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket14, currentDriver.IP);

            ArtRdmPacket rdmPacket15 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x11, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket15, currentDriver.IP);

            ArtRdmPacket rdmPacket16 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x12, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket16, currentDriver.IP);

            ArtRdmPacket rdmPacket17 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x13, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket17, currentDriver.IP);

            ArtRdmPacket rdmPacket18 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x14, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket18, currentDriver.IP);

            ArtRdmPacket rdmPacket19 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x15, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket19, currentDriver.IP);

            ArtRdmPacket rdmPacket20 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x16, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket20, currentDriver.IP);

            ArtRdmPacket rdmPacket21 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x17, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket21, currentDriver.IP);

            // 0x8517–0x851A are static CCT params (ids 21–24), and 0x851B–0x851E are static CCT
            // maps (ids 25–28).
            ArtRdmPacket rdmPacket22 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x18, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket22, currentDriver.IP);

            ArtRdmPacket rdmPacket23 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x19, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket23, currentDriver.IP);

            ArtRdmPacket rdmPacket24 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x1A, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket24, currentDriver.IP);

            ArtRdmPacket rdmPacket25 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x1B, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket25, currentDriver.IP);

            ArtRdmPacket rdmPacket26 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x1C, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket26, currentDriver.IP);

            ArtRdmPacket rdmPacket27 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x1D, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket27, currentDriver.IP);

            ArtRdmPacket rdmPacket28 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x1E, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket28, currentDriver.IP);

            ArtRdmPacket rdmPacket29 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x1F, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket29, currentDriver.IP);

            // 0x851F–0x8522 are dynamic CCT params (ids 29–32), and the last four, 0x8523–0x8526,
            // are dynamic CCT maps (ids 33–36).
            ArtRdmPacket rdmPacket30 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x20, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket30, currentDriver.IP);

            ArtRdmPacket rdmPacket31 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x21, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket31, currentDriver.IP);

            ArtRdmPacket rdmPacket32 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x22, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket32, currentDriver.IP);

            ArtRdmPacket rdmPacket33 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x23, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket33, currentDriver.IP);

            ArtRdmPacket rdmPacket34 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x24, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket34, currentDriver.IP);

            ArtRdmPacket rdmPacket35 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x25, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket35, currentDriver.IP);

            ArtRdmPacket rdmPacket36 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x26, Net, 0, new byte[] { 0x00, 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket36, currentDriver.IP);
        }

        internal void GetMaxConstantValue()
        {
            // Asks the driver for the range of the PID that holds its output value. For constant
            // current it asks about two PIDs, for constant voltage about one. Other driver types
            // send nothing.
            switch (currentDriver.driverType)
            {
                case DriverType.ConstantCurrent:
                    // The payload is the two-byte PID being asked about, 0x8170. The 0x0051 reply
                    // handler compares bytes 47–48 with it to decide which range arrived.
                    var highCurrentContant = new byte[] { 0x81, 0x70 };
                    ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x00, (byte)0x51, Net, 0, highCurrentContant);
                    currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);

                    // Second request about 0x851C. Its reply values are divided by 10 before they
                    // are stored.
                    var asdasdsad = new byte[] { 0x85, 0x1C };
                    ArtRdmPacket rdmPacket1 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x00, (byte)0x51, Net, 0, asdasdsad);
                    currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket1, currentDriver.IP);
                    break;
                case DriverType.ConstantVoltage:
                    // Constant voltage asks about 0x8173. Its range is stored without scaling.
                    var byte1 = new byte[] { 0x81, 0x73 };
                    ArtRdmPacket rdmPacket2 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x00, (byte)0x51, Net, 0, byte1);
                    currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket2, currentDriver.IP);
                    break;
            }
        }

        internal void GetGroupNames(garteNex.ViewModels.DriverOptionPageViewModel driverOptionPageViewModel)
        {
            // Stored so that the 0x8527–0x852A reply handlers can write titles into this page's
            // view model.
            this.driverOptionPageViewModel = driverOptionPageViewModel;

            // Builds all four GETs first and then sends them in group order. Each packet's
            // transaction number is fixed when it is built.
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x27, Net, 0, new byte[] { 0x04 });
            ArtRdmPacket rdmPacket1 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x28, Net, 0, new byte[] { 0x04 });
            ArtRdmPacket rdmPacket2 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x29, Net, 0, new byte[] { 0x04 });
            ArtRdmPacket rdmPacket3 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x85, (byte)0x2A, Net, 0, new byte[] { 0x04 });

            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket1, currentDriver.IP);
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket2, currentDriver.IP);
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket3, currentDriver.IP);
        }
        /// <summary> Get current values from driver
        /// 
        /// </summary>
        /// Request the light values with a single RDM sub packet
        public void GetLightValues()
        {
            // The ArtRdmSub carries the two bytes 0xF0 0x00, and its reply is handled as case
            // 0x00F0. That starts the chain: the reply sets NumberOfChannels and the DMX
            // addresses, then calls LightValueBuffer and, for constant-current drivers,
            // GetCurrentValues.
            ArtRdmSub rdmSub = new ArtRdmSub(currentDriver.devicePH.uid, new byte[] { 0xF0, 0x00 });
            sendArtRdmSub(rdmSub);
        }


        private void CheckDriveLiveStatus()
        {
        }

        /// <summary>
        /// Queues three writes for one group, chosen by group number and mode: the config, the
        /// mode's parameters and the mode's map. It also records each expected reply in
        /// RDMReplyList for CheckReceive. A group number outside 1–4 or an unlisted mode queues
        /// nothing and sends nothing.
        /// </summary>
        public void SendConfig(garteNex.Models.WhiteBoardConglomerate wb )
        {
            List<PacketToSend> packetsToSend = new List<PacketToSend>();
            // For group n the config PID is 0x8502 + n. Params and maps are offset by mode: onOff
            // uses 0x8506 + n and 0x850A + n, rgbCycle 0x850E + n and 0x8512 + n, cctStatic 0x8516
            // + n and 0x851A + n, cctDynamic 0x851E + n and 0x8522 + n. Group 2 cctStatic, for
            // example, gives 0x8504, 0x8518 and 0x851C.
            var items = wb.groupNo;
            switch (items)
            {
                case 1:

                    switch (wb.groupMode)
                    {
                        case GroupMode.onOff:
                            // Each expected reply stores the full two-byte PID, but CheckReceive
                            // compares only the low byte against foundPids.
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x03 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x07 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x0B }

                            });
                            // PacketToSend keeps only the low PID byte. The loop at the end adds
                            // the 0x85 high byte back.
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x03, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x07, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x0B, wb.TaskMap));
                            break;
                        case GroupMode.cctStatic:
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x03 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x17 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x1B }

                            });
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x03, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x17, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x1B, wb.TaskMap));
                            break;
                        case GroupMode.rgbCycle:
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x03 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x0F }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x13 }

                            });
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x03, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x0F, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x13, wb.TaskMap));
                            break;
                        case GroupMode.cctDynamic:
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x03 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x1F }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x23 }

                            });
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x03, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x1F, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x23, wb.TaskMap));
                            break;
                    }
                    break;
                case 2:

                    switch (wb.groupMode)
                    {
                        case GroupMode.onOff:
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x04 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x08 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x0C }

                            });
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x04, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x08, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x0C, wb.TaskMap));
                            break;
                        case GroupMode.cctStatic:
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x04 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x18 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x1C }

                            });
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x04, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x18, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x1C, wb.TaskMap));
                            break;
                        case GroupMode.rgbCycle:
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x04 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x10 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x14 }

                            });
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x04, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x10, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x14, wb.TaskMap));
                            break;
                        case GroupMode.cctDynamic:
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x04 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x20 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x24 }

                            });
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x04, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x20, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x24, wb.TaskMap));
                            break;
                    }
                    break;
                case 3:

                    switch (wb.groupMode)
                    {
                        case GroupMode.onOff:
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x05 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x09 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x0D }

                            });
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x05, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x09, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x0D, wb.TaskMap));
                            break;
                        case GroupMode.cctStatic:
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x05 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x19 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x1D }

                            });
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x05, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x19, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x1D, wb.TaskMap));
                            break;
                        case GroupMode.rgbCycle:
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x05 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x11 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x15 }

                            });
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x05, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x11, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x15, wb.TaskMap));
                            break;
                        case GroupMode.cctDynamic:
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x05 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x21 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x25 }

                            });
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x05, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x21, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x25, wb.TaskMap));
                            break;
                    }
                    break;
                case 4:

                    switch (wb.groupMode)
                    {
                        case GroupMode.onOff:
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x06 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x0A }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x0E }

                            });
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x06, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x0A, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x0E, wb.TaskMap));
                            break;
                        case GroupMode.cctStatic:
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x06 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x1A }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x1E }

                            });
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x06, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x1A, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x1E, wb.TaskMap));
                            break;
                        case GroupMode.rgbCycle:
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x06 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x12 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x16 }

                            });
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x06, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x12, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x16, wb.TaskMap));
                            break;
                        case GroupMode.cctDynamic:
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskConfig,
                                group = wb.groupNo,
                                type = TaskType.TaskConfig,
                                pID = new byte[] { 0x85, 0x06 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskParams,
                                group = wb.groupNo,
                                type = TaskType.TaskParameter,
                                pID = new byte[] { 0x85, 0x22 }

                            });
                            RDMReplyList.Add(new RDMObject()
                            {
                                driver = currentDriver,
                                uID = currentDriver.devicePH.uid,
                                data = wb.TaskMap,
                                group = wb.groupNo,
                                type = TaskType.TaskMaping,
                                pID = new byte[] { 0x85, 0x26 }

                            });
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x06, wb.TaskConfig));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x22, wb.TaskParams));
                            packetsToSend.Add(new PacketToSend(currentDriver, 0x26, wb.TaskMap));
                            break;
                    }
                    break;
            }

            // Each TryToSend call waits 150 ms on its own without blocking this loop. The three
            // SETs therefore go out about 150 ms after SendConfig returns, close together rather
            // than spaced apart.
            foreach (var item in packetsToSend)
            {
                // Rebuilds the full PID as 0x85 followed by the stored low byte. Each packet is
                // sent as a SET through SendRDMPacket to the driver that is current when the delay
                // ends.
                TryToSend(new byte[] { 0x85, item.pid }, item.config, 0);
            }
            // Clears the local list after the sends have been scheduled. The scheduled calls
            // already hold their own arguments.
            packetsToSend.Clear();
        }

        /// <summary>
        /// Blinks one OCC channel: a SET on PID 0x1000 to the OCC UID with value 1, then value 0
        /// five seconds later. The method is async void, so the caller returns right after the
        /// first packet.
        /// </summary>
        public async void IdentifyOCC(int channelNo_OCC)
        {
            ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.occPH.uid, SourceUID, transaction++, 0x30, (byte)0x10, (byte)0x00, Net, 0, new byte[] { 0x01 });
            // The channel number goes into Subdevice, so only that output is addressed.
            rdmPacket.Subdevice = (ushort)channelNo_OCC;
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);

            // currentDriver is read again after this wait. If another driver was selected in the
            // meantime, the off command goes to that driver.
            await Task.Delay(TimeSpan.FromSeconds(5));

            ArtRdmPacket rdmPacket1 = new ArtRdmPacket(currentDriver.occPH.uid, SourceUID, transaction++, 0x30, (byte)0x10, (byte)0x00, Net, 0, new byte[] { 0x00 });
            rdmPacket1.Subdevice = (ushort)channelNo_OCC;
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket1, currentDriver.IP);
        }

        /// <summary>
        /// Waits 150 ms and then sends the packet as a SET when count is below 2. SendConfig passes
        /// 0.
        /// </summary>
        private async void TryToSend(byte[] v, byte[] config, int count)
        {
            int tempCount = count;
            await Task.Delay(150);
            if (tempCount < 2)
            {
                SendRDMPacket(v, config);
            }
        }

        public void SetDriverClock(byte[] clock)
        {
            // The clock bytes are sent as given, as a SET on 0x81F1. GetDriverClock reads the
            // clock back through the GET reply on the same PID.
            SendRDMPacket(new byte[] { 0x81, 0xF1 }, clock);
        }

        /// <summary>
        /// Writes raw 0–255 levels for the cool and warm channels into the driver's DMX buffer and
        /// sends the frame. Values are cast to byte, so 300 wraps to 44. Nothing happens when
        /// neither channel is above 0.
        /// </summary>
        public async void ChangeCCTValue(int cctCoolChannel, int coolWithInt, int cctWarmChannel, int warmWithInt)
        {
            // Passing this check needs only one channel above 0, but both channels are written
            // below. A 0 for the other channel gives index -1, which throws into the catch and
            // shows the error popup.
            if (cctCoolChannel > 0 || cctWarmChannel > 0)
            {
                ArtNetDmxPacket artNetDmxPacket = new ArtNetDmxPacket();
                artNetDmxPacket.DmxData = currentDriver.lightBuffer;
                if (currentDriver.universe != null)
                {
                    try
                    {
                        // The two stored universe bytes become a short, with element 0 as the low
                        // byte on little-endian hardware. This matches how the 0x8110 handler
                        // orders the bytes it stores.
                        artNetDmxPacket.Universe = BitConverter.ToInt16(new[] { currentDriver.universe[0], currentDriver.universe[1] }, 0);
                        // Channels are numbered from 1, so channel 1 is index 0. A channel beyond
                        // the buffer throws before anything is sent.
                        artNetDmxPacket.DmxData[cctCoolChannel - 1] = (byte)coolWithInt;
                        artNetDmxPacket.DmxData[cctWarmChannel - 1] = (byte)warmWithInt;
                        currentDriver.lightBuffer = artNetDmxPacket.DmxData;
                        currentDriver.artnet.SendDMXTo(artNetDmxPacket, currentDriver.IP);
                    }
                    catch (Exception e)
                    {

                        // Any failure in the block above, including a bad channel index, ends up
                        // here and shows a popup instead of sending.
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new DisplayMessagePopup("Error!", "Invalid output channels. Please select valid output channels and try again", true));
                    }
                }
                else
                {
                    // Without a universe the level is not sent. A GET for it is issued, and the
                    // caller must repeat the change after the 0x8110 reply has set
                    // currentDriver.universe.
                    GetUniverse();
                }
            }
        }

        /// <summary> Update light value
        /// 
        /// </summary>
        /// Send DMX value to subdevice in panel
        public async void ChangeLightValue(int amount_SLight, int chNo)
        {
            // The level is not sent until the universe is known. Without it, a universe GET goes
            // out and this change is dropped.
            if (currentDriver.universe != null)
            {
                try
                {
                    ArtNetDmxPacket artNetDmx = new ArtNetDmxPacket();
                    artNetDmx.DmxData = currentDriver.lightBuffer;
                    artNetDmx.Universe = BitConverter.ToInt16(new[] { currentDriver.universe[0], currentDriver.universe[1] }, 0);
                    // Turns a percentage into a DMX byte by multiplying by 2.55 and truncating.
                    // For example, 50 gives 127.49… and is stored as 127, and 0 stays 0.
                    artNetDmx.DmxData[chNo - 1] = (byte)(amount_SLight * 2.55);
                    currentDriver.lightBuffer = artNetDmx.DmxData;
                    currentDriver.artnet.SendDMXTo(artNetDmx, currentDriver.IP);
                }
                catch (Exception e)
                {

                    // A channel of 0 or one past the buffer throws while indexing, so the popup
                    // appears and no frame is sent.
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new DisplayMessagePopup("Error!", "Invalid output channels. Please select valid output channels and try again", true));
                }
            }
            else
            {
                GetUniverse();
            }
        }

        /// <summary> Change the value of Constant current/voltage
        /// 
        /// </summary>
        /// Send current/voltage value to driver
        public void ChangeConstantValue(DriverType type, ushort channel, int amount)
        {
            // Sends the output value for one channel as a SET on 0x8170 for constant current, or
            // on 0x8173 for constant voltage. The amount is also kept so the matching SET reply
            // handler can store it locally.
            switch (type)
            {
                case DriverType.ConstantCurrent:
                    // GetBytes returns four little-endian bytes, and only the low two are sent,
                    // high byte first. For 700 (0x02BC) the payload is 0x02 0xBC. Amounts above
                    // 65535 lose their upper bits.
                    var byte0 = BitConverter.GetBytes(amount);
                    ArtRdmPacket rdmPacket = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x30, (byte)0x81, (byte)0x70, Net, 0, new byte[] { byte0[1], byte0[0] });
                    // Only the constant-current branch addresses a subdevice. The voltage branch
                    // sends to the device itself.
                    rdmPacket.Subdevice = channel;
                    currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket, currentDriver.IP);

                    // Stored after the send. The 0x8170 SET reply copies this pair into
                    // ConstantValues at channel minus one, whichever subdevice the reply names.
                    CurrentChangeAmount = amount;
                    CurrentChangeChannel = channel;
                    break;
                case DriverType.ConstantVoltage:
                    var byte1 = BitConverter.GetBytes(amount);
                    ArtRdmPacket rdmPacket1 = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, 0x30, (byte)0x81, (byte)0x73, Net, 0, new byte[] { byte1[1], byte1[0] });
                    // Same byte order as above. The 0x8173 SET reply stores VoltageChangeAmount
                    // divided by 10, so sending 240 later shows as 24.0.
                    currentDriver.artnet.SendTo(currentDriver.artnet, rdmPacket1, currentDriver.IP);
                    VoltageChangeAmount = amount;
                    break;
            }

        }

        /// <summary> Request driver clock time
        /// 
        /// </summary>
        /// 
        public async void GetDriverClock()
        {
            // Waits 150 ms, then sends a GET on 0x81F1. The reply is parsed as hh:mm:ss text into
            // currentDriver.clock.
            await Task.Delay(150);
            int i = 0x20;
            rdmPackage = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, i, (byte)0x81, (byte)0xF1, Net, SubUni, new byte[] { 0x00 });
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPackage, currentDriver.IP);
        }

        /// <summary> Checks the received packets list for valid packet
        /// 
        /// </summary>
        public void CheckReceive()
        {
            // Marks an expected reply as confirmed when any received PID shares its low byte. The
            // high byte is never compared.
            foreach (var item in RDMReplyList)
            {
                // FirstOrDefault returns 0 both when nothing matches and when the match is 0x00.
                // An entry whose low byte is 0x00 would therefore never be confirmed. SendConfig
                // only records low bytes from 0x03 to 0x26.
                if (foundPids.Where(itm => item.pID[1] == itm).FirstOrDefault() != 0x00)
                {
                    item.Confirmation = true;
                }
            }
        }

        /// <summary> Clears the reposonse packets
        /// 
        /// </summary>
        public void ClearRDMReplyList()
        {
            // Empties both lists together, so old replies cannot confirm a new SendConfig round.
            RDMReplyList.Clear();
            foundPids.Clear();
        }

        /// <summary> Request network addresses from current device
        /// 
        /// </summary>
        /// Retreives all of the network adapters on the device
        public void DiscoverNetWorkIps()
        {
            ((garteNex.ViewModels.MainPageViewModel)MainPage.GetInstance().BindingContext).DriverSearchLabel = "Searching for drivers ...";
            // Removes earlier results before the new search, so drivers that are no longer
            // reachable disappear from the list.
            driverUIs.Clear();
            // A fresh LocalAddress replaces the old one, and its IPsets are what
            // DiscoverNetworkDevices walks. This method must therefore run before that one.
            Addresses = new LocalAddress();
            Addresses.DiscoverIPs();
        }

        /// <summary> Send mode
        /// 
        /// </summary>
        /// 
        public void SendMode(int v)
        {
            // Sends currentDriver.Task_Mode as a SET on 0x8502 through SendRDMPacket.
            SendRDMPacket(new byte[] { 0x85, 0x02 }, currentDriver.Task_Mode);
        }

        /// <summary> Send RDM request to discover driver
        /// 
        /// </summary>
        /// Send RDM to all networks connected to device
        public void DiscoverNetworkDevices()
        {
            try
            {
                // Handles each local interface from the last DiscoverNetWorkIps. An interface
                // without a socket gets a worker thread that opens one; an interface that has one
                // is asked again at once.
                for (var i = 0; i < Addresses.IPsets.Count; i++)
                {
                    int i1 = i;
                    // Sockets are matched to interfaces by the text form of the local IP.
                    var tempNets = ArtnetList.Where(item => item.LocalIP.ToString() == Addresses.IPsets[i1].LocalIP.ToString()).FirstOrDefault();

                    if (tempNets == null)
                    {
                        // threads.Count is never negative, so threadCount is the index this worker
                        // will have in threads and joinedThreads. ClosePopup uses it to find the
                        // worker again.
                        int threadCount = threads.Count < 0 ? 0 : threads.Count;
                        // i1 is copied per iteration so that each lambda captures its own index
                        // rather than the loop variable.
                        Thread newThread = new Thread(() => RequestNetSocket(Addresses.IPsets[i1].LocalIP, Addresses.IPsets[i1].SubNetIP, 0, threadCount));
                        threads.Add(newThread);
                        // Added before Start, so the entry exists when the worker's ClosePopup
                        // reads it.
                        joinedThreads.Add(false);
                        newThread.Start();
                    }
                    else
                    {
                        // When a socket already exists for this address, a fresh TOD request is
                        // sent on it.
                        SendPackeT(new ArtTodRequestPacket(), tempNets);
                        // ClosePopup is called with the interface index here, not a thread index,
                        // so it counts toward finishedThreads like a finished worker.
                        ClosePopup(i);
                    }
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Blinks three channels in turn so the user can see which output is which. All three are
        /// set to 0, then each channel in order goes 100, 0, 100, 0 with 150 ms between steps,
        /// about 1.95 seconds in total.
        /// </summary>
        public async void IdentifyRGB(int groupNumber, int groupNumber2, int groupNumber3)
        {
            // Each call converts the percentage to a DMX byte and sends its own frame. It does
            // nothing but ask for the universe when the universe is still unknown.
            ChangeLightValue(0, groupNumber);
            ChangeLightValue(0, groupNumber2);
            ChangeLightValue(0, groupNumber3);
            await Task.Delay(150);
            ChangeLightValue(100, groupNumber);
            await Task.Delay(150);
            ChangeLightValue(0, groupNumber);
            await Task.Delay(150);
            ChangeLightValue(100, groupNumber);
            await Task.Delay(150);
            ChangeLightValue(0, groupNumber);
            await Task.Delay(150);

            ChangeLightValue(100, groupNumber2);
            await Task.Delay(150);
            ChangeLightValue(0, groupNumber2);
            await Task.Delay(150);
            ChangeLightValue(100, groupNumber2);
            await Task.Delay(150);
            ChangeLightValue(0, groupNumber2);
            await Task.Delay(150);

            ChangeLightValue(100, groupNumber3);
            await Task.Delay(150);
            ChangeLightValue(0, groupNumber3);
            await Task.Delay(150);
            ChangeLightValue(100, groupNumber3);
            await Task.Delay(150);
            ChangeLightValue(0, groupNumber3);
            await Task.Delay(150);
        }

        /// <summary> Setup the artnet sockets at the given IP address and subnet
        /// 
        /// </summary>
        /// Assigns IP and subnet of network
        private void RequestNetSocket(IPAddress localIP, IPAddress localSubNet, int v, int threadNo)
        {
            // Runs on a discovery worker thread. It opens a socket on one local address and
            // subnet, registers it, hooks up the reply handler and broadcasts a TOD request.
            var tempArtnet = new ArtNetSocket();
            tempArtnet.Open(localIP, localSubNet);
            // Registered before anything is sent, so a repeated search finds this socket and does
            // not open another for the same address.
            ArtnetList.Add(tempArtnet);
            // The handler is attached before the TOD request goes out, so the drivers' TodData
            // answers are not missed.
            tempArtnet.NewPacket += Artnet_NewPacket;
            SendPackeT(new ArtTodRequestPacket(), tempArtnet);
            // The worker's last step queues its own bookkeeping on the main thread. The Join there
            // then waits only for this method to return.
            ClosePopup(threadNo);
        }

        /// <summary>
        /// Same flow as ChangeCCTValue for three channels. Raw 0–255 levels are cast to byte,
        /// channels are numbered from 1, and without a universe a GET is sent and nothing else
        /// happens.
        /// </summary>
        public async void ChangeRGBLight(int redLevel, int rChannel, int greenLevel, int gChannel, int blueLevel, int bChannel)
        {
            try
            {
                // Unlike the CCT and light methods, the try here also covers the universe check,
                // so a null currentDriver leads to the error popup too.
                if (currentDriver.universe != null)
                {
                    ArtNetDmxPacket artNetDmx = new ArtNetDmxPacket();
                    artNetDmx.DmxData = currentDriver.lightBuffer;
                    artNetDmx.Universe = BitConverter.ToInt16(new[] { currentDriver.universe[0], currentDriver.universe[1] }, 0);
                    // All three writes happen before the buffer is stored and sent. A bad channel
                    // anywhere stops the whole frame, and the popup is shown.
                    artNetDmx.DmxData[rChannel - 1] = (byte)redLevel;
                    artNetDmx.DmxData[gChannel - 1] = (byte)greenLevel;
                    artNetDmx.DmxData[bChannel - 1] = (byte)blueLevel;

                    currentDriver.lightBuffer = artNetDmx.DmxData;

                    currentDriver.artnet.SendDMXTo(artNetDmx, currentDriver.IP);
                }
                else
                {
                    GetUniverse();
                }
            }
            catch (Exception e)
            {

                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new DisplayMessagePopup("Error!", "Invalid output channels. Please select valid output channels and try again", true));
            }
        }

        /// <summary>
        /// Called once per discovery worker, and for interfaces that already had a socket. It
        /// updates the search label when every interface has reported, then closes any open popups.
        /// </summary>
        private void ClosePopup(int threadNo)
        {
            // Runs on the main thread because it touches the view model, the popup stack and the
            // thread lists.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // A threadNo outside the list throws here, skipping the counting below but not
                    // the popup close that follows.
                    joinedThreads[threadNo] = true;
                    // The worker has just queued this call as its last step, so Join returns as
                    // soon as RequestNetSocket finishes.
                    if (threads[threadNo].IsAlive)
                    {
                        threads[threadNo].Join();
                    }
                    finishedThreads++;
                    // The target is the number of interfaces, not the number of threads. Each
                    // interface contributes one call, from its worker or from the existing-socket
                    // path.
                    if (finishedThreads == Addresses.IPsets.Count)
                    {
                        // The completion text appears 400 ms after the last report, and the
                        // counter is then reset for the next search.
                        await Task.Delay(400);
                        ((garteNex.ViewModels.MainPageViewModel)MainPage.GetInstance().BindingContext).DriverSearchLabel = "Search Complete!";
                        finishedThreads = 0;
                    }

                }
                catch (Exception)
                {

                }
                try
                {
                    // Pops every popup on each call, not only after the last report. Errors are
                    // ignored.
                    await PopupNavigation.Instance.PopAllAsync();
                }
                catch (Exception)
                {

                }
            });
        }

        /// <summary>
        /// Socket-thread entry point for every Art-Net packet on every opened socket. PollReply
        /// sets firmware text, TodData registers a driver and requests its label and static effect,
        /// and RdmSub and Rdm replies go to ReceivedPacket. Work that touches the UI is queued to
        /// the main thread.
        /// </summary>
        public void Artnet_NewPacket(object sender, NewPacketEventArgs<ArtNetPacket> e)
        {

            // The socket that received the packet. New drivers keep it so later requests go out
            // through the same interface.
            ArtNetSocket tempArnet = sender as ArtNetSocket;
            if (e.Packet.OpCode == ArtNet.Enums.ArtNetOpCodes.PollReply)
            {
                var packet = e.Packet as ArtPollReplyPacket;

                // Driver entries are found by source IP. A poll reply from an IP not yet in
                // driverUIs changes nothing.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    var updateDriver = _driverUIs.Where(itm => itm.IP.ToString() == e.Source.Address.ToString()).FirstOrDefault();

                    if (updateDriver != null)
                    {
                        // The two bytes of the version are shown as high.low. On little-endian
                        // hardware, 0x0203 gives bytes[1] = 2 and bytes[0] = 3, shown as "2.3".
                        var bytes = BitConverter.GetBytes(packet.FirmwareVersion);
                        updateDriver.FirmwareVersion = bytes[1] + "." + bytes[0];
                    }
                });
            }
            if (e.Packet.OpCode == ArtNet.Enums.ArtNetOpCodes.TodData)
            {
                var packet = e.Packet as ArtTodDataPacket;
                if (staticInformation == null)
                {
                    staticInformation = StaticInformation.GetInstance();
                }
                //Create driver object
                var driver = new Driver(e.Source.Address, tempArnet, packet.devicePH.Name);

                //Populate ids
                driver.occPH = packet.occPH;
                // The OCC, MPD and MPA UIDs are copied so that the count requests and the 0x0060
                // reply matching can address each sub-device.
                driver.mpdPH = packet.mpdPH;
                driver.mpaPH = packet.mpaPH;
                driver.devicePH = packet.devicePH;
                driver.driverType = packet.devicePH.driverType;

                // GET on 0x0082. The 0x0082 handler later finds the driver by source IP and sets
                // its label.
                var rdmPacketReq = new ArtRdmPacket(driver.devicePH.uid, SourceUID, transaction++, 0x20, (byte)0x00, (byte)0x82, Net, SubUni, new byte[] { 0x00 });
                // The static-effect GET goes to driver.IP, which was built from the same source
                // address.
                GetStaticEffect(driver);
                //Retrieve driver label
                driver.artnet.SendTo(driver.artnet, rdmPacketReq, e.Source.Address);
                // An ArtPoll through the same socket makes the drivers send PollReply, which fills
                // FirmwareVersion above.
                driver.artnet.Send(new ArtPollPacket());

                // The list is changed only on the main thread, the same queue the reply handlers
                // run on. A reply queued after this point therefore finds the driver.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    //Add to driver ui list
                    var tempDriver = _driverUIs.Where(itm => itm.devicePH.uidString == packet.devicePH.uidString).FirstOrDefault();
                    // Drivers are unique by UID string. A second TodData from a known driver only
                    // refreshes lastSeen and alive, and the new Driver object built above is not
                    // used.
                    if (tempDriver == null)
                    {
                        this.driverUIs.Add(driver);
                    }
                    else
                    {
                        tempDriver.lastSeen = DateTime.Now;
                        tempDriver.alive = true;
                    }
                });
            }
            if (e.Packet.OpCode == ArtNet.Enums.ArtNetOpCodes.RdmSub)
            {
                var packet = e.Packet as ArtRdmSub;
                var data = packet.data;
                // The RdmSub reply goes straight to ReceivedPacket on the main thread, which then
                // queues its own switch. Subdevice is not read from the buffer here.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    ReceivedPacket(e.Source, packet, data);
                });
            }
            if (e.Packet.OpCode == ArtNet.Enums.ArtNetOpCodes.Rdm)
            {
                if (staticInformation == null)
                {
                    staticInformation = StaticInformation.GetInstance();
                }
                var packet = e.Packet as ArtRdmPacket;
                var data = packet.data;

                // Anything of 42 bytes or fewer is dropped because the subdevice is read from
                // bytes 41 and 42 below.
                if (data == null || data.buffer == null || data.buffer.Length <= 42)
                {
                    return;
                }

                // Bytes 41 and 42 are read big-endian, so 0x00 0x03 gives subdevice 3. The 0x8170
                // handler indexes ConstantValues with this value.
                packet.Subdevice = BitConverter.ToUInt16(new[] { data.buffer[42], data.buffer[41] }, 0);
                // Called on the socket thread, but ReceivedPacket queues its real work to the main
                // thread.
                ReceivedPacket(e.Source, packet, data);
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // Only the low PID byte is recorded, and that is all CheckReceive compares.
                    foundPids.Add(packet.pID[1]);
                });
            }
        }

        /// <summary>
        /// Decodes one RDM reply by PID, inside a lambda queued to the main thread. Byte 43 is the
        /// command class: 0x21 answers a GET and 0x31 a SET. Most payloads start at byte 47. The
        /// returned object is created before that lambda runs, so its fields are still unset when
        /// the method returns, and Artnet_NewPacket ignores it.
        /// </summary>
        private garteNex.Models.ReceivedPackageObj ReceivedPacket(IPEndPoint source, ArtNetPacket packet, ArtNetRecieveData data)
        {
            garteNex.Models.ReceivedPackageObj recPack = new garteNex.Models.ReceivedPackageObj();

            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Every reply is passed to StaticInformation before this manager handles it.
                staticInformation.ReceivedPacket(packet);
                try
                {
                    // Any exception in a case, such as an index past the buffer or a null model,
                    // is caught below and ends handling of that reply without a message.
                    switch (packet.pIDInt)
                    {
                        // Range reply for the request made by GetMaxConstantValue. Bytes 47–48
                        // name the PID the range belongs to, the minimum sits at 57–58 and the
                        // maximum at 61–62, all big-endian.
                        case 0x0051:
                            if (currentDriver.driverType == DriverType.ConstantCurrent)
                            {
                                var tempMinRangeValue = BitConverter.ToUInt16(new byte[] { data.buffer[48], data.buffer[47] }, 0);
                                if (tempMinRangeValue == 0x8170)
                                {
                                    // For 0x8170 the range is stored as received. For example,
                                    // 0x03 0xE8 at 61–62 gives a maximum of 1000.
                                    currentDriver.MaxConstantValue = BitConverter.ToUInt16(new byte[] { data.buffer[62], data.buffer[61] }, 0);
                                    currentDriver.MinConstantValue = BitConverter.ToUInt16(new byte[] { data.buffer[58], data.buffer[57] }, 0);
                                }
                                if (tempMinRangeValue == 0x851C)
                                {
                                    // For 0x851C both limits are divided by 10 with integer
                                    // division, so 255 becomes 25.
                                    currentDriver.MaxConstantValue = (ushort)(BitConverter.ToUInt16(new byte[] { data.buffer[62], data.buffer[61] }, 0)/10);
                                    currentDriver.MinConstantValue = (ushort)(BitConverter.ToUInt16(new byte[] { data.buffer[58], data.buffer[57] }, 0)/10);
                                }
                            }
                            else
                            {
                                // For any other driver type, only a range for 0x8173 is accepted,
                                // and it is stored unscaled.
                                var tempMinRangeValue = BitConverter.ToUInt16(new byte[] { data.buffer[48], data.buffer[47] }, 0);
                                if (tempMinRangeValue == 0x8173)
                                {
                                    currentDriver.MaxConstantValue = BitConverter.ToUInt16(new byte[] { data.buffer[62], data.buffer[61] }, 0);
                                    currentDriver.MinConstantValue = BitConverter.ToUInt16(new byte[] { data.buffer[58], data.buffer[57] }, 0);
                                }
                            }
                            break;

                        case 0x0060:
                            {
                                if (currentDriver == null)
                                {
                                    return;
                                }
                                // The responder UID in bytes 32–37 is turned into uppercase hex
                                // without dashes, the same format as the three sub-device UIDs, so
                                // plain string comparison tells them apart.
                                var responderUid = BitConverter.ToString(new byte[] { data.buffer[32], data.buffer[33], data.buffer[34], data.buffer[35], data.buffer[36], data.buffer[37] }).Replace("-", string.Empty);
                                var occUid = BitConverter.ToString(currentDriver.occPH.uid).Replace("-", string.Empty);
                                var mpdUid = BitConverter.ToString(currentDriver.mpdPH.uid).Replace("-", string.Empty);
                                var mpaUid = BitConverter.ToString(currentDriver.mpaPH.uid).Replace("-", string.Empty);

                                if (responderUid == occUid)
                                {
                                    // The count is big-endian at bytes 63–64, so 0x00 0x04 gives 4
                                    // outputs.
                                    recPack.numberOfSubs = BitConverter.ToUInt16(new byte[] { data.buffer[64], (byte)data.buffer[63] }, 0);
                                    currentDriver.occPH.devCount = recPack.numberOfSubs;
                                    DriverInfoReceiveVM.ReceivedMessage(ReceivedInfoEnum.occCount);
                                    // Ids 38, 39 and 40 mark the OCC, MPD and MPA counts in the
                                    // 44-id completion set.
                                    PacketReceivedCount(38);
                                    return;
                                }
                                if (responderUid == mpdUid)
                                {
                                    recPack.numberOfSubs = BitConverter.ToUInt16(new byte[] { data.buffer[64], (byte)data.buffer[63] }, 0);
                                    currentDriver.mpdPH.devCount = recPack.numberOfSubs;
                                    DriverInfoReceiveVM.ReceivedMessage(ReceivedInfoEnum.mpdCount);
                                    PacketReceivedCount(39);
                                    return;
                                }
                                if (responderUid == mpaUid)
                                {
                                    recPack.numberOfSubs = BitConverter.ToUInt16(new byte[] { data.buffer[64], (byte)data.buffer[63] }, 0);
                                    currentDriver.mpaPH.devCount = recPack.numberOfSubs;
                                    DriverInfoReceiveVM.ReceivedMessage(ReceivedInfoEnum.mpaCount);
                                    PacketReceivedCount(40);
                                    return;
                                }
                            }
                            break;

                        case 0x0082:
                            {
                                // Starts at 48 so that, if every byte is zero, the copy loop below
                                // copies nothing and the label is empty.
                                var tempLabelLength = 48;
                                bool found = false;
                                List<byte> tempList = new List<byte>();
                                // Scans backwards for the last non-zero byte. The found flag keeps
                                // the first hit from the end. Index 0 is never checked.
                                for (int i = data.buffer.Length - 1; i > 0; i--)
                                {
                                    if (!found && data.buffer[i] != 0x00)
                                    {
                                        tempLabelLength = i;
                                        found = true;
                                    }
                                }
                                // Copies from byte 47 up to two bytes before that last non-zero
                                // byte. If it is at index 60, bytes 47–58 become the label, and
                                // the final two non-zero-range bytes are left out.
                                for (int i = 47; i < tempLabelLength - 1; i++)
                                {
                                    tempList.Add(data.buffer[i]);
                                }

                                // Only a GET reply carries a label. A SET confirmation from
                                // ChangeDriverLabel falls through without changing anything.
                                if (data.buffer[43] == 0x21)
                                {
                                    var driverLabel = Encoding.ASCII.GetString(tempList.ToArray());
                                    var tempDriver = driverUIs.Where(driv => driv.IP.ToString() == source.Address.ToString()).FirstOrDefault();

                                    // The driver list keeps its old label unless the new one is
                                    // longer than two characters. The settings model below takes
                                    // the label whatever its length.
                                    if (tempDriver != null && !String.IsNullOrEmpty(driverLabel) & driverLabel.Length > 2)
                                    {
                                        tempDriver.DriverLabel = driverLabel;
                                    }

                                    if (PreDriverSettingsModel != null)
                                    {
                                        PreDriverSettingsModel.DriverLabel = driverLabel;
                                    }
                                }
                            }
                            break;

                        case 0x00F0:
                            // Byte 27 is the number of subdevices, so one reply describes at most
                            // 255 channels.
                            recPack.numberOfSubs = data.buffer[27];
                            recPack.dmxAddresses = new int[recPack.numberOfSubs];
                            NumberOfChannels = recPack.numberOfSubs;


                            // Only constant-current drivers get a per-channel value array and a
                            // GET per channel. Voltage values come from GetVoltageValues instead.
                            if (currentDriver.driverType == DriverType.ConstantCurrent)
                            {
                                currentDriver.ConstantValues = new double[NumberOfChannels];
                                GetCurrentValues();
                            }


                            // Each DMX start address is a big-endian pair starting at byte 32.
                            // Channel i uses bytes 32 + 2i and 33 + 2i, so 0x00 0x05 at 32–33
                            // makes channel 1 start at address 5.
                            int addressOffset = 32;
                            for (int i = 0; i < recPack.numberOfSubs; i++)
                            {
                                recPack.dmxAddresses[i] = (data.buffer[i * 2 + addressOffset] << 8) + data.buffer[i * 2 + addressOffset + 1];
                            }
                            DriverOptionPage._driverInfo.lightDMXAddresses = recPack.dmxAddresses;
                            // Then asks for each channel's current level. Those 0x0201 replies
                            // fill lightBuffer and report completion after NumberOfChannels of
                            // them.
                            LightValueBuffer(recPack.numberOfSubs);
                            break;
                        
                        case 0x0201:
                            // The subdevice is read big-endian from bytes 41–42 and the level from
                            // byte 49.
                            recPack.subdevice = BitConverter.ToInt16(new byte[] { data.buffer[42], data.buffer[41] }, 0);
                            recPack.actualvalue = (byte)data.buffer[49];
                            // Completion is counted by replies, not by distinct channels, so a
                            // duplicate reply also counts toward NumberOfChannels.
                            lightCount++;
                            if (lightCount == NumberOfChannels)
                            {
                                lightCount = 0;
                                DriverInfoReceiveVM.ReceivedMessage(ReceivedInfoEnum.lights);
                                PacketReceivedCount(41);
                            }
                            // Subdevice 1 goes to index 0. A subdevice of 0 gives -1 and throws,
                            // which the catch below absorbs.
                            DriverOptionPage._driverInfo.lightBuffer[(recPack.subdevice) - 1] = recPack.actualvalue;
                            break;

                        // The GET reply for 0x8103 puts its single data byte into DMXTimeOut.
                        case 0x8103:
                            if (data.buffer[43] == 0x21)
                            {
                                PreDriverSettingsModel.DMXTimeOut = (byte)data.buffer[47];
                            }
                            break;

                        // ToBoolean on byte 47 yields true for any non-zero value.
                        case 0x810D:
                            if (data.buffer[43] == 0x21)
                            {

                                PreDriverSettingsModel.DMXDaliBool = BitConverter.ToBoolean(new byte[] { data.buffer[47] }, 0);
                            }
                            break;

                        case 0x8110:

                            // Bytes 22 and 23 are stored in swapped order. The DMX send methods
                            // read element 0 as the low byte, so byte 23 is the low byte and byte
                            // 22 the high one.
                            recPack.universe = new byte[] { data.buffer[23], data.buffer[22] };
                            currentDriver.universe = recPack.universe;
                            DriverInfoReceiveVM.ReceivedMessage(ReceivedInfoEnum.universe);
                            PacketReceivedCount(43);
                            break;

                        // GET replies set Toggled from the driver's stored value, and SET replies
                        // flip it. The toggle buttons therefore change only after the driver has
                        // accepted the request.
                        case 0x8120:
                            if (data.buffer[43] == 0x21)
                            {
                                var chosenDriver = driverUIs.Where(driv => driv.IP.ToString() == source.Address.ToString()).FirstOrDefault();

                                if (chosenDriver == null)
                                {
                                    break;
                                }

                                // Byte 47 non-zero means true.
                                chosenDriver.Toggled = BitConverter.ToBoolean(new byte[] { data.buffer[47] }, 0);


                            }
                            else if (data.buffer[43] == 0x31)
                            {
                                var chosenDriver = driverUIs.Where(driv => driv.IP.ToString() == source.Address.ToString()).FirstOrDefault();

                                if (chosenDriver == null)
                                {
                                    break;
                                }
                                // Each SET reply flips the flag once, so the shown state follows
                                // the number of confirmations, not the value that was sent.
                                chosenDriver.Toggled = !chosenDriver.Toggled;
                            }
                            break;

                        // GET replies give one channel's value, and SET replies confirm
                        // ChangeConstantValue.
                        case 0x8170:
                            if (data.buffer[43] == 0x21)
                            {
                                if (currentDriver.driverType != DriverType.ConstantCurrent)
                                {
                                    break;
                                }
                                // Stored at the subdevice decoded in Artnet_NewPacket minus one,
                                // read big-endian from bytes 47–48. Bytes 0x01 0xF4 give 500.
                                currentDriver.ConstantValues[packet.Subdevice - 1] = BitConverter.ToUInt16(new byte[] { data.buffer[48], data.buffer[47] }, 0);
                                // Like the light counter, this counts replies rather than distinct
                                // channels.
                                constantValueCount++;
                                if (constantValueCount == NumberOfChannels)
                                {
                                    DriverInfoReceiveVM.ReceivedMessage(ReceivedInfoEnum.constantValues);
                                    constantValueCount = 0;
                                    PacketReceivedCount(42);
                                }
                            }
                            else if (data.buffer[43] == 0x31)
                            {
                                // Applies the amount the app sent, not a value from the reply, to
                                // the channel stored by ChangeConstantValue.
                                currentDriver.ConstantValues[CurrentChangeChannel - 1] = CurrentChangeAmount;
                            }
                            break;

                        // Byte 39 must also be zero before a GET reply is accepted for this PID.
                        case 0x8173:
                            if (data.buffer[39] == 0x00 && data.buffer[43] == 0x21)
                            {
                                if (currentDriver.driverType != DriverType.ConstantVoltage)
                                {
                                    break;
                                }
                                currentDriver.ConstantValues = new double[1];
                                // Replaces ConstantValues with a one-element array and stores the
                                // value divided by 10. Bytes 0x00 0xF0 (240) give 24.0.
                                currentDriver.ConstantValues[0] = BitConverter.ToUInt16(new byte[] { data.buffer[48], data.buffer[47] }, 0) / 10d;

                                DriverInfoReceiveVM.ReceivedMessage(ReceivedInfoEnum.constantValues);
                                PacketReceivedCount(42);
                            }
                            else if (data.buffer[43] == 0x31)
                            {
                                // Index 0 exists only if a GET reply has already created the
                                // array. Otherwise the write throws and is absorbed by the catch.
                                currentDriver.ConstantValues[0] = VoltageChangeAmount / 10d;
                            }
                            break;

                        // GET replies for 0x81E0 and 0x81E4 set one boolean each in the settings
                        // model.
                        case 0x81E0:
                            if (data.buffer[43] == 0x21)
                            {
                                PreDriverSettingsModel.iMuneTimeOutBool = BitConverter.ToBoolean(new byte[] { data.buffer[47] }, 0);
                            }
                            break;
                        case 0x81E4:
                            if (data.buffer[43] == 0x21)
                            {
                                PreDriverSettingsModel.WifiEnabled = BitConverter.ToBoolean(new byte[] { data.buffer[47] }, 0);
                            }
                            break;
                        // GET replies take the day from byte 47, and SET replies apply the value
                        // kept by ChangeSelectedDay.
                        case 0x81EE:
                            if (data.buffer[43] == 0x21)
                            {
                                currentDriver.SelectedDay = data.buffer[47];
                            }
                            else if (data.buffer[43] == 0x31)
                            {
                                currentDriver.SelectedDay = (byte)temporaryDaySet;
                            }
                            break;
                        case 0x81F1:
                            // Only a reply to GET carries the clock; a SET confirmation has none.
                            if (data.buffer[43] != 0x21) break;

                            // The clock is eight characters in bytes 47–54, such as "13:05:09".
                            byte[] timeByte = new byte[] { data.buffer[47], data.buffer[48], data.buffer[49], data.buffer[50], data.buffer[51], data.buffer[52], data.buffer[53], data.buffer[54] };

                            // Encoding.Default decodes the bytes, and splitting on ':' gives
                            // hours, minutes and seconds.
                            var time = (Encoding.Default.GetString(timeByte)).Split(':');
                            try
                            {
                                // If parsing fails, such as on a non-digit or a missing part, the
                                // catch leaves the earlier clock in place. The time message below
                                // is still sent.
                                recPack.driverTime = new TimeSpan(Convert.ToInt32(time[0]), Convert.ToInt32(time[1]), Convert.ToInt32(time[2]));

                                // ReceiveTime notes the phone's time of day at receipt, so the
                                // driver time can later be related to local time.
                                currentDriver.clock = new DriverClockObject()
                                {
                                    DriverTime = recPack.driverTime,
                                    ReceiveTime = DateTime.Now.TimeOfDay,
                                };
                            }
                            catch (Exception)
                            {

                            }


                            DriverInfoReceiveVM.ReceivedMessage(ReceivedInfoEnum.time);
                            break;

                        case 0x8500:
                            if (data.buffer[43] == 0x21)
                            {
                                // The four bytes from 47 on become the task mode. Id 0 joins the
                                // completion set.
                                currentDriver.PacketBreakdown.TaskMode = new Models.PacketTaskMode()
                                {
                                    Data = ReadPayload(data, 4),
                                    Received = true
                                };
                                currentDriver.PacketBreakdown.TaskMode.Breakdown(PacketType.taskMode);
                                PacketReceivedCount(0);
                            }
                            break;

                        case 0x8503:
                        case 0x8504:
                        case 0x8505:
                        case 0x8506:
                            if (data.buffer[43] == 0x21)
                            {
                                // The offset from 0x8503 picks the slot, so 0x8505 gives index 2,
                                // group 3 and id 3.
                                int configIndex = packet.pIDInt - 0x8503;
                                currentDriver.PacketBreakdown.TaskConfigs[configIndex] = new Models.PacketTaskConfig()
                                {
                                    Data = ReadPayload(data, 4),
                                    Received = true,
                                    Group = (byte)(configIndex + 1)
                                };
                                currentDriver.PacketBreakdown.TaskConfigs[configIndex].Breakdown(PacketType.taskConfig);
                                PacketReceivedCount(configIndex + 1);
                            }
                            break;

                        case 0x8507:
                        case 0x8508:
                        case 0x8509:
                        case 0x850A:
                            if (data.buffer[43] == 0x21)
                            {
                                // Task parameters are 57 bytes. 0x8509 gives index 2 and id 7,
                                // because ids 5–8 follow the configs.
                                int paramIndex = packet.pIDInt - 0x8507;
                                currentDriver.PacketBreakdown.TaskParams[paramIndex] = new Models.PacketTaskParam()
                                {
                                    Data = ReadPayload(data, 57),
                                    Received = true,
                                    Group = (byte)(paramIndex + 1)
                                };
                                currentDriver.PacketBreakdown.TaskParams[paramIndex].Breakdown(PacketType.taskParam);
                                PacketReceivedCount(paramIndex + 5);
                            }
                            break;

                        case 0x850B:
                        case 0x850C:
                        case 0x850D:
                        case 0x850E:
                            if (data.buffer[43] == 0x21)
                            {
                                // Task maps are 18 bytes and use ids 9–12. 0x850C gives index 1
                                // and id 10.
                                int mapIndex = packet.pIDInt - 0x850B;
                                currentDriver.PacketBreakdown.TaskMaps[mapIndex] = new Models.PacketTaskMap()
                                {
                                    Data = ReadPayload(data, 18),
                                    Received = true,
                                    Group = (byte)(mapIndex + 1)
                                };
                                currentDriver.PacketBreakdown.TaskMaps[mapIndex].Breakdown(PacketType.taskMap);
                                PacketReceivedCount(mapIndex + 9);
                            }
                            break;

                        case 0x850F:
                        case 0x8510:
                        case 0x8511:
                        case 0x8512:
                            if (data.buffer[43] == 0x21)
                            {
                                int cycleParamIndex = packet.pIDInt - 0x850F;
                                // Cycle parameters are 8 bytes and use ids 13–16. Group is written
                                // as 1 for all four slots.
                                currentDriver.PacketBreakdown.CycleParams[cycleParamIndex] = new Models.PacketCycleParam()
                                {
                                    Data = ReadPayload(data, 8),
                                    Received = true,
                                    Group = 1
                                };
                                currentDriver.PacketBreakdown.CycleParams[cycleParamIndex].Breakdown(PacketType.cycleParam);
                                PacketReceivedCount(cycleParamIndex + 13);
                            }
                            break;

                        case 0x8513:
                        case 0x8514:
                        case 0x8515:
                        case 0x8516:
                            if (data.buffer[43] == 0x21)
                            {
                                // Cycle maps are 19 bytes and use ids 17–20. Group is written as 1
                                // here as well.
                                int cycleMapIndex = packet.pIDInt - 0x8513;
                                currentDriver.PacketBreakdown.CycleMaps[cycleMapIndex] = new Models.PacketCycleMap()
                                {
                                    Data = ReadPayload(data, 19),
                                    Received = true,
                                    Group = 1
                                };
                                currentDriver.PacketBreakdown.CycleMaps[cycleMapIndex].Breakdown(PacketType.cycleMap);
                                PacketReceivedCount(cycleMapIndex + 17);
                            }
                            break;

                        case 0x8517:
                        case 0x8518:
                        case 0x8519:
                        case 0x851A:
                            if (data.buffer[43] == 0x21)
                            {
                                // Static CCT parameters are 61 bytes and use ids 21–24. 0x8519
                                // gives index 2 and id 23.
                                int staticParamIndex = packet.pIDInt - 0x8517;
                                currentDriver.PacketBreakdown.StaticCCTParams[staticParamIndex] = new Models.PacketStaticCCTParam()
                                {
                                    Data = ReadPayload(data, 61),
                                    Received = true,
                                    Group = (byte)(staticParamIndex + 1)
                                };
                                currentDriver.PacketBreakdown.StaticCCTParams[staticParamIndex].Breakdown(PacketType.staticParam);
                                PacketReceivedCount(staticParamIndex + 21);
                            }
                            break;

                        case 0x851B:
                        case 0x851C:
                        case 0x851D:
                        case 0x851E:
                            if (data.buffer[43] == 0x21)
                            {
                                // Static CCT maps are 24 bytes and use ids 25–28.
                                int staticMapIndex = packet.pIDInt - 0x851B;
                                currentDriver.PacketBreakdown.StaticCCTMaps[staticMapIndex] = new Models.PacketStaticCCTMap()
                                {
                                    Data = ReadPayload(data, 24),
                                    Received = true,
                                    Group = (byte)(staticMapIndex + 1)
                                };
                                currentDriver.PacketBreakdown.StaticCCTMaps[staticMapIndex].Breakdown(PacketType.staticMap);
                                PacketReceivedCount(staticMapIndex + 25);
                            }
                            break;

                        case 0x851F:
                        case 0x8520:
                        case 0x8521:
                        case 0x8522:
                            if (data.buffer[43] == 0x21)
                            {
                                // Dynamic CCT parameters are the largest payload at 129 bytes,
                                // bytes 47–175. A shorter buffer throws in ReadPayload and the
                                // reply is skipped. They use ids 29–32.
                                int dynamicParamIndex = packet.pIDInt - 0x851F;
                                currentDriver.PacketBreakdown.DynamicCCTParams[dynamicParamIndex] = new Models.PacketDynamicCCTParam()
                                {
                                    Data = ReadPayload(data, 129),
                                    Received = true,
                                    Group = (byte)(dynamicParamIndex + 1)
                                };
                                currentDriver.PacketBreakdown.DynamicCCTParams[dynamicParamIndex].Breakdown(PacketType.dynamicParam);
                                PacketReceivedCount(dynamicParamIndex + 29);
                            }
                            break;

                        case 0x8523:
                        case 0x8524:
                        case 0x8525:
                        case 0x8526:
                            if (data.buffer[43] == 0x21)
                            {
                                // Dynamic CCT maps are 24 bytes and use the last task ids, 33–36.
                                int dynamicMapIndex = packet.pIDInt - 0x8523;
                                currentDriver.PacketBreakdown.DynamicCCTMaps[dynamicMapIndex] = new Models.PacketDynamicCCTMap()
                                {
                                    Data = ReadPayload(data, 24),
                                    Received = true,
                                    Group = (byte)(dynamicMapIndex + 1)
                                };
                                currentDriver.PacketBreakdown.DynamicCCTMaps[dynamicMapIndex].Breakdown(PacketType.dynamicMap);
                                PacketReceivedCount(dynamicMapIndex + 33);
                            }
                            break;

                        // Group 1 label: GET replies fill the page and driver, and SET replies
                        // apply the name kept by SetGroupName and tell the page the groups
                        // changed.
                        case 0x8527:
                            if (data.buffer[43] == 0x21)
                            {
                                var driverLabel1 = ReadLabel(data);
                                // Labels of two characters or fewer are ignored, but they still
                                // count toward the four label replies.
                                if (!String.IsNullOrEmpty(driverLabel1) & driverLabel1.Length > 2)
                                {
                                    // Only group 1 also sets the page's GroupTitle, prefixed with
                                    // " - ".
                                    driverOptionPageViewModel.GroupTitle = " - " + driverLabel1;
                                    driverOptionPageViewModel.WhiteBoardBtnList[0].Title = driverLabel1;
                                    currentDriver.GroupNames[0] = driverLabel1;
                                }
                                // Group 1 registers id 44 only when the fourth label reply arrives
                                // here. Groups 2–4 register it on every reply, and
                                // PacketReceivedCount ignores repeats.
                                groupLabelCount++;
                                if (groupLabelCount >= 4)
                                {
                                    DriverInfoReceiveVM.ReceivedMessage(ReceivedInfoEnum.groupLabels);
                                    groupLabelCount = 0;
                                    PacketReceivedCount(44);
                                }
                            }
                            else if (data.buffer[43] == 0x31)
                            {
                                // The name comes from tempGroupName, not from the reply, which
                                // carries only the confirmation.
                                driverOptionPageViewModel.WhiteBoardBtnList[0].Title = tempGroupName[0];
                                currentDriver.GroupNames[0] = tempGroupName[0];
                                driverOptionPageViewModel.GroupChanged();
                            }
                            break;
                        case 0x8528:
                            if (data.buffer[43] == 0x21)
                            {
                                var driverLabel2 = ReadLabel(data);
                                // For group 2 a label needs only more than one character to be
                                // accepted.
                                if (!String.IsNullOrEmpty(driverLabel2) & driverLabel2.Length > 1)
                                {
                                    driverOptionPageViewModel.WhiteBoardBtnList[1].Title = driverLabel2;
                                    currentDriver.GroupNames[1] = driverLabel2;
                                }
                                groupLabelCount++;
                                if (groupLabelCount == 4)
                                {
                                    DriverInfoReceiveVM.ReceivedMessage(ReceivedInfoEnum.groupLabels);
                                    groupLabelCount = 0;
                                }
                                // Registered on every GET reply for this group, so id 44 can join
                                // the set before all four labels have arrived.
                                PacketReceivedCount(44);
                            }
                            else if (data.buffer[43] == 0x31)
                            {
                                driverOptionPageViewModel.WhiteBoardBtnList[1].Title = tempGroupName[1];
                                currentDriver.GroupNames[1] = tempGroupName[1];
                                driverOptionPageViewModel.GroupChanged();
                            }
                            break;
                        // Group 3 label, handled like group 2 but with the more-than-two-character
                        // rule.
                        case 0x8529:
                            if (data.buffer[43] == 0x21)
                            {
                                var driverLabel3 = ReadLabel(data);
                                if (!String.IsNullOrEmpty(driverLabel3) & driverLabel3.Length > 2)
                                {
                                    driverOptionPageViewModel.WhiteBoardBtnList[2].Title = driverLabel3;
                                    currentDriver.GroupNames[2] = driverLabel3;
                                }
                                groupLabelCount++;
                                if (groupLabelCount == 4)
                                {
                                    DriverInfoReceiveVM.ReceivedMessage(ReceivedInfoEnum.groupLabels);
                                    groupLabelCount = 0;
                                }
                                PacketReceivedCount(44);
                            }
                            else if (data.buffer[43] == 0x31)
                            {
                                driverOptionPageViewModel.WhiteBoardBtnList[2].Title = tempGroupName[2];
                                currentDriver.GroupNames[2] = tempGroupName[2];
                                driverOptionPageViewModel.GroupChanged();
                            }
                            break;
                        // Group 4 label, handled like group 3.
                        case 0x852A:
                            if (data.buffer[43] == 0x21)
                            {
                                var driverLabel4 = ReadLabel(data);
                                if (!String.IsNullOrEmpty(driverLabel4) & driverLabel4.Length > 2)
                                {
                                    driverOptionPageViewModel.WhiteBoardBtnList[3].Title = driverLabel4;
                                    currentDriver.GroupNames[3] = driverLabel4;
                                }
                                groupLabelCount++;
                                if (groupLabelCount == 4)
                                {
                                    DriverInfoReceiveVM.ReceivedMessage(ReceivedInfoEnum.groupLabels);
                                    groupLabelCount = 0;
                                }
                                PacketReceivedCount(44);
                            }
                            else if (data.buffer[43] == 0x31)
                            {
                                driverOptionPageViewModel.WhiteBoardBtnList[3].Title = tempGroupName[3];
                                currentDriver.GroupNames[3] = tempGroupName[3];
                                driverOptionPageViewModel.GroupChanged();
                            }
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception)
                {

                }
            });
            // Returned before the queued lambda has run, so the caller gets an object whose fields
            // are not filled yet.
            return recPack;
        }

        /// <summary>
        /// Copies length bytes starting at offset 47. It throws when the buffer ends earlier, and
        /// the caller's catch then skips the reply.
        /// </summary>
        private static byte[] ReadPayload(ArtNetRecieveData data, int length)
        {
            List<byte> payload = new List<byte>();
            for (int i = 0; i < length; i++)
            {
                payload.Add(data.buffer[47 + i]);
            }
            return payload.ToArray();
        }

        /// <summary>
        /// Same label extraction as the 0x0082 case. It finds the last non-zero byte, copies from
        /// 47 up to two bytes before it, and returns an empty string when every byte is zero.
        /// </summary>
        private static string ReadLabel(ArtNetRecieveData data)
        {
            var tempLabelLength = 48;
            bool found = false;
            List<byte> tempList = new List<byte>();
            // Scans from the end. Only the first non-zero byte found from the end sets the length.
            for (int i = data.buffer.Length - 1; i > 0; i--)
            {
                if (!found && data.buffer[i] != 0x00)
                {
                    tempLabelLength = i;
                    found = true;
                }
            }
            // If the last non-zero byte is at index 52, bytes 47–50 become the four-character
            // label.
            for (int i = 47; i < tempLabelLength - 1; i++)
            {
                tempList.Add(data.buffer[i]);
            }
            return Encoding.ASCII.GetString(tempList.ToArray());
        }

        /// <summary>
        /// Records one reply id on the main thread. When all 44 distinct ids (0–36 and 38–44) are
        /// present, it reports the group configuration once and starts reconfiguration from the
        /// received PacketBreakdown.
        /// </summary>
        private void PacketReceivedCount(int value)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Repeats are ignored, so replies that arrive more than once cannot push the count
                // past 44.
                if (!GroupPackets.Contains(value))
                {
                    GroupPackets.Add(value);
                }
                // The count must be exactly 44, so every id has to arrive, including universe (43)
                // and group labels (44). The latch stops a second run.
                if (GroupPackets.Count == 44 && !FinishedGroupReceive)
                {
                    FinishedGroupReceive = true;
                    DriverInfoReceiveVM.ReceivedMessage(ReceivedInfoEnum.groupConfiguration);
                    // Reads currentDriver through the shared instance at this moment, so the
                    // breakdown used is that of the driver selected when the last reply came in.
                    ReconfigurationManager configurationManager = new ReconfigurationManager(ArtNetManager.GetInstance().currentDriver.PacketBreakdown);
                    configurationManager.ConfigurationReceivedComplete();
                }
            });
        }

        /// <summary>
        /// Broadcasts the TOD request on the socket. Drivers answer with TodData, which
        /// Artnet_NewPacket turns into Driver entries.
        /// </summary>
        private void SendPackeT(ArtTodRequestPacket artTodRequestPacket, ArtNetSocket artnetSocket)
        {
            artnetSocket.Send(artTodRequestPacket);
        }

        /// <summary>
        /// Sends a SET (command class 0x30) on the two-byte PID to currentDriver with the given
        /// data. SendConfig, SetDriverClock and SendMode use it.
        /// </summary>
        public void SendRDMPacket(byte[] pid, byte[] data)
        {
            // The packet is also kept in rdmPackage, where GetDriverClock stores its packet too,
            // so the field always holds the latest of the two.
            int i = 0x30;
            rdmPackage = new ArtRdmPacket(currentDriver.devicePH.uid, SourceUID, transaction++, i, pid[0], pid[1], Net, SubUni, data);
            currentDriver.artnet.SendTo(currentDriver.artnet, rdmPackage, currentDriver.IP);
        }

    }
}
