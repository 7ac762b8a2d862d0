/*
 * Shows the onboarding setup steps as pages of a ViewPager2, with a TabLayout kept in step with
 * the pages. The adapter is created once in OnCreate from the fragment's BindingContext and handed
 * to the pager in each OnViewCreated. The tab mediator is attached there and detached in
 * OnDestroyView. Bindings feed the adapter from SetupModels and set the pager position from
 * CurrentSetup. The close button is shown only while the current page's item is a
 * PurchaseViewModel.
 */
using Android.OS;
using Android.Runtime;
using AndroidX.Transitions;
using Android.Views.Animations;
using Android.Views;
using Android.Widget;
using FFImageLoading.Cross;
using WordOfTheDay.Droid.Core.Mvvm.Utils;
using WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes;
using WordOfTheDay.Droid.Core.Mvvm.ViewComponents.Adapters;
using WordOfTheDay.Droid.Core.Mvvm.Views.Base;
using Android.Graphics;
using Android.Content;
using Google.Android.Material.Tabs;
using AndroidX.ViewPager2.Widget;
using MvvmCross.Binding.BindingContext;
using WOTD.Shared.Mvvm.MvvmCross;
using WOTD.Shared.Mvvm.ViewModels;
using AndroidX.Core.Content;
using MvvmCross.Binding.Bindings.Target.Construction;
using WOTD.Shared.Mvvm.Repository.Models;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using WOTD.Shared.Threading;
using TabLayoutMediator = WordOfTheDay.Droid.Core.Mvvm.Utils.TabLayoutMediator;

namespace WordOfTheDay.Droid.Core.Mvvm.Views
{
    [Register("OnBoardingSetupView")]
    public class OnBoardingSetupView : BaseMvxFragment<OnBoardingSetupViewModel>
    {
        [InjectView("close")] private MvxSvgCachedImageView _close;
        [InjectView("tabs")] private TabLayout _tabs;
        [InjectView("pager")] private ViewPager2 _pager;

        private OnBoardingSetupAdapter _adapter;

        private TabLayoutMediator _tabLayoutMediator;

        /// <inheritdoc />
        protected override MvxFragmentPresentationAttribute GetPresentationAttribute(MvxViewModelRequest request)
        {
            var presentationAttribute = base.GetPresentationAttribute(request);
            // With AddToBackStack off, the fragment transaction is not pushed on the back stack,
            // so Back does not return to this setup screen.
            presentationAttribute.AddToBackStack = false;
            return presentationAttribute;
        }

        /// <inheritdoc />
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The header slides in from the right edge over 300 ms. The transition targets only
            // the header view, so the pager content appears without it.
            using (var transition = new Slide((int) GravityFlags.Right))
            {
                transition.AddTarget(Resource.Id.header);
                transition.SetInterpolator(AnimationUtils.LoadInterpolator(Context, Resource.Animation.fast_out_slow_in));
                transition.SetDuration(300L);
                EnterTransition = transition;

                // The adapter lives as long as the fragment instance, not the view. A recreated
                // view reuses it and its bound items.
                _adapter = new OnBoardingSetupAdapter(BindingContext);
            }
        }

        /// <inheritdoc />
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_onboarding_setup, container, false);
        }

        /// <inheritdoc />
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Хак. Почему то даже явное указание .For(v => v.CurrentItem) + обновление свойства ViewModel
            // не перетаскивает позицию на требуемую.
            _pager.UserInputEnabled = false;
            _pager.Adapter = _adapter;
            // Keeps up to four pages on each side of the current one created and bound, instead of
            // being recreated when the position changes.
            _pager.OffscreenPageLimit = 4;
            // Attached after the adapter is set, so the tabs can be built from the pager's pages.
            // It is paired with Detach in OnDestroyView so the mediator lets go of the destroyed
            // pager and tabs.
            _tabLayoutMediator = new TabLayoutMediator(_tabs, _pager);
            _tabLayoutMediator.Attach();
        }

        /// <inheritdoc />
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _tabLayoutMediator.Detach();
        }

        /// <inheritdoc />
        protected override void SetupBindings()
        {
            base.SetupBindings();
            _close.ImagePath = "resource://WOTD.Shared.Mvvm.Resources.Raster.Light.close.png?assembly=WOTD.Shared.Mvvm";
            // SrcAtop keeps the icon's alpha shape and paints it with the resource colour.
            _close.SetColorFilter(
                new Color(ContextCompat.GetColor(Context, Resource.Color.background_quaternary_light)),
                PorterDuff.Mode.SrcAtop);
            using (var bindingSet = this.CreateBindingSet<OnBoardingSetupView, OnBoardingSetupViewModel>())
            {
                bindingSet
                    .Bind(_close)
                    .For(v => v.BindVisible())
                    .To(vm => vm.CurrentSetup)
                    .WithInlineConversion((byte current) => _adapter.GetItem(current) is PurchaseViewModel);
                bindingSet
                    .Bind(_close)
                    .For(v => v.BindClick())
                    .To(vm => vm.CloseCommand);
                bindingSet
                    .Bind(_adapter)
                    .For(v => v.ItemsSource)
                    .To(vm => vm.SetupModels);
                // Swiping is disabled, so page changes come from the view model changing
                // CurrentSetup through this binding.
                bindingSet
                    .Bind(_pager)
                    .For(v => v.CurrentItem)
                    .To(vm => vm.CurrentSetup);
            }
        }
    }
}
