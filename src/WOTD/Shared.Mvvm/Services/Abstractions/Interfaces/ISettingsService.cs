using System;
using System.ComponentModel;
using WOTD.Shared.Mvvm.Api.Models;
using WOTD.Shared.Mvvm.Models.Enums;

namespace WOTD.Shared.Mvvm.Services.Abstractions.Interfaces
{
    /// <summary>
    /// The user's settings, kept in the app's persisted settings; the subscription state is only
    /// what the store last answered in this process.
    /// </summary>
    public interface ISettingsService : INotifyPropertyChanged
    {
        TimeSpan DailyNotificationTime { get; set; }
        Voice PronunciationVoice { get; set; }
        int LaunchesCount { get; }
        bool HasActiveSubscription { get; }
        string PurchasedProductTitle { get; }
        string UserId { get; }

        /// <summary>
        /// Records the store's answer: the active subscription's product, or null for none.
        /// </summary>
        void UpdateSubscription(Product activeProduct);
    }
}
