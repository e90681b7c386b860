/*
 * Shows a daily schedule of lighting entries, each with an intensity percentage, a temperature
 * value and a time, as two curves on SkiaSharp canvases, and lets the user pick one entry by
 * touch. The constructor uses the caller's collection, or fills an empty one with 25 hourly
 * defaults, then wraps it in PropertiesPageDCCT_PViewModel as the binding context. DrawTimeCanvas
 * plots both curves on the vertical scale that DrawSideTextView labels, and creates a fresh
 * TouchPoint under each entry on every paint. timeTouched hit-tests those points, records the
 * chosen entry here and in the view model, and requests a repaint that draws the selection labels.
 * DrawGradientBackground only paints the backdrop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using garteNex.SkiaRendering;
using garteNex.PropertiesPageViewModels;


namespace garteNex.PropertiesViews
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class PropertiesPageDCCT_P : ContentView
    {
        /// <summary>
        /// Backing store for dCCTs. The same instance is passed to the view model, so entries added
        /// or changed through either side are seen by both.
        /// </summary>
        ObservableCollection<DCCTConfiguration> _dCCTCollection;
        List<DCCTConfiguration> _dCCTs1;

        /// <summary>
        /// Entry whose values DrawTimeCanvas shows in the pink labels. It is set only together with
        /// currentTouchPoint in timeTouched.
        /// </summary>
        DCCTConfiguration _currentdCCT;
        /// <summary>
        /// TouchPoint that was hit on the last press. DrawTimeCanvas replaces every entry's touch
        /// point on each paint, so this keeps the earlier instance and its highlight colour, and is
        /// painted again after the loop.
        /// </summary>
        TouchPoint currentTouchPoint;
        bool drawn = false;
        PropertiesPageDCCT_PViewModel dcctViewModel;
        /// <summary>
        /// Setter raises a change notice only when a different collection is assigned. Adding to or
        /// removing from the same collection does not go through here.
        /// </summary>
        public ObservableCollection<DCCTConfiguration> dCCTs {
            get { return _dCCTCollection; }
            private set {
                if (Equals (dCCTs, value)) {
                    return;
                }
                _dCCTCollection = value;
                OnPropertyChanged ("dCCTs");
            }
        }

        public List<DCCTConfiguration> dCCTs1 {
            get {
                return _dCCTs1;
            }

            set {
                if (Equals(dCCTs1, value))
                {
                    return;
                }

                _dCCTs1 = value;
                OnPropertyChanged("dCCTs1");
            }
        }

        /// <summary>
        /// Private setter: outside code can read the selection, but only timeTouched changes it
        /// here.
        /// </summary>
        public DCCTConfiguration currentdCCT {
            get {
                return _currentdCCT;
            }
            private set {
                if (Equals (_currentdCCT, value)) {
                    return;
                }

                _currentdCCT = value;
                OnPropertyChanged ("currentdCCT");
            }
        }

        /// <summary>
        /// The view model is built after the collection is settled, so it always receives a
        /// non-null collection. For the default schedule, that collection is already populated.
        /// </summary>
        public PropertiesPageDCCT_P (ObservableCollection<DCCTConfiguration> dCCTs)
        {
            InitializeComponent ();
            if (dCCTs == null || dCCTs.Count == 0) {
                // A non-null but empty collection from the caller is kept and filled in place, so
                // the caller sees the defaults too. Only a null argument gets a new collection.
                this.dCCTs = dCCTs ?? new ObservableCollection<DCCTConfiguration> ();
                PopulateDCCT ();
            } else {
                this.dCCTs = dCCTs;
            }
            dcctViewModel = new PropertiesPageDCCT_PViewModel (this.dCCTs, this);
            BindingContext = dcctViewModel;
        }
        protected override void OnSizeAllocated (double width, double height) {
            base.OnSizeAllocated (width, height);
            // The null check covers size callbacks that arrive before dcctViewModel is assigned in
            // the constructor. Both operands of the single & are evaluated.
            if (dcctViewModel != null & height > 0) {
                dcctViewModel.SetCanvasSize ();
            }

        }

        /// <summary>
        /// Fills in one entry per hour from 00:00 to 23:00. Intensity and temperature stay at 10
        /// and 27 overnight, rise to a peak of 85 and 60 around midday, then fall back.
        /// </summary>
        void PopulateDCCT () {
            DateTime date1= new DateTime(2000,1,1,0,0,0);
            DCCTConfiguration initial=new DCCTConfiguration { intensity = 10, temperature = 27, time = date1.AddHours(0) };
            dCCTs.Add (initial);
            dCCTs.Add (new DCCTConfiguration { intensity = 10, temperature = 27, time = date1.AddHours (1) });
            dCCTs.Add (new DCCTConfiguration { intensity = 10, temperature = 27, time = date1.AddHours (2) });
            dCCTs.Add (new DCCTConfiguration { intensity = 10, temperature = 27, time = date1.AddHours (3) });
            dCCTs.Add (new DCCTConfiguration { intensity = 10, temperature = 27, time = date1.AddHours (4) });
            dCCTs.Add (new DCCTConfiguration { intensity = 10, temperature = 27, time = date1.AddHours (5) });
            dCCTs.Add (new DCCTConfiguration { intensity = 10, temperature = 27, time = date1.AddHours (6) });
            dCCTs.Add (new DCCTConfiguration { intensity = 10, temperature = 27, time = date1.AddHours (7) });
            dCCTs.Add (new DCCTConfiguration { intensity = 80, temperature = 30, time = date1.AddHours (8) });
            dCCTs.Add (new DCCTConfiguration { intensity = 80, temperature = 36, time = date1.AddHours (9) });
            dCCTs.Add (new DCCTConfiguration { intensity = 80, temperature = 40, time = date1.AddHours (10) });
            dCCTs.Add (new DCCTConfiguration { intensity = 77, temperature = 50, time = date1.AddHours (11) });
            dCCTs.Add (new DCCTConfiguration { intensity = 85, temperature = 55, time = date1.AddHours (12) });
            dCCTs.Add (new DCCTConfiguration { intensity = 85, temperature = 60, time = date1.AddHours (13) });
            dCCTs.Add (new DCCTConfiguration { intensity = 85, temperature = 58, time = date1.AddHours (14) });
            dCCTs.Add (new DCCTConfiguration { intensity = 80, temperature = 54, time = date1.AddHours (15) });
            dCCTs.Add (new DCCTConfiguration { intensity = 80, temperature = 47, time = date1.AddHours (16) });
            dCCTs.Add (new DCCTConfiguration { intensity = 75, temperature = 42, time = date1.AddHours (17) });
            dCCTs.Add (new DCCTConfiguration { intensity = 70, temperature = 35, time = date1.AddHours (18) });
            dCCTs.Add (new DCCTConfiguration { intensity = 70, temperature = 32, time = date1.AddHours (19) });
            dCCTs.Add (new DCCTConfiguration { intensity = 10, temperature = 27, time = date1.AddHours (20) });
            dCCTs.Add (new DCCTConfiguration { intensity = 10, temperature = 27, time = date1.AddHours (21) });
            dCCTs.Add (new DCCTConfiguration { intensity = 10, temperature = 27, time = date1.AddHours (22) });
            dCCTs.Add (new DCCTConfiguration { intensity = 10, temperature = 27, time = date1.AddHours (23) });
            // Appending the same instance again gives 25 entries, with the first and last being
            // one object. The curves therefore return to the midnight values at the right edge,
            // and that object ends up with both a touch and a midNightTouch point.
            dCCTs.Add (initial);            
        }
        /// <summary>
        /// Turns a colour temperature in kelvin into an RGB colour with separate fifth-degree
        /// polynomials in kilokelvin for each channel. DrawTimeCanvas passes (temperature + 20) *
        /// 100, so a stored 27 becomes 4700 K.
        /// </summary>
        SKColor CCTtempCalc (double temp) {
            // Powers are computed once in float and reused by every polynomial below. For 4700 K,
            // tempNormalized is 4.7.
            float tempNormalized = (float)(temp / 1000);
            float tempSquare = tempNormalized * tempNormalized;
            float tempCube = tempSquare * tempNormalized;
            float tempQuad = tempCube * tempNormalized;
            float tempPenta = tempQuad * tempNormalized;
            float red;
            float green;
            float blue = 0;
            // At or below 6600 K, red is at full strength; above that, it follows the falling
            // polynomial.
            if (temp <= 6600) {
                red = 1;
            } else {
                red = (float)((0.0002889f) * tempPenta - (0.01258f) * tempQuad + (0.2148f) * tempCube - (1.776f) * tempSquare + (6.907f) * tempNormalized - 8.723f);
            }
            if (temp <= 6600) {
                green = (float)((-0.0000459300f) * tempPenta + (0.001424f) * tempQuad - (0.01489f) * tempCube + (0.0498f) * tempSquare + (0.1669f) * tempNormalized - 0.1653f);
            } else {
                green = (float)((-0.0000001308f) * tempPenta + (0.00001745f) * tempQuad - (0.0009116f) * tempCube + (0.02348f) * tempSquare - (0.3048f) * tempNormalized + 2.159f);
            }
            // Blue has three ranges: none at or below 2000 K, a polynomial up to 6600 K, and full
            // from 6600 K. A value of exactly 6600 therefore takes the full-blue branch.
            if (temp <= 2000) {
                blue = 0;
            } else if (temp < 6600) {
                blue = (float)((0.00001764f) * tempPenta + (0.0003575f) * tempQuad - (0.01554f) * tempCube + (0.1549f) * tempSquare - (0.3682f) * tempNormalized + 0.2386f);
            } else {
                blue = 1;
            }

            // The channels are 0 to 1 fractions, which is what Xamarin.Forms Color.FromRgb with
            // double arguments takes, before conversion to an SKColor for the shaders.
            return (Color.FromRgb (red, green, blue)).ToSKColor ();
        }

        /// <summary>
        /// Draws the axis labels and frame lines beside the plot. It uses the same vertical mapping
        /// as DrawTimeCanvas, y = Height - 50 - Height * value / 120, so labels line up with the
        /// curve points.
        /// </summary>
        void DrawSideTextView (object sender, SKPaintSurfaceEventArgs args) {
            var info = args.Info;
            SKCanvas canvas = args.Surface.Canvas;
            SKPaint paint = new SKPaint {
                Color = SKColors.White,
                StrokeWidth = 2,
                IsAntialias = true,
                TextSize = 16,
                Style = SKPaintStyle.Stroke,
            };
            // Left labels for values 15, 30, 45, 60, 75 and 90, written as value * 100 K, which is
            // the same multiplier the selection label uses. The loop stops before 105, so 100 is
            // not labelled.
            for (int i = 15; i <= 100; i += 15) {
                canvas.DrawText ((i * 100).ToString () + "K", 3, info.Height - 50 - (info.Height * i / 120), paint);
            }
            // Right labels run from 10% to 100% in steps of 10, placed 57 pixels in from the right
            // edge.
            for (int i = 10; i <= 100; i += 10) {
                canvas.DrawText (i.ToString () + "%", info.Width - 55 - 2, info.Height - 50 - (info.Height * i / 120), paint);
            }

            // Two vertical frame lines sit 60 pixels from each side, and one horizontal baseline
            // sits 40 pixels above the bottom.
            canvas.DrawLine (60, 0, 60, info.Height - 40, new SKPaint { Color = SKColors.Gray, IsAntialias = true, StrokeWidth = 2 });
            canvas.DrawLine (info.Width - 60, 0, info.Width - 60, info.Height - 40, new SKPaint { Color = SKColors.Gray, IsAntialias = true, StrokeWidth = 2 });
            canvas.DrawLine (60, info.Height - 40, info.Width, info.Height - 40, new SKPaint { Color = SKColors.Gray, IsAntialias = true, StrokeWidth = 2 });

        }

        /// <summary>
        /// Fills the whole surface with a dark radial gradient. Clamp mode makes everything beyond
        /// the radius take the outer colour.
        /// </summary>
        void DrawGradientBackground (object sender, SKPaintSurfaceEventArgs args) {
            var info = args.Info;
            SKCanvas canvas = args.Surface.Canvas;
            canvas.Clear ();

            using (var paint = new SKPaint ()) {
                SKRect rect = new SKRect (0, 0, info.Width, info.Height); SKPoint centre;
                float radius = 0;
                // Both branches centre the gradient. The radius is always the shorter side, so the
                // gradient reaches the edges along that side and clamps in the corners.
                if (rect.Height > rect.Width) {
                    centre = new SKPoint ((info.Width / 2), rect.Height / 2);
                    radius = rect.Width;
                } else {
                    centre = new SKPoint (rect.Width / 2, rect.Height / 2);
                    radius = rect.Height;
                }
                paint.Shader = SKShader.CreateRadialGradient (centre, radius, new SKColor[] { SKColor.Parse ("#4a061a"),
                SKColor.Parse ("#300411"),}, SKShaderTileMode.Clamp);
                
                canvas.DrawRect (rect, paint);
            }
        }

        /// <summary>
        /// Paints the schedule: one column per entry, an intensity curve and a temperature curve
        /// between neighbouring columns, a touch circle and time label under each column, and the
        /// value labels for the selected entry.
        /// </summary>
        void DrawTimeCanvas (object sender, SKPaintSurfaceEventArgs args) {
            var info = args.Info;
            SKCanvas canvas = args.Surface.Canvas;
            canvas.Clear ();
            SKPaint paint = new SKPaint ()
            {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 2,
                Color = SKColors.White,
                TextSize = 16,
                IsAntialias = true
            };
            // Column spacing is the integer width divided by 26, which leaves room for 25 entries
            // at x = spacing * 1 to spacing * 25. For example, a width of 780 gives 30-pixel
            // columns.
            int tickAt15minSpace = info.Width / 26;
            int i = 1;
            // i is the 1-based column of dCCT_t, so dCCTs[i] is the next entry and each pass draws
            // the segment to its right.
            foreach (DCCTConfiguration dCCT_t in dCCTs) {
                // Every entry except the last starts a segment. The last has no successor, so it
                // only gets its touch point in the else branch.
                if (i < dCCTs.Count) {
                    using (SKPath path1 = new SKPath ()) {
                        int tickCordinate = 20;
                        // Integer arithmetic truncates here. With a height of 600 and temperature
                        // 27: 600 * 27 / 120 = 135, so y = 600 - 50 - 135 = 415. A value of 120
                        // would reach y = -50, above the canvas.
                        int h1 = info.Height - 50 - ((info.Height * dCCT_t.temperature / 120));
                        int h2 = info.Height - 50 - ((info.Height * dCCTs[i].temperature / 120));
                        var temp_initial = new SKPoint (
                            tickAt15minSpace * i,
                            h1);
                        // Control points sit 20 pixels inside each end at the end heights, so the
                        // cubic is flat at both columns and bends in between.
                        var temp_tick_initial = new SKPoint (temp_initial.X + tickCordinate, temp_initial.Y);
                        var temp_tick_final = new SKPoint (
                            (tickAt15minSpace * (i + 1)) - tickCordinate,
                            h2);
                        var temp_final = new SKPoint (
                            tickAt15minSpace * (i + 1),
                            h2);
                        var h1_intensity = info.Height - 50 - ((info.Height * dCCT_t.intensity / 120));
                        var h2_intensity = info.Height - 50 - ((info.Height * dCCTs[i].intensity / 120));
                        var initial = new SKPoint (
                           tickAt15minSpace * i,
                           h1_intensity);
                        var tick_i = new SKPoint (initial.X + tickCordinate, initial.Y);
                        var tick_d = new SKPoint (
                            (tickAt15minSpace * (i + 1)) - tickCordinate,
                             h2_intensity);
                        var final = new SKPoint (
                            tickAt15minSpace * (i + 1),
                            h2_intensity);

                        SKPath path = new SKPath ();
                        path.MoveTo (initial);
                        path.CubicTo (tick_i, tick_d, final);
                        path1.MoveTo (temp_initial);
                        path1.CubicTo (temp_tick_initial, temp_tick_final, temp_final);

                        SKPaint paintIntensity = new SKPaint
                        {
                            Style = SKPaintStyle.Stroke,
                            IsAntialias = true,
                            StrokeWidth = 10
                        };
                        // The stroke fades from one entry's grey level to the next entry's along
                        // the segment. An intensity of 0 is black and 100 is close to white.
                        paintIntensity.Shader = SKShader.CreateLinearGradient (initial, final,
                            new SKColor[] {
                               WhiteBlack(dCCT_t.intensity),
                                WhiteBlack(dCCTs[i].intensity)                        },
                        SKShaderTileMode.Clamp);

                        SKPaint paintTemperature = new SKPaint {
                            Style = SKPaintStyle.Stroke,
                            IsAntialias = true,
                            StrokeWidth = 10
                        };

                        // The temperature stroke is shaded with the colour of each end's
                        // temperature, after the +20 and *100 conversion to kelvin.
                        paintTemperature.Shader = SKShader.CreateLinearGradient (temp_initial, temp_final,
                        new SKColor[] {
                            CCTtempCalc((dCCT_t.temperature+20)*100),
                            CCTtempCalc((dCCTs[i].temperature+20)*100)},
                        SKShaderTileMode.Clamp);

                        // Entries at hour 0 also get a midNightTouch at their column. For the
                        // shared first and last default entry, this keeps a hit target at column 1
                        // after the else branch moves touch to column 25.
                        if (dCCT_t.time.Hour == 0) {
                            dCCT_t.midNightTouch = new TouchPoint ();
                            dCCT_t.midNightTouch.visibileRadius = 30;
                            dCCT_t.midNightTouch.Center = new SKPoint ((tickAt15minSpace * i), info.Height - 30);
                            dCCT_t.midNightTouch.Paint2 (canvas);
                        }
                        // Touch points are rebuilt on every paint, so timeTouched only finds them
                        // once this handler has run at least once.
                        dCCT_t.touch = new TouchPoint ();
                        dCCT_t.touch.visibileRadius = 30;
                        dCCT_t.touch.Center = new SKPoint ((tickAt15minSpace * i), info.Height - 30);
                        dCCT_t.touch.Paint2 (canvas);


                        canvas.DrawPath (path, paintIntensity);
                        canvas.DrawPath (path1, paintTemperature);
                    }
                } else {
                    // Here dCCTs[i - 1] is dCCT_t itself, the last entry. Its touch point goes one
                    // column to the right of the previous segment's start.
                    dCCTs[i - 1].touch = new TouchPoint ();
                    dCCTs[i - 1].touch.visibileRadius = 30;
                    dCCTs[i - 1].touch.Center = new SKPoint ((tickAt15minSpace * i), info.Height - 30);
                    dCCTs[i - 1].touch.Paint2 (canvas);

                }
                // The time label is drawn for every entry, including the last, at 20 pixels above
                // the bottom.
                canvas.DrawText (dCCT_t.time.ToString ("HH:mm"), (tickAt15minSpace * i), info.Height - 20, paint);
                i++;
            }

            // The saved touch point is painted over the freshly created one so that its
            // highlighted backColour stays visible, and the value labels are added next to it.
            if (currentTouchPoint != null) {
                currentTouchPoint.Paint2 (canvas);
                // A thin line runs from just above the selected circle up to the top edge, marking
                // the selected column.
                canvas.DrawLine (currentTouchPoint.Center.X, currentTouchPoint.Center.Y - 10, currentTouchPoint.Center.X, 0, new SKPaint { Color = SKColors.LightPink, StrokeWidth = 1 });
                // The temperature box sits to the right of the column at the curve height, and
                // shows temperature * 100 K to match the left-axis labels.
                var y = info.Height - 50 - ((info.Height * currentdCCT.temperature / 120));
                var rect = new SKRect (currentTouchPoint.Center.X, y, currentTouchPoint.Center.X + 70, y + 30);
                canvas.DrawRect (rect, new SKPaint { Color = SKColors.Pink });
                canvas.DrawText ((currentdCCT.temperature * 100).ToString () + "K", new SKPoint (currentTouchPoint.Center.X + 3, y + 24),
                    new SKPaint {
                        Color = SKColors.DarkRed,
                        StrokeWidth = 2,
                        IsAntialias = true,
                        Style = SKPaintStyle.Stroke,
                        TextSize = 20
                    });
                var y1 = info.Height - 50 - ((info.Height * currentdCCT.intensity / 120));
                // The intensity box sits to the left of the column and ends at the intensity curve
                // height, with its text placed 5 pixels above that height.
                var rect1 = new SKRect (currentTouchPoint.Center.X - 70, y1, currentTouchPoint.Center.X, y1 - 30);
                canvas.DrawRect (rect1, new SKPaint { Color = SKColors.Pink });
                canvas.DrawText (currentdCCT.intensity.ToString () + "%", new SKPoint (currentTouchPoint.Center.X - 67, y1 - 5),
                    new SKPaint {
                        Color = SKColors.DarkRed,
                        StrokeWidth = 2,
                        IsAntialias = true,
                        Style = SKPaintStyle.Stroke,
                        TextSize = 20
                    });

            }

            // Redraws the baseline last so that it lies on top of the curves and touch circles.
            canvas.DrawLine (60, info.Height - 40, info.Width, info.Height - 40, new SKPaint { Color = SKColors.Gray, IsAntialias = true, StrokeWidth = 1 });
        }

        /// <summary>
        /// Handles only press actions. Each entry's touch point is tested first, then its
        /// midNightTouch. The loop does not stop at a hit, so when several points accept the same
        /// press, the last one checked becomes the selection.
        /// </summary>
        public void timeTouched (object sender, SKTouchEventArgs args) {
            foreach (DCCTConfiguration dCCT_t in dCCTs) {
                if (args.ActionType == SKTouchAction.Pressed) {
                    if (dCCT_t.touch.CustomTouchEvent (args.Id, args.ActionType, args)) {
                        // The previous selection is dimmed to alpha 40 before the new one is
                        // raised to alpha 100, so only one point shows the strong highlight.
                        if (currentTouchPoint != null) {
                            currentTouchPoint.backColour = SKColors.LightPink.WithAlpha (40);
                            timeCanvas.InvalidateSurface ();
                        }
                        currentdCCT = dCCT_t;
                        currentTouchPoint = dCCT_t.touch;
                        currentTouchPoint.backColour = SKColors.LightPink.WithAlpha (100);
                        // The view model's currentdCCT is assigned separately from this view's
                        // property, so both must be set for the selection to reach the bound
                        // controls.
                        dcctViewModel.currentdCCT = dCCT_t;
                        timeCanvas.InvalidateSurface ();
                    } else if (dCCT_t.midNightTouch != null && dCCT_t.midNightTouch.CustomTouchEvent (args.Id, args.ActionType, args)) {
                        if (currentTouchPoint != null) {
                            currentTouchPoint.backColour = SKColors.LightPink.WithAlpha (40);
                            timeCanvas.InvalidateSurface ();
                        }
                        currentdCCT = dCCT_t;
                        currentTouchPoint = dCCT_t.midNightTouch;
                        currentTouchPoint.backColour = SKColors.LightPink.WithAlpha (100);
                        dcctViewModel.currentdCCT = dCCT_t;
                        timeCanvas.InvalidateSurface ();
                    }
                }
            }

        }
        /// <summary>
        /// Lets other code request a repaint of the time canvas, for example after changing the
        /// selected entry's values.
        /// </summary>
        public void redrawTimeTouched () {
            timeCanvas.InvalidateSurface ();
        }
        /// <summary>
        /// Maps an intensity percentage to a grey of equal red, green and blue, scaling by 2.55 and
        /// truncating to a byte. For example, 50 gives 127.
        /// </summary>
        public SKColor WhiteBlack (double intensity) {
            return new SKColor ((byte)(intensity * 2.55), (byte)(intensity * 2.55), (byte)(intensity * 2.55));
        }
    }
}
