// Stand-in for Xamarin.Essentials' Map and Location: the stand-in tablet has no maps app, so
// opening a map fails as it does on such a device.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location)
        {
            return Task.FromException(new FeatureNotSupportedException("No application on this device can open a map."));
        }
    }
}
