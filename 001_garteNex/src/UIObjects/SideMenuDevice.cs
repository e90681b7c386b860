/*
 * Describes one entry inside a side menu section: its title, device kind, owning drop-down
 * section, button background colour, menu state and a visibility flag. Every property raises
 * PropertyChanged through OnPropertyChanged only when its value actually changes, so bindings can
 * update the entry in place. The SideMenuInput, SideMenuOutput and SideMenuPolicy constructors
 * build instances with object initializers. They set deviceTitle, deviceType, type and
 * btnBkColour, and leave StateInMenu and visibility at their defaults.
 */
using garteNex.Enums;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace garteNex.UIObjects
{
    public class SideMenuDevice : INotifyPropertyChanged
    {
        #region Declaration and Initialization

        //////////////////////////////////////////////
        // Variables
        //////////////////////////////////////////////
        #region Variables

        // Declare variables
        private SideMenuState _stateInMenu;
        private Color _btnBkColour;
        private string _deviceTitle;
        private DeviceType _deviceType;
        private DropDownType _type;

        /// <summary>
        /// _visibility is public, so code that writes the field directly bypasses the visibility
        /// setter and raises no PropertyChanged; assign through visibility so that bindings notice.
        /// </summary>
        public bool _visibility;

        #endregion

        #endregion

        //////////////////////////////////////////////
        // Properties
        //////////////////////////////////////////////
        #region Properties

        // Create public variables
        public SideMenuState StateInMenu
        {
            get => _stateInMenu;
            set
            {
                if (_stateInMenu == value)
                {
                    return;
                }

                _stateInMenu = value;
                OnPropertyChanged();
            }
        }

        public Color btnBkColour
        {
            get => _btnBkColour;
            set
            {
                // Color compares by its component values, so assigning an equal colour built
                // elsewhere, such as another Color.FromHex with the same hex text, raises nothing.
                if (_btnBkColour == value)
                {
                    return;
                }

                _btnBkColour = value;
                OnPropertyChanged();
            }
        }

        public string deviceTitle
        {
            get => _deviceTitle;
            set
            {
                if (string.Equals(_deviceTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                _deviceTitle = value;
                OnPropertyChanged();
            }
        }

        public DeviceType deviceType
        {
            get => _deviceType;
            set
            {
                if (_deviceType == value)
                {
                    return;
                }

                _deviceType = value;
                OnPropertyChanged();
            }
        }

        public DropDownType type
        {
            get => _type;
            set
            {
                if (_type == value)
                {
                    return;
                }

                _type = value;
                OnPropertyChanged();
            }
        }

        public bool visibility
        {
            get => _visibility;
            set
            {
                if (_visibility == value)
                {
                    return;
                }

                _visibility = value;
                OnPropertyChanged();
            }
        }

        #endregion

        //////////////////////////////////////////////
        // Helpers
        //////////////////////////////////////////////
        #region Helpers

        #region INotifyPropertyChanged implementation

        // INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;

        // Raise the property changed event
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscriber attached, the null-conditional call does nothing. The property
            // name comes from CallerMemberName, so each setter reports its own name without
            // passing it.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #endregion
    }
}
