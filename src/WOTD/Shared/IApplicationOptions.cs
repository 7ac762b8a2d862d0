namespace Wotd.Shared
{
    /// <summary>
    /// The per-build options the shared code reads; implemented by the platform's ApplicationOptions.
    /// </summary>
    public interface IApplicationOptions
    {
        int AppStoreId { get; }
        string AppVersion { get; }
        string ShareLinkUrl { get; }
        string AppGroupId { get; }
        string NewApiUrl { get; }
    }
}
