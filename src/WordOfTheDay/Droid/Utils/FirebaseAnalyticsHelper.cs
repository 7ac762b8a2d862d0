/*
 * Logs events to Firebase Analytics, creating the FirebaseAnalytics instance lazily from the
 * current activity and attaching name and value as bundle parameters.
 */
using Android.OS;
using Firebase.Analytics;
using Xamarin.Essentials;

namespace WordOfTheDay.Droid.Utils
{
    public static class FirebaseAnalyticsHelper
    {
        static FirebaseAnalytics _analytics;

        static FirebaseAnalytics Instance
        {
            get
            {
                // There is no lock; creation is retried on each access until a non-null instance
                // is cached.
                if (_analytics == null)
                {
                    _analytics = FirebaseAnalytics.GetInstance(Xamarin.Essentials.Platform.CurrentActivity);
                }

                return _analytics;
            }
        }

        public static void ReportEvent(string eventName, string eventValue)
        {
            // The name is used both as the logged event name and as the event_name parameter.
            if (Instance != null && string.IsNullOrEmpty(eventName) == false)
            {
                var bundle = new Bundle();
                bundle.PutString("event_name", eventName);
                bundle.PutString("event_value", eventValue);

                Instance.LogEvent(eventName, bundle);
            }
        }
    }
}
