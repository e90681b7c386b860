/*
 * Ten packet kinds numbered 0 to 9. They pair parameter and map entries for task, cycle, static
 * and dynamic data.
 */
namespace garteNex.Enums
{
    public enum PacketType
    {
        taskMode = 0,
        taskConfig = 1,
        taskParam = 2,
        taskMap = 3,
        cycleParam = 4,
        cycleMap = 5,
        staticParam = 6,
        staticMap = 7,
        dynamicParam = 8,
        dynamicMap = 9
    }
}
