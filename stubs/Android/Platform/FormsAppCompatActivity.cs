// Stand-in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: the activity that hosts a
// Forms Application. LoadApplication puts the app's MainPage on the 1280 x 800 screen and makes it
// appear; the app starts when the activity starts. Nothing is drawn.
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        Application application;

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application)
        {
            if (application == null)
            {
                throw new ArgumentNullException(nameof(application));
            }
            this.application = application;
            Application.Current = application;
            Screen.Attach(application);
            application.PropertyChanged += OnApplicationPropertyChanged;
            Screen.Show(application.MainPage);
        }

        protected override void OnStart()
        {
            base.OnStart();
            application?.SendStart();
        }

        void OnApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
            {
                Screen.Show(application.MainPage);
            }
        }
    }
}
