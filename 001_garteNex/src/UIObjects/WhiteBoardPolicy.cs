/*
 * Configures a whiteboard item of the policy kind with touch points on both sides and keeps both
 * beside the item whenever touchPointY changes. Changing deviceType to dlh removes the left point
 * by setting it to null. After that, touchPointY changes move only the right point.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using garteNex.Enums;
using garteNex.SkiaRendering;
using SkiaSharp;
using Xamarin.Forms;

namespace garteNex.UIObjects
{
    public class WhiteBoardPolicy : WhiteBoardBtn, INotifyPropertyChanged
    {
        public WhiteBoardPolicy(SkiaSharp.Views.Forms.SKCanvasView canvasView)
        {
            this.canvasView = canvasView;
            btnBkColour = Color.FromHex("#bcac93");
            type = DropDownType.policy;
            sourceType = new FontImageSource
            {
                Color = Color.White,
                Glyph = "\uF0CB",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]
            };
            // transX and transY are both still 0, so the points begin at (0, 20) and (175, 20).
            touchPointLeft = new TouchPoint((float)transX, (float)transY + 20);
            touchPointRight = new TouchPoint((float)transX + 175, (float)transY + 20);

            // Setting touchPointY here runs the override, which moves both points to the standard
            // offsets.
            touchPointX = touchPointLeft.Center.X;
            touchPointY = touchPointLeft.Center.Y;

            groupVis = true;

        }

        public new event PropertyChangedEventHandler PropertyChanged;
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            if (propertyName == nameof(touchPointY))
            {
                if (touchPointLeft != null)
                {
                    // With touchPointX 0 and touchPointY 20 from the constructor, the left point
                    // moves to (-3, 45). With a Radius of 10, the right point moves to (0 + 175 +
                    // 5 + 3, 45) = (183, 45).
                    touchPointLeft.Center = new SKPoint((float)touchPointX - 3, (float)touchPointY + 25);
                    canvasView.InvalidateSurface();
                }

                if (touchPointRight != null)
                {
                    touchPointRight.Center = new SKPoint((float)touchPointX + 175 + (touchPointRight.Radius / 2) + 3, (float)touchPointY + 25);
                    canvasView.InvalidateSurface();
                }
            }

            if (propertyName == nameof(deviceType))
            {
                if (deviceType == DeviceType.dlh)
                {
                    // Nulling the left point goes through the setter, so bindings see
                    // touchPointLeft change, and the null checks above then skip it.
                    touchPointLeft = null;
                }
            }
        }
    }
}
