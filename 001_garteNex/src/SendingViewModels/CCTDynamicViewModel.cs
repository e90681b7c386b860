/*
 * Holds a group number and three status strings for config, parameter and map, each starting as
 * "Sending...", for data binding. Each setter that receives a different value stores it and raises
 * PropertyChanged under the property's name. Nothing in the class changes the values itself, so
 * whoever holds the instance must set them.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace garteNex.SendingViewModels
{
    public class CCTDynamicViewModel : INotifyPropertyChanged
    {
        public CCTDynamicViewModel()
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
                // Ordinal comparison counts strings as equal only when every character matches
                // exactly, and null equals null, so clearing an already null label raises nothing.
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
        /// CallerMemberName fills propertyName with the calling setter's property name, so the
        /// setters pass no argument.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the handler to a local means a subscriber removed between the null check and
            // the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
