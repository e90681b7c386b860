/*
 * Point orientation: left is 0 and right is 1.
 */
namespace garteNex.Enums
{
    public enum PointOrientation
    {
        left = 0,
        right = 1
    }
}
