/*
 * Subclasses ViewPager with only the constructors needed for inflation from XML, from code and
 * from a JNI handle. It adds no touch or paging behavior of its own, so it pages like a plain
 * ViewPager.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.ViewPager.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using WordOfTheDay.Droid.Core.Mvvm.Utils;
using WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes;

namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents
{
    public class NotSwipeableViewPager : ViewPager
    {
        /// <summary>
        /// Used by the runtime when a managed wrapper is needed for an existing Java instance.
        /// </summary>
        protected NotSwipeableViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public NotSwipeableViewPager(Context context) : base(context) { }

        public NotSwipeableViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
