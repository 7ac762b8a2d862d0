/*
 * Offers the Audience Network SDK as an advert source with interstitials only, and reading
 * Rewarded throws NotSupportedException. Constructing it initializes the SDK on the application
 * context. A single FacebookInterstitialAdvert instance serves every interstitial request.
 */
using Android.App;
using WOTD.Shared.Mvvm.Models.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Advertisments.Abstractions.Interfaces;
using Xamarin.Facebook.Ads;

namespace WordOfTheDay.Droid.Core.Mvvm.Services.Advertisments.Facebook
{
    public class FacebookAdvertSource : IAdvertSource
    {
        public IRewardedAdvert Rewarded => throw new System.NotSupportedException("Rewarded adverts are not supported");
        public IInterstitialAdvert Interstitial { get; } = new FacebookInterstitialAdvert();

        public FacebookAdvertSource()
        {
            AudienceNetworkAds.Initialize(Application.Context);
        }
    }
}
