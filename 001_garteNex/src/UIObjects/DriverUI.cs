/*
 * Wraps one driver for display. It keeps the driver's name, IP address, last-seen time and alive
 * flag as change-notifying properties, and builds a one-column Grid that stacks a name label, a
 * 150 by 150 image and an address label. Each setter skips both the store and the PropertyChanged
 * event when the new value equals the old one. OnPropertyChanged also reacts to alive: it swaps
 * LiveState between the driverFrameAlive and driverFrameDead resource styles and sets the image
 * opacity, so callers only need to flip alive.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace garteNex.UIObjects
{
    public class DriverUI : INotifyPropertyChanged
    {
        #region Declarations and Initialization

        //////////////////////////////////////////////
        // Variables
        //////////////////////////////////////////////
        #region Variables

        private Image _driverImg;

        private string _name;

        private IPAddress _ipAddress;
        private Grid     _layout = new Grid();
        private DateTime _lastSeen;
        /// <summary>
        /// Starts true to agree with the driverFrameAlive style below. Because the alive setter
        /// returns early on an equal value, assigning true to a new instance raises nothing and
        /// changes no style.
        /// </summary>
        private bool     _alive       = true;
        /// <summary>
        /// Field initializers run before the constructor, so Application.Current must already exist
        /// with an entry under this key; the cast throws if that entry is not a Style.
        /// </summary>
        private Style    _LiveState   = (Style) Application.Current.Resources["driverFrameAlive"];
        private string   _DriverLabel;

        #endregion

        #endregion

        //////////////////////////////////////////////
        // Properties
        //////////////////////////////////////////////
        #region Properties

        public event PropertyChangedEventHandler PropertyChanged;

        public Image driverImg
        {
            get => _driverImg;
            private set
            {
                if (Equals(_driverImg, value))
                {
                    return;
                }

                _driverImg = value;
                OnPropertyChanged();
            }
        }

        public string name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                {
                    return;
                }

                _name = value;
                OnPropertyChanged();
            }
        }

        public IPAddress ipAddress
        {
            get => _ipAddress;
            set
            {
                // Equals uses IPAddress's value comparison here, so assigning a new IPAddress that
                // holds the same address raises no event.
                if (Equals(_ipAddress, value))
                {
                    return;
                }

                _ipAddress = value;
                OnPropertyChanged();
            }
        }

        public bool alive
        {
            get => _alive;
            set
            {
                if (_alive == value)
                {
                    return;
                }

                _alive = value;
                OnPropertyChanged();
            }
        }

        public DateTime lastSeen
        {
            get => _lastSeen;
            set
            {
                if (DateTime.Equals(_lastSeen, value))
                {
                    return;
                }

                _lastSeen = value;
                OnPropertyChanged();
            }
        }

        public Grid layout
        {
            get => _layout;
            set
            {
                if (Equals(_layout, value))
                {
                    return;
                }

                _layout = value;
                OnPropertyChanged();
            }
        }

        public Style LiveState
        {
            get => _LiveState;
            set
            {
                if (Equals(_LiveState, value))
                {
                    return;
                }

                _LiveState = value;
                OnPropertyChanged();
            }
        }

        public string DriverLabel
        {
            get => _DriverLabel;
            set
            {
                if (string.Equals(_DriverLabel, value, StringComparison.Ordinal))
                {
                    return;
                }

                _DriverLabel = value;
                OnPropertyChanged();
            }
        }

        #endregion

        public DriverUI(string name, IPAddress ipAddress)
        {
            // These assignments go through the setters, which raise PropertyChanged before any
            // subscriber can have attached; lastSeen takes the local clock time.
            this.name      = name;
            this.ipAddress = ipAddress;
            lastSeen       = DateTime.Now;

            // The label text is copied from the argument once and is not bound, so later changes
            // to name leave it as it was.
            var _nameView = new Label
                            {
                                Text              = name,
                                HorizontalOptions = LayoutOptions.Center,
                                HorizontalTextAlignment = TextAlignment.
                                                              Center
                            };

            // Loads the embedded resource named driverImg from MainPage.Assembly. It must be
            // stored in the driverImg property before alive can change, because OnPropertyChanged
            // sets its Opacity.
            var _driverImg = new Image
                             {
                                 Source = ImageSource.FromResource("driverImg",
                                      MainPage.Assembly),
                                 HeightRequest = 150,
                                 WidthRequest  = 150
                             };

            driverImg = _driverImg;

            // ipAddress must not be null, since ToString is called on it; like the name label,
            // this text does not follow later changes.
            var _ipAddressView = new Label
                                 {
                                     Text              = ipAddress.ToString(),
                                     HorizontalOptions = LayoutOptions.Center,
                                     HorizontalTextAlignment = TextAlignment.
                                                                   Center
                                 };

            // The three children are placed in rows 0 to 2 of the first column, so they stack
            // top to bottom.
            layout.Children.Add(_nameView, 0, 0);
            layout.Children.Add(_driverImg, 0, 1);
            layout.Children.Add(_ipAddressView, 0, 2);
        }

        //////////////////////////////////////////////
        // Helpers
        //////////////////////////////////////////////
        #region Helpers

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Subscribers hear about an alive change before LiveState is restyled below, and then
            // get a second event for LiveState itself.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Setting LiveState re-enters this method with its own name, which fails this test, so
            // the restyle does not recurse. For example, setting alive to false gives
            // driverFrameDead and opacity 0.3, and setting it back to true gives driverFrameAlive
            // and opacity 1.
            if (propertyName == "alive")
            {
                if (alive)
                {
                    LiveState             = (Style) Application.Current.Resources["driverFrameAlive"];
                    driverImg.Opacity     = 1;
                }
                else
                {
                    LiveState         = (Style) Application.Current.Resources["driverFrameDead"];
                    driverImg.Opacity = .3;
                }
            }
        }

        #endregion
    }
}
