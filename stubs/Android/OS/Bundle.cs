// Stand-in for Android.OS.Bundle: an activity's saved state (the launcher starts fresh: null).
namespace Android.OS
{
    public sealed class Bundle
    {
    }
}
