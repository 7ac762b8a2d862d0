/*
 * Paints a pinned section header over the top of a RecyclerView. On each draw pass, OnDrawOver
 * asks the IStickyHeader listener which header owns the topmost visible item, then inflates, binds
 * and measures a fresh view for it. It paints that view at the top, or pushes it upward when the
 * next header row reaches its bottom edge. Measuring also stores the header height that
 * RecyclerViewItemTouchListener reads.
 */
using Android.Graphics;
using Android.Views;

using AndroidX.RecyclerView.Widget;

namespace WordOfTheDay.Droid.Core
{
    public class HeaderItemDecoration : RecyclerView.ItemDecoration
    {
        IStickyHeader _listener;
        int _stickyHeaderHeight;

        public HeaderItemDecoration()
        {
        }

        public HeaderItemDecoration(RecyclerView recyclerView, IStickyHeader listener)
        {
            _listener = listener;
            // The listener reads _stickyHeaderHeight at each touch, so it sees the height that
            // FixLayoutSize last measured.
            recyclerView.AddOnItemTouchListener(new RecyclerViewItemTouchListener(() => _stickyHeaderHeight));
        }

        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDrawOver(c, parent, state);

            // Child 0 is the topmost view on screen; an empty list has none, so nothing is drawn.
            View topChild = parent.GetChildAt(0);
            if (topChild == null)
            {
                return;
            }

            int topChildPosition = parent.GetChildAdapterPosition(topChild);
            // A child that is being removed or is not yet bound has no adapter position, so there
            // is no item to look up a header for.
            if (topChildPosition == RecyclerView.NoPosition)
            {
                return;
            }

            View currentHeader = GetHeaderViewForItem(topChildPosition, parent);
            // A list with no header row above its top item (All words has none) pins nothing.
            if (currentHeader == null)
            {
                return;
            }
            FixLayoutSize(parent, currentHeader);
            int contactPoint = currentHeader.Bottom;
            // The contact point is the header's bottom edge; the row crossing it decides whether
            // the pinned header must slide.
            View childInContact = GetChildInContact(parent, contactPoint);

            if (childInContact == null)
            {
                return;
            }

            // When that row is itself the next header, the pinned one is shifted up so the two
            // never overlap.
            if (_listener.IsHeader(parent.GetChildAdapterPosition(childInContact)))
            {
                MoveHeader(c, currentHeader, childInContact);
                return;
            }

            DrawHeader(c, currentHeader);
        }

        View GetHeaderViewForItem(int itemPosition, RecyclerView parent)
        {
            int headerPosition = _listener.GetHeaderPositionForItem(itemPosition);
            if (headerPosition < 0)
            {
                return null;
            }
            int layoutResId = _listener.GetHeaderLayout(headerPosition);
            // A new view is inflated and bound on every frame and is never attached to the list,
            // which is why FixLayoutSize must measure and lay it out before it can be drawn.
            View header = LayoutInflater.From(parent.Context).Inflate(layoutResId, parent, false);
            _listener.BindHeaderData(header, headerPosition);
            return header;
        }

        void DrawHeader(Canvas c, View header)
        {
            c.Save();
            c.Translate(0, 0);
            header.Draw(c);
            c.Restore();
        }

        void MoveHeader(Canvas c, View currentHeader, View nextHeader)
        {
            c.Save();
            // Offsetting by the next header's Top minus this header's height puts this header's
            // bottom on the next header's top. Example: height 48 and next top 30 draws it at -18,
            // partly scrolled off.
            c.Translate(0, nextHeader.Top - currentHeader.Height);
            currentHeader.Draw(c);
            c.Restore();
        }

        View GetChildInContact(RecyclerView parent, int contactPoint)
        {
            View childInContact = null;
            for (int i = 0; i < parent.ChildCount; i++)
            {
                View child = parent.GetChildAt(i);
                // Picks the first child that spans the contact point, with Top at or above it and
                // Bottom below it. Example: a contact point of 48 matches a child covering 40 to
                // 90.
                if (child.Bottom > contactPoint)
                {
                    if (child.Top <= contactPoint)
                    {
                        childInContact = child;
                        break;
                    }
                }
            }
            return childInContact;
        }

        private void FixLayoutSize(ViewGroup parent, View view)
        {
            // Width is fixed to the list's width and height is unspecified, so a wrap-content
            // header takes its natural height.
            int widthSpec = View.MeasureSpec.MakeMeasureSpec(parent.Width, MeasureSpecMode.Exactly);
            int heightSpec = View.MeasureSpec.MakeMeasureSpec(parent.Height, MeasureSpecMode.Unspecified);

            int childWidthSpec = ViewGroup.GetChildMeasureSpec(widthSpec, parent.PaddingLeft + parent.PaddingRight, view.LayoutParameters.Width);
            int childHeightSpec = ViewGroup.GetChildMeasureSpec(heightSpec, parent.PaddingTop + parent.PaddingBottom, view.LayoutParameters.Height);

            view.Measure(childWidthSpec, childHeightSpec);

            _stickyHeaderHeight = view.MeasuredHeight;
            view.Layout(0, 0, view.MeasuredWidth, view.MeasuredHeight);
        }
    }



    /// <summary>
    /// When OnInterceptTouchEvent returns true, RecyclerView routes the rest of that gesture to
    /// OnTouchEvent, which does nothing, so the touch is consumed.
    /// </summary>
    public class RecyclerViewItemTouchListener : Java.Lang.Object, RecyclerView.IOnItemTouchListener
    {
        readonly System.Func<int> _stickyHeaderHeight;

        public RecyclerViewItemTouchListener(System.Func<int> stickyHeaderHeight)
        {
            _stickyHeaderHeight = stickyHeaderHeight;
        }

        public bool OnInterceptTouchEvent(RecyclerView recyclerView, MotionEvent motionEvent)
        {
            // Touches at or above the header height are claimed so they do not reach the rows
            // underneath; until the header is first measured only y <= 0 matches.
            if (motionEvent.GetY() <= _stickyHeaderHeight())
            {
                return true;
            }
            return false;
        }

        public void OnRequestDisallowInterceptTouchEvent(bool disallow)
        {
        }

        public void OnTouchEvent(RecyclerView recyclerView, MotionEvent @event)
        {
        }
    }

}
