/*
 * Stores a group number and config, parameter and map status strings, each "Sending..." at first,
 * for binding. A setter raises PropertyChanged with its property's name only when the new value
 * differs from the stored one. Nothing in the class assigns these values, so the code that owns it
 * must set them.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace garteNex.SendingViewModels
{
    public class RGBCycleViewModel : INotifyPropertyChanged
    {
        public RGBCycleViewModel()
        {
        }

        private int _groupNumber;
        public int groupNumber
        {
            get { return _groupNumber; }
            set
            {
                if (_groupNumber == value)
                    return;

                _groupNumber = value;
                OnPropertyChanged();
            }
        }

        private string _configConfirmation = "Sending...";
        public string configConfirmation
        {
            get { return _configConfirmation; }
            set
            {
                // Ordinal equality needs an exact character match, and null against null counts as
                // equal, so the event is not raised.
                if (string.Equals(_configConfirmation, value, StringComparison.Ordinal))
                    return;

                _configConfirmation = value;
                OnPropertyChanged();
            }
        }

        private string _paramConfirmation = "Sending...";
        public string paramConfirmation
        {
            get { return _paramConfirmation; }
            set
            {
                if (string.Equals(_paramConfirmation, value, StringComparison.Ordinal))
                    return;

                _paramConfirmation = value;
                OnPropertyChanged();
            }
        }

        private string _mapConfirmation = "Sending...";
        public string mapConfirmation
        {
            get { return _mapConfirmation; }
            set
            {
                if (string.Equals(_mapConfirmation, value, StringComparison.Ordinal))
                    return;

                _mapConfirmation = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName passes the name of the setter's property, so calls need no argument.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The local copy keeps the checked delegate and the invoked delegate the same, even if
            // a handler unsubscribes in between.
            PropertyChangedEventHandler changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
