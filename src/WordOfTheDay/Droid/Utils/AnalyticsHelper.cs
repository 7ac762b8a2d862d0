/*
 * Forwards each analytics event to both the Yandex Metrica and Firebase helpers, so callers report
 * once.
 */
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Firebase.Analytics;
using Wotd.Shared;
using Xamarin.Essentials;
using Android.OS;
using Encoding = System.Text.Encoding;

namespace WordOfTheDay.Droid.Utils
{
    public static class AnalyticsHelper
    {
        /// <summary>
        /// eventValue defaults to an empty string; Firebase drops events whose name is null or
        /// empty.
        /// </summary>
        public static void ReportEvent(string eventName, string eventValue = "")
        {
            YandexMetricaHelper.ReportEvent(eventName, eventValue);
            FirebaseAnalyticsHelper.ReportEvent(eventName, eventValue);
        }
    }
}
