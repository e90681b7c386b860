/*
 * Shows a popup whose XAML-created view model receives the calling properties page's view model
 * and is then initialized.
 */
using garteNex.PropertiesPageViewModels;
using garteNex.ViewModels;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeVoltagePopup : PopupPage
    {
        private PropertiesPageViewModel propertiesPageViewModel;
        public ChangeVoltagePopup(PropertiesPageViewModel propertiesPageViewModel)
        {
            this.propertiesPageViewModel = propertiesPageViewModel;
            InitializeComponent();
            // BindingContext is only set once InitializeComponent has loaded the XAML, so this
            // cast must come after that call.
            ChangeVoltagePopupViewModel vm =  BindingContext as ChangeVoltagePopupViewModel;
            vm.propertiesPageViewModel = propertiesPageViewModel;
            vm.Initialize();
        }
    }
}
