using System.Reflection;
using Texts = WOTD.Shared.Mvvm.Resources.Localization.Localization;

namespace WOTD.Shared.Mvvm.ViewModels.Extra.Localization
{
    /// <summary>
    /// Localized text by key: the shared screen texts first, then the app's string resources
    /// (e.g. the voice names); null for a key neither knows.
    /// </summary>
    public class LocalizationProvider
    {
        public static LocalizationProvider Instance { get; } = new LocalizationProvider();

        public string this[string key]
        {
            get
            {
                if (string.IsNullOrEmpty(key))
                    return null;
                if (typeof(Texts).GetProperty(key, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) is string text)
                    return text;
                return typeof(global::WordOfTheDay.Droid.Resource.String).GetField(key) != null
                    ? global::Wotd.Shared.Localization.Get(key)
                    : null;
            }
        }
    }
}
