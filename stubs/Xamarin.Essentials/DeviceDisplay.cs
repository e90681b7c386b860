// Stand-in for Xamarin.Essentials' DeviceDisplay: the tablet's screen in pixels, read from the
// Xamarin.Forms platform's screen (Device.Info) when it is set, else a 1280 x 800 landscape screen.
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Orientation here comes only from comparing width and height, so a square screen counts as
    /// Landscape; Essentials reads it from the platform instead.
    /// </summary>
    public enum DisplayOrientation
    {
        Unknown,
        Portrait,
        Landscape
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation)
        {
            Width = width;
            Height = height;
            Density = density;
            Orientation = orientation;
        }

        public double Width { get; }

        public double Height { get; }

        public double Density { get; }

        public DisplayOrientation Orientation { get; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo
        {
            get
            {
                double width = 1280;
                double height = 800;
                double density = 1;
                Xamarin.Forms.Internals.DeviceInfo info = ScreenInfo();
                if (info != null)
                {
                    density = info.ScalingFactor;
                    width = info.ScaledScreenSize.Width * density;
                    height = info.ScaledScreenSize.Height * density;
                }
                DisplayOrientation orientation = width >= height ? DisplayOrientation.Landscape : DisplayOrientation.Portrait;
                return new DisplayInfo(width, height, density, orientation);
            }
        }

        static Xamarin.Forms.Internals.DeviceInfo ScreenInfo()
        {
            try
            {
                return Device.Info;
            }
            catch (System.InvalidOperationException)
            {
                return null;
            }
        }
    }
}
