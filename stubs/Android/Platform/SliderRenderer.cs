// Stand-in for Xamarin.Forms.Platform.Android's SliderRenderer and what it is built on: a native
// view that gets a SeekBar for its Slider element. No renderer is made on the stand-in tablet
// (it draws nothing); the head's renderer is registered and compiled against this.
using System;
using System.ComponentModel;
using Android.Widget;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement NewElement { get; }

        public TElement OldElement { get; }
    }

    public class SliderRenderer : global::Android.Views.View
    {
        public SliderRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        protected bool AutoPackage { get; set; } = true;

        public SeekBar Control { get; private set; }

        protected virtual void OnElementChanged(ElementChangedEventArgs<Slider> e)
        {
            if (e.NewElement != null && Control == null)
            {
                Control = new SeekBar(Context);
            }
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self)
        {
            return new global::Android.Graphics.Color(ToByte(self.R), ToByte(self.G), ToByte(self.B), ToByte(self.A));
        }

        static byte ToByte(double component)
        {
            return (byte)Math.Round(Math.Clamp(component, 0, 1) * 255);
        }
    }
}
