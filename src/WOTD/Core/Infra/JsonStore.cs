using Newtonsoft.Json;
using Plugin.Settings;

namespace WOTD.Core.Infra
{
    /// <summary>
    /// Objects kept as JSON in the app settings, one key each.
    /// </summary>
    public static class JsonStore
    {
        public static T Get<T>(string key) where T : class
        {
            var json = CrossSettings.Current.GetValueOrDefault(key, string.Empty);
            return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<T>(json);
        }

        public static void Set<T>(string key, T value) =>
            CrossSettings.Current.AddOrUpdateValue(key, JsonConvert.SerializeObject(value));
    }
}
