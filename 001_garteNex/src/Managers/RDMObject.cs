/*
 * Bindable record describing one RDM exchange with a driver: the target address, payload bytes,
 * owning Driver, a confirmation flag, a group number, uID and pID byte arrays, and a TaskType.
 * Each setter returns early when the value is unchanged and otherwise raises PropertyChanged with
 * the property's name. There is no logic beyond that notification.
 */
using System.ComponentModel;
using System.Net;
using System.Runtime.CompilerServices;
using garteNex.Enums;

namespace garteNex.Managers
{
    public class RDMObject : INotifyPropertyChanged
    {
        private IPAddress _ip;
        private byte[] _data;
        private Driver _driver;
        private bool _confirmation;
        private int _group;
        private byte[] _uID;
        /// <summary>
        /// Starts as a two-byte zero array, while uID and data start null.
        /// </summary>
        private byte[] _pID = new byte[2];
        private TaskType _type;

        public IPAddress IP
        {
            get => _ip;
            set
            {
                if (Equals(_ip, value)) return;
                _ip = value;
                OnPropertyChanged();
            }
        }
        public byte[] data
        {
            get => _data;
            set
            {
                // Array properties compare by reference, so assigning a new array with the same
                // bytes still notifies, and editing bytes in place does not.
                if (Equals(_data, value)) return;
                _data = value;
                OnPropertyChanged();
            }
        }

        public Driver driver
        {
            get => _driver;
            set
            {
                if (Equals(_driver, value)) return;
                _driver = value;
                OnPropertyChanged();
            }
        }

        public bool Confirmation
        {
            get => _confirmation;
            set
            {
                if (_confirmation == value) return;
                _confirmation = value;
                OnPropertyChanged();
            }
        }

        public byte[] pID
        {
            get => _pID;
            set
            {
                if (Equals(_pID, value)) return;
                _pID = value;
                OnPropertyChanged();
            }
        }

        public int group
        {
            get => _group;
            set
            {
                if (_group == value) return;
                _group = value;
                OnPropertyChanged();
            }
        }

        public byte[] uID
        {
            get => _uID;
            set
            {
                if (Equals(_uID, value)) return;
                _uID = value;
                OnPropertyChanged();
            }
        }

        public TaskType type
        {
            get => _type;
            set
            {
                if (_type == value) return;
                _type = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called with no argument from each setter, so CallerMemberName fills in the property's
        /// own name for bound views.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
