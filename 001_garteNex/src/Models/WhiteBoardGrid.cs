/*
 * Extends a Xamarin.Forms Grid with two double anchor coordinates, stored as bindable properties
 * so they can take part in data binding.
 */
using Xamarin.Forms;

using SkiaSharp;

namespace garteNex.Models
{
    public class WhiteBoardGrid : Grid
    {
        //anchor position
        public double fX
        {
            set
            {
                // Returns early when the value is unchanged, so no SetValue call is made.
                if (fX == value) return;
                SetValue(fXProperty, value);
            }
            get { return (double)GetValue(fXProperty); }
        }
        public double fY
        {
            set
            {
                if (fY == value) return;
                SetValue(fYProperty, value);
            }
            get { return (double)GetValue(fYProperty); }
        }

        /// <summary>
        /// Registered as TwoWay, so a binding with no explicit mode pushes changes from this grid
        /// back to its source.
        /// </summary>
        public static readonly BindableProperty fXProperty = BindableProperty.Create(nameof(fX), typeof(double), typeof(WhiteBoardGrid), null, BindingMode.TwoWay);
        public static readonly BindableProperty fYProperty = BindableProperty.Create(nameof(fY), typeof(double), typeof(WhiteBoardGrid), null, BindingMode.TwoWay);

    }

}
