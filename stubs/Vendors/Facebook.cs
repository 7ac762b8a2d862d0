// Stand-in for Facebook Audience Network (Xamarin.Facebook.Ads) and Facebook Share (Xamarin.Facebook.Share.*).
using Android.App;
using Android.Content;
using Vendors;

namespace Xamarin.Facebook.Ads
{
    /// <summary>
    /// Initializing only writes a log line here, whereas the Audience Network SDK sets itself up.
    /// </summary>
    public static class AudienceNetworkAds
    {
        public static void Initialize(Context context) => Device.Log("FacebookAds", "initialized");
    }

    public interface IAd
    {
        bool IsAdInvalidated { get; }
        void Destroy();
    }

    public class AdError : Java.Lang.Object
    {
    }

    public interface IInterstitialAdListener
    {
        void OnAdClicked(IAd ad);
        void OnAdLoaded(IAd ad);
        void OnError(IAd ad, AdError error);
        void OnInterstitialDismissed(IAd ad);
        void OnInterstitialDisplayed(IAd ad);
        void OnLoggingImpression(IAd ad);
    }

    public class InterstitialAd : Java.Lang.Object, IAd
    {
        readonly string placementId;
        IInterstitialAdListener listener;
        bool loaded, destroyed;

        public InterstitialAd(Context context, string placementId) { this.placementId = placementId; }

        public bool IsAdInvalidated => destroyed;

        public void SetAdListener(IInterstitialAdListener adListener) => listener = adListener;

        /// <summary>Loads asynchronously: the listener hears of it on the UI thread; an empty placement id fails.</summary>
        public void LoadAd() => Device.Post(() =>
        {
            // No ad is requested: any non-empty placement id loads, unlike the SDK, which fetches
            // an ad over the network and can fail for other reasons.
            if (string.IsNullOrEmpty(placementId))
            {
                Device.Log("FacebookAds", "interstitial failed to load: no placement id");
                listener?.OnError(this, new AdError());
                return;
            }
            loaded = true;
            Device.Log("FacebookAds", "interstitial loaded " + placementId);
            listener?.OnAdLoaded(this);
        });

        public bool Show()
        {
            if (!loaded || destroyed) return false;
            // No ad screen appears here: displayed, impression and, on the next UI turn, dismissed
            // are reported without the user seeing or closing an ad.
            loaded = false;
            Device.Log("FacebookAds", "interstitial shown " + placementId);
            listener?.OnInterstitialDisplayed(this);
            listener?.OnLoggingImpression(this);
            Device.Post(() =>
            {
                Device.Log("FacebookAds", "interstitial dismissed " + placementId);
                listener?.OnInterstitialDismissed(this);
            });
            return true;
        }

        public void Destroy() { destroyed = true; loaded = false; }
    }
}

namespace Xamarin.Facebook.Share.Model
{
    public sealed class ShareHashtag : Java.Lang.Object
    {
        ShareHashtag(string hashtag) { Hashtag = hashtag; }
        public string Hashtag { get; }

        public class Builder : Java.Lang.Object
        {
            string hashtag;
            public Builder SetHashtag(string value) { hashtag = value; return this; }
            public ShareHashtag Build() => new ShareHashtag(hashtag);
        }
    }

    public abstract class ShareContent : Java.Lang.Object
    {
        public Android.Net.Uri ContentUrl { get; protected set; }
        public ShareHashtag ShareHashtag { get; protected set; }

        public abstract class Builder : Java.Lang.Object
        {
            protected Android.Net.Uri contentUrl;
            protected ShareHashtag hashtag;
            public Builder SetContentUrl(Android.Net.Uri uri) { contentUrl = uri; return this; }
            public Builder SetShareHashtag(ShareHashtag value) { hashtag = value; return this; }
        }
    }

    public sealed class ShareLinkContent : ShareContent
    {
        public new class Builder : ShareContent.Builder
        {
            public ShareLinkContent Build() => new ShareLinkContent { ContentUrl = contentUrl, ShareHashtag = hashtag };
        }
    }
}

namespace Xamarin.Facebook.Share.Widget
{
    using Xamarin.Facebook.Share.Model;

    public class ShareDialog : Java.Lang.Object
    {
        /// <summary>Hands the link to the Facebook app as an ACTION_SEND intent, which the device records.</summary>
        public static void Show(Activity activity, ShareContent content)
        {
            var text = content.ContentUrl?.ToString() + (content.ShareHashtag == null ? "" : " " + content.ShareHashtag.Hashtag);
            var intent = new Intent(Intent.ActionSend);
            // Unlike the Share SDK's dialog, this only sends an intent to the Facebook app, with
            // no web fallback.
            intent.SetPackage("com.facebook.katana");
            intent.PutExtra(Intent.ExtraText, text);
            intent.SetType("text/plain");
            Device.Log("FacebookShare", "share " + text);
            activity.StartActivity(intent);
        }
    }
}
