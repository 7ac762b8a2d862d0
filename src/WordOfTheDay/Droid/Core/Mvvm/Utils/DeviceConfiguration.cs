/*
 * Builds, once when constructed, a plain-text block that describes the app and the device. It
 * includes the version, package, API address, maker and model, OS release and API level, screen
 * size in pixels and the push token. The text is stored in StringValue and never rebuilt, so
 * values that change later, such as the token, stay as they were at construction.
 */
using System.Text;
using Android.App;
using Android.OS;
using Plugin.FirebasePushNotification;
using WOTD.Shared.Mvvm.Utils.Abstractions;
using WordOfTheDay.Droid.Core;

namespace WordOfTheDay.Droid.Core.Mvvm.Utils
{
    public class DeviceConfiguration : IDeviceConfiguration
    {
        public string StringValue { get; }

        public DeviceConfiguration()
        {
            var appOptions = ApplicationOptions.Current;
            _ = Device.Instance;
            var displayMetrics = Application.Context.Resources.DisplayMetrics;
            var screenWidth = displayMetrics.WidthPixels;
            var screenHeight = displayMetrics.HeightPixels;
            // The version shows as the version name, then the build number in brackets, for
            // example "4.6 (123)".
            var appVersion = $"{appOptions.AppVersion} ({appOptions.AppVersionNumber})";

            var settings = new StringBuilder();

            settings.AppendLine();
            settings.AppendLine();
            settings.AppendLine();
            settings.AppendLine();

            settings.AppendLine("App: " + Wotd.Shared.Localization.Get("word_of_the_day") + " v. " + appVersion);
            settings.AppendLine("Package name: " + appOptions.PackageName);
            settings.AppendLine("API URL: " + appOptions.NewApiUrl);
            settings.AppendLine("Device: " + Build.Manufacturer + " " + Build.Model);
            settings.AppendLine("OS: Android " + Build.VERSION.Release + " (API " + Build.VERSION.Sdk + ")");
            // Reports raw pixel sizes, for example "Screen: 1080x2340 px".
            settings.AppendLine($"Screen: {screenWidth}x{screenHeight} px");
            settings.AppendLine("FCM Token: " + CrossFirebasePushNotification.Current.Token);

            StringValue = settings.ToString();
        }
    }
}
