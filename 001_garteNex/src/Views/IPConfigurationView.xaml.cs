/*
 * Sets up the page for editing the local IP and subnet: it binds a view model that gets a
 * reference to this page, and fills both entries from IPConfiguration.GetInstance() when values
 * exist.
 */
using garteNex.Database;
using garteNex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IPConfigurationView : ContentPage
    {
        IPConfiguration iPConfiguration;

        public IPConfigurationView()
        {
            InitializeComponent();

            var ipConfigurationViewModel = new IPConfigurationViewModel(this);
            BindingContext = ipConfigurationViewModel;

            iPConfiguration = IPConfiguration.GetInstance();
            // An entry is filled only when its value is non-null; otherwise it keeps its XAML
            // default.
            if (iPConfiguration.getLocalIP() != null)
            {
                LocalIPEntry.Text = iPConfiguration.getLocalIP().ToString();
            }
            if (iPConfiguration.getLocalSubNet() != null)
            {
                SubNetIPEntry.Text = iPConfiguration.getLocalSubNet().ToString();
            }
        }

        internal void LocalIPEntryError()
        {
            // Nothing on this page resets these error colors afterwards.
            LocalIPEntry.BackgroundColor = Color.Red;
            LocalIPEntry.TextColor = Color.White;
        }

        internal void LocalSubNetEntryError()
        {
            SubNetIPEntry.BackgroundColor = Color.Red;
            SubNetIPEntry.TextColor = Color.White;
        }

    }
}
