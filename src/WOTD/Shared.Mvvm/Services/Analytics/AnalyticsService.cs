/*
 * Sends each screen event to one analytics sink. The generic advert view goes through
 * AnalyticsHelper, the AppsFlyer one through the injected destination, and the detail events
 * through the Amplitude helper. Synchronous reports run inside Report, which turns any exception
 * into a log entry and a completed task, so callers can await without catching.
 */
using System;
using System.Threading.Tasks;
using WordOfTheDay.Droid.Utils;
using WOTD.Shared.Mvvm.Models.Enums;
using WOTD.Shared.Mvvm.Services.Analytics.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Utils;

namespace WOTD.Shared.Mvvm.Services.Analytics
{
    /// <summary>
    /// The advert view goes to the app's event helpers and AppsFlyer; the details (network, chosen
    /// time or voice) go to Amplitude, since the views report the plain events themselves. A failing
    /// report is only logged.
    /// </summary>
    public class AnalyticsService : IAnalyticsService
    {
        private readonly IAppsFlyerDestination _appsFlyer;

        public AnalyticsService(IAppsFlyerDestination appsFlyer)
        {
            _appsFlyer = appsFlyer;
        }

        public Task TrackAdvertViewAsync(AnalyticSource source) =>
            Report(() => AnalyticsHelper.ReportEvent(EventsList.AdvertView, source.ToString()));

        /// <summary>
        /// Unlike the other methods, this one awaits the destination, so a fault in the returned
        /// task is caught and logged here instead of reaching the caller.
        /// </summary>
        public async Task TrackAppsFlyerAdvertView()
        {
            try
            {
                await _appsFlyer.TrackAsync(EventsList.AdvertView, null);
            }
            catch (Exception e)
            {
                global::Wotd.Shared.ErrorLog.Log(e);
            }
        }

        public Task TrackFacebookAdvertView() => Detail(EventsList.AdvertView, nameof(AdvertType.Facebook));

        public Task TrackAdMobAdvertView() => Detail(EventsList.AdvertView, nameof(AdvertType.AdMob));

        /// <summary>
        /// Formats the time as zero-padded hours and minutes, so 7:05 becomes "07:05"; any whole
        /// days in the span are dropped.
        /// </summary>
        public Task TrackNotificationTimeChangeAsync(TimeSpan time) =>
            Detail(EventsList.ChangeNotificationTime, time.ToString(@"hh\:mm"));

        public Task TrackVoiceChangeAsync(Voice voice) => Detail(EventsList.ChangeSoundLanguage, voice.ToDescription());

        /// <summary>
        /// The value is sent as an anonymous object with a single property named value.
        /// </summary>
        private static Task Detail(string name, string value) =>
            Report(() => AmplitudeAnalyticsHelper.Instance.ReportNewEvent(name, new { value }));

        private static Task Report(Action report)
        {
            try
            {
                report();
            }
            catch (Exception e)
            {
                global::Wotd.Shared.ErrorLog.Log(e);
            }
            return Task.CompletedTask;
        }
    }
}
