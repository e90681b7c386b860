using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using garteNex.ViewModels;
namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExtraMenuPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public ExtraMenuPopup()
        {
            InitializeComponent();
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true swallows the back button, so the popup stays open until tapped
            // outside.
            return true;
        }
        protected override bool OnBackgroundClicked()
        {
            // Clears the header's menu flag so it knows the menu is gone; returning true lets the
            // popup library close this page.
            AppViewModel.isExtraMenu = false;
            return true;
        }
    }
}
