/*
 * Shows the first onboarding screen: a picture, a title, a localized message and a start button
 * that runs GetStartedCommand. It is not added to the back stack. OnCreate postpones the enter
 * transition and installs a custom transition on these four views. The transition slides each view
 * up from a start offset set by its parent's height. It fades in all of them except the picture,
 * each starting after its own delay.
 */
using Android.OS;
using Android.Runtime;
using AndroidX.Fragment.App;
using AndroidX.Transitions;
using Android.Views.Animations;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Cross;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes;
using WordOfTheDay.Droid.Core.Mvvm.Views.Base;
using System;
using MvvmCross.Binding.BindingContext;
using WOTD.Shared.Mvvm.MvvmCross;
using WOTD.Shared.Mvvm.ViewModels;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using WOTD.Shared.Threading;

namespace WordOfTheDay.Droid.Core.Mvvm.Views
{
    [Register("OnBoardingView")]
    public class OnBoardingView : BaseMvxFragment<OnBoardingViewModel>
    {
        [InjectView("title")] private MvxSvgCachedImageView _title;
        [InjectView("onboarding")] private MvxSvgCachedImageView _onboarding;
        [InjectView("message")] private TextView _message;
        [InjectView("next")] private Button _next;

        /// <inheritdoc />
        protected override MvxFragmentPresentationAttribute GetPresentationAttribute(MvvmCross.ViewModels.MvxViewModelRequest request)
        {
            var presentationAttribute = base.GetPresentationAttribute(request);
            presentationAttribute.AddToBackStack = false;
            return presentationAttribute;
        }

        /// <inheritdoc />
        public override void OnCreate(Bundle savedInstanceState)
        {
            // Called before base.OnCreate, so the enter transition does not run as soon as the
            // fragment is added.
            PostponeEnterTransition();
            base.OnCreate(savedInstanceState);
            var transition = new OnBoardingTransition();
            transition.AddTarget(Resource.Id.onboarding);
            transition.AddTarget(Resource.Id.title);
            transition.AddTarget(Resource.Id.message);
            transition.AddTarget(Resource.Id.next);
            transition.SetInterpolator(AnimationUtils.LoadInterpolator(Context, Resource.Animation.fast_out_linear_in));
            // The per-view start delays in CreateAnimator are fractions of this duration. For
            // example, the title waits 1200 × 0.3 = 360 ms, the message 600 ms and the button 960
            // ms.
            transition.SetDuration(1200L);
            EnterTransition = transition;
        }

        /// <inheritdoc />
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_onboarding, container, false);
        }

        /// <inheritdoc />
        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
        }

        /// <inheritdoc />
        protected override void SetupBindings()
        {
            base.SetupBindings();

            _onboarding.ImagePath =
                "resource://WOTD.Shared.Mvvm.Resources.Raster.Light.Localized.es.onboarding.png?assembly=WOTD.Shared.Mvvm";
            using (var bindingSet = this.CreateBindingSet<OnBoardingView, OnBoardingViewModel>())
            {
                bindingSet
                    .Bind(_message)
                    .ToLocalized($"{nameof(OnBoardingViewModel.OnboardingMessage)}");
                bindingSet
                    .Bind(_next)
                    .For(v => v.Text)
                    .ToLocalized(nameof(OnBoardingViewModel.GetStarted));
                bindingSet
                    .Bind(_next)
                    .To(vm => vm.GetStartedCommand);
            }
        }

        /// <summary>
        /// Анимация первого экрана.
        /// </summary>
        [Preserve(AllMembers = true)]
        private class OnBoardingTransition : Transition
        {
            /// <inheritdoc />
            public OnBoardingTransition()
            {
            }

            /// <inheritdoc />
            public OnBoardingTransition(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle,
                transfer)
            {
            }

            /// <inheritdoc />
            public override string[] GetTransitionProperties()
            {
                // These are the keys that CaptureStartValues and CaptureEndValues write and
                // CreateAnimator reads.
                return new[] {"translationY", "alpha"};
            }

            /// <inheritdoc />
            public override void CaptureEndValues(TransitionValues transitionValues)
            {
                // Every target ends in its laid-out position at full opacity, whatever its values
                // were when captured.
                transitionValues.Values["translationY"] = 0;
                transitionValues.Values["alpha"] = 1;
            }

            /// <inheritdoc />
            public override void CaptureStartValues(TransitionValues transitionValues)
            {
                // Only the four ids added as targets in OnCreate reach this switch.
                switch (transitionValues.View.Id)
                {
                    case Resource.Id.onboarding:
                        // The picture starts 32% of its parent's height below its place, e.g. 320
                        // px in a 1000 px parent, and stays fully opaque.
                        transitionValues.Values["translationY"] = ((View) transitionValues.View.Parent).Height * 0.32f;
                        transitionValues.Values["alpha"] = 1;
                        break;
                    case Resource.Id.title:
                        transitionValues.Values["translationY"] = ((View) transitionValues.View.Parent).Height * 0.16;
                        // The view itself is also made transparent here. Without that it would
                        // show at full opacity in its final place while its delayed animator waits
                        // to start.
                        transitionValues.Values["alpha"] = transitionValues.View.Alpha = 0f;
                        break;
                    case Resource.Id.message:
                        transitionValues.Values["translationY"] = ((View) transitionValues.View.Parent).Height * 0.16;
                        transitionValues.Values["alpha"] = transitionValues.View.Alpha = 0f;
                        break;
                    case Resource.Id.next:
                        transitionValues.Values["translationY"] = ((View) transitionValues.View.Parent).Height * 0.16;
                        transitionValues.Values["alpha"] = transitionValues.View.Alpha = 0f;
                        break;
                }
            }

            /// <inheritdoc />
            public override Android.Animation.Animator CreateAnimator(ViewGroup sceneRoot,
                TransitionValues startValues, TransitionValues endValues)
            {
                var animator = Android.Animation.ValueAnimator.OfFloat(0f, 100f);
                // The captured values are boxed as int, float or double (0, 0.32f, 0.16), so
                // Convert.ToSingle turns each kind into a float.
                var startTranslation = Convert.ToSingle(startValues.Values["translationY"]);
                var endTranslation = Convert.ToSingle(endValues.Values["translationY"]);

                var startAlpha = Convert.ToSingle(startValues.Values["alpha"]);
                var endAlpha = Convert.ToSingle(endValues.Values["alpha"]);
                // Start and end values belong to the same target view, so the view is taken from
                // startValues.
                var targetView = startValues.View;

                // ReSharper disable once AccessToModifiedClosure
                animator.Update += (sender, args) =>
                {
                    targetView.TranslationY = startTranslation + (endTranslation - startTranslation) *
                        args.Animation.AnimatedFraction;

                    targetView.Alpha = startAlpha + (endAlpha - startAlpha) *
                        MathF.Sqrt(args.Animation.AnimatedFraction);
                };

                switch (targetView.Id)
                {
                    // The picture starts moving at once. The other views follow in order: title,
                    // message, then button.
                    case Resource.Id.onboarding:
                        break;
                    case Resource.Id.title:
                        animator.StartDelay = (long) Math.Round(Duration * .3d);
                        break;
                    case Resource.Id.message:
                        animator.StartDelay = (long) Math.Round(Duration * .5d);
                        break;
                    case Resource.Id.next:
                        animator.StartDelay = (long) Math.Round(Duration * .8d);
                        break;
                }

                return animator;
            }
        }
    }
}
