/*
 * Selection state of an output channel: not selected, selected, or in use.
 */
namespace garteNex.Enums
{
    public enum ChannelStatus
    {
        NotSelected = 0,
        Selected = 1,
        InUse = 2
    }
}
