/*
 * Popup page that passes the given CompleteBoard to its XAML-created view model and initializes
 * it, while refusing to close on back-button presses or background taps.
 */
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using garteNex.ViewModels;
using Rg.Plugins.Popup.Pages;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditGroupPopup : PopupPage
    {
        public EditGroupPopup(CompleteBoard context)
        {
            InitializeComponent();
            // The XAML must set BindingContext to an EditGroupPopupViewModel; otherwise the cast
            // yields null and the next line throws.
            EditGroupPopupViewModel viewModel = this.BindingContext as EditGroupPopupViewModel;
            viewModel.CompleteBoard = context;
            viewModel.Initialize();
        }

        protected override bool OnBackButtonPressed()
        {
            // Prevent hiding and disable action button
            return true;
        }

        protected override bool OnBackgroundClicked()
        {
            // Prevent hiding
            return false;
        }
    }
}
