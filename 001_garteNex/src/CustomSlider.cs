/*
 * Extends the Xamarin.Forms Slider with bindable properties for a corner radius, a min, max and
 * center color, and a flag for using the center color. Each CLR property reads through GetValue,
 * and its setter writes through SetValue only when the new value differs from the current one.
 * These values are exposed to XAML and bindings, and this class does not read them itself.
 */
using Xamarin.Forms;

namespace garteNex
{
    public class CustomSlider : Slider
    {
        /// <summary>
        /// Starts both range colors at Color.Default. Because the setters return early on an equal
        /// value, assigning Color.Default again later does nothing.
        /// </summary>
        public CustomSlider()
        {
            MinColor = Color.Default;
            MaxColor = Color.Default;
        }

        /// <summary>
        /// The names passed here must match the CLR property names so that XAML and bindings can
        /// resolve them.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty =
           BindableProperty.Create("CornerRadius",
             typeof(double), typeof(CustomSlider), null);

        public static readonly BindableProperty MinColorProperty =
           BindableProperty.Create("MinColor",
             typeof(Color), typeof(CustomSlider), null);

        public static readonly BindableProperty MaxColorProperty =
           BindableProperty.Create("MaxColor",
             typeof(Color), typeof(CustomSlider), null);

        public static readonly BindableProperty CenterColorProperty =
           BindableProperty.Create("CenterColor",
             typeof(Color), typeof(CustomSlider), null);

        public static readonly BindableProperty UseCenterColorProperty =
           BindableProperty.Create("UseCenterColor",
             typeof(bool), typeof(CustomSlider), null);

        public Color MinColor
        {
            get => (Color)GetValue(MinColorProperty);

            set
            {
                // An equal value returns before SetValue, so nothing is stored and no notification
                // is raised. For example, setting Red twice notifies only the first time.
                if (MinColor == value)
                    return;

                SetValue(MinColorProperty, value);
                // The notification is raised after the store, so listeners already read the new
                // value.
                OnPropertyChanged(nameof(MinColor));
            }
        }

        public Color MaxColor
        {
            get => (Color)GetValue(MaxColorProperty);

            set
            {
                if (MaxColor == value)
                    return;

                SetValue(MaxColorProperty, value);
                OnPropertyChanged(nameof(MaxColor));
            }
        }

        public Color CenterColor
        {
            get => (Color)GetValue(CenterColorProperty);

            set
            {
                if (CenterColor == value)
                    return;

                SetValue(CenterColorProperty, value);
                OnPropertyChanged(nameof(CenterColor));
            }
        }

        public bool UseCenterColor
        {
            get => (bool)GetValue(UseCenterColorProperty);

            set
            {
                if (UseCenterColor == value)
                    return;

                SetValue(UseCenterColorProperty, value);
                OnPropertyChanged(nameof(UseCenterColor));
            }
        }

        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);

            set
            {
                // Uses exact double equality, so 4.0 then 4.0 is skipped but 4.0 then 4.0000001 is
                // stored.
                if (CornerRadius == value)
                    return;

                SetValue(CornerRadiusProperty, value);
                OnPropertyChanged(nameof(CornerRadius));
            }
        }
    }
}
