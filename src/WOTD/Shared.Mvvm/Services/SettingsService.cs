/*
 * Exposes the persisted settings as bindable properties and keeps the subscription state in memory
 * only. Setters write through to Wotd.Shared.Settings first and then raise PropertyChanged.
 * HasActiveSubscription and PurchasedProductTitle change only through UpdateSubscription, so they
 * reflect the last store answer passed to it.
 */
using System;
using System.Linq;
using MvvmCross.ViewModels;
using WOTD.Shared.Mvvm.Api.Models;
using WOTD.Shared.Mvvm.Models.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Models.Enums;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Utils;
using WotdSettings = Wotd.Shared.Settings;

namespace WOTD.Shared.Mvvm.Services
{
    /// <summary>
    /// Reads and writes the same persisted keys as Wotd.Shared.Settings; the voice is stored as its
    /// description (key SoundLanguage) and falls back to the configured default voice.
    /// </summary>
    public class SettingsService : MvxNotifyPropertyChanged, ISettingsService
    {
        private readonly IAppConfig _appConfig;
        private bool _hasActiveSubscription;
        private string _purchasedProductTitle = string.Empty;

        public SettingsService(IAppConfig appConfig)
        {
            _appConfig = appConfig;
        }

        public TimeSpan DailyNotificationTime
        {
            // Seconds are always zero, because only the hour and minute are stored.
            get => new TimeSpan(WotdSettings.DailyNotificationHour, WotdSettings.DailyNotificationMinute, 0);
            set
            {
                // Only the Hours and Minutes components are kept, so a span of 1.07:30:15 is saved
                // as 7:30.
                WotdSettings.DailyNotificationHour = value.Hours;
                WotdSettings.DailyNotificationMinute = value.Minutes;
                RaisePropertyChanged(nameof(DailyNotificationTime));
            }
        }

        public Voice PronunciationVoice
        {
            get
            {
                var stored = WotdSettings.SoundLanguage;
                // Finds the first Voice whose description equals the stored text. Casting to
                // Voice? lets FirstOrDefault return null when nothing matches, so the fallbacks
                // apply: first the configured default, then the enum's zero value when there is no
                // config.
                return Enum.GetValues(typeof(Voice)).Cast<Voice?>().FirstOrDefault(v => v.Value.ToDescription() == stored)
                    ?? _appConfig?.DefaultVoice ?? default(Voice);
            }
            set
            {
                WotdSettings.SoundLanguage = value.ToDescription();
                RaisePropertyChanged(nameof(PronunciationVoice));
            }
        }

        public int LaunchesCount => WotdSettings.LaunchesCount;

        public bool HasActiveSubscription
        {
            get => _hasActiveSubscription;
            private set => SetProperty(ref _hasActiveSubscription, value);
        }

        public string PurchasedProductTitle
        {
            get => _purchasedProductTitle;
            private set => SetProperty(ref _purchasedProductTitle, value);
        }

        public string UserId => WotdSettings.AppInstallationId;

        public void UpdateSubscription(Product activeProduct)
        {
            // A null product means no subscription and an empty title.
            HasActiveSubscription = activeProduct != null;
            PurchasedProductTitle = activeProduct?.Title ?? string.Empty;
        }
    }
}
