// Stand-in for the Android platform's DeviceInfo: a landscape tablet screen of 1280 x 800 at a
// scaling factor of 1.
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal class TabletDeviceInfo : DeviceInfo
    {
        public TabletDeviceInfo()
        {
            CurrentOrientation = DeviceOrientation.Landscape;
        }

        public override Size ScaledScreenSize => new Size(Screen.Bounds.Width, Screen.Bounds.Height);

        public override Size PixelScreenSize => new Size(Screen.Bounds.Width * ScalingFactor, Screen.Bounds.Height * ScalingFactor);

        public override double ScalingFactor => 1;
    }
}
