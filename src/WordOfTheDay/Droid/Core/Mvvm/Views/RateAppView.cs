/*
 * A fragment that shows a two-step rate-the-app prompt inside the main screen. On creation it
 * postpones its enter transition and slides the first dialog in from the right. SetupBindings
 * binds localized texts and commands to RateAppViewModel. The "love it" button passes
 * LoveItCommand an action that, when invoked, starts a delayed transition: the nested transition
 * moves dialog1 left by its parent's width while dialog2 comes in from the right. dialog2's
 * visibility follows the view model's DialogStep, and this fragment, as the transition's listener,
 * hides dialog1 when the transition ends.
 */
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Transitions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using Plugin.FirebasePushNotification;
using WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes;
using WordOfTheDay.Droid.Core.Mvvm.Views.Base;
using WOTD.Shared.Mvvm.MvvmCross;
using WOTD.Shared.Mvvm.Resources.Localization;
using WOTD.Shared.Mvvm.ViewModels;

namespace WordOfTheDay.Droid.Core.Mvvm.Views
{
    [Android.Runtime.RegisterAttribute("RateAppView")]
    public class RateAppView : BaseMvxFragment<RateAppViewModel>, Transition.ITransitionListener
    {
        /// <summary>
        /// Clears the activity host and sets MainScreenView as the fragment host, so the prompt is
        /// placed inside that view rather than in a separate activity.
        /// </summary>
        protected override MvxFragmentPresentationAttribute GetPresentationAttribute(MvxViewModelRequest request)
        {
            MvxFragmentPresentationAttribute presentationAttribute = base.GetPresentationAttribute(request);

            presentationAttribute.ActivityHostViewModelType = null;
            presentationAttribute.FragmentHostViewType = typeof(MainScreenView);

            return presentationAttribute;
        }

        /// <summary>
        /// Views injected by id from fragment_rate_app; dialog1 holds the first question and
        /// dialog2 the review request.
        /// </summary>
        [InjectView("dialog1")]
        ConstraintLayout _dialog1;
        [InjectView("dialog2")]
        ConstraintLayout _dialog2;
        [InjectView("title1")]
        TextView _title1;
        [InjectView("title2")]
        TextView _title2;
        [InjectView("stars")]
        AndroidX.Emoji.Widget.EmojiAppCompatTextView _stars;
        [InjectView("message1")]
        TextView _message1;
        [InjectView("message2")]
        TextView _message2;
        [InjectView("action1")]
        AndroidX.Emoji.Widget.EmojiAppCompatButton _action1;
        [InjectView("action2")]
        AndroidX.Emoji.Widget.EmojiAppCompatButton _action2;
        [InjectView("action3")]
        Button _action3;
        [InjectView("action4")]
        Button _action4;

        public override void OnCreate(Bundle savedInstanceState)
        {
            // Keeps the enter animation from running until the postponed transition is started, so
            // the slide does not begin before the layout is ready.
            PostponeEnterTransition();

            base.OnCreate(savedInstanceState);

            // The enter slide applies only to dialog1, running 300 ms with the rebound
            // interpolator.
            using (var transition = new Slide((int)GravityFlags.Right))
            {
                transition.AddTarget(Resource.Id.dialog1);
                transition.SetInterpolator(Android.Views.Animations.AnimationUtils.LoadInterpolator(Context, Resource.Animation.reboundinterpolator));
                transition.SetDuration(300);
                EnterTransition = transition;
            }
        }

