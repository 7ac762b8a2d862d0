/*
 * Pages through one WordFragment per day, starting from the date given to Init, plus one extra
 * final page. Count grows with the current date, and positions map to dates by adding days to the
 * start date. Fragments tracks the live pages as the pager creates and destroys them.
 */
using System;
using System.Collections.Generic;
using AndroidX.Fragment.App;
using WordOfTheDay.Droid.Fragments;

namespace WordOfTheDay.Droid.Core
{
    public class HomeScreenViewPagerAdapter : FragmentStatePagerAdapter
    {
        private DateTime _minDate;

        /// <summary>
        /// One more than the number of days from the start through today. Example: with a start
        /// three days ago, GetDaysCount gives 4 and Count is 5, so positions run from 0 to 4.
        /// </summary>
        public override int Count => GetDaysCount(_minDate) + 1;
        public List<Fragment> Fragments { get; private set; }

        public HomeScreenViewPagerAdapter(FragmentManager fm) : base(fm)
        {
            Fragments = new List<Fragment>();
        }

        public void Init(DateTime minDate)
        {
            _minDate = minDate;
        }

        public override Fragment GetItem(int position)
        {
            var targetDate = _minDate.AddDays(position);
            var fragment = WordFragment.NewInstance(targetDate);
            Fragments.Add(fragment);
            return fragment;
        }

        public override void DestroyItem(Android.Views.ViewGroup container, int position, Java.Lang.Object fragment)
        {
            base.DestroyItem(container, position, fragment);
            Fragments.Remove((Fragment)fragment);
        }

        public int GetPositionByDate(DateTime date)
        {
            // Days truncates toward zero, and results outside the page range are clamped to the
            // first or last page.
            var pos = (date - _minDate).Days;
            if (pos < 0)
            {
                pos = 0;
            }
            if (pos > Count - 1)
            {
                pos = Count - 1;
            }
            return pos;
        }

        public static int GetDaysCount(DateTime minDate)
        {
            return (DateTime.Now.Date - minDate).Days + 1;
        }

        public static DateTime GetDateByPosition(DateTime minDate, int position)
        {
            return minDate.AddDays(position);
        }

        public DateTime GetDateByPosition(int position)
        {
            var result = DateTime.MinValue;
            // The last page maps to tomorrow. In the example above, position 4 is the day after
            // today, and positions 0 to 3 run from the start date to today.
            if (position == Count - 1)
            {
                result = DateTime.Now.Date;
                result = result.AddDays(1);
            }
            else
            {
                 result = _minDate.AddDays(position);
            }
            return result;
        }
    }
}
