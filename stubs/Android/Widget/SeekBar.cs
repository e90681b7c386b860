// Stand-in for Android.Widget.SeekBar: the native slider a SliderRenderer holds.
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Widget
{
    public class SeekBar : Android.Views.View
    {
        public SeekBar(Context context) : base(context)
        {
        }

        public Drawable Thumb { get; private set; }

        public void SetThumb(Drawable thumb)
        {
            Thumb = thumb;
        }
    }
}
