/*
 * Shows network interstitials under per-launch and time limits.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WOTD.Shared.Mvvm.Models;
using WOTD.Shared.Mvvm.Models.Enums;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Advertisments.Abstractions.Interfaces;
using WotdSettings = Wotd.Shared.Settings;

namespace WOTD.Shared.Mvvm.Services.Advertisments
{
    /// <summary>
    /// Picks a network advert from the repository and shows it through that network's source. At most
    /// MaxInterstitials per launch (counted in IntersCounter) and one per InterstitialCooldown seconds.
    /// </summary>
    public class AdvertService : IAdvertService
    {
        /// <summary>
        /// Only network types are picked. FullscreenPhoneImage and AppPromo adverts never come from
        /// this service.
        /// </summary>
        private static readonly List<AdvertType> NetworkTypes = new List<AdvertType> { AdvertType.Facebook, AdvertType.AdMob };

        private readonly IAdvertRepository _repository;
        private readonly IAdvertSourceProvider _sources;
        /// <summary>
        /// MinValue makes the first call pass the cooldown check.
        /// </summary>
        private DateTime _lastShown = DateTime.MinValue;
        /// <summary>
        /// Set while a show is awaited, so a second call during that await gets null rather than a
        /// second advert.
        /// </summary>
        private bool _showing;

        public AdvertService(IAdvertRepository repository, IAdvertSourceProvider sources)
        {
            _repository = repository;
            _sources = sources;
        }

        public async Task<AdModel> TryDisplayInterstitialAsync()
        {
            // Example: with an InterstitialCooldown of 60 and the last advert shown 30 seconds
            // ago, 30 < 60, so the call returns null without asking the repository.
            if (_showing || _repository.PreventAd
                || WotdSettings.IntersCounter >= WotdSettings.MaxInterstitials
                || (DateTime.Now - _lastShown).TotalSeconds < WotdSettings.InterstitialCooldown)
                return null;

            var advert = _repository.FindAdvert(NetworkTypes);
            // TryGetValue can succeed and still give a null source, or a source without an
            // interstitial; both return null.
            if (advert == null || !_sources.TryGetValue(advert.Type, out var source) || source?.Interstitial == null)
                return null;

            _showing = true;
            try
            {
                // A failed show returns null without moving the cooldown or counting toward the
                // per-launch limit.
                if (!await source.Interstitial.TryShowAsync(advert))
                    return null;
                _lastShown = DateTime.Now;
                WotdSettings.IntersCounter++;
                return advert;
            }
            finally
            {
                // Cleared in finally, so a throwing TryShowAsync does not block every later call.
                _showing = false;
            }
        }
    }
}
