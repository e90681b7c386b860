// Stand-in for Android.Graphics: the colours, shaders, paints and canvas CustomSliderRenderAndroid.cs
// builds; the stand-in tablet draws nothing, so they hold only what the renderer reads back.
namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(byte r, byte g, byte b, byte a)
        {
            argb = (a << 24) | (r << 16) | (g << 8) | b;
        }

        public static Color White => new Color(0xFF, 0xFF, 0xFF, 0xFF);
        public static Color Gray => new Color(0x80, 0x80, 0x80, 0xFF);
        public static Color DimGray => new Color(0x69, 0x69, 0x69, 0xFF);

        public static explicit operator int(Color color)
        {
            return color.argb;
        }
    }

    public class Canvas
    {
    }

    public class Shader
    {
        public enum TileMode
        {
            Clamp
        }
    }

    public class LinearGradient : Shader
    {
        /// <summary>
        /// This stub ignores the coordinates, colours and tile mode; Android's LinearGradient keeps
        /// them and shades what a paint draws with it.
        /// </summary>
        public LinearGradient(float x0, float y0, float x1, float y1, Color color0, Color color1, TileMode tile)
        {
        }

        public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile)
        {
        }
    }

    public class RadialGradient : Shader
    {
        public RadialGradient(float centerX, float centerY, float radius, Color centerColor, Color edgeColor, TileMode tileMode)
        {
        }
    }

    public class Paint
    {
        public bool Dither { get; set; }

        public Shader Shader { get; private set; }

        public Shader SetShader(Shader shader)
        {
            Shader = shader;
            return shader;
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
        /// <summary>
        /// Draws nothing in this stub, unlike Android's drawables, which paint onto the canvas.
        /// </summary>
        public virtual void Draw(Canvas canvas)
        {
        }
    }

    public class PaintDrawable : Drawable
    {
        public PaintDrawable(Color color)
        {
        }

        public Paint Paint { get; } = new Paint();

        public void SetCornerRadius(float radius)
        {
        }

        public void SetIntrinsicHeight(int height)
        {
        }

        public void SetIntrinsicWidth(int width)
        {
        }
    }

    public class GradientDrawable : Drawable
    {
        public GradientDrawable(Orientation orientation, int[] colors)
        {
        }

        public enum Orientation
        {
            LeftRight
        }
    }
}
