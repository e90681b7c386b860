/*
 * Shows a popup page with the given message that stays open on back-button presses and background
 * taps.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ValidationPopup : PopupPage
    {
        public ValidationPopup(string message)
        {
            InitializeComponent();
            // The XAML-defined label exists only after InitializeComponent.
            lblMessage.Text = message;

        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press handled.
            return true;
        }

        protected override bool OnBackgroundClicked()
        {
            // Returning false keeps the popup open.
            return false;
        }
    }
}
