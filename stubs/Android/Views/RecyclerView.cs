// Stand-in for androidx.recyclerview.widget.RecyclerView: every item of the adapter is created and bound at once
// (no recycling, no layout), and the children are rebuilt on SetAdapter and on every Notify*.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        public const int Horizontal = 0, Vertical = 1;

        Adapter adapter;
        LayoutManager layoutManager;
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        readonly List<IOnItemTouchListener> touchListeners = new List<IOnItemTouchListener>();
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        readonly Observer observer;

        public RecyclerView(Context context) : this(context, null) { }
        public RecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { observer = new Observer(this); }
        protected RecyclerView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { observer = new Observer(this); }

        public Adapter GetAdapter() => adapter;
        public virtual void SetAdapter(Adapter newAdapter) => SwapAdapter(newAdapter, true);
        /// <summary>
        /// removeAndRecycleExistingViews is ignored: this stub always clears and rebuilds every
        /// holder, while androidx RecyclerView can keep the existing views when the flag is false.
        /// </summary>
        public virtual void SwapAdapter(Adapter newAdapter, bool removeAndRecycleExistingViews)
        {
            Clear();
            if (adapter != null)
            {
                adapter.UnregisterAdapterDataObserver(observer);
                adapter.OnDetachedFromRecyclerView(this);
            }
            adapter = newAdapter;
            if (adapter != null)
            {
                adapter.RegisterAdapterDataObserver(observer);
                adapter.OnAttachedToRecyclerView(this);
            }
            Rebuild();
        }
        public LayoutManager GetLayoutManager() => layoutManager;
        public virtual void SetLayoutManager(LayoutManager layout)
        {
            if (layoutManager != null) layoutManager.RecyclerView = null;
            layoutManager = layout;
            if (layout != null) layout.RecyclerView = this;
        }

        /// <summary>
        /// Decorations are only stored; nothing in this stub calls OnDraw or OnDrawOver, which
        /// androidx RecyclerView calls while drawing.
        /// </summary>
        public void AddItemDecoration(ItemDecoration decor) => decorations.Add(decor);
        public void AddItemDecoration(ItemDecoration decor, int index) => decorations.Insert(index < 0 ? decorations.Count : index, decor);
        /// <summary>
        /// Touch listeners are only stored and never called here, whereas androidx RecyclerView
        /// offers touch events to them before handling them itself.
        /// </summary>
        public void AddOnItemTouchListener(IOnItemTouchListener listener) => touchListeners.Add(listener);
        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);

        /// <summary>Every item is already there: scrolling only records the position and tells the scroll listeners.</summary>
        public virtual void ScrollToPosition(int position)
        {
            if (layoutManager != null) layoutManager.FirstPosition = Math.Max(0, Math.Min(position, (adapter?.ItemCount ?? 1) - 1));
            foreach (var l in scrollListeners.ToArray()) l.OnScrolled(this, 0, 0);
        }

        public ViewHolder GetChildViewHolder(View child) => holders.FirstOrDefault(h => h.ItemView == child);
        public int GetChildAdapterPosition(View child) => GetChildViewHolder(child)?.position ?? NoPosition;

        /// <summary>For pagers: which item positions are children of this view; null means all.</summary>
        internal Func<int, bool> ShowsPosition;

        void Clear()
        {
            foreach (var h in holders)
            {
                if (h.ItemView.Parent == this)
                {
                    RemoveView(h.ItemView);
                    adapter?.OnViewDetachedFromWindow(h);
                }
                adapter?.OnViewRecycled(h);
                h.position = NoPosition;
            }
            holders.Clear();
        }

        /// <summary>Creates and binds a holder for every item, as the adapter now stands.</summary>
        internal void Rebuild()
        {
            Clear();
            if (adapter == null) return;
            int count = adapter.ItemCount;
            for (int i = 0; i < count; i++)
            {
                var holder = adapter.CreateViewHolder(this, adapter.GetItemViewType(i));
                holder.position = i;
                holders.Add(holder);
                adapter.BindViewHolder(holder, i);
            }
            UpdateShown();
        }

        /// <summary>Attaches the holders whose positions are shown, detaches the others.</summary>
        internal void UpdateShown()
        {
            int index = 0;
            foreach (var h in holders)
            {
                bool show = ShowsPosition?.Invoke(h.position) ?? true;
                if (show && h.ItemView.Parent != this)
                {
                    if (h.ItemView.Parent is ViewGroup other) other.RemoveView(h.ItemView);
                    AddView(h.ItemView, index, h.ItemView.LayoutParameters ?? new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent));
                    adapter.OnViewAttachedToWindow(h);
                }
                else if (!show && h.ItemView.Parent == this)
                {
                    RemoveView(h.ItemView);
                    adapter.OnViewDetachedFromWindow(h);
                }
                if (show) index++;
            }
        }

        sealed class Observer : AdapterDataObserver
        {
            readonly RecyclerView rv;
            public Observer(RecyclerView rv) { this.rv = rv; }
            public override void OnChanged() => rv.Rebuild();
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            protected LayoutParams(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public abstract partial class Adapter : Java.Lang.Object
        {
            readonly List<AdapterDataObserver> observers = new List<AdapterDataObserver>();
            protected Adapter() { }
            protected Adapter(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }
            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }
            public virtual void OnViewRecycled(Java.Lang.Object holder) { }

            /// <summary>
            /// This stub only rejects a null holder; androidx RecyclerView also throws
            /// IllegalStateException when the created holder's view already has a parent.
            /// </summary>
            public ViewHolder CreateViewHolder(ViewGroup parent, int viewType) =>
                OnCreateViewHolder(parent, viewType) ?? throw new InvalidOperationException("OnCreateViewHolder returned null for view type " + viewType);
            public void BindViewHolder(ViewHolder holder, int position)
            {
                holder.position = position;
                OnBindViewHolder(holder, position, new List<Java.Lang.Object>());
            }

            /// <summary>
            /// Registering the same observer twice is silently ignored here, as is unregistering
            /// one that was never added; androidx RecyclerView throws IllegalStateException in both
            /// cases.
            /// </summary>
            public void RegisterAdapterDataObserver(AdapterDataObserver observer) { if (!observers.Contains(observer)) observers.Add(observer); }
            public void UnregisterAdapterDataObserver(AdapterDataObserver observer) => observers.Remove(observer);
            void Each(Action<AdapterDataObserver> a) { foreach (var o in observers.ToArray()) a(o); }
            public void NotifyDataSetChanged() => Each(o => o.OnChanged());
        }

        public abstract partial class AdapterDataObserver : Java.Lang.Object
        {
            protected AdapterDataObserver() { }
            protected AdapterDataObserver(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
            public virtual void OnChanged() { }
            public virtual void OnItemRangeChanged(int positionStart, int itemCount) { }
            public virtual void OnItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload) => OnItemRangeChanged(positionStart, itemCount);
            public virtual void OnItemRangeInserted(int positionStart, int itemCount) { }
            public virtual void OnItemRangeRemoved(int positionStart, int itemCount) { }
            public virtual void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) { }
        }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            internal int position = NoPosition;
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new ArgumentException("itemView may not be null"); }
            protected ViewHolder(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
            public View ItemView { get; set; }
            public int LayoutPosition => position;
        }

        public abstract partial class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager() { }
            protected LayoutManager(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
            internal RecyclerView RecyclerView;
            internal int FirstPosition;
            public int ChildCount => RecyclerView?.ChildCount ?? 0;
            public int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;
            public View GetChildAt(int index) => RecyclerView?.GetChildAt(index);
            public virtual void ScrollToPosition(int position) => RecyclerView?.ScrollToPosition(position);
            public virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        }

        public abstract partial class ItemDecoration : Java.Lang.Object
        {
            protected ItemDecoration() { }
            protected ItemDecoration(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state) { }
        }

        public partial class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }

        public interface IOnItemTouchListener
        {
            bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e);
            void OnTouchEvent(RecyclerView rv, MotionEvent e);
            void OnRequestDisallowInterceptTouchEvent(bool disallowIntercept);
        }

        public abstract partial class OnScrollListener : Java.Lang.Object
        {
            protected OnScrollListener() { }
            protected OnScrollListener(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }
    }

    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1;
        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; ReverseLayout = reverseLayout; }
        /// <summary>
        /// The attribute set is ignored, so this gives a vertical, non-reversed manager, while
        /// androidx LinearLayoutManager reads orientation and reverse layout from the attributes.
        /// </summary>
        public LinearLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
        protected LinearLayoutManager(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        /// <summary>
        /// Orientation and ReverseLayout are only stored in this stub, since nothing is laid out.
        /// </summary>
        public int Orientation { get; set; }
        public bool ReverseLayout { get; set; }
        /// <summary>Nothing is measured, so every item counts as visible from the scrolled-to position on.</summary>
        public int FindFirstVisibleItemPosition() => ItemCount == 0 ? RecyclerView.NoPosition : FirstPosition;
    }
}
