// Stand-in for Com.Airbnb.Lottie: keeps no animation (nothing is drawn); playing finishes at once.
using System;
using System.IO;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Com.Airbnb.Lottie
{
    public class LottieAnimationView : ImageView
    {
        public LottieAnimationView(Context context) : base(context) { }
        public LottieAnimationView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected LottieAnimationView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public float Progress { get; set; }

        public void SetAnimation(Stream stream, string cacheKey)
        {
            stream.Dispose();
            Progress = 0f;
        }

        public void SetProgress(float progress) => Progress = Math.Clamp(progress, 0f, 1f);

        public void PlayAnimation() => Progress = 1f;

        /// <summary>The device console prints the animation's progress.</summary>
        protected override string ScreenState => $"(progress {Progress:0.##})";
    }
}
