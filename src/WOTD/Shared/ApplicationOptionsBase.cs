/*
 * Abstract holder for per-build settings: pro flag, app version, CDN and API URLs, language, share
 * link, third-party SDK keys and default voice language. The constructor sets every property from
 * its arguments, and the public setters let values be changed later.
 */
using WOTD.Shared.Mvvm.Models.Enums;

namespace Wotd.Shared;

public abstract class ApplicationOptionsBase
{
    public bool IsProVersion { get; set; }
    public string AppVersion { get; set; }
    public string CdnUrl { get; set; }
    public string NewApiUrl { get; set; }
    public AppLanguage Language { get; set; }
    public string ShareLinkUrl { get; set; }
    public string YandexApiKey { get; set; }
    public string AppsFlyerDevKey { get; set; }
    public string AmplitudeApiKey { get; set; }
    public string IronSrcAppKey { get; set; }
    public string DefaultVoiceLanguage { get; set; }
    public string FacebookAppId { get; set; }

    /// <summary>
    /// The parameter order differs from the property order: facebookAppId comes before
    /// defaultVoiceLanguage, so positional callers must follow this list and not the declarations
    /// above.
    /// </summary>
    public ApplicationOptionsBase(
        bool isProVersion,
        string appVersion,
        string cdnUrl,
        string newApiUrl,
        AppLanguage language,
        string shareLinkUrl,
        string yandexApiKey,
        string appsFlyerDevKey,
        string amplitudeApiKey,
        string ironSrcAppKey,
        string facebookAppId,
        string defaultVoiceLanguage)
    {
        IsProVersion = isProVersion;
        AppVersion = appVersion;
        CdnUrl = cdnUrl;
        NewApiUrl = newApiUrl;
        Language = language;
        ShareLinkUrl = shareLinkUrl;
        YandexApiKey = yandexApiKey;
        AppsFlyerDevKey = appsFlyerDevKey;
        AmplitudeApiKey = amplitudeApiKey;
        IronSrcAppKey = ironSrcAppKey;
        FacebookAppId = facebookAppId;
        DefaultVoiceLanguage = defaultVoiceLanguage;
    }
}