        /// <summary>
        /// Preserve keeps every member from being linked away. The IntPtr constructor lets the
        /// runtime create a managed wrapper for an existing Java instance.
        /// </summary>
        [Android.Runtime.PreserveAttribute(AllMembers = true)]
        class RateAppViewTransition : Transition
        {
            public RateAppViewTransition() { }
            public RateAppViewTransition(System.IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

            /// <summary>
            /// Only translationX is recorded per target view.
            /// </summary>
            public override string[] GetTransitionProperties()
            {
                return new string[] { "translationX" };
            }

            /// <summary>
            /// At the end, dialog1 sits one parent width to the left and dialog2 at its resting
            /// place. With a 1080 px parent, dialog1 ends at -1080. Views other than the two
            /// dialogs record nothing.
            /// </summary>
            public override void CaptureEndValues(TransitionValues transitionValues)
            {
                var id = transitionValues.View.Id;

                switch (id)
                {
                    case Resource.Id.dialog1: transitionValues.Values["translationX"] = -(transitionValues.View.Parent as View).Width; break;
                    case Resource.Id.dialog2: transitionValues.Values["translationX"] = 0; break;
                }
            }

            /// <summary>
            /// At the start, dialog1 is in place and dialog2 is one parent width to the right (1080
            /// with a 1080 px parent).
            /// </summary>
            public override void CaptureStartValues(TransitionValues transitionValues)
            {
                var id = transitionValues.View.Id;

                switch (id)
                {
                    case Resource.Id.dialog1: transitionValues.Values["translationX"] = 0; break;
                    case Resource.Id.dialog2: transitionValues.Values["translationX"] = (transitionValues.View.Parent as View).Width; break;
                }
            }

            /// <summary>
            /// The 0 to 100 range only drives timing; each frame uses AnimatedFraction. For
            /// example, dialog2 moving from 1080 to 0 is at 810 when the fraction is 0.25.
            /// </summary>
            public override Android.Animation.Animator CreateAnimator(ViewGroup sceneRoot, TransitionValues startValues, TransitionValues endValues)
            {
                var anim = Android.Animation.ValueAnimator.OfFloat(0, 100);
                float startTranslation = System.Convert.ToSingle(startValues.Values["translationX"]);
                float endTranslation = System.Convert.ToSingle(endValues.Values["translationX"]);
                // Start and end values belong to the same target view, so the start view is the
                // one moved.
                var view = startValues.View;
                anim.Update += (object sender, Android.Animation.ValueAnimator.AnimatorUpdateEventArgs args) =>
                {
                    view.TranslationX = startTranslation + ((endTranslation - startTranslation) * args.Animation.AnimatedFraction);
                };

                return anim;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment's container attaches the returned view
            // itself.
            return inflater.Inflate(Resource.Layout.fragment_rate_app, container, false);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            using (var set = this.CreateBindingSet<RateAppView, RateAppViewModel>())
            {
                set.Bind(_title1).ToLocalized(nameof(Localization.RateAppTitle1));
                set.Bind(_title2).ToLocalized(nameof(Localization.RateAppTitle2));
                set.Bind(_stars).ToLocalized(nameof(Localization.Stars));
                set.Bind(_message1).ToLocalized(nameof(Localization.RateAppMessage1));
                set.Bind(_message2).ToLocalized(nameof(Localization.RateAppMessage2));

                // Sizes are in dp, since each span passes true for dip units. Each string is
                // styled as a two-char emoji at 40, one character left at default size, then the
                // caption at 17 from index 3 to the end.
                const int emojiSize = 40;
                const int captionSize = 17;
                const int spacing = 3;

                using (SpannableString ss1 = new SpannableString(Localization.NeedsWork))
                {
                    ss1.SetSpan(new AbsoluteSizeSpan(emojiSize, true), 0, 2, SpanTypes.ExclusiveExclusive);
                    ss1.SetSpan(new AbsoluteSizeSpan(captionSize, true), spacing, ss1.Length(), SpanTypes.ExclusiveExclusive);
                    _action1.SetText(ss1, TextView.BufferType.Spannable);
                }

                using (SpannableString ss2 = new SpannableString(Localization.LoveIt))
                {
                    ss2.SetSpan(new AbsoluteSizeSpan(emojiSize, true), 0, 2, SpanTypes.ExclusiveExclusive);
                    ss2.SetSpan(new AbsoluteSizeSpan(captionSize, true), spacing, ss2.Length(), SpanTypes.ExclusiveExclusive);
                    _action2.SetText(ss2, TextView.BufferType.Spannable);
                }

                // The transition is built once here and only runs when the command invokes the
                // action below. Registering this fragment as listener routes its end to
                // OnTransitionEnd.
                RateAppViewTransition transition = new RateAppViewTransition();
                transition.AddTarget(Resource.Id.dialog1);
                transition.AddTarget(Resource.Id.dialog2);
                transition.SetInterpolator(Android.Views.Animations.AnimationUtils.LoadInterpolator(Context, Resource.Animation.reboundinterpolator));
                transition.SetDuration(300);
                transition.AddListener(this);

                set.Bind(_action1).To(vm => vm.NeedsWorkCommand);

                set.Bind(_action2)
                    .To(vm => vm.LoveItCommand)
                    .CommandParameter(new System.Action(() =>
                    {
                        // BeginDelayedTransition snapshots the current layout and animates the
                        // changes made in the next frame, such as dialog2 turning visible when
                        // DialogStep changes.
                        TransitionManager.BeginDelayedTransition(View as ViewGroup, transition);
                    }));

                // dialog2 is shown only when DialogStep is Step.Rate; every other step collapses
                // it with Gone. No back-conversion is supplied.
                set.Bind(_dialog2)
                    .For(v => v.Visibility)
                    .To(vm => vm.DialogStep)
                    .WithInlineConversion<ConstraintLayout, RateAppViewModel, RateAppViewModel.Step, ViewStates>(step => step == RateAppViewModel.Step.Rate ? ViewStates.Visible : ViewStates.Gone, null);


                // The button's text and its command are bound in separate statements: text to a
                // localized key, click to the command.
                set.Bind(_action3).For(v => v.Text).ToLocalized(nameof(Localization.WriteReview));
                set.Bind(_action3).To(vm => vm.RateCommand);

                set.Bind(_action4).For(v => v.Text).ToLocalized(nameof(Localization.NotNow));
                set.Bind(_action4).To(vm => vm.NotNowCommand);
            }
        }

        /// <summary>
        /// Empty members required by Transition.ITransitionListener; a cancelled transition leaves
        /// dialog1 visible.
        /// </summary>
        public void OnTransitionCancel(Transition transition)
        {

        }

        /// <summary>
        /// Once the slide finishes, dialog1 is taken out of layout instead of staying laid out
        /// off-screen at its negative translation.
        /// </summary>
        public void OnTransitionEnd(Transition transition)
        {
            _dialog1.Visibility = ViewStates.Gone;
        }

        public void OnTransitionPause(Transition transition)
        {

        }

        public void OnTransitionResume(Transition transition)
        {

        }

        public void OnTransitionStart(Transition transition)
        {

        }
    }
}
