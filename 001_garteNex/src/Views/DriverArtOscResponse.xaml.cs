/*
 * Popup page whose XAML bindings resolve against a new DriverArtOscRespViewModel, while it keeps
 * the caller's DriverOptionPageViewModel in a field.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DriverArtOscResponse : PopupPage
    {
        ViewModels.DriverOptionPageViewModel driverOptionPageViewModel;
        public DriverArtOscResponse(ViewModels.DriverOptionPageViewModel driverOptionPageViewModel)
        {
            InitializeComponent ();
            ViewModels.DriverArtOscRespViewModel artosc = new ViewModels.DriverArtOscRespViewModel();
            // The passed-in view model is not the binding context, so bindings never reach its
            // properties directly.
            BindingContext = artosc;
            this.driverOptionPageViewModel = driverOptionPageViewModel;
        }
    }
}
