namespace WordOfTheDay.Droid.Core
{
    /// <summary>
    /// What HeaderItemDecoration asks the adapter to pin a header over the list.
    /// </summary>
    public interface IStickyHeader
    {
        int GetHeaderPositionForItem(int itemPosition);
        int GetHeaderLayout(int headerPosition);
        void BindHeaderData(Android.Views.View header, int headerPosition);
        bool IsHeader(int itemPosition);
    }
}
