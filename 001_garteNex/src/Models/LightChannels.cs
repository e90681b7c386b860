/*
 * An observable list of LightChannel items that also carries an integer LightType and notifies
 * when it changes.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace garteNex.Models
{
    public class LightChannels : ObservableCollection<LightChannel>
    {
        int sType;
        public int LightType { get => sType; 
            set
            {
                if (sType == value)
                    return;
                sType = value;
                // ObservableCollection's protected OnPropertyChanged takes event args rather than
                // a name, so the args are built here.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(LightType)));
            }
        }
    }
}
