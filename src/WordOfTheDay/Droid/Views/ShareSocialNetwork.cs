namespace WordOfTheDay.Droid.Views
{
    /// <summary>
    /// The share buttons of SharePanelView.
    /// </summary>
    public enum ShareSocialNetwork
    {
        All,
        Facebook,
        Twitter,
        Whatsapp
    }
}
