using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using garteNex.ViewModels;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreDriverSettingsPopup : PopupPage
    {
        /// <summary>
        /// Back button and background taps never close this popup, so Done is the only way out
        /// shown here; it is bound to StartConfiguration in the view model.
        /// </summary>
        public PreDriverSettingsPopup()
        {
            InitializeComponent();

            // Each popup gets its own view model.
            var vm = new PreDriverSettingsPopupViewModel();
            BindingContext = vm;
        }
        protected override bool OnBackButtonPressed()
        {
            // Return true if you don't want to close this popup page when a back button is pressed
            return true;
        }
        protected override bool OnBackgroundClicked()
        {
            // Return false if you don't want to close this popup page when the background is clicked
            return false;
        }
    }
}
