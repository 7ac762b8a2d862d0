/*
 * A single shared instance that gives fixed app constants and, through the IApplicationOptions
 * passed to Initialize, the store id, app version and share link. Initialize should run at
 * startup; if Instance is read first, it logs an error and then initializes itself from
 * ApplicationOptions.Current so callers still get an object.
 */
using System;
using Android.Content;
using Android.Media;
using Microsoft.Extensions.Logging;
using Wotd.Shared.Droid.Data.Repositories;
using static Android.Manifest;
using static WOTD.Shared.Mvvm.Droid.Services.Data.Api.ApiFactory;

namespace Wotd.Shared
{
    public class Constants
    {
        public static Constants Instance
        {
            get
            {
                // Reaching this branch means Initialize was not called first; the error is logged,
                // then the same lock-guarded path creates the object.
                if (instance == null)
                {
                    ErrorLog.Log(new Exception("Constants singleton instance hasn't been initialized."));
                    Initialize(WordOfTheDay.Droid.Core.ApplicationOptions.Current);
                }
                return instance;
            }
        }

        public static void Initialize(IApplicationOptions options)
        {
            // Double-checked lock: the outer test skips locking once the object exists, and the
            // inner test stops two threads that both passed the outer test from each building an
            // instance. Later calls, even with other options, change nothing.
            if (instance == null)
                lock (lockObj)
                    if (instance == null)
                        instance = new Constants(options);
        }


        public const string InstagramActivityType = "com.tordezo.instagram.share";
        public const string PushDeviceToken = "PushDeviceToken";
        public const float SharePanelHeight = 70f;
        public const int ScheduleNotificationsCount = 15;
        public const int TopWordsCount = 100;
        public const string SupportEmail = "info@support-mail.example";

        public int AppId
        {
            get { return _appOptions.AppStoreId; }
        }

        public string AppVersion
        {
            get { return _appOptions.AppVersion; }
        }

        public string ShareLinkUrl
        {
            get { return _appOptions.ShareLinkUrl; }
        }

        private Constants(IApplicationOptions options)
        {
            _appOptions = options;
        }
        private readonly IApplicationOptions _appOptions;

        private static readonly object lockObj = new object();
        private static Constants instance;
    }
}
