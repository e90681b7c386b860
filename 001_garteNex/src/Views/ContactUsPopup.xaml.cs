/*
 * Popup page whose map image is loaded from an embedded resource named "map" in MainPage.Assembly.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsPopup : PopupPage
    {
        public ContactUsPopup()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which assigns the mapImage element declared in
            // the XAML.
            mapImage.Source = ImageSource.FromResource("map", MainPage.Assembly);
        }
    }
}
