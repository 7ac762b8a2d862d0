/*
 * Drives a ViewPager2 from a TabLayout: selecting a tab moves the pager to the same position,
 * either smoothly or at once as set at construction. Reselecting or unselecting a tab has no
 * effect.
 */
using Android.Content;
using AndroidX.ViewPager2.Widget;
using Google.Android.Material.Tabs;
using Java.Interop;

namespace WordOfTheDay.Droid.Core.Mvvm.Utils
{
    public class ViewPagerOnTabSelectedListener : Java.Lang.Object, TabLayout.IOnTabSelectedListener
    {
        private readonly ViewPager2 _viewPager;
        private readonly bool _smoothScroll;

        public ViewPagerOnTabSelectedListener(ViewPager2 viewPager, bool smoothScroll)
        {
            _viewPager = viewPager;
            _smoothScroll = smoothScroll;
        }

        public void OnTabReselected(TabLayout.Tab tab)
        {
        }

        public void OnTabSelected(TabLayout.Tab tab)
        {
            // The tab position is used directly as the page index.
            _viewPager.SetCurrentItem(tab.Position, _smoothScroll);
        }

        public void OnTabUnselected(TabLayout.Tab tab)
        {
        }
    }
}
