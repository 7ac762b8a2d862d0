/*
 * Shows the home tab as a ViewPager of word pages built from the parent MainScreenView's
 * FirstWordDate. A spinner stays up until the parent sends either its data-updated or date-changed
 * event. Swiping to a page sends that page's date to the parent, with the last page standing for
 * tomorrow, and the parent's events move the pager back into sync. On a data update the adapter is
 * rebuilt and the pager jumps without animation; on a date change it scrolls smoothly and marks
 * startup complete. Handlers on the parent are attached only while the fragment is resumed.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.ViewPager.Widget;
using MvvmCross.Base;
using MvvmCross.ViewModels;
using WordOfTheDay.Droid.Core.Mvvm.Resources.Controls;
using WordOfTheDay.Droid.Core.Mvvm.Views.Base;
using WordOfTheDay.Droid.Fragments;
using WordOfTheDay.Droid.Utils;
using WordOfTheDay.Droid.Utils.Styles;
using Wotd.Shared;
using WOTD.Shared.Mvvm.ViewModels;

namespace WordOfTheDay.Droid.Core.Mvvm.Views
{
    [Register("HomeView")]
    public class HomeView : BaseMvxTabFragment<HomeViewModel>
    {
        public const string TAG = "HomeFragment";

        /// <summary>
        /// Created lazily by SetAdapter and reused afterwards; it is null until a parent event or
        /// ShowCurrentDate asks for it.
        /// </summary>
        private HomeScreenViewPagerAdapter _adapter;
        private ViewPager _viewPager;
        private ProgressBar _progressBar;

        protected override ExtendedMvxTabLayoutPresentationAttribute GetTabPresentationAttribute(
            MvxViewModelRequest request)
        {
            var attribute = base.GetTabPresentationAttribute(request);

            attribute.Icon = Resource.Drawable.ic_home;

            return attribute;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_home, container, false);

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.rootProgressBar);
            _viewPager = view.FindViewById<ViewPager>(Resource.Id.homeViewPager);
            // Spinner stays visible until the first current date or WordDataUpdated arrives.
            _progressBar.Visibility = ViewStates.Visible;

            var mainScreenView = ParentFragment as MainScreenView;
            // Paging behaviour is set up only under a MainScreenView parent; otherwise no
            // PageSelected handler is attached.
            if (mainScreenView != null && _viewPager != null)
            {
                _viewPager.SetClipToPadding(false);
                // A negative margin of 48 dp, together with clipping turned off, lets neighbouring
                // pages overlap and show at the edges.
                _viewPager.PageMargin =
                    (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, -48, Resources.DisplayMetrics);
                _viewPager.SetPageTransformer(false, new ZoomFadeTransformer());
                // Keeps two pages on each side of the visible one alive.
                _viewPager.OffscreenPageLimit = 2;
                _viewPager.PageSelected += (sender, e) =>
                {
                    // If the adapter is not yet created, DateTime.MinValue is sent to the parent.
                    var dateTime = DateTime.MinValue;
                    if (_adapter != null)
                    {
                        // The last position is mapped to tomorrow rather than looked up: with 10
                        // pages, selecting position 9 sends tomorrow's date.
                        if (e.Position == _adapter.Count - 1)
                        {
                            dateTime = DateTime.Now.Date.AddDays(1);
                        }
                        else
                        {
                            dateTime = _adapter.GetDateByPosition(e.Position);
                        }
                        
                        // Stops video on every page after any swipe; each page is cast to
                        // WordFragment, and the cast throws if a page has another type.
                        foreach (var fragment in _adapter.Fragments)
                        {
                            ((WordFragment)fragment).StopVideo();
                        }
                    }
                    
                    mainScreenView.SetCurrentDate(dateTime).Forget();
                };
            }

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            if (ParentFragment is MainScreenView mainScreenView)
            {
                mainScreenView.WordDataUpdated += MainScreenOnWordDataUpdated;
                mainScreenView.CurrentDateChanged += MainScreenOnCurrentDateChanged;
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            
            if (ParentFragment is MainScreenView mainScreenView)
            {
                mainScreenView.WordDataUpdated -= MainScreenOnWordDataUpdated;
                mainScreenView.CurrentDateChanged -= MainScreenOnCurrentDateChanged;
            }
        }

        private void MainScreenOnWordDataUpdated(object sender, EventArgs e)
        {
            // A data update rebuilds the pages, so the pager jumps to the current date without
            // animation.
            _progressBar.Visibility = ViewStates.Gone;
            SetAdapter();
            ShowCurrentDate(false);
        }
        
        private void MainScreenOnCurrentDateChanged(object sender, EventArgs e)
        {
            _progressBar.Visibility = ViewStates.Gone;
            ShowCurrentDate(true);
            // Each date change also completes the view model's startup tracker.
            ViewModel.StartupTracker.Complete();
        }

        public void SetAdapter()
        {
            if (ParentFragment is MainScreenView mainScreenView)
            {
                // On first use the adapter is filled from FirstWordDate before it is assigned to
                // the pager; later calls refill it and assign it again.
                if (_adapter == null)
                {
                    _adapter = new HomeScreenViewPagerAdapter(ChildFragmentManager);
                    _adapter.Init(mainScreenView.FirstWordDate);
                    _adapter.NotifyDataSetChanged();
                    _viewPager.Adapter = _adapter;
                    _adapter.NotifyDataSetChanged();
                }
                else
                {
                    _adapter.Init(mainScreenView.FirstWordDate);
                    _adapter.NotifyDataSetChanged();
                    _viewPager.Adapter = _adapter;
                }
            }
        }

        public void ShowCurrentDate(bool withSmoothScroll = true)
        {
            if (ParentFragment is MainScreenView mainScreenView)
            {
                // The position lookup needs an adapter, and within this branch SetAdapter always
                // creates one.
                if (_adapter == null)
                    SetAdapter();

                _viewPager.SetCurrentItem(_adapter.GetPositionByDate(mainScreenView.CurrentWordDate),
                    withSmoothScroll);
            }
        }

        public HomeView()
        {
        }

        /// <summary>
        /// position is the page's offset from the centre: 0 is centred and ±1 is one full page
        /// away. Pages at offset 0.5 get a vertical scale of 0.9 + 0.1 × 0.5 = 0.95 and alpha 0.8 +
        /// 0.2 × 0.5 = 0.9; pages further than one page away are fully transparent.
        /// </summary>
        private class ZoomFadeTransformer : Java.Lang.Object, ViewPager.IPageTransformer
        {
            private const float MIN_SCALE = 0.9f;
            private float MIN_ALPHA = 0.8f;

            public void TransformPage(View view, float position)
            {
                if (position < -1)
                {
                    // [-Infinity,-1)
                    // This page is way off-screen to the left.
                    view.Alpha = 0;
                }
                else if (position <= 1) // [-1,1]
                {
                    // Shrink the page vertically as it moves away from the center
                    var scaleFactor = MIN_SCALE + (1 - MIN_SCALE) * (1 - Math.Abs(position));

                    // Scale the page down (between MIN_SCALE and 1)
                    view.ScaleY = scaleFactor;

                    // Fade the page relative to its size.
                    view.Alpha = MIN_ALPHA +
                                 (1 - MIN_ALPHA) *
                                 (1 - Math.Abs(position));
                }
                else
                {
                    // (1,+Infinity]
                    // This page is way off-screen to the right.
                    view.Alpha = 0;
                }
            }
        }
    }
}
