/*
 * Keeps a list of DCCTConfiguration entries and a group number. Replacing either with a different
 * value raises PropertyChanged. RaisePropertyChanged takes the name explicitly, while
 * OnPropertyChanged fills it in from the calling member.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace garteNex.Models
{
    public class DCCTPropertiesModel : PropertyModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        List<PropertiesViews.DCCTConfiguration> dcct = new List<PropertiesViews.DCCTConfiguration>();
        public List<PropertiesViews.DCCTConfiguration> dCCTs { get => dcct; set
            {
                // List equality is by reference. Adding items to the current list raises no event;
                // only assigning a different list instance does.
                if (Equals(dCCTs, value))
                    return;
                dcct = value;
                RaisePropertyChanged(nameof(dCCTs));
            }
        }
        int groupsNo;
        public int groupNo { get => groupsNo; set
            {
                if (groupsNo == value)
                    return;
                groupsNo = value;
                // The name is passed as a literal, so renaming groupNo also means updating this
                // string.
                RaisePropertyChanged ("groupNo");
            }
        }

        public void RaisePropertyChanged (string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
