/*
 * A CoordinatorLayout behavior that never intercepts touches, so they reach the child; the
 * (Context, IAttributeSet) constructor lets a layout attach it by class name.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidX.CoordinatorLayout.Widget;

namespace WordOfTheDay.Droid.Core
{
    public class ScrollingCalendarBehavior : CoordinatorLayout.Behavior
    {
        public ScrollingCalendarBehavior(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool OnInterceptTouchEvent(CoordinatorLayout parent, Java.Lang.Object child, MotionEvent ev)
        {
            return false;
        }
    }
}
