/*
 * Supplies the fixed Android settings read through IAppConfig: the platform, app version,
 * language, default voice, service addresses, service keys and store link. Each value is a
 * get-only property set by its initializer, so it is fixed when the object is built and cannot
 * change afterwards.
 */
using WOTD.Shared.Mvvm.Models;
using WOTD.Shared.Mvvm.Models.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Models.Enums;

namespace WordOfTheDay.Droid.Core.Mvvm.Models
{
    public class AppConfig : IAppConfig
    {
        public OsType OsType { get; } = OsType.Android;
        public string AppVersion { get; } = "4.6";
        public AppLanguage Language { get; } = AppLanguage.En;
        public Voice DefaultVoice { get; } = Voice.FemaleEnUs;
        /// <summary>
        /// CdnUrl and NewApiUrl hold the same base address here.
        /// </summary>
        public string CdnUrl { get; } = "https://api.vocab-service.example";
        public string NewApiUrl { get; } = "https://api.vocab-service.example";
        public string DbPath { get; }
        public string AmplitudeApiKey { get; } = "YOUR_AMPLITUDE_API_KEY";
        public string AppCenterApiKey { get; } = "YOUR_APPCENTER_API_KEY";
        public string YandexApiKey { get; } = "YOUR_YANDEX_API_KEY";
        public string AppsFlyerApiKey { get; } = "";
        public string AdMobAppId { get; } = "YOUR_ADMOB_APP_ID";
        public string AdaptyApiKey { get; } = "YOUR_ADAPTY_API_KEY";

        public string StoreUrl { get; } =
            "http://play.google.com/store/apps/details?id=com.palabradeldia.es";
    }
}
