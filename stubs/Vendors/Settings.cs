// Stand-in for Plugin.Settings: values persisted in the app's default SharedPreferences (the device's data folder).
using System;
using Android.App;
using Android.Content;
using Android.Preferences;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Takes only string, bool, int, long and DateTime values and no file name argument, whereas
    /// the plugin also takes double, float, decimal and Guid and lets each call name its
    /// preferences file.
    /// </summary>
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool GetValueOrDefault(string key, bool defaultValue);
        int GetValueOrDefault(string key, int defaultValue);
        long GetValueOrDefault(string key, long defaultValue);
        DateTime GetValueOrDefault(string key, DateTime defaultValue);
        bool AddOrUpdateValue(string key, string value);
        bool AddOrUpdateValue(string key, bool value);
        bool AddOrUpdateValue(string key, int value);
        bool AddOrUpdateValue(string key, long value);
        bool AddOrUpdateValue(string key, DateTime value);
        void Remove(string key);
        bool Contains(string key);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new SettingsImplementation();

        sealed class SettingsImplementation : ISettings
        {
            static ISharedPreferences Prefs => PreferenceManager.GetDefaultSharedPreferences(Application.Context);

            public string GetValueOrDefault(string key, string defaultValue) => Prefs.GetString(key, defaultValue);
            public bool GetValueOrDefault(string key, bool defaultValue) => Prefs.GetBoolean(key, defaultValue);
            public int GetValueOrDefault(string key, int defaultValue) => Prefs.GetInt(key, defaultValue);
            public long GetValueOrDefault(string key, long defaultValue) => Prefs.GetLong(key, defaultValue);

            /// <summary>Stored as DateTime.ToBinary, so the value and its Kind come back as written.</summary>
            public DateTime GetValueOrDefault(string key, DateTime defaultValue)
            {
                var prefs = Prefs;
                return prefs.Contains(key) ? DateTime.FromBinary(prefs.GetLong(key, 0)) : defaultValue;
            }

            public bool AddOrUpdateValue(string key, string value)
            {
                if (value == null)
                {
                    Remove(key);
                    return true;
                }
                Prefs.Edit().PutString(key, value).Apply();
                return true;
            }

            public bool AddOrUpdateValue(string key, bool value) { Prefs.Edit().PutBoolean(key, value).Apply(); return true; }
            public bool AddOrUpdateValue(string key, int value) { Prefs.Edit().PutInt(key, value).Apply(); return true; }
            public bool AddOrUpdateValue(string key, long value) { Prefs.Edit().PutLong(key, value).Apply(); return true; }
            public bool AddOrUpdateValue(string key, DateTime value) { Prefs.Edit().PutLong(key, value.ToBinary()).Apply(); return true; }
            public void Remove(string key) => Prefs.Edit().Remove(key).Apply();
            public bool Contains(string key) => Prefs.Contains(key);
        }
    }
}
