namespace WordOfTheDay.Droid.AdvertisingServices.EventArgs
{
    // Imported by MainScreenView; nothing in it is used yet.
    internal static class AdvertisingEventArgsNamespace
    {
    }
}
