namespace WordOfTheDay.Droid.Core
{
    /// <summary>
    /// The word list pages; the values are the ints WordListView passes (0, 10, 20).
    /// </summary>
    public enum WordListType
    {
        Top = 0,
        Popular = 10,
        Favorites = 20
    }
}
