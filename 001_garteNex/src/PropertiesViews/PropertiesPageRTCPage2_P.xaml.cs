/*
 * Code-behind for a compiled XAML properties page that builds its layout and numbers itself page
 * 2.
 */
using garteNex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.PropertiesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesPageRTCPage2_P : PropertiesPageNoModel
    {
        public PropertiesPageRTCPage2_P()
        {
            InitializeComponent();

            // The page number is inherited from PropertiesPageNoModel and is set once the layout
            // exists.
            PageNo = 2;
        }
    }
}
