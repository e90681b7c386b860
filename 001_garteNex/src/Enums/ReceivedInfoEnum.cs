/*
 * Nine kinds of received information, numbered 0 to 8 in the order they are declared.
 */
namespace garteNex.Enums
{
    public enum ReceivedInfoEnum
    {
        universe = 0,
        lights = 1,
        constantValues = 2,
        occCount = 3,
        mpdCount = 4,
        mpaCount = 5,
        groupLabels = 6,
        time = 7,
        groupConfiguration = 8
    }
}
