/*
 * Serves a fixed list of fragments and tab titles to a ViewPager. AddFragment appends to both
 * lists together, so a page and its title share an index.
 */
using System.Collections.Generic;
using System.Linq;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Java.Lang;

namespace WordOfTheDay.Droid.Core
{
    public class ViewPagerAdapter : FragmentStatePagerAdapter
    {
        private List<Fragment> _fragments = new List<Fragment>();
        private List<string> _fragmentTitles = new List<string>();

        public bool HasFragments => _fragments.Any();

        public ViewPagerAdapter(FragmentManager fm) : base(fm) { }

        public void AddFragment(Fragment fragment, string title)
        {
            _fragments.Add(fragment);
            _fragmentTitles.Add(title);
        }

        public override Fragment GetItem(int position)
        {
            // With no fragments Count is 0, and this returns null instead of indexing an empty
            // list.
            if (_fragments.Any())
            {
                return _fragments[position];
            }
            else
            {
                return null;
            }
        }

        public override int Count => _fragments.Count;

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(_fragmentTitles[position]);
        }
    }
}
