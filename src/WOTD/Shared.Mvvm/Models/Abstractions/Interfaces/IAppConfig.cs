using WOTD.Shared.Mvvm.Models.Enums;

namespace WOTD.Shared.Mvvm.Models.Abstractions.Interfaces
{
    /// <summary>
    /// Fixed platform settings supplied by the app's setup.
    /// </summary>
    public interface IAppConfig
    {
        Voice DefaultVoice { get; }
        string AppsFlyerApiKey { get; }
        string AdMobAppId { get; }
        string StoreUrl { get; }
    }
}
