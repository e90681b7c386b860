using garteNex.Models;
using garteNex.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdvancedQuickCreatePopup : PopupPage
    {
        /// <summary>
        /// Popup for advanced quick creation; the three chosen buttons are passed straight to its
        /// view model as input, rule and output.
        /// </summary>
        public AdvancedQuickCreatePopup(QCreateButton inputBtn, QCreateButton policyBtn, QCreateButton outputBtn)
        {
            // Must run before binding so the XAML-defined controls exist when the context is set.
            InitializeComponent();
            var vm = new AdvancedQuickCreatePopupViewModel(inputBtn, policyBtn, outputBtn);
            this.BindingContext = vm;
        }
    }
}
