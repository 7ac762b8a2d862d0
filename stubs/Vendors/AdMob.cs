// Stand-in for Google Mobile Ads (Android.Gms.Ads, pre-v20 API): an interstitial that loads, shows (logged) and closes at once.
using System.Collections.Generic;
using Android.Content;
using Vendors;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static void Initialize(Context context, string applicationId) => Device.Log("AdMob", "initialized, app id " + applicationId);
    }

    public class AdRequest
    {
        public const int ErrorCodeInvalidRequest = 1;

        public class Builder
        {
            /// <summary>
            /// The device id is ignored, so no test-device setting reaches the request.
            /// </summary>
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public abstract class AdListener : Java.Lang.Object
    {
        public virtual void OnAdLoaded() { }
        public virtual void OnAdFailedToLoad(int errorCode) { }
        public virtual void OnAdImpression() { }
        public virtual void OnAdClicked() { }
        public virtual void OnAdClosed() { }
    }

    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context) { }

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }
        public bool IsLoaded { get; private set; }

        /// <summary>Loads asynchronously: the listener hears of it on the UI thread; an empty ad unit id fails.</summary>
        public void LoadAd(AdRequest request) => Device.Post(() =>
        {
            if (string.IsNullOrEmpty(AdUnitId))
            {
                Device.Log("AdMob", "interstitial failed to load: no ad unit id");
                AdListener?.OnAdFailedToLoad(AdRequest.ErrorCodeInvalidRequest);
                return;
            }
            IsLoaded = true;
            Device.Log("AdMob", "interstitial loaded " + AdUnitId);
            AdListener?.OnAdLoaded();
        });

        public void Show()
        {
            if (!IsLoaded)
            {
                Device.Log("AdMob", "interstitial not ready");
                return;
            }
            IsLoaded = false;
            Device.Log("AdMob", "interstitial shown " + AdUnitId);
            Device.Post(() => AdListener?.OnAdImpression());
            // The close is posted right after the impression. No full-screen ad is drawn, and
            // there is no user dismissal as with Google Mobile Ads.
            Device.Post(() =>
            {
                Device.Log("AdMob", "interstitial closed " + AdUnitId);
                AdListener?.OnAdClosed();
            });
        }
    }
}
