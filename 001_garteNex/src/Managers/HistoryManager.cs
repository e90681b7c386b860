/*
 * A single shared ObservableCollection of HistoryObj entries. GetInstance creates it on the first
 * call, and callers add or remove entries directly.
 */
using System.Collections.ObjectModel;
using garteNex.Models;
using Xamarin.Forms;

namespace garteNex.Managers
{
    public class HistoryManager : ObservableCollection<HistoryObj>
    {
        private static HistoryManager instance;
        
        public static HistoryManager GetInstance()
        {
            if (instance == null)
            {
                instance = new HistoryManager();
            }
            return instance;
        }
    }
}
