/*
 * A popup page with no logic of its own; its content comes entirely from its compiled XAML.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LicencePopup : PopupPage
    {
        public LicencePopup()
        {
            // Builds the XAML-declared controls; they are unusable before this call returns.
            InitializeComponent();
        }
    }
}
