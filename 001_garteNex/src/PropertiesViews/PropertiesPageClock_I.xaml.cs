/*
 * Draws a grey frame round the whole surface with a centred title breaking its top edge, like a
 * group-box caption.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace garteNex.PropertiesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesPageClock_I : ContentView
    {
        public PropertiesPageClock_I()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Redraws everything from the current surface size on each paint, keeping no state between
        /// calls.
        /// </summary>
        void DrawTime(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;             // the image information
            SKCanvas canvas = args.Surface.Canvas;    // the canvas to draw on
            canvas.Clear();                           // setting the canvas to nothing

            using (SKPath path = new SKPath())        // making the path where we draw on
            {
                string title = "Driver's Internal Clock";
                var titlePaint = new SKPaint
                {
                    Style = SKPaintStyle.StrokeAndFill,
                    StrokeWidth = 1,
                    Color = SKColors.DimGray,
                    TextSize = 16,
                    IsAntialias = true
                };

                float length = titlePaint.MeasureText(title);
                canvas.DrawText(title, new SKPoint(info.Width / 2 - length / 2, 16), titlePaint);

                // Gap edges lie 10 units outside the text: width 300 and text length 160 give a
                // gap from 60 to 240.
                float firstX = info.Width / 2 - length / 2 - 10;
                int firstY = 10;
                int lastY = info.Height;
                int lastX = info.Width;
                float titleEndX = info.Width / 2 + length / 2 + 10;

                // Runs left, down, along the bottom, up the right and back to the gap; the path is
                // never closed, so the gap stays open.
                path.MoveTo(firstX, firstY);
                path.LineTo(0, firstY);
                path.LineTo(0, lastY);
                path.LineTo(lastX, lastY);
                path.LineTo(lastX, firstY);
                path.LineTo(titleEndX, firstY);

                var paint = new SKPaint
                {
                    Style = SKPaintStyle.Stroke,
                    Color = SKColors.DimGray,
                    StrokeWidth = 4,
                    StrokeJoin = SKStrokeJoin.Round
                };

                // The 4-unit stroke is centred on the path, so half of each line on the surface's
                // left, right and bottom edges is clipped.
                canvas.DrawPath(path, paint);
            }
        }
    }
}
