/*
 * Extends the MvvmCross Android presenter with a tab-layout attribute that carries an icon.
 * ShowTabLayout shows the view model's fragment in a view pager, then finds the pager and tab
 * strip in the host fragment or activity. It wires their listeners once, adds an icon tab for the
 * extended attribute and selects the tab for the current page. CustomTabSelectedListener copies
 * selection onto each icon, and presentation-change errors are written to the console rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace WordOfTheDay.Droid.Core.Mvvm
{
#pragma warning disable CS0672
    public class AndroidMvxPresenter : MvxAndroidViewPresenter
    {
        public AndroidMvxPresenter(IEnumerable<Assembly> androidViewAssemblies)
            : base(androidViewAssemblies)
        {
        }

        public override void RegisterAttributeTypes()
        {
            base.RegisterAttributeTypes();
            // Closing uses the base view-pager close path, since each tab is shown as a fragment
            // page in that pager.
            AttributeTypesToActionsDictionary.Register<ExtendedMvxTabLayoutPresentationAttribute>(ShowTabLayout, CloseViewPagerFragment);
        }
        
        protected override void OnBeforeFragmentChanging(FragmentTransaction ft, Fragment fragment, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            base.OnBeforeFragmentChanging(ft, fragment, attribute, request);
            // Reordering is turned on only for the transaction that adds the first fragment to the
            // current manager.
            if (CurrentFragmentManager.Fragments.Count == 0)
            {
                ft.SetReorderingAllowed(true);
            }
        }

        public override async Task<bool> ChangePresentation(MvxPresentationHint hint)
        {
            try
            {
                // Any exception from the base presenter is written to the console and reported as
                // false, so callers never see it thrown.
                return await base.ChangePresentation(hint);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            return false;
        }

        protected override async Task<bool> ShowTabLayout(Type view, MvxTabLayoutPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var pagerPresenterShowResult = await ShowViewPagerFragment(view, attribute, request);
            if (!pagerPresenterShowResult)
            {
                return false;
            }

            ViewPager tabPagerView = null;
            TabLayout tabLayoutView = null;

            if (attribute.FragmentHostViewType != null)
            {
                // When both host types are set, the activity lookup below runs last and its views
                // are the ones used.
                var fragment = GetFragmentByViewType(attribute.FragmentHostViewType);
                tabPagerView = fragment.View.FindViewById<ViewPager>(attribute.ViewPagerResourceId);
                tabLayoutView = fragment.View.FindViewById<TabLayout>(attribute.TabLayoutResourceId);
            }

            if (attribute.ActivityHostViewModelType != null)
            {
                tabPagerView = CurrentActivity.FindViewById<ViewPager>(attribute.ViewPagerResourceId);
                tabLayoutView = CurrentActivity.FindViewById<TabLayout>(attribute.TabLayoutResourceId);
            }

            if (tabPagerView == null || tabLayoutView == null)
            {
                return false;
            }

            if (tabPagerView.Adapter != null)
            {
                // Allowing as many offscreen pages as the adapter holds keeps every tab's fragment
                // alive while switching tabs.
                tabPagerView.OffscreenPageLimit = tabPagerView.Adapter.Count;
            }

            if (tabLayoutView.TabCount == 0)
            {
                // Listeners are added only while the strip has no tabs, so the second and later
                // tabs do not attach duplicates.
                tabPagerView.AddOnPageChangeListener(new TabLayout.TabLayoutOnPageChangeListener(tabLayoutView));
                tabLayoutView.AddOnTabSelectedListener(new TabLayout.ViewPagerOnTabSelectedListener(tabPagerView));
                tabLayoutView.AddOnTabSelectedListener(new CustomTabSelectedListener());
            }

            if (attribute is ExtendedMvxTabLayoutPresentationAttribute extendedAttribute) {
                var tab = tabLayoutView.NewTab(); 
                if (tab.CustomView == null)
                {
                    // The icon fills the tab and is scaled to fit inside it without cropping.
                    using (var tabIcon = new ImageView(tabLayoutView.Context))
                    {
                        tabIcon.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                        tabIcon.SetScaleType(ImageView.ScaleType.CenterInside);
                        tabIcon.SetImageResource(extendedAttribute.Icon);
                        tab.SetCustomView(tabIcon);
                    }
                }
                tabLayoutView.AddTab(tab);
            }

            // Selecting the tab that matches the pager's current page also fires
            // CustomTabSelectedListener, so that icon's selected state is set.
            var tabSelected = tabLayoutView.GetTabAt(tabPagerView.CurrentItem);
            tabSelected.Select();

            return true;
        }
    }

    public class ExtendedMvxTabLayoutPresentationAttribute : MvxTabLayoutPresentationAttribute
    {
        public int Icon { get; set; }
    }

    public class CustomTabSelectedListener : Java.Lang.Object, TabLayout.IOnTabSelectedListener
    {
        public void OnTabReselected(TabLayout.Tab tab)
        {
            SetCustomTabSelected(tab, true);
        }

        public void OnTabSelected(TabLayout.Tab tab)
        {
            SetCustomTabSelected(tab, true);
        }

        public void OnTabUnselected(TabLayout.Tab tab)
        {
            SetCustomTabSelected(tab, false);
        }

        /// <summary>
        /// Only tabs whose custom view is an ImageView are changed; any other tab is left alone.
        /// </summary>
        private void SetCustomTabSelected(TabLayout.Tab tab, bool selected)
        {
            var view = tab?.CustomView as ImageView;
            if (view != null)
            {
                view.Selected = selected;
            }
        }
    }
#pragma warning restore CS0672
}
