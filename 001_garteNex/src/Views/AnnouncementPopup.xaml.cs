/*
 * Shows a popup with the given message and starts its view model's timer; back presses and
 * background taps do not close it.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnnouncementPopup : PopupPage
    {
        public ViewModels.AnnouncementPopupViewModel thisBinding;
        public AnnouncementPopup(string message)
        {
            InitializeComponent();
            lblMessage.Text = message;
            // This must follow InitializeComponent, which sets the BindingContext from the XAML.
            thisBinding = BindingContext as ViewModels.AnnouncementPopupViewModel;
            PopupTimer();
        }
        private void PopupTimer()
        {
            thisBinding.PopupTimer();
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the popup stays.
            return true;
        }
        protected override bool OnBackgroundClicked()
        {
            // Returning false keeps a background tap from closing the popup.
            return false;
        }
    }
}
