/*
 * Shows a confirmation popup for a creation flow. Each constructor loads the XAML, wraps either a
 * quick-create or an advanced quick-create view model in a new ValidateCreationPopupViewModel, and
 * binds the page to it.
 */
using garteNex.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ValidateCreationPopup : PopupPage
    {
        // CSArch - Lien avec le viewModel
        public ValidateCreationPopup(QuickCreateViewModel quickCreateViewModel)
        {
            InitializeComponent();
            ValidateCreationPopupViewModel validateCreationPopupViewModel = new ValidateCreationPopupViewModel(quickCreateViewModel);
            // Set after InitializeComponent so the XAML-built controls already exist when their
            // bindings pick up this context.
            this.BindingContext = validateCreationPopupViewModel;
        }

        /// <summary>
        /// Mirrors the first constructor, but the advanced view model's type selects the matching
        /// ValidateCreationPopupViewModel constructor overload.
        /// </summary>
        public ValidateCreationPopup(AdvancedQuickCreatePopupViewModel advancedQuick)
        {
            InitializeComponent();
            ValidateCreationPopupViewModel validateCreationPopupViewModel = new ValidateCreationPopupViewModel(advancedQuick);
            this.BindingContext = validateCreationPopupViewModel;
        }
    }
}
