// Stand-in for Xamarin.Essentials' MainThread: work is handed to the Xamarin.Forms platform's
// main thread, and runs at once when the caller is already on it, as on the device.
using System;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(action);
            }
            else
            {
                action();
            }
        }
    }
}
