/*
 * An ImageView that takes its width from the layout and sets its height to keep the drawable's
 * aspect ratio.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace WordOfTheDay.Droid.Views
{
    public class ProportionalImageView : ImageView
    {
        public ProportionalImageView(Context context) : base(context)
        {
            Initialize();
        }

        public ProportionalImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public ProportionalImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        private void Initialize()
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var drawable = Drawable;

            // Without a drawable or with zero intrinsic width, standard measurement is used, which
            // also avoids dividing by zero.
            if (drawable != null && drawable.IntrinsicWidth > 0)
            {
                // The spec size is used whatever its mode.
                int width = MeasureSpec.GetSize(widthMeasureSpec);
                // Integer math truncates: width 1080 with a 400x300 drawable gives 1080*300/400 =
                // 810.
                int height = width * drawable.IntrinsicHeight / drawable.IntrinsicWidth;
                SetMeasuredDimension(width, height);
            }
            else
            {
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            }
        }
    }
}
