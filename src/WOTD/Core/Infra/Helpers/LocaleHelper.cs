using Plugin.Settings;
using WOTD.Core.NetStandard.Models;

namespace WOTD.Core.Infra.Helpers
{
    /// <summary>
    /// The card language the user picked, kept in the app settings (English until set).
    /// </summary>
    public static class LocaleHelper
    {
        const string Key = "CardLocale";

        public static Locale GetStoredLocale() => (Locale)CrossSettings.Current.GetValueOrDefault(Key, (int)Locale.En);

        public static void SetStoredLocale(Locale locale) => CrossSettings.Current.AddOrUpdateValue(Key, (int)locale);
    }
}
