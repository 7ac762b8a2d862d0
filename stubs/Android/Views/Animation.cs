// Stand-in for android.animation (Animator, ValueAnimator), android.view.animation, ViewPropertyAnimator and
// androidx.transition: nothing is animated; an animation finishes at once, setting its end values and raising
// Update; transitions only tell their listeners they started and ended.
using System;
using System.Collections.Generic;
using Android.Animation;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;

namespace Android.Animation
{
    /// <summary>
    /// Start calls RunToEnd at once, so a ValueAnimator sets AnimatedFraction to 1 and raises
    /// Update before Start returns; ViewPropertyAnimator writes each property when its method is
    /// called, and transitions reach their listeners only through BeginDelayedTransition.
    /// </summary>
    public interface ITimeInterpolator { float GetInterpolation(float input); }

    public abstract partial class Animator : Java.Lang.Object
    {
        protected Animator() { }
        protected Animator(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public virtual long Duration { get; set; } = 300;
        public virtual long StartDelay { get; set; }
        public virtual Animator SetDuration(long duration) { Duration = duration; return this; }
        public virtual void SetInterpolator(ITimeInterpolator value) { }

        /// <summary>Runs at once to the animation's end state.</summary>
        public virtual void Start() => RunToEnd();
        internal virtual void RunToEnd() { }
        public virtual void Cancel() { }
    }

    public partial class ValueAnimator : Animator
    {
        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }
            public ValueAnimator Animation { get; }
        }

        public ValueAnimator() { }
        protected ValueAnimator(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        /// <summary>
        /// The values are dropped, unlike Android, which keeps them as keyframes for the animated
        /// value.
        /// </summary>
        public static ValueAnimator OfFloat(params float[] values) => new ValueAnimator();
        public event EventHandler<AnimatorUpdateEventArgs> Update;
        public float AnimatedFraction { get; private set; }
        public ITimeInterpolator Interpolator { get; set; }
        public override void SetInterpolator(ITimeInterpolator value) => Interpolator = value;
        public new ValueAnimator SetDuration(long duration) { Duration = duration; return this; }
        internal override void RunToEnd()
        {
            AnimatedFraction = 1f;
            // Update fires once, at fraction 1, where Android raises it on every frame.
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
        }
    }
}

namespace Android.Views.Animations
{
    public interface IInterpolator : ITimeInterpolator { }

    public class LinearInterpolator : Java.Lang.Object, IInterpolator
    {
        public LinearInterpolator() { }
        public LinearInterpolator(Context context, IAttributeSet attrs) { }
        public virtual float GetInterpolation(float input) => input;
    }
    public static class AnimationUtils
    {
        /// <summary>
        /// The id is ignored and a linear interpolator always comes back; Android loads the named
        /// interpolator resource.
        /// </summary>
        public static IInterpolator LoadInterpolator(Context context, int id) => new LinearInterpolator();
    }
}

namespace Android.Views
{
    /// <summary>View.Animate(): each property jumps to its target at once.</summary>
    public partial class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        bool scheduled;
        internal ViewPropertyAnimator(View view) { this.view = view; }

        ViewPropertyAnimator Set(Action<View> apply)
        {
            apply(view);
            if (!scheduled) { scheduled = true; view.Post(Start); }
            return this;
        }
        public ViewPropertyAnimator Alpha(float value) => Set(v => v.Alpha = value);
        public ViewPropertyAnimator TranslationX(float value) => Set(v => v.TranslationX = value);
        public ViewPropertyAnimator TranslationY(float value) => Set(v => v.TranslationY = value);
        public ViewPropertyAnimator ScaleX(float value) => Set(v => v.ScaleX = value);
        public ViewPropertyAnimator ScaleY(float value) => Set(v => v.ScaleY = value);
        public ViewPropertyAnimator SetDuration(long duration) => this;
        public ViewPropertyAnimator SetInterpolator(ITimeInterpolator interpolator) => this;
        public void Start() => scheduled = false;
    }
}

namespace AndroidX.Transitions
{
    public partial class TransitionValues : Java.Lang.Object
    {
        public TransitionValues() { }
        public TransitionValues(View view) { View = view; }
        public View View { get; set; }
        public IDictionary<string, Java.Lang.Object> Values { get; set; } = new Dictionary<string, Java.Lang.Object>();
    }

    /// <summary>Captures nothing and animates nothing; BeginDelayedTransition only runs its listeners.</summary>
    public partial class Transition : Java.Lang.Object
    {
        public interface ITransitionListener
        {
            void OnTransitionStart(Transition transition);
            void OnTransitionEnd(Transition transition);
            void OnTransitionCancel(Transition transition);
            void OnTransitionPause(Transition transition);
            void OnTransitionResume(Transition transition);
        }
        readonly List<ITransitionListener> listeners = new List<ITransitionListener>();
        readonly List<int> targetIds = new List<int>();
        public Transition() { }
        protected Transition(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public virtual long Duration { get; set; } = -1;
        public ITimeInterpolator Interpolator { get; private set; }
        public IList<int> TargetIds => targetIds;
        public virtual string[] GetTransitionProperties() => null;
        public virtual void CaptureStartValues(TransitionValues transitionValues) { }
        public virtual void CaptureEndValues(TransitionValues transitionValues) { }
        public virtual Animator CreateAnimator(ViewGroup sceneRoot, TransitionValues startValues, TransitionValues endValues) => null;
        public virtual Transition SetDuration(long duration) { Duration = duration; return this; }
        public virtual Transition SetInterpolator(ITimeInterpolator interpolator) { Interpolator = interpolator; return this; }
        public virtual Transition AddTarget(int targetId) { targetIds.Add(targetId); return this; }
        /// <summary>
        /// The view is not recorded, unlike androidx, which adds it to the transition's targets.
        /// </summary>
        public virtual Transition AddTarget(View target) => this;
        public virtual Transition AddListener(ITransitionListener listener) { listeners.Add(listener); return this; }
        internal void RunAtOnce()
        {
            foreach (var l in listeners.ToArray()) l.OnTransitionStart(this);
            foreach (var l in listeners.ToArray()) l.OnTransitionEnd(this);
        }
    }

    public partial class Visibility : Transition
    {
        public Visibility() { }
        protected Visibility(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
    public partial class Slide : Visibility
    {
        public Slide() { }
        public Slide(int slideEdge) { SlideEdge = slideEdge; }
        public int SlideEdge { get; set; }
    }
    public static class TransitionManager
    {
        /// <summary>
        /// Nothing happens here; androidx runs a default AutoTransition when none is given.
        /// </summary>
        public static void BeginDelayedTransition(ViewGroup sceneRoot) { }
        public static void BeginDelayedTransition(ViewGroup sceneRoot, Transition transition) => transition?.RunAtOnce();
    }
}
