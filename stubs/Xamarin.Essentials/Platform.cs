// Stand-in for Xamarin.Essentials' Android start-up hooks and permissions holder: the stand-in
// tablet asks for no permissions, so there is nothing to keep or answer.
using System;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>
        /// Called by MainActivity with its activity and Bundle (object: no Android dependency).
        /// </summary>
        public static void Init(object activity, object bundle)
        {
        }

        /// <summary>
        /// Called by MainActivity with Android's permission results; no request is ever pending.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Array grantResults)
        {
        }
    }

    public static class Permissions
    {
    }
}
