/*
 * Loads and shows one AdMob interstitial per call and reports whether it reached the screen.
 * TryShowAsync builds a new InterstitialAd and a listener, starts loading on the main thread, then
 * awaits the listener's task. The listener shows the ad once it has loaded and completes that task
 * from the SDK callbacks. Clicks and closes reach callers through the handlers copied from this
 * instance's Click and AdvertClosed onto the listener.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Gms.Ads;
using WOTD.Shared.Mvvm.EventArgs;
using WOTD.Shared.Mvvm.Models;
using WOTD.Shared.Mvvm.Services.Advertisments.Abstractions.Interfaces;
using Xamarin.Essentials;

namespace WordOfTheDay.Droid.Core.Mvvm.Services.Advertisments.AdMob
{
    public class AdMobInterstitialAdvert : IInterstitialAdvert
    {
        public async Task<bool> TryShowAsync(AdModel adModel)
        {
            // Without a network unit id there is nothing to load, so the call returns false at
            // once and builds no SDK objects.
            if (string.IsNullOrEmpty(adModel.NetworkAdvertId))
            {
                return false;
            }

            var interstitial = new InterstitialAd(global::Android.App.Application.Context)
            {
                AdUnitId = adModel.NetworkAdvertId
            };
            
            // Only the handlers subscribed to Click and AdvertClosed at this moment are copied
            // onto the listener. Subscribers must attach before the call, because later ones will
            // not see this ad's events.
            var listener = new AdMobInterstitialAdListener(adModel, interstitial);
            listener.Click += Click;
            listener.AdvertClosed += AdvertClosed;
            interstitial.AdListener = listener;

            // The load is posted to the main thread, and this method goes straight on to await the
            // listener's task.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var request = new AdRequest.Builder()
                    .AddTestDevice("YOUR_TEST_DEVICE_ID")
                    .Build();

                interstitial.LoadAd(request);
            });
            
            // The task completes true on an impression or a close. It completes false on a load
            // failure, or when the ad is not loaded at the time the loaded callback runs.
            return await listener.Task;
        }

        public event EventHandler<AdvertClickEventArgs> Click;
        public event EventHandler<AdvertCloseEventArgs> AdvertClosed;

        public class AdMobInterstitialAdListener : AdListener
        {
            private readonly AdModel _advert;
            /// <summary>
            /// Completed at most once, so later TrySetResult calls are ignored, such as the close
            /// that follows an impression.
            /// </summary>
            private readonly TaskCompletionSource<bool> _tcs = new TaskCompletionSource<bool>();
            private readonly InterstitialAd _interstitialAd;

            public Task<bool> Task => _tcs.Task;

            public event EventHandler<AdvertClickEventArgs> Click;
            public event EventHandler<AdvertCloseEventArgs> AdvertClosed; 
            
            public AdMobInterstitialAdListener(AdModel advert, InterstitialAd interstitialAd)
            {
                _advert = advert;
                _interstitialAd = interstitialAd;
            }
            
            public override void OnAdLoaded()
            {
                base.OnAdLoaded();
                // Show is posted to the main thread, where IsLoaded is checked again. If that
                // check finds the ad not loaded, the task ends with false.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    if (_interstitialAd.IsLoaded)
                    {
                        _interstitialAd.Show();
                    }
                    else
                    {
                        _tcs.TrySetResult(false);
                    }
                });
            }

            public override void OnAdClicked()
            {
                base.OnAdClicked();
                Click?.Invoke(this, new AdvertClickEventArgs(_advert));
            }

            public override void OnAdClosed()
            {
                base.OnAdClosed();
                // Usually leaves the result unchanged, because OnAdImpression has normally
                // completed the task with true already.
                _tcs.TrySetResult(true);
                AdvertClosed?.Invoke(this, new AdvertCloseEventArgs(_advert));
            }

            /// <summary>
            /// p0 is the SDK error code and is not inspected, so any failure yields false.
            /// </summary>
            public override void OnAdFailedToLoad(int p0)
            {
                base.OnAdFailedToLoad(p0);
                _tcs.TrySetResult(false);
            }

            public override void OnAdImpression()
            {
                base.OnAdImpression();
                // The task finishes when an impression is recorded, not when the ad is dismissed,
                // so callers resume while the ad may still be on screen.
                _tcs.TrySetResult(true);
            }
        }
    }
}
