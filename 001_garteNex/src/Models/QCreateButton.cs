/*
 * Bindable state for one quick-create button: its zone index, device type, drop-down
 * configuration, title and colours. Every setter skips equal values and otherwise raises
 * OnPropertyChanged, so views update only on real changes. Invalidate, ShowAvailable and Validate
 * switch between three looks by setting border, opacity, background and text colour together. Each
 * derives its background from ValidateColour, so ValidateColour has to be set before any of them
 * is called.
 */
using garteNex.Enums;
using garteNex.ViewModels;
using System;
using Xamarin.Forms;

namespace garteNex.Models
{
    public class QCreateButton : BaseViewModel
    {
        private int _listIndex;
        public int listIndex
        {
            get { return _listIndex; }
            set
            {
                if (_listIndex == value)
                    return;

                _listIndex = value;
                OnPropertyChanged(nameof(listIndex));
            }
        }

        private DeviceType _deviceType;
        public DeviceType DeviceType
        {
            get { return _deviceType; }
            set
            {
                if (_deviceType == value)
                    return;

                _deviceType = value;
                OnPropertyChanged(nameof(DeviceType));
            }
        }

        /// <summary>
        /// Starting values are white text, a transparent border and opacity 0.98; Validate later
        /// sets 0.99, not 0.98.
        /// </summary>
        private Color _textColour = Color.White;
        public Color TextColour
        {
            get { return _textColour; }
            set
            {
                if (_textColour == value)
                    return;

                _textColour = value;
                OnPropertyChanged(nameof(TextColour));
            }
        }

        private string _buttonTitle;
        public string ButtonTitle
        {
            get { return _buttonTitle; }
            set
            {
                if (String.Equals(_buttonTitle, value, StringComparison.Ordinal))
                    return;

                _buttonTitle = value;
                OnPropertyChanged(nameof(ButtonTitle));
            }
        }

        private Color _buttonBkColour;
        public Color ButtonBkColour
        {
            get { return _buttonBkColour; }
            set
            {
                if (_buttonBkColour == value)
                    return;

                _buttonBkColour = value;
                OnPropertyChanged(nameof(ButtonBkColour));
            }
        }

        private Color _validateColour;
        public Color ValidateColour
        {
            get { return _validateColour; }
            set
            {
                if (_validateColour == value)
                    return;

                _validateColour = value;
                OnPropertyChanged(nameof(ValidateColour));
            }
        }

        private Color _invalidateColour;
        public Color InvalidateColour
        {
            get { return _invalidateColour; }
            set
            {
                if (_invalidateColour == value)
                    return;

                _invalidateColour = value;
                OnPropertyChanged(nameof(InvalidateColour));
            }
        }

        private Color _borderColour = Color.Transparent;
        public Color BorderColour
        {
            get { return _borderColour; }
            set
            {
                if (_borderColour == value)
                    return;

                _borderColour = value;
                OnPropertyChanged(nameof(BorderColour));
            }
        }

        /// <summary>
        /// Opacity uses exact double equality, so any different value, however close, notifies.
        /// </summary>
        private double _opacityLvl = 0.98;
        public double Opacity
        {
            get { return _opacityLvl; }
            set
            {
                if (_opacityLvl == value)
                    return;

                _opacityLvl = value;
                OnPropertyChanged(nameof(Opacity));
            }
        }

        private DropDownType _dropDownType;
        public DropDownType Config
        {
            get { return _dropDownType; }
            // The internal setter lets object initializers inside this assembly assign Config, as
            // QCreateListModel does, but code outside the assembly cannot.
            internal set
            {
                if (_dropDownType == value)
                    return;

                _dropDownType = value;
                OnPropertyChanged(nameof(Config));
            }
        }

        #region VARIOUS BUTTON COLOUR SETUPS
        /// <summary>
        /// Dimmed look: dark grey border and text, opacity 0.9, and a background 0.2 lighter in
        /// luminosity than ValidateColour.
        /// </summary>
        public void Invalidate()
        {
            BorderColour = Color.DarkGray;
            Opacity = 0.9;
            ButtonBkColour = ValidateColour.AddLuminosity(0.2);
            TextColour = Color.DarkGray;
        }

        /// <summary>
        /// Highlighted look: red border, full opacity, white text and a background 0.25 darker in
        /// luminosity than ValidateColour.
        /// </summary>
        public void ShowAvailable()
        {
            BorderColour = Color.Red;
            Opacity = 1.0;
            ButtonBkColour = ValidateColour.AddLuminosity(-0.25);
            TextColour = Color.White;
        }

        /// <summary>
        /// Normal look: transparent border, opacity 0.99, white text and the plain ValidateColour
        /// background; calling it again in this state raises no notifications because every value
        /// is unchanged.
        /// </summary>
        public void Validate()
        {
            BorderColour = Color.Transparent;
            Opacity = 0.99;
            ButtonBkColour = ValidateColour;
            TextColour = Color.White;
        }
        #endregion
    }
}
