// Stand-in for androidx.fragment.app.FragmentStatePagerAdapter: each page is a fragment added to the given manager,
// its view placed in the pager; pages leaving the pager's window are removed.
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace AndroidX.Fragment.App
{
    public abstract class FragmentStatePagerAdapter : PagerAdapter
    {
        public const int BehaviorSetUserVisibleHint = 0;
        readonly FragmentManager manager;
        readonly List<Fragment> fragments = new List<Fragment>();
        FragmentTransaction transaction;
        Fragment primary;

        [Obsolete] protected FragmentStatePagerAdapter(FragmentManager fm) : this(fm, BehaviorSetUserVisibleHint) { }
        /// <summary>
        /// The behavior argument is ignored, so pages always have UserVisibleHint switched; in
        /// AndroidX, BEHAVIOR_RESUME_ONLY_CURRENT_FRAGMENT (1) limits the lifecycle of pages that
        /// are not primary instead.
        /// </summary>
        protected FragmentStatePagerAdapter(FragmentManager fm, int behavior) { manager = fm; }
        protected FragmentStatePagerAdapter(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public abstract Fragment GetItem(int position);

        public override void StartUpdate(ViewGroup container)
        {
            if (container.Id == View.NoId) throw new Java.Lang.IllegalStateException($"ViewPager with adapter {this} requires a view id");
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (position < fragments.Count && fragments[position] != null) return fragments[position];
            var f = GetItem(position);
            while (fragments.Count <= position) fragments.Add(null);
            fragments[position] = f;
            f.UserVisibleHint = false;
            f.PageContainer = container;
            (transaction ??= manager.BeginTransaction()).Add(container.Id, f, PageTag(position));
            return f;
        }

        /// <summary>Not in Android: the tag a page is added under (MvvmCross's caching adapter tags its pages).</summary>
        protected internal virtual string PageTag(int position) => null;

        /// <summary>
        /// No Fragment.SavedState is kept for the removed page, so a page built again by
        /// InstantiateItem starts fresh; AndroidX saves each removed page's state and restores it.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            var f = (Fragment)@object;
            if (position < fragments.Count && fragments[position] == f) fragments[position] = null;
            if (f == primary) primary = null;
            (transaction ??= manager.BeginTransaction()).Remove(f);
        }

        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            var f = @object as Fragment;
            if (f == primary) return;
            if (primary != null) primary.UserVisibleHint = false;
            if (f != null) f.UserVisibleHint = true;
            primary = f;
        }

        public override void FinishUpdate(ViewGroup container)
        {
            if (transaction == null) return;
            var t = transaction;
            transaction = null;
            t.CommitNowAllowingStateLoss();
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }
}
