namespace WordOfTheDay.Droid.DownloadServices
{
    // Imported by MainScreenView; nothing in it is used yet.
    internal static class DownloadServicesNamespace
    {
    }
}
