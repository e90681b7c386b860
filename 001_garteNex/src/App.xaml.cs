/*
 * Starts the Xamarin.Forms app: it loads the XAML, wraps the page from MainPage.GetInstance() in a
 * navigation page, stores the main display's size in ScreenDetails and enables one experimental
 * feature flag. The lifecycle overrides do nothing.
 */
using garteNex.ViewModels;

using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

using Xamarin.Essentials;
using Xamarin.Forms.Internals;
using static Xamarin.Essentials.Permissions;
using garteNex.Converters;

namespace garteNex
{
    public partial class App : Application
    {
        public static double screenHeight;
        public static double screenWidth;
        public App()
        {
            InitializeComponent();

            MainPage = new NavigationPage(garteNex.MainPage.GetInstance());
            MainPage.Title = "briveDor Smart";

            // DisplayInfo reports Height and Width in physical pixels, not device-independent
            // units, so ScreenDetails holds pixel values.
            DisplayInfo di = DeviceDisplay.MainDisplayInfo;
            ScreenDetails.Height = di.Height;
            ScreenDetails.Width = di.Width;
            ExperimentalFeatures.Enable("ShareFileRequest_Experimental");
        }


        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }        
    }
}
