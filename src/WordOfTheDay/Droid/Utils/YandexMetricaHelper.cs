/*
 * Receives the event name and value from AnalyticsHelper.ReportEvent.
 */
namespace WordOfTheDay.Droid.Utils
{
    public static class YandexMetricaHelper
    {
        public static void ReportEvent(string eventName, string eventValue)
        {
        }
    }
}
