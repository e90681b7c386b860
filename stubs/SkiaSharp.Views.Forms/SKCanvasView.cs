// Stand-in for SkiaSharp.Views.Forms' SKCanvasView: paints on a real SkiaSharp raster surface of
// the view's size; the platform (here, tests) delivers touches through OnTouch.
using System;
using SkiaSharp;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        public static readonly BindableProperty EnableTouchEventsProperty =
            BindableProperty.Create(nameof(EnableTouchEvents), typeof(bool), typeof(SKCanvasView), false);

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        public event EventHandler<SKTouchEventArgs> Touch;

        public bool EnableTouchEvents
        {
            get => (bool)GetValue(EnableTouchEventsProperty);
            set => SetValue(EnableTouchEventsProperty, value);
        }

        /// <summary>
        /// Pixel size of the last painted surface; empty until the view has been painted.
        /// </summary>
        public SKSize CanvasSize { get; private set; }

        /// <summary>
        /// Paints now: a raster surface of the view's laid-out size is handed to PaintSurface.
        /// Nothing happens before the view has a size.
        /// </summary>
        public void InvalidateSurface()
        {
            int width = (int)Math.Round(Width);
            int height = (int)Math.Round(Height);
            if (width <= 0 || height <= 0)
            {
                return;
            }
            SKImageInfo info = new SKImageInfo(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
            using (SKSurface surface = SKSurface.Create(info))
            {
                CanvasSize = new SKSize(width, height);
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
            }
        }

        /// <summary>
        /// How the platform delivers a touch; the view passes it on only while touch events are
        /// enabled.
        /// </summary>
        public void OnTouch(SKTouchEventArgs e)
        {
            if (EnableTouchEvents)
            {
                Touch?.Invoke(this, e);
            }
        }

        /// <summary>
        /// A view that gets a new size is drawn again, as the platform's view is.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }
    }
}
