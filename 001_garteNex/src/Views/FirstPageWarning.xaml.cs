/*
 * Popup warning that passes the main page's view model to its own and cannot be closed by a back
 * press or a background tap.
 */
using garteNex.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FirstPageWarning : PopupPage
    {
        private MainPageViewModel vm;

        public FirstPageWarning(MainPageViewModel vm)
        {
            // Must run first, as it creates the BindingContext that the cast below reads.
            InitializeComponent();

            this.vm = vm;
            ((FirstPageWarningViewModel)BindingContext).MainPageVM = vm;
        }

        protected override bool OnBackButtonPressed()
        {
            return true;
        }
        protected override bool OnBackgroundClicked()
        {
            return false;
        }
    }
}
