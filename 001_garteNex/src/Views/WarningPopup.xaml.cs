/*
 * A popup page built on Rg.Plugins.Popup whose constructor loads its XAML layout, then binds it to
 * a view model made from the caller's arguments.
 */
using garteNex.Enums;
using garteNex.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WarningPopup : PopupPage
    {
        public WarningPopup(BaseViewModel page, PopupType popType, string title, string description)
        {
            InitializeComponent();
            // Each popup gets its own new view model, built from the caller's view model, the
            // popup type, the title and the description.
            var viewModel = new WarningPopupViewModel(page, popType, title, description);
            BindingContext = viewModel;
        }
    }
}
