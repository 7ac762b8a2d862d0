namespace WordOfTheDay.Droid.Fragments
{
    /// <summary>
    /// Row kinds of WordsListAdapter, also used as RecyclerView view types.
    /// </summary>
    public enum WordListItemType
    {
        Header = 0,
        Item = 1
    }
}
