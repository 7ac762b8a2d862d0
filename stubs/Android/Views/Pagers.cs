// Stand-in for androidx.viewpager (ViewPager, PagerAdapter) and androidx.viewpager2 (ViewPager2): pages are
// instantiated through the adapter around the current item; only the current page is shown; page changes
// raise the page-change listeners and callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Java.Lang;

namespace AndroidX.ViewPager.Widget
{
    public abstract partial class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1, PositionNone = -2;
        internal event Action Changed;
        protected PagerAdapter() { }
        protected PagerAdapter(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public abstract int Count { get; }
        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) =>
            throw new NotSupportedException("Required method InstantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) =>
            throw new NotSupportedException("Required method DestroyItem was not overridden");
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual void FinishUpdate(ViewGroup container) { }
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        public virtual ICharSequence GetPageTitleFormatted(int position) => null;
        public string GetPageTitle(int position) => GetPageTitleFormatted(position)?.ToString();
        public virtual void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public partial class ViewPager : ViewGroup
    {
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;
        public interface IOnPageChangeListener
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }
        public interface IPageTransformer { void TransformPage(View page, float position); }
        public interface IOnAdapterChangeListener { void OnAdapterChanged(ViewPager viewPager, PagerAdapter oldAdapter, PagerAdapter newAdapter); }
        public class PageSelectedEventArgs : EventArgs { public PageSelectedEventArgs(int position) { Position = position; } public int Position { get; } }

        sealed class ItemInfo { public int Position; public Java.Lang.Object Object; }
        readonly List<ItemInfo> items = new List<ItemInfo>();
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        readonly List<IOnAdapterChangeListener> adapterListeners = new List<IOnAdapterChangeListener>();
        PagerAdapter adapter;
        IPageTransformer transformer;
        int current, offscreenLimit = 1;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);
        public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => listeners.Remove(listener);
        public void AddOnAdapterChangeListener(IOnAdapterChangeListener listener) => adapterListeners.Add(listener);
        public void RemoveOnAdapterChangeListener(IOnAdapterChangeListener listener) => adapterListeners.Remove(listener);
        /// <summary>
        /// The reverseDrawingOrder argument is ignored in this stub, and the transformer is applied
        /// at once to the pages already added; in androidx ViewPager the flag reverses the order in
        /// which pages are drawn.
        /// </summary>
        public void SetPageTransformer(bool reverseDrawingOrder, IPageTransformer pageTransformer) { transformer = pageTransformer; Transform(); }
        /// <summary>
        /// PageMargin is only stored in this stub and affects nothing, whereas androidx ViewPager
        /// puts that many pixels between adjacent pages.
        /// </summary>
        public int PageMargin { get; set; }
        public int OffscreenPageLimit { get => offscreenLimit; set { offscreenLimit = System.Math.Max(1, value); Populate(); } }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                var old = adapter;
                if (old != null)
                {
                    old.Changed -= DataSetChanged;
                    old.StartUpdate(this);
                    foreach (var ii in items) old.DestroyItem(this, ii.Position, ii.Object);
                    old.FinishUpdate(this);
                    items.Clear();
                    current = 0;
                }
                adapter = value;
                if (adapter != null)
                {
                    adapter.Changed += DataSetChanged;
                    Populate();
                }
                foreach (var l in adapterListeners.ToArray()) l.OnAdapterChanged(this, old, value);
            }
        }

        public int CurrentItem { get => current; set => SetCurrentItem(value, true); }
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count <= 0) return;
            item = System.Math.Max(0, System.Math.Min(item, adapter.Count - 1));
            if (item == current && items.Count > 0) return;
            current = item;
            // Pages jump at once in this stub: a smooth scroll reports settling, then one
            // OnPageScrolled with zero offset, then idle, while androidx ViewPager animates the
            // move and reports a series of OnPageScrolled calls as it settles.
            if (smoothScroll) ScrollState(ScrollStateSettling);
            Populate();
            foreach (var l in listeners.ToArray()) l.OnPageSelected(item);
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            foreach (var l in listeners.ToArray()) l.OnPageScrolled(item, 0f, 0);
            if (smoothScroll) ScrollState(ScrollStateIdle);
        }
        void ScrollState(int state)
        {
            foreach (var l in listeners.ToArray()) l.OnPageScrollStateChanged(state);
        }

        void DataSetChanged()
        {
            int count = adapter.Count;
            adapter.StartUpdate(this);
            foreach (var ii in items.ToList())
            {
                int pos = adapter.GetItemPosition(ii.Object);
                if (pos == PagerAdapter.PositionUnchanged && ii.Position < count) continue;
                if (pos == PagerAdapter.PositionNone || pos == PagerAdapter.PositionUnchanged)
                {
                    items.Remove(ii);
                    adapter.DestroyItem(this, ii.Position, ii.Object);
                }
                else ii.Position = pos;
            }
            adapter.FinishUpdate(this);
            current = System.Math.Max(0, System.Math.Min(current, count - 1));
            Populate();
        }

        /// <summary>Instantiates the pages within the offscreen limit of the current one and destroys the rest.</summary>
        void Populate()
        {
            if (adapter == null) return;
            int count = adapter.Count;
            adapter.StartUpdate(this);
            int lo = System.Math.Max(0, current - offscreenLimit), hi = System.Math.Min(count - 1, current + offscreenLimit);
            foreach (var ii in items.Where(i => i.Position < lo || i.Position > hi).ToList())
            {
                items.Remove(ii);
                adapter.DestroyItem(this, ii.Position, ii.Object);
            }
            for (int p = lo; p <= hi; p++)
                if (!items.Any(i => i.Position == p))
                    items.Add(new ItemInfo { Position = p, Object = adapter.InstantiateItem(this, p) });
            items.Sort((a, b) => a.Position.CompareTo(b.Position));
            var cur = items.FirstOrDefault(i => i.Position == current);
            if (cur != null) adapter.SetPrimaryItem(this, current, cur.Object);
            adapter.FinishUpdate(this);
            Transform();
        }

        void Transform()
        {
            if (transformer == null || adapter == null) return;
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                var ii = InfoFor(child);
                if (ii != null) transformer.TransformPage(child, ii.Position - current);
            }
        }

        ItemInfo InfoFor(View child) => items.FirstOrDefault(ii => ii.Object != null && adapter.IsViewFromObject(child, ii.Object));
        /// <summary>Only the current page can be seen.</summary>
        internal override bool IsChildShown(View child) => adapter != null && InfoFor(child)?.Position == current;
        public override void AddView(View child, int index, LayoutParams @params)
        {
            base.AddView(child, index, @params);
            if (transformer != null && InfoFor(child) is ItemInfo ii) transformer.TransformPage(child, ii.Position - current);
        }
    }
}

