using Android.App;
using Android.Content;
using WordOfTheDay.Droid.Helpers;
using WordOfTheDay.Droid.ViewModels;
using WordOfTheDay.Shared.Helpers;
using WordOfTheDay.Shared.Models;
using WOTD.Core.Infra.Jobs;
using Settings = Wotd.Shared.Settings;

namespace WordOfTheDay.Droid.Jobs
{
    public class DailyNotificationJob : JobBase
    {
        public override int Id => 54321;
        public override int RestorationIntervalInMilliseconds => 24 * 60 * 60 * 1000;
        public override void Action()
        {
            var notificationManager = (NotificationManager)Application.Context.GetSystemService(Context.NotificationService);
            // Notifications.BuildDailyNotification may return a builder or null, and only a built
            // notification is posted. The notification id comes from NotificationType, so each run
            // replaces the previous daily notification instead of stacking a new one.
            var notification = Notifications.NotificationAlarmReceiver.BuildDailyNotification(Application.Context)?.Build();
            if (notification != null)
                notificationManager.Notify((int)NotificationType.DailyNotification, notification);
            // The timestamp records each run, with or without a word to post.
            Settings.LastDailyNotificationDate = TimeHelper.GetCurrentTimestamp();
        }

        public static void Start()
        {
            // 24 * 60 * 60 * 1000 = 86,400,000 ms, so the job runs once per day.
            CreateScheduleBuilder<DailyNotificationJob>().SetPeriodic(24 * 60 * 60 * 1000).Build().Schedule();
        }
    }
}
