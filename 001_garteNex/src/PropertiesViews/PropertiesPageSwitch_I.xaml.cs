/*
 * A content view with XAML compiled at build time and no logic beyond building its markup-declared
 * controls.
 */
using garteNex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace garteNex.PropertiesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesPageSwitch_I : ContentView
    {
        public PropertiesPageSwitch_I()
        {
            // Named elements from the markup stay null until this runs.
            InitializeComponent();
        }
    }
}
