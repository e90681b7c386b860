/*
 * Creates a popup page and loads its compiled XAML layout through the parameterless constructor.
 */
using garteNex.Helper;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdvancedQuickCreatePopup : PopupPage {
        public AdvancedQuickCreatePopup () {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent ();
        }
    }
}
