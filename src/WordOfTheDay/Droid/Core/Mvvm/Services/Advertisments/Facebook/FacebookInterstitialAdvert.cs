/*
 * Loads and shows one Audience Network interstitial per call and reports whether it was displayed.
 * TryShowAsync creates the ad with the network unit id, attaches a listener, starts loading on the
 * main thread and awaits the listener's task. The listener shows a valid loaded ad and completes
 * the task from the display, dismissal or error callbacks. It destroys the native ad once the ad
 * has finished or cannot be used.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using WOTD.Shared.Mvvm.EventArgs;
using WOTD.Shared.Mvvm.Models;
using WOTD.Shared.Mvvm.Services.Advertisments.Abstractions.Interfaces;
using Xamarin.Essentials;
using Xamarin.Facebook.Ads;
using Application = Android.App.Application;

namespace WordOfTheDay.Droid.Core.Mvvm.Services.Advertisments.Facebook
{
    public class FacebookInterstitialAdvert : IInterstitialAdvert
    {
        public async Task<bool> TryShowAsync(AdModel adModel)
        {
            // A null or empty unit id means nothing can be loaded, so the call returns false
            // without creating any SDK object.
            if (string.IsNullOrEmpty(adModel.NetworkAdvertId))
            {
                return false;
            }

            var interstitial = new InterstitialAd(Application.Context, adModel.NetworkAdvertId);
            var listener = new FacebookInterstitialAdListener(adModel, interstitial);

            // Only the handlers already subscribed to this instance's events are copied onto the
            // listener, so subscribers must attach before calling.
            listener.Click += Click;
            listener.AdvertClosed += AdvertClosed;
            interstitial.SetAdListener(listener);

            MainThread.BeginInvokeOnMainThread(() => { interstitial.LoadAd(); });

            // The task is true once the ad is displayed or dismissed. It is false on an error, or
            // when the loaded ad has already been invalidated.
            return await listener.Task;
        }

        public event EventHandler<AdvertClickEventArgs> Click;
        public event EventHandler<AdvertCloseEventArgs> AdvertClosed;

        public class FacebookInterstitialAdListener : Java.Lang.Object, IInterstitialAdListener
        {
            private readonly AdModel _advert;
            private readonly TaskCompletionSource<bool> _tcs = new TaskCompletionSource<bool>();
            /// <summary>
            /// The ad is held until its listener is done with it, so it cannot be collected before it
            /// loads.
            /// </summary>
            private readonly InterstitialAd _interstitialAd;

            public event EventHandler<AdvertClickEventArgs> Click;
            public event EventHandler<AdvertCloseEventArgs> AdvertClosed; 

            public Task<bool> Task => _tcs.Task;

            public FacebookInterstitialAdListener(AdModel advert, InterstitialAd interstitialAd)
            {
                _advert = advert;
                _interstitialAd = interstitialAd;
            }

            public void OnAdClicked(IAd ad)
            {
                Click?.Invoke(this, new AdvertClickEventArgs(_advert));
            }

            public void OnAdLoaded(IAd interstitialAd)
            {
                // An invalidated ad cannot be shown, so the task ends with false and the ad is
                // destroyed at once.
                if (!interstitialAd.IsAdInvalidated)
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        _interstitialAd.Show();
                    });
                }
                else
                {
                    _tcs.TrySetResult(false);
                    interstitialAd.Destroy();
                }
            }

            public void OnError(IAd ad, AdError error)
            {
                _tcs.TrySetResult(false);
                ad.Destroy();
            }

            /// <summary>
            /// AdvertClosed is raised first. The result is normally true already from
            /// OnInterstitialDisplayed, and the ad is destroyed last because it is finished.
            /// </summary>
            public void OnInterstitialDismissed(IAd ad)
            {
                AdvertClosed?.Invoke(this, new AdvertCloseEventArgs(_advert));
                _tcs.TrySetResult(true);
                ad.Destroy();
            }

            public void OnInterstitialDisplayed(IAd ad)
            {
                // This completes the task while the ad is still on screen, so callers resume
                // before it is dismissed.
                _tcs.TrySetResult(true);
            }

            public void OnLoggingImpression(IAd ad)
            {
            }
        }
    }
}
