// Stand-in for android.graphics (Color, Paint, Canvas, Bitmap, Rect, PorterDuff) and android.graphics.drawable:
// colours and drawables are plain values; nothing is ever drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics
{
    /// <summary>
    /// Color keeps one packed ARGB int, which ParseColor fills from hex or from the Names table;
    /// Paint and the drawables hold only a few plain values, and Canvas draws nothing.
    /// </summary>
    public struct Color : IEquatable<Color>
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public Color(int r, int g, int b) : this(255, r, g, b) { }
        public Color(int a, int r, int g, int b) { argb = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff); }
        public static implicit operator int(Color c) => c.argb;
        public static bool operator ==(Color a, Color b) => a.argb == b.argb;
        public static bool operator !=(Color a, Color b) => a.argb != b.argb;
        public bool Equals(Color other) => argb == other.argb;
        public override bool Equals(object obj) => obj is Color c && c.argb == argb;
        public override int GetHashCode() => argb;
        public override string ToString() => $"#{argb:X8}";

        public static Color Transparent => new Color(0);
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(-1);

        /// <summary>
        /// Holds fewer names than Android's parseColor, which also knows spellings such as grey and
        /// lightgrey; those throw here.
        /// </summary>
        static readonly Dictionary<string, int> Names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            ["black"] = unchecked((int)0xFF000000), ["darkgray"] = unchecked((int)0xFF444444), ["gray"] = unchecked((int)0xFF888888),
            ["lightgray"] = unchecked((int)0xFFCCCCCC), ["white"] = -1, ["red"] = unchecked((int)0xFFFF0000),
            ["green"] = unchecked((int)0xFF00FF00), ["blue"] = unchecked((int)0xFF0000FF), ["yellow"] = unchecked((int)0xFFFFFF00),
            ["cyan"] = unchecked((int)0xFF00FFFF), ["magenta"] = unchecked((int)0xFFFF00FF), ["transparent"] = 0
        };

        /// <summary>#RRGGBB, #AARRGGBB or a colour name, as android.graphics.Color.parseColor reads them.</summary>
        public static Color ParseColor(string colorString)
        {
            if (colorString != null && colorString.StartsWith("#") && (colorString.Length == 7 || colorString.Length == 9)
                && uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v))
                return new Color(unchecked((int)(colorString.Length == 7 ? v | 0xFF000000 : v)));
            if (colorString != null && Names.TryGetValue(colorString, out var n)) return new Color(n);
            throw new ArgumentException("Unknown color: " + colorString);
        }
    }

    public class Rect : Java.Lang.Object
    {
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) { Set(left, top, right, bottom); }
        public int Left, Top, Right, Bottom;
        public void Set(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
    }

    public class Paint : Java.Lang.Object
    {
        public enum Style { Fill = 0, Stroke = 1, FillAndStroke = 2 }
        public Paint() { }
        public bool AntiAlias { get; set; }
        public float StrokeWidth { get; set; }
        public Color Color { get; set; } = Color.Black;
        public int Alpha { get; set; } = 255;
        /// <summary>
        /// The filter is returned but not stored, unlike Android's Paint, which keeps it.
        /// </summary>
        public ColorFilter SetColorFilter(ColorFilter filter) => filter;
        public void SetStyle(Style style) { }
    }

    public class Canvas : Java.Lang.Object
    {
        /// <summary>
        /// Always 1, where Android returns the save count, which grows with nested saves.
        /// </summary>
        public int Save() => 1;
        public void Restore() { }
        public void Translate(float dx, float dy) { }
        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) { }
        public void DrawCircle(float cx, float cy, float radius, Paint paint) { }
    }

    public class Bitmap : Java.Lang.Object { }

    public class PorterDuff : Java.Lang.Object
    {
        /// <summary>A Java enum in the binding: static instances, not a C# enum.</summary>
        public sealed class Mode : Java.Lang.Object
        {
            readonly string name;
            Mode(string name) { this.name = name; }
            public override string ToString() => name;
            public static Mode SrcIn { get; } = new Mode("SRC_IN");
            public static Mode SrcAtop { get; } = new Mode("SRC_ATOP");
        }
    }

    public class ColorFilter : Java.Lang.Object { }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode) { }
    }

}

namespace Android.Graphics.Drawables
{
    /// <summary>A drawable is a plain value; ForResource stands for one loaded from the app's resources.</summary>
    public abstract partial class Drawable : Java.Lang.Object
    {
        protected Drawable() { }
        protected Drawable(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        /// <summary>The drawable resource this came from, or 0.</summary>
        internal int ResourceId { get; private set; }
        internal static Drawable ForResource(int id) => new ResourceDrawable { ResourceId = id };
        sealed class ResourceDrawable : Drawable { }

        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public Rect Bounds { get; set; } = new Rect();
        public virtual int Opacity => -3;
        public virtual void Draw(Canvas canvas) { }
        public virtual void SetAlpha(int alpha) { }
        public virtual void SetColorFilter(ColorFilter colorFilter) { }
    }

    public partial class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public partial class GradientDrawable : Drawable
    {
        public GradientDrawable() { }
        /// <summary>
        /// Corner radius and colour are dropped here; Android's GradientDrawable keeps and draws
        /// them.
        /// </summary>
        public void SetCornerRadius(float radius) { }
        public void SetColor(int argb) { }
    }

    public partial class LayerDrawable : Drawable
    {
        public LayerDrawable(Drawable[] layers) { }
    }

    public partial class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap) { }
    }
}
