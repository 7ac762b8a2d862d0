/*
 * Schedules the daily alarm that NotificationAlarmReceiver answers, at a given hour and minute of
 * local time.
 */
using Android.App;
using Android.Content;
using Java.Text;
using Java.Util;

namespace WordOfTheDay.Droid.Notifications
{
    public class NotificationScheduler
    {
        public const int DEFAULT_NOTIFICATION_HOUR = 12;
        public const int ALARM_TYPE_RTC = 100;
        public const string DEFAULT_NOTIFICATION_CHANNEL_ID = "default";

        public static void ScheduleRepeatingRtcNotification(Context context, int hour, int minute)
        {
            var calendar = Calendar.Instance;
            calendar.TimeInMillis = Java.Lang.JavaSystem.CurrentTimeMillis();
            // Out-of-range values fall back to hour 12 or minute 0; for example, hour 25 becomes
            // 12.
            if (hour < 0 || hour >= 24)
                hour = DEFAULT_NOTIFICATION_HOUR;

            if (minute < 0 || minute >= 60)
                minute = 0;

            calendar.Set(CalendarField.HourOfDay, hour);
            calendar.Set(CalendarField.Minute, minute);
            calendar.Set(CalendarField.Second, 0);
            calendar.Set(CalendarField.Millisecond, 0);

            // A time already past today moves to tomorrow: at 14:30, a 09:00 request first fires
            // at 09:00 the next day.
            if (Java.Lang.JavaSystem.CurrentTimeMillis() > calendar.TimeInMillis)
                calendar.TimeInMillis += 1000 * 60 * 60 * 24;

            var intent = new Intent(context, typeof(NotificationAlarmReceiver));
            // The fixed request code 100 with UpdateCurrent yields the same PendingIntent on each
            // call, so AlarmManager replaces the previous alarm instead of adding another.
            PendingIntent alarmIntent = PendingIntent.GetBroadcast(context, ALARM_TYPE_RTC, intent, PendingIntentFlags.UpdateCurrent);

            var manager = context.GetSystemService(Context.AlarmService) as AlarmManager;

            // An inexact RTC alarm that repeats every 24 hours. RTC does not wake a sleeping
            // device, so delivery may wait until the device wakes.
            manager.SetInexactRepeating(AlarmType.Rtc, calendar.TimeInMillis, 1000 * 60 * 60 * 24, alarmIntent);

            var dateString = new SimpleDateFormat("dd.MM.yyyy HH:mm:ss", Java.Util.Locale.English).Format(calendar.Time);
            Wotd.Shared.Log.WriteLine("Daily notification scheduled to: {0}", dateString);
        }
    }
}
