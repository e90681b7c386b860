/*
 * Shows a popup bound to its own new import/export view model, which closes neither on the back
 * button nor on a tap outside it.
 */
using garteNex.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImportExportPopup : PopupPage
    {
        public ImportExportPopup()
        {
            InitializeComponent();
            var viewModel = new ImportExportPopupViewModel();
            BindingContext = viewModel;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled.
            return true;
        }

        protected override bool OnBackgroundClicked()
        {
            // Returning false keeps the popup open on background taps.
            return false;
        }
    }
}
