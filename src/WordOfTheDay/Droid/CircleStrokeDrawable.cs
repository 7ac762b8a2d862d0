/*
 * Drawable that draws a centred circle sized to the shorter side of its bounds. An optional fill
 * is drawn under an antialiased stroke, and alpha and colour filter are applied to both paints.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace WordOfTheDay.Droid
{
    /// <summary>
    /// A circle inside the bounds: filled with fillColor (0 = none) and ringed with a stroke.
    /// </summary>
    public class CircleStrokeDrawable : Drawable
    {
        readonly Paint _fill;
        readonly Paint _stroke;
        readonly int _strokeWidth;
        readonly bool _filled;

        public CircleStrokeDrawable(int strokeWidth, int fillColor, int strokeColor)
        {
            _strokeWidth = strokeWidth;
            // Only a fill colour of exactly 0 turns the fill off. Any other value is drawn, even
            // one with zero alpha.
            _filled = fillColor != 0;
            _fill = new Paint { AntiAlias = true, Color = new Color(fillColor) };
            _fill.SetStyle(Paint.Style.Fill);
            _stroke = new Paint { AntiAlias = true, Color = new Color(strokeColor), StrokeWidth = strokeWidth };
            _stroke.SetStyle(Paint.Style.Stroke);
        }

        public override void Draw(Canvas canvas)
        {
            var bounds = Bounds;
            float cx = bounds.Left + bounds.Width() / 2f, cy = bounds.Top + bounds.Height() / 2f;
            // The stroke is centred on the circle's path, so a full stroke width is taken off the
            // diameter to keep it inside. Bounds of 100×60 with width 4 give radius (60 − 4) / 2 =
            // 28.
            float radius = (Math.Min(bounds.Width(), bounds.Height()) - _strokeWidth) / 2f;
            if (_filled)
                canvas.DrawCircle(cx, cy, radius, _fill);
            canvas.DrawCircle(cx, cy, radius, _stroke);
        }

        public override void SetAlpha(int alpha)
        {
            _fill.Alpha = alpha;
            _stroke.Alpha = alpha;
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
            _fill.SetColorFilter(colorFilter);
            _stroke.SetColorFilter(colorFilter);
        }

        // PixelFormat.TRANSLUCENT
        public override int Opacity => -3;
    }
}
