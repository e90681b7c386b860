/*
 * Serves as the base for one side menu section. It holds the section title, its drop-down type, a
 * list of SideMenuDevice entries, two flags, a row height, an arrow icon and a command. Subclasses
 * fill in title, downType and the device list in their constructors, and the SideMenu collection
 * gathers three of them. Each property setter stores a new value and raises PropertyChanged only
 * when that value differs from the current one, so bindings see each real change once.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using garteNex.Enums;
using Xamarin.Forms;

namespace garteNex.UIObjects
{
    public class SideMenuObject : INotifyPropertyChanged
    {
        #region Declaration and Initialization

        //////////////////////////////////////////////
        // Variables
        //////////////////////////////////////////////
        #region Variables

        // Declare the private variables
        private string                      _title;
        /// <summary>
        /// _device is public and created with the instance, so subclass constructors can Add to
        /// device right away. Writing the field directly skips the change event that the device
        /// setter raises.
        /// </summary>
        public ObservableCollection<SideMenuDevice> _device = new ObservableCollection<SideMenuDevice>();
        private bool                        _inputBool;
        /// <summary>
        /// _inputBool starts false and _inputBool2 starts true. Nothing in this class changes them,
        /// so their meaning rests on whatever binds to inputBool and inputBool2.
        /// </summary>
        private bool                        _inputBool2         = true;
        private DropDownType                _downType;
        /// <summary>
        /// Built as a field initializer, before any subclass constructor runs, so
        /// Application.Current must exist and hold an OnPlatform&lt;string&gt; under
        /// FontAwesomeSolid; the casts read the current platform's font family string from it.
        /// SideMenuGroupSelect replaces this icon afterwards.
        /// </summary>
        private FontImageSource             _arrowHead          = new FontImageSource
                                                                  {
                                                                      Color = Color.White,
                                                                      Glyph =
                                                                          "\uf0dd",
                                                                      FontFamily
                                                                          =
                                                                          (string)
                                                                          (OnPlatform<
                                                                              string>)
                                                                              Application.Current.Resources["FontAwesomeSolid"]
                                                                  };
        private double                      _rowHeight;
        private Command                     _showHideMenu;

        #endregion

        #endregion

        //////////////////////////////////////////////
        // Properties
        //////////////////////////////////////////////
        #region Properties

        // Setup the public variables
        public string title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }

                _title = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<SideMenuDevice> device
        {
            get => _device;
            set
            {
                // Equals compares collection references. Assigning the same instance raises
                // nothing, while a new collection with equal contents does raise PropertyChanged.
                if (Equals(_device, value))
                {
                    return;
                }

                // Swapping the whole collection notifies bindings of the device property. Add and
                // Remove on the current collection are reported instead by the collection's own
                // CollectionChanged event.
                _device = value;
                OnPropertyChanged();
            }
        }

        public bool inputBool
        {
            get => _inputBool;
            set
            {
                if (_inputBool == value)
                {
                    return;
                }

                _inputBool = value;
                OnPropertyChanged();
            }
        }

        public bool inputBool2
        {
            get => _inputBool2;
            set
            {
                if (_inputBool2 == value)
                {
                    return;
                }

                _inputBool2 = value;
                OnPropertyChanged();
            }
        }

        public DropDownType downType
        {
            get => _downType;
            set
            {
                if (_downType == value)
                {
                    return;
                }

                _downType = value;
                OnPropertyChanged();
            }
        }

        public FontImageSource arrowHead
        {
            get => _arrowHead;
            set
            {
                if (Equals(_arrowHead, value))
                {
                    return;
                }

                _arrowHead = value;
                OnPropertyChanged();
            }
        }

        public double rowHeight
        {
            get => _rowHeight;
            set
            {
                // This is an exact double comparison, so a value that differs only in its last bit
                // still counts as a change and raises PropertyChanged.
                if (_rowHeight == value)
                {
                    return;
                }

                _rowHeight = value;
                OnPropertyChanged();
            }
        }

        public Command showHideMenu
        {
            get => _showHideMenu;
            set
            {
                if (Equals(_showHideMenu, value))
                {
                    return;
                }

                _showHideMenu = value;
                OnPropertyChanged();
            }
        }

        #endregion

        //////////////////////////////////////////////
        // Helpers
        //////////////////////////////////////////////
        #region Helpers

        #region INotifyPropertyChanged implementation

        // Implement the INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        // Implement the INotifyPropertyChanged
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #endregion
    }
}
