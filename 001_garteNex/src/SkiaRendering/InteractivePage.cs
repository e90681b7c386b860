/*
 * Supplies a ContentPage base that holds a SkiaSharp canvas view, an array of touch points and a
 * set of ready-made paints for derived pages to draw with. The paints differ only in colour,
 * alpha, stroke width, antialiasing and, for the dotted one, a dash effect.
 */
using Xamarin.Forms;
using SkiaSharp.Views.Forms;

namespace garteNex.SkiaRendering
{
    public class InteractivePage : ContentPage
    {
        protected SKCanvasView baseCanvasView;

        protected TouchPoint[] touchPoints;
        /// <summary>
        /// Marks every touch as handled so that SkiaSharp keeps delivering the later events of the
        /// same gesture to the canvas. Derived pages override it to react to touches.
        /// </summary>
        public virtual void OnTouchEffectAction(object sender, SKTouchEventArgs args)
        {
            args.Handled = true;
        }


        protected SkiaSharp.SKPaint strokePaint = new SkiaSharp.SKPaint
        {
            Style = SkiaSharp.SKPaintStyle.Stroke,
            Color = new SkiaSharp.SKColor(153, 153, 153, 255),
            IsAntialias = true,
            StrokeWidth = 7
        };

        protected SkiaSharp.SKPaint strokePaint1 = new SkiaSharp.SKPaint
        {
            Style = SkiaSharp.SKPaintStyle.Stroke,
            Color = new SkiaSharp.SKColor(153, 153, 153, 255),
            IsAntialias = true,
            StrokeWidth = 5
        };

        protected SkiaSharp.SKPaint strokePaint2 = new SkiaSharp.SKPaint
        {
            Style = SkiaSharp.SKPaintStyle.Stroke,
            Color = new SkiaSharp.SKColor(153, 153, 153, 180),
            IsAntialias = true,
            StrokeWidth = 7
        };

        protected SkiaSharp.SKPaint whiteStrokePaint = new SkiaSharp.SKPaint
        {
            Style = SkiaSharp.SKPaintStyle.Stroke,
            Color = SkiaSharp.SKColors.White,
            IsAntialias = true,
            StrokeWidth = 9
        };

        protected SkiaSharp.SKPaint redStrokePaint = new SkiaSharp.SKPaint
        {
            Style = SkiaSharp.SKPaintStyle.Stroke,
            Color = SkiaSharp.SKColors.Red,
            StrokeWidth = 15
        };


        protected SkiaSharp.SKPaint dottedStrokePaint = new SkiaSharp.SKPaint
        {
            Style = SkiaSharp.SKPaintStyle.Stroke,
            Color = SkiaSharp.SKColors.Black,
            StrokeWidth = 3,
            PathEffect = SkiaSharp.SKPathEffect.CreateDash(new float[] { 7, 7 }, 0)
        };
    }
}
