/*
 * Sound/mute and like/unlike share one animation that moves a Lottie view's progress between 0 and
 * 1 over 300 ms.
 */
using Android.Animation;
using Com.Airbnb.Lottie;

namespace WordOfTheDay.Shared.Helpers
{
    /// <summary>
    /// Plays the two-state Lottie icons: progress 1 is liked / sound on, 0 is unliked / muted.
    /// </summary>
    public static class AnimationHelper
    {
        public static void AnimateSoundIcon(LottieAnimationView view) => Animate(view, 0f, 1f);

        public static void AnimateMuteIcon(LottieAnimationView view) => Animate(view, 1f, 0f);

        public static void AnimateLikeView(LottieAnimationView view) => Animate(view, 0f, 1f);

        public static void AnimateDislikeView(LottieAnimationView view) => Animate(view, 1f, 0f);

        static void Animate(LottieAnimationView view, float from, float to)
        {
            var animator = ValueAnimator.OfFloat(from, to);
            animator.SetDuration(300);
            // Each update maps the animator's 0-to-1 fraction onto the range. For example, going
            // from 1 to 0 at fraction 0.25 sets progress 1 + (0 − 1) × 0.25 = 0.75.
            animator.Update += (sender, args) => view.SetProgress(from + (to - from) * args.Animation.AnimatedFraction);
            animator.Start();
        }
    }
}
