/*
 * Builds one process-wide options object for the Android app from string resources and package
 * metadata. Initialize creates the single instance under a lock and checks again inside it, so
 * concurrent callers build only one. Current returns that instance. If Initialize was never
 * called, Current logs an error and initializes from the application context. Package name and
 * version are set after construction from the PackageManager, so they replace the version string
 * read from resources.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Java.Util;
using WOTD.Shared.Mvvm.Models.Enums;
using Wotd.Shared;

namespace WordOfTheDay.Droid.Core
{
    public class ApplicationOptions : ApplicationOptionsBase, IApplicationOptions
    {
        public const string LOG_TAG = "WotD";

        public static ApplicationOptions Current
        {
            get
            {
                // Reaching here means Initialize was not called at startup; the fallback still
                // returns a usable instance and leaves a logged error behind.
                if (instance == null)
                {
                    ErrorLog.Log(new Exception("ApplicationOptions singleton instance hasn't been initialized."));
                    Initialize(Android.App.Application.Context);
                }
                return instance;
            }
        }

        public static void Initialize(Context context)
        {
            // The outer check skips the lock on every call after setup. The inner check stops a
            // thread that was waiting on the lock from building a second instance.
            if (instance == null)
            {
                lock (lockObj)
                {
                    if (instance == null)
                    {
                        Resources resources = context.Resources;
                        bool isPro = false;
                        // The TryParse calls here and on the next lines keep a malformed resource
                        // value from throwing during startup.
                        Boolean.TryParse(resources.GetString(Resource.String.IsPro), out isPro);
                        AppLanguage language = AppLanguage.en;
                        Enum.TryParse(resources.GetString(Resource.String.Language), out language);
                        // The same DefaultVoiceLanguage string feeds both this Locale and the
                        // plain string passed as the last constructor argument.
                        Locale locale = new Locale(resources.GetString(Resource.String.DefaultVoiceLanguage));

                        instance = new ApplicationOptions(false, resources.GetString(Resource.String.AppVersion),
                           resources.GetString(Resource.String.CdnURL),
                           resources.GetString(Resource.String.NewApiURL), language,
                           resources.GetString(Resource.String.Link_ShareLinkURL),
                           resources.GetString(Resource.String.API_Key_Yandex),
                           resources.GetString(Resource.String.AppsFlyerDevKey),
                           resources.GetString(Resource.String.AmplitudeApiKey),
                           resources.GetString(Resource.String.fb_app_id), locale, resources.GetString(Resource.String.DefaultVoiceLanguage));

                        instance.PackageName = context.PackageName;

                        try
                        {
                            // Version name and code come from the installed package and overwrite
                            // the AppVersion read from resources. If the lookup fails, the
                            // resource value stays and AppVersionNumber keeps its int default of
                            // 0.
                            var pkgInfo = context.PackageManager.GetPackageInfo(context.PackageName, 0);
                            instance.AppVersion = pkgInfo.VersionName;
                            instance.AppVersionNumber = pkgInfo.VersionCode;
                        }
                        catch (Android.Content.PM.PackageManager.NameNotFoundException e)
                        {
                            ErrorLog.Log(e);
                            e.PrintStackTrace();
                        }
                    }
                }
            }
        }

        public string PackageName { set; get; }
        public int AppStoreId { set; get; }
        public string AppGroupId { set; get; }
        public int AppVersionNumber { set; get; }
        public Java.Util.Locale Locale { get; set; }

        private static ApplicationOptions instance;
        private static readonly object lockObj = new object();

        private ApplicationOptions(bool isProVersion, string appVersion, string cdnUrl, string newApiUrl,
            AppLanguage language, string shareLinkUrl, string yandexApiKey, string appsFlyerDevKey, string amplitudeApiKey, string facebookAppId, Locale locale, string defaultVoiceLanguage)
            : base(isProVersion, appVersion, cdnUrl, newApiUrl, language, shareLinkUrl, yandexApiKey, appsFlyerDevKey, 
                  amplitudeApiKey, "", facebookAppId, defaultVoiceLanguage)
        {
            // This class sets these values only here; callers can still change them through the
            // public setters.
            AppStoreId = Int32.MinValue;
            AppGroupId = String.Empty;
            Locale = locale;
        }
    }
}
