// Stand-in for Xamarin.Essentials' ExperimentalFeatures: the features the app switches on; the
// share sheet refuses files until "ShareFileRequest_Experimental" is on, as in Essentials.
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    public static class ExperimentalFeatures
    {
        public const string ShareFileRequest = "ShareFileRequest_Experimental";

        static readonly HashSet<string> enabled = new HashSet<string>();

        public static void Enable(params string[] featureNames)
        {
            lock (enabled)
            {
                foreach (string name in featureNames)
                {
                    enabled.Add(name);
                }
            }
        }

        internal static bool IsEnabled(string featureName)
        {
            lock (enabled)
            {
                return enabled.Contains(featureName);
            }
        }
    }
}
