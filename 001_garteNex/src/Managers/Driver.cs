/*
 * Bindable model of one driver seen on the network, exposing its address, socket, display state
 * and configuration data to Xamarin.Forms views. IP, IPString, artnet and name are set once by the
 * constructor through private setters. Every other property can be reassigned and raises
 * PropertyChanged only when the new value differs. Array properties compare by reference, so
 * writing into an existing array raises nothing, while assigning a new array always does, even
 * with equal contents. OnPropertyChanged also ties the display to liveness: changing alive sets
 * backColour and opacity, which then raise their own notifications.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.CompilerServices;
using ArtNet.Packets;
using ArtNet.Sockets;
using garteNex.Enums;
using garteNex.Models;
using Xamarin.Forms;

namespace garteNex.Managers
{
    public class Driver : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region display parameters

        private IPAddress _ip;
        private ArtNetSocket _artnet;
        /// <summary>
        /// Loaded from an embedded resource named driverImg in MainPage.Assembly each time a Driver
        /// is constructed.
        /// </summary>
        private ImageSource _image = ImageSource.FromResource("driverImg", MainPage.Assembly);
        /// <summary>
        /// This is the colour that OnPropertyChanged restores when alive becomes true, so a new
        /// driver already looks alive without any setter running.
        /// </summary>
        private Color _backColour = Color.FromHex("#bcac93");
        private OccPH _occPH;
        private MpdPH _mpdPH;
        private DevicePH _devicePH;
        private MpaPH _mpaPH;
        
        private DriverType _driverType;
        private Color _FRBackClr = Color.FromHex("#38292c");
        private bool _toggled;
        /// <summary>
        /// Starts as 512 zero bytes. Replacing the array raises PropertyChanged, but writing into
        /// its elements does not.
        /// </summary>
        private byte[] _lightBuffer = new byte[512];

        public IPAddress IP
        {
            get => _ip;
            // The setter is private, so only the constructor assigns the address, and IPString is
            // derived from it there, which keeps the two in step.
            private set
            {
                // Equals(object, object) calls IPAddress.Equals, so two objects for the same
                // address count as unchanged.
                if (Equals(_ip, value)) return;
                _ip = value;
                OnPropertyChanged();
            }
        }
        public ArtNetSocket artnet
        {
            get => _artnet;
            private set
            {
                if (Equals(_artnet, value)) return;
                _artnet = value;
                OnPropertyChanged();
            }
        }

        public ImageSource image
        {
            get => _image;
            set
            {
                if (Equals(_image, value)) return;
                _image = value;
                OnPropertyChanged();
            }
        }


        public Color backColour
        {
            get => _backColour;
            set
            {
                // Color is a value type, so == compares its components rather than references.
                if (_backColour == value) return;
                _backColour = value;
                OnPropertyChanged();
            }
        }

        public OccPH occPH
        {
            get => _occPH;
            set
            {
                if (Equals(_occPH, value)) return;
                _occPH = value;
                OnPropertyChanged();
            }
        }

        public MpdPH mpdPH
        {
            get => _mpdPH;
            set
            {
                if (Equals(_mpdPH, value)) return;
                _mpdPH = value;
                OnPropertyChanged();
            }
        }

        public DevicePH devicePH
        {
            get => _devicePH;
            set
            {
                if (Equals(_devicePH, value)) return;
                _devicePH = value;
                OnPropertyChanged();
            }
        }

        public MpaPH mpaPH
        {
            get => _mpaPH;
            set
            {
                if (Equals(_mpaPH, value)) return;
                _mpaPH = value;
                OnPropertyChanged();
            }
        }
        public DriverType driverType
        {
            get => _driverType;
            set
            {
                if (_driverType == value) return;
                _driverType = value;
                OnPropertyChanged();
            }
        }

        public Color FRBackClr
        {
            get => _FRBackClr;
            set
            {
                if (_FRBackClr == value) return;
                _FRBackClr = value;
                OnPropertyChanged();
            }
        }

        public bool Toggled
        {
            get => _toggled;
            set
            {
                if (_toggled == value) return;
                _toggled = value;
                OnPropertyChanged();
            }
        }
        public byte[] lightBuffer
        {
            get => _lightBuffer;
            set
            {
                // Equals on arrays is reference equality, so assigning a new array with identical
                // bytes still notifies.
                if (Equals(_lightBuffer, value)) return;
                _lightBuffer = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Starts at 1, which matches the opacity OnPropertyChanged sets when alive is true.
        /// </summary>
        private double _opacity = 1;

        public double opacity
        {
            get => _opacity;
            set
            {
                if (_opacity == value) return;
                _opacity = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The field initializer bypasses the setter, so OnPropertyChanged never runs for this
        /// initial true. The defaults of backColour and opacity already match the alive branch.
        /// </summary>
        private bool _alive = true;

        public bool alive
        {
            get => _alive;
            set
            {
                if (_alive == value) return;
                _alive = value;
                OnPropertyChanged();
            }
        }

        private DateTime _lastSeen;

        public DateTime lastSeen
        {
            get => _lastSeen;
            set
            {
                // DateTime.Equals compares ticks, so any different timestamp notifies.
                if (DateTime.Equals(_lastSeen, value)) return;
                _lastSeen = value;
                OnPropertyChanged();
            }
        }

        private string _name;

        public string name
        {
            get => _name;
            private set
            {
                // Ordinal comparison, so a change only in letter case still counts as a change.
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                OnPropertyChanged();
            }
        }

        private PacketBreakdownModel _packetBreakdown;

        public PacketBreakdownModel PacketBreakdown
        {
            get => _packetBreakdown;
            set
            {
                if (Equals(_packetBreakdown, value)) return;
                _packetBreakdown = value;
                OnPropertyChanged();
            }
        }

        private int[] _lightDMXAddresses;

        public int[] lightDMXAddresses
        {
            get => _lightDMXAddresses;
            set
            {
                if (Equals(_lightDMXAddresses, value)) return;
                _lightDMXAddresses = value;
                OnPropertyChanged();
            }
        }

        private byte[] _universe;

        public byte[] universe
        {
            get => _universe;
            set
            {
                if (Equals(_universe, value)) return;
                _universe = value;
                OnPropertyChanged();
            }
        }

        private string _IPString;

        public string IPString
        {
            get => _IPString;
            private set
            {
                if (string.Equals(_IPString, value, StringComparison.Ordinal)) return;
                _IPString = value;
                OnPropertyChanged();
            }
        }
        #endregion

        private DriverClockObject _clock;

        public DriverClockObject clock
        {
            get => _clock;
            set
            {
                if (Equals(_clock, value)) return;
                _clock = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Four slots, all null until assigned. Replacing the array notifies, but setting a single
        /// element does not.
        /// </summary>
        private string[] _groupNames = new string[4];

        public string[] GroupNames
        {
            get => _groupNames;
            set
            {
                // Compares through the getter, which returns the same field, so this behaves like
                // the other setters.
                if (Equals(GroupNames, value)) return;
                _groupNames = value;
                OnPropertyChanged();
            }
        }


        private ushort _maxConstantValue;

        public ushort MaxConstantValue
        {
            get => _maxConstantValue;
            set
            {
                if (_maxConstantValue == value) return;
                _maxConstantValue = value;
                OnPropertyChanged();
            }
        }

        private byte[] _taskMode;

        public byte[] Task_Mode
        {
            get => _taskMode;
            // Internal setter: code outside this assembly can read Task_Mode but cannot replace
            // it.
            internal set
            {
                if (Equals(_taskMode, value)) return;
                _taskMode = value;
                OnPropertyChanged();
            }
        }

        private ushort _minConstantValue;

        public ushort MinConstantValue
        {
            get => _minConstantValue;
            set
            {
                if (_minConstantValue == value) return;
                _minConstantValue = value;
                OnPropertyChanged();
            }
        }

        private double[] _constantValues;

        public double[] ConstantValues
        {
            get => _constantValues;
            set
            {
                if (Equals(ConstantValues, value)) return;
                _constantValues = value;
                OnPropertyChanged();
            }
        }

        private string _DriverLabel;

        public string DriverLabel
        {
            get => _DriverLabel;
            set
            {
                if (string.Equals(_DriverLabel, value, StringComparison.Ordinal)) return;
                _DriverLabel = value;
                OnPropertyChanged();
            }
        }

        private byte _selectedDay;

        public byte SelectedDay
        {
            get => _selectedDay;
            internal set
            {
                if (_selectedDay == value) return;
                _selectedDay = value;
                OnPropertyChanged();
            }
        }
        private string _FirmwareVersion = "111";

        public string FirmwareVersion
        {
            get => _FirmwareVersion;
            set
            {
                if (string.Equals(_FirmwareVersion, value, StringComparison.Ordinal)) return;
                _FirmwareVersion = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// IP must not be null. The IP setter accepts null, but IP.ToString() on the next line then
        /// throws NullReferenceException.
        /// </summary>
        public Driver(IPAddress IP, ArtNetSocket artnet, string name)
        {
            this.IP = IP;
            IPString = IP.ToString();
            this.artnet = artnet;
            this.name = name; 
        }

        /// <summary>
        /// Subscribers hear about the change first, and then the alive case runs. Setting
        /// backColour and opacity re-enters this method under their own names, which do not match
        /// "alive", so it does not loop. Example: setting alive to false raises alive, then
        /// backColour (DimGray), then opacity (0.3). Setting it back to true raises alive,
        /// backColour and opacity again as they return to #bcac93 and 1.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            // Matches the name that CallerMemberName supplies from the alive setter, so renaming
            // that property would stop these display updates. A backColour or opacity assigned
            // directly stays until alive next changes.
            if (propertyName == "alive")
            {
                if (alive)
                {
                    backColour = Color.FromHex("#bcac93");
                    opacity = 1;
                }
                else
                {
                    backColour = Color.DimGray;
                    opacity = 0.3;
                }
            }
        }
    }
}
