// Stand-in for Material's com.google.android.material.tabs.TabLayout: tabs are TabView children; selecting a tab
// (Tab.Select, a tap on its view, or a ViewPager page change) raises the tab-selected listeners as Material does.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Java.Lang;

namespace Google.Android.Material.Tabs
{
    public partial class TabLayout : HorizontalScrollView
    {
        public interface IOnTabSelectedListener
        {
            void OnTabSelected(Tab tab);
            void OnTabUnselected(Tab tab);
            void OnTabReselected(Tab tab);
        }

        public partial class Tab : Java.Lang.Object
        {
            internal int position = -1;
            string text;
            public Tab() { }
            public TabLayout Parent { get; internal set; }
            public TabView View { get; internal set; }
            public int Position => position;
            public string Text => text;
            public ICharSequence TextFormatted => text == null ? null : new Java.Lang.String(text);
            public View CustomView { get; private set; }
            public Java.Lang.Object Tag { get; set; }
            public Tab SetText(string value) { text = value; return this; }
            public Tab SetText(ICharSequence value) => SetText(value?.ToString());
            /// <summary>
            /// With no Parent this throws NullReferenceException, where Material throws
            /// IllegalArgumentException for a tab that is not attached to a TabLayout.
            /// </summary>
            public Tab SetText(int resId) => SetText(Parent.Resources.GetString(resId));
            public Tab SetCustomView(View view)
            {
                if (CustomView?.Parent == View) View?.RemoveView(CustomView);
                CustomView = view;
                if (view != null) View?.AddView(view);
                return this;
            }
            public Tab SetCustomView(int layoutResId) => SetCustomView(LayoutInflater.From(View.Context).Inflate(layoutResId, View, false));
            public void Select()
            {
                if (Parent == null) throw new ArgumentException("Tab not attached to a TabLayout");
                Parent.SelectTab(this);
            }
        }

        /// <summary>A tab's view: its text (or custom view); a tap selects the tab.</summary>
        public partial class TabView : LinearLayout
        {
            internal Tab tab;
            public TabView(Context context) : base(context) { Clickable = true; }
            public Tab Tab => tab;
            public override bool PerformClick()
            {
                base.PerformClick();
                tab?.Select();
                return true;
            }
            internal override string ScreenText => tab?.CustomView == null ? tab?.Text : null;
        }

