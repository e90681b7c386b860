/*
 * Models the set of whiteboards. WhiteBoards is an observable collection of CompleteBoard, and
 * each CompleteBoard bundles one board's group number, WhiteBoard contents, identifier, connection
 * list, selection flag, title, background colour and CCT values. Every CompleteBoard setter skips
 * equal values and otherwise raises PropertyChanged with the property's name. The selection,
 * title, colour and CCT setters are internal, so only code in this assembly changes them.
 */
using garteNex.Models;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using garteNex.Managers;
using garteNex.UIObjects;

namespace garteNex.ViewModels
{
    public class WhiteBoards : ObservableCollection<CompleteBoard>, INotifyPropertyChanged
    {
        /// <summary>
        /// The class lists INotifyPropertyChanged again, so subscribers through that interface
        /// receive this event instead of the base collection's. It fires only when
        /// OnPropertyChanged below is called, and CollectionChanged is unaffected.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copying the handler to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public WhiteBoards()
        {

        }
    }

    public class CompleteBoard : INotifyPropertyChanged
    {
      
        int _group;
         public int Group
        {
            get => _group;
            set
            {
                if (_group == value)
                    return;
                _group = value;
                OnPropertyChanged();

            }
        }

        WhiteBoard _whiteBoard;
        public WhiteBoard whiteBoard
        {
            get => _whiteBoard;
            set
            {
                // Static Equals handles null on either side. For a WhiteBoard it compares
                // references, so a different collection with the same items still raises a
                // notification.
                if (Equals(_whiteBoard, value))
                    return;
                _whiteBoard = value;
                OnPropertyChanged();

            }
        }

        /// <summary>
        /// Each instance gets a fresh Guid when created; assigning ID replaces it.
        /// </summary>
        Guid _Id = Guid.NewGuid();
        public Guid ID
        {
            get => _Id;
            set
            {
                if (_Id == value)
                    return;
                _Id = value;
                OnPropertyChanged();

            }
        }

        ObservableCollection<ConnectedWhiteboardBtns> _connected;
        public ObservableCollection<ConnectedWhiteboardBtns> connected
        {
            get => _connected;
            set
            {
                if (Equals(_connected, value))
                    return;
                _connected = value;
                OnPropertyChanged();

            }
        }

        bool _selected;
        public bool Selected
        {
            get => _selected;
            internal set
            {
                if (_selected == value)
                    return;
                _selected = value;
                OnPropertyChanged();

            }
        }

        string _title;
        public string Title
        {
            get => _title;
            internal set
            {
                if (_title == value)
                    return;
                _title = value;
                OnPropertyChanged();

            }
        }

        Xamarin.Forms.Color _backgroundClr;
        public Xamarin.Forms.Color BackGroundClr
        {
            get => _backgroundClr;
            internal set
            {
                if (_backgroundClr == value)
                    return;
                _backgroundClr = value;
                OnPropertyChanged();
            }
        }

        CCTValues _CCTValue;
        public CCTValues CCTValue
        {
            get => _CCTValue;
            internal set
            {
                // Whether a change is raised depends on the equality that CCTValues defines.
                if (Equals(_CCTValue, value))
                    return;
                _CCTValue = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = ""  )
        {
            var handler = PropertyChanged;
            if ( handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
   
    }

}
