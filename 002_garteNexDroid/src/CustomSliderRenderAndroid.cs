/*
 * Android renderer that restyles a Forms slider with a gradient track and a round, shaded thumb.
 * OnElementChanged copies the colours and the centre-colour switch from the bound CustomSlider.
 * OnMeasure records the measured size, sets the create flag and builds the drawables.
 * OnElementPropertyChanged refreshes the min and max colours and rebuilds the drawables only once
 * create is set, because the stored sizes are zero before the first measure. RectangleView
 * separately paints a left-to-right gradient between two colours.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using garteNex;
using garteNex.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;
using View = Android.Views.View;

namespace garteNex.Droid
{
    public class CustomSliderRendererAndroid : SliderRenderer
    {
        /// <summary>
        /// Set in the first OnMeasure; until then _width and _height are zero, so property changes
        /// only store colours.
        /// </summary>
        private bool create;
        private int _height;
        private int _width;

        public Xamarin.Forms.Color MinColor { get; set; }
        public Xamarin.Forms.Color MaxColor { get; set; }

        public Xamarin.Forms.Color CenterColor { get; set; }

        public bool UseCenterColor { get; private set; }

        /// <summary>
        /// Android colour forms of the Forms colour properties, refreshed in OnMeasure, and for min
        /// and max only, on property changes.
        /// </summary>
        public Color _minColor { get; private set; }
        public Color _maxColor { get; private set; }
        public Color _centerColor { get; private set; }

        public CustomSliderRendererAndroid(Context context) : base(context)
        {
            AutoPackage = false;
        }

        /// <summary>
        /// Runs on every measure pass, so the thumb and track are rebuilt each time from the
        /// current size and colours.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            create = true;

            _width = MeasureSpec.GetSize(widthMeasureSpec);
            _height = MeasureSpec.GetSize(heightMeasureSpec);

            _minColor = MinColor.ToAndroid();
            _maxColor = MaxColor.ToAndroid();
            _centerColor = CenterColor.ToAndroid();

            PaintDrawable thumb = new PaintDrawable(Color.DimGray);
            // A height of 40 gives corner radius 20 and a 38 by 38 thumb, so the thumb is a
            // near-circle. Integer division means a height of 41 also gives radius 20.
            thumb.SetCornerRadius(_height / 2);
            thumb.SetIntrinsicHeight(_height - 2);
            thumb.SetIntrinsicWidth(_height - 2);

            // Highlight offset up and to the right: for height 40 the centre is (32, 8) with
            // radius 28, white fading to gray, clamped beyond the radius.
            RadialGradient lightGradient =
                new RadialGradient(_height * 0.8f, _height * 0.2f, _height * 0.7f, Color.White, Color.Gray,
                    Shader.TileMode.Clamp);
            Paint lightPaint = new Paint {Dither = true};
            lightPaint.SetShader(lightGradient);
            thumb.Paint.SetShader(lightGradient);

            PaintDrawable trackLine = new PaintDrawable(Color.DimGray);
            trackLine.SetCornerRadius(_height / 2);

            LinearGradient gradient;

            // Horizontal gradient spanning 0 to the measured width. With the centre colour the
            // three stops sit at 0, 0.5 and 1, so a 300-pixel track reaches the centre colour at x
            // 150.
            if (!UseCenterColor)
                gradient = new LinearGradient(0f, 0f, _width, 0f, _minColor, _maxColor, Shader.TileMode.Clamp);
            else
                gradient = new LinearGradient(0f, 0f, _width, 0f, new int[] {(int) _minColor, (int) _centerColor, (int) _maxColor}, new float[] {0f, 0.5f, 1f}
                    , Shader.TileMode.Clamp);

            Paint linePaint = new Paint {Dither = true};
            linePaint.SetShader(gradient);
            trackLine.Paint.SetShader(gradient);

            Control.Background = trackLine;
            Control.SetThumb(thumb);
            // Insets the track by half the height on each side, matching the thumb's half-width so
            // the thumb stays inside the view at both ends.
            Control.SetPadding(_height / 2, Control.PaddingTop, _height / 2, Control.PaddingBottom);
        }

        /// <summary>
        /// Returns early when no native control exists or the element is being detached (NewElement
        /// null).
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Slider> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
                return;
            if (e.NewElement == null)
                return;

            CustomSlider slider = e.NewElement as CustomSlider;
            MinColor = slider.MinColor;
            MaxColor = slider.MaxColor;
            CenterColor = slider.CenterColor;
            // CenterColor and UseCenterColor are read only here; property changes refresh just the
            // min and max colours.
            UseCenterColor = slider.UseCenterColor;
        }

        /// <summary>
        /// Re-reads the min and max colours on any element property change, then repeats the
        /// OnMeasure drawing with the stored size; the padding stays as OnMeasure set it.
        /// </summary>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            CustomSlider slider = sender as CustomSlider;

            MaxColor = slider.MaxColor;
            MinColor = slider.MinColor;
            _maxColor = MaxColor.ToAndroid();
            _minColor = MinColor.ToAndroid();

            if (create == false) return;

            PaintDrawable thumb = new PaintDrawable(Color.DimGray);
            thumb.SetCornerRadius(_height / 2);
            thumb.SetIntrinsicHeight(_height - 2);
            thumb.SetIntrinsicWidth(_height - 2);

            RadialGradient lightGradient =
                new RadialGradient(_height * 0.8f, _height * 0.2f, _height * 0.7f, Color.White, Color.Gray,
                    Shader.TileMode.Clamp);
            Paint lightPaint = new Paint {Dither = true};
            lightPaint.SetShader(lightGradient);
            thumb.Paint.SetShader(lightGradient);

            PaintDrawable trackLine = new PaintDrawable(Color.DimGray);
            trackLine.SetCornerRadius(_height / 2);

            LinearGradient gradient;

            if (!UseCenterColor)
                gradient = new LinearGradient(0f, 0f, _width, 0f, _minColor, _maxColor, Shader.TileMode.Clamp);
            else
                gradient = new LinearGradient(0f, 0f, _width, 0f, new int[] {(int) _minColor, (int) _centerColor, (int) _maxColor}, new float[] {0f, 0.5f, 1f}
                    , Shader.TileMode.Clamp);

            Paint linePaint = new Paint {Dither = true};
            linePaint.SetShader(gradient);
            trackLine.Paint.SetShader(gradient);

            Control.Background = trackLine;
            Control.SetThumb(thumb);
        }
    }

    
    /// <summary>
    /// Standalone view that fills with a left-to-right gradient from minClr to maxClr, building a
    /// new drawable on each draw.
    /// </summary>
    public class RectangleView : View
    {
        private Color minClr;
        private Color maxClr;

        public RectangleView(Context context, Color minClr, Color maxClr) : base(context)
        {
            this.minClr = minClr;
            this.maxClr = maxClr;
        }

        protected override void OnDraw(Canvas canvas)
        {
            var paint = new GradientDrawable(GradientDrawable.Orientation.LeftRight, new int[] {(int) minClr, (int) maxClr});
            paint.Draw(canvas);
        }
    }
}
