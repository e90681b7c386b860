/*
 * Setting VerticalContent also makes it Content, and both change callbacks reapply the angle, so
 * the two properties can be set in either order. A rotation set first is applied once content
 * arrives.
 */
using System;
using Xamarin.Forms;

namespace garteNex
{
    /// <summary>
    /// Shows VerticalContent turned by ContentRotation degrees. At a quarter turn the content is
    /// laid out with width and height swapped, so a horizontal slider fills the view upright.
    /// </summary>
    public class VSContent : ContentView
    {
        public static readonly BindableProperty ContentRotationProperty =
           BindableProperty.Create("ContentRotation",
             typeof(double), typeof(VSContent), 0.0, propertyChanged: (b, o, n) => ((VSContent)b).Turn());

        public static readonly BindableProperty VerticalContentProperty =
           BindableProperty.Create("VerticalContent",
             typeof(View), typeof(VSContent), null, propertyChanged: (b, o, n) => { ((VSContent)b).Content = (View)n; ((VSContent)b).Turn(); });

        public double ContentRotation
        {
            get => (double)GetValue(ContentRotationProperty);
            set => SetValue(ContentRotationProperty, value);
        }

        public View VerticalContent
        {
            get => (View)GetValue(VerticalContentProperty);
            set => SetValue(VerticalContentProperty, value);
        }

        private void Turn()
        {
            if (Content != null)
                Content.Rotation = ContentRotation;
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            // 270, −90 and 450 also count as a quarter turn, since the remainder's absolute value
            // is 90; 0, 45 and 180 use the normal layout.
            if (Content == null || Math.Abs(ContentRotation % 180) != 90)
            {
                base.LayoutChildren(x, y, width, height);
                return;
            }
            // In a 300 × 60 view the content gets a 60 × 300 box at (x+120, y−120), which has the
            // same centre, so once turned about that centre it fills the view.
            Content.Layout(new Rectangle(x + (width - height) / 2, y + (height - width) / 2, height, width));
        }
    }
}
