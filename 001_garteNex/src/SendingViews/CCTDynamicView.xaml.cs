/*
 * A Xamarin.Forms content view whose whole layout comes from its XAML, compiled at build time.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.SendingViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CCTDynamicView : ContentView
    {
        public CCTDynamicView()
        {
            // Builds the children declared in the XAML; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
