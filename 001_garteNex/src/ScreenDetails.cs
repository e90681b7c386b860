/*
 * Static holder shared app-wide for screen height, width and orientation values.
 */
using Xamarin.Essentials;

namespace garteNex
{
    public static class ScreenDetails
    {
        public static double Height { get; set; }
        public static double Width { get; set; }
        public static DisplayOrientation Orientation { get; set; }
    }
}
