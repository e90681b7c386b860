/*
 * Code-behind for a Xamarin.Forms view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.PropertiesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesPageOCC_I : ContentView
    {
        public PropertiesPageOCC_I()
        {
            // Builds the child elements from the compiled XAML, so it must run before they are
            // used.
            InitializeComponent();
        }
    }
}
