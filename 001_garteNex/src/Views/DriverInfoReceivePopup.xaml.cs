using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DriverInfoReceivePopup : PopupPage
    {
        public DriverInfoReceivePopup()
        {
            InitializeComponent();
        }

        protected override bool OnBackgroundClicked()
        {
            // The list closes itself once every reply has come, or through Skip.
            return false;
        }
    }
}
