/*
 * The finger's height on the scroller becomes a 0–1 fraction that moves the handle and scrolls the
 * list to the matching row. The adapter's bubble text is shown when it is not empty, and lifting
 * or cancelling hides the bubble. A scroll listener added in SetRecyclerView moves the handle from
 * the first visible row. Until SetRecyclerView is called, ScrollTo finds no items and does
 * nothing.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using WordOfTheDay.Droid.Adapters;

namespace WordOfTheDay.Droid.Views
{
    /// <summary>
    /// A handle beside a RecyclerView: dragging it scrolls the list and shows the adapter's bubble
    /// text (BaseRecyclerAdapter.GetTextToShowInBubble); scrolling the list moves the handle.
    /// </summary>
    public class FastScroller : LinearLayout
    {
        TextView _bubble;
        View _handle;
        RecyclerView _recyclerView;

        public FastScroller(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        /// <summary>
        /// Only the attribute constructor inflates the layout; this one leaves _bubble and _handle
        /// unset.
        /// </summary>
        public FastScroller(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        void Initialize()
        {
            Inflate(Context, Resource.Layout.fast_scroller, this);
            _bubble = FindViewById<TextView>(Resource.Id.fastscroller_bubble);
            _handle = FindViewById<View>(Resource.Id.fastscroller_handle);
            _bubble.Visibility = ViewStates.Gone;
        }

        public void SetRecyclerView(RecyclerView recyclerView)
        {
            _recyclerView = recyclerView;
            _recyclerView.AddOnScrollListener(new ScrollListener(this));
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                case MotionEventActions.Move:
                    // The touch height, as a share of the scroller's height, picks the row.
                    var proportion = Height > 0 ? Math.Clamp(e.GetY() / Height, 0f, 1f) : 0f;
                    SetHandlePosition(proportion);
                    ScrollTo(proportion);
                    return true;
                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                    _bubble.Visibility = ViewStates.Gone;
                    return true;
            }
            return base.OnTouchEvent(e);
        }

        void ScrollTo(float proportion)
        {
            var itemCount = _recyclerView?.GetAdapter()?.ItemCount ?? 0;
            if (itemCount == 0)
                return;

            // Rounds to the nearest row across the whole list. With 11 rows, proportion 0.34 gives
            // round(3.4) = 3, and 1 gives the last row, 10.
            var position = (int)Math.Round(proportion * (itemCount - 1));
            _recyclerView.ScrollToPosition(position);
            if (_recyclerView.GetAdapter() is BaseRecyclerAdapter adapter)
            {
                _bubble.Text = adapter.GetTextToShowInBubble(position);
                // Null or empty text keeps the bubble hidden.
                _bubble.Visibility = string.IsNullOrEmpty(_bubble.Text) ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        void SetHandlePosition(float proportion)
        {
            // The handle travels only over the height left below it, so at proportion 1 its bottom
            // meets the scroller's bottom. The bubble sits just above the handle and stops at the
            // top.
            var range = Math.Max(0, Height - _handle.Height);
            _handle.TranslationY = range * proportion;
            _bubble.TranslationY = Math.Max(0, _handle.TranslationY - _bubble.Height);
        }

        class ScrollListener : RecyclerView.OnScrollListener
        {
            readonly FastScroller _scroller;

            public ScrollListener(FastScroller scroller)
            {
                _scroller = scroller;
            }

            public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
                var itemCount = recyclerView.GetAdapter()?.ItemCount ?? 0;
                // At least two rows are needed to divide by itemCount − 1, and a
                // LinearLayoutManager to ask for the first visible row. Otherwise the handle stays
                // where it is.
                if (itemCount > 1 && recyclerView.GetLayoutManager() is LinearLayoutManager layoutManager)
                    _scroller.SetHandlePosition(layoutManager.FindFirstVisibleItemPosition() / (float)(itemCount - 1));
            }
        }
    }
}
