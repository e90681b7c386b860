/*
 * Configures a whiteboard item of the input kind with its own colour, icon, label and a right-hand
 * touch point. It keeps that point beside the item whenever touchPointY changes.
 */
using garteNex.Enums;
using garteNex.SkiaRendering;
using Xamarin.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SkiaSharp;

namespace garteNex.UIObjects
{
    public class WhiteBoardInput : WhiteBoardBtn, INotifyPropertyChanged
    {
        public WhiteBoardInput(SkiaSharp.Views.Forms.SKCanvasView canvasView)
        {
            btnBkColour = Color.FromHex("#843c3d");
            this.canvasView = canvasView;
            type = DropDownType.input;
            sourceType = new FontImageSource
            {
                Color = Color.White,
                Glyph = "\uF6FF",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]
            };
            touchPointRight = new TouchPoint();


            groupVis = true;
            noDesc = "Sd";
        }

        public new event PropertyChangedEventHandler PropertyChanged;
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Raises this class's own PropertyChanged, declared with new, not the base class
            // event.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            if (propertyName == nameof(touchPointY))
            {
                if (touchPointRight != null)
                {
                    // With touchPointX 100, touchPointY 40 and a Radius of 10, the centre lands at
                    // (100 + 175 + 5 + 3, 40 + 25) = (283, 65).
                    touchPointRight.Center = new SKPoint((float)touchPointX + 175 + (touchPointRight.Radius / 2) + 3, (float)touchPointY + 25);
                    canvasView.InvalidateSurface();
                }
            }
        }
    }
}
