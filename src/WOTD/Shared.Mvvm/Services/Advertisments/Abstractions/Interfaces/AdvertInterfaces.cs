using System;
using System.Threading.Tasks;
using WOTD.Shared.Mvvm.EventArgs;
using WOTD.Shared.Mvvm.Models;
using WOTD.Shared.Mvvm.Models.Enums;

namespace WOTD.Shared.Mvvm.Services.Advertisments.Abstractions.Interfaces
{
    /// <summary>
    /// The advert source of each network.
    /// </summary>
    public interface IAdvertSourceProvider
    {
        bool TryGetValue(AdvertType type, out IAdvertSource source);
    }

    public interface IAdvertSource
    {
        IRewardedAdvert Rewarded { get; }
        IInterstitialAdvert Interstitial { get; }
    }

    public interface IInterstitialAdvert
    {
        /// <summary>
        /// True when the advert was shown.
        /// </summary>
        Task<bool> TryShowAsync(AdModel adModel);

        event EventHandler<AdvertClickEventArgs> Click;
        event EventHandler<AdvertCloseEventArgs> AdvertClosed;
    }

    public interface IRewardedAdvert
    {
    }

    public interface IAdvertService
    {
        /// <summary>
        /// Shows a network interstitial if one may be shown now; the advert shown, or null.
        /// </summary>
        Task<AdModel> TryDisplayInterstitialAsync();
    }
}
