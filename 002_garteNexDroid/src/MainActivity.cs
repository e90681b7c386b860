/*
 * Single landscape launcher activity that boots the Forms app. It initialises the popup plugin,
 * Xamarin.Essentials and Forms, switches the window to fullscreen, then loads App, and it forwards
 * permission results to Essentials.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;
using Rg.Plugins.Popup;
using Xamarin.Essentials;
using Xamarin.Forms;
using Android.Graphics;
using Android.Views;

namespace garteNex.Droid
{
    /// <summary>
    /// Orientation and screen-size changes are declared as handled, so rotating the device does not
    /// recreate the activity.
    /// </summary>
    [Activity(Label = "briveDor Smart", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The layout resources must be assigned before base.OnCreate, which inflates the tab
            // bar and toolbar from them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);
            Popup.Init(this, savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Forms.Init(this, savedInstanceState);
            StatusBar.Activity = this;

            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            LoadApplication(new App());
        }
       
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Lets Xamarin.Essentials complete its pending permission requests before the normal
            // handling runs.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
