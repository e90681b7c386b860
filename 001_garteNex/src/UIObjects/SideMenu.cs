/*
 * A bindable list that holds the three top-level side menu sections in order: Controllers,
 * Policies, Lights.
 */
using System.Collections.ObjectModel;

namespace garteNex.UIObjects
{
    public class SideMenu : ObservableCollection<SideMenuObject>
    {
        public SideMenu()
        {
            Add(new SideMenuInput());
            Add(new SideMenuPolicy());
            Add(new SideMenuOutput());
        }
    }
}
