/*
 * A text view that draws its text normally and then a 1dp diagonal line across the whole view in
 * the current text color. The result looks like a struck-out value, such as an old price.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using AndroidX.AppCompat.Widget;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents
{
    public class DiscountTextView : AppCompatTextView
    {
        readonly Paint _linePaint;
        
        protected DiscountTextView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public DiscountTextView(Context context) : this(context, null) { }

        public DiscountTextView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public DiscountTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            // The stroke width is 1dp converted to pixels and truncated, e.g. density 2.75 gives
            // 2.75 and then 2 px.
            _linePaint = new Paint
            {
                AntiAlias = true, 
                StrokeWidth = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1, context.Resources.DisplayMetrics)
            };
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            
            // The color is copied on every draw so the line follows later text color changes.
            _linePaint.Color = Paint.Color;
            
            // The line runs from bottom-left (0, Height) to top-right (Width, 0) and is drawn
            // after the base so it sits over the text.
            canvas.DrawLine(0, Height, Width, 0, _linePaint);
        }
    }
}
