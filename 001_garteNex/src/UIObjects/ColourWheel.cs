/*
 * Draws a hue wheel on a Skia canvas and lets the user pick a colour by touching it, exposing the
 * picked red, green and blue components as two-way bindable integers. Each paint draws the wheel
 * on screen and again into a private bitmap with the same geometry. The touch handler then reads
 * the pixel under the finger from that bitmap. The bitmap is replaced on every paint, and a touch
 * before the first paint finds no bitmap and ends in the catch without changing anything.
 */
using System;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace garteNex.UIObjects
{
    public class ColourWheel : SKCanvasView
    {
        /// <summary>
        /// TwoWay is the default mode, so a picked component flows back to the bound source without
        /// the binding naming a mode.
        /// </summary>
        public static readonly BindableProperty RedLevelProperty =
        BindableProperty.Create("RedLevel", typeof(int), typeof(ColourWheel), null, BindingMode.TwoWay);

        public static readonly BindableProperty GreenLevelProperty =
            BindableProperty.Create("GreenLevel", typeof(int), typeof(ColourWheel), null, BindingMode.TwoWay);

        public static readonly BindableProperty BlueLevelProperty =
            BindableProperty.Create("BlueLevel", typeof(int), typeof(ColourWheel), null, BindingMode.TwoWay);

        /// <summary>
        /// Off-screen copy of the wheel used only for hit testing; pixels outside the drawn circle
        /// stay fully transparent after Clear.
        /// </summary>
        SKBitmap bitmap;

        public int RedLevel
        {
            get => (int)GetValue(RedLevelProperty);
            set
            {
                if (RedLevel == value)
                    return;
                SetValue(RedLevelProperty, value);
                OnPropertyChanged();

            }
        }


        public int GreenLevel
        {
            get => (int)GetValue(GreenLevelProperty);
            set
            {
                if (GreenLevel == value)
                    return;
                SetValue(GreenLevelProperty, value);
                OnPropertyChanged();

            }
        }

        public int BlueLevel
        {
            get => (int)GetValue(BlueLevelProperty);
            set
            {
                if (BlueLevel == value)
                    return;
                SetValue(BlueLevelProperty, value);
                OnPropertyChanged();

            }
        }






        public ColourWheel()
        {
            PaintSurface += ColourWheel_PaintSurface;

            // SKCanvasView does not raise Touch unless this is enabled, so without it the handler
            // below would never run.
            EnableTouchEvents = true;
            Touch += ColourWheel_Touch;
        }

        private void ColourWheel_Touch(object sender, SKTouchEventArgs args)
        {
            switch (args.ActionType)
            {

                case SKTouchAction.Moved:

                    // Drags update the colour only while the finger is down; the Pressed case
                    // below samples unconditionally.
                    if (args.InContact)
                    {
                        try
                        {
                            // Only coordinates inside the wheel bitmap are looked up; the bitmap
                            // is created in PaintSurface.
                            if (Convert.ToInt32(args.Location.X) < bitmap.Width)
                            {


                                if (Convert.ToInt32(args.Location.Y) < bitmap.Height)
                                {
                                    if (args.Location.X >= 0)
                                    {
                                        if (args.Location.Y >= 0)
                                        {
                                            var selectedPixel = bitmap.GetPixel(Convert.ToInt32(args.Location.X), Convert.ToInt32(args.Location.Y));
                                            // Zero alpha means the touch is off the wheel, for
                                            // example in a corner of the square bitmap, so the
                                            // current levels are kept.
                                            if (selectedPixel.Alpha != 0)
                                            {
                                                // The components are assigned one at a time, so
                                                // bound listeners get three notifications and
                                                // briefly see a mix of old and new components.
                                                RedLevel = selectedPixel.Red;
                                                GreenLevel = selectedPixel.Green;
                                                BlueLevel = selectedPixel.Blue;
                                            }
                                            else
                                            {
                                                args.Handled = false;
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    break;

                case SKTouchAction.Pressed:
                    try
                    {
                        // Convert.ToInt32 rounds to nearest, so on a 400 pixel bitmap X = 399.6
                        // becomes 400 and is rejected, while X = 399.4 becomes 399 and passes.
                        if (Convert.ToInt32(args.Location.X) < bitmap.Width)
                        {


                            if (Convert.ToInt32(args.Location.Y) < bitmap.Height)
                            {
                                if (args.Location.X >= 0)
                                {
                                    if (args.Location.Y >= 0)
                                    {
                                        var selectedPixel = bitmap.GetPixel(Convert.ToInt32(args.Location.X), Convert.ToInt32(args.Location.Y));
                                        if (selectedPixel.Alpha != 0)
                                        {
                                            RedLevel = selectedPixel.Red;
                                            GreenLevel = selectedPixel.Green;
                                            BlueLevel = selectedPixel.Blue;
                                        }
                                        else
                                        {
                                            args.Handled = false;
                                        }
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                    }
                    break;
            }

            args.Handled = true;
        }

        // Method to handle drawing of the Color Wheel
        void ColourWheel_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo paintedSurfaceInfo = args.Info;
            SKCanvas canvas = args.Surface.Canvas;

            canvas.Clear();
            // Creation of the Paint object for the stroke
            using (SKPaint strokePaint = new SKPaint())
            // Creation of the Paint for the filling
            using (SKPaint fillPaint = new SKPaint())
            {
                fillPaint.IsAntialias = true;

                // extract the smallest dimension -> width or height
                int size = paintedSurfaceInfo.Width < paintedSurfaceInfo.Height ? paintedSurfaceInfo.Width : paintedSurfaceInfo.Height;
                // create a bitmap object for the wheel
                bitmap = new SKBitmap(size, size, false);

                // Set the width of the Color Wheel to be 45% of the smallest dimension
                int width = (int)(size * 0.45);
                // Example with size 400: width is 180 and radius 90. The stroke below is 180 wide
                // and centred on radius 90, so it covers from the centre out to 180, a disc 360
                // across.
                float radius = width / 2f;

                // rainbow wheel
                SKColor[] colors = new SKColor[8];

                for (int x = 0; x < colors.Length; x++)
                {
                    // Eight stops at hue 360*x/7 give 0, about 51.4, and so on up to 360. The
                    // first and last stops are therefore both red, and the sweep closes without a
                    // seam.
                    colors[x] = SKColor.FromHsl(360f * x / (colors.Length - 1), 100, 50, 255);
                }
                // Integer division puts the centre on a whole pixel, e.g. size 401 gives 200. When
                // width and height differ, the wheel sits in the top-left square of the surface.
                SKPoint center = new SKPoint(size / 2, size / 2);


                strokePaint.Shader = SKShader.CreateSweepGradient(
                    center,
                    colors
                );
                strokePaint.Style = SKPaintStyle.Stroke;
                // stroke width equals whole block -> circle is filled
                strokePaint.StrokeWidth = width;


                // Add the Circle to the Canvas
                canvas.DrawCircle(center, radius, strokePaint);

                // saturation fill
                fillPaint.Shader = SKShader.CreateRadialGradient(
                new SKPoint(center.X, center.Y),
                (int)(size * 0.4), //colour wheel is 80% of screen width
                new SKColor[] { SKColors.White, SKColors.Transparent },
                null,
                SKShaderTileMode.Clamp);

                // Radius size covers the whole square. The clamped gradient is fully transparent
                // beyond 0.4*size, so on a 400 pixel square the white fades out by 160, and the
                // outer 20 pixels of the 180 pixel disc keep full saturation.
                canvas.DrawCircle(center, size, fillPaint);


                // The same two circles are drawn into the bitmap at the same coordinates, so each
                // bitmap pixel has the colour drawn at that canvas coordinate.
                using (SKCanvas bitmapCanvas = new SKCanvas(bitmap))
                {
                    bitmapCanvas.Clear();
                    bitmapCanvas.DrawCircle(center, radius, strokePaint);

                    // saturation fill
                    fillPaint.Shader = SKShader.CreateRadialGradient(
                    new SKPoint(center.X, center.Y),
                    (int)(size * 0.4), //colour wheel is 80% of screen width
                    new SKColor[] { SKColors.White, SKColors.Transparent },
                    null,
                    SKShaderTileMode.Clamp);

                    bitmapCanvas.DrawCircle(center, size, fillPaint);
                }

            }
        }
    }
}
