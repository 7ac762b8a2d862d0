/*
 * Contracts for analytics reporting: IAnalyticsService takes screen-level events, such as an
 * advert view or a changed setting, and IAppsFlyerDestination is the sink that the AppsFlyer event
 * is sent to.
 */
using System;
using System.Threading.Tasks;
using WOTD.Shared.Mvvm.Models.Enums;

namespace WOTD.Shared.Mvvm.Services.Analytics.Abstractions.Interfaces
{
    public interface IAppsFlyerDestination
    {
        Task TrackAsync(string @event, object @params);
    }

    /// <summary>
    /// Analytics events raised by the screens; none of these throws.
    /// </summary>
    public interface IAnalyticsService
    {
        Task TrackAdvertViewAsync(AnalyticSource source);
        Task TrackAppsFlyerAdvertView();
        Task TrackFacebookAdvertView();
        Task TrackAdMobAdvertView();
        Task TrackNotificationTimeChangeAsync(TimeSpan time);
        Task TrackVoiceChangeAsync(Voice voice);
    }
}
