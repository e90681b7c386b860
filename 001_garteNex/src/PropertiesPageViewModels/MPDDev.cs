/*
 * Bindable state for an MPDDev with an up side and a down side. Each side has an activation type,
 * a picker index, a title and its own list of sixteen option labels. The MPDDev also has an
 * identified flag and a count. Every setter returns early on an unchanged value and otherwise
 * raises PropertyChanged with the property name passed explicitly.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using garteNex.Enums;

namespace garteNex.PropertiesPageViewModels
{
    public class MPDDev : INotifyPropertyChanged
    {
        MpdActivationType _typeUp;
        MpdActivationType _typeDown;
        bool _identified;
        int _count;
        int _indexUp;
        int _indexDown;
        string _titleUp_SwitchI;
        string _titleDown_SwitchI;

        /// <summary>
        /// The up and down lists start with identical labels but are separate instances, so editing
        /// one side's list leaves the other untouched.
        /// </summary>
        ObservableCollection<string> _pickerItemsUp = new ObservableCollection<string>() { "None", "Switched", "Go To Level 1", "Go To Level 2", "Go To Level 3", "Go To Level 4", "Go To Level 5", "Go To Level 6", "Go To Level 7", "Go To Level 8", "Go to Level Override", "Go to Level Timer", "Step Up", "Raise", "Step Down", "Lower" };

        ObservableCollection<string> _pickerItemsDown = new ObservableCollection<string>() { "None", "Switched", "Go To Level 1", "Go To Level 2", "Go To Level 3", "Go To Level 4", "Go To Level 5", "Go To Level 6", "Go To Level 7", "Go To Level 8", "Go to Level Override", "Go to Level Timer", "Step Up", "Raise", "Step Down", "Lower" };

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setting typeUp does not update indexUp or titleUp_SwitchI; each property changes
        /// independently, and the down side works the same way.
        /// </summary>
        public MpdActivationType typeUp
        {
            get => _typeUp;
            set
            {
                if (_typeUp == value)
                    return;
                _typeUp = value;
                // The names are passed as literals, so renaming a property also means updating its
                // string, or bindings stop receiving its changes.
                OnPropertyChanged("typeUp");
            }
        }

        public MpdActivationType typeDown
        {
            get => _typeDown;
            set
            {
                if (_typeDown == value)
                    return;
                _typeDown = value;
                OnPropertyChanged("typeDown");
            }
        }

        public bool Identified
        {
            get => _identified;
            set
            {
                if (_identified == value)
                    return;
                _identified = value;
                OnPropertyChanged("Identified");
            }
        }

        public int count
        {
            get => _count;
            set
            {
                if (_count == value)
                    return;
                _count = value;
                OnPropertyChanged("count");
            }
        }

        public ObservableCollection<string> pickerItemsUp
        {
            get => _pickerItemsUp;
            set
            {
                // Collections compare by reference here, so only assigning a different collection
                // raises this event; adding or removing labels is reported through the
                // collection's own CollectionChanged.
                if (Equals(pickerItemsUp, value))
                    return;
                _pickerItemsUp = value;
                OnPropertyChanged("pickerItemsUp");
            }
        }

        public ObservableCollection<string> pickerItemsDown
        {
            get => _pickerItemsDown;
            set
            {
                if (Equals(pickerItemsDown, value))
                    return;
                _pickerItemsDown = value;
                OnPropertyChanged("pickerItemsDown");
            }
        }

        /// <summary>
        /// A plain integer with no range check; with the default labels, 0 is None, 1 is Switched
        /// and 15 is Lower.
        /// </summary>
        public int indexUp
        {
            get => _indexUp;
            set
            {
                if (_indexUp == value)
                    return;
                _indexUp = value;
                OnPropertyChanged("indexUp");
            }
        }

        public int indexDown
        {
            get => _indexDown;
            set
            {
                if (_indexDown == value)
                    return;
                _indexDown = value;
                OnPropertyChanged("indexDown");
            }
        }

        public string titleUp_SwitchI
        {
            get => _titleUp_SwitchI;
            set
            {
                if (_titleUp_SwitchI == value)
                    return;
                _titleUp_SwitchI = value;
                OnPropertyChanged("titleUp_SwitchI");
            }
        }

        public string titleDown_SwitchI
        {
            get => _titleDown_SwitchI;
            set
            {
                if (_titleDown_SwitchI == value)
                    return;
                _titleDown_SwitchI = value;
                OnPropertyChanged("titleDown_SwitchI");
            }
        }

        /// <summary>
        /// CallerMemberName supplies the caller's name only when no argument is given, and every
        /// setter here passes one.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
