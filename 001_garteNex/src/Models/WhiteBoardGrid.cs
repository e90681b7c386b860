using Xamarin.Forms;

using SkiaSharp;

namespace garteNex.Models
{
    /// <summary>
    /// Grid that carries an anchor position as fX and fY, and raises PropertyChanged when either
    /// one changes.
    /// </summary>
    public class WhiteBoardGrid : Grid
    {
        //anchor position
        private double _fX = default;
        private double _fY = default;

        public double fX
        {
            set
            {
                // Setting the current value returns early, so no PropertyChanged is raised for a
                // value that did not change.
                if (_fX == value) return;
                _fX = value;
                OnPropertyChanged();
            }
            get { return _fX; }
        }
        public double fY
        {
            set
            {
                if (_fY == value) return;
                _fY = value;
                OnPropertyChanged();
            }
            get { return _fY; }
        }

        public static readonly BindableProperty fXProperty = BindableProperty.Create(nameof(fX), typeof(double), typeof(WhiteBoardGrid), null, BindingMode.TwoWay);
        public static readonly BindableProperty fYProperty = BindableProperty.Create(nameof(fY), typeof(double), typeof(WhiteBoardGrid), null, BindingMode.TwoWay);

    }

}
