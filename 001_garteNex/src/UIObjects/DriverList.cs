/*
 * Holds Driver objects in an observable collection and keeps a static reference to the most
 * recently constructed list, which GetDriverUIs returns; it returns null until one is built.
 */
using garteNex.Managers;
using System.Collections.ObjectModel;
using garteNex.ViewModels;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace garteNex.UIObjects
{
    public class DriverList : ObservableCollection<Driver>, INotifyPropertyChanged
    {
        private static DriverList instance;



        /// <summary>
        /// Makes the base collection's protected PropertyChanged event public by forwarding
        /// subscriptions to it.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged
        {
            add { base.PropertyChanged += value; }
            remove { base.PropertyChanged -= value; }
        }

        public static DriverList GetDriverUIs()
        {
            return instance;
        }



        public DriverList()
        {
            instance = this;

        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
    }
}
