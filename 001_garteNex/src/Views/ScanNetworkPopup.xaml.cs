using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using garteNex.ViewModels;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScanNetworkPopup : PopupPage
    {
        /// <summary>
        /// Shows only a spinner, and neither the back button nor a background tap closes it.
        /// </summary>
        public ScanNetworkPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returning true swallows the back button, so the busy spinner cannot be dismissed while
        /// the network scan runs; it has to be popped from code.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Return true if you don't want to close this popup page when a back button is pressed
            return true;
        }

        // Invoked when background is clicked
        protected override bool OnBackgroundClicked()
        {
            // Return false if you don't want to close this popup page when a background of the popup page is clicked
            return false;
        }
    }
}
