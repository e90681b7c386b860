// Stand-in for Android.Views.View: the native view base that renderers derive from; the stand-in
// tablet draws nothing, so measuring and drawing only keep what they are given.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public class View
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Drawable Background { get; set; }

        public int PaddingTop { get; private set; }

        public int PaddingBottom { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingTop = top;
            PaddingBottom = bottom;
        }

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        public static class MeasureSpec
        {
            // A measure spec packs a mode in the top two bits and a size in the rest.
            public static int GetSize(int measureSpec)
            {
                return measureSpec & 0x3FFFFFFF;
            }
        }
    }
}
