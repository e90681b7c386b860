/*
 * Drop-down categories, numbered 0 to 4, including an Empty entry.
 */
namespace garteNex.Enums
{
    public enum DropDownType
    {
        output = 0,
        input = 1,
        policy = 2,
        Empty = 3,
        group = 4
    }
}
