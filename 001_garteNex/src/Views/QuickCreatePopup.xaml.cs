/*
 * A popup page from Rg.Plugins.Popup whose content is built from its compiled XAML markup.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuickCreatePopup : PopupPage
    {
        public QuickCreatePopup()
        {
            InitializeComponent();
        }
    }
}
