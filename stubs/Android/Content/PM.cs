// Stand-in for Android.Content.PM's enums that the manifest attributes and permission results use.
using System;

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Landscape = 0
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    // A permission's grant result; the head only passes them on.
    public enum Permission
    {
    }
}
