/*
 * Keeps a TabLayout in step with a ViewPager2. Attach reads the pager's adapter, registers a
 * page-change callback that moves the tab indicator and selection, and builds one tab per adapter
 * item. With autoRefresh on, the mediator also observes the adapter and rebuilds every tab after
 * any data change. Detach removes the registrations and clears the state so that Attach can run
 * again. Attach must come after the pager has its adapter.
 */
using System;
using Android.Util;
using Android.Views;
using AndroidX.ViewPager2.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Tabs;
using Java.Lang;

namespace WordOfTheDay.Droid.Core.Mvvm.Utils
{
    public class TabLayoutMediator : RecyclerView.AdapterDataObserver
    {
        private readonly TabLayout _tabLayout;
        private readonly ViewPager2 _viewPager;
        private readonly bool _autoRefresh;
        private readonly bool _smoothScroll;

        /// <summary>
        /// The adapter captured in Attach. This is the adapter that is observed and later
        /// unregistered, even if the pager's adapter is replaced afterwards.
        /// </summary>
        private RecyclerView.Adapter _adapter;
        /// <summary>
        /// Stops a second Attach from running without a Detach in between.
        /// </summary>
        private bool _attached;

        private TabLayoutOnPageChangeCallback _onPageChangeCallback;
        private TabLayout.IOnTabSelectedListener _onTabSelectedListener;

        /// <summary>
        /// Defaults to auto-refresh and smooth scrolling.
        /// </summary>
        public TabLayoutMediator(TabLayout tabLayout, ViewPager2 viewPager) : this(tabLayout, viewPager, true, true)
        {
        }

        public TabLayoutMediator(TabLayout tabLayout, ViewPager2 viewPager, bool autoRefresh, bool smoothScroll)
        {
            _tabLayout = tabLayout;
            _viewPager = viewPager;
            _autoRefresh = autoRefresh;
            _smoothScroll = smoothScroll;
        }

        public void Attach()
        {
            // Without this check, a second Attach would register the page callback and the adapter
            // observer a second time.
            if (_attached)
            {
                throw new IllegalStateException("TabLayoutMediator is already attached");
            }

            _adapter = _viewPager.Adapter;
            // Tabs are built from the adapter's item count, so an adapter must be present first.
            if (_adapter == null)
            {
                throw new IllegalStateException("TabLayoutMediator attached before ViewPager2 has an adapter");
            }

            _attached = true;

            _onPageChangeCallback = new TabLayoutOnPageChangeCallback(_tabLayout);
            _viewPager.RegisterOnPageChangeCallback(_onPageChangeCallback);

            if (_autoRefresh)
            {
                _adapter.RegisterAdapterDataObserver(this);
            }

            PopulateTabsFromPagerAdapter();
            // Moves the indicator to the current page with no offset and updates the selected
            // indicator.
            _tabLayout.SetScrollPosition(_viewPager.CurrentItem, 0f, true);
        }

        public void Detach()
        {
            if (_autoRefresh)
            {
                // Null-conditional because Detach can run without an earlier Attach, when no
                // adapter has been captured.
                _adapter?.UnregisterAdapterDataObserver(this);
            }

            _tabLayout.RemoveOnTabSelectedListener(_onTabSelectedListener);
            _viewPager.UnregisterOnPageChangeCallback(_onPageChangeCallback);
            _onTabSelectedListener = null;
            _onPageChangeCallback = null;
            _adapter = null;
            _attached = false;
        }

        /// <summary>
        /// Rebuilds the tab strip from scratch instead of patching it, so each adapter notification
        /// costs a full rebuild. Each tab gets 8dp of padding on all sides, converted to pixels. At
        /// a density of 2.75 that is 22 px.
        /// </summary>
        private void PopulateTabsFromPagerAdapter()
        {
            _tabLayout.RemoveAllTabs();

            if (_adapter != null)
            {
                int adapterCount = _adapter.ItemCount;
                var margin = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 8, _tabLayout.Context.Resources.DisplayMetrics);
                for (int i = 0; i < adapterCount; i++)
                {
                    var tab = _tabLayout.NewTab();
                    tab.View.SetPadding(margin, margin, margin, margin);
                    // Tabs are added unselected, and the selection is applied once after the loop.
                    _tabLayout.AddTab(tab, false);
                }

                // Make sure we reflect the currently set ViewPager item
                if (adapterCount > 0)
                {
                    // The pager's item is clamped to the last tab. With 5 items and CurrentItem 7,
                    // lastItem is 4, so tab 4 is selected.
                    int lastItem = _tabLayout.TabCount - 1;
                    int currItem = System.Math.Min(_viewPager.CurrentItem, lastItem);
                    // Selecting only on a change avoids firing a selection for a tab that is
                    // already selected.
                    if (currItem != _tabLayout.SelectedTabPosition)
                    {
                        _tabLayout.GetTabAt(currItem).Select();
                    }
                }
            }
        }

        /// <summary>
        /// Each observer callback, whatever range it reports, falls back to a full rebuild. The
        /// positions and counts it receives are not used.
        /// </summary>
        public override void OnChanged()
        {
            PopulateTabsFromPagerAdapter();
        }

        public override void OnItemRangeChanged(int positionStart, int itemCount)
        {
            PopulateTabsFromPagerAdapter();
        }

        public override void OnItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload)
        {
            PopulateTabsFromPagerAdapter();
        }

        public override void OnItemRangeInserted(int positionStart, int itemCount)
        {
            PopulateTabsFromPagerAdapter();
        }

        public override void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount)
        {
            PopulateTabsFromPagerAdapter();
        }

        public override void OnItemRangeRemoved(int positionStart, int itemCount)
        {
            PopulateTabsFromPagerAdapter();
        }
    }
}
