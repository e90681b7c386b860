using Android.App;
using Android.Views;
using garteNex.Interfaces;

namespace garteNex.Droid
{
    /// <summary>
    /// Tells shared code how tall the status bar is. MainActivity sets Activity; a fullscreen
    /// window has no status bar, so the height is 0 then.
    /// </summary>
    public class StatusBar : IStatusBar
    {
        // Android's status bar is 24 dp high; the tablet's scaling factor is 1.
        private const int StatusBarHeight = 24;

        public static Activity Activity { get; set; }

        public int GetHeight()
        {
            WindowManagerFlags flags = Activity.Window.Attributes.Flags;
            bool fullscreen = (flags & WindowManagerFlags.Fullscreen) != 0 && (flags & WindowManagerFlags.ForceNotFullscreen) == 0;
            return fullscreen ? 0 : StatusBarHeight;
        }
    }
}
