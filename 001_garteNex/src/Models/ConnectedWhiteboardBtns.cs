/*
 * Pairs a left and a right WhiteBoardBtn so they travel together.
 */
using garteNex.UIObjects;

namespace garteNex.Models
{
    public class ConnectedWhiteboardBtns
    {
        public WhiteBoardBtn leftBtn { get; set; }
        public WhiteBoardBtn rightBtn { get; set; }
    }
}
