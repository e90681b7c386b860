/*
 * Keeps a group number plus config, parameter and map status strings, all labels starting as
 * "Sending...", for views to bind to. A setter stores a value only when it differs from the
 * current one and then raises PropertyChanged named after that property. The class never updates
 * these values on its own; its holder assigns them.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace garteNex.SendingViewModels
{
    public class CCTStaticViewModel : INotifyPropertyChanged
    {
        public CCTStaticViewModel()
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
                // Ordinal comparison makes two strings equal only on an exact character match, and
                // two nulls count as equal, so no event fires for them.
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
        /// The compiler supplies the setter's property name through CallerMemberName, so no name is
        /// passed by hand.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Reading the event into a local first keeps the null check and the invocation on the
            // same delegate, even if a handler is removed in between.
            PropertyChangedEventHandler changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
