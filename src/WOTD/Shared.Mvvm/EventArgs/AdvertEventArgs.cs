/*
 * Event arguments that carry the advert an interstitial reports, for IInterstitialAdvert's Click
 * and AdvertClosed events.
 */
using WOTD.Shared.Mvvm.Models;

namespace WOTD.Shared.Mvvm.EventArgs
{
    public class AdvertClickEventArgs : System.EventArgs
    {
        public AdModel Advert { get; }

        public AdvertClickEventArgs(AdModel advert)
        {
            Advert = advert;
        }
    }

    public class AdvertCloseEventArgs : System.EventArgs
    {
        public AdModel Advert { get; }

        public AdvertCloseEventArgs(AdModel advert)
        {
            Advert = advert;
        }
    }
}
