using AndroidX.RecyclerView.Widget;

namespace WordOfTheDay.Droid.Adapters
{
    /// <summary>
    /// A RecyclerView adapter that also gives FastScroller the bubble text for a position.
    /// </summary>
    public abstract class BaseRecyclerAdapter : RecyclerView.Adapter
    {
        public abstract string GetTextToShowInBubble(int position);
    }
}
