/*
 * A text view that raises TextSizeChanged before each draw pass and after either text-size setter
 * runs. Listeners can then measure or adjust against the size the view is actually drawn with,
 * whether it was set in code or settled during layout.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.AppCompat.Widget;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents
{
    public class AutoSizingTextView : AppCompatTextView
    {
        public event EventHandler TextSizeChanged;

        protected AutoSizingTextView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public AutoSizingTextView(Context context) : base(context) { }

        public AutoSizingTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public AutoSizingTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public override bool OnPreDraw()
        {
            // This fires on every pre-draw, not only when the size changed, so subscribers can get
            // many calls with the same size.
            TextSizeChanged?.Invoke(this, System.EventArgs.Empty);
            return base.OnPreDraw();
        }

        public override float TextSize
        {
            get => base.TextSize;
            set
            {
                base.TextSize = value;
                // The event is raised after the base setter so handlers read the new size.
                TextSizeChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public override void SetTextSize([GeneratedEnum] ComplexUnitType unit, float size)
        {
                base.SetTextSize(unit, size);
            TextSizeChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