        readonly List<Tab> tabs = new List<Tab>();
        readonly List<IOnTabSelectedListener> listeners = new List<IOnTabSelectedListener>();
        internal Tab selected;
        ViewPager pager;
        TabLayoutOnPageChangeListener pageListener;
        IOnTabSelectedListener pagerTabListener;
        AdapterWatcher watcher;

        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected TabLayout(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public int TabCount => tabs.Count;
        public int SelectedTabPosition => selected?.Position ?? -1;
        /// <summary>
        /// Empty in this stub, so the colours are dropped; Material applies them to the tab text
        /// for the normal and selected states.
        /// </summary>
        public void SetTabTextColors(int normalColor, int selectedColor) { }
        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;
        /// <summary>Moving the indicator re-marks the tab views, without listeners, as Material does (nothing draws the indicator).</summary>
        public void SetScrollPosition(int position, float positionOffset, bool updateSelectedText) => SetScrollPosition(position, positionOffset, updateSelectedText, true);
        /// <summary>
        /// updateIndicatorPosition is ignored and the strip never scrolls in this stub; Material
        /// also scrolls the HorizontalScrollView toward the tab at the rounded position.
        /// </summary>
        public void SetScrollPosition(int position, float positionOffset, bool updateSelectedText, bool updateIndicatorPosition)
        {
            int p = (int)System.Math.Round(position + positionOffset);
            if (p < 0 || p >= tabs.Count) return;
            if (updateSelectedText) for (int i = 0; i < tabs.Count; i++) tabs[i].View.Selected = i == p;
        }

        public Tab NewTab()
        {
            var tab = new Tab { Parent = this };
            tab.View = new TabView(Context) { tab = tab };
            return tab;
        }
        public void AddTab(Tab tab) => AddTab(tab, tabs.Count == 0);
        public void AddTab(Tab tab, int position) => AddTab(tab, position, tabs.Count == 0);
        public void AddTab(Tab tab, bool setSelected) => AddTab(tab, tabs.Count, setSelected);
        public void AddTab(Tab tab, int position, bool setSelected)
        {
            if (tab.Parent != this) throw new ArgumentException("Tab belongs to a different TabLayout.");
            tabs.Insert(position, tab);
            Renumber();
            AddView(tab.View, position);
            if (setSelected) tab.Select();
        }
        public void RemoveAllTabs()
        {
            foreach (var t in tabs) { RemoveView(t.View); t.position = -1; }
            tabs.Clear();
            selected = null;
        }
        void Renumber() { for (int i = 0; i < tabs.Count; i++) tabs[i].position = i; }

        public void AddOnTabSelectedListener(IOnTabSelectedListener listener) { if (listener != null && !listeners.Contains(listener)) listeners.Add(listener); }
        public void RemoveOnTabSelectedListener(IOnTabSelectedListener listener) => listeners.Remove(listener);

        public void SelectTab(Tab tab) => SelectTab(tab, true);
        public void SelectTab(Tab tab, bool updateIndicator)
        {
            var current = selected;
            if (current == tab)
            {
                if (current != null) Dispatch(l => l.OnTabReselected(tab));
                return;
            }
            if (tab != null && updateIndicator) SetScrollPosition(tab.Position, 0f, true);
            if (current != null) Dispatch(l => l.OnTabUnselected(current));
            selected = tab;
            if (tab != null) Dispatch(l => l.OnTabSelected(tab));
        }
        /// <summary>Listeners are called last-added first, as Material does.</summary>
        void Dispatch(Action<IOnTabSelectedListener> call)
        {
            foreach (var l in listeners.AsEnumerable().Reverse().ToArray()) call(l);
        }

        public void SetupWithViewPager(ViewPager viewPager) => SetupWithViewPager(viewPager, true);
        public void SetupWithViewPager(ViewPager viewPager, bool autoRefresh)
        {
            if (pager != null)
            {
                pager.RemoveOnPageChangeListener(pageListener);
                pager.RemoveOnAdapterChangeListener(watcher);
                if (watcher?.Adapter != null) watcher.Adapter.Changed -= watcher.Refresh;
            }
            if (pagerTabListener != null) RemoveOnTabSelectedListener(pagerTabListener);
            pager = viewPager;
            if (viewPager == null) { RemoveAllTabs(); return; }
            pageListener = new TabLayoutOnPageChangeListener(this);
            viewPager.AddOnPageChangeListener(pageListener);
            pagerTabListener = new ViewPagerOnTabSelectedListener(viewPager);
            AddOnTabSelectedListener(pagerTabListener);
            watcher = new AdapterWatcher(this, autoRefresh);
            viewPager.AddOnAdapterChangeListener(watcher);
            watcher.Watch(viewPager.Adapter);
            SetScrollPosition(viewPager.CurrentItem, 0f, true);
        }

        void PopulateFromPagerAdapter(PagerAdapter adapter)
        {
            RemoveAllTabs();
            if (adapter == null) return;
            for (int i = 0; i < adapter.Count; i++) AddTab(NewTab().SetText(adapter.GetPageTitle(i)), false);
            if (pager != null && adapter.Count > 0 && pager.CurrentItem != SelectedTabPosition) SelectTab(GetTabAt(pager.CurrentItem));
        }

        sealed class AdapterWatcher : Java.Lang.Object, ViewPager.IOnAdapterChangeListener
        {
            readonly TabLayout owner;
            readonly bool autoRefresh;
            public PagerAdapter Adapter;
            public AdapterWatcher(TabLayout owner, bool autoRefresh) { this.owner = owner; this.autoRefresh = autoRefresh; }
            public void Refresh() => owner.PopulateFromPagerAdapter(Adapter);
            public void Watch(PagerAdapter adapter)
            {
                if (Adapter != null) Adapter.Changed -= Refresh;
                Adapter = adapter;
                if (adapter != null && autoRefresh) adapter.Changed += Refresh;
                Refresh();
            }
            public void OnAdapterChanged(ViewPager viewPager, PagerAdapter oldAdapter, PagerAdapter newAdapter) => Watch(newAdapter);
        }

        /// <summary>Keeps the tabs in step with a ViewPager's pages.</summary>
        public partial class TabLayoutOnPageChangeListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
        {
            readonly WeakReference<TabLayout> tabLayout;
            int previousState, state;
            public TabLayoutOnPageChangeListener(TabLayout tabLayout) { this.tabLayout = new WeakReference<TabLayout>(tabLayout); }
            public void OnPageScrollStateChanged(int state) { previousState = this.state; this.state = state; }
            public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {
                if (!tabLayout.TryGetTarget(out var t)) return;
                bool updateText = state != ViewPager.ScrollStateSettling || previousState == ViewPager.ScrollStateDragging;
                bool updateIndicator = !(state == ViewPager.ScrollStateSettling && previousState == ViewPager.ScrollStateIdle);
                t.SetScrollPosition(position, positionOffset, updateText, updateIndicator);
            }
            public void OnPageSelected(int position)
            {
                if (tabLayout.TryGetTarget(out var t) && t.SelectedTabPosition != position && position < t.TabCount)
                    t.SelectTab(t.GetTabAt(position), state == ViewPager.ScrollStateIdle || (state == ViewPager.ScrollStateSettling && previousState == ViewPager.ScrollStateIdle));
            }
        }

        /// <summary>Turns tab selection into the ViewPager's current item.</summary>
        public partial class ViewPagerOnTabSelectedListener : Java.Lang.Object, IOnTabSelectedListener
        {
            readonly ViewPager viewPager;
            public ViewPagerOnTabSelectedListener(ViewPager viewPager) { this.viewPager = viewPager; }
            public virtual void OnTabSelected(Tab tab) => viewPager.CurrentItem = tab.Position;
            public virtual void OnTabUnselected(Tab tab) { }
            public virtual void OnTabReselected(Tab tab) { }
        }
    }
}

namespace Google.Android.Material.Navigation
{
    public partial class NavigationView : FrameLayout
    {
        public NavigationView(Context context) : base(context) { }
        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected NavigationView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace Google.Android.Material.FloatingActionButton
{
    public partial class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected FloatingActionButton(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}
