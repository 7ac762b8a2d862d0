namespace WOTD.Shared.Mvvm.Models.Enums
{
    /// <summary>
    /// Where an advert view happened, sent with the advert analytics event.
    /// </summary>
    public enum AnalyticSource
    {
        ListFragmentAfterHost
    }
}
