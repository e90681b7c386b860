// Stand-in for the Android platform's ISystemResourcesProvider: the system resources every
// Application's resources fall back to (the app uses none of the platform's styles).
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

[assembly: Dependency(typeof(SystemResourcesProvider))]

namespace Xamarin.Forms.Platform.Android
{
    internal class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }
}
