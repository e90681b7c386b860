/*
 * Activity states: started, running, canceled, and interrupted.
 */
namespace garteNex.Enums
{
    public enum PanActivityEnum
    {
        started = 0,
        running = 1,
        canceled = 2,
        interrupted = 3
    }
}
