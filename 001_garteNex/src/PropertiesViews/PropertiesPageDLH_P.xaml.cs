/*
 * Code-behind for a Xamarin.Forms view whose content comes from its XAML, compiled ahead of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.PropertiesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesPageDLH_P : ContentView
    {
        public PropertiesPageDLH_P()
        {
            // Loads the XAML-declared elements; without it the view stays empty.
            InitializeComponent();
        }     
    }
}
