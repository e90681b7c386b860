/*
 * History kinds: connected is 0 and board is 1.
 */
namespace garteNex.Enums
{
    public enum HistoryEnum
    {
        connected = 0,
        board = 1
    }
}
