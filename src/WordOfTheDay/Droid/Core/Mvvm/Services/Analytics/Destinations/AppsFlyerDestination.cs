/*
 * Sends analytics events to the AppsFlyer SDK and starts its tracking. Both methods do nothing
 * when the configured AppsFlyer key is null or empty. Activate initializes the SDK with the key
 * and then starts tracking. TrackAsync sends each event synchronously and returns a task that has
 * already completed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Com.Appsflyer;
using Newtonsoft.Json;
using WOTD.Shared.Mvvm.Mappings.AnalyticsMappings.Converters.Abstractions;
using WOTD.Shared.Mvvm.Models.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Analytics.Abstractions.Interfaces;

namespace WordOfTheDay.Droid.Core.Mvvm.Services.Analytics.Destinations
{
    public class AppsFlyerDestination : IAppsFlyerDestination
    {
        private readonly IAppConfig _appConfig;

        public AppsFlyerDestination(IAppConfig appConfig)
        {
            _appConfig = appConfig;
        }

        public Task TrackAsync(string @event, object @params)
        {
            if (!string.IsNullOrEmpty(_appConfig.AppsFlyerApiKey))
            {
                // The parameters object becomes a name-to-value dictionary by a JSON round trip.
                // For example, new { word_id = 5 } becomes a dictionary with the key word_id.
                AppsFlyerLib.Instance.TrackEvent(global::Android.App.Application.Context, @event,
                    JsonConvert.DeserializeObject<IDictionary<string,Java.Lang.Object>>(JsonConvert.SerializeObject(@params)));
            }
            return Task.CompletedTask;
        }

        public void Activate(Application app)
        {
            if (string.IsNullOrEmpty(_appConfig.AppsFlyerApiKey))
            {
                return;
            }
            
            // Init runs before StartTracking, and both get the same key. The conversion callback
            // is passed to Init only.
            AppsFlyerLib.Instance.Init(_appConfig.AppsFlyerApiKey, new AppsFlyer2dXConversionCallback(), app);
            AppsFlyerLib.Instance.StartTracking(app, _appConfig.AppsFlyerApiKey);
        }
    }
}
