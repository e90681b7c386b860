/*
 * Code-behind for a XAML-defined content view whose constructor just loads its compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.PropertiesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertyPageButtons : ContentView
    {
        public PropertyPageButtons()
        {
            InitializeComponent();
        }
    }
}
