namespace WordOfTheDay.Droid.AdvertisingServices.AdMob.Banners
{
    // Imported by MainScreenView; nothing in it is used yet.
    internal static class BannersNamespace
    {
    }
}
