// Stand-in for Xamarin.Essentials' VersionTracking: the app's version name and build number,
// read from the version of the app's assembly (the running Application's, else the entry one).
using System;
using System.Reflection;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        public static string CurrentVersion
        {
            get
            {
                Version version = AppVersion();
                return version == null ? "1.0" : version.ToString(2);
            }
        }

        public static string CurrentBuild
        {
            get
            {
                Version version = AppVersion();
                // Android build numbers start at 1, so a missing or zero build part reads as 1.
                return version == null || version.Build < 1 ? "1" : version.Build.ToString();
            }
        }

        static Version AppVersion()
        {
            Assembly assembly = Application.Current?.GetType().Assembly ?? Assembly.GetEntryAssembly();
            return assembly?.GetName().Version;
        }
    }
}
