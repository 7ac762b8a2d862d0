/*
 * Starts from the saved notification time and lets the view edit Time freely. Only Continue saves
 * it, schedules the repeating notification for that hour and minute, and moves the flow on.
 */
using System;
using System.Windows.Input;
using MvvmCross.Commands;
using WordOfTheDay.Droid.Notifications;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.ViewModels.Base;

namespace WOTD.Shared.Mvvm.ViewModels.Extra.Onboarding
{
    /// <summary>
    /// Setup page: the time of the daily word notification, saved and scheduled on Continue.
    /// </summary>
    public class OnboardingNotificationsViewModel : BaseViewModel
    {
        private TimeSpan _time;

        public OnboardingNotificationsViewModel(ISettingsService settings, Action next)
        {
            _time = settings.DailyNotificationTime;
            ContinueCommand = new MvxCommand(() =>
            {
                settings.DailyNotificationTime = Time;
                // Scheduling uses only Hours and Minutes, the same parts the settings keep, so
                // both agree on the daily time.
                NotificationScheduler.ScheduleRepeatingRtcNotification(global::Android.App.Application.Context, Time.Hours, Time.Minutes);
                next();
            });
        }

        public TimeSpan Time
        {
            get => _time;
            set => SetProperty(ref _time, value);
        }

        public ICommand ContinueCommand { get; }
    }
}
