/*
 * Offers AdMob as an advert source with interstitials only, and reading Rewarded throws
 * NotSupportedException. Constructing it also initializes the Mobile Ads SDK on the application
 * context with the configured app id.
 */
using Android.App;
using Android.Gms.Ads;
using WOTD.Shared.Mvvm.Models.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Advertisments.Abstractions.Interfaces;

namespace WordOfTheDay.Droid.Core.Mvvm.Services.Advertisments.AdMob
{
    public class AdMobAdvertSource : IAdvertSource
    {
        public IRewardedAdvert Rewarded => throw new System.NotSupportedException("Rewarded adverts are not supported");
        public IInterstitialAdvert Interstitial { get; } = new AdMobInterstitialAdvert();

        public AdMobAdvertSource(IAppConfig appConfig)
        {
            MobileAds.Initialize(Application.Context, appConfig.AdMobAppId);
        }
    }
}
