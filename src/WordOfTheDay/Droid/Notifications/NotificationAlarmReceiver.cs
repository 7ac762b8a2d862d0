/*
 * Handles two kinds of broadcast. After a device reboot, it starts MvvmCross, reads the saved
 * notification time from the settings service and reschedules the daily alarm. For the alarm
 * itself, sent by NotificationScheduler without an action, it builds today's word notification and
 * posts it. BuildDailyNotificationAsync looks up the word for the current date and returns null
 * when there is none, so no notification is shown that day. BuildDailyNotification offers the same
 * work as a blocking call.
 */
using Android.App;
using Android.Content;
using Wotd.Shared;
using WordOfTheDay.Shared.Models;

namespace WordOfTheDay.Droid.Notifications
{
    /// <summary>
    /// Exported so the system can deliver the boot-completed broadcast named in the intent filter.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = true)]
    [IntentFilter(new[] { Intent.ActionBootCompleted })]
    public class NotificationAlarmReceiver : BroadcastReceiver
    {
        public override async void OnReceive(Context context, Intent intent)
        {
            // Runs first because the word repository used below reads ApplicationOptions.Current.
            Core.ApplicationOptions.Initialize(context);

            try
            {
                if (!string.IsNullOrWhiteSpace(intent.Action) &&
                    intent.Action.Equals(Intent.ActionBootCompleted, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    //reschedule the repeating alarm
                    MvvmCross.Platforms.Android.Core.MvxAndroidSetupSingleton.EnsureSingletonAvailable(context).EnsureInitialized();
                    // The setup singleton is initialized first so the IoC container can resolve
                    // the settings service.
                    var settings = MvvmCross.Mvx.IoCProvider.Resolve<WOTD.Shared.Mvvm.Services.Abstractions.Interfaces.ISettingsService>();

                    if (settings != null)
                        NotificationScheduler.ScheduleRepeatingRtcNotification(context, settings.DailyNotificationTime.Hours, settings.DailyNotificationTime.Minutes);

                    // The boot path only reschedules the alarm; it shows no notification.
                    return;
                }

                // A null builder, meaning there is no word for today, skips posting.
                var notification = (await BuildDailyNotificationAsync(context))?.Build();
                if (notification != null)
                {
                    var notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;

                    // The id is fixed by NotificationType, so each new daily notification replaces
                    // the previous one if it is still shown.
                    notificationManager.Notify((int)NotificationType.DailyNotification, notification);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Today's word notification on channel "default" (created here), or null when there is no
        /// word for today. Also used by DailyNotificationJob.
        /// </summary>
        public static AndroidX.Core.App.NotificationCompat.Builder BuildDailyNotification(Context context) =>
            System.Threading.Tasks.Task.Run(() => BuildDailyNotificationAsync(context)).GetAwaiter().GetResult();

        static async System.Threading.Tasks.Task<AndroidX.Core.App.NotificationCompat.Builder> BuildDailyNotificationAsync(Context context)
        {
            //load the app when the user taps the notifcation
            var notificationIntent = context.PackageManager.GetLaunchIntentForPackage(context.PackageName);
            // When the app is already running, ClearTop removes any activities above the launched
            // one instead of stacking another copy.
            notificationIntent?.SetFlags(ActivityFlags.ClearTop);
            //get a pending intent ready for when the user taps on the notification in their task bar
            PendingIntent pendingIntent = PendingIntent.GetActivity(context, 100, notificationIntent, PendingIntentFlags.UpdateCurrent);

            // The repository is created from the current options and asked for the word dated
            // today.
            var word = await (await WordRepository.Create(Core.ApplicationOptions.Current)).GetByDateAsync(System.DateTime.Now, false);
            if (word == null)
                return null;

            string allWordsForThisDayText = context.Resources.GetString(Resource.String.wotd_all_words);
            int color = context.GetColor(Resource.Color.colorPrimaryDark);

            // The title puts the word in guillemets, followed by the lower-cased resource text;
            // for example, the word "serendipity" with a resource reading "All Words" gives
            // «serendipity» - all words.
            var notification = new AndroidX.Core.App.NotificationCompat.Builder(context, "default")
                .SetContentIntent(pendingIntent)
                .SetSmallIcon(Resource.Drawable.ic_push)
                .SetContentTitle($"«{word.Name}» - {allWordsForThisDayText.ToLower()}")
                .SetContentText(word.Description)
                .SetColor(color)
                .SetPriority(AndroidX.Core.App.NotificationCompat.PriorityDefault)
                .SetAutoCancel(true);

            var notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;

            // On Android 8.0 (API 26) and later, a notification is shown only on an existing
            // channel, so the "default" channel is created here, before the caller posts. Creating
            // it again on later calls keeps the existing channel.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.O)
            {
                var notificationChannel = new NotificationChannel("default", "Daily word notification", NotificationImportance.Default);
                notificationManager.CreateNotificationChannel(notificationChannel);
            }

            return notification;
        }
    }
}
