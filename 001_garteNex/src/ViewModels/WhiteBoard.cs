/*
 * Collection of WhiteBoardBtn items plus layout cursors: a next row and an x position for each of
 * the input, policy and output columns.
 */
using garteNex.UIObjects;
using System.Collections.ObjectModel;

namespace garteNex.ViewModels
{
    public class WhiteBoard : ObservableCollection<WhiteBoardBtn>
    {

        public int nextRowInput = 50;
        public int nextRowPolicy = 200;
        public int nextRowOutput = 50;

        public int XPositionInput = 20;
        public int XPositionPolicy = 300;
        public int XPositionOutput = 700;

        public WhiteBoard()
        {

        }

    }
}
