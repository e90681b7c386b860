/*
 * A contract that reports a status bar height as an integer.
 */
namespace garteNex.Interfaces
{
    public interface IStatusBar
    {
        int GetHeight();
    }
}
