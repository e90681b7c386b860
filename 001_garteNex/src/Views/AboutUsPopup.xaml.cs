/*
 * A popup page, built on Rg.Plugins.Popup, whose content comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutUsPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public AboutUsPopup()
        {
            // Loads the XAML-declared layout; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
