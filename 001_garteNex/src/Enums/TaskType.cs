/*
 * Task kinds: configuration, parameter, and mapping, numbered 0 to 2.
 */
namespace garteNex.Enums
{
    public enum TaskType
    {
        TaskConfig = 0,
        TaskParameter = 1,
        TaskMaping = 2
    }
}
