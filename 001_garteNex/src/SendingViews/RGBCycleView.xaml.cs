/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace garteNex.SendingViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RGBCycleView : ContentView
    {
        public RGBCycleView()
        {
            InitializeComponent();
        }
    }
}
