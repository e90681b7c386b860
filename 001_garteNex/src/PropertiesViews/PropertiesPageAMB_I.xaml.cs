/*
 * Code-behind for a XAML-defined view; the markup is compiled at build time, and the constructor
 * only builds it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using Xamarin.Essentials;

namespace garteNex.PropertiesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesPageAMB_I : ContentView
    {
        public PropertiesPageAMB_I()
        {
            // Controls declared in the XAML and their named fields exist only after this call.
            InitializeComponent();
        }
    }
}