namespace AndroidX.ViewPager2.Widget
{
    /// <summary>Pages are the items of a RecyclerView.Adapter, kept by an inner RecyclerView that shows only the current one.</summary>
    public partial class ViewPager2 : ViewGroup
    {
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;
        public const int OffscreenPageLimitDefault = -1;

        public abstract partial class OnPageChangeCallback : Java.Lang.Object
        {
            protected OnPageChangeCallback() { }
            protected OnPageChangeCallback(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
            public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }
            public virtual void OnPageSelected(int position) { }
            public virtual void OnPageScrollStateChanged(int state) { }
        }

        readonly RecyclerView.Widget.RecyclerView pages;
        readonly List<OnPageChangeCallback> callbacks = new List<OnPageChangeCallback>();
        readonly Observer observer;
        int current;

        public ViewPager2(Context context) : this(context, null) { }
        public ViewPager2(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public ViewPager2(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            pages = new RecyclerView.Widget.RecyclerView(context) { ShowsPosition = p => p == current };
            pages.SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Horizontal, false));
            AddView(pages, new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));
            observer = new Observer(this);
        }
        protected ViewPager2(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public RecyclerView.Widget.RecyclerView.Adapter Adapter
        {
            get => pages.GetAdapter();
            set
            {
                pages.GetAdapter()?.UnregisterAdapterDataObserver(observer);
                current = 0;
                pages.SetAdapter(value);
                value?.RegisterAdapterDataObserver(observer);
            }
        }
        public int CurrentItem { get => current; set => SetCurrentItem(value, true); }
        /// <summary>
        /// Only stored and never read in this stub; in androidx ViewPager2, false stops the user
        /// from swiping between pages.
        /// </summary>
        public bool UserInputEnabled { get; set; } = true;
        /// <summary>
        /// Any value is accepted and stored but changes nothing here; androidx ViewPager2 throws
        /// IllegalArgumentException for a value below 1 other than OffscreenPageLimitDefault, and
        /// uses the limit to keep neighbouring pages laid out.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = OffscreenPageLimitDefault;
        /// <summary>
        /// Only stored in this stub: the inner layout manager stays horizontal, while androidx
        /// ViewPager2 switches its layout manager's orientation.
        /// </summary>
        public int Orientation { get; set; }
        public int ScrollState { get; private set; }
        public void RegisterOnPageChangeCallback(OnPageChangeCallback callback) { if (callback != null) callbacks.Add(callback); }
        public void UnregisterOnPageChangeCallback(OnPageChangeCallback callback) => callbacks.Remove(callback);

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            var adapter = Adapter;
            if (adapter == null || adapter.ItemCount <= 0) return;
            item = System.Math.Max(0, System.Math.Min(item, adapter.ItemCount - 1));
            if (item == current && ScrollState == ScrollStateIdle) return;
            current = item;
            pages.UpdateShown();
            if (smoothScroll) StateChanged(ScrollStateSettling);
            foreach (var c in callbacks.ToArray()) c.OnPageSelected(item);
            foreach (var c in callbacks.ToArray()) c.OnPageScrolled(item, 0f, 0);
            if (smoothScroll) StateChanged(ScrollStateIdle);
        }
        void StateChanged(int state)
        {
            ScrollState = state;
            foreach (var c in callbacks.ToArray()) c.OnPageScrollStateChanged(state);
        }

        sealed class Observer : RecyclerView.Widget.RecyclerView.AdapterDataObserver
        {
            readonly ViewPager2 pager;
            public Observer(ViewPager2 pager) { this.pager = pager; }
            public override void OnChanged()
            {
                var count = pager.Adapter?.ItemCount ?? 0;
                if (pager.current >= count) { pager.current = System.Math.Max(0, count - 1); pager.pages.UpdateShown(); }
            }
        }
    }
}
