namespace WordOfTheDay.Shared.Models
{
    /// <summary>
    /// Notification ids; DailyNotification is the id NotificationAlarmReceiver posts with, so the
    /// job's notification and the alarm's replace each other.
    /// </summary>
    public enum NotificationType
    {
        DailyNotification = 100
    }
}
