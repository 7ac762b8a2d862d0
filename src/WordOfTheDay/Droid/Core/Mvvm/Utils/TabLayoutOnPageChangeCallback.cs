/*
 * Copies ViewPager2 scrolling onto a TabLayout. Scroll progress moves the indicator, and a newly
 * selected page selects the matching tab. The callback tracks the last two scroll states to decide
 * when the indicator should update, and holds the TabLayout only through a weak reference.
 */
using Android.Content;
using AndroidX.ViewPager2.Widget;
using Google.Android.Material.Tabs;
using System;

namespace WordOfTheDay.Droid.Core.Mvvm.Utils
{
    public class TabLayoutOnPageChangeCallback : ViewPager2.OnPageChangeCallback
    {
        private readonly WeakReference<TabLayout> _tabLayoutRef;
        /// <summary>
        /// Scroll states as ViewPager2 reports them. Both start at 0, the idle state.
        /// </summary>
        private int _previousScrollState;
        private int _scrollState;

        public TabLayoutOnPageChangeCallback(TabLayout tabLayout)
        {
            _tabLayoutRef = new WeakReference<TabLayout>(tabLayout);
            Reset();
        }

        public override void OnPageScrollStateChanged(int state)
        {
            _previousScrollState = _scrollState;
            _scrollState = state;
        }

        public override void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            if (_tabLayoutRef.TryGetTarget(out var tabLayout))
            {
                // The indicator update is off only while settling after a scroll that was not
                // dragged, such as a page change made in code. Dragged scrolls and every other
                // state update it.
                bool updateIndicator = _scrollState != ViewPager2.ScrollStateSettling 
                    || _previousScrollState == ViewPager2.ScrollStateDragging;

                tabLayout.SetScrollPosition(position, positionOffset, updateIndicator);
            }
        }

        public override void OnPageSelected(int position)
        {
            // Positions at or past the tab count are skipped, so GetTabAt is only called for a tab
            // that exists.
            if (_tabLayoutRef.TryGetTarget(out var tabLayout) && tabLayout.SelectedTabPosition != position 
                && position < tabLayout.TabCount)
            {
                tabLayout.GetTabAt(position).Select();
            }
        }

        private void Reset()
        {
            _previousScrollState = _scrollState = 0;
        }
    }
}
