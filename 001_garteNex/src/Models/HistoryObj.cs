/*
 * Wraps one HistoryEnum value, which only the constructor assigns.
 */
using garteNex.Enums;

namespace garteNex.Models
{
    public class HistoryObj
    {
        public HistoryEnum thisObj { get; private set; }
        public HistoryObj(HistoryEnum history)
        {
            thisObj = history;
        }
    }
}
