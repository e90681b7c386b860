/*
 * A Xamarin.Forms ContentView holding a page number that raises OnPropertyChanged only when the
 * number actually changes.
 */
using Xamarin.Forms;

namespace garteNex.Models
{
    public class PropertiesPageNoModel : ContentView
    {
        private int pageNo;

        public int PageNo
        {
            get { return pageNo; }
            set
            {
                if (pageNo == value)
                    return;

                pageNo = value;
                OnPropertyChanged(nameof(PageNo));
            }
        }
    }
}
