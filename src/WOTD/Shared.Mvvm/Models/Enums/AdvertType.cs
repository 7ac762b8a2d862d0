namespace WOTD.Shared.Mvvm.Models.Enums
{
    /// <summary>
    /// The advert type as the adverts API sends it (an integer).
    /// </summary>
    public enum AdvertType
    {
        Facebook = 1,
        AdMob = 2,
        FullscreenPhoneImage = 3,
        AppPromo = 4
    }
}
