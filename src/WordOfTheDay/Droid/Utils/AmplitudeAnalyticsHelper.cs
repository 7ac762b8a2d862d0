/*
 * Provides one lazily created, process-wide AmplitudeAnalyticsHelper and starts the Amplitude
 * library for an activity with a given API key.
 */
using System;
using Android.App;
using Android.Runtime;
using WordOfTheDay.Droid.Utils;
using WOTD.Shared;


namespace WordOfTheDay.Droid.Utils
{
    public class AmplitudeAnalyticsHelper: AmplitudeAnalyticsBase
    {
        public AmplitudeAnalyticsHelper()
        {
        }

        private static AmplitudeAnalyticsHelper _instance;

        private static Object _syncRoot = new object();

        public static AmplitudeAnalyticsHelper Instance
        {
            get
            {
                // Every read takes the lock, so racing threads on first access still create only
                // one instance.
                lock (_syncRoot)
                {
                    if (_instance == null)
                    {
                        _instance = new AmplitudeAnalyticsHelper();
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Registers the activity with the Android binding first, then initializes the shared
        /// Amplitude instance with the key and a null second argument.
        /// </summary>
        public void Activate(Activity activity, string apiKey)
        {
            Uniforms.Amplitude.Droid.Amplitude.Register(activity);
            Uniforms.Amplitude.Amplitude.Instance.Initialize(apiKey, null);
        }
    }
}
