/*
 * Starts the Android app as an MvvmCross application using Setup and the shared App. Its
 * constructor initializes the shared static configuration, starting with ApplicationOptions
 * because the next calls read ApplicationOptions.Current. It then starts Firebase, configures push
 * notifications and sets up bundled emoji support. Refreshed push tokens are written to the
 * Android log.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using AndroidX.Emoji.Bundled;
using AndroidX.Emoji.Text;
using Firebase;
using MvvmCross.Platforms.Android.Views;
using Plugin.FirebasePushNotification;
using Wotd.Shared;
using WOTD.Shared.Mvvm;
using WOTD.Shared.Mvvm.ViewModels;
using App = WOTD.Shared.Mvvm.App;

namespace WordOfTheDay.Droid.Core.Mvvm
{
    [Application]
    public class WordOfTheDayMvvmApplication : MvxAndroidApplication<Setup, App>
    {
        private const string TAG = "WOTD_APP";

        public WordOfTheDayMvvmApplication(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
            ApplicationOptions.Initialize(this);
            Constants.Initialize(ApplicationOptions.Current);
            Device.Initialize();
            WordsList.Initialize(ApplicationOptions.Current);
            WebAPIService.Initialize(ApplicationOptions.Current);

            // Firebase is started before the push notification manager, which runs on top of it.
            FirebaseApp.InitializeApp(this);

            InitPushNotifications();
            
            EmojiCompat.Init(new BundledEmojiCompatConfig(this));
        }

        private void InitPushNotifications()
        {
            // Notification channels exist only from Android O, so the default channel id and name
            // are set before the manager is initialized.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                FirebasePushNotificationManager.DefaultNotificationChannelId =
                    "FirebasePushNotificationChannel";
                FirebasePushNotificationManager.DefaultNotificationChannelName = "General";
            }

            FirebasePushNotificationManager.Initialize(this, false, true);
            FirebasePushNotificationManager.IconResource = Resource.Drawable.ic_stat_brain;
            FirebasePushNotificationManager.LargeIconResource = Resource.Drawable.ic_stat_brain;
            // Each refreshed token is logged at Info level under TAG.
            CrossFirebasePushNotification.Current.OnTokenRefresh += (source, e) =>
            {
                var token = e.Token;

                Android.Util.Log.WriteLine(Android.Util.LogPriority.Info, TAG, "FCM TOKEN: " + token);
            };
        }
    }
}
