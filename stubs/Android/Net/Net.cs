// Stand-in for the Android.Net namespace: IUdpTestAndroid.cs names it and uses nothing from it.
namespace Android.Net
{
    internal static class NamespaceMarker
    {
    }
}
