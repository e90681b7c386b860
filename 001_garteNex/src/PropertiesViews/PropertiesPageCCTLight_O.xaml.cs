/*
 * Draws a group-box style frame on a SkiaSharp canvas for the CCT light properties view: a caption
 * centred at the top and a grey border around the whole surface with a gap where the caption sits.
 * DrawTemp has the signature of a paint-surface handler and redraws everything from scratch on
 * each call.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.PropertiesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesPageCCTLight_O : ContentView
    {
        public PropertiesPageCCTLight_O()
        {
            InitializeComponent();
        }
        private void DrawTemp(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            // Clearing first keeps strokes from earlier paints from showing through when the
            // surface is redrawn.
            canvas.Clear();

            using (SKPath path = new SKPath())
            {
                string text = "Set Min/Max Temperatures for this Group";

                SKPaint paint = new SKPaint

                {
                    Style = SKPaintStyle.StrokeAndFill,
                    StrokeWidth = 1,
                    Color = SKColors.DimGray,
                    TextSize = 16,
                    IsAntialias = true,

                };

                float textwidth = paint.MeasureText(text);

                // The y value of 16 is the text baseline, so the caption's glyphs sit in the top
                // 16 pixels.
                canvas.DrawText(text, new SKPoint(info.Width / 2 - textwidth / 2, 16), paint);

                int y = info.Height;
                int w = info.Width;

                // The gap runs 10 pixels past each end of the caption; for a width of 400 and a
                // caption 300 wide, X_0 is 40 and X_1 is 360.
                var X_0 = info.Width / 2 - textwidth / 2 - 10;
                var Y_0 = 10;

                var X_1 = info.Width / 2 + textwidth / 2 + 10;

                // The path is left open, running from X_0 around the left, bottom and right edges
                // back to X_1, so no line is drawn under the caption.
                path.MoveTo(X_0, Y_0);
                path.LineTo(0, Y_0);
                path.LineTo(0, y);
                path.LineTo(w, y);
                path.LineTo(w, Y_0);
                path.LineTo(X_1, Y_0);

                SKPaint paint2 = new SKPaint

                {
                    Style = SKPaintStyle.Stroke,
                    Color = SKColors.DimGray,
                    StrokeWidth = 4,
                    StrokeJoin = SKStrokeJoin.Round
                };

                // The 4-pixel stroke is centred on the path, so along the canvas edges half of it
                // falls outside the surface.
                canvas.DrawPath(path, paint2);
            }
        }
    }

}
