// Resource ids of the head's Android resources (Resources/layout), as the Android build
// generates them.
namespace garteNex.Droid
{
    public partial class Resource
    {
        public partial class Layout
        {
            public const int Tabbar = 0x7F0B0001;
            public const int Toolbar = 0x7F0B0002;
        }
    }
}
