// Part of the stand-in tablet: what Android's launcher does for an app. It makes the head's
// [Activity(MainLauncher = true)] activity on the main thread and runs its OnCreate and OnStart,
// and reports each page that appears in the app (popups included).
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Xamarin.Forms;

namespace Tablet
{
    public static class Launcher
    {
        // Raised on the main thread for each page that appears in the loaded application.
        public static event EventHandler<Page> PageAppearing;

        // The activity of the last Start.
        public static Activity Activity { get; private set; }

        public static Activity Start(Assembly head)
        {
            Type type = head.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            if (type == null)
            {
                throw new InvalidOperationException("No [Activity(MainLauncher = true)] in " + head.GetName().Name);
            }
            return UiThread.Invoke(() =>
            {
                var activity = (Activity)Activator.CreateInstance(type);
                Activity = activity;
                activity.PerformCreate(null);
                activity.PerformStart();
                return activity;
            });
        }

        // Called by LoadApplication before the app's first page appears.
        internal static void Watch(Xamarin.Forms.Application application)
        {
            application.PageAppearing += (sender, page) => PageAppearing?.Invoke(sender, page);
        }
    }
}
