/*
 * Shows a popup whose compiled XAML view binds to a new AddTextPopupViewModel, built from the
 * constructor's title and import/export view model.
 */
using garteNex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddTextPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        string title;
        ImportExportPopupViewModel importExportPopupViewModel;
        public AddTextPopup(string title,ImportExportPopupViewModel importExportPopupViewModel)
        {
            this.title = title;
            this.importExportPopupViewModel = importExportPopupViewModel;
            InitializeComponent();
            // A fresh view model is created for each popup, so its bindings start from these
            // arguments.
            BindingContext = new AddTextPopupViewModel(title,importExportPopupViewModel);
        }
    }
}
